using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Mono.Data.Sqlite;

namespace TaldalinCommon.Classes.dbLayer
{
    /// <summary>
    /// Keeps the encrypted licence record and the country list in a SQLite file beside the
    /// program. The file is created on first use from TaldalinCommon/Validation_db.sql, which ships with the
    /// library.
    /// </summary>
    public class Validation_dbl : MiddleTire
    {
        static readonly string strDatabaseFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Validation.db");
        static readonly string strSchemaFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TaldalinCommon", "Validation_db.sql");
        static bool IsSchemaApplied = false;

        SqliteConnection GetConnection()
        {
            SqliteConnection objConnection = new SqliteConnection("Data Source=" + strDatabaseFile);
            objConnection.Open();
            if (!IsSchemaApplied)
            {
                ExecuteNonQuery(objConnection, File.ReadAllText(strSchemaFile), null);
                IsSchemaApplied = true;
            }
            return objConnection;
        }

        static void ExecuteNonQuery(SqliteConnection objConnection, string strQuery, string strValidated_date)
        {
            using (SqliteCommand objCommand = new SqliteCommand(strQuery, objConnection))
            {
                if (strValidated_date != null)
                {
                    objCommand.Parameters.AddWithValue("@Validated_date", strValidated_date);
                }
                objCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the stored licence record: one row whose first column is the encrypted record,
        /// or no row when nothing is stored.
        /// </summary>
        public DataSet Document_bookmarks_prd_Getdate()
        {
            return GetDataSet("SELECT Validated_date FROM Document_bookmarks_prd");
        }

        /// <summary>
        /// Replaces the stored licence record, so the table keeps exactly one row.
        /// </summary>
        public void Document_bookmarks_prd_Insert_Update(string strValidated_date)
        {
            using (SqliteConnection objConnection = GetConnection())
            {
                ExecuteNonQuery(objConnection, "DELETE FROM Document_bookmarks_prd; " +
                    "INSERT INTO Document_bookmarks_prd (Validated_date) VALUES (@Validated_date)", strValidated_date);
            }
        }

        public void Document_bookmarks_prd_Delete()
        {
            using (SqliteConnection objConnection = GetConnection())
            {
                ExecuteNonQuery(objConnection, "DELETE FROM Document_bookmarks_prd", null);
            }
        }

        public DataSet GetDataSet(string strQuery)
        {
            DataSet ds = new DataSet();
            using (SqliteConnection objConnection = GetConnection())
            using (SqliteDataAdapter objAdapter = new SqliteDataAdapter(strQuery, objConnection))
            {
                objAdapter.Fill(ds);
            }
            return ds;
        }

        /// <summary>
        /// Binds the table to the combo box with a first row of value 0 that shows strSelectText.
        /// </summary>
        public void GetDataInComboBox(ComboBox cmbName, DataTable dt, string strSelectText, string strValueMember, string strDisplayMember)
        {
            DataRow dr = dt.NewRow();
            dr[strValueMember] = 0;
            dr[strDisplayMember] = strSelectText;
            dt.Rows.InsertAt(dr, 0);

            cmbName.DataSource = dt;
            cmbName.DisplayMember = strDisplayMember;
            cmbName.ValueMember = strValueMember;
        }
    }
}

/*
 * Parses the encrypted reply of the online licence check and prepares the record to store locally.
 * The constructor decrypts the reply, splits it on '|' into arrstatus and copies fields 0 to 6
 * into string properties. It then re-encrypts a new pipe-separated record whose first field is
 * today's date in place of the reply's status, followed by fields 1 to 6 in their original order.
 * That layout is the one LicenceDetails_From_Client reads back by index. Missing fields become
 * empty strings.
 */
using TaldalinCommon.Classes.dbLayer;
using System;
using System.Collections;

namespace EvnoNor.Product_validation.Classes.Entity
{
    public class LicenceDetails_From_Server
    {
        /// <summary>
        /// Supplies the encryptQueryString and decryptQueryString helpers used by the constructor.
        /// </summary>
        TaldalinCommon.Classes.MiddleTire obj=new TaldalinCommon.Classes.MiddleTire ();
        ArrayList arrstatus = new ArrayList();

        public LicenceDetails_From_Server(string API_OutputString)
        {
            arrstatus.Clear();
            // Spaces are replaced by '+' before decrypting. A null API_OutputString or a decrypt
            // failure throws out of the constructor, because this step has no catch.
            arrstatus.AddRange(obj.decryptQueryString(
                   API_OutputString.Replace(" ", "+")).Split('|'));

            Licence_Status = GetValidationStatus();
            Payment_Status = GetPaymentStatus();
            Email_ID = GetEmail_ID();
            Reg_Code = GetReg_Code();
            Product_Master_Pricing_Plan_ID = GetProduct_Master_Pricing_Plan_ID();
            Valid_date_From = GetValid_date_From();
            Valid_date_To = GetValid_date_To();

            // ToShortDateString uses the current culture's short date format, and the client side
            // parses field 0 back with Convert.ToDateTime, which also uses the current culture.
            // Valid_date_From and Valid_date_To are copied as received, without reformatting.
            // Example layout: today's date|P|email|code|plan|from|to.
            strValidated_date_for_StoringInto_Database =
                obj.encryptQueryString(DateTime.Now.Date.ToShortDateString()
                + "|" + Payment_Status
                + "|" + Email_ID
                + "|" + Reg_Code
                + "|" + Product_Master_Pricing_Plan_ID
                + "|" + Valid_date_From
                + "|" + Valid_date_To);
        }

        /// <summary>
        /// This variable store Validation Date For Database
        /// </summary>
        public string strValidated_date_for_StoringInto_Database { get; set; }

        /// <summary>
        /// return validation status from WebService
        /// </summary>
        public string Licence_Status { get; set; }

        /// <summary>
        /// return payment status action status from WebService
        /// </summary>
        public string Payment_Status { get; set; }

        /// <summary>
        /// This function return Email ID from Client.
        /// </summary>
        public string Email_ID { get; set; }

        /// <summary>
        /// This function return Registration Code from Client.
        /// </summary>
        public string Reg_Code { get; set; }

        /// <summary>
        /// this variable store Product_Master_Pricing_Plan_ID
        /// </summary>
        public string Product_Master_Pricing_Plan_ID { get; set; }

        /// <summary>
        /// this variable store Valid_date_From
        /// </summary>
        public string Valid_date_From { get; set; }

        /// <summary>
        /// this variable store Valid_date_To.
        /// </summary>
        public string Valid_date_To { get; set; }

        /// <summary>
        /// return validation status from WebService
        /// </summary>
        /// <returns></returns>
        string GetValidationStatus()
        {
            try
            {
                // Index 0 holds the status returned by the service. It is exposed only as
                // Licence_Status and is never written into the stored record.
                return arrstatus[0].ToString().Trim();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        ///this function return Payment_Status
        /// </summary>
        /// <returns></returns>
        string GetPaymentStatus()
        {
            try
            {
                // Index 1 is copied into the stored record unchanged, so the client reads the same
                // payment status back.
                return arrstatus[1].ToString().Trim();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// This function return Email ID from Client
        /// </summary>
        /// <returns></returns>
        string GetEmail_ID()
        {
            try
            {
                return arrstatus[2].ToString().Trim();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// This function return Registration Code from Client
        /// </summary>
        /// <returns></returns>
        string GetReg_Code()
        {
            try
            {
                return arrstatus[3].ToString().Trim();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// this function return Product_Master_Pricing_Plan_ID
        /// </summary>
        /// <returns></returns>
        string GetProduct_Master_Pricing_Plan_ID()
        {
            try
            {
                return arrstatus[4].ToString().Trim();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// this function return Valid_date_From
        /// </summary>
        /// <returns></returns>
        string GetValid_date_From()
        {
            try
            {
                return arrstatus[5].ToString().Trim();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// this function return Valid_date_To.
        /// </summary>
        /// <returns></returns>
        string GetValid_date_To()
        {
            try
            {
                return arrstatus[6].ToString().Trim();
            }
            catch
            {
                return "";
            }
        }
    }
}

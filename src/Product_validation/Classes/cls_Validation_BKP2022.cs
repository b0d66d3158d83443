/*
 * Performs licence checks against the local record and the online validation service, reusing the
 * data access and encryption inherited from Validation_dbl. Each FromClient method re-reads the
 * stored row, decrypts it and returns one '|' field, so a caller that uses several of them hits
 * the store several times. ValidateOnline sends this machine's MAC address and the stored payment
 * status to the SOAP client, then rewrites or deletes the local record depending on the decrypted
 * reply. The periodic and trial checks compare the stored validation date with today using
 * intAutoValidationPeriod and intTrailPreriod. Most methods swallow exceptions and return a fixed
 * fallback, while the country and WSDL methods rethrow.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.ServiceModel;
using System.Management;
using TaldalinCommon;
using EvnoNor.Quatelix_WSDL;

namespace EvnoNor.Product_validation.Classes
{
    public class cls_Validation_BKP2022 : TaldalinCommon.Classes.dbLayer.Validation_dbl
    {
        #region useful method
        /// <summary>
        /// Copied from Product_config when the instance is created, so later changes to
        /// Product_config do not reach an existing instance.
        /// </summary>
        private int intTrailPreriod = Product_config.intTrailPreriod;
        private int intAutoValidationPeriod = Product_config.intAutoValidationPeriod;
        private int Product_ID = Product_config.Product_ID;
        #endregion

        #region method
        /// <summary>
        /// This method is used to dispaly country in the drowdown box.
        /// </summary>
        /// <param name="cmbName"></param>
        ///
        public void Display_Country_In_Drowpdown(ComboBox cmbName)
        {
            try
            {
                // Only rows with Status=1 are loaded. The table, a "Select Country" prompt and the
                // Country_id and Country_name column names are passed to GetDataInComboBox.
                string strQuery = "SELECT  * FROM Country where Status=1";
                DataTable dt = GetDataSet(strQuery).Tables[0];
                GetDataInComboBox(cmbName, dt,
                         "Select Country", "Country_id",
                        "Country_name");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This function return user MAC ID.
        /// </summary>
        /// <returns></returns>
        public string Get_MacID()
        {
            // Runs a WMI query over IP-enabled adapters. The loop keeps the last non-null
            // MacAddress, so with several adapters the result depends on enumeration order, and
            // with none it is an empty string.
            ManagementObjectSearcher query = new ManagementObjectSearcher("Select MacAddress,IPAddress from Win32_NetworkAdapterConfiguration where IPEnabled=TRUE");
            string macaddress = "";

            foreach (ManagementObject objAdapter in query.Get())
            {
                if (objAdapter["MacAddress"] != null)
                {
                    macaddress = objAdapter["MacAddress"].ToString();
                }
            }
            return macaddress.Trim();
        }

        /// <summary>
        /// This method is use to decrypt encrypted validation string
        /// that get from web service.
        /// </summary>
        /// <param name="strStatus"></param>
        /// <returns></returns>
        public string GetValidationStatus(string strStatus)
        {
            ArrayList status = new ArrayList();
            try
            {
                // The decrypted reply may be a '|' list or a single word, and index 0 of a
                // one-part reply is the whole text. Any failure, including a null input, gives an
                // empty string.
                status.AddRange(decryptQueryString(
                        strStatus.Replace(" ", "+")).Split('|'));
                return status[0].ToString().Trim();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// This function return payment status action status from WebService
        /// </summary>
        /// <param name="strStatus"></param>
        /// <returns></returns>
        public string GetPaymentStatus(string strStatus)
        {
            ArrayList status = new ArrayList();
            try
            {
                status.AddRange(decryptQueryString(
                        strStatus.Replace(" ", "+")).Split('|'));
                // Index 1 exists only when the decrypted reply contains a '|'. Otherwise the index
                // throws and an empty string is returned.
                return status[1].ToString().Trim();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// This function return Payment Status Action Status from Client.
        /// </summary>
        /// <returns></returns>
        public string GetPaymentStatusFromClient()
        {
            try
            {
                // Each call reads the store afresh, and the three methods below repeat this with
                // indices 0, 2 and 3. No row or any failure gives an empty string.
                DataSet ds = Document_bookmarks_prd_Getdate();
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    string strValidated_date;
                    strValidated_date = ds.Tables[0].Rows[0][0].ToString();

                    strValidated_date = decryptQueryString(
                        strValidated_date.Replace(" ", "+"));

                    ArrayList status = new ArrayList();
                    status.AddRange(strValidated_date.Split('|'));
                    return status[1].ToString().Trim();
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// This function return Validation Date from Client
        /// </summary>
        /// <returns></returns>
        public string GetValidationDateFromClient()
        {
            try
            {
                DataSet ds = Document_bookmarks_prd_Getdate();
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    string strValidated_date;
                    strValidated_date = ds.Tables[0].Rows[0][0].ToString();

                    strValidated_date = decryptQueryString(
                        strValidated_date.Replace(" ", "+"));

                    ArrayList status = new ArrayList();
                    status.AddRange(strValidated_date.Split('|'));
                    // Returns field 0 as the stored date text, unparsed. Callers convert it with
                    // Convert.ToDateTime, which throws on an empty string.
                    return status[0].ToString().Trim();
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// This function return Email ID from Client.
        /// </summary>
        /// <returns></returns>
        public string GetEmailIDFromClient()
        {
            try
            {
                DataSet ds = Document_bookmarks_prd_Getdate();
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    string strValidated_date;
                    strValidated_date = ds.Tables[0].Rows[0][0].ToString();

                    strValidated_date = decryptQueryString(
                        strValidated_date.Replace(" ", "+"));

                    ArrayList status = new ArrayList();
                    status.AddRange(strValidated_date.Split('|'));
                    return status[2].ToString().Trim();
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// This function return Registration Code from Client.
        /// </summary>
        /// <returns></returns>
        public string GetRegistrationCodeFromClient()
        {
            try
            {
                DataSet ds = Document_bookmarks_prd_Getdate();
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    string strValidated_date;
                    strValidated_date = ds.Tables[0].Rows[0][0].ToString();

                    strValidated_date = decryptQueryString(
                        strValidated_date.Replace(" ", "+"));

                    ArrayList status = new ArrayList();
                    status.AddRange(strValidated_date.Split('|'));
                    return status[3].ToString().Trim();
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// This function validate product by checking online.
        /// </summary>
        public void ValidateOnline(string strEmailID, string strRegCode)
        {
            quatelix_pathfinder_614_vldSoapClient obj =
                new quatelix_pathfinder_614_vldSoapClient();
            AuthHeader objAuthHeader = new AuthHeader();
            try
            {
                string strOnlineStatus;
                string strMacId = Get_MacID();

                objAuthHeader.AccessCode = "ACCESS_CODE_PLACEHOLDER";
                // Sends "1" as the product argument, together with the trimmed email and
                // registration code, this machine's MAC address, two empty strings and the stored
                // payment status.
                strOnlineStatus = obj.IsValid_ExternalClient_1(objAuthHeader, "1", strEmailID.Trim(),
                    strRegCode.Trim(), strMacId, "", "", GetPaymentStatusFromClient());

                if (GetValidationStatus(strOnlineStatus) == "Valid")
                {
                    // Rebuilds the local record from today's date, the new payment status, the
                    // email and the registration code. Only four fields are written, so for such a
                    // record LicenceDetails_From_Client returns its fallback values for the plan
                    // ID and both validity dates.
                    string strValidated_date = DateTime.Now.Date.ToShortDateString()
                         + "|" + GetPaymentStatus(strOnlineStatus)
                         + "|" + strEmailID.Trim()
                         + "|" + strRegCode;

                    strValidated_date = encryptQueryString(strValidated_date);

                    Document_bookmarks_prd_Insert_Update(strValidated_date);
                }
                else if (decryptQueryString(strOnlineStatus.Replace(" ", "+")) == "NoMoreLicence")
                {
                    // Reached when the whole decrypted reply equals NoMoreLicence. The local
                    // record is removed here, as it also is for LicenceExpire below. Any other
                    // reply leaves the record unchanged, and any exception, including a service
                    // failure, is swallowed.
                    Document_bookmarks_prd_Delete();
                }
                else if (decryptQueryString(strOnlineStatus.Replace(" ", "+")) == "LicenceExpire")
                {
                    Document_bookmarks_prd_Delete();
                }                
            }
            catch 
            {
            }
            finally
            {
                obj = null;
                objAuthHeader = null;
            }
        }

        /// <summary>
        /// this function is used for monthly validation.
        /// </summary>
        /// <returns></returns>
        public void Licence_Validation_EveryMonth()
        {
            // Only paid (P) records are rechecked online, and only once more than
            // intAutoValidationPeriod days have passed since the stored date. Example with 90: for
            // a record validated on day 0, day 90 does not trigger a check but day 91 does. No
            // record, a non-P status or an unparsable date does nothing.
            try
            {
                string strValidated_date;

                DataSet ds = Document_bookmarks_prd_Getdate();
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return;
                }

                // Each of these four calls re-reads and decrypts the stored row on its own.
                strValidated_date = GetValidationDateFromClient();

                string strValidation_status;
               strValidation_status = GetPaymentStatusFromClient();

                string strEmailID, strRegCode;
                strEmailID = GetEmailIDFromClient();
                strRegCode = GetRegistrationCodeFromClient();

                if (strValidation_status == "P")
                {
                    DateTime data1 = Convert.ToDateTime(strValidated_date);
                    data1 = data1.Date;
                    data1 = data1.AddDays(intAutoValidationPeriod);
                    DateTime data2 = data1.Date;
                    data1 = DateTime.Now;

                    if (data2 < data1.Date)
                    {
                        //Call Online Verification Service
                        ValidateOnline(strEmailID, strRegCode);
                    }
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// this function is used for Setting Porduct validation properties.
        /// </summary>
        /// <returns></returns>
        public void Set_Require_Licence_Validation_To_Run_EveryMonth()
        {
            try
            {
                string strValidated_date;

                DataSet ds = Document_bookmarks_prd_Getdate();
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return;
                }

                strValidated_date = GetValidationDateFromClient();

                string strValidation_status;
                strValidation_status = GetPaymentStatusFromClient();

                // The flag is reset before the test, so a recently validated P record or a non-P
                // record leaves it false. An exception after this line also leaves it false. With
                // no stored row the method returns before this line, and the flag keeps its
                // previous value.
                TaldalinCommon.Classes.Functions.IsLicenceRequire_To_Check = false;
                if (strValidation_status == "P")
                {
                    DateTime data1 = Convert.ToDateTime(strValidated_date);
                    data1 = data1.Date;
                    data1 = data1.AddDays(intAutoValidationPeriod);
                    DateTime data2 = data1.Date;
                    data1 = DateTime.Now;

                    if (data2 < data1.Date)
                    {
                        TaldalinCommon.Classes.Functions.IsLicenceRequire_To_Check = true;
                    }
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// This function Verifying Whether Or Not Validation is Require ?
        /// </summary>
        /// <returns></returns>
        public bool IsRequir_Licence_Validation()
        {
            // Returns true when validation is needed: there is no stored record, the stored date
            // is later than today, a non-P record is older than intTrailPreriod days, or any
            // exception occurs, such as an unparsable date. P records always give false.
            try
            {
                string strValidated_date;

                DataSet ds = Document_bookmarks_prd_Getdate();
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return true;
                }

                strValidated_date = GetValidationDateFromClient();

                string strValidation_status;
                strValidation_status = GetPaymentStatusFromClient();


                if (strValidation_status == "P")
                {
                    return false;
                }

                DateTime data1 = Convert.ToDateTime(strValidated_date);
                DateTime data2 = data1.Date;
                data1 = DateTime.Now;
                if (data2 > data1.Date)
                {
                    return true;
                }

                data1 = Convert.ToDateTime(strValidated_date);
                data1 = data1.Date;
                // Example with 21: a record validated 21 days ago gives a date plus 21 equal to
                // today, so the result is false. One validated 22 days ago gives true.
                data1 = data1.AddDays(intTrailPreriod);
                data2 = data1.Date;
                data1 = DateTime.Now;
                if (data2 < data1.Date)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return true;
            }
        }

        /// <summary>
        /// This function return how many days remaining
        /// for license expiration.
        /// </summary>
        /// <returns></returns>
        public int GetNoOfDaysToExpire()
        {
            // Unlike LicenceDetails_From_Client, this method gives 100 for every P record,
            // including annual plans. No record also gives 100 and any exception gives 101.
            try
            {
                string strValidated_date;
                DataSet ds = Document_bookmarks_prd_Getdate();
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return 100;
                }
                strValidated_date = GetValidationDateFromClient();

                if (GetPaymentStatusFromClient() == "P")
                {
                    return 100;
                }
                else
                {
                    if (Convert.ToDateTime(strValidated_date).Date > DateTime.Now.Date)
                    {
                        return 100;
                    }
                    else
                    {
                        // Example: with 21 trial days and a stored date 5 days ago, this gives 21
                        // - 5 = 16. After 23 days it gives -2.
                        return intTrailPreriod
                            - DateTime.Now.Subtract
                            (Convert.ToDateTime(strValidated_date)).Days;
                    }
                }
            }
            catch
            {
                return 101;
            }
        }

        #region method _ WSDL
        /// <summary>
        /// This function Check whether installed product is valid OR Not.
        /// </summary>
        /// <returns></returns>
        public string Get_Online_Status_WSDL(string strEmailID, string RegistrationCode)
        {
            quatelix_pathfinder_614_vldSoapClient obj =
                new quatelix_pathfinder_614_vldSoapClient();
            AuthHeader objAuthHeader = new AuthHeader();
            try
            {
                // Returns the encrypted service reply unchanged. Unlike ValidateOnline, this sends
                // Product_ID as the product argument and neither writes nor deletes the local
                // record. Exceptions, including service faults, are rethrown.
                string strMacId = Get_MacID();
                objAuthHeader.AccessCode = "ACCESS_CODE_PLACEHOLDER";
                return obj.IsValid_ExternalClient_1(objAuthHeader, Product_ID.ToString(), strEmailID.Trim(),
                       RegistrationCode.Trim(), strMacId, "", "", GetPaymentStatusFromClient());

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                obj = null;
                objAuthHeader = null;
            }
        }

        /// <summary>
        /// This function validate trail version product by checking online.
        /// </summary>
        /// <returns></returns>
        public string Get_Online_Status_WSDL_Free(string strFirstName, string strEmailID, int Country_ID)
        {
            quatelix_pathfinder_614_vldSoapClient obj =
                new quatelix_pathfinder_614_vldSoapClient();
            AuthHeader objAuthHeader = new AuthHeader();
            try
            {
                string strMacId = Get_MacID();
                objAuthHeader.AccessCode = "ACCESS_CODE_PLACEHOLDER";
                // Trial request that sends the trimmed first name and the country ID along with
                // the email, MAC address and stored payment status. The encrypted reply is
                // returned unchanged, and exceptions are rethrown.
                return obj.IsValid_ExternalClient_Free(objAuthHeader, Product_ID.ToString(), strEmailID.Trim(),
                       strFirstName.Trim(), Country_ID, strMacId, "", "", GetPaymentStatusFromClient());

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                obj = null;
                objAuthHeader = null;
            }
        }
        #endregion
        #endregion
    }
}

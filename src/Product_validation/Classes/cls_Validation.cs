/*
 * Checks and refreshes this product's licence by combining an encrypted record stored on the
 * client with calls to a remote JSON licence service. Each *_WCF method builds a GET query with
 * escaped values and sends it with Basic credentials through a new HttpClient. It returns the
 * deserialized string or country list, and throws on any non-success status. The Get*FromClient1
 * methods read the first stored row, decrypt it and return one pipe-separated field by position.
 * ValidateOnline, Update_Licence and IsRequir_Licence_Renewal read LicenceDetails_From_Client,
 * decide whether an online check is due, then write or delete the local record through the
 * inherited data-layer methods based on the server's answer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Management;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Windows.Forms;
using TaldalinCommon.Classes;
using Newtonsoft.Json;
using EvnoNor.Product_validation.Classes.Entity;

namespace EvnoNor.Product_validation.Classes
{
    /// <summary>
    /// Inherits the Document_bookmarks_prd_* and decryptQueryString members it calls unqualified to
    /// read, write, delete and decrypt the local licence record.
    /// </summary>
    public class cls_Validation : TaldalinCommon.Classes.dbLayer.Validation_dbl
    {
        /// <summary>
        /// Set in the constructor. Every request path is relative and resolved against it, so the
        /// address needs a trailing slash or the last path segment is replaced.
        /// </summary>
        private string API_Base_URL = "";
        /// <summary>
        /// Joined with APIPassword as "user:password" and base64-encoded into the Basic header of
        /// every service call.
        /// </summary>
        private string APIUserName = "";
        private string APIPassword = "";
        /// <summary>
        /// Trial length in days, copied from Product_config when the instance is created.
        /// GetNoOfDaysToExpire and IsRequir_Licence_Renewal count from the stored validation date
        /// against it.
        /// </summary>
        int intTrailPreriod = Product_config.intTrailPreriod;

        //Number of days to be check true from clients
        int intAutoValidationPeriod = Product_config.intAutoValidationPeriod;

        /// <summary>
        /// Sent as ProductID by ValidateOnline and the Get_Online_Status_* methods.
        /// </summary>
        int Product_ID = Product_config.Product_ID;

        /// <summary>
        /// Reads the service base address from the app settings and uses a built-in address when
        /// the key is missing. No connection is opened here.
        /// </summary>
        public cls_Validation()
        {
            //Wcf
            API_Base_URL = ConfigurationManager.AppSettings["API_Base_URL"] ?? "https://licence-service.example/Licence_Validation.svc/JSON/";
            APIUserName = "<API_USERNAME>";
            APIPassword = "<API_PASSWORD>";
        }


        #region "WCF Service Call"

        private static string EncodeQueryValue(string value)
        {
            return Uri.EscapeDataString(value ?? "");
        }

        /// <summary>
        /// Asks the IsValid_ExternalClient_1 operation about a registration code for this machine
        /// and returns the response body as a plain string.
        /// </summary>
        public string IsValid_ExternalClient_1_WCF(int ProductID, string strEmail_ID, string strReg_Code, string strMacID, string strLANIPAddress, string strNETIPAddress, string strStatus)
        {
            try
            {
                // ProductID is an int and is appended without escaping. Every string goes through
                // EncodeQueryValue, so an & or = inside an email cannot split the query.
                var apiurl = "IsValid_ExternalClient_1?ProductID=" + ProductID + "&strEmail_ID=" + EncodeQueryValue(strEmail_ID) + "&strReg_Code=" + EncodeQueryValue(strReg_Code) +
                    "&strMacID=" + EncodeQueryValue(strMacID) + "&strLANIPAddress=" + EncodeQueryValue(strLANIPAddress) + "&strNETIPAddress=" + EncodeQueryValue(strNETIPAddress) + "&strStatus=" + EncodeQueryValue(strStatus);

                string result = "";
                // A fresh client is created per call and disposed at the end of the using block,
                // so these headers apply only to this request.
                using (var client = new HttpClient())
                {
                    client.BaseAddress = new Uri(API_Base_URL);
                    client.DefaultRequestHeaders.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    // Basic authentication: user and password joined by a colon, ASCII-encoded,
                    // then base64-encoded.
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.ASCII.GetBytes(string.Format("{0}:{1}", APIUserName, APIPassword))));
                    
                    // Waits synchronously through .Result. A network failure surfaces as an
                    // AggregateException, which the catch below rethrows.
                    HttpResponseMessage response = client.GetAsync(apiurl).Result;
                    if (response.IsSuccessStatusCode)
                    {
                        // The body must be a JSON string literal with its quotes. Deserializing to
                        // string removes the quotes and escapes; a body that is not a JSON string
                        // makes this throw.
                        result = JsonConvert.DeserializeObject<string>(response.Content.ReadAsStringAsync().Result);
                    }
                    else
                    {
                        // Every non-success status, authentication failures included, gets this
                        // same connectivity message.
                        throw new Exception("Please check your internet connection");
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same request pattern as IsValid_ExternalClient_1_WCF against the
        /// IsValid_ExternalClient_Free operation. It sends a first name and country ID instead of a
        /// registration code and is used by Get_Online_Status_WSDL_Free.
        /// </summary>
        public string IsValid_ExternalClient_Free_WCF(int ProductID, string strEmail_ID, string strFirstName, int Country_ID, string strMacID, string strLANIPAddress, string strNETIPAddress, string strStatus)
        {
            try
            {
                var apiurl = "IsValid_ExternalClient_Free?ProductID=" + ProductID + "&strEmail_ID=" + EncodeQueryValue(strEmail_ID) + "&strFirstName=" + EncodeQueryValue(strFirstName) + "&Country_ID=" + Country_ID +
                    "&strMacID=" + EncodeQueryValue(strMacID) + "&strLANIPAddress=" + EncodeQueryValue(strLANIPAddress) + "&strNETIPAddress=" + EncodeQueryValue(strNETIPAddress) + "&strStatus=" + EncodeQueryValue(strStatus);

                string result = "";
                using (var client = new HttpClient())
                {
                    client.BaseAddress = new Uri(API_Base_URL);
                    client.DefaultRequestHeaders.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.ASCII.GetBytes(string.Format("{0}:{1}", APIUserName, APIPassword))));
                    
                    HttpResponseMessage response = client.GetAsync(apiurl).Result;
                    if (response.IsSuccessStatusCode)
                    {
                        result = JsonConvert.DeserializeObject<string>(response.Content.ReadAsStringAsync().Result);
                    }
                    else
                    {
                        throw new Exception("Please check your internet connection");
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Calls the IsValid_ExternalClient_Free_Trial_2 operation, whose name differs from this
        /// method's. Parameters and error handling match the Free variant.
        /// </summary>
        public string IsValid_ExternalClient_Free_Trial_WCF(int ProductID, string strEmail_ID, string strFirstName, int Country_ID, string strMacID, string strLANIPAddress, string strNETIPAddress, string strStatus)
        {
            try
            {
                var apiurl = "IsValid_ExternalClient_Free_Trial_2?ProductID=" + ProductID + "&strEmail_ID=" + EncodeQueryValue(strEmail_ID) + "&strFirstName=" + EncodeQueryValue(strFirstName) + "&Country_ID=" + Country_ID +
                    "&strMacID=" + EncodeQueryValue(strMacID) + "&strLANIPAddress=" + EncodeQueryValue(strLANIPAddress) + "&strNETIPAddress=" + EncodeQueryValue(strNETIPAddress) + "&strStatus=" + EncodeQueryValue(strStatus);

                string result = "";
                using (var client = new HttpClient())
                {
                    client.BaseAddress = new Uri(API_Base_URL);
                    client.DefaultRequestHeaders.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.ASCII.GetBytes(string.Format("{0}:{1}", APIUserName, APIPassword))));

                    HttpResponseMessage response = client.GetAsync(apiurl).Result;
                    if (response.IsSuccessStatusCode)
                    {
                        result = JsonConvert.DeserializeObject<string>(response.Content.ReadAsStringAsync().Result);
                    }
                    else
                    {
                        throw new Exception("Please check your internet connection");
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// ValidateOnline builds LicenceDetails_From_Server from this method's result.
        /// Get_Online_Status_WSDL returns the same result unchanged.
        /// </summary>
        public string IsValid_ExternalClient_2_WCF(int ProductID, string strEmail_ID, string strReg_Code, string strMacID, string strLANIPAddress, string strNETIPAddress, string strStatus)
        {
            try
            {
                var apiurl = "IsValid_ExternalClient_2?ProductID=" + ProductID + "&strEmail_ID=" + EncodeQueryValue(strEmail_ID) + "&strReg_Code=" + EncodeQueryValue(strReg_Code) + 
                    "&strMacID=" + EncodeQueryValue(strMacID) + "&strLANIPAddress=" + EncodeQueryValue(strLANIPAddress) + "&strNETIPAddress=" + EncodeQueryValue(strNETIPAddress) + "&strStatus=" + EncodeQueryValue(strStatus);

                string result = "";
                using (var client = new HttpClient())
                {
                    client.BaseAddress = new Uri(API_Base_URL);
                    client.DefaultRequestHeaders.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.ASCII.GetBytes(string.Format("{0}:{1}", APIUserName, APIPassword))));

                    HttpResponseMessage response = client.GetAsync(apiurl).Result;
                    if (response.IsSuccessStatusCode)
                    {
                        result = JsonConvert.DeserializeObject<string>(response.Content.ReadAsStringAsync().Result);
                    }
                    else
                    {
                        throw new Exception("Please check your internet connection");
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                // ValidateOnline catches this and returns false. Get_Online_Status_WSDL passes it
                // on to its own caller.
                throw ex;
            }
        }

        /// <summary>
        /// Fetches the country list from the GetCountryList operation. If the success body is JSON
        /// null, the result becomes null instead of the empty list created above.
        /// </summary>
        protected List<Country> GetCountries_WCF()
        {
            var countries = new List<Country>();
            try
            {
                var apiurl = "GetCountryList";

                using (var client = new HttpClient())
                {
                    client.BaseAddress = new Uri(API_Base_URL);
                    client.DefaultRequestHeaders.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.ASCII.GetBytes(string.Format("{0}:{1}", APIUserName, APIPassword))));

                    HttpResponseMessage response = client.GetAsync(apiurl).Result;
                    if (response.IsSuccessStatusCode)
                    {
                        countries = JsonConvert.DeserializeObject<List<Country>>(response.Content.ReadAsStringAsync().Result);
                    }
                    else
                    {
                        throw new Exception("Please check your internet connection");
                    }
                }
                return countries;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        /// <summary>
        /// Fills the combo box with the server's country list behind a placeholder. Any service
        /// failure propagates and leaves the box unbound.
        /// </summary>
        public void Display_Country_In_Drowpdown(ComboBox cmbName)
        {
            try
            {
                List<Country> countryList = GetCountries_WCF();
                // The placeholder has ID 0 and sits at index 0, so a form sees SelectedValue 0
                // until the user picks a real country.
                countryList.Insert(0, new Country { ID = 0, Country_Name = "Select Country" });
                cmbName.DataSource = countryList;
                // DisplayMember and ValueMember name Country properties as strings, so renaming
                // those properties breaks the binding without a compile error.
                cmbName.DisplayMember = "Country_Name";
                cmbName.ValueMember = "ID";
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Get the MAC address of the network adapter
        /// </summary>
        /// <returns></returns>
        public string Get_MacID()
        {
            // The WMI query is limited to adapters with IP enabled, so disconnected or disabled
            // adapters are not considered.
            ManagementObjectSearcher objMOS = new ManagementObjectSearcher("Select MacAddress,IPAddress from Win32_NetworkAdapterConfiguration where IPEnabled=TRUE");

            string strMacID = "";
            // Each matching adapter with an address overwrites strMacID, so the last one
            // enumerated wins. With no enabled adapter the result is an empty string.
            foreach (ManagementObject MyMgmtObj in objMOS.Get())
            {
                if (MyMgmtObj["MacAddress"] != null)
                {
                    strMacID = MyMgmtObj["MacAddress"].ToString();
                }
            }
            return (strMacID.Trim());
        }

        /// <summary>
        /// status with Client registry - Registration status
        /// </summary>
        /// <returns></returns>
        public string GetValidationStatus1(string strStatus)
        {
            ArrayList ar = new ArrayList();

            try
            {
                // Spaces are replaced with + before decryptQueryString, and the decrypted text is
                // split on |. Split always yields at least one element, so index 0 exists. A null
                // input or a decryption error ends in the catch and returns "".
                ar.AddRange(decryptQueryString(strStatus.Replace(" ", "+")).Split('|'));
                return (ar[0].ToString().Trim());
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// Payment status with Client registry - P means Paid, C means Closed, F means Free, T means Trial
        /// </summary>
        /// <returns></returns>
        public string GetPaymentStatus1(string strStatus)
        {
            ArrayList ar = new ArrayList();

            try
            {
                ar.AddRange(decryptQueryString(strStatus.Replace(" ", "+")).Split('|'));
                // Index 1 needs at least one | in the decrypted text. For "x|P" it returns "P";
                // for text without a separator the ArrayList throws ArgumentOutOfRangeException
                // and the catch returns "".
                return (ar[1].ToString().Trim());
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// Reads the stored record instead of an argument: the first column of the first row of the
        /// first table from Document_bookmarks_prd_Getdate, decrypted and split on |, returning
        /// field 1.
        /// </summary>
        public string GetPaymentStatusFromClient1()
        {
            string strDate;

            DataSet ds = new DataSet();
            ArrayList ar = new ArrayList();

            try
            {
                ds = Document_bookmarks_prd_Getdate();

                // No stored row returns "", the same value any failure returns, so callers cannot
                // tell an empty store from a broken record.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }

                strDate = ds.Tables[0].Rows[0][0].ToString();
                strDate = decryptQueryString(strDate.Replace(" ", "+"));

                ar.AddRange(strDate.Split('|'));

                return (ar[1].ToString().Trim());
            }

            catch (Exception ex)
            {
                return "";
            }
            finally
            {
                ar = null;
            }
        }

        /// <summary>
        /// Get validation date with Client registry..
        /// </summary>
        /// <returns></returns>
        public string GetValidationDateFromClient1()
        {
            string strDate;

            DataSet ds = new DataSet();
            ArrayList ar = new ArrayList();

            try
            {
                ds = Document_bookmarks_prd_Getdate();

                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }

                strDate = ds.Tables[0].Rows[0][0].ToString();
                strDate = decryptQueryString(strDate.Replace(" ", "+"));

                ar.AddRange(strDate.Split('|'));

                // These four readers use this field order in the stored record: 0 validation date,
                // 1 payment status, 2 email ID, 3 registration code.
                return (ar[0].ToString().Trim());
            }

            catch (Exception ex)
            {
                return "";
            }
            finally
            {
                ar = null;
            }
        }

        /// <summary>
        /// Get emailID from client registry..
        /// </summary>
        /// <returns></returns>
        public string GetEmailIDFromClient1()
        {
            string strDate;

            DataSet ds = new DataSet();
            ArrayList ar = new ArrayList();

            try
            {
                ds = Document_bookmarks_prd_Getdate();

                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }

                strDate = ds.Tables[0].Rows[0][0].ToString();
                strDate = decryptQueryString(strDate.Replace(" ", "+"));

                ar.AddRange(strDate.Split('|'));

                // Index 2 needs three fields, that is two | separators. Shorter text throws and
                // the catch returns "".
                return (ar[2].ToString().Trim());
            }

            catch (Exception ex)
            {
                return "";
            }
            finally
            {
                ar = null;
            }
        }

        /// <summary>
        /// Get registrationCode from client registry..
        /// </summary>
        /// <returns></returns>
        public string GetRegistrationCodeFromClient1()
        {
            string strDate;

            DataSet ds = new DataSet();
            ArrayList ar = new ArrayList();

            try
            {
                ds = Document_bookmarks_prd_Getdate();

                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }

                strDate = ds.Tables[0].Rows[0][0].ToString();
                strDate = decryptQueryString(strDate.Replace(" ", "+"));

                ar.AddRange(strDate.Split('|'));

                // Index 3 needs four fields, that is three | separators, so a record like "d|P|e"
                // yields "".
                return (ar[3].ToString().Trim());
            }

            catch (Exception ex)
            {
                return "";
            }
            finally
            {
                ar = null;
            }
        }
        
        /// <summary>
        /// Validate online licence
        /// </summary>
        /// <returns></returns>
        public bool ValidateOnline()
        {
            try
            {
                // Sends the stored email, registration code and payment status with this machine's
                // MAC address. The LAN and internet IP parameters are sent empty.
                string strMacaddress = Get_MacID();

                LicenceDetails_From_Client objLicence = new LicenceDetails_From_Client();
                // Built from the raw string the _2 operation returned. Its Licence_Status picks
                // one of the branches below.
                LicenceDetails_From_Server objServer = new LicenceDetails_From_Server(
                    IsValid_ExternalClient_2_WCF(Product_ID, objLicence.EmailID_FromClient, objLicence.RegistrationCode_FromClient, strMacaddress, "", "", objLicence.Payment_Status_FromClient));

                if (objServer.Licence_Status == "Valid")
                {
                    // Only a Valid answer passes the server-supplied date value to
                    // Document_bookmarks_prd_Insert_Update. Every other status except
                    // NoMoreLicence leaves the stored record as it is.
                    Document_bookmarks_prd_Insert_Update(objServer.strValidated_date_for_StoringInto_Database);
                    return true;
                }
                else if (objServer.Licence_Status == "NoMoreLicence")
                {
                    // Deletes the local record, so the next LicenceDetails_From_Client read can
                    // report IsDataExist false, which makes IsRequir_Licence_Validation return
                    // true.
                    Document_bookmarks_prd_Delete();
                    return false;
                }
                else if (objServer.Licence_Status == "LicenceExpire")
                {
                    // LicenceExpire, LicenceExpire_Annual and any unknown status all return false
                    // without touching local data.
                    return false;
                }
                else if (objServer.Licence_Status == "LicenceExpire_Annual")
                {
                    return false;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                // Network, service and parsing errors all count as a failed validation.
                return false;
            }
        }

        /// <summary>
        /// Calls ValidateOnline only for the Annual_Price and Free_Trial licence types. With
        /// IsDaysLeft true it needs fewer than 5 days left: 4 days left calls the server, 5 does
        /// not. With false it always calls. The result is discarded and every exception is
        /// swallowed.
        /// </summary>
        public void Update_Licence(Boolean IsDaysLeft)
        {
            try
            {
                LicenceDetails_From_Client objLicence = new LicenceDetails_From_Client();

                if (objLicence.License_Type == Product_config.Annual_Price)
                {
                    if (IsDaysLeft)
                    {
                        if (objLicence.License_Number_Of_Days_Left < 5)
                        {
                            ValidateOnline();
                        }
                    }
                    else
                    {
                        ValidateOnline();
                    }
                }
                else if (objLicence.License_Type == Product_config.Free_Trial)
                {
                    if (IsDaysLeft)
                    {
                        if (objLicence.License_Number_Of_Days_Left < 5)
                        {
                            ValidateOnline();
                        }
                    }
                    else
                    {
                        ValidateOnline();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Licence validation every month online to check new licence key
        /// </summary>
        public void Licence_Validation_EveryMonth()
        {
            try
            {
                // Only paid records (status P) are rechecked, by comparing the stored validation
                // date plus intAutoValidationPeriod days with today, on whole dates.
                LicenceDetails_From_Client objLicence = new LicenceDetails_From_Client();

                //If data not exist, no need to validate licence..
                if (objLicence.IsDataExist == false) { return; }

                if (objLicence.Payment_Status_FromClient == "P")
                {
                    // A null date converts to DateTime.MinValue, which is always overdue. An
                    // unparseable value throws and the empty catch skips the check.
                    DateTime dtValidationDate = Convert.ToDateTime(objLicence.ValidationDate_FromClient);
                    dtValidationDate = dtValidationDate.Date;

                    dtValidationDate = dtValidationDate.AddDays(intAutoValidationPeriod);
                    dtValidationDate = dtValidationDate.Date;

                    // Strictly earlier than today: with a period of 30 and a date stored on day 0,
                    // the due day is day 30 and ValidateOnline first runs on day 31.
                    if (dtValidationDate < DateTime.Now.Date)
                    {
                        ValidateOnline();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Licence validation every month online to check new licence key
        /// </summary>
        public void Set_Require_Licence_Validation_To_Run_EveryMonth()
        {
            // Runs the same due-date test as Licence_Validation_EveryMonth, but sets the shared
            // Functions.IsLicenceRequire_To_Check flag instead of calling the server.
            try
            {
                LicenceDetails_From_Client objLicence = new LicenceDetails_From_Client();

                //If data not exist, no need to validate licence..
                if (objLicence.IsDataExist == false) { return; }

                // Reset before the test, so a non-paid record or a date not yet due clears an
                // earlier true. With no stored record the early return above leaves the flag
                // unchanged, and an exception after this line leaves it false.
                Functions.IsLicenceRequire_To_Check = false;

                if (objLicence.Payment_Status_FromClient == "P")
                {
                    DateTime dtValidationDate = Convert.ToDateTime(objLicence.ValidationDate_FromClient);
                    dtValidationDate = dtValidationDate.Date;

                    dtValidationDate = dtValidationDate.AddDays(intAutoValidationPeriod);
                    dtValidationDate = dtValidationDate.Date;

                    if (dtValidationDate < DateTime.Now.Date)
                    {
                        Functions.IsLicenceRequire_To_Check = true;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Check if the Licence is Valid or not
        /// </summary>
        /// <returns></returns>
        public bool IsRequir_Licence_Validation()
        {
            // Returns true when registration or a licence is needed: no local record, or an
            // expired record that Update_Licence(true) did not renew. Any exception also yields
            // true.
            try
            {
                LicenceDetails_From_Client objLicence = new LicenceDetails_From_Client();

                //If data not exist, no need to validate licence..
                //If data not exist yet, usr did not register as free user yet..
                //So show him the registration dialog..
                if (objLicence.IsDataExist == false) { return true; }

                if (objLicence.License_Exprired)
                {
                    // Only reaches the server for Annual_Price or Free_Trial types with fewer than
                    // 5 days left. Other types go straight to the re-check.
                    Update_Licence(true);

                    // Reads the licence details again because ValidateOnline may have rewritten or
                    // deleted the stored record. Testing objLicence again would see the values
                    // from before the update.
                    LicenceDetails_From_Client objLicence1 = new LicenceDetails_From_Client();

                    //If data not exist, no need to validate licence..
                    //If data not exist yet, usr did not register as free user yet..
                    //So show him the registration dialog..
                    if (objLicence1.IsDataExist == false) { return true; }

                    //Still if licence exceeded license, raise license require..
                    if (objLicence1.License_Exprired) { return true; }
                }

                return false;
            }
            catch (Exception ex)
            {
                return true;
            }
        }


        /// <summary>
        /// Number of Days to expire
        /// </summary>
        /// <returns></returns>
        public int GetNoOfDaysToExpire()
        {
            // Returns 100 when there is no record, the status is paid, or the validation date is
            // later than today. Returns 101 on any failure. Otherwise it returns the trial length
            // minus whole days elapsed: with a trial of 30 and 12 days elapsed, 18. After the
            // trial the value is negative.
            try
            {
                LicenceDetails_From_Client objLicence = new LicenceDetails_From_Client();

                //If data not exist, no need to validate licence..
                if (objLicence.IsDataExist == false) { return 100; }

                if (objLicence.Payment_Status_FromClient == "P") { return 100; }

                if (Convert.ToDateTime(objLicence.ValidationDate_FromClient).Date > DateTime.Now.Date) { return 100; }

                // Subtract uses full timestamps, so Days counts completed 24-hour spans. A stored
                // time of day can make this one less than a calendar-day count.
                return intTrailPreriod - DateTime.Now.Subtract(Convert.ToDateTime(objLicence.ValidationDate_FromClient)).Days;
            }
            catch { return 101; }
        }

        /// <summary>
        /// Checks a user-entered email and registration code with the same _2 operation
        /// ValidateOnline uses, but stores nothing and returns the raw server string. A null
        /// argument throws at Trim and is rethrown.
        /// </summary>
        public string Get_Online_Status_WSDL(String strEmailID, String RegistrationCode)
        {
            try
            {
                string strMacaddress = Get_MacID();
                LicenceDetails_From_Client objLicence = new LicenceDetails_From_Client();
                // Email and code come from the arguments, while the payment status still comes
                // from the stored record, or whatever LicenceDetails_From_Client gives when none
                // exists.
                return IsValid_ExternalClient_2_WCF(Product_ID, strEmailID.Trim(), RegistrationCode.Trim(), strMacaddress, "", "", objLicence.Payment_Status_FromClient);
            }
            catch (Exception ex)
            {
                throw ex;
              
            }
        }

        /// <summary>
        /// Free registration path: sends name, email, country and MAC address and returns the
        /// server string. The caller must act on it, since nothing is written here.
        /// </summary>
        public string Get_Online_Status_WSDL_Free(string strFirstName, string strEmailID, int Country_ID)
        {
            try
            {
                string strMacaddress = Get_MacID();
                LicenceDetails_From_Client objLicence = new LicenceDetails_From_Client();
                return IsValid_ExternalClient_Free_WCF(Product_ID, strEmailID.Trim(), strFirstName.Trim(), Country_ID, strMacaddress, "", "", objLicence.Payment_Status_FromClient);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same as Get_Online_Status_WSDL_Free but uses the free-trial operation.
        /// </summary>
        public string Get_Online_Status_WSDL_Free_Trial(string strFirstName, string strEmailID, int Country_ID)
        {
            try
            {
                string strMacaddress = Get_MacID();
                LicenceDetails_From_Client objLicence = new LicenceDetails_From_Client();
                return IsValid_ExternalClient_Free_Trial_WCF(Product_ID, strEmailID.Trim(), strFirstName.Trim(), Country_ID, strMacaddress, "", "", objLicence.Payment_Status_FromClient);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns true when renewal or registration is required. A paid annual plan past
        /// Valid_date_To is checked online and counts as renewed only if ValidateOnline succeeds. A
        /// paid plan that is not annual never needs renewal here. A non-paid record needs renewal
        /// when its validation date is after today or more than intTrailPreriod days back.
        /// </summary>
        public Boolean IsRequir_Licence_Renewal()
        {
            try
            {
                LicenceDetails_From_Client objLicence = new LicenceDetails_From_Client();

                //If data not exist, no need to validate licence.. 
                //If data not exist yet, usr did not register as free user yet.. 
                //So show him the registration dialog.. 
                if (objLicence.IsDataExist == false) { return true; }

                // Only status P counts as paid. Any other value, including empty, takes the trial
                // branch.
                if (objLicence.Payment_Status_FromClient == "P")
                {

                    //For Annual price only
                    if (objLicence.Product_Master_Pricing_Plan_ID_FromClient == Product_config.Annual_Price.ToString())
                    {
                        // Strictly earlier than today, so the plan still counts on its final valid
                        // day.
                        if (objLicence.Valid_date_To_FromClient < DateTime.Now.Date)
                        {
                            //If server validation fails..
                            if (ValidateOnline())
                            {
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        }
                    }
                }
                else
                {
                    //Allow more then One day..
                    if (objLicence.ValidationDate_FromClient > DateTime.Now.Date) { return true; }

                    //Trial period validation..
                    if (objLicence.ValidationDate_FromClient.Value.AddDays(intTrailPreriod).Date < DateTime.Now.Date) { return true; }
                }


                // Reached when the plan is paid but not annual, paid annual and still in date, or
                // inside the trial. With a 14-day trial validated 10 days ago, the end date is 4
                // days ahead and not earlier than today, so no renewal is needed.
                return false;
            }
            catch (Exception ex)
            {
                // A missing validation date fails at .Value and lands here like any other error,
                // so errors count as renewal required.
                return true;
            }
        }

    }
}

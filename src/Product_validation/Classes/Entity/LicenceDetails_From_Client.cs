/*
 * Reads the one licence record stored on this machine, decrypts it, and exposes its pipe-separated
 * fields along with values derived from them. The constructor does all the work once. It fetches
 * the record through Validation_dbl, splits it into arrstatus and fills the raw field properties.
 * Next it computes days left, the expiry flag, the expiry date and the licence type from those
 * properties, and last it builds the buy or renew URL. The derived getters read properties that
 * were set before them, so this order must be kept. Every getter swallows exceptions and falls
 * back to an empty string, null or a fixed number.
 */
using EvnoNor.Product_validation.Classes;
using TaldalinCommon.Classes.dbLayer;
using System;
using System.Collections;
using System.Data;

namespace EvnoNor.Product_validation.Classes.Entity
{
    public class LicenceDetails_From_Client
    {
        /// <summary>
        /// The data-access object that supplies the stored record and the encryptQueryString and
        /// decryptQueryString helpers.
        /// </summary>
        Validation_dbl obj = new Validation_dbl();
        /// <summary>
        /// Holds the decrypted record fields by position: 0 is the validation date, 1 the payment
        /// status, 2 the email, 3 the registration code, 4 the pricing plan ID, 5 the valid-from
        /// date and 6 the valid-to date.
        /// </summary>
        ArrayList arrstatus = new ArrayList();

        public LicenceDetails_From_Client()
        {
            DataSet ds;

            ds = obj.Document_bookmarks_prd_Getdate();
            // With no stored row, only IsDataExist and Renew_Buy_URL are set, and every other
            // property keeps its default of null, false or 0.
            if (ds.Tables[0].Rows.Count == 0)
            {
                IsDataExist = false;
            }
            else
            {
                // IsDataExist is set before any getter runs, because the derived getters below
                // test it.
                IsDataExist = true;

                arrstatus.Clear();
                // Only the first column of the first row is read. Spaces are turned back into '+'
                // before decrypting, and the result is split on '|'. A failure here is not caught
                // and propagates out of the constructor. A record with fewer than seven fields is
                // allowed: reading a missing index throws inside its getter, which then returns
                // its fallback.
                arrstatus.AddRange(obj.decryptQueryString(
                        ds.Tables[0].Rows[0][0].ToString().Replace(" ", "+")).Split('|'));

                ValidationDate_FromClient = GetValidationDateFromClient();
                Payment_Status_FromClient = GetPaymentStatusFromClient();
                EmailID_FromClient = GetEmailIDFromClient();
                RegistrationCode_FromClient = GetRegistrationCodeFromClient();
                            
                Product_Master_Pricing_Plan_ID_FromClient = GetProduct_Master_Pricing_Plan_IDFromClient();
                Valid_date_From_FromClient = GetValid_date_From_FromClient();
                Valid_date_To_FromClient = GetValid_date_To_FromClient();

                // This needs the payment status, the plan ID and both dates to be set already. A
                // negative count marks the licence as expired, while zero still counts as not
                // expired.
                License_Number_Of_Days_Left = GetNoOfDaysToExpire();
                if (License_Number_Of_Days_Left < 0)
                {
                    License_Exprired = true;
                }
                else
                {
                    License_Exprired = false;
                }

                License_Exprired_Date = GetLicense_Exprired_Date();

                License_Type = GetLicense_Type();
            }

            // This runs whether or not a record exists, so Renew_Buy_URL is always set.
            Renew_Buy_URL = Get_Renew_Buy_URL();
        }

        /// <summary>
        /// This variable implies whether data exist OR not ?
        /// </summary>
        public bool IsDataExist { get; set; }

        /// <summary>
        /// This function return Validation Date from Client
        /// </summary>
        /// <returns></returns>
        public DateTime? ValidationDate_FromClient { get; set; }

        /// <summary>
        /// This function return Payment Status Action Status from Client.
        /// </summary>
        public string Payment_Status_FromClient { get; set; }

        /// <summary>
        /// This function return Email ID from Client.
        /// </summary>
        public string EmailID_FromClient { get; set; }

        /// <summary>
        /// This function return Registration Code from Client.
        /// </summary>
        public string RegistrationCode_FromClient { get; set; }

        public string FullName_FromClient { get; set; }

        public string Product_Master_Pricing_Plan_ID_FromClient { get; set; }

        public DateTime? Valid_date_From_FromClient { get; set; }

        public DateTime? Valid_date_To_FromClient { get; set; }

        /// <summary>
        /// This variable implies whether license is expired or not.
        /// </summary>
        public bool License_Exprired { get; set; }

        /// <summary>
        /// This variable implies how many days licence is left for expiration.
        /// </summary>
        public int License_Number_Of_Days_Left { get; set; }

        /// <summary>
        /// This variable implies the Date on which Licence Expired.
        /// </summary>
        public DateTime? License_Exprired_Date { get; set; }

        /// <summary>
        /// This variable implies Type Of License like Annual Version, Lifetime version, OR free version ?
        /// </summary>
        public int License_Type { get; set; }

        /// <summary>
        /// this variable store buy Renew URL.
        /// </summary>
        public string Renew_Buy_URL { get; set; }
        #region useful method
        /// <summary>
        /// This function return Payment Status Action Status from Client.
        /// </summary>
        /// <returns></returns>
        string GetPaymentStatusFromClient()
        {
            try
            {
                // Reads index 1, which holds values such as P or U. A missing field gives an empty
                // string.
                return arrstatus[1].ToString().Trim();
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
        DateTime? GetValidationDateFromClient()
        {
            try
            {
                // Only the date part is kept, so a stored time of day never shifts the day counts.
                // A missing or unparsable value gives null.
                DateTime dt = Convert.ToDateTime(arrstatus[0].ToString().Trim());
                return dt.Date;
            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// This function return Email ID from Client.
        /// </summary>
        string GetEmailIDFromClient()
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
        /// This function return Registration Code from Client.
        /// </summary>
        string GetRegistrationCodeFromClient()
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
        /// This function return Product_Master_Pricing_Plan_ID from Client
        /// </summary>
        /// <returns></returns>
        string GetProduct_Master_Pricing_Plan_IDFromClient()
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
        /// This function return Valid_date_From from Client.
        /// </summary>
        /// <returns></returns>
        DateTime? GetValid_date_From_FromClient()
        {
            try
            {
                DateTime dt = Convert.ToDateTime(arrstatus[5].ToString().Trim());
                return dt.Date;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// This function return Valid_date_To from Client
        /// </summary>
        /// <returns></returns>
        DateTime? GetValid_date_To_FromClient()
        {
            try
            {
                DateTime dt = Convert.ToDateTime(arrstatus[6].ToString().Trim());
                return dt.Date;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the whole number of days until the licence ends. Paid annual plans count down to
        /// Valid_date_To, and other paid plans give 100. Any other status gives 100 when the stored
        /// validation date is in the future, and otherwise intTrailPreriod minus the days elapsed
        /// since that date. No record gives 100 and any exception gives 101.
        /// </summary>
        int GetNoOfDaysToExpire()
        {
            try
            {
                if (!IsDataExist)
                {
                    return 100;
                }

                if (Payment_Status_FromClient == "P")
                {
                    if (Product_Master_Pricing_Plan_ID_FromClient == Product_config.Annual_Price.ToString())
                    {
                        // TimeSpan.Days truncates. With Valid_date_To at midnight three days ahead
                        // and the clock at 15:00 today, the span is 2 days and 9 hours, giving 2.
                        // A null date converts to DateTime.MinValue, which gives a large negative
                        // count.
                        return Convert.ToDateTime(Valid_date_To_FromClient).Subtract(DateTime.Now).Days;
                    }
                    else
                    {
                        return 100;
                    }
                }
                else
                {
                    // Every status other than P takes this branch, not only U.
                    if (Convert.ToDateTime(ValidationDate_FromClient).Date > DateTime.Now.Date)
                    {
                        return 100;
                    }
                    else
                    {
                        // Example: a 21-day trial validated 10 days ago gives 21 - 10 = 11. One
                        // validated 25 days ago gives -4, which the constructor turns into
                        // License_Exprired = true.
                        return Product_config.intTrailPreriod
                            - DateTime.Now.Subtract(Convert.ToDateTime(ValidationDate_FromClient)).Days;
                    }
                }
            }
            catch
            {
                return 101;
            }
        }

        /// <summary>
        /// This variable implies the Date on which Licence Expired.
        /// </summary>
        DateTime? GetLicense_Exprired_Date()
        {
            // Paid annual plans expire on Valid_date_To, and U records expire on the validation
            // date plus intTrailPreriod days. Other paid plans and any other status have no expiry
            // date and give null. Example: a record validated on the 1st of a month with a 21-day
            // trial gives the 22nd.
            try
            {
                if (!IsDataExist)
                {
                    return null;
                }

                if (Payment_Status_FromClient == "P")
                {
                    if (Product_Master_Pricing_Plan_ID_FromClient == Product_config.Annual_Price.ToString())
                    {
                        return Valid_date_To_FromClient;
                    }
                    else
                    {
                        return null;
                    }
                }
                else if (Payment_Status_FromClient == "U")
                {
                    return Convert.ToDateTime(ValidationDate_FromClient).AddDays(Product_config.intTrailPreriod);
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// This function return License Type ?
        /// Like Annual Version, Lifetime version, OR free version ?
        /// </summary>
        /// <returns></returns>
        int GetLicense_Type()
        {
            // Maps the record to one of the Product_config plan codes. P with the annual plan ID
            // gives Annual_Price, and P with any other plan ID gives Lifetime_Price. U gives
            // Free_Trial, while no record, any other status or an exception gives 0.
            try
            {
                if (!IsDataExist)
                {
                    return 0;
                }

                if (Payment_Status_FromClient == "P")
                {
                    if (Product_Master_Pricing_Plan_ID_FromClient == Product_config.Annual_Price.ToString())
                    {
                        return Product_config.Annual_Price;
                    }
                    else
                    {
                        return Product_config.Lifetime_Price;
                    }
                }
                else if (Payment_Status_FromClient == "U")
                {
                    return Product_config.Free_Trial;
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// this variable store buy Renew URL.
        /// </summary>
        /// <returns></returns>
        string Get_Renew_Buy_URL()
        {
            // The base URL is returned when there is no record, for paid non-annual plans, for any
            // other status, and when anything throws.
            string Taldalin_Base_URL = Product_config.buy_URL;
            try
            {
                if (!IsDataExist)
                {
                    return Taldalin_Base_URL;
                }

                // U records append an AccessCode made by encrypting "email|registration code".
                // Paid annual plans append the same AccessCode followed by isRenew=1.
                if (Payment_Status_FromClient.Trim() == "U")
                {
                    return Taldalin_Base_URL + "&AccessCode="
                             + obj.encryptQueryString(EmailID_FromClient + "|" + RegistrationCode_FromClient);
                }
                else if (Payment_Status_FromClient.Trim() == "P" && Product_Master_Pricing_Plan_ID_FromClient == Product_config.Annual_Price.ToString())
                {
                    return Taldalin_Base_URL + "&AccessCode="
                            + obj.encryptQueryString(EmailID_FromClient + "|" + RegistrationCode_FromClient)
                           + "&isRenew=1";
                }
                else
                {
                    return Taldalin_Base_URL;
                }
            }
            catch
            {
                return Taldalin_Base_URL;
            }
        }
        #endregion
    }
}

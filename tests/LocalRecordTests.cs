/*
 * Tests that read the locally stored licence record back through cls_Validation and
 * LicenceDetails_From_Client. Each record is written directly with Validation_dbl. All these tests
 * share that single stored record, so parallel test runs are turned off for the assembly. Each
 * test's constructor also deletes the record, so every test starts with nothing stored.
 */
using System;
using EvnoNor.Product_validation.Classes;
using EvnoNor.Product_validation.Classes.Entity;
using TaldalinCommon.Classes;
using TaldalinCommon.Classes.dbLayer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvnoNor.Tests
{
    public class LocalRecordTests
    {
        /// <summary>
        /// This is static, so one database layer instance is shared by every test and by the Store
        /// helper, which OnlineTests also calls.
        /// </summary>
        static readonly Validation_dbl objDb = new Validation_dbl();

        /// <summary>
        /// xUnit creates a new instance for each test, so this delete runs before every test.
        /// </summary>
        public LocalRecordTests()
        {
            objDb.Document_bookmarks_prd_Delete();
        }

        /// <summary>
        /// Stores a licence record through the library's own database layer.
        /// </summary>
        internal static void Store(DateTime dtValidated, string strPaymentStatus)
        {
            objDb.Document_bookmarks_prd_Insert_Update(objDb.encryptQueryString(dtValidated.ToShortDateString()
                + "|" + strPaymentStatus + "|ana@example.org|REG-1|||"));
        }

        [Fact]
        public void NothingStored_NeedsRegistration()
        {
            cls_Validation obj = new cls_Validation();
            LicenceDetails_From_Client objLicence = new LicenceDetails_From_Client();

            // With no record stored, validation is required, no data is reported, the payment
            // status reads as an empty string, and the renew link is the bare buy_URL with no
            // AccessCode added.
            Assert.True(obj.IsRequir_Licence_Validation());
            Assert.False(objLicence.IsDataExist);
            Assert.Equal("", obj.GetPaymentStatusFromClient1());
            Assert.Equal(Product_config.buy_URL, objLicence.Renew_Buy_URL);
        }

        [Fact]
        public void StoredTrialRecord_IsReadBack()
        {
            Store(DateTime.Now.Date, "U");
            cls_Validation obj = new cls_Validation();
            LicenceDetails_From_Client objLicence = new LicenceDetails_From_Client();

            Assert.Equal(DateTime.Now.Date.ToShortDateString(), obj.GetValidationDateFromClient1());
            Assert.Equal("U", obj.GetPaymentStatusFromClient1());
            Assert.Equal("ana@example.org", obj.GetEmailIDFromClient1());
            Assert.Equal("REG-1", obj.GetRegistrationCodeFromClient1());
            // A "U" payment status is read as Free_Trial, and the licence then expires 21 days
            // after the stored validation date.
            Assert.Equal(Product_config.Free_Trial, objLicence.License_Type);
            Assert.False(objLicence.License_Exprired);
            Assert.Equal(DateTime.Now.Date.AddDays(21), objLicence.License_Exprired_Date);
            Assert.StartsWith(Product_config.buy_URL + "&AccessCode=", objLicence.Renew_Buy_URL);
        }

        [Fact]
        public void TrialRecordDatedToday_Has21DaysLeft()
        {
            Store(DateTime.Now.Date, "U");

            // A trial validated today has all 21 of its days left. A trial stored 30 days ago
            // passes the 21-day limit, which the next test checks.
            Assert.Equal(21, new cls_Validation().GetNoOfDaysToExpire());
            Assert.False(new cls_Validation().IsRequir_Licence_Renewal());
        }

        [Fact]
        public void TrialRecordDated30DaysAgo_NeedsRenewal()
        {
            // Thirty days is past the 21-day trial, so both the renewal check and License_Exprired
            // report expiry.
            Store(DateTime.Now.Date.AddDays(-30), "U");

            Assert.True(new cls_Validation().IsRequir_Licence_Renewal());
            Assert.True(new LicenceDetails_From_Client().License_Exprired);
        }

        [Fact]
        public void MonthlyFlag_SetForOldPaidRecord_ClearedForRecentOne()
        {
            cls_Validation obj = new cls_Validation();
            Store(DateTime.Now.Date.AddDays(-100), "P");
            // The result goes into the static Functions.IsLicenceRequire_To_Check flag. The same
            // call sets it for a paid record 100 days old and clears it for one 10 days old, so
            // the cutoff lies somewhere between those two ages.
            obj.Set_Require_Licence_Validation_To_Run_EveryMonth();
            Assert.True(Functions.IsLicenceRequire_To_Check);

            Store(DateTime.Now.Date.AddDays(-10), "P");
            obj.Set_Require_Licence_Validation_To_Run_EveryMonth();
            Assert.False(Functions.IsLicenceRequire_To_Check);
        }
    }
}

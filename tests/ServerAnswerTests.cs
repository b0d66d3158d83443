/*
 * Checks how an encrypted server answer is parsed. The answer has the fields
 * status|payment|email|registration code|flag|from date|to date. The tests read single fields
 * through cls_Validation's getters, then turn the answer into a stored record through
 * LicenceDetails_From_Server and read that record back with LicenceDetails_From_Client.
 */
using System;
using EvnoNor.Product_validation.Classes;
using EvnoNor.Product_validation.Classes.Entity;
using TaldalinCommon.Classes;
using Xunit;

namespace EvnoNor.Tests
{
    public class ServerAnswerTests
    {
        /// <summary>
        /// This field is built anew for each test instance and shared by both tests.
        /// </summary>
        readonly string strAnswer = new MiddleTire().encryptQueryString(
            "Valid|P|ana@example.org|REG-1|1|01/01/2026|12/31/2099");

        [Fact]
        public void StatusGetters_ReadTheDecryptedFields()
        {
            cls_Validation obj = new cls_Validation();

            Assert.Equal("Valid", obj.GetValidationStatus1(strAnswer));
            // Even after every '+' is turned into a space, as form-style URL decoding does, the
            // getter still reads "P".
            Assert.Equal("P", obj.GetPaymentStatus1(strAnswer.Replace("+", " ")));
            // Text that does not decrypt, or an answer with only one field, gives an empty string
            // instead of throwing.
            Assert.Equal("", obj.GetValidationStatus1("not an answer"));
            Assert.Equal("", obj.GetPaymentStatus1(new MiddleTire().encryptQueryString("Valid")));
        }

        [Fact]
        public void LicenceDetails_From_Server_BuildsTheRecordTheClientReads()
        {
            LicenceDetails_From_Server objServer = new LicenceDetails_From_Server(strAnswer);
            Assert.Equal("Valid", objServer.Licence_Status);
            Assert.Equal("REG-1", objServer.Reg_Code);
            Assert.Equal("12/31/2099", objServer.Valid_date_To);

            cls_Validation obj = new cls_Validation();
            // The client record is filled in when it is constructed, so deleting the stored row
            // straight away does not change the values checked below. The stored validation date
            // is today, not the answer's from date. The expiry comes from the answer's to date,
            // and this answer also gives Annual_Price and a renew link ending in &isRenew=1.
            obj.Document_bookmarks_prd_Insert_Update(objServer.strValidated_date_for_StoringInto_Database);
            LicenceDetails_From_Client objLicence = new LicenceDetails_From_Client();
            obj.Document_bookmarks_prd_Delete();

            Assert.Equal(DateTime.Now.Date, objLicence.ValidationDate_FromClient);
            Assert.Equal(Product_config.Annual_Price, objLicence.License_Type);
            Assert.Equal(new DateTime(2099, 12, 31), objLicence.License_Exprired_Date);
            Assert.EndsWith("&isRenew=1", objLicence.Renew_Buy_URL);
        }
    }
}

/*
 * End-to-end tests of cls_Validation against a licence server that runs in this process on an
 * HttpListener. The server answers every request with "NoMoreLicence". Its decrypted answer
 * repeats the payment status, email and registration code the client sent, so each test can check
 * exactly what went out. One server instance is shared by the whole test class. The stored licence
 * record is deleted before each test.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using EvnoNor.Product_validation.Classes;
using EvnoNor.Product_validation.Classes.Entity;
using TaldalinCommon.Classes;
using Xunit;

namespace EvnoNor.Tests
{
    /// <summary>
    /// Runs the licence service stand-in in this process on the port the test config names.
    /// </summary>
    public class LicenceService : IDisposable
    {
        /// <summary>
        /// The port comes from API_Base_URL, the same setting the client uses, so both sides agree
        /// on the port. If the setting is missing, the Uri constructor throws before any test runs.
        /// </summary>
        public readonly int Port = new Uri(ConfigurationManager.AppSettings["API_Base_URL"]).Port;
        public HttpListener Listener;

        public LicenceService()
        {
            // Start returns the listener it opened, and that listener is kept so Dispose can stop
            // it and a test can stop and replace it.
            Listener = LicenceServer.Program.Start(Port);
        }

        public void Dispose()
        {
            Listener.Stop();
        }
    }

    /// <summary>
    /// IClassFixture makes xUnit build one LicenceService for all the tests in this class and
    /// dispose it after the last one.
    /// </summary>
    public class OnlineTests : IClassFixture<LicenceService>
    {
        readonly LicenceService objService;
        readonly cls_Validation obj = new cls_Validation();

        public OnlineTests(LicenceService objService)
        {
            this.objService = objService;
            obj.Document_bookmarks_prd_Delete();
        }

        /// <summary>
        /// The check passes only if the status field reads "NoMoreLicence" and the whole decrypted
        /// answer, in the form status|payment|email|registration code, matches the expected text.
        /// </summary>
        static void AssertRefused(string strAnswer, string strExpected)
        {
            Assert.Equal("NoMoreLicence", new cls_Validation().GetValidationStatus1(strAnswer));
            Assert.Equal(strExpected, new MiddleTire().decryptQueryString(strAnswer));
        }

        [Fact]
        public void CountryList_FromService_SelectCountryFirst()
        {
            ComboBox cmb = new ComboBox { BindingContext = new BindingContext() };
            obj.Display_Country_In_Drowpdown(cmb);

            // Unlike the BKP2022 list, these Items are Country objects from the service, with a
            // placeholder whose ID is 0 placed before the real entries.
            Country objFirst = (Country)cmb.Items[0];
            Assert.Equal(0, objFirst.ID);
            Assert.Equal("Select Country", objFirst.Country_Name);
            Assert.Equal("Australia", ((Country)cmb.Items[1]).Country_Name);
        }

        [Fact]
        public void FreeRegistration_SendsCallersValues()
        {
            // The spaces around the name and email are trimmed before sending, while the '+' in
            // the email arrives unchanged. The final argument, 4, is the country ID.
            AssertRefused(obj.Get_Online_Status_WSDL_Free(" Ana ", " ana+1@example.org ", 4), "NoMoreLicence||ana+1@example.org|");
        }

        [Fact]
        public void FreeTrialRegistration_SendsCallersValues()
        {
            AssertRefused(obj.Get_Online_Status_WSDL_Free_Trial("Ana", "ana@example.org", 4), "NoMoreLicence||ana@example.org|");
        }

        [Fact]
        public void PaidActivationCheck_SendsCallersValues_AndThrowsWhenServiceStopped()
        {
            // The registration code " REG & 1" is echoed back trimmed and with its '&' intact, so
            // the value is encoded correctly on the way out. The second call sends "P", which
            // comes back in the payment field.
            AssertRefused(obj.Get_Online_Status_WSDL("ana@example.org ", " REG & 1"), "NoMoreLicence||ana@example.org|REG & 1");
            AssertRefused(obj.IsValid_ExternalClient_1_WCF(3, "ana@example.org", "REG-1", "", "", "", "P"), "NoMoreLicence|P|ana@example.org|REG-1");

            // The listener is stopped to force a connection failure. The finally block then starts
            // a new one on the same port, because later tests in this class share the fixture.
            objService.Listener.Stop();
            try
            {
                Assert.ThrowsAny<Exception>(() => obj.Get_Online_Status_WSDL("ana@example.org", "REG-1"));
            }
            finally
            {
                objService.Listener = LicenceServer.Program.Start(objService.Port);
            }
        }

        [Fact]
        public void ValidateOnline_Refused_DeletesStoredTrialRecord()
        {
            // When the service refuses, ValidateOnline returns false and removes the trial record
            // that was stored locally.
            LocalRecordTests.Store(DateTime.Now.Date, "U");

            Assert.False(obj.ValidateOnline());
            Assert.False(new LicenceDetails_From_Client().IsDataExist);
        }

        [Fact]
        public void MonthlyValidation_PaidRecord100DaysOld_ReachesService()
        {
            // A paid record 10 days old does not trigger an online check, so the record survives.
            // One 100 days old reaches the service, is refused, and is deleted.
            LocalRecordTests.Store(DateTime.Now.Date.AddDays(-10), "P");
            obj.Licence_Validation_EveryMonth();
            Assert.True(new LicenceDetails_From_Client().IsDataExist);

            LocalRecordTests.Store(DateTime.Now.Date.AddDays(-100), "P");
            obj.Licence_Validation_EveryMonth();
            Assert.False(new LicenceDetails_From_Client().IsDataExist);
        }

        [Fact]
        public void Get_MacID_GivesThisMachinesMacInWmiForm()
        {
            // The MAC address has to come back as six colon-separated pairs of uppercase hex
            // digits. With the colons removed, it must equal the PhysicalAddress text of one of
            // this machine's network interfaces.
            string strMac = obj.Get_MacID();

            Assert.Matches("^[0-9A-F]{2}(:[0-9A-F]{2}){5}$", strMac);
            Assert.Contains(strMac.Replace(":", ""), NetworkInterface.GetAllNetworkInterfaces().Select(n => n.GetPhysicalAddress().ToString()));
        }

        [Fact]
        public void BKP2022_SoapCalls_GetTheRefusal()
        {
            // The older BKP2022 class sends the same values to the same server and gets the same
            // refusal.
            cls_Validation_BKP2022 objOld = new cls_Validation_BKP2022();

            AssertRefused(objOld.Get_Online_Status_WSDL("ana@example.org", "REG-1"), "NoMoreLicence||ana@example.org|REG-1");
            AssertRefused(objOld.Get_Online_Status_WSDL_Free("Ana", "ana@example.org", 4), "NoMoreLicence||ana@example.org|");
        }
    }
}

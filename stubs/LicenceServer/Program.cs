// Stand-in for the online licensing service, so that the library's online calls can run here. It
// is a licence server stand-in: it REFUSES every licence, whatever is asked, and nothing sets it
// to accept. It serves on 127.0.0.1 only:
// - the JSON API under /Licence_Validation.svc/JSON/: GetCountryList answers countries.json, the
//   four IsValid_ExternalClient operations answer the encrypted refusal as a JSON string, anything
//   else gets 404;
// - the old SOAP API at /quatelix_pathfinder_614_vld.asmx: the same refusal in the response of the
//   operation that the SOAPAction header names.
// The refusal is "NoMoreLicence|strStatus|strEmail_ID|strReg_Code", from the request's own values.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json;
using TaldalinCommon.Classes;

namespace LicenceServer
{
    public static class Program
    {
        const string strJsonPath = "/Licence_Validation.svc/JSON/";
        const string strSoapPath = "/quatelix_pathfinder_614_vld.asmx";
        static readonly string[] arrJsonOperations = { "IsValid_ExternalClient_1", "IsValid_ExternalClient_2", "IsValid_ExternalClient_Free", "IsValid_ExternalClient_Free_Trial_2" };
        static readonly XNamespace nsSoap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace nsService = "http://tempuri.org/";
        static readonly MiddleTire obj = new MiddleTire();

        static void Main(string[] args)
        {
            Start(int.Parse(args[0]));
            Console.WriteLine("Licence service stand-in on http://127.0.0.1:" + args[0] + "/ (refuses every licence)");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts serving on 127.0.0.1 at the given port; Stop() on the listener ends it.
        /// </summary>
        public static HttpListener Start(int intPort)
        {
            HttpListener objListener = new HttpListener();
            objListener.Prefixes.Add("http://127.0.0.1:" + intPort + "/");
            objListener.Start();
            new Thread(() => Serve(objListener)) { IsBackground = true }.Start();
            return objListener;
        }

        static void Serve(HttpListener objListener)
        {
            while (objListener.IsListening)
            {
                HttpListenerContext objContext;
                try
                {
                    objContext = objListener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                try
                {
                    Answer(objContext);
                }
                catch (Exception)
                {
                    objContext.Response.StatusCode = 500;
                }
                objContext.Response.Close();
            }
        }

        static void Answer(HttpListenerContext objContext)
        {
            HttpListenerRequest objRequest = objContext.Request;
            string strPath = objRequest.Url.AbsolutePath;
            string strBody;
            string strContentType = "application/json";

            if (strPath == strJsonPath + "GetCountryList")
            {
                strBody = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "countries.json"));
            }
            else if (strPath.StartsWith(strJsonPath) && arrJsonOperations.Contains(strPath.Substring(strJsonPath.Length)))
            {
                strBody = JsonConvert.SerializeObject(Refusal(objRequest.QueryString["strStatus"],
                    objRequest.QueryString["strEmail_ID"], objRequest.QueryString["strReg_Code"]));
            }
            else if (strPath == strSoapPath)
            {
                string strOperation = (objRequest.Headers["SOAPAction"] ?? "").Trim('"');
                strOperation = strOperation.Substring(strOperation.LastIndexOf('/') + 1);
                XDocument objEnvelope = XDocument.Load(objRequest.InputStream);
                Func<string, string> Value = strName => objEnvelope.Descendants()
                    .Where(e => e.Name.LocalName == strName).Select(e => e.Value).FirstOrDefault();

                strBody = new XElement(nsSoap + "Envelope", new XElement(nsSoap + "Body",
                    new XElement(nsService + (strOperation + "Response"), new XElement(nsService + (strOperation + "Result"),
                        Refusal(Value("strStatus"), Value("strEmail_ID"), Value("strReg_Code")))))).ToString();
                strContentType = "text/xml; charset=utf-8";
            }
            else
            {
                objContext.Response.StatusCode = 404;
                return;
            }

            byte[] arrBody = Encoding.UTF8.GetBytes(strBody);
            objContext.Response.ContentType = strContentType;
            objContext.Response.OutputStream.Write(arrBody, 0, arrBody.Length);
        }

        static string Refusal(string strStatus, string strEmail_ID, string strReg_Code)
        {
            return obj.encryptQueryString("NoMoreLicence|" + strStatus + "|" + strEmail_ID + "|" + strReg_Code);
        }
    }
}

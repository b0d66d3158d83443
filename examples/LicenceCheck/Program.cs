using System;
using System.Windows.Forms;
using EvnoNor.Product_validation.Classes;
using EvnoNor.Product_validation.Classes.Entity;

namespace LicenceCheck
{
    /// <summary>
    /// Example: prints the local licence state and the service's country list and, given a first
    /// name, an email and a country id, sends a free registration. It never writes the record.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            cls_Validation objValidation = new cls_Validation();
            Console.WriteLine("Registration needed: " + objValidation.IsRequir_Licence_Validation());
            Console.WriteLine("Trial days left: " + objValidation.GetNoOfDaysToExpire());
            Console.WriteLine("Renew/buy URL: " + new LicenceDetails_From_Client().Renew_Buy_URL);

            ComboBox cmbCountry = new ComboBox { BindingContext = new BindingContext() };
            objValidation.Display_Country_In_Drowpdown(cmbCountry);
            foreach (Country objCountry in cmbCountry.Items)
            {
                Console.WriteLine("Country " + objCountry.ID + ": " + objCountry.Country_Name);
            }

            if (args.Length == 3)
            {
                string strAnswer = objValidation.Get_Online_Status_WSDL_Free(args[0], args[1], int.Parse(args[2]));
                Console.WriteLine("Free registration: " + objValidation.GetValidationStatus1(strAnswer));
            }
        }
    }
}

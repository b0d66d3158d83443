/*
 * Holds the static licensing settings shared by the validation classes. These are the trial and
 * re-validation day counts, the product ID, the plan codes compared against stored plan IDs, and
 * the purchase URL.
 */
namespace EvnoNor.Product_validation.Classes
{
    public static class Product_config{
        public static int intTrailPreriod = 21;
        public static int intAutoValidationPeriod = 90;
        public static int Product_ID = 3;
        public static int Annual_Price=1;
        public static int Lifetime_Price = 2;
        public static int Free_Trial = 3;
        public static string buy_URL = "https://www.shop.example/forms/buy?ProductID=PRODUCT_ID_PLACEHOLDER";
    }
}

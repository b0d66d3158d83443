/*
 * A plain entity that pairs a country ID with its name.
 */
namespace EvnoNor.Product_validation.Classes.Entity
{
    public class Country
    {
        public int ID { get; set; }
        public string Country_Name { get; set; }
    }
}

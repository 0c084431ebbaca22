/*
 * Subclasses must supply get-and-set string properties for street, house number, postcode and
 * town.
 */
namespace Melviria.EvriroXML
{
    public abstract class Adres
    {
        public abstract string Straatnaam { get; set; }
        public abstract string Huisnummer { get; set; }
        public abstract string Postcode { get; set; }
        public abstract string Woonplaatsnaam { get; set; }
    }
}

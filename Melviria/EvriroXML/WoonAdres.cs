/*
 * Extends Adres with a home address that adds a house-number suffix and an ISO country code,
 * checked and written as a Woonadres element. Four properties override members of Adres, and the
 * constructor sets all six to empty strings. Both methods enumerate the public properties of the
 * runtime type through reflection, which includes any Adres members not overridden here. Only the
 * six names in the switches are acted on. The XML element is named 'Woonadres', while validation
 * paths use 'WoonAdres.'.
 */
using System.Xml;
using Melviria.EvriroXML;
using System;
using System.Reflection;

namespace Melviria.EvriroXML
{
    public class WoonAdres : Adres
    {

        public bool ToXML(XmlWriter writer)
        {
            try
            {
                writer.WriteStartElement("Woonadres");

                // base.GetType() returns the same runtime type as this.GetType(), so a subclass
                // instance would expose its own properties here as well.
                Type objectType = base.GetType();
                PropertyInfo[] woonadresProperties = objectType.GetProperties();

                foreach (PropertyInfo woonadresProperty in woonadresProperties)
                {
                    switch (woonadresProperty.Name.ToString())
                    {
                        case "Straatnaam":
                            writer.WriteElementString(woonadresProperty.Name.ToString(), this.Straatnaam);
                            break;
                        case "Huisnummer":
                            writer.WriteElementString(woonadresProperty.Name.ToString(), this.Huisnummer);
                            break;
                        case "Huisnummertoevoeging":
                            writer.WriteElementString(woonadresProperty.Name.ToString(), this.Huisnummertoevoeging);
                            break;
                        case "Postcode":
                            writer.WriteElementString(woonadresProperty.Name.ToString(), this.Postcode);
                            break;
                        case "Woonplaatsnaam":
                            writer.WriteElementString(woonadresProperty.Name.ToString(), this.Woonplaatsnaam);
                            break;
                        case "ISOLandencode":
                            writer.WriteElementString(woonadresProperty.Name.ToString(), this.ISOLandencode);
                            break;
                    }
                }
                // Not reached when a write throws; the caller then receives false with the
                // Woonadres element still open.
                writer.WriteEndElement();
                return true;
            }
            catch (Exception err)
            {
                Log.Exceptions.Add(err.Message + ", " + err.Source + ", Object.Object_ToXML.WoonAdres:IsValid	");
                if (Log.StackTrace) { Log.Exceptions.Add(err.StackTrace + "	"); }
                return false;
            }
        }

        public bool IsValid(Validate validate, string parentName)
        {
            bool isValid = true;
            bool passed = true;
            try
            {
                // With prefix 'P.', the postcode is checked as 'P.WoonAdres.Postcode'. Both
                // methods match property names with case-sensitive string cases, so a property
                // renamed without updating both switches is no longer checked or written.
                parentName = parentName + "WoonAdres.";

                Type objectType = base.GetType();
                PropertyInfo[] woonadresProperties = objectType.GetProperties();

                foreach (PropertyInfo woonadresProperty in woonadresProperties)
                {
                    switch (woonadresProperty.Name.ToString())
                    {
                        case "Straatnaam":
                            isValid = validate.IsValid(this.Straatnaam, parentName + woonadresProperty.Name.ToString());
                            break;
                        case "Huisnummer":
                            isValid = validate.IsValid(this.Huisnummer, parentName + woonadresProperty.Name.ToString());
                            break;
                        case "Huisnummertoevoeging":
                            isValid = validate.IsValid(this.Huisnummertoevoeging, parentName + woonadresProperty.Name.ToString());
                            break;
                        case "Postcode":
                            isValid = validate.IsValid(this.Postcode, parentName + woonadresProperty.Name.ToString());
                            break;
                        case "Woonplaatsnaam":
                            isValid = validate.IsValid(this.Woonplaatsnaam, parentName + woonadresProperty.Name.ToString());
                            break;
                        case "ISOLandencode":
                            isValid = validate.IsValid(this.ISOLandencode, parentName + woonadresProperty.Name.ToString());
                            break;
                    }
                    // Keeps the first failure, while the remaining fields are still checked.
                    if (passed)
                    {
                        passed = isValid;
                    }
                }
                return passed;
            }
            catch (Exception err)
            {
                Log.Exceptions.Add(err.Message + ", " + err.Source + ", Object.Object_Validate.WoonAdres:IsValid	");
                if (Log.StackTrace) { Log.Exceptions.Add(err.StackTrace + "	"); }
                return false;
            }
        }


        public override string Straatnaam { get; set; }				
        public override string Huisnummer { get; set; }				
        /// <summary>
        /// Huisnummertoevoeging and ISOLandencode are declared here without override, unlike the
        /// four address fields around them.
        /// </summary>
        public string Huisnummertoevoeging { get; set; }				
        public override string Postcode { get; set; }				
        public override string Woonplaatsnaam { get; set; }				
        public string ISOLandencode { get; set; }				

        public WoonAdres()
        {
            // Every field, the suffix included, is written as an element even when empty, because
            // ToXML skips no empty value.
            Straatnaam = "";						
            Huisnummer = "";						
            Huisnummertoevoeging = "";						
            Postcode = "";						
            Woonplaatsnaam = "";						
            ISOLandencode = "";						
        }

    }
}

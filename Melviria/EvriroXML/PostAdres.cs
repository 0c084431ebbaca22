/*
 * Holds a postal address as six string properties, all set to empty on construction, and either
 * writes them as XML or validates them. Both methods follow one pattern: reflection lists the
 * public properties, and a switch acts only on the six address names, skipping any other property.
 * ToXML writes a Postadres element with one child element per address property. IsValid hands each
 * value to Validate under a dotted path name. Neither method throws: both catch any exception, add
 * its message (and the stack trace when Log.StackTrace is set) to Log.Exceptions and return false.
 */
using Melviria.EvriroXML;
using System;

namespace Melviria.EvriroXML
{
    /// <summary>
    /// PostAdres class extents Adres class.
    /// Added elements are Postbusnummer and ISOLandencode
    /// </summary>
    public class PostAdres : Adres
    {
        /// <summary>
        /// Constructor initialises PostAdres member properties
        /// </summary> 
        public PostAdres()
        {
            // Starting every property as an empty string means a new object holds no null values
            // when it is written or validated.
            Straatnaam = "";
            Huisnummer = "";
            Postbusnummer = "";
            Postcode = "";
            Woonplaatsnaam = "";
            ISOLandencode = "";
        }

        /// <summary>
        /// ToXML create xml segment of a single PostAdres object
        /// </summary>
        /// <param name="writer">XmlWriter object</param>
        /// <returns>bool</returns>
        public bool ToXML(System.Xml.XmlWriter writer)
        {
            try
            {
                // The element name is fixed as "Postadres", and each child element is named after
                // its property.
                writer.WriteStartElement("Postadres");
                Type pType = this.GetType();
                // The child elements appear in the order GetProperties returns, and .NET does not
                // guarantee that this order matches declaration order.
                System.Reflection.PropertyInfo[] propertyInfos = pType.GetProperties();
                foreach (var childElement in propertyInfos)
                {
                    switch (childElement.Name.ToString())
                    {
                        case "Straatnaam":
                            writer.WriteElementString(childElement.Name.ToString(), Straatnaam);
                            break;
                        case "Huisnummer":
                            writer.WriteElementString(childElement.Name.ToString(), Huisnummer);
                            break;
                        case "Postbusnummer":
                            writer.WriteElementString(childElement.Name.ToString(), Postbusnummer);
                            break;
                        case "Postcode":
                            writer.WriteElementString(childElement.Name.ToString(), Postcode);
                            break;
                        case "Woonplaatsnaam":
                            writer.WriteElementString(childElement.Name.ToString(), Woonplaatsnaam);
                            break;
                        case "ISOLandencode":
                            writer.WriteElementString(childElement.Name.ToString(), ISOLandencode);
                            break;
                        default:
                            break;
                    }
                }
                // This line is reached only when every child was written; if an exception occurs,
                // the start element stays open in the writer and false is returned.
                writer.WriteEndElement();
                return true;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Object.Object_ToXML.PostAdres:IsValid\t");
                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(e.StackTrace + "\t");
                }
                return false;
            }
        }
        /// <summary>
        /// IsValid - validates the member elements of the PostAdres object
        /// </summary>
        /// <param name="validate">Validate object</param>
        /// <returns></returns>
        public bool IsValid(Validate validate, string parentName)
        {
            bool isValid = true;
            bool allValid = true;
            try
            {
                // Extends only the local copy of the path, e.g. "Persoon." becomes
                // "Persoon.PostAdres.", so Postcode is checked as "Persoon.PostAdres.Postcode".
                parentName += "PostAdres.";
                Type pType = this.GetType();
                System.Reflection.PropertyInfo[] propertyInfos = pType.GetProperties();

                foreach (var childElement in propertyInfos)
                {
                    switch (childElement.Name.ToString())
                    {
                        case "Straatnaam":
                            isValid = validate.IsValid(Straatnaam, parentName + childElement.Name.ToString());
                            break;
                        case "Huisnummer":
                            isValid = validate.IsValid(Huisnummer, parentName + childElement.Name.ToString());
                            break;
                        case "Postbusnummer":
                            isValid = validate.IsValid(Postbusnummer, parentName + childElement.Name.ToString());
                            break;
                        case "Postcode":
                            isValid = validate.IsValid(Postcode, parentName + childElement.Name.ToString());
                            break;
                        case "Woonplaatsnaam":
                            isValid = validate.IsValid(Woonplaatsnaam, parentName + childElement.Name.ToString());
                            break;
                        case "ISOLandencode":
                            isValid = validate.IsValid(ISOLandencode, parentName + childElement.Name.ToString());
                            break;
                        default:
                            break;
                    }
                    // A property that falls into the default case leaves isValid at its last
                    // value, so folding that value in again does not change allValid. Once
                    // allValid is false, it stays false.
                    allValid = (allValid) ? isValid : allValid;
                }
                return allValid;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Object.Object_Validate.PostAdres:IsValid\t");
                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(e.StackTrace + "\t");
                }
                return false;
            }
        }

        /// <summary>
        /// Postbusnummer member property
        /// </summary> 
        public string Postbusnummer { get; set; }

        /// <summary>
        /// ISOLandencode - Rijksdienst van identieiteitsgegevens,
        /// which are published on: https://www.rvig.nl/Documents/kerngegevensset-basisregistraties.pdf
        /// </summary>
        public string ISOLandencode { get; set; }

        /// <summary>
        /// Straatnaam - required 
        /// </summary>
        public override string Straatnaam { get; set; }
        /// <summary>
        /// Huisnummer - required
        /// </summary> 
        public override string Huisnummer { get; set; }
        /// <summary>
        /// Postcdde - required 
        /// </summary>
        public override string Postcode { get; set; }

        /// <summary>
        /// Woonplaatsnaam - required
        /// </summary>
        public override string Woonplaatsnaam { get; set; }
   }
}

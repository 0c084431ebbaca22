/*
 * Carries three application descriptors, checks them with a shared Validate object and writes them
 * as an Applicatie element. Validation and output both iterate the reflected public properties and
 * handle only the three names in their switches. The constructor sets every field to an empty
 * string, so neither method meets a null string unless a caller assigns one. Failures are caught
 * and logged to Log.Exceptions, with the stack trace when Log.StackTrace is set, and the method
 * returns false.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Xml;
using Melviria.EvriroXML;

namespace Melviria.EvriroXML
{
    public class Applicatie
    {
        /// <summary>
        /// Determines if object contains valid XML (valid enough for Aangifte to handle)
        /// By defaut, this method checks the subobject
        /// </summary>
        public bool IsValid(Validate validate, string parentName)
        {
            bool isValid = true;
            bool passed = true;
            try
            {
                // Each field is reported under a dotted path. With an incoming prefix of 'P.', the
                // version field is checked as 'P.Applicatie.Applicatieversie'.
                parentName = parentName + "Applicatie.";

                Type applicatie = this.GetType();
                PropertyInfo[] applicatieProperties = applicatie.GetProperties();

                foreach (PropertyInfo applicatieProperty in applicatieProperties)
                {
                    switch (applicatieProperty.Name.ToString())
                    {
                        case "Applicatieversie":
                            isValid = validate.IsValid(this.Applicatieversie, parentName + applicatieProperty.Name.ToString());
                            break;
                        case "Applicatienaam":
                            isValid = validate.IsValid(this.Applicatienaam, parentName + applicatieProperty.Name.ToString());
                            break;
                        case "Applicatieleverancier":
                            isValid = validate.IsValid(this.Applicatieleverancier, parentName + applicatieProperty.Name.ToString());
                            break;
                    }
                    // Keeps the first false result, while later properties are still checked so
                    // each one gets its own check.
                    if (passed)
                    {
                        passed = isValid;
                    }

                }

                return passed;
            }
            catch (Exception err)
            {
                Log.Exceptions.Add(err.Message + ", " + err.Source + ", Object.Object_Validate.Applicatie:IsValid	");
                if (Log.StackTrace) { Log.Exceptions.Add(err.StackTrace + "	"); }
                return false;
            }
        }

        public string Applicatieversie { get; set; }
        public string Applicatienaam { get; set; }
        public string Applicatieleverancier { get; set; }
        /// <summary>
        /// Empty strings rather than null keep both the validation path and the XML writing path
        /// from receiving null values by default.
        /// </summary>
        public Applicatie()
        {
            Applicatieversie = "";
            Applicatienaam = "";
            Applicatieleverancier = "";
        }

        /// <summary>
        /// Opens an Applicatie element, writes one child per matched property, then closes it. The
        /// children appear in the order reflection returns the properties, not in the order of the
        /// cases.
        /// </summary>
        public bool ToXML(XmlWriter writer)
        {
            try
            {
                writer.WriteStartElement("Applicatie");

                Type applicatie = this.GetType();
                PropertyInfo[] applicatieProperties = applicatie.GetProperties();

                foreach (PropertyInfo applicatieProperty in applicatieProperties)
                {
                    switch (applicatieProperty.Name.ToString())
                    {
                        case "Applicatieversie":
                            writer.WriteElementString(applicatieProperty.Name.ToString(), this.Applicatieversie);
                            break;
                        case "Applicatienaam":
                            writer.WriteElementString(applicatieProperty.Name.ToString(), this.Applicatienaam);
                            break;
                        case "Applicatieleverancier":
                            writer.WriteElementString(applicatieProperty.Name.ToString(), this.Applicatieleverancier);
                            break;
                    }
                }
                // Reached only if no write threw. On an exception, the element opened above is
                // left open and false is returned.
                writer.WriteEndElement();
                return true;
            }
            catch (Exception err)
            {
                Log.Exceptions.Add(err.Message + ", " + err.Source + ", Object.Object_ToXML.Applicatie:IsValid	");
                if (Log.StackTrace) { Log.Exceptions.Add(err.StackTrace + "	"); }
                return false;
            }
        }

    }
}

/*
 * Holds a deviating pay-period range plus a Periode value, checks it through a shared Validate
 * object and writes it as an AfwijkendLoontijdvak XML element. Both methods walk the public
 * properties found by reflection and act only on the names matched in their switch. The output
 * element order therefore follows the order reflection returns, not the order of the cases. The
 * two dates are fixed at construction, while Periode can be set later. Errors inside either method
 * are logged to Log.Exceptions and reported as a false result instead of being thrown.
 */
using System;
using Melviria.EvriroXML;
using System.Reflection;
using System.Xml;

namespace Melviria.EvriroXML
{
    [Serializable()]
    public class AfwijkendLoontijdvak
    {
        /// <summary>
        /// Writes BegindatumAfwLTV, EinddatumAfwLTV and Periode as child elements and returns true.
        /// If the writer throws, it returns false, and the start element written here then has no
        /// matching end element.
        /// </summary>
        public bool ToXML(XmlWriter writer)
        {
            try
            {
                writer.WriteStartElement("AfwijkendLoontijdvak");

                Type afwijkendloontijdvak = this.GetType();
                PropertyInfo[] afwijkendloontijdvakProperties = afwijkendloontijdvak.GetProperties();

                foreach (PropertyInfo afwijkendloontijdvakProperty in afwijkendloontijdvakProperties)
                {
                    switch (afwijkendloontijdvakProperty.Name.ToString())
                    {
                        case "BegindatumAfwLTV":
                            writer.WriteElementString(afwijkendloontijdvakProperty.Name.ToString(), this.BegindatumAfwLTV);
                            break;
                        case "EinddatumAfwLTV":
                            writer.WriteElementString(afwijkendloontijdvakProperty.Name.ToString(), this.EinddatumAfwLTV);
                            break;
                        case "Periode":
                            writer.WriteElementString(afwijkendloontijdvakProperty.Name.ToString(), this.Periode);
                            break;

                    }
                }
                writer.WriteEndElement();
                return true;
            }
            catch (Exception err)
            {
                Log.Exceptions.Add(err.Message + ", " + err.Source + ", Object.Object_ToXML.AfwijkendLoontijdvak:IsValid	");
                if (Log.StackTrace) { Log.Exceptions.Add(err.StackTrace + "	"); }
                return false;
            }
        }

        /// <summary>
        /// Checks the two dates under paths such as 'P.AfwijkendLoontijdvak.BegindatumAfwLTV' for
        /// an incoming prefix 'P.'. Periode has no case here, so ToXML writes it but it is never
        /// checked.
        /// </summary>
        public bool IsValid(Validate validate, string parentName)
        {
            bool isValid = true;
            bool passed = true;

            try
            {
                parentName = parentName + "AfwijkendLoontijdvak.";

                Type afwijkendloontijdvak = this.GetType();
                PropertyInfo[] afwijkendloontijdvakProperties = afwijkendloontijdvak.GetProperties();

                foreach (PropertyInfo afwijkendloontijdvakProperty in afwijkendloontijdvakProperties)
                {
                    switch (afwijkendloontijdvakProperty.Name.ToString())
                    {
                        case "BegindatumAfwLTV":
                            isValid = validate.IsValid(this.BegindatumAfwLTV, parentName + afwijkendloontijdvakProperty.Name.ToString());
                            break;
                        case "EinddatumAfwLTV":
                            isValid = validate.IsValid(this.EinddatumAfwLTV, parentName + afwijkendloontijdvakProperty.Name.ToString());
                            break;
                    }
                    // Keeps the first failure: once passed is false it stays false, and the loop
                    // still checks the remaining properties.
                    if (passed)
                    {
                        passed = isValid;
                    }

                }
                return passed;
            }
            catch (Exception err)
            {
                Log.Exceptions.Add(err.Message + ", " + err.Source + ", Object.Object_Validate.AfwijkendLoontijdvak:IsValid	");
                if (Log.StackTrace) { Log.Exceptions.Add(err.StackTrace + "	"); }
                return false;
            }
        }

        public string BegindatumAfwLTV { get; private set; }
        public string EinddatumAfwLTV { get; private set; }
        public AfwijkendLoontijdvak(string begindatumAfwLTV, string einddatumAfwLTV)
        {
            BegindatumAfwLTV = begindatumAfwLTV;
            EinddatumAfwLTV = einddatumAfwLTV;
        }
        /// <summary>
        /// The constructor does not set Periode, so it stays null until a caller assigns it.
        /// </summary>
        public string Periode { get; set; }

    }
}

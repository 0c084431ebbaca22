/*
 * Represents the sending party: a name, a postal address object, an e-mail and a connection
 * number, which are checked and written as an Inzender element. The nested PostAdres is handled
 * through its own IsValid and ToXML, so this class only forwards the writer and the path prefix.
 * Both methods walk reflected properties and act only on matched names. The constructor fills
 * every member, so nothing is null by default. Any exception, including one from the nested
 * address, is logged and yields false.
 */
using Melviria.EvriroXML;
using System;
using System.Xml;
using System.Reflection;

namespace Melviria.EvriroXML
{
    /// <summary>
    /// Inzender
    /// 
    /// </summary>
    public class Inzender
    {

        public bool IsValid(Validate validate, string parentName)
        {
            bool isValid = true;
            bool passed = true;
            try
            {
                // The prefix built here ends in 'Inzender.'. It is used for the string fields and
                // is also passed unchanged to Postadres.IsValid, with no property name appended.
                parentName = parentName + "Inzender.";

                Type inzender = this.GetType();
                PropertyInfo[] inzenderProperties = inzender.GetProperties();

                foreach (PropertyInfo inzenderProperty in inzenderProperties)
                {
                    switch (inzenderProperty.Name.ToString())
                    {
                        case "Naam":
                            isValid = validate.IsValid(this.Naam, parentName + inzenderProperty.Name.ToString());
                            break;
                        case "Postadres":
                            // If Postadres has been set to null, this call throws, and the catch
                            // turns it into a logged false result.
                            isValid = this.Postadres.IsValid(validate, parentName);
                            break;
                        case "Email":
                            isValid = validate.IsValid(this.Email, parentName + inzenderProperty.Name.ToString());
                            break;
                        case "Aansluitingsnummer":
                            isValid = validate.IsValid(this.Aansluitingsnummer, parentName + inzenderProperty.Name.ToString());
                            break;
                    }
                    // Once any check fails, passed stays false for the rest of the loop.
                    if (passed)
                    {
                        passed = isValid;
                    }
                }
                return passed;
            }
            catch (Exception err)
            {
                Log.Exceptions.Add(err.Message + ", " + err.Source + ", Object.Object_Validate.Inzender:IsValid	");
                if (Log.StackTrace) { Log.Exceptions.Add(err.StackTrace + "	"); }
                return false;
            }
        }

        public bool ToXML(XmlWriter writer)
        {
            try
            {
                writer.WriteStartElement("Inzender");

                Type inzender = this.GetType();
                PropertyInfo[] inzenderProperties = inzender.GetProperties();

                foreach (PropertyInfo inzenderProperty in inzenderProperties)
                {
                    switch (inzenderProperty.Name.ToString())
                    {
                        case "Naam":
                            writer.WriteElementString(inzenderProperty.Name.ToString(), this.Naam);
                            break;
                        case "Postadres":
                            // If the address write fails, the method returns at once and skips
                            // WriteEndElement, so the Inzender element remains open in the writer.
                            if (!this.Postadres.ToXML(writer)) return false;
                            break;
                        case "Email":
                            writer.WriteElementString(inzenderProperty.Name.ToString(), this.Email);
                            break;
                        case "Aansluitingsnummer":
                            writer.WriteElementString(inzenderProperty.Name.ToString(), this.Aansluitingsnummer);
                            break;
                    }
                }
                writer.WriteEndElement();
                return true;
            }
            catch (Exception err)
            {
                Log.Exceptions.Add(err.Message + ", " + err.Source + ", Object.Object_ToXML.Inzender:IsValid	");
                if (Log.StackTrace) { Log.Exceptions.Add(err.StackTrace + "	"); }
                return false;
            }
        }

        public string Naam { get; set; }
        public PostAdres Postadres { get; set; }
        public string Email { get; set; }
        public string Aansluitingsnummer { get; set; }
        public Inzender()
        {
            Naam = "";
            // A fresh PostAdres keeps the calls in IsValid and ToXML from dereferencing null.
            Postadres = new PostAdres();
            Email = "";
            Aansluitingsnummer = "";
        }
    }
}

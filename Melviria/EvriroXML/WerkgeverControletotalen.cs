/*
 * Holds two employer-level totals stored as strings, checks them with a shared Validate object and
 * writes them as a WerkgeverControletotalen element. Both methods walk the reflected public
 * properties and handle only AantalPersonen and TotalePremiesWG. The constructor starts both at
 * "0", so an untouched instance checks and writes zero totals. Exceptions are logged to
 * Log.Exceptions, with the stack trace when Log.StackTrace is set, and reported as false.
 */
using System.Xml;
using Melviria.EvriroXML;
using System;
using System.Reflection;

namespace Melviria.EvriroXML
{
    /// <summary>
    /// WerkgeverControletotalen
    /// 
    /// </summary>
    public class WerkgeverControletotalen
    {

        public bool IsValid(Validate validate, string parentName)
        {
            bool isValid = true;
            bool passed = true;
            try
            {
                // With prefix 'P.', the totals are checked as
                // 'P.WerkgeverControletotalen.AantalPersonen' and
                // 'P.WerkgeverControletotalen.TotalePremiesWG'.
                parentName = parentName + "WerkgeverControletotalen.";

                Type objectType = this.GetType();
                PropertyInfo[] werkgevercontroletotalenProperties = objectType.GetProperties();

                foreach (PropertyInfo werkgevercontroletotalenProperty in werkgevercontroletotalenProperties)
                {
                    switch (werkgevercontroletotalenProperty.Name.ToString())
                    {
                        case "AantalPersonen":
                            // ToString returns the string itself. A null value assigned by a
                            // caller throws here, and the method returns false through the catch.
                            isValid = validate.IsValid(this.AantalPersonen.ToString(), parentName + werkgevercontroletotalenProperty.Name.ToString());
                            break;
                        case "TotalePremiesWG":
                            isValid = validate.IsValid(this.TotalePremiesWG.ToString(), parentName + werkgevercontroletotalenProperty.Name.ToString());
                            break;
                    }
                    // Keeps the first failure; the other total is still checked.
                    if (passed)
                    {
                        passed = isValid;
                    }
                }
                return passed;
            }
            catch (Exception err)
            {
                Log.Exceptions.Add(err.Message + ", " + err.Source + ", Object.Object_Validate.WerkgeverControletotalen:IsValid	");
                if (Log.StackTrace) { Log.Exceptions.Add(err.StackTrace + "	"); }
                return false;
            }
        }


        public string AantalPersonen { get; set; }				
        public string TotalePremiesWG { get; set; }				

        public WerkgeverControletotalen()
        {
            // Counts and amounts are strings, so the defaults are the text "0" rather than
            // numbers.
            AantalPersonen = "0";						
            TotalePremiesWG = "0";						
        }

        public bool ToXML(XmlWriter writer)
        {
            try
            {
                // The two children come out in reflection order, not in the order of the cases.
                writer.WriteStartElement("WerkgeverControletotalen");

                Type objectType = this.GetType();
                PropertyInfo[] werkgevercontroletotalenProperties = objectType.GetProperties();

                foreach (PropertyInfo werkgevercontroletotalenProperty in werkgevercontroletotalenProperties)
                {
                    switch (werkgevercontroletotalenProperty.Name.ToString())
                    {
                        case "AantalPersonen":
                            writer.WriteElementString(werkgevercontroletotalenProperty.Name.ToString(), this.AantalPersonen.ToString());
                            break;
                        case "TotalePremiesWG":
                            writer.WriteElementString(werkgevercontroletotalenProperty.Name.ToString(), this.TotalePremiesWG.ToString());
                            break;
                    }
                }
                // Skipped when a write throws, so a failed call leaves this element open in the
                // writer.
                writer.WriteEndElement();
                return true;
            }
            catch (Exception err)
            {
                Log.Exceptions.Add(err.Message + ", " + err.Source + ", Object.Object_ToXML.WerkgeverControletotalen:IsValid	");
                if (Log.StackTrace) { Log.Exceptions.Add(err.StackTrace + "	"); }
                return false;
            }
        }
    }
}

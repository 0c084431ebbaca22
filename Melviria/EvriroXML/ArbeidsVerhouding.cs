#region Using Directives
using System.Xml;
using System.Reflection;
using System;
#endregion

namespace Melviria.EvriroXML
{
    /// <summary>
    /// 'ArbeidsVerhouding'.
    /// </summary>
    public class ArbeidsVerhouding
    {
        #region Validation
        /// <summary>
        /// Checks if the current object instance from the Object classes
        /// is a valid one according to the XSD file
        /// </summary>
        /// <param name="validate">Validate object reference</param>
        /// <returns>bool</returns>
        public bool IsValid(Validate validate, string parentName)
        {
            bool result1 = true;
            bool result2 = true;
            try
            {
                // The start date goes into the path, so messages can tell several employments of
                // one person apart, as in "...ArbeidsVerhouding(01-01-2020).".
                parentName = parentName + "ArbeidsVerhouding(" + this.DatumInDienst + ").";
                // Type declaration for the current XML file element 
                Type objectType = this.GetType();
                // Gets all the properties of the current XML file element (object) 
                PropertyInfo[] properties = objectType.GetProperties();
                foreach (PropertyInfo property in properties)
                {
                    switch (property.Name.ToString())
                    {
                        case "DatumInDienst":
                            result1 = validate.IsValid(this.DatumInDienst, (parentName + property.Name.ToString()));
                            break;
                        case "DatumUitDienst":
                            result1 = validate.IsValid(this.DatumUitDienst, (parentName + property.Name.ToString()));
                            // Custom validation
                            bool result3 = validate.IsValid((parentName + property.Name.ToString() + "[Gate2080]"), new string[] { this.DatumUitDienst, this.DatumInDienst });
                            result1 = result1 == false ? false : result3;
                            break;
                        case "KenmerkenAVen":
                            result1 = this.KenmerkenAVen.IsValid(validate, parentName);
                            break;
                    }
                    result2 = result2 == false ? false : result1;
                }
                return result2;
            }
            catch (Exception err)
            {
                Log.Exceptions.Add(err.Message + ", " + err.Source + ", Object.Object_Validate.ArbeidsVerhouding:IsValid" + "\t");
                if (Log.StackTrace)
                    Log.Exceptions.Add(err.StackTrace + "\t");
                return false;
            }
        }
        #endregion

        #region XML functions
        #region Write XML functions
        // HR required
        public bool Changed { get; set; }
        public string TreeStructKey { get; set; }
        // Employment date to calculate weight and loan cost components (look CAO rules)
        public string DatumInDienst { get; set; }
        // End of employment date
        public string DatumUitDienst { get; set; }
        // Collections of KenmerkAV
        public KenmerkenAVen KenmerkenAVen { get; set; }

        /// <summary>
        /// Constructo with all neccesary fields for a ArbeidsVerhoudeing record
        /// </summary>
        public ArbeidsVerhouding(string datumInDienst)
        {
            this.DatumInDienst = datumInDienst;
            this.DatumUitDienst = "";
            this.KenmerkenAVen = new KenmerkenAVen();
        }


        /// <summary>
        /// Writes all the properties of the ArbeidsVerhouding object to xml
        /// </summary>
        /// <param name="writer">XML Writer</param>
        /// <returns>bool</returns>
        public bool ToXML(System.Xml.XmlWriter writer)
        {
            try
            {
                writer.WriteStartElement("Arbeidsverhouding");
                // Type declaration for the current XML file element 
                Type objectType = this.GetType();
                // Gets all the properties of the current XML file element (object) 
                PropertyInfo[] properties = objectType.GetProperties();
                foreach (PropertyInfo property in properties)
                {
                    switch (property.Name.ToString())
                    {
                        case "DatumInDienst":
                            writer.WriteElementString(property.Name.ToString(), this.DatumInDienst);
                            break;
                        case "DatumUitDienst":
                            // The end date is optional. An empty string leaves out the element
                            // completely rather than writing an empty one.
                            if (this.DatumUitDienst != "")
                            {
                                writer.WriteElementString(property.Name.ToString(), this.DatumUitDienst);
                            }
                            break;
                        case "KenmerkenAVen":
                            // The characteristics are written inside this element, at the point
                            // where they appear in property order.
                            if (!KenmerkenAVen.ToXML(writer))
                                return false;
                            break;
                    }
                }
                writer.WriteEndElement();
                return true;
            }
            catch (Exception err)
            {
                Log.Exceptions.Add(err.Message + ", " + err.Source + ", Object.Object_ToXML.ArbeidsVerhouding:IsValid" + "\t");
                if (Log.StackTrace)
                    Log.Exceptions.Add(err.StackTrace + "\t");
                return false;
            }
        }


        #endregion
        #endregion
    }
}

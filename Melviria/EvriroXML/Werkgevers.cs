#region Using Directives
using System.Xml;
using System.Collections.Generic;
using System;
#endregion

namespace Melviria.EvriroXML
{
    /// <summary>
    /// Dictionary of werkgever objects keyed by the 'aansluitingsnummer' string.
    /// </summary>
    public class Werkgevers : Dictionary<string, Werkgever>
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
            // With no employers the loop never runs and the result is true, so an empty collection
            // is valid here.
            bool result1 = false;
            bool result2 = true;
            foreach (Werkgever w in Values)
            {
                result1 = w.IsValid(validate, parentName);
                // Every employer is validated so all errors get logged, while any single false
                // makes the total false.
                result2 = result2 == false ? false : result1;
            }
            return result2;
        }
        #endregion

        #region Dictionary method overloading
        /// <summary>
        /// Throws ArgumentException when the connection number already exists, because
        /// Dictionary.Add rejects duplicate keys.
        /// </summary>
        public Werkgever Add(string aansluitingsNummer)
        {
            base.Add(aansluitingsNummer, new Werkgever(aansluitingsNummer));
            return base[aansluitingsNummer];
        }
        public Werkgever Copy(Werkgever w)
        {
            // Stores the given instance itself, keyed by its current Aansluitingsnummer. Changing
            // that number later does not re-key the entry.
            base.Add(w.Aansluitingsnummer, w);
            return base[w.Aansluitingsnummer];
        }
        // Collections for target removal
        private List<string> _Removals = new List<string>();
        /// <summary>
        /// Keys gathered for removal. Nothing in these members removes them.
        /// </summary>
        public List<string> Removals
        {
            get { return _Removals; }
            set { _Removals = value; }
        }
        #endregion

        #region XML functions
        /// <summary>
        /// Writes all the Werkgever objects to xml
        /// </summary>
        /// <param name="writer">XML Writer</param>
        /// <returns>bool</returns>
        public bool ToXML(System.Xml.XmlWriter writer)
        {
            foreach (Werkgever w in this.Values)
            {
                if (!w.ToXML(writer)) return false;
            }
            return true;
        }
        #endregion
    }
}

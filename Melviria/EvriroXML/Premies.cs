#region Using Directives
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using System;
#endregion

namespace Melviria.EvriroXML
{
    /// <summary>
    /// Collection (generic IEnumerable) of Premie objects.
    /// </summary>
    [Serializable()]
    public class Premies : Dictionary<string, Premie>
    {
        #region Dictionary method overloading

        // Collections for target removal
        private List<string> _Removals = new List<string>();
        public List<string> Removals
        {
            get { return _Removals; }
            set { _Removals = value; }
        }

        public Premies()
        {
        }

        /// <summary>
        /// Deserialization constructor required for the Serializable attribute on a Dictionary
        /// subclass.
        /// </summary>
        protected Premies(SerializationInfo information, StreamingContext context)
            : base(information, context)
        {
        }

        #endregion

        #region Dictionary method overloading
        public Premie Add(string codeDeelfonds)
        {
            // Throws on a duplicate fund code, because premiums are keyed by that code.
            base.Add(codeDeelfonds, new Premie(codeDeelfonds));
            return base[codeDeelfonds];
        }
        public Premie Copy(Premie pr)
        {
            base.Add(pr.CodeDeelfonds, pr);
            return base[pr.CodeDeelfonds];

        }
        #endregion

        #region XML functions

        public string TotalePremiesWN()
        {
            double totaal = 0;
            foreach (Premie p in Values)
            {
                totaal = totaal + Convert.ToDouble((p.Deelfondsbedrag));
            }

            return totaal.ToString();
        }

        /// <summary>
        /// Writes all the Premie objects to xml
        /// </summary>
        /// <param name="writer">XML Writer</param>
        /// <returns>bool</returns>
        public bool ToXML(System.Xml.XmlWriter writer)
        {
            foreach (Premie p in this.Values)
            {
                if (!p.ToXML(writer)) return false;
            }
            return true;
        }
        #endregion

        #region Validation
        /// <summary>
        /// Checks if the current object instance from the Object classes
        /// is a valid one according to the XSD file
        /// </summary>
        /// <param name="validate">Validate object reference</param>
        /// <returns>bool</returns>
        public bool IsValid(Validate validate, string parentName)
        {
            // An empty collection returns true. Every premium is still checked after a failure so
            // that all errors are logged.
            bool result1 = false;
            bool result2 = true;
            foreach (Premie p in this.Values)
            {
                result1 = p.IsValid(validate, parentName);
                result2 = result2 == false ? false : result1;
            }
            return result2;
        }
        #endregion
    }
}

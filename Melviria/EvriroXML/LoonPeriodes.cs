#region Using Directives
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System;
#endregion

namespace Melviria.EvriroXML
{
    /// <summary>
    /// Implements IEnumerable over a collection of LoonPeriode objects to be used by XML definition collection.
    /// </summary>
    public class LoonPeriodes : Dictionary<string, LoonPeriode>
    {
        #region XML functions
        /// <summary>
        /// Writes all the LoonPeriode objects to xml
        /// </summary>
        /// <param name="writer">XML Writer</param>
        /// <returns>bool</returns>
        public bool ToXML(System.Xml.XmlWriter writer)
        {
            foreach (LoonPeriode lp in this.Values)
            {
                if (!lp.ToXML(writer)) return false;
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
            bool result1 = false;
            bool result2 = true;
            // Every pay period is validated, false latches, and an empty collection is valid.
            foreach (LoonPeriode lp in this.Values)
            {
                result1 = lp.IsValid(validate, parentName);
                result2 = result2 == false ? false : result1;
            }
            return result2;
        }
        #endregion

        #region Dictionary method overloading
        /// <summary>
        /// The key is begin and end date joined by '|'. Example: "01-01-2020|31-01-2020". A
        /// repeated pair throws ArgumentException.
        /// </summary>
        public LoonPeriode Add(string begindatumAfwLTV, string einddatumAfwLTV)
        {
            base.Add(begindatumAfwLTV + '|' + einddatumAfwLTV, new LoonPeriode(begindatumAfwLTV, einddatumAfwLTV));
            return base[begindatumAfwLTV + '|' + einddatumAfwLTV];
        }
        public LoonPeriode Copy(LoonPeriode lp)
        {
            // Builds the same key form from the period's differing pay-period dates, so a copy
            // matches an entry added through Add. The key is taken at insertion and does not
            // follow later date changes.
            base.Add(lp.AfwijkendLoontijdvak.BegindatumAfwLTV + '|' + lp.AfwijkendLoontijdvak.EinddatumAfwLTV, lp);
            return base[lp.AfwijkendLoontijdvak.BegindatumAfwLTV + '|' + lp.AfwijkendLoontijdvak.EinddatumAfwLTV];
        }
        // Collections for target removal
        private List<string> _Removals = new List<string>();
        public List<string> Removals
        {
            get { return _Removals; }
            set { _Removals = value; }
        }
        #endregion
    }

}

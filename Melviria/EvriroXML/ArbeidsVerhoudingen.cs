/*
 * Stores ArbeidsVerhouding objects keyed by their DatumInDienst string, validates all of them and
 * writes them in turn to one XmlWriter. Removals is a separate list of keys that this class only
 * holds and does not act on.
 */
using System.Collections.Generic;
using System.Xml;

namespace Melviria.EvriroXML
{
    public class ArbeidsVerhoudingen : Dictionary<string, ArbeidsVerhouding>
    {
        /// <summary>
        /// Removals is a list of all DatumInDienst for each ArbeidsVerhouding object to be removed
        /// </summary>
        private List<string> _Removals = new List<string>();
        /// <summary>
        /// Removals member property
        /// </summary>
        public List<string> Removals
        {
            get { return _Removals; }
            set { _Removals = value; }
        }

        public ArbeidsVerhoudingen()
        {
        }

        /// <summary>
        /// Every entry is validated, even after one fails, so each can report its own problems; the
        /// result is true only if all pass, and true for an empty dictionary.
        /// </summary>
        public bool IsValid(Validate validate, string parentName)
        {
            bool isValid = false;
            bool allValid = true;
            foreach (ArbeidsVerhouding a in this.Values)
            {
                isValid = a.IsValid(validate, parentName);
                allValid = (allValid) ? isValid : allValid;
            }
            return allValid;
        }

        /// <summary>
        /// Dictionary.Add throws on a null key or a key already present, so each DatumInDienst can
        /// be added once.
        /// </summary>
        public ArbeidsVerhouding Add(string datumInDienst)
        {
            this.Add(datumInDienst, new ArbeidsVerhouding(datumInDienst));
            return this[datumInDienst];
        }

        /// <summary>
        /// Stores the given reference itself, so later changes to the object are seen through this
        /// dictionary; a duplicate DatumInDienst throws as in Add.
        /// </summary>
        public ArbeidsVerhouding Copy(ArbeidsVerhouding a)
        {
            this.Add(a.DatumInDienst, a);
            return this[a.DatumInDienst];
        }

        /// <summary>
        /// Stops at the first entry that fails and returns false, leaving whatever that and earlier
        /// entries wrote in the writer.
        /// </summary>
        public bool ToXML(XmlWriter writer)
        {
            foreach (ArbeidsVerhouding a in this.Values)
            {
                if (!a.ToXML(writer)) return false;
            }
            return true;
        }
    }
}

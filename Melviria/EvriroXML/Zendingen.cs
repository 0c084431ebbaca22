using Melviria.EvriroXML;
using System.Collections.Generic;
using System.Text;

namespace Melviria.EvriroXML
{
    /// <summary>
    /// Template class
    /// </summary>
    public class Zendingen : Dictionary<int, Zending>
    {
        /// <summary>
        /// Contructor with no properties
        /// </summary>
        public Zendingen()
        {
        }
        /// <summary>
        /// ToXML - created xml objects for all Zending objects
        /// </summary>
        /// <returns>bool</returns>
        public bool ToXML(string targetNameSpace)
        {
            // The result of each Zending is ignored, so this overload always returns true, even
            // when a message fails to build.
            foreach (Zending z in this.Values)
            {
                z.ToXML(targetNameSpace);
            }
            return true;
        }
        /// <summary>
        /// ToXML - created xml objects for all Zending objects
        /// </summary>
        /// <param name="xmlFiles">Output list of xml Messgaes</param>
        /// <returns>bool</returns>
        public bool ToXML(out List<StringBuilder> xmlFiles, string targetNameSpace)
        {
            xmlFiles = new List<StringBuilder>();
            bool isValid = false;
            bool allValid = true;
            StringBuilder xmlBuilder;
            foreach (Zending z in this.Values)
            {
                // Each Zending builds its own StringBuilder. The list gets one entry per Zending
                // in dictionary order, and the entry is added even when building failed.
                isValid = z.ToXML(out xmlBuilder,targetNameSpace);
                // A single failure makes the overall result false, while the remaining messages
                // are still built.
                allValid = (allValid) ? isValid : allValid;
                xmlFiles.Add(xmlBuilder);
            }
            return allValid;
        }
        /// <summary>
        /// IsValid - Check whether the contents of all Zending messages conform to the 
        /// required specification
        /// </summary>
        /// <param name="validate"></param>
        /// <returns></returns>
        public bool IsValid(Validate validate)
        {
            bool isValid = false;
            bool allValid = true;
            // Every Zending is checked, even after one has failed, so all errors end up in the
            // log.
            foreach (Zending z in this.Values)
            {
                isValid = z.IsValid(validate);
                allValid = (allValid) ? isValid : allValid;
            }
            return allValid;
        }
        /// <summary>
        /// Add - creates a new row Zending object using object initialiser
        /// and add Row to Zendingen
        /// </summary>
        /// <param name="berichtId">int</param>
        /// <returns></returns>
        public Zending Add(int berichtId)
        {
            // Dictionary.Add throws ArgumentException if berichtId is already present. Duplicate
            // ids are not replaced.
            this.Add(berichtId, new Zending());
            return this[berichtId];
        }
        /// <summary>
        /// Add - creates a Zending object using initialiser constructor
        /// and adds the object to Zendingen
        /// </summary>
        /// <param name="berichtId"></param>
        /// <param name="path"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public Zending Add(int berichtId, string path, string fileName)
        {
            this.Add(berichtId, new Zending(path, fileName));
            return this[berichtId];
        }

        /// <summary>
        /// Copy insert e reference copy of the Zending object to Zendingen.
        /// </summary>
        /// <param name="z">Zending</param>
        /// <returns></returns>
        public Zending Copy(Zending z)
        {
            // The same instance is stored, keyed by its own BerichtId, so later changes to z show
            // up here too. A duplicate BerichtId throws.
            this.Add(z.BerichtId, z);
            return this[z.BerichtId];
        }
        /// <summary>
        /// Removals is a list of all RecordIds (int) to be removed
        /// </summary>
        private List<int> _Removals = new List<int>();
        /// <summary>
        /// Removals member property
        /// </summary>
        public List<int> Removals
        {
            get { return _Removals; }
            set { _Removals = value; }
        }

    }

}

/*
 * Describes one employment relationship from a start date onward, with a nested collection of pay
 * periods, and checks and writes it as a KenmerkenAV element. The start date is passed to the
 * constructor and placed in every validation path, so messages from different instances can be
 * told apart. Scalar fields go through a shared Validate object, while Loonperiodes uses its own
 * IsValid and ToXML with the same prefix and writer. Both methods walk the reflected public
 * properties, and TreeStructKey has no case in either. Exceptions are logged to Log.Exceptions and
 * reported as false.
 */
using System;
using System.Reflection;
using System.Xml;

namespace Melviria.EvriroXML
{
    /// <summary>
    /// KenmerkenAV
    /// 
    /// </summary>

    public class KenmerkenAV
    {
		
        public string CAOCode { get; set; }		
        public string Beroep { get; set; }		
        public string CodeAardArbeidsverhouding { get; set; }		
        public string CodeInvloedVerzekeringsplicht { get; set; }		
        public string ContractUrenPerWeek { get; set; }		
        public string DatumIngang { get; set; }		
        public LoonPeriodes Loonperiodes { get; set; }		

        // Constructor
        public KenmerkenAV(string datumIngang)
        {
            // Every string except DatumIngang starts empty, and Loonperiodes starts as a new
            // collection. The methods below therefore never meet a null member unless a caller
            // assigns one.
            CAOCode = "";				
            Beroep = "";				
            CodeAardArbeidsverhouding = "";				
            CodeInvloedVerzekeringsplicht = "";				
            ContractUrenPerWeek = "";				
			DatumIngang = datumIngang;				
			Loonperiodes = new LoonPeriodes();			
        }

        /// <summary>
        /// Has no case in IsValid or ToXML, so it is never checked or written.
        /// </summary>
        public string TreeStructKey { get; set; }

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
                 // With DatumIngang 'd' and an incoming prefix 'P.', the CAO code is checked as
                 // 'P.KenmerkenAV(d).CAOCode'. An empty start date gives 'KenmerkenAV().'.
                 parentName = parentName + "KenmerkenAV(" + this.DatumIngang + ").";

                Type kenmerkenav = this.GetType();
                PropertyInfo[] kenmerkenavProperties = kenmerkenav.GetProperties();

                foreach (PropertyInfo kenmerkenavProperty in kenmerkenavProperties)
                {
                    switch (kenmerkenavProperty.Name.ToString())
                    {
                        case "CAOCode":
                            isValid = validate.IsValid(this.CAOCode, parentName + kenmerkenavProperty.Name.ToString());
                            break;
                        case "Beroep":
                            isValid = validate.IsValid(this.Beroep, parentName + kenmerkenavProperty.Name.ToString());
                            break;
                        case "CodeAardArbeidsverhouding":
                            isValid = validate.IsValid(this.CodeAardArbeidsverhouding, parentName + kenmerkenavProperty.Name.ToString());
                            break;
                        case "CodeInvloedVerzekeringsplicht":
                            isValid = validate.IsValid(this.CodeInvloedVerzekeringsplicht, parentName + kenmerkenavProperty.Name.ToString());
                            break;
                        case "ContractUrenPerWeek":
                            isValid = validate.IsValid(this.ContractUrenPerWeek, parentName + kenmerkenavProperty.Name.ToString());
                            break;
                        case "DatumIngang":
                            isValid = validate.IsValid(this.DatumIngang, parentName + kenmerkenavProperty.Name.ToString());
                            break;
                        case "Loonperiodes":
                            // The collection receives the prefix that already carries this
                            // instance's start date. A null Loonperiodes throws and ends in the
                            // catch.
                            isValid = this.Loonperiodes.IsValid(validate, parentName);
                            break;
                    }
                    // Keeps the first failure, while later properties are still checked.
                    if (passed)
                    {
                        passed = isValid;
                    }
                }
                return passed;
            }
            catch (Exception err)
            {
                Log.Exceptions.Add(err.Message + ", " + err.Source + ", Object.Object_Validate.KenmerkenAV:IsValid	");
                if (Log.StackTrace) { Log.Exceptions.Add(err.StackTrace + "	"); }
                return false;
            }
        }


        /// <summary>
        /// Writes the object to xml
        /// </summary>
        public bool ToXML(XmlWriter writer)
        {
            try
            {
                writer.WriteStartElement("KenmerkenAV");

                Type kenmerkenav = this.GetType();
                PropertyInfo[] kenmerkenavProperties = kenmerkenav.GetProperties();

                // Elements appear in the order reflection returns the properties, not in the order
                // of these cases.
                foreach (PropertyInfo kenmerkenavProperty in kenmerkenavProperties)
                {
                    switch (kenmerkenavProperty.Name.ToString())
                    {
                        case "CAOCode":
                            writer.WriteElementString(kenmerkenavProperty.Name.ToString(), CAOCode);
                            break;
                        case "Beroep":
                            writer.WriteElementString(kenmerkenavProperty.Name.ToString(), Beroep);
                            break;
                        case "CodeAardArbeidsverhouding":
                            writer.WriteElementString(kenmerkenavProperty.Name.ToString(), CodeAardArbeidsverhouding);
                            break;
                        case "CodeInvloedVerzekeringsplicht":
                            // This is the only optional child: an empty value produces no element
                            // at all, while every other string field is written even when empty.
                            // IsValid still checks it either way.
                            if (CodeInvloedVerzekeringsplicht!="")
                                writer.WriteElementString(kenmerkenavProperty.Name.ToString(), CodeInvloedVerzekeringsplicht);
                            break;
                        case "ContractUrenPerWeek":
                            writer.WriteElementString(kenmerkenavProperty.Name.ToString(), ContractUrenPerWeek);
                            break;
                        case "DatumIngang":
                            writer.WriteElementString(kenmerkenavProperty.Name.ToString(), DatumIngang);
                            break;
                        case "Loonperiodes":
                            // If the collection returns false, the method returns immediately
                            // without WriteEndElement, leaving KenmerkenAV open in the writer.
                            if (!Loonperiodes.ToXML(writer)) return false;
                            break;
                    }
                }
                writer.WriteEndElement();
                return true;
            }
            catch (Exception err)
            {
                Log.Exceptions.Add(err.Message + ", " + err.Source + ", Object.Object_ToXML.KenmerkenAV:IsValid	");
                if (Log.StackTrace) { Log.Exceptions.Add(err.StackTrace + "	"); }
                return false;
            }
        }

    }
}

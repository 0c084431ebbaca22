/*
 * Represents one person with identity fields, a home address and a set of employment
 * relationships, and checks and writes them as a Persoon element. One constructor also records
 * LoonNr and the other leaves it null. Both set the other text fields to empty strings and create
 * empty WoonAdres and ArbeidsVerhoudingen objects. IsValid labels its messages with BSN and
 * LoonNrExtern, which neither constructor sets. The address and relationships use their own ToXML
 * and IsValid, while TreeStructKey, LoonNr, LoonNrExtern and Retired have no case and never reach
 * the XML or the validator.
 */
using System;
using System.Xml;
using Melviria.EvriroXML;
using System.Reflection;

namespace Melviria.EvriroXML
{
    public class Persoon
    {
        /// <summary>
        /// Writes the object to xml
        /// </summary>
        public bool ToXML(XmlWriter writer)
        {
            try
            {
                // Writes the nine text fields as children, then lets the address and relationships
                // write their own elements. Element order follows reflection, not the order of the
                // cases.
                writer.WriteStartElement("Persoon");

                Type objectType = this.GetType();
                PropertyInfo[] persoonProperties = objectType.GetProperties();

                foreach (PropertyInfo persoonProperty in persoonProperties)
                {
                    switch (persoonProperty.Name.ToString())
                    {
                        // Empty strings are still written as elements; no field in this class is
                        // treated as optional.
                        case "BSN":
                            writer.WriteElementString(persoonProperty.Name.ToString(), this.BSN);
                            break;
                        case "Geboortedatum":
                            writer.WriteElementString(persoonProperty.Name.ToString(), this.Geboortedatum);
                            break;
                        case "BurgerlijkeStaat":
                            writer.WriteElementString(persoonProperty.Name.ToString(), this.BurgerlijkeStaat);
                            break;
                        case "Geslacht":
                            writer.WriteElementString(persoonProperty.Name.ToString(), this.Geslacht);
                            break;
                        case "Naam":
                            writer.WriteElementString(persoonProperty.Name.ToString(), this.Naam);
                            break;
                        case "Voorletters":
                            writer.WriteElementString(persoonProperty.Name.ToString(), this.Voorletters);
                            break;
                        case "Voorvoegsels":
                            writer.WriteElementString(persoonProperty.Name.ToString(), this.Voorvoegsels);
                            break;
                        case "PartnerGeslachtsnaam":
                            writer.WriteElementString(persoonProperty.Name.ToString(), this.PartnerGeslachtsnaam);
                            break;
                        case "PartnerVoorvoegsel":
                            writer.WriteElementString(persoonProperty.Name.ToString(), this.PartnerVoorvoegsel);
                            break;
                        case "WoonAdres":
                            // If either nested object returns false, the method returns
                            // immediately without WriteEndElement, leaving Persoon open in the
                            // writer.
                            if (!this.WoonAdres.ToXML(writer)) return false;
                            break;
                        case "ArbeidsVerhoudingen":
                            if (!this.ArbeidsVerhoudingen.ToXML(writer)) return false;
                            break;
                    }
                }
                writer.WriteEndElement();
                return true;
            }
            catch (Exception err)
            {
                Log.Exceptions.Add(err.Message + ", " + err.Source + ", Object.Object_ToXML.Persoon:IsValid	");
                if (Log.StackTrace) { Log.Exceptions.Add(err.StackTrace + "	"); }
                return false;
            }
        }

        /// <summary>
        /// Has no case in ToXML or IsValid, and the same holds for LoonNr, LoonNrExtern and Retired
        /// below.
        /// </summary>
        public string TreeStructKey { get; set; }
        public string LoonNr { get; set; }
        public string LoonNrExtern { get; set; }

        public bool Retired { get; set; }

        // Constructor
        public Persoon(string bsn, string loonNr)
        {
            // Only this constructor sets LoonNr. LoonNrExtern stays null with either constructor
            // until a caller assigns it.
            LoonNr = loonNr;
            BSN = bsn;
            Geboortedatum = "";
            BurgerlijkeStaat = "";
            Geslacht = "";			
            Naam = "";						
			this.Voorletters = "";						
            Voorvoegsels = "";
            PartnerGeslachtsnaam = "";
            PartnerVoorvoegsel = "";
			// Both nested objects start empty, so ToXML and IsValid can call into them without a
			// null check.
			WoonAdres = new WoonAdres();			
			ArbeidsVerhoudingen = new ArbeidsVerhoudingen();			
        }

        /// <summary>
        /// BSN is the only identity field supplied by both constructors; the rest start empty.
        /// </summary>
        public string BSN { get; set; }		
        public string Geboortedatum { get; set; }		
        public string BurgerlijkeStaat { get; set; }		
        public string Geslacht { get; set; }		
        public string Naam { get; set; }		
        public string Voorletters { get; set; }		
        public string Voorvoegsels { get; set; }		
        public string PartnerGeslachtsnaam { get; set; }		
        public string PartnerVoorvoegsel { get; set; }		        
        public WoonAdres WoonAdres { get; set; }		
        public ArbeidsVerhoudingen ArbeidsVerhoudingen { get; set; }		

        // Constructor
        public Persoon(string bsn)
        {
            // Same as the other constructor, except that LoonNr is left null.
            BSN = bsn;
            Geboortedatum = "";
            BurgerlijkeStaat = "";
            Geslacht = "";			
            Naam = "";						
			this.Voorletters = "";						
            Voorvoegsels = "";
            PartnerGeslachtsnaam = "";
            PartnerVoorvoegsel = "";
			WoonAdres = new WoonAdres();			
			ArbeidsVerhoudingen = new ArbeidsVerhoudingen();			
        }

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
                // With BSN 'b', LoonNrExtern 'n' and prefix 'P.', the label is 'P.Persoon(BSN: b
                // LoonNr: n).'. The number shown is LoonNrExtern, not LoonNr. A null value leaves
                // the space after 'LoonNr:' empty, because string concatenation treats null as
                // empty.
                parentName = parentName + "Persoon(BSN: " + this.BSN + " LoonNr: " + this.LoonNrExtern + ").";

                Type objectType = this.GetType();
                PropertyInfo[] persoonProperties = objectType.GetProperties();

                foreach (PropertyInfo persoonProperty in persoonProperties)
                {
                    switch (persoonProperty.Name.ToString())
                    {
                        case "BSN":
                            isValid = validate.IsValid(this.BSN, parentName + persoonProperty.Name.ToString());
                            break;
                        case "Geboortedatum":
                            isValid = validate.IsValid(this.Geboortedatum, parentName + persoonProperty.Name.ToString());
                            break;
                        case "BurgerlijkeStaat":
                            isValid = validate.IsValid(this.BurgerlijkeStaat, parentName + persoonProperty.Name.ToString());
                            break;
                        case "Geslacht":
                            isValid = validate.IsValid(this.Geslacht, parentName + persoonProperty.Name.ToString());
                            break;
                        case "Naam":
                            isValid = validate.IsValid(this.Naam, parentName + persoonProperty.Name.ToString());
                            break;
                        case "Voorletters":
                            isValid = validate.IsValid(this.Voorletters, parentName + persoonProperty.Name.ToString());
                            break;
                        case "Voorvoegsels":
                            isValid = validate.IsValid(this.Voorvoegsels, parentName + persoonProperty.Name.ToString());
                            break;
                        case "PartnerGeslachtsnaam":
                            isValid = validate.IsValid(this.PartnerGeslachtsnaam, parentName + persoonProperty.Name.ToString());
                            break;
                        case "PartnerVoorvoegsel":
                            isValid = validate.IsValid(this.PartnerVoorvoegsel, parentName + persoonProperty.Name.ToString());
                            break;
                        case "WoonAdres":
                            // The nested objects receive the prefix that already carries the BSN
                            // and number. A null WoonAdres or ArbeidsVerhoudingen throws and ends
                            // in the catch.
                            isValid = this.WoonAdres.IsValid(validate, parentName);
                            break;
                        case "ArbeidsVerhoudingen":
                            isValid = this.ArbeidsVerhoudingen.IsValid(validate, parentName);
                            break;
                    }
                    // Keeps the first failure, while every remaining property is still checked.
                    if (passed)
                    {
                        passed = isValid;
                    }

                }
                // When any check failed, one empty entry is appended to Log.Messages after all
                // checks. A passing person adds nothing here.
                if (!passed) { Log.Messages.Add(""); }

                return passed;
            }
            catch (Exception err)
            {
                // This path returns false before the Log.Messages entry above, so an exception
                // adds no empty entry.
                Log.Exceptions.Add(err.Message  + ", " + err.Source + ", Object.Object_Validate.Persoon:IsValid	");
                if (Log.StackTrace) { Log.Exceptions.Add(err.StackTrace + "	"); }
                return false;
            }
        }
    }
}

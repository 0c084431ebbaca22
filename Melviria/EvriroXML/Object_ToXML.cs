/*
 * Builds a tree of Werkgever, Personen, KenmerkenAVen, Premie, LoonTijdvak and
 * WerknemerControletotalen objects that can write itself as nested XML elements and check its
 * values against a Validate object. Each class reads its own public properties by reflection and
 * switches on the property name. For each name it either writes a string element or hands the same
 * writer or validator to a child object, so output follows the order GetProperties returns. The
 * collection classes run their members in dictionary order and stop at the first failed ToXML.
 * Exceptions are caught, added to the shared Log.Exceptions list (with a stack trace when
 * Log.StackTrace is set) and turned into a false result.
 */
using System;
using System.Collections.Generic;

namespace Melviria.EvriroXML
{
    #region Premie
    /// <summary>
    /// Holds one Premie record, with four written and validated properties plus bookkeeping
    /// properties that neither method touches.
    /// </summary>
    [Serializable()]
    public class Premie
    {
        /// <summary>
        /// Writes a Premie element with one child per matched property name, so its child order is
        /// the order GetProperties yields these four names. If a write throws, the start element
        /// may already be in the writer, false is returned and the collection callers stop writing.
        /// </summary>
        public bool ToXML(System.Xml.XmlWriter writer)
        {
            try
            {
                writer.WriteStartElement("Premie");
                System.Type type = this.GetType();
                System.Reflection.PropertyInfo[] PropertyInfos = type.GetProperties();
                foreach (System.Reflection.PropertyInfo prop in PropertyInfos)
                    switch (prop.Name.ToString())
                    {
                        case "CodeFonds":
                            writer.WriteElementString(prop.Name.ToString(), CodeFonds);
                            break;
                        case "CodeDeelfonds":
                            writer.WriteElementString(prop.Name.ToString(), CodeDeelfonds);
                            break;
                        case "NaamDeelfonds":
                            writer.WriteElementString(prop.Name.ToString(), NaamDeelfonds);
                            break;
                        case "Deelfondsbedrag":
                            // ToString on a string returns the same text; a null Deelfondsbedrag
                            // throws here and is reported through the catch block as a false
                            // result.
                            writer.WriteElementString(prop.Name.ToString(), Deelfondsbedrag.ToString());
                            break;
                    }
                writer.WriteEndElement();
                return true;
            }
            catch (Exception exception)
            {
                Log.Exceptions.Add(exception.Message + ", " + exception.Source +
                    ", Object.Object_ToXML.Premie:IsValid\t");
                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(exception.StackTrace + "\t");
                }
                return false;
            }
        }

        public string CodeFonds { get; set; }
        public string CodeDeelfonds { get; set; }
        public string NaamDeelfonds { get; set; }
        public string Deelfondsbedrag { get; set; }

        /// <summary>
        /// Starts every written field as non-null, and sets Deelfondsbedrag to "0" so a fresh
        /// Premie adds zero in Personen.TotaalPremiesWG instead of failing to parse.
        /// </summary>
        public Premie(string codeDeelfonds)
        {
            this.CodeFonds = "";
            this.CodeDeelfonds = codeDeelfonds;
            this.NaamDeelfonds = "";
            this.Deelfondsbedrag = "0";
        }

        /// <summary>
        /// Checks each of the four fields under a path such as "X.Premie(A1).CodeFonds" when called
        /// with parentName "X." and CodeDeelfonds "A1". It returns true only if every check passed,
        /// and is also true when no property matches.
        /// </summary>
        public bool IsValid(Validate validate, string parentName)
        {
            bool b = true;
            bool valid = true;
            try
            {
                // The bracketed CodeDeelfonds tells sibling Premie objects apart in the paths
                // handed to the validator; it only changes the local copy of parentName.
                parentName = parentName + "Premie(" + this.CodeDeelfonds + ").";
                System.Type type = this.GetType();
                System.Reflection.PropertyInfo[] PropertyInfos = type.GetProperties();
                foreach (System.Reflection.PropertyInfo prop in PropertyInfos)
                {
                    switch (prop.Name.ToString())
                    {
                        case "CodeFonds":
                            b = validate.IsValid(this.CodeFonds, parentName + prop.Name.ToString());
                            break;
                        case "CodeDeelfonds":
                            b = validate.IsValid(this.CodeDeelfonds, parentName + prop.Name.ToString());
                            break;
                        case "NaamDeelfonds":
                            b = validate.IsValid(this.NaamDeelfonds, parentName + prop.Name.ToString());
                            break;
                        case "Deelfondsbedrag":
                            b = validate.IsValid(this.Deelfondsbedrag.ToString(), parentName + prop.Name.ToString());
                            break;
                    }
                    // Once valid is false it stays false, but the loop keeps going, so every later
                    // property is still passed to the validator instead of stopping at the first
                    // failure.
                    valid = valid ? b : valid;
                }
                return valid;
            }
            catch (Exception exception)
            {
                Log.Exceptions.Add(exception.Message + ", " + exception.Source +
                    ", Object.Object_Validate.Premie:IsValid\t");
                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(exception.StackTrace + "\t");
                }
                return false;
            }
        }

        /// <summary>
        /// TreeStructKey, DeelfondsBedragVorige, Verschil and CorrectieZonderInitieel have no case
        /// in either switch, so ToXML does not write them and IsValid does not check them.
        /// </summary>
        public string TreeStructKey { get; set; }

        public string DeelfondsBedragVorige { get; set; }

        public string Verschil { get; set; }

        public bool CorrectieZonderInitieel { get; set; }
    }
    #endregion

    #region Personen
    /// <summary>
    /// Dictionary of Persoon objects whose key depends on which Add was used: loonNr for Add(bsn,
    /// loonNr), bsn for Add(bsn) and Copy. Adding an existing key throws ArgumentException from the
    /// base dictionary.
    /// </summary>
    public class Personen : Dictionary<string, Persoon>
    {
        /// <summary>
        /// Starts as an empty list; the setter replaces the list by reference, so the dictionary
        /// contents are not affected.
        /// </summary>
        public List<string> Removals
        {
            get { return _Removals; }
            set { _Removals = value; }
        }
        List<string>
                _Removals = new List<string>();

        public Persoon Add(string bsn, string loonNr)
        {
            // Resolves to the base Dictionary.Add because no overload on this class takes a
            // Persoon. The lookup then returns the same instance that was just stored.
            this.Add(loonNr, new Persoon(bsn, loonNr));
            return this[loonNr];
        }

        /// <summary>
        /// Writes no wrapper element of its own, so each Persoon's output lands directly inside
        /// whatever element the caller has open. A failure partway leaves the earlier persons
        /// already written.
        /// </summary>
        public bool ToXML(System.Xml.XmlWriter writer)
        {
            foreach (Persoon persoon in this.Values)
                if (!persoon.ToXML(writer)) return false;
            return true;
        }

        public Persoon Add(string bsn)
        {
            this.Add(bsn, new Persoon(bsn));
            return this[bsn];
        }
        // add an existing person to the collection
        public Persoon Copy(Persoon p)
        {
            // Stores the caller's instance itself under its BSN, so later changes through either
            // reference are seen by both.
            this.Add(p.BSN, p);
            return this[p.BSN];
        }

        /// <summary>
        /// Adds up Deelfondsbedrag over every Premie reached through persons, employment relations,
        /// KenmerkenAV entries and pay periods. For example, amounts "12" and "7" give 19 and
        /// return "19". Parsing and formatting use the current culture; a null amount counts as
        /// zero, while an empty or non-numeric one throws FormatException out of this method.
        /// </summary>
        public string TotaalPremiesWG()
        {
            double totaal = 0;
            foreach (Persoon persoon in this.Values)
                foreach (ArbeidsVerhouding av in persoon.ArbeidsVerhoudingen.Values)
                    foreach (KenmerkenAV kenmerkenav in av.KenmerkenAVen.Values)
                        foreach (LoonPeriode loonperiode in kenmerkenav.Loonperiodes.Values)
                            foreach (Premie premie in loonperiode.Premies.Values)
                            {
                                totaal = totaal + Convert.ToDouble(premie.Deelfondsbedrag);
                            }
            return totaal.ToString();
        }
        /// <summary>
        /// Passes parentName on unchanged and validates every person, even after a failure; an
        /// empty collection yields true.
        /// </summary>
        public bool IsValid(Validate validate, string parentName)
        {
            bool b = false;
            bool valid = true;
            foreach (Persoon persoon in this.Values)
            {
                b = persoon.IsValid(validate, parentName);
                valid = valid ? b : valid;
            }
            return valid;
        }
    }
    #endregion

    #region KenmerkenAV
    /// <summary>
    /// Dictionary of KenmerkenAV objects keyed by their DatumIngang text; the Add overload, Copy,
    /// ToXML and IsValid follow the same pattern as Personen.
    /// </summary>
    public class KenmerkenAVen : Dictionary<string, KenmerkenAV>
    {
        /// <summary>
        /// Runs every entry's check so all of them reach the validator, and returns false if any
        /// failed; empty gives true.
        /// </summary>
        public bool IsValid(Validate validate, string parentName)
        {
            bool b = false;
            bool valid = true;
            foreach (KenmerkenAV kav in this.Values)
            {
                b = kav.IsValid(validate, parentName);
                valid = valid ? b : valid;
            }
            return valid;
        }

        public List<string> Removals
        {
            get { return _Removals; }
            set { _Removals = value; }
        }
        List<string>
                _Removals = new List<string>();

        public KenmerkenAV Add(string datumIngang)
        {
            // A second entry with the same datumIngang makes the base Add throw ArgumentException
            // before anything is returned.
            this.Add(datumIngang, new KenmerkenAV(datumIngang));
            return this[datumIngang];
        }
        // add an existing kenmerken to the collection
        public KenmerkenAV Copy(KenmerkenAV k)
        {
            // Keys by the entry's own DatumIngang and stores that very instance.
            this.Add(k.DatumIngang, k);
            return this[k.DatumIngang];
        }

        /// <summary>
        /// Entries are written one after another without a wrapper element, stopping at the first
        /// one that returns false.
        /// </summary>
        public bool ToXML(System.Xml.XmlWriter writer)
        {
            foreach (KenmerkenAV kav in this.Values)
                if (!kav.ToXML(writer)) return false;
            return true;
        }
    }
    #endregion

    #region Werkgever
    /// <summary>
    /// Root of the tree shown here: employer fields plus the address, pay period, control totals
    /// and Personen children it delegates to.
    /// </summary>
    public class Werkgever
    {
        /// <summary>
        /// Opens a Werkgever element, writes scalar fields and delegates nested objects to their
        /// own ToXML in property order. A child returning false ends the method at once without
        /// WriteEndElement, leaving the element open in the writer.
        /// </summary>
        public bool ToXML(System.Xml.XmlWriter writer)
        {
            try
            {
                writer.WriteStartElement("Werkgever");
                System.Type type = this.GetType();
                System.Reflection.PropertyInfo[] PropertyInfos = type.GetProperties();
                foreach (System.Reflection.PropertyInfo prop in PropertyInfos)
                    switch (prop.Name.ToString())
                    {
                        case "Naam":
                            writer.WriteElementString(prop.Name.ToString(), Naam);
                            break;
                        case "Postadres":
                            if (!this.Postadres.ToXML(writer)) return false;
                            break;
                        case "Aansluitingsnummer":
                            writer.WriteElementString(prop.Name.ToString(), Aansluitingsnummer);
                            break;
                        case "Loonheffingennummer":
                            writer.WriteElementString(prop.Name.ToString(), Loonheffingennummer);
                            break;
                        case "Valutaindicatie":
                            writer.WriteElementString(prop.Name.ToString(), Valutaindicatie);
                            break;
                        case "Rekeningnummer":
                            // Rekeningnummer is left out of the output when it is the empty string
                            // set by the constructor. It is still passed to the validator in
                            // IsValid.
                            if (this.Rekeningnummer != "")
                                writer.WriteElementString(prop.Name.ToString(), Rekeningnummer);
                            break;
                        case "Loontijdvak":
                            if (!this.Loontijdvak.ToXML(writer)) return false;
                            break;
                        case "Werkgeverreferentie":
                            writer.WriteElementString(prop.Name.ToString(), Werkgeverreferentie);
                            break;
                        case "WerkgeverControletotalen":
                            if (!this.WerkgeverControletotalen.ToXML(writer)) return false;
                            break;
                        case "Personen":
                            if (!this.Personen.ToXML(writer)) return false;
                            break;
                    }
                writer.WriteEndElement();
                return true;
            }
            catch (Exception exception)
            {
                Log.Exceptions.Add(exception.Message + ", " + exception.Source +
                    ", Object.Object_ToXML.Werkgever:IsValid\t");
                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(exception.StackTrace + "\t");
                }
                return false;
            }
        }

        /// <summary>
        /// Prefixes paths with "Werkgever(&lt;Aansluitingsnummer&gt;)."; for number "123" the name
        /// field is checked as "Werkgever(123).Naam". Nested objects receive that prefix and add
        /// their own, giving for example "Werkgever(123).LoonTijdvak.BegindatumLTV".
        /// </summary>
        public bool IsValid(Validate Validate, string ParentName)
        {
            bool b = true;
            bool valid = true;
            try
            {
                ParentName = ParentName + "Werkgever(" + this.Aansluitingsnummer + ").";
                System.Type type = this.GetType();
                System.Reflection.PropertyInfo[] PropertyInfos = type.GetProperties();
                foreach (System.Reflection.PropertyInfo prop in PropertyInfos)
                {
                    switch (prop.Name.ToString())
                    {
                        case "Naam":
                            b = Validate.IsValid(this.Naam, ParentName + prop.Name.ToString());
                            break;
                        case "Postadres":
                            // Child objects get the bare prefix rather than prefix plus property
                            // name, because each one appends its own segment.
                            b = Postadres.IsValid(Validate, ParentName);
                            break;
                        case "Aansluitingsnummer":
                            b = Validate.IsValid(this.Aansluitingsnummer, ParentName + prop.Name.ToString());
                            break;
                        case "Loonheffingennummer":
                            b = Validate.IsValid(this.Loonheffingennummer, ParentName + prop.Name.ToString());
                            break;
                        case "Valutaindicatie":
                            b = Validate.IsValid(this.Valutaindicatie, ParentName + prop.Name.ToString());
                            break;
                        case "Rekeningnummer":
                            b = Validate.IsValid(this.Rekeningnummer, ParentName + prop.Name.ToString());
                            break;
                        case "Loontijdvak":
                            b = Loontijdvak.IsValid(Validate, ParentName);
                            break;
                        case "Werkgeverreferentie":
                            b = Validate.IsValid(this.Werkgeverreferentie, ParentName + prop.Name.ToString());
                            break;
                        case "WerkgeverControletotalen":
                            b = WerkgeverControletotalen.IsValid(Validate, ParentName);
                            break;
                        case "Personen":
                            b = Personen.IsValid(Validate, ParentName);
                            break;
                    }
                    // Sticky false flag: every property is still validated after the first
                    // failure.
                    valid = valid ? b : valid;
                }
                return valid;
            }
            catch (Exception exception)
            {
                Log.Exceptions.Add(exception.Message + ", " + exception.Source +
                    ", Object.Object_Validate.Werkgever:IsValid\t");
                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(exception.StackTrace + "\t");
                }
                return false;
            }
        }

        public string Naam { get; set; }
        public PostAdres Postadres { get; set; }
        public string Aansluitingsnummer { get; set; }
        public string Loonheffingennummer { get; set; }
        public string Valutaindicatie { get; set; }
        public string Rekeningnummer { get; set; }
        public LoonTijdvak Loontijdvak { get; set; }
        public string Werkgeverreferentie { get; set; }
        public WerkgeverControletotalen WerkgeverControletotalen { get; set; }
        public Personen Personen { get; set; }
        /// <summary>
        /// Creates every child object so the delegating cases in ToXML and IsValid always have a
        /// target. Replacing one with null later makes those calls throw, which the catch blocks
        /// turn into false.
        /// </summary>
        public Werkgever(string aansluitingsNummer)
        {
            this.Naam = "";
            this.Postadres = new PostAdres();
            this.Aansluitingsnummer = aansluitingsNummer;
            this.Loonheffingennummer = "";
            this.Valutaindicatie = "";
            this.Rekeningnummer = "";
            this.Loontijdvak = new LoonTijdvak();
            this.Werkgeverreferentie = "";
            this.WerkgeverControletotalen = new WerkgeverControletotalen();
            this.Personen = new Personen();
        }

        /// <summary>
        /// Has no case in either switch, so it is neither written nor validated.
        /// </summary>
        public string TreeStructKey { get; set; }


    }

    #region Loontijdvak
    /// <summary>
    /// Start date, end date and Periode of the Loontijdvak element written inside Werkgever.
    /// </summary>
    public class LoonTijdvak
    {
        /// <summary>
        /// Writes the three date/period fields in reflection order inside a Loontijdvak element.
        /// </summary>
        public bool ToXML(System.Xml.XmlWriter writer)
        {
            try
            {
                writer.WriteStartElement("Loontijdvak");
                System.Type type = this.GetType();
                System.Reflection.PropertyInfo[] PropertyInfos = type.GetProperties();
                foreach (System.Reflection.PropertyInfo prop in PropertyInfos)
                    switch (prop.Name.ToString())
                    {
                        case "BegindatumLTV":
                            writer.WriteElementString(prop.Name.ToString(), BegindatumLTV);
                            break;
                        case "EinddatumLTV":
                            writer.WriteElementString(prop.Name.ToString(), EinddatumLTV);
                            break;
                        case "Periode":
                            writer.WriteElementString(prop.Name.ToString(), Periode);
                            break;
                    }
                writer.WriteEndElement();
                return true;
            }
            catch (Exception exception)
            {
                Log.Exceptions.Add(exception.Message + ", " + exception.Source +
                    ", Object.Object_ToXML.LoonTijdvak:IsValid\t");
                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(exception.StackTrace + "\t");
                }
                return false;
            }
        }

        public string BegindatumLTV { get; set; }
        public string EinddatumLTV { get; set; }
        /// <summary>
        /// Sets only the two dates to empty strings; Periode stays null until assigned.
        /// </summary>
        public LoonTijdvak()
        {
            this.BegindatumLTV = ""; this.EinddatumLTV = "";
        }
        public string Periode { get; set; }

        /// <summary>
        /// Only the two dates are checked, under "&lt;parent&gt;LoonTijdvak."; Periode is written
        /// by ToXML but never reaches the validator.
        /// </summary>
        public bool IsValid(Validate validate, string parentName)
        {
            bool b = true;
            bool valid = true;
            try
            {
                parentName = parentName + "LoonTijdvak.";
                System.Type type = this.GetType();
                System.Reflection.PropertyInfo[] PropertyInfos = type.GetProperties();
                foreach (System.Reflection.PropertyInfo prop in PropertyInfos)
                {
                    switch (prop.Name.ToString())
                    {
                        case "BegindatumLTV":
                            b = validate.IsValid(this.BegindatumLTV, parentName + prop.Name.ToString());
                            break;
                        case "EinddatumLTV":
                            b = validate.IsValid(this.EinddatumLTV, parentName + prop.Name.ToString());
                            break;
                    }
                    valid = valid ? b : valid;
                }
                return valid;
            }
            catch (Exception exception)
            {
                Log.Exceptions.Add(exception.Message + ", " + exception.Source +
                    ", Object.Object_Validate.LoonTijdvak:IsValid\t");
                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(exception.StackTrace + "\t");
                }
                return false;
            }
        }
    }
    #endregion

    #endregion
    #region WerknemerControletotalen
    /// <summary>
    /// Two counters kept as strings, written and validated under the name WerknemerControletotalen.
    /// </summary>
    [Serializable()]
    public class WerknemerControletotalen
    {
        public string AantalPremieRecords { get; set; }
        public string TotalePremiesWN { get; set; }
        /// <summary>
        /// Both totals start at "0" so a new instance writes and validates numeric text without
        /// further setup.
        /// </summary>
        public WerknemerControletotalen()
        {
            AantalPremieRecords = "0";
            TotalePremiesWN = "0";
        }
        /// <summary>
        /// Writes both totals inside a WerknemerControletotalen element; a null total throws on
        /// ToString and yields false through the catch.
        /// </summary>
        public bool ToXML(System.Xml.XmlWriter writer)
        {
            try
            {
                writer.WriteStartElement("WerknemerControletotalen");

                System.Type type = this.GetType();
                System.Reflection.PropertyInfo[] PropertyInfos = type.GetProperties();
                foreach (System.Reflection.PropertyInfo prop in PropertyInfos)
                    switch (prop.Name.ToString())
                    {
                        case "AantalPremieRecords":
                            writer.WriteElementString(prop.Name.ToString(), this.AantalPremieRecords.ToString());
                            break;
                        case "TotalePremiesWN":
                            writer.WriteElementString(prop.Name.ToString(), this.TotalePremiesWN.ToString());
                            break;
                    }
                writer.WriteEndElement();
                return true;
            }
            catch (Exception exception)
            {
                Log.Exceptions.Add(exception.Message + ", " + exception.Source +
                    ", Object.Object_ToXML.WerknemerControletotalen:IsValid\t");
                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(exception.StackTrace + "\t");
                }
                return false;
            }
        }
        /// <summary>
        /// Validates both totals under "&lt;parent&gt;WerknemerControletotalen." and returns false
        /// if either check fails or throws.
        /// </summary>
        public bool IsValid(Validate validate, string parentName)
        {
            bool b = true;
            bool valid = true;
            try
            {
                parentName = parentName + "WerknemerControletotalen.";
                System.Type type = this.GetType();
                System.Reflection.PropertyInfo[] PropertyInfos = type.GetProperties();
                foreach (System.Reflection.PropertyInfo prop in PropertyInfos)
                {
                    switch (prop.Name.ToString())
                    {
                        case "AantalPremieRecords":
                            b = validate.IsValid(this.AantalPremieRecords.ToString(), parentName + prop.Name.ToString());
                            break;
                        case "TotalePremiesWN":
                            b = validate.IsValid(this.TotalePremiesWN.ToString(), parentName + prop.Name.ToString());
                            break;
                    }
                    valid = valid ? b : valid;
                }
                return valid;
            }
            catch (Exception exception)
            {
                Log.Exceptions.Add(exception.Message + ", " + exception.Source +
                    ", Object.Object_Validate.WerknemerControletotalen:IsValid\t");
                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(exception.StackTrace + "\t");
                }
                return false;
            }
        }
    }
    #endregion WerknemerControletotalen
}

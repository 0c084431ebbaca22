/*
 * Builds one submission object graph, Zending to Werkgever to Persoon to ArbeidsVerhouding to
 * KenmerkenAV to LoonPeriode to Premie, from the tables of a DataSet, using the year, period,
 * reference and flags given to the constructor. Zendingen or Zending is the entry point, and each
 * level fills its own fields from rows selected by LoonNr and Periode, calls the next level and
 * reports success as a bool, with exceptions caught, logged to the static Log and turned into
 * false. Every node gets a TreeStructKey made by appending its own key to its parent's with ';',
 * and the Log lists NegativePremiumKeys, PostPaymentKeys and ToBeSplitPeriods record these keys.
 * Zending resets those lists, so it must run before the lower levels. Repeated rows for an
 * existing key are merged into the object already stored. Employment and pay dates are clipped
 * against the report period and the end of service, capped at year end, or moved to the issue date
 * held by DatumUitgifteEvriroNr.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Melviria.EvriroXML.DorroDex
{
    /// <summary>
    /// Fills an CZR object with criteria and settings from a Evrirodeclaration file
    /// </summary>
    public class Fill
    {
        /// <summary>
        /// Set once by the constructor and only read afterwards: Year and Period pick the
        /// loontijdvak and report dates, _DeclarationType is passed to
        /// Methods.DeterminePeriodeDates, Reference becomes the Werkgeverreferentie, Versie the
        /// application version, and Supplementary marks the Zending and its reference.
        /// </summary>
        private Melviria.EvriroXML.Enums.DeclarationTypes _DeclarationType;
        /// <summary>
        /// Source tables are looked up by name: Inzender, Werkgever, Persoon, Arbeidsverhouding,
        /// KenmerkenAV, five LoonPeriode_ tables and four Premie_ tables. Only Persoon is checked
        /// for presence, so any other missing table makes the method that reads it throw and return
        /// false.
        /// </summary>
        private DataSet DeclarationData { get; set; }
        private int Period { get; set; }
        private string Reference { get; set; }
        private bool Supplementary { get; set; }
        private string Versie { get; set; }
        private int Year { get; set; }
        /// <summary>
        /// Issue date of the Evriro member number as a ddMMyyyy string, or null. When it is set,
        /// KenmerkenAV moves or drops employment relations that start before it.
        /// </summary>
        private string DatumUitgifteEvriroNr { get; set; }
        /// <summary>
        /// Stores the arguments unchanged without checks, so a null or incomplete DataSet only
        /// shows up when a fill method reads it, and that failure is caught, logged and reported as
        /// false.
        /// </summary>
        public Fill(DataSet declarationData, string reference, int year, int period, bool supplementary, Melviria.EvriroXML.Enums.DeclarationTypes declarationType, string versie, string datumUitgifteEvriroNr)
        {
            this.DeclarationData = declarationData;
            this.Reference = reference;
            this.Year = year;
            this.Period = period;
            this.Supplementary = supplementary;
            this._DeclarationType = declarationType;
            this.Versie = versie;
            this.DatumUitgifteEvriroNr = datumUitgifteEvriroNr;
        }

        /// <summary>
        /// Zending of zendingen
        /// </summary>
        /// <param name="zendingen_ToSend"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool Zendingen(Zendingen zendingen_ToSend)
        {
            try
            {
                //In this case we have created a fake zendingen, with the needed information, based on the Period
                //The added Zending is an empty object, that has to be filled!
                Zending zending_ToSend = zendingen_ToSend.Add(-1);
                // The Zending is then filled in place, and its result, or false on an exception,
                // becomes this method's result.
                zending_ToSend.BerichtId = -1;//Comes from the Evriro

                //Vul het zending met alle benodigde gegevens 
                return Zending(zending_ToSend);
            }
            catch (Exception ex)
            {
                // Every catch in this class works the same way: the message, source and method
                // name go to Log.Exceptions, the stack trace is added only when Log.StackTrace is
                // set, and the method returns false so the caller's combined result fails instead
                // of the exception escaping.
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", DorroDex.Fill:Zendingen\t");
                if (Log.StackTrace)
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                return false;
            }
        }

        /// <summary>
        /// Vul het zending met alle benodigde gegevens 
        /// </summary>
        /// <param name="zending_ToSend">Het in te vullen te verzenden zending</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool Zending(Zending zending_ToSend)
        {
            // Each sub-step result is kept in its own variable so that Applicatie, Inzender and
            // Werkgever all run even when an earlier one fails, and they are only combined at the
            // end.
            bool appl = false;
            bool innz = false;
            bool werk = false;
            // The three Log key lists are replaced with empty lists on every call, which drops
            // keys from an earlier Zending. LoonPeriode, Premie and LoonPeriode_Update add to them
            // later in this call, so Zending has to run before any of the lower fill methods.
            Log.NegativePremiumKeys = new List<string>();
            Log.PostPaymentKeys = new List<string>();
            Log.ToBeSplitPeriods = new List<string>();

            try
            {
                // This is the root of all TreeStructKeys: Werkgever appends ";" and the
                // Aansluitingsnummer to it, and each lower level appends its own key in the same
                // way.
                zending_ToSend.TreeStructKey = zending_ToSend.BerichtId.ToString();
                // Cleared first, so it stays empty if a later step throws before the count is
                // written at the end.
                zending_ToSend.AantalWerkgevers = "";

                zending_ToSend.VrijeTekst = "";
                zending_ToSend.Opdrachtgever = "17";//The fixed value of 17 for ECP

                zending_ToSend.SoortZending = "01";
                zending_ToSend.TypeZending = "P";
                // Today's date as ddMMyyyy, with " Aanv." appended for a supplementary run; for
                // example 5 March 2021 gives "05032021", or "05032021 Aanv." when supplementary.
                zending_ToSend.Zendingsreferentie = this.Supplementary ? System.DateTime.Today.ToString("ddMMyyyy") + " Aanv." : System.DateTime.Today.ToString("ddMMyyyy");
                zending_ToSend.Supplementary = this.Supplementary;

                //met de functies legt het de juiste gegevens neer in het XML bestand.  
                appl = Applicatie(zending_ToSend.Applicatie);
                innz = Inzender(zending_ToSend.Inzender);
                werk = Werkgever(zending_ToSend);

                // Counted after Werkgever so that the employer added there is included; since only
                // one Werkgever row is read, this is "1", or "0" if Werkgever failed before its
                // Add.
                zending_ToSend.AantalWerkgevers = zending_ToSend.Werkgevers.Count.ToString();

                return (appl && innz && werk);
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", DorroDex.Fill:Zending\t");
                if (Log.StackTrace)
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                return false;
            }
        }

        /// <summary>
        /// Vul het applicatie gedeelte van het bestand
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private bool Applicatie(Applicatie a)
        {
            try
            {
                // The application block gets fixed name and supplier strings, and the version
                // comes from the constructor's versie argument.
                a.Applicatieversie = this.Versie;
                a.Applicatienaam = "Cor Schoonmaak";
                a.Applicatieleverancier = "Melviria";
                return true;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", DorroDex.Fill:Applicatie\t");
                if (Log.StackTrace)
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                return false;
            }
        }

        /// <summary>
        /// Vul de inzender met de gegevens
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private bool Inzender(Inzender i)
        {
            bool innzP = false;

            try
            {
                // Only the first Inzender row is used, and an empty table makes Rows[0] throw, so
                // the method returns false.
                DataRow inzender = this.DeclarationData.Tables["Inzender"].Rows[0];
                i.Naam = inzender["Naam"].ToString();

                // The method's result depends only on the PostAdres outcome; the name, e-mail and
                // Aansluitingsnummer are copied as text, with the e-mail trimmed.
                innzP = PostAdres(i.Postadres, "Inzender");

                i.Email = inzender["Email"].ToString().Trim();
                i.Aansluitingsnummer = inzender["EvriroAansluitNummer"].ToString();
                return innzP;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", DorroDex.Fill:Inzender\t");
                if (Log.StackTrace)
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                return false;
            }
        }
        #region "Werkgever"

        /// <summary>
        /// Vul de werkgever zelf met de gegevens
        /// </summary>
        /// <param name="z"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private bool Werkgever(Zending z)
        {
            bool postAddr = false;
            bool loontijdvak = false;
            bool pers = false;
            bool wwct = false;

            try
            {
                // Only the first Werkgever row is read, so a Zending built here holds at most one
                // Werkgever.
                DataRow werkgever = this.DeclarationData.Tables["Werkgever"].Rows[0];

                //The Werkgevers are a Dictionary with the Aansluitingsnummer as key.
                Werkgever w = z.Werkgevers.Add(werkgever["EvriroAansluitNummer"].ToString());

                // The employer key extends the Zending key, giving "-1;" plus the
                // Aansluitingsnummer when called through Zendingen; every person, employment,
                // kenmerk, loonperiode and premium key below is built on it, so it must be set
                // before Persoon runs.
                w.TreeStructKey = z.TreeStructKey + ";" + w.Aansluitingsnummer;
                w.Naam = werkgever["Naam"].ToString();

                postAddr = PostAdres(w.Postadres, "Werkgever");
                // The Loonheffingennummer is trimmed of surrounding spaces, the currency is always
                // EUR, and the reference comes from the constructor.
                w.Loonheffingennummer = werkgever["LoonheffingenNummer"].ToString().Trim();
                w.Valutaindicatie = "EUR";

                // LoonTijdvak has to run before Persoon, because ArbeidsVerhouding reads
                // w.Loontijdvak.BegindatumLTV to compute Retired.
                loontijdvak = LoonTijdvak(w.Loontijdvak);
                w.Werkgeverreferentie = this.Reference;

                // Persons are filled before the control totals so that WerkgeverControletotalen
                // counts and sums the persons actually added; persons skipped in Persoon are not
                // part of the totals.
                pers = Persoon(w);

                wwct = WerkgeverControletotalen(w);

                return (postAddr && loontijdvak && pers && wwct);
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", DorroDex.Fill:Werkgever\t");
                if (Log.StackTrace)
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                return false;
            }
        }

        /// <summary>
        /// Vul het loontijdvak met de gegevens
        /// </summary>
        /// <param name="ltv">LoonTijdvak</param>
        /// <returns></returns>
        /// <remarks></remarks>
        private bool LoonTijdvak(LoonTijdvak ltv)
        {
            try
            {
                // Periods 13 and 14 always get 30 November to 31 December of Year, so Year 2021
                // gives "30112021" to "31122021"; every other period takes its dates from
                // Methods.DeterminePeriodeDates for the declaration type.
                if (this.Period == 13 || this.Period == 14)
                {
                    ltv.BegindatumLTV = (new DateTime(this.Year, 11, 30)).ToString("ddMMyyyy");
                    ltv.EinddatumLTV = (new DateTime(this.Year, 12, 31)).ToString("ddMMyyyy");
                }
                else
                {
                    ltv.BegindatumLTV = (Methods.DeterminePeriodeDates(this._DeclarationType, Melviria.EvriroXML.Enums.DateType.StartDate, this.Year, this.Period)).ToString("ddMMyyyy");
                    ltv.EinddatumLTV = (Methods.DeterminePeriodeDates(this._DeclarationType, Melviria.EvriroXML.Enums.DateType.EndDate, this.Year, this.Period)).ToString("ddMMyyyy");
                }
                // The period is written as the plain number, so period 3 becomes "3".
                ltv.Periode = this.Period.ToString();
                return true;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", DorroDex.Fill:LoonTijdvak\t");
                if (Log.StackTrace)
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                return false;
            }
        }

        /// <summary>
        /// Vul alle personen met de gegevens
        /// </summary>
        /// <param name="w"></param>
        /// <remarks>Nieuwe checks kunnen worden toegevoegd binnen deze methode</remarks>
        /// <returns></returns>
        /// <remarks></remarks>
        private bool Persoon(Werkgever w)
        {
            // valid starts true and stays false once any person fails; ar and wa hold the results
            // of the most recently processed person.
            bool ar = false;
            bool wa = false;
            bool valid = true;

            try
            {
                // A declaration without a Persoon table counts as success with no persons, so the
                // Werkgever still gets control totals, with AantalPersonen "0".
                if (!this.DeclarationData.Tables.Contains("Persoon"))
                    return true;

                foreach (DataRow pers in this.DeclarationData.Tables["Persoon"].Rows)
                {
                    // The check is a case-insensitive substring match on Straatnaam, so any street
                    // containing the word postbus is skipped; the person is only reported in
                    // Log.Messages and does not make the result false.
                    if (pers["Straatnaam"].ToString().IndexOf("postbus", StringComparison.OrdinalIgnoreCase) > -1)
                    {
                        Log.Messages.Add("De persoon(BSN: " + pers["BSN"].ToString() + " LoonNr: " + pers["LoonNrExtern"].ToString() + ")\r\nheeft als adres een postbus (" + pers["Straatnaam"].ToString() + ") \r\nDeze persoon kan niet worden verwerkt gezien Evriro dit niet toestaat.");
                        continue;//postbus adressen niet verwerken
                    }

                    //A check if the Person allready exists, because of the possibility of 
                    //the same person more than once in the file.

                    Persoon p = null;
                    // A failing Add is taken as a BSN already present. The first person with that
                    // BSN is kept, and this row is only logged. An exception after the Add is
                    // logged and makes the declaration invalid.
                    try
                    {
                        p = w.Personen.Add(pers["BSN"].ToString());

                        p.TreeStructKey = w.TreeStructKey + ";" + p.BSN;
                        p.LoonNr = pers["LoonNr"].ToString();
                        p.LoonNrExtern = pers["LoonNrExtern"].ToString();
                        // An empty Geboortedatum stays empty; otherwise the value is converted to
                        // a DateTime and rewritten as ddMMyyyy, the format that LoonPeriode later
                        // cuts apart with Substring.
                        p.Geboortedatum = pers["Geboortedatum"].ToString() != "" ? Convert.ToDateTime(pers["Geboortedatum"]).ToString("ddMMyyyy") : "";
                        p.BurgerlijkeStaat = Association.BurgerlijkeStaat(pers["BurgerlijkeStaat"].ToString());
                        // BurgerlijkeStaat and Geslacht pass through the Association mapping
                        // functions, while the name fields are copied as text.
                        p.Geslacht = Association.Geslacht(pers["Geslacht"].ToString());
                        p.Naam = pers["Naam"].ToString();
                        p.Voorletters = pers["Voorletters"].ToString();
                        p.Voorvoegsels = pers["Voorvoegsels"].ToString();
                        p.PartnerGeslachtsnaam = pers["PartnerGeslachtsnaam"].ToString();

                        //Adres
                        wa = WoonAdres(p.WoonAdres, p.BSN, p.LoonNr);
                        // ArbeidsVerhouding needs the loontijdvak filled earlier in Werkgever, and
                        // it selects Arbeidsverhouding rows by p.LoonNr, which is set above.
                        ar = ArbeidsVerhouding(p, w.Loontijdvak);
                    }
                    catch (Exception ex)
                    {
                        // When p is set, Add succeeded and a later step failed: the person stays
                        // in w.Personen, but the declaration is marked invalid and the update of
                        // valid at the end of the loop is skipped.
                        if (p != null)
                        {
                            Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", DorroDex.Fill:Persoon(BSN:" + pers["BSN"].ToString() + ")\t");
                            if (Log.StackTrace)
                                Log.Exceptions.Add(ex.StackTrace + "\t");
                            valid = false;
                            continue;
                        }
                        // The lookup by BSN finds the earlier person, whose LoonNrExtern is
                        // reported as processed; setting wa and ar to true keeps a duplicate alone
                        // from failing the result.
                        Log.Messages.Add("[Poortcontrole:2099], er zijn meerdere personen met het BSN-nummer:" + pers["BSN"].ToString() + "\r\n" +
                            "De medewerker met LoonNr:" + w.Personen[pers["BSN"].ToString()].LoonNrExtern + " is verwerkt\r\n" + 
                            "De medwerker met LoonNr:" + pers["LoonNrExtern"].ToString() + " is niet verwerkt");
                        wa = true;
                        ar = true;
                    }
                    valid = !valid ? false : (wa && ar);
                }
                return valid;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", DorroDex.Fill:Persoon\t");
                if (Log.StackTrace)
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                return false;
            }
        }
        #endregion

        #region "Arbeidsverhouding, Kenmerken, Resultaten"

        /// <summary>
        /// Vul de arbeidsverhouding met de gegevens
        /// </summary>
        /// <param name="p"></param>
        /// <param name="ltv"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private bool ArbeidsVerhouding(Persoon p, LoonTijdvak ltv)
        {
            bool kenAV = false;
            bool valid = true;
            // first limits the end-date change message to one per call, that is once per person,
            // even when several rows change the end date.
            bool first = true;

            try
            {
                //fill the Arbeidsverhoudin based on the DataRow.
                ArbeidsVerhouding av = null;
                // Each row selected for this LoonNr is one employment start with its Periode, and
                // several rows with the same DatumInDienst, for example one per Periode, end up on
                // the same ArbeidsVerhouding.
                foreach (DataRow rij in this.DeclarationData.Tables["Arbeidsverhouding"].Select("LoonNr = " + p.LoonNr))
                {
                    try
                    {
                        //First try to add the Arbeidsverhouding with the startdate of the Contract, because this is the key that has to be unique.
                        av = p.ArbeidsVerhoudingen.Add(Convert.ToDateTime(rij["DatumInDienst"]).ToString("ddMMyyyy"));
                        av.TreeStructKey = p.TreeStructKey + ";" + av.DatumInDienst;
                        // The key is the start date as ddMMyyyy, and an empty DatumUitDienst stays
                        // empty, which LoonPeriode treats as no end date when it clips.
                        av.DatumUitDienst = rij["DatumUitDienst"].ToString() != "" ? Convert.ToDateTime(rij["DatumUitDienst"]).ToString("ddMMyyyy") : "";
                        // Retired is recomputed from the loontijdvak start and this end date on
                        // every row, so the last processed row decides the person's value.
                        p.Retired = Methods.Retired(ltv.BegindatumLTV, av.DatumUitDienst);
                    }
                    catch
                    {
                        //the date needs to be changed to the retirement date, so update is nessesary.
                        av = p.ArbeidsVerhoudingen[Convert.ToDateTime(rij["DatumInDienst"]).ToString("ddMMyyyy")];
                        // retrReset records that an employment already stored got a different end
                        // date, which means the loonperiodes filled for it earlier must be clipped
                        // again.
                        bool retrReset = false;
                        string end = rij["DatumUitDienst"].ToString() != "" ? Convert.ToDateTime(rij["DatumUitDienst"]).ToString("ddMMyyyy") : "";

                        if (av.DatumUitDienst != end)
                        {
                            // The message is written only on the first change per person and only
                            // when the stored end date was non-empty, so filling an empty end date
                            // from a later row changes the date silently.
                            if (first && av.DatumUitDienst != "")
                            {
                                Log.Messages.Add("Voor de persoon(BSN:" + p.BSN + " LoonNr:" + p.LoonNrExtern + ") is een wijziging van de uitdienst datum geconstateerd. \r\n Indien de medewerker niet uit dienst is gegaan, neem dan contact op met Evriro om de uit dienst datum te controleren. \r\n Indien de werknemer wel uit dienst is gegaan, en nu opnieuw in dienst komt, neem dan contact op met Melviria om \r\n de arbeidsverhouding te controleren. \r\n");
                                first = false;
                            }
                            av.DatumUitDienst = end;
                            retrReset = true;
                        }

                        p.Retired = Methods.Retired(ltv.BegindatumLTV, av.DatumUitDienst);
                        // KenmerkenAV_Update re-clips every stored loonperiode against the new end
                        // date; for example 01032021|31032021 becomes 01032021|15032021 when the
                        // end date becomes 15 March.
                        if (retrReset)
                            KenmerkenAV_Update(av);//so the newly added loonperiodes wont get string.Empty.
                    }

                    // The row's own Periode is passed on, so kenmerken and loonperiodes are
                    // selected for the same LoonNr and Periode as this employment row.
                    kenAV = KenmerkenAV(av, p.LoonNr, Convert.ToInt32(rij["Periode"]), p.Geboortedatum, p);
                    valid = !valid ? false : kenAV;
                }

                return valid;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", DorroDex.Fill:ArbeidsVerhouding(LoonNr:" + p.LoonNr + ")\t");
                if (Log.StackTrace)
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                return false;
            }
        }

        /// <summary>
        /// Vul de kenmerken van de arbeidsverhouding met de gegevens
        /// </summary>
        /// <param name="a"></param>
        /// <param name="loonNr"></param>
        /// <param name="periode"></param>
        /// <param name="geboorteDatum"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private bool KenmerkenAV(ArbeidsVerhouding a, string loonNr, int periode, string geboorteDatum, Persoon p)
        {
            bool loonPer = false;
            bool validKenAV = true;
            try
            {
                KenmerkenAV kav = null;
                // a.DatumInDienst is ddMMyyyy, so characters 4 to 7 are the year, 2 to 3 the month
                // and 0 to 1 the day; "15032021" becomes 15 March 2021.
                DateTime avDate = new DateTime(Convert.ToInt32(a.DatumInDienst.Substring(4, 4)), Convert.ToInt32(a.DatumInDienst.Substring(2, 2)), Convert.ToInt32(a.DatumInDienst.Substring(0, 2)));

                //fill the KenmerkenAV based on the DataRow.
                string selString = "LoonNr = " + loonNr;
                selString += " AND Periode = " + periode;
                foreach (DataRow rij in this.DeclarationData.Tables["KenmerkenAV"].Select(selString))
                {
                    bool update = false;

                    // Declared outside the try so that the catch can look up the kenmerk under the
                    // issue date when the move branch was taken.
                    DateTime uitgifteDatum = new DateTime();
                    try
                    {
                        // Without an issue date, every kenmerk is added under the employment's own
                        // start date.
                        if (this.DatumUitgifteEvriroNr != null)
                        {
                            // The issue date is parsed the same way as avDate, and a malformed
                            // value throws into the catch below for this row.
                            uitgifteDatum = new DateTime(Convert.ToInt32(this.DatumUitgifteEvriroNr.Substring(4, 4)), Convert.ToInt32(this.DatumUitgifteEvriroNr.Substring(2, 2)), Convert.ToInt32(this.DatumUitgifteEvriroNr.Substring(0, 2)));

                            if (avDate < uitgifteDatum)
                            {
                                // An employment that began before the issue date is moved to start
                                // on it when it has no end date or ends strictly after it. With an
                                // issue date of 01062016, a start of 01012015 with no end is
                                // moved, while one ending on or before 01062016 is reported and
                                // skipped.
                                if (a.DatumUitDienst == "" || (a.DatumUitDienst != "" && new DateTime(Convert.ToInt32(a.DatumUitDienst.Substring(4, 4)), Convert.ToInt32(a.DatumUitDienst.Substring(2, 2)), Convert.ToInt32(a.DatumUitDienst.Substring(0, 2))) > uitgifteDatum))
                                {
                                    update = true;
                                }
                                else
                                {
                                    // A skipped row produces no loonperiode and leaves validKenAV
                                    // unchanged, so it does not fail the declaration.
                                    Log.Messages.Add("De persoon met loonnummer " + loonNr + " heeft een arbeidsverhouding van \r\n" + a.DatumInDienst.Substring(0, 2) + "/" + a.DatumInDienst.Substring(2, 2) + "/" + a.DatumInDienst.Substring(4, 4) + " t/m " + new DateTime(Convert.ToInt32(a.DatumUitDienst.Substring(4, 4)), Convert.ToInt32(a.DatumUitDienst.Substring(2, 2)), Convert.ToInt32(a.DatumUitDienst.Substring(0, 2))).ToString("dd/MM/yyyy") + " die voor de uitgiftedatum van uw Evriro-ledennummer (" + uitgifteDatum.ToString("dd/MM/yyyy") + ") ligt. Deze arbeidsverhouding kan niet aangeleverd worden.");
                                    continue;//we moeten de arbeidsverhouding en ook de kenmerken av negeren.
                                }
                            }
                        }
                        if (update)
                        {
                            //update the start of the arbeidsverhouding and kenmerkenAV datum to datum van uitgifte evrironr ledennummer.
                            string[] keySegments = a.TreeStructKey.Split(';');
                            // keySegments[3] is the DatumInDienst segment, as built in
                            // ArbeidsVerhouding. Replace swaps every occurrence of that text in the key,
                            // not only the fourth segment.
                            string movedTreeStructKey = a.TreeStructKey.Replace(keySegments[3], uitgifteDatum.ToString("ddMMyyyy"));

                            //verwijder oorspronkelijke arbeidsverhouding, met andere startdatum
                            p.ArbeidsVerhoudingen.Remove(keySegments[3]);

                            //als er een met de nieuwe startdatum al bestaat, sla deze dan over
                            if (p.ArbeidsVerhoudingen.ContainsKey(uitgifteDatum.ToString("ddMMyyyy")))
                            {
                                // An employment already stored under the issue date becomes the
                                // target, and its own kenmerken and end date are kept as they are.
                                a = p.ArbeidsVerhoudingen[uitgifteDatum.ToString("ddMMyyyy")];
                            }
                            else//zo niet, maak een nieuwe aan.
                            {
                                // Otherwise a new employment is created under the issue date and
                                // takes over the moved one's kenmerken, end date and Changed flag,
                                // so everything filled for the old start date follows it.
                                ArbeidsVerhouding NieuweAV = p.ArbeidsVerhoudingen.Add(uitgifteDatum.ToString("ddMMyyyy"));

                                NieuweAV.KenmerkenAVen = a.KenmerkenAVen;
                                NieuweAV.DatumUitDienst = a.DatumUitDienst;
                                NieuweAV.Changed = a.Changed;
                                a = NieuweAV;//oude "teniet" doen
                            }

                            //nieuwe kenmerkenAv aanmaken, en evt. persoon/av update
                            if (a.KenmerkenAVen.ContainsKey(uitgifteDatum.ToString("ddMMyyyy")))
                            {
                                // The kenmerk under the issue date is reused when present, so
                                // several rows moved to the same date fill one kenmerk rather than
                                // failing on the Add.
                                kav = a.KenmerkenAVen[uitgifteDatum.ToString("ddMMyyyy")];
                            }
                            else
                            {
                                kav = a.KenmerkenAVen.Add(uitgifteDatum.ToString("ddMMyyyy"));
                            }
                            // The stored key gets the old start date replaced by the issue date,
                            // for example "…;01012015" becomes "…;01062016", and the kenmerk key
                            // built below extends it.
                            a.TreeStructKey = movedTreeStructKey;
                        }
                        else
                        {
                            // Without a move, the kenmerk is keyed by the employment's start date;
                            // for a start date that already has a kenmerk, the catch below picks
                            // up the stored one.
                            kav = a.KenmerkenAVen.Add(a.DatumInDienst);
                        }

                        // kav.DatumIngang is parsed as ddMMyyyy by LoonPeriode to decide the
                        // earliest day the loonperiode may start.
                        kav.TreeStructKey = a.TreeStructKey + ";" + kav.DatumIngang;
                        kav.CAOCode = rij["CAOCode"].ToString();
                        kav.Beroep = rij["Beroep"].ToString();
                        kav.CodeAardArbeidsverhouding = rij["CodeAardArbeidsverhouding"].ToString();
                        // CodeInvloedVerzekeringsplicht is upper-cased so that lower-case input is
                        // stored the same as upper-case, and the contract hours go through
                        // Methods.ToUUMM.
                        kav.CodeInvloedVerzekeringsplicht = rij["CodeInvloedVerzekeringsplicht"].ToString().ToUpper();
                        kav.ContractUrenPerWeek = Methods.ToUUMM(rij["ContractUrenPerWeek"].ToString());
                    }
                    catch
                    {
                        // A failure in the try is handled by fetching the existing kenmerk under
                        // the key its branch used; its fields stay as first filled, and the
                        // loonperiode below is still added or merged for this row.
                        if (update)
                            kav = a.KenmerkenAVen[uitgifteDatum.ToString("ddMMyyyy")];
                        else
                            kav = a.KenmerkenAVen[a.DatumInDienst];
                    }

                    // The local a is passed, so after a move the loonperiode is filled on the
                    // moved employment, and a.DatumUitDienst bounds the period end.
                    loonPer = LoonPeriode(a, kav, loonNr, periode, a.DatumUitDienst, geboorteDatum);
                    // validKenAV stays false once any loonperiode fails.
                    validKenAV = !validKenAV ? false : loonPer;
                }
                return validKenAV;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", DorroDex.Fill:KenmerkenAV\t");
                if (Log.StackTrace)
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                return false;
            }
        }

        /// <summary>
        /// Re-clips the loonperiodes of every kenmerk of an employment whose end date
        /// ArbeidsVerhouding has just changed, passing the new a.DatumUitDienst to
        /// LoonPeriode_Update; the result is false if any kenmerk fails.
        /// </summary>
        private bool KenmerkenAV_Update(ArbeidsVerhouding a)
        {
            bool updated = false;
            bool valid = true;
            try
            {
                foreach (KenmerkenAV av in a.KenmerkenAVen.Values)
                {
                    updated = LoonPeriode_Update(av, a.DatumUitDienst);
                    valid = !valid ? false : updated;
                }

                return valid;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", DorroDex.Fill:KenmerkenAV_Update\t");
                if (Log.StackTrace)
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                return false;
            }
        }


        /// <summary>
        /// Vul de loonperiode met de gegevens
        /// </summary>
        /// <param name="a"></param>
        /// <param name="k"></param>
        /// <param name="loonNr"></param>
        /// <param name="periode"></param>
        /// <param name="datumUitDienst"></param>
        /// <param name="geboorteDatum"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private bool LoonPeriode(ArbeidsVerhouding a, KenmerkenAV k, string loonNr, int periode, string datumUitDienst, string geboorteDatum)
        {
            bool postPayment = false;
            bool prem = false;
            bool wn = false;
            bool valid = true;

            try
            {
                // The same LoonNr and Periode filter is used for all five LoonPeriode_ tables, and
                // for each one only the first matching row is read below.
                string selectStr = "LoonNr = " + loonNr;
                selectStr += " AND Periode = " + periode;

                DataRow[] datarijen1 = this.DeclarationData.Tables["LoonPeriode_FBOLoonsom"].Select(selectStr);
                DataRow[] datarijen2 = this.DeclarationData.Tables["LoonPeriode_AantalDagenWFSV"].Select(selectStr);
                DataRow[] datarijen3 = this.DeclarationData.Tables["LoonPeriode_PensioengevendLoon"].Select(selectStr);
                DataRow[] datarijen4 = this.DeclarationData.Tables["LoonPeriode_UitbetaaldeUren"].Select(selectStr);
                DataRow[] datarijen5 = this.DeclarationData.Tables["LoonPeriode_SoortRegel"].Select(selectStr);

                //Adjust the Periode startdate and enddate, because the period dates are based on an ECP period,
                //and some declarations are based on website reports, wich have a different startdate and enddate.
                DateTime ReportStart = Methods.DeterminePeriodeDates(this._DeclarationType, Melviria.EvriroXML.Enums.DateType.StartDate, this.Year, periode);
                DateTime ReportEnd = Methods.DeterminePeriodeDates(this._DeclarationType, Melviria.EvriroXML.Enums.DateType.EndDate, this.Year, periode);

                //DateTime(start) of AV that needs to be added to Evriro.
                DateTime Start_Div_AV = new DateTime(Convert.ToInt32(k.DatumIngang.Substring(4, 4)), Convert.ToInt32(k.DatumIngang.Substring(2, 2)), Convert.ToInt32(k.DatumIngang.Substring(0, 2)));
                if (Start_Div_AV > ReportEnd)//not within the report, don't add anything.
                    return true;

                //DateTime(end) of AV that needs to be added to Evriro.
                DateTime End_Div_AV;
                // Without an end date the employment is open, so the report end serves as the
                // upper bound.
                if (datumUitDienst != "")
                {
                    End_Div_AV = new DateTime(Convert.ToInt32(datumUitDienst.Substring(4, 4)), Convert.ToInt32(datumUitDienst.Substring(2, 2)), Convert.ToInt32(datumUitDienst.Substring(0, 2)));
                }
                else
                {
                    End_Div_AV = ReportEnd;
                }

                /*  Check plausibility
                 *  we already know: Start_Div_Av < ReportEnd
                 */
                if (ReportStart > End_Div_AV)//er zijn alleen loonperiodes over de datum uit dienst heen of helemaal daarbuiten.
                {
                    // The employment ended before this report period began, so the loonperiode
                    // keeps the full report dates and is flagged PostPayment; for example, an end
                    // date of 28 February with a March report.
                    postPayment = true;
                }
                else
                {
                    if (ReportStart >= Start_Div_AV)
                        { }
                    else if (ReportStart < Start_Div_AV)
                    {
                        // The loonperiode start is moved up to the kenmerk start, so a 1 to 31
                        // March report with a kenmerk from 10 March gives a loonperiode starting
                        // 10 March.
                        ReportStart = Start_Div_AV;
                        if (ReportEnd < Start_Div_AV)
                        {
                            Log.Messages.Add("Voor de persoon(LoonNr: " + loonNr + ")\r\nis een loonperiode aanwezig (periode " + periode + ") die buiten zijn of haar dienstverband ligt.\r\nU dient dit eerst te herstellen voor u verder kunt gaan met de aangifte.");
                            Log.InvalidPayPeriod = true;
                        }
                    }

                    // The loonperiode end is cut back to the end date, so with an end date of 20
                    // March the example above becomes 10032021|20032021.
                    if (ReportEnd <= End_Div_AV)
                        { }
                    else if(ReportEnd > End_Div_AV)
                        ReportEnd = End_Div_AV;
                }
                //Check plausibility end

                //Add the Loonperiode based on the report Startdate and Enddate
                LoonPeriode lp = null;
                try
                {
                    // Loonperiodes are keyed "ddMMyyyy|ddMMyyyy" from the clipped start and end.
                    // When this Add fails, lp stays null and the catch merges the row into the
                    // loonperiode already stored under that key.
                    lp = k.Loonperiodes.Add(ReportStart.ToString("ddMMyyyy"), ReportEnd.ToString("ddMMyyyy"));
                    // The TreeStructKey ends in the same "begin|end" text, which is the segment
                    // LoonPeriode_Update replaces when it clips the period.
                    lp.TreeStructKey = k.TreeStructKey + ";" + lp.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + lp.AfwijkendLoontijdvak.EinddatumAfwLTV;

                    if (!postPayment)
                    {
                        // Post-payment loonperiodes skip the pension check. Geboortedatum is
                        // parsed as ddMMyyyy here, so an empty birth date throws after lp is set,
                        // and the catch passes it on to the outer handler.
                        Melviria.EvriroXML.Enums.PayperiodType SplitPeriod = Methods.CheckPeriodWithinPension(new DateTime(Convert.ToInt32(geboorteDatum.Substring(4, 4)), Convert.ToInt32(geboorteDatum.Substring(2, 2)), Convert.ToInt32(geboorteDatum.Substring(0, 2))), ReportStart, ReportEnd, this.Year);

                        // Both Withoutpension and PartlyWithpension mark the loonperiode for
                        // splitting, each key only once, and any other result leaves
                        // ToBeSplitPeriods unchanged.
                        if (SplitPeriod == Melviria.EvriroXML.Enums.PayperiodType.Withoutpension)
                        {
                            if (!Log.ToBeSplitPeriods.Contains(lp.TreeStructKey))
                                Log.ToBeSplitPeriods.Add(lp.TreeStructKey);
                        }
                        else if (SplitPeriod == Melviria.EvriroXML.Enums.PayperiodType.PartlyWithpension)
                        {
                            if (!Log.ToBeSplitPeriods.Contains(lp.TreeStructKey))
                                Log.ToBeSplitPeriods.Add(lp.TreeStructKey);
                        }
                    }

                    //Check and Adjust the the DatumUitdienst
                    if (!string.IsNullOrEmpty(datumUitDienst))
                    {
                        DateTime dud = new DateTime(Convert.ToInt32(datumUitDienst.Substring(4, 4)), Convert.ToInt32(datumUitDienst.Substring(2, 2)), Convert.ToInt32(datumUitDienst.Substring(0, 2)));
                        // An end date after 31 December of Year is capped on the employment
                        // itself, so 15012022 in Year 2021 becomes 31122021; the datumUitDienst
                        // already used for this loonperiode is not changed.
                        if (dud > new DateTime(this.Year, 12, 31))
                        {
                            a.DatumUitDienst = new DateTime(this.Year, 12, 31).ToString("ddMMyyyy");
                        }
                    }

                    //Give the Period
                    lp.AfwijkendLoontijdvak.Periode = periode.ToString();

                    // GetUpperBound(0) is -1 for an empty array, so a missing amount row gives "0"
                    // and a missing SoortRegel row passes an empty code to Association.SoortRegel.
                    lp.FBOLoonsom = datarijen1.GetUpperBound(0) == -1 ? "0" : datarijen1[0]["FBOLoonsom"].ToString();
                    lp.AantalDagenWFSV = datarijen2.GetUpperBound(0) == -1 ? "0" : datarijen2[0]["AantalDagenWFSV"].ToString();
                    lp.PensioengevendLoon = datarijen3.GetUpperBound(0) == -1 ? "0" : datarijen3[0]["PensioengevendLoon"].ToString();
                    lp.UitbetaaldeUren = datarijen4.GetUpperBound(0) == -1 ? "0" : datarijen4[0]["UitbetaaldeUren"].ToString();
                    lp.SoortRegel = Association.SoortRegel(datarijen5.GetUpperBound(0) == -1 ? "" : datarijen5[0]["SoortRegel"].ToString());

                    // The flag is set before Premie runs, because Premie reads lp.PostPayment to
                    // keep zero-amount rows and to record post-payment keys.
                    lp.PostPayment = postPayment;

                    // WerknemerControletotalen runs after Premie so that its count and total
                    // include the premiums just added.
                    prem = Premie(lp, loonNr, periode);
                    wn = WerknemerControletotalen(lp);
                }
                catch
                {
                    // When lp is set, the Add succeeded and a later step failed, so the exception
                    // goes to the outer catch, which logs it and returns false.
                    if (lp != null)
                        throw;
                    // Merge path: only FBOLoonsom and PensioengevendLoon are summed into the
                    // stored loonperiode, so "100" plus 50 gives "150". The other amounts,
                    // premiums and control totals stay as first filled, and prem and wn are set
                    // true.
                    lp = k.Loonperiodes[ReportStart.ToString("ddMMyyyy") + "|" + ReportEnd.ToString("ddMMyyyy")];
                    lp.FBOLoonsom = datarijen1.GetUpperBound(0) == -1 ? lp.FBOLoonsom : (Convert.ToDouble(lp.FBOLoonsom) + Convert.ToDouble(datarijen1[0]["FBOLoonsom"])).ToString();
                    lp.PensioengevendLoon = datarijen3.GetUpperBound(0) == -1 ? lp.PensioengevendLoon : (Convert.ToDouble(lp.PensioengevendLoon) + Convert.ToDouble(datarijen3[0]["PensioengevendLoon"])).ToString();
                    // The merge also overwrites PostPayment with this row's flag.
                    lp.PostPayment = postPayment;
                    prem = true;
                    wn = true;
                }
                valid = !valid ? false : (prem && wn);
                return valid;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", DorroDex.Fill:LoonPeriode\t");
                if (Log.StackTrace)
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                return false;
            }
        }

        /// <summary>
        /// Update the Loonperiode's from a post retirement date.
        /// </summary>
        /// <param name="k"></param>
        /// <returns></returns>
        private bool LoonPeriode_Update(KenmerkenAV k, string datumUitDienst)
        {
            bool updated = false;

            try
            {
                // New clipped loonperiodes are collected in new_lps and old keys in
                // k.Loonperiodes.Removals, and both are applied only after the loop, so
                // k.Loonperiodes is not changed while it is being enumerated.
                LoonPeriodes new_lps = new LoonPeriodes();
                foreach (LoonPeriode lp in k.Loonperiodes.Values)
                {
                    // Begin and end dates are parsed from the ddMMyyyy texts in
                    // AfwijkendLoontijdvak, the same texts that form the loonperiode key.
                    DateTime Begindatum_LP = new DateTime(Convert.ToInt32(lp.AfwijkendLoontijdvak.BegindatumAfwLTV.Substring(4, 4)), Convert.ToInt32(lp.AfwijkendLoontijdvak.BegindatumAfwLTV.Substring(2, 2)), Convert.ToInt32(lp.AfwijkendLoontijdvak.BegindatumAfwLTV.Substring(0, 2)));
                    DateTime Eindatum_LP = new DateTime(Convert.ToInt32(lp.AfwijkendLoontijdvak.EinddatumAfwLTV.Substring(4, 4)), Convert.ToInt32(lp.AfwijkendLoontijdvak.EinddatumAfwLTV.Substring(2, 2)), Convert.ToInt32(lp.AfwijkendLoontijdvak.EinddatumAfwLTV.Substring(0, 2)));
                    DateTime DatumUitDienst;
                    if (datumUitDienst != "")
                    {
                        DatumUitDienst = new DateTime(Convert.ToInt32(datumUitDienst.Substring(4, 4)), Convert.ToInt32(datumUitDienst.Substring(2, 2)), Convert.ToInt32(datumUitDienst.Substring(0, 2)));
                    }
                    else
                    {
                        // With no end date, the loonperiode's own end is used, so neither branch
                        // below changes it.
                        DatumUitDienst = Eindatum_LP;
                    }

                    if (Begindatum_LP > DatumUitDienst)
                    {
                        // A loonperiode starting after the end date is only flagged PostPayment
                        // and keeps its key and dates.
                        lp.PostPayment = true;
                    }
                    else if (Eindatum_LP > DatumUitDienst)
                    {
                        // A loonperiode running past the end date is replaced by a copy ending on
                        // it, so 01032021|31032021 with end date 15032021 becomes
                        // 01032021|15032021.
                        Eindatum_LP = DatumUitDienst;
                        LoonPeriode_Update_CreatNew(k, lp, new_lps, Begindatum_LP, Eindatum_LP);

                        if (Log.ToBeSplitPeriods.Contains(lp.TreeStructKey))//Update the ToBeSplit if it existed for this period, so it gets the same period under a new key.
                        {
                            // The old "begin|end" segment of the key is swapped for the clipped
                            // one, giving the key the copy receives in
                            // LoonPeriode_Update_CreatNew.
                            string trimmedTreeStructKey = lp.TreeStructKey.Replace(lp.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + lp.AfwijkendLoontijdvak.EinddatumAfwLTV, Begindatum_LP.ToString("ddMMyyyy") + "|" + Eindatum_LP.ToString("ddMMyyyy"));
                            Log.ToBeSplitPeriods.Remove(lp.TreeStructKey);
                            Log.ToBeSplitPeriods.Add(trimmedTreeStructKey);
                        }
                    }
                }

                // Removals are applied before additions, and the copies are added under the same
                // "begin|end" key format that LoonPeriode uses.
                foreach (string key in k.Loonperiodes.Removals)
                    k.Loonperiodes.Remove(key);

                foreach (LoonPeriode lp in new_lps.Values)
                    k.Loonperiodes.Add(lp.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + lp.AfwijkendLoontijdvak.EinddatumAfwLTV, lp);

                updated = true;
                return updated;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", DorroDex.Fill:LoonPeriode_Update\t");
                if (Log.StackTrace)
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                return false;
            }
        }

        /// <summary>
        /// Creates a new period based on the LP that isn't within the retirement date. This method is execute
        /// only in the Post-payments.
        /// </summary>
        /// <param name="k"></param>
        /// <param name="lp"></param>
        /// <param name="loonPeriodes"></param>
        /// <param name="begindatumAfwLTV"></param>
        /// <param name="einddatumAfwLTV"></param>
        /// <returns></returns>
        private bool LoonPeriode_Update_CreatNew(KenmerkenAV k, LoonPeriode lp, LoonPeriodes loonPeriodes, DateTime begindatumAfwLTV, DateTime einddatumAfwLTV)
        {
            try
            {
                // The copy goes into the temporary loonPeriodes collection rather than into k, and
                // gets a TreeStructKey under k with the new begin and end dates.
                LoonPeriode newlp = loonPeriodes.Add(begindatumAfwLTV.ToString("ddMMyyyy"), einddatumAfwLTV.ToString("ddMMyyyy"));
                newlp.TreeStructKey = k.TreeStructKey + ";" + newlp.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + newlp.AfwijkendLoontijdvak.EinddatumAfwLTV;
                // Periode, the amounts, the PostPayment flag and the Premies collection are taken
                // over from the original loonperiode.
                newlp.AfwijkendLoontijdvak.Periode = lp.AfwijkendLoontijdvak.Periode;
                newlp.FBOLoonsom = lp.FBOLoonsom;
                newlp.AantalDagenWFSV = lp.AantalDagenWFSV;
                newlp.PensioengevendLoon = lp.PensioengevendLoon;
                newlp.UitbetaaldeUren = lp.UitbetaaldeUren;
                newlp.PostPayment = lp.PostPayment;
                newlp.Premies = lp.Premies;
                // Control totals are recomputed for the copy from the premiums it now holds.
                WerknemerControletotalen(newlp);

                // The original's key is queued for removal, and LoonPeriode_Update removes it
                // after its loop ends.
                k.Loonperiodes.Removals.Add(lp.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + lp.AfwijkendLoontijdvak.EinddatumAfwLTV);

                return true;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", DorroDex.Fill:LoonPeriode_Update_CreatNew\t");
                if (Log.StackTrace)
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                return false;
            }
        }

        #endregion

        #region "Premie, WerknemerControletotalen, WerkgeverControletotalen"

        /// <summary>
        /// Vul de premie met de gegevens
        /// </summary>
        /// <param name="lp"></param>
        /// <param name="loonNr"></param>
        /// <param name="periode"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private bool Premie(LoonPeriode lp, string loonNr, int periode)
        {
            try
            {
                // The four premium tables are read in this order, and each row for the LoonNr and
                // Periode either creates a premium or adds to one keyed by the code
                // Association.CodeDeelfonds returns for its CodeFonds.
                List<string> premtypes = new List<string>();
                premtypes.Add("Premie_OuderdomsPensioen1400");
                premtypes.Add("Premie_OuderdomsPensioen3100");
                premtypes.Add("Premie_OvergangsMaatregel");
                premtypes.Add("Premie_RAS");

                Premie prem = null;
                foreach (string ptstr in premtypes)
                {
                    foreach (DataRow rijprem in this.DeclarationData.Tables[ptstr].Select("LoonNr = " + loonNr + " AND Periode = " + periode))
                    {
                        // Rows whose amount text is exactly "0" are skipped unless the loonperiode
                        // is a post-payment, in which case every row is kept; the comparison is on
                        // text, so "0.00" is not skipped.
                        if (rijprem["Deelfondsbedrag"].ToString() != "0" || lp.PostPayment)
                        {
                            try
                            {
                                // A failure here is handled in the catch below as a premium
                                // already present for this code, whose amount is then summed.
                                prem = lp.Premies.Add(Association.CodeDeelfonds(rijprem["CodeFonds"].ToString()));

                                prem.TreeStructKey = lp.TreeStructKey + ";" + prem.CodeDeelfonds;
                                // CodeFonds and NaamDeelfonds are filled only when the code is
                                // found in CodeProperty.FondsenTabel.
                                if (CodeProperty.FondsenTabel.ContainsKey(prem.CodeDeelfonds, Melviria.EvriroXML.Enums.FondsenTabelVelden.CodeDeelfonds))
                                {
                                    prem.CodeFonds = CodeProperty.FondsenTabel[prem.CodeDeelfonds].ToFonds();
                                    prem.NaamDeelfonds = CodeProperty.FondsenTabel[prem.CodeDeelfonds].ToNaam();
                                }
                                prem.Deelfondsbedrag = rijprem["Deelfondsbedrag"].ToString();
                                // With DeelfondsBedragVorige at "0", Verschil equals the amount.
                                prem.DeelfondsBedragVorige = "0";
                                prem.Verschil = prem.Deelfondsbedrag;

                                if (lp.PostPayment)
                                    Log.PostPaymentKeys.Add(prem.TreeStructKey);

                                // NegativePremiumKeys holds a key only while its amount is below
                                // zero, and a later non-negative total removes it again.
                                if (Convert.ToDouble(prem.Deelfondsbedrag) < 0)
                                {
                                    if (!Log.NegativePremiumKeys.Contains(prem.TreeStructKey))
                                        Log.NegativePremiumKeys.Add(prem.TreeStructKey);
                                }
                                else
                                {
                                    if (Log.NegativePremiumKeys.Contains(prem.TreeStructKey))
                                        Log.NegativePremiumKeys.Remove(prem.TreeStructKey);
                                }
                            }
                            catch
                            {
                                prem = lp.Premies[Association.CodeDeelfonds(rijprem["CodeFonds"].ToString())];

                                // Amounts from several rows for the same code are summed, so 12.5
                                // and -20 give -7.5, after which the key is added to
                                // NegativePremiumKeys.
                                prem.Deelfondsbedrag = (Convert.ToDouble(prem.Deelfondsbedrag) + Convert.ToDouble(rijprem["Deelfondsbedrag"])).ToString();
                                prem.Verschil = prem.Deelfondsbedrag;

                                // Here the key is added only if absent, as it may already be in
                                // PostPaymentKeys from the first row for this code.
                                if (lp.PostPayment)
                                    if (!Log.PostPaymentKeys.Contains(prem.TreeStructKey))
                                        Log.PostPaymentKeys.Add(prem.TreeStructKey);

                                if (Convert.ToDouble(prem.Deelfondsbedrag) < 0)
                                {
                                    if (!Log.NegativePremiumKeys.Contains(prem.TreeStructKey))
                                        Log.NegativePremiumKeys.Add(prem.TreeStructKey);
                                }
                                else
                                {
                                    if (Log.NegativePremiumKeys.Contains(prem.TreeStructKey))
                                        Log.NegativePremiumKeys.Remove(prem.TreeStructKey);
                                }
                            }
                        }
                    }
                }

                // A post-payment loonperiode with no premium is recorded in PostPaymentKeys under
                // the loonperiode's own key.
                if (lp.Premies.Count == 0 && lp.PostPayment)
                    if (!Log.PostPaymentKeys.Contains(lp.TreeStructKey))
                        Log.PostPaymentKeys.Add(lp.TreeStructKey);

                return true;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", DorroDex.Fill:Premie\t");
                if (Log.StackTrace)
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                return false;
            }
        }

        /// <summary>
        /// Vul de werknemer controletotalen met de gegevens
        /// </summary>
        /// <param name="lp"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private bool WerknemerControletotalen(LoonPeriode lp)
        {
            try
            {
                // Filled from the premiums present at call time, so it must run after Premie;
                // AantalPremieRecords is the count as text, and the total comes from
                // Premies.TotalePremiesWN.
                lp.WerknemerControletotalen.AantalPremieRecords = lp.Premies.Count.ToString();
                lp.WerknemerControletotalen.TotalePremiesWN = lp.Premies.TotalePremiesWN();
                return true;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", DorroDex.Fill:WerknemerControletotalen\t");
                if (Log.StackTrace)
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                return false;
            }
        }

        /// <summary>
        /// Vul de werkgever controletotalen met de berekenningen
        /// </summary>
        /// <param name="w"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private bool WerkgeverControletotalen(Werkgever w)
        {
            try
            {
                // AantalPersonen is the number of persons in w.Personen as text, and the total
                // comes from Personen.TotaalPremiesWG.
                w.WerkgeverControletotalen.AantalPersonen = w.Personen.Count.ToString();
                w.WerkgeverControletotalen.TotalePremiesWG = w.Personen.TotaalPremiesWG();
                return true;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", DorroDex.Fill:WerkgeverControletotalen\t");
                if (Log.StackTrace)
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                return false;
            }
        }

        #endregion

        #region "Adressen"

        /// <summary>
        /// Vul het postadres met de gegevens
        /// </summary>
        /// <param name="pa"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private bool PostAdres(PostAdres pa, string tableName)
        {
            try
            {
                // Reads the first row of the table named by tableName, "Inzender" or "Werkgever",
                // so each address comes from the first row of its table.
                DataRow rp = this.DeclarationData.Tables[tableName].Rows[0];
                // Each field prefers its POST_ column and falls back to the plain column when that
                // is empty, field by field, so a postal street can be combined with a plain house
                // number.
                pa.Straatnaam = rp["POST_Straatnaam"].ToString() != "" ? rp["POST_Straatnaam"].ToString() : rp["Straatnaam"].ToString();
                pa.Huisnummer = rp["POST_Huisnummer"].ToString() != "" ? rp["POST_Huisnummer"].ToString() : rp["Huisnummer"].ToString();
                // Spaces are removed from the postcode, so "1234 AB" becomes "1234AB", and the
                // country is always NL.
                pa.Postcode = rp["POST_Postcode"].ToString() != "" ? rp["POST_Postcode"].ToString().Replace(" ", "") : rp["Postcode"].ToString().Replace(" ", "");
                pa.Woonplaatsnaam = rp["POST_Woonplaatsnaam"].ToString() != "" ? rp["POST_Woonplaatsnaam"].ToString() : rp["Woonplaatsnaam"].ToString();
                pa.ISOLandencode = "NL";
                return true;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", DorroDex.Fill:Postadres\t");
                if (Log.StackTrace)
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                return false;
            }
        }

        /// <summary>
        /// Vul het woonadres met de gegevens
        /// </summary>
        /// <param name="wa"></param>
        /// <param name="bsn"></param>
        /// <param name="loonNr"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private bool WoonAdres(WoonAdres wa, string bsn, string loonNr)
        {
            try
            {
                // The person row is looked up again by BSN, quoted as text, and LoonNr; only the
                // first match is used, and no match makes datarijen[0] throw, so the method
                // returns false.
                DataTable dataPers = this.DeclarationData.Tables["Persoon"];
                //zeer asociaal omdat bsn al in de primary key zit maar laten we de structuur van het bestand niet veranderen
                DataRow[] datarijen = dataPers.Select("BSN = '" + bsn + "' AND LoonNr = " + loonNr);
                wa.Straatnaam = datarijen[0]["Straatnaam"].ToString();
                wa.Huisnummer = datarijen[0]["Huisnummer"].ToString();
                wa.Huisnummertoevoeging = datarijen[0]["Huisnummertoevoeging"].ToString();
                wa.Postcode = datarijen[0]["Postcode"].ToString().Replace(" ", "");
                wa.Woonplaatsnaam = datarijen[0]["Woonplaatsnaam"].ToString();
                // Unlike PostAdres, the country code comes from the row's ISOLandcode column.
                wa.ISOLandencode = datarijen[0]["ISOLandcode"].ToString();
                return true;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", DorroDex.Fill:WoonAdres\t");
                if (Log.StackTrace)
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                return false;
            }
        }
        #endregion

    }
}

/*
 * Builds one SMPWIN declaration message from the tables of a DataSet: Inzender, Werkgever,
 * Persoon, Arbeidsverhouding, KenmerkenAV, LoonPeriode and Premie. Zendingen or Zending is the
 * entry point. Zending fills the header and then works down from Werkgever through Persoon,
 * ArbeidsVerhouding, KenmerkenAV and LoonPeriode to Premie, and the lower levels pick their rows
 * by LoonNr and then by IKV, Year and period. Each level adds entries to keyed collections whose
 * TreeStructKey is the parent's key plus ";" and its own key. Each method catches its own
 * exceptions, logs them to the static Log and returns false, and the results are ANDed upward
 * while sibling steps still run. Zending gives Log new key lists, which LoonPeriode and Premie
 * then fill.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Melviria.EvriroXML.SMPWIN
{
    /// <summary>
    /// Holds the inputs for one declaration. Only the constructor assigns them, and every fill
    /// method reads them.
    /// </summary>
    public class Fill
    {
        #region Member Properties

       

        /// <summary>
        /// Passed to Methods.DeterminePeriodeDates together with Year and a period number to get
        /// the start and end date of a pay period.
        /// </summary>
        private Enums.DeclarationTypes _DeclarationType;
        
        /// <summary>
        /// Source of every value in the message. Each fill method reads its own table by name from
        /// it.
        /// </summary>
        DataSet DeclarationData
        { get; set; }
        
        /// <summary>
        /// The declared period. It fills the Loontijdvak. LoonPeriode uses each row's own Periode
        /// instead.
        /// </summary>
        int Period
        { get; set; }
        
        /// <summary>
        /// Copied into Werkgeverreferentie.
        /// </summary>
        string Reference
        { get; set; }
        
        /// <summary>
        /// Selects the " Aanv." suffix on the Zendingsreferentie and is passed on to the Zending.
        /// </summary>
        bool Supplementary
        { get; set; }
        
        /// <summary>
        /// Becomes Applicatieversie.
        /// </summary>
        string Versie
        { get; set; }
        
        /// <summary>
        /// Used for the period dates and as the Jaar filter for LoonPeriode and Premie rows.
        /// </summary>
        int Year
        { get; set; }

        /// <summary>
        /// Read as ddMMyyyy text by KenmerkenAV. When it is null, employment start dates are never
        /// moved.
        /// </summary>
        string DatumUitgifteEvriroNr { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor met vereiste properties
        /// </summary>
        /// <param name="declarationData"></param>
        /// <param name="reference"></param>
        /// <param name="year"></param>
        /// <param name="period"></param>
        /// <param name="supplementary"></param>
        /// <param name="declarationType"></param>
        /// <param name="versie"></param>
        /// <param name="datumUitgifteEvriroNr"></param>
        public Fill(DataSet declarationData, string reference, int year, int period, bool supplementary, Enums.DeclarationTypes declarationType, string versie, string datumUitgifteEvriroNr)
        {
            // No argument is checked here. A null or incomplete DataSet shows up later as
            // exceptions, which each fill method catches, logs and turns into false.
            this.DeclarationData = declarationData;
            this.Reference = reference;
            this.Year = year;
            this.Period = period;
            this.Supplementary = supplementary;
            this._DeclarationType = declarationType;
            this.Versie = versie;
            this.DatumUitgifteEvriroNr = datumUitgifteEvriroNr;
        }

        #endregion

        /// <summary>
        /// Voegt een nieuwe zending toe en vult deze
        /// </summary>
        /// <param name="zendingen_ToSend"></param>
        /// <returns></returns>
        public bool Zendingen(Zendingen zendingen_ToSend)
        {
            // Any failure while creating the Zending is logged with this method's name and
            // reported as false. Failures inside Zending are handled there.
            try
            {
                // The new Zending is added under key -1, and BerichtId is set to the same -1.
                // Zending then uses that value as the root of every TreeStructKey path.
                Zending zending_ToSend = zendingen_ToSend.Add(-1);
                zending_ToSend.BerichtId = -1;
                return Zending(zending_ToSend);
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", SMPWIN.Fill:Zendingen\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
                return false;
            }
        }

        /// <summary>
        /// Bind een zending met declaratiegegevens
        /// </summary>
        /// <param name="zending_ToSend"></param>
        /// <returns></returns>
        public bool Zending(Zending zending_ToSend)
        {
            // The three flags are filled by separate statements, so a failing step does not stop
            // the later steps. The message is still filled as far as possible, and only the
            // returned AND reports the failure.
            bool goodApplicatie = false;
            bool goodInzender = false;
            bool goodWerkgever = false;

            // These lists live on the static Log and are replaced on every call. A later call
            // therefore discards the keys gathered for the previous message, so callers read them
            // before filling the next one.
            Log.NegativePremiumKeys = new List<string>();
            Log.PostPaymentKeys = new List<string>();
            Log.ToBeSplitPeriods = new List<string>();

            try
            {
                // Every child TreeStructKey starts from this value. Werkgever appends the
                // Aansluitingsnummer, Persoon the BSN, and so on down to the Premie.
                zending_ToSend.TreeStructKey = zending_ToSend.BerichtId.ToString();
                // Cleared first and set again after Werkgever has run, so that the count includes
                // the employer added there.
                zending_ToSend.AantalWerkgevers = "";
                zending_ToSend.VrijeTekst = "";
                zending_ToSend.Opdrachtgever = "17";
                zending_ToSend.SoortZending = "01";
                zending_ToSend.TypeZending = "P";
                // Today's date in ddMMyyyy form. For a supplementary declaration " Aanv." is
                // appended, so a supplementary message differs from a regular one sent on the same
                // day.
                zending_ToSend.Zendingsreferentie = (Supplementary ? DateTime.Today.ToString("ddMMyyyy") + " Aanv." : DateTime.Today.ToString("ddMMyyyy"));
                zending_ToSend.Supplementary = Supplementary;

                goodApplicatie = Applicatie(zending_ToSend.Applicatie);
                goodInzender = Inzender(zending_ToSend.Inzender);
                goodWerkgever = Werkgever(zending_ToSend);

                // If Werkgever failed before its Add, this count is "0".
                zending_ToSend.AantalWerkgevers = zending_ToSend.Werkgevers.Count.ToString();

                return (goodApplicatie && goodInzender && goodWerkgever);
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", SMPWIN.Fill:Zending\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
                return false;
            }
        }
        #region Fill SMPWIN class

        /// <summary>
        /// Algemene softwaregegevens invullen
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        private bool Applicatie(Applicatie a)
        {
            // Only fixed values and Versie are set, so this returns false only if setting a
            // property on the given Applicatie throws.
            try
            {
                
                a.Applicatieversie = Versie;
                a.Applicatienaam = "Cor Schoonmaak";
                a.Applicatieleverancier = "Melviria";
                return true;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", SMPWIN.Fill:Applicatie\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
                return false;
            }
        }

        /// <summary>
        /// Inzender invullen
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        private bool Inzender(Inzender i)
        {
            bool goodPostadres = false;
            try
            {
                // Only the first Inzender row is used. An empty table makes Rows[0] throw, which
                // is logged and returns false.
                DataRow row = DeclarationData.Tables["Inzender"].Rows[0];

                i.Naam = row["Naam"].ToString();

                // PostAdres reads the same first Inzender row again, by table name.
                goodPostadres = PostAdres(i.Postadres, "Inzender");

                // Only the e-mail address is trimmed. Naam and the connection number are taken as
                // they are.
                i.Email = row["Email"].ToString().Trim();

                i.Aansluitingsnummer = row["EvriroAansluitNummer"].ToString();

                // Only the address result is returned, because the other fields are plain copies.
                return goodPostadres;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", SMPWIN.Fill:Inzender\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
                return false;
            }
        }

        /// <summary>
        /// Werkgever invullen
        /// </summary>
        /// <param name="z"></param>
        /// <returns></returns>
        private bool Werkgever(Zending z)
        {
            // The four sub-results are ANDed at the end, so any one false makes the employer, and
            // so the Zending, invalid.
            bool goodPostadres = false;
            bool goodLoonTijdvak = false;
            bool goodPersoon = false;
            bool goodWerkgeverControletotalen = false;

            try
            {
                // Only one employer is read, from the first Werkgever row. Further rows are
                // ignored.
                DataRow row = DeclarationData.Tables["Werkgever"].Rows[0];

                // The employer collection is keyed by this connection number, and the same number
                // becomes the second segment of every TreeStructKey below this employer.
                Werkgever werkgever_ToSend = z.Werkgevers.Add(row["EvriroAansluitNummer"].ToString());
                werkgever_ToSend.TreeStructKey = z.TreeStructKey + ";" + werkgever_ToSend.Aansluitingsnummer;
                werkgever_ToSend.Naam = row["Naam"].ToString();

                goodPostadres = PostAdres(werkgever_ToSend.Postadres, "Werkgever");

                werkgever_ToSend.Loonheffingennummer = row["LoonheffingenNummer"].ToString().Trim();
                werkgever_ToSend.Valutaindicatie = "EUR";

                // Must run before Persoon, because ArbeidsVerhouding reads
                // Loontijdvak.BegindatumLTV from it to decide Retired.
                goodLoonTijdvak = LoonTijdvak(werkgever_ToSend.Loontijdvak);

                werkgever_ToSend.Werkgeverreferentie = Reference;
                goodPersoon = Persoon(werkgever_ToSend);

                // Runs last so that the person count and premium total cover every person that
                // Persoon added.
                goodWerkgeverControletotalen = WerkgeverControletotalen(werkgever_ToSend);

                return (goodPostadres && goodLoonTijdvak && goodPersoon && goodWerkgeverControletotalen);
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", SMPWIN.Fill:Werkgever\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
                return false;
            }
        }

        /// <summary>
        /// Loontijdvak invullen
        /// </summary>
        /// <param name="ltv"></param>
        /// <returns></returns>
        private bool LoonTijdvak(LoonTijdvak ltv)
        {
            // Sets the declared period's start and end dates, formatted as ddMMyyyy, and the
            // period number. It fails only if the date lookup or formatting throws.
            bool result = false;

            try
            {
                ltv.BegindatumLTV = Methods.DeterminePeriodeDates(_DeclarationType, Enums.DateType.StartDate, Year, Period).ToString("ddMMyyyy");
                ltv.EinddatumLTV = Methods.DeterminePeriodeDates(_DeclarationType, Enums.DateType.EndDate, Year, Period).ToString("ddMMyyyy");
                ltv.Periode = Period.ToString();

                result = true;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", SMPWIN.Fill:LoonTijdvak\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Persoon invullen
        /// </summary>
        /// <param name="w"></param>
        /// <returns></returns>
        private bool Persoon(Werkgever w)
        {
            // result starts true and is only lowered, so an empty Persoon table gives true. A
            // failing person does not stop the loop over the remaining persons.
            bool goodArbeidsVerhouding = false;
            bool goodWoonAdres = false;
            bool result = true;

            try
            {
                #region Leeg indien geen persoon tabel aanwezig

                // With no Persoon table the employer has no persons and the control totals count
                // zero persons.
                if (!this.DeclarationData.Tables.Contains("Persoon")) return true;

                #endregion

                
                foreach (DataRow row in DeclarationData.Tables["Persoon"].Rows)
                {
                    #region Postadressen moeten worden uitgefilterd

                    // The check finds "postbus" anywhere in Straatnaam, in any case. Such a person
                    // is only reported in Log.Messages and skipped, and result is not lowered.
                    if (row["Straatnaam"].ToString().IndexOf("postbus", StringComparison.OrdinalIgnoreCase) > -1)
// ReSharper disable once LocalizableElement
                        Log.Messages.Add("De persoon(BSN: " + row["BSN"].ToString() + " LoonNr: " + row["LoonNrExtern"].ToString() + ")\r\nheeft als adres een postbus (" + row["Straatnaam"].ToString() + ") \r\nDeze persoon kan niet worden verwerkt gezien Evriro dit niet toestaat.");

                    #endregion
                    else
                    {
                        // Stays null when Personen.Add throws. The catch below uses that to tell a
                        // duplicate BSN from a later failure.
                        Melviria.EvriroXML.Persoon p_ToSend = null;

                        #region Dubbele BSN invoegen kan niet

                        // Personen is keyed by BSN, so Add throws on a second row with the same
                        // BSN. An exception after the Add is logged and makes the declaration
                        // invalid.
                        try
                        {
                            p_ToSend = w.Personen.Add(row["BSN"].ToString());
                            p_ToSend.TreeStructKey = w.TreeStructKey + ";" + p_ToSend.BSN;
                            p_ToSend.LoonNr = row["LoonNr"].ToString();
                            // Also used in the duplicate-BSN message below to name both employees.
                            p_ToSend.LoonNrExtern = row["LoonNrExtern"].ToString(); // NIET VERWERKEN IN DECLARATIE
                            // An empty birth date gives an empty string, which LoonPeriode cannot
                            // parse later.
                            p_ToSend.Geboortedatum = (row["Geboortedatum"].ToString() != "") ? Convert.ToDateTime(row["Geboortedatum"]).ToString("ddMMyyyy") : "";
                            p_ToSend.BurgerlijkeStaat = Association.BurgerlijkeStaat(row["BurgerlijkeStaat"].ToString());
                            p_ToSend.Geslacht = row["Geslacht"].ToString();
// ReSharper disable once IdentifierTypo
                            p_ToSend.Naam = row["Naam"].ToString();
                            p_ToSend.Voorletters = row["Voorletters"].ToString();
                            p_ToSend.Voorvoegsels = row["Voorvoegsels"].ToString();
                            p_ToSend.PartnerGeslachtsnaam = row["PartnerGeslachtsnaam"].ToString();

                            // WoonAdres finds the Persoon row again by BSN and LoonNr, so both
                            // must match this row.
                            goodWoonAdres = WoonAdres(p_ToSend.WoonAdres, p_ToSend.BSN, p_ToSend.LoonNr);
                            // Passes the employer's Loontijdvak so that ArbeidsVerhouding can
                            // compare the period start with the end of employment.
                            goodArbeidsVerhouding = ArbeidsVerhouding(p_ToSend, w.Loontijdvak);
                        }
                        catch (Exception e)
                        {
                            // Add succeeded and a later step threw. continue skips the
                            // accumulation below, and result stays false.
                            if (p_ToSend != null)
                            {
                                Log.Exceptions.Add(e.Message + ", " + e.Source + ", SMPWIN.Fill:Persoon(BSN:" + row["BSN"].ToString() + ")\t");
                                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
                                result = false;
                                continue;
                            }
                            // The indexer returns the person added first under this BSN. That one
                            // stays in the message, and the current row is dropped.
                            Log.Messages.Add("[Poortcontrole:2099], er zijn meerdere personen met het BSN-nummer:" + row["BSN"].ToString() + "\r\nDe medewerker met LoonNr:" + w.Personen[row["BSN"].ToString()].LoonNrExtern + " is verwerkt\r\nDe medwerker met LoonNr:" + row["LoonNrExtern"].ToString() + " is niet verwerkt");
                            // A duplicate BSN is reported but does not make the declaration
                            // invalid.
                            goodWoonAdres = true;
                            goodArbeidsVerhouding = true;
                        }
                        #endregion
                        // ANDs in both sub-results for this person.
                        result = (result && goodWoonAdres && goodArbeidsVerhouding);
                    }
                }


                return result;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", SMPWIN.Fill:Persoon\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
                return false;
            }
        }

        /// <summary>
        /// ArbeidsVerhouding invullen
        /// </summary>
        /// <param name="p"></param>
        /// <param name="ltv"></param>
        /// <returns></returns>
        private bool ArbeidsVerhouding(Persoon p, LoonTijdvak ltv)
        {
            // Both keys are declared outside the try so that the catch can still see which start
            // date was being processed.
            bool goodKenmerkenAV = false;
            bool result = true;
            string key="";
            string keyCorrect="";

            try
            {
                // Every employment row for this person's LoonNr is processed. No rows means no
                // employments and a result of true.
                foreach (DataRow row in DeclarationData.Tables["Arbeidsverhouding"].Select("LoonNr = " + p.LoonNr))
                {
                    // keyCorrect, in ddMMyyyy form, is the collection key and the date format used
                    // in the message. key, in dd-MM-yyyy form, is used only in the duplicate
                    // message in the catch.
                    keyCorrect = Convert.ToDateTime(row["DatumInDienst"]).ToString("ddMMyyyy");
                    key = Convert.ToDateTime(row["DatumInDienst"]).ToString("dd-MM-yyyy");

                    // The employments are keyed by start date, so two rows with the same
                    // DatumInDienst make Add throw and end up in the catch.
                    ArbeidsVerhouding a_ToSend = p.ArbeidsVerhoudingen.Add(keyCorrect);
                    a_ToSend.TreeStructKey = p.TreeStructKey + ";" + a_ToSend.DatumInDienst;
                    a_ToSend.DatumUitDienst = ((row["DatumUitDienst"].ToString() != "") ? Convert.ToDateTime(row["DatumUitDienst"]).ToString("ddMMyyyy") : "");
                    // Retired is set again for each employment row, so the last row processed
                    // decides its value.
                    p.Retired = Methods.Retired(ltv.BegindatumLTV, a_ToSend.DatumUitDienst);

                    // The row's IKV is passed as text and used unquoted in the KenmerkenAV and
                    // LoonPeriode filters.
                    goodKenmerkenAV = KenmerkenAV(a_ToSend, p.LoonNr, row["IKV"].ToString(), p.Geboortedatum, p);

                    result = (result && goodKenmerkenAV);
                }

                return result;
            }
            catch (Exception e)
            {
                // Building the message can itself throw. The inner catch then logs both the
                // original and the new exception.
                try
                {
                    // If keyCorrect is already in the collection, the failure is reported as
                    // several IKVs with the same start date. Otherwise the raw exception is
                    // logged.
                    if (p.ArbeidsVerhoudingen.ContainsKey(keyCorrect))
                    {
// ReSharper disable once LocalizableElement
                        Log.Exceptions.Add("Voor de persoon(BSN:" + p.BSN + " LoonNr:" + p.LoonNr + ") zijn er meerdere IKV aanwezig met de begin datum:" + key);
                    }
                    else
                    {
                        Log.Exceptions.Add(e.Message + ", " + e.Source + ", SMPWIN.Fill:ArbeidsVerhouding(BSN:" + p.BSN + " LoonNr:" + p.LoonNr + ")\t");
                        if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
                    }
                }
                catch(Exception f)
                {
                    Log.Exceptions.Add(e.Message + ", " + e.Source + ", SMPWIN.Fill:ArbeidsVerhouding(BSN:" + p.BSN + " LoonNr:" + p.LoonNr + ")\t");
                    if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
                    Log.Exceptions.Add(f.Message + ", " + f.Source + ", SMPWIN.Fill:ArbeidsVerhouding(BSN:" + p.BSN + " LoonNr:" + p.LoonNr + ")\t");
                    if (Log.StackTrace) Log.Exceptions.Add(f.StackTrace + "\t");
                }
                // Every exception, duplicate or not, makes this person's employments invalid.
                return false;
            }
        }

        /// <summary>
        /// Kenmerken av invullen
        /// </summary>
        /// <param name="a"></param>
        /// <param name="loonNr"></param>
        /// <param name="ikv"></param>
        /// <param name="geboorteDatum"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        private bool KenmerkenAV(ArbeidsVerhouding a, string loonNr, string ikv, string geboorteDatum, Persoon p)
        {
            // Fills the characteristics of one employment from the KenmerkenAV rows that match its
            // LoonNr, IKV and dates, and may move the employment to the issue date of the
            // connection number.
            bool goodLoonPeriode = false;
            bool result = true;
            try
            {
                // The filter is built up step by step: LoonNr and IKV always, and then start and
                // end dates when the employment has them.
                string avWHEREStatement = "LoonNr = " + loonNr;
                avWHEREStatement += " AND IKV = " + ikv;

                if (a.DatumInDienst != "")
                {
                    // DatumInDienst is ddMMyyyy text, taken apart by position: day at 0, month at
                    // 2, year at 4.
                    Int32 DiDDay = Convert.ToInt32(a.DatumInDienst.Substring(0, 2));
                    Int32 DiDMonth = Convert.ToInt32(a.DatumInDienst.Substring(2, 2));
                    Int32 DiDYear = Convert.ToInt32(a.DatumInDienst.Substring(4, 4));
                    DateTime dtDiD = new DateTime(DiDYear, DiDMonth, DiDDay);

                    // Quoting the rendered DateTime restricts the rows to those whose
                    // DatumInDienst equals this employment's start date.
                    avWHEREStatement += " AND DatumInDienst = '" + dtDiD.ToString() + "'";
                }

                if (a.DatumUitDienst != "")
                {
                    Int32 DuDDay = Convert.ToInt32(a.DatumUitDienst.Substring(0, 2));
                    Int32 DuDMonth = Convert.ToInt32(a.DatumUitDienst.Substring(2, 2));
                    Int32 DuDYear = Convert.ToInt32(a.DatumUitDienst.Substring(4, 4));
                    DateTime dtDuD = new DateTime(DuDYear, DuDMonth, DuDDay);

                    // Restricts the rows in the same way to the employment's end date when there
                    // is one.
                    avWHEREStatement += " AND DatumUitDienst = '" + dtDuD.ToString() + "'";
                }
                

                foreach (DataRow row in DeclarationData.Tables["KenmerkenAV"].Select(avWHEREStatement))
                {
                    #region Verschoven arbeidsverhouding

                    // The row's start date. It is compared with the issue date below to decide
                    // whether the employment has to be moved.
                    DateTime CorrectIkvDateTime = Convert.ToDateTime(row["DatumInDienst"]);
                    bool ikvCorrect = false;

                    // Left at the default value when DatumUitgifteEvriroNr is null. The comparison
                    // is then skipped, and ikvCorrect stays false.
                    DateTime ikvCorrectionDate = new DateTime();
                    if (DatumUitgifteEvriroNr != null)
                    {
                        // DatumUitgifteEvriroNr is read as ddMMyyyy in the same way as the
                        // employment dates.
                        ikvCorrectionDate = new DateTime(Convert.ToInt32(DatumUitgifteEvriroNr.Substring(4, 4)), Convert.ToInt32(DatumUitgifteEvriroNr.Substring(2, 2)), Convert.ToInt32(DatumUitgifteEvriroNr.Substring(0, 2)));

                        // Only an employment that starts before the issue date is considered for
                        // moving.
                        if (CorrectIkvDateTime < ikvCorrectionDate)
                        {
                            // It is moved when it has no end date or ends after the issue date.
                            // For example, with issue date 01032015 an employment with no end date
                            // moves to 01032015, while one ending 31122014 falls wholly before it.
                            if (a.DatumUitDienst == "" || (a.DatumUitDienst != "" && new DateTime(Convert.ToInt32(a.DatumUitDienst.Substring(4, 4)), Convert.ToInt32(a.DatumUitDienst.Substring(2, 2)), Convert.ToInt32(a.DatumUitDienst.Substring(0, 2))) > ikvCorrectionDate))
                            {
                                ikvCorrect = true;
                            }
                            else
                            {
                                // An employment that lies wholly before the issue date is reported
                                // and the row skipped. result is not lowered.
                                Log.Messages.Add("De persoon met loonnummer " + loonNr + " heeft een arbeidsverhouding van \r\n" + a.DatumInDienst.Substring(0, 2) + "/" + a.DatumInDienst.Substring(2, 2) + "/" + a.DatumInDienst.Substring(4, 4) + " t/m " + new DateTime(Convert.ToInt32(a.DatumUitDienst.Substring(4, 4)), Convert.ToInt32(a.DatumUitDienst.Substring(2, 2)), Convert.ToInt32(a.DatumUitDienst.Substring(0, 2))).ToString("dd/MM/yyyy") + " die voor de uitgiftedatum van uw Evriro-ledennummer (" + ikvCorrectionDate.ToString("dd/MM/yyyy") + ") ligt. Deze arbeidsverhouding kan niet aangeleverd worden.");
                                continue;
                            }
                        }
                    }

                    KenmerkenAV k_ToSend;
                    if (ikvCorrect)
                    {
                        // TreeStructKey segments are BerichtId, Aansluitingsnummer, BSN and the
                        // start date, so index 3 is the start date that ArbeidsVerhouding
                        // appended.
                        string[] chopIKV = a.TreeStructKey.Split(';');
                        // Replace swaps that date text for the issue date to form the new path.
                        string correctTreeStructKey = a.TreeStructKey.Replace(chopIKV[3], ikvCorrectionDate.ToString("ddMMyyyy"));
                        // The entry under the old start date is removed and a new one is added
                        // under the issue date. The existing KenmerkenAVen, DatumUitDienst and
                        // Changed are carried over.
                        p.ArbeidsVerhoudingen.Remove(chopIKV[3]);
                        ArbeidsVerhouding cor = p.ArbeidsVerhoudingen.Add(ikvCorrectionDate.ToString("ddMMyyyy"));
                        cor.KenmerkenAVen = a.KenmerkenAVen;
                        cor.DatumUitDienst = a.DatumUitDienst;
                        cor.Changed = a.Changed;
                        // From here on a is the new entry, so later rows in this loop and
                        // LoonPeriode work on the moved employment.
                        a = cor;

                        #endregion


                        // A moved employment gets its characteristics under the issue date instead
                        // of the row's own start date.
                        k_ToSend = a.KenmerkenAVen.Add(ikvCorrectionDate.ToString("ddMMyyyy"));

                        // Must be set before k_ToSend.TreeStructKey is built below, or the
                        // characteristics would carry the old start date in their path.
                        a.TreeStructKey = correctTreeStructKey;

                    }
                    else
                    {
                        // The characteristics are keyed by the row's start date in ddMMyyyy form.
                        // LoonPeriode parses that key back as DatumIngang.
                        k_ToSend = a.KenmerkenAVen.Add(Convert.ToDateTime(row["DatumInDienst"]).ToString("ddMMyyyy"));
                    }

                    k_ToSend.TreeStructKey = a.TreeStructKey + ";" + k_ToSend.DatumIngang;
                    k_ToSend.CAOCode = row["CAOCode"].ToString();
                    k_ToSend.Beroep = row["Beroep"].ToString();
                    k_ToSend.CodeAardArbeidsverhouding = row["CodeAardArbeidsverhouding"].ToString();
                    // Upper-cased so that the code is sent in capitals whatever case the row
                    // holds.
                    k_ToSend.CodeInvloedVerzekeringsplicht = row["CodeInvloedVerzekeringsplicht"].ToString().ToUpper();
                    k_ToSend.ContractUrenPerWeek = Methods.ToUUMM(row["ContractUrenPerWeek"].ToString());




                    // After a move, a.DatumUitDienst is the value copied onto the new entry.
                    goodLoonPeriode = LoonPeriode(k_ToSend, loonNr, ikv, a.DatumUitDienst, geboorteDatum);

                    result = (result && goodLoonPeriode);
                }

                return result;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", SMPWIN.Fill:KenmerkenAV\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
                return false;
            }
        }

        /// <summary>
        /// LoonPeriode invullen
        /// </summary>
        /// <param name="k"></param>
        /// <param name="loonNr"></param>
        /// <param name="ikv"></param>
        /// <param name="datumUitDienst"></param>
        /// <param name="geboorteDatum"></param>
        /// <returns></returns>
        private bool LoonPeriode(KenmerkenAV k, string loonNr, string ikv, string datumUitDienst, string geboorteDatum)
        {
            // Turns each LoonPeriode row for this LoonNr, IKV and Year into a pay period clipped
            // to the employment, then adds its premiums and control totals.
            bool d_Postpayment = false;
            bool goodPremie = false;
            bool goodControltotalen = false;
            bool result = true;

            try
            {
                string lpWHEREStatement = "LoonNr = " + loonNr;
                lpWHEREStatement += " AND IKV = " + ikv;
                // Year is inserted as a number, so only that year's periods of this IKV are read.
                lpWHEREStatement += " AND Jaar = " + Year;

                foreach (DataRow row in DeclarationData.Tables["LoonPeriode"].Select(lpWHEREStatement))
                {
                    #region Declare variables

                    int currentPeriode = 0;
                    LoonPeriode currentLP = null;

                    #endregion

                    #region Datum polishing

                    // Each row's own period number gives the period dates, and it is also used as
                    // the Premie filter.
                    currentPeriode = Convert.ToInt32(row["Periode"]);
                    DateTime d_Begin = Methods.DeterminePeriodeDates(_DeclarationType, Enums.DateType.StartDate, Year, currentPeriode);
                    DateTime d_Eind = Methods.DeterminePeriodeDates(_DeclarationType, Enums.DateType.EndDate, Year, currentPeriode);

                    // DatumIngang is ddMMyyyy text, parsed by position into a date.
                    DateTime k_DatumIngang = new DateTime(Convert.ToInt32(k.DatumIngang.Substring(4, 4)), Convert.ToInt32(k.DatumIngang.Substring(2, 2)), Convert.ToInt32(k.DatumIngang.Substring(0, 2)));

                    // A period that ends before the characteristics take effect is skipped
                    // entirely.
                    if (k_DatumIngang > d_Eind) continue;

                    DateTime uitDienst;
                    // Without an end of employment, the period end is used as the limit, so the
                    // clipping below does not shorten the period.
                    if (datumUitDienst != "")
                    {
                        uitDienst = new DateTime(Convert.ToInt32(datumUitDienst.Substring(4, 4)), Convert.ToInt32(datumUitDienst.Substring(2, 2)), Convert.ToInt32(datumUitDienst.Substring(0, 2)));
                    }
                    else
                    {
                        uitDienst = d_Eind;
                    }

                    // A period that starts after the end of employment is marked as post payment
                    // and keeps its full dates.
                    if (d_Begin > uitDienst)
                    {
                        d_Postpayment = true;
                    }
                    else
                    {
                        // Otherwise the period is clipped to the employment. For example, a period
                        // from day 1 to 31, with a start on day 10 and an end on day 20, becomes
                        // day 10 to 20.
                        if (d_Begin < k_DatumIngang)
                        {
                            d_Begin = k_DatumIngang;

                            // Unreachable in practice, because the k_DatumIngang > d_Eind check above has
                            // already skipped any period whose end is before k_DatumIngang.
                            if (d_Eind < k_DatumIngang)
                            {
                                Log.Messages.Add("Voor de persoon(LoonNr: " + loonNr + ")\r\nis een loonperiode aanwezig (periode " + currentPeriode + ") die buiten zijn of haar dienstverband ligt.\r\nU dient dit eerst te herstellen voor u verder kunt gaan met de aangifte.");
                                Log.InvalidPayPeriod = true;
                                continue;
                            }
                        }
                        if (d_Eind > uitDienst)
                        {
                            d_Eind = uitDienst;
                        }
                    }

                    #endregion

                    try
                    {
                        // Pay periods are keyed by begin and end date. A second row with the same
                        // clipped range makes Add throw, and the catch below merges it.
                        currentLP = k.Loonperiodes.Add(d_Begin.ToString("ddMMyyyy"), d_Eind.ToString("ddMMyyyy"));
                        // The period part of the path is begin|end, the same form as the indexer
                        // key used in the merge.
                        currentLP.TreeStructKey = k.TreeStructKey + ";" + currentLP.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + currentLP.AfwijkendLoontijdvak.EinddatumAfwLTV;

                        #region Check split period

                        // Only periods within the employment are checked against the pension date.
                        // Both partial and without-pension results queue the key for splitting,
                        // and each key is queued once.
                        if (!d_Postpayment)
                        {
                            if (loonNr == "8030096") Console.WriteLine("");
                            // geboorteDatum must be a ddMMyyyy string. If it is empty, Substring
                            // throws, and the exception is logged and false is returned.
                            Enums.PayperiodType PP = Methods.CheckPeriodWithinPension(new DateTime(Convert.ToInt32(geboorteDatum.Substring(4, 4)), Convert.ToInt32(geboorteDatum.Substring(2, 2)), Convert.ToInt32(geboorteDatum.Substring(0, 2))), d_Begin, d_Eind, Year);

                            if (PP == Enums.PayperiodType.PartlyWithpension)
                            {
                                if (!Log.ToBeSplitPeriods.Contains(currentLP.TreeStructKey)) Log.ToBeSplitPeriods.Add(currentLP.TreeStructKey);
                            }
                            else if (PP == Enums.PayperiodType.Withoutpension)
                            {
                                if (!Log.ToBeSplitPeriods.Contains(currentLP.TreeStructKey)) Log.ToBeSplitPeriods.Add(currentLP.TreeStructKey);
                            }
                        }
                        #endregion

                        currentLP.AfwijkendLoontijdvak.Periode = currentPeriode.ToString();
                        currentLP.FBOLoonsom = row["FBOLoonsom"].ToString();
                        currentLP.AantalDagenWFSV = row["AantalDagenWFSV"].ToString();
                        currentLP.PensioengevendLoon = row["PensioengevendLoon"].ToString();
                        currentLP.UitbetaaldeUren = row["UitbetaaldeUren"].ToString();
                        currentLP.SoortRegel = Association.SoortRegel(row["SoortRegel"].ToString());
                        currentLP.PostPayment = d_Postpayment;
                        // Premie is given the row's period number, not the clipped dates, so it
                        // finds the premiums booked on that period.
                        goodPremie = Premie(currentLP, loonNr, currentPeriode, ikv);
                        // Runs after Premie so that the count and totals include the premiums just
                        // added.
                        goodControltotalen = WerknemerControletotalen(currentLP);
                    }

                    #region Dubbele loonperiode samenvoegen

                    catch
                    {
                        // A non-null currentLP means Add succeeded and a later step failed. The
                        // rethrow reaches the outer catch, which logs it and returns false.
                        if (currentLP != null)
                            throw;

                        // Add failed, so the existing period with the same begin|end key is
                        // fetched and this row is merged into it.
                        currentLP = k.Loonperiodes[d_Begin.ToString("ddMMyyyy") + "|" + d_Eind.ToString("ddMMyyyy")];

                        // Amounts are summed as doubles, so 1000 and 250 become "1250". An empty
                        // value in the row leaves the stored amount unchanged. The merged row's
                        // premiums are not read.
                        currentLP.FBOLoonsom = row["FBOLoonsom"].ToString() == "" ? currentLP.FBOLoonsom : (Convert.ToDouble(currentLP.FBOLoonsom) + Convert.ToDouble(row["FBOLoonsom"])).ToString();
                        currentLP.PensioengevendLoon = row["PensioengevendLoon"].ToString() == "" ? currentLP.PensioengevendLoon : (Convert.ToDouble(currentLP.PensioengevendLoon) + Convert.ToDouble(row["PensioengevendLoon"])).ToString();
                        currentLP.PostPayment = d_Postpayment;
                        goodPremie = true;
                        goodControltotalen = true;

                    }
                    #endregion

                    // A failing row lowers result but does not stop the remaining rows.
                    result = (result && goodPremie && goodControltotalen);
                }

                return result;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", SMPWIN.Fill:LoonPeriode\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
                return false;
            }
        }

        /// <summary>
        /// Premie invullen
        /// </summary>
        /// <param name="lp"></param>
        /// <param name="loonNr"></param>
        /// <param name="afwPeriode"></param>
        /// <param name="ikv"></param>
        /// <returns></returns>
        private bool Premie(LoonPeriode lp, string loonNr, int afwPeriode, string ikv)
        {
            // Adds the premium rows for one pay period, grouped by deelfonds code. Amounts with
            // the same code are summed, and a key list of negative totals is kept up to date.
            bool result = false;

            try
            {
                // Filters by LoonNr, Year, the pay period's number and the IKV, which this table
                // stores in MinVanWKNINKVERH.
                foreach (DataRow row in DeclarationData.Tables["Premie"].Select("LoonNr = " + loonNr + " AND Jaar = " + Year + " AND Periode = " + afwPeriode + " AND MinVanWKNINKVERH = " + ikv))
                {
                    // The amount is compared as text, so only a literal "0" is skipped. For a post
                    // payment period even zero rows are kept.
                    if (row["Deelfondsbedrag"].ToString() != "0" || lp.PostPayment)
                    {
                        #region Dubbele Code deelfonds mogelijk

                        try
                        {
                            // Premiums are keyed by the mapped deelfonds code, so a second row
                            // with the same code makes Add throw and is merged in the catch.
                            Melviria.EvriroXML.Premie p_ToSend = lp.Premies.Add(Association.CodeDeelfonds(row["CodeFonds"].ToString()));
                            p_ToSend.TreeStructKey = lp.TreeStructKey + ";" + p_ToSend.CodeDeelfonds;

                            // Fund code and name are filled only when the code is in the fund
                            // table. Otherwise they stay unset.
                            if (CodeProperty.FondsenTabel.ContainsKey(p_ToSend.CodeDeelfonds, Enums.FondsenTabelVelden.CodeDeelfonds))
                            {
                                p_ToSend.CodeFonds = CodeProperty.FondsenTabel[p_ToSend.CodeDeelfonds].ToFonds();
                                p_ToSend.NaamDeelfonds = CodeProperty.FondsenTabel[p_ToSend.CodeDeelfonds].ToNaam();
                            }

                            p_ToSend.Deelfondsbedrag = row["Deelfondsbedrag"].ToString();

                            // With no previous amount recorded, Verschil equals the new amount.
                            p_ToSend.DeelfondsBedragVorige = "0";
                            p_ToSend.Verschil = p_ToSend.Deelfondsbedrag;
                            if (lp.PostPayment) Log.PostPaymentKeys.Add(p_ToSend.TreeStructKey);

                            // A negative amount puts the key in NegativePremiumKeys, and a
                            // non-negative one takes it out, so the list follows the current
                            // total.
                            if (Convert.ToDouble(p_ToSend.Deelfondsbedrag) < 0)
                            {
                                if (!Log.NegativePremiumKeys.Contains(p_ToSend.TreeStructKey)) Log.NegativePremiumKeys.Add(p_ToSend.TreeStructKey);
                            }
                            else if (Log.NegativePremiumKeys.Contains(p_ToSend.TreeStructKey))
                            {
                                Log.NegativePremiumKeys.Remove(p_ToSend.TreeStructKey);
                            }
                        }
                        catch
                        {

                            // The existing premium for this code is fetched and the row's amount
                            // is added to it. For example, -50 followed by 80 gives 30, and the
                            // key leaves the negative list.
                            Melviria.EvriroXML.Premie p = lp.Premies[Association.CodeDeelfonds(row["CodeFonds"].ToString())];

                            p.Deelfondsbedrag = row["Deelfondsbedrag"].ToString() == "" ? p.Deelfondsbedrag : (Convert.ToDouble(p.Deelfondsbedrag) + Convert.ToDouble(row["Deelfondsbedrag"].ToString())).ToString();
                            p.Verschil = p.Deelfondsbedrag;

                            if (Convert.ToDouble(p.Deelfondsbedrag) < 0)
                            {
                                if (!Log.NegativePremiumKeys.Contains(p.TreeStructKey)) Log.NegativePremiumKeys.Add(p.TreeStructKey);
                            }
                            else if (Log.NegativePremiumKeys.Contains(p.TreeStructKey))
                            {
                                Log.NegativePremiumKeys.Remove(p.TreeStructKey);
                            }
                        }
                        #endregion
                    }
                }

                // Reached even when no rows match, so a pay period without premiums is valid.
                result = true;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", SMPWIN.Fill:Premie\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
                result = false;
            }

            return result;
        }

        /// <summary>
        /// WerknemerControletotalen invullen
        /// </summary>
        /// <param name="lp"></param>
        /// <returns></returns>
        private bool WerknemerControletotalen(LoonPeriode lp)
        {
            bool result = false;

            try
            {
                // Count and total come from the premiums already added to this pay period.
                lp.WerknemerControletotalen.AantalPremieRecords = lp.Premies.Count.ToString();
                lp.WerknemerControletotalen.TotalePremiesWN = lp.Premies.TotalePremiesWN();

                result = true;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", SMPWIN.Fill:WerknemerControletotalen\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
                result = false;
            }

            return result;
        }

        /// <summary>
        /// WerkgeverControletotalen invullen
        /// </summary>
        /// <param name="w"></param>
        /// <returns></returns>
        private bool WerkgeverControletotalen(Werkgever w)
        {
            bool result = false;

            try
            {
                // Taken after every person has been filled, so the person count and the employer
                // premium total cover the whole message.
                w.WerkgeverControletotalen.AantalPersonen = w.Personen.Count.ToString();
                w.WerkgeverControletotalen.TotalePremiesWG = w.Personen.TotaalPremiesWG();

                result = true;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", SMPWIN.Fill:WerkgeverControletotalen\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Postadres invullen
        /// </summary>
        /// <param name="pa"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        private bool PostAdres(PostAdres pa, string tableName)
        {
            try
            {
                // Reads the first row of the named table, which is the same row that Inzender or
                // Werkgever used.
                DataRow row = DeclarationData.Tables[tableName].Rows[0];

                // Takes the text before the last space, so "Lange Straat 5" gives "Lange Straat".
                // Text without a space makes Substring throw, which is logged and returns false.
                pa.Straatnaam = row["Straatnaam"].ToString().Substring(0, row["Straatnaam"].ToString().LastIndexOf(' '));
                // The house number is the text after the last space, for example "12" from
                // "Industrieweg 12".
                pa.Huisnummer = row["Huisnummer"].ToString().Substring(row["Huisnummer"].ToString().LastIndexOf(' ') + 1);
                // Spaces are removed, so "1234 AB" becomes "1234AB".
                pa.Postcode = row["Postcode"].ToString().Replace(" ", "");
                pa.Woonplaatsnaam = row["Woonplaatsnaam"].ToString();
                // The postal address is always sent with country code NL, whatever the row holds.
                pa.ISOLandencode = "NL";

                return true;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", SMPWIN.Fill:Postadres\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
                return false;
            }
        }

        /// <summary>
        /// Woonadres invullen
        /// </summary>
        /// <param name="wa"></param>
        /// <param name="bsn"></param>
        /// <param name="loonNr"></param>
        /// <returns></returns>
        private bool WoonAdres(WoonAdres wa, string bsn, string loonNr)
        {
            try
            {
                DataTable personen = DeclarationData.Tables["Persoon"];
                // BSN is quoted and LoonNr is not. The first matching row is used, and no match
                // makes rows[0] throw, which is logged and returns false.
                DataRow[] rows = personen.Select("BSN = '" + bsn + "' AND LoonNr = " + loonNr);

                wa.Straatnaam = rows[0]["Straatnaam"].ToString();
                wa.Huisnummer = rows[0]["Huisnummer"].ToString();
                wa.Huisnummertoevoeging = rows[0]["Huisnummertoevoeging"].ToString();
                wa.Postcode = rows[0]["Postcode"].ToString().Replace(" ", "");
                wa.Woonplaatsnaam = rows[0]["Woonplaatsnaam"].ToString();
                // Unlike PostAdres, the home address takes its country code from the row's
                // ISOLandcode column.
                wa.ISOLandencode = rows[0]["ISOLandcode"].ToString();

                return true;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", SMPWIN.Fill:WoonAdres\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
                return false;
            }
        }

        #endregion
    }
}

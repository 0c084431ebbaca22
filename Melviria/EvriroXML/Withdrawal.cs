/*
 * Builds a withdrawal declaration by merging data that was sent before into the declaration about
 * to be sent. It walks the hierarchy Zending → Werkgever → Persoon → ArbeidsVerhouding →
 * KenmerkenAV → LoonPeriode → Premie. At each level, entries that exist on the sent side but are
 * missing on the to-send side are added by key, and then the next level is processed against the
 * matching to-send entry. Hours and amounts on the sent records are set to zero, premiums carry
 * the negated previous amount as their difference, and control totals are recomputed per wage
 * period and per employer. Conflicts are reported in Log.Messages, and the clashing to-send data
 * is replaced or removed. Each method catches its own exceptions, logs them to Log.Exceptions and
 * returns false; results are combined upward, so any false makes Zendingen return false.
 */
#pragma warning disable 1591

namespace Melviria.EvriroXML
{
    using System;
    
    /// <summary>
    /// Holds only the declaration type and year, which LoonPeriodes needs to compute a regular
    /// period end date. All merging works in place on the caller's collections, so the to-send
    /// objects passed in are changed.
    /// </summary>
    public class Withdrawal
    {
        /// <summary>
        /// Passed to Methods.DeterminePeriodeDates together with Year; nothing else in the class
        /// reads either value.
        /// </summary>
        private Enums.DeclarationTypes DeclarationType { get; set; }
        private int Year { get; set; }
        public Withdrawal(Enums.DeclarationTypes declarationType, int year)
        {
            DeclarationType = declarationType;
            Year = year;
        }
        /// <summary>
        /// Entry point. It returns true right away when there is nothing to send, and also when
        /// zendingen_Sended is empty, because the loop then never runs.
        /// </summary>
        public bool Zendingen(Zendingen zendingen_ToSend, Zendingen zendingen_Sended)
        {
            bool bool_ = false;
            bool return_value = true;
            try
            {
                if (zendingen_ToSend.Count == 0)
                {
                    return true;
                }
                // All sent consignments are merged into this single to-send entry, the one stored
                // under the indexer value -1.
                Zending z_ToSend = zendingen_ToSend[-1];
                foreach (Zending z_Sended in zendingen_Sended.Values)
                {
                    bool_ = Werkgevers(z_ToSend, z_Sended);
                    // Once return_value is false it stays false, but the loop goes on so every
                    // sent consignment is still merged.
                    return_value = (return_value == false) ? false : bool_;
                }
                return return_value;
            }
            catch (Exception Exception)
            {
                Log.Exceptions.Add(Exception.Message + ", " + Exception.Source + ", Audit.Withdrawal:Zendingen" + "\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Exception.StackTrace + "\t"); }
                return false;
            }
        }
        /// <summary>
        /// For each employer in the sent consignment, it makes sure the to-send consignment has
        /// that employer, then merges its persons and recomputes the employer control totals.
        /// </summary>
        public bool Werkgevers(Zending z_ToSend, Zending z_Sended)
        {
            Validate Validate;
            bool bool_ = false;
            bool werkgeverControletotalen = false;
            bool return_value = true;
            try
            {
                //voor elke werkgever die verbroken moet worden
                foreach (Werkgever w_Sended in z_Sended.Werkgevers.Values)
                {
                    //als de werkgever niet bestaat dan toevoegen
                    if (z_ToSend.Werkgevers.ContainsKey(w_Sended.Aansluitingsnummer) == false)
                    {
                        // The sent employer's number is missing, but the consignment already holds
                        // another employer. The code treats this as a changed employer, so only
                        // the old affiliation number is withdrawn in this declaration.
                        if (z_ToSend.Werkgevers.Count > 0)
                        {
                            Validate = new Validate();
                            string[] aansluitnummers = new string[z_ToSend.Werkgevers.Count];
                            z_ToSend.Werkgevers.Keys.CopyTo(aansluitnummers, 0);
                            // The "first" employer is the first key copied out of the Werkgevers
                            // key collection. Its name and number are read from that entry.
                            string Naam = z_ToSend.Werkgevers[aansluitnummers[aansluitnummers.GetLowerBound(0)]].Naam;
                            string Aansluitingsnummer = z_ToSend.Werkgevers[aansluitnummers[aansluitnummers.GetLowerBound(0)]].Aansluitingsnummer;
                            // The name is truncated the same way it was for sending, so the
                            // comparison below is against the stored, shortened form of the sent
                            // name.
                            Naam = Validate.Truncate(Naam, "Werkgever.Naam", false);
                            // If the names differ, the message reports a changed employer name or
                            // a wrong database. If they match, it reports a changed affiliation
                            // number. Either way Log.ResumeUnLockedByCode is set.
                            if (Naam != w_Sended.Naam)
                            {
                                Log.Messages.Add("In de database met de gegevens voor Evriro aangifte zitten gegevens voor de \r\n\r\nwerkgever " + w_Sended.Naam + "\r\n\r\nIn de aangifte die nu gedaan wordt zitten gegevens voor de \r\n\r\nwerkgever " + Naam + "\r\n\r\nDit kan als u de naam van de werkgever hebt verander, mocht dit niet het geval zijn dan de verkeerde Evriro database gebruikt voor deze medewerker \r\nAls u verder gaat worden al gegevens van de vorig werkgever in de aangifte ingetrokken U zult nadat deze aangifte goed bevonden is door Evriro een aanvullende aangifte moeten doen voor de werkgever " + Naam);
                                Log.ResumeUnLockedByCode = true;
                            }
                            else
                            {
                                Log.Messages.Add("Voor Werkgever " + Naam + " is een ander aansluitnummer " + Aansluitingsnummer + " gevonden dan de gene " + w_Sended.Aansluitingsnummer + " waarmee eerder aangiftes gedaan zijn. De aan gegeven gegevens op aansluitnummer " + w_Sended.Aansluitingsnummer + " zullen in deze aangifte ingetrokken worden \r\nNadat deze aangifte goed bevonden is door Evriro zult u een aanvullende aangifte moeten doen om er voor te zorgen dat gegevens worden aangegeven op aansluitnummer " + Aansluitingsnummer + " Hierbij worden alle gegevens automatisch aangeleverd dus ook voor de voorgaande periodes.");
                                Log.ResumeUnLockedByCode = true;
                            }
                            // The wage period dates and period of the current employer are copied
                            // onto the sent employer. This must happen before the collection is
                            // replaced on the next line, because afterwards that employer is no
                            // longer reachable.
                            w_Sended.Loontijdvak.BegindatumLTV = z_ToSend.Werkgevers[Aansluitingsnummer].Loontijdvak.BegindatumLTV;
                            w_Sended.Loontijdvak.EinddatumLTV = z_ToSend.Werkgevers[Aansluitingsnummer].Loontijdvak.EinddatumLTV;
                            w_Sended.Loontijdvak.Periode = z_ToSend.Werkgevers[Aansluitingsnummer].Loontijdvak.Periode;
                            // Drops every current employer, so the consignment holds only the
                            // withdrawn one. Inzender is switched to its affiliation number to
                            // match.
                            z_ToSend.Werkgevers = new Werkgevers();
                            z_ToSend.Inzender.Aansluitingsnummer = w_Sended.Aansluitingsnummer;
                        }
                        // The sent Werkgever object itself is inserted. From here on, the to-send
                        // and sent sides of this employer are the same instance.
                        z_ToSend.Werkgevers.Add(w_Sended.Aansluitingsnummer, w_Sended);
                    }
                    //de werkgever is bekend dus verder met de annuleren
                    bool_ = Personen(z_ToSend.Werkgevers[w_Sended.Aansluitingsnummer], w_Sended);
                    // The totals are recomputed after Personen has run, so they count the persons
                    // that were just merged in.
                    werkgeverControletotalen = WerkgeverControletotalen(z_ToSend.Werkgevers[w_Sended.Aansluitingsnummer]);
                    // Persons failing or earlier failures force false; otherwise the result of the
                    // control-total step decides.
                    return_value = (return_value == false || bool_ == false) ? false : werkgeverControletotalen;
                }
                return return_value;
            }
            catch (Exception Exception)
            {
                Log.Exceptions.Add(Exception.Message + ", " + Exception.Source + ", Audit.Withdrawal:Werkgevers" + "\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Exception.StackTrace + "\t"); }
                return false;
            }
        }
        /// <summary>
        /// Merges persons keyed by BSN. A person already present on the to-send side is kept as is,
        /// and its employment relations are merged into it.
        /// </summary>
        public bool Personen(Werkgever w_ToSend, Werkgever w_Sended)
        {
            bool bool_ = false;
            bool return_value = true;
            try
            {
                //voor elke persoon van de werkgever die verbroken moet worden
                foreach (Persoon p in w_Sended.Personen.Values)
                {
                    //als de persoon nog niet in de lijst met te verbreken personen zit dan toevoegen
                    if (w_ToSend.Personen.ContainsKey(p.BSN) == false)
                    {
                        w_ToSend.Personen.Add(p.BSN, p);
                    }
                    // The lookup uses the to-send entry. For a newly added person this is the sent
                    // object p itself.
                    bool_ = ArbeidsVerhoudingen(w_ToSend.Personen[p.BSN], p);
                    return_value = (return_value == false) ? false : bool_;
                }
                return return_value;
            }
            catch (Exception Exception)
            {
                Log.Exceptions.Add(Exception.Message + ", " + Exception.Source + ", Audit.Withdrawal:Personen" + "\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Exception.StackTrace + "\t"); }
                return false;
            }
        }
        /// <summary>
        /// Merges employment relations keyed by DatumInDienst, the start-of-employment value.
        /// </summary>
        private bool ArbeidsVerhoudingen(Persoon p_ToSend, Persoon p_Sended)
        {
            bool bool_ = false;
            bool return_value = true;
            try
            {
                //voor elk arbeidsverhouding van de persoon die verbroken moet worden
                foreach (ArbeidsVerhouding av in p_Sended.ArbeidsVerhoudingen.Values)
                {
                    if (p_ToSend.ArbeidsVerhoudingen.ContainsKey(av.DatumInDienst) == false)
                    {
                        // A different start date while relations already exist is treated as a
                        // changed start date. The existing to-send relations are thrown away, so
                        // this declaration carries only the withdrawal, and a warning is logged.
                        if (p_ToSend.ArbeidsVerhoudingen.Count > 0)
                        {
                            Log.Messages.Add("Voor de persoon(BSN:" + p_ToSend.BSN + " LoonNr:" + p_ToSend.LoonNr + " is een nieuwe arbeidsverhouding gevonden met hierbij een intrekking van de bestaande arbeidsverhouding (dit treedt o.a. op bij het aanpassen van de indienstdatum). Dit kan niet tegelijk door Evriro verwerkt worden. In deze aangifte wordt alleen de intrekking verwerkt, u zult nadat deze aangifte goed bevonden is door Evriro een aanvullende aangifte moeten doen voor deze periode. Mocht u dit vergeten dan wordt dit automatisch verwerkt in de aangifte van de volgende periode.\r\n");
                            p_ToSend.ArbeidsVerhoudingen = new ArbeidsVerhoudingen();
                        }
                        p_ToSend.ArbeidsVerhoudingen.Add(av.DatumInDienst, av);
                    }
                    // BSN and LoonNr are passed down only so that messages at deeper levels can
                    // name the person.
                    bool_ = KenmerkenAVen(p_ToSend.ArbeidsVerhoudingen[av.DatumInDienst], av, p_ToSend.BSN, p_ToSend.LoonNr);
                    return_value = (return_value == false) ? false : bool_;
                }
                return return_value;
            }
            catch (Exception Exception)
            {
                Log.Exceptions.Add(Exception.Message + ", " + Exception.Source + ", Audit.Withdrawal:ArbeidsVerhoudingen" + "\t");
                if (Log.StackTrace == true) { Log.Exceptions.Add(Exception.StackTrace + "\t"); }
                return false;
            }
        }
        /// <summary>
        /// Merges characteristic records keyed by DatumIngang and zeroes the contract hours on each
        /// sent record.
        /// </summary>
        private bool KenmerkenAVen(ArbeidsVerhouding a_ToSend, ArbeidsVerhouding a_Sended, string BSN, string LoonNr)
        {
            bool bool_ = false;
            bool return_value = true;
            try
            {
                // The zeroing below writes to the sent record kav. It only reaches the to-send
                // side when kav was just added, or was already the same object there.
                foreach (KenmerkenAV kav in a_Sended.KenmerkenAVen.Values)
                {
                    if (a_ToSend.KenmerkenAVen.ContainsKey(kav.DatumIngang) == false)
                    {
                        a_ToSend.KenmerkenAVen.Add(kav.DatumIngang, kav);
                    }
                    //maak alle contract uren 0 in een verbreekaangifte
                    kav.ContractUrenPerWeek = 0.ToString("00.00").Replace(",", "");
                    // Both out-of-service dates are passed on. LoonPeriodes needs them to detect
                    // periods that collide with a changed or removed out-of-service date.
                    bool_ = LoonPeriodes(a_ToSend.KenmerkenAVen[kav.DatumIngang], kav, BSN, LoonNr, a_ToSend.DatumUitDienst, a_Sended.DatumUitDienst);
                    return_value = (return_value == false) ? false : bool_;
                }
                return return_value;
            }
            catch (Exception Exception)
            {
                Log.Exceptions.Add(Exception.Message + ", " + Exception.Source + ", Audit.Withdrawal:KenmerkenAVen" + "\t");
                if (Log.StackTrace == true) { Log.Exceptions.Add(Exception.StackTrace + "\t"); }
                return false;
            }
        }
        /// <summary>
        /// Merges wage periods keyed by "begin|end" of the deviating pay period, zeroes the sent
        /// amounts, and then merges premiums and employee control totals.
        /// </summary>
        private bool LoonPeriodes(KenmerkenAV k_ToSend, KenmerkenAV k_Sended, string BSN, string LoonNr, string DatumUitDienst_ToSend, string DatumUitDienst_Sended)
        {
            bool bool_ = false;
            bool prm = false;
            bool return_value = true;
            string datumEndPeriode;
            DateTime dateUitDienst;
            DateTime dateLoonPeriode;
            try
            {
                foreach (LoonPeriode lp in k_Sended.Loonperiodes.Values)
                {
                    // A missing key means the to-send side has no period with exactly these begin
                    // and end dates. Only then are the out-of-service conflict checks done.
                    if (k_ToSend.Loonperiodes.ContainsKey(lp.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + lp.AfwijkendLoontijdvak.EinddatumAfwLTV) == false)
                    {
                        if (DatumUitDienst_Sended != "")
                        {
                            // The sent data had an out-of-service date, so its period may end
                            // early. The regular end date of the same period number is computed in
                            // ddMMyyyy form to look for a full-length booking for that period.
                            datumEndPeriode = Methods.DeterminePeriodeDates(DeclarationType, Enums.DateType.EndDate, Year, Convert.ToInt32(lp.AfwijkendLoontijdvak.Periode)).ToString("ddMMyyyy");
                            if (k_ToSend.Loonperiodes.ContainsKey(lp.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + datumEndPeriode) == true)
                            {
                                Log.Messages.Add("Voor de persoon(BSN:" + BSN + " LoonNr:" + LoonNr + ") is er een intrekking en opboeking voor periode " + lp.AfwijkendLoontijdvak.Periode + " (dit treedt o.a. op bij het verwijderen van een uitdienst datum). Het is niet mogelijk om dit te gelijk af te handelen,  daarom zal in deze aangifte alleen de intrekking verwerkt worden, u zult nadat deze aangifte goed bevonden is door Evriro een aanvullende aangifte moeten doen voor deze periode. Mocht u dit vergeten dan wordt dit automatisch verwerkt in de aangifte van de volgende periode.\r\n U ZULT VOOR DAT U DE AANGIFTE VERSTUURD CONTACT MOETEN OP NEMEN MET EVRIRO OM BIJ DEZE PERSOON DE UITDIENST DATUM TE LATEN AANPASSEN!!! \r\n (doet u dit niet dan zal een afkeur bericht ontvangen met een 1008 fout code.)\r\n");
                                // A full-length booking for that period exists beside the
                                // shortened sent one. It is removed, so only the withdrawal goes
                                // out in this declaration, and a warning is logged.
                                k_ToSend.Loonperiodes.Remove(lp.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + datumEndPeriode);
                            }
                            else if (DatumUitDienst_ToSend != "" && k_ToSend.Loonperiodes.ContainsKey(lp.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + DatumUitDienst_ToSend) == true)
                            {
                                Log.Messages.Add("Voor de persoon(BSN:" + BSN + " LoonNr:" + LoonNr + ") is er een intrekking en opboeking voor periode " + lp.AfwijkendLoontijdvak.Periode + " (dit treedt o.a. op bij het aanpast van een uitdienst datum). Het is niet mogelijk om dit te gelijk af te handelen,  daarom zal in deze aangifte alleen de intrekking verwerkt worden, u zult nadat deze aangifte goed bevonden is door Evriro een aanvullende aangifte moeten doen voor deze periode. Mocht u dit vergeten dan wordt dit automatisch verwerkt in de aangifte van de volgende periode.\r\n U ZULT VOOR DAT U DE AANGIFTE VERSTUURD CONTACT MOETEN OP NEMEN MET EVRIRO OM BIJ DEZE PERSOON DE UITDIENST DATUM TE LATEN AANPASSEN!!! \r\n (doet u dit niet dan zal een afkeur bericht ontvangen met een 1008 fout code.)\r\n");
                                // Same idea when both sides have an out-of-service date. The
                                // to-send period ending on the new out-of-service date is removed
                                // in favour of the withdrawal.
                                k_ToSend.Loonperiodes.Remove(lp.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + DatumUitDienst_ToSend);
                            }
                        }
                        else if (DatumUitDienst_ToSend != "")
                        {
                            // Dates are ddMMyyyy strings: characters 0-1 are the day, 2-3 the
                            // month and 4-7 the year. A string shorter than eight characters
                            // throws, and the catch then returns false.
                            dateUitDienst = new DateTime(Convert.ToInt32(DatumUitDienst_ToSend.Substring(4, 4)), Convert.ToInt32(DatumUitDienst_ToSend.Substring(2, 2)), Convert.ToInt32(DatumUitDienst_ToSend.Substring(0, 2)));
                            dateLoonPeriode = new DateTime(Convert.ToInt32(lp.AfwijkendLoontijdvak.BegindatumAfwLTV.Substring(4, 4)), Convert.ToInt32(lp.AfwijkendLoontijdvak.BegindatumAfwLTV.Substring(2, 2)), Convert.ToInt32(lp.AfwijkendLoontijdvak.BegindatumAfwLTV.Substring(0, 2)));
                            // Only the case where the sent data had no out-of-service date but the
                            // to-send data now has one reaches this check. A period that starts
                            // after that date cannot be withdrawn here.
                            if (dateLoonPeriode > dateUitDienst)
                            {
                                Log.Exceptions.Add("Voor de persoon(BSN:" + BSN + " LoonNr:" + LoonNr + ") is er een vervangende intrekking die na zijn uitdienst datum ligt (dit treedt o.a. op als een uitdienst datum achteraf wordt ingevuld)\r\n 1) maak aangifte waarbij via 'Selectie Medewerkers' optie de persoon wordt uitgevinkt.\r\n 2) verstuur de aangifte en lees het antwoord bericht van Evriro in.\r\n 3) maak aanvullende aangifte of aangifte van de volgende periode (als het al zo ver is)  via 'Alle Medewerkers' optie.\r\n Hiermee worden de premies op 0 gezet.");
                                // Returns at once, so the remaining wage periods of this
                                // characteristic record are not merged. The problem is logged as
                                // an exception, not as a message.
                                return false;
                            }
                        }
                        // Adding under the same key that ContainsKey reported missing means this
                        // Add cannot hit a duplicate key.
                        k_ToSend.Loonperiodes.Add(lp.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + lp.AfwijkendLoontijdvak.EinddatumAfwLTV, lp);
                        k_ToSend.Loonperiodes[lp.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + lp.AfwijkendLoontijdvak.EinddatumAfwLTV].AfwijkendLoontijdvak.Periode = lp.AfwijkendLoontijdvak.Periode;
                    }
                    //maak alle bedragen 0 in een verbreekaangifte
                    lp.FBOLoonsom = "0";
                    lp.AantalDagenWFSV = "0";
                    lp.PensioengevendLoon = "0";
                    lp.UitbetaaldeUren = "0,00";
                    // Premiums and control totals work on the to-send entry under the original
                    // key. The removals above used other keys, so this entry is still present.
                    bool_ = Premies(k_ToSend.Loonperiodes[lp.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + lp.AfwijkendLoontijdvak.EinddatumAfwLTV], lp);
                    prm = WerknemerControletotalen(k_ToSend.Loonperiodes[lp.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + lp.AfwijkendLoontijdvak.EinddatumAfwLTV]);
                    // Same rule as in Werkgevers: a failure in Premies or any earlier iteration
                    // wins, otherwise the control-total result is used.
                    return_value = (return_value == false || bool_ == false) ? false : prm;
                }
                return return_value;
            }
            catch (Exception Exception)
            {
                Log.Exceptions.Add(Exception.Message + ", " + Exception.Source + ", Audit.Withdrawal:Loonperiodes" + "\t");
                if (Log.StackTrace == true) { Log.Exceptions.Add(Exception.StackTrace + "\t"); }
                return false;
            }
        }
        /// <summary>
        /// Turns each sent premium into a withdrawal line keyed by CodeDeelfonds. The old amount is
        /// kept as the previous value, its negation becomes the difference, and the current amount
        /// is set to zero.
        /// </summary>
        private bool Premies(LoonPeriode lp_ToSend, LoonPeriode lp_Sended)
        {
            try
            {
                foreach (Premie prm in lp_Sended.Premies.Values)
                {
                    if (lp_ToSend.Premies.ContainsKey(prm.CodeDeelfonds) == false)
                    {
                        lp_ToSend.Premies.Add(prm.CodeDeelfonds, prm);
                    }
                    // Order matters: when the to-send entry is prm itself, Deelfondsbedrag is
                    // cleared two lines down. Reading it first keeps the real previous amount for
                    // both this line and the next.
                    lp_ToSend.Premies[prm.CodeDeelfonds].DeelfondsBedragVorige = prm.Deelfondsbedrag;
                    // The conversion uses the current culture. For example, "125" becomes -125.0
                    // and is stored as "-125". A non-numeric amount throws, and the catch returns
                    // false.
                    lp_ToSend.Premies[prm.CodeDeelfonds].Verschil = (Convert.ToDouble(prm.Deelfondsbedrag) * -1d).ToString();
                    lp_ToSend.Premies[prm.CodeDeelfonds].Deelfondsbedrag = "0";
                }
                return true;
            }
            catch (Exception Exception)
            {
                Log.Exceptions.Add(Exception.Message + ", " + Exception.Source + ", Audit.Withdrawal:Premies" + "\t");
                if (Log.StackTrace == true) { Log.Exceptions.Add(Exception.StackTrace + "\t"); }
                return false;
            }

        }
        /// <summary>
        /// Stores the premium count as text and the employee total from TotalePremiesWN. It runs
        /// after Premies, so newly added withdrawal premiums are counted.
        /// </summary>
        private bool WerknemerControletotalen(LoonPeriode lp_ToSend)
        {
            try
            {
                lp_ToSend.WerknemerControletotalen.AantalPremieRecords = lp_ToSend.Premies.Count.ToString();
                lp_ToSend.WerknemerControletotalen.TotalePremiesWN = lp_ToSend.Premies.TotalePremiesWN();
                return true;
            }
            catch (Exception Exception)
            {
                Log.Exceptions.Add(Exception.Message + ", " + Exception.Source + ", Audit.Withdrawal:WerknemerControletotalen" + "\t");
                if (Log.StackTrace == true) { Log.Exceptions.Add(Exception.StackTrace + "\t"); }
                return false;
            }
        }
        /// <summary>
        /// Stores the person count as text and the employer premium total from TotaalPremiesWG.
        /// Werkgevers calls it after Personen, once per sent employer.
        /// </summary>
        private bool WerkgeverControletotalen(Werkgever w_ToSend)
        {
            try
            {
                w_ToSend.WerkgeverControletotalen.AantalPersonen = w_ToSend.Personen.Count.ToString();
                w_ToSend.WerkgeverControletotalen.TotalePremiesWG = w_ToSend.Personen.TotaalPremiesWG();
                return true;
            }
            catch (Exception Exception)
            {
                Log.Exceptions.Add(Exception.Message + ", " + Exception.Source + ", Audit.Withdrawal:WerkgeverControletotalen" + "\t");
                if (Log.StackTrace == true) { Log.Exceptions.Add(Exception.StackTrace + "\t"); }
                return false;
            }
        }
    }
}

/*
 * Compares a batch of records prepared for sending with the batch already sent, and prunes what
 * has not changed. It walks employers, persons, employments, employment characteristics, pay
 * periods and premiums, in that nesting. At each level, items are matched by key and compared
 * field by field. A fully matching item is queued in the to-send collection's Removals list and
 * dropped from the sent collection; queued keys are removed after the loop and the list is reset.
 * Results combine upward with AND, control totals are recomputed along the way, and errors are
 * logged to Log.Exceptions and reported as false instead of thrown.
 */
namespace Melviria.EvriroXML
{
    using System;
    using System.Collections.Generic;
    using Melviria;

    public class ToSend 
    {
        #region Properties
        /// <summary>
        /// Compared as a string with a pay period's Periode in Premies; a premium missing from the
        /// sent batch in another period gets its previous amount set to "0".
        /// </summary>
        private int SelectedPeriod {get; set; }
        /// <summary>
        /// Together with Year, used only in LoonPeriodes to compute a pay period's standard end
        /// date when the employee has left.
        /// </summary>
        private Enums.DeclarationTypes DeclarationType { get; set; }
        private int Year { get; set; }
        #endregion

        #region Constructors
        public ToSend(int selectedPeriod, Enums.DeclarationTypes declarationType, int year)
        {
            SelectedPeriod = selectedPeriod;
            DeclarationType = declarationType;
            Year = year;
        }
        #endregion

        public bool Zendingen(Zendingen zendingen_ToSend, Zendingen zendingen_Sended)
        {
            bool okZE = false;

            try
            {
                // Only the Zending each batch returns for index -1 is compared.
                Zending zending_ToSend = zendingen_ToSend[-1];
                Zending zending_Sended = zendingen_Sended[-1];

                okZE = Werkgevers(zending_ToSend, zending_Sended);

                // Applies whatever keys are queued in the batch's Removals list, then resets the
                // list so a later run does not remove them again.
                foreach (int ze in zendingen_ToSend.Removals)
                {
                    zendingen_ToSend.Remove(ze);
                }

                zendingen_ToSend.Removals = new List<int>();

                // The result depends only on whether Log.Exceptions is empty, not on okZE. Entries
                // logged before this call also make it false.
                return Log.Exceptions.Count == 0;
            }
            catch (Exception error)
            {
                // Every method here logs the message, source and a tag naming the method, adds the
                // stack trace when Log.StackTrace is set, and returns false instead of rethrowing.
                Log.Exceptions.Add(error.Message + ", " + error.Source + ", Audit.ToSend:Zendingen\t");
                if (Log.StackTrace) { Log.Exceptions.Add(error.StackTrace + "\t"); }
                return false;
            }
        }

        private bool Werkgevers(Zending zending_ToSend, Zending zending_Sended)
        {
            bool okWG = false;
            bool okWGs = true;

            try
            {
                foreach (Werkgever wg in zending_ToSend.Werkgevers.Values)
                {
                    // Employers are matched by Aansluitingsnummer. One missing from the sent batch
                    // counts as changed, and its persons are not compared.
                    if (!zending_Sended.Werkgevers.ContainsKey(wg.Aansluitingsnummer))
                        okWG = false;
                    else
                        okWG = Personen(wg, zending_Sended.Werkgevers[wg.Aansluitingsnummer]);

                    okWGs = okWGs && okWG;

                    // Runs for every employer, matched or not, after Personen has applied its
                    // removals, so the person count reflects the pruned list.
                    WerkgeverControletotalen(wg);
                }

                // Removal is deferred until after the loop so the collection is not changed while
                // its Values are being enumerated.
                foreach (string wg in zending_ToSend.Werkgevers.Removals)
                {
                    zending_ToSend.Werkgevers.Remove(wg);
                }

                zending_ToSend.Werkgevers.Removals = new List<string>();

                return okWGs;
            }
            catch (Exception error)
            {
                Log.Exceptions.Add(error.Message + ", " + error.Source + ", Audit.ToSend:Werkgevers\t");
                if (Log.StackTrace) { Log.Exceptions.Add(error.StackTrace + "\t"); }
                return false;
            }
        }

        private bool Personen(Werkgever w_ToSend, Werkgever w_Sended)
        {
            bool okP = false;
            bool okPs = true;

            try
            {
                foreach (Persoon p in w_ToSend.Personen.Values)
                {
                    // Persons are matched by BSN; a person absent from the sent employer makes the
                    // result false.
                    if (!w_Sended.Personen.ContainsKey(p.BSN))
                        okP = false;
                    else
                        okP = ArbeidsVerhoudingen(p, w_Sended.Personen[p.BSN]);

                    okPs = okPs && okP;
                }

                foreach (string p in w_ToSend.Personen.Removals)
                {
                    w_ToSend.Personen.Remove(p);
                }

                w_ToSend.Personen.Removals = new List<string>();

                return okPs;
            }
            catch (Exception error)
            {
                Log.Exceptions.Add(error.Message + ", " + error.Source + ", Audit.ToSend:Personen\t");
                if (Log.StackTrace) { Log.Exceptions.Add(error.StackTrace + "\t"); }
                return false;
            }

        }

        private bool ArbeidsVerhoudingen(Persoon p_ToSend, Persoon p_Sended)
        {
            bool okAv = false;
            bool okAvs = true;

            try
            {
                // Employments are matched by DatumInDienst. A match counts as unchanged only if
                // DatumUitDienst is equal and KenmerkenAVen reports all characteristics unchanged.
                foreach (ArbeidsVerhouding av in p_ToSend.ArbeidsVerhoudingen.Values)
                {
                    if (!p_Sended.ArbeidsVerhoudingen.ContainsKey(av.DatumInDienst))
                        okAv = false;
                    else
                    {
                        ArbeidsVerhouding av2 = p_Sended.ArbeidsVerhoudingen[av.DatumInDienst];

                        okAv = true;
                        okAv = okAv && av.DatumUitDienst == av2.DatumUitDienst;

                        // Must be set before KenmerkenAVen runs, because that method keeps
                        // matching characteristics of a changed employment rather than queueing
                        // them for removal.
                        av.Changed = !okAv;

                        // Called even when the end date differs, so unchanged sent characteristics
                        // are still pruned from av2.
                        bool okKAvs = KenmerkenAVen(av, av2);
                        okAv = okAv ? okKAvs : false;

                        if (okAv)
                        {
                            p_ToSend.ArbeidsVerhoudingen.Removals.Add(av.DatumInDienst);
                            p_Sended.ArbeidsVerhoudingen.Remove(av.DatumInDienst);
                        }
                        else if (av2.KenmerkenAVen.Count == 0)
                        {
                            // Reached when something differs. The sent employment is dropped only
                            // if pruning has left it with no characteristics.
                            p_Sended.ArbeidsVerhoudingen.Remove(av.DatumInDienst);
                        }
                    }

                    okAvs = okAvs && okAv;
                }

                foreach (string av in p_ToSend.ArbeidsVerhoudingen.Removals)
                {
                    p_ToSend.ArbeidsVerhoudingen.Remove(av);
                }

                p_ToSend.ArbeidsVerhoudingen.Removals = new List<string>();

                return okAvs;
            }
            catch (Exception error)
            {
                Log.Exceptions.Add(error.Message + ", " + error.Source + ", Audit.ToSend:ArbeidsVerhoudingen\t");
                if (Log.StackTrace) { Log.Exceptions.Add(error.StackTrace + "\t"); }
                return false;
            }
        }

        private bool KenmerkenAVen(ArbeidsVerhouding a_ToSend, ArbeidsVerhouding a_Sended)
        {
            bool okKAv = false;
            bool okKAvs = true;

            try
            {
                // Characteristics are matched by DatumIngang and compared on CAO code, profession,
                // nature of employment, insurance code and contract hours, then on their pay
                // periods.
                foreach (KenmerkenAV kAv in a_ToSend.KenmerkenAVen.Values)
                {
                    if (!a_Sended.KenmerkenAVen.ContainsKey(kAv.DatumIngang))
                        okKAv = false;
                    else
                    {
                        KenmerkenAV kAv2 = a_Sended.KenmerkenAVen[kAv.DatumIngang];

                        okKAv = true;
                        okKAv = okKAv && kAv.CAOCode == kAv2.CAOCode;
                        okKAv = okKAv && kAv.Beroep == kAv2.Beroep;
                        okKAv = okKAv && kAv.CodeAardArbeidsverhouding == kAv2.CodeAardArbeidsverhouding;
                        okKAv = okKAv && kAv.CodeInvloedVerzekeringsplicht == kAv2.CodeInvloedVerzekeringsplicht;
                        okKAv = okKAv && kAv.ContractUrenPerWeek == kAv2.ContractUrenPerWeek;

                        // Passes the to-send employment's end date, which lets LoonPeriodes retry
                        // the lookup with a computed period end.
                        bool okLps = LoonPeriodes(kAv, kAv2, a_ToSend.DatumUitDienst);
                        okKAv = okKAv ? okLps : false;

                        if (okKAv)
                        {
                            // A matched characteristic is removed from the to-send side only when
                            // its employment is unchanged. It is always removed from the sent
                            // side.
                            if (!a_ToSend.Changed)
                                a_ToSend.KenmerkenAVen.Removals.Add(kAv.DatumIngang);
                            a_Sended.KenmerkenAVen.Remove(kAv.DatumIngang);
                        }
                        else if (kAv2.Loonperiodes.Count == 0)
                        {
                            // A differing sent characteristic is dropped once LoonPeriodes has
                            // pruned all its pay periods.
                            a_Sended.KenmerkenAVen.Remove(kAv.DatumIngang);
                        }
                    }

                    okKAvs = okKAvs && okKAv;
                }

                foreach (string kav in a_ToSend.KenmerkenAVen.Removals)
                {
                    a_ToSend.KenmerkenAVen.Remove(kav);
                }

                a_ToSend.KenmerkenAVen.Removals = new List<string>();

                return okKAvs;
            }
            catch (Exception error)
            {
                Log.Exceptions.Add(error.Message + ", " + error.Source + ", Audit.ToSend:KenmerkenAVen\t");
                if (Log.StackTrace) { Log.Exceptions.Add(error.StackTrace + "\t"); }
                return false;
            }

        }

        private bool LoonPeriodes(KenmerkenAV k_ToSend, KenmerkenAV k_Sended, string DatumUitDienst)
        {
            bool okLp = false;
            bool okLps = true;
            LoonPeriodes loonPeriodes = new LoonPeriodes();
            Validate validate = new Validate();
            string eind = "";

            try
            {
                foreach (LoonPeriode lp in k_ToSend.Loonperiodes.Values)
                {
                    // Pay periods are keyed as begin and end joined by "|". With begin B and end
                    // E, the first lookup is "B|E".
                    eind = lp.AfwijkendLoontijdvak.EinddatumAfwLTV;
                    // Pay periods are keyed as "begin|end". The variable eind holds the end part
                    // of whichever key matched, and the lookups below must reuse it.
                    bool sended = k_Sended.Loonperiodes.ContainsKey(lp.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + eind);
                    // If that key is absent and the employee has left (DatumUitDienst not empty),
                    // retries with the period's standard end date formatted ddMMyyyy.
                    // Convert.ToInt32 throws on a non-numeric Periode, which is caught below.
                    if (!sended && DatumUitDienst != "")
                    {
                        eind = Methods.DeterminePeriodeDates(DeclarationType, Enums.DateType.EndDate, Year, Convert.ToInt32(lp.AfwijkendLoontijdvak.Periode)).ToString("ddMMyyyy");
                        sended = k_Sended.Loonperiodes.ContainsKey(lp.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + eind);
                    }

                    if (!sended)
                        okLp = false;
                    else
                    {
                        LoonPeriode lp2 = k_Sended.Loonperiodes[lp.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + eind];

                        okLp = true;
                        okLp = okLp && lp.AfwijkendLoontijdvak.BegindatumAfwLTV == lp2.AfwijkendLoontijdvak.BegindatumAfwLTV;
                        // Compares the sent record's own end date, so a match found through the
                        // computed key counts as unchanged only if both records carry the same end
                        // date.
                        okLp = okLp && lp.AfwijkendLoontijdvak.EinddatumAfwLTV == lp2.AfwijkendLoontijdvak.EinddatumAfwLTV;
                        okLp = okLp && lp.FBOLoonsom == lp2.FBOLoonsom;
                        okLp = okLp && lp.AantalDagenWFSV == lp2.AantalDagenWFSV;
                        okLp = okLp && lp.PensioengevendLoon == lp2.PensioengevendLoon;
                        // Writes the formatted hours back into lp before comparing them with the
                        // sent value; this happens only for pay periods found in the sent batch.
                        lp.UitbetaaldeUren = validate.Format(lp.UitbetaaldeUren, "LoonPeriode.UitbetaaldeUren");
                        okLp = okLp && lp.UitbetaaldeUren == lp2.UitbetaaldeUren;
                        okLp = okLp && lp.SoortRegel == lp2.SoortRegel;

                        bool okLpPs = Premies(lp, lp2);
                        okLp = okLp ? okLpPs : false;

                        if (okLp)
                        {
                            k_ToSend.Loonperiodes.Removals.Add(lp.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + eind);
                            k_Sended.Loonperiodes.Remove(lp.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + eind);
                        }
                        else
                        {
                            // A found sent pay period is removed whether or not it matched, so
                            // leftovers in k_Sended are only those with no counterpart to send.
                            k_Sended.Loonperiodes.Remove(lp.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + eind);
                        }
                    }

                    okLps = okLps && okLp;

                    // Runs for every pay period, after Premies has filled in previous amounts and
                    // differences.
                    WerknemerControletotalen(lp);
                }

                foreach (string lp in k_ToSend.Loonperiodes.Removals)
                {
                    k_ToSend.Loonperiodes.Remove(lp);
                }

                k_ToSend.Loonperiodes.Removals = new List<string>();

                return okLps;
            }
            catch (Exception error)
            {
                Log.Exceptions.Add(error.Message + ", " + error.Source + ", Audit.ToSend:Loonperiodes\t");
                if (Log.StackTrace) { Log.Exceptions.Add(error.StackTrace + "\t"); }
                return false;
            }
        }

        private bool Premies(LoonPeriode lp_ToSend, LoonPeriode lp_Sended)
        {
            bool okP = false;
            bool okPs = true;

            try
            {
                // Premiums are matched by CodeDeelfonds.
                foreach (Premie p in lp_ToSend.Premies.Values)
                {
                    if (!lp_Sended.Premies.ContainsKey(p.CodeDeelfonds))
                    {
                        okP = false;

                        // A premium missing from the sent batch is still treated as unchanged when
                        // both amounts are exactly the string "0"; "0.00" would not qualify.
                        if (p.Deelfondsbedrag == "0" && p.DeelfondsBedragVorige == "0")
                            okP = true;

                        // Outside the selected period, a new premium gets previous amount "0" and
                        // a difference equal to its full amount.
                        if (lp_ToSend.AfwijkendLoontijdvak.Periode != SelectedPeriod.ToString())
                        {
                            p.Deelfondsbedrag = p.Deelfondsbedrag;
                            p.DeelfondsBedragVorige = "0";
                            p.Verschil = p.Deelfondsbedrag;
                        }
                    }
                    else
                    {
                        Premie p2 = lp_Sended.Premies[p.CodeDeelfonds];

                        okP = true;
                        // A premium counts as unchanged when fund code, sub-fund name and amount
                        // string are all equal.
                        okP = okP && p.CodeFonds == p2.CodeFonds;
                        okP = okP && p.NaamDeelfonds == p2.NaamDeelfonds;
                        okP = okP && p.Deelfondsbedrag == p2.Deelfondsbedrag;

                        if (okP)
                        {
                            lp_ToSend.Premies.Removals.Add(p.CodeDeelfonds);
                            lp_Sended.Premies.Remove(p.CodeDeelfonds);

                            p.DeelfondsBedragVorige = p.Deelfondsbedrag;
                            p.Verschil = (Convert.ToDouble(p.Deelfondsbedrag) - Convert.ToDouble(p2.Deelfondsbedrag)).ToString();
                        }
                        else
                        {
                            // The previous amount is taken from the sent premium. For example, 150
                            // now against 100 sent gives a difference of "50".
                            p.DeelfondsBedragVorige = p2.Deelfondsbedrag;
                            p.Verschil = (Convert.ToDouble(p.Deelfondsbedrag) - Convert.ToDouble(p2.Deelfondsbedrag)).ToString();
                            lp_Sended.Premies.Remove(p.CodeDeelfonds);
                        }
                    }

                    okPs = okPs && okP;
                }

                // Queued keys are discarded without being removed, so every premium stays in
                // lp_ToSend.Premies and is counted by WerknemerControletotalen.
                lp_ToSend.Premies.Removals = new List<string>();

                return okPs;
            }
            catch (Exception error)
            {
                Log.Exceptions.Add(error.Message + ", " + error.Source + ", Audit.ToSend:Premies\t");
                if (Log.StackTrace) { Log.Exceptions.Add(error.StackTrace + "\t"); }
                return false;
            }
        }

        /// <summary>
        /// Sets the pay period's premium record count and employee premium total from its current
        /// Premies collection.
        /// </summary>
        private bool WerknemerControletotalen(LoonPeriode lp_ToSend)
        {
            try
            {
                lp_ToSend.WerknemerControletotalen.AantalPremieRecords = lp_ToSend.Premies.Count.ToString();
                lp_ToSend.WerknemerControletotalen.TotalePremiesWN = lp_ToSend.Premies.TotalePremiesWN();

                return true;

            }
            catch (Exception error)
            {
                Log.Exceptions.Add(error.Message + ", " + error.Source + ", Audit.ToSend:WerknemerControletotalen\t");
                if (Log.StackTrace) { Log.Exceptions.Add(error.StackTrace + "\t"); }
                return false;
            }
        }

        /// <summary>
        /// Sets the employer's person count and employer premium total from its current Personen
        /// collection.
        /// </summary>
        private bool WerkgeverControletotalen(Werkgever w_ToSend)
        {
            try
            {
                w_ToSend.WerkgeverControletotalen.AantalPersonen = w_ToSend.Personen.Count.ToString();
                w_ToSend.WerkgeverControletotalen.TotalePremiesWG = w_ToSend.Personen.TotaalPremiesWG();

                return true;

            }
            catch (Exception error)
            {
                Log.Exceptions.Add(error.Message + ", " + error.Source + ", Audit.ToSend:WerkgeverControletotalen\t");
                if (Log.StackTrace) { Log.Exceptions.Add(error.StackTrace + "\t"); }
                return false;
            }
        }

    }
}

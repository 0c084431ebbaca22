/*
 * Rewrites payroll periods so that the pension premium covers only the time inside a
 * pension-liable age window. SplitPartPensionPeriods reads ';'-separated entries from the shared
 * Log.ToBeSplitPeriods list. It uses their fields, named by KP, as keys down the zendingen_ToSend
 * tree from sending to wage period, and asks CalculatedPension whether that period carries a
 * nonzero BPFSGB amount. A period lying wholly outside the window has its BPFSGB amounts zeroed in
 * place. A period crossing a boundary gets its KenmerkenAV replaced by two groups, with the other
 * periods shared out by begin date and the period cut into a zero-valued part and a part keeping
 * the original amounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melviria.EvriroXML
{
    /// <summary>
    /// Holds only static members; all state lives in the tree passed in and in the static Log
    /// lists.
    /// </summary>
    public class SplitPeriodRetired
    {
        /// <summary>
        /// Positions of the fields in one ';'-separated entry of Log.ToBeSplitPeriods. The first
        /// five identify a KenmerkenAV group, and BeginEindDatumAfwLTV then picks the wage period
        /// inside it.
        /// </summary>
        private enum KP
        {
            BerichtId = 0,
            Aansluitnummer = 1,
            BSN = 2,
            DatumInDienst = 3,
            DatumIngang = 4,
            /// <summary>
            /// Used as the Loonperiodes key, which has the begin + '|' + end form that the split
            /// code also builds when it re-adds periods.
            /// </summary>
            BeginEindDatumAfwLTV = 5,
            CodeDeelfonds = 6,
        };

        public static bool CalculatedPension(LoonPeriode LP)
        {
            bool value = false;

            foreach (Premie Premie in LP.Premies.Values)
            {
                if (Premie.CodeDeelfonds == "BPFSGB" && Convert.ToDouble(Premie.Deelfondsbedrag) != 0)
                {
                    value = true;
                    // The first match settles the result, so the remaining premiums are not read.
                    break;
                }
            }

            return value;
        }

        /// <summary>
        /// Handles each entry of Log.ToBeSplitPeriods against zendingen_ToSend and changes that
        /// tree in place. year is used only to ask Methods.EindPensioenGerechtigd for the upper
        /// age. Returns false when an entry's wage period cannot be found or when an exception ends
        /// the run, otherwise true.
        /// </summary>
        public static bool SplitPartPensionPeriods(Zendingen zendingen_ToSend, int year)
        {
            // Starts true and is lowered only by the missing-period branch. One unfound entry
            // therefore does not stop the loop.
            bool value = true;

            try
            {
                // Holds keys of KenmerkenAV groups already split in this call. The key leaves out
                // the period field, so after one split every later entry for the same group is
                // skipped, whichever period it names.
                List<string> Processed = new List<string>();

                // Each entry has its fields in KP order. An entry with fewer than six fields makes
                // the indexing throw, which the catch reports as a failed run.
                foreach (string SplitPeriod in Log.ToBeSplitPeriods)
                {
                    string periodKey = String.Empty;
                    // contains is reset for every entry, so one entry's lookup result never
                    // carries over to the next.
                    bool contains = false;
                    string[] k = SplitPeriod.Split(';');
                    // For example, the entry '3;A1;B;D1;D2;P;C' gives periodKey '3;A1;B;D1;D2'.
                    periodKey = k[(int)KP.BerichtId] + ";" + k[(int)KP.Aansluitnummer] + ";" + k[(int)KP.BSN] + ";" + k[(int)KP.DatumInDienst] + ";" + k[(int)KP.DatumIngang];

                    ArbeidsVerhouding Av = zendingen_ToSend[Convert.ToInt32(k[(int)KP.BerichtId])].Werkgevers[k[(int)KP.Aansluitnummer]].Personen[k[(int)KP.BSN]].ArbeidsVerhoudingen[k[(int)KP.DatumInDienst]];
                    // KenmerkenAV keeps referring to this group object even after a split removes
                    // it from Av.KenmerkenAVen. That is how its descriptive fields and its periods
                    // can still be read while the replacement groups are filled.
                    KenmerkenAV KenmerkenAV = zendingen_ToSend[Convert.ToInt32(k[(int)KP.BerichtId])].Werkgevers[k[(int)KP.Aansluitnummer]].Personen[k[(int)KP.BSN]].ArbeidsVerhoudingen[k[(int)KP.DatumInDienst]].KenmerkenAVen[k[(int)KP.DatumIngang]];
                    Persoon Werknemer = zendingen_ToSend[Convert.ToInt32(k[(int)KP.BerichtId])].Werkgevers[k[(int)KP.Aansluitnummer]].Personen[k[(int)KP.BSN]];
                    // periodKey is added only after a split, so zeroed or unchanged periods can be
                    // visited again by a later entry.
                    if (!Processed.Contains(periodKey))
                    {
                        // Checks the whole key path, including the wage-period key in field 5, so
                        // contains is true only when the period itself exists. BerichtId is
                        // converted with Convert.ToInt32 because the sendings are looked up by an
                        // int key.
                        if (zendingen_ToSend.ContainsKey(Convert.ToInt32(k[(int)KP.BerichtId])) && zendingen_ToSend[Convert.ToInt32(k[(int)KP.BerichtId])].Werkgevers.ContainsKey(k[(int)KP.Aansluitnummer]) && zendingen_ToSend[Convert.ToInt32(k[(int)KP.BerichtId])].Werkgevers[k[(int)KP.Aansluitnummer]].Personen.ContainsKey(k[(int)KP.BSN]) && zendingen_ToSend[Convert.ToInt32(k[(int)KP.BerichtId])].Werkgevers[k[(int)KP.Aansluitnummer]].Personen[k[(int)KP.BSN]].ArbeidsVerhoudingen.ContainsKey(k[(int)KP.DatumInDienst]) && zendingen_ToSend[Convert.ToInt32(k[(int)KP.BerichtId])].Werkgevers[k[(int)KP.Aansluitnummer]].Personen[k[(int)KP.BSN]].ArbeidsVerhoudingen[k[(int)KP.DatumInDienst]].KenmerkenAVen.ContainsKey(k[(int)KP.DatumIngang]) && zendingen_ToSend[Convert.ToInt32(k[(int)KP.BerichtId])].Werkgevers[k[(int)KP.Aansluitnummer]].Personen[k[(int)KP.BSN]].ArbeidsVerhoudingen[k[(int)KP.DatumInDienst]].KenmerkenAVen[k[(int)KP.DatumIngang]].Loonperiodes.ContainsKey(k[(int)KP.BeginEindDatumAfwLTV]))
                        {
                            contains = true;
                        }

                        if (contains)
                        {
                            LoonPeriode Period = zendingen_ToSend[Convert.ToInt32(k[(int)KP.BerichtId])].Werkgevers[k[(int)KP.Aansluitnummer]].Personen[k[(int)KP.BSN]].ArbeidsVerhoudingen[k[(int)KP.DatumInDienst]].KenmerkenAVen[k[(int)KP.DatumIngang]].Loonperiodes[k[(int)KP.BeginEindDatumAfwLTV]];
                            // Only periods with a nonzero BPFSGB amount are checked against the
                            // age window. Other periods are left as they are and are not marked as
                            // processed.
                            if (CalculatedPension(Period))
                            {
                                // Dates are ddMMyyyy strings: day from positions 0–1, month from
                                // 2–3 and year from 4–7. For example, '15061990' becomes 15 June
                                // 1990.
                                DateTime Geboortedatum = new DateTime(Convert.ToInt32(Werknemer.Geboortedatum.Substring(4, 4)), Convert.ToInt32(Werknemer.Geboortedatum.Substring(2, 2)), Convert.ToInt32(Werknemer.Geboortedatum.Substring(0, 2)));

                                // Both bounds fall on the first day of the birth month. For a June
                                // 1990 birth, the start is 1 June of 1990 plus
                                // BeginPensioenGerechtigd, and the end is 1 June of 1990 plus the
                                // age returned for year. The end date itself lies outside the
                                // window, so its last covered day is the day before.
                                DateTime startdatumpensioenplicht = new DateTime(Geboortedatum.Year + Global.Constants.BeginPensioenGerechtigd, Geboortedatum.Month, 1);
                                DateTime EindPensioenGerechtigdInclPeildatum = new DateTime(Geboortedatum.Year + Methods.EindPensioenGerechtigd(year), Geboortedatum.Month, 1);

                                // The period's own begin and end strings are parsed in the same
                                // ddMMyyyy way.
                                DateTime LPBegin = new DateTime(Convert.ToInt32(Period.AfwijkendLoontijdvak.BegindatumAfwLTV.Substring(4, 4)), Convert.ToInt32(Period.AfwijkendLoontijdvak.BegindatumAfwLTV.Substring(2, 2)), Convert.ToInt32(Period.AfwijkendLoontijdvak.BegindatumAfwLTV.Substring(0, 2)));
                                DateTime LPEind = new DateTime(Convert.ToInt32(Period.AfwijkendLoontijdvak.EinddatumAfwLTV.Substring(4, 4)), Convert.ToInt32(Period.AfwijkendLoontijdvak.EinddatumAfwLTV.Substring(2, 2)), Convert.ToInt32(Period.AfwijkendLoontijdvak.EinddatumAfwLTV.Substring(0, 2)));

                                // A period is wholly outside the window when it ends before the
                                // start date or begins on or after the end date. For example, with
                                // a start of 01062011, the period 01052011–31052011 ends first and
                                // is zeroed.
                                if (LPEind < startdatumpensioenplicht || LPBegin > EindPensioenGerechtigdInclPeildatum.AddDays(-1))
                                {
                                    Log.Messages.Add("Voor de persoon(LoonNr: " + Werknemer.LoonNr + ") valt de loonperiode die van " + LPBegin.ToString("dd/MM/yyyy") + "\r\n t/m " + LPEind.ToString("dd/MM/yyyy") + " loopt buiten zijn of haar pensioenplichtige leeftijd. Het pensioen voor deze periode wordt op 0 gesteld.");
                                    // Only BPFSGB premiums are zeroed, and the change is made on
                                    // the existing objects. Other fund codes and the period's wage
                                    // fields keep their values, and the entry is not added to
                                    // Processed.
                                    foreach (Premie Premie in Period.Premies.Values)
                                    {
                                        if (Premie.CodeDeelfonds == "BPFSGB")
                                        {
                                            Premie.DeelfondsBedragVorige = "0";
                                            Premie.Deelfondsbedrag = "0";
                                            Premie.Verschil = "0";
                                        }
                                    }
                                }
                                else
                                {
                                    // The start date falls inside the period when the period
                                    // begins before it and ends on or after it. With a start of
                                    // 01062011, the period 16052011–12062011 qualifies. A calendar
                                    // month 01062011–30062011 does not qualify, because start
                                    // minus one day (31 May) is before LPBegin, so that period
                                    // stays unchanged.
                                    if (startdatumpensioenplicht.AddDays(-1) >= LPBegin && startdatumpensioenplicht <= LPEind)
                                    {
                                        // The group is removed and re-added under the same
                                        // DatumIngang so that kenmerkenAV1 starts empty for the
                                        // part before the start date. The removal comes first so
                                        // that the Add with the same key does not meet the old
                                        // entry. kenmerkenAV2 is keyed by the start date and takes
                                        // the part from that date on.
                                        Av.KenmerkenAVen.Remove(KenmerkenAV.DatumIngang);
                                        KenmerkenAV kenmerkenAV1 = Av.KenmerkenAVen.Add(KenmerkenAV.DatumIngang);

                                        KenmerkenAV kenmerkenAV2 = Av.KenmerkenAVen.Add(startdatumpensioenplicht.ToString("ddMMyyyy"));

                                        // Each group's TreeStructKey is the parent's key plus ';'
                                        // and the group's date key. The descriptive fields of the
                                        // old group are copied to both halves unchanged.
                                        kenmerkenAV1.TreeStructKey = Av.TreeStructKey + ";" + KenmerkenAV.DatumIngang;
                                        kenmerkenAV2.TreeStructKey = Av.TreeStructKey + ";" + startdatumpensioenplicht.ToString("ddMMyyyy");
                                        kenmerkenAV1.CAOCode = KenmerkenAV.CAOCode;
                                        kenmerkenAV2.CAOCode = KenmerkenAV.CAOCode;
                                        kenmerkenAV1.Beroep = KenmerkenAV.Beroep;
                                        kenmerkenAV2.Beroep = KenmerkenAV.Beroep;
                                        kenmerkenAV1.CodeAardArbeidsverhouding = KenmerkenAV.CodeAardArbeidsverhouding;
                                        kenmerkenAV2.CodeAardArbeidsverhouding = KenmerkenAV.CodeAardArbeidsverhouding;
                                        kenmerkenAV1.CodeInvloedVerzekeringsplicht = KenmerkenAV.CodeInvloedVerzekeringsplicht;
                                        kenmerkenAV2.CodeInvloedVerzekeringsplicht = KenmerkenAV.CodeInvloedVerzekeringsplicht;
                                        kenmerkenAV1.ContractUrenPerWeek = KenmerkenAV.ContractUrenPerWeek;
                                        kenmerkenAV2.ContractUrenPerWeek = KenmerkenAV.ContractUrenPerWeek;

                                        // Every other period of the old group goes into the half
                                        // its begin date falls in: before kenmerkenAV2.DatumIngang
                                        // it goes to kenmerkenAV1, otherwise to kenmerkenAV2. Any
                                        // period starting on the same date as Period is skipped
                                        // here, so Period is rebuilt only through LP1 and LP2
                                        // below.
                                        foreach (LoonPeriode LoonPeriode in KenmerkenAV.Loonperiodes.Values)
                                        {
                                            if (Methods.ToDateTime(LoonPeriode.AfwijkendLoontijdvak.BegindatumAfwLTV) != (Methods.ToDateTime(Period.AfwijkendLoontijdvak.BegindatumAfwLTV)))
                                            {
                                                if (Methods.ToDateTime(LoonPeriode.AfwijkendLoontijdvak.BegindatumAfwLTV) < Methods.ToDateTime(kenmerkenAV2.DatumIngang))
                                                {
                                                    // Add creates the slot under begin + '|' + end,
                                                    // which the next line fills with Methods.DeepClone
                                                    // of the old period instead of the freshly added
                                                    // one.
                                                    kenmerkenAV1.Loonperiodes.Add(LoonPeriode.AfwijkendLoontijdvak.BegindatumAfwLTV, LoonPeriode.AfwijkendLoontijdvak.EinddatumAfwLTV);
                                                    kenmerkenAV1.Loonperiodes[LoonPeriode.AfwijkendLoontijdvak.BegindatumAfwLTV + '|' + LoonPeriode.AfwijkendLoontijdvak.EinddatumAfwLTV] = Methods.DeepClone(LoonPeriode);
                                                }
                                                else
                                                {
                                                    kenmerkenAV2.Loonperiodes.Add(LoonPeriode.AfwijkendLoontijdvak.BegindatumAfwLTV, LoonPeriode.AfwijkendLoontijdvak.EinddatumAfwLTV);

                                                    kenmerkenAV2.Loonperiodes[LoonPeriode.AfwijkendLoontijdvak.BegindatumAfwLTV + '|' + LoonPeriode.AfwijkendLoontijdvak.EinddatumAfwLTV] = Methods.DeepClone(LoonPeriode);
                                                }

                                            }
                                        }


                                        // LP1 is the part before the start date, from LPBegin to
                                        // start minus one day, and it goes into kenmerkenAV1. For
                                        // example, the period 16052011–12062011 with a start of
                                        // 01062011 gives LP1 16052011–31052011.
                                        LoonPeriode LP1 = kenmerkenAV1.Loonperiodes.Add(LPBegin.ToString("ddMMyyyy"), startdatumpensioenplicht.AddDays(-1).ToString("ddMMyyyy"));
                                        LP1.AfwijkendLoontijdvak = new AfwijkendLoontijdvak(LPBegin.ToString("ddMMyyyy"), startdatumpensioenplicht.AddDays(-1).ToString("ddMMyyyy"));
                                        LP1.AfwijkendLoontijdvak.Periode = Period.AfwijkendLoontijdvak.Periode;
                                        // All day counts and wage sums of this part are set to
                                        // zero. The full original amounts move to LP2 without
                                        // being spread over the two parts.
                                        LP1.AantalDagenWFSV = "0";
                                        LP1.FBOLoonsom = "0";
                                        LP1.PensioengevendLoon = "0";
                                        LP1.PostPayment = Period.PostPayment;
                                        // The tree key is derived from Period's key by swapping
                                        // its begin|end segment for the new dates. In the example
                                        // it ends in 16052011|31052011.
                                        LP1.TreeStructKey = Period.TreeStructKey.Replace(Period.AfwijkendLoontijdvak.BegindatumAfwLTV + '|' + Period.AfwijkendLoontijdvak.EinddatumAfwLTV, LPBegin.ToString("ddMMyyyy") + '|' + startdatumpensioenplicht.AddDays(-1).ToString("ddMMyyyy"));

                                        // Every premium of Period, not only BPFSGB, is recreated
                                        // here. Its fund code and name are looked up in
                                        // CodeProperty.FondsenTabel, and all three amounts are set
                                        // to zero.
                                        foreach (Premie Premie in Period.Premies.Values)
                                        {
                                            Premie Premie1 = LP1.Premies.Add(Premie.CodeDeelfonds);
                                            Premie1.TreeStructKey = LP1.TreeStructKey + ";" + Premie1.CodeDeelfonds;
                                            Premie1.CodeFonds = CodeProperty.FondsenTabel[Premie1.CodeDeelfonds].ToFonds();
                                            Premie1.NaamDeelfonds = CodeProperty.FondsenTabel[Premie1.CodeDeelfonds].ToNaam();
                                            Premie1.DeelfondsBedragVorige = "0";
                                            Premie1.Deelfondsbedrag = "0";
                                            Premie1.Verschil = "0";
                                        }

                                        // The line type and the Periode of the original period are
                                        // kept on both parts, so only the dates and amounts
                                        // differ.
                                        LP1.SoortRegel = Period.SoortRegel;
                                        LP1.UitbetaaldeUren = "0";
                                        // The control totals follow the zeroed premiums: the
                                        // record count equals the number of premiums copied, and
                                        // the employee total is zero.
                                        LP1.WerknemerControletotalen.AantalPremieRecords = LP1.Premies.Count.ToString();
                                        LP1.WerknemerControletotalen.TotalePremiesWN = "0";


                                        // LP2 runs from the start date to Period's original end
                                        // (01062011–12062011 in the example) in kenmerkenAV2. It
                                        // carries Period's day counts, wage sums and hours
                                        // unchanged.
                                        LoonPeriode LP2 = kenmerkenAV2.Loonperiodes.Add(startdatumpensioenplicht.ToString("ddMMyyyy"), Period.AfwijkendLoontijdvak.EinddatumAfwLTV);
                                        LP2.AfwijkendLoontijdvak = new AfwijkendLoontijdvak(startdatumpensioenplicht.ToString("ddMMyyyy"), Period.AfwijkendLoontijdvak.EinddatumAfwLTV);
                                        LP2.AfwijkendLoontijdvak.Periode = Period.AfwijkendLoontijdvak.Periode;
                                        LP2.AantalDagenWFSV = Period.AantalDagenWFSV;
                                        LP2.FBOLoonsom = Period.FBOLoonsom;
                                        LP2.PensioengevendLoon = Period.PensioengevendLoon;
                                        LP2.PostPayment = Period.PostPayment;
                                        LP2.TreeStructKey = Period.TreeStructKey.Replace(Period.AfwijkendLoontijdvak.BegindatumAfwLTV + '|' + Period.AfwijkendLoontijdvak.EinddatumAfwLTV, startdatumpensioenplicht.ToString("ddMMyyyy") + '|' + Period.AfwijkendLoontijdvak.EinddatumAfwLTV);
                                        // The premiums are recreated with their fund lookups as in
                                        // LP1, but they keep Period's previous, current and
                                        // difference amounts.
                                        foreach (Premie Premie in Period.Premies.Values)
                                        {
                                            Premie Premie1 = LP2.Premies.Add(Premie.CodeDeelfonds);
                                            Premie1.TreeStructKey = LP2.TreeStructKey + ";" + Premie1.CodeDeelfonds;
                                            Premie1.CodeFonds = CodeProperty.FondsenTabel[Premie1.CodeDeelfonds].ToFonds();
                                            Premie1.NaamDeelfonds = CodeProperty.FondsenTabel[Premie1.CodeDeelfonds].ToNaam();
                                            Premie1.DeelfondsBedragVorige = Premie.DeelfondsBedragVorige;
                                            Premie1.Deelfondsbedrag = Premie.Deelfondsbedrag;
                                            Premie1.Verschil = Premie.Verschil;
                                        }
                                        LP2.SoortRegel = Period.SoortRegel;
                                        LP2.UitbetaaldeUren = Period.UitbetaaldeUren;
                                        LP2.WerknemerControletotalen.AantalPremieRecords = LP2.Premies.Count.ToString();
                                        // The employee total is recomputed from the copied
                                        // premiums by TotalePremiesWN instead of being taken from
                                        // Period.
                                        LP2.WerknemerControletotalen.TotalePremiesWN = LP2.Premies.TotalePremiesWN();

                                        // The key is recorded only in the two split branches,
                                        // after the group has been replaced.
                                        Processed.Add(periodKey);
                                    }
                                    else if (EindPensioenGerechtigdInclPeildatum.AddDays(-1) >= LPBegin && EindPensioenGerechtigdInclPeildatum <= LPEind)
                                    {
                                        // Reached only when the start date is not inside the
                                        // period, so a period containing both bounds is split at
                                        // the start only. Here the end date falls inside the
                                        // period: it begins on or before the day before the end
                                        // date and ends on or after the end date. The group is
                                        // split at the end date, so kenmerkenAV1 holds the part
                                        // inside the window and kenmerkenAV2 the part after it.
                                        Av.KenmerkenAVen.Remove(KenmerkenAV.DatumIngang);
                                        KenmerkenAV kenmerkenAV1 = Av.KenmerkenAVen.Add(KenmerkenAV.DatumIngang);
                                        KenmerkenAV kenmerkenAV2 = Av.KenmerkenAVen.Add(EindPensioenGerechtigdInclPeildatum.ToString("ddMMyyyy"));

                                        kenmerkenAV1.TreeStructKey = Av.TreeStructKey + ";" + KenmerkenAV.DatumIngang;
                                        kenmerkenAV2.TreeStructKey = Av.TreeStructKey + ";" + EindPensioenGerechtigdInclPeildatum.ToString("ddMMyyyy");
                                        kenmerkenAV1.CAOCode = KenmerkenAV.CAOCode;
                                        kenmerkenAV2.CAOCode = KenmerkenAV.CAOCode;
                                        kenmerkenAV1.Beroep = KenmerkenAV.Beroep;
                                        kenmerkenAV2.Beroep = KenmerkenAV.Beroep;
                                        kenmerkenAV1.CodeAardArbeidsverhouding = KenmerkenAV.CodeAardArbeidsverhouding;
                                        kenmerkenAV2.CodeAardArbeidsverhouding = KenmerkenAV.CodeAardArbeidsverhouding;
                                        kenmerkenAV1.CodeInvloedVerzekeringsplicht = KenmerkenAV.CodeInvloedVerzekeringsplicht;
                                        kenmerkenAV2.CodeInvloedVerzekeringsplicht = KenmerkenAV.CodeInvloedVerzekeringsplicht;
                                        kenmerkenAV1.ContractUrenPerWeek = KenmerkenAV.ContractUrenPerWeek;
                                        kenmerkenAV2.ContractUrenPerWeek = KenmerkenAV.ContractUrenPerWeek;

                                        // The other periods are shared out exactly as in the start
                                        // split, but against the end-date key of kenmerkenAV2.
                                        foreach (LoonPeriode LoonPeriode in KenmerkenAV.Loonperiodes.Values)
                                        {
                                            if (Methods.ToDateTime(LoonPeriode.AfwijkendLoontijdvak.BegindatumAfwLTV) != (Methods.ToDateTime(Period.AfwijkendLoontijdvak.BegindatumAfwLTV)))
                                            {
                                                if (Methods.ToDateTime(LoonPeriode.AfwijkendLoontijdvak.BegindatumAfwLTV) < Methods.ToDateTime(kenmerkenAV2.DatumIngang))
                                                {
                                                    kenmerkenAV1.Loonperiodes.Add(LoonPeriode.AfwijkendLoontijdvak.BegindatumAfwLTV, LoonPeriode.AfwijkendLoontijdvak.EinddatumAfwLTV);

                                                    kenmerkenAV1.Loonperiodes[LoonPeriode.AfwijkendLoontijdvak.BegindatumAfwLTV + '|' + LoonPeriode.AfwijkendLoontijdvak.EinddatumAfwLTV] = Methods.DeepClone(LoonPeriode);
                                                }
                                                else
                                                {
                                                    kenmerkenAV2.Loonperiodes.Add(LoonPeriode.AfwijkendLoontijdvak.BegindatumAfwLTV, LoonPeriode.AfwijkendLoontijdvak.EinddatumAfwLTV);

                                                    kenmerkenAV2.Loonperiodes[LoonPeriode.AfwijkendLoontijdvak.BegindatumAfwLTV + '|' + LoonPeriode.AfwijkendLoontijdvak.EinddatumAfwLTV] = Methods.DeepClone(LoonPeriode);
                                                }

                                            }
                                        }

                                        // Here LP1 is the later, zeroed part, from the end date to
                                        // LPEind, and it goes into kenmerkenAV2. For example, with
                                        // an end of 01062046, the period 16052046–12062046 gives
                                        // LP1 01062046–12062046.
                                        LoonPeriode LP1 = kenmerkenAV2.Loonperiodes.Add(EindPensioenGerechtigdInclPeildatum.ToString("ddMMyyyy"), LPEind.ToString("ddMMyyyy"));
                                        LP1.AfwijkendLoontijdvak = new AfwijkendLoontijdvak(EindPensioenGerechtigdInclPeildatum.ToString("ddMMyyyy"), LPEind.ToString("ddMMyyyy"));
                                        LP1.AfwijkendLoontijdvak.Periode = Period.AfwijkendLoontijdvak.Periode;
                                        LP1.AantalDagenWFSV = "0";
                                        LP1.FBOLoonsom = "0";
                                        LP1.PensioengevendLoon = "0";
                                        LP1.PostPayment = Period.PostPayment;
                                        LP1.TreeStructKey = Period.TreeStructKey.Replace(Period.AfwijkendLoontijdvak.BegindatumAfwLTV + '|' + Period.AfwijkendLoontijdvak.EinddatumAfwLTV, EindPensioenGerechtigdInclPeildatum.ToString("ddMMyyyy") + '|' + LPEind.ToString("ddMMyyyy"));
                                        // As in the start split, every premium is recreated with
                                        // its fund lookups and with all three amounts at zero.
                                        foreach (Premie Premie in Period.Premies.Values)
                                        {
                                            Premie Premie1 = LP1.Premies.Add(Premie.CodeDeelfonds);
                                            Premie1.TreeStructKey = LP1.TreeStructKey + ";" + Premie1.CodeDeelfonds;
                                            Premie1.CodeFonds = CodeProperty.FondsenTabel[Premie1.CodeDeelfonds].ToFonds();
                                            Premie1.NaamDeelfonds = CodeProperty.FondsenTabel[Premie1.CodeDeelfonds].ToNaam();
                                            Premie1.DeelfondsBedragVorige = "0";
                                            Premie1.Deelfondsbedrag = "0";
                                            Premie1.Verschil = "0";
                                        }
                                        LP1.SoortRegel = Period.SoortRegel;
                                        LP1.UitbetaaldeUren = "0";
                                        LP1.WerknemerControletotalen.AantalPremieRecords = LP1.Premies.Count.ToString();
                                        LP1.WerknemerControletotalen.TotalePremiesWN = "0";

                                        // LP2 is the earlier part that keeps the amounts. It uses
                                        // Period's original begin string and ends the day before
                                        // the end date, which is 16052046–31052046 in the example,
                                        // and it goes into kenmerkenAV1.
                                        LoonPeriode LP2 = kenmerkenAV1.Loonperiodes.Add(Period.AfwijkendLoontijdvak.BegindatumAfwLTV, EindPensioenGerechtigdInclPeildatum.AddDays(-1).ToString("ddMMyyyy"));
                                        LP2.AfwijkendLoontijdvak = new AfwijkendLoontijdvak(Period.AfwijkendLoontijdvak.BegindatumAfwLTV, EindPensioenGerechtigdInclPeildatum.AddDays(-1).ToString("ddMMyyyy"));
                                        LP2.AfwijkendLoontijdvak.Periode = Period.AfwijkendLoontijdvak.Periode;
                                        LP2.AantalDagenWFSV = Period.AantalDagenWFSV;
                                        LP2.FBOLoonsom = Period.FBOLoonsom;
                                        LP2.PensioengevendLoon = Period.PensioengevendLoon;
                                        LP2.PostPayment = Period.PostPayment;
                                        LP2.TreeStructKey = Period.TreeStructKey.Replace(Period.AfwijkendLoontijdvak.BegindatumAfwLTV + '|' + Period.AfwijkendLoontijdvak.EinddatumAfwLTV, Period.AfwijkendLoontijdvak.BegindatumAfwLTV + '|' + EindPensioenGerechtigdInclPeildatum.AddDays(-1).ToString("ddMMyyyy"));
                                        // The premiums keep Period's amounts, as in the start
                                        // split's LP2.
                                        foreach (Premie Premie in Period.Premies.Values)
                                        {
                                            Premie Premie1 = LP2.Premies.Add(Premie.CodeDeelfonds);
                                            Premie1.TreeStructKey = LP2.TreeStructKey + ";" + Premie1.CodeDeelfonds;
                                            Premie1.CodeFonds = CodeProperty.FondsenTabel[Premie1.CodeDeelfonds].ToFonds();
                                            Premie1.NaamDeelfonds = CodeProperty.FondsenTabel[Premie1.CodeDeelfonds].ToNaam();
                                            Premie1.DeelfondsBedragVorige = Premie.DeelfondsBedragVorige;
                                            Premie1.Deelfondsbedrag = Premie.Deelfondsbedrag;
                                            Premie1.Verschil = Premie.Verschil;
                                        }
                                        LP2.SoortRegel = Period.SoortRegel;
                                        LP2.UitbetaaldeUren = Period.UitbetaaldeUren;
                                        LP2.WerknemerControletotalen.AantalPremieRecords = LP2.Premies.Count.ToString();
                                        // The count and the employee total are derived from the
                                        // premiums just copied, so they agree with the new part.
                                        LP2.WerknemerControletotalen.TotalePremiesWN = LP2.Premies.TotalePremiesWN();

                                        // The group is marked as split, so later entries for the
                                        // same group are skipped.
                                        Processed.Add(periodKey);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Reached when any key along the path down to the wage period is
                            // missing from zendingen_ToSend. The BSN is added to Removals of the
                            // employer's Personen, and value becomes false while the loop goes on
                            // to the next entry.
                            Log.Messages.Add("Medewerkernummer: " + Werknemer.LoonNr + ", BSN: " + Werknemer.BSN + ". Deze medewerker heeft gewerkt na zijn " + Methods.EindPensioenGerechtigd(year) + "e en heeft maar één arbeidsverhouding. Deze medewerker kan niet aangegeven worden.");
                            zendingen_ToSend[Convert.ToInt32(k[(int)KP.BerichtId])].Werkgevers[k[(int)KP.Aansluitnummer]].Personen.Removals.Add(k[(int)KP.BSN]);
                            value = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the whole run. The message, the source and this method's tag
                // are logged, and false is returned. Entries already split or zeroed stay changed
                // in zendingen_ToSend, and the entries after the failing one are not handled.
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", Audit.SplitPeriodRetired:SplitPartPensionPeriods\t");
                // The stack trace is logged only when the Log.StackTrace flag is set.
                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                }
                return false;
            }
            // True unless some entry's wage period could not be found.
            return value;
        }

    }
}

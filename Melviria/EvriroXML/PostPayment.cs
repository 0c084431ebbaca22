/*
 * Moves the late payments listed in Log.PostPaymentKeys into the most recent earlier pay period of
 * the same person in zendingen_ToSend, then removes the pay periods they came from. Each key is a
 * ';'-separated path (see KP) leading from a Zending down to a pay period or one Premie. Zendingen
 * walks the keys in three passes and hands each movable premium down through Zending, Werkgever
 * and Persoon. Persoon finds the target period with LastToSend_LoonPeriode, adds wage figures once
 * per period and person, and shifts the amount onto a premium with the same CodeFonds.
 * HandledPeriods is created only in Zendingen, so the other public methods rely on being reached
 * from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melviria.EvriroXML
{
    public class PostPayment
    {
        /// <summary>
        /// Cut-off period: only pay periods with a lower Periode can receive moved payments.
        /// </summary>
        private int Period_New { get; set; }
        /// <summary>
        /// Compared with the year in which an ArbeidsVerhouding ended; an end in an earlier year
        /// blocks the move.
        /// </summary>
        private int Year { get; set; }
        /// <summary>
        /// Keys of the form Periode|LoonNr whose wage figures were already added, so a late period
        /// with several premium keys adds its wages only once.
        /// </summary>
        private List<string> HandledPeriods { get; set; }

        public PostPayment(int period_New, int year)
        {
            Period_New = period_New;
            Year = year;
        }

        public bool Zendingen(Zendingen zendingen_ToSend)
        {
            bool ret = false;
            // res starts true and stays false once any attempted move fails, so the result is true
            // only if every move succeeded. Keys skipped because of an earlier leave year do not
            // affect it.
            bool res = true;
            try
            {
                HandledPeriods = new List<string>();

                foreach (string x in Log.PostPaymentKeys)
                {
                    if (x != "")
                    {
                        string[] keyParts = x.Split(';');
                        // An upper bound equal to CodeDeelfonds (6) means exactly seven parts.
                        // Shorter keys name only a pay period and are used just in the third pass.
                        if (keyParts.GetUpperBound(0) == (int)KP.CodeDeelfonds)
                        {
                            string datumUitDienst = zendingen_ToSend[Convert.ToInt32(keyParts[(int)KP.BerichtId])].Werkgevers[keyParts[(int)KP.Aansluitnummer]].Personen[keyParts[(int)KP.BSN]].ArbeidsVerhoudingen[keyParts[(int)KP.DatumInDienst]].DatumUitDienst;
                            // DatumUitDienst is ddMMyyyy, so Substring(4) is the year. For
                            // example, "15062022" with Year 2023 gives 2022 < 2023, and the
                            // payment is dropped instead of moved. An empty date always goes to
                            // the move.
                            if (datumUitDienst != "" && Convert.ToInt32(datumUitDienst.Substring(4)) < Year)
                            {
                                Persoon p = zendingen_ToSend[Convert.ToInt32(keyParts[(int)KP.BerichtId])].Werkgevers[keyParts[(int)KP.Aansluitnummer]].Personen[keyParts[(int)KP.BSN]];
                                Premie pr = p.ArbeidsVerhoudingen[keyParts[(int)KP.DatumInDienst]].KenmerkenAVen[keyParts[(int)KP.DatumIngang]].Loonperiodes[keyParts[(int)KP.BeginEindDatumAfwLTV]].Premies[keyParts[(int)KP.CodeDeelfonds]];
                                // Reformats the date for the message, e.g. "15062022" becomes
                                // 15-06-2022.
                                datumUitDienst = datumUitDienst.Substring(0, 2) + "-" + datumUitDienst.Substring(2, 2) + "-" + datumUitDienst.Substring(4, 4);
                                if (Convert.ToDouble(pr.Deelfondsbedrag) > 0)
                                    Log.Messages.Add("Voor de Persoon(BSN: "+p.BSN+" LoonNr: "+p.LoonNrExtern+") kan €" + Convert.ToDouble(pr.Deelfondsbedrag).ToString("0.00") +" niet nabetaald worden, \r\n de betaling is een betaling over het jaar heen gezien de persoon vorig jaar ("+datumUitDienst+") uitdienst is gegaan.\r\n");
                                // The amount is zeroed whether or not a message was logged, so the
                                // second pass does not report it again.
                                pr.Deelfondsbedrag = "0";
                            }
                            else
                            {
                                Zending PostPayment_Zending = zendingen_ToSend[Convert.ToInt32(keyParts[(int)KP.BerichtId])];
                                ret = Zending(PostPayment_Zending, keyParts);
                                res = res ? ret : false;
                            }
                        }
                    }
                }

                // Second pass, run after all moves: any premium of a full key whose amount is not
                // exactly "0" found no target and is reported as not payable.
                foreach (string x in Log.PostPaymentKeys)
                {
                    if (x != "")
                    {
                        string[] keyParts = x.Split(';');
                        if (keyParts.GetUpperBound(0) == (int)KP.CodeDeelfonds)
                        {
                            Premie p = zendingen_ToSend[Convert.ToInt32(keyParts[(int)KP.BerichtId])].Werkgevers[keyParts[(int)KP.Aansluitnummer]].Personen[keyParts[(int)KP.BSN]].ArbeidsVerhoudingen[keyParts[(int)KP.DatumInDienst]].KenmerkenAVen[keyParts[(int)KP.DatumIngang]].Loonperiodes[keyParts[(int)KP.BeginEindDatumAfwLTV]].Premies[keyParts[(int)KP.CodeDeelfonds]];
                            if (p.Deelfondsbedrag != "0")
                            {
                                Persoon person = zendingen_ToSend[Convert.ToInt32(keyParts[(int)KP.BerichtId])].Werkgevers[keyParts[(int)KP.Aansluitnummer]].Personen[keyParts[(int)KP.BSN]];
                                Log.Messages.Add("Voor de Persoon(BSN: " + person.BSN + " LoonNr: " + person.LoonNrExtern + ") kan €" + Convert.ToDouble(p.Deelfondsbedrag).ToString("0.00") + " niet nabetaald worden.\r\n");
                            }
                        }
                    }
                }

                // Third pass: removes the source pay period for six- and seven-part keys. It must
                // come after the second pass, which still reaches premiums through these pay
                // periods. Several keys can share one pay period, so ContainsKey skips periods
                // already removed.
                foreach (string x in Log.PostPaymentKeys)
                {
                    if (x != "")
                    {
                        string[] keyParts = x.Split(';');
                        if (keyParts.GetUpperBound(0) == (int)KP.BeginEindDatumAfwLTV || keyParts.GetUpperBound(0) == (int)KP.CodeDeelfonds)
                        {
                            KenmerkenAV kenmerkenAV = zendingen_ToSend[Convert.ToInt32(keyParts[(int)KP.BerichtId])].Werkgevers[keyParts[(int)KP.Aansluitnummer]].Personen[keyParts[(int)KP.BSN]].ArbeidsVerhoudingen[keyParts[(int)KP.DatumInDienst]].KenmerkenAVen[keyParts[(int)KP.DatumIngang]];
                            if (kenmerkenAV.Loonperiodes.ContainsKey(keyParts[(int)KP.BeginEindDatumAfwLTV]))
                                zendingen_ToSend[Convert.ToInt32(keyParts[(int)KP.BerichtId])].Werkgevers[keyParts[(int)KP.Aansluitnummer]].Personen[keyParts[(int)KP.BSN]].ArbeidsVerhoudingen[keyParts[(int)KP.DatumInDienst]].KenmerkenAVen[keyParts[(int)KP.DatumIngang]].Loonperiodes.Remove(keyParts[(int)KP.BeginEindDatumAfwLTV]);
                            // Employer totals are recomputed after each removal, so they are taken
                            // from the pruned tree.
                            WerkgeverControletotalen(zendingen_ToSend[Convert.ToInt32(keyParts[(int)KP.BerichtId])].Werkgevers[keyParts[(int)KP.Aansluitnummer]]);
                        }
                    }
                }

                return (res);
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.PostPayment:Zendingen\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
                return false;
            }
        }

        /// <summary>
        /// Only steps down to the Werkgever named in the key; any exception on the way is logged
        /// and gives false.
        /// </summary>
        public bool Zending(Zending zending_ToSend, string[] keyParts)
        {
            bool ret = false;
            try
            {
                ret = Werkgever(zending_ToSend.Werkgevers[keyParts[(int)KP.Aansluitnummer]], keyParts);
                return ret;
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.PostPayment:Zending\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
                return false;
            }
        }

        public bool Werkgever(Werkgever werkgever_ToSend, string[] keyParts)
        {
            bool ret = false;
            try
            {
                // Employer totals are refreshed right after the person's figures change, whether
                // or not the move succeeded.
                ret = Persoon(werkgever_ToSend.Personen[keyParts[(int)KP.BSN]], keyParts);
                WerkgeverControletotalen(werkgever_ToSend);
                return ret;
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.PostPayment:Werkgever\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
                return false;
            }
        }

        public bool Persoon(Persoon persoon_ToSend, string[] keyParts)
        {
            bool ret = false;
            try
            {
                LoonPeriode lp = persoon_ToSend.ArbeidsVerhoudingen[keyParts[(int)KP.DatumInDienst]].KenmerkenAVen[keyParts[(int)KP.DatumIngang]].Loonperiodes[keyParts[(int)KP.BeginEindDatumAfwLTV]];
                Premie p = lp.Premies[keyParts[(int)KP.CodeDeelfonds]];

                // The target is the latest earlier pay period of this person across all
                // employments. If there is none, false is returned and the premium keeps its
                // amount, to be reported by the second pass of Zendingen.
                LoonPeriode lp_Previous = LastToSend_LoonPeriode(persoon_ToSend);
                if (lp_Previous != null)
                {
                    // Wages of a late period are added once per Periode and LoonNr. With keys for
                    // two funds in period 3, the first key adds the wages and both keys move their
                    // premium amounts.
                    if (!HandledPeriods.Contains(lp.AfwijkendLoontijdvak.Periode + "|" + persoon_ToSend.LoonNr))
                    {
                        lp_Previous.FBOLoonsom = (Convert.ToDouble(lp_Previous.FBOLoonsom) + Convert.ToDouble(lp.FBOLoonsom)).ToString();
                        lp_Previous.AantalDagenWFSV = (Convert.ToDouble(lp_Previous.AantalDagenWFSV) + Convert.ToDouble(lp.AantalDagenWFSV)).ToString();
                        lp_Previous.PensioengevendLoon = (Convert.ToDouble(lp_Previous.PensioengevendLoon) + Convert.ToDouble(lp.PensioengevendLoon)).ToString();
                        lp_Previous.UitbetaaldeUren = (Convert.ToDouble(lp_Previous.UitbetaaldeUren.Replace('.', ',')) + Convert.ToDouble(lp.UitbetaaldeUren.Replace('.', ','))).ToString();
                        // Marks the target as having received moved payments; Retired.LoonPeriodes
                        // keeps such periods.
                        lp_Previous.PostPayment_Processor = true;
                        HandledPeriods.Add(lp.AfwijkendLoontijdvak.Periode + "|" + persoon_ToSend.LoonNr);
                    }

                    foreach (Premie p_Previous in lp_Previous.Premies.Values)
                    {
                        // Matching is on CodeFonds, not CodeDeelfonds, and only the first match
                        // receives the amount. The source Deelfondsbedrag becomes "0", which is
                        // what the second pass checks.
                        if (p.CodeFonds == p_Previous.CodeFonds)
                        {
                            p_Previous.Deelfondsbedrag = (Convert.ToDouble(p_Previous.Deelfondsbedrag) + Convert.ToDouble(p.Deelfondsbedrag)).ToString();
                            p.Deelfondsbedrag = "0";
                            p.Verschil = "0";
                            ret = true;
                            break;
                        }
                    }
                    // The target's employee totals are refreshed even when no premium matched.
                    WerknemerControletotalen(lp_Previous);
                }
                return ret;
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.PostPayment:Persoon\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
                return false;
            }
        }

        private bool WerknemerControletotalen(LoonPeriode lp_ToSend)
        {
            try
            {
                lp_ToSend.WerknemerControletotalen.AantalPremieRecords = (lp_ToSend.Premies.Count).ToString();
                lp_ToSend.WerknemerControletotalen.TotalePremiesWN = lp_ToSend.Premies.TotalePremiesWN();
                return true;
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.PostPayment:WerknemerControletotalen\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
                return false;
            }
        }

        private bool WerkgeverControletotalen(Werkgever w_ToSend)
        {
            try
            {
                w_ToSend.WerkgeverControletotalen.AantalPersonen = (w_ToSend.Personen.Count).ToString();
                w_ToSend.WerkgeverControletotalen.TotalePremiesWG = w_ToSend.Personen.TotaalPremiesWG();
                return true;
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.PostPayment:WerkgeverControletotalen\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
                return false;
            }
        }

        /// <summary>
        /// Returns the pay period with the highest Periode below Period_New that is not itself a
        /// PostPayment period. For example, periods 2, 5 and 7 with Period_New 6 give 5. On ties
        /// the first period found is kept, and null is returned when none qualifies or a Periode is
        /// not numeric.
        /// </summary>
        private LoonPeriode LastToSend_LoonPeriode(Persoon persoon_ToSend)
        {
            LoonPeriode ret;
            try
            {
                ret = null;
                foreach (ArbeidsVerhouding a in persoon_ToSend.ArbeidsVerhoudingen.Values)
                    foreach (KenmerkenAV k in a.KenmerkenAVen.Values)
                        foreach (LoonPeriode l in k.Loonperiodes.Values)
                            if (ret == null)
                            {
                                if (Convert.ToInt32(l.AfwijkendLoontijdvak.Periode) < Period_New && !l.PostPayment)
                                    ret = l;
                            }
                            else if (Convert.ToInt32(ret.AfwijkendLoontijdvak.Periode) < Convert.ToInt32(l.AfwijkendLoontijdvak.Periode) && Convert.ToInt32(l.AfwijkendLoontijdvak.Periode) < Period_New && !l.PostPayment)
                                ret = l;
                return ret;
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.PostPayment:LastToSend_LoonPeriode\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
                return null;
            }
        }

        /// <summary>
        /// Positions of the parts in a ';'-separated post-payment key, from Zending id down to fund
        /// code. BeginEindDatumAfwLTV is a single part used directly as the Loonperiodes key.
        /// </summary>
        private enum KP
        {
            BerichtId = 0,
            Aansluitnummer = 1,
            BSN = 2,
            DatumInDienst = 3,
            DatumIngang = 4,
            BeginEindDatumAfwLTV = 5,
            CodeDeelfonds = 6,
        }
    }
}

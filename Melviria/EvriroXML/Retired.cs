/*
 * Removes retired persons from the Zending stored under key -1 of zendingen_ToSend, when their pay
 * periods give no reason to report them and they never appeared for the same employer in
 * zendingen_Sended. ArbeidsVerhoudingen, KenmerkenAVen and LoonPeriodes walk down one person's
 * tree and AND their results. True means every pay period justifies keeping the person, and any
 * empty level gives false. Personen checks the sent Zendingen before queuing a removal, and
 * Werkgevers then refreshes each employer's control totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melviria.EvriroXML;

namespace Melviria.EvriroXML
{
    public class Retired
    {
        public bool Zendingen(Zendingen zendingen_ToSend, Zendingen zendingen_Sended)
        {
            try
            {
                // Only the Zending under key -1 is examined; other entries of zendingen_ToSend are
                // left as they are.
                return Werkgevers(zendingen_ToSend[-1], zendingen_Sended);
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.Retired:Zendingen\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
                return false;
            }
        }

        private bool Werkgevers(Zending zending_ToSend, Zendingen zendingen_Sended)
        {
            bool ret = false;

            try
            {
                foreach (Werkgever w in zending_ToSend.Werkgevers.Values)
                {
                    // ret is overwritten for each employer, so the result is that of the last
                    // employer, and false when there are none.
                    ret = Personen(w, zendingen_Sended);
                    // Refreshed after the removals, so AantalPersonen matches the persons left.
                    WerkgeverControletotalen(w);
                }
                return ret;
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.Retired:Werkgevers\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
                return false;
            }
        }

        private bool Personen(Werkgever w_ToSend, Zendingen zendingen_Sended)
        {
            try
            {
                // The && only evaluates the person tree for retired persons, and only those whose
                // tree yields false go on to the search of sent Zendingen.
                foreach (Persoon p in w_ToSend.Personen.Values)
                    if (p.Retired && !ArbeidsVerhoudingen(p))
                    {
                        bool Found = false;
                        foreach (Zending z in zendingen_Sended.Values)
                        {
                            // A person already sent under the same Aansluitingsnummer in any sent
                            // Zending is kept; the search stops at the first hit.
                            if (z.Werkgevers.ContainsKey(w_ToSend.Aansluitingsnummer) && z.Werkgevers[w_ToSend.Aansluitingsnummer].Personen.ContainsKey(p.BSN))
                            {
                                Found = true;
                                break;
                            }
                        }
                        if (!Found)
                            w_ToSend.Personen.Removals.Add(p.BSN);
                    }

                // Removal is deferred until after the loop, and Removals is reset so a later pass
                // starts with an empty list.
                foreach (string BSN in w_ToSend.Personen.Removals)
                    w_ToSend.Personen.Remove(BSN);
                w_ToSend.Personen.Removals = new List<string>();
                return true;
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.Retired:Personen\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
                return false;
            }
        }

        private bool ArbeidsVerhoudingen(Persoon p_ToSend)
        {
            bool ret = false;
            bool res = true;
            try
            {
                // No employments means nothing to report, so the person becomes a removal
                // candidate.
                if (p_ToSend.ArbeidsVerhoudingen.Count == 0)
                    return false;

                foreach (ArbeidsVerhouding a in p_ToSend.ArbeidsVerhoudingen.Values)
                {
                    ret = KenmerkenAVen(a);
                    // Same as res &= ret: results true, false, true give false.
                    res = res ? ret : false;
                }
                return res;
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.Retired:ArbeidsVerhoudingen\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
                return false;
            }
        }

        private bool KenmerkenAVen(ArbeidsVerhouding a_ToSend)
        {
            bool ret = false;
            bool res = true;
            try
            {
                if (a_ToSend.KenmerkenAVen.Count == 0)
                    return false;

                foreach (KenmerkenAV k in a_ToSend.KenmerkenAVen.Values)
                {
                    // The leave date comes from the ArbeidsVerhouding and is applied to every pay
                    // period of each KenmerkenAV.
                    ret = LoonPeriodes(k, a_ToSend.DatumUitDienst);
                    res = res ? ret : false;
                }
                return res;
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.Retired:KenmerkenAVen\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
                return false;
            }
        }

        /// <summary>
        /// True only if a date cannot be read or every pay period either starts on or before the
        /// leave date, received moved-in late payments, or still holds premiums.
        /// </summary>
        private bool LoonPeriodes(KenmerkenAV k_ToSend, string DatumUitDienst)
        {
            bool ret = false;
            bool res = true;
            try
            {
                if (k_ToSend.Loonperiodes.Count == 0)
                    return false;

                foreach (LoonPeriode l in k_ToSend.Loonperiodes.Values)
                {
                    // Dates are parsed as ddMMyyyy, e.g. "31122023" gives 31 Dec 2023; a shorter
                    // or empty string throws and the whole check returns true so the person is kept.
                    DateTime outDate = new DateTime(Convert.ToInt32(DatumUitDienst.Substring(4, 4)), Convert.ToInt32(DatumUitDienst.Substring(2, 2)), Convert.ToInt32(DatumUitDienst.Substring(0, 2)));
                    DateTime startDate = new DateTime(Convert.ToInt32(l.AfwijkendLoontijdvak.BegindatumAfwLTV.Substring(4, 4)), Convert.ToInt32(l.AfwijkendLoontijdvak.BegindatumAfwLTV.Substring(2, 2)), Convert.ToInt32(l.AfwijkendLoontijdvak.BegindatumAfwLTV.Substring(0, 2)));
                    // A period starting on or before the leave date is kept: leave "31122023" and
                    // start "01122023" give true.
                    if (outDate >= startDate)
                    {
                        ret = true;
                        res = res ? ret : false;
                    }
                    else if (l.PostPayment_Processor)
                    {
                        // A period after the leave date is still kept if PostPayment moved
                        // payments into it.
                        ret = true;
                        res = res ? ret : false;
                    }
                    else
                    {
                        // Otherwise only premiums keep it. An empty period after the leave date
                        // makes the whole result false, and the person can be removed.
                        ret = (l.Premies.Count == 0) ? false : true;
                        res = res ? ret : false;
                    }
                }
                return res;
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.Retired:LoonPeriodes\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
                return true;
            }
        }

        private bool WerkgeverControletotalen(Werkgever w_ToSend)
        {
            try
            {
                // Recomputed after the removals in Personen, so both values describe the pruned
                // employer.
                w_ToSend.WerkgeverControletotalen.AantalPersonen = (w_ToSend.Personen.Count).ToString();
                w_ToSend.WerkgeverControletotalen.TotalePremiesWG = w_ToSend.Personen.TotaalPremiesWG();
                return true;
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.Retired:WerkgeverControletotalen\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
                return false;
            }
        }
    }
}

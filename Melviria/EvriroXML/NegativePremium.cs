using System;
using System.Collections.Generic;

namespace Melviria.EvriroXML
{
    /// <summary>
    /// Settles the premiums that Fill found below zero against the same fund's premium of the
    /// employee's latest earlier pay period in the outgoing submission, and reports what cannot
    /// be settled.
    /// </summary>
    public class NegativePremium
    {
        public bool Zendingen(Zendingen zendingen_ToSend)
        {
            // ret holds one key's result and res the combined result, which stays true when no key
            // is processed and once false stays false.
            bool ret = false;
            bool res = true;
            try
            {
                // Keys are "BerichtId;Aansluitnummer;BSN;DatumInDienst;DatumIngang;BeginEind;CodeDeelfonds".
                foreach (string x in Log.NegativePremiumKeys)
                {
                    string[] keyParts = x.Split(';');
                    // Only keys with exactly seven parts are processed; others are skipped without
                    // a message.
                    if (keyParts.GetUpperBound(0) == (int)KP.CodeDeelfonds)
                    {
                        // A BerichtId, Aansluitnummer or BSN that isn't in the submission throws,
                        // which ends the loop and returns false.
                        Werkgever w = zendingen_ToSend[Convert.ToInt32(keyParts[(int)KP.BerichtId])].Werkgevers[keyParts[(int)KP.Aansluitnummer]];
                        ret = Persoon(w.Personen[keyParts[(int)KP.BSN]], keyParts);
                        res = res ? ret : false;
                        // Employer totals are refreshed because premium amounts changed.
                        w.WerkgeverControletotalen.TotalePremiesWG = w.Personen.TotaalPremiesWG();
                    }
                }
                // False if any premium stays negative, but every key is still processed.
                return res;
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.NegativePremium:Zendingen\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
                return false;
            }
        }

        public bool Persoon(Persoon persoon_ToSend, string[] keyParts)
        {
            try
            {
                // The key's date parts look up the employment, its characteristics record and the
                // pay period by their string keys.
                LoonPeriode lp = persoon_ToSend.ArbeidsVerhoudingen[keyParts[(int)KP.DatumInDienst]].KenmerkenAVen[keyParts[(int)KP.DatumIngang]].Loonperiodes[keyParts[(int)KP.BeginEindDatumAfwLTV]];
                Premie p = lp.Premies[keyParts[(int)KP.CodeDeelfonds]];
                double negative = Convert.ToDouble(p.Deelfondsbedrag);

                // Earlier periods of the same fund absorb the negative amount, latest first, each
                // down to zero at most.
                foreach (LoonPeriode lp_Previous in EarlierPeriods(persoon_ToSend, Convert.ToInt32(lp.AfwijkendLoontijdvak.Periode)))
                {
                    // Stops once nothing is left to settle; a premium that isn't negative leaves
                    // the loop at once and is only rewritten.
                    if (negative >= 0) break;
                    if (!lp_Previous.Premies.ContainsKey(p.CodeDeelfonds)) continue;
                    Premie previous = lp_Previous.Premies[p.CodeDeelfonds];
                    double available = Convert.ToDouble(previous.Deelfondsbedrag);
                    // Zero or negative earlier amounts are passed over, so settling never takes a
                    // period below zero.
                    if (available <= 0) continue;

                    // Example: -30 against a latest earlier period of 20 and the one before it of
                    // 50 leaves 0 in the first, 40 in the second, and -30 ends at 0.
                    double settled = Math.Min(available, -negative);
                    previous.Deelfondsbedrag = (available - settled).ToString();
                    previous.Verschil = previous.Deelfondsbedrag;
                    negative += settled;
                    WerknemerControletotalen(lp_Previous);
                }
                // The remaining amount is written back even when only part of it was settled.
                p.Deelfondsbedrag = negative.ToString();
                p.Verschil = p.Deelfondsbedrag;
                WerknemerControletotalen(lp);

                // Any remainder is reported with the person's BSN and external pay number, and the
                // key counts as failed.
                if (negative < 0)
                {
                    Log.Messages.Add("Voor de Persoon(BSN: " + persoon_ToSend.BSN + " LoonNr: " + persoon_ToSend.LoonNrExtern + ") kan een negatieve premie " + p.CodeDeelfonds + " van €" + negative.ToString("0.00") + " niet verrekend worden.\r\n");
                    return false;
                }
                return true;
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.NegativePremium:Persoon\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
                return false;
            }
        }

        /// <summary>
        /// Recomputes the record count and employee total of one period from its premiums.
        /// </summary>
        private void WerknemerControletotalen(LoonPeriode lp_ToSend)
        {
            lp_ToSend.WerknemerControletotalen.AantalPremieRecords = (lp_ToSend.Premies.Count).ToString();
            lp_ToSend.WerknemerControletotalen.TotalePremiesWN = lp_ToSend.Premies.TotalePremiesWN();
        }

        /// <summary>
        /// The employee's pay periods before the given period, latest first.
        /// </summary>
        private List<LoonPeriode> EarlierPeriods(Persoon persoon_ToSend, int period)
        {
            // Collects periods across every employment and characteristics record of the person,
            // so periods of other employments can absorb the amount too.
            List<LoonPeriode> earlier = new List<LoonPeriode>();
            foreach (ArbeidsVerhouding a in persoon_ToSend.ArbeidsVerhoudingen.Values)
                foreach (KenmerkenAV k in a.KenmerkenAVen.Values)
                    foreach (LoonPeriode l in k.Loonperiodes.Values)
                        if (Convert.ToInt32(l.AfwijkendLoontijdvak.Periode) < period)
                            earlier.Add(l);
            // Sorts descending by period number; List.Sort is not stable, so periods with equal
            // numbers come in no fixed order.
            earlier.Sort((a, b) => Convert.ToInt32(b.AfwijkendLoontijdvak.Periode).CompareTo(Convert.ToInt32(a.AfwijkendLoontijdvak.Periode)));
            return earlier;
        }

        /// <summary>
        /// Positions of the parts in a ';'-separated premium key.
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

/*
 * Prunes a tree of Zendingen from the bottom up, so that entries left without children disappear.
 * The tree runs from Zending through Werkgever, Persoon, ArbeidsVerhouding, KenmerkenAV and
 * LoonPeriode down to Premie. Each level first cleans its children through the next method, then
 * queues its own now-empty children in that collection's Removals list. It removes them after the
 * loop and resets Removals to an empty list. Control totals are recomputed after pruning, per pay
 * period and per employer. Zending stores the ToSend flag, which LoonPeriode reads further down,
 * and each method catches and logs its own exceptions, so a failure at one level does not stop its
 * parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melviria.EvriroXML
{
    public class CleanUp
    {
        //Properties
        private int SelectedPeriod { get; set; }
        private bool Supplementary { get; set; }
        private bool ToSend { get; set; }
        //Methodes
        public CleanUp(bool supplementary, int selectedPeriod)
        {
            Supplementary = supplementary;
            SelectedPeriod = selectedPeriod;
        }

        /// <summary>
        /// Removals are only queued inside the loop and applied afterwards, so the collection is
        /// not changed while its Values are being enumerated.
        /// </summary>
        public void Zending(Zendingen zendingen, bool toSend)
        {
            try
            {
                ToSend = toSend;
                foreach (Zending z in zendingen.Values)
                {
                    // Example: a Premie with both amounts "0" is dropped. If it was the only one,
                    // its LoonPeriode is empty and, with ToSend false, removed. The emptiness can
                    // then climb through KenmerkenAV, ArbeidsVerhouding, Persoon and Werkgever up
                    // to this Zending.
                    Werkgever(z);
                    if (z.Werkgevers.Count == 0)
                        zendingen.Removals.Add(z.BerichtId);
                }

                foreach (int BerichtId in zendingen.Removals)
                    zendingen.Remove(BerichtId);
                zendingen.Removals = new List<int>();
            }
            catch (Exception Ex)
            {
                // The message is tagged with class and method name, and the stack trace is added
                // only when Log.StackTrace is on.
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.CleanUp:Zending\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
            }
        }

        public void Werkgever(Zending z)
        {
            try
            {
                foreach (Werkgever w in z.Werkgevers.Values)
                {
                    Persoon(w);
                    if (w.Personen.Count == 0)
                        z.Werkgevers.Removals.Add(w.Aansluitingsnummer);
                }

                foreach (string Aansluitingsnummer in z.Werkgevers.Removals)
                    z.Werkgevers.Remove(Aansluitingsnummer);
                z.Werkgevers.Removals = new List<string>();

                // Totals are computed only after empty persons are gone, so AantalPersonen counts
                // exactly the persons that remain.
                foreach (Werkgever w in z.Werkgevers.Values)
                    WerkgeverControletotalen(w);
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.CleanUp:Werkgever\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
            }
        }

        public void Persoon(Werkgever w)
        {
            try
            {
                foreach (Persoon p in w.Personen.Values)
                {
                    ArbeidsVerhouding(p);
                    if (p.ArbeidsVerhoudingen.Count == 0)
                        w.Personen.Removals.Add(p.BSN);
                }

                foreach (string BSN in w.Personen.Removals)
                    w.Personen.Remove(BSN);
                w.Personen.Removals = new List<string>();
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.CleanUp:Persoon\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
            }
        }

        public void ArbeidsVerhouding(Persoon p)
        {
            try
            {
                foreach (ArbeidsVerhouding a in p.ArbeidsVerhoudingen.Values)
                {
                    KenmerkenAV(a);
                    if (a.KenmerkenAVen.Count == 0)
                        p.ArbeidsVerhoudingen.Removals.Add(a.DatumInDienst);
                }

                foreach (string DatumInDienst in p.ArbeidsVerhoudingen.Removals)
                    p.ArbeidsVerhoudingen.Remove(DatumInDienst);
                p.ArbeidsVerhoudingen.Removals = new List<string>();
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.CleanUp:ArbeidsVerhouding\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
            }
        }

        public void KenmerkenAV(ArbeidsVerhouding a)
        {
            try
            {
                foreach (KenmerkenAV k in a.KenmerkenAVen.Values)
                {
                    LoonPeriode(k);
                    // A KenmerkenAV without pay periods is still kept when its ArbeidsVerhouding
                    // is marked Changed. The flag sits on the parent, so it protects every
                    // KenmerkenAV of that ArbeidsVerhouding.
                    if (k.Loonperiodes.Count == 0 && !a.Changed)
                        a.KenmerkenAVen.Removals.Add(k.DatumIngang);
                }

                foreach (string DatumIngang in a.KenmerkenAVen.Removals)
                    a.KenmerkenAVen.Remove(DatumIngang);
                a.KenmerkenAVen.Removals = new List<string>();
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.CleanUp:KenmerkenAV\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
            }
        }

        public void LoonPeriode(KenmerkenAV k)
        {
            try
            {
                foreach (LoonPeriode l in k.Loonperiodes.Values)
                {
                    Premie(l);
                    // The removal key joins begin and end date with '|', so Remove only finds the
                    // pay period if the collection is keyed in that same form.
                    if (l.Premies.Count == 0)
                        k.Loonperiodes.Removals.Add(l.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + l.AfwijkendLoontijdvak.EinddatumAfwLTV);
                }

                // With ToSend true, empty pay periods are kept and the queued keys are simply
                // discarded when Removals is reset. The KenmerkenAV above then keeps at least one
                // pay period and survives.
                foreach (string AfwLTV in k.Loonperiodes.Removals)
                    if(!ToSend)
                        k.Loonperiodes.Remove(AfwLTV);
                k.Loonperiodes.Removals = new List<string>();

                // Runs for every remaining pay period, including empty ones kept because of
                // ToSend, which then get AantalPremieRecords "0".
                foreach (LoonPeriode l in k.Loonperiodes.Values)
                    WerknemerControletotalen(l);
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.CleanUp:LoonPeriode\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
            }
        }

        private void Premie(LoonPeriode lp)
        {
            try
            {
                foreach (Premie p in lp.Premies.Values)
                {
                    // The test is on the exact string "0", so a premium is dropped only when both
                    // amounts are stored that way. For example, Deelfondsbedrag "0" with
                    // DeelfondsBedragVorige "12.50" stays.
                    if (p.Deelfondsbedrag == "0" && p.DeelfondsBedragVorige == "0")
                        lp.Premies.Removals.Add(p.CodeDeelfonds);
                }

                foreach (string CodeDeelfonds in lp.Premies.Removals)
                    lp.Premies.Remove(CodeDeelfonds);
                lp.Premies.Removals = new List<string>();
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.CleanUp:Premie\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
            }
        }

        private void WerknemerControletotalen(LoonPeriode lp)
        {
            try
            {
                // Taken after Premie has pruned zero premiums, so count and total reflect only the
                // premiums that remain.
                lp.WerknemerControletotalen.AantalPremieRecords = (lp.Premies.Count).ToString();
                lp.WerknemerControletotalen.TotalePremiesWN = lp.Premies.TotalePremiesWN();
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.CleanUp:WerknemerControletotalen\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
            }
        }

        private void WerkgeverControletotalen(Werkgever w)
        {
            try
            {
                w.WerkgeverControletotalen.AantalPersonen = (w.Personen.Count).ToString();
                w.WerkgeverControletotalen.TotalePremiesWG = w.Personen.TotaalPremiesWG();
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.CleanUp:WerkgeverControletotalen\t");
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
            }
        }
    }
}

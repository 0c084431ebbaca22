/*
 * Walks every employer of every submission in the outgoing set and, below each employer, every pay
 * period of every employment and characteristics record, replacing each amount, hour count and
 * premium with what Validate.Format returns for it. The second argument to Format names the rule
 * as "Class.Field". The objects passed in are changed in place. An exception anywhere ends the
 * walk, is logged and gives false; values formatted before it keep their new form.
 */
using System;

namespace Melviria.EvriroXML
{
    /// <summary>
    /// Last step of the audit: puts the amounts and hours of the outgoing submission in the format
    /// of their validation rule, so amounts "in centen" become whole cents and UitbetaaldeUren
    /// gets two decimals.
    /// </summary>
    public class ApplyFormat
    {
        /// <summary>
        /// Supplied once by the constructor and used for every field of every call.
        /// </summary>
        private Validate Validate { get; set; }

        public ApplyFormat(Validate validate)
        {
            Validate = validate;
        }

        public bool Zendingen(Zendingen zendingen_ToSend)
        {
            try
            {
                foreach (Zending z in zendingen_ToSend.Values)
                    foreach (Werkgever w in z.Werkgevers.Values)
                    {
                        // The employer total is formatted once per employer, before the periods of
                        // its persons.
                        w.WerkgeverControletotalen.TotalePremiesWG = Validate.Format(w.WerkgeverControletotalen.TotalePremiesWG, "WerkgeverControletotalen.TotalePremiesWG");
                        foreach (Persoon p in w.Personen.Values)
                            foreach (ArbeidsVerhouding a in p.ArbeidsVerhoudingen.Values)
                                foreach (KenmerkenAV k in a.KenmerkenAVen.Values)
                                    foreach (LoonPeriode lp in k.Loonperiodes.Values)
                                        LoonPeriode(lp);
                    }
                return true;
            }
            catch (Exception Ex)
            {
                Log.Exceptions.Add(Ex.Message + ", " + Ex.Source + ", Audit.ApplyFormat:Zendingen\t");
                // The stack trace is logged only when Log.StackTrace is set.
                if (Log.StackTrace) { Log.Exceptions.Add(Ex.StackTrace + "\t"); }
                return false;
            }
        }

        private void LoonPeriode(LoonPeriode lp)
        {
            lp.FBOLoonsom = Validate.Format(lp.FBOLoonsom, "LoonPeriode.FBOLoonsom");
            lp.AantalDagenWFSV = Validate.Format(lp.AantalDagenWFSV, "LoonPeriode.AantalDagenWFSV");
            lp.PensioengevendLoon = Validate.Format(lp.PensioengevendLoon, "LoonPeriode.PensioengevendLoon");
            lp.UitbetaaldeUren = Validate.Format(lp.UitbetaaldeUren, "LoonPeriode.UitbetaaldeUren");
            lp.WerknemerControletotalen.TotalePremiesWN = Validate.Format(lp.WerknemerControletotalen.TotalePremiesWN, "WerknemerControletotalen.TotalePremiesWN");
            foreach (Premie pr in lp.Premies.Values)
                pr.Deelfondsbedrag = Validate.Format(pr.Deelfondsbedrag, "Premie.Deelfondsbedrag");
        }
    }
}

/*
 * Fills in missing wage periods and premiums in a tree of zendingen before they are sent. Zending
 * walks down through werkgevers, personen, arbeidsverhoudingen and kenmerken, with each level
 * looping over its children and passing each one to the next method. At the bottom, LoonPeriode
 * checks every period number from the first to the new period against the kenmerk's loonperiodes.
 * A missing period that overlaps the kenmerk's active dates is added with zero amounts. Premie
 * then makes sure each period found or added has the BPFSGB and FBORAS premiums.
 */
using System;

namespace Melviria.EvriroXML
{
    public class PaymentPeriod
    {
        /// <summary>
        /// These four values are fixed at construction and used only by LoonPeriode. The two period
        /// numbers give the inclusive range to check, and the declaration type and year go to
        /// Methods.DeterminePeriodeDates to get each period's dates.
        /// </summary>
        private Enums.DeclarationTypes DeclarationType { get; set; }

        private int Period_First { get; set; }

        private int Period_New { get; set; }

        private int Year { get; set; }

        public PaymentPeriod(
            Enums.DeclarationTypes declarationType,
            int period_First,
            int period_New,
            int year
        )
        {
            this.DeclarationType = declarationType;
            this.Period_First = period_First;
            this.Period_New = period_New;
            this.Year = year;
        }

        /// <summary>
        /// Doorloop alle zendingen
        /// </summary>
        public void Zending(
            Zendingen zendingen_ToSend
        )
        {
            try
            {
                foreach (Zending zending in zendingen_ToSend.Values)
                {
                    this.Werkgever(zending);
                }
            }
            catch (Exception e)
            {
                // Werkgever catches its own exceptions, so this catch handles failures in
                // enumerating zendingen_ToSend. It logs the message with a method tag, and also
                // the stack trace when Log.StackTrace is set; the nested levels follow the same
                // pattern, so a failing branch does not stop its siblings.
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Audit.PaymentPeriod:Zending\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
            }
        }

        /// <summary>
        /// Doorloop alle werkgevers binnen een zending
        /// </summary>
        public void Werkgever(Zending z_ToSend)
        {
            try
            {
                foreach (Werkgever werkgever in z_ToSend.Werkgevers.Values)
                {
                    this.Persoon(werkgever);
                }
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Audit.PaymentPeriod:Werkgever\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
            }
        }

        /// <summary>
        /// Doorloop alle personen binnen een werkgever
        /// </summary>
        public void Persoon(Werkgever w_ToSend)
        {
            try
            {
                foreach (Persoon persoon in w_ToSend.Personen.Values)
                {
                    this.ArbeidsVerhouding(persoon);
                }
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Audit.PaymentPeriod:Persoon\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
            }
        }

        /// <summary>
        /// Doorloop alle arbeidsverhoudingen binnen een persoon
        /// </summary>
        public void ArbeidsVerhouding(Persoon p_ToSend)
        {
            try
            {
                foreach (ArbeidsVerhouding arbeidsVerhouding in p_ToSend.ArbeidsVerhoudingen.Values)
                {
                    this.KenmerkenAV(arbeidsVerhouding);
                }
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Audit.PaymentPeriod:ArbeidsVerhouding\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
            }
        }

        /// <summary>
        /// Doorloop alle kenmerken binnen een arbeidsverhouding
        /// </summary>
        public void KenmerkenAV(ArbeidsVerhouding a_ToSend)
        {
            try
            {
                foreach (KenmerkenAV kenmerken in a_ToSend.KenmerkenAVen.Values)
                {
                    // DatumUitDienst belongs to the arbeidsverhouding, not to the kenmerk, so it
                    // is passed down here so that LoonPeriode can cap the end dates of added
                    // periods.
                    this.LoonPeriode(kenmerken, a_ToSend.DatumUitDienst);
                }
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Audit.PaymentPeriod:KenmerkenAV\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
            }
        }

        /// <summary>
        /// Vul ontbrekende Loonperiodes binnen een kenmerk aan
        /// </summary>
        public void LoonPeriode(KenmerkenAV k_ToSend, string datumUitDienst)
        {
            try
            {
                Boolean tempFound = false;

                // The range is inclusive: with Period_First 1 and Period_New 3, periods 1, 2 and 3
                // are checked. If Period_First is greater than Period_New, nothing is filled.
                for (int period = Period_First; period <= Period_New; period++)
                {
                    // Periodeloon staat in bestand
                    tempFound = false;
                    foreach (LoonPeriode loonperiode in k_ToSend.Loonperiodes.Values)
                    {
                        // Periode is stored as text, so the loop counter is compared through
                        // ToString; a stored "3" matches period 3, but "03" would not.
                        if (loonperiode.AfwijkendLoontijdvak.Periode == period.ToString())
                        {
                            tempFound = true;
                            this.Premie(loonperiode);
                            // Stopping at the first match means Premie runs at most once per
                            // period.
                            break;
                        }
                    }

                    

                    // Periodeloon staat niet in bestand
                    if (!tempFound)
                    {
                        // Begin- en einddatum periode bepalen
                        DateTime beginDatum_Periode = Methods.DeterminePeriodeDates(this.DeclarationType, Enums.DateType.StartDate, this.Year, period);
                        DateTime eindDatum_Periode = Methods.DeterminePeriodeDates(this.DeclarationType, Enums.DateType.EndDate, this.Year, period);

                        // DatumIngang is read as ddMMyyyy: characters 0-1 are the day, 2-3 the
                        // month and 4-7 the year, so "15022014" becomes 15 February 2014. A
                        // malformed string throws, the catch below logs it, and the remaining
                        // periods of this kenmerk are not filled.
                        DateTime datumIngang_KenmerkenAV = new DateTime(Convert.ToInt32(k_ToSend.DatumIngang.Substring(4, 4)), Convert.ToInt32(k_ToSend.DatumIngang.Substring(2, 2)), Convert.ToInt32(k_ToSend.DatumIngang.Substring(0, 2)));
                        DateTime datumUitDienst_KenmerkenAV;
                        // An empty datumUitDienst means no end of employment, so the period's end
                        // date is used and the end-date clamp below has no effect.
                        if (datumUitDienst != "")
                        {
                            datumUitDienst_KenmerkenAV = new DateTime(Convert.ToInt32(datumUitDienst.Substring(4, 4)), Convert.ToInt32(datumUitDienst.Substring(2, 2)), Convert.ToInt32(datumUitDienst.Substring(0, 2)));
                        }
                        else
                        {
                            datumUitDienst_KenmerkenAV = eindDatum_Periode;
                        }
                        
                        //begin en einddatum van loonperiode vergelijken met begin en einddatun van KenmerkenAV en indien buiten datum uit dienst
                        //anders wordt KenmerkenAV met datumIngang 01020014 en datum Einde 02020014 niet gezien als een 'datanummer_periode'
                        //als Periode 2 start op 01-02-2014 en eindigt op 28-02-2014 maar de KenmerkenAv worden op 02-02-2014 afgesloten
                        if (beginDatum_Periode <= datumUitDienst_KenmerkenAV && datumIngang_KenmerkenAV <= eindDatum_Periode)
                        {
                    
                            // Clamp the period to its overlap with the kenmerk's active dates. For
                            // example, if the period runs from 01-02-2014 to 28-02-2014 and the
                            // kenmerk starts on 15-02-2014 with no uitdienst date, the begin moves
                            // to 15-02-2014 and the end stays 28-02-2014.
                            if (beginDatum_Periode < datumIngang_KenmerkenAV)
                            {
                                beginDatum_Periode = datumIngang_KenmerkenAV;
                            }
                            if (eindDatum_Periode > datumUitDienst_KenmerkenAV)
                            {
                                eindDatum_Periode = datumUitDienst_KenmerkenAV;
                            }

                            // The add happens only after the search over Loonperiodes has
                            // finished, so the collection is not changed while it is being
                            // enumerated. The dates are formatted as ddMMyyyy, the same layout
                            // that is parsed above.
                            LoonPeriode newLoonperiode = k_ToSend.Loonperiodes.Add(beginDatum_Periode.ToString("ddMMyyyy"), eindDatum_Periode.ToString("ddMMyyyy"));
                            newLoonperiode.AfwijkendLoontijdvak.Periode = period.ToString();
                            // All amounts are set to the string "0", so the added period carries
                            // no wage values.
                            newLoonperiode.FBOLoonsom = "0";
                            newLoonperiode.AantalDagenWFSV = "0";
                            newLoonperiode.PensioengevendLoon = "0";
                            newLoonperiode.UitbetaaldeUren = "0";
                            // Premie is called on both found and added periods, so every period
                            // left in the range after this loop has both premium codes.
                            this.Premie(newLoonperiode);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Audit.PaymentPeriod:LoonPeriode\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
            }
        }

        /// <summary>
        /// Vul ontbrekende premies binnen een periode aan
        /// </summary>
        public void Premie(LoonPeriode lp)
        {
            try
            {
                // Each code is added only when it is absent, so existing premiums keep their
                // amounts. CodeDeelfonds, read back from the new Premie, selects the FondsenTabel
                // entry for the fund code and name. If the first code's lookup throws, the catch
                // also skips the FBORAS step.
                if (!lp.Premies.ContainsKey("BPFSGB"))
                {
                    Premie p = lp.Premies.Add("BPFSGB");
                    p.CodeFonds = CodeProperty.FondsenTabel[p.CodeDeelfonds].ToFonds();
                    p.NaamDeelfonds = CodeProperty.FondsenTabel[p.CodeDeelfonds].ToNaam();
                    p.Deelfondsbedrag = "0";
                    p.DeelfondsBedragVorige = "0";
                    p.Verschil = "0";
                }

                if (!lp.Premies.ContainsKey("FBORAS"))
                {
                    Premie p = lp.Premies.Add("FBORAS");
                    p.CodeFonds = CodeProperty.FondsenTabel[p.CodeDeelfonds].ToFonds();
                    p.NaamDeelfonds = CodeProperty.FondsenTabel[p.CodeDeelfonds].ToNaam();
                    p.Deelfondsbedrag = "0";
                    p.DeelfondsBedragVorige = "0";
                    p.Verschil = "0";
                }
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Audit.PaymentPeriod:Premie\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
            }
        }
    }
}

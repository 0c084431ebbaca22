/*
 * Reduces the zendingen already sent for a year to their latest reported state, then merges them
 * into one zending. Zendingen first calls MaxBerichtId_ByPeriod, which reads the highest BerichtId
 * for each combination of person, arbeidsverhouding, kenmerk, period and premium code into a
 * Berichten_Sended tree keyed in the same order. It then walks each zending down through
 * werkgevers, personen, arbeidsverhoudingen, kenmerken, loonperiodes and premies. Any node the
 * tree does not list under that zending's BerichtId is dropped, so each zending keeps only what it
 * was the latest message for. Join_Zendingen_Sended then folds what is left into a single zending
 * under key -1, which replaces the caller's collection.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Melviria.EvriroXML
{
    public class Sended
    {
        /// <summary>
        /// Returns false when the lookup, the pruning or the join throws. Otherwise it returns true
        /// only if every nested pruning step reported success. zendingen_Sended is passed by ref
        /// because the join replaces it with a new collection.
        /// </summary>
        public Boolean Zendingen(Melviria.DataAccessLayer dalCor, Int32 year, Enums.DeclarationTypes declarationType, ref Zendingen zendingen_Sended)
        {
            Boolean tempSucceeded;
            Boolean succeeded = true;

            Berichten_Sended berichten;

            try
            {
                // Bepaal maximale BerichtId per periode
                if (!this.MaxBerichtId_ByPeriod(dalCor, year, declarationType, out berichten)) return false;

                // Verwijder zendingen die niet het laatste bericht per periode bevatten
                foreach (Zending zending in zendingen_Sended.Values)
                {
                    // A zending whose BerichtId is not the highest for any combination is queued
                    // in Removals instead of being removed inside the loop, which would change the
                    // collection being enumerated. BerichtId is compared as text because the tree
                    // is keyed by the ToString of the database value.
                    if (!berichten.ContainsKey(zending.BerichtId.ToString()))
                        zendingen_Sended.Removals.Add(zending.BerichtId);
                    else
                    {
                        tempSucceeded = this.Werkgevers(zending, berichten[zending.BerichtId.ToString()]);
                        // Once succeeded is false it stays false, but the loop still prunes the
                        // remaining zendingen.
                        succeeded = succeeded ? tempSucceeded : false;
                    }
                }
                // Removal runs after the enumeration has finished. Removals is then replaced with
                // an empty list so that a later pass does not try to remove these ids again.
                foreach (Int32 berichtId in zendingen_Sended.Removals)
                    zendingen_Sended.Remove(berichtId);
                zendingen_Sended.Removals = new List<Int32>();
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Audit.Sended:Zendingen\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");
                return false;
            }
           
            // The join runs only if the pruning block finished without an exception. A failed join
            // returns false even when the pruning succeeded.
            try
            {
                // Verzamel dubbele zendingen in nieuwe zending
                if (!this.Join_Zendingen_Sended(ref zendingen_Sended)) return false;

                return succeeded;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Audit.Sended:Zendingen\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");

                return false;
            }
        }

        /// <summary>
        /// Werkgevers are not filtered because the sent tree has no employer level; each
        /// werkgever's personen are checked against the same bericht.
        /// </summary>
        private Boolean Werkgevers(Zending z, Bericht_Sended bericht)
        {
            Boolean tempSucceeded;
            Boolean succeeded = true;

            try
            {
                foreach (Werkgever werkgever in z.Werkgevers.Values)
                {
                    tempSucceeded = this.Personen(werkgever, bericht);
                    succeeded = succeeded ? tempSucceeded : false;
                }

                return succeeded;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Audit.Sended:Werkgevers\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");

                return false;
            }
        }

        private Boolean Personen(Werkgever w, Bericht_Sended bericht)
        {
            Boolean tempSucceeded;
            Boolean succeeded = true;

            try
            {
                foreach (Persoon persoon in w.Personen.Values)
                {
                    // A person is kept only if this bericht is the latest message for at least one
                    // of their rows, matched by BSN.
                    if (!bericht.Personen.ContainsKey(persoon.BSN))
                        w.Personen.Removals.Add(persoon.BSN);
                    else
                    {
                        tempSucceeded = this.ArbeidsVerhoudingen(persoon, bericht.Personen[persoon.BSN]);
                        succeeded = succeeded ? tempSucceeded : false;
                    }
                }
                // Deferred removal works the same way as for zendingen, here keyed by BSN.
                foreach (String bsn in w.Personen.Removals)
                    w.Personen.Remove(bsn);
                w.Personen.Removals = new List<String>();

                return succeeded;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Audit.Sended:Personen\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");

                return false;
            }
        }

        private Boolean ArbeidsVerhoudingen(Persoon p, Persoon_Sended persoon)
        {
            Boolean tempSucceeded;
            Boolean succeeded = true;

            try
            {
                foreach (ArbeidsVerhouding arbeidsVerhouding in p.ArbeidsVerhoudingen.Values)
                {
                    // Arbeidsverhoudingen are matched on the DatumInDienst text. Rows whose
                    // AV_DatumInDienst is "n.v.t." create no entry in the sent tree, so a person
                    // who has only such rows loses all their arbeidsverhoudingen here.
                    if (!persoon.ArbeidsVerhoudingen.ContainsKey(arbeidsVerhouding.DatumInDienst))
                        p.ArbeidsVerhoudingen.Removals.Add(arbeidsVerhouding.DatumInDienst);
                    else
                    {
                        tempSucceeded = this.KenmerkenAVen(arbeidsVerhouding, persoon.ArbeidsVerhoudingen[arbeidsVerhouding.DatumInDienst]);
                        succeeded = succeeded ? tempSucceeded : false;
                    }
                }
                foreach (String datumInDienst in p.ArbeidsVerhoudingen.Removals)
                    p.ArbeidsVerhoudingen.Remove(datumInDienst);
                p.ArbeidsVerhoudingen.Removals = new List<String>();

                return succeeded;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Audit.Sended:ArbeidsVerhoudingen\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");

                return false;
            }
        }

        private Boolean KenmerkenAVen(ArbeidsVerhouding a, ArbeidsVerhouding_Sended arbeidsVerhouding)
        {
            Boolean tempSucceeded;
            Boolean succeeded = true;

            try
            {
                foreach (KenmerkenAV kenmerkenAV in a.KenmerkenAVen.Values)
                {
                    // Kenmerken are matched on the DatumIngang text against the KAV_DatumIngang
                    // values read from the database.
                    if (!arbeidsVerhouding.KenmerkenAVen.ContainsKey(kenmerkenAV.DatumIngang))
                        a.KenmerkenAVen.Removals.Add(kenmerkenAV.DatumIngang);
                    else
                    {
                        tempSucceeded = this.LoonPeriodes(kenmerkenAV, arbeidsVerhouding.KenmerkenAVen[kenmerkenAV.DatumIngang]);
                        succeeded = succeeded ? tempSucceeded : false;
                    }
                }
                foreach (String datumIngang in a.KenmerkenAVen.Removals)
                    a.KenmerkenAVen.Remove(datumIngang);
                a.KenmerkenAVen.Removals = new List<String>();

                return succeeded;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Audit.Sended:KenmerkenAVen\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");

                return false;
            }
        }

        private Boolean LoonPeriodes(KenmerkenAV k, KenmerkenAV_Sended kenmerkenAV)
        {
            Boolean tempSucceeded;
            Boolean succeeded = true;

            try
            {
                foreach (LoonPeriode loonperiode in k.Loonperiodes.Values)
                {
                    // The sent tree keys loonperiodes by period number through the one-argument
                    // Add, while k.Loonperiodes is looked up by "begin|end" dates, as the join
                    // shows. So the match uses Periode, but the removal key is built from the two
                    // dates.
                    if (!kenmerkenAV.LoonPeriodes.ContainsKey(loonperiode.AfwijkendLoontijdvak.Periode))
                        k.Loonperiodes.Removals.Add(loonperiode.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + loonperiode.AfwijkendLoontijdvak.EinddatumAfwLTV);
                    else
                    {
                        tempSucceeded = this.Premies(loonperiode, kenmerkenAV.LoonPeriodes[loonperiode.AfwijkendLoontijdvak.Periode]);
                        succeeded = succeeded ? tempSucceeded : false;
                    }
                }
                foreach (String key in k.Loonperiodes.Removals)
                    k.Loonperiodes.Remove(key);
                k.Loonperiodes.Removals = new List<String>();

                return succeeded;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Audit.Sended:Loonperiodes\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");

                return false;
            }
        }

        private Boolean Premies(LoonPeriode lp, LoonPeriode_Sended loonPeriode)
        {
            try
            {
                foreach (Premie premie in lp.Premies.Values)
                {
                    // Premies are only pruned: a premie stays when its CodeDeelfonds is listed for
                    // this period in the bericht. This level has no children, so it returns true
                    // unless an exception is caught.
                    if (!loonPeriode.Premies.ContainsKey(premie.CodeDeelfonds))
                        lp.Premies.Removals.Add(premie.CodeDeelfonds);
                }
                foreach (String codeDeelFonds in lp.Premies.Removals)
                    lp.Premies.Remove(codeDeelFonds);
                lp.Premies.Removals = new List<String>();

                return true;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Audit.Sended:Premies\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");

                return false;
            }
        }

        /// <summary>
        /// Reads one row per combination of BSN, year, AV_DatumInDienst, KAV_DatumIngang,
        /// LP_PeriodeAfwLTV and Pr_CodeDeelfonds, carrying the highest BerichtId for that
        /// combination, and files the row under that BerichtId. For example, if a person's row for
        /// period 3 and one CodeDeelfonds appears in berichten 10 and 12, only 12 is returned, so
        /// the row sits under "12" and zending 10 later loses it.
        /// </summary>
        private Boolean MaxBerichtId_ByPeriod(Melviria.DataAccessLayer dalCor, Int32 year, Enums.DeclarationTypes declarationType, out Berichten_Sended berichten)
        {
            // berichten is created before the try so the out parameter is assigned even when the
            // query fails; the caller stops on the false return.
            berichten = new Berichten_Sended();

            try
            {
                DataTable dtCor = dalCor.Execute_Table
                (
                    " SELECT MAX(BerichtId) AS Bericht_Id, Jaar, P_BSN, AV_DatumInDienst, " +
                    "  KAV_DatumIngang, LP_PeriodeAfwLTV, Pr_CodeDeelfonds " +
                    " FROM EvriroXML_BerichtDetail " +
                    " WHERE Jaar = " + year +
                    " GROUP BY " +
                    "  P_BSN, Jaar, AV_DatumInDienst, " +
                    "  KAV_DatumIngang, LP_PeriodeAfwLTV, Pr_CodeDeelfonds " +
                    " ORDER BY 1, P_BSN, Jaar, AV_DatumInDienst, KAV_DatumIngang, LP_PeriodeAfwLTV, Pr_CodeDeelfonds "
                );

                foreach (DataRow row in dtCor.Rows)
                {
                    // Every level uses get-or-add because Dictionary.Add throws on a duplicate
                    // key, and many rows share the same bericht, person, arbeidsverhouding and
                    // period.
                    Bericht_Sended bericht = berichten.ContainsKey(row["Bericht_Id"].ToString()) ?
                        berichten[row["Bericht_Id"].ToString()] :
                        berichten.Add(row["Bericht_Id"].ToString());

                    Persoon_Sended persoon = bericht.Personen.ContainsKey(row["P_BSN"].ToString()) ?
                        bericht.Personen[row["P_BSN"].ToString()] :
                        bericht.Personen.Add(row["P_BSN"].ToString());

                    // The text "n.v.t." in a column stops the descent at that level. A row can
                    // therefore add a bericht and a person without any arbeidsverhouding or deeper
                    // node.
                    if (row["AV_DatumInDienst"].ToString() != "n.v.t.")
                    {
                        ArbeidsVerhouding_Sended arbeidsVerhouding = persoon.ArbeidsVerhoudingen.ContainsKey(row["AV_DatumInDienst"].ToString()) ?
                            persoon.ArbeidsVerhoudingen[row["AV_DatumInDienst"].ToString()] :
                            persoon.ArbeidsVerhoudingen.Add(row["AV_DatumInDienst"].ToString());

                        if (row["KAV_DatumIngang"].ToString() != "n.v.t.")
                        {
                            KenmerkenAV_Sended kenmerkenAV = arbeidsVerhouding.KenmerkenAVen.ContainsKey(row["KAV_DatumIngang"].ToString()) ?
                                arbeidsVerhouding.KenmerkenAVen[row["KAV_DatumIngang"].ToString()] :
                                arbeidsVerhouding.KenmerkenAVen.Add(row["KAV_DatumIngang"].ToString());

                            if (row["LP_PeriodeAfwLTV"].ToString() != "n.v.t.")
                            {
                                // The one-argument Add keys the period by its period number, which
                                // is the key that LoonPeriodes looks up.
                                LoonPeriode_Sended loonperiode = kenmerkenAV.LoonPeriodes.ContainsKey(row["LP_PeriodeAfwLTV"].ToString()) ?
                                    kenmerkenAV.LoonPeriodes[row["LP_PeriodeAfwLTV"].ToString()] :
                                    kenmerkenAV.LoonPeriodes.Add(row["LP_PeriodeAfwLTV"].ToString());

                                if (row["Pr_CodeDeelfonds"].ToString() != "n.v.t.")
                                {
                                    // A repeated premium code needs no new entry, since the tree
                                    // only records which codes are present.
                                    if (!loonperiode.Premies.ContainsKey(row["Pr_CodeDeelfonds"].ToString()))
                                        loonperiode.Premies.Add(row["Pr_CodeDeelfonds"].ToString());
                                    else
                                    {
                                        Premie_Sended premie = loonperiode.Premies[row["Pr_CodeDeelfonds"].ToString()];
                                    }
                                }
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Audit.Sended:MaxBerichtId_ByPeriod\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");

                return false;
            }
        }

        /// <summary>
        /// Merges every zending into one new Zending with BerichtId -1, level by level: werkgevers
        /// by Aansluitingsnummer, personen by BSN, arbeidsverhoudingen by DatumInDienst, kenmerken
        /// by DatumIngang, loonperiodes by "begin|end" and premies by CodeDeelfonds. A key seen for
        /// the first time is added through Copy, and the returned node is used for the next level.
        /// A later node with the same key adds only the children whose keys are not yet present.
        /// </summary>
        private Boolean Join_Zendingen_Sended(ref Zendingen zendingen_Sended)
        {
            try
            {
                Zending zending_Joined = new Zending(-1);

                foreach (Zending zending_Sended in zendingen_Sended.Values)
                {
                    foreach (Werkgever werkgever_Sended in zending_Sended.Werkgevers.Values)
                    {
                        Werkgever werkgever_Joined = zending_Joined.Werkgevers.ContainsKey(werkgever_Sended.Aansluitingsnummer) ?
                            zending_Joined.Werkgevers[werkgever_Sended.Aansluitingsnummer] :
                            zending_Joined.Werkgevers.Copy(werkgever_Sended);

                        foreach (Persoon persoon_Sended in werkgever_Sended.Personen.Values)
                        {
                            Persoon persoon_Joined = werkgever_Joined.Personen.ContainsKey(persoon_Sended.BSN) ?
                                werkgever_Joined.Personen[persoon_Sended.BSN] :
                                werkgever_Joined.Personen.Copy(persoon_Sended);

                            foreach (ArbeidsVerhouding arbeidsVerhouding_Sended in persoon_Sended.ArbeidsVerhoudingen.Values)
                            {
                                ArbeidsVerhouding arbeidsVerhouding_Joined = persoon_Joined.ArbeidsVerhoudingen.ContainsKey(arbeidsVerhouding_Sended.DatumInDienst) ?
                                    persoon_Joined.ArbeidsVerhoudingen[arbeidsVerhouding_Sended.DatumInDienst] :
                                    persoon_Joined.ArbeidsVerhoudingen.Copy(arbeidsVerhouding_Sended);

                                // DatumUitDienst is the one value overwritten on every match, so
                                // the arbeidsverhouding enumerated last sets it, even when its
                                // value is empty.
                                arbeidsVerhouding_Joined.DatumUitDienst = arbeidsVerhouding_Sended.DatumUitDienst;

                                foreach (KenmerkenAV kenmerkenAV_Sended in arbeidsVerhouding_Sended.KenmerkenAVen.Values)
                                {
                                    KenmerkenAV kenmerkenAV_Joined = arbeidsVerhouding_Joined.KenmerkenAVen.ContainsKey(kenmerkenAV_Sended.DatumIngang) ?
                                        arbeidsVerhouding_Joined.KenmerkenAVen[kenmerkenAV_Sended.DatumIngang] :
                                        arbeidsVerhouding_Joined.KenmerkenAVen.Copy(kenmerkenAV_Sended);

                                    foreach (LoonPeriode loonPeriode_Sended in kenmerkenAV_Sended.Loonperiodes.Values)
                                    {
                                        LoonPeriode loonPeriode_Joined = kenmerkenAV_Joined.Loonperiodes.ContainsKey(loonPeriode_Sended.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + loonPeriode_Sended.AfwijkendLoontijdvak.EinddatumAfwLTV) ?
                                            kenmerkenAV_Joined.Loonperiodes[loonPeriode_Sended.AfwijkendLoontijdvak.BegindatumAfwLTV + "|" + loonPeriode_Sended.AfwijkendLoontijdvak.EinddatumAfwLTV] :
                                            kenmerkenAV_Joined.Loonperiodes.Copy(loonPeriode_Sended);

                                        foreach (Premie premie in loonPeriode_Sended.Premies.Values)
                                        {
                                            if (!loonPeriode_Joined.Premies.ContainsKey(premie.CodeDeelfonds))
                                                loonPeriode_Joined.Premies.Copy(premie);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The caller's collection is replaced only after the whole merge has finished. On
                // an exception, the ref parameter keeps the pruned zendingen.
                zendingen_Sended = new Zendingen();
                zendingen_Sended.Add(-1, zending_Joined);

                return true;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Audit.Sended:Join_Zendingen_Sended\t");
                if (Log.StackTrace) Log.Exceptions.Add(e.StackTrace + "\t");

                return false;
            }
        }
    }

    // Zending (key: berichtid)
    //                  ||      
    // Bericht_Sended
    class Berichten_Sended : Dictionary<String, Bericht_Sended>
    {
        /// <summary>
        /// Adds a new bericht under its id and returns it. Dictionary.Add throws when the id is
        /// already present, which is why callers test ContainsKey first; the other Add helpers
        /// below behave the same way.
        /// </summary>
        public Bericht_Sended Add(String berichtId)
        {
            this.Add(berichtId, new Bericht_Sended(berichtId));
            return this[berichtId];
        }
    }

    /// <summary>
    /// Holds the persons for whom this BerichtId is the latest message, keyed by BSN through the
    /// Personen property.
    /// </summary>
    class Bericht_Sended : Dictionary<String, Personen_Sended>
    {
        // Attributes
        public String BerichtId { get; set; }
        public Personen_Sended Personen { get; set; }

        public Bericht_Sended(String berichtId)
        {
            this.BerichtId = berichtId;
            this.Personen = new Personen_Sended();
        }
    }

    class Personen_Sended : Dictionary<String, Persoon_Sended>
    {
        public Persoon_Sended Add(String bsn)
        {
            this.Add(bsn, new Persoon_Sended(bsn));
            return this[bsn];
        }
    }

    class Persoon_Sended : Dictionary<String, ArbeidsVerhoudingen_Sended>
    {
        // Attributes
        public String BSN { get; set; }
        public ArbeidsVerhoudingen_Sended ArbeidsVerhoudingen { get; set; }

        public Persoon_Sended(String bsn)
        {
            this.BSN = bsn;
            this.ArbeidsVerhoudingen = new ArbeidsVerhoudingen_Sended();
        }
    }

    class ArbeidsVerhoudingen_Sended : Dictionary<String, ArbeidsVerhouding_Sended>
    {
        public ArbeidsVerhouding_Sended Add(String datumInDienst)
        {
            this.Add(datumInDienst, new ArbeidsVerhouding_Sended(datumInDienst));
            return this[datumInDienst];
        }
    }

    /// <summary>
    /// One arbeidsverhouding in the sent tree, holding its kenmerken keyed by DatumIngang.
    /// </summary>
    class ArbeidsVerhouding_Sended
    {
        // Attributes
        public String DatumInDienst { get; set; }
        public KenmerkenAVen_Sended KenmerkenAVen { get; set; }

        public ArbeidsVerhouding_Sended(String datumInDienst)
        {
            this.DatumInDienst = datumInDienst;
            this.KenmerkenAVen = new KenmerkenAVen_Sended();
        }
    }

    class KenmerkenAVen_Sended : Dictionary<String, KenmerkenAV_Sended>
    {
        public KenmerkenAV_Sended Add(String datumIngang)
        {
            this.Add(datumIngang, new KenmerkenAV_Sended(datumIngang));
            return this[datumIngang];
        }
    }

    class KenmerkenAV_Sended
    {
        // Attributes
        public String DatumIngang { get; set; }
        public LoonPeriodes_Sended LoonPeriodes { get; set; }

        public KenmerkenAV_Sended(String datumIngang)
        {
            this.DatumIngang = datumIngang;
            this.LoonPeriodes = new LoonPeriodes_Sended();
        }
    }

    class LoonPeriodes_Sended : Dictionary<String, LoonPeriode_Sended>
    {
        /// <summary>
        /// The two-date overload keys by "begin|end", the same shape as the keys of the
        /// loonperiodes being pruned. The one-argument overload keys by period number and is the
        /// one MaxBerichtId_ByPeriod uses.
        /// </summary>
        public LoonPeriode_Sended Add(String begindatumAfwLTV, String einddatumAfwLTV)
        {
            this.Add(begindatumAfwLTV + '|' + einddatumAfwLTV, new LoonPeriode_Sended(begindatumAfwLTV, einddatumAfwLTV));
            return this[begindatumAfwLTV + '|' + einddatumAfwLTV];
        }

        public LoonPeriode_Sended Add(String periodeAfwLTV)
        {
            this.Add(periodeAfwLTV, new LoonPeriode_Sended(periodeAfwLTV));
            return this[periodeAfwLTV];
        }
    }


    /// <summary>
    /// Depending on the constructor, either the two dates or PeriodeAfwLTV is set, and the other
    /// fields stay null.
    /// </summary>
    class LoonPeriode_Sended
    {
        // Attributes
        public String BegindatumAfwLTV { get; set; }
        public String EinddatumAfwLTV { get; set; }
        public String PeriodeAfwLTV { get; set; }
        public Premies_Sended Premies { get; set; }

        public LoonPeriode_Sended(String begindatumAfwLTV, String einddatumAfwLTV)
        {
            this.BegindatumAfwLTV = begindatumAfwLTV;
            this.EinddatumAfwLTV = einddatumAfwLTV;
            this.Premies = new Premies_Sended();
        }

        public LoonPeriode_Sended(String periodeAfwLTV)
        {
            this.PeriodeAfwLTV = periodeAfwLTV;
            this.Premies = new Premies_Sended();
        }
    }

    class Premies_Sended : Dictionary<String, Premie_Sended>
    {
        public Premie_Sended Add(String codeDeelfonds)
        {
            this.Add(codeDeelfonds, new Premie_Sended(codeDeelfonds));
            return this[codeDeelfonds];
        }
    }

    /// <summary>
    /// Leaf of the sent tree: only CodeDeelfonds is recorded, since Premies checks nothing but its
    /// presence.
    /// </summary>
    class Premie_Sended
    {
        // Attributes
        public String CodeDeelfonds { get; set; }

        public Premie_Sended(String codeDeelfonds)
        {
            this.CodeDeelfonds = codeDeelfonds;
        }
    }
}

/*
 * Turns stored XML messages into an in-memory object tree and reports whether every part of every
 * message converted. Zendingen reads each stored message from the database and hands its text to
 * Zending. Zending loads the text into a DataSet and walks down the nested tables: Werkgever,
 * Persoon, Arbeidsverhouding, KenmerkenAV, LoonPeriode and Premie. Each level filters its child
 * table on the parent's `_Id` key and passes the matching object down. Each method logs its own
 * exceptions and returns false instead of throwing. A repeated key at any level is merged into the
 * existing object, logged, and makes the result false. The Supplementary flag is set once per
 * message and decides whether the deeper levels log those merges.
 */
using System;
using System.Data;
using System.Xml;
using Melviria;

namespace Melviria.EvriroXML
{
    /// <summary>
    /// Exposes the assembly that contains this converter, so callers can read its version and other
    /// metadata.
    /// </summary>
    public static class VersionInfo_XMLToObject
    {
        public static System.Reflection.Assembly GetInfo()
        {
            return System.Reflection.Assembly.GetExecutingAssembly();
        }
    }

    /// <summary>
    /// Fills a Zendingen collection from stored XML messages. Results are joined with AND from the
    /// leaves upward, so a single failed or merged row anywhere makes the top-level call return
    /// false.
    /// </summary>
    public class XMLToObject
    {
        /// <summary>
        /// Set by Zending from the current message's reference and read by ArbeidsVerhouding,
        /// KenmerkenAV, LoonPeriode and Premie. It must therefore be assigned before Werkgever
        /// starts the descent, and it holds the value of the last message converted by this
        /// instance.
        /// </summary>
        private Boolean Supplementary { get; set; }

        /// <summary>
        /// Converts every stored message, one row at a time. It keeps going after a failed row, so
        /// one bad message does not stop the rest from being converted. It returns false if any row
        /// failed, or if the query itself threw.
        /// </summary>
        public Boolean Zendingen(DataAccessLayer dat_Cor, Zendingen zn)
        {
            Boolean result = false;
            // Sticky AND of all row results. Starts true so that an empty table returns true.
            // Example: row results true, false, true give true, then false, then false.
            Boolean accuResult = true;

            try
            {
                // The ORDER BY puts rows with the same BerichtId next to each other, so the first
                // of them is the one that creates the Zending.
                DataTable xmlData = dat_Cor.Execute_Table("SELECT BerichtId, Jaar, Periode, Bericht FROM EvriroXML_Bericht ORDER BY BerichtId, Jaar, Periode");
                foreach (DataRow row in xmlData.Rows)
                {
                    // Any exception from Add or from converting BerichtId lands in the catch
                    // below. It is logged as a repeated message id and the row counts as failed.
                    // Zending handles its own exceptions, so they do not reach this catch.
                    try
                    {
                        Zending z = zn.Add(Convert.ToInt32(row["BerichtId"]));
                        // Sets the id on the object returned by Add, using the same converted
                        // value that Add received as its key.
                        z.BerichtId = Convert.ToInt32(row["BerichtId"]);

                        result = Zending(row["Bericht"].ToString(), z);
                    }
                    catch
                    {
                        Log.Messages.Add("Er zijn meerdere zendingen met het berichtid:" + row["BerichtId"].ToString() + "\r\n"
                            + "Alleen de eerste is verwerkt, de gegevens zijn waarschijnlijk niet correct \r\n"
                            );
                        result = false;
                    }

                    // Once accuResult is false it stays false. Otherwise it takes this row's
                    // result.
                    accuResult = accuResult == false ? false : result;
                }

                return accuResult;
            }
            catch (Exception ex)
            {
                // Exceptions go to Log.Exceptions, and merge notices go to Log.Messages. A stack
                // trace is added only when Log.StackTrace is on. Every method below follows this
                // same pattern.
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", XMLToObject:Zendingen\t");

                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                }
                return false;
            }
        }

        /// <summary>
        /// Parses one message and fills z. The header fields come first, then Applicatie, Inzender
        /// and Werkgever. It returns true only if all three return true. Any parse error, or a
        /// message without a Zending row, ends in the catch with false.
        /// </summary>
        public Boolean Zending(string xmlData, Zending z)
        {
            #region Initialize
            Boolean applicatie        = false;
            Boolean inzender          = false;
            Boolean werkvever         = false;
            #endregion

            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                // A null resolver stops XmlDocument from fetching external DTDs or entities while
                // it loads the text.
                xmlDocument.XmlResolver = null;
                xmlDocument.LoadXml(xmlData);
                XmlReader reader = new XmlNodeReader(xmlDocument);
                DataSet xmlDataSet = new DataSet();
                // ReadXml infers a table for each repeated or nested element. It links parent and
                // child rows through generated `<Element>_Id` columns, and the methods below
                // filter on those columns. A table or column exists only if its element appears in
                // this message, which is why tables and optional fields are checked with Contains.
                xmlDataSet.ReadXml(reader);

                #region StandaardVelden
                DataTable xmlZending           = xmlDataSet.Tables["Zending"];
                // Only the first Zending row is read. A message with no Zending row throws here
                // and returns false.
                DataRow xmlZendingRow          = xmlZending.Rows[0];
                z.AantalWerkgevers             = xmlZendingRow["AantalWerkgevers"].ToString();
                z.VrijeTekst                   = xmlZendingRow["VrijeTekst"].ToString();
                z.Opdrachtgever                = xmlZendingRow["Opdrachtgever"].ToString();
                z.SoortZending                 = xmlZendingRow["SoortZending"].ToString();
                z.TypeZending                  = xmlZendingRow["TypeZending"].ToString();
                z.Zendingsreferentie           = xmlZendingRow["Zendingsreferentie"].ToString();
                // A reference that contains "Aanv." marks the message as supplementary. In that
                // case the lower levels merge duplicates without logging a message, but they still
                // return false.
                Supplementary                  = z.Zendingsreferentie.IndexOf("Aanv.") > -1;
                #endregion

                applicatie                     = Applicatie(xmlDataSet, z.Applicatie);
                inzender                       = Inzender(xmlDataSet, z.Inzender);
                werkvever                      = Werkgever(xmlDataSet, z);
                
                // Same as applicatie && inzender && werkvever. All three are always evaluated
                // before this line, so every part is filled even when an earlier part failed.
                return (applicatie == false || inzender == false) || (werkvever == false) ? false : true;                
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", XMLToObject:Zending\t");

                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                }
                return false;
            }
        }

        /// <summary>
        /// Copies the first Applicatie row into a. A message without this table counts as success.
        /// A table with no rows, or a missing column, throws and returns false.
        /// </summary>
        private Boolean Applicatie(DataSet xmlDataSet, Applicatie a)
        {
            try
            {
                if (!xmlDataSet.Tables.Contains("Applicatie") == true) { return true; }
                DataTable xmlApplicatie = xmlDataSet.Tables["Applicatie"];
                DataRow xmlApplicatieRow = xmlApplicatie.Rows[0];
                a.Applicatieversie             = xmlApplicatieRow["Applicatieversie"].ToString();
                a.Applicatienaam               = xmlApplicatieRow["Applicatienaam"].ToString();
                a.Applicatieleverancier        = xmlApplicatieRow["Applicatieleverancier"].ToString();
                
                return true;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", XMLToObject:Applicatie\t");

                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                }
                return false;
            }
        }

        /// <summary>
        /// Fills i from the first Inzender row and its Postadres. The result depends only on the
        /// address. The scalar fields either succeed or throw into the catch.
        /// </summary>
        private Boolean Inzender(DataSet xmlDataSet, Inzender i)
        {
            Boolean iPostadres = false;
            try
            {
                if (!xmlDataSet.Tables.Contains("Inzender")) { return true; }
                DataTable xmlInzender          = xmlDataSet.Tables["Inzender"];
                DataRow xmlInzenderRow         = xmlInzender.Rows[0];
                i.Naam                         = xmlInzenderRow["Naam"].ToString();
                // Finds the address through the generated Inzender_Id key. This runs before Email
                // and Aansluitingsnummer are read, so a missing column there still leaves the
                // address filled.
                iPostadres                     = PostAdres(xmlDataSet, i.Postadres, "Inzender_Id", xmlInzenderRow["Inzender_Id"].ToString());
                i.Email                        = xmlInzenderRow["Email"].ToString();
                i.Aansluitingsnummer           = xmlInzenderRow["Aansluitingsnummer"].ToString();

                return iPostadres;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", XMLToObject:Inzender\t");

                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                }
                return false;
            }
        }

        /// <summary>
        /// Adds one Werkgever for each row, keyed by AansluitingsNummer, and fills its persons and
        /// control totals. Rows with the same number end up as one employer, and the persons from
        /// all of those rows go into it.
        /// </summary>
        private Boolean Werkgever(DataSet xmlDataSet, Zending z)
        {
            // These flags are declared outside the loop. On the catch path they keep the previous
            // row's values, but accuResult is already false by then, so the row's outcome is false
            // anyway.
            Boolean wPostadres = false;
            Boolean wLoonTijdvak = false;
            Boolean wPersoon = false;
            Boolean wControletotalen = false;
            Boolean accuResult = true;
            try
            {
                if (!xmlDataSet.Tables.Contains("Werkgever")) { return true; }
                DataTable xmlWerkgever = xmlDataSet.Tables["Werkgever"];

                foreach (DataRow xmlWerkgeverRow in xmlWerkgever.Rows)
                {
                    // Stays null only if the catch lookup below also throws. That exception leaves
                    // the loop and goes to the outer catch, which returns false.
                    Werkgever werkgever = null;
                    try
                    {
                        werkgever = z.Werkgevers.Add(xmlWerkgeverRow["AansluitingsNummer"].ToString());

                        werkgever.Naam = xmlWerkgeverRow["Naam"].ToString();
                        wPostadres = PostAdres(xmlDataSet, werkgever.Postadres, "Werkgever_Id", xmlWerkgeverRow["Werkgever_Id"].ToString());
                        werkgever.Loonheffingennummer = xmlWerkgeverRow["Loonheffingennummer"].ToString();
                        // The currency is fixed to "EUR" and is not read from the message.
                        werkgever.Valutaindicatie = "EUR";
                        wLoonTijdvak = LoonTijdvak(xmlDataSet, werkgever.Loontijdvak, xmlWerkgeverRow["Werkgever_Id"].ToString());
                        werkgever.Werkgeverreferentie = xmlWerkgeverRow["Werkgeverreferentie"].ToString();
                    }
                    catch
                    {
                        // Treated as a repeated AansluitingsNummer: the employer already in
                        // z.Werkgevers is taken so that this row's persons are added to it. Its
                        // name, address and pay period stay as the first row set them.
                        werkgever = z.Werkgevers[xmlWerkgeverRow["AansluitingsNummer"].ToString()];

                        Log.Messages.Add("Er zijn meerdere werkgevers met het aansluitnummer:" + xmlWerkgeverRow["AansluitingsNummer"].ToString() + "\r\n"
                            + "De gegevens zijn samen gevoegd tot 1 werkgever \r\n"
                            );

                        accuResult = false;
                    }

                    // If the table has no Werkgever_Id column, there is no way to find child rows,
                    // so persons are skipped and counted as success.
                    wPersoon =  xmlWerkgeverRow.Table.Columns.Contains("Werkgever_Id") ? Persoon(xmlDataSet, werkgever, (xmlWerkgeverRow["Werkgever_Id"]).ToString()) : true;
                    // Runs after Persoon so the totals include every person added so far. For a
                    // merged employer, the totals are recalculated over the combined set.
                    wControletotalen = WerkgeverControletotalen(xmlDataSet, werkgever, xmlWerkgeverRow["Werkgever_Id"].ToString());

                    // Sticky AND. Once any row fails, accuResult stays false. Otherwise it becomes
                    // the control-totals result.
                    accuResult = accuResult == false || wPostadres == false || wLoonTijdvak == false || wPersoon == false ? false : wControletotalen;
                }
                return accuResult;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", XMLToObject:Werkgever\t");

                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                }
                return false;
            }
        }

        /// <summary>
        /// Copies the pay period for one employer. If several rows match, only the first is used. A
        /// missing table counts as success. No matching row throws on index 0 and returns false.
        /// </summary>
        private Boolean LoonTijdvak(DataSet xmlDataSet, LoonTijdvak ltv, string w_Id)
        {
            try
            {
                if (!xmlDataSet.Tables.Contains("LoonTijdvak")) { return true; }
                DataTable xmlLoonTijdvak       = xmlDataSet.Tables["LoonTijdvak"];
                // Builds a DataTable filter expression from the key. For example, w_Id "0" gives
                // "Werkgever_Id = 0". The keys are the generated integer ids, so no quoting is
                // used.
                DataRow[] xmlLoonTijdvakRow    = xmlLoonTijdvak.Select("Werkgever_Id = " + w_Id);
                ltv.BegindatumLTV              = xmlLoonTijdvakRow[0]["BegindatumLTV"].ToString();
                ltv.EinddatumLTV               = xmlLoonTijdvakRow[0]["EinddatumLTV"].ToString();
                ltv.Periode                    = xmlLoonTijdvakRow[0]["Periode"].ToString();
                
                return true;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", XMLToObject:LoonTijdvak\t");

                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                }
                return false;
            }
        }

        /// <summary>
        /// Adds each Persoon row of one employer, keyed by BSN, with its home address and
        /// employment relations. It returns false if any person was merged or any child part
        /// failed.
        /// </summary>
        private Boolean Persoon(DataSet xmlDataSet, Werkgever w, string w_Id)
        {
            Boolean pWoonAdres = false;
            Boolean pArbeidsverhouding = false;
            Boolean accuResult = true;
            try
            {
                if (!xmlDataSet.Tables.Contains("Persoon")) { return true; }
                DataTable xmlPersoon = xmlDataSet.Tables["Persoon"];
                DataRow[] xmlPersoonRow = xmlPersoon.Select("Werkgever_Id =" + w_Id);

                foreach (DataRow xmlPersoonZoekRow in xmlPersoonRow)
                {
                    Persoon persoon = null;

                    try
                    {
                        persoon = w.Personen.Add(xmlPersoonZoekRow["BSN"].ToString());
                        persoon.Geboortedatum = xmlPersoonZoekRow["Geboortedatum"].ToString();
                        persoon.BurgerlijkeStaat = xmlPersoonZoekRow["BurgerlijkeStaat"].ToString();
                        persoon.Geslacht = xmlPersoonZoekRow["Geslacht"].ToString();
                        persoon.Naam = xmlPersoonZoekRow["Naam"].ToString();
                        persoon.Voorletters = xmlPersoonZoekRow["Voorletters"].ToString();
                        // Optional name parts exist as columns only if at least one person in the
                        // message has them. Rows without a value then read as empty strings.
                        if (xmlPersoonZoekRow.Table.Columns.Contains("Voorvoegsels"))
                        {
                            persoon.Voorvoegsels = xmlPersoonZoekRow["Voorvoegsels"].ToString();
                        }
                        if (xmlPersoonZoekRow.Table.Columns.Contains("PartnerGeslachtsnaam"))
                        {
                            persoon.PartnerGeslachtsnaam = xmlPersoonZoekRow["PartnerGeslachtsnaam"].ToString();
                        }
                        if (xmlPersoonZoekRow.Table.Columns.Contains("PartnerVoorvoegsel"))
                        {
                            persoon.PartnerVoorvoegsel = xmlPersoonZoekRow["PartnerVoorvoegsel"].ToString();
                        }
                        // The home address is looked up through Persoon_Id, which is the generated
                        // key of this person row.
                        pWoonAdres = WoonAdres(xmlDataSet, persoon.WoonAdres, xmlPersoonZoekRow["Persoon_Id"].ToString());
                    }
                    catch
                    {
                        // A repeated BSN reuses the existing person. The home address of the first
                        // row is kept, and this row's employment relations are added to that
                        // person further down.
                        persoon = w.Personen[xmlPersoonZoekRow["BSN"].ToString()];

                        // The address is not read again for a merged person, so the address does
                        // not also count as failed. The row still fails because accuResult is set
                        // to false.
                        pWoonAdres = true;
                        Log.Messages.Add("Er zijn meerdere personen met het BSN-nummer:" + xmlPersoonZoekRow["BSN"].ToString() + "\r\n"
                            + "De gegevens zijn samen gevoegd tot 1 persoon \r\n"
                            );

                        accuResult = false;
                    }

                    // The employment relations are attached to the person object chosen above,
                    // whether new or merged, so relations from duplicate rows are combined.
                    pArbeidsverhouding = xmlPersoonZoekRow.Table.Columns.Contains("Persoon_Id") ? ArbeidsVerhouding(xmlDataSet, persoon, xmlPersoonZoekRow["Persoon_Id"].ToString()) : true;
                    accuResult = accuResult == false || pWoonAdres == false ? false : pArbeidsverhouding;
                }

                return accuResult;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", XMLToObject:Persoon\t");

                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                }
                return false;
            }
        }

        /// <summary>
        /// Adds each Arbeidsverhouding row of one person, keyed by DatumInDienst, and fills its
        /// KenmerkenAV. Two relations with the same start date become one.
        /// </summary>
        private Boolean ArbeidsVerhouding(DataSet xmlDataSet, Persoon p, string p_Id)
        {
            Boolean aKenmerkenAV = false;
            Boolean accuResult = true;

            try
            {
                if (!xmlDataSet.Tables.Contains("Arbeidsverhouding")) { return true; }
                
                DataTable xmlArbeidsVerhouding = xmlDataSet.Tables["Arbeidsverhouding"];
                DataRow[] xmlArbeidsVerhoudingRow = xmlArbeidsVerhouding.Select("Persoon_Id = " + p_Id);

                foreach (DataRow xmlArbeidsVerhoudingZoek in xmlArbeidsVerhoudingRow)
                {
                    ArbeidsVerhouding av = null;
                    
                    try
                    {
                        av = p.ArbeidsVerhoudingen.Add(xmlArbeidsVerhoudingZoek["DatumInDienst"].ToString());
                        // DatumUitDienst is optional: it is a column only if some relation in the
                        // message has an end date.
                        if (xmlArbeidsVerhoudingZoek.Table.Columns.Contains("DatumUitDienst"))
                        {
                            av.DatumUitDienst = xmlArbeidsVerhoudingZoek["DatumUitDienst"].ToString();
                        }
                    }
                    catch
                    {
                        // For a duplicate start date, the later row's end date replaces the
                        // earlier one when the column exists.
                        av = p.ArbeidsVerhoudingen[xmlArbeidsVerhoudingZoek["DatumInDienst"].ToString()];

                        if (xmlArbeidsVerhoudingZoek.Table.Columns.Contains("DatumUitDienst"))
                        {
                            av.DatumUitDienst = xmlArbeidsVerhoudingZoek["DatumUitDienst"].ToString();
                        }

                        // Supplementary messages merge silently, but the return value is still
                        // false through accuResult.
                        if (!Supplementary)
                        {
                            Log.Messages.Add("De persoon met het BSN-nummer:" + p.BSN + " heeft meerdere arbeidsverhoudingen met de DatumInDienst:" + xmlArbeidsVerhoudingZoek["DatumInDienst"].ToString() + "\r\n"
                                + "De gegevens zijn samen gevoegd tot 1 arbeidsverhouding \r\n"
                                );
                        }

                        accuResult = false;
                    }

                    // The existing or new relation receives the characteristics. The BSN is passed
                    // down only so that deeper merge notices can name the person.
                    aKenmerkenAV = xmlArbeidsVerhoudingZoek.Table.Columns.Contains("Arbeidsverhouding_Id") ? KenmerkenAV(xmlDataSet, av, xmlArbeidsVerhoudingZoek["Arbeidsverhouding_Id"].ToString(), p.BSN) : true;
                    accuResult = accuResult == false ? false : aKenmerkenAV;
                }
                return accuResult;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", XMLToObject:ArbeidsVerhouding\t");

                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                }
                return false;
            }
        }

        /// <summary>
        /// Adds each KenmerkenAV row of one relation, keyed by DatumIngang, and continues into its
        /// LoonPeriode rows.
        /// </summary>
        private Boolean KenmerkenAV(DataSet xmlDataSet, ArbeidsVerhouding a, string a_Id, string bsn)
        {
            Boolean kLoonPeriode = false;
            Boolean accuResult = true;

            try
            {
                if (!xmlDataSet.Tables.Contains("KenmerkenAV")) { return true; }
                DataTable xmlKenmerkenAV = xmlDataSet.Tables["KenmerkenAV"];
                DataRow[] xmlKenmerkenAVRow = xmlKenmerkenAV.Select("Arbeidsverhouding_Id = " + a_Id);

                foreach (DataRow xmlKenmerkArbeidsVerhoudingZoekRow in xmlKenmerkenAVRow)
                {
                    KenmerkenAV k = null;
                    
                    try
                    {
                        k = a.KenmerkenAVen.Add(xmlKenmerkArbeidsVerhoudingZoekRow["DatumIngang"].ToString());
                        k.CAOCode = xmlKenmerkArbeidsVerhoudingZoekRow["CAOCode"].ToString();
                        k.Beroep = xmlKenmerkArbeidsVerhoudingZoekRow["Beroep"].ToString();
                        k.CodeAardArbeidsverhouding = xmlKenmerkArbeidsVerhoudingZoekRow["CodeAardArbeidsverhouding"].ToString();
                        // CodeInvloedVerzekeringsplicht is optional and is read only when the
                        // column exists.
                        if (xmlKenmerkArbeidsVerhoudingZoekRow.Table.Columns.Contains("CodeInvloedVerzekeringsplicht"))
                        {
                            k.CodeInvloedVerzekeringsplicht = xmlKenmerkArbeidsVerhoudingZoekRow["CodeInvloedVerzekeringsplicht"].ToString();
                        }
                        k.ContractUrenPerWeek = xmlKenmerkArbeidsVerhoudingZoekRow["ContractUrenPerWeek"].ToString();
                    }
                    catch
                    {
                        // A duplicate DatumIngang keeps the first row's codes and hours. Only this
                        // row's pay periods are added to it.
                        k = a.KenmerkenAVen[xmlKenmerkArbeidsVerhoudingZoekRow["DatumIngang"].ToString()];
                        if (!Supplementary)
                        {
                            Log.Messages.Add("De persoon met het BSN-nummer:" + bsn + " heeft meerdere KenmerkenAVen met de DatumIngang:" + xmlKenmerkArbeidsVerhoudingZoekRow["DatumIngang"].ToString() + "\r\n"
                                + "De gegevens zijn samen gevoegd tot 1 KenmerkAV \r\n"
                                );
                        }
                        accuResult = false;
                    }

                    // Pay periods are linked through the generated KenmerkenAV_Id column, so
                    // without that column there are no pay periods to look up.
                    if (xmlKenmerkArbeidsVerhoudingZoekRow.Table.Columns.Contains("KenmerkenAV_Id"))
                    {
                        kLoonPeriode = xmlKenmerkArbeidsVerhoudingZoekRow.Table.Columns.Contains("KenmerkenAV_Id") ? LoonPeriode(xmlDataSet, k, xmlKenmerkArbeidsVerhoudingZoekRow["KenmerkenAV_Id"].ToString(), bsn) : true;
                    }
                    accuResult = accuResult == false ? false : kLoonPeriode;
                }
                return accuResult;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", XMLToObject:KenmerkenAV\t");

                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                }
                return false;
            }
        }

        /// <summary>
        /// Adds each LoonPeriode row of one characteristics entry, keyed by the begin and end dates
        /// of its AfwijkendLoontijdvak. Amounts are converted from whole cents, and each period
        /// gets its premiums and control totals.
        /// </summary>
        private Boolean LoonPeriode(DataSet xmlDataSet, KenmerkenAV k, string k_Id, string bsn)
        {
            Boolean lPremie = false;
            Boolean lWerknemerControletotalen = false;
            Boolean accuResult = true;
            try
            {
                if (!xmlDataSet.Tables.Contains("LoonPeriode")) { return true; }
                DataTable xmlLoonPeriode = xmlDataSet.Tables["LoonPeriode"];
                DataRow[] xmlLoonPeriodeRow = xmlLoonPeriode.Select("KenmerkenAV_Id = " + k_Id);

                foreach (DataRow xmlLoonPeriodeZoek in xmlLoonPeriodeRow)
                {
                    // Unlike the other tables, this one is used without a Contains check. If the
                    // table is absent, the Select throws, and the outer catch returns false.
                    DataTable xmlAfwijkendLoontijdvak = xmlDataSet.Tables["AfwijkendLoontijdvak"];
                    DataRow[] xmlAfwijkendLoontijdvakRow = xmlAfwijkendLoontijdvak.Select("LoonPeriode_Id = " + xmlLoonPeriodeZoek["LoonPeriode_Id"].ToString());
                    LoonPeriode l = null;
                    try
                    {
                        // The key comes from the first AfwijkendLoontijdvak row linked to this
                        // LoonPeriode. The lookup in the catch below addresses the same period by
                        // joining the two dates with '|'.
                        l = k.Loonperiodes.Add(xmlAfwijkendLoontijdvakRow[0]["BegindatumAfwLTV"].ToString(), xmlAfwijkendLoontijdvakRow[0]["EinddatumAfwLTV"].ToString());
                        l.AfwijkendLoontijdvak.Periode = xmlAfwijkendLoontijdvakRow[0]["Periode"].ToString();
                        // An empty value becomes "0". Otherwise the cents are divided by 100 and
                        // formatted with the current culture. For example, "12345" becomes 123.45.
                        l.FBOLoonsom = (xmlLoonPeriodeZoek["FBOLoonsom"].ToString() == "" ? "0" : (Convert.ToDouble(xmlLoonPeriodeZoek["FBOLoonsom"]) / 100).ToString());
                        l.AantalDagenWFSV = xmlLoonPeriodeZoek["AantalDagenWFSV"].ToString();
                        l.PensioengevendLoon = (xmlLoonPeriodeZoek["PensioengevendLoon"].ToString() == "" ? "0" : (Convert.ToDouble(xmlLoonPeriodeZoek["PensioengevendLoon"]) / 100).ToString());
                        // Swaps a dot for a comma so the hours follow the comma-decimal format.
                        l.UitbetaaldeUren = xmlLoonPeriodeZoek["UitbetaaldeUren"].ToString().Replace('.', ',');
                        l.SoortRegel = xmlLoonPeriodeZoek["SoortRegel"].ToString();

                    }
                    catch
                    {
                        // Reuses the period with the same begin and end dates, so this row's
                        // amounts can be added to it.
                        l = k.Loonperiodes[(xmlAfwijkendLoontijdvakRow[0]["BegindatumAfwLTV"].ToString() + '|' + xmlAfwijkendLoontijdvakRow[0]["EinddatumAfwLTV"].ToString())];

                        // Only the new amount is divided by 100, because the stored one is already
                        // in currency units. For example, 123.45 plus "5000" gives 173.45. An
                        // empty new value leaves the total unchanged.
                        l.FBOLoonsom = (xmlLoonPeriodeZoek["FBOLoonsom"].ToString() == "" ? l.FBOLoonsom : (Convert.ToDouble(l.FBOLoonsom) + Convert.ToDouble(xmlLoonPeriodeZoek["FBOLoonsom"]) / 100).ToString());
                        l.PensioengevendLoon = (xmlLoonPeriodeZoek["PensioengevendLoon"].ToString() == "" ? l.PensioengevendLoon : (Convert.ToDouble(l.PensioengevendLoon) + Convert.ToDouble(xmlLoonPeriodeZoek["PensioengevendLoon"]) / 100).ToString());

                        if (!Supplementary)
                        {
                            Log.Messages.Add("De persoon met het BSN-nummer:" + bsn + " heeft meerdere Loonperiodes met de BegindatumAfwLTV:" + xmlAfwijkendLoontijdvakRow[0]["BegindatumAfwLTV"].ToString() + " en EinddatumAfwLTV:" + xmlAfwijkendLoontijdvakRow[0]["EinddatumAfwLTV"].ToString() + "\r\n"
                                + "De gegevens zijn samen gevoegd tot 1 LoonPeriode \r\n"
                                );
                        }

                        accuResult = false;
                    }
                    // Premiums must be filled before WerknemerControletotalen runs on the next
                    // line, because the totals are computed from lp.Premies.
                    lPremie = xmlLoonPeriodeZoek.Table.Columns.Contains("LoonPeriode_Id") ? Premie(xmlDataSet, l, xmlLoonPeriodeZoek["LoonPeriode_Id"].ToString(), bsn) : true;
                    lWerknemerControletotalen = WerknemerControletotalen(xmlDataSet, l, xmlLoonPeriodeZoek["LoonPeriode_Id"].ToString());

                    accuResult = accuResult == false || lPremie == false ? false : lWerknemerControletotalen;
                }
                return accuResult;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", XMLToObject:LoonPeriode\t");

                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                }
                return false;
            }
        }

        /// <summary>
        /// Adds each premium row of one pay period, keyed by CodeDeelfonds, with the amount
        /// converted from cents. A repeated code adds its amount to the existing premium. It
        /// returns false only on a merge or an exception.
        /// </summary>
        private Boolean Premie(DataSet xmlDataSet, LoonPeriode lp, string l_Id, string bsn)
        {
            Boolean accuResult = true;
            try
            {
                if (!xmlDataSet.Tables.Contains("Premie")) { return true; }
                DataTable xmlPremie = xmlDataSet.Tables["Premie"];
                DataRow[] xmlPremieRow = xmlPremie.Select("LoonPeriode_Id = " + l_Id);

                foreach (DataRow xmlPremieZoek in xmlPremieRow)
                {
                    // Rows whose amount is exactly "0" are skipped and never become a premium.
                    // Other spellings of zero, such as "00", are not skipped.
                    if (xmlPremieZoek["Deelfondsbedrag"].ToString() != "0")
                    {
                        Premie pr = null;
                        try
                        {
                            pr = lp.Premies.Add(xmlPremieZoek["CodeDeelfonds"].ToString());
                            // The fund code and fund name are filled only when FondsenTabel knows
                            // the subfund code. Otherwise both fields are left as they were.
                            if (CodeProperty.FondsenTabel.ContainsKey(pr.CodeDeelfonds, Enums.FondsenTabelVelden.CodeDeelfonds))
                            {
                                pr.CodeFonds = CodeProperty.FondsenTabel[pr.CodeDeelfonds].ToFonds();
                                pr.NaamDeelfonds = CodeProperty.FondsenTabel[pr.CodeDeelfonds].ToNaam();
                            }
                            pr.Deelfondsbedrag = (Convert.ToDouble(xmlPremieZoek["Deelfondsbedrag"]) / 100).ToString();
                        }
                        catch
                        {
                            pr = lp.Premies[xmlPremieZoek["CodeDeelfonds"].ToString()];
                            // Adds this row's cents divided by 100 to the stored amount, which is
                            // already in currency units. For example, 10.00 plus "250" gives
                            // 12.50.
                            pr.Deelfondsbedrag = xmlPremieZoek["Deelfondsbedrag"].ToString() == "" ? pr.Deelfondsbedrag : (Convert.ToDouble(pr.Deelfondsbedrag) + Convert.ToDouble(xmlPremieZoek["Deelfondsbedrag"]) / 100).ToString(); ;

                            if (!Supplementary)
                            {
                                Log.Messages.Add("De persoon met het BSN-nummer:" + bsn + " heeft meerdere Premies met de CodeDeelfonds:" + xmlPremieZoek["CodeDeelfonds"].ToString() + "\r\n"
                                    + "De gegevens zijn samen gevoegd tot 1 Premie \r\n"
                                    );
                            }
                            accuResult = false;
                        }
                    }
                }
                return accuResult;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", XMLToObject:Premie\t");

                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                }
                return false;
            }
        }

        #region Controletotalen
        /// <summary>
        /// Sets the count and total of the pay period's premiums. It is called after every
        /// LoonPeriode row, so a merged period's totals reflect all the premiums it has collected
        /// so far.
        /// </summary>
        private Boolean WerknemerControletotalen(DataSet xmlDataSet, LoonPeriode lp, string l_Id)
        {
            Boolean result = false;
            try
            {
                lp.WerknemerControletotalen.AantalPremieRecords = lp.Premies.Count.ToString();
                lp.WerknemerControletotalen.TotalePremiesWN = lp.Premies.TotalePremiesWN();

                result = true;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", XMLToObject:WerknemerControletotalen\t");

                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                }
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Sets the employer's person count and total employer premium from its current Personen.
        /// Werkgever calls it after Persoon for each row, so the last call covers all merged
        /// persons.
        /// </summary>
        private Boolean WerkgeverControletotalen(DataSet xmlDataSet, Werkgever w, string w_Id)
        {
            Boolean result = false;
            try
            {
                w.WerkgeverControletotalen.AantalPersonen = w.Personen.Count.ToString();
                w.WerkgeverControletotalen.TotalePremiesWG = w.Personen.TotaalPremiesWG();

                result = true;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", XMLToObject:WerkgeverControletotalen\t");

                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                }
                result = false;
            }
            return result;
        }
        #endregion

        #region Adres
        /// <summary>
        /// Copies the first matching Postadres row into pa. The caller passes the key column, which
        /// lets Inzender and Werkgever share this method. For example, "Werkgever_Id" and "0" give
        /// the filter "Werkgever_Id = 0". A missing table or no matching row throws and returns
        /// false.
        /// </summary>
        private Boolean PostAdres(DataSet xmlDataSet, PostAdres pa, string id_ColumnName, string id_Value)
        {
            try
            {
                DataTable xmlPostAdres = xmlDataSet.Tables["Postadres"];
                DataRow[] xmlPostAdresRow = xmlPostAdres.Select(id_ColumnName + " = " + id_Value);
                pa.Straatnaam = xmlPostAdresRow[0]["Straatnaam"].ToString();
                pa.Huisnummer = xmlPostAdresRow[0]["Huisnummer"].ToString();
                pa.Postbusnummer = xmlPostAdresRow[0]["Postbusnummer"].ToString();
                pa.Postcode = xmlPostAdresRow[0]["Postcode"].ToString();
                pa.Woonplaatsnaam = xmlPostAdresRow[0]["Woonplaatsnaam"].ToString();
                // The country is fixed to "NL". WoonAdres, in contrast, reads the country from the
                // message.
                pa.ISOLandencode = "NL";
                
                return true;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", XMLToObject:Postadres\t");

                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                }
                return false;
            }
        }

        /// <summary>
        /// Copies the first WoonAdres row linked to the person, including the country code from the
        /// message. A missing table, a missing column or no match throws and returns false.
        /// </summary>
        private Boolean WoonAdres(DataSet xmlDataSet, WoonAdres wa, string p_Id)
        {
            try
            {
                DataTable woonAdres = xmlDataSet.Tables["WoonAdres"];
                DataRow[] woonAdresRow = woonAdres.Select("Persoon_Id = " + p_Id);
                wa.Straatnaam = woonAdresRow[0]["Straatnaam"].ToString();
                wa.Huisnummer = woonAdresRow[0]["Huisnummer"].ToString();
                wa.Huisnummertoevoeging = woonAdresRow[0]["Huisnummertoevoeging"].ToString();
                wa.Postcode = woonAdresRow[0]["Postcode"].ToString();
                wa.Woonplaatsnaam = woonAdresRow[0]["Woonplaatsnaam"].ToString();
                wa.ISOLandencode = woonAdresRow[0]["ISOLandencode"].ToString();

                return true;
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", XMLToObject:WoonAdres\t");

                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(ex.StackTrace + "\t");
                }
                return false;
            }
        }
        #endregion
    }
}

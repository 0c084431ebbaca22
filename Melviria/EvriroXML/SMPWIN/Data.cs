/*
 * Loads the source rows of a declaration from the payroll database into one DataSet, with one
 * DataTable per query method named after it; both Persoon overloads write the table Persoon. Every
 * method follows the same path: build a SQL string, run it through DataAccessLayer.Execute_Table,
 * name the table, write a dashed header and the query text to Log.Queries, then replace any table
 * of that name in DeclarationData. Calling a method again overwrites its earlier result instead of
 * adding to it, and no method depends on another having run first. Failures are rethrown as a
 * plain Exception carrying the original message, source and a tag naming the method.
 */
namespace Melviria.EvriroXML.SMPWIN
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Melviria;

    public class Data : IDeclarationData
    {
        /// <summary>
        /// Created empty by the constructor; if the setter replaces it, later loads go into the new
        /// set.
        /// </summary>
        public DataSet DeclarationData { get; set; }

        public Data()
        {
            DeclarationData = new DataSet();
        }

        #region Data :: Arbeidsverhouding
        /// <summary>
        /// Loads one row per SLDIKV employment record, ordered by employee, then start date, then
        /// end date.
        /// </summary>
        public void Arbeidsverhouding(DataAccessLayer dal, string loonNr_Selection, int period_First, int periode_Selected)
        {
            string sqlStr = "";

            sqlStr += " SELECT \r\n";
            sqlStr += " IKVSTMNR AS LoonNr, \r\n";
            sqlStr += " IKVIDATUM AS DatumInDienst, \r\n";
            sqlStr += " IKVEDATUM AS DatumUitDienst, \r\n";
            sqlStr += " IKVVLGNR AS IKV \r\n";
            sqlStr += " FROM SLDIKV\r\n";
            // loonNr_Selection is a SQL condition written against the placeholder name LoonNr, and
            // every occurrence is renamed to this table's column, so "LoonNr = 12" becomes
            // "IKVSTMNR = 12". An empty string adds no WHERE clause and loads all employees.
            sqlStr += (loonNr_Selection == "") ? "" : " WHERE " + loonNr_Selection.Replace("LoonNr", "IKVSTMNR") + "\r\n";
            sqlStr += " ORDER BY IKVSTMNR, IKVIDATUM, IKVEDATUM ";

            try
            {
                DataTable tbl = dal.Execute_Table(sqlStr);
                tbl.TableName = "Arbeidsverhouding";

                Log.Queries.Add(new string('-', 20) + tbl.TableName.ToString() + new string('-', 20));
                Log.Queries.Add(sqlStr + "\r\n");
                // DataTableCollection.Add throws on a duplicate table name, so a table from an
                // earlier call is removed first.
                if (DeclarationData.Tables.Contains(tbl.TableName))
                {
                    DeclarationData.Tables.Remove(tbl.TableName);
                }
                DeclarationData.Tables.Add(tbl);
            }
            catch (Exception ex)
            {
                // Only the message and source text survive, followed by a tag naming the failing
                // method; the caught exception is not attached as InnerException.
                throw new Exception(ex.Message + ", " + ex.Source + ", SMPWIN.Fill:Arbeidsverhouding\t");
            }
        }
        #endregion
        #region Data :: Inzender
        public void Inzender(DataAccessLayer dal, int year)
        {
            string sqlStr = "";

            sqlStr += " SELECT \r\n";
            sqlStr += " DAT.DATNAAM AS Naam, \r\n";
            sqlStr += " DAT.DATADRES AS StraatNaam, \r\n";
            sqlStr += " DAT.DATADRES AS Huisnummer, \r\n";
            sqlStr += " DAT.DATPOSTKODE AS PostCode, \r\n";
            sqlStr += " DAT.DATPLAATS AS Woonplaatsnaam, \r\n";
            sqlStr += " DAT.DATAANSLNRCOD AS EvriroAansluitNummer, \r\n";
            sqlStr += " DAT.DATEMLCOD AS Email \r\n";
            sqlStr += " FROM ALDDAT AS DAT \r\n";
            sqlStr += " INNER JOIN SLDPAR AS PAR \r\n";
            // Yields one row per SLDPAR record of the given year, joined to its ALDDAT record.
            // StraatNaam and Huisnummer both receive the whole DATADRES value.
            sqlStr += "   ON DAT.DATNR = PAR.PASNR ";
            sqlStr += " WHERE PAR.PASJAAR = " + year.ToString();

            try
            {
                DataTable tbl = dal.Execute_Table(sqlStr);
                tbl.TableName = "Inzender";

                Log.Queries.Add(new string('-', 20) + tbl.TableName.ToString() + new string('-', 20));
                Log.Queries.Add(sqlStr + "\r\n");
                if (DeclarationData.Tables.Contains(tbl.TableName))
                {
                    DeclarationData.Tables.Remove(tbl.TableName);
                }
                DeclarationData.Tables.Add(tbl);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ", " + ex.Source + ", SMPWIN.Fill:Inzender\t");
            }
        }
        #endregion
        #region Data :: KenmerkenAV
        /// <summary>
        /// Reads the same SLDIKV records as Arbeidsverhouding and adds CAOCode, Beroep,
        /// CodeAardArbeidsverhouding, CodeInvloedVerzekeringsplicht and ContractUrenPerWeek.
        /// </summary>
        public void KenmerkenAV(DataAccessLayer dal, string loonNr_Selection, int period_First, int periode_Selected)
        {
            string sqlStr = "";

            sqlStr += " SELECT \r\n";
            sqlStr += " IKVSTMNR AS LoonNr, \r\n";
            sqlStr += " IKVIDATUM AS DatumInDienst, \r\n";
            sqlStr += " IKVEDATUM AS DatumUitDienst, \r\n";
            sqlStr += " IKVCAOCDE AS CAOCode, \r\n";
            sqlStr += " IKVFNCCOD AS Beroep, \r\n";
            sqlStr += " IKVARBVRH AS CodeAardArbeidsverhouding, \r\n";
            sqlStr += " IKVINVVRZ AS CodeInvloedVerzekeringsplicht, \r\n";
            sqlStr += " IKVNORM AS ContractUrenPerWeek, \r\n";
            sqlStr += " IKVVLGNR AS IKV \r\n";
            sqlStr += " FROM SLDIKV \r\n";
            sqlStr += (loonNr_Selection == "") ? "" : " WHERE " + loonNr_Selection.Replace("LoonNr", "IKVSTMNR");

            try
            {
                DataTable tbl = dal.Execute_Table(sqlStr);
                tbl.TableName = "KenmerkenAV";

                Log.Queries.Add(new string('-', 20) + tbl.TableName.ToString() + new string('-', 20));
                Log.Queries.Add(sqlStr + "\r\n");
                if (DeclarationData.Tables.Contains(tbl.TableName))
                {
                    DeclarationData.Tables.Remove(tbl.TableName);
                }
                DeclarationData.Tables.Add(tbl);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ", " + ex.Source + ", SMPWIN.Fill:KenmerkenAV\t");
            }
        }
        #endregion
        #region Data :: LoonPeriode
        public void LoonPeriode(DataAccessLayer dal, int year, int period_First, int periode_Selected, string loonNr_Selection)
        {
            string sqlStr = "";

            // WKNCDEZ is looked up at run time because it may not exist. Without it the query
            // selects the literal '' so the SoortRegel column is still present; with it, MAX is
            // required because the column is not in GROUP BY.
            string CDEZ = "''";

            if (dal.Column_Exists("SLDWKN", "WKNCDEZ"))
            {
                CDEZ = "MAX(SLDWKN.WKNCDEZ)";
            }

            sqlStr += " SELECT \r\n";
            sqlStr += " SLDWKN.STMNR AS LoonNr, \r\n";
            sqlStr += " SLDWKN.WKNJAAR AS Jaar, \r\n";
            sqlStr += " SLDWKN.WKNPERIODE AS Periode, \r\n";
            sqlStr += " SLDWKN.WKNINKVERH AS IKV, \r\n";

            // From 2013 on the wage sum comes from the WKNPNSLOON columns, and earlier years use
            // WKNSVWLOON; for example, year 2012 sums WKNSVWLOON + WKNSVWLOONB. The same test
            // below picks the same columns, so FBOLoonsom and PensioengevendLoon always hold the
            // same value.
            if (year >= 2013)
            {
                sqlStr += " SUM(SLDWKN.WKNPNSLOON + SLDWKN.WKNPNSLOONB) AS FBOLoonsom, \r\n";
            }
            else
            {
                sqlStr += " SUM(SLDWKN.WKNSVWLOON + SLDWKN.WKNSVWLOONB) AS FBOLoonsom, \r\n";
            }

            sqlStr += " SUM(SLDWKN.WKNNDGN + SLDWKN.WKNZDGN + SLDWKN.WKNVDGN + SLDWKN.WKNADGN + SLDWKN.WKNSDGN) AS AantalDagenWFSV, \r\n";

            if (year >= 2013)
            {
                sqlStr += " SUM(SLDWKN.WKNPNSLOON + SLDWKN.WKNPNSLOONB) AS PensioengevendLoon, \r\n";
            }
            else
            {
                sqlStr += " SUM(SLDWKN.WKNSVWLOON + SLDWKN.WKNSVWLOONB) AS PensioengevendLoon, \r\n";
            }

            sqlStr += " SUM(SLDWKN.WKNNURNSVW) AS UitbetaaldeUren, \r\n";
            sqlStr += " " + CDEZ + " AS SoortRegel \r\n";
            sqlStr += " FROM SLDWKN \r\n";
            // Only weekly rows flagged in at least one of WT01, WT03 or WT15 are counted; these
            // numbers are the same as the fund codes 1, 3 and 15 that Premie keeps.
            sqlStr += " WHERE (SLDWKN.WKNWT01=True OR SLDWKN.WKNWT03=True OR SLDWKN.WKNWT15=True) \r\n";
            sqlStr += " AND SLDWKN.WKNJAAR = " + year.ToString() + "\r\n";
            // Both bounds are inclusive: period_First 1 and periode_Selected 3 take periods 1, 2
            // and 3. If period_First exceeds periode_Selected, no rows match.
            sqlStr += " AND SLDWKN.WKNPERIODE >= " + period_First.ToString() + " AND SLDWKN.WKNPERIODE <= " + periode_Selected.ToString() + "\r\n";
            // Joined with AND because the WHERE clause is already open; the LoonNr placeholder
            // becomes SLDWKN.STMNR.
            sqlStr += (loonNr_Selection == "") ? "" : " AND " + loonNr_Selection.Replace("LoonNr", "SLDWKN.STMNR") + "\r\n";
            // Produces one row per employee, year, period and employment number, with the sums
            // covering every weekly row in that group.
            sqlStr += " GROUP BY SLDWKN.STMNR, SLDWKN.WKNJAAR, SLDWKN.WKNPERIODE, SLDWKN.WKNINKVERH \r\n";
            // Ordinal sort, in order: LoonNr, Jaar, Periode, IKV, then FBOLoonsom.
            sqlStr += " ORDER BY 1, 2, 3, 4, 5";

            try
            {
                DataTable tbl = dal.Execute_Table(sqlStr);
                tbl.TableName = "LoonPeriode";

                Log.Queries.Add(new string('-', 20) + tbl.TableName.ToString() + new string('-', 20));
                Log.Queries.Add(sqlStr + "\r\n");
                if (DeclarationData.Tables.Contains(tbl.TableName))
                {
                    DeclarationData.Tables.Remove(tbl.TableName);
                }
                DeclarationData.Tables.Add(tbl);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ", " + ex.Source + ", SMPWIN.Fill:LoonPeriode\r\n\t");
            }
        }
        #endregion
        #region Data :: Persoon
        /// <summary>
        /// Loads every employee record that passes the fixed filters: rows whose STMLBNR is '0' or
        /// the fixed value '123456782' are skipped, as are rows with STMSOORT 6 or higher.
        /// </summary>
        public void Persoon(DataAccessLayer dal, int Year)
        {
            string sqlStr = "";

            sqlStr += " SELECT \r\n";
            sqlStr += " STMLBNR AS BSN, \r\n";
            sqlStr += " STMNR AS LoonNr, \r\n";
            sqlStr += " STMNR AS LoonNrExtern, \r\n";
            sqlStr += " STMVOORL AS Voorletters, \r\n";
            sqlStr += " STMVOORV AS Voorvoegsels, \r\n";
            sqlStr += " STMNAAM_1 AS Naam, \r\n";
            sqlStr += " STMNAAM_2 AS PartnerGeslachtsnaam, \r\n";
            sqlStr += " STMGBDATUM AS Geboortedatum, \r\n";
            sqlStr += " STMBS AS BurgerlijkeStaat, \r\n";
            sqlStr += " STMMV AS Geslacht, \r\n";
            sqlStr += " STMADRES AS Straatnaam, \r\n";
            sqlStr += " STMHUISNR AS Huisnummer, \r\n";
            sqlStr += " STMTOEV AS Huisnummertoevoeging, \r\n";
            sqlStr += " STMPOSTKODE AS Postcode, \r\n";
            sqlStr += " STMPLAATS AS Woonplaatsnaam, \r\n";
            sqlStr += " STMLNDCDE AS ISOLandcode \r\n";
            sqlStr += " FROM SLDSTM \r\n";
            sqlStr += " WHERE STMLBNR <> '0' \r\n";
            sqlStr += " AND STMSOORT < 6 \r\n";
            sqlStr += " AND STMLBNR <> '123456782' \r\n";
            // STMUCOD is tested only when the column exists, so the same query runs on databases
            // without it; when it does exist, rows with a nonzero value are skipped.
            sqlStr += (dal.Column_Exists("SLDSTM", "STMUCOD")) ? " AND STMUCOD = 0 \r\n" : "";
            // Within one LoonNr, rows with the higher STMLBNR come first.
            sqlStr += " ORDER BY STMNR, STMLBNR DESC ";

            try
            {
                DataTable tbl = dal.Execute_Table(sqlStr);
                tbl.TableName = "Persoon";

                Log.Queries.Add(new string('-', 20) + tbl.TableName.ToString() + new string('-', 20));
                Log.Queries.Add(sqlStr + "\r\n");
                if (DeclarationData.Tables.Contains(tbl.TableName))
                {
                    DeclarationData.Tables.Remove(tbl.TableName);
                }
                DeclarationData.Tables.Add(tbl);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ", " + ex.Source + ", SMPWIN.Fill:Persoon\t");
            }
        }

        /// <summary>
        /// Runs the same query as the overload above, narrowed by loonNr_Selection mapped onto
        /// STMNR; with an empty selection both overloads produce the same table.
        /// </summary>
        public void Persoon(DataAccessLayer dal, string loonNr_Selection, int Year)
        {
            string sqlStr = "";

            sqlStr += " SELECT \r\n";
            sqlStr += " STMLBNR AS BSN, \r\n";
            sqlStr += " STMNR AS LoonNr, \r\n";
            sqlStr += " STMNR AS LoonNrExtern, \r\n";
            sqlStr += " STMVOORL AS Voorletters, \r\n";
            sqlStr += " STMVOORV AS Voorvoegsels, \r\n";
            sqlStr += " STMNAAM_1 AS Naam, \r\n";
            sqlStr += " STMNAAM_2 AS PartnerGeslachtsnaam, \r\n";
            sqlStr += " STMGBDATUM AS Geboortedatum, \r\n";
            sqlStr += " STMBS AS BurgerlijkeStaat, \r\n";
            sqlStr += " STMMV AS Geslacht, \r\n";
            sqlStr += " STMADRES AS Straatnaam, \r\n";
            sqlStr += " STMHUISNR AS Huisnummer, \r\n";
            sqlStr += " STMTOEV AS Huisnummertoevoeging, \r\n";
            sqlStr += " STMPOSTKODE AS Postcode, \r\n";
            sqlStr += " STMPLAATS AS Woonplaatsnaam, \r\n";
            sqlStr += " STMLNDCDE AS ISOLandcode \r\n";
            sqlStr += " FROM SLDSTM \r\n";
            sqlStr += " WHERE STMLBNR <> '0' \r\n";
            sqlStr += " AND STMSOORT < 6 \r\n";
            sqlStr += " AND STMLBNR <> '123456782' \r\n";
            sqlStr += (loonNr_Selection == "") ? "" : " AND " + loonNr_Selection.Replace("LoonNr", "STMNR") + "\r\n";
            sqlStr += (dal.Column_Exists("SLDSTM", "STMUCOD")) ? " AND STMUCOD = 0 \r\n" : "";
            sqlStr += " ORDER BY STMNR, STMLBNR DESC ";

            try
            {
                DataTable tbl = dal.Execute_Table(sqlStr);
                tbl.TableName = "Persoon";

                Log.Queries.Add(new string('-', 20) + tbl.TableName.ToString() + new string('-', 20));
                Log.Queries.Add(sqlStr + "\r\n");
                if (DeclarationData.Tables.Contains(tbl.TableName))
                {
                    DeclarationData.Tables.Remove(tbl.TableName);
                }
                DeclarationData.Tables.Add(tbl);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ", " + ex.Source + ", SMPWIN.Fill:Persoon\t");
            }
        }
        #endregion
        #region Data :: Premie
        /// <summary>
        /// Totals contributions per employee, year, period, week and fund for funds 1, 3 and 15
        /// within the inclusive period range. Deelfondsbedrag adds four amount columns and rounds
        /// the sum to two decimals.
        /// </summary>
        public void Premie(DataAccessLayer dal, int year, int period_First, int periode_Selected, string loonNr_Selection)
        {
            string sqlStr = "";

            sqlStr += " SELECT \r\n";
            sqlStr += " I.INHSTMNR AS LoonNr,\r\n";
            sqlStr += " I.INHJARNR As Jaar, \r\n";
            sqlStr += " I.INHPERNR As Periode, \r\n";
            sqlStr += " I.INHWKNNR, \r\n";
            sqlStr += " I.INHWET As CodeFonds, \r\n";
            sqlStr += " ROUND(SUM(I.INHINHTB + I.INHINHBT + I.INHINHWGTB + I.INHINHWGBT), 2) AS Deelfondsbedrag, \r\n";
            sqlStr += " Min(W.WKNINKVERH) AS MinVanWKNINKVERH \r\n";
            // The LEFT JOIN finds the weekly SLDWKN row by week, period, year and employee. A
            // contribution without such a row is still kept, with MinVanWKNINKVERH null, and when
            // several rows match, the lowest employment number is taken.
            sqlStr += " FROM SLDINH AS I LEFT JOIN SLDWKN AS W ON (I.INHWKNNR = W.WKNWEEKNR) AND (I.INHPERNR = W.WKNPERIODE) AND (I.INHJARNR = W.WKNJAAR) AND (I.INHSTMNR = W.STMNR) \r\n";
            sqlStr += " WHERE I.INHWET IN(1, 3, 15) \r\n";
            sqlStr += " AND I.INHJARNR = " + year.ToString() + "\r\n";
            sqlStr += " AND I.INHPERNR >= " + period_First.ToString() + " AND I.INHPERNR <= " + periode_Selected.ToString() + "\r\n";
            sqlStr += (loonNr_Selection == "") ? "" : " AND " + loonNr_Selection.Replace("LoonNr", "I.INHSTMNR") + "\r\n";
            sqlStr += " GROUP BY I.INHSTMNR, I.INHJARNR, I.INHPERNR, I.INHWKNNR, I.INHWET \r\n";
            sqlStr += " ORDER BY I.INHSTMNR, I.INHJARNR, I.INHPERNR, I.INHWKNNR, I.INHWET ";

            try
            {
                DataTable tbl = dal.Execute_Table(sqlStr);
                tbl.TableName = "Premie";

                Log.Queries.Add(new string('-', 20) + tbl.TableName.ToString() + new string('-', 20));
                Log.Queries.Add(sqlStr + "\r\n");
                if (DeclarationData.Tables.Contains(tbl.TableName))
                {
                    DeclarationData.Tables.Remove(tbl.TableName);
                }
                DeclarationData.Tables.Add(tbl);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ", " + ex.Source + ", SMPWIN.Fill:Premie\t");
            }
        }
        #endregion
        #region Data :: Werkgever
        /// <summary>
        /// Uses the same ALDDAT and SLDPAR join as Inzender but returns PASLOONBNR instead of the
        /// e-mail address. A year with no SLDPAR record gives an empty table, because the join is
        /// an inner join.
        /// </summary>
        public void Werkgever(DataAccessLayer dal, int year)
        {
            string sqlStr = "";

            sqlStr += " SELECT \r\n";
            sqlStr += " DAT.DATNAAM AS Naam, \r\n";
            sqlStr += " DAT.DATADRES AS StraatNaam, \r\n";
            sqlStr += " DAT.DATADRES AS Huisnummer, \r\n";
            sqlStr += " DAT.DATPOSTKODE AS PostCode, \r\n";
            sqlStr += " DAT.DATPLAATS AS Woonplaatsnaam, \r\n";
            sqlStr += " PAR.PASLOONBNR AS LoonheffingenNummer, \r\n";
            sqlStr += " DAT.DATAANSLNRCOD AS EvriroAansluitNummer \r\n";
            sqlStr += " FROM ALDDAT AS DAT \r\n";
            sqlStr += " INNER JOIN SLDPAR AS PAR \r\n";
            sqlStr += "   ON DAT.DATNR = PAR.PASNR ";
            sqlStr += " WHERE PAR.PASJAAR = " + year.ToString();

            try
            {
                // The table is named before logging because the header line uses TableName.
                DataTable tbl = dal.Execute_Table(sqlStr);
                tbl.TableName = "Werkgever";

                Log.Queries.Add(new string('-', 20) + tbl.TableName.ToString() + new string('-', 20));
                Log.Queries.Add(sqlStr + "\r\n");
                if (DeclarationData.Tables.Contains(tbl.TableName))
                {
                    DeclarationData.Tables.Remove(tbl.TableName);
                }
                DeclarationData.Tables.Add(tbl);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ", " + ex.Source + ", SMPWIN.Fill:Werkgever\t");
            }
        }
        #endregion
    }
}

/*
 * Runs a fixed set of SQL queries through a DataAccessLayer and stores each result as a named
 * DataTable in the shared DeclarationData DataSet. Each fill method builds its SQL text by string
 * concatenation, runs it with Execute_Table, names the table, appends the SQL to Log.Queries, and
 * then swaps out any table of the same name. LoonPeriode and Premie are entry points that call
 * several private fills one after another. Callers can run the fill methods in any order, because
 * each one writes only its own table names. A later run with the same name replaces the earlier
 * table.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Melviria.EvriroXML.DorroDex
{
	#region Class DorroDex_Data

	/// <summary>
	/// Holds every result in one DataSet. Table names are the only link between the fill methods
	/// and whatever reads DeclarationData, so renaming a TableName string breaks consumers that
	/// look the table up by that name.
	/// </summary>
	public class Data : IDeclarationData
	{

		#region Properties

		/// <summary>
		/// Starts as an empty DataSet set by the constructor. The setter is public, so a caller can
		/// swap in another DataSet, and later fills then add their tables to that one.
		/// </summary>
		public DataSet DeclarationData { get; set; }

		#endregion

		#region Constructor

		public Data()
		{
			DeclarationData = new DataSet();
		} 

		#endregion

		#region Fill Arbeidsverhouding

		/// <summary>
		/// Fills the "Arbeidsverhouding" table with one row per TBL_WAGE_EMPLOYEE_DATA record in
		/// the period range, aliased LoonNr, DatumInDienst, DatumUitDienst and Periode.
		/// </summary>
		public void Arbeidsverhouding(
            DataAccessLayer dal, 
            string loonNr_Selection, 
            int period_First,
            int periode_Selected)
		{
			string sSQL_Selection = "";
			sSQL_Selection += " SELECT \r\n";
			sSQL_Selection += " WED_EMPLOYEE_ID AS LoonNr, \r\n";
			sSQL_Selection += " WED_DATE_IN_SERVICE AS DatumInDienst, \r\n";
			sSQL_Selection += " WED_DATE_OUT_OF_SERVICE AS DatumUitDienst, \r\n";
			sSQL_Selection += " WED_PERIOD_NUMBER AS Periode \r\n";
			sSQL_Selection += " FROM TBL_WAGE_EMPLOYEE_DATA \r\n";
            // Both bounds are inclusive: period_First 1 and periode_Selected 3 match periods 1, 2
            // and 3. If period_First is greater than periode_Selected, no row matches and the
            // table comes back empty.
            sSQL_Selection += " WHERE WED_PERIOD_NUMBER >= " + period_First.ToString() + " AND WED_PERIOD_NUMBER <= " + periode_Selected.ToString() + "\r\n";
			// loonNr_Selection is a raw SQL condition written against the placeholder LoonNr, and
			// every occurrence is swapped for this query's column. For example, "LoonNr IN (5, 7)"
			// becomes "WED_EMPLOYEE_ID IN (5, 7)". An empty string adds no filter. A null string
			// fails the == "" test, so Replace throws a NullReferenceException here, before the
			// try block, and the error is not wrapped.
			sSQL_Selection += loonNr_Selection == "" ? "" : " AND " + loonNr_Selection.Replace("LoonNr", "WED_EMPLOYEE_ID") + "\r\n";
			// Rows are sorted by employee and period, with date in service and tax period breaking
			// ties within a period. The last two sort columns are not in the result set.
			sSQL_Selection += " ORDER BY WED_EMPLOYEE_ID, WED_PERIOD_NUMBER, WED_DATE_IN_SERVICE, WED_TAX_PERIOD_ID ";

			try
			{
				// The header and SQL are logged only after Execute_Table returns, so a query that
				// throws leaves no entry in Log.Queries.
				DataTable dtbl_Arbeidsverhouding = dal.Execute_Table(sSQL_Selection);
				dtbl_Arbeidsverhouding.TableName = "Arbeidsverhouding";
                // Writes a separator line of 20 dashes, the table name, and 20 dashes, for example
                // "--------------------Arbeidsverhouding--------------------", followed by the SQL
                // text.
                Log.Queries.Add(new string('-', 20) + dtbl_Arbeidsverhouding.TableName.ToString() + new string('-', 20));
                Log.Queries.Add(sSQL_Selection + "\r\n");
				// DataTableCollection.Add throws a DuplicateNameException if a table with the same
				// name is already present. Removing the old table first is what lets a second call
				// overwrite the result of the first.
				if (DeclarationData.Tables.Contains(dtbl_Arbeidsverhouding.TableName))
				{
					DeclarationData.Tables.Remove(dtbl_Arbeidsverhouding.TableName);
				}
				DeclarationData.Tables.Add(dtbl_Arbeidsverhouding);

				
			}
			catch (Exception ex)
			{
                // Only Message and Source of the caught exception go into the new text, with a
                // location suffix added. The original exception is not attached as InnerException,
                // so its type and stack trace are lost to callers.
                throw new Exception(ex.Message + ", " + ex.Source + ", DorroDex.Fill:Arbeidsverhouding\t");
			}
		} 

		#endregion

		#region Fill Inzender

		/// <summary>
		/// Fills "Inzender" from every joined pair of TBL_WERKGEVER_NAW and TBL_WERKGEVER_AANSLUIT
		/// rows. There is no WHERE clause, and the year argument has no effect on the SQL.
		/// </summary>
		public void Inzender(
            DataAccessLayer dal, 
            int year)
		{
			string sSQL_Selection = "";
			sSQL_Selection += " SELECT \r\n";
			sSQL_Selection += " NAW.WG_NAAM AS Naam, \r\n";
			sSQL_Selection += " NAW.WG_ADRES AS StraatNaam, \r\n";
			sSQL_Selection += " NAW.WG_HUISNUMMER AS Huisnummer, \r\n";
			sSQL_Selection += " NAW.WG_POSTCODE AS PostCode, \r\n";
			sSQL_Selection += " NAW.WG_PLAATS AS Woonplaatsnaam, \r\n";
			sSQL_Selection += " NAW.WG_POSTADRES AS POST_StraatNaam, \r\n";
			sSQL_Selection += " NAW.WG_POSTHUISNUMMER AS POST_Huisnummer, \r\n";
			sSQL_Selection += " NAW.WG_POSTPOSTCODE AS POST_PostCode, \r\n";
			sSQL_Selection += " NAW.WG_POSTPLAATS AS POST_Woonplaatsnaam, \r\n";
			sSQL_Selection += " AANSLUIT.WG_NUMMER_PENSIOENFONDS AS EvriroAansluitnummer, \r\n";
			sSQL_Selection += " NAW.WG_CONTACT_EMAIL AS Email \r\n";
			// The INNER JOIN on WG_KODE drops employer rows that have no AANSLUIT match. If there
			// are several matches, one row is returned per match.
			sSQL_Selection += " FROM TBL_WERKGEVER_NAW NAW \r\n";
			sSQL_Selection += " INNER JOIN TBL_WERKGEVER_AANSLUIT AANSLUIT \r\n";
			sSQL_Selection += " ON NAW.WG_KODE = AANSLUIT.WG_KODE ";

			try
			{
				DataTable dtbl_Inzender = dal.Execute_Table(sSQL_Selection);
				dtbl_Inzender.TableName = "Inzender";
                Log.Queries.Add(new string('-', 20) + dtbl_Inzender.TableName.ToString() + new string('-', 20));
                Log.Queries.Add(sSQL_Selection + "\r\n");
				if (DeclarationData.Tables.Contains(dtbl_Inzender.TableName))
				{
					DeclarationData.Tables.Remove(dtbl_Inzender.TableName);
				}
				DeclarationData.Tables.Add(dtbl_Inzender);
			}
			catch (Exception ex)
			{
                throw new Exception(ex.Message + ", " + ex.Source + ", DorroDex.Fill:Inzender\t");
			}
		}
		#endregion

		#region Fill Kenmerken AV

		/// <summary>
		/// Fills "KenmerkenAV" with contract properties per employee and period. The Beroep column
		/// is not taken from each row's own period: it comes from a subquery restricted to
		/// periode_Selected.
		/// </summary>
		public void KenmerkenAV(
            DataAccessLayer dal, 
            string loonNr_Selection, 
            int period_First,
            int periode_Selected)
		{

			// Pak de selectie
			string sSQL_Selection = "";
			sSQL_Selection += " SELECT \r\n";
			sSQL_Selection += " WED_EMPLOYEE_ID AS LoonNr, \r\n";
			sSQL_Selection += " WED_CORD_CLA_CODE AS CAOCode, \r\n";
			sSQL_Selection += " BEROEPCODE.WED_CORD_CODE_PROF AS Beroep, \r\n";
			sSQL_Selection += " WED_CORD_EMPLOYMENT_TYPE AS CodeAardArbeidsverhouding, \r\n";
			sSQL_Selection += " WED_CORD_INFLUENCE_INSURANCE AS CodeInvloedVerzekeringsplicht, \r\n";
			sSQL_Selection += " WED_STANDAARD_UREN AS ContractUrenPerWeek, \r\n";
			sSQL_Selection += " WED_PERIOD_NUMBER AS Periode \r\n";
			sSQL_Selection += " FROM TBL_WAGE_EMPLOYEE_DATA \r\n";
			// Each outer row is joined to that employee's rows in the selected period. Employees
			// with no record in periode_Selected disappear from the whole range. If an employee
			// has two records in that period, each outer row appears twice, once per Beroep value.
			sSQL_Selection += " INNER JOIN (SELECT WED_EMPLOYEE_ID As WED_EMPLOYEE_ID_SUB, WED_CORD_CODE_PROF \r\n";
			sSQL_Selection += "             FROM TBL_WAGE_EMPLOYEE_DATA \r\n";
			sSQL_Selection += "             WHERE WED_PERIOD_NUMBER = " + periode_Selected.ToString() + "\r\n";
			// The employee filter is added both inside the subquery and to the outer WHERE below,
			// with the same LoonNr replacement each time.
			sSQL_Selection += loonNr_Selection == "" ? "" : " AND " + loonNr_Selection.Replace("LoonNr", "WED_EMPLOYEE_ID") + "\r\n";
			sSQL_Selection += "            ) As BEROEPCODE ON TBL_WAGE_EMPLOYEE_DATA.WED_EMPLOYEE_ID = BEROEPCODE.WED_EMPLOYEE_ID_SUB \r\n";
			// The outer range is the same inclusive period_First to periode_Selected window used
			// by the other employee-data fills.
			sSQL_Selection += " WHERE WED_PERIOD_NUMBER >= " + period_First.ToString() + " AND WED_PERIOD_NUMBER <= " + periode_Selected.ToString() + "\r\n";
			sSQL_Selection += loonNr_Selection == "" ? "" : " AND " + loonNr_Selection.Replace("LoonNr", "WED_EMPLOYEE_ID") + "\r\n";
			sSQL_Selection += " ORDER BY WED_EMPLOYEE_ID, WED_PERIOD_NUMBER, WED_DATE_IN_SERVICE, WED_TAX_PERIOD_ID ";

			try
			{
				DataTable dtbl_Arbeidsverhouding_Kenmerk = dal.Execute_Table(sSQL_Selection);
				dtbl_Arbeidsverhouding_Kenmerk.TableName = "KenmerkenAV";
                Log.Queries.Add(new string('-', 20) + dtbl_Arbeidsverhouding_Kenmerk.TableName.ToString() + new string('-', 20));
                Log.Queries.Add(sSQL_Selection + "\r\n");
				if (DeclarationData.Tables.Contains(dtbl_Arbeidsverhouding_Kenmerk.TableName))
				{
					DeclarationData.Tables.Remove(dtbl_Arbeidsverhouding_Kenmerk.TableName);
				}
				DeclarationData.Tables.Add(dtbl_Arbeidsverhouding_Kenmerk);

				
			}
			catch (Exception ex)
			{
                throw new Exception(ex.Message + ", " + ex.Source + ", DorroDex.Fill:KenmerkenAV\t");
			}

		}
		#endregion

		#region Fill LoonPeriode

		/// <summary>
		/// Fills the five LoonPeriode_* tables for the same year, period range and employee filter.
		/// Each private fill stores its own table, so the results stay five separate DataTables
		/// keyed by LoonNr and Periode.
		/// </summary>
		public void LoonPeriode(
			DataAccessLayer dal, 
            int year, 
            int period_First,
            int periode_Selected,
			string loonNr_Selection)
		{

            try
            {
				// The calls run in sequence with no rollback. If one throws, the tables from the
				// earlier calls are already in DeclarationData, and the later calls never run.
				LoonPeriode_FBOLoonsom(dal, year, period_First, periode_Selected, loonNr_Selection);
				LoonPeriode_AantalDagenWFSV(dal, year, period_First, periode_Selected, loonNr_Selection);
				LoonPeriode_PensioengevendLoon(dal, year, period_First, periode_Selected, loonNr_Selection);
				LoonPeriode_UitbetaaldeUren(dal, year, period_First, periode_Selected, loonNr_Selection);
				// Unlike the other four, this call does not take year, and its arguments are in a
				// different order: selection first, then the period bounds.
				LoonPeriode_SoortRegel (dal, loonNr_Selection, period_First, periode_Selected);
                
            }
            catch (Exception ex)
            {
                // The sub-methods already wrap their errors, so this adds a second suffix. A
                // failure in FBOLoonsom ends up reading "msg, src,
                // DorroDex.Fill:LoonPeriode_FBOLoonsom", then a source, then ",
                // DorroDex.Fill:LoonPeriode".
                throw new Exception(ex.Message + ", " + ex.Source + ", DorroDex.Fill:LoonPeriode\r\n\t");
            }
		}

		/// <summary>
		/// Reads rubric 1390 journal rows that have no project, one row per journal entry and with
		/// no summing, into LoonPeriode_FBOLoonsom.
		/// </summary>
		private void LoonPeriode_FBOLoonsom(
			DataAccessLayer dal, 
			int year, 
			int period_First,
			int periode_Selected,
			string loonNr_Selection)
		{

            // Pak de selectie
            string sSQL_Selection = "";
            sSQL_Selection += " SELECT \r\n";
            sSQL_Selection += " JD_EMPLOYEEID AS LoonNr, \r\n";
			sSQL_Selection += " JD_PERIOD AS Periode, \r\n";
			// year picks the source column. With year 2012 the value comes from JD_BASE, and with
			// year 2013 or later from JD_CALCULATEWAGEBASE. Either way it is aliased FBOLoonsom,
			// so consumers see the same column name.
			if (year < 2013)
			{
				sSQL_Selection += " JD_BASE AS FBOLoonsom \r\n";
			}
			else
			{
				sSQL_Selection += " JD_CALCULATEWAGEBASE AS FBOLoonsom \r\n";
			}
			sSQL_Selection += " FROM TBL_JOURNAALDATA \r\n";
			// Only rubric 1390 rows are read. The same rubric and project filter feed
			// AantalDagenWFSV and PensioengevendLoon too, so those three tables cover the same set
			// of rows.
			sSQL_Selection += " WHERE JD_RUBRIQUE = 1390 \r\n";
			// Rows linked to any project are left out here, unlike UitbetaaldeUren and the Premie
			// fills, which also accept project rows whose JD_ALLONPROJECT is 0 or 1.
			sSQL_Selection += " AND JD_PROJECT IS NULL\r\n";
			sSQL_Selection += " AND JD_PERIOD >= " + period_First.ToString() + " AND JD_PERIOD <= " + periode_Selected.ToString() + "\r\n";
			sSQL_Selection += loonNr_Selection == "" ? "" : " AND " + loonNr_Selection.Replace("LoonNr", "JD_EMPLOYEEID") + "\r\n";
			sSQL_Selection += " ORDER BY JD_EMPLOYEEID, JD_PERIOD ";
			
            try
            {
                DataTable dtbl_LoonPeriode_FBOLoonsom = dal.Execute_Table(sSQL_Selection);
                dtbl_LoonPeriode_FBOLoonsom.TableName = "LoonPeriode_FBOLoonsom";
                Log.Queries.Add(new string('-', 20) + dtbl_LoonPeriode_FBOLoonsom.TableName.ToString() + new string('-', 20));
                Log.Queries.Add(sSQL_Selection + "\r\n");
                if (DeclarationData.Tables.Contains(dtbl_LoonPeriode_FBOLoonsom.TableName))
                {
                    DeclarationData.Tables.Remove(dtbl_LoonPeriode_FBOLoonsom.TableName);
                }
                DeclarationData.Tables.Add(dtbl_LoonPeriode_FBOLoonsom);

				
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ", " + ex.Source + ", DorroDex.Fill:LoonPeriode_FBOLoonsom\r\n\t");
            }

		}

		/// <summary>
		/// Same rubric 1390, no-project row set as FBOLoonsom, but it returns JD_DAYS per journal
		/// row as AantalDagenWFSV. The year argument does not change this query.
		/// </summary>
		private void LoonPeriode_AantalDagenWFSV(
			DataAccessLayer dal, 
			int year, 
			int period_First,
			int periode_Selected,
			string loonNr_Selection)
		{

            // Pak de selectie
            string sSQL_Selection = "";
            sSQL_Selection += " SELECT \r\n";
            sSQL_Selection += " JD_EMPLOYEEID AS LoonNr, \r\n";
			sSQL_Selection += " JD_PERIOD AS Periode, \r\n";
			// The rows are not grouped, so an employee with two matching journal rows in one
			// period gets two rows here, not a total.
			sSQL_Selection += " JD_DAYS AS AantalDagenWFSV \r\n";
			sSQL_Selection += " FROM TBL_JOURNAALDATA \r\n";
			sSQL_Selection += " WHERE JD_RUBRIQUE = 1390 \r\n";
            sSQL_Selection += " AND JD_PROJECT IS NULL\r\n";
            sSQL_Selection += " AND JD_PERIOD >= " + period_First.ToString() + " AND JD_PERIOD <= " + periode_Selected.ToString() + "\r\n";
			sSQL_Selection += loonNr_Selection == "" ? "" : " AND " + loonNr_Selection.Replace("LoonNr", "JD_EMPLOYEEID") + "\r\n";
			sSQL_Selection += " ORDER BY JD_EMPLOYEEID, JD_PERIOD ";
			
            try
            {
                DataTable dtbl_LoonPeriode_AantalDagenWFSV = dal.Execute_Table(sSQL_Selection);
                dtbl_LoonPeriode_AantalDagenWFSV.TableName = "LoonPeriode_AantalDagenWFSV";
                Log.Queries.Add(new string('-', 20) + dtbl_LoonPeriode_AantalDagenWFSV.TableName.ToString() + new string('-', 20));
                Log.Queries.Add(sSQL_Selection + "\r\n");
                if (DeclarationData.Tables.Contains(dtbl_LoonPeriode_AantalDagenWFSV.TableName))
                {
                    DeclarationData.Tables.Remove(dtbl_LoonPeriode_AantalDagenWFSV.TableName);
                }
                DeclarationData.Tables.Add(dtbl_LoonPeriode_AantalDagenWFSV);

				
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ", " + ex.Source + ", DorroDex.Fill:LoonPeriode_AantalDagenWFSV\r\n\t");
            }

		}


		/// <summary>
		/// Uses the same year switch, rubric and filters as FBOLoonsom. The two tables therefore
		/// hold the same values per row, only under the column name PensioengevendLoon.
		/// </summary>
		private void LoonPeriode_PensioengevendLoon(
			DataAccessLayer dal, 
			int year, 
			int period_First,
			int periode_Selected,
			string loonNr_Selection)
		{

            // Pak de selectie
            string sSQL_Selection = "";
            sSQL_Selection += " SELECT \r\n";
            sSQL_Selection += " JD_EMPLOYEEID AS LoonNr, \r\n";
            sSQL_Selection += " JD_PERIOD AS Periode, \r\n";
			// With year below 2013 the value comes from JD_BASE, and with 2013 or later from
			// JD_CALCULATEWAGEBASE, matching the switch in FBOLoonsom.
			if (year < 2013)
			{
				sSQL_Selection += " JD_BASE AS PensioengevendLoon \r\n";
			}
			else
			{
				sSQL_Selection += " JD_CALCULATEWAGEBASE AS PensioengevendLoon \r\n";
			}
			sSQL_Selection += " FROM TBL_JOURNAALDATA \r\n";
			sSQL_Selection += " WHERE JD_RUBRIQUE = 1390 \r\n";
            sSQL_Selection += " AND JD_PROJECT IS NULL\r\n";
            sSQL_Selection += " AND JD_PERIOD >= " + period_First.ToString() + " AND JD_PERIOD <= " + periode_Selected.ToString() + "\r\n";
			sSQL_Selection += loonNr_Selection == "" ? "" : " AND " + loonNr_Selection.Replace("LoonNr", "JD_EMPLOYEEID") + "\r\n";
			sSQL_Selection += " ORDER BY JD_EMPLOYEEID, JD_PERIOD ";
			
            try
            {
                DataTable dtbl_LoonPeriode_PensioengevendLoon = dal.Execute_Table(sSQL_Selection);
                dtbl_LoonPeriode_PensioengevendLoon.TableName = "LoonPeriode_PensioengevendLoon";
                Log.Queries.Add(new string('-', 20) + dtbl_LoonPeriode_PensioengevendLoon.TableName.ToString() + new string('-', 20));
                Log.Queries.Add(sSQL_Selection + "\r\n");
                if (DeclarationData.Tables.Contains(dtbl_LoonPeriode_PensioengevendLoon.TableName))
                {
                    DeclarationData.Tables.Remove(dtbl_LoonPeriode_PensioengevendLoon.TableName);
                }
                DeclarationData.Tables.Add(dtbl_LoonPeriode_PensioengevendLoon);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ", " + ex.Source + ", DorroDex.Fill:LoonPeriode_PensioengevendLoon\r\n\t");
            }

		}

		/// <summary>
		/// Returns JD_MINBASE aliased as UitbetaaldeUren for rubric 1390, one row per journal entry
		/// with no grouping.
		/// </summary>
		private void LoonPeriode_UitbetaaldeUren(
			DataAccessLayer dal, 
			int year, 
			int period_First,
			int periode_Selected,
			string loonNr_Selection)
		{

            // Pak de selectie
            string sSQL_Selection = "";
            sSQL_Selection += " SELECT \r\n";
            sSQL_Selection += " JD_EMPLOYEEID AS LoonNr, \r\n";
            sSQL_Selection += " JD_PERIOD AS Periode, \r\n";
			sSQL_Selection += " JD_MINBASE AS UitbetaaldeUren \r\n";
			sSQL_Selection += " FROM TBL_JOURNAALDATA \r\n";
			sSQL_Selection += " WHERE JD_RUBRIQUE = 1390 \r\n";
            // Also accepts project-linked rows whose JD_ALLONPROJECT is 0 or 1, so this table can
            // contain rows that are absent from the three no-project LoonPeriode tables.
            sSQL_Selection += " AND ((JD_PROJECT IS NULL) OR (JD_ALLONPROJECT = 0) OR (JD_ALLONPROJECT = 1))\r\n";
            sSQL_Selection += " AND JD_PERIOD >= " + period_First.ToString() + " AND JD_PERIOD <= " + periode_Selected.ToString() + "\r\n";
			sSQL_Selection += loonNr_Selection == "" ? "" : " AND " + loonNr_Selection.Replace("LoonNr", "JD_EMPLOYEEID") + "\r\n";
			sSQL_Selection += " ORDER BY JD_EMPLOYEEID, JD_PERIOD ";
			
            try
            {
                DataTable dtbl_LoonPeriode_UitbetaaldeUren = dal.Execute_Table(sSQL_Selection);
                dtbl_LoonPeriode_UitbetaaldeUren.TableName = "LoonPeriode_UitbetaaldeUren";
                Log.Queries.Add(new string('-', 20) + dtbl_LoonPeriode_UitbetaaldeUren.TableName.ToString() + new string('-', 20));
                Log.Queries.Add(sSQL_Selection + "\r\n");
                if (DeclarationData.Tables.Contains(dtbl_LoonPeriode_UitbetaaldeUren.TableName))
                {
                    DeclarationData.Tables.Remove(dtbl_LoonPeriode_UitbetaaldeUren.TableName);
                }
                DeclarationData.Tables.Add(dtbl_LoonPeriode_UitbetaaldeUren);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ", " + ex.Source + ", DorroDex.Fill:LoonPeriode_UitbetaaldeUren\r\n\t");
            }

		}
		#endregion
	 
		/// <summary>
		/// Fills LoonPeriode_SoortRegel from employee data. Unlike the other fills, it builds the
		/// SQL inside the try, so errors from Column_Exists or from a null selection are wrapped as
		/// well.
		/// </summary>
		private void LoonPeriode_SoortRegel(DataAccessLayer dal, string loonNr_Selection, int period_First, int periode_Selected)
		{
			// Controleer of de juiste kolom er is.
			string soortRegelColumn = "''";
			try
			{
				// If TBL_WAGE_EMPLOYEE_DATA has no WED_CORD_RULE column, the query still runs, and
				// every row gets an empty string as SoortRegel instead of a column error.
				if (dal.Column_Exists("TBL_WAGE_EMPLOYEE_DATA", "WED_CORD_RULE") == true)
				{
					soortRegelColumn = "WED_CORD_RULE";
				}

				// Pak de selectie
				string sSQL_Selection = "";
				sSQL_Selection += " SELECT \r\n";
				sSQL_Selection += " WED_EMPLOYEE_ID AS LoonNr, \r\n";
				// soortRegelColumn is pasted in as raw SQL, either the column name or the ''
				// literal, and aliased SoortRegel in both cases.
				sSQL_Selection += " " + soortRegelColumn + " AS SoortRegel, \r\n";
				sSQL_Selection += " WED_PERIOD_NUMBER AS Periode \r\n";
				sSQL_Selection += " FROM TBL_WAGE_EMPLOYEE_DATA \r\n";
				sSQL_Selection += " WHERE WED_PERIOD_NUMBER >= " + period_First.ToString() + " AND WED_PERIOD_NUMBER <= " + periode_Selected.ToString() + "\r\n";
				sSQL_Selection += loonNr_Selection == "" ? "" : " AND " + loonNr_Selection.Replace("LoonNr", "WED_EMPLOYEE_ID") + "\r\n";
				sSQL_Selection += " ORDER BY WED_EMPLOYEE_ID, WED_PERIOD_NUMBER, WED_DATE_IN_SERVICE, WED_TAX_PERIOD_ID ";

				DataTable dtbl_LoonPeriode_SoortRegel = dal.Execute_Table(sSQL_Selection);
				dtbl_LoonPeriode_SoortRegel.TableName = "LoonPeriode_SoortRegel";
                Log.Queries.Add(new string('-', 20) + dtbl_LoonPeriode_SoortRegel.TableName.ToString() + new string('-', 20));
                Log.Queries.Add(sSQL_Selection + "\r\n");
				if (DeclarationData.Tables.Contains(dtbl_LoonPeriode_SoortRegel.TableName))
				{
					DeclarationData.Tables.Remove(dtbl_LoonPeriode_SoortRegel.TableName);
				}
				DeclarationData.Tables.Add(dtbl_LoonPeriode_SoortRegel);

			}
			catch (Exception ex)
			{
                throw new Exception(ex.Message + ", " + ex.Source + ", DorroDex.Fill:LoonPeriode_SoortRegel\t");
			}

		}


		#region Fill Persoon

        /// <summary>
        /// Fills "Persoon" for every employee without an employee filter. The other overload
        /// produces the same columns and ordering but adds the LoonNr condition.
        /// </summary>
        public void Persoon(
            DataAccessLayer dal, 
            int iJaar)
		{
			string sSQL_Selection = "";
			sSQL_Selection += " SELECT \r\n";
			sSQL_Selection += "Case \r\n";
			// Values longer than 9 characters, empty values and nulls are passed through
			// unchanged. Anything from 1 to 9 characters goes to LPAD below.
			sSQL_Selection += "    When (CHARACTER_LENGTH(DIV.WE_FISCAALNUMMER) > 9) or (CHARACTER_LENGTH(DIV.WE_FISCAALNUMMER) = 0) or (DIV.WE_FISCAALNUMMER is null) then DIV.WE_FISCAALNUMMER \r\n";
			// Left-pads to 9 characters with '0', so "1234567" becomes "001234567". A value that
			// is already 9 characters comes out as it went in.
			sSQL_Selection += "    else (LPAD(DIV.WE_FISCAALNUMMER, 9, '0')) \r\n";
			sSQL_Selection += "end  As BSN, \r\n";
            sSQL_Selection += " DIV.WE_REL_ID AS LoonNr, \r\n";
			sSQL_Selection += " DIV.WE_WERKNEMERNUMMER AS LoonNrExtern, \r\n";
			sSQL_Selection += " NAW.PE_INITIALEN AS Voorletters, \r\n";
			sSQL_Selection += " NAW.PE_VOORVOEGSELS AS Voorvoegsels, \r\n";
			sSQL_Selection += " NAW.PE_NAAM AS Naam, \r\n";
			sSQL_Selection += " NAW.PE_NAAM_MAN AS PartnerGeslachtsnaam, \r\n";
			sSQL_Selection += " NAW.PE_GEBOORTEDATUM AS Geboortedatum, \r\n";
			sSQL_Selection += " NAW.PE_KODE_BURGELIJKE_STAAT AS BurgerlijkeStaat, \r\n";
			sSQL_Selection += " NAW.PE_GESLACHT AS Geslacht, \r\n";
			sSQL_Selection += " ADR.AW_STREET AS Straatnaam, \r\n";
			sSQL_Selection += " ADR.AW_HOUSENUMBER AS Huisnummer, \r\n";
            sSQL_Selection += " ADR.AW_HOUSE_NUMBER_SUFFIX AS Huisnummertoevoeging, \r\n";
			sSQL_Selection += " ADR.AW_ZIPCODE AS Postcode, \r\n";
			sSQL_Selection += " ADR.AW_CITY AS Woonplaatsnaam, \r\n";
			// iJaar picks the country source. Below 2015, DS_SHORTDESCRIPTION comes from
			// TBL_DESCRIPTIONS group 'LND', and from 2015 on, ldisocode comes from
			// TBL_algemeen_kode_Land. Both are aliased ISOLandcode. The matching join is switched
			// on the same test further down, so the two branches must be changed together.
			if (iJaar < 2015)
			{
				sSQL_Selection += " DES.DS_SHORTDESCRIPTION AS ISOLandcode \r\n";
			}
			else
			{
				sSQL_Selection += " AKL.ldisocode AS ISOLandcode \r\n";
			}
			sSQL_Selection += " FROM TBL_WERKNEMER_DIVERSEN DIV \r\n";
			sSQL_Selection += " INNER JOIN TBL_WERKNEMER_NAW NAW \r\n";
			sSQL_Selection += "     ON DIV.WE_REL_ID = NAW.PE_REL_ID \r\n";
			sSQL_Selection += " INNER JOIN TBL_WERKNEMER_LOONTECHNISCH LOON \r\n";
			sSQL_Selection += "     ON DIV.WE_REL_ID = LOON.WE_REL_ID \r\n";
			// Employees are dropped when their WE_KODE_SOORT_LONER is 3 or their
			// WE_CORD_NO_DECLARATION is 'T'. These conditions sit inside the INNER JOIN, so
			// failing them removes the person entirely.
			sSQL_Selection += "     AND LOON.WE_KODE_SOORT_LONER <> 3 \r\n";
			sSQL_Selection += "     AND LOON.WE_CORD_NO_DECLARATION <> 'T' \r\n";
			// This is a LEFT JOIN, but the WHERE below tests ADR.AC_KIND_ID. A person with no
			// address row gets a NULL there and does not pass the filter. A person with several
			// kind-1 address rows appears once per row.
			sSQL_Selection += " LEFT JOIN VW_ADRESSEN ADR \r\n";
			sSQL_Selection += "     ON ADR.AC_NAME_ID = NAW.PE_REL_ID \r\n";
			if (iJaar < 2015)
			{
				sSQL_Selection += " LEFT JOIN TBL_DESCRIPTIONS DES \r\n";
				sSQL_Selection += "     ON DES.DS_GROUP = 'LND' AND DES.DS_VALUE = ADR.AW_COUNTRY \r\n";
			}
			else
			{
				sSQL_Selection += " LEFT JOIN TBL_algemeen_kode_Land AKL \r\n";
				sSQL_Selection += "     ON AKL.ld_country_id = ADR.AW_COUNTRY \r\n";
			}
			// Only address rows whose AC_KIND_ID is 1 are kept. No employee filter is applied in
			// this overload.
			sSQL_Selection += " WHERE ADR.AC_KIND_ID = 1 \r\n";
			sSQL_Selection += " ORDER BY DIV.WE_WERKNEMERNUMMER, DIV.WE_FISCAALNUMMER ";

			try
			{
				DataTable dtbl_Persoon = dal.Execute_Table(sSQL_Selection);
				dtbl_Persoon.TableName = "Persoon";
                Log.Queries.Add(new string('-', 20) + dtbl_Persoon.TableName.ToString() + new string('-', 20));
                Log.Queries.Add(sSQL_Selection + "\r\n");
				if (DeclarationData.Tables.Contains(dtbl_Persoon.TableName))
				{
					DeclarationData.Tables.Remove(dtbl_Persoon.TableName);
				}
				DeclarationData.Tables.Add(dtbl_Persoon);
				
			}
			catch (Exception ex)
			{
                throw new Exception(ex.Message + ", " + ex.Source + ", DorroDex.Fill:Persoon\t");
			}
		}
		#endregion		

        /// <summary>
        /// Same query as the two-argument Persoon, plus the employee filter. Both overloads write
        /// to the table name "Persoon", so whichever runs last replaces the other's result.
        /// </summary>
        public void Persoon(
            DataAccessLayer dal,
            string loonNr_Selection,
            int iJaar)
		{
			string sSQL_Selection = "";
			sSQL_Selection += " SELECT \r\n";
			sSQL_Selection += "Case \r\n";
			sSQL_Selection += "    When (CHARACTER_LENGTH(DIV.WE_FISCAALNUMMER) > 9) or (CHARACTER_LENGTH(DIV.WE_FISCAALNUMMER) = 0) or (DIV.WE_FISCAALNUMMER is null) then DIV.WE_FISCAALNUMMER \r\n";
			sSQL_Selection += "    else (LPAD(DIV.WE_FISCAALNUMMER, 9, '0')) \r\n";
			sSQL_Selection += "end  As BSN, \r\n";
			sSQL_Selection += " DIV.WE_REL_ID AS LoonNr, \r\n";
            sSQL_Selection += " DIV.WE_WERKNEMERNUMMER AS LoonNrExtern, \r\n";
			sSQL_Selection += " NAW.PE_INITIALEN AS Voorletters, \r\n";
			sSQL_Selection += " NAW.PE_VOORVOEGSELS AS Voorvoegsels, \r\n";
			sSQL_Selection += " NAW.PE_NAAM AS Naam, \r\n";
			sSQL_Selection += " NAW.PE_NAAM_MAN AS PartnerGeslachtsnaam, \r\n";
			sSQL_Selection += " NAW.PE_GEBOORTEDATUM AS Geboortedatum, \r\n";
			sSQL_Selection += " NAW.PE_KODE_BURGELIJKE_STAAT AS BurgerlijkeStaat, \r\n";
			sSQL_Selection += " NAW.PE_GESLACHT AS Geslacht, \r\n";
			sSQL_Selection += " ADR.AW_STREET AS Straatnaam, \r\n";
			sSQL_Selection += " ADR.AW_HOUSENUMBER AS Huisnummer, \r\n";
            sSQL_Selection += " ADR.AW_HOUSE_NUMBER_SUFFIX AS Huisnummertoevoeging, \r\n";
			sSQL_Selection += " ADR.AW_ZIPCODE AS Postcode, \r\n";
			sSQL_Selection += " ADR.AW_CITY AS Woonplaatsnaam, \r\n";
			if (iJaar < 2015)
			{
				sSQL_Selection += " DES.DS_SHORTDESCRIPTION AS ISOLandcode \r\n";
			}
			else
			{
				sSQL_Selection += " AKL.ldisocode AS ISOLandcode \r\n";
			}
			sSQL_Selection += " FROM TBL_WERKNEMER_DIVERSEN DIV \r\n";
			sSQL_Selection += " INNER JOIN TBL_WERKNEMER_NAW NAW \r\n";
			sSQL_Selection += "     ON DIV.WE_REL_ID = NAW.PE_REL_ID \r\n";
			sSQL_Selection += " INNER JOIN TBL_WERKNEMER_LOONTECHNISCH LOON \r\n";
			sSQL_Selection += "     ON DIV.WE_REL_ID = LOON.WE_REL_ID \r\n";
			sSQL_Selection += "     AND LOON.WE_KODE_SOORT_LONER <> 3 \r\n";
			sSQL_Selection += "     AND LOON.WE_CORD_NO_DECLARATION <> 'T' \r\n";
			sSQL_Selection += " LEFT JOIN VW_ADRESSEN ADR \r\n";
			sSQL_Selection += "     ON ADR.AC_NAME_ID = NAW.PE_REL_ID \r\n";
			if (iJaar < 2015)
			{
				sSQL_Selection += " LEFT JOIN TBL_DESCRIPTIONS DES \r\n";
				sSQL_Selection += "     ON DES.DS_GROUP = 'LND' AND DES.DS_VALUE = ADR.AW_COUNTRY \r\n";
			}
			else
			{
				sSQL_Selection += " LEFT JOIN TBL_algemeen_kode_Land AKL \r\n";
				sSQL_Selection += "     ON AKL.ld_country_id = ADR.AW_COUNTRY \r\n";
			}
			sSQL_Selection += " WHERE ADR.AC_KIND_ID = 1 \r\n";
			// Here the LoonNr placeholder becomes DIV.WE_REL_ID, the column this query aliases as
			// LoonNr. For example, "LoonNr = 42" becomes "DIV.WE_REL_ID = 42".
			sSQL_Selection += loonNr_Selection == "" ? "" : " AND " + loonNr_Selection.Replace("LoonNr", "DIV.WE_REL_ID") + "\r\n";
			sSQL_Selection += " ORDER BY DIV.WE_WERKNEMERNUMMER, DIV.WE_FISCAALNUMMER ";

			try
			{
				DataTable dtbl_Persoon = dal.Execute_Table(sSQL_Selection);
				dtbl_Persoon.TableName = "Persoon";
                Log.Queries.Add(new string('-', 20) + dtbl_Persoon.TableName.ToString() + new string('-', 20));
                Log.Queries.Add(sSQL_Selection + "\r\n");
				if (DeclarationData.Tables.Contains(dtbl_Persoon.TableName))
				{
					DeclarationData.Tables.Remove(dtbl_Persoon.TableName);
				}
				DeclarationData.Tables.Add(dtbl_Persoon);
			}
			catch (Exception ex)
			{
                throw new Exception(ex.Message + ", " + ex.Source + ", DorroDex.Fill:Persoon\t");
			}
		}


		#region Fill Premie

		/// <summary>
		/// Fills four Premie_* tables in sequence. Each table has the same four columns (LoonNr,
		/// Periode, CodeFonds, Deelfondsbedrag), and CodeFonds always equals the rubric that table
		/// reads.
		/// </summary>
		public void Premie(
			DataAccessLayer dal, 
            int year, 
            int period_First,
            int periode_Selected,
			string loonNr_Selection)
		{

            try
            {
				// As in LoonPeriode, a failure in one fill leaves the earlier tables stored and
				// skips the later ones. The error message then carries both the sub-method suffix
				// and ", DorroDex.Fill:Premie".
				Premie_OuderdomsPensioen1400 (dal, year, period_First, periode_Selected, loonNr_Selection);
				Premie_OuderdomsPensioen3100 (dal, year, period_First, periode_Selected, loonNr_Selection);
				Premie_OvergangsMaatregel (dal, year, period_First, periode_Selected, loonNr_Selection);
				Premie_RAS (dal, year, period_First, periode_Selected, loonNr_Selection);
               
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ", " + ex.Source + ", DorroDex.Fill:Premie\t");
            }

		}

		/// <summary>
		/// Sums JD_CREDIT per employee and period for rubric 1400 into
		/// Premie_OuderdomsPensioen1400. An employee and period pair with no matching journal row
		/// gets no row, rather than a zero.
		/// </summary>
		private void Premie_OuderdomsPensioen1400(
			DataAccessLayer dal, 
			int year, 
			int period_First,
			int periode_Selected,
			string loonNr_Selection)
		{

            // Pak de selectie
            string sSQL_Selection = "";
            sSQL_Selection += " SELECT \r\n";
            sSQL_Selection += " JD_EMPLOYEEID AS LoonNr, \r\n";
            sSQL_Selection += " JD_PERIOD AS Periode, \r\n";
			// The constant column repeats the rubric number so that each row carries its own code.
			// Changing the WHERE rubric without changing this value would put a mismatched code on
			// the rows.
			sSQL_Selection += " 1400 As CodeFonds, \r\n";
			// GROUP BY collapses all matching journal rows for one employee and period into a
			// single total. For example, credits of 10 and 15 in period 3 give one row with 25.
			sSQL_Selection += " SUM(JD_CREDIT) AS Deelfondsbedrag \r\n";
			sSQL_Selection += " FROM TBL_JOURNAALDATA \r\n";
			sSQL_Selection += " WHERE JD_RUBRIQUE = 1400 \r\n";
            // Accepts rows without a project, plus project rows whose JD_ALLONPROJECT is 0 or 1.
            // The same filter is used in all four Premie fills.
            sSQL_Selection += " AND ((JD_PROJECT IS NULL) OR (JD_ALLONPROJECT = 0) OR (JD_ALLONPROJECT = 1))\r\n";
            sSQL_Selection += " AND JD_PERIOD >= " + period_First.ToString() + " AND JD_PERIOD <= " + periode_Selected.ToString() + "\r\n";
			sSQL_Selection += loonNr_Selection == "" ? "" : " AND " + loonNr_Selection.Replace("LoonNr", "JD_EMPLOYEEID") + "\r\n";
			sSQL_Selection += " GROUP BY JD_EMPLOYEEID, JD_PERIOD \r\n";
			sSQL_Selection += " ORDER BY JD_EMPLOYEEID, JD_PERIOD ";
			
            try
            {
                DataTable dtbl_Premie_OuderdomsPensioen1400 = dal.Execute_Table(sSQL_Selection);
                dtbl_Premie_OuderdomsPensioen1400.TableName = "Premie_OuderdomsPensioen1400";
                Log.Queries.Add(new string('-', 20) + dtbl_Premie_OuderdomsPensioen1400.TableName.ToString() + new string('-', 20));
                Log.Queries.Add(sSQL_Selection + "\r\n");
                if (DeclarationData.Tables.Contains(dtbl_Premie_OuderdomsPensioen1400.TableName))
                {
                    DeclarationData.Tables.Remove(dtbl_Premie_OuderdomsPensioen1400.TableName);
                }
                DeclarationData.Tables.Add(dtbl_Premie_OuderdomsPensioen1400);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ", " + ex.Source + ", DorroDex.Fill:Premie_OuderdomsPensioen1400\t");
            }

		}

		/// <summary>
		/// Same grouping and filters as the 1400 fill, but for rubric 3100, with CodeFonds 3100,
		/// into Premie_OuderdomsPensioen3100.
		/// </summary>
		private void Premie_OuderdomsPensioen3100(
			DataAccessLayer dal, 
			int year, 
			int period_First,
			int periode_Selected,
			string loonNr_Selection)
		{

            // Pak de selectie
            string sSQL_Selection = "";
            sSQL_Selection += " SELECT \r\n";
            sSQL_Selection += " JD_EMPLOYEEID AS LoonNr, \r\n";
            sSQL_Selection += " JD_PERIOD AS Periode, \r\n";
			sSQL_Selection += " 3100 As CodeFonds, \r\n";
			sSQL_Selection += " SUM(JD_CREDIT) AS Deelfondsbedrag \r\n";
			sSQL_Selection += " FROM TBL_JOURNAALDATA \r\n";
			sSQL_Selection += " WHERE JD_RUBRIQUE = 3100 \r\n";
            sSQL_Selection += " AND ((JD_PROJECT IS NULL) OR (JD_ALLONPROJECT = 0) OR (JD_ALLONPROJECT = 1))\r\n";
            sSQL_Selection += " AND JD_PERIOD >= " + period_First.ToString() + " AND JD_PERIOD <= " + periode_Selected.ToString() + "\r\n";
			sSQL_Selection += loonNr_Selection == "" ? "" : " AND " + loonNr_Selection.Replace("LoonNr", "JD_EMPLOYEEID") + "\r\n";
			sSQL_Selection += " GROUP BY JD_EMPLOYEEID, JD_PERIOD \r\n";
			sSQL_Selection += " ORDER BY JD_EMPLOYEEID, JD_PERIOD ";
			
            try
            {
                DataTable dtbl_Premie_OuderdomsPensioen3100 = dal.Execute_Table(sSQL_Selection);
                dtbl_Premie_OuderdomsPensioen3100.TableName = "Premie_OuderdomsPensioen3100";
                Log.Queries.Add(new string('-', 20) + dtbl_Premie_OuderdomsPensioen3100.TableName.ToString() + new string('-', 20));
                Log.Queries.Add(sSQL_Selection + "\r\n");
                if (DeclarationData.Tables.Contains(dtbl_Premie_OuderdomsPensioen3100.TableName))
                {
                    DeclarationData.Tables.Remove(dtbl_Premie_OuderdomsPensioen3100.TableName);
                }
                DeclarationData.Tables.Add(dtbl_Premie_OuderdomsPensioen3100);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ", " + ex.Source + ", DorroDex.Fill:Premie_OuderdomsPensioen3100\t");
            }

		}

		/// <summary>
		/// Sums rubric 3130 credits per employee and period, with CodeFonds 3130, into
		/// Premie_OvergangsMaatregel.
		/// </summary>
		private void Premie_OvergangsMaatregel(
			DataAccessLayer dal, 
			int year, 
			int period_First,
			int periode_Selected,
			string loonNr_Selection)
		{

            // Pak de selectie
            string sSQL_Selection = "";
            sSQL_Selection += " SELECT \r\n";
            sSQL_Selection += " JD_EMPLOYEEID AS LoonNr, \r\n";
            sSQL_Selection += " JD_PERIOD AS Periode, \r\n";
			sSQL_Selection += " 3130 As CodeFonds, \r\n";
			sSQL_Selection += " SUM(JD_CREDIT) AS Deelfondsbedrag \r\n";
			sSQL_Selection += " FROM TBL_JOURNAALDATA \r\n";
			sSQL_Selection += " WHERE JD_RUBRIQUE = 3130 \r\n";
            sSQL_Selection += " AND ((JD_PROJECT IS NULL) OR (JD_ALLONPROJECT = 0) OR (JD_ALLONPROJECT = 1))\r\n";
            sSQL_Selection += " AND JD_PERIOD >= " + period_First.ToString() + " AND JD_PERIOD <= " + periode_Selected.ToString() + "\r\n";
			sSQL_Selection += loonNr_Selection == "" ? "" : " AND " + loonNr_Selection.Replace("LoonNr", "JD_EMPLOYEEID") + "\r\n";
			sSQL_Selection += " GROUP BY JD_EMPLOYEEID, JD_PERIOD \r\n";
			sSQL_Selection += " ORDER BY JD_EMPLOYEEID, JD_PERIOD ";
			
            try
            {
                DataTable dtbl_Premie_OvergangsMaatregel = dal.Execute_Table(sSQL_Selection);
                dtbl_Premie_OvergangsMaatregel.TableName = "Premie_OvergangsMaatregel";
                Log.Queries.Add(new string('-', 20) + dtbl_Premie_OvergangsMaatregel.TableName.ToString() + new string('-', 20));
                Log.Queries.Add(sSQL_Selection + "\r\n");
                if (DeclarationData.Tables.Contains(dtbl_Premie_OvergangsMaatregel.TableName))
                {
                    DeclarationData.Tables.Remove(dtbl_Premie_OvergangsMaatregel.TableName);
                }
                DeclarationData.Tables.Add(dtbl_Premie_OvergangsMaatregel);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ", " + ex.Source + ", DorroDex.Fill:Premie_OvergangsMaatregel\t");
            }

		}

		/// <summary>
		/// Sums rubric 3110 credits per employee and period, with CodeFonds 3110, into Premie_RAS.
		/// </summary>
		private void Premie_RAS(
			DataAccessLayer dal, 
			int year, 
			int period_First,
			int periode_Selected,
			string loonNr_Selection)
		{

            // Pak de selectie
            string sSQL_Selection = "";
            sSQL_Selection += " SELECT \r\n";
            sSQL_Selection += " JD_EMPLOYEEID AS LoonNr, \r\n";
            sSQL_Selection += " JD_PERIOD AS Periode, \r\n";
			sSQL_Selection += " 3110 As CodeFonds, \r\n";
			sSQL_Selection += " SUM(JD_CREDIT) AS Deelfondsbedrag \r\n";
			sSQL_Selection += " FROM TBL_JOURNAALDATA \r\n";
			sSQL_Selection += " WHERE JD_RUBRIQUE = 3110 \r\n";
            sSQL_Selection += " AND ((JD_PROJECT IS NULL) OR (JD_ALLONPROJECT = 0) OR (JD_ALLONPROJECT = 1))\r\n";
            sSQL_Selection += " AND JD_PERIOD >= " + period_First.ToString() + " AND JD_PERIOD <= " + periode_Selected.ToString() + "\r\n";
			sSQL_Selection += loonNr_Selection == "" ? "" : " AND " + loonNr_Selection.Replace("LoonNr", "JD_EMPLOYEEID") + "\r\n";
			sSQL_Selection += " GROUP BY JD_EMPLOYEEID, JD_PERIOD \r\n";
			sSQL_Selection += " ORDER BY JD_EMPLOYEEID, JD_PERIOD ";
			
            try
            {
                DataTable dtbl_Premie_RAS = dal.Execute_Table(sSQL_Selection);
                dtbl_Premie_RAS.TableName = "Premie_RAS";
                Log.Queries.Add(new string('-', 20) + dtbl_Premie_RAS.TableName.ToString() + new string('-', 20));
                Log.Queries.Add(sSQL_Selection + "\r\n");
                if (DeclarationData.Tables.Contains(dtbl_Premie_RAS.TableName))
                {
                    DeclarationData.Tables.Remove(dtbl_Premie_RAS.TableName);
                }
                DeclarationData.Tables.Add(dtbl_Premie_RAS);

                
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ", " + ex.Source + ", DorroDex.Fill:Premie_RAS\t");
            }

		}
		#endregion

		#region Fill Werkgever

		/// <summary>
		/// Fills "Werkgever" from the same unfiltered employer join as Inzender. It has no Email
		/// column and adds LoonheffingenNummer. The year argument has no effect on the SQL.
		/// </summary>
		public void Werkgever(
			DataAccessLayer dal, 
            int year)
		{
			string sSQL_Selection = "";
			sSQL_Selection += " SELECT \r\n";
			sSQL_Selection += " NAW.WG_NAAM AS Naam, \r\n";
			sSQL_Selection += " NAW.WG_ADRES AS StraatNaam, \r\n";
			sSQL_Selection += " NAW.WG_HUISNUMMER AS Huisnummer, \r\n";
			sSQL_Selection += " NAW.WG_POSTCODE AS PostCode, \r\n";
			sSQL_Selection += " NAW.WG_PLAATS AS Woonplaatsnaam, \r\n";
			sSQL_Selection += " NAW.WG_POSTADRES AS POST_StraatNaam, \r\n";
			sSQL_Selection += " NAW.WG_POSTHUISNUMMER AS POST_Huisnummer, \r\n";
			sSQL_Selection += " NAW.WG_POSTPOSTCODE AS POST_PostCode, \r\n";
			sSQL_Selection += " NAW.WG_POSTPLAATS AS POST_Woonplaatsnaam, \r\n";
			// The || operator concatenates the two AANSLUIT columns into one value, with no
			// separator between the two parts.
			sSQL_Selection += " AANSLUIT.WG_STAMNUMMER_LOONBELASTING || AANSLUIT.WG_CN_SUFFIX AS LoonheffingenNummer, \r\n";
			sSQL_Selection += " AANSLUIT.WG_NUMMER_PENSIOENFONDS AS EvriroAansluitnummer \r\n";
			sSQL_Selection += " FROM TBL_WERKGEVER_NAW NAW \r\n";
			sSQL_Selection += " INNER JOIN TBL_WERKGEVER_AANSLUIT AANSLUIT \r\n";
			sSQL_Selection += " ON NAW.WG_KODE = AANSLUIT.WG_KODE ";

			try
			{
				DataTable dtbl_Werkgever = dal.Execute_Table(sSQL_Selection);
				dtbl_Werkgever.TableName = "Werkgever";
                Log.Queries.Add(new string('-', 20) + dtbl_Werkgever.TableName.ToString() + new string('-', 20));
                Log.Queries.Add(sSQL_Selection + "\r\n");
				if (DeclarationData.Tables.Contains(dtbl_Werkgever.TableName))
				{
					DeclarationData.Tables.Remove(dtbl_Werkgever.TableName);
				}
				DeclarationData.Tables.Add(dtbl_Werkgever);
			}
			catch (Exception ex)
			{
                throw new Exception(ex.Message + ", " + ex.Source + ", DorroDex.Fill:Werkgever\t");
			}
		}
		#endregion
		
	}

	#endregion
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Melviria.EvriroXML
{
	/// <summary>
	/// Holds no fields of its own, so one instance can serve every step. All state passes through
	/// the Properties argument, the static Log and Global.Variables, and the form.
	/// </summary>
	public class Actions
	{

		/// <summary>
		/// Parses the command line into a fresh CommandLineProperties, may reroute the wizard to a
		/// support or report flow, and fixes the highest four-week period the rest of the run
		/// accepts.
		/// </summary>
		public bool CommandLineProperties_Init( Wizard wiz, Properties p )
		{
			try
			{
				// Lees de commandlijnparameters
				// ---------------------------------------------------
				p.CommandLineParser = new Melviria.CommandLineParser();
				// The properties object is created before Parse because Parse fills the object it
				// is given. Later steps read only this instance through
				// Properties.CommandLineProperties.
				p.CommandLineProperties = new CommandLineProperties();
				p.CommandLineParser.Parse(p.CommandLineProperties);
				// The stack-trace switch is copied to Log before anything else, so every later
				// catch block that checks Log.StackTrace uses this run's setting. Support is
				// tested before Report, so when both flags are set only the support flow is
				// chosen.
				Log.StackTrace = p.CommandLineProperties.StackTrace;

				// Controleren of aangifte
				if (p.CommandLineProperties.Support)
					wiz.Step_Next_Change( "Support", "Init" );
				else if (p.CommandLineProperties.Report)
					wiz.Step_Next_Change( "ReportGenerator", "Update" );

				// Moederapplicatie vastleggen
				// ---------------------------------------------------
				Global.Variables.ParentApp = p.CommandLineProperties.ParentApp;

				// Bepaal de maximale periode die in de applicatie kan voorkomen
				// ---------------------------------------------------
				if (Global.Variables.ParentApp.Equals( "SMPWIN", StringComparison.InvariantCultureIgnoreCase ))
					Global.Variables.MaxMogelijkePeriode4Weken = 13;
				else
					Global.Variables.MaxMogelijkePeriode4Weken = 14;

				// The cap chosen above is 13 when ParentApp equals SMPWIN, ignoring case, and 14
				// otherwise; Periode_Init uses it to stop four-week numbering. A null ParentApp
				// makes the Equals call throw, which lands in the catch and blocks the wizard.
				return true;

			}
			catch (Exception e)
			{
				// Every catch in this class follows this pattern: a tab-ended entry made of
				// message, source and an "Actions:<step>" tag, then a fixed line telling the user
				// to close the wizard. That fixed line is the text shown on the exceptions panel.
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:CommandLineProperties_Init" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				// The stack trace is added only when the command line asked for it through the
				// flag copied to Log.StackTrace.
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				// Setting ResumeIsBlocked and returning false together stop the wizard from
				// continuing, and nothing in this method lifts the block again.
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Builds the connection to the source database that the data-reading steps use through
		/// Properties.Dal, then proves the database is reachable. It returns true without creating
		/// Dal when either the data source or the database name is missing.
		/// </summary>
		public bool DAL_Init( Properties p )
		{
			// resultOk stays false for any exception raised before or by the existence check, so
			// the catch reports those through the connection's own exception log. The plain
			// message branch runs only once resultOk is already true.
			bool resultOk = false;
			try
			{
				// Is er een database opgegeven, anders doorgaan met het volgende scherm
				// ---------------------------------------------------
				if (p.CommandLineProperties.DataSource == null || (p.CommandLineProperties.Database == null))
					return true;

				// Maak de databaseverbinding
				// ---------------------------------------------------
				p.Dal = new DataAccessLayer(true);
				// The provider name is matched exactly against the three cases below. Any other
				// value leaves ConnectionString unassigned before Database_Exists is called.
				p.Dal.ProviderName = p.CommandLineProperties.Provider;
				switch (p.CommandLineProperties.Provider)
				{
					case "System.Data.SqlClient":
						// Produces a SQL Server style string, for example "Data Source=srv;Initial
						// Catalog=db;user id=u;password=x;". A null user id or password becomes
						// empty text because C# concatenation treats null as "".
						p.Dal.ConnectionString = "Data Source=" + p.CommandLineProperties.DataSource +
							 ";Initial Catalog=" + p.CommandLineProperties.Database + ";user id=" + p.CommandLineProperties.UserId +
							 ";password=" + p.CommandLineProperties.Password + ";";
						break;
					case "System.Data.OleDb":
						// The folder is given a trailing backslash, and the change is written back
						// into CommandLineProperties.DataSource. OpenExcelReport later cuts that
						// property at its last backslash, so after this step it yields the whole
						// folder.
						if (!p.CommandLineProperties.DataSource.EndsWith( "\\" ))
							p.CommandLineProperties.DataSource = p.CommandLineProperties.DataSource + "\\";
						// The Jet data source is the folder followed directly by the database file
						// name. For example, folder "C:\data" becomes "C:\data\", and with
						// "pay.mdb" the result is "C:\data\pay.mdb".
						p.Dal.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + p.CommandLineProperties.DataSource +
							p.CommandLineProperties.Database + ";User ID=" + p.CommandLineProperties.UserId +
							";Password=" + p.CommandLineProperties.Password + ";";
						break;
					case "FirebirdSql.Data.FirebirdClient":
						// Each Firebird setting is passed as a separate key, in the order written
						// here. Missing values simply produce empty keys, such as "Port=;".
						p.Dal.ConnectionString = "User=" + p.CommandLineProperties.UserId +
							";Password=" + p.CommandLineProperties.Password +
							";Database=" + p.CommandLineProperties.Database +
							";DataSource=" + p.CommandLineProperties.DataSource +
							";Port=" + p.CommandLineProperties.Port +
							";Dialect=" + p.CommandLineProperties.Dialect +
							";Charset=" + p.CommandLineProperties.Charset +
							";ServerType=" + p.CommandLineProperties.ServerType + ";";
						break;
				}

				// Verbinding controleren
				// ---------------------------------------------------
				resultOk = p.Dal.Database_Exists();
				// A failed existence check is turned into an exception so that the single catch
				// below handles both the unreachable-database case and any thrown error.
				if (!resultOk) throw new Exception();
				return true;

			}
			catch (Exception e)
			{
				// Chooses the connection's own exception log whenever the existence check did not
				// succeed, because that log presumably holds the provider's reason; the generic
				// text is used otherwise.
				if (!resultOk)
					Log.Exceptions.Add( p.Dal.ExceptionLog( DataAccessLayer.ExceptionLogOptions.Show ) );
				else
					Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:DAL_Init" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Does the same as DAL_Init, but for the database that stores earlier declarations
		/// (Properties.DalCor, built from the *Cor arguments), and it asks the user before treating
		/// a missing database as an error.
		/// </summary>
		public bool DAL_COR_Init( Properties p )
		{
			bool resultOk = false;
			try
			{
				// Is er een database opgegeven, anders doorgaan met het volgende scherm
				// ---------------------------------------------------
				if (p.CommandLineProperties.DataSourceCor == null || (p.CommandLineProperties.DatabaseCor == null))
				{
					// Unlike DAL_Init, this method also raises StepNext_ByCode when no database
					// was given, so the wizard moves on without a click even when DalCor stays
					// unset.
					p.StepNext_ByCode = true;
					return true;
				}

				// Maak de databaseverbinding
				// ---------------------------------------------------
				p.DalCor = new DataAccessLayer( true );
				// The provider switch and string formats mirror DAL_Init, but they read only the
				// *Cor arguments. Changing one connection's format does not change the other.
				p.DalCor.ProviderName = p.CommandLineProperties.ProviderCor;
				switch (p.CommandLineProperties.ProviderCor)
				{
					case "System.Data.SqlClient":
						p.DalCor.ConnectionString = "Data Source=" + p.CommandLineProperties.DataSourceCor +
							 ";Initial Catalog=" + p.CommandLineProperties.DatabaseCor + ";user id=" + p.CommandLineProperties.UserIdCor +
							 ";password=" + p.CommandLineProperties.PasswordCor + ";";
						break;
					case "System.Data.OleDb":
						// This write-back changes DataSourceCor only. The source DataSource, which
						// OpenExcelReport reads, is not touched here.
						if (!p.CommandLineProperties.DataSourceCor.EndsWith( "\\" ))
							p.CommandLineProperties.DataSourceCor = p.CommandLineProperties.DataSourceCor + "\\";
						p.DalCor.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + p.CommandLineProperties.DataSourceCor +
							p.CommandLineProperties.DatabaseCor + ";User ID=" + p.CommandLineProperties.UserIdCor +
							";Password=" + p.CommandLineProperties.PasswordCor + ";";
						break;
					case "FirebirdSql.Data.FirebirdClient":
						p.DalCor.ConnectionString = "User=" + p.CommandLineProperties.UserIdCor +
							";Password=" + p.CommandLineProperties.PasswordCor +
							";Database=" + p.CommandLineProperties.DatabaseCor +
							";DataSource=" + p.CommandLineProperties.DataSourceCor +
							";Port=" + p.CommandLineProperties.PortCor +
							";Dialect=" + p.CommandLineProperties.DialectCor +
							";Charset=" + p.CommandLineProperties.CharsetCor +
							";ServerType=" + p.CommandLineProperties.ServerTypeCor + ";";

						break;
				}

				// Verbinding controleren
				// ---------------------------------------------------
				resultOk = p.DalCor.Database_Exists();
				// The question is shown only when the check failed, because && short-circuits.
				// Answering Yes continues with resultOk false but still returns true, treating
				// this as a first declaration. Answering No throws, and the catch reports the
				// connection log.
				if (!resultOk && MessageBox.Show( "Er zijn geen aangiftegegevens gevonden. Is dit de eerste keer dat u aangifte doet?", "Eerste aangifte?", MessageBoxButtons.YesNo ) == DialogResult.No)
					throw new Exception();

				// Reached both after a successful check and after a Yes to the first-declaration
				// question.
				p.StepNext_ByCode = true;
				return true;

			}
			catch (Exception e)
			{
				// resultOk is false after a No answer, so the connection's own log is written. The
				// else branch can run only if something fails after a successful check.
				if (!resultOk)
					Log.Exceptions.Add( p.DalCor.ExceptionLog( DataAccessLayer.ExceptionLogOptions.Show ) );
				else
					Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:DAL_COR_Init" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Runs the declaration audit against the history database for the year, declaration type,
		/// supplementary flag and the first and new period. Any messages it logs send the user to
		/// the Messages step.
		/// </summary>
		public bool Declaration_Audit( Wizard wiz, Properties p )
		{
			try
			{
				// Controle uitvoeren
				//-------------------------------------------------------------------
				Log.Messages = new List<string>();
				// The Validate object created here is stored in Properties and later handed to
				// Declaration.Validate in Declaration_Validate, so that step depends on this one
				// having run first.
				p.Validate = new Validate();
				// Period_First, Period_New, DeclarationType and Supplementary must already be set
				// by Periode_Init and Declaration_Fill for the audit to see the intended values.
				bool resultOk = p.Declaration.Audit( p.Validate, p.DalCor, p.CommandLineProperties.Year, p.DeclarationType, p.Supplementary, p.Period_First, p.Period_New );
				// Any audit message blocks the wizard but marks the block as unlockable. The user
				// can therefore approve the messages and go on, whatever resultOk is.
				if (Log.Messages.Count > 0)
				{
					wiz.Step_Next_Change( "Messages" );
					Log.ResumeIsBlocked = true;
					Log.ResumeBlockCanBeUnLocked = true;
				}

				p.StepNext_ByCode = true;
				// The audit's own result is returned unchanged. A failed audit with messages
				// returns false and is also redirected to the Messages step.
				return resultOk;
			}
			catch (Exception e)
			{
				// This catch and the ones in Declaration_Delete, Report, ToXML, Validate,
				// ValidateXML, Write and the file handlers never add the stack trace, whatever
				// Log.StackTrace says.
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Declaration_Audit" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Reads the stored status of the last delivered period and fills the choice list with the
		/// actions that status allows. It then selects the first entry and tells both the wizard
		/// and the form that the selection changed.
		/// </summary>
		public bool Declaration_Choice( EvriroSchoonmaak evriroSchoonmaak, Wizard wiz, Properties p )
		{
			try
			{
				// Choices opsetten
				//-------------------------------------------------------------------
				evriroSchoonmaak.DeclarationChoice.Items.Clear();
				evriroSchoonmaak.Label_DragAndDropText.Visible = false;
				evriroSchoonmaak.Label_DragAndDrop.Visible = false;
				evriroSchoonmaak.Label_ImportText.Visible = false;
				evriroSchoonmaak.Label_Import.Visible = false;
				evriroSchoonmaak.Button_Import.Visible = false;
				// The query matches the year and Period_Last, so Periode_Init must have run first.
				// Several message rows can exist for one period.
				evriroSchoonmaak.Button_ImportBrowse.Visible = false;

				// Welke periodes zijn er in de database
				//-------------------------------------------------------------------
				DataTable dt = p.DalCor.Execute_Table( " SELECT Status FROM EvriroXML_Bericht " +
					" WHERE Jaar = " + p.CommandLineProperties.Year.ToString() + " AND Periode = " + p.Period_Last.ToString() );
				// The loop folds all row statuses into one value with the priority N over S over
				// G. For example, rows G, S, N give "G", then "S", then "N". Rows S then G stay
				// "S", because G only replaces an empty value. Values other than S, G and N leave
				// the result unchanged, and no rows leave it empty.
				string status = "";
				foreach (DataRow row in dt.Rows)
				{
					switch (row["Status"].ToString())
					{
						case "S": status = (status == "N" ? status : "S"); break;
						case "G": status = (status == "S" || status == "N" ? status : "G"); break;
						case "N": status = "N"; break;
					}
				}

				switch (status)
				{
					// 1.	Wanneer status leeg, dan de mogelijkheid tot opbouwen of importeren van de eerste periode.
					case "":
						// With no stored message for the last period, every period from 1 up to
						// MaxPeriod is offered. MaxPeriod reads the source database, not DalCor,
						// and the loop condition calls it again on each pass.
						for (int period = 1; period <= p.Declaration.MaxPeriod( p.Dal, p.CommandLineProperties.Year ); period++)
							evriroSchoonmaak.DeclarationChoice.Items.Add( new Structs.ChoiceType( "Fill", "Periode", period.ToString(), " aanleveren" ) );
						break;
					// 3.	Wanneer status S (opgeslagen), dan de mogelijkheid tot opslaan of importeren van de eerste periode.
					case "S":
						// For status S, the only list entry is an informational NoOption. The
						// import label, drop area and buttons are shown so the user can load the
						// returned XML for that period.
						evriroSchoonmaak.DeclarationChoice.Items.Add( new Structs.ChoiceType( "NoOption", " Geen vervolg actie beschikbaar, importeer XML voor periode " + p.Period_Last.ToString(), "", "" ) );
						evriroSchoonmaak.Label_DragAndDropText.Visible = true;
						evriroSchoonmaak.Label_DragAndDrop.Visible = true;
						evriroSchoonmaak.Label_ImportText.Visible = true;
						evriroSchoonmaak.Label_Import.Visible = true;
						evriroSchoonmaak.Button_Import.Visible = true;
						evriroSchoonmaak.Button_ImportBrowse.Visible = true;
						break;
					// 4.	Wanneer status G (Goed gekeurd), dan de mogelijkheid tot opbouwen+aanvullend of importeren van de eerste periode.
					case "G":
						// For an approved period, the user can either deliver the next period
						// (Period_New) or send a supplementary delivery for the approved one
						// (Period_Last).
						evriroSchoonmaak.DeclarationChoice.Items.Add( new Structs.ChoiceType( "Fill", "Periode ", p.Period_New.ToString(), " aanleveren" ) );
						evriroSchoonmaak.DeclarationChoice.Items.Add( new Structs.ChoiceType( "FillSupplementary", "Periode ", p.Period_Last.ToString(), " aanvullende aanleveren" ) );
						break;
					// 2.	Wanneer status N (Niet goed gekeurd), dan de mogelijkheid tot verwijderen van de laatste inzending of importeren van de eerste periode.
					case "N":
						// For a rejected period, deletion is the only offered action.
						evriroSchoonmaak.DeclarationChoice.Items.Add( new Structs.ChoiceType( "Delete", "Periode ", p.Period_Last.ToString(), " verwijderen" ) );
						break;
					case "B":
						MessageBox.Show( "De Evriro Schoonmaak wizard is voor periode 2 nog geblokkeerd, hier over zult u nog verder geinformeerd worden." );
						evriroSchoonmaak.DeclarationChoice.Items.Add( new Structs.ChoiceType( "NoOption", " Geblokkeerd geen vervolg actie beschikbaar", "", "" ) );
						Log.ResumeIsBlocked = true;
						break;
					default:
						throw new Exception( "De Evriro aangifte van periode:" + p.Period_Last.ToString() + " heeft een status welke niet bekend is." );
				}
				// Selecting index 0 assumes the switch added at least one item. If it added none,
				// setting the index throws, and the catch blocks the wizard.
				evriroSchoonmaak.DeclarationChoice.SelectedIndex = 0;
				// The wizard is notified before the form handler runs, so the wizard's idea of the
				// chosen action is updated before the form reacts to the same selection.
				wiz.DeclarationChoiceSelectionChanged();
				evriroSchoonmaak.DeclarationChoice_SelectedIndexChanged( true );

				return true;

			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Declaration_Choice" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Removes the stored message for Period_New in the history database, detail rows first,
		/// and then lets the wizard continue.
		/// </summary>
		public bool Declaration_Delete( Properties p )
		{
			try
			{
				// The descending order puts the highest BerichtId first, so when several messages
				// exist for the period, the scalar read picks the newest one.
				string bericht_id = p.DalCor.Execute_Scalar( " SELECT BerichtId FROM EvriroXML_Bericht " +
					"  WHERE Jaar = " + p.CommandLineProperties.Year.ToString() + " AND Periode = " + p.Period_New.ToString() + " ORDER BY BerichtId DESC" );
				// An empty result is treated as "nothing stored", and the method still succeeds.
				if (bericht_id != "")
				{
					// The header row is deleted only when the detail delete reports a value above
					// -1. This keeps a header whose detail delete failed.
					if (p.DalCor.Execute_NonQuery( "DELETE FROM EvriroXML_BerichtDetail WHERE BerichtId = " + (bericht_id) ) > -1)
						p.DalCor.Execute_NonQuery( "DELETE FROM EvriroXML_Bericht WHERE BerichtId = " + bericht_id );
				}
				// The wizard goes on whether or not anything was deleted.
				p.StepNext_ByCode = true;
				return true;
			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Declaration_Delete" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Searches every shipment, employer, person and employment for a start date earlier than
		/// the given date. It returns true on the first match and false when none exists, including
		/// when the collection is empty.
		/// </summary>
		bool ArbeidsverhoudingenVoorUitgifteDatum( Zendingen zn, DateTime dUitgifteDatum )
		{
			foreach (Zending zending in zn.Values)
			{
				foreach (Werkgever werkgever in zending.Werkgevers.Values)
				{
					foreach (Persoon persoon in werkgever.Personen.Values)
					{
						foreach (ArbeidsVerhouding av in persoon.ArbeidsVerhoudingen.Values)
						{
							// Methods.ToDateTime converts the stored start-date text. One
							// employment earlier than the issue date is enough to decide the whole
							// result.
							if (Methods.ToDateTime( av.DatumInDienst ) < dUitgifteDatum)
								return true;
						}
					}
				}
			}

			// No employment started before the issue date.
			return false;
		}

		/// <summary>
		/// Builds the declaration data for Period_New, or for a supplementary delivery when asked,
		/// stamping it with this assembly's version and the creation time. It may also pass on the
		/// issue date given on the command line.
		/// </summary>
		public bool Declaration_Fill( Wizard wiz, Properties p, bool supplementary )
		{
			try
			{
				// Controle uitvoeren
				//-------------------------------------------------------------------
				Log.Messages = new List<string>();
				// The supplementary flag is stored so later steps see the same choice;
				// Declaration_Audit passes Properties.Supplementary on to the audit.
				p.Supplementary = supplementary;
				Assembly objAssembly = VersionInfo_Interface.GetInfo();
				string _version = objAssembly.GetName().Version.Major + "." + objAssembly.GetName().Version.Minor + "." + objAssembly.GetName().Version.Build + "." + objAssembly.GetName().Version.Revision;
				// The creation time uses a 24-hour clock with seconds, for example "14:07:09", and
				// carries no date part.
				string TijdAanmaak = System.DateTime.Now.ToString( "HH:mm:ss" );
				// A null value tells Declaration.Fill that no issue date applies.
				string datumUitgifteEvriroNr = null;

				// The issue date is only used when it has exactly 8 characters and parses to a
				// date after 1 January 2010. Otherwise datumUitgifteEvriroNr stays null.
				if (p.CommandLineProperties.UitgifteDatumEvriroNr != null && p.CommandLineProperties.UitgifteDatumEvriroNr.Length == 8 &&
					Methods.ToDateTime( p.CommandLineProperties.UitgifteDatumEvriroNr ) > new DateTime( 2010, 1, 1 ))
				{
					// The stored shipments are first read from the history database into zn.
					// Sended then adds to or adjusts them for the year and declaration type
					// through the ref argument, before the employment dates are inspected.
					XMLToObject xMLToObject = new XMLToObject();
					Zendingen zn = new Zendingen();
					DateTime dUitgifteDatum = Methods.ToDateTime( p.CommandLineProperties.UitgifteDatumEvriroNr );

					xMLToObject.Zendingen( p.DalCor, zn );
					Sended s = new Sended();
					// The issue date is passed on only when no stored employment began before it.
					// For example, with an issue date of 20100301 and one employment that started
					// earlier, datumUitgifteEvriroNr stays null.
					s.Zendingen( p.DalCor, p.CommandLineProperties.Year, p.DeclarationType, ref zn );

					// Als er werknemers in db staan waarvan de 'In dienst datum' ouder is dan de uitgifte datum, dan nieuwe stijl
					// Anders oude stijl.
					if (!ArbeidsverhoudingenVoorUitgifteDatum( zn, dUitgifteDatum ))
						datumUitgifteEvriroNr = p.CommandLineProperties.UitgifteDatumEvriroNr;
				}

				// The declaration is filled into the dataset loaded by RetrieveData, so that step
				// must have run before this one.
				bool resultOk = p.Declaration.Fill( p.Declaration.Data.DeclarationData, TijdAanmaak, p.CommandLineProperties.Year, p.Period_New, supplementary, p.DeclarationType, _version, datumUitgifteEvriroNr );
				if (Log.Messages.Count > 0)
				{
					wiz.Step_Next_Change( "Messages" );
					Log.ResumeIsBlocked = true;
					// The block can be lifted by the user unless Log.InvalidPayPeriod was set
					// during the fill.
					Log.ResumeBlockCanBeUnLocked = !Log.InvalidPayPeriod;
				}

				p.StepNext_ByCode = true;
				return resultOk;
			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Declaration_Fill" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Chooses the declaration implementation for the parent application. Every Declaration_*
		/// step and Periode_Init call into the object stored here.
		/// </summary>
		public bool Declaration_Init( Properties p )
		{
			try
			{
				// The match is exact and case-sensitive, unlike the case-insensitive test in
				// CommandLineProperties_Init. Any other value leaves Properties.Declaration as it
				// was.
				switch (p.CommandLineProperties.ParentApp)
				{
					case "SMPWIN":
						p.Declaration = new SMPWIN.Declaration();
						break;
					case "DORRODEX":
						p.Declaration = new DorroDex.Declaration();
						break;
				}
				return true;
			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Declaration_Init" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Asks the declaration to produce its report from the history database for the year and
		/// returns that result.
		/// </summary>
		public bool Declaration_Report( Properties p )
		{
			try
			{
				// The continue flag is raised before the report call, so it stays set even when
				// the report throws and the catch blocks the wizard.
				p.StepNext_ByCode = true;
				return p.Declaration.Report( p.DalCor, p.CommandLineProperties.Year );

			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Report" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Converts the filled declaration to XML under the target namespace read from
		/// configuration in Properties_Init.
		/// </summary>
		public bool Declaration_ToXML( Wizard wiz, Properties p )
		{
			try
			{
				// Bericht generen
				//-------------------------------------------------------------------
				Log.Messages = new List<string>();
				// A fresh message list means only ToXML's own messages decide the redirect below.
				bool resultOk = p.Declaration.ToXML( p.XSD_TargetNameSpace );
				if (Log.Messages.Count > 0)
				{
					wiz.Step_Next_Change( "Messages" );
					Log.ResumeIsBlocked = true;
					// Messages from XML generation block the wizard permanently, because the user
					// cannot unlock them.
					Log.ResumeBlockCanBeUnLocked = false;
				}

				p.StepNext_ByCode = true;
				return resultOk;
			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Declaration_ToXML" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Validates the declaration with the Validate object that Declaration_Audit created.
		/// </summary>
		public bool Declaration_Validate( Wizard wiz, Properties p )
		{
			try
			{
				// Controle uitvoeren
				//-------------------------------------------------------------------
				Log.Messages = new List<string>();
				// Properties.Validate is the instance made in Declaration_Audit. If audit has not
				// run in this session, whatever earlier value Properties holds is passed.
				bool resultOk = p.Declaration.Validate( p.Validate );
				if (Log.Messages.Count > 0)
				{
					wiz.Step_Next_Change( "Messages" );
					Log.ResumeIsBlocked = true;
					// The unlock decision is left entirely to Log.LogHoldsOnly, given this step's
					// messages and the two listed gate-check codes.
					Log.ResumeBlockCanBeUnLocked = Log.LogHoldsOnly( Log.Messages, new string[] { "Poortcontrole:2001", "Poortcontrole:2097" } );
				}

				p.StepNext_ByCode = true;
				return resultOk;
			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Declaration_Validate" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Checks the generated XML against the schema named in configuration for Period_New.
		/// </summary>
		public bool Declaration_ValidateXML( Wizard wiz, Properties p )
		{
			try
			{
				// Controle uitvoeren
				//-------------------------------------------------------------------
				Log.Messages = new List<string>();
				// The folder passed is the directory of the running executable. The schema file
				// name comes from Properties.XSD_Name.
				bool resultOk = p.Declaration.ValidateXML( Path.GetDirectoryName( Assembly.GetEntryAssembly().Location ), p.XSD_Name, p.Period_New );
				if (Log.Messages.Count > 0)
				{
					wiz.Step_Next_Change( "Messages" );
					Log.ResumeIsBlocked = true;
					// As with XML generation, schema messages cannot be approved away.
					Log.ResumeBlockCanBeUnLocked = false;
				}

				p.StepNext_ByCode = true;
				return resultOk;
			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Declaration_ValidateXML" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Writes the declaration for Period_New and passes on its result.
		/// </summary>
		public bool Declaration_Write( Properties p )
		{
			try
			{
				// The continue flag is set only after Write returns, so a throwing write leaves it
				// unchanged.
				bool resultOk = p.Declaration.Write( p.Period_New );
				p.StepNext_ByCode = true;
				return resultOk;
			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Write" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Imports each dropped file's content into the history database. It returns true only if
		/// every file succeeded and shows each file's own error text when one is given.
		/// </summary>
		public bool Handle_DroppedFiles( EvriroSchoonmaak evriroSchoonmaak, Properties p, Melviria.DragAndDrop dragAndDrop )
		{
			bool resultOk = false;
			bool allFilesOk = true;
			try
			{
				foreach (Melviria.DroppedFile file in dragAndDrop)
				{
					// The block flag and error text are reset for each file, so one file's error
					// is not shown for the next.
					bool resumeIsBlockedFor = false;
					string error = "";
					// resultOk holds only the current file's result.
					resultOk = Methods.HandleFiles( p.DalCor, file.Content, ref resumeIsBlockedFor, ref error );
					// allFilesOk collects all results with AND, so one failed file makes the whole
					// drop fail, even when later files succeed.
					allFilesOk = allFilesOk && resultOk;
					// A failure with no error text is silent here, and only the false return shows
					// it.
					if (!resultOk && error != "")
						evriroSchoonmaak.ShowMessageBox( error );
					// Each file overwrites the global block flag, so the last file decides it. For
					// example, a blocking first file followed by a non-blocking second leaves
					// ResumeIsBlocked false.
					Log.ResumeIsBlocked = resumeIsBlockedFor;
				}
				// An empty drop returns true and leaves ResumeIsBlocked untouched, because
				// allFilesOk starts as true.
				return allFilesOk;
			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Handle_DroppedFiles" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Imports the single XML file chosen through the browse button, using the same handler as
		/// dropped files.
		/// </summary>
		public bool Handle_ImportedFiles( EvriroSchoonmaak evriroSchoonmaak, Properties p )
		{
			bool resultOk = false;
			try
			{
				FileInfo fi = new FileInfo( p.Import_FileName );
				// A missing file returns false with no log entry and no change to ResumeIsBlocked.
				if (!fi.Exists) return false;

				bool resumeIsBlockedFor = false;
				string Error = "";
				// The whole file is read into memory as text before handling. File reading errors
				// reach the catch below.
				string file = System.IO.File.ReadAllText( fi.FullName );
				resultOk = Methods.HandleFiles( p.DalCor, file, ref resumeIsBlockedFor, ref Error );
				if (!resultOk && Error != "")
					evriroSchoonmaak.ShowMessageBox( Error );
				// The handler's blocking verdict replaces the global flag, in either direction.
				Log.ResumeIsBlocked = resumeIsBlockedFor;
				return resultOk;
			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Handle_ImportedFiles" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}


		/// <summary>
		/// Starts an empty exception log for the run.
		/// </summary>
		public bool LogExceptions_Init( EvriroSchoonmaak evriroSchoonmaak, Properties p )
		{
			try
			{
				Log.Exceptions = new List<string>();
				return true;
			}
			catch (Exception e)
			{
				// A message box is used instead of Log.Exceptions because that list may be the
				// thing that failed to exist.
				evriroSchoonmaak.ShowMessageBox( e.Message + ", " + e.Source + ", LogExceptions_Init" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Shows all logged exceptions, one per line, and always blocks the wizard, even when the
		/// list is empty.
		/// </summary>
		public bool LogExceptions_Show( EvriroSchoonmaak evriroSchoonmaak, Properties p )
		{
			evriroSchoonmaak.Text_Exceptions.Text = Log.LogToString( Log.Exceptions, "\r\n" );
			Log.ResumeIsBlocked = true;
			return true;
		}

		/// <summary>
		/// Starts an empty message log. Most later steps replace it again before they run.
		/// </summary>
		public bool LogMessages_Init( EvriroSchoonmaak evriroSchoonmaak, Properties p )
		{
			try
			{
				Log.Messages = new List<string>();
				return true;
			}
			catch (Exception e)
			{
				// As with the exception log, failure is reported directly to the user.
				evriroSchoonmaak.ShowMessageBox( e.Message + ", " + e.Source + ", LogMessages_Init" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Joins the messages with CRLF for the text box. Focus moves to the approval text so the
		/// user can type the approval right away.
		/// </summary>
		public bool LogMessages_Show( EvriroSchoonmaak evriroSchoonmaak, Properties p )
		{
				evriroSchoonmaak.Text_Messages.Text = Log.LogToString( Log.Messages, "\r\n" );
				evriroSchoonmaak.Text_Approval.Focus();
				return true;
		}

		/// <summary>
		/// Opens the configured save folder in the file manager when the user ticked the option.
		/// </summary>
		public bool OpenSaveFolder( EvriroSchoonmaak evriroSchoonmaak, Properties p )
		{
			try
			{
				// Moet de aangegeven map w.b.t. opslaan worden geopend
				// ---------------------------------------------------
				if (!evriroSchoonmaak.CheckOpenSaveFolder.Checked)
					return true;

				// A missing Save_Path setting makes EndsWith fail, which the catch turns into a
				// blocked wizard.
				string Save_Path = Config.AppSettings( "Save_Path" );
				// The trailing separator makes Explorer treat the value as a folder.
				if (!Save_Path.EndsWith( Path.DirectorySeparatorChar.ToString() ))
					Save_Path += Path.DirectorySeparatorChar;
				// The folder is passed as an argument to explorer.exe.
				Process.Start( "explorer.exe", Save_Path );

				// Next
				p.StepNext_ByCode = true;
				return true;
			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:OpenSaveFolder" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// When the user asked for it, lets the user pick a file, writes the declaration report
		/// there and opens it. The user may cancel only after confirming.
		/// </summary>
		public bool OpenExcelReport( EvriroSchoonmaak evriroSchoonmaak, Properties p )
		{
			string filename;
			DateTime d = System.DateTime.Now;
			// The timestamp is 14 digits, ordered day, month, four-digit year, hour, minute and
			// second, each zero-padded.
			string strDate = d.Day.ToString( "00" ) + d.Month.ToString( "00" ) + d.Year.ToString( "0000" ) + d.Hour.ToString( "00" ) + d.Minute.ToString( "00" ) + d.Second.ToString( "00" );
			// Takes the database file name without folder and extension. For example,
			// "C:\data\pay.mdb" gives Substring(8, 11 - 7 - 1), which is "pay". This runs before
			// the try, so a null Database, or one whose last dot does not follow its last
			// separator, throws to the caller instead of reaching the log.
			string strDataBase = p.CommandLineProperties.Database.Substring( p.CommandLineProperties.Database.LastIndexOf( Path.DirectorySeparatorChar ) + 1, p.CommandLineProperties.Database.LastIndexOf( '.' ) - p.CommandLineProperties.Database.LastIndexOf( Path.DirectorySeparatorChar ) - 1 );

			try
			{
				// With the option unticked, nothing is saved, but the continue flag below is still
				// raised.
				if (evriroSchoonmaak.chkOpenExcel.Checked)
				{
					switch (p.CommandLineProperties.ParentApp)
					{
						case "SMPWIN":
							// SMPWIN suggests the folder of the data source, DORRODEX the folder
							// of the database file. The trailing backslash is kept.
							filename = p.CommandLineProperties.DataSource.Substring( 0, p.CommandLineProperties.DataSource.LastIndexOf( "\\" ) + 1 );
							break;
						case "DORRODEX":
							filename = p.CommandLineProperties.Database.Substring( 0, p.CommandLineProperties.Database.LastIndexOf( Path.DirectorySeparatorChar ) + 1 );
							break;
						default:
							// Any other parent application starts the dialog with no suggested
							// folder.
							filename = "";
							break;
					}
					// None means "not yet asked", and only a Yes to the cancel question ends the
					// loop without a file.
					DialogResult cancelExcelWizard = DialogResult.None;

					// The dialog repeats while no file was chosen and the user has not confirmed
					// cancelling.
					do
					{
						CommonDialog excelFile = new CommonDialog();
						// An empty result is treated as a cancelled dialog. The suggested name
						// joins the database name and the timestamp, for example
						// "EvriroRapportpay05032024140709.xls" in the pattern.
						filename = excelFile.SaveDialog( "xls", 1, filename, "EvriroRapport" + strDataBase + strDate + ".xls" );
						if (filename == "")
							cancelExcelWizard = MessageBox.Show( "Weet u zeker dat geen Excel overzicht wilt tonen?", "Excel-overzicht annuleren", MessageBoxButtons.YesNo );
						else
						{
							// The report is written before it is opened, so the opening command
							// below finds the finished file.
							p.Declaration.ReportToExcel( filename );
							// Mono on Linux does not hand a document to the desktop's xdg-open, so
							// it is called by name there.
							if (Environment.OSVersion.Platform == PlatformID.Unix)
								Process.Start( "xdg-open", "\"" + filename + "\"" );
							else
								Process.Start( filename );
						}
					} while (filename == "" && cancelExcelWizard != DialogResult.Yes);
				}

				// Next
				p.StepNext_ByCode = true;
				// Reached after saving, after a confirmed cancel, or when the option was off.
				return true;
			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:OpenExcelReport" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Derives the declaration type from the number of periods in the year, and then computes
		/// the first, last and next period to deliver. Declaration_Init must have set
		/// Properties.Declaration before this runs.
		/// </summary>
		public bool Periode_Init( Properties p )
		{
			// Exactly 12 periods means monthly, and any other count means four-week.
			try
			{
				// Wat is het inzendingstype
				//-------------------------------------------------------------------
				p.DeclarationType = p.Declaration.MaxPeriod( p.Dal, p.CommandLineProperties.Year ) == 12 ? Enums.DeclarationTypes.Month : Enums.DeclarationTypes.FourWeeks;

				// Bepaal de periodes waarvoor gegevens ingezonden moeten worden
				//-------------------------------------------------------------------
				p.Period_First = p.Declaration.FirstPeriod( p.DalCor, p.CommandLineProperties.Year );
				// First and last come from the history database, while the type comes from the
				// source database.
				p.Period_Last = p.Declaration.LastPeriod( p.DalCor, p.CommandLineProperties.Year );
				switch (p.DeclarationType)
				{
					case Enums.DeclarationTypes.FourWeeks:
						// The next four-week period is one after the last, until the cap from
						// CommandLineProperties_Init is reached. With cap 13, last 5 gives 6 and
						// last 13 gives 0.
						p.Period_New = p.Period_Last < Global.Variables.MaxMogelijkePeriode4Weken ? p.Period_Last + 1 : 0;
						break;
					case Enums.DeclarationTypes.Month:
						// Months stop at 12, so last 12 gives 0, meaning no next period.
						p.Period_New = p.Period_Last < 12 ? p.Period_Last + 1 : 0;
						break;
				}

				return true;
			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Periode_Init" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Fills the person-selection list with the two options, all employees and a selection,
		/// selects the first, and notifies wizard and form in the same order as Declaration_Choice.
		/// </summary>
		public bool PersonSelection_Choice( EvriroSchoonmaak evriroSchoonmaak, Wizard wiz, Properties p )
		{
			try
			{
				// Personeelskarakteristieken opzetten
				//-------------------------------------------------------------------
				evriroSchoonmaak.PersionSelectionChoice.Items.Clear();
				// The keys ALL and SEL are the values the selection handlers see. The display
				// texts are separate.
				evriroSchoonmaak.PersionSelectionChoice.Items.Add( new Structs.ChoiceType( "ALL", "Alle medewerkers", "", "" ) );
				evriroSchoonmaak.PersionSelectionChoice.Items.Add( new Structs.ChoiceType( "SEL", "Selectie van medewerkers", "", "" ) );
				evriroSchoonmaak.PersionSelectionChoice.SelectedIndex = 0;
				// Because index 0 is preselected, "all employees" is the default unless the user
				// changes it.
				wiz.PersonSelectionChoiceSelectionChanged();
				evriroSchoonmaak.PersonSelectionChoice_SelectedIndexChanged( true );

				return true;
			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:PersonSelection_Choice" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Loads the persons for the year into the declaration dataset and shows them in a grid
		/// with a leading checkbox column. Every row with a payroll number starts as ticked.
		/// </summary>
		public bool PersonSelection_Init( EvriroSchoonmaak evriroSchoonmaak, Properties p )
		{
			try
			{
				// De personeelsgegevens inlezen
				//-------------------------------------------------------------------
				Log.Queries = new List<string>();
				// The loaded rows land in the dataset table "Persoon" that is bound below.
				p.Declaration.Data.Persoon( p.Dal, p.CommandLineProperties.Year );

				// Een lege kolom toevoegen voor selectie van de v 'verander veld'
				//-------------------------------------------------------------------
				evriroSchoonmaak.Grid_Person.AllowUserToAddRows = false;
				// Rows cannot be added, deleted or reordered by the user, so the grid rows match
				// the loaded persons one to one.
				evriroSchoonmaak.Grid_Person.AllowUserToDeleteRows = false;
				evriroSchoonmaak.Grid_Person.AllowUserToOrderColumns = false;
				DataGridViewCheckBoxColumn dataGridCheckBoxColumn = new DataGridViewCheckBoxColumn();
				dataGridCheckBoxColumn.HeaderText = "Verwerken";
				dataGridCheckBoxColumn.Name = "Verwerken";
				dataGridCheckBoxColumn.CellTemplate = new DataGridViewCheckBoxCell();

				// The checkbox column is inserted at position 0 before the data is bound, so the
				// data columns follow it.
				evriroSchoonmaak.Grid_Person.Columns.Insert( 0, dataGridCheckBoxColumn );

				// De overgezette data rendabel maken binnen grid
				//-------------------------------------------------------------------
				// de default regel niet selecteren onbekende geboortedatum
				evriroSchoonmaak.Grid_Person_SelectionChanged( false );
				// The grid is bound through a BindingSource kept in Properties, between a false
				// and a true call to the form's selection handler.
				p.BindingSourcePerson = new BindingSource();
				p.BindingSourcePerson.DataSource = p.Declaration.Data.DeclarationData.Tables["Persoon"];
				evriroSchoonmaak.Grid_Person.DataSource = p.BindingSourcePerson;

				// Overzicht netjes opmaken
				//-------------------------------------------------------------------
				evriroSchoonmaak.Grid_Person.Columns[2].Visible = false;
				// With the checkbox column at index 0, these indexes point past it into the bound
				// columns. Adding or removing a data column shifts which column is hidden and
				// renamed.
				evriroSchoonmaak.Grid_Person.Columns[3].HeaderText = "LoonNr";
				// The true call comes after binding and column formatting.
				evriroSchoonmaak.Grid_Person_SelectionChanged( true );

				// Kolommen markeren voor selectie
				//-------------------------------------------------------------------
				foreach (DataGridViewRow row in evriroSchoonmaak.Grid_Person.Rows)
				{
					// Cell lookup by name relies on a bound column named "LoonNr". Rows without a
					// payroll number stay unticked.
					if (row.Cells["LoonNr"].Value != null)
						row.Cells["Verwerken"].Value = true;
				}

				return true;

			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:PersonSelection_Init" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Turns the ticked and unticked grid rows into the selected and unselected payroll-number
		/// lists. It warns about each excluded person, then discards the loaded dataset before the
		/// real data is read.
		/// </summary>
		public bool PersonSelection_Update( EvriroSchoonmaak evriroSchoonmaak, Wizard wiz, Properties p )
		{
			try
			{

				// Log en bereken welke personen geselecteerd zijn
				//-------------------------------------------------------------------
				Log.Person_NotSelected = new List<string>();
				// Both lists are replaced on each call, so a second pass never keeps selections
				// from the first.
				Log.Person_Selected = new List<string>();
				foreach (DataGridViewRow row in evriroSchoonmaak.Grid_Person.Rows)
				{
					// An untouched checkbox cell holds null, which Convert.ToBoolean turns into
					// false, so such a row counts as not selected.
					if (!Convert.ToBoolean( row.Cells["Verwerken"].Value ))
					{
						Log.Person_NotSelected.Add( row.Cells["LoonNr"].Value.ToString() );
						// The warning is appended to the existing Log.Messages without clearing it
						// first. It names the person by BSN and payroll number and says earlier
						// deliveries for that person will be withdrawn.
						Log.Messages.Add( "De persoon (BSN:" + row.Cells["BSN"].Value.ToString() + " LoonNr:" + row.Cells["LoonNr"].Value.ToString() + ") wordt niet aangegeven. \r\nEventueel al aangeleverde periodes voor deze persoon worden ingetrokken. \r\n" );
					}
					else
						Log.Person_Selected.Add( row.Cells["LoonNr"].Value.ToString() );
				}

				// Onnodige data weghalen en doorgaan
				//-------------------------------------------------------------------
				p.Declaration.Data.DeclarationData = new System.Data.DataSet();
				// Just before this, the person dataset is replaced with an empty one, because
				// RetrieveData and Declaration_Fill load their own tables into it.
				p.StepNext_ByCode = true;

				// Moeten boodschappen eerst getoond worden
				//-------------------------------------------------------------------
				if (Log.Person_Selected.Count == 0)
				{
					// With nobody selected, the user is told, the wizard is sent back to person
					// selection, and false is returned. ResumeIsBlocked is not set, so the user
					// can simply pick again.
					evriroSchoonmaak.ShowMessageBox( "Er moet minimaal 1 medewerker geselecteerd zijn." );
					wiz.Step_Next_Change( "PersonSelection" );
					return false;
				}


				// Moeten boodschappen nog getoond worden
				//-------------------------------------------------------------------
				if (Log.Person_NotSelected.Count > 0)
				{
					// Excluded persons always produced warnings above, so this redirect to
					// Messages, with an unlockable block, happens whenever at least one person was
					// left out.
					if (Log.Messages.Count > 0)
					{
						wiz.Step_Next_Change( "Messages" );
						Log.ResumeIsBlocked = true;
						Log.ResumeBlockCanBeUnLocked = true;
					}
					p.StepNext_ByCode = true;
				}

				return true;
			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:PersonSelection_Update" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Reads the schema name, folder and target namespace from the application settings.
		/// </summary>
		public bool Properties_Init( Properties p )
		{
			try
			{
				// XSD vaststellen
				//-------------------------------------------------------------------
				p.XSD_Name = Config.AppSettings( "XSD_Name" );
				// The folder is read here, but the schema check in Declaration_ValidateXML passes
				// the executable's directory instead.
				p.XSD_Path = Config.AppSettings( "XSD_Path" );
				// The namespace is used by Declaration_ToXML.
				p.XSD_TargetNameSpace = Config.AppSettings( "XSD_TargetNameSpace" );
				// A trailing backslash lets callers append a file name directly. A missing setting
				// makes EndsWith throw, and the catch blocks the wizard.
				if (!p.XSD_Path.EndsWith( "\\" ))
					p.XSD_Path += "\\";

				return true;
			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Properties_Init" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Lists every stored message of the year with its period, its supplementary marker and a
		/// readable status.
		/// </summary>
		public bool Report_Init( EvriroSchoonmaak evriroSchoonmaak, Properties p )
		{
			try
			{
				// Only the year filters the rows, so every period and every delivery of that year
				// appears.
				DataTable dt = p.DalCor.Execute_Table( " SELECT BerichtId, Periode, Bericht, Status FROM EvriroXML_Bericht " +
					" WHERE Jaar = " + p.CommandLineProperties.Year.ToString());
				foreach(DataRow row in dt.Rows)
				{
					// S reads as stored, G as approved, and any other status, including N, as
					// rejected.
					string status = row["Status"].ToString();
					status = status == "S" ? "Opgeslagen" : status == "G" ? "Goed gekeurd" : "Afgewezen";
					// Takes the text between the first "<Zendingsreferentie>" and the first
					// "</Zendingsreferentie>". For "<Zendingsreferentie>R12
					// Aanv.</Zendingsreferentie>" it gives "R12 Aanv.". A message without both
					// tags in that order makes Substring throw.
					string bericht = row["Bericht"].ToString().Substring(row["Bericht"].ToString().IndexOf("<Zendingsreferentie>") + "<Zendingsreferentie>".Length, (row["Bericht"].ToString().IndexOf("</Zendingsreferentie>") - row["Bericht"].ToString().IndexOf("<Zendingsreferentie>") - "<Zendingsreferentie>".Length));
					// "Aanv." anywhere in the reference marks a supplementary delivery, and
					// otherwise two tabs keep the status column aligned.
					string aanvullend = bericht.IndexOf( "Aanv." ) > -1 ? "aanvullend" : "\t\t";

					// Report_Preview filters on each selected item's ChoiceKey as a BerichtId, so
					// this item must carry the BerichtId there.
					evriroSchoonmaak.ReportList.Items.Add( new Structs.ChoiceType(
						"Periode " + row["Periode"].ToString(),
						row["BerichtId"].ToString(),
						"Periode",
						row["Periode"].ToString(),
						aanvullend + " (" + status + ")"));
				}
				return true;
			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Report_Init" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// For each selected report entry, loads the stored message and its detail rows and opens a
		/// preview of them.
		/// </summary>
		public bool Report_Preview( EvriroSchoonmaak evriroSchoonmaak, Properties p )
		{

			try
			{
				foreach(Structs.ChoiceType choice in evriroSchoonmaak.ReportList.SelectedItems)
				{
					// The id comes from the list item built in Report_Init.
					DataTable berichtTable = p.DalCor.Execute_Table( " SELECT * FROM EvriroXML_Bericht " +
						" WHERE BerichtId = " + choice.ChoiceKey );
					// The detail query reuses the id read back from the first header row. If no
					// header row exists, Rows[0] throws and the catch blocks the wizard.
					DataTable berichtDetailTable = p.DalCor.Execute_Table( " SELECT * FROM EvriroXML_BerichtDetail " +
						" WHERE BerichtId = " + berichtTable.Rows[0]["BerichtId"].ToString() );
					// Both tables get the names of their source tables before they are put into
					// one DataSet, because a DataSet refuses two tables with the same name. The
					// preview sees them under those names.
					berichtTable.TableName = "EvriroXML_Bericht";
					berichtDetailTable.TableName = "EvriroXML_BerichtDetail";
					DataSet data = new DataSet();
					data.Tables.Add( berichtTable );
					data.Tables.Add( berichtDetailTable );
					// Each selected entry opens its own preview with its own DataSet.
					Methods.ReportPreview( "EvriroSchoonmaak", data );

				}
				return true;
			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Report_Preview" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Reads every part of the declaration from the source database for the selected employees
		/// and the periods from Period_First to Period_New.
		/// </summary>
		public bool RetrieveData( Properties p )
		{
			try
			{
				// The query log is restarted so it holds only this retrieval. Right after, a
				// Period_First of -1 is replaced by Period_New, so a year with no history reads
				// only the new period.
				Log.Queries = new List<string>();

				// Moet de vulling herstelt worden?
				//-------------------------------------------------------------------
				p.Period_First = p.Period_First == -1 ? p.Period_New : p.Period_First;

				// De database gegevens ombouwen en netjes wegzetten
				//-------------------------------------------------------------------
				string LoonNr = Methods.InStateFromList( "LoonNr", Log.Person_Selected );
				// The payroll-number filter is built once from Log.Person_Selected, so
				// PersonSelection_Update must run first. It is passed to each loader that works
				// per employee. The employer and submitter loaders take only the year.
				p.Declaration.Data.Arbeidsverhouding( p.Dal, LoonNr, p.Period_First, p.Period_New );
				p.Declaration.Data.KenmerkenAV( p.Dal, LoonNr, p.Period_First, p.Period_New );
				p.Declaration.Data.LoonPeriode( p.Dal, p.CommandLineProperties.Year, p.Period_First, p.Period_New, LoonNr );
				p.Declaration.Data.Inzender( p.Dal, p.CommandLineProperties.Year );
				p.Declaration.Data.Persoon( p.Dal, LoonNr, p.CommandLineProperties.Year );
				p.Declaration.Data.Premie( p.Dal, p.CommandLineProperties.Year, p.Period_First, p.Period_New, LoonNr );
				p.Declaration.Data.Werkgever( p.Dal, p.CommandLineProperties.Year );

				// Next
				p.StepNext_ByCode = true;
				return true;
			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:RetrieveData" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Writes the process messages to a text file of the user's choice when the option is
		/// ticked, asking for confirmation before giving up.
		/// </summary>
		public bool SaveMessages( EvriroSchoonmaak evriroSchoonmaak, Properties p )
		{
			try
			{
				// Moet er opgeslagen worden
				// ---------------------------------------------------
				if (!evriroSchoonmaak.CheckSaveMessages.Checked)
					return true;

				// The unticked path returns above without raising the continue flag, unlike the
				// save path.
				string filename = "";

				// De gegevens opslaan
				// ---------------------------------------------------
				DialogResult cancelMessages = DialogResult.None;
				// The configured save folder is only the starting folder of the dialog.
				var Save_Path = Config.AppSettings( "Save_Path" );
				do
				{
					CommonDialog file = new CommonDialog();
					// The time in the suggested name uses dots instead of colons, because colons
					// are not allowed in Windows file names.
					filename = file.SaveDialog( "txt", 1, Save_Path, "Evriro Meldingen " + System.DateTime.Now.ToString( "dd-MM-yyyy HH.mm.ss" ) + ".txt" );
					if (filename == "")
						cancelMessages = MessageBox.Show( "Als u annuleerd dan worden de gegevens niet opgeslagen. \r\n\r\nWeet u zeker dat u wilt annuleren?", "Opslag annuleren", MessageBoxButtons.YesNo );
					else
					{
						FileInfo fi = new FileInfo( filename );
						// CreateText overwrites an existing file. The content is
						// Log.ProcessMessages, not Log.Messages, which is the list Wizard_End
						// checks to enable this option.
						using (StreamWriter sw = fi.CreateText())
							sw.Write( Log.LogToString( Log.ProcessMessages, "\r\n" ) );
						// The loop ends after one successful save, because the file name is no
						// longer empty.
						fi = null;
					}
				} while (filename == "" && cancelMessages != DialogResult.Yes);


				// Next
				// ---------------------------------------------------
				p.StepNext_ByCode = true;
				return true;
			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:SaveMessages" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Closes the wizard form. Wizard_Support calls it when the password is refused.
		/// </summary>
		public bool Unload( EvriroSchoonmaak evriroSchoonmaak )
		{
			evriroSchoonmaak.Close();
			return true;
		}

		/// <summary>
		/// Compares the history database schema with what this program expects, and upgrades the
		/// database when needed.
		/// </summary>
		public bool Update( Wizard wiz, EvriroSchoonmaak evriroSchoonmaak, Properties p )
		{
			bool retval = false;
			try
			{
				// Moet de vulling herstelt worden?
				//-------------------------------------------------------------------
				Log.Messages = new List<string>();
				// The check and any upgrade run against the history database only.
				UpdateManager um = new UpdateManager( p.DalCor );
				// Messages are restarted first, so only version problems found here trigger the
				// redirect below.
				switch (um.UpToDate())
				{
					case Melviria.EvriroXML.Enums.VersionState.ProgamHasToUpdate:
						Log.Messages.Add( "Database heeft een hogere versie dan de applicatie, wizard kan niet gedraaid worden." );
						// A database newer than the program cannot be handled, so false is
						// returned with a message.
						retval = false;
						break;
					case Melviria.EvriroXML.Enums.VersionState.UpdateRequired:
						// The upgrade's own result decides whether the step succeeded.
						retval = um.Update();
						break;
					case Melviria.EvriroXML.Enums.VersionState.NoUpdateRequired:
						retval = true;
						break;
				};
				// Any message here blocks without the option to unlock.
				if (Log.Messages.Count > 0)
				{
					wiz.Step_Next_Change( "Messages" );
					Log.ResumeIsBlocked = true;
					Log.ResumeBlockCanBeUnLocked = false;
				}

				p.StepNext_ByCode = true;
				return retval;
			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Update" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Shows the audit screen. All top-level panels except legend, logo, top logo, navigation
		/// and main are hidden, all legend labels are reset to black, and only the audit panel
		/// inside Panel_Main stays visible. The audit label is then highlighted and the buttons are
		/// set from the neighbouring step names. The other Wizard_* methods repeat this pattern for
		/// their own panel.
		/// </summary>
		public bool Wizard_Audit( EvriroSchoonmaak evriroSchoonmaak, Properties p, string StepName_Next, string StepName_Prev )
		{
			try
			{
				//-------------------------------------------------------------------
				// paneel ophalen met visible op true die gevuld is
				//-------------------------------------------------------------------
				foreach (Control c in evriroSchoonmaak.Controls)
				{
					// Only Panel controls directly on the form are inspected. Other top-level
					// controls keep their visibility.
					if (c is Panel == true)
					{
						Panel p1 = (Panel)c;
						switch (p1.Name)
						{
							// Resetting every legend label to black first means the single
							// highlight set below is the only coloured one.
							case "Panel_Legend":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Label == true)
									{
										Label l1 = (Label)c2;
										l1.ForeColor = System.Drawing.Color.Black;
									}
								}
								break;
							case "Panel_Logo":
							case "Panel_LogoTop":
							case "Panel_Navigation":
								p1.Visible = true;
								break;
							// Inner panels that are not the current step are hidden but still
							// docked Fill, so whichever one is shown next fills Panel_Main.
							case "Panel_Main":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Panel == true)
									{
										switch (c2.Name)
										{
											case "Panel_Audit":
												c2.Visible = true;
												c2.Dock = DockStyle.Fill;
												break;
											default:
												c2.Visible = false;
												c2.Dock = DockStyle.Fill;
												break;
										}
									}
								}
								break;
							// Any other top-level panel is hidden.
							default:
								p1.Visible = false;
								break;
						}
					}
				}

				// label blijven aanvinken
				// buttons resetten
				//-------------------------------------------------------------------
				evriroSchoonmaak.Label_Audit.ForeColor = System.Drawing.Color.Firebrick;
				// An empty neighbour name disables that button, which is how the first and last
				// steps lose Prev and Next.
				evriroSchoonmaak.Button_Prev.Enabled = (StepName_Prev != "");
				evriroSchoonmaak.Button_Next.Enabled = (StepName_Next != "");
				// Focus moves to Next so Enter continues the wizard.
				evriroSchoonmaak.Button_Next.Focus();
				// Refresh repaints right away, so the new panel shows even if the next step runs
				// long without returning to the message loop.
				evriroSchoonmaak.Refresh();

				return true;

			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Wizard_Audit" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Shows the choice panel with the choice legend label highlighted. The list itself is
		/// filled by Declaration_Choice.
		/// </summary>
		public bool Wizard_Choice( EvriroSchoonmaak evriroSchoonmaak, Properties p, string StepName_Next, string StepName_Prev )
		{
			try
			{
				//-------------------------------------------------------------------
				// paneel ophalen met visible op true die gevuld is
				//-------------------------------------------------------------------
				foreach (Control c in evriroSchoonmaak.Controls)
				{
					if (c is Panel == true)
					{
						Panel p1 = (Panel)c;
						switch (p1.Name)
						{
							case "Panel_Legend":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Label == true)
									{
										Label l1 = (Label)c2;
										l1.ForeColor = System.Drawing.Color.Black;
									}
								}
								break;
							case "Panel_Logo":
							case "Panel_LogoTop":
							case "Panel_Navigation":
								p1.Visible = true;
								break;
							case "Panel_Main":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Panel == true)
									{
										switch (c2.Name)
										{
											case "Panel_Choice":
												c2.Visible = true;
												c2.Dock = DockStyle.Fill;
												break;
											default:
												c2.Visible = false;
												c2.Dock = DockStyle.Fill;
												break;
										}
									}
								}
								break;
							default:
								p1.Visible = false;
								break;
						}
					}
				}

				// label blijven aanvinken
				//-------------------------------------------------------------------
				evriroSchoonmaak.Label_Choice.ForeColor = System.Drawing.Color.Firebrick;

				// buttons resetten
				//-------------------------------------------------------------------
				evriroSchoonmaak.Button_Prev.Enabled = (StepName_Prev != "");
				evriroSchoonmaak.Button_Next.Enabled = (StepName_Next != "");
				evriroSchoonmaak.Button_Next.Focus();
				evriroSchoonmaak.Refresh();
				return true;

			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Wizard_Choice" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Shows the end panel and enables the save-messages option only when there are process
		/// messages to save.
		/// </summary>
		public bool Wizard_End( EvriroSchoonmaak evriroSchoonmaak, Properties p, string StepName_Next, string StepName_Prev )
		{
			try
			{
				//-------------------------------------------------------------------
				// paneel ophalen met visible op true die gevuld is
				//-------------------------------------------------------------------
				foreach (Control c in evriroSchoonmaak.Controls)
				{
					if (c is Panel == true)
					{
						Panel p1 = (Panel)c;
						switch (p1.Name)
						{
							case "Panel_Legend":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Label == true)
									{
										Label l1 = (Label)c2;
										l1.ForeColor = System.Drawing.Color.Black;
									}
								}
								break;
							case "Panel_Logo":
							case "Panel_LogoTop":
							case "Panel_Navigation":
								p1.Visible = true;
								break;
							case "Panel_Main":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Panel == true)
									{
										switch (c2.Name)
										{
											case "Panel_End":
												c2.Visible = true;
												c2.Dock = DockStyle.Fill;
												break;
											default:
												c2.Visible = false;
												c2.Dock = DockStyle.Fill;
												break;
										}
									}
								}
								break;
							default:
								p1.Visible = false;
								break;
						}
					}
				}

				//-------------------------------------------------------------------
				// Moet de check 'opslaan EvriroXML bestand' aangevakt worden
				//-------------------------------------------------------------------
				if (Log.ProcessMessages != null && Log.ProcessMessages.Count > 0)
				{
					// ProcessMessages is checked for null first, since it may never have been
					// created in this run.
					evriroSchoonmaak.CheckSaveMessages.Enabled = true;
				}
				else
				{
					evriroSchoonmaak.CheckSaveMessages.Enabled = false;
				}

				// label blijven aanvinken
				//-------------------------------------------------------------------
				evriroSchoonmaak.Label_End.ForeColor = System.Drawing.Color.Firebrick;

				// buttons resetten
				//-------------------------------------------------------------------
				evriroSchoonmaak.Button_Prev.Enabled = (StepName_Prev != "");
				evriroSchoonmaak.Button_Next.Enabled = (StepName_Next != "");
				evriroSchoonmaak.Button_Next.Focus();
				evriroSchoonmaak.Refresh();

				return true;
			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Wizard_End" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}


		/// <summary>
		/// Shows the exceptions panel. Unlike most steps, it leaves the legend label colours as
		/// they were, so the step that failed stays highlighted, and it does not move focus.
		/// </summary>
		public bool Wizard_Exceptions( EvriroSchoonmaak evriroSchoonmaak, Properties p, string StepName_Next, string StepName_Prev )
		{
			try
			{
				//-------------------------------------------------------------------
				// paneel ophalen met visible op true die gevuld is
				//-------------------------------------------------------------------
				foreach (Control c in evriroSchoonmaak.Controls)
				{
					if (c is Panel == true)
					{
						Panel p1 = (Panel)c;
						switch (p1.Name)
						{
							case "Panel_Legend":
							case "Panel_Logo":
							case "Panel_LogoTop":
							case "Panel_Navigation":
								p1.Visible = true;
								break;
							case "Panel_Main":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Panel == true)
									{
										switch (c2.Name)
										{
											case "Panel_Exception":
												c2.Visible = true;
												c2.Dock = DockStyle.Fill;
												break;
											default:
												c2.Visible = false;
												c2.Dock = DockStyle.Fill;
												break;
										}
									}
								}
								break;
							default:
								p1.Visible = false;
								break;
						}
					}
				}

				// buttons resetten
				//-------------------------------------------------------------------
				evriroSchoonmaak.Button_Prev.Enabled = (StepName_Prev != "");
				evriroSchoonmaak.Button_Next.Enabled = (StepName_Next != "");
				evriroSchoonmaak.Refresh();

				return true;
			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Wizard_Exception" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Shows the shared panel used while a declaration is filled, deleted or has no follow-up
		/// action, with texts matching the selected choice.
		/// </summary>
		public bool Wizard_Fill_Delete_NoOption( EvriroSchoonmaak evriroSchoonmaak, Properties p, string StepName_Next, string StepName_Prev )
		{
			try
			{
				//-------------------------------------------------------------------
				// paneel ophalen met visible op true die gevuld is
				//-------------------------------------------------------------------
				foreach (Control c in evriroSchoonmaak.Controls)
				{
					if (c is Panel == true)
					{
						Panel p1 = (Panel)c;
						switch (p1.Name)
						{
							case "Panel_Legend":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Label == true)
									{
										Label l1 = (Label)c2;
										l1.ForeColor = System.Drawing.Color.Black;
									}
								}
								break;
							case "Panel_Logo":
							case "Panel_LogoTop":
							case "Panel_Navigation":
								p1.Visible = true;
								break;
							case "Panel_Main":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Panel == true)
									{
										switch (c2.Name)
										{
											case "Panel_Fill_Delete_NoOption":
												c2.Visible = true;
												c2.Dock = DockStyle.Fill;
												// The texts follow the current selection of the
												// declaration choice list, which Declaration_Choice
												// preselects.
												Structs.ChoiceType ch = (Structs.ChoiceType)evriroSchoonmaak.DeclarationChoice.SelectedItem;
												// NoOption and any other key leave both labels with
												// their previous text.
												switch (ch.ChoiceName)
												{
													case "Delete":
														evriroSchoonmaak.Label_Fill_Delete_NoOptionText.Text = "Evriro aangifte verwijderen,";
														evriroSchoonmaak.Label_Fill_Delete_NoOptionText1.Text = "De wizard is bezig met het verwijderen van de betreffende aangifte \r\n \r\nMoment A.U.B.";
														break;
													case "Fill":
														evriroSchoonmaak.Label_Fill_Delete_NoOptionText.Text = "Evriro aangifte opbouwen,";
														evriroSchoonmaak.Label_Fill_Delete_NoOptionText1.Text = "De wizard is bezig met het opbouwen van de Evriro aangifte \r\n \r\nMoment A.U.B.";
														break;
													case "FillSupplementary":
														evriroSchoonmaak.Label_Fill_Delete_NoOptionText.Text = "Evriro aangifte opbouwen,";
														evriroSchoonmaak.Label_Fill_Delete_NoOptionText1.Text = "De wizard is bezig met het opbouwen van de aanvullende Evriro aangifte \r\n \r\nMoment A.U.B.";
														break;
												}
												break;
											default:
												c2.Visible = false;
												c2.Dock = DockStyle.Fill;
												break;
										}
									}
								}
								break;
							default:
								p1.Visible = false;
								break;
						}
					}
				}

				// label blijven aanvinken
				//-------------------------------------------------------------------
				evriroSchoonmaak.Label_Fill_Delete_NoOption.ForeColor = System.Drawing.Color.Firebrick;

				// buttons resetten
				//-------------------------------------------------------------------
				evriroSchoonmaak.Button_Prev.Enabled = (StepName_Prev != "");
				evriroSchoonmaak.Button_Next.Enabled = (StepName_Next != "");
				evriroSchoonmaak.Button_Next.Focus();
				evriroSchoonmaak.Refresh();

				return true;

			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Wizard_Fill_Delete_NoOption" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Prepares the form for the welcome step. It puts the database file name in the title,
		/// lays out the controls shared by later steps at fixed positions, and then restores their
		/// anchoring.
		/// </summary>
		public bool Wizard_Init( EvriroSchoonmaak evriroSchoonmaak, Properties p, string StepName_Next, string StepName_Prev )
		{
			try
			{
				// The title gets the same folder-less, extension-less file name as
				// OpenExcelReport, with the same rule that the last dot must follow the last
				// separator.
				if (p.CommandLineProperties.Database != null)
					evriroSchoonmaak.Text += p.CommandLineProperties.Database.Substring( p.CommandLineProperties.Database.LastIndexOf( Path.DirectorySeparatorChar ) + 1, p.CommandLineProperties.Database.LastIndexOf( '.' ) - p.CommandLineProperties.Database.LastIndexOf( Path.DirectorySeparatorChar ) - 1 );
				// Anchors are cleared before the fixed bounds are applied and set again
				// afterwards. The controls take their fixed bounds first and only then start
				// following the form when it resizes.
				evriroSchoonmaak.Grid_Person.Anchor = System.Windows.Forms.AnchorStyles.None;
				evriroSchoonmaak.Text_Exceptions.Anchor = System.Windows.Forms.AnchorStyles.None;
				evriroSchoonmaak.Text_Messages.Anchor = System.Windows.Forms.AnchorStyles.None;
				evriroSchoonmaak.Panel_Messages_Approval.Anchor = System.Windows.Forms.AnchorStyles.None;
				evriroSchoonmaak.DeclarationChoice.Anchor = System.Windows.Forms.AnchorStyles.None;
				evriroSchoonmaak.Label_DragAndDropText.Anchor = System.Windows.Forms.AnchorStyles.None;
				evriroSchoonmaak.Label_DragAndDrop.Anchor = System.Windows.Forms.AnchorStyles.None;
				evriroSchoonmaak.Label_ImportText.Anchor = System.Windows.Forms.AnchorStyles.None;
				evriroSchoonmaak.Label_Import.Anchor = System.Windows.Forms.AnchorStyles.None;
				evriroSchoonmaak.Button_ImportBrowse.Anchor = System.Windows.Forms.AnchorStyles.None;
				evriroSchoonmaak.Button_Import.Anchor = System.Windows.Forms.AnchorStyles.None;
				evriroSchoonmaak.PersionSelectionChoice.Anchor = System.Windows.Forms.AnchorStyles.None;


				//-------------------------------------------------------------------
				// paneel ophalen met visible op true die gevuld is
				// goede paneel grootte zetten bij welkom
				//-------------------------------------------------------------------
				foreach (Control c in evriroSchoonmaak.Controls)
				{
					if (c is Panel == true)
					{
						Panel p1 = (Panel)c;
						switch (p1.Name)
						{
							case "Panel_Legend":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Label == true)
									{
										Label l1 = (Label)c2;
										l1.ForeColor = System.Drawing.Color.Black;
									}
								}
								break;
							case "Panel_Logo":
							case "Panel_LogoTop":
							case "Panel_Navigation":
								p1.Visible = true;
								break;
							case "Panel_Main":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Panel == true)
									{
										switch (c2.Name)
										{
											case "Panel_Welkom":
												c2.Visible = true;
												c2.Dock = DockStyle.Fill;
												break;
											default:
												c2.Visible = false;
												c2.Dock = DockStyle.Fill;
												break;
										}
										// Every inner panel of Panel_Main gets the same base size,
										// including the hidden ones.
										c2.Width = 668;
										c2.Height = 448;
									}

								}
								break;
							default:
								p1.Visible = false;
								// Only in this step are unknown top-level panels also docked Fill
								// as they are hidden.
								p1.Dock = DockStyle.Fill;
								break;
						}
					}
				}

				//-------------------------------------------------------------------
				// Kleed de onderdelen in
				//-------------------------------------------------------------------
				evriroSchoonmaak.Grid_Person.Left = 36;
				// The fixed layout assumes the 668 by 448 inner panel: a 36-pixel left margin and
				// 600-pixel widths leave 32 pixels on the right.
				evriroSchoonmaak.Grid_Person.Top = 140;
				evriroSchoonmaak.Grid_Person.Width = 600;
				evriroSchoonmaak.Grid_Person.Height = 280;
				evriroSchoonmaak.Text_Exceptions.Left = 36;
				evriroSchoonmaak.Text_Exceptions.Top = 36;
				evriroSchoonmaak.Text_Exceptions.Width = 600;
				evriroSchoonmaak.Text_Exceptions.Height = 370;
				evriroSchoonmaak.Text_Messages.Left = 36;
				evriroSchoonmaak.Text_Messages.Top = 36;
				evriroSchoonmaak.Text_Messages.Width = 600;
				// The 250-pixel height ends 36 + 250 = 286, just above the approval panel at 290.
				// Wizard_Messages keeps that gap by recomputing the height as 290 - 40 = 250.
				evriroSchoonmaak.Text_Messages.Height = 250;
				evriroSchoonmaak.Panel_Messages_Approval.Left = 36;
				evriroSchoonmaak.Panel_Messages_Approval.Top = 290;
				evriroSchoonmaak.Panel_Messages_Approval.Width = 600;
				evriroSchoonmaak.Panel_Messages_Approval.Height = 130;
				evriroSchoonmaak.DeclarationChoice.Left = 36;
				evriroSchoonmaak.DeclarationChoice.Top = 144;
				evriroSchoonmaak.DeclarationChoice.Width = 600;
				evriroSchoonmaak.DeclarationChoice.Height = 24;
				evriroSchoonmaak.Label_DragAndDropText.Left = 36;
				evriroSchoonmaak.Label_DragAndDropText.Top = 175;
				evriroSchoonmaak.Label_DragAndDropText.Width = 600;
				evriroSchoonmaak.Label_DragAndDropText.Height = 21;
				evriroSchoonmaak.Label_DragAndDrop.Left = 36;
				evriroSchoonmaak.Label_DragAndDrop.Top = 196;
				evriroSchoonmaak.Label_DragAndDrop.Width = 600;
				evriroSchoonmaak.Label_DragAndDrop.Height = 68;
				evriroSchoonmaak.Label_ImportText.Left = 36;
				evriroSchoonmaak.Label_ImportText.Top = 290;
				evriroSchoonmaak.Label_ImportText.Width = 600;
				evriroSchoonmaak.Label_ImportText.Height = 21;
				evriroSchoonmaak.Label_Import.Left = 36;
				evriroSchoonmaak.Label_Import.Top = 310;
				evriroSchoonmaak.Label_Import.Width = 565;
				evriroSchoonmaak.Label_Import.Height = 24;
				evriroSchoonmaak.Button_ImportBrowse.Left = 605;
				evriroSchoonmaak.Button_ImportBrowse.Top = 310;
				evriroSchoonmaak.Button_ImportBrowse.Width = 31;
				evriroSchoonmaak.Button_ImportBrowse.Height = 24;
				evriroSchoonmaak.Button_Import.Left = 536;
				evriroSchoonmaak.Button_Import.Top = 341;
				evriroSchoonmaak.Button_Import.Width = 100;
				evriroSchoonmaak.Button_Import.Height = 24;
				evriroSchoonmaak.PersionSelectionChoice.Left = 36;
				evriroSchoonmaak.PersionSelectionChoice.Top = 144;
				evriroSchoonmaak.PersionSelectionChoice.Width = 600;
				evriroSchoonmaak.PersionSelectionChoice.Height = 24;


				// bepaal first focusable
				//-------------------------------------------------------------------
				evriroSchoonmaak.Label_Welkom.ForeColor = System.Drawing.Color.Firebrick;
				// The welcome legend label is highlighted here because this step does not run the
				// legend-reset loop on a later step.
				evriroSchoonmaak.Button_Next.Focus();

				// bepaal anchor voor controls
				//-------------------------------------------------------------------
				evriroSchoonmaak.Grid_Person.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
				// Grids and text areas stretch in both directions, the approval panel stays at the
				// bottom, and the import buttons stick to the right edge.
				evriroSchoonmaak.Text_Exceptions.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
				evriroSchoonmaak.Text_Messages.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
				evriroSchoonmaak.Panel_Messages_Approval.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
				evriroSchoonmaak.DeclarationChoice.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
				evriroSchoonmaak.Label_DragAndDropText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
				evriroSchoonmaak.Label_DragAndDrop.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
				evriroSchoonmaak.Label_ImportText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
				evriroSchoonmaak.Label_Import.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
				evriroSchoonmaak.Button_ImportBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
				evriroSchoonmaak.Button_Import.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
				evriroSchoonmaak.PersionSelectionChoice.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

				// buttons resetten
				//-------------------------------------------------------------------
				evriroSchoonmaak.Button_Prev.Enabled = (StepName_Prev != "");
				// As in the other steps, an empty neighbour name disables the button.
				evriroSchoonmaak.Button_Next.Enabled = (StepName_Next != "");
				evriroSchoonmaak.Refresh();
				return true;
			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Wizard_Init" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Shows the messages panel and adapts it to the block state: a save button when the block
		/// is final, an approval panel when it can be lifted, and the approval wording for unlock
		/// by code or by typing a word.
		/// </summary>
		public bool Wizard_Messages( EvriroSchoonmaak evriroSchoonmaak, Properties p, string StepName_Next, string StepName_Prev )
		{
			try
			{
				//-------------------------------------------------------------------
				// paneel ophalen met visible op true die gevuld is
				// de visualisatie van de panels die de gegevens presenteren
				//-------------------------------------------------------------------
				foreach (Control c in evriroSchoonmaak.Controls)
				{
					if (c is Panel == true)
					{
						Panel p1 = (Panel)c;
						switch (p1.Name)
						{
							case "Panel_Legend":
							case "Panel_Logo":
							case "Panel_LogoTop":
							case "Panel_Navigation":
								p1.Visible = true;
								break;
							case "Panel_Main":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Panel == true)
									{
										switch (c2.Name)
										{
											case "Panel_Messages":
												c2.Visible = true;
												c2.Dock = DockStyle.Fill;
												foreach (Control c3 in c2.Controls)
												{
													if (c3 is Panel == true || c3 is RichTextBox == true || c3 is Button == true)
													{
														switch (c3.Name)
														{
															case "Button_SaveMessages":
																// The save button appears only when the wizard is
																// blocked and the block cannot be lifted.
																c3.Visible = Log.ResumeIsBlocked && !Log.ResumeBlockCanBeUnLocked;
																break;
															case "Panel_Messages_Approval":
																// The approval panel appears whenever the block can
																// be lifted, whatever ResumeIsBlocked says.
																c3.Visible = Log.ResumeBlockCanBeUnLocked;
																foreach (Control c4 in c3.Controls)
																{
																	if (c4 is Label == true)
																	{
																		switch (c4.Name)
																		{
																			// The two Replace calls switch the label between the
																			// typed-word wording and the unlock-code wording.
																			// The reverse replacement matches only if Period_New
																			// is the same as when the code wording was inserted.
																			case "Label_Approval":
																				// Verander de tekst als we naar mogelijkheid 1 -> 2 
																				if (Log.ResumeUnLockedByCode)
																					c4.Text = c4.Text.Replace( @"het woord 'akkoord'", @"de 'unlock code' voor periode " + p.Period_New.ToString() );
																				// Verander de tekst als we naar mogelijkheid 2 -> 1
																				else
																					c4.Text = c4.Text.Replace( @"de 'unlock code' voor periode " + p.Period_New.ToString(), @"het woord 'akkoord'" );
																				break;
																		}
																	}
																}
																break;
															case "Text_Messages":
																// The message box ends 40 pixels above the approval
																// panel. With the panel at 290, that gives 250.
																c3.Height = evriroSchoonmaak.Panel_Messages_Approval.Top - 40;
																break;
														}
													}
												}
												break;
											default:
												c2.Visible = false;
												c2.Dock = DockStyle.Fill;
												break;
										}
									}
								}
								break;
							default:
								p1.Visible = false;
								break;
						}
					}
				}

				// buttons resetten
				//-------------------------------------------------------------------
				evriroSchoonmaak.Button_Prev.Enabled = (StepName_Prev != "");
				evriroSchoonmaak.Button_Next.Enabled = (StepName_Next != "");
				evriroSchoonmaak.Refresh();
				return true;

			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Wizard_Exception" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Shows the person grid panel. Like the selection-choice step, it highlights the choice
		/// legend label because person selection has no label of its own.
		/// </summary>
		public bool Wizard_PersonSelection( EvriroSchoonmaak evriroSchoonmaak, Properties p, string StepName_Next, string StepName_Prev )
		{
			try
			{
				//-------------------------------------------------------------------
				// paneel ophalen met visible op true die gevuld is
				// De panels die de keuzemogelijkheden voor de inzending bevatten
				//-------------------------------------------------------------------
				foreach (Control c in evriroSchoonmaak.Controls)
				{
					if (c is Panel == true)
					{
						Panel p1 = (Panel)c;
						switch (p1.Name)
						{
							case "Panel_Legend":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Label == true)
									{
										Label l1 = (Label)c2;
										l1.ForeColor = System.Drawing.Color.Black;
									}
								}
								break;
							case "Panel_Logo":
							case "Panel_LogoTop":
							case "Panel_Navigation":
								p1.Visible = true;
								break;
							case "Panel_Main":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Panel == true)
									{
										switch (c2.Name)
										{
											case "Panel_PersonSelection":
												c2.Visible = true;
												c2.Dock = DockStyle.Fill;
												break;
											default:
												c2.Visible = false;
												c2.Dock = DockStyle.Fill;
												break;
										}
									}
								}
								break;
							default:
								p1.Visible = false;
								break;
						}
					}
				}

				// label blijven aanvinken
				//-------------------------------------------------------------------
				evriroSchoonmaak.Label_Choice.ForeColor = System.Drawing.Color.Firebrick;

				// buttons resetten
				//-------------------------------------------------------------------
				evriroSchoonmaak.Button_Prev.Enabled = (StepName_Prev != "");
				evriroSchoonmaak.Button_Next.Enabled = (StepName_Next != "");
				evriroSchoonmaak.Button_Next.Focus();
				evriroSchoonmaak.Refresh();
				return true;

			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Wizard_PersonSelection" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Shows the panel with the all-or-selection list, under the choice legend label.
		/// </summary>
		public bool Wizard_PersonSelectionChoice( EvriroSchoonmaak evriroSchoonmaak, Properties p, string StepName_Next, string StepName_Prev )
		{
			try
			{
				//-------------------------------------------------------------------
				// paneel ophalen met visible op true die gevuld is
				// De panels die de keuzemogelijkheden voor de persoonselectie bevatten
				//-------------------------------------------------------------------
				foreach (Control c in evriroSchoonmaak.Controls)
				{
					if (c is Panel == true)
					{
						Panel p1 = (Panel)c;
						switch (p1.Name)
						{
							case "Panel_Legend":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Label == true)
									{
										Label l1 = (Label)c2;
										l1.ForeColor = System.Drawing.Color.Black;
									}
								}
								break;
							case "Panel_Logo":
							case "Panel_LogoTop":
							case "Panel_Navigation":
								p1.Visible = true;
								break;
							case "Panel_Main":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Panel == true)
									{
										switch (c2.Name)
										{
											case "Panel_PersonSelectionChoice":
												c2.Visible = true;
												c2.Dock = DockStyle.Fill;
												break;
											default:
												c2.Visible = false;
												c2.Dock = DockStyle.Fill;
												break;
										}
									}
								}
								break;
							default:
								p1.Visible = false;
								break;
						}
					}
				}

				// label blijven aanvinken
				//-------------------------------------------------------------------
				evriroSchoonmaak.Label_Choice.ForeColor = System.Drawing.Color.Firebrick;

				// buttons resetten
				//-------------------------------------------------------------------
				evriroSchoonmaak.Button_Prev.Enabled = (StepName_Prev != "");
				evriroSchoonmaak.Button_Next.Enabled = (StepName_Next != "");
				evriroSchoonmaak.Button_Next.Focus();
				evriroSchoonmaak.Refresh();
				return true;

			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Wizard_PersonSelectionChoice" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Shows the report list panel filled by Report_Init, under the report legend label.
		/// </summary>
		public bool Wizard_Report( EvriroSchoonmaak evriroSchoonmaak, Properties p, string StepName_Next, string StepName_Prev )
		{
			try
			{
				//-------------------------------------------------------------------
				// paneel ophalen met visible op true die gevuld is
				// De panels die de keuzemogelijkheden voor de inzending bevatten
				//-------------------------------------------------------------------
				foreach (Control c in evriroSchoonmaak.Controls)
				{
					if (c is Panel == true)
					{
						Panel p1 = (Panel)c;
						switch (p1.Name)
						{
							case "Panel_Legend":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Label == true)
									{
										Label l1 = (Label)c2;
										l1.ForeColor = System.Drawing.Color.Black;
									}
								}
								break;
							case "Panel_Logo":
							case "Panel_LogoTop":
							case "Panel_Navigation":
								p1.Visible = true;
								break;
							case "Panel_Main":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Panel == true)
									{
										switch (c2.Name)
										{
											case "Panel_Report":
												c2.Visible = true;
												c2.Dock = DockStyle.Fill;
												break;
											default:
												c2.Visible = false;
												c2.Dock = DockStyle.Fill;
												break;
										}
									}
								}
								break;
							default:
								p1.Visible = false;
								break;
						}
					}
				}

				// label blijven aanvinken
				//-------------------------------------------------------------------
				evriroSchoonmaak.Label_Report.ForeColor = System.Drawing.Color.Firebrick;

				// buttons resetten
				//-------------------------------------------------------------------
				evriroSchoonmaak.Button_Prev.Enabled = (StepName_Prev != "");
				evriroSchoonmaak.Button_Next.Enabled = (StepName_Next != "");
				evriroSchoonmaak.Button_Next.Focus();
				evriroSchoonmaak.Refresh();
				return true;

			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Wizard_Report" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Shows the report generator panel. It shares the report legend label with Wizard_Report.
		/// </summary>
		public bool Wizard_ReportGenerator( EvriroSchoonmaak evriroSchoonmaak, Properties p, string StepName_Next, string StepName_Prev )
		{
			try
			{
				//-------------------------------------------------------------------
				// paneel ophalen met visible op true die gevuld is
				// De panels die de keuzemogelijkheden voor de inzending bevatten
				//-------------------------------------------------------------------
				foreach (Control c in evriroSchoonmaak.Controls)
				{
					if (c is Panel == true)
					{
						Panel p1 = (Panel)c;
						switch (p1.Name)
						{
							case "Panel_Legend":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Label == true)
									{
										Label l1 = (Label)c2;
										l1.ForeColor = System.Drawing.Color.Black;
									}
								}
								break;
							case "Panel_Logo":
							case "Panel_LogoTop":
							case "Panel_Navigation":
								p1.Visible = true;
								break;
							case "Panel_Main":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Panel == true)
									{
										switch (c2.Name)
										{
											case "Panel_ReportGenerator":
												c2.Visible = true;
												c2.Dock = DockStyle.Fill;
												break;
											default:
												c2.Visible = false;
												c2.Dock = DockStyle.Fill;
												break;
										}
									}
								}
								break;
							default:
								p1.Visible = false;
								break;
						}
					}
				}

				// label blijven aanvinken
				//-------------------------------------------------------------------
				evriroSchoonmaak.Label_Report.ForeColor = System.Drawing.Color.Firebrick;

				// buttons resetten
				//-------------------------------------------------------------------
				evriroSchoonmaak.Button_Prev.Enabled = (StepName_Prev != "");
				evriroSchoonmaak.Button_Next.Enabled = (StepName_Next != "");
				evriroSchoonmaak.Button_Next.Focus();
				evriroSchoonmaak.Refresh();
				return true;

			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Wizard_ReportGenerator" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Shows the data retrieval panel. It is the only panel step that also raises the continue
		/// flag, so the wizard goes on to the retrieval itself without a click.
		/// </summary>
		public bool Wizard_RetrieveData( EvriroSchoonmaak evriroSchoonmaak, Properties p, string StepName_Next, string StepName_Prev )
		{
			try
			{
				//-------------------------------------------------------------------
				// paneel ophalen met visible op true die gevuld is
				// De panels die de keuzemogelijkheden voor de inzending bevatten
				//-------------------------------------------------------------------
				foreach (Control c in evriroSchoonmaak.Controls)
				{
					if (c is Panel == true)
					{
						Panel p1 = (Panel)c;
						switch (p1.Name)
						{
							case "Panel_Legend":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Label == true)
									{
										Label l1 = (Label)c2;
										l1.ForeColor = System.Drawing.Color.Black;
									}
								}
								break;
							case "Panel_Logo":
							case "Panel_LogoTop":
							case "Panel_Navigation":
								p1.Visible = true;
								break;
							case "Panel_Main":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Panel == true)
									{
										switch (c2.Name)
										{
											case "Panel_RetrieveData":
												c2.Visible = true;
												c2.Dock = DockStyle.Fill;
												break;
											default:
												c2.Visible = false;
												c2.Dock = DockStyle.Fill;
												break;
										}
									}
								}
								break;
							default:
								p1.Visible = false;
								break;
						}
					}
				}

				// label blijven aanvinken
				//-------------------------------------------------------------------
				evriroSchoonmaak.Label_RetrieveData.ForeColor = System.Drawing.Color.Firebrick;

				// buttons resetten
				//-------------------------------------------------------------------
				evriroSchoonmaak.Button_Prev.Enabled = (StepName_Prev != "");
				evriroSchoonmaak.Button_Next.Enabled = (StepName_Next != "");
				// Just after this, StepNext_ByCode is set before Refresh, so the flag is set by
				// the time the panel is painted.
				evriroSchoonmaak.Button_Next.Focus();

				// Bij een aanvraag vanuit COR ga verder
				// ---------------------------------------------------
				p.StepNext_ByCode = true;
				evriroSchoonmaak.Refresh();
				return true;

			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Wizard_RetrieveData" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Asks for the support password and closes the wizard if it is refused. Otherwise it shows
		/// the support panel, reusing the fill/delete legend label with the text " Support".
		/// </summary>
		public bool Wizard_Support( EvriroSchoonmaak evriroSchoonmaak, Properties p, string StepName_Next, string StepName_Prev )
		{
			try
			{
				InputBox input = new InputBox();
				DialogResult result = DialogResult.None;
				string containerValue = "";
				// The third argument asks the input box to mask the typed text, and the entered
				// value comes back through containerValue.
				result = InputBox.Show( "Evriro support opties", "Geef het wachtwoord om toegang te krijgen tot de opties", true, ref containerValue );
				// Cancelling and a wrong password are handled the same way.
				if (result != DialogResult.OK || containerValue != "<SUPPORT_PASSWORD>")
				{
					// The form is closed before false is returned, so the wizard does not go on to
					// any later step.
					Unload( evriroSchoonmaak );
					return false;
				}

				//-------------------------------------------------------------------
				// paneel ophalen met visible op true die gevuld is
				//-------------------------------------------------------------------
				foreach (Control c in evriroSchoonmaak.Controls)
				{
					if (c is Panel == true)
					{
						Panel p1 = (Panel)c;
						switch (p1.Name)
						{
							case "Panel_Legend":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Label == true)
									{
										Label l1 = (Label)c2;
										l1.ForeColor = System.Drawing.Color.Black;
									}
								}
								break;
							case "Panel_Logo":
							case "Panel_LogoTop":
							case "Panel_Navigation":
								p1.Visible = true;
								break;
							case "Panel_Main":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Panel == true)
									{
										switch (c2.Name)
										{
											case "Panel_Support":
												c2.Visible = true;
												c2.Dock = DockStyle.Fill;
												break;
											default:
												c2.Visible = false;
												c2.Dock = DockStyle.Fill;
												break;
										}
									}
								}
								break;
							default:
								p1.Visible = false;
								break;
						}
					}
				}

				// label blijven aanvinken
				// buttons resetten
				//-------------------------------------------------------------------
				evriroSchoonmaak.Label_Fill_Delete_NoOption.Text = " Support";
				// Just before this, the legend label text is replaced, so after a support session
				// that label no longer shows its fill/delete wording.
				evriroSchoonmaak.Label_Fill_Delete_NoOption.ForeColor = System.Drawing.Color.Firebrick;
				evriroSchoonmaak.Button_Prev.Enabled = (StepName_Prev != "");
				evriroSchoonmaak.Button_Next.Enabled = (StepName_Next != "");
				evriroSchoonmaak.Button_Next.Focus();
				evriroSchoonmaak.Refresh();

				return true;

			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Wizard_Support" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Shows the XML generation panel with its legend label highlighted.
		/// </summary>
		public bool Wizard_ToXML( EvriroSchoonmaak evriroSchoonmaak, Properties p, string StepName_Next, string StepName_Prev )
		{
			try
			{
				//-------------------------------------------------------------------
				// paneel ophalen met visible op true die gevuld is
				// De panels die de keuzemogelijkheden voor de inzending bevatten
				//-------------------------------------------------------------------
				foreach (Control c in evriroSchoonmaak.Controls)
				{
					if (c is Panel == true)
					{
						Panel p1 = (Panel)c;
						switch (p1.Name)
						{
							case "Panel_Legend":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Label == true)
									{
										Label l1 = (Label)c2;
										l1.ForeColor = System.Drawing.Color.Black;
									}
								}
								break;
							case "Panel_Logo":
							case "Panel_LogoTop":
							case "Panel_Navigation":
								p1.Visible = true;
								break;
							case "Panel_Main":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Panel == true)
									{
										switch (c2.Name)
										{
											case "Panel_ToXML":
												c2.Visible = true;
												c2.Dock = DockStyle.Fill;
												break;
											default:
												c2.Visible = false;
												c2.Dock = DockStyle.Fill;
												break;
										}
									}
								}
								break;
							default:
								p1.Visible = false;
								break;
						}
					}
				}

				// label blijven aanvinken
				//-------------------------------------------------------------------
				evriroSchoonmaak.Label_ToXML.ForeColor = System.Drawing.Color.Firebrick;

				// buttons resetten
				//-------------------------------------------------------------------
				evriroSchoonmaak.Button_Prev.Enabled = (StepName_Prev != "");
				evriroSchoonmaak.Button_Next.Enabled = (StepName_Next != "");
				evriroSchoonmaak.Button_Next.Focus();
				evriroSchoonmaak.Refresh();
				return true;

			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Wizard_ToXML" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Shows the database update panel with its legend label highlighted.
		/// </summary>
		public bool Wizard_Update( EvriroSchoonmaak evriroSchoonmaak, Properties p, string StepName_Next, string StepName_Prev )
		{
			try
			{
				//-------------------------------------------------------------------
				// paneel ophalen met visible op true die gevuld is
				// De panels die de keuzemogelijkheden voor de inzending bevatten
				//-------------------------------------------------------------------
				foreach (Control c in evriroSchoonmaak.Controls)
				{
					if (c is Panel == true)
					{
						Panel p1 = (Panel)c;
						switch (p1.Name)
						{
							case "Panel_Legend":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Label == true)
									{
										Label l1 = (Label)c2;
										l1.ForeColor = System.Drawing.Color.Black;
									}
								}
								break;
							case "Panel_Logo":
							case "Panel_LogoTop":
							case "Panel_Navigation":
								p1.Visible = true;
								break;
							case "Panel_Main":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Panel == true)
									{
										switch (c2.Name)
										{
											case "Panel_Update":
												c2.Visible = true;
												c2.Dock = DockStyle.Fill;
												break;
											default:
												c2.Visible = false;
												c2.Dock = DockStyle.Fill;
												break;
										}
									}
								}
								break;
							default:
								p1.Visible = false;
								break;
						}
					}
				}

				// label blijven aanvinken
				//-------------------------------------------------------------------
				evriroSchoonmaak.Label_Update.ForeColor = System.Drawing.Color.Firebrick;

				// buttons resetten
				//-------------------------------------------------------------------
				evriroSchoonmaak.Button_Prev.Enabled = (StepName_Prev != "");
				evriroSchoonmaak.Button_Next.Enabled = (StepName_Next != "");
				evriroSchoonmaak.Button_Next.Focus();
				evriroSchoonmaak.Refresh();
				return true;

			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Wizard_Update" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Shows the validation panel with its legend label highlighted.
		/// </summary>
		public bool Wizard_Validate( EvriroSchoonmaak evriroSchoonmaak, Properties p, string StepName_Next, string StepName_Prev )
		{
			try
			{
				//-------------------------------------------------------------------
				// paneel ophalen met visible op true die gevuld is
				// De panels die de keuzemogelijkheden voor de inzending bevatten
				//-------------------------------------------------------------------
				foreach (Control c in evriroSchoonmaak.Controls)
				{
					if (c is Panel == true)
					{
						Panel p1 = (Panel)c;
						switch (p1.Name)
						{
							case "Panel_Legend":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Label == true)
									{
										Label l1 = (Label)c2;
										l1.ForeColor = System.Drawing.Color.Black;
									}
								}
								break;
							case "Panel_Logo":
							case "Panel_LogoTop":
							case "Panel_Navigation":
								p1.Visible = true;
								break;
							case "Panel_Main":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Panel == true)
									{
										switch (c2.Name)
										{
											case "Panel_Validate":
												c2.Visible = true;
												c2.Dock = DockStyle.Fill;
												break;
											default:
												c2.Visible = false;
												c2.Dock = DockStyle.Fill;
												break;
										}
									}
								}
								break;
							default:
								p1.Visible = false;
								break;
						}
					}
				}

				// label blijven aanvinken
				//-------------------------------------------------------------------
				evriroSchoonmaak.Label_Validate.ForeColor = System.Drawing.Color.Firebrick;

				// buttons resetten
				//-------------------------------------------------------------------
				evriroSchoonmaak.Button_Prev.Enabled = (StepName_Prev != "");
				evriroSchoonmaak.Button_Next.Enabled = (StepName_Next != "");
				evriroSchoonmaak.Button_Next.Focus();
				evriroSchoonmaak.Refresh();
				return true;

			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Wizard_Validate" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Shows the schema check panel with its legend label highlighted.
		/// </summary>
		public bool Wizard_ValidateXML( EvriroSchoonmaak evriroSchoonmaak, Properties p, string StepName_Next, string StepName_Prev )
		{
			try
			{
				//-------------------------------------------------------------------
				// paneel ophalen met visible op true die gevuld is
				// De panels die de keuzemogelijkheden voor de inzending bevatten
				//-------------------------------------------------------------------
				foreach (Control c in evriroSchoonmaak.Controls)
				{
					if (c is Panel == true)
					{
						Panel p1 = (Panel)c;
						switch (p1.Name)
						{
							case "Panel_Legend":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Label == true)
									{
										Label l1 = (Label)c2;
										l1.ForeColor = System.Drawing.Color.Black;
									}
								}
								break;
							case "Panel_Logo":
							case "Panel_LogoTop":
							case "Panel_Navigation":
								p1.Visible = true;
								break;
							case "Panel_Main":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Panel == true)
									{
										switch (c2.Name)
										{
											case "Panel_ValidateXML":
												c2.Visible = true;
												c2.Dock = DockStyle.Fill;
												break;
											default:
												c2.Visible = false;
												c2.Dock = DockStyle.Fill;
												break;
										}
									}
								}
								break;
							default:
								p1.Visible = false;
								break;
						}
					}
				}

				// label blijven aanvinken
				//-------------------------------------------------------------------
				evriroSchoonmaak.Label_ValidateXML.ForeColor = System.Drawing.Color.Firebrick;

				// buttons resetten
				//-------------------------------------------------------------------
				evriroSchoonmaak.Button_Prev.Enabled = (StepName_Prev != "");
				evriroSchoonmaak.Button_Next.Enabled = (StepName_Next != "");
				evriroSchoonmaak.Button_Next.Focus();
				evriroSchoonmaak.Refresh();
				return true;

			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Wizard_ValidateXML" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Shows the write panel with its legend label highlighted.
		/// </summary>
		public bool Wizard_Write( EvriroSchoonmaak evriroSchoonmaak, Properties p, string StepName_Next, string StepName_Prev )
		{
			try
			{
				//-------------------------------------------------------------------
				// paneel ophalen met visible op true die gevuld is
				// De panels die de keuzemogelijkheden voor de inzending bevatten
				//-------------------------------------------------------------------
				foreach (Control c in evriroSchoonmaak.Controls)
				{
					if (c is Panel == true)
					{
						Panel p1 = (Panel)c;
						switch (p1.Name)
						{
							case "Panel_Legend":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Label == true)
									{
										Label l1 = (Label)c2;
										l1.ForeColor = System.Drawing.Color.Black;
									}
								}
								break;
							case "Panel_Logo":
							case "Panel_LogoTop":
							case "Panel_Navigation":
								p1.Visible = true;
								break;
							case "Panel_Main":
								p1.Visible = true;
								foreach (Control c2 in p1.Controls)
								{
									if (c2 is Panel == true)
									{
										switch (c2.Name)
										{
											case "Panel_Write":
												c2.Visible = true;
												c2.Dock = DockStyle.Fill;
												break;
											default:
												c2.Visible = false;
												c2.Dock = DockStyle.Fill;
												break;
										}
									}
								}
								break;
							default:
								p1.Visible = false;
								break;
						}
					}
				}

				// label blijven aanvinken
				//-------------------------------------------------------------------
				evriroSchoonmaak.Label_Write.ForeColor = System.Drawing.Color.Firebrick;

				// buttons resetten
				//-------------------------------------------------------------------
				evriroSchoonmaak.Button_Prev.Enabled = (StepName_Prev != "");
				evriroSchoonmaak.Button_Next.Enabled = (StepName_Next != "");
				evriroSchoonmaak.Button_Next.Focus();
				evriroSchoonmaak.Refresh();
				return true;

			}
			catch (Exception e)
			{
				Log.Exceptions.Add( e.Message + ", " + e.Source + ", Actions:Wizard_Write" + "\t" );
				Log.Exceptions.Add( "De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af." + "\t" );
				if (Log.StackTrace)
					Log.Exceptions.Add( e.StackTrace + "\t" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}

		/// <summary>
		/// Appends the four-part version of the assembly returned by VersionInfo_Interface.GetInfo
		/// to the logo text, joined the same way as in Declaration_Fill.
		/// </summary>
		public bool VersionInfo_Init( EvriroSchoonmaak evriroSchoonmaak )
		{
			try
			{
				Assembly objAssembly = VersionInfo_Interface.GetInfo();
				// The version is appended to the existing text, so calling this twice would show
				// it twice.
				evriroSchoonmaak.Label_LogoText.Text = evriroSchoonmaak.Label_LogoText.Text + " " + objAssembly.GetName().Version.Major.ToString() + "." + objAssembly.GetName().Version.Minor.ToString() + "." + objAssembly.GetName().Version.Build.ToString() + "." + objAssembly.GetName().Version.Revision.ToString();
				objAssembly = null;
				return true;
			}
			catch (Exception e)
			{
				// Errors go to a message box, and the wizard is blocked without any entry in
				// Log.Exceptions.
				evriroSchoonmaak.ShowMessageBox( e.Message + ", " + e.Source + ", VersionInfo_Init" );
				Log.ResumeIsBlocked = true;
				return false;
			}
		}
	}
}

/*
 * Runs the declaration path of Melviria.EvriroXML.SMPWIN.Declaration from filled data to a stored
 * message. PayrollData builds a DataSet with the table names, column names and value types the
 * declaration reads, and Filled hands it to Fill. The first test takes one declaration through
 * Fill, Audit, Validate, ToXML, ValidateXML and Write in that order, each step working on what the
 * previous one left. It then checks amounts and dates in the XML and the rows in a declaration
 * database built by UpdateManager. Log is static and shared, so each database setup clears it, and
 * the Wizard collection keeps these tests from running in parallel with others in it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using Melviria;
using Melviria.EvriroXML;
using Xunit;

namespace EvriroSchoonmaak.Tests
{
    /// <summary>
    /// SMPWIN reads an Access database through OleDb, which mono cannot load. Its declaration
    /// path runs here from a DataSet shaped as SMPWIN/Data.cs names its tables and columns, with the
    /// types the Jet provider returns (numbers, dates, doubles for the sums).
    /// </summary>
    [Collection("Wizard")]
    public class SmpwinTests
    {
        /// <summary>
        /// The XSD is looked up in the folder of the assembly that holds the EvriroSchoonmaak form.
        /// </summary>
        static readonly string XsdFolder = Path.GetDirectoryName(typeof(Melviria.EvriroXML.EvriroSchoonmaak).Assembly.Location);
        const string TargetNameSpace = "urn:evriro:pensioenaangifte";

        /// <summary>
        /// Adds a named table to the DataSet with the given column types and returns it, so rows
        /// can be added in the same column order.
        /// </summary>
        static DataTable Table(DataSet data, string name, params (string column, Type type)[] columns)
        {
            DataTable table = data.Tables.Add(name);
            foreach (var c in columns) table.Columns.Add(c.column, c.type);
            return table;
        }

        /// <summary>
        /// One employer, two employees, period 1 of a four-weekly year (1 to 28 January 2024).
        /// Employee 2002 leaves on 19 January, so its pay period is cut short.
        /// </summary>
        static DataSet PayrollData()
        {
            DataSet data = new DataSet();
            // DBNull marks an open leaving date, the way a database column without a value comes
            // back.
            object none = DBNull.Value;

            // Street and house number both hold the full address line. The XML check further down
            // expects the declaration to split it.
            Table(data, "Werkgever", ("Naam", typeof(string)), ("StraatNaam", typeof(string)), ("Huisnummer", typeof(string)),
                ("PostCode", typeof(string)), ("Woonplaatsnaam", typeof(string)), ("LoonheffingenNummer", typeof(string)), ("EvriroAansluitNummer", typeof(string)))
                .Rows.Add("Glans Schoonmaak BV", "Industrieweg 12", "Industrieweg 12", "3542 AD", "Utrecht", "812345678L01", "123456789");
            Table(data, "Inzender", ("Naam", typeof(string)), ("StraatNaam", typeof(string)), ("Huisnummer", typeof(string)),
                ("PostCode", typeof(string)), ("Woonplaatsnaam", typeof(string)), ("EvriroAansluitNummer", typeof(string)), ("Email", typeof(string)))
                .Rows.Add("Glans Schoonmaak BV", "Industrieweg 12", "Industrieweg 12", "3542 AD", "Utrecht", "123456789", "salaris@glansschoonmaak.nl ");

            DataTable persoon = Table(data, "Persoon", ("BSN", typeof(string)), ("LoonNr", typeof(int)), ("LoonNrExtern", typeof(int)),
                ("Voorletters", typeof(string)), ("Voorvoegsels", typeof(string)), ("Naam", typeof(string)), ("PartnerGeslachtsnaam", typeof(string)),
                ("Geboortedatum", typeof(DateTime)), ("BurgerlijkeStaat", typeof(string)), ("Geslacht", typeof(string)), ("Straatnaam", typeof(string)),
                ("Huisnummer", typeof(string)), ("Huisnummertoevoeging", typeof(string)), ("Postcode", typeof(string)), ("Woonplaatsnaam", typeof(string)),
                ("ISOLandcode", typeof(string)));
            // Employee 2001 has no leaving date. Employee 2002 leaves on 19-01-2024, inside period
            // 1.
            persoon.Rows.Add("111222333", 2001, 2001, "M", "de", "Vries", "", new DateTime(1978, 5, 14), "1", "2", "Lindenlaan", "7", "", "3572 KL", "Utrecht", "NL");
            persoon.Rows.Add("123456782", 2002, 2002, "AC", "van der", "Berg", "Boer", new DateTime(1990, 9, 22), "3", "1", "Kerkstraat", "24", "A", "3811 CV", "Amersfoort", "NL");

            DataTable av = Table(data, "Arbeidsverhouding", ("LoonNr", typeof(int)), ("DatumInDienst", typeof(DateTime)), ("DatumUitDienst", typeof(DateTime)), ("IKV", typeof(int)));
            av.Rows.Add(2001, new DateTime(2015, 3, 1), none, 1);
            av.Rows.Add(2002, new DateTime(2019, 8, 15), new DateTime(2024, 1, 19), 1);

            DataTable kenmerken = Table(data, "KenmerkenAV", ("LoonNr", typeof(int)), ("DatumInDienst", typeof(DateTime)), ("DatumUitDienst", typeof(DateTime)),
                ("CAOCode", typeof(string)), ("Beroep", typeof(string)), ("CodeAardArbeidsverhouding", typeof(string)),
                ("CodeInvloedVerzekeringsplicht", typeof(string)), ("ContractUrenPerWeek", typeof(double)), ("IKV", typeof(int)));
            kenmerken.Rows.Add(2001, new DateTime(2015, 3, 1), none, "18", "665", "1", "", 36.0, 1);
            kenmerken.Rows.Add(2002, new DateTime(2019, 8, 15), new DateTime(2024, 1, 19), "18", "655", "1", "", 32.5, 1);

            DataTable loonPeriode = Table(data, "LoonPeriode", ("LoonNr", typeof(int)), ("Jaar", typeof(short)), ("Periode", typeof(short)), ("IKV", typeof(int)),
                ("FBOLoonsom", typeof(double)), ("AantalDagenWFSV", typeof(double)), ("PensioengevendLoon", typeof(double)), ("UitbetaaldeUren", typeof(double)),
                ("SoortRegel", typeof(string)));
            // Sums are doubles: 3100.0 appears in the XML as 310000, and 165.6 hours as 165.60.
            loonPeriode.Rows.Add(2001, 2024, 1, 1, 3100.0, 20.0, 3100.0, 165.6, "");
            loonPeriode.Rows.Add(2002, 2024, 1, 1, 1850.5, 14.0, 1850.5, 98.75, "");

            DataTable premie = Table(data, "Premie", ("LoonNr", typeof(int)), ("Jaar", typeof(short)), ("Periode", typeof(short)), ("INHWKNNR", typeof(short)),
                ("CodeFonds", typeof(short)), ("Deelfondsbedrag", typeof(double)), ("MinVanWKNINKVERH", typeof(int)));
            // Wet 1 and 3 both go to BPFSGB and are summed; wet 15 is FBORAS.
            premie.Rows.Add(2001, 2024, 1, 1, 1, 139.5, 1);
            // For employee 2001, funds 1 and 3 give 139.5 + 69.75 = 209.25, written as 20925.
            premie.Rows.Add(2001, 2024, 1, 1, 3, 69.75, 1);
            premie.Rows.Add(2001, 2024, 1, 1, 15, 3.1, 1);
            premie.Rows.Add(2002, 2024, 1, 1, 1, 83.27, 1);
            // All five premiums add to 139.5 + 69.75 + 3.1 + 83.27 + 1.85 = 297.47, the
            // TotalePremiesWG of 29747 checked below. This row is Rows[4], which the audit test
            // makes negative.
            premie.Rows.Add(2002, 2024, 1, 1, 15, 1.85, 1);
            return data;
        }

        /// <summary>
        /// Reads a non-public instance property through reflection. With a wrong name, GetProperty
        /// returns null and the call throws NullReferenceException.
        /// </summary>
        static object Private(object owner, string name) =>
            owner.GetType().GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>
        /// What SMPWIN's Write does after its SaveFileDialog: the file goes to the given path and the
        /// message into the declaration database (as WizardHost.Write does for the wizard's declaration).
        /// </summary>
        static void Write(IDeclaration declaration, DataAccessLayer dalCor, string file)
        {
            Zending zending = ((Zendingen)Private(declaration, "Zendingen_ToSend"))[-1];
            // Write_Init must succeed before the file is written and before Write. If it fails,
            // the assertion message carries the exception log.
            Assert.True(zending.Write_Init(dalCor, (StringBuilder)Private(declaration, "XMLData_ForSave"), 2024), Log.LogToString(Log.Exceptions, "\n"));
            File.WriteAllText(file, Private(declaration, "XMLData_ForFile").ToString());
            // The machine name, folder and file name are stored with the message before Write puts
            // it into the database.
            zending.Write_BerichtInfo(Environment.MachineName, Path.GetDirectoryName(file), Path.GetFileName(file));
            Assert.True(zending.Write(), Log.LogToString(Log.Exceptions, "\n"));
        }

        static void ResetLog()
        {
            // Log keeps its lists and flags in static members, so entries left by an earlier test
            // would otherwise make Assert.Empty fail.
            Log.Exceptions = new List<string>();
            Log.Messages = new List<string>();
            Log.ResumeIsBlocked = false;
            Log.InvalidPayPeriod = false;
            Log.Person_Selected = Log.Person_NotSelected = null;
        }

        /// <summary>
        /// Both lists in one text, used as the assertion message so a failing step shows why.
        /// </summary>
        static string Logs() => Log.LogToString(Log.Messages, "\n") + "\n" + Log.LogToString(Log.Exceptions, "\n");

        /// <summary>
        /// An empty declaration database on Firebird, its tables made by the program's
        /// UpdateManager as Actions.Update makes them, and the SMPWIN settings that
        /// CommandLineProperties_Init sets for ParentApp:=SMPWIN.
        /// </summary>
        static DataAccessLayer NewDeclarationDatabase(string path)
        {
            // Cleared before the update so that every log line belongs to this test.
            ResetLog();
            DataAccessLayer dalCor = Firebird.Dal(path);
            Assert.True(dalCor.Database_Create());
            UpdateManager updateManager = new UpdateManager(dalCor);
            // A database that was just created has no tables yet, so the manager must report that
            // an update is needed before Update makes them.
            Assert.Equal(Enums.VersionState.UpdateRequired, updateManager.UpToDate());
            Assert.True(updateManager.Update(), Logs());
            Global.Variables.ParentApp = "SMPWIN";
            // At most thirteen four-weekly periods here, where WizardHost sets 14.
            Global.Variables.MaxMogelijkePeriode4Weken = 13;
            return dalCor;
        }

        static void Delete(DataAccessLayer dalCor, string path)
        {
            // The open connection is disposed before a new Dal on the same path deletes the
            // database.
            dalCor.Dispose();
            Firebird.Dal(path).Database_Delete();
        }

        static IDeclaration Filled(DataSet data)
        {
            IDeclaration declaration = new Melviria.EvriroXML.SMPWIN.Declaration();
            declaration.Data.DeclarationData = data;
            // Year 2024, period 1, four-weekly. Fill must succeed before any later step, and its
            // log is shown if it does not.
            Assert.True(declaration.Fill(declaration.Data.DeclarationData, "12:00:00", 2024, 1, false, Enums.DeclarationTypes.FourWeeks, "1.0.0.64", null), Logs());
            return declaration;
        }

        [Fact]
        public void PeriodOneIsFilledAuditedValidatedWrittenAndStored()
        {
            string path = Firebird.NewDatabasePath("smpwin");
            DataAccessLayer dalCor = NewDeclarationDatabase(path);
            try
            {
                IDeclaration declaration = Filled(PayrollData());
                Validate validate = new Validate();
                // Audit needs the declaration database to look at earlier messages. Validate,
                // ToXML and ValidateXML then run on the same Validate object and declaration, in
                // this order.
                Assert.True(declaration.Audit(validate, dalCor, 2024, Enums.DeclarationTypes.FourWeeks, false, 1, 1), Logs());
                Assert.True(declaration.Validate(validate), Logs());
                Assert.True(declaration.ToXML(TargetNameSpace), Logs());
                // Valid data: an invalid message would show SMPWIN's MessageBox and SaveFileDialog.
                Assert.True(declaration.ValidateXML(XsdFolder, "Evriro.xsd", 1), Logs());
                // A valid run leaves both log lists empty, which is why ResetLog runs when the
                // database is made.
                Assert.Empty(Log.Messages);
                Assert.Empty(Log.Exceptions);

                string file = Path.Combine(Path.GetTempPath(), "Zending SMPWIN periode 1.xml");
                Write(declaration, dalCor, file);
                string xml = File.ReadAllText(file);

                Assert.StartsWith("<Zending xmlns=\"" + TargetNameSpace + "\">", xml);
                // Splitting on the tag gives one piece more than there are tags, so three pieces
                // mean two employees.
                Assert.Equal(2, xml.Split(new[] { "<Persoon>" }, StringSplitOptions.None).Length - 1);
                // Period 1 of 2024 runs from Monday 01-01-2024, the start of ISO week 1, to
                // 28-01-2024, 27 days later.
                Assert.Contains("<BegindatumLTV>01012024</BegindatumLTV>", xml);
                Assert.Contains("<EinddatumLTV>28012024</EinddatumLTV>", xml);
                // The address line "Industrieweg 12" split into street and number.
                Assert.Contains("<Straatnaam>Industrieweg</Straatnaam>", xml);
                Assert.Contains("<Huisnummer>12</Huisnummer>", xml);
                Assert.Contains("<FBOLoonsom>310000</FBOLoonsom>", xml);
                Assert.Contains("<UitbetaaldeUren>165.60</UitbetaaldeUren>", xml);
                // Employee 2002's 32.5 contract hours become 32 hours and 30 minutes, as ToUUMM
                // does.
                Assert.Contains("<ContractUrenPerWeek>3230</ContractUrenPerWeek>", xml);
                // Wet 1 and 3 summed into BPFSGB, with the fund and its name from the fund table.
                Assert.Contains("<CodeFonds>BPF SGB</CodeFonds>\n              <CodeDeelfonds>BPFSGB</CodeDeelfonds>\n              <NaamDeelfonds>Pensioenfonds SGB</NaamDeelfonds>\n              <Deelfondsbedrag>20925</Deelfondsbedrag>", xml.Replace("\r\n", "\n"));
                Assert.Contains("<TotalePremiesWG>29747</TotalePremiesWG>", xml);
                // The leaver's period ends on the leaving date.
                Assert.Contains("<BegindatumAfwLTV>01012024</BegindatumAfwLTV>\n              <EinddatumAfwLTV>19012024</EinddatumAfwLTV>", xml.Replace("\r\n", "\n"));

                // The stored message waits with status S, the status HandleFiles needs to match a
                // later response.
                Assert.Equal("S", dalCor.Execute_Scalar("SELECT Status FROM EvriroXML_Bericht WHERE Jaar = 2024 AND Periode = 1"));
                Assert.Equal("4", dalCor.Execute_Scalar("SELECT COUNT(*) FROM EvriroXML_BerichtDetail"));
            }
            finally
            {
                Delete(dalCor, path);
            }
        }

        [Fact]
        public void AuditFailsWhenAnEarlierStepFails()
        {
            string path = Firebird.NewDatabasePath("smpwin");
            DataAccessLayer dalCor = NewDeclarationDatabase(path);
            try
            {
                // A negative FBORAS premium in the first period has no earlier period to be settled against.
                DataSet data = PayrollData();
                // Rows[4] is the fund 15 premium of employee 2002, changed from 1.85 to -1.85.
                data.Tables["Premie"].Rows[4]["Deelfondsbedrag"] = -1.85;
                IDeclaration declaration = Filled(data);

                // Fill still succeeds. Audit returns false and leaves the reason in Log.Messages.
                Assert.False(declaration.Audit(new Validate(), dalCor, 2024, Enums.DeclarationTypes.FourWeeks, false, 1, 1));
                Assert.Contains(Log.Messages, m => m.Contains("negatieve premie FBORAS"));
            }
            finally
            {
                Delete(dalCor, path);
            }
        }

        [Fact]
        public void AnAccessDatabaseThatCannotBeReachedBlocksTheWizardWithTheConnectionError()
        {
            // The host starts with a Firebird payroll database and a Firebird declaration
            // database. The settings below send the parent database to Access instead.
            using (WizardHost host = new WizardHost())
            {
                // As SMPWIN starts the wizard: ParentApp:=SMPWIN;Provider:=access (System.Data.OleDb).
                // The declaration database exists, and DAL_Init runs before DAL_COR_Init in the Init
                // step, so the first-declaration question is never reached.
                host.P.CommandLineProperties.ParentApp = "SMPWIN";
                host.P.CommandLineProperties.Provider = "access";
                // The named .mdb file is looked for in the temp folder, where this test does not
                // create it, so opening the connection fails.
                host.P.CommandLineProperties.DataSource = Path.GetTempPath();
                host.P.CommandLineProperties.Database = "smpwin_missing.mdb";
                Global.Variables.ParentApp = "SMPWIN";
                Global.Variables.MaxMogelijkePeriode4Weken = 13;

                // Next keeps taking steps while the wizard moves on by code. The blocking error
                // stops it in Init.
                host.Next();

                Assert.Equal("Init", host.CurrentStep);
                Assert.IsType<Melviria.EvriroXML.SMPWIN.Declaration>(host.P.Declaration);
                Assert.True(Log.ResumeIsBlocked);
                // The connection error from the Dal's exception log is the same text that went
                // into Log.Exceptions and, trimmed, into the form's exception box.
                string error = host.P.Dal.ExceptionLog(DataAccessLayer.ExceptionLogOptions.Show);
                Assert.NotEqual("", error);
                Assert.Contains(error, Log.Exceptions);
                Assert.Contains(error.Trim(), host.Form.Text_Exceptions.Text);
                Assert.Contains("De fout die is opgetreden heeft de wizard geblokkeerd", host.Form.Text_Exceptions.Text);
                Assert.Null(host.P.DalCor);
            }
        }
    }
}

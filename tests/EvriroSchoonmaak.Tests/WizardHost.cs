using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Melviria;
using Melviria.EvriroXML;

namespace EvriroSchoonmaak.Tests
{
    /// <summary>
    /// The wizard on a real form, started as DORRODEX starts it. The parent's command line is the
    /// only part the test host gives instead: the properties that CommandLineProperties_Init would
    /// read from it are filled in here.
    /// </summary>
    internal sealed class WizardHost : IDisposable
    {
        public readonly Melviria.EvriroXML.EvriroSchoonmaak Form = new Melviria.EvriroXML.EvriroSchoonmaak();
        public readonly Wizard Wizard;
        public readonly Properties P;
        public readonly string PayrollPath, DeclarationPath;

        /// <summary>A new payroll database from the DORRODEX stand-in, and an empty declaration database.</summary>
        public WizardHost()
        {
            PayrollPath = Firebird.NewDatabasePath("payroll");
            DeclarationPath = Firebird.NewDatabasePath("evriro");
            RunScript(Firebird.Dal(PayrollPath), Path.Combine(RepositoryRoot(), "stubs", "dorrodex", "payroll.sql"));
            Firebird.Dal(DeclarationPath).Database_Create();

            Wizard = new Wizard(Form);
            P = (Properties)Member("P");
            Dictionary<string, Step> steps = (Dictionary<string, Step>)Member("Steps");
            steps["Init"].Actions.Remove("CommandLineProperties_Init");

            P.CommandLineProperties = new CommandLineProperties
            {
                ParentApp = "DORRODEX", Year = 2024,
                Provider = "firebird", DataSource = Firebird.Host, Database = PayrollPath, UserId = Firebird.User,
                Password = Firebird.Password, Port = Firebird.Port, Dialect = "3", Charset = "UTF8", ServerType = "0",
                ProviderCor = "firebird", DataSourceCor = Firebird.Host, DatabaseCor = DeclarationPath, UserIdCor = Firebird.User,
                PasswordCor = Firebird.Password, PortCor = Firebird.Port, DialectCor = "3", CharsetCor = "UTF8", ServerTypeCor = "0",
            };
            Global.Variables.ParentApp = "DORRODEX";
            Global.Variables.MaxMogelijkePeriode4Weken = 14;
            Log.ResumeIsBlocked = false;
        }

        object Member(string name) =>
            typeof(Wizard).GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Wizard);

        public string CurrentStep => (string)Member("StepName_Cur");

        /// <summary>Goes on as the form does after a click: while the next step is taken by code.</summary>
        public void Next()
        {
            do { Wizard.Steps_Next(); } while (Wizard.StepNext_ByCode);
        }

        public DataAccessLayer Declarations => Firebird.Dal(DeclarationPath);

        static string RepositoryRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "EvriroSchoonmaak.csproj")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>Creates the database and runs the script's statements one by one.</summary>
        public static void RunScript(DataAccessLayer dal, string script)
        {
            if (!dal.Database_Create())
                throw new Exception(dal.ExceptionLog(DataAccessLayer.ExceptionLogOptions.Show));
            dal.ExceptionLog(DataAccessLayer.ExceptionLogOptions.Clear);
            string text = Regex.Replace(File.ReadAllText(script), @"^\s*--.*$", "", RegexOptions.Multiline);
            foreach (string statement in Regex.Split(text, @";\s*$", RegexOptions.Multiline))
                if (statement.Trim() != "")
                {
                    // Firebird answers -1 for DDL, so a failure shows only in the log.
                    dal.Execute_NonQuery(statement);
                    string error = dal.ExceptionLog(DataAccessLayer.ExceptionLogOptions.Show);
                    if (error != "") throw new Exception(statement + "\n" + error);
                }
        }

        public void Dispose()
        {
            P.Dal?.Dispose();
            P.DalCor?.Dispose();
            Form.Dispose();
            Firebird.Dal(PayrollPath).Database_Delete();
            Firebird.Dal(DeclarationPath).Database_Delete();
        }
    }
}

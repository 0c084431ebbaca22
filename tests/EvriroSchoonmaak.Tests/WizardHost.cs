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
        public WizardHost() : this(NewPayroll(), NewDeclarations()) { }

        /// <summary>A new start of the wizard on the databases of an earlier one.</summary>
        public WizardHost(WizardHost earlier) : this(earlier.PayrollPath, earlier.DeclarationPath)
        {
            earlier.Keep = true;
            earlier.Dispose();
        }

        WizardHost(string payrollPath, string declarationPath)
        {
            // The wizard finds its XSD beside the entry assembly. The test assembly, an exe with
            // an empty Main next to the program's files, takes the place of EvriroSchoonmaak.exe.
            if (Assembly.GetEntryAssembly() == null)
                AppDomain.CurrentDomain.ExecuteAssembly(typeof(WizardHost).Assembly.Location);

            PayrollPath = payrollPath;
            DeclarationPath = declarationPath;
            Wizard = new Wizard(Form);
            Private(Form, "Wiz", Wizard);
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
            Log.Person_Selected = Log.Person_NotSelected = null;
        }

        bool Keep;

        /// <summary>The repository's stand-ins.</summary>
        public static string Stubs => Path.Combine(RepositoryRoot(), "stubs");

        static string NewPayroll()
        {
            string path = Firebird.NewDatabasePath("payroll");
            RunScript(Firebird.Dal(path), Path.Combine(Stubs, "dorrodex", "payroll.sql"));
            return path;
        }

        static string NewDeclarations()
        {
            string path = Firebird.NewDatabasePath("evriro");
            Firebird.Dal(path).Database_Create();
            return path;
        }

        object Member(string name) =>
            typeof(Wizard).GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Wizard);

        static object Private(object owner, string name, object value = null)
        {
            PropertyInfo property = owner.GetType().GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance);
            if (value != null) property.SetValue(owner, value);
            return property.GetValue(owner);
        }

        /// <summary>What a click does: the form's own handler, such as "Button_Next_Click".</summary>
        public void Click(string handler) =>
            Form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, new object[] { Form, EventArgs.Empty });

        /// <summary>
        /// Goes on as Next does, but stops after the given step: the steps after ValidateXML show
        /// the print preview and the save dialog.
        /// </summary>
        public void NextUntil(string lastStep)
        {
            do { Wizard.Steps_Next(); } while (Wizard.StepNext_ByCode && CurrentStep != lastStep);
        }

        /// <summary>
        /// The Report and Write steps without their dialogs: the message goes into the
        /// declaration database and the XML file that WriteXML would save goes to the given path.
        /// </summary>
        public void Write(string file)
        {
            object declaration = P.Declaration;
            Zending zending = ((Zendingen)Private(declaration, "Zendingen_ToSend"))[-1];
            if (!zending.Write_Init(P.DalCor, (System.Text.StringBuilder)Private(declaration, "XMLData_ForSave"), P.CommandLineProperties.Year))
                throw new Exception(Log.LogToString(Log.Exceptions, "\n"));
            File.WriteAllText(file, Private(declaration, "XMLData_ForFile").ToString());
            zending.Write_BerichtInfo(Environment.MachineName, Path.GetDirectoryName(file), Path.GetFileName(file));
            if (!zending.Write())
                throw new Exception(Log.LogToString(Log.Exceptions, "\n"));
        }

        public string CurrentStep => (string)Member("StepName_Cur");

        /// <summary>Goes on as the form does after a click: while the next step is taken by code.</summary>
        public void Next()
        {
            do { Wizard.Steps_Next(); } while (Wizard.StepNext_ByCode);
        }

        public DataAccessLayer Declarations => Firebird.Dal(DeclarationPath);

        static string RepositoryRoot()
        {
            string dir = Path.GetDirectoryName(typeof(WizardHost).Assembly.Location);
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

        /// <summary>The empty entry point that makes the test assembly an exe.</summary>
        static void Main() { }

        public void Dispose()
        {
            P.Dal?.Dispose();
            P.DalCor?.Dispose();
            Form.Dispose();
            if (Keep) return;
            Firebird.Dal(PayrollPath).Database_Delete();
            Firebird.Dal(DeclarationPath).Database_Delete();
        }
    }
}

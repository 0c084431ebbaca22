/*
 * Brings a database's schema and stored version in line with the running assembly's version.
 * UpToDate reads the assembly version and the row of EvriroXML_Versie into two Version fields and
 * reports which side is behind, and Update must follow it because it reads both fields. Update
 * walks hard-coded steps in ascending order, and each step runs only if its version is above the
 * stored one and not above the program's. A successful step writes its own version both to the
 * table and to the in-memory database version, which the next step's check then reads. Step is a
 * plain holder of a name, the names of its neighbours and named actions.
 */
#pragma warning disable 1591

using System;
using System.Reflection;
using System.Windows.Forms;

namespace Melviria.EvriroXML
{
    public class Step
    {
        public String StepName { get; set; }
        public String StepName_Next { get; set; }
        public String StepName_Prev { get; set; }
        public System.Collections.Generic.Dictionary<String, Action> Actions { get; set; }

        /// <summary>
        /// Next and previous names start as empty strings and Actions as an empty dictionary, so
        /// none of them is null after construction.
        /// </summary>
        public Step(String stepName)
        {
            this.StepName = stepName;
            this.StepName_Next = "";
            this.StepName_Prev = "";
            this.Actions = new System.Collections.Generic.Dictionary<string, Action>();
        }
    }

    /// <summary>
    /// A four-part version kept as mutable ints so that DatabaseVersionUpdate can change the stored
    /// database version in place.
    /// </summary>
    class Version
    {
        public Version(int major, int minor, int build, int revision)
        {
            this.Major = major;
            this.Minor = minor;
            this.Build = build;
            this.Revision = revision;
        }

        public int Major { get; set; }
        public int Minor { get; set; }
        public int Build { get; set; }
        public int Revision { get; set; }

        public override string ToString()
        {
            return this.Major + "." + this.Minor + "." + this.Build + "." + this.Revision;
        }
    }

    /// <summary>
    /// Brings the database up to the program version by running each versioned step in ascending
    /// order, then recording the program version in EvriroXML_Versie.
    /// </summary>
    public class UpdateManager
    {
        #region Properties
        /// <summary>
        /// Used for every schema check, query and version write in this class.
        /// </summary>
        private Melviria.DataAccessLayer DalCor { get; set; }
        /// <summary>
        /// Filled by UpToDate and only read afterwards; Update and ExecuteUpdate throw on a null
        /// value if UpToDate was not called first, and Update's catch then returns false.
        /// </summary>
        private Version Version_Assembly { get; set; }
        /// <summary>
        /// Filled by UpToDate and then moved forward by DatabaseVersionUpdate after each successful
        /// step, so it always holds the last version written.
        /// </summary>
        private Version Version_Database { get; set; }
        #endregion

        #region Constructor
        public UpdateManager(Melviria.DataAccessLayer dalCor)
        {
            this.DalCor = dalCor;
        }
        #endregion

        #region DetermineVersion
        /// <summary>
        /// The program version comes from the assembly that holds this class, so it follows that
        /// assembly's version attribute.
        /// </summary>
        private Version DetermineVersion_Assembly()
        {
            Assembly Asm = Assembly.GetExecutingAssembly();
            AssemblyName name = Asm.GetName();

            return new Version(name.Version.Major, name.Version.Minor, name.Version.Build, name.Version.Revision);
        }

        private Version DetermineVersion_Database()
        {
            Version db = new Version(0, 0, 0, 0);

            System.Data.DataTable dt = this.DalCor.Execute_Table("SELECT Major, Minor, Build, Revision FROM EvriroXML_Versie");

            if (dt != null)
            {
                // Only the first row is read; the table is seeded with a single row by
                // Update_1_0_0_0.
                System.Data.DataRow row = dt.Rows[0];

                db.Major = Convert.ToInt32(row["Major"]);
                db.Minor = Convert.ToInt32(row["Minor"]);
                db.Build = Convert.ToInt32(row["Build"]);
                db.Revision = Convert.ToInt32(row["Revision"]);
            }

            return db;
        }

        /// <summary>
        /// The UPDATE has no WHERE clause, so it rewrites every row of EvriroXML_Versie to the
        /// given version.
        /// </summary>
        private bool DatabaseVersionUpdate(int major, int minor, int build, int revision)
        {
            bool success = false;

            int rec = this.DalCor.Execute_NonQuery("UPDATE EvriroXML_Versie SET Major = " + major + ",Minor = " + minor + ",Build = " + build + ",Revision = " + revision);

            if (rec > 0)
            {
                this.Version_Database.Major = major;
                this.Version_Database.Minor = minor;
                this.Version_Database.Build = build;
                this.Version_Database.Revision = revision;
                success = true;
            }

            return success;
        }
        #endregion

        #region UpToDate
        private bool Database_Lower_Update(int major, int minor, int build, int revision)
        {
            if (Version_Database.Major != major) { return Version_Database.Major < major; }
            if (Version_Database.Minor != minor) { return Version_Database.Minor < minor; }
            if (Version_Database.Build != build) { return Version_Database.Build < build; }

            return Version_Database.Revision < revision;
        }

        private bool ExecuteUpdate(int major, int minor, int build, int revision)
        {
            if (major != Version_Assembly.Major) { if (major > Version_Assembly.Major) { return false; } }
            else if (minor != Version_Assembly.Minor) { if (minor > Version_Assembly.Minor) { return false; } }
            else if (build != Version_Assembly.Build) { if (build > Version_Assembly.Build) { return false; } }
            else if (revision > Version_Assembly.Revision) { return false; }

            return Database_Lower_Update(major, minor, build, revision);
        }
        #endregion

        #region Public Methods
        public Enums.VersionState UpToDate()
        {
            this.Version_Assembly = DetermineVersion_Assembly();
            this.Version_Database = DetermineVersion_Database();

            int m = this.Version_Assembly.Major - this.Version_Database.Major;
            int n = this.Version_Assembly.Minor - this.Version_Database.Minor;
            int b = this.Version_Assembly.Build - this.Version_Database.Build;
            int r = this.Version_Assembly.Revision - this.Version_Database.Revision;

            if (m != 0)
            {
                if (m > 0)
                {
                    return Enums.VersionState.UpdateRequired;
                }
                return Enums.VersionState.ProgamHasToUpdate;
            }
            if (n != 0)
            {
                if (n > 0)
                {
                    return Enums.VersionState.UpdateRequired;
                }
                return Enums.VersionState.ProgamHasToUpdate;
            }
            if (b != 0)
            {
                if (b > 0)
                {
                    return Enums.VersionState.UpdateRequired;
                }
                return Enums.VersionState.ProgamHasToUpdate;
            }
            if (r != 0)
            {
                if (r > 0)
                {
                    return Enums.VersionState.UpdateRequired;
                }
                return Enums.VersionState.ProgamHasToUpdate;
            }

            return Enums.VersionState.NoUpdateRequired;
        }

        public bool Update()
        {
            try
            {

                // success holds the result of the last step that ran. updateExecute becomes false
                // after the first failure, so the remaining steps and the final version write are
                // skipped.
                bool success = false;
                bool updateExecute = true;

                //Versie: 1.0.0.0
                if (updateExecute && ExecuteUpdate(1, 0, 0, 00))
                {
                    success = this.Update_1_0_0_0(1, 0, 0, 00);
                    // Inside this block updateExecute is already true, so this sets it to the
                    // step's result.
                    updateExecute = updateExecute ? success : false;
                }

                //Versie: 1.0.0.9
                if (updateExecute && ExecuteUpdate(1, 0, 0, 09))
                {
                    success = this.Update_1_0_0_9(1, 0, 0, 09);
                    updateExecute = updateExecute ? success : false;
                }

                //Versie: 1.0.0.49
                if (updateExecute && ExecuteUpdate(1, 0, 0, 49))
                {
                    success = this.Update_1_0_0_49(1, 0, 0, 49);
                    updateExecute = updateExecute ? success : false;
                }

                //Versie: 1.0.0.64
                if (updateExecute && ExecuteUpdate(1, 0, 0, 64))
                {
                    success = this.Update_1_0_0_64(1, 0, 0, 64);
                    updateExecute = updateExecute ? success : false;
                }


                // This runs only when every step succeeded, so the stored version moves up to the
                // program version only then. The return value reports any failure.
                if (updateExecute)
                    success = DatabaseVersionUpdate(Version_Assembly.Major, Version_Assembly.Minor, Version_Assembly.Build, Version_Assembly.Revision);
                // When no step was pending, updateExecute is still true here, so the result is
                // just whether the final version write changed a row.
                updateExecute = updateExecute ? success : false;

                return updateExecute;

            }
            catch (Exception ex)
            {
                // The message, source and method name are added to the shared log, and false tells
                // the caller that the database may be part-way through the steps.
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", " + "UpdateManager:Update" + "\t");
                return false;
            }
        }
        #endregion Public Methods

        #region Update Database Versions
        //1.0.0.0
        private bool Update_1_0_0_0(int major, int minor, int build, int revision)
        {
            // Stays false unless the closing version write succeeds, and any exception also leaves
            // false.
            bool success = false;

            try
            {
                //DIT IS DE EERSTE UPDATE
                //IN DEZE UPDATE WORDEN DE BENODIGDE TABELLEN AANGEMAAKT

                if (!this.DalCor.Database_Exists())
                {
                    // Each object is created only if it is missing, so running this step against a
                    // database that already has some tables does not recreate them.
                    this.DalCor.Database_Create();
                }

                if (!this.DalCor.Table_Exists("EvriroXML_Bericht"))
                {
                    this.DalCor.Column_Create("EvriroXML_Bericht", "BerichtId", Melviria.ColumnTypes.Integer, 0, false, true);
                    this.DalCor.Column_Create("EvriroXML_Bericht", "Aansluitnummer", Melviria.ColumnTypes.String, 9, false, false);
                    this.DalCor.Column_Create("EvriroXML_Bericht", "AanmaakDatumTijd", Melviria.ColumnTypes.String, 20, false, false);
                    this.DalCor.Column_Create("EvriroXML_Bericht", "JAAR", Melviria.ColumnTypes.Integer, 0, false, false);
                    this.DalCor.Column_Create("EvriroXML_Bericht", "PERIODE", Melviria.ColumnTypes.Integer, 0, false, false);
                    this.DalCor.Column_Create("EvriroXML_Bericht", "BegindatumLTV", Melviria.ColumnTypes.String, 8, false, false);
                    this.DalCor.Column_Create("EvriroXML_Bericht", "EinddatumLTV", Melviria.ColumnTypes.String, 8, false, false);
                    this.DalCor.Column_Create("EvriroXML_Bericht", "ProcessMessages", Melviria.ColumnTypes.Text, 0, true, false);
                    this.DalCor.Column_Create("EvriroXML_Bericht", "Bericht", Melviria.ColumnTypes.Text, 0, false, false);
                    this.DalCor.Column_Create("EvriroXML_Bericht", "Respons", Melviria.ColumnTypes.Text, 0, true, false);
                    this.DalCor.Column_Create("EvriroXML_Bericht", "Status", Melviria.ColumnTypes.String, 1, false, false);
                    this.DalCor.Column_Create("EvriroXML_Bericht", "Werkgeverreferentie", Melviria.ColumnTypes.String, 10, false, false);
                    this.DalCor.PrimaryKey_Create("EvriroXML_Bericht", "PK_EvriroXML_Bericht", new String[] { "BerichtId" });
                }

                if (!this.DalCor.Table_Exists("EvriroXML_BerichtDetail"))
                {
                    this.DalCor.Column_Create("EvriroXML_BerichtDetail", "BerichtId", Melviria.ColumnTypes.Integer, 0, false, true);
                    this.DalCor.Column_Create("EvriroXML_BerichtDetail", "Jaar", Melviria.ColumnTypes.Integer, 0, false, false);
                    this.DalCor.Column_Create("EvriroXML_BerichtDetail", "Achternaam", Melviria.ColumnTypes.String, 50, true, false);
                    this.DalCor.Column_Create("EvriroXML_BerichtDetail", "Voorletters", Melviria.ColumnTypes.String, 10, true, false);
                    this.DalCor.Column_Create("EvriroXML_BerichtDetail", "LoonNr", Melviria.ColumnTypes.String, 20, true, false);
                    this.DalCor.Column_Create("EvriroXML_BerichtDetail", "LoonNrExtern", Melviria.ColumnTypes.String, 20, true, false);
                    this.DalCor.Column_Create("EvriroXML_BerichtDetail", "P_BSN", Melviria.ColumnTypes.String, 9, false, false);
                    this.DalCor.Column_Create("EvriroXML_BerichtDetail", "AV_DatumInDienst", Melviria.ColumnTypes.String, 8, false, false);
                    this.DalCor.Column_Create("EvriroXML_BerichtDetail", "KAV_DatumIngang", Melviria.ColumnTypes.String, 8, false, false);
                    this.DalCor.Column_Create("EvriroXML_BerichtDetail", "LP_PeriodeAfwLTV", Melviria.ColumnTypes.String, 6, false, false);
                    this.DalCor.Column_Create("EvriroXML_BerichtDetail", "Pr_CodeDeelfonds", Melviria.ColumnTypes.String, 10, false, false);
                    this.DalCor.Column_Create("EvriroXML_BerichtDetail", "Pr_Deelfondsbedrag", Melviria.ColumnTypes.String, 9, true, false);
                    this.DalCor.Column_Create("EvriroXML_BerichtDetail", "Pr_DeelfondsBedragVorige", Melviria.ColumnTypes.String, 9, true, false);
                    this.DalCor.Column_Create("EvriroXML_BerichtDetail", "Pr_Verschil", Melviria.ColumnTypes.String, 9, true, false);
                    this.DalCor.Column_Create("EvriroXML_BerichtDetail", "KAV_ContractUrenPerWeek", Melviria.ColumnTypes.String, 7, true, false);
                    this.DalCor.Column_Create("EvriroXML_BerichtDetail", "LP_FBOLoonsom", Melviria.ColumnTypes.String, 7, true, false);
                    this.DalCor.Column_Create("EvriroXML_BerichtDetail", "LP_AantalDagenWFSV", Melviria.ColumnTypes.String, 7, true, false);
                    this.DalCor.Column_Create("EvriroXML_BerichtDetail", "LP_PensioengevendLoon", Melviria.ColumnTypes.String, 7, true, false);
                    this.DalCor.Column_Create("EvriroXML_BerichtDetail", "LP_UitbetaaldeUren", Melviria.ColumnTypes.String, 7, true, false);
                    // The key spans seven columns, including Pr_CodeDeelfonds, so one message can
                    // hold several rows for the same person and period that differ only by fund
                    // code. Update_1_0_0_49 depends on this.
                    this.DalCor.PrimaryKey_Create("EvriroXML_BerichtDetail", "PK_EvriroXML_BerichtDetail", new String[] { "BerichtId", "Jaar", "P_BSN", "AV_DatumInDienst", "KAV_DatumIngang", "LP_PeriodeAfwLTV", "Pr_CodeDeelfonds" });
                }

                if (!this.DalCor.Table_Exists("EvriroXML_Versie"))
                {
                    this.DalCor.Column_Create("EvriroXML_Versie", "Major", Melviria.ColumnTypes.Integer, 0, false, true);
                    this.DalCor.Column_Create("EvriroXML_Versie", "Minor", Melviria.ColumnTypes.Integer, 0, false, false);
                    this.DalCor.Column_Create("EvriroXML_Versie", "Build", Melviria.ColumnTypes.Integer, 0, false, false);
                    this.DalCor.Column_Create("EvriroXML_Versie", "Revision", Melviria.ColumnTypes.Integer, 0, false, false);
                    this.DalCor.PrimaryKey_Create("EvriroXML_Versie", "PK_EvriroXML_Versie", new String[] { "Major", "Minor", "Build", "Revision" });

                    // Seeds the single row that DatabaseVersionUpdate rewrites. The UPDATE at the
                    // end of this step succeeds only because this row exists or was inserted
                    // before.
                    this.DalCor.Execute_NonQuery("INSERT INTO EvriroXML_Versie (Major, Minor, Build, Revision) VALUES (0, 0, 0, 0)");
                }

                success = this.DatabaseVersionUpdate(major, minor, build, revision);
            }
            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", " + "UpdateManager:Update_1_0_0_0" + "\t");
                success = false;
            }

            return success;
        }

        //1.0.0.9
        private bool Update_1_0_0_9(int major, int minor, int build, int revision)
        {
            try
            {
                // Removes all rows from both message tables but keeps the tables, and each delete
                // is skipped when its table is missing.
                if (this.DalCor.Table_Exists("EvriroXML_Bericht"))
                {
                    this.DalCor.Execute_NonQuery("DELETE FROM EvriroXML_Bericht");
                }

                if (this.DalCor.Table_Exists("EvriroXML_BerichtDetail"))
                {
                    this.DalCor.Execute_NonQuery("DELETE FROM EvriroXML_BerichtDetail");
                }


                return DatabaseVersionUpdate(major, minor, build, revision);
            }

            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", " + "UpdateManager:Update_1_0_0_9" + "\t");
                return false;
            }
        }

        //1.0.0.49
        private bool Update_1_0_0_49(int major, int minor, int build, int revision)
        {
            try
            {
                if (this.DalCor.Table_Exists("EvriroXML_BerichtDetail"))
                {
                    #region transformeer set
                    //INSERT
                    this.DalCor.Execute_NonQuery("INSERT INTO EvriroXML_BerichtDetail ( BerichtId, Jaar, Achternaam, Voorletters, LoonNr, LoonNrExtern, P_BSN, AV_DatumInDienst, KAV_DatumIngang, LP_PeriodeAfwLTV, Pr_CodeDeelfonds, Pr_Deelfondsbedrag, Pr_DeelfondsBedragVorige, Pr_Verschil, KAV_ContractUrenPerWeek, LP_FBOLoonsom, LP_AantalDagenWFSV, LP_PensioengevendLoon, LP_UitbetaaldeUren ) SELECT bd.BerichtId, bd.Jaar, bd.Achternaam, bd.Voorletters, bd.LoonNr, bd.LoonNrExtern, bd.P_BSN, bd.AV_DatumInDienst, bd.KAV_DatumIngang, bd.LP_PeriodeAfwLTV, \"BPFSGB\" AS CodeDeelfonds, \"n.v.t.\" AS Expr1, bd.Pr_DeelfondsBedragVorige, bd.Pr_Verschil, bd.KAV_ContractUrenPerWeek, bd.LP_FBOLoonsom, bd.LP_AantalDagenWFSV, bd.LP_PensioengevendLoon, bd.LP_UitbetaaldeUren FROM EvriroXML_BerichtDetail AS bd WHERE (((bd.Pr_CodeDeelfonds)=\"n.v.t.\"))");
                    // Each row whose fund code is "n.v.t." is copied twice, once with code
                    // "BPFSGB" and once with "FBORAS", and in both copies the amount column is set
                    // to "n.v.t.". The copies carry new codes, so they do not match the "n.v.t."
                    // filter of the statement that follows. The fund code is part of the primary
                    // key, so the copies do not collide with the source rows.
                    this.DalCor.Execute_NonQuery("INSERT INTO EvriroXML_BerichtDetail ( BerichtId, Jaar, Achternaam, Voorletters, LoonNr, LoonNrExtern, P_BSN, AV_DatumInDienst, KAV_DatumIngang, LP_PeriodeAfwLTV, Pr_CodeDeelfonds, Pr_Deelfondsbedrag, Pr_DeelfondsBedragVorige, Pr_Verschil, KAV_ContractUrenPerWeek, LP_FBOLoonsom, LP_AantalDagenWFSV, LP_PensioengevendLoon, LP_UitbetaaldeUren ) SELECT bd.BerichtId, bd.Jaar, bd.Achternaam, bd.Voorletters, bd.LoonNr, bd.LoonNrExtern, bd.P_BSN, bd.AV_DatumInDienst, bd.KAV_DatumIngang, bd.LP_PeriodeAfwLTV, \"FBORAS\" AS CodeDeelfonds, \"n.v.t.\" AS Expr1, bd.Pr_DeelfondsBedragVorige, bd.Pr_Verschil, bd.KAV_ContractUrenPerWeek, bd.LP_FBOLoonsom, bd.LP_AantalDagenWFSV, bd.LP_PensioengevendLoon, bd.LP_UitbetaaldeUren FROM EvriroXML_BerichtDetail AS bd WHERE (((bd.Pr_CodeDeelfonds)=\"n.v.t.\"))");

                    //Vervolgens de bestaande records 'aanpassen'
                    this.DalCor.Execute_NonQuery("DELETE bd.Pr_CodeDeelfonds FROM EvriroXML_BerichtDetail AS bd WHERE (((bd.Pr_CodeDeelfonds)=\"n.v.t.\"))");
                    #endregion
                }

                return DatabaseVersionUpdate(major, minor, build, revision);
            }

            catch (Exception ex)
            {
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", " + "UpdateManager:Update_1_0_0_49" + "\t");
                return false;
            }
        }

        //1.0.0.64
        private bool Update_1_0_0_64(int major, int minor, int build, int revision)
        {
            // This checks whether the detail table exists, but it adds the three file-location
            // columns to EvriroXML_Bericht. All three columns allow null.
            try
            {
                // The three columns hold where a message file came from: the computer name (50),
                // the path (250) and the file name (50).
                if (this.DalCor.Table_Exists("EvriroXML_BerichtDetail"))
                {
                    this.DalCor.Column_Create("EvriroXML_Bericht", "BerichtComputernaam", Melviria.ColumnTypes.String, 50, true, true);
                    this.DalCor.Column_Create("EvriroXML_Bericht", "BerichtPad", Melviria.ColumnTypes.String, 250, true, true);
                    this.DalCor.Column_Create("EvriroXML_Bericht", "BerichtBestandsnaam", Melviria.ColumnTypes.String, 50, true, true);
                }

                return DatabaseVersionUpdate(major, minor, build, revision);
            }

            catch (Exception ex)
            {
                // A failure here leaves the stored version at the last step that succeeded, so the
                // next Update call retries this step.
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", " + "UpdateManager:Update_1_0_0_64" + "\t");
                return false;
            }
        }
        #endregion
    }
}
#pragma warning restore

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using FirebirdSql.Data.FirebirdClient;

namespace Melviria
{
    /// <summary>
    /// Deriving from List&lt;Exception&gt; makes Add, Clear, Count and enumeration of the error log
    /// part of the public surface, so callers can inspect errors without going through
    /// ExceptionLog. Every Execute_ method adds its caught exception here directly, and
    /// ExceptionHandeler falls back to this list when no helper exists yet.
    /// </summary>
    public class DataAccessLayer : List<Exception>, IDisposable
    {
        /// <summary>
        /// Selects what ExceptionLog does: Show turns both error lists into text, and Clear empties
        /// them and returns an empty string.
        /// </summary>
        public enum ExceptionLogOptions { Show, Clear }

        /// <summary>
        /// Shared by every call on this object and handed by reference to whichever helper gets
        /// created. It is an explicit field rather than an auto-property because C# cannot pass a
        /// property as a ref argument.
        /// </summary>
        private DbConnection _Connection = null;
        /// <summary>
        /// With the default false, each Execute_ call closes the connection in its finally block.
        /// With true, the connection stays open between calls, which a transaction begun with
        /// TransAction_Begin needs to survive.
        /// </summary>
        private bool _KeepConnectionOpen = false;
        /// <summary>
        /// Stays null unless a constructor that takes a config file path sets it. Null makes both
        /// Get..._ByConfigSectionName methods read the running application's own configuration
        /// instead of a mapped file.
        /// </summary>
        private string _ConfigFile_Path = null;
        /// <summary>
        /// Seconds applied to every command the Execute_ methods create; 30 equals the ADO.NET
        /// default. It is a field for the same ref-passing reason as _Connection.
        /// </summary>
        private int _CommandTimeOut = 30;  

        /// <summary>
        /// Nothing is resolved here. Before the first data call, the caller must set either
        /// ConnectionString and ProviderName, or ConfigSectionName; otherwise the first call fails
        /// with the Check_ chain message. Setting ConfigSectionName alone is enough, because
        /// Check_ProviderName and Check_ConnectionString look both values up lazily.
        /// </summary>
        public DataAccessLayer()
        {
            this.ConfigSectionName = null;
            this.ConnectionString = null;
            this.KeepConnectionOpen = false;
            this.ProviderName = null;
        }
        public DataAccessLayer(bool keepConnectionOpen)
        {
            this.ConfigSectionName = null;
            this.ConnectionString = null;
            // This is the only way to get keep-open behaviour without config or direct values; the
            // connection details must still be supplied through the properties before use.
            this.KeepConnectionOpen = keepConnectionOpen;
            this.ProviderName = null;
        }
        /// <summary>
        /// Haalt de connectionstring en providername uit de appsettings
        /// </summary>
        /// <param name="configSectionName">Section in de Appsettings</param>
        public DataAccessLayer(string configSectionName)
        {
            this.ConfigSectionName = configSectionName;
            this.ConnectionString = null;
            this.KeepConnectionOpen = false;
            this.ProviderName = null;

            // Both lookups run eagerly here. A section name with no entry therefore throws out of
            // the constructor instead of being logged. With null, both lookups are skipped and the
            // lazy path in the Check_ methods applies later.
            if (configSectionName != null)
            {
                GetConnectionString_ByConfigSectionName();
                GetProviderName_ByConfigSectionName();
            }
        }
        /// <summary>
        /// Haalt de connectionstring en providername uit de appsettings
        /// </summary>
        /// <param name="configSectionName">Section in de Appsettings</param>
        /// <param name="configFile_Path">Path van Appsettings file</param>
        /// <param name="configFile_Name">Name van Appsettings file</param>
        public DataAccessLayer(string configSectionName, string configFile_Path, string configFile_Name)
        {
            this.ConfigSectionName = configSectionName;
            this.ConnectionString = null;
            this.KeepConnectionOpen = false;
            this.ProviderName = null;
            // Path and name must be assigned before the lookups below, because those lookups use
            // the mapped file only when ConfigFile_Path is non-null.
            this.ConfigFile_Path = configFile_Path;
            this.ConfigFile_Name = configFile_Name;

            if (configSectionName != null)
            {
                GetConnectionString_ByConfigSectionName();
                GetProviderName_ByConfigSectionName();
            }
        }
        /// <summary>
        /// Haalt de connectionstring en providername uit de appsettings
        /// </summary>
        /// <param name="configSectionName">Section in de Appsettings</param>
        /// <param name="keepConnectionOpen">KeepConnectionOpen</param>
        public DataAccessLayer(string configSectionName, bool keepConnectionOpen)
        {
            this.ConfigSectionName = configSectionName;
            this.ConnectionString = null;
            // Passing true lets a caller begin a transaction after the first Execute_ call has
            // opened the connection, since nothing then closes it between calls.
            this.KeepConnectionOpen = keepConnectionOpen;
            this.ProviderName = null;

            if (configSectionName != null)
            {
                GetConnectionString_ByConfigSectionName();
                GetProviderName_ByConfigSectionName();
            }
        }
        /// <summary>
        /// Haalt de connectionstring en providername uit de appsettings en zet KeepConnectionOpen
        /// </summary>
        /// <param name="configSectionName">Section in de Appsettings</param>
        /// <param name="keepConnectionOpen">KeepConnectionOpen</param>
        /// <param name="configFile_Path">Path van Appsettings file</param>
        /// <param name="configFile_Name">Name van Appsettings file</param>
        public DataAccessLayer(string configSectionName, bool keepConnectionOpen, string configFile_Path, string configFile_Name)
        {
            this.ConfigSectionName = configSectionName;
            this.ConnectionString = null;
            this.KeepConnectionOpen = keepConnectionOpen;
            this.ProviderName = null;
            this.ConfigFile_Path = configFile_Path;
            this.ConfigFile_Name = configFile_Name;

            // This is the same eager lookup as the other section-based constructors, but it reads
            // from configFile_Path + configFile_Name because the path was assigned just above.
            if (configSectionName != null)
            {
                GetConnectionString_ByConfigSectionName();
                GetProviderName_ByConfigSectionName();
            }
        }
        /// <summary>
        /// Neemt de connectionstring en providername mee
        /// </summary>
        /// <param name="connectionString">ConnectionString</param>
        /// <param name="providerName">ProviderName</param>
        public DataAccessLayer(string connectionString, string providerName)
        {
            this.ConfigSectionName = null;
            // Direct values bypass configuration entirely. ConfigSectionName stays null, so if
            // either value is passed as null, the lazy lookup fails on first use with the message
            // chain that ends in "Can't get configuration settings".
            this.ConnectionString = connectionString;
            this.KeepConnectionOpen = false;
            this.ProviderName = providerName;
        }
        /// <summary>
        /// Neemt de connectionstring en providername mee en zet KeepConnectionOpen
        /// </summary>
        /// <param name="connectionString">Connectionstring</param>
        /// <param name="providerName">ProviderName</param>
        /// <param name="keepConnectionOpen">KeepConnectionOpen</param>
        public DataAccessLayer(string connectionString, string providerName, bool keepConnectionOpen)
        {
            this.ConfigSectionName = null;
            this.ConnectionString = connectionString;
            // Both values are only stored here; nothing connects until the first data, schema or
            // transaction call.
            this.KeepConnectionOpen = keepConnectionOpen;
            this.ProviderName = providerName;
        }

        /// <summary>
        /// Assigned only by Check_Connection. It is read by every data and transaction method,
        /// closed by the Execute_ finally blocks, and disposed by Dispose.
        /// </summary>
        private DbConnection Connection
        {
            get { return _Connection; }
            set { _Connection = value; }
        }
        /// <summary>
        /// Created once by Check_Factory from ProviderName and reused to build the connection, data
        /// adapters and command builders. Dispose sets it back to null.
        /// </summary>
        private DbProviderFactory Factory { get; set; }
        /// <summary>
        /// Set by TransAction_Begin and attached to every command the Execute_ methods build, so
        /// their statements run inside that transaction. While it is null, commands run without
        /// one.
        /// </summary>
        private DbTransaction Transaction { get; set; }

        /// <summary>
        /// Read by each Execute_ method when it builds its command, so a change applies from the
        /// next call on.
        /// </summary>
        public int CommandTimeOut
        {
            get { return _CommandTimeOut; }
            set { _CommandTimeOut = value;  }
        }
        public string ConfigFile_Path
        {
            get { return _ConfigFile_Path; }
            // Normalizes the value to a trailing backslash so that plain concatenation with
            // ConfigFile_Name forms a full path: "cfg" becomes "cfg\", and "cfg\" is left
            // unchanged.
            set { _ConfigFile_Path = value.EndsWith("\\") ? value : value + "\\"; }
        }
        public string ConfigFile_Name { get; set; }
        public string ConfigSectionName { get; set; }
        public string ConnectionString { get; set; }
        public bool KeepConnectionOpen
        {
            get { return _KeepConnectionOpen; }
            set { _KeepConnectionOpen = value; }
        }
        /// <summary>
        /// Compared by exact, case-sensitive string in every switch. The three recognized values
        /// are the invariant names of SqlClient, OleDb and the Firebird client. Any other
        /// registered name still works for the Execute_ methods, but every schema method then
        /// returns its initial value and logs nothing.
        /// </summary>
        public string ProviderName { get; set; }

        /// <summary>
        /// At most one helper per provider name is created, lazily, by Create_DBFunctionsPropertie.
        /// Each helper has its own Exceptions list, which ExceptionHandeler fills and ExceptionLog
        /// reads or replaces.
        /// </summary>
        private DBFunctions_Access Access { get; set; }
        private DBFunctions_FireBird FireBird { get; set; }
        private DBFunctions_SQL SQL { get; set; }

        #region HELP methods
        /// <summary>
        /// Maakt de DBFunctions Property aan per ProviderName
        /// </summary>
        private void Create_DBFunctionsPropertie()
        {
            // Every schema method calls this right after Check_Connection, so _Connection already
            // holds a connection object when it is passed to a new helper. The null checks make
            // repeat calls do nothing, which keeps one helper and its error list for the object's
            // lifetime. An unrecognized ProviderName creates nothing.
            switch (ProviderName)
            {
                case "System.Data.SqlClient":

                    if (SQL == null)
                    {
                        // All three helper types receive references to this object's own
                        // connection, keep-open and timeout fields, not to copies held in
                        // properties.
                        SQL = new DBFunctions_SQL(ref _Connection, ref _KeepConnectionOpen, ref _CommandTimeOut);
                    }
                    break;
                case "System.Data.OleDb":

                    if (Access == null)
                    {
                        Access = new DBFunctions_Access(ref _Connection, ref _KeepConnectionOpen, ref _CommandTimeOut);
                    }
                    break;
                case "FirebirdSql.Data.FirebirdClient":

                    if (FireBird == null)
                    {
                        FireBird = new DBFunctions_FireBird(ref _Connection, ref _KeepConnectionOpen, ref _CommandTimeOut);
                    }
                    break;
            }
        }
        /// <summary>
        /// Haalt de connectionstring uit config.
        /// </summary>
        private void GetConnectionString_ByConfigSectionName()
        {
            // The mapped file is used only when a path was given; otherwise the application's own
            // connectionStrings section is read. Both branches index the collection by
            // ConfigSectionName. A name with no entry makes the indexer return null, so reading
            // ConnectionString throws a NullReferenceException. That exception escapes a
            // constructor, or is wrapped by Check_ConnectionString.
            if (ConfigFile_Path != null && ConfigSectionName != null)
            {
                ExeConfigurationFileMap exeMap = new ExeConfigurationFileMap();
                // ExeConfigFilename takes the full file path. For example, ConfigFile_Path "cfg\"
                // and ConfigFile_Name "app.config" give "cfg\app.config".
                exeMap.ExeConfigFilename = ConfigFile_Path + ConfigFile_Name;

                // ConfigurationUserLevel.None opens the file as given, without merging any
                // per-user settings. The file is opened again on every lookup, so constructing
                // with a path parses it twice: once here and once for the provider name.
                Configuration config = ConfigurationManager.OpenMappedExeConfiguration(exeMap, ConfigurationUserLevel.None);
                this.ConnectionString = config.ConnectionStrings.ConnectionStrings[this.ConfigSectionName].ConnectionString;
            }
            else
            {
                // ConfigurationManager caches the application's configuration sections for the
                // process, so unlike the mapped-file branch, edits to the running application's
                // config file are not seen here.
                this.ConnectionString = ConfigurationManager.ConnectionStrings[this.ConfigSectionName].ConnectionString;                
            }
        }
        /// <summary>
        /// Haalt de providername uit config.
        /// </summary>
        private void GetProviderName_ByConfigSectionName()
        {
            // Mirrors the connection-string lookup but reads the providerName attribute of the
            // same entry. The value found must be one of the three names the switches test, or the
            // schema methods do nothing.
            if (ConfigFile_Path != null && ConfigSectionName != null)
            {
                ExeConfigurationFileMap exeMap = new ExeConfigurationFileMap();
                exeMap.ExeConfigFilename = ConfigFile_Path + ConfigFile_Name;

                Configuration config = ConfigurationManager.OpenMappedExeConfiguration(exeMap, ConfigurationUserLevel.None);
                this.ProviderName = config.ConnectionStrings.ConnectionStrings[this.ConfigSectionName].ProviderName;
            }
            else
            {
                this.ProviderName = ConfigurationManager.ConnectionStrings[this.ConfigSectionName].ProviderName;               
            }
        }
        /// <summary>
        /// Dispose the DBFunctions
        /// </summary>
        public void Dispose()
        {   
            // Clearing the names and the factory means any later lazy lookup has to start again
            // from ConfigSectionName, which is cleared as well. The helpers and this exception
            // list are left untouched. Because ProviderName is now null, ExceptionLog(Show)
            // afterwards reports only this object's own list, since no helper case matches.
            Factory = null;
            ConfigSectionName = null;
            ConnectionString = null;
            ProviderName = null;

            if (Connection != null)
            {
                // Disposing the connection closes it if it is open. The field itself keeps its
                // reference.
                Connection.Dispose();
            }
        }
        #endregion

        #region ToString and ExceptionLog
        /// <summary>
        /// ToString Override, geeft een manual van functies terug
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns the fixed manual text rather than any state of the object, so string
            // concatenation and debugger displays show the manual.
            return Manual();
        }
        /// <summary>
        /// Geeft de hele manual terug, alle beschikbare functies van het dbfunctions object en het autosql object
        /// </summary>
        /// <returns></returns>
        public string Manual()
        {
            // Built only from fixed literals; nothing is derived from ProviderName or from the
            // helpers, so the text must be edited by hand whenever the public methods change. It
            // uses \r\n line breaks and tab indents, which suits console or text-box display.
            string manual = "";
            manual += "Availeble functions: \r\n";

            manual += "\r\n-------------------------------------------------------------------------------------------\r\n";
            manual += "    ---------------Functions-------------------------------------------------------------------\r\n";
            manual += "    -------------------------------------------------------------------------------------------\r\n";
            manual += "\t ToString \r\n";
            manual += "\t\t Returns: a DataAccesLayer class Manual\r\n";

            manual += "\r\n\t ExceptionLog(ExceptionLogOptions ExceptionLogOption) \r\n";
            manual += "\t\t Returns: a String with all Exceptions that occured if called with ExceptionLogOptions.Show as option\r\n";
            manual += "\t\t Returns: a emtpy string if called with ExceptionLogOptions.Clear as option\r\n";

            manual += "\r\n-------------------------------------------------------------------------------------------\r\n";
            manual += "    ---------------Data Functions--------------------------------------------------------------\r\n";
            manual += "    -------------------------------------------------------------------------------------------\r\n";
            manual += "\t NonQuery(Query): \r\n";
            manual += "\t\t Function for handling Insert, Update and Delete statements \r\n";
            manual += "\t\t Returns: NrOfRowsAffected \r\n";
            manual += "\t\t Returns: -1 if Exception occurs \r\n";
            manual += "\r\n\t Scalar(Query): \r\n";
            manual += "\t\t Returns: the value of the first row, first column \r\n";
            manual += "\t\t Returns: null if Exception occurs \r\n";
            manual += "\r\n\t Reader(Query) \r\n";
            manual += "\t\t Function for reading data (forward-only) \r\n";
            manual += "\t\t Returns: a DataReader object \r\n";
            manual += "\t\t Returns: null if Exception occurs \r\n";
            manual += "\r\n\t Adapter(Query): \r\n";
            manual += "\t\t Function for Selecting, Inserting, Updateing and Deleteing data \r\n";
            manual += "\t\t Returns: a DataAdapter object \r\n";
            manual += "\t\t Returns: null if Exception occurs \r\n";
            manual += "\r\n\t DataSet(Query): \r\n";
            manual += "\t\t Function for retrieving data, 1 or more tables at ones \r\n";
            manual += "\t\t Returns: a DataSet \r\n";
            manual += "\t\t Returns: null if Exception occurs \r\n";
            manual += "\r\n\t Table(Query): \r\n";
            manual += "\t\t Function for retrieving data, only 1 table at ones \r\n";
            manual += "\t\t Returns: a DataTable \r\n";
            manual += "\t\t Returns: null if Exception occurs \r\n";

            manual += "\r\n-------------------------------------------------------------------------------------------\r\n";
            manual += "    ---------------Column Functions------------------------------------------------------------\r\n";
            manual += "    -------------------------------------------------------------------------------------------\r\n";
            manual += "\t Column_Create(TableName, ColumnName, ColumnType, ColumnLengte, ColumnAllowsNull, CreateTableIfNotExists): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t Column_Create(TableName, ColumnName,ColumnType, ColumnLengte, ColumnAllowsNull, CreateTableIfNotExists, ColumnIsAutoNumber, Seed, Increment): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t Column_Alter(TableName, ColumnName,ColumnType, ColumnLengte, ColumnAllowsNull): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t Column_Alter(TableName, ColumnName,ColumnType, ColumnLengte, ColumnAllowsNull, ColumnIsAutoNumber, Seed, Increment): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t Column_Delete(TableName, ColumnName): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t Column_Rename(TableName, ColumnName, ColumnNameNew): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t Column_Exists(TableName, ColumnName): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t Column_List(TableName): \r\n";
            manual += "\t\t Returns: a List ColumnNames \r\n";

            manual += "\r\n-------------------------------------------------------------------------------------------\r\n";
            manual += "    ---------------Database Functions----------------------------------------------------------\r\n";
            manual += "    -------------------------------------------------------------------------------------------\r\n";
            manual += "\t Database_Create(): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t Database_Delete(): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t Database_Exists(): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t Database_List(Boolean ReturnDatabaseNameOnly): \r\n";
            manual += "\t\t Returns: a List of DatabaseNames with some extra info about the database is ReturnDatabaseNameOnly = false  \r\n";
            
            manual += "\r\n-------------------------------------------------------------------------------------------\r\n";
            manual += "    ---------------Index Functions-------------------------------------------------------------\r\n";
            manual += "    -------------------------------------------------------------------------------------------\r\n";
            manual += "\t Index_Create(TableName, IndexName, UNIQUE, params ColumnName): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t Index_Delete(TableName, IndexName): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t Index_Exists(TableName, IndexName): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t Index_List(TableName, ReturnIndexNameOnly): \r\n";
            manual += "\t\t Returns: a List IndexeNames with Column info if ReturnIndexNameOnly = false \r\n";

            manual += "\r\n-------------------------------------------------------------------------------------------\r\n";
            manual += "    ---------------PrimaryKey Functions--------------------------------------------------------\r\n";
            manual += "    -------------------------------------------------------------------------------------------\r\n";
            manual += "\t PrimaryKey_Create(TableName, KeyName, params ColumnName): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t PrimaryKey_Delete(TableName, KeyName): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t PrimaryKey_Exists(TableName): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t PrimaryKey_Exists(TableName, KeyName): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t PrimaryKey_List(TableName, ReturnKeyNameOnly): \r\n";
            manual += "\t\t Returns: a List PrimaryKey with Column info if ReturnKeyNameOnly = false \r\n";
            
            manual += "\r\n-------------------------------------------------------------------------------------------\r\n";
            manual += "    ---------------ForeignKey Functions--------------------------------------------------------\r\n";
            manual += "    -------------------------------------------------------------------------------------------\r\n";
            manual += "\t ForeignKey_Create(TableName, KeyName, ColumnName, ForeignTableName, ForeignColumnName): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t ForeignKey_Delete(TableName, KeyName): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t ForeignKey_Exists(TableName): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t ForeignKey_Exists(TableName, KeyName): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t ForeignKey_List(TableName, ReturnKeyNameOnly): \r\n";
            manual += "\t\t Returns: a List ForeignKey with Column info if ReturnKeyNameOnly = false \r\n";

            manual += "\r\n-------------------------------------------------------------------------------------------\r\n";
            manual += "    ---------------StoredProcedure Functions---------------------------------------------------\r\n";
            manual += "    -------------------------------------------------------------------------------------------\r\n";
            manual += "\t StoredProcedure_Create(StoredProcedureType, StoredProcedureName, Parameters, Statement, Where, GroupBy, Having, OrderBy): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t StoredProcedure_Create(StoredProcedureType, StoredProcedureName, Parameters, Statement, Columns, Values): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t StoredProcedure_Create(StoredProcedureType, StoredProcedureName, Parameters, Statement, SetStatements, Where): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t StoredProcedure_Delete(StoredProcedureName): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t StoredProcedure_Exists(StoredProcedureName): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t StoredProcedure_List(): \r\n";
            manual += "\t\t Returns: a List of StoredProcedures \r\n";

            manual += "\r\n-------------------------------------------------------------------------------------------\r\n";
            manual += "    ---------------Table Functions-------------------------------------------------------------\r\n";
            manual += "    -------------------------------------------------------------------------------------------\r\n";
            manual += "\t Table_Create(TableName, ColumnName,ColumnType, ColumnLengte, ColumnAllowsNull): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t Table_Create(TableName, ColumnName,ColumnType, ColumnLengte, ColumnAllowsNull, ColumnIsAutoNumber, Seed, Increment): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t Table_Delete(TableName): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t Table_Rename(TableName, TabelNameNew): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t Table_Exists(TableName): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t Table_List(): \r\n";
            manual += "\t\t Returns: a List Tables \r\n";

            manual += "\r\n-------------------------------------------------------------------------------------------\r\n";
            manual += "    ---------------View Functions--------------------------------------------------------------\r\n";
            manual += "    -------------------------------------------------------------------------------------------\r\n";
            manual += "\t View_Create(ViewName, Statement): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t View_Delete(ViewName): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t View_Rename(ViewName, ViewNameNew): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t View_Exists(ViewName): \r\n";
            manual += "\t\t Returns: a Boolean \r\n";
            manual += "\r\n\t View_List(): \r\n";
            manual += "\t\t Returns: a List Views \r\n";

            return manual;
        }
        /// <summary>
        /// Geeft alle Exceptions terug, met optie om deze te clearen
        /// </summary>
        /// <param name="ExceptionLogOption"></param>
        /// <returns></returns>
        public string ExceptionLog(ExceptionLogOptions ExceptionLogOption)
        {
            // Holds the report text. It stays empty for Clear and for Show when there is nothing
            // to report.
            string ExceptionString = "";

            switch (ExceptionLogOption)
            {
                // Clear empties this list through List<Exception>.Clear. It then gives the active
                // helper a new empty list instead of clearing the old one, so any other reference
                // to the old list keeps its contents. Only the helper matching the current
                // ProviderName is reset.
                case ExceptionLogOptions.Clear:
                    Clear();
                    switch (ProviderName)
                    {
                        case "System.Data.SqlClient":
                            if (SQL != null) { SQL.Exceptions = new List<Exception>(); }
                            break;
                        case "System.Data.OleDb":
                            if (Access != null) { Access.Exceptions = new List<Exception>(); }
                            break;
                        case "FirebirdSql.Data.FirebirdClient":
                            if (FireBird != null) { FireBird.Exceptions = new List<Exception>(); }
                            break;
                    } 
                    break;
                case ExceptionLogOptions.Show:

                    // Each stored exception is rethrown and caught only to pick a branch by its
                    // runtime type. Catch clauses are tried in order, so the provider-specific
                    // types must stay above catch (Exception), which the compiler also enforces.
                    foreach (Exception ex in this)
                    {
                        try
                        {
                            throw ex;
                        }
                        catch (SqlException e)
                        {
                            // A SqlException adds the server name in parentheses. Entries are
                            // joined with no separator: "Timeout expired" from server "db1"
                            // followed by "Bad value" gives "Timeout expired(db1)Bad value".
                            ExceptionString += e.Message + "(" + e.Server + ")";
                        }
                        catch (OleDbException e)
                        {
                            ExceptionString += e.Message;
                        }
                        catch (FbException e)
                        {
                            ExceptionString += e.Message;
                        }
                        catch (Exception e)
                        {
                            ExceptionString += e.Message;
                        }
                    }
                    // After this object's own entries, the text from the helper matching the
                    // current ProviderName is appended; that helper's ExceptionLog method decides
                    // its format. Helpers created under an earlier provider name are not
                    // consulted.
                    switch (ProviderName)
                    {
                        case "System.Data.SqlClient":
                            if (SQL != null) { ExceptionString += SQL.ExceptionLog(); }
                            break;
                        case "System.Data.OleDb":
                            if (Access != null) { ExceptionString += Access.ExceptionLog(); }
                            break;
                        case "FirebirdSql.Data.FirebirdClient":
                            if (FireBird != null) { ExceptionString += FireBird.ExceptionLog(); }
                            break;
                    }

                    break;
            }        

            return ExceptionString;
        }
        #endregion

        #region transactions

        /// <summary>
        /// Does not call Check_Connection, so Connection must already exist and be open. In
        /// practice this means KeepConnectionOpen is true and an earlier Execute_ call opened the
        /// connection. A null connection throws here, and providers such as SqlClient refuse to
        /// begin on a closed one; either way the method logs the error and returns false.
        /// </summary>
        public bool TransAction_Begin(IsolationLevel isolationLevel)
        {
            bool Value = false;

            try
            {
                // From here on, every Execute_ call attaches this transaction to its command. With
                // KeepConnectionOpen false, the finally block of the next Execute_ call closes the
                // connection, and closing the connection ends the transaction.
                Transaction = Connection.BeginTransaction(isolationLevel);
                Value = true;
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Requires a Transaction set by TransAction_Begin. A null Transaction throws a
        /// NullReferenceException, which ExceptionHandeler records and which is reported as false.
        /// </summary>
        public bool TransAction_Commit()
        {
            bool Value = false;

            try
            {
                Transaction.Commit();
                Value = true;
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// The error from a failed rollback, for example on a connection already closed, goes
        /// through ExceptionHandeler. It lands in the current provider's helper list if that helper
        /// exists, and in this list otherwise.
        /// </summary>
        public bool TransAction_RollBack()
        {
            bool Value = false;

            try
            {
                Transaction.Rollback();
                Value = true;
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }

        #endregion

        #region datafunctions

        #region HELP methods
        /// <summary>
        /// Checkt of de connectie object bestaat en creert deze zo nodig
        /// </summary>
        private void Check_Connection()
        {
            // Builds the connection at most once per object: the factory first, then the
            // connection string, then the connection itself. Because Connection is tested first,
            // later changes to ConnectionString or ProviderName have no effect on an existing
            // connection. Each Check_ method rethrows with its own prefix, so a missing
            // configuration yields the message "Can't create connection\r\nCan't create
            // factory\r\nCan't get providername\r\nCan't get configuration settings". Only the
            // messages are carried along, not the inner exceptions.
            try
            {
                if (Connection != null)
                {
                    return;
                }

                Check_Factory();
                Check_ConnectionString();

                Connection = Factory.CreateConnection();
                // The connection is created but not opened here; each Execute_ method opens it
                // when needed.
                Connection.ConnectionString = ConnectionString;
            }
            catch (Exception ex)
            {
                throw new Exception("Can't create connection" + "\r\n" + ex.Message);
            }
        }
        /// <summary>
        /// Checkt of de Factory object bestaat en creert deze zo nodig
        /// </summary>
        private void Check_Factory()
        {
            // The Factory null check means the provider name is resolved only once; after the
            // first success, later changes to ProviderName are ignored until Dispose clears
            // Factory.
            try
            {
                if (Factory != null)
                {
                    return;
                }

                Check_ProviderName();

                // DbProviderFactories.GetFactory looks the invariant name up among the registered
                // providers. A name that is not registered throws, and the exception is wrapped
                // with the "Can't create factory" prefix.
                Factory = DbProviderFactories.GetFactory(ProviderName);
            }
            catch (Exception ex)
            {
                throw new Exception("Can't create factory" + "\r\n" + ex.Message);
            }
        }
        /// <summary>
        /// Checkt of de ProviderName object bestaat en creert deze zo nodig
        /// </summary>
        private void Check_ProviderName()
        {
            // A ProviderName given directly is used as is. Only when it is null does
            // ConfigSectionName become required and the config entry get read.
            try
            {
                if (ProviderName != null)
                {
                    return;
                }

                Check_ConfigSectionName();
                GetProviderName_ByConfigSectionName();
            }
            catch (Exception ex)
            {
                throw new Exception("Can't get providername" + "\r\n" + ex.Message);
            }
        }
        /// <summary>
        /// Checkt of de ConnectionString object bestaat en creert deze zo nodig
        /// </summary>
        private void Check_ConnectionString()
        {
            try
            {
                // As with the provider name, a string given directly wins. The two values can
                // therefore come from different sources, for example a direct ProviderName
                // combined with a connection string read from config.
                if (ConnectionString != null)
                {
                    return;
                }

                Check_ConfigSectionName();
                GetConnectionString_ByConfigSectionName();
            }
            catch (Exception ex)
            {
                throw new Exception("Can't get connectionstring" + "\r\n" + ex.Message);
            }
        }
        /// <summary>
        /// Checkt of het opgegeven Configsectionname bestaat
        /// </summary>
        private void Check_ConfigSectionName()
        {
            // The innermost check. When no source is configured, its message ends every chain that
            // the wrappers above it build.
            if (ConfigSectionName == null)
            {
                throw new Exception("Can't get configuration settings");
            }
        }
        #endregion

        #region data execution methods
        /// <summary>
        /// Voert insert, update, delete queries uit
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        public int Execute_NonQuery(string Query)
        {
            // Starts at 0 and becomes the provider's affected-row count, or -1 on any failure.
            // SqlClient also returns -1 for statements other than insert, update and delete, so -1
            // alone does not prove a failure; ExceptionLog tells the cases apart.
            int NrOfrrows = 0;            

            try
            {
                // A failure here carries the Check_ chain message. Like every error in this
                // method, it is added to this list directly rather than through ExceptionHandeler.
                Check_Connection();

                // The command is disposed on exit. The shared connection is not; only the finally
                // block below may close it.
                using (DbCommand command = Connection.CreateCommand())
                {
                    command.CommandTimeout = CommandTimeOut;
                    command.CommandText = Query;
                    // Attaching Transaction is what enlists the statement in a transaction begun
                    // by TransAction_Begin. SqlClient throws if a command without it runs on a
                    // connection that has a pending local transaction.
                    command.Transaction = Transaction;
                    

                    // Only a Closed state triggers Open, so a connection left open by an earlier
                    // call with KeepConnectionOpen true is reused as is.
                    if (Connection.State == ConnectionState.Closed)
                    {
                        Connection.Open();
                    }

                    NrOfrrows = command.ExecuteNonQuery();                        
                }
            }
            catch (Exception ex)
            {
                NrOfrrows = -1;
                // These errors go to this object's own list, so ExceptionLog(Show) lists them
                // before the helper's entries.
                Add(ex);
            }
            finally
            {
                // Runs after both success and failure. Connection is still null when
                // Check_Connection failed, hence the null test. With KeepConnectionOpen true, the
                // connection stays open until Dispose.
                if (Connection != null && KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                {
                    Connection.Close();
                }
            }

            return NrOfrrows;
        }
        /// <summary>
        /// Geeft de waarde van eerste gegevensrij, eerste kolom uit een Result set terug.
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        public string Execute_Scalar(string Query)
        {
            object Value = null;

            try
            {
                Check_Connection();

                using (DbCommand command = Connection.CreateCommand())
                {
                    command.CommandTimeout = CommandTimeOut;
                    command.CommandText = Query;
                    command.Transaction = Transaction;

                    if (Connection.State == ConnectionState.Closed)
                    {
                        Connection.Open();
                    }

                    // ExecuteScalar returns the first column of the first row and ignores
                    // everything else; an empty result gives null.
                    Value = command.ExecuteScalar();
                }
            }
            catch (Exception ex)
            {
                Value = null;
                Add(ex);
            }
            finally
            {
                if (Connection != null && KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                {
                    Connection.Close();
                }
            }

            // Convert.ToString turns null and DBNull into an empty string, so a failure, an empty
            // result and a NULL value all return the same thing. Other values are formatted with
            // the current culture: 3.5m comes back as "3,5" under a Dutch culture.
            return Convert.ToString(Value);
        }
        /// <summary>
        /// Maakt een datareader aan. WILL NOT CLOSE, you are responsible for closing
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        public DbDataReader Execute_Reader(string Query)
        {
            DbDataReader Value = null;

            try
            {
                Check_Connection();

                // There is no using block here, because the returned reader still depends on the
                // command; the braces below are only a plain block.
                DbCommand command = Connection.CreateCommand();
                {
                    command.CommandTimeout = CommandTimeOut;
                    command.CommandText = Query;
                    command.Transaction = Transaction;

                    if (Connection.State == ConnectionState.Closed)
                    {
                        Connection.Open();
                    }

                    // With KeepConnectionOpen false, CommandBehavior.CloseConnection makes closing
                    // the reader close the connection, which is how the connection is released
                    // after a successful call. With true, the connection stays open after the
                    // reader closes. The caller must close or dispose the reader, and should not
                    // call other methods on this object before doing so, because they share the
                    // connection and their finally blocks may close it under the reader.
                    Value = command.ExecuteReader(KeepConnectionOpen ? CommandBehavior.Default : CommandBehavior.CloseConnection);
                }
            }
            catch (Exception ex)
            {
                Value = null;
                Add(ex);
            }
            finally
            {
                // The Value == null test leaves the connection open on success so the reader can
                // still read; the connection is closed here only after a failure.
                if (Value == null && Connection != null && KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                {
                    Connection.Close();
                }
            }

            return Value;
        }
        /// <summary>
        /// Maakt een DbDataAdapter object aan
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        public DbDataAdapter Execute_Adapter(string Query)
        {
            DbDataAdapter adapter = null;

            try
            {
                Check_Connection();

                DbCommand command = Connection.CreateCommand();
                command.CommandTimeout = CommandTimeOut;
                command.CommandText = Query;
                command.Transaction = Transaction;
                command.Connection = Connection;

                // The connection is opened before the command builder runs, because generating the
                // insert, update and delete commands reads the schema of the select's result from
                // the database.
                if (Connection.State == ConnectionState.Closed)
                {
                    Connection.Open();
                }

                // The returned adapter and its commands belong to the caller and are not disposed
                // here. They reference the shared connection, and Fill or Update open and close it
                // themselves when it is closed.
                adapter = Factory.CreateDataAdapter();
                adapter.SelectCommand = command;

                DbCommandBuilder commandBuilder = Factory.CreateCommandBuilder();
                commandBuilder.DataAdapter = adapter;

                // Generation needs a select from a single table that returns a primary key or
                // unique column. Otherwise GetUpdateCommand or GetDeleteCommand throws, and the
                // whole method returns null with the error logged.
                adapter.InsertCommand = commandBuilder.GetInsertCommand();
                adapter.UpdateCommand = commandBuilder.GetUpdateCommand();
                adapter.DeleteCommand = commandBuilder.GetDeleteCommand();
            }
            catch (Exception ex)
            {
                adapter = null;
                Add(ex);
            }
            finally
            {
                // On success too, the connection is closed here when KeepConnectionOpen is false;
                // the adapter reopens it by itself when used later.
                if (Connection != null && KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                {
                    Connection.Close();
                }
            }

            return adapter;
        }
        /// <summary>
        /// Maakt een DataSet aan
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        public DataSet Execute_DataSet(string Query)
        {
            // Starts as an empty DataSet and is replaced by null on failure, so a null result
            // always comes with a logged error.
            DataSet ds = new DataSet();

            try
            {
                Check_Connection();

                using (DbCommand command = Connection.CreateCommand())
                {
                    command.CommandTimeout = CommandTimeOut;
                    command.CommandText = Query;
                    command.Transaction = Transaction;

                    if (Connection.State == ConnectionState.Closed)
                    {
                        Connection.Open();
                    }

                    // The adapter is disposed right after Fill; the filled DataSet does not depend
                    // on it.
                    using (DbDataAdapter Adapter = Factory.CreateDataAdapter())
                    {
                        Adapter.SelectCommand = command;
                        // Each result set of a multi-statement query becomes its own table, named
                        // Table, Table1, Table2 and so on. For example, "SELECT 1; SELECT 2" fills
                        // two tables.
                        Adapter.Fill(ds);
                    }
                }
            }
            catch (Exception ex)
            {
                ds = null;
                Add(ex);
            }
            finally
            {
                if (Connection != null && KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                {
                    Connection.Close();
                }
            }

            return ds;
        }
        /// <summary>
        /// Maakt een DataTable aan
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        public DataTable Execute_Table(string Query)
        {
            DataTable table = new DataTable();

            try
            {
                Check_Connection();

                using (DbCommand command = Connection.CreateCommand())
                {
                    command.CommandTimeout = CommandTimeOut;
                    command.CommandText = Query;
                    command.Transaction = Transaction;

                    if (Connection.State == ConnectionState.Closed)
                    {
                        Connection.Open();
                    }

                    using (DbDataAdapter Adapter = Factory.CreateDataAdapter())
                    {
                        Adapter.SelectCommand = command;
                        // Fill with a DataTable loads only the first result set and ignores any
                        // later ones, unlike Execute_DataSet.
                        Adapter.Fill(table);
                    }
                }
            }
            catch (Exception ex)
            {
                // Null means failure. A query that returns no rows still gives a table with its
                // columns and zero rows.
                table = null;
                Add(ex);
            }
            finally
            {
                if (Connection != null && KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                {
                    Connection.Close();
                }
            }

            return table;
        }
        #endregion

        #region create update alter delete columns
        /// <summary>
        /// Maakt een column aan in een tabel als deze nog niet bestaat, optioneel kan de tabel ook aangemaakt worden als deze nog niet bestaat
        /// </summary>
        /// <param name="ColumnType"></param>
        /// <param name="ColumnLengte"></param>
        /// <param name="ColumnAllowsNull"></param>
        /// <param name="CreateTableIfNotExists"></param>
        /// <returns></returns>
        public bool Column_Create(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull, bool CreateTableIfNotExists)
        {
            bool Value = false;

            try
            {
                // The pattern shared by every schema method below: ensure the connection object
                // exists, create the helper for the provider, then forward the arguments
                // unchanged. Errors go through ExceptionHandeler and produce false. A ProviderName
                // outside the three cases leaves Value at false and logs nothing.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.Column_Create(TableName, ColumnName, ColumnType, ColumnLengte, ColumnAllowsNull, CreateTableIfNotExists);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.Column_Create(TableName, ColumnName, ColumnType, ColumnLengte, ColumnAllowsNull, CreateTableIfNotExists);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.Column_Create(TableName, ColumnName, ColumnType, ColumnLengte, ColumnAllowsNull, CreateTableIfNotExists);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Maakt een column aan in een tabel als deze nog niet bestaat, optioneel kan de tabel ook aangemaakt worden als deze nog niet bestaat
        /// </summary>
        /// <param name="ColumnType"></param>
        /// <param name="ColumnLengte"></param>
        /// <param name="ColumnAllowsNull"></param>
        /// <param name="CreateTableIfNotExists"></param>
        /// <param name="ColumnIsAutoNumber"></param>
        /// <param name="Seed"></param>
        /// <param name="Increment"></param>
        /// <returns></returns>
        public bool Column_Create(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull, bool CreateTableIfNotExists, bool ColumnIsAutoNumber, int Seed, int Increment)
        {
            bool Value = false;

            try
            {
                // This overload adds ColumnIsAutoNumber, Seed and Increment, which are passed on
                // unchanged; how each database expresses them is up to its helper.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.Column_Create(TableName, ColumnName, ColumnType, ColumnLengte, ColumnAllowsNull, CreateTableIfNotExists, ColumnIsAutoNumber, Seed, Increment);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.Column_Create(TableName, ColumnName, ColumnType, ColumnLengte, ColumnAllowsNull, CreateTableIfNotExists, ColumnIsAutoNumber, Seed, Increment);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.Column_Create(TableName, ColumnName, ColumnType, ColumnLengte, ColumnAllowsNull, CreateTableIfNotExists, ColumnIsAutoNumber, Seed, Increment);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// pas het datatype van een kolom aan
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="ColumnName"></param>
        /// <param name="ColumnType"></param>
        /// <param name="ColumnLengte"></param>
        /// <param name="ColumnAllowsNull"></param>
        /// <returns></returns>
        public bool Column_Alter(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull)
        {
            bool Value = false;

            try
            {
                // The connection object is created but not opened before the helper runs; any
                // opening needed for the change is left to the helper.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.Column_Alter(TableName, ColumnName, ColumnType, ColumnLengte, ColumnAllowsNull);                       
                        break;
                    case "System.Data.OleDb":
                        Value = Access.Column_Alter(TableName, ColumnName, ColumnType, ColumnLengte, ColumnAllowsNull);                        
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.Column_Alter(TableName, ColumnName, ColumnType, ColumnLengte, ColumnAllowsNull);                        
                        break;
                }                
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// pas het datatype van een kolom aan en set identity
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="ColumnName"></param>
        /// <param name="ColumnType"></param>
        /// <param name="ColumnLengte"></param>
        /// <param name="ColumnAllowsNull"></param>
        /// <param name="ColumnIsAutoNumber"></param>
        /// <param name="Seed"></param>
        /// <param name="Increment"></param>
        /// <returns></returns>
        public bool Column_Alter(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull, bool ColumnIsAutoNumber, int Seed, int Increment)
        {
            bool Value = false;

            try
            {
                // Same routing as the short Column_Alter. The compiler picks the overload by
                // argument count: five arguments choose the one without the auto-number settings.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.Column_Alter(TableName, ColumnName, ColumnType, ColumnLengte, ColumnAllowsNull, ColumnIsAutoNumber, Seed, Increment);                      
                        break;
                    case "System.Data.OleDb":
                        Value = Access.Column_Alter(TableName, ColumnName, ColumnType, ColumnLengte, ColumnAllowsNull, ColumnIsAutoNumber, Seed, Increment);                       
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.Column_Alter(TableName, ColumnName, ColumnType, ColumnLengte, ColumnAllowsNull, ColumnIsAutoNumber, Seed, Increment);                      
                        break;
                }                
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Verwijderd een kolom
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="ColumnName"></param>
        /// <returns></returns>
        public bool Column_Delete(string TableName, string ColumnName)
        {
            bool Value = false;

            try
            {
                // The table and column names reach the helper exactly as given, with no checks or
                // quoting at this level.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.Column_Delete(TableName, ColumnName);                        
                        break;
                    case "System.Data.OleDb":
                       Value = Access.Column_Delete(TableName, ColumnName);                        
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.Column_Delete(TableName, ColumnName);
                        break;
                }                
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Hernoemt een Kolom (Column)
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="ColumnName"></param>
        /// <param name="ColumnNameNew"></param>
        /// <returns></returns>
        public bool Column_Rename(string TableName, string ColumnName, string ColumnNameNew)
        {
            bool Value = false;

            try
            {
                // On false, the column keeps its old name as far as this method can tell; the
                // reason is in ExceptionLog.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.Column_Rename(TableName, ColumnName, ColumnNameNew);                      
                        break;
                    case "System.Data.OleDb":
                        Value = Access.Column_Rename(TableName, ColumnName, ColumnNameNew);                        
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.Column_Rename(TableName, ColumnName, ColumnNameNew);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Geeft aan of een column bestaat
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="ColumnName"></param>
        /// <returns></returns>
        public bool Column_Exists(string TableName, string ColumnName)
        {
            bool Value = false;

            try
            {
                // False means either that the column is absent or that the check itself failed;
                // only ExceptionLog tells the two apart. The same holds for every _Exists method
                // below.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.Column_Exists(TableName, ColumnName);                      
                        break;
                    case "System.Data.OleDb":
                        Value = Access.Column_Exists(TableName, ColumnName);                       
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.Column_Exists(TableName, ColumnName);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Geef een List<string/> terug van ColumnNames
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public List<string> Column_List(string TableName)
        {
            List<string> Value = new List<string>();

            try
            {
                // List methods have three outcomes: the helper's list on success, null after an
                // error, and the empty list created above when the provider name matches no case.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.Column_List(TableName);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.Column_List(TableName);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.Column_List(TableName);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = null;
            }

            return Value;
        }
        #endregion

        #region create update alter delete databases
        /// <summary>
        /// Creert de database als deze nog niet bestaat 
        /// </summary>
        public bool Database_Create()
        {
            bool Value = false;

            try
            {
                // Check_Connection only builds the connection object and never opens it, so these
                // database calls reach the helper even when the target database does not exist
                // yet.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.Database_Create();
                        break;
                    case "System.Data.OleDb":
                        Value = Access.Database_Create();
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.Database_Create();
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Verwijderd de database
        /// </summary>
        /// <returns></returns>
        public bool Database_Delete()
        {
            bool Value = false;

            try
            {
                // The provider name alone picks the helper; the database it acts on is whatever
                // the helper derives from the shared connection.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.Database_Delete();
                        break;
                    case "System.Data.OleDb":
                        Value = Access.Database_Delete();
                        break;
                    case "FirebirdSql.Data.FirebirdClient": 
                        Value = FireBird.Database_Delete();
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Geeft aan of de database bestaat
        /// </summary>
        /// <returns></returns>
        public bool Database_Exists()
        {
            bool Value = false;

            try
            {
                // Like the other _Exists methods, a false return covers both a missing database
                // and a failed check.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.Database_Exists();                       
                        break;
                    case "System.Data.OleDb":
                        Value = Access.Database_Exists();                        
                        break;
                    case "FirebirdSql.Data.FirebirdClient":                  
                        Value = FireBird.Database_Exists();                        
                        break;
                }                
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Geeft een List<string/> terug van DatabaseNames
        /// </summary>
        /// <param name="ReturnDatabaseNameOnly"></param>
        /// <returns></returns>
        public List<string> Database_List(bool ReturnDatabaseNameOnly)
        {
            List<string> Value = new List<string>();

            try
            {
                // ReturnDatabaseNameOnly is forwarded unchanged; with false, the manual describes
                // the entries as carrying extra information besides the name.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.Database_List(ReturnDatabaseNameOnly);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.Database_List(ReturnDatabaseNameOnly);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.Database_List(ReturnDatabaseNameOnly);
                        break;
                }                
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = null;
            }

            return Value;
        }
        #endregion

        #region create update alter delete indexs

        /// <summary>
        /// Maakt een index aan op een kolom
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="IndexName"></param>
        /// <param name="UNIQUE"></param>
        /// <param name="ColumnName"></param>
        /// <returns></returns>
        public bool Index_Create(string TableName, string IndexName, bool UNIQUE, params string[] ColumnName)
        {
            bool Value = false;

            try
            {
                // ColumnName is a params array. Index_Create("Orders", "IX_Orders", true,
                // "CustomerId", "Date") passes {"CustomerId", "Date"}, and passing no column names
                // gives an empty array, not null.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.Index_Create(TableName, IndexName, UNIQUE, ColumnName);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.Index_Create(TableName, IndexName, UNIQUE, ColumnName);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.Index_Create(TableName, IndexName, UNIQUE, ColumnName);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Verwijderd een index
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="IndexName"></param>
        /// <returns></returns>
        public bool Index_Delete(string TableName, string IndexName)
        {
            bool Value = false;

            try
            {
                // Both the table name and the index name are passed on, so the helper receives the
                // table even on providers where index names are unique database-wide.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.Index_Delete(TableName, IndexName);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.Index_Delete(TableName, IndexName);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.Index_Delete(TableName, IndexName);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Geeft aan of de index bestaat
        /// </summary>
        /// <param name="IndexName"></param>
        /// <returns></returns>
        public bool Index_Exists(string TableName, string IndexName)
        {
            bool Value = false;

            try
            {
                // Looks the index up by its name; Index_Exists_ByColumnName below checks by column
                // instead.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.Index_Exists(TableName, IndexName);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.Index_Exists(TableName, IndexName);                        
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.Index_Exists(TableName, IndexName);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Geeft aan of de index bestaat
        /// </summary>
        /// <param name="ColumnName"></param>
        /// <returns></returns>
        public bool Index_Exists_ByColumnName(string TableName, string ColumnName)
        {
            bool Value = false;

            try
            {
                // Asks whether any index covers the given column, whatever its name. It appears in
                // neither the manual nor the index section of ToString.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.Index_Exists_ByColumnName(TableName, ColumnName);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.Index_Exists_ByColumnName(TableName, ColumnName);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.Index_Exists_ByColumnName(TableName, ColumnName);
                        break;
                }                
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Geef een List<string/> terug van IndexNames
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public List<string> Index_List(string TableName, bool ReturnIndexNameOnly)
        {
            List<string> Value = new List<string>();

            try
            {
                // With ReturnIndexNameOnly false, the manual describes each entry as including
                // column information.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.Index_List(TableName, ReturnIndexNameOnly);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.Index_List(TableName, ReturnIndexNameOnly);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.Index_List(TableName, ReturnIndexNameOnly);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = null;
            }

            return Value;
        }
        #endregion

        #region create update alter delete PrimaryKeys

        /// <summary>
        /// Maakt een primarykey aan op een kolom
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="KeyName"></param>
        /// <param name="ColumnName"></param>
        /// <returns></returns>
        public bool PrimaryKey_Create(string TableName, string KeyName, params string[] ColumnName)
        {
            bool Value = false;

            try
            {
                // As with Index_Create, the key columns come as a params array:
                // PrimaryKey_Create("Orders", "PK_Orders", "Id", "Line") builds a two-column key
                // from {"Id", "Line"}.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.PrimaryKey_Create(TableName, KeyName, ColumnName);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.PrimaryKey_Create(TableName, KeyName, ColumnName);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.PrimaryKey_Create(TableName, KeyName, ColumnName);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Verwijderd een primarykey
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="KeyName"></param>
        /// <returns></returns>
        public bool PrimaryKey_Delete(string TableName, string KeyName)
        {
            bool Value = false;

            try
            {
                // The key is identified by both table and key name; both go to the helper
                // unchanged.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.PrimaryKey_Delete(TableName, KeyName);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.PrimaryKey_Delete(TableName, KeyName);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.PrimaryKey_Delete(TableName, KeyName);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Geeft aan of de primarykey bestaat
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public bool PrimaryKey_Exists(string TableName)
        {
            bool Value = false;

            try
            {
                // This overload asks only whether the table has any primary key; the overload
                // taking KeyName checks for a specific one.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.PrimaryKey_Exists(TableName);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.PrimaryKey_Exists(TableName);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.PrimaryKey_Exists(TableName);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Geeft aan of de primarykey bestaat
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="KeyName"></param>
        /// <returns></returns>
        public bool PrimaryKey_Exists(string TableName, string KeyName)
        {
            bool Value = false;

            try
            {
                // Overload resolution picks this version when a second string is passed, so a null
                // KeyName still selects it rather than the one-argument form.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.PrimaryKey_Exists(TableName, KeyName);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.PrimaryKey_Exists(TableName, KeyName);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.PrimaryKey_Exists(TableName, KeyName);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Geef een List<string/> terug van PrimaryKeys
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="ReturnKeyNameOnly"></param>
        /// <returns></returns>
        public List<string> PrimaryKey_List(string TableName, bool ReturnKeyNameOnly)
        {
            List<string> Value = new List<string>();

            try
            {
                // The same three-way result as the other list methods: a list, null on error, or
                // an empty list for an unmatched provider.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.PrimaryKey_List(TableName, ReturnKeyNameOnly);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.PrimaryKey_List(TableName, ReturnKeyNameOnly);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.PrimaryKey_List(TableName, ReturnKeyNameOnly);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = null;
            }

            return Value;
        }
        #endregion

        #region create update alter delete ForeignKeys

        /// <summary>
        /// Maakt een foreignkey aan op een kolom
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="KeyName"></param>
        /// <param name="ColumnName"></param>
        /// <param name="ForeignTableName"></param>
        /// <param name="ForeignColumnName"></param>
        /// <returns></returns>
        public bool ForeignKey_Create(string TableName, string KeyName, string ColumnName, string ForeignTableName, string ForeignColumnName)
        {
            bool Value = false;

            try
            {
                // All five arguments are strings and positional, so swapping, for example,
                // TableName and ForeignTableName still compiles. The order is: table, key name,
                // column, referenced table, referenced column.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.ForeignKey_Create(TableName, KeyName, ColumnName, ForeignTableName, ForeignColumnName);                       
                        break;
                    case "System.Data.OleDb":
                        Value = Access.ForeignKey_Create(TableName, KeyName, ColumnName, ForeignTableName, ForeignColumnName);                        
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.ForeignKey_Create(TableName, KeyName, ColumnName, ForeignTableName, ForeignColumnName);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Verwijderd een foreignkey
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="KeyName"></param>
        /// <returns></returns>
        public bool ForeignKey_Delete(string TableName, string KeyName)
        {
            bool Value = false;

            try
            {
                // Removes the key by name from the given table; the referenced table is not
                // needed.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.ForeignKey_Delete(TableName, KeyName);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.ForeignKey_Delete(TableName, KeyName);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.ForeignKey_Delete(TableName, KeyName);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Geeft aan of de foreignkey bestaat
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public bool ForeignKey_Exists(string TableName)
        {
            bool Value = false;

            try
            {
                // This overload asks only whether the table has any foreign key; the two-argument
                // form checks for one named key.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.ForeignKey_Exists(TableName);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.ForeignKey_Exists(TableName);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.ForeignKey_Exists(TableName);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Geeft aan of de foreignkey bestaat
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="KeyName"></param>
        /// <returns></returns>
        public bool ForeignKey_Exists(string TableName, string KeyName)
        {
            bool Value = false;

            try
            {
                // A false result here does not distinguish a missing key from a missing table or a
                // failed query.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.ForeignKey_Exists(TableName, KeyName);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.ForeignKey_Exists(TableName, KeyName);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.ForeignKey_Exists(TableName, KeyName);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Geef een List<string/> terug van ForeignKeys
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="ReturnKeyNameOnly"></param>
        /// <returns></returns>
        public List<string> ForeignKey_List(string TableName, bool ReturnKeyNameOnly)
        {
            List<string> Value = new List<string>();

            try
            {
                // With ReturnKeyNameOnly false, the manual describes each entry as including
                // column information.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.ForeignKey_List(TableName, ReturnKeyNameOnly);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.ForeignKey_List(TableName, ReturnKeyNameOnly);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.ForeignKey_List(TableName, ReturnKeyNameOnly);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = null;
            }

            return Value;
        }
        #endregion

        #region create update alter delete StoredProcedures
        /// <summary>
        /// Creeert een select,delete storedprocedure, StoredProcedureType =  SELECT,DELETE
        /// </summary>
        /// <param name="StoredProcedureType"></param>
        /// <param name="StoredProcedureName"></param>
        /// <param name="Parameters"></param>
        /// <param name="Statement"></param>
        /// <param name="Where"></param>
        /// <param name="GroupBy"></param>
        /// <param name="Having"></param>
        /// <param name="OrderBy"></param>
        /// <returns></returns>
        public bool StoredProcedure_Create(StoredProcedureTypes StoredProcedureType, string StoredProcedureName, string[] Parameters, string[] ReturnsParameters, string Statement, string Where, string GroupBy, string Having, string OrderBy)
        {
            bool Value = false;

            try
            {
                // Used for SELECT and DELETE procedures. Parameters and ReturnsParameters are
                // arrays passed straight through; Where, GroupBy, Having and OrderBy are single
                // clause strings, forwarded as given.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.StoredProcedure_Create(StoredProcedureType, StoredProcedureName, Parameters, ReturnsParameters, Statement,  Where, GroupBy, Having, OrderBy);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.StoredProcedure_Create(StoredProcedureType, StoredProcedureName, Parameters, ReturnsParameters, Statement, Where, GroupBy, Having, OrderBy);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.StoredProcedure_Create(StoredProcedureType, StoredProcedureName, Parameters, ReturnsParameters, Statement, Where, GroupBy, Having, OrderBy);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Creeert een insert storedprocedure, StoredProcedureType = INSERT
        /// </summary>
        /// <param name="StoredProcedureType"></param>
        /// <param name="StoredProcedureName"></param>
        /// <param name="Parameters"></param>
        /// <param name="Statement"></param>
        /// <param name="Columns"></param>
        /// <param name="Values"></param>
        /// <returns></returns>
        public bool StoredProcedure_Create(StoredProcedureTypes StoredProcedureType, string StoredProcedureName, string[] Parameters, string Statement, string[] Columns, string[] Values)
        {
            bool Value = false;

            try
            {
                // Used for INSERT procedures. The next overload has the same leading parameters
                // and differs only in its last argument, string[] here versus string there, so a
                // call passing null last is ambiguous and will not compile without a cast.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.StoredProcedure_Create(StoredProcedureType, StoredProcedureName, Parameters, Statement, Columns, Values);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.StoredProcedure_Create(StoredProcedureType, StoredProcedureName, Parameters, Statement, Columns, Values);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.StoredProcedure_Create(StoredProcedureType, StoredProcedureName, Parameters, Statement, Columns, Values);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Creeert een update storedprocedure, StoredProcedureType = UPDATE
        /// </summary>
        /// <param name="StoredProcedureType"></param>
        /// <param name="StoredProcedureName"></param>
        /// <param name="Parameters"></param>
        /// <param name="Statement"></param>
        /// <param name="SetStatements"></param>
        /// <param name="Where"></param>
        /// <returns></returns>
        public bool StoredProcedure_Create(StoredProcedureTypes StoredProcedureType, string StoredProcedureName, string[] Parameters, string Statement, string[] SetStatements, string Where)
        {
            bool Value = false;

            try
            {
                // Used for UPDATE procedures, with one array entry per SetStatements item and a
                // single Where string.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.StoredProcedure_Create(StoredProcedureType, StoredProcedureName, Parameters, Statement, SetStatements, Where);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.StoredProcedure_Create(StoredProcedureType, StoredProcedureName, Parameters, Statement, SetStatements, Where);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.StoredProcedure_Create(StoredProcedureType, StoredProcedureName, Parameters, Statement, SetStatements, Where);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Verwijderd een storedprocedure
        /// </summary>
        /// <param name="StoredProcedureName"></param>
        /// <returns></returns>
        public bool StoredProcedure_Delete(string StoredProcedureName)
        {
            bool Value = false;

            try
            {
                // Removes the procedure by name alone; no type or parameters are needed.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.StoredProcedure_Delete(StoredProcedureName);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.StoredProcedure_Delete(StoredProcedureName);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.StoredProcedure_Delete(StoredProcedureName);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Geeft aan of de StoredProcedure bestaat
        /// </summary>
        /// <param name="StoredProcedureName"></param>
        /// <returns></returns>
        public bool StoredProcedure_Exists(string StoredProcedureName)
        {
            bool Value = false;

            try
            {
                // The name is the only key for the lookup, so overloads or schemas are not told
                // apart at this level.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.StoredProcedure_Exists(StoredProcedureName);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.StoredProcedure_Exists(StoredProcedureName);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.StoredProcedure_Exists(StoredProcedureName);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Geef een List<string/> terug van StoredProcedures
        /// </summary>
        /// <returns></returns>
        public List<string> StoredProcedure_List()
        {
            List<string> Value = new List<string>();

            try
            {
                // Takes no arguments; the helper decides which procedures are listed.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.StoredProcedure_List();
                        break;
                    case "System.Data.OleDb":
                        Value = Access.StoredProcedure_List();
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.StoredProcedure_List();
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = null;
            }

            return Value;
        }
        #endregion

        #region create update alter delete Tables
        /// <summary>
        /// Maakt een tabel aan
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="ColumnName"></param>
        /// <param name="ColumnType"></param>
        /// <param name="ColumnLengte"></param>
        /// <param name="ColumnAllowsNull"></param>
        /// <returns></returns>
        public bool Table_Create(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull)
        {
            bool Value = false;

            try
            {
                // Creates a table with exactly one column, described by the same column arguments
                // as Column_Create; further columns need Column_Create afterwards.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.Table_Create(TableName, ColumnName, ColumnType, ColumnLengte, ColumnAllowsNull);                       
                        break;
                    case "System.Data.OleDb":
                        Value = Access.Table_Create(TableName, ColumnName, ColumnType, ColumnLengte, ColumnAllowsNull);                      
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.Table_Create(TableName, ColumnName, ColumnType, ColumnLengte, ColumnAllowsNull);                       
                        break;
                }                
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Maakt een tabel aan
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="ColumnName"></param>
        /// <param name="ColumnType"></param>
        /// <param name="ColumnLengte"></param>
        /// <param name="ColumnAllowsNull"></param>
        /// <param name="ColumnIsAutoNumber"></param>
        /// <param name="Seed"></param>
        /// <param name="Increment"></param>
        /// <returns></returns>
        public bool Table_Create(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull, bool ColumnIsAutoNumber, int Seed, int Increment)
        {
            bool Value = false;

            try
            {
                // The auto-number variant, selected by its eight arguments, forwards
                // ColumnIsAutoNumber, Seed and Increment for that first column.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.Table_Create(TableName, ColumnName, ColumnType, ColumnLengte, ColumnAllowsNull, ColumnIsAutoNumber, Seed, Increment);                       
                        break;
                    case "System.Data.OleDb":
                        Value = Access.Table_Create(TableName, ColumnName, ColumnType, ColumnLengte, ColumnAllowsNull, ColumnIsAutoNumber, Seed, Increment);                        
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.Table_Create(TableName, ColumnName, ColumnType, ColumnLengte, ColumnAllowsNull, ColumnIsAutoNumber, Seed, Increment);                       
                        break;
                }               
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Verwijderd een tabel (Met daarbij alle kolommen en dan tabel zelf)
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public bool Table_Delete(string TableName)
        {
            bool Value = false;

            try
            {
                // The table name is the only input; whatever else is dropped with the table is
                // decided by the helper.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.Table_Delete(TableName);                        
                        break;
                    case "System.Data.OleDb":
                        Value = Access.Table_Delete(TableName);                        
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.Table_Delete(TableName);
                        break;
                }                
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Hernoemt een tabel
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="TabelNameNew"></param>
        /// <returns></returns>
        public bool Table_Rename(string TableName, string TabelNameNew)
        {
            bool Value = false;

            try
            {
                // TabelNameNew is passed unchanged as the new name.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.Table_Rename(TableName, TabelNameNew);                       
                        break;
                    case "System.Data.OleDb":
                        Value = Access.Table_Rename(TableName, TabelNameNew);                       
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.Table_Rename(TableName, TabelNameNew);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Geeft aan of de Tabel bestaat
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public bool Table_Exists(string TableName)
        {
            bool Value = false;

            try
            {
                // As with the other _Exists methods, false does not distinguish an absent table
                // from an error.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.Table_Exists(TableName);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.Table_Exists(TableName);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.Table_Exists(TableName);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Geef een List<string/> terug van Tables
        /// </summary>
        /// <returns></returns>
        public List<string> Table_List()
        {
            List<string> Value = new List<string>();

            try
            {
                // The list comes back as produced by the helper, with no sorting or filtering
                // here.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.Table_List();
                        break;
                    case "System.Data.OleDb":
                        Value = Access.Table_List();
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.Table_List();
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = null;
            }

            return Value;
        }
        #endregion

        #region create update alter delete Views

        /// <summary>
        /// Maakt een View aan
        /// </summary>
        /// <param name="ViewName"></param>
        /// <param name="Statement"></param>
        /// <returns></returns>
        public bool View_Create(string ViewName, string Statement)
        {
            bool Value = false;

            try
            {
                // Statement is forwarded as the view's query text exactly as the caller wrote it.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.View_Create(ViewName, Statement);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.View_Create(ViewName, Statement);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.View_Create(ViewName, Statement);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Verwijderd een view
        /// </summary>
        /// <param name="ViewName"></param>
        /// <returns></returns>
        public bool View_Delete(string ViewName)
        {
            bool Value = false;

            try
            {
                // Drops the view by name; tables it reads from are not touched by this method.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.View_Delete(ViewName);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.View_Delete(ViewName);                        
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.View_Delete(ViewName);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Hernoemt een view
        /// </summary>
        /// <param name="ViewName"></param>
        /// <param name="ViewNameNew"></param>
        /// <returns></returns>
        public bool View_Rename(string ViewName, string ViewNameNew)
        {
            bool Value = false;

            try
            {
                // ViewNameNew is passed on as given, just like TabelNameNew in Table_Rename.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.View_Rename(ViewName, ViewNameNew);                        
                        break;
                    case "System.Data.OleDb":
                        Value = Access.View_Rename(ViewName, ViewNameNew);                        
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.View_Rename(ViewName, ViewNameNew);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Geeft aan of de view bestaat
        /// </summary>
        /// <param name="ViewName"></param>
        /// <returns></returns>
        public bool View_Exists(string ViewName)
        {
            bool Value = false;

            try
            {
                // The result is true only if the helper both ran successfully and found the view.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.View_Exists(ViewName);
                        break;
                    case "System.Data.OleDb":
                        Value = Access.View_Exists(ViewName);
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.View_Exists(ViewName);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = false;
            }

            return Value;
        }
        /// <summary>
        /// Geef een List<string/> terug van Views
        /// </summary>
        /// <returns></returns>
        public List<string> View_List()
        {
            List<string> Value = new List<string>();

            try
            {
                // This is the last schema method. Like the others, it runs Check_Connection and
                // Create_DBFunctionsPropertie first, then turns a caught error into a null result.
                Check_Connection();
                Create_DBFunctionsPropertie();

                switch (ProviderName)
                {
                    case "System.Data.SqlClient":
                        Value = SQL.View_List();
                        break;
                    case "System.Data.OleDb":
                        Value = Access.View_List();
                        break;
                    case "FirebirdSql.Data.FirebirdClient":
                        Value = FireBird.View_List();
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandeler(ex);
                Value = null;
            }

            return Value;
        }

        #endregion
        #endregion

        private void ExceptionHandeler(Exception ex)
        {
            // Routes an error to the Exceptions list of the helper for the current provider when
            // that helper exists, and to this list otherwise. This is why failures raised before
            // Create_DBFunctionsPropertie ran, such as a failed Check_Connection, still show up in
            // ExceptionLog.
            switch (ProviderName)
            {
                case "System.Data.SqlClient":
                    // Each branch adds the exception to exactly one list, so ExceptionLog(Show),
                    // which reads both lists, reports each error once.
                    if (SQL != null) { SQL.Exceptions.Add(ex); } else { Add(ex); }
                    break;
                case "System.Data.OleDb":
                    if (Access != null) { Access.Exceptions.Add(ex); } else { Add(ex); }
                    break;
                case "FirebirdSql.Data.FirebirdClient":
                    if (FireBird != null) { FireBird.Exceptions.Add(ex); } else { Add(ex); }
                    break;
            }
        }
    }
}

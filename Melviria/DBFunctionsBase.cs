/*
 * Provides a base implementation of a database schema-helper interface over one shared
 * DbConnection. A few operations run through ADO.NET GetSchema queries or generated DDL: checking
 * and listing tables, columns and views, dropping columns, tables and views, creating views, and
 * testing that the connection opens. Every other operation records an "isn't available" exception
 * and returns false or null. Errors raised inside each method's try block are appended to
 * Exceptions rather than thrown, and ExceptionLog later joins their messages. Each working method
 * opens the connection only when it is closed and, unless KeepConnectionOpen is set, closes it
 * again in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;
using FirebirdSql.Data.FirebirdClient;
using System.Xml.Serialization;

namespace Melviria
{
    /// <summary>
    /// Abstract, so a concrete subclass must exist; it supplies ConvertColumnType and may override
    /// any of the virtual operations, whose base versions either do generic ADO.NET work or just
    /// report unavailability.
    /// </summary>
    internal abstract class DBFunctionsBase : iDBFunctions
    {
        #region Properties

        /// <summary>
        /// Copied onto the CommandTimeout of each DbCommand built here (Column_Delete,
        /// Table_Delete, View_Create, View_Delete); the GetSchema calls do not use it.
        /// </summary>
        public int CommandTimeOut { get; set; }
        /// <summary>
        /// Shared by every method; each checks its State before use, so callers may pass it open or
        /// closed.
        /// </summary>
        public DbConnection Connection { get; set; }
        /// <summary>
        /// When false, every working method closes the connection in its finally block; when true,
        /// the connection stays open after the first call that opens it.
        /// </summary>
        public bool KeepConnectionOpen { get; set; }
        /// <summary>
        /// Errors collect here instead of propagating; no method in this class removes entries, so
        /// the list grows across calls until a caller clears or replaces it.
        /// </summary>
        public List<Exception> Exceptions { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// The ref modifiers change nothing here: the two values and the connection reference are
        /// copied into properties, so assigning a new value to the caller's variables later has no
        /// effect, though the connection object itself is shared.
        /// </summary>
        public DBFunctionsBase(ref DbConnection connection, ref bool keepConnectionOpen, ref int commandTimeOut)
        {
            Connection = connection;
            KeepConnectionOpen = keepConnectionOpen;
            CommandTimeOut = commandTimeOut;
            Exceptions = new List<Exception>();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Builds one string from all collected exceptions, appended with no separator between
        /// entries; an empty list yields an empty string.
        /// </summary>
        public string ExceptionLog()
        {
            string msg = "";
            foreach (Exception ex in Exceptions)
            {
                try
                {
                    // Rethrowing lets the catch clauses below pick a branch by runtime type; every
                    // exception lands in one of them, because the last clause catches Exception.
                    throw ex;
                }
                catch (SqlException sqlEx)
                {
                    // SQL Server errors also carry the server name, e.g. Message "Timeout" from
                    // server "DB1" appends "Timeout(DB1)".
                    msg += sqlEx.Message + "(" + sqlEx.Server + ")";
                }
                catch (OleDbException oleEx)
                {
                    msg += oleEx.Message;
                }
                catch (FbException fbEx)
                {
                    msg += fbEx.Message;
                }
                catch (Exception ex2)
                {
                    msg += ex2.Message;
                }
            }
            return msg;
        }
        
        /// <summary>
        /// Abstract, so each subclass must map a ColumnTypes value to its own type text; no method
        /// in this class calls it.
        /// </summary>
        public abstract string ConvertColumnType(ColumnTypes ColumnType);

        /// <summary>
        /// The base version records an exception and returns false; a subclass must override it for
        /// a column to be created.
        /// </summary>
        public virtual bool Column_Create(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull, bool CreateTableIfNotExists)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("Column_Create isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Overload that adds auto-number settings (Seed, Increment); the base behaviour is the
        /// same as the shorter overload's.
        /// </summary>
        public virtual bool Column_Create(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull, bool CreateTableIfNotExists, bool ColumnIsAutoNumber, int Seed, int Increment)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("Column_Create isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// The base version records an exception and returns false; only an override can change a
        /// column.
        /// </summary>
        public virtual bool Column_Alter(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("Column_Alter isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Auto-number variant of Column_Alter with the same base behaviour of recording an
        /// exception and returning false.
        /// </summary>
        public virtual bool Column_Alter(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull, bool ColumnIsAutoNumber, int Seed, int Increment)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("Column_Alter isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Drops a column only after confirming that both the table and the column exist; the
        /// reason for any refusal or failure goes to Exceptions and the method returns false.
        /// </summary>
        public virtual bool Column_Delete(string TableName, string ColumnName)
        {
            bool returnValue = false;
            try
            {
                // Both checks run before either is tested; Column_Exists also returns false when
                // the table is missing, so the table test comes first to give the more precise
                // message.
                bool tableExists = Table_Exists(TableName);
                bool columnExists = Column_Exists(TableName, ColumnName);
                if (!tableExists)
                    throw new Exception("Can not delete Column:" + ColumnName + ", because Table:" + TableName + " doesn't exist ");
                if (!columnExists)
                    throw new Exception("Can not delete Column:" + ColumnName + ", because it doesn't exist in Table:" + TableName);

                // Needed even though the checks above opened the connection, since each of them
                // closes it again in its finally block when KeepConnectionOpen is false.
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();
                using (DbCommand myCommand = Connection.CreateCommand())
                {
                    myCommand.CommandTimeout = CommandTimeOut;
                    // Firebird takes a bare DROP, other providers DROP COLUMN: for table "T" and
                    // column "C" this gives "ALTER TABLE T DROP C" on an FbConnection and "ALTER
                    // TABLE T DROP COLUMN C" otherwise.
                    myCommand.CommandText = "ALTER TABLE " + TableName + (Connection is FbConnection ? " DROP " : " DROP COLUMN ") + ColumnName;
                    myCommand.ExecuteNonQuery();
                    returnValue = true;
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            finally
            {
                // Closes only when the caller didn't ask to keep it open, and skips Close when the
                // connection is already closed.
                if (!KeepConnectionOpen)
                    if (Connection.State != ConnectionState.Closed)
                        Connection.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// Asks the provider's Columns schema collection for rows matching the table and column;
        /// any row means true.
        /// </summary>
        public virtual bool Column_Exists(string TableName, string ColumnName)
        {
            bool returnValue = false;
            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();
                // Restriction order is catalog, schema, table, column; the null entries leave
                // catalog and schema unrestricted, so a match in any schema counts.
                using (DataTable myDataTable = Connection.GetSchema("Columns", new string[] { null, null, TableName, ColumnName }))
                {
                    returnValue = myDataTable.Rows.Count == 0 ? false : true;
                }
            }
            catch (Exception ex)
            {
                // A failed schema query also yields false, so a false result alone doesn't tell
                // "absent" from "error"; check Exceptions to distinguish them.
                Exceptions.Add(ex);
                returnValue = false;
            }
            finally
            {
                if (!KeepConnectionOpen)
                    if (Connection.State != ConnectionState.Closed)
                        Connection.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// The base version records an exception and returns false.
        /// </summary>
        public virtual bool Column_Rename(string TableName, string ColumnName, string ColumnNameNew)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("Column_Rename isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Returns an empty list when the table has no matching columns, but null when anything
        /// fails, so callers must test for null before iterating.
        /// </summary>
        public virtual List<string> Column_List(string TableName)
        {
            List<string> returnValue = new List<string>();
            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();
                // Only the table restriction is set, so every column of every same-named table
                // across schemas is returned.
                using (DataTable myDataTable = Connection.GetSchema("Columns", new string[] { null, null, TableName, null }))
                {
                    // Depends on the provider's schema table having a COLUMN_NAME column; if it
                    // has none, the indexer throws and the method returns null.
                    foreach (DataRow myRow in myDataTable.Rows)
                        returnValue.Add(myRow["COLUMN_NAME"].ToString());
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = null;
            }
            finally
            {
                if (!KeepConnectionOpen)
                    if (Connection.State != ConnectionState.Closed)
                        Connection.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// The base version records an exception and returns false.
        /// </summary>
        public virtual bool Database_Create()
        {
            bool returnValue = false;
            try
            {
                throw new Exception("Database_Create isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// The base version records an exception and returns false.
        /// </summary>
        public virtual bool Database_Delete()
        {
            bool returnValue = false;
            try
            {
                throw new Exception("Database_Delete isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Treats a successful open as proof that the database exists; any open failure, such as
        /// bad credentials or an unreachable server, also gives false.
        /// </summary>
        public virtual bool Database_Exists()
        {
            bool returnValue = false;
            try
            {
                // With KeepConnectionOpen set and the connection already open, nothing is
                // contacted and the method returns true.
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();
                returnValue = true;
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            finally
            {
                if (!KeepConnectionOpen)
                    if (Connection.State != ConnectionState.Closed)
                        Connection.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// The base version records an exception and returns null rather than an empty list.
        /// </summary>
        public virtual List<string> Database_List(bool ReturnDatabaseNameOnly)
        {
            List<string> returnValue = null;
            try
            {
                throw new Exception("Database_List isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = null;
            }
            return returnValue;
        }

        /// <summary>
        /// The base version records an exception and returns false; ColumnName takes any number of
        /// columns through params.
        /// </summary>
        public virtual bool Index_Create(string TableName, string IndexName, bool UNIQUE, params string[] ColumnName)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("Index_Create isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// The base version records an exception and returns false.
        /// </summary>
        public virtual bool Index_Delete(string TableName, string IndexName)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("Index_Delete isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// The base version records an exception and returns false, so callers can't rely on it to
        /// test for an index.
        /// </summary>
        public virtual bool Index_Exists(string TableName, string IndexName)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("Index_Exists isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// The base version records an exception and returns false.
        /// </summary>
        public virtual bool Index_Exists_ByColumnName(string TableName, string ColumnName)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("Index_Exists_ByColumnName isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// The base version records an exception and returns null.
        /// </summary>
        public virtual List<string> Index_List(string TableName, bool ReturnIndexNameOnly)
        {
            List<string> returnValue = null;
            try
            {
                throw new Exception("Index_List isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = null;
            }
            return returnValue;
        }

        /// <summary>
        /// The base version records an exception and returns false.
        /// </summary>
        public virtual bool PrimaryKey_Create(string TableName, string KeyName, params string[] ColumnName)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("PrimaryKey_Create isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// The base version records an exception and returns false.
        /// </summary>
        public virtual bool PrimaryKey_Delete(string TableName, string KeyName)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("PrimaryKey_Delete isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// The base version records an exception and returns false.
        /// </summary>
        public virtual bool PrimaryKey_Exists(string TableName)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("PrimaryKey_Exists isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Overload naming a specific key; the base version records an exception and returns false.
        /// </summary>
        public virtual bool PrimaryKey_Exists(string TableName, string KeyName)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("PrimaryKey_Exists isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// The base version records an exception and returns null.
        /// </summary>
        public virtual List<string> PrimaryKey_List(string TableName, bool ReturnKeyNameOnly)
        {
            List<string> returnValue = null;
            try
            {
                throw new Exception("PrimaryKey_List isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = null;
            }
            return returnValue;
        }

        /// <summary>
        /// The base version records an exception and returns false.
        /// </summary>
        public virtual bool ForeignKey_Create(string TableName, string KeyName, string ColumnName, string ForeignTableName, string ForeignColumnName)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("ForeignKey_Create isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// The base version records an exception and returns false.
        /// </summary>
        public virtual bool ForeignKey_Delete(string TableName, string KeyName)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("ForeignKey_Delete isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// The base version records an exception and returns false.
        /// </summary>
        public virtual bool ForeignKey_Exists(string TableName)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("ForeignKey_Exists isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Overload naming a specific key; the base version records an exception and returns false.
        /// </summary>
        public virtual bool ForeignKey_Exists(string TableName, string KeyName)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("ForeignKey_Exists isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// The base version records an exception and returns null.
        /// </summary>
        public virtual List<string> ForeignKey_List(string TableName, bool ReturnKeyNameOnly)
        {
            List<string> returnValue = null;
            try
            {
                throw new Exception("ForeignKey_List isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = null;
            }
            return returnValue;
        }

        /// <summary>
        /// Overload taking Where, GroupBy, Having and OrderBy clauses; the base version records an
        /// exception and returns false.
        /// </summary>
        public virtual bool StoredProcedure_Create(StoredProcedureTypes StoredProcedureType, string StoredProcedureName, string[] Parameters, string[] ReturnsParameters, string Statement, string Where, string GroupBy, string Having, string OrderBy)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("StoredProcedure_Create isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Overload taking column and value arrays; the base version records an exception and
        /// returns false.
        /// </summary>
        public virtual bool StoredProcedure_Create(StoredProcedureTypes StoredProcedureType, string StoredProcedureName, string[] Parameters, string Statement, string[] Columns, string[] Values)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("StoredProcedure_Create isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Overload taking SET statements and a Where clause; the base version records an exception
        /// and returns false.
        /// </summary>
        public virtual bool StoredProcedure_Create(StoredProcedureTypes StoredProcedureType, string StoredProcedureName, string[] Parameters, string Statement, string[] SetStatements, string Where)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("StoredProcedure_Create isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// The base version records an exception and returns false.
        /// </summary>
        public virtual bool StoredProcedure_Delete(string StoredProcedureName)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("StoredProcedure_Delete isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// The base version records an exception and returns false.
        /// </summary>
        public virtual bool StoredProcedure_Exists(string StoredProcedureName)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("StoredProcedure_Exists isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// The base version records an exception and returns null.
        /// </summary>
        public virtual List<string> StoredProcedure_List()
        {
            List<string> returnValue = null;
            try
            {
                throw new Exception("StoredProcedure_List isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = null;
            }
            return returnValue;
        }

        /// <summary>
        /// The base version records an exception and returns false; Column_Create, which can take
        /// CreateTableIfNotExists, is likewise unavailable here.
        /// </summary>
        public virtual bool Table_Create(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("Table_Create isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Auto-number variant of Table_Create with the same base behaviour.
        /// </summary>
        public virtual bool Table_Create(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull, bool ColumnIsAutoNumber, int Seed, int Increment)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("Table_Create isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Drops a table after confirming that it exists, returning false with the reason in
        /// Exceptions when it doesn't or the command fails.
        /// </summary>
        public virtual bool Table_Delete(string TableName)
        {
            bool returnValue = false;
            try
            {
                // Table_Exists may close the connection on its way out, which is why the open
                // check follows it.
                if (!Table_Exists(TableName))
                    throw new Exception("Can not delete Table:" + TableName + " because it doesn't exist");
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();
                using (DbCommand myCommand = Connection.CreateCommand())
                {
                    myCommand.CommandTimeout = CommandTimeOut;
                    // The table name goes into the text as given, e.g. "Orders" gives "DROP TABLE
                    // Orders".
                    myCommand.CommandText = "DROP TABLE " + TableName;
                    myCommand.ExecuteNonQuery();
                    returnValue = true;
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            finally
            {
                if (!KeepConnectionOpen)
                    if (Connection.State != ConnectionState.Closed)
                        Connection.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// The base version records an exception and returns false.
        /// </summary>
        public virtual bool Table_Rename(string TableName, string TabelNameNew)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("Table_Rename isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Asks the provider's Tables schema collection for rows with this table name; any row
        /// means true, and a failed query also means false.
        /// </summary>
        public virtual bool Table_Exists(string TableName)
        {
            bool returnValue = false;
            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();
                // Restriction order is catalog, schema, table name, table type; the null type
                // means views may also match if the provider lists them here.
                using (DataTable myDataTable = Connection.GetSchema("Tables", new string[] { null, null, TableName, null }))
                {
                    returnValue = myDataTable.Rows.Count == 0 ? false : true;
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            finally
            {
                if (!KeepConnectionOpen)
                    if (Connection.State != ConnectionState.Closed)
                        Connection.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// Lists the TABLE_NAME of every row in the unrestricted Tables collection; an empty result
        /// gives an empty list, a failure gives null.
        /// </summary>
        public virtual List<string> Table_List()
        {
            List<string> returnValue = new List<string>();
            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();
                // No restrictions, so the result holds whatever the provider includes in this
                // collection across all schemas.
                using (DataTable myDataTable = Connection.GetSchema("Tables"))
                {
                    foreach (DataRow myRow in myDataTable.Rows)
                        returnValue.Add(myRow["TABLE_NAME"].ToString());
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                // Null rather than a partial list: names gathered before the failure are
                // discarded.
                returnValue = null;
            }
            finally
            {
                if (!KeepConnectionOpen)
                    if (Connection.State != ConnectionState.Closed)
                        Connection.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// Creates a view only when no view of that name already exists; Statement becomes the
        /// view's query.
        /// </summary>
        public virtual bool View_Create(string ViewName, string Statement)
        {
            bool returnValue = false;
            try
            {
                // The existence check runs first and may close the connection, so the open check
                // below is still needed.
                if (View_Exists(ViewName))
                    throw new Exception("Can not create View:" + ViewName + " because it exists already");
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();
                using (DbCommand myCommand = Connection.CreateCommand())
                {
                    myCommand.CommandTimeout = CommandTimeOut;
                    // Name and query are joined as given, e.g. View_Create("V", "SELECT 1") runs
                    // "CREATE VIEW V AS SELECT 1".
                    myCommand.CommandText = "CREATE VIEW " + ViewName + " AS " + Statement;
                    myCommand.ExecuteNonQuery();
                    returnValue = true;
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            finally
            {
                if (!KeepConnectionOpen)
                    if (Connection.State != ConnectionState.Closed)
                        Connection.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// Drops a view after confirming that it exists; a missing view records an exception and
        /// returns false.
        /// </summary>
        public virtual bool View_Delete(string ViewName)
        {
            bool returnValue = false;
            try
            {
                // Like the other drop methods, this relies on View_Exists, whose own errors also
                // come back as false and so surface here as the "doesn't exist" message.
                if (!View_Exists(ViewName))
                    throw new Exception("Can not delete View:" + ViewName + " because it doesn't exist");
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();
                using (DbCommand myCommand = Connection.CreateCommand())
                {
                    myCommand.CommandTimeout = CommandTimeOut;
                    myCommand.CommandText = "DROP VIEW " + ViewName;
                    myCommand.ExecuteNonQuery();
                    returnValue = true;
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            finally
            {
                if (!KeepConnectionOpen)
                    if (Connection.State != ConnectionState.Closed)
                        Connection.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// The base version records an exception and returns false.
        /// </summary>
        public virtual bool View_Rename(string ViewName, string ViewNameNew)
        {
            bool returnValue = false;
            try
            {
                throw new Exception("View_Rename isn't available");
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Asks the provider's Views schema collection for rows with this view name; any row means
        /// true, an error or no match means false.
        /// </summary>
        public virtual bool View_Exists(string ViewName)
        {
            bool returnValue = false;
            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();
                // Only three restrictions are given, catalog, schema and view name, so any schema
                // matches.
                using (DataTable myDataTable = Connection.GetSchema("Views", new string[] { null, null, ViewName }))
                {
                    returnValue = myDataTable.Rows.Count == 0 ? false : true;
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            finally
            {
                if (!KeepConnectionOpen)
                    if (Connection.State != ConnectionState.Closed)
                        Connection.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// Lists every view name the provider reports; an empty list when there are none, null on
        /// failure.
        /// </summary>
        public virtual List<string> View_List()
        {
            List<string> returnValue = new List<string>();
            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();
                using (DataTable myDataTable = Connection.GetSchema("Views"))
                {
                    // Reads the VIEW_NAME column; a provider whose Views collection names it
                    // differently makes the indexer throw, so the method returns null.
                    foreach (DataRow myRow in myDataTable.Rows)
                        returnValue.Add(myRow["VIEW_NAME"].ToString());
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = null;
            }
            finally
            {
                if (!KeepConnectionOpen)
                    if (Connection.State != ConnectionState.Closed)
                        Connection.Close();
            }
            return returnValue;
        }

        #endregion

    }
}

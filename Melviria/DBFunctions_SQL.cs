/*
 * Performs schema changes and catalog lookups on SQL Server by building T-SQL text, or querying
 * ADO.NET schema collections, and running it on the connection shared through DBFunctionsBase.
 * Each database method opens the connection only if it is closed, runs its command with
 * CommandTimeOut, and in finally closes it unless KeepConnectionOpen is true. Every create, alter,
 * rename and delete method first runs an existence check. The checks in this class close the
 * connection the same way, so callers test Connection.State again afterwards. Exceptions raised in
 * the try blocks, including those thrown for failed checks, go to Exceptions, and the caller sees
 * false, or null from list methods.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;

namespace Melviria
{
    /// <summary>
    /// Declares no fields of its own. The connection, the close flag, the timeout and the
    /// Exceptions list it works with come from DBFunctionsBase. Every method here therefore shares
    /// them, and the connection's open or closed state carries over from one call to the next.
    /// </summary>
    class DBFunctions_SQL : DBFunctionsBase, iDBFunctions
    {
        /// <summary>
        /// All three values are passed by reference to the base constructor. This constructor does
        /// nothing else with them.
        /// </summary>
        public DBFunctions_SQL(ref DbConnection connection, ref bool keepConnectionOpen, ref int commandTimeOut)
            : base(ref connection, ref keepConnectionOpen, ref commandTimeOut)
        { 
        }

        #region iDBFunctions Members

        /// <summary>
        /// Adds one column. If the table is missing and CreateTableIfNotExists allows it, the table
        /// is created around that column. Returns true only after the CREATE TABLE or ALTER TABLE
        /// ... ADD command runs without error.
        /// </summary>
        public override bool Column_Create(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull, bool CreateTableIfNotExists)
        {
            // Starts false, so any path that never reaches ExecuteNonQuery reports failure.
            bool returnValue = false;
            try
            {
                // Both lookups run before either result is tested, so even a missing table costs a
                // Column_Exists call.
                bool tableExists = Table_Exists(TableName);

                bool columnExists = Column_Exists(TableName, ColumnName);

                // This throw is caught by the method's own catch below. A duplicate column
                // therefore ends as an entry in Exceptions and a false result, not as an exception
                // reaching the caller.
                if (columnExists)
                    throw new Exception("Can not create Column:" + ColumnName + ", because it exists already");

                // This is the only combination refused up front: the table is missing and creating
                // it is not permitted. On this path the flag embedded in the message always reads
                // False.
                if (!tableExists && !CreateTableIfNotExists)
                    throw new Exception("Can not create Column:" + ColumnName + ", because Table:" + TableName + " doesn't exist and parameter CreateTableIfNotExists = " + CreateTableIfNotExists.ToString());

                // tableExists keeps the value read at the start. When this branch creates the
                // table, the ADD branch below does not run, so exactly one of the two commands
                // executes.
                if (!tableExists)
                {
                    if (CreateTableIfNotExists)
                    {
                        // Opened only now, after the checks, and only when closed, so a connection
                        // the caller kept open is reused as it is.
                        if (Connection.State == ConnectionState.Closed)
                            Connection.Open();

                        using (DbCommand cmd = Connection.CreateCommand())
                        {
                            cmd.CommandTimeout = CommandTimeOut;
                            // Example: Orders, Code, String, length 10, nulls not allowed gives
                            // "CREATE TABLE Orders(Code VARCHAR (10) NOT NULL)". The length is
                            // added only for ColumnTypes.String, because ConvertColumnType returns
                            // a bare VARCHAR for it. Text already carries (MAX), and other types
                            // get no length.
                            cmd.CommandText = "CREATE TABLE " + TableName + "("
                                                              + ColumnName + " "
                                                              + ConvertColumnType(ColumnType)
                                                              + " " + (ColumnType == ColumnTypes.String ? "(" + ColumnLengte + ") " : "")
                                                              + (ColumnAllowsNull ? "NULL" : "NOT NULL") + ")";
                            cmd.ExecuteNonQuery();
                            returnValue = true;
                        }
                    }
                }
                if (tableExists)
                {
                    if (Connection.State == ConnectionState.Closed)
                        Connection.Open();

                    using (DbCommand cmd = Connection.CreateCommand())
                    {
                        cmd.CommandTimeout = CommandTimeOut;
                        // Builds the same column definition as the CREATE branch, without the
                        // surrounding parentheses. Example: Qty, Integer, nulls allowed gives
                        // "ALTER TABLE Orders ADD Qty INTEGER NULL".
                        cmd.CommandText = "ALTER TABLE " + TableName + " ADD "
                                                              + ColumnName + " "
                                                              + ConvertColumnType(ColumnType)
                                                              + " " + (ColumnType == ColumnTypes.String ? "(" + ColumnLengte + ") " : "")
                                                              + (ColumnAllowsNull ? "NULL" : "NOT NULL");
                        cmd.ExecuteNonQuery();
                        returnValue = true;
                    }

                }
            }
            catch (Exception ex)
            {
                // Deliberate throws above and provider errors both land here. The exception is
                // kept in Exceptions for the caller to inspect, and the result is set to false.
                Exceptions.Add(ex);
                returnValue = false;
            }
            finally
            {
                // Runs on success and on failure. With KeepConnectionOpen false, the connection is
                // closed even if the caller had it open before the call. With it true, a
                // connection this method opened stays open.
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// Overload that can make the new column an identity column. In that case only the type and
        /// "IDENTITY(seed,increment)" follow the name: length and null settings are ignored.
        /// </summary>
        public override bool Column_Create(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull, bool CreateTableIfNotExists, bool ColumnIsAutoNumber, int Seed, int Increment)
        {
            bool returnValue = false;
            try
            {
                // The checks and error handling match the simpler overload; only the column
                // definition text differs.
                bool tableExists = Table_Exists(TableName);

                bool columnExists = Column_Exists(TableName, ColumnName);

                if (columnExists)
                    throw new Exception("Can not create Column:" + ColumnName + ", because it exists already");

                if (!tableExists && !CreateTableIfNotExists)
                    throw new Exception("Can not create Column:" + ColumnName + ", because Table:" + TableName + " doesn't exist and parameter CreateTableIfNotExists = " + CreateTableIfNotExists.ToString());

                if (!tableExists)
                {
                    if (CreateTableIfNotExists)
                    {
                        if (Connection.State == ConnectionState.Closed)
                            Connection.Open();

                        using (DbCommand cmd = Connection.CreateCommand())
                        {
                            cmd.CommandTimeout = CommandTimeOut;
                            // Example: Id, Integer, autonumber, Seed 1000, Increment 10 gives
                            // "CREATE TABLE Orders(Id INTEGER IDENTITY(1000,10))". The first
                            // inserted row then gets 1000 and the next gets 1010.
                            cmd.CommandText = "CREATE TABLE " + TableName + "("
                                                              + ColumnName + " "
                                                              + (ColumnIsAutoNumber ? ConvertColumnType(ColumnType) + " IDENTITY(" + Seed + "," + Increment + ")"
                                                                                    : ConvertColumnType(ColumnType) + " "
                                                                                      + (ColumnType == ColumnTypes.String ? "(" + ColumnLengte + ") " : "")
                                                                                      + (ColumnAllowsNull ? "NULL" : "NOT NULL")
                                                                )
                                                              + ")";
                            cmd.ExecuteNonQuery();
                            returnValue = true;
                        }
                    }
                }
                if (tableExists)
                {
                    if (Connection.State == ConnectionState.Closed)
                        Connection.Open();

                    using (DbCommand cmd = Connection.CreateCommand())
                    {
                        cmd.CommandTimeout = CommandTimeOut;
                        // With ColumnIsAutoNumber false, this text is exactly the ADD text of the
                        // first overload.
                        cmd.CommandText = "ALTER TABLE " + TableName + " ADD "
                                                              + ColumnName + " "
                                                              + (ColumnIsAutoNumber ? ConvertColumnType(ColumnType) + " IDENTITY(" + Seed + "," + Increment + ")"
                                                                                    : ConvertColumnType(ColumnType) + " "
                                                                                      + (ColumnType == ColumnTypes.String ? "(" + ColumnLengte + ") " : "")
                                                                                      + (ColumnAllowsNull ? "NULL" : "NOT NULL")
                                                                );

                        cmd.ExecuteNonQuery();
                        returnValue = true;
                    }

                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            finally
            {
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// Changes the type, length and nullability of an existing column in one ALTER COLUMN
        /// statement. Unlike Column_Create it never creates anything, so a missing table or column
        /// is an error.
        /// </summary>
        public override bool Column_Alter(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull)
        {
            bool returnValue = false;
            try
            {
                bool tableExists = Table_Exists(TableName);

                bool columnExists = Column_Exists(TableName, ColumnName);

                // The table is tested before the column, so a missing table is reported as the
                // cause rather than the column.
                if (!tableExists)
                    throw new Exception("Can not alter Column:" + ColumnName + ", because Table:" + TableName + " doesn't exist ");

                if (!columnExists)
                    throw new Exception("Can not alter Column:" + ColumnName + ", because it doesn't exist in Table:" + TableName);

                // Opened only after both checks, so a failed check never opens the connection
                // here.
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Type, length and nullability are restated every time, built the same way as
                    // Column_Create's ADD text. Example: Code, String, 200, nulls allowed gives
                    // "ALTER TABLE Orders ALTER COLUMN Code VARCHAR (200) NULL".
                    cmd.CommandText = "ALTER TABLE " + TableName + " ALTER COLUMN "
                                                          + ColumnName + " "
                                                          + ConvertColumnType(ColumnType)
                                                          + " " + (ColumnType == ColumnTypes.String ? "(" + ColumnLengte + ") " : "")
                                                          + (ColumnAllowsNull ? "NULL" : "NOT NULL");
                    cmd.ExecuteNonQuery();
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
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        public override bool Column_Alter(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull, bool ColumnIsAutoNumber, int Seed, int Increment)
        {
            bool returnValue = false;
            try
            {
                // The checks and error handling match the other Column_Alter; only the text after
                // the column name depends on ColumnIsAutoNumber.
                bool tableExists = Table_Exists(TableName);

                bool columnExists = Column_Exists(TableName, ColumnName);
                
                if (!tableExists)
                    throw new Exception("Can not alter Column:" + ColumnName + ", because Table:" + TableName + " doesn't exist ");

                if (!columnExists)
                    throw new Exception("Can not alter Column:" + ColumnName + ", because it doesn't exist in Table:" + TableName);

                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // With ColumnIsAutoNumber false, the text equals the one the other
                    // Column_Alter overload builds.
                    cmd.CommandText = "ALTER TABLE " + TableName + " ALTER COLUMN "
                                                          + ColumnName + " "
                                                          + (ColumnIsAutoNumber ? "IDENTITY(" + Seed + "," + Increment + ")"
                                                                                : ConvertColumnType(ColumnType)
                                                                                  + " " + (ColumnType == ColumnTypes.String ? "(" + ColumnLengte + ") " : "")
                                                                                  + (ColumnAllowsNull ? "NULL" : "NOT NULL")
                                                            );

                    cmd.ExecuteNonQuery();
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
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// Renames a column in place through the sp_rename system procedure.
        /// </summary>
        public override bool Column_Rename(string TableName, string ColumnName, string ColumnNameNew)
        {
            bool returnValue = false;
            try
            {
                bool tableExists = Table_Exists(TableName);
                
                bool columnExists = Column_Exists(TableName, ColumnName);

                if (!tableExists)
                    throw new Exception("Can not alter Column:" + ColumnName + ", because Table:" + TableName + " doesn't exist ");

                if (!columnExists)
                    throw new Exception("Can not alter Column:" + ColumnName + ", because it doesn't exist in Table:" + TableName);

                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // sp_rename takes the current name as 'Table.Column', the new name bare, and
                    // 'COLUMN' as the object type. Each name sits inside a quoted literal, so
                    // EscapeLiteral doubles any quote: column O'Id in Orders becomes
                    // 'Orders.O''Id'. The procedure name opens the batch, so no EXEC is needed.
                    cmd.CommandText = "sp_rename '" + EscapeLiteral(TableName) + "." + EscapeLiteral(ColumnName) + "', '" + EscapeLiteral(ColumnNameNew) + "', 'COLUMN'";
                    cmd.ExecuteNonQuery();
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
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// Creates the database named by the connection's current Database property, so the
        /// connection must already point at the name to be created.
        /// </summary>
        public override bool Database_Create()
        {
            bool returnValue = false;
            try
            {
                if (this.Database_Exists())
                { 
                    // Refused rather than treated as success, so true means this call created the
                    // database.
                    throw new Exception("Can not create Database:" + Connection.Database + " because it already exists");
                }
                else
                {
                    // The target name is captured before switching, because after
                    // ChangeDatabase("master") Connection.Database reports master.
                    string databaseName = Connection.Database;
                    Connection.ChangeDatabase("master");

                    using (DbCommand cmd = Connection.CreateCommand())
                    {
                        cmd.CommandTimeout = CommandTimeOut;
                        // Example: a connection whose Database is Sales sends "CREATE DATABASE
                        // Sales".
                        cmd.CommandText = "CREATE DATABASE " + databaseName;
                      
                        if (Connection.State == ConnectionState.Closed)
                            Connection.Open();

                        cmd.ExecuteNonQuery();
                        // The connection is closed here and reopened before switching back below.
                        Connection.Close();
                    }

                    // Reopened so that ChangeDatabase can move the session onto the new database.
                    // With KeepConnectionOpen true, the caller gets back a connection on that
                    // database; otherwise finally closes it.
                    if (Connection.State == ConnectionState.Closed)
                        Connection.Open();

                    Connection.ChangeDatabase(databaseName);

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
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return returnValue;
        }

        public override bool Database_Delete()
        {
            bool returnValue = false;
            try
            {
                // A database that is already absent is reported as a failure, so true means this
                // call removed it.
                if (!this.Database_Exists())
                {
                    throw new Exception("Can not delete Database:" + Connection.Database + " because it doesn't exist");
                }
                else
                {
                    // Opened before the name is read and the database is switched, because
                    // ChangeDatabase needs an open connection.
                    if (Connection.State == ConnectionState.Closed)
                        Connection.Open();

                    string databaseName = Connection.Database;
                    // A database in use cannot be dropped, so the command is issued from master.
                    Connection.ChangeDatabase("master");

                    using (DbCommand cmd = Connection.CreateCommand())
                    {
                        cmd.CommandTimeout = CommandTimeOut;
                        // Example: a connection on Sales sends "DROP DATABASE Sales". After
                        // success the connection is left on master, not on the dropped name.
                        cmd.CommandText = "DROP DATABASE " + databaseName;
                        cmd.ExecuteNonQuery();
                        returnValue = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            finally
            {
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return returnValue;
        }
                   
        public override List<string> Database_List(bool ReturnDatabaseNameOnly)
        {
            List<string> returnValue = new List<string>();
            try
            {
                // The query reads server-wide catalogs in master, so it lists the same databases
                // whichever database the connection currently points at.
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Produces one row per database. Files from sys.master_files are kept only
                    // when online (state 0) and when the login can access the database, then
                    // grouped. size counts 8 KB pages, so sum*8 gives kilobytes: 2,048 pages gives
                    // 16,384. At 268,435,456 pages the product would be 2,147,483,648, one past
                    // the int maximum, so Size becomes NULL instead of overflowing convert(int).
                    cmd.CommandText = @" SELECT M.[name] AS [Name], M.crdate AS CreationDateTime, M.[filename] AS FullName,
         convert(int, case 
                        when convert(bigint, sum(MF.size)) >= 268435456 
                         then null
                        else 
                         sum(MF.size)*8
                      end) AS [Size]
  FROM master..sysdatabases  AS M
  INNER JOIN sys.master_files AS MF ON M.[name] = db_name(MF.database_id)
  WHERE MF.state = 0
  AND has_dbaccess(db_name(MF.database_id)) = 1
  GROUP BY M.[name], M.crdate, M.[filename]
  ORDER BY [Name]";

                    using (DbDataReader rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            // Name-only mode gives entries such as "Sales". Otherwise each entry
                            // is pipe-separated, like
                            // "Name=Sales|Size=16384|CreationDateTime=…|FullName=…". A NULL Size
                            // reaches ToString as DBNull and prints as empty, giving "Size=|".
                            if (ReturnDatabaseNameOnly)
                            {
                                returnValue.Add(rdr["Name"].ToString());
                            }
                            else
                            {
                                returnValue.Add("Name=" + rdr["Name"].ToString() + "|"
                                            + "Size=" + rdr["Size"].ToString() + "|"
                                            + "CreationDateTime=" + rdr["CreationDateTime"].ToString() + "|"
                                            + "FullName=" + rdr["FullName"].ToString()
                                );
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                // null, not an empty list, marks failure. An empty list means the query ran and
                // found no rows. A list partly filled before an error mid-read is discarded.
                returnValue = null;
            }
            finally
            {
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        public override bool Index_Create(string TableName, string IndexName, bool UNIQUE, params string[] ColumnName)
        {
            bool returnValue = false;
            try
            {
                // Index_Exists returns false both when the index is absent and when its own lookup
                // fails, logging the failure to Exceptions. Either case lets the create go ahead.
                if (Index_Exists(TableName, IndexName))
                    throw new Exception("Can not create Index:" + IndexName + ", in Table:" + TableName + " because it exists already");

                string sColumns = "";
                // Joins the names with commas, with none after the last:
                // {"CustomerId","OrderDate"} gives "CustomerId,OrderDate". An empty array leaves
                // the list empty, so the statement ends in "()".
                for (int i = 0; i <= ColumnName.GetUpperBound(0); i++)
                {
                    sColumns += (i == ColumnName.GetUpperBound(0) ? ColumnName.GetValue(i).ToString() : ColumnName.GetValue(i).ToString() + ",");
                }

                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Example: UNIQUE true, IX_Orders on Orders gives "CREATE UNIQUE INDEX
                    // IX_Orders ON Orders(CustomerId,OrderDate)". With false, only extra
                    // whitespace remains where UNIQUE would be, which the server ignores.
                    cmd.CommandText = "CREATE " + (UNIQUE ? "UNIQUE" : "") + " INDEX " + IndexName + " ON " + TableName + "(" + sColumns + ")";
                    cmd.ExecuteNonQuery();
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
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return returnValue;
        }

        public override bool Index_Delete(string TableName, string IndexName)
        {
            bool returnValue = false;
            try
            {
                if (!Index_Exists(TableName, IndexName))
                    throw new Exception("Can not delete Index:" + IndexName + ", in Table:" + TableName + " because it doesn't exist");

                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Uses the table.index form of DROP INDEX: IX_Orders on Orders becomes "DROP
                    // INDEX Orders.IX_Orders".
                    cmd.CommandText = "DROP INDEX " + TableName + "." + IndexName;
                    cmd.ExecuteNonQuery();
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
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return returnValue;
        }

        public override bool Index_Exists(string TableName, string IndexName)
        {
            bool returnValue = false;
            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                // Asks the provider's Indexes schema collection instead of running SQL. The first
                // two restrictions are left open with null, and the third and fourth are set to
                // the table and index name. Any row at all means the index exists; the row
                // contents are not read.
                using (DataTable dt = Connection.GetSchema("Indexes", new string[] { null, null, TableName, IndexName }))
                {
                    returnValue = dt.Rows.Count > 0;
                }

            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            finally
            {
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        public override bool Index_Exists_ByColumnName(string TableName, string ColumnName)
        {
            bool returnValue = false;
            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                // Reads IndexColumns with the fifth restriction set to the column and the fourth,
                // the index name, left null. True means some index on the table includes the
                // column, whatever the index is called.
                using (DataTable dt = Connection.GetSchema("IndexColumns", new string[] { null, null, TableName, null, ColumnName }))
                {
                    returnValue = dt.Rows.Count > 0;
                }

            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            finally
            {
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// The "Indexes" collection returns one row per index, so an index may appear once. The
        /// detailed form reads the "IndexColumns" collection, which has one row per index column
        /// and includes COLUMN_NAME.
        /// </summary>
        public override List<string> Index_List(string TableName, bool ReturnIndexNameOnly)
        {
            List<string> returnValue = new List<string>();
            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                // The same three-entry restriction serves both collections and limits rows to
                // TableName. In the detailed form, an index over CustomerId and OrderDate yields
                // "INDEX_NAME=IX_Orders|COLUMN_NAME=CustomerId" and a second entry for OrderDate.
                using (DataTable dt = Connection.GetSchema(ReturnIndexNameOnly ? "Indexes" : "IndexColumns", new string[] { null, null, TableName }))
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (ReturnIndexNameOnly)
                            returnValue.Add(dr["INDEX_NAME"].ToString());
                        else
                        {
                            returnValue.Add("INDEX_NAME=" + dr["INDEX_NAME"].ToString() + "|"
                                      + "COLUMN_NAME=" + dr["COLUMN_NAME"].ToString()
                                );
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                // As in the other list methods, null signals failure, while an empty list means
                // the table has no matching rows.
                returnValue = null;
            }
            finally
            {
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        public override bool PrimaryKey_Create(string TableName, string KeyName, params string[] ColumnName)
        {
            bool returnValue = false;
            try
            {
                // The named check runs first, so a key with the same name gets the "already
                // exists" message. The unnamed check then refuses a second primary key under
                // another name, since a table holds only one.
                if (PrimaryKey_Exists(TableName, KeyName))
                    throw new Exception("Can not create PrimaryKey:" + KeyName + ", in Table:" + TableName + " because it already exists");

                if (PrimaryKey_Exists(TableName))
                    throw new Exception("Can not create PrimaryKey:" + KeyName + ", in Table:" + TableName + " because there is already a primarykey but with a different name");

                string sColumns = "";
                for (int i = 0; i <= ColumnName.GetUpperBound(0); i++)
                {
                    // Same comma join as Index_Create: {"OrderId","LineNo"} gives
                    // "OrderId,LineNo".
                    sColumns += (i == ColumnName.GetUpperBound(0) ? ColumnName.GetValue(i).ToString() : ColumnName.GetValue(i).ToString() + ",");
                }

                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Example: "ALTER TABLE OrderLines ADD CONSTRAINT PK_OrderLines PRIMARY KEY
                    // (OrderId,LineNo)". The server accepts this only for columns declared NOT
                    // NULL, which Column_Create gives when ColumnAllowsNull is false.
                    cmd.CommandText = "ALTER TABLE " + TableName + " ADD CONSTRAINT " + KeyName + " PRIMARY KEY (" + sColumns + ")";
                    cmd.ExecuteNonQuery();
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
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return returnValue;
        }

        public override bool PrimaryKey_Delete(string TableName, string KeyName)
        {
            bool returnValue = false;
            try
            {
                if (!PrimaryKey_Exists(TableName, KeyName))
                    throw new Exception("Can not drop PrimaryKey:" + KeyName + ", in Table:" + TableName + " because it doesn't exist");

                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // A primary key is a named constraint, so DROP CONSTRAINT removes it by name.
                    // ForeignKey_Delete sends the same form of text.
                    cmd.CommandText = "ALTER TABLE " + TableName + " DROP CONSTRAINT " + KeyName;
                    cmd.ExecuteNonQuery();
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
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        public override bool PrimaryKey_Exists(string TableName)
        {
            bool returnValue = false;
            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Counts the key columns of any PRIMARY KEY constraint on the table.
                    // TABLE_CONSTRAINTS selects the constraint, and KEY_COLUMN_USAGE has one row
                    // per column in it, so a two-column key gives 2 and no key gives 0. TABLE_NAME
                    // is matched by name alone, without a schema.
                    cmd.CommandText = @" SELECT COUNT(c.COLUMN_NAME)
FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS pk,
     INFORMATION_SCHEMA.KEY_COLUMN_USAGE c
WHERE pk.TABLE_NAME = '" + EscapeLiteral(TableName) + @"'
  AND CONSTRAINT_TYPE = 'PRIMARY KEY' 
  AND c.TABLE_NAME = pk.TABLE_NAME 
  AND c.CONSTRAINT_NAME = pk.CONSTRAINT_NAME";

                    // COUNT always returns one row, so ExecuteScalar yields a number even when
                    // nothing matches.
                    int returnCount = Convert.ToInt32(cmd.ExecuteScalar().ToString());
                    returnValue = returnCount > 0;
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            finally
            {
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        public override bool PrimaryKey_Exists(string TableName, string KeyName)
        {
            bool returnValue = false;
            try
            { 
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Adds a filter on the constraint name, so true means this table has a primary
                    // key named exactly KeyName. Both names go through EscapeLiteral because they
                    // sit inside quoted literals.
                    cmd.CommandText = @" SELECT COUNT(c.COLUMN_NAME)
FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS pk,
     INFORMATION_SCHEMA.KEY_COLUMN_USAGE c 
WHERE pk.TABLE_NAME = '" + EscapeLiteral(TableName) + @"'
  AND CONSTRAINT_TYPE = 'PRIMARY KEY'
  AND c.TABLE_NAME = pk.TABLE_NAME
  AND c.CONSTRAINT_NAME = pk.CONSTRAINT_NAME 
  AND pk.CONSTRAINT_NAME = '" + EscapeLiteral(KeyName) + "'";
               
                    int returnCount = Convert.ToInt32(cmd.ExecuteScalar().ToString());
                    returnValue = returnCount > 0;
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            finally
            {
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        public override List<string> PrimaryKey_List(string TableName, bool ReturnKeyNameOnly)
        {
            List<string> returnValue = new List<string>();
            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Returns one row per key column, so name-only mode repeats the key name once
                    // per column. A key PK_OrderLines over OrderId and LineNo yields it twice; the
                    // detailed form gives "PRIMARYKEY_NAME=PK_OrderLines|COLUMN_NAME=OrderId" plus
                    // a LineNo entry. There is no ORDER BY, so entry order is whatever the server
                    // returns.
                    cmd.CommandText = @" SELECT c.COLUMN_NAME, c.CONSTRAINT_NAME
FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS pk,
     INFORMATION_SCHEMA.KEY_COLUMN_USAGE c
WHERE pk.TABLE_NAME = '" + EscapeLiteral(TableName) + @"'
  AND CONSTRAINT_TYPE = 'PRIMARY KEY'
  AND c.TABLE_NAME = pk.TABLE_NAME
  AND c.CONSTRAINT_NAME = pk.CONSTRAINT_NAME";

                    using (DbDataReader rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            if (ReturnKeyNameOnly)
                                returnValue.Add(rdr["CONSTRAINT_NAME"].ToString());
                            else
                            {
                                returnValue.Add("PRIMARYKEY_NAME=" + rdr["CONSTRAINT_NAME"].ToString() + "|"
                                            + "COLUMN_NAME=" + rdr["COLUMN_NAME"].ToString()
                                );
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = null;
            }
            finally
            {
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        public override bool ForeignKey_Create(string TableName, string KeyName, string ColumnName, string ForeignTableName, string ForeignColumnName)
        {
            bool returnValue = false;
            try
            {
                // Only the name is checked. An existing key under another name over the same
                // column does not stop this one.
                if (ForeignKey_Exists(TableName, KeyName))
                    throw new Exception("Can not create ForeignKey:" + KeyName + ", in Table:" + TableName + " because it already exists");

                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Links one referencing column to one referenced column. Orders.CustomerId to
                    // Customers.Id becomes "ALTER TABLE Orders ADD CONSTRAINT FK_Orders_Customers
                    // FOREIGN KEY (CustomerId) REFERENCES Customers(Id)". The server rejects a
                    // referenced column that is not a primary key or unique, and the method then
                    // returns false.
                    cmd.CommandText = "ALTER TABLE " + TableName + " ADD CONSTRAINT " + KeyName + " FOREIGN KEY (" + ColumnName
                        + ") REFERENCES " + ForeignTableName + "(" + ForeignColumnName + ")";
                    cmd.ExecuteNonQuery();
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
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        public override bool ForeignKey_Delete(string TableName, string KeyName)
        {
            bool returnValue = false;
            try
            {
                // The check looks under TableName, so the key must be named on the referencing
                // table, not on the referenced one.
                if (!ForeignKey_Exists(TableName, KeyName))
                    throw new Exception("Can not drop ForeignKey:" + KeyName + ", in Table:" + TableName + " because it doesn't exist");

                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    cmd.CommandText = "ALTER TABLE " + TableName + " DROP CONSTRAINT " + KeyName;
                    cmd.ExecuteNonQuery();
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
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        public override bool ForeignKey_Exists(string TableName)
        {
            bool returnValue = false;
            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;

                    // Same count as PrimaryKey_Exists, but with CONSTRAINT_TYPE 'FOREIGN KEY'.
                    // True when this table references another table, not when it is referenced.
                    cmd.CommandText = @" SELECT COUNT(c.COLUMN_NAME)
FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS pk,
     INFORMATION_SCHEMA.KEY_COLUMN_USAGE c 
WHERE pk.TABLE_NAME = '" + EscapeLiteral(TableName) + @"'
  AND CONSTRAINT_TYPE = 'FOREIGN KEY' 
  AND c.TABLE_NAME = pk.TABLE_NAME 
  AND c.CONSTRAINT_NAME = pk.CONSTRAINT_NAME";

                    int returnCount = Convert.ToInt32(cmd.ExecuteScalar().ToString());
                    returnValue = returnCount > 0;
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            finally
            {
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        public override bool ForeignKey_Exists(string TableName, string KeyName)
        {
            bool returnValue = false;
            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;

                    // Adds the constraint-name filter. ForeignKey_Create and ForeignKey_Delete
                    // both decide on this result.
                    cmd.CommandText = @" SELECT COUNT(c.COLUMN_NAME)
FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS pk,
     INFORMATION_SCHEMA.KEY_COLUMN_USAGE c 
WHERE pk.TABLE_NAME = '" + EscapeLiteral(TableName) + @"'
  AND CONSTRAINT_TYPE = 'FOREIGN KEY'
  AND c.TABLE_NAME = pk.TABLE_NAME 
  AND c.CONSTRAINT_NAME = pk.CONSTRAINT_NAME
  AND pk.CONSTRAINT_NAME = '" + EscapeLiteral(KeyName) + @"'";

                    int returnCount = Convert.ToInt32(cmd.ExecuteScalar().ToString());
                    returnValue = returnCount > 0;
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            finally
            {
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        public override List<string> ForeignKey_List(string TableName, bool ReturnKeyNameOnly)
        {
            List<string> returnValue = new List<string>();
            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // COLUMN_NAME is the referencing column in TableName; the referenced table and
                    // column are not returned. Entries repeat once per column as in
                    // PrimaryKey_List, under the prefix FOREIGNKEY_NAME.
                    cmd.CommandText = @" SELECT c.COLUMN_NAME, c.CONSTRAINT_NAME
FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS pk,
     INFORMATION_SCHEMA.KEY_COLUMN_USAGE c 
WHERE pk.TABLE_NAME = '" + EscapeLiteral(TableName) + @"'
  AND CONSTRAINT_TYPE = 'FOREIGN KEY'
  AND c.TABLE_NAME = pk.TABLE_NAME 
  AND c.CONSTRAINT_NAME = pk.CONSTRAINT_NAME";

                    using (DbDataReader rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            if (ReturnKeyNameOnly)
                                returnValue.Add(rdr["CONSTRAINT_NAME"].ToString());
                            else
                            {
                                returnValue.Add("FOREIGNKEY_NAME=" + rdr["CONSTRAINT_NAME"].ToString() + "|"
                                            + "COLUMN_NAME=" + rdr["COLUMN_NAME"].ToString()
                                );
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = null;
            }
            finally
            {
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// Builds a procedure from caller-supplied pieces. No keywords are added, so Where,
        /// GroupBy, Having and OrderBy must each begin with their own WHERE, GROUP BY, HAVING or
        /// ORDER BY.
        /// </summary>
        public override bool StoredProcedure_Create(StoredProcedureTypes StoredProcedureType, string StoredProcedureName, string[] Parameters, string[] ReturnsParameters, string Statement, string Where, string GroupBy, string Having, string OrderBy)
        {
            bool returnValue = false;
            string statementToExecute = "";
            try
            { 
                // Checked before the type switch, so an existing name is reported even when the
                // type would also be refused.
                if (this.StoredProcedure_Exists(StoredProcedureName))
                    throw new Exception("Can not create StoredProcedure:" + StoredProcedureName + " because it already exists");
                
                // Insert and Update are refused; Select, Delete and any other value reach the
                // default branch.
                switch (StoredProcedureType)
                {
                    case StoredProcedureTypes.Insert:
                        throw new Exception("Can not create Insert StoredProcedure with this StoredProcedure_Create function, use the one with Columns and Values");
                    case StoredProcedureTypes.Update:
                        throw new Exception("Can not create Update StoredProcedure with this StoredProcedure_Create function, use the one with SetStatements and Where");
                    default:
                        // The whole CREATE PROCEDURE is sent as a single batch, which the server
                        // requires for this statement.
                        statementToExecute += "CREATE PROCEDURE " + StoredProcedureName + "\r\n";

                        // Writes one parameter per line, with a comma after all but the last. An
                        // empty array emits none, so AS follows the name directly. A null array
                        // throws here and the method ends in false.
                        for (int i = 0; i <= Parameters.GetUpperBound(0); i++)
                        {
                            statementToExecute += (i == Parameters.GetUpperBound(0) ? Parameters.GetValue(i).ToString() + "\r\n" : Parameters.GetValue(i).ToString() + ",\r\n");
                        }

                        statementToExecute += "AS" + "\r\n";
                        statementToExecute += Statement + "\r\n";

                        // Example: GetOrder, {"@Id int"}, "SELECT * FROM Orders", "WHERE Id = @Id"
                        // puts CREATE PROCEDURE GetOrder, @Id int, AS, the SELECT and the WHERE on
                        // successive lines. Null or empty clauses add nothing.
                        statementToExecute += (Where != null && Where != "" ? Where + "\r\n" : "");
                        statementToExecute += (GroupBy != null && GroupBy != "" ? GroupBy + "\r\n" : "");
                        statementToExecute += (Having != null && Having != "" ? Having + "\r\n" : "");
                        statementToExecute += (OrderBy != null && OrderBy != "" ? OrderBy + "\r\n" : "");

                        if (Connection.State == ConnectionState.Closed)
                            Connection.Open();

                        using (DbCommand cmd = Connection.CreateCommand())
                        {
                            cmd.CommandTimeout = CommandTimeOut;
                            cmd.CommandText = statementToExecute;
                            cmd.ExecuteNonQuery();
                            returnValue = true;
                        }
                        // Returning inside try still runs finally, so the connection is closed as
                        // on every other path. The return at the end is reached only through the
                        // catch.
                        return returnValue;
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            finally
            {
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        public override bool StoredProcedure_Create(StoredProcedureTypes StoredProcedureType, string StoredProcedureName, string[] Parameters, string Statement, string[] Columns, string[] Values)
        {
            bool returnValue = false;
            string statementToExecute = "";
            try
            {
                if (this.StoredProcedure_Exists(StoredProcedureName))
                    throw new Exception("Can not create StoredProcedure:" + StoredProcedureName + " because it already exists");

                // Insert and any type not listed reach default; Select, Delete and Update are
                // pointed to the matching overload.
                switch (StoredProcedureType)
                {
                    case StoredProcedureTypes.Delete:
                        throw new Exception("Can not create Delete StoredProcedure with this StoredProcedure_Create function, use the one with Where, GroupBy, Having and OrderBy");
                    case StoredProcedureTypes.Select:
                        throw new Exception("Can not create Select StoredProcedure with this StoredProcedure_Create function, use the one with Where, GroupBy, Having and OrderBy");
                    case StoredProcedureTypes.Update:
                        throw new Exception("Can not create Update StoredProcedure with this StoredProcedure_Create function, use the one with SetStatements and Where");
                    default:
                        statementToExecute += "CREATE PROCEDURE " + StoredProcedureName + "\r\n";

                        for (int i = 0; i <= Parameters.GetUpperBound(0); i++)
                        {
                            statementToExecute += (i == Parameters.GetUpperBound(0) ? Parameters.GetValue(i).ToString() + "\r\n" : Parameters.GetValue(i).ToString() + ",\r\n");
                        }

                        statementToExecute += "AS" + "\r\n";

                        statementToExecute += Statement + "\r\n";

                        // GetUpperBound(0) is -1 for an empty array, so an empty Columns omits the
                        // parentheses entirely.
                        if (Columns.GetUpperBound(0) > -1)
                        {
                            statementToExecute += "(" + "\r\n";

                            for (int i = 0; i <= Columns.GetUpperBound(0); i++)
                            {
                                statementToExecute += (i == Columns.GetUpperBound(0) ? Columns.GetValue(i).ToString() + "\r\n" : Columns.GetValue(i).ToString() + ",\r\n");
                            }

                            statementToExecute += ")" + "\r\n";
                        }

                        // Example: "INSERT INTO Orders", Columns {"Id","Code"}, Values
                        // {"@Id","@Code"} adds "(", "Id,", "Code", ")", "VALUES (", "@Id,",
                        // "@Code", ")" on successive lines. Values are written exactly as given.
                        if (Values.GetUpperBound(0) > -1)
                        {
                            statementToExecute += "VALUES (" + "\r\n";

                            for (int i = 0; i <= Values.GetUpperBound(0); i++)
                            {
                                statementToExecute += (i == Values.GetUpperBound(0) ? Values.GetValue(i).ToString() + "\r\n" : Values.GetValue(i).ToString() + ",\r\n");
                            }

                            statementToExecute += ")" + "\r\n";
                        }

                        if (Connection.State == ConnectionState.Closed)
                            Connection.Open();

                        using (DbCommand cmd = Connection.CreateCommand())
                        {
                            cmd.CommandTimeout = CommandTimeOut;
                            cmd.CommandText = statementToExecute;
                            cmd.ExecuteNonQuery();
                            returnValue = true;
                        }
                        return returnValue;
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            finally
            {
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        public override bool StoredProcedure_Create(StoredProcedureTypes StoredProcedureType, string StoredProcedureName, string[] Parameters, string Statement, string[] SetStatements, string Where)
        {
            bool returnValue = false;
            string statementToExecute = "";
            try
            {
                if (this.StoredProcedure_Exists(StoredProcedureName))
                    throw new Exception("Can not create StoredProcedure:" + StoredProcedureName + " because it already exists");

                // Update and any type not listed reach default; the other three types are refused.
                switch (StoredProcedureType)
                {
                    case StoredProcedureTypes.Delete:
                        throw new Exception("Can not create Delete StoredProcedure with this StoredProcedure_Create function, use the one with Where, GroupBy, Having and OrderBy");
                    case StoredProcedureTypes.Select:
                        throw new Exception("Can not create Select StoredProcedure with this StoredProcedure_Create function, use the one with Where, GroupBy, Having and OrderBy");
                    case StoredProcedureTypes.Insert:
                        throw new Exception("Can not create Insert StoredProcedure with this StoredProcedure_Create function, use the one with Columns and Values");
                    default:

                        statementToExecute += "CREATE PROCEDURE " + StoredProcedureName + "\r\n";

                        for (int i = 0; i <= Parameters.GetUpperBound(0); i++)
                        {
                            statementToExecute += (i == Parameters.GetUpperBound(0) ? Parameters.GetValue(i).ToString() + "\r\n" : Parameters.GetValue(i).ToString() + ",\r\n");
                        }

                        statementToExecute += "AS" + "\r\n";

                        statementToExecute += Statement + "\r\n";

                        // SET is written only when there are set statements. Each one is a full
                        // assignment such as "Code = @Code".
                        if (SetStatements.GetUpperBound(0) > -1)
                        {
                            statementToExecute += "SET" + "\r\n";
                            for (int i = 0; i <= SetStatements.GetUpperBound(0); i++)
                            {
                                statementToExecute += (i == SetStatements.GetUpperBound(0) ? SetStatements.GetValue(i).ToString() + "\r\n" : SetStatements.GetValue(i).ToString() + ",\r\n");
                            }
                        }

                        // Where is appended even when null, because null concatenates as an empty
                        // string and leaves just a line break. An UPDATE built without a WHERE
                        // text applies to every row.
                        statementToExecute += Where + "\r\n";

                        if (Connection.State == ConnectionState.Closed)
                            Connection.Open();

                        using (DbCommand cmd = Connection.CreateCommand())
                        {
                            cmd.CommandTimeout = CommandTimeOut;
                            cmd.CommandText = statementToExecute;
                            cmd.ExecuteNonQuery();
                            returnValue = true;
                        }
                        return returnValue;
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            finally
            {
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        public override bool StoredProcedure_Delete(string StoredProcedureName)
        {
            bool returnValue = false;
            try
            {
                if (!this.StoredProcedure_Exists(StoredProcedureName))
                    throw new Exception("Can not delete StoredProcedure:" + StoredProcedureName + " because it doesn't exist");

                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Uses the bare name. The existence check above passes the same name to
                    // object_id, so a schema-qualified name such as dbo.GetOrder works in both.
                    cmd.CommandText = "DROP PROCEDURE " + StoredProcedureName;
                    cmd.ExecuteNonQuery();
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
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return returnValue;
        }

        public override bool StoredProcedure_Exists(string StoredProcedureName)
        {
            bool returnValue = false;
            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // object_id with type 'P' returns the procedure's id or NULL; an object of
                    // another type under that name also gives NULL. NULL comes back as DBNull,
                    // whose ToString is empty, so res is empty exactly when no such procedure
                    // exists.
                    cmd.CommandText = "Select object_id('" + EscapeLiteral(StoredProcedureName) + "', 'P')";
                    string res = cmd.ExecuteScalar().ToString();
                    returnValue = (res != "");
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = false;
            }
            finally
            {
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        public override List<string> StoredProcedure_List()
        {
            List<string> returnValue = new List<string>();
            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // The system procedure's name alone forms the batch, so it runs without EXEC
                    // while CommandType stays Text.
                    cmd.CommandText = "[sp_stored_procedures]";
                    using (DbDataReader rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            // PROCEDURE_NAME carries a ';' and a group number, as in "GetOrder;1",
                            // and cutting at the last ';' leaves "GetOrder". A name with no ';'
                            // makes LastIndexOf return -1. Substring then throws, and the whole
                            // list comes back null.
                            returnValue.Add(rdr["PROCEDURE_NAME"].ToString().Substring(0, rdr["PROCEDURE_NAME"].ToString().LastIndexOf(';')));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                returnValue = null;
            }
            finally
            {
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// Creates a table with exactly one column. Further columns go through Column_Create, which
        /// then takes its ALTER TABLE ADD path.
        /// </summary>
        public override bool Table_Create(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull)
        {
            bool returnValue = false;
            try
            {
                // An existing table is an error here, unlike in Column_Create, which would add to
                // it.
                if (Table_Exists(TableName))
                    throw new Exception("Can not create Table:" + TableName + " because it already exist");

                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Same definition rules as Column_Create: Orders, Code, String, 10, nulls
                    // allowed gives "CREATE TABLE Orders(Code VARCHAR (10) NULL)".
                    cmd.CommandText = "CREATE TABLE " + TableName + "("
                                                      + ColumnName + " "
                                                      + ConvertColumnType(ColumnType)
                                                      + " " + (ColumnType == ColumnTypes.String ? "(" + ColumnLengte + ") " : "")
                                                      + (ColumnAllowsNull ? "NULL" : "NOT NULL") + ")";
                    cmd.ExecuteNonQuery();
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
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// Overload that makes the first column an identity column; with ColumnIsAutoNumber set,
        /// the length and null settings are ignored as in Column_Create.
        /// </summary>
        public override bool Table_Create(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull, bool ColumnIsAutoNumber, int Seed, int Increment)
        {
            bool returnValue = false;
            try
            {
                // Refuses an existing table; this overload has no CreateTableIfNotExists option.
                if (Table_Exists(TableName))
                    throw new Exception("Can not create Table:" + TableName + " because it already exist");

                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Example: Id, Integer, autonumber, Seed 1, Increment 1 gives "CREATE TABLE
                    // Orders(Id INTEGER IDENTITY(1,1))".
                    cmd.CommandText = "CREATE TABLE " + TableName + "("
                                                      + ColumnName + " "
                                                      + (ColumnIsAutoNumber ? ConvertColumnType(ColumnType) + " IDENTITY(" + Seed + "," + Increment + ")"
                                                                            : ConvertColumnType(ColumnType) + " "
                                                                              + (ColumnType == ColumnTypes.String ? "(" + ColumnLengte + ") " : "")
                                                                              + (ColumnAllowsNull ? "NULL" : "NOT NULL")
                                                        )
                                                      + ")";
                    
                    cmd.ExecuteNonQuery();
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
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        public override bool Table_Rename(string TableName, string TabelNameNew)
        {
            bool returnValue = false;
            try
            {
                // Only the old name is checked. A clash with the new name is left to sp_rename,
                // which then fails, and the method returns false.
                if (!Table_Exists(TableName))
                    throw new Exception("Can not rename Table:" + TableName + " because it doesn't exist");

                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Example: Orders to OrderHeaders sends "EXEC sp_rename 'Orders',
                    // 'OrderHeaders'". Both names are escaped because they sit inside quoted
                    // literals.
                    cmd.CommandText = "EXEC sp_rename '" + EscapeLiteral(TableName) + "', '" + EscapeLiteral(TabelNameNew) + "'";
                    cmd.ExecuteNonQuery();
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
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }

            return returnValue;
        }

        public override bool View_Rename(string ViewName, string ViewNameNew)
        {
            bool returnValue = false;
            try
            {
                if (!View_Exists(ViewName))
                    throw new Exception("Can not rename View:" + ViewName + " because it doesn't exist");

                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Sends the same sp_rename call as Table_Rename; only the existence check
                    // before it differs.
                    cmd.CommandText = "EXEC sp_rename '" + EscapeLiteral(ViewName) + "', '" + EscapeLiteral(ViewNameNew) + "'";
                    cmd.ExecuteNonQuery();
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
                if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return returnValue;
        }

              
        /// <summary>
        /// Maps the enum to the SQL Server type names used in every column definition above. String
        /// maps to a bare VARCHAR so callers append "(length)", while Text uses VARCHAR(MAX) and
        /// gets no length. Date and Time both map to DATETIME, which holds a date and a time
        /// together. Any other value returns null, which concatenation turns into nothing, so the
        /// generated definition has no type.
        /// </summary>
        public override string ConvertColumnType(ColumnTypes ColumnType)
        {
            switch (ColumnType)
            {
                case ColumnTypes.Integer:
                    return "INTEGER";
                case ColumnTypes.Double:
                    return "FLOAT";
                case ColumnTypes.String:
                    return "VARCHAR";
                case ColumnTypes.Text:
                    return "VARCHAR(MAX)";
                case ColumnTypes.Boolean:
                    return "BIT";
                case ColumnTypes.Date:
                    return "DATETIME";
                case ColumnTypes.Time:
                    return "DATETIME";
                default:
                    return null;
            }
        }

        #endregion

        /// <summary>
        /// Doubles each single quote so the value stays one T-SQL string literal between the quotes
        /// placed around it. O'Brien becomes O''Brien, which the server reads back as O'Brien.
        /// Every call site puts the result inside '...'. A null passes through unchanged and
        /// concatenates as empty.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}

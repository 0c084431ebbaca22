/*
 * Manages the schema of a Microsoft Access database through a shared DbConnection. It creates,
 * alters and renames tables, columns and views; creates, drops, checks and lists indexes, primary
 * keys and foreign keys; and creates, deletes and lists database files. Most methods run their
 * existence checks, open the connection if it is closed, and execute a DDL statement built by
 * string concatenation with CommandTimeOut applied. A finally block then closes the connection
 * unless KeepConnectionOpen is set. No exception escapes: every caught one, including those the
 * guard checks throw on purpose, is added to Exceptions, and the method returns false or null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Data.Common;


namespace Melviria
{
    /// <summary>
    /// Access-specific implementation on top of DBFunctionsBase. It declares no fields of its own
    /// and works through Connection, CommandTimeOut, KeepConnectionOpen and Exceptions, which it
    /// does not declare here. Because every public operation catches its own errors, callers must
    /// check the returned flag or null list and then read Exceptions to learn the reason.
    /// </summary>
    internal class DBFunctions_Access : DBFunctionsBase, iDBFunctions
    { 

        /// <summary>
        /// Hands the caller's connection, keep-open flag and timeout by reference straight to the
        /// base constructor; nothing else is set up here.
        /// </summary>
        public DBFunctions_Access(ref DbConnection connection, ref bool keepConnectionOpen, ref int commandTimeOut)
            : base(ref connection, ref keepConnectionOpen, ref commandTimeOut)
        { 
        }

        /// <summary>
        /// Adds one column to a table, creating the table around that column when it is missing and
        /// CreateTableIfNotExists allows it. Returns true only when the CREATE TABLE or ALTER TABLE
        /// statement ran without an error.
        /// </summary>
        public override bool Column_Create(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull, bool CreateTableIfNotExists)
        {
            bool Column_CreateRET = false;
            try
            {
                bool tableExists = Table_Exists(TableName);
                bool columnExists = Column_Exists(TableName, ColumnName);
                // An existing column is an error, not a no-op, so a second identical call returns
                // false and leaves a message in Exceptions.
                if (columnExists == true)
                    throw new Exception("Can not create Column:" + ColumnName + ", because it exists already");

                if (tableExists == false && CreateTableIfNotExists == false)
                    throw new Exception("Can not create Column:" + ColumnName + ", because Table:" + TableName + " doesn't exist and parameter CreateTableIfNotExists = " + CreateTableIfNotExists);

                // This branch and the tableExists branch below exclude each other, so at most one
                // statement runs. When the table already exists, CreateTableIfNotExists has no
                // effect.
                if (tableExists == false && CreateTableIfNotExists == true)
                {
                    //Create Table
                    if (Connection.State == ConnectionState.Closed)
                        Connection.Open();

                    using (DbCommand cmd = Connection.CreateCommand())
                    {
                        cmd.CommandTimeout = CommandTimeOut;
                        // ColumnLengte is used only for String. For table T, column Name, String,
                        // length 50 with nulls allowed, this gives "CREATE TABLE T(Name VARCHAR
                        // (50) NULL)". For Integer with nulls refused, the column part is "Name
                        // INTEGER NOT NULL".
                        cmd.CommandText = "CREATE TABLE " + TableName + "(" + ColumnName + " " + ConvertColumnType(ColumnType) + " " + (ColumnType == ColumnTypes.String ? "(" + ColumnLengte + ") " : "") + (ColumnAllowsNull == true ? "NULL" : "NOT NULL") + ")";
                        cmd.ExecuteNonQuery();
                    }
                    Column_CreateRET = true;
                }

                if (tableExists == true)
                {
                    //Alter Table
                    if (Connection.State == ConnectionState.Closed)
                        Connection.Open();

                    using (DbCommand cmd = Connection.CreateCommand())
                    {
                        cmd.CommandTimeout = CommandTimeOut;
                        // Uses the same column definition as the create branch, appended with ADD
                        // to the existing table, for example "ALTER TABLE T ADD Name VARCHAR (50)
                        // NULL".
                        cmd.CommandText = "ALTER TABLE " + TableName + " ADD " + ColumnName + " " + ConvertColumnType(ColumnType) + " " + (ColumnType == ColumnTypes.String ? "(" + ColumnLengte + ") " : "") + (ColumnAllowsNull == true ? "NULL" : "NOT NULL");
                        cmd.ExecuteNonQuery();
                    }
                    Column_CreateRET = true;
                }
            }
            catch (Exception ex)
            {
                // Guard failures thrown above and driver errors from ExecuteNonQuery are recorded
                // the same way, so only the message text tells them apart.
                Exceptions.Add(ex);
                Column_CreateRET = false;
            }
            finally
            {
                // Runs after both success and failure. With KeepConnectionOpen true, the
                // connection stays open, even if this method was the one that opened it.
                if (KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return Column_CreateRET;
        }


        /// <summary>
        /// Overload that can add an AutoNumber column. When ColumnIsAutoNumber is true, ColumnType,
        /// ColumnLengte and ColumnAllowsNull are ignored and the column is declared as
        /// AUTOINCREMENT(Seed,Increment). Otherwise the definition matches the shorter overload.
        /// </summary>
        public override bool Column_Create(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull, bool CreateTableIfNotExists, bool ColumnIsAutoNumber, int Seed, int Increment)
        {
            bool Column_CreateRET = false;
            try
            {
                bool tableExists = Table_Exists(TableName);
                bool columnExists = Column_Exists(TableName, ColumnName);
                if (columnExists == true)
                    throw new Exception("Can not create Column:" + ColumnName + ", because it exists already");

                if (tableExists == false && CreateTableIfNotExists == false)
                    throw new Exception("Can not create Column:" + ColumnName + ", because Table:" + TableName + " doesn't exist and parameter CreateTableIfNotExists = " + CreateTableIfNotExists);

                if (tableExists == false && CreateTableIfNotExists == true)
                {
                    //Create Table
                    if (Connection.State == ConnectionState.Closed)
                        Connection.Open();

                    using (DbCommand cmd = Connection.CreateCommand())
                    {
                        cmd.CommandTimeout = CommandTimeOut;
                        // With table T, column Id, Seed 1 and Increment 1, this yields "CREATE
                        // TABLE T(Id AUTOINCREMENT(1,1))". Seed and Increment are inserted as
                        // plain integers with no range check.
                        cmd.CommandText = "CREATE TABLE " + TableName + "("
                                                            + ColumnName + " "
                                                            + (ColumnIsAutoNumber == false ? ConvertColumnType(ColumnType) + " " + (ColumnType == ColumnTypes.String ? "(" + ColumnLengte + ") " : "") + (ColumnAllowsNull == true ? "NULL" : "NOT NULL") : "AUTOINCREMENT(" + Seed + "," + Increment + ")")
                                                      + ")";
                        cmd.ExecuteNonQuery();
                    }
                    Column_CreateRET = true;
                }

                if (tableExists == true)
                {
                    //Alter Table
                    if (Connection.State == ConnectionState.Closed)
                        Connection.Open();

                    using (DbCommand cmd = Connection.CreateCommand())
                    {
                        cmd.CommandTimeout = CommandTimeOut;
                        // Adds the column to the existing table. For an AutoNumber column this is,
                        // for example, "ALTER TABLE T ADD Id AUTOINCREMENT(1,1)".
                        cmd.CommandText = "ALTER TABLE " + TableName + " ADD " + ColumnName + " "
                                                         + (ColumnIsAutoNumber == false ? ConvertColumnType(ColumnType) + " " + (ColumnType == ColumnTypes.String ? "(" + ColumnLengte + ") " : "") + (ColumnAllowsNull == true ? "NULL" : "NOT NULL") : "AUTOINCREMENT(" + Seed + "," + Increment + ")");
                        cmd.ExecuteNonQuery();
                    }
                    Column_CreateRET = true;
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                Column_CreateRET = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return Column_CreateRET;
        }


        /// <summary>
        /// Changes the type, length and nullability of an existing column through ALTER TABLE …
        /// ALTER COLUMN. The table check comes first, so a missing table is reported instead of the
        /// missing column.
        /// </summary>
        public override bool Column_Alter(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull)
        {
            bool Column_AlterRET = false;
            try
            {
                bool tableExists = Table_Exists(TableName);
                bool columnExists = Column_Exists(TableName, ColumnName);

                if (tableExists == false)
                    throw new Exception("Can not alter Column:" + ColumnName + ", because Table:" + TableName + " doesn't exist ");

                if (columnExists == false)
                    throw new Exception("Can not alter Column:" + ColumnName + ", because it doesn't exist in Table:" + TableName);

                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Example: Column_Alter("T","Name",String,100,false) sends "ALTER TABLE T
                    // ALTER COLUMN Name VARCHAR (100) NOT NULL". What happens to existing data
                    // under the new type is left to the engine; this method only reports success
                    // or the thrown error.
                    cmd.CommandText = "ALTER TABLE " + TableName + " ALTER COLUMN " + ColumnName + " " + ConvertColumnType(ColumnType) + " " + (ColumnType == ColumnTypes.String ? "(" + ColumnLengte + ") " : "") + (ColumnAllowsNull == true ? "NULL" : "NOT NULL");
                    cmd.ExecuteNonQuery();
                }
                Column_AlterRET = true;
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                Column_AlterRET = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return Column_AlterRET;
        }

        /// <summary>
        /// Alter overload that can redeclare the column as AUTOINCREMENT(Seed,Increment). In that
        /// case type, length and nullability are left out of the statement.
        /// </summary>
        public override bool Column_Alter(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull, bool ColumnIsAutoNumber, int Seed, int Increment)
        {
            bool Column_AlterRET = false;
            try
            {
                bool tableExists = Table_Exists(TableName);
                bool columnExists = Column_Exists(TableName, ColumnName);

                if (tableExists == false)
                    throw new Exception("Can not alter Column:" + ColumnName + ", because Table:" + TableName + " doesn't exist ");

                if (columnExists == false)
                    throw new Exception("Can not alter Column:" + ColumnName + ", because it doesn't exist in Table:" + TableName);

                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // With Seed 100 and Increment 5 on T.Id, this sends "ALTER TABLE T ALTER
                    // COLUMN Id AUTOINCREMENT(100,5)".
                    cmd.CommandText = "ALTER TABLE " + TableName + " ALTER COLUMN " + ColumnName + " "
                                                     + (ColumnIsAutoNumber == false ? ConvertColumnType(ColumnType) + " " + (ColumnType == ColumnTypes.String ? "(" + ColumnLengte + ") " : "") + (ColumnAllowsNull == true ? "NULL" : "NOT NULL") : "AUTOINCREMENT(" + Seed + "," + Increment + ")");
                    cmd.ExecuteNonQuery();
                }
                Column_AlterRET = true;
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                Column_AlterRET = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return Column_AlterRET;
        }

        /// <summary>
        /// Renames a column through ADOX instead of SQL, by setting the Name of the column object
        /// in the catalog. The catalog connects on its own from Connection.ConnectionString, so
        /// Connection is neither opened nor closed here, and there is no finally block.
        /// </summary>
        public override bool Column_Rename(string TableName, string ColumnName, string ColumnNameNew)
        {
            bool Column_RenameRET = false;
            
            try
            {
                ADOX.Catalog catalog = new ADOX.Catalog();
                catalog.let_ActiveConnection(Connection.ConnectionString);  //Access

                // No existence check runs first. An unknown table or column name makes the indexer
                // throw, which the catch below records before returning false.
                catalog.Tables[TableName].Columns[ColumnName].Name = ColumnNameNew;

                // Releases the catalog's connection object and then the catalog itself, so the COM
                // references go away at once instead of at garbage collection. ActiveConnection is
                // read through the catalog, so the catalog must still be live when it is released.
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(catalog.ActiveConnection);
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(catalog);
                catalog = null;
                Column_RenameRET = true;
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                Column_RenameRET = false;
            }
            return Column_RenameRET;
        }

        /// <summary>
        /// Creates a new database file from the connection string with ADOX Catalog.Create,
        /// releases the catalog, and then opens Connection to that file.
        /// </summary>
        public override bool Database_Create()
        {
            bool Database_CreateRET = false;
            try
            {
                ADOX.Catalog catalog = new ADOX.Catalog();
                catalog.Create(Connection.ConnectionString);  //Access
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(catalog.ActiveConnection);
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(catalog);
                catalog = null;

                // Opening Connection here makes a new file that cannot be reached show up as
                // false. With KeepConnectionOpen true, the caller is left holding an open
                // connection to the new file.
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                Database_CreateRET = true;
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                Database_CreateRET = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return Database_CreateRET;
        }


        /// <summary>
        /// Deletes the file named by Data Source in the connection string. If no such file exists,
        /// it returns false without adding to Exceptions. A parsing or deletion error returns false
        /// with an entry.
        /// </summary>
        public override bool Database_Delete()
        {
            bool Database_DeleteRET = false;

            try
            {
                string connectionString = Connection.ConnectionString;
                // The path is the text after "Data Source=", up to but not including the last
                // character of the whole string. For "Provider=P;Data Source=C:\db\a.mdb;" this
                // gives "C:\db\a.mdb", dropping the trailing semicolon. The key must appear in
                // exactly that casing, because IndexOf is case-sensitive here.
                string path = connectionString.Substring(connectionString.IndexOf("Data Source=") + ("Data Source=").Length, connectionString.Length - (connectionString.IndexOf("Data Source=") + ("Data Source=").Length) - 1);

                FileInfo databaseFile = new FileInfo(path);
                if (databaseFile.Exists == true)
                {
                    databaseFile.Delete();
                    Database_DeleteRET = true;
                }
                databaseFile = null;
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                Database_DeleteRET = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return Database_DeleteRET;
        }
        /// <summary>
        /// Lists the .mdb files in the folder that holds the current database, without searching
        /// subfolders. An empty list means no file matched; null means an error was recorded in
        /// Exceptions.
        /// </summary>
        public override List<string> Database_List(bool ReturnDatabaseNameOnly)
        {
            List<string> Database_ListRET = new List<string>();
            try
            {
                string connectionString = Connection.ConnectionString;
                // This takes the text after "Data Source=" minus the last character, as in
                // Database_Delete, and keeps the folder of that file. Like Database_Delete, it
                // relies on Data Source being the last key in the connection string.
                string path = Path.GetDirectoryName(connectionString.Substring(connectionString.IndexOf("Data Source=") + ("Data Source=").Length, connectionString.Length - (connectionString.IndexOf("Data Source=") + ("Data Source=").Length) - 1));

                // The folder comes from Path.GetDirectoryName above; for "C:\db\a.mdb" that is
                // "C:\db".
                DirectoryInfo folder = new DirectoryInfo(path);
                FileInfo[] databaseFiles = folder.GetFiles("*.mdb", SearchOption.TopDirectoryOnly);
                foreach (FileInfo f in databaseFiles)
                {
                    // The detailed form separates fields with "|" and also ends with one, for
                    // example "Name=a.mdb|Size=4096|CreationDateTime=…|FullName=C:\db\a.mdb|".
                    // Size is in bytes, and the date text follows the current culture.
                    if (ReturnDatabaseNameOnly)
                        Database_ListRET.Add(f.Name);
                    else
                        Database_ListRET.Add("Name=" + f.Name + "|Size=" + f.Length + "|CreationDateTime=" + f.CreationTime + "|FullName=" + f.FullName + "|");
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                Database_ListRET = null;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return Database_ListRET;
        }


        /// <summary>
        /// Creates a single-column index. It refuses more than one column, an index name already
        /// used on the table, and a column that already has any index listed in the Indexes schema.
        /// </summary>
        public override bool Index_Create(string TableName, string IndexName, bool UNIQUE, params string[] ColumnName) // Access can only create 1 column indexes nog multiple column indexes
        {
            bool Index_CreateRET = false;
            try
            {
                // GetUpperBound(0) is the last valid position, so it exceeds 0 only when two or
                // more names were passed. An empty array gives -1, passes this test, and then
                // fails at ColumnName[0] below; that error is caught and the method returns false.
                if (ColumnName.GetUpperBound(0) > 0)
                {
                    string ColumnNames = "";
                    for (int i = 0; i <= ColumnName.GetUpperBound(0); i++)
                    {
                        // Joins the names for the error message only; {"A","B"} becomes "A,B".
                        ColumnNames += i == ColumnName.GetUpperBound(0) ? ColumnName[i].ToString() : ColumnName[i].ToString() + ",";
                    }
                    throw new Exception("Can not create Index:" + IndexName + ", in Table:" + TableName + " on Columns:" + ColumnNames + " because Access can only create 1 column indexes nog multiple column indexes");
                }

                // Index_Exists and Index_Exists_ByColumnName each close the connection in their
                // finally when KeepConnectionOpen is false. That is why the connection is opened
                // below, after both checks.
                if (Index_Exists(TableName, IndexName))
                    throw new Exception("Can not create Index:" + IndexName + ", in Table:" + TableName + " because it exists already");

                if (Index_Exists_ByColumnName(TableName, ColumnName[0]))
                    throw new Exception("Can not create Index:" + IndexName + ", in Table:" + TableName + " on Columns:" + ColumnName[0] + " because there is already an index on it");

                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Example: "CREATE UNIQUE INDEX IX_Name ON T(Name)". Without UNIQUE, the text
                    // has an extra space before INDEX, which still forms the same statement.
                    cmd.CommandText = "CREATE " + (UNIQUE == true ? "UNIQUE" : "") + " INDEX " + IndexName + " ON " + TableName + "(" + ColumnName[0] + ")";
                    cmd.ExecuteNonQuery();
                }
                Index_CreateRET = true;
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                Index_CreateRET = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return Index_CreateRET;
        }

        /// <summary>
        /// Drops a named index with DROP INDEX … ON … after Index_Exists confirms it. A missing
        /// index is reported as an error with false, not silently ignored.
        /// </summary>
        public override bool Index_Delete(string TableName, string IndexName)
        {
            bool Index_DeleteRET = false;
            try
            {
                if (Index_Exists(TableName, IndexName) == false)
                    throw new Exception("Can not drop Index:" + IndexName + ", in Table:" + TableName + " because it doesn't exist");

                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    cmd.CommandText = "DROP INDEX " + IndexName + " ON " + TableName;
                    cmd.ExecuteNonQuery();
                }
                Index_DeleteRET = true;
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                Index_DeleteRET = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return Index_DeleteRET;
        }

        /// <summary>
        /// Checks for an index by reading the "Indexes" schema collection with restrictions instead
        /// of running SQL. It returns false both when the index is absent and when the lookup
        /// fails; only Exceptions tells the two apart.
        /// </summary>
        public override bool Index_Exists(string TableName, string IndexName)
        {
            bool Index_ExistsRET = false;

            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                // The restriction array is positional: slot 2 filters by index name and slot 4 by
                // table name, and null slots apply no filter. Every Indexes lookup in this class
                // uses this five-slot layout.
                String[] restrictions = new String[5];
                restrictions[2] = IndexName;
                restrictions[4] = TableName;

                using (DataTable mySchema = Connection.GetSchema("Indexes", restrictions))
                {
                    // Any row count above zero counts as found, whether the index has one row or
                    // several.
                    Index_ExistsRET = mySchema.Rows.Count > 0 ? true : false;
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                Index_ExistsRET = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return Index_ExistsRET;
        }
        /// <summary>
        /// Scans every index row of the table and returns true at the first row whose COLUMN_NAME
        /// equals ColumnName. The comparison is exact and case-sensitive, so "name" does not match
        /// a column stored as "Name".
        /// </summary>
        public override bool Index_Exists_ByColumnName(string TableName, string ColumnName)
        {
            bool Index_Exists_ByColumnNameRET = false;

            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                String[] restrictions = new String[5];
                restrictions[4] = TableName;

                using (DataTable mySchema = Connection.GetSchema("Indexes", restrictions))
                {
                    foreach (DataRow myRow in mySchema.Rows)
                    {
                        if (myRow["COLUMN_NAME"].ToString() == ColumnName)
                        {
                            Index_Exists_ByColumnNameRET = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                Index_Exists_ByColumnNameRET = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return Index_Exists_ByColumnNameRET;
        }

        /// <summary>
        /// Lists the table's index rows. Each entry comes from one schema row with a single
        /// COLUMN_NAME, so an index name can repeat, and duplicates are not removed.
        /// </summary>
        public override List<string> Index_List(string TableName, bool ReturnIndexNameOnly)
        {
            List<string> Index_ListRET = new List<string>();
            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                String[] restrictions = new String[5];
                restrictions[4] = TableName;

                // With the name slot left null, all of the table's indexes come back, including
                // rows flagged PRIMARY_KEY that the primary key methods pick out of this same
                // collection.
                using (DataTable mySchema = Connection.GetSchema("Indexes", restrictions))
                {
                    foreach (DataRow myRow in mySchema.Rows)
                    {
                        if (ReturnIndexNameOnly)
                            Index_ListRET.Add(myRow["INDEX_NAME"].ToString());
                        else
                            Index_ListRET.Add("INDEX_NAME=" + myRow["INDEX_NAME"].ToString() + "|COLUMN_NAME=" + myRow["COLUMN_NAME"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                // Null, not an empty list, signals failure to the caller.
                Index_ListRET = null;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return Index_ListRET;
        }

        /// <summary>
        /// Adds a primary key constraint over one or more columns. The named check runs first, so
        /// recreating the same key reports "already exists" instead of the broader different-name
        /// message.
        /// </summary>
        public override bool PrimaryKey_Create(string TableName, string KeyName, params string[] ColumnName)
        {
            bool PrimaryKey_CreateRET = false;
            try
            {
                if (PrimaryKey_Exists(TableName, KeyName))
                    throw new Exception("Can not create PrimaryKey:" + KeyName + ", in Table:" + TableName + " because it already exists");

                if (PrimaryKey_Exists(TableName))
                    throw new Exception("Can not create PrimaryKey:" + KeyName + ", in Table:" + TableName + " because there is already a primarykey but with a different name");

                string ColumnNames = "";
                // Builds the comma list; {"Id","Code"} gives "Id,Code". An empty array leaves it
                // empty, and the statement is sent with "PRIMARY KEY ()".
                for (int i = 0; i <= ColumnName.GetUpperBound(0); i++)
                {
                    ColumnNames += i == ColumnName.GetUpperBound(0) ? ColumnName[i].ToString() : ColumnName[i].ToString() + ",";
                }

                // PrimaryKey_Exists closes the connection in its finally unless KeepConnectionOpen
                // is set, so it is reopened here.
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Example: "ALTER TABLE T ADD CONSTRAINT PK_T PRIMARY KEY (Id,Code)".
                    cmd.CommandText = "ALTER TABLE " + TableName + " ADD CONSTRAINT " + KeyName + " PRIMARY KEY (" + ColumnNames + ")";
                    cmd.ExecuteNonQuery();
                }
                PrimaryKey_CreateRET = true;
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                PrimaryKey_CreateRET = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return PrimaryKey_CreateRET;
        }
        /// <summary>
        /// Drops the primary key by constraint name. Because the existence check also uses that
        /// name, a primary key stored under a different name is reported as missing.
        /// </summary>
        public override bool PrimaryKey_Delete(string TableName, string KeyName)
        {
            bool PrimaryKey_DeleteRET = false;
            try
            {
                if (PrimaryKey_Exists(TableName, KeyName) == false)
                    throw new Exception("Can not drop PrimaryKey:" + KeyName + ", in Table:" + TableName + " because it doesn't exist");

                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    cmd.CommandText = "ALTER TABLE " + TableName + " DROP CONSTRAINT " + KeyName;
                    cmd.ExecuteNonQuery();
                }
                PrimaryKey_DeleteRET = true;
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                PrimaryKey_DeleteRET = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return PrimaryKey_DeleteRET;
        }

        /// <summary>
        /// Reports whether the table has any primary key, whatever its name, by looking for an
        /// index row whose PRIMARY_KEY value prints as "True".
        /// </summary>
        public override bool PrimaryKey_Exists(string TableName)
        {
            bool PrimaryKey_ExistsRET = false;

            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                String[] restrictions = new String[5];
                restrictions[4] = TableName;

                using (DataTable mySchema = Connection.GetSchema("Indexes", restrictions))
                {
                    foreach (DataRow myRow in mySchema.Rows)
                    {
                        // PRIMARY_KEY is compared through ToString, so a boolean true prints as
                        // "True". Any other value, including DBNull (which prints as an empty
                        // string), counts as not a key.
                        if (myRow["PRIMARY_KEY"].ToString() == "True")
                        {
                            PrimaryKey_ExistsRET = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                PrimaryKey_ExistsRET = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return PrimaryKey_ExistsRET;
        }

        /// <summary>
        /// Same scan as the one-argument overload, but the row's INDEX_NAME must also equal
        /// KeyName, compared case-sensitively.
        /// </summary>
        public override bool PrimaryKey_Exists(string TableName, string KeyName)
        {
            bool PrimaryKey_ExistsRET = false;

            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                String[] restrictions = new String[5];
                restrictions[4] = TableName;

                using (DataTable mySchema = Connection.GetSchema("Indexes", restrictions))
                {
                    foreach (DataRow myRow in mySchema.Rows)
                    {
                        if (myRow["PRIMARY_KEY"].ToString() == "True" && myRow["INDEX_NAME"].ToString() == KeyName)
                        {
                            PrimaryKey_ExistsRET = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                PrimaryKey_ExistsRET = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return PrimaryKey_ExistsRET;
        }

        /// <summary>
        /// Lists only rows flagged as primary key. When the schema gives one row per key column, a
        /// composite key yields entries such as "PRIMARYKEY_NAME=PK_T|COLUMN_NAME=Id" and
        /// "PRIMARYKEY_NAME=PK_T|COLUMN_NAME=Code".
        /// </summary>
        public override List<string> PrimaryKey_List(string TableName, bool ReturnKeyNameOnly)
        {
            List<string> PrimaryKey_ListRET = new List<string>();
            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                String[] restrictions = new String[5];
                restrictions[4] = TableName;

                using (DataTable mySchema = Connection.GetSchema("Indexes", restrictions))
                {
                    foreach (DataRow myRow in mySchema.Rows)
                    {
                        if (myRow["PRIMARY_KEY"].ToString() == "True")
                        {
                            if (ReturnKeyNameOnly)
                                PrimaryKey_ListRET.Add(myRow["INDEX_NAME"].ToString());
                            else
                                PrimaryKey_ListRET.Add("PRIMARYKEY_NAME=" + myRow["INDEX_NAME"].ToString() + "|COLUMN_NAME=" + myRow["COLUMN_NAME"].ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                PrimaryKey_ListRET = null;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return PrimaryKey_ListRET;
        }

        /// <summary>
        /// Adds a single-column foreign key from ColumnName to ForeignTableName(ForeignColumnName).
        /// Only the key name is checked first; a missing referenced table or column shows up as an
        /// exception from ExecuteNonQuery and is recorded.
        /// </summary>
        public override bool ForeignKey_Create(string TableName, string KeyName, string ColumnName, string ForeignTableName, string ForeignColumnName)
        {
            bool ForeignKey_CreateRET = false;
            try
            {
                if (ForeignKey_Exists(TableName, KeyName))
                    throw new Exception("Can not create ForeignKey:" + KeyName + ", in Table:" + TableName + " because it already exists");

                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Example: "ALTER TABLE Orders ADD CONSTRAINT FK_Cust FOREIGN KEY (CustId)
                    // REFERENCES Customers(Id)".
                    cmd.CommandText = "ALTER TABLE " + TableName + " ADD CONSTRAINT " + KeyName + " FOREIGN KEY (" + ColumnName + ") REFERENCES " + ForeignTableName + "(" + ForeignColumnName + ")";
                    cmd.ExecuteNonQuery();
                }
                ForeignKey_CreateRET = true;
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                ForeignKey_CreateRET = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return ForeignKey_CreateRET;
        }

        /// <summary>
        /// Drops a foreign key by name with the same DROP CONSTRAINT form as PrimaryKey_Delete,
        /// after confirming the key exists through MSysRelationships.
        /// </summary>
        public override bool ForeignKey_Delete(string TableName, string KeyName)
        {
            bool ForeignKey_DeleteRET = false;
            try
            {
                if (ForeignKey_Exists(TableName, KeyName) == false)
                    throw new Exception("Can not drop ForeignKey:" + KeyName + ", in Table:" + TableName + " because it doesn't exist");

                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    cmd.CommandText = "ALTER TABLE " + TableName + " DROP CONSTRAINT " + KeyName;
                    cmd.ExecuteNonQuery();
                }
                ForeignKey_DeleteRET = true;
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                ForeignKey_DeleteRET = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return ForeignKey_DeleteRET;
        }

        /// <summary>
        /// Counts rows in the MSysRelationships system table whose szObject equals the table name,
        /// meaning relationships where this table is the referencing side, and returns true for any
        /// count above zero.
        /// </summary>
        public override bool ForeignKey_Exists(string TableName)
        {
            bool ForeignKey_ExistsRET = false;

            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // The table name is passed as a positional "?" parameter instead of being
                    // concatenated into the text, so names with quotes need no escaping in this
                    // query.
                    cmd.CommandText = " SELECT COUNT(1) FROM MSysRelationships WHERE szObject = ?";
                    DbParameter tableParameter = cmd.CreateParameter();
                    // A null TableName is sent as an empty string, so the parameter always carries
                    // a value.
                    tableParameter.Value = TableName ?? "";
                    cmd.Parameters.Add(tableParameter);
                    // The count is converted to text and back to an int before the test for a
                    // value above zero.
                    string strReturnValue = cmd.ExecuteScalar().ToString();
                    ForeignKey_ExistsRET = Convert.ToInt32(strReturnValue) > 0;
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                ForeignKey_ExistsRET = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return ForeignKey_ExistsRET;
        }

        public override bool ForeignKey_Exists(string TableName, string KeyName)
        {
            bool ForeignKey_ExistsRET = false;

            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // "?" parameters bind by position, so the table parameter must be added before
                    // the key parameter to match szObject and szRelationship in that order.
                    cmd.CommandText = " SELECT COUNT(1) FROM MSysRelationships WHERE szObject = ? AND szRelationship = ?";
                    DbParameter tableParameter = cmd.CreateParameter();
                    tableParameter.Value = TableName ?? "";
                    cmd.Parameters.Add(tableParameter);
                    DbParameter keyParameter = cmd.CreateParameter();
                    keyParameter.Value = KeyName ?? "";
                    cmd.Parameters.Add(keyParameter);
                    string strReturnValue = cmd.ExecuteScalar().ToString();
                    ForeignKey_ExistsRET = Convert.ToInt32(strReturnValue) > 0;
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                ForeignKey_ExistsRET = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return ForeignKey_ExistsRET;
        }
        public override List<string> ForeignKey_List(string TableName, bool ReturnKeyNameOnly)
        {
            List<string> ForeignKey_ListRET = new List<string>();
            try
            {
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Aliases the system-table fields to readable names. Only FOREIGNKEY_NAME and
                    // COLUMN_NAME are used below; the referenced table and column are selected but
                    // not returned.
                    cmd.CommandText = " SELECT szRelationship AS FOREIGNKEY_NAME,        szObject AS TABLE_NAME,        szColumn AS COLUMN_NAME,        szReferencedObject AS FOREIGNKEY_TABLE_NAME,        szReferencedColumn AS FOREIGNKEY_COLUMN_NAME FROM MSysRelationships WHERE szObject = ?";
                    DbParameter tableParameter = cmd.CreateParameter();
                    tableParameter.Value = TableName ?? "";
                    cmd.Parameters.Add(tableParameter);
                    using (DbDataReader myReader = cmd.ExecuteReader())
                    {
                        while (myReader.Read())
                        {
                            if (ReturnKeyNameOnly)
                                ForeignKey_ListRET.Add(myReader["FOREIGNKEY_NAME"].ToString());
                            else
                                ForeignKey_ListRET.Add("FOREIGNKEY_NAME=" + myReader["FOREIGNKEY_NAME"].ToString() + "|COLUMN_NAME=" + myReader["COLUMN_NAME"].ToString() );
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                ForeignKey_ListRET = null;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return ForeignKey_ListRET;
        }


        /// <summary>
        /// Creates a table with one column, using the same statement Column_Create builds for a
        /// missing table, but fails outright if the table already exists.
        /// </summary>
        public override bool Table_Create(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull)
        {
            bool Table_CreateRET = false;
            try
            {
                if (Table_Exists(TableName))
                    throw new Exception("Can not create Table:" + TableName + " because it already exist");

                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    cmd.CommandText = "CREATE TABLE " + TableName + "(" + ColumnName + " " + ConvertColumnType(ColumnType) + " " + (ColumnType ==ColumnTypes.String ? "(" + ColumnLengte + ") " : "") + (ColumnAllowsNull == true ? "NULL" : "NOT NULL") + ")";
                    cmd.ExecuteNonQuery();
                }
                Table_CreateRET = true;
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                Table_CreateRET = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return Table_CreateRET;
        }

        /// <summary>
        /// AutoNumber variant. With ColumnIsAutoNumber true, the single column becomes
        /// AUTOINCREMENT(Seed,Increment), as in "CREATE TABLE T(Id AUTOINCREMENT(1,1))", and type,
        /// length and nullability are ignored.
        /// </summary>
        public override bool Table_Create(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull, bool ColumnIsAutoNumber, int Seed, int Increment)
        {
            bool Table_CreateRET = false;
            try
            {
                if (Table_Exists(TableName))
                    throw new Exception("Can not create Table:" + TableName + " because it already exist");

                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    cmd.CommandText = "CREATE TABLE " + TableName + "(" 
                                                      + ColumnName + " " 
                                                      + (ColumnIsAutoNumber == false ? ConvertColumnType(ColumnType) + " " + (ColumnType == ColumnTypes.String ? "(" + ColumnLengte + ") " : "") + (ColumnAllowsNull == true ? "NULL" : "NOT NULL") : "AUTOINCREMENT(" + Seed + "," + Increment + ")") 
                                                      + ")";
                    cmd.ExecuteNonQuery();
                }
                Table_CreateRET = true;
            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                Table_CreateRET = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return Table_CreateRET;
        }


        /// <summary>
        /// Renames a table through an ADOX catalog after Table_Exists confirms it. Beyond that
        /// check, Connection is not used, and no finally block closes it.
        /// </summary>
        public override bool Table_Rename(string TableName, string TabelNameNew)
        {
            bool Table_RenameRET = false;
            try
            {
                if (Table_Exists(TableName) == false)
                    throw new Exception("Can not rename Table:" + TableName + " because it doesn't exist");

                ADOX.Catalog catalog = new ADOX.Catalog();
                catalog.let_ActiveConnection(Connection.ConnectionString);  //Access
                // Setting Name on the catalog's table object performs the rename directly; no SQL
                // is sent.
                catalog.Tables[TableName].Name = TabelNameNew;
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(catalog.ActiveConnection);
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(catalog);
                catalog = null;
                Table_RenameRET = true;

            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                Table_RenameRET = false;
            }
            return Table_RenameRET;
        }


        /// <summary>
        /// Renames a view the same way after View_Exists confirms it. The view is looked up by name
        /// in the catalog's Tables collection.
        /// </summary>
        public override bool View_Rename(string ViewName, string ViewNameNew)
        {
            bool View_RenameRET = false;
            try
            {
                if (View_Exists(ViewName) == false)
                    throw new Exception("Can not rename View:" + ViewName + " because it doesn't exist");

                ADOX.Catalog catalog = new ADOX.Catalog();
                catalog.let_ActiveConnection(Connection.ConnectionString);  //Access
                catalog.Tables[ViewName].Name = ViewNameNew;
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(catalog.ActiveConnection);
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(catalog);
                catalog = null;
                View_RenameRET = true;

            }
            catch (Exception ex)
            {
                Exceptions.Add(ex);
                View_RenameRET = false;
            }
            return View_RenameRET;
        }

        /// <summary>
        /// Maps the ColumnTypes values to the Access type names that every statement builder in
        /// this class puts into its SQL.
        /// </summary>
        public override string ConvertColumnType(ColumnTypes ColumnType)
        {
            switch (ColumnType)
            {
                case ColumnTypes.Integer:
                    return "INTEGER";

                case ColumnTypes.Double:
                    return "DOUBLE";

                // String maps to VARCHAR and is the only type the builders follow with "(length)";
                // Text maps to TEXT with no length.
                case ColumnTypes.String:
                    return "VARCHAR";

                case ColumnTypes.Text:
                    return "TEXT";

                case ColumnTypes.Boolean:
                    return "BIT";

                case ColumnTypes.Date:
                    return "DATE";

                // Time has no type name of its own here and is declared as DATE, the same as Date.
                case ColumnTypes.Time:
                    return "DATE";

            }

            // Any ColumnTypes value not listed above returns null. String concatenation renders
            // null as nothing, so the column definition built from it then has no type name.
            return null;
        }
    }
}

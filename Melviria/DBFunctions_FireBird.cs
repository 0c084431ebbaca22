/*
 * Manages the schema of a Firebird database: it creates, checks, alters, renames, lists and drops
 * columns, tables, indexes, primary and foreign keys, stored procedures and views, and it creates
 * and drops the database itself. Most operations follow one pattern: guard with a sibling
 * existence check, open the shared Connection if it is closed, build the DDL or PSQL text by
 * concatenating the caller's names and run it, then record any exception in base.Exceptions and
 * return false (or null for lists) instead of throwing. Lookups read Firebird's RDB$ system tables
 * through named parameters holding upper-cased names. The finally blocks close the connection
 * unless KeepConnectionOpen is set, so a nested call such as Table_Exists inside Column_Create can
 * leave it closed, and each method re-checks the connection state before executing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;

namespace Melviria
{
    /// <summary>
    /// Declares no fields of its own. Connection, KeepConnectionOpen, CommandTimeOut and Exceptions
    /// are used unqualified or through base, so every call on one instance works on the same
    /// connection and adds to the same exception list. Callers learn why an operation returned
    /// false or null only by reading that list.
    /// </summary>
    internal class DBFunctions_FireBird : DBFunctionsBase, Melviria.iDBFunctions
    {
        /// <summary>
        /// Only forwards the connection, the keep-open flag and the command timeout to the base
        /// constructor; this class adds nothing to construction.
        /// </summary>
        public DBFunctions_FireBird(ref DbConnection connection, ref bool keepConnectionOpen, ref int commandTimeOut)
            : base(ref connection, ref keepConnectionOpen, ref commandTimeOut)
        {

        }
        #region columns
        /// <summary>
        /// Adds one column, creating the table around it when the table is missing and
        /// CreateTableIfNotExists allows it. It returns true only after a CREATE TABLE or an ALTER
        /// TABLE ... ADD has executed. A column that already exists, or a missing table with the
        /// flag false, makes the guard throw; the catch turns that into false plus a recorded
        /// exception.
        /// </summary>
        public override bool Column_Create(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull, bool CreateTableIfNotExists)
        {
            bool Return = false;

            try
            {
                // Both existence checks run before this method opens the connection. Each check
                // opens the connection itself and, when KeepConnectionOpen is false, closes it
                // again in its own finally, which is why the open-if-closed test comes later. A
                // failed lookup also reads as false, with its exception recorded.
                bool Table_Exists = this.Table_Exists(TableName);
                bool Column_Exists = this.Column_Exists(TableName, ColumnName);

                // A throw inside the try never leaves the method. The catch below stores it in
                // base.Exceptions and sets the result to false. Every guard in this file works
                // this way.
                if (Column_Exists)
                    throw new Exception("Can not create Column:" + ColumnName + ", because it exists already");

                if (Table_Exists == false && CreateTableIfNotExists == false)
                    throw new Exception("Can not create Column:" + ColumnName + ", because Table:" + TableName + " doesn't exist and parameter CreateTableIfNotExists = " + CreateTableIfNotExists);

                // Table_Exists is a snapshot taken before any DDL runs and is never re-read. After
                // CREATE TABLE succeeds, the block below still sees false and is skipped, so the
                // column is added exactly once.
                if (Table_Exists == false)
                {
                    if (CreateTableIfNotExists == true)
                    {
                        if (Connection.State == System.Data.ConnectionState.Closed)
                            Connection.Open();

                        using (DbCommand cmd = Connection.CreateCommand())
                        {
                            cmd.CommandTimeout = CommandTimeOut;
                            // The first column is declared inline in CREATE TABLE. For TableName
                            // T, ColumnName ID, Integer and ColumnAllowsNull false this builds
                            // "CREATE TABLE T(ID INTEGER NOT NULL)". A length in parentheses is
                            // added only for ColumnTypes.String, so a String of length 50 gives
                            // "VARCHAR (50)".
                            cmd.CommandText = "CREATE TABLE " + TableName + "(" + ColumnName + " " + this.ConvertColumnType(ColumnType) + " " + (ColumnType == ColumnTypes.String ? "(" + ColumnLengte + ") " : "") + (ColumnAllowsNull ? "" : "NOT NULL") + ")";
                            cmd.ExecuteNonQuery();
                            Return = true;
                        }

                    }
                }

                // This is the path for an existing table: the column is appended with ALTER TABLE
                // ... ADD.
                if (Table_Exists == true)
                {
                    if (Connection.State == System.Data.ConnectionState.Closed)
                        Connection.Open();

                    using (DbCommand cmd = Connection.CreateCommand())
                    {
                        cmd.CommandTimeout = CommandTimeOut;
                        // For table T, column NAME, String, length 50 and not nullable this builds
                        // "ALTER TABLE T ADD NAME VARCHAR (50) NOT NULL". A nullable column adds
                        // no NULL keyword, so the text ends after the type.
                        cmd.CommandText = "ALTER TABLE " + TableName + " ADD " + ColumnName + " " + this.ConvertColumnType(ColumnType) + " " + (ColumnType == ColumnTypes.String ? "(" + ColumnLengte + ") " : "") + (ColumnAllowsNull ? "" : "NOT NULL");
                        cmd.ExecuteNonQuery();
                        Return = true;
                    }
                }
            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                // The connection is closed only when the caller has not asked to keep it open. The
                // state check avoids closing twice when a nested call already closed it.
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }





        /// <summary>
        /// Changes the type, and optionally the nullability text, of an existing column. Both the
        /// table and the column must exist, and the lookups upper-case the names before comparing.
        /// Any failure, including the guard throws, gives false with the exception recorded.
        /// </summary>
        public override bool Column_Alter(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull)
        {
            bool Return = false;

            try
            {
                bool Table_Exists = this.Table_Exists(TableName);
                bool Column_Exists = this.Column_Exists(TableName, ColumnName);

                if (Table_Exists == false)
                {
                    throw new Exception("Can not alter Column:" + ColumnName + ", because Table:" + TableName + " doesn't exist ");
                }
                if (Column_Exists == false)
                    throw new Exception("Can not alter Column:" + ColumnName + ", because it doesn't exist in Table:" + TableName);

                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Uses Firebird's ALTER column TYPE form. For table T, column NAME, String,
                    // length 80 and not nullable this builds "ALTER TABLE T ALTER NAME TYPE
                    // VARCHAR (80) NOT NULL". The type text comes from ConvertColumnType, the same
                    // as in Column_Create.
                    cmd.CommandText = "ALTER TABLE " + TableName + " ALTER " + ColumnName + " TYPE " + this.ConvertColumnType(ColumnType) + " " + (ColumnType == ColumnTypes.String ? "(" + ColumnLengte + ") " : "") + (ColumnAllowsNull ? "" : "NOT NULL");
                    cmd.ExecuteNonQuery();
                    Return = true;
                }
            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }





        /// <summary>
        /// Renames a column in place. The table and the old column name must exist; ColumnNameNew
        /// is not checked before the statement runs, so a clash surfaces as a server exception
        /// recorded in Exceptions.
        /// </summary>
        public override bool Column_Rename(string TableName, string ColumnName, string ColumnNameNew)
        {
            bool Return = false;

            try
            {
                bool Table_Exists = this.Table_Exists(TableName);
                bool Column_Exists = this.Column_Exists(TableName, ColumnName);

                if (Table_Exists == false)
                    throw new Exception("Can not alter Column:" + ColumnName + ", because Table:" + TableName + " doesn't exist ");

                if (Column_Exists == false)
                    throw new Exception("Can not alter Column:" + ColumnName + ", because it doesn't exist in Table:" + TableName);

                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Builds, for example, "ALTER TABLE T ALTER COLUMN OLDNAME TO NEWNAME". The
                    // names go in unquoted, so the server resolves them case-insensitively, while
                    // the existence checks above compare upper-cased copies.
                    cmd.CommandText = "ALTER TABLE " + TableName + " ALTER COLUMN " + ColumnName + " TO " + ColumnNameNew;
                    cmd.ExecuteNonQuery();
                    Return = true;
                }
            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }
        /// <summary>
        /// Unquoted identifiers are stored upper case, so the names are upper-cased as in Table_Exists.
        /// </summary>
        public override bool Column_Exists(string TableName, string ColumnName)
        {
            return base.Column_Exists(TableName.ToUpper(), ColumnName.ToUpper());
        }

        /// <summary>
        /// Upper-cases the table name for the same reason as Column_Exists, then defers to the base
        /// listing.
        /// </summary>
        public override List<string> Column_List(string TableName)
        {
            return base.Column_List(TableName.ToUpper());
        }
        #endregion

        #region database
        /// <summary>
        /// Creates the database named by the connection's connection string. It fails with a
        /// recorded exception when Database_Exists reports that the database is already there.
        /// </summary>
        public override bool Database_Create()
        {
            bool Return = false;
            try
            {
                if (this.Database_Exists())
                    throw new Exception("Can not create Database:" + this.Connection.Database + " because it already exists");


                // The static FbConnection.CreateDatabase works from the connection string alone,
                // so it does not need Connection to be open.
                FbConnection.CreateDatabase(this.Connection.ConnectionString);

                // Attaches to the new database straight away. With KeepConnectionOpen true the
                // caller is left with an open connection to it; otherwise the finally closes it
                // again, and the call still confirms that the new database can be opened.
                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                Return = true;
            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }




        /// <summary>
        /// Drops the database named by the connection string. It requires Database_Exists to report
        /// true first, and it returns true once DropDatabase completes without throwing.
        /// </summary>
        public override bool Database_Delete()
        {
            bool Return = false;
            try
            {
                if (this.Database_Exists() == false)
                    throw new Exception("Can not delete Database:" + this.Connection.Database + " because it doesn't exist");

                // Database_Exists and earlier calls leave this connection (kept open) and pooled
                // connections attached to the database. Closing it and clearing the pools first
                // releases them, because Firebird refuses to drop a database that still has attachments.
                Connection.Close();
                FbConnection.ClearAllPools();
                // Like CreateDatabase, this static call takes the connection string rather than
                // the connection object, which is already closed at this point.
                FbConnection.DropDatabase(this.Connection.ConnectionString);

                Return = true;
            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                // After a successful drop the connection is already closed, so this only matters
                // when an earlier step threw while it was still open.
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }
        #endregion

        #region index
        /// <summary>
        /// Creates a single- or multi-column index, unique when UNIQUE is true. It refuses an index
        /// name that Index_Exists already finds for this table. The column order in ColumnName
        /// becomes the key order.
        /// </summary>
        public override bool Index_Create(string TableName, string IndexName, bool UNIQUE, params string[] ColumnName)
        {
            bool Return = false;

            try
            {
                if (this.Index_Exists(TableName, IndexName))
                    throw new Exception("Can not create Index:" + IndexName + ", in Table:" + TableName + " because it exists already");

                string ColumnNames = "";

                // Joins the columns with commas and no trailing comma: for {"A","B","C"}
                // GetUpperBound(0) is 2, so the result is "A,B,C". An empty array has upper bound
                // -1, the loop never runs and the list in parentheses stays empty.
                for (int r = 0; r <= ColumnName.GetUpperBound(0); r++)
                    ColumnNames += r == ColumnName.GetUpperBound(0) ? ColumnName[r].ToString() : ColumnName[r].ToString() + ",";

                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Builds, for example, "CREATE UNIQUE INDEX IX_T_AB ON T(A,B)". When UNIQUE is
                    // false the text becomes "CREATE  INDEX ..." with two spaces, which SQL
                    // ignores.
                    cmd.CommandText = "CREATE " + (UNIQUE ? "UNIQUE" : "") + " INDEX " + IndexName + " ON " + TableName + "(" + ColumnNames + ")";
                    cmd.ExecuteNonQuery();
                    Return = true;
                }
            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }




        /// <summary>
        /// Drops an index after confirming that it exists on the given table. The table name is
        /// used only by that check.
        /// </summary>
        public override bool Index_Delete(string TableName, string IndexName)
        {
            bool Return = false;

            try
            {
                if (this.Index_Exists(TableName, IndexName) == false)
                    throw new Exception("Can not delete Index:" + IndexName + ", in Table:" + TableName + " because it doesn't exist");

                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // DROP INDEX takes only the index name, because Firebird index names are
                    // unique across the whole database rather than per table.
                    cmd.CommandText = "DROP INDEX " + IndexName;
                    cmd.ExecuteNonQuery();
                    Return = true;
                }

            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }




        /// <summary>
        /// Reports whether RDB$INDICES has a row for this table and index name. This includes the
        /// indexes Firebird creates to back primary, foreign and unique keys.
        /// </summary>
        public override bool Index_Exists(string TableName, string IndexName)
        {
            bool Return = false;

            try
            {
                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    cmd.CommandText = " SELECT RDB$INDEX_NAME, RDB$RELATION_NAME" +
                                      " FROM RDB$INDICES " +
                                      " WHERE RDB$RELATION_NAME = @TableName" +
                                      " AND RDB$INDEX_NAME = @IndexName";
                    // The system tables store unquoted identifiers in upper case, so both values
                    // are upper-cased. Passing them as parameters keeps the names out of the SQL
                    // text.
                    this.AddParameter(cmd, "@TableName", TableName.ToUpper());
                    this.AddParameter(cmd, "@IndexName", IndexName.ToUpper());

                    DbDataReader dr = cmd.ExecuteReader();

                    // Reading a single row is enough to prove that the index exists; the loop only
                    // drains the result. With no rows the result stays false.
                    while (dr.Read())
                    {
                        Return = true;
                    }
                }

            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }




        /// <summary>
        /// Reports whether any index on the table includes ColumnName in any position, not just as
        /// its first column. It walks each index of the table and then that index's segments,
        /// stopping at the first match.
        /// </summary>
        public override bool Index_Exists_ByColumnName(string TableName, string ColumnName)
        {
            bool Return = false;

            try
            {
                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd1 = Connection.CreateCommand())
                {
                    cmd1.CommandTimeout = CommandTimeOut;
                    // The outer query lists every index on the table; for each one, an inner query
                    // reads its columns from RDB$INDEX_SEGMENTS.
                    cmd1.CommandText = " SELECT RDB$RELATION_NAME, RDB$INDEX_NAME" +
                                       " FROM RDB$INDICES " +
                                       " WHERE RDB$RELATION_NAME = @TableName";
                    this.AddParameter(cmd1, "@TableName", TableName.ToUpper());

                    DbDataReader dr1 = cmd1.ExecuteReader();

                    while (dr1.Read())
                    {
                        using (DbCommand cmd2 = Connection.CreateCommand())
                        {
                            cmd2.CommandTimeout = CommandTimeOut;
                            cmd2.CommandText = "SELECT RDB$INDEX_NAME, RDB$FIELD_NAME " +
                                               "FROM RDB$INDEX_SEGMENTS " +
                                               "WHERE RDB$INDEX_NAME = @IndexName";
                            // The index name goes back exactly as read. A comparison against a
                            // fixed-length CHAR column ignores trailing blanks, so any padding
                            // does not stop the match.
                            this.AddParameter(cmd2, "@IndexName", dr1.GetString(1));

                            DbDataReader dr2 = cmd2.ExecuteReader();

                            while (dr2.Read())
                            {
                                // Field names from the system tables can carry trailing blank
                                // padding, so the stored name is trimmed and both sides are
                                // upper-cased. For example, "NAME   " and "name" both compare as
                                // "NAME".
                                if (dr2.GetString(1).ToUpper().Trim() == ColumnName.ToUpper())
                                {
                                    Return = true;
                                    break;
                                }
                            }
                        }

                        // The inner break leaves only the segment loop, so this second check stops
                        // scanning the remaining indexes once a match is found.
                        if (Return == true)
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }




        /// <summary>
        /// Lists the indexes of a table. With ReturnIndexNameOnly it returns one entry per index;
        /// otherwise it returns one entry per indexed column. On any error it returns null instead
        /// of a partial or empty list.
        /// </summary>
        public override List<string> Index_List(string TableName, bool ReturnIndexNameOnly)
        {
            List<string> Return = new List<string>();

            try
            {
                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd1 = Connection.CreateCommand())
                {
                    cmd1.CommandTimeout = CommandTimeOut;
                    cmd1.CommandText = " SELECT RDB$RELATION_NAME, RDB$INDEX_NAME" +
                                       " FROM RDB$INDICES " +
                                       " WHERE RDB$RELATION_NAME = @TableName";
                    this.AddParameter(cmd1, "@TableName", TableName.ToUpper());

                    DbDataReader dr1 = cmd1.ExecuteReader();

                    while (dr1.Read())
                    {
                        if (ReturnIndexNameOnly)
                        {
                            // Index names are returned as read from RDB$INDICES, without trimming,
                            // so any blank padding from the system table stays in the string.
                            Return.Add(dr1.GetString(1));
                        }
                        else
                        {
                            using (DbCommand cmd2 = Connection.CreateCommand())
                            {
                                cmd2.CommandTimeout = CommandTimeOut;
                                cmd2.CommandText = "SELECT RDB$INDEX_NAME, RDB$FIELD_NAME " +
                                                   "FROM RDB$INDEX_SEGMENTS " +
                                                   "WHERE RDB$INDEX_NAME = @IndexName";
                                this.AddParameter(cmd2, "@IndexName", dr1.GetString(1));

                                DbDataReader dr2 = cmd2.ExecuteReader();

                                while (dr2.Read())
                                {
                                    // Each segment becomes one entry such as
                                    // "INDEX_NAME=IX_T_AB|COLUMN_NAME=A". An index on two columns
                                    // therefore contributes two entries, one for A and one for B,
                                    // in the order the server returns them.
                                    Return.Add("INDEX_NAME=" + dr2.GetString(0) + "|COLUMN_NAME=" + dr2.GetString(1));
                                }
                            }
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                // Null, not an empty list, marks a failure, so callers must check for null before
                // they iterate. An empty list means that the query ran and found no indexes.
                Return = null;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }
        #endregion

        #region primarykey
        /// <summary>
        /// Adds a named primary key constraint over the listed columns. It is rejected when a
        /// primary key with this name exists, and also when the table has any primary key at all,
        /// because a table can hold only one.
        /// </summary>
        public override bool PrimaryKey_Create(string TableName, string KeyName, params string[] ColumnName)
        {
            bool Return = false;

            try
            {
                // The named check runs first, so a repeated call with the same key name reports
                // "already exists" rather than the different-name message below.
                if (this.PrimaryKey_Exists(TableName, KeyName))
                    throw new Exception("Can not create PrimaryKey:" + KeyName + ", in Table:" + TableName + " because it already exists");

                if (this.PrimaryKey_Exists(TableName))
                    throw new Exception("Can not create PrimaryKey:" + KeyName + ", in Table:" + TableName + " because there is already a primarykey but with a different name");

                string ColumnNames = "";

                for (int r = 0; r <= ColumnName.GetUpperBound(0); r++)
                    ColumnNames += r == ColumnName.GetUpperBound(0) ? ColumnName[r].ToString() : ColumnName[r].ToString() + ",";

                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Uses the same comma join as Index_Create, so columns {"ID","LINE"} give
                    // "ALTER TABLE T ADD CONSTRAINT PK_T PRIMARY KEY (ID,LINE)".
                    cmd.CommandText = "ALTER TABLE " + TableName + " ADD CONSTRAINT " + KeyName + " PRIMARY KEY (" + ColumnNames + ")";
                    cmd.ExecuteNonQuery();
                    Return = true;
                }
            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }




        /// <summary>
        /// Drops a primary key constraint by name. The constraint must be found as a PRIMARY KEY on
        /// this table, so a foreign key name passed here fails the guard.
        /// </summary>
        public override bool PrimaryKey_Delete(string TableName, string KeyName)
        {
            bool Return = false;

            try
            {
                if (this.PrimaryKey_Exists(TableName, KeyName) == false)
                    throw new Exception("Can not drop PrimaryKey:" + KeyName + ", in Table:" + TableName + " because it doesn't exist");

                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Primary and foreign keys are both dropped as constraints, with the same
                    // statement shape that ForeignKey_Delete uses.
                    cmd.CommandText = "ALTER TABLE " + TableName + " DROP CONSTRAINT " + KeyName;
                    cmd.ExecuteNonQuery();
                    Return = true;
                }
            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }




        /// <summary>
        /// Reports whether the table has any primary key, whatever its name. PrimaryKey_Create
        /// relies on this check to refuse a second key.
        /// </summary>
        public override bool PrimaryKey_Exists(string TableName)
        {
            bool Return = false;

            try
            {
                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // The constraint type is compared as a fixed literal, so only primary key rows
                    // from RDB$RELATION_CONSTRAINTS count; unique, foreign and check constraints
                    // are ignored.
                    cmd.CommandText = " SELECT RDB$CONSTRAINT_NAME, RDB$CONSTRAINT_TYPE, RDB$RELATION_NAME " +
                                      " FROM RDB$RELATION_CONSTRAINTS " +
                                      " WHERE RDB$CONSTRAINT_TYPE = 'PRIMARY KEY' " +
                                      " AND RDB$RELATION_NAME = @TableName";
                    this.AddParameter(cmd, "@TableName", TableName.ToUpper());

                    DbDataReader dr = cmd.ExecuteReader();

                    while (dr.Read())
                    {
                        Return = true;
                    }
                }

            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }




        /// <summary>
        /// Reports whether a primary key with exactly this name exists on the table. Both names are
        /// upper-cased to match how unquoted identifiers are stored.
        /// </summary>
        public override bool PrimaryKey_Exists(string TableName, string KeyName)
        {
            bool Return = false;

            try
            {
                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    cmd.CommandText = " SELECT RDB$CONSTRAINT_NAME, RDB$CONSTRAINT_TYPE, RDB$RELATION_NAME " +
                                      " FROM RDB$RELATION_CONSTRAINTS " +
                                      " WHERE RDB$CONSTRAINT_TYPE = 'PRIMARY KEY' " +
                                      " AND RDB$RELATION_NAME = @TableName" +
                                      " AND RDB$CONSTRAINT_NAME = @KeyName";
                    this.AddParameter(cmd, "@TableName", TableName.ToUpper());
                    this.AddParameter(cmd, "@KeyName", KeyName.ToUpper());

                    DbDataReader dr = cmd.ExecuteReader();

                    while (dr.Read())
                    {
                        Return = true;
                    }
                }

            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }




        /// <summary>
        /// Lists the table's primary key, either by constraint name or as one entry per key column.
        /// It returns null on any error, as Index_List does.
        /// </summary>
        public override List<string> PrimaryKey_List(string TableName, bool ReturnKeyNameOnly)
        {
            List<string> Return = new List<string>();

            try
            {
                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd1 = Connection.CreateCommand())
                {
                    cmd1.CommandTimeout = CommandTimeOut;
                    cmd1.CommandText = " SELECT RDB$CONSTRAINT_NAME, RDB$CONSTRAINT_TYPE, RDB$RELATION_NAME " +
                                       " FROM RDB$RELATION_CONSTRAINTS " +
                                       " WHERE RDB$CONSTRAINT_TYPE = 'PRIMARY KEY' " +
                                       " AND RDB$RELATION_NAME = @TableName";
                    this.AddParameter(cmd1, "@TableName", TableName.ToUpper());

                    DbDataReader dr1 = cmd1.ExecuteReader();

                    while (dr1.Read())
                    {
                        if (ReturnKeyNameOnly)
                        {
                            Return.Add(dr1.GetString(0));
                        }
                        else
                        {
                            using (DbCommand cmd2 = Connection.CreateCommand())
                            {
                                cmd2.CommandTimeout = CommandTimeOut;
                                cmd2.CommandText = " SELECT RDB$INDEX_NAME, RDB$FIELD_NAME " +
                                                   " FROM RDB$INDEX_SEGMENTS " +
                                                   " WHERE RDB$INDEX_NAME = @IndexName";
                                // The constraint name is used as the index name. This matches when
                                // the backing index carries the constraint's name, as it does for
                                // a key added by PrimaryKey_Create with ADD CONSTRAINT name.
                                this.AddParameter(cmd2, "@IndexName", dr1.GetString(0).ToUpper());

                                DbDataReader dr2 = cmd2.ExecuteReader();

                                while (dr2.Read())
                                {
                                    // Entries look like "PRIMARYKEY_NAME=PK_T|COLUMN_NAME=ID", one
                                    // for each key column.
                                    Return.Add("PRIMARYKEY_NAME=" + dr2.GetString(0) + "|COLUMN_NAME=" + dr2.GetString(1));
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = null;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }
        #endregion


        #region forignkey
        /// <summary>
        /// Adds a single-column foreign key from TableName.ColumnName to
        /// ForeignTableName.ForeignColumnName. Only the key name is checked beforehand; a missing
        /// column or referenced table surfaces as a server exception recorded in Exceptions.
        /// </summary>
        public override bool ForeignKey_Create(string TableName, string KeyName, string ColumnName, string ForeignTableName, string ForeignColumnName)
        {
            bool Return = false;

            try
            {
                if (this.ForeignKey_Exists(TableName, KeyName))
                    throw new Exception("Can not create ForeignKey:" + KeyName + ", in Table:" + TableName + " because it already exists");

                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // Builds, for example, "ALTER TABLE ORDERS ADD CONSTRAINT FK_O_C FOREIGN KEY
                    // (CUST_ID) REFERENCES CUSTOMERS(ID)".
                    cmd.CommandText = "ALTER TABLE " + TableName + " ADD CONSTRAINT " + KeyName + " FOREIGN KEY (" + ColumnName + ")"
                        + " REFERENCES " + ForeignTableName + "(" + ForeignColumnName + ")";

                    cmd.ExecuteNonQuery();
                    Return = true;
                }
            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }




        /// <summary>
        /// Drops a foreign key constraint after confirming that it exists as a FOREIGN KEY on this
        /// table.
        /// </summary>
        public override bool ForeignKey_Delete(string TableName, string KeyName)
        {
            bool Return = false;

            try
            {
                if (this.ForeignKey_Exists(TableName, KeyName) == false)
                    throw new Exception("Can not drop ForeignKey:" + KeyName + ", in Table:" + TableName + " because it doesn't exist");

                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    cmd.CommandText = "ALTER TABLE " + TableName + " DROP CONSTRAINT " + KeyName;
                    cmd.ExecuteNonQuery();
                    Return = true;
                }
            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }




        /// <summary>
        /// Reports whether the table declares at least one foreign key. Keys in other tables that
        /// point at this table do not count, because the filter is on the declaring relation.
        /// </summary>
        public override bool ForeignKey_Exists(string TableName)
        {
            bool Return = false;

            try
            {
                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    cmd.CommandText = " SELECT RDB$CONSTRAINT_NAME, RDB$CONSTRAINT_TYPE, RDB$RELATION_NAME " +
                                      " FROM RDB$RELATION_CONSTRAINTS " +
                                      " WHERE RDB$CONSTRAINT_TYPE = 'FOREIGN KEY' " +
                                      " AND RDB$RELATION_NAME = @TableName";
                    this.AddParameter(cmd, "@TableName", TableName.ToUpper());

                    DbDataReader dr = cmd.ExecuteReader();

                    while (dr.Read())
                    {
                        Return = true;
                    }
                }

            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }




        /// <summary>
        /// Reports whether a foreign key with this upper-cased name is declared on the table.
        /// </summary>
        public override bool ForeignKey_Exists(string TableName, string KeyName)
        {
            bool Return = false;

            try
            {
                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    cmd.CommandText = " SELECT RDB$CONSTRAINT_NAME, RDB$CONSTRAINT_TYPE, RDB$RELATION_NAME " +
                                      " FROM RDB$RELATION_CONSTRAINTS " +
                                      " WHERE RDB$CONSTRAINT_TYPE = 'FOREIGN KEY' " +
                                      " AND RDB$RELATION_NAME = @TableName" +
                                      " AND RDB$CONSTRAINT_NAME = @KeyName";
                    this.AddParameter(cmd, "@TableName", TableName.ToUpper());
                    this.AddParameter(cmd, "@KeyName", KeyName.ToUpper());

                    DbDataReader dr = cmd.ExecuteReader();

                    while (dr.Read())
                    {
                        Return = true;
                    }
                }

            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }




        /// <summary>
        /// Lists the table's foreign keys by name, or as one entry per referencing column. It
        /// returns null on error.
        /// </summary>
        public override List<string> ForeignKey_List(string TableName, bool ReturnKeyNameOnly)
        {
            List<string> Return = new List<string>();

            try
            {
                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd1 = Connection.CreateCommand())
                {
                    cmd1.CommandTimeout = CommandTimeOut;
                    cmd1.CommandText = " SELECT RDB$CONSTRAINT_NAME, RDB$CONSTRAINT_TYPE, RDB$RELATION_NAME " +
                                       " FROM RDB$RELATION_CONSTRAINTS " +
                                       " WHERE RDB$CONSTRAINT_TYPE = 'FOREIGN KEY' " +
                                       " AND RDB$RELATION_NAME = @TableName";
                    this.AddParameter(cmd1, "@TableName", TableName.ToUpper());

                    DbDataReader dr1 = cmd1.ExecuteReader();

                    while (dr1.Read())
                    {
                        if (ReturnKeyNameOnly)
                        {
                            Return.Add(dr1.GetString(0));
                        }
                        else
                        {
                            using (DbCommand cmd2 = Connection.CreateCommand())
                            {
                                cmd2.CommandTimeout = CommandTimeOut;
                                cmd2.CommandText = " SELECT RDB$INDEX_NAME, RDB$FIELD_NAME " +
                                                   " FROM RDB$INDEX_SEGMENTS " +
                                                   " WHERE RDB$INDEX_NAME = @IndexName";
                                // The constraint name is looked up as an index name, which finds
                                // the index that backs the constraint when that index shares its
                                // name.
                                this.AddParameter(cmd2, "@IndexName", dr1.GetString(0).ToUpper());

                                DbDataReader dr2 = cmd2.ExecuteReader();

                                while (dr2.Read())
                                {
                                    // Entries look like
                                    // "ForeignKey_NAME=FK_O_C|COLUMN_NAME=CUST_ID". These are the
                                    // columns in this table, not the referenced ones.
                                    Return.Add("ForeignKey_NAME=" + dr2.GetString(0) + "|COLUMN_NAME=" + dr2.GetString(1));
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = null;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }
        #endregion

        #region storedprocedures
        /// <summary>
        /// Creates a Select or Delete style procedure from its parts. Insert and Update are sent to
        /// the other overloads, and every other type takes the default branch. The whole PSQL text
        /// is assembled first and then run in one statement.
        /// </summary>
        public override bool StoredProcedure_Create(StoredProcedureTypes StoredProcedureType, string StoredProcedureName, string[] Parameters, string[] ReturnsParameters, string Statement, string Where, string GroupBy, string Having, string OrderBy)
        {
            bool Return = false;

            string SQL = "";

            try
            {
                if (this.StoredProcedure_Exists(StoredProcedureName))
                    throw new Exception("Can not create StoredProcedure:" + StoredProcedureName + " because it already exists");

                // Insert and Update throw here, and the throw becomes false plus a recorded
                // exception. Every other type shares the default branch and differs only where the
                // branch tests for Select.
                switch (StoredProcedureType)
                {
                    case StoredProcedureTypes.Insert:
                        throw new Exception("Can not create Insert StoredProcedure with this StoredProcedure_Create function, use the one with Columns and Values");

                    case StoredProcedureTypes.Update:
                        throw new Exception("Can not create Update StoredProcedure with this StoredProcedure_Create function, use the one with SetStatements and Where");

                    default:
                        {
                            // Lines are joined with CRLF. With Parameters {"PID INTEGER"} the
                            // header becomes "CREATE PROCEDURE GETX", then "(", then "PID
                            // INTEGER", then ")".
                            SQL = SQL + "CREATE PROCEDURE " + StoredProcedureName + "\r\n";

                            //Parameters 
                            if (Parameters != null)
                            {
                                // The parentheses are written only for a non-empty array. A null
                                // or empty Parameters yields a procedure with no input list.
                                if (Parameters.GetUpperBound(0) > -1)
                                    SQL = SQL + "(\r\n";

                                // Each entry is a complete declaration, name then type, copied as
                                // given. All entries except the last get a trailing comma.
                                for (int p = 0; p <= Parameters.GetUpperBound(0); p++)
                                    SQL = SQL + (p == Parameters.GetUpperBound(0) ? Parameters.GetValue(p).ToString() + "\r\n" : Parameters.GetValue(p).ToString() + ",\r\n");

                                if (Parameters.GetUpperBound(0) > -1)
                                    SQL = SQL + ")\r\n";
                            }

                            //Returns Parameters
                            if (ReturnsParameters != null)
                            {
                                // RETURNS and its parentheses appear only when ReturnsParameters
                                // has entries. The same entries later drive the INTO list, so
                                // their order must match the columns the statement selects.
                                if (ReturnsParameters.GetUpperBound(0) > -1)
                                    SQL = SQL + "RETURNS\r\n";

                                if (ReturnsParameters.GetUpperBound(0) > -1)
                                    SQL = SQL + "(\r\n";

                                for (int p2 = 0; p2 <= ReturnsParameters.GetUpperBound(0); p2++)
                                    SQL = SQL + (p2 == ReturnsParameters.GetUpperBound(0) ? ReturnsParameters.GetValue(p2).ToString() + "\r\n" : ReturnsParameters.GetValue(p2).ToString() + ",\r\n");

                                if (ReturnsParameters.GetUpperBound(0) > -1)
                                    SQL = SQL + ")\r\n";
                            }

                            SQL = SQL + "AS\r\n";
                            SQL = SQL + "BEGIN\r\n";

                            //hier zorgt ie voor de select met een for
                            if (StoredProcedureType == StoredProcedureTypes.Select)
                                SQL = SQL + "FOR\r\n";

                            // Statement is followed by the optional clauses, each appended
                            // verbatim only when it is neither null nor empty. They must therefore
                            // carry their own keywords, for example Where "WHERE ID = :PID".
                            SQL = SQL + Statement + "\r\n";

                            //Where
                            SQL += Where != null && Where != "" ? Where + "\r\n" : "";

                            //GroupBy
                            SQL += GroupBy != null && GroupBy != "" ? GroupBy + "\r\n" : "";

                            //Having
                            SQL += Having != null && Having != "" ? Having + "\r\n" : "";

                            //OrderBy
                            SQL += OrderBy != null && OrderBy != "" ? OrderBy + "\r\n" : "";

                            //hier kijkt ie of er iets in de return parameters terug kan
                            if (ReturnsParameters != null)
                            {
                                // INTO is emitted whenever ReturnsParameters has entries, whatever
                                // the procedure type. The select's columns are stored into the
                                // output variables.
                                if (ReturnsParameters.GetUpperBound(0) > -1)
                                    SQL = SQL + "INTO\r\n";

                                for (int p3 = 0; p3 <= ReturnsParameters.GetUpperBound(0); p3++)
                                {
                                    //hier staan de variabelen in de RETURN gedeclareerd.
                                    //alleen hoef je deze niet te gebruiken dus ik split de string
                                    string[] Splitvalues = ReturnsParameters.GetValue(p3).ToString().Split(' ');

                                    // Only the name before the first space is kept and prefixed
                                    // with a colon. For example, "NAME VARCHAR(50)" becomes
                                    // ":NAME", and two outputs give ":NAME," and then ":AGE".
                                    SQL = SQL + (p3 == ReturnsParameters.GetUpperBound(0) ? ":" + Splitvalues[0] + "\r\n" : ":" + Splitvalues[0] + ",\r\n");
                                }

                            }

                            //dit mag je alleen gebruiken als je een select doet
                            if (StoredProcedureType == StoredProcedureTypes.Select)
                                SQL = SQL + "DO SUSPEND;\r\n";

                            // Only the Select path adds a terminator, the "DO SUSPEND;" line. For
                            // other types any statement terminator must come from the supplied
                            // text, because nothing adds a semicolon before END.
                            SQL = SQL + "END\r\n";

                            if (Connection.State == System.Data.ConnectionState.Closed)
                                Connection.Open();

                            using (DbCommand cmd = Connection.CreateCommand())
                            {
                                cmd.CommandTimeout = CommandTimeOut;
                                cmd.CommandText = SQL;
                                cmd.ExecuteNonQuery();
                                Return = true;

                                // A switch section cannot fall through in C#, so this break ends
                                // the default section. Leaving the using block first disposes the
                                // command.
                                break;
                            }
                        }


                }

            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }




        /// <summary>
        /// Creates an Insert procedure: Statement supplies the "INSERT INTO table" part, followed
        /// by a column list and a VALUES list built from Columns and Values. Delete, Select and
        /// Update are rejected.
        /// </summary>
        public override bool StoredProcedure_Create(StoredProcedureTypes StoredProcedureType, string StoredProcedureName, string[] Parameters, string Statement, string[] Columns, string[] Values)
        {
            bool Return = false;
            string SQL = "";


            try
            {
                if (this.StoredProcedure_Exists(StoredProcedureName))
                    throw new Exception("Can not create StoredProcedure:" + StoredProcedureName + " because it already exists");

                // Select and Delete belong to the clause-based overload and Update to the
                // SET-based one; each throws into the catch and returns false.
                switch (StoredProcedureType)
                {
                    case StoredProcedureTypes.Delete:
                        throw new Exception("Can not create Delete StoredProcedure with this StoredProcedure_Create function, use the one with Where, GroupBy, Having and OrderBy");

                    case StoredProcedureTypes.Select:
                        throw new Exception("Can not create Select StoredProcedure with this StoredProcedure_Create function, use the one with Where, GroupBy, Having and OrderBy");

                    case StoredProcedureTypes.Update:
                        throw new Exception("Can not create Update StoredProcedure with this StoredProcedure_Create function, use the one with SetStatements and Where");

                    default:
                        {
                            SQL = SQL + "CREATE PROCEDURE " + StoredProcedureName + "\r\n";

                            //Parameters 
                            if (Parameters != null)
                            {
                                if (Parameters.GetUpperBound(0) > -1)
                                    SQL = SQL + "(\r\n";

                                for (int p = 0; p <= Parameters.GetUpperBound(0); p++)
                                    SQL = SQL + (p == Parameters.GetUpperBound(0) ? Parameters.GetValue(p).ToString() + "\r\n" : Parameters.GetValue(p).ToString() + ",\r\n");

                                if (Parameters.GetUpperBound(0) > -1)
                                    SQL = SQL + ")\r\n";
                            }

                            SQL = SQL + "AS\r\n";
                            SQL = SQL + "BEGIN\r\n";

                            // Statement is written as given and should hold the "INSERT INTO
                            // table" head that the column and VALUES lists below complete.
                            SQL = SQL + Statement + "\r\n";

                            //Columns
                            if (Columns.GetUpperBound(0) > -1)
                            {
                                // Columns is not null-checked. A null array throws on
                                // GetUpperBound, and the method returns false with the exception
                                // recorded; Values behaves the same way.
                                SQL = SQL + "(\r\n";

                                for (int p = 0; p <= Columns.GetUpperBound(0); p++)
                                    SQL = SQL + (p == Columns.GetUpperBound(0) ? Columns.GetValue(p).ToString() + "\r\n" : Columns.GetValue(p).ToString() + ",\r\n");
                                SQL = SQL + ")\r\n";
                            }

                            //Values
                            if (Values.GetUpperBound(0) > -1)
                            {
                                SQL = SQL + "VALUES\r\n";

                                SQL = SQL + "(\r\n";

                                // Each value is prefixed with a colon, so it names a procedure
                                // parameter or variable rather than a literal. {"PNAME","PAGE"}
                                // gives ":PNAME," and then ":PAGE".
                                for (int p = 0; p <= Values.GetUpperBound(0); p++)
                                    SQL = SQL + (p == Values.GetUpperBound(0) ? ":" + Values.GetValue(p).ToString() + "\r\n" : ":" + Values.GetValue(p).ToString() + ",\r\n");

                                // The closing ");" ends the INSERT. With Statement "INSERT INTO
                                // PERSON", Columns {"NAME"} and Values {"PNAME"}, the body reads
                                // INSERT INTO PERSON ( NAME ) VALUES ( :PNAME ); before END.
                                SQL = SQL + ");\r\n";
                            }

                            SQL = SQL + "END\r\n";

                            if (Connection.State == System.Data.ConnectionState.Closed)
                                Connection.Open();

                            using (DbCommand cmd = Connection.CreateCommand())
                            {
                                cmd.CommandTimeout = CommandTimeOut;
                                cmd.CommandText = SQL;
                                cmd.ExecuteNonQuery();
                                Return = true;

                                break;
                            }
                        }
                }

            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }





        /// <summary>
        /// Creates an Update procedure from a Statement head such as "UPDATE PERSON", a SET list
        /// and a WHERE clause. Delete, Select and Insert are rejected.
        /// </summary>
        public override bool StoredProcedure_Create(StoredProcedureTypes StoredProcedureType, string StoredProcedureName, string[] Parameters, string Statement, string[] SetStatements, string Where)
        {
            bool Return = false;
            string SQL = "";


            try
            {
                if (this.StoredProcedure_Exists(StoredProcedureName))
                    throw new Exception("Can not create StoredProcedure:" + StoredProcedureName + " because it already exists");

                switch (StoredProcedureType)
                {
                    case StoredProcedureTypes.Delete:
                        throw new Exception("Can not create Delete StoredProcedure with this StoredProcedure_Create function, use the one with Where, GroupBy, Having and OrderBy");

                    case StoredProcedureTypes.Select:
                        throw new Exception("Can not create Select StoredProcedure with this StoredProcedure_Create function, use the one with Where, GroupBy, Having and OrderBy");

                    case StoredProcedureTypes.Insert:
                        throw new Exception("Can not create Insert StoredProcedure with this StoredProcedure_Create function, use the one with Columns and Values");

                    default:
                        {
                            SQL = SQL + "CREATE PROCEDURE " + StoredProcedureName + "\r\n";

                            //Parameters 
                            if (Parameters != null)
                            {
                                if (Parameters.GetUpperBound(0) > -1)
                                    SQL = SQL + "(\r\n";

                                for (int p = 0; p <= Parameters.GetUpperBound(0); p++)
                                    SQL = SQL + (p == Parameters.GetUpperBound(0) ? Parameters.GetValue(p).ToString() + "\r\n" : Parameters.GetValue(p).ToString() + ",\r\n");

                                if (Parameters.GetUpperBound(0) > -1)
                                    SQL = SQL + ")\r\n";
                            }

                            SQL = SQL + "AS\r\n";
                            SQL = SQL + "BEGIN\r\n";

                            // Statement comes first, then the SET list, then Where and a
                            // semicolon. Where has no null check, and a null concatenates as empty
                            // text, so a lone ";" still ends the UPDATE and it applies to every
                            // row.
                            SQL = SQL + Statement + "\r\n";

                            //Set Statements
                            if (SetStatements.GetUpperBound(0) > -1)
                            {
                                // SetStatements is not null-checked; a null array throws and the
                                // method returns false. An empty array writes no SET keyword at
                                // all.
                                SQL = SQL + "SET\r\n";

                                // Assignments are copied verbatim and comma-joined. {"NAME =
                                // :PNAME","AGE = :PAGE"} gives "NAME = :PNAME," and then "AGE =
                                // :PAGE", and the Where line follows.
                                for (int p2 = 0; p2 <= SetStatements.GetUpperBound(0); p2++)
                                    SQL = SQL + (p2 == SetStatements.GetUpperBound(0) ? SetStatements.GetValue(p2).ToString() + "\r\n" : SetStatements.GetValue(p2).ToString() + ",\r\n");
                            }

                            //Where
                            SQL = SQL + Where + ";\r\n";

                            SQL = SQL + "END\r\n";

                            if (Connection.State == System.Data.ConnectionState.Closed)
                                Connection.Open();

                            using (DbCommand cmd = Connection.CreateCommand())
                            {
                                cmd.CommandTimeout = CommandTimeOut;
                                cmd.CommandText = SQL;
                                cmd.ExecuteNonQuery();
                                Return = true;

                                break;
                            }
                        }
                }

            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }




        /// <summary>
        /// Drops a stored procedure after StoredProcedure_Exists finds it under its upper-cased
        /// name.
        /// </summary>
        public override bool StoredProcedure_Delete(string StoredProcedureName)
        {
            bool Return = false;

            try
            {
                if (this.StoredProcedure_Exists(StoredProcedureName) == false)
                    throw new Exception("Can not delete StoredProcedure:" + StoredProcedureName + " because it doesn't exist");

                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // The name is upper-cased to match the lookup. An unquoted name resolves the
                    // same way in either case.
                    cmd.CommandText = "DROP PROCEDURE " + StoredProcedureName.ToUpper();
                    cmd.ExecuteNonQuery();
                    Return = true;
                }
            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }




        /// <summary>
        /// Reports whether RDB$PROCEDURES has a row with the upper-cased name. All three
        /// StoredProcedure_Create overloads call this before building any text.
        /// </summary>
        public override bool StoredProcedure_Exists(string StoredProcedureName)
        {
            bool Return = false;

            try
            {
                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    cmd.CommandText = " SELECT RDB$PROCEDURE_NAME " +
                                      " FROM RDB$PROCEDURES " +
                                      " WHERE RDB$PROCEDURE_NAME = @ProcedureName";
                    this.AddParameter(cmd, "@ProcedureName", StoredProcedureName.ToUpper());

                    DbDataReader dr = cmd.ExecuteReader();

                    while (dr.Read())
                    {
                        Return = true;
                    }
                }

            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }




        /// <summary>
        /// Returns the names of all procedures in the database, with no filter, as read from
        /// RDB$PROCEDURES. It returns null on error.
        /// </summary>
        public override List<string> StoredProcedure_List()
        {
            List<string> Return = new List<string>();

            try
            {
                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    cmd.CommandText = " SELECT RDB$PROCEDURE_NAME " +
                                      " FROM RDB$PROCEDURES ";

                    // This reader sits in a using block and is disposed as soon as the names have
                    // been read.
                    using (DbDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Return.Add(dr.GetString(0));
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = null;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }
        #endregion

        #region table
        /// <summary>
        /// Creates a table holding exactly one column, with the same declaration text that
        /// Column_Create uses for a new table. It fails with a recorded exception when the table
        /// already exists.
        /// </summary>
        public override bool Table_Create(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull)
        {
            bool Return = false;

            try
            {
                if (this.Table_Exists(TableName))
                    throw new Exception("Can not create Table:" + TableName + " because it already exist");

                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // For TableName PERSON, ColumnName NAME, String, length 40 and nullable this
                    // builds "CREATE TABLE PERSON(NAME VARCHAR (40) )".
                    cmd.CommandText = "CREATE TABLE " + TableName + "(" + ColumnName + " " + this.ConvertColumnType(ColumnType) + " " + (ColumnType == ColumnTypes.String ? "(" + ColumnLengte + ") " : "") + (ColumnAllowsNull ? "" : "NOT NULL") + ")";
                    cmd.ExecuteNonQuery();
                    Return = true;
                }
            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }





        public override bool Table_Rename(string TableName, string TabelNameNew)
        {
            bool Return = false;

            try
            {
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }




        /// <summary>
        /// Checks for the table through the provider's schema API rather than a direct system-table
        /// query.
        /// </summary>
        public override bool Table_Exists(string TableName)
        {
            bool Return = false;

            try
            {
                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                // The "Tables" restriction array is catalog, schema, table name and table type.
                // Only the third slot is set, with the upper-cased name, so every other slot
                // matches anything.
                string[] restrictions = { null, null, TableName.ToUpper(), null };

                using (DataTable dt = Connection.GetSchema("Tables", restrictions))
                {
                    // Any returned row means that the table exists. GetSchema returns an empty
                    // DataTable when nothing matches.
                    Return = dt.Rows.Count > 0;
                }
            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }
        #endregion

        #region view
        /// <summary>
        /// Creates a view whose column list is copied from the select list of Statement, then
        /// appends Statement itself as the view body.
        /// </summary>
        public override bool View_Create(string ViewName, string Statement)
        {
            bool Return = false;

            try
            {
                if (this.View_Exists(ViewName))
                    throw new Exception("Can not create View:" + ViewName + " because it exists already");

                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                // The column text is cut from between SELECT and FROM. With "SELECT a, b FROM t",
                // the start is 0+6=6 and the length is FROM's index 12 minus 6, which is 6, so
                // Substring gives " a, b " and Trim gives "a, b". The length arithmetic holds when
                // SELECT begins at index 0.
                string cols = Statement.Substring(Statement.ToUpper().IndexOf("SELECT") + "SELECT".Length, Statement.ToUpper().IndexOf("FROM") - "SELECT".Length).Trim();

                using (DbCommand cmd = Connection.CreateCommand())
                {

                    cmd.CommandTimeout = CommandTimeOut;
                    // Builds, for example, "CREATE VIEW V_T(a, b) AS SELECT a, b FROM t", naming
                    // each view column after its select-list expression.
                    cmd.CommandText = "CREATE VIEW " + ViewName + "(" + cols + ") AS " + Statement;

                    cmd.ExecuteNonQuery();
                    Return = true;
                }
            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }




        /// <summary>
        /// Reports whether a view with this upper-cased name exists, judged by its rows in
        /// RDB$VIEW_RELATIONS.
        /// </summary>
        public override bool View_Exists(string ViewName)
        {
            bool Return = false;

            try
            {
                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();

                using (DbCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandTimeout = CommandTimeOut;
                    // RDB$VIEW_RELATIONS holds one row for each relation a view reads from, so any
                    // row with this view name counts as proof that the view exists.
                    cmd.CommandText = " SELECT RDB$VIEW_NAME, RDB$RELATION_NAME " +
                                      " FROM RDB$VIEW_RELATIONS " +
                                      " WHERE RDB$VIEW_NAME = @ViewName";
                    this.AddParameter(cmd, "@ViewName", ViewName.ToUpper());

                    DbDataReader dr = cmd.ExecuteReader();

                    while (dr.Read())
                    {
                        Return = true;
                    }
                }

            }
            catch (Exception ex)
            {
                base.Exceptions.Add(ex);
                Return = false;
            }
            finally
            {
                if (KeepConnectionOpen == false && Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }

            return Return;
        }
        #endregion

        #region other
        /// <summary>
        /// Maps the neutral ColumnTypes values to Firebird type names for the DDL builders. The
        /// length for String is added by the callers, so "VARCHAR" comes back without it.
        /// </summary>
        public override string ConvertColumnType(ColumnTypes ColumnType)
        {
            switch (ColumnType)
            {
                case ColumnTypes.Integer:
                    return ("INTEGER");

                case ColumnTypes.Double:
                    return ("DOUBLE PRECISION");

                case ColumnTypes.String:
                    return ("VARCHAR");

                case ColumnTypes.Text:
                    return ("BLOB SUB_TYPE TEXT");

                case ColumnTypes.Boolean:
                    // Booleans are stored as a one-character column. Because the callers add a
                    // length only for String, the fixed "(1)" here is never doubled.
                    return ("CHAR(1)");

                // Date and Time both map to TIMESTAMP, so a Time column also stores a date part.
                case ColumnTypes.Date:
                    return ("TIMESTAMP");

                case ColumnTypes.Time:
                    return ("TIMESTAMP");

                // An unmapped value returns null. The string concatenation in the callers turns
                // that null into empty text.
                default:
                    return null;

            }
        }




        /// <summary>
        /// Adds a named parameter through the command's own factory, so the provider-specific
        /// parameter type is used. No DbType is set, so the provider infers it from Value; every
        /// call in this file passes a string.
        /// </summary>
        private void AddParameter(DbCommand cmd, string ParameterName, object Value)
        {
            DbParameter parameter = cmd.CreateParameter();
            parameter.ParameterName = ParameterName;
            parameter.Value = Value;
            cmd.Parameters.Add(parameter);
        }
        #endregion
    }
}

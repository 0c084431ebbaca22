/*
 * Runs DataAccessLayer's public calls against a live Firebird server. Each test gets a database
 * file with a random suffix from Firebird.Dal and NewDatabasePath, and deletes that file in a
 * finally block so a failed assert leaves nothing behind. Most checks pair a call's bool or count
 * with the exception log: a call that works must leave the log empty, and a refused call must
 * leave a known message in it. The test then clears the log so the next step starts clean.
 * Firebird stores unquoted names in upper case, so lists are compared against names such as KLANT
 * and IX_KLANT_NAAM.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using Melviria;
using Xunit;

namespace EvriroSchoonmaak.Tests
{
    /// <summary>
    /// DataAccessLayer's public calls on Firebird, as Actions.DAL_Init sets it up, each test on a
    /// database of its own.
    /// </summary>
    public class DataAccessLayerFirebirdTests
    {
        /// <summary>
        /// The text is also passed as the failure message of asserts. The tests call Clear after
        /// reading it whenever they need an empty log again.
        /// </summary>
        static string Log(DataAccessLayer dal) => dal.ExceptionLog(DataAccessLayer.ExceptionLogOptions.Show);

        /// <summary>DDL and EXECUTE PROCEDURE report -1 rows on success too: the log tells.</summary>
        static void Run(DataAccessLayer dal, string sql)
        {
            dal.Execute_NonQuery(sql);
            // An empty log is the pass condition, and any logged exception text shows up in the
            // assertion failure.
            Assert.Equal("", Log(dal));
        }

        /// <summary>
        /// Runs body on a database it has just created and deletes the file afterwards, even when
        /// body throws. The log is cleared first so that body's own empty-log checks start from
        /// nothing.
        /// </summary>
        static void OnNewDatabase(string name, Action<DataAccessLayer> body)
        {
            DataAccessLayer dal = Firebird.Dal(Firebird.NewDatabasePath(name));
            Assert.True(dal.Database_Create(), Log(dal));
            // Database_Create logs the failed open of its own existence check.
            dal.ExceptionLog(DataAccessLayer.ExceptionLogOptions.Clear);
            try
            {
                body(dal);
            }
            finally
            {
                // The result is ignored so that cleanup can never replace the body's own assertion
                // failure.
                dal.Database_Delete();
            }
        }

        [Fact]
        public void ConnectionAndQueries()
        {
            DataAccessLayer dal = Firebird.Dal(Firebird.NewDatabasePath("dalq"));
            // The random suffix from NewDatabasePath means no earlier run can have left this file.
            Assert.False(dal.Database_Exists());
            Assert.True(dal.Database_Create(), Log(dal));
            try
            {
                Assert.True(dal.Database_Exists());
                // A second create on the same file is refused and says so in the log.
                Assert.False(dal.Database_Create());
                Assert.Contains("already exists", Log(dal));
                // Clear returns an empty string rather than the text it removes, and the Show on
                // the next line proves the log is now empty.
                Assert.Equal("", dal.ExceptionLog(DataAccessLayer.ExceptionLogOptions.Clear));
                Assert.Equal("", Log(dal));
                Assert.Contains("Reader(Query)", dal.Manual());

                Run(dal, "CREATE TABLE Klant (Id INTEGER NOT NULL PRIMARY KEY, Naam VARCHAR(30))");
                // A plain INSERT reports the rows it affected, unlike the DDL above.
                Assert.Equal(1, dal.Execute_NonQuery("INSERT INTO Klant (Id, Naam) VALUES (1, 'Piet')"));

                // A failing statement also returns -1, the same as DDL. Only the log shows the
                // failure, and it holds the server's upper-cased table name GEEN.
                Assert.Equal(-1, dal.Execute_NonQuery("INSERT INTO Geen (Id) VALUES (1)"));
                Assert.Contains("GEEN", Log(dal));
                dal.ExceptionLog(DataAccessLayer.ExceptionLogOptions.Clear);

                using (DbDataReader reader = dal.Execute_Reader("SELECT Id, Naam FROM Klant"))
                {
                    Assert.NotNull(reader);
                    Assert.True(reader.Read(), Log(dal));
                    Assert.Equal("Piet", reader.GetString(1));
                }
                // Without KeepConnectionOpen the reader closes the connection when it is closed.
                dal.KeepConnectionOpen = false;
                using (DbDataReader reader = dal.Execute_Reader("SELECT Naam FROM Klant"))
                    Assert.True(reader.Read(), Log(dal));
                // The rest of the test runs with KeepConnectionOpen on.
                dal.KeepConnectionOpen = true;

                DbDataAdapter adapter = dal.Execute_Adapter("SELECT Id, Naam FROM Klant");
                Assert.NotNull(adapter);
                DataTable klanten = new DataTable();
                adapter.Fill(klanten);
                // Update reports 1 because only the added row Jan is new; Piet, loaded by Fill, is
                // unchanged.
                klanten.Rows.Add(2, "Jan");
                Assert.Equal(1, adapter.Update(klanten));

                // ORDER BY Id puts Jan (Id 2) at index 1, after Piet, which confirms that
                // adapter.Update wrote the row to the database.
                DataSet ds = dal.Execute_DataSet("SELECT Id, Naam FROM Klant ORDER BY Id");
                Assert.Equal("Jan", ds.Tables[0].Rows[1]["Naam"]);
                Assert.Equal("", Log(dal));

                // Deleting here leaves the finally's second delete nothing to remove, and its
                // result is not checked.
                Assert.True(dal.Database_Delete(), Log(dal));
                Assert.False(dal.Database_Exists());
            }
            finally
            {
                dal.Database_Delete();
            }
        }

        [Fact]
        public void TransactionsCommitAndRollBack()
        {
            OnNewDatabase("dalt", dal =>
            {
                // With no transaction begun, commit fails and logs a message, which is cleared
                // before the table is created.
                Assert.False(dal.TransAction_Commit());
                Assert.NotEqual("", Log(dal));
                dal.ExceptionLog(DataAccessLayer.ExceptionLogOptions.Clear);
                Run(dal, "CREATE TABLE Klant (Id INTEGER NOT NULL, Naam VARCHAR(30))");

                Assert.True(dal.TransAction_Begin(IsolationLevel.ReadCommitted), Log(dal));
                Assert.Equal(1, dal.Execute_NonQuery("INSERT INTO Klant (Id, Naam) VALUES (1, 'Piet')"));
                // Inside the transaction, the scalar, reader and table calls all see the
                // uncommitted row Piet. Execute_Scalar hands back a string, hence "1".
                Assert.Equal("1", dal.Execute_Scalar("SELECT COUNT(*) FROM Klant"));
                using (DbDataReader reader = dal.Execute_Reader("SELECT Naam FROM Klant"))
                    Assert.True(reader.Read());
                Assert.Equal(1, dal.Execute_Table("SELECT Naam FROM Klant").Rows.Count);
                Assert.True(dal.TransAction_RollBack(), Log(dal));
                // After the rollback the count is back to 0.
                Assert.Equal("0", dal.Execute_Scalar("SELECT COUNT(*) FROM Klant"));

                Assert.True(dal.TransAction_Begin(IsolationLevel.ReadCommitted));
                Assert.Equal(1, dal.Execute_NonQuery("INSERT INTO Klant (Id, Naam) VALUES (2, 'Jan')"));
                Assert.True(dal.TransAction_Commit(), Log(dal));
                // After the commit the row is visible, and Jan is the only row because Piet was
                // rolled back.
                Assert.Equal("Jan", dal.Execute_Scalar("SELECT Naam FROM Klant"));
                Assert.Equal("", Log(dal));
            });
        }

        [Fact]
        public void TablesAndColumns()
        {
            OnNewDatabase("dalc", dal =>
            {
                // The 0 is the size argument, which an Integer column has no use for.
                Assert.True(dal.Table_Create("Klant", "Id", ColumnTypes.Integer, 0, false), Log(dal));
                Assert.True(dal.Table_Exists("Klant"));
                // Table_List gives the name as Firebird stores it, in upper case.
                Assert.Contains("KLANT", dal.Table_List());
                Assert.False(dal.Table_Create("Klant", "Id", ColumnTypes.Integer, 0, false));
                // The refusal message uses the table name as it was passed, not upper-cased.
                Assert.Contains("Klant because it already exist", Log(dal));
                // Renaming a table that doesn't exist returns false.
                Assert.False(dal.Table_Rename("Geen", "Ander"));

                Assert.True(dal.Column_Create("Klant", "Naam", ColumnTypes.String, 10, true, false), Log(dal));
                Assert.True(dal.Column_Exists("Klant", "Naam"));
                // Columns come back in creation order and upper-cased.
                Assert.Equal(new[] { "ID", "NAAM" }, dal.Column_List("Klant"));
                Assert.False(dal.Column_Create("Klant", "Naam", ColumnTypes.String, 10, true, false));
                Assert.Contains("Naam, because it exists already", Log(dal));
                // Clears the refusals from both the table checks and the column checks before the
                // steps whose messages are asserted.
                dal.ExceptionLog(DataAccessLayer.ExceptionLogOptions.Clear);

                Assert.True(dal.Column_Alter("Klant", "Naam", ColumnTypes.String, 40, true), Log(dal));
                // Naam was widened from 10 to 40, and this insert of exactly 40 characters would
                // not fit the old width.
                Assert.Equal(1, dal.Execute_NonQuery("INSERT INTO Klant (Id, Naam) VALUES (1, '" + new string('x', 40) + "')"));
                Assert.True(dal.Column_Rename("Klant", "Naam", "Omschrijving"), Log(dal));
                // After the rename the old name no longer exists, so renaming from it fails, and
                // the log names both column and table.
                Assert.False(dal.Column_Rename("Klant", "Naam", "Ander"));
                Assert.Contains("Naam, because it doesn't exist in Table:Klant", Log(dal));
                Assert.True(dal.Column_Delete("Klant", "Omschrijving"), Log(dal));
                // Only ID is left once the renamed column is deleted.
                Assert.Equal(new[] { "ID" }, dal.Column_List("Klant"));

                Assert.True(dal.Table_Delete("Klant"), Log(dal));
                Assert.False(dal.Table_Exists("Klant"));
                // Deleting a table that is already gone returns false.
                Assert.False(dal.Table_Delete("Klant"));
            });
        }

        [Fact]
        public void IndexesAndKeys()
        {
            OnNewDatabase("dalk", dal =>
            {
                Run(dal, "CREATE TABLE Klant (Id INTEGER NOT NULL, Naam VARCHAR(30))");
                Run(dal, "CREATE TABLE Bestelling (Nr INTEGER NOT NULL, KlantId INTEGER)");

                // An index over two columns, Naam then Id.
                Assert.True(dal.Index_Create("Klant", "IX_Klant_Naam", true, "Naam", "Id"), Log(dal));
                Assert.True(dal.Index_Exists("Klant", "IX_Klant_Naam"));
                // The index is also found by a column it covers.
                Assert.True(dal.Index_Exists_ByColumnName("Klant", "Naam"));
                // Names come back padded, hence the Trim. With false, the list holds two entries
                // for this one two-column index.
                Assert.Equal(new[] { "IX_KLANT_NAAM" }, dal.Index_List("Klant", true).Select(s => s.Trim()));
                Assert.Equal(2, dal.Index_List("Klant", false).Count);
                // The same index name is refused again, even with different arguments.
                Assert.False(dal.Index_Create("Klant", "IX_Klant_Naam", false, "Naam"));
                Assert.True(dal.Index_Delete("Klant", "IX_Klant_Naam"), Log(dal));
                Assert.False(dal.Index_Exists("Klant", "IX_Klant_Naam"));

                // Klant.Id was declared NOT NULL, which Firebird requires of a primary key column.
                Assert.True(dal.PrimaryKey_Create("Klant", "PK_Klant", "Id"), Log(dal));
                Assert.True(dal.PrimaryKey_Exists("Klant"));
                Assert.True(dal.PrimaryKey_Exists("Klant", "PK_Klant"));
                Assert.Equal(new[] { "PK_KLANT" }, dal.PrimaryKey_List("Klant", true).Select(s => s.Trim()));
                // The detailed list gives name=value text for each key column, and COLUMN_NAME=ID
                // shows the key is on Id.
                Assert.Contains("COLUMN_NAME=ID", dal.PrimaryKey_List("Klant", false).Single());
                // A second primary key on the same table is refused.
                Assert.False(dal.PrimaryKey_Create("Klant", "PK_Ander", "Naam"));
                Assert.Contains("already a primarykey", Log(dal));

                // The foreign key refers to Klant.Id, which is now the primary key that Firebird
                // needs on the referenced side.
                Assert.True(dal.ForeignKey_Create("Bestelling", "FK_Bestelling_Klant", "KlantId", "Klant", "Id"), Log(dal));
                Assert.True(dal.ForeignKey_Exists("Bestelling"));
                Assert.True(dal.ForeignKey_Exists("Bestelling", "FK_Bestelling_Klant"));
                Assert.Equal(new[] { "FK_BESTELLING_KLANT" }, dal.ForeignKey_List("Bestelling", true).Select(s => s.Trim()));
                Assert.Contains("COLUMN_NAME=KLANTID", dal.ForeignKey_List("Bestelling", false).Single());
                // No Klant row has Id 99, so the constraint rejects the insert and
                // Execute_NonQuery returns -1.
                Assert.Equal(-1, dal.Execute_NonQuery("INSERT INTO Bestelling (Nr, KlantId) VALUES (1, 99)"));
                // The foreign key is dropped first because Firebird won't drop a primary key that
                // a foreign key still refers to.
                Assert.True(dal.ForeignKey_Delete("Bestelling", "FK_Bestelling_Klant"), Log(dal));
                Assert.False(dal.ForeignKey_Exists("Bestelling"));
                Assert.True(dal.PrimaryKey_Delete("Klant", "PK_Klant"), Log(dal));
                Assert.False(dal.PrimaryKey_Exists("Klant"));
                // A second delete of the same key fails.
                Assert.False(dal.PrimaryKey_Delete("Klant", "PK_Klant"));
            });
        }

        [Fact]
        public void ViewsAndProcedures()
        {
            OnNewDatabase("dalv", dal =>
            {
                Run(dal, "CREATE TABLE Klant (Id INTEGER NOT NULL, Naam VARCHAR(30))");

                Assert.True(dal.View_Create("V_Klant", "SELECT Id, Naam FROM Klant"), Log(dal));
                Assert.True(dal.View_Exists("V_Klant"));
                Assert.Contains("V_KLANT", dal.View_List());
                // A second view with the same name is refused even though its query differs, and
                // the log names the view as it was passed.
                Assert.False(dal.View_Create("V_Klant", "SELECT Id FROM Klant"));
                Assert.Contains("V_Klant because it exists already", Log(dal));
                dal.ExceptionLog(DataAccessLayer.ExceptionLogOptions.Clear);
                Assert.True(dal.View_Delete("V_Klant"), Log(dal));
                Assert.False(dal.View_Exists("V_Klant"));

                // Insert procedure: typed parameters, the INSERT head, the target columns Id and
                // Naam, and the parameters P_ID and P_NAAM that fill them.
                Assert.True(dal.StoredProcedure_Create(StoredProcedureTypes.Insert, "SP_Ins", new[] { "P_ID INTEGER", "P_NAAM VARCHAR(30)" },
                    "INSERT INTO Klant", new[] { "Id", "Naam" }, new[] { "P_ID", "P_NAAM" }), Log(dal));
                // Update procedure: the SET assignment and WHERE clause refer to parameters with a
                // colon, as PSQL requires.
                Assert.True(dal.StoredProcedure_Create(StoredProcedureTypes.Update, "SP_Upd", new[] { "P_ID INTEGER", "P_NAAM VARCHAR(30)" },
                    "UPDATE Klant", new[] { "Naam = :P_NAAM" }, "WHERE Id = :P_ID"), Log(dal));
                // Select procedure: the output column R_NAAM makes it selectable as SP_Naam(7)
                // below, and the last three arguments are left null.
                Assert.True(dal.StoredProcedure_Create(StoredProcedureTypes.Select, "SP_Naam", new[] { "P_ID INTEGER" }, new[] { "R_NAAM VARCHAR(30)" },
                    "SELECT Naam FROM Klant", "WHERE Id = :P_ID", null, null, null), Log(dal));
                Assert.True(dal.StoredProcedure_Exists("SP_Naam"));
                // The list order isn't relied on: names are trimmed and sorted before comparing.
                Assert.Equal(new[] { "SP_INS", "SP_NAAM", "SP_UPD" }, dal.StoredProcedure_List().Select(s => s.Trim()).OrderBy(s => s));

                // Inserts row 7 and updates it through the two procedures, then reads it back
                // through the selectable one.
                Run(dal, "EXECUTE PROCEDURE SP_Ins(7, 'Piet')");
                Run(dal, "EXECUTE PROCEDURE SP_Upd(7, 'Jan')");
                Assert.Equal("Jan", dal.Execute_Scalar("SELECT R_NAAM FROM SP_Naam(7)"));
                Assert.Equal("", Log(dal));

                Assert.True(dal.StoredProcedure_Delete("SP_Naam"), Log(dal));
                Assert.False(dal.StoredProcedure_Exists("SP_Naam"));
                // Deleting a missing procedure fails and names it in the log.
                Assert.False(dal.StoredProcedure_Delete("SP_Naam"));
                Assert.Contains("SP_Naam because it doesn't exist", Log(dal));
            });
        }
    }
}

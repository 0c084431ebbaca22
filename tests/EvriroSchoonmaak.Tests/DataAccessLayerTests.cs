/*
 * Creates a new Firebird database and builds table Periode with two Column_Create calls, since
 * Periode is never created separately. It then inserts two rows with Execute_NonQuery, reads them
 * back through Execute_Table and Execute_Scalar, and deletes the file in finally.
 */
using System.Data;
using Melviria;
using Xunit;

namespace EvriroSchoonmaak.Tests
{
    public class DataAccessLayerTests
    {
        [Fact]
        public void CreatesDatabaseAndTableThenWritesAndReadsRows()
        {
            DataAccessLayer dal = Firebird.Dal(Firebird.NewDatabasePath("dal"));
            Assert.False(dal.Database_Exists());
            Assert.True(dal.Database_Create(), dal.ExceptionLog(DataAccessLayer.ExceptionLogOptions.Show));
            try
            {
                Assert.True(dal.Column_Create("Periode", "Nr", ColumnTypes.Integer, 0, false, true));
                Assert.True(dal.Column_Create("Periode", "Naam", ColumnTypes.String, 20, true, false));

                Assert.Equal(1, dal.Execute_NonQuery("INSERT INTO Periode (Nr, Naam) VALUES (1, 'januari')"));
                Assert.Equal(1, dal.Execute_NonQuery("INSERT INTO Periode (Nr, Naam) VALUES (2, 'februari')"));

                DataTable table = dal.Execute_Table("SELECT Nr, Naam FROM Periode ORDER BY Nr");
                Assert.Equal(2, table.Rows.Count);
                // Naam is trimmed in case the value comes back padded to the column width.
                Assert.Equal("februari", table.Rows[1]["Naam"].ToString().Trim());
                // Execute_Scalar returns its value as a string.
                Assert.Equal("2", dal.Execute_Scalar("SELECT MAX(Nr) FROM Periode"));
            }
            finally
            {
                dal.Database_Delete();
            }
        }
    }
}

/*
 * Tests how Methods.HandleFiles takes a response XML text and writes it into the EvriroXML_Bericht
 * table of a Firebird database. Each test builds a fresh database holding two stored messages and
 * deletes it in finally. Both messages share Aansluitnummer 123456789 and differ by
 * Werkgeverreferentie. Import wraps every call, so each response also checks that HandleFiles
 * clears the blocked flag, whether it accepts the text or not.
 */
using Melviria;
using Melviria.EvriroXML;
using Xunit;

namespace EvriroSchoonmaak.Tests
{
    public class HandleFilesTests
    {
        /// <summary>
        /// Only the five columns the tests use are made. Message 1 (reference 08:00:00) has status
        /// G, message 2 (reference 09:15:00) has status S, and both start with an empty Respons.
        /// </summary>
        static DataAccessLayer DeclarationDatabase()
        {
            DataAccessLayer dal = Firebird.Dal(Firebird.NewDatabasePath("respons"));
            Assert.True(dal.Database_Create());
            dal.Column_Create("EvriroXML_Bericht", "BerichtId", ColumnTypes.Integer, 0, false, true);
            dal.Column_Create("EvriroXML_Bericht", "Aansluitnummer", ColumnTypes.String, 9, false, false);
            dal.Column_Create("EvriroXML_Bericht", "Respons", ColumnTypes.Text, 0, true, false);
            dal.Column_Create("EvriroXML_Bericht", "Status", ColumnTypes.String, 1, false, false);
            dal.Column_Create("EvriroXML_Bericht", "Werkgeverreferentie", ColumnTypes.String, 10, false, false);
            dal.PrimaryKey_Create("EvriroXML_Bericht", "PK_EvriroXML_Bericht", "BerichtId");
            dal.Execute_NonQuery("INSERT INTO EvriroXML_Bericht (BerichtId, Aansluitnummer, Respons, Status, Werkgeverreferentie) VALUES (1, '123456789', '', 'G', '08:00:00')");
            dal.Execute_NonQuery("INSERT INTO EvriroXML_Bericht (BerichtId, Aansluitnummer, Respons, Status, Werkgeverreferentie) VALUES (2, '123456789', '', 'S', '09:15:00')");
            return dal;
        }

        /// <summary>
        /// The Aansluitnummer is fixed to the one both stored rows carry, so only the reference and
        /// the status vary between calls.
        /// </summary>
        static string Response(string reference, string status) =>
            "<Respons><Aansluitnummer>123456789</Aansluitnummer><Werkgeverreferentie>" + reference +
            "</Werkgeverreferentie><Status>" + status + "</Status></Respons>";

        static bool Import(DataAccessLayer dal, string text, out string error)
        {
            // Starts as true, so the assertion below shows that HandleFiles set it to false, even
            // on a failing import.
            bool blocked = true;
            error = "";
            bool ok = Methods.HandleFiles(dal, text, ref blocked, ref error);
            Assert.False(blocked);
            return ok;
        }

        [Fact]
        public void ResponseSetsTheStoredMessageApprovedOrRejected()
        {
            DataAccessLayer dal = DeclarationDatabase();
            try
            {
                // The reference 09:15:00 matches message 2 only. Its status becomes N and the
                // whole response text is stored in Respons.
                Assert.True(Import(dal, Response("09:15:00", "N"), out _));
                Assert.Equal("N", dal.Execute_Scalar("SELECT Status FROM EvriroXML_Bericht WHERE BerichtId = 2"));
                Assert.Contains("<Status>N</Status>", dal.Execute_Scalar("SELECT Respons FROM EvriroXML_Bericht WHERE BerichtId = 2"));

                // Set back to S so the next response can match message 2 again, since an answered
                // message is not matched, as the second test shows for message 1.
                dal.Execute_NonQuery("UPDATE EvriroXML_Bericht SET Status = 'S' WHERE BerichtId = 2");
                Assert.True(Import(dal, Response("09:15:00", "G"), out _));
                Assert.Equal("G", dal.Execute_Scalar("SELECT Status FROM EvriroXML_Bericht WHERE BerichtId = 2"));
            }
            finally { dal.Database_Delete(); }
        }

        [Fact]
        public void ResponseThatAnswersNoStoredMessageChangesNothing()
        {
            DataAccessLayer dal = DeclarationDatabase();
            try
            {
                // Message 1 was answered before: only messages with status S take a response.
                Assert.False(Import(dal, Response("08:00:00", "N"), out string error));
                Assert.NotEqual("", error);
                // Text that is not XML fails as well and also leaves an error text.
                Assert.False(Import(dal, "geen xml", out error));
                Assert.NotEqual("", error);
                Assert.Equal("G", dal.Execute_Scalar("SELECT Status FROM EvriroXML_Bericht WHERE BerichtId = 1"));
                Assert.Equal("S", dal.Execute_Scalar("SELECT Status FROM EvriroXML_Bericht WHERE BerichtId = 2"));
            }
            finally { dal.Database_Delete(); }
        }
    }
}

/*
 * Drives the wizard from its start on new Firebird databases through WizardHost and checks what
 * the first steps leave behind. On a fresh database it expects the declaration tables, the version
 * row and the period choices. It expects a blocked wizard when the database already carries a
 * higher version.
 */
using System.Linq;
using Melviria.EvriroXML;
using Xunit;

namespace EvriroSchoonmaak.Tests
{
    [Collection("Wizard")]
    public class StartTests
    {
        [Fact]
        public void InitAndUpdateMakeTheDeclarationDatabaseAndOfferEveryPeriodOfTheYear()
        {
            using (WizardHost host = new WizardHost())
            {
                host.Next();

                Assert.Equal("Declaration_Choice", host.CurrentStep);
                Assert.False(Log.ResumeIsBlocked);
                // Firebird keeps unquoted table names in uppercase, so the names are compared
                // uppercased.
                var tables = host.Declarations.Table_List().Select(t => t.ToUpper()).ToList();
                Assert.Contains("EVRIROXML_BERICHT", tables);
                Assert.Contains("EVRIROXML_BERICHTDETAIL", tables);
                Assert.Contains("EVRIROXML_VERSIE", tables);
                // Sorting by the version parts in descending order puts the highest version first,
                // which is the row Execute_Scalar reads.
                Assert.Equal("1.0.0.64", host.Declarations.Execute_Scalar(
                    "SELECT Major || '.' || Minor || '.' || Build || '.' || Revision FROM EvriroXML_Versie ORDER BY Major DESC, Minor DESC, Build DESC, Revision DESC"));

                var periods = host.Form.DeclarationChoice.Items.Cast<Structs.ChoiceType>().ToList();
                // Each period of the year from 1 to 12 is offered, and each choice leads to Fill.
                Assert.Equal(Enumerable.Range(1, 12).Select(n => n.ToString()), periods.Select(c => c.ChoiceTextCentre));
                Assert.All(periods, c => Assert.Equal("Fill", c.ChoiceName));
            }
        }

        [Fact]
        public void DeclarationDatabaseNewerThanTheProgramBlocksTheWizard()
        {
            using (WizardHost host = new WizardHost())
            {
                var dal = host.Declarations;
                dal.Column_Create("EvriroXML_Versie", "Major", Melviria.ColumnTypes.Integer, 0, false, true);
                dal.Column_Create("EvriroXML_Versie", "Minor", Melviria.ColumnTypes.Integer, 0, false, false);
                dal.Column_Create("EvriroXML_Versie", "Build", Melviria.ColumnTypes.Integer, 0, false, false);
                dal.Column_Create("EvriroXML_Versie", "Revision", Melviria.ColumnTypes.Integer, 0, false, false);
                dal.Execute_NonQuery("INSERT INTO EvriroXML_Versie (Major, Minor, Build, Revision) VALUES (9, 0, 0, 0)");

                host.Next();

                // The higher version blocks the wizard, and its message shows both in the log and
                // on the form.
                Assert.True(Log.ResumeIsBlocked);
                Assert.Contains(Log.Messages, m => m.StartsWith("Database heeft een hogere versie"));
                Assert.Contains("Database heeft een hogere versie", host.Form.Text_Messages.Text);
            }
        }
    }
}

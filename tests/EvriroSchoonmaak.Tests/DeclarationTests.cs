/*
 * Drives the declaration wizard end to end through WizardHost, from choosing a period and an
 * employee selection to the written XML. It checks the file, the step the wizard stops on, and
 * what Log and the declarations database hold afterwards. ChooseDeclaration is shared with
 * FollowUpTests. The Wizard collection keeps these tests from running in parallel with others in
 * it, since they read Log's static state.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Melviria;
using Melviria.EvriroXML;
using Xunit;

namespace EvriroSchoonmaak.Tests
{
    [Collection("Wizard")]
    public class DeclarationTests
    {
        /// <summary>
        /// The XSD files are looked up in the folder of the assembly that holds the
        /// EvriroSchoonmaak type.
        /// </summary>
        static readonly string XsdFolder = Path.GetDirectoryName(typeof(Melviria.EvriroXML.EvriroSchoonmaak).Assembly.Location);

        /// <summary>Starts the wizard, chooses the period and all employees or a selection.</summary>
        internal static void ChooseDeclaration(WizardHost host, int choice, bool selection)
        {
            host.Next();
            // The first Next must land on Declaration_Choice before a choice can be set.
            Assert.Equal("Declaration_Choice", host.CurrentStep);
            host.Form.DeclarationChoice.SelectedIndex = choice;
            host.Next();
            // Index 1 picks a selection and 0 all employees. The next Next is left to the caller,
            // who may need to stop at PersonSelection.
            host.Form.PersionSelectionChoice.SelectedIndex = selection ? 1 : 0;
        }

        static string Written(WizardHost host, string name)
        {
            string file = Path.Combine(Path.GetTempPath(), name);
            host.Write(file);
            return File.ReadAllText(file);
        }

        static void AssertValid(string xml)
        {
            List<string> errors = null;
            // Validate fills errors through the ref argument, and they are joined into the failure
            // message.
            Assert.True(new XML().Validate("urn:evriro:pensioenaangifte", XsdFolder, "Evriro.xsd", new StringBuilder(xml), ref errors),
                string.Join("\n", errors));
        }

        [Fact]
        public void PeriodOneForAllEmployeesIsWrittenValidAndStored()
        {
            using (WizardHost host = new WizardHost())
            {
                ChooseDeclaration(host, 0, false);
                host.NextUntil("Declaration_ValidateXML");
                Assert.Equal("Declaration_ValidateXML", host.CurrentStep);
                // If the wizard is blocked, the logged messages and exceptions become the failure
                // text.
                Assert.False(Log.ResumeIsBlocked, Log.LogToString(Log.Messages, "\n") + Log.LogToString(Log.Exceptions, "\n"));

                string xml = Written(host, "Zending periode 1.xml");
                AssertValid(xml);
                // Splitting on <Persoon> gives one more piece than there are elements, hence the
                // -1, so three employees were written.
                Assert.Equal(3, xml.Split(new[] { "<Persoon>" }, System.StringSplitOptions.None).Length - 1);
                Assert.Contains("<BegindatumLTV>01012024</BegindatumLTV>", xml);
                Assert.DoesNotContain("<Periode>", xml);
                Assert.Contains("<FBOLoonsom>310000</FBOLoonsom>", xml);
                Assert.Contains("<UitbetaaldeUren>165.60</UitbetaaldeUren>", xml);
                Assert.Contains("<CodeDeelfonds>FBORAS</CodeDeelfonds>", xml);

                DataAccessLayer dal = host.Declarations;
                // The sent message is stored with status S for 2024 period 1, along with six
                // detail rows.
                Assert.Equal("S", dal.Execute_Scalar("SELECT Status FROM EvriroXML_Bericht WHERE Jaar = 2024 AND Periode = 1"));
                Assert.Equal("6", dal.Execute_Scalar("SELECT COUNT(*) FROM EvriroXML_BerichtDetail"));
            }
        }

        [Fact]
        public void EmployeeLeftOutMustBeApprovedWithAkkoord()
        {
            using (WizardHost host = new WizardHost())
            {
                ChooseDeclaration(host, 0, true);
                host.Next();
                // With a selection, the wizard stops at PersonSelection with every employee ticked
                // for processing.
                Assert.Equal("PersonSelection", host.CurrentStep);
                DataGridView grid = host.Form.Grid_Person;
                Assert.Equal(3, grid.Rows.Count);
                Assert.All(grid.Rows.Cast<DataGridViewRow>(), row => Assert.True((bool)row.Cells["Verwerken"].Value));

                // Unticking the third employee blocks the wizard with a message that someone is
                // left out.
                grid.Rows[2].Cells["Verwerken"].Value = false;
                host.Next();
                Assert.True(Log.ResumeIsBlocked);
                Assert.Contains("wordt niet aangegeven", host.Form.Text_Messages.Text);

                // Only the word akkoord lifts this block; ja leaves it in place.
                host.Wizard.ResumeUnBlockWithApproval("ja");
                Assert.True(Log.ResumeIsBlocked);
                host.Wizard.ResumeUnBlockWithApproval("akkoord");
                Assert.False(Log.ResumeIsBlocked);

                host.NextUntil("Declaration_ValidateXML");
                Assert.Equal("Declaration_ValidateXML", host.CurrentStep);
                // Only the two employees still ticked are written.
                Assert.Equal(2, Written(host, "Zending selectie.xml").Split(new[] { "<Persoon>" }, System.StringSplitOptions.None).Length - 1);
            }
        }

        [Fact]
        public void DataThatValidateRejectsBlocksTheWizard()
        {
            using (WizardHost host = new WizardHost())
            {
                // Not eleven-proof.
                Firebird.Dal(host.PayrollPath).Execute_NonQuery("UPDATE TBL_WERKNEMER_DIVERSEN SET WE_FISCAALNUMMER = '111222334' WHERE WE_REL_ID = 101");
                ChooseDeclaration(host, 0, false);
                host.NextUntil("Declaration_ValidateXML");

                // Validation rejects the data before the XML step, so the wizard goes to Messages,
                // blocked, with the rejected number in its text.
                Assert.Equal("Messages", host.CurrentStep);
                Assert.True(Log.ResumeIsBlocked);
                Assert.Contains("111222334", host.Form.Text_Messages.Text);
            }
        }

        [Fact]
        public void EmployeeWithoutBirthDateFailsTheFillWithItsError()
        {
            using (WizardHost host = new WizardHost())
            {
                Firebird.Dal(host.PayrollPath).Execute_NonQuery("UPDATE TBL_WERKNEMER_NAW SET PE_GEBOORTEDATUM = NULL WHERE PE_REL_ID = 101");
                ChooseDeclaration(host, 0, false);
                host.NextUntil("Declaration_ValidateXML");

                // A missing birth date stops the wizard on Declaration_Fill, and the exception log
                // names the fill section that failed.
                Assert.Equal("Declaration_Fill", host.CurrentStep);
                Assert.Contains("DorroDex.Fill:LoonPeriode", Log.LogToString(Log.Exceptions, "\n"));
            }
        }

        [Fact]
        public void PeriodTwoAfterApprovalSendsTheChangesAndTheWithdrawal()
        {
            // first is not disposed. host is built from it and sees the same declarations
            // database, as the final count of two messages shows.
            WizardHost first = new WizardHost();
            ChooseDeclaration(first, 0, false);
            first.NextUntil("Declaration_ValidateXML");
            Written(first, "Zending periode 1 voor 2.xml");
            // Status G on period 1 is what opens both period 2 and a supplementary declaration for
            // period 1.
            first.Declarations.Execute_NonQuery("UPDATE EvriroXML_Bericht SET Status = 'G'");
            // A correction of period 1 for employee 101.
            Firebird.Dal(first.PayrollPath).Execute_NonQuery("UPDATE TBL_JOURNAALDATA SET JD_CALCULATEWAGEBASE = 3200 WHERE JD_EMPLOYEEID = 101 AND JD_PERIOD = 1 AND JD_RUBRIQUE = 1390");

            using (WizardHost host = new WizardHost(first))
            {
                host.Next();
                var choices = host.Form.DeclarationChoice.Items.Cast<Structs.ChoiceType>().ToList();
                // Each choice reads as name plus centre text: fill period 2, or send a
                // supplementary for period 1.
                Assert.Equal(new[] { "Fill 2", "FillSupplementary 1" }, choices.Select(c => c.ChoiceName + " " + c.ChoiceTextCentre));

                // Period 2 without employee 103: what was sent for 103 is withdrawn.
                host.Form.DeclarationChoice.SelectedIndex = 0;
                host.Next();
                host.Form.PersionSelectionChoice.SelectedIndex = 1;
                host.Next();
                // Leaving out 103 blocks the wizard again, so approval follows.
                host.Form.Grid_Person.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["LoonNr"].Value.ToString() == "103").Cells["Verwerken"].Value = false;
                host.Next();
                host.Wizard.ResumeUnBlockWithApproval("akkoord");
                host.NextUntil("Declaration_ValidateXML");
                Assert.Equal("Declaration_ValidateXML", host.CurrentStep);

                string xml = Written(host, "Zending periode 2.xml");
                AssertValid(xml);
                // The corrected wage base of 3200 appears as 320000, the amount times 100.
                Assert.Contains("<FBOLoonsom>320000</FBOLoonsom>", xml);     // 101, period 1 corrected
                Assert.Contains("<FBOLoonsom>295000</FBOLoonsom>", xml);     // 102, period 2 new wage
                Assert.DoesNotContain("<FBOLoonsom>280000</FBOLoonsom>", xml); // 102, period 1 unchanged
                Assert.Contains("<FBOLoonsom>0</FBOLoonsom>", xml);          // 103, period 1 withdrawn
                // Period 2 is stored as a second message next to period 1.
                Assert.Equal("2", host.Declarations.Execute_Scalar("SELECT COUNT(*) FROM EvriroXML_Bericht"));
            }
        }
    }
}

/*
 * Covers what the wizard offers once a declaration is stored: a response file read by import or
 * drag and drop, deleting a rejected period, a supplementary declaration, an unlock code, opening
 * the save folder, the Excel report and report mode. Most tests start from AfterPeriodOne, which
 * runs a full period-one declaration on one host and returns a second host built on it. The tests
 * then set the stored status by SQL: S leaves no option, G offers Fill 2 and FillSupplementary 1,
 * and N offers Delete 1.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Melviria.EvriroXML;
using NPOI.HSSF.UserModel;
using Xunit;

namespace EvriroSchoonmaak.Tests
{
    /// <summary>What follows a stored declaration: the response, delete, supplementary, approval by code, report mode.</summary>
    [Collection("Wizard")]
    public class FollowUpTests
    {
        /// <summary>A new start after period 1 was declared for all employees and stored with status S.</summary>
        static WizardHost AfterPeriodOne()
        {
            WizardHost first = new WizardHost();
            DeclarationTests.ChooseDeclaration(first, 0, false);
            first.NextUntil("Declaration_ValidateXML");
            first.Write(Path.Combine(Path.GetTempPath(), "Zending periode 1 vervolg.xml"));
            // first is not disposed; the returned host carries on with its stored declaration.
            return new WizardHost(first);
        }

        static string Response(WizardHost host, string status)
        {
            string file = Path.Combine(Path.GetTempPath(), "Respons " + status + ".xml");
            // The response carries the Werkgeverreferentie of the message with status S, so it
            // refers to the message just sent.
            File.WriteAllText(file, "<Respons><Aansluitnummer>123456789</Aansluitnummer><Werkgeverreferentie>" +
                host.Declarations.Execute_Scalar("SELECT Werkgeverreferentie FROM EvriroXML_Bericht WHERE Status = 'S'") +
                "</Werkgeverreferentie><Status>" + status + "</Status></Respons>");
            return file;
        }

        static string[] Choices(WizardHost host) =>
            host.Form.DeclarationChoice.Items.Cast<Structs.ChoiceType>().Select(c => (c.ChoiceName + " " + c.ChoiceTextCentre).Trim()).ToArray();

        [Fact]
        public void ImportedOrDroppedResponseSetsTheStatusAndRebuildsTheChoice()
        {
            using (WizardHost host = AfterPeriodOne())
            {
                host.Next();
                Assert.Equal(new[] { "NoOption" }, Choices(host));

                // Importing a G response sets the status and rebuilds the choice list.
                host.Wizard.Import(Response(host, "G"));
                Assert.Equal("G", host.Declarations.Execute_Scalar("SELECT Status FROM EvriroXML_Bericht"));
                Assert.Equal(new[] { "Fill 2", "FillSupplementary 1" }, Choices(host));

                // Set back to S so the dropped response is applied to the same message.
                host.Declarations.Execute_NonQuery("UPDATE EvriroXML_Bericht SET Status = 'S'");
                DataObject drop = new DataObject(DataFormats.FileDrop, new[] { Response(host, "N") });
                // The drop goes through the wizard's DragDrop handler on the drag-and-drop label,
                // carrying a file list in FileDrop format.
                host.Wizard.DragDrop(host.Form.Label_DragAndDrop, new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.Equal("N", host.Declarations.Execute_Scalar("SELECT Status FROM EvriroXML_Bericht"));
                // The response text itself is kept in the Respons column.
                Assert.Contains("<Status>N</Status>", host.Declarations.Execute_Scalar("SELECT Respons FROM EvriroXML_Bericht"));
                Assert.Equal(new[] { "Delete 1" }, Choices(host));
            }
        }

        [Fact]
        public void DeleteRemovesTheRejectedPeriod()
        {
            using (WizardHost host = AfterPeriodOne())
            {
                host.Declarations.Execute_NonQuery("UPDATE EvriroXML_Bericht SET Status = 'N'");
                host.Next();
                host.Form.DeclarationChoice.SelectedIndex = 0;
                // Choosing Delete 1 removes the message and its details, and the list offers
                // period 1 again.
                host.Next();

                Assert.Equal("0", host.Declarations.Execute_Scalar("SELECT COUNT(*) FROM EvriroXML_Bericht"));
                Assert.Equal("0", host.Declarations.Execute_Scalar("SELECT COUNT(*) FROM EvriroXML_BerichtDetail"));
                Assert.Equal("Fill 1", Choices(host).First());
            }
        }

        [Fact]
        public void SupplementaryDeclarationForTheApprovedPeriod()
        {
            using (WizardHost host = AfterPeriodOne())
            {
                host.Declarations.Execute_NonQuery("UPDATE EvriroXML_Bericht SET Status = 'G'");
                // This raises 101's period-1 wage base to 3200, which the supplementary
                // declaration writes as 320000.
                Firebird.Dal(host.PayrollPath).Execute_NonQuery("UPDATE TBL_JOURNAALDATA SET JD_CALCULATEWAGEBASE = 3200 WHERE JD_EMPLOYEEID = 101 AND JD_PERIOD = 1 AND JD_RUBRIQUE = 1390");
                // With status G, index 1 is FillSupplementary 1.
                DeclarationTests.ChooseDeclaration(host, 1, false);
                host.NextUntil("Declaration_ValidateXML");
                Assert.Equal("Declaration_ValidateXML", host.CurrentStep);

                host.Write(Path.Combine(Path.GetTempPath(), "Zending periode 1 aanv.xml"));
                string stored = host.Declarations.Execute_Scalar("SELECT Bericht FROM EvriroXML_Bericht WHERE Status = 'S'");
                // The stored supplementary message carries a sending reference that ends in Aanv.
                Assert.Contains("Aanv.</Zendingsreferentie>", stored);
                Assert.Contains("<FBOLoonsom>320000</FBOLoonsom>", stored);
            }
        }

        [Fact]
        public void OnlyTheUnlockCodeOfTheNewPeriodUnblocksAnEmployerChange()
        {
            using (WizardHost host = AfterPeriodOne())
            {
                host.Declarations.Execute_NonQuery("UPDATE EvriroXML_Bericht SET Status = 'G'");
                // A changed fund number for the employer blocks the next declaration until a code
                // is entered.
                Firebird.Dal(host.PayrollPath).Execute_NonQuery("UPDATE TBL_WERKGEVER_AANSLUIT SET WG_NUMMER_PENSIOENFONDS = '987654321'");
                DeclarationTests.ChooseDeclaration(host, 0, false);
                host.NextUntil("Declaration_ValidateXML");

                Assert.True(Log.ResumeIsBlocked);
                Assert.True(Log.ResumeUnLockedByCode);
                // akkoord, which is enough for a left-out employee, doesn't lift this block;
                // Unlock_Code for period 2 does.
                host.Wizard.ResumeUnBlockWithApproval("akkoord");
                Assert.True(Log.ResumeIsBlocked);
                host.Wizard.ResumeUnBlockWithApproval(Methods.Unlock_Code(2));
                Assert.False(Log.ResumeIsBlocked);
            }
        }

        [Fact]
        public void EndOpensTheSaveFolderInExplorer()
        {
            using (WizardHost host = AfterPeriodOne())
            {
                string log = Path.Combine(Path.GetTempPath(), "opened.log");
                // The log is deleted first so that only a file written by this run counts.
                File.Delete(log);
                // Puts the bin folder under WizardHost.Stubs first on PATH, so the explorer.exe
                // the wizard starts is looked up there first.
                System.Environment.SetEnvironmentVariable("PATH", Path.Combine(WizardHost.Stubs, "bin") + ":" + System.Environment.GetEnvironmentVariable("PATH"));
                System.Environment.SetEnvironmentVariable("EVRIRO_DATA", Path.GetTempPath());
                Config.AppSettings("Save_Path", Path.GetTempPath());

                // After this change, the next Next lands on End, as the assert below confirms.
                host.Wizard.Step_Next_Change("End", "Init");
                host.Next();
                Assert.Equal("End", host.CurrentStep);
                host.Form.CheckOpenSaveFolder.Checked = true;
                // With CheckOpenSaveFolder ticked, leaving End starts explorer.exe on the temp
                // folder given as Save_Path.
                host.Next();

                Assert.Equal("Unload", host.CurrentStep);
                Assert.False(Log.ResumeIsBlocked, Log.LogToString(Log.Exceptions, "\n"));
                // The started program may finish later, so this waits up to 50 × 100 ms = 5 s for
                // the log to appear.
                for (int i = 0; i < 50 && !File.Exists(log); i++) System.Threading.Thread.Sleep(100);
                Assert.Equal("explorer.exe " + Path.GetTempPath(), File.ReadAllText(log).Trim());
            }
        }

        [Fact]
        public void ExcelReportHoldsTheStoredMessageAndItsDetails()
        {
            using (WizardHost host = new WizardHost())
            {
                DeclarationTests.ChooseDeclaration(host, 0, false);
                host.NextUntil("Declaration_ValidateXML");
                host.Write(Path.Combine(Path.GetTempPath(), "Zending periode 1 rapport.xml"));
                string file = Path.Combine(Path.GetTempPath(), "EvriroRapport.xls");

                // ReportToExcel writes a sheet named after each stored table.
                Assert.True(host.P.Declaration.ReportToExcel(file));
                using (FileStream stream = File.OpenRead(file))
                {
                    HSSFWorkbook book = new HSSFWorkbook(stream);
                    Assert.Contains("123456789", book.GetSheet("EvriroXML_Bericht").GetRow(1).Cells.Select(c => c.StringCellValue));
                    // LastRowNum is zero-based, so 6 means seven rows, which fits a header row
                    // above the six detail rows.
                    Assert.Equal(6, book.GetSheet("EvriroXML_BerichtDetail").LastRowNum);
                }
            }
        }

        [Fact]
        public void ReportModeListsTheMessagesOfTheYear()
        {
            using (WizardHost host = AfterPeriodOne())
            {
                // What CommandLineProperties_Init does for the Report flag of the command line.
                host.P.CommandLineProperties.Report = true;
                // The next Next then lands on ReportGenerator.
                host.Wizard.Step_Next_Change("ReportGenerator", "Update");
                host.Next();

                Assert.Equal("ReportGenerator", host.CurrentStep);
                // The one message of the year shows period 1 in the centre and (Opgeslagen) on the
                // right.
                Structs.ChoiceType message = host.Form.ReportList.Items.Cast<Structs.ChoiceType>().Single();
                Assert.Equal("1", message.ChoiceTextCentre);
                Assert.Contains("(Opgeslagen)", message.ChoiceTextRight);
            }
        }
    }
}

/*
 * Builds one declaration and carries it through its steps: reading period bounds from the
 * database, filling the outgoing set of submissions, auditing it against what was sent before,
 * turning it into XML, validating and saving that XML, and reporting on it. State moves between
 * the calls in a fixed order. Fill creates the outgoing set that Audit, ToXML, Validate, Report
 * and Write read. ToXML produces the XML text that ValidateXML copies into the version written to
 * disk. WriteXML writes that copy, so ValidateXML must run before Write or WriteXML.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Melviria;
using static Melviria.EvriroXML.Enums;

namespace Melviria.EvriroXML.DorroDex
{
    public class Declaration : IDeclaration
    {
        /// <summary>
        /// Created by Fill; every other member that reads it fails with a null reference if Fill
        /// has not run first.
        /// </summary>
        private Zendingen Zendingen_ToSend { get; set; }
        /// <summary>
        /// The on-disk form, derived in ValidateXML from XMLData_ForSave with the period elements
        /// removed and the indentation adjusted; WriteXML writes this one.
        /// </summary>
        private StringBuilder XMLData_ForFile { get; set; }
        /// <summary>
        /// The XML exactly as ToXML produced it; Report passes it on to Write_Init.
        /// </summary>
        private StringBuilder XMLData_ForSave { get; set; }


        public IDeclarationData Data {
            get;
            set;
        }
        public Declaration()
        {
            Data = new Data();    
        }
        public string ParentName()
        {
            return "DorroDex";
        }
        public int MaxPeriod(DataAccessLayer dal, int year)
        {
            string max_NrStr = dal.Execute_Scalar(
                "SELECT FIRST 1 WP_NR AS Periode " +
                "FROM TBL_WAGE_PERIODS " +
                "ORDER BY WP_NR DESC");
            // An empty scalar means no row was found, so the method throws instead of returning a
            // period number.
            if (max_NrStr != "") return Convert.ToInt32(max_NrStr);
            else throw new Exception("Geen periodes gevonden voor " + year + "\r\n");
        }
        public int FirstPeriod(DataAccessLayer dalCor, int year)
        {
            string first_NrStr = dalCor.Execute_Scalar(
                "SELECT FIRST 1 Periode " +
                "FROM EvriroXML_Bericht " +
                "WHERE Jaar = " + year + " " +
                "ORDER BY Periode");
            // When the year has no stored messages, -1 is returned to signal that there is no
            // first period.
            first_NrStr = (first_NrStr == "") ? "-1" : first_NrStr;
            return Convert.ToInt32(first_NrStr);
        }
        public int LastPeriod(DataAccessLayer dalCor, int year)
        {
            string last_NrStr_Now = dalCor.Execute_Scalar(
                "SELECT FIRST 1 Periode " +
                "FROM EvriroXML_Bericht " +
                "WHERE Jaar = " + year + " " +
                "ORDER BY Periode DESC");
            // No rows for the year become "0" so the fallback check below can test for it.
            last_NrStr_Now = (last_NrStr_Now == "") ? "0" : last_NrStr_Now;

            string last_NrStr_Past = dalCor.Execute_Scalar(
                "SELECT FIRST 1 Periode " +
                "FROM EvriroXML_Bericht " +
                "WHERE Jaar = " + (year - 1) + " " +
                "ORDER BY Periode DESC");
            last_NrStr_Past = (last_NrStr_Past == "") ? "0" : last_NrStr_Past;

            // Falls back to the previous year's last period when the current year has none. For
            // example, for 2024 with no rows, and 2023 ending at period 13, the result is 13. When
            // neither year has rows, the result is 0.
            return (last_NrStr_Now != "0") ? Convert.ToInt32(last_NrStr_Now) : Convert.ToInt32(last_NrStr_Past);
        }
        public bool Audit(Validate validate, DataAccessLayer dalCor, int year, DeclarationTypes declarationType, bool supplementary, int period_First, int period_New)
        {
            // result holds each step's outcome. bResult is copied from it only while still true,
            // so one failed step makes the whole audit false, yet every later step still runs and
            // logs.
            bool result = false;
            bool bResult = true;
            Zendingen sendBefore = new Zendingen();

            // --- first do general, without knowing declarationtype:
            XMLToObject xmlToObject = new XMLToObject();
            // Loads the earlier submissions from the database into sendBefore before anything is
            // compared against them.
            result = xmlToObject.Zendingen(dalCor, sendBefore); if (bResult) bResult = result;

            Sended newSended = new Sended();
            result = newSended.Zendingen(dalCor, year, declarationType, ref sendBefore); if (bResult) bResult = result;

            // --- now do according to declarationtype:
            PaymentPeriod paymentPeriod = new PaymentPeriod(declarationType, period_First, period_New, year);
            // The payment-period, split and format steps are not folded into bResult, so only
            // their effects on the set matter.
            paymentPeriod.Zending(this.Zendingen_ToSend);

            NegativePremium negativePremium = new NegativePremium();
            result = negativePremium.Zendingen(this.Zendingen_ToSend); if (bResult) bResult = result;

            PostPayment postPayment = new PostPayment(period_New, year);
            result = postPayment.Zendingen(this.Zendingen_ToSend); if (bResult) bResult = result;

            SplitPeriodRetired.SplitPartPensionPeriods(this.Zendingen_ToSend, year);

            ToSend toSend = new ToSend(period_New, declarationType, year);
            result = toSend.Zendingen(this.Zendingen_ToSend, sendBefore); if (bResult) bResult = result;


            // This one removes in sendBefore:
            CleanUp cleanUp = new CleanUp(supplementary, period_New);
            // This pass runs on sendBefore only, so the earlier submissions are trimmed before
            // Withdrawal compares against them. Zendingen_ToSend is cleaned later, after Withdrawal.
            cleanUp.Zending(sendBefore, false); // operation on saved sendBefore


            // --- first set attribute removed_removeReason:
            Withdrawal withdrawal = new Withdrawal(declarationType, year);
            // Withdrawal needs both sets intact to mark removals. The second cleanup pass, on the
            // outgoing set, must therefore wait until this has run.
            result = withdrawal.Zendingen(this.Zendingen_ToSend, sendBefore); if (bResult) bResult = result;

            // --- after removing by setting attribute, do removal of the objects, 
            // to avoid deletion while deletion is needed to get the attribute set:
            cleanUp.Zending(this.Zendingen_ToSend, true);

            ApplyFormat applyFormat = new ApplyFormat(validate);
            applyFormat.Zendingen(this.Zendingen_ToSend);

            // An empty outgoing set after auditing means there is nothing to declare. The message
            // differs for supplementary and regular declarations, and the audit fails.
            if (this.Zendingen_ToSend.Count == 0)
            {
                if (supplementary)
                    Log.Exceptions.Add("Er wordt geprobeerd een aanvullende Evriro aangifte te doen, \r\nmaar er zijn geen " +
                        "aanvullende gegevens gevonden.\r\nEr kan geen aangifte gedaan worden.");
                else
                    Log.Exceptions.Add("Er wordt geprobeerd een Evriro aangifte te doen, \r\nmaar er worden geen correcties gevonden tussen de te verzenden " + 
                        "\r\nen de verzonden gegevens. Er zijn ook geen nieuwe gegevens gevonden die \r\nnog aangeleverd moeten worden. \r\nEr kan geen aangifte gedaan worden.");
                bResult = false;
            }

            return bResult;
        }
        public bool Fill(DataSet declarationData,
                         string reference, int year, int period, bool supplementary, DeclarationTypes declarationType,
                         string versie, string datumUitgifteEvriroNr)
        {
            Fill fill = new Fill(declarationData, reference, year, period, supplementary, declarationType, versie, datumUitgifteEvriroNr);
            this.Zendingen_ToSend = new Zendingen();
            return fill.Zendingen(this.Zendingen_ToSend);
        }
        public bool ToXML(string targetNameSpace)
        {
            bool result = false;
            StringBuilder sb = null;
            // The XML is built from the entry reached through index -1. Its text is kept only when
            // ToXML reports success, and otherwise XMLData_ForSave is left as it was.
            if (this.Zendingen_ToSend[-1].ToXML(out sb, targetNameSpace))
            {
                this.XMLData_ForSave = sb;
                result = true;
            }
            return result;
        }
        public bool Validate(Validate validate)
        {
            return Zendingen_ToSend.IsValid(validate);
        }
        public bool ValidateXML(string xsd_Path, string xsd_Name, int period_New)
        {
            XMLData_ForFile = new StringBuilder();
            XMLData_ForFile.Append(XMLData_ForSave.ToString());

            // Removes every period element from 1 up to the configured maximum, but only where it
            // is followed by CRLF. For example, "<Periode>3</Periode>\r\n" is removed when 3 is
            // within that range.
            for (int i = 1; i <= Global.Variables.MaxMogelijkePeriode4Weken; i++)
                XMLData_ForFile = XMLData_ForFile.Replace("<Periode>" + i + "</Periode>\r\n", "");
            // Both closing tags are shifted left, so the indentation still lines up once the
            // period lines are gone.
            XMLData_ForFile = XMLData_ForFile.Replace("          </Loontijdvak>", "    </Loontijdvak>");
            XMLData_ForFile = XMLData_ForFile.Replace("                          </AfwijkendLoontijdvak>", "            </AfwijkendLoontijdvak>");

            XML xml = new XML();
            var validationMessages = new System.Collections.Generic.List<string>();
            // Validates the file form, not the saved form, against the XSD at xsd_Path/xsd_Name,
            // and collects any errors in validationMessages.
            bool resultValidation = xml.Validate("", xsd_Path, xsd_Name, XMLData_ForFile, ref validationMessages);

            if (!resultValidation)
            {
                foreach (var message in validationMessages)
                    Log.Messages.Add(message);
                MessageBox.Show("[Poortcontrole:1006], \r\nvoor support doeleinden kan u nu het fout bericht opslaan. " +
                                "\r\nU krijgt na het opslaan een overzicht van de fouten, welke u ook kan opslaan.");

                string computerName, filePath, fileName;
                // On failure the invalid XML is still offered for saving, with " INCORRECT" in the
                // file name, for support use. The written path is discarded.
                WriteXML(" Periode " + period_New + " INCORRECT", out computerName, out filePath, out fileName);
            }

            return resultValidation;
        }
        public bool Report(DataAccessLayer dalCor, int year)
        {
            bool result = false;
            // Report values are written only after Write_Init succeeds with the saved XML, and
            // only then is the preview opened on the resulting data set.
            if (this.Zendingen_ToSend[-1].Write_Init(dalCor, this.XMLData_ForSave, year))	// passing required parameters for writing the Report values
            {
                Methods.ReportPreview("EvriroSchoonmaak", this.Zendingen_ToSend[-1].BerichtDataSet);
                result = true;
            }
            return result;
        }
        public bool ReportToExcel(string sTargetLoc)
        {
            bool result = false;
            try
            {
                Methods.ExportToExcel(Zendingen_ToSend[-1].BerichtDataSet, sTargetLoc);
                result = true;
            }
            catch (Exception ex)
            {
                // Any export error is logged instead of thrown. ResumeIsBlocked stops the wizard
                // from continuing.
                Log.Exceptions.Add(ex.Message + ", " + ex.Source + ", Declaration:ReportToExcel\t");
                Log.Exceptions.Add("De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af.\t");
                if (Log.StackTrace) Log.Exceptions.Add(ex.StackTrace + "\t");
                Log.ResumeIsBlocked = true;
            }
            return result;
        }
        public bool Write(int period_New)
        {
            string computerName;
            string filePath;
            string fileName;
            bool result = false;
            string suffix = " Periode " + period_New;
            // The file-name suffix marks supplementary declarations. For example, period 5 gives "
            // Periode 5 aanv" when supplementary and " Periode 5" otherwise.
            suffix += (this.Zendingen_ToSend[-1].Supplementary) ? " aanv" : "";
            if (WriteXML(suffix, out computerName, out filePath, out fileName))
            {
                // The message is stored only after the file was written, together with the
                // machine, directory and file name that WriteXML returned.
                this.Zendingen_ToSend[-1].Write_BerichtInfo(computerName, filePath, fileName);
                if (this.Zendingen_ToSend[-1].Write())
                    result = true;
            }
            return result;
        }

        public bool WriteXML(string suffix,
            out string sComputerName, out string sFilePath, out string sFileName)
        {
            bool result = false;
            string path = "";
            DialogResult cancelDlg = DialogResult.None;
            sComputerName = string.Empty;
            sFilePath = string.Empty;
            sFileName = string.Empty;

            string savepath = Config.AppSettings("Save_Path");
            Melviria.CommonDialog cd = new Melviria.CommonDialog();

            // The save dialog repeats while no path is chosen, until the user confirms the cancel
            // with Yes. Only a confirmed cancel leaves the loop without a file.
            do
            {
                path = cd.SaveDialog("xml", 1, savepath, "Zending " + Zendingen_ToSend[-1].Inzender.Aansluitingsnummer + suffix + ".xml");
                if (path == "")
                    cancelDlg = MessageBox.Show("Als u annuleerd dan worden de gegevens niet opgeslagen. " +
                                                "\r\n\r\nDe data wordt niet opgeslagen in de database en de " +
                                                "\r\nXML-file met Evriro aangifte gegevens wordt niet aangemaakt. " +
                                                "\r\n\r\nWeet u zeker dat u wilt annuleren?",
                                            "Opslag annuleren", MessageBoxButtons.YesNo);
                else
                {
                    FileInfo fic = new FileInfo(path);
                    // CreateText overwrites any existing file at the chosen path.
                    using (StreamWriter sw = fic.CreateText())
                    {
                        sw.Write(this.XMLData_ForFile);
                        result = true;
                        sFilePath = fic.DirectoryName;
                        sFileName = fic.Name;
                    }
                    fic = null;
                }
            } while (path == "" && cancelDlg != DialogResult.Yes);
            // Remembers the chosen folder including its trailing separator. For example,
            // "C:\Data\Zending.xml" stores "C:\Data\". After a confirmed cancel the path is empty,
            // so LastIndexOf gives -1 and the stored value is empty.
            Config.AppSettings("Save_Path", path.Substring(0, path.LastIndexOf(Path.DirectorySeparatorChar) + 1));

            if (result)
            {
                sComputerName = Environment.MachineName;
                // When the machine name is empty, a placeholder is recorded instead, so the
                // message info always has a value.
                if (string.IsNullOrEmpty(sComputerName))
                    sComputerName = "<Onbekend>";
            }
            return result;
        }

    }
}

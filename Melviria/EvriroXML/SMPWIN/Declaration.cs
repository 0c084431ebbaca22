/*
 * Builds, checks, validates and saves one SMPWIN declaration, which is sent as an XML message of
 * shipments (Zendingen). Fill must run first, because it creates Zendingen_ToSend, and every later
 * step works on that object. Audit then compares it with the shipments already sent and applies
 * corrections, and ToXML renders it into XMLData_ForSave. ValidateXML copies that text into
 * XMLData_ForFile, and WriteXML and Write put this copy on disk. Report and Write store the data
 * in the declaration database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using System.Windows.Forms;
//Common
using Melviria;
using System.Data.SqlClient;

namespace Melviria.EvriroXML.SMPWIN
{
    public class Declaration : IDeclaration
    {
        #region Properties
        /// <summary>
        /// Holds a new Data instance from the constructor, so it is not null for a newly built
        /// object.
        /// </summary>
        public IDeclarationData Data { get; set; }

        /// <summary>
        /// Stays null until Fill runs, so Audit, ToXML, Validate, Report and Write all depend on
        /// Fill being called first.
        /// </summary>
        private Zendingen Zendingen_ToSend { get; set; }

        /// <summary>
        /// Holds the cleaned copy built by ValidateXML, and WriteXML writes this copy to disk, so
        /// ValidateXML has to run before Write or WriteXML.
        /// </summary>
        private StringBuilder XMLData_ForFile { get; set; }
        /// <summary>
        /// Set by ToXML only when rendering succeeds, and then read by ValidateXML and Report.
        /// </summary>
        private StringBuilder XMLData_ForSave { get; set; }
        #endregion Properties

        #region Constructor(s)
        /// <summary>
        /// constructor, default
        /// </summary>
        public Declaration()
        {
            Data = new Data();
        }
        #endregion

        /// <summary>
        /// Awp naam
        /// </summary>
        /// <returns></returns>
        public string ParentName()
        {
            return "SMPWIN";
        }


        /// <summary>
        /// Geeft de (nieuwe) aangifteperiode.
        /// In de doelapplicatie periodes opzoeken.
        /// </summary>
        /// <param name="dal"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        public int MaxPeriod(DataAccessLayer dal, int year)
        {
            // Reads the highest period number for the year from the source table. An empty result
            // means the year has no periods at all.
            string period = dal.Execute_Scalar("SELECT TOP 1 SPWPERNR AS Periode FROM SLDSPW WHERE SPWJARNR = " + year.ToString() + " ORDER BY SPWPERNR DESC");
            // Convert.ToInt32 throws if the scalar is not numeric. When there are no rows, the
            // method throws instead of returning a default.
            if (period != "") return Convert.ToInt32(period);
            else throw new Exception("Geen periodes gevonden voor " + year.ToString() + "\r\n");
        }

        /// <summary>
        /// Eerste aangegeven periode
        /// </summary> 
        /// <param name="dalCor"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        public int FirstPeriod(DataAccessLayer dalCor, int year)
        {
            string period = dalCor.Execute_Scalar("SELECT TOP 1 Periode FROM EvriroXML_Bericht WHERE Jaar = " + year.ToString() + " ORDER BY Periode");
            // When no message exists for the year, -1 is returned so callers can tell "nothing
            // declared" apart from a real period.
            period = period == "" ? "-1": period;
            return Convert.ToInt32(period);
        }

        /// <summary>
        /// Laatst aangegeven periode
        /// </summary> 
        /// <param name="dalCor"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        public int LastPeriod(DataAccessLayer dalCor, int year)
        {
            string period = dalCor.Execute_Scalar("SELECT TOP 1 Periode FROM EvriroXML_Bericht WHERE Jaar = " + year.ToString() + " ORDER BY Periode DESC");
            // An empty result is mapped to "0", and "0" is later treated as "no period in this
            // year".
            period = period == "" ? "0" : period;

            // The previous year is read as a fallback for the first declaration of a new year.
            string period_previousYear = dalCor.Execute_Scalar("SELECT TOP 1 Periode FROM EvriroXML_Bericht WHERE Jaar = " + (year-1).ToString() + " ORDER BY Periode DESC");
            period_previousYear = period_previousYear == "" ? "0" : period_previousYear;
            
            // For example, if the year has no rows and the year before ends at period 13, the
            // result is 13. If neither year has rows, it is 0. A stored period of 0 also falls
            // back to the previous year.
            return period != "0" ? Convert.ToInt32(period) : Convert.ToInt32(period_previousYear);
        }

        /// <summary>
        /// Controle evt aangemaakte Evriro aangifte in de doeldatabase en de verzonden Evriro aangifte in de Evriro database op verschillen.
        /// Geef de correcties mee voor de aangifte.
        /// </summary>
        /// <param name="validate"></param>
        /// <param name="dalCor"></param>
        /// <param name="year"></param>
        /// <param name="declarationType"></param>
        /// <param name="period_First"></param>
        /// <param name="period_New"></param>
        public bool Audit(Validate validate, DataAccessLayer dalCor, int year, Enums.DeclarationTypes declarationType, bool supplementary, int period_First, int period_New)
        {
            // The validity flag only ever holds the result of the latest step, while bAuditOK
            // collects all of them.
            bool bAuditOK, validity = false;

            bAuditOK = validity = true;

            #region Te verzenden aangifte
            // Te verzenden zendingen           
            Zendingen zendingen_Sent = new Zendingen(); // Metadata
            XMLToObject xmlToObject = new XMLToObject();
            // The &= operator does not short-circuit, so every later step still runs after one
            // fails, and the combined result turns false for good.
            bAuditOK &= validity = xmlToObject.Zendingen(dalCor, zendingen_Sent); // Metadata jaarlijks te lezen

            Sended sended = new Sended();
            // The sent shipments are passed by ref, so this call may replace the object that the
            // later comparison steps use.
            bAuditOK &= validity = sended.Zendingen(dalCor, year, declarationType, ref zendingen_Sent); // kent p18000 als declaratietype

            PaymentPeriod paymentPeriod = new PaymentPeriod(declarationType, period_First, period_New, year);
            // Its result is not added to bAuditOK, so this step cannot fail the audit.
            paymentPeriod.Zending(Zendingen_ToSend);

            NegativePremium negativePremium = new NegativePremium();
            bAuditOK &= validity = negativePremium.Zendingen(Zendingen_ToSend);

            PostPayment postPayment = new PostPayment(period_New, year);
            bAuditOK &= validity = postPayment.Zendingen(Zendingen_ToSend);

            // This step runs after the negative premium and post-payment steps, so it splits
            // periods that those earlier changes have already touched.
            bAuditOK &= validity = SplitPeriodRetired.SplitPartPensionPeriods(Zendingen_ToSend, year);
            
            ToSend toSend = new ToSend(period_New, declarationType, year);
            // Compares what is to be sent with what was already sent, for the new period and
            // declaration type.
            bAuditOK &= validity = toSend.Zendingen(Zendingen_ToSend, zendingen_Sent);

            CleanUp cleanUp = new CleanUp (supplementary, period_New);
            // The sent shipments are cleaned with flag false before the withdrawal step, which
            // reads them next.
            cleanUp.Zending(zendingen_Sent, false); //correction is obsolete from this point
            
            Withdrawal withdrawal = new Withdrawal(declarationType, year);
            bAuditOK &= validity = withdrawal.Zendingen(Zendingen_ToSend, zendingen_Sent); // kent p18000 registraties.

            // Runs after the withdrawal step, so the withdrawals it added are part of the set that
            // gets cleaned.
            cleanUp.Zending(Zendingen_ToSend, true); 
            // correction is correction of an correction, normal corrections = corrections of an normal mutation 
            // corrections of corrections are really confusing
            // with this command ALL corrections will be handled as normal mutations

            ApplyFormat applyFormat = new ApplyFormat(validate);
            // Formatting is done last, so every value added or changed by the earlier steps is
            // formatted.
            applyFormat.Zendingen(Zendingen_ToSend); //decimal numeriek

            // An empty result after all corrections means there is nothing to declare. The message
            // logged depends on whether a supplementary declaration was asked for.
            if (Zendingen_ToSend.Count == 0)
            {
                if (supplementary)
                {
                    Log.Exceptions.Add("Er wordt geprobeerd een aanvullende Evriro aangifte te doen, \r\n" +
                                       "maar er zijn geen aanvullende gegevens gevonden.\r\n" +
                                       "Er kan geen aangifte gedaan worden.");
                }
                else
                {
                    Log.Exceptions.Add("Er wordt geprobeerd een Evriro aangifte te doen, \r\n" +
                                       "maar er worden geen correcties gevonden tussen de te verzenden \r\n" +
                                       "en de verzonden gegevens. Er zijn ook geen nieuwe gegevens gevonden die \r\n" +
                                       "nog aangeleverd moeten worden. \r\n" +
                                       "Er kan geen aangifte gedaan worden.");
                }

                // This forces a failure even when every earlier step succeeded.
                bAuditOK = false;
            }
            #endregion

            return bAuditOK;
        }

        /// <summary>
        /// Vul de XML uit de doeldatabase 
        /// </summary>
        /// <param name="declarationData"></param>
        /// <param name="reference"></param>
        /// <param name="year"></param>
        /// <param name="period"></param>
        /// <param name="supplementary"></param>
        /// <param name="declarationType"></param>
        public bool Fill(DataSet declarationData, string reference, int year, int period, bool supplementary, Enums.DeclarationTypes declarationType, string versie, string datumUitgifteEvriroNr)
        {
            // Fill XML
            Fill fill = new Fill(declarationData, reference, year, period, supplementary, declarationType, versie, datumUitgifteEvriroNr);
            // A new object is created on each call, which throws away any shipments from an
            // earlier Fill or Audit.
            Zendingen_ToSend = new Zendingen();
            // The result of Fill decides whether the declaration can go on to the audit.
            return fill.Zendingen(Zendingen_ToSend); 
        }

        /// <summary>
        /// Explicitly generate the valid XML using StringBuilder object of declaration Object
        /// </summary>
        public bool ToXML(string targetNameSpace)
        {
            bool bValid = false;
            StringBuilder xmlData = null;

            // XMLData_ForSave is only replaced on success. After a failure it keeps the value from
            // an earlier call, or null.
            if (Zendingen_ToSend[-1].ToXML(out xmlData, targetNameSpace))
            {
                XMLData_ForSave = xmlData;
                bValid = true;
            }
            return bValid;
        }

        /// <summary>
        /// Validate
        /// </summary>
        /// <param name="validate"></param>
        /// <returns></returns>
        public bool Validate(Validate validate)
        {
            // Delegates to the shipment collection, using the same Validate object that Audit
            // passes to ApplyFormat.
            return Zendingen_ToSend.IsValid(validate);
        }

        /// <summary>
        /// Valideer als XML tegen XSD
        /// </summary>
        /// <param name="xsd_Path"></param>
        /// <param name="xsd_Name"></param>
        /// <param name="period_New"></param> 
        /// <returns></returns>
        public bool ValidateXML(string xsd_Path, string xsd_Name, int period_New)
        {
            bool bValid = false;
            
            // clone
            XMLData_ForFile = new StringBuilder();
            // The text is copied so that the removals below change only the file version, and
            // XMLData_ForSave keeps its Periode elements for Report.
            XMLData_ForFile.Append(XMLData_ForSave.ToString());

            // Removes every Periode element from 1 up to MaxMogelijkePeriode4Weken. Each one must
            // match exactly with its trailing CRLF, or it stays in place.
            for (int i = 1; i <= Global.Variables.MaxMogelijkePeriode4Weken; i++)
            {
                // StringBuilder.Replace changes the builder in place and returns the same
                // instance, so the assignment does not create a new object.
                XMLData_ForFile = XMLData_ForFile.Replace("<Periode>" + i.ToString() + "</Periode>\r\n", "");
            }

            // open geopende tags medewerker.
            XMLData_ForFile = XMLData_ForFile.Replace("          </Loontijdvak>", "    </Loontijdvak>");
            // These two replacements only match closing tags with exactly this leading whitespace,
            // and they shorten that indentation.
            XMLData_ForFile = XMLData_ForFile.Replace("                          </AfwijkendLoontijdvak>", "            </AfwijkendLoontijdvak>");

            XML xmlFile = new XML();
            List<string> oMessages = new List<string>();
            // Validates against the given XSD, and any messages found are added to oMessages.
            bValid = xmlFile.Validate("", xsd_Path, xsd_Name, XMLData_ForFile, ref oMessages);

            if (!bValid)
            {
                foreach (string message in oMessages)
                {
                    // Each schema message is copied to the log, so the user can review the error
                    // overview after the dialog.
                    Log.Messages.Add(message);
                }

                MessageBox.Show("[Poortcontrole:1006], \r\n" +
                                "voor support doeleinden kan u nu het foute bericht opslaan. \r\n" +
                                "U krijgt na het opslaan een overzicht van de fouten, welke u ook kan opslaan.");

                string sComputerName, sFilePath, sFileName;
                // Lets the user save the rejected XML. For period 7 the suggested name ends in "
                // Periode 7 INCORRECT.xml", and the result of the save does not change bValid.
                WriteXML(" Periode " + period_New + " INCORRECT", out sComputerName, out sFilePath, out sFileName);
            }

            return bValid;
        }

        /// <summary>
        /// Report
        /// </summary>
        /// <returns></returns>
        public bool Report(DataAccessLayer dalCor, int year)
        {
            bool bReportOK = false;
            
            // Write_Init receives the full XMLData_ForSave text, which still includes the Periode
            // elements, and the preview is shown only if this call succeeds.
            if (Zendingen_ToSend[-1].Write_Init(dalCor, XMLData_ForSave, year))
            {
                Methods.ReportPreview("EvriroSchoonmaak", Zendingen_ToSend[-1].BerichtDataSet);
                bReportOK = true;
            }

            return bReportOK;
        }

        /// <summary>
        /// Report naar Excel
        /// </summary>
        /// <param name="sTargetLoc"></param>
        /// <returns></returns>
        public bool ReportToExcel(string sTargetLoc)
        {
            bool bReportOK = false;
            
            try
            {
                
                // Exports the same dataset that Report previews, so it assumes Report has already
                // filled BerichtDataSet.
                Methods.ExportToExcel(Zendingen_ToSend[-1].BerichtDataSet, sTargetLoc);
                bReportOK = true;
            
            }catch(Exception e){
                
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Declaration:ReportToExcel\t");
                // Export errors are not thrown to the caller. They are logged, and the wizard is
                // blocked through Log.ResumeIsBlocked.
                Log.Exceptions.Add("De fout die is opgetreden heeft de wizard geblokkeerd, sluit de wizard af.\t");
                
                if (Log.StackTrace)
                {
                    Log.Exceptions.Add(e.StackTrace + "\t");
                }

                Log.ResumeIsBlocked = true;
            }

            return bReportOK;
        }

        /// <summary>
        /// Schrijf naar Evriro aangifte database
        /// </summary>
        /// <param name="period_New"></param>
        /// <returns></returns>
        public bool Write(int period_New)
        {
            string sComputerName, sFilePath, sFileName;
            bool bXMLWriteOK = false;
            string suffix = " Periode " + period_New;
            // For example, a supplementary declaration for period 7 gets the suffix " Periode 7
            // aanv".
            suffix += Zendingen_ToSend[-1].Supplementary ? " aanv" : "";

            if (WriteXML(suffix, out sComputerName, out sFilePath, out sFileName))
            {
                // File location details are stored only after the XML file has been written, and
                // the database write comes after that.
                Zendingen_ToSend[-1].Write_BerichtInfo(sComputerName, sFilePath, sFileName);
                
                // Returns true only when both the file save and the database write succeed.
                if (Zendingen_ToSend[-1].Write())
                {
                    bXMLWriteOK = true;
                }
            }

            return bXMLWriteOK;
        }

        /// <summary>
        /// Schrijf de XML naar een door de gebruiker gekozen bestand
        /// </summary>
        /// <param name="suffix"></param>
        /// <param name="sComputerName"></param>
        /// <param name="sFilePath"></param>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        public bool WriteXML(string suffix, out string sComputerName, out string sFilePath, out string sFileName)
        {
            bool bFileWriteOK = false;
            string sSaveLocation = "";
            DialogResult dialogResult = DialogResult.None;
            // The out values stay empty when the user cancels, and the machine name is only filled
            // in after a successful write.
            sComputerName = string.Empty;
            sFilePath = string.Empty;
            sFileName = string.Empty;
            // The last folder used is the starting point for the save dialog.
            string sLocationInitial = Config.AppSettings("Save_Path");

            CommonDialog commonDialog = new CommonDialog();
            
            do
            {
                // The suggested file name is built from Aansluitingsnummer and the suffix given by
                // the caller.
                sSaveLocation = commonDialog.SaveDialog("xml", 1,
                                                                                     sLocationInitial,
                                                                                     "Zending " + Zendingen_ToSend[-1].Inzender.Aansluitingsnummer + suffix + ".xml");

                // An empty location means the dialog was cancelled, so the user is asked to
                // confirm the cancel.
                if (sSaveLocation == "")
                {
                    dialogResult = MessageBox.Show("Als u annuleerd dan worden de gegevens niet opgeslagen. \r\n\r\n" +
                                                   "De data wordt niet opgeslagen in de database en de \r\n" +
                                                   "XML-file met Evriro aangifte gegevens wordt niet aangemaakt. \r\n\r\n"+
                                                   "Weet u zeker dat u wilt annuleren?", 
                                                   "Opslag annuleren", MessageBoxButtons.YesNo);
                }
                else
                {
                    System.IO.FileInfo fileInfo_New = new System.IO.FileInfo(sSaveLocation);
                    // CreateText creates the file or overwrites an existing one. The using block
                    // closes the writer before the method goes on.
                    using (StreamWriter sw = fileInfo_New.CreateText())
                    {
                        // The file gets XMLData_ForFile, the copy cleaned by ValidateXML, and not
                        // the text saved to the database.
                        sw.Write(XMLData_ForFile);
                        bFileWriteOK = true;
                        sFilePath = fileInfo_New.DirectoryName;
                        sFileName = fileInfo_New.Name;
                    }
                    fileInfo_New = null;
                }
            } while (sSaveLocation == "" && dialogResult != DialogResult.Yes);

            // Stores the folder part, including its trailing separator. After a cancel,
            // LastIndexOf returns -1, so Substring(0, 0) stores an empty path.
            Config.AppSettings("Save_Path", sSaveLocation.Substring(0, sSaveLocation.LastIndexOf(Path.DirectorySeparatorChar) + 1));

            if (bFileWriteOK)
            {
                // The local machine name is recorded together with the file's folder and name by
                // Write.
                sComputerName = Environment.MachineName; // when running locally this is a better solution
                
                if (String.IsNullOrEmpty(sComputerName))
                {
                    sComputerName = "<Onbekend>";
                }
            }

            return bFileWriteOK;
        }
    }
}

/*
 * Runs the Evriro cleanup wizard. On Load the form builds a Wizard around itself, and from then on
 * it passes almost every click, selection and drag event to that wizard. The wizard in turn drives
 * the panels and public controls through the form reference. Load and the Next button both run
 * Steps_Next in a loop that repeats while the wizard's StepNext_ByCode flag stays true, so steps
 * that finish on their own move forward without another click. Three public toggle methods let the
 * wizard attach and detach selection handlers around its own changes to the combo boxes and the
 * grid. The other handlers save logs to text files, show version details, and open a hidden
 * support panel whose options call back into the wizard.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Melviria;
using Global;
using System.Diagnostics;

namespace Melviria.EvriroXML
{
	public partial class EvriroSchoonmaak : System.Windows.Forms.Form
	{
        /// <summary>
        /// Stays null until EvriroSchoonmaak_Load assigns it, and every handler below dereferences
        /// it.
        /// </summary>
        private Wizard Wiz { get; set; }

		public EvriroSchoonmaak()
		{
			InitializeComponent();
		}

        private void EvriroSchoonmaak_Load(object sender, System.EventArgs e)
        {
            // The wizard gets this form so it can switch panels and read controls, so it has to
            // exist before the first step runs.
            Wiz = new Wizard(this);
            // The do-while runs at least one step. It then keeps stepping while StepNext_ByCode is
            // true, so a step that clears the flag leaves the wizard waiting for the user.
            do
            {
                Wiz.Steps_Next();
            } while (Wiz.StepNext_ByCode);
        }

        private void Button_Approval_Click(object sender, System.EventArgs e)
        {          
            // The typed text is lowercased before the wizard sees it, so any comparison there
            // works on lower case. The Next handler then advances with the same stepping loop.
            Wiz.ResumeUnBlockWithApproval(Text_Approval.Text.ToLower());
            Button_Next_Click(sender, e);
        }

        private void Button_Cancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void Button_Generate_Click(object sender, System.EventArgs e)
        {
            Wiz.GenerateReport();
        }

        private void Button_Import_Click(object sender, System.EventArgs e)
        {
            // Label_Import holds the path picked with the browse button, so empty text means no
            // file has been set yet.
            if (this.Label_Import.Text == "")
            {
                ShowMessageBox("Er is geen file geselecteerd");
                return;
            }

            Wiz.Import(this.Label_Import.Text);    
        }

        private void Button_ImportBrowse_Click(object sender, System.EventArgs e)
        {
            CommonDialog cd = new CommonDialog();
            // The folder stored under Import_Path after the last successful pick becomes the
            // dialog's start location.
            string path = Config.AppSettings("Import_Path");

            Label_Import.Text = cd.OpenDialog("xml", 0, path);

            // Ophalen bestandsnaam en opslaan directory in de config.
            if (Label_Import.Text != "")
            {
                // Keep everything up to and including the last separator, so the stored folder
                // ends in a separator. For example, "C:\in\reply.xml" becomes "C:\in\". If the
                // path has no separator, LastIndexOf returns -1 and an empty string is stored.
                Config.AppSettings("Import_Path", Label_Import.Text.Substring(0, Label_Import.Text.LastIndexOf(Path.DirectorySeparatorChar) + 1));
            }
        }

        /// <summary>
        /// Uses the same loop as Load, so automatic steps after the user's step also run within
        /// this one click.
        /// </summary>
        private void Button_Next_Click(object sender, System.EventArgs e)
        {
            do
            {
                Wiz.Steps_Next();
            } while (Wiz.StepNext_ByCode);
        }

        private void Button_Prev_Click(object sender, System.EventArgs e)
        {
            // Goes back a single step with no loop, whatever StepNext_ByCode holds.
            Wiz.Steps_Prev();
        }

        private void Button_SaveExceptions_Click(object sender, System.EventArgs e)
        {
            string path = "";
            DialogResult result = DialogResult.None;
            CommonDialog cd = new CommonDialog();
            string save_path = Config.AppSettings("Save_Path");

            do
            {
                // The timestamp uses dots between hours, minutes and seconds because a colon is
                // not allowed in a Windows file name.
                path = cd.SaveDialog("txt", 1, save_path, "Evriro Foutmeldingen " + DateTime.Now.ToString("dd-MM-yyyy HH.mm.ss") + ".txt");

                // An empty path leads to a Yes/No question. No reopens the save dialog, and Yes
                // ends the loop without writing anything.
                if (path == "")
                {
                    result = MessageBox.Show("Als u annuleerd dan worden de gegevens niet opgeslagen. \r\n\r\nWeet u zeker dat u wilt annuleren?", "Opslag annuleren", MessageBoxButtons.YesNo);
                }
                else
                {
                    FileInfo fi = new FileInfo(path);
                    // FileInfo.CreateText creates the file or overwrites an existing one, and
                    // disposing the writer flushes the text to disk.
                    using (StreamWriter wr = fi.CreateText())
                    {
                        // Log.LogToString turns the exception log into text, given "\r\n" as the
                        // line break.
                        wr.Write(Log.LogToString(Log.Exceptions, "\r\n"));
                    }

                    fi = null;
                }
            } while (path == "" && result != DialogResult.Yes);
        }

        private void Button_SaveMessages_Click(object sender, System.EventArgs e)
        {
            string path = "";
            DialogResult result = DialogResult.None;
            CommonDialog cd = new CommonDialog();
            string save_path = Config.AppSettings("Save_Path");

            do
            {
                // Same save loop as the exceptions button, but with the message log and its own
                // file name prefix.
                path = cd.SaveDialog("txt", 1, save_path, "Evriro Meldingen " + DateTime.Now.ToString("dd-MM-yyyy HH.mm.ss") + ".txt");

                if (path == "")
                {
                    result = MessageBox.Show("Als u annuleerd dan worden de gegevens niet opgeslagen. \r\n\r\nWeet u zeker dat u wilt annuleren?", "Opslag annuleren", MessageBoxButtons.YesNo);
                }
                else
                {
                    FileInfo fi = new FileInfo(path);
                    using (StreamWriter wr = fi.CreateText())
                    {
                        wr.Write(Log.LogToString(Log.Messages, "\r\n"));
                    }

                    fi = null;
                }
            } while (path == "" && result != DialogResult.Yes);
        }

        /// <summary>
        /// This overload, told apart from the handler by its bool parameter, lets the wizard mute
        /// the combo box while it fills it. Pair each true call with a false one, because two true
        /// calls subscribe the handler twice and each selection change would then reach the wizard
        /// twice.
        /// </summary>
        public void DeclarationChoice_SelectedIndexChanged(bool turnOn)
        {
            if (turnOn)
                DeclarationChoice.SelectedIndexChanged += new System.EventHandler(this.DeclarationChoice_SelectedIndexChanged);
            else
                DeclarationChoice.SelectedIndexChanged -= new System.EventHandler(this.DeclarationChoice_SelectedIndexChanged);
        }
        /// <summary>
        /// Fires only while the toggle above has it subscribed. The designer does not attach it.
        /// </summary>
        private void DeclarationChoice_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Wiz.DeclarationChoiceSelectionChanged();
        }

        public void PersonSelectionChoice_SelectedIndexChanged(bool turnOn)
        {
            // Same subscribe and unsubscribe rule as the declaration toggle. Removing a new
            // delegate works because delegates with the same target and method compare equal.
            if (turnOn)
                PersionSelectionChoice.SelectedIndexChanged += new System.EventHandler(this.PersonSelectionChoice_SelectedIndexChanged);
            else
                PersionSelectionChoice.SelectedIndexChanged -= new System.EventHandler(this.PersonSelectionChoice_SelectedIndexChanged);
        }
        private void PersonSelectionChoice_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Wiz.PersonSelectionChoiceSelectionChanged();
        }

        /// <summary>
        /// Mono's grid raises CellMouseDown for cells only, so the header clicks come through the
        /// grid's MouseDown, turned into the cell event the handler below takes.
        /// </summary>
        private void Grid_Person_MouseDown(object sender, MouseEventArgs e)
        {
            // HitTest maps the pixel position to a cell. A header click gives row -1, and the
            // wrapped MouseEventArgs keeps the button that was pressed.
            DataGridView.HitTestInfo hit = Grid_Person.HitTest(e.X, e.Y);
            // Clicks on the row headers or on empty grid area report column -1, and they are
            // dropped here.
            if (hit.ColumnIndex >= 0)
                Grid_Person_CellMouseDown(sender, new DataGridViewCellMouseEventArgs(hit.ColumnIndex, hit.RowIndex, e.X, e.Y, e));
        }

        private void Grid_Person_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {            
            // RowIndex -1 is the column header row. Clicks there are sort or search clicks, not
            // row selections. Mono's grid sorts on a right click too, so the ticks are stored
            // for every header click.
            if (e.RowIndex == -1)
            {
                // This store runs on mouse down, before Grid_Person_Sorted fires, so the ticks
                // saved here are the ones restored after the rows are reordered.
                Wiz.Person_SelectionStore();
                if (e.Button == MouseButtons.Right)
                    Wiz.Person_SelectionSearch(e);
            }
            else
            {
                // A click on a body cell goes to the wizard with the column, row and button of
                // that cell.
                Wiz.Person_Selection(e);
            }
        }

        public void Grid_Person_SelectionChanged(bool turnOn)
        {
            // Same pairing rule as the other toggles: every true call adds another subscription.
            if (turnOn)
                Grid_Person.SelectionChanged += new System.EventHandler(this.Grid_Person_SelectionChanged);
            else
                Grid_Person.SelectionChanged -= new System.EventHandler(this.Grid_Person_SelectionChanged);
        }
        private void Grid_Person_SelectionChanged(object sender, System.EventArgs e)
        {  
             // Runs only while the wizard has subscribed it through the toggle above.
             Wiz.Person_MultiSelect();
        }

        private void Grid_Person_Sorted(object sender, System.EventArgs e)
        {
            // Puts back the ticks saved in Grid_Person_CellMouseDown, matched against the new row
            // order.
            Wiz.Person_SelectionReStore();                     
        }

        private void Label_DragAndDrop_DragDrop(object sender, DragEventArgs e)
        {
            // The designer sets AllowDrop on this label. Without that flag, neither the drag-enter
            // nor the drop event is raised.
            Wiz.DragDrop(sender, e);
        }
        
        private void Label_DragAndDrop_DragEnter(object sender, DragEventArgs e)
        {
            Wiz.DragEnter(sender, e);
        }

        private void Label_LogoText_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                string list = "";
                // Inside this method the names Global, Interface, Object, CommonDialog and Config
                // refer to these local Assembly variables, not to the types or namespaces of the
                // same name.
                Assembly Audit = VersionInfo_Audit.GetInfo();
                Assembly Declaration = VersionInfo_Declaration.GetInfo();
                Assembly Global = VersionInfo_Global.GetInfo();
                Assembly DorroDex = VersionInfo_DorroDex.GetInfo();
                Assembly Interface = VersionInfo_Interface.GetInfo();
                Assembly Object = VersionInfo_Object.GetInfo();
                Assembly SMPWIN = VersionInfo_SMPWIN.GetInfo();
                Assembly Validate = VersionInfo_Validate.GetInfo();
                Assembly XMLToObject = VersionInfo_XMLToObject.GetInfo();
                Assembly CommandLineParser = Melviria.VersionInfo_CommandLineParser.GetInfo();
                Assembly CommonDialog = Melviria.VersionInfo_CommonDialog.GetInfo();
                Assembly Config = Melviria.VersionInfo_Config.GetInfo();
                Assembly DataAccessLayer = Melviria.VersionInfo_DataAccessLayer.GetInfo();
                Assembly DragAndDrop = Melviria.VersionInfo_DragAndDrop.GetInfo();
                Assembly InputBox = Melviria.VersionInfo_InputBox.GetInfo();
                Assembly PrintPreview = Melviria.VersionInfo_PrintPreview.GetInfo();

                list += "Audit:" + Audit.GetName().Version.Major + "." + Audit.GetName().Version.Minor + "." + Audit.GetName().Version.Build + "." + Audit.GetName().Version.Revision + "\r\n";
                list += "Declaration:" + Declaration.GetName().Version.Major + "." + Declaration.GetName().Version.Minor + "." + Declaration.GetName().Version.Build + "." + Declaration.GetName().Version.Revision + "\r\n";
                list += "Global:" + Global.GetName().Version.Major + "." + Global.GetName().Version.Minor + "." + Global.GetName().Version.Build + "." + Global.GetName().Version.Revision + "\r\n";
                list += "DorroDex:" + DorroDex.GetName().Version.Major + "." + DorroDex.GetName().Version.Minor + "." + DorroDex.GetName().Version.Build + "." + DorroDex.GetName().Version.Revision + "\r\n";
                list += "Interface:" + Interface.GetName().Version.Major + "." + Interface.GetName().Version.Minor + "." + Interface.GetName().Version.Build + "." + Interface.GetName().Version.Revision + "\r\n";
                list += "Object:" + Object.GetName().Version.Major + "." + Object.GetName().Version.Minor + "." + Object.GetName().Version.Build + "." + Object.GetName().Version.Revision + "\r\n";
                list += "SMPWIN:" + SMPWIN.GetName().Version.Major + "." + SMPWIN.GetName().Version.Minor + "." + SMPWIN.GetName().Version.Build + "." + SMPWIN.GetName().Version.Revision + "\r\n";
                list += "Validate:" + Validate.GetName().Version.Major + "." + Validate.GetName().Version.Minor + "." + Validate.GetName().Version.Build + "." + Validate.GetName().Version.Revision + "\r\n";
                list += "XMLToObject:" + XMLToObject.GetName().Version.Major + "." + XMLToObject.GetName().Version.Minor + "." + XMLToObject.GetName().Version.Build + "." + XMLToObject.GetName().Version.Revision + "\r\n";
                // A blank line separates the assemblies read without the Melviria prefix from the
                // ones read through Melviria.
                list += "\r\n";
                list += "CommandLineParser:" + CommandLineParser.GetName().Version.Major + "." + CommandLineParser.GetName().Version.Minor + "." + CommandLineParser.GetName().Version.Build + "." + CommandLineParser.GetName().Version.Revision + "\r\n";
                list += "CommonDialog:" + CommonDialog.GetName().Version.Major + "." + CommonDialog.GetName().Version.Minor + "." + CommonDialog.GetName().Version.Build + "." + CommonDialog.GetName().Version.Revision + "\r\n";
                list += "Config:" + Config.GetName().Version.Major + "." + Config.GetName().Version.Minor + "." + Config.GetName().Version.Build + "." + Config.GetName().Version.Revision + "\r\n";
                list += "DataAccessLayer:" + DataAccessLayer.GetName().Version.Major + "." + DataAccessLayer.GetName().Version.Minor + "." + DataAccessLayer.GetName().Version.Build + "." + DataAccessLayer.GetName().Version.Revision + "\r\n";
                list += "DragAndDrop:" + DragAndDrop.GetName().Version.Major + "." + DragAndDrop.GetName().Version.Minor + "." + DragAndDrop.GetName().Version.Build + "." + DragAndDrop.GetName().Version.Revision + "\r\n";
                list += "InputBox:" + InputBox.GetName().Version.Major + "." + InputBox.GetName().Version.Minor + "." + InputBox.GetName().Version.Build + "." + InputBox.GetName().Version.Revision + "\r\n";
                list += "PrintPreview:" + PrintPreview.GetName().Version.Major + "." + PrintPreview.GetName().Version.Minor + "." + PrintPreview.GetName().Version.Build + "." + PrintPreview.GetName().Version.Revision + "\r\n";

                // The working directory of the process is shown alongside the folder of this
                // assembly's CodeBase, and the two can differ when another program starts the
                // wizard.
                string app_path = "Parent Application Path: \r\n" + System.IO.Directory.GetCurrentDirectory() + "\r\n\r\n" +
                    "Evriro Schoonmaak Path: \r\n" + System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                string cmd_line = Environment.CommandLine;

                MessageBox.Show(list + "\r\n\r\n" + app_path + "\r\n\r\n" + cmd_line);
            }
            catch (Exception exc)
            {
                // If any assembly lookup fails, only the exception message is shown and no version
                // list appears.
                MessageBox.Show(exc.Message);
            }           
        }

        private void MenuItem_SelectAll_Click(object sender, System.EventArgs e)
        {
            Wiz.Person_Selection(true);
        }
        
        private void MenuItem_DeselectAll_Click(object sender, System.EventArgs e)
        {
            Wiz.Person_Selection(false);
        }

        private void MenuItem_SelectInv_Click(object sender, System.EventArgs e)
        {
            Wiz.Person_SelectionInv();
        }

        private void Panel_LogoTop_DoubleClick(object sender, System.EventArgs e)
        {
            try
            { 
                // A second double-click on the logo hides the panel again without asking for the
                // password.
                if (Panel_Support.Visible)
                {
                    Panel_Support.Visible = false;
                    return;
                }

                // Don't request PWD when it's debugging
                if (Debugger.IsAttached)
                {
                    // Fill docking and BringToFront put the support panel over whichever step
                    // panel is showing inside Panel_Main.
                    Panel_Support.Dock = DockStyle.Fill;
                    Panel_Support.Visible = true;
                    Panel_Support.BringToFront();
                }
                else
                {
                    InputBox ib = new InputBox();   
             
                    DialogResult dlgRes = DialogResult.None;
                    string sInput = "";
                    dlgRes = InputBox.Show("Evriro support opties", "Geef het wachtwoord om toegang te krijgen tot de opties", true, ref sInput);

                    // The panel opens only on OK with matching input. Any other answer closes the
                    // prompt silently, with no error message.
                    if (dlgRes == DialogResult.OK)
                        if (sInput == "SUPPORT_PASSWORD_PLACEHOLDER")
                        {
                            Panel_Support.Dock = DockStyle.Fill;
                            Panel_Support.Visible = true;
                            Panel_Support.BringToFront();
                        }   
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// Public so the wizard can show messages through its reference to this form.
        /// </summary>
        public void ShowMessageBox(string message)
        {
            MessageBox.Show(message); 
        }

        private void Schoonmaak_GenerateUnlockCode_Click(object sender, System.EventArgs e)
        {
            String periode = "";
            InputBox ib = new InputBox();

            InputBox.Show("Genereer de-blokkeer code", "Geef de periode op waar voor de code moet gelden", false, ref periode);

            // An empty answer, such as after closing the prompt without typing, does nothing at
            // all.
            if (periode != "")
            {
                // periode 1 tot maxperiode
                int periode_int;
                // The check accepts whole numbers from 1 to MaxMogelijkePeriode4Weken inclusive.
                // For example, "0", "abc" and a value above the maximum all show the range
                // message, while "3" goes on to code generation whenever the maximum is 3 or more.
                if (!int.TryParse(periode, out periode_int) || periode_int < 1 || periode_int > Variables.MaxMogelijkePeriode4Weken)
                    MessageBox.Show("Periode moet tussen de 1 en de " + Variables.MaxMogelijkePeriode4Weken + " vallen", "Genereer de-blokkeer code", MessageBoxButtons.OK);
                else
                {                    
                    // Methods.Unlock_Code produces the code shown for that period number.
                    string code = Methods.Unlock_Code(periode_int);
                    MessageBox.Show("De de-blokkeer code is: " + code, "Genereer de-blokkeer code", MessageBoxButtons.OK);
                }
            }
        }
                
        private void Schoonmaak_RemoveLastDeclaration_Click(object sender, System.EventArgs e)
        {
            Wiz.Schoonmaak_RemoveLastDeclaration();
        }

        private void Schoonmaak_SaveQueries_Click(object sender, System.EventArgs e)
        {
            
            // Checks for a null or empty query log before the save dialog opens, so an empty file
            // is never offered.
            if (Log.Queries == null || Log.Queries.Count == 0)
            {
                MessageBox.Show("Query Log is niet gevuld");
                return;
            }

            string path = "";
            DialogResult result = DialogResult.None;
            CommonDialog cd = new CommonDialog();
            string save_path = Config.AppSettings("Save_Path");

            do
            {
                path = cd.SaveDialog("txt", 1, save_path, "Evriro Queries " + DateTime.Now.ToString("dd-MM-yyyy HH.mm.ss") + ".txt");

                if (path == "")
                {
                    result = MessageBox.Show("Als u annuleerd dan worden de gegevens niet opgeslagen. \r\n\r\nWeet u zeker dat u wilt annuleren?", "Opslag annuleren", MessageBoxButtons.YesNo);
                }
                else
                {
                    FileInfo fi = new FileInfo(path);
                    using (StreamWriter wr = fi.CreateText())
                    {
                        wr.Write(Log.LogToString(Log.Queries, "\r\n"));
                    }

                    fi = null;
                }
            } while (path == "" && result != DialogResult.Yes);          
        }

        private void Schoonmaak_UpdateStatusStoG_Click(object sender, System.EventArgs e)
        {
            // The first argument is the status to change from and the second the status to change
            // to, in the order the label shows. This button passes S then G, and the two handlers
            // below pass S then N and G then N.
            Wiz.Schoonmaak_UpdateStatus("S", "G");
        }

        private void Schoonmaak_UpdateStatusStoN_Click(object sender, System.EventArgs e)
        {
            Wiz.Schoonmaak_UpdateStatus("S", "N");
        }

        private void Schoonmaak_UpdateStatusGtoN_Click(object sender, System.EventArgs e)
        {
            Wiz.Schoonmaak_UpdateStatus("G", "N");
        }
	}
}

/*
 * Connects UI events to the wizard. Drag-drop, import and report requests run one named step
 * directly, without changing StepName_Cur, and fall back to the "Exceptions" step when that step
 * fails with exceptions logged. The Person_* methods edit the Verwerken check column of the person
 * grid, and Store and ReStore snapshot and reapply the checked LoonNr values through Selection.
 * The Resume methods set the Log flags that Steps_Next and Steps_Prev check, and they append an
 * approval trail to Log.ProcessMessages.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Melviria.EvriroXML
{
    public partial class Wizard
    {

        public void DragDrop(object sender, DragEventArgs e)
        {
            // Clears whatever an earlier drop collected before recording the new one.
            DragAndDrop.Clear();
            DragAndDrop.DragDrop(sender, e);

            // This step handles the dropped files and then runs Declaration_Choice again. It has
            // empty links, so it is run directly and is never navigated to.
            Step StepExecute_Xmls = Steps["Handle_DroppedFiles"];
            // A failure with no logged exceptions is ignored, and the Exceptions step runs only
            // when both conditions hold.
            if (!Actions_Execute(StepExecute_Xmls) && Log.Exceptions.Count > 0)
            {
                Step toStep = Steps["Exceptions"];
                Actions_Execute(toStep);
            }
        }

        public void DragEnter(object sender, DragEventArgs e)
        {
            DragAndDrop.DragEnter(sender, e);
        }

        public void GenerateReport()
        {
            Step GenerateReport = Steps["Report_Preview"];
            if (!Actions_Execute(GenerateReport) && Log.Exceptions.Count > 0)
            {
                Step toStep = Steps["Exceptions"];
                Actions_Execute(toStep);
            }
        }

        public void Import(string fileName)
        {
            // Set before the step runs, because the import actions read the file name from the
            // shared P.
            P.Import_FileName = fileName;

            Step IMPORT_LOONGEGEVENS = Steps["Handle_ImportedFiles"];
            if (!Actions_Execute(IMPORT_LOONGEGEVENS) && Log.Exceptions.Count > 0)
            {
                Step toStep = Steps["Exceptions"];
                Actions_Execute(toStep);
            }
        }

        /// <summary>
        /// With several rows selected, every row is checked. With one row selected, its check box
        /// is toggled. Example: three selected rows all end up true; a single checked row becomes
        /// false. Rows with a null LoonNr are skipped.
        /// </summary>
        public void Person_MultiSelect()
        {
            for (int i = 0; i < EvriroSchoonmaak.Grid_Person.SelectedRows.Count; i++)
            {
                if (EvriroSchoonmaak.Grid_Person.SelectedRows[i].Cells["LoonNr"].Value != null)
                {
                    if (EvriroSchoonmaak.Grid_Person.SelectedRows.Count > 1 && i == EvriroSchoonmaak.Grid_Person.SelectedRows.Count - 1)
                    {
                        EvriroSchoonmaak.Grid_Person.SelectedRows[i].Cells["Verwerken"].Value = true;
                    }
                    else if (Convert.ToBoolean( EvriroSchoonmaak.Grid_Person.SelectedRows[i].Cells["Verwerken"].Value) && EvriroSchoonmaak.Grid_Person.SelectedRows.Count == 1)
                    {
                        EvriroSchoonmaak.Grid_Person.SelectedRows[i].Cells["Verwerken"].Value = false;
                    }
                    else
                    { EvriroSchoonmaak.Grid_Person.SelectedRows[i].Cells["Verwerken"].Value = true; }
                }
                // Runs on every pass so that the grid's current edit shows the changed value.
                EvriroSchoonmaak.Grid_Person.RefreshEdit();
            }
        }

        public void Person_Selection(DataGridViewCellMouseEventArgs e)
        {
            // Only a click in column 0 toggles the row's check box.
            if (e.ColumnIndex == 0)
            {
                if (Convert.ToBoolean(EvriroSchoonmaak.Grid_Person.Rows[e.RowIndex].Cells["Verwerken"].Value))
                {
                    EvriroSchoonmaak.Grid_Person.Rows[e.RowIndex].Cells["Verwerken"].Value = false;
                }
                else
                { EvriroSchoonmaak.Grid_Person.Rows[e.RowIndex].Cells["Verwerken"].Value = true; }
            }
        }

        public void Person_Selection(bool SelectAll)
        {
            foreach (DataGridViewRow row in EvriroSchoonmaak.Grid_Person.Rows)
            {
                // A null LoonNr marks a row that is not a person row, so that row is left alone.
                if (row.Cells["LoonNr"].Value != null)
                {
                    row.Cells["Verwerken"].Value = SelectAll ? true : false;
                }
            }
        }

        public void Person_SelectionInv()
        {
            // Unlike the other selection methods, this one flips every row without checking
            // LoonNr.
            foreach (DataGridViewRow row in EvriroSchoonmaak.Grid_Person.Rows)
            {
                if (Convert.ToBoolean( row.Cells["Verwerken"].Value))
                {
                    row.Cells["Verwerken"].Value = false;
                }
                else
                { row.Cells["Verwerken"].Value = true; }
            }
        }

        public void Person_SelectionSearch(DataGridViewCellMouseEventArgs e)
        {
            try
            {
                InputBox inputFilter = new InputBox();
                DialogResult result = DialogResult.None;

                string filtervalue = "";
                string columnname = EvriroSchoonmaak.Grid_Person.Columns[e.ColumnIndex].Name.ToString();

                // Uses the static InputBox.Show, which fills filtervalue through the ref
                // parameter.
                result = InputBox.Show("Zoek medewerker", "Geef uw zoek criteria voor kolom " + columnname + "", false, ref filtervalue);

                if (result == DialogResult.OK && filtervalue != "")
                {
                    // Searches the person binding source for the first row whose value in the
                    // clicked column equals the input, and moves the current position there.
                    P.BindingSourcePerson.Position = P.BindingSourcePerson.Find(columnname, filtervalue);
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as an unknown column in Find, is shown together with its
                // source and this method's name instead of being thrown.
                MessageBox.Show(ex.Message + ", " + ex.Source + ", Wizard:Person_SelectionSearch");
            }
        }

        public void Person_SelectionStore()
        {
            // Replaces any earlier snapshot instead of adding to it.
            Selection = new List<string>();

            foreach (DataGridViewRow row in EvriroSchoonmaak.Grid_Person.Rows)
            {
                if (Convert.ToBoolean(row.Cells["Verwerken"].Value))
                {
                    Selection.Add(row.Cells["LoonNr"].Value.ToString());
                }
            }
        }

        /// <summary>
        /// Person_SelectionStore must have run first, or Selection is null. This method only sets
        /// check boxes to true and never clears rows that were checked outside the stored set.
        /// </summary>
        public void Person_SelectionReStore()
        {
            foreach (DataGridViewRow row in EvriroSchoonmaak.Grid_Person.Rows)
            {
                if (row.Cells["LoonNr"].Value != null && Selection.Contains(row.Cells["LoonNr"].Value.ToString()))
                {
                    row.Cells["Verwerken"].Value = true;
                }
            }
        }

        public void ResumeBlock(bool value)
        {
            Log.ResumeIsBlocked = value;
        }

        /// <summary>
        /// In code-unlock mode, the approval must equal Methods.Unlock_Code for P.Period_New.
        /// Otherwise it must equal the literal "akkoord" exactly. Any other input returns silently
        /// and leaves the block in place.
        /// </summary>
        public void ResumeUnBlockWithApproval(string Approval)
        {

            if (Log.ResumeUnLockedByCode)
            {
                if (Approval != Methods.Unlock_Code(P.Period_New))
                {
                    return;
                }
            }
            else
            {
                if (Approval != "akkoord")
                {
                    return;
                }
            }

            // Clears all three resume flags at once, so the next approval starts in the default
            // literal-word mode.
            Log.ResumeIsBlocked = false;
            Log.ResumeBlockCanBeUnLocked = false;
            Log.ResumeUnLockedByCode = false;
            EvriroSchoonmaak.Text_Approval.Text = "";

            if (Log.ProcessMessages == null)
            { Log.ProcessMessages = new List<string>(); }
            // Each approval appends four entries: the joined log messages, the Windows user name,
            // the approval word, and a 50-dash separator line.
            Log.ProcessMessages.Add(Log.LogToString(Log.Messages, "\r\n"));
            Log.ProcessMessages.Add(Methods.WindowsUserName());
            Log.ProcessMessages.Add("akkoord");
            Log.ProcessMessages.Add(new string('-', 50));
        }
    }
}

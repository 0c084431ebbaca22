/*
 * The constructor lays out a fixed-size dialog with a prompt, a text box and OK and Cancel
 * buttons. The static Show builds one per call, sets the title, prompt, masking and starting text,
 * shows it modally and writes the result back through value. The form is disposed when Show
 * returns. VersionInfo_InputBox returns the assembly that holds this code.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Melviria
{
    /// <summary>
    /// A small dialog that asks for one line of text, masked when it is a password.
    /// </summary>
    public class InputBox : Form
    {
        private readonly Label Label_Prompt = new Label();
        private readonly TextBox Text_Value = new TextBox();

        public InputBox()
        {
            // Each button's DialogResult closes the modal dialog with that result; as AcceptButton
            // and CancelButton, Enter and Esc do the same.
            Button button_OK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(196, 72), Size = new Size(80, 25) };
            Button button_Cancel = new Button { Text = "Annuleren", DialogResult = DialogResult.Cancel, Location = new Point(282, 72), Size = new Size(80, 25) };
            Label_Prompt.Location = new Point(12, 9);
            Label_Prompt.Size = new Size(350, 30);
            Text_Value.Location = new Point(12, 42);
            Text_Value.Size = new Size(350, 20);

            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(374, 106);
            AcceptButton = button_OK;
            CancelButton = button_Cancel;
            Controls.AddRange(new Control[] { Label_Prompt, Text_Value, button_OK, button_Cancel });
        }

        /// <summary>
        /// Shows the dialog; on OK value holds the text that was typed, otherwise "".
        /// </summary>
        public static DialogResult Show(string title, string prompt, bool password, ref string value)
        {
            using (InputBox inputBox = new InputBox())
            {
                inputBox.Text = title;
                inputBox.Label_Prompt.Text = prompt;
                inputBox.Text_Value.UseSystemPasswordChar = password;
                // The incoming value is shown as the starting text.
                inputBox.Text_Value.Text = value;
                DialogResult result = inputBox.ShowDialog();
                // The text is read before the using block disposes the form.
                value = result == DialogResult.OK ? inputBox.Text_Value.Text : "";
                return result;
            }
        }
    }

    public static class VersionInfo_InputBox
    {
        public static Assembly GetInfo()
        {
            return Assembly.GetExecutingAssembly();
        }
    }
}

/*
 * Wraps the Windows Forms save and open file dialogs in overloads that take a comma-separated list
 * of extensions and return the path or paths the user chose. Each overload creates its own dialog
 * and turns the extension list into a filter string. It then sets the filter index and any start
 * folder or file name, shows the dialog modally, and reads the result only when the user confirms
 * with OK. No state is kept between calls. A small static class exposes the assembly this code is
 * compiled into.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Melviria
{
    /// <summary>
    /// Overloads that return a single string give back an empty string on cancel. Overloads that
    /// return an array give back null on cancel.
    /// </summary>
    public class CommonDialog
    {
        public string SaveDialog(string filterExtensions, int filterIndex)
        {
            // Stays empty unless ShowDialog returns OK, so callers test for "" to detect a
            // cancelled or closed dialog.
            string outputFilePath = "";
            string filterString = "";

            //*************************************
            //save dialog
            SaveFileDialog saveDialog1 = new SaveFileDialog();

            // Split always yields at least one entry, so an empty argument produces one empty
            // extension and the filter " files (*.)|*.". A null argument throws here, before any
            // dialog is shown.
            string[] extensions = filterExtensions.Split(',');
            foreach (string extension in extensions)
            {
                // Each extension adds a description and a pattern, the pair format Filter expects.
                // For example, "txt, csv" builds "txt files (*.txt)|*.txt|csv files
                // (*.csv)|*.csv|", and Trim lets spaces after commas be used.
                filterString = filterString + extension.Trim() + " files (*." + extension.Trim() + ")|*." + extension.Trim() + "|";
            }

            // Because the loop always runs at least once, the string always ends in one separator
            // here. Removing it keeps the pieces in pairs, and Filter throws ArgumentException on
            // an unpaired piece.
            if (filterString.EndsWith("|"))
            {
                filterString = filterString.TrimEnd('|');
            }

            saveDialog1.Filter = filterString;
            // FilterIndex is one-based, so 1 preselects the first extension in the list. With
            // "txt, csv", passing 2 starts on the csv filter.
            saveDialog1.FilterIndex = filterIndex;
            // Puts the process's current directory back after the dialog closes, so browsing does
            // not change relative paths used elsewhere.
            saveDialog1.RestoreDirectory = true;
            // If the typed name has no extension, the one from the selected filter is appended.
            // With the csv filter and "report" typed, the result is report.csv.
            saveDialog1.AddExtension = true;

            //*************************************
            //show dialog
            if (saveDialog1.ShowDialog() == DialogResult.OK)
            {
                // FileName holds the full path chosen by the user, not just the name typed.
                outputFilePath = saveDialog1.FileName;
            }

            return outputFilePath;
        }

        /// <summary>
        /// Same steps as the two-argument save overload, but the dialog opens in initialDirectory.
        /// </summary>
        public string SaveDialog(string filterExtensions, int filterIndex, string initialDirectory)
        {
            string outputFilePath = "";
            string filterString = "";

            //*************************************
            //save dialog
            SaveFileDialog saveDialog1 = new SaveFileDialog();

            string[] extensions = filterExtensions.Split(',');
            foreach (string extension in extensions)
            {
                filterString = filterString + extension.Trim() + " files (*." + extension.Trim() + ")|*." + extension.Trim() + "|";
            }

            if (filterString.EndsWith("|"))
            {
                filterString = filterString.TrimEnd('|');
            }

            saveDialog1.Filter = filterString;
            saveDialog1.FilterIndex = filterIndex;
            saveDialog1.InitialDirectory = initialDirectory;
            saveDialog1.RestoreDirectory = true;
            saveDialog1.AddExtension = true;

            //*************************************
            //show dialog
            if (saveDialog1.ShowDialog() == DialogResult.OK)
            {
                outputFilePath = saveDialog1.FileName;
            }

            return outputFilePath;
        }

        /// <summary>
        /// Also prefills the name box with initialFileName. AddExtension is not set here, so the
        /// dialog's default applies, which is true in Windows Forms.
        /// </summary>
        public string SaveDialog(string filterExtensions, int filterIndex, string initialDirectory, string initialFileName)
        {
            string outputFilePath = "";
            string filterString = "";

            //*************************************
            //save dialog
            SaveFileDialog saveDialog1 = new SaveFileDialog();

            string[] extensions = filterExtensions.Split(',');
            foreach (string extension in extensions)
            {
                filterString = filterString + extension.Trim() + " files (*." + extension.Trim() + ")|*." + extension.Trim() + "|";
            }

            if (filterString.EndsWith("|"))
            {
                filterString = filterString.TrimEnd('|');
            }

            saveDialog1.Filter = filterString;
            saveDialog1.FilterIndex = filterIndex;
            saveDialog1.InitialDirectory = initialDirectory;
            saveDialog1.RestoreDirectory = true;
            // This value is only a suggestion. After OK, FileName holds whatever the user finally
            // confirmed, which is what is read back below.
            saveDialog1.FileName = initialFileName;

            //*************************************
            //show dialog
            if (saveDialog1.ShowDialog() == DialogResult.OK)
            {
                outputFilePath = saveDialog1.FileName;
            }

            return outputFilePath;
        }

        /// <summary>
        /// Opens a single existing file. Because Multiselect is false, FileName is the one chosen
        /// path.
        /// </summary>
        public string OpenDialog(string filterExtensions, int filterIndex)
        {
            string outputFilePath = "";
            string filterString = "";

            //*************************************
            //open dialog
            OpenFileDialog openDialog1 = new OpenFileDialog();

            string[] extensions = filterExtensions.Split(',');
            foreach (string extension in extensions)
            {
                filterString = filterString + extension.Trim() + " files (*." + extension.Trim() + ")|*." + extension.Trim() + "|";
            }

            if (filterString.EndsWith("|"))
            {
                filterString = filterString.TrimEnd('|');
            }

            openDialog1.Filter = filterString;
            openDialog1.FilterIndex = filterIndex;
            openDialog1.RestoreDirectory = true;
            openDialog1.Multiselect = false;

            //*************************************
            //show dialog
            if (openDialog1.ShowDialog() == DialogResult.OK)
            {
                outputFilePath = openDialog1.FileName;
            }

            return outputFilePath;
        }

        /// <summary>
        /// Same as the two-argument open overload, but browsing starts in initialDirectory.
        /// </summary>
        public string OpenDialog(string filterExtensions, int filterIndex, string initialDirectory)
        {
            string outputFilePath = "";
            string filterString = "";

            //*************************************
            //open dialog
            OpenFileDialog openDialog1 = new OpenFileDialog();

            string[] extensions = filterExtensions.Split(',');
            foreach (string extension in extensions)
            {
                filterString = filterString + extension.Trim() + " files (*." + extension.Trim() + ")|*." + extension.Trim() + "|";
            }

            if (filterString.EndsWith("|"))
            {
                filterString = filterString.TrimEnd('|');
            }

            openDialog1.Filter = filterString;
            openDialog1.FilterIndex = filterIndex;
            openDialog1.InitialDirectory = initialDirectory;
            openDialog1.RestoreDirectory = true;
            openDialog1.Multiselect = false;

            //*************************************
            //show dialog
            if (openDialog1.ShowDialog() == DialogResult.OK)
            {
                outputFilePath = openDialog1.FileName;
            }

            return outputFilePath;
        }

        /// <summary>
        /// Returns every selected path when multiSelect is true. When it is false, the array holds
        /// one path. Callers must handle null, which is returned on cancel.
        /// </summary>
        public string[] OpenDialog(string filterExtensions, int filterIndex, bool multiSelect)
        {
            string[] outputFilePaths = null;
            string filterString = "";

            //*************************************
            //open dialog
            OpenFileDialog openDialog1 = new OpenFileDialog();

            string[] extensions = filterExtensions.Split(',');
            foreach (string extension in extensions)
            {
                filterString = filterString + extension.Trim() + " files (*." + extension.Trim() + ")|*." + extension.Trim() + "|";
            }

            if (filterString.EndsWith("|"))
            {
                filterString = filterString.TrimEnd('|');
            }

            openDialog1.Filter = filterString;
            openDialog1.FilterIndex = filterIndex;
            openDialog1.RestoreDirectory = true;
            openDialog1.Multiselect = multiSelect;

            //*************************************
            //show dialog
            if (openDialog1.ShowDialog() == DialogResult.OK)
            {
                // FileNames holds full paths. With multiple selection the order is the one the
                // dialog reports.
                outputFilePaths = openDialog1.FileNames;
            }

            return outputFilePaths;
        }

        /// <summary>
        /// Combines multiple selection with a starting folder. Otherwise it works like the
        /// three-argument array overload.
        /// </summary>
        public string[] OpenDialog(string filterExtensions, int filterIndex, bool multiSelect, string initialDirectory)
        {
            string[] outputFilePaths = null;
            string filterString = "";

            //*************************************
            //open dialog
            OpenFileDialog openDialog1 = new OpenFileDialog();

            string[] extensions = filterExtensions.Split(',');
            foreach (string extension in extensions)
            {
                filterString = filterString + extension.Trim() + " files (*." + extension.Trim() + ")|*." + extension.Trim() + "|";
            }

            if (filterString.EndsWith("|"))
            {
                filterString = filterString.TrimEnd('|');
            }

            openDialog1.Filter = filterString;
            openDialog1.FilterIndex = filterIndex;
            openDialog1.InitialDirectory = initialDirectory;
            openDialog1.RestoreDirectory = true;
            openDialog1.Multiselect = multiSelect;

            //*************************************
            //show dialog
            if (openDialog1.ShowDialog() == DialogResult.OK)
            {
                outputFilePaths = openDialog1.FileNames;
            }

            return outputFilePaths;
        }
    }

    /// <summary>
    /// Lets callers reach the assembly metadata for the module that contains CommonDialog.
    /// </summary>
    public static class VersionInfo_CommonDialog
    {
        public static Assembly GetInfo()
        {
            // GetExecutingAssembly returns the assembly holding this code, not the assembly of the
            // caller that invokes GetInfo.
            return Assembly.GetExecutingAssembly();
        }
    }
}

/*
 * Collects files dropped onto Windows Forms controls into a list of DroppedFile records. DragEnter
 * and DragDrop have the signatures of drag event handlers. DragEnter picks the cursor effect from
 * the drop's data format and the configured DropType. DragDrop reads the data, checking formats in
 * the same order: file paths, then a virtual file descriptor with its contents, then a bitmap.
 * File paths and virtual files become entries appended to this list, while a bitmap is painted on
 * the sender instead of being stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using System.Text;

namespace Melviria
{
    public class DragAndDrop : List<DroppedFile>
    {
        /// <summary>
        /// DragEnter compares these values as numbers rather than testing them as flags; BitMap's 3
        /// equals FileDrop and FileGroupDescriptor combined, and xml shares the value 2.
        /// </summary>
        [Flags]
        public enum DropTypes
        {
            FileDrop=1,
            FileGroupDescriptor=2,
            BitMap=3,
            xml=FileGroupDescriptor
        }

        /// <summary>
        /// Upper bound of the formats that DragEnter accepts.
        /// </summary>
        private DropTypes DropType { get; set; }
        /// <summary>
        /// Effect reported to the drag source whenever the format is accepted.
        /// </summary>
        private DragDropEffects DragDropEffects { get; set; }

        public DragAndDrop(DropTypes dropType, DragDropEffects dragDropEffects)
        {
            this.DropType = dropType;
            this.DragDropEffects = dragDropEffects;
        }

        /// <summary>
        /// Formats are checked in a fixed order, so a drop that offers file paths is judged only as
        /// FileDrop, even if it also offers a bitmap.
        /// </summary>
        public void DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Enum CompareTo compares the underlying values, so the configured effect is
                // allowed only when DropType is numerically at least the format's value. For
                // example, DropType 2 allows FileDrop (1) and FileGroupDescriptor (2) but not BitMap (3).
                e.Effect = ((this.DropType.CompareTo(DropTypes.FileDrop) >= 0) ? DragDropEffects : DragDropEffects.None);
            }
            else if (e.Data.GetDataPresent("FileGroupDescriptor"))  //you get this from outlook sometimes
            {
                e.Effect = ((this.DropType.CompareTo(DropTypes.FileGroupDescriptor) >= 0) ? DragDropEffects : DragDropEffects.None);
            }
            else if (e.Data.GetDataPresent(typeof(Bitmap)))
            {
                e.Effect = ((this.DropType.CompareTo(DropTypes.BitMap) >= 0) ? DragDropEffects : DragDropEffects.None);
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Dispatches on the first format present, in the same order as DragEnter; DropType is not
        /// consulted here.
        /// </summary>
        public void DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
                {
                    this.DragDrop_FileDrop(sender, e);
                }
                else if (e.Data.GetDataPresent("FileGroupDescriptor"))  //you get this from outlook sometimes
                {
                    this.DragDrop_FileGroupDescriptor(sender, e);
                }
                else if (e.Data.GetDataPresent(typeof(Bitmap)))
                {
                    this.DragDrop_Bitmap(sender, e);
                }
            }
            catch (Exception Ex)
            {
                // A failure is only traced, so entries added before it, such as earlier files of a
                // multi-file drop, remain in the list.
                Trace.WriteLine("Error in DragDrop function: " + Ex.Message);
            }
        }

        private void DragDrop_FileDrop(object sender, DragEventArgs e)
        {
            string[] filePaths = (string[])(e.Data.GetData(DataFormats.FileDrop));
            foreach (string str in filePaths)
            {
                FileInfo Finfo = new FileInfo(str);
                // Each file is read whole as text, so binary files arrive as decoded characters;
                // disposing the reader also closes the file stream.
                using (StreamReader sr = new StreamReader(Finfo.OpenRead()))
                {
                    // The directory gets a trailing backslash so that Path plus Name rebuilds the
                    // full path, e.g. C:\Docs\ and a.txt.
                    this.Add(new DroppedFile(Finfo.DirectoryName + @"\", Finfo.Name, sr.ReadToEnd()));
                }
            }
        }

        private void DragDrop_FileGroupDescriptor(object sender, DragEventArgs e)
        {
            string FileGroupDescriptorContent="";
            // The reader is used only for its underlying stream; the raw descriptor bytes are
            // copied out before decoding.
            using(StreamReader sr = new StreamReader((Stream)e.Data.GetData("FileGroupDescriptor")))
            {
                MemoryStream ms = new MemoryStream();
                sr.BaseStream.CopyTo(ms);
                byte[] descriptor = ms.ToArray();
                // The name field of the first file descriptor starts at byte 76 and holds up to
                // 260 characters; it is read as text up to the first null, and null and 0x01
                // characters are removed so that only the name text remains.
                FileGroupDescriptorContent = Encoding.Default.GetString(descriptor, 76, Math.Min(260, descriptor.Length - 76));
                FileGroupDescriptorContent = FileGroupDescriptorContent.Split('\0')[0];
                FileGroupDescriptorContent = FileGroupDescriptorContent.Replace("\0", "");
                FileGroupDescriptorContent = FileGroupDescriptorContent.Replace("\x01", "");
            }

            // FileContents holds the data of the first virtual file, read as text; Path stays
            // empty because the item has no folder on disk.
            using(StreamReader sr = new StreamReader((Stream)e.Data.GetData("FileContents", true)))
            {
                this.Add(new DroppedFile("",FileGroupDescriptorContent, sr.ReadToEnd()));
            }
        }

        private void DragDrop_Bitmap(object sender, DragEventArgs e)
        {
            // The sender's exact type name is matched, so a control derived from one of these
            // types falls through with no Graphics, and nothing is drawn.
            Type TypeSender = sender.GetType();
            Graphics g = null;
            switch(TypeSender.Name)
            {
                case "Form" :
                { 
                    Form Control = (Form)sender;
                    g = Control.CreateGraphics();
                    break;
                }
                case "Panel" :
                { 
                    Panel Control = (Panel)sender;
                    g = Control.CreateGraphics();
                    break;
                }
                case "TabPage" :
                { 
                    TabPage Control = (TabPage)sender;
                    g = Control.CreateGraphics();
                    break;
                }
                case "ListView" :
                { 
                    ListView Control = (ListView)sender;
                    g = Control.CreateGraphics();
                    break;
                }
                case "MenuStrip" :
                { 
                    MenuStrip Control = (MenuStrip)sender;
                    g = Control.CreateGraphics();
                    break;
                }
                case "StatusStrip" :
                { 
                    StatusStrip Control = (StatusStrip)sender;
                    g = Control.CreateGraphics();
                    break;
                }
                case "PrintPreviewControl" :
                { 
                    PrintPreviewControl Control = (PrintPreviewControl)sender;
                    g = Control.CreateGraphics();
                    break;
                }
            }
            if (g!=null)
            {
                // The image is painted once at the top-left corner and is not added to the list,
                // so a later repaint of the control can cover it.
                g.DrawImage((Image)e.Data.GetData(DataFormats.Bitmap),new Point(0,0));
            }
        }
        
    }
}

using System;
using System.Windows.Forms;

namespace Melviria.EvriroXML
{
    static class Program
    {
        /// <summary>
        /// The parent program starts the wizard with its command line, which the wizard's Init
        /// step reads itself.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new EvriroSchoonmaak());
        }
    }
}

/*
 * Renders a landscape report from a DataSet in a print preview, using a PrintDocument whose events
 * drive the pages. Show keeps the data, wires the BeginPrint and PrintPage handlers and opens the
 * preview. BeginPrint resets the row cursor, the page counter and the running totals, and shows
 * the print dialog only when output goes to a printer. Each PrintPage call draws a header, then up
 * to RowsOnPage detail rows starting at the cursor, and a totals line after the last row. Because
 * the cursor and totals are shared properties, pages must be rendered in order after BeginPrint.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing;
using System.Data;

namespace Melviria
{
    public class PrintPreview
    {
        /// <summary>
        /// Created on each Show call and shown from BeginPrint, so it must exist before any print
        /// to a printer starts.
        /// </summary>
        private PrintDialog PrintDialog { get; set; }
        private PrintPreviewDialog PrintPreviewDialog { get; set; }
        private DataSet ReportData { get; set; }

        /// <summary>
        /// The preview dialog is created once and reused by every Show call; only its Document
        /// changes.
        /// </summary>
        public PrintPreview()
        {
            PrintPreviewDialog = new PrintPreviewDialog();
        }


        //**************************************************************************

        #region Algemeen

        public void Show(string reportName, DataSet reportData)
        {
            // Stored before ShowDialog, because the preview renders pages during ShowDialog and
            // the page handlers read the tables from here.
            ReportData = reportData;

            // Only "EvriroSchoonmaak" has a layout; any other name, null included, falls to
            // default and just shows a message.
            switch (reportName)
            {
                case "EvriroSchoonmaak":
                    // A new document on each call keeps handlers from an earlier Show from being
                    // attached twice to the same document.
                    EvriroDoc = new PrintDocument();
                    EvriroDoc.DefaultPageSettings.Landscape = true;
                    EvriroDoc.PrintPage += new PrintPageEventHandler(EvriroDoc_PrintPage);
                    EvriroDoc.BeginPrint += new PrintEventHandler(EvriroDoc_BeginPrint);

                    PrintDialog = new PrintDialog();
                    PrintDialog.AllowCurrentPage = true;
                    PrintDialog.AllowSelection = true;
                    PrintDialog.AllowSomePages = true;
                    PrintDialog.AllowPrintToFile = false;
                    // Linking the dialog to EvriroDoc makes the printer and page choices made in
                    // it apply to that document's settings.
                    PrintDialog.Document = EvriroDoc;

                    PrintPreviewDialog.Document = EvriroDoc;
                    // Modal; rendering the preview raises BeginPrint with
                    // PrintAction.PrintToPreview, so no print dialog appears until the user prints
                    // from the preview.
                    PrintPreviewDialog.ShowDialog();
                    break;

                default:
                    MessageBox.Show("Report not implemented");
                    break;
            }
        }


        #endregion


        //**************************************************************************


        #region EvriroSchoonmaak

        private PrintDocument EvriroDoc { get; set; }
        /// <summary>
        /// Captured once per print job in BeginPrint, so every page shows the same timestamp.
        /// </summary>
        private string PrintDate { get; set; }
        private int Page { get; set; }
        private int Pages { get; set; }
        /// <summary>
        /// Index of the next detail row to draw; DrawGridBody advances it and PrintPage compares it
        /// with the row count to decide on more pages.
        /// </summary>
        private int Row { get; set; }
        private int RowsOnPage { get; set; }
        /// <summary>
        /// Running sums of the three amount columns after division by 100, added as rows are drawn
        /// and printed by DrawTotal.
        /// </summary>
        private double Totaal_Bedrag { get; set; }
        private double Totaal_BedragVorig { get; set; }
        private double Totaal_Verschil { get; set; }

        /// <summary>
        /// Runs at the start of every job, preview or printer, so printing after previewing starts
        /// again at the first row with zero totals and page 1.
        /// </summary>
        private void EvriroDoc_BeginPrint(object sender, PrintEventArgs e)
        {
            Row = 0;
            Page = 1;
            RowsOnPage = 40;
            PrintDate = DateTime.Now.ToString();
            Totaal_Bedrag = 0;
            Totaal_BedragVorig = 0;
            Totaal_Verschil = 0;

            if (e.PrintAction.Equals(PrintAction.PrintToPrinter))
            {
                // Setting Cancel stops the job when the dialog is closed with anything other than
                // OK.
                e.Cancel = PrintDialog.ShowDialog() != DialogResult.OK;
            }
        }

        /// <summary>
        /// Called once per page; the print controller keeps calling it only while HasMorePages is
        /// set true.
        /// </summary>
        private void EvriroDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Both tables must exist under these names: the first row of the message table feeds
            // the header, and the detail table feeds the grid.
            DataTable bericht = ReportData.Tables["EvriroXML_Bericht"];
            DataTable berichtDetail = ReportData.Tables["EvriroXML_BerichtDetail"];

            //calc number of pages
            Pages = berichtDetail.Rows.Count / RowsOnPage;
            // Rounds the page count up: 85 rows give 85/40 = 2, and 2.125 > 2 adds one for 3
            // pages; 80 rows give exactly 2 with nothing added; 0 rows give 0.
            Pages += ((double)berichtDetail.Rows.Count / (double)RowsOnPage) > Pages ? 1 : 0;

            //start at left upper corner next to the page outline
            int y_value = 25;

            //draw header
            EvriroDoc_PrintPage_DrawHeader(e.Graphics, ref y_value, bericht, berichtDetail);

            //draw grid
            EvriroDoc_PrintPage_DrawGridBody(e.Graphics, ref y_value, berichtDetail);
            
            // Incremented after the header has drawn the current number, so the next page shows
            // the next one.
            Page++;

            //check more pages
            if (Row < berichtDetail.Rows.Count)
            {
                // HasMorePages starts false on each page, so it is set only while rows remain.
                e.HasMorePages = true;
            }
            else
            {
                // The totals are drawn under the last row only on the final page, and the cursor
                // goes back to the start.
                EvriroDoc_PrintPage_DrawTotal(e.Graphics, ref y_value);
                Row = 0;
            }

        }

        /// <summary>
        /// Draws the title and info lines, then the column captions and a rule, advancing y_value
        /// by reference so the grid starts below the rule. It also sets the Caption of each detail
        /// column in the table.
        /// </summary>
        private void EvriroDoc_PrintPage_DrawHeader(Graphics g, ref int y_value, DataTable bericht, DataTable berichtDetail)
        {
            Font regularFont = new Font("Arial", 8, FontStyle.Regular);
            Font boldFont = new Font(regularFont, FontStyle.Bold);
            Font titleFont = new Font("Arial", 12, FontStyle.Bold);

            DataColumn col = null;

            // Values come from searching for opening and closing tag text in the raw "Bericht"
            // string; if a closing tag is missing, the Substring with length -1 throws
            // ArgumentOutOfRangeException.
            string Zendingsreferentie = bericht.Rows[0]["Bericht"].ToString().Substring(bericht.Rows[0]["Bericht"].ToString().IndexOf("<Zendingsreferentie>") + "<Zendingsreferentie>".Length);
            Zendingsreferentie = Zendingsreferentie.Substring(0, Zendingsreferentie.IndexOf("</Zendingsreferentie>"));
            // The reference text itself is not shown; it becomes the title suffix " aanvullend"
            // when it contains "Aanv.", and is empty otherwise.
            Zendingsreferentie = Zendingsreferentie.IndexOf("Aanv.") > -1 ? " aanvullend" : "";

            string ApplicatieVersie = bericht.Rows[0]["Bericht"].ToString().Substring(bericht.Rows[0]["Bericht"].ToString().IndexOf("<Applicatieversie>") + "<Applicatieversie>".Length);
            ApplicatieVersie = ApplicatieVersie.Substring(0, ApplicatieVersie.IndexOf("</Applicatieversie>"));

            // Takes the text from "<Inzender>" up to, but not including, "</Inzender>", so Naam
            // and Aansluitingsnummer are looked up only within that block.
            string inzender = bericht.Rows[0]["Bericht"].ToString().Substring(bericht.Rows[0]["Bericht"].ToString().IndexOf("<Inzender>"), bericht.Rows[0]["Bericht"].ToString().IndexOf("</Inzender>") - bericht.Rows[0]["Bericht"].ToString().IndexOf("<Inzender>"));

            string naam = inzender.Substring(inzender.IndexOf("<Naam>") + "<Naam>".Length);
            naam = naam.Substring(0, naam.IndexOf("</Naam>"));

            string aansluiting = inzender.Substring(inzender.IndexOf("<Aansluitingsnummer>") + "<Aansluitingsnummer>".Length);
            aansluiting = aansluiting.Substring(0, aansluiting.IndexOf("</Aansluitingsnummer>"));

            int x_value = 150;

            // The title sits at x 400; the info lines sit at x 150, 13 units apart, with 25 units
            // after the title and after the block.
            g.DrawString("Evriro Schoonmaak: " + bericht.Rows[0]["Jaar"].ToString() + " - " + bericht.Rows[0]["Periode"].ToString() + Zendingsreferentie, titleFont, Brushes.Black, 400, y_value);
            y_value += 25;
            g.DrawString("Pagina:" + Page + "/" + Pages, regularFont, Brushes.Black, 150, y_value);
            y_value += 13;
            g.DrawString("Bedrijf:" + naam, regularFont, Brushes.Black, 150, y_value);
            y_value += 13;
            g.DrawString("Aansluitnummer:" + aansluiting, regularFont, Brushes.Black, 150, y_value);
            y_value += 13;
            g.DrawString("Print datum + versie:" + PrintDate + " - " + ApplicatieVersie, regularFont, Brushes.Black, 150, y_value);
            y_value += 25;

            //Columns
            col = berichtDetail.Columns["Jaar"];
            // Columns start at x 150, 200, 300, 375, 475, 575, 675, 825, 925 and 1025, and
            // DrawGridBody uses the same steps so the values line up under the captions.
            col.Caption = "Jaar";
            g.DrawString(col.Caption, boldFont, Brushes.Black, x_value, y_value);
            x_value += 50;

            col = berichtDetail.Columns["LoonNrExtern"];
            col.Caption = "LoonNr";
            g.DrawString(col.Caption, boldFont, Brushes.Black, x_value, y_value);
            x_value += 100;

            col = berichtDetail.Columns["P_BSN"];
            col.Caption = "BSN";
            g.DrawString(col.Caption, boldFont, Brushes.Black, x_value, y_value);
            x_value += 75;

            col = berichtDetail.Columns["AV_DatumInDienst"];
            col.Caption = "DatumInDienst";
            g.DrawString(col.Caption, boldFont, Brushes.Black, x_value, y_value);
            x_value += 100;

            col = berichtDetail.Columns["KAV_DatumIngang"];
            col.Caption = "DatumIngang";
            g.DrawString(col.Caption, boldFont, Brushes.Black, x_value, y_value);
            x_value += 100;

            col = berichtDetail.Columns["LP_PeriodeAfwLTV"];
            col.Caption = "Periode";
            g.DrawString(col.Caption, boldFont, Brushes.Black, x_value, y_value);
            x_value += 100;

            col = berichtDetail.Columns["Pr_CodeDeelfonds"];
            col.Caption = "Premie";
            g.DrawString(col.Caption, boldFont, Brushes.Black, x_value, y_value);
            x_value += 150;

            col = berichtDetail.Columns["Pr_Deelfondsbedrag"];
            // Right-aligns the caption in 11 characters by padding on the left and keeping the
            // last 11: "Bedrag" becomes 5 spaces plus "Bedrag".
            col.Caption = new string(' ', 11) + "Bedrag";
            col.Caption = col.Caption.Substring(col.Caption.Length - 11);
            g.DrawString(col.Caption, boldFont, Brushes.Black, x_value, y_value);
            x_value += 100;

            col = berichtDetail.Columns["Pr_DeelfondsBedragVorige"];
            col.Caption = new string(' ', 11) + "BedragVorig";
            col.Caption = col.Caption.Substring(col.Caption.Length - 11);
            g.DrawString(col.Caption, boldFont, Brushes.Black, x_value, y_value);
            x_value += 100;

            col = berichtDetail.Columns["Pr_Verschil"];
            col.Caption = new string(' ', 11) + "Verschil";
            col.Caption = col.Caption.Substring(col.Caption.Length - 11);
            g.DrawString(col.Caption, boldFont, Brushes.Black, x_value, y_value);
            x_value += 100;

            y_value += 15;
            // The rule runs from x 150 to the final x_value, 1125.
            g.DrawLine(Pens.Black, new Point(150, y_value), new Point(x_value, y_value));
        }

        /// <summary>
        /// Draws at most RowsOnPage rows starting at Row, advancing Row for each one so the next
        /// page continues where this one stopped.
        /// </summary>
        private void EvriroDoc_PrintPage_DrawGridBody(Graphics g, ref int y_value, DataTable berichtDetail)
        {
            Font regularFont = new Font("Arial", 8, FontStyle.Regular);
            DataColumn col = null;

            for (int i = 0; i < RowsOnPage; i++)
            {
                // Stops early once every row is drawn; with an empty table it draws nothing.
                if (Row > (berichtDetail.Rows.Count - 1)) 
                {
                    return;
                }

                DataRow record = berichtDetail.Rows[Row];
                int x_value = 150;

                col = berichtDetail.Columns["Jaar"];
                col.Caption = "Jaar";
                // Each value is drawn 10 units below y_value, and each row moves y_value down 15.
                g.DrawString(record[col.ColumnName].ToString(), regularFont, Brushes.Black, x_value, y_value + 10);
                x_value += 50;

                col = berichtDetail.Columns["LoonNrExtern"];
                col.Caption = "LoonNr";
                g.DrawString(record[col.ColumnName].ToString(), regularFont, Brushes.Black, x_value, y_value + 10);
                x_value += 100;

                col = berichtDetail.Columns["P_BSN"];
                col.Caption = "BSN";
                g.DrawString(record[col.ColumnName].ToString(), regularFont, Brushes.Black, x_value, y_value + 10);
                x_value += 75;

                col = berichtDetail.Columns["AV_DatumInDienst"];
                col.Caption = "DatumInDienst";
                string DatumInDienst = record[col.ColumnName].ToString();
                // Values without "n.v.t" get dashes after the 2nd and 4th characters, "12345678"
                // becoming "12-34-5678"; shorter values make Substring throw.
                if (DatumInDienst.IndexOf("n.v.t") == -1)
                {
                    DatumInDienst = DatumInDienst.Substring(0, 2) + "-" + DatumInDienst.Substring(2, 2) + "-" + DatumInDienst.Substring(4, 4);
                }
                g.DrawString(DatumInDienst, regularFont, Brushes.Black, x_value, y_value + 10);
                x_value += 100;

                col = berichtDetail.Columns["KAV_DatumIngang"];
                col.Caption = "DatumIngang";
                string DatumIngang = record[col.ColumnName].ToString();
                if (DatumIngang.IndexOf("n.v.t") == -1)
                {
                    DatumIngang = DatumIngang.Substring(0, 2) + "-" + DatumIngang.Substring(2, 2) + "-" + DatumIngang.Substring(4, 4);
                }
                g.DrawString(DatumIngang, regularFont, Brushes.Black, x_value, y_value + 10);
                x_value += 100;

                col = berichtDetail.Columns["LP_PeriodeAfwLTV"];
                col.Caption = "Periode";
                g.DrawString(record[col.ColumnName].ToString(), regularFont, Brushes.Black, x_value, y_value + 10);
                x_value += 100;

                col = berichtDetail.Columns["Pr_CodeDeelfonds"];
                col.Caption = "Premie";
                g.DrawString(record[col.ColumnName].ToString(), regularFont, Brushes.Black, x_value, y_value + 10);
                x_value += 150;

                col = berichtDetail.Columns["Pr_Deelfondsbedrag"];
                col.Caption = "Bedrag";
                string Bedrag = record[col.ColumnName].ToString();
                // Amounts are stored in hundredths: "12345" becomes 123.45, is padded to "
                // 123.45" and is added to the total. Empty text and text containing "n.v.t" are
                // drawn as they are and not summed.
                if (Bedrag != "" && !Bedrag.Contains("n.v.t"))
                {
                     double BedragDec = Convert.ToDouble(Bedrag) / 100;
                    Bedrag = (new string(' ', 11)) + BedragDec.ToString("0.00");
                    Bedrag = Bedrag.Substring(Bedrag.Length - 11);

                    Totaal_Bedrag += BedragDec;
                }
                g.DrawString(Bedrag, regularFont, Brushes.Black, x_value, y_value + 10);
                x_value += 100;

                col = berichtDetail.Columns["Pr_DeelfondsBedragVorige"];
                col.Caption = "BedragVorig";
                string BedragVorig = record[col.ColumnName].ToString();
                if (BedragVorig != "")
                {
                    double BedragVorigDec = Convert.ToDouble(BedragVorig) / 100;
                    BedragVorig = (new string(' ', 11)) + BedragVorigDec.ToString("0.00");
                    BedragVorig = BedragVorig.Substring(BedragVorig.Length - 11);

                    Totaal_BedragVorig += BedragVorigDec;
                }
                g.DrawString(BedragVorig, regularFont, Brushes.Black, x_value, y_value + 10);
                x_value += 100;

                col = berichtDetail.Columns["Pr_Verschil"];
                col.Caption = "Verschil";
                string Verschil = record[col.ColumnName].ToString();
                if (Verschil != "")
                {
                    double VerschilDec = Convert.ToDouble(Verschil) / 100;
                    Verschil = (new string(' ', 11)) + VerschilDec.ToString("0.00");
                    Verschil = Verschil.Substring(Verschil.Length - 11);

                    Totaal_Verschil += VerschilDec;
                }
                g.DrawString(Verschil, regularFont, Brushes.Black, x_value, y_value + 10);
                x_value += 100;

                y_value += 15;
                // Advanced per drawn row; PrintPage compares it with the row count to decide
                // whether another page follows.
                Row++;
            }
        }

        /// <summary>
        /// Draws a rule from x 775 to 1125 over the amount columns, then the three totals in bold
        /// at the same x positions as the amount columns.
        /// </summary>
        private void EvriroDoc_PrintPage_DrawTotal(Graphics g, ref int y_value)
        {
            Font regularFont = new Font("Arial", 8, FontStyle.Regular);
            Font boldFont = new Font(regularFont, FontStyle.Bold);
            Font titleFont = new Font("Arial", 12, FontStyle.Bold);

            int x_value = 150;

            y_value += 15;
            g.DrawLine(Pens.Black, new Point(775, y_value), new Point(1125, y_value));

            y_value += 15;
            // The empty strings draw nothing; together with the steps that follow they only move
            // x_value to the first amount column, 825.
            g.DrawString("", boldFont, Brushes.Black, x_value, y_value);
            x_value += 50;

            g.DrawString("", boldFont, Brushes.Black, x_value, y_value);
            x_value += 100;

            g.DrawString("", boldFont, Brushes.Black, x_value, y_value);
            x_value += 75;

            g.DrawString("", boldFont, Brushes.Black, x_value, y_value);
            x_value += 100;

            g.DrawString("", boldFont, Brushes.Black, x_value, y_value);
            x_value += 100;

            g.DrawString("", boldFont, Brushes.Black, x_value, y_value);
            x_value += 100;

            g.DrawString("", boldFont, Brushes.Black, x_value, y_value);
            x_value += 150;

            // Uses the same 11-character right alignment; a total longer than 11 characters loses
            // its leading digits, so 123456789.12 shows as "23456789.12".
            string Bedrag = (new string(' ', 11)) + Totaal_Bedrag.ToString("0.00");
            Bedrag = Bedrag.Substring(Bedrag.Length - 11);

            g.DrawString(Bedrag, boldFont, Brushes.Black, x_value, y_value);
            x_value += 100;

            string BedragVorig = (new string(' ', 11)) + Totaal_BedragVorig.ToString("0.00");
            BedragVorig = BedragVorig.Substring(BedragVorig.Length - 11);
            g.DrawString(BedragVorig, boldFont, Brushes.Black, x_value, y_value);
            x_value += 100;

            string Verschil = (new string(' ', 11)) + Totaal_Verschil.ToString("0.00");
            Verschil = Verschil.Substring(Verschil.Length - 11);
            g.DrawString(Verschil, boldFont, Brushes.Black, x_value, y_value);
            x_value += 100;
            

        }

        #endregion
    }
}

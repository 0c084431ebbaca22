/*
 * COM contract of PDFLibrary, whose methods forward to static ABCpdf helpers. Splitting reads the
 * ID between DOCID# and #DOCID in each page's text and groups consecutive pages that share an ID.
 * Methods with an error string or sError report caught exceptions there, while ContainsIDTagCOM
 * and the text methods let exceptions escape.
 */
namespace PDFLibrary
{
    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel;

    [ComVisible(true)]
    [Guid("4872DE3C-132F-4566-A887-3CA4FBAEB58C")]
    public interface IPDFLibrary
    {

        /// <summary>
        /// Only page 1 is checked, and a PDF with no pages gives false.
        /// </summary>
        [Description("Controleert of PDF bestand op locatie <sInputPDFFile> tags bevat om bestand op te kunnen splitsen. Bijvoorbeeld: DOCID#12345#DOCID")]
        bool ContainsIDTagCOM(string sInputPDFFile);

        /// <summary>
        /// Output names are the folder plus PDF_ID_&lt;id&gt;.PDF, so the folder needs a trailing
        /// separator; pages with IDs A, A, B give two files.
        /// </summary>
        [Description("Splitst bestand op locatie <sInputPDFFile> en schrijft de gesplitste bestanden weg naar <sOutputPDFFolder>")]
        string SplitPDFCOM(string sInputPDFFile, string sOutputPDFFolder);

        /// <summary>
        /// Creates the folder if it is missing, and after an error the result keeps the groups
        /// saved so far.
        /// </summary>
        [Description("Splitst bestand op locatie <sInputPDFFile> en schrijft de gesplitste bestanden weg naar <sOutputPDFFolder>. Schrijft eventuele errors in <sError> en returnt de identificerende codes en bestandslocatie in een SplitItemsCol object.")]
        SplitItemsCol SplitPDFArrayCOM(string sInputPDFFile, string sOutputPDFFolder, out string sError);

        [Description("Splitst bestand op locatie <sInputPDFFile> en schrijft eventuele errors in <sError>. De gesplitste documenten worden niet weggeschreven, maar als SplitPDFToObjects object gereturnd.")]
        PDFObjectCol SplitPDFToObjects(string sInputPDFFile, out string sError);

        /// <summary>
        /// Returns null on error or when no DOCID# marker is found.
        /// </summary>
        [Description("Returnt het eerste document dat aanwezig is in bestand op locatie <sInputPDFFile> als PDFObject. Eventuele errors worden in <sError> weggeschreven.")]
        PDFObject GetFirstPDFDoc(string sInputPDFFile, out string sError);

        [Description("Voegt alle paginas van PDF op locatie <sPDFSource> samen met achtergrond PDF bestand op locatie <sBackgroundPDF>. De PDFs worden samengevoegd in doelbestand <sOutputPDF>. Functie returnt eventuele errors of lege string als er geen errors zijn opgetreden.")]
        string MergePDFS(string sPDFSource, string sBackgroundPDF, string sOutputPDF);
        
        [Description("Returnt de gehele tekst in PDF bestand <sPDFSource> als string.")]
        string GetPDFText(string sPDFSource);

        [Description("Returnt de gehele tekst van pagina <iPage> in PDF bestand <sPDFSource> als string.")]
        string GetPDFTextOfPage(string sPDFSource, int iPage);
    }
}

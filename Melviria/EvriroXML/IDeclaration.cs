/*
 * Defines what a declaration type must do: hold an IDeclarationData, fill a DataSet for a
 * reference, year and period, check it with Validate and Audit, turn it into XML against a target
 * namespace, check that XML against an XSD, then write and report. The interface fixes no call
 * order.
 */
using Melviria;
using System.Data;

namespace Melviria.EvriroXML
{
    public interface IDeclaration
    {

        IDeclarationData Data { get; set; }


        string ParentName();
        int MaxPeriod(DataAccessLayer dal, int year);
        int FirstPeriod(DataAccessLayer dalCor, int year);
        int LastPeriod(DataAccessLayer dalCor, int year);
        bool Fill(DataSet declarationData, string reference, int year, int period, bool supplementary, Enums.DeclarationTypes declarationType, string versie, string datumUitgifteEvriroNr);

        bool Audit(Validate validate, DataAccessLayer dal_Cor, int year, Enums.DeclarationTypes declarationType, bool supplementary, int period_First, int period_New);
        bool Validate(Validate validate);

        bool ToXML(string targetNameSpace);

        bool ValidateXML(string xsd_Path, string xsd_Name, int period_New);

        bool Report(DataAccessLayer dalCor, int year);


        bool Write(int period_New);
        /// <summary>
        /// Each implementation must set all three out values before it returns normally: the
        /// computer name, message path and message name.
        /// </summary>
        bool WriteXML(string suffix, out string sComputerName, out string sBerichtPad, out string sBerichtNaam);

        bool ReportToExcel(string sTargetLoc);

    }
}

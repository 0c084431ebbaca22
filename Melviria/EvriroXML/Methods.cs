using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Melviria.EvriroXML
{
    /// <summary>
    /// Shared helpers of the declaration: period dates, pension age, formats, the response import,
    /// the unlock code and the reports.
    /// </summary>
    public static class Methods
    {
        /// <summary>
        /// First or last day (inclusive) of pay period n of the year. A month period is the
        /// calendar month; a week period is ISO week n, and a four-week period is ISO weeks 4n-3
        /// to 4n. For example, month 2 of 2014 runs from 01-02-2014 to 28-02-2014.
        /// </summary>
        public static DateTime DeterminePeriodeDates(Enums.DeclarationTypes declarationType, Enums.DateType dateType, int year, int period)
        {
            DateTime begin, end;
            if (declarationType == Enums.DeclarationTypes.Month)
            {
                begin = new DateTime(year, period, 1);
                end = begin.AddMonths(1).AddDays(-1);
            }
            else
            {
                // ISO week 1 is the week (Monday to Sunday) that holds 4 January.
                DateTime january4 = new DateTime(year, 1, 4);
                DateTime week1Monday = january4.AddDays(-(((int)january4.DayOfWeek + 6) % 7));
                int weeks = declarationType == Enums.DeclarationTypes.FourWeeks ? 4 : 1;
                begin = week1Monday.AddDays((period - 1) * weeks * 7);
                end = begin.AddDays(weeks * 7 - 1);
            }
            return dateType == Enums.DateType.StartDate ? begin : end;
        }

        /// <summary>
        /// True when the leaving date (ddMMyyyy, may be empty) lies before the start of the pay
        /// period (ddMMyyyy).
        /// </summary>
        public static bool Retired(string begindatumLTV, string datumUitDienst)
        {
            if (string.IsNullOrEmpty(datumUitDienst))
                return false;
            return ToDateTime(datumUitDienst) < ToDateTime(begindatumLTV);
        }

        /// <summary>
        /// Weekly hours as the database holds them ("38", "38,5") to hhmm: "3800", "3830".
        /// </summary>
        public static string ToUUMM(string hours)
        {
            if (string.IsNullOrEmpty(hours))
                hours = "0";
            double value = Convert.ToDouble(hours.Replace('.', ','), new CultureInfo("nl-NL"));
            int minutes = (int)Math.Round(value * 60);
            return (minutes / 60).ToString("00") + (minutes % 60).ToString("00");
        }

        /// <summary>
        /// Where the pay period lies against the pension-age window: from the first of the birth
        /// month at age 21 up to (not including) the first of the birth month at the age of
        /// EindPensioenGerechtigd.
        /// </summary>
        public static Enums.PayperiodType CheckPeriodWithinPension(DateTime geboortedatum, DateTime begin, DateTime eind, int year)
        {
            DateTime windowStart = new DateTime(geboortedatum.Year + Global.Constants.BeginPensioenGerechtigd, geboortedatum.Month, 1);
            DateTime windowEnd = new DateTime(geboortedatum.Year + EindPensioenGerechtigd(year), geboortedatum.Month, 1);

            if (eind < windowStart || begin >= windowEnd)
                return Enums.PayperiodType.Withoutpension;
            if (begin >= windowStart && eind < windowEnd)
                return Enums.PayperiodType.WithPension;
            return Enums.PayperiodType.PartlyWithpension;
        }

        /// <summary>
        /// The age in whole years at which the pension obligation ends in the given year.
        /// </summary>
        public static int EindPensioenGerechtigd(int year)
        {
            return Global.Constants.EindPensioenGerechtigd;
        }

        /// <summary>
        /// Parses a ddMMyyyy date, e.g. "15031990" gives 15 March 1990.
        /// </summary>
        public static DateTime ToDateTime(string ddMMyyyy)
        {
            return new DateTime(Convert.ToInt32(ddMMyyyy.Substring(4, 4)), Convert.ToInt32(ddMMyyyy.Substring(2, 2)), Convert.ToInt32(ddMMyyyy.Substring(0, 2)));
        }

        /// <summary>
        /// A full copy of a [Serializable] object tree.
        /// </summary>
        public static T DeepClone<T>(T source)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, source);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        public static void ReportPreview(string reportName, DataSet data)
        {
            new PrintPreview().Show(reportName, data);
        }

        /// <summary>
        /// Writes every table of the DataSet to a sheet of its own in an Excel (.xls) file: a row of
        /// column names, then the rows.
        /// </summary>
        public static void ExportToExcel(DataSet data, string file)
        {
            HSSFWorkbook workbook = new HSSFWorkbook();
            foreach (DataTable table in data.Tables)
            {
                ISheet sheet = workbook.CreateSheet(table.TableName);
                IRow header = sheet.CreateRow(0);
                for (int c = 0; c < table.Columns.Count; c++)
                    header.CreateCell(c).SetCellValue(table.Columns[c].ColumnName);
                for (int r = 0; r < table.Rows.Count; r++)
                {
                    IRow row = sheet.CreateRow(r + 1);
                    for (int c = 0; c < table.Columns.Count; c++)
                        // A cell holds at most 32767 characters; the stored XML can be longer.
                        row.CreateCell(c).SetCellValue(Left(table.Rows[r][c].ToString(), 32767));
                }
            }
            using (FileStream stream = new FileStream(file, FileMode.Create, FileAccess.Write))
                workbook.Write(stream);
        }

        private static string Left(string value, int length)
        {
            return value.Length > length ? value.Substring(0, length) : value;
        }

        /// <summary>
        /// Imports a response of the fund to a sent message:
        /// &lt;Respons&gt;&lt;Aansluitnummer/&gt;&lt;Werkgeverreferentie/&gt;&lt;Status&gt;G or N&lt;/Status&gt;&lt;/Respons&gt;.
        /// The stored messages with status S and the same Aansluitnummer and Werkgeverreferentie
        /// get the response text and the new status. Returns false with an error text when the
        /// response can't be read or answers no stored message.
        /// </summary>
        public static bool HandleFiles(DataAccessLayer dalCor, string xmlText, ref bool resumeIsBlocked, ref string error)
        {
            resumeIsBlocked = false;
            string aansluitnummer, werkgeverreferentie, status;
            try
            {
                XmlDocument response = new XmlDocument();
                response.LoadXml(xmlText);
                aansluitnummer = response.SelectSingleNode("/Respons/Aansluitnummer").InnerText.Trim();
                werkgeverreferentie = response.SelectSingleNode("/Respons/Werkgeverreferentie").InnerText.Trim();
                status = response.SelectSingleNode("/Respons/Status").InnerText.Trim().ToUpper();
            }
            catch (Exception)
            {
                error = "Het bestand is geen leesbaar antwoord op een Evriro aangifte.";
                return false;
            }
            if (status != "G" && status != "N")
            {
                error = "Het antwoord heeft een onbekende status: " + status;
                return false;
            }

            DbDataAdapter adapter = dalCor.Execute_Adapter("SELECT BerichtId, Aansluitnummer, Werkgeverreferentie, Status, Respons FROM EvriroXML_Bericht WHERE Status = 'S'");
            if (adapter == null)
            {
                error = dalCor.ExceptionLog(DataAccessLayer.ExceptionLogOptions.Show);
                resumeIsBlocked = true;
                return false;
            }
            DataTable messages = new DataTable();
            adapter.Fill(messages);
            int answered = 0;
            foreach (DataRow row in messages.Rows)
            {
                if (row["Aansluitnummer"].ToString().Trim() == aansluitnummer && row["Werkgeverreferentie"].ToString().Trim() == werkgeverreferentie)
                {
                    row["Respons"] = xmlText;
                    row["Status"] = status;
                    answered++;
                }
            }
            if (answered == 0)
            {
                error = "Er is geen verzonden aangifte gevonden voor aansluitnummer " + aansluitnummer + " en werkgeverreferentie " + werkgeverreferentie + ".";
                return false;
            }
            adapter.Update(messages);
            return true;
        }

        /// <summary>
        /// A condition such as "LoonNr IN (101,102)" for the selected employees; "" when none is
        /// given.
        /// </summary>
        public static string InStateFromList(string field, List<string> values)
        {
            if (values == null || values.Count == 0)
                return "";
            return field + " IN (" + string.Join(",", values) + ")";
        }

        /// <summary>
        /// The code that unblocks the wizard for a period: eight lower-case characters derived
        /// from the period alone.
        /// </summary>
        public static string Unlock_Code(int period)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes("EvriroSchoonmaak periode " + period));
                return BitConverter.ToString(hash, 0, 4).Replace("-", "").ToLower();
            }
        }

        public static string WindowsUserName()
        {
            return Environment.UserDomainName + "\\" + Environment.UserName;
        }
    }
}

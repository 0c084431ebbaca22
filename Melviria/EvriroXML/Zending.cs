/*
 * Models one outgoing message (a Zending) and its tree of employers, and can validate it, render
 * it as XML and record it in the EvriroXML_Bericht and EvriroXML_BerichtDetail tables. Validation
 * and XML writing both walk this object's properties by reflection and pass the same Validate
 * instance or XmlWriter to each child object, so each level in turn handles its own children.
 * Write_Init must run first: it numbers the message, builds one header row per employer and
 * flattened detail rows per person, and keeps the tables and two data adapters in instance state.
 * Write_BerichtInfo then adds file details to the header rows, and Write saves both tables and
 * disposes the adapters.
 */
#region Using Directives
using System.Xml;
using System.Text;
using System.Reflection;
using System;
using System.Data;
using System.Data.Common;
#endregion

namespace Melviria.EvriroXML
{
    /// <summary>
    /// Root of the message object graph. Werkgevers below it holds employers keyed by
    /// aansluitingsnummer, and each employer holds persons, employments, feature sets, pay periods
    /// and premiums, as Write_Init walks them.
    /// </summary>
    public class Zending
    {

        #region Validation
        /// <summary>
        /// Returns true only when every checked simple property and every child collection passes.
        /// The Zending. prefix starts the dotted path, such as Zending.VrijeTekst, that Validate
        /// receives for each field.
        /// </summary>
        public bool IsValid(Validate validate)
        {
            // result1 holds the outcome of the latest check and result2 the running outcome.
            bool result1 = true;
            bool result2 = true;
            try
            {
                string parentName = "Zending.";
                // Type declaration for the current XML file element 
                Type objectType = this.GetType();
                // Gets all the properties of the current XML file element (object) 
                PropertyInfo[] properties = objectType.GetProperties();
                // The loop does not stop at the first failure, so every child is still validated
                // after one fails. Properties missing from the switch, such as Path or BerichtId,
                // leave result1 at its previous value, which result2 has already taken in.
                foreach (PropertyInfo property in properties)
                {
                    switch (property.Name.ToString())
                    {
                        case "AantalWerkgevers":
                            result1 = validate.IsValid(this.AantalWerkgevers, (parentName + property.Name.ToString()));
                            break;
                        case "VrijeTekst":
                            result1 = validate.IsValid(this.VrijeTekst, (parentName + property.Name.ToString()));
                            break;
                        case "Opdrachtgever":
                            result1 = validate.IsValid(this.Opdrachtgever, (parentName + property.Name.ToString()));
                            break;
                        case "SoortZending":
                            result1 = validate.IsValid(this.SoortZending, (parentName + property.Name.ToString()));
                            break;
                        case "TypeZending":
                            result1 = validate.IsValid(this.TypeZending, (parentName + property.Name.ToString()));
                            break;
                        case "Zendingsreferentie":
                            result1 = validate.IsValid(this.Zendingsreferentie, (parentName + property.Name.ToString()));
                            break;
                        case "Applicatie":
                            // Child objects receive the bare prefix and extend it themselves;
                            // ArbeidsVerhouding, for example, appends ArbeidsVerhouding(start
                            // date) before its own fields.
                            result1 = this.Applicatie.IsValid(validate, parentName);
                            break;
                        case "Inzender":
                            result1 = this.Inzender.IsValid(validate, parentName);
                            break;
                        case "Werkgevers":
                            // This case goes through result1 like the others, so the line below
                            // folds the employers' outcome into the running total.
                            result1 = this.Werkgevers.IsValid(validate, parentName);
                            break;
                    }
                    // Once result2 is false it stays false; otherwise it takes the latest check.
                    // Example: checks of true, false, true leave result2 false.
                    result2 = result2 == false ? false : result1;
                }
                return result2;
            }
            catch (Exception err)
            {
                // Any exception, including one from a null child object, is logged with this
                // source tag and makes the whole result false.
                Log.Exceptions.Add(err.Message + ", " + err.Source + ", Object.Object_Validate.Zending:IsValid" + "\t");
                if (Log.StackTrace) 
                    Log.Exceptions.Add(err.StackTrace + "\t");
                return false;
            }
        }
        #endregion


        #region Database functions
        /// <summary>
        /// Filled by Write_Init with the two tables named EvriroXML_Bericht and
        /// EvriroXML_BerichtDetail; it stays unset when the header table does not exist.
        /// </summary>
        public DataSet BerichtDataSet { get; set; }
        /// <summary>
        /// Created in Write_Init from schema-only queries and used by Write, which disposes both
        /// after the updates.
        /// </summary>
        private DbDataAdapter BerichtAdapter { get; set; }
        private DbDataAdapter BerichtDetailAdapter { get; set; }
        #endregion

        /// <summary>
        /// Saves the rows built by Write_Init back to the database. Call Write_BerichtInfo before
        /// this if the file location should be stored, because the header rows are sent as they
        /// stand at this point.
        /// </summary>
        public bool Write()
        {
            try
            {
                // The selection lists are appended only when at least one person was left out.
                // With a null or empty not-selected list, the header rows keep the messages
                // written by Write_Init.
                if ((Log.Person_NotSelected != null) && (Log.Person_NotSelected.Count > 0))
                {
                    foreach (System.Data.DataRow dr in BerichtDataSet.Tables["EvriroXML_Bericht"].Rows)
                    {
                        // The existing text of each row gets a separator line break, followed by
                        // the comma-joined lists of selected and not-selected people.
                        dr["ProcessMessages"] = dr["ProcessMessages"] + "\r\n";
                        dr["ProcessMessages"] = dr["ProcessMessages"] + "Geselecteerd medewerkers:" + Log.LogToString(Log.Person_Selected, ",") + "\r\n";
                        dr["ProcessMessages"] = dr["ProcessMessages"] + "Niet geselecteerde medewerkers:" + Log.LogToString(Log.Person_NotSelected, ",") + "\r\n";
                    }
                }
                // Try the updates
                BerichtAdapter.Update(BerichtDataSet.Tables["EvriroXML_Bericht"]);
                // The header table is sent before the detail table, and both carry the same
                // BerichtId values. If the first update throws, the second is skipped and the
                // catch returns false.
                BerichtDetailAdapter.Update(BerichtDataSet.Tables["EvriroXML_BerichtDetail"]);
                BerichtAdapter.Dispose();
                BerichtDetailAdapter.Dispose();
                return true;
            }
            catch (Exception err)
            {
                Log.Exceptions.Add(err.Message + ", " + err.Source + ", Object.Object_Write.Zending:Write" + "\t");
                if (Log.StackTrace)
                    Log.Exceptions.Add(err.StackTrace + "\t");
                return false;
            }
        }

        /// <summary>
        /// Builds the header and detail rows for this message without saving them. year fills the
        /// Jaar column on every row, and XMLData, the rendered message, is copied into the Bericht
        /// column of each header row. Returns true even when the EvriroXML_Bericht table is absent,
        /// in which case nothing is built.
        /// </summary>
        public bool Write_Init(Melviria.DataAccessLayer dalCor, StringBuilder XMLData, int year)
        {
            try
            {
                // Starts at 0, so an empty table gives message number 1.
                long berichtId = 0;
                bool rowAdded = false;
                DataTable dtBericht;
                DataRow drBericht = null;
                DataTable dtDetail;
                DataRow drDetail = null;

                if (dalCor.Table_Exists("EvriroXML_Bericht"))
                {
                    // Create the tables
                    dtBericht = new DataTable();
                    dtDetail = new DataTable();
                    dtBericht.TableName = "EvriroXML_Bericht";
                    dtDetail.TableName = "EvriroXML_BerichtDetail";

                    // Determine the last berichtid and udpate with 1 for this one
                    string sValue = dalCor.Execute_Scalar("SELECT BerichtId FROM EvriroXML_Bericht ORDER BY BerichtId DESC");
                    // Because of the descending order, the scalar is read as the highest stored
                    // BerichtId; an empty string means the table has no rows. Example: a highest
                    // value of 41 gives 42 for this message, shared by every employer row below.
                    if (sValue != "") berichtId = Convert.ToInt64(sValue);
                    berichtId++;

                    // Fill the datasets
                    BerichtAdapter = dalCor.Execute_Adapter("SELECT * FROM EvriroXML_Bericht WHERE 1=0");
                    // The WHERE 1=0 query returns no rows, so Fill brings in only the column
                    // layout and leaves the table empty for the new rows.
                    BerichtAdapter.Fill(dtBericht);
                    BerichtDetailAdapter = dalCor.Execute_Adapter("SELECT * FROM EvriroXML_BerichtDetail WHERE 1=0");
                    BerichtDetailAdapter.Fill(dtDetail);

                    // One header row per employer. All of them share berichtId and the same full
                    // XML text, and differ in employer number, pay period and reference.
                    foreach (Werkgever w in Werkgevers.Values)
                    {
                        drBericht = dtBericht.NewRow();
                        drBericht["BerichtId"] = berichtId.ToString();
                        drBericht["Aansluitnummer"] = w.Aansluitingsnummer;
                        // Stored as text from the local clock: day-month-year, followed by a time
                        // whose parts are separated by dots.
                        drBericht["AanmaakDatumTijd"] = DateTime.Now.ToString("dd-MM-yyyy HH.mm.ss");
                        drBericht["Jaar"] = year.ToString();
                        drBericht["Periode"] = w.Loontijdvak.Periode.ToString();
                        drBericht["BegindatumLTV"] = w.Loontijdvak.BegindatumLTV.ToString();
                        drBericht["EinddatumLTV"] = w.Loontijdvak.EinddatumLTV.ToString();
                        // Every header row gets the whole process log as it stands now. Later rows
                        // also contain the BerichtId lines appended at the end of earlier employer
                        // iterations.
                        drBericht["ProcessMessages"] = Log.LogToString(Log.ProcessMessages, "\r\n");
                        drBericht["Bericht"] = XMLData.ToString();
                        drBericht["Respons"] = "";
                        drBericht["Status"] = "S";
                        drBericht["Werkgeverreferentie"] = w.Werkgeverreferentie;
                        dtBericht.Rows.Add(drBericht);

                        // Detail rows flatten person, employment, feature set, pay period and
                        // premium into one row per deepest item. Columns of levels not yet reached
                        // start as n.v.t. text or DBNull, and each level overwrites its own
                        // columns as the loops descend.
                        foreach (Persoon p in w.Personen.Values)
                        {
                            drDetail = dtDetail.NewRow();
                            drDetail["BerichtId"] = berichtId.ToString();
                            drDetail["Jaar"] = year.ToString();
                            drDetail["Achternaam"] = p.Naam;
                            drDetail["Voorletters"] = p.Voorletters;
                            drDetail["LoonNr"] = p.LoonNr;
                            drDetail["LoonNrExtern"] = p.LoonNrExtern;
                            drDetail["AV_DatumInDienst"] = "n.v.t.";
                            drDetail["KAV_DatumIngang"] = "n.v.t.";
                            drDetail["KAV_ContractUrenPerWeek"] = DBNull.Value;
                            drDetail["LP_PeriodeAfwLTV"] = "n.v.t.";
                            drDetail["LP_FBOLoonsom"] = DBNull.Value;
                            drDetail["LP_AantalDagenWFSV"] = DBNull.Value;
                            drDetail["LP_PensioengevendLoon"] = DBNull.Value;
                            drDetail["LP_UitbetaaldeUren"] = DBNull.Value;
                            drDetail["Pr_CodeDeelfonds"] = "n.v.t.";

                            // rowAdded means the current row has already been added, so the next
                            // item at any level needs a fresh row. That fresh row copies the
                            // values from every level above it.
                            rowAdded = false;
                            drDetail["P_BSN"] = p.BSN.ToString();
                            // Trace with one employment, one feature set, one pay period and two
                            // premiums. The first premium completes and adds the starting row. The
                            // second gets a fresh row copying the person, employment, feature and
                            // period columns. The levels above then add nothing more because
                            // rowAdded is true, which gives two rows. With no premiums, the pay
                            // period level adds the row itself and Pr_CodeDeelfonds stays n.v.t.
                            foreach (ArbeidsVerhouding av in p.ArbeidsVerhoudingen.Values)
                            {
                                // A fresh row is needed only after an earlier sibling employment
                                // has already produced rows. It copies the person columns and
                                // resets the deeper columns to placeholders.
                                if (rowAdded == true)
                                {
                                    drDetail = dtDetail.NewRow();
                                    drDetail["BerichtId"] = berichtId.ToString();
                                    drDetail["Jaar"] = year.ToString();
                                    drDetail["Achternaam"] = p.Naam;
                                    drDetail["Voorletters"] = p.Voorletters;
                                    drDetail["LoonNr"] = p.LoonNr;
                                    drDetail["LoonNrExtern"] = p.LoonNrExtern;
                                    drDetail["P_BSN"] = p.BSN.ToString();
                                    drDetail["KAV_DatumIngang"] = "n.v.t.";
                                    drDetail["KAV_ContractUrenPerWeek"] = DBNull.Value;
                                    drDetail["LP_PeriodeAfwLTV"] = "n.v.t.";
                                    drDetail["LP_FBOLoonsom"] = DBNull.Value;
                                    drDetail["LP_AantalDagenWFSV"] = DBNull.Value;
                                    drDetail["LP_PensioengevendLoon"] = DBNull.Value;
                                    drDetail["LP_UitbetaaldeUren"] = DBNull.Value;
                                    drDetail["Pr_CodeDeelfonds"] = "n.v.t.";
                                    rowAdded = false;
                                }
                                drDetail["AV_DatumInDienst"] = av.DatumInDienst.ToString();
                                foreach (KenmerkenAV kav in av.KenmerkenAVen.Values)
                                {
                                    // Same pattern one level down: a new row repeats the person
                                    // and employment columns and resets the pay period and premium
                                    // columns.
                                    if (rowAdded == true)
                                    {
                                        drDetail = dtDetail.NewRow();
                                        drDetail["BerichtId"] = berichtId.ToString();
                                        drDetail["Jaar"] = year.ToString();
                                        drDetail["Achternaam"] = p.Naam;
                                        drDetail["Voorletters"] = p.Voorletters;
                                        drDetail["LoonNr"] = p.LoonNr;
                                        drDetail["LoonNrExtern"] = p.LoonNrExtern;
                                        drDetail["P_BSN"] = p.BSN.ToString();
                                        drDetail["AV_DatumInDienst"] = av.DatumInDienst.ToString();
                                        drDetail["LP_PeriodeAfwLTV"] = "n.v.t.";
                                        drDetail["LP_FBOLoonsom"] = DBNull.Value;
                                        drDetail["LP_AantalDagenWFSV"] = DBNull.Value;
                                        drDetail["LP_PensioengevendLoon"] = DBNull.Value;
                                        drDetail["LP_UitbetaaldeUren"] = DBNull.Value;
                                        drDetail["Pr_CodeDeelfonds"] = "n.v.t.";
                                        rowAdded = false;
                                    }
                                    drDetail["KAV_DatumIngang"] = kav.DatumIngang.ToString();
                                    drDetail["KAV_ContractUrenPerWeek"] = kav.ContractUrenPerWeek.ToString();
                                    foreach (LoonPeriode lp in kav.Loonperiodes.Values)
                                    {
                                        if (rowAdded == true)
                                        {
                                            drDetail = dtDetail.NewRow();
                                            drDetail["BerichtId"] = berichtId.ToString();
                                            drDetail["Jaar"] = year.ToString();
                                            drDetail["Achternaam"] = p.Naam;
                                            drDetail["Voorletters"] = p.Voorletters;
                                            drDetail["LoonNr"] = p.LoonNr;
                                            drDetail["LoonNrExtern"] = p.LoonNrExtern;
                                            drDetail["P_BSN"] = p.BSN.ToString();
                                            drDetail["AV_DatumInDienst"] = av.DatumInDienst.ToString();
                                            drDetail["KAV_DatumIngang"] = kav.DatumIngang.ToString();
                                            drDetail["KAV_ContractUrenPerWeek"] = kav.ContractUrenPerWeek.ToString();
                                            drDetail["Pr_CodeDeelfonds"] = "n.v.t.";
                                            rowAdded = false;
                                        }
                                        // Takes the pay period's own period when its text differs
                                        // from the employer's period, otherwise the employer's
                                        // period.
                                        drDetail["LP_PeriodeAfwLTV"] = (w.Loontijdvak.Periode.ToString() != lp.AfwijkendLoontijdvak.Periode ? lp.AfwijkendLoontijdvak.Periode : w.Loontijdvak.Periode);
                                        drDetail["LP_FBOLoonsom"] = lp.FBOLoonsom.ToString();
                                        drDetail["LP_AantalDagenWFSV"] = lp.AantalDagenWFSV.ToString();
                                        drDetail["LP_PensioengevendLoon"] = lp.PensioengevendLoon.ToString();
                                        drDetail["LP_UitbetaaldeUren"] = lp.UitbetaaldeUren.ToString();
                                        foreach (Premie pr in lp.Premies.Values)
                                        {
                                            // Only the premium level fills Pr_Deelfondsbedrag,
                                            // Pr_DeelfondsBedragVorige and Pr_Verschil; rows
                                            // completed at a higher level leave these columns at
                                            // their default.
                                            if (rowAdded == true)
                                            {
                                                drDetail = dtDetail.NewRow();
                                                drDetail["BerichtId"] = berichtId.ToString();
                                                drDetail["Jaar"] = year.ToString();
                                                drDetail["Achternaam"] = p.Naam;
                                                drDetail["Voorletters"] = p.Voorletters;
                                                drDetail["LoonNr"] = p.LoonNr;
                                                drDetail["LoonNrExtern"] = p.LoonNrExtern;
                                                drDetail["P_BSN"] = p.BSN.ToString();
                                                drDetail["AV_DatumInDienst"] = av.DatumInDienst.ToString();
                                                drDetail["KAV_DatumIngang"] = kav.DatumIngang.ToString();
                                                drDetail["LP_PeriodeAfwLTV"] = (w.Loontijdvak.Periode.ToString() != lp.AfwijkendLoontijdvak.Periode ? lp.AfwijkendLoontijdvak.Periode : w.Loontijdvak.Periode);
                                                drDetail["KAV_ContractUrenPerWeek"] = kav.ContractUrenPerWeek.ToString();
                                                drDetail["LP_FBOLoonsom"] = lp.FBOLoonsom.ToString();
                                                drDetail["LP_AantalDagenWFSV"] = lp.AantalDagenWFSV.ToString();
                                                drDetail["LP_PensioengevendLoon"] = lp.PensioengevendLoon.ToString();
                                                drDetail["LP_UitbetaaldeUren"] = lp.UitbetaaldeUren.ToString();
                                                rowAdded = false;
                                            }
                                            drDetail["Pr_CodeDeelfonds"] = pr.CodeDeelfonds;
                                            drDetail["Pr_Deelfondsbedrag"] = pr.Deelfondsbedrag;
                                            drDetail["Pr_DeelfondsBedragVorige"] = pr.DeelfondsBedragVorige;
                                            drDetail["Pr_Verschil"] = pr.Verschil;
                                            // Each premium row is added as soon as it is filled,
                                            // and rowAdded makes the next premium, or the next
                                            // sibling at any higher level, start a fresh row.
                                            dtDetail.Rows.Add(drDetail);
                                            rowAdded = true;
                                        }
                                        // An empty premium list leaves rowAdded false, so the pay
                                        // period's row is added here instead. The assignment after
                                        // it makes the next pay period start a fresh row either
                                        // way.
                                        if (rowAdded == false)
                                        {
                                            dtDetail.Rows.Add(drDetail);
                                        } 
                                        rowAdded = true;
                                    }
                                    if (rowAdded == false)
                                    {
                                        dtDetail.Rows.Add(drDetail);
                                    }
                                    rowAdded = true;
                                }
                                if (rowAdded == false)
                                {
                                    dtDetail.Rows.Add(drDetail);
                                }
                                rowAdded = true;
                            }
                            // The same fallback at person level: a person without employments
                            // still gets one row holding only the person columns and placeholders.
                            if (rowAdded == false)
                            {
                                dtDetail.Rows.Add(drDetail);
                            }
                            rowAdded = true;
                        }
                        // The BerichtId, employer number, year and period are appended to the
                        // process log only if it already holds messages. They are added after this
                        // employer's header row was filled, so they appear in the next employer's
                        // ProcessMessages.
                        if ((Log.ProcessMessages != null) && (Log.ProcessMessages.Count > 0))
                        {
                            Log.ProcessMessages.Add("BerichtId:=" + berichtId.ToString());
                            Log.ProcessMessages.Add("Aansluitnummer:=" + w.Aansluitingsnummer);
                            Log.ProcessMessages.Add("Jaar:=" + year.ToString());
                            Log.ProcessMessages.Add("Periode:=" + w.Loontijdvak.Periode);
                        }
                    }

                    // Build the dataset from both tables
                    BerichtDataSet = new DataSet();
                    // The tables are added after all rows exist; Write and Write_BerichtInfo look
                    // them up by these names.
                    BerichtDataSet.Tables.Add(dtBericht);
                    BerichtDataSet.Tables.Add(dtDetail);
                }
                return true;
            }
            catch (Exception err)
            {
                Log.Exceptions.Add(err.Message + ", " + err.Source + ", Object.Object_Write.Zending:Write_Init" + "\t");
                if (Log.StackTrace)
                    Log.Exceptions.Add(err.StackTrace + "\t");
                return false;
            }
        }

        /// <summary>
        /// Stores the computer name, folder and file name of the written XML on every header row.
        /// Needs BerichtDataSet from Write_Init, and must run before Write for the values to reach
        /// the database.
        /// </summary>
        public bool Write_BerichtInfo(string sComputerName, string sBerichtPath, string sBerichtName)
        {
            try
            {
                foreach (System.Data.DataRow dr in BerichtDataSet.Tables["EvriroXML_Bericht"].Rows)
                {
                    dr["BerichtComputernaam"] = sComputerName;
                    dr["BerichtPad"] = sBerichtPath;
                    dr["BerichtBestandsnaam"] = sBerichtName;
                }
                return true;
            }
            catch (Exception err)
            {
                Log.Exceptions.Add(err.Message + ", " + err.Source + ", Object.Object_Write.Zending:Write_BerichtInfo" + "\t");
                if (Log.StackTrace)
                    Log.Exceptions.Add(err.StackTrace + "\t");
                return false;
            }
        }

        /// <summary>
        /// Runs one INSERT per row of dt, listing values in column order without column names, so
        /// the database table's column order must match dt. Example: a long 7 and a string a'b
        /// become insert into T values(7,'a''b'). An affected-row count other than one, or any
        /// exception, stops in the debugger instead of being logged.
        /// </summary>
        private void BuildInserString(Melviria.DataAccessLayer dalCor, System.Data.DataTable dt)
        {
            try
            {
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    String builtInsert = "insert into " + dt.TableName.ToString() + " values(";
                    foreach (System.Data.DataColumn dc in dt.Columns)
                    {
                        String value = dc.DataType == System.Type.GetType("System.String") ? "'" + dr[dc.ColumnName].ToString().Replace("'", "''") + "'" : dr[dc.ColumnName].ToString();
                        builtInsert = builtInsert + value;
                        builtInsert = builtInsert + ",";
                    }
                    // Drops the comma after the last value before the list is closed.
                    builtInsert = builtInsert.Substring(0, builtInsert.Length - 1);
                    builtInsert = builtInsert + ")";
                    int result = dalCor.Execute_NonQuery(builtInsert);
                    if (result != 1) System.Diagnostics.Debugger.Break();
                }
            }
            catch (Exception)
            {
                System.Diagnostics.Debugger.Break();
            }

        }

        #region XML functions

        #region Write XML parameters
        /// <summary>
        /// Writes the message to the file at Path plus FileName as indented UTF-8. Path must be
        /// set, which only the path-and-file constructor does unless it is assigned afterwards.
        /// </summary>
        public bool ToXML(string targetNameSpace)
        {
            // Adds the trailing backslash so the two parts join correctly; for example, out plus
            // a.xml gives out\a.xml.
            if (!Path.EndsWith("\\"))
            {
                Path = this.Path + "\\";
            }
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.NewLineOnAttributes = true;
            settings.Encoding = System.Text.Encoding.UTF8;
            using (XmlWriter writer = XmlWriter.Create(Path + FileName, settings))
            {
                // The using block disposes the writer on both the success return and the failure
                // return, so the file is closed either way.
                if (!this.ToXML(writer, targetNameSpace)) return false;
            }
            return true;
        }
        /// <summary>
        /// Renders the message into memory instead of a file. xmlData is always assigned, but its
        /// declaration is removed only when the write succeeds.
        /// </summary>
        public bool ToXML(out StringBuilder xmlData, string targetNameSpace)
        {
            xmlData = new StringBuilder();
            bool result = false;
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.NewLineOnAttributes = true;
            // .NET's default line break; mono's is "\n", and ValidateXML removes the Periode
            // lines by their "\r\n".
            settings.NewLineChars = "\r\n";
            settings.Encoding = System.Text.Encoding.UTF8;
            using (XmlWriter writer = XmlWriter.Create(xmlData, settings))
            {
                result = this.ToXML(writer, targetNameSpace);
                if (result == true)
                {
                    // Strip the xml utf-16 header
                    string xmlWithDeclaration = xmlData.ToString();
                    xmlData = new StringBuilder();
                    // IndexOf starting at position 1 skips the declaration's own opening bracket
                    // and finds the root element, so text of the form <?xml ...?> followed by
                    // <Zending ...> keeps only the part from <Zending onward.
                    xmlData.Append(xmlWithDeclaration.Substring(xmlWithDeclaration.IndexOf('<', 1)));
                }
            }
            return result;
        }
        /// <summary>
        /// TreeStructKey, BerichtId, Path, FileName, Supplementary and BerichtDataSet are left out
        /// of validation and XML output because neither switch names them.
        /// </summary>
        public string TreeStructKey { get; set; }
        // Message id
        public int BerichtId { get; set; }
        // Path to save xml
        public string Path { get; set; }
        // Name for the saved xml file
        public string FileName { get; set; }
        // Supplementary XML
        public bool Supplementary { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Zending(int berichtId)
        {
            // Each constructor gives every string field an empty value and creates the child
            // objects, so IsValid and ToXML find no null children on a new instance. This one sets
            // only the message number.
            this.BerichtId = berichtId;
            this.AantalWerkgevers = "";
            this.VrijeTekst = "";
            this.Opdrachtgever = "";
            this.SoortZending = "";
            this.TypeZending = "";
            this.Zendingsreferentie = "";
            this.Applicatie = new Applicatie();
            this.Inzender = new Inzender();
            this.Werkgevers = new Werkgevers();
        }
        /// <summary>
        /// Sets the file target used by ToXML(string); BerichtId stays 0.
        /// </summary>
        public Zending(string path, string fileName)
        {
            this.Path = path;
            this.FileName = fileName;
            this.AantalWerkgevers = "";
            this.VrijeTekst = "";
            this.Opdrachtgever = "";
            this.SoortZending = "";
            this.TypeZending = "";
            this.Zendingsreferentie = "";
            this.Applicatie = new Applicatie();
            this.Inzender = new Inzender();
            this.Werkgevers = new Werkgevers();
        }

        /// <summary>
        /// Writes all the properties of the Zending object to xml
        /// </summary>
        /// <param name="writer">XML Writer</param>
        /// <returns>bool</returns>
        private bool ToXML(System.Xml.XmlWriter writer, string targetNameSpace)
        {
            try
            {
                // Only the root element is given targetNameSpace explicitly; the child elements
                // are written without a namespace argument.
                writer.WriteStartElement("Zending", targetNameSpace);
                // Type declaration for the current XML file element 
                Type objectType = this.GetType();
                // Gets all the properties of the current XML file element (object) 
                PropertyInfo[] properties = objectType.GetProperties();
                // Element order follows the order in which reflection returns the properties, not
                // the order of the cases. Empty strings are still written as empty elements,
                // unlike ArbeidsVerhouding, which omits an empty DatumUitDienst.
                foreach (PropertyInfo property in properties)
                {
                    switch (property.Name.ToString())
                    {
                        case "AantalWerkgevers":
                            writer.WriteElementString(property.Name.ToString(), this.AantalWerkgevers);
                            break;
                        case "VrijeTekst":
                            writer.WriteElementString(property.Name.ToString(), this.VrijeTekst);
                            break;
                        case "Opdrachtgever":
                            writer.WriteElementString(property.Name.ToString(), this.Opdrachtgever);
                            break;
                        case "SoortZending":
                            writer.WriteElementString(property.Name.ToString(), this.SoortZending);
                            break;
                        case "TypeZending":
                            writer.WriteElementString(property.Name.ToString(), this.TypeZending);
                            break;
                        case "Zendingsreferentie":
                            writer.WriteElementString(property.Name.ToString(), this.Zendingsreferentie);
                            break;
                        case "Applicatie":
                            // A child that reports failure ends the write at once with false,
                            // leaving the root element unclosed in the writer.
                            if (!this.Applicatie.ToXML(writer)) return false;
                            break;
                        case "Inzender":
                            if (!this.Inzender.ToXML(writer)) return false;
                            break;
                        case "Werkgevers":
                            if (!this.Werkgevers.ToXML(writer)) return false;
                            break;
                    }
                }
                writer.WriteEndElement();
                // Flush pushes buffered output into the file or StringBuilder before the callers
                // read it or close the writer.
                writer.Flush();
                return true;
            }
            catch (Exception err)
            {
                Log.Exceptions.Add(err.Message + ", " + err.Source + ", Object.Object_ToXML.Zending:IsValid" + "\t");
                if (Log.StackTrace)
                    Log.Exceptions.Add(err.StackTrace + "\t");
                return false;
            }
        }
        #endregion

        #region Read XML parameters
        public string AantalWerkgevers { get; set; }
        public string VrijeTekst { get; set; }
        public string Opdrachtgever { get; set; }
        // Header information 
        public string SoortZending { get; set; }
        public string TypeZending { get; set; }
        public string Zendingsreferentie { get; set; }
        // Header element 
        public Applicatie Applicatie { get; set; }
        public Inzender Inzender { get; set; }
        // Werkgeverselement 
        public Werkgevers Werkgevers { get; set; }

        // Default constructor
        public Zending()
        {
            // Used when neither a message number nor a file target is known yet; both can be
            // assigned through their properties later.
            this.AantalWerkgevers = "";
            this.VrijeTekst = "";
            this.Opdrachtgever = "";
            this.SoortZending = "";
            this.TypeZending = "";
            this.Zendingsreferentie = "";
            this.Applicatie = new Applicatie();
            this.Inzender = new Inzender();
            this.Werkgevers = new Werkgevers();
        }

        #endregion
        #endregion

    }
}

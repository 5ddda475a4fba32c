/*
 * Imports two kinds of Excel sheets into the database: a supplier list with codes, full names and
 * abbreviated names, and a SPIR list with company names, purchase order descriptions and purchase
 * order numbers. Each public import deletes any old log next to the import file and starts a new
 * one. It then reads the sheet into a DataTable, checks every row and saves it through the
 * business objects, reporting progress and asking the user questions through RaiseProgressEvent
 * and RaiseDecisionEvent. It returns the log file path, or an empty string when the sheet header
 * is rejected. The shared ActiveLog must be set before the readers and helpers run.
 */
namespace ObmeRex
{
    #region Using statements

    using System;
    using System.Data;
    using System.Windows.Forms;

    using Rentetix.Loggers;

    using Espir_Data;

    using Espir_Properties;

    using _Excel = Microsoft.Office.Interop.Excel;
    using System.IO;
    using System.Text;

    #endregion Using statements

    public partial class ImportBaseTables : BaseBus
    {
        #region Fields

        #endregion Fields

        #region Import abbrevated supplier methods

        /// <summary>
        /// Reconciles the sheet with the stored supplier table. New codes are appended to a copy of
        /// the table, and blank stored names are filled in without asking. Differing names are
        /// collected in a question table for the user to confirm. The copy is saved first, and
        /// confirmed changes are then written one by one through UpdateAbbrevSuppl.
        /// </summary>
        public string ImportAbbrevSupp(string locationImportFile)
        {
            // The log is always rebuilt, so it only holds messages from this run.
            if (File.Exists(locationImportFile + ".log"))
            {
                File.Delete(locationImportFile + ".log");
            }

            ActiveLog = new FileLogger(locationImportFile + ".log");
            ActiveLog.LogMessage("Import Abreviated Name");
            string msg;
            // Collects one row per supplier whose stored names differ from the sheet; the user
            // answers these after the main save.
            var table = GetAlteredRecordsDatatableStructure();
            var totalErrors = 0;
            var updated = 0;
            var imported = 0;
            var totalRead = 0;
            // The progress starts in the mode that Marque later switches off, once the number of
            // rows to process is known.
            var progressEvent = new ProgressEventArgs(string.Empty, "Reading xls file...", string.Empty, 0, 0, 0, 0, true);
            RaiseProgressEvent(progressEvent);

            // Read data from the file and check if datatype(s) is/are corrupt - and notify operator if this is the case
            var excelData = ImportAbbreviatedSuppXLS(locationImportFile);

            // wrong or corrupt file, so return empty string
            if (excelData == null)
            {
                // The header check has already told the user what is wrong, so an empty string
                // returns without touching the database.
                return string.Empty;
            }

            // Only the copy is placed in the dataset that gets saved, while suppl stays the lookup
            // list, so rows added during the loop are never matched against later sheet rows.
            var supplDataset = new DataSet();

            var suppl = baseTableBus.getAbbrevSuppl();
            var copySuppl = suppl.Copy();

            supplDataset.Tables.Add(copySuppl);

            // Called with the mfrcode column; the rows it returns are the ones read, counted and
            // processed below.
            excelData = BOFunctions.RemoveDuplicateRows(excelData, "mfrcode");

            // Progress is raised twice per row: first with the zero-based index, then with the
            // one-based count and Status1, so the bar reaches Statusmax1 on the last row.
            for (var i = 0; i < excelData.Rows.Count; i++)
            {
                progressEvent.Descrip1 = "Processing entries " + i + "/" + excelData.Rows.Count;
                progressEvent.Statusmax1 = excelData.Rows.Count;
                progressEvent.Marque = false;
                RaiseProgressEvent(progressEvent);
                var mfrcode = excelData.Rows[i]["mfrcode"].ToString().Trim();
                var manufname = excelData.Rows[i]["manufname"].ToString().Trim();
                var abbrmanufname = excelData.Rows[i]["abbrmanufname"].ToString().Trim();
                var excelRow = excelData.Rows[i]["ExcelRow"].ToString().Trim();
                var foundSupplier = false;

                progressEvent.Descrip1 = string.Format("Processing {0}/{1} entries", Convert.ToString(i + 1), excelData.Rows.Count);
                progressEvent.Status1 = i + 1;
                RaiseProgressEvent(progressEvent);

                // check for data corruption in row
                if ((mfrcode.Length < 11) &&
                    (manufname != string.Empty && manufname.Length < 31) &&
                    (abbrmanufname != string.Empty && abbrmanufname.Length < 21))
                {
                    // Reached only when the row passes the length checks: code of at most 10
                    // characters (an empty code also passes), full name of 1 to 30 and
                    // abbreviation of 1 to 20 characters. The stored suppliers are scanned
                    // linearly, and the first exact code match ends the scan through one of the
                    // breaks below.
                    for (var suppliercounter = 0; suppliercounter < suppl.Rows.Count; suppliercounter++)
                    {
                        var supplCode = suppl.Rows[suppliercounter]["SupplCode"].ToString().Trim();
                        var abbrevSupplName = suppl.Rows[suppliercounter]["AbbrevSupplName"].ToString().Trim();
                        var fullName = suppl.Rows[suppliercounter]["FullName"].ToString().Trim();

                        // Codes must match exactly after trimming on both sides; a code differing
                        // only in case counts as a new supplier.
                        if (supplCode.Equals(mfrcode, StringComparison.InvariantCulture))
                        {
                            foundSupplier = true;
                            // If either stored name is blank, both are overwritten from the sheet
                            // without asking the user, and the row is counted as updated.
                            if (abbrevSupplName.Equals(string.Empty) || fullName.Equals(string.Empty))
                            {
                                ActiveLog.LogMessage(string.Format("The supplier {0} has obtained te following supplier names: {1}, {2}.", mfrcode, abbrmanufname, manufname));
                                // Single quotes are doubled because the code is embedded in a
                                // quoted DataTable filter expression. The copy always contains the
                                // row, since it was copied from suppl.
                                var foundsuppliers = copySuppl.Select(string.Format("SupplCode= '{0}'", supplCode.Replace("'", "''")));
                                // The chained assignment writes the sheet name into the saved
                                // copy, the lookup row and the local variable. The local update
                                // makes the comparison below succeed, so a row that was just
                                // filled in raises no question.
                                foundsuppliers[0]["FullName"] = suppl.Rows[suppliercounter]["FullName"] = fullName = manufname;
                                foundsuppliers[0]["AbbrevSupplName"] = suppl.Rows[suppliercounter]["AbbrevSupplName"] = abbrevSupplName = abbrmanufname;
                                updated++;
                            }

                            // Example: stored "ACME Ltd"/"ACME" and sheet "ACME Ltd"/"ACME" match,
                            // so nothing is recorded. Sheet "ACME Limited"/"ACME" would be
                            // recorded as a full-name question.
                            if (fullName.Equals(manufname, StringComparison.InvariantCulture) && abbrevSupplName.Equals(abbrmanufname, StringComparison.InvariantCulture))
                            {
                                break;
                            }

                            // The sheet row number travels with the question, so the user can find
                            // the line in the file.
                            InsertAlteredRowInformation(mfrcode, manufname, fullName, abbrmanufname, abbrevSupplName, excelRow, table);
                            break;
                        }
                    }

                    // No stored code matched, so the sheet row becomes a new supplier in the saved
                    // copy and is counted as imported.
                    if (!foundSupplier)
                    {
                        ActiveLog.LogMessage(string.Format("The supplier {0}, {1}, {2} has been added to the database.", mfrcode, abbrmanufname, manufname));
                        imported++;
                        // Columns are filled by position, which relies on the supplier table
                        // ordering code, abbreviated name and full name as its first three
                        // columns.
                        var newRow = copySuppl.NewRow();
                        newRow[0] = mfrcode;
                        newRow[1] = abbrmanufname;
                        newRow[2] = manufname;
                        copySuppl.Rows.Add(newRow);
                    }
                }
                else
                {
                    // Each corrupt row shows its own OK dialog and is counted as an error; the
                    // rest of the file is still processed.
                    msg = string.Format("Row {0} in import file is corrupt.", excelRow);
                    ActiveLog.LogMessage(msg);
                    var decision = new DecisionEventArgs("Import file corrupt", msg, DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(decision);
                    totalErrors++;
                }

                // Counts every row after duplicate removal, whether valid or corrupt, for the
                // "Read from file" total.
                totalRead++;
            }

            // notify user of progress
            progressEvent.Descrip1 = string.Format("Saving data to database.");
            RaiseProgressEvent(progressEvent);

            // New suppliers and filled blanks are saved here, before the user is asked about
            // changed names.
            baseTableBus.SaveAbbrevSuppl(supplDataset, false);

            if (table.Rows.Count > 0)
            {
                // raise decisionevent
                var decision = new DecisionEventArgs("Import Abbreviated Suppliers", true, table);
                // The handler shows the question table and is expected to set the Update column on
                // rows the user accepts; no dialog appears when nothing differs.
                RaiseDecisionEvent(decision);
            }

            foreach (var dataRow in table.Rows)
            {
                // Update starts as false in every row, so only rows the user ticked are written;
                // ToString followed by Convert.ToBoolean parses the stored "True" or "False".
                if (Convert.ToBoolean(((DataRow)dataRow)["Update"].ToString()))
                {
                    baseTableBus.UpdateAbbrevSuppl((DataRow)dataRow);
                    ActiveLog.LogMessage(
                        string.Format(
                            "The abbrevated supplier name {0} and the full supplier name {1} of supplier {2} have been changed into {3} and {4}.",
                            ((DataRow)dataRow)["origabbrmanufname"],
                            ((DataRow)dataRow)["origmanufname"],
                            ((DataRow)dataRow)["mfrcode"],
                            ((DataRow)dataRow)["abbrmanufname"],
                            ((DataRow)dataRow)["manufname"]));
                    // Shares the counter with blank fills, so "Rows updated" covers both automatic
                    // fills and confirmed changes.
                    updated++;
                }
            }

            ActiveLog.LogMessage("Import Abbreviated Name imported correctly");

            // notify user of progress
            progressEvent.Descrip1 = "Finished importing Abbreviated suppliers.";
            RaiseProgressEvent(progressEvent);

            // Both tables are disposed before the summary, so neither may be used after this
            // point.
            suppl.Dispose();
            excelData.Dispose();

            // Placeholder {0} is the line break, used twice after the heading and before each
            // count.
            msg = string.Format(
                "Abbreviated supplier import completed." + "{0}" + "{0}" + "Read from file:      " + "{1}" + "{0}" + "Rows imported:  " + "{2}" + "{0}" + "Rows updated:  " + "{3}" + "{0}" + "Row errors:  " + "{4}", 
                Environment.NewLine,
                totalRead,
                imported,
                updated,
                totalErrors);

            var saveDecision = new DecisionEventArgs("Import Abbreviated suppliers", msg, DecisionEventArgs.CYButtons.OK);
            RaiseDecisionEvent(saveDecision);

            // The caller gets the log path to show or open; the summary has already been shown.
            return ActiveLog.LogFileLocation;
        }

        /// <summary>
        /// Builds the empty question table. Question is the text shown to the user, the hidden
        /// columns carry the code and the old and new names for UpdateAbbrevSuppl, and Update holds
        /// the user's yes or no.
        /// </summary>
        private static DataTable GetAlteredRecordsDatatableStructure()
        {
            var result = new DataTable { TableName = "AbbreviatedManuf" };

            result.Columns.Add("Question", typeof(String));
            result.Columns.Add("mfrcode", typeof(String));
            // The data columns are mapped as Hidden, so only Question and Update remain as visible
            // columns.
            result.Columns["mfrcode"].ColumnMapping = MappingType.Hidden;
            result.Columns.Add("manufname", typeof(String));
            result.Columns["manufname"].ColumnMapping = MappingType.Hidden;
            result.Columns.Add("abbrmanufname", typeof(String));
            result.Columns["abbrmanufname"].ColumnMapping = MappingType.Hidden;
            result.Columns.Add("origmanufname", typeof(String));
            result.Columns["origmanufname"].ColumnMapping = MappingType.Hidden;
            result.Columns.Add("origabbrmanufname", typeof(String));
            result.Columns["origabbrmanufname"].ColumnMapping = MappingType.Hidden;
            result.Columns.Add("Update", typeof(bool));
            result.Columns["Update"].Caption = "Update Yes / No";

            return result;
        }

        /// <summary>
        /// Adds one question row, choosing its wording from which of the two names differs. The
        /// caller only invokes this when at least one name differs, so exactly one of the three
        /// conditions below sets Question.
        /// </summary>
        private void InsertAlteredRowInformation(string mfrcodeFromExcel, string manufnameFromExcel, string manufnameFromDatabase, string abbrmanufnameFromExcel, string abbrmanufnameFromDatabase, string rowFromExcel, DataTable alteredRecords)
        {
            var rowEntry = alteredRecords.NewRow();
            rowEntry["mfrcode"] = mfrcodeFromExcel;
            rowEntry["manufname"] = manufnameFromExcel;
            rowEntry["origmanufname"] = manufnameFromDatabase;
            rowEntry["abbrmanufname"] = abbrmanufnameFromExcel;
            rowEntry["origabbrmanufname"] = abbrmanufnameFromDatabase;
            // Defaults to no, so a question left unanswered never causes an update.
            rowEntry["Update"] = false;

            // Example: stored "ACME Ltd"/"ACME" and sheet "ACME Limited"/"ACME" select this first
            // wording, about the full name only.
            if (manufnameFromDatabase != manufnameFromExcel && abbrmanufnameFromDatabase == abbrmanufnameFromExcel)
            {
                rowEntry["Question"] = string.Format("Excel file row {0} Do you want to update the full supplier name from: {1} to: {2}, of supplier: {3}?", rowFromExcel, manufnameFromDatabase, manufnameFromExcel, mfrcodeFromExcel);
            }

            if (manufnameFromDatabase == manufnameFromExcel && abbrmanufnameFromDatabase != abbrmanufnameFromExcel)
            {
                rowEntry["Question"] = string.Format("Excel file row {0} Do you want to update the abbreviated supplier name from: {1} to: {2}, of supplier: {3}?", rowFromExcel, abbrmanufnameFromDatabase, abbrmanufnameFromExcel, mfrcodeFromExcel);
            }

            if (manufnameFromDatabase != manufnameFromExcel && abbrmanufnameFromDatabase != abbrmanufnameFromExcel)
            {
                rowEntry["Question"] = string.Format("Excel file row {0} Do you want to update the abbreviated supplier name from: {1} to: {2}, and the full supplier name from: {3} to: {4},  of supplier: {5}?", rowFromExcel, abbrmanufnameFromDatabase, abbrmanufnameFromExcel, manufnameFromDatabase, manufnameFromExcel, mfrcodeFromExcel);
            }

            alteredRecords.Rows.Add(rowEntry);
        }

        /// <summary>
        /// Imports a datatable with abbreviated suppliers, based on an excel import file
        /// </summary>
        /// <param name="path">import file path with which to build abbreviated supplier primewise category list</param>
        /// <returns>datatable with abbreviated suppliers from excel import file</returns>
        private DataTable ImportAbbreviatedSuppXLS(string path)
        {
            string supplCode = string.Empty;
            string fullSupplName = string.Empty;
            string abbrevSupplName = string.Empty;
            // The scanned sheet is read as a two-dimensional value array through GetValue(row,
            // column), with the header on row 2 and data from row 5 in columns 1 to 3.
            var dt = ExcelScanSpreadsheets(path);

            try
            {
                // Headers are compared after trimming and lowering, so "MFR Code " is accepted;
                // any mismatch rejects the whole file with a null result.
                if (dt.GetValue(2, 1).ToString().Trim().ToLowerInvariant() != "mfr code")
                {
                    var decision = new DecisionEventArgs("Import Abbreviated suppliers", "Wrong or corrupt file or header format. Expecting 'mfr code', 'manufacturer name' and 'abbrev. mfr name'.", DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(decision);
                    return null;
                }

                if (dt.GetValue(2, 2).ToString().Trim().ToLowerInvariant() != "manufacturer name")
                {
                    var decision = new DecisionEventArgs("Import Abbreviated suppliers", "Wrong or corrupt file or header format. Expecting 'mfr code', 'manufacturer name' and 'abbrev. mfr name'.", DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(decision);
                    return null;
                }

                if (dt.GetValue(2, 3).ToString().Trim().ToLowerInvariant() != "abbrev. mfr name")
                {
                    var decision = new DecisionEventArgs("Import Abbreviated suppliers", "Wrong or corrupt file or header format. Expecting 'mfr code', 'manufacturer name' and 'abbrev. mfr name'.", DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(decision);
                    return null;
                }
            }
            catch 
            {
                // Any exception during the header check, such as a missing header cell whose
                // ToString fails, is reported as a wrong format instead of being passed on.
                var decision = new DecisionEventArgs("Import Abbreviated suppliers", "Wrong or corrupt file or header format. Expecting 'mfr code', 'manufacturer name' and 'abbrev. mfr name'.", DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(decision);
                return null;
            }

            // ExcelRow keeps the sheet row number, so messages about a corrupt row can point to
            // the line in the file.
            var dtRes = new DataTable();
            dtRes.Columns.Add("mfrcode");
            dtRes.Columns.Add("manufname");
            dtRes.Columns.Add("abbrmanufname");
            dtRes.Columns.Add("ExcelRow", typeof(int));

            DataRow dr;
            // Data rows start at sheet row 5, just after the header on row 2.
            var row = 5;
            var colBase = 1;
            var colBaseDescrip = 2;
            var colBaseName = 3;
            var rowCount = 0;
            // The loop runs row up to and including the length of the first dimension, with the
            // same row numbering used for the header cells.
            var maxRow = dt.GetLength(0);

            try
            {
                while (maxRow >= row)
                {
                    // Rows with any of the three cells missing are skipped without a message, and
                    // reading continues to the last row, so gaps in the sheet do not end the
                    // import.
                    if (dt.GetValue(row, colBase) != null && dt.GetValue(row, colBaseDescrip) != null && dt.GetValue(row, colBaseName) != null)
                    {
                        supplCode = dt.GetValue(row, colBase).ToString().Trim();
                        fullSupplName = dt.GetValue(row, colBaseDescrip).ToString().Trim();
                        abbrevSupplName = dt.GetValue(row, colBaseName).ToString().Trim();

                        dr = dtRes.NewRow();
                        dr["mfrcode"] = supplCode;
                        dr["manufname"] = fullSupplName;
                        dr["abbrmanufname"] = abbrevSupplName;
                        dr["ExcelRow"] = row;
                        dtRes.Rows.Add(dr);
                    }

                    rowCount++;
                    // Equivalent to advancing row by one: row 5 becomes 6, then 7, and so on.
                    row = 5 + rowCount;
                }
            }
            catch
            {
                // Errors while reading data rows are not caught here and reach the caller of
                // ImportAbbrevSupp.
                throw;
            }

            return dtRes;
        }

        #endregion Import abbrevated supplier methods

        #region Import spirlist methods

        /// <summary>
        /// Validates every sheet row against the mandatory fields and their maximum lengths, builds
        /// a new Spir for each valid row and passes it to CheckAndSaveSpir. That method decides
        /// whether to insert, overwrite or ask for another purchase order number. The counters
        /// nRowsInserted, nRowsUpdated and nRowsNotInserted are read for the summary but not reset
        /// by this method.
        /// </summary>
        public string ImportSpirList(string path, string projectCode, long usercode)
        {
            var entriesPresent = 0;

            if (File.Exists(path + ".log"))
            {
                File.Delete(path + ".log");
            }

            ActiveLog = new FileLogger(path + ".log");
            ActiveLog.LogMessage("Import SPIR list");
            // spirBus logs into the same file as this import, so all messages of the run end up
            // together.
            spirBus.ActiveLog = ActiveLog;
            var progressEvent = new ProgressEventArgs(string.Empty, "Reading xls file...", string.Empty, 0, 0, 0, 0, true);
            RaiseProgressEvent(progressEvent);

            // Calls the private overload, which reads the sheet through Excel.
            var dt = ImportSpirList(path);

            if (dt == null)
            {
                // A rejected header returns an empty string and leaves the new log with only its
                // opening message.
                return string.Empty;
            }

            progressEvent.Descrip1 = "Processing entries..";
            progressEvent.Statusmax1 = dt.Rows.Count;
            progressEvent.Marque = false;
            RaiseProgressEvent(progressEvent);

            var importErrorsOccurred = false;

            for (var rowIndex = 0; rowIndex < dt.Rows.Count; rowIndex++)
            {
                // All errors of a row are collected before deciding, so the log names every faulty
                // field at once rather than only the first.
                bool rowContainsErrors = false;
                StringBuilder errorStringBuilder = new StringBuilder();

                var companyName = dt.Rows[rowIndex]["CompanyName"].ToString().Trim();
                // The limits after trimming are company name 1 to 30, purchase order description 1
                // to 40 and purchase order number 1 to 30 characters.
                if (String.IsNullOrEmpty(companyName))
                {
                    errorStringBuilder.AppendLine("Companyname is empty, but is mandatory.");
                    rowContainsErrors = true;
                }
                else if (companyName.Length > 30)
                {
                    errorStringBuilder.AppendLine(String.Format("Companyname is too long (max {0}): {1}. ", 30, companyName));
                    rowContainsErrors = true;
                }
                var spirDescrip = dt.Rows[rowIndex]["PurchaseOrderDescription"].ToString().Trim();
                if (String.IsNullOrEmpty(spirDescrip))
                {
                    errorStringBuilder.AppendLine("PO description is empty, but is mandatory.");
                    rowContainsErrors = true;
                }
                else if (spirDescrip.Length > 40)
                {
                    errorStringBuilder.AppendLine(String.Format("PO description is too long (max {0}): {1}. ", 40, spirDescrip));
                    rowContainsErrors = true;
                }
                var poNumber = dt.Rows[rowIndex]["PurchaseOrderNumber"].ToString().Trim();
                if (String.IsNullOrEmpty(poNumber))
                {
                    errorStringBuilder.AppendLine("PO number is empty, but is mandatory.");
                    rowContainsErrors = true;
                }
                else if (poNumber.Length > 30)
                {
                    errorStringBuilder.AppendLine(String.Format("PO number is too long (max {0}): {1}. ", 30, poNumber));
                    rowContainsErrors = true;
                }

                if (!rowContainsErrors)
                {
                    // SupplRef and SparePartAdvisor always get "-" on import, and ProjectCode and
                    // UserCode come from the caller for every row.
                    var mySpir = new Spir
                    {
                        ProjectCode = projectCode,
                        UserCode = usercode,
                        SpirDescrip = spirDescrip,
                        PurchaseOrder = poNumber,
                        SupplRef = "-",
                        SparePartAdvisor = "-"
                    };

                    // Set before ProcessCompany so that any messages it writes land in this
                    // import's log.
                    baseTableBus.ActiveLog = ActiveLog; // Set logger
                    // The company name from the sheet is resolved through ProcessCompany, and its
                    // result becomes the equipment supplier of the SPIR.
                    mySpir.EquipmSuppl = baseTableBus.ProcessCompany(companyName);
                    mySpir.IsNew = true;
                    // IsNew is always true here, which sends the SPIR through the uniqueness rules
                    // in CheckAndSaveSpir.
                    CheckAndSaveSpir(mySpir);
                }
                else
                {
                    // Row was not properly filled in, so log that information
                    ActiveLog.LogMessage(String.Format("Error on line {0}: {1}", rowIndex + 5, errorStringBuilder));
                    nRowsNotInserted++;
                }

                // notify user of progress
                entriesPresent++;
                progressEvent.Descrip1 = "Processing entries: " + entriesPresent + "/" + dt.Rows.Count;
                progressEvent.Status1 = entriesPresent;
                RaiseProgressEvent(progressEvent);
                // Only rows that failed validation set the flag; rows skipped inside
                // CheckAndSaveSpir do not change the final log message.
                if (rowContainsErrors)
                    importErrorsOccurred = true;
            }
            progressEvent.Descrip1 = "Finished importing SPIR list.";
            RaiseProgressEvent(progressEvent);
            
            // Show results and release memory
            if (importErrorsOccurred)
                ActiveLog.LogMessage("Import SPIR list imported with errors.");
            else
                ActiveLog.LogMessage("Import SPIR list imported correctly");

            dt.Dispose();

            // Rows read counts every table row, valid or not, while the other three counts come
            // from the shared counters updated during validation and saving.
            var msg = string.Format("SPIR import completed." + Environment.NewLine + Environment.NewLine + "Rows read from file:      " + entriesPresent + Environment.NewLine + "Rows updated: " + nRowsUpdated + Environment.NewLine + "Rows imported: " + nRowsInserted + Environment.NewLine + "Not Imported:  " + nRowsNotInserted);
            var saveDecision = new DecisionEventArgs("Import SPIR list", msg, DecisionEventArgs.CYButtons.OK);
            RaiseDecisionEvent(saveDecision);

            return ActiveLog.LogFileLocation;
        }

        /// <summary>
        /// Saves the spir if purchase order is unique
        /// </summary>
        /// <param name="mySpir">Spir to save</param>
        private void CheckAndSaveSpir(Spir mySpir)
        {
            // Both checks use the purchase order number the SPIR has on entry. The equipment count
            // decides whether an existing SPIR with the same purchase order may be overwritten.
            bool isUnique = spirBus.PurchaseOrderUnique(mySpir);
            int numberOfEquipmentLimked = equipmentBus.EquipmentCount(mySpir.PurchaseOrder, mySpir.ProjectCode);
            
            // SPIR is new
            if(mySpir.IsNew)
            {
                // A unique purchase order is saved as a new SPIR and counted as inserted.
                if (isUnique)
                {
                    mySpir = spirData.Save(mySpir);
                    nRowsInserted++;
                }
                else if (!isUnique && numberOfEquipmentLimked == 0)
                {
                    //If po is not unique and there is no equipment linked to booking number
                    //then overwrite spir
                    ActiveLog.LogMessage("Purchase order without equipment found, overwriting SPIR");

                    // in order to overwrite, mark spir no longer as new
                    mySpir.IsNew = false;
                    // Marking the SPIR as not new and giving it the existing SpirID makes Save
                    // overwrite that record. If the lookup returns -1, nothing is saved and no
                    // counter changes.
                    mySpir.SpirID = spirBus.GetSPirWithPurchaseOrderUnique(mySpir);
                    if (mySpir.SpirID != -1)
                    {
                        mySpir = spirData.Save(mySpir);
                        nRowsUpdated++;
                    }
                }
                else if (!isUnique && numberOfEquipmentLimked != 0)
                {
                    ActiveLog.LogMessage("Purchase order with equipment found, cannot overwrite SPIR");
                    // Linked equipment blocks an overwrite, so the user is asked for a new number
                    // until one is unique or the user aborts.
                    while (!isUnique)
                    {
                        var decision = new DecisionEventArgs(
                            "Import spir list", "Purchase Order number already exists."
                                + Environment.NewLine + "Please fill in another purchase order number", true, mySpir.PurchaseOrder);
                        RaiseDecisionEvent(decision);
                        // Any answer other than Ok or Cancel leaves the purchase order unchanged,
                        // and the loop asks again.
                        switch (decision.Answer)
                        {
                            case "Ok":
                                // The length is checked on the trimmed text, but the accepted
                                // value is stored as entered; a number that is too long keeps the
                                // old one and the loop asks again.
                                if (decision.TextBoxText.Trim().Length > 30)
                                {
                                    var dec = new DecisionEventArgs(Application.ProductName, "Purchase order cannot be longer than 30 characters.", DecisionEventArgs.CYButtons.OK);
                                    RaiseDecisionEvent(dec);
                                    break;
                                }
                                else { 
                                    mySpir.PurchaseOrder = decision.TextBoxText;
                                }
                                break;
                            case "Cancel":
                                // Cancel only asks whether to abort. No keeps the loop going with
                                // the same purchase order.
                                decision = new DecisionEventArgs("Import SPIR list", "Do you want to abort the import?", DecisionEventArgs.CYButtons.YesNo);
                                RaiseDecisionEvent(decision);
                                switch (decision.Answer)
                                {
                                    case "Yes":
                                        ActiveLog.LogMessage("Import SPIR list aborted by user.");
                                        // Returns without saving this SPIR and without changing
                                        // any counter.
                                        return;
                                    case "No":
                                        break;
                                }

                                break;
                        }

                        // Uniqueness is checked again after every answer, because only a unique
                        // number ends the loop.
                        isUnique = spirBus.PurchaseOrderUnique(mySpir);
                    }
                    // Reached only once the purchase order is unique, so the SPIR is saved as new
                    // and counted as inserted.
                    mySpir = spirData.Save(mySpir);
                    nRowsInserted++;
                }
            }
            else
            {
                mySpir = spirData.Save(mySpir);
                nRowsNotInserted++;
            }
        }

        /// <summary>
        /// Imports a datatable with spirs, based on an excel import file
        /// </summary>
        /// <param name="path">import file path with which to build spirlist</param>
        /// <returns>datatable with spirs from excel import file</returns>
        private DataTable ImportSpirList(string path)
        {
            // Starts an Excel instance through COM and opens the workbook read-only. The first
            // data row is read from the active sheet, not from a sheet chosen by name.
            var excelObj = new _Excel.Application();

            // Load file
            var excelObjWorkBooks =
                excelObj.Workbooks.Open(
                    path, 0, true, 5, string.Empty, string.Empty, true, _Excel.XlPlatform.xlWindows, "\t", false, false, 0, true);

            // Active the first worksheet
            var excelObjWorkSheet = (_Excel.Worksheet)excelObjWorkBooks.ActiveSheet;

            // Verify if file format is correct, otherwise display message
            try
            {
                // The header cell on row 2, column 1 is trimmed and lowered before comparison.
                var headerCheckCompanyName = ((_Excel.Range)excelObjWorkSheet.Cells[2, 1]).Value2.ToString().Trim().ToLowerInvariant();
                // The check passes when the cell equals any one of the three texts, for example
                // "Company Name"; only a cell matching none of them is rejected.
                if (!headerCheckCompanyName.Equals("company name")
                    && !headerCheckCompanyName.Equals("po (spir) description")
                    && !headerCheckCompanyName.Equals("purch order no"))
                {
                    ActiveLog.LogMessage("Wrong or corrupt file or header format.");
                    var decision = new DecisionEventArgs("Import SPIR list", "Wrong or corrupt file or header format. Expecting, 'company name', 'po (spir) description' or 'purch order no'.", DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(decision);
                    return null;
                }
            }
            catch (Exception exep)
            {
                // An empty header cell makes Value2 null, and the failing ToString lands here as a
                // wrong format.
                var decision = new DecisionEventArgs("Import SPIR list", "Wrong or corrupt file or header format.", DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(decision);
                return null;
            }


            // The rows are kept as text; ExcelRow keeps the sheet row number of each entry.
            var spirListImportDatatable = new DataTable();
            spirListImportDatatable.Columns.Add("CompanyName");
            spirListImportDatatable.Columns.Add("PurchaseOrderDescription");
            spirListImportDatatable.Columns.Add("PurchaseOrderNumber");
            spirListImportDatatable.Columns.Add("ExcelRow", typeof(int));


            // Reading starts at sheet row 5, and each cell is taken as its raw Value2.
            var rowIndex = 5;
            var rowCount = 0;
            try
            {
                object companyName = GetValueFromExcelCell(excelObjWorkSheet, rowIndex, 1);
                object spirDescrip = GetValueFromExcelCell(excelObjWorkSheet, rowIndex, 2);
                object poNumber = GetValueFromExcelCell(excelObjWorkSheet, rowIndex, 3);
                
                // Sheet row 5 is always added, even if it is blank. Reading stops at the first
                // later row whose three cells are all empty, so rows 5 to 7 filled and row 8 empty
                // give three rows. A row with only some cells filled is kept with empty strings
                // and fails validation later.
                do
                {
                    AddSpirListRow(
                        spirListImportDatatable, 
                        rowIndex, 
                        companyName == null ? string.Empty : companyName.ToString(), 
                        spirDescrip == null ? string.Empty : spirDescrip.ToString(),
                        poNumber == null ? string.Empty : poNumber.ToString());

                    rowCount++;
                    rowIndex = 5 + rowCount;

                    companyName = GetValueFromExcelCell(excelObjWorkSheet, rowIndex, 1);
                    spirDescrip = GetValueFromExcelCell(excelObjWorkSheet, rowIndex, 2);
                    poNumber = GetValueFromExcelCell(excelObjWorkSheet, rowIndex, 3);
                }
                while (companyName != null || spirDescrip != null || poNumber != null);
            }
            finally
            {
                // Quits Excel and releases the application COM object even when reading fails;
                // GC.Collect helps free the remaining COM wrappers.
                excelObj.Quit();
                if (System.Runtime.InteropServices.Marshal.IsComObject(excelObj)) System.Runtime.InteropServices.Marshal.ReleaseComObject(excelObj);
                GC.Collect();
            }
            return spirListImportDatatable;
        }

        private object GetValueFromExcelCell(_Excel.Worksheet worksheet, int rowIndex, int columnIndex)
        {
            // Value2 returns the raw cell value without currency or date conversion, and null for
            // an empty cell, which is what ends the reading loop.
            return ((_Excel.Range)worksheet.Cells[rowIndex, columnIndex]).Value2;
        }

        private void AddSpirListRow(DataTable table, int originalExcelRowIndex, string companyName, string purchaseOrderDescription, string purchaseOrderNumber)
        {
            // Appends one row with the three texts and the sheet row it came from.
            var newRow = table.NewRow();
            newRow["CompanyName"] = companyName;
            newRow["PurchaseOrderDescription"] = purchaseOrderDescription;
            newRow["PurchaseOrderNumber"] = purchaseOrderNumber;
            newRow["ExcelRow"] = originalExcelRowIndex;
            table.Rows.Add(newRow);
        }
        #endregion Import spirlist methods
    }
}

/*
 * Reads spare part and currency spreadsheets into DataTables and writes supplier edits back to
 * stored spare parts and their advices. Each reader gets a cell array from ExcelScanSpreadsheets,
 * indexed from 1. It checks fixed header cells in row 1, then copies selected columns of each
 * later row into string columns plus an ExcelRow number, dropping rows whose key cells are empty.
 * ImportSparePartInformation_Suppl drives the supplier flow: it opens a fresh log beside the file,
 * loads rows through ImportSparePartInfoXLS_Suppl, validates each row, and saves through the spare
 * part and advice bus objects. Progress and decision events report to the user, and the log file
 * path is returned.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Espir_Properties;
using Rentetix.Loggers;

namespace ObmeRex
{
    public partial class ImportBaseTables : BaseBus
    {
        /// <summary>
        /// Builds a table from a sheet whose headers sit in row 1, column 1 and column 5, with data
        /// from row 3. Text values are trimmed and cut to fixed maximum lengths here, rather than
        /// rejected. Returns null after raising a decision event when the header cells are missing
        /// or wrong.
        /// </summary>
        private DataTable ImportSparePartInfoXLS_Advisor(string path)
        {
            // Stays null on every header failure path, so callers can test for null to tell a
            // rejected file from an empty one.
            DataTable xlsTable = null;


            // Read the Excel File
            Array myValues = ExcelScanSpreadsheets(path);

            // Reading the header cells can throw, for example if the array has fewer than five
            // columns. The guard turns that into the same header message instead of an exception.
            try
            {
                if (myValues.GetValue(1, 1) == null || myValues.GetValue(1, 5) == null)
                {
                    DecisionEventArgs d = new DecisionEventArgs("Import spare part information", "Wrong or corrupt file or header format.", DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(d);
                    return null;
                }
            }
            catch
            {
                // Reached when reading either header cell throws. The user sees the same message
                // as for an empty header cell, and nothing is read.
                DecisionEventArgs d = new DecisionEventArgs("Import spare part information", "Wrong or corrupt file or header format.", DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(d);
                return null;
            }



            // The comparison trims and lower-cases the cell first, so " SPIR ID (Do Not Change) "
            // is accepted as a match.
            if (myValues.GetValue(1, 1).ToString().Trim().ToLower() != "spir id (do not change)")
            {
                DecisionEventArgs d = new DecisionEventArgs("Import spare part Information", "Wrong or corrupt file or header format. Expecting 'spir id (do not change)'", DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(d);
                return null;
            }

            // The spare part id header is expected in column 5 in this layout, whereas the
            // supplier layout below expects it in column 6.
            if (myValues.GetValue(1, 5).ToString().Trim().ToLower() != "spare part id (do not change)")
            {
                DecisionEventArgs d = new DecisionEventArgs("Import spare part information", "Wrong or corrupt file or header format. Expecting 'spare part id (do not change)'", DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(d);
                return null;
            }

            // Every column except ExcelRow is an untyped string column. Callers read them back
            // with ToString and parse them themselves.
            xlsTable = new DataTable();

            xlsTable.Columns.Add("strSpirID");
            xlsTable.Columns.Add("strSparePartID");
            xlsTable.Columns.Add("strDimension");
            xlsTable.Columns.Add("strMaterial");
            xlsTable.Columns.Add("strHazardous");
            xlsTable.Columns.Add("strShellLife");
            xlsTable.Columns.Add("strUserDef1");
            xlsTable.Columns.Add("strUserDef2");
            xlsTable.Columns.Add("strArticleNumber");
            xlsTable.Columns.Add("strSparePartIndicator");
            xlsTable.Columns.Add("strMaterialGroup");
            xlsTable.Columns.Add("strAdvCom");
            xlsTable.Columns.Add("strAdvInit");
            xlsTable.Columns.Add("strAdvNorm");
            xlsTable.Columns.Add("strOrderQ");
            xlsTable.Columns.Add("strMinimalStock");
            xlsTable.Columns.Add("strEmergencyStock");
            xlsTable.Columns.Add("epcCommission");
            xlsTable.Columns.Add("epcInitial");
            xlsTable.Columns.Add("epcNormalOperation");
            xlsTable.Columns.Add("epcArticleNumber");
            xlsTable.Columns.Add("sapMMArticleNumber");
            xlsTable.Columns.Add("SparePartReviewComments");
            // ExcelRow keeps the sheet row number of each kept row, so later messages can point at
            // the source line even though rows with empty keys are dropped.
            xlsTable.Columns.Add("ExcelRow", typeof(int));



            // Row 1 holds the headers and row 2 is never read; data starts at row 3.
            int r = 3; // Startrow or record   
            int i = 0; // Itteration
            // The array is indexed from 1, so its first dimension's length is used as the last row
            // index. The loop covers rows 3 to m, and with m below 3 the table comes back empty.
            int m = myValues.GetLength(0);

            // Despite its name, the flag becomes true when either key cell (column 1 or column 5)
            // is empty, not only when every cell is.
            bool allnull = false;
            string strSpirID, strSparePartID,
                strDimension,
                strMaterial,
                strHazardous,
                strShellLife,
                strUserDef1,
                strUserDef2,
                strArticleNumber,
                strSparePartIndicator,
                strMaterialGroup,
                strAdvCom,
                strAdvInit,
                strAdvNorm,
                strOrderQ,
                strMinimalStock,
                strEmergencyStock,
                epcRecCom,
                epcRecInit,
                epcRecNormal,
                epcArticlenumber,
                sapMmArticleNumber,
                sparePartReviewComments;

            try
            {
                while (m >= r)
                {
                    // Every field is reset at the top of each pass, so a blank cell yields an
                    // empty string instead of the previous row's value.
                    allnull = false;
                    strSpirID = string.Empty; strSparePartID = string.Empty;
                    strDimension = string.Empty;
                    strMaterial = string.Empty;
                    strHazardous = string.Empty;
                    strShellLife = string.Empty;
                    strUserDef1 = string.Empty;
                    strUserDef2 = string.Empty;
                    strMaterialGroup = string.Empty;
                    strSparePartIndicator = string.Empty;
                    strArticleNumber = string.Empty;
                    strOrderQ = string.Empty;
                    strEmergencyStock = string.Empty;
                    strMinimalStock = string.Empty;
                    strAdvCom = string.Empty;
                    strAdvInit = string.Empty;
                    strAdvNorm = string.Empty;
                    epcRecInit = string.Empty;
                    epcRecCom = string.Empty;
                    epcRecNormal = string.Empty;
                    epcArticlenumber = string.Empty;
                    sapMmArticleNumber = string.Empty;
                    sparePartReviewComments = string.Empty;

                    // Column 1 and column 5 are the only cells whose absence drops the row; all
                    // other cells are optional.
                    if (myValues.GetValue(r, 1) != null)
                        strSpirID = myValues.GetValue(r, 1).ToString();
                    else
                        allnull = true;
                    if (myValues.GetValue(r, 5) != null)
                        strSparePartID = myValues.GetValue(r, 5).ToString();
                    else
                        allnull = true;
                    // Optional columns are read from 13 to 21, 29 to 34 and 37 to 42; the columns
                    // in between are never read.
                    if (myValues.GetValue(r, 13) != null)
                        strDimension = myValues.GetValue(r, 13).ToString();
                    if (myValues.GetValue(r, 14) != null)
                        strMaterial = myValues.GetValue(r, 14).ToString();
                    if (myValues.GetValue(r, 15) != null)
                        strHazardous = myValues.GetValue(r, 15).ToString();
                    if (myValues.GetValue(r, 16) != null)
                        strShellLife = myValues.GetValue(r, 16).ToString();
                    if (myValues.GetValue(r, 17) != null)
                        strUserDef1 = myValues.GetValue(r, 17).ToString();
                    if (myValues.GetValue(r, 18) != null)
                        strUserDef2 = myValues.GetValue(r, 18).ToString();
                    if (myValues.GetValue(r, 19) != null)
                        strArticleNumber = myValues.GetValue(r, 19).ToString();
                    if (myValues.GetValue(r, 20) != null)
                        strSparePartIndicator = myValues.GetValue(r, 20).ToString();
                    if (myValues.GetValue(r, 21) != null)
                        strMaterialGroup = myValues.GetValue(r, 21).ToString();
                    if (myValues.GetValue(r, 29) != null)
                        strAdvCom = myValues.GetValue(r, 29).ToString();
                    if (myValues.GetValue(r, 30) != null)
                        strAdvInit = myValues.GetValue(r, 30).ToString();
                    if (myValues.GetValue(r, 31) != null)
                        strAdvNorm = myValues.GetValue(r, 31).ToString();
                    if (myValues.GetValue(r, 32) != null)
                        strOrderQ = myValues.GetValue(r, 32).ToString();
                    if (myValues.GetValue(r, 33) != null)
                        strMinimalStock = myValues.GetValue(r, 33).ToString();
                    if (myValues.GetValue(r, 34) != null)
                        strEmergencyStock = myValues.GetValue(r, 34).ToString();
                    if (myValues.GetValue(r, 37) != null)
                        epcRecCom = myValues.GetValue(r, 37).ToString();
                    if (myValues.GetValue(r, 38) != null)
                        epcRecInit = myValues.GetValue(r, 38).ToString();
                    if (myValues.GetValue(r, 39) != null)
                        epcRecNormal = myValues.GetValue(r, 39).ToString();
                    if (myValues.GetValue(r, 40) != null)
                        epcArticlenumber = myValues.GetValue(r, 40).ToString();
                    if (myValues.GetValue(r, 41) != null)
                        sapMmArticleNumber = myValues.GetValue(r, 41).ToString();
                    if (myValues.GetValue(r, 42) != null)
                        sparePartReviewComments = myValues.GetValue(r, 42).ToString();

                    // NewRow only creates a row with the table's schema; it joins the table
                    // further down, and only when both key cells were present.
                    System.Data.DataRow newRow = xlsTable.NewRow();

                    newRow["strSpirID"] = strSpirID.Trim();
                    newRow["strSparePartID"] = strSparePartID.Trim();
                    // Each limited field is trimmed and then cut to its limit. For example, a
                    // 45-character dimension keeps its first 32 characters, and a 10-character one
                    // is kept whole.
                    newRow["strDimension"] = (strDimension.Trim().Length > 32 ? strDimension.Trim().Substring(0, 32) : strDimension.Trim());
                    newRow["strMaterial"] = (strMaterial.Trim().Length > 40 ? strMaterial.Trim().Substring(0, 40) : strMaterial.Trim());
                    newRow["strHazardous"] = (strHazardous.Trim().Length > 40 ? strHazardous.Trim().Substring(0, 40) : strHazardous.Trim());
                    newRow["strShellLife"] = (strShellLife.Trim().Length > 18 ? strShellLife.Trim().Substring(0, 18) : strShellLife.Trim());
                    newRow["strUserDef1"] = (strUserDef1.Trim().Length > 255 ? strUserDef1.Trim().Substring(0, 255) : strUserDef1.Trim());
                    newRow["strUserDef2"] = (strUserDef2.Trim().Length > 255 ? strUserDef2.Trim().Substring(0, 255) : strUserDef2.Trim());
                    // Article number, indicator, material group and the three stock values are
                    // trimmed but not length-limited.
                    newRow["strArticleNumber"] = strArticleNumber.Trim();
                    newRow["strSparePartIndicator"] = strSparePartIndicator.Trim();
                    newRow["strMaterialGroup"] = strMaterialGroup.Trim();
                    newRow["strAdvCom"] = (strAdvCom.Trim().Length > 8 ? strAdvCom.Trim().Substring(0, 8) : strAdvCom.Trim());
                    newRow["strAdvInit"] = (strAdvInit.Trim().Length > 8 ? strAdvInit.Trim().Substring(0, 8) : strAdvInit.Trim());
                    newRow["strAdvNorm"] = (strAdvNorm.Trim().Length > 8 ? strAdvNorm.Trim().Substring(0, 8) : strAdvNorm.Trim());
                    newRow["strOrderQ"] = strOrderQ.Trim();
                    newRow["strMinimalStock"] = strMinimalStock.Trim();
                    newRow["strEmergencyStock"] = strEmergencyStock.Trim();
                    newRow["epcCommission"] = (epcRecCom.Trim().Length > 8 ? epcRecCom.Trim().Substring(0, 8) : epcRecCom.Trim());
                    newRow["epcInitial"] = (epcRecInit.Trim().Length > 8 ? epcRecInit.Trim().Substring(0, 8) : epcRecInit.Trim());
                    newRow["epcNormalOperation"] = (epcRecNormal.Trim().Length > 8 ? epcRecNormal.Trim().Substring(0, 8) : epcRecNormal.Trim());
                    newRow["epcArticleNumber"] = (epcArticlenumber.Trim().Length > 20 ? epcArticlenumber.Trim().Substring(0, 20) : epcArticlenumber.Trim());
                    newRow["sapMMArticleNumber"] = sapMmArticleNumber.Trim();
                    // Review comments are capped at 32767 characters by the same trim-then-cut
                    // rule.
                    newRow["SparePartReviewComments"] = (sparePartReviewComments.Trim().Length > 32767 ? sparePartReviewComments.Trim().Substring(0, 32767) : sparePartReviewComments.Trim());
                    // The sheet row number is stored even for rows that end up dropped, but only
                    // kept rows carry it onward.
                    newRow["ExcelRow"] = r;

                    // A dropped row still advances r below, so later rows keep their true sheet
                    // numbers.
                    if (!allnull)
                        xlsTable.Rows.Add(newRow);

                    i++;
                    // Recomputing r from the counter gives 3, 4, 5… which is the same as stepping
                    // r by one.
                    r = 3 + i;
                }

            }
            catch
            {
                // Any exception in the row loop propagates unchanged, for example an index past
                // the array's column count when the sheet has fewer than 42 columns. No partial
                // table is returned.
                throw;
            }
            return xlsTable;
        }

        /// <summary>
        /// Imports supplier edits from a sheet and returns the log file path. Rows are processed in
        /// order, and several checks stop the whole run with break instead of skipping one row.
        /// </summary>
        public string ImportSparePartInformation_Suppl(string path)
        {

            // Guard: the method refuses to run unless CurrentBuild reports a supplier build.
            if (!CurrentBuild.IsSupplierBuild)
                throw new InvalidOperationException("The ImportSparePartInformation_Suppl method should only be called in the Supplier Build context.");

            // nErrors counts rows that were not saved, including the row that stops the run.
            // nUnauthorized counts rows whose values were partly discarded but which still went on
            // to be saved.
            int nErrors = 0;
            int nUpdated = 0;
            int nUnauthorized = 0;
            int intSpirID;
            int intSparePartID;
            int recCom, recInit, recNorm;
            string strSpirID = string.Empty;
            string strSparePartID = string.Empty;
            string strDimension = string.Empty;
            string strSparePartMaterial = string.Empty;
            string strHazardous = string.Empty;
            string strShellLife = string.Empty;
            string strUserDef1 = string.Empty;
            string strSPdescription = string.Empty;
            string strOrigManufPartNo = string.Empty;
            string strOrigManufName = string.Empty;
            string strSupCom = string.Empty;
            string strSupInit = string.Empty;
            string strSupNorm = string.Empty;
            string strExcelRow = string.Empty;
            // Cache of the last loaded SPIR, reused while consecutive rows carry the same SpirID.
            Espir_Properties.Spir currentSpir = null;

            // Removes a log left at the same path by an earlier import of this file before the
            // logger is created there.
            if (System.IO.File.Exists(path + ".log"))
                System.IO.File.Delete(path + ".log");
            this.ActiveLog = new FileLogger(path + ".log");
            this.ActiveLog.LogMessage("Import spare part information");

            // First progress report, raised before the sheet is read; the per-row updates below
            // set Marque to false and fill in the counters.
            ProgressEventArgs p = new ProgressEventArgs(string.Empty, "Reading xls file...", string.Empty, 0, 0, 0, 0, true);
            RaiseProgressEvent(p);

            DecisionEventArgs d;
            // A null table means the reader already showed a header error, so only the log entry
            // is added before returning.
            DataTable xlsTable = ImportSparePartInfoXLS_Suppl(path);
            if (xlsTable == null)
            {
                this.ActiveLog.LogMessage("Wrong or corrupt file or header format");
                return this.ActiveLog.LogFileLocation;
            }

            for (int i = 0; i < xlsTable.Rows.Count; i++)
            {
                // Example text for the third of ten rows: "Processing entries: 3/10".
                p.Descrip1 = "Processing entries: " + Convert.ToString(i + 1) + "/" + xlsTable.Rows.Count;
                p.Marque = false;
                p.Status1 = i + 1;
                p.Statusmax1 = xlsTable.Rows.Count;
                RaiseProgressEvent(p);

                strSpirID = xlsTable.Rows[i]["strSpirID"].ToString().Trim();
                strSparePartID = xlsTable.Rows[i]["strSparePartID"].ToString().Trim();
                strDimension = xlsTable.Rows[i]["strDimension"].ToString().Trim();
                // The table's column is named strSparepartMaterial. DataTable column lookup by
                // name falls back to a case-insensitive match, so this read resolves to that
                // column.
                strSparePartMaterial = xlsTable.Rows[i]["strSparePartMaterial"].ToString().Trim();
                strHazardous = xlsTable.Rows[i]["strHazardous"].ToString().Trim();
                strShellLife = xlsTable.Rows[i]["strShellLife"].ToString().Trim();
                strUserDef1 = xlsTable.Rows[i]["strUserDef1"].ToString().Trim();
                strSPdescription = xlsTable.Rows[i]["strSPdescription"].ToString().Trim();
                strOrigManufPartNo = xlsTable.Rows[i]["strOrigManufPartNo"].ToString().Trim();
                strOrigManufName = xlsTable.Rows[i]["strOrigManufName"].ToString().Trim();
                strSupCom = xlsTable.Rows[i]["strSupCom"].ToString().Trim();
                strSupInit = xlsTable.Rows[i]["strSupInit"].ToString().Trim();
                strSupNorm = xlsTable.Rows[i]["strSupNorm"].ToString().Trim();

                // The row number is kept as text because it is used only inside messages.
                strExcelRow = xlsTable.Rows[i]["ExcelRow"].ToString().Trim();

                // Check if advice column and spareID is numbers
                if (!int.TryParse(strSpirID, out intSpirID))
                {
                    // A non-numeric SpirID ends the whole loop with break, not just this row.
                    // Later rows are neither checked nor saved, and rows saved before it stay
                    // saved.
                    d = new DecisionEventArgs("Import file corrupt", "Row " + strExcelRow + " in import file is corrupt (SpirID is not numeric)", DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(d);
                    nErrors++;
                    this.ActiveLog.LogMessage("SpirID in row " + strExcelRow + " is not numeric (SpirID = " + strSpirID + ")");
                    break;
                }
                // Same stop-the-run rule for a non-numeric spare part id.
                if (!int.TryParse(strSparePartID, out intSparePartID))
                {
                    d = new DecisionEventArgs("Import file corrupt", "Row " + strExcelRow + " in import file is corrupt (SparePartId is not numeric)", DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(d);
                    nErrors++;
                    this.ActiveLog.LogMessage("SparePartId in row " + strExcelRow + " is not numeric (SparePartId = " + strSparePartID + ")");
                    break;
                }

                // Further validation
                bool error = false;
                // An advice cell that is filled but not an integer, such as "12a", is cleared and
                // marks the row as failed. Empty cells pass this check; the parsed numbers
                // themselves are not used.
                if (strSupCom != string.Empty && !int.TryParse(strSupCom, out recCom))
                {
                    this.ActiveLog.LogMessage("is not inserted. Supplier commission advice is not a number: " + strSupCom);
                    strSupCom = string.Empty;
                    error = true;
                }
                if (strSupInit != string.Empty && !int.TryParse(strSupInit, out recInit))
                {
                    this.ActiveLog.LogMessage("is not inserted. Supplier initial advice is not a number: " + strSupInit);
                    strSupInit = string.Empty;
                    error = true;
                }
                if (strSupNorm != string.Empty && !int.TryParse(strSupNorm, out recNorm))
                {
                    this.ActiveLog.LogMessage("is not inserted. Supplier normal operation advice is not a number: " + strSupNorm);
                    strSupNorm = string.Empty;
                    error = true;
                }
                // Advices are all-or-none. Given "4", "" and "2", all three are cleared, the row
                // is logged and counted in nUnauthorized, and it is still saved with three empty
                // advices. A value cleared by the number checks above counts as empty here as
                // well.
                if (strSupCom == string.Empty || strSupInit == string.Empty || strSupNorm == string.Empty)
                {
                    if (strSupCom != string.Empty || strSupInit != string.Empty || strSupNorm != string.Empty)
                    {
                        strSupCom = string.Empty;
                        strSupInit = string.Empty;
                        strSupNorm = string.Empty;
                        AddToActiveLog("Advices ignored (not all three advices were specified as valid numbers). Row: " + strExcelRow + ".");
                        nUnauthorized++;
                    }
                }
                // The manufacturer name and part number must come together. If only one is filled,
                // both are cleared and the row continues.
                if ((strOrigManufName == string.Empty && strOrigManufPartNo != string.Empty) || (strOrigManufName != string.Empty && strOrigManufPartNo == string.Empty))
                {
                    AddToActiveLog("Original Manufacture Name or Original PartNo ignored (One of them was not specified). Row: " + strExcelRow + ".");
                    strOrigManufName = string.Empty;
                    strOrigManufPartNo = string.Empty;
                    nUnauthorized++;
                }


                // Unlike the reader's truncation, these limits reject the row: part number over 40
                // or name over 30 characters sets the error flag.
                if (strOrigManufPartNo.Length > 40)
                {
                    AddToActiveLog("is not inserted. Original manufacturer part no. too long (max 40): " + strOrigManufPartNo);
                    error = true;
                }
                if (strOrigManufName.Length > 30)
                {
                    this.ActiveLog.LogMessage("is not inserted. Original manufacturer name too long (max 30): " + strOrigManufName);
                    error = true;
                }
                // A material over 40 characters rejects the row; the supplier reader passes this
                // field through without cutting it.
                if (strSparePartMaterial.Length > 40)
                {
                    this.ActiveLog.LogMessage("is not inserted. Material too long (max 40): " + strSparePartMaterial);
                    error = true;
                }
                // These four limits apply only when CurrentBuild.IsAdvisorBuild is false;
                // otherwise their lengths go unchecked here.
                if (!CurrentBuild.IsAdvisorBuild)
                {
                    if (strDimension.Length > 32)
                    {
                        this.ActiveLog.LogMessage("is not inserted. Dimensions too long (max 32): " + strDimension);
                        error = true;
                    }
                    if (strHazardous.Length > 40)
                    {
                        this.ActiveLog.LogMessage("is not inserted. Hazardous too long (max 40): " + strHazardous);
                        error = true;
                    }
                    if (strShellLife.Length > 18)
                    {
                        this.ActiveLog.LogMessage("is not inserted. Shelf Life too long (max 18): " + strShellLife);
                        error = true;
                    }
                    if (strUserDef1.Length > 255)
                    {
                        this.ActiveLog.LogMessage("is not inserted. Extra parts info too long (max 255): " + strUserDef1);
                        error = true;
                    }
                }
                // A failed row is counted and skipped with continue, so the run goes on. This
                // differs from the id and lookup failures, which use break and stop the run.
                if (error)
                {
                    nErrors++;
                    continue;
                }
                else
                {

                    // Retrieve spir
                    if (currentSpir == null || currentSpir.SpirID != intSpirID)
                        currentSpir = spirBus.getFullSpir(intSpirID);

                    // The SPIR is fetched again only when the SpirID changes. For example, rows
                    // with ids 7, 7, 9 load two SPIRs. A SpirID not found in the database stops
                    // the whole run.
                    if (currentSpir == null)
                    {
                        d = new DecisionEventArgs("Import file corrupt", "SPIR in row " + strExcelRow + " not found in database (SPIRID = " + strSpirID + ")", DecisionEventArgs.CYButtons.OK);
                        RaiseDecisionEvent(d);
                        nErrors++;
                        this.ActiveLog.LogMessage("SPIR in row " + strExcelRow + " not found in database (SPIRID = " + strSpirID + ")");
                        break;
                    }

                    // Retrieve spare part and spare advice
                    Espir_Properties.Sparepart currentPart = sparepartBus.GetFullSparepart(intSparePartID);
                    // The advice is looked up by both the spare part id and the SPIR id, so a part
                    // that exists under a different SPIR counts as not found.
                    Espir_Properties.SpareAdvice currentAdvice = spareAdviceBus.GetFullSpareAdvice(intSparePartID, intSpirID);


                    // Update current partno
                    if (currentPart == null || currentAdvice == null)
                    {
                        // A missing part or advice also stops the run with break, leaving earlier
                        // saves in place.
                        d = new DecisionEventArgs("Import file corrupt", "Spare part in row " + strExcelRow + " not found in database (SparePartID = " + strSparePartID + ")", DecisionEventArgs.CYButtons.OK);
                        RaiseDecisionEvent(d);
                        nErrors++;
                        this.ActiveLog.LogMessage("Spare part in row " + strExcelRow + " not found in database (SparePartID = " + strSparePartID + ")");
                        break;
                    }
                    // All eight fields are overwritten with the row's values, so an empty cell
                    // clears a stored value rather than leaving it unchanged.
                    currentPart.Dimension = strDimension;
                    currentPart.SparepartMaterial = strSparePartMaterial;
                    currentPart.Hazardous = strHazardous;
                    currentPart.ShelfLife = strShellLife;
                    currentPart.Userdef1 = strUserDef1;
                    currentPart.SpareDescr = strSPdescription;
                    currentPart.ManuFactOrderNo = strOrigManufPartNo;
                    currentPart.Manufact = strOrigManufName;

                    // The part is saved through spBus before the advice is changed, as a separate
                    // call from the advice save below.
                    spBus.SaveSparePart(currentPart);


                    // Advices are stored as the validated strings, which are empty when the
                    // all-or-none rule or the number checks cleared them.
                    currentAdvice.SupplCom = strSupCom;
                    currentAdvice.SupplInit = strSupInit;
                    currentAdvice.SupplNorm = strSupNorm;
                    spareAdviceBus.SaveSpareAdvice(currentAdvice);

                    // Only rows that reached both saves are counted as updated.
                    nUpdated++;
                }
            }

            this.ActiveLog.LogMessage("Import SpareParts Information finished.");

            // "Rows read" counts rows the reader kept. For 10 rows where row 4 has a non-numeric
            // SpirID, the summary shows 3 updated and 1 not imported, and the other 6 are never
            // processed, so the lines need not add up.
            string resultText = "SparePart information import completed." + Environment.NewLine + Environment.NewLine +
                "Rows read from file:      " + xlsTable.Rows.Count + Environment.NewLine +
                "Rows updated:  " + nUpdated + Environment.NewLine +
                "Not Imported:  " + nErrors + Environment.NewLine;
            // The count of rows with discarded values is shown only when at least one occurred.
            if (nUnauthorized != 0)
                resultText += "Encountered errors:  " + nUnauthorized + Environment.NewLine;
            resultText += Environment.NewLine + "Please see the log file for more information.";

            d = new DecisionEventArgs("Import spare part information", resultText, DecisionEventArgs.CYButtons.OK);
            RaiseDecisionEvent(d);
            // Only this normal path disposes the table; the early return for a null table has
            // nothing to dispose.
            xlsTable.Dispose();

            // The log path is returned on both the success path and the header-failure path.
            return this.ActiveLog.LogFileLocation;
        }

        /// <summary>
        /// Reads a currency sheet into a table with the ISO code, description, exchange rate and
        /// date as strings. Headers are expected in row 1 and data from row 2. Like the other
        /// methods, it throws unless CurrentBuild reports a supplier build.
        /// </summary>
        public DataTable ImportCurrenciesXLS(string path)
        {

            if (!CurrentBuild.IsSupplierBuild)
                throw new InvalidOperationException("The ImportSparePartInformation_Suppl method should only be called in the Supplier Build context.");

            DataTable xlsTable = null;


            // Read the Excel File
            Array myValues = ExcelScanSpreadsheets(path);

            // Open Excel
            Microsoft.Office.Interop.Excel.Application xlsBook = new Microsoft.Office.Interop.Excel.ApplicationClass();

            Microsoft.Office.Interop.Excel.Workbook xlsWorkbook = xlsBook.Workbooks.Open(path, 0, true, 5, "", "", true, Microsoft.Office.Interop.Excel.XlPlatform.xlWindows, "\t", false, false, 0, true, 1, 0);
            Microsoft.Office.Interop.Excel.Worksheet xlsWs1 = (Microsoft.Office.Interop.Excel.Worksheet)xlsWorkbook.Worksheets.get_Item(1);
            Microsoft.Office.Interop.Excel.Range xlsRange;
            xlsRange = xlsWs1.UsedRange;


            // Read file contents
            string xlsCurrency;
            int r = 0;
            int c = 0;
            for (r = 1; r <= xlsRange.Rows.Count; r++)
            {
                for (c = 1; c <= xlsRange.Columns.Count; c++)
                {
                    xlsCurrency = Convert.ToString(((Microsoft.Office.Interop.Excel.Range)xlsRange.Cells[r, c]).Value2);

                    System.Diagnostics.Debug.WriteLine(xlsCurrency);
                }
            }



            // Reading the header cell can throw on a malformed array, and the catch below reports
            // that as a wrong header.
            try
            {
                if (myValues.GetValue(1, 1) == null)
                {
                    DecisionEventArgs d = new DecisionEventArgs("Import Currency exchange rate", "Wrong or corrupt file or header format.", DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(d);
                    return null;
                }


                // Trimmed, upper-cased comparison, so "IsoCode" in cell A1 is accepted.
                if (myValues.GetValue(1, 1).ToString().Trim().ToUpper() != "ISOCODE")
                {
                    DecisionEventArgs d = new DecisionEventArgs("Import currency exchange rates", "Wrong or corrupt file or header format. Expecting 'isocode'", DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(d);
                    return null;
                }
            }
            catch
            {
                // Reached when reading the header cell throws; the message is the same one used
                // for a wrong header text.
                DecisionEventArgs dd = new DecisionEventArgs("Import currency exchange rates", "Wrong or corrupt file or header format. Expecting 'isocode'", DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(dd);
                return null;
            }

            // All value columns are strings; only ExcelRow is typed as int.
            xlsTable = new DataTable();

            xlsTable.Columns.Add("strISOCODE");
            xlsTable.Columns.Add("strDESCRIPTION");
            xlsTable.Columns.Add("strEXCHANGERATE");
            xlsTable.Columns.Add("strCURRENCYDATE");
            xlsTable.Columns.Add("ExcelRow", typeof(int));

            bool allnull = false;
            // Unlike the spare part sheets, data starts directly below the header row, at row 2.
            int i = 2; //Startrow of record    
            int r2 = 0;
            int m = myValues.GetLength(0);
            string strISOCODE, strDESCRIPTION, strEXCHANGERATE, strCURRENCYDATE;

            try
            {
                while (m >= i)
                {
                    allnull = false; strISOCODE = string.Empty; strDESCRIPTION = string.Empty;
                    strEXCHANGERATE = string.Empty;
                    strCURRENCYDATE = string.Empty;

                    // The ISO code, description and rate (columns 1 to 3) are all required;
                    // missing any of them drops the row. The date in column 4 is optional.
                    if (myValues.GetValue(i, 1) != null)
                        strISOCODE = myValues.GetValue(i, 1).ToString();
                    else
                        allnull = true;
                    if (myValues.GetValue(i, 2) != null)
                        strDESCRIPTION = myValues.GetValue(i, 2).ToString();
                    else
                        allnull = true;
                    if (myValues.GetValue(i, 3) != null)
                        strEXCHANGERATE = myValues.GetValue(i, 3).ToString();
                    else
                        allnull = true;
                    if (myValues.GetValue(i, 4) != null)
                        strCURRENCYDATE = myValues.GetValue(i, 4).ToString();


                    System.Data.DataRow newRow = xlsTable.NewRow();

                    // Values are stored exactly as read, with no trimming or length limits.
                    newRow["strISOCODE"] = strISOCODE;
                    newRow["strDESCRIPTION"] = strDESCRIPTION;
                    newRow["strEXCHANGERATE"] = strEXCHANGERATE;
                    newRow["strCURRENCYDATE"] = strCURRENCYDATE;
                    newRow["ExcelRow"] = i;

                    if (!allnull)
                        xlsTable.Rows.Add(newRow);

                    r2++;
                    // Counting from row 2, this moves to the next sheet row each pass.
                    i = 2 + r2;
                }

            }
            catch
            {
                // Exceptions in the row loop propagate unchanged to the caller.
                throw;

            }

            return xlsTable;
        }

        /// <summary>
        /// Builds the supplier table read by ImportSparePartInformation_Suppl. Headers are in row
        /// 1, column 1 and column 6, with data from row 3. The column names it creates are the ones
        /// that method reads back.
        /// </summary>
        private DataTable ImportSparePartInfoXLS_Suppl(string path)
        {

            if (!CurrentBuild.IsSupplierBuild)
                throw new InvalidOperationException("The ImportSparePartInformation_Suppl method should only be called in the Supplier Build context.");

            DataTable xlsTable = null;


            // Read the Excel File
            Array myValues = ExcelScanSpreadsheets(path);

            try
            {
                // Headers are checked in columns 1 and 6 here, matching the supplier sheet layout.
                if (myValues.GetValue(1, 1) == null || myValues.GetValue(1, 6) == null)
                {
                    DecisionEventArgs d = new DecisionEventArgs("Import SparePart Information", "Wrong or corrupt file or header format.", DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(d);
                    return null;
                }
            }
            catch
            {
                // Reached when reading either header cell throws; reported as a wrong header.
                DecisionEventArgs d = new DecisionEventArgs("Import spare part information", "Wrong or corrupt file or header format.", DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(d);
                return null;
            }


            // Compared upper-cased after trimming, so the check ignores case, just as the advisor
            // reader does.
            if (myValues.GetValue(1, 1).ToString().Trim().ToUpper() != "SPIR ID (DO NOT CHANGE)")
            {
                DecisionEventArgs d = new DecisionEventArgs("Import spare part Information", "Wrong or corrupt file or header format. Expecting 'spir id (do not change)'", DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(d);
                return null;
            }

            if (myValues.GetValue(1, 6).ToString().Trim().ToUpper() != "SPARE PART ID (DO NOT CHANGE)")
            {
                DecisionEventArgs d = new DecisionEventArgs("Import spare part information", "Wrong or corrupt file or header format. Expecting 'spare part id (do not change)'", DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(d);
                return null;
            }

            // The column set matches the names read in ImportSparePartInformation_Suppl, apart
            // from the case of the material column.
            xlsTable = new DataTable();


            xlsTable.Columns.Add("strSpirID");
            xlsTable.Columns.Add("strSparePartID");
            xlsTable.Columns.Add("strDimension");
            xlsTable.Columns.Add("strSparepartMaterial");
            xlsTable.Columns.Add("strHazardous");
            xlsTable.Columns.Add("strShellLife");
            xlsTable.Columns.Add("strUserDef1");
            xlsTable.Columns.Add("strSPdescription");
            xlsTable.Columns.Add("strOrigManufPartNo");
            xlsTable.Columns.Add("strOrigManufName");
            xlsTable.Columns.Add("strSupCom");
            xlsTable.Columns.Add("strSupInit");
            xlsTable.Columns.Add("strSupNorm");
            xlsTable.Columns.Add("ExcelRow", typeof(int));

            bool allnull = false;


            // Row 2 is never read; the first data row is 3.
            int r = 3; //Startrow or record    
            int i = 0; // Itteration
            int m = myValues.GetLength(0);
            string strSpirID, strSparePartID, strDimension, strSparePartMaterial, strHazardous, strShellLife, strUserDef1,
                strSPdescription, strOrigManufPartNo, strOrigManufName, strSupCom, strSupInit, strSupNorm;

            try
            {



                while (m >= r)
                {
                    allnull = false; strSpirID = string.Empty; strSparePartID = string.Empty;
                    strDimension = string.Empty;
                    strSparePartMaterial = string.Empty;
                    strHazardous = string.Empty;
                    strShellLife = string.Empty;
                    strUserDef1 = string.Empty;
                    strSPdescription = string.Empty;
                    strOrigManufPartNo = string.Empty;
                    strOrigManufName = string.Empty;
                    strSupCom = string.Empty;
                    strSupInit = string.Empty;
                    strSupNorm = string.Empty;

                    // The SPIR id (column 1), spare part id (column 6) and description (column 7)
                    // are all required. A row missing any of them is dropped.
                    if (myValues.GetValue(r, 1) != null)
                        strSpirID = myValues.GetValue(r, 1).ToString();
                    else
                        allnull = true;
                    if (myValues.GetValue(r, 6) != null)
                        strSparePartID = myValues.GetValue(r, 6).ToString();
                    else
                        allnull = true;
                    if (myValues.GetValue(r, 7) != null)
                        strSPdescription = myValues.GetValue(r, 7).ToString();
                    else
                        allnull = true;
                    // Optional cells come from columns 11, 12, 14 to 18 and 27 to 29.
                    if (myValues.GetValue(r, 11) != null)
                        strOrigManufPartNo = myValues.GetValue(r, 11).ToString();
                    if (myValues.GetValue(r, 12) != null)
                        strOrigManufName = myValues.GetValue(r, 12).ToString();
                    if (myValues.GetValue(r, 14) != null)
                        strDimension = myValues.GetValue(r, 14).ToString();
                    if (myValues.GetValue(r, 15) != null)
                        strSparePartMaterial = myValues.GetValue(r, 15).ToString();
                    if (myValues.GetValue(r, 16) != null)
                        strHazardous = myValues.GetValue(r, 16).ToString();
                    if (myValues.GetValue(r, 17) != null)
                        strShellLife = myValues.GetValue(r, 17).ToString();
                    if (myValues.GetValue(r, 18) != null)
                        strUserDef1 = myValues.GetValue(r, 18).ToString();
                    if (myValues.GetValue(r, 27) != null)
                        strSupCom = myValues.GetValue(r, 27).ToString();
                    if (myValues.GetValue(r, 28) != null)
                        strSupInit = myValues.GetValue(r, 28).ToString();
                    if (myValues.GetValue(r, 29) != null)
                        strSupNorm = myValues.GetValue(r, 29).ToString();


                    System.Data.DataRow newRow = xlsTable.NewRow();
                    // Most values are stored untrimmed; the importer trims them and rejects
                    // overlong ones. Only the three advices are trimmed and cut to 8 characters
                    // here, so "123456789" becomes "12345678" and still parses as a number.
                    newRow["strSpirID"] = strSpirID;
                    newRow["strSparePartID"] = strSparePartID;
                    newRow["strDimension"] = strDimension;
                    newRow["strSparepartMaterial"] = strSparePartMaterial;
                    newRow["strHazardous"] = strHazardous;
                    newRow["strShellLife"] = strShellLife;
                    newRow["strUserDef1"] = strUserDef1;
                    newRow["strSPdescription"] = strSPdescription;
                    newRow["strOrigManufPartNo"] = strOrigManufPartNo;
                    newRow["strOrigManufName"] = strOrigManufName;
                    newRow["strSupCom"] = (strSupCom.Trim().Length > 8 ? strSupCom.Trim().Substring(0, 8) : strSupCom.Trim());
                    newRow["strSupInit"] = (strSupInit.Trim().Length > 8 ? strSupInit.Trim().Substring(0, 8) : strSupInit.Trim());
                    newRow["strSupNorm"] = (strSupNorm.Trim().Length > 8 ? strSupNorm.Trim().Substring(0, 8) : strSupNorm.Trim()); ;
                    // The sheet row number is kept for the importer's messages.
                    newRow["ExcelRow"] = r;

                    if (!allnull)
                        xlsTable.Rows.Add(newRow);

                    i++;
                    r = 3 + i;
                }

            }
            catch
            {
                // An exception such as an index past a sheet with fewer than 29 columns propagates
                // out through ImportSparePartInformation_Suppl, which does not catch it.
                throw;
            }

            return xlsTable;
        }

    }
}

/*
 * Validates the imported spreadsheet rows one purchase order at a time and returns a copy of the
 * input that keeps only rows from groups that passed. filterIncompleteSpirs walks mBatchPurchOrder
 * and gathers the rows of each purchase order into a sorted copy. It checks the group's header
 * fields on the first row, then runs length limits and the drop flag on every row. It calls
 * hasMandatoryEquipmentInfoErrors when the equipment changes and hasMandatorySparePartInfoErrors
 * for spare-part rows, passing flags that decide how many columns are required. Every failed check
 * writes a log entry and counts into generalInfoLogSummary and the group's LogSummary, which are
 * kept in mSPIRLogEntrys. The verdict goes into the isValidSparepart column of the original rows,
 * and the final copy is selected from that column.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Data;
using System.Windows.Forms;
using Microsoft.VisualBasic;

#endregion

namespace ObmeRex
{
    public partial class ImportSPILBus : BaseBus
    {
        /// <summary>
        /// This method tests spare part-rows for errors.
        /// If errors occur in one of its spare parts, the whole SPIR is dropped.
        /// A new datatable containing only the valid rows is returned to the calling method. 
        /// For leading spare parts without errors the method CheckAgainst_OM_OMPN_EM_EMPN_CombinationsInTheDatabase is called to check the part number combinations in the database.
        /// </summary>
        private DataTable filterIncompleteSpirs(DataTable pImpxls)
        {
            // Reset to true for each purchase order. Any failing check on any row of that group
            // clears it. Its final value is written to every original row of the group, so one bad
            // row drops them all.
            bool pSpirFlag = true;//Flag that tests whole spir rows for errors

            // These hold the values of the most recently read row. Log messages, including the
            // drop message after the row loop, therefore show the last sorted row's purchase order
            // and description.
            string spirDesrp = string.Empty;
            string spirPurchOrder = string.Empty;

            // Lives across all purchase orders. It collects the name-partno keys of spare parts
            // that were leading in a SPIL of a group that passed. A later group holding the same
            // key then treats that part as not leading in its SPIL.
            Dictionary<string, string> tempDict = new Dictionary<string, string>();//dictionary cintaining the leading parts
            // Runs from the last index down to the first. Because tempDict grows as groups pass,
            // this order decides which group a shared spare part counts as leading in.
            for (int mPurchOrderCounter = mBatchPurchOrder.Count - 1; mPurchOrderCounter >= 0; mPurchOrderCounter--)
            {
                // A fresh summary is used unless one is already stored for this purchase order. It
                // is passed by ref into the checks, which raise its NumberOfErrors.
                LogSummary theSpirLogSummary = new LogSummary();

                // Per-group sets keyed by spare part name plus "-" plus part number. The SPIL set
                // is merged into tempDict only if the whole group passes. The SPIR set only marks
                // repeats inside this group.
                Dictionary<string, string> tempDictSPILDescr = new Dictionary<string, string>();//tempDictionary cintaining the leading parts
                Dictionary<string, string> tempGetUniqueSPIL = new Dictionary<string, string>();//dictionary containing the leading parts of the SPIR

                // The column name is bracketed and the value quoted, with single quotes doubled,
                // so a value AB'C becomes 'AB''C' in the filter. The returned rows belong to
                // pImpxls itself, which is why setting isValidSparepart on them later changes the
                // input table.
                DataRow[] results = pImpxls.Select("[" + mPurchOrder + "] = '" + mBatchPurchOrder[mPurchOrderCounter].Replace("'", "''") + "'");

                // Builds an empty table with the same column names and types, so the group's rows
                // can be copied and re-sorted without reordering pImpxls.
                DataTable selectedRowsTable1 = new DataTable();
                foreach (DataColumn schemaCol in pImpxls.Columns)
                {
                    // Create new columns with the same schema
                    DataColumn newCol = new DataColumn(schemaCol.ColumnName, schemaCol.DataType);
                    selectedRowsTable1.Columns.Add(newCol);
                }
                // Since Select already matched the purchase order to a batch value, a row is left
                // out only when both its purchase order and its SPIR description read as empty.
                foreach (DataRow filteredRow in results)
                {
                    // Filter out spare parts, which have no SPIR info
                    if (!filteredRow[mPurchOrder].ToString().Equals(string.Empty) || !filteredRow[this.MandatoryHeaderNamesList[0]["cmbSpirDescr"]].ToString().Equals(string.Empty))
                    {
                        selectedRowsTable1.ImportRow(filteredRow);
                    }
                }
                //order by SPIL-Descript then SPIL-Part No.
                //Secondary: Excelrow is added in case, if equal SPIL-Descr in different sorted places a unique result is guaranteed
                selectedRowsTable1.DefaultView.Sort = MandatoryHeaderNamesList[2]["cmbSPName"].ToString() + ", " + MandatoryHeaderNamesList[2]["cmbEqPartNo"].ToString() + ", ExcelRowNumber";
                // ToTable turns the sorted view into a new table, so the loop below visits rows
                // ordered by spare part name, then part number, then spreadsheet row. For example,
                // rows Nut/P2 at row 5 and Bolt/P1 at row 9 are visited Bolt first.
                selectedRowsTable1 = selectedRowsTable1.DefaultView.ToTable("Impxls");

                // Reusing a stored summary lets errors already counted for this purchase order
                // accumulate instead of starting from zero.
                if (mSPIRLogEntrys.ContainsKey(mBatchPurchOrder[mPurchOrderCounter]))
                {
                    theSpirLogSummary = mSPIRLogEntrys[mBatchPurchOrder[mPurchOrderCounter]];
                }

                pSpirFlag = true;
                // SPIR header fields are checked once, on the first row after sorting, and not
                // repeated for later rows.
                if (hasMandatorySpilInfoErrors(selectedRowsTable1.Rows[0], ref theSpirLogSummary))
                {
                    pSpirFlag = false;
                }

                string equipDescrAndType = string.Empty;

                string spilDescrOld = string.Empty;
                string spilPartNoOld = string.Empty;

                //Copy Header fields once per SPIL
                for (int i = 0; i < selectedRowsTable1.Rows.Count; i++)
                {
                    int tempInt;
                    // If the spreadsheet row number does not parse, tempInt stays 0, and that 0 is
                    // the row number written to the log.
                    int.TryParse(selectedRowsTable1.Rows[i]["ExcelRowNumber"].ToString(), out tempInt);

                    bool isLeadingSPinRecentSPIL = true;       // Need only be set to false, if more than one leading sp in spil exists
                    bool isLeadingSPinRecentSPIR = true;       // Need only be set to false, if more than one leading sp in spir exists
                    if (selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[0]["cmbSpirDescr"]] != null)
                    {
                        spirDesrp = selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[0]["cmbSpirDescr"]].ToString().Trim();
                    }

                    if (selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[0]["cmbPurchOrder"]] != null)
                    {
                        spirPurchOrder = selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[0]["cmbPurchOrder"]].ToString().Trim();
                    }


                    #region /// Tests for to long values in server data column
                    // Limits are checked after trimming: more than 30 characters for the purchase
                    // order and more than 40 for the SPIR description. Each hit logs Error1001 and
                    // counts in both summaries. Because this runs for every row, a too-long value
                    // repeated on five rows logs five errors.
                    if (selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[0]["cmbPurchOrder"]] != null && selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[0]["cmbPurchOrder"]].ToString().Trim().Length > 30)
                    {
                        string errorMsg = "Input value too long in column '" + MandatoryHeaderNamesList[0]["cmbPurchOrder"] + "'. " +
                                          "SPIR '" + selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[0]["cmbPurchOrder"]].ToString().Trim() +
                                          "' will be dropped.";

                        writeToLog(mSPIRLogValue, spirPurchOrder, spirDesrp, tempInt, "Error1001", errorMsg);
                        generalInfoLogSummary.NumberOfErrors++;
                        theSpirLogSummary.NumberOfErrors++;
                        pSpirFlag = false;
                    }
                    if (selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[0]["cmbSpirDescr"]] != null && selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[0]["cmbSpirDescr"]].ToString().Trim().Length > 40)
                    {
                        string errorMsg = "Input value too long in column '" + MandatoryHeaderNamesList[0]["cmbSpirDescr"] + "'. " +
                                          "SPIR '" + selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[0]["cmbSpirDescr"]].ToString().Trim() +
                                          "' will be dropped.";

                        writeToLog(mSPIRLogValue, spirPurchOrder, spirDesrp, tempInt, "Error1001", errorMsg);
                        generalInfoLogSummary.NumberOfErrors++;
                        theSpirLogSummary.NumberOfErrors++;
                        pSpirFlag = false;
                    }
                    // The group is dropped only when the cell holds an actual Boolean true.
                    // DBNull, or a string such as "true", has another type code and does not drop
                    // it. No log entry is written here.
                    if (selectedRowsTable1.Rows[i]["dropSparePart"] != null && System.Type.GetTypeCode(selectedRowsTable1.Rows[i]["dropSparePart"].GetType()) == TypeCode.Boolean && System.Convert.ToBoolean(selectedRowsTable1.Rows[i]["dropSparePart"]))
                    {
                        pSpirFlag = false;
                    }

                    #endregion tests for to long values

                    #region Equipment
                    // Equipment-Data is inserted as equal next equipment name, model type and manufacturer are detected
                    if (NextEquipmentIsNewEquipment(selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[1]["cmbEquipDescr"]].ToString().Trim(), selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[1]["cmbManufModelType"]].ToString().Trim(), equipDescrAndType)) //Leading Equip = Fist element in the group
                    {
                        if (hasMandatoryEquipmentInfoErrors(selectedRowsTable1.Rows[i], spirDesrp, spirPurchOrder, ref theSpirLogSummary))
                        {
                            pSpirFlag = false;
                        }
                        equipDescrAndType = selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[1]["cmbEquipDescr"]].ToString().Trim() + " - " + selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[1]["cmbManufModelType"]].ToString().Trim();
                    }
                    #endregion Equipment

                    #region Spare part
                    //Avoid overhead
                    string spilDescr;
                    string spilPartNo;

                    // These trimmed values are saved at the end of the block below and compared
                    // against the next row's values.
                    spilDescr = selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[2]["cmbSPName"]].ToString().Trim();
                    spilPartNo = selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[2]["cmbEqPartNo"]].ToString().Trim();

                    // The spare-part checks run only when the row's name or part number differs
                    // from the values saved at the end of the previous pass through this block.
                    if (!spilDescrOld.Equals(spilDescr) || !spilPartNoOld.Equals(spilPartNo))
                    {
                        if (selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[2]["cmbSPName"]] == null &&
                            selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[2]["cmbSPName"]].ToString().Trim().Length == 0)
                        {
                            string errorMsg = "Mandatory column '" + MandatoryHeaderNamesList[2]["cmbSPName"] +
                                              "' is empty. " + mSPIRLogEntrys + " '" + spirPurchOrder + "-" + spirDesrp + "' will not be imported.";

                            writeToLog(mSParePartLogValue, spirPurchOrder, spirDesrp, tempInt, "Error1002", errorMsg);
                            generalInfoLogSummary.NumberOfErrors++;
                            theSpirLogSummary.NumberOfErrors++;
                        }
                        else if (selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[2]["cmbEqPartNo"]] == null &&
                            selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[2]["cmbEqPartNo"]].ToString().Trim().Length == 0)
                        {
                            string errorMsg = "Mandatory column '" + MandatoryHeaderNamesList[2]["cmbEqPartNo"] +
                                              "' is empty. " + mSPIRLogEntrys + " '" + spirPurchOrder + "-" + spirDesrp + "' will not be imported.";

                            writeToLog(mSParePartLogValue, spirPurchOrder, spirDesrp, tempInt, "Error1002", errorMsg);
                            generalInfoLogSummary.NumberOfErrors++;
                            theSpirLogSummary.NumberOfErrors++;
                        }
                        else
                        {
                            // Forms the lookup key. For example, name "Bolt" and part number
                            // "M8-20" give "Bolt-M8-20".
                            spilDescr = selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[2]["cmbSPName"]].ToString().Trim() + "-" +
                                        selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[2]["cmbEqPartNo"]].ToString().Trim();

                            // To check, if a leading spare part already exists in the recend spil
                            if (tempDict.ContainsKey(spilDescr))
                            {
                                isLeadingSPinRecentSPIL = false;
                            }
                            // To check, if a leading spare part already exists in the recend spil
                            if (tempDictSPILDescr.ContainsKey(spilDescr))
                            {
                                isLeadingSPinRecentSPIL = false;
                            }
                            // To check, if a leading spare part already exists in the recent spir
                            if (tempGetUniqueSPIL.ContainsKey(spilDescr))
                            {
                                isLeadingSPinRecentSPIR = false;
                            }
                        }

                        //SP Descr + SP Part No.
                        spilDescr = selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[2]["cmbSPName"]].ToString().Trim() + "-" +
                                    selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[2]["cmbEqPartNo"]].ToString().Trim();

                        // Store leading spare part
                        if (isLeadingSPinRecentSPIL)
                        {
                            tempDictSPILDescr.Add(spilDescr, spilDescr);
                        }
                        // Store leading spare part
                        if (isLeadingSPinRecentSPIR)
                        {
                            tempGetUniqueSPIL.Add(spilDescr, spilDescr);
                        }

                        // Both flags go to the spare-part check, where they select how many
                        // columns are required. Any reported error clears pSpirFlag.
                        if (hasMandatorySparePartInfoErrors(selectedRowsTable1.Rows[i], spirDesrp, spirPurchOrder, equipDescrAndType, isLeadingSPinRecentSPIL, isLeadingSPinRecentSPIR, ref theSpirLogSummary))
                        {
                            pSpirFlag = false;
                        }
                        else
                        {
                            // The database combination check runs only for rows that are leading
                            // in their SPIL and had no spare-part errors. It reads the optional
                            // original manufacturer and part number columns along with the contact
                            // person.
                            if (isLeadingSPinRecentSPIL)
                            {
                                string spName = selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[2]["cmbSPName"]].ToString().Trim();
                                string spPartNo = selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[2]["cmbEqPartNo"]].ToString().Trim();
                                string orgMnfName = selectedRowsTable1.Rows[i][OptionalHeaderNamesList[2]["cmbOrgManufName"]].ToString().Trim();
                                string orgPartNo = selectedRowsTable1.Rows[i][OptionalHeaderNamesList[2]["cmbOrgPartNo"]].ToString().Trim();

                                int tempSPILFT = CheckAgainst_OM_OMPN_EM_EMPN_CombinationsInTheDatabase(orgMnfName, orgPartNo, spName, spPartNo, selectedRowsTable1.Rows[i][MandatoryHeaderNamesList[2]["cmbSPContactPerson"]].ToString().Trim(), theSpirLogSummary, tempInt, spirPurchOrder, spirDesrp);

                                // Only a result of -3 drops the group. Any other return value
                                // leaves pSpirFlag as it was.
                                if (tempSPILFT == -3)
                                {
                                    pSpirFlag = false;
                                }
                            }
                        }

                        // Saves the combined key and the plain part number. The next row's
                        // comparison above uses these values.
                        spilDescrOld = spilDescr;
                        spilPartNoOld = spilPartNo;
                    }
                    #endregion Spare part
                }

                #region Inserting Data
                // Writes the verdict onto every original row of this purchase order in pImpxls.
                // The final selection reads this column; the sorted copy is discarded.
                foreach (DataRow row in results)
                {
                    row["isValidSparepart"] = pSpirFlag;
                }
                // For a dropped group, the summary is marked not imported, the drop counter rises,
                // and one Info entry is written with row -1 because it concerns the SPIR as a
                // whole.
                if (!pSpirFlag)
                {
                    theSpirLogSummary.spirImported = false;
                    generalInfoLogSummary.NumberOfSpirsDropped++;
                    string tempMsg = "One or more of the spare parts of SPIR '" + spirPurchOrder + " - " + spirDesrp +
                                     "' contains errors and could not be imported, subsequent the whole SPIR is not imported.";
                    writeToLog(mSPIRLogValue, spirPurchOrder, spirDesrp, -1, "Info", tempMsg);
                }
                else
                {
                    // Only passing groups contribute their SPIL-leading keys to tempDict. Keys of
                    // a dropped group can still count as leading in later groups. Keys and values
                    // are equal, so the overwrite changes nothing but avoids an Add exception.
                    foreach (KeyValuePair<string, string> entry in tempDictSPILDescr)
                    {
                        string existingValue;
                        if (!tempDict.TryGetValue(entry.Key, out existingValue))
                        {
                            tempDict.Add(entry.Key, entry.Value);
                        }
                        else
                        {
                            tempDict[entry.Key] = entry.Value;
                        }
                    }
                }
                // Stores the summary back under spirPurchOrder, the trimmed purchase order of the
                // last row read, so later lookups and the caller see the updated counts.
                mSPIRLogEntrys[spirPurchOrder] = theSpirLogSummary;
                #endregion Inserting Data
            }
            {
                // Selects all rows of pImpxls whose isValidSparepart equals true, across every
                // purchase order processed. Rows of a purchase order not in mBatchPurchOrder
                // appear only if that column already held true. They are copied into a new table
                // with the same schema, and the copy is returned.
                DataRow[] results3 = pImpxls.Select("[isValidSparepart] = 'true'");
                DataTable selectedRowsTable3 = new DataTable();
                foreach (DataColumn schemaCol in pImpxls.Columns)
                {
                    // Create new columns with the same schema
                    DataColumn newCol = new DataColumn(schemaCol.ColumnName, schemaCol.DataType);
                    selectedRowsTable3.Columns.Add(newCol);
                }
                foreach (DataRow filteredRow in results3)
                {
                    selectedRowsTable3.ImportRow(filteredRow);
                }
                return selectedRowsTable3;
            }
        }

        /// <summary>
        /// Runs every equipment check without stopping at the first failure, so each problem gets
        /// its own log entry. It returns true if any check failed. Messages go to
        /// mEquipmentLogValue and name the equipment as "description - model type".
        /// </summary>
        private bool hasMandatoryEquipmentInfoErrors(DataRow pRow, string pSpirDescrip, string pPurchaseOrder, ref LogSummary theSpirLogSummary)
        {
            bool foundErrors = false;

            int tempRowNumberInt;
            // An unparsable spreadsheet row number leaves 0, which is then used in every log entry
            // of this row.
            int.TryParse(pRow["ExcelRowNumber"].ToString(), out tempRowNumberInt);

            string tempModelType = string.Empty;
            string tempEquipmentDescription = string.Empty;

            if (pRow[MandatoryHeaderNamesList[1]["cmbEquipDescr"]] != null)
            {
                tempEquipmentDescription = pRow[MandatoryHeaderNamesList[1]["cmbEquipDescr"]].ToString().Trim();
            }
            if (pRow[MandatoryHeaderNamesList[1]["cmbManufModelType"]] != null)
            {
                tempModelType = pRow[MandatoryHeaderNamesList[1]["cmbManufModelType"]].ToString().Trim();
            }
            Regex theRegex;
            string theMsg;
            // Identifier used in messages. For example, "Pump" and "XY-200" give "Pump - XY-200";
            // with both cells empty it is " - ".
            string tempEquipmentID = tempEquipmentDescription + " - " + tempModelType;

            // Check EquipmentDescriptin for error
            if (hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[1]["cmbEquipDescr"]], 0, tempRowNumberInt, MandatoryHeaderNamesList[1]["cmbEquipDescr"], mEquipmentLogValue, tempEquipmentID, ref theSpirLogSummary, pPurchaseOrder, pSpirDescrip))
            {
                foundErrors = true;
            }

            // Check ManufModel/Type for error
            if (hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[1]["cmbManufModelType"]], 0, tempRowNumberInt, MandatoryHeaderNamesList[1]["cmbManufModelType"], mEquipmentLogValue, tempEquipmentID, ref theSpirLogSummary, pPurchaseOrder, pSpirDescrip))
            {
                foundErrors = true;
            }

            // Check EquipName for error
            if (hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[1]["cmbEquipName"]], 0, tempRowNumberInt, MandatoryHeaderNamesList[1]["cmbEquipName"], mEquipmentLogValue, tempEquipmentID, ref theSpirLogSummary, pPurchaseOrder, pSpirDescrip))
            {
                foundErrors = true;
            }

            // Check EA for error
            if (hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[1]["cmbEquipAddress"]], 0, tempRowNumberInt, MandatoryHeaderNamesList[1]["cmbEquipAddress"], mEquipmentLogValue, tempEquipmentID, ref theSpirLogSummary, pPurchaseOrder, pSpirDescrip))
            {
                foundErrors = true;
            }

            // Check EC for error
            if (hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[1]["cmbEquipCountry"]], 0, tempRowNumberInt, MandatoryHeaderNamesList[1]["cmbEquipCountry"], mEquipmentLogValue, tempEquipmentID, ref theSpirLogSummary, pPurchaseOrder, pSpirDescrip))
            {
                foundErrors = true;
            }
            // Check ET for error
            if (hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[1]["cmbEquipTelephoneNumber"]], 0, tempRowNumberInt, MandatoryHeaderNamesList[1]["cmbEquipTelephoneNumber"], mEquipmentLogValue, tempEquipmentID, ref theSpirLogSummary, pPurchaseOrder, pSpirDescrip))
            {
                foundErrors = true;
            }
            else
            {
                // Check EquipmentTelephone for error
                theRegex = new Regex(@"^(\(?\+?[0-9]*\)?)?[0-9_\- \(\)]*$");
                if (!theRegex.IsMatch(pRow[MandatoryHeaderNamesList[1]["cmbEquipTelephoneNumber"]].ToString().Trim()))
                {
                    theMsg = "Equipment manufacturer phone number is not valid in column: '" + MandatoryHeaderNamesList[1]["cmbEquipTelephoneNumber"] + "'. " +
                                      "Equipment: '" + tempEquipmentID + "' will not be imported.";
                    writeToLog(mEquipmentLogValue, pPurchaseOrder, pSpirDescrip, tempRowNumberInt, "Error1007", theMsg);
                    generalInfoLogSummary.NumberOfErrors++;
                    theSpirLogSummary.NumberOfErrors++;
                    foundErrors = true;
                }
            }

            // Check EP for error
            if (hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[1]["cmbEquipContact"]], 0, tempRowNumberInt, MandatoryHeaderNamesList[1]["cmbEquipContact"], mEquipmentLogValue, tempEquipmentID, ref theSpirLogSummary, pPurchaseOrder, pSpirDescrip))
            {
                foundErrors = true;
            }
            // Check EE for error
            if (hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[1]["cmbEquipEmail"]], 0, tempRowNumberInt, MandatoryHeaderNamesList[1]["cmbEquipEmail"], mEquipmentLogValue, tempEquipmentID, ref theSpirLogSummary, pPurchaseOrder, pSpirDescrip))
            {
                foundErrors = true;
            }
            else
            {
                // Check EquipmentEmail for error
                string tempEmail = pRow[MandatoryHeaderNamesList[1]["cmbEquipEmail"]].ToString().Trim();
                // Only the first 50 characters are tested. For example, a 60-character value is
                // matched on its first 50.
                if (tempEmail.Length > 50)
                {
                    tempEmail = tempEmail.Substring(0, 50);
                }
                theRegex = new Regex(@"^[\w-\.]+@([\w-]+\.)+[\w-]{2,4}");
                if (!theRegex.IsMatch(tempEmail))
                {
                    theMsg = "Equipment manufacturer email is not valid in column '" + MandatoryHeaderNamesList[1]["cmbEquipEmail"] + "'. " +
                                      "Equipment: '" + tempEquipmentID + "' will not be imported.";
                    writeToLog(mEquipmentLogValue, pPurchaseOrder, pSpirDescrip, tempRowNumberInt, "Error1010", theMsg);
                    generalInfoLogSummary.NumberOfErrors++;
                    theSpirLogSummary.NumberOfErrors++;
                    foundErrors = true;
                }
            }

            // Check EU for mandatory field and number error
            if (hasMandatoryNumberError(pRow[MandatoryHeaderNamesList[1]["cmbUnits"]],
                                        (int)enumDataTypes.integer, tempRowNumberInt, MandatoryHeaderNamesList[1]["cmbUnits"],
                                        mEquipmentLogValue, tempEquipmentID, ref theSpirLogSummary, pPurchaseOrder, pSpirDescrip))
            {
                foundErrors = true;
            }
            else
            {
                // Check EquipmentUnits for '0'
                int tempUnitCounter = 0;
                if (int.TryParse(pRow[MandatoryHeaderNamesList[1]["cmbUnits"]].ToString().Trim(), out tempUnitCounter) && tempUnitCounter == 0)
                {
                    theMsg = "Number of equipment units cannot be zero in column '" + MandatoryHeaderNamesList[1]["cmbUnits"] + "'. Equipment '" + tempEquipmentID + "' will not be imported.";
                    writeToLog(mEquipmentLogValue, pPurchaseOrder, pSpirDescrip, tempRowNumberInt, "Error1012", theMsg);
                    generalInfoLogSummary.NumberOfErrors++;
                    theSpirLogSummary.NumberOfErrors++;
                    foundErrors = true;
                }
            }

            // True if any of the checks above logged an error for this row.
            return foundErrors;
        }

        /// <summary>
        /// Applies three tiers of checks. Name, part number, drawing number, position number and
        /// parts count are checked on every row. Description and unit of measure are checked only
        /// for parts leading in their SPIL. Supplier, currency, delivery and price fields are
        /// checked for parts leading in the SPIL or the SPIR. All checks run, so each failure is
        /// logged separately.
        /// </summary>
        private bool hasMandatorySparePartInfoErrors(DataRow pRow, string pSpirDescrip, string pPurchaseOrder, string pEquipmentName, bool pIsLeadingSPInSPIL, bool pIsLeadingSPInSPIR, ref LogSummary pSpirLogSummary)
        {
            bool foundErrors = false;

            int tempRowNumberInt;
            int.TryParse(pRow["ExcelRowNumber"].ToString(), out tempRowNumberInt);

            Regex theRegex;
            string tempEquipmentName = string.Empty;
            string tempSparePartDescription = string.Empty;
            string theMsg;

            #region Common things for all spare parts
            // Check SD for mandatory field and string error
            if (pIsLeadingSPInSPIL && pRow[MandatoryHeaderNamesList[2]["cmbPartDescr"]] != null)
            {
                // The description is read only for parts leading in their SPIL. For other rows it
                // stays empty in the log messages below.
                tempSparePartDescription = pRow[MandatoryHeaderNamesList[2]["cmbPartDescr"]].ToString().Trim();
            }

            // Name and part number are checked on every spare-part row, even when both flags are
            // false.
            if (hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[2]["cmbSPName"]], 0, tempRowNumberInt, MandatoryHeaderNamesList[2]["cmbSPName"], mSParePartLogValue, tempSparePartDescription, ref pSpirLogSummary, pPurchaseOrder, pSpirDescrip))
            {
                foundErrors = true;
            }

            // Check PI for mandatory field and string error
            if (hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[2]["cmbEqPartNo"]], 0, tempRowNumberInt, MandatoryHeaderNamesList[2]["cmbEqPartNo"], mSParePartLogValue, tempSparePartDescription, ref pSpirLogSummary, pPurchaseOrder, pSpirDescrip))
            {
                foundErrors = true;
            }
            #endregion
            #region Common things for all leading spare parts in an SPIL or SPIR
            // The description and unit of measure are required only for parts leading in their
            // SPIL. The unit code is looked up with CheckMeasureCode only after the mandatory
            // check passed.
            if (pIsLeadingSPInSPIL)
            {
                // Check OB for mandatory field and string error
                if (hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[2]["cmbPartDescr"]], 0, tempRowNumberInt, MandatoryHeaderNamesList[2]["cmbPartDescr"], mSParePartLogValue, tempSparePartDescription, ref pSpirLogSummary, pPurchaseOrder, pSpirDescrip))
                {
                    foundErrors = true;
                }
                // Check UI for mandatory field and string error
                if (hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[2]["cmbUoM"]], 0, tempRowNumberInt, MandatoryHeaderNamesList[2]["cmbUoM"], mSParePartLogValue, tempSparePartDescription, ref pSpirLogSummary, pPurchaseOrder, pSpirDescrip))
                {
                    foundErrors = true;
                }
                else if (!CheckMeasureCode(pRow[MandatoryHeaderNamesList[2]["cmbUoM"]].ToString().Trim()))
                {
                    theMsg = "Unit of Measure code '" + pRow[MandatoryHeaderNamesList[2]["cmbUoM"]].ToString().Trim() + "' does not exist in the database. Spare part: '" + tempSparePartDescription + "' will not be imported.";
                    writeToLog(mSParePartLogValue, pPurchaseOrder, pSpirDescrip, tempRowNumberInt, "Error1013", theMsg);
                    generalInfoLogSummary.NumberOfErrors++;
                    pSpirLogSummary.NumberOfErrors++;
                    foundErrors = true;
                }
            }
            #endregion
            #region Common things for all leading spare parts in an SPIL or SPIR and time dependent spare parts in pSPIR - MANDITORY
            // This tier also covers parts that are not leading in their SPIL but appear for the
            // first time in this SPIR. Supplier contact, currency, delivery and price must be
            // present and valid for those rows as well.
            if (pIsLeadingSPInSPIL || pIsLeadingSPInSPIR)
            {
                // Check SA for mandatory field and string error
                if (hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[2]["cmbSPAddress"]], 0, tempRowNumberInt, MandatoryHeaderNamesList[2]["cmbSPAddress"], mSParePartLogValue, tempSparePartDescription, ref pSpirLogSummary, pPurchaseOrder, pSpirDescrip))
                {
                    foundErrors = true;
                }
                // Check SC for mandatory field and string error
                if (hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[2]["cmbSPCountry"]], 0, tempRowNumberInt, MandatoryHeaderNamesList[2]["cmbSPCountry"], mSParePartLogValue, tempSparePartDescription, ref pSpirLogSummary, pPurchaseOrder, pSpirDescrip))
                {
                    foundErrors = true;
                }

                // Check ST for mandatory field and string error
                if (hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[2]["cmbSPTelephoneNumber"]], 0, tempRowNumberInt, MandatoryHeaderNamesList[2]["cmbSPTelephoneNumber"], mSParePartLogValue, tempSparePartDescription, ref pSpirLogSummary, pPurchaseOrder, pSpirDescrip))
                {
                    foundErrors = true;
                }
                else
                {
                    // Chec SupplierTelephone for error
                    theRegex = new Regex(@"^(\(?\+?[0-9]*\)?)?[0-9_\- \(\)]*$");
                    if (!theRegex.IsMatch(pRow[MandatoryHeaderNamesList[2]["cmbSPTelephoneNumber"]].ToString().Trim()))
                    {
                        theMsg = "Spare part supplier phone number is not valid in column '" + MandatoryHeaderNamesList[2]["cmbSPTelephoneNumber"] + "'. " +
                                          "Spare part: '" + tempEquipmentName + "' will not be imported.";
                        writeToLog(mSParePartLogValue, pPurchaseOrder, pSpirDescrip, tempRowNumberInt, "Error1008", theMsg);

                        generalInfoLogSummary.NumberOfErrors++;
                        pSpirLogSummary.NumberOfErrors++;
                        foundErrors = true;
                    }
                }

                // Check SP for mandatory field and string error
                if (hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[2]["cmbSPContactPerson"]], 0, tempRowNumberInt, MandatoryHeaderNamesList[2]["cmbSPContactPerson"], mSParePartLogValue, tempSparePartDescription, ref pSpirLogSummary, pPurchaseOrder, pSpirDescrip))
                {
                    foundErrors = true;
                }

                // Check SE for mandatory field and string error
                if (hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[2]["cmbSPEmail"]], 0, tempRowNumberInt, MandatoryHeaderNamesList[2]["cmbSPEmail"], mSParePartLogValue, tempSparePartDescription, ref pSpirLogSummary, pPurchaseOrder, pSpirDescrip))
                {
                    foundErrors = true;
                }
                else
                {
                    // Check SupplierEmail for error
                    string tempEmail = pRow[MandatoryHeaderNamesList[2]["cmbSPEmail"]].ToString().Trim();
                    // As with the equipment email, only the first 50 characters go through the
                    // start-anchored address pattern. A failure logs Error1011.
                    if (tempEmail.Length > 50)
                    {
                        tempEmail = tempEmail.Substring(0, 50);
                    }
                    theRegex = new Regex(@"^[\w-\.]+@([\w-]+\.)+[\w-]{2,4}");
                    if (!theRegex.IsMatch(tempEmail))
                    {
                        theMsg = "Spare part supplier email is not valid in column: '" + MandatoryHeaderNamesList[2]["cmbSPEmail"] + "'. " +
                                          "Spare part: '" + tempEquipmentName + "' will not be imported.";
                        writeToLog(mSParePartLogValue, pPurchaseOrder, pSpirDescrip, tempRowNumberInt, "Error1011", theMsg);
                        generalInfoLogSummary.NumberOfErrors++;
                        pSpirLogSummary.NumberOfErrors++;
                        foundErrors = true;
                    }
                }

                // Check CU for mandatory field and string error
                // Price for the spare part
                if (hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[2]["cmbCurrency"]], 0, tempRowNumberInt, MandatoryHeaderNamesList[2]["cmbCurrency"], mSParePartLogValue, tempSparePartDescription, ref pSpirLogSummary, pPurchaseOrder, pSpirDescrip))
                {
                    foundErrors = true;
                }
                else if (!CheckCurrency(pRow[MandatoryHeaderNamesList[2]["cmbCurrency"]].ToString().Trim()))
                {
                    theMsg = "Currency '" + pRow[MandatoryHeaderNamesList[2]["cmbCurrency"]].ToString().Trim() + "' does not exist in the database. Spare part: '" + tempSparePartDescription + "' will not be imported.";
                    writeToLog(mSParePartLogValue, pPurchaseOrder, pSpirDescrip, tempRowNumberInt, "Error1015", theMsg);
                    generalInfoLogSummary.NumberOfErrors++;
                    pSpirLogSummary.NumberOfErrors++;
                    foundErrors = true;
                }

                // Check PD for mandatory field and string error
                if (hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[2]["cmbDelivTime"]], 0, tempRowNumberInt, MandatoryHeaderNamesList[2]["cmbDelivTime"], mSParePartLogValue, tempSparePartDescription, ref pSpirLogSummary, pPurchaseOrder, pSpirDescrip))
                {
                    foundErrors = true;
                }
                else if (pRow[MandatoryHeaderNamesList[2]["cmbDelivTime"]].ToString().Trim().Length > 3)
                {
                    theMsg = "Input value too long in column '" + MandatoryHeaderNamesList[2]["cmbDelivTime"] + "'. Spare part '" + tempSparePartDescription + "' will not be imported.";
                    writeToLog(mSParePartLogValue, pPurchaseOrder, pSpirDescrip, tempRowNumberInt, "Error1001", theMsg);
                    generalInfoLogSummary.NumberOfErrors++;
                    pSpirLogSummary.NumberOfErrors++;
                    foundErrors = true;
                }
                else
                {
                    int tempPPValue;
                    if (!int.TryParse(pRow[MandatoryHeaderNamesList[2]["cmbDelivTime"]].ToString().Trim(), out tempPPValue))
                    {
                        theMsg = "Invalid character found in column '" + MandatoryHeaderNamesList[2]["cmbDelivTime"] + "'. Expecting an integer data type. Spare part '" + tempSparePartDescription + "' will not be imported.";
                        writeToLog(mSParePartLogValue, pPurchaseOrder, pSpirDescrip, tempRowNumberInt, "Error1003", theMsg);
                        generalInfoLogSummary.NumberOfErrors++;
                        pSpirLogSummary.NumberOfErrors++;
                        foundErrors = true;
                    }
                }

                // Check PD for mandatory field and string error
                if (hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[2]["cmbDelivType"]], 0, tempRowNumberInt, MandatoryHeaderNamesList[2]["cmbDelivType"], mSParePartLogValue, tempSparePartDescription, ref pSpirLogSummary, pPurchaseOrder, pSpirDescrip))
                {
                    foundErrors = true;
                }
                else
                {
                    // Check delivery time type
                    string tempString = pRow[MandatoryHeaderNamesList[2]["cmbDelivType"]].ToString().Trim().ToLower();
                    switch (tempString)
                    {
                        case "days":
                        case "weeks":
                        case "months":
                            break;
                        default:
                            theMsg = "Delivery time type in column '" + MandatoryHeaderNamesList[2]["cmbDelivType"] + "' must be 'Days', 'Weeks' or 'Months'. Spare part '" + tempSparePartDescription + "' will not be imported.";
                            writeToLog(mSParePartLogValue, pPurchaseOrder, pSpirDescrip, tempRowNumberInt, "Error1018", theMsg);
                            generalInfoLogSummary.NumberOfErrors++;
                            pSpirLogSummary.NumberOfErrors++;
                            foundErrors = true;
                            break;
                    }
                }
                // Check PI for mandatory field and string error
                if (hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[2]["cmbPrice"]], 0, tempRowNumberInt, MandatoryHeaderNamesList[2]["cmbPrice"], mSParePartLogValue, tempSparePartDescription, ref pSpirLogSummary, pPurchaseOrder, pSpirDescrip))
                {
                    foundErrors = true;
                }
                else
                {
                    double tempPPValue;
                    // double.TryParse follows the current culture's number format, so which
                    // decimal and group separators count as numeric depends on the machine's
                    // settings. Text such as "n/a" logs Error1019.
                    if (!double.TryParse(pRow[MandatoryHeaderNamesList[2]["cmbPrice"]].ToString().Trim(), out tempPPValue))
                    {
                        theMsg = "Spare part price in column '" + MandatoryHeaderNamesList[2]["cmbPrice"] + "' does not match a numeric data type. Spare part: '" + tempSparePartDescription + "' will not be imported.";
                        writeToLog(mSParePartLogValue, pPurchaseOrder, pSpirDescrip, tempRowNumberInt, "Error1019", theMsg);
                        generalInfoLogSummary.NumberOfErrors++;
                        pSpirLogSummary.NumberOfErrors++;
                        foundErrors = true;
                    }
                }
            }
            #endregion
            #region Common things for all leading spare parts in an SPIL or SPIR and time dependent spare parts in SPIR - OPTIONAL
            // Check SNR for mandatory field and string error
            if (hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[2]["cmbDrawNo"]], 0, tempRowNumberInt, MandatoryHeaderNamesList[2]["cmbDrawNo"], mSParePartLogValue, tempSparePartDescription, ref pSpirLogSummary, pPurchaseOrder, pSpirDescrip))
            {
                foundErrors = true;
            }

            // Check SPN for mandatory field and string error
            if (hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[2]["cmbPosNo"]], 0, tempRowNumberInt, MandatoryHeaderNamesList[2]["cmbPosNo"], mSParePartLogValue, tempSparePartDescription, ref pSpirLogSummary, pPurchaseOrder, pSpirDescrip))
            {
                foundErrors = true;
            }

            // Check sparePartsPerEquipment for mandatory field and string error
            if (hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[2]["cmbParts"]], 0, tempRowNumberInt, MandatoryHeaderNamesList[2]["cmbParts"], mSParePartLogValue, tempSparePartDescription, ref pSpirLogSummary, pPurchaseOrder, pSpirDescrip))
            {
                foundErrors = true;
            }
            else
            {
                int tempPIValue;
                // The parts count must parse as a whole number. For example, "3" passes, while
                // "2.5" or "3 pcs" logs Error1020.
                if (!int.TryParse(pRow[MandatoryHeaderNamesList[2]["cmbParts"]].ToString().Trim(), out tempPIValue))
                {
                    theMsg = "Number of spare parts per equipment in column '" + MandatoryHeaderNamesList[2]["cmbParts"] + "' does not match an integer data type. Spare part '" + tempSparePartDescription + "' will not be imported.";
                    writeToLog(mSParePartLogValue, pPurchaseOrder, pSpirDescrip, tempRowNumberInt, "Error1020", theMsg);
                    generalInfoLogSummary.NumberOfErrors++;
                    pSpirLogSummary.NumberOfErrors++;
                    foundErrors = true;
                }
            }
            #endregion

            // True if any check in any tier logged an error for this row.
            return foundErrors;
        }
    }
}

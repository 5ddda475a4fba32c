/*
 * Exports the spare part records of the given SPIR ids into a new, visible Excel workbook and
 * returns a log name when something needed reporting. ExportSparePartInformationAdv merges the
 * rows of each SPIR into one table. It checks every cell value and copies the rows into an object
 * array: row 0 holds the column names, row 1 is kept free for edit-permission labels, and data
 * starts at row 2. The array is written to the sheet in one call, and the sheet is then styled:
 * row 2 gets red or lime labels chosen by the role stored in mUserRole, and columns are hidden
 * according to flags in the first row of the export set table. The temp log, the mHasErrors flag
 * and one reused progress event object link these steps.
 */
using System;
using System.Data;
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using System.Drawing;

namespace ObmeRex
{
    public partial class ImportBaseTables : BaseBus
    {
        /// <summary>
        /// SpirIdArray lists the SPIRs to export in order. SET_ID picks the export set whose first
        /// row of flags controls the per-row total lookup and which columns stay visible.
        /// pUserRoleTagNo selects the row 2 permission layout: roles 1, 2, 3, 4 and 7 have their
        /// own layouts, and any other value marks everything up to AO as not to be changed. Returns
        /// the temp file name without its ".log" suffix when errors or truncation warnings were
        /// raised, otherwise an empty string.
        /// </summary>
        public string ExportSparePartInformationAdv(int[] SpirIdArray, int SET_ID, long pUserRoleTagNo)
        {
            // Set when any review comment is cut to 8000 characters; together with mHasErrors it
            // decides whether the log name is returned at the end.
            bool modficationOccurred = false;
            // One progress object is reused for every update in this method; only Descrip1 is
            // changed later, so the other constructor values stay as given here for the whole
            // export.
            ProgressEventArgs ev = new ProgressEventArgs("", "Retrieving spare part information.", "", 0, 0, 0, 0, true);
            RaiseProgressEvent(ev);

            string tempPath = System.IO.Path.GetTempPath();
            // GetTempFileName creates an empty file and returns its unique path; the log is
            // written beside it under the same name plus ".log", and the name without that suffix
            // is what the method may return.
            string tempFileName = System.IO.Path.GetTempFileName();

            // Stored in the shared field; the row 2 labelling further down reads the role from
            // mUserRole, not from the parameter.
            mUserRole = pUserRoleTagNo;

            // Deleting a leftover file first means the File.Exists test at the end cannot be
            // satisfied by a stale log of the same name.
            if (File.Exists(tempFileName + ".log"))
            {
                File.Delete(tempFileName + ".log");
            }
            ActiveLog = new Rentetix.Loggers.FileLogger(tempFileName + ".log");
            ActiveLog.LogMessage("Export Spare Part Information");
            // Reset before the cell checks so that a value left from an earlier call on this
            // object does not raise the illegal-characters warning at the end; this method only
            // reads it afterwards.
            mHasErrors = false;

            // Only row 0 of this table is read below. Each flag is parsed with Convert.ToBoolean
            // on its string form, which accepts "True" or "False" in any case and throws a
            // FormatException on other text.
            DataTable SetDataTable = baseTableBus.GetExportSpSets(SET_ID);

            DataTable allDataTable = new DataTable();
            DataTable sparepartDataTable = new DataTable();

            // Marks the first SPIR so that the merged table's schema is taken from the first
            // result only.
            bool initialCall = true;
            // Rows are appended in the order of SpirIdArray, so the sheet lists them SPIR by SPIR.
            // With an empty array the merged table keeps no columns and no rows.
            foreach(int SPIRId in SpirIdArray)
            {
                allDataTable = spirData.GetSparePartInformationAdv(SPIRId);

                if (initialCall)
                {
                    // Clone copies only the structure, so the rows of this first SPIR are added by
                    // the import loop just like all later ones.
                    sparepartDataTable = allDataTable.Clone();
                    initialCall = false;
                }

                foreach (DataRow theRow in allDataTable.Rows)
                {
                    // ImportRow copies the row into the merged table; adding theRow directly would
                    // throw because it still belongs to allDataTable.
                    sparepartDataTable.ImportRow(theRow);
                }
            }


            ev.Descrip1 = "Exporting to Excel.";
            RaiseProgressEvent(ev);

            // Starts a new Excel instance through COM with one blank workbook; its active sheet
            // receives all data and formatting.
            Excel.Application excelApp = new Excel.ApplicationClass();
            Excel.Workbook excelWorkbook = excelApp.Workbooks.Add(Type.Missing);
            Excel.Worksheet excelWorksheet = (Excel.Worksheet)excelWorkbook.ActiveSheet;
            Excel.Range excelRange;
            // Array index of the next data row. Index 0 holds the headers and index 1 is left for
            // the permission labels, so data starts at 2. Array index n lands on sheet row n + 1,
            // so after the loop this value equals the last sheet row holding data.
            int excelRowCount = 2;

            long notUsed;
            // Sized as rows + 3 by columns + 1. With 5 data rows the array has 8 rows: headers at
            // 0, labels at 1, data at indices 2 to 6, and index 7 left empty. The loop writes
            // fixed column indices up to 41, so the merged table needs at least 42 columns.
            object[,] array;

            //Put the defined field labels in row1. In the rows after that the corresponding data will be exported
            array = new object[sparepartDataTable.Rows.Count + 3, sparepartDataTable.Columns.Count + 1];

            // Header names are the DataTable column names; Q1 and R1 may be replaced later by
            // user-defined labels.
            for (int i = 0; i < sparepartDataTable.Columns.Count; i++)
            {
                array[0, i] = sparepartDataTable.Columns[i].ColumnName; 
            }
                
            // Used only in the progress text; it equals the final excelRowCount, so for three data
            // rows the updates read "Row 3 of 5", "Row 4 of 5" and "Row 5 of 5".
            int InternalRowCount = sparepartDataTable.Rows.Count + excelRowCount;
            string id;
            foreach (DataRow theRow in sparepartDataTable.Rows)
            {
                int j;
                // Identifies the row in the invalid-character messages by purchase order, SPIR
                // description and spare part description. If one of these three column names is
                // missing, Columns[...] returns null and reading ColumnName throws a
                // NullReferenceException.
                id = "SPIR: " + theRow[sparepartDataTable.Columns["Equip Purch Order"].ColumnName].ToString() + " - " + theRow[sparepartDataTable.Columns["SPIR description"].ColumnName].ToString() +
                                                            "; Spare Part: " + theRow[sparepartDataTable.Columns["Spare Part Description"].ColumnName].ToString();
                // Every column of the row is passed to CheckStringOnInvalidChars with a context
                // string; the row number given is the array index, for example 2 for the first
                // data row.
                for (j = 0; j < sparepartDataTable.Columns.Count; j++)
                {
                    CheckStringOnInvalidChars(theRow[sparepartDataTable.Columns[j].ColumnName].ToString(), "Row " + excelRowCount.ToString() + ", " + id);
                }
                // When the set's TotUnits flag is on, cell 34 (sheet column AI) gets a count from
                // spBus, using column 4 converted to an integer and column 18 as text, instead of
                // the table's own column 34 value. When the flag is off the cell stays empty, and
                // column AI is hidden later.
                if (Convert.ToBoolean(SetDataTable.Rows[0]["TotUnits"].ToString()))
                {
                    notUsed = spBus.GetTotalSparePartsInDatabase(Convert.ToInt32(theRow[sparepartDataTable.Columns[4].ColumnName]), theRow[sparepartDataTable.Columns[18].ColumnName].ToString());
                    array[excelRowCount, 34] = notUsed.ToString();
                }
                // Columns 0 to 39 are copied as strings one by one, skipping 34, which is handled
                // above; DBNull values come out as empty text.
                array[excelRowCount, 0] = theRow[sparepartDataTable.Columns[0].ColumnName].ToString();
                array[excelRowCount, 1] = theRow[sparepartDataTable.Columns[1].ColumnName].ToString();
                array[excelRowCount, 2] = theRow[sparepartDataTable.Columns[2].ColumnName].ToString();
                array[excelRowCount, 3] = theRow[sparepartDataTable.Columns[3].ColumnName].ToString();
                array[excelRowCount, 4] = theRow[sparepartDataTable.Columns[4].ColumnName].ToString();
                array[excelRowCount, 5] = theRow[sparepartDataTable.Columns[5].ColumnName].ToString();
                array[excelRowCount, 6] = theRow[sparepartDataTable.Columns[6].ColumnName].ToString();
                array[excelRowCount, 7] = theRow[sparepartDataTable.Columns[7].ColumnName].ToString();
                array[excelRowCount, 8] = theRow[sparepartDataTable.Columns[8].ColumnName].ToString();
                array[excelRowCount, 9] = theRow[sparepartDataTable.Columns[9].ColumnName].ToString();
                array[excelRowCount, 10] = theRow[sparepartDataTable.Columns[10].ColumnName].ToString();
                array[excelRowCount, 11] = theRow[sparepartDataTable.Columns[11].ColumnName].ToString();
                array[excelRowCount, 12] = theRow[sparepartDataTable.Columns[12].ColumnName].ToString();
                array[excelRowCount, 13] = theRow[sparepartDataTable.Columns[13].ColumnName].ToString();
                array[excelRowCount, 14] = theRow[sparepartDataTable.Columns[14].ColumnName].ToString();
                array[excelRowCount, 15] = theRow[sparepartDataTable.Columns[15].ColumnName].ToString();
                array[excelRowCount, 16] = theRow[sparepartDataTable.Columns[16].ColumnName].ToString();
                array[excelRowCount, 17] = theRow[sparepartDataTable.Columns[17].ColumnName].ToString();
                array[excelRowCount, 18] = theRow[sparepartDataTable.Columns[18].ColumnName].ToString();
                array[excelRowCount, 19] = theRow[sparepartDataTable.Columns[19].ColumnName].ToString();
                array[excelRowCount, 20] = theRow[sparepartDataTable.Columns[20].ColumnName].ToString();
                array[excelRowCount, 21] = theRow[sparepartDataTable.Columns[21].ColumnName].ToString();
                array[excelRowCount, 22] = theRow[sparepartDataTable.Columns[22].ColumnName].ToString();
                array[excelRowCount, 23] = theRow[sparepartDataTable.Columns[23].ColumnName].ToString();
                array[excelRowCount, 24] = theRow[sparepartDataTable.Columns[24].ColumnName].ToString();
                array[excelRowCount, 25] = theRow[sparepartDataTable.Columns[25].ColumnName].ToString();
                array[excelRowCount, 26] = theRow[sparepartDataTable.Columns[26].ColumnName].ToString();
                array[excelRowCount, 27] = theRow[sparepartDataTable.Columns[27].ColumnName].ToString();
                array[excelRowCount, 28] = theRow[sparepartDataTable.Columns[28].ColumnName].ToString();
                array[excelRowCount, 29] = theRow[sparepartDataTable.Columns[29].ColumnName].ToString();
                array[excelRowCount, 30] = theRow[sparepartDataTable.Columns[30].ColumnName].ToString();
                array[excelRowCount, 31] = theRow[sparepartDataTable.Columns[31].ColumnName].ToString();
                array[excelRowCount, 32] = theRow[sparepartDataTable.Columns[32].ColumnName].ToString();
                array[excelRowCount, 33] = theRow[sparepartDataTable.Columns[33].ColumnName].ToString();
                array[excelRowCount, 35] = theRow[sparepartDataTable.Columns[35].ColumnName].ToString();
                array[excelRowCount, 36] = theRow[sparepartDataTable.Columns[36].ColumnName].ToString();
                array[excelRowCount, 37] = theRow[sparepartDataTable.Columns[37].ColumnName].ToString();
                array[excelRowCount, 38] = theRow[sparepartDataTable.Columns[38].ColumnName].ToString();
                array[excelRowCount, 39] = theRow[sparepartDataTable.Columns[39].ColumnName].ToString();
                // Column 40 (sheet column AO) goes through RemoveLeadingZerosFromString before it
                // is exported.
                array[excelRowCount, 40] = sparepartBus.RemoveLeadingZerosFromString(theRow[sparepartDataTable.Columns[40].ColumnName].ToString());
                //The review comments from the database are reduced to 8000 characters. EXCEL can handle 32,767 characters.
                //In order not to brake anything, but still prevent possible addition of a text string of more than 32,767 characters (e.g. EXCEL can handle 32,767 characters),
                //we shorten it to 8,000 (which should be plenty) here.
                if (theRow[sparepartDataTable.Columns[41].ColumnName].ToString().Length > 8000)
                {
                    // A comment longer than 8000 characters is cut to its first 8000, so a
                    // 9000-character comment loses its last 1000; exactly 8000 characters is kept
                    // whole. The log reports excelRowCount + 1, which is the sheet row: 3 for the
                    // first data row.
                    array[excelRowCount, 41] = BOFunctions.Left(theRow[sparepartDataTable.Columns[41].ColumnName].ToString(), 8000);
                    modficationOccurred = true;
                    ActiveLog.LogMessage("Warning, the Review Comments of the Spare Part in row " + (excelRowCount + 1) + " have been reduced to 8000 characters.");
                }
                else
                {
                    array[excelRowCount, 41] = theRow[sparepartDataTable.Columns[41].ColumnName].ToString();
                }

                // After the increment the value equals the sheet row of the row just written,
                // which is the number the progress text shows.
                excelRowCount++;

                ev.Descrip1 = "Exporting to Excel: Row " + excelRowCount + " of " + InternalRowCount;
                RaiseProgressEvent(ev);
            }

            //Change all fields to text format so Excel doesn't corupt decimals etc.
            for (int i = 0; i < sparepartDataTable.Columns.Count; i++)
            {
                // Column formats are set before the values are written. Columns whose lowercased
                // name matches none of the numeric patterns get text format "@", so Excel keeps
                // values such as leading zeros or decimal strings exactly as typed. Price,
                // delivery time, commission, initial, normal operation, order quantity, stock and
                // part-count columns keep the General format. The " commission", " initial", "
                // normal operation" and " stock" checks include a leading space, so they match
                // only when another word comes before them. Table column i maps to sheet column i
                // + 1.
                string fieldName = sparepartDataTable.Columns[i].ColumnName.ToLower();
                if (!(fieldName.StartsWith("unit price") || fieldName.StartsWith("delivery time") || fieldName.Contains(" commission") ||
                    fieldName.Contains(" initial") || fieldName.Contains(" normal operation") || fieldName.StartsWith("order quantity") ||
                    fieldName.Contains(" stock") || fieldName.StartsWith("total no of parts")))
                {
                    ((Excel.Range)excelWorksheet.Columns[i + 1, Type.Missing]).NumberFormat = "@";
                }
            }

            // Write the array to the worksheets using a range.
            SetRangeValue(1, 1, excelWorksheet, array);

            ev.Descrip1 = "Finalizing Excel sheet";   // Inform thhe user on progress
            RaiseProgressEvent(ev);               //  of this method 

            // Row 1 headers across the 42 columns A to AP, which are table columns 0 to 41, are
            // made bold on light grey.
            excelRange = (Excel.Range)excelWorksheet.get_Range("A1", "AP1");
            excelRange.Font.Bold = true;
            excelRange.Interior.Color = ColorTranslator.ToWin32(Color.LightGray);

            // Row 2, left blank in the array, now receives the edit-permission labels. A to L are
            // always red "Do not change", and the role blocks below mark further ranges. Within a
            // block a later range overwrites an earlier one; for role 1, M2:U2 is set to lime and
            // then S2 alone is turned back to red.
            excelRange = (Excel.Range)excelWorksheet.get_Range("A2", "L2");
            excelRange.Value2 = "Do not change";
            excelRange.Font.Bold = true;
            excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Red);

            // Role 1 layout: M to U editable except S; V to AJ locked; AK to AM editable; AN and
            // AO locked; AP editable.
            if (mUserRole == 1)
            {
                excelRange = (Excel.Range)excelWorksheet.get_Range("M2", "U2");
                excelRange.Value2 = "Can be changed";
                excelRange.Font.Bold = true;
                excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Lime);

                excelRange = (Excel.Range)excelWorksheet.get_Range("S2", "S2");
                excelRange.Value2 = "Do not change";
                excelRange.Font.Bold = true;
                excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Red);

                excelRange = (Excel.Range)excelWorksheet.get_Range("V2", "AJ2");
                excelRange.Value2 = "Do not change";
                excelRange.Font.Bold = true;
                excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Red);

                excelRange = (Excel.Range)excelWorksheet.get_Range("AK2", "AM2");
                excelRange.Value2 = "Can be changed";
                excelRange.Font.Bold = true;
                excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Lime);

                excelRange = (Excel.Range)excelWorksheet.get_Range("AN2", "AO2");
                excelRange.Value2 = "Do not change";
                excelRange.Font.Bold = true;
                excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Red);

                excelRange = (Excel.Range)excelWorksheet.get_Range("AP2", "AP2");
                excelRange.Value2 = "Can be changed";
                excelRange.Font.Bold = true;
                excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Lime);
            }
            else if (mUserRole == 2)
            {
                // Roles 2 and 3 get the same layout: M to U editable except S; V to AM locked; AN,
                // AO and AP editable.
                excelRange = (Excel.Range)excelWorksheet.get_Range("M2", "U2");
                excelRange.Value2 = "Can be changed";
                excelRange.Font.Bold = true;
                excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Lime);

                excelRange = (Excel.Range)excelWorksheet.get_Range("S2", "S2");
                excelRange.Value2 = "Do not change";
                excelRange.Font.Bold = true;
                excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Red);

                excelRange = (Excel.Range)excelWorksheet.get_Range("V2", "AM2");
                excelRange.Value2 = "Do not change";
                excelRange.Font.Bold = true;
                excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Red);

                excelRange = (Excel.Range)excelWorksheet.get_Range("AN2", "AO2");
                excelRange.Value2 = "Can be changed";
                excelRange.Font.Bold = true;
                excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Lime);

                excelRange = (Excel.Range)excelWorksheet.get_Range("AP2", "AP2");
                excelRange.Value2 = "Can be changed";
                excelRange.Font.Bold = true;
                excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Lime);

            }
            else if (mUserRole == 3)
            {
                // Same ranges, labels and colours as role 2.
                excelRange = (Excel.Range)excelWorksheet.get_Range("M2", "U2");
                excelRange.Value2 = "Can be changed";
                excelRange.Font.Bold = true;
                excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Lime);

                excelRange = (Excel.Range)excelWorksheet.get_Range("S2", "S2");
                excelRange.Value2 = "Do not change";
                excelRange.Font.Bold = true;
                excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Red);

                excelRange = (Excel.Range)excelWorksheet.get_Range("V2", "AM2");
                excelRange.Value2 = "Do not change";
                excelRange.Font.Bold = true;
                excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Red);

                excelRange = (Excel.Range)excelWorksheet.get_Range("AN2", "AO2");
                excelRange.Value2 = "Can be changed";
                excelRange.Font.Bold = true;
                excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Lime);

                excelRange = (Excel.Range)excelWorksheet.get_Range("AP2", "AP2");
                excelRange.Value2 = "Can be changed";
                excelRange.Font.Bold = true;
                excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Lime);
            }
            else if (mUserRole == 4)
            {
                // Role 4 reverses much of the pattern: M to AB locked except T; AC to AH editable;
                // AI to AO locked; AP editable.
                excelRange = (Excel.Range)excelWorksheet.get_Range("M2", "AB2");
                excelRange.Value2 = "Do not change";
                excelRange.Font.Bold = true;
                excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Red);

                excelRange = (Excel.Range)excelWorksheet.get_Range("T2", "T2");
                excelRange.Value2 = "Can be changed";
                excelRange.Font.Bold = true;
                excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Lime);

                excelRange = (Excel.Range)excelWorksheet.get_Range("AC2", "AH2");
                excelRange.Value2 = "Can be changed";
                excelRange.Font.Bold = true;
                excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Lime);

                excelRange = (Excel.Range)excelWorksheet.get_Range("AI2", "AO2");
                excelRange.Value2 = "Do not change";
                excelRange.Font.Bold = true;
                excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Red);

                excelRange = (Excel.Range)excelWorksheet.get_Range("AP2", "AP2");
                excelRange.Value2 = "Can be changed";
                excelRange.Font.Bold = true;
                excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Lime);

            }
            else if (mUserRole == 7)
            {  
                // Role 7 may change only AP, the review comments column.
                excelRange = (Excel.Range)excelWorksheet.get_Range("M2", "AO2");
                excelRange.Value2 = "Do not change";
                excelRange.Font.Bold = true;
                excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Red);

                excelRange = (Excel.Range)excelWorksheet.get_Range("AP2", "AP2");
                excelRange.Value2 = "Can be changed";
                excelRange.Font.Bold = true;
                excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Lime);

            }
            else
            {
                // Any other role value marks A to AO as locked and leaves AP2 without a label.
                excelRange = (Excel.Range)excelWorksheet.get_Range("A2", "AO2");
                excelRange.Value2 = "Do not change";
                excelRange.Font.Bold = true;
                excelRange.Interior.Color = ColorTranslator.ToWin32(Color.Red);
            }

            // The border runs from A1 to the last data row, because excelRowCount now equals that
            // sheet row: 5 for three data rows. With no data rows it is 2, so the border covers
            // just the header and label rows.
            excelRange = (Excel.Range)excelWorksheet.get_Range("A1", "AP" + excelRowCount);
            excelRange.BorderAround(Excel.XlLineStyle.xlContinuous, Excel.XlBorderWeight.xlMedium, Excel.XlColorIndex.xlColorIndexAutomatic, Excel.XlColorIndex.xlColorIndexAutomatic);
            excelRange.HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
            // A to AO are autofitted over all rows, but AP only to its header cell, so review
            // comments of up to 8000 characters do not stretch that column.
            excelWorksheet.get_Range("A1", "AO" + excelRowCount).Columns.AutoFit();
            excelWorksheet.get_Range("AP1", "AP1").Columns.AutoFit();

            // Columns A and E are always hidden by setting their width to 0, whatever the set's
            // flags say.
            excelRange = excelWorksheet.get_Range("A:A");
            excelRange = excelRange.EntireColumn;
            excelRange.ColumnWidth = 0;

            excelRange = excelWorksheet.get_Range("E:E");
            excelRange = excelRange.EntireColumn;
            excelRange.ColumnWidth = 0;

            // A copy of the defaults table supplies the user-defined labels written into Q1 and R1
            // below.
            DataTable DefaultsTable = baseTables.Defaults.Copy();

            // Each remaining column is hidden with width 0 when its flag in the set's first row is
            // false. Hidden columns stay in the sheet with their data, and the flags are checked
            // in sheet column order from C to AP.
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["SupplRef"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("C:C");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["SPIRDescrip"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("D:D");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["SpareDescr"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("F:F");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["SupplOrderNumb"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("G:G");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["SupplOrderName"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("H:H");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["SupplOrderCode"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("I:I");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["ManufactOrderNo"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("J:J");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["Manufact"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("K:K");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["ManufactCode"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("L:L");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["dimension"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("M:M");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["sparepartmaterial"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("N:N");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["hazardous"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("O:O");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["ShelfLife"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("P:P");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["userdef1"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("Q:Q");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            else
            {
                // When the first user-defined column is shown, its header cell Q1 (row 1, column
                // 17) is replaced by the configured label followed by " (max 255 char)".
                excelWorksheet.Cells[1, 17] = DefaultsTable.Rows[0]["UserDefLabel1"].ToString() + " (max 255 char)";
            }

            if (!Convert.ToBoolean(SetDataTable.Rows[0]["userdef2"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("R:R");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            else
            {
                // Same as for Q1, but for R1 (column 18), using the second user-defined label.
                excelWorksheet.Cells[1, 18] = DefaultsTable.Rows[0]["UserDefLabel2"].ToString() + " (max 255 char)";
            }

            if (!Convert.ToBoolean(SetDataTable.Rows[0]["AdvArtNo"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("S:S");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["TypeIndicator"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("T:T");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["Material"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("U:U");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["SupplPrice"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("V:V");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["Currency"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("W:W");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["SupplDelivTime"].ToString()))
            {
                // The delivery time flag hides two adjacent columns, X and Y.
                excelRange = excelWorksheet.get_Range("X:Y");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["SupplCom"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("Z:Z");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["SupplInit"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("AA:AA");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["SupplNorm"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("AB:AB");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["AdvCom"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("AC:AC");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["AdvInit"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("AD:AD");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["AdvNorm"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("AE:AE");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["OrderQnty"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("AF:AF");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["MinimalStock"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("AG:AG");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["EmergencyStock"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("AH:AH");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            // This is the same TotUnits flag as in the data loop; when it is off, the AI cells
            // were never filled and the column is hidden.
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["TotUnits"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("AI:AI");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["Measure"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("AJ:AJ");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["EPCCom"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("AK:AK");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["EPCInit"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("AL:AL");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["EPCNorm"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("AM:AM");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["EPCArtNo"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("AN:AN");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["SAPMMArtNo"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("AO:AO");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }
            if (!Convert.ToBoolean(SetDataTable.Rows[0]["SpReviewComments"].ToString()))
            {
                excelRange = excelWorksheet.get_Range("AP:AP");
                excelRange = excelRange.EntireColumn;
                excelRange.ColumnWidth = 0;
            }

            // Excel is shown and handed to the user instead of being saved or closed, so the
            // workbook stays open for editing.
            excelApp.Visible = true;
            excelApp.UserControl = true;

            // Releases this method's runtime-callable wrapper reference to the workbook; the
            // workbook itself stays open in the visible Excel.
            if (System.Runtime.InteropServices.Marshal.IsComObject(excelWorkbook)) System.Runtime.InteropServices.Marshal.ReleaseComObject(excelWorkbook);

            ActiveLog.LogMessage("Finished Export Spare Part Information");

            // A log name is returned only when something was reported, either illegal characters
            // through mHasErrors or truncated review comments. An export with neither returns an
            // empty string, even though a log was written.
            if (mHasErrors || modficationOccurred)
            {
                if (mHasErrors)
                {
                    // Only illegal characters raise the OK-only warning through the decision
                    // event; truncation alone is recorded only in the log.
                    DecisionEventArgs dev = new DecisionEventArgs("Export Spare Part Information", "The exported Spare Part Information contains illegal characters.", DecisionEventArgs.CYButtons.OK,
                        DecisionEventArgs.CYIcons.Warning);
                    RaiseDecisionEvent(dev);
                }
                if (File.Exists(tempFileName + ".log"))
                {
                    // Returns the temp file name without ".log"; the log itself is at that name
                    // plus ".log".
                    return tempFileName;
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return "";
            }
        }
    }
}

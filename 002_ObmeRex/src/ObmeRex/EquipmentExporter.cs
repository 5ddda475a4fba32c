/*
 * Exports equipment rows for a set of spir ids into a new, visible Excel workbook and marks which
 * columns the user may edit. Export turns the ids into strings and fetches a DataTable through
 * EquipmentData. It copies the table into a 2D object array and writes that array to the sheet in
 * one Value2 assignment. Row 2 is then filled with "Do not change" or "Can be changed" markers,
 * and the role code chooses the markers for columns J to L. Progress goes out through
 * OnProgressIndication, which must have a subscriber before Export runs or reporting throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using Espir_Data;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObmeRex
{
    public class EquipmentExporter : IProgressReporter, IDecisionRaiser
    {
        /// <summary>
        /// Compared in SetColumnsChangeableForCurrentRole to choose the markers for columns J, K
        /// and L.
        /// </summary>
        private readonly long roleCode;
        private readonly ArrayList spirIds;
        private readonly EquipmentData equipmentData;

        public EquipmentExporter(ArrayList spirIds, long roleCode)
        {
            this.equipmentData = new EquipmentData();
            this.spirIds = spirIds;
            this.roleCode = roleCode;
        }

        public event ProgressIndication OnProgressIndication;
        public event DecisionRequired OnDecisionRequired;

        public bool Cancelled { get; private set; }

        /// <summary>
        /// Throws rather than skipping when nobody listens, so Export and both ReportProgress
        /// overloads need a subscriber first.
        /// </summary>
        public void RaiseProgressEvent(ProgressEventArgs args)
        {
            if (OnProgressIndication == null)
            {
                throw new Exception("Unable to report progress. No subscription to the event 'OnProgressIndication'");
            }

            this.OnProgressIndication(args);
        }

        public void ReportProgress(string title, string task, int completedItems, int totalItems)
        {
            // The percentage is completed over total as a double, e.g. 3 of 8 gives 37.5%; a total
            // of zero gives a non-finite ratio instead of throwing.
            task = string.Format("{0}  ({1}, Percentage completed: {2:0.0%})", title, task, (double)completedItems / totalItems);

            var evt = new ProgressEventArgs(string.Empty, task, string.Empty, completedItems, totalItems, 0, 0, false);
            RaiseProgressEvent(evt);
        }

        public void ReportProgress(string title, string task)
        {
            task = string.Format("{0}  ({1})", title, task);

            // Passes zero counts with the final flag true, unlike the counted overload, which
            // passes false.
            var evt = new ProgressEventArgs(string.Empty, task, string.Empty, 0, 0, 0, 0, true);
            RaiseProgressEvent(evt);
        }

        public void RaiseDecisionEvent(DecisionEventArgs args)
        {
            // Invokes the event without a null check; OnDecisionRequiredIsNull lets callers test
            // for a subscriber first.
            this.OnDecisionRequired(args);
        }

        public bool OnDecisionRequiredIsNull()
        {
            return OnDecisionRequired == null;
        }

        public void Export()
        {
            // When the id list is null or empty, nothing is fetched, no Excel instance starts and
            // no progress is raised.
            if (spirIds == null || spirIds.Count == 0)
            {
                return;
            }

            // Sets the current thread's culture to en-US before any Excel call and does not
            // restore it afterwards.
            SetExcelLocaleSettingsToEnglish();
            ReportProgress("Exporting Equipment Information", "Retrieving Information.");

            var spirIdsList = ConvertToStringList(spirIds);
            var data = equipmentData.GetEquipments(spirIdsList);

            ReportProgress("Exporting Equipment Information", "Exporting to Excel.");

            //Create the Excel application object and make it visible
            var excelApp = new ApplicationClass();
            var workbook = excelApp.Workbooks.Add(Type.Missing);
            var excelSheet = (Worksheet)workbook.ActiveSheet;
            
            //Initialize the object array: Create a two dimensional object array, readable by Excel
            var range = new object[data.Rows.Count + 3, data.Columns.Count + 1];

            //Populate header
            for (int j = 0; j < data.Columns.Count; j++)
            {
                range[0, j] = data.Columns[j].ColumnName;
            }

            //Populate data
            int rowCounter = 2;
            // rowCounter ends at Rows.Count + 2, the sheet row of the last data row: with 5 rows,
            // data fills sheet rows 3 to 7 and rowCounter is 7.
            foreach (DataRow datarow in data.Rows) 
            {
                for (int j = 0; j < data.Columns.Count; j++)
                {
                    range[rowCounter, j] = datarow[j].ToString();
                }
                rowCounter++;
            }

            //Set the correct range for the object
            SetRangeValue(1, 1, excelSheet, range);

            // Header styling and the borders below are fixed to columns A through L, whatever the
            // number of data columns.
            var headerRange = excelSheet.get_Range("A1", "L1");
            headerRange.Font.Bold = true;
            headerRange.Interior.Color = ColorTranslator.ToWin32(Color.LightGray);

            SetColumnChangeable(excelSheet.get_Range("A2", "A2"), false);
            SetColumnChangeable(excelSheet.get_Range("B2", "B2"), false);
            SetColumnChangeable(excelSheet.get_Range("C2", "C2"), false);
            SetColumnChangeable(excelSheet.get_Range("D2", "D2"), false);
            SetColumnChangeable(excelSheet.get_Range("E2", "E2"), false);
            SetColumnChangeable(excelSheet.get_Range("F2", "F2"), false);
            SetColumnChangeable(excelSheet.get_Range("G2", "G2"), false);
            SetColumnChangeable(excelSheet.get_Range("H2", "H2"), false);
            SetColumnChangeable(excelSheet.get_Range("I2", "I2"), false);

            SetColumnsChangeableForCurrentRole(excelSheet);

            // The border and autofit span from the header through the last data row.
            var cellsRange = excelSheet.get_Range("A1", "L" + rowCounter);
            cellsRange.BorderAround(XlLineStyle.xlContinuous, XlBorderWeight.xlMedium, XlColorIndex.xlColorIndexAutomatic, XlColorIndex.xlColorIndexAutomatic);
            cellsRange.Columns.AutoFit();

            // A width of zero hides column A from view while its values stay in the sheet.
            excelSheet.get_Range("A:A", Type.Missing).EntireColumn.ColumnWidth = 0;

            // Control passes to the user with the workbook open; the code neither saves nor closes
            // it and releases only the workbook's COM reference.
            excelApp.Visible = true;
            excelApp.UserControl = true;

            if (Marshal.IsComObject(workbook)) Marshal.ReleaseComObject(workbook);
        }

        /// <summary>
        /// Fills the row 2 markers for J, K and L by role; Export has already marked A to I.
        /// </summary>
        private void SetColumnsChangeableForCurrentRole(Worksheet sheet)
        {
            switch (roleCode)
            {
                case (long)Espir_Properties.Security.Role.EPCContractor: //Only equipment number cannot be changed by requester
                    SetColumnChangeable(sheet.get_Range("J2", "J2"), false);
                    SetColumnChangeable(sheet.get_Range("K2", "K2"), true);
                    SetColumnChangeable(sheet.get_Range("L2", "L2"), true);
                    break;

                case (long)Espir_Properties.Security.Role.DataUploadSpecialist:
                    SetColumnChangeable(sheet.get_Range("J2", "J2"), false);
                    SetColumnChangeable(sheet.get_Range("K2", "K2"), false);
                    SetColumnChangeable(sheet.get_Range("L2", "L2"), false);
                    break;

                default:   //All other roles can change everything
                    SetColumnChangeable(sheet.get_Range("J2", "J2"), true);
                    SetColumnChangeable(sheet.get_Range("K2", "K2"), true);
                    SetColumnChangeable(sheet.get_Range("L2", "L2"), true);
                    break;
            }
        }

        //Copy the 2D array object into the Excel sheet using the top left Range object, as an indicator of where to start
        //The size of the range will be set within the function, using the dimensions of the 2D array as reference
        //Note: Remember that the 2D array should have the same dimensions as the Excel Range used, otherwise an error will occur
        //We will set the Range value here using the Value2 property, since it is faster than Value 
        private void SetRangeValue(int columnIndex, int rowIndex, Excel._Worksheet sheet, object[,] data)
        {
            // An index of zero is raised to 1, the first Excel row or column.
            if (columnIndex == 0)
            {
                columnIndex = 1;
            }
            if (rowIndex == 0)
            {
                rowIndex = 1;
            }

            // The end cell adds the array size minus one to the start, so from 1,1 an 8 by 13
            // array covers A1:M8 and its dimensions match what Value2 receives.
            var xlRange = sheet.get_Range(sheet.Cells[columnIndex, rowIndex],
                                          sheet.Cells[rowIndex + (data.GetLength(0)-1), columnIndex + (data.GetLength(1)-1)]);
            
            xlRange.Value2 = data;
        }

        private static void SetExcelLocaleSettingsToEnglish()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }

        private static List<string> ConvertToStringList(IEnumerable arrayList)
        {
            var list = new List<string>();
            foreach (var obj in arrayList)
            {
                // Each element is converted with ToString, so a null element throws.
                list.Add(obj.ToString());
            }

            return list;
        }

        private static void SetColumnChangeable(Range column, bool canBeChanged)
        {
            // Writes the marker text in bold, on a lime fill for editable columns or a red fill
            // for locked ones.
            column.Value2 = canBeChanged ? "Can be changed" : "Do not change";
            column.Font.Bold = true;
            column.Interior.Color = canBeChanged ? ColorTranslator.ToWin32(Color.Lime) : ColorTranslator.ToWin32(Color.Red);
        }
    }
}

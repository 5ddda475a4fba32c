/*
 * Writes column-oriented report data into a new Excel workbook through COM interop and leaves
 * Excel open and visible for the user. SetData must be called before Export, which otherwise
 * throws InvalidDataException. Each IEspirColumn becomes one sheet column, with the header in row
 * 1 and its values below. The columns are then autofitted, the header row is made bold and light
 * gray, and the used range gets a border.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Espir_Properties;
using System.Threading;
using System.Globalization;

using Excel = Microsoft.Office.Interop.Excel;
using Workbook = Microsoft.Office.Interop.Excel.Workbook;
using ExcelApplication = Microsoft.Office.Interop.Excel.ApplicationClass;
using Color = System.Drawing.Color;
using ColorTranslator = System.Drawing.ColorTranslator;

namespace ObmeRex
{
    public class ExcelExporter : IExporter
    {
        private IEnumerable<IEspirColumn> reportData;
        private Excel.Worksheet worksheet;

        public void Export()
        {
            if (reportData == null)
                throw new InvalidDataException("Report data is empty, use the SetData method first before using the Export method.");

            // Sets the culture of the whole current thread to en-US. It is not restored
            // afterwards.
            SetExcelLocaleSettingsToEnglish();

            Excel.Application excelApplication = new ExcelApplication();
            Workbook workbook = excelApplication.Workbooks.Add(Type.Missing);

            worksheet = (Excel.Worksheet)workbook.ActiveSheet;
            FillWorkSheetWithData();
            ConfigureExcelColumns();
            ConfigureExcelHeader();
            SurroundDataWithBorder();

            excelApplication.Visible = true;
            excelApplication.UserControl = true;
            // Only the workbook's COM reference is released; the application stays open under the
            // user's control.
            if (Marshal.IsComObject(workbook)) Marshal.ReleaseComObject(workbook);
        }

        private static void SetExcelLocaleSettingsToEnglish()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }

        public void SetData(IEnumerable<IEspirColumn> data)
        {
            reportData = data;
        }

        private void ConfigureExcelColumns()
        {
            worksheet.Columns.AutoFit();
        }

        /// <summary>
        /// For example, a first column with 3 values fills A1 with its header and A2 to A4 with the
        /// values, and the next column starts again at row 1 in column B.
        /// </summary>
        private void FillWorkSheetWithData()
        {
            int currentColumnNumber = 1;
            int currentRowNumber;

            foreach (IEspirColumn column in reportData)
            {
                currentRowNumber = 1;

                worksheet.Cells[currentRowNumber, currentColumnNumber] = column.ColumnHeaderName;

                foreach (string value in column.Data)
                {
                    currentRowNumber++;
                    worksheet.Cells[currentRowNumber, currentColumnNumber] = value;
                }

                currentColumnNumber++;
            }
        }

        private void SurroundDataWithBorder()
        {
            unchecked { worksheet.UsedRange.BorderAround(Excel.XlLineStyle.xlContinuous, Excel.XlBorderWeight.xlMedium, Excel.XlColorIndex.xlColorIndexAutomatic, Excel.XlColorIndex.xlColorIndexAutomatic); }
        }

        private void ConfigureExcelHeader()
        {
            // The entire first row is styled, not just the filled header cells.
            Excel.Range headerRange = worksheet.Rows[1, Missing.Value];
            headerRange.Font.Bold = true;
            headerRange.Interior.Color = ColorTranslator.ToWin32(Color.LightGray);
        }
    }
}

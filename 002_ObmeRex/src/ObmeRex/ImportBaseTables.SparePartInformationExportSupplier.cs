/*
 * Exports the spare-part rows of one SPIR to a new, unsaved Excel workbook that is left open for
 * the user to edit. It reads the data table and a sheet-layout row, writes a header row, a row of
 * red and green bands over column groups, and one data row per record. It then hides columns: some
 * always, others according to the layout flags. Each cell value is passed to
 * CheckStringOnInvalidChars with a row context, and a log file sits beside a temporary file. The
 * method returns that log's path when mHasErrors is set at the end; otherwise it returns an empty
 * string.
 */
using System;
using System.Data;
using System.Reflection;
using Rentetix;
using Rentetix.Loggers;
using Microsoft.Office.Interop.Excel;
using Espir_Data;
using Espir_Properties;
using Excel = Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;
using System.IO;
using System.Drawing;

namespace ObmeRex
{
	public partial class ImportBaseTables: BaseBus
	{
		/// <summary>
		/// Builds the export sheet for SpirId, using the layout row of SET_ID to decide which
		/// columns stay visible. Returns the log path only when the export flagged illegal
		/// characters. In every other case, including the advisor build, it returns an empty
		/// string.
		/// </summary>
		public string ExportSparePartInformationSuppl(int SpirId,int SET_ID)
		{
			// Advisor builds return before any log, query or Excel instance is created.
			if (CurrentBuild.IsAdvisorBuild)
				return string.Empty;
 
			// One args object serves both progress messages; only Descrip1 changes before the
			// second raise.
			var progressArgs = new ProgressEventArgs("", "Retrieving SparePart Information.", "", 0, 0, 0, 0, true);
			RaiseProgressEvent(progressArgs);

			System.IO.Path.GetTempPath ();
			// GetTempFileName creates a uniquely named empty file. The log takes that name plus
			// ".log", so the returned path points at the log only after the caller appends the
			// suffix.
			string outFilePath = System.IO.Path.GetTempFileName();
			// Any existing log of that name is removed, so the new FileLogger does not start from
			// an older file's contents.
			if (File.Exists(outFilePath + ".log"))
				File.Delete(outFilePath + ".log");
			ActiveLog = new FileLogger(outFilePath + ".log");
			ActiveLog.LogMessage("Export Spare Part Information");
			// Cleared before export so that only problems from this run can trigger the warning
			// and the log path at the end.
			mHasErrors = false;
			// Only Rows[0] of this table is read later, so it must hold at least one row. Each
			// flag read below must be text that Convert.ToBoolean accepts ("True"/"False"); other
			// text throws a FormatException.
			DataTable mSheetLayout=baseTableBus.GetExportSpSets(SET_ID);
			var sparepartinfo = new DataTable(); 
			sparepartinfo = spirData.GetSparePartInformationSuppl(SpirId);

			progressArgs.Descrip1 = "Exporting to Excel.";
			RaiseProgressEvent(progressArgs);
			// Starts an Excel instance and adds a blank workbook. The first sheet of that workbook
			// receives everything.
			var excelApp = new ApplicationClass();
			var workbook = excelApp.Workbooks.Add ();
			try
			{
				
				var sheet1 = (Worksheet) workbook.ActiveSheet;
				// Writes each data column name into row 1. Any column whose lower-cased name
				// matches none of the numeric patterns below gets the text format "@", so Excel
				// keeps its values as typed. For example, "Unit Price EUR" becomes "unit price
				// eur", matches "unit price" and stays General, while "Spare Part Description"
				// becomes text. The Contains patterns need a leading space: "min stock" matches "
				// stock", but "stock level" does not.
				for (int titleCol = 0; titleCol < sparepartinfo.Columns.Count; titleCol++)
				{
					sheet1.Cells[1, titleCol + 1] = sparepartinfo.Columns[titleCol].ColumnName;

					var checkHeader = sparepartinfo.Columns[titleCol].ColumnName.ToLower();
					if (!checkHeader.StartsWith("unit price") &&
					    !checkHeader.StartsWith("delivery time") &&                  
					    !checkHeader.Contains(" commission") &&
					    !checkHeader.Contains(" initial") &&
					    !checkHeader.Contains(" normal operation") &&
					    !checkHeader.StartsWith("order quantity") &&
					    !checkHeader.Contains(" stock") &&
					    !checkHeader.StartsWith("total no of parts"))
					{
						((Excel.Range) sheet1.Columns[titleCol + 1, Missing.Value]).NumberFormat = "@";
					}

				}
				

				// A to AK is 37 columns, matching the 37 cells written per data row below.
				Excel.Range meCell = sheet1.get_Range("A1", "AK1");
				meCell.Font.Bold = true;
				meCell.Interior.Color = ColorTranslator.ToWin32(Color.LightGray);

				// Row 2 marks the column groups: red "Do not change" over A–J, M, S–Z and AD–AK,
				// and green "Can be changed" over K–L, N–R and AA–AC. If the column order changes,
				// these bands must move with it.
				meCell = sheet1.get_Range("A2", "J2");
				meCell.Value2 = "Do not change";
				meCell.Font.Bold = true;
				meCell.Interior.Color = ColorTranslator.ToWin32(Color.Red);

				meCell = sheet1.get_Range("K2", "L2");
				meCell.Value2 = "Can be changed";
				meCell.Font.Bold = true;
				meCell.Interior.Color = ColorTranslator.ToWin32(Color.Lime);

				meCell = sheet1.get_Range("M2", "M2");
				meCell.Value2 = "Do not change";
				meCell.Font.Bold = true;
				meCell.Interior.Color = ColorTranslator.ToWin32(Color.Red);

				meCell = sheet1.get_Range("N2", "R2");
				meCell.Value2 = "Can be changed";
				meCell.Font.Bold = true;
				meCell.Interior.Color = ColorTranslator.ToWin32(Color.Lime);

				meCell = sheet1.get_Range("S2", "Z2");
				meCell.Value2 = "Do not change";
				meCell.Font.Bold = true;
				meCell.Interior.Color = ColorTranslator.ToWin32(Color.Red);

				meCell = sheet1.get_Range("AA2", "AC2");
				meCell.Value2 = "Can be changed";
				meCell.Font.Bold = true;
				meCell.Interior.Color = ColorTranslator.ToWin32(Color.Lime);

				meCell = sheet1.get_Range("AD2", "AK2");
				meCell.Value2 = "Do not change";
				meCell.Font.Bold = true;
				meCell.Interior.Color = ColorTranslator.ToWin32(Color.Red);

				// Data starts at row 3 because rows 1 and 2 hold the headers and the bands.
				int row = 3;

				foreach (DataRow spinfo in sparepartinfo.Rows)
				{
					// Builds the context text for invalid-character messages. The DataRow indexer
					// throws if any of these three column names is missing from the result.
					var sparepart = "SPIR: " + spinfo["Equip Purch Order"] + " - " + spinfo["SPIR description"] + "; " +
					                "Spare Part: "+ spinfo["Spare Part Description"];
					// Every column's value is checked, with "Row n, " plus the spare-part text as
					// context.
					for (int col = 0; col < sparepartinfo.Columns.Count; col++)
					{
						CheckStringOnInvalidChars(spinfo[sparepartinfo.Columns[col].ColumnName].ToString(), "Row " + row + ", " + sparepart);
					}

					// Column 5 must hold a value convertible to int; column 18 is passed as text.
					long totalSparePartsInDatabase =
						spBus.GetTotalSparePartsInDatabase(Convert.ToInt32(spinfo[sparepartinfo.Columns[5].ColumnName]),
							spinfo[sparepartinfo.Columns[18].ColumnName].ToString());

					// Cells are filled by position, so the table needs at least 37 columns
					// (indexes 0 to 36), or Columns[] throws. Sheet column n takes table column
					// n-1.
					sheet1.Cells[row, 1] = spinfo[ sparepartinfo.Columns[0].ColumnName].ToString();
					sheet1.Cells[row, 2] = spinfo[ sparepartinfo.Columns[1].ColumnName].ToString();
					sheet1.Cells[row, 3] = spinfo[ sparepartinfo.Columns[2].ColumnName].ToString();
					sheet1.Cells[row, 4] = spinfo[ sparepartinfo.Columns[3].ColumnName].ToString();
					sheet1.Cells[row, 5] = spinfo[ sparepartinfo.Columns[4].ColumnName].ToString();
					sheet1.Cells[row, 6] = spinfo[ sparepartinfo.Columns[5].ColumnName].ToString();
					sheet1.Cells[row, 7] = spinfo[ sparepartinfo.Columns[6].ColumnName].ToString();
					sheet1.Cells[row, 8] = spinfo[ sparepartinfo.Columns[7].ColumnName].ToString();
					sheet1.Cells[row, 9] = spinfo[ sparepartinfo.Columns[8].ColumnName].ToString();
					sheet1.Cells[row, 10] = spinfo[ sparepartinfo.Columns[9].ColumnName].ToString();
					sheet1.Cells[row, 11] = spinfo[ sparepartinfo.Columns[10].ColumnName].ToString();
					sheet1.Cells[row, 12] = spinfo[sparepartinfo.Columns[11].ColumnName].ToString();
					sheet1.Cells[row, 13] = spinfo[ sparepartinfo.Columns[12].ColumnName].ToString();
					sheet1.Cells[row, 14] = spinfo[ sparepartinfo.Columns[13].ColumnName].ToString();
					sheet1.Cells[row, 15] = spinfo[ sparepartinfo.Columns[14].ColumnName].ToString();
					sheet1.Cells[row, 16] = spinfo[ sparepartinfo.Columns[15].ColumnName].ToString();
					sheet1.Cells[row, 17] = spinfo[ sparepartinfo.Columns[16].ColumnName].ToString();
					sheet1.Cells[row, 18] = spinfo[ sparepartinfo.Columns[17].ColumnName].ToString();
					sheet1.Cells[row, 19] = spinfo[ sparepartinfo.Columns[18].ColumnName].ToString();
					sheet1.Cells[row, 20] = spinfo[ sparepartinfo.Columns[19].ColumnName].ToString();
					sheet1.Cells[row, 21] = spinfo[sparepartinfo.Columns[20].ColumnName].ToString();
					sheet1.Cells[row, 22] = spinfo[ sparepartinfo.Columns[21].ColumnName].ToString();
					sheet1.Cells[row, 23] = spinfo[sparepartinfo.Columns[22].ColumnName].ToString();
					sheet1.Cells[row, 24] = spinfo[ sparepartinfo.Columns[23].ColumnName].ToString();
					sheet1.Cells[row, 25] = spinfo[ sparepartinfo.Columns[24].ColumnName].ToString();
					sheet1.Cells[row, 26] = spinfo[sparepartinfo.Columns[25].ColumnName].ToString();
					sheet1.Cells[row, 27] = spinfo[ sparepartinfo.Columns[26].ColumnName].ToString();
					sheet1.Cells[row, 28] = spinfo[sparepartinfo.Columns[27].ColumnName].ToString();
					sheet1.Cells[row, 29] = spinfo[ sparepartinfo.Columns[28].ColumnName].ToString();
					sheet1.Cells[row, 30] = spinfo[ sparepartinfo.Columns[29].ColumnName].ToString();
					sheet1.Cells[row, 31] = spinfo[sparepartinfo.Columns[30].ColumnName].ToString();
					sheet1.Cells[row, 32] = spinfo[ sparepartinfo.Columns[31].ColumnName].ToString();
					sheet1.Cells[row, 33] = spinfo[ sparepartinfo.Columns[32].ColumnName].ToString();
					sheet1.Cells[row, 34] = spinfo[ sparepartinfo.Columns[33].ColumnName].ToString();
					sheet1.Cells[row, 35] = spinfo[ sparepartinfo.Columns[34].ColumnName].ToString();
					// Sheet column 36 (AJ) gets the computed total instead of table column 35. The
					// AJ header still shows column 35's name.
					sheet1.Cells[row, 36] = totalSparePartsInDatabase.ToString();
					sheet1.Cells[row, 37] = spinfo[ sparepartinfo.Columns[36].ColumnName].ToString();
					// After the loop, row-1 is the last data row. With no data rows it is 2, so
					// the range below still covers A1:AK2.
					row++;
				}

				
				// The border, left alignment and AutoFit cover only the header, band and data
				// rows. The column hiding that follows works on whole columns.
				meCell = sheet1.get_Range("A1", "AK" + (row - 1).ToString());
				
				meCell.BorderAround(Excel.XlLineStyle.xlContinuous, Excel.XlBorderWeight.xlMedium, Excel.XlColorIndex.xlColorIndexAutomatic, Excel.XlColorIndex.xlColorIndexAutomatic);
				meCell.HorizontalAlignment =  Excel.XlHAlign.xlHAlignLeft;

				meCell.Columns.AutoFit();

				// A width of 0 hides a column. A, F and J are hidden whatever the layout says.
				Excel.Range excelRg = (Excel.Range)sheet1.get_Range("A:A", Missing.Value);
				Excel.Range excelRange = (Excel.Range)excelRg.EntireColumn;
				excelRange.ColumnWidth = 0;

				excelRg = (Excel.Range)sheet1.get_Range("F:F", Missing.Value);
				excelRange = (Excel.Range)excelRg.EntireColumn;
				excelRange.ColumnWidth = 0;

				excelRg = (Excel.Range)sheet1.get_Range("J:J", Missing.Value);
				excelRange = (Excel.Range)excelRg.EntireColumn;
				excelRange.ColumnWidth = 0;
				
				
				// The first row of the defaults table supplies the labels written into R1 and S1
				// when the user-defined columns are shown.
				DataTable mDefaults = baseTables.Defaults;

				excelRg = (Excel.Range)sheet1.get_Range("M:M", Missing.Value);
				excelRange = (Excel.Range)excelRg.EntireColumn;
				excelRange.ColumnWidth = 0;
				
				mDefaults = baseTables.Defaults;

				// S to V and AD to AJ are hidden here unconditionally. The per-flag hides below
				// for S, T, U, V, AG, AH, AI and AJ therefore change nothing while these lines
				// remain.
				excelRg = (Excel.Range)sheet1.get_Range("S:V", Missing.Value);
				excelRange = (Excel.Range)excelRg.EntireColumn;
				excelRange.ColumnWidth = 0;
				
				mDefaults = baseTables.Defaults;

				excelRg = (Excel.Range)sheet1.get_Range("AD:AJ", Missing.Value);
				excelRange = (Excel.Range)excelRg.EntireColumn;
				excelRange.ColumnWidth = 0;
				
				mDefaults = baseTables.Defaults;
				
				// From here on, each layout flag that is false hides its column; a true flag
				// leaves it visible.
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["SupplRef"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("C:C", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth = 0;
				}
				
				// TypeIndicator controls both column D here and column U further down.
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["TypeIndicator"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("D:D", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth = 0;
				}
				
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["SPIRDescrip"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("E:E", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth = 0;
				}
				
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["SpareDescr"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("G:G", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth = 0;
				}
				
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["SupplOrderNumb"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("H:H", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth =  0;
				}
				
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["SupplOrderName"].ToString())) 
				{
					excelRg = (Excel.Range)sheet1.get_Range("I:I", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth = 0;
				}

				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["ManufactOrderNo"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("K:K", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth = 0;
				}
				
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["Manufact"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("L:L", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth =  0;
				}
				
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["dimension"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("N:N", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth = 0;
				}
				
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["sparepartmaterial"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("O:O", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth =  0;
				}
				
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["hazardous"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("P:P", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth =  0;
				}
				
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["ShelfLife"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("Q:Q", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth =  0;
				}

				// When userdef1 is on, the R1 header becomes the configured label plus a length
				// note. For example, the label "Color" gives "Color (max 255 char)".
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["userdef1"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("R:R", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth = 0;	
				}
				else		
					sheet1.Cells[1,18] = mDefaults.Rows[0]["UserDefLabel1"] +" (max 255 char)";
				
				// Column S is already hidden above. When this flag is on, its header S1 is still
				// replaced with the second user-defined label.
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["userdef2"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("S:S", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth = 0;
				}		
				else		
					sheet1.Cells[1,19] = mDefaults.Rows[0]["UserDefLabel2"] +" (max 255 char)";
				
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["AdvArtNo"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("T:T", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth = 0;
				}
				
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["TypeIndicator"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("U:U", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth = 0;
				}
				
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["Material"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("V:V", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth = 0;
				}
				
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["SupplPrice"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("W:W", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth = 0;
				}
				
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["Currency"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("X:X", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth = 0;
				}
				
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["SupplDelivTime"].ToString()))
				{
					// A single flag controls both Y and Z.
					excelRg = (Excel.Range)sheet1.get_Range("Y:Z", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth = 0;
				}
				
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["SupplCom"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("AA:AA", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth = 0;
				}
				
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["SupplInit"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("AB:AB", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth= 0;
				}
				
				if(!Convert.ToBoolean(mSheetLayout.Rows[0]["SupplNorm"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("AC:AC", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth = 0;
				}
				
				// AD, AE and AF have no flag of their own; they stay hidden through the AD:AJ
				// range above.
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["OrderQnty"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("AG:AG", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth = 0;
				}
				
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["MinimalStock"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("AH:AH", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth = 0;
				}
				
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["EmergencyStock"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("AI:AI", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth = 0;
				}
				
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["TotUnits"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("AJ:AJ", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth = 0;
				}
				
				if (!Convert.ToBoolean(mSheetLayout.Rows[0]["Measure"].ToString()))
				{
					excelRg = (Excel.Range)sheet1.get_Range("AK:AK", Missing.Value);
					excelRange = (Excel.Range)excelRg.EntireColumn;
					excelRange.ColumnWidth = 0;
				}		
				
				
				// The workbook is shown but never saved. UserControl lets the user own the Excel
				// instance so it stays open after this method ends.
				excelApp.Visible = true;
				excelApp.UserControl = true;


				// The warning appears only after the sheet is visible. The log path is returned
				// only when the log file actually exists; otherwise the method falls through to
				// the empty string.
				if (mHasErrors)
				{
					var decisionArgs = new DecisionEventArgs("Export Spare Part Information",
					                                         "The exported Spare Part Information contains illegal characters.",
					                                         DecisionEventArgs.CYButtons.OK,
					                                         DecisionEventArgs.CYIcons.Warning);
					RaiseDecisionEvent(decisionArgs);
					if (File.Exists(outFilePath + ".log"))
						return outFilePath;
				}
				return string.Empty;
			}
			finally
			{
				// Releases the workbook's COM reference whether the method returns normally or
				// throws.
				if (System.Runtime.InteropServices.Marshal.IsComObject(workbook)) System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
			}
			
		}
	}
}

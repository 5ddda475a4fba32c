/*
 * Moves equipment serial numbers, TAG numbers and functional locations between the database and
 * Excel worksheets, and logs field-by-field differences for spare parts and their suppliers. The
 * export fetches rows for a set of SPIRs or for one equipment item and fills an object array:
 * headers go in sheet row 1, "Do not change"/"Can be changed" labels in row 2, and data from row 3
 * on. It then formats that array in a new Excel instance and leaves Excel open for the user. The
 * import reads such a sheet back into a DataTable, checks that the current user owns every unit,
 * and then updates each serial, asking before it overwrites a non-blank value. Each entry point
 * replaces ActiveLog with a new FileLogger and reports through progress and decision events, and
 * the advisor and supplier build flags decide which columns are filled, so column positions in
 * export and import must stay aligned.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Espir_Data;
using Espir_Properties;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Rentetix.Loggers;
using DataTable = System.Data.DataTable;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace ObmeRex
{
	public partial class ImportBaseTables : BaseBus
	{
		#region Spareparts

		/// <summary>
		/// Writes one "old--&gt;new" log entry for each spare-part field whose trimmed value in
		/// drow differs from the value held in mySp.SpareParts; fields that match write nothing.
		/// The advisor article number, minimal stock and emergency stock are only compared in
		/// advisor builds.
		/// </summary>
		private void LogChangesSparePart(DataRow drow, SP mySp) 
		{
			if(drow["Manufact"].ToString().Trim() !=  mySp.SpareParts.Manufact)
			{
				AddToActiveLog("Manufacturer " + drow["Manufact"] + "-->" + mySp.SpareParts.Manufact);
			}//end if

			if(drow["ManufactOrderNo"].ToString().Trim() !=  mySp.SpareParts.ManuFactOrderNo)
			{
				AddToActiveLog("Manufacturer part number" + drow["ManufactOrderNo"] + "-->" + mySp.SpareParts.ManuFactOrderNo);
			}//end if

			if (CurrentBuild.IsAdvisorBuild)
			{
				if(drow["AdvArtNo"].ToString().Trim()!= mySp.SpareParts.AdvArtNo)
				{
					AddToActiveLog("Advisor Article Number " + drow["AdvArtNo"] + "-->" + mySp.SpareParts.AdvArtNo);
				}//end if
			}

			if(drow["Measure"].ToString().Trim()!= mySp.SpareParts.Measure)
			{
				AddToActiveLog("Measure " + drow["Measure"] + "-->" + mySp.SpareParts.Measure);
			}//end if

			if(drow["dimension"].ToString().Trim()!= mySp.SpareParts.Dimension)
			{
				AddToActiveLog("Dimension" + drow["dimension"]+ "-->" + mySp.SpareParts.Dimension);
			}//end if

			if(drow["hazardous"].ToString().Trim()!= mySp.SpareParts.Hazardous)
			{
				AddToActiveLog("Hazardous " + drow["hazardous"] + "-->" + mySp.SpareParts.Hazardous);
			}//end if

			if(drow["ShelfLife"].ToString().Trim()!= mySp.SpareParts.ShelfLife)
			{
				AddToActiveLog("ShelfLife " + drow["ShelfLife"] + "-->" + mySp.SpareParts.ShelfLife);
			}//end if

			if(drow["Userdef1"].ToString().Trim()!= mySp.SpareParts.Userdef1)
			{
				AddToActiveLog("Field 1 " + drow["Userdef1"] + "-->" + mySp.SpareParts.Userdef1);
			}//end if

			if(drow["Userdef2"].ToString().Trim()!= mySp.SpareParts.Userdef2)
			{
				AddToActiveLog("Field 2 " + drow["Userdef2"] + "-->" + mySp.SpareParts.Userdef2);
			}//end if

			if (CurrentBuild.IsAdvisorBuild)
			{
				// Stock values are compared as untrimmed text on both sides, so the cell and the
				// property must format alike; a cell holding "5" matches a property whose ToString
				// gives "5", while " 5" is logged as a change.
				if(drow["MinimalStock"].ToString() != mySp.SpareParts.MinimalStock.ToString())
				{
					AddToActiveLog("Minimum Stock " + drow["MinimalStock"] + "-->" + mySp.SpareParts.MinimalStock);
				}//end if
			}

			if(drow["Material"].ToString().Trim()!= mySp.SpareParts.Material)
			{
				AddToActiveLog("Sparepart Material " + drow["Material"] + "-->" + mySp.SpareParts.Material);
			}//end if

			if (CurrentBuild.IsAdvisorBuild)
			{
				if(drow["EmergencyStock"].ToString() != mySp.SpareParts.EmergencyStock.ToString())
				{
					AddToActiveLog("Emergency Stock " + drow["EmergencyStock"] + "-->" + mySp.SpareParts.EmergencyStock);
				}//end if
			}
	
		}//end LogChangesSparePart



		/// <summary>
		/// Logs one entry per differing field among the supplier order number, currency, delivery
		/// time and price, with the beforeSuppl value left of the arrow and the AfterSuppl value
		/// right of it; identical snapshots log nothing.
		/// </summary>
		private void LogChangesSpareSuppl(SpareSupplier beforeSuppl, SpareSupplier AfterSuppl) 
		{

		
			if(beforeSuppl.SupplOrderNumb != AfterSuppl.SupplOrderNumb)
			{
				AddToActiveLog("Supplier part number " + beforeSuppl.SupplOrderNumb + "-->" + AfterSuppl.SupplOrderNumb);
			}//end if

			if(beforeSuppl.Currency != AfterSuppl.Currency)
			{
				AddToActiveLog("Currency " + beforeSuppl.Currency + "-->" + AfterSuppl.Currency);
			}//end if

		

			if(beforeSuppl.SupplDelivTime != AfterSuppl.SupplDelivTime)
			{
				AddToActiveLog("Delivery time (weeks) " + beforeSuppl.SupplDelivTime + "-->" + AfterSuppl.SupplDelivTime);
			}//end if

			if(beforeSuppl.SupplPrice != AfterSuppl.SupplPrice)
			{
				AddToActiveLog("Supplier price " + beforeSuppl.SupplPrice + "-->" + AfterSuppl.SupplPrice);
			}//end if

				


		}//end LogChangesSpareSuppl



		#endregion//spareparts


		#region ExportSerialTagNumbers
		

		/// <summary>
		/// Fetches the serial and TAG rows for all given SPIR ids and hands them to the shared
		/// export, returning whatever that export returns.
		/// </summary>
		public string ExportSerialTagNumbers(int[] SpirIds)
		{
			DataTable information=new DataTable(); 

			information = spirData.GetSerialTagNumbers(SpirIds);

			return ExportSerialTagNumbers_SpirOrEquip(information);

		}


		/// <summary>
		/// Same path as the SPIR export, but limited to one equipment item of one SPIR.
		/// </summary>
		public string ExportSerialTagNumbersEquipment(int SpirID, double SpirEquipID)
		{
			DataTable information=new DataTable(); 

			information= spirData.GetSerialTagNumbersEquipment(SpirID,SpirEquipID);

			return ExportSerialTagNumbers_SpirOrEquip(information);

		}


		
		/// <summary>
		/// Builds the sheet from information and shows it in Excel. It returns an empty string
		/// unless errors were flagged and the log file exists.
		/// </summary>
		public string ExportSerialTagNumbers_SpirOrEquip(DataTable information)
		{
			ProgressEventArgs e = new ProgressEventArgs(string.Empty, "Retrieving serial and tagnumbers.", string.Empty, 0, 0, 0, 0, true);
			// Reset before any row is checked, so the warning at the end reflects only this
			// export.
			mHasErrors = false;
			RaiseProgressEvent(e);

			//Create ActiveLog		
			string tPath = System.IO.Path.GetTempPath();
			// GetTempFileName creates an empty file and returns its name; the log is kept beside
			// it under that name plus ".log".
			string logFile = System.IO.Path.GetTempFileName();

			// A leftover file with the log's name is removed so the log starts empty.
			if(System.IO.File.Exists(logFile + ".log"))
			{
				System.IO.File.Delete(logFile + ".log");
			}

			// ActiveLog is replaced for this export, so later logging through it in this instance
			// goes to the new file.
			ActiveLog = new FileLogger(logFile + ".log");
			ActiveLog.LogMessage("Export Serial and Tag numbers");	


			e.Descrip1 = "Exporting to Excel.";
			RaiseProgressEvent(e);

      // A new Excel instance is started; at the end it is made visible and handed to the user
      // rather than closed.
      Application objExcel = new ApplicationClass();
      Workbook workbook = objExcel.Workbooks.Add(System.Reflection.Missing.Value);
      Worksheet sheet = (Worksheet)workbook.ActiveSheet;
			Range chartRange;

			//Set Array dimensions of the export file
			object[,] xlCells = new object[information.Rows.Count + 3, information.Columns.Count + 1];
	
	
			//Write headers into the SPIR array
			for (int i = 0; i < information.Columns.Count; i++)
			{
				// Headers follow the table's column order, while the data below goes to fixed
				// indices. The query must therefore return its columns in the same order as the
				// indices in the loop, or headers and values will not line up.
				xlCells[0, i] = information.Columns[i].ColumnName;
			}

			// Array row 1 stays empty for the labels written later on sheet row 2, so data starts
			// at array row 2, which is sheet row 3, where the import begins reading. The array has
			// Rows.Count + 3 rows, which holds the header, the label row and every data row.
			int xlRow = 2;
		foreach(System.Data.DataRow dr in information.Rows)
		{
			// Each value is checked for invalid characters before it is stored, with the row index
			// and equipment description as context for any message.
			CheckStringOnInvalidChars(dr["Equipment description"].ToString(),"Row " + xlRow + ", Equipment " + dr["Equipment description"]);
			xlCells[xlRow,1] = dr["Equipment description"].ToString();
			CheckStringOnInvalidChars(dr["Equipment Model/Type"].ToString(),"Row " + xlRow + ", Equipment " + dr["Equipment description"]);
			xlCells[xlRow,2] = dr["Equipment Model/Type"].ToString();
			CheckStringOnInvalidChars(dr["SerialID (DO NOT CHANGE)"].ToString(),"Row " + xlRow + ", Equipment " + dr["Equipment description"]);
			xlCells[xlRow,3] = dr["SerialID (DO NOT CHANGE)"].ToString();
			CheckStringOnInvalidChars(dr["TAG No (max 30 char)"].ToString(),"Row " + xlRow + ", Equipment " + dr["Equipment description"]);
			xlCells[xlRow,5] = dr["TAG No (max 30 char)"].ToString();
			CheckStringOnInvalidChars(dr["ParentTAG"].ToString(),"Row " + xlRow + ", Equipment " + dr["Equipment description"]);
			xlCells[xlRow,7] = dr["ParentTAG"].ToString();
			CheckStringOnInvalidChars(dr["Eq Bulk Item"].ToString(),"Row " + xlRow + ", Equipment " + dr["Equipment description"]);
			xlCells[xlRow,8] = dr["Eq Bulk Item"].ToString();
			CheckStringOnInvalidChars(dr["Plant Name"].ToString(),"Row " + xlRow + ", Equipment " + dr["Equipment description"]);
			xlCells[xlRow,9] = dr["Plant Name"].ToString();
			CheckStringOnInvalidChars(dr["Equipment Manufacturer"].ToString(),"Row " + xlRow + ", Equipment " + dr["Equipment description"]);
			xlCells[xlRow,10] = dr["Equipment Manufacturer"].ToString();

			// Advisor builds fill columns A, E, G and L–N from advisor-named fields. Other builds
			// fill A and E from supplier fields and leave G and L–N empty.
			if (CurrentBuild.IsAdvisorBuild)
			{
				CheckStringOnInvalidChars(dr["Advisor SPIR ref & SPIR description"].ToString(),"Row " + xlRow + ", Equipment " + dr["Equipment description"]);
				xlCells[xlRow,0] = dr["Advisor SPIR ref & SPIR description"].ToString();
				CheckStringOnInvalidChars(dr["Manuf Serial No (max 30 char)"].ToString(),"Row " + xlRow + ", Equipment " + dr["Equipment description"]);
				xlCells[xlRow,4] = dr["Manuf Serial No (max 30 char)"].ToString();
				CheckStringOnInvalidChars(dr["Functional Location (max 40 char)"].ToString(),"Row " + xlRow + ", Equipment " + dr["Equipment description"]);
				xlCells[xlRow,6] = dr["Functional Location (max 40 char)"].ToString();
				CheckStringOnInvalidChars(dr["Eq Mfc Abbrev Name"].ToString(),"Row " + xlRow + ", Equipment " + dr["Equipment description"]);
				xlCells[xlRow,11] = dr["Eq Mfc Abbrev Name"].ToString();
				CheckStringOnInvalidChars(dr["Object Type"].ToString(),"Row " + xlRow + ", Equipment " + dr["Equipment description"]);
				xlCells[xlRow,12] = dr["Object Type"].ToString();
				CheckStringOnInvalidChars(dr["BOM title"].ToString(),"Row " + xlRow + ", Equipment " + dr["Equipment description"]);
				xlCells[xlRow,13] = dr["BOM title"].ToString();
			}
			else
			{
				CheckStringOnInvalidChars(dr["Supplier SPIR ref & SPIR description"].ToString(),"Row " + xlRow + ", Equipment " + dr["Equipment description"]);
				xlCells[xlRow,0] = dr["Supplier SPIR ref & SPIR description"].ToString();
				CheckStringOnInvalidChars(dr["Supplier Serial No (max 30 char)"].ToString(),"Row " + xlRow + ", Equipment " + dr["Equipment description"]);
				xlCells[xlRow,4] = dr["Supplier Serial No (max 30 char)"].ToString();
			}
			xlRow++;
		}//end foreach


			//Adjust last column if build = supplier
			string columnToChange=(CurrentBuild.IsSupplierBuild)?"K":"N";

				//Change Cell formats to string
				for (int i = 0; i < information.Columns.Count; i++)
				{
		  ((Range)sheet.Columns[i+1,System.Reflection.Missing.Value]).NumberFormat = "@";
				}
				
				// Add the table to the worksheet.
			SetRangeValue(1, 1, sheet, xlCells);
			// Every column was set to text format ("@") before the values were written, so Excel
			// keeps IDs and codes as typed. The header row runs from A1 to K (Equipment
			// Manufacturer) in supplier builds and to N (BOM title) otherwise.
			chartRange = sheet.get_Range("A1", columnToChange + "1");
				
			chartRange.Font.Bold = true;
			chartRange.Interior.Color = ColorTranslator.ToWin32(Color.LightGray);

			// A–C are labelled "Do not change" and their whole columns are set to text.
			chartRange = sheet.get_Range("A2", "C2");
			SetDoNotChangeAndBoldAndRed(chartRange, "@");

			// D (SerialID) is labelled without touching its format.
			chartRange = sheet.get_Range("D2", "D2");
			SetDoNotChangeAndBoldAndRed(chartRange, null);

			// E to G are labelled by role. H through the last column are always marked "Do not
			// change", and that labelling runs after the role step.
			ApplyRoleDependentLayout(sheet);

			chartRange = sheet.get_Range("H2", columnToChange + "2");
			SetDoNotChangeAndBoldAndRed(chartRange, null);

			//Draw border around the whole table of explanations and data 
				chartRange = sheet.get_Range("A1", columnToChange + xlRow.ToString());
				// The border spans A1 to the last column on row xlRow. After the loop xlRow equals
				// Rows.Count + 2, the sheet row of the last data row; for example, 5 rows give
				// xlRow 7 and A1:N7 in a non-supplier build.
				chartRange.BorderAround(XlLineStyle.xlContinuous, XlBorderWeight.xlMedium, XlColorIndex.xlColorIndexAutomatic, XlColorIndex.xlColorIndexAutomatic);
		
				//Possibly Set columns to be autofit. Might be slow with many rows
				chartRange.Columns.AutoFit();

				// Make some columns invisible
				Range r1= (Range)sheet.get_Range("D:D",System.Reflection.Missing.Value);
				Range cr = r1.EntireColumn;
				// Column D, holding the SerialID the import depends on, is hidden by giving it
				// zero width rather than removing it, so it stays in the position the import's
				// header check expects.
				cr.ColumnWidth = 0;
				if(CurrentBuild.IsSupplierBuild)
				{
					// In supplier builds G (functional location) is hidden too; only advisor
					// builds fill it.
					r1=(Range)sheet.get_Range("G:G",System.Reflection.Missing.Value);
					cr = r1.EntireColumn;
					cr.ColumnWidth = 0;
				}

			// Show Excel so that the user can interact with it
			objExcel.Visible = true;
			// With UserControl set, Excel stays open under the user's control after this method
			// returns.
			objExcel.UserControl = true;

      // Only the workbook's COM reference is released here.
      if (System.Runtime.InteropServices.Marshal.IsComObject(workbook)) System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
			
			DecisionEventArgs z;
			if (mHasErrors)
			{
				// Raised only when the error flag is set; the returned value is the
				// GetTempFileName name, and the log sits at that name plus ".log".
				z= new DecisionEventArgs("Export Serial and Tag numbers","The exported Serial and Tag numbers contain illegal characters.",DecisionEventArgs.CYButtons.OK, DecisionEventArgs.CYIcons.Warning);
				RaiseDecisionEvent(z);
				if (System.IO.File.Exists(logFile + ".log"))
				{
					return logFile;
				}
			}
			// Reached when no errors were flagged or the log file is missing.
			return string.Empty;
		}

		/// <summary>
		/// Labels row 2 from column E by the current user's role. Suppliers may change E–F, SPIR
		/// coordinators must not change E–G, and every other role may change E–G. A supplier role
		/// outside a supplier build throws InvalidOperationException before any cell is touched,
		/// and each branch sets text format on the columns it labels.
		/// </summary>
		private void ApplyRoleDependentLayout(Worksheet sheet)
		{
			// We need the following layout
			// A2 on: Do Not Change
			// For the EQ
			//	empty cells: Can be changed
			// For the Admin
			//	empty cells: Do Not Change


			Espir_Properties.Security.Role role = ESPIR_Environment.CurrentUserRole;
			Range chartRange = null;
			
			switch (role)
			{
				case Espir_Properties.Security.Role.Supplier:
		if(CurrentBuild.IsSupplierBuild == false)
		{
			throw new InvalidOperationException("The user should not have the Supplier role when the current build is not the supplier build.");
		}

					chartRange = sheet.get_Range("E2", "F2");
					SetCanBeChangedAndBoldAndLime(chartRange, "@");
					break;
				case Espir_Properties.Security.Role.SPIRCoordinator:
					chartRange = sheet.get_Range("E2", "G2");
					SetDoNotChangeAndBoldAndRed(chartRange, "@");
					break;
				default:
					chartRange = sheet.get_Range("E2", "G2");
					SetCanBeChangedAndBoldAndLime(chartRange, "@");
					break;
			}
		}

		/// <summary>
		/// Writes "Can be changed" into every cell of the range, then bolds it and fills it lime. A
		/// non-null cellFormat is applied to the entire columns under the range; null leaves their
		/// formats as they are.
		/// </summary>
		private void SetCanBeChangedAndBoldAndLime(Range chartRange, string cellFormat)
		{
			chartRange.Value2 = "Can be changed";
			chartRange.Font.Bold = true;
			chartRange.Interior.Color = ColorTranslator.ToWin32(Color.Lime);

			if (cellFormat != null)
			{
				Range columns = chartRange.EntireColumn;
				columns.NumberFormat = cellFormat;
			}
		}

		/// <summary>
		/// Mirrors the lime helper, but writes "Do not change" on a red fill.
		/// </summary>
		private void SetDoNotChangeAndBoldAndRed(Range chartRange, string cellFormat)
		{
			chartRange.Value2 = "Do not change";
			chartRange.Font.Bold = true;
			chartRange.Interior.Color = ColorTranslator.ToWin32(Color.Red);

			if (cellFormat != null)
			{
				Range columns = chartRange.EntireColumn;
				columns.NumberFormat = cellFormat;
			}
		}


	

		#endregion//ExportSerialTagNumbers




		#region ImportSerialTagNumbers

		/// <summary>
		/// Applies an edited export sheet to the equipment serials, logging to path plus ".log"
		/// next to the import file. It returns the log location, except when the sheet cannot be
		/// read, where it returns an empty string.
		/// </summary>
		public string ImportSerialTagNumbers(string path, long usercode)
		{
			string spirDescr="";
			string equipDescr="";
			string equipModTy="";

			string serialId="";
			int serialNumber = -1;

			string supplSerNo = "";
			string tagNo = "";
			string funcLoc="";

			string parentTag="";
			string equipManuf="";
			string plantName="";
			string eqBulkItem="";

			string eqMfcAbbrevName="";
			string objectType="";
			string bomTitle="";
			string exRow="";

			string tagNumber="";
			string equipCurrFuncLoc="";
			string equipCurrSerNo="";

			bool updateIndicator = false;
			bool yesToAll=false;
			bool overwriteIndicator = false;

			int failedImports=0;
			int succesfulUpdates=0;

			// Any earlier log for this file is deleted, so the log covers only this run.
			if(System.IO.File.Exists(path + ".log"))
			{
				System.IO.File.Delete(path + ".log");
			}

			ActiveLog = new FileLogger(path + ".log");
			ActiveLog.LogMessage("Import Serial Numbers, TAG Numbers and Functional Locations");	


			ProgressEventArgs p = new ProgressEventArgs("","Reading xls file...","",0,0,0,0,true);
			RaiseProgressEvent(p);
			
			//Read .xls file
			DecisionEventArgs decArgs;
			DataTable importedDataTable = ImportSerialTagNumbersXLS(path);

			// Null means the headers did not match or the sheet could not be read; the reader has
			// already told the user, so this branch only logs.
			if (importedDataTable==null)
			{
				ActiveLog.LogMessage("Wrong or corrupt file or header format");
				

				return string.Empty;
			}//end if
			long unitsOwnedByCurrentUser = 0;
			// Ownership is checked for all rows before anything is written. Any row whose SerialID
			// parses as a long but has no unit for usercode ends the import with nothing updated.
			// Rows with a non-numeric SerialID pass this check and fail one by one later.
			for(int i = 0; i<importedDataTable.Rows.Count;i++)
			{
				if(long.TryParse(importedDataTable.Rows[i]["SerialID"].ToString(), out unitsOwnedByCurrentUser) &&
					equipunitbus.GetUnitCountForUserCode(unitsOwnedByCurrentUser, usercode)==0)
				{
					ActiveLog.LogMessage("The SPIR is not owned by the current user.");
					return ActiveLog.LogFileLocation;
				}
			}
			
			//Loop through all the rows in data table

			for(int j=0;j<importedDataTable.Rows.Count;j++)
			{
				// Progress shows a 1-based position, for example "Processing entries: 3/10".
				p.Descrip1 = "Processing entries: " + Convert.ToString(j+1) + "/" + importedDataTable.Rows.Count;
				p.Marque = false;
				p.Status1 = j+1;
				p.Statusmax1 = importedDataTable.Rows.Count;
				RaiseProgressEvent(p);
				
				//Make local variables
				spirDescr = importedDataTable.Rows[j]["SPIRDescr"].ToString().Trim();
				equipDescr = importedDataTable.Rows[j]["EquipDescr"].ToString().Trim();
				equipModTy = importedDataTable.Rows[j]["EquipMoTy"].ToString().Trim();
				serialId = importedDataTable.Rows[j]["SerialID"].ToString().Trim();
				supplSerNo = importedDataTable.Rows[j]["SupplierSerNo"].ToString().Trim();
				tagNo = importedDataTable.Rows[j]["TagNo"].ToString().Trim();
				funcLoc= importedDataTable.Rows[j]["FuncLoc"].ToString().Trim();

				parentTag=importedDataTable.Rows[j]["ParentTag"].ToString().Trim();
				equipManuf=importedDataTable.Rows[j]["EquipmentManufacturer"].ToString().Trim();
				plantName=importedDataTable.Rows[j]["PlantName"].ToString().Trim();
				eqBulkItem=importedDataTable.Rows[j]["EqBulkItem"].ToString().Trim();
				exRow=importedDataTable.Rows[j]["ExcelRow"].ToString().Trim();

				// The advisor-only columns exist in every build, but they are only read in advisor
				// builds.
				if (CurrentBuild.IsAdvisorBuild)
				{
					bomTitle=importedDataTable.Rows[j]["BOMTitle"].ToString().Trim();
					objectType=importedDataTable.Rows[j]["ObjectType"].ToString().Trim();
					eqMfcAbbrevName=importedDataTable.Rows[j]["EqMfcAbbrevName"].ToString().Trim();
				}

				//Check for serialnumber to be int
				if(!int.TryParse(serialId, out serialNumber))
				{
					string message = "Row " + exRow + " in import file is corrupt (SerialID is not numeric)";
					decArgs  = new DecisionEventArgs("Import file corrupt", message, DecisionEventArgs.CYButtons.OK);
					RaiseDecisionEvent(decArgs);
					failedImports++;
					ActiveLog.LogMessage("Serial in row " + exRow + " is not numeric (SerialID = " + serialId + ")");
				}

				else if(tagNo.Length > 30 || funcLoc.Length > 40 || 
					supplSerNo.Length > 30)
				{
					if (tagNo.Length > 30)
					{
						decArgs  = new DecisionEventArgs("Import file corrupt","Row " + exRow + " has a TAG number with length > 30",DecisionEventArgs.CYButtons.OK);
						RaiseDecisionEvent(decArgs);
						ActiveLog.LogMessage("The TAG number in row " + exRow + " has length > 30");
					}
					if (funcLoc.Length > 40)
					{
						decArgs  = new DecisionEventArgs("Import file corrupt","Row " + exRow + " has a Functional Location with length > 40",DecisionEventArgs.CYButtons.OK);
						RaiseDecisionEvent(decArgs);
						ActiveLog.LogMessage("The Functional Location in row " + exRow + " has length > 40");	
					}
					if (supplSerNo.Length > 30)
					{
						decArgs  = new DecisionEventArgs("Import file corrupt","Row " + exRow + " has a Supplier serial number with length > 30",DecisionEventArgs.CYButtons.OK);
						RaiseDecisionEvent(decArgs);
						ActiveLog.LogMessage("The supplier serial number in row " + exRow + " has length > 30");
					}
					ActiveLog.LogMessage("Supplier Serial = '" + serialId + "' and TAG Number = '" + tagNo + "' and Functional Location = '" + funcLoc + "'.");

					failedImports++;
				}
				else
				{
					//Get Current Value
					DataTable Serial = equipmentBus.GetEquipmentSerial(serialNumber);
				
					// With no matching equipment the row is counted as failed and nothing is
					// written.
					if (Serial.Rows.Count == 0)
					{
						string message = "Serial in row " + exRow + " not found in database (SerialID = " + serialId + ")";
						decArgs  = new DecisionEventArgs("Importing Serial/TagNumbers", message, DecisionEventArgs.CYButtons.OK);
						RaiseDecisionEvent(decArgs);
						failedImports++;
						ActiveLog.LogMessage("Serial in row " + exRow + " not found in database (SerialID = " + serialId + ")");
					}
					else
					{
						//Get Current Value
						tagNumber = Serial.Rows[0]["TagNumber"].ToString().Trim();
						equipCurrFuncLoc = Serial.Rows[0]["OperatorEquipNumber"].ToString().Trim();
						equipCurrSerNo = Serial.Rows[0]["SerialNumber"].ToString().Trim();

						overwriteIndicator = false;
						updateIndicator = false;
						
						//Check If there is a change
						if (CurrentBuild.IsAdvisorBuild || ESPIR_Environment.EnableEPCFeatures)
						{						
							if(equipCurrFuncLoc != funcLoc)
							{
								if (equipCurrFuncLoc == string.Empty || equipCurrFuncLoc == "-")
									updateIndicator = true;
								else
									overwriteIndicator = true;
							}
						}
						else
						{
							funcLoc = equipCurrFuncLoc;
						}
						
						// A new value that replaces a blank or "-" is written without asking,
						// while one that replaces a real value needs confirmation. For example,
						// current TAG "-" with new "P-101" updates silently, but current "P-100"
						// with new "P-101" or "" prompts.
						if(equipCurrSerNo != supplSerNo)
						{
							if (equipCurrSerNo == string.Empty || equipCurrSerNo == "-")
								updateIndicator = true;
							else
								overwriteIndicator = true;
						}
						if(tagNumber != tagNo)
						{
							if (tagNumber == string.Empty || tagNumber == "-")
								updateIndicator = true;
							else
								overwriteIndicator = true;
						}

						//Ask user if he/she wants to overwrite change
						if (overwriteIndicator)
						{
							// Once "YesToAll" is chosen it stays set for the remaining rows, and
							// later overwrites proceed without prompting.
							if(yesToAll)
							{
								//Update
								updateIndicator = true;
							}
							else
							{
								StringBuilder ms2= new StringBuilder();
								ms2.AppendLine("Overwrite the current unit information with the new value(s)?");
								ms2.AppendLine();
								ms2.AppendLine("SPIR description: " + spirDescr);
								ms2.AppendLine("Equip description: " + equipDescr);
								ms2.AppendLine("Equip Model/Type: " + equipModTy);
								ms2.AppendLine("Serial number: " + serialId);
								ms2.AppendLine();
								if (CurrentBuild.IsAdvisorBuild || ESPIR_Environment.EnableEPCFeatures)
								{
									ms2.AppendLine("Current value functional location : " + equipCurrFuncLoc);
									ms2.AppendLine("New value functional location     : " + funcLoc);
								}
								ms2.AppendLine("Current value equipment serial number: " + equipCurrSerNo);
								ms2.AppendLine("New value equipment serial number     : " + supplSerNo);
								ms2.AppendLine("Current value TAG number: " + tagNumber);
								ms2.AppendLine("New value TAG number     : " + tagNo);
								ms2.AppendLine();

								decArgs= new DecisionEventArgs("Import Serial/Tag Numbers",ms2.ToString(),DecisionEventArgs.CYButtons.YesNoYestoAllCancel);
								RaiseDecisionEvent(decArgs);
							
								// The answer is matched as a string; any unrecognised answer is
								// treated like "No".
								switch (((string)decArgs.Answer))
								{
									case "Yes":
										updateIndicator = true;
										yesToAll=false;
										break;
									case "YesToAll":
										updateIndicator = true;
										yesToAll=true;
										break;
									case "No":
										updateIndicator = false;
										yesToAll=false;
										break;
									// Cancel stops at this row and returns the log. Rows already
									// updated stay updated, and no summary is shown.
									case "Cancel":
										Cancel=true;
										return ActiveLog.LogFileLocation;
									default:
										updateIndicator = false;
										yesToAll=false;
										break;
								}//end switch
							}//end if else
						}//end if
						
						// The update writes all three values, including unchanged ones. Rows with
						// no change touch neither counter, so rows read can exceed updated plus
						// not imported; 10 rows with 6 updates and 1 failure leave 3 that were
						// unchanged or declined.
						if (updateIndicator)
						{
							if (!equipmentBus.UpdateEquipmentSerial(serialNumber,supplSerNo,tagNo,funcLoc))
							{
								// This failure is reported through a message box rather than a
								// decision event and is not written to the log.
								MessageBox.Show("There was an error updating the Serial/Tag number of SerialID " + serialId);
								failedImports++;
							}
							else
							{
								succesfulUpdates++;
								ActiveLog.LogMessage("Update unit SerialID=" + serialId + "; Manufacturer Serial Number = '" + supplSerNo + "' (was '" + equipCurrSerNo + "'); TAG Number = '" + tagNo + "' (was '" + tagNumber + "'); Functional Location = '" + funcLoc + "' (was '" + equipCurrFuncLoc + "').");
							}
						}//end if 
					}//end else
				}//end else

			}//end foreach row

			ActiveLog.LogMessage("Import Import Serial/Tag Numbers finished.");

						string ms = "Import Serial/Tag Numbers completed." + Environment.NewLine +
				Environment.NewLine +
				"Rows read from file:  " + importedDataTable.Rows.Count + Environment.NewLine +
				"Rows updated:  " + succesfulUpdates + Environment.NewLine +
				"Not Imported:  " + failedImports + Environment.NewLine + Environment.NewLine +
				"Please see the log file for detailed information.";
			
			
			// The summary counts come from this run only, and the log location is returned
			// afterwards.
			decArgs=new DecisionEventArgs("Import Serial/Tag Numbers", ms, DecisionEventArgs.CYButtons.OK);
			RaiseDecisionEvent(decArgs);
			
			//free memory
			importedDataTable.Dispose();

			return ActiveLog.LogFileLocation;
		}




		/// <summary>
		/// ExcelScanSpreadsheets returns cell values as a 1-based (row, column) array. Row 1 must
		/// show the exported headers in columns 4 and 8–11 (D and H–K); the other headers are not
		/// checked. Any exception during the check, such as an empty header cell whose null value
		/// throws on ToString, is treated as a wrong format.
		/// </summary>
		private DataTable ImportSerialTagNumbersXLS(string path)
		{
			DataTable XLSTempTable;
			Array XLSSheetValues = ExcelScanSpreadsheets(path);


			try
			{
	
				if (XLSSheetValues.GetValue(1,4).ToString().Trim() != "SerialID (DO NOT CHANGE)" ||
					XLSSheetValues.GetValue(1,8).ToString().Trim() != "ParentTAG" ||
					XLSSheetValues.GetValue(1,9).ToString().Trim() != "Eq Bulk Item" ||
					XLSSheetValues.GetValue(1,10).ToString().Trim() != "Plant Name" ||
					XLSSheetValues.GetValue(1,11).ToString().Trim() != "Equipment Manufacturer")
				{
					DecisionEventArgs e  = new DecisionEventArgs("Import Serial/Tag Numbers","The import file has a wrong (old or otherwise incompatible) format. Headers do not match.",DecisionEventArgs.CYButtons.OK);
					RaiseDecisionEvent(e);
					return null;
				}
			}
			catch
			{
				DecisionEventArgs e  = new DecisionEventArgs("Import Serial/Tag Numbers","The import file has a wrong (old or otherwise incompatible) format. Headers do not match.",DecisionEventArgs.CYButtons.OK);
				RaiseDecisionEvent(e);
				return null;
			}

			XLSTempTable = CreateDataTable();
			DataRow xlsDataRow;

			//Start at 3 because Excel row 3 is the first row with data 
			int rowIndex = 3;
			// GetLength(0) is the row count, and with a lower bound of 1 it is also the last row
			// index, so the loop includes it.
			int rowCountMax = XLSSheetValues.GetLength(0);
		
			string spirDescr;
			string equipDescr;
			string equipModTy;

			string serialId;
			string supplSerialNr;
			string tagnumber;
			string funcLoc;
			string parentTag;
			string equipManuf;
			string plantName;
			string eqBulkItem;

			string eqMfcAbbrevName;
			string objectType;
			string bomTitle;
		
			try
			{
				while (rowCountMax >= rowIndex)
				{

					spirDescr = string.Empty;
					equipDescr = string.Empty;
					equipModTy = string.Empty;
					serialId = string.Empty;
					supplSerialNr = string.Empty;
					tagnumber = string.Empty;
					funcLoc = string.Empty;
					parentTag = string.Empty;
					equipManuf = string.Empty;
					plantName = string.Empty;
					eqBulkItem = string.Empty;
					eqMfcAbbrevName = string.Empty;
					objectType = string.Empty;
					bomTitle = string.Empty;


					// Rows missing any of columns A–C, such as blank trailing rows, are skipped,
					// so ExcelRow values can have gaps. Other empty cells become empty strings.
					if (XLSSheetValues.GetValue(rowIndex,1)!=null && XLSSheetValues.GetValue(rowIndex,2)!=null && XLSSheetValues.GetValue(rowIndex,3)!=null)
					{
						spirDescr = XLSSheetValues.GetValue(rowIndex, 1).ToString();
						equipDescr = XLSSheetValues.GetValue(rowIndex, 2).ToString();
						equipModTy = XLSSheetValues.GetValue(rowIndex, 3).ToString();

						if(XLSSheetValues.GetValue(rowIndex, 4)!=null)
						{
							serialId = XLSSheetValues.GetValue(rowIndex, 4).ToString();
						}

						if(XLSSheetValues.GetValue(rowIndex, 5)!=null)
						{
							supplSerialNr = XLSSheetValues.GetValue(rowIndex, 5).ToString();
						}

						if(XLSSheetValues.GetValue(rowIndex, 6)!=null)
						{
							tagnumber = XLSSheetValues.GetValue(rowIndex, 6).ToString();
						}

						if(XLSSheetValues.GetValue(rowIndex, 7)!=null)
						{
							funcLoc = XLSSheetValues.GetValue(rowIndex, 7).ToString();
						}

						if(XLSSheetValues.GetValue(rowIndex, 8)!=null)
						{
							parentTag = XLSSheetValues.GetValue(rowIndex, 8).ToString();
						}
						if(XLSSheetValues.GetValue(rowIndex, 9)!=null)
						{
							eqBulkItem = XLSSheetValues.GetValue(rowIndex, 9).ToString();
						}
						if(XLSSheetValues.GetValue(rowIndex, 10)!=null)
						{
							plantName = XLSSheetValues.GetValue(rowIndex, 10).ToString();
						}
						if(XLSSheetValues.GetValue(rowIndex, 11)!=null)
						{
							equipManuf = XLSSheetValues.GetValue(rowIndex, 11).ToString();
						}

						if (CurrentBuild.IsAdvisorBuild)
						{
							if(XLSSheetValues.GetValue(rowIndex, 12)!=null)
							{
								eqMfcAbbrevName = XLSSheetValues.GetValue(rowIndex, 12).ToString();
							}
							if(XLSSheetValues.GetValue(rowIndex, 13)!=null)
							{
								objectType = XLSSheetValues.GetValue(rowIndex, 13).ToString();
							}
							if(XLSSheetValues.GetValue(rowIndex, 14)!=null)
							{
								bomTitle = XLSSheetValues.GetValue(rowIndex, 14).ToString();
							}
						}

						xlsDataRow=XLSTempTable.NewRow();
						#region tablevalues
						xlsDataRow["SPIRDescr"]=spirDescr;
						xlsDataRow["EquipDescr"]=equipDescr;
						xlsDataRow["EquipMoTy"]=equipModTy;
						xlsDataRow["SerialID"]=serialId;
						xlsDataRow["SupplierSerNo"]=supplSerialNr;
						// TAG and functional location are trimmed and cut to 30 and 40 characters;
						// a 35-character TAG keeps its first 30. The other fields stay untrimmed
						// here and are trimmed by the import loop.
						xlsDataRow["TagNo"]=(tagnumber.Trim().Length>30)?tagnumber.Trim().Substring(0,30):tagnumber.Trim();
						xlsDataRow["FuncLoc"]=(funcLoc.Trim().Length>40)?funcLoc.Trim().Substring(0,40):funcLoc.Trim();
						xlsDataRow["ParentTag"]=parentTag;
						xlsDataRow["EqBulkItem"]=eqBulkItem;
						xlsDataRow["PlantName"]=plantName;
						xlsDataRow["EquipmentManufacturer"]=equipManuf;

						if (CurrentBuild.IsAdvisorBuild)
						{
							xlsDataRow["EqMfcAbbrevName"]=eqMfcAbbrevName;
							xlsDataRow["ObjectType"]=objectType;
							xlsDataRow["BOMTitle"]=bomTitle;
						}

						// The sheet row number is kept so messages can point to the exact Excel
						// row.
						xlsDataRow["ExcelRow"]=rowIndex;
						#endregion
						XLSTempTable.Rows.Add(xlsDataRow);
					}//end if not null
					rowIndex++;
				}
			}
			catch
			{
				throw;
			}
			return XLSTempTable;
		}



		/// <summary>
		/// Every column holds strings except ExcelRow, which is int. The names must match those
		/// written by the reader and read by the import loop, and the advisor columns exist in
		/// every build.
		/// </summary>
		private System.Data.DataTable CreateDataTable()
		{
			System.Data.DataTable xlsDataTable=new DataTable();
			
			xlsDataTable.Columns.Add("SPIRDescr");
			xlsDataTable.Columns.Add("EquipDescr");
			xlsDataTable.Columns.Add("EquipMoTy");
			xlsDataTable.Columns.Add("SerialID");
			xlsDataTable.Columns.Add("SupplierSerNo");
			xlsDataTable.Columns.Add("TagNo");
			xlsDataTable.Columns.Add("FuncLoc");
			xlsDataTable.Columns.Add("ParentTag");
			xlsDataTable.Columns.Add("BOMTitle");
			xlsDataTable.Columns.Add("EquipmentManufacturer");
			xlsDataTable.Columns.Add("EqMfcAbbrevName");
			xlsDataTable.Columns.Add("PlantName");
			xlsDataTable.Columns.Add("ObjectType");
			xlsDataTable.Columns.Add("EqBulkItem");
			xlsDataTable.Columns.Add("ExcelRow",typeof(int));

			return xlsDataTable;
		}

		#endregion //ImportSerialTagNumbers
	}
}

/*
 * Imports a SPIL spreadsheet of purchase-order SPIRs, their equipment and their spare parts, and
 * reports the outcome in a log file written next to the source file. ImportSPIL drives the run. It
 * snapshots the reference tables, recreates the log and asks whether to test only or also load. It
 * then reads the project's SPIL column mapping, checks the file's headers, turns the file into a
 * DataTable and stamps each row with the sequence of its purchase order. Next it resolves each
 * purchase order against the database, runs cross-file consistency checks, sorts the rows and
 * hands them to ImportSPILBatch, and finally writes totals from generalInfoLogSummary and per-SPIR
 * summaries kept in mSPIRLogEntrys. The dictionaries in MandatoryHeaderNamesList and
 * OptionalHeaderNamesList translate configuration keys such as cmbPurchOrder into the file's
 * column names, and the later steps read them, so they must be filled before the file is
 * converted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Espir_Data;
using Espir_Properties;
using Microsoft.VisualBasic;
using Font = System.Drawing.Font;

namespace ObmeRex
{
	public partial class ImportSPILBus : BaseBus
	{
		/// <summary>
		/// Category labels passed as the first argument of writeToLog; the SPIR label tags the
		/// SPIR-level errors raised by hasMandatorySpilInfoErrors.
		/// </summary>
		private const string mEquipmentLogValue = "Equipment";
		private const string mSPIRLogValue = "SPIR";
		private const string mSParePartLogValue = "Spare part";


		/// <summary>
		/// Reused for the OK dialogs raised when the company or project column is missing from the
		/// SPIL configuration.
		/// </summary>
		private DecisionEventArgs Decision;
		private ProgressEventArgs progress;

		private Spir SpilSpir = null;   // this is new SPIR
		/// <summary>
		/// When true, ImportSPIL skips the test-only question and runs as a full load with
		/// isTestOnly set to false.
		/// </summary>
		private bool mUnitTestRun;

		/// <summary>
		/// Shared by all instances and created once in the static constructor, so every import
		/// reuses the same data-access objects.
		/// </summary>
		private static BaseTables baseTables;
		private static EquipmentBus equipmentBus;
		private static EquipUnitBus equipUnitBus;
		private static ImportBaseTables importBaseTables;
		private static BaseTablesBus baseTablesBus;
		private static SpirBus spirBus;
		private static SpareSpirEquipBus spareSpirEquipBus;
		private static SpareAdviceBus spareAdviceBus;
		private static SpareSupplierData spSuppleData;
		private static SparePartBus sparePartBus;

		private bool isErrorFoundSkipLoading;

		/// <summary>
		/// Spare/supplier/part rows of SPIRs already in the database that this import replaces;
		/// ImportSPIL loads them before the batch step runs.
		/// </summary>
		private DataTable mExistingSpareSupplPartTable;

		private static SpareSupplierBus spareSupplierBus;

		private static SPBus spBus;

		private int rowCounter; // spil rowcounter
		/// <summary>
		/// Column name used as the first sort key of the rows handed to ImportSPILBatch.
		/// </summary>
		private string mPurchOrder;

		/// <summary>
		/// Per-project SPIL configuration rows; areAllMandatorHeadersMapped searches their
		/// ComboboxName values and reads ColumnName to find the company and project columns.
		/// </summary>
		private DataTable dtDBSPILColumns;
		// contains the spake config column values
		private DataTable dtCompanies;
		/// <summary>
		/// Taken straight from baseTables without a copy, unlike the other lookup tables, and
		/// disposed together with them when ImportSPIL finishes the batch step.
		/// </summary>
		private DataTable dtDefaults;
		private DataTable dtOriginalManufacturer;
		// table containing all original manufacturer (name) values
		private DataView dvMeasure;  // contains distinct 'MEASURECODE's
		/// <summary>
		/// Currency lookup view, sorted on ISOCODE in ImportSPIL, in the same way that the measure
		/// view is sorted on MEASURECODE.
		/// </summary>
		private DataView dvCurrency;
		/// <summary>
		/// Column names configured for the company and the project; an empty value after trimming
		/// stops the import before the file is read.
		/// </summary>
		private string Company;
		private string Project;

		// this parameter defines if the user has replied 'Yes to the "Replace ALL {...}" question
		//  that may appear during the import of a SPIL whose mode is SELECT (default)
		private bool mReplaceAll;
		private bool mDebug;

		private SpirHistoryInformation spirHistoryInformation;
		private CompanyInformation spirEquipmentManufacturer;
		private CompanyInformation equipmentManufacturer;
		private string equipmentDescription;

		/// <summary>
		/// Run-wide totals of errors, warnings, SPIRs, equipment and spare parts; the validation
		/// steps increment it, and the summary log, getErrors and hasDroppedSPIRS read it.
		/// </summary>
		private LogSummary generalInfoLogSummary;

		/// <summary>
		/// Builds the shared data-access objects once, before the first instance of the class is
		/// used.
		/// </summary>
		static ImportSPILBus()
		{

			baseTables = new BaseTables();
			baseTablesBus = new BaseTablesBus();
			equipmentBus = new EquipmentBus();
			equipUnitBus = new EquipUnitBus();
			importBaseTables = new ImportBaseTables();
			spareSpirEquipBus = new SpareSpirEquipBus();
			spareAdviceBus = new SpareAdviceBus();
			spirBus = new SpirBus();
			spareSupplierBus = new SpareSupplierBus();
			spBus = new SPBus();
			spSuppleData = new SpareSupplierData();
			sparePartBus = new SparePartBus();
		}

		/// <summary>
		/// Set by tests before ImportSPIL is called, so that the interactive test-only question is
		/// skipped.
		/// </summary>
		public void isUnitTestRun(bool pIsUnitTestRun)
		{
			mUnitTestRun = pIsUnitTestRun;
		}


		/// <summary>
		/// Expose the mandatory header lists, and the list of headers allowed to hold empty values,
		/// so callers can see which columns the import requires.
		/// </summary>
		public string[] getMandatorySpirInfo()
		{
			return MandatorySpirInfo;
		}

		public string[] getMandatoryEquipmentInfo()
		{
			return MandatoryEquipmentInfo;
		}

		public string[] getMandatorySparePartInfo()
		{
			return MandatorySparePartInfo;
		}

		public string[] getMandatorySparePartInfoThatIsAllowedToContainEmptyValues()
		{
			return MandatorySparePartInfoThatIsAllowedToContainEmptyValues;
		}


		/// <summary>
		/// Runs a whole SPIL import for the file at path and returns a status string. It returns
		/// path when the batch step succeeds and "-1" when the user cancels or the batch step
		/// fails. It returns string.Empty when the column mapping or headers are incomplete or the
		/// sequence step yields null, and null when a duplicate check rejects the file. Callers
		/// must tell these apart; only the path result means the log holds a full summary.
		/// </summary>
		public string ImportSPIL(string path, string projectCode)
		{
			DateTime dtStart = System.DateTime.Now;



			// Working copies of the reference tables; each one is disposed after the batch step.
			dtOriginalManufacturer = baseTablesBus.GetOriginalSpareManufacturers().Copy();
			dtDefaults = baseTables.Defaults;
			dvMeasure = baseTablesBus.GetUnitsOfMeasure().Copy().DefaultView;
			dvMeasure.Sort = "MEASURECODE";
			dvCurrency = baseTables.Currency.Copy().DefaultView;
			dvCurrency.Sort = "ISOCODE";
			dtCompanies = baseTables.Company.Copy();

			var lb = new SparePartData();
			// Used after the SPIR loop to fetch the spare/supplier/part rows of the SPIRs that
			// will be replaced.
			var ss = new SpareSupplierData();

			// One dictionary per header group; later code indexes them as HeaderNamesIndex.SPIR -
			// 1, EQUIPMENT - 1 and SPAREPART - 1, so these slots must exist before any header is
			// read.
			for (int i = 0; i < 3; i++)
			{
				MandatoryHeaderNamesList.Add(new Dictionary<string, string>());
				OptionalHeaderNamesList.Add(new Dictionary<string, string>());
			}

			// A log left by an earlier run is deleted so the new logger starts empty. While
			// another process holds the file, the user is asked again after each OK; any answer
			// other than Cancel repeats the check, and Cancel ends the import with "-1".
			if (System.IO.File.Exists(path + ".log"))
			{
				while (IsFileUsedbyAnotherProcess(path + ".log"))
				{
					var fileInUseDecision = new DecisionEventArgs(
						"SPIL import - File in use",
						"The log file '" + path + ".log ' is currently in use by an other application. " + Environment.NewLine
						+ " Close the application and press OK to continue or press Cancel to cancel the import.",
						DecisionEventArgs.CYButtons.OKCancel);

					RaiseDecisionEvent(fileInUseDecision);
					switch ((string)fileInUseDecision.Answer)
					{
						case "OK":
							break;
						case "Cancel":
							return "-1";
						default:
							break;
					}

				}

				System.IO.File.Delete(path + ".log");
			}

			ActiveLog = new Rentetix.Loggers.FileLogger(path + ".log");

			writeToLog("SPIL", "", "", -1, "Info", "Import SPIL list.");
			writeToLog("SPIL", "", "", -1, "Info", "Consult the help file 'E-SPIRnext Supplier SPIL Error Messages.pdf' for further clarifications.");



			// The checkbox starts from the current isTestOnly value and its answer replaces it; in
			// test mode ImportSPILBatch still runs, and the summary reports what would have been
			// created or dropped.
			if (!mUnitTestRun)
			{
				// testonly checkbox event
				var testOnlyDecision = new DecisionEventArgs(
					"SPIL import",
					"Do you want to only test for errors and warnings or test and load?",
					this.isTestOnly,
					true,
					"Test for warnings and errors only");
				RaiseDecisionEvent(testOnlyDecision);

				if (testOnlyDecision.Answer.Equals("Cancel"))
				{
					return "-1";
				}

				this.isTestOnly = testOnlyDecision.CheckBoxValue;

				if (testOnlyDecision.CheckBoxValue == true)
				{
					writeToLog("SPIL", "", "", -1, "Info", "User has chosen to only test for warnings and errors.");
				}
				else
				{
					writeToLog("SPIL", "", "", -1, "Info", "User has chosen to test for warnings and load SPIRS.");
				}
			}
			else
			{
				this.isTestOnly = false;
			}

			UpdateProgress("Scanning SPIL columns...");

			// First table of the project's SPIL column configuration; areAllMandatorHeadersMapped
			// depends on it, so it must be loaded first.
			dtDBSPILColumns = baseTables.getSPILColumns(projectCode).Tables[0];


			// An empty string is returned when header names can't be read from the database, when
			// a mapped header is missing from the file, or when no company or project column is
			// configured.
			if (!GetMandatoryHeaderNamesFromDb()) return string.Empty;

			if (!areAllMandatorHeadersMapped(path)) return string.Empty;


			// load all data from file specified in path into datatable impxl
			DataTable impxl;
			impxl = ConvertSPILFileToDataTable(path);

			// Sorts rows by purchase order and stamps each with its PoSequenceInFile, filling
			// mSpirInfoInSpilFile with one entry per purchase order; it yields null when the
			// purchase-order column or ExcelRowNumber is missing, and the next check catches that.
			impxl = addSPIlSequenceID(impxl);

			if (impxl == null)
			{
				return string.Empty;
			}

			// Receives the SpirIDinDB values of existing SPIRs that keep their PO number and will
			// be replaced.
			var sparePartsToDeleteToSpirHistory = new List<int>();

			// purchaseOrderUniqueness decides how each purchase order of the file relates to SPIRs
			// already in the database and stores the result as SaveAction; a value of 2 returns
			// "-1" before any SPIR of the file is loaded.
			foreach (KeyValuePair<string, SpirInfoInSpil> spirEntry in mSpirInfoInSpilFile)
			{
				spirEntry.Value.SaveAction = purchaseOrderUniqueness(spirEntry.Value);


				if (spirEntry.Value.SaveAction == 2)
				{
					// stip Batch because of record with decison to cancel.
					return "-1";
				}

				if (spirEntry.Value.SpirIDinDB > 0)
				{
					// get sp ids of all spareSpirEquip records with spir number 

					if (string.IsNullOrWhiteSpace(spirEntry.Value.newSpirPoNumber))
					{
						// we should add the sp ids to the spare_spir_equip_history table
						sparePartsToDeleteToSpirHistory.Add(spirEntry.Value.SpirIDinDB);
					}
				}

				// mSPIRLogEntrys with key SpirPoNumberInFile will be displayed in the log summary with its Name
				LogSummary theSpirLogSummary = new LogSummary();
				// Both keys share one LogSummary instance, so errors counted under the renamed
				// number and under the file's number add up in a single summary.
				theSpirLogSummary.Name = spirEntry.Value.SpirPoNumberInFile;
				mSPIRLogEntrys.Add(spirEntry.Value.SpirPoNumberInFile, theSpirLogSummary);

				// should the SPIR get a different refnumber due to uniqueness we must also add that number
				// in the logging otherwise we won't find the correct SPIR at the end of import
				if (!string.IsNullOrWhiteSpace(spirEntry.Value.newSpirPoNumber)
					&& !mSPIRLogEntrys.ContainsKey(spirEntry.Value.newSpirPoNumber))
				{
					mSPIRLogEntrys.Add(spirEntry.Value.newSpirPoNumber, theSpirLogSummary);
				}
			}

			// Get the spare supplier part combination to the belonging record that get deleted from 'spare_spir_equip' after this import.
			mExistingSpareSupplPartTable = ss.GetSpareSupplPartTable(sparePartsToDeleteToSpirHistory);




			//ensure the OriginalManufacturer is 100% consistent across the whole import. All entries for a spare must use the same ORIGMANUN and ORIGUNIT.
			impxl = CheckDuplicateoriginalManufInfoAcrossSPILFile(impxl);
			// A null table means a duplicate check rejected the file; ImportSPIL then returns null
			// rather than "-1" or an empty string.
			if (impxl == null)
			{
				return null;
			}


			impxl = CheckDuplicatePartNumbersAcrossSPILFile(impxl);
			if (impxl == null)
			{
				return null;
			}


			impxl = filterIncompleteSpirs(impxl);

			// sort the imported excel file by 
			//		1: PO number
			//		2: equipment description
			//		3: manufacturing model type
			//		4: supplier spare part number name
			DataView dvimpxl = impxl.DefaultView;
			dvimpxl.Sort = mPurchOrder + ", "
								+ MandatoryHeaderNamesList[(int)HeaderNamesIndex.EQUIPMENT-1]["cmbEquipDescr"] + ", "
								+ MandatoryHeaderNamesList[(int)HeaderNamesIndex.EQUIPMENT-1]["cmbManufModelType"] + ", "
								+ MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPAREPART-1]["cmbSPName"];
			// ToTable copies the rows in the view's sort order, so ImportSPILBatch walks them
			// grouped by PO, equipment description, model type and spare part name.
			impxl = dvimpxl.ToTable("impxls");

			// Using the spil, import the SPIL file into the Database
			if (this.ImportSPILBatch(impxl))
			{
				string messageToDisplay;
				AddToActiveLog(string.Empty); // new line

				messageToDisplay = string.Empty;

				// In a test run the totals are phrased as what would have happened; the equipment
				// and spare part counts are reported only for a real load.
				if (this.isTestOnly)
				{
					messageToDisplay = "SPIL test run has been completed with " + generalInfoLogSummary.NumberOfErrors + " errors and " + generalInfoLogSummary.NumberOfWarnings + " warnings.";
					writeToLog("Summary", "", "", -1, "Info", messageToDisplay);

					messageToDisplay = "If this was an import run " + generalInfoLogSummary.NumberOfSpirsDropped + " SPIR(s) would have been dropped.";
					writeToLog("Summary", "", "", -1, "Info", messageToDisplay);

					messageToDisplay = "If this was an import run " + generalInfoLogSummary.NumberOfSpirs + " SPIR(s) would have been created.";
					writeToLog("Summary", "", "", -1, "Info", messageToDisplay);
				}
				else
				{
					messageToDisplay = "SPIL file has been imported with " + generalInfoLogSummary.NumberOfErrors + " errors and " + generalInfoLogSummary.NumberOfWarnings + " warnings.";
					writeToLog("Summary", "", "", -1, "Info", messageToDisplay);

					messageToDisplay = generalInfoLogSummary.NumberOfSpirs + " SPIR(s) created";
					writeToLog("Summary", "", "", -1, "Info", messageToDisplay);

					messageToDisplay = generalInfoLogSummary.NumberOfSpirsDropped + " SPIR(s) have been dropped";
					writeToLog("Summary", "", "", -1, "Info", messageToDisplay);

					messageToDisplay = generalInfoLogSummary.NumberOfEquipments + " equipment(s) created";
					writeToLog("Summary", "", "", -1, "Info", messageToDisplay);

					messageToDisplay = generalInfoLogSummary.NumberOfSpareParts + " spare part(s) created";
					writeToLog("Summary", "", "", -1, "Info", messageToDisplay);
				}

				// Writes one summary line per entry of mSpirInfoInSpilFile. An imported SPIR gets
				// its counts; a SPIR that was not imported is reported only when its summary has a
				// name or a description.
				foreach (KeyValuePair<string, SpirInfoInSpil> spirInSpilEntry in mSpirInfoInSpilFile)
				{
					if (mSPIRLogEntrys.ContainsKey(spirInSpilEntry.Value.SpirPoNumberInFile))
					{
						var loggingValues = mSPIRLogEntrys[spirInSpilEntry.Value.SpirPoNumberInFile];

						if (loggingValues.spirImported)
						{
							if (this.isTestOnly)
							{
								messageToDisplay = loggingValues.ExtraInfo + " has been tested (and would be imported) with " + loggingValues.NumberOfErrors + " errors and " + loggingValues.NumberOfWarnings + " warnings.";
							}
							else
							{
								messageToDisplay = loggingValues.ExtraInfo + " has been imported with " + loggingValues.NumberOfErrors + " errors and " + loggingValues.NumberOfWarnings + " warnings.";
							}
							writeToLog("Summary", loggingValues.Name, loggingValues.ExtraInfo, -1, "Info", messageToDisplay);
						}
						else
						{
							if (loggingValues.Name!= string.Empty || loggingValues.ExtraInfo != string.Empty)
							{
								messageToDisplay = loggingValues.ExtraInfo + " has not been imported and contains " + loggingValues.NumberOfErrors + " errors and " + loggingValues.NumberOfWarnings + " warnings.";
								writeToLog("Summary", loggingValues.Name, loggingValues.ExtraInfo, -1, "Info", messageToDisplay);
							}
						}
					}
					else
					{
						// A purchase order without a log summary is reported in an error dialog,
						// and the loop carries on with the next one.
						var unknownKeyDecision = new DecisionEventArgs(
							"SPIL import",
							"Unexpected error occurred - unkown key" + Environment.NewLine + "Please reload the SPIL",
							DecisionEventArgs.CYButtons.OK,
							DecisionEventArgs.CYIcons.Error);
						RaiseDecisionEvent(unknownKeyDecision);
					}
				}



				var duration = DateTime.Now.Subtract(dtStart);
				// One second is added before formatting, so a run measured at 2.5 seconds is
				// logged as "3.50 seconds".
				double durationSeconds = duration.TotalSeconds + 1;

				writeToLog("Summary", "", "", -1, "Info", "SPIL Import run took " + durationSeconds.ToString("#0.00") + " seconds ");

				// The lookup tables and the sorted import table are released before the success
				// result is returned.
				impxl.Dispose();
				dtOriginalManufacturer.Dispose();
				dtDefaults.Dispose();
				dvMeasure.Dispose();
				dvCurrency.Dispose();
				dtCompanies.Dispose();

				return path;
			}


			// The batch step returned false; the same tables are released and "-1" is returned.
			impxl.Dispose();
			dtOriginalManufacturer.Dispose();
			dtDefaults.Dispose();
			dvMeasure.Dispose();
			dvCurrency.Dispose();
			dtCompanies.Dispose();

			return "-1";
		}

		/// <summary>
		/// Returns true only when the file holds all mandatory and optional mapped headers and the
		/// configuration names both a company column and a project column. The first missing item
		/// stops the check; a missing company or project is written to the log and also shown in an
		/// OK dialog.
		/// </summary>
		private bool areAllMandatorHeadersMapped(string path)
		{
			// Do we have all the mandatory headers?
			if (!AllMandatoryHeadersPresent(path)) return false;

			// Do we have the optional headers?
			if (!AllOptionalHeadersPresent(path)) return false;

			// Takes the first configuration row whose ComboboxName contains txtCompany; when no
			// row is found or its ColumnName is blank, Company stays empty.
			DataRow[] dr = dtDBSPILColumns.Select("ComboboxName LIKE '%txtCompany%'");
			Company = string.Empty;
			if (dr.Length != 0)
			{
				Company = dtDBSPILColumns.Select("ComboboxName LIKE '%txtCompany%'")[0]["ColumnName"].ToString().Trim();
			}

			if (Company == string.Empty)
			{
				this.ActiveLog.LogMessage("Missing mandatory SPIL information: no company name entered. Please correct this in the SPIL configuration screen.", new object[0]);
				Decision = new DecisionEventArgs(
					"SPIL file - mandatory SPIL information",
					"Missing mandatory SPIL information: no company name entered. \nPlease correct this in the SPIL configuration screen.",
					DecisionEventArgs.CYButtons.OK);
				RaiseDecisionEvent(Decision);
				return false;
			}

			// Same lookup for txtProjectName; Project is reset first, so a value left from an
			// earlier call can't survive.
			dr = dtDBSPILColumns.Select("ComboboxName LIKE '%txtProjectName%'");
			Project = string.Empty;
			if (dr.Length != 0)
			{
				Project = dtDBSPILColumns.Select("ComboboxName LIKE '%txtProjectName%'")[0]["ColumnName"].ToString().Trim();
			}
			if (Project == string.Empty)
			{
				this.ActiveLog.LogMessage("Missing mandatory SPIL information: no project name entered. Please correct this in the SPIL configuration screen.", new object[0]);
				Decision = new DecisionEventArgs(
					"SPIL file - mandatory SPIL information",
					"Missing mandatory SPIL information: no project name entered. \nPlease correct this in the SPIL configuration screen.",
					DecisionEventArgs.CYButtons.OK);
				RaiseDecisionEvent(Decision);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Sorts the rows by purchase order and then by ExcelRowNumber, adds the working columns
		/// used by later checks, and gives each row a PoSequenceInFile equal to the ExcelRowNumber
		/// of the first row of its purchase order. For example, rows 5 and 12 with PO A and row 9
		/// with PO B sort as A5, A12, B9 and get sequences 5, 5 and 9. Each new purchase order also
		/// gets a SpirInfoInSpil named "supplier ref - description" and is appended to
		/// mBatchPurchOrder. Returns null when cmbPurchOrder is not mapped or ExcelRowNumber is
		/// missing.
		/// </summary>
		private DataTable addSPIlSequenceID(DataTable impxl)
		{
			if (!(MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1].ContainsKey("cmbPurchOrder")))
			{
				return null;
			}

			if (!(impxl.Columns.Contains("ExcelRowNumber")))
			{
				return null;
			}

			impxl.DefaultView.Sort = MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR-1]["cmbPurchOrder"].ToString() + ", ExcelRowNumber";
			impxl = impxl.DefaultView.ToTable("impxls");

			// These flags start as DBNull and are filled by later passes;
			// CheckSparePartInfoAcrossSPILFile processes only rows whose isValidSparepart holds a
			// bool.
			impxl.Columns.Add("PoSequenceInFile", typeof(int));
			impxl.Columns.Add("isValidSparepart", typeof(bool));
			impxl.Columns.Add("dropSparePart", typeof(bool));
			impxl.Columns.Add("isLeadingSparePart", typeof(bool));
			impxl.Columns.Add("isLeadingSparePartInSPIR", typeof(bool));

			int spilRows = impxl.Rows.Count;
			DataRow row;
			string lastProjNo = string.Empty;
			int Seq = 0;


			for (int j = 0; j < impxl.Rows.Count; j++)
			{
				row = impxl.Rows[j];

				// Among rows without a PO, only those with a SPIR description get a sequence,
				// which is their own row number; rows with neither keep a DBNull PoSequenceInFile.
				if (row[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR-1]["cmbPurchOrder"].ToString()].ToString().Equals(string.Empty))
				{

					if (!row[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR-1]["cmbSpirDescr"].ToString()].ToString().Equals(string.Empty))
					{
						Seq = Convert.ToInt32(row["ExcelRowNumber"].ToString());

						lastProjNo = row[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR-1]["cmbPurchOrder"]].ToString();

						var spirinSpil = new SpirInfoInSpil(row[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR-1]["cmbPurchOrder"]].ToString(), 
							row[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR-1]["cmbSupplRef"]].ToString() + " - " + 
							row[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR-1]["cmbSpirDescr"]].ToString());

						// All blank-PO rows share a single map entry, which is registered from the
						// first of them.
						if (!mSpirInfoInSpilFile.ContainsKey(lastProjNo))
						{
							mSpirInfoInSpilFile.Add(lastProjNo, spirinSpil);

							row["PoSequenceInFile"] = Seq;


							mBatchPurchOrder.Add(lastProjNo);
						}
						row["PoSequenceInFile"] = Seq;
					}
				}
				else
				{
					// The original part number and the original manufacturer name are cleared
					// together, so a row keeps either both values of the pair or neither.
					if (row[OptionalHeaderNamesList[(int)HeaderNamesIndex.SPAREPART-1]["cmbOrgPartNo"]].ToString().Length == 0)
					{
						row[OptionalHeaderNamesList[(int)HeaderNamesIndex.SPAREPART-1]["cmbOrgManufName"]] = string.Empty;
					}
					if (row[OptionalHeaderNamesList[(int)HeaderNamesIndex.SPAREPART-1]["cmbOrgManufName"]].ToString().Length == 0)
					{
						row[OptionalHeaderNamesList[(int)HeaderNamesIndex.SPAREPART-1]["cmbOrgPartNo"]] = string.Empty;
					}

					// Rows of the same PO are adjacent after the sort, so a change of PO starts a
					// new group; the group's first row has the lowest ExcelRowNumber and sets Seq
					// for the rest of the group.
					if (row[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR-1]["cmbPurchOrder"].ToString()].ToString().Equals(lastProjNo))
					{
						row["PoSequenceInFile"] = Seq;
					}
					else
					{
						Seq = Convert.ToInt32(row["ExcelRowNumber"].ToString());
						lastProjNo = row[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR-1]["cmbPurchOrder"]].ToString();

						var spirinSpil = new SpirInfoInSpil(row[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR-1]["cmbPurchOrder"]].ToString(),
							row[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR-1]["cmbSupplRef"]].ToString() + " - " + row[MandatoryHeaderNamesList[0]["cmbSpirDescr"]].ToString());
						// Because each non-blank PO forms one contiguous run, this Add meets each
						// such PO only once.
						mSpirInfoInSpilFile.Add(lastProjNo, spirinSpil);

						row["PoSequenceInFile"] = Seq;

						mBatchPurchOrder.Add(lastProjNo);
					}
				}
			}

			return impxl;
		}


		/// <summary>
		/// True when at least one SPIR was dropped in the last run, as counted in
		/// generalInfoLogSummary.
		/// </summary>
		public bool hasDroppedSPIRS()
		{
			// check if there have been any dropped SPIRS and return accordingly.
			if (generalInfoLogSummary.NumberOfSpirsDropped > 0)
			{
				return true;
			}
			return false;
		}


		/// <summary>
		/// Builds the same totals as the summary log as a multi-line message for display; in test
		/// mode the equipment and spare part counts are left out.
		/// </summary>
		public string getErrors()
		{
			string message = string.Empty;

			if (this.isTestOnly)
			{
				message = "SPIL test run has been completed with " + generalInfoLogSummary.NumberOfErrors + " errors and " + generalInfoLogSummary.NumberOfWarnings + " warnings.";
				message += Environment.NewLine;
				message += Environment.NewLine;
				message += "If this was an import run " + generalInfoLogSummary.NumberOfSpirsDropped + " SPIR(s) would have been dropped.";
				message += Environment.NewLine;
				message += "If this was an import run " + generalInfoLogSummary.NumberOfSpirs + " SPIR(s) would have been created.";
			}
			else
			{
				message = "SPIL has been imported with " + generalInfoLogSummary.NumberOfErrors + " errors and " + generalInfoLogSummary.NumberOfWarnings + " warnings.";
				message += Environment.NewLine;
				message += Environment.NewLine;
				message += generalInfoLogSummary.NumberOfSpirs + " SPIR(s) created";
				message += Environment.NewLine;
				message += generalInfoLogSummary.NumberOfSpirsDropped + " SPIR(s) dropped";
				message += Environment.NewLine;
				message += generalInfoLogSummary.NumberOfEquipments + " equipment(s) created";
				message += Environment.NewLine;
				message += generalInfoLogSummary.NumberOfSpareParts + " spare part(s) created";
			}

			return message;
		}


		/// <summary>
		/// Groups rows by spare part name and equipment part number. Among rows whose
		/// isValidSparepart is true, it marks which row leads each spare part and which row leads
		/// it within each purchase order, and compares every other row with those leaders through
		/// checkDataRowValues. The sort lists a spare's rows for the purchase order with the
		/// highest PoSequenceInFile first, so that order's first row leads the spare. Returns a new
		/// sorted table, or null when cmbSPName, cmbEqPartNo or cmbPurchOrder is not mapped.
		/// </summary>
		private DataTable CheckSparePartInfoAcrossSPILFile(DataTable impxls)
		{
			DataTable myImpxlTable = impxls;

			if (!(MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPAREPART - 1].ContainsKey("cmbSPName")))
			{
				return null;
			}

			if (!(MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPAREPART - 1].ContainsKey("cmbEqPartNo")))
			{
				return null;
			}

			if (!(MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1].ContainsKey("cmbPurchOrder")))
			{
				return null;
			}

			// When either original-part header is unmapped, orgManufName and orgManufRef stay
			// empty for all rows passed to CheckSparePartOrgMfcMatch.
			bool hasOriginalSPHeaderNames = OptionalHeaderNamesList[(int)HeaderNamesIndex.SPAREPART - 1].ContainsKey("cmbOrgPartNo")
										&& OptionalHeaderNamesList[(int)HeaderNamesIndex.SPAREPART - 1].ContainsKey("cmbOrgManufName");

			myImpxlTable.DefaultView.Sort = MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPAREPART - 1]["cmbSPName"].ToString() + ", "
				+ MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPAREPART - 1]["cmbEqPartNo"].ToString() + ", "
				+ "PoSequenceInFile DESC, ExcelRowNumber";
			myImpxlTable = myImpxlTable.DefaultView.ToTable("impxls");

			int lastSparePartCodeRow = -1;
			int lastSPirRowFound = -1;

			string lastProjectCode = string.Empty;
			string lastSPirRefHasCode = string.Empty;


			string lastsparePartCode = string.Empty;
			string lastSparepartRef = string.Empty;

			string checksparePartCode = string.Empty;
			string checksparePartRef = string.Empty;

			string orgManufName = string.Empty;
			string orgManufRef = string.Empty;

			for (int rowindex = 0; rowindex < myImpxlTable.Rows.Count; rowindex++)
			{
				// Rows still holding DBNull in isValidSparepart fail the type test and are
				// skipped, so their leading flags stay unset.
				if (myImpxlTable.Rows[rowindex]["isValidSparepart"] != null && myImpxlTable.Rows[rowindex]["isValidSparepart"].GetType() == typeof(bool))
				{
					if (Convert.ToBoolean(myImpxlTable.Rows[rowindex]["isValidSparepart"]))
					{
						// Read the current row’s purchase order
						lastProjectCode = myImpxlTable.Rows[rowindex][MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbPurchOrder"]].ToString().Trim();

						checksparePartCode = myImpxlTable.Rows[rowindex][MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPAREPART - 1]["cmbSPName"]].ToString().Trim();
						checksparePartRef = myImpxlTable.Rows[rowindex][MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPAREPART - 1]["cmbEqPartNo"]].ToString().Trim();

						if (hasOriginalSPHeaderNames)
						{
							orgManufName = myImpxlTable.Rows[rowindex][OptionalHeaderNamesList[(int)HeaderNamesIndex.SPAREPART - 1]["cmbOrgManufName"]].ToString().Trim();
							orgManufRef = myImpxlTable.Rows[rowindex][OptionalHeaderNamesList[(int)HeaderNamesIndex.SPAREPART - 1]["cmbOrgPartNo"]].ToString().Trim();
						}

						// Rows without a spare part name or part number never lead and don't
						// change the remembered group.
						if (!checksparePartCode.Equals(string.Empty)
							&& !checksparePartRef.Equals(string.Empty))
						{
							CheckSparePartOrgMfcMatch(myImpxlTable.Rows[rowindex], checksparePartCode, checksparePartRef, orgManufName, orgManufRef);


							// lastSparepartRef holds the previous name and lastsparePartCode the
							// previous part number; both are assigned the same way further down,
							// so this tests for the same name and part number as the current spare
							// group.
							if (lastSparepartRef.Equals(checksparePartCode) && lastsparePartCode.Equals(checksparePartRef))
							{
								// we are looping for records that contain all the same 'sparePartName' and 'sparepartRef'
								if (lastSparePartCodeRow >= 0)
								{
									// lets check if the last record has the same information as this one

									checkDataRowValues(myImpxlTable.Rows[lastSparePartCodeRow], myImpxlTable.Rows[rowindex], CheckSpilEntrysSpartPartValues, true);
								}

								// mark this row is not the leading row of the sparepart
								myImpxlTable.Rows[rowindex]["isLeadingSparePart"] = false;

								// Example: a spare listed once for PO B (sequence 9) and then
								// twice for PO A (sequence 5). The first row leads both ways, the
								// second leads only within PO A, and the third leads nothing and
								// is compared with the second.
								if (lastSPirRefHasCode.Equals(lastProjectCode))
								{
									// mark this row is not the leading row of the sparepart
									myImpxlTable.Rows[rowindex]["isLeadingSparePartInSPIR"] = false;

									if (lastSPirRowFound >= 0)
									{
										// lets check if the last record has the same information as this one

										checkDataRowValues(myImpxlTable.Rows[lastSPirRowFound], myImpxlTable.Rows[rowindex], CheckSPIREntrysSpartPartValues, false);
									}

								}
								else
								{
									// mark this row is the leading row of the leadingSPirRef
									myImpxlTable.Rows[rowindex]["isLeadingSparePartInSPIR"] = true;

									// Otherwise we have encountered a different SPIR and have to set values accordingly
									lastSPirRefHasCode = lastProjectCode;
									lastSPirRowFound = rowindex;
								}
							}
							else
							{
								// mark this row is the leading row of the sparepart
								myImpxlTable.Rows[rowindex]["isLeadingSparePart"] = true;
								myImpxlTable.Rows[rowindex]["isLeadingSparePartInSPIR"] = true;

								// Otherwise we have encountered a different sparepart and have to set values accordingly
								lastSparepartRef = checksparePartCode;
								lastsparePartCode = checksparePartRef;

								lastSparePartCodeRow = rowindex;

								lastSPirRefHasCode = lastProjectCode;
								lastSPirRowFound = rowindex;
							}
						}
						else
						{
							//mark this row is not the leading row in any case.
							myImpxlTable.Rows[rowindex]["isLeadingSparePart"] = false;
							myImpxlTable.Rows[rowindex]["isLeadingSparePartInSPIR"] = false;
						}
					}
				}
			}

			return myImpxlTable;

		}


		/// <summary>
		/// Validates the SPIR-level columns of one row, logging each problem and counting it in
		/// both generalInfoLogSummary and the given SPIR summary; it also sets that summary's
		/// ExtraInfo to the SPIR description. Each check runs even after an earlier one fails, so
		/// one call reports every problem in the row, and the result is true when any check failed.
		/// </summary>
		private bool hasMandatorySpilInfoErrors(DataRow pRow, ref LogSummary theSpirLogSummary)
		{
			bool hasErrorFound = false;

			string entryvalue;

			string spirDecr = string.Empty;

			if (pRow[MandatoryHeaderNamesList[(int) HeaderNamesIndex.SPIR - 1]["cmbSpirDescr"]] != null)
			{
				spirDecr = pRow[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbSpirDescr"]].ToString().Trim();
			}

			string spirPO = string.Empty;
			if (pRow[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbPurchOrder"]] != null)
			{
				spirPO = pRow[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbPurchOrder"]].ToString().Trim();
			}

			int mExcelRowNumber;
			// A row number that doesn't parse is logged as 0.
			Int32.TryParse(pRow["ExcelRowNumber"].ToString(), out mExcelRowNumber);

			theSpirLogSummary.ExtraInfo = spirDecr;

			if (this.hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbPurchOrder"]], 5, mExcelRowNumber,
				MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbPurchOrder"], mSPIRLogValue, spirDecr, ref theSpirLogSummary, spirPO,
				spirDecr))
			{
				hasErrorFound = true;
			}

			if (this.hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbSpirDescr"]], 0, mExcelRowNumber,
				MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbSpirDescr"], mSPIRLogValue, spirDecr, ref theSpirLogSummary, spirPO,
				spirDecr))
			{
				hasErrorFound = true;
			}

			if (this.hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbCommCond"]], 0, mExcelRowNumber,
				MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbCommCond"], mSPIRLogValue, spirDecr, ref theSpirLogSummary, spirPO,
				spirDecr))
			{
				hasErrorFound = true;
			}

			if (this.hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbSPIREquipSup"]], 0, mExcelRowNumber,
				MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbSPIREquipSup"], mSPIRLogValue, spirDecr, ref theSpirLogSummary, spirPO,
				spirDecr))
			{
				hasErrorFound = true;
			}

			if (this.hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbSPIRAddress"]], 0, mExcelRowNumber,
				MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbSPIRAddress"], mSPIRLogValue, spirDecr, ref theSpirLogSummary, spirPO,
				spirDecr))
			{
				hasErrorFound = true;
			}

			if (this.hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbSPIRCountry"]], 0, mExcelRowNumber,
				MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbSPIRCountry"], mSPIRLogValue, spirDecr, ref theSpirLogSummary, spirPO,
				spirDecr))
			{
				hasErrorFound = true;
			}

			if (this.hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbSPIRTelephoneNumber"]], 0, mExcelRowNumber,
				MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbSPIRTelephoneNumber"], mSPIRLogValue, spirDecr, ref theSpirLogSummary, spirPO,
				spirDecr))
			{
				hasErrorFound = true;
			}
			else
			{
				// Accepts an optional leading part made of "(", "+", digits and ")", followed only
				// by digits, spaces, hyphens, underscores and parentheses: "+31 (0)10-123" passes,
				// while "ext. 5" fails. The pattern is tested only after the mandatory check has
				// passed.
				var validatePhoneNumber = new Regex(@"^(\(?\+?[0-9]*\)?)?[0-9_\- \(\)]*$");
				if (!validatePhoneNumber.IsMatch(pRow[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbSPIRTelephoneNumber"]].ToString().Trim()))
				{
					entryvalue = "Equipment supplier phone number is not valid in column '" + MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbSPIRTelephoneNumber"] + "'. SPIR: '" + spirPO + " - " + spirDecr + "' will not be imported.";
					writeToLog(mSPIRLogValue, spirPO, spirDecr, mExcelRowNumber, "Error1006", entryvalue);
					generalInfoLogSummary.NumberOfErrors++;
					theSpirLogSummary.NumberOfErrors++;
					hasErrorFound = true;
				}
			}

			if (this.hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbSPIRContact"]], 0, mExcelRowNumber,
				MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbSPIRContact"], mSPIRLogValue, spirDecr, ref theSpirLogSummary, spirPO,
				spirDecr))
			{
				hasErrorFound = true;
			}

			if (this.hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbSPIREmail"]], 0, mExcelRowNumber,
				MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbSPIREmail"], mSPIRLogValue, spirDecr, ref theSpirLogSummary, spirPO,
				spirDecr))
			{
				hasErrorFound = true;
			}
			else
			{
				string emailAdress = pRow[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR -  1]["cmbSPIREmail"]].ToString().Trim();
				// Only the first 50 characters are tested, so text beyond that limit can't fail
				// the check.
				if (emailAdress.Length > 50)
				{
					emailAdress = emailAdress.Substring(0, 50);
				}

				var validateEmail = new Regex(@"^[\w-\.]+@([\w-]+\.)+[\w-]{2,4}");
				if (!validateEmail.IsMatch(emailAdress))
				{
					entryvalue = "Equipment supplier email is not valid in column '" + MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbSPIREmail"] + "'. SPIR: '" + spirPO + " - " + spirDecr + "' will not be imported.";
					writeToLog(mSPIRLogValue, spirPO, spirDecr, mExcelRowNumber, "Error1009", entryvalue);
					generalInfoLogSummary.NumberOfErrors++;
					theSpirLogSummary.NumberOfErrors++;
					hasErrorFound = true;
				}
			}

			if (this.hasMandatoryStringErrors(pRow[MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbSupplRef"]], 0, mExcelRowNumber,
				MandatoryHeaderNamesList[(int)HeaderNamesIndex.SPIR - 1]["cmbSupplRef"], mSPIRLogValue, spirDecr, ref theSpirLogSummary, spirPO,
				spirDecr))
			{
				hasErrorFound = true;
			}
			return hasErrorFound;
		}

	}
}

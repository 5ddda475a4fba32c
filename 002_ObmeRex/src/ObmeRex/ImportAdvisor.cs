/*
 * Imports advisor SPIR exports into a project, reporting through the base class's progress and
 * decision events and a log file placed beside the input. Text files are read row by row, with the
 * first column choosing the record type, and each block's Spir tree is saved by recursing from
 * SPIR to equipment, units, spare parts and sub-equipment. XML exports take the same save path
 * after their company IDs are mapped to local ones. The two update-only entry points create no
 * records; they match stored SPIRs and parts and write SAPMMArtNo. Shared fields carry the current
 * SPIR, counters and buffered lookup tables between these calls.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using System.Text;
using Rentetix;
using Rentetix.Loggers;
using Espir_Data;
using ObmeRex;
using Espir_Properties;
using Espir_Properties.SAPMMDescriptions;

namespace ObmeRex
{
    /// <summary>
    /// ActiveLog, AddToActiveLog, RaiseProgressEvent, RaiseDecisionEvent and the nRowsInserted,
    /// nRowsUpdated and nRowsNotInserted counters are used here but not declared in this class, so
    /// they come from BaseBus. Each Start method runs one import, but several fields outlive that
    /// call: the skip and rename counters, multipleImport, OldEquipUnits and the public Imported
    /// lists are only ever added to. A reused instance therefore carries them into its next import.
    /// </summary>
    public class ImportAdvisor : BaseBus
    {
        /// <summary>
        /// Stored in a SPIR's UserCode when the importing role is SPIRCoordinator. After a
        /// successful save, the import calls UpdateUserCode with this value and builds the progress
        /// text from the real user's code. It is declared long but initialised from int.MaxValue,
        /// so its value is 2147483647.
        /// </summary>
        private const long AdvisorUserCode = int.MaxValue;
        /// <summary>
        /// SaveImportedAdvisorSparePart skips the CheckDuplicateSparePartsImport lookup when the
        /// role code from GetRoleCode equals this value. The GetSAPItem check still runs for every
        /// role.
        /// </summary>
        private const int DuplicateCheckExemptRoleCode = 1;

        /// <summary>
        /// These bus and data objects are static, so every ImportAdvisor instance shares them. Each
        /// Start method assigns its own logger to spirBus and baseTableBus, so those two write to
        /// the log of whichever import started most recently.
        /// </summary>
        static BaseTables baseTables = new BaseTables();
        static BaseTablesBus baseTableBus = new BaseTablesBus();
        static SpirBus spirBus = new SpirBus();
        static SpareSupplierBus spareSupplierBus = new SpareSupplierBus();
        static SpareSpirEquipBus spareSpirEquipBus = new SpareSpirEquipBus();
        static EquipmentBus equipmentBus = new EquipmentBus();
        static EquipUnitBus equipUnitBus = new EquipUnitBus();
        static SPBus spBus = new SPBus();
        static SparePartBus sparePartBus = new SparePartBus();
        static Espir_Data.SpareSupplierData spareSupplierData = new Espir_Data.SpareSupplierData();
        static Espir_Data.SpareAdviceData spareAdviceData = new Espir_Data.SpareAdviceData();
        static Espir_Data.ProjectData projectData = new Espir_Data.ProjectData();  
        /// <summary>
        /// In this class it is set to true only in Save_impsupplSPir, when the user confirms
        /// aborting at the duplicate purchase order prompt. It is read only to skip the history row
        /// and to choose the closing message; the row loops and the object recursion do not read
        /// it.
        /// </summary>
        public bool Cancel; 

        /// <summary>
        /// Project code passed to the current Start method. ProcessSpirInfo stamps it on every
        /// text-file SPIR, and the two update-only imports reject any SPIR whose resolved project
        /// differs from it.
        /// </summary>
        string ProjectCode;
        /// <summary>
        /// Header values from the most recent 0010 row; strLastRevision comes from the most recent
        /// 0020 row. SaveSPIRtoDataBase passes them to InsertOrUpdateHistSpir. They are not cleared
        /// between blocks, so a block without its own 0010 row reuses the previous block's values.
        /// </summary>
        private string strPlantNumber = string.Empty;
        private string strPlant = string.Empty;
        private string strProjectName = string.Empty;
        private string strOperating = string.Empty;
        private string strIsocode = string.Empty;
        private string strRemarks = string.Empty;
        private string strLastRevision = string.Empty;
        
        /// <summary>
        /// Record which supplier codes, object types and classification codes have already produced
        /// a mismatch message. This way each code is reported at most once per instance, even when
        /// many rows repeat it.
        /// </summary>
        private Hashtable AbbrevNameLogged = new Hashtable();
        private Hashtable ObjectTypeLogged = new Hashtable();
        private Hashtable ClassifCodeLogged = new Hashtable();
        /// <summary>
        /// Project codes whose project name matches column 3 of the latest 0010 row in the
        /// update-only text import. ProcessSpirInfoSAP picks one of them.
        /// </summary>
        private ArrayList ArrProjectCodes = new ArrayList();
        /// <summary>
        /// Messages already written by ProcessSparePartInfoSAP, keyed by their full text, so a part
        /// repeated across rows is logged once. StartImportAdvisorSAP clears it when the file is
        /// done, so the next file logs afresh.
        /// </summary>
        private Dictionary<string, string> DicLogs = new Dictionary<string, string>();
        /// <summary>
        /// Equipment units keyed by SerialID; on a duplicate key the first unit is kept.
        /// ProcessSparePartInfo and the equipment branch of ProcessBusinessObjectsAdvisorXML fill
        /// it. BOFunctions.GetParentEquipUnit reads it to link a sub-equipment unit to its parent
        /// unit.
        /// </summary>
        private Hashtable OldEquipUnits = new Hashtable();
        /// <summary>
        /// SaveImportedAdvisorSparePart appends to these lists for every spare part it handles, and
        /// callers can read them after an import. Only non-empty AdvArtNo values are added to the
        /// article number list.
        /// </summary>
        public List<string> ImportedSparePartAdvArtNos = new List<string>();
        public List<Espir_Properties.Sparepart> ImportedSpareParts = new List<Espir_Properties.Sparepart>();
        public List<SP> ImportedSpObjects = new List<SP>();
        /// <summary>
        /// objectcount is the expected number of tree objects for the progress bar, and
        /// objectprocessed is the number visited so far. SaveSPIRtoDataBase zeroes both after each
        /// SPIR, and the XML imports zero them before each SPIR.
        /// </summary>
        int objectcount;
        int objectprocessed;
        /// <summary>
        /// nrofSpirs is the SPIR total used in progress text: the count of 0001 rows for text
        /// files, the list length for XML. currentspir is the ordinal of the SPIR being handled.
        /// </summary>
        private int nrofSpirs = 0;
        private int currentspir = 0;
        /// <summary>
        /// Exchange rate from the 0010 row; left at 0 when the column does not parse.
        /// </summary>
        private double dblExchangeRate;
        string message;
        /// <summary>
        /// The parsed text file. ProcessSparePartInfo and ProcessSparePartInfoSAP check its column
        /// count to decide whether the trailing columns from 96 onward are read.
        /// </summary>
        private DataTable dtImported;
        /// <summary>
        /// Working copies of base tables, taken at the start of a full import. The Process*Buffered
        /// methods filter their DefaultView instead of querying the database. After inserting a row
        /// they replace the copy, so later lookups see the new row.
        /// </summary>
        private DataTable CompaniesBuffered;
        private DataTable OrigSpareManufBuffered;
        private DataTable AbbrevNameBuffered;
        private DataTable ObjectTypeBuffered;
        private DataTable ClassifCodeBuffered;
        private DataTable TypeIndicatorBuffered;
        private DataTable MaterialBuffered;
        /// <summary>
        /// Sorted views used with DataView.Find, which needs the sort column set: dvMeasure on
        /// MEASURECODE and dvCurrency on ISOCODE. Find returns -1 when the code is missing.
        /// </summary>
        private DataView dvMeasure;
        private DataView dvCurrency;

        /// <summary>
        /// Context for ProcessBusinessObjectsAdvisorSAPXML. The Spir level sets Spirid,
        /// SpirProjectcode and SpirDescr, and the Equipment level sets EquipDescr. The SP level
        /// receives only its direct parent, so it reads these fields for its lookup and log text.
        /// </summary>
        private int Spirid;
        private string SpirProjectcode;
        private string EquipDescr;
        private string SpirDescr;

        /// <summary>
        /// Reused for every event raised; a new instance is created before each raise.
        /// </summary>
        ProgressEventArgs process;
        DecisionEventArgs Decision;
        /// <summary>
        /// Set by SetMultipleSAPImportErrorToTrue whenever an update-only import logs an error or
        /// warning. Each of those Start methods resets it per file and picks its closing message
        /// from it.
        /// </summary>
        bool MultipleImportSAPErrors = false;
        /// <summary>
        /// Totals used by CompleteStatusMessage. They and multipleImport are only ever incremented
        /// or set to true, so a reused instance reports cumulative figures.
        /// </summary>
        int numberOfSkippedSpirs;
        int numberOfRenamedSpirPO;
        bool multipleImport;
        /// <summary>
        /// Current SPIR for the save recursion. It is set at the Spir level of
        /// ProcessBusinessObjectsAdvisor, ...XML and ...SAPXML, and read at the SP level for
        /// UserCode, SpirID and ProjectCode and by the history step. StartImportAdvisor declares a
        /// local with the same name, so its row loop works on that local; this field changes only
        /// inside the recursion.
        /// </summary>
        private Espir_Properties.Spir AdvSpir;
        /// <summary>
        /// Deserialized export used by both XML imports. ProcessBusinessObjectsAdvisorXML reads its
        /// ExpCompany table to translate company IDs.
        /// </summary>
        private Espir_Properties.ExportSpir importXML;
        
        /// <summary>
        /// Reads a delimited advisor file row by row, builds a Spir tree for each block and saves
        /// each block. It returns the input path in every case. spirID ends as the ID of the last
        /// SPIR saved without error, or 0. With skipSPIRWithDuplicatePoNr set, a SPIR whose
        /// purchase order already exists is skipped rather than renamed, overwritten or
        /// re-prompted.
        /// </summary>
        public string StartImportAdvisor(string path, string Project_Code, long UserCode, long RoleCode, out int spirID, bool skipSPIRWithDuplicatePoNr)
        {
            // Stays 0 when the file is rejected or no save succeeds.
            spirID = 0;
            process = new ProgressEventArgs("", "Reading asci file...", "", 0, 0, 0, 0, true);
            RaiseProgressEvent(process);
            
            StringBuilder strMsg = new StringBuilder();
            int rowcount = 0;
            // Working on copies keeps the sort order of these views from affecting the shared base
            // tables.
            dvMeasure = baseTableBus.GetUnitsOfMeasure().Copy().DefaultView;
            dvMeasure.Sort = "MEASURECODE";
            
            dvCurrency = baseTables.Currency.Copy().DefaultView;
            dvCurrency.Sort		= "ISOCODE";
            
            // The buffers must be loaded before any row is handled, because ProcessSpirInfo and
            // ProcessSparePartInfo look up companies and codes in them.
            CompaniesBuffered = baseTables.Company.Copy();
            OrigSpareManufBuffered = baseTables.OrigSpareManuf.Copy();
            AbbrevNameBuffered = baseTables.Abbrevsuppl.Copy();
            ObjectTypeBuffered = baseTables.ObjectType.Copy();
            TypeIndicatorBuffered = baseTables.TypeIndicator.Copy();
            MaterialBuffered = baseTables.Material.Copy();
            ClassifCodeBuffered = baseTables.Classif.Copy();
            
            ProjectCode = Project_Code;

            // A log left by an earlier import of the same file is deleted, so the log covers only
            // this run. It sits next to the input, named path plus ".log".
            if (System.IO.File.Exists(path + ".log"))
                System.IO.File.Delete(path + ".log");
            ActiveLog = new FileLogger(path + ".log");
            ActiveLog.LogMessage("Import Advisor SPIR");
            // The static buses get the same logger, so their messages land in this import's file.
            spirBus.ActiveLog = ActiveLog;
            baseTableBus.ActiveLog = ActiveLog;

            using (StreamReader file = new StreamReader(path))
            {
                // The resulting table's columns are named "Column 0", "Column 1" and so on, which
                // the Select filter below relies on.
                dtImported = BOFunctions.ParseToDataTable(file.BaseStream);
            }
            // The number of 0001 version rows is taken as the SPIR count. For a file with three
            // such rows nrofSpirs is 3, which also makes Save_impsupplSPir treat the run as a
            // multiple import.
            DataRow[] dr = dtImported.Select("[Column 0] = '0001'");
            nrofSpirs = dr.Length;

            Espir_Properties.Spir AdvSpir = null;
            bool Error = false;

            // Each row raises a progress event before it is handled, so the counter in the text
            // names the row about to be processed.
            foreach (DataRow sourcedr in dtImported.Rows)
            {
                rowcount++;
                process = new ProgressEventArgs("",
                    "Number of SPIRs: " + nrofSpirs + ".  Processing row: " + rowcount + "/" + dtImported.Rows.Count,
                    "",0,dtImported.Rows.Count,0,0,false);
                process.Status1 = rowcount;
                RaiseProgressEvent(process);
                // A row whose first cell and whole joined content are both empty closes a block.
                // The SPIR built from the preceding 0010, 0020 and 0030 rows is saved here.
                if (sourcedr[0].ToString() == string.Empty && BOFunctions.arrayToString(sourcedr.ItemArray) == string.Empty)
                {
                    // A coordinator's SPIR is saved under AdvisorUserCode; anyone else's is saved
                    // under their own UserCode.
                    AdvSpir.UserCode = RoleCode == (int)Espir_Properties.Security.Role.SPIRCoordinator ? AdvisorUserCode : UserCode;
                    currentspir++;
                    // SaveSPIRtoDataBase returns true on failure, so this branch runs after a
                    // successful save.
                    if (!SaveSPIRtoDataBase(AdvSpir, skipSPIRWithDuplicatePoNr))
                    {
                        spirID = AdvSpir.SpirID;
                        // Empty advisor article numbers are filled in now. SaveSPIRtoDataBase has
                        // already checked that the project's remaining range can hold that many
                        // numbers.
                        sparePartBus.AutoCodeEmptyArticleNumbers(AdvSpir.SpirID, AdvSpir.ProjectCode);
                        string user;
                        string username;
                        // For a coordinator, UpdateUserCode is called with AdvisorUserCode. The
                        // progress text is then built from the coordinator's own UserCode rather
                        // than the value stored on the SPIR.
                        if (RoleCode == (int)Espir_Properties.Security.Role.SPIRCoordinator && AdvSpir.UserCode == AdvisorUserCode)
                        {
                            baseTableBus.UpdateUserCode(AdvisorUserCode, AdvSpir.SpirID, AdvSpir.ProjectCode, true);
                            user = baseTableBus.getUserDescr(AdvSpir.ProjectCode, UserCode, AdvSpir.SpirID, false);
                            username = baseTableBus.GetUserName(AdvSpir.ProjectCode, UserCode);
                        }
                        else
                        {
                            user = baseTableBus.getUserDescr(AdvSpir.ProjectCode, AdvSpir.UserCode, AdvSpir.SpirID, false);
                            username = baseTableBus.GetUserName(AdvSpir.ProjectCode, AdvSpir.UserCode);
                        }

                        string role = baseTableBus.getRoleDescription(RoleCode);
                        // The parts are joined with no separators, so the entry reads "Received
                        // by" followed directly by the description and the name.
                        baseTables.UpdateProgress("Received by" + user + username, AdvSpir.SpirID, role);
                    }
                }
                else
                {
                    // The first column selects how the row is read. The row-building methods
                    // return the updated Spir, which is carried into the next row.
                    switch (sourcedr[0].ToString())
                    {
                        case "0001":
                            // ProcessFileVersionInfo returns true only for accepted versions.
                            // Otherwise it has already shown and logged the reason, and the import
                            // stops without reading further rows.
                            if (ProcessFileVersionInfo(sourcedr))
                            {
                                break;
                            }
                            else
                            {
                                return path;
                            }
                        case "0010":
                            // A project row starts a new Spir with an empty spare-part list and
                            // discards any unsaved one. It returns null when the purchase order is
                            // longer than 30 characters.
                            AdvSpir = ProcessProjectInfo(sourcedr);
                            break;
                        case "0020":
                            AdvSpir = ProcessSpirInfo(sourcedr, AdvSpir);
                            break;
                        case "0030":
                            AdvSpir = ProcessSparePartInfo(sourcedr, AdvSpir);
                            break;
                        // Any other record type aborts the import at this row. SPIRs saved at
                        // earlier blank rows stay in the database.
                        default:
                            strMsg.AppendLine("The import file is damaged");
                            strMsg.Append("Row: "); strMsg.Append(rowcount); strMsg.Append(" is corrupt.");
                            Decision = new DecisionEventArgs("Import Advisor SPIR",
                                strMsg.ToString(), DecisionEventArgs.CYButtons.OK);
                            RaiseDecisionEvent(Decision);
                            AddToActiveLog("Row: " + rowcount + " of the import file is damaged.");
                            return path;
                    }
                }
            }
            // If the file does not end with a blank row, one SPIR is still unsaved, and it is
            // saved here exactly as at a blank row. When the last row is blank, that SPIR was
            // already saved inside the loop.
            DataRow LastImpRow = dtImported.Rows[dtImported.Rows.Count - 1];

            if (!( LastImpRow[0].ToString() == string.Empty && BOFunctions.arrayToString(LastImpRow.ItemArray) == string.Empty) )
            {
                AdvSpir.UserCode = RoleCode == (int)Espir_Properties.Security.Role.SPIRCoordinator ? AdvisorUserCode : UserCode;
                currentspir++;
                // Error holds only the result of this final save. Saves made at blank rows report
                // their failures through the log written by SaveSPIRtoDataBase.
                Error = SaveSPIRtoDataBase(AdvSpir,skipSPIRWithDuplicatePoNr);
                if (!Error)
                {
                    spirID = AdvSpir.SpirID;
                    sparePartBus.AutoCodeEmptyArticleNumbers(AdvSpir.SpirID, AdvSpir.ProjectCode);
                    string user;
                    string username;
                    if (RoleCode == (int)Espir_Properties.Security.Role.SPIRCoordinator && AdvSpir.UserCode == AdvisorUserCode)
                    {
                        baseTableBus.UpdateUserCode(AdvisorUserCode, AdvSpir.SpirID, AdvSpir.ProjectCode, true);
                        user = baseTableBus.getUserDescr(AdvSpir.ProjectCode, UserCode, AdvSpir.SpirID, false);
                        username = baseTableBus.GetUserName(AdvSpir.ProjectCode, UserCode);
                    }
                    else
                    {
                        user = baseTableBus.getUserDescr(AdvSpir.ProjectCode, AdvSpir.UserCode, AdvSpir.SpirID, false);
                        username = baseTableBus.GetUserName(AdvSpir.ProjectCode, AdvSpir.UserCode);
                    }

                    string role = baseTableBus.getRoleDescription(RoleCode);

                    baseTables.UpdateProgress("Received by" + user + username, AdvSpir.SpirID, role);
                }
            }
            // Type indicators may have been inserted during the run, so the shared buffer in
            // baseTables is reset for later readers.
            baseTables.ResetTypeIndicatorBuffer();
            AddToActiveLog("End of file");
            // Cancel takes priority. Without a cancel, Error chooses between the success summary
            // and the error text, and both end with the row count.
            if (Cancel)
            {
                strMsg.Append("Import cancelled by user.");
            }
            else
            {
                if (!Error)
                {
                    strMsg.AppendLine("Import Advisor SPIR completed.");
                    strMsg.Append("Rows read from file:      ");
                    strMsg.AppendLine(rowcount.ToString());
                    // Appends the imported, skipped and renamed SPIR counts to the builder in
                    // place.
                    CompleteStatusMessage(strMsg);
                }
                else
                {
                    strMsg.AppendLine("There was an error while importing the Advisor SPIR.");
                    strMsg.Append("Rows read from file:      ");
                    strMsg.AppendLine(rowcount.ToString());
                }
            }
            Decision = new DecisionEventArgs("Import Advisor SPIR", strMsg.ToString(), DecisionEventArgs.CYButtons.OK);
            RaiseDecisionEvent(Decision);

            return path;
        }

        #region For the SAP Import
        /// <summary>
        /// Update-only import of a text file. Rows are matched to SPIRs and spare parts that
        /// already exist in the project, only their SAPMMArtNo is written, and the results go to
        /// the log. fileCounter and numberOfFiles only feed the progress text. The method always
        /// returns path, and spirID is only ever assigned 0.
        /// </summary>
        public string StartImportAdvisorSAP(int fileCounter, int numberOfFiles, string path, string Project_Code, long UserCode, long RoleCode, out int spirID)
        {
            spirID = 0;
            // Reset per file, so one file's errors do not change the next file's closing message.
            MultipleImportSAPErrors = false;
            ProjectCode = Project_Code;
            process = new ProgressEventArgs("", "Reading asci file...", "", 0, 0, 0, 0, true);
            RaiseProgressEvent(process);
            int rowcount = 0; string strValue;
            if (System.IO.File.Exists(path + ".log"))
                System.IO.File.Delete(path + ".log");
            ActiveLog = new FileLogger(path + ".log");
            ActiveLog.LogMessage("Import Advisor SPIR");
            spirBus.ActiveLog = ActiveLog;
            baseTableBus.ActiveLog = ActiveLog;

            using (StreamReader file = new StreamReader(path))
            {
                dtImported = BOFunctions.ParseToDataTable(file.BaseStream);
            }
            DataRow[] dr = dtImported.Select("[Column 0] = '0001'");
            nrofSpirs = dr.Length;
            Espir_Properties.Spir AdvSpir = null;

            // Parts are later found by SPIR and AdvArtNo, so the import refuses to start while the
            // project has unmerged duplicate article numbers. The check runs before any row is
            // read, so nothing is changed when duplicates exist.
            SparePartList ArrArticleNR = sparePartBus.GetDuplicateAdvArtNoList_Full(Project_Code);
            if (ArrArticleNR.Count != 0)
            {
                strValue = "Duplicate article numbers that are not merged are found in the database!" + Environment.NewLine + "Please go to the advice screen to change or merge these article numbers.";
                Decision = new DecisionEventArgs("Article Number Verification", strValue, DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(Decision);
                AddToActiveLog("ERROR: Duplicate article numbers that are not merged are found in the database!");
                return path;
            }

            foreach (DataRow sourcedr in dtImported.Rows)
            {
                rowcount++;
                process = new ProgressEventArgs("",
                    "Processing file: " + fileCounter + "/" + numberOfFiles + 
                    "    Number of SPIRs: " + nrofSpirs + ".  Processing row: " + rowcount + "/" + dtImported.Rows.Count,
                    "", 0, dtImported.Rows.Count, 0, 0, false);
                process.Status1 = rowcount;
                RaiseProgressEvent(process);
                // Blank rows only advance the SPIR counter here; nothing is saved at the end of a
                // block.
                if (sourcedr[0].ToString() == string.Empty && BOFunctions.arrayToString(sourcedr.ItemArray) == string.Empty)
                {
                    currentspir++;
                }
                else
                {
                    // Same record types as the full text import, but handled by the update-only
                    // readers.
                    switch (sourcedr[0].ToString())
                    {
                        case "0001":
                            if (this.ProcessFileVersionInfo(sourcedr))
                            {
                                break;
                            }
                            else
                            {
                                return path;
                            }
                        case "0010":
                            // Starts a fresh Spir that holds only the purchase order, and looks up
                            // the project codes for the row's project name at the same time.
                            AdvSpir = ProcessProjectInfoSAP(sourcedr);
                            break;
                        case "0020":
                            // ProcessSpirInfoSAP returns null when the project or SPIR cannot be
                            // resolved. In that case no progress entry is written, and
                            // ProcessSparePartInfoSAP ignores the following 0030 rows because it
                            // receives null.
                            AdvSpir = ProcessSpirInfoSAP(sourcedr, AdvSpir);
                            if (AdvSpir == null)
                                break;

                            // The progress entry is written for the importing user once for each
                            // resolved SPIR, before its spare parts are checked.
                            AdvSpir.UserCode = UserCode;
                            string user = baseTableBus.getUserDescr(AdvSpir.ProjectCode, UserCode, AdvSpir.SpirID,false);
                            string role = baseTableBus.getRoleDescription(RoleCode);
                            string username = baseTableBus.GetUserName(AdvSpir.ProjectCode, UserCode);

                            baseTables.UpdateProgress("SAP import by:" + user + username, AdvSpir.SpirID, role);
                            break;
                        case "0030":
                            AdvSpir = this.ProcessSparePartInfoSAP(sourcedr, AdvSpir);
                            break;
                        default:
                            // Handled as in the full text import: an unknown record type ends the
                            // run at that row, and updates already made stay.
                            message = "The import file is damaged" + Environment.NewLine + "Row " + rowcount + " is corrupt.";
                            Decision = new DecisionEventArgs("Import Advisor SPIR", message, DecisionEventArgs.CYButtons.OK);
                            RaiseDecisionEvent(Decision);
                            AddToActiveLog("Row " + rowcount + " of the import file is damaged.");
                            return path;
                    }
                }
            }

            AddToActiveLog("End of file");
            if (Cancel)
            {
                message = "Import cancelled by user.";
            }
            else
            {
                // The closing message depends on whether any row logged an error or warning.
                if (!MultipleImportSAPErrors)
                {
                    message = "Import SAP Advisor SPIR completed." + Environment.NewLine +
                    "Rows read from file:      " + rowcount;
                }
                else
                {
                    message = "Import SAP Advisor SPIR completed, however error(s) were encountered." + Environment.NewLine + 
                    "Please check the log file." + Environment.NewLine + 
                    "Rows read from file:      " + rowcount;
                }
            }
            // Cleared so that a later file in the same session repeats any message that also
            // applies to it.
            DicLogs.Clear();
            Decision = new DecisionEventArgs("Import SAP Advisor SPIR", message, DecisionEventArgs.CYButtons.OK);
            RaiseDecisionEvent(Decision);
            return path;
        }
        #endregion

        #region SaveSPIRtoDatabase

        /// <summary>
        /// Saves one parsed SPIR and returns true when something failed, false on success. Failures
        /// from the range check or the object recursion are logged and turned into the return value
        /// instead of being thrown. The progress counters are reset afterwards, so the next block
        /// starts from zero.
        /// </summary>
        private bool SaveSPIRtoDataBase(Espir_Properties.Spir ImportSpir, bool skipSPIRWithDuplicatePoNr)
        {
            bool error = false;
            double totturnover = 0;

            try
            {
                // Counted first, because every empty number will later be filled from the
                // project's article number range.
                int numberOfEmptyArticleNumbers = CheckForEmptyArticleNumbers(ImportSpir);

                // The project row is copied into a DataSet only to read RegionCode for the error
                // text; the range itself is read from the original table.
                DataSet ds = new DataSet();
                DataTable dtProject = baseTables.GetProject(ImportSpir.ProjectCode);
                ds.Tables.Add(dtProject.Copy());

                // Free numbers are ERange minus RangeCounter. With ERange 5000 and RangeCounter
                // 4990 there are 10 left, so a SPIR with 11 empty article numbers is rejected
                // before anything is saved. The error message names the local administrator for
                // the project's region.
                if (numberOfEmptyArticleNumbers > (Convert.ToInt64(dtProject.Rows[0]["ERange"]) - Convert.ToInt64(dtProject.Rows[0]["RangeCounter"])))
                {
                    string administrator = baseTableBus.getLocalAdministrator(Convert.ToInt64(ds.Tables[0].Rows[0]["RegionCode"]));
                    string errormessage = "The entered article number range is not large enough to supply all spare parts with an unique article number." +
                                      "\nPlease contact your local administrator: " + administrator;
                    Exception errorMsg = new Exception(errormessage);
                    throw errorMsg;
                }

                // The SPIR is the root of the recursion, so it has no parent.
                this.ProcessBusinessObjectsAdvisor(ImportSpir, null, skipSPIRWithDuplicatePoNr);
            }
            catch (Exception error1)
            {
                // The error is logged here, so the caller only sees the boolean.
                error = true;
                AddToActiveLog("ERROR OCCURRED: " + error1.Message);
            }

            // this is important in order NOT to save if import was cancelled!
            if (AdvSpir != null && !Cancel)
            {
                // Reads the AdvSpir field. The recursion set it to the saved SPIR, or to null when
                // Save_impsupplSPir skipped the SPIR or the user aborted. Turnover is passed as 0,
                // and the other values come from the latest 0010 and 0020 rows.
                baseTableBus.InsertOrUpdateHistSpir(DateTime.Now 
                        , strRemarks
                        , strLastRevision
                        , strIsocode
                        , dblExchangeRate
                        , strProjectName
                        , strOperating
                        , strPlant
	                    , totturnover
                        , ImportSpir.SpirID, strPlantNumber);
            }

            // Progress counters start again for the next SPIR block.
            objectprocessed = 0;
            objectcount = 0;
            ImportSpir = null;

            return error;
        }

        /// <summary>
        /// Counts spare parts whose AdvArtNo is empty or only spaces. For parts with "A1", "  " and
        /// "" it returns 2.
        /// </summary>
        private int CheckForEmptyArticleNumbers(Espir_Properties.Spir ImportSpir)
        {
            int counter = 0;

            foreach (Espir_Properties.SP sp in ImportSpir.SpareParts)
            {
                if (String.IsNullOrEmpty(sp.SpareParts.AdvArtNo.Trim()))
                {
                    counter++;
                }
            }

            return counter;
        }

        /// <summary>
        /// Handles one node of the imported tree and recurses into its children, dispatching on the
        /// runtime type name. Spir saves the SPIR header, Equipment saves the equipment and its
        /// units, and SP saves the spare part. Each call has its own try/catch, so a failing child
        /// is logged and its siblings are still processed. Every call raises progress and advances
        /// objectprocessed first.
        /// </summary>
        protected internal void ProcessBusinessObjectsAdvisor
            (object Imp_object, object Imp_object_Parent, bool skipSPIRWithDuplicatePoNr)
        {
            try
            {
                // Progress is raised before the counter advances, so the first object shows 0 of
                // objectcount.
                process = new ProgressEventArgs("", 
                "Processing SPIR: " + currentspir + "/" + nrofSpirs +
                    "    object: " + objectprocessed + "/" + objectcount,
                    "", 0, objectcount, 0, 0, false);
                process.Status1 = objectprocessed;
                RaiseProgressEvent(process);
                
                objectprocessed++;
                int roleCode;

                System.Type type_object = Imp_object.GetType();
                // Save_impsupplSPir can return null for a skipped duplicate or a user abort; no
                // equipment is saved in that case.
                if (type_object.Name == "Spir")
                {
                    // The header is saved first so that its ID is available to the equipment
                    // below.
                    AdvSpir = Imp_object as Espir_Properties.Spir;
                    AdvSpir = Save_impsupplSPir(AdvSpir, skipSPIRWithDuplicatePoNr);
                    if (AdvSpir != null && AdvSpir.Equipments != null)
                    {
                        foreach (Espir_Properties.Equipment Imp_equipment in AdvSpir.Equipments)
                        {
                            ProcessBusinessObjectsAdvisor(Imp_equipment, AdvSpir, skipSPIRWithDuplicatePoNr);
                        }
                    }
                }

                Espir_Properties.Equipment Imp_equipment_saved;
                // Top-level equipment has the Spir as its parent. Sub-equipment has its parent
                // Equipment, which has already been saved and so carries its new SpirEquipID.
                if (type_object.Name == "Equipment")
                {
                    Imp_equipment_saved = Imp_object as Espir_Properties.Equipment;
                    // Every imported equipment is inserted as new; existing equipment is never
                    // reused.
                    Imp_equipment_saved.IsNew = true;

                    if (Imp_object_Parent.GetType().Name == "Spir")
                    {
                        // Equipment without units is left out together with its spare parts and
                        // sub-equipment. objectprocessed is advanced by its spare-part count so
                        // the progress count stays in step for those parts.
                        if (Imp_equipment_saved.EquipmentUnits.Count == 0)
                        {
                            ActiveLog.LogMessage("In SPIR: '" + (Imp_object_Parent as Espir_Properties.Spir).SpirDescrip +
                                "', equipment: '" + Imp_equipment_saved.EquipModel + " - " + Imp_equipment_saved.EquipType +
                                "' contains no number of units. Therefore this equipment will not be imported.");
                            objectprocessed += Imp_equipment_saved.Spareparts.Count;
                            Imp_equipment_saved = null;
                        }
                        else
                        {
                            // Top-level equipment gets a new ID and points ParentEquip at itself;
                            // sub-equipment points at its parent's ID instead.
                            Imp_equipment_saved.SpirID = (Imp_object_Parent as Espir_Properties.Spir).SpirID;
                            Imp_equipment_saved.SpirEquipID = equipmentBus.GetUniqueEquipmentID();
                            Imp_equipment_saved.ParentEquip = Imp_equipment_saved.SpirEquipID;

                            // Units are saved after the equipment so they can carry the
                            // equipment's new SpirEquipID.
                            Imp_equipment_saved = equipmentBus.SaveEquipmentOnly(Imp_equipment_saved);
                            if (Imp_equipment_saved.EquipmentUnits != null)
                            {
                                foreach (EquipUnit eqUnit in Imp_equipment_saved.EquipmentUnits)
                                {
                                    eqUnit.SpirEquipID = Imp_equipment_saved.SpirEquipID;
                                    eqUnit.IsNew = true;
                                }

                                // SaveEquipmentUnits returns the saved list, which replaces the
                                // one in memory.
                                Imp_equipment_saved.EquipmentUnits = equipUnitBus.SaveEquipmentUnits(Imp_equipment_saved.EquipmentUnits);
                            }
                        }
                    }
                    else
                    {
                        if (Imp_equipment_saved.EquipmentUnits.Count == 0)
                        {
                            ActiveLog.LogMessage("In SPIR: '" + AdvSpir.SpirDescrip +
                                "', equipment: '" + Imp_equipment_saved.EquipModel + " - " + Imp_equipment_saved.EquipType +
                                "' contains no number of units. Therefore this equipment will not be imported.");
                            objectprocessed += Imp_equipment_saved.Spareparts.Count;
                            Imp_equipment_saved = null;
                        }
                        else
                        {
                            Espir_Properties.Equipment Imp_parent_eqpt = Imp_object_Parent as Espir_Properties.Equipment;
                            // Sub-equipment takes its SPIR ID from its parent and gets a new ID of
                            // its own.
                            Imp_equipment_saved.SpirID = Imp_parent_eqpt.SpirID;
                            Imp_equipment_saved.ParentEquip = Imp_parent_eqpt.SpirEquipID;
                            Imp_equipment_saved.SpirEquipID = equipmentBus.GetUniqueEquipmentID();
                            Imp_equipment_saved = equipmentBus.SaveEquipmentOnly(Imp_equipment_saved);
                            if (Imp_equipment_saved.EquipmentUnits != null)
                            {
                                // If the parent's units already carry parent tags, each new unit
                                // is linked to its parent unit through GetParentEquipUnit and
                                // OldEquipUnits. Otherwise CreateParentTags builds the unit list
                                // from the parent and this equipment before the IDs are set.
                                if (BOFunctions.CheckParentTags(Imp_parent_eqpt.EquipmentUnits))
                                {
                                    foreach (EquipUnit eqUnit in Imp_equipment_saved.EquipmentUnits)
                                    {
                                        eqUnit.SpirEquipID = Imp_equipment_saved.SpirEquipID;
                                        eqUnit.IsNew = true;
                                        eqUnit.ParentID = BOFunctions.GetParentEquipUnit(Imp_parent_eqpt, eqUnit, OldEquipUnits);
                                    }
                                }
                                else
                                {
                                    Imp_equipment_saved.EquipmentUnits = BOFunctions.CreateParentTags(Imp_parent_eqpt, Imp_equipment_saved);
                                    foreach (EquipUnit eqUnit in Imp_equipment_saved.EquipmentUnits)
                                    {
                                        eqUnit.SpirEquipID = Imp_equipment_saved.SpirEquipID;
                                        eqUnit.IsNew = true;
                                    }
                                }

                                Imp_equipment_saved.EquipmentUnits = equipUnitBus.SaveEquipmentUnits(Imp_equipment_saved.EquipmentUnits);
                            }
                        }
                    }
                    // Spare parts are saved before sub-equipment. Both are skipped when the
                    // equipment was left out.
                    if (Imp_equipment_saved != null && Imp_equipment_saved.Spareparts != null)
                    {
                        foreach (Espir_Properties.SP mySparepart in Imp_equipment_saved.Spareparts)
                        {
                            ProcessBusinessObjectsAdvisor(mySparepart, Imp_equipment_saved, skipSPIRWithDuplicatePoNr);
                        }
                    }
                    if (Imp_equipment_saved != null && Imp_equipment_saved.SubEquipment != null)
                    {
                        foreach (Espir_Properties.Equipment Imp_sub_equipment in Imp_equipment_saved.SubEquipment)
                        {
                            ProcessBusinessObjectsAdvisor(Imp_sub_equipment, Imp_equipment_saved, skipSPIRWithDuplicatePoNr);
                        }
                    }
                }
                if (type_object.Name == "SP")
                {
                    Espir_Properties.SP Imp_sparepart;

                    Imp_sparepart = Imp_object as Espir_Properties.SP;

                    // The role is looked up for the SPIR's UserCode, which is AdvisorUserCode for
                    // a coordinator import. It only decides whether the duplicate check runs.
                    roleCode = baseTables.GetRoleCode(AdvSpir.UserCode);
                    // Within this recursion the parent of an SP node is always an Equipment, and
                    // its SpirEquipID links the part to that equipment.
                    Imp_sparepart = SaveImportedAdvisorSparePart(Imp_sparepart, AdvSpir.SpirID, roleCode, (Imp_object_Parent as Espir_Properties.Equipment).SpirEquipID);
                }
            }
            catch (Exception)
            {
                AddToActiveLog("ERROR: there was a problem importing SPIR");
            }
        }

        /// <summary>
        /// Decides how a SPIR header is written when its purchase order may already exist, and
        /// returns the saved SPIR or null. For a new SPIR the branches run in this order. A
        /// duplicate with skipping on gives null. A unique order is inserted. A duplicate in a
        /// multi-SPIR file whose existing order has equipment is renamed and inserted. An existing
        /// order without equipment is overwritten. Otherwise the user is asked for another number.
        /// A SPIR with IsNew false is returned without saving.
        /// </summary>
        protected internal Espir_Properties.Spir
            Save_impsupplSPir(Espir_Properties.Spir SupplSpir, bool skipSPIRWithDuplicatePoNr)
        {
            // EquipmentCount counts equipment already stored under this purchase order in the
            // project. A result of 0 means the existing SPIR can be overwritten.
            bool spirunique = spirBus.PurchaseOrderUnique(SupplSpir);
            int equipcount = equipmentBus.EquipmentCount(SupplSpir.PurchaseOrder, SupplSpir.ProjectCode);
            // Once more than one SPIR is counted, multipleImport stays true for the rest of the
            // instance's life.
            if (nrofSpirs > 1)
            {
                multipleImport = true;
            }
            if (SupplSpir.IsNew)
            {
                // With skipping on, an existing purchase order drops the SPIR and counts it for
                // the closing message.
                if (!spirunique && skipSPIRWithDuplicatePoNr)
                {
                    numberOfSkippedSpirs++;
                    ActiveLog.LogMessage("Purchase order '" + SupplSpir.PurchaseOrder.ToString() + 
                        "' is already present in the database, therefore SPIR '" + SupplSpir.SpirDescrip.ToString() + "' is not imported.");
                    return null;
                }
                else if (spirunique)
                {
                    // nRowsInserted counts new SPIR headers. SaveSpirProgress then stores the
                    // SPIR's progress rows under its new ID.
                    SupplSpir = spirBus.SaveSpir(SupplSpir);
                    SaveSpirProgress(SupplSpir);
                    nRowsInserted++;
                }
                else if (multipleImport && equipcount > 0)
                {
                    // In a file with several SPIRs the user is not asked; RenameSpirPO makes the
                    // order number unique instead.
                    SupplSpir = this.RenameSpirPO(SupplSpir);
                    numberOfRenamedSpirPO++;
                    SupplSpir= spirBus.SaveSpir(SupplSpir);
                    SaveSpirProgress(SupplSpir);
                }
                else if (equipcount == 0)
                {
                    // The stored SPIR is reused: IsNew is cleared and its ID is looked up by
                    // purchase order within the project. SaveSpir therefore updates it instead of
                    // inserting, and nRowsUpdated counts it.
                    ActiveLog.LogMessage("Purchase order without equipment found, overwriting SPIR.");
                    SupplSpir.IsNew = false;
                    SupplSpir.SpirID = spirBus.GetSpirIdByPurchaseOrderNumber(SupplSpir.PurchaseOrder, SupplSpir.ProjectCode);
                    SupplSpir = spirBus.SaveSpir(SupplSpir);
                    SaveSpirProgress(SupplSpir);
                    nRowsUpdated++;
                }
                else if (equipcount != 0)
                {
                    ActiveLog.LogMessage("Purchase order with equipment found, cannot overwrite SPIR.");
                    // Asks until the number is unique. Ok with more than 30 characters after
                    // trimming shows an error and asks again. Ok otherwise takes the text and
                    // re-checks. Cancel asks whether to abort: Yes sets Cancel and returns null,
                    // No asks again. Any other answer re-checks the unchanged number and loops.
                    while (!spirunique)
                    {
                        DecisionEventArgs decision = new DecisionEventArgs("Import Advisor SPIR",
                            "Purchase Order number already exists." + Environment.NewLine + "Please fill in another purchase order number",
                            true, SupplSpir.PurchaseOrder);
                        RaiseDecisionEvent(decision);
                        switch ((string)decision.Answer)
                        {
                            case "Ok":
                                if (decision.TextBoxText.Trim().Length > 30)
                                {
                                    DecisionEventArgs d = new DecisionEventArgs(Application.ProductName,
                                        "Purchase order cannot be longer than 30 characters.", DecisionEventArgs.CYButtons.OK);
                                    RaiseDecisionEvent(d);
                                    continue;
                                }
                                SupplSpir.PurchaseOrder = decision.TextBoxText;
                                break;
                            case "Cancel":
                                decision = new DecisionEventArgs("Import SPIR list",
                                    "Do you want to abort the import?", DecisionEventArgs.CYButtons.YesNo);
                                RaiseDecisionEvent(decision);
                                switch ((string)decision.Answer)
                                {
                                    case "Yes":
                                        Cancel = true;
                                        ActiveLog.LogMessage("Import SPIR List aborted by user.");
                                        return null;
                                    case "No":
                                        continue;
                                }
                                break;
                        }
                        spirunique = spirBus.PurchaseOrderUnique(SupplSpir);
                    }
                    // After the loop the number is unique, so the SPIR is inserted as new.
                    SupplSpir = spirBus.SaveSpir(SupplSpir);
                    SaveSpirProgress(SupplSpir);
                    nRowsInserted++;
                }
            }
            
            return SupplSpir;
        }
        
 		/// <summary>
 		/// Copies the SPIR's progress rows into a table with the same schema, sets spirID to the
 		/// saved SPIR's ID and saves them. Nothing happens when the SPIR or its progress table is
 		/// null.
 		/// </summary>
 		private void SaveSpirProgress(Espir_Properties.Spir spir)
        {
			if (spir == null || spir.SpirProgress == null)
				return;

			// Clone copies only the columns, so each row is rebuilt with the new SPIR ID.
			DataTable dtprogr = spir.SpirProgress.Clone ();
			foreach (DataRow dr in spir.SpirProgress.Rows)
			{
				DataRow drprogr = dtprogr.NewRow ();
				drprogr ["spirID"] = spir.SpirID;
				drprogr ["LineNumber"] = dr ["LineNumber"];
				drprogr ["Progress"] = dr ["Progress"];
				drprogr ["Usergroup"] = dr ["Usergroup"];
				drprogr ["Checkdate"] = dr ["Checkdate"];
				drprogr ["ReadOnlyLine"] = dr ["ReadOnlyLine"];
				dtprogr.Rows.Add (drprogr);
			}
			DataSet ds = new DataSet("Progress");
			ds.Reset ();
			ds.Tables.Add (dtprogr);
			baseTables.SaveProgress (ds);
		}
        /// <summary>
        /// Appends letters until the purchase order is unique. Each pass extends the value already
        /// changed, so if "PO-100" and "PO-100a" both exist, the tries are "PO-100a" and then
        /// "PO-100ab". The appending branch runs while the number is shorter than 27 characters.
        /// </summary>
        private Espir_Properties.Spir RenameSpirPO(Espir_Properties.Spir mySPIR)
        {
            int i = 0;
            bool unique = false;
            while (!unique)
            {
                if (mySPIR.PurchaseOrder.Length < 27)
                {
                    mySPIR.PurchaseOrder += "abcdefghijklmnopqrstuvwxyz"[i];
                }
                else
                {
                    mySPIR.PurchaseOrder.Insert(28, "abcdefghijklmnopqrstuvwxyz"[i].ToString());
                }
                unique = spirBus.PurchaseOrderUnique(mySPIR);
                i++;
            }

            return mySPIR;
        }

        
        /// <summary>
        /// Saves one spare part with its supplier, advice and equipment link. An existing spare
        /// part is reused when exactly one supplier record matches on cleaned supplier order
        /// number, company, SPIR and SPIR item number; zero or several matches create a new part.
        /// It then flags possible duplicates, writes the advice and the equipment link (each
        /// inserted or updated depending on whether a row exists), and appends the result to the
        /// Imported lists.
        /// </summary>
        protected internal SP SaveImportedAdvisorSparePart(SP advisorSparePart, int spirId, int roleCode, double equipmentId)
        {
            // Article numbers are recorded before any save, so they appear in the list even if the
            // save later fails.
            if (advisorSparePart != null && advisorSparePart.SpareParts != null && !string.IsNullOrEmpty(advisorSparePart.SpareParts.AdvArtNo))
            {
                ImportedSparePartAdvArtNos.Add(advisorSparePart.SpareParts.AdvArtNo);
            }
        	// SPIRItemNo goes through Convert.ToInt32, so a non-numeric item number throws. The
        	// exception reaches the caller's catch, which logs a generic error, and the part is
        	// not saved.
        	DataTable dtSupplierChecker = spBus.SparePartSupplierCheck(advisorSparePart.SpareSupplier.SupplOrderNumbClean, advisorSparePart.SpareSupplier.CompanyID, spirId, Convert.ToInt32(advisorSparePart.SpareAdvices.SPIRItemNo));
			int SAPMMArtNo;
			bool duplicated = false;
            // Exactly one matching supplier row reuses that spare part; none or more than one is
            // treated as a new part.
            if (dtSupplierChecker.Rows.Count == 0 || dtSupplierChecker.Rows.Count > 1)
            {
                advisorSparePart.SpareParts.IsNew = true;
                // IsNew makes SaveSparePart insert, and the new SparepartID links the supplier row
                // to the part.
                advisorSparePart.SpareParts = spBus.SaveSparePart(advisorSparePart.SpareParts);
                advisorSparePart.SpareSupplier.SparePartID = advisorSparePart.SpareParts.SparepartID;
                advisorSparePart.SpareSupplier.IsNew = true;
                advisorSparePart.SpareSupplier.SupplSPIRID = 0;
                // The supplier is saved twice: first with SupplSPIRID 0, then with the SPIR's ID,
                // reusing the object returned by the first save.
                advisorSparePart.SpareSupplier = spareSupplierData.SaveSpareSupplier(advisorSparePart.SpareSupplier, false);
                advisorSparePart.SpareSupplier.SupplSPIRID = spirId;
                advisorSparePart.SpareSupplier = spareSupplierData.SaveSpareSupplier(advisorSparePart.SpareSupplier, false);
				
                // GetSAPItem returns a count that is stored as SAPItems. Above 1, the part is
                // logged as a possible duplicate SAP item and the other duplicate check is
                // skipped.
                SAPMMArtNo = baseTableBus.GetSAPItem(advisorSparePart);
                if (SAPMMArtNo > 1)
                {
                    // This is only logged; the part is still saved and flagged through SAPItems
                    // and Dubbele.
                    LogPossibleDuplicateSAPItem(advisorSparePart.SpareParts);
                }
                else if (roleCode != DuplicateCheckExemptRoleCode)
                {
                    // For a new part, any row returned by CheckDuplicateSparePartsImport marks it
                    // as duplicated.
                    DataTable dtDuplicates = spBus.CheckDuplicateSparePartsImport(advisorSparePart);
                    if (dtDuplicates.Rows.Count > 0)
                    {
                        duplicated = true;
                        LogDuplicates(dtDuplicates); 
                    }
                }
            }
            else
            {
                // The matched part's ID is reused, so SaveSparePart writes over that part.
                advisorSparePart.SpareParts.SparepartID = Convert.ToInt32(dtSupplierChecker.Rows[0]["SparePartID"].ToString());
                advisorSparePart.SpareParts = spBus.SaveSparePart(advisorSparePart.SpareParts);
                // The stored supplier record is loaded by the matched SpareSupplID, and it
                // replaces the imported supplier data instead of being saved from it.
                advisorSparePart.SpareSupplier = spareSupplierBus.GetFullSpareSuppl(Convert.ToDouble(dtSupplierChecker.Rows[0]["SpareSupplID"].ToString()));

                SAPMMArtNo = baseTableBus.GetSAPItem(advisorSparePart);
                if (SAPMMArtNo > 1)
                {
                    LogPossibleDuplicateSAPItem(advisorSparePart.SpareParts);
                }
                else if (roleCode != DuplicateCheckExemptRoleCode)
                {
                    DataTable dtDuplicates = spBus.CheckDuplicateSparePartsImport(advisorSparePart);
                    // In this branch the duplicate check needs more than one row, while the
                    // new-part branch flags on any row.
                    if (dtDuplicates.Rows.Count > 1)
                    {
                        duplicated = true;
                        LogDuplicates(dtDuplicates);
                    }
                }
            }

            // The advice is inserted when none exists yet for this part and SPIR; otherwise it is
            // updated.
            Espir_Properties.SpareAdvice spareAdvice = spareAdviceData.GetFullSpareAdvice(advisorSparePart.SpareParts.SparepartID, spirId);
            // SparePartID, SupplierID and SpirID tie the advice to the saved part, supplier and
            // SPIR.
            advisorSparePart.SpareAdvices.IsNew = spareAdvice == null;
            advisorSparePart.SpareAdvices.SparePartID = advisorSparePart.SpareParts.SparepartID;
            advisorSparePart.SpareAdvices.SupplierID = advisorSparePart.SpareSupplier.SpareSupplID;
            advisorSparePart.SpareAdvices.SpirID = spirId;
            advisorSparePart.SpareAdvices.SAPItems = SAPMMArtNo;
            // Dubbele is set when a duplicate was found or GetSAPItem returned anything above 0. A
            // count of exactly 1 therefore sets Dubbele without writing the possible duplicate SAP
            // item log entry.
            advisorSparePart.SpareAdvices.Dubbele = duplicated || SAPMMArtNo > 0;
            advisorSparePart.SpareAdvices = spareAdviceData.SaveSpareAdvice(advisorSparePart.SpareAdvices);

            Espir_Properties.SpareSpirEquip spareSpirEquip = spareSpirEquipBus.GetFullSpareSpirEquip(equipmentId, advisorSparePart.SpareParts.SparepartID);
			// The long drawing and position numbers replace the short ones once they exceed 29 and
			// 6 characters. For example, a 35-character drawing number ends up in DrawNo as well.
			if (advisorSparePart.SpareSpirEquips.DrawNoLong.Length > 29)
			{
                advisorSparePart.SpareSpirEquips.DrawNo = advisorSparePart.SpareSpirEquips.DrawNoLong;
			}
			if (advisorSparePart.SpareSpirEquips.PosNoLong.Length > 6)
			{
                advisorSparePart.SpareSpirEquips.PosNo = advisorSparePart.SpareSpirEquips.PosNoLong;
			}
            // Inserted or updated depending on whether this part is already linked to the
            // equipment.
            advisorSparePart.SpareSpirEquips.IsNew = spareSpirEquip == null;
            advisorSparePart.SpareSpirEquips.SparePartID = advisorSparePart.SpareParts.SparepartID;
            advisorSparePart.SpareSpirEquips.SpirEquipID = equipmentId;
            advisorSparePart.SpareSpirEquips = spareSpirEquipBus.SaveSpareSpirEquip(advisorSparePart.SpareSpirEquips);

            // Only the lookup table is disposed; the saved objects go into the public lists for
            // callers.
            dtSupplierChecker.Dispose();
            // Both lists receive every part that got this far, whether new or reused.
            ImportedSpareParts.Add(advisorSparePart.SpareParts);
            ImportedSpObjects.Add(advisorSparePart);

            return advisorSparePart;
        }

        /// <summary>
        /// Checks the 0001 row against known versions. The variable named error is true for the
        /// accepted versions v702, v802, v803 and v902, and callers treat that true value as "go
        /// on". Every other listed version sets a message, which is shown and logged, and the
        /// method returns false.
        /// </summary>
        protected internal bool ProcessFileVersionInfo(DataRow importFileInfo)
        {
            string strApplicationName = importFileInfo[0].ToString().Trim();
            string strApplicationSpecification = importFileInfo[1].ToString().Trim();
            string strVersion = importFileInfo[2].ToString().Trim();
            string strBuild = importFileInfo[3].ToString().Trim();

            bool error = false;

            // Columns 0 to 3 hold the application name, specification, version and build;
            // ImportSupplier.GetVersion turns them into a BO_Version value.
            int tijdelijkversion = ImportSupplier.GetVersion(strApplicationName, strApplicationSpecification, strVersion, strBuild);
            switch (tijdelijkversion)
            {
                case (int)ESPIR_Environment.BO_Version.invalid:
                    message = "The selected import file is not valid E-SPIR file.";
                    break;
                case (int)ESPIR_Environment.BO_Version.v301:
                    message = "The selected import file is not an exported E-SPIR Advisor SPIR.";
                    break;
                case (int)ESPIR_Environment.BO_Version.v302:
                    message = "The selected import file is version 3 or older E-SPIR Advisor SPIR." +
                        " You will not be able to import this file." + Environment.NewLine + "Please advice the supplier concerned to upgrade" +
                        " to the newer version of the E-SPIR Supplier program.";
                    break;
                case (int)ESPIR_Environment.BO_Version.v401:
                    message = "The selected import file is not an exported E-SPIR Advisor SPIR.";
                    break;
                case (int)ESPIR_Environment.BO_Version.v402:
                    message = "The selected import file is version 4 or older E-SPIR Advisor SPIR." +
                        " You will not be able to import this file." + Environment.NewLine + "Please advice the supplier concerned to upgrade" +
                        " to the newer version of the E-SPIR Supplier program.";
                    break;
                case (int)ESPIR_Environment.BO_Version.v501:
                    message = "The selected import file is not an exported E-SPIR Advisor SPIR.";
                    break;
                case (int)ESPIR_Environment.BO_Version.v502:
                    message = "The selected import file is version 5 or older E-SPIR Advisor SPIR." +
                        " You will not be able to import this file." + Environment.NewLine + "Please advice the supplier concerned to upgrade" +
                        " to the newer version of the E-SPIR Supplier program.";
                    break;
                case (int)ESPIR_Environment.BO_Version.v601:
                    message = "The selected import file is not an exported E-SPIR Advisor SPIR.";
                    break;
                case (int)ESPIR_Environment.BO_Version.v602:
                    message = "The selected import file is version 6 or older E-SPIR Advisor SPIR." +
                        " You will not be able to import this file." + Environment.NewLine + "Please advice the supplier concerned to upgrade" +
                        " to the newer version of the E-SPIR Supplier program.";
                    break;
                case (int)ESPIR_Environment.BO_Version.v701:
                    message = "The selected import file is not an exported E-SPIR Advisor SPIR.";
                    break;
                case (int)ESPIR_Environment.BO_Version.v702:
                    // Accepted; no message is shown.
                    error = true;
                    break;
                case (int)ESPIR_Environment.BO_Version.v801:
                    message = "The selected import file is not an exported E-SPIR Advisor SPIR.";
                    break;
                case (int)ESPIR_Environment.BO_Version.v802:
                    error = true;
                    break;
                case (int)ESPIR_Environment.BO_Version.v803:
                    error = true;
                    break;
                case (int)ESPIR_Environment.BO_Version.v901:
                    message = "The selected import file is not an exported E-SPIR Advisor SPIR.";
                    break;
                case (int)ESPIR_Environment.BO_Version.v902:
                    error = true;
                    break;
                case (int)ESPIR_Environment.BO_Version.v1001:
                    message = "The selected import file is not an exported E-SPIR Advisor SPIR.";
                    break;
                // Rejected with a message asking the user to upgrade first.
                case (int)ESPIR_Environment.BO_Version.v1002:
                    message = "The selected import file is of a higher version then your application is. " + Environment.NewLine + 
                    "You will have to upgrade to a new version before being able to import this file.";
                    break;
            }
			
            // Only rejected files reach the dialog and the log.
            if ( ! error)
            {
                DecisionEventArgs decision = new DecisionEventArgs("Import Advisor SPIR", message, DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(decision);
                AddToActiveLog(message);
            }

            return error;
        }
        
        /// <summary>
        /// Reads a 0010 row into the header fields used later for the history record. It starts a
        /// new Spir with an empty spare-part list, the purchase order from column 8 and the
        /// currency from column 6.
        /// </summary>
        public Espir_Properties.Spir ProcessProjectInfo(DataRow dr)
        {
            string strPlantID = dr[0].ToString().Trim();
            strPlantNumber = dr[1].ToString().Trim();
            strPlant = dr[2].ToString().Trim();
            strProjectName = dr[3].ToString().Trim();
            strOperating = dr[4].ToString().Trim();
            // The exchange rate is parsed with the current culture; TryParse sets the field to 0
            // when column 5 does not parse.
            double.TryParse(dr[5].ToString().Trim(), out dblExchangeRate);
            strIsocode = dr[6].ToString().Trim();
            strRemarks = dr[7].ToString().Trim();

            // Purchase orders longer than 30 characters are refused and logged, and null is
            // returned instead of a Spir.
            string purchaseOrder = dr[8].ToString().Trim();
            if (purchaseOrder.Length > 30)
            {
                AddToActiveLog("Error: PurchaseOrder is too long");
                return null;
            }

            // The new Spir keeps the purchase order and currency; the other header values stay in
            // fields for the history record.
            return new Espir_Properties.Spir
                       {
                           SpareParts = new Espir_Properties.SPList(),
                           PurchaseOrder = purchaseOrder,
                           OrgCurrency = strIsocode
                       };
        }

        /// <summary>
        /// Fills the SPIR header from a 0020 row, creating a Spir if none was passed. The supplier
        /// company is matched or created through ProcessCompanyBuffered, and the returned company
        /// ID is what remains in EquipmSuppl. The submit date in column 7 is converted with the
        /// invariant culture; a value that does not convert throws out of this method.
        /// </summary>
        public Espir_Properties.Spir ProcessSpirInfo(DataRow dr, Espir_Properties.Spir AdvSpir)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            string strType = dr[0].ToString().Trim();
            int intSupplierCode = 0; int.TryParse(dr[1].ToString().Trim(), out intSupplierCode);
            string strSupplierFPoint = dr[2].ToString().Trim();
            string strSupplierSPIRReference = dr[3].ToString().Trim();
            string strSPIRDescription = dr[4].ToString().Trim();
            string strSupplierComments = dr[5].ToString().Trim();
            string strSpareSheetOwner = dr[6].ToString().Trim();
            DateTime dtSupplierDate = Convert.ToDateTime(dr[7].ToString().Trim(), ci);
            int nSupplierSpirID = 0; int.TryParse(dr[8].ToString().Trim(), out nSupplierSpirID);
            string strAdvSpirNo = dr[9].ToString().Trim();
            // LastRevision is normalised: an empty value becomes "0.00" and a comma becomes a dot,
            // so "1,25" is stored as "1.25".
            strLastRevision = dr[10].ToString().Trim();
            if (strLastRevision == string.Empty)
            {
                strLastRevision = "0.00";
            }
            if (strLastRevision.Contains(","))
            {
                strLastRevision = strLastRevision.Replace(',', '.');
            }
            int nSpareParts = 0; int.TryParse(dr[11].ToString().Trim(), out nSpareParts);
            string strName = dr[12].ToString().Trim();
            string strAddress1 = dr[13].ToString().Trim();
            string strAddress2 = dr[14].ToString().Trim();
            string strAddress3 = dr[15].ToString().Trim();
            string strFax = dr[16].ToString().Trim();
            string strFocalPt = dr[17].ToString().Trim();
            string strCountry = dr[18].ToString().Trim();
            string strPhoneNumber = dr[19].ToString().Trim();
            string strEmail = dr[20].ToString().Trim();
            string strSupplierCode = dr[21].ToString().Trim();
            // The supplier abbreviation and full name are read from columns 27 and 28.
            string strAbbrevSupplName = dr[27].ToString().Trim();
            string strFullName = dr[28].ToString().Trim();

            if (AdvSpir == null)
                AdvSpir = new Espir_Properties.Spir();

            AdvSpir.EquipmSuppl = intSupplierCode;
            AdvSpir.FocalPointSuppl = strSupplierFPoint.Trim();
            AdvSpir.SupplRef = strSupplierSPIRReference.Trim();
            AdvSpir.SpirDescrip = strSPIRDescription.Trim();
            AdvSpir.Remarks = strSupplierComments.Trim();
            AdvSpir.SparePartAdvisor = strSpareSheetOwner.Trim();
            AdvSpir.SubmitDateSuppl = dtSupplierDate;
            AdvSpir.SpirIDSuppl = nSupplierSpirID;
            AdvSpir.AdvSpirNo = strAdvSpirNo.Trim();
            AdvSpir.LastRevision = strLastRevision.Trim();
            AdvSpir.SpareItems = nSpareParts;
            AdvSpir.EquipmSuppl = ProcessCompanyBuffered(strName
                                                        , strAddress1
                                                        , strAddress2
                                                        , strAddress3
                                                        , strFax
                                                        , strFocalPt
                                                        , strCountry
                                                        , strPhoneNumber
                                                        , strEmail
                                                        , strSupplierCode                                         
                                                        );
            AdvSpir.ProjectCode = ProjectCode;

            // Marks the header for insertion, so Save_impsupplSPir takes its new-SPIR branches.
            AdvSpir.IsNew = true;            
            // A supplier abbreviation is registered only when both the abbreviation and the
            // supplier code are present.
            if (strAbbrevSupplName != string.Empty && strSupplierCode != string.Empty)
            {
                ProcessAbbrevSupplBuffered(strSupplierCode, strFullName, strAbbrevSupplName, strName, true);
            }

            // Every header is logged with its description and purchase order.
            ActiveLog.LogMessage("SPIR Description: " + AdvSpir.SpirDescrip + " Eqpt.Purch.Order: " + AdvSpir.PurchaseOrder);
            return AdvSpir;
        }

        /// <summary>
        /// Turns one 0030 row into an Equipment with one EquipUnit and, when column 28 holds a
        /// description, one spare part. BOFunctions.CreateTreeStructure merges these into the
        /// Spir's tree and reports how many objects were added, which feeds objectcount. Integer
        /// columns read with TryParse fall back to 0 or null. A flag column counts as true only
        /// when it holds "-1".
        /// </summary>
        public Espir_Properties.Spir ProcessSparePartInfo(DataRow dr, Espir_Properties.Spir AdvSpir)
        {
            string strOperatorEquipNumber = dr[1].ToString().Trim();
            string strEquipOrderRef = dr[2].ToString().Trim();
            string strNumberUnits = dr[3].ToString().Trim();
            string strEquipType = dr[4].ToString().Trim();
            string strEquipModel = dr[5].ToString().Trim();
            string strUnitNo = dr[6].ToString().Trim();
            string strPenCost = dr[7].ToString().Trim();
            string strPath = dr[8].ToString().Trim();
            long laSpirEquipID = -1;
            // Empty ID columns become -1; a non-empty value that is not a number makes
            // Convert.ToInt64 throw.
            if (dr[9].ToString().Trim().Length > 0)
            {
                laSpirEquipID = Convert.ToInt64(dr[9].ToString().Trim());
            }
            long laParentEquip = -1;
            if (dr[10].ToString().Trim().Length > 0)
            {
                laParentEquip = Convert.ToInt64(dr[10].ToString().Trim());
            }
            bool bCheckField = false;
            if (dr[11].ToString().Trim() == "-1")
            {
                bCheckField = true;
            }
            string strClassifCode = dr[12].ToString().Trim();
            // The classification description is read from column 84, far from its code in column
            // 12.
            string strClassifDescr = dr[84].ToString().Trim();
            string strSerialNo = dr[13].ToString().Trim();
            string strTagNo = dr[14].ToString().Trim();
            string strEquipManuf = dr[15].ToString().Trim();
            string strEquipManufAddress1 = dr[16].ToString().Trim();
            string strEquipManufAddress2 = dr[17].ToString().Trim();
            string strEquipManufAddress3 = dr[18].ToString().Trim();
            string strEquipManufFax = dr[19].ToString().Trim();
            string strEquipManufFocalPt = dr[20].ToString().Trim();
            string strEquipManufCountry = dr[21].ToString().Trim();
            string strEquipManufPhone = dr[22].ToString().Trim();
            string strEquipManufEmail = dr[23].ToString().Trim();
            int noPartsInEquipment;
            int.TryParse(dr[24].ToString().Trim(), out noPartsInEquipment);
            string strDrawNo = dr[25].ToString().Trim();
            string strPosNo = dr[26].ToString().Trim();
            bool bCheckFieldEquip = false;
            if (dr[27].ToString().Trim() == "-1")
            {
                bCheckFieldEquip = true;
            }
            string strSpareDescr = dr[28].ToString().Trim();
            string strManufact = dr[29].ToString().Trim();
            string strManuFactOrderNo = dr[30].ToString().Trim();
            // Nullable, so an empty or non-numeric minimum stock stays unset instead of becoming
            // 0. Actual stock falls back to 0.
            int? nMinStock = null;
            int minStock;
            if (dr[31].ToString().Trim() != string.Empty && int.TryParse(dr[31].ToString().Trim(), out minStock))
            {
                nMinStock = minStock;
            }
            int nStock;
            int nActualStock = 0;
            if (dr[32].ToString().Trim() != string.Empty && int.TryParse(dr[32].ToString().Trim(), out nStock))
            {
                nActualStock = nStock;
            }
            string strAdvArtNo = dr[33].ToString().Trim();
            string strDimension = dr[34].ToString().Trim();
            string strHazardous = dr[35].ToString().Trim();
            string strShelfLife = dr[36].ToString().Trim();
            string strUserDef1 = dr[37].ToString().Trim();
            string strUserDef2 = dr[38].ToString().Trim();
            string strTypeInd = dr[39].ToString().Trim();
            string strMaterialCode = dr[40].ToString().Trim();
            string strMeasCode = dr[41].ToString().Trim();
            double dblSupplPrice;
            double.TryParse(dr[42].ToString().Trim(), out dblSupplPrice);
            string strOrderNumb = dr[43].ToString().Trim();
            string strSupplSpareID = dr[44].ToString().Trim();
            string strDeliveryTime = dr[45].ToString().Trim();
            string strLeadTimeType = dr[47].ToString().Trim();
            string strCurrency = dr[48].ToString().Trim();
            DateTime? dtSupplDate = null;
            DateTime supplierDate;
            if (dr[49].ToString().Trim() != string.Empty && DateTime.TryParse(dr[49].ToString().Trim(), out supplierDate))
            {
                dtSupplDate = supplierDate;
            }
            string strName = dr[50].ToString().Trim();
            string strAddress1 = dr[51].ToString().Trim();
            string strAddress2 = dr[52].ToString().Trim();
            string strAddress3 = dr[53].ToString().Trim();
            string strFax = dr[54].ToString().Trim();
            string strFocalPt = dr[55].ToString().Trim();
            string strCountry = dr[56].ToString().Trim();
            string strPhone = dr[57].ToString().Trim();
            string strEmail = dr[58].ToString().Trim();
            string strSupplCom = dr[59].ToString().Trim();
            string strSupplInit = dr[60].ToString().Trim();
            string strSupplNorm = dr[61].ToString().Trim();
            string strAdvCom = dr[62].ToString().Trim();
            string strAdvInit = dr[63].ToString().Trim();
            string strAdvNorm = dr[64].ToString().Trim();
            int? nOrderQnty = null;
            int OrderQnty;
            if (dr[65].ToString().Trim() != string.Empty && int.TryParse(dr[65].ToString().Trim(), out OrderQnty))
            {
                nOrderQnty = OrderQnty;
            }
            bool bStock = false;
            if (dr[66].ToString().Trim() == "-1")
            {
                bStock = true;
            }
            int dwStock;
            int.TryParse(dr[67].ToString().Trim(), out dwStock);
            string strItemNo = dr[68].ToString().Trim();
            DateTime? dtOrdered = null;
            DateTime ordered;
            if (dr[69].ToString().Trim() != string.Empty && DateTime.TryParse(dr[69].ToString().Trim(), out ordered))
            {
                dtOrdered = ordered;
            }
            dr[70].ToString().Trim();
            string strMaterialRemarks = dr[71].ToString().Trim();
            string strTypeIndDescr = dr[72].ToString().Trim();
            string strSparepartMaterial = dr[73].ToString().Trim();
            string strURLTechSpec = dr[74].ToString().Trim();
            string strURLManufDraw = dr[75].ToString().Trim();
            string strURLTechManual = dr[76].ToString().Trim();
            string strSupplierCode = dr[77].ToString().Trim();
            string strSupplierCodeOrigEqptMfr = dr[78].ToString().Trim();
            int? SparePartsToBeShelved = null;
            int _SparePartsToBeShelved;
            if (dr[79].ToString().Trim() != string.Empty && int.TryParse(dr[79].ToString().Trim(), out _SparePartsToBeShelved))
            {
                SparePartsToBeShelved = _SparePartsToBeShelved;
            }
            bool bulk = false;
            if (dr[80].ToString().Trim() == "-1")
            {
                bulk = true;
            }
            string strEquipManufSupplierCode = dr[81].ToString().Trim();
            string strSerialID = dr[82].ToString().Trim();
            string strParentUnitID = dr[83].ToString().Trim();
            string strAbbrevSupplName = dr[85].ToString().Trim();
            string strFullSupplName = dr[86].ToString().Trim();
            string strAbbrevOrigManufName = dr[87].ToString().Trim();
            string strFullOrigManufName = dr[88].ToString().Trim();
            string strAbbrevEquipManufName = dr[89].ToString().Trim();
            string strFullEquipManufName = dr[90].ToString().Trim();
            string strSAPMMDescription = dr[91].ToString().Trim();
            string strSAPSpareCode = dr[92].ToString().Trim();
            string strObjectType = dr[93].ToString().Trim();
            string strObjectTypeDescr = dr[94].ToString().Trim();

            string strSAPMMArtNo = string.Empty;
            string strEPCArtNo = string.Empty;
            string strEPCCom = string.Empty;
            string strEPCInit = string.Empty;
            string strEPCNorm = string.Empty;
            bool isMainBulkDescription = false;
            // Columns 96 onward are read only when the table has more than 99 columns.
            if (dtImported.Columns.Count > 99)
            {
                strSAPMMArtNo = dr[96].ToString().Trim();
                strEPCArtNo = dr[97].ToString().Trim();
                strEPCCom = dr[98].ToString().Trim();
                strEPCInit = dr[99].ToString().Trim();
                strEPCNorm = dr[100].ToString().Trim();
                bool.TryParse(dr[101].ToString().Trim(), out isMainBulkDescription);
            }

            // A new equipment and unit are built for every row and handed to CreateTreeStructure.
            Espir_Properties.Equipment MyEquipment = new Espir_Properties.Equipment();
            MyEquipment.EquipOrderRef = strEquipOrderRef;
            MyEquipment.NumberUnits = strNumberUnits;
            MyEquipment.EquipType = strEquipType;
            MyEquipment.EquipModel = strEquipModel;
            MyEquipment.UnitNo = strUnitNo;
            MyEquipment.PenaltyCost = strPenCost;
            MyEquipment.PathToDoc = strPath;
            MyEquipment.SpirEquipID = laSpirEquipID;
            MyEquipment.ParentEquip = laParentEquip;
            MyEquipment.CheckField = bCheckField;
            // Lookup codes are registered in their buffered tables before they are set on the
            // object.
            if (strClassifCode != string.Empty)
            {
                ProcessClassifCodeBuffered(strClassifCode, strClassifDescr);
                MyEquipment.ClassifCode = strClassifCode;
            }
            // The equipment manufacturer's supplier code is registered before the company lookup.
            if (strEquipManufSupplierCode != string.Empty)
            {
                ProcessAbbrevSupplBuffered(strEquipManufSupplierCode, strFullEquipManufName, strAbbrevEquipManufName, strEquipManuf, true);
            }
            MyEquipment.TagNumber = strTagNo;
            MyEquipment.EquipManuf = ProcessCompanyBuffered(strEquipManuf
                                                    , strEquipManufAddress1
                                                    , strEquipManufAddress2
                                                    , strEquipManufAddress3
                                                    , strEquipManufFax
                                                    , strEquipManufFocalPt
                                                    , strEquipManufCountry
                                                    , strEquipManufPhone
                                                    , strEquipManufEmail
                                                    , strEquipManufSupplierCode
                                                    );
            MyEquipment.BulkIndicator = bulk;
            MyEquipment.EquipBom = strSAPSpareCode;
            // The BoM title is keyed by the equipment ID from the file, which is -1 when column 9
            // was empty.
            MyEquipment.BoMTitle = this.CreateBoMTitle(MyEquipment.SpirEquipID, strSAPSpareCode);
            if (strObjectType != string.Empty)
            {
                ProcessObjectTypeBuffered(strObjectType, strObjectTypeDescr);
                MyEquipment.ObjectType = strObjectType;
            }
            MyEquipment.EquipmentUnits = new Espir_Properties.EquipmentUnitsList();
            MyEquipment.IsFull = true;
            Espir_Properties.EquipUnit MyEquipUnit = new Espir_Properties.EquipUnit();
            MyEquipUnit.OperatorEquipNumber = strOperatorEquipNumber;
            MyEquipUnit.SerialNumber = strSerialNo;
            MyEquipUnit.TAGNumber = strTagNo;
            MyEquipUnit.SpirEquipID = laSpirEquipID;
            int serialID;
            int.TryParse(strSerialID, out serialID);
            MyEquipUnit.SerialID = serialID;
            int? parentID = null;
            int parentUnitId;
            if (strParentUnitID != string.Empty && int.TryParse(strParentUnitID, out parentUnitId))
            {
                parentID = parentUnitId;
                MyEquipUnit.ParentID = parentID;
            }
            // The first unit seen for a SerialID is kept so that sub-equipment can later find its
            // parent unit. A SerialID that does not parse is 0.
            if (!OldEquipUnits.ContainsKey(MyEquipUnit.SerialID))
            {
                OldEquipUnits.Add(MyEquipUnit.SerialID, MyEquipUnit);
            }

            Espir_Properties.SP mySparepart = null;
            // Rows without a spare-part description still add their equipment and unit to the
            // tree, with a null spare part.
            if (strSpareDescr != string.Empty)
            {
                mySparepart = new Espir_Properties.SP();
                Espir_Properties.Sparepart mySpareParts = new Espir_Properties.Sparepart();
                mySpareParts.SpareDescr = strSpareDescr;
                // The original manufacturer is registered only when it is named, and its supplier
                // abbreviation only when a code is also given.
                if (strManufact != string.Empty)
                {
                    if (strSupplierCodeOrigEqptMfr != string.Empty)
                    {
                        ProcessAbbrevSupplBuffered(strSupplierCodeOrigEqptMfr, strFullOrigManufName, strAbbrevOrigManufName, strManufact, false);
                    }
                    ProcessOrgSpareManufBuffered(strManufact, strSupplierCodeOrigEqptMfr);
                }
                mySpareParts.Manufact = strManufact;
                mySpareParts.ManuFactOrderNo = strManuFactOrderNo;
                // Cleaned copies are kept beside the raw values. SupplOrderNumbClean, built the
                // same way, is the value SaveImportedAdvisorSparePart matches on.
                mySpareParts.ManufactClean = BOFunctions.CleanMask(mySpareParts.Manufact, -1);
                mySpareParts.ManufactOrderNoClean = BOFunctions.CleanMask(mySpareParts.ManuFactOrderNo, -1);
                mySpareParts.MinimalStock = nMinStock;
                mySpareParts.ActualStock = nActualStock;
                mySpareParts.AdvArtNo = strAdvArtNo;
                mySpareParts.Dimension = strDimension;
                mySpareParts.Hazardous = strHazardous;
                mySpareParts.ShelfLife = strShelfLife;
                mySpareParts.Userdef1 = strUserDef1;
                mySpareParts.Userdef2 = strUserDef2;
                if (strTypeInd != string.Empty)
                {
                    ProcessTypeIndicatorBuffered(strTypeInd, strTypeIndDescr);
                    mySpareParts.TypeIndicator = strTypeInd;
                }
                else
                {
                    // An empty type indicator or material code is stored as ".", and "." is
                    // registered in its table as well.
                    ProcessTypeIndicatorBuffered(".", ".");
                    mySpareParts.TypeIndicator = ".";
                }
                if (strMaterialCode != string.Empty)
                {
                    ProcessMaterialIDBuffered(strMaterialCode, strMaterialRemarks);
                    mySpareParts.Material = strMaterialCode;
                }
                else
                {
                    ProcessMaterialIDBuffered(".", ".");
                    mySpareParts.Material = ".";
                }
                // An unknown measure code is replaced by EA and logged; the part is still
                // imported.
                if (dvMeasure.Find(strMeasCode) != -1)
                {
                    mySpareParts.Measure = strMeasCode;
                }
                else
                {
                    mySpareParts.Measure = "EA";
                    this.AddToActiveLog("Measure does not exist. Please contact the E-SPIR helpdesk or remove measure code '"
                        + strMeasCode + "' from spare part. The spare part is now imported with measure code EA.");
                }
                mySpareParts.SparepartMaterial = strSparepartMaterial;
                mySpareParts.EmergencyStock = SparePartsToBeShelved;
                // AddZerosToSAPMMArtNo pads the number; the update-only imports strip the zeros
                // again before comparing.
                mySpareParts.SAPMMArtNo = sparePartBus.AddZerosToSAPMMArtNo(strSAPMMArtNo);
                Espir_Properties.SpareSupplier mySpareSupplier = new Espir_Properties.SpareSupplier();
                // The file gives prices scaled by 1000: 123456 becomes 123.456, which is rounded
                // to 123.46.
                mySpareSupplier.SupplPrice = System.Convert.ToDouble(System.Math.Round((dblSupplPrice / 1000), 2));
                mySpareSupplier.SupplOrderNumb = strOrderNumb;
                mySpareSupplier.SupplOrderNumbClean = BOFunctions.CleanMask(strOrderNumb, -1);
                mySpareSupplier.SupplDelivTime = strDeliveryTime;
                mySpareSupplier.LeadTimeType = strLeadTimeType;
                // An unknown currency drops the whole row. nRowsNotInserted is counted, the row is
                // logged, and the method returns before the equipment, unit and part reach the
                // tree.
                if (dvCurrency.Find(strCurrency) != -1)
                {
                    mySpareSupplier.Currency = strCurrency;
                }
                else
                {
                    nRowsNotInserted++;
                    this.AddToActiveLog("Currency '" + strCurrency + "' does not exist. Please contact the E-SPIR helpdesk or select a different currency.");
                    return AdvSpir;
                }
                mySpareSupplier.Currency = strCurrency;
                mySpareSupplier.SupplDate = dtSupplDate;
                // The supplier's code and names are registered before its company is matched.
                if (strSupplierCode != string.Empty)
                {
                    ProcessAbbrevSupplBuffered(strSupplierCode, strFullSupplName, strAbbrevSupplName, strName, true);
                }
                mySpareSupplier.CompanyID = ProcessCompanyBuffered(strName
                                                                    , strAddress1
                                                                    , strAddress2
                                                                    , strAddress3
                                                                    , strFax
                                                                    , strFocalPt
                                                                    , strCountry
                                                                    , strPhone
                                                                    , strEmail
                                                                    , strSupplierCode
                                                                    );
                mySpareSupplier.SupplSpareID = strSupplSpareID;
                mySpareSupplier.EPCArtNo = strEPCArtNo;
                Espir_Properties.SpareSpirEquip mySpareSpirEquip = new Espir_Properties.SpareSpirEquip();
                mySpareSpirEquip.NoPartsEquip = noPartsInEquipment;
                mySpareSpirEquip.DrawNo = strDrawNo;
                mySpareSpirEquip.PosNo = strPosNo;

                mySpareSpirEquip.CheckField = bCheckField;
                mySpareSpirEquip.URLManufDraw = strURLManufDraw;
                mySpareSpirEquip.URLTechManual = strURLTechManual;
                mySpareSpirEquip.URLTechSpec = strURLTechSpec;
                Espir_Properties.SpareAdvice mySpareAdvice = new Espir_Properties.SpareAdvice();
                mySpareAdvice.SupplCom = strSupplCom;
                mySpareAdvice.SupplInit = strSupplInit;
                mySpareAdvice.SupplNorm = strSupplNorm;
                mySpareAdvice.AdvCom = strAdvCom;
                mySpareAdvice.AdvInit = strAdvInit;
                mySpareAdvice.AdvNorm = strAdvNorm;
                mySpareAdvice.OrderQnty = nOrderQnty;
                // Status is the stock flag from column 66, and TotalUnits is the integer from
                // column 67.
                mySpareAdvice.Status = bStock;
                mySpareAdvice.TotalUnits = dwStock;
                mySpareAdvice.SPIRItemNo = strItemNo;
                mySpareAdvice.Ordered = dtOrdered;
                mySpareAdvice.EPCCom = strEPCCom;
                mySpareAdvice.EPCInit = strEPCInit;
                mySpareAdvice.EPCNorm = strEPCNorm;

				mySparepart.SpareParts = mySpareParts;
				mySparepart.SpareSpirEquips = mySpareSpirEquip;
				mySparepart.SpareSupplier = mySpareSupplier;
				mySparepart.SpareAdvices = mySpareAdvice;
                // The description is created with the SPIR and spare-part IDs the objects hold at
                // parse time. MainBulkDescription is filled only when column 101 parsed as true.
                mySparepart.SpareAdvices.SAPMMDescription = CreateSAPMMDescription(AdvSpir.SpirID, mySpareParts.SparepartID, strSAPMMDescription, isMainBulkDescription);

                // The part goes into the flat list that CheckForEmptyArticleNumbers counts, and is
                // then passed to CreateTreeStructure.
                AdvSpir.SpareParts.Add(mySparepart);
            }

            int nobject;
            // nobject is the number of objects this row added to the tree.
            AdvSpir = BOFunctions.CreateTreeStructure(AdvSpir, MyEquipment, mySparepart, MyEquipUnit, out nobject);
            objectcount += nobject;

            return AdvSpir;
        }

        /// <summary>
        /// Wraps a title for an equipment ID with the shared BoMTitleConfiguration instance.
        /// </summary>
        private Espir_Properties.EquipmentBoMTitle CreateBoMTitle(double equipmentId, string title)
        {
            return new Espir_Properties.EquipmentBoMTitle(equipmentId)
            {
                Configuration = BoMTitleConfiguration.GetInstance(),
                EditedTitle = title
            };
        }
        /// <summary>
        /// The text always goes to EditedDescription. It goes to MainBulkDescription only when the
        /// flag is set; otherwise that field is empty.
        /// </summary>
        private SAPMMDescription CreateSAPMMDescription(int spirId, int sparePartId, string description, bool descriptionIsMainBulkDescription)
        {
            return new SAPMMDescription(spirId, sparePartId)
                       {
                           Configuration = SAPMMDescriptionConfiguration.GetInstance(),
                           EditedDescription = description,
                           MainBulkDescription = descriptionIsMainBulkDescription ? description : String.Empty
                       };
        }

        #endregion
        #region Methods for the SAP Import 
        /// <summary>
        /// Finds the project codes whose name matches column 3 and keeps the purchase order from
        /// column 8 on a new Spir. Orders longer than 30 characters are logged and null is
        /// returned.
        /// </summary>
        public Espir_Properties.Spir ProcessProjectInfoSAP(DataRow dr)
        {
            this.ArrProjectCodes = projectData.GetProjectCodes(dr[3].ToString().Trim());

            string strPurchaseOrder = dr[8].ToString().Trim();
            if (strPurchaseOrder.Length > 30)
            {
                this.AddToActiveLog("ERROR; PurchaseOrder is too long");
                return null;
            }


            return new Espir_Properties.Spir
            {
                SpareParts = new Espir_Properties.SPList(),
                PurchaseOrder = strPurchaseOrder   
            };
        }
        /// <summary>
        /// Resolves which stored SPIR a 0020 row refers to. With no matching project the row fails,
        /// and with one match that project is taken. With several matches, the project must be the
        /// only one in which FindSPIRID finds this purchase order and description, so none or two
        /// hits fail. The project must equal the one passed to the import. The SPIR ID is then
        /// looked up by purchase order and description, then by purchase order alone. Every failure
        /// is logged, sets the error flag and returns null.
        /// </summary>
        public Espir_Properties.Spir ProcessSpirInfoSAP(DataRow dr, Espir_Properties.Spir AdvSpir)
        {
            int intSupplierCode = 0; int.TryParse(dr[1].ToString().Trim(), out intSupplierCode);
            string strSupplierSPIRReference = dr[3].ToString().Trim();
            string strSPIRDescription = dr[4].ToString().Trim();
            int nSupplierSpirID = 0; int.TryParse(dr[8].ToString().Trim(), out nSupplierSpirID);

            if (AdvSpir == null)
                AdvSpir = new Espir_Properties.Spir();

            AdvSpir.SupplRef = strSupplierSPIRReference.Trim();
            AdvSpir.SpirDescrip = strSPIRDescription.Trim();
            AdvSpir.SpirIDSuppl = nSupplierSpirID;

            // Set by ProcessProjectInfoSAP from the preceding 0010 row.
            if (this.ArrProjectCodes.Count == 0)
            {
                AddToActiveLog("ERROR; Project Name not found in current database.");
                SetMultipleSAPImportErrorToTrue();
                return null;
            }
            else if (this.ArrProjectCodes.Count == 1)
            {
                // A single match is taken here without checking that the SPIR exists in that
                // project; the lookup below checks it.
                AdvSpir.ProjectCode = this.ArrProjectCodes[0].ToString();
            }
            else
            {
                int i = 0;
                for (int j = 0; j < this.ArrProjectCodes.Count; j++)
                {
                    if (spirBus.FindSPIRID(AdvSpir.PurchaseOrder, AdvSpir.SpirDescrip, this.ArrProjectCodes[j].ToString()) != 0)
                    {
                        AdvSpir.ProjectCode = this.ArrProjectCodes[j].ToString();
                        i++;
                    }
                }

                if (i == 0 || i > 1)
                {
                    AddToActiveLog("ERROR; Could not uniquely identify the project name in the current database.");
                    SetMultipleSAPImportErrorToTrue();
                    return null;
                }
            }

            if (ProjectCode != AdvSpir.ProjectCode)
            {
                AddToActiveLog("ERROR; This file is compiled for a different project.");
                SetMultipleSAPImportErrorToTrue();
                return null;
            }

            // The purchase order here comes from the 0010 row that preceded this 0020 row.
            AdvSpir.SpirID = spirBus.FindSPIRID(AdvSpir.PurchaseOrder, AdvSpir.SpirDescrip, AdvSpir.ProjectCode);

            if (AdvSpir.SpirID == 0)
            {
                AdvSpir.SpirID = spirBus.FindSPIRID(AdvSpir.PurchaseOrder, string.Empty, AdvSpir.ProjectCode);
                if (AdvSpir.SpirID == 0)
                {
                    ActiveLog.LogMessage("ERROR; SPIR: " + AdvSpir.PurchaseOrder + " - " + AdvSpir.SpirDescrip + " not found in this project, consequently the SAP MM Article Numbers of this SPIR are not updated.");
                    SetMultipleSAPImportErrorToTrue();
                    return null;
                }
            }

            return AdvSpir;
        }
        /// <summary>
        /// Compares one 0030 row's SAPMMArtNo with the stored spare part found by SPIR and
        /// AdvArtNo, after removing leading zeros from both. Equal numbers change nothing. A number
        /// present only in the file is written to the part and its merged parts, with a warning if
        /// other parts already use it. Differing non-empty numbers, a number present only in the
        /// database, or no number at all are logged and left alone. DicLogs writes each message
        /// once per file.
        /// </summary>
        public Espir_Properties.Spir ProcessSparePartInfoSAP(DataRow dr, Espir_Properties.Spir AdvSpir)
        {
            // A null Spir means the 0020 row could not be resolved, so every spare-part row of
            // that block is skipped.
            if (AdvSpir == null)
            {
                return null;
            }

            // Only the columns needed for matching and for log text are read.
            string strEquipType = dr[4].ToString().Trim();
            string strEquipModel = dr[5].ToString().Trim();
            long laParentEquip = -1;
            if (dr[10].ToString().Trim().Length > 0)
            {
                laParentEquip = Convert.ToInt64(dr[10].ToString().Trim());
            }
            string strSpareDescr = dr[28].ToString().Trim();
            string strManufact = dr[29].ToString().Trim();
            string strManuFactOrderNo = dr[30].ToString().Trim();
            string strAdvArtNo = dr[33].ToString().Trim();
            string strOrderNumb = dr[43].ToString().Trim();
            dr[50].ToString().Trim();
            dr[55].ToString().Trim();

            string strSAPMMArtNo = string.Empty;
            if (dtImported.Columns.Count > 99)
            {
                strSAPMMArtNo = dr[96].ToString().Trim();
            }

            Espir_Properties.Equipment MyEquipment = new Espir_Properties.Equipment();
            MyEquipment.EquipType = strEquipType;
            MyEquipment.EquipModel = strEquipModel;
            MyEquipment.ParentEquip = laParentEquip;

            if (strSpareDescr != string.Empty)
            {
                Espir_Properties.Sparepart mySpareParts = new Espir_Properties.Sparepart();
                mySpareParts.SpareDescr = strSpareDescr;
                mySpareParts.Manufact = strManufact;
                mySpareParts.ManuFactOrderNo = strManuFactOrderNo;
                mySpareParts.AdvArtNo = strAdvArtNo;
                mySpareParts.SAPMMArtNo = sparePartBus.AddZerosToSAPMMArtNo(strSAPMMArtNo);
                Espir_Properties.SpareSupplier mySpareSupplier = new Espir_Properties.SpareSupplier();
                mySpareSupplier.SupplOrderNumb = strOrderNumb;

                // The SPIR, equipment and part descriptions form the text of every message for
                // this part, so identical parts in several rows produce one message.
                string strSpirEquipPart = "SPIR: " + AdvSpir.PurchaseOrder + " - " + AdvSpir.SpirDescrip +
                    "; Equipment: " + MyEquipment.EquipModel + " - " + MyEquipment.EquipType +
                    "; Spare Part: " + mySpareParts.SpareDescr;

                // Looked up by the resolved SPIR ID and AdvArtNo; 0 means the part is not in that
                // SPIR.
                int sparePartId = sparePartBus.GetSparePartID(AdvSpir.SpirID, mySpareParts.AdvArtNo);
                if (sparePartId != 0)
                {
                    Espir_Properties.Sparepart databasePart = sparePartBus.GetFullSparepart(sparePartId);
                    // Leading zeros are removed before comparing, so "000123" in the file equals
                    // "123" in the database.
                    string strImportNumber = sparePartBus.RemoveLeadingZerosFromString(mySpareParts.SAPMMArtNo);
                    string strDatabaseNumber = sparePartBus.RemoveLeadingZerosFromString(databasePart.SAPMMArtNo);
                    if (strImportNumber != string.Empty)
                    {
                        if (strImportNumber != strDatabaseNumber)
                        {
                            if (strDatabaseNumber != string.Empty)
                            {
                                string logMessage = "ERROR; " + strSpirEquipPart +
                                    " already has another SAP Material Master Article Number then given in the import file. Number in asc file: " + strImportNumber +
                                    "; Number in database: " + strDatabaseNumber + " the number in the database is not updated.";
                                if (!DicLogs.ContainsKey(logMessage))
                                {
                                    DicLogs.Add(logMessage, logMessage);
                                    ActiveLog.LogMessage(logMessage);
                                    SetMultipleSAPImportErrorToTrue();
                                }
                            }
                            else
                            {
                                // FindSAPMMInDatabase lists other parts in the project that
                                // already carry the padded number. They are joined with " and "
                                // into one warning, and the update still runs.
                                ArrayList usedIn = sparePartBus.FindSAPMMInDatabase(databasePart.SparepartID, databasePart.AdvArtNo, sparePartBus.AddZerosToSAPMMArtNo(strImportNumber), AdvSpir.ProjectCode);
                                if (usedIn.Count != 0)
                                {
                                    string warning = "WARNING; SAP MM Article Number " + strImportNumber + " for " + strSpirEquipPart + " is also used in ";
                                    for (int i = 0; i < usedIn.Count; i++)
                                    {
                                        if (i > 0)
                                            warning += " and ";
                                        warning += usedIn[i].ToString();
                                    }
                                    warning += ", however the parts are not merged. Please check if they should be merged.";
                                    if (!DicLogs.ContainsKey(warning))
                                    {
                                        DicLogs.Add(warning, warning);
                                        ActiveLog.LogMessage(warning);
                                        SetMultipleSAPImportErrorToTrue();
                                    }
                                }
                                // The padded number is written to this part and to the parts
                                // merged with it in the project.
                                sparePartBus.UpdateSAPMMMergedPartsInProject(databasePart.SparepartID, databasePart.AdvArtNo, sparePartBus.AddZerosToSAPMMArtNo(strImportNumber), AdvSpir.ProjectCode);
                                string updated = strSpirEquipPart + " has been updated with SAP Material Master Article Number " + strImportNumber + ".";
                                if (!DicLogs.ContainsKey(updated))
                                {
                                    DicLogs.Add(updated, updated);
                                    ActiveLog.LogMessage(updated);
                                }
                            }
                        }
                    }
                    else if (strDatabaseNumber != string.Empty)
                    {
                        string logMessage = "ERROR; " + strSpirEquipPart +
                            " already has another SAP Material Master Article Number then given in the import file. No number given in the asc file; Number in database: " +
                            strDatabaseNumber + " the number in the database is not updated.";
                        if (!DicLogs.ContainsKey(logMessage))
                        {
                            DicLogs.Add(logMessage, logMessage);
                            ActiveLog.LogMessage(logMessage);
                            SetMultipleSAPImportErrorToTrue();
                        }
                    }
                    else
                    {
                        string logMessage = "WARNING; No SAP Material Master Article Number given in the .asc for " + strSpirEquipPart + ".";
                        if (!DicLogs.ContainsKey(logMessage))
                        {
                            DicLogs.Add(logMessage, logMessage);
                            ActiveLog.LogMessage(logMessage);
                            SetMultipleSAPImportErrorToTrue();
                        }
                    }
                }
                else
                {
                    // A part not found in the stored SPIR is only logged.
                    string logMessage = "ERROR; " + strSpirEquipPart + " with Article Number " + mySpareParts.AdvArtNo;
                    logMessage += " is not found in this project, consequently the SAP Material Master Article Number of this spare part is not updated.";
                    if (!DicLogs.ContainsKey(logMessage))
                    {
                        DicLogs.Add(logMessage, logMessage);
                        ActiveLog.LogMessage(logMessage);
                        SetMultipleSAPImportErrorToTrue();
                    }
                }
            }

            return AdvSpir;
        }
        private void SetMultipleSAPImportErrorToTrue()
        {
            this.MultipleImportSAPErrors = true;

        }
        #endregion

        #region For the SAP X-Link schema
        /// <summary>
        /// Update-only import from an XML export. Each SPIR is matched to a stored one, and its
        /// spare parts' SAPMMArtNo values are written as in the text variant. It returns the log
        /// file location, or the path of the preprocessed file when that file fails to deserialize.
        /// spirID is set after every SPIR that has equipment, including ones that failed.
        /// </summary>
        public string StartImportAdvisorSAPXML(int fileCounter, int numberOfFiles, string path, string Project_Code, long UserCode, long RoleCode, out int spirID)
        {
            spirID = 0;
            // currentspir is reset here, unlike in the text update import.
            currentspir = 0;
            this.MultipleImportSAPErrors = false;
            this.ProjectCode = Project_Code;

            process = new ProgressEventArgs("", "Reading xml file...", "", 0, 0, 0, 0, true);
            RaiseProgressEvent(process);

            if (System.IO.File.Exists(path + ".log"))
                System.IO.File.Delete(path + ".log");
            ActiveLog = new FileLogger(path + ".log");
            ActiveLog.LogMessage("Import Advisor SPIR");
            spirBus.ActiveLog = ActiveLog;
            baseTableBus.ActiveLog = ActiveLog;

            importXML = new Espir_Properties.ExportSpir();
            try
            {
                // A file that does not deserialize stops the import with a message.
                importXML = XMLFunctions.DeserializeObject(path);
            }
            catch
            {
                message = "Incorrect import file.";
                this.Decision = new DecisionEventArgs("Import Advisor SPIR", message, DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(Decision);
                AddToActiveLog("ERROR: wrong E-SPIR xml format");
                return ActiveLog.LogFileLocation;
            }

            // For a file without a version whose deserialized BoolAdvisor is false, the raw text
            // is scanned for a line containing both "BoolAdvisor" and "true" before the file is
            // rejected.
            if (importXML.HasNoVersionSet)
            {
                if (importXML.BoolAdvisor == false)
                {
                    bool boolAdvisor = false;
                    StreamReader stream = new StreamReader(path);
                    string line = null;
                    while((line = stream.ReadLine()) != null)
                        if (line.Trim().Contains("BoolAdvisor") && line.Trim().Contains("true"))
                        {
                            boolAdvisor = true;
                            break;
                        }

                    stream.Close();

                    if (!boolAdvisor)
                    {
                        message = "The selected import file is not an exported E-SPIR Advisor SPIR.";
                        this.Decision = new DecisionEventArgs("Import Advisor SPIR", message, DecisionEventArgs.CYButtons.OK);
                        RaiseDecisionEvent(Decision);
                        AddToActiveLog("The selected import file is not an exported E-SPIR Advisor SPIR.");
                        return ActiveLog.LogFileLocation;
                    }                        

                    this.AddToActiveLog("Starting preprocessing of the import file");
                    string xmlprepfile = path;
                    // The preprocessed copy replaces the last four characters of the path, so
                    // "spir.xml" becomes "spir_Prep.xml". CheckWriteAccessIfNoChangeToTemp may
                    // place it in another folder.
                    xmlprepfile = xmlprepfile.Substring(0, xmlprepfile.Length - 4) + "_Prep.xml";
					xmlprepfile = BOFunctions.CheckWriteAccessIfNoChangeToTemp(xmlprepfile);
                    if (System.IO.File.Exists(xmlprepfile))
                        System.IO.File.Delete(xmlprepfile);
                    StreamReader read = new StreamReader(path);
                    StreamWriter write = new StreamWriter(xmlprepfile);
                    line = null;
                    // Copies the file line by line, except that a line opening one of the listed
                    // lookup tables starts a buffered block. If the block reaches an empty
                    // self-closing diffgram, the block and the line after the marker are dropped.
                    // If it reaches an opening diffgram, the block is written out and copying
                    // resumes. A block still open at end of file is dropped.
                    while ((line = read.ReadLine()) != null)
                    {
                        if (line.Trim().Contains("<ExpClassif>") || line.Trim().Contains("<ExpCompany>") || line.Trim().Contains("<ExpMeasure>")
                            || line.Trim().Contains("<ExpAbbrevSuppl>") || line.Trim().Contains("<ExpObjectType>") || line.Trim().Contains("<ExpTypeIndic>")
                            || line.Trim().Contains("<ExpMaterial>"))
                        {
                            List<string> holder = new List<string>();
                            holder.Add(line);
                            while ((line = read.ReadLine()) != null)
                            {
                                if (line.Trim().Contains("<diffgr:diffgram xmlns:msdata=\"urn:schemas-microsoft-com:xml-msdata\" xmlns:diffgr=\"urn:schemas-microsoft-com:xml-diffgram-v1\" />"))
                                {
                                    line = read.ReadLine();
                                    break;
                                }
                                else if (line.Trim().Contains("<diffgr:diffgram xmlns:msdata=\"urn:schemas-microsoft-com:xml-msdata\" xmlns:diffgr=\"urn:schemas-microsoft-com:xml-diffgram-v1\">"))
                                {
                                    holder.Add(line);
                                    for (int i = 0; i < holder.Count; i++)
                                        write.Write(holder[i] + Environment.NewLine);
                                    break;
                                }
                                else
                                {
                                    holder.Add(line);
                                }
                            }
                        }
                        else
                        {
                                write.WriteLine(line);
                        }
                    }
                    read.Close();
                    write.Close();
                    this.AddToActiveLog("Finished preprocessing of the import file");

                    try
                    {
                        // The cleaned copy is deserialized in place of the original.
                        importXML = XMLFunctions.DeserializeObject(xmlprepfile);
                    }
                    catch
                    {
                        message = "Incorrect import file.";
                        this.Decision = new DecisionEventArgs("Import Advisor SPIR", message, DecisionEventArgs.CYButtons.OK);
                        RaiseDecisionEvent(Decision);
                        AddToActiveLog("ERROR: wrong E-SPIR xml format");
                        return xmlprepfile;
                    }		
                }                
            }
            else
            {
                // Versioned files are accepted only within the supported range;
                // IsImportFileSupported reports the range itself.
                AddToActiveLog("Import file version: " + importXML.EspirVersion.ToString());
                if (!this.IsImportFileSupported(importXML.EspirVersion))
                {
                    return ActiveLog.LogFileLocation;
                }
            }
            
            // Checked again after any preprocessing, so only files flagged as advisor exports get
            // past this point.
            if (importXML.BoolAdvisor == false)
            {
                message = "The selected import file is not an exported E-SPIR Advisor SPIR.";
                this.Decision = new DecisionEventArgs("Import Advisor SPIR", message, DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(Decision);
                AddToActiveLog("The selected import file is not an exported E-SPIR Advisor SPIR.");
                return ActiveLog.LogFileLocation;
            }

            // A file without SPIRs only produces a message. The run goes on to the duplicate check
            // and an empty loop, and still shows its closing message.
            if (importXML.SpirList.Count == 0)
            {
                message = "The import file does not contain SPIRS.";
                this.Decision = new DecisionEventArgs("Import Advisor SPIR", message, DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(Decision);
                AddToActiveLog("ERROR: no SPIRS found in the import file");
            }


            //check if there are duplicate article numbers that are not merged
            SparePartList ArrArticleNR = sparePartBus.GetDuplicateAdvArtNoList_Full(Project_Code);
            // Parts are matched by SPIR and AdvArtNo, so unmerged duplicates in the project stop
            // the import before anything is changed.
            if (ArrArticleNR.Count != 0)
            {
                this.message = "Duplicate article numbers that are not merged are found in the database!" + Environment.NewLine + 
                "Please go to the advice screen to change or merge these article numbers.";
                this.Decision = new DecisionEventArgs("Article Number Verification", message, DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(Decision);
                AddToActiveLog("ERROR: Duplicate article numbers that are not merged are found in the database!");
                return ActiveLog.LogFileLocation;
            }


            // nrofSpirs is the list length, used for the progress text.
            Espir_Properties.SpirList SPIRList = importXML.SpirList;
            nrofSpirs = SPIRList.Count;
            this.process = new ProgressEventArgs("", "Number of SPIRS: " + nrofSpirs, "", 0, 0, 0, 0, true);
            
            RaiseProgressEvent(process);

            foreach (Espir_Properties.Spir imported_spir in SPIRList)
            {
                // Counters restart for each SPIR; CountObjectSpir sets the total for the progress
                // bar.
                this.objectcount = 0;
                this.objectprocessed = 0;
                BOFunctions.CountObjectSpir(imported_spir, ref objectcount);
                // Every SPIR is attributed to the importing user for its progress entry.
                imported_spir.UserCode = UserCode;
                currentspir++;
                try
                {
                    // A SPIR without equipment is logged and skipped, leaving spirID unchanged.
                    if (imported_spir.Equipments.Count == 0)
                    {
                        this.AddToActiveLog("No equipments in Spir: " + imported_spir.SpirDescrip);
                        continue;
                    }
                    // The recursion catches its own errors and sets the error flag, so most
                    // failures do not reach the catch below.
                    this.ProcessBusinessObjectsAdvisorSAPXML(fileCounter, numberOfFiles, imported_spir, null);

                    if (imported_spir != null)
                    {
                        string user = baseTableBus.getUserDescr(imported_spir.ProjectCode, UserCode, imported_spir.SpirID,false);
                        string role = baseTableBus.getRoleDescription(RoleCode);
                        string username = baseTableBus.GetUserName(imported_spir.ProjectCode, UserCode);

                        baseTables.UpdateProgress("SAP import by:" + user + username, imported_spir.SpirID, role);
                    }
                }
                catch (Exception error)
                {
                    // Any exception that escapes marks the run as having errors and moves on to
                    // the next SPIR.
                    this.SetMultipleSAPImportErrorToTrue();
                    AddToActiveLog("ERROR OCCURRED: " + error.Message);
                }
                // Set even when the SPIR failed, so spirID names the last SPIR attempted.
                spirID = imported_spir.SpirID;
            }

			AddToActiveLog("End of file");
            if (Cancel)
            {
                message = "Import cancelled by user.";
                this.Decision = new DecisionEventArgs("Import SAP Advisor SPIR", message, DecisionEventArgs.CYButtons.OK, DecisionEventArgs.CYIcons.Information);
            }
            else
            {
                // The icon also follows the outcome: information on success, warning when errors
                // were logged.
                if (!this.MultipleImportSAPErrors)
                {
                    message = "Import SAP Advisor SPIR completed.";
                    this.Decision = new DecisionEventArgs("Import SAP Advisor SPIR", message, DecisionEventArgs.CYButtons.OK, DecisionEventArgs.CYIcons.Information);
                }
                else
                {
                    message = "Import SAP Advisor SPIR completed, however error(s) were encountered." + Environment.NewLine +
                    "Please check the log file.";
                    this.Decision = new DecisionEventArgs("Import SAP Advisor SPIR", message, DecisionEventArgs.CYButtons.OK, DecisionEventArgs.CYIcons.Warning);
                }
            }
            RaiseDecisionEvent(Decision);
			return ActiveLog.LogFileLocation;
        }

        /// <summary>
        /// Accepts a version within the inclusive range from OldestSupportedAdvisorFileVersion to
        /// CurrentApplicationVersion, compared with CompareTo. A version outside it is reported to
        /// the user and logged before false is returned.
        /// </summary>
        private bool IsImportFileSupported(ESPIRVersion eSPIRVersion)
        {
            if (eSPIRVersion.CompareTo(Espir_Properties.ESPIR_Environment.OldestSupportedAdvisorFileVersion) >= 0 && 
                eSPIRVersion.CompareTo(Espir_Properties.ESPIR_Environment.CurrentApplicationVersion) <= 0)
            {
                return true;
            }

            this.ReportUnsupportedVersion(eSPIRVersion);
            return false;
        }
        /// <summary>
        /// In the format, {0} is a line break, {1} and {2} are the supported bounds, and {3} is the
        /// file's version.
        /// </summary>
        private void ReportUnsupportedVersion(ESPIRVersion unsupportedVersion)
        {
            string message = string.Format("The selected import file is not supported by this E-SPIR version.{0}Currently supported versions: {1} - {2}.{0}Version of import file: {3}",
                Environment.NewLine,
                Espir_Properties.ESPIR_Environment.OldestSupportedAdvisorFileVersion,
                Espir_Properties.ESPIR_Environment.CurrentApplicationVersion,
                unsupportedVersion);
            this.RaiseDecisionEvent(new DecisionEventArgs("Import Advisor SPIR", message, DecisionEventArgs.CYButtons.OK));
            this.AddToActiveLog(message);
        }

        /// <summary>
        /// Full import from an XML export. Lookup tables in the file are registered first. Each
        /// SPIR is then saved through ProcessBusinessObjectsAdvisorXML, its empty article numbers
        /// are auto-coded, progress is recorded and a history row is written. With
        /// assignSpirToOriginatingUserRole set, a SPIR goes to the user holding the role stored in
        /// the file, when one matches in this project. Returns the log file location, or the
        /// preprocessed file path if that file fails to deserialize.
        /// </summary>
        public string StartImportAdvisorXML(string path, string Project_Code, long UserCode, 
            long RoleCode, out int spirID, bool assignSpirToOriginatingUserRole, bool skipSPIRWithDuplicatePoNr)
        {
            // Passed as the history row's turnover, so that value is always 0.
            double procurement = 0;
            spirID = 0;

            StringBuilder strMsg = new StringBuilder();

            this.process = new ProgressEventArgs("", "Reading xml file...", "", 0, 0, 0, 0, true);
            RaiseProgressEvent(process);

            // Same buffer setup as the text import; it must come before the lookup and SPIR steps
            // below.
            dvMeasure = baseTableBus.GetUnitsOfMeasure().Copy().DefaultView;
            dvMeasure.Sort = "MEASURECODE";

            dvCurrency = baseTables.Currency.Copy().DefaultView;
            dvCurrency.Sort		= "ISOCODE";
            CompaniesBuffered = baseTables.Company.Copy();
            OrigSpareManufBuffered = baseTables.OrigSpareManuf.Copy();
            AbbrevNameBuffered = baseTables.Abbrevsuppl.Copy();
            ObjectTypeBuffered = baseTables.ObjectType.Copy();
            TypeIndicatorBuffered = baseTables.TypeIndicator.Copy();
            MaterialBuffered = baseTables.Material.Copy();
            ClassifCodeBuffered = baseTables.Classif.Copy();
            ProjectCode = Project_Code;

            if (System.IO.File.Exists(path + ".log"))
                System.IO.File.Delete(path + ".log");
            ActiveLog = new FileLogger(path + ".log");
            ActiveLog.LogMessage("Import Advisor SPIR");

            spirBus.ActiveLog = ActiveLog;
            baseTableBus.ActiveLog = ActiveLog;

            importXML = new Espir_Properties.ExportSpir();
            try
            {
                importXML = XMLFunctions.DeserializeObject(path);
            }
            catch (UnauthorizedAccessException)
            {
                strMsg.Append("You do not have permission to write a file to this location.");
                Decision = new DecisionEventArgs("Import Advisor SPIR", strMsg.ToString(), DecisionEventArgs.CYButtons.OK);
                this.RaiseDecisionEvent(Decision);
                AddToActiveLog("ERROR: No rights to write file.");
                return ActiveLog.LogFileLocation;
            }
            catch
            {
                strMsg.Append("Incorrect import file.");
                Decision = new DecisionEventArgs("Import Advisor SPIR", strMsg.ToString(), DecisionEventArgs.CYButtons.OK);
                this.RaiseDecisionEvent(Decision);
                AddToActiveLog("ERROR: wrong E-SPIR xml format.");
                return ActiveLog.LogFileLocation;
            }

            
            if (importXML.HasNoVersionSet)
            {	
                if (importXML.BoolAdvisor == false)
                {
                    bool boolAdvisor = false;
                    StreamReader stream = new StreamReader(path);
                    string line = null;
                    while((line = stream.ReadLine()) != null)
                        if (line.Trim().Contains("BoolAdvisor") && line.Trim().Contains("true"))
                        {
                            boolAdvisor = true;
                            break;
                        }

                    stream.Close();

                    if (!boolAdvisor)
                    {
                        strMsg.Append("The selected import file is not an exported E-SPIR Advisor SPIR.");
                        this.Decision = new DecisionEventArgs("Import Advisor SPIR", strMsg.ToString(), DecisionEventArgs.CYButtons.OK);
                        RaiseDecisionEvent(Decision);
                        AddToActiveLog("The selected import file is not an exported E-SPIR Advisor SPIR.");
                        return ActiveLog.LogFileLocation;
                    }

                    this.AddToActiveLog("Starting preprocessing of the import file");
                    string xmlprepfile = path;
                    xmlprepfile = xmlprepfile.Substring(0, xmlprepfile.Length - 4) + "_Prep.xml";
					xmlprepfile = BOFunctions.CheckWriteAccessIfNoChangeToTemp(xmlprepfile);
                    if (System.IO.File.Exists(xmlprepfile))
                        System.IO.File.Delete(xmlprepfile);
                    StreamReader read = new StreamReader(path);
                    StreamWriter write = new StreamWriter(xmlprepfile);
                    line = null;
                    while ((line = read.ReadLine()) != null)
                    {
                        if (line.Trim().Contains("<ExpClassif>") || line.Trim().Contains("<ExpCompany>") || line.Trim().Contains("<ExpMeasure>")
                            || line.Trim().Contains("<ExpAbbrevSuppl>") || line.Trim().Contains("<ExpObjectType>") || line.Trim().Contains("<ExpTypeIndic>")
                            || line.Trim().Contains("<ExpMaterial>"))
                        {
                            List<string> holder = new List<string>();
                            holder.Add(line);
                            while ((line = read.ReadLine()) != null)
                            {
                                if (line.Trim().Contains("<diffgr:diffgram xmlns:msdata=\"urn:schemas-microsoft-com:xml-msdata\" xmlns:diffgr=\"urn:schemas-microsoft-com:xml-diffgram-v1\" />"))
                                {
                                    line = read.ReadLine();
                                    break;
                                }
                                else if (line.Trim().Contains("<diffgr:diffgram xmlns:msdata=\"urn:schemas-microsoft-com:xml-msdata\" xmlns:diffgr=\"urn:schemas-microsoft-com:xml-diffgram-v1\">"))
                                {
                                    holder.Add(line);
                                    for (int i = 0; i < holder.Count; i++)
                                        write.Write(holder[i] + Environment.NewLine);
                                    break;
                                }
                                else
                                {
                                    holder.Add(line);
                                }
                            }
                        }
                        else
                        {
                                write.WriteLine(line);
                        }
                    }
                    read.Close();
                    write.Close();
                    this.AddToActiveLog("Finished preprocessing of the import file");

                    try
                    {
                        importXML = XMLFunctions.DeserializeObject(xmlprepfile);
                    }
                    catch
                    {
                        strMsg.Append("Incorrect import file.");
                        Decision = new DecisionEventArgs("Import Advisor SPIR", strMsg.ToString(), DecisionEventArgs.CYButtons.OK);
                        RaiseDecisionEvent(Decision);
                        AddToActiveLog("ERROR: wrong E-SPIR xml format");
                        return xmlprepfile;
                    }		
                }                
            }
            else
            {
                AddToActiveLog("Import file version: " + importXML.EspirVersion.ToString());
                if (!this.IsImportFileSupported(importXML.EspirVersion))
                {
                    return ActiveLog.LogFileLocation;
                }
            }
            
            if (importXML.BoolAdvisor == false)
            {
                strMsg.Append("The selected import file is not an exported E-SPIR Advisor SPIR.");
                this.Decision = new DecisionEventArgs("Import Advisor SPIR", strMsg.ToString(), DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(Decision);
                AddToActiveLog("The selected import file is not an exported E-SPIR Advisor SPIR.");
                return ActiveLog.LogFileLocation;
            }

            if (importXML.SpirList.Count == 0)
            {
                strMsg.Append("The import file does not contain SPIRS.");
                this.Decision = new DecisionEventArgs("Import Advisor SPIR", strMsg.ToString(), DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(Decision);
                AddToActiveLog("ERROR: no SPIRS found in the import file.");
            }

            // Lookup tables are registered before any SPIR, so the company and code lookups during
            // saving find them in the buffers. For supplier abbreviations, the full name is also
            // used as the company name in log text.
            this.process = new ProgressEventArgs("", "Checking basic information", "", 0, 0, 0, 0, true);
            RaiseProgressEvent(process);

            // Supplier abbreviations, companies, object types, type indicators, materials,
            // classifications and original manufacturers are processed in that order.
            foreach (DataRow dr in importXML.ExpAbbrevSuppl.Rows)
            {
                ProcessAbbrevSupplBuffered(dr["SupplCode"].ToString(),
                    dr["FullName"].ToString(),
                    dr["AbbrevSupplName"].ToString(),
                    dr["FullName"].ToString(), true);
            }

            foreach (DataRow dr in importXML.ExpCompany.Rows)
            {
                ProcessCompanyBuffered(dr["Name"].ToString(),
                    dr["ADDRESS1"].ToString(),
                    dr["ADDRESS2"].ToString(),
                    dr["ADDRESS3"].ToString(),
                    dr["Fax"].ToString(),
                    dr["FOCALPOINT"].ToString(),
                    dr["COUNTRY"].ToString(),
                    dr["Phone"].ToString(),
                    dr["EMAIL"].ToString(),
                    dr["SupplierCode"].ToString());
            }

            foreach (DataRow dr in importXML.ExpObjectType.Rows)
            {
                ProcessObjectTypeBuffered(dr["ObjType"].ToString(),
                    dr["ObjText"].ToString());
            }

            foreach (DataRow dr in importXML.ExpTypeIndic.Rows)
            {
                ProcessTypeIndicatorBuffered(dr["Index"].ToString(),
                    dr["Description"].ToString());
            }

            foreach (DataRow dr in importXML.ExpMaterial.Rows)
            {
                ProcessMaterialIDBuffered(dr["GROUPCODE"].ToString(),
                    dr["description"].ToString());
            }

            foreach (DataRow dr in importXML.ExpClassif.Rows)
            {
                ProcessClassifCodeBuffered(dr["CLASSIFCODE"].ToString(),
                    dr["CLASSIFDESCR"].ToString());
            }

            foreach (DataRow dr in importXML.ExpOrigSpareManuf.Rows)
            {
                ProcessOrgSpareManufBuffered(dr["CompanyName"].ToString(), dr["SupplierCode"].ToString());
            }

            Espir_Properties.SpirList SPIRList = importXML.SpirList;
            nrofSpirs = SPIRList.Count;
            bool Error = false;
            this.process = new ProgressEventArgs("", "Number of SPIRS:" + nrofSpirs, "", 0, 0, 0, 0, true);

            RaiseProgressEvent(process);
            foreach (Espir_Properties.Spir imported_spir in SPIRList)
            {
                // Same LastRevision normalisation as the text import: empty becomes "0.00" and
                // commas become dots.
                if (imported_spir.LastRevision == string.Empty)
                    imported_spir.LastRevision = "0.00";
                if (imported_spir.LastRevision.Contains(","))
                    imported_spir.LastRevision = imported_spir.LastRevision.Replace(',','.');

                this.objectcount = 0;
                this.objectprocessed = 0;
                
                BOFunctions.CountObjectSpir(imported_spir, ref objectcount);

                // Every SPIR is placed in the target project, whatever project the file names.
                imported_spir.ProjectCode = Project_Code;
                DataTable dt = null;
                // Starts from AdvisorUserCode for a coordinator, or the user's own code otherwise.
                // When assigning to the originating role, it takes the UserCode from the first
                // matching user-role row.
                long loggedInUser = RoleCode == (int)Espir_Properties.Security.Role.SPIRCoordinator ? AdvisorUserCode : UserCode;
                if (assignSpirToOriginatingUserRole)
                {
                    // GetMatchedUserRole returns null when the SPIR carries no user role, which
                    // leaves the default user in place.
                    dt = GetMatchedUserRole(imported_spir.SpirUserRole, Project_Code);
                    if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
                    {
                        loggedInUser = Convert.ToInt64(dt.Rows[0]["UserCode"]);
                    }
                }
                imported_spir.UserCode = loggedInUser;
                currentspir++;

                try
                {
                    // An ArgumentNullException for a null SPIR, and failures in the steps below,
                    // end in this catch, which sets Error for the closing message.
                    this.ProcessBusinessObjectsAdvisorXML(imported_spir, null, skipSPIRWithDuplicatePoNr);
					// Empty article numbers are numbered after the SPIR's parts have been saved.
					sparePartBus.AutoCodeEmptyArticleNumbers(imported_spir.SpirID, imported_spir.ProjectCode);

                    string role = string.Empty;
                    
                    // The role text comes from the matched row when one was used; otherwise it
                    // comes from the importing role.
                    if (assignSpirToOriginatingUserRole && dt != null && dt.Rows != null && dt.Rows.Count > 0)
                    {
                        role = dt.Rows[0]["Role"].ToString();
                    }
                    else
                    {
                        role = baseTableBus.getRoleDescription(RoleCode);
                    }
                    
                    string user;
                    string username;
                    // UpdateUserCode runs only while the SPIR still carries AdvisorUserCode, that
                    // is, for a coordinator without a matched originating user.
                    if (RoleCode == (int)Espir_Properties.Security.Role.SPIRCoordinator && loggedInUser == AdvisorUserCode)
                    {
                        baseTableBus.UpdateUserCode(AdvisorUserCode, imported_spir.SpirID, imported_spir.ProjectCode, true);
                        user = baseTableBus.getUserDescr(imported_spir.ProjectCode, UserCode, imported_spir.SpirID, false);
                        username = baseTableBus.GetUserName(imported_spir.ProjectCode, UserCode);
                    }
                    else
                    {
                        user = baseTableBus.getUserDescr(imported_spir.ProjectCode, imported_spir.UserCode, imported_spir.SpirID, false);
                        username = baseTableBus.GetUserName(imported_spir.ProjectCode, imported_spir.UserCode);
                    }
					baseTables.UpdateProgress("Received by" + user + username, imported_spir.SpirID, role);
                }
                catch (Exception error)
                {
                    Error = true;
                    AddToActiveLog("ERROR OCCURRED: " + error.Message);
                }

				// this is important in order NOT to save if import was cancelled!
                if (AdvSpir != null && !this.Cancel)
                {
                    // Reads the AdvSpir field set by the recursion, which is null when the SPIR
                    // was skipped or the user aborted. Remarks come from the file level; the other
                    // header values come from each SPIR, and turnover is 0.
                    baseTableBus.InsertOrUpdateHistSpir(DateTime.Now 
                        , importXML.StrRemarks
                        , imported_spir.LastRevision
                        , imported_spir.StrIsocode
                        , imported_spir.DblExchangerate
                        , imported_spir.StrProjectname
                        , imported_spir.StrOperating
                        , imported_spir.StrPlant
                        , procurement
                        , imported_spir.SpirID
                        , imported_spir.StrPlantnumber);
                }
                // spirID ends as the ID of the last SPIR in the list.
                spirID = imported_spir.SpirID;
            }
            baseTables.ResetTypeIndicatorBuffer();
            AddToActiveLog("End of file");
            // A fresh builder, so earlier messages such as the empty-list notice are not repeated
            // in the closing dialog.
            strMsg = new StringBuilder();
            if (this.Cancel)
            {
                strMsg.AppendLine("Import cancelled by user.");
                this.Decision = new DecisionEventArgs("Import Advisor SPIR", strMsg.ToString(), DecisionEventArgs.CYButtons.OK, DecisionEventArgs.CYIcons.Information);
            }
            else
            {
                if (!Error)
                {
                    strMsg.AppendLine("Import Advisor SPIR completed.");
            
                    strMsg.AppendLine();
                    CompleteStatusMessage(strMsg);
                    this.Decision = new DecisionEventArgs("Import Advisor SPIR", strMsg.ToString(), DecisionEventArgs.CYButtons.OK, DecisionEventArgs.CYIcons.Information);
                }
                else
                {
                    strMsg.AppendLine("There was an error while importing the advisor SPIR.");
                    this.Decision = new DecisionEventArgs("Import Advisor SPIR", strMsg.ToString(), DecisionEventArgs.CYButtons.OK, DecisionEventArgs.CYIcons.Warning);
                }
            }
            RaiseDecisionEvent(Decision);
            return ActiveLog.LogFileLocation;
        }

        /// <summary>
        /// Recursion for the XML update-only import. The Spir level checks the project, resolves
        /// the stored SPIR ID and stores context in fields. The Equipment level passes each spare
        /// part and sub-equipment down. The SP level compares and writes SAPMMArtNo. Returning
        /// early from a level skips that node's children. The catch logs, sets the error flag and
        /// lets sibling nodes continue.
        /// </summary>
        protected internal void ProcessBusinessObjectsAdvisorSAPXML(int fileCounter, int numberOfFiles, object Imp_object, object Imp_object_Parent)
        {
            try
            {
                process = new ProgressEventArgs("",
                    "Processing file: " + fileCounter + "/" + numberOfFiles +
                    "    SPIR: " + currentspir + "/" + nrofSpirs +
                    "    object: " + objectprocessed + "/" + objectcount,
                    "", 0, objectcount, 0, 0, false);
                process.Status1 = objectprocessed;
                RaiseProgressEvent(process);

                objectprocessed++;

                System.Type type_object = Imp_object.GetType();
                if (type_object.Name == "Spir")
                {
                    AdvSpir = Imp_object as Espir_Properties.Spir;
                    // The project stored in the file must equal the import's project; otherwise
                    // nothing in this SPIR is touched.
                    if (ProjectCode != AdvSpir.ProjectCode)
                    {
                        AddToActiveLog("ERROR; This file is compiled for a different project.");
                        SetMultipleSAPImportErrorToTrue();
                        return;
                    }
                    if (AdvSpir != null && AdvSpir.Equipments != null)
                    {
                        // The purchase order with its description is tried first, and the purchase
                        // order alone is the fallback.
                        AdvSpir.SpirID = spirBus.FindSPIRID(AdvSpir.PurchaseOrder, AdvSpir.SpirDescrip, AdvSpir.ProjectCode);
                        if (AdvSpir.SpirID == 0)
                        {
                            AdvSpir.SpirID = spirBus.FindSPIRID(AdvSpir.PurchaseOrder, string.Empty, AdvSpir.ProjectCode);
                        }
                        if (AdvSpir.SpirID == 0)
                        {
                            ActiveLog.LogMessage("ERROR; SPIR: " + AdvSpir.PurchaseOrder + " - " + AdvSpir.SpirDescrip + " not found in this project, consequently the SAP MM Article Numbers of this SPIR are not updated.");
                            SetMultipleSAPImportErrorToTrue();
                            return;
                        }
                        foreach (Espir_Properties.Equipment Imp_equipment in AdvSpir.Equipments)
                        {
                            // The context fields are refreshed before each equipment, so the
                            // nested calls see this SPIR.
                            Spirid = AdvSpir.SpirID;
                            SpirProjectcode = AdvSpir.ProjectCode;
                            SpirDescr = AdvSpir.PurchaseOrder + " - " + AdvSpir.SpirDescrip;
                            ProcessBusinessObjectsAdvisorSAPXML(fileCounter, numberOfFiles, Imp_equipment, AdvSpir);
                        }
                    }
                }

                if (type_object.Name == "Equipment")
                {
                    Espir_Properties.Equipment Imp_equipment = Imp_object as Espir_Properties.Equipment;
                    if (Imp_equipment != null && Imp_equipment.Spareparts != null)
                    {
                        foreach (Espir_Properties.SP mySparepart in Imp_equipment.Spareparts)
                        {
                            // Set before each spare part, so the log text names the equipment the
                            // part belongs to.
                            EquipDescr = Imp_equipment.EquipModel + " - " + Imp_equipment.EquipType;
                            ProcessBusinessObjectsAdvisorSAPXML(fileCounter, numberOfFiles, mySparepart, Imp_equipment);
                        }
                    }
                    if (Imp_equipment != null && Imp_equipment.SubEquipment != null)
                    {
                        foreach (Espir_Properties.Equipment Imp_sub_equipment in Imp_equipment.SubEquipment)
                        {
                            ProcessBusinessObjectsAdvisorSAPXML(fileCounter, numberOfFiles, Imp_sub_equipment, Imp_equipment);
                        }
                    }
                }

                if (type_object.Name == "SP")
                {
                    Espir_Properties.SP Imp_sparepart = Imp_object as Espir_Properties.SP;
                    if (Imp_sparepart != null)
                    {
                        // Looked up by the stored SPIR ID and AdvArtNo; 0 means the part is not in
                        // this SPIR.
                        Imp_sparepart.SpareParts.SparepartID = sparePartBus.GetSparePartID(Spirid, Imp_sparepart.SpareParts.AdvArtNo);
                        string strSpirEquipPart = "SPIR: " + SpirDescr + "; Equipment: " + EquipDescr + "; Spare Part: " + Imp_sparepart.SpareParts.SpareDescr;
                        if (Imp_sparepart.SpareParts.SparepartID != 0)
                        {
                            // The stored part supplies the database number and the AdvArtNo used
                            // for the merged-parts update.
                            Espir_Properties.Sparepart databasePart = sparePartBus.GetFullSparepart(Imp_sparepart.SpareParts.SparepartID);
                            string strImportNumber = sparePartBus.RemoveLeadingZerosFromString(Imp_sparepart.SpareParts.SAPMMArtNo);
                            string strDatabaseNumber = sparePartBus.RemoveLeadingZerosFromString(databasePart.SAPMMArtNo);
                            // Same outcomes as ProcessSparePartInfoSAP, except that messages are
                            // not de-duplicated and equal numbers return without a log entry.
                            if (strImportNumber != string.Empty)
                            {
                                if (strImportNumber == strDatabaseNumber)
                                {
                                    return;
                                }
                                if (strDatabaseNumber != string.Empty)
                                {
                                    ActiveLog.LogMessage("ERROR; " + strSpirEquipPart +
                                        " already has another SAP Material Master Article Number then given in the import file. Number in xml file: " + strImportNumber +
                                        "; Number in database: " + strDatabaseNumber + " the number in the database is not updated.");
                                    SetMultipleSAPImportErrorToTrue();
                                    return;
                                }

                                // The project comes from the AdvSpir field, which still holds the
                                // SPIR being processed.
                                ArrayList usedIn = sparePartBus.FindSAPMMInDatabase(databasePart.SparepartID, databasePart.AdvArtNo, sparePartBus.AddZerosToSAPMMArtNo(strImportNumber), AdvSpir.ProjectCode);
                                if (usedIn.Count != 0)
                                {
                                    string warning = "WARNING; SAP MM Article Number " + strImportNumber + " for " + strSpirEquipPart + " is also used in ";
                                    for (int i = 0; i < usedIn.Count; i++)
                                    {
                                        if (i > 0)
                                            warning += " and ";
                                        warning += usedIn[i].ToString();
                                    }
                                    warning += ", however the parts are not merged. Please check if they should be merged.";
                                    ActiveLog.LogMessage(warning);
                                    SetMultipleSAPImportErrorToTrue();
                                }
                                // Written to this part and its merged parts within the project,
                                // then logged as updated.
                                sparePartBus.UpdateSAPMMMergedPartsInProject(databasePart.SparepartID, databasePart.AdvArtNo, sparePartBus.AddZerosToSAPMMArtNo(strImportNumber), AdvSpir.ProjectCode);
                                ActiveLog.LogMessage("SPIR: " + SpirDescr + ", Equipment: " + EquipDescr + ", Spare Part: " + Imp_sparepart.SpareParts.SpareDescr +
                                    " has been updated with SAP Material Master Article Number " + strImportNumber + ".");
                            }
                            else
                            {
                                if (strDatabaseNumber != string.Empty)
                                {
                                    ActiveLog.LogMessage("ERROR; " + strSpirEquipPart +
                                        " already has another SAP Material Master Article Number then given in the import file. No number given in the xml file; Number in database: " +
                                        strDatabaseNumber + " the number in the database is not updated.");
                                    SetMultipleSAPImportErrorToTrue();
                                    return;
                                }
                                // When neither number is present, a warning is logged and it still
                                // sets the error flag.
                                ActiveLog.LogMessage("WARNING; No SAP Material Master Article Number given in the .xml for " + strSpirEquipPart + ".");
                                SetMultipleSAPImportErrorToTrue();
                                return;
                            }
                        }
                        else
                        {
                            string logMessage = "ERROR; " + strSpirEquipPart + " with Article Number: " + Imp_sparepart.SpareParts.AdvArtNo;
                            logMessage += " is not found in this project, consequently the SAP Material Master Article Number of this spare part is not updated.";
                            ActiveLog.LogMessage(logMessage);
                            SetMultipleSAPImportErrorToTrue();
                            return;
                        }
                    }
                }
            }
            catch (Exception)
            {
                AddToActiveLog("ERROR: there was a problem importing SPIR");
                SetMultipleSAPImportErrorToTrue();
            }
        }

        /// <summary>
        /// Recursion for the full XML import, like ProcessBusinessObjectsAdvisor, except that every
        /// company ID in the file is translated first. The file's ID selects an ExpCompany row,
        /// whose fields go through ProcessCompanyBuffered to get the local ID; file ID 17 might
        /// become local ID 342. A null node throws before the try block, so the caller sees it. A
        /// company ID without an ExpCompany row fails at companyRows[0], is caught and logged, and
        /// the node's children are skipped.
        /// </summary>
        protected internal void ProcessBusinessObjectsAdvisorXML(object Imp_object, object Imp_object_Parent, bool skipSPIRWithDuplicatePoNr)
        {
            if (Imp_object == null)
            {
                throw new ArgumentNullException("Imp_object");
            }
            try
            {
                process = new ProgressEventArgs("",
                    "Processing SPIR: " + currentspir + "/" + nrofSpirs +
                    "    object: " + objectprocessed + "/" + objectcount,
                    "", 0, objectcount, 0, 0, false);
                process.Status1 = objectprocessed;
                RaiseProgressEvent(process);

                objectprocessed++;

                System.Type type_object = Imp_object.GetType();
                if (type_object.Name == "Spir")
                {
                    AdvSpir = Imp_object as Espir_Properties.Spir;
                    // Marked as new, so Save_impsupplSPir takes its new-SPIR branches.
                    AdvSpir.IsNew = true;
                    // The file's EquipmSuppl holds a company ID from the exporting side; it is
                    // replaced by the local company ID.
                    DataRow[] companyRows = importXML.ExpCompany.Select("COMPANYID='" + AdvSpir.EquipmSuppl + "'");
                    AdvSpir.EquipmSuppl = ProcessCompanyBuffered(companyRows[0]["NAME"].ToString(),
                        companyRows[0]["ADDRESS1"].ToString(),
                        companyRows[0]["ADDRESS2"].ToString(),
                        companyRows[0]["ADDRESS3"].ToString(),
                        companyRows[0]["Fax"].ToString(),
                        companyRows[0]["FOCALPOINT"].ToString(),
                        companyRows[0]["COUNTRY"].ToString(),
                        companyRows[0]["Phone"].ToString(),
                        companyRows[0]["EMAIL"].ToString(),
                        companyRows[0]["SupplierCode"].ToString());
                    AdvSpir = Save_impsupplSPir(AdvSpir, skipSPIRWithDuplicatePoNr);
                    if (AdvSpir != null && AdvSpir.Equipments != null)
                    {
                        foreach (Espir_Properties.Equipment Imp_equipment in AdvSpir.Equipments)
                        {
                            ProcessBusinessObjectsAdvisorXML(Imp_equipment, AdvSpir, skipSPIRWithDuplicatePoNr);
                        }
                    }
                }

                if (type_object.Name == "Equipment")
                {
                    Espir_Properties.Equipment Imp_equipment_saved = Imp_object as Espir_Properties.Equipment;
                    if (Imp_equipment_saved == null)
                    {
                        throw new InvalidCastException(string.Format("Cannot cast ImportedObject to from type {0} to type Equipment", type_object.Name));
                    }
                    // The shared configuration instance is set on the deserialized BoM title
                    // before the equipment is saved.
                    Imp_equipment_saved.BoMTitle.Configuration = BoMTitleConfiguration.GetInstance();
                    Imp_equipment_saved.IsNew = true;
                    // Same translation for the equipment manufacturer.
                    DataRow[] companyRows = importXML.ExpCompany.Select("COMPANYID='" + Imp_equipment_saved.EquipManuf + "'");
                    Imp_equipment_saved.EquipManuf = ProcessCompanyBuffered(companyRows[0]["NAME"].ToString(),
                        companyRows[0]["ADDRESS1"].ToString(),
                        companyRows[0]["ADDRESS2"].ToString(),
                        companyRows[0]["ADDRESS3"].ToString(),
                        companyRows[0]["Fax"].ToString(),
                        companyRows[0]["FOCALPOINT"].ToString(),
                        companyRows[0]["COUNTRY"].ToString(),
                        companyRows[0]["Phone"].ToString(),
                        companyRows[0]["EMAIL"].ToString(),
                        companyRows[0]["SupplierCode"].ToString());

                    if (Imp_object_Parent.GetType().Name == "Spir")
                    {
                        if (Imp_equipment_saved.EquipmentUnits.Count == 0)
                        {
                            ActiveLog.LogMessage("In SPIR: '" + (Imp_object_Parent as Espir_Properties.Spir).SpirDescrip +
                                "', equipment: '" + Imp_equipment_saved.EquipModel + " - " + Imp_equipment_saved.EquipType +
                                "' contains no number of units. Therefore this equipment will not be imported.");
                            // Skipped equipment advances the counter by its spare-part count, so
                            // progress stays aligned for those parts.
                            objectprocessed += Imp_equipment_saved.Spareparts.Count;
                            Imp_equipment_saved = null;
                        }
                        else
                        {
                            Imp_equipment_saved.SpirID = (Imp_object_Parent as Espir_Properties.Spir).SpirID;
                            Imp_equipment_saved.SpirEquipID = equipmentBus.GetUniqueEquipmentID();
                            Imp_equipment_saved.ParentEquip = Imp_equipment_saved.SpirEquipID;
                            Imp_equipment_saved = equipmentBus.SaveEquipmentOnly(Imp_equipment_saved);
                            if (Imp_equipment_saved.EquipmentUnits != null)
                            {
                                foreach (Espir_Properties.EquipUnit eqUnit in Imp_equipment_saved.EquipmentUnits)
                                {
                                    eqUnit.SpirEquipID = Imp_equipment_saved.SpirEquipID;
                                    eqUnit.IsNew = true;
                                    // Units are added to OldEquipUnits as they are saved, so
                                    // sub-equipment below can find its parent units.
                                    if (!OldEquipUnits.ContainsKey(eqUnit.SerialID))
                                    {
                                        OldEquipUnits.Add(eqUnit.SerialID, eqUnit);
                                    }
                                }
                                Imp_equipment_saved.EquipmentUnits = equipUnitBus.SaveEquipmentUnits(Imp_equipment_saved.EquipmentUnits);
                            }
                        }
                    }
                    else if (Imp_equipment_saved.EquipmentUnits.Count == 0)
                    {
                        ActiveLog.LogMessage("In SPIR: '" + AdvSpir.SpirDescrip +
                            "', equipment: '" + Imp_equipment_saved.EquipModel + " - " + Imp_equipment_saved.EquipType +
                            "' contains no number of units. Therefore this equipment will not be imported.");
                        objectprocessed += Imp_equipment_saved.Spareparts.Count;
                        Imp_equipment_saved = null;
                    }
                    else
                    {
                        Espir_Properties.Equipment Imp_parent_eqpt = Imp_object_Parent as Espir_Properties.Equipment;
                        Imp_equipment_saved.SpirID = Imp_parent_eqpt.SpirID;
                        Imp_equipment_saved.ParentEquip = Imp_parent_eqpt.SpirEquipID;
                        Imp_equipment_saved.SpirEquipID = equipmentBus.GetUniqueEquipmentID();
                        Imp_equipment_saved = equipmentBus.SaveEquipmentOnly(Imp_equipment_saved);
                        if (Imp_equipment_saved.EquipmentUnits != null)
                        {
                            // The count is checked again on the unit list returned with the saved
                            // equipment.
                            if (Imp_equipment_saved.EquipmentUnits.Count == 0)
                            {
                                ActiveLog.LogMessage("In SPIR: '" + AdvSpir.SpirDescrip +
                                    "', subequipment: '" + Imp_equipment_saved.EquipModel + " - " + Imp_equipment_saved.EquipType +
                                    "' contains no number of units. Therefore this equipment will not be imported");
                                objectprocessed += Imp_equipment_saved.Spareparts.Count;
                                Imp_equipment_saved = null;
                            }
                            else
                            {
                                // Same parent-unit linking as the text import, plus recording each
                                // unit in OldEquipUnits.
                                if (BOFunctions.CheckParentTags(Imp_parent_eqpt.EquipmentUnits))
                                {
                                    foreach (Espir_Properties.EquipUnit eqUnit in Imp_equipment_saved.EquipmentUnits)
                                    {
                                        eqUnit.SpirEquipID = Imp_equipment_saved.SpirEquipID;
                                        eqUnit.IsNew = true;
                                        eqUnit.ParentID = BOFunctions.GetParentEquipUnit(Imp_parent_eqpt, eqUnit, OldEquipUnits);
                                        if (!OldEquipUnits.ContainsKey(eqUnit.SerialID))
                                        {
                                            OldEquipUnits.Add(eqUnit.SerialID, eqUnit);
                                        }
                                    }
                                }
                                else
                                {
                                    Imp_equipment_saved.EquipmentUnits = BOFunctions.CreateParentTags(Imp_parent_eqpt, Imp_equipment_saved);
                                    foreach (Espir_Properties.EquipUnit eqUnit in Imp_equipment_saved.EquipmentUnits)
                                    {
                                        eqUnit.SpirEquipID = Imp_equipment_saved.SpirEquipID;
                                        eqUnit.IsNew = true;
                                        if (!OldEquipUnits.ContainsKey(eqUnit.SerialID))
                                        {
                                            OldEquipUnits.Add(eqUnit.SerialID, eqUnit);
                                        }
                                    }
                                }
                                Imp_equipment_saved.EquipmentUnits = equipUnitBus.SaveEquipmentUnits(Imp_equipment_saved.EquipmentUnits);
                            }
                        }
                    }
                    if (Imp_equipment_saved != null && Imp_equipment_saved.Spareparts != null)
                    {
                        foreach (Espir_Properties.SP mySparepart in Imp_equipment_saved.Spareparts)
                        {
                            ProcessBusinessObjectsAdvisorXML(mySparepart, Imp_equipment_saved, skipSPIRWithDuplicatePoNr);
                        }
                    }
                    if (Imp_equipment_saved != null && Imp_equipment_saved.SubEquipment != null)
                    {
                        foreach (Espir_Properties.Equipment Imp_sub_equipment in Imp_equipment_saved.SubEquipment)
                        {
                            ProcessBusinessObjectsAdvisorXML(Imp_sub_equipment, Imp_equipment_saved, skipSPIRWithDuplicatePoNr);
                        }
                    }
                }

                // An unknown measure is replaced by EA. An unknown currency is logged and the part
                // is not saved, but SaveImportedSAPMMDescription still runs with the IDs the
                // object holds. For a known currency, LeadTime is cleared and SAPMMArtNo is padded
                // before the save.
                if (type_object.Name == "SP")
                {
                    Espir_Properties.SP Imp_sparepart = Imp_object as Espir_Properties.SP;
                    Imp_sparepart.IsNew = true;
                    // Same translation for the spare part's supplier company.
                    DataRow[] companyRows = importXML.ExpCompany.Select("COMPANYID='" + Imp_sparepart.SpareSupplier.CompanyID + "'");
                    Imp_sparepart.SpareSupplier.CompanyID = ProcessCompanyBuffered(companyRows[0]["NAME"].ToString(),
                        companyRows[0]["ADDRESS1"].ToString(),
                        companyRows[0]["ADDRESS2"].ToString(),
                        companyRows[0]["ADDRESS3"].ToString(),
                        companyRows[0]["Fax"].ToString(),
                        companyRows[0]["FOCALPOINT"].ToString(),
                        companyRows[0]["COUNTRY"].ToString(),
                        companyRows[0]["Phone"].ToString(),
                        companyRows[0]["EMAIL"].ToString(),
                        companyRows[0]["SupplierCode"].ToString());
                    if (dvMeasure.Find(Imp_sparepart.SpareParts.Measure) == -1)
                    {
                        AddToActiveLog("Measure does not exist. Please contact the E-SPIR helpdesk or remove measure code '"
                            + Imp_sparepart.SpareParts.Measure + "' from spare part. The spare part is now imported with measure code EA.");
                        Imp_sparepart.SpareParts.Measure = "EA";
                    }
                    if (dvCurrency.Find(Imp_sparepart.SpareSupplier.Currency) == -1)
                    {
                        AddToActiveLog("Currency '" + Imp_sparepart.SpareSupplier.Currency + "' does not exist. Please contact the E-SPIR helpdesk or select a different currency.");
                    }
                    else
                    {
                        Imp_sparepart.SpareSupplier.LeadTime = 0;
                        Imp_sparepart.SpareParts.SAPMMArtNo = sparePartBus.AddZerosToSAPMMArtNo(Imp_sparepart.SpareParts.SAPMMArtNo);
                        int roleCode = baseTables.GetRoleCode(AdvSpir.UserCode);
                        Imp_sparepart = SaveImportedAdvisorSparePart(Imp_sparepart, AdvSpir.SpirID, roleCode, (Imp_object_Parent as Espir_Properties.Equipment).SpirEquipID);
                    }
                    // Uses the IDs assigned by SaveImportedAdvisorSparePart; a null description is
                    // ignored.
                    SaveImportedSAPMMDescription(Imp_sparepart.SpareAdvices.SAPMMDescription, Imp_sparepart.SpareAdvices.SpirID, Imp_sparepart.SpareParts.SparepartID);
                }
            }
            catch (Exception)
            {
                AddToActiveLog("ERROR: there was a problem importing SPIR");
            }
        }
        #endregion

        /// <summary>
        /// Writes an imported description after setting its spare-part ID, SPIR ID and the shared
        /// configuration, using DatabaseBus.GetDatabase. A null description does nothing.
        /// </summary>
        private void SaveImportedSAPMMDescription(SAPMMDescription description, int spirId, int sparePartId)
        {
            if (description == null)
                return;
            
            description.SetSparePartId(sparePartId);
            description.SetSpirId(spirId);
            description.Configuration = SAPMMDescriptionConfiguration.GetInstance();
            description.Save(DatabaseBus.GetDatabase());
        }

        /// <summary>
        /// Appends the result counts to the builder in place; callers use the builder and ignore
        /// the returned string. With nrofSpirs 5 and numberOfSkippedSpirs 2, it reports 3 imported
        /// and 2 skipped. The renamed count is shown only when nothing was skipped and
        /// multipleImport is set.
        /// </summary>
        private string CompleteStatusMessage(StringBuilder statusMessage)
        {
            statusMessage.AppendLine();
            statusMessage.AppendFormat("{0} SPIRs have been successfully imported.", nrofSpirs - numberOfSkippedSpirs);
            statusMessage.AppendLine();
            if (numberOfSkippedSpirs > 0)
            {
                statusMessage.AppendFormat("{0} SPIRs have been skipped because of a duplicate PO number in the project.", numberOfSkippedSpirs);
            }
            else if (multipleImport)
            {
                statusMessage.AppendFormat("{0} SPIRs have been renamed with a, b, c, ... suffix because of duplicate PO number in the project.", numberOfRenamedSpirPO);
            }
            return statusMessage.ToString();
        }

        /// <summary>
        /// Uses Role and SequenceNo from the first row of the SPIR's stored user role to find the
        /// matching user role in this project. Returns null when the SPIR carries no rows.
        /// </summary>
        private DataTable GetMatchedUserRole(DataTable spirUserRole, string projectCode)
        {
            DataTable matchedUserRole = null;
            if (spirUserRole != null && spirUserRole.Rows != null && spirUserRole.Rows.Count > 0)
            {
                string role = spirUserRole.Rows[0]["Role"].ToString();
                int sequenceNo = Convert.ToInt32(spirUserRole.Rows[0]["SequenceNo"]);
                matchedUserRole = baseTableBus.GetUserRole(projectCode, role, sequenceNo);
            }
            return matchedUserRole;
        }

        #region Logging
        /// <summary>
        /// Only the last row of the duplicates table is written to the log.
        /// </summary>
        private void LogDuplicates(DataTable Duplicates)
        {
            DataRow dr = Duplicates.Rows[Duplicates.Rows.Count - 1];
            this.AddToActiveLog("---------------------------------------------------------------------------------------------");
            this.AddToActiveLog("ATTENTION: Possible duplicate item imported. ");
            this.AddToActiveLog("SparePart Description: " + dr["SpareDescr"]);
            this.AddToActiveLog("Advisor Article Number: " + dr["AdvArtNo"]);
            this.AddToActiveLog("Manufacturer: " + dr["Manufact"]);
            this.AddToActiveLog("Manufacturer Order Number: " + dr["ManufactOrderNo"]);
            this.AddToActiveLog("Supplier Order Number: " + dr["SupplOrderNumb"]);
            this.AddToActiveLog("Company Name: " + dr["Name"]);
            this.AddToActiveLog("Minimal Stock: " + dr["MinimalStock"]);
            this.AddToActiveLog("---------------------------------------------------------------------------------------------");
        }
		
        /// <summary>
        /// Logs a block naming the part's description, article number and manufacturer order
        /// number; a null part logs nothing.
        /// </summary>
        private void LogPossibleDuplicateSAPItem(Espir_Properties.Sparepart sparepart)
        {
            if (sparepart == null)
            {
                return;
            }

            this.AddToActiveLog("---------------------------------------------------------------------------------------------");
            this.AddToActiveLog("ATTENTION: Possible duplicate SAP item found. ");
            this.AddToActiveLog(string.Format("SparePart Description: {0}", sparepart.SpareDescr));
            this.AddToActiveLog(string.Format("Advisor Article Number: {0}", sparepart.AdvArtNo));
            this.AddToActiveLog(string.Format("Part Number: {0}", sparepart.ManuFactOrderNo));
            AddToActiveLog("---------------------------------------------------------------------------------------------");
        
        }
        #endregion
        #region Procces Buffered
        /// <summary>
        /// Returns a company ID, matching buffered rows on the name cleaned to 30 characters and,
        /// when one is given, the focal point. On a miss it calls ProcessCompany and reloads the
        /// buffer. If the reload has no more rows than before, ProcessCompany's ID is returned;
        /// otherwise the method runs again so the new row is found in the buffer. For example, a
        /// new supplier grows the buffer from 120 to 121 rows, and the second pass returns that
        /// row's CompanyID.
        /// </summary>
        protected internal int ProcessCompanyBuffered(string strName,string strAddress1,string strAddress2,string strAddress3,string strFax,string strFocalPoint,string strCountry,string strPhone,string strEmail,string strSupplierCode)
        {
            // BOFunctions.Clean with 30 gives the form compared against the cleanname column.
            string strCleanName = BOFunctions.Clean(strName, 30);  
            long oldcount = CompaniesBuffered.Rows.Count;
            if (strFocalPoint != string.Empty)
            {
                // Single quotes in the focal point are doubled for the filter expression.
                CompaniesBuffered.DefaultView.RowFilter = "cleanname = '" + strCleanName + "' AND FocalPoint ='" + strFocalPoint.Replace("'", "''") + "'";
            }
            else
            {
                CompaniesBuffered.DefaultView.RowFilter = "cleanname = '" + strCleanName + "'";
            }

            if (CompaniesBuffered.DefaultView.Count > 0)
            {
                // When several companies share the name and focal point, the first matching row
                // wins.
                return Convert.ToInt32(CompaniesBuffered.DefaultView[0]["CompanyID"].ToString());
            }
            else
            {
                int CompanyID = baseTableBus.ProcessCompany(strName
                                            , strAddress1
                                            , strAddress2
                                            , strAddress3
                                            , strFax
                                            , strFocalPoint
                                            , strCountry
                                            , strPhone
                                            , strEmail
                                            , strCleanName
                                            , strSupplierCode);
                CompaniesBuffered = baseTables.Company.Copy();
                if (oldcount == CompaniesBuffered.Rows.Count) //no new company was added
                {
                    return CompanyID;
                }
                else
                {
                    return ProcessCompanyBuffered(strName
                                            , strAddress1
                                            , strAddress2
                                            , strAddress3
                                            , strFax
                                            , strFocalPoint
                                            , strCountry
                                            , strPhone
                                            , strEmail
                                            , strSupplierCode);
                }
            }
        }
        /// <summary>
        /// Same match as ProcessCompanyBuffered, but against a fresh copy of the company table and
        /// without inserting. Returns 0 when nothing matches.
        /// </summary>
        protected internal int FindCompanyID(string strName, string strFocalPoint)
        {
            DataTable dtCheckCompany = baseTables.Company.Copy();
            string strCleanName = BOFunctions.Clean(strName, 30);
            if (strFocalPoint != string.Empty)
            {
                dtCheckCompany.DefaultView.RowFilter = "cleanname = '" + strCleanName + "' AND FocalPoint ='" + strFocalPoint.Replace("'", "''") + "'";
            }
            else
            {
                dtCheckCompany.DefaultView.RowFilter = "cleanname = '" + strCleanName + "'";
            }

            if (dtCheckCompany.DefaultView.Count > 0)
            {
                return Convert.ToInt32(dtCheckCompany.DefaultView[0]["CompanyID"].ToString());
            }
            else
                return 0;
        }
        /// <summary>
        /// Registers a supplier code with its abbreviated and full name; blank codes are ignored.
        /// An existing code keeps its stored names. If the names differ, one log entry per code
        /// says the company or manufacturer is linked to the stored supplier. A new code is
        /// inserted and the buffer is reloaded.
        /// </summary>
        private void ProcessAbbrevSupplBuffered(string SupplierCode, string FullName, string AbbrevName, string CompanyName, bool isCompanyTable)
        {
			if  (string.IsNullOrWhiteSpace(SupplierCode))
				return;

                AbbrevNameBuffered.DefaultView.RowFilter = "SupplCode = '" + SupplierCode + "'";

                if (AbbrevNameBuffered.DefaultView.Count > 0)
                {
                    string strFullname = AbbrevNameBuffered.DefaultView[0]["Fullname"].ToString();
                    string strAbbrevName = AbbrevNameBuffered.DefaultView[0]["AbbrevSupplName"].ToString();

                    // The mismatch note is written once per supplier code, tracked in
                    // AbbrevNameLogged.
                    if ((strFullname != FullName || strAbbrevName != AbbrevName) && !AbbrevNameLogged.ContainsKey(SupplierCode))
                    {
                        if (isCompanyTable)
                        {
                            this.AddToActiveLog("Supplier Code '" + SupplierCode + "' already exists in the database, therefore supplier '" + CompanyName + "' is not added to the database. The company '" +
                            CompanyName + "' is automatically linked to supplier " + strFullname + "'");
                        }
                        else //for manufacturers
                        {
                            this.AddToActiveLog("Supplier Code '" + SupplierCode + "' already exists in the database, therefore original manufacturer '" + CompanyName + "' is not added to the database. The manufacturer '" +
                            CompanyName + "' is automatically linked to supplier " + strFullname + "'");
                        }
                        AbbrevNameLogged.Add(SupplierCode, FullName);
                    }
                }
                else
                {
                    // Reloading makes the new code visible to the next lookup in this import.
                    baseTableBus.InsertAbbrevSuppl(SupplierCode, AbbrevName, FullName);
                    AbbrevNameBuffered = baseTables.Abbrevsuppl.Copy();
                    // Errors while logging the addition are ignored.
                    try
                    {
                        this.AddToActiveLog("Supplier Code '" + SupplierCode + "' with abbreviated name '" + AbbrevName + "' and full name '" + FullName + "' has been added to the database.");
                    }
                    catch { }
                }
        }
        /// <summary>
        /// Registers an object type. An existing type keeps its stored text, and a differing text
        /// is logged once per type. A new type is inserted and the buffer is reloaded.
        /// </summary>
        private void ProcessObjectTypeBuffered(string ObjType, string ObjText)
        {
			if  (string.IsNullOrWhiteSpace(ObjType))
				return;
            
                ObjectTypeBuffered.DefaultView.RowFilter = "ObjType = '" + ObjType + "'";
                if (ObjectTypeBuffered.DefaultView.Count > 0)
                {
                    string strObjText = ObjectTypeBuffered.DefaultView[0]["ObjText"].ToString();
                    if (strObjText != ObjText && !ObjectTypeLogged.ContainsKey(ObjType))
                    {
                        this.AddToActiveLog("The Object Type '" + ObjType + "' contains text '" + strObjText +
                        "' in your database and text '" + ObjText + "' in the imported file. If you want to use the imported text it has to be changed manually.");
                        ObjectTypeLogged.Add(ObjType, ObjText);
                    }
                }
                else 
                {
                    baseTableBus.InsertObjectType(ObjType, ObjText);
                    ObjectTypeBuffered = baseTables.ObjectType.Copy();
                    try
                    {
                        this.AddToActiveLog("Object type '" + ObjType + "' with text '" + ObjText + "' has been added to the database.");
                    }
                    catch { }
                }
        }
        /// <summary>
        /// Same pattern for classification codes: stored descriptions win, differences are logged
        /// once per code, and new codes are inserted.
        /// </summary>
        private void ProcessClassifCodeBuffered(string ClassifCode, string ClassifCodeDescr)
        {
			if  (string.IsNullOrWhiteSpace(ClassifCode))
				return;
            
                ClassifCodeBuffered.DefaultView.RowFilter = "CLASSIFCODE = '" + ClassifCode + "'";
                if (ClassifCodeBuffered.DefaultView.Count > 0)
                {
                    string strClassifDesc = ClassifCodeBuffered.DefaultView[0]["CLASSIFDESCR"].ToString();
                    if (strClassifDesc != ClassifCodeDescr && !ClassifCodeLogged.ContainsKey(ClassifCode))
                    {
                        this.AddToActiveLog("The ClassifCode '" + ClassifCode + "' contains text '" + strClassifDesc +
                        "' in your database and text '" + ClassifCodeDescr + "' in the imported file. If you want to use the imported text it has to be changed manually.");
                        ClassifCodeLogged.Add(ClassifCode, ClassifCodeDescr);
                    }
                }
                else
                {
                    baseTableBus.InsertClassifCode(ClassifCode, ClassifCodeDescr);
                    ClassifCodeBuffered = baseTables.Classif.Copy();
                    try
                    {
                        this.AddToActiveLog("Classification code '" + ClassifCode + "' with description '" + ClassifCodeDescr + "' has been added to the database.");
                    }
                    catch { }

                }
        }
        /// <summary>
        /// Registers a type indicator, treating an empty ID as ".". Existing indicators are left
        /// alone, and their descriptions are not compared.
        /// </summary>
        private void ProcessTypeIndicatorBuffered(string strTypeIndID, string strTypeIndicatorDesc)
        {
            if (strTypeIndID == string.Empty)
            {
                strTypeIndID = ".";
            }
            TypeIndicatorBuffered.DefaultView.RowFilter = "Index = '" + strTypeIndID + "'";
            if (TypeIndicatorBuffered.DefaultView.Count == 0)
            {
                baseTableBus.InsertTypeIndicator(strTypeIndID, strTypeIndicatorDesc);
                TypeIndicatorBuffered = baseTables.TypeIndicator.Copy();
                try { this.AddToActiveLog("Type Indicator '" + strTypeIndID + "' with description '" + strTypeIndicatorDesc + "' has been added to the database."); }
                catch { }
            }
        }
        /// <summary>
        /// Registers an original manufacturer by company name, doubling quotes in the filter; an
        /// empty name is ignored.
        /// </summary>
        private void ProcessOrgSpareManufBuffered(string strManufact, string strSupplCodeOrigEqptMfr)
        {
            if (strManufact == string.Empty)
            {
                return;
            }

            OrigSpareManufBuffered.DefaultView.RowFilter = "CompanyName = '" + strManufact.Replace("'", "''") + "'";
            if (OrigSpareManufBuffered.DefaultView.Count == 0)
            {
                baseTableBus.InsertOriginalSpareManufacturer(strManufact, strSupplCodeOrigEqptMfr);
                OrigSpareManufBuffered = baseTables.OrigSpareManuf.Copy();
                try 
                {
                    if (strSupplCodeOrigEqptMfr == string.Empty)
                        this.AddToActiveLog("Original Manufacturer '" + strManufact + "' has been added to the database.");
                    else
                        this.AddToActiveLog("Original Manufacturer '" + strManufact + "' with Supplier Code '" + strSupplCodeOrigEqptMfr + "' has been added to the database."); 
                }
                catch { }
            }
        }
        /// <summary>
        /// Registers a material group, turning an empty code into "."; existing groups are left
        /// alone.
        /// </summary>
        private void ProcessMaterialIDBuffered(string MaterialgroupCode, string groupCodeDescr)
        {
            if (MaterialgroupCode == string.Empty)
            {
                MaterialgroupCode = ".";
            }
            MaterialBuffered.DefaultView.RowFilter = "GroupCode = '" + MaterialgroupCode + "'";
            if (MaterialBuffered.DefaultView.Count == 0)
            {
                baseTableBus.InsertMaterial(MaterialgroupCode, groupCodeDescr);
                MaterialBuffered = baseTables.Material.Copy();
                try
                {
                    this.AddToActiveLog("Material group '" + MaterialgroupCode + "' with description '" + groupCodeDescr +
                        "' has been added to the database.");
                }
                catch { }
            }
        }
        #endregion
    }
}

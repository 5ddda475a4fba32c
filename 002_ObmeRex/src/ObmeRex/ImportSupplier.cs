/*
 * Imports a supplier SPIR into the database, either from a delimited text file
 * (StartImportSupplier) or from an XML export (StartImportSupplierXML). The text path reads the
 * rows into a DataTable and dispatches each one on its record code to build a single Spir tree in
 * memory; ProcessBusinessObjectsSupplier then walks that tree depth-first and saves it. The XML
 * path deserializes a list of Spir trees, registers the exported companies first, and saves each
 * tree through ProcessBusinessObjectsSupplierXML. Both paths rely on instance state that the Start
 * method sets up before anything else runs: buffered copies of the company and
 * original-manufacturer tables, sorted measure and currency views, a log file next to the input,
 * unit tables keyed by SerialID, and progress counters. Progress and user questions go out through
 * raised progress and decision events.
 */
using System;
using System.Globalization;
using System.Data;
using System.Collections;
using System.IO;
using Espir_Properties;
using Espir_Data;
using Rentetix.Loggers;
using System.Windows.Forms;

namespace ObmeRex
{
    /// <summary>
    /// An instance keeps per-run state in its fields, and the hashtables below are filled but never
    /// cleared in this class. Each import should therefore start from a fresh instance.
    /// </summary>
    public class ImportSupplier : BaseBus
    {
        /// <summary>
        /// These helpers are static, so every ImportSupplier instance shares them. That includes
        /// the ActiveLog that each Start method assigns to spirBus and baseTableBus, so the most
        /// recent run decides where their messages go.
        /// </summary>
        private static BaseTablesBus baseTableBus = new BaseTablesBus();
        private static BaseTables baseTables = new Espir_Data.BaseTables();
        private static SpirBus spirBus = new SpirBus();
        private static SpareSupplierBus spareSupplierBus = new SpareSupplierBus();
        private static SpareSpirEquipBus spareSpirEquipBus = new SpareSpirEquipBus();
        private static EquipmentBus equipmentBus = new ObmeRex.EquipmentBus();
        private static EquipUnitBus equipUnitBus = new ObmeRex.EquipUnitBus();
        private static SPBus spBus = new ObmeRex.SPBus();
        private static SparePartBus sparePartBus = new SparePartBus();
        private static SpareAdviceData spareAdviceData = new Espir_Data.SpareAdviceData();
        private static Espir_Data.ProjectData projectData = new Espir_Data.ProjectData();

        // BaseTable buffers.
        private DataView dvMeasure;
        /// <summary>
        /// Sorted on ISOCODE, so Find(isoCode) can locate a currency. Find returns -1 for a code
        /// that is not in the table, and callers treat that as an unknown currency.
        /// </summary>
        private DataView dvCurrency;
        
        /// <summary>
        /// Set by the Start methods. ProcessSpirInfo copies it onto the Spir it builds, so the text
        /// rows never decide the project.
        /// </summary>
        private string ProjectCode;
        /// <summary>
        /// Progress maximum for the current SPIR. ProcessSparePartInfo adds the objects created per
        /// row, and the XML path recounts it per SPIR with CountObjectSpir.
        /// </summary>
        private int objectcount;
        /// <summary>
        /// Number of tree nodes visited so far. It is shown before it is incremented, so the first
        /// progress message reads 0/n.
        /// </summary>
        private int objectprocessed;
        private int nrofSpirs;
        /// <summary>
        /// Numerator of the SPIR counter in the XML progress text. It is only ever incremented in
        /// this class.
        /// </summary>
        private int currentspir;
       
        /// <summary>
        /// Set to true when the user confirms the abort question while resolving a duplicate
        /// purchase order. After that, the XML loop writes no history record.
        /// </summary>
        public bool Cancel = false;

        /// <summary>
        /// Shared text for dialogs and log lines. Several methods overwrite it before each raised
        /// decision.
        /// </summary>
        private String message;

        /// <summary>
        /// Rows parsed from the text file. Column 0 of each row holds the record code that drives
        /// the dispatch in StartImportSupplier.
        /// </summary>
        private DataTable dtImported;
        /// <summary>
        /// Working copy of the Company table. Filtering its DefaultView does not disturb the shared
        /// baseTables.Company, and it is replaced by a fresh copy after every insert.
        /// </summary>
        private DataTable CompaniesBuffered;
        /// <summary>
        /// Working copy of the original-manufacturer table. It is used the same way: filtered by
        /// name, and replaced after an insert.
        /// </summary>
        private DataTable OrigSpareManufBuffered;

        //File Events.
        ProgressEventArgs process;
        /// <summary>
        /// After RaiseDecisionEvent, the code reads Answer and TextBoxText back from this object.
        /// Handlers are expected to fill those in before returning.
        /// </summary>
        DecisionEventArgs Decision;

        private DateTime PreviousMeasurement;

        /// <summary>
        /// Kept as a field because ProcessBusinessObjectsSupplierXML resolves the exporter's
        /// company ids through its ExpCompany table while recursing.
        /// </summary>
        private Espir_Properties.ExportSpir importXML;

        //Supplier SPIR properties.
        Spir SupplSpir;
        /// <summary>
        /// Project-level values from the "0010" row, together with strLastRevision from the "0020"
        /// row. They are held here until a successful text import writes them into the history
        /// record.
        /// </summary>
        private string strPlantNo = string.Empty;
        private string strPlant = string.Empty;
        private string strProjectName = string.Empty;
        private string strOperating = string.Empty;
        /// <summary>
        /// Stored already divided by 1000 (see ProcessProjectInfo).
        /// </summary>
        private double dblCurrency;
        private string strCurrency = string.Empty;
        private string strReason = string.Empty;
        private string strPurchase = string.Empty;
        private string strLastRevision = string.Empty;

        /// <summary>
        /// Units as read from the source, keyed by SerialID, where the first unit seen for a key
        /// wins. GetParentEquipUnit looks up a sub-equipment unit's parent in this table.
        /// </summary>
        private Hashtable OldEquipUnits = new Hashtable();
        /// <summary>
        /// Units returned by SaveEquipmentUnits in the text path, keyed by SerialID. Hashtable.Add
        /// throws ArgumentException when a SerialID is already present.
        /// </summary>
        private Hashtable NewEquipUnits = new Hashtable();
        private Hashtable SPObjectsSaved = new Hashtable();


        /// <summary>
        /// Runs a complete text-file import and returns the path of the log file. spirID receives
        /// the saved SPIR id only when the tree was saved without error; otherwise it stays 0.
        /// Nothing is written to the database until every row has been parsed, so a damaged or
        /// rejected row ends the import with no data saved. Exceptions raised outside the inner
        /// save block propagate to the caller.
        /// </summary>
        public string StartImportSupplier(string path, string Project_Code, long UserCode, long roleCode, out int spirID)
        {
            // Set first, so every early return reports 0.
            spirID = 0;
            bool Success = false;

            process = new ProgressEventArgs("", "Reading asci file...", "", 0, 0, 0, 0, true);
            RaiseProgressEvent(process);

            String ErrorMessage = string.Empty;  
            Spir mySPIR = null;
            int lineNum = 0;
            // Never changed in this method, so the history record always receives an estimate of
            // 0.
            double EstOverall = 0;

            //Buffered Tables.
            CompaniesBuffered = baseTables.Company.Copy();
            // Copies are taken so that the RowFilter calls in the buffered lookups work on private
            // tables rather than the shared ones.
            OrigSpareManufBuffered = baseTables.OrigSpareManuf.Copy();

            //Store projectcode.
            ProjectCode = Project_Code;
            
            //Create filters for measures.
            dvMeasure = baseTableBus.GetUnitsOfMeasure().DefaultView;
            // Find only works on a sorted view. Here the sort is set on the default view of the
            // table returned by GetUnitsOfMeasure itself.
            dvMeasure.Sort = "MEASURECODE";

            //Create filters for currencies.
            dvCurrency = baseTables.Currency.Copy().DefaultView;
            dvCurrency.Sort = "ISOCODE";
           
            //Start logging foes here.
            if (File.Exists(path + ".log"))
            {
                // The log path is the input path with ".log" appended; for example, "parts.txt"
                // becomes "parts.txt.log". Deleting it first gives every run a fresh log.
                File.Delete(path + ".log");
            }
			            
            ActiveLog = new FileLogger(path + ".log");
            ActiveLog.LogMessage("Import Supplier SPIR");
            // The two data helpers write to the same log file, so their messages are mixed in with
            // this import's own lines.
            spirBus.ActiveLog = ActiveLog;
            baseTableBus.ActiveLog = ActiveLog;

            // ParseToDataTable reads the whole stream. The reader is disposed before any row is
            // processed.
            using (StreamReader streamreader = new StreamReader(path))
            {
                dtImported = BOFunctions.ParseToDataTable(streamreader.BaseStream);
            }
            
            try
            {
                // Rows are handled in file order, and mySPIR is threaded through the calls. A
                // "0010" row creates a new Spir and replaces whatever was built before it. "0020"
                // fills in the header and creates a Spir if none exists yet. Each "0030" row adds
                // nodes to the tree.
                foreach (DataRow dr in dtImported.Rows)
                {
                    lineNum = lineNum + 1;
                    process = new ProgressEventArgs("", "Processing row " + lineNum + "/" + dtImported.Rows.Count, "", 0, dtImported.Rows.Count, 0, 0, false);
                    process.Status1 = lineNum;
                    RaiseProgressEvent(process);

                    // Any record code other than the four listed aborts the whole import after a
                    // dialog and a log line.
                    switch (dr[0].ToString())
                    {

                        case "0001":
                            // ProcessFileInfo has already logged the problem and raised the
                            // dialog, so the method only needs to return the log path here.
                            if (!ProcessFileInfo(dr)) return ActiveLog.LogFileLocation;
                            break;
                        case "0010":
                            mySPIR = ProcessProjectInfo(dr);
                            break;
                        case "0020":
                            mySPIR = ProcessSpirInfo(dr, mySPIR);
                            break;
                        case "0030":
                            mySPIR = ProcessSparePartInfo(dr, mySPIR);
                            break;
                        default:
                            message = "The import file is damaged" + Environment.NewLine + "Row: " + lineNum + " is corrupt.";
                            Decision = new DecisionEventArgs("Import Supplier SPIR", message, DecisionEventArgs.CYButtons.OK);
                            RaiseDecisionEvent(Decision);
                            AddToActiveLog("Row: " + lineNum + " of the import file is damaged.");
                            return ActiveLog.LogFileLocation;
                    }
                }

                PreviousMeasurement = System.DateTime.Now;

                // If the file held only a "0001" row, mySPIR is still null at this point. The
                // resulting NullReferenceException leaves through the outer catch, which rethrows
                // it.
                mySPIR.UserCode = UserCode;

                bool error = false;
                try
                {
                    // Walks and saves the whole tree. It returns false when the user aborted at
                    // the purchase-order prompt or the Spir has no Equipments list. Results from
                    // deeper levels do not reach this value.
                    Success = ProcessBusinessObjectsSupplier(mySPIR, null);
                    if (Success)
                    {
                        // Runs only after a successful save, because it works on the SpirID
                        // assigned by that save.
                        sparePartBus.AutoCodeEmptyArticleNumbers(mySPIR.SpirID, mySPIR.ProjectCode);
                        string DescrPL = baseTableBus.getUserDescr(mySPIR.ProjectCode, UserCode, mySPIR.SpirID, false);
                        string DescrRole = baseTableBus.getRoleDescription(roleCode);
                        string DescrUser = baseTableBus.GetUserName(mySPIR.ProjectCode, UserCode);
                        // The progress text is "Received by" followed directly by the two
                        // descriptions, with no separator between them.
                        baseTables.UpdateProgress("Received by" +
                            DescrPL + DescrUser, mySPIR.SpirID, DescrRole);
                        spirID = mySPIR.SpirID;
                    }
                    else
                    {
                        // Clearing mySPIR also suppresses the history record below.
                        mySPIR = null;
                    }
                }
                catch (Exception err)
                {
                    ErrorMessage = err.Message;
                    error = true;
                    AddToActiveLog("ERROR OCCURRED: " + err.Message);
                    // An exception during the save is logged and turned into the error dialog
                    // further down, instead of propagating.
                    mySPIR = null;
                }

                // The history record is written only when the tree was saved without an exception
                // and without a false result.
                if (mySPIR != null)
                {
                    baseTableBus.InsertOrUpdateHistSpir(DateTime.Now, strReason, strLastRevision,
                                                strCurrency, dblCurrency, strProjectName, strOperating,
                                                strPlant, EstOverall, mySPIR.SpirID, strPlantNo);
                }
                // Reached on every path that gets past the row loop, whether or not the save
                // succeeded.
                baseTables.ResetTypeIndicatorBuffer();

                AddToActiveLog("End of file");

                // When the save returned false without an exception the message stays empty. An
                // exception is reported in the error branch below.
                if (!Success && !error)
                {
                    message = ErrorMessage;
                }
                else if (!error)
                {
                    // The success summary reports lineNum, which at this point equals the number
                    // of rows in dtImported.
                    message = "Import supplier SPIR completed." + Environment.NewLine
                                 + "Rows read from file:      " + lineNum;
                    Decision = new DecisionEventArgs("Import Supplier SPIR", message,
                                            DecisionEventArgs.CYButtons.OK,
                                            DecisionEventArgs.CYIcons.Information);
                    RaiseDecisionEvent(Decision);
                }
                else
                {
                    // The error dialog does not include the exception text; that text goes only to
                    // the log.
                    message = "There was an error while importing the supplier SPIR" + Environment.NewLine
                                + "Rows read from file:      " + lineNum;
                    Decision = new DecisionEventArgs("Import Supplier SPIR", message,
                                         DecisionEventArgs.CYButtons.OK,
                                         DecisionEventArgs.CYIcons.Error);
                    RaiseDecisionEvent(Decision);
                }

                return ActiveLog.LogFileLocation;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Imports every SPIR in an XML export and returns the log path. NumberOfPaths is used only
        /// in the progress text. spirID ends up holding the id of the last SPIR the loop reached.
        /// Each SPIR is saved on its own, so a failure in one is logged and the loop moves on to
        /// the next.
        /// </summary>
        public string StartImportSupplierXML(string path, int NumberOfPaths, string Project_Code, long UserCode, long RoleCode, out int spirID)
        {
            double EstOverall = 0;

            // Set first, so every early return reports 0.
            spirID = 0;

            // Start new process bar.
            process = new ProgressEventArgs("", "Reading xml file...", "", 0, 0, 0, 0, true);
            RaiseProgressEvent(process);
            
            //BaseTable buffers.
            dvMeasure = baseTableBus.GetUnitsOfMeasure().Copy().DefaultView;
            // Unlike the text path, the measures table is copied before its view is sorted, so the
            // table returned by GetUnitsOfMeasure is left unchanged.
            dvMeasure.Sort = "MEASURECODE";
            dvCurrency = baseTables.Currency.Copy().DefaultView;
            dvCurrency.Sort = "ISOCODE";
            CompaniesBuffered = baseTables.Company.Copy();
            OrigSpareManufBuffered = baseTables.OrigSpareManuf.Copy();

            //Store projectcode.
            ProjectCode = Project_Code;
            //Start logging foes here.
            if (File.Exists(path + ".log"))
            {
                // The log file is named and reset the same way as in the text import.
                File.Delete(path + ".log");
            }
            
            ActiveLog = new FileLogger(path + ".log");
            ActiveLog.LogMessage("Import Supplier SPIR");
            spirBus.ActiveLog = ActiveLog;
            baseTableBus.ActiveLog = ActiveLog;

            //DataSets and other objects.
            importXML = new Espir_Properties.ExportSpir();

            try
            {
                // Any exception from deserialization is reported as an incorrect file and ends the
                // import with nothing saved.
                importXML = Espir_Properties.XMLFunctions.DeserializeObject(path);
            }
            catch
            {
                message = "Incorrect import file.";
                Decision = new DecisionEventArgs("Import Supplier SPIR", message, DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(Decision);
                AddToActiveLog("ERROR: wrong E-SPIR xml format");
                return ActiveLog.LogFileLocation;
            }

            // Check if version corresponds with the importfile version.
            if (importXML.HasNoVersionSet)
            {
                // Files without a version can still be advisor exports. When the deserialized flag
                // reads false, the raw text is scanned for a line containing both "BoolAdvisor"
                // and "true"; a line such as <BoolAdvisor>true</BoolAdvisor> matches. The
                // comparison is case-sensitive.
                if (!importXML.BoolAdvisor)
                {
                    bool advisor = false;
                    using (StreamReader streamreader = new StreamReader(path))
                    {
                        string str = null;
                        while ((str = streamreader.ReadLine()) != null)
                        {
                            if (str.Trim().Contains("BoolAdvisor") && str.Trim().Contains("true"))
                            {
                                advisor = true;
                                break;
                            }
                        }
                    }

                    if (advisor)
                    {
                        message = "The import file is not a Supplier xml file.";
                        Decision = new DecisionEventArgs("Import Supplier SPIR", message, DecisionEventArgs.CYButtons.OK);
                        RaiseDecisionEvent(Decision);
                        AddToActiveLog("The import file is not a Supplier xml file.");
                        return ActiveLog.LogFileLocation;
                    }
                }
            }
            else if (!IsImportFileSupported(importXML.EspirVersion))
            {
                // IsImportFileSupported has already raised the dialog and logged the version
                // range.
                return ActiveLog.LogFileLocation;
            }

            // This catches both versioned files whose flag deserialized as true and unversioned
            // files that passed the text scan with the flag set.
            if (importXML.BoolAdvisor == true)
            {
                message = "The import file is not a Supplier xml file.";
                Decision = new DecisionEventArgs("Import Supplier SPIR", message, DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(Decision);
                AddToActiveLog("The import file is not a Supplier xml file.");
                return ActiveLog.LogFileLocation;
            }

            //Get the list of spirs.
            Espir_Properties.SpirList SpirList = importXML.SpirList;

            //Check if there are any SPIRS
            if (SpirList.Count == 0)
            {
                // An empty list is only reported. Execution continues, the company tables are
                // still processed, the SPIR loop does nothing, and spirID stays 0.
                message = "The import file does not contain SPIRS.";
                Decision = new DecisionEventArgs("Import Supplier SPIR", message, DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(Decision);
                AddToActiveLog("ERROR: no SPIRS found in the import file");
            }

            //Process Company.
            process = new ProgressEventArgs("", "Checking basic information", "", 0, 0, 0, 0, true);
            RaiseProgressEvent(process);
            
            // Every exported company is registered in the local company table before any SPIR is
            // saved. The returned ids are discarded here; the per-object lookups later resolve
            // them again through the buffer.
            foreach (DataRow dr in importXML.ExpCompany.Rows)
            {
                ProcessCompanyBuffered(dr["Name"].ToString(), dr["ADDRESS1"].ToString(), dr["ADDRESS2"].ToString(),
                                       dr["ADDRESS3"].ToString(), dr["Fax"].ToString(), dr["FOCALPOINT"].ToString(),
                                       dr["COUNTRY"].ToString(), dr["Phone"].ToString(), dr["EMAIL"].ToString());
            }
            
            // Original manufacturers from the export are added to the local table when their exact
            // name is missing.
            foreach (DataRow dr in importXML.ExpOrigSpareManuf.Rows)
            {
                ProcessOrgSpareManufBuffered(dr["CompanyName"].ToString());
            }

            //Process SpirList.
            nrofSpirs = SpirList.Count;
            process = new ProgressEventArgs("", "Number of SPIRS:" + nrofSpirs, "", 0, 0, 0, 0, true);
            RaiseProgressEvent(process);
            
            foreach (Spir eSPIR in SpirList)
            {
                // An empty revision becomes "0.00", and a comma becomes a point. For example,
                // "1,5" is stored as "1.5", the same handling ProcessSpirInfo gives text files.
                if (eSPIR.LastRevision == String.Empty)
                {
                    eSPIR.LastRevision = "0.00";
                }
                // Replace faulty comma with point in order to format
                // decimal number corresponding to the rest of the system.
                if (eSPIR.LastRevision.Contains(","))
                {
                    eSPIR.LastRevision = eSPIR.LastRevision.Replace(',', '.');
                }

                // The counters are reset per SPIR, and CountObjectSpir sets objectcount to that
                // SPIR's object total, which is the progress maximum.
                objectcount = 0;
                objectprocessed = 0;
                BOFunctions.CountObjectSpir(eSPIR, ref objectcount);
                // The caller's project code and user replace whatever the file carried.
                eSPIR.ProjectCode = Project_Code;
                eSPIR.UserCode = UserCode;
                currentspir++;
                bool failed = false;
                
                try
                {
                    // The recursive save sets the SupplSpir field as it processes the root.
                    ProcessBusinessObjectsSupplierXML(eSPIR, null, NumberOfPaths);
                    // SupplSpir is null only when Save_impsupplSPir returned null after the user
                    // chose to abort. break then skips the history record, the spirID assignment
                    // and all remaining SPIRs.
                    if (SupplSpir == null) break;
                    sparePartBus.AutoCodeEmptyArticleNumbers(eSPIR.SpirID, eSPIR.ProjectCode);

                    string DescrPL = baseTableBus.getUserDescr(eSPIR.ProjectCode, UserCode, eSPIR.SpirID, false);
                    string DescrRole = baseTableBus.getRoleDescription(RoleCode);
                    string DescrUser = baseTableBus.GetUserName(eSPIR.ProjectCode, UserCode);
                    // The progress entry is written per SPIR, after its tree has been saved and
                    // its empty article numbers have been coded.
                    baseTables.UpdateProgress("Received by" +
                        DescrPL + DescrUser, eSPIR.SpirID, DescrRole);
                }
                catch (Exception err)
                {
                    // The error is logged and the loop continues with the next SPIR. The failed
                    // flag only suppresses this SPIR's history record.
                    AddToActiveLog("ERROR OCCURRED: " + err.Message);
                    failed = true;
                }

                // No history record is written once the user has aborted or the SPIR failed.
                if ((eSPIR != null) && (!Cancel) && (!failed))
                {
                    // The remarks come from the export as a whole (importXML.StrRemarks), while
                    // the other values come from the individual SPIR.
                    baseTableBus.InsertHistSpir(DateTime.Now, importXML.StrRemarks, eSPIR.LastRevision,
                                                eSPIR.StrIsocode, eSPIR.DblExchangerate, eSPIR.StrProjectname, eSPIR.StrOperating,
                                                eSPIR.StrPlant, EstOverall, eSPIR.SpirID, eSPIR.StrPlantnumber);
                }
                // Overwritten on each pass, so after the loop it holds the id from the last SPIR
                // processed, including a failed one.
                spirID = eSPIR.SpirID;
            }
            // Cleared once after all SPIRs, whatever their individual outcome.
            baseTables.ResetTypeIndicatorBuffer();

            AddToActiveLog("End of file");
            return ActiveLog.LogFileLocation;
        }

        /// <summary>
        /// Accepts a version inside the inclusive range from the oldest supported supplier file
        /// version to the current application version. A file exactly at either bound passes.
        /// Anything outside the range is reported before false is returned.
        /// </summary>
        private bool IsImportFileSupported(ESPIRVersion eSPIRVersion)
        {
            if ((eSPIRVersion.CompareTo(ESPIR_Environment.OldestSupportedSupplierFileVersion) >= 0) &&
                (eSPIRVersion.CompareTo(ESPIR_Environment.CurrentApplicationVersion) <= 0))
                return true;

            ReportUnsupportedVersion(eSPIRVersion);
            return false;
        }

        private void ReportUnsupportedVersion(ESPIRVersion unsupportedVersion)
        {
            // {0} is a line break, {1} and {2} are the bounds of the supported range, and {3} is
            // the file's version.
            string versionMessage = string.Format("The selected import file is not supported by this E-SPIR version.{0}"
                + "Currently supported versions: {1} - {2}.{0}"
                + "Version of import file: {3}"
                , Environment.NewLine
                , ESPIR_Environment.OldestSupportedSupplierFileVersion
                , ESPIR_Environment.CurrentApplicationVersion
                , unsupportedVersion);

            // The same text goes to the dialog and to the log.
            RaiseDecisionEvent(new DecisionEventArgs("Import Supplier SPIR", versionMessage, DecisionEventArgs.CYButtons.OK));
            AddToActiveLog(versionMessage);
        }

        /// <summary>
        /// Checks the "0001" header row. Column 1 holds a descriptive string, column 2 the version
        /// and column 3 the model. Only the codes 701, 801 and 901 are accepted; every handled
        /// rejection sets a message that is logged and shown here.
        /// </summary>
        protected internal bool ProcessFileInfo(DataRow dr)
        {
            string strRec = dr[0].ToString().Trim();
            string strOntwerper = dr[1].ToString().Trim();
            string strVersion = dr[2].ToString().Trim();
            string strModel = dr[3].ToString().Trim();
            bool result = false;

            try
            {
                // GetVersion returns 0 for an unreadable header. Otherwise it returns a code whose
                // last two digits are 01 for a supplier export or 02 for another kind of export.
                int version = GetVersion(strRec, strOntwerper, strVersion, strModel);
                switch (version)
                {
                    // Codes ending in 02 are rejected as not a supplier export. Codes ending in 01
                    // below 701 are rejected as too old, and 1001 is rejected as newer than the
                    // application.
                    case 0: message = "The selected import file is not valid E-SPIR file."; break;
                    case 301: message = "The selected import file is version 3 or older E-SPIR Supplier SPIR. You will not be able to import this file." + Environment.NewLine +
                                        "Please advice the supplier concerned to upgrade to the newer version of the E-SPIR Supplier program."; break;
                    case 302: message = "The selected import file is not an exported E-SPIR Supplier SPIR."; break;
                    case 401: message = "The selected import file is version 4 or older E-SPIR Supplier SPIR. You will not be able to import this file." + Environment.NewLine +
                                        "Please advice the supplier concerned to upgrade to the newer version of the E-SPIR Supplier program."; break;
                    case 402: message = "The selected import file is not an exported E-SPIR Supplier SPIR."; break;
                    case 501: message = "The selected import file is version 5 or older E-SPIR Supplier SPIR. You will not be able to import this file." + Environment.NewLine +
                                        "Please advice the supplier concerned to upgrade to the newer version of the E-SPIR Supplier program."; break;
                    case 502: message = "The selected import file is not an exported E-SPIR Supplier SPIR."; break;
                    case 601: message = "The selected import file is version 6 or older E-SPIR Supplier SPIR. You will not be able to import this file." + Environment.NewLine +
                                        "Please advice the supplier concerned to upgrade to the newer version of the E-SPIR Supplier program."; break;
                    case 602: message = "The selected import file is not an exported E-SPIR Supplier SPIR."; break;
                    case 701: result = true; break;
                    case 702: message = "The selected import file is not an exported E-SPIR Supplier SPIR."; break;
                    case 801: result = true; break;
                    case 802: message = "The selected import file is not an exported E-SPIR Supplier SPIR."; break;
                    case 901: result = true; break;
                    case 902: message = "The selected import file is not an exported E-SPIR Supplier SPIR."; break;

                    case 1001: message = "The selected import file is of a higher version then your application is. " + Environment.NewLine + 
                                         "You will have to upgrade to a new version before being able to import this file."; break;
                    case 1002: message = "The selected import file is not an exported E-SPIR Supplier SPIR."; break;
                }
            }
            catch
            {
                throw;
            }

            // Failures are logged and shown here, so StartImportSupplier only needs to return on
            // false.
            if (!result)
            {
                AddToActiveLog(message);
                Decision = new DecisionEventArgs("Import Supplier SPIR", message, DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(Decision);
            }
            return result;
        }

        /// <summary>
        /// Reads the "0010" row into the fields later used for the history record. It returns a new
        /// Spir carrying only the purchase order and original currency, which replaces any Spir
        /// built from earlier rows.
        /// </summary>
        public Spir ProcessProjectInfo(DataRow dr)
        {
            strPlantNo = dr[1].ToString().Trim();
            strPlant = dr[2].ToString().Trim();
            strProjectName = dr[3].ToString().Trim();
            strOperating = dr[4].ToString().Trim();
            // Parsed with the current culture. An unparsable value leaves 0, and the division then
            // yields 0.
            Double.TryParse(dr[5].ToString().Trim(), out dblCurrency);
            // The file carries the rate multiplied by 1000; for example, "1250" becomes 1.25.
            dblCurrency = dblCurrency / 1000;
            strCurrency = dr[6].ToString().Trim();
            strReason = dr[7].ToString().Trim();
            strPurchase = dr[8].ToString().Trim();

            return new Spir { PurchaseOrder = strPurchase, OrgCurrency = strCurrency };
        }

        /// <summary>
        /// Applies the "0020" header row to the Spir built so far. A new Spir is created when no
        /// "0010" row came first. Invalid values in the date or part-count columns throw, and the
        /// exception leaves StartImportSupplier.
        /// </summary>
        public Spir ProcessSpirInfo(DataRow dr, Spir SupplSpir)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;

            String SpirSupplierRef = dr[2].ToString().Trim();
            String SpirFocalPoint = dr[1].ToString().Trim();
            String SpirDescription = dr[3].ToString().Trim();

            String SpirRemarks = dr[4].ToString().Trim();
            // Parsed with the invariant culture, so the date layout does not depend on the machine
            // settings.
            DateTime SpirSubmitDateSuppl = Convert.ToDateTime(dr[5].ToString().Trim(), ci);
            strLastRevision = dr[6].ToString().Trim();
            String SpirID = dr[7].ToString().Trim();
            // Convert.ToInt32 throws on an empty or non-numeric part count.
            int SpirPartItems = Convert.ToInt32(dr[8].ToString().Trim());

            //Equipment company.
            string StrName = dr[9].ToString().Trim();
            // The company columns are not in parameter order: fax is column 13 and focal point 14,
            // before country (15), phone (16) and email (17).
            string StrAddress1 = dr[10].ToString().Trim();
            string StrAddress2 = dr[11].ToString().Trim();
            string StrAddress3 = dr[12].ToString().Trim();
            string StrCountry = dr[15].ToString().Trim();
            string StrPhone = dr[16].ToString().Trim();
            string StrFax = dr[13].ToString().Trim();
            string StrEmail = dr[17].ToString().Trim();
            string StrFocalPoint = dr[14].ToString().Trim();

            if (SupplSpir == null)
            {
                SupplSpir = new Spir();
            }

            // Replace faulty comma with point in order to format
            // decimal number corresponding to the rest of the system.
            if (strLastRevision.Contains(","))
            {
                // Same comma-to-point handling as the XML path, so "2,10" is stored as "2.10".
                strLastRevision = strLastRevision.Replace(',', '.');
            }

            SupplSpir.SpirDescrip = SpirDescription;
            SupplSpir.SubmitDateSuppl = SpirSubmitDateSuppl;
            SupplSpir.FocalPointSuppl = SpirFocalPoint;
            SupplSpir.SupplRef = SpirSupplierRef;
            SupplSpir.Remarks = SpirRemarks;
            SupplSpir.LastRevision = strLastRevision;
            SupplSpir.SpareItems = SpirPartItems;

            int iTmp = 0;
            // A supplier SPIR id that is not a whole number becomes 0.
            int.TryParse(SpirID, out iTmp);
            SupplSpir.SpirIDSuppl = iTmp;
            SupplSpir.IsNew = true;
            // Resolves or inserts the equipment supplier company and stores the local CompanyID.
            SupplSpir.EquipmSuppl = ProcessCompanyBuffered(StrName, StrAddress1, StrAddress2, StrAddress3,
                                                            StrFax, StrFocalPoint, StrCountry,
                                                            StrPhone, StrEmail);
            SupplSpir.IsNew = true;
            SupplSpir.ProjectCode = this.ProjectCode;
            return SupplSpir;
        }

        /// <summary>
        /// Turns one "0030" row into an Equipment, one EquipUnit and, when the row has a spare-part
        /// description, an SP. These are merged into the Spir through CreateTreeStructure. An
        /// unknown measure or currency ends the row early with the Spir unchanged, so that row's
        /// equipment and spare part are not added.
        /// </summary>
        public Spir ProcessSparePartInfo(DataRow dr, Spir SupplSpir)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            // Never assigned after this line, so every spare part from the text file gets a lead
            // time of 0.
            int iLeadTime = 0;
            int iNoPartsEquip = 0;

            // Equipment.
            String RecordType = dr[0].ToString().Trim();
            String EquipOrderRef = dr[1].ToString().Trim();
            String NumberUnits = dr[2].ToString().Trim();
            String EquipType = dr[3].ToString().Trim();
            String EquipModel = dr[4].ToString().Trim();
            String PathToDoc = dr[5].ToString().Trim();
            // Espir Equipment.
            String SerialNumber = dr[7].ToString().Trim();
            string TagNumber = dr[8].ToString().Trim();

            // Sparepart.
            string SpareDescr = dr[9].ToString().Trim();
            string Manufact = dr[10].ToString().Trim();
            string ManuFactOrderNo = dr[11].ToString().Trim();
            string Dimension = dr[12].ToString().Trim();
            string Hazardous = dr[13].ToString().Trim();
            string ShelfLife = dr[14].ToString().Trim();
            string Userdef1 = dr[15].ToString().Trim();
            string Userdef2 = dr[16].ToString().Trim();
            string Measure = dr[17].ToString().Trim();

            // Sparesupplier.
            string SupplPrice = string.Empty;
            Double dblSupplPrice = 0;
            // The price is optional. When it is present it is divided by 1000 (for example,
            // "25500" becomes 25.5), parsed with the current culture.
            if (dr[18].ToString().Trim().Length > 0)
            {
                SupplPrice = dr[18].ToString().Trim();
                dblSupplPrice = Convert.ToDouble(SupplPrice) / 1000;
            }
            string SupplOrderNumb = dr[19].ToString().Trim();
            string SupplSpareID = dr[20].ToString().Trim();
            string SupplDelivTime = dr[21].ToString().Trim();
            string LeadTimeType = dr[23].ToString().Trim();
            string strCurrency = dr[24].ToString().Trim();
            // Unlike the optional numeric columns, the supplier date is always parsed, so an empty
            // value throws FormatException.
            DateTime SupplDate = Convert.ToDateTime(dr[25].ToString().Trim(), ci);
            if (dr[26].ToString().Trim().Length > 0)
            {
                iNoPartsEquip = Convert.ToInt32(dr[26].ToString().Trim());
            }

            //SpareSpirEquip.
            string DrawNo = dr[27].ToString().Trim();
            string PosNo = dr[28].ToString().Trim();

            // SpareAdvice.
            string SupplCom = dr[29].ToString().Trim();
            string SupplInit = dr[30].ToString().Trim();
            string SupplNorm = dr[31].ToString().Trim();
            string SPIRItemNo = dr[32].ToString().Trim();

            //SpirEquipID.
            long iSpirEquipID = -1;
            // -1 marks a missing SPIR equipment id, and the same marker is used for the parent
            // below.
            if (dr[33].ToString().Trim().Length > 0)
            {
                iSpirEquipID = Convert.ToInt64(dr[33].ToString().Trim());
            }

            //ParentEquip.
            long iParentEquip = -1;
            if (dr[34].ToString().Trim().Length > 0)
            {
                iParentEquip = Convert.ToInt64(dr[34].ToString().Trim());
            }

            //Company - equipment manufacturer.
            string EquipName = dr[35].ToString().Trim();
            string EquipAddress1 = dr[36].ToString().Trim();
            string EquipAddress2 = dr[37].ToString().Trim();
            string EquipAddress3 = dr[38].ToString().Trim();
            string EquipFax = dr[39].ToString().Trim();
            string EquipFocalPoint = dr[40].ToString().Trim();
            string EquipCountry = dr[41].ToString().Trim();
            string EquipPhone = dr[42].ToString().Trim();
            string EquipEmail = dr[43].ToString().Trim();

            //Company - part supplier.
            string StrName = dr[44].ToString().Trim();
            string StrAddress1 = dr[45].ToString().Trim();
            string StrAddress2 = dr[46].ToString().Trim();
            string StrAddress3 = dr[47].ToString().Trim();
            string StrFax = dr[48].ToString().Trim();
            string StrFocalPoint = dr[49].ToString().Trim();
            string StrCountry = dr[50].ToString().Trim();
            string StrPhone = dr[51].ToString().Trim();
            string StrEmail = dr[52].ToString().Trim();

            String Material = dr[53].ToString().Trim();
            String SparepartMaterial = dr[54].ToString().Trim();
            string URLManufDraw = dr[55].ToString().Trim();
            string URLTechSpec = dr[56].ToString().Trim();
            string URLTechManual = dr[57].ToString().Trim();

            bool bBulkIndicator = false;
            // Only the exact text "-1" sets the bulk flag; any other value, including "1", leaves
            // it false.
            if (dr[58].ToString().Trim() == "-1")
            {
                bBulkIndicator = true;
            }

            int iSerialID = 0;
            // A missing serial id defaults to 0, so all such units share key 0 in OldEquipUnits.
            if (dr[59].ToString().Trim().Length > 0)
            {
                iSerialID = Convert.ToInt32(dr[59].ToString().Trim());
            }

            int? iParentID = null;
            // Stays null when empty, so the unit is stored with no parent.
            if (dr[60].ToString().Trim().Length > 0)
            {
                iParentID = Convert.ToInt32(dr[60].ToString().Trim());
            }

            // The equipment manufacturer is resolved to a local CompanyID here, before the
            // equipment enters the tree. The two equipment ids are stored as double.
            Espir_Properties.Equipment importEquipment = new Espir_Properties.Equipment
            {
                BulkIndicator = bBulkIndicator,
                EquipOrderRef = EquipOrderRef,
                NumberUnits = NumberUnits,
                EquipType = EquipType,
                EquipModel = EquipModel,
                PathToDoc = PathToDoc,
                TagNumber = TagNumber,
                EquipManuf = ProcessCompanyBuffered(EquipName, EquipAddress1, EquipAddress2, EquipAddress3,
                                                    EquipFax, EquipFocalPoint, EquipCountry,
                                                    EquipPhone, EquipEmail),
                EquipmentUnits = new EquipmentUnitsList(),
                SpirEquipID = (double)iSpirEquipID,
                ParentEquip = (double)iParentEquip,
                IsFull = true
            };
            EquipUnit importEquipUnit = new EquipUnit
            {
                SerialNumber = SerialNumber,
                TAGNumber = TagNumber,
                SpirEquipID = iSpirEquipID,
                SerialID = iSerialID,
                ParentID = iParentID
            };

            // The first unit seen for a SerialID is kept; later rows with the same serial id do
            // not replace it.
            if (!OldEquipUnits.ContainsKey(importEquipUnit.SerialID))
            {
                OldEquipUnits.Add(importEquipUnit.SerialID, importEquipUnit);
            }

            SP mySP = null;

            // A row with no description describes equipment only. mySP stays null, and only the
            // equipment and unit go into the tree.
            if (SpareDescr != string.Empty)
            {
                mySP = new SP();
                Sparepart mySparepart = new Sparepart()
                {
                    SpareDescr = SpareDescr,
                    Manufact = Manufact,
                    ManuFactOrderNo = ManuFactOrderNo,
                    ManufactClean = BOFunctions.CleanMask(Manufact, -1),
                    ManufactOrderNoClean = BOFunctions.CleanMask(ManuFactOrderNo, -1),
                    Dimension = Dimension,
                    Hazardous = Hazardous,
                    ShelfLife = ShelfLife,
                    Userdef1 = Userdef1,
                    Userdef2 = Userdef2
                };

                if (Manufact != string.Empty)
                {
                    // Any non-empty manufacturer name is added to the original-manufacturer table
                    // if it is missing.
                    ProcessOrgSpareManufBuffered(Manufact);
                }

                // An unknown measure counts the row as not inserted and returns before
                // CreateTreeStructure. The row's unit has already been recorded in OldEquipUnits
                // at this point.
                if (dvMeasure.Find(Measure) != -1)
                {
                    mySparepart.Measure = Measure;
                }
                else
                {
                    nRowsNotInserted++;
                    AddToActiveLog("Measure does not exist. Please contact the E-SPIR helpdesk or remove measure code '" + Measure + "' from spare part.");
                    return SupplSpir;
                }

                if (Material != string.Empty)
                {
                    mySparepart.Material = Material; 
                }
                else 
                {
                    // An empty material is stored as null rather than as an empty string.
                    mySparepart.Material = null; 
                }
                mySparepart.SparepartMaterial = SparepartMaterial;

                SpareSupplier mySpareSupplier = new SpareSupplier
                {
                    CompanyID = ProcessCompanyBuffered(StrName, StrAddress1, StrAddress2, StrAddress3,
                                                    StrFax, StrFocalPoint, StrCountry,
                                                    StrPhone, StrEmail)
                };

                if (SupplPrice != string.Empty)
                {
                    // Without a price in the file, SupplPrice keeps the default of a new
                    // SpareSupplier.
                    mySpareSupplier.SupplPrice = dblSupplPrice;
                }

                mySpareSupplier.SupplOrderNumb = SupplOrderNumb;
                mySpareSupplier.SupplOrderNumbClean = BOFunctions.CleanMask(mySpareSupplier.SupplOrderNumb, -1);
                mySpareSupplier.SupplDelivTime = SupplDelivTime;
                mySpareSupplier.LeadTime = iLeadTime;
                mySpareSupplier.LeadTimeType = LeadTimeType;

                // Checked against the sorted currency view; the handling of an unknown code
                // matches the measure check.
                if (dvCurrency.Find(strCurrency) != -1)
                {
                    mySpareSupplier.Currency = strCurrency;
                }
                else
                {
                    nRowsNotInserted++;
                    AddToActiveLog("Currency '" + strCurrency + "' does not exist. Please contact the E-SPIR helpdesk or select a different currency.");
                    return SupplSpir;
                }

                mySpareSupplier.SupplDate = SupplDate;
                mySpareSupplier.SupplSpareID = SupplSpareID;

                SpareSpirEquip mySSE = new SpareSpirEquip
                {
                    NoPartsEquip = iNoPartsEquip,
                    DrawNo = DrawNo,
                    PosNo = PosNo,
                    URLManufDraw = URLManufDraw,
                    URLTechSpec = URLTechSpec,
                    URLTechManual = URLTechManual
                };

                SpareAdvice mySA = new SpareAdvice();
                // The advice status is set only in a non-advisor build and only when all three
                // advice fields are non-empty. Otherwise it keeps the default of a new
                // SpareAdvice.
                if (!CurrentBuild.IsAdvisorBuild && SupplCom != string.Empty && SupplInit != string.Empty && SupplNorm != string.Empty)
                {
                    mySA.Status = true;
                }
                mySA.SupplCom = SupplCom;
                mySA.SupplInit = SupplInit;
                mySA.SupplNorm = SupplNorm;
                mySA.SPIRItemNo = SPIRItemNo;

                mySP.SpareParts = mySparepart;
                mySP.SpareSpirEquips = mySSE;
                mySP.SpareSupplier = mySpareSupplier;
                mySP.SpareAdvices = mySA;
            }

            int objectcnt = 0;
            // CreateTreeStructure returns the updated Spir and, through objectcnt, a count that is
            // added to the progress maximum.
            SupplSpir = BOFunctions.CreateTreeStructure(SupplSpir, importEquipment, mySP, importEquipUnit, out objectcnt);
            objectcount += objectcnt;
            return SupplSpir;
        }

        /// <summary>
        /// Saves one node of the in-memory tree and recurses: a Spir saves itself and then its
        /// equipment, an Equipment saves itself and its units, then its spare parts, then its
        /// sub-equipment, and an SP saves the spare part. The result of each recursive call is
        /// discarded, so the caller sees false only from the checks made on the node it passed in.
        /// </summary>
        protected internal bool ProcessBusinessObjectsSupplier(object Imp_object, object Imp_object_Parent)
        {
            process = new ProgressEventArgs("", "Processing objects: " + objectprocessed + "/" + objectcount, "", 0, objectcount, 0, 0, false);
            process.Status1 = objectprocessed;
            RaiseProgressEvent(process);
            objectprocessed++;

            PreviousMeasurement = System.DateTime.Now;
            bool success = true;

            //type of parameter
            System.Type Imp_Obj = Imp_object.GetType();
            // Dispatch compares the runtime type name as a string, so several branches can be
            // tested but only the one matching the name runs.
            if (Imp_Obj.Name == "Spir")
            {
                SupplSpir = (Espir_Properties.Spir)Imp_object;
                // The saved Spir is also kept in the SupplSpir field, because the SP branch deeper
                // in the recursion reads its SpirID and UserCode.
                SupplSpir = Save_impsupplSPir(SupplSpir);
                // Save_impsupplSPir returns null when the user aborted at the purchase-order
                // prompt.
                if (SupplSpir == null) return false;

                if ((SupplSpir != null) && (SupplSpir.Equipments != null))
                {
                    foreach (Espir_Properties.Equipment imp_Equipment in SupplSpir.Equipments)
                    {
                        ProcessBusinessObjectsSupplier(imp_Equipment, (object)SupplSpir);
                    }
                }
                else
                {
                    success = false;
                }
            }

            if (Imp_Obj.Name == "Equipment")
            {
                Espir_Properties.Equipment imp_Equipment = (Espir_Properties.Equipment)Imp_object;
                imp_Equipment.IsNew = true;

                // Top-level equipment gets a fresh id and is recorded as its own parent; for
                // example, id 500 gets ParentEquip 500.
                if (Imp_object_Parent.GetType().Name == "Spir")
                {
                    imp_Equipment.SpirID = ((Espir_Properties.Spir)Imp_object_Parent).SpirID;
                    imp_Equipment.SpirEquipID = equipmentBus.GetUniqueEquipmentID();
                    imp_Equipment.ParentEquip = imp_Equipment.SpirEquipID;
                    imp_Equipment = equipmentBus.SaveEquipmentOnly(imp_Equipment);

                    // Units are given the new equipment id before they are saved. The saved list
                    // replaces the imported one and is indexed by SerialID in NewEquipUnits.
                    if (imp_Equipment.EquipmentUnits != null)
                    {
                        foreach (Espir_Properties.EquipUnit tmp in imp_Equipment.EquipmentUnits)
                        {
                            tmp.SpirEquipID = imp_Equipment.SpirEquipID;
                            tmp.IsNew = true;
                        }
                        imp_Equipment.EquipmentUnits = equipUnitBus.SaveEquipmentUnits(imp_Equipment.EquipmentUnits);

                        foreach (Espir_Properties.EquipUnit tmp in imp_Equipment.EquipmentUnits)
                        {
                            NewEquipUnits.Add(tmp.SerialID, tmp);
                        }
                    }
                    else
                    {
                        success = false;
                    }
                }
                else
                {
                    // The parent equipment was saved earlier in the recursion, so its SpirEquipID
                    // is already the new local id when it is copied here.
                    Espir_Properties.Equipment Parent_Equipment = (Espir_Properties.Equipment)Imp_object_Parent;
                    imp_Equipment.SpirID = Parent_Equipment.SpirID;
                    imp_Equipment.ParentEquip = Parent_Equipment.SpirEquipID;
                    imp_Equipment.SpirEquipID = equipmentBus.GetUniqueEquipmentID();
                    imp_Equipment = equipmentBus.SaveEquipmentOnly(imp_Equipment);

                    if (imp_Equipment.EquipmentUnits != null)
                    {
                        // When the parent's units carry tags, each child unit looks up its parent
                        // unit through OldEquipUnits. Otherwise CreateParentTags builds the
                        // child's unit list from the parent equipment.
                        if (BOFunctions.CheckParentTags(Parent_Equipment.EquipmentUnits))
                        {
                            foreach (Espir_Properties.EquipUnit tmp in imp_Equipment.EquipmentUnits)
                            {
                                tmp.SpirEquipID = imp_Equipment.SpirEquipID;
                                tmp.IsNew = true;
                                tmp.ParentID = BOFunctions.GetParentEquipUnit(Parent_Equipment, tmp, OldEquipUnits);
                            }
                        }
                        else
                        {
                            imp_Equipment.EquipmentUnits = BOFunctions.CreateParentTags(Parent_Equipment, imp_Equipment);
                            foreach (Espir_Properties.EquipUnit tmp in imp_Equipment.EquipmentUnits)
                            {
                                tmp.SpirEquipID = imp_Equipment.SpirEquipID;
                                tmp.IsNew = true;
                            }
                        }
                        imp_Equipment.EquipmentUnits = equipUnitBus.SaveEquipmentUnits(imp_Equipment.EquipmentUnits);

                        foreach (Espir_Properties.EquipUnit tmp in imp_Equipment.EquipmentUnits)
                        {
                            NewEquipUnits.Add(tmp.SerialID, tmp);
                        }
                    }
                    else
                    {
                        success = false;
                    }
                }

                // Spare parts are saved before sub-equipment, so the spare parts of a parent are
                // processed before those of its children.
                if ((imp_Equipment != null) && (imp_Equipment.Spareparts != null))
                {
                    foreach (Espir_Properties.SP sparepart in imp_Equipment.Spareparts)
                    {
                        ProcessBusinessObjectsSupplier(sparepart, (object)imp_Equipment);
                    }
                }
                else
                {
                    success = false;
                }

                if ((imp_Equipment != null) && (imp_Equipment.SubEquipment != null))
                {
                    foreach (Espir_Properties.Equipment Sub_Equipment in imp_Equipment.SubEquipment)
                    {
                        ProcessBusinessObjectsSupplier(Sub_Equipment, (object)imp_Equipment);
                    }
                }
                else
                {
                    success = false;
                }
            }

            if (Imp_Obj.Name == "SP")
            {
                Espir_Properties.SP myImp_SparePart = (Espir_Properties.SP)Imp_object;
                // Every spare part saved on this path gets a lead time of 0 before it is stored.
                myImp_SparePart.SpareSupplier.LeadTime = 0;
                // The role code comes from the user on the SPIR saved at the root of this walk. It
                // decides whether SaveImportedSupplierSparePart runs the duplicate check.
                int roleCode = baseTables.GetRoleCode(SupplSpir.UserCode);
                myImp_SparePart = SaveImportedSupplierSparePart(myImp_SparePart, SupplSpir.SpirID, roleCode,
                    ((Espir_Properties.Equipment)Imp_object_Parent).SpirEquipID);
            }

            return success;
        }

        /// <summary>
        /// The XML counterpart of ProcessBusinessObjectsSupplier. Each Spir, Equipment and SP
        /// carries the exporter's company id, which is translated to a local id through ExpCompany
        /// before saving. Units are added to OldEquipUnits while saving, and a spare part with an
        /// unknown measure or currency is skipped with a log line. It returns nothing; failures
        /// surface only as exceptions.
        /// </summary>
        protected internal void ProcessBusinessObjectsSupplierXML(object Imp_object, object Imp_object_Parent,
                                                           int NumberOfPaths)
        {
            try
            {
                // The progress text shows both the SPIR position and the node position within the
                // current SPIR.
                process = new ProgressEventArgs("", "Processing SPIRs: " + currentspir + "/" + NumberOfPaths + "    Processing objects: " + objectprocessed + "/" + objectcount, "", 0, objectcount, 0, 0, false);
                process.Status1 = objectprocessed;
                RaiseProgressEvent(process);
                objectprocessed++;

                //type of parameter
                System.Type Imp_Obj = Imp_object.GetType();
                if (Imp_Obj.Name == "Spir")
                {
                    SupplSpir = Imp_object as Spir;
                    SupplSpir.IsNew = true;
                    // SPIR, equipment and spare part objects in the file carry the exporter's
                    // company id. It is resolved through ExpCompany to a local id. A missing row
                    // makes dr[0] throw, and the catch below logs a general error and rethrows.
                    DataRow[] dr = importXML.ExpCompany.Select("COMPANYID='" + SupplSpir.EquipmSuppl + "'");
                    SupplSpir.EquipmSuppl = ProcessCompanyBuffered(dr[0]["NAME"].ToString(), dr[0]["ADDRESS1"].ToString(), dr[0]["ADDRESS2"].ToString(),
                                            dr[0]["ADDRESS3"].ToString(), dr[0]["Fax"].ToString(), dr[0]["FOCALPOINT"].ToString(), dr[0]["COUNTRY"].ToString(),
                                            dr[0]["Phone"].ToString(), dr[0]["EMAIL"].ToString());
                    // When the user aborts, SupplSpir becomes null and the recursion stops here.
                    // StartImportSupplierXML sees the null field and leaves its loop.
                    SupplSpir = Save_impsupplSPir(SupplSpir);
                    if ((SupplSpir != null) && (SupplSpir.Equipments != null))
                    {
                        foreach (Espir_Properties.Equipment o_Equipment in SupplSpir.Equipments)
                        {
                            ProcessBusinessObjectsSupplierXML(o_Equipment, (object)SupplSpir, NumberOfPaths);
                        }
                    }
                }

                if (Imp_Obj.Name == "Equipment")
                {
                    Espir_Properties.Equipment imp_Equipment = Imp_object as Espir_Properties.Equipment;
                    imp_Equipment.IsNew = true;

                    // Same lookup as for the Spir: the exporter's manufacturer id becomes a local
                    // CompanyID.
                    DataRow[] dr = importXML.ExpCompany.Select("COMPANYID='" + imp_Equipment.EquipManuf + "'");
                    imp_Equipment.EquipManuf = ProcessCompanyBuffered(dr[0]["NAME"].ToString(), dr[0]["ADDRESS1"].ToString(), dr[0]["ADDRESS2"].ToString(),
                            dr[0]["ADDRESS3"].ToString(), dr[0]["Fax"].ToString(), dr[0]["FOCALPOINT"].ToString(), dr[0]["COUNTRY"].ToString(),
                            dr[0]["Phone"].ToString(), dr[0]["EMAIL"].ToString());

                    if (Imp_object_Parent.GetType().Name == "Spir")
                    {
                        imp_Equipment.SpirID = (Imp_object_Parent as Spir).SpirID;
                        imp_Equipment.SpirEquipID = equipmentBus.GetUniqueEquipmentID();
                        imp_Equipment.ParentEquip = imp_Equipment.SpirEquipID;
                        imp_Equipment = equipmentBus.SaveEquipmentOnly(imp_Equipment);
                        if (imp_Equipment.EquipmentUnits != null)
                        {
                            foreach (Espir_Properties.EquipUnit tmp in imp_Equipment.EquipmentUnits)
                            {
                                tmp.SpirEquipID = imp_Equipment.SpirEquipID;
                                tmp.IsNew = true;
                                // Units are registered before they are saved and keep the first
                                // entry per SerialID, so child equipment visited later can find
                                // them as parents.
                                if (!OldEquipUnits.ContainsKey(tmp.SerialID))
                                {
                                    OldEquipUnits.Add(tmp.SerialID, tmp);
                                }
                            }
                            imp_Equipment.EquipmentUnits = equipUnitBus.SaveEquipmentUnits(imp_Equipment.EquipmentUnits);
                        }
                    }
                    else
                    {
                        Espir_Properties.Equipment Parent_Equipment = Imp_object_Parent as Espir_Properties.Equipment;
                        imp_Equipment.SpirID = Parent_Equipment.SpirID;
                        imp_Equipment.ParentEquip = Parent_Equipment.SpirEquipID;
                        imp_Equipment.SpirEquipID = equipmentBus.GetUniqueEquipmentID();
                        imp_Equipment = equipmentBus.SaveEquipmentOnly(imp_Equipment);
                        if (imp_Equipment.EquipmentUnits != null)
                        {
                            if (BOFunctions.CheckParentTags(Parent_Equipment.EquipmentUnits))
                            {
                                foreach (Espir_Properties.EquipUnit tmp in imp_Equipment.EquipmentUnits)
                                {
                                    tmp.SpirEquipID = imp_Equipment.SpirEquipID;
                                    tmp.IsNew = true;
                                    // The parent is looked up before this unit registers itself,
                                    // so only units from equipment visited earlier can match.
                                    tmp.ParentID = BOFunctions.GetParentEquipUnit(Parent_Equipment, tmp, OldEquipUnits);
 
                                    if (!OldEquipUnits.ContainsKey(tmp.SerialID))
                                    {
                                        OldEquipUnits.Add(tmp.SerialID, tmp);
                                    }
                                }
                            }
                            else
                            {
                                imp_Equipment.EquipmentUnits = BOFunctions.CreateParentTags(Parent_Equipment, imp_Equipment);
                                foreach (Espir_Properties.EquipUnit tmp in imp_Equipment.EquipmentUnits)
                                {
                                    tmp.SpirEquipID = imp_Equipment.SpirEquipID;
                                    tmp.IsNew = true;

                                    if (!OldEquipUnits.ContainsKey(tmp.SerialID))
                                    {
                                        OldEquipUnits.Add(tmp.SerialID, tmp);
                                    }
                                }
                            }
                            // The saved list replaces the imported units. This path does not fill
                            // NewEquipUnits.
                            imp_Equipment.EquipmentUnits = equipUnitBus.SaveEquipmentUnits(imp_Equipment.EquipmentUnits);
                        }
                    }

                    if ((imp_Equipment != null) && (imp_Equipment.Spareparts != null))
                    {
                        foreach (Espir_Properties.SP sparepart in imp_Equipment.Spareparts)
                        {
                            ProcessBusinessObjectsSupplierXML(sparepart, (object)imp_Equipment, NumberOfPaths);
                        }
                    }

                    if ((imp_Equipment != null) && (imp_Equipment.SubEquipment != null))
                    {
                        foreach (Espir_Properties.Equipment Sub_Equipment in imp_Equipment.SubEquipment)
                        {
                            ProcessBusinessObjectsSupplierXML(Sub_Equipment, (object)imp_Equipment, NumberOfPaths);
                        }
                    }
                }

                if (Imp_Obj.Name == "SP")
                {
                    Espir_Properties.SP mySparePart = Imp_object as Espir_Properties.SP;
                    mySparePart.IsNew = true;
                    DataRow[] dr = importXML.ExpCompany.Select("COMPANYID='" + mySparePart.SpareSupplier.CompanyID + "'");
                    mySparePart.SpareSupplier.CompanyID = ProcessCompanyBuffered(dr[0]["NAME"].ToString(), dr[0]["ADDRESS1"].ToString(), dr[0]["ADDRESS2"].ToString(),
                        dr[0]["ADDRESS3"].ToString(), dr[0]["Fax"].ToString(), dr[0]["FOCALPOINT"].ToString(), dr[0]["COUNTRY"].ToString(),
                        dr[0]["Phone"].ToString(), dr[0]["EMAIL"].ToString());

                    // The measure is checked before the currency. Either one missing skips only
                    // this spare part; the walk continues and no counter changes.
                    if (dvMeasure.Find(mySparePart.SpareParts.Measure) == -1)
                    {
                        AddToActiveLog("Measure does not exist. Please contact the E-SPIR helpdesk or remove measure code '" + mySparePart.SpareParts.Measure + "' from spare part.");
                    }
                    else if (dvCurrency.Find(mySparePart.SpareSupplier.Currency) == -1)
                    {
                        AddToActiveLog("Currency '" + mySparePart.SpareSupplier.Currency + "' does not exist. Please contact the E-SPIR helpdesk or select a different currency.");
                    }
                    else
                    {
                        int roleCode = baseTables.GetRoleCode(SupplSpir.UserCode);
                        // The parent of an SP is always an Equipment in this walk, so its
                        // SpirEquipID is the equipment's new local id.
                        mySparePart = SaveImportedSupplierSparePart(mySparePart, SupplSpir.SpirID, roleCode, (Imp_object_Parent as Espir_Properties.Equipment).SpirEquipID);
                    }
                }
            }
            catch
            {
                // Only the outermost call, the Spir with no parent, adds the general error line.
                // Every level rethrows, so the exception reaches the loop in
                // StartImportSupplierXML, which logs it again.
                if (Imp_object_Parent == null)
                {
                    AddToActiveLog("ERROR: there was a problem importing SPIR.");
                }
                throw;
            }
        }

        /// <summary>
        /// Saves the SPIR header depending on whether its purchase order is already taken in the
        /// project. A unique order is inserted. A taken order with no equipment under it overwrites
        /// the existing SPIR. A taken order that has equipment makes the user enter a new number
        /// until one is unique. It returns the saved Spir, or null when the user aborts.
        /// </summary>
        protected internal Spir Save_impsupplSPir(Spir SupplSpir)
        {
            // Both checks run before the branch, even when the Spir is not new and neither result
            // is used.
            bool PurchaseOrderUnique = spirBus.PurchaseOrderUnique(SupplSpir);
            int equipmentCount = equipmentBus.EquipmentCount(SupplSpir.PurchaseOrder, SupplSpir.ProjectCode);

            if (SupplSpir.IsNew)
            {
                if (PurchaseOrderUnique)
                {
                    SupplSpir = spirBus.SaveSpir(SupplSpir);
                    nRowsInserted++;
                }
                else if (!PurchaseOrderUnique && equipmentCount == 0)
                {
                    ActiveLog.LogMessage("Purchase order without equipment found, overwriting SPIR");
                    SupplSpir.IsNew = false;
                    // The existing SPIR's id is looked up so the save updates that record instead
                    // of inserting another.
                    SupplSpir.SpirID = spirBus.GetSpirIdByPurchaseOrderNumber(SupplSpir.PurchaseOrder, SupplSpir.ProjectCode);
                    SupplSpir = spirBus.SaveSpir(SupplSpir);
                    // This case counts as an update, not an insert.
                    nRowsUpdated++;
                }
                else if (!PurchaseOrderUnique && equipmentCount != 0)
                {
                    ActiveLog.LogMessage("Purchase order with equipment found, cannot overwrite SPIR");
                    // The loop repeats until PurchaseOrderUnique reports true. Answers other than
                    // "Ok" and "Cancel", and "No" to the abort question, leave the order unchanged
                    // and ask again.
                    while (PurchaseOrderUnique == false)
                    {
                        Decision = new DecisionEventArgs("Import Supplier SPIR", "Purchase Order number already exists." +
                        Environment.NewLine + "Please fill in another purchase order number", true, SupplSpir.PurchaseOrder);

                        RaiseDecisionEvent(Decision);

                        switch (Decision.Answer as string)
                        {
                            case "Ok":
                                // The length limit is checked on the trimmed text, but the
                                // untrimmed text is stored. A 31-character entry is refused and
                                // the prompt repeats; a 30-character entry is accepted.
                                if (Decision.TextBoxText.Trim().Length > 30)
                                {
                                    DecisionEventArgs Decision1 = new DecisionEventArgs(Application.ProductName,
                                           "Purchase order cannot be longer than 30 characters.", DecisionEventArgs.CYButtons.OK);
                                    RaiseDecisionEvent(Decision1);                       
                                }
                                else
                                {
                                    SupplSpir.PurchaseOrder = Decision.TextBoxText;
                                }
                                break;
                            case "Cancel":
                                Decision = new DecisionEventArgs("Import supplier SPIR", "Do you want to abort the import?",
                                DecisionEventArgs.CYButtons.YesNo);
                                RaiseDecisionEvent(Decision);

                                switch (Decision.Answer as string)
                                {
                                    case "Yes":
                                        // Sets Cancel so the XML loop writes no history record for
                                        // this SPIR, then returns null so the callers stop
                                        // processing the tree.
                                        Cancel = true;
                                        ActiveLog.LogMessage("Import SPIR list aborted by user.");
                                        return null;
                                    case "No": break;
                                }
                                break;
                        }

                        // Rechecked after every answer, so an entered number that is also taken
                        // leads to another prompt.
                        PurchaseOrderUnique = spirBus.PurchaseOrderUnique(SupplSpir);
                    }

                    // After the loop the Spir is still marked new, so this save inserts it under
                    // the new purchase order.
                    SupplSpir = spirBus.SaveSpir(SupplSpir);
                    nRowsInserted++;
                }
            }
            else
            {
                // A Spir not marked new is saved but counted as not inserted.
                SupplSpir = spirBus.SaveSpir(SupplSpir);
                nRowsNotInserted++;
            }
            return SupplSpir;
        }

        /// <summary>
        /// Stores one imported spare part. It looks for an existing supplier record by clean
        /// supplier order number, company, SPIR and SPIR item number. Exactly one match updates
        /// that part; zero or several matches insert a new part and supplier. It then links the
        /// part to the equipment, writes the spare advice with the duplicate flags and returns the
        /// updated SP.
        /// </summary>
        protected internal Espir_Properties.SP SaveImportedSupplierSparePart(Espir_Properties.SP supplierSparePart, int spirId, int roleCode, double equipmentId)
        {
            // An empty SPIR item number is passed as 0, and a non-numeric one makes
            // Convert.ToInt32 throw.
            DataTable dt = spBus.SparePartSupplierCheck(supplierSparePart.SpareSupplier.SupplOrderNumbClean, supplierSparePart.SpareSupplier.CompanyID, spirId, string.IsNullOrEmpty(supplierSparePart.SpareAdvices.SPIRItemNo) ? 0 : Convert.ToInt32(supplierSparePart.SpareAdvices.SPIRItemNo));
            bool duplicate = false;
            int SAPItemCount;

            // Several matches are treated like none, so a new part is inserted rather than one
            // match being chosen.
            if (dt.Rows.Count == 0 || dt.Rows.Count > 1)
            {
                supplierSparePart.SpareParts.IsNew = true;
                supplierSparePart.SpareParts = spBus.SaveSparePart
                                (supplierSparePart.SpareParts);
                supplierSparePart.SpareSupplier.SparePartID = supplierSparePart.SpareParts.SparepartID;
                supplierSparePart.SpareSupplier.IsNew = true;
                supplierSparePart.SpareSupplier.SupplSPIRID = 0;
                // The supplier is saved first with SupplSPIRID 0 and then saved again on the
                // returned object with the SPIR id.
                supplierSparePart.SpareSupplier = spBus.SaveSpareSupplier(supplierSparePart.SpareSupplier, false);
                supplierSparePart.SpareSupplier.SupplSPIRID = spirId;
                supplierSparePart.SpareSupplier = spBus.SaveSpareSupplier(supplierSparePart.SpareSupplier, false);

                // A SAP item count above 1 is logged as a possible duplicate, and the general
                // duplicate check is skipped.
                SAPItemCount = baseTableBus.GetSAPItem(supplierSparePart);
 
                // Duplicate SAP Items.
                if (SAPItemCount > 1)
                {
                    duplicate = true;
                    LogSAPItems(supplierSparePart);
                }
                else if (roleCode != 1)
                {
                    // The duplicate check runs only for role codes other than 1. In this insert
                    // branch a single returned row marks a duplicate.
                    DataTable dtDuplicate = spBus.CheckDuplicateSparePartsImport(supplierSparePart);
                    if (dtDuplicate.Rows.Count > 0)
                    {
                        duplicate = true;
                        LogDuplicates(supplierSparePart);
                    }
                }
            }
            else
            {
                //update
                supplierSparePart.SpareParts.SparepartID = Convert.ToInt32(dt.Rows[0]["SparePartID"].ToString());
                // Reuses the matched part id, so the save updates the existing spare part with the
                // imported values.
                supplierSparePart.SpareParts = spBus.SaveSparePart
                                (supplierSparePart.SpareParts);

                // The stored supplier record replaces the imported supplier data. Its SpareSupplID
                // becomes the advice's SupplierID, and the imported price and order data are not
                // written on this path.
                supplierSparePart.SpareSupplier = spareSupplierBus.GetFullSpareSuppl(Convert.ToDouble(dt.Rows[0]["SpareSupplID"].ToString()));

                SAPItemCount = baseTableBus.GetSAPItem(supplierSparePart);

                // Duplicate SAP Items.
                if (SAPItemCount > 1)
                {
                    duplicate = true;
                    LogSAPItems(supplierSparePart);
                }
                else if (roleCode != 1)
                {
                    DataTable dtDuplicate = spBus.CheckDuplicateSparePartsImport(supplierSparePart);
                    // In the update branch the duplicate check must return more than one row
                    // before a duplicate is flagged.
                    if (dtDuplicate.Rows.Count > 1)
                    {
                        duplicate = true;
                        LogDuplicates(supplierSparePart);
                    }
                }
            }

            // The equipment id arrives as double and is converted to int for the lookup. A missing
            // link makes the save below insert one instead of updating it.
            SpareSpirEquip currentSpareSpirEquip = spareSpirEquipBus.GetFullSpareSpirEquip(Convert.ToInt32(equipmentId), supplierSparePart.SpareParts.SparepartID);
            // A drawing number longer than 29 characters, or a position number longer than 6, is
            // taken from its Long property instead.
            if (supplierSparePart.SpareSpirEquips.DrawNoLong.Length > 29)
            {
                supplierSparePart.SpareSpirEquips.DrawNo = supplierSparePart.SpareSpirEquips.DrawNoLong;
            }
            if (supplierSparePart.SpareSpirEquips.PosNoLong.Length > 6)
            {
                supplierSparePart.SpareSpirEquips.PosNo = supplierSparePart.SpareSpirEquips.PosNoLong;
            }
            supplierSparePart.SpareSpirEquips.IsNew = (currentSpareSpirEquip == null);
            supplierSparePart.SpareSpirEquips.SparePartID = supplierSparePart.SpareParts.SparepartID;
            supplierSparePart.SpareSpirEquips.SpirEquipID = equipmentId;
            supplierSparePart.SpareSpirEquips = spareSpirEquipBus.SaveSpareSpirEquip(supplierSparePart.SpareSpirEquips);

            // A new advice starts from GetTotalSpareParts. An existing one adds to its stored
            // total; for example, 4 stored units plus a returned 6 gives TotalUnits 10.
            SpareAdvice mySpareAdvice = spareAdviceData.GetFullSpareAdvice(supplierSparePart.SpareParts.SparepartID, spirId);

            if (mySpareAdvice == null)
            {
                supplierSparePart.SpareAdvices.IsNew = true;
                supplierSparePart.SpareAdvices.TotalUnits = Convert.ToInt32(spBus.GetTotalSpareParts(supplierSparePart.SpareSpirEquips.NoPartsEquip, equipmentId));
            }
            else
            {
                supplierSparePart.SpareAdvices.TotalUnits = mySpareAdvice.TotalUnits + Convert.ToInt32(spBus.GetTotalSpareParts(supplierSparePart.SpareSpirEquips.NoPartsEquip, equipmentId));
            }

            supplierSparePart.SpareAdvices.SparePartID = supplierSparePart.SpareParts.SparepartID;
            supplierSparePart.SpareAdvices.SupplierID = supplierSparePart.SpareSupplier.SpareSupplID;
            supplierSparePart.SpareAdvices.SpirID = spirId;
            supplierSparePart.SpareAdvices.SAPItems = SAPItemCount;
            // Any SAP item marks the advice as a duplicate. A count of exactly 1 therefore sets
            // Dubbele without writing the log block.
            supplierSparePart.SpareAdvices.Dubbele = (duplicate == true) || (SAPItemCount > 0);
            supplierSparePart.SpareAdvices = spareAdviceData.SaveSpareAdvice(supplierSparePart.SpareAdvices);
            dt.Dispose();

            return supplierSparePart;
        }

        /// <summary>
        /// Writes a block framed by dashed lines to the import log, listing the fields a user needs
        /// to find the possible duplicate part.
        /// </summary>
        public void LogDuplicates(Espir_Properties.SP pSparePart)
        {
            AddToActiveLog("---------------------------------------------------------------------------------------------");
            AddToActiveLog("ATTENTION: Possible duplicate item imported. ");
            AddToActiveLog("SparePart Description: " + pSparePart.SpareParts.SpareDescr);
            AddToActiveLog("Manufacturer: " + pSparePart.SpareParts.Manufact);
            AddToActiveLog("Manufacturer Order Number: " + pSparePart.SpareParts.ManuFactOrderNo);
            AddToActiveLog("Supplier Order Number: " + pSparePart.SpareSupplier.SupplOrderNumb);
            AddToActiveLog("Company Name: " + pSparePart.SpareParts.Manufact);
            AddToActiveLog("Minimal Stock: " + pSparePart.SpareParts.MinimalStock);
            AddToActiveLog("---------------------------------------------------------------------------------------------");
        }


        /// <summary>
        /// Writes a similar framed block for a part whose SAP item lookup returned more than one
        /// match.
        /// </summary>
        private void LogSAPItems(Espir_Properties.SP pSparePart)
        {
            AddToActiveLog("---------------------------------------------------------------------------------------------");
            AddToActiveLog("ATTENTION: Possible duplicate SAP item found. ");
            AddToActiveLog("SparePart Description: " + pSparePart.SpareParts.SpareDescr);
           
            AddToActiveLog("Advisor Article Number: " + pSparePart.SpareParts.AdvArtNo);
            AddToActiveLog("Part Number: " + pSparePart.SpareParts.ManuFactOrderNo);
          
            AddToActiveLog("---------------------------------------------------------------------------------------------");
        }

        /// <summary>
        /// Maps the header fields to a version code, or returns 0 when the model or version is not
        /// an integer or the record code is not "0001". For version 3 the tail of the descriptive
        /// string decides between 3xx and 4xx. Version 6 and 7 headers are told apart by text taken
        /// at fixed distances from the end of that string. The conditions below do not overlap, so
        /// at most one assignment applies.
        /// </summary>
        protected internal static int GetVersion(string strRec, string strOntwerper, string strVersion, string strModel)
        {
            int versionNo = 0;
            try
            {
                int resultModel;
                if (!int.TryParse(strModel, out resultModel)) { return 0; }

                int resultVersion;
                if (!int.TryParse(strVersion, out resultVersion)) { return 0; }

                // strSub is a short tail of the descriptive string. strSub2 is 7 characters
                // starting 15 from the end, and strSub3 is 13 characters starting 28 from the end,
                // both trimmed.
                string strSub = BOFunctions.Mid(strOntwerper, strOntwerper.Length - 2);
                string strSub2 = BOFunctions.Left(BOFunctions.Right(strOntwerper, 15), 7).Trim();
                string strSub3 = BOFunctions.Left(BOFunctions.Right(strOntwerper, 28), 13).Trim();
                
                if (strRec.Trim() == "0001")
                {
                    // For example, version 3 with model 3001 gives 401 when the tail is "V4" and
                    // 301 otherwise.
                    if (resultVersion == 3 && resultModel == 3001 && strSub != "V4") { versionNo = 301; }
                    if (resultVersion == 3 && resultModel == 3002 && strSub != "V4") { versionNo = 302; }
                    if (resultVersion == 3 && resultModel == 3001 && strSub == "V4") { versionNo = 401; }
                    if (resultVersion == 3 && resultModel == 3002 && strSub == "V4") { versionNo = 402; }
                    if (resultVersion == 5 && resultModel == 5001) { versionNo = 501; }
                    if (resultVersion == 5 && resultModel == 5002) { versionNo = 502; }
                    // Version 6 with model 6001 counts as 701 when strSub2 reads "7.0.0.", and as
                    // 601 otherwise.
                    if (resultVersion == 6 && resultModel == 6001)
                    {
                        if (strSub2 == "7.0.0.")
                            versionNo = 701;
                        else
                            versionNo = 601;
                    }
                    if (resultVersion == 6 && resultModel == 6002) { versionNo = 602; }
                    // Version 7 headers whose text reads "Supplier Next" or "Advisor Next" are
                    // mapped to 801 and 802.
                    if (resultVersion == 7 && resultModel == 7001)
                    {
                        if (strSub3 == "Supplier Next")
                            versionNo = 801;
                        else
                            versionNo = 701;
                    }
                    if (resultVersion == 7 && resultModel == 7002)
                    {
                        if (strSub3 == "Advisor Next")
                            versionNo = 802;
                        else
                            versionNo = 702;
                    }
                    if (resultVersion == 8 && resultModel == 8001) { versionNo = 801; }
                    if (resultVersion == 8 && resultModel == 8002) { versionNo = 802; }
                    if (resultVersion == 8 && resultModel == 8003) { versionNo = 803;  }
                    if (resultVersion == 9 && resultModel == 9001) { versionNo = 901; }
                    if (resultVersion == 9 && resultModel == 9002) { versionNo = 902; }
                    // A header with version 11 and model 10001 or 10002 yields 1001 or 1002.
                    if (resultVersion == 11 && resultModel == 10001) { versionNo = 1001; }
                    if (resultVersion == 11 && resultModel == 10002) { versionNo = 1002; }
                    return versionNo;
                }
            }
            catch
            {
                throw;
            }
            return versionNo;
        }

        /// <summary>
        /// Returns the local CompanyID for a company by filtering the buffered copy on the cleaned
        /// name, plus the focal point when one is given. Exactly one match returns its id. Zero or
        /// several matches call ProcessCompany, refresh the buffer and either return
        /// ProcessCompany's result, when no row was added, or repeat the lookup so the new row is
        /// found.
        /// </summary>
        protected internal int ProcessCompanyBuffered(string strName, string strAddress1,
                                  string strAddress2, string strAddress3, string strFax, string strFocalPoint,
                                  string strCountry, string strPhone, string strEmail)
        {

            // Get clean mask to compare
            string strCompanyClean = BOFunctions.CleanMask(strName, -1);
            // The row count before the call to ProcessCompany shows whether that call added a row.
            long checkCount = CompaniesBuffered.Rows.Count;

            if (strFocalPoint != string.Empty)
            {
                // Single quotes in the focal point are doubled so the filter expression stays
                // valid; for example, a focal point containing one quote is matched with two in
                // the filter.
                CompaniesBuffered.DefaultView.RowFilter = "cleanname = '" + strCompanyClean + "'" + " AND FocalPoint ='" + (strFocalPoint.Replace("'", "''") + "'");
            }
            else
            {
                CompaniesBuffered.DefaultView.RowFilter = "cleanname = '" + strCompanyClean + "'";
            }

            // Company found return the CompanyID.
            if (CompaniesBuffered.DefaultView.Count == 1)
            {
                // The id is taken from the single filtered row of the buffered copy.
                return Convert.ToInt32(CompaniesBuffered.DefaultView[0]["CompanyID"].ToString());
            }
            else
            {
                // Company not found, insert Company.
                int newCompanyCount = baseTableBus.ProcessCompany(strName, strAddress1, strAddress2,
                                        strAddress3, strFax, strFocalPoint, strCountry, strPhone, 
                                        strEmail, strCompanyClean, string.Empty);

                CompaniesBuffered = baseTables.Company.Copy();

                // An unchanged count means no row was added, so ProcessCompany's return value is
                // used directly.
                if (checkCount == CompaniesBuffered.Rows.Count)
                {
                    return newCompanyCount;
                }
                else
                {
                    // The buffer now holds the new row, so the repeated lookup normally finds
                    // exactly one match.
                    return ProcessCompanyBuffered(strName, strAddress1, strAddress2,
                                        strAddress3, strFax, strFocalPoint, strCountry, strPhone, strEmail);
                }
            }
        }

        /// <summary>
        /// Adds a manufacturer name to the original-manufacturer table when it is missing,
        /// refreshes the buffer and logs the addition. The name must match exactly, including case.
        /// </summary>
        private void ProcessOrgSpareManufBuffered(string strManufact)
        {
            if (strManufact == string.Empty)
            {
                return;
            }
            // Single quotes in the name are doubled so the filter expression stays valid.
            OrigSpareManufBuffered.DefaultView.RowFilter = "CompanyName = '" + strManufact.Replace("'", "''") + "'";
            if (OrigSpareManufBuffered.DefaultView.Count == 0)
            {
                baseTableBus.InsertOriginalSpareManufacturer(strManufact, string.Empty);
                OrigSpareManufBuffered = baseTables.OrigSpareManuf.Copy();
                try
                {
                    // A failure to write this log line is ignored, so the insert already made
                    // still counts.
                    AddToActiveLog("Original Manufacturer '" + strManufact + "' has been added to the database.");
                }
                catch
                {
                    // non critical
                }
            }
        }
    }
}

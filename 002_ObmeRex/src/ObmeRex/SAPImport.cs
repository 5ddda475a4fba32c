/*
 * Imports comma-separated export files into database tables through two flows: a material file
 * into the main bulk table, and a plant location file into a region-scoped location table. Each
 * flow reads a header line, checks its version tag and file date against the stored date of the
 * last import, and asks the user through decision events. It then hands the rest of the stream to
 * a DBImporter, which inserts and updates in batches. When incremental load is off, rows returned
 * by a deleted-records query are deleted in batches, after logging spare parts that still
 * reference them. Progress comes both from the importer's events and from a timer that turns the
 * shared entry counters into time-left estimates.
 */
using Rentetix.Loggers;
using Espir_Data;
using Espir_Properties;
using System;
using System.Data;
using System.Globalization;
using System.IO;

using System.Timers;

namespace ObmeRex
{
    /// <summary> Provides method for the import of SAP data in the form of a comma separated file.
    /// For incremental update, only new entries will be added and only entries that differ from database existing will be updated.
    /// </summary>
    public class SAPImport : BaseBus
    {
        /// <summary>
        /// Only the header line is split here; the data lines are read by DBImporter from the same
        /// stream.
        /// </summary>
        private char delimiter = ',';
        /// <summary>
        /// Appended to a prefix, and the result must equal the header's first field exactly, for
        /// example "EspirNext_MainBulk_8.0.0".
        /// </summary>
        private string version = "8.0.0";
        private string versionMainBulkPrefix = "EspirNext_MainBulk_";
        private string versionLocationsPrefix = "EspirNext_Locations_";
        /// <summary>
        /// Placeholder name given to the importer and to the select and delete command builders, so
        /// both agree on the parameter.
        /// </summary>
        private string whereParameter = "@where";
        /// <summary>
        /// Result is scale * batchSizeFactor * (500 for SQL, else 50); with scale 5 and the default
        /// factor 2 this gives 5000 for SQL and 500 otherwise.
        /// </summary>
        private int ScaledBatchSize(int scale, bool isSql = false) { return scale * batchSizeFactor * (isSql ? 500 : 50); }
        /// <summary>
        /// Overwritten before each import or delete phase, so this initial value is not used by the
        /// import flows.
        /// </summary>
        private int batchSize = 1000;
        /// <summary>
        /// Set through BatchSizeFactor, which keeps it within 1..10.
        /// </summary>
        private int batchSizeFactor = 2; // Default value
        /// <summary>
        /// Converted to milliseconds when the timer is started.
        /// </summary>
        public int reportIntervalSeconds = 1;

        /// <summary>
        /// Static, so these helpers are shared by every SAPImport instance.
        /// </summary>
        private static BaseTablesBus baseTablesBus = new BaseTablesBus();
        private static BaseTables baseTables = new BaseTables();

        private static SparePartBus sparePartBus = new SparePartBus();
        private static SparePartData sparePartData = new SparePartData();

        public bool IncrementalLoad { get; set; }

        /// <summary>
        /// Holds the last raised decision; CompareDates reads its Answer right after raising it, so
        /// a handler must fill Answer during the raise.
        /// </summary>
        private DecisionEventArgs deaDecisionEventArg;

        /// <summary>
        /// No SynchronizingObject is set, so Elapsed runs on a thread-pool thread while the delete
        /// loops update the counters.
        /// </summary>
        private Timer reportTimer = new System.Timers.Timer();

        private string taskStatus;
        private ProgressEventArgs process;
        /// <summary>
        /// entryCurrent is advanced by the delete loops, entryPrevious is its value at the last
        /// timer report, and entryTotal is set by InitProgressReport.
        /// </summary>
        private int entryCurrent,
            entryPrevious,
            entryTotal;
        private DateTime lastProgressUpdate;

        public int BatchSizeFactor 
        {
            get { return batchSizeFactor; } 
            // Clamps the input: 0 becomes 1 and 15 becomes 10.
            set { batchSizeFactor = value < 1 ? 1 : value > 10 ? 10 : value; } 
        }

        /// <summary>
        /// Returns the log file path, or null when the file is missing and no log exists yet.
        /// </summary>
        public string updateBulk(string fileName, bool isSQL, string projectcode)
        {

            if (!File.Exists(fileName))
            {
                deaDecisionEventArg = new DecisionEventArgs("File not found", "File " + fileName + " does not exist.", DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(deaDecisionEventArg);
                // ActiveLog may still be unset here because the log is created further down, hence
                // the null-conditional.
                return ActiveLog?.LogFileLocation;
            }

            // Import batch size: 5 * factor 2 * 500 = 5000 for SQL, 500 otherwise.
            batchSize = ScaledBatchSize(5, isSQL);

            // Removes a previous log with the same name before a logger is attached.
            if (File.Exists(fileName + ".log"))
                File.Delete(fileName + ".log");

            if (ActiveLog == null) //if a log hasn't been created already
                ActiveLog = new FileLogger(fileName + ".log");
            sparePartBus.ActiveLog = ActiveLog;

            // The timer handler estimates time left from the entry counters during the delete
            // phase.
            reportTimer.Elapsed += new ElapsedEventHandler(Timer_OnTimedEvent);

            StreamReader lineReader = new StreamReader(fileName);
            // Header fields: [0] version tag, [1] entry count, [2] file date; the following
            // ReadLine discards the second heading line so Import starts at data.
            string[] items = lineReader.ReadLine().Split(delimiter);
            lineReader.ReadLine();

            //Check file version
            if (checkVersionAndDate(items, versionMainBulkPrefix, "MainBulk", 0) == false)
            {
                // Closes the reader before returning, because the header check rejected the file.
                lineReader.Close();
                return ActiveLog.LogFileLocation;
            }

            // Start time for the duration shown in the final summary.
            DateTime dateStarted = DateTime.Now;

            //Import mainbulk
            DateTime start = DateTime.Now;
            TimeSpan sline = DateTime.Now - start;

            // The header's entry count becomes the progress maximum and the number of entries
            // Import is told to read; a non-numeric value throws.
            int total = int.Parse(items[1]);

            // Starts in marquee mode while nothing can be counted yet.
            process = new ProgressEventArgs("", "Reading csv file...", "Task 1/2", 0, 0, 0, 0, true);
            process.Statusmax1 = total;
            RaiseProgressEvent(process);

            //LOAD INTO MAINBULK
            DBImporter impPMDB = new DBImporter(baseTablesBus.createMainBulk(), baseTables.getInsertCommandMainBulk(), baseTables.getUpdateCommandMainBulk(), null, IncrementalLoad, isSQL);
            // Importer progress is routed to ReportProgress, so both sources update the same
            // ProgressEventArgs.
            impPMDB.OnDBImporterReportProgress += new DBImporterReportProgressEventHandler(imp_OnDBImporterReportProgress);
            impPMDB.whereParameter = whereParameter;
            // The importer's delete table is prepared before Import, and GetDeleteTable reads it
            // later.
            impPMDB.InitDeleteTable();
            // Pairs source column MFRPN with target column CleanMFRPN.
            impPMDB.SetCleanColumns(new string[] { "MFRPN" }, new string[] { "CleanMFRPN" });

            process.Marque = false;
            process.Status1 = 0;
            RaiseProgressEvent(process);

            AnnounceTask("Loading into Mainbulk... Task 1/3.");

            // Consumes the stream after the two header lines, using MATNR for both key arguments.
            impPMDB.Import(lineReader, batchSize, total, "MATNR", "MATNR", BaseTables.MainBulkName, baseTables.getSelectCommandMainBulk(whereParameter), baseTables.GetBulkCopy());

            // A non-blank line left after Import means the file held data past what was loaded;
            // the user is warned but the run continues.
            string extraData = lineReader.ReadLine();
            if (!string.IsNullOrWhiteSpace(extraData))
            {
                deaDecisionEventArg = new DecisionEventArgs("Mainbulk loading error.", "Unexpected data found beyond the end of Mainbulk loading.\n" + "Scanning: '" + extraData + "'\nThis indicates that some Mainbulk data may not have been loaded correctly.", DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(deaDecisionEventArg);
            }

            //Delete parts not present in import file anymore 
            batchSize = ScaledBatchSize(2, isSQL);

            if (IncrementalLoad == false)
            {
                AnnounceTask("Searching Mainbulk data to be deleted... Task 2/3.");
                // Asks the importer for the rows returned by the deleted-parts query.
                DataTable deleteTable = impPMDB.GetDeleteTable(baseTables.getSelectCommandDeletedParts(), 0);
                AnnounceTask("Deleting from Mainbulk... Task 3/3.");
                total = deleteTable.Rows.Count;
                batchSize = ScaledBatchSize(2, isSQL);

                // Clone copies only the schema, so one empty table is reused for each batch.
                DataTable batchTable = deleteTable.Clone();

                InitProgressReport(total);
                // With 4500 rows and batch 2000, the batches cover rows 0-1999, 2000-3999 and
                // 4000-4499.
                for (int i = 0; i < total; i += batchSize)
                {
                    // Clearing first keeps rows from the previous batch out of this one.
                    batchTable.Rows.Clear();

                    for (int j = i; j < Math.Min(i + batchSize, total); j++)
                        batchTable.ImportRow(deleteTable.Rows[j]);

                    // Spare parts that reference this batch's material numbers are logged before
                    // those rows are deleted.
                    sparePartBus.LogBrokenSparePartSAPReferences(sparePartData.getSelectCommandSparePartMain(getWhereStatementBrokenMainBulkSAPreferences(batchTable)), batchTable);


                    //Delete parts
                    impPMDB.Delete(baseTables.getDeleteCommandMainBulk(whereParameter), batchTable);

                    // Advances the counter that the timer turns into a time-left estimate.
                    entryCurrent += batchTable.Rows.Count;
                }
                // Disables the timer so it stops reporting once deletion ends.
                StopProgressReport();
            } //End of: Incremental load MainBulk


            //Clean temporary tables
            baseTablesBus.CleanAllBaseTables();

            // The reader stays open until here because the extra-data check reads from it after
            // Import.
            lineReader.Close();

            TimeSpan duration = DateTime.Now - dateStarted;
            // Formatting the duration as a DateTime with "mm:ss" drops whole hours, so 1h05m30s
            // shows as 05:30.
            deaDecisionEventArg = new DecisionEventArgs("Import done (duration " + new DateTime(duration.Ticks).ToString("mm:ss") + ")",
                  ""
                + "Mainbulk Parts:\n"
                + "    identical: " + impPMDB.identicalCount + "\n"
                + "    inserted: " + impPMDB.insertCount + "\n"
                + "    updated: " + impPMDB.updateCount + "\n"
                + "    deleted: " + impPMDB.deleteCount + "\n"
                , DecisionEventArgs.CYButtons.OK);
            // The summary counts come from the importer's own tallies.
            RaiseDecisionEvent(deaDecisionEventArg);

            return ActiveLog.LogFileLocation;
        }


        /// <summary>
        /// Same flow as updateBulk, but scoped to regionCode, keyed on MATNR and WERKS, and
        /// deleting through DeleteSAPLocationRecords.
        /// </summary>
        public string UpdateLocations(string fileName, bool isSql, int regionCode)
        {

            // Unlike updateBulk, a new logger is always created first, so ActiveLog is set even on
            // the missing-file return.
            ActiveLog = new FileLogger(fileName + ".log");
            sparePartBus.ActiveLog = ActiveLog;

            if (!File.Exists(fileName))
            {
                deaDecisionEventArg = new DecisionEventArgs(ESPIRText.FileNotFoundLiteral, string.Format(ESPIRText.FileNotFound, fileName), DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(deaDecisionEventArg);
                return ActiveLog.LogFileLocation;
            }

            // 1 * factor 2 * 500 = 1000 for SQL, 100 otherwise.
            batchSize = ScaledBatchSize(1, isSql);

            reportTimer.Elapsed += new ElapsedEventHandler(Timer_OnTimedEvent);

            StreamReader streamReader = new StreamReader(fileName);

            string headerLineItemsString = streamReader.ReadLine();
            // An empty file returns quietly, with no dialog and no date check.
            if (string.IsNullOrEmpty(headerLineItemsString))
            {
                // the input file is empty
                streamReader.Close();
                return ActiveLog.LogFileLocation;
            }

            // Same header layout as the main bulk file: version tag, entry count, date.
            string[] items = headerLineItemsString.Split(delimiter);
            // skip the second heading line in the file;
            string s = streamReader.ReadLine();

            //Check file version
            if (checkVersionAndDate(items, versionLocationsPrefix, "Locations", regionCode) == false)
            {
                // Closes the reader before returning, because the header check rejected the file.
                streamReader.Close();
                return ActiveLog.LogFileLocation;
            }

            DateTime dateStarted = DateTime.Now;

            //Import locations
            DateTime start = DateTime.Now;
            TimeSpan sline = DateTime.Now - start;

            // A non-numeric count in the header throws here.
            int total = int.Parse(items[1]);

            // Marquee mode while reading, with the header count as the maximum.
            process = new ProgressEventArgs(string.Empty, "Reading csv file...", string.Empty, 0, 0, 0, 0, true) { Statusmax1 = total };
            RaiseProgressEvent(process);



            //LOAD INTO LOCATIONS
            DBImporter impSAPLocations = new DBImporter(baseTablesBus.createSAPLocations(), baseTables.GetInsertCommandSAPLocations(regionCode), baseTables.GetUpdateCommandSAPLocations(regionCode), null, IncrementalLoad, isSql);
            impSAPLocations.OnDBImporterReportProgress += new DBImporterReportProgressEventHandler(imp_OnDBImporterReportProgress);
            impSAPLocations.whereParameter = whereParameter;
            impSAPLocations.InitDeleteTable();




            // No progress event is raised here; AnnounceTask raises one next with these values.
            process.Marque = false;
            process.Status1 = 0;

            AnnounceTask("Loading into Plant Locations... Task 1/3.");
            // MATNR is passed as one key argument and MATNR plus WERKS as the other; the region
            // decides which location rows are selected.
            impSAPLocations.Import(streamReader, batchSize, total, "MATNR", new string[] { "MATNR", "WERKS" }, BaseTables.SAPLocationsName, baseTables.getSelectCommandSAPLocations(whereParameter, regionCode), baseTables.GetSAPLocationsBulkCopy());

            //Delete parts not present in import file anymore.
            if (IncrementalLoad == false)
            {
                // Also uses and overwrites the shared batchSize field.
                DeleteSAPLocationRecords(impSAPLocations, regionCode, isSql);
            } //End of: Incremental load locations

            //Clean temporary tables
            baseTables.CleanAllBaseTables();
            // Both the data object and the business object clean their temporary tables.
            baseTablesBus.CleanAllBaseTables();

            // Stops the timer started inside DeleteSAPLocationRecords; when the delete phase was
            // skipped, the timer was never enabled.
            StopProgressReport();

            streamReader.Close();

            // Measured from dateStarted, so the prompts and the header check are not counted.
            TimeSpan duration = DateTime.Now - dateStarted;
            // The new DateTime conversion again drops hours beyond the minutes and seconds.
            deaDecisionEventArg = new DecisionEventArgs("Import done (duration " + new DateTime(duration.Ticks).ToString("mm:ss") + ")",
                  ""
                + "Location extensions:\n"
                + "    inserted: " + impSAPLocations.insertCount + "\n"
                + "    updated: " + impSAPLocations.updateCount + "\n"
                + "    identical: " + impSAPLocations.identicalCount + "\n"
                + "    deleted: " + impSAPLocations.deleteCount + "\n"
                , DecisionEventArgs.CYButtons.OK);
            RaiseDecisionEvent(deaDecisionEventArg);

            return ActiveLog.LogFileLocation;
        }

        /// <summary>
        /// Builds the quoted, comma-separated list from the batch's first column for the spare-part
        /// query, passing 8 as the final argument.
        /// </summary>
        private string getWhereStatementBrokenMainBulkSAPreferences(DataTable dtBrokenReferences)
        {
            string quotedText = string.Empty;
            quotedText = sparePartBus.GetDataTableCommaString(dtBrokenReferences, dtBrokenReferences.Columns[0].ToString(), true, 8);
            // An empty result is replaced by '' so the statement still has a value.
            if (quotedText.Length == 0) { quotedText = "''"; }
            return quotedText;
        }

        /// <summary>
        /// Returns the number of rows passed to Delete; UpdateLocations ignores it.
        /// </summary>
        private int DeleteSAPLocationRecords(DBImporter impSAPLocations, int regionCode, bool isSqlServer)
        {
            AnnounceTask($"Searching Plant Locations to be deleted... Task 2/3.");
            DataTable deleteTable = impSAPLocations.GetDeleteTable(baseTables.getSelectCommandDeletedSAPLocations(regionCode), 1);

            AnnounceTask("Deleting from Plant Locations...Task 3/3.");
            int total = deleteTable.Rows.Count;

            // Fixed at 100 rows regardless of batchSizeFactor, and it overwrites the shared field.
            batchSize = 100;
            DataTable batchTable = deleteTable.Clone();

            // Starts the timer, which keeps running until UpdateLocations stops it.
            InitProgressReport(total);
            int countDeught = 0;
            for (int i = 0; i < total; i += batchSize)
            {
                batchTable.Rows.Clear();

                for (int j = i; j < Math.Min(i + batchSize, total); j++)
                    batchTable.ImportRow(deleteTable.Rows[j]);

                sparePartBus.LogBrokenSparePartSAPReferences(sparePartData.getSelectCommandSparePartLocation(getWhereStatementBrokenLocationSAPreferences(batchTable)), batchTable);
                //Delete parts
                impSAPLocations.Delete(baseTables.GetDeleteCommandSAPLocations(whereParameter, regionCode), batchTable, isSqlServer);
                // Summed separately from entryCurrent, which InitProgressReport resets.
                countDeught += batchTable.Rows.Count;

                entryCurrent += batchTable.Rows.Count;
            }
            return countDeught;
        }




        /// <summary>
        /// Same as the main bulk variant except that the final argument to GetDataTableCommaString
        /// is 0.
        /// </summary>
        private string getWhereStatementBrokenLocationSAPreferences(DataTable dtBrokenReferences)
        {
            string quotedText = string.Empty;
            // Uses the batch's first column, whatever its name.
            quotedText = sparePartBus.GetDataTableCommaString(dtBrokenReferences, dtBrokenReferences.Columns[0].ToString(), true, 0);
            if (quotedText.Length == 0) { quotedText = "''"; }
            return quotedText;
        }



        /// <summary>
        /// Checks run in order: exact version tag, then a date field present, then CompareDates;
        /// the first failure shows a dialog and returns false.
        /// </summary>
        private bool checkVersionAndDate(string[] headerLine, string versionPrefix, string fileName, int regionCode)
        {
            // An ordinal, case-sensitive match; index 0 always exists because Split returns at
            // least one element.
            if (headerLine[0] != versionPrefix + version)
            {
                deaDecisionEventArg = new DecisionEventArgs("Wrong version", "Version does not match.\nFound version " + headerLine[0] + "\nExpecting version " + versionPrefix + version, DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(deaDecisionEventArg);
                return false;
            }

            // Field 2 holds the date, so fewer than three fields means there is no date.
            if (headerLine.Length < 3)
            {
                deaDecisionEventArg = new DecisionEventArgs("No date found", "Missing file date. Import aborted.", DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(deaDecisionEventArg);
                return false;
            }

            // fileName here is the logical name, "MainBulk" or "Locations", used as the key for
            // stored dates.
            if (CompareDates(fileName, headerLine[2], regionCode) == false)
                return false;

            return true;
        }

        /// <summary>
        /// Compare specified date with the latest SAP import date for the specified filename.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="date"></param>
        /// <param name="regionCode"></param>
        /// <returns>true if date is newer or does not exist in DB, false if date is older</returns>
        public bool CompareDates(string filename, string date, int regionCode)
        {
            // Every exception in this block, including parse failures, database errors and a null
            // Answer, ends in the same date-conversion message.
            try
            {
                // The date must be exactly eight digits in year-month-day order; anything else
                // throws.
                DateTime date_tmp = DateTime.ParseExact(date, "yyyyMMdd", CultureInfo.InvariantCulture);

                // The fixed placeholder date compared against below means that no date is stored
                // for this name and region.
                DateTime lastCheck = baseTables.GetSubmittedFileDate(filename, regionCode);

                if (filename == "Locations") //also compare file date to latest MainBulk filedate if saving Locations file
                {
                    // The main bulk date is stored under region 0, matching updateBulk's call.
                    DateTime lastCheckMainBulkFileName = baseTables.GetSubmittedFileDate("MainBulk", 0);

                    // Also prompts when no main bulk date is stored, and the message then shows
                    // the placeholder date.
                    if (lastCheckMainBulkFileName == DateTime.Parse("1980-01-01") || date_tmp < lastCheckMainBulkFileName)
                    {
                        deaDecisionEventArg = new DecisionEventArgs("Comparing dates", "The current file date " + date_tmp.ToString("d-MMM-yyyy") + " is older than the date " + lastCheckMainBulkFileName.ToString("d-MMM-yyyy") + " of the latest imported Material Master file.\nDo you wish to continue with the import?", DecisionEventArgs.CYButtons.YesNo);
                        RaiseDecisionEvent(deaDecisionEventArg);
                        // The handler must set Answer to a string; only "No" aborts, and any other
                        // answer continues.
                        if (((string)deaDecisionEventArg.Answer).Equals("No"))
                            return false;

                    }
                }

                //if last dateCheck is the same or newer than file date, let the user know and ask him if he wants to continue.
                if (lastCheck > date_tmp)
                {
                    // Prompts only for a strictly older file; an equal date falls through to the
                    // next check.
                    deaDecisionEventArg = new DecisionEventArgs("Old importfile", "A newer import file with date " + lastCheck.ToString("d-MMM-yyyy") + " has been loaded already.\nDo you still wish to continue loading a file with date " + date_tmp.ToString("d-MMM-yyyy") + "?", DecisionEventArgs.CYButtons.YesNo);
                    RaiseDecisionEvent(deaDecisionEventArg);
                    if (((string)deaDecisionEventArg.Answer).Equals("No"))
                        return false;
                }

                if (lastCheck == date_tmp)
                {
                    // Prompts when this file date was already imported.
                    deaDecisionEventArg = new DecisionEventArgs("Already imported", "A file with the same date " + date_tmp.ToString("d-MMM-yyyy") + " has already been loaded.\nDo you wish to import again?", DecisionEventArgs.CYButtons.YesNo);
                    RaiseDecisionEvent(deaDecisionEventArg);
                    if (((string)deaDecisionEventArg.Answer).Equals("No"))
                        return false;
                }


                if (IncrementalLoad == false)
                {
                    // Shown before every full load; the wording names the region for locations and
                    // the whole database otherwise.
                    deaDecisionEventArg = new DecisionEventArgs("Full Load", 
                        "You have un-ticked the incremental load option.\n" +
                        "The consequence will be that all SAP MM entries that currently exist in " + (filename == "Locations" ? "your region" : "the database") +
                        ",\nbut are missing from your specified load file, will be deleted.\n" +
                        "\n" +
                        "Are you sure you wish to continue with the import?"
                        , DecisionEventArgs.CYButtons.YesNo);
                    RaiseDecisionEvent(deaDecisionEventArg);
                    // Declining here also leaves the stored date unchanged, because saving happens
                    // only after this prompt.
                    if (((string)deaDecisionEventArg.Answer).Equals("No"))
                        return false;
                }

                // The stored date is written here, before any rows are imported; it is updated
                // when a record exists and inserted otherwise.
                if (lastCheck != DateTime.Parse("1980-01-01"))
                    baseTables.SaveFileDate(filename, date_tmp, regionCode);
                else
                    baseTables.InsertFileDate(filename, date_tmp, regionCode);
            }
            catch (Exception)
            {
                // This message covers any exception raised above, not only a bad date.
                deaDecisionEventArg = new DecisionEventArgs("Could not convert date from file", "An error occured while checking the file date.", DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(deaDecisionEventArg);
                return false;
            }
            return true;
        }




        /// <summary>
        /// Resets the bar for a new phase; the maximum of 10 holds until ReportProgress sets the
        /// real total.
        /// </summary>
        private void AnnounceTask(string task)
        {
            taskStatus = task;
            process.Descrip1 = taskStatus + " Processing entries: /.  (Estimated time left: calculating...)";
            process.Statusmax1 = 10;
            process.Status1 = 0;
            RaiseProgressEvent(process);
        }

        /// <summary>
        /// Hours, minutes and seconds are formatted separately, so a whole day of estimate is not
        /// shown.
        /// </summary>
        private void ReportProgress(int current, int total, TimeSpan estimate)
        {
            process.Descrip1 = taskStatus + " Processing entries: " + current + "/" + total + " (Estimated time left: " + estimate.Hours.ToString("00") + ":" + estimate.Minutes.ToString("00") + ":" + estimate.Seconds.ToString("00") + ")";
            process.Statusmax1 = total;
            process.Status1 = current;
            RaiseProgressEvent(process);
        }

        private void StopProgressReport()
        {
            // The timer settings stay as they are, so InitProgressReport can restart it.
            reportTimer.Enabled = false;
        }

        /// <summary>
        /// Zeroes the counters and restarts the timer for one delete phase.
        /// </summary>
        private void InitProgressReport(int total)
        {
            entryCurrent = 0;
            entryPrevious = 0;
            entryTotal = total;
            lastProgressUpdate = DateTime.Now;
            // The default of 1 second gives an interval of 1000 ms.
            reportTimer.Interval = reportIntervalSeconds * 1000;
            reportTimer.Enabled = true;
        }

        /// <summary>
        /// The estimate is the time since the last report divided by the entries done since then,
        /// times the entries left: 2000 entries in 4 s with 6000 left gives 12 s.
        /// </summary>
        private void Timer_OnTimedEvent(object source, ElapsedEventArgs e)
        {
            // Without new entries nothing is reported and lastProgressUpdate is kept, so the next
            // estimate covers the whole stall.
            if (entryCurrent - entryPrevious > 0)
            {
                // Estimaded time left
                TimeSpan durationLast = DateTime.Now - lastProgressUpdate;
                TimeSpan estimate = new TimeSpan((long)((double)durationLast.Ticks / (double)(entryCurrent - entryPrevious) * (entryTotal - entryCurrent)));

                // Stored before reporting, so the next tick measures only newer entries.
                entryPrevious = entryCurrent;
                ReportProgress(entryCurrent, entryTotal, estimate);

                lastProgressUpdate = DateTime.Now;
            }

        }

        /// <summary>
        /// Passes the importer's own counts and estimate to ReportProgress unchanged.
        /// </summary>
        public void imp_OnDBImporterReportProgress(DBImporterProgressArgs args)
        {
            ReportProgress(args.entryCurrent, args.entryTotal, args.estimatedLeft);
        }
    }
}

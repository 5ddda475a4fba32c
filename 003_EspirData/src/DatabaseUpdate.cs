/*
 * Brings an Access database's schema and reference data up from a stored version between 9 and 34,
 * one numbered step at a time, on a BackgroundWorker. UpdateDataBase starts the worker. bw_DoWork
 * reads the version, backs up the file, then calls DataBaseAdjustments repeatedly; each call runs
 * the UpdateToVersionN step for the current number and writes number+1 into Defaults and
 * Defaults_dbVersion, until no step matches. Callers poll Progress, Error and ErrorMessage, which
 * the worker's event handlers fill. After the loop, and whenever DBNeedsUpdate finds the database
 * current, ExecuteMandatoryUpdatePatches applies guarded index and data fixes that carry no
 * version number. Most steps test TableExists or ColumnExists first so they can be rerun, and
 * several wrap their work in a transaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.ComponentModel;
using System.IO;
using System.Media;
using System.Text;
using System.Windows.Forms;
using System.Transactions;
using Espir_Properties;
using Espir_Data.DatabaseUpdates;
using Espir_Data.Properties;

namespace Espir_Data
{
    /// <summary>
    /// All state lives in static fields shared by every caller: one database wrapper, one worker,
    /// one progress value and one error flag. Only the most recently started update is tracked.
    /// </summary>
    public static class DatabaseUpdate
    {
        /// <summary>
        /// Filled by bw_RunWorkerCompleted with the message of the innermost exception. Reset does
        /// not clear it, so it keeps the last failure's text until the next failure replaces it.
        /// </summary>
        private static string errorMessage = string.Empty;
        /// <summary>
        /// Obtained once in the static constructor; every query, schema check and transaction in
        /// this class goes through this one wrapper.
        /// </summary>
        private static readonly Database database;
        /// <summary>
        /// Table list fetched from the connection's schema at the start of each pass of the update
        /// loop; Reset disposes it and sets it back to null.
        /// </summary>
        private static DataTable Schema;
        /// <summary>
        /// Sorted on TABLE_NAME so a table name can be located with Find; rebuilt together with
        /// Schema on each pass.
        /// </summary>
        private static DataView dvSchema;
        /// <summary>
        /// Replaced by every UpdateDataBase call. bw_DoWork reports progress through this field, so
        /// it must refer to the worker that is actually running.
        /// </summary>
        private static BackgroundWorker bw;
        /// <summary>
        /// Percentage written by bw_ProgressChanged and set back to 0 by UpdateDataBase and Reset.
        /// </summary>
        private static Int32 progress = 0;
        /// <summary>
        /// Set to true only by bw_RunWorkerCompleted after a failed run; Reset clears it.
        /// </summary>
        private static bool error;

        /// <summary>
        /// Reads the old progress-control tables and saves the rebuilt Progress rows for
        /// CopyTableData.
        /// </summary>
        private static readonly BaseTables baseTables;
        /// <summary>
        /// Loads and saves spare parts and the list of article numbers already in use, for
        /// UpdateArticleNumbers.
        /// </summary>
        private static readonly SparePartData spData;

        /// <summary>
        /// Highest version number the stepwise loop writes; the last numbered step is
        /// UpdateToVersion34. UpdateToVersion35 never records a number and runs as a mandatory
        /// patch instead.
        /// </summary>
        private static int LATEST_ACCESS_DBVERSION = 34;

        /// <summary>
        /// Cache filled on first read by the TypeIndicatorTable property and never refreshed; that
        /// property explains why the moment of the first read matters.
        /// </summary>
        private static DataTable typeIndicatorTable;

        /// <summary>
        /// Gets a value indicating whether database is an Access database.
        /// </summary>
        /// <value>
        /// <c>true</c> when database is an Access database; otherwise, <c>false</c>.
        /// </value>
        public static bool IsAccessDataBase
        {
            // Compares the configured provider name without regard to case, so "system.data.oledb"
            // also counts as Access. Only the Access path performs the stepwise update; bw_DoWork
            // returns at once for any other provider.
            get { return Settings.Default.provstr.Equals("System.Data.OleDb", StringComparison.InvariantCultureIgnoreCase); }
        }

        /// <summary>
        /// Runs once, before any member of the class is first used. Passing the static readonly
        /// field by ref is allowed here because a static constructor may assign it;
        /// Database.GetInstance fills it with the shared wrapper.
        /// </summary>
        static DatabaseUpdate()
        {
            Database.GetInstance(ref database);
            baseTables = new BaseTables();
            spData = new SparePartData();
        }

        /// <summary>
        /// Gets the version number of the latest database version.
        /// </summary>
        /// <value>The latest DB version.</value>
        public static Int32 LatestDBVersion
        {
            get
            {
                // Returns the constant, not the stored version. DBNeedsUpdate and bw_DoWork
                // compare GetCurrentDatabaseVersion against this same number.
                return LATEST_ACCESS_DBVERSION;
            }
        }

        public static Int32 Progress
        {
            // Polled by callers while the worker runs; the value only changes when
            // bw_ProgressChanged receives a report.
            get { return DatabaseUpdate.progress; }
        }

        public static string ErrorMessage
        {
            get { return errorMessage; }
        }

        public static void Reset()
        {
            // Clears the run state but leaves ErrorMessage and the settings untouched.
            // bw_RunWorkerCompleted calls this and only then sets error to true; reversing that
            // order would lose the failure flag.
            DatabaseUpdate.error = false;
            if (DatabaseUpdate.Schema != null)
            {
                DatabaseUpdate.Schema.Dispose();
                DatabaseUpdate.Schema = null;
            }
            DatabaseUpdate.progress = 0;
        }

        public static bool Error
        {
            get { return DatabaseUpdate.error; }
        }

        public static void ResetSettings()
        {
            // Restores every application setting, including the provider and connection strings
            // read in this class, to its default value. It is called when an update fails.
            Settings.Default.Reset();
        }

        public static void UpdateDataBase()
        {
            // Zeroed before the worker exists, so a poll right after this call never sees the
            // previous run's final value.
            DatabaseUpdate.progress = 0;

            // A new worker for each call. The three handlers are attached before RunWorkerAsync so
            // no event is missed, and WorkerReportsProgress must be true or the ReportProgress
            // call in bw_DoWork throws InvalidOperationException.
            bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bw.WorkerReportsProgress = true;

            // Returns immediately; DoWork runs on a thread-pool thread, and the completion handler
            // clears the environment's DatabaseIsUpdating flag whether or not the run failed.
            bw.RunWorkerAsync();
        }

        public static bool DBNeedsUpdate()
        {
            // Has a side effect when the answer is no. Example: a stored version of 30 returns
            // true without changing anything, while 34 or higher runs the mandatory patches and
            // then returns false.
            if (GetCurrentDatabaseVersion() < LATEST_ACCESS_DBVERSION)
            {
                return true;
            }
            ExecuteMandatoryUpdatePatches();
            return false;
        }

        private static void ExecuteMandatoryUpdatePatches()
        {
            // UpdateToVersion35 tolerates repeated calls: its index statements check the index
            // list first and its data updates are limited by WHERE clauses, so later runs find
            // nothing left to change.
            UpdateToVersion35();
        }

        /// <summary>
        /// Writes 15 into both version stores so they stay in step; neither UPDATE has a WHERE
        /// clause, so every row of each table is set.
        /// </summary>
        private static void SetDBVersionTo15()
        {
            string query;
            query = "UPDATE Defaults SET dbVersion = 15";
            database.ExecuteNonQuery(database.CreateSqlCommand(query));

            query = "UPDATE Defaults_dbVersion SET dbVersion = 15";
            database.ExecuteNonQuery(database.CreateSqlCommand(query));
        }

        /// <summary>
        /// Decides which steps a database has really received from marker columns, tables and rows
        /// rather than from the stored number, and reruns the missing ones. Each probe looks for
        /// something its step adds; for instance, a Progress table without ReadOnlyLine reruns
        /// steps 16, 17 and 18 together. Steps 31 to 34 leave no single marker and are picked by
        /// the stored number.
        /// </summary>
        private static void CheckPreviousDBVersions()
        {
            // HANDLE 1 < version < = 15
            if (TableExists("Progress") && !ColumnExists("Progress", "ReadOnlyLine"))
            {
                UpdateToVersion16();
                UpdateToVersion17();
                UpdateToVersion18();
            }

            if (TableExists("project") && !ColumnExists("project", "RangeCounter"))
            {
                UpdateToVersion19();
            }

            if (TableExists("region") && !ColumnExists("Region", "UserID"))
            {
                UpdateToVersion20();
            }

            if (TableExists("mainbulk") && !ColumnExists("MainBulk", "CleanMFRPN"))
            {
                UpdateToVersion21();
            }

            // A Measure table without a KIT row reruns all of step 22, which also inserts the
            // other units it finds missing.
            string query = "SELECT measurecode FROM Measure";
            DataTable dtMeasure = database.ExecuteDataSet(database.CreateSqlCommand(query)).Tables[0];
            DataView dvMeasure = new DataView(dtMeasure);
            dvMeasure.Sort = "MEASURECODE";

            if (dvMeasure.Find("KIT") == -1)
            {
                UpdateToVersion22();
            }

            if (TableExists("sparespirequip") && !ColumnExists("SpareSpirEquip", "SpReviewComments"))
            {
                UpdateToVersion23();
            }

            // Step 24 sets every LeadTime to 0, so a non-zero value triggers it again. The (int)
            // cast unboxes the scalar and requires the provider to return COUNT(*) as an Int32;
            // any other boxed numeric type throws InvalidCastException.
            query = "SELECT count(*) FROM SpareSuppl where LeadTime <> 0";
            int nr = (int)database.ExecuteScalar(database.CreateSqlCommand(query));
            if (nr > 0)
            {
                UpdateToVersion24();
            }

            if (TableExists("Spir") && !ColumnExists("Spir", "SPIRReviewComments"))
            {
                UpdateToVersion25();
            }

            if (TableExists("project") && !ColumnExists("project", "CompanyLogo"))
            {
                UpdateToVersion26();
            }

            if (TableExists("SpirSpare") && !ColumnExists("SpirSpare", "SpirSpareReviewComments"))
            {
                UpdateToVersion27();
            }

            if (TableExists("ExportSpSets") && !ColumnExists("ExportSpSets", "SpReviewComments"))
            {
                UpdateToVersion28();
            }

            if (!ColumnExists("SetGridfrmCodeSpParts", "ProjectCode"))
            {
                UpdateToVersion29();
            }

            if (TableExists("TypeIndicator") && !ColumnExists("TypeIndicator", "TypeIndicatorID"))
            {
                UpdateToVersion30();
            }

            // The version is read again before each of these four checks, in case an earlier call
            // has changed it.
            if (GetCurrentDatabaseVersion() < 31)
            {
                UpdateToVersion31();
            }

            if (GetCurrentDatabaseVersion() < 32)
            {
                UpdateToVersion32();
            }

            if (GetCurrentDatabaseVersion() < 33)
            {
                UpdateToVersion33();
            }

            if (GetCurrentDatabaseVersion() < 34)
            {
                UpdateToVersion34();
            }
        }

        /// <summary>
        /// Raised on the thread that started the worker when that thread has a synchronization
        /// context. On failure the message begins as the outer exception's and is replaced while
        /// walking down the InnerException chain, so an exception wrapping a provider exception
        /// ends with the provider's message. Settings are restored to defaults, and error is set
        /// after Reset because Reset clears it.
        /// </summary>
        private static void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if ((e.Error) != null)
            {
                Exception ex = e.Error;
                errorMessage = ex.Message;
                DatabaseUpdate.ResetSettings();
                DatabaseUpdate.Reset();
                DatabaseUpdate.error = true;
                Exception innerEx = ex;
                while (innerEx.InnerException != null)
                {
                    innerEx = innerEx.InnerException;
                    errorMessage = innerEx.Message;
                }
            }
            ESPIR_Environment.DatabaseIsUpdating = false;
        }

        private static void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Only stores the value; callers read Progress instead of subscribing to an event.
            progress = e.ProgressPercentage;
        }

        private static void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Raised before the provider check, so even a non-Access run sets the flag briefly;
            // bw_RunWorkerCompleted clears it on every outcome.
            ESPIR_Environment.DatabaseIsUpdating = true;
            if (!IsAccessDataBase)
            {
                return;
            }

            bool reshableAdjusments = false;
            // currDBVersion keeps the starting number for the progress formula while DBVersion
            // moves forward one step per pass.
            int currDBVersion = GetCurrentDatabaseVersion();
            int DBVersion = currDBVersion;

            // 0 means neither Defaults_dbVersion nor Defaults gave a usable number.
            if (DBVersion == 0)
            {
                throw new Exception("An error occurred while determining the database version. Unable to update the database.");
            }

            // DataBaseAdjustments has no step below 9, so such a database could never reach the
            // current layout.
            if (DBVersion < 9)
            {
                throw new Exception("This database is too old to update and not supported anymore.");
            }

            // An already current database gets no backup, and this path returns before the
            // mandatory patches.
            if (DBVersion >= LATEST_ACCESS_DBVERSION)
            {
                return;
            }

            // The copy is taken once, before the first step changes anything; a failed backup does
            // not stop the update.
            CreateDBBackup();

            // Loop with reshableAdjustments is used for those adjustments that can give new results for database version, when the data
            // has been readjusted to a new shape
            while (!reshableAdjusments)
            {
                // Refreshed at the start of every pass so the view includes tables created by the
                // previous step.
                Schema = database.GetSchema("Tables");
                dvSchema = new DataView(Schema);
                dvSchema.Sort = "TABLE_NAME";
                // Returns true only when the switch has no case for DBVersion. The loop therefore
                // ends on the pass after the step to 34, and that last pass writes no version.
                reshableAdjusments = DataBaseAdjustments(DBVersion);
                DBVersion++;

                // Integer arithmetic. Example from 30 to 34: the passes report 100*1/4 = 25, then
                // 50, 75 and 100; the closing pass, whose number has no step, reports 100*5/4 =
                // 125 before the loop exits. The divisor cannot be 0 because versions at or above
                // 34 returned earlier.
                bw.ReportProgress(100 * (DBVersion - currDBVersion) / (LATEST_ACCESS_DBVERSION - currDBVersion));
            }

            // Runs the unnumbered patches straight after the numbered steps, so a freshly updated
            // database gets them without waiting for another DBNeedsUpdate call.
            ExecuteMandatoryUpdatePatches();
        }

        /// <summary>
        /// Copies the database file into the user's Personal (Documents) folder under its file name
        /// with "BackUp" appended.
        /// </summary>
        private static void CreateDBBackup()
        {
            // Every exception inside this block is caught and ignored, so callers cannot tell
            // whether a backup was written.
            try
            {
                string dbpath;
                // For Access, the setting is passed through DOFunctions.DecryptString unless it
                // contains the marker text tested here; otherwise it is used exactly as stored.
                if (IsAccessDataBase && !Settings.Default.constr.Contains("AdminAllazo"))
                {
                    dbpath = DOFunctions.DecryptString(Settings.Default.constr, "YOUR_ENCRYPTION_KEY");
                }
                else
                {
                    dbpath = Settings.Default.constr;
                }

                // Retrieve Data Source from Provider String
                int start = dbpath.IndexOf("Data Source");
                // Example: "Provider=X;Data Source=C:\Data\app.mdb;Mode=Y" gives start at "Data
                // Source" and end at the next ';', and removing the key, '=' and spaces leaves
                // "C:\Data\app.mdb". With no ';' after the value, IndexOf returns -1, Substring
                // throws and the catch leaves no backup.
                int end = dbpath.IndexOf(';', start);
                dbpath = dbpath.Substring(start, end - start).Replace("Data Source", "").Replace("=", "").Trim();

                // Substring keeps the leading backslash: "C:\Data\app.mdb" yields "\app.mdb", so
                // the backup path becomes the Documents folder path followed by "\app.mdbBackUp".
                start = dbpath.LastIndexOf("\\");
                string DBFileName = dbpath.Substring(start).Trim();
                string newDBPath = (Environment.GetFolderPath(Environment.SpecialFolder.Personal) + DBFileName) + "BackUp";

                // File.Copy without an overwrite argument throws when the target exists, so the
                // previous backup is deleted first and each run keeps only the newest copy.
                if (File.Exists(newDBPath))
                {
                    File.Delete(newDBPath);
                }
                File.Copy(dbpath, newDBPath);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the version from Defaults_dbVersion and falls back to the older Defaults.dbVersion
        /// column. It can change the schema, because it creates Defaults_dbVersion when that table
        /// is missing, and DBNeedsUpdate, bw_DoWork and CheckPreviousDBVersions all call it.
        /// </summary>
        public static int GetCurrentDatabaseVersion()
        {

            string tableName = "Defaults_dbVersion";
            string query = "SELECT dbVersion FROM Defaults_dbVersion";
            // Convert.ToInt32 turns a null scalar into 0, so 0 stands for "no version row readable
            // here" and triggers the fallback below, as does a missing table.
            int DBVersion = 0;
            if (TableExists(tableName))
            {
                // The column is created as Double below; Convert.ToInt32 rounds such a value to
                // the nearest integer.
                DBVersion = Convert.ToInt32(database.ExecuteScalar(database.CreateSqlCommand(query)));
            }
            // Defaults_dbVersion doesn't exist yet
            if (DBVersion == 0)
            {
                // For older until version 15
                query = "SELECT dbVersion FROM Defaults";
                // If Defaults also yields nothing, the result stays 0, which bw_DoWork rejects
                // with an exception.
                DBVersion = Convert.ToInt32(database.ExecuteScalar(database.CreateSqlCommand(query)));

                if (!TableExists(tableName))
                {
                    // No row is inserted here. Until a row exists, reading this table gives no
                    // value and the method keeps falling back to Defaults.
                    ArrayList columnName = new ArrayList();
                    ArrayList columnType = new ArrayList();

                    columnName.Add("dbVersion");
                    columnType.Add("Double");
                    CreateTable(tableName, columnName, columnType);
                }
            }

            return DBVersion;
        }

        /// <summary>
        /// Runs the single step that takes the database from DataBaseVersion to DataBaseVersion + 1
        /// and, when a step ran, records the new number. It returns true when no case matches (34
        /// and above, or below 9), which is the loop's stop signal, and then writes nothing.
        /// </summary>
        private static bool DataBaseAdjustments(Int32 DataBaseVersion)
        {
            string query;
            bool reshableAdjusments = false;
            switch (DataBaseVersion)
            {
                case 9:
                    UpdateToVersion10();
                    break;
                case 10:
                    UpdateToVersion11();
                    break;
                case 11:
                    UpdateToVersion12();
                    break;
                case 12:
                    UpdateToVersion13();
                    break;
                case 13:
                    UpdateToVersion14();
                    break;
                case 14:
                    UpdateToVersion15();
                    break;
                case 15:
                    UpdateToVersion16();
                    break;
                case 16:
                    UpdateToVersion17();
                    break;
                case 17:
                    UpdateToVersion18();
                    break;
                case 18:
                    UpdateToVersion19();
                    break;
                case 19:
                    UpdateToVersion20();
                    break;
                case 20:
                    UpdateToVersion21();
                    break;
                case 21:
                    UpdateToVersion22();
                    break;
                case 22:
                    UpdateToVersion23();
                    break;
                case 23:
                    UpdateToVersion24();
                    break;
                case 24:
                    UpdateToVersion25();
                    break;
                case 25:
                    UpdateToVersion26();
                    break;
                case 26:
                    UpdateToVersion27();
                    break;
                case 27:
                    UpdateToVersion28();
                    break;
                case 28:
                    UpdateToVersion29();
                    break;
                case 29:
                    UpdateToVersion30();
                    break;
                case 30:
                    UpdateToVersion31();
                    break;
                case 31:
                    UpdateToVersion32();
                    break;
                case 32:
                    UpdateToVersion33();
                    break;
                case 33:
                    UpdateToVersion34();
                    break;

                default:
                    reshableAdjusments = true;
                    break;
            }

            // Update DataBase version number
            if (!reshableAdjusments)
            {
                // Both stores receive the same number. Example: 21 runs UpdateToVersion22 and then
                // writes 22 to each table. The number is written only after the step returns, so a
                // step that throws leaves the old number and is attempted again on the next run.
                query = "UPDATE Defaults SET dbVersion = " + (DataBaseVersion + 1);
                database.ExecuteNonQuery(database.CreateSqlCommand(query));

                query = string.Format("UPDATE Defaults_dbVersion SET dbVersion = {0}", DataBaseVersion + 1);
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            return reshableAdjusments;
        }



        /// <summary>
        /// Widens Temp_Report_2.DrawNo to 30 characters. The statement has no existence check, so
        /// the table must be present.
        /// </summary>
        private static void UpdateToVersion10()
        {
            database.ExecuteNonQuery(database.CreateSqlCommand("ALTER TABLE Temp_Report_2 ALTER COLUMN DrawNo Text(30)"));
        }

        /// <summary>
        /// Adds progress-control columns and tables plus the ExportSpSets layout table. Column
        /// additions are guarded, so the step can run again after a partial earlier attempt.
        /// </summary>
        private static void UpdateToVersion11()
        {
            string query;
            string tableName;
            ArrayList columnName = new ArrayList();
            ArrayList columnType = new ArrayList();

            // ADD COLUMN TO SpirSpare
            if (TableExists("spirspare") && !ColumnExists("SpirSpare", "Dubbele"))
            {
                query = "ALTER TABLE SpirSpare ADD COLUMN Dubbele bit";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            // ADD COLUMN TO Spir
            if (TableExists("spir") && !ColumnExists("Spir", "ExportProgressControl"))
            {
                query = "ALTER TABLE Spir ADD COLUMN ExportProgressControl bit";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            // ADD COLUMN TO DEFAULTS
            if (TableExists("defaults") && !ColumnExists("DEFAULTS", "ProgressControlIndicatorA"))
            {
                query = "ALTER TABLE DEFAULTS ADD COLUMN ProgressControlIndicatorA Text(20)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // ADD COLUMN TO DEFAULTS
            if (TableExists("defaults") && !ColumnExists("DEFAULTS", "ProgressControlIndicatorB"))
            {
                query = "ALTER TABLE DEFAULTS ADD COLUMN ProgressControlIndicatorB Text(20)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // ADD COLUMN TO DEFAULTS
            if (TableExists("defaults") && !ColumnExists("DEFAULTS", "ProgressControlIndicatorC"))
            {
                query = "ALTER TABLE DEFAULTS ADD COLUMN ProgressControlIndicatorC Text(20)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            // One parameter array is reused, with element 0 replaced before each statement. Each
            // UPDATE has no WHERE clause, so every Defaults row receives the three label texts.
            DbParameter[] dbPar = new DbParameter[1];
            query = "UPDATE DEFAULTS SET ProgressControlIndicatorA = @Suppliers";
            dbPar[0] = database.CreateParameter("@Suppliers", "Suppliers");
            database.ExecuteNonQuery(database.CreateSqlCommand(query, dbPar));
            query = "UPDATE DEFAULTS SET ProgressControlIndicatorB = @Specialists";
            dbPar[0] = database.CreateParameter("@Specialists", "Specialists");
            database.ExecuteNonQuery(database.CreateSqlCommand(query, dbPar));
            query = "UPDATE DEFAULTS SET ProgressControlIndicatorC = @Customer";
            dbPar[0] = database.CreateParameter("@Customer", "Customer");
            database.ExecuteNonQuery(database.CreateSqlCommand(query, dbPar));

            // Indicator0 to Indicator4 line up by position with ProgressDate0 to ProgressDate4 in
            // the next table, both keyed by SpirId.
            tableName = "ProgressControlIndicator";
            if (!TableExists(tableName))
            {
                // The lists are cleared before each table. CreateTable requires equal counts, and
                // leftovers from the previous table would be added to the new one.
                columnName.Clear();
                columnType.Clear();
                columnName.Add("SpirId");
                columnName.Add("Indicator0");
                columnName.Add("Indicator1");
                columnName.Add("Indicator2");
                columnName.Add("Indicator3");
                columnName.Add("Indicator4");
                columnType.Add("integer");
                columnType.Add("text");
                columnType.Add("text");
                columnType.Add("text");
                columnType.Add("text");
                columnType.Add("text");
                CreateTable(tableName, columnName, columnType);
            }

            tableName = "ProgressControlDate";
            if (!TableExists(tableName))
            {
                columnName.Clear();
                columnType.Clear();
                columnName.Add("SpirId");
                columnName.Add("ProgressDate0");
                columnName.Add("ProgressDate1");
                columnName.Add("ProgressDate2");
                columnName.Add("ProgressDate3");
                columnName.Add("ProgressDate4");
                columnType.Add("integer");
                columnType.Add("Date");
                columnType.Add("Date");
                columnType.Add("Date");
                columnType.Add("Date");
                columnType.Add("Date");
                CreateTable(tableName, columnName, columnType);
            }

            tableName = "ExportSpSets";
            if (!TableExists(tableName))
            {
                columnName.Clear();
                columnType.Clear();
                columnName.Add("SET_ID");
                columnName.Add("Name");
                columnName.Add("SPIRDescrip");
                columnName.Add("SupplRef");
                columnName.Add("SpareDescr");
                columnName.Add("Manufact");
                columnName.Add("ManufactOrderNo");
                columnName.Add("ManufactCode");
                columnName.Add("SupplOrderName");
                columnName.Add("SupplOrderNumb");
                columnName.Add("SupplOrderCode");
                columnName.Add("dimension");
                columnName.Add("sparepartmaterial");
                columnName.Add("hazardous");
                columnName.Add("ShelfLife");
                columnName.Add("userdef1");
                columnName.Add("userdef2");
                columnName.Add("AdvArtNo");
                columnName.Add("TypeIndicator");
                columnName.Add("Material");
                // Bracketed because Currency is a reserved word in Access SQL; it is also a column
                // type name, as in the Budget column added in step 12.
                columnName.Add("[Currency]");
                columnName.Add("SupplPrice");
                columnName.Add("SupplDelivTime");
                columnName.Add("SPIRItemNo");
                columnName.Add("SupplCom");
                columnName.Add("SupplInit");
                columnName.Add("SupplNorm");
                columnName.Add("AdvCom");
                columnName.Add("AdvInit");
                columnName.Add("AdvNorm");
                columnName.Add("OrderQnty");
                columnName.Add("MinimalStock");
                columnName.Add("EmergencyStock");
                columnName.Add("TotUnits");

                // 34 names: SET_ID takes the COUNTER key type and the loop adds 33 bit types for
                // the rest, so both lists have 34 entries and CreateTable accepts them.
                columnType.Add("COUNTER PRIMARY KEY");
                for (int i = 0; i < (columnName.Count - 1); i++)
                {
                    columnType.Add("bit");
                }
                CreateTable(tableName, columnName, columnType);
            }
        }

        /// <summary>
        /// Adds Project and report columns, widens several text fields, relabels UserDefLabel1 and
        /// creates report tables 6 to 9 when they are missing.
        /// </summary>
        private static void UpdateToVersion12()
        {
            string query;
            string tableName;
            ArrayList columnName = new ArrayList();
            ArrayList columnType = new ArrayList();

            // ADD COLUMN TO project
            if (TableExists("project") && !ColumnExists("project", "Budget"))
            {
                query = "ALTER TABLE Project ADD COLUMN Budget currency";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // ADD COLUMN TO ExportSpSets
            if (TableExists("exportspsets") && !ColumnExists("ExportSpSets", "Measure"))
            {
                query = "ALTER TABLE ExportSpSets ADD COLUMN Measure bit";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (TableExists("project") && !ColumnExists("project", "LastOpened"))
            {
                query = "ALTER TABLE Project ADD COLUMN LastOpened Date";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // ADD COLUMN TO Temp_Report_4
            if (TableExists("Temp_report_4") && !ColumnExists("Temp_Report_4", "SupplierPurchased"))
            {
                query = "ALTER TABLE temp_report_4 ADD COLUMN SupplierPurchased double";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // ADD COLUMN TO project
            if (TableExists("project") && !ColumnExists("project", "LOGO"))
            {
                query = "ALTER TABLE Project ADD COLUMN LOGO Text(255)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            // ALTER Temp_Report_2
            // Alter Spare comm. fields 50 i.p.v. 20;
            query = "ALTER TABLE Temp_Report_2 ALTER COLUMN AdvComm Text(50)";
            // These ALTERs have no existence checks, so Temp_Report_2 and SparePart must exist;
            // otherwise the step throws and the version is not advanced.
            database.ExecuteNonQuery(database.CreateSqlCommand(query));
            query = "ALTER TABLE Temp_Report_2 ALTER COLUMN advInit Text(50)";
            database.ExecuteNonQuery(database.CreateSqlCommand(query));
            query = "ALTER TABLE Temp_Report_2 ALTER COLUMN advNorm Text(50)";
            database.ExecuteNonQuery(database.CreateSqlCommand(query));
            query = "ALTER TABLE Temp_Report_2 ALTER COLUMN AdvAdvCom Text(50)";
            database.ExecuteNonQuery(database.CreateSqlCommand(query));
            query = "ALTER TABLE Temp_Report_2 ALTER COLUMN AdvAdvInit Text(50)";
            database.ExecuteNonQuery(database.CreateSqlCommand(query));
            query = "ALTER TABLE Temp_Report_2 ALTER COLUMN AdvAdvNorm Text(50)";
            database.ExecuteNonQuery(database.CreateSqlCommand(query));
            query = "ALTER TABLE Temp_Report_2 ALTER COLUMN Orderqnty Text(50)";
            database.ExecuteNonQuery(database.CreateSqlCommand(query));
            // Vergroot veld userdef1 to 255
            query = "ALTER TABLE SparePart ALTER COLUMN UserDef1 Text(255)";
            database.ExecuteNonQuery(database.CreateSqlCommand(query));
            // Change LABEL
            query = "UPDATE DEFAULTS SET UserDefLabel1 = 'Extra parts info'";
            // No WHERE clause: every Defaults row gets this label, replacing whatever text it
            // held.
            database.ExecuteNonQuery(database.CreateSqlCommand(query));

            tableName = "Temp_Report_6";
            if (!TableExists(tableName))
            {
                // No Clear is needed for this first table because both lists are still empty.
                columnName.Add("SPIRID");
                columnName.Add("SPIRDESCRIP");
                columnName.Add("Name");
                columnName.Add("SupplRef");
                columnName.Add("SubmitDateSuppl");
                columnName.Add("LastRevision");
                columnName.Add("Purchaseorder");
                columnName.Add("Projectname");
                for (int i = 0; i < columnName.Count; i++)
                {
                    columnType.Add("text");
                }
                CreateTable(tableName, columnName, columnType);
            }

            // NODIG VOOR TOPDESK!
            tableName = "Temp_Report_7";
            if (!TableExists(tableName))
            {
                columnName.Clear();
                columnType.Clear();
                columnName.Add("SPIREQUIPID");
                columnName.Add("name");
                columnName.Add("EQUIPMODEL");
                columnName.Add("EQUIPTYPE");
                columnName.Add("NumberUnits");
                columnName.Add("SerialNumber");
                columnName.Add("TagNumber");
                columnName.Add("PurchaseOrder");
                columnName.Add("ProjectName");
                for (int i = 0; i < columnName.Count; i++)
                {
                    columnType.Add("text");
                }
                CreateTable(tableName, columnName, columnType);
            }

            tableName = "Temp_Report_8";
            if (!TableExists(tableName))
            {
                columnName.Clear();
                columnType.Clear();
                columnName.Add("PROJECTCODE");
                columnName.Add("SpareSPIREQUIPID");
                columnName.Add("EQUIPMODEL");
                columnName.Add("SPIRDescrip");
                columnName.Add("supplOrderNumb");
                columnName.Add("Name");
                columnName.Add("ManufactOrderNo");
                columnName.Add("Manufact");
                columnName.Add("SupplPrice");
                columnName.Add("Purchaseorder");
                columnName.Add("SPAREPARTID");
                columnName.Add("SPIRID");
                columnName.Add("Projectname");
                columnName.Add("QuantPur");

                // 14 names: the loop adds 13 text types and QuantPur, the last name, gets long.
                for (int i = 0; i < columnName.Count - 1; i++)
                {
                    columnType.Add("text");
                }
                columnType.Add("long");

                CreateTable(tableName, columnName, columnType);
            }

            tableName = "Temp_Report_9";
            if (!TableExists(tableName))
            {
                columnName.Clear();
                columnType.Clear();
                // The names contain spaces, which Access SQL accepts only inside brackets;
                // CreateTable copies them into the statement unchanged.
                columnName.Add("[Eqpt Mfr part no]");
                columnName.Add("[Article number]");
                columnName.Add("[Description]");
                columnName.Add("[Original part no]");
                columnName.Add("[Original Manufacturer]");
                columnName.Add("[quipment Manufacturer]");
                columnName.Add("[Eqpt Purch Order]");
                columnName.Add("[Project Name]");
                columnName.Add("[Min Stock]");


                for (int i = 0; i < columnName.Count; i++)
                {
                    columnType.Add("text");
                }

                CreateTable(tableName, columnName, columnType);
            }
        }

        /// <summary>
        /// Adds SPIR, Project and Defaults columns, widens equipment type fields to 72 characters,
        /// replaces old unit and currency codes with new ones and repairs Material rows with an
        /// empty group code.
        /// </summary>
        private static void UpdateToVersion13()
        {
            string query;
            ArrayList columnName = new ArrayList();
            ArrayList columnType = new ArrayList();

            // ADD COLUMN TO SpirSpare
            if (TableExists("spirspare") && !ColumnExists("SpirSpare", "sparepartdescr"))
            {
                query = "ALTER TABLE SpirSpare ADD COLUMN sparepartdescr Text(100)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // ADD COLUMN TO Project
            if (TableExists("project") && !ColumnExists("Project", "AbbrevName"))
            {
                query = "ALTER TABLE Project ADD COLUMN AbbrevName bit";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // ADD COLUMN TO Project
            if (TableExists("project") && !ColumnExists("Project", "UCaseDescr"))
            {
                query = "ALTER TABLE Project ADD COLUMN UCaseDescr bit";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // ADD COLUMN TO Project
            if (TableExists("project") && !ColumnExists("Project", "Preview"))
            {
                query = "ALTER TABLE Project ADD COLUMN Preview bit";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // ADD COLUMN TO Defaults
            if (TableExists("defaults") && !ColumnExists("Defaults", "NrImportedAdvisorSPIR"))
            {
                // The new counter is set to 0 straight away, so existing rows hold 0 rather than
                // NULL.
                query = "ALTER TABLE Defaults ADD COLUMN NrImportedAdvisorSPIR Long";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
                query = "UPDATE Defaults SET NrImportedAdvisorSPIR = 0";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // ADD COLUMN TO Defaults
            if (TableExists("defaults") && !ColumnExists("Defaults", "NrImportedSupplierSPIR"))
            {
                query = "ALTER TABLE Defaults ADD COLUMN NrImportedSupplierSPIR Long";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
                query = "UPDATE Defaults SET NrImportedSupplierSPIR = 0";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // ALTER SpirEquip
            // Ivm grotere lengte visnrs
            query = "ALTER TABLE SpirEquip ALTER COLUMN EquipType Text(72)";
            database.ExecuteNonQuery(database.CreateSqlCommand(query));

            if (TableExists("Temp_Report_1"))
            {
                query = "ALTER TABLE Temp_Report_1 ALTER COLUMN EqType1 Text(72)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
                query = "ALTER TABLE Temp_Report_1 ALTER COLUMN EqType2 Text(72)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
                query = "ALTER TABLE Temp_Report_1 ALTER COLUMN EqType3 Text(72)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
                query = "ALTER TABLE Temp_Report_1 ALTER COLUMN EqType4 Text(72)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
                query = "ALTER TABLE Temp_Report_1 ALTER COLUMN EqType5 Text(72)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
                query = "ALTER TABLE Temp_Report_1 ALTER COLUMN EqType6 Text(72)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
                query = "ALTER TABLE Temp_Report_1 ALTER COLUMN EqType7 Text(72)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (TableExists("Temp_Report_7"))
            {
                query = "ALTER TABLE Temp_Report_7 ALTER COLUMN EQUIPTYPE Text(72)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            // Meetwaarden aanpassen
            // le:lengte(BX) / oep:componenten(DRM) / pce:pieces(PC) / ro:roll(ROL)
            // ton:ton(TON)
            query = "SELECT measurecode FROM Measure";
            // Loaded once. Every Find below checks the codes as they stood before this step
            // inserted anything.
            DataTable dtMeasure = database.ExecuteDataSet(database.CreateSqlCommand(query)).Tables[0];
            DataView dvMeasure = new DataView(dtMeasure);
            dvMeasure.Sort = "MEASURECODE";

            // BOX
            if (dvMeasure.Find("BX") == -1)
            {
                // Same pattern for each unit: insert the new code if absent; then, outside Advisor
                // builds, move every Defaults, SparePart and Temp_Report_2 reference from the old
                // code to the new one before deleting the old code, so no reference is left
                // pointing at a removed row. Example: BOX references become BX and the BOX row is
                // deleted.
                query = "INSERT INTO Measure(MEASURECODE,DESCRIPTION) VALUES('BX','BOX')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // UpdateUnitOfMeasurement throws unless the build is the supplier build, so this
            // branch completes only on that build.
            if (!CurrentBuild.IsAdvisorBuild)
            {
                // Scan Defaults,SpareParts,OrigSpire for measures
                UpdateUnitOfMeasurement("BOX", "BX");
                query = "DELETE FROM Measure WHERE MEASURECODE = 'BOX'";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // DRUM
            if (dvMeasure.Find("DR") == -1)
            {
                query = "INSERT INTO Measure(MEASURECODE,DESCRIPTION) VALUES('DR','DRUM')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!CurrentBuild.IsAdvisorBuild)
            {
                UpdateUnitOfMeasurement("DRM", "DR");
                query = "DELETE FROM Measure WHERE MEASURECODE = 'DRM'";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // EACH	
            if (dvMeasure.Find("EA") == -1)
            {
                query = "INSERT INTO Measure(MEASURECODE,DESCRIPTION) VALUES('EA','EACH')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!CurrentBuild.IsAdvisorBuild)
            {
                UpdateUnitOfMeasurement("PC", "EA");
                query = "DELETE FROM Measure WHERE MEASURECODE = 'PC'";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // ROLE
            if (dvMeasure.Find("RO") == -1)
            {
                query = "INSERT INTO Measure(MEASURECODE,DESCRIPTION) VALUES('RO','ROLE')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!CurrentBuild.IsAdvisorBuild)
            {
                UpdateUnitOfMeasurement("ROL", "RO");
                query = "DELETE FROM Measure WHERE MEASURECODE = 'ROL'";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // TONNE
            if (dvMeasure.Find("TNE") == -1)
            {
                query = "INSERT INTO Measure(MEASURECODE,DESCRIPTION) VALUES('TNE','(METRIC TON)')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!CurrentBuild.IsAdvisorBuild)
            {
                UpdateUnitOfMeasurement("TON", "TNE");
                query = "DELETE FROM Measure WHERE MEASURECODE = 'TON'";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            // BEGIN CURRENCY SETTINGS----------
            query = "SELECT * FROM Currencie";
            // All columns are loaded so CreateCurrencyParameters can copy description, rate and
            // date from a row; sorting on isocode lets Find locate a code.
            DataTable dtCurrencie = database.ExecuteDataSet(database.CreateSqlCommand(query)).Tables[0];
            DataView dvCurrencie = new DataView(dtCurrencie);
            dvCurrencie.Sort = "isocode";

            //	Update DESCRIPTION AED
            if (dvCurrencie.Find("AED") != -1)
            {
                // Descriptions are rewritten only for codes already present; absent codes are left
                // absent.
                query = "UPDATE Currencie SET Description = 'UTD. ARAB EM. DIRHAM' WHERE ISOCODE = 'AED'";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            //	Update DESCRIPTION ANG
            if (dvCurrencie.Find("ANG") != -1)
            {
                query = "UPDATE Currencie SET Description = 'NETH. ANTILLE FLORIN' WHERE ISOCODE = 'ANG'";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            //	Update DESCRIPTION YUN
            if (dvCurrencie.Find("YUN") != -1)
            {
                query = "UPDATE Currencie SET Description = 'SERBIAN DINAR' WHERE ISOCODE = 'YUN'";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            // Update DESCRIPTION ROL
            if (dvCurrencie.Find("ROL") != -1)
            {
                query = "UPDATE Currencie SET Description = 'NEW ROMANIAN LEU' WHERE ISOCODE = 'ROL'";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            // Update DESCRIPTION USD
            if (dvCurrencie.Find("USD") != -1)
            {
                query = "UPDATE Currencie SET Description = 'US.DOLLAR' WHERE ISOCODE = 'USD'";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            // Insert CDF	
            if (dvCurrencie.Find("CDF") == -1)
            {
                // Inserted with fixed values when the code is missing.
                query = "INSERT INTO Currencie (ISOCODE, DESCRIPTION, EXCHANGERATE, CURRENCYDATE) VALUES ('CDF', 'CONGO DEMOCRATIC FR', '560', '01/11/2007')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // Insert ARS 
            if ((dvCurrencie.Find("ARS") == -1) && (dvCurrencie.Find("ARP") != -1))
            {
                // Each successor code is added only when it is missing and its predecessor exists,
                // taking the predecessor's description, rate and date (ARS from ARP, and so on).
                // Data still in the predecessor code is moved later by CurrencyUpdate2.
                query = "INSERT INTO Currencie (ISOCODE, DESCRIPTION, EXCHANGERATE, CURRENCYDATE) VALUES ('ARS', @Description, @ExchangeRate, @CurrencyDate)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query, CreateCurrencyParameters(dvCurrencie[dvCurrencie.Find("ARP")].Row)));
            }
            // Insert BGN 
            if ((dvCurrencie.Find("BGN") == -1) && (dvCurrencie.Find("BGL") != -1))
            {
                query = "INSERT INTO Currencie (ISOCODE, DESCRIPTION, EXCHANGERATE, CURRENCYDATE) VALUES ('BGN', @Description, @ExchangeRate, @CurrencyDate)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query, CreateCurrencyParameters(dvCurrencie[dvCurrencie.Find("BGL")].Row)));
            }
            // Insert BRL 
            if ((dvCurrencie.Find("BRL") == -1) && (dvCurrencie.Find("BRR") != -1))
            {
                query = "INSERT INTO Currencie (ISOCODE, DESCRIPTION, EXCHANGERATE, CURRENCYDATE) VALUES ('BRL', @Description, @ExchangeRate, @CurrencyDate)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query, CreateCurrencyParameters(dvCurrencie[dvCurrencie.Find("BRR")].Row)));
            }
            // Insert CSD 
            if ((dvCurrencie.Find("CSD") == -1) && (dvCurrencie.Find("YUN") != -1))
            {
                query = "INSERT INTO Currencie (ISOCODE, DESCRIPTION, EXCHANGERATE, CURRENCYDATE) VALUES ('CSD', @Description, @ExchangeRate, @CurrencyDate)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query, CreateCurrencyParameters(dvCurrencie[dvCurrencie.Find("YUN")].Row)));
            }
            // Insert CZK 
            if ((dvCurrencie.Find("CZK") == -1) && (dvCurrencie.Find("CSK") != -1))
            {
                query = "INSERT INTO Currencie (ISOCODE, DESCRIPTION, EXCHANGERATE, CURRENCYDATE) VALUES ('CZK', @Description, @ExchangeRate, @CurrencyDate)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query, CreateCurrencyParameters(dvCurrencie[dvCurrencie.Find("CSK")].Row)));
            }
            // Insert MXN 
            if ((dvCurrencie.Find("MXN") == -1) && (dvCurrencie.Find("MXP") != -1))
            {
                query = "INSERT INTO Currencie (ISOCODE, DESCRIPTION, EXCHANGERATE, CURRENCYDATE) VALUES ('MXN', @Description, @ExchangeRate, @CurrencyDate)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query, CreateCurrencyParameters(dvCurrencie[dvCurrencie.Find("MXP")].Row)));
            }
            // Insert PLN 
            if ((dvCurrencie.Find("PLN") == -1) && (dvCurrencie.Find("PLZ") != -1))
            {
                query = "INSERT INTO Currencie (ISOCODE, DESCRIPTION, EXCHANGERATE, CURRENCYDATE) VALUES ('PLN', @Description, @ExchangeRate, @CurrencyDate)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query, CreateCurrencyParameters(dvCurrencie[dvCurrencie.Find("PLZ")].Row)));
            }
            // Insert RON 
            if ((dvCurrencie.Find("RON") == -1) && (dvCurrencie.Find("ROL") != -1))
            {
                query = "INSERT INTO Currencie (ISOCODE, DESCRIPTION, EXCHANGERATE, CURRENCYDATE) VALUES ('RON', @Description, @ExchangeRate, @CurrencyDate)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query, CreateCurrencyParameters(dvCurrencie[dvCurrencie.Find("ROL")].Row)));
            }
            // Insert RUB 
            if ((dvCurrencie.Find("RUB") == -1) && (dvCurrencie.Find("RUR") != -1))
            {
                query = "INSERT INTO Currencie (ISOCODE, DESCRIPTION, EXCHANGERATE, CURRENCYDATE) VALUES ('RUB', @Description, @ExchangeRate, @CurrencyDate)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query, CreateCurrencyParameters(dvCurrencie[dvCurrencie.Find("RUR")].Row)));
            }

            //Update Currencies first time for Country based currencies
            if (!CurrentBuild.IsAdvisorBuild)
            {
                // CurrencyUpdate maps each name to one legacy code and its replacement, for
                // example "Nederland" to NLG and EUR; "Zaire" maps to ZRN and CDF.
                string[] oldCountryCur = new string[] { "Oostenrijk", "Belgie", "Duitsland", "Spanje", "Finland", "Frankrijk", "Griekenland", "Ierland", "Italie", "Luxemburg", "Nederland", "Portugal", "Zaire" };
                for (int i = 0; i < oldCountryCur.Length; i++)
                {
                    CurrencyUpdate(oldCountryCur[i], dvCurrencie, dtCurrencie);
                }
                
                // Update currencyTable to acquire new records inserted for Defaults-Currency during the previous Update
                query = "SELECT * FROM Currencie";
                dtCurrencie = database.ExecuteDataSet(database.CreateSqlCommand(query)).Tables[0];
                dvCurrencie = new DataView(dtCurrencie);
                dvCurrencie.Sort = "isocode";
                // Update currencies second time for the newly inserted currencies
                string[] newCurIso = new string[] { "ARS", "BGN", "BRL", "CSD", "CZK", "MXN", "PLN", "RON", "RUB" };
                // Moves data from each predecessor (ARP, BGL and so on) into the successor code
                // inserted above; the reloaded view is what lets Find see those new rows.
                for (int i = 0; i < newCurIso.Length; i++)
                {
                    CurrencyUpdate2(newCurIso[i], dvCurrencie, dtCurrencie);
                }
            }
            // END CURRENCY SETTING------------
            string tableName;
            // Three text columns; step 16 later adds a counter key to this table through
            // UpdateAbbrevsupplTable.
            tableName = "Abbrevsuppl";
            if (!TableExists(tableName))
            {
                columnName.Add("SupplCode");
                columnName.Add("AbbrevSupplName");
                columnName.Add("FullName");

                for (int i = 0; i < columnName.Count; i++)
                {
                    columnType.Add("text");
                }
                CreateTable(tableName, columnName, columnType);
            }

            // Check Material with value '.' and '..' in Groupcode - Meterial field 
            // '.' should exist
            query = "SELECT Groupcode FROM Material WHERE Groupcode = '.'";
            // Ensures a Material row with group code '.' exists.
            dtMeasure = database.ExecuteDataSet(database.CreateSqlCommand(query)).Tables[0];
            if (dtMeasure.Rows.Count == 0)
            {
                query = "INSERT INTO Material (Groupcode, Description) VALUES ('.', '.')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            // '' should not exist
            query = "SELECT * FROM Material WHERE Groupcode = ''";
            // A DataTable can belong to only one DataSet, so the result is copied before being
            // added to dsMeasure, whose change tracking drives the save below.
            dtMeasure = database.ExecuteDataSet(database.CreateSqlCommand(query)).Tables[0].Copy();
            DataSet dsMeasure = new DataSet();
            dsMeasure.Tables.Add(dtMeasure);

            foreach (DataRow r in dtMeasure.Rows)
            {
                // Rows with an empty Material value get '.'; HasChanges is true only when at least
                // one row was edited.
                if (r["Material"].ToString() == string.Empty)
                {
                    r["Material"] = ".";
                }
            }
            if (dsMeasure.HasChanges())
            {
                query = "SELECT * FROM Material";
                database.UpdateDataSet(dsMeasure, database.CreateSqlCommand(query), dsMeasure.Tables[0].TableName);
            }

            // Every row whose Groupcode is an empty string is then removed.
            query = "DELETE FROM Material WHERE Groupcode = ''";
            database.ExecuteNonQuery(database.CreateSqlCommand(query));
        }

        /// <summary>
        /// Renames a unit code in the three tables that store one. The codes are concatenated into
        /// the SQL text; the only callers pass fixed literals from UpdateToVersion13.
        /// </summary>
        private static void UpdateUnitOfMeasurement(string oldUnitOfMeasure, string newUnitOfMeasure)
        {
            // Throws InvalidOperationException on any build other than the supplier build, before
            // any table is touched.
            if (!CurrentBuild.IsSupplierBuild)
            {
                throw new InvalidOperationException("The UpdateUnitOfMeasurement should not be hit when the current build is the supplier build.");
            }
            string query = "UPDATE Defaults SET UnitOfMeasure = '" + newUnitOfMeasure + "' WHERE UnitOfMeasure = '" + oldUnitOfMeasure + "'";
            database.ExecuteNonQuery(database.CreateSqlCommand(query));
            query = "UPDATE SparePart SET Measure = '" + newUnitOfMeasure + "' WHERE Measure = '" + oldUnitOfMeasure + "'";
            database.ExecuteNonQuery(database.CreateSqlCommand(query));
            query = "UPDATE Temp_Report_2 SET UOM = '" + newUnitOfMeasure + "' WHERE UOM = '" + oldUnitOfMeasure + "'";
            database.ExecuteNonQuery(database.CreateSqlCommand(query));
        }

        /// <summary>
        /// Adds object-type and button columns, two Project height columns with a default of 4455,
        /// and the ObjectType lookup table.
        /// </summary>
        private static void UpdateToVersion14()
        {
            string query;
            string tablename;
            ArrayList columnName = new ArrayList();
            ArrayList columnType = new ArrayList();

            // ADD COLUMN TO SpirEquip
            if (TableExists("spirequip") && !ColumnExists("SpirEquip", "ObjectType"))
            {
                query = "ALTER TABLE SpirEquip ADD COLUMN ObjectType Text(10)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // ADD COLUMN TO Defaults
            if (TableExists("defaults") && !ColumnExists("Defaults", "ObjButton1"))
            {
                // ObjButton1 to ObjButton4 later feed GetCurrentSegmentType, whose text is mapped
                // to a title segment type in step 30.
                query = "ALTER TABLE DEFAULTS ADD COLUMN ObjButton1 Text(255)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // ADD COLUMN TO Defaults
            if (TableExists("defaults") && !ColumnExists("Defaults", "ObjButton2"))
            {
                query = "ALTER TABLE DEFAULTS ADD COLUMN ObjButton2 Text(255)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // ADD COLUMN TO Defaults
            if (TableExists("defaults") && !ColumnExists("Defaults", "ObjButton3"))
            {
                query = "ALTER TABLE DEFAULTS ADD COLUMN ObjButton3 Text(255)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // ADD COLUMN TO Defaults
            if (TableExists("defaults") && !ColumnExists("Defaults", "ObjButton4"))
            {
                query = "ALTER TABLE DEFAULTS ADD COLUMN ObjButton4 Text(255)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // ADD COLUMN TO SpirEquip
            if (TableExists("spirequip") && !ColumnExists("SpirEquip", "EquipBom"))
            {
                query = "ALTER TABLE SpirEquip ADD COLUMN EquipBom Text(100)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // ADD COLUMN TO project
            if (TableExists("project") && !ColumnExists("Project", "AbbHeight"))
            {
                query = "ALTER TABLE Project ADD COLUMN AbbHeight long DEFAULT 4455";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // ADD COLUMN TO project
            if (TableExists("project") && !ColumnExists("Project", "ObjHeight"))
            {
                query = "ALTER TABLE Project ADD COLUMN ObjHeight long DEFAULT 4455";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            tablename = "ObjectType";
            if (!TableExists(tablename))
            {
                columnName.Add("ObjType");
                columnName.Add("ObjText");
                // Widths are part of the type strings here, so CreateTable emits "ObjType
                // text(10),ObjText text(20)".
                columnType.Add("text(10)");
                columnType.Add("text(20)");
                CreateTable(tablename, columnName, columnType);
            }
        }

        /// <summary>
        /// Adds range and addition columns to Project, two report columns, and the
        /// SetGridfrmCodeSpParts grid layout table.
        /// </summary>
        private static void UpdateToVersion15()
        {
            string query;
            string tableName;
            ArrayList columnName = new ArrayList();
            ArrayList columnType = new ArrayList();

            // ADD COLUMN TO project	Change for ESPIR 1.4
            if (TableExists("project") && !ColumnExists("Project", "Srange"))
            {
                query = "ALTER TABLE Project ADD COLUMN Srange text(17)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // ADD COLUMN TO project	Change for ESPIR 1.4
            if (TableExists("project") && !ColumnExists("Project", "Erange"))
            {
                query = "ALTER TABLE Project ADD COLUMN Erange text(17)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // ADD COLUMN TO project	Change for ESPIR 1.4
            if (TableExists("project") && !ColumnExists("Project", "Addition"))
            {
                query = "ALTER TABLE Project ADD COLUMN Addition integer";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // ADD COLUMN TO Temp_Report_8	Change for ESPIR 1.4
            if (TableExists("temp_report_8") && !ColumnExists("Temp_Report_8", "AdvArtNo"))
            {
                query = "ALTER TABLE Temp_Report_8 ADD COLUMN AdvArtNo Text(18)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // ADD COLUMN TO Temp_Rapport_4	Change for ESPIR 1.4
            if (TableExists("temp_report_4") && !ColumnExists("Temp_Report_4", "NoItems"))
            {
                query = "ALTER TABLE Temp_Report_4 ADD COLUMN NoItems long";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            // Create GRID EXPORT LAYOUT TABLE	Change for ESPIR 1.4.6
            tableName = "SetGridfrmCodeSpParts";
            if (!TableExists(tableName))
            {
                columnName.Clear();
                columnType.Clear();
                columnName.Add("MaterialGroup");
                columnName.Add("EqMfrPartNo");
                columnName.Add("NameEqptMfr");
                columnName.Add("EqptMfrCode");
                columnName.Add("EqAbbrevName");
                columnName.Add("OrgMfrPartNo");
                columnName.Add("NameOriginalMfr");
                columnName.Add("OrgMfrCode");
                columnName.Add("OrgAbbrevName");
                columnName.Add("AdvisorInfo");
                columnName.Add("PartInd");
                // All eleven layout columns are bit flags.
                for (int i = 0; i < columnName.Count; i++)
                {
                    columnType.Add("bit");
                }

                CreateTable(tableName, columnName, columnType);

                // Demo layout
                query = "UPDATE SetGridfrmCodeSpParts SET MaterialGroup = true, EqMfrPartNo = true, NameEqptMfr = true, EqptMfrCode = true, EqAbbrevName = true, OrgMfrPartNo = true, NameOriginalMfr = true, OrgMfrCode = true, OrgAbbrevName = true, AdvisorInfo = true, PartInd = true";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
        }

        /// <summary>
        /// Creates the user, role, region and progress tables, adds key and contact columns, seeds
        /// users per build, normalises role and user-group names, and rebuilds ObjectType,
        /// Abbrevsuppl and SparePart so they gain primary keys. Advisor builds also get article
        /// numbers for their spare parts.
        /// </summary>
        private static void UpdateToVersion16()
        {
            DataTable dtRoles = new DataTable();
            DbParameter[] dbParam;

            // Read before any change, so the '.' check below sees the table as it was when the
            // step began.
            string query = "SELECT * FROM TypeIndicator";
            DataTable dtTypeInd = database.ExecuteDataSet(database.CreateSqlCommand(query)).Tables[0];
            DataView dvTypeInd = new DataView(dtTypeInd);
            dvTypeInd.Sort = "Index";

            // Create Progress Table
            if (!TableExists("Progress"))
            {
                // A new Progress table is created and filled from the old progress-control tables;
                // an existing but empty Progress table is filled the same way.
                CreateProgressTable();
            }
            // Check if data is in table Progress is maybe an Advisor
            else if (!TableContainsRows("Progress"))
            {
                CopyTableData("Progress");
            }

            // Create Region Table
            if (!TableExists("Region"))
            {
                CreateRegionTable();
            }

            //Create User Role Table
            if (!TableExists("UserRoles"))
            {
                CreateUserTable();
            }

            //Create Roles Table
            if (!TableExists("Roles"))
            {
                CreateRolesTable();
            }

            // Update in Roles Table the value Project Coordinator (Read Only) to 'SPIR Coordinator'
            query = "UPDATE ROLES SET [RoleDescr] = 'SPIR coordinator' WHERE RoleCode = 7";
            // Role 7 is renamed both in the lookup table and in the user rows, so the two keep the
            // same text.
            database.ExecuteNonQuery(database.CreateSqlCommand(query));

            // Update in UserRoles Table the value Project Coordinator (Read Only) to 'SPIR Coordinator'
            query = "UPDATE UserRoles SET [Role] = 'SPIR coordinator' WHERE [Role] = 'Project Coordinator (Read Only)'";
            database.ExecuteNonQuery(database.CreateSqlCommand(query));

            // Create TypeIndicator "."
            if (dvTypeInd.Find(".") == -1)
            {
                // Step 30 depends on this row: after type indicators become regional,
                // FixUnresolvedTypeIndicatorIDs gives unmatched parts the ID of '.' in their
                // region.
                query = "INSERT INTO TypeIndicator ([Index], Description) VALUES ('.', '.')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            // ESPIR v2.0 ADD RegionCode field in Table Project
            if (TableExists("project") && !ColumnExists("Project", "RegionCode"))
            {
                query = "ALTER TABLE Project ADD COLUMN RegionCode long";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            // ESPIR v2.0 ADD UserCode field in Table UserRoles
            if (TableExists("userroles") && !ColumnExists("UserRoles", "UserCode"))
            {
                // Gives an older UserRoles table an auto-numbered key; CreateUserTable already
                // defines UserCode for tables it creates.
                query = "ALTER TABLE UserRoles ADD COLUMN UserCode COUNTER PRIMARY KEY";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            // ESPIR v2.0 ADD UserEmail field in Table UserRoles
            if (TableExists("userroles") && !ColumnExists("UserRoles", "UserEmail"))
            {
                query = "ALTER TABLE UserRoles ADD COLUMN UserEmail Text(255)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            // ESPIR v2.0 ADD TelephoneNumber field in Table UserRoles
            if (TableExists("userroles") && !ColumnExists("UserRoles", "TelephoneNumber"))
            {
                query = "ALTER TABLE UserRoles ADD COLUMN TelephoneNumber Text(30)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            // ESPIR v2.0 ADD ProjectCode field in Table Rec_config_id
            if (TableExists("rec_config_id") && !ColumnExists("Rec_Config_ID", "PROJECTCODE"))
            {
                // Rec_Config_ID gets the next free numeric project code. Example: codes "12", "A7"
                // and "40" parse to 12 and 40 ("A7" fails TryParse and is skipped), the maximum is
                // 40 and 41 is stored. With no numeric code the stored value is 1.
                query = "ALTER TABLE Rec_Config_ID ADD COLUMN PROJECTCODE double";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
                // Bepaling grootste ProjectCode in huidige Project
                double maxProjectCode = 0;
                double nr;
                query = "SELECT PROJECTCODE FROM PROJECT ORDER BY PROJECTCODE";

                using (DbDataReader dbDr = database.ExecuteReader(database.CreateSqlCommand(query)))
                {
                    while (dbDr.Read())
                    {
                        if (double.TryParse(dbDr[0].ToString(), out nr))
                        {
                            if (nr > maxProjectCode)
                            {
                                maxProjectCode = nr;
                            }
                        }
                    }
                    database.CloseAndDispose(dbDr);
                }

                maxProjectCode++;

                // Inserteren eerste ProjectCode in tabel Rec_Config_ID
                query = "UPDATE Rec_Config_ID SET [PROJECTCODE] = " + maxProjectCode;
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            // Project Budget changed in size
            if (TableExists("project") && ColumnExists("Project", "Budget"))
            {
                // Changes Budget from the currency type to double; guarded only by the column
                // being present.
                query = "ALTER TABLE Project ALTER COLUMN Budget double";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            query = "Select * from UserRoles";
            // Copy detaches the result from its DataSet; the same variable is reused for the
            // project list below.
            dtRoles = database.ExecuteDataSet(database.CreateSqlCommand(query)).Tables[0].Copy();
            // Add normal user based on project.projectcode
            if (dtRoles.Rows.Count == 0)
            {
                // Only reached when UserRoles is empty. On Advisor builds each project except
                // '@@@@' receives a 'Read Only' user with sequence 9999; on other builds this loop
                // inserts nothing.
                query = "Select PROJECTCODE from Project";
                dtRoles = database.ExecuteDataSet(database.CreateSqlCommand(query)).Tables[0].Copy();

                foreach (DataRow dr in dtRoles.Rows)
                {
                    if (dr[0].ToString() != "@@@@")
                    {
                        dbParam = new DbParameter[1];
                        dbParam[0] = database.CreateParameter("@ProjCode", dr[0].ToString());
                        if (CurrentBuild.IsAdvisorBuild)
                        {
                            query = "INSERT INTO UserRoles (ProjCode, Role, UserName, UserPassword, SequenceNo) VALUES (@ProjCode, '', 'Read Only', '', '9999')";
                            database.ExecuteNonQuery(database.CreateSqlCommand(query, dbParam));
                        }
                    }
                }
            }

            // Add Supplier user to UserRoles Table and RegionCode to Project table			
            if (CurrentBuild.IsSupplierBuild)
            {
                // Supplier builds add one Supplier user under project code '####', rename the
                // project named 'Supplier' and put every project in region 1. Step 35 later
                // renames '####' to '###S' in Project and UserRoles together.
                query = "INSERT INTO UserRoles (ProjCode, Role, UserName, UserPassword, SequenceNo) VALUES ('####', 'Supplier', 'Supplier', '', '9999')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));

                query = "UPDATE PROJECT set OPERATING = 'TOPOIL', PROJECTNAME = 'OILTOPIA' WHERE PROJECTNAME = 'Supplier'";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));

                query = "UPDATE PROJECT set RegionCode = '1'";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));

            }

            // ESPIR v2.0 Add userCode field to Project Coordinator (Read Only)
            if (TableExists("spir") && !ColumnExists("Spir", "UserCode"))
            {
                query = "ALTER TABLE Spir ADD COLUMN UserCode long";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            // Fills in missing SPIR owners: 1 on supplier builds, int.MaxValue (2147483647) on any
            // other build. Step 34 repeats the same fill.
            query = string.Format("UPDATE Spir SET UserCode = '{0}' WHERE UserCode IS NULL", CurrentBuild.IsSupplierBuild ? 1 : int.MaxValue);
            database.ExecuteNonQuery(database.CreateSqlCommand(query));

            // ESPIR v2.0 Add Reorded Option when item are merged
            if (TableExists("sparepart") && !ColumnExists("SparePart", "Merged"))
            {
                query = "ALTER TABLE SparePart ADD COLUMN Merged bit";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            // Keyed on ReadOnlyLine being absent, so the user-group clean-up runs once, in the
            // same pass that adds that column.
            if (TableExists("Progress") && !ColumnExists("Progress", "ReadOnlyLine"))
            {
                query = "ALTER TABLE Progress ADD COLUMN ReadOnlyLine bit";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));

                query = "UPDATE Progress SET [Usergroup] = 'Standardiser' WHERE [Usergroup] = 'Standardisor'";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));

                // Any user group not among the eight names is blanked. Rows whose Usergroup is
                // NULL stay NULL, because a comparison with NULL is never true in SQL. With the
                // OleDb provider parameters bind by position, so the array must follow the
                // placeholder order.
                query = "UPDATE Progress SET Usergroup = '' WHERE USERGROUP <> @USERGROUP1 AND USERGROUP <> @USERGROUP2 AND USERGROUP <> @USERGROUP3 AND USERGROUP <> @USERGROUP4 AND USERGROUP <> @USERGROUP5 AND USERGROUP <> @USERGROUP6 AND USERGROUP <> @USERGROUP7 AND USERGROUP <> @USERGROUP8";
                dbParam = new DbParameter[8];
                dbParam[0] = database.CreateParameter("@USERGROUP1", "EPC Contractor");
                dbParam[1] = database.CreateParameter("@USERGROUP2", "Standardiser");
                dbParam[2] = database.CreateParameter("@USERGROUP3", "Review specialist");
                dbParam[3] = database.CreateParameter("@USERGROUP4", "Maintenance Advisor");
                dbParam[4] = database.CreateParameter("@USERGROUP5", "PO Authorizer");
                dbParam[5] = database.CreateParameter("@USERGROUP6", "Data upload specialist");
                dbParam[6] = database.CreateParameter("@USERGROUP7", "SPIR coordinator");
                dbParam[7] = database.CreateParameter("@USERGROUP8", "Archive");
                database.ExecuteNonQuery(database.CreateSqlCommand(query, dbParam));

            }

            // ESPIR v2.1 Modified field PurchaseOrder text 20, to text 30
            query = "ALTER TABLE Spir ALTER COLUMN PurchaseOrder Text(30)";
            // No existence check, so Spir must exist; the field grows from 20 to 30 characters.
            database.ExecuteNonQuery(database.CreateSqlCommand(query));

            // Each of these three rebuilds one table inside a transaction so it gains a key; see
            // UpdateObjectTypeTable for the sequence.
            UpdateObjectTypeTable();
            UpdateAbbrevsupplTable();
            UpdateSparepartTable();

            // ESPIR v2.1 Calculate and update the Article Numbers for all Spareparts for Advisor build
            if (CurrentBuild.IsAdvisorBuild)
            {
                UpdateArticleNumbers();
            }
        }

        /// <summary>
        /// Replaces the spelling 'Standardisor' with 'Standardiser' in roles, user roles and
        /// progress rows; running it again changes nothing more.
        /// </summary>
        private static void UpdateToVersion17()
        {
            string query = "UPDATE ROLES SET [RoleDescr] = 'Standardiser' WHERE RoleCode = 2";
            database.ExecuteNonQuery(database.CreateSqlCommand(query));

            query = "UPDATE UserRoles SET [Role] = 'Standardiser' WHERE [Role] = 'Standardisor'";
            database.ExecuteNonQuery(database.CreateSqlCommand(query));

            query = "UPDATE Progress SET [Usergroup] = 'Standardiser' WHERE [Usergroup] = 'Standardisor'";
            database.ExecuteNonQuery(database.CreateSqlCommand(query));
        }

        /// <summary>
        /// Widens SparePart.userdef2 to 255 characters, matching userdef1 from step 12.
        /// </summary>
        private static void UpdateToVersion18()
        {
            var query = "ALTER TABLE SPAREPART ALTER COLUMN userdef2 text (255)";
            database.ExecuteNonQuery(database.CreateSqlCommand(query));
        }

        /// <summary>
        /// Adds RangeCounter as text with default 0, sets it to 0 on every project and turns
        /// Project.addition into a one-character text column; does nothing when Project is missing.
        /// </summary>
        private static void UpdateToVersion19()
        {
            if (TableExists("project"))
            {
                string query;
                if (TableExists("project") && !ColumnExists("project", "RangeCounter"))
                {
                    query = "ALTER TABLE project ADD COLUMN RangeCounter text (17) DEFAULT 0";
                    database.ExecuteNonQuery(database.CreateSqlCommand(query));
                }
                // Runs even when the column already existed, so a rerun resets every project's
                // counter to 0.
                query = "UPDATE project SET RangeCounter = 0";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));

                query = "ALTER TABLE project ALTER COLUMN addition text (1)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
        }

        /// <summary>
        /// Creates the BulkLocations, DeletedSAPItems, MainBulk, SAPLocations and VersionCheck
        /// tables when missing, then adds check columns to SpirSpare and SparePart and
        /// authentication columns to UserRoles and Region.
        /// </summary>
        private static void UpdateToVersion20()
        {
            CreateBulkLocationsTable();
            CreateDeletedSAPItemsTable();
            CreateMainBulkTable();
            CreateSAPLocationsTable();
            CreateVersionCheckTable();

            string query;
            if (TableExists("spirspare") && !ColumnExists("SpirSpare", "IsSAPChecked"))
            {
                query = "ALTER TABLE SpirSpare ADD COLUMN IsSAPChecked bit";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (TableExists("spirspare") && !ColumnExists("SpirSpare", "SAPItems"))
            {
                query = "ALTER TABLE SpirSpare ADD COLUMN SAPItems int DEFAULT 0";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (TableExists("sparepart") && !ColumnExists("SparePart", "SAPLocationID"))
            {
                query = "ALTER TABLE SparePart ADD COLUMN SAPLocationID text (255)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (TableExists("UserRoles"))
            {
                if (!ColumnExists("UserRoles", "WindowsAuthentication"))
                {
                    // UserRoles and Region get the same pair: a WindowsAuthentication flag
                    // defaulting to 0 and a free-text UserID.
                    query = "ALTER TABLE UserRoles ADD COLUMN WindowsAuthentication bit DEFAULT 0";
                    database.ExecuteNonQuery(database.CreateSqlCommand(query));
                }
                if (!ColumnExists("UserRoles", "UserID"))
                {
                    query = "ALTER TABLE UserRoles ADD COLUMN UserID text";
                    database.ExecuteNonQuery(database.CreateSqlCommand(query));
                }
            }
            if (TableExists("Region"))
            {
                if (!ColumnExists("Region", "WindowsAuthentication"))
                {
                    query = "ALTER TABLE Region ADD COLUMN WindowsAuthentication bit DEFAULT 0";
                    database.ExecuteNonQuery(database.CreateSqlCommand(query));
                }
                if (!ColumnExists("Region", "UserID"))
                {
                    query = "ALTER TABLE Region ADD COLUMN UserID text";
                    database.ExecuteNonQuery(database.CreateSqlCommand(query));
                }
            }
        }

        /// <summary>
        /// Adds lookup indexes to the two location tables, inserts missing currencies, and adds
        /// MainBulk.CleanMFRPN.
        /// </summary>
        private static void UpdateToVersion21()
        {
            string query;

            // GetIndexes returns index names; each index is created only when its name is absent,
            // so a rerun does not fail on a duplicate.
            List<string> indexes = database.GetIndexes("SAPLocations");
            if (!indexes.Contains("IX_SAPLocations"))
            {
                query = "CREATE INDEX IX_SAPLocations on SAPLocations (MATNR, WERKS)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            indexes.Clear();

            indexes = database.GetIndexes("BulkLocations");
            if (!indexes.Contains("IX_BulkLocations"))
            {
                query = "CREATE INDEX IX_BulkLocations on BulkLocations (MATNR)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            // Each currency is inserted only when FieldExists finds no row with that ISOCODE. The
            // INSERTs give no column list, so they depend on Currencie's columns being ISOCODE,
            // DESCRIPTION, EXCHANGERATE, CURRENCYDATE in that order, as step 13 names them.
            if (!FieldExists("CURRENCIE", "ISOCODE", "AOA"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('AOA', 'ANGOLA KWANZA', 90.0175, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "AZM"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('AZM', 'AZERBAIJAN MANAT', 46.065, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "BBD"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('BBD', 'BARBADOS DOLLAR', 2, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "BDT"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('BDT', 'BANGLADESH TAKA', 69.425, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "BMD"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('BMD', 'BERMUDAN DOLLAR', 1, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "BSD"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('BSD', 'BAHAMAN DOLLAR', 1, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "BWP"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('BWP', 'BOTSWANA PULA', 6.8799, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "BZD"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('BZD', 'BELIZE DOLLAR', 1.95, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "COP"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('COP', 'COLUMBIAN PESO', 1825.95, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "CRC"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('CRC', 'COSTA RICA COLON', 509.2, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "CUP"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('CUP', 'CUBAN PESO', 1, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "CVE"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('CVE', 'CAPE VERDE ESCUDO', 86.95, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "CYP"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('CYP', 'CYPRUS POUND', 0.3978, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "DJF"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('DJF', 'DJIBOUTI FRANC', 175.75, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "ECS"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('ECS', 'ECUADOR SUCRE', 25, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "ETB"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('ETB', 'ETHIOPIAN BIRR', 13.6966, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "FJD"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('FJD', 'FIJI DOLLAR', 1.9535, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "GHC"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('GHC', 'GHANIAN CEDI', 97.25, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "GMD"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('GMD', 'GAMBIAN DALASI', 29.5, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "GTQ"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('GTQ', 'GUATEMALAN QUETZAL', 8.0675, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "GYD"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('GYD', 'GUYANESE DOLLAR', 204.95, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "HNL"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('HNL', 'HONDURAN LEMPIRA', 18.895, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "HRK"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('HRK', 'CROATIAN KUNA', 5.7198, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "HTG"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('HTG', 'HAITIAN GOURDE', 39.75, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "JMD"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('JMD', 'JAMAICAN DOLLAR', 85.175, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "KES"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('KES', 'KENYAN SHILLING', 81, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "KHR"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('KHR', 'CAMBODIAN RIEL', 42.505, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "KZD"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('KZD', 'USD FOR KASHAGAN FROM ZK1', 1, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "KZT"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('KZT', 'KAZAKHSTANI TENGE', 147.205, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "LBP"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('LBP', 'LEBANESE POUND', 15.01, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "LKR"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('LKR', 'SRI LANKAN RUPEE', 112.72, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "MGF"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('MGF', 'MADAGASCAN FRANC', 92.75, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "MMK"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('MMK', 'MYANMAR KYAT', 6.435, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "MRO"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('MRO', 'MAURITANIAN OUGUIYA', 286.5, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "MTL"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('MTL', 'MALTESE LIRA', 2.93, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "MUR"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('MUR', 'MAURITIAN RUPEE', 30.85, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "MWK"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('MWK', 'MALAWI KWACHA', 150.7734, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "MZM"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('MZM', 'MOZAMBIQUE METICAL', 25.86033, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "MZN"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('MZN', 'MOZAMBIQUE METICAL', 36.75, '2010-09-01');";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "NAD"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('NAD', 'NAMIBIAN DOLLAR', 7.3762, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "NIC"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('NIC', 'NICARAGUAN CORDOBA', 19.18, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "PAB"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('PAB', 'PANAMANIAN BALBOA', 1, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "PGK"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('PGK', 'PAPUA NEW GUINEA KINA', 2.7194, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "RUD"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('RUD', 'USD FOR SAKHALIN FROM ZR1', 1, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "RWF"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('RWF', 'RWANDAN FRANC', 587.19, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "SBD"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('SBD', 'SOLOMON ISLANDS DOLLAR', 7.9239, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "SCR"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('SCR', 'SEYCHELLES RUPEE', 12.4738, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "SLL"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('SLL', 'LEONE', 39.71215, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "SRG"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('SRG', 'SURINAM GUILDER', 25.15, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "SVC"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('SVC', 'EL SALVADOR COLON', 8.7475, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "SZL"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('SZL', 'SWAZILAND LILANGENI', 7.3762, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "TOP"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('TOP', 'TONGAN PAANGA', 1.9539, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "TRY"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('TRY', 'TURKISH LIRA', 1.5247, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "TZS"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('TZS', 'TANZANIAN SHILLING', 15.22, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "UGX"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('UGX', 'UGANDAN SHILLING', 22.65, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "VEF"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('VEF', 'VENEZUELAN BOLIVAR FUERTE', 4.2946, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "VUV"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('VUV', 'VANUATU VATU', 101.915, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "WST"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('WST', 'SAMOAN TALA', 2.5407, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "XAF"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('XAF', 'GABON C.F.A FRANC', 515.5071, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "XCD"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('XCD', 'EAST CARRIBEAN DOLLAR', 2.7, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "XPF"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('XPF', 'CFP FRANC', 93.7168, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "YER"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('YER', 'YEMENI RYAL', 215.1, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "ZMK"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('ZMK', 'ZAMBIAN KWACHA', 49.3, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!FieldExists("CURRENCIE", "ISOCODE", "ZWD"))
            {
                query = "INSERT INTO CURRENCIE VALUES ('ZWD', 'ZIMBABWEAN DOLLAR', 0.06376, '2010-09-01')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // CheckPreviousDBVersions uses this column as the marker for step 21.
            if (TableExists("mainbulk") && !ColumnExists("MainBulk", "CleanMFRPN"))
            {
                query = "ALTER TABLE MainBulk ADD COLUMN CleanMFRPN TEXT(40)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
        }

        /// <summary>
        /// Adds the SPILColumns table, a price-adjustment column, EPC columns and export flags,
        /// SAPMMArtNo fields, widens drawing and position numbers to 80 characters, and adds seven
        /// measure codes.
        /// </summary>
        private static void UpdateToVersion22()
        {
            string query = string.Empty;
            CreateSPILColumnsTable();
            if (TableExists("HistSpir") && !ColumnExists("HistSpir", "Price_adjustment"))
            {
                query = "ALTER TABLE HistSpir ADD COLUMN Price_adjustment DOUBLE DEFAULT 0";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (TableExists("SpareSuppl") && !ColumnExists("SpareSuppl", "EPCArtNo"))
            {
                query = "ALTER TABLE SpareSuppl ADD COLUMN EPCArtNo TEXT(20) NULL";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (TableExists("SpirSpare"))
            {
                if (!ColumnExists("SpirSpare", "EPCCom"))
                {
                    query = "ALTER TABLE SpirSpare ADD COLUMN EPCCom STRING(8) NULL";
                    database.ExecuteNonQuery(database.CreateSqlCommand(query));
                }
                if (!ColumnExists("SpirSpare", "EPCInit"))
                {
                    query = "ALTER TABLE SpirSpare ADD COLUMN EPCInit STRING(8) NULL";
                    database.ExecuteNonQuery(database.CreateSqlCommand(query));
                }
                if (!ColumnExists("SpirSpare", "EPCNorm"))
                {
                    query = "ALTER TABLE SpirSpare ADD COLUMN EPCNorm STRING(8) NULL";
                    database.ExecuteNonQuery(database.CreateSqlCommand(query));
                }
            }
            query = "ALTER TABLE SpareSpirEquip ALTER COLUMN DrawNo Text(80)";
            database.ExecuteNonQuery(database.CreateSqlCommand(query));
            query = "ALTER TABLE SpareSpirEquip ALTER COLUMN PosNo Text(80)";
            database.ExecuteNonQuery(database.CreateSqlCommand(query));

            if (TableExists("sparepart") && !ColumnExists("SparePart", "SAPMMArtNo"))
            {
                query = "ALTER TABLE SparePart ADD COLUMN SAPMMArtNo text (20)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (TableExists("SetGridfrmCodeSpParts") && !ColumnExists("SetGridfrmCodeSpParts", "EPCArtNo"))
            {
                query = "ALTER TABLE SetGridfrmCodeSpParts ADD COLUMN EPCArtNo bit";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (TableExists("SetGridfrmCodeSpParts") && !ColumnExists("SetGridfrmCodeSpParts", "SAPMMArtNo"))
            {
                query = "ALTER TABLE SetGridfrmCodeSpParts ADD COLUMN SAPMMArtNo bit";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (TableExists("exportspsets") && !ColumnExists("ExportSpSets", "SAPMMArtNo"))
            {
                query = "ALTER TABLE ExportSpSets ADD COLUMN SAPMMArtNo bit";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (TableExists("exportspsets") && !ColumnExists("ExportSpSets", "EPCArtNo"))
            {
                query = "ALTER TABLE ExportSpSets ADD COLUMN EPCArtNo bit";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (TableExists("exportspsets") && !ColumnExists("ExportSpSets", "EPCCom"))
            {
                query = "ALTER TABLE ExportSpSets ADD COLUMN EPCCom bit";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (TableExists("exportspsets") && !ColumnExists("ExportSpSets", "EPCInit"))
            {
                query = "ALTER TABLE ExportSpSets ADD COLUMN EPCInit bit";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // The seven flag UPDATEs sit inside this branch, so they run only in the pass that
            // adds EPCNorm and switch the new grid and export columns on a single time.
            if (TableExists("exportspsets") && !ColumnExists("ExportSpSets", "EPCNorm"))
            {
                query = "ALTER TABLE ExportSpSets ADD COLUMN EPCNorm bit";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));

                query = "UPDATE SetGridfrmCodeSpParts SET EPCArtNo = true";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
                query = "UPDATE SetGridfrmCodeSpParts SET SAPMMArtNo = true";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
                query = "UPDATE ExportSpSets SET SAPMMArtNo = true";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
                query = "UPDATE ExportSpSets SET EPCArtNo = true";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
                query = "UPDATE ExportSpSets SET EPCCom = true";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
                query = "UPDATE ExportSpSets SET EPCInit = true";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
                query = "UPDATE ExportSpSets SET EPCNorm = true";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            if (TableExists("saplocations") && !ColumnExists("SAPLocations", "ProjectCode"))
            {
                query = "ALTER TABLE SAPLocations ADD COLUMN ProjectCode STRING(4) NULL";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            // Same insert-if-absent pattern as step 13; KIT is the marker CheckPreviousDBVersions
            // tests for this step.
            query = "SELECT measurecode FROM Measure";
            DataTable dtMeasure = database.ExecuteDataSet(database.CreateSqlCommand(query)).Tables[0];
            DataView dvMeasure = new DataView(dtMeasure);
            dvMeasure.Sort = "MEASURECODE";
            // FT
            if (dvMeasure.Find("FT") == -1)
            {
                query = "INSERT INTO Measure(MEASURECODE,DESCRIPTION) VALUES('FT','FEET')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // FT2
            if (dvMeasure.Find("FT2") == -1)
            {
                query = "INSERT INTO Measure(MEASURECODE,DESCRIPTION) VALUES('FT2','SQUARE FOOT')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            //FT3
            if (dvMeasure.Find("FT3") == -1)
            {
                query = "INSERT INTO Measure(MEASURECODE,DESCRIPTION) VALUES('FT3','CUBIC FOOT')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            //IN
            if (dvMeasure.Find("IN") == -1)
            {
                query = "INSERT INTO Measure(MEASURECODE,DESCRIPTION) VALUES('IN','INCH')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            //LB
            if (dvMeasure.Find("LB") == -1)
            {
                query = "INSERT INTO Measure(MEASURECODE,DESCRIPTION) VALUES('LB','US POUND')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            //UGL
            if (dvMeasure.Find("UGL") == -1)
            {
                query = "INSERT INTO Measure(MEASURECODE,DESCRIPTION) VALUES('UGL','US GALLON')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            //KIT
            if (dvMeasure.Find("KIT") == -1)
            {
                query = "INSERT INTO Measure(MEASURECODE,DESCRIPTION) VALUES('KIT','KIT')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
        }

        /// <summary>
        /// Adds review comment columns to SpirEquip and SpareSpirEquip when they are missing.
        /// </summary>
        private static void UpdateToVersion23()
        {
            string query = string.Empty;
            if (TableExists("SpirEquip") && !ColumnExists("SpirEquip", "EqReviewComments"))
            {
                query = "ALTER TABLE SpirEquip ADD COLUMN EqReviewComments text ";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (TableExists("SpareSpirEquip") && !ColumnExists("SpareSpirEquip", "SpReviewComments"))
            {
                query = "ALTER TABLE SpareSpirEquip ADD COLUMN SpReviewComments text ";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
        }

        /// <summary>
        /// Sets LeadTime to 0 on every SpareSuppl row when that column exists.
        /// </summary>
        private static void UpdateToVersion24()
        {
            string query = string.Empty;
            if (TableExists("SpareSuppl") && ColumnExists("SpareSuppl", "LeadTime"))
            {
                query = "UPDATE SpareSuppl SET LeadTime = 0";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
        }

        /// <summary>
        /// Adds SPIRReviewComments to Spir when missing.
        /// </summary>
        private static void UpdateToVersion25()
        {
            string query = string.Empty;
            if (TableExists("Spir") && !ColumnExists("Spir", "SPIRReviewComments"))
            {
                query = "ALTER TABLE Spir ADD COLUMN SPIRReviewComments text ";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
        }

        /// <summary>
        /// Adds CompanyLogo to Project when missing.
        /// </summary>
        private static void UpdateToVersion26()
        {
            string query = string.Empty;
            if (TableExists("Project") && !ColumnExists("project", "CompanyLogo"))
            {
                // OLEOBJECT is the Access long binary column type.
                query = "ALTER TABLE Project ADD COLUMN CompanyLogo OLEOBJECT";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
        }

        /// <summary>
        /// Adds SpirSpareReviewComments to SpirSpare when missing.
        /// </summary>
        private static void UpdateToVersion27()
        {
            string query = string.Empty;
            if (TableExists("SpirSpare") && !ColumnExists("SpirSpare", "SpirSpareReviewComments"))
            {
                query = "ALTER TABLE SpirSpare ADD COLUMN SpirSpareReviewComments text";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
        }

        /// <summary>
        /// Adds a SpReviewComments export flag, clears it on every row, then moves region
        /// administrators into a LocalAdmins table linked to regions through RegionLocalAdmins.
        /// </summary>
        private static void UpdateToVersion28()
        {
            string query = string.Empty;
            string tableName;
            ArrayList columnName = new ArrayList();
            ArrayList columnType = new ArrayList();

            if (TableExists("ExportSpSets") && !ColumnExists("ExportSpSets", "SpReviewComments"))
            {
                query = "ALTER TABLE ExportSpSets ADD COLUMN SpReviewComments bit";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            if (TableExists("ExportSpSets") && ColumnExists("ExportSpSets", "SpReviewComments"))
            {
                // Runs whether or not the column was just added, so every rerun sets all flags
                // back to false.
                query = "UPDATE ExportSpSets SET SpReviewComments = false";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            tableName = "LocalAdmins";
            if (!TableExists(tableName))
            {
                columnName.Clear();
                columnType.Clear();
                columnName.Add("ID");
                columnName.Add("AdminName");
                columnName.Add("WindowsAuthentication");
                columnName.Add("UserId");

                // AUTOINCREMENT gives each admin an ID; RegionLocalAdmins.AdminCode stores that
                // ID.
                columnType.Add("AUTOINCREMENT NOT NULL PRIMARY KEY");
                columnType.Add("Text (255)");
                columnType.Add("bit NOT NULL");
                columnType.Add("Text");

                CreateTable(tableName, columnName, columnType);
            }

            // The SELECT is run through ExecuteNonQuery and its return value compared with 1; when
            // it is below 1, LocalAdmins is filled with each distinct admin name, authentication
            // flag and user id found in Region.
            query = "SELECT len(AdminName) FROM LocalAdmins";
            if (database.ExecuteNonQuery(database.CreateSqlCommand(query)) < 1)
            {
                query = "INSERT INTO LocalAdmins (AdminName, WindowsAuthentication, UserId) SELECT DISTINCT AdminName, WindowsAuthentication, UserID FROM Region";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            tableName = "RegionLocalAdmins";
            if (!TableExists(tableName))
            {
                columnName.Clear();
                columnType.Clear();
                columnName.Add("ID");
                columnName.Add("RegionCode");
                columnName.Add("AdminCode");
                columnName.Add("AdminPassword");

                columnType.Add("AUTOINCREMENT NOT NULL PRIMARY KEY");
                columnType.Add("int");
                columnType.Add("int");
                columnType.Add("text (255)");

                CreateTable(tableName, columnName, columnType);
            }

            query = "SELECT len(RegionCode) FROM RegionLocalAdmins ";
            if (database.ExecuteNonQuery(database.CreateSqlCommand(query)) < 1)
            {
                // Each region is linked to the LocalAdmins row with the same admin name and
                // authentication flag, carrying its password across. The two INSERTs differ only
                // in whether Region.UserID is NULL.
                query = "INSERT INTO RegionLocalAdmins (RegionCode, AdminCode, AdminPassword)" +
                        " SELECT" +
                        "     Region.RegionCode AS region_id," +
                        "     LocalAdmins.ID AS localadmins_id," +
                        "     Region.AdminPassword" +
                        " FROM" +
                        "     (Region" +
                        "         INNER JOIN" +
                        "             LocalAdmins ON Region.AdminName = LocalAdmins.AdminName" +
                        "                         AND Region.WindowsAuthentication = LocalAdmins.WindowsAuthentication)" +
                        " WHERE" +
                        "     (Region.UserID IS NULL)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));

                query = "INSERT INTO RegionLocalAdmins (RegionCode, AdminCode, AdminPassword)" +
                        " SELECT" +
                        "     Region.RegionCode AS region_id," +
                        "     LocalAdmins.ID AS localadmins_id," +
                        "     Region.AdminPassword" +
                        " FROM" +
                        "     (Region" +
                        "         INNER JOIN" +
                        "             LocalAdmins ON Region.AdminName = LocalAdmins.AdminName" +
                        "                         AND Region.WindowsAuthentication = LocalAdmins.WindowsAuthentication)" +
                        " WHERE" +
                        "     (Region.UserID IS NOT NULL)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
        }

        /// <summary>
        /// Adds SetGridfrmCodeSpParts.ProjectCode inside a transaction. A failure rolls back and
        /// rethrows, so the version is not advanced; in every case the transaction is handed back
        /// through ReturnTransaction before it is disposed.
        /// </summary>
        private static void UpdateToVersion29()
        {
            DbTransaction transaction = database.BeginTransaction();
            try
            {
                if (TableExists("SetGridfrmCodeSpParts") && !ColumnExists("SetGridfrmCodeSpParts", "ProjectCode"))
                {
                    database.ExecuteNonQuery(database.CreateSqlCommand("ALTER TABLE SetGridfrmCodeSpParts ADD COLUMN ProjectCode Text(25)"));
                }

                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
            finally
            {
                database.ReturnTransaction(transaction);
                transaction.Dispose();
            }
        }

        /// <summary>
        /// Three changes, each committed in its own transaction: type indicators become per region,
        /// nine text columns get compression, and the title segment tables are created and seeded.
        /// If a later part fails, earlier parts stay committed while the version stays at 30, but
        /// each part checks its own state, so a rerun skips finished work.
        /// </summary>
        private static void UpdateToVersion30()
        {
            MakeTypeIndicatorRegional();
            EnableCompression();
            ImplementBoMTitleChanges();
        }

        /// <summary>
        /// Sets TruncateToLength to 40 on every segment rule, but only when database.CurrentVersion
        /// reports a value below 31.
        /// </summary>
        private static void UpdateToVersion31()
        {
            if (database.CurrentVersion < 31)
            {
                DbTransaction transaction = database.BeginTransaction();
                try
                {
                    StringBuilder qualry = new StringBuilder();
                    qualry.Append("UPDATE EquipmentBoMTitleSegmentRules ");
                    qualry.Append("SET TruncateToLength = @TRUNCATETOLENGTH");

                    DbParameter param = database.CreateParameter("@TRUNCATETOLENGTH", 40);

                    database.ExecuteNonQuery(database.CreateSqlCommand(qualry.ToString(), new DbParameter[] { param }));

                    transaction.Commit();
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
                finally
                {
                    database.ReturnTransaction(transaction);
                    transaction.Dispose();
                }
            }
        }

        /// <summary>
        /// Delegates to the class of the same name in the DatabaseUpdates namespace, which receives
        /// the shared database wrapper.
        /// </summary>
        private static void UpdateToVersion32()
        {
            UpdateToVersion32 update = new UpdateToVersion32(database);
            update.Execute();
        }

        /// <summary>
        /// Delegates to the class of the same name, passing the shared database wrapper.
        /// </summary>
        private static void UpdateToVersion33()
        {
            UpdateToVersion33 update = new UpdateToVersion33(database);
            update.Execute();
        }

        /// <summary>
        /// Runs the version-34 class, then repeats the Spir.UserCode fill from step 16 (1 on
        /// supplier builds, int.MaxValue otherwise) for rows that are still NULL.
        /// </summary>
        private static void UpdateToVersion34()
        {
            UpdateToVersion34 update = new UpdateToVersion34(database);
            update.Execute();

            string query = string.Format("UPDATE Spir SET UserCode = '{0}' WHERE UserCode IS NULL", CurrentBuild.IsSupplierBuild ? 1 : int.MaxValue);
            database.ExecuteNonQuery(database.CreateSqlCommand(query));
        }

        /// <summary>
        /// Unnumbered patch, run after each update and by DBNeedsUpdate whenever the database is
        /// current. Every part is guarded by an index lookup, a column check or a WHERE clause, so
        /// once applied, further calls change nothing.
        /// </summary>
        private static void UpdateToVersion35()
        {
            string query;

            if (CurrentBuild.IsSupplierBuild)
            {
                // Both tables are renamed together so user rows still match their project code.
                query = "UPDATE Project SET PROJECTCODE='###S' WHERE PROJECTCODE='####'";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));

                query = "UPDATE UserRoles SET ProjCode='###S' WHERE ProjCode='####'";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            var mainBulkIndexes = database.GetIndexes("MainBulk");
            if (mainBulkIndexes.Contains("IX_MainBulk_MATNR"))
            {
                query = "DROP INDEX IX_MainBulk_MATNR ON MainBulk";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            // The RegionCode/MATNR index below needs SAPLocations.RegionCode, so the version-32
            // class is run again with Force when the column is missing.
            if (!ColumnExists("SAPLocations", "RegionCode"))
            {
                new UpdateToVersion32(database) { Force = true }.Execute();
            }

            // The index names are read once. Dropping IX_SAPLocations does not affect the later
            // check, which looks for a different name.
            var sapLocationsIndexes = database.GetIndexes("SAPLocations");

            if (sapLocationsIndexes.Contains("IX_SAPLocations"))
            {
                query = "DROP INDEX IX_SAPLocations ON SAPLocations";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            if (!sapLocationsIndexes.Contains("IX_SAPLocations_RegionCode_MATNR"))
            {
                query = "CREATE INDEX IX_SAPLocations_RegionCode_MATNR on SAPLocations (RegionCode, MATNR)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            // Each index is created only when its name is absent from the list read here.
            var sparePartSupplierIndexes = database.GetIndexes("SpareSuppl");
            if (!sparePartSupplierIndexes.Contains("IX_SpareSuppl_SparePartID_SupplSPIRID"))
            {
                query = "CREATE INDEX IX_SpareSuppl_SparePartID_SupplSPIRID on SpareSuppl (SparePartID, SupplSPIRID)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            if (!sparePartSupplierIndexes.Contains("IX_SpareSuppl_SupplOrderNumb_CompanyID"))
            {
                query = "CREATE INDEX IX_SpareSuppl_SupplOrderNumb_CompanyID on SpareSuppl (SupplOrderNumb, CompanyID)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            if (!sparePartSupplierIndexes.Contains("IX_SpareSuppl_SupplOrderNumbClean_CompanyID_SupplSPIRID"))
            {
                query = "CREATE INDEX IX_SpareSuppl_SupplOrderNumbClean_CompanyID_SupplSPIRID on SpareSuppl (SupplOrderNumbClean, CompanyID, SupplSPIRID)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            if (!sparePartSupplierIndexes.Contains("IX_SpareSuppl_SupplSPIRID"))
            {
                query = "CREATE INDEX IX_SpareSuppl_SupplSPIRID on SpareSuppl (SupplSPIRID)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            var sparePartEquipmentIndexes = database.GetIndexes("SpareSpirEquip");

            if (!sparePartEquipmentIndexes.Contains("IX_SpareSpirEquip_SparePartID"))
            {
                query = "CREATE INDEX IX_SpareSpirEquip_SparePartID on SpareSpirEquip (SparePartID)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            if (!sparePartEquipmentIndexes.Contains("IX_SpareSpirEquip_SpirEquipId_SparePartID"))
            {
                query = "CREATE INDEX IX_SpareSpirEquip_SpirEquipId_SparePartID on SpareSpirEquip (SpirEquipId, SparePartID)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            var equipSerialIndexes = database.GetIndexes("SerialSpirEquip");

            if (!equipSerialIndexes.Contains("IX_SerialSpirEquip_SpirEquipID"))
            {
                query = "CREATE INDEX IX_SerialSpirEquip_SpirEquipID on SerialSpirEquip (SpirEquipID)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            var sparePartIndexes = database.GetIndexes("SparePart");
            if (!sparePartIndexes.Contains("IX_SparePart_AdvArtNo"))
            {
                query = "CREATE INDEX IX_SparePart_AdvArtNo on SparePart (AdvArtNo)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            var sparePartRequestIndexes = database.GetIndexes("SpirSpare");
            if (!sparePartRequestIndexes.Contains("IX_SpirSpare_SpirID"))
            {
                query = "CREATE INDEX IX_SpirSpare_SpirID on SpirSpare (SpirID)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            var equipmentIndexes = database.GetIndexes("SpirEquip");
            if (!equipmentIndexes.Contains("IX_SpirEquip_SpirId"))
            {
                query = "CREATE INDEX IX_SpirEquip_SpirId on SpirEquip (SpirID)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            if (!equipmentIndexes.Contains("IX_SpirEquip_ParentEquip"))
            {
                query = "CREATE INDEX IX_SpirEquip_ParentEquip on SpirEquip (ParentEquip)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            var supplierIndexes = database.GetIndexes("Abbrevsuppl");
            if (!supplierIndexes.Contains("IX_Abbrevsuppl_SupplCode"))
            {
                query = "CREATE INDEX IX_Abbrevsuppl_SupplCode on Abbrevsuppl (SupplCode)";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));

                // Tied to creating the Abbrevsuppl index, so the labels are set only in the pass
                // that creates it and are not reapplied afterwards.
                if (CurrentBuild.IsSupplierBuild)
                {
                    query = "UPDATE Defaults SET UserDefLabel1 = 'MFC extra info', UserDefLabel2 = 'EPC extra info'";
                    database.ExecuteNonQuery(database.CreateSqlCommand(query));
                }
            }
        }

        /// <summary>
        /// Creates the rule, configuration and segment tables, links SpirEquip to segments and
        /// seeds one configuration per region inside one transaction; any failure rolls everything
        /// back and rethrows. The order matters because configurations and segments reference the
        /// rule table, which must exist first.
        /// </summary>
        private static void ImplementBoMTitleChanges()
        {
            DbTransaction transaction = database.BeginTransaction();
            try
            {
                ImplementBoMTitleConfigurationChanges();
                ImplementChangesBoMTitleHandling();
                CreateBoMTitleConfiguration();

                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
            finally
            {
                database.ReturnTransaction(transaction);
                transaction.Dispose();
            }
        }

        /// <summary>
        /// Reads the four ObjButton texts from Defaults once, so every region receives the same
        /// four segment types. Example: with region codes 1, 2 and 3, twelve rule rows and three
        /// configuration rows are inserted. It does not check for configuration rows that already
        /// exist.
        /// </summary>
        private static void CreateBoMTitleConfiguration()
        {
            BoMTitleSegmentTypes segment1Type = MapToBoMTitleSegmentType(GetCurrentSegmentType(1), 1);
            BoMTitleSegmentTypes segment2Type = MapToBoMTitleSegmentType(GetCurrentSegmentType(2), 2);
            BoMTitleSegmentTypes segment3Type = MapToBoMTitleSegmentType(GetCurrentSegmentType(3), 3);
            BoMTitleSegmentTypes segment4Type = MapToBoMTitleSegmentType(GetCurrentSegmentType(4), 4);

            var regionCodes = GetRegionCodes();
            foreach (int regionCode in regionCodes)
            {
                InsertBoMTitleConfiguration(regionCode, segment1Type, segment2Type, segment3Type, segment4Type);
            }
        }

        /// <summary>
        /// Each region gets its own four rule rows, so no rule row is shared between regions; the
        /// truncation threshold is fixed at 40. The parameters follow placeholder order, which the
        /// OleDb provider binds by position.
        /// </summary>
        private static void InsertBoMTitleConfiguration(int regionCode, BoMTitleSegmentTypes segment1Type, BoMTitleSegmentTypes segment2Type, BoMTitleSegmentTypes segment3Type, BoMTitleSegmentTypes segment4Type)
        {
            int segment1RuleId = InsertSegmentRule(segment1Type);
            int segment2RuleId = InsertSegmentRule(segment2Type);
            int segment3RuleId = InsertSegmentRule(segment3Type);
            int segment4RuleId = InsertSegmentRule(segment4Type);

            StringBuilder qualry = new StringBuilder();
            qualry.Append("INSERT INTO EquipmentBoMTitleConfigurations ");
            qualry.Append("(RegionCode, TruncationThreshold, Segment1RuleId, Segment2RuleId, Segment3RuleId, Segment4RuleId) ");
            qualry.Append("VALUES ");
            qualry.Append("(@RegionCode, @TruncationThreshold, @Segment1RuleId, @Segment2RuleId, @Segment3RuleId, @Segment4RuleId)");

            DbParameter[] param =
                {
                    database.CreateParameter("@RegionCode", regionCode),
                    database.CreateParameter("@TruncationThreshold", 40),
                    database.CreateParameter("@Segment1RuleId", segment1RuleId),
                    database.CreateParameter("@Segment2RuleId", segment2RuleId),
                    database.CreateParameter("@Segment3RuleId", segment3RuleId),
                    database.CreateParameter("@Segment4RuleId", segment4RuleId)
                };
            database.ExecuteNonQuery(database.CreateSqlCommand(qualry.ToString(), param));
        }

        private static int InsertSegmentRule(BoMTitleSegmentTypes segmentType)
        {
            StringBuilder qualry = new StringBuilder();
            qualry.Append("INSERT INTO EquipmentBoMTitleSegmentRules (SegmentType) ");
            qualry.Append("VALUES ");
            qualry.Append("(");
            qualry.Append((int)segmentType);
            qualry.Append(")");

            database.ExecuteScalar(database.CreateSqlCommand(qualry.ToString()));
            return (int)database.ExecuteScalar(database.CreateSqlCommand("SELECT @@IDENTITY"));
        }

        /// <summary>
        /// Collects every non-null RegionCode, including the central '@@@@' region created with
        /// code 1. It returns null, not an empty sequence, when none is found.
        /// </summary>
        private static IEnumerable<int> GetRegionCodes()
        {
            List<int> result = new List<int>();
            using (var dbDr = database.ExecuteReader(database.CreateSqlCommand("SELECT RegionCode FROM Region")))
            {
                while (dbDr.Read())
                {
                    if (!dbDr.IsDBNull(0))
                    {
                        result.Add(dbDr.GetInt32(0));
                    }
                }
                database.CloseAndDispose(dbDr);
            }
            if (result.Count > 0)
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Compares the stored button text in upper case against five labels. Null or empty gives
        /// None; any other text falls back to a default by slot: 1 ObjectType, 2 MfcFullName, 3
        /// MfcModelNr, 4 Description. Example: "manuf abbrev name" gives AbbreviatedName, while
        /// "Spare" in slot 3 gives MfcModelNr.
        /// </summary>
        private static BoMTitleSegmentTypes MapToBoMTitleSegmentType(string currentSegmentType, int segmentNr)
        {
            if (string.IsNullOrEmpty(currentSegmentType))
            {
                return BoMTitleSegmentTypes.None;
            }

            switch (currentSegmentType.ToUpper())
            {
                case "OBJECT TYPE":
                    return BoMTitleSegmentTypes.ObjectType;
                case "MANUF FULL NAME":
                    return BoMTitleSegmentTypes.MfcFullName;
                case "MANUF ABBREV NAME":
                    return BoMTitleSegmentTypes.AbbreviatedName;
                case "MANUF. EQPT DESCRIPTION":
                    return BoMTitleSegmentTypes.Description;
                case "MANUF MODEL/ TYPE NO.":
                    return BoMTitleSegmentTypes.MfcModelNr;
                default:
                    // determining defaults!
                    switch (segmentNr)
                    {
                        case 1:
                            return BoMTitleSegmentTypes.ObjectType;
                        case 2:
                            return BoMTitleSegmentTypes.MfcFullName;
                        case 3:
                            return BoMTitleSegmentTypes.MfcModelNr;
                        case 4:
                            return BoMTitleSegmentTypes.Description;
                        default:
                            return BoMTitleSegmentTypes.ObjectType;
                    }
            }
        }

        /// <summary>
        /// Returns null for slot numbers outside 1 to 4; otherwise reads ObjButtonN from the first
        /// Defaults row. A DBNull value turns into "" through ToString, which
        /// MapToBoMTitleSegmentType maps to None.
        /// </summary>
        private static string GetCurrentSegmentType(int segmentNumber)
        {
            if (segmentNumber < 1 || segmentNumber > 4)
            {
                return null;
            }

            string query = "SELECT TOP 1 ObjButton" + segmentNumber + " FROM Defaults";

            return database.ExecuteScalar(database.CreateSqlCommand(query)).ToString();
        }

        /// <summary>
        /// Keyed only on the configurations table; if the rule table already exists, its creation
        /// method returns early.
        /// </summary>
        private static void ImplementBoMTitleConfigurationChanges()
        {
            if (!TableExists("EquipmentBoMTitleConfigurations"))
            {
                CreateTableEquipmentBoMTitleSegmentRules();
                CreateTableEquipmentBoMTitleConfigurations();
            }
        }

        /// <summary>
        /// The four rule foreign keys use NO ACTION, while the Region key cascades, so renumbering
        /// or deleting a region updates or deletes its configuration rows.
        /// </summary>
        private static void CreateTableEquipmentBoMTitleConfigurations()
        {
            if (TableExists("EquipmentBoMTitleConfigurations"))
            {
                return;
            }

            StringBuilder qualry = new StringBuilder();
            qualry.Append("CREATE TABLE EquipmentBoMTitleConfigurations ");
            qualry.Append("( ");
            qualry.Append("EquipmentBoMTitleConfigurationId AUTOINCREMENT NOT NULL PRIMARY KEY, ");
            qualry.Append("RegionCode int NOT NULL, ");
            qualry.Append("TruncationThreshold int NOT NULL, ");
            qualry.Append("Segment1RuleId int NOT NULL, ");
            qualry.Append("Segment2RuleId int NOT NULL, ");
            qualry.Append("Segment3RuleId int NOT NULL, ");
            qualry.Append("Segment4RuleId int NOT NULL ");
            qualry.Append(")");

            database.ExecuteNonQuery(database.CreateSqlCommand(qualry.ToString()));

            AddConstraintConfigurationSegmentRule("Segment1RuleId");
            AddConstraintConfigurationSegmentRule("Segment2RuleId");
            AddConstraintConfigurationSegmentRule("Segment3RuleId");
            AddConstraintConfigurationSegmentRule("Segment4RuleId");

            StringBuilder qualry2 = new StringBuilder();
            qualry2.Append("ALTER TABLE EquipmentBoMTitleConfigurations ADD CONSTRAINT ");
            qualry2.Append("FK_EquipmentBoMTitleConfigurations_Region FOREIGN KEY ");
            qualry2.Append("( ");
            qualry2.Append("RegionCode ");
            qualry2.Append(") REFERENCES Region ");
            qualry2.Append("( ");
            qualry2.Append("RegionCode ");
            qualry2.Append(") ON UPDATE  CASCADE ");
            qualry2.Append("ON DELETE  CASCADE ");

            database.ExecuteNonQuery(database.CreateSqlCommand(qualry2.ToString()));
        }

        /// <summary>
        /// Builds a constraint named FK_EquipmentBoMTitleConfigurations_ plus the column name,
        /// pointing at the rule key. Example: "Segment1RuleId" gives
        /// FK_EquipmentBoMTitleConfigurations_Segment1RuleId. An empty name adds nothing.
        /// </summary>
        private static void AddConstraintConfigurationSegmentRule(string columnName)
        {
            if (string.IsNullOrEmpty(columnName))
            {
                return;
            }

            StringBuilder qualry = new StringBuilder();
            qualry.Append("ALTER TABLE EquipmentBoMTitleConfigurations ADD CONSTRAINT ");
            qualry.Append("FK_EquipmentBoMTitleConfigurations_");
            qualry.Append(columnName);
            qualry.Append(" FOREIGN KEY ");
            qualry.Append("( ");
            qualry.Append(columnName);
            qualry.Append(" ");
            qualry.Append(") REFERENCES EquipmentBoMTitleSegmentRules ");
            qualry.Append("( ");
            qualry.Append("EquipmentBoMTitleSegmentRuleId ");
            qualry.Append(") ON UPDATE  NO ACTION ");
            qualry.Append("ON DELETE  NO ACTION ");

            database.ExecuteNonQuery(database.CreateSqlCommand(qualry.ToString()));
        }

        /// <summary>
        /// The FALSE defaults for IsEditable and AllCapitals are set by separate ALTER statements
        /// after the CREATE; InsertSegmentRule depends on them because it supplies neither column.
        /// </summary>
        private static void CreateTableEquipmentBoMTitleSegmentRules()
        {
            if (TableExists("EquipmentBoMTitleSegmentRules"))
            {
                return;
            }

            StringBuilder qualry = new StringBuilder();
            qualry.Append("CREATE TABLE EquipmentBoMTitleSegmentRules ");
            qualry.Append("( ");
            qualry.Append("EquipmentBoMTitleSegmentRuleId AUTOINCREMENT NOT NULL PRIMARY KEY, ");
            qualry.Append("SegmentType int NOT NULL, ");
            qualry.Append("IsEditable bit NOT NULL, ");
            qualry.Append("AllCapitals bit NOT NULL, ");
            qualry.Append("TruncateToLength int NULL ");
            qualry.Append(")");

            database.ExecuteNonQuery(database.CreateSqlCommand(qualry.ToString()));

            database.ExecuteNonQuery(database.CreateSqlCommand("ALTER TABLE EquipmentBoMTitleSegmentRules ALTER COLUMN IsEditable SET DEFAULT FALSE"));
            database.ExecuteNonQuery(database.CreateSqlCommand("ALTER TABLE EquipmentBoMTitleSegmentRules ALTER COLUMN AllCapitals SET DEFAULT FALSE"));
        }

        /// <summary>
        /// Keyed on the segments table, so SpirEquip receives its columns and constraints only in
        /// the pass that creates that table.
        /// </summary>
        private static void ImplementChangesBoMTitleHandling()
        {
            if (!TableExists("EquipmentBoMTitleSegments"))
            {
                CreateTableEquipmentBoMTitleSegments();
                AlterTableSpirEquip();
            }
        }

        /// <summary>
        /// The column addition is skipped when Segment1Id already exists, but the four constraints
        /// are added either way.
        /// </summary>
        private static void AlterTableSpirEquip()
        {
            if (!TableExists("SpirEquip"))
            {
                return;
            }

            AddBoMTitleSegmentColumnsToSpirEquip();

            AddConstraintSpirEquipSegment("Segment1Id");
            AddConstraintSpirEquipSegment("Segment2Id");
            AddConstraintSpirEquipSegment("Segment3Id");
            AddConstraintSpirEquipSegment("Segment4Id");
        }

        private static void AddConstraintSpirEquipSegment(string columnName)
        {
            if (string.IsNullOrEmpty(columnName))
            {
                return;
            }

            StringBuilder qualry = new StringBuilder();
            qualry.Append("ALTER TABLE SpirEquip ADD CONSTRAINT ");
            qualry.Append("FK_SpirEquip_");
            qualry.Append(columnName);
            qualry.Append(" FOREIGN KEY ");
            qualry.Append("( ");
            qualry.Append(columnName);
            qualry.Append(" ");
            qualry.Append(") REFERENCES EquipmentBoMTitleSegments ");
            qualry.Append("( ");
            qualry.Append("EquipmentBoMTitleSegmentId ");
            qualry.Append(") ON UPDATE  NO ACTION ");
            qualry.Append("ON DELETE  NO ACTION ");

            database.ExecuteNonQuery(database.CreateSqlCommand(qualry.ToString()));
        }

        /// <summary>
        /// Only Segment1Id is checked; all four columns are added by one statement, so when added
        /// here they appear together.
        /// </summary>
        private static void AddBoMTitleSegmentColumnsToSpirEquip()
        {
            if (!TableExists("SpirEquip") || ColumnExists("SpirEquip", "Segment1Id"))
            {
                return;
            }

            database.ExecuteNonQuery(database.CreateSqlCommand("ALTER TABLE SpirEquip ADD " +
                "Segment1Id int NULL, " +
                "Segment2Id int NULL, " +
                "Segment3Id int NULL, " +
                "Segment4Id int NULL"));
        }

        /// <summary>
        /// Each segment row points to one rule through SegmentRuleId; the raw, edited and truncated
        /// values each hold up to 100 characters.
        /// </summary>
        private static void CreateTableEquipmentBoMTitleSegments()
        {
            if (TableExists("EquipmentBoMTitleSegments"))
            {
                return;
            }

            StringBuilder qualry = new StringBuilder();
            qualry.Append("CREATE TABLE EquipmentBoMTitleSegments ");
            qualry.Append("( ");
            qualry.Append("EquipmentBoMTitleSegmentId AUTOINCREMENT NOT NULL PRIMARY KEY, ");
            qualry.Append("SegmentRuleId int NOT NULL, ");
            qualry.Append("RawValue nvarchar(100) NULL, ");
            qualry.Append("EditedValue nvarchar(100) NULL, ");
            qualry.Append("TruncatedValue nvarchar(100) NULL ");
            qualry.Append(")");

            database.ExecuteNonQuery(database.CreateSqlCommand(qualry.ToString()));

            StringBuilder qualry2 = new StringBuilder();
            qualry2.Append("ALTER TABLE EquipmentBoMTitleSegments ADD CONSTRAINT ");
            qualry2.Append("FK_EquipmentBoMTitleSegments_EquipmentBoMTitleSegmentRules FOREIGN KEY ");
            qualry2.Append("( ");
            qualry2.Append("SegmentRuleId ");
            qualry2.Append(") REFERENCES EquipmentBoMTitleSegmentRules ");
            qualry2.Append("( ");
            qualry2.Append("EquipmentBoMTitleSegmentRuleId ");
            qualry2.Append(") ON UPDATE  NO ACTION ");
            qualry2.Append("ON DELETE  NO ACTION ");

            database.ExecuteNonQuery(database.CreateSqlCommand(qualry2.ToString()));
        }

        /// <summary>
        /// Turns TypeIndicator from one global list keyed on its Index text into one list per
        /// region keyed on a new auto-numbered TypeIndicatorID, and points SparePart at that ID
        /// instead of the text. Skipped when the table is missing or already has TypeIndicatorID.
        /// The relationship is dropped before the old key, rows are copied per region before parts
        /// are matched, and the old column goes only after every part has an ID, all in one
        /// transaction.
        /// </summary>
        private static void MakeTypeIndicatorRegional()
        {
            if (!TableExists("TypeIndicator") || ColumnExists("TypeIndicator", "TypeIndicatorID"))
            {
                return;
            }

            DbTransaction transaction = database.BeginTransaction();
            try
            {
                if (TableExists("TypeIndicator"))
                {
                    DropRelationship();

                    RemovePKfromTypeIndicatorTable();
                    if (!ColumnExists("TypeIndicator", "TypeIndicatorID"))
                    {
                        AddTypeIndicatorIdColumnToTypeIndicatorTable();
                    }
                    if (!ColumnExists("TypeIndicator", "RegionCode"))
                    {
                        AddRegionCodeColumnToTypeIndicator();
                    }
                }

                if (TableExists("SparePart"))
                {
                    if (!ColumnExists("SparePart", "TypeIndicatorID"))
                    {
                        AddColumnstoSparePartTable();
                    }
                }

                // Example: regions 2 and 5 besides '@@@@', indicators A and B. The existing rows
                // become A/2 and B/2, copies A/5 and B/5 are inserted, and each part then takes
                // the ID of its own index in its project's region.
                SetRegionsForTypeIndicator();
                AddValuestoNewColumns();
                FixUnresolvedTypeIndicatorIDs();

                AddPKtoTypeIndicatorTable();

                DropOldTypeIndicatorColumn();

                CreateRelationship();

                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
            finally
            {
                database.ReturnTransaction(transaction);
                transaction.Dispose();
            }
        }

        /// <summary>
        /// Nullable, so existing rows can have the column before SetRegionsForTypeIndicator fills
        /// it.
        /// </summary>
        private static void AddRegionCodeColumnToTypeIndicator()
        {
            string query = "ALTER TABLE TypeIndicator ADD COLUMN RegionCode INT null";
            System.Data.Common.DbCommand cmd = database.CreateSqlCommand(query);
            database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Skips the '@@@@' central region and orders by code, so the lowest remaining region code
        /// takes the existing rows and every further region gets copies. With no such region,
        /// RegionCode stays NULL on all rows.
        /// </summary>
        private static void SetRegionsForTypeIndicator()
        {
            string query = "SELECT RegionCode FROM Region " +
                           "WHERE Regionname <> '@@@@' " +
                           "ORDER BY RegionCode ";
            System.Data.Common.DbCommand cmd = database.CreateSqlCommand(query);
            int regionCode = -1;

            using (DbDataReader dbdr = database.ExecuteReader(cmd))
            {
                bool firstReccord = true;
                while (dbdr.Read())
                {
                    regionCode = (int)dbdr[0];

                    if (firstReccord)
                    {
                        AddRegionCodeToExistingTypeIndicator(regionCode);
                        firstReccord = false;
                    }
                    else
                    {
                        PasteRegionCodeToTypeIndicatorRecord(regionCode);
                    }
                }
                database.CloseAndDispose(dbdr);
            }
        }

        /// <summary>
        /// Nothing is dropped when no relationship from SparePart to TypeIndicator is recorded.
        /// </summary>
        private static void DropRelationship()
        {
            string relationshipname = GetRelationshipName();

            if (string.IsNullOrEmpty(relationshipname))
            {
                return;
            }

            string query = string.Format("ALTER TABLE [{0}] DROP CONSTRAINT [{1}]", "Sparepart", relationshipname);
            System.Data.Common.DbCommand cmd = database.CreateSqlCommand(query);
            database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Reads the Access system table MSysRelationships for a relationship from SparePart to
        /// TypeIndicator; an empty string means the query returned no value.
        /// </summary>
        private static string GetRelationshipName()
        {
            StringBuilder qualry = new StringBuilder();

            qualry.Append("SELECT szRelationship FROM Msysrelationships");
            qualry.AppendFormat(" WHERE szObject = '{0}' and szReferencedObject = '{1}'", "Sparepart", "TypeIndicator");
            System.Data.Common.DbCommand cmd = database.CreateSqlCommand(qualry.ToString());

            object oRelationship = database.ExecuteScalar(cmd);
            if (oRelationship != null)
            {
                return oRelationship.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Drops the index named PrimaryKey; AddPKtoTypeIndicatorTable later recreates a key index
        /// under the same name on TypeIndicatorID.
        /// </summary>
        private static void RemovePKfromTypeIndicatorTable()
        {
            string query = string.Format("DROP INDEX PrimaryKey ON {0}", "TypeIndicator");
            System.Data.Common.DbCommand cmd = database.CreateSqlCommand(query);
            database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Every existing row, and every copy inserted later, gets a generated TypeIndicatorID.
        /// </summary>
        private static void AddTypeIndicatorIdColumnToTypeIndicatorTable()
        {
            string query = "ALTER TABLE [TypeIndicator] ADD COLUMN [TypeIndicatorID] AUTOINCREMENT";
            System.Data.Common.DbCommand cmd = database.CreateSqlCommand(query);
            database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// LONG matches the Long Integer type of the AutoNumber column it will reference.
        /// </summary>
        private static void AddColumnstoSparePartTable()
        {
            string query = "ALTER TABLE [SparePart] ADD COLUMN [TypeIndicatorID] LONG";
            System.Data.Common.DbCommand cmd = database.CreateSqlCommand(query);
            database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Links each part through SpirSpare, Spir and Project to its project's region and sets the
        /// ID of the indicator whose Index equals the part's old TypeIndicator text in that region.
        /// Parts without that chain or without a matching index keep a NULL ID.
        /// </summary>
        private static void AddValuestoNewColumns()
        {
            StringBuilder qualry = new StringBuilder();
            qualry.Append("UPDATE (SparePart INNER JOIN TypeIndicator ON (TypeIndicator.Index = SparePart.TypeIndicator)) ");
            qualry.Append("INNER JOIN ((Project INNER JOIN Spir ON Project.PROJECTCODE = Spir.ProjectCode) ");
            qualry.Append("INNER JOIN SpirSpare ON Spir.SPIRID = SpirSpare.SpirID) ON SparePart.SparePartID = SpirSpare.SparePartID ");
            qualry.Append("AND (TypeIndicator.RegionCode = Project.RegionCode) SET SparePart.TypeindicatorID = TypeIndicator.TypeIndicatorID");
            System.Data.Common.DbCommand cmd = database.CreateSqlCommand(qualry.ToString());
            database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Advisor builds give each unresolved part the ID of the '.' indicator in its project's
        /// region; supplier builds set 1. The WHERE clause limits the update to parts that still
        /// have no ID.
        /// </summary>
        private static void FixUnresolvedTypeIndicatorIDs()
        {
            StringBuilder qualry = new StringBuilder();
            qualry.Append("UPDATE SparePart ");
            if (CurrentBuild.IsAdvisorBuild)
            {
                qualry.Append("INNER JOIN (((Project INNER JOIN Spir ON Project.PROJECTCODE = Spir.ProjectCode) ");
                qualry.Append("INNER JOIN SpirSpare ON Spir.SPIRID = SpirSpare.SpirID) ");
                qualry.Append("INNER JOIN (SELECT RegionCode, TypeIndicatorID FROM TypeIndicator WHERE TypeIndicator.[Index] = '.') ti ON ti.RegionCode = Project.RegionCode) ");
                qualry.Append("ON SparePart.SparePartID = SpirSpare.SparePartID ");
                qualry.Append("SET SparePart.TypeIndicatorID = ti.TypeIndicatorID ");
            }
            else if (CurrentBuild.IsSupplierBuild)
            {
                qualry.Append("SET SparePart.TypeIndicatorID = '1' ");
            }
            qualry.Append("WHERE (SparePart.TypeIndicatorID IS NULL OR TRIM(SparePart.TypeIndicatorID) = '')");

            System.Data.Common.DbCommand cmd = database.CreateSqlCommand(qualry.ToString());
            database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// WITH PRIMARY makes this index the table's primary key; CreateRelationship needs that key
        /// on TypeIndicatorId before a foreign key can reference it.
        /// </summary>
        private static void AddPKtoTypeIndicatorTable()
        {
            string query = "CREATE INDEX PrimaryKey ON [TypeIndicator] ([TypeIndicatorID]) WITH PRIMARY";
            System.Data.Common.DbCommand cmd = database.CreateSqlCommand(query);
            database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Removes the old text link only after every part has been given an ID.
        /// </summary>
        private static void DropOldTypeIndicatorColumn()
        {
            string query = "ALTER TABLE [SparePart] DROP COLUMN [TypeIndicator]";
            System.Data.Common.DbCommand cmd = database.CreateSqlCommand(query);
            database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// The placeholders expand to: ALTER TABLE SparePart ADD CONSTRAINT
        /// rel_TypeIndicator_Sparepart FOREIGN KEY ([TypeIndicatorId]) REFERENCES TypeIndicator
        /// (TypeIndicatorId).
        /// </summary>
        private static void CreateRelationship()
        {
            string query = string.Format("ALTER TABLE {2} " +
                                         "ADD CONSTRAINT {4} " +
                                         "FOREIGN KEY ([{3}]) REFERENCES {0} ({1})",
                                         "TypeIndicator",
                                         "TypeIndicatorId",
                                         "SparePart",
                                         "TypeIndicatorId",
                                         "rel_TypeIndicator_Sparepart");
            System.Data.Common.DbCommand cmd = database.CreateSqlCommand(query);
            database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Inserts one copy of each cached original indicator row, carrying the given region code.
        /// </summary>
        private static void PasteRegionCodeToTypeIndicatorRecord(int regionCode)
        {
            string index = string.Empty;
            string description = string.Empty;
            foreach (DataRow dr in TypeIndicatorTable.Rows)
            {
                index = dr["Index"].ToString();
                description = dr["Description"].ToString();
                InsertTypeIndicatorRecordsForARegion(index, description, regionCode);
            }
        }

        /// <summary>
        /// Loads on first use and keeps the result. The first read happens while the second region
        /// is copied, after the first region only stamped the existing rows, so the cache holds
        /// just the original rows; later regions copy those and not the copies already inserted.
        /// </summary>
        private static DataTable TypeIndicatorTable
        {
            get
            {
                if (typeIndicatorTable == null)
                {
                    typeIndicatorTable = GetTypeIndicatorTable();
                }
                return typeIndicatorTable;
            }
        }

        private static DataTable GetTypeIndicatorTable()
        {
            StringBuilder qualry = new StringBuilder();

            qualry.Append("SELECT [Index], Description FROM TypeIndicator");
            DataTable dtTypeIndicators = database.ExecuteDataSet(database.CreateSqlCommand(qualry.ToString())).Tables[0];

            return dtTypeIndicators;
        }

        /// <summary>
        /// Parameters are listed in placeholder order, which the OleDb provider binds by position.
        /// </summary>
        private static void InsertTypeIndicatorRecordsForARegion(string index, string description, int regionCode)
        {
            DbParameter[] dbparam = new DbParameter[] {
                    database.CreateParameter("@Index", index),
                    database.CreateParameter("@Description", description),
                    database.CreateParameter("@RegionCode", regionCode)
                };
            System.Data.Common.DbCommand cmd = database.CreateSqlCommand("INSERT INTO TypeIndicator ([Index], [Description], [Regioncode]) VALUES (@Index, @Description, @RegionCode)", dbparam);
            database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// No WHERE clause: every row present gets the code, which is why this runs for the first
        /// region before any copies exist.
        /// </summary>
        private static void AddRegionCodeToExistingTypeIndicator(int regionCode)
        {
            DbParameter dbparam = database.CreateParameter("@RegionCode", regionCode);
            System.Data.Common.DbCommand cmd = database.CreateSqlCommand("UPDATE TypeIndicator SET RegionCode = @RegionCode", new DbParameter[] { dbparam });
            database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Applies Unicode compression to nine text columns inside one transaction. Missing tables
        /// or columns are skipped, so a rerun only reapplies the same definitions.
        /// </summary>
        private static void EnableCompression()
        {
            DbTransaction transaction = database.BeginTransaction();
            try
            {
                EnableCompression("Company", "Name", 30);
                EnableCompression("Company", "cleanname", 30);
                EnableCompression("OrigSpareManuf", "CompanyName", 30);
                EnableCompression("Material", "description", 40);
                EnableCompression("SparePart", "dimension", 32);
                EnableCompression("SparePart", "hazardous", 40);
                EnableCompression("SparePart", "sparepartmaterial", 40);
                EnableCompression("Temp_Report_2", "PosNo", 7);
                EnableCompression("Temp_Report_4", "Supplier", 30);

                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
            finally
            {
                database.ReturnTransaction(transaction);
                transaction.Dispose();
            }
        }

        /// <summary>
        /// Redefines the column as TEXT(n) WITH COMPRESSION, so n also becomes the column width.
        /// Example: ("Company", "Name", 30) runs ALTER TABLE Company ALTER COLUMN Name TEXT(30)
        /// WITH COMPRESSION. Null or empty names return without running anything.
        /// </summary>
        private static void EnableCompression(string tableName, string columnName, int columnMaxLength)
        {
            if (string.IsNullOrEmpty(tableName) || string.IsNullOrEmpty(columnName))
            {
                return;
            }

            if (!TableExists(tableName) || !ColumnExists(tableName, columnName))
            {
                return;
            }

            StringBuilder qualry = new StringBuilder();
            qualry.Append("ALTER TABLE ");
            qualry.Append(tableName);
            qualry.Append(" ALTER COLUMN ");
            qualry.Append(columnName);
            qualry.Append(" TEXT(");
            qualry.Append(columnMaxLength);
            qualry.Append(") WITH COMPRESSION");

            database.ExecuteNonQuery(database.CreateSqlCommand(qualry.ToString()));
        }

        /// <summary>
        /// Gives ObjectType an auto-numbered key, ObjectTypeIndex: rows are read into memory,
        /// deleted, the counter column is added and the rows are written back, all in one
        /// transaction so a failure restores the original rows. It is keyed on ObjectTypeIndex
        /// being absent. The Access branch uses the wrapper's transaction and hands it back; the
        /// other branch enlists a System.Transactions CommittableTransaction.
        /// </summary>
        private static void UpdateObjectTypeTable()
        {
            if (IsAccessDataBase)
            {
                string query;
                if (TableExists("ObjectType") && !ColumnExists("ObjectType", "ObjectTypeIndex"))
                {
                    DbTransaction transaction = database.BeginTransaction();
                    try
                    {
                        query = "SELECT * FROM objecttype";
                        // The new DataTable is replaced at once by the query result; its name is
                        // never used.
                        DataTable dtObjectType = new DataTable("ObjectTypeTable");
                        dtObjectType = database.ExecuteDataSet(transaction, database.CreateSqlCommand(query)).Tables[0];
                        query = "DELETE FROM objecttype";
                        database.ExecuteNonQuery(transaction, database.CreateSqlCommand(query));
                        query = "ALTER TABLE objecttype ADD COLUMN ObjectTypeIndex COUNTER PRIMARY KEY";
                        database.ExecuteNonQuery(transaction, database.CreateSqlCommand(query));
                        // Read again after the ALTER so the DataSet carries the new column layout
                        // that UpdateDataSet writes to.
                        query = "SELECT * FROM objecttype";
                        DataSet dstObjectType = database.ExecuteDataSet(transaction, database.CreateSqlCommand(query));
                        foreach (DataRow r in dtObjectType.Rows)
                        {
                            // Rows.Add fills columns by position, so the values land in ObjType
                            // and ObjText and the new ObjectTypeIndex is not given a value here.
                            dstObjectType.Tables[0].Rows.Add(r["ObjType"].ToString(), r["ObjText"].ToString());
                        }
                        // The write is skipped when the table had no rows.
                        if (dstObjectType.Tables[0].Rows.Count > 0)
                        {
                            database.UpdateDataSet(transaction, dstObjectType, database.CreateSqlCommand(query), dstObjectType.Tables[0].TableName);
                        }
                        transaction.Commit();
                    }
                    catch
                    {
                        transaction.Rollback();
                        throw;
                    }
                    finally
                    {
                        database.ReturnTransaction(transaction);
                        transaction.Dispose();
                    }
                }
            }
            else
            {
                if (TableExists("ObjectType") && !ColumnExists("ObjectType", "ObjectTypeIndex"))
                {
                    // This branch writes the DataSet even when it holds no rows.
                    CommittableTransaction transaction = new CommittableTransaction();
                    try
                    {
                        database.EnlistTransaction(transaction);
                        string query = "SELECT * FROM objecttype";
                        DataTable dtObjectType = new DataTable("ObjectTypeTable");
                        dtObjectType = database.ExecuteDataSet(transaction, database.CreateSqlCommand(query)).Tables[0];
                        query = "DELETE FROM objecttype";
                        database.ExecuteNonQuery(transaction, database.CreateSqlCommand(query));
                        query = "ALTER TABLE objecttype ADD COLUMN ObjectTypeIndex COUNTER PRIMARY KEY";
                        database.ExecuteNonQuery(transaction, database.CreateSqlCommand(query));
                        query = "SELECT * FROM objecttype";
                        DataSet dstObjectType = database.ExecuteDataSet(transaction, database.CreateSqlCommand(query));
                        foreach (DataRow r in dtObjectType.Rows)
                        {
                            dstObjectType.Tables[0].Rows.Add(r["ObjType"].ToString(), r["ObjText"].ToString());
                        }
                        database.UpdateDataSet(transaction, dstObjectType, database.CreateSqlCommand(query), dstObjectType.Tables[0].TableName);
                        transaction.Commit();
                    }
                    catch
                    {
                        transaction.Rollback();
                        throw;
                    }
                    finally
                    {
                        transaction.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Same rebuild as UpdateObjectTypeTable, adding the counter key AbbrevsupplIndex to
        /// Abbrevsuppl.
        /// </summary>
        private static void UpdateAbbrevsupplTable()
        {
            if (IsAccessDataBase)
            {
                DbTransaction transaction;
                string query;
                if (TableExists("Abbrevsuppl") && !ColumnExists("Abbrevsuppl", "AbbrevsupplIndex"))
                {
                    transaction = database.BeginTransaction();
                    try
                    {
                        query = "SELECT * FROM Abbrevsuppl";
                        DataTable dtAbbrevsuppl = new DataTable("AbbrevsupplTable");
                        dtAbbrevsuppl = database.ExecuteDataSet(transaction, database.CreateSqlCommand(query)).Tables[0];
                        query = "DELETE FROM Abbrevsuppl";
                        database.ExecuteNonQuery(transaction, database.CreateSqlCommand(query));
                        query = "ALTER TABLE Abbrevsuppl ADD COLUMN AbbrevsupplIndex COUNTER PRIMARY KEY";
                        database.ExecuteNonQuery(transaction, database.CreateSqlCommand(query));
                        query = "SELECT * FROM Abbrevsuppl";
                        DataSet dstAbbrevsuppl = database.ExecuteDataSet(transaction, database.CreateSqlCommand(query));
                        foreach (DataRow r in dtAbbrevsuppl.Rows)
                        {
                            // Values go back by position as SupplCode, AbbrevSupplName and
                            // FullName, so the table's column order must match.
                            dstAbbrevsuppl.Tables[0].Rows.Add(r["SupplCode"].ToString(), r["AbbrevSupplName"].ToString(), r["FullName"].ToString());
                        }
                        if (dstAbbrevsuppl.Tables[0].Rows.Count > 0)
                        {
                            database.UpdateDataSet(transaction, dstAbbrevsuppl, database.CreateSqlCommand(query), dstAbbrevsuppl.Tables[0].TableName);
                        }
                        transaction.Commit();
                    }
                    catch
                    {
                        transaction.Rollback();
                        throw;
                    }
                    finally
                    {
                        database.ReturnTransaction(transaction);
                        transaction.Dispose();
                    }
                }
            }
            else
            {
                if (TableExists("Abbrevsuppl") && !ColumnExists("Abbrevsuppl", "AbbrevsupplIndex"))
                {
                    CommittableTransaction transaction = new CommittableTransaction();
                    try
                    {
                        database.EnlistTransaction(transaction);
                        string query = "SELECT * FROM Abbrevsuppl";
                        DataTable dtAbbrevsuppl = new DataTable("AbbrevsupplTable");
                        dtAbbrevsuppl = database.ExecuteDataSet(transaction, database.CreateSqlCommand(query)).Tables[0];
                        query = "DELETE FROM Abbrevsuppl";
                        database.ExecuteNonQuery(transaction, database.CreateSqlCommand(query));
                        query = "ALTER TABLE Abbrevsuppl ADD COLUMN AbbrevsupplIndex COUNTER PRIMARY KEY";
                        database.ExecuteNonQuery(transaction, database.CreateSqlCommand(query));
                        query = "SELECT * FROM Abbrevsuppl";
                        DataSet dstAbbrevsuppl = database.ExecuteDataSet(transaction, database.CreateSqlCommand(query));
                        foreach (DataRow r in dtAbbrevsuppl.Rows)
                        {
                            dstAbbrevsuppl.Tables[0].Rows.Add(r["SupplCode"].ToString(), r["AbbrevSupplName"].ToString(), r["FullName"].ToString());
                        }
                        database.UpdateDataSet(transaction, dstAbbrevsuppl, database.CreateSqlCommand(query), dstAbbrevsuppl.Tables[0].TableName);
                        transaction.Commit();
                    }
                    catch
                    {
                        transaction.Rollback();
                        throw;
                    }
                    finally
                    {
                        transaction.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Makes SparePartID the primary key when SparePart has none, using the same read, delete,
        /// alter and reinsert sequence inside a transaction.
        /// </summary>
        private static void UpdateSparepartTable()
        {
            if (IsAccessDataBase)
            {
                DbTransaction transaction;
                string query;
                if (TableExists("SparePart") &&
                    ColumnExists("SparePart", "SparePartID") && database.GetPrimaryKey("SparePart").Count == 0)
                {
                    transaction = database.BeginTransaction();
                    try
                    {
                        query = "SELECT * FROM SparePart";
                        DataTable dtSparePart = new DataTable("SparePartTable");
                        dtSparePart = database.ExecuteDataSet(transaction, database.CreateSqlCommand(query)).Tables[0];
                        query = "DELETE FROM SparePart";
                        database.ExecuteNonQuery(transaction, database.CreateSqlCommand(query));
                        // ALTER COLUMN keeps the column order, so each old row's ItemArray lines
                        // up with the reloaded schema.
                        query = "ALTER TABLE SparePart ALTER COLUMN SparePartID integer PRIMARY KEY";
                        database.ExecuteNonQuery(transaction, database.CreateSqlCommand(query));
                        query = "SELECT * FROM SparePart";
                        DataSet dstSparepart = database.ExecuteDataSet(transaction, database.CreateSqlCommand(query));

                        foreach (DataRow r in dtSparePart.Rows)
                        {
                            // Rows without an id are dropped because a primary-key column cannot
                            // be empty; duplicate ids make the save fail, and the whole rebuild
                            // rolls back.
                            if (r["sparepartid"] != null && !string.IsNullOrEmpty(r["sparepartid"].ToString()))
                            {
                                dstSparepart.Tables[0].Rows.Add(r.ItemArray);
                            }
                        }
                        database.UpdateDataSet(transaction, dstSparepart, database.CreateSqlCommand(query), dstSparepart.Tables[0].TableName);
                        transaction.Commit();
                    }
                    catch
                    {
                        transaction.Rollback();
                        throw;
                    }
                    finally
                    {
                        database.ReturnTransaction(transaction);
                        transaction.Dispose();
                    }
                }
            }
            else
            {
                if (TableExists("SparePart") && ColumnExists("SparePart", "SparePartID") && database.GetPrimaryKey("SparePart").Count == 0)
                {
                    CommittableTransaction transaction = new CommittableTransaction();
                    try
                    {
                        database.EnlistTransaction(transaction);
                        string query = "SELECT * FROM SparePart";
                        DataTable dtSparePart = new DataTable("SparePartTable");
                        dtSparePart = database.ExecuteDataSet(transaction, database.CreateSqlCommand(query)).Tables[0];
                        query = "DELETE FROM SparePart";
                        database.ExecuteNonQuery(transaction, database.CreateSqlCommand(query));
                        query = "ALTER TABLE SparePart ALTER COLUMN SparePartID integer PRIMARY KEY";
                        database.ExecuteNonQuery(transaction, database.CreateSqlCommand(query));
                        query = "SELECT * FROM SparePart";
                        DataSet dstSparepart = database.ExecuteDataSet(transaction, database.CreateSqlCommand(query));

                        foreach (DataRow r in dtSparePart.Rows)
                        {
                            if (r["sparepartid"] != null && !string.IsNullOrEmpty(r["sparepartid"].ToString()))
                            {
                                dstSparepart.Tables[0].Rows.Add(r.ItemArray);
                            }
                        }
                        database.UpdateDataSet(transaction, dstSparepart, database.CreateSqlCommand(query), dstSparepart.Tables[0].TableName);
                        transaction.Commit();
                    }
                    catch
                    {
                        transaction.Rollback();
                        throw;
                    }
                    finally
                    {
                        transaction.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Gives each spare part with a blank AdvArtNo a new number counting up from 880000000,
        /// skipping numbers in the in-use list. Example: with 880000000 and 880000001 already used
        /// and two blank parts, the first gets 880000002 and the second 880000003. Only changed
        /// rows are saved.
        /// </summary>
        private static void UpdateArticleNumbers()
        {
            DataSet dstSparepart = spData.GetFullSparePartTable();
            DataTable dtArticleNumbers = spData.GetSparePartArticleNumbers();

            long artNr = 880000000;
            long myCount = dstSparepart.Tables[0].Rows.Count;

            for (int i = 0; i < myCount; i++)
            {
                if (string.IsNullOrEmpty(dstSparepart.Tables[0].Rows[i]["AdvArtNo"].ToString().Trim()))
                {
                    if (dtArticleNumbers.Rows.Count == 0)
                    {
                        // With an empty in-use list the numbers are handed out in sequence without
                        // any lookup.
                        dstSparepart.Tables[0].Rows[i]["AdvArtNo"] = artNr;
                        artNr++;
                        continue;
                    }
                    // Compares as text against the AdvArtNo column of the in-use list; the list is
                    // not extended, but artNr only grows, so a number is never handed out twice.
                    while (dtArticleNumbers.Select("AdvArtNo = '" + artNr.ToString() + "'").Length > 0)
                    {
                        artNr++;
                    }
                    dstSparepart.Tables[0].Rows[i]["AdvArtNo"] = artNr;
                    artNr++;
                }
            }

            if (dstSparepart.HasChanges())
            {
                spData.SaveFullSparePartTable(dstSparepart.GetChanges());
            }
        }

        /// <summary>
        /// Maps a country name to a legacy code and its replacement. Conversion runs only when both
        /// the replacement row and the legacy row are in the view, and uses the replacement's
        /// exchange rate; names not in the switch do nothing.
        /// </summary>
        private static void CurrencyUpdate(string CountryName, DataView dv, DataTable dt)
        {
            string query;
            int Indx;
            double dCurrencyExRate;

            switch (CountryName)
            {
                case "Oostenrijk":
                    query = "EUR";
                    Indx = dv.Find(query);
                    if (Indx > -1)
                    {
                        dCurrencyExRate = Convert.ToDouble(dv[Indx]["exchangerate"]);
                        Indx = dv.Find("ATS");
                        if (Indx != -1)
                        {
                            CurrencyAdjustments("ATS", query, dCurrencyExRate, dv, dt);
                        }
                    }
                    break;
                case "Belgie":
                    query = "EUR";
                    Indx = dv.Find(query);
                    if (Indx > -1)
                    {
                        dCurrencyExRate = Convert.ToDouble(dv[Indx]["exchangerate"]);
                        Indx = dv.Find("BEF");
                        if (Indx != -1)
                        {
                            CurrencyAdjustments("BEF", query, dCurrencyExRate, dv, dt);
                        }
                    }
                    break;
                case "Duitsland":
                    query = "EUR";
                    Indx = dv.Find(query);
                    if (Indx > -1)
                    {
                        dCurrencyExRate = Convert.ToDouble(dv[Indx]["exchangerate"]);
                        Indx = dv.Find("DEM");
                        if (Indx != -1)
                        {
                            CurrencyAdjustments("DEM", query, dCurrencyExRate, dv, dt);
                        }
                    }
                    break;
                case "Spanje":
                    query = "EUR";
                    Indx = dv.Find(query);
                    if (Indx > -1)
                    {
                        dCurrencyExRate = Convert.ToDouble(dv[Indx]["exchangerate"]);
                        Indx = dv.Find("ESP");
                        if (Indx != -1)
                        {
                            CurrencyAdjustments("ESP", query, dCurrencyExRate, dv, dt);
                        }
                    }
                    break;
                case "Finland":
                    query = "EUR";
                    Indx = dv.Find(query);
                    if (Indx > -1)
                    {
                        dCurrencyExRate = Convert.ToDouble(dv[Indx]["exchangerate"]);
                        Indx = dv.Find("FIM");
                        if (Indx != -1)
                        {
                            CurrencyAdjustments("FIM", query, dCurrencyExRate, dv, dt);
                        }
                    }
                    break;
                case "Frankrijk":
                    query = "EUR";
                    Indx = dv.Find(query);
                    if (Indx > -1)
                    {
                        dCurrencyExRate = Convert.ToDouble(dv[Indx]["exchangerate"]);
                        Indx = dv.Find("FRF");
                        if (Indx != -1)
                        {
                            CurrencyAdjustments("FRF", query, dCurrencyExRate, dv, dt);
                        }
                    }
                    break;
                case "Griekenland":
                    query = "EUR";
                    Indx = dv.Find(query);
                    if (Indx > -1)
                    {
                        dCurrencyExRate = Convert.ToDouble(dv[Indx]["exchangerate"]);
                        Indx = dv.Find("GRD");
                        if (Indx != -1)
                        {
                            CurrencyAdjustments("GRD", query, dCurrencyExRate, dv, dt);
                        }
                    }
                    break;
                case "Ierland":
                    query = "EUR";
                    Indx = dv.Find(query);
                    if (Indx > -1)
                    {
                        dCurrencyExRate = Convert.ToDouble(dv[Indx]["exchangerate"]);
                        Indx = dv.Find("IEP");
                        if (Indx != -1)
                        {
                            CurrencyAdjustments("IEP", query, dCurrencyExRate, dv, dt);
                        }
                    }
                    break;
                case "Italie":
                    query = "EUR";
                    Indx = dv.Find(query);
                    if (Indx > -1)
                    {
                        dCurrencyExRate = Convert.ToDouble(dv[Indx]["exchangerate"]);
                        Indx = dv.Find("ITL");
                        if (Indx != -1)
                        {
                            CurrencyAdjustments("ITL", query, dCurrencyExRate, dv, dt);
                        }
                    }
                    break;
                case "Luxemburg":
                    query = "EUR";
                    Indx = dv.Find(query);
                    if (Indx > -1)
                    {
                        dCurrencyExRate = Convert.ToDouble(dv[Indx]["exchangerate"]);
                        Indx = dv.Find("LUF");
                        if (Indx != -1)
                        {
                            CurrencyAdjustments("LUF", query, dCurrencyExRate, dv, dt);
                        }
                    }
                    break;
                case "Nederland":
                    query = "EUR";
                    Indx = dv.Find(query);
                    if (Indx > -1)
                    {
                        dCurrencyExRate = Convert.ToDouble(dv[Indx]["exchangerate"]);
                        Indx = dv.Find("NLG");
                        if (Indx != -1)
                        {
                            CurrencyAdjustments("NLG", query, dCurrencyExRate, dv, dt);
                        }
                    }
                    break;
                case "Portugal":
                    query = "EUR";
                    Indx = dv.Find(query);
                    if (Indx > -1)
                    {
                        dCurrencyExRate = Convert.ToDouble(dv[Indx]["exchangerate"]);
                        Indx = dv.Find("PTE");
                        if (Indx != -1)
                        {
                            CurrencyAdjustments("PTE", query, dCurrencyExRate, dv, dt);
                        }
                    }
                    break;
                case "Zaire":
                    query = "CDF";
                    Indx = dv.Find(query);
                    if (Indx > -1)
                    {
                        dCurrencyExRate = Convert.ToDouble(dv[Indx]["exchangerate"]);
                        Indx = dv.Find("ZRN");
                        if (Indx != -1)
                        {
                            CurrencyAdjustments("ZRN", query, dCurrencyExRate, dv, dt);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Same pattern for successor codes: reads the new code's rate and moves data from its
        /// predecessor, for example from ARP to ARS, when both rows are present.
        /// </summary>
        private static void CurrencyUpdate2(string NewCurISO, DataView dv, DataTable dt)
        {
            string query;
            int Indx;
            double dIsoCodeExRate;

            switch (NewCurISO)
            {
                case "ARS":
                    query = "ARS";
                    Indx = dv.Find(query);
                    if (Indx > -1)
                    {
                        dIsoCodeExRate = Convert.ToDouble(dv[Indx]["exchangerate"]);
                        Indx = dv.Find("ARP");
                        if (Indx != -1)
                        {
                            CurrencyAdjustments("ARP", query, dIsoCodeExRate, dv, dt);
                        }
                    }
                    break;
                case "BGN":
                    query = "BGN";
                    Indx = dv.Find(query);
                    if (Indx > -1)
                    {
                        dIsoCodeExRate = Convert.ToDouble(dv[Indx]["exchangerate"]);
                        Indx = dv.Find("BGL");
                        if (Indx != -1)
                        {
                            CurrencyAdjustments("BGL", query, dIsoCodeExRate, dv, dt);
                        }
                    }
                    break;
                case "BRL":
                    query = "BRL";
                    Indx = dv.Find(query);
                    if (Indx > -1)
                    {
                        dIsoCodeExRate = Convert.ToDouble(dv[Indx]["exchangerate"]);
                        Indx = dv.Find("BRR");
                        if (Indx != -1)
                        {
                            CurrencyAdjustments("BRR", query, dIsoCodeExRate, dv, dt);
                        }
                    }
                    break;
                case "CSD":
                    query = "CSD";
                    Indx = dv.Find(query);
                    if (Indx > -1)
                    {
                        dIsoCodeExRate = Convert.ToDouble(dv[Indx]["exchangerate"]);
                        Indx = dv.Find("YUN");
                        if (Indx != -1)
                        {
                            CurrencyAdjustments("YUN", query, dIsoCodeExRate, dv, dt);
                        }
                    }
                    break;
                case "CZK":
                    query = "CZK";
                    Indx = dv.Find(query);
                    if (Indx > -1)
                    {
                        dIsoCodeExRate = Convert.ToDouble(dv[Indx]["exchangerate"]);
                        Indx = dv.Find("CSK");
                        if (Indx != -1)
                        {
                            CurrencyAdjustments("CSK", query, dIsoCodeExRate, dv, dt);
                        }
                    }
                    break;
                case "MXN":
                    query = "MXN";
                    Indx = dv.Find(query);
                    if (Indx > -1)
                    {
                        dIsoCodeExRate = Convert.ToDouble(dv[Indx]["exchangerate"]);
                        Indx = dv.Find("MXP");
                        if (Indx != -1)
                        {
                            CurrencyAdjustments("MXP", query, dIsoCodeExRate, dv, dt);
                        }
                    }
                    break;
                case "PLN":
                    query = "PLN";
                    Indx = dv.Find(query);
                    if (Indx > -1)
                    {
                        dIsoCodeExRate = Convert.ToDouble(dv[Indx]["exchangerate"]);
                        Indx = dv.Find("PLZ");
                        if (Indx != -1)
                        {
                            CurrencyAdjustments("PLZ", query, dIsoCodeExRate, dv, dt);
                        }
                    }
                    break;
                case "RON":
                    query = "RON";
                    Indx = dv.Find(query);
                    if (Indx > -1)
                    {
                        dIsoCodeExRate = Convert.ToDouble(dv[Indx]["exchangerate"]);
                        Indx = dv.Find("ROL");
                        if (Indx != -1)
                        {
                            CurrencyAdjustments("ROL", query, dIsoCodeExRate, dv, dt);
                        }
                    }
                    break;
                case "RUB":
                    query = "RUB";
                    Indx = dv.Find(query);
                    if (Indx > -1)
                    {
                        dIsoCodeExRate = Convert.ToDouble(dv[Indx]["exchangerate"]);
                        Indx = dv.Find("RUR");
                        if (Indx != -1)
                        {
                            CurrencyAdjustments("RUR", query, dIsoCodeExRate, dv, dt);
                        }
                    }
                    break;
            }
        }

        private static DbParameter[] CreateCurrencyParameters(DataRow currencyRow)
        {
            return new DbParameter[] {
                    database.CreateParameter("@Description", currencyRow["description"]),
                    database.CreateParameter("@ExchangeRate", currencyRow["exchangerate"]),
                    database.CreateParameter("@CurrencyDate", currencyRow["currencydate"])
                };
        }

        /// <summary>
        /// Moves every use of isoCode to newIso and then deletes the old currency row: Defaults,
        /// SPARESUPPL prices, Spir original currency, HistSpir currency and rate, and Temp_Report_2
        /// prices. Amounts convert as amount / oldRate * newRate. Example: old rate 2, new rate 1,
        /// a supplier price of 50 becomes 25.00.
        /// </summary>
        private static void CurrencyAdjustments(string isoCode, string newIso, double newRate, DataView dv, DataTable dt)
        {
            DataTable dtTemp;
            DataSet dsTemp;
            string query;
            int Indx = dv.Find(isoCode), qualryValue;
            Double o_ExRate = Convert.ToDouble(dv[Indx]["exchangerate"]), spPrice, spPartPrice, t_SpPrice;
            if (TableExists("defaults") && ColumnExists("Defaults", "[Currency]"))
            {
                query = "UPDATE Defaults SET [Currency] = '" + newIso + "' WHERE [Currency] = '" + isoCode + "'";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }

            query = "SELECT SpareSupplId, SupplPrice, [Currency] FROM SPARESUPPL WHERE [Currency] = '" + isoCode + "'";
            dtTemp = database.ExecuteDataSet(database.CreateSqlCommand(query)).Tables[0].Copy();
            foreach (DataRow r in dtTemp.Rows)
            {
                // A blank price counts as 0 and stays 0 after conversion.
                if (r["SupplPrice"].ToString() == string.Empty)
                {
                    spPrice = 0;
                }
                else
                {
                    spPrice = Convert.ToDouble(r["SupplPrice"]);
                }
                t_SpPrice = Math.Round((spPrice / o_ExRate) * newRate, 2);
                query = "UPDATE SPARESUPPL SET [Currency] = @Currency, SupplPrice = @SupplPrice WHERE SpareSupplId = @SpareSupplId";
                DbParameter[] dbParam = new DbParameter[] {
                        database.CreateParameter("@Currency", newIso),
                        database.CreateParameter("@SupplPrice", t_SpPrice),
                        database.CreateParameter("@SpareSupplId", r["SpareSupplId"])
                    };
                database.ExecuteNonQuery(database.CreateSqlCommand(query, dbParam));
            }
            // Update Spir Table
            query = "SELECT SPIRID, OrgCurrency, PurchaseOrder, SPIRDescrip FROM Spir WHERE OrgCurrency = '" + isoCode + "' ORDER BY PurchaseOrder ASC";
            dtTemp = database.ExecuteDataSet(database.CreateSqlCommand(query)).Tables[0].Copy();
            // dsTemp gives UpdateDataSet change tracking; each table is removed after its save so
            // the next one is added alone and Tables[0] refers to it.
            dsTemp = new DataSet();
            dsTemp.Tables.Add(dtTemp);
            foreach (DataRow r in dtTemp.Rows)
            {
                r["OrgCurrency"] = newIso;
            }
            if (dsTemp.HasChanges())
            {
                database.UpdateDataSet(dsTemp.GetChanges(), database.CreateSqlCommand(query), dsTemp.Tables[0].TableName);
            }
            dsTemp.Tables.Remove(dtTemp);
            // Update HistSpir Table
            query = "SELECT HistID, Hist_Currency, Hist_ExchangeRate, SPIRID FROM HistSpir WHERE Hist_Currency = '" + isoCode + "'";
            dtTemp = database.ExecuteDataSet(database.CreateSqlCommand(query)).Tables[0].Copy();
            dsTemp.Tables.Add(dtTemp);
            foreach (DataRow r in dtTemp.Rows)
            {
                r["Hist_Currency"] = newIso;
                // History rows take the new rate as well as the new code.
                r["Hist_ExchangeRate"] = newRate;
            }
            if (dsTemp.HasChanges())
            {
                database.UpdateDataSet(dsTemp.GetChanges(), database.CreateSqlCommand(query), dsTemp.Tables[0].TableName);
            }
            dsTemp.Tables.Remove(dtTemp);
            // Update Temp_Report_2 Table
            query = "SELECT PrintID2, [Currency], UnitPrice, TotalPrice, TotalSparePrice FROM Temp_Report_2 WHERE [Currency] = '" + isoCode + "'";
            dtTemp = database.ExecuteDataSet(database.CreateSqlCommand(query)).Tables[0].Copy();
            foreach (DataRow r in dtTemp.Rows)
            {
                qualryValue = Convert.ToInt32(r["PrintID2"]);
                if (r["UnitPrice"].ToString() == string.Empty)
                {
                    spPartPrice = 0;
                }
                else
                {
                    spPartPrice = Convert.ToDouble(r["UnitPrice"]);
                }
                if (r["TotalPrice"].ToString() == string.Empty)
                {
                    spPrice = 0;
                }
                else
                {
                    spPrice = Convert.ToDouble(r["TotalPrice"]);
                }
                if (r["TotalSparePrice"].ToString() == string.Empty)
                {
                    t_SpPrice = 0;
                }
                else
                {
                    t_SpPrice = Convert.ToDouble(r["TotalSparePrice"]);
                }
                // Unit and total prices are rounded to 2 decimals; TotalSparePrice is rounded to a
                // whole number and then written as an Int32.
                spPartPrice = Math.Round((spPartPrice / o_ExRate) * newRate, 2);
                spPrice = Math.Round((spPrice / o_ExRate) * newRate, 2);
                t_SpPrice = Math.Round((t_SpPrice / o_ExRate) * newRate, 0);
                // Values are written into the SQL text as quoted strings, formatted with the
                // current culture's number format.
                query = "UPDATE Temp_Report_2 SET [Currency] = '" + newIso + "', UnitPrice = '" + spPartPrice + "', TotalPrice = '" + spPrice + "', TotalSparePrice = '" + Convert.ToInt32(t_SpPrice) + "' WHERE PrintID2 = " + qualryValue;
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
            // Delete Old Record in table Currency
            query = "DELETE FROM Currencie WHERE ISOCODE = '" + isoCode + "'";
            // The old code is deleted only after every table that referred to it has been moved.
            database.ExecuteNonQuery(database.CreateSqlCommand(query));
        }

        /// <summary>
        /// Creates Progress with a COUNTER key column named PrimaryKey and fills it straight away
        /// from the old progress-control tables.
        /// </summary>
        private static void CreateProgressTable()
        {
            string tableName = "Progress";
            ArrayList columnName = new ArrayList();
            ArrayList columnType = new ArrayList();

            if (!TableExists(tableName))
            {
                columnName.Add("LineNumber");
                columnName.Add("spirID");
                columnName.Add("Progress");
                columnName.Add("Usergroup");
                columnName.Add("Checkdate");
                columnName.Add("PrimaryKey");
                columnName.Add("ReadOnlyLine");

                columnType.Add("int");
                columnType.Add("int");
                columnType.Add("text");
                columnType.Add("text");
                columnType.Add("date");
                columnType.Add("COUNTER PRIMARY KEY");
                columnType.Add("bit");

                CreateTable(tableName, columnName, columnType);
                CopyTableData(tableName);
            }
        }

        /// <summary>
        /// Creates Region and seeds region 1 named '@@@@' for the central administrator, writing
        /// the code explicitly into the COUNTER column. SetRegionsForTypeIndicator skips this
        /// region.
        /// </summary>
        private static void CreateRegionTable()
        {
            string tableName = "Region";
            ArrayList columnName = new ArrayList();
            ArrayList columnType = new ArrayList();

            if (!TableExists(tableName))
            {
                columnName.Add("RegionCode");
                columnName.Add("Regionname");
                columnName.Add("AdminName");
                columnName.Add("AdminPassword");

                columnType.Add("COUNTER PRIMARY KEY");
                columnType.Add("string");
                columnType.Add("string");
                columnType.Add("string");

                CreateTable(tableName, columnName, columnType);
                string query = "INSERT INTO Region (RegionCode, Regionname, AdminName, AdminPassword) VALUES ('1', '@@@@', 'Central Administrator', '<CENTRAL_ADMIN_PASSWORD>')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
        }
        /// <summary>
        /// Defines UserCode, UserEmail and TelephoneNumber from the start, so the ALTERs later in
        /// step 16 find them present and skip them.
        /// </summary>
        private static void CreateUserTable()
        {
            string tableName = "UserRoles";
            ArrayList columnName = new ArrayList();
            ArrayList columnType = new ArrayList();

            // userroles
            if (!TableExists(tableName))
            {
                columnName.Add("UserCode");
                columnName.Add("ProjCode");
                columnName.Add("Role");
                columnName.Add("UserName");
                columnName.Add("UserPassword");
                columnName.Add("SequenceNo");
                columnName.Add("UserEmail");
                columnName.Add("TelephoneNumber");

                columnType.Add("COUNTER PRIMARY KEY");
                columnType.Add("string");
                columnType.Add("string");
                columnType.Add("string");
                columnType.Add("string");
                columnType.Add("int");
                columnType.Add("string");
                columnType.Add("string");

                CreateTable(tableName, columnName, columnType);
            }
        }

        /// <summary>
        /// Seeds role -1 for the supplier.
        /// </summary>
        private static void CreateRolesTable()
        {
            string tableName = "Roles";
            ArrayList columnName = new ArrayList();
            ArrayList columnType = new ArrayList();

            if (!TableExists(tableName))
            {
                columnName.Add("RoleCode");
                columnName.Add("RoleDescr");

                columnType.Add("COUNTER PRIMARY KEY");
                columnType.Add("string");

                CreateTable(tableName, columnName, columnType);
                string query = "INSERT INTO Roles (RoleCode, RoleDescr) VALUES ('-1', 'Supplier')";
                database.ExecuteNonQuery(database.CreateSqlCommand(query));
            }
        }

        /// <summary>
        /// Two text columns with no key; step 21 adds an index on MATNR.
        /// </summary>
        private static void CreateBulkLocationsTable()
        {
            string tableName = "BulkLocations";
            ArrayList columnName = new ArrayList();
            ArrayList columnType = new ArrayList();

            if (!TableExists(tableName))
            {
                columnName.Add("MATNR");
                columnName.Add("WERKS");
                columnType.Add("Text(18)");
                columnType.Add("Text(4)");
                CreateTable(tableName, columnName, columnType);
            }
        }

        /// <summary>
        /// MATNR is the key, so each item can be recorded as deleted only once.
        /// </summary>
        private static void CreateDeletedSAPItemsTable()
        {
            string tableName = "DeletedSAPItems";
            ArrayList columnName = new ArrayList();
            ArrayList columnType = new ArrayList();

            if (!TableExists(tableName))
            {
                columnName.Add("MATNR");
                columnName.Add("DateDeleted");
                columnType.Add("Text(18) PRIMARY KEY");
                columnType.Add("date");
                CreateTable(tableName, columnName, columnType);
            }
        }

        /// <summary>
        /// MATNR is the key; step 21 adds CleanMFRPN, and step 35 drops IX_MainBulk_MATNR if
        /// present.
        /// </summary>
        private static void CreateMainBulkTable()
        {
            string tableName = "MainBulk";
            ArrayList columnName = new ArrayList();
            ArrayList columnType = new ArrayList();

            if (!TableExists(tableName))
            {
                columnName.Add("MATNR");
                columnName.Add("MEINS");
                columnName.Add("MAKTX");
                columnName.Add("MFRPN");
                columnName.Add("MFRNR");
                columnName.Add("MATKL");
                columnName.Add("MTART");
                columnName.Add("Countries");
                columnType.Add("Text(18) PRIMARY KEY");
                columnType.Add("Text(3)");
                columnType.Add("Text(40)");
                columnType.Add("Text(40)");
                columnType.Add("Text(10)");
                columnType.Add("Text(9)");
                columnType.Add("Text(4)");
                columnType.Add("int");
                CreateTable(tableName, columnName, columnType);
            }
        }

        /// <summary>
        /// id_saplocations is the COUNTER key; price and quantity columns use fixed-precision
        /// Decimal types.
        /// </summary>
        private static void CreateSAPLocationsTable()
        {
            string tableName = "SAPLocations";
            ArrayList columnName = new ArrayList();
            ArrayList columnType = new ArrayList();

            if (!TableExists(tableName))
            {
                columnName.Add("id_saplocations");
                columnName.Add("MATNR");
                columnName.Add("WERKS");
                columnName.Add("WAERS");
                columnName.Add("VERPR");
                columnName.Add("PEINH");
                columnName.Add("PLIFZ");
                columnName.Add("MINBE");

                columnType.Add("COUNTER PRIMARY KEY");
                columnType.Add("Text(18)");
                columnType.Add("Text(50)");
                columnType.Add("Text(50)");
                columnType.Add("Decimal(11,2)");
                columnType.Add("Decimal(5,0)");
                columnType.Add("Decimal(3,0)");
                columnType.Add("Decimal(13,3)");

                CreateTable(tableName, columnName, columnType);
            }
        }

        /// <summary>
        /// Two columns and no key.
        /// </summary>
        private static void CreateVersionCheckTable()
        {
            string tableName = "VersionCheck";
            ArrayList columnName = new ArrayList();
            ArrayList columnType = new ArrayList();

            if (!TableExists(tableName))
            {
                columnName.Add("FILENAME");
                columnName.Add("UPLOADDATE");
                columnType.Add("Text(50)");
                columnType.Add("date");
                CreateTable(tableName, columnName, columnType);
            }
        }

        /// <summary>
        /// ComboboxName is a Memo column; ID is the COUNTER key.
        /// </summary>
        private static void CreateSPILColumnsTable()
        {
            string tableName = "SPILColumns";
            ArrayList columnName = new ArrayList();
            ArrayList columnType = new ArrayList();

            if (!TableExists(tableName))
            {
                columnName.Add("ID");
                columnName.Add("PROJECTCODE");
                columnName.Add("ComboboxName");
                columnName.Add("ColumnName");
                columnType.Add("COUNTER PRIMARY KEY");
                columnType.Add("Text(4)");
                columnType.Add("Memo");
                columnType.Add("Text(255)");
                CreateTable(tableName, columnName, columnType);
            }
        }

        /// <summary>
        /// Builds CREATE TABLE from parallel name and type lists, each pair becoming "name type".
        /// Example: ["ObjType", "ObjText"] with ["text(10)", "text(20)"] gives CREATE TABLE
        /// ObjectType(ObjType text(10),ObjText text(20)). Unequal counts throw before any SQL runs;
        /// names and types are not escaped, so names with spaces must already be bracketed.
        /// </summary>
        private static void CreateTable(string tableName, ArrayList columnName, ArrayList columnType)
        {
            string query;
            string msg;
            if (columnName.Count != columnType.Count)
            {
                msg = "Cannot create table: " + tableName + "\nMissing columntype.";

                throw new Exception(msg);
            }

            string[] column = new string[columnName.Count];
            for (int i = 0; i < columnName.Count; i++)
            {
                column[i] = columnName[i] + " " + columnType[i];
            }

            query = "CREATE TABLE ";
            query += tableName;
            query += "(";

            for (int i = 0; i < column.Length; i++)
            {
                query += column[i];
                if (i != column.Length - 1)
                {
                    query += ",";
                }
            }
            query += ")";

            database.ExecuteNonQuery(database.CreateSqlCommand(query));
        }

        /// <summary>
        /// Only "Progress" is handled; any other name does nothing.
        /// </summary>
        private static void CopyTableData(string tableName)
        {
            int RecordNo = 0;
            bool CopyRecord = false;
            int Indx;

            switch (tableName)
            {
                case "Progress":
                    #region SPIR Progress

                    // In-memory mirror of the new Progress columns; PrimaryKey counts up from 0
                    // locally while rows are added.
                    DataTable dt = new DataTable("ProgressTable");
                    DataColumn dc = null;
                    DataRow dr = null;

                    dc = new DataColumn();
                    dc.DataType = System.Type.GetType("System.Int32");
                    dc.ColumnName = "LineNumber";
                    dt.Columns.Add(dc);

                    dc = new DataColumn();
                    dc.DataType = System.Type.GetType("System.Int32");
                    dc.ColumnName = "SpirID";
                    dt.Columns.Add(dc);

                    dc = new DataColumn();
                    dc.DataType = System.Type.GetType("System.String");
                    dc.ColumnName = "Progress";
                    dt.Columns.Add(dc);

                    dc = new DataColumn();
                    dc.DataType = System.Type.GetType("System.String");
                    dc.ColumnName = "UserGroup";
                    dt.Columns.Add(dc);

                    dc = new DataColumn();
                    dc.DataType = System.Type.GetType("System.DateTime");
                    dc.ColumnName = "CheckDate";
                    dt.Columns.Add(dc);

                    dc = new DataColumn();
                    dc.DataType = System.Type.GetType("System.Int32");
                    dc.ColumnName = "PrimaryKey";
                    dc.Unique = true;
                    dc.AutoIncrement = true;
                    dc.AutoIncrementStep = 1;
                    dc.AutoIncrementSeed = 0;
                    dt.Columns.Add(dc);

                    dc = new DataColumn();
                    dc.DataType = System.Type.GetType("System.Boolean");
                    dc.ColumnName = "ReadOnlyLine";
                    dt.Columns.Add(dc);

                    // ESPIR 2.0 Check of data is aanwezig
                    DataTable dtProgTable = baseTables.GetProgressControl();
                    DataTable dtProgTableDate = baseTables.GetProgressControlDate();
                    DataTable dtProgIndTable = baseTables.GetProgressControlIndicator();

                    DataView dvIndTable = new DataView(dtProgIndTable);
                    dvIndTable.Sort = "SpirID";
                    DataView dvDate = new DataView(dtProgTableDate);
                    dvDate.Sort = "SpirID";

                    // For each old record, positions 1 to 5 become LineNumber 0 to 4. A row is
                    // kept when progress text, an indicator or a date is present at that position;
                    // the indicator value itself is not copied, only its presence. Example: record
                    // 7 with text and a date at position 2 gives LineNumber 1, SpirID 7, that text
                    // and that date.
                    for (int i = 0; i < dtProgTable.Rows.Count; i++)
                    {
                        for (int j = 1; j < 6; j++)
                        {
                            // Column 0 of the old table is the SPIR id used to find the matching
                            // rows in the indicator and date views.
                            RecordNo = Convert.ToInt32(dtProgTable.Rows[i][0]);
                            dr = dt.NewRow();
                            if ((dtProgTable.Rows[i][j].ToString()) != string.Empty)
                            {
                                dr[0] = j - 1;
                                dr[1] = RecordNo;
                                dr[2] = dtProgTable.Rows[i][j];
                                CopyRecord = true;
                            }
                            Indx = dvIndTable.Find(RecordNo);
                            if (Indx >= 0 && (dvIndTable[Indx][j].ToString() != string.Empty))
                            {
                                dr[0] = j - 1;
                                dr[1] = RecordNo;
                                CopyRecord = true;
                            }
                            Indx = dvDate.Find(RecordNo);
                            if (Indx >= 0 && (dvDate[Indx][j].ToString() != string.Empty))
                            {
                                dr[0] = j - 1;
                                dr[1] = RecordNo;
                                dr[4] = dvDate[Indx][j];
                                CopyRecord = true;
                            }
                            // CopyRecord is reset before the next position, so each line is judged
                            // on its own values.
                            if (CopyRecord)
                            {
                                CopyRecord = false;
                                dt.Rows.Add(dr);
                            }
                        }
                    }

                    DataSet ds = new DataSet("ProgressSet");
                    ds.Tables.Add(dt);
                    baseTables.SaveProgress(ds);

                    #endregion
                    break;
            }
        }

        /// <summary>
        /// Counts rows whose column equals the value and returns true for one or more. The table
        /// and column names are concatenated into the SQL while the value is a parameter; every
        /// caller here passes fixed names.
        /// </summary>
        private static bool FieldExists(string tableName, string ColumnName, string fieldname)
        {

            string query = "SELECT COUNT(*) FROM " + tableName + " WHERE " + ColumnName + " = @fieldname";
            DbParameter[] dbParam = new DbParameter[1];
            dbParam[0] = database.CreateParameter("@fieldname", fieldname);
            int getValue = 0;
            try
            {
                using (DbDataReader dbDr = database.ExecuteReader(database.CreateSqlCommand(query, dbParam)))
                {
                    while (dbDr.Read())
                    {
                        getValue = Convert.ToInt32(dbDr[0]);
                    }
                    database.CloseAndDispose(dbDr);
                }
            }
            catch
            {
                throw;
            }
            if (getValue == 0)
            {
                return false;
            }
            return true;
        }

        private static bool ColumnExists(string tableName, string fieldName)
        {
            return database.ColumnExists(tableName, fieldName);
        }

        private static bool TableExists(string tableName)
        {
            return database.TableExists(tableName);
        }

        /// <summary>
        /// Loads the whole table to test for a row; a null result, no tables or no rows all count
        /// as empty. The table name is concatenated into the query.
        /// </summary>
        private static bool TableContainsRows(string tableName)
        {
            DataTable dataTable = new DataTable();
            string query = "SELECT * FROM " + tableName;
            DataSet dataset = database.ExecuteDataSet(database.CreateSqlCommand(query));

            if (dataset == null || dataset.Tables == null || dataset.Tables.Count == 0)
            {
                return false;
            }

            dataTable = dataset.Tables[0];

            if (dataTable.Rows == null || dataTable.Rows.Count <= 0)
            {
                return false;
            }

            return true;
        }
    }
}

/*
 * Imports equipment changes from the active sheet of an Excel workbook, asking the user through
 * decision events and reporting progress through progress events. Import checks the path, reads
 * the used range into an array and builds one ImportEquipment per data row. It then checks that
 * the user owns every equipment and imports each row that has updates, asking for confirmation
 * unless Yes to all was chosen. Each step writes to a log named after the import file plus ".log".
 * Both events need subscribers before Import is called, and a confirmed abort shows up as
 * Cancelled rather than as an exception.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using Rentetix.Loggers;
using Espir_Data;
using Espir_Properties;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObmeRex
{
    public class EquipmentImporter : IProgressReporter, IDecisionRaiser
    {
        private readonly string reportTitle = ESPIRText.ImportingEquipmentInformation;
        private readonly string pathOfImportFile;
        private readonly long userCode;
        private readonly EquipmentData equipmentData;
        private readonly long roleCode;
        /// <summary>
        /// Created by the first Log call; see Log.
        /// </summary>
        private FileLogger activeLog;
        /// <summary>
        /// Set once the user answers Yes to all, after which no further row asks for confirmation.
        /// </summary>
        private bool yesToAll;

        public EquipmentImporter(string pathOfImportFile, long userCode, long roleCode)
        {
            this.equipmentData = new EquipmentData();
            this.pathOfImportFile = pathOfImportFile;
            this.userCode = userCode;
            this.roleCode = roleCode;
        }

        /// <summary>
        /// True only when the user confirmed aborting; Import then returns without the finished
        /// report.
        /// </summary>
        public bool Cancelled { get; private set; }

        public event ProgressIndication OnProgressIndication;

        public void RaiseProgressEvent(ProgressEventArgs args)
        {
            if (OnProgressIndication == null)
            {
                throw new Exception("Unable to report progress. No subscription to the event 'OnProgressIndication'");
            }
            OnProgressIndication(args);
        }

        public void ReportProgress(string title, string task, int completedItems, int totalItems)
        {
            // The division is done in double, so 3 of 8 items shows "37.5%" through the 0.0%
            // format.
            task = string.Format("{0}  ({1}, Percentage completed: {2:0.0%})", title, task, ((double)completedItems / (double)totalItems));
            ProgressEventArgs progressEventArgs = new ProgressEventArgs(string.Empty, task, string.Empty, completedItems, totalItems, 0, 0, false);
            RaiseProgressEvent(progressEventArgs);
        }

        public void ReportProgress(string title, string task)
        {
            task = string.Format("{0}  ({1})", title, task);
            // Carries no counts, only the combined title and task text.
            ProgressEventArgs progressEventArgs = new ProgressEventArgs(string.Empty, task, string.Empty, 0, 0, 0, 0, true);
            RaiseProgressEvent(progressEventArgs);
        }

        public event DecisionRequired OnDecisionRequired;

        public void RaiseDecisionEvent(DecisionEventArgs args)
        {
            // Handlers answer by setting Answer on the args passed in, and the callers read it
            // after this returns.
            OnDecisionRequired(args);
        }

        public bool OnDecisionRequiredIsNull()
        {
            return OnDecisionRequired == null;
        }

        public void Import()
        {
            try
            {
                // A null or empty path ends the import silently, with no log file and no message.
                if (string.IsNullOrEmpty(pathOfImportFile))
                {
                    return;
                }

                CheckPath(pathOfImportFile);

                Log(reportTitle);
                ReportProgress(reportTitle, ESPIRText.ReadingExcelFile);
                List<ImportEquipment> equipments = GetEquipmentsFromExcel(pathOfImportFile);
                // A bad file (null), an empty list, or any equipment not owned by the user stops
                // the import before any row is imported.
                if (!ValidateEquipments(equipments))
                {
                    return;
                }

                // Rows are imported in sheet order; a row that fails is reported, and the next row
                // still runs.
                equipments.ForEach(ImportEquipment);

                // Clear cache, because names of BaseTables can be changed
                BaseTables.ClearAbbreviatedSupplierAndCompanyCache();

                ReportFinished();
            }
            catch (OperationCanceledException)
            {
                // Only the abort confirmed in RaiseAbortImportMessage lands here. Other
                // exceptions, such as a missing file, propagate to the caller.
                Cancelled = true;
            }
        }

        private void ReportFinished()
        {
            RaiseMessage(string.Format("{0}{1}{2}", ESPIRText.ImportFinished, Environment.NewLine, ESPIRText.SeeLogFile));
            Log(ESPIRText.ImportFinished);
            ReportProgress(reportTitle, ESPIRText.ImportFinished);
        }

        private void ImportEquipment(ImportEquipment equipment)
        {
            // Rows without changes are skipped without asking the user.
            if (!equipment.HasUpdates())
            {
                return;
            }
            if (!yesToAll)
            {
                if (!RaiseImportConfirmationMessage(equipment.GetImportMessage()))
                {
                    return;
                }
            }
            if (equipment.Import())
            {
                // Log import
                Log(string.Format(ESPIRText.ImportRowIsImported, equipment.RowNumber, Environment.NewLine) + equipment.GetDifferencesMessage());
            }
            else
            {
                ReportImportError(equipment.RowNumber, equipment.ErrorMessage);
            }
        }

        private void ReportImportError(int rowNumber, string errorMessage)
        {
            string message = string.Format(ESPIRText.ImportError, rowNumber, Environment.NewLine);
            RaiseMessage(message + errorMessage);
            Log(message + errorMessage);
        }

        private bool RaiseImportConfirmationMessage(string message)
        {
            DecisionEventArgs arg = new DecisionEventArgs(reportTitle, message, DecisionEventArgs.CYButtons.YesNoYestoAllCancel);
            RaiseDecisionEvent(arg);

            // Answer must be a string, and the comparison ignores case. Cancel does not abort by
            // itself: it asks whether to abort, which throws on yes, and on no the same row is
            // asked again. An unknown answer skips the row, as no does.
            switch (((string)arg.Answer).ToLower())
            {
                case "yes":
                    return true;

                case "yestoall":
                    yesToAll = true;
                    return true;

                case "no":
                    return false;

                case "cancel":
                    this.RaiseAbortImportMessage();
                    return RaiseImportConfirmationMessage(message);

                default:
                    return false;
            }
        }

        private void RaiseAbortImportMessage()
        {
            DecisionEventArgs args = new DecisionEventArgs(reportTitle, ESPIRText.AbortImportQuestion, DecisionEventArgs.CYButtons.YesNo);
            RaiseDecisionEvent(args);
            if (args.Answer.ToString().Equals("yes", StringComparison.InvariantCultureIgnoreCase))
            {
                Log(ESPIRText.ImportAbortedByUser);
                throw new OperationCanceledException(ESPIRText.ImportAbortedByUser);
            }
        }

        /// <summary>
        /// Stops at the first equipment not owned by userCode and raises a single message for the
        /// whole file. An empty or null list fails without any message.
        /// </summary>
        private bool ValidateEquipments(List<ImportEquipment> equipments)
        {
            if (equipments == null || equipments.Count == 0)
            {
                return false;
            }
            foreach (ImportEquipment equipment in equipments)
            {
                if (!equipmentData.IsEquipmentOwnedByUser(equipment.SpirEquipId, userCode))
                {
                    RaiseMessage(string.Format(ESPIRText.ImportEquipmentNotOwnedByUser, Environment.NewLine));
                    return false;
                }
            }
            return true;
        }

        private DecisionEventArgs RaiseMessage(string message)
        {
            DecisionEventArgs args = new DecisionEventArgs(reportTitle, message, DecisionEventArgs.CYButtons.OK);
            RaiseDecisionEvent(args);
            return args;
        }

        private List<ImportEquipment> GetEquipmentsFromExcel(string path)
        {
            object[,] excelData = ExcelToArray(path);
            try
            {
                if (!IsEquipmentImportData(excelData))
                {
                    return null;
                }
                List<ImportEquipment> equipments = new List<ImportEquipment>();
                int numOfRows = excelData.GetLength(0);
                // Value2 of a range is a 1-based array, so rows 1 and 2 hold headers and data
                // starts at row 3. The loop runs up to and including the last row.
                for (int index = 3; index <= numOfRows; index++)
                {
                    ImportEquipment equipment = new ImportEquipment(DatabaseBus.GetDatabase(), excelData, index, roleCode);
                    // Corrupt rows are reported and left out; the other rows are still imported.
                    if (equipment.IsCorrupt)
                    {
                        ReportCorruptRow(index, equipment.ErrorMessage);
                    }
                    else
                    {
                        equipments.Add(equipment);
                    }
                }
                return equipments;
            }
            catch (IndexOutOfRangeException)
            {
                // An index outside the array while reading rows marks the whole file as corrupt,
                // and nothing is imported.
                RaiseMessage(string.Format(ESPIRText.ImportFileIsCorrupt, Environment.NewLine));
                return null;
            }
        }

        private void ReportCorruptRow(int rowNumber, string errorMessage)
        {
            string message = string.Format(ESPIRText.ImportRowIsCorrupt, rowNumber, Environment.NewLine);
            RaiseMessage(message + errorMessage);
            Log(message + errorMessage);
        }

        private bool IsEquipmentImportData(object[,] excelData)
        {
            // The first cell of the used range must read "SpirEquip Id", ignoring case and
            // surrounding spaces.
            string headerValue = Convert.ToString(excelData.GetValue(1, 1)).Trim();
            if (!string.Equals(headerValue, "SpirEquip Id", StringComparison.InvariantCultureIgnoreCase))
            {
                RaiseMessage(string.Format(ESPIRText.ImportFileIsCorrupt, Environment.NewLine));
                return false;
            }
            return true;
        }

        private void CheckPath(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                HandleFileNotFound(path);
            }

            // The directory must be writable; the log is created beside the import file.
            if (!BOFunctions.CheckWriteAccess(path, true))
            {
                throw new Exception(ESPIRText.DirectoryNotWritable);
            }
        }

        private void HandleFileNotFound(string path)
        {
            Exception exception =
                new Exception(
                    ESPIRText.ImportEquipmentFailed,
                    new FileNotFoundException(string.Format(ESPIRText.FileNotFound, path)));

            // Logged before throwing, so the log records the failure even though Import does not
            // catch it.
            Log(string.Format("{0} {1}", exception.Message, exception.InnerException.Message));
            throw exception;
        }

        private object[,] ExcelToArray(string path)
        {
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            Excel.Application xlApp = null;
            Excel.Workbook xlWorkbook = null;
            try
            {
                // Excel runs under en-US, and finally restores the caller's culture whether or not
                // reading succeeds.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

				Excel.Application xlApplication = new Excel.Application();
				// No Excel dialogs are shown while the workbook is opened and closed.
				xlApplication.DisplayAlerts = false;
				xlApp = xlApplication;

				xlWorkbook = xlApp.Workbooks.Open(path, Type.Missing, Type.Missing, Type.Missing,
				                                          Type.Missing, Type.Missing, Type.Missing, Type.Missing,
				                                          Type.Missing, Type.Missing, Type.Missing, Type.Missing, 
				                                          Type.Missing, Missing.Value, Missing.Value);

				Excel.Worksheet xlWorksheet = (Excel.Worksheet)xlWorkbook.ActiveSheet;
				Excel.Range xlRange = xlWorksheet.UsedRange;

				// The values come back as a managed array, so the result stays usable after
				// finally closes the workbook.
				return (object[,])xlRange.Value2;
            }
            catch (Exception e)
            {
                throw new Exception(ESPIRText.ErrorReadingExcelFile, e);
            }
            finally
            {
                if (xlWorkbook != null)
                {
                    // Closes without saving, then releases the COM objects so the Excel process
                    // can exit. Quit runs only after the workbook is closed.
                    xlWorkbook.Close(false, path, null);
                    if (System.Runtime.InteropServices.Marshal.IsComObject(xlWorkbook)) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(xlWorkbook);
                }
                if (xlApp != null)
                {
                    xlApp.Quit();
                    if (System.Runtime.InteropServices.Marshal.IsComObject(xlApp)) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(xlApp);
                }
                Thread.CurrentThread.CurrentCulture = currentCulture;
            }
        }

        private void Log(string message)
        {
            // The first message of a run deletes any earlier log, so each importer instance starts
            // a fresh file.
            if (activeLog == null)
            {
                if (File.Exists(pathOfImportFile + ".log"))
                {
                    File.Delete(pathOfImportFile + ".log");
                }
                activeLog = new FileLogger(pathOfImportFile + ".log");
            }
            activeLog.LogMessage(message);
        }
    }
}

/*
 * Turns SAP Excel exports into Espir import CSV files. Excel Interop saves the sheets as CSV, and
 * TextFieldParser reads them back. Each row is validated and normalized, sorted and de-duplicated
 * by article and plant, and topped with a version row and a column header before the CSV is
 * overwritten. For a mainbulk the result is then merged with a plant extension file: a plant count
 * is added to each row and an extension section is appended. ReportProgress counts steps in
 * CurrentProgressStep against TotalProgressSteps. AddEspirHeader fills headerRow, which
 * WriteExtensionList reuses, so it must run first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.IO;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic.FileIO;
using _Excel = Microsoft.Office.Interop.Excel;
using Rentetix.Loggers;
using Espir_Properties;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Linq;


namespace ObmeRex
{
    public class SapToCsvConverter
    {
        #region Members
        /// <summary>
        /// The column header inserted above mainbulk rows. Its seven names follow the order of the
        /// seven fields that ConvertToMainbulkFields truncates.
        /// </summary>
        private readonly List<object> mainbulkColumnHeader = new List<object> { "MATNR", "MEINS", "MAKTX", "MFRPN", "MFRNR", "MATKL", "MTART" };
        private const string Locationversionheader = "EspirNext_Locations_8.0.0";
        private const string Mainbulkversionheader = "EspirNext_MainBulk_8.0.0";
        /// <summary>
        /// Column header of the extension section that WriteExtensionList appends after the
        /// mainbulk data rows.
        /// </summary>
        private readonly List<object> extensionColumnHeader = new List<object> { "MATNR", "WERKS" };
        /// <summary>
        /// The column header inserted above location rows. Its order matches the indexes that
        /// ConvertToLocationFields converts.
        /// </summary>
        private readonly List<object> locationColumnHeader = new List<object> { "MATNR", "WERKS", "WAERS", "VERPR", "PEINH", "PLIFZ", "MINBE" };
        /// <summary>
        /// The version row built by the latest AddEspirHeader call: tag, line count and date. It is
        /// null until that call, and WriteExtensionList writes it again above the extension
        /// section.
        /// </summary>
        private List<object> headerRow;
        // Additional memebers
        public delegate void ProgressIndication(ProgressEventArgs myArgs);
        /// <summary>
        /// A subscriber is required before any conversion starts, because the first progress step
        /// calls RaiseProgressEvent, which throws without one.
        /// </summary>
        public event ProgressIndication OnProgressIndication;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the current progess step.
        /// </summary>
        /// <value>
        /// The current progess step.
        /// </value>
        public int CurrentProgressStep { get; set; }

        /// <summary>
        /// Gets or sets the total number of progress steps.
        /// </summary>
        /// <value>
        /// The total number of progress steps.
        /// </value>
        public int TotalProgressSteps { get; set; }

        /// <summary>
        /// Gets or sets the log.
        /// </summary>
        /// <value>
        /// The log.
        /// </value>
        public FileLogger ActiveLog { get; set; }
        #endregion

        #region Public methods
        #region ProgressIndication
        /// <summary>
        /// Raises the progress event.
        /// </summary>
        /// <param name="args">The event arguments</param>
        /// <exception cref="Exception">Thrown when no eventhandler is subscribed to the progress event.</exception>
        public void RaiseProgressEvent(ProgressEventArgs args)
        {
            // Progress with no subscriber throws, so a conversion aborts at its first step unless
            // the event is subscribed.
            if (OnProgressIndication == null)
            {
                throw new Exception("Unable to report progress. No subscription to the event 'OnProgressIndication'");
            }

            OnProgressIndication(args);
        }
        #endregion

        /// <summary>
        /// Adds the message to the active log.
        /// </summary>
        /// <param name="message">The message to log.</param>
        public void AddToActiveLog(string message)
        {
            // The log is optional. With no ActiveLog, messages are dropped, including the
            // validation details ReadCsvLines writes before it throws.
            if(ActiveLog != null)
            {
                ActiveLog.LogMessage(message);
            }
        }

        /// <summary>
        /// Converts an Excel location file to a *.csv file that is importable to Espir. It uses the following steps.
        /// First logs and measures time and reports progress.
        /// Calls 
        /// <see cref="ExcelToCsv(string,bool,bool)"/>, 
        /// <see cref="ReadCsvLines(string,SapImportType,string,bool)"/>, 
        /// <see cref="GetDistinctSortedRows(List{List{Object}})"/>, 
        /// <see cref="AddEspirHeader(List{List{object}},SapImportType,bool,DateTime)"/> and 
        /// <see cref="WriteToCsv"/>.
        /// Finally it logs and reports finishing.
        /// </summary>
        /// <param name="pathLocation">The path location.</param>
        /// <param name="firstLineIsColumnHeader">if set to <c>true</c> first line is column header.</param>
        /// <returns></returns>
        /// <exception cref="FileNotFoundException">Thrown when no file could be found with the specified path.</exception>
        public string ExcelLocationToImportableCsv(string pathLocation, bool firstLineIsColumnHeader, string numberDecimalSeparator)
        {
            // Three steps match the three ReportProgress calls in ExcelToImportableCsv: Excel to
            // csv, conversion, and save.
            TotalProgressSteps = 3;
            return ExcelToImportableCsv(pathLocation, SapImportType.Location, firstLineIsColumnHeader, numberDecimalSeparator);
        }

        /// <summary>
        /// Converts an Excel mainbulk file and plant extension file to a *.csv file that is importable to Espir. It uses the following steps.
        /// First logs and measures time and reports progress.
        /// Calls 
        /// <see cref="ExcelToCsv(string,bool,bool)"/>, 
        /// <see cref="ReadCsvLines(string,SapImportType,string,bool)"/>, 
        /// <see cref="GetDistinctSortedRows(List{List{Object}})"/> and 
        /// <see cref="AddEspirHeader(List{List{object}},SapImportType,bool,DateTime)"/>.
        /// Adds the mainbulk to the plant extension file.
        /// Finally it logs and reports finishing.
        /// </summary>
        /// <param name="pathMainbulk">The path mainbulk.</param>
        /// <param name="firstLineIsColumnHeaderMainbulk">if set to <c>true</c> first line is column header mainbulk.</param>
        /// <param name="pathExtension">The path extension.</param>
        /// <param name="firstLineIsColumnHeaderExtension">if set to <c>true</c> first line is column header extension.</param>
        /// <param name="separatorExtension"></param>
        /// <returns></returns>
        /// <exception cref="FileNotFoundException">Thrown when no file could be found with the specified path.</exception>
        public string ExcelMainbulkToImportableCsv(string pathMainbulk, bool firstLineIsColumnHeaderMainbulk, string pathExtension, bool firstLineIsColumnHeaderExtension, char separatorExtension)
        {
            // Five steps: the three in ExcelToImportableCsv plus reading and merging the extension
            // file. When pathExtension is empty, only the first three are reported.
            TotalProgressSteps = 5;

            // No decimal separator is passed, so the empty default reaches the validator factory.
            // Mainbulk conversion only truncates text and parses no numbers.
            var mbPath = ExcelToImportableCsv(pathMainbulk, SapImportType.Mainbulk, firstLineIsColumnHeaderMainbulk);

            // Add the extension file to the mainbulk file.
            var mbPathExtended = MergeExtensionListToMainBulk(mbPath, pathExtension, firstLineIsColumnHeaderExtension, separatorExtension);

            // This is the new Extended csv path, or the unchanged mainbulk csv path when
            // pathExtension is null or empty.
            return mbPathExtended;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Writes one mainbulk data row and appends to it the number of plants its article has in
        /// the extension dictionary. Rows whose first field does not parse as a long are written
        /// unchanged, without a count. Null, empty or writer-less input writes nothing.
        /// </summary>
        private static void MergeAndWriteLine(IList<object> separatedMainbulkLine, IDictionary<long, BulkExtension> bulkExtensionDictionary, StreamWriter streamWriter)
        {
            // If the line or the writer is missing, the line is not written at all.
            if (separatedMainbulkLine == null || separatedMainbulkLine.Count == 0 || streamWriter == null)
            {
                return;
            }

            var numPlants = 0;
            long artno;
            // Parsing to long makes "12345" and "000000000000012345" the same key, so padded
            // article numbers find their unpadded dictionary entries.
            if (long.TryParse(separatedMainbulkLine[0].ToString(), out artno))
            {
                BulkExtension be;
                if (bulkExtensionDictionary != null && bulkExtensionDictionary.TryGetValue(artno, out be))
                {
                    numPlants = be.Plants.Count;
                }

                // An article missing from the dictionary still gets a count column holding 0, so
                // every numeric row has the same width.
                separatedMainbulkLine.Add(numPlants);

                //pad only if row length is not already 18
                if (separatedMainbulkLine[0].ToString().Length < 18)
                {
                    // For example, "12345" becomes "000000000000012345": 13 zeros and 5 digits
                    // make 18 characters.
                    separatedMainbulkLine[0] = separatedMainbulkLine[0].ToString().PadLeft(18, '0');
                }
            }

            // Each CSVWriter call is followed by an explicit WriteLine that ends the record, as
            // throughout this file.
            new CSVWriter().WriteLine(streamWriter, separatedMainbulkLine);
            streamWriter.WriteLine();
        }

        /// <summary>
        /// Expects rows[0] to be the version row and rows[1] the column header, as AddEspirHeader
        /// builds them. Both are written as header lines, then removed from the caller's list so
        /// WriteCSV sees only data. Fewer than two rows ends in the wrapped "Writing to csv
        /// failed." exception. The file at csvPath is overwritten.
        /// </summary>
        private static void WriteToCsv(List<List<object>> rows, string csvPath)
        {
            try
            {
                using (var writer = new StreamWriter(csvPath))
                {
                    var cswriter = new CSVWriter();
                    cswriter.WriteHeaderLine(writer, rows[0]);
                    writer.WriteLine();
                    cswriter.WriteHeaderLine(writer, rows[1]);
                    writer.WriteLine();
                    // This removal changes the list the caller passed in, not a copy.
                    rows.RemoveRange(0, 2);
                    cswriter.WriteCSV(writer, rows);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Writing to csv failed.", ex);
            }
        }

        /// <summary>
        /// Gets the distinct rows.
        /// </summary>
        /// <param name="allLines"></param>
        /// <returns></returns>
        /// <exception cref="System.Exception">allLines is null or empty
        /// or
        /// Removal of duplicate rows failed.</exception>
        private static List<List<object>> GetDistinctRows(IList<List<object>> allLines)
        {
            try
            {
                if (allLines == null || allLines.Count == 0)
                {
                    throw new Exception("allLines is null or empty");
                }

                var uniqueDictionary = new Dictionary<string, List<object>>();
                var countLines = allLines.Count;
                for (var i = 0; i < countLines; i++)
                {
                    //ignore null values and null entries
                    if (allLines[i] == null || allLines[i].Count <= 1)
                    {
                        continue;
                    }

                    var arNo = allLines[i][0].ToString();
                    var plant = allLines[i][1].ToString();
                    var uniqueKey = arNo + plant;
                    if (!uniqueDictionary.ContainsKey(uniqueKey))
                    {
                        uniqueDictionary.Add(uniqueKey, allLines[i]);
                    }
                }

                return new List<List<object>>(uniqueDictionary.Values);
            }
            catch (Exception ex)
            {
                throw new Exception("Removal of duplicate rows failed.", ex);
            }
        }

        /// <summary>
        /// Sort order: rows with at least two fields by article text, then plant text; rows with
        /// one field by article, with a longer row first on ties. Empty lists order by count,
        /// longer first. Null rows go after every list. For example, x with 0 fields and y with 3
        /// gives 3, so x sorts after y.
        /// </summary>
        private static int CompareLineAsObjectList(object x, object y)
        {
            var nx = x as List<object>;
            var ny = y as List<object>;

            if (nx != null && ny != null)
            {
                if ((nx.Count > 1) && (ny.Count > 1))
                {
                    // Articles compare as strings. Because numeric article numbers are padded to
                    // 18 characters, text order matches numeric order for them.
                    int compareItem = nx[0].ToString().CompareTo(ny[0].ToString());
                    if (compareItem == 0)
                    {
                        //compare by plant
                        return nx[1].ToString().CompareTo(ny[1].ToString());
                    }
                    
                    return compareItem;
                }

                if ((nx.Count > 0) && (ny.Count > 0))
                {
                    int compareItem = nx[0].ToString().CompareTo(ny[0].ToString());
                    if (compareItem == 0)
                    {
                        // For an equal article, ny.Count - nx.Count is positive when y is longer,
                        // which places the longer row first.
                        return ny.Count - nx.Count;
                    }
                    else
                    {
                        return compareItem;
                    }

                }
                else
                {
                    return ny.Count - nx.Count;
                }
            }
            else if (nx != null)
            {
                // Null or non-list entries sort after real rows.
                return -1;
            }
            else if (ny != null)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Sorts in place, then compacts the list so that only the first row of each article-plant
        /// pair stays, logging each duplicate it drops. For example, sorted [A1, A1, A2, B1] logs
        /// the second A1, copies A2 and B1 into slots 1 and 2, and removes one trailing slot,
        /// leaving [A1, A2, B1].
        /// </summary>
        private List<List<object>> GetDistinctSortedRows(List<List<object>> allLines)
        {
            // With fewer than two rows there is nothing to compare, so the list (or null) is
            // returned as is.
            if (allLines == null || allLines.Count < 2)
            {
                return allLines;
            }

            //Sort on ArtNo
            allLines.Sort(new Comparison<List<object>>(CompareLineAsObjectList));

            var indexUnique = 0;
            // Row 0 is kept as the first unique row, and indexUnique always points at the last row
            // kept. Rows after it with fewer than two fields are never carried forward, so the
            // compaction drops them.
            for (var index = 1; index < allLines.Count; index++)
            {
                //ignore null values and null entries
                if (allLines[index] == null || allLines[index].Count <= 1)
                {
                    continue;
                }

                // Comparing only with the last kept row is enough because the sort has already
                // placed equal article-plant pairs next to each other.
                if (allLines[index][0].ToString().Equals(allLines[indexUnique][0].ToString()) && allLines[index][1].ToString().Equals(allLines[indexUnique][1].ToString()))
                {
                    var str = "Ignoring a duplicate article (" + allLines[index][0] + "," + allLines[index][1] + ")";
                    for (var i = 2; i < allLines[index].Count; i++)
                    {
                        str = str + ", '" + allLines[index][i] + "'";
                    }
                    AddToActiveLog(str);
                    continue;
                }

                indexUnique++;
                // A copy is needed only once earlier rows were skipped and a gap has opened.
                if (index > indexUnique)
                {
                    allLines[indexUnique] = allLines[index];
                }

            }

            // This counts the slots left after the last kept row. In the example above, 4 - 1 - 2
            // = 1.
            var length = allLines.Count - 1 - indexUnique;
            if (length > 0)
            {
                allLines.RemoveRange(indexUnique + 1, length);
            }

            return allLines;
        }

        /// <summary>
        /// Reads the whole extension file into memory, then groups it by article. A missing file
        /// raises FileNotFoundException, which arrives as the inner exception of "BulkExtension
        /// import failed.".
        /// </summary>
        private static Dictionary<long, BulkExtension> ReadBulkExtensionFile(string path, bool firstLineIsColumnHeader, char separator)
        {
            try
            {
                if (!File.Exists(path))
                {
                    throw new FileNotFoundException(string.Format("Can't find the file '{0}'.", path));
                }

                var inputLines = new List<string>();
                using (var readerPlant = File.OpenText(path))
                {
                    string line;
                    while ((line = readerPlant.ReadLine()) != null)
                    {
                        inputLines.Add(line);
                    }
                }
                return GroupExtensionLines(inputLines, firstLineIsColumnHeader, separator);
            }
            catch (Exception ex)
            {
                throw new Exception("BulkExtension import failed.", ex);
            }
        }

        /// <summary>
        /// Builds one BulkExtension per numeric article. The first occurrence creates it from artNo
        /// and plant, and later lines add their plant to its Plants. Lines without exactly two
        /// non-empty fields, or with a non-numeric article, are skipped without notice. Null or
        /// empty input throws.
        /// </summary>
        private static Dictionary<long, BulkExtension> GroupExtensionLines(ICollection<string> inputLines, bool firstLineIsColumnHeader, char separator)
        {
            try
            {
                if (inputLines == null || inputLines.Count == 0)
                {
                    throw new Exception("inputLines is null or empty");
                }

                Dictionary<long, BulkExtension> bulkExtensionDictionary = new Dictionary<long, BulkExtension>();

                foreach (var singleLine in inputLines)
                {
                    // The header flag is consumed by the first line whatever it holds, blank lines
                    // included.
                    if (firstLineIsColumnHeader)
                    {
                        firstLineIsColumnHeader = false;
                    }
                    else
                    {
                        // Removing empty entries means "12345;;1000" split on ';' still gives two
                        // fields. Surrounding whitespace is trimmed before splitting.
                        var fields = singleLine.Trim().Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries);

                        long artNo;
                        if (fields.Length == 2 && long.TryParse(fields[0], out artNo))
                        {
                            var plant = fields[1];

                            BulkExtension bulkExtension;
                            if (bulkExtensionDictionary.TryGetValue(artNo, out bulkExtension))
                            {
                                bulkExtension.Plants.Add(plant);
                            }
                            else
                            {
                                bulkExtensionDictionary.Add(artNo, new BulkExtension(artNo, plant));
                            }
                        }
                    }
                }

                return bulkExtensionDictionary;
            }
            catch (Exception ex)
            {
                throw new Exception("Group extensions on artno failed.", ex);
            }
        }
        
        /// <summary>
        /// Opens the workbook read-only with alerts off. The first sheet using at least two columns
        /// is saved as CSV at the path returned by BOFunctions.CheckWriteAccessIfNoChangeToTemp.
        /// With concatSheets, each later sheet with the same column count goes through a temporary
        /// CSV and is appended, without its first line when firstLineIsColumnHeader is set. Sheets
        /// with fewer than two used columns are ignored. The path is returned even if no sheet
        /// qualified.
        /// </summary>
        private static string ExcelToCsv(string path, bool firstLineIsColumnHeader = false, bool concatSheets = false)
        {
            if (!File.Exists(path))
            {
                throw new Exception("Save Excel-File as csv-File failed.", new FileNotFoundException(string.Format("Can't find the file '{0}'.", path)));
            }
            string csvPath;
            var excel = new _Excel.Application();
            excel.DisplayAlerts = false;
            var workBook = excel.Workbooks.Open(path, Type.Missing, true, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Missing.Value, Missing.Value);
            try
            {
                #region SaveAndMerge
                csvPath = Path.ChangeExtension(path, "csv");
                csvPath = BOFunctions.CheckWriteAccessIfNoChangeToTemp(csvPath);
                var tempSheetName = string.Format("{0}\\{1}Sheet.csv", Path.GetDirectoryName(csvPath), Path.GetFileNameWithoutExtension(csvPath));
                Worksheet firstSheet = null;
                // Excel sheet collections are indexed from 1.
                for (var i = 1; i <= workBook.Sheets.Count; i++)
                {
                    var sheet = (Worksheet)workBook.Sheets[i];
                    if (sheet.UsedRange.Columns.Count < 2)
                    {
                        continue;
                    }
                    if (firstSheet == null)
                    {
                        firstSheet = sheet;
                        firstSheet.SaveAs(csvPath, XlFileFormat.xlCSV, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                        continue;
                    }
                    // Sheets whose column count differs from the first sheet are left out, so
                    // appended rows line up with its columns.
                    if (!concatSheets || sheet.UsedRange.Columns.Count != firstSheet.UsedRange.Columns.Count)
                    {
                        continue;
                    }
                    sheet.SaveAs(tempSheetName, XlFileFormat.xlCSV, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                    sheet.SaveAs(Path.GetFileNameWithoutExtension(tempSheetName) + "_tmp.csv", XlFileFormat.xlCSV, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                    using (var sw = File.AppendText(csvPath))
                    {
                        using (var sr = new StreamReader(tempSheetName))
                        {
                            if (firstLineIsColumnHeader)
                            {
                                sr.ReadLine();
                            }
                            // Each appended block ends with a line break, and the next sheet
                            // starts on a new line.
                            sw.WriteLine(sr.ReadToEnd());
                            sr.Close();
                            sw.Close();
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                throw new Exception("Save Excel-File as csv-File failed.", ex);
            }
            finally
            {
                if (workBook != null)
                {
                    // Closing without saving discards the SaveAs changes. The COM objects are then
                    // released and Excel is quit so that no Excel process stays running.
                    workBook.Close(false, path, null);
                    if (Marshal.IsComObject(workBook)) Marshal.FinalReleaseComObject(workBook);
                }
                excel.Quit();
                if (Marshal.IsComObject(excel)) Marshal.FinalReleaseComObject(excel);
            }
            return csvPath;
        }

        /// <summary>
        /// Determines whether the line is empty or not.
        /// </summary>
        /// <param name="currentline">The currentline.</param>
        /// <returns>True if all items in this line are null or empty, else false</returns>
        private static bool IsCurrentLineEmpty(IEnumerable<object> currentline)
        {
            foreach (var item in currentline)
            {
                if (!string.IsNullOrEmpty(item.ToString()))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Normalizes one row in place. Embedded "\n" characters and surrounding whitespace are
        /// removed, and a numeric article number is zero-padded to 18 characters. Then the
        /// type-specific truncation or number parsing runs. A null or empty list is left alone.
        /// </summary>
        private static void ConvertFieldsToEspirStandard(List<object> fields, SapImportType sapImportType, string numberDecimalSeparator)
        {
            if (fields == null || fields.Count == 0)
            {
                return;
            }

            //Trim all fields
            for (var i = 0; i < fields.Count; i++)
            {
                // Cells with line breaks come out of the CSV as multi-line fields; removing "\n"
                // keeps each value on one line.
                fields[i] = fields[i].ToString().Replace("\n", string.Empty).Trim();
            }

            //Total length of to 18 and fill rest with 0
            long artNo;
            // Only article numbers that parse as a long are padded, so alphanumeric ones keep
            // their form. For example, "12345" becomes "000000000000012345".
            if (long.TryParse(fields[0].ToString(), out artNo))
            {
                fields[0] = BOFunctions.Truncate(fields[0].ToString().Trim().PadLeft(18, '0'), 18);
            }

            // Import types other than Location and Mainbulk get only the trimming and padding.
            switch (sapImportType)
            {
                case SapImportType.Location:
                    ConvertToLocationFields(fields, numberDecimalSeparator);
                    break;
                case SapImportType.Mainbulk:
                    ConvertToMainbulkFields(fields);
                    break;
            }
        }

        /// <summary>
        /// Cuts fields 1 to 6 to the lengths 3, 40, 40, 10, 9 and 4 with BOFunctions.Truncate, in
        /// the order of mainbulkColumnHeader. Rows with fewer than seven fields stay as trimmed,
        /// and fields beyond the seventh are kept untouched.
        /// </summary>
        private static void ConvertToMainbulkFields(IList<object> fields)
        {
            if (fields == null || fields.Count == 0 || fields.Count < 7)
            {
                return;
            }

            fields[1] = BOFunctions.Truncate(fields[1].ToString(), 3);
            fields[2] = BOFunctions.Truncate(fields[2].ToString(), 40);
            fields[3] = BOFunctions.Truncate(fields[3].ToString(), 40);
            fields[4] = BOFunctions.Truncate(fields[4].ToString(), 10);
            fields[5] = BOFunctions.Truncate(fields[5].ToString(), 9);
            fields[6] = BOFunctions.Truncate(fields[6].ToString(), 4);
        }

        /// <summary>
        /// Fields 1 and 2 are cut to 4 and 5 characters. Fields 3 and 6 are parsed as doubles and
        /// fields 4 and 5 as ints. A value that does not parse stays a string, so a row can mix
        /// numbers and text.
        /// </summary>
        private static void ConvertToLocationFields(IList<object> fields, string numberDecimalSeparator)
        {
            if (fields == null || fields.Count == 0 || fields.Count < 7)
            {
                return;
            }

            fields[1] = BOFunctions.Truncate(fields[1].ToString(), 4);
            fields[2] = BOFunctions.Truncate(fields[2].ToString(), 5);
            fields[3] = TryConvertFieldToDouble(fields[3], numberDecimalSeparator);
            fields[4] = TryConvertFieldToInt(fields[4], numberDecimalSeparator);
            fields[5] = TryConvertFieldToInt(fields[5], numberDecimalSeparator);
            fields[6] = TryConvertFieldToDouble(fields[6], numberDecimalSeparator);
        }

        /// <summary>
        /// The NumberFormatInfo comes from a new CultureInfo because a newly created culture's
        /// format can be changed. The group separator is set to the other of "," and ".". With ","
        /// the text "1.234,5" gives 1234.5; with "." the text "1,234.5" gives the same. An empty
        /// separator is rejected by NumberFormatInfo with ArgumentException.
        /// </summary>
        private static object TryConvertFieldToDouble(object field, string numberDecimalSeparator)
        {
            var currentCulture = CultureInfo.CurrentCulture.Name;
            var numberFormat = new CultureInfo(currentCulture).NumberFormat;
            numberFormat.NumberDecimalSeparator = numberDecimalSeparator;
            numberFormat.NumberGroupSeparator = numberDecimalSeparator == "," ? "." : ",";

            double result;
            return !double.TryParse(field.ToString(), NumberStyles.Number, numberFormat, out result) ? field : result;
        }
        /// <summary>
        /// Uses the same format as TryConvertFieldToDouble. NumberStyles.Number allows a decimal
        /// part only when its digits are zero: with "," the text "12,00" gives 12, while "12,5"
        /// fails and stays a string.
        /// </summary>
        private static object TryConvertFieldToInt(object field, string numberDecimalSeparator)
        {
            var currentCulture = CultureInfo.CurrentCulture.Name;
            var numberFormat = new CultureInfo(currentCulture).NumberFormat;
            numberFormat.NumberDecimalSeparator = numberDecimalSeparator;
            numberFormat.NumberGroupSeparator = numberDecimalSeparator == "," ? "." : ",";

            int result;
            return !int.TryParse(field.ToString(), NumberStyles.Number, numberFormat, out result) ? field : result;
        }

        /// <summary>
        /// The hint is appended only when a log is set and its file exists on disk.
        /// </summary>
        private void MentionLogFileInMessage(StringBuilder message)
        {
            if (!LogFileExists())
            {
                return;
            }
            message.AppendLine("Please see the log file for more information.");
            message.AppendFormat("Log file: {0}", ActiveLog.LogFilePath);
        }

        private bool LogFileExists()
        {
            return ActiveLog != null && File.Exists(ActiveLog.LogFilePath);
        }

        /// <summary>
        /// Runs one conversion: Excel to csv, read with validation and normalization, sort and
        /// de-duplicate, add the header rows, and write back over the same csv. The source file's
        /// last write time becomes the date in the version row. The three ReportProgress calls
        /// match the three steps set for a location conversion.
        /// </summary>
        private string ExcelToImportableCsv(string path, SapImportType sapImportType, bool firstLineIsColumnHeader, string numberDecimalSeparator = "")
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException(string.Format("Can not find the file '{0}'.", path));
            }

            ///////////////////////
            // Execute the conversion
            ReportProgress("Converting Excel file to csv file");
            // Sheets are always concatenated here. The header flag decides whether each appended
            // sheet loses its first line.
            var csvPath = ExcelToCsv(path, firstLineIsColumnHeader, true);

            ReportProgress("Converting csv file to Espir csv file");
            var lines = ReadCsvLines(csvPath, sapImportType, numberDecimalSeparator, firstLineIsColumnHeader);

            lines = GetDistinctSortedRows(lines);
            var fi = new FileInfo(path);
            // Passing false makes AddEspirHeader always insert the fixed column header, because
            // any header read from the file was already skipped in ReadCsvLines.
            lines = AddEspirHeader(lines, sapImportType, false, fi.LastWriteTime);

            ReportProgress("Saving Espir csv file");
            // WriteToCsv overwrites the intermediate csv from ExcelToCsv, so the same path is
            // returned as the final result.
            WriteToCsv(lines, csvPath);
            return csvPath;
        }

        /// <summary>
        /// The counter stops at TotalProgressSteps. With 3 steps, calls report 1/3, 2/3, 3/3, and a
        /// fourth call reports 3/3 again. The counter is advanced only here, and neither public
        /// conversion method resets it.
        /// </summary>
        private void ReportProgress(string task)
        {
            if (this.CurrentProgressStep < this.TotalProgressSteps)
            {
                this.CurrentProgressStep++;
            }
            task = string.Format("Reading SAP file... {0} (Task {1}/{2})", task, this.CurrentProgressStep, this.TotalProgressSteps);
            var args = new ProgressEventArgs(string.Empty, task, @"description2", CurrentProgressStep, TotalProgressSteps);
            RaiseProgressEvent(args);
        }

        /// <summary>
        /// Copies the Espir mainbulk csv into "&lt;name&gt;Extended.csv" in the same folder. The
        /// first two records (version row and column header) are copied as header lines, and every
        /// other record goes through MergeAndWriteLine. The extension section is appended, then the
        /// input csv is deleted. An empty extension path returns the input unchanged and skips both
        /// progress steps.
        /// </summary>
        private string MergeExtensionListToMainBulk(string pathMainbulkCsv, string pathMainBulkExtension, bool firstLineIsColumnHeaderExtension, char extensionSeparator)
        {
            try
            {
                if (!File.Exists(pathMainbulkCsv))
                {
                    throw new FileNotFoundException(String.Format("Can not find the file '{0}'.", pathMainbulkCsv));
                }

                if (String.IsNullOrEmpty(pathMainBulkExtension))
                {
                    return pathMainbulkCsv;
                }

                if (!File.Exists(pathMainBulkExtension))
                {
                    throw new FileNotFoundException(String.Format("Can not find the file '{0}'.", pathMainBulkExtension));
                }

                ReportProgress("Reading plant extension file");
                var bulkExtensionDictionary = ReadBulkExtensionFile(pathMainBulkExtension, firstLineIsColumnHeaderExtension, extensionSeparator);

                ReportProgress("Merging plant extension file with Material Masters (and save file)");
                var outputFullPath = string.Format("{0}\\{1}Extended.csv", Path.GetDirectoryName(pathMainbulkCsv), Path.GetFileNameWithoutExtension(pathMainbulkCsv));
                using (var outputStreamWriter = new StreamWriter(outputFullPath))
                {
                    // Reading uses the same comma and quote settings as ReadCsvLines, so quoted
                    // fields with commas come back whole.
                    var mainBulkParser = new TextFieldParser(pathMainbulkCsv) { HasFieldsEnclosedInQuotes = true };

                    mainBulkParser.SetDelimiters(",");
                    
                    var isFirstLine = true;
                    var isSecondLine = true;

                    while (!mainBulkParser.EndOfData)
                    {
                        var split = new List<object>(mainBulkParser.ReadFields());

                        // If this is the first line (Espir info line).
                        if (isFirstLine)
                        {
                            isFirstLine = false;
                            new CSVWriter().WriteHeaderLine(outputStreamWriter, split);
                            outputStreamWriter.WriteLine();
                        }
                        else if (isSecondLine)
                        {
                            isSecondLine = false;
                            new CSVWriter().WriteHeaderLine(outputStreamWriter, split);
                            outputStreamWriter.WriteLine();
                        }
                        else
                        {
                            MergeAndWriteLine(split, bulkExtensionDictionary, outputStreamWriter);
                        }
                    }
                    // The parser is closed before the input file is deleted below, since an open
                    // reader would hold the file.
                    mainBulkParser.Close();
                    // The extension section follows the data rows in the same file, so it must be
                    // written before the writer closes.
                    WriteExtensionList(bulkExtensionDictionary, outputStreamWriter);
                }

                try
                {
                    // The output file is already complete at this point, so a failed delete is
                    // only logged and does not fail the merge.
                    File.Delete(pathMainbulkCsv);
                }
                catch (Exception ex)
                {
                    AddToActiveLog(string.Format("Delete of temporary file failed.{0}Error: {1}", Environment.NewLine, ex.Message));
                }
                
                return outputFullPath;
            }
            catch (Exception ex)
            {
                throw new Exception("Merging extensions with mainbulk failed.", ex);
            }
        }

        /// <summary>
        /// Appends, after a blank line, the current headerRow, the extension column header, and one
        /// comma-separated line per article from ToSeparatedString. It depends on headerRow from
        /// the AddEspirHeader call of the same conversion. An empty dictionary or a missing writer
        /// writes nothing.
        /// </summary>
        private void WriteExtensionList(IDictionary<long, BulkExtension> bulkExtensionDictionary, StreamWriter streamWriter)
        {
            if (bulkExtensionDictionary == null || bulkExtensionDictionary.Count == 0 || streamWriter == null)
            {
                return;
            }

            streamWriter.WriteLine();

            var cswriter = new CSVWriter();
            cswriter.WriteHeaderLine(streamWriter, headerRow);
            streamWriter.WriteLine();
            cswriter.WriteHeaderLine(streamWriter, extensionColumnHeader);
            streamWriter.WriteLine();

            foreach (var be in bulkExtensionDictionary.Values)
            {
                streamWriter.Write(be.ToSeparatedString(','));
                streamWriter.WriteLine();
            }
        }

        /// <summary>
        /// Builds the two leading rows that WriteToCsv expects. When firstLineIsColumnHeader is
        /// false, the fixed column header goes first. Then the version row (tag, line count, date)
        /// is inserted above it and kept in headerRow. Null or empty rows, and unsupported import
        /// types, throw wrapped exceptions.
        /// </summary>
        private List<List<object>> AddEspirHeader(List<List<object>> rows, SapImportType sapImportType, bool firstLineIsColumnHeader, DateTime modificationTime)
        {
            try
            {
                if (rows == null || rows.Count == 0)
                {
                    throw new Exception("distinctRows is null or empty");
                }

                if (!firstLineIsColumnHeader)
                {
                    // The list inserted is the shared field instance, not a copy.
                    rows.Insert(0, GetColumnHeader(sapImportType));
                }

                headerRow = new List<object>();
                switch (sapImportType)
                {
                    case SapImportType.Location:
                        headerRow.Add(Locationversionheader);
                        break;
                    case SapImportType.Mainbulk:
                        headerRow.Add(Mainbulkversionheader);
                        break;
                    default:
                        throw new NotSupportedException(sapImportType.ToString());
                }

                // With false, the count is taken after the column header has been inserted: 3 data
                // rows give 4. With true, the existing first row is left out of the count.
                long linecount = firstLineIsColumnHeader ? rows.Count - 1 : rows.Count;

                headerRow.Add(linecount);
                // The date is written as eight digits, year, month and day, with no separators.
                headerRow.Add(modificationTime.ToString("yyyyMMdd"));

                rows.Insert(0, headerRow);

                return rows;
            }
            catch (Exception ex)
            {
                throw new Exception("Adding Espir header failed.", ex);
            }
        }

        private List<object> GetColumnHeader(SapImportType sapImportType)
        {
            switch (sapImportType)
            {
                case SapImportType.Location:
                    return locationColumnHeader;
                case SapImportType.Mainbulk:
                    return mainbulkColumnHeader;
                default:
                    throw new NotSupportedException(sapImportType.ToString());
            }
        }

        /// <summary>
        /// Reads the CSV-File and returns a list of lines, with lines a list of fileds.
        /// </summary>
        /// <param name="csvPath">The path to the .csv file.</param>
        /// <param name="sapImportType">The type of import.</param>
        /// <param name="numberDecimalSeparator">The string to use as decimal separator.</param>
        /// <param name="firstLineIsColumnHeader">if set to <c>true</c> first line is column header.</param>
        /// <returns>List of all lines in fields.</returns>
        /// <exception cref="System.IO.FileNotFoundException"></exception>
        private List<List<object>> ReadCsvLines(string csvPath, SapImportType sapImportType, string numberDecimalSeparator, bool firstLineIsColumnHeader)
        {
            if (!File.Exists(csvPath))
            {
                throw new FileNotFoundException(string.Format("Can't find the file '{0}'.", csvPath));
            }

            var invalidCharsCount = 0;

            var rows = new List<List<object>>();

            var tfp = new TextFieldParser(csvPath) { HasFieldsEnclosedInQuotes = true };
            tfp.SetDelimiters(",");

            var isFirstRow = firstLineIsColumnHeader;
            while (!tfp.EndOfData)
            {
                // LineNumber is read before ReadFields advances it, so the log names the line
                // where the record begins.
                var errorLineNumber = tfp.LineNumber;

                //log line number if an invalid char occurs
                var fields = tfp.ReadFields();
                if(fields == null)
                {
                    continue;
                }

                var currentLine = new List<object>(fields);
                if (IsCurrentLineEmpty(currentLine))
                {
                    continue;
                }

                // The header skip comes after the empty-line check, so leading blank lines do not
                // count as the header.
                if (isFirstRow)
                {
                    isFirstRow = false;
                    continue;
                }

                // A validator is created for each row from the import type and the decimal
                // separator.
                var sapValidator = SapFieldValidatorFactory.CreateSapFieldValidator(sapImportType, numberDecimalSeparator);
                sapValidator.Validate(currentLine.ConvertAll(field => field.ToString()));

                if (sapValidator.AreFieldsValid)
                {
                    ConvertFieldsToEspirStandard(currentLine, sapImportType, numberDecimalSeparator);
                }
                else
                {
                    AddToActiveLog(string.Format("Input data is not valid in line {0}{1}The following {3} found in this line:{1}{2}", errorLineNumber, Environment.NewLine, sapValidator.GetAllErrorMessagesAsText(), sapValidator.NumberOfErrors > 1 ? "errors are" : "error is"));
                    invalidCharsCount = invalidCharsCount + 1;

                    // Reading stops when the count goes over 100, so the 101st invalid row is the
                    // last one read.
                    if (invalidCharsCount > 100)
                    {
                        AddToActiveLog(string.Format("{0}The input data contains more than 100 errors. The import is aborted.", Environment.NewLine));
                        break;
                    }
                }

                rows.Add(currentLine);
            }

            if(tfp != null)
            {
                tfp.Close();
            }

            // One invalid row fails the whole import. The details exist only in ActiveLog, so with
            // no log the reason is lost.
            if (invalidCharsCount > 0)
            {
                throw new InvalidDataException("Input data is not valid");
            }

            return rows;
        }
        #endregion
    }
}

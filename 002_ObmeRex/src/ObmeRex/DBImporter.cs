/*
 * Synchronises a database table with rows from a CSV stream in batches. Each batch is read into
 * CSVTable, and the matching database rows are fetched into DBTable through a select whose
 * placeholder is replaced by the batch's identity list. The two tables are then compared, and the
 * changed DBTable is written back through Update; new rows are either merged into DBTable or
 * collected in InsertTable for SqlBulkCopy when isSQL is set. The DataSet dsTables carries the
 * working tables between these steps, and keys seen across batches build up in lstFoundFields so
 * that GetDeleteTable can afterwards list database rows absent from the whole file, which Delete
 * then removes. Counts accumulate in public fields, and a timer raises progress events with a time
 * estimate while a run is active.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using System.Data.SqlClient;
using Espir_Data;

namespace ObmeRex
{
    class DBImporter
    {
        /// <summary>
        /// Shared by every DBImporter instance; all fills, updates and deletes in this class go
        /// through it.
        /// </summary>
        private static BaseTables baseTables = new BaseTables();
        #region class properties

        /// <summary>
        /// Holds DBTable, CSVTable, InsertTable and, on full loads only, DeleteTable. These tables
        /// are looked up by name throughout.
        /// </summary>
        DataSet dsTables;
        DbCommand cmdUpdate;
        DbCommand cmdDelete;
        DbCommand cmdInsert;

        /// <summary>
        /// Holds the identity keys of every CSV row read since the last InitDeleteTable.
        /// ClearTables does not empty it, so it grows across batches and is later sorted and
        /// binary-searched by GetDeleteTable.
        /// </summary>
        List<string> lstFoundFields;

        /// <summary>
        /// When true, DB rows missing from the CSV are never deleted, and no DeleteTable or delete
        /// command is set up.
        /// </summary>
        public bool isIncrementalLoad;
        /// <summary>
        /// When true, unmatched CSV rows go to InsertTable for InsertSQL instead of into DBTable,
        /// and insertCount is raised by InsertSQL rather than by the compare step. The constructor
        /// sets it to false; callers can set this public field afterwards.
        /// </summary>
        public bool isSQL;
        /// <summary>
        /// Placeholder text in the select and delete command texts. ReadDBTable and Delete replace
        /// it with a comma-separated value list.
        /// </summary>
        public string whereParameter;
        /// <summary>
        /// Running totals that this class only ever increases; nothing here resets them between
        /// runs.
        /// </summary>
        public long insertCount, updateCount, deleteCount, identicalCount;

        //Columns cleaning variables
        private bool IsCleaningColumns;
        /// <summary>
        /// Parallel arrays filled by SetCleanColumns: entry k of ColToCleanIndex is the source
        /// column, and entry k of ColToSaveIndex is the column that receives its cleaned value.
        /// </summary>
        private int[] ColToCleanIndex;
        private int[] ColToSaveIndex;
        /// <summary>
        /// Indexed by CSVTable column. True marks a save column, so ReadCsvTable does not overwrite
        /// it with the raw CSV value.
        /// </summary>
        private bool[] IsCleanCol;

        // Progress reporting variables
        private int entryCurrent;
        /// <summary>
        /// Value of entryCurrent at the last progress event; the estimate uses the difference since
        /// then.
        /// </summary>
        private int entryPrevious;
        private int entryTotal;
        private DateTime lastProgressUpdate;

        public event DBImporterReportProgressEventHandler OnDBImporterReportProgress;
        public bool isReportProgress = true;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so Timer_OnTimedEvent runs
        /// alongside the import and reads the counters the import updates.
        /// </summary>
        readonly System.Timers.Timer reportTimer = new System.Timers.Timer();
        public int reportIntervalSeconds = 1;

        #endregion

        // Constructor
        public DBImporter(DataTable sqlTable, DbCommand insert, DbCommand update, DbCommand delete, bool incrementalLoad, bool isSQL)
        {
            cmdInsert = insert;
            cmdUpdate = update;
            isIncrementalLoad = incrementalLoad;

            dsTables = new DataSet();

            // Each working table is a Clone of sqlTable, with the same columns and types but no
            // rows, so CSV and DB rows can be compared and imported column by column.
            DataTable tbDB = sqlTable.Clone();
            tbDB.TableName = "DBTable";
            dsTables.Tables.Add(tbDB);

            DataTable tbCSV = sqlTable.Clone();
            tbCSV.TableName = "CSVTable";
            dsTables.Tables.Add(tbCSV);

            DataTable tbInsert = sqlTable.Clone();
            tbInsert.TableName = "InsertTable";
            dsTables.Tables.Add(tbInsert);

            // DeleteTable starts without columns; GetDeleteTable fills its schema and rows through
            // FillDataSet. On incremental loads cmdDelete stays null and is passed to Update that
            // way.
            if (!isIncrementalLoad)
            {
                cmdDelete = delete;
                DataTable tbDelete = new DataTable();
                tbDelete.TableName = "DeleteTable";
                dsTables.Tables.Add(tbDelete);
            }
            this.isSQL = false;

            lstFoundFields = new List<string>();

            // The handler is attached once here, but the timer only runs between
            // InitProgressReport and StopProgressReport.
            reportTimer.Elapsed += new System.Timers.ElapsedEventHandler(Timer_OnTimedEvent);
        }

        #region reading csvs
        /// <summary>
        /// Converts one CSV field to the target column's type. Strings pass through unchanged,
        /// except an empty WAERS, which gets the fixed default. An empty field of any other type
        /// becomes 0. Doubles are parsed with the supplied format, and every other type is parsed
        /// as an int in the current culture. Examples: "2.50" into a double column gives 2.5; ""
        /// into an int column gives 0; "x" into an int column throws FormatException.
        /// </summary>
        private static object ReadCsvColumnOrDefault(string csvColumnValue, Type columnDataType, string columnName, System.IFormatProvider numberFormat)
        {
            if (columnDataType == typeof(string))
            {
                if (columnName == "WAERS" && string.IsNullOrEmpty(csvColumnValue))
                {
                    return "NLG";
                }
                return csvColumnValue;
            }

            if (string.IsNullOrEmpty(csvColumnValue))
            {
                return 0;
            }

            return columnDataType == typeof(double) ? double.Parse(csvColumnValue, numberFormat) : int.Parse(csvColumnValue);
        }

        /// <summary>
        /// Builds the quoted identity list of the current CSVTable batch for the select
        /// placeholder.
        /// </summary>
        public string GetCSVCommaString(string[] colName)
        {
            return GetDataTableCommaString(dsTables.Tables["CSVTable"], colName, true);
        }
        public string GetCSVCommaString(string colName)
        {
            return GetDataTableCommaString(dsTables.Tables["CSVTable"], colName, true);
        }
        public string GetDataTableCommaString(DataTable dt, string colName, bool withQuotes)
        {
            return GetDataTableCommaString(dt, new[] { colName }, withQuotes);
        }
        /// <summary>
        /// For each row, appends the named column values back to back with no separator between
        /// columns, then adds the result as one list item followed by a comma; the final comma is
        /// dropped at the end. With quotes, each item is trimmed, single quotes are doubled and the
        /// item is wrapped in single quotes: rows 12 and O'Neil give '12','O''Neil'. Because
        /// previous stays empty inside the loop, only rows whose joined value is empty are left
        /// out. An empty table yields an empty string.
        /// </summary>
        public string GetDataTableCommaString(DataTable dt, string[] colName, bool withQuotes)
        {
            string previous = string.Empty;
            string current = string.Empty;
            StringBuilder csvValue = new StringBuilder();
            StringBuilder dbValues = new StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                csvValue.Remove(0, csvValue.Length);
                for (int j = 0; j < colName.Length; j++)
                {
                    csvValue.Append(dt.Rows[i][colName[j]]);
                }
                current = csvValue.ToString();
                if (!previous.Contains(current))
                {
                    if (withQuotes)
                    {
                        dbValues.Append("'" + current.Trim().Replace("'", "''") + "',");
                    }
                    else
                    {
                        dbValues.Append(current.Trim() + ",");
                    }
                }
            }
            previous = dbValues.ToString();
            previous = previous.TrimEnd(',');
            return previous;
        }
        /// <summary>
        /// Records one key per row by concatenating the compare columns without a separator; for
        /// example, 4711 and A give 4711A. GetDeleteTable later looks DB values up against these
        /// keys.
        /// </summary>
        private void AddFoundFields(DataTable dt, string[] compareColumnName)
        {
            StringBuilder identitiy = new StringBuilder();
            foreach (DataRow row in dt.Rows)
            {
                identitiy.Remove(0, identitiy.Length);
                for (int i = 0; i < compareColumnName.Length; i++)
                {
                    identitiy.Append(row[compareColumnName[i]].ToString());
                }
                lstFoundFields.Add(identitiy.ToString());
            }
        }

        /// <summary>
        /// Split a string in quoted csv format e.g.
        /// "first","f""ield","",3,4,field 5,last
        /// </summary>
        public string[] SplitCSVLine(string line)
        {
            // Scans left to right from fromIndex. A quoted field ends at the first quote not
            // followed by another; an unquoted field ends at the next comma. Example: "a""b", c ,
            // gives a"b, then c with its trailing space, then an empty field. Quotes are
            // unescaped, spaces after a separator are skipped, spaces before a comma in an
            // unquoted field are kept, and a comma that ends the line adds an empty last field.
            List<string> split = new List<string>();
            int fromIndex = 0;
            int toIndex = 0;

            //Remove leading whitespace
            while (fromIndex < line.Length && line[fromIndex] <= ' ')
            {
                // Any character at or below the space, including tabs and control characters,
                // counts as whitespace here and in the loops below.
                fromIndex++;
            }

            //Handle each column in extract
            while (fromIndex < line.Length)
            {
                if (line[fromIndex] == '\"')
                {
                    //This is a quoted field so find a closing quote
                    fromIndex++;
                    // toIndex is -1 when there is no closing quote, so both the loop and the check
                    // below fail their toIndex >= fromIndex test.
                    toIndex = line.IndexOf('\"', fromIndex);

                    //Search for the next " which is not escaped
                    while (toIndex >= fromIndex && toIndex < line.Length - 1 && line[toIndex + 1] == '\"')
                    {
                        // A doubled quote is an escaped quote, so both are skipped and the search
                        // goes on. The bound toIndex < line.Length - 1 keeps line[toIndex + 1]
                        // inside the string.
                        toIndex = line.IndexOf('\"', toIndex + 2);
                    }
                    if (toIndex >= fromIndex)
                    {
                        //Add the field without its quotes
                        split.Add(line.Substring(fromIndex, toIndex - fromIndex).Replace("\"\"", "\""));
                        // Text directly after the closing quote that is not whitespace or a comma
                        // becomes a field of its own: "a"b yields a and b.
                        fromIndex = toIndex + 1;
                    }
                    else
                    {
                        // An opening quote with no closing quote rejects the whole line.
                        throw new Exception("Data format error on line '" + line + "'.\n(Suspect spurious control characters.)");
                    }
                }
                else
                {
                    //This field is not quoted find a , separator
                    toIndex = line.IndexOf(',', fromIndex);
                    if (toIndex >= fromIndex)
                    {
                        split.Add(line.Substring(fromIndex, toIndex - fromIndex));
                        // fromIndex stays on the comma so the separator handling below consumes
                        // it.
                        fromIndex = toIndex;
                    }
                    else
                    {
                        // The last unquoted field runs to the end of the line. Doubled quotes are
                        // collapsed here but not in the comma-terminated branch above.
                        split.Add(line.Substring(fromIndex).Replace("\"\"", "\""));
                        fromIndex = line.Length;
                    }
                }
                //Remove whitespace before separator
                while (fromIndex < line.Length && line[fromIndex] <= ' ')
                {
                    fromIndex++;
                }
                if (fromIndex < line.Length && line[fromIndex] == ',')
                {
                    fromIndex++;
                    // Looks ahead without moving fromIndex. If only whitespace follows this comma,
                    // the line ends with an empty field that the outer loop would never otherwise
                    // add.
                    int restIndex = fromIndex;
                    while (restIndex < line.Length && line[restIndex] <= ' ')
                    {
                        restIndex++;
                    }
                    if (restIndex == line.Length)
                    {
                        //Separator ends the line, so the last field is empty
                        split.Add(string.Empty);
                    }
                }
                //Remove whitespace after separator
                while (fromIndex < line.Length && line[fromIndex] <= ' ')
                {
                    fromIndex++;
                }
            }
            return split.ToArray();
        }

        public void ReadCsvTable(System.IO.StreamReader textReader, int rowCount)
        {
            ReadCsvTable(textReader, rowCount, 0);
        }

        /// <summary>
        /// Reads up to rowCount lines into CSVTable. Blank lines are skipped but still count
        /// towards rowCount, so a batch can hold fewer rows. Columns before startColumnIndex are
        /// left unset, and columns beyond a line's field count keep the column default.
        /// </summary>
        public void ReadCsvTable(System.IO.StreamReader textReader, int rowCount, int startColumnIndex)
        {
            var cultureName = System.Globalization.CultureInfo.CurrentCulture.Name;
            var numFormat = new System.Globalization.CultureInfo(cultureName).NumberFormat;
            // A new CultureInfo is built so that setting '.' as the decimal separator leaves
            // CurrentCulture untouched. Doubles then parse the same on any machine, while group
            // separators still follow the current culture.
            numFormat.NumberDecimalSeparator = ".";

            int columnCount = dsTables.Tables["CSVTable"].Columns.Count;
            string resultStr;
            string[] split = null;
            int foundColumnId = -1;
            for (int i = 0; i < rowCount; i++)
            {
                resultStr = textReader.ReadLine();
                if (string.IsNullOrWhiteSpace(resultStr))
                {
                    continue;
                }
                DataRow dataRow = dsTables.Tables["CSVTable"].NewRow();
                split = SplitCSVLine(resultStr);

                // The first non-blank line in a call fixes the field count; any later line with a
                // different count throws an exception that quotes the line.
                if (foundColumnId >= 0 && foundColumnId != split.Length)
                {
                    throw new Exception("Data format error on line '" + resultStr + "'.\n(inconsistent nr of columns.)");
                }
                foundColumnId = split.Length;

                for (int j = startColumnIndex; j < columnCount; j++)
                {
                    if (split.Length > j)
                    {
                        // The save column of a cleaning pair is skipped so its raw CSV value does
                        // not land there; it receives the cleaned value below.
                        if (IsCleanCol == null || !IsCleanCol[j])
                        {
                            var columnDataType = dsTables.Tables["CSVTable"].Columns[j].DataType;
                            var columnName = dsTables.Tables["CSVTable"].Columns[j].ColumnName;
                            dataRow[j] = ReadCsvColumnOrDefault(split[j], columnDataType, columnName, numFormat);
                        }

                    }
                    // Runs inside the column loop, so it repeats once per column. The pass after
                    // the last column sees every source value that was read.
                    if (IsCleaningColumns)
                    {
                        for (int k = 0; k < ColToCleanIndex.Length; k++)
                        {
                            dataRow[ColToSaveIndex[k]] = BOFunctions.CleanMask(dataRow[ColToCleanIndex[k]].ToString(), -1);
                        }
                    }
                }
                // Padding happens before the row joins the table, so later key lists and lookups
                // use the padded value.
                PadIdColumnValue(dataRow);
                dsTables.Tables["CSVTable"].Rows.Add(dataRow);
            }
        }

        /// <summary>
        /// This function assumes the first column refers to an identity column.
        /// Every further column of a line becomes a separate row holding
        /// the identity in the first column and the value in the second column.
        /// </summary>
        public void ReadCSVTableMultiRow(System.IO.StreamReader tr, int rows)
        {
            // Splits each line into one row per field after the first: 10,a,b gives rows (10, a)
            // and (10, b). A line holding only an id adds no row, but its id still goes to
            // lstFoundFields. Values are written to columns 0 and 1 as text, and blank lines count
            // towards rows.
            string resultStr;
            string[] split;

            var cultureName = System.Globalization.CultureInfo.CurrentCulture.Name;
            var numFormat = new System.Globalization.CultureInfo(cultureName).NumberFormat;
            numFormat.NumberDecimalSeparator = ".";
            var columnCount = dsTables.Tables["CSVTable"].Columns.Count;

            for (int i = 0; i < rows; i++)
            {
                resultStr = tr.ReadLine();
                if (string.IsNullOrWhiteSpace(resultStr))
                {
                    continue;
                }
                split = SplitCSVLine(resultStr);

                lstFoundFields.Add(split[0]);
                for (int j = 1; j < split.Length; j++)
                {
                    DataRow dataRow = dsTables.Tables["CSVTable"].NewRow();
                    dataRow[0] = split[0];
                    dataRow[1] = split[j];
                    dsTables.Tables["CSVTable"].Rows.Add(dataRow);
                }
            }
        }

        #endregion

        /// <summary>
        /// Replaces whereParameter in the select text with the value list, then fills DBTable. The
        /// replacement rewrites select.CommandText itself, so the placeholder is gone afterwards;
        /// Import restores the saved text before each call. An empty list becomes '' so the
        /// placeholder is never replaced by nothing.
        /// </summary>
        public void ReadDBTable(DbCommand select, string where)
        {
            if (where.Length < 1)
            {
                where = "''";
            }
            select.CommandText = select.CommandText.Replace(whereParameter, where);

            baseTables.FillDataSet(select, dsTables, "DBTable");
        }

        #region compare tables

        public void CompareTables(string identityColumnName)
        {
            CompareTables(new[] { identityColumnName });
        }

        /// <summary>
        /// Per-row path: each CSV row is looked up in DBTable with a DataTable.Select filter
        /// through CompareRowToDB.
        /// </summary>
        public void CompareTables(string[] compareColumnName)
        {
            foreach (DataRow row in dsTables.Tables["CSVTable"].Rows)
            {
                //Compare row to DBRow
                CompareRowToDB(row, compareColumnName);
            }
        }

        /// <summary>
        /// Merges one batch by key. DB rows are indexed in a dictionary by their compare values
        /// joined with "||" (4711 and A give 4711||A||), and the separator keeps 1 and 23 apart
        /// from 12 and 3. Each import row is looked up once. A matched row gets its differing
        /// fields copied and counts as updated when its RowState is Modified, otherwise as
        /// identical. Unmatched rows become inserts. Only the first DB row per key is indexed, and
        /// this path deletes nothing.
        /// </summary>
        private void CompareAndMergeDataTables(DataTable importDataTable, DataTable dbDataTable, string[] compareColumnNames)
        {
            // the db table will be updated with changed data, new rows are added to the insert table or to the db table.

            // the fastest way is to use dictionary with unical values for comparing with have higher performance than searching in database
            Dictionary<string, DataRow> TableDictionary = new Dictionary<string, DataRow>();
            string subKeyValue;

            // do statistics
            int identicalRows = 0;
            int updatedRows = 0;
            int insertedRows = 0;

            //first, put unique values to Dictionary
            foreach (DataRow row in dbDataTable.Rows)
            {
                subKeyValue = string.Empty;
                foreach (var name in compareColumnNames)
                {
                    subKeyValue += row[name] + "||";
                }
                if (!TableDictionary.ContainsKey(subKeyValue))
                {
                    TableDictionary.Add(subKeyValue, row);
                }
            }

            //second, compare with importDataTable
            DataRow foundInDbRow;
            foreach (DataRow importRow in importDataTable.Rows)
            {
                subKeyValue = string.Empty;
                foreach (var name in compareColumnNames)
                {
                    subKeyValue += importRow[name] + "||";
                }

                if (TableDictionary.TryGetValue(subKeyValue, out foundInDbRow))
                {
                    // update the dbTable if data has changed, or not
                    for (int i = 0; i < importRow.ItemArray.Length; i++)
                    {
                        // Position i is used for both rows, so the two tables need the same column
                        // order. Fields count as different when their hash codes differ.
                        if (foundInDbRow[i].GetHashCode() != importRow[i].GetHashCode())
                        {
                            foundInDbRow[i] = importRow[i];
                        }
                    }

                    if (foundInDbRow.RowState == DataRowState.Modified)
                    {
                        updatedRows++;
                    }
                    else
                    {
                        identicalRows++;
                    }
                }
                else
                {
                    // adding new rows to DB Table
                    if (isSQL)
                    {
                        // In bulk-copy mode the row is only queued. insertedRows is not raised
                        // here because InsertSQL counts the whole InsertTable later.
                        dsTables.Tables["InsertTable"].ImportRow(importRow);
                    }
                    else
                    {
                        dbDataTable.ImportRow(importRow);
                        insertedRows++;
                    }
                }
            }

            // Local tallies are added to the running totals once per batch.
            insertCount += insertedRows;
            identicalCount += identicalRows;
            updateCount += updatedRows;
        }

        public void CompareTablesMultiRow(string identityColumnName, string compareColumnName)
        {
            var stringsToCompare = new[] { compareColumnName };
            var identitityStrings = new[] { identityColumnName };
            CompareTablesMultiRow(identitityStrings, stringsToCompare);
        }
        public void CompareTablesMultiRow(string identityColumnName, string[] compareColumnName)
        {
            CompareTablesMultiRow(new[]{identityColumnName}, compareColumnName);
        }
        /// <summary>
        /// Merge-join per identity. For each distinct identity in CSVTable, the DB and CSV rows
        /// with that identity are fetched sorted by the compare columns and walked with j over DB
        /// rows and k over CSV rows. A lower DB row has no CSV match and is deleted on full loads;
        /// a lower CSV row is inserted; equal rows have their remaining columns synchronised.
        /// Example: DB [A, C] and CSV [B, C]: A&lt;B deletes A, C&gt;B inserts B, C=C compares the
        /// rest, and both lists are then done.
        /// </summary>
        public void CompareTablesMultiRow(string[] identityColumnName, string[] compareColumnName)
        {
            int i, j, k;
            int comparrison;
            DataRow[] dbRows, csvRows;
            var dbTable = dsTables.Tables["DBTable"];
            var csvTable = dsTables.Tables["CSVTable"];
            string filter;
            string valueCsv;
            string valueDB;
            StringBuilder filterBuilder = new StringBuilder();
            StringBuilder sortBuilder = new StringBuilder();
            string sort;
            var distinctCsv = GetDistinctCSVValues(identityColumnName);
            bool equal;
            foreach (var columnName in compareColumnName)
            {
                // Produces a sort string such as COL1 asc,COL2 asc. The trailing comma is removed
                // next, which needs at least one compare column or Remove gets -1 and throws.
                sortBuilder.Append(columnName + " asc,");
            }
            sortBuilder.Remove(sortBuilder.Length - 1, 1);
            sort = sortBuilder.ToString();
            foreach (DataRow r in distinctCsv)
            {
                filterBuilder.Remove(0, filterBuilder.Length);
                for (i = 0; i < identityColumnName.Length; i++)
                {
                    filterBuilder.Append(identityColumnName[i] + " = '" + r[identityColumnName[i]] + "' AND ");
                }
                filter = filterBuilder.ToString();
                // A filter such as MATNR = '0001' AND loses its last four characters, AND plus the
                // space, leaving MATNR = '0001' followed by a space. Values are embedded in quotes
                // as they are.
                filter = filter.Remove(filter.Length - 4);
                dbRows = dbTable.Select(filter, sort);
                csvRows = csvTable.Select(filter, sort);
                j = 0;
                k = 0;

                while (j < dbRows.Length || k < csvRows.Length)
                {
                    //One list is complete
                    if (j == dbRows.Length && k < csvRows.Length)
                    {
                        // Once the DB rows run out, every remaining CSV row for this identity is
                        // an insert.
                        for (; k < csvRows.Length; k++)
                        {
                            InsertRow(csvRows[k]);
                        }
                    }
                    else if (k == csvRows.Length && j < dbRows.Length)
                    {
                        // Once the CSV rows run out, each remaining DB row is deleted on full
                        // loads and simply passed over on incremental ones.
                        if (!isIncrementalLoad)
                        {
                            dbRows[j].Delete();
                            deleteCount++;
                        }
                        j++;
                    }
                    else
                    {
                        equal = true;
                        for (i = 0; i < compareColumnName.Length; i++)
                        {
                            valueDB = dbRows[j][compareColumnName[i]].ToString();
                            valueCsv = csvRows[k][compareColumnName[i]].ToString();
                            // Compares as strings with culture-aware CompareTo; the walk stays in
                            // step only while this order agrees with the DataTable sort above.
                            comparrison = valueDB.CompareTo(valueCsv);
                            if (comparrison == 0)
                            {
                                equal = true;
                            }
                            else if (comparrison < 0)
                            {
                                if (!isIncrementalLoad)
                                {
                                    dbRows[j].Delete();
                                    deleteCount++;
                                }
                                j++;
                                // Setting i past the end leaves the column loop early, so only one
                                // pointer moves per step.
                                i = compareColumnName.Length;
                                equal = false;
                            }
                            else if (comparrison > 0)
                            {
                                InsertRow(csvRows[k]);
                                k++;
                                i = compareColumnName.Length;
                                equal = false;
                            }
                        }

                        if (equal)
                        {
                            // Only columns from position compareColumnName.Length onward are
                            // checked, using names taken from CSVTable, so the compare columns are
                            // expected to lead the table. Values are compared and written back as
                            // strings.
                            for (i = compareColumnName.Length; i < dbTable.Columns.Count; i++)
                            {
                                valueDB = dbRows[j][csvTable.Columns[i].ToString()].ToString();
                                valueCsv = csvRows[k][csvTable.Columns[i].ToString()].ToString();
                                if (valueDB != valueCsv)
                                {
                                    dbRows[j][csvTable.Columns[i].ToString()] = valueCsv;
                                }
                            }

                            if (dbRows[j].RowState == DataRowState.Modified)
                            {
                                updateCount++;
                            }
                            else
                            {
                                identicalCount++;
                            }
                            j++;
                            k++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This function performs row comparison. dbDataTable will be managed to conform to importDataTable, with paremeter to which table data will be add or delete.
        /// Compare dbTable from csvTable. By default, adding new rows to dbTable, update the rows which exists in both tables, and delete rows from dbTable when they are not present in csvTable anymore
        /// </summary>
        /// <param name="importDataTable">import table</param>
        /// <param name="dbDataTable">existing table</param>
        /// <param name="compareColumnNames">columns to compare, usually these are identity columns</param>
        public void CompareTablesMultiRowAndImport(DataTable importDataTable, DataTable dbDataTable, string[] compareColumnNames)
        {
            // validate input parameters
            if (importDataTable == null) throw new ArgumentNullException("importDataTable");
            if (dbDataTable == null) throw new ArgumentNullException("dbDataTable");
            if (compareColumnNames == null) throw new ArgumentNullException("compareColumnNames");

            // list of rows should be added to dbTable
            System.Collections.Generic.List<KeyValuePair<string, DataRow>> rowsToBeAdded = new System.Collections.Generic.List<KeyValuePair<string, DataRow>>();

            // first, create the list of rows to be added
            string compareValues = string.Empty;
            // Keys concatenate the compare column values without a separator, so 4711 and A give
            // 4711A.
            foreach (DataRow importRow in importDataTable.Rows)
            {
                // get the unique identifier by which this record will be reference
                compareValues = string.Empty;
                foreach (var name in compareColumnNames)
                {
                    compareValues += importRow[name];
                }

                rowsToBeAdded.Add(new KeyValuePair<string, DataRow>(compareValues, importRow));
            }


            // second, do the comparison against dbTable
            foreach (DataRow dbRow in dbDataTable.Rows)
            {
                // get the unique identifier by which this record will be reference
                compareValues = string.Empty;
                foreach (var name in compareColumnNames)
                {
                    compareValues += dbRow[name];
                }

                // Linear search over the pending list. When nothing matches, Find returns a
                // default pair whose Value is null, and that null is the not-found test below.
                // Each DB row therefore costs a scan of all import rows still pending.
                KeyValuePair<string, DataRow> foundRow = rowsToBeAdded.Find(item => item.Key == compareValues);
                DataRow importRow = foundRow.Value;
                // A matched import row is removed from the pending list, so it cannot match a
                // second DB row with the same key and is not inserted later.
                if (importRow != null)
                {
                    // update the dbTable if data has changed, or not
                    for (int i = 0; i < importRow.ItemArray.Length; i++)
                    {
                        if (dbRow[i].GetHashCode() != importRow[i].GetHashCode())
                        {
                            dbRow[i] = importRow[i];
                        }
                    }

                    if (dbRow.RowState == DataRowState.Modified)
                    {
                        updateCount++;
                    }
                    else
                    {
                        identicalCount++;
                    }


                    // remove the record from list of items to be added
                    rowsToBeAdded.Remove(foundRow);
                }
                else
                {
                    if (!isIncrementalLoad)
                    {
                        // delete row from dbTable, because incremental load is not required
                        dbRow.Delete();
                        deleteCount++;
                    }
                }
            }


            // third, add new records to the table
            foreach (var item in rowsToBeAdded)
            {
                // Inserts wait until after the loop over dbDataTable.Rows, because InsertRow can
                // add to that same table, and changing a collection while enumerating it throws.
                InsertRow(item.Value);
            }

        }







        /// <summary>
        /// Looks up one CSV row in DBTable with a Select filter on the compare columns. On a match,
        /// every CSV column whose hash differs is written as text into the first DB row, and
        /// further matches are ignored. With no match, the row is inserted as in InsertRow.
        /// </summary>
        private void CompareRowToDB(DataRow row, string[] compareColumnName)
        {
            string filter = string.Empty;
            StringBuilder identitiy = new StringBuilder();
            identitiy.Remove(0, identitiy.Length);
            for (int i = 0; i < compareColumnName.Length; i++)
            {
                identitiy.Append(compareColumnName[i] + " = '" + row[compareColumnName[i]] + "' AND ");
            }
            filter = identitiy.ToString();
            filter = filter.Remove(filter.Length - 4);
            DataRow[] dbRows = dsTables.Tables["DBTable"].Select(filter);
            if (dbRows.Length > 0)
            {
                for (int i = 0; i < dsTables.Tables["CSVTable"].Columns.Count; i++)
                {
                    if (row[dsTables.Tables["CSVTable"].Columns[i].ToString()].GetHashCode() != dbRows[0][dsTables.Tables["CSVTable"].Columns[i].ToString()].GetHashCode())
                    {
                        dbRows[0][dsTables.Tables["CSVTable"].Columns[i].ToString()] = row[dsTables.Tables["CSVTable"].Columns[i].ToString()].ToString();
                    }
                }
                if (dbRows[0].RowState == DataRowState.Modified)
                {
                    updateCount++;
                }
                else
                {
                    identicalCount++;
                }
            }
            else
            {
                if (isSQL)
                {
                    dsTables.Tables["InsertTable"].ImportRow(row);
                }
                else
                {
                    dsTables.Tables["DBTable"].ImportRow(row);
                    insertCount++;
                }
            }
        }

        /// <summary>
        /// Deletes a DB row that no CSV row matches, using the same filter form; on incremental
        /// loads it does nothing.
        /// </summary>
        private void CompareRowToCSVAndDelete_Obsolete(DataRow row, string[] compareColumnName)
        {
            if (isIncrementalLoad)
            {
                return;
            }

            string filter;
            StringBuilder identitiy = new StringBuilder();
            for (int i = 0; i < compareColumnName.Length; i++)
            {
                identitiy.Append(compareColumnName[i] + " = '" + row[compareColumnName[i]] + "' AND ");
            }
            filter = identitiy.ToString();
            filter = filter.Remove(filter.Length - 4);
            DataRow[] csvRows = dsTables.Tables["CSVTable"].Select(filter);
            if (csvRows.Length == 0)
            {
                row.Delete();
                deleteCount++;
            }
        }

        /// <summary>
        /// Returns one detached row per distinct identity combination, with only the identity
        /// columns set. CSVTable is sorted by the identity columns, and each row is compared with
        /// the last one emitted, held in compareRow, which starts with default values. Sorted ids
        /// 1, 1, 2 give rows for 1 and 2.
        /// </summary>
        private DataRow[] GetDistinctCSVValues(string[] identityColumnName)
        {
            List<DataRow> result = new List<DataRow>();
            string distinctColumns = string.Empty;
            StringBuilder groupBy = new StringBuilder();
            for (int i = 0; i < identityColumnName.Length; i++)
            {
                groupBy.Append(identityColumnName[i] + ",");
            }
            distinctColumns = groupBy.ToString();
            distinctColumns = distinctColumns.Trim(',');
            // The empty filter takes every row; the sort is the identity column list, such as
            // MATNR,WERKS.
            var distinct = dsTables.Tables["CSVTable"].Select(string.Empty, distinctColumns);
            var compareRow = dsTables.Tables["CSVTable"].NewRow();
            bool isDifferent = false;
            for (int i = 0; i < distinct.Length; i++)
            {
                for (int k = 0; k < identityColumnName.Length; k++)
                {
                    if (distinct[i][identityColumnName[k]].GetHashCode() != compareRow[identityColumnName[k]].GetHashCode())
                    {
                        isDifferent = true;
                    }
                }
                if (isDifferent)
                {
                    DataRow newRow = dsTables.Tables["CSVTable"].NewRow();
                    for (int j = 0; j < identityColumnName.Length; j++)
                    {
                        newRow[identityColumnName[j]] = distinct[i][identityColumnName[j]].ToString();
                        compareRow[identityColumnName[j]] = distinct[i][identityColumnName[j]].ToString();
                    }
                    result.Add(newRow);
                    isDifferent = false;
                }
            }
            return result.ToArray();
        }
        #endregion

        #region database update and query

        /// <summary>
        /// Sends a new row to InsertTable for bulk copy, or straight into DBTable. Only the DBTable
        /// path counts it here; InsertSQL counts the other later.
        /// </summary>
        private void InsertRow(DataRow dataRow)
        {
            if (isSQL)
            {
                dsTables.Tables["InsertTable"].ImportRow(dataRow);
            }
            else
            {
                dsTables.Tables["DBTable"].ImportRow(dataRow);
                insertCount++;
            }
        }

        private void PadIdColumnValue(DataRow dataRow)
        {
            if (!dataRow.Table.Columns.Contains("MATNR"))
                return;

            // For example, 4711 becomes 000000000000004711; values of 18 or more characters stay
            // unchanged.
            dataRow["MATNR"] = dataRow["MATNR"].ToString().PadLeft(18, '0');
        }

        public void Update()
        {
            // Writes all pending DBTable changes through BaseTables, using the insert, update and
            // delete commands given to the constructor; cmdDelete is null on incremental loads.
            baseTables.UpdateDataSet(dsTables, "DBTable", cmdInsert, cmdUpdate, cmdDelete);
        }

        /// <summary>
        /// Copies every row of InsertTable to the named server table. It must follow the compare
        /// step of the same batch, because ClearTables at the start of the next batch empties
        /// InsertTable.
        /// </summary>
        public void InsertSQL(string tableName, SqlBulkCopy bulkCopy)
        {

            bulkCopy.DestinationTableName = tableName;
            bulkCopy.WriteToServer(dsTables.Tables["InsertTable"]);
            insertCount = insertCount + dsTables.Tables["InsertTable"].Rows.Count;
        }

        public void Delete(DbCommand delete, DataTable dtDelete)
        {
            Delete(delete, dtDelete, true);
        }

        public void Delete(DbCommand delete, DataTable dtDelete, bool withQuotes)
        {
            // Only full loads delete, and only when dtDelete has rows.
            if (!isIncrementalLoad && dtDelete.Rows.Count > 0)
            {
                //Need to empty this table so it isn't updated
                dsTables.Tables["DBTable"].Clear();
                // The first-column values of dtDelete, such as '12','13', replace the placeholder.
                // Like ReadDBTable, this rewrites delete.CommandText in place.
                string strTemp = GetDataTableCommaString(dtDelete, dtDelete.Columns[0].ToString(), withQuotes);
                if (strTemp.Length == 0)
                {
                    strTemp = "''";
                }
                delete.CommandText = delete.CommandText.Replace(whereParameter, strTemp);
                deleteCount += baseTables.ExecuteSAPDelete(delete);
            }
        }
        #endregion

        #region other class methodes

        /// <summary>
        /// Empties the batch tables but not DeleteTable or lstFoundFields, which span the whole
        /// run.
        /// </summary>
        public void ClearTables()
        {
            dsTables.Tables["DBTable"].Clear();
            dsTables.Tables["CSVTable"].Clear();
            dsTables.Tables["InsertTable"].Clear();
        }

        /// <summary>
        /// Call this before an import whose keys GetDeleteTable should use later; it drops keys
        /// from earlier runs.
        /// </summary>
        public void InitDeleteTable()
        {
            lstFoundFields.Clear();
        }

        #endregion

        #region Import Import function and overloads
        /// <summary>
        /// Processes totalCount CSV lines in batches of batchSize: totalCount 250 with batchSize
        /// 100 gives batches of 100, 100 and 50. Each batch clears the tables, reads its lines,
        /// stores their keys for GetDeleteTable, fetches matching DB rows by identity list, merges,
        /// writes DBTable back, and bulk-copies new rows when isSQL is set. batchSize must be
        /// positive or the loop never advances.
        /// </summary>
        internal void Import(System.IO.StreamReader trCSV, int batchSize, int totalCount, string[] identityColumnName, string[] compareColumnName, string tableName, DbCommand cmdSelect, SqlBulkCopy bulkCopy)
        {
            string where;
            int currentBatchSize;
            string sqlSelect = cmdSelect.CommandText;
            InitProgressReport(totalCount);
            for (int count = 0; count < totalCount; count = count + batchSize)
            {
                if (count + batchSize > totalCount)
                {
                    currentBatchSize = totalCount - count;
                }
                else
                {
                    currentBatchSize = batchSize;
                }
                // Progress advances by the number of lines requested, including blank lines that
                // add no row.
                entryCurrent += currentBatchSize;
                ClearTables();
                ReadCsvTable(trCSV, currentBatchSize);

                AddFoundFields(dsTables.Tables["CSVTable"], compareColumnName);

                where = GetCSVCommaString(identityColumnName);
                // Restores the select text with its placeholder, because ReadDBTable replaced it
                // in the previous batch.
                cmdSelect.CommandText = sqlSelect;
                ReadDBTable(cmdSelect, where);
                CompareAndMergeDataTables(dsTables.Tables["CSVTable"], dsTables.Tables["DBTable"], compareColumnName);
                Update();

                if (isSQL)
                {
                    InsertSQL(tableName, bulkCopy);
                }
            }
            StopProgressReport();
        }

        internal void Import(System.IO.StreamReader trCSV, int batchSize, int totalCount, string identityColumnName, string compareColumnName, string tableName, DbCommand cmdSelect, SqlBulkCopy bulkCopy)
        {
            this.Import(trCSV, batchSize, totalCount, new string[] { identityColumnName }, new string[] { compareColumnName }, tableName, cmdSelect, bulkCopy);
        }

        internal void Import(System.IO.StreamReader trCSV, int batchSize, int totalCount, string identityColumnName, string[] compareColumnName,
    string tableName, DbCommand cmdSelect, SqlBulkCopy bulkCopy)
        {
            Import(trCSV, batchSize, totalCount, new string[] { identityColumnName }, compareColumnName, tableName, cmdSelect, bulkCopy);
        }


        internal void ImportMultiRow(System.IO.StreamReader trCSV, int batchSize, int totalCount, string identityColumnName, string[] compareColumnName, string tableName, DbCommand cmdSelect, SqlBulkCopy bulkCopy)
        {
            string where;
            int currentBatchSize;
            string sqlSelect = cmdSelect.CommandText;
            InitProgressReport(totalCount);
            // count marks the end of the current batch; once it passes totalCount, the last batch
            // shrinks to the remainder. With totalCount 250 and batchSize 100, counts 100, 200 and
            // 300 give batches of 100, 100 and 250-300+100 = 50, and 400 ends the loop.
            for (int count = batchSize; count < totalCount + batchSize; count = count + batchSize)
            {
                if (count > totalCount)
                {
                    currentBatchSize = totalCount - count + batchSize;
                }
                else
                {
                    currentBatchSize = batchSize;
                }
                entryCurrent += currentBatchSize;
                ClearTables();
                // The multi-row reader records the ids in lstFoundFields itself, so no
                // AddFoundFields call follows.
                ReadCSVTableMultiRow(trCSV, currentBatchSize);

                where = GetCSVCommaString(identityColumnName);
                cmdSelect.CommandText = sqlSelect;
                ReadDBTable(cmdSelect, where);
                // Unlike Import, this path also deletes DB rows missing from the batch on full
                // loads.
                CompareTablesMultiRowAndImport(dsTables.Tables["CSVTable"], dsTables.Tables["DBTable"], compareColumnName);

                Update();
                if (isSQL)
                {
                    InsertSQL(tableName, bulkCopy);
                }
            }
            StopProgressReport();
        }
        #endregion

        /// <summary>
        /// Returns null on incremental loads. Otherwise it fills DeleteTable through the given
        /// select and returns a clone holding every fetched row whose identity column text is not
        /// among the keys in lstFoundFields, meaning the CSV did not contain that row. Those keys
        /// are concatenated compare values, so a match requires them to equal this single column's
        /// text.
        /// </summary>
        internal DataTable GetDeleteTable(DbCommand select, int identityColumnNumber)
        {
            if (isIncrementalLoad)
            {
                return null;
            }

            baseTables.FillDataSet(select, dsTables, "DeleteTable");
            DataTable deleteTable = dsTables.Tables["DeleteTable"].Clone();

            //Sort CSV Table
            lstFoundFields.Sort(delegate(string found1, string found2) { return found1.CompareTo(found2); });

            // Progress here counts DeleteTable rows rather than CSV lines.
            InitProgressReport(dsTables.Tables["DeleteTable"].Rows.Count);
            //Find Records to be deleted

            //Need to be sorted
            var rows = dsTables.Tables["DeleteTable"].Select(string.Empty, dsTables.Tables["DeleteTable"].Columns[identityColumnNumber].ColumnName + " asc");
            int counter = 0;
            foreach (DataRow row in rows)
            {
                entryCurrent++;
                // BinarySearch works because lstFoundFields was sorted above with
                // string.CompareTo, the same ordering its default comparer uses. A value found
                // means the row is still in the file.
                if (lstFoundFields.BinarySearch(row[identityColumnNumber].ToString()) >= 0)
                {
                    counter++;
                }
                else
                {
                    deleteTable.ImportRow(row);
                }
            }
            StopProgressReport();

            return deleteTable;
        }

        /// <summary>
        /// Must run after the constructor, once CSVTable has its columns, and before ReadCsvTable.
        /// ColToClean[i] is cleaned into ColToSave[i], so ColToSave needs at least as many entries.
        /// A name that CSVTable lacks gets index -1, and for a save column that makes the
        /// IsCleanCol write throw.
        /// </summary>
        public void SetCleanColumns(String[] ColToClean, String[] ColToSave)
        {
            //Set up column cleaning variables
            this.IsCleaningColumns = true;
            this.ColToCleanIndex = new int[ColToClean.Length];
            this.ColToSaveIndex = new int[ColToClean.Length];
            int csvTableColumCount = dsTables.Tables["CSVTable"].Columns.Count;
            this.IsCleanCol = new bool[csvTableColumCount];
            for (int i = 0; i < csvTableColumCount; i++)
                this.IsCleanCol[i] = false;

            for (int i = 0; i < ColToClean.Length; i++)
            {
                this.ColToCleanIndex[i] = dsTables.Tables["CSVTable"].Columns.IndexOf(ColToClean[i]);
                this.ColToSaveIndex[i] = dsTables.Tables["CSVTable"].Columns.IndexOf(ColToSave[i]);
                this.IsCleanCol[this.ColToSaveIndex[i]] = true;
            }
        }

        private void StopProgressReport()
        {
            reportTimer.Enabled = false;
        }

        /// <summary>
        /// Resets the counters and, when isReportProgress is set, starts the timer to fire every
        /// reportIntervalSeconds. Import, ImportMultiRow and GetDeleteTable call this at their
        /// start and StopProgressReport at their end.
        /// </summary>
        private void InitProgressReport(int total)
        {
            entryCurrent = 0;
            entryPrevious = 0;
            entryTotal = total;
            lastProgressUpdate = DateTime.Now;
            if (isReportProgress)
            {
                reportTimer.Interval = reportIntervalSeconds * 1000; ;
                reportTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Estimates the remaining time from the pace since the last event: elapsed ticks divided
        /// by the entries done since then, times the entries left. For example, 2 seconds for 100
        /// entries with 400 left gives 8 seconds. Nothing is raised when no entries were added
        /// since the last tick.
        /// </summary>
        private void Timer_OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            if (entryCurrent - entryPrevious > 0)
            {
                TimeSpan elapsed = DateTime.Now - lastProgressUpdate;
                long interval = (long)((double)elapsed.Ticks / (entryCurrent - entryPrevious) * (entryTotal - entryCurrent));
                TimeSpan estimateTS = new TimeSpan(interval);
                entryPrevious = entryCurrent;
                DBImporterProgressArgs args;
                args = default(DBImporterProgressArgs);
                args.entryCurrent = entryCurrent;
                args.entryTotal = entryTotal;
                args.estimatedLeft = estimateTS;

                OnDBImporterReportProgress(args);

                // Restarting the clock here makes the next estimate use only the period after this
                // event.
                lastProgressUpdate = DateTime.Now;
            }
        }
    }
}

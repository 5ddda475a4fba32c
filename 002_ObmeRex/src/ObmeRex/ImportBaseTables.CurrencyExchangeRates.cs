/*
 * Loads currency exchange rates from the active sheet of an Excel workbook and applies them to the
 * currency base table through baseTableBus, logging to a file named after the workbook path plus
 * ".log". importCurrencyExchangerates drives the run: ExcelScanSpreadsheets reads the sheet's used
 * range into a 1-based object array, and ImportCurrencyExchangerates checks its header row and
 * turns the remaining rows into a DataTable. The driver then makes three passes. The first pass
 * over the imported rows logs unknown codes and picks up the EUR and CDF rates, the second
 * rewrites legacy and renamed currencies, and the third sends each qualifying imported row as an
 * exchange-rate update. Errors and the final summary reach the user through RaiseDecisionEvent and
 * the logger held in base.ActiveLog.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices; 
using Microsoft.Office.Interop.Excel;

namespace ObmeRex
{
    public partial class ImportBaseTables:BaseBus
    {

        /// <summary>
        /// Runs the whole import for the workbook at path. It returns early, without a summary,
        /// when the header check fails or when any baseTableBus call reports false. Exceptions from
        /// parsing cells or converting table values are not caught here and leave the method.
        /// </summary>
        public void importCurrencyExchangerates( string path)
        {
            string message = string.Empty;
            // countnotupdated counts currency-table rows for which no imported row qualified,
            // RowsUpdateSuccessfull counts those with at least one, RowsRead counts every
            // currency-table row visited in the last pass, and RowsImportedCount counts imported
            // rows whose code was not found in the table.
            long countnotupdated = 0;
            long RowsRead = 0;
            long RowsUpdateSuccessfull = 0;
            long RowsImportedCount = 0;

            // Any log from an earlier run on the same workbook is removed before the new logger is
            // created on that file name.
            if (System.IO.File.Exists(path + ".log"))
            {
                System.IO.File.Delete(path + ".log");
            }

            base.ActiveLog = new Rentetix.Loggers.FileLogger( path + ".log");          
            base.ActiveLog.LogMessage("Update currency exchange rates");

            DecisionEventArgs decisionEventArgs;

            // Null here means the sheet could not be read or its first row lacked the expected
            // headers; the user has already been told through a decision event inside
            // ImportCurrencyExchangerates.
            System.Data.DataTable dtImportDataExchangeRates = ImportCurrencyExchangerates(path);

            if (dtImportDataExchangeRates == null)
            {
                base.ActiveLog.LogMessage("Wrong or corrupt file or header format");

                return;
            }

            // Works on a copy of the currency table taken before any update, so every pass below,
            // including the description comparison in the last one, sees the values as they were
            // when the run started.
            System.Data.DataTable dtCurrencies = baseTables.Currency.Copy();


            //create some local variabels
            string ISOCode = string.Empty;
            string currency = string.Empty;
            string SwiftCode = string.Empty;
            string descrption = string.Empty;

            //CDF currencies Flag
            bool newcurrencies = false;

            //variables for old euro currencies
            double doldEURO = 1;
            double doldCDF = 1;

            DateTime dateCurDate;
            DateTime dateName;


            // This first pass only reports unknown codes and collects the EUR and CDF rates; it
            // writes nothing to the database. A code appearing in several rows is logged once per
            // row, and for EUR and CDF the last such row's rate wins.
            for (int b = 0; b < dtImportDataExchangeRates.Rows.Count; b++)
            {
                bool foundcurrency = false;

                SwiftCode = dtImportDataExchangeRates.Rows[b]["swiftcode"].ToString().Trim();

                // A true result from CheckDuplicateRows on the ISOCODE column is taken to mean
                // that the code exists in the table.
                if (BOFunctions.CheckDuplicateRows(dtCurrencies, "ISOCODE", SwiftCode))
                {
                        foundcurrency = true;
                 }

                if (foundcurrency == false)
                {
                    // This count appears in the summary as "Rows not Imported".
                    RowsImportedCount++;

                    base.ActiveLog.LogMessage("Currency " + SwiftCode + " is not available in the database. Therefore this currency exchangerate is not updated.");
                }


                // Unknown codes still reach this switch, so an EUR or CDF rate is taken even when
                // that code is missing from the table.
                switch (SwiftCode)
                {
                    case "EUR":
                        {
                            doldEURO = System.Convert.ToDouble( dtImportDataExchangeRates.Rows[b]["exchangerate"]);

                            break;
                        }
                    case "CDF":
                        {
                            doldCDF = System.Convert.ToDouble(dtImportDataExchangeRates.Rows[b]["exchangerate"]);

                            break;
                        }
                }
            }

            // Second pass over the currency table, before any rate is written. Each listed legacy
            // code is handed to OldCurrencyUpdate along with its successor's imported rate, the
            // renamed codes get new descriptions, and CDF is only noted. A false result from
            // either call ends the whole run, so the rate pass below never happens.
            for (int i = 0; i < dtCurrencies.Rows.Count; i++)
            {
                ISOCode = dtCurrencies.Rows[i]["ISOCODE"].ToString().ToUpper();

                descrption = dtCurrencies.Rows[i]["DESCRIPTION"].ToString();

                switch (ISOCode)
                {

                    //set old euro currencies,  no exchangerate given because this is the same value as oldeuro
                    case "PTE":
                    case "NLG":
                    case "LUF":
                    case "ITL":
                    case "IEP":
                    case "GRD":
                    case "FRF":
                    case "FIM":
                    case "ESP":
                    case "DEM":
                    case "BEF":
                    case "ATS":

                        // OldCurrencyUpdate receives the legacy code, its description and its
                        // stored rate, plus EUR as the target code and the EUR rate found in the
                        // file (or 1).
                        double dCurrentExchangeRateEUR = System.Convert.ToDouble(dtCurrencies.Rows[i]["Exchangerate"]);

                        // A false result is logged but, unlike the other failures, raises no
                        // decision event before returning.
                        if (baseTableBus.OldCurrencyUpdate(ISOCode, descrption, dCurrentExchangeRateEUR, "EUR", doldEURO) == false)
                        {

                            base.ActiveLog.LogMessage("Old ISO codes located in the database, exchangerate update stopped.");

                            return;
                        }
                        else
                        {
                            continue;
                        }

                    //set ols CDF currency and no value for exchangerate
                    case "ZRN":

                        // ZRN is handled like the euro legacy codes but is pointed at CDF, using
                        // the CDF rate from the file.
                        double dCurrentExchangerateCDF = System.Convert.ToDouble(dtCurrencies.Rows[i]["Exchangerate"]);

                        if (baseTableBus.OldCurrencyUpdate(ISOCode, descrption, dCurrentExchangerateCDF, "CDF", doldCDF) == false)
                        {
                                base.ActiveLog.LogMessage("Old ISO codes located in the database, exchangerate update stopped.");

                                return;
                        }
                        else
                        {
                             continue;
                        }


                    case "USD":
                    case "ROL":
                    case "YUN":
                    case "ANG":
                    case "AED":


                        //fill in new currency names 
                        string newdescription = string.Empty;
 
                        // Picks the replacement description for the code matched by the outer case
                        // list; every outer label has an entry here, so newdescription is always
                        // set before UpdateCurrency is called.
                        switch (ISOCode)
                        {
                            case "AED":
                                newdescription ="UTD. ARAB EM. DIRHAM";
                                break;
                            case "ANG":
                                newdescription ="NETH. ANTILLE FLORIN";
                                break;
                            case "YUN":
                                newdescription ="SERBIAN DINAR";
                                break;
                            case "ROL":
                                newdescription ="NEW ROMANIAN LEU";
                                break;
                            case "USD":
                                newdescription ="US.DOLLAR";
                                break;
                        }

                        // A failure here informs the user through a decision event and logs the
                        // code and its intended description before abandoning the run.
                        if (baseTableBus.UpdateCurrency(ISOCode, newdescription) == false)
                        {

                            decisionEventArgs = new DecisionEventArgs("Update Currency Exchange rates", "Updating the old currencies in the database went wrong. Please close all programs and try again.", DecisionEventArgs.CYButtons.OK);
         
                            base.RaiseDecisionEvent(decisionEventArgs);


                            base.ActiveLog.LogMessage("An error occurred during the currency description update of " + ISOCode + " to " + newdescription + ".");

                            return;

                        }
                        else
                        {
                            continue;
                        }


                    case "CDF":

                        // Only records that a CDF row exists; no update is made for it in this
                        // pass.
                        newcurrencies = true;

                        continue;
                }
            }

            //controleer of de CDF al bestaat binnen de ISOCODE kolom
            if (newcurrencies == false)
            {

                //if CDF was not available under the old name then create a new one
                if (baseTableBus.UpdateCurrency("CDF", "CONGO DEMOCRATIC FR") == false)
                {
                    // Reached when the table copy had no CDF row; a false result from
                    // UpdateCurrency for CDF ends the run just like the other description
                    // failures.
                    decisionEventArgs = new DecisionEventArgs("Update Currency Exchange rates", "Updating the old currencies in the database went wrong. Please close all programs and try again.", DecisionEventArgs.CYButtons.OK);

                    base.RaiseDecisionEvent(decisionEventArgs);

                    base.ActiveLog.LogMessage("An error occurred during the currency description update of CDF.");

                    return;
                }

            }

            //update currency exchange rates now
            for (int b = 0; b < dtCurrencies.Rows.Count; b++)
            {

                // The code is trimmed and uppercased to line up with the trimmed, uppercased
                // import code; the description is only trimmed, so the description comparison
                // stays case-sensitive.
                ISOCode = dtCurrencies.Rows[b]["ISOCODE"].ToString().ToUpper().Trim();

                descrption = dtCurrencies.Rows[b]["DESCRIPTION"].ToString().Trim();

                double exchangerate = System.Convert.ToDouble(dtCurrencies.Rows[b]["Exchangerate"]);

                dateCurDate = System.Convert.ToDateTime(dtCurrencies.Rows[b]["CURRENCYDATE"]);


                // Marks whether at least one imported row qualified for this currency row.
                bool fnd = false;



                //find the corresponding currency in the imported dataset to do the update
                for (int x = 0; x < dtImportDataExchangeRates.Rows.Count; x++)
                {

                    //fill some varables with current information for easier remark on the code.
                    SwiftCode = dtImportDataExchangeRates.Rows[x]["swiftcode"].ToString().ToUpper().Trim();

                    currency = dtImportDataExchangeRates.Rows[x]["currency"].ToString().Trim();

                    double importdexchangerate = System.Convert.ToDouble(dtImportDataExchangeRates.Rows[x]["exchangerate"]);

                    dateName = System.Convert.ToDateTime(dtImportDataExchangeRates.Rows[x]["date"]);


                    //compare the iso and the currency with the data from the imported file.
                    if ((ISOCode == SwiftCode)
                        && (descrption == currency)
                        && (dateName != dateCurDate))
                    {
                        // A row qualifies when code and description both match and its date
                        // differs from CURRENCYDATE; a rate dated the same as the stored one is
                        // skipped. Example: table row USD / US.DOLLAR and imported row "usd" / "
                        // US.DOLLAR " with another date qualify after trimming and uppercasing,
                        // but description "us.dollar" would not.
                        fnd = true;

                        //update the currency with the data from the imported file
                        if (baseTableBus.UpdateExchangrates(dtImportDataExchangeRates.Rows[x]) == false)
                        {
                            // Every qualifying imported row is sent, so duplicate file rows for
                            // one currency cause one UpdateExchangrates call each. A failed call
                            // ends the run after the decision event and log entry.
                            decisionEventArgs = new DecisionEventArgs("Update currency exchange rates", "Updating the exchange rates in the database went wrong. Please close all programs and try again.", DecisionEventArgs.CYButtons.OK);

                            base.RaiseDecisionEvent(decisionEventArgs);


                            base.ActiveLog.LogMessage("An error occurred during the exchange rate update of " + ISOCode + ".");

                            return;
                        }
                    }


                }


                // Each currency-table row counts once, as updated or not updated, however many
                // imported rows matched it.
                if (!fnd)
                {
                    countnotupdated++;
                }
                else
                {
                    // The code is written to the console as well as counted.
                    System.Console.WriteLine(ISOCode);
                    RowsUpdateSuccessfull++;
                }


                // RowsRead therefore ends up equal to the number of rows in the currency table
                // copy, and that is the figure the summary labels as rows read from file.
                RowsRead++;
            }


            // Both tables are disposed only on this path; the early returns above leave them
            // undisposed.
            dtImportDataExchangeRates.Dispose();
            dtCurrencies.Dispose();


            // Example: a table of 40 currencies, of which 30 got a qualifying import row, plus 2
            // file rows with unknown codes, reports 40 read, 30 updated, 10 not updated and 2 not
            // imported.
            message = "Exchange rate update completed." + Environment.NewLine + Environment.NewLine
                      + "Rows read from file: " + RowsRead + Environment.NewLine
                      + "Rows updated: " + RowsUpdateSuccessfull + Environment.NewLine
                      + "Rows not updated: " + countnotupdated + Environment.NewLine
                      + "Rows not Imported:  " + RowsImportedCount;

            // The summary goes to the user through the decision event and then to the log, after a
            // completion line.
            decisionEventArgs = new DecisionEventArgs("Update exchange rates", message, DecisionEventArgs.CYButtons.OK);

            base.RaiseDecisionEvent(decisionEventArgs);

            base.ActiveLog.LogMessage("Exchange rates updated correctly.");
            base.ActiveLog.LogMessage(message);
            
        }

        /// <summary>
        /// Reads the workbook into a DataTable with columns swiftcode, currency, exchangerate, date
        /// and ExcelRow. It returns null, after raising a decision event, when the header row is
        /// wrong or cannot be read.
        /// </summary>
        private System.Data.DataTable ImportCurrencyExchangerates(string path)
        {
            string strcurrency = string.Empty;
            string strSwift = string.Empty;

            double iExchangerate;
            DateTime dDate;

            System.Data.DataTable dtValuetableCurrecyExchangerates;

            // The result is indexed [row, column] from 1 over the sheet's used range, or is null
            // when reading failed.
            System.Array rangeValueStringCurrencyExchangerates = ExcelScanSpreadsheets(path);
            DecisionEventArgs decisionEventArgs;

            // The check sits in a try block because a null array, an empty header cell (ToString
            // on null) or a used range narrower than three columns all throw, and the catch treats
            // these like a wrong header. Row 1 is the first row of the used range, not necessarily
            // sheet row 1, and a fourth column is not checked.
            try
            {
                //Check for the header format                                     
                if (rangeValueStringCurrencyExchangerates.GetValue(1, 1).ToString().Trim().ToLowerInvariant() != "swiftcode" ||
                    rangeValueStringCurrencyExchangerates.GetValue(1, 2).ToString().Trim().ToLowerInvariant() != "currency" ||
                    rangeValueStringCurrencyExchangerates.GetValue(1, 3).ToString().Trim().ToLowerInvariant() != "exchangerate")
                    {
                    decisionEventArgs = new DecisionEventArgs("Import currency exchange rates", "Wrong or corrupt file or header format. Expecting 'swiftcode', 'currency' and 'exchangerate'.", DecisionEventArgs.CYButtons.OK);

                    //trigger decision event
                    base.RaiseDecisionEvent(decisionEventArgs);
   
                    return null;
                }

            }
            catch
            {
                decisionEventArgs = new DecisionEventArgs("Import currency exchange rates", "Wrong or corrupt file or header format. Expecting 'swiftcode', 'currency' and 'exchangerate'.", DecisionEventArgs.CYButtons.OK);

                base.RaiseDecisionEvent( decisionEventArgs);
    
                return null;
            }

            // Only exchangerate, date and ExcelRow are typed; swiftcode and currency default to
            // string columns.
            dtValuetableCurrecyExchangerates = new System.Data.DataTable();

            dtValuetableCurrecyExchangerates.Columns.Add("swiftcode");

            dtValuetableCurrecyExchangerates.Columns.Add("currency");

            dtValuetableCurrecyExchangerates.Columns.Add("exchangerate", typeof(double));

            dtValuetableCurrecyExchangerates.Columns.Add("date", typeof(DateTime));

            dtValuetableCurrecyExchangerates.Columns.Add("ExcelRow", typeof(int));


            System.Data.DataRow drCurrencyExchangerates;

            //set the correct row that contains valid data
            int r = 2;
            
            // r is the array row being read, starting just after the header; i counts rows already
            // passed, so r = 2 + i advances one row per loop.
            int i = 0;
            
            // GetLength(0) is the row count, which equals the last valid row index because the
            // array starts at 1.
            int maxRows = rangeValueStringCurrencyExchangerates.GetLength(0);

            // The catch rethrows unchanged, so a conversion failure on any data row leaves this
            // method as an exception rather than a null result, and importCurrencyExchangerates
            // does not catch it either.
            try
            {
                //Lees de data nu uit en breng het over naar het "virtual file"
                while (maxRows >= r)
                {
                    //Ensure data is there
                    if (rangeValueStringCurrencyExchangerates.GetValue(r, 1) != null
                        && rangeValueStringCurrencyExchangerates.GetValue(r, 2) != null
                        && rangeValueStringCurrencyExchangerates.GetValue(r, 3) != null)
                    {

                        // Rows missing any of the first three cells are skipped silently and do
                        // not appear in the table.
                        drCurrencyExchangerates = dtValuetableCurrecyExchangerates.NewRow();

                       //lees de waardes uit
                        strSwift = rangeValueStringCurrencyExchangerates.GetValue(r, 1).ToString();
                       
                        strcurrency = rangeValueStringCurrencyExchangerates.GetValue(r, 2).ToString();
                        
                        // The fourth spreadsheet column is read as an OLE Automation date serial,
                        // so it must hold a numeric Excel date; an empty cell or a sheet without a
                        // fourth column converts to 0 and yields 30 Dec 1899, and text that is not
                        // a number throws out of this method.
                        iExchangerate = System.Convert.ToDouble(rangeValueStringCurrencyExchangerates.GetValue(r, 3));
                       
                        dDate = DateTime.FromOADate(System.Convert.ToDouble(rangeValueStringCurrencyExchangerates.GetUpperBound(1) >= 4 ? rangeValueStringCurrencyExchangerates.GetValue(r, 4) : null));
 
                       //Copieer de uitgelezen waardes naar de desbetreffende kolom
                        drCurrencyExchangerates["swiftcode"] = strSwift;
                       
                        drCurrencyExchangerates["currency"] =  strcurrency;
                       
                        drCurrencyExchangerates["exchangerate"] =  iExchangerate;
                       
                        drCurrencyExchangerates["date"] =  dDate;


                        // ExcelRow keeps the array row index, which is the row within the used
                        // range, counting the header as 1.
                        drCurrencyExchangerates["ExcelRow"] = r;

                  
                       //Toevoegen aan de data tabel
                        dtValuetableCurrecyExchangerates.Rows.Add(drCurrencyExchangerates);
                    }


                    i++;

                    r = 2 + i;

                }

                return dtValuetableCurrecyExchangerates;

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Opens the file in a new Excel instance, copies the active sheet's used range through
        /// Value2, closes the workbook without saving and quits Excel. Value2 returns dates as
        /// serial numbers, which is why the import turns them back with FromOADate. On any
        /// exception, valueArray is returned as it stood: null if the failure came before Value2
        /// was read, the array if it came after.
        /// </summary>
        public Object[,] ExcelScanSpreadsheets(string thisFileName)
        {
            Object[,] valueArray = null;

            try
            {
                
               var excel = new Microsoft.Office.Interop.Excel.ApplicationClass();

                
                var excelworkbook = excel.Workbooks.Open(thisFileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                Worksheet excelsheet = (Worksheet)excelworkbook.ActiveSheet;
                var excelcells = excelsheet.UsedRange;

                // The cast needs a used range of more than one cell; a single-cell range yields a
                // scalar, the cast throws, and the method returns null.
                valueArray = (object[,])excelcells.Value2;
        
                
                //"Release" the workbook
                excelworkbook.Close(false, thisFileName, null);
                if (Marshal.IsComObject(excelworkbook)) Marshal.ReleaseComObject(excelworkbook);

               //Release" the server
                excel.Quit();
                
                
                return valueArray;
            }

            catch
            {
                return valueArray;
            }
        }


        /// <summary>
        /// Asks BOFunctions.CheckAndReportInvalidChars for offending characters in pString. Any
        /// non-empty result sets mHasErrors and logs a warning naming the characters, the text and
        /// pDescription; this method only sets mHasErrors and never clears it.
        /// </summary>
        public void CheckStringOnInvalidChars(string pString, string pDescription)
        {
            string fError = BOFunctions.CheckAndReportInvalidChars(pString);
            if (!fError.Equals(String.Empty))
            {
                mHasErrors = true;
                AddToActiveLog("Warning, character(s) '" + fError + "' " +
                                "in text '" + pString + "' " +
                                "is not a valid SAP character. " +
                                "In '" + pDescription + "'.");
            }
        }

        /// <summary>
        /// Writes a 0-indexed block data[row, column] into the sheet starting at 1-based (RowIndex,
        /// ColumnIndex), with 0 treated as 1. Any sheet column receiving a string that starts with
        /// '=' first gets the text number format "@", so Excel stores the value as text instead of
        /// evaluating it as a formula.
        /// </summary>
        private void SetRangeValue(int ColumnIndex, int RowIndex, _Worksheet sheet, Object[,] data)
        {
            if (ColumnIndex == 0) ColumnIndex = 1;
            if (RowIndex == 0) RowIndex = 1;

            int X = data.GetLength(0);
            int Y = data.GetLength(1);

            for (int y = 0; y < Y; y++)
            {
                bool Formula = false;

                for (int x = 0; x < X && !Formula; x++)
                {
                    // The cast requires every non-null cell to be a string, or it throws
                    // InvalidCastException; the inner loop stops at the first formula-like cell in
                    // the column.
                    Formula |= data[x, y] != null && ((string)data[x, y]).Length > 0 && ((string)data[x, y])[0] == '=';
                }

                if (Formula)
                {
                    ((Range)sheet.Columns[ColumnIndex + y, Type.Missing]).NumberFormat = "@";
                }
            }

            // Example: RowIndex 0, ColumnIndex 3 and a 2 by 4 array give rows 1 to 2 and columns 3
            // to 6, which is C1:F2, and the whole array is assigned in one Value2 call.
            Range range = sheet.get_Range(sheet.Cells[RowIndex, ColumnIndex], sheet.Cells[RowIndex + X - 1, ColumnIndex + Y - 1]);
            range.Value2 = data;
        }

    }
}

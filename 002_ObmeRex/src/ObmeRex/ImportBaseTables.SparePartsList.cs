/*
 * Imports a spare-parts spreadsheet into the spare-part and supplier tables. It writes a log next
 * to the file and raises progress and decision events for the UI. importSparePartsList drives the
 * run: ImportSparePartsList reads the sheet into a DataTable with one column per sheet column plus
 * the sheet row number, and each row is then validated, turned into an SP object and handed to
 * ImportSave, which either inserts a new part or updates an existing one. fixPrice normalises the
 * price text before it is parsed. CurrentBuild.IsAdvisorBuild changes the expected columns, the
 * header checks, the validation rules and the duplicate handling, and ActiveLog is created at the
 * start of each import and used by all of these methods.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using Espir_Data;
using Espir_Properties;

using Rentetix.Loggers;

namespace ObmeRex
{
    /// <summary>
    /// This class handles the import of baseTables.
    /// </summary>
    public partial class ImportBaseTables:BaseBus
    {
        /// <summary>
        /// Import data from spareparts excelsheet
        /// </summary>
        /// <param name="path">The file's path</param>
        public string importSparePartsList(string path)
        {
            DateTime startTime = DateTime.Now;
            
            // These buffers are declared outside the row loop, so a buffer that is not read for
            // the current build keeps its value across rows. In non-advisor builds advArtNo,
            // orderingInfo, minstock, emergencystock and advSupplierCode are never assigned, so
            // they stay empty for every row.
            string desc = string.Empty;

            string manufact = string.Empty;

            string manufactNumb = string.Empty;
			
            string supplier = string.Empty;

            string uom = string.Empty;

            string orderno = string.Empty;

            string currency = string.Empty;

            string advArtNo = string.Empty;

            string hazard = string.Empty;

            string shelfLife = string.Empty;

            string dimension = string.Empty;

            string info = string.Empty;

            string orderingInfo = string.Empty;

            string supplierCode = string.Empty;

            string advSupplierCode = string.Empty;

            string deliveryTime = string.Empty;

            string minstock = string.Empty;
            string emergencystock = string.Empty;
            string material = string.Empty;
            string errorMessage = string.Empty;

            // strCount counts rows that were skipped for any reason, and strRowsRead counts rows
            // handed to ImportSave. Each row that completes an iteration adds one to exactly one
            // of them.
            long strCount = 0;
            long strRowsRead = 0;

            // Any log left by an earlier import of the same file is removed first. For a path
            // "parts.xls" the log file is "parts.xls.log".
            if (System.IO.File.Exists(path + ".log"))
            {
                System.IO.File.Delete(path + ".log");
            }

            // LogFileLocation of this logger is what the method returns, both after a header
            // failure and after a full run.
            ActiveLog = new FileLogger(path + ".log");

            AddToActiveLog("Import spare parts");

            // The first event is sent in marquee mode with all maxima at 0, because the row count
            // is not known until the sheet has been read.
            ProgressEventArgs progressEvent = new ProgressEventArgs(string.Empty, //descrip0
                                                                    "Reading xls file...", //descrip1
                                                                    string.Empty, //descrip2
                                                                    0, //statusMax0
                                                                    0, //statusMax1
                                                                    0, //statusMax2
                                                                    0, //status0
                                                                    true); //Marque 

            //First raise event, because we need to show that ongoing actions
            RaiseProgressEvent(progressEvent);

            DecisionEventArgs importSparesXLSDecisionQuery;
            // ImportSparePartsList returns null only after it has already reported a header
            // problem through a decision event, so in that case only the log location is returned
            // and no summary dialog is shown.
            DataTable testTable = ImportSparePartsList(path);

            if (testTable == null)
                return ActiveLog.LogFileLocation;

            bool write_to_log;

            // Each iteration validates one table row. write_to_log marks the row as rejected. Once
            // it is set, later checks still log their own reasons, but the row is counted in
            // strCount and skipped before the unit and currency lookups and before saving.
            for (int i = 0; i < testTable.Rows.Count; i++)
            {
                write_to_log = false;

                // ExcelRow holds the sheet row number, which starts at 5 for the first data row.
                // Log lines and dialogs therefore name the row the user sees in the sheet, not the
                // table index i.
                string excelRow = testTable.Rows[i]["ExcelRow"].ToString().Trim();
                // The prefix "Line <ExcelRow>:" is set once per row and cleared before the closing
                // log entry.
                ActiveLog.Premessagestring = "Line " + excelRow + ":";

                // Status1 is set to i before the row is processed. It is raised to i+1 further
                // down only for rows that reach ImportSave.
                progressEvent.Descrip1 = "Processing entries: " +
                                         Convert.ToString(i + 1) + "/" + testTable.Rows.Count;
                progressEvent.Statusmax1 = testTable.Rows.Count;
                progressEvent.Status1 = i;
                RaiseProgressEvent(progressEvent);

                // These five fields are read here because the manufacturer pairing check and the
                // retired-code checks need them first. The build-specific block further down reads
                // them again from the same row, with the same values.
                manufact = testTable.Rows[i]["origmanufname"].ToString().Trim();
                manufactNumb = testTable.Rows[i]["origmanufpartno"].ToString().Trim();
                uom = testTable.Rows[i]["uom"].ToString().Trim();
                orderno = testTable.Rows[i]["equipmanpartno"].ToString().Trim();
                currency = testTable.Rows[i]["currency"].ToString().Trim();

                //Adding missing fields functionality
                if (manufact != string.Empty && manufactNumb == string.Empty)
                {
                    // The !write_to_log guards on the pairing and retired-code checks mean that at
                    // most one of these dialogs is raised per row: the one for the first check
                    // that fails.
                    if (!write_to_log)
                    {
                        AddToActiveLog("The excel file contains an Original Manufacturer Name in row " + excelRow + " without an Original Manufacturer Part No.");
                        errorMessage = "The spare part in row " + excelRow +
                                   " contains an Original Manufacturer Name and no Original Manufacturer Part No."
                                   + Environment.NewLine +
                                   "Each Original Manufacturer Name needs an Original Manufacturer Part No. This row is not imported.";
                        // The dialog offers only an OK button and its answer is not read. The row
                        // is rejected through write_to_log, not through the dialog.
                        importSparesXLSDecisionQuery = new DecisionEventArgs("Import spare parts list",
                                                                             errorMessage,
                                                                             DecisionEventArgs.CYButtons.OK);
                        RaiseDecisionEvent(importSparesXLSDecisionQuery);

                        write_to_log = true;
                    }
                }
                else if (manufact == string.Empty && manufactNumb != string.Empty)
                {
                    if (!write_to_log)
                    {
                        AddToActiveLog("The excel file contains an Original Manufacturer Part No. in row " + excelRow + " without an Original Manufacturer Name.");
                        errorMessage = "The spare part in row " + excelRow +
                                   " contains an Original Manufacturer Part No. and no Original Manufacturer Name."
                                   + Environment.NewLine +
                                   "Each Original Manufacturer Name needs an Original Manufacturer Part No. This row is not imported.";
                        importSparesXLSDecisionQuery = new DecisionEventArgs("Import spare parts list",
                                                                             errorMessage,
                                                                             DecisionEventArgs.CYButtons.OK);
                        RaiseDecisionEvent(importSparesXLSDecisionQuery);
                        write_to_log = true;
                    }
                }

                // Retired unit and currency codes are rejected only in non-advisor builds, and the
                // sheet has to be edited before such rows can import. "ROL" is checked both as a
                // unit code and, separately, as a currency code.
                if (!CurrentBuild.IsAdvisorBuild)
                {
                    // Check if Excel contains old UoMs BOX, DRM, PC, ROL and TON
                    if (uom == "BOX" || uom == "DRM" || uom == "PC" || uom == "ROL" || uom == "TON")
                    {
                        if (!write_to_log)
                        {
                            ActiveLog.LogMessage("Row " + excelRow + " of the excel file contains the old UoM '" + uom + "'.");

                            errorMessage = "The excel file contains the old Unit of Measure " + uom + ". "
                                        + Environment.NewLine + "To import the file this Unit of Measure (Excel row: " + excelRow + ") has to be changed into its new variant.";
                            importSparesXLSDecisionQuery = new DecisionEventArgs("Import spare parts list",
                                                                                 errorMessage,
                                                                                 DecisionEventArgs.CYButtons.OK);
                            RaiseDecisionEvent(importSparesXLSDecisionQuery);

                            write_to_log = true;
                        }
                    }

                    // Check if Excel contains old ISO Codes  ATS,BEF,DEM,ESP,FIM,FRF,GRD,IEP,ITL,LUF,NLG,PTE and ZRN
                    if (currency == "ATS" || currency == "BEF" || currency == "DEM" || currency == "ESP" || currency == "FIM" ||
                        currency == "FRF" || currency == "GRD" || currency == "IEP" || currency == "ITL" || currency == "LUF" ||
                        currency == "NLG" || currency == "PTE")
                    {
                        if (!write_to_log)
                        {
                            ActiveLog.LogMessage("Row " + excelRow + " of the excel file contains the old ISO code '" + currency + "'.");
                            errorMessage = "The excel file contain the old ISO code :" + currency + " , to import the file the ISO code and price has to be converted to 'EUR'.";

                            importSparesXLSDecisionQuery = new DecisionEventArgs("Import spare parts list",
                                                                                 errorMessage,
                                                                                 DecisionEventArgs.CYButtons.OK);

                            RaiseDecisionEvent(importSparesXLSDecisionQuery);

                            write_to_log = true;
                        }
                    }
                    else if (currency == "ZRN")
                    {
                        if (!write_to_log)
                        {
                            ActiveLog.LogMessage("Row " + excelRow + " of the excel file contains the old ISO code '" + currency + "'.");
                            errorMessage = "The excel file contain the old ISO code :" + currency + " , to import the file the ISO code and price has to be converted to 'CDF'.";
                            importSparesXLSDecisionQuery = new DecisionEventArgs("Import spare parts list",
                                                                                 errorMessage,
                                                                                 DecisionEventArgs.CYButtons.OK);
                            RaiseDecisionEvent(importSparesXLSDecisionQuery);

                            write_to_log = true;
                        }
                    }

                    // Check if Excel contains old ISO Codes ARP,BGL,BRR,YUN,CSK,MXP,PLZ,ROL and RUR
                    if (currency == "ARP" || currency == "BGL" || currency == "BRR" || currency == "YUN" || currency == "CSK" ||
                        currency == "MXP" || currency == "PLZ" || currency == "ROL" || currency == "RUR")
                    {
                        if (!write_to_log)
                        {
                            ActiveLog.LogMessage("Row " + excelRow + " of the excel file contains the old ISO code '" + currency + "'.");

                            errorMessage = "The excel file contains the old ISO code :" + currency + " , to import the file the ISO code has to be changed its new variant.";

                            importSparesXLSDecisionQuery = new DecisionEventArgs("Import spare parts list",
                                                                                 errorMessage,
                                                                                 DecisionEventArgs.CYButtons.OK);

                            RaiseDecisionEvent(importSparesXLSDecisionQuery);

                            write_to_log = true;
                        }
                    }
                }

                // Advisor builds read five more columns than non-advisor builds: articlenumber,
                // additionalinfoadvisor, minstock, emergencystock and suppliercode. Non-advisor
                // tables have placeholder columns at those positions, and they are not read here.
                // supplier receives the unit price text and supplierCode the supplier name, as the
                // column names show.
                if (CurrentBuild.IsAdvisorBuild)
                {
                    desc = testTable.Rows[i]["description"].ToString().Trim();
                    manufact = testTable.Rows[i]["origmanufname"].ToString().Trim();
                    manufactNumb = testTable.Rows[i]["origmanufpartno"].ToString().Trim();
                    advArtNo = testTable.Rows[i]["articlenumber"].ToString().Trim();
                    uom = testTable.Rows[i]["uom"].ToString().Trim();
                    dimension = testTable.Rows[i]["dimensions"].ToString().Trim();
                    hazard = testTable.Rows[i]["hazardous"].ToString().Trim();
                    shelfLife = testTable.Rows[i]["shelflife"].ToString().Trim();
                    orderno = testTable.Rows[i]["equipmanpartno"].ToString().Trim();
                    currency = testTable.Rows[i]["currency"].ToString().Trim();
                    supplier = testTable.Rows[i]["unitpricex1000"].ToString().Trim();
                    supplierCode = testTable.Rows[i]["suppliername"].ToString().Trim();
                    info = testTable.Rows[i]["additionalinfosupplier"].ToString().Trim();
                    orderingInfo = testTable.Rows[i]["additionalinfoadvisor"].ToString().Trim();
                    deliveryTime = testTable.Rows[i]["deliverytime"].ToString().Trim();
                    minstock = testTable.Rows[i]["minstock"].ToString().Trim();
                    material = testTable.Rows[i]["sparepartmaterial"].ToString().Trim();
                    emergencystock = testTable.Rows[i]["emergencystock"].ToString().Trim();
                    advSupplierCode = testTable.Rows[i]["suppliercode"].ToString().Trim();
                }
                else
                {
                    desc = testTable.Rows[i]["description"].ToString().Trim();
                    manufact = testTable.Rows[i]["origmanufname"].ToString().Trim();
                    manufactNumb = testTable.Rows[i]["origmanufpartno"].ToString().Trim();
                    uom = testTable.Rows[i]["uom"].ToString().Trim();
                    dimension = testTable.Rows[i]["dimensions"].ToString().Trim();
                    hazard = testTable.Rows[i]["hazardous"].ToString().Trim();
                    shelfLife = testTable.Rows[i]["shelflife"].ToString().Trim();
                    orderno = testTable.Rows[i]["equipmanpartno"].ToString().Trim();
                    currency = testTable.Rows[i]["currency"].ToString().Trim();
                    supplier = testTable.Rows[i]["unitpricex1000"].ToString().Trim();
                    supplierCode = testTable.Rows[i]["suppliername"].ToString().Trim();
                    info = testTable.Rows[i]["additionalinfosupplier"].ToString().Trim();
                    deliveryTime = testTable.Rows[i]["deliverytime"].ToString().Trim();
                    material = testTable.Rows[i]["sparepartmaterial"].ToString().Trim();
                }

                // mandatoryComment collects the names of all missing required fields so that one
                // log line lists them together. For example, a row with no delivery time and no
                // description logs "is not inserted. Delivery time Spare part description is
                // required."
                string mandatoryComment = string.Empty;

                if (deliveryTime.Length == 0)
                {
                    mandatoryComment = "Delivery time ";
                    write_to_log = true;
                }
                if (desc.Length == 0)
                {
                    mandatoryComment += "Spare part description ";
                    write_to_log = true;
                }
                if (orderno.Length == 0)
                {
                    mandatoryComment += "Supplier partnumber ";
                    write_to_log = true;
                }
                if (supplier.Length == 0)
                {
                    mandatoryComment += "Supplier price ";
                    write_to_log = true;
                }
                if (supplierCode.Length == 0)
                {
                    mandatoryComment += "Supplier name ";
                    write_to_log = true;
                }
                // The article number is required only in advisor builds, because non-advisor
                // builds never read it.
                if (CurrentBuild.IsAdvisorBuild && advArtNo.Length == 0)
                {
                    mandatoryComment += "Article Number ";
                    write_to_log = true;
                }

                // mandatoryComment is non-empty only when write_to_log was set together with it,
                // so this line is logged exactly when at least one required field is missing.
                if (write_to_log && mandatoryComment != string.Empty)
                {
                    AddToActiveLog("is not inserted. " +
                                    mandatoryComment + "is required.");
                }

                // Delivery time must parse as a double. An empty delivery time fails here as well,
                // so it also produces this message in addition to the missing-field line.
                double parsedDeliveryTime = 0.0;
                if (!double.TryParse(deliveryTime, out parsedDeliveryTime))
                {
                    ActiveLog.LogMessage("Delivery time is not a number: " + deliveryTime);
                    write_to_log = true;
                }
                // These limits apply in both builds: supplier part number, original manufacturer
                // part number and material up to 40 characters, price text up to 16 and supplier
                // name up to 30. Each excess is logged and rejects the row.
                if (orderno.Length > 40)
                {
                    AddToActiveLog("is not inserted. Supplier partnumber too long (max 40): " + orderno);
                    write_to_log = true;
                }

                if (manufactNumb.Length > 40)
                {
                    ActiveLog.LogMessage("is not inserted. Original manufact partnumber too long (max 40): " + manufactNumb);
                    write_to_log = true;
                }
                if (material.Length > 40)
                {
                    AddToActiveLog("is not inserted. Spare part material field too long (max 40): " + material);
                    write_to_log = true;
                }

                // The article number limit of 18 characters applies only in advisor builds.
                if (CurrentBuild.IsAdvisorBuild && advArtNo.Length > 18)
                {
                    AddToActiveLog(": is not inserted. Advisor article number too long (max 18): " + advArtNo);
                    write_to_log = true;
                }

                if (supplier.Length > 16)
                {
                    ActiveLog.LogMessage("is not inserted. Unit price x 1000 too long (max 16): " + supplier);
                    write_to_log = true;
                }
                if (supplierCode.Length > 30)
                {
                    ActiveLog.LogMessage("is not inserted. Supplier too long (max 30): " + supplierCode);
                    write_to_log = true;
                }
                // The further length limits and the in-sheet duplicate checks below apply only to
                // non-advisor builds.
                if (!CurrentBuild.IsAdvisorBuild)
                {
                    if (dimension.Length > 32)
                    {
                        ActiveLog.LogMessage("is not inserted. Dimensions too long (max 32): " + dimension);
                        write_to_log = true;
                    }

                    // A unit code of up to three characters passes here but must still be found in
                    // the unit table after validation.
                    if (uom.Length > 3)
                    {
                        ActiveLog.LogMessage("is not inserted. Unit of measurements too long (max 3): " + uom);
                        write_to_log = true;
                    }

                    if (hazard.Length > 40)
                    {
                        ActiveLog.LogMessage("is not inserted. Hazardous too long (max 40): " + hazard);
                        write_to_log = true;
                    }

                    if (shelfLife.Length > 18)
                    {
                        ActiveLog.LogMessage("is not inserted. Shelf Life too long (max 18): " + shelfLife);
                        write_to_log = true;
                    }
                    if (currency.Length > 30)
                    {
                        ActiveLog.LogMessage("is not inserted. Currency too long (max 3): " + currency);
                        write_to_log = true;
                    }

                    if (info.Length > 60)
                    {
                        ActiveLog.LogMessage("is not inserted. Additional Information too long (max 60): " + info);
                        write_to_log = true;
                    }
                    // Together with the numeric check above, non-advisor delivery times must be
                    // numbers of at most three characters. For example, "12" and "2.5" pass, while
                    // "1000" is rejected.
                    if (deliveryTime.Length > 3)
                    {
                        ActiveLog.LogMessage("is not inserted. Delivery too long (max 3): " + deliveryTime);
                        write_to_log = true;
                    }

                    // Duplicates are detected within the sheet itself. Select returns every row
                    // with the same value, including the current one, so more than one match means
                    // another row shares the value, and each of those rows is rejected. Single
                    // quotes are doubled to keep the filter expression valid, so O'Brien becomes
                    // 'O''Brien'.
                    string checkduplicate = manufactNumb;
                    if (checkduplicate != string.Empty)
                    {
                        // This check is skipped for rows that are already rejected, so its dialog
                        // appears only for rows that had passed every earlier check.
                        if (testTable.Select("[origmanufpartno] = '" + checkduplicate.Replace("'", "''") + "'").Length > 1 && !write_to_log)
                        {
                            ActiveLog.LogMessage("The excel file contains Original Manufacturer Part No.  & testArray2(q) &  more then once.");
                            errorMessage = "The Original Manufacturer Part No. in row :" + excelRow +
                                       " of the excel form contains a duplicate part number." + Environment.NewLine +
                                       "The spare parts cannot be inserted unless all Part numbers are unique. " + Environment.NewLine +
                                       "This row is not imported.";
                            importSparesXLSDecisionQuery = new DecisionEventArgs("Import spare parts list", errorMessage, DecisionEventArgs.CYButtons.OK);

                            ActiveLog.LogMessage("The excel file contains Original Manufacturer Part No.  & testArray2(q) &  more then once.");

                            RaiseDecisionEvent(importSparesXLSDecisionQuery);

                            write_to_log = true;
                        }
                    }
                    // Unlike the manufacturer check, this check also runs for rows that are
                    // already rejected, so it can raise a dialog for them as well. Rows with an
                    // empty supplier part number all match one another here.
                    checkduplicate = orderno;
                    if (testTable.Select("[equipmanpartno] = '" + checkduplicate.Replace("'", "''") + "'").Length > 1)
                    {
                        errorMessage = "The Equip Man Part No. in row :" + excelRow +
                                   " of the excel form contains a duplicate part number." + Environment.NewLine +
                                   "The spare parts cannot be inserted unless all Part numbers are unique. " + Environment.NewLine +
                                   "This row is not imported.";

                        importSparesXLSDecisionQuery = new DecisionEventArgs("Import spare parts list", errorMessage, DecisionEventArgs.CYButtons.OK);

                        RaiseDecisionEvent(importSparesXLSDecisionQuery);

                        ActiveLog.LogMessage("The Equip Man Part No. in row :" + excelRow +
                                   " of the excel form contains a duplicate part number. The spare parts cannot be inserted unless all Part numbers are unique. ");

                        write_to_log = true;
                    }
                }
                // Rejected rows stop here. Unit and currency lookups, price parsing and saving
                // happen only for rows that passed every check above.
                if (write_to_log)
                {
                    strCount++;
                    continue;
                }

                bool UoMcheck = false;
                // The unit table is fetched again for each row that reaches this point. A true
                // result from CheckDuplicateRows for the MEASURECODE column is taken as the unit
                // being known; otherwise the row is logged as invalid and skipped.
                DataTable baseUoM = baseTableBus.GetUnitsOfMeasure();
                if (BOFunctions.CheckDuplicateRows(baseUoM, "MEASURECODE", uom))
                {
                    UoMcheck = true;
                }

                if (!UoMcheck)
                {
                    AddToActiveLog("is not inserted. Invalid unit of measurement.");
                    strCount++;
                    continue;
                }

                bool isocodecheck = false;
                // The currency must likewise match the ISOCODE column of a copy of
                // baseTables.Currency. A failed match logs "Invalid currency" and skips the row.
                DataTable baseIsocode = baseTables.Currency.Copy();
                if (BOFunctions.CheckDuplicateRows(baseIsocode, "ISOCODE", currency))
                {
                    isocodecheck = true;
                }
                if (!isocodecheck)
                {
                    AddToActiveLog("is not inserted. Invalid currency.");
                    strCount++;
                    continue;
                }

                // LeadTime is the delivery time multiplied by 7, so "4" gives 28. A value such as
                // "2.5" passed the double check but fails Int32.TryParse, which leaves LeadTime at
                // 0 while SupplDelivTime keeps the text.
                int numDeliveryTime = 0;

                if (Int32.TryParse(deliveryTime, out numDeliveryTime))
                    numDeliveryTime *= 7;

                double dblSupplier;
                // fixPrice returns 0 when the price text cannot be parsed, and this is only
                // logged: the row is still imported with a price of 0. fixPrice depends only on
                // its argument, so the second call yields the same value.
                if ((dblSupplier = fixPrice(supplier)) == 0)
                {
                    AddToActiveLog("error occured at parsing string to double at " + supplier);

                }
                dblSupplier = fixPrice(supplier);

                // An SP holds the spare-part record and its supplier record, and ImportSave saves
                // them together.
                SP currentSP = new SP();
                currentSP.SpareParts.SpareDescr = desc;
                currentSP.SpareParts.Manufact = manufact;
                // ImportSave uses these cleaned forms of the manufacturer name and part number to
                // look up an existing part.
                currentSP.SpareParts.ManufactClean = BOFunctions.CleanMask(currentSP.SpareParts.Manufact, -1);
                currentSP.SpareParts.ManuFactOrderNo = manufactNumb;
                currentSP.SpareParts.ManufactOrderNoClean = BOFunctions.CleanMask(currentSP.SpareParts.ManuFactOrderNo, -1);
                currentSP.SpareParts.AdvArtNo = advArtNo;
                currentSP.SpareParts.Dimension = dimension;
                currentSP.SpareParts.ShelfLife = shelfLife;
                currentSP.SpareParts.Hazardous = hazard;
                currentSP.SpareParts.Measure = uom;
                currentSP.SpareParts.SparepartMaterial = material;
                // An empty stock field is stored as null. A non-empty value that is not an integer
                // is stored as 0, because Int32.TryParse sets its output to 0 on failure. In
                // non-advisor builds both stock fields are always null.
                if (minstock != string.Empty)
                {
                    int minInt;
                    Int32.TryParse(minstock, out minInt);
                    currentSP.SpareParts.MinimalStock = minInt;
                }
                else
                {
                    currentSP.SpareParts.MinimalStock = null;
                }
                if (emergencystock != string.Empty)
                {
                    int emergencyInt;
                    Int32.TryParse(emergencystock, out emergencyInt);
                    currentSP.SpareParts.EmergencyStock = emergencyInt;
                }
                else
                {
                    currentSP.SpareParts.EmergencyStock = null;
                }

                currentSP.SpareParts.Userdef1 = info;
                currentSP.SpareParts.Userdef2 = orderingInfo;

                // Each imported supplier entry is dated with the day of the import.
                currentSP.SpareSupplier.SupplDate = DateTime.Today;
                currentSP.SpareSupplier.SupplOrderNumb = orderno;
                // The price is the fixPrice result, which is 0 when the price text could not be
                // parsed.
                currentSP.SpareSupplier.SupplPrice = dblSupplier;
                currentSP.SpareSupplier.SupplDelivTime = deliveryTime;
                currentSP.SpareSupplier.LeadTime = numDeliveryTime;
                currentSP.SpareSupplier.LeadTimeType = "Weeks";
                currentSP.SpareSupplier.Currency = currency;
                // CompanyID is the value ProcessCompany returns for the supplier name and the
                // advisor supplier code. The supplier code is always empty in non-advisor builds.
                currentSP.SpareSupplier.CompanyID = baseTableBus.ProcessCompany(supplierCode, null, null, null,
                                                                                 null, null, null, null, null, null, advSupplierCode);


                currentSP.SpareSupplier.SupplOrderNumbClean = BOFunctions.CleanMask(currentSP.SpareSupplier.SupplOrderNumb,
                                                                                    -1);

                // This second update marks the row as done and switches the progress display from
                // marquee to a determinate bar.
                progressEvent.Descrip1 = "Processing entries: " +
                    Convert.ToString(i + 1) + "/" + testTable.Rows.Count;
                progressEvent.Marque = false;
                progressEvent.Statusmax1 = testTable.Rows.Count;
                progressEvent.Status1 = i + 1;
                RaiseProgressEvent(progressEvent);

                // ImportSave catches and logs all of its own exceptions, so a failed save is still
                // counted in strRowsRead.
                ImportSave(currentSP);

                strRowsRead++;
            }

            // Clearing the prefix keeps the closing entry from being tagged with the last row's
            // number.
            ActiveLog.Premessagestring = string.Empty;
            AddToActiveLog("End of Log-File.");

            progressEvent.Descrip1 = "Finished importing spare parts list.";
            RaiseProgressEvent(progressEvent);

            // The table is no longer needed once the loop has finished, because the summary uses
            // only the two counters.
            testTable.Dispose();

            // The final dialog reports both counters. Its icon is Information when no row was
            // skipped and Warning when at least one was.
            errorMessage = "Spare parts import completed." + Environment.NewLine
                           + Environment.NewLine
                           + "Rows read from file:      " + strRowsRead + Environment.NewLine
                           + "Not imported:  " + strCount;

            if (0 == strCount)
            {
                importSparesXLSDecisionQuery = new DecisionEventArgs("Import spare parts list", errorMessage, DecisionEventArgs.CYButtons.OK, DecisionEventArgs.CYIcons.Information);
            }
            else
            {
                importSparesXLSDecisionQuery = new DecisionEventArgs("Import spare parts list", errorMessage, DecisionEventArgs.CYButtons.OK, DecisionEventArgs.CYIcons.Warning);
            }

            RaiseDecisionEvent(importSparesXLSDecisionQuery);

            return ActiveLog.LogFileLocation;
        }

        /// <summary>
        /// Change string to double and round to print.
        /// </summary>
        /// <param name="strunitpricex1000">The string unitpric1000.</param>
        /// <returns></returns>
        private double fixPrice(string strunitpricex1000)
        {

            strunitpricex1000.Replace(".", ",");
            double returnThis;
            // Only the last three characters are examined for a comma, which is then treated as
            // the decimal separator. For example, "1234,50" has the tail ",50", which becomes
            // ".50", and the rebuilt text is "1234.50".
            int tailStart = Math.Max(0, strunitpricex1000.Length - 3);
            string tempString = strunitpricex1000.Substring(tailStart);
            if (tempString.Contains(","))
            {
                int numCommas = 0;
                for (int i = 0; i < tempString.Length; i++)
                {
                    if (tempString[i].Equals(","))
                    {
                        numCommas++;
                    }
                    if (numCommas > 1)
                        return 0;
                }

                string numberstring = string.Empty;
                numberstring = tempString.Replace(",", ".");
                StringBuilder sb = new StringBuilder();
                sb.Append(strunitpricex1000.Remove(tailStart));
                sb.Append(numberstring);
                strunitpricex1000 = sb.ToString();
            }
            // Any remaining commas are removed as thousands separators. For example, "1,234" has
            // no comma in its tail "234" and becomes "1234".
            strunitpricex1000 = strunitpricex1000.Replace(",", "");
            // The text is parsed with the current culture. If parsing fails, TryParse leaves 0 in
            // returnThis, and that is what the caller sees as the failure value.
            double.TryParse(strunitpricex1000, out returnThis);
            return returnThis;
        }

        /// <summary>
        /// Imports the spare part list.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        private DataTable ImportSparePartsList(string path)
        {
            string completeFilePath = path;

            DataTable mySheet;
            // ExcelScanSpreadsheets returns the cells as a two-dimensional Array read with
            // GetValue(row, column). Header texts are expected in row 2 and data starts at row 5.
            Array excelSheets = ExcelScanSpreadsheets(completeFilePath);

            try
            {
                // Advisor sheets must carry the expected header texts in row 2, compared after
                // trimming and lower-casing: column 2, column 3, column 17 and column 19. Each
                // mismatch logs "Import file is corrupt", raises a dialog and returns null.
                // Non-advisor sheets are not checked.
                if (CurrentBuild.IsAdvisorBuild)
                {
                    // header name must be exact
                    if ((excelSheets.GetValue(2, 2).ToString().Trim().ToLowerInvariant() != "orig manuf. name" ||
                        excelSheets.GetValue(2, 3).ToString().Trim().ToLowerInvariant() != "orig man part no."))
                    {
                        AddToActiveLog("Import file is corrupt");
                        DecisionEventArgs importSparesXLSDecisionQuery =
                            new DecisionEventArgs("Import spare parts",
                            "Wrong or corrupt file or header format. Expecting 'orig manuf. name' and 'orig man part no.'.", DecisionEventArgs.CYButtons.OK);
                        RaiseDecisionEvent(importSparesXLSDecisionQuery);

                        return null;

                    }
                    // The checks run in this order and each returns on failure, so only the first
                    // wrong header is reported.
                    if (excelSheets.GetValue(2, 19).ToString().Trim().ToLowerInvariant() != "supplier code")
                    {
                        AddToActiveLog("Import file is corrupt");
                        DecisionEventArgs importSparesXLSDecisionQuery =
                            new DecisionEventArgs("Import spare parts",
                            "Wrong or corrupt file or header format. Expecting 'supplier code'.", DecisionEventArgs.CYButtons.OK);
                        RaiseDecisionEvent(importSparesXLSDecisionQuery);

                        return null;

                    }
                    if (excelSheets.GetValue(2, 17).ToString().Trim().ToLowerInvariant() != "material")
                    {
                        AddToActiveLog("Import file is corrupt");
                        DecisionEventArgs importSparesXLSDecisionQuery =
                            new DecisionEventArgs("Import spare parts",
                            "Wrong or corrupt file or header format. Expecting 'material'.", DecisionEventArgs.CYButtons.OK);
                        RaiseDecisionEvent(importSparesXLSDecisionQuery);

                        return null;
                    }
                }
            }
            catch
            {
                // An exception while reading the headers ends in this generic dialog and a null
                // result. This includes calling ToString on an empty cell, for which GetValue
                // returns null, and an index outside the array.
                DecisionEventArgs importSparesXLSDecisionQuery =
                    new DecisionEventArgs("Import spare parts",
                    "Wrong or corrupt file or header format.", DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(importSparesXLSDecisionQuery);

                return null;
            }

            // Sheet column n is copied into table column n-1, so the column order here must follow
            // the sheet. ExcelRow must stay last because the copy loop stops before it.
            if (CurrentBuild.IsAdvisorBuild)
            {
                mySheet = new DataTable();
                mySheet.Columns.Add("description");			// 1 spare part description
                mySheet.Columns.Add("origmanufname");		// 2 original manufacturer
                mySheet.Columns.Add("origmanufpartno");	// 3 original manufacturer part no
                mySheet.Columns.Add("articlenumber");		// 4 Article number (Advisor only)
                mySheet.Columns.Add("uom");				// 5 unit of measurements
                mySheet.Columns.Add("dimensions");			// 6 dimensions
                mySheet.Columns.Add("hazardous");			// 7 hazard
                mySheet.Columns.Add("shelflife");			// 8 Shelf life
                mySheet.Columns.Add("equipmanpartno");		// 9 our ordering number
                mySheet.Columns.Add("currency");			//10 supplier currency
                mySheet.Columns.Add("unitpricex1000");		//11 supplier - supplier price
                mySheet.Columns.Add("suppliername");		//12 supplier name
                mySheet.Columns.Add("additionalinfosupplier"); //13 additional info re supplier
                mySheet.Columns.Add("additionalinfoadvisor"); //14 additional info re order procedure
                mySheet.Columns.Add("deliverytime");		//15 delivery time
                mySheet.Columns.Add("minstock");			//16 min stock level
                mySheet.Columns.Add("sparepartmaterial");	//17 supplier - spare part material
                mySheet.Columns.Add("emergencystock");		//18 emergency stock level
                //19 supplier Code (Advisor only)
                mySheet.Columns.Add("suppliercode");
                //20 Excel row number
                mySheet.Columns.Add("ExcelRow", typeof(Int32));

            }
            else
            {
                // Non-advisor tables keep the same positions by using placeholder columns. They
                // have 17 data columns ending with material, so sheet columns 18 and 19 are not
                // copied.
                mySheet = new DataTable();
                mySheet.Columns.Add("description");
                mySheet.Columns.Add("origmanufname");
                mySheet.Columns.Add("origmanufpartno");

                mySheet.Columns.Add("notused"); // Was the 4th column "Article no"
                mySheet.Columns.Add("uom");
                mySheet.Columns.Add("dimensions");
                mySheet.Columns.Add("hazardous");
                mySheet.Columns.Add("shelflife");
                mySheet.Columns.Add("equipmanpartno");
                mySheet.Columns.Add("currency");

                mySheet.Columns.Add("unitpricex1000");
                mySheet.Columns.Add("suppliername");
                mySheet.Columns.Add("additionalinfosupplier");
                mySheet.Columns.Add("notused1"); // Additional Info Advisor
                mySheet.Columns.Add("deliverytime");
                mySheet.Columns.Add("notused2");  // Minstock
                mySheet.Columns.Add("sparepartmaterial");
                mySheet.Columns.Add("ExcelRow", typeof(Int32));
            }

            DataRow newRow;
            // rowLen is the sheet row being read. It starts at 5 and rises by one per pass, so it
            // always equals 5 + dtIndex.
            int rowLen = 5;
            int dtIndex = 0;

            // Rows are copied while rowLen is at most GetLength(0), the size of the first
            // dimension. Blank rows in that range are copied too, and the import loop later
            // rejects them for missing required fields.
            int length = excelSheets.GetLength(0);
            try
            {
                while (length >= rowLen)
                {
                    newRow = mySheet.NewRow();

                    // Empty cells are left unset, so they read back as DBNull and become empty
                    // strings when the import loop calls ToString and Trim.
                    for (int rowPos = 1; rowPos < mySheet.Columns.Count; rowPos++)
                    {
                        if (excelSheets.GetValue(rowLen, rowPos) != null)
                        {
                            newRow[(rowPos - 1)] = excelSheets.GetValue(rowLen, rowPos).ToString().Trim();
                        }
                    }
                    // Save row number for writing to import log file
                    newRow["ExcelRow"] = rowLen;
                    mySheet.Rows.Add(newRow);
                    dtIndex++;

                    // dtIndex counts the rows added so far, so the next pass reads the following
                    // sheet row.
                    rowLen = 5 + dtIndex;
                }

            }
            catch
            {
                throw;
            }

            return mySheet;
        }


        /// <summary>
        /// Imports the save.
        /// </summary>
        /// <param name="mySP">My sp.</param>
        public void ImportSave(SP mySP)
        {
            // SparePartNoCombiCheck decides the path by how many existing matches it returns. With
            // none, the part may be new. With one, the existing part and supplier entry are
            // updated. With more than one, the candidates are logged and a new part is inserted.
            try
            {
                System.Data.DataTable oldSpareChk = spBus.SparePartNoCombiCheck(mySP);
                if (oldSpareChk.Rows.Count == 0)
                {
                    // This branch is reached only when both the manufacturer name and the part
                    // number are empty, because the import loop rejects rows with just one of
                    // them. There is then no manufacturer key to match, so the part is always
                    // inserted, and advisor builds only log possible duplicates first.
                    if (mySP.SpareParts.Manufact == string.Empty && mySP.SpareParts.ManuFactOrderNo == string.Empty)
                    {
                        if (CurrentBuild.IsAdvisorBuild)
                        {
                            if (spBus.CheckSupplOrderNumb(mySP).Rows.Count != 0)
                            {
                                AddToActiveLog("Spare part with partnumber: " +
                                               mySP.SpareSupplier.SupplOrderNumb + " might be a duplicate.");

                            }
                            // The article number check is independent of the supplier part number
                            // check, so one row can log both warnings.
                            if (spBus.CheckArticleNumb(mySP).Rows.Count != 0)
                            {
                                AddToActiveLog("Spare part Article number: " +
                                               mySP.SpareParts.AdvArtNo + " might be a duplicate.");
                            }
                        }
                        // Both records are marked new and SupplSPIRID is reset. The part is saved
                        // first so that its returned SparepartID can be written into the supplier
                        // record before the supplier is saved.
                        mySP.SpareParts.IsNew = true;
                        mySP.SpareSupplier.IsNew = true;
                        mySP.SpareSupplier.SupplSPIRID = 0;
                        mySP.SpareSupplier.SparePartID = spBus.SaveSparePart(mySP.SpareParts).SparepartID;
                        spBus.SaveSpareSupplier(mySP.SpareSupplier, false);
                    }
                    else
                    {
                        // Existing parts are looked up by the cleaned manufacturer name and part
                        // number that the import loop set.
                        System.Data.DataTable oldSpare =
                            sparepartData.GetFullSparePartDataTable(
                                mySP.SpareParts.ManufactClean,
                                mySP.SpareParts.ManufactOrderNoClean);
                        if (oldSpare.Rows.Count == 0)
                        {
                            mySP.SpareParts.IsNew = true;
                            mySP.SpareSupplier.IsNew = true;
                            mySP.SpareSupplier.SupplSPIRID = 0;
                            mySP.SpareSupplier.SparePartID = spBus.SaveSparePart(mySP.SpareParts).SparepartID;
                            spBus.SaveSpareSupplier(mySP.SpareSupplier, false);
                        }
                        else if ((CurrentBuild.IsAdvisorBuild && oldSpare.Rows.Count >= 1) ||
                                 (!CurrentBuild.IsAdvisorBuild && oldSpare.Rows.Count > 1))
                        {
                            if (CurrentBuild.IsAdvisorBuild)
                            {
                                AddToActiveLog("Spare part with Original Part No: " +
                                               mySP.SpareParts.ManuFactOrderNo + " might be a duplicate.");
                            }
                            else
                            {
                                AddToActiveLog("Spare part with description: " + mySP.SpareParts.SpareDescr +
                                           " and Original Manufacturer Name :" +
                                           mySP.SpareParts.ManuFactOrderNo + " might be the same Manufacturer as below.");
                            }
                            foreach (DataRow row in oldSpare.Rows)
                            {
                                // Each candidate's description and manufacturer is logged under
                                // the warning so the user can compare them.
                                AddToActiveLog("Spare part description : " + row["SpareDescr"] + " Manufacturer " + row["Manufact"]);
                            }
                            mySP.SpareParts.IsNew = true;
                            mySP.SpareSupplier.IsNew = true;
                            mySP.SpareSupplier.SupplSPIRID = 0;
                            mySP.SpareSupplier.SparePartID = spBus.SaveSparePart(mySP.SpareParts).SparepartID;
                            spBus.SaveSpareSupplier(mySP.SpareSupplier, false);
                        }
                        else
                        {
                            // Exactly one match in a non-advisor build: the new values overwrite
                            // that part and its ID is kept. LogChangesSparePart runs before the
                            // save so it can compare the stored row with the new values.
                            int SparepartIDOld = Convert.ToInt32(oldSpare.Rows[0]["SparePartID"]);
                            mySP.SpareParts.SparepartID = SparepartIDOld;
                            LogChangesSparePart(oldSpare.Rows[0], mySP);
                            spBus.SaveSparePart(mySP.SpareParts);
                        }
                    }
                    // The insert branches above set SupplSPIRID to 0, so this save can only run
                    // after the single-match update branch, depending on the value SupplSPIRID
                    // holds there.
                    if (mySP.SpareSupplier.SupplSPIRID != 0)
                    {
                        spareSupplierData.SaveSpareSupplier(mySP.SpareSupplier, true);
                    }
                }
                else if (oldSpareChk.Rows.Count == 1)
                {
                    // Exactly one match: the part and its supplier entry are updated in place
                    // under the existing SparePartID.
                    int SpareID = Convert.ToInt32(oldSpareChk.Rows[0]["SparePartID"]);
                    mySP.SpareParts.SparepartID = SpareID;

                    DataTable spareTableOld =
                        sparepartData.GetFullSparePartDataTable(mySP.SpareParts.SparepartID);


                    // Both builds end with the supplier record from GetFullSpareSuppl(SpareID, 0),
                    // and its SpareSupplID becomes the key for the update.
                    Espir_Properties.SpareSupplier spareSupplOld = null;
                    double oldSupplSPIRID;
                    if (CurrentBuild.IsAdvisorBuild)
                    {
                        spareSupplOld = spareSupplierBus.GetFullSpareSuppl(SpareID, 0);
                        oldSupplSPIRID = spareSupplOld.SpareSupplID;
                    }
                    else
                    {
                        oldSupplSPIRID = Convert.ToInt32(oldSpareChk.Rows[0]["SpareSupplID"]);
                        spareSupplOld = spareSupplierBus.GetFullSpareSuppl(SpareID, 0);
                        oldSupplSPIRID = spareSupplOld.SpareSupplID;
                    }

                    // Changes are logged before each save, while spareTableOld and spareSupplOld
                    // still hold the stored values.
                    LogChangesSparePart(spareTableOld.Rows[0], mySP);
                    spBus.SaveSparePart(mySP.SpareParts);

                    LogChangesSpareSuppl(spareSupplOld, mySP.SpareSupplier);
                    // Copying the old SpareSupplID onto the incoming supplier record makes
                    // UpdateSpareSupplierImport change the existing entry rather than add a new
                    // one.
                    mySP.SpareSupplier.SpareSupplID = oldSupplSPIRID;

                    spareSupplierBus.UpdateSpareSupplierImport(mySP.SpareSupplier);
                }
                else if (oldSpareChk.Rows.Count > 1)
                {
                    if (CurrentBuild.IsAdvisorBuild)
                    {
                        AddToActiveLog("Spare part with Article No: " + mySP.SpareParts.AdvArtNo + " is recorded several times.");
                    }
                    else
                    {
                        // The supplier's company name is looked up only for the log line, and it
                        // stays empty if no company row is found for CompanyID.
                        string subname = string.Empty;
                        if (baseTableBus.getCompany(mySP.SpareSupplier.CompanyID).Rows.Count != 0)
                        {
                            subname = baseTableBus.getCompany(mySP.SpareSupplier.CompanyID).Rows[0]["Name"].ToString();
                        }
                        AddToActiveLog("Supplier " + subname + " with part number: "
                            + mySP.SpareSupplier.SupplOrderNumb + " might be the same as below.");
                    }

                    // Every existing match's supplier part number is logged under the warning.
                    foreach (DataRow row in oldSpareChk.Rows)
                    {
                        AddToActiveLog("Supplier part number: " + row["SupplOrderNumb"]);
                    }
                    // After the candidates are logged, a new part and supplier entry are inserted
                    // in the same way as in the other insert branches.
                    mySP.SpareParts.IsNew = true;
                    mySP.SpareSupplier.IsNew = true;
                    mySP.SpareSupplier.SupplSPIRID = 0;
                    mySP.SpareSupplier.SparePartID = spBus.SaveSparePart(mySP.SpareParts).SparepartID;
                    spBus.SaveSpareSupplier(mySP.SpareSupplier, false);
                }

            }
            catch (Exception ex)
            {
                AddToActiveLog("The spare part could not be saved: " + ex.Message);
            }
        }
    }
}

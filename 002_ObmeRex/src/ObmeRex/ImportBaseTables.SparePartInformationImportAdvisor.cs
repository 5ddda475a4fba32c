/*
 * Imports spare part information from a spreadsheet file into the stored spare parts, advices and
 * supplier records of one SPIR, writing a log file next to the input and returning its location.
 * The import method reads the file into a DataTable and first checks the whole file: every row
 * must carry the same SpirID, and that SPIR must be among the caller's SPIRs. It then walks the
 * rows and reads only the columns that the current role (mUserRole) may edit. It validates those
 * values, loads the matching records, copies the accepted values onto them and saves them.
 * Progress and decision events report to the UI along the way. For supplier and standardiser
 * roles, a changed SAP MM article number goes through CheckSAPMMArtNo, which may propagate it to
 * merged parts or refuse it and set SAPMMErrors.
 */
using System;
using Espir_Properties;
using Espir_Data;
using System.Data;
using System.IO;
using Rentetix.Loggers;
using System.Windows.Forms;
using System.Collections;
using Microsoft.VisualBasic.FileIO;
namespace ObmeRex
{
    public partial class ImportBaseTables : BaseBus
    {
        #region Import SpareParts from user

        #region Advisor

        /// <param name="dtUserSpirs">all spirs that are owned by current user</param>
        public string ImportSparePartInformation_Adv(string path, long pUserRoleCode, DataTable dtUserSpirs, string projectcode)
        {
            // RowsError counts rows that stopped the import, RowsOK counts rows saved, and
            // RowsMSError counts field-level problems where the row is still saved with the bad
            // field left out or cleared.
            int RowsError = 0;
            int RowsOK = 0;
            int RowsMSError = 0;

            // Receive the parsed EPC values for role 1; they serve only to test whether the text
            // is numeric and are not read afterwards.
            int SAPMinimal = 0;
            int SAPEmergency = 0;
            int SAPOrderQ = 0;

            mUserRole = pUserRoleCode;
            // Advisor flags: the stock flags say whether a parsed minimal or emergency stock may
            // be written, and bAdvisorOrderQ says whether the order quantity parsed as a number.
            bool bAdvisorOrderQ = false;
            bool bAdvisorMinSpaStockQ = true;
            bool bAdvisorEmSpaStockQ = true;

            string strSpirID = String.Empty;
            string strPartID = String.Empty;
            string strDimension = String.Empty;
            string strMaterial = String.Empty;
            string strHazardous = String.Empty;
            string strShellLife = String.Empty;
            string strUserDef1 = String.Empty;
            string strUserDef2 = String.Empty;
            string strPartIndi = String.Empty;
            string strMatGroup = String.Empty;

            string EPCArtNo = String.Empty;
            string SAPMMArtNo = String.Empty;

            string strMinimalStock = String.Empty;
            string strEmergencyStock = String.Empty;

            string EPCCom = String.Empty;
            string EPCInit = String.Empty;
            string EPCNorm = string.Empty;

            string AdvCom = String.Empty;
            string AdvInit = String.Empty;
            string AdvNorm = String.Empty;

            string strOrderQ = String.Empty;

            string spareCom = string.Empty;

            int tempSpirID;
            int tempPartID;

            // Nullable so that an empty cell can clear a stock value instead of leaving it
            // unchanged.
            int? tempMinimalStock = null;
            int? tempEmergencyStock = null;

            int tempSAPMinimalStock;
            int tempSAPEmergencyStock;
            int tempSAPOrderQ = 0;

            // Caches the last loaded SPIR across rows; because the file is limited to one SpirID,
            // the SPIR is normally fetched only once.
            Espir_Properties.Spir SpirPropertie = null;

            #region Define logging
            // Any log from an earlier import of the same file is removed first, so the returned
            // log holds only this run.
            if (File.Exists(path + ".log"))
            {
                File.Delete(path + ".log");
            }

            ActiveLog = new FileLogger(path + ".log");
            ActiveLog.LogMessage("Import spare part information");
            // Starts in marquee mode while the file is read; the row loop switches it to a counted
            // bar.
            ProgressEventArgs progressBar  = new ProgressEventArgs("", "Reading xls file...", "", 0, 0, 0, 0, true);
            RaiseProgressEvent(progressBar);
            #endregion

            DecisionEventArgs decisionArg;

            string logMessage = string.Empty;

            // Get Data Table - all xls rows
            DataTable dt = ImportSparePartInfoXLS_Advisor(path);
            // A null table means the reader rejected the file or its header, so the import ends
            // before any validation or saving.
            if (dt == null)
            {
                ActiveLog.LogMessage("Wrong or corrupt file or header format");
                return ActiveLog.LogFileLocation;
            }
            #region check if file contains SpirID of only one spir and if spir is selected for current user
            
            // Pre-check over the whole file before anything is saved, so a rejected file changes
            // nothing.
            string sSpirId_Check = string.Empty;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sSpirId_Check = dt.Rows[i]["strSpirID"].ToString().Trim();
                
                // Comparing each row with the next one is enough to detect more than one SPIR: for
                // SpirIDs 5, 5, 7 the check at i = 1 sees 5 != 7 and rejects the file. The last
                // row has no successor and is skipped by the first condition.
                if (i != dt.Rows.Count-1 && dt.Rows[i + 1]["strSpirID"].ToString().Trim() != dt.Rows[i]["strSpirID"].ToString().Trim())
                {
                    decisionArg = new DecisionEventArgs("Import spare part information", "The file contains spare part information of multiple spirs.\nThe file will not be imported.", DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(decisionArg);
                    ActiveLog.LogMessage("The file contains spare part information of multiple spirs. The file will not be imported.");
                    return ActiveLog.LogFileLocation;
                }
                // Non-numeric SpirIDs are skipped here; the main loop reports them as corrupt
                // rows.
                if (!int.TryParse(sSpirId_Check, out tempSpirID))
                    continue;
                // Builds a DataTable filter expression from the parsed integer, so only numeric
                // text ever reaches the expression.
                DataRow[] sel = dtUserSpirs.Select("SPIRID = " + tempSpirID);
              
             
                // The ownership failure is only written to the log; unlike the multiple-SPIR case,
                // no decision event is raised.
                if (sel.Length == 0)
                {
                    ActiveLog.LogMessage("The SPIR is not owned by the current user.");
                    return ActiveLog.LogFileLocation;
                }
            }
            #endregion
            // Loop rows
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Progress is reported before the row is validated, so a row that aborts the
                // import still shows as processed.
                progressBar.Descrip1 = "Processing entries: " + Convert.ToString(i + 1) + "/" + dt.Rows.Count;
                progressBar.Marque = false;
                progressBar.Status1 = i + 1;
                progressBar.Statusmax1 = dt.Rows.Count;
                RaiseProgressEvent(progressBar);
                
                strSpirID = dt.Rows[i]["strSpirID"].ToString().Trim();
                strPartID = dt.Rows[i]["strSparePartID"].ToString().Trim();
              
                
                // Each role reads a different column set; values from a role's branch are the only
                // ones that role later writes back. Variables are declared outside the loop, so
                // any field a branch does not set keeps its value from the previous row.
                if (mUserRole == 1)
                {  // EPC_contractor
                        strDimension = dt.Rows[i]["strDimension"].ToString().Trim();
                        strMaterial = dt.Rows[i]["strMaterial"].ToString().Trim();
                        strHazardous = dt.Rows[i]["strHazardous"].ToString().Trim();
                        strShellLife = dt.Rows[i]["strShellLife"].ToString().Trim();
                        strUserDef1 = dt.Rows[i]["strUserDef1"].ToString().Trim();
                        strUserDef2 = dt.Rows[i]["strUserDef2"].ToString().Trim();
                        strPartIndi = dt.Rows[i]["strSparePartIndicator"].ToString().Trim();
                        strMatGroup = dt.Rows[i]["strMaterialGroup"].ToString().Trim();

                        EPCCom = dt.Rows[i]["epcCommission"].ToString().Trim();
                        EPCInit = dt.Rows[i]["epcInitial"].ToString().Trim();
                        EPCNorm = dt.Rows[i]["epcNormalOperation"].ToString().Trim();

                        spareCom = dt.Rows[i]["SparePartReviewComments"].ToString().Trim();
                        
                }
                else if (mUserRole == 2)
                { // SUPPLIER
                        
                        strDimension = dt.Rows[i]["strDimension"].ToString().Trim();
                        strMaterial = dt.Rows[i]["strMaterial"].ToString().Trim();
                        strHazardous = dt.Rows[i]["strHazardous"].ToString().Trim();
                        strShellLife = dt.Rows[i]["strShellLife"].ToString().Trim();
                        strUserDef1 = dt.Rows[i]["strUserDef1"].ToString().Trim();
                        strUserDef2 = dt.Rows[i]["strUserDef2"].ToString().Trim();
                        strPartIndi = dt.Rows[i]["strSparePartIndicator"].ToString().Trim();
                        strMatGroup = dt.Rows[i]["strMaterialGroup"].ToString().Trim();

                        EPCArtNo = dt.Rows[i]["epcArticleNumber"].ToString().Trim();
                        // The SAP MM number is padded before the length checks, so those checks
                        // measure the padded form.
                        SAPMMArtNo = sparepartBus.AddZerosToSAPMMArtNo(dt.Rows[i]["sapMMArticleNumber"].ToString().Trim());

                        spareCom = dt.Rows[i]["SparePartReviewComments"].ToString().Trim();
                }
                else if (mUserRole == 3)
                {   // standardiser

                        strDimension = dt.Rows[i]["strDimension"].ToString().Trim();
                        strMaterial = dt.Rows[i]["strMaterial"].ToString().Trim();
                        strHazardous = dt.Rows[i]["strHazardous"].ToString().Trim();
                        strShellLife = dt.Rows[i]["strShellLife"].ToString().Trim();
                        strUserDef1 = dt.Rows[i]["strUserDef1"].ToString().Trim();
                        strUserDef2 = dt.Rows[i]["strUserDef2"].ToString().Trim();
                        strPartIndi = dt.Rows[i]["strSparePartIndicator"].ToString().Trim();
                        strMatGroup = dt.Rows[i]["strMaterialGroup"].ToString().Trim();

                        EPCArtNo = dt.Rows[i]["epcArticleNumber"].ToString().Trim();
                        SAPMMArtNo = sparepartBus.AddZerosToSAPMMArtNo(dt.Rows[i]["sapMMArticleNumber"].ToString().Trim());

                        spareCom = dt.Rows[i]["SparePartReviewComments"].ToString().Trim();
                }
                else if (mUserRole == 4)
                {
                    // Advisor (role 4) stock and advice values are kept as text here and parsed
                    // later, because empty and invalid cells are handled differently.
                    strMinimalStock = dt.Rows[i]["strMinimalStock"].ToString().Trim();
                    strEmergencyStock = dt.Rows[i]["strEmergencyStock"].ToString().Trim();

                    strPartIndi = dt.Rows[i]["strSparePartIndicator"].ToString().Trim();

                    strOrderQ = dt.Rows[i]["strOrderQ"].ToString().Trim();

                    AdvCom = dt.Rows[i]["strAdvCom"].ToString().Trim();
                    AdvInit = dt.Rows[i]["strAdvInit"].ToString().Trim();
                    AdvNorm = dt.Rows[i]["strAdvNorm"].ToString().Trim();

                    spareCom = dt.Rows[i]["SparePartReviewComments"].ToString().Trim();
                }
                else if (mUserRole == 6)
                {
                    strUserDef2 = dt.Rows[i]["strUserDef2"].ToString().Trim();
                    
                    strPartIndi = dt.Rows[i]["strSparePartIndicator"].ToString().Trim();
                    strMatGroup = dt.Rows[i]["strMaterialGroup"].ToString().Trim();

                    spareCom = dt.Rows[i]["SparePartReviewComments"].ToString().Trim();
                }
                // ExcelRow holds the sheet row number that log and dialog messages quote.
                string excelRow=dt.Rows[i]["ExcelRow"].ToString().Trim();

                // A bad SpirID or SparePartId ends the whole loop with break, not just this row.
                // Rows already saved stay saved, later rows are not processed, and RowsError can
                // therefore reach at most one.
                if (!int.TryParse(strSpirID, out tempSpirID))
                {
                    logMessage = "Row " + excelRow + " in import file is corrupt (SpirID is not numeric)";
                    decisionArg = new DecisionEventArgs("Import file corrupt", logMessage
                        , DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(decisionArg);
                    RowsError++;
                    ActiveLog.LogMessage("SpirID in row " + excelRow + " is not numeric (SpirID = " + strSpirID + ")");
                    break;
                }

                if (!int.TryParse(strPartID, out tempPartID))
                {
                    logMessage = "Row " + excelRow + " in import file is corrupt (SparePartId is not numeric)";
                    decisionArg = new DecisionEventArgs("Import file corrupt", logMessage
                        , DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(decisionArg);
                    RowsError++;
                    ActiveLog.LogMessage("SparePartId in row " + excelRow + " is not numeric (SparePartId = " + strPartID + ")");
                    break;
                }

                if (mUserRole == 1) // EPC
                {
                    // Invalid EPC values become empty strings, and those are written at the save
                    // step. For example, "abc" in epcCommission clears the stored EPCCom.
                    if (!int.TryParse(EPCCom, out SAPMinimal))
                    {
                        EPCCom = String.Empty;
                    }
                    if (!int.TryParse(EPCInit, out SAPEmergency))
                    {
                        EPCInit = String.Empty;
                    }
                    if (!int.TryParse(EPCNorm, out SAPOrderQ))
                    {
                        EPCNorm = String.Empty;
                    }
                }
                else if (mUserRole == 2)   //Supplier
                {
                    // An over-long SAP MM number is counted and logged but not cleared; the length
                    // check before CheckSAPMMArtNo then skips it, so the stored number stays as it
                    // was.
                    if (SAPMMArtNo.Trim().Length > 20)
                    {
                        AddToActiveLog("SAP MM article number too long (max 12 chars excluding 8 leading zeroes). Row: " + excelRow + ".");
                        RowsMSError++;
                    }

                    // An over-long EPC article number is cleared, so the second length check in
                    // the collect step finds it empty and stores an empty EPCArtNo.
                    if (EPCArtNo.Trim().Length > 20)
                    {
                        AddToActiveLog("EPC article number too long (max 20 chars). Row: " + excelRow + ".");
                        EPCArtNo = string.Empty;
                        RowsMSError++;
                    }
                }
                else if (mUserRole == 3)  //Standardiser
                {
                    if (SAPMMArtNo.Trim().Length > 20)
                    {
                        AddToActiveLog("SAP MM article number too long (max 12 chars excluding 8 leading zeroes). Row: " + excelRow + ".");
                        RowsMSError++;
                    }
                    if (EPCArtNo.Trim().Length > 20)
                    {
                        AddToActiveLog("EPC article number too long (max 20 chars). Row: " + excelRow + ".");
                        EPCArtNo = string.Empty;
                        RowsMSError++;
                    }
                }
                else if (mUserRole == 4) // Advisor
                {
                    // Reset on every row so that a parse failure in one row does not block stock
                    // updates in the next.
                    bAdvisorMinSpaStockQ = true;
                    bAdvisorEmSpaStockQ = true;
                    // Three outcomes per stock cell: an empty cell keeps the flag and sets null,
                    // which clears the stored stock; a non-numeric cell drops the flag, so the
                    // stored value stays untouched; a numeric cell is written. For example, ""
                    // clears the stock, "x" keeps it and "4" stores 4.
                    if (String.IsNullOrEmpty(strMinimalStock))
                    {
                        tempMinimalStock = null;
                    }
                    else if (!int.TryParse(strMinimalStock, out tempSAPMinimalStock))
                    {
                        AddToActiveLog("Minimal stock is not numeric. Row: " + excelRow + ".");
                        tempMinimalStock = null;
                        bAdvisorMinSpaStockQ = false;
                        RowsMSError++;
                    }
                    else
                    {
                        tempMinimalStock = tempSAPMinimalStock;
                    }

                    if (String.IsNullOrEmpty(strEmergencyStock))
                    {
                        tempEmergencyStock = null;
                    }
                    else if (!int.TryParse(strEmergencyStock, out tempSAPEmergencyStock))
                    {
                        AddToActiveLog("Emergency stock is not numeric. Row: " + excelRow + ".");
                        tempEmergencyStock = null;
                        bAdvisorEmSpaStockQ = false;
                        RowsMSError++;
                    }
                    else
                    {
                        tempEmergencyStock = tempSAPEmergencyStock;
                    }

                    // Advice is all-or-nothing. With ('3', '', '5') the row logs "Advice ignored"
                    // and all three strings become empty, and those empty strings are then saved,
                    // so the stored advice is cleared as well. The out values here are discarded.
                    if (!String.IsNullOrWhiteSpace(AdvCom) || !String.IsNullOrWhiteSpace(AdvInit) || !String.IsNullOrWhiteSpace(AdvNorm))
                    {
                        if (String.IsNullOrWhiteSpace(AdvCom) ||
                            !int.TryParse(AdvCom,out tempSAPMinimalStock) ||
                            String.IsNullOrWhiteSpace(AdvInit) ||
                            !int.TryParse(AdvInit, out tempSAPEmergencyStock) ||
                            String.IsNullOrWhiteSpace(AdvNorm) ||
                            !int.TryParse(AdvNorm, out tempSAPOrderQ))
                        {
                            AddToActiveLog("Advice ignored: not all three parts ('" + AdvCom + "','" + AdvInit + "','" + AdvNorm + "') were specified as valid numbers. Row: " + excelRow + ".");
                            RowsMSError++;
                            AdvCom = String.Empty;
                            AdvInit = String.Empty;
                            AdvNorm = String.Empty;
                        }
                    }
                    
                    // Must run after the advice check above, which also writes tempSAPOrderQ as an
                    // out parameter; parsing strOrderQ last makes the saved order quantity come
                    // from strOrderQ.
                    if (int.TryParse(strOrderQ, out tempSAPOrderQ))
                    {
                        bAdvisorOrderQ = true;
                    }
                    else
                    {
                        bAdvisorOrderQ = false;
                    }
                }

                // search for the spir
                if (SpirPropertie == null || SpirPropertie.SpirID != tempSpirID)
                {
                    SpirPropertie = spirBus.getFullSpir(tempSpirID);
                }

                if (SpirPropertie == null)
                {
                    logMessage = "SPIR in row " + excelRow + " not found in database (SPIRID = " + strSpirID + ")";
                    decisionArg = new DecisionEventArgs("Import file corrupt", logMessage
                        , DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(decisionArg);
                    RowsError++;
                    ActiveLog.LogMessage("SPIR in row " + excelRow + " not found in database (SPIRID = " + strSpirID + ")");
                    break;
                }


                #region search for spare part, advice and supplier

                Espir_Properties.Sparepart sparepart = null;
                Espir_Properties.SpareAdvice spareadv = null;
                Espir_Properties.SpareSupplier sparesupply = null;

                // The part is loaded by SparePartId, and the advice and supplier records by
                // SparePartId and SpirID together. Only a missing part or advice aborts the
                // import.
                sparepart = sparepartBus.GetFullSparepart(tempPartID);
                spareadv = spareAdviceBus.GetFullSpareAdvice(tempPartID, tempSpirID);
                sparesupply = spareSupplierBus.GetFullSpareSuppl(tempPartID, tempSpirID);

                if (sparepart == null || spareadv == null)
                {
                    logMessage = "Spare part in row " + excelRow + " not found in database (SparePartID = " + strPartID + ")";
                    decisionArg = new DecisionEventArgs("Import file corrupt", logMessage
                        , DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(decisionArg);
                    RowsError++;
                    ActiveLog.LogMessage("Spare part in row " + excelRow + " not found in database (SparePartID = " + strPartID + ")");
                    break;
                }

                #endregion 

                #region collect data
                // Roles 1 to 3 overwrite all descriptive fields, including with empty cells; the
                // review comment is also taken over.
                if (mUserRole == 1 || mUserRole == 2 || mUserRole == 3)
                {
                    sparepart.Dimension = strDimension;
                    sparepart.SparepartMaterial = strMaterial;
                    sparepart.Hazardous = strHazardous;
                    sparepart.ShelfLife = strShellLife;
                    sparepart.Userdef1 = strUserDef1;
                    sparepart.Userdef2 = strUserDef2;
                    
                    // The filter runs on a copy of the Material table. The first column of the
                    // first row whose GROUPCODE matches becomes the part's material; with no
                    // match, the current material is kept and an error is counted.
                    DataRow[] selMat = baseTables.Material.Copy().Select("GROUPCODE = '" + strMatGroup + "'");
                    if (selMat.Length != 0)
                    {
                        sparepart.Material = selMat[0].ItemArray[0].ToString();
                    }
                    else
                    {
                        ActiveLog.LogMessage("Material '" + strMatGroup + "' was not found in database and will not be saved.");
                        RowsMSError++;
                    }
                    spareadv.SpirSpareReviewComments = spareCom;
                  
                }

                // The type indicator is looked up by its Index column for roles 1 to 4; an unknown
                // indicator keeps the stored value.
                if (mUserRole == 1 || mUserRole == 2 || mUserRole == 3 || mUserRole == 4)
                {
                    DataRow[] selIndi = baseTables.TypeIndicator.Copy().Select("Index = '" + strPartIndi+ "'");
                    if (selIndi.Length != 0)
                    {
                        sparepart.TypeIndicator = selIndi[0].ItemArray[0].ToString();
                    }
                    else
                    {
                        ActiveLog.LogMessage("Spare Part Indicator '" + strPartIndi + "' was not found in database and will not be saved.");
                        RowsMSError++;
                    }
                }

                if (mUserRole == 1)// EPC_contractor
                {
                    spareadv.EPCCom = EPCCom;
                    spareadv.EPCInit = EPCInit;
                    spareadv.EPCNorm = EPCNorm;

                }
                else if (mUserRole == 4) // advisor
                {
                    
                    // A false flag means the cell was non-numeric, so the stored stock is left as
                    // it was.
                    if (bAdvisorMinSpaStockQ == true)
                        sparepart.MinimalStock = tempMinimalStock;

                    if (bAdvisorEmSpaStockQ == true)
                        sparepart.EmergencyStock = tempEmergencyStock;

                    spareadv.AdvCom = AdvCom;
                    spareadv.AdvInit = AdvInit;
                    spareadv.AdvNorm = AdvNorm;

                    // The order quantity is nulled whenever strOrderQ does not parse, including
                    // when the cell is empty.
                    if (bAdvisorOrderQ == true)
                        spareadv.OrderQnty = tempSAPOrderQ;
                    else
                        spareadv.OrderQnty = null;

                    spareadv.SpirSpareReviewComments = spareCom;
                }
                // Only supplier and standardiser rows may change the SAP MM and EPC article
                // numbers.
                if (mUserRole == 2 || mUserRole == 3)
                {
                    if (SAPMMArtNo.Trim().Length <= 20)
                    {
                        // SAPMMErrors is a shared flag that CheckSAPMMArtNo sets on failure. It is
                        // reset before each call so that an error counts only for this row.
                        SAPMMErrors = false;
                        
                        // CheckSAPMMArtNo always returns a padded number, either the new one or
                        // the old one when the change is refused, so assigning it is correct in
                        // both cases.
                        sparepart.SAPMMArtNo = CheckSAPMMArtNo(SAPMMArtNo, sparepart, projectcode);
                        if (SAPMMErrors)
                        {
                            RowsMSError++;
                        }
                    }
                    if (EPCArtNo.Trim().Length > 20)
                    {
                        AddToActiveLog("EPC article number too long (max 20 chars). Row: " + excelRow + ".");
                        EPCArtNo = string.Empty;
                        RowsMSError++;
                    }
                    else
                    {
                        sparesupply.EPCArtNo = EPCArtNo.Trim();
                    }
                }
                // Role 6 may edit only the second user-defined field, the indicator, the material
                // group and the review comment.
                if (mUserRole == 6)
                {   // all user
                    sparepart.Userdef2 = strUserDef2;

                    DataRow[] selIndi = baseTables.TypeIndicator.Copy().Select("Index = '" + strPartIndi + "'");
                    if (selIndi.Length != 0)
                    {
                        sparepart.TypeIndicator = selIndi[0].ItemArray[0].ToString();
                    }
                    else
                    {
                        ActiveLog.LogMessage("Spare Part Indicator '" + strPartIndi + "' was not found in database and will not be saved.");
                        RowsMSError++;
                    }

                    DataRow[] selMat = baseTables.Material.Copy().Select("GROUPCODE = '" + strMatGroup + "'");
                    if (selMat.Length != 0)
                    {
                        sparepart.Material = selMat[0].ItemArray[0].ToString();
                    }
                    else
                    {
                        ActiveLog.LogMessage("Material '" + strMatGroup + "' was not found in database and will not be saved.");
                        RowsMSError++;
                    }

                    spareadv.SpirSpareReviewComments = spareCom;
                }
                #endregion

                #region saving
                // All three records are saved for every row that got this far, whatever the role.
                // Field-level errors have already been handled by skipping or clearing those
                // fields.
                spBus.SaveSparePart(sparepart);
                spareAdviceBus.SaveSpareAdvice(spareadv);
                spareSupplierBus.SaveSpareSupplier(sparesupply, false);
                RowsOK++;
                #endregion

            }

            ActiveLog.LogMessage("Import SpareParts Information finished.");

            // The summary shows "Not Imported" as the count of aborting rows. Rows after an abort
            // are neither updated nor counted there, so read count minus updated count can exceed
            // it.
            logMessage = "SparePart information import completed." + Environment.NewLine + Environment.NewLine
                + "Rows read from file:      " + dt.Rows.Count + Environment.NewLine
                + "Rows updated:  " + RowsOK + Environment.NewLine
                + "Not Imported:  " + RowsError + Environment.NewLine;
            if (RowsMSError != 0)
                logMessage += "Encountered errors:  " + RowsMSError + Environment.NewLine;

            logMessage += Environment.NewLine + "Please see the log file for more information.";

            decisionArg = new DecisionEventArgs("Import spare part information", logMessage
                        , DecisionEventArgs.CYButtons.OK);
            RaiseDecisionEvent(decisionArg);


            dt.Dispose();

            return ActiveLog.LogFileLocation;
        }

        /// <summary>
        /// Decides which SAP MM article number a part ends up with and returns it padded. When the
        /// value changes, it also writes the new number to all parts merged through the same
        /// advisor article number in the project, unless a check refuses the change. Failures are
        /// logged and reported through SAPMMErrors.
        /// </summary>
        private string CheckSAPMMArtNo(string strNewSapMM, Sparepart sparepart, string projectcode)
        {
            // Determine old value and new value
            strNewSapMM = sparepartBus.RemoveLeadingZerosFromString(strNewSapMM);
            string strOldSapMM=sparepartBus.RemoveLeadingZerosFromString(sparepart.SAPMMArtNo);

            if (strNewSapMM == strOldSapMM)
                return sparepartBus.AddZerosToSAPMMArtNo(strOldSapMM);

            // error if sparepart has no article number
            if (sparepart.AdvArtNo == string.Empty)
            {
                // Merged parts are found through AdvArtNo, so without one the number cannot be
                // propagated and the old value is returned.
                ActiveLog.LogMessage("ERROR: Spare Part: " + sparepart.SpareDescr + " has no Article Number. The SAP MM Article Number cannot be updated if no Article Number is given.");
                SAPMMErrors = true;
                return sparepartBus.AddZerosToSAPMMArtNo(strOldSapMM);
            }

            // Get all spare parts with the same article number as the one to set the SAP MM Article Number for.
            SparePartList sparelist = new SparePartList();
            Espir_Properties.Spir spir;
            bool spirinOtherprojectQ = false;
            // Every part sharing this AdvArtNo is checked, across all projects. Parts whose SPIRs
            // stay within projectcode are collected in sparelist; parts with any SPIR elsewhere
            // are left out.
            SparePartList OtherSparesInAnotherProject = sparepartData.GetAllSparePartsWithThisArtNo(sparepart.AdvArtNo);
            foreach (Espir_Properties.Sparepart sp in OtherSparesInAnotherProject)
            {
                SpareAdviceList speadvlist = spareAdviceData.GetFullSpareAdviceList(sp.SparepartID);
                foreach (Espir_Properties.SpareAdvice speadv in speadvlist)
                {
                    // Advices with SpirID 0 are not tied to a SPIR and are skipped.
                    if (speadv.SpirID != 0)
                    {
                        spir = null;
                        spir = spirBus.getFullSpir(speadv.SpirID);
                        // The owner role description is looked up per SPIR; its third character is
                        // checked against E, S and R below.
                        spir.RoleDescr = baseTableBus.getUserDescr(spir.ProjectCode, spir.UserCode, spir.SpirID, false);
                        if (projectcode != spir.ProjectCode)
                        {
                            spirinOtherprojectQ = true;
                        }
                        // One SPIR whose owner is not an accepted role refuses the whole change,
                        // even if other parts already passed, and the old number is returned.
                        if (spir.RoleDescr == string.Empty || !(spir.RoleDescr.Substring(2, 1) == "E" || spir.RoleDescr.Substring(2, 1) == "S" || spir.RoleDescr.Substring(2, 1) == "R"))
                        {
                            string strLog = "ERROR: Spare part '" + sparepart.SpareDescr + "' is merged with a part in SPIR '" + spir.PurchaseOrder + " - " + spir.SpirDescrip + "', which is not owned by an EPC Contractor, Standardiser or Review Specialist. Please move the SPIR to a Standardiser to be able to change the SAP MM Article Number.";
                            ActiveLog.LogMessage(strLog);
                            SAPMMErrors = true;
                            return sparepartBus.AddZerosToSAPMMArtNo(strOldSapMM);
                        }
                    }
                }
                // The flag is reset after each part, so only parts that themselves have a SPIR in
                // another project are left out and warned about.
                if (spirinOtherprojectQ)
                {
                    string strLog = "WARNING: The spare part '" + sp.SpareDescr + "' in the following SPIR(s) could not be changed, since one or more SPIRs are located in other projects: ";
                    foreach (Espir_Properties.SpareAdvice speadv in speadvlist)
                    {
                        if (speadv.SpirID != 0)
                        {
                            spir = null;
                            spir = spirBus.getFullSpir(speadv.SpirID);
                            strLog += "SPIR: " + spir.PurchaseOrder + " - " + spir.SpirDescrip + "   ";
                        }
                    }
                    ActiveLog.LogMessage(strLog);
                    spirinOtherprojectQ = false;
                }
                else
                    sparelist.Add(sp);
            }
            // When every merged part lies partly in another project, nothing is updated and the
            // old number is kept.
            if (sparelist.Count == 0)
            {
                return sparepartBus.AddZerosToSAPMMArtNo(strOldSapMM);
            }

            // Search for spare parts already having SAP MM Article Number, but that are not merged
            if (strNewSapMM.Trim() != string.Empty)
            {
                ArrayList sametbl = new ArrayList();
                // The returned entries describe other places using the same SAP MM number; they
                // are joined with " and " into a single warning and do not stop the update.
                sametbl = sparepartBus.FindSAPMMInDatabase(sparepart.SparepartID, sparepart.AdvArtNo, sparepartBus.AddZerosToSAPMMArtNo(strNewSapMM), projectcode);
                if (sametbl.Count != 0)
                {
                    string message = "WARNING: SAP MM Article Number " + strNewSapMM + " for Spare Part: " + sparepart.SpareDescr + " is also used in ";
                    for (int i=0;i<sametbl.Count;i++)
                    {
                        if (i > 0) { message += " and "; }
                        message += sametbl[i].ToString();
                    }
                    message += ", however the parts are not merged. Please check if they should be merged.";
                    ActiveLog.LogMessage(message);
                }
            }

            // Update parts with same article number to have new SAP MM Article Number
            sparepartBus.UpdateSAPMMMergedPartsInProject(sparepart.SparepartID,sparepart.AdvArtNo,sparepartBus.AddZerosToSAPMMArtNo(strNewSapMM),projectcode);


            // One log line per updated part; an empty new number is logged as a deletion.
            foreach (Espir_Properties.Sparepart sp in sparelist)
            {
                if (strNewSapMM.Trim() != string.Empty)
                {
                    ActiveLog.LogMessage("Spare Part: " + sp.SpareDescr + " has been updated with SAP Material Master Article Number " + strNewSapMM + ".");
                }
                else
                {
                    ActiveLog.LogMessage("The SAP MM Article Number of Spare Part: " + sp.SpareDescr + " has been deleted.");
                }
            }
            return sparepartBus.AddZerosToSAPMMArtNo(strNewSapMM);
        }
        #endregion

        #endregion




    }
}

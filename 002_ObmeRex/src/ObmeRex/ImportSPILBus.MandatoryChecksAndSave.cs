/*
 * Validates cell values read from a SPIL file, settles purchase-order conflicts with the user and
 * then saves the SPIR, its equipment tree and spare parts. Each validation helper writes a coded
 * log entry and raises the error or warning count in both the general summary and the per-SPIR
 * summary passed by ref. Some helpers also set isErrorFoundSkipLoading. purchaseOrderUniqueness
 * returns 0, 1 or 2 to tell the caller to keep, overwrite or abort. saveSPIR then saves SpilSpir,
 * each equipment recursively through SaveEquipmentWithSpares and finally a history row whose
 * currency comes from the last spare saved. The header checks compare the first sheet row against
 * the configured header names.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Data; // for DataTable
using System.Diagnostics; // for FileVersionInfo
using Espir_Properties;
using Espir_Data;

using System.IO; // for File

using System.Reflection;

namespace ObmeRex
{
    /// <summary>
    /// A ImportSPILBus class
    /// </summary>
    public partial class ImportSPILBus : BaseBus
    {
        /// <summary>
        /// Reports an error when a mandatory integer cell is null, not an integer, or longer than
        /// pMaxLength after trimming. The checks run in that order and stop at the first failure,
        /// so each call logs at most one error. It does not set isErrorFoundSkipLoading, so the
        /// caller must act on the returned true. For example, " 12345 " with pMaxLength 4 parses,
        /// but its trimmed length is 5, so Error1052 is logged. The length counts a minus sign, so
        /// "-12" has length 3.
        /// </summary>
        private bool hasMandatoryNumberError(object pObjectToCheck, int pMaxLength, int pRowNumberWithError, string pColumnName, string objectType, string objectDescription, ref LogSummary pSpirLogSum, string pPurchaseOrder, string pDescription)
        {
            string Message;
            // The null test must come first, because the later checks call ToString on the value.
            if (pObjectToCheck == null)
            {
                Message = "Mandatory column '" + pColumnName + "' is empty. " + objectType + " data for '" + objectDescription + "' will not be imported.";
                writeToLog(objectType, pPurchaseOrder, pDescription, pRowNumberWithError, "Error1050", Message);
                generalInfoLogSummary.NumberOfErrors++;
                pSpirLogSum.NumberOfErrors++;
                return true;
            }

            int number = 0;
            if (!int.TryParse(pObjectToCheck.ToString().Trim(), out number))
            {
                Message = "Value in column '" + pColumnName + "' does not match an integer data type. " + objectType + " '" + objectDescription + "' will not be imported";
                writeToLog(objectType, pPurchaseOrder, pDescription, pRowNumberWithError, "Error1051", Message);
                generalInfoLogSummary.NumberOfErrors++;
                pSpirLogSum.NumberOfErrors++;
                return true;
            }

            if (pObjectToCheck.ToString().Trim().Length > pMaxLength)
            {
                Message = "Input value in column '" + pColumnName + "' exceeds maximum length of " + pMaxLength.ToString() + ". " + objectType + " '" + objectDescription + "' will not be imported.";
                writeToLog(objectType, pPurchaseOrder, pDescription, pRowNumberWithError, "Error1052", Message);
                generalInfoLogSummary.NumberOfErrors++;
                pSpirLogSum.NumberOfErrors++;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Parses a string into T by calling T's static TryParse through reflection, so it works
        /// for Int32, Double and similar types without overloads. On a failure it logs, counts the
        /// error, sets isErrorFoundSkipLoading and returns -1 as a marker value. For example,
        /// "12.5" with T = int fails to parse and returns -1. "007" with pMaxLength 2 parses but
        /// fails the length check and also returns -1.
        /// </summary>
        private T CheckMandatoryNumber<T>(string stringToCheck,
            int pMaxLength,
            int pRowNumberWithError,
            string pColumnName,
            string objectType,
            string objectDescription,
            ref LogSummary pSpirLogSum)
        {
            string Message;
            bool ret;
            // Kept boxed as an int, so the cast (T)k unboxes correctly only when T is Int32.
            object k = -1;
            Type t = typeof(T);
            // The second slot receives the out argument of TryParse and holds the parsed value
            // after the call.
            object[] ps = { stringToCheck, default(T) };
            // Passing a null target with BindingFlags.InvokeMethod calls the static
            // TryParse(string, out T) overload.
            ret = (bool)t.InvokeMember("TryParse", BindingFlags.InvokeMethod, null, null, ps);
            if (!ret)
            {
                Message = "Value in column '" + pColumnName + "' does not match the expected data type " + t.Name + ". " +
                          objectType + " data for '" + objectDescription + "' will not be imported";
                writeToLog(objectType, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, pRowNumberWithError, "Error1053", Message);
                generalInfoLogSummary.NumberOfErrors++;
                pSpirLogSum.NumberOfErrors++;
                isErrorFoundSkipLoading = true;
                if (t.Name == "Double")
                {
                    // A boxed double is needed here, because a boxed int -1 cannot be unboxed to
                    // double.
                    object f = -1.0;
                    return (T)f;
                }
                else if (t.Name == "Int32")
                {
                    return (T)k;
                }
            }
            // The length is measured on the untrimmed input, and this check runs even when parsing
            // succeeded.
            if (stringToCheck.Length > pMaxLength)
            {
                Message = "Input value in column '" + pColumnName + "' exceeds maximum length of " + pMaxLength.ToString() + ". " +
                          objectType + " data for '" + objectDescription + "' will not be imported.";
                writeToLog(objectType, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, pRowNumberWithError, "Error1052", Message);
                generalInfoLogSummary.NumberOfErrors++;
                pSpirLogSum.NumberOfErrors++;
                isErrorFoundSkipLoading = true;
                if (t.Name == "Double")
                {
                    object f = -1.0;
                    return (T)f;
                }
                return (T)k;
            }

            // Returns the value that TryParse wrote into the out slot.
            return (T)ps[1];
        }

        /// <summary>
        /// Checks a text cell for invalid characters, maximum length, minimum length and an
        /// optional pattern, and returns the value to store. An empty string return means the value
        /// was rejected, and isErrorFoundSkipLoading is then set. Invalid characters and over-long
        /// values only give warnings, and the value is still returned.
        /// </summary>
        private string CheckMandatoryString(string stringToCheck,
            int pMaxLength,
            int pMinLength,
            int pRowNumberWithError,
            string pColumnName,
            string objectType,
            string objectDescription, // eg 'AREA (15013452-248-01)'. Should only be substituted with the equipment model number when the equipment type is missing
            bool cutoff,
            ref LogSummary pSpirLogSum,
            System.Text.RegularExpressions.Regex regularExpression = null)
        {
            string Message;
            string ret = stringToCheck;
            // Only the warning depends on this result; ret still holds the unchanged input
            // afterwards.
            var invalidChars = BOFunctions.CheckAndReportInvalidChars(stringToCheck);
            if (!invalidChars.Equals(String.Empty))
            {
                Message = "One or more invalid character(s) '" + invalidChars + "' found in column '" + pColumnName + "'. These will be ignored and " + objectType + " data for '" +
                          objectDescription + "' will still be imported.";
                writeToLog(objectType, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, pRowNumberWithError, "Warning1151", Message);
                generalInfoLogSummary.NumberOfWarnings++;
                pSpirLogSum.NumberOfWarnings++;
            }

            // The over-long branch returns straight away, so the minimum-length and pattern checks
            // never run for such input.
            if (ret.Length > pMaxLength)
            {
                string theString = ret;
                if (cutoff)
                {
                    // Trims before cutting, so "  ABCDEFG " with pMaxLength 5 becomes "ABCDE". The
                    // Math.Min call keeps Substring in range when the trimmed text is already
                    // short enough.
                    ret = theString.Trim().Substring(0, Math.Min(theString.Trim().Length, pMaxLength));
                    Message = objectType + " data input value for '" + objectDescription + "' in column '" + pColumnName + "' is too long " +
                              "and will be truncated to the first " + pMaxLength.ToString() + " characters. Replacing original input value '" + theString + "' by '" + ret + "'.";
                    writeToLog(objectType, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, pRowNumberWithError, "Warning1150", Message);
                    generalInfoLogSummary.NumberOfWarnings++;
                    pSpirLogSum.NumberOfWarnings++;
                }
                else
                {
                    // When cutoff is false, the value is passed to BOFunctions.UniqueStringSmurfer
                    // with the maximum length instead of being cut. The log names this result as
                    // truncated and hashed.
                    ret = BOFunctions.UniqueStringSmurfer(theString, pMaxLength);
                    Message = objectType + " data input value for '" + objectDescription + "' in column '" + pColumnName + "' is too long " +
                              "and will be truncated and hashed to " + pMaxLength.ToString() + " characters. Replacing original input value '" + theString + "' by '" + ret + "'.";
                    writeToLog(objectType, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, pRowNumberWithError, "Warning1158", Message);
                    generalInfoLogSummary.NumberOfWarnings++;
                    pSpirLogSum.NumberOfWarnings++;
                }
                return ret;
            }

            // The length is measured untrimmed, so surrounding spaces count toward pMinLength.
            if (ret.Length < pMinLength)
            {
                Message = "Input value in column '" + pColumnName + "' is too short. Field must consist of at least " +
                          pMinLength + " characters. " + objectType + " data for '" + objectDescription + "' will not be imported.";
                writeToLog(objectType, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, pRowNumberWithError, "Error1054", Message);
                generalInfoLogSummary.NumberOfErrors++;
                pSpirLogSum.NumberOfErrors++;
                isErrorFoundSkipLoading = true;
                return String.Empty;
            }

            // The pattern is tested against the original input; ret is reset to it before the
            // test.
            if (regularExpression != null)
            {
                ret = stringToCheck;
                if (!regularExpression.IsMatch(stringToCheck))
                {
                    Message = "Invalid format in column '" + pColumnName + "'." + objectType + " data for '" + objectDescription + "' will not be imported.";
                    writeToLog(mSParePartLogValue, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, pRowNumberWithError, "Error1065", Message);
                    generalInfoLogSummary.NumberOfErrors++;
                    pSpirLogSum.NumberOfErrors++;
                    isErrorFoundSkipLoading = true;
                    ret = String.Empty;
                    return ret;
                }
            }

            return ret;
        }

        /// <summary>
        /// Presence check for a mandatory text cell. It gives Error1050 for null or whitespace-only
        /// values and Error1054 for a trimmed value shorter than pMinLength. It checks no maximum
        /// length and does not set isErrorFoundSkipLoading; the return value alone reports the
        /// failure.
        /// </summary>
        private bool hasMandatoryStringErrors(object pObjectToCheck,
            int pMinLength,
            int pRowNumberWithError,
            string pColumnName,
            string objectType,
            string objectDescription, // eg 'AREA (15013452-248-01)'. Should only be substituted with the equipment model number when the equipment type is missing
            ref LogSummary pSpirLogSum,
            string pPurchaseOrder,
            string pDescription)
        {
            string Message;
            if (pObjectToCheck == null)
            {
                Message = "Mandatory column '" + pColumnName + "' is empty. " + objectType + " data for '" + objectDescription + "' will not be imported.";
                writeToLog(objectType, pPurchaseOrder, pDescription, pRowNumberWithError, "Error1050", Message);
                generalInfoLogSummary.NumberOfErrors++;
                pSpirLogSum.NumberOfErrors++;
                return true;
            }

            // Trimming first means a cell of spaces counts as empty rather than too short.
            string theString = pObjectToCheck.ToString().Trim();
            BOFunctions.CheckAndReportInvalidChars(theString);

            if (theString.Length == 0)
            {
                Message = "Mandatory column '" + pColumnName + "' is empty. " + objectType + " data for '" + objectDescription + "' will not be imported.";
                writeToLog(objectType, pPurchaseOrder, pDescription, pRowNumberWithError, "Error1050", Message);
                generalInfoLogSummary.NumberOfErrors++;
                pSpirLogSum.NumberOfErrors++;
                return true;
            }

            if (theString.Length < pMinLength)
            {
                Message = "Input value in column '" + pColumnName + "' is too short. Field must contain at least " + pMinLength +
                          " characters. " + objectType + " '" + objectDescription + "' will not be imported.";
                writeToLog(objectType, pPurchaseOrder, pDescription, pRowNumberWithError, "Error1054", Message);
                generalInfoLogSummary.NumberOfErrors++;
                pSpirLogSum.NumberOfErrors++;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Purpose of this method is to act on the idea of a SPIR that the PO number is unique and can be used to detect
        /// whether a SPIR already exists. It will ask the user what to do. Override, cancel entirely, or nam
        /// </summary>
        private int purchaseOrderUniqueness(SpirInfoInSpil pSpirInfoInSPIL)
        {
            // Returns 0 to keep the existing SPIR (no conflict, or a new unique PO number was
            // entered), 1 to overwrite it, and 2 when the user aborts the whole import.
            int ret = 0;
            // The dialog loop runs only when the SPIR is already in the database, which a
            // non-negative SpirIDinDB shows; otherwise 0 is returned at once.
            bool loopit = pSpirInfoInSPIL.SpirIDinDB >= 0;
            // Kept so that each pass of the loop and the log entries use the PO number as read
            // from the file.
            string oldPoNumberInFileForLogging = pSpirInfoInSPIL.SpirPoNumberInFile;
            string theNewPoNumber = String.Empty;
           
            while (loopit)
            {
                string Message2;

                // A test run never asks the user and acts as if overwriting, so the test produces
                // the same warnings an overwrite would.
                if (isTestOnly)
                {
                    ret = 1;
                    Message2 = "Purchase order number: '" + pSpirInfoInSPIL.SpirPoNumberInFile + "' for SPIR '" +
                            pSpirInfoInSPIL.SpirDescrInFile + "' already exists. The test run will produce warnings as if you would be overwriting that SPIR.";
                    writeToLog(mSPIRLogValue, pSpirInfoInSPIL.SpirPoNumberInFile, pSpirInfoInSPIL.SpirDescrInFile, -1, "Warning1121", Message2);
                    loopit = false;
                }
                else
                {
                    // Once YesToAll has been chosen, mReplaceAll stays set, and later calls take
                    // the else branch without showing the dialog.
                    if (!mReplaceAll)
                    {
                        pSpirInfoInSPIL.SpirPoNumberInFile = oldPoNumberInFileForLogging;

                        string Message = "Purchase order number: '" + pSpirInfoInSPIL.SpirPoNumberInFile + "' for SPIR: '" + pSpirInfoInSPIL.SpirDescrInFile + "' already exists." + 
                                         Environment.NewLine + "Do you want to overwrite the SPIR?" + 
                                         Environment.NewLine + "Clicking NO allows you to enter a new purchase order number and keep the original SPIR as well. " + 
                                         Environment.NewLine + "(However, common spare parts between the original and the new SPIR will still be overwritten. Those may not have been flagged by warnings in a test run. If you wish to see all those warnings you should update the purchase order number in the SPIL file.)";

                        DecisionEventArgs overwriteDecision = new DecisionEventArgs("SPIL import", Message, DecisionEventArgs.CYButtons.YesNoYestoAllCancel);
                        RaiseDecisionEvent(overwriteDecision);

                        // An answer that leaves loopit true, such as No followed by an invalid
                        // entry, or Cancel followed by No, shows the overwrite question again.
                        switch ((string)overwriteDecision.Answer)
                        {
                            case "No":
                                // The text box starts with the current PO number from the file.
                                DecisionEventArgs poDecision = new DecisionEventArgs("SPIL import", "Please enter a unique purchase order number.", true, pSpirInfoInSPIL.SpirPoNumberInFile);
                                RaiseDecisionEvent(poDecision);

                                switch ((string)poDecision.Answer)
                                {
                                    case "Ok":
                                        // An empty or over-long entry is refused with a message,
                                        // and the loop continues because of the empty check
                                        // below, so the user is asked again.
                                        if (poDecision.TextBoxText.Trim() == String.Empty)
                                        {
                                            DecisionEventArgs emptyDecision = new DecisionEventArgs(Application.ProductName, "Purchase order cannot be empty.", DecisionEventArgs.CYButtons.OK);
                                            RaiseDecisionEvent(emptyDecision);
                                        }
                                        else if (poDecision.TextBoxText.Trim().Length > 30)
                                        {
                                            DecisionEventArgs tooLongDecision = new DecisionEventArgs(Application.ProductName, "Purchase order cannot be longer than 30 characters.", DecisionEventArgs.CYButtons.OK);
                                            RaiseDecisionEvent(tooLongDecision);
                                        }
                                        else
                                        {
                                            writeToLog(mSPIRLogValue, oldPoNumberInFileForLogging, pSpirInfoInSPIL.SpirDescrInFile, -1, "Info",
                                                "New purchase order number entered.");
                                            theNewPoNumber = poDecision.TextBoxText;
                                        }

                                        ret = 0;
                                        break;
                                    case "Cancel":
                                        poDecision = new DecisionEventArgs("SPIL import", "Do you want to cancel the import?", DecisionEventArgs.CYButtons.YesNo);
                                        RaiseDecisionEvent(poDecision);
                                        switch ((string)poDecision.Answer)
                                        {
                                            case "No":
                                                break;
                                            case "Yes":
                                                writeToLog("SPIL", String.Empty, String.Empty, -1, "Info",
                                                    "SPIL import aborted by user.");
                                                return 2;
                                        }
                                        break;
                                }
                                // The loop ends only with a non-empty number that spirBus reports
                                // as unique for the current project; -1 is passed as the SPIR id
                                // to compare against. A valid entry that is not unique stays in
                                // theNewPoNumber, but the user is asked again.
                                loopit = theNewPoNumber == String.Empty || !spirBus.PoNumberIsUnique(theNewPoNumber, ESPIR_Environment.ProjectCode, -1);
                                if (!loopit)
                                {
                                    // The new number is stored separately, so SpirPoNumberInFile
                                    // still holds the file's value.
                                    pSpirInfoInSPIL.newSpirPoNumber = theNewPoNumber;
                                }
                                break;
                            case "Yes":
                                ret = 1;
                                Message2 = "User has chosen to overwrite existing SPIR.";
                                writeToLog(mSPIRLogValue, pSpirInfoInSPIL.SpirPoNumberInFile, pSpirInfoInSPIL.SpirDescrInFile, -1, "Info", Message2);
                                loopit = false;
                                break;
                            case "YesToAll":
                                ret = 1;
                                Message2 = "User has chosen to overwrite all existing SPIRs.";
                                writeToLog(mSPIRLogValue, pSpirInfoInSPIL.SpirPoNumberInFile, pSpirInfoInSPIL.SpirDescrInFile, -1, "Info", Message2);
                                mReplaceAll = true;
                                loopit = false;
                                break;
                            case "Cancel":
                                DecisionEventArgs cancelDecision = new DecisionEventArgs("SPIL import", "Do you want to cancel the import?", DecisionEventArgs.CYButtons.YesNo);
                                RaiseDecisionEvent(cancelDecision);
                                switch ((string)cancelDecision.Answer)
                                {
                                    case "Yes":
                                        writeToLog("SPIL", String.Empty, String.Empty, -1, "Info",
                                            "SPIL import aborted by user.");
                                        return 2;
                                    case "No":
                                        break;
                                }
                                break;
                            // Any other answer keeps loopit true, so the question is repeated.
                            default: // user canceles a textbox
                                ret = 0;
                                break;
                        }
                    }
                    else if (mReplaceAll)
                    {
                        ret = 1;
                        Message2 = "User has chosen to overwrite all existing SPIRs. Current purchase order number: " + pSpirInfoInSPIL.SpirPoNumberInFile;
                        writeToLog(mSPIRLogValue, pSpirInfoInSPIL.SpirPoNumberInFile, pSpirInfoInSPIL.SpirDescrInFile, -1, "Info", Message2);
                        loopit = false;
                    }
                }
            }
            return ret;
        }
        
        // If the object already exists, it should be deleted first before saving. ImportSpil decided to do this after letting the user decide what to do when there is a conflict
        private void saveSPIR(Spir spir, bool deleteSPIR)
        {
            // The existing SPIR is looked up by the purchase order number of the SPIR being
            // imported, then loaded in full before it is deleted.
            if (deleteSPIR) // a spir has to be deleted 
            {
                Spir fullExistingSpir = spirBus.getFullSpir(spirBus.getSpirID(spir.PurchaseOrder));

                UpdateProgress("Deleting SPIR: " + fullExistingSpir.PurchaseOrder + " - " + fullExistingSpir.SpirDescrip + ". This could take some time. ");
                // Now the user was presented with the option of deleting this SPIR, but that has already been quite a few more seconds ago, so rather than passing along 
                // bools it seems fit to just call the delete part again.
                spirBus.DeleteSpir(fullExistingSpir, true); 
                writeToLog(mSPIRLogValue, spir.PurchaseOrder, spir.SpirDescrip, -1, "Warning1131", "Existing SPIR '"+fullExistingSpir.PurchaseOrder+ 
                    " - " + fullExistingSpir.SpirDescrip + "' has been deleted.");
            }

            //-------------------------------------
            // 2 - SPIR
            //-------------------------------------
            UpdateProgress("Saving SPIR: " + spir.PurchaseOrder + " - " + spir.SpirDescrip);
            // SpilSpir is the object saved here, and its SpirID is read after this call to link
            // every equipment and history row.
            spirBus.SaveSpir(SpilSpir);

            string message = "SPIR: '" + SpilSpir.SpirDescrip + "' has been saved.";
            if (mDebug) writeToLog("Debug", String.Empty, String.Empty, -1, "Info", message);
            //-------------------------------------
            // 3- spir equipments
            //-------------------------------------
            if (spir.Equipments != null)
            {
                // Equipment is saved in model/type order, so the ids handed out by
                // GetUniqueEquipmentID follow that order.
                spir.Equipments.Sort(new Equipment_SortByModelType());
                foreach (Equipment equipment in spir.Equipments)
                {
                    equipment.SpirID = SpilSpir.SpirID;
                    SaveEquipmentWithSpares(equipment, spir);
                    //---------------------------
                    // 3.1 - equipment
                    //---------------------------
                    if (mDebug)
                    {
                        message = "Equipment: '" + equipment.EquipModel + " - " + equipment.EquipType + "' has been saved.";
                        writeToLog("Debug", String.Empty, String.Empty, -1, "Info", message);
                    }
                }
            }
            //-------------------------------------
            // 6 - spir histories
            //-------------------------------------
            UpdateProgress("Saving SPIR history information of SPIR: " + spir.SpirDescrip + ".");

            // The currency was last set by SaveEquipmentWithSpares from the last spare processed,
            // so the exchange rate looked up here belongs to that spare's currency.
            if (spirHistoryInformation.Currency != String.Empty)
            {
                spirHistoryInformation.ExchangeRate = baseTablesBus.GetCurrency(spirHistoryInformation.Currency);
            }
            // The history row is stamped with the current time and linked to the SPIR through
            // SpilSpir.SpirID.
            baseTablesBus.InsertHistSpir(System.DateTime.Now, spirHistoryInformation.RevisionRemarks, String.Empty, spirHistoryInformation.Currency, spirHistoryInformation.ExchangeRate,
                spirHistoryInformation.Project, spirHistoryInformation.OperatingCompany, spirHistoryInformation.Plant, 0, SpilSpir.SpirID, spirHistoryInformation.PlantNumber);

            if (mDebug)
            {
                message = "SPIR history information of SPIR: " + spir.SpirDescrip + " has been saved.";
                writeToLog(mSPIRLogValue, spir.PurchaseOrder, spir.SpirDescrip, -1, "Info", message);
            }
        }

        /// <summary>
        /// Sends a progress text to listeners. Nothing is raised during unit test runs, and the
        /// progress field is replaced on every call.
        /// </summary>
        private void UpdateProgress(string pNewText)
        {
            if (!mUnitTestRun)
            {
                progress = new ProgressEventArgs(String.Empty, pNewText, String.Empty, 0, 0, 0, 0, true);
                RaiseProgressEvent(progress);
            }
        }

        /// <summary>
        /// Saves one equipment, links each of its spare parts and then, when saveSubEquipment is
        /// true, recurses into its sub-equipment. Spare parts shared across the SPIL or the SPIR
        /// are resolved through the leading-spare maps, so shared part, supplier and advice records
        /// come from a single leading spare.
        /// </summary>
        private void SaveEquipmentWithSpares(Equipment equipment, Spir spir, bool saveSubEquipment = true)
        {
            UpdateProgress("Saving equipment: " + equipment.EquipModel + " - " + equipment.EquipType);
            generalInfoLogSummary.NumberOfEquipments++;
            // The id is taken before saving; top-level equipment uses its own id as its parent,
            // while sub-equipment gets its parent id from the caller's loop below.
            equipment.SpirEquipID = equipmentBus.GetUniqueEquipmentID();
            if (!equipment.IsSubEquipment) equipment.ParentEquip = equipment.SpirEquipID;
            equipmentBus.SaveEquipment(equipment);

            //---------------------------
            // 3.6 - spares
            //---------------------------
            if (equipment.Spareparts != null)
            {
                foreach (SP spare in equipment.Spareparts)
                {
                    // The key joins the manufacturer name and the supplier order number, for
                    // example "M1" and "P100" give "M1-P100". It must match the keys used to fill
                    // both leading-spare maps.
                    string mapKey = spare.sparePartManufName + "-" + spare.SpareSupplier.SupplOrderNumb;

                    // A key missing from either map logs Error1083, and break stops all remaining
                    // spares of this equipment; sub-equipment is still processed afterwards.
                    if (!mLeadingSparesInSPIL.ContainsKey(mapKey) || !mLeadingSparesInSPIR.ContainsKey(mapKey))
                    {
                        string Message = "An unexpected error occurred during the save operation of spare part '" +
                                         spare.SpareParts.SpareDescr + "', spare part number : '" + spare.SpareSupplier.SupplOrderNumb + "' spare part manuf : '" +
                                         spare.sparePartManufName + "'. Could not find key '" + mapKey + "'. Please remove the spare and import the SPIL file again.";
                        writeToLog(mSParePartLogValue, spir.PurchaseOrder, spir.SpirDescrip, -1, "Error1083", Message);
                        generalInfoLogSummary.NumberOfErrors++;
                        break;
                    }

                    UpdateProgress("Saving spare part: " + spare.SpareParts.SpareDescr);

                    // The spare's own supplier is kept here, because it is replaced by the leading
                    // spare's supplier for the part-level save and restored afterwards.
                    SpareSupplier newSpareSupplier = spare.SpareSupplier;

                    // A spare that is not leading in the SPIL takes the part and supplier data of
                    // the leading spare with the same key, so the part is saved against the
                    // leading spare's data.
                    if (!spare.isLeadingSparePart)
                    {
                        SP theLeadingSparePart = mLeadingSparesInSPIL[mapKey];
                        spare.SpareParts = theLeadingSparePart.SpareParts;
                        spare.SpareSupplier = theLeadingSparePart.SpareSupplier;
                    }

                    // For a part still marked new, an existing part is searched for by cleaned
                    // order number (at most 40 characters) and company. On a hit, the existing id
                    // is reused and the record is updated rather than a second one created.
                    if (spare.SpareParts.IsNew)
                    {
                        spare.SpareSupplier.IsNew = true;
                        int retval = spSuppleData.GetSpareSupplierSparePartID(BOFunctions.Clean(spare.SpareSupplier.SupplOrderNumb, 40), spare.SpareSupplier.CompanyID);

                        if (retval >= 0)
                        {
                            spare.SpareParts.SparepartID = retval;
                            spare.SpareParts.IsNew = false;
                            spare.SpareSupplier.IsNew = false;
                            string manuf = baseTables.GetCompanyFullName(spare.SpareSupplier.CompanyID);
                            string overwriteMessage = "Existing spare part '" + spare.SpareParts.SpareDescr + " - " +
                                                      spare.SpareSupplier.SupplOrderNumb + " - " + manuf + "' has been updated with the information from this SPIL.";
                            writeToLog(mSParePartLogValue, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, -1, "Warning1132", overwriteMessage);
                            generalInfoLogSummary.NumberOfWarnings++;
                            // The per-SPIR warning count is raised only when a summary exists for
                            // this purchase order.
                            if (mSPIRLogEntrys.ContainsKey(SpilSpir.PurchaseOrder))
                            {
                                LogSummary spirSum = mSPIRLogEntrys[SpilSpir.PurchaseOrder];
                                spirSum.NumberOfWarnings++;
                            }
                        }

                        // Runs for both new and matched parts; IsNew is cleared afterwards, so a
                        // later spare sharing this part skips this block.
                        spBus.SaveSparePart(spare.SpareParts);
                        spare.SpareParts.IsNew = false;

                        spare.SpareSupplier.SparePartID = spare.SpareParts.SparepartID;
                        // This supplier record has SPIR id 0 and today's date, so it belongs to
                        // the part itself rather than to a SPIR; the SPIR-specific supplier is
                        // saved further down.
                        spare.SpareSupplier.SupplSPIRID = 0;
                        spare.SpareSupplier.SupplDate = DateTime.Now.Date;
                        spareSupplierBus.SaveSpareSupplier(spare.SpareSupplier, false);
                        spare.SpareSupplier.IsNew = false;

                        // A copy is filtered, so the shared table's default view is left
                        // unchanged; single quotes are doubled to escape them in the RowFilter
                        // expression.
                        DataTable dt = baseTables.OrigSpareManuf.Copy();
                        dt.DefaultView.RowFilter = "CompanyName = '" + spare.SpareParts.ManufactClean.Replace("'", "''") + "'";
                        if (dt.DefaultView.Count == 0)
                        {
                            baseTablesBus.InsertOriginalSpareManufacturer(spare.SpareParts.ManufactClean, String.Empty);
                        }
                    }

                    // Links the part to this equipment using the part id set above.
                    spare.SpareSpirEquips.SparePartID = spare.SpareParts.SparepartID;
                    spare.SpareSpirEquips.SpirEquipID = equipment.SpirEquipID;
                    spareSpirEquipBus.SaveSpareSpirEquip(spare.SpareSpirEquips);

                    // Restores the spare's own supplier after the part-level save used the leading
                    // spare's supplier.
                    spare.SpareSupplier = newSpareSupplier;

                    // Within one SPIR, a non-leading spare takes the supplier and advice of the
                    // SPIR's leading spare with the same key.
                    if (!spare.isLeadingSparePartInSPIR)
                    {
                        SP leadingSpare = mLeadingSparesInSPIR[mapKey];
                        spare.SpareSupplier = leadingSpare.SpareSupplier;
                        spare.SpareAdvices = leadingSpare.SpareAdvices;
                    }

                    spare.SpareSupplier.SupplSPIRID = SpilSpir.SpirID;
                    spare.SpareSupplier.SparePartID = spare.SpareParts.SparepartID;
                    spare.SpareAdvices.SparePartID = spare.SpareParts.SparepartID;
                    spare.SpareAdvices.SpirID = SpilSpir.SpirID;
                    // Total units come from spBus.GetTotalSpareParts using the per-equipment part
                    // count and this equipment's id.
                    spare.SpareAdvices.TotalUnits = Convert.ToInt32(spBus.GetTotalSpareParts(spare.SpareSpirEquips.NoPartsEquip, equipment.SpirEquipID));
                    // Only a new advice gets a SPIR-specific supplier record and an item number; a
                    // spare that takes an advice already marked not new skips this block, so it
                    // does not consume another item number.
                    if (spare.SpareAdvices.IsNew)
                    {
                        spare.SpareSupplier.IsNew = true;
                        spare.SpareSupplier.SpareSupplID = spareSupplierBus.SaveSpareSupplier(spare.SpareSupplier, false).SpareSupplID;
                        spare.SpareAdvices.SupplierID = spare.SpareSupplier.SpareSupplID;
                        spare.SpareSupplier.IsNew = false;

                        //---------------------
                        // Set spir item number:
                        //---------------------
                        spare.SpareAdvices.SPIRItemNo = spirBus.IncrementSpareItems(SpilSpir.SpirID).ToString();

                        spareAdviceBus.SaveSpareAdvice(spare.SpareAdvices);
                        spare.SpareAdvices.IsNew = false;
                    }
                    // Overwritten for every spare, so after saving, the history record in saveSPIR
                    // uses the currency of the last spare processed.
                    spirHistoryInformation.Currency = spare.SpareSupplier.Currency;
                    generalInfoLogSummary.NumberOfSpareParts++;
                    //---------------------------
                    // Done with the spare part!
                    //---------------------------
                    if (mDebug)
                    {
                        string msg = "Spare part: '" + spare.SpareParts.SpareDescr + "' has been saved.";
                        writeToLog("Debug", String.Empty, String.Empty, -1, "Info", msg);
                    }
                }
            }
            //---------------------
            // 3.2 - Sub-equipments
            //---------------------
            if (saveSubEquipment && equipment.SubEquipment.Count > 0)
            {
                // The parent's equipment units are loaded from the database after the parent was
                // saved, because their serial ids only exist at that point.
                equipment.SubEquipment.Sort(new Equipment_SortByModelType());
                // First put the relevant ParentID fields back in, which always refer to serial ids. Order by ascending serial id so I can schlock the order of whatever has been imported!! 
                // Because back in Import ID we don't have access to the database spir id yet we sure as hell didn't post the serial id yet.
                EquipmentUnitsList eul = equipUnitBus.GetFullEquipUnit(equipment.SpirEquipID, true); 
                foreach (Equipment sub in equipment.SubEquipment)
                {
                    sub.SpirID = equipment.SpirID;
                    sub.ParentEquip = equipment.SpirEquipID;
                    int startlookat = 0;
                    // Each sub unit is matched to the parent unit with the same ParentTAGNumber.
                    // The search is cyclic and starts just after the previous match, so repeated
                    // tags map to successive parent units. For example, parent tags [A, B, A] and
                    // sub tags [A, A] map to indices 0 and then 2.
                    foreach (EquipUnit theUnit in sub.EquipmentUnits)
                    {
                        int i = startlookat;
                        while(theUnit.ParentTAGNumber != eul[i].ParentTAGNumber)
                        {
                            i = (i + 1) % eul.Count;
                            // After a full cycle with no match, i is back at startlookat, and that
                            // unit's serial id is used.
                            if (i == startlookat) // should not happen but let's be safe
                            {
                                break; 
                            }
                        }
                        theUnit.ParentID = eul[i].SerialID;
                        startlookat = (i + 1) % eul.Count;
                    }
                    // The sub-equipment is saved through the same method, so its own spares and
                    // nested sub-equipment are saved too.
                    SaveEquipmentWithSpares(sub, spir);
                }
            }
        }

        #region Method AllMandatoryHeadersPresent
        /// <summary>
        /// Returns false and reports the first configured mandatory header that is missing from the
        /// file's header row. Only that one name is shown even when several are missing. The error
        /// dialog is suppressed in unit test runs.
        /// </summary>
        private bool AllMandatoryHeadersPresent(string path)
        {
            bool found = true;
            string listMissingArticleNames = String.Empty;
            System.Array spilColumnNames = ExcelScanSPILColumnNames(path);
            List<string> columnheadernamesinfile = new List<string>();
            // The sheet array is indexed from 1, so only row 1 is read, from column 1 up to the
            // last column; null or empty cells are skipped.
            for (int j = 1; j <= spilColumnNames.GetUpperBound(1); j++)
            {
                if (((object[,])spilColumnNames)[1, j] != null && ((object[,])spilColumnNames)[1, j].ToString() != String.Empty)
                {
                    columnheadernamesinfile.Add(((object[,])spilColumnNames)[1, j].ToString()); // columnheadernamesinfile has the SPIL columnheadernames in it.
                }
            }

            // Find all items in the mandatoryheaders dict, see if they also exist in the columnheaderdict that we have constructed above
            // so we know any of them is missing, and which one is missing.
            foreach (Dictionary<string, string> dict in MandatoryHeaderNamesList)
            {
                foreach (KeyValuePair<string, string> item in dict)
                {
                    // List.Contains uses ordinal, case-sensitive equality, so a header that
                    // differs only in case counts as missing.
                    if (!columnheadernamesinfile.Contains(item.Value))
                    {
                        found = false;
                        listMissingArticleNames = item.Value;
                        break;
                    }
                }
                if (!found) break;
            }

            string Message;
            if (!found)
            {
                Message = "Header '" + listMissingArticleNames + "' is mandatory but not found in the SPIL file.";
                ActiveLog.LogMessage("Import SPIL file, corrupt column " + Message);
                Decision = new DecisionEventArgs("SPIL file - mandatory columns", Message + "\r\nPlease select another SPIL file.", 
                    DecisionEventArgs.CYButtons.OK, DecisionEventArgs.CYIcons.Error);
                if (!mUnitTestRun) RaiseDecisionEvent(Decision);
                return false;
            }
            return true;
        }
        #endregion

        #region Method AllOptionalHeadersPresent
        /// <summary>
        /// Lists the missing optional headers and asks whether to continue; it returns true when
        /// none are missing or the user answers Yes. Unlike the mandatory check, the dialog is
        /// raised even in unit test runs.
        /// </summary>
        private bool AllOptionalHeadersPresent(string path)
        {
            bool found = true;
            string listMissingArticleNames = String.Empty;
            bool singleMissing = true;
            System.Array spilColumnNames = ExcelScanSPILColumnNames(path);
            List<string> columnheadernamesinfile = new List<string>();
            for (int j = 1; j <= spilColumnNames.GetUpperBound(1); j++)
            {
                if (((object[,])spilColumnNames)[1, j] != null && ((object[,])spilColumnNames)[1, j].ToString() != String.Empty)
                {
                    columnheadernamesinfile.Add(((object[,])spilColumnNames)[1, j].ToString()); // columnheadernamesinfile has the SPIL columnheadernames in it.
                }
            }

            // Find all items in the optionalheaders dict, see if they also exist in the columnheaderdict that we have constructed above
            // so we know any of them is missing, and which one is missing, and possibly more.
            foreach (Dictionary<string, string> dict in OptionalHeaderNamesList)
            {
                foreach (KeyValuePair<string, string> item in dict)
                {
                    // Every missing value in the first dictionary that has any gap is collected;
                    // the outer loop stops after that dictionary, so later dictionaries are not
                    // reported.
                    if (!columnheadernamesinfile.Contains(item.Value))
                    {
                        found = false;
                        if (listMissingArticleNames.Length == 0)
                        {
                            listMissingArticleNames = "'" + item.Value + "'";
                            singleMissing = true;
                        }
                        else
                        {
                            listMissingArticleNames = listMissingArticleNames + ", '" + item.Value + "'";
                            singleMissing = false;
                        }
                    }
                }
                if (!found) break;
            }

            string Message;
            if (!found)
            {
                // Chooses the grammar: one missing 'X' gives "'X' is an optional field(s)", while
                // 'X' and 'Y' give "'X', 'Y' are optional field(s)".
                if (singleMissing)
                {
                    listMissingArticleNames += " is an";
                }
                else
                {
                    listMissingArticleNames += " are";
                }
                Message = "Column(s) " + listMissingArticleNames + " optional field(s) and configured in the SPIL config but not found in the SPIL file.";
                Decision = new DecisionEventArgs("SPIL file - optional headers", Message + "\r\nDo you want to continue with the import?", 
                    DecisionEventArgs.CYButtons.YesNo, DecisionEventArgs.CYIcons.Warning);
                RaiseDecisionEvent(Decision);
                // An answer other than Yes or No falls through to the final return true.
                switch ((string)Decision.Answer)
                {
                    case "Yes" :
                        ActiveLog.LogMessage("User has chosen to continue the import");
                        return true;
                    case "No" :
                        return false;
                }
            }
            return true;
        }
        #endregion
    }
}

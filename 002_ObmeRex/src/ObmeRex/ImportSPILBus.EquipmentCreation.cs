using System;
using System.Data;
using Espir_Properties;
using System.Collections.Generic;
using System.Data.SqlClient;
using Espir_Data;

namespace ObmeRex
{
    /// <summary>
    /// Business logic class for importing SPIL files.
    /// </summary>
    public partial class ImportSPILBus : BaseBus
    {
        #region Private Class Scope Methods

        #region IdenticalEquipmentHasIdenticalSpares
        /// <summary>
        /// Checks if the given pair of identical equipments' child equipments and their child equipments list one another as meeting this identity criterion, too.
        /// </summary>
        /// <param name="equipment1">An equipment</param>
        /// <param name="equipment2">Another equipment</param>
        /// <returns>Returns TRUE if the given pair of identical equipments' child equipments and their child equipments list one another as meeting this identity criterion, too. Otherwise FALSE. It is based on the fact that if two parents are identical then each of their equipment units (hence, child equipments) will react exactly the same way to identical situations and generate identical outcomes and thus signifies redundancy and duplication of effort.</returns>
        private bool IdenticalEquipmentHasIdenticalSpares(Equipment equipment1, Equipment equipment2)
        {
            // A pair that differs in model or type is not compared further and the method returns
            // true.
            if (equipment1.EquipModel != equipment2.EquipModel || equipment1.EquipType != equipment2.EquipType)
            {
                return true;
            }

            if (equipment1.Spareparts.Count != equipment2.Spareparts.Count)
            {
                return false;
            }

            // Spare parts are compared by position, so two equal sets listed in a different order
            // return false.
            for (int i = 0; i < equipment1.Spareparts.Count; i++)
            {
                if (equipment1.Spareparts[i].sparePartManufName != equipment2.Spareparts[i].sparePartManufName || equipment1.Spareparts[i].SpareSupplier.SupplOrderNumb != equipment2.Spareparts[i].SpareSupplier.SupplOrderNumb)
                {
                    return false;
                }
            }

            return true;
        }//IdenticalEquipmentHasIdenticalSpares
        #endregion

        #region CheckEquipmentModelTypeUniqueness
        /// <summary>
        /// Check and ensure 'Equipment model/type' is unique on its level, and not repeated up hierarchy.
        /// If the check "passes", then just return 'true'. Otherwise, write an error message and return 'false'.
        /// </summary>
        /// <param name="newEq">The equipment to add to "main list of equipment objects"</param>
        /// <param name="eqL">The list of sibling equipment objects</param>
        /// <param name="parentEq">Parent equipment object</param>
        /// <param name="mainEqL">The list in which to add the independent equipment objects to be imported</param>
        /// <param name="logSummary"></param>
        /// <returns>True if equipment model/type is unique and not repeated up the hierarchy. Otherwise false.</returns>
        private bool CheckEquipmentModelTypeUniqueness(Equipment newEq, EquipmentList eqL, Equipment parentEq, EquipmentList mainEqL, ImportSPILBus.LogSummary logSummary)
        {
            // The first check covers siblings on the same level. The second, run only for
            // sub-equipment, walks up from parentEq through the main list, so an equipment cannot
            // repeat any of its ancestors.
            if (!equipmentBus.CheckEquipmentModelTypeUniqueness(eqL, null, newEq.EquipModel, newEq.EquipType))
            {
                //error: 'equipment model/type' within some level of equipment must be unique
                //Message with Code: Error1029
                string message = "Equipment model/type '" + newEq.EquipModel + " - " + newEq.EquipType + "' occurs multiple times at the same hierarchy level (with a different equipment unit count). That is not allowed. Please correct the load file by combining at any level in the hierarchy all equipment units of the same equipment model/type.";

                writeToLog(mEquipmentLogValue, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, -1, "Error1029", message);
                // Each error is counted both in the overall summary and in the per-SPIR summary.
                // The flag then blocks loading of the batch, not just this equipment.
                this.generalInfoLogSummary.NumberOfErrors++;
                logSummary.NumberOfErrors++;
                this.isErrorFoundSkipLoading = true;

                return false;
            }//if !CheckEquipmentModelTypeUniqueness

            // A null parent means a top-level equipment, which has no ancestors to compare
            // against.
            if (parentEq != null) //the traversal did not start from an independent equipment object but a sub-equipment
            {
                //error: 'equipment model/type' within some level of equipment must be unique up the hierarchy 
                //Message with Code: Error1030
                if (!equipmentBus.CheckEquipmentModelTypeUniqueness(mainEqL, parentEq, newEq.EquipModel, newEq.EquipType))
                {
                    string message = "Equipment model/type '" + newEq.EquipModel + "/" + newEq.EquipType + "' is found up the equipment hierarchy as an ancestor of itself. That is not allowed. Every sub-equipment shall be different from all of its ancestors.";

                    writeToLog(mEquipmentLogValue, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, -1, "Error1030", message);
                    this.generalInfoLogSummary.NumberOfErrors++;
                    logSummary.NumberOfErrors++;
                    this.isErrorFoundSkipLoading = true;

                    return false;
                }//if !CheckEquipmentModelTypeUniqueness
            }//if

            return true;
        }//CheckEquipmentModelTypeUniqueness 
        #endregion
        
        #region ProcessEquipmentUnit
        /// <summary>
        /// Builds one equipment unit from the optional TAG, parent TAG, serial and
        /// functional-location columns of row 'offset'. It then registers the unit under its
        /// TAG/parent-TAG key. Absent columns leave those fields unset.
        /// </summary>
        private void ProcessEquipmentUnit(DataTable dtSPILBatch, int offset, int rowNumber, ref LogSummary theSpirLogSummary, Dictionary<string, EquipUnit> equipmentUnitRegister, Dictionary<string, int> equipmentUnitOrder, Equipment equipment)
        {
            EquipUnit equipmentUnit = new EquipUnit();

            //Equipment Unit ID = Auto generated
            if (OptionalHeaderNamesList[1].ContainsKey("cmbTag")
                && dtSPILBatch.Rows[0].Table.Columns.Contains(OptionalHeaderNamesList[1]["cmbTag"]))
            {
                //Check optional TAG value
                equipmentUnit.TAGNumber = this.CheckOptionalString(dtSPILBatch.Rows[offset][OptionalHeaderNamesList[1]["cmbTag"]].ToString().Trim(), 30, rowNumber, OptionalHeaderNamesList[1]["cmbTag"], mEquipmentLogValue, equipmentDescription, ref theSpirLogSummary);
            }

            if (OptionalHeaderNamesList[1].ContainsKey("cmbParentTAG")
                && dtSPILBatch.Rows[0].Table.Columns.Contains(OptionalHeaderNamesList[1]["cmbParentTAG"].ToString().Trim()))
            {
                //Check optional Parent TAG Number value
                equipmentUnit.ParentTAGNumber = this.CheckOptionalString(dtSPILBatch.Rows[offset][OptionalHeaderNamesList[1]["cmbParentTAG"]].ToString().Trim(), 30, rowNumber, OptionalHeaderNamesList[1]["cmbParentTAG"], mEquipmentLogValue, equipmentDescription, ref theSpirLogSummary);
            }

            if (OptionalHeaderNamesList[1].ContainsKey("cmbSerial")
                && dtSPILBatch.Rows[0].Table.Columns.Contains(OptionalHeaderNamesList[1]["cmbSerial"].ToString().Trim()))
            {
                //Check optional Serial Number value
                equipmentUnit.SerialNumber = this.CheckOptionalString(dtSPILBatch.Rows[offset][OptionalHeaderNamesList[1]["cmbSerial"]].ToString().Trim(), 30, rowNumber, OptionalHeaderNamesList[1]["cmbSerial"], mEquipmentLogValue, equipmentDescription, ref theSpirLogSummary);
            }

            // The functional location is read only when EPC features are enabled. Its limit is 40
            // characters, not the 30 used for the other unit fields.
            if (ESPIR_Environment.EnableEPCFeatures
                && OptionalHeaderNamesList[1].ContainsKey("cmbFuncLoc")
                && dtSPILBatch.Rows[0].Table.Columns.Contains(OptionalHeaderNamesList[1]["cmbFuncLoc"].ToString().Trim()))
            {
                //Check optional Functional Location Number value
                equipmentUnit.OperatorEquipNumber = this.CheckOptionalString(dtSPILBatch.Rows[offset][OptionalHeaderNamesList[1]["cmbFuncLoc"]].ToString().Trim(), 40, rowNumber, OptionalHeaderNamesList[1]["cmbFuncLoc"], mEquipmentLogValue, equipmentDescription, ref theSpirLogSummary);
            }

            equipmentUnit.IsNew = true;
            equipmentUnit.SpirEquipID = equipment.SpirEquipID;
            equipmentUnit.ParentID = null;

            // Units are keyed on TAG plus parent TAG. For example, TAG "P-101" with no parent TAG
            // gives "P-101||". Units with neither value all share the key "||" and collapse into
            // one register entry.
            string keyString = equipmentUnit.TAGNumber + "||" + equipmentUnit.ParentTAGNumber;

            // For a duplicate key, the unit from the lowest row number is kept, whatever the order
            // the rows arrive in.
            if (!equipmentUnitOrder.ContainsKey(keyString))
            {
                equipmentUnitRegister.Add(keyString, equipmentUnit);
                equipmentUnitOrder.Add(keyString, rowNumber);
            }
            else if (rowNumber < equipmentUnitOrder[keyString])
            {
                equipmentUnitOrder[keyString] = rowNumber;
                equipmentUnitRegister[keyString] = equipmentUnit;
            }
        }//ProcessEquipmentUnit
        #endregion

        #region CreateEquipmentInformation
        /// <summary>
        /// Creates the equipment information.
        /// </summary>
        /// <param name="dtSPILBatch">The data table SPIL batch.</param>
        /// <param name="rowNumberSPILBatch">The row number SPIL batch.</param>
        /// <param name="rowNumber">The row number.</param>
        /// <param name="theSpirLogSummary">The the spir log summary.</param>
        /// <returns></returns>
        private Equipment CreateEquipmentInformation(DataTable dtSPILBatch, int rowNumberSPILBatch, int rowNumber, ref LogSummary theSpirLogSummary)
        {
            Equipment equipment = new Equipment(Database.GetInstance());
            equipment.IsNew = true;
            equipment.SpirEquipID = -1;
            // The new equipment has no database ID yet. Its parent reference holds the same -1
            // placeholder.
            equipment.ParentEquip = equipment.SpirEquipID;

            equipment.EquipModel = dtSPILBatch.Rows[rowNumberSPILBatch][this.MandatoryHeaderNamesList[1]["cmbEquipDescr"]].ToString().Trim();
            equipment.EquipType = dtSPILBatch.Rows[rowNumberSPILBatch][this.MandatoryHeaderNamesList[1]["cmbManufModelType"]].ToString().Trim();
            equipment.NumberUnits = dtSPILBatch.Rows[rowNumberSPILBatch][this.MandatoryHeaderNamesList[1]["cmbUnits"]].ToString().Trim();
            equipment.BulkIndicator = false;

            //Check mandatory Equipment Model and Equipment Type
            string result = CheckMandatoryString(equipment.EquipModel, 40, 0, rowNumber, this.MandatoryHeaderNamesList[1]["cmbEquipDescr"], mEquipmentLogValue, equipment.EquipModel + " - " + equipment.EquipType, false, ref theSpirLogSummary);
            // An empty result from CheckMandatoryString marks a failed check. The failed value
            // still replaces the field, so later messages may show an empty part.
            if (result.Equals(string.Empty))
            {
                this.isErrorFoundSkipLoading = true;
            }
            equipment.EquipModel = result;

            result = CheckMandatoryString(equipment.EquipType, 72, 0, rowNumber, this.MandatoryHeaderNamesList[1]["cmbManufModelType"], mEquipmentLogValue, equipment.EquipModel + " - " + equipment.EquipType, false, ref theSpirLogSummary);
            if (result.Equals(string.Empty))
            {
                this.isErrorFoundSkipLoading = true;
            }
            equipment.EquipType = result;

            //Equipment ID though some may consider it is a unique ID, it is combination of Equipment model and Equipment type as in the database
            equipmentDescription = equipment.EquipModel + " - " + equipment.EquipType;

            // All eleven fields start as empty strings, so fields never read from the sheet are
            // passed on as empty, never null.
            equipmentManufacturer = new CompanyInformation(string.Empty, string.Empty, string.Empty,
                                        string.Empty, string.Empty, string.Empty, string.Empty,
                                        string.Empty, string.Empty, string.Empty, string.Empty);

            //Equipment manufacturer address
            equipmentManufacturer.Address1 = dtSPILBatch.Rows[rowNumberSPILBatch][this.MandatoryHeaderNamesList[1]["cmbEquipAddress"]].ToString().Trim();

            //Equipment manufacturer country
            equipmentManufacturer.Country = dtSPILBatch.Rows[rowNumberSPILBatch][this.MandatoryHeaderNamesList[1]["cmbEquipCountry"]].ToString().Trim();

            //Equipment manufacturer name
            equipmentManufacturer.Name = dtSPILBatch.Rows[rowNumberSPILBatch][this.MandatoryHeaderNamesList[1]["cmbEquipName"]].ToString().Trim();

            //Equipment manufacturer email
            equipmentManufacturer.Email = dtSPILBatch.Rows[rowNumberSPILBatch][this.MandatoryHeaderNamesList[1]["cmbEquipEmail"]].ToString().Trim();

            //Equipment manufacturer focal point
            equipmentManufacturer.FocalPoint = dtSPILBatch.Rows[rowNumberSPILBatch][this.MandatoryHeaderNamesList[1]["cmbEquipContact"]].ToString().Trim();

            //Equipment manufacturer phone number
            equipmentManufacturer.Phone = dtSPILBatch.Rows[rowNumberSPILBatch][this.MandatoryHeaderNamesList[1]["cmbEquipTelephoneNumber"]].ToString().Trim();


            //CHECK: Mandatory string fields and their lengths in equipment manufacturer worksheet column
            result = CheckMandatoryString(equipmentManufacturer.Name, 30, 0, rowNumber, this.MandatoryHeaderNamesList[1]["cmbEquipName"], mEquipmentLogValue, equipmentDescription, true, ref theSpirLogSummary);
            if (result.Equals(string.Empty))
            {
                this.isErrorFoundSkipLoading = true;
            }
            equipmentManufacturer.Name = result;

            result = CheckMandatoryString(equipmentManufacturer.Address1, 33, 0, rowNumber, this.MandatoryHeaderNamesList[1]["cmbEquipAddress"], mEquipmentLogValue, equipmentDescription, true, ref theSpirLogSummary);
            if (result.Equals(string.Empty))
            {
                this.isErrorFoundSkipLoading = true;
            }
            equipmentManufacturer.Address1 = result;

            if (OptionalHeaderNamesList[1].ContainsKey("cmbEquipAddress2")
                && dtSPILBatch.Rows[0].Table.Columns.Contains(this.OptionalHeaderNamesList[1]["cmbEquipAddress2"]))
            {
                //Check optional equipment manufacturer address2
                equipmentManufacturer.Address2 = this.CheckOptionalString(dtSPILBatch.Rows[rowNumberSPILBatch][this.OptionalHeaderNamesList[1]["cmbEquipAddress2"]].ToString().Trim(), 33, rowNumber, this.OptionalHeaderNamesList[1]["cmbEquipAddress2"], mEquipmentLogValue, equipmentDescription, ref theSpirLogSummary);
            }

            if (OptionalHeaderNamesList[1].ContainsKey("cmbEquipAddress3")
                && dtSPILBatch.Rows[0].Table.Columns.Contains(this.OptionalHeaderNamesList[1]["cmbEquipAddress3"].ToString().Trim()))
            {
                //Check optional equipment manufacturer address3
                equipmentManufacturer.Address3 = this.CheckOptionalString(dtSPILBatch.Rows[rowNumberSPILBatch][this.OptionalHeaderNamesList[1]["cmbEquipAddress3"]].ToString().Trim(), 33, rowNumber, this.OptionalHeaderNamesList[1]["cmbEquipAddress3"], mEquipmentLogValue, equipmentDescription, ref theSpirLogSummary);
            }

            result = CheckMandatoryString(equipmentManufacturer.Country, 20, 0, rowNumber, this.MandatoryHeaderNamesList[1]["cmbEquipCountry"], mEquipmentLogValue, equipmentDescription, true, ref theSpirLogSummary);
            if (result.Equals(string.Empty))
            {
                this.isErrorFoundSkipLoading = true;
            }
            equipmentManufacturer.Country = result;

            result = CheckMandatoryString(equipmentManufacturer.Phone, 25, 0, rowNumber, this.MandatoryHeaderNamesList[1]["cmbEquipTelephoneNumber"], mEquipmentLogValue, equipmentDescription, true, ref theSpirLogSummary);
            if (result.Equals(string.Empty))
            {
                this.isErrorFoundSkipLoading = true;
            }
            equipmentManufacturer.Phone = result;

            // The phone pattern is tested even when the mandatory check above already failed, so
            // an empty phone can log a second error.
            if (!phoneNumberValidation.IsMatch(equipmentManufacturer.Phone))
            {
                //Message with Code Error1007
                string message = "Equipment manufacturer phone number is not valid in column '" + this.MandatoryHeaderNamesList[1]["cmbEquipTelephoneNumber"] + "'. Equipment: '" + equipmentDescription + "' will not be imported.";
                writeToLog(mEquipmentLogValue, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, rowNumber, "Error1007", message);
                this.generalInfoLogSummary.NumberOfErrors++;
                theSpirLogSummary.NumberOfErrors++;
                this.isErrorFoundSkipLoading = true;
            }

            if (OptionalHeaderNamesList[1].ContainsKey("cmbEquipFaxNumber")
                && dtSPILBatch.Rows[0].Table.Columns.Contains(this.OptionalHeaderNamesList[1]["cmbEquipFaxNumber"].ToString().Trim()))
            {
                equipmentManufacturer.Fax = dtSPILBatch.Rows[rowNumberSPILBatch][this.OptionalHeaderNamesList[1]["cmbEquipFaxNumber"]].ToString().Trim();
                // An invalid fax is only a warning. The number is cleared, the equipment is still
                // imported, and the skip-loading flag is not set.
                if (!phoneNumberValidation.IsMatch(equipmentManufacturer.Fax))
                {
                    //Message with Code Warning1103
                    string message = "Equipment manufacturer fax number is not valid in column '" + this.OptionalHeaderNamesList[1]["cmbEquipFaxNumber"] + "'. Equipment: '" + equipmentDescription + "' will be imported without fax number.";
                    this.generalInfoLogSummary.NumberOfWarnings++;
                    theSpirLogSummary.NumberOfWarnings++;
                    writeToLog(mEquipmentLogValue, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, rowNumber, "Warning1103", message);
                    equipmentManufacturer.Fax = string.Empty;
                }
                else
                {
                    // The length check applies only once the fax has matched the phone pattern.
                    equipmentManufacturer.Fax = this.CheckOptionalString(dtSPILBatch.Rows[rowNumberSPILBatch][this.OptionalHeaderNamesList[1]["cmbEquipFaxNumber"]].ToString().Trim(), 25, rowNumber, this.OptionalHeaderNamesList[1]["cmbEquipFaxNumber"], mEquipmentLogValue, equipmentDescription, ref theSpirLogSummary);
                }
            }

            result = CheckMandatoryString(equipmentManufacturer.FocalPoint, 20, 0, rowNumber, this.MandatoryHeaderNamesList[1]["cmbEquipContact"], mEquipmentLogValue, equipmentDescription, true, ref theSpirLogSummary);
            if (result.Equals(string.Empty))
            {
                this.isErrorFoundSkipLoading = true;
            }
            equipmentManufacturer.FocalPoint = result;

            result = CheckMandatoryString(equipmentManufacturer.Email, 50, 0, rowNumber, this.MandatoryHeaderNamesList[1]["cmbEquipEmail"], mEquipmentLogValue, equipmentDescription, true, ref theSpirLogSummary);
            if (result.Equals(string.Empty))
            {
                this.isErrorFoundSkipLoading = true;
            }
            equipmentManufacturer.Email = result;

            // The email pattern is likewise tested on the value left by the mandatory check,
            // including an empty one.
            if (!emailValidation.IsMatch(equipmentManufacturer.Email))
            {
                //Message with Code Error1010
                string message = "Equipment manufacturer email is not valid in column '" + this.MandatoryHeaderNamesList[1]["cmbEquipEmail"] + "'. Equipment: '" + equipmentDescription + "' will not be imported.";
                this.generalInfoLogSummary.NumberOfErrors++;
                theSpirLogSummary.NumberOfErrors++;
                this.isErrorFoundSkipLoading = true;
                writeToLog(mEquipmentLogValue, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, rowNumber, "Error1010", message);
            }

            // Called with the equipment-manufacturer flag set to true. It receives the validated
            // values, so any cleared or emptied fields go through as they are now.
            equipment.EquipManuf = this.ProcessCompanyBuffered(equipmentManufacturer.Name, equipmentManufacturer.Address1,
                equipmentManufacturer.Address2, equipmentManufacturer.Address3, equipmentManufacturer.Fax,
                equipmentManufacturer.FocalPoint, equipmentManufacturer.Country, equipmentManufacturer.Phone,
                equipmentManufacturer.Email, equipmentManufacturer.SupplierCode, true, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, rowNumber, ref theSpirLogSummary, mEquipmentLogValue);

            //Number of equipment units
            result = CheckMandatoryNumber<int>(dtSPILBatch.Rows[rowNumberSPILBatch][this.MandatoryHeaderNamesList[1]["cmbUnits"]].ToString().Trim(), 4, rowNumber, this.MandatoryHeaderNamesList[1]["cmbUnits"], mEquipmentLogValue, equipmentDescription, ref theSpirLogSummary).ToString();
            // The number check yields -1 on failure. Comparing its string form with "-1" is how
            // the failure is detected, and "-1" is still stored in NumberUnits.
            if (result.Equals("-1"))
            {
                this.isErrorFoundSkipLoading = true;
            }
            equipment.NumberUnits = result;

            if (OptionalHeaderNamesList[1].ContainsKey("cmbDocsSubmit")
                && dtSPILBatch.Rows[0].Table.Columns.Contains(this.OptionalHeaderNamesList[1]["cmbDocsSubmit"].ToString().Trim()))
            {
                //Check optional equipment doc location
                equipment.PathToDoc = this.CheckOptionalString(dtSPILBatch.Rows[rowNumberSPILBatch][this.OptionalHeaderNamesList[1]["cmbDocsSubmit"]].ToString().Trim(), 250, rowNumber, this.OptionalHeaderNamesList[1]["cmbDocsSubmit"], mEquipmentLogValue, equipmentDescription, ref theSpirLogSummary);
            }

            return equipment;
        }//CreateEquipmentInformation
        #endregion

        #region ReportProgressOnProcessingRows
        /// <summary>
        /// Report progress on processing rows while importing SPIL file
        /// </summary>
        /// <param name="numberOfRowsToImport">number of rows to import in the SPIL file</param>
        /// <param name="status">0/1</param>
        private void ReportProgressOnProcessingRows(int numberOfRowsToImport, int status)
        {
            // Progress events are not raised during unit test runs.
            if (!mUnitTestRun)
            {
                // Produces text such as "Processing row: 12/250". The bar's maximum is the total
                // row count.
                this.progress = new ProgressEventArgs(string.Empty, "Processing row: " + rowCounter + "/" + numberOfRowsToImport, string.Empty, 0, numberOfRowsToImport, 0, 0, false);
                this.progress.Status1 = status;

                RaiseProgressEvent(this.progress);
            }// if
        }//ReportProgressOnProcessingRows 
        #endregion

        #region CopyColumnDefintionFromExcelColumns
        /// <summary>
        /// Copies only column names and types, not rows. Rows imported later with ImportRow must
        /// match this schema for their values to land in the right columns.
        /// </summary>
        private DataTable CopyColumnDefintionFromExcelColumns(DataTable impxls)
        {
            DataTable dtStage = new DataTable();
            DataColumn col;

            foreach (DataColumn column in impxls.Columns)
            {
                col = new DataColumn(column.ColumnName, column.DataType);
                dtStage.Columns.Add(col);
            }

            return dtStage;
        }//CopyColumnDefintionFromExcelColumns 
        #endregion

        #region GetNextBatch
        private bool GetNextBatch(DataTable impxls, int iBatchNumber, DataTable dtSPILBatch)
        {
            //Select current records from WorkSheet-based datatable
            string columnName = (this.mPurchOrder ?? string.Empty).Replace("\\", "\\\\").Replace("]", "\\]");
            string purchaseOrderValue = (this.mBatchPurchOrder[iBatchNumber] ?? string.Empty).Replace("'", "''");
            DataRow[] currentRows = impxls.Select("[" + columnName + "] = '" + purchaseOrderValue + "'");

            //We should check whether atleast "one" row has isValidSparepart column with value true before allowing it to import in that batch.
            if (currentRows.Length > 0)
            {
                // Only the first matching row is checked. The whole batch is skipped when that row
                // is flagged as not a valid spare part.
                if (currentRows[0]["isValidSparepart"] != null && !Convert.ToBoolean(currentRows[0]["isValidSparepart"]))
                {
                    //This batch contains data which was not a valid spare part, then skip this batch and move to next batch.
                    return true;
                }
            }
            else
            {
                //There are no rows to process in the current batch, so move to next batch.
                return true;
            }

            #region Create a new batch from whole input data
            // Returning true means "skip this batch". Rows are only appended after both skip
            // checks pass. They are appended, not replacing anything, so dtSPILBatch must be empty
            // when the method is called.
            foreach (DataRow dr in currentRows)
            {
                dtSPILBatch.ImportRow(dr);
            } 
            #endregion

            return false;
        }//GetNextBatch 
        #endregion

        #region CreateOptionalSPIR
        /// <summary>
        /// SPIR-level plant, plant number and revision remarks are taken from the first row of the
        /// batch only. Every row in a batch shares the same purchase order.
        /// </summary>
        private LogSummary CreateOptionalSPIR(DataTable dtSPILBatch, int rowNumber, LogSummary theSpirLogSummary)
        {
            if (OptionalHeaderNamesList[0].ContainsKey("cmbPlant")
                && dtSPILBatch.Rows[0].Table.Columns.Contains(this.OptionalHeaderNamesList[0]["cmbPlant"].ToString().Trim()))
            {
                this.spirHistoryInformation.Plant = this.CheckOptionalString(dtSPILBatch.Rows[0][this.OptionalHeaderNamesList[0]["cmbPlant"]].ToString().Trim(), 30, rowNumber, this.OptionalHeaderNamesList[0]["cmbPlant"], mSPIRLogValue, SpilSpir.SpirDescrip, ref theSpirLogSummary);

                // The plant value is kept both in the history record and on SpilSpir, so both
                // carry the checked value.
                SpilSpir.StrPlant = this.spirHistoryInformation.Plant;

            }

            if (OptionalHeaderNamesList[0].ContainsKey("cmbPlantNo")
                && dtSPILBatch.Rows[0].Table.Columns.Contains(this.OptionalHeaderNamesList[0]["cmbPlantNo"].ToString().Trim()))
            {
                // The plant number limit is 50 characters, compared with 30 for the plant.
                SpilSpir.StrPlantnumber = this.CheckOptionalString(dtSPILBatch.Rows[0][this.OptionalHeaderNamesList[0]["cmbPlantNo"]].ToString().Trim(), 50, rowNumber, this.OptionalHeaderNamesList[0]["cmbPlantNo"], mSPIRLogValue, SpilSpir.SpirDescrip, ref theSpirLogSummary);
                this.spirHistoryInformation.PlantNumber = SpilSpir.StrPlantnumber;

            }

            //RevisionRemarks
            if (OptionalHeaderNamesList[0].ContainsKey("cmbRevisionRemarks")
                && dtSPILBatch.Rows[0].Table.Columns.Contains(this.OptionalHeaderNamesList[0]["cmbRevisionRemarks"].ToString().Trim()))
            {
                // Revision remarks allow up to 132 characters.
                this.spirHistoryInformation.RevisionRemarks = this.CheckOptionalString(dtSPILBatch.Rows[0][this.OptionalHeaderNamesList[0]["cmbRevisionRemarks"]].ToString().Trim(), 132, rowNumber, this.OptionalHeaderNamesList[0]["cmbRevisionRemarks"], mSPIRLogValue, SpilSpir.SpirDescrip, ref theSpirLogSummary);
            }

            // The summary is returned so the caller gets the counts updated by the checks above.
            return theSpirLogSummary;
        }//CreateOptionalSPIR 
        #endregion

        #endregion
    }
}

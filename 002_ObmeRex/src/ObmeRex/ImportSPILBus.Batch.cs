/*
 * Imports a SPIL data table one SPIR batch at a time. A file-wide consistency check runs first.
 * Each batch of rows is then copied into a working table and sorted, and turned into a SPIR header
 * plus a flat list of equipment with units and spare parts. That list is then arranged into a
 * parent/child equipment tree using the units' tag numbers. Any error in a batch sets
 * isErrorFoundSkipLoading, which is reset for each batch and finally decides whether that SPIR is
 * saved or counted as dropped. Error and warning counts go to generalInfoLogSummary and to the
 * per-SPIR LogSummary kept in mSPIRLogEntrys, and the save mode comes from the matching
 * mSpirInfoInSpilFile entry.
 */
using System;
using System.Collections.Generic;
using Espir_Data;
using Espir_Properties;
using System.Data;


namespace ObmeRex
{
    public partial class ImportSPILBus : BaseBus
    {

        #region Main methods

        /// <summary>
        /// Returns false when the table is null, when the consistency check yields null, or right
        /// after a SPIR whose save action is 2. Otherwise it returns true, which includes an empty
        /// table, a file already flagged by the check, and an unknown-key stop. Any exception is
        /// logged as Error1082 and rethrown.
        /// </summary>
        private bool ImportSPILBatch(DataTable SPILs)
        {
            // A null table is a failure rather than an empty import, so the caller sees false.
            if (SPILs == null)
            {
                return false;
            }

            // An empty table counts as a successful import; nothing is checked, logged or counted.
            if (SPILs.Rows.Count == 0)
            {
                //nothing to import
                return true;
            }

            UpdateProgress("Check SPIL file consistency...");

            // The row count is taken before the consistency check replaces the table, so progress
            // is reported against the size of the table that was passed in.
            int countRows = SPILs.Rows.Count;
            // The check returns the table to work on. Null from it means the file cannot be
            // processed at all.
            SPILs = CheckSparePartInfoAcrossSPILFile(SPILs);
            if (SPILs == null)
            {
                return false;
            }

            // When the error flag is already set after the check, nothing is loaded. Every SPIR
            // listed in mSpirInfoInSpilFile is counted as dropped, yet the method still returns
            // true.
            if (isErrorFoundSkipLoading)
            {
                generalInfoLogSummary.NumberOfSpirsDropped = mSpirInfoInSpilFile.Count;
                return true;
            }

            try
            {
                // Holds equipment field values during a batch and is cleared at the start of each
                // batch.
                Dictionary<string, string> equipValue = new Dictionary<string, string>();

                // Working table with the same columns as the Excel import but no rows. The same
                // table is cleared and refilled for every batch.
                DataTable SPILSingle = CopyColumnDefintionFromExcelColumns(SPILs);
                // Collects the purchase order of each SPIR handled so far in this call. It is
                // passed to CreateMandatorySPIR before the current order is appended.
                List<string> ListOfImportedPurchaseOrder = new List<string>();

                // These holders are created once and reused. SpilEquip is cleared per batch, and
                // the spare-part objects are replaced by fresh instances for every new spare part
                // below.
                EquipmentList SpilEquip = new EquipmentList();
                EquipmentList ImportedEquipments = new EquipmentList();
                SP SpilSpare = new SP();
                SpareSupplier SpilSpareSupplier = new SpareSupplier();
                SpareAdvice SpilSpareAdvice = new SpareAdvice();
                SpareSpirEquip SpilSpareSpirEquipAux = new SpareSpirEquip();
                // EquipUnitsList and importedEquipUnitsCount are cleared for each equipment.
                // equipTagRegister maps a unit tag to the equipment that owns it and is cleared
                // for each SPIR.
                var EquipUnitsList = new Dictionary<string, EquipUnit>();
                var importedEquipUnitsCount = new Dictionary<string, int>();
                var equipTagRegister = new Dictionary<string, Equipment>();

                // Walks the batch indexes from last to first; spirIndex is only handed to
                // GetNextBatch, which fills SPILSingle.
                for (int spirIndex = mBatchPurchOrder.Count - 1; spirIndex >= 0; spirIndex--)
                {
                    // rowCounter only feeds progress reporting. It is bumped here, again per
                    // equipment, and again per row scanned, so it can run ahead of the real row
                    // count.
                    this.rowCounter++;
                    // The error flag applies to one SPIR, so each batch starts clean. Any step
                    // below that sets it causes this SPIR to be dropped instead of saved.
                    isErrorFoundSkipLoading = false;
                    SPILSingle.Clear();
                    SpilEquip.Clear();
                    equipValue.Clear();

                    //Set up progress event
                    ReportProgressOnProcessingRows(countRows, this.rowCounter);

                    // The batch is processed only when GetNextBatch returns false; when it returns
                    // true the batch is skipped without any logging.
                    if (!GetNextBatch(SPILs, spirIndex, SPILSingle))
                    {
                        //--Start process for SPIL file data	
                        SortImportedSpilData(SPILSingle);
                        // ToTable copies the DefaultView with its current sort as a new table
                        // named "impxls". All row indexes below therefore follow the sorted order,
                        // not the order in the file.
                        SPILSingle = SPILSingle.DefaultView.ToTable("impxls");

                        //SPIR mandatory Fields

                        string SpirLogKey = SPILSingle.Rows[0][MandatoryHeaderNamesList[0]["cmbPurchOrder"]].ToString().Trim();
                        LogSummary SPIRSummaryLog = new LogSummary();

                        // The log key is the trimmed purchase order of the first sorted row. It
                        // has to exist already in mSPIRLogEntrys, because this method only updates
                        // entries and never creates them.
                        if (this.mSPIRLogEntrys.ContainsKey(SpirLogKey))
                        {
                            SPIRSummaryLog = this.mSPIRLogEntrys[SpirLogKey];
                        }
                        else
                        {
                            // An unknown key shows an error dialog through RaiseDecisionEvent. The
                            // break then leaves the batch loop, so any remaining batches are not
                            // processed and the method still reports finished and returns true.
                            string aMsg = string.Format("Unexpected error occurred - unknown key{0}Please reload the SPIL", Environment.NewLine);
                            DecisionEventArgs aMessageEvent = new DecisionEventArgs("SPIL import", aMsg, DecisionEventArgs.CYButtons.OK, DecisionEventArgs.CYIcons.Error);
                            RaiseDecisionEvent(aMessageEvent);
                            break;
                        }

                        SPIRSummaryLog.ExtraInfo = SPILSingle.Rows[0][MandatoryHeaderNamesList[0]["cmbSpirDescr"]].ToString().Trim();
                        SPIRSummaryLog.Name = SPILSingle.Rows[0][MandatoryHeaderNamesList[0]["cmbPurchOrder"]].ToString().Trim();

                        // Marked imported up front; this is set back to false near the end if the
                        // SPIR ends up dropped.
                        SPIRSummaryLog.spirImported = true;

                        int rowCounterCurrentBlock;
                        // The first row's Excel row number is used for SPIR-level log entries; it
                        // becomes 0 if the cell does not parse as an integer.
                        int.TryParse(SPILSingle.Rows[0]["ExcelRowNumber"].ToString(), out rowCounterCurrentBlock);
                        // Assigned back because CreateMandatorySPIR returns the summary it
                        // updated. It also fills SpilSpir, whose PurchaseOrder is read right
                        // after.
                        SPIRSummaryLog = CreateMandatorySPIR(SPILSingle, rowCounterCurrentBlock, SPIRSummaryLog, ListOfImportedPurchaseOrder);

                        // Appended only after CreateMandatorySPIR has run, so during that call the
                        // list holds just the purchase orders of earlier SPIRs in this import.
                        ListOfImportedPurchaseOrder.Add(SpilSpir.PurchaseOrder);

                        //Optional SPIR fields
                        SPIRSummaryLog = CreateOptionalSPIR(SPILSingle, rowCounterCurrentBlock, SPIRSummaryLog);
                        // The tag register for this SPIR's rows is built once here and used by
                        // HandleUnits for every equipment in the batch.
                        Dictionary<string, Equipment> tagsFound = InitialiseEquipmentTagRegister(SPILSingle);

                        // Leading spare duplicates are checked per SPIR, so this dictionary is
                        // cleared per batch. mLeadingSparesInSPIL is not cleared in this method
                        // and so spans every SPIR handled in this call.
                        mLeadingSparesInSPIR.Clear();

                        // Each pass builds one equipment from row j and the rows after it that
                        // belong to it. At the end j is moved so the next pass starts at the first
                        // row not used.
                        for (int j = 0; j < SPILSingle.Rows.Count; j++)
                        {
                            this.rowCounter++;
                            EquipUnitsList.Clear();
                            importedEquipUnitsCount.Clear();

                            //Set up progress event
                            ReportProgressOnProcessingRows(countRows, this.rowCounter);
                            // Per-row Excel row number for log entries; it becomes 0 when
                            // unparsable and is updated again inside the row scan.
                            int.TryParse(SPILSingle.Rows[j]["ExcelRowNumber"].ToString(), out rowCounterCurrentBlock);

                            // Create Equipment
                            var currentEquipment = CreateEquipmentInformation(SPILSingle, j, rowCounterCurrentBlock, ref SPIRSummaryLog);
                            //Check whether old equipment or new equipment
                            int equipCount;
                            // The equipment's unit count decides which following rows belong to
                            // it; a non-numeric NumberUnits gives 0.
                            int.TryParse(currentEquipment.NumberUnits, out equipCount);

                            // z scans forward from j. aLCdSPName and aLCdSPPartNo hold the
                            // previous row's supplier name and part number; they start empty, so
                            // the first row with either value always starts a new spare part.
                            int z = j;
                            string aLCdSPName = string.Empty, aLCdSPPartNo = string.Empty;
                            do
                            {
                                int.TryParse(SPILSingle.Rows[z]["ExcelRowNumber"].ToString(), out rowCounterCurrentBlock);
                                this.rowCounter++;
                                int unitsInRow = 0;
                                int.TryParse(SPILSingle.Rows[z][MandatoryHeaderNamesList[1]["cmbUnits"]].ToString().Trim(), out unitsInRow);
                                // A row ends this equipment when its unit count differs from
                                // equipCount or NextEquipmentIsNewEquipment reports a new
                                // equipment. The row at z == j is tested as well, so an equipment
                                // can end up with no rows at all.
                                if (unitsInRow != equipCount || NextEquipmentIsNewEquipment(SPILSingle.Rows[z][MandatoryHeaderNamesList[1]["cmbEquipDescr"]].ToString().Trim(), SPILSingle.Rows[z][MandatoryHeaderNamesList[1]["cmbManufModelType"]].ToString().Trim(), equipmentDescription))
                                {
                                    // Next row is new equipment ignore rest
                                    break;
                                }

                                // Adds the unit described by row z to this equipment's unit
                                // collections; units are gathered for every row, including rows
                                // that only repeat the previous spare.
                                ProcessEquipmentUnit(SPILSingle, z, rowCounterCurrentBlock, ref SPIRSummaryLog, EquipUnitsList,
                                                     importedEquipUnitsCount,
                                                     currentEquipment);

                                // Unlike the TryParse calls, Convert.ToInt32 throws for a value it
                                // cannot convert. The outer catch then logs and rethrows it, which
                                // ends the whole import.
                                int progress = Convert.ToInt32(SPILSingle.Rows[z]["ExcelRowNumber"]);
                                ReportProgressOnProcessingRows(countRows, progress);
                                //Get Spare Parts
                                {
                                    string lCdSPName = SPILSingle.Rows[z][MandatoryHeaderNamesList[2]["cmbSPName"]].ToString().Trim();
                                    string lCdSPPartNo = SPILSingle.Rows[z][MandatoryHeaderNamesList[2]["cmbEqPartNo"]].ToString().Trim();
                                    // Rows with neither a supplier name nor a part number
                                    // contribute a unit but no spare part.
                                    if (!string.IsNullOrWhiteSpace(lCdSPName) || !string.IsNullOrWhiteSpace(lCdSPPartNo))
                                    {
                                        // Consecutive rows with the same supplier name and part
                                        // number make one spare part. For example, rows (A, 10),
                                        // (A, 10), (A, 11) give two spare parts, while (A, 10),
                                        // (A, 11), (A, 10) give three.
                                        if (!aLCdSPName.Equals(lCdSPName) || !aLCdSPPartNo.Equals(lCdSPPartNo))
                                        {
                                            // Fresh spare, supplier, advice and equipment-link
                                            // objects for each new spare part, all marked IsNew,
                                            // so every spare added to the equipment gets its own
                                            // set of details.
                                            SpilSpare = new SP();
                                            SpilSpare.IsNew = true;
                                            SpilSpare.SpareParts.IsNew = true;

                                            SpilSpareSupplier = new SpareSupplier();
                                            SpilSpareSupplier.IsNew = true;

                                            SpilSpareAdvice = new SpareAdvice();
                                            SpilSpareAdvice.IsNew = true;

                                            SpilSpareSpirEquipAux = new SpareSpirEquip();
                                            SpilSpareSpirEquipAux.IsNew = true;

                                            // is Leading spare part
                                            SpilSpare.isLeadingSparePart = Convert.ToBoolean(SPILSingle.Rows[z]["isLeadingSparePart"]);
                                            SpilSpare.isLeadingSparePartInSPIR = Convert.ToBoolean(SPILSingle.Rows[z]["isLeadingSparePartInSPIR"]);

                                            // A spare part flagged for dropping marks the whole
                                            // SPIR as erroneous, not just this row. Like the
                                            // leading flags above, Convert.ToBoolean throws on a
                                            // value it cannot convert.
                                            if (Convert.ToBoolean(SPILSingle.Rows[z]["dropSparePart"]))
                                            {
                                                isErrorFoundSkipLoading = true;
                                            }

                                            // Spare Part
                                            SpilSpare.SpareParts.SpareDescr = SPILSingle.Rows[z][MandatoryHeaderNamesList[2]["cmbPartDescr"]].ToString().Trim();
                                            SpilSpare.SpareParts.Measure = SPILSingle.Rows[z][MandatoryHeaderNamesList[2]["cmbUoM"]].ToString().Trim();

                                            // Optional columns follow one pattern: a value is read
                                            // only when the field is mapped in
                                            // OptionalHeaderNamesList[2] and the mapped column
                                            // exists in the working table. Otherwise the property
                                            // keeps the value of the new object.
                                            if (OptionalHeaderNamesList[2].ContainsKey("cmbOrgPartNo") &&
                                                SPILSingle.Rows[0].Table.Columns.Contains(
                                                    OptionalHeaderNamesList[2]["cmbOrgPartNo"].ToString().Trim()))
                                            {
                                                SpilSpare.SpareParts.ManuFactOrderNo =
                                                    SPILSingle.Rows[z][OptionalHeaderNamesList[2]["cmbOrgPartNo"]].ToString().
                                                        Trim();
                                            }

                                            if (OptionalHeaderNamesList[2].ContainsKey("cmbOrgManufName") &&
                                                SPILSingle.Rows[0].Table.Columns.Contains(
                                                    OptionalHeaderNamesList[2]["cmbOrgManufName"].ToString().Trim()))
                                            {
                                                SpilSpare.SpareParts.Manufact =
                                                    SPILSingle.Rows[z][OptionalHeaderNamesList[2]["cmbOrgManufName"]].ToString().
                                                        Trim();
                                            }

                                            if (OptionalHeaderNamesList[2].ContainsKey("cmbDimensions") &&
                                                SPILSingle.Rows[0].Table.Columns.Contains(
                                                    OptionalHeaderNamesList[2]["cmbDimensions"].ToString().Trim()))
                                            {
                                                SpilSpare.SpareParts.Dimension =
                                                    SPILSingle.Rows[z][OptionalHeaderNamesList[2]["cmbDimensions"]].ToString().Trim
                                                        ();
                                            }

                                            if (OptionalHeaderNamesList[2].ContainsKey("cmbMaterial") &&
                                                SPILSingle.Rows[0].Table.Columns.Contains(
                                                    OptionalHeaderNamesList[2]["cmbMaterial"].ToString().Trim()))
                                            {
                                                SpilSpare.SpareParts.SparepartMaterial =
                                                    SPILSingle.Rows[z][OptionalHeaderNamesList[2]["cmbMaterial"]].ToString().Trim
                                                        ();
                                            }

                                            if (OptionalHeaderNamesList[2].ContainsKey("cmbHazardous") &&
                                                SPILSingle.Rows[0].Table.Columns.Contains(
                                                    OptionalHeaderNamesList[2]["cmbHazardous"].ToString().Trim()))
                                            {
                                                SpilSpare.SpareParts.Hazardous =
                                                    SPILSingle.Rows[z][OptionalHeaderNamesList[2]["cmbHazardous"]].ToString().Trim
                                                        ();
                                            }

                                            if (OptionalHeaderNamesList[2].ContainsKey("cmbShelfLife") &&
                                                SPILSingle.Rows[0].Table.Columns.Contains(
                                                    OptionalHeaderNamesList[2]["cmbShelfLife"].ToString().Trim()))
                                            {
                                                SpilSpare.SpareParts.ShelfLife =
                                                    SPILSingle.Rows[z][OptionalHeaderNamesList[2]["cmbShelfLife"]].ToString().Trim
                                                        ();
                                            }

                                            if (OptionalHeaderNamesList[2].ContainsKey("cmbSuppInfo") &&
                                                SPILSingle.Rows[0].Table.Columns.Contains(
                                                    OptionalHeaderNamesList[2]["cmbSuppInfo"].ToString().Trim()))
                                            {
                                                SpilSpare.SpareParts.Userdef1 =
                                                    SPILSingle.Rows[z][OptionalHeaderNamesList[2]["cmbSuppInfo"]].ToString().Trim();
                                            }

                                            // Userdef2 is filled only when EPC features are
                                            // enabled, even if the column is mapped.
                                            if (ESPIR_Environment.EnableEPCFeatures && OptionalHeaderNamesList[2].ContainsKey("cmbAdvInfo") &&
                                                SPILSingle.Rows[0].Table.Columns.Contains(
                                                    OptionalHeaderNamesList[2]["cmbAdvInfo"].ToString().Trim()))
                                            {
                                                SpilSpare.SpareParts.Userdef2 =
                                                    SPILSingle.Rows[z][OptionalHeaderNamesList[2]["cmbAdvInfo"]].ToString().Trim();
                                            }

                                            // The supplier record starts with all eleven
                                            // constructor arguments empty. It is then filled from
                                            // the mandatory supplier columns, and from the
                                            // optional address and fax columns where they are
                                            // mapped.
                                            CompanyInformation CoInfo = new CompanyInformation(string.Empty, string.Empty,
                                                                                           string.Empty, string.Empty,
                                                                                           string.Empty, string.Empty,
                                                                                           string.Empty, string.Empty,
                                                                                           string.Empty, string.Empty,
                                                                                           string.Empty);
                                            // Supplier - Mandatory
                                            CoInfo.Address1 = SPILSingle.Rows[z][MandatoryHeaderNamesList[2]["cmbSPAddress"]].ToString().Trim();
                                            CoInfo.Country = SPILSingle.Rows[z][MandatoryHeaderNamesList[2]["cmbSPCountry"]].ToString().Trim();
                                            CoInfo.Name = SPILSingle.Rows[z][MandatoryHeaderNamesList[2]["cmbSPName"]].ToString().Trim();
                                            CoInfo.Email = SPILSingle.Rows[z][MandatoryHeaderNamesList[2]["cmbSPEmail"]].ToString().Trim();
                                            CoInfo.FocalPoint = SPILSingle.Rows[z][MandatoryHeaderNamesList[2]["cmbSPContactPerson"]].ToString().Trim();
                                            CoInfo.Phone = SPILSingle.Rows[z][MandatoryHeaderNamesList[2]["cmbSPTelephoneNumber"]].ToString().Trim();

                                            //supplier  - Optional Fields
                                            if (OptionalHeaderNamesList[2].ContainsKey("cmbSPAddress2") && SPILSingle.Rows[0].Table.Columns.Contains(OptionalHeaderNamesList[2]["cmbSPAddress2"].ToString().Trim()))
                                            {
                                                CoInfo.Address2 = SPILSingle.Rows[z][OptionalHeaderNamesList[2]["cmbSPAddress2"]].ToString().Trim();
                                            }

                                            if (OptionalHeaderNamesList[2].ContainsKey("cmbSPAddress3") && SPILSingle.Rows[0].Table.Columns.Contains(OptionalHeaderNamesList[2]["cmbSPAddress3"].ToString().Trim()))
                                            {
                                                CoInfo.Address3 = SPILSingle.Rows[z][OptionalHeaderNamesList[2]["cmbSPAddress3"]].ToString().Trim();
                                            }

                                            if (OptionalHeaderNamesList[2].ContainsKey("cmbSPFaxNumber") && SPILSingle.Rows[0].Table.Columns.Contains(OptionalHeaderNamesList[2]["cmbSPFaxNumber"].ToString().Trim()))
                                            {
                                                CoInfo.Fax = SPILSingle.Rows[z][OptionalHeaderNamesList[2]["cmbSPFaxNumber"]].ToString().Trim();
                                            }

                                            //manuf
                                            CheckEquipmentManufacturerInformation(ref CoInfo, mSParePartLogValue, SpilSpare.SpareParts.SpareDescr,
                                                                                  SPILSingle.Rows[z], SPILSingle.Columns,
                                                                                  ref SPIRSummaryLog, rowCounterCurrentBlock);
                                            // --Spare Parts Supplier information
                                            SpilSpareSupplier.SupplOrderNumb = SPILSingle.Rows[z][MandatoryHeaderNamesList[2]["cmbEqPartNo"]].ToString().Trim();
                                            // The raw supplier part number and a cleaned form of
                                            // it, produced by BOFunctions.Clean with 40 as its
                                            // second argument, are both kept on the supplier
                                            // record.
                                            SpilSpareSupplier.SupplOrderNumbClean = BOFunctions.Clean(SpilSpareSupplier.SupplOrderNumb, 40);

                                            // The supplier company is resolved to an ID from all
                                            // the gathered company fields. The leading flag, the
                                            // SPIR details and the row number are passed along for
                                            // its logging.
                                            SpilSpareSupplier.CompanyID = ProcessCompanyBuffered(CoInfo.Name, CoInfo.Address1, CoInfo.Address2, CoInfo.Address3, CoInfo.Fax, CoInfo.FocalPoint, CoInfo.Country, CoInfo.Phone, CoInfo.Email, CoInfo.SupplierCode, SpilSpare.isLeadingSparePart, this.SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, rowCounterCurrentBlock, ref SPIRSummaryLog, mSParePartLogValue);

                                            // Currency, delivery time, lead-time type and supply
                                            // date are stored only for spares that are leading in
                                            // the SPIL or in the SPIR.
                                            if (SpilSpare.isLeadingSparePart || SpilSpare.isLeadingSparePartInSPIR)
                                            {
                                                // Currency
                                                SpilSpareSupplier.Currency = SPILSingle.Rows[z][MandatoryHeaderNamesList[2]["cmbCurrency"]].ToString().Trim();
                                                // Date delivery 
                                                SpilSpareSupplier.SupplDelivTime = SPILSingle.Rows[z][MandatoryHeaderNamesList[2]["cmbDelivTime"]].ToString().Trim();
                                                SpilSpareSupplier.LeadTimeType = SPILSingle.Rows[z][MandatoryHeaderNamesList[2]["cmbDelivType"]].ToString().Trim().Trim();
                                                // The supply date is today's date with the time cut
                                                // off, not a value taken from the file.
                                                SpilSpareSupplier.SupplDate = DateTime.Now.Date;

                                            }

                                            // EPC Organisation Artikel Nummer
                                            if (ESPIR_Environment.EnableEPCFeatures && OptionalHeaderNamesList[2].ContainsKey("cmbEPCArtNo") && SPILSingle.Rows[0].Table.Columns.Contains(OptionalHeaderNamesList[2]["cmbEPCArtNo"].ToString().Trim()))
                                            {
                                                // The EPC article number is read only with EPC
                                                // features enabled and the column mapped.
                                                SpilSpareSupplier.EPCArtNo = SPILSingle.Rows[z][OptionalHeaderNamesList[2]["cmbEPCArtNo"]].ToString().Trim();
                                            }

                                            // Assign supplier to spare part
                                            SpilSpare.SpareSupplier = SpilSpareSupplier;

                                            //Spare Equipment
                                            SpilSpareSpirEquipAux.DrawNo = SPILSingle.Rows[z][MandatoryHeaderNamesList[2]["cmbDrawNo"]].ToString().Trim();
                                            SpilSpareSpirEquipAux.PosNo = SPILSingle.Rows[z][MandatoryHeaderNamesList[2]["cmbPosNo"]].ToString().Trim();

                                            int NumParts;
                                            // A part count that is not an integer logs Error1003
                                            // and marks the SPIR for dropping. The spare is still
                                            // added to the equipment but is never saved, since the
                                            // whole SPIR is skipped.
                                            if (int.TryParse(SPILSingle.Rows[z][MandatoryHeaderNamesList[2]["cmbParts"]].ToString().Trim(), out NumParts))
                                            {
                                                SpilSpareSpirEquipAux.NoPartsEquip = NumParts;
                                            }
                                            else
                                            {
                                                string strErrorMessage = "Invalid character found in column '"
                                                                         + MandatoryHeaderNamesList[2]["cmbParts"]
                                                                         + "'. Expecting an integer data type. Spare part '" +
                                                                         SpilSpare.SpareParts.SpareDescr
                                                                         + "' will not be imported.";
                                                writeToLog(mSParePartLogValue, this.SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip,
                                                           rowCounterCurrentBlock, "Error1003", strErrorMessage);
                                                this.generalInfoLogSummary.NumberOfErrors++;
                                                SPIRSummaryLog.NumberOfErrors++;
                                                isErrorFoundSkipLoading = true;
                                            }

                                            // URL of manufacturer parts list  2016
                                            if (OptionalHeaderNamesList[2].ContainsKey("cmbWebPartsLists") && SPILSingle.Rows[0].Table.Columns.Contains(OptionalHeaderNamesList[2]["cmbWebPartsLists"].ToString().Trim()))
                                            {
                                                // The three URL fields and the three supplier advice
                                                // fields below are optional and are read with the
                                                // same mapped-and-present check.
                                                SpilSpareSpirEquipAux.URLTechSpec = SPILSingle.Rows[z][OptionalHeaderNamesList[2]["cmbWebPartsLists"]].ToString().Trim();

                                            }

                                            // URL manufacturer’s manual or drawings for parts listed in this SP list 2016
                                            if (OptionalHeaderNamesList[2].ContainsKey("cmbWebManufDraw") && SPILSingle.Rows[0].Table.Columns.Contains(OptionalHeaderNamesList[2]["cmbWebManufDraw"].ToString().Trim()))
                                            {
                                                SpilSpareSpirEquipAux.URLManufDraw = SPILSingle.Rows[z][OptionalHeaderNamesList[2]["cmbWebManufDraw"]].ToString().Trim();

                                            }

                                            // URL of eventual equipment specific maintenance  manual 2016
                                            if (OptionalHeaderNamesList[2].ContainsKey("cmbWebMaintManual") && SPILSingle.Rows[0].Table.Columns.Contains(OptionalHeaderNamesList[2]["cmbWebMaintManual"].ToString().Trim()))
                                            {
                                                SpilSpareSpirEquipAux.URLTechManual = SPILSingle.Rows[z][OptionalHeaderNamesList[2]["cmbWebMaintManual"]].ToString().Trim();

                                            }



                                            // Assign new Spare Equipment
                                            SpilSpare.SpareSpirEquips = SpilSpareSpirEquipAux;

                                            // Suppliers Commissioning Advice  2016
                                            if (OptionalHeaderNamesList[2].ContainsKey("cmbVendorCommAdvice") && SPILSingle.Rows[0].Table.Columns.Contains(OptionalHeaderNamesList[2]["cmbVendorCommAdvice"].ToString().Trim()))
                                            {
                                                SpilSpareAdvice.SupplCom = SPILSingle.Rows[z][OptionalHeaderNamesList[2]["cmbVendorCommAdvice"]].ToString().Trim();
                                            }

                                            // Suppliers Initial Advice  2016
                                            if (OptionalHeaderNamesList[2].ContainsKey("cmbVendorInitAdvice") && SPILSingle.Rows[0].Table.Columns.Contains(OptionalHeaderNamesList[2]["cmbVendorInitAdvice"].ToString().Trim()))
                                            {
                                                SpilSpareAdvice.SupplInit = SPILSingle.Rows[z][OptionalHeaderNamesList[2]["cmbVendorInitAdvice"]].ToString().Trim();
                                            }
                                            // Suppliers  Norm Advice  2016
                                            if (OptionalHeaderNamesList[2].ContainsKey("cmbVendorNormAdvice") && SPILSingle.Rows[0].Table.Columns.Contains(OptionalHeaderNamesList[2]["cmbVendorNormAdvice"].ToString().Trim()))
                                            {
                                                SpilSpareAdvice.SupplNorm = SPILSingle.Rows[z][OptionalHeaderNamesList[2]["cmbVendorNormAdvice"]].ToString().Trim();
                                            }

                                            // Manufacturer’S  Commissioning Advice  2016
                                            if (ESPIR_Environment.EnableEPCFeatures && OptionalHeaderNamesList[2].ContainsKey("cmbEPCCommAdvice") && SPILSingle.Rows[0].Table.Columns.Contains(OptionalHeaderNamesList[2]["cmbEPCCommAdvice"].ToString().Trim()))
                                            {
                                                // The three EPC advice fields require EPC features
                                                // in addition to the mapped column.
                                                SpilSpareAdvice.EPCCom = SPILSingle.Rows[z][OptionalHeaderNamesList[2]["cmbEPCCommAdvice"]].ToString().Trim();
                                            }

                                            // Manufacturer’S  Initial Advice  2016
                                            if (ESPIR_Environment.EnableEPCFeatures && OptionalHeaderNamesList[2].ContainsKey("cmbEPCInitAdvice") && SPILSingle.Rows[0].Table.Columns.Contains(OptionalHeaderNamesList[2]["cmbEPCInitAdvice"].ToString().Trim()))
                                            {
                                                SpilSpareAdvice.EPCInit = SPILSingle.Rows[z][OptionalHeaderNamesList[2]["cmbEPCInitAdvice"]].ToString().Trim();
                                            }
                                            // Manufacturer’S  Norm Advice  2016
                                            if (ESPIR_Environment.EnableEPCFeatures && OptionalHeaderNamesList[2].ContainsKey("cmbEPCNormAdvice") && SPILSingle.Rows[0].Table.Columns.Contains(OptionalHeaderNamesList[2]["cmbEPCNormAdvice"].ToString().Trim()))
                                            {
                                                SpilSpareAdvice.EPCNorm = SPILSingle.Rows[z][OptionalHeaderNamesList[2]["cmbEPCNormAdvice"]].ToString().Trim();
                                            }

                                            // Assign Sapre Advisory information
                                            SpilSpare.SpareAdvices = SpilSpareAdvice;

                                            // Runs before the original-manufacturer check below,
                                            // and receives the spare by ref, so that check sees
                                            // whatever this call leaves in Manufact and
                                            // ManuFactOrderNo.
                                            CheckSparePartObject(ref SpilSpare, ref SPIRSummaryLog, SPILSingle.Rows[z], SPILSingle.Columns, rowCounterCurrentBlock);
                                            // Original manufacturer name and part number are kept
                                            // only as a pair. Both empty or both filled, for
                                            // example name "M" with number "7", keeps them and
                                            // stores cleaned forms (40 and 20 passed to Clean).
                                            // Name "M" with an empty number logs Warning1102 and
                                            // clears both fields.
                                            if ((string.IsNullOrEmpty(SpilSpare.SpareParts.Manufact) && string.IsNullOrEmpty(SpilSpare.SpareParts.ManuFactOrderNo)) ||
                                                (!string.IsNullOrEmpty(SpilSpare.SpareParts.Manufact) && !string.IsNullOrEmpty(SpilSpare.SpareParts.ManuFactOrderNo)))
                                            {
                                                processOriginalManufacturer(SpilSpare.SpareParts.Manufact);

                                                SpilSpare.SpareParts.ManufactOrderNoClean =
                                                    BOFunctions.Clean(SpilSpare.SpareParts.ManuFactOrderNo, 40);
                                                SpilSpare.SpareParts.ManufactClean =
                                                    BOFunctions.Clean(SpilSpare.SpareParts.Manufact, 20);
                                            }
                                            else
                                            {
                                                string aMsg = "Spare part is saved but original manufacturer name and original manufacturer part number are cleared because one of them is missing.";
                                                this.writeToLog(mSParePartLogValue, this.SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, rowCounterCurrentBlock, "Warning1102", aMsg);
                                                this.generalInfoLogSummary.NumberOfWarnings++;
                                                SPIRSummaryLog.NumberOfWarnings++;
                                                SpilSpare.SpareParts.Manufact = string.Empty;
                                                SpilSpare.SpareParts.ManuFactOrderNo = string.Empty;
                                            }

                                            // The supplier name is stored on the spare; together
                                            // with the supplier part number it forms the key for
                                            // the leading-spare duplicate checks.
                                            SpilSpare.sparePartManufName = SPILSingle.Rows[z][MandatoryHeaderNamesList[2]["cmbSPName"]].ToString().Trim();

                                            // add to the list of imported leading spare parts, to be used later for comparisson
                                            if (SpilSpare.isLeadingSparePartInSPIR)
                                            {
                                                // Key is supplier name, a dash and the supplier part
                                                // number: name "AB" with part number "123" gives
                                                // "AB-123". A second spare with the same key in one
                                                // SPIR logs Error1080 and drops the SPIR; the first
                                                // one stays registered.
                                                string tStrAux = SpilSpare.sparePartManufName + "-" + SpilSpare.SpareSupplier.SupplOrderNumb;
                                                if (mLeadingSparesInSPIR.ContainsKey(tStrAux))
                                                {
                                                    isErrorFoundSkipLoading = true;
                                                    string aMsg = "There is a duplicate Leading spare part '" + tStrAux + "' in the Spir. Different spares with the same manufacturer name and part number must have been mixed up. Please provide your SPIL file to application support for investigation.";
                                                    this.writeToLog(mSParePartLogValue, this.SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, rowCounterCurrentBlock, "Error1080", aMsg);
                                                    this.generalInfoLogSummary.NumberOfErrors++;
                                                    SPIRSummaryLog.NumberOfErrors++;
                                                }
                                                else
                                                {
                                                    mLeadingSparesInSPIR.Add(tStrAux, SpilSpare);
                                                }

                                                // A spare that is also leading in the SPIL is
                                                // checked against every SPIR already handled in this
                                                // call. A repeat logs Error1081 and drops the
                                                // current SPIR.
                                                if (SpilSpare.isLeadingSparePart)
                                                {
                                                    if (mLeadingSparesInSPIL.ContainsKey(tStrAux))
                                                    {
                                                        isErrorFoundSkipLoading = true;
                                                        string aMsg = "There is a duplicate Leading spare part '" + tStrAux + "' in the SPIL. Different spares with the same manufacturer name and part number must have been mixed up. Please provide your SPIL file to application support for investigation.";
                                                        this.writeToLog(mSParePartLogValue, this.SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, rowCounterCurrentBlock, "Error1081", aMsg);
                                                        this.generalInfoLogSummary.NumberOfErrors++;
                                                        SPIRSummaryLog.NumberOfErrors++;
                                                    }
                                                    else
                                                    {
                                                        mLeadingSparesInSPIL.Add(tStrAux, SpilSpare);
                                                    }
                                                }
                                            }

                                            // Assign spare part to equipment unit
                                            currentEquipment.Spareparts.Add(SpilSpare);
                                        }

                                    }
                                    // The pair is updated after every row, blank ones included. A
                                    // blank row between two identical rows therefore makes the
                                    // second one start a new spare.
                                    aLCdSPName = lCdSPName;
                                    aLCdSPPartNo = lCdSPPartNo;
                                }

                                // The scan stops at the table end or at the break above; z then
                                // indexes the first row not used by this equipment.
                                z++;
                            } while (z < SPILSingle.Rows.Count);
                            // HandleUnits turns the collected units into this equipment's unit
                            // list against equipCount and the SPIR's tag register, and may update
                            // the equipment and the summary through ref.
                            HandleUnits(EquipUnitsList, equipCount, rowCounterCurrentBlock, ref currentEquipment, ref SPIRSummaryLog, tagsFound);
                            // The spares are compared only with the equipment built just before
                            // this one in the SPIR. A mismatch logs Error1048 and marks the SPIR
                            // for dropping.
                            if (SpilEquip.Count > 0 && !IdenticalEquipmentHasIdenticalSpares(currentEquipment, SpilEquip[SpilEquip.Count - 1]))
                            {
                                string aMsg = "Different instances (with different equipment unit count) of the same equipment model - type '" + currentEquipment.EquipModel + " - " + currentEquipment.EquipType + "' have a different spares configuration. That is not allowed. All equipment with the same model type names shall have the same spares.";
                                this.writeToLog(mEquipmentLogValue, this.SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, rowCounterCurrentBlock, "Error1048", aMsg);
                                this.generalInfoLogSummary.NumberOfErrors++;
                                SPIRSummaryLog.NumberOfErrors++;
                                isErrorFoundSkipLoading = true;
                            }
                            // Every equipment is collected, flagged or not, for the hierarchy step
                            // after the row loop.
                            SpilEquip.Add(currentEquipment);
                            // The for loop adds one to j afterwards. For example, with j = 2 and a
                            // break at z = 5, j becomes 4, so the next pass starts at row 5. If
                            // the break happened at z == j, j stays put, the next pass starts at j
                            // + 1, and the loop cannot repeat the same row forever.
                            if (j < z)
                            {
                                j = z - 1;
                            }
                            else
                            {
                                j = z;
                            }
                        }

                        // Both collections belong to one SPIR: ImportedEquipments holds the
                        // top-level equipment and equipTagRegister maps each placed unit tag to
                        // its equipment.
                        ImportedEquipments.Clear();
                        equipTagRegister.Clear();
                        // Places equipment in repeated passes until none is left or a pass places
                        // nothing. For example, child C whose units have parent tag "T1" comes
                        // before parent P, which owns unit "T1". Pass one defers C and places P,
                        // registering "T1"; pass two places C under P.
                        for (var addedSomeEquipmentInTheLastCycle = true; SpilEquip.Count > 0 && addedSomeEquipmentInTheLastCycle != false;)
                        {
                            addedSomeEquipmentInTheLastCycle = false;
                            // Equipment that could not be fully placed in this pass, including the
                            // originals of split equipment, is collected here for the next pass.
                            EquipmentList notYetVisitedEquipment = new EquipmentList();
                            foreach (Equipment aEquipment in SpilEquip)
                            {
                                bool foundNoEquipTag = false;
                                Equipment parentEquipment = null;
                                bool atLeastOneParentEquipmentNotFoundInThisCycle = false;
                                Equipment equipmentToAdd = null;

                                // Each unit is sorted by its parent tag: blank means top level, a
                                // tag not yet registered means wait, a registered tag names the
                                // parent. A second registered parent that differs from the first
                                // is treated like a missing one, which forces a split.
                                foreach (EquipUnit eUnit in aEquipment.EquipmentUnits)
                                {
                                    if (string.IsNullOrWhiteSpace(eUnit.ParentTAGNumber))
                                    {
                                        // Parent with no parent
                                        foundNoEquipTag = true;
                                    }
                                    else
                                    {
                                        if (!equipTagRegister.ContainsKey(eUnit.ParentTAGNumber))
                                        {
                                            // Parent found but not defined yet
                                            atLeastOneParentEquipmentNotFoundInThisCycle = true;
                                        }
                                        else
                                        {
                                            if (parentEquipment == null)
                                            {
                                                parentEquipment = equipTagRegister[eUnit.ParentTAGNumber];
                                            }
                                            else if (parentEquipment != equipTagRegister[eUnit.ParentTAGNumber])
                                            {
                                                // Parent found dfferent from other parent that was found in a different unit
                                                atLeastOneParentEquipmentNotFoundInThisCycle = true;
                                            }
                                        }
                                    }
                                }

                                // With no resolved parent and nothing waiting, all units have
                                // blank parent tags, or there are no units. The whole equipment is
                                // placed as main equipment after the model/type uniqueness check.
                                if ((parentEquipment == null) && !atLeastOneParentEquipmentNotFoundInThisCycle)
                                {
                                    // add main equipment
                                    equipmentToAdd = aEquipment;
                                    equipmentToAdd.IsSubEquipment = false;
                                    equipmentToAdd.IsSubSubEquipment = false;
                                    CheckEquipmentModelTypeUniqueness(aEquipment, ImportedEquipments, null, null, SPIRSummaryLog);
                                    ImportedEquipments.Add(aEquipment);
                                }
                                else if (foundNoEquipTag)
                                {
                                    // Move upper level equipment units to new main equipment of same type
                                    equipmentToAdd = BOFunctions.Clone<Equipment>(aEquipment);
                                    // Mixed case: some units have blank parent tags. A clone
                                    // holding only those units becomes main equipment, and the
                                    // original keeps the remaining units for the next pass.
                                    equipmentToAdd.BoMTitle = null;
                                    equipmentToAdd.IsSubEquipment = false;
                                    equipmentToAdd.IsSubSubEquipment = false;

                                    // The clone loses the leading flags on its spares, so the
                                    // leading flags stay only on the spares of the original
                                    // equipment.
                                    if (equipmentToAdd.Spareparts != null)
                                    {
                                        foreach (SP sparePart in equipmentToAdd.Spareparts)
                                        {
                                            sparePart.isLeadingSparePart = false;
                                            sparePart.isLeadingSparePartInSPIR = false;
                                        }
                                    }

                                    // The clone's unit list is cleared and rebuilt from the
                                    // original's units, and the original is then given only the
                                    // units with a parent tag, so no unit ends up in both.
                                    equipmentToAdd.EquipmentUnits.Clear();
                                    EquipmentUnitsList keptEquipmentUnits = new EquipmentUnitsList();
                                    foreach (EquipUnit eUnit in aEquipment.EquipmentUnits)
                                    {
                                        if (string.IsNullOrWhiteSpace(eUnit.ParentTAGNumber))
                                        {
                                            equipmentToAdd.EquipmentUnits.Add(eUnit);
                                        }
                                        else
                                        {
                                            keptEquipmentUnits.Add(eUnit);
                                        }
                                    }
                                    aEquipment.EquipmentUnits = keptEquipmentUnits;
                                    CheckEquipmentModelTypeUniqueness(equipmentToAdd, ImportedEquipments, null, null, SPIRSummaryLog);
                                    ImportedEquipments.Add(equipmentToAdd);

                                    // The original, now holding only units with parent tags, is
                                    // retried in the next pass.
                                    notYetVisitedEquipment.Add(aEquipment);
                                }
                                else if (parentEquipment != null)
                                {
                                    // Parent Equip found
                                    if (atLeastOneParentEquipmentNotFoundInThisCycle)
                                    {
                                        //Move not yet found units to new Parent of same type
                                        equipmentToAdd = BOFunctions.Clone<Equipment>(aEquipment);
                                        equipmentToAdd.BoMTitle = null;
                                        equipmentToAdd.IsSubEquipment = true;
                                        // The clone's depth follows its parent: under main
                                        // equipment it is sub-equipment, and under sub-equipment
                                        // it is sub-sub-equipment.
                                        equipmentToAdd.IsSubSubEquipment = parentEquipment.IsSubEquipment;

                                        if (equipmentToAdd.Spareparts != null)
                                        {
                                            foreach (SP sparePart in equipmentToAdd.Spareparts)
                                            {
                                                sparePart.isLeadingSparePart = false;
                                                sparePart.isLeadingSparePartInSPIR = false;
                                            }
                                        }

                                        equipmentToAdd.EquipmentUnits.Clear();
                                        EquipmentUnitsList keptEquipmentUnits = new EquipmentUnitsList();
                                        foreach (EquipUnit eUnit in aEquipment.EquipmentUnits)
                                        {
                                            // Only units whose parent tag resolves to this same
                                            // parent move to the clone. Units with a different or
                                            // unregistered parent stay on the original for a later
                                            // pass.
                                            if (equipTagRegister.ContainsKey(eUnit.ParentTAGNumber))
                                            {
                                                if (parentEquipment == equipTagRegister[eUnit.ParentTAGNumber])
                                                {
                                                    equipmentToAdd.EquipmentUnits.Add(eUnit);
                                                }
                                                else
                                                {
                                                    keptEquipmentUnits.Add(eUnit);
                                                }
                                            }
                                            else
                                            {
                                                keptEquipmentUnits.Add(eUnit);
                                            }
                                        }
                                        aEquipment.EquipmentUnits = keptEquipmentUnits;
                                        CheckEquipmentModelTypeUniqueness(equipmentToAdd, parentEquipment.SubEquipment,
                                                                          parentEquipment, ImportedEquipments, SPIRSummaryLog);
                                        // The clone goes under the parent's SubEquipment after a
                                        // uniqueness check against that list. The parent and
                                        // ImportedEquipments are also passed to the check.
                                        parentEquipment.SubEquipment.Add(equipmentToAdd);

                                        notYetVisitedEquipment.Add(aEquipment);
                                    }
                                    else
                                    {
                                        //add as subequipment directly
                                        equipmentToAdd = aEquipment;
                                        equipmentToAdd.IsSubEquipment = true;
                                        // All units point to this one registered parent, so the
                                        // whole equipment is attached under it without cloning.
                                        equipmentToAdd.IsSubSubEquipment = parentEquipment.IsSubEquipment;
                                        CheckEquipmentModelTypeUniqueness(equipmentToAdd, parentEquipment.SubEquipment,
                                                                          parentEquipment, ImportedEquipments, SPIRSummaryLog);
                                        parentEquipment.SubEquipment.Add(equipmentToAdd);
                                    }
                                }
                                else
                                {
                                    // No parent is registered yet and no unit is top level, so the
                                    // equipment waits for a later pass.
                                    notYetVisitedEquipment.Add(aEquipment);
                                }

                                if (equipmentToAdd != null)
                                {
                                    var bulkTagsFound = 0;
                                    var tagsFoundInThisEquip = 0;
                                    int numberOfUnits = 0;
                                    // Unit count used for the tag-multiple check below; 0 when
                                    // NumberUnits is not numeric, which disables that check.
                                    int.TryParse(equipmentToAdd.NumberUnits, out numberOfUnits);

                                    // Any placement counts as progress, so the outer loop runs at
                                    // least one more pass.
                                    addedSomeEquipmentInTheLastCycle = true;

                                    foreach (EquipUnit aUnit in equipmentToAdd.EquipmentUnits)
                                    {
                                        if (string.IsNullOrWhiteSpace(aUnit.TAGNumber))
                                        {
                                            bulkTagsFound++;
                                        }
                                        else
                                        {
                                            // Registration happens before any "#bulk#" tag is
                                            // cleared, so child units that name such a tag as
                                            // their parent can still find it. When a tag repeats,
                                            // the first equipment registered keeps it.
                                            if (!equipTagRegister.ContainsKey(aUnit.TAGNumber))
                                            {
                                                equipTagRegister.Add(aUnit.TAGNumber, equipmentToAdd);
                                            }
                                            // Tags starting with "#bulk#" are blanked and counted
                                            // as bulk, like empty tags, rather than as real unit
                                            // tags.
                                            if (aUnit.TAGNumber.StartsWith("#bulk#"))
                                            {
                                                aUnit.TAGNumber = string.Empty;
                                                bulkTagsFound++;
                                            }
                                            else
                                            {
                                                tagsFoundInThisEquip++;
                                            }
                                            // The unit is already placed, so a "#bulk#" parent tag
                                            // is cleared here as well.
                                            if (aUnit.ParentTAGNumber.StartsWith("#bulk#"))
                                            {
                                                aUnit.ParentTAGNumber = string.Empty;
                                            }
                                        }
                                    }

                                    // Equipment with no real tag, which includes equipment with no
                                    // units, is marked as bulk.
                                    if (tagsFoundInThisEquip == 0)
                                    {
                                        equipmentToAdd.BulkIndicator = true;
                                    }
                                    else
                                    {
                                        // Blank or "#bulk#" tags mixed with real tags on one
                                        // equipment log Warning1111 only; the SPIR is still
                                        // loaded.
                                        if (bulkTagsFound > 0 && tagsFoundInThisEquip > 0)
                                        {
                                            string logStr = string.Concat("Found both blank tags and non-blank tags for equipment model/type '",
                                                                          equipmentToAdd.EquipModel,
                                                                          " - ", equipmentToAdd.EquipType,
                                                                          "'. For each main or sub-equipment, the load file shall specify either one blank tag for bulk equipment " +
                                                                          " or per unit of regular equipment a valid non-blank tag. Please check the Parent TAG mapping of the SPIL file. Otherwise check/update tags after loading.");
                                            writeToLog(mEquipmentLogValue, this.SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip,
                                                       rowCounterCurrentBlock, "Warning1111", logStr);
                                            this.generalInfoLogSummary.NumberOfWarnings++;
                                            SPIRSummaryLog.NumberOfWarnings++;
                                        }
                                        else if (numberOfUnits > 0 && tagsFoundInThisEquip % numberOfUnits > 0)
                                        {
                                            // Real tag counts that are not a multiple of the unit
                                            // count log Warning1112. For example, 3 tags on 2
                                            // units gives 3 % 2 = 1 and a warning, while 4 tags on
                                            // 2 units passes.
                                            var logStr = "Found " + tagsFoundInThisEquip + " tags for equipment model/type '"
                                                         + equipmentToAdd.EquipModel + " - " + equipmentToAdd.EquipType + "'. This is not a multiple of the specified number of units '" + numberOfUnits + "' for this equipment." +
                                                         "  Adjustments will be made to the data dropping redundant tags or adding blank entries. Please check the Parent TAG mapping of the SPIL file, fix the unit tags in the SPIL file, or otherwise check/update tags after loading.";
                                            writeToLog(mEquipmentLogValue, this.SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, rowCounterCurrentBlock, "Warning1112", logStr);
                                            this.generalInfoLogSummary.NumberOfWarnings++;
                                            SPIRSummaryLog.NumberOfWarnings++;
                                        }
                                    }
                                }
                            }
                            // Only the deferred equipment goes to the next pass. The placed
                            // equipment stays reachable through ImportedEquipments and the
                            // SubEquipment lists.
                            SpilEquip = notYetVisitedEquipment;
                        }

                        // Equipment left over could not reach a parent, for example two equipments
                        // naming each other's tags as parent. Only the first one is reported, as
                        // Error1028, and the SPIR is marked for dropping.
                        if (SpilEquip.Count > 0)
                        {
                            Equipment aEquipment = SpilEquip[0];
                            // Every leftover equipment has at least one unit, since it was
                            // deferred or split only because of a unit with an unresolved or
                            // differing parent tag.
                            EquipUnit aEquipmentUnit = aEquipment.EquipmentUnits[0];
                            var logStr = "An equipment Unit of equipment model - type '"
                                         + aEquipment.EquipModel + " - " + aEquipment.EquipType + "' with Tag '" + aEquipmentUnit.TAGNumber + "' and parent Tag '" + aEquipmentUnit.ParentTAGNumber + "' could not be linked to its parent equipment within the SPIR. This could be related to cyclic parent/child relation in the SPIL file.";
                            writeToLog(mEquipmentLogValue, this.SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, rowCounterCurrentBlock, "Error1028", logStr);
                            this.generalInfoLogSummary.NumberOfErrors++;
                            SPIRSummaryLog.NumberOfErrors++;
                            isErrorFoundSkipLoading = true;
                        }

                        // Only the placed hierarchy becomes the SPIR's equipment; leftovers
                        // reported above are not included.
                        this.SpilSpir.Equipments = ImportedEquipments;

                        //log duplicate spareparts
                        if (isTestOnly)
                        {
                            // Duplicate spare parts are logged only in test runs.
                            LogDuplicateSpareParts(SpilSpir.Equipments, SpilSpir, ref SPIRSummaryLog);
                        }

                        // Save actions used here: 0 and 1 save the SPIR with false and true passed
                        // to saveSPIR, and 2, the default when no mSpirInfoInSpilFile entry
                        // matches, saves nothing and stops the import.
                        int SaveAction = 2; // Default Ignore - is not included in SpirInfoInSpilFile list
                        foreach (KeyValuePair<string, SpirInfoInSpil> entity in mSpirInfoInSpilFile)
                        {
                            // The first entry whose purchase order from the file equals this
                            // SPIR's purchase order gives the save action.
                            if (entity.Value.SpirPoNumberInFile.Equals(this.SpilSpir.PurchaseOrder))
                            {
                                // An empty new purchase order keeps the one from the file; any
                                // other value replaces it before saving.
                                if (!entity.Value.newSpirPoNumber.Equals(string.Empty))
                                {
                                    this.SpilSpir.PurchaseOrder = entity.Value.newSpirPoNumber;
                                }

                                SaveAction = entity.Value.SaveAction;
                                break;
                            }
                        }

                        // A flagged SPIR is counted as dropped and its summary marked not
                        // imported, whatever its save action.
                        if (isErrorFoundSkipLoading)
                        {
                            this.generalInfoLogSummary.NumberOfSpirsDropped++;
                            SPIRSummaryLog.spirImported = false;
                        }
                        else
                        {
                            // Test runs never save, but an unflagged SPIR is still counted in
                            // NumberOfSpirs, as is one with save action 2.
                            if (!isTestOnly)
                            {
                                if (SaveAction == 0)
                                {
                                    saveSPIR(this.SpilSpir, false);
                                }
                                else
                                    if (SaveAction == 1)
                                {
                                    saveSPIR(this.SpilSpir, true);
                                }
                            }
                            this.generalInfoLogSummary.NumberOfSpirs++;
                        }

                        // The summary is written back under its original key, even if the purchase
                        // order was renamed above.
                        mSPIRLogEntrys[SpirLogKey] = SPIRSummaryLog;

                        //ignore spir
                        if (SaveAction == 2)
                        {
                            // Save action 2 returns false right away. Batches not yet processed
                            // are skipped and no finish message is logged.
                            return false;
                        }
                    }
                }

                // The finish message differs between a test run and a real import; -1 marks a log
                // entry that belongs to no row.
                if (isTestOnly)
                {
                    UpdateProgress("SPIL test run finished.");
                    this.writeToLog("SPIL", string.Empty, string.Empty, -1, "Info", "SPIL test run finished.");
                }
                else
                {
                    UpdateProgress("SPIL import finished.");
                    this.writeToLog("SPIL", string.Empty, string.Empty, -1, "Info", "SPIL import finished.");
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged with its cascaded message as Error1082, then rethrown
                // unchanged to the caller.
                this.writeToLog("SPIL", string.Empty, string.Empty, -1, "Error1082", "The following error occured while importing SPIL: " + BOFunctions.CascadedExceptionMessage(ex));
                throw;
            }
            // Reached after every batch is handled, or after the unknown-key stop, and also after
            // a file already flagged by the check returned early above with true.
            return true;

        }
        #endregion
    }
}

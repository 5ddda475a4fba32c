/*
 * Builds the header of one new SPIR and its equipment supplier from a SPIL batch sheet, and checks
 * the spare parts of an equipment tree against the database. CreateMandatorySPIR reads every
 * header value from the first data row, using column names looked up in
 * MandatoryHeaderNamesList[0] and OptionalHeaderNamesList[0]. It checks each value in turn and
 * logs each problem without stopping, so a single pass reports all faults. A failure sets the
 * shared isErrorFoundSkipLoading flag, and the caller's list of purchase orders carries duplicate
 * detection across calls. LogDuplicateSpareParts walks equipment and its sub-equipment recursively
 * and only logs warnings.
 */
#region usages
using System;
using System.Collections.Generic;
using System.Linq;
using Espir_Properties;
using Espir_Data;
using System.Windows.Forms;
using System.Data;


#endregion
namespace ObmeRex
{
    /// <summary>
    /// Class that imports a SPIL from an Excel batchfile.
    /// Information in the Settingfile for the Link Headers would be used to know where the Equipment information is.
    /// Loggfile With outputmessages, generated depending on all checks.
    /// </summary>
    public partial class ImportSPILBus : BaseBus
    {

        #region mandatory SPIR settings

        /// <summary>
        /// Creates a mandatory SPIR
        /// </summary>
        /// <param name="dtSPILBatch">datatable to load</param>
        /// <param name="rowNumber">rowNumber that is imported</param>
        /// <param name="theSpirLogSummary">summary text</param>
        /// <returns></returns>
        private LogSummary CreateMandatorySPIR(DataTable dtSPILBatch, int rowNumber, LogSummary theSpirLogSummary, List<string> purchaseOrder)
        {
            // Resets the history record for this SPIR to today's date with the current Project and
            // Company, so no values from a SPIR built by an earlier call carry over.
            spirHistoryInformation = new SpirHistoryInformation(DateTime.Now.Date, string.Empty, string.Empty, string.Empty, 0, Project, Company, string.Empty, 0, 0, string.Empty);
            spirEquipmentManufacturer = new CompanyInformation();

            // SpilSpir is shared instance state that the rest of the import reads, so each call
            // replaces it with a new Spir rather than editing the previous one.
            SpilSpir = new Spir();
            #region Mandatory header fields
            SpilSpir.IsNew = true;
            SpilSpir.SubmitDateSuppl = DateTime.Now.Date;
            SpilSpir.ProjectCode = ESPIR_Environment.ProjectCode;

            #region mandatory spir

            // All header values come from Rows[0], whatever rowNumber is; rowNumber is only passed
            // on to the log so that messages point at the imported row.
            SpilSpir.SpirDescrip = dtSPILBatch.Rows[0][MandatoryHeaderNamesList[0]["cmbSpirDescr"]].ToString().Trim();
            SpilSpir.FocalPointSuppl = dtSPILBatch.Rows[0][MandatoryHeaderNamesList[0]["cmbSPIRContact"]].ToString().Trim();
            SpilSpir.SupplRef = dtSPILBatch.Rows[0][MandatoryHeaderNamesList[0]["cmbSupplRef"]].ToString().Trim();

            SpilSpir.PurchaseOrder = dtSPILBatch.Rows[0][MandatoryHeaderNamesList[0]["cmbPurchOrder"]].ToString().Trim();         
            // A newly created SPIR always starts at revision "0.00".
            SpilSpir.LastRevision = "0.00";
            SpilSpir.Remarks = dtSPILBatch.Rows[0][MandatoryHeaderNamesList[0]["cmbCommCond"]].ToString().Trim();
            #endregion

            #region Check Purchaseorder
            String errorMessage;
            // An empty return from CheckMandatoryString is treated as a failed check. The SPIR is
            // then flagged as not imported, but the remaining fields are still checked so that
            // their errors are logged as well.
            String tmpString = CheckMandatoryString(SpilSpir.PurchaseOrder, 30, 5, rowNumber, MandatoryHeaderNamesList[0]["cmbPurchOrder"], mSPIRLogValue, SpilSpir.SpirDescrip, true, ref theSpirLogSummary);
            if (tmpString.Equals(String.Empty))
            {
                theSpirLogSummary.spirImported = false;
                isErrorFoundSkipLoading = true;
                
            }
            // The value returned by the check replaces the raw cell text, so later steps and the
            // duplicate test use the checked purchase order.
            SpilSpir.PurchaseOrder = tmpString;

            // purchaseOrder belongs to the caller and lives across calls. A purchase order already
            // used by an earlier SPIR in the same batch gives Error1033, and both the general and
            // the per-SPIR error counters go up by one.
            if (purchaseOrder.Contains(SpilSpir.PurchaseOrder))
            {
                errorMessage = "Purchase order '" + SpilSpir.PurchaseOrder + "' has been used already for a previously imported SPIR, therefore SPIR '" + SpilSpir.PurchaseOrder + " - " + SpilSpir.SpirDescrip + "' will not be imported.";
                writeToLog(mSPIRLogValue, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, rowNumber, "Error1033", errorMessage);
                generalInfoLogSummary.NumberOfErrors += 1;
                theSpirLogSummary.NumberOfErrors += 1;
                isErrorFoundSkipLoading = true;
            }

            // The purchase order is added even when it was a duplicate or failed its check. For
            // example, if two later SPIRs both give an empty purchase order, the second one also
            // counts as a duplicate.
            purchaseOrder.Add(SpilSpir.PurchaseOrder);

            #endregion

            // The description is limited to 40 characters. Because it is checked after the
            // purchase order, the purchase-order log entries above use the raw description text.
            tmpString = CheckMandatoryString(SpilSpir.SpirDescrip, 40, 0, rowNumber, MandatoryHeaderNamesList[0]["cmbSpirDescr"], mSPIRLogValue, SpilSpir.SpirDescrip, true, ref theSpirLogSummary);
            if (tmpString.Equals(String.Empty))
            {
                theSpirLogSummary.spirImported = false;
                isErrorFoundSkipLoading = true;
            }
            SpilSpir.SpirDescrip = tmpString;

            // The remarks are taken from the column mapped to cmbCommCond and are checked against
            // a limit of 132 characters.
            tmpString = CheckMandatoryString(SpilSpir.Remarks, 132, 0, rowNumber, MandatoryHeaderNamesList[0]["cmbCommCond"], mSPIRLogValue, SpilSpir.SpirDescrip, true, ref theSpirLogSummary);
            if (tmpString.Equals(String.Empty))
            {
                theSpirLogSummary.spirImported = false;
                isErrorFoundSkipLoading = true;
            }
            SpilSpir.Remarks = tmpString;

            #region company Supplier
            // The supplier record is rebuilt from eleven empty strings before the sheet values are
            // copied in. Address2, Address3 and Fax stay as this constructor leaves them when
            // their optional columns are absent.
            spirEquipmentManufacturer = new CompanyInformation(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            spirEquipmentManufacturer.Address1 = dtSPILBatch.Rows[0][MandatoryHeaderNamesList[0]["cmbSPIRAddress"]].ToString().Trim();
            spirEquipmentManufacturer.Country = dtSPILBatch.Rows[0][MandatoryHeaderNamesList[0]["cmbSPIRCountry"]].ToString().Trim();
            spirEquipmentManufacturer.Name = dtSPILBatch.Rows[0][MandatoryHeaderNamesList[0]["cmbSPIREquipSup"]].ToString().Trim();           
            spirEquipmentManufacturer.Email = dtSPILBatch.Rows[0][MandatoryHeaderNamesList[0]["cmbSPIREmail"]].ToString().Trim();
            spirEquipmentManufacturer.FocalPoint = dtSPILBatch.Rows[0][MandatoryHeaderNamesList[0]["cmbSPIRContact"]].ToString().Trim();
            spirEquipmentManufacturer.Phone = dtSPILBatch.Rows[0][MandatoryHeaderNamesList[0]["cmbSPIRTelephoneNumber"]].ToString().Trim();

            // The supplier name may be at most 30 characters. Address1 is limited to 33, country
            // to 20, phone to 25, contact to 20 and email to 50.
            tmpString = CheckMandatoryString(spirEquipmentManufacturer.Name, 30, 0, rowNumber, MandatoryHeaderNamesList[0]["cmbSPIREquipSup"], mSPIRLogValue, SpilSpir.SpirDescrip, true, ref theSpirLogSummary);
            if (tmpString.Equals(String.Empty))
            {
                theSpirLogSummary.spirImported = false;
                isErrorFoundSkipLoading = true;
            }
            spirEquipmentManufacturer.Name = tmpString;

            tmpString = CheckMandatoryString(spirEquipmentManufacturer.Address1, 33, 0, rowNumber, MandatoryHeaderNamesList[0]["cmbSPIRAddress"], mSPIRLogValue, SpilSpir.SpirDescrip, true, ref theSpirLogSummary);
            if (tmpString.Equals(String.Empty))
            {
                theSpirLogSummary.spirImported = false;
                isErrorFoundSkipLoading = true;
            }
            spirEquipmentManufacturer.Address1 = tmpString;

            

            // An optional address is read only when its key is mapped in the optional header
            // settings and the sheet really has that column. A missing column therefore does not
            // cause a lookup error.
            if (OptionalHeaderNamesList[0].ContainsKey("cmbSPIRAddress2") && dtSPILBatch.Rows[0].Table.Columns.Contains(OptionalHeaderNamesList[0]["cmbSPIRAddress2"].ToString().Trim()))
            {
                spirEquipmentManufacturer.Address2 = CheckOptionalString(dtSPILBatch.Rows[0][OptionalHeaderNamesList[0]["cmbSPIRAddress2"]].ToString().Trim(), 33, rowNumber, OptionalHeaderNamesList[0]["cmbSPIRAddress2"], mSPIRLogValue, SpilSpir.SpirDescrip, ref theSpirLogSummary);
            }

            if (OptionalHeaderNamesList[0].ContainsKey("cmbSPIRAddress3") && dtSPILBatch.Rows[0].Table.Columns.Contains(OptionalHeaderNamesList[0]["cmbSPIRAddress3"].ToString().Trim()))
            {
                spirEquipmentManufacturer.Address3 = CheckOptionalString(dtSPILBatch.Rows[0][OptionalHeaderNamesList[0]["cmbSPIRAddress3"]].ToString().Trim(), 33, rowNumber, OptionalHeaderNamesList[0]["cmbSPIRAddress3"], mSPIRLogValue, SpilSpir.SpirDescrip, ref theSpirLogSummary);
            }

            tmpString = CheckMandatoryString(spirEquipmentManufacturer.Country, 20, 0, rowNumber, MandatoryHeaderNamesList[0]["cmbSPIRCountry"], mSPIRLogValue, SpilSpir.SpirDescrip, true, ref theSpirLogSummary);
            if (tmpString.Equals(String.Empty))
            {
                theSpirLogSummary.spirImported = false;
                isErrorFoundSkipLoading = true;
            }
            spirEquipmentManufacturer.Country = tmpString;

            

            tmpString = CheckMandatoryString(spirEquipmentManufacturer.Phone, 25, 0, rowNumber, MandatoryHeaderNamesList[0]["cmbSPIRTelephoneNumber"], mSPIRLogValue, SpilSpir.SpirDescrip, true, ref theSpirLogSummary);
            if (tmpString.Equals(String.Empty))
            {
                theSpirLogSummary.spirImported = false;
                isErrorFoundSkipLoading = true;
            }
            // The phone pattern is tested against the value read from the sheet, not against
            // tmpString. A phone that fails the pattern gives Error1006 and blocks loading, even
            // when the length check passed.
            if (!phoneNumberValidation.IsMatch(spirEquipmentManufacturer.Phone))
            {
                errorMessage = "Equipment supplier phone number is not valid in column '" + MandatoryHeaderNamesList[0]["cmbSPIRTelephoneNumber"]+ "'. SPIR: '" + SpilSpir.PurchaseOrder + " - " + SpilSpir.SpirDescrip + "' will not be imported."; 
                writeToLog(mSPIRLogValue, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, rowNumber, "Error1006", errorMessage);
                generalInfoLogSummary.NumberOfErrors += 1;
                theSpirLogSummary.NumberOfErrors += 1;
                isErrorFoundSkipLoading = true;
            }
            // The checked phone text is assigned only after the pattern test, so the stored value
            // is the one returned by CheckMandatoryString.
            spirEquipmentManufacturer.Phone = tmpString;

            if (OptionalHeaderNamesList[0].ContainsKey("cmbSPIRFaxNumber") && dtSPILBatch.Rows[0].Table.Columns.Contains(OptionalHeaderNamesList[0]["cmbSPIRFaxNumber"].ToString().Trim()))
            {
                spirEquipmentManufacturer.Fax = dtSPILBatch.Rows[0][OptionalHeaderNamesList[0]["cmbSPIRFaxNumber"]].ToString().Trim();

                // A fax that fails the phone pattern is not an error. It raises Warning1104,
                // increases both warning counters and is cleared, so the SPIR is still imported
                // without a fax number.
                if (!phoneNumberValidation.IsMatch(spirEquipmentManufacturer.Fax))
                {
                    errorMessage = "Equipment supplier fax number is not valid in column '" + OptionalHeaderNamesList[0]["cmbSPIRFaxNumber"] + "'. SPIR: '" + SpilSpir.PurchaseOrder + " - " + SpilSpir.SpirDescrip + "' will be imported without fax number.";
                    writeToLog(mSPIRLogValue, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, rowNumber, "Warning1104", errorMessage);
                    generalInfoLogSummary.NumberOfWarnings += 1;
                    theSpirLogSummary.NumberOfWarnings += 1;
                    spirEquipmentManufacturer.Fax = string.Empty;
                }
                else
                {
                    // Only a fax that matches the pattern goes on to the optional length check,
                    // with a limit of 25 characters.
                    spirEquipmentManufacturer.Fax = CheckOptionalString(dtSPILBatch.Rows[0][OptionalHeaderNamesList[0]["cmbSPIRFaxNumber"]].ToString().Trim(), 25, rowNumber, OptionalHeaderNamesList[0]["cmbSPIRFaxNumber"], mSPIRLogValue, SpilSpir.SpirDescrip, ref theSpirLogSummary);
                }

                
            }

            tmpString = CheckMandatoryString(spirEquipmentManufacturer.FocalPoint, 20, 0, rowNumber, MandatoryHeaderNamesList[0]["cmbSPIRContact"], mSPIRLogValue, SpilSpir.SpirDescrip, true, ref theSpirLogSummary);
            if (tmpString.Equals(String.Empty))
            {
                theSpirLogSummary.spirImported = false;
                isErrorFoundSkipLoading = true;
            }
            spirEquipmentManufacturer.FocalPoint = tmpString;

            

            tmpString = CheckMandatoryString(spirEquipmentManufacturer.Email, 50, 0, rowNumber, MandatoryHeaderNamesList[0]["cmbSPIREmail"], mSPIRLogValue, SpilSpir.SpirDescrip, true, ref theSpirLogSummary);
            if (tmpString.Equals(String.Empty))
            {
                theSpirLogSummary.spirImported = false;
                isErrorFoundSkipLoading = true;
            }
            // The email is assigned before the pattern test, so Error1009 reflects the value after
            // the length check.
            spirEquipmentManufacturer.Email = tmpString;

            if (!emailValidation.IsMatch(spirEquipmentManufacturer.Email))
            {
                errorMessage = "Equipment supplier email is not valid in column '" + MandatoryHeaderNamesList[0]["cmbSPIREmail"] + "'. SPIR: '" + SpilSpir.PurchaseOrder + " - " + SpilSpir.SpirDescrip + "' will not be imported.";
                writeToLog(mSPIRLogValue, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, rowNumber, "Error1009", errorMessage);
                generalInfoLogSummary.NumberOfErrors += 1;
                theSpirLogSummary.NumberOfErrors += 1;
                isErrorFoundSkipLoading = true;
            }
            #endregion

            // ProcessCompanyBuffered turns the checked supplier fields into the value stored in
            // EquipmSuppl. It receives the purchase order, description, row number and summary so
            // that it can log against this SPIR.
            SpilSpir.EquipmSuppl = ProcessCompanyBuffered(spirEquipmentManufacturer.Name,
                                                          spirEquipmentManufacturer.Address1,
                                                          spirEquipmentManufacturer.Address2,
                                                          spirEquipmentManufacturer.Address3,
                                                          spirEquipmentManufacturer.Fax,
                                                          spirEquipmentManufacturer.FocalPoint,
                                                          spirEquipmentManufacturer.Country,
                                                          spirEquipmentManufacturer.Phone,
                                                          spirEquipmentManufacturer.Email,
                                                          spirEquipmentManufacturer.SupplierCode,
                                                          true, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, rowNumber, ref theSpirLogSummary, mSPIRLogValue);

            
            // FocalPointSuppl was first set from the raw contact cell. It is overwritten here with
            // the checked contact, so the SPIR and its supplier hold the same value.
            SpilSpir.FocalPointSuppl = spirEquipmentManufacturer.FocalPoint;

            #endregion

            #region optional header fields

            //Supplier Reference
                tmpString = CheckMandatoryString(SpilSpir.SupplRef, 10, 0, rowNumber, MandatoryHeaderNamesList[0]["cmbSupplRef"], mSPIRLogValue, SpilSpir.SpirDescrip, true, ref theSpirLogSummary);
                // Although it sits in the optional region, the supplier reference goes through the
                // mandatory check with a limit of 10 characters. An empty value fails the SPIR
                // just like the other mandatory fields.
                if (tmpString.Equals(String.Empty))
                {
                    theSpirLogSummary.spirImported = false;
                    isErrorFoundSkipLoading = true;
                }
                SpilSpir.SupplRef = tmpString;
            
            #endregion



            // The summary comes back with its counters and its spirImported flag updated.
            // isErrorFoundSkipLoading stays set on the instance for the caller to inspect.
            return theSpirLogSummary;
        }
        #endregion


        /// <summary>
        /// Walks the equipment tree depth first. For each leading spare part that already exists in
        /// the database, it logs Warning1113 that the database values will be overwritten, and adds
        /// one to both the general and the per-SPIR warning counters. Nothing is changed here, only
        /// logged.
        /// </summary>
        private void LogDuplicateSpareParts(EquipmentList eqList, Spir spir, ref LogSummary  theSpirLogSummary)
        {
            // A null list ends the recursion, so equipment without sub-equipment needs no separate
            // check.
            if (eqList == null) return;

            int spareId;
            String logMessage;
            foreach (Equipment eq in eqList)
            {
                if (eq.Spareparts != null)
                {
                    foreach (SP sp in eq.Spareparts)
                    {
                        // Only leading spare parts are looked up, so a part that is not flagged as
                        // leading causes no database query and no warning.
                        if (sp.isLeadingSparePart)
                        {
                            spareId = CheckIfSparePartAlreadyExistInDatabase(sp);
                            // A non-negative id from CheckIfSparePartAlreadyExistInDatabase means
                            // the part is already stored, and any negative value means it is not.
                            if (spareId >= 0) //Spare part alreads exists in the database
                            {
                                logMessage = "Spare part '" + sp.SpareParts.SpareDescr + " - " + sp.SpareSupplier.SupplOrderNumb + " - " + baseTables.GetCompanyFullName(sp.SpareSupplier.CompanyID) + "' already exists in the database and is used in at least one SPIR outside the current SPIL. The database values of this spare part will be overwritten with the information from the SPIL.";
                                // The row number -1 is passed because this warning belongs to a
                                // spare part, not to a single sheet row.
                                writeToLog(mSParePartLogValue, spir.PurchaseOrder, spir.SpirDescrip, -1, "Warning1113", logMessage);
                                generalInfoLogSummary.NumberOfWarnings += 1;
                                theSpirLogSummary.NumberOfWarnings += 1;

                            }
                        }
                    }
                }




                // Recursing for every equipment, including one without spare parts, makes
                // sub-equipment at any depth get the same check.
                LogDuplicateSpareParts(eq.SubEquipment, spir, ref theSpirLogSummary);
            }
        }


    }
}

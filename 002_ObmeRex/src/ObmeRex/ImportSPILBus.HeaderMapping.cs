/*
 * Maps the header row of a SPIL spreadsheet to the application's field keys, and supports the SPIL
 * import with company, measure, currency and manufacturer lookups. ImportSPILColumnNames reads the
 * header row of a workbook through Excel interop. It merges those headers with the project's
 * stored column mappings, saves the result and deletes mappings whose column no longer appears in
 * the file. GetMandatoryHeaderNamesFromDb looks up each field key's mapped column in
 * dtDBSPILColumns and fills slots 0, 1 and 2 of the header lists for SPIR, equipment and
 * spare-part fields; it stops with an error dialog when a mandatory key is unmapped.
 * ConvertSPILFileToDataTable turns the sheet's data rows into a table whose columns are named by
 * header text, and adds the Excel row number of each row. The lookups share state through row
 * filters on dtCompanies, dvMeasure, dvCurrency and dtOriginalManufacturer, and each lookup
 * overwrites the filter it uses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ObmeRex
{
    /// <summary>
    /// This class implements the import of SPIL-Files.
    /// </summary>
    public partial class ImportSPILBus : BaseBus
    {
        #region private members
        /// <summary>
        /// Anchored at both ends, so the whole value must match.
        /// </summary>
        private Regex phoneNumberValidation = new Regex(@"^(\(?\+?[0-9]*\)?)?[0-9_\- \(\)]*$");
        private Regex emailValidation = new Regex(@"^[\w-\.]+@([\w-]+\.)+[\w-]{2,4}");

        /// <summary>
        /// While true, ProcessCompanyBuffered writes nothing to the database: an existing company
        /// keeps its stored values, and a company with no single match yields ID 0.
        /// </summary>
        bool isTestOnly = true;

        private Dictionary<string, Espir_Properties.SP> mLeadingSparesInSPIL = new Dictionary<string, Espir_Properties.SP>();
        private Dictionary<string, Espir_Properties.SP> mLeadingSparesInSPIR = new Dictionary<string, Espir_Properties.SP>();

        /// <summary>
        /// Company IDs already handled with overwrite on during this import. It is used as a set,
        /// with key and value the same ID, so each company is compared and saved at most once.
        /// </summary>
        private Dictionary<int, int> mUpdatedCompanys = new Dictionary<int, int>();
        /// <summary>
        /// Holds LogSummary structs, so an entry read from here is a copy and must be stored back
        /// for a change to stay.
        /// </summary>
        private Dictionary<string, LogSummary> mSPIRLogEntrys = new Dictionary<string, LogSummary>();

        /// <summary>
        /// Index 0 holds the SPIR header map, 1 the equipment map and 2 the spare-part map, each
        /// from field key to spreadsheet column name. GetMandatoryHeaderNamesFromDb writes these
        /// slots by index, so both lists must already hold at least three entries or the List
        /// indexer throws.
        /// </summary>
        private List<Dictionary<string, string>> MandatoryHeaderNamesList = new List<Dictionary<string, string>>();
        private List<Dictionary<string, string>> OptionalHeaderNamesList = new List<Dictionary<string, string>>();

        private Dictionary<string, string> mSparePartOrgMfcRegister = new Dictionary<string, string>();
        private Dictionary<string, SpirInfoInSpil> mSpirInfoInSpilFile = new Dictionary<string, SpirInfoInSpil>();
        private List<string> mBatchPurchOrder = new List<string>();

        private string m_cachedCompanyKey = string.Empty;
        private int m_cachedCompanyId = -1;

        /// <summary>
        /// Counters and flags for one SPIR's import. ProcessCompanyBuffered takes it by ref so that
        /// its warning count reaches the caller's copy of the struct.
        /// </summary>
        private struct LogSummary
        {
            public string Name;
            public int NumberOfErrors;
            public int NumberOfWarnings;
            public string ExtraInfo;
            public int NumberOfSpirs;
            public int NumberOfSpirsDropped;
            public int NumberOfEquipments;
            public int NumberOfSpareParts;
            public bool spirImported;
        }
 
        private struct SpirHistoryInformation
        {
            public DateTime Date;
            public string RevisionRemarks;
            public string OldRevision;	
            public string Currency;	
            public double ExchangeRate;
            public string Project;	
            public string OperatingCompany;	
            public string Plant;	
            public double PriceAdjustment;
            public int SpirID;
            public string PlantNumber;

            public SpirHistoryInformation(DateTime date, string revisionRemarks, string oldRevision, string currency,
                                           double exchangeRate, string project, string operatingCompany, string plant,
                                           double priceAdjustment, int spirID, string plantNumber)
            {
                Date = date;
                RevisionRemarks = revisionRemarks;
                OldRevision = oldRevision;
                Currency = currency;
                ExchangeRate = exchangeRate;
                Project = project;
                OperatingCompany = operatingCompany;
                Plant = plant;
                PriceAdjustment = priceAdjustment;
                SpirID = spirID;
                PlantNumber = plantNumber;
            }
        }

        private struct CompanyInformation
        {
            public string Name;
            public string Address1;
            public string Address2;
            public string Address3;
            public string Fax;
            public string FocalPoint;
            public string Country;
            public string Phone;
            public string Email;
            public string CleanName;
            public string SupplierCode;

            public CompanyInformation(string name, string address1, string address2, string address3, string fax,
                                      string focalPoint, string country, string phone, string email, string cleanName,
                                      string supplierCode)
            {
                Name = name;
                Address1 = address1;
                Address2 = address2;
                Address3 = address3;
                Fax = fax;
                FocalPoint = focalPoint;
                Country = country;
                Phone = phone;
                Email = email;
                CleanName = cleanName;
                SupplierCode = supplierCode;
            }
        }
 
        /// <summary>
        /// Ties a purchase order number read from the file to the SPIR ID stored for it in the
        /// current project. The ID lookup runs in the constructor, so creating an instance queries
        /// spirBus, and SaveAction starts at 0.
        /// </summary>
        private class SpirInfoInSpil
        {
            public string SpirPoNumberInFile;
            public string newSpirPoNumber;
            public string SpirDescrInFile;
            public int SpirIDinDB;
            public int SaveAction;

            public SpirInfoInSpil(string pSpirPoNumberInFile, string pSpirDescr)
            {
                SpirPoNumberInFile = pSpirPoNumberInFile;
                SpirDescrInFile = pSpirDescr;
                newSpirPoNumber = string.Empty;
                SpirIDinDB = ImportSPILBus.spirBus.GetSpirIdByPurchaseOrderNumber(pSpirPoNumberInFile, Espir_Properties.ESPIR_Environment.ProjectCode);
                SaveAction = 0;
            }
        }
      
        /// <summary>
        /// Field keys that must each have a column mapping. The lookup follows this order and stops
        /// at the first unmapped key; the equipment and spare-part mandatory arrays work the same
        /// way.
        /// </summary>
        private string[] MandatorySpirInfo = { "cmbSpirDescr", "cmbSPIREquipSup", "cmbSupplRef",  "cmbPurchOrder", "cmbSPIRAddress", "cmbSPIRCountry", "cmbSPIRTelephoneNumber", "cmbSPIRContact", "cmbSPIREmail", "cmbCommCond" };
        /// <summary>
        /// Optional keys are looked up one by one, and an unmapped key is simply left out of the
        /// optional map.
        /// </summary>
        private string[] OptionalSpirInfo = { "cmbPlant", "cmbPlantNo", "cmbSPIRAddress2", "cmbSPIRAddress3", "cmbSPIRFaxNumber", "cmbRevisionRemarks" };

        private string[] MandatoryEquipmentInfo = { "cmbEquipName", "cmbManufModelType", "cmbEquipDescr", "cmbUnits", "cmbEquipAddress", "cmbEquipCountry", "cmbEquipTelephoneNumber", "cmbEquipContact", "cmbEquipEmail" };
        private string[] OptionalEquipmentInfo = { "cmbDocsSubmit", "cmbSerial", "cmbTag", "cmbParentTAG", "cmbFuncLoc", "cmbEquipAddress2", "cmbEquipAddress3", "cmbEquipFaxNumber" };

        private string[] MandatorySparePartInfo = { "cmbEqPartNo", "cmbSPName", "cmbPartDescr", "cmbUoM", "cmbPrice", "cmbCurrency",  "cmbDelivTime",  "cmbDelivType", "cmbDrawNo", "cmbPosNo", "cmbParts", "cmbSPAddress", "cmbSPCountry", "cmbSPTelephoneNumber", "cmbSPContactPerson", "cmbSPEmail" };
        private string[] OptionalSparePartInfo = { "cmbDimensions", "cmbMaterial", "cmbHazardous", "cmbShelfLife", "cmbWebPartsLists", "cmbWebManufDraw", "cmbWebMaintManual", "cmbVendorCommAdvice", "cmbVendorInitAdvice", "cmbVendorNormAdvice", "cmbEPCCommAdvice", "cmbEPCInitAdvice", "cmbEPCNormAdvice", "cmbSuppInfo", "cmbAdvInfo", "cmbEPCArtNo", "cmbOrgPartNo", "cmbOrgManufName", "cmbSPAddress2", "cmbSPAddress3", "cmbSPFaxNumber" };
        
        private string[] CheckSpilEntrysSpartPartValues = { "cmbPartDescr", "cmbOrgPartNo", "cmbOrgManufName", "cmbDimensions", "cmbHazardous", "cmbShelfLife", 
                                                        "cmbSuppInfo", "cmbUoM", "cmbEqPartNo", "cmbMaterial", "cmbSPName", "cmbSPAddress", "cmbSPCountry", "cmbSPTelephoneNumber", 
                                                        "cmbSPContactPerson", "cmbSPEmail",  "cmbSPAddress2", "cmbSPAddress3", "cmbSPFaxNumber"  };

        private string[] CheckSPIREntrysSpartPartValues = { "cmbCurrency", "cmbPrice", "cmbDelivTime",  "cmbEPCArtNo", "cmbAdvInfo", "cmbVendorCommAdvice", 
                                                            "cmbVendorInitAdvice", "cmbVendorNormAdvice", "cmbEPCCommAdvice", "cmbEPCInitAdvice", "cmbEPCNormAdvice" };
        
        /// <summary>
        /// Both keys are also listed in OptionalSparePartInfo, so their columns end up in the
        /// optional map. CheckIfMandatoryFieldsThatCouldBeEmptyAreMapped still requires a mapping
        /// row for each of them.
        /// </summary>
        private string[] MandatorySparePartInfoThatIsAllowedToContainEmptyValues = { "cmbOrgPartNo", "cmbOrgManufName" };

        #endregion private members

        #region private Methods
        /// <summary>
        /// Fills slots 0, 1 and 2 of both header lists from the mapping table, in SPIR, equipment
        /// and spare-part order. It returns false at the first group whose mandatory map comes back
        /// empty, and the slots filled before that group keep their new values. An empty optional
        /// map leaves its slot unchanged. True requires all three mandatory groups plus the extra
        /// check at the end.
        /// </summary>
        private bool GetMandatoryHeaderNamesFromDb()
        {
            Dictionary<string, string> dicMandatory = new Dictionary<string, string>();
            Dictionary<string, string> dicOptional = new Dictionary<string, string>();
            
            GetSpirHeaderNames(out dicMandatory, out dicOptional);
            if (dicMandatory.Count != 0)
            {
                MandatoryHeaderNamesList[0] = BOFunctions.Clone(dicMandatory);
            }
            else
            {
                return false;
            }
            if (dicOptional.Count != 0)
            {
                OptionalHeaderNamesList[0] = BOFunctions.Clone(dicOptional);
            }
            dicMandatory.Clear();
            dicOptional.Clear();

            GetEquipmentHeaderNames(out dicMandatory, out dicOptional);
            if (dicMandatory.Count != 0)
            {
                MandatoryHeaderNamesList[1] = BOFunctions.Clone(dicMandatory);
            }
            else
            {
                return false;
            }

            if (dicOptional.Count != 0)
            {
                OptionalHeaderNamesList[1] = BOFunctions.Clone(dicOptional);
            }
            dicMandatory.Clear();
            dicOptional.Clear();

            GetSparePartHeaderNames(out dicMandatory, out dicOptional);
            if (dicMandatory.Count != 0)
            {
                MandatoryHeaderNamesList[2] = BOFunctions.Clone(dicMandatory);
            }
            else
            {
                return false;
            }
            if (dicOptional.Count != 0)
            {
                OptionalHeaderNamesList[2] = BOFunctions.Clone(dicOptional);
            }
            dicMandatory.Clear();
            dicOptional.Clear();

            // Runs only after all three groups resolved. A missing mapping for a key that may hold
            // empty values also fails the whole call.
            if(!CheckIfMandatoryFieldsThatCouldBeEmptyAreMapped())
            {
                return false;            
            }
            return true;
         }

        /// <summary>
        /// An empty mandatory map is the failure signal that GetMandatoryHeaderNamesFromDb reads.
        /// On any missing key the partial map is cleared, a log line and an error dialog are
        /// raised, and no optional keys are looked up.
        /// </summary>
        private void GetSpirHeaderNames(out Dictionary<string, string> MandatoryHeaderNames, out Dictionary<string, string> OptionalHeaderNames)
        {
            MandatoryHeaderNames = new Dictionary<string, string>();
            OptionalHeaderNames = new Dictionary<string, string>();
            bool blnAllPresent = true;
            for (int i = 0; i < MandatorySpirInfo.Length; i++)
            {
                // The key must equal the combobox name exactly. Only the first matching row is
                // used.
                DataRow[] headerRow = dtDBSPILColumns.Select("ComboboxName = '" + MandatorySpirInfo[i] + "'");
                if (headerRow.Length > 0)
                {
                    MandatoryHeaderNames.Add(MandatorySpirInfo[i], headerRow[0]["ColumnName"].ToString());
                    // Stores the purchase order's column name in mPurchOrder as a side effect of
                    // the lookup.
                    if (MandatorySpirInfo[i] == "cmbPurchOrder")
                        mPurchOrder = headerRow[0]["ColumnName"].ToString();
                }
                else
                {
                    blnAllPresent = false;
                    break;
                }
            }
            if (!blnAllPresent)
            {
                MandatoryHeaderNames.Clear();
                ActiveLog.LogMessage("Not all mandatory headers defined in database");
                CreateWarningMessage();
                return;
            }
            for (int i = 0; i < OptionalSpirInfo.Length; i++)
            {
                DataRow[] headerRow = dtDBSPILColumns.Select("ComboboxName = '" + OptionalSpirInfo[i] + "'");
                if (headerRow.Length > 0)
                {
                    OptionalHeaderNames.Add(OptionalSpirInfo[i], headerRow[0]["ColumnName"].ToString());
                }
            }
        }

        /// <summary>
        /// Same pattern as GetSpirHeaderNames for the equipment keys, without the purchase order
        /// side effect.
        /// </summary>
        private void GetEquipmentHeaderNames(out Dictionary<string, string> MandatoryHeaderNames, out Dictionary<string, string> OptionalHeaderNames)
        {
            MandatoryHeaderNames = new Dictionary<string, string>();
            OptionalHeaderNames = new Dictionary<string, string>();
            bool blnAllPresent = true;
            for (int i = 0; i < MandatoryEquipmentInfo.Length; i++)
            {
                DataRow[] headerRow = dtDBSPILColumns.Select("ComboboxName = '" + MandatoryEquipmentInfo[i] + "'");
                if (headerRow.Length > 0)
                {
                    MandatoryHeaderNames.Add(MandatoryEquipmentInfo[i], headerRow[0]["ColumnName"].ToString());
                }
                else
                {
                    blnAllPresent = false;
                    break;
                }
            }
            if (!blnAllPresent)
            {
                MandatoryHeaderNames.Clear();
                ActiveLog.LogMessage("Not all mandatory headers defined in database");
                CreateWarningMessage();
                return;
            }
            for (int i = 0; i < OptionalEquipmentInfo.Length; i++)
            {
                DataRow[] headerRow = dtDBSPILColumns.Select("ComboboxName = '" + OptionalEquipmentInfo[i] + "'");
                if (headerRow.Length > 0)
                {
                    OptionalHeaderNames.Add(OptionalEquipmentInfo[i], headerRow[0]["ColumnName"].ToString());
                }

            }
        }

        /// <summary>
        /// Same pattern as GetSpirHeaderNames for the spare-part keys; an empty mandatory map again
        /// signals a missing mapping.
        /// </summary>
        private void GetSparePartHeaderNames(out Dictionary<string, string> MandatoryHeaderNames, out Dictionary<string, string> OptionalHeaderNames)
        {
            MandatoryHeaderNames = new Dictionary<string, string>();
            OptionalHeaderNames = new Dictionary<string, string>();
            bool blnAllPresent = true;
            for (int i = 0; i < MandatorySparePartInfo.Length; i++)
            {
                DataRow[] headerRow = dtDBSPILColumns.Select("ComboboxName = '" + MandatorySparePartInfo[i] + "'");
                if (headerRow.Length > 0)
                {
                    MandatoryHeaderNames.Add(MandatorySparePartInfo[i], headerRow[0]["ColumnName"].ToString());
                }
                else
                {
                    blnAllPresent = false;
                    break;
                }
            }
            if (!blnAllPresent)
            {
                MandatoryHeaderNames.Clear();
                ActiveLog.LogMessage("Not all mandatory headers defined in database");
                CreateWarningMessage();
                return;
            }
            for (int i = 0; i < OptionalSparePartInfo.Length; i++)
            {
                DataRow[] headerRow = dtDBSPILColumns.Select("ComboboxName = '" + OptionalSparePartInfo[i] + "'");
                if (headerRow.Length > 0)
                {
                    OptionalHeaderNames.Add(OptionalSparePartInfo[i], headerRow[0]["ColumnName"].ToString());
                }

            }
        }

        /// <summary>
        /// Stores the dialog request in Decision and raises it. Every path that finds a mandatory
        /// mapping missing uses it.
        /// </summary>
        private void CreateWarningMessage()
        {
            Decision = new DecisionEventArgs("SPIL file - mandatory headers",
                               "Not all mandatory fields for a SPIL import have been defined properly.\r\nPlease use tables->SPIL Configuration and verify/complete all field\r\nmappings between the excel headers in the SPIL and the E-SPIR fields.",
                               DecisionEventArgs.CYButtons.OK,
                               DecisionEventArgs.CYIcons.Error);
            RaiseDecisionEvent(Decision);
        }

        /// <summary>
        /// Uses LIKE with a wildcard on both sides, so any ComboboxName that contains the key
        /// counts; for example a row named 'cmbOrgPartNoX' satisfies 'cmbOrgPartNo'. Only the
        /// existence of a row is checked, not its ColumnName.
        /// </summary>
        private bool CheckIfMandatoryFieldsThatCouldBeEmptyAreMapped()
        {
            bool blnAllPresent = true;
            for (int i = 0; i < MandatorySparePartInfoThatIsAllowedToContainEmptyValues.Length; i++)
            {
                DataRow[] headerRow = dtDBSPILColumns.Select("ComboboxName LIKE '%" + MandatorySparePartInfoThatIsAllowedToContainEmptyValues[i] + "%'");
                if (headerRow.Length == 0)
                {
                    blnAllPresent = false;
                    break;
                }
            }

             
            if(!blnAllPresent)
            {
                ActiveLog.LogMessage("Not all mandatory headers defined in database");
                CreateWarningMessage();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the ID of the company whose clean name matches, and whose focal point matches
        /// too when one is given; when no single row matches, it creates the company. With
        /// overwrite on, the first time a company is met its stored fields are compared with the
        /// file's, the differences are logged as one warning and the record is saved. Later calls
        /// for the same ID return the ID at once. While isTestOnly is set and no single row
        /// matches, it returns 0.
        /// </summary>
        private int ProcessCompanyBuffered(string strName, string strAddress1, string strAddress2, string strAddress3, string strFax, string strFocalPoint,
                                    string strCountry, string strPhone, string strEmail, string strSupplierCode, bool pOverwriteIfCompanyAllreadyExist, string purchaseOrder, string spirDescrip, int rowNumber, ref LogSummary theSpirLogSummary, string pType)
        {
            string cleanName = BOFunctions.Clean(strName, 30);
            // Row count before any insert. It is compared after the reload to tell whether
            // ProcessCompany added a row.
            long iCount = dtCompanies.Rows.Count;
            if (strFocalPoint != string.Empty)
            {
                dtCompanies.DefaultView.RowFilter = "cleanname = '" + cleanName + "' AND FocalPoint ='" + strFocalPoint.Replace("'", "''") + "'";
            }
            else
            {
                dtCompanies.DefaultView.RowFilter = "cleanname = '" + cleanName + "'";
            }
            // Both zero matches and several matches go to the create path, e.g. two rows that
            // share one clean name when no focal point is given.
            if (dtCompanies.DefaultView.Count == 1)
            {

                int companyID = Convert.ToInt32(dtCompanies.DefaultView[0]["CompanyID"].ToString());
                if (!mUpdatedCompanys.ContainsKey(companyID))
                {
                    string changedValues = string.Empty;
                    bool blnDataChanged = false;

                    if (pOverwriteIfCompanyAllreadyExist)
                    {
                        // Only the name comparison trims the stored value. The other fields must
                        // match exactly, including case and surrounding spaces.
                        if (!dtCompanies.DefaultView[0]["Name"].ToString().Trim().Equals(strName))
                        {
                            changedValues += " '" + dtCompanies.DefaultView[0]["Name"].ToString() + "' is replaced by '" + strName + "'";
                            blnDataChanged = true;
                        }
                        if (!dtCompanies.DefaultView[0]["ADDRESS1"].ToString().Equals(strAddress1))
                        {
                            changedValues += " '" + dtCompanies.DefaultView[0]["ADDRESS1"].ToString() + "' is replaced by '" + strAddress1 + "'";
                            blnDataChanged = true;
                        }
                        if (!dtCompanies.DefaultView[0]["ADDRESS2"].ToString().Equals(strAddress2))
                        {
                            changedValues += " '" + dtCompanies.DefaultView[0]["ADDRESS2"].ToString() + "' is replaced by '" + strAddress2 + "'";
                            blnDataChanged = true;
                        }
                        if (!dtCompanies.DefaultView[0]["ADDRESS3"].ToString().Equals(strAddress3))
                        {
                            changedValues += " '" + dtCompanies.DefaultView[0]["ADDRESS3"].ToString() + "' is replaced by '" + strAddress3 + "'";
                            blnDataChanged = true;
                        }
                        if (!dtCompanies.DefaultView[0]["Fax"].ToString().Equals(strFax))
                        {
                            changedValues += " '" + dtCompanies.DefaultView[0]["Fax"].ToString() + "' is replaced by '" + strFax + "'";
                            blnDataChanged = true;
                        }
                        if (!dtCompanies.DefaultView[0]["FOCALPOINT"].ToString().Equals(strFocalPoint))
                        {
                            changedValues += " '" + dtCompanies.DefaultView[0]["FOCALPOINT"].ToString() + "' is replaced by '" + strFocalPoint + "'";
                            blnDataChanged = true;
                        }
                        if (!dtCompanies.DefaultView[0]["COUNTRY"].ToString().Equals(strCountry))
                        {
                            changedValues += " '" + dtCompanies.DefaultView[0]["COUNTRY"].ToString() + "' is replaced by '" + strCountry + "'";
                            blnDataChanged = true;
                        }
                        if (!dtCompanies.DefaultView[0]["Phone"].ToString().Equals(strPhone))
                        {
                            changedValues += " '" + dtCompanies.DefaultView[0]["Phone"].ToString() + "' is replaced by '" + strPhone + "'";
                            blnDataChanged = true;
                        }
                        if (!dtCompanies.DefaultView[0]["EMAIL"].ToString().Equals(strEmail))
                        {
                            changedValues += " '" + dtCompanies.DefaultView[0]["EMAIL"].ToString() + "' is replaced by '" + strEmail + "'";
                            blnDataChanged = true;
                        }
                        // Example: if only Fax differs, stored '' against '123' in the file,
                        // changedValues becomes " '' is replaced by '123'." and one warning is
                        // counted.
                        changedValues += ".";

                        if (blnDataChanged)
                        {
                            string warningText = "Supplier or manufacturer '" + strName + "' already exists in the database. Database value will be overwritten with the information in the SPIL. The following information will be changed: " + changedValues;
                            writeToLog(pType, purchaseOrder, spirDescrip, rowNumber, "Warning1133", warningText);

                            // The warning is counted both in the general summary and in the
                            // caller's SPIR summary.
                            generalInfoLogSummary.NumberOfWarnings += 1;
                            theSpirLogSummary.NumberOfWarnings += 1;
                        }
                        
                        if (!isTestOnly)
                        {
                            baseTablesBus.SaveCompany(companyID, strName, strAddress1, strAddress2, strAddress3, strFax, strFocalPoint, strCountry, strPhone, strEmail, strSupplierCode);
                        }

                        // Recording the ID skips the comparison and the save on later rows for the
                        // same company. Without overwrite nothing is recorded, and later calls
                        // just return the ID.
                        if (!mUpdatedCompanys.ContainsKey(companyID))
                        {
                            mUpdatedCompanys.Add(companyID, companyID);
                        }
                    }
                }
                return companyID;
            }
            else
            {
                int iResult = 0;
                if (!isTestOnly)
                {

                    iResult = baseTablesBus.ProcessCompany(strName, strAddress1, strAddress2, strAddress3, strFax, strFocalPoint, strCountry, strPhone, strEmail, cleanName, strSupplierCode);
                    // Reloads the cached company table so the row filter can see a newly inserted
                    // company.
                    dtCompanies = baseTables.Company.Copy();
                    // If the row count is unchanged, no row was added and ProcessCompany's own
                    // result is returned. Otherwise the method runs again, and the reloaded table
                    // now holds a single match whose CompanyID is returned.
                    if (iCount == dtCompanies.Rows.Count)
                    {
                        return iResult;
                    }
                    else
                    {
                        return ProcessCompanyBuffered(strName, strAddress1, strAddress2, strAddress3, strFax, strFocalPoint, strCountry, strPhone, strEmail, strSupplierCode, pOverwriteIfCompanyAllreadyExist, purchaseOrder, spirDescrip, rowNumber, ref theSpirLogSummary, pType);
                    }
                }

                return 0;
            }
        }

        //  Checks if the Measure Unit from the SPIL into the Measure List
        private bool CheckMeasureCode(string Measure)
        {
            // Returns true when dvMeasure holds at least one row with this MEASURECODE.
            if (Measure != string.Empty)
            {
                dvMeasure.RowFilter = "MEASURECODE = '" + Measure + "'";
            }

            if (dvMeasure.Count == 0)
            {
                return false;
            }
            return true;
        }

        //  Checks if the Currency from the SPIL into the Currency List
        private bool CheckCurrency(string Currency)
        {
            //return true if Currency is empty
            if (Currency != string.Empty)
            {
                // A non-empty code passes only if dvCurrency has a row with that ISOCODE, and the
                // filter stays set on the view afterwards.
                dvCurrency.RowFilter = "ISOCODE = '" + Currency + "'";
                if (dvCurrency.Count == 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Makes sure a non-empty manufacturer name exists in the original-manufacturer table. When
        /// no row has that COMPANYNAME, it inserts one, reloads the cached table so later calls
        /// find it, and logs the addition. A failure while logging is ignored, so it cannot
        /// interrupt the insert.
        /// </summary>
        private void processOriginalManufacturer(string OriginalManufacturer)
        {
            if (OriginalManufacturer != string.Empty)
            {
                dtOriginalManufacturer.DefaultView.RowFilter = "COMPANYNAME = '" + OriginalManufacturer.Replace("'", "''") + "'";
                if (dtOriginalManufacturer.DefaultView.Count == 0)
                {
                    baseTables.InsertOriginalSpareManufacturer(OriginalManufacturer);
                    dtOriginalManufacturer = baseTablesBus.GetOriginalSpareManufacturers().Copy();
                    try
                    {
                        AddToActiveLog("Original manufacturer: " + OriginalManufacturer + " without supplier code has been added to the database.");
                    }
                    catch
                    { }
                }
            }
        }


        //Import a SPIL file and convert it to a datatable
        private DataTable ConvertSPILFileToDataTable(string path)
        {
            // The array is indexed from 1, like an Excel range value. Row 1 holds the headers, and
            // the loops read up to index GetLength of each dimension.
            Array excelArray = importBaseTables.ExcelScanSpreadsheets(path);
     
            int iRowCount = excelArray.GetLength(0);
            int iColCount = excelArray.GetLength(1);

            DataTable schemaTable = new DataTable();
            DataRow newRow;
            // Maps each table column position to its Excel column index, since skipped empty
            // headers make the two differ. Example: with headers in columns 1, 3 and 4 and column
            // 2 blank, the table gets columns 0, 1 and 2, and excelColumns is {1, 3, 4}.
            List<int> excelColumns = new List<int>();

            //adding mandatory columns to the datatable
            for (int i = 1; i < iColCount + 1; i++)
            {
                // Empty header cells are skipped. The Excel column of each kept header is
                // recorded, so its data cells are read from that same column.
                if (((object[,])excelArray)[1, i] != null && ((object[,])excelArray)[1, i].ToString() != string.Empty)
                {
                    // A repeated header text makes Columns.Add throw, since DataTable column names
                    // must be unique.
                    schemaTable.Columns.Add(((object[,])excelArray)[1, i].ToString());
                    excelColumns.Add(i);
                }
            }
            //adding technical column to store excel row number
            schemaTable.Columns.Add("ExcelRowNumber", typeof(int));
            
            // Offset added to 2 to find the first data row. With 0, reading starts at sheet row 2;
            // with 2, it starts at row 4 when row 2 begins with 'Mandatory'.
            int iStartRow = 0;
            //Note: starting with 2 if the SPIL file has been converted from a XLS file to XLSX 
            if (((object[,])excelArray)[2, 1] != null && ((object[,])excelArray)[2, 1].ToString() == "Mandatory")
            {
                iStartRow = 2;
            }
            // The bound keeps iRow + 2 within the array. Example: 10 sheet rows with offset 0 give
            // iRow 0..8, which reads rows 2..10; with offset 2 it reads rows 4..10.
            for (int iRow = iStartRow; iRow < iRowCount - 1; iRow++)
            {
                newRow = schemaTable.NewRow();
                // Count - 1 leaves out ExcelRowNumber, the last column, which is set after this
                // loop.
                for (int col = 0; col < schemaTable.Columns.Count - 1; col++)
                {
                    // Blank cells come back as null and are stored as empty strings, so no data
                    // column holds DBNull.
                    if (((object[,])excelArray)[iRow + 2, excelColumns[col]] != null)
                    {
                        newRow[col] = BOFunctions.ReplaceExtendedAnsi(((object[,])excelArray)[iRow + 2, excelColumns[col]].ToString());
                    }
                    else
                    {
                        newRow[col] = string.Empty;
                    }
                }
                // The sheet row index the values came from, e.g. 2 for the first row under the
                // headers.
                newRow["ExcelRowNumber"] = Convert.ToInt32(iRow + 2); 
                schemaTable.Rows.Add(newRow);
            }
            return schemaTable;
           
        }

        //Read the column names from the first row of a SPIL file
        private object[,] ExcelScanSPILColumnNames(string FileName)
        {
            // Returns null if Excel can't be started or the file can't be opened. An error after
            // the read still returns the array already read.
            object[,] ExcelTable = null;
            try
            {
                Microsoft.Office.Interop.Excel.Application ExcelObject = new Microsoft.Office.Interop.Excel.ApplicationClass();
                Microsoft.Office.Interop.Excel.Workbook theWorkbook = ExcelObject.Workbooks.Open(FileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)theWorkbook.ActiveSheet;

                // take all columns from first row
                Microsoft.Office.Interop.Excel.Range from1 = sheet.get_Range("A1", "A1");
                // EntireRow of A1 covers every column of row 1, so Value2 gives a 1 x column-count
                // array indexed from 1, with empty cells as null.
                Microsoft.Office.Interop.Excel.Range to1 = from1.EntireRow;
                ExcelTable = (Object[,])to1.Value2;

                // close connection from excel
                theWorkbook.Close(false, FileName, null);
                if (System.Runtime.InteropServices.Marshal.IsComObject(theWorkbook)) System.Runtime.InteropServices.Marshal.ReleaseComObject(theWorkbook);
                ExcelObject.Quit();
                return ExcelTable;
            }
            catch
            {
                return ExcelTable;
            }
        }

        /// <summary>
        /// Returns a one-column table of the trimmed, non-empty header texts in sheet order, or
        /// null after showing a dialog. A null array from the scan fails at GetLength inside the
        /// try and is reported as an unexpected error.
        /// </summary>
        private DataTable ImportSPILColumnNamesExcel(string path)
        {
            DataTable schemaTable;
            Array excelArray = ExcelScanSPILColumnNames(path);
            try
            {
                // Used as a set of header texts already seen. The default comparer is
                // case-sensitive, so 'Qty' and 'qty' count as different headers.
                Dictionary<string, string> htDir = new Dictionary<string, string>();
                schemaTable = new DataTable();
                schemaTable.Columns.Add("ColumnName");

                DataRow newRow;
                int iColCount;
                string strValue;
                iColCount = excelArray.GetLength(1);

                strValue = string.Empty;
                for (int i = 1; i < iColCount + 1; i++)
                {
                    newRow = schemaTable.NewRow();
                    if (excelArray.GetValue(1, i) != null)
                    {
                        strValue = excelArray.GetValue(1, i).ToString().Trim();
                        if (strValue != string.Empty)
                        {
                            // A repeated header aborts the whole read, and no headers at all are
                            // returned, not even those read before it.
                            if (htDir.ContainsKey(strValue))
                            {
                                AddToActiveLog("Duplicate column name :" + strValue);
                                DecisionEventArgs theDuplicateMessageAlert = new DecisionEventArgs("Import SPIL Report", "The report has duplicate column names.", DecisionEventArgs.CYButtons.OK);
                                RaiseDecisionEvent(theDuplicateMessageAlert);
                                return null;
                            }
                            htDir.Add(strValue, strValue);
                            newRow["ColumnName"] = strValue;
                            schemaTable.Rows.Add(newRow);
                        }
                    }
                }
                return schemaTable;

            }
            catch (Exception ex)
            {
                DecisionEventArgs DecisionAlert = new DecisionEventArgs("Import SPIL Report", "Unexpected error during processing of the import file:\n" + BOFunctions.CascadedExceptionMessage(ex), DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(DecisionAlert);
                return null;
            }
        }

        /// <summary>
        /// Tries to open the file for writing. An IOException, as when another process holds the
        /// file, means it is in use. A missing file is created by OpenWrite and reported as not in
        /// use, and other exceptions, such as denied access, propagate to the caller.
        /// </summary>
        private bool IsFileUsedbyAnotherProcess(string pathAndFilename)
        {
            try
            {
                FileStream stream = File.OpenWrite(pathAndFilename);
                stream.Close();
            }
            catch (IOException)
            {
                return true;
            }
            return false;
        }
        #endregion private Methods

        #region public Methods
        /// <summary>
        /// Imports SPIL Column Names
        /// </summary>
        /// <param name="path">excel file</param>
        /// <returns>string</returns>
        public object ImportSPILColumnNames(string path, string projectcode)
        {
            // Starts a fresh log next to the workbook, named after the file with '.log' appended.
            if (System.IO.File.Exists(path + ".log"))
            {
                System.IO.File.Delete(path + ".log");
            }

            ActiveLog = new Rentetix.Loggers.FileLogger(path + ".log");
            AddToActiveLog("Import SPIL Report");

            ProgressEventArgs ProgressArgs = new ProgressEventArgs(string.Empty, "Reading xls file...", string.Empty, 0, 0, 0, 0, true);
            RaiseProgressEvent(ProgressArgs);
            DataTable schemaTable = ImportSPILColumnNamesExcel(path);
            // When the header read fails, the log gets no end line and the input path is returned
            // unchanged.
            if (schemaTable == null)
            {
                return path;
            }

            // The project's stored mappings. dsDomain is updated in place and saved, while
            // dsTarget has the same schema but starts empty and collects one row for each header
            // found in the file.
            DataSet dsDomain = (DataSet)baseTables.getSPILColumns(projectcode);
            DataSet dsTarget = new DataSet();
            DataSet dsResult = new DataSet();

            dsTarget = (DataSet)dsDomain.Clone();
            // r counts the headers read, m those already stored and p those added as new.
            int r = 0;
            int m = 0;
            int p = 0;
            string strContent = string.Empty;
            int outerindex;
            for (outerindex = 0; outerindex < schemaTable.Rows.Count; outerindex++)
            {
                // A header that is already stored for the project is copied to dsTarget with its
                // ProjectCode and ComboboxName, so its field mapping is kept.
                if (dsDomain.Tables[0].Select("ColumnName = '" + schemaTable.Rows[outerindex][0].ToString().Trim().Replace("'", "''") + "'").Length > 0)
                {
                    strContent = schemaTable.Rows[outerindex][0].ToString().Trim();
                    DataRow[] drs = dsDomain.Tables[0].Select("ColumnName = '" + strContent.Replace("'", "''") + "'");
                    int index = dsDomain.Tables[0].Rows.IndexOf(drs[0]);
                    // Writes the file's trimmed spelling into the matched stored row before that
                    // row is saved.
                    dsDomain.Tables[0].Rows[index]["ColumnName"] = strContent;
                    DataRow dr = dsTarget.Tables[0].NewRow();
                    dr["ProjectCode"] = dsDomain.Tables[0].Select("ColumnName = '" + schemaTable.Rows[outerindex][0].ToString().Trim().Replace("'", "''") + "'")[0]["ProjectCode"].ToString();
                    dr["ComboboxName"] = dsDomain.Tables[0].Select("ColumnName = '" + schemaTable.Rows[outerindex][0].ToString().Trim().Replace("'", "''") + "'")[0]["ComboboxName"].ToString();
                    dr["ColumnName"] = dsDomain.Tables[0].Select("ColumnName = '" + schemaTable.Rows[outerindex][0].ToString().Trim().Replace("'", "''") + "'")[0]["ColumnName"].ToString();
                    dsTarget.Tables[0].Rows.Add(dr);
                    m++;
                }
                else
                {
                    // An unknown header is added to both sets with an empty ComboboxName, so it is
                    // saved as a column with no field mapped yet.
                    DataRow dr = dsTarget.Tables[0].NewRow();
                    dr["ProjectCode"] = projectcode;
                    dr["ColumnName"] = schemaTable.Rows[outerindex]["ColumnName"].ToString().Trim();
                    dr["ComboboxName"] = string.Empty;
                    dsTarget.Tables[0].Rows.Add(dr);
                    DataRow drn = dsDomain.Tables[0].NewRow();
                    drn["ProjectCode"] = projectcode;
                    drn["ColumnName"] = schemaTable.Rows[outerindex]["ColumnName"].ToString().Trim();
                    drn["ComboboxName"] = string.Empty;
                    dsDomain.Tables[0].Rows.Add(drn);
                    p++;

                }
                r++;
            }
            // Saving happens before stale rows are removed below. Those rows are deleted from the
            // database one at a time by ClearSPILColumns.
            baseTablesBus.SaveSPILColumns(dsDomain);
            // Looping over a copy lets rows be removed from dsDomain inside the loop without
            // disturbing the enumeration.
            dsResult = (DataSet)dsDomain.Copy();
            foreach (DataRow drd in dsResult.Tables[0].Rows)
            {
                // A stored column that is absent from the file's headers is dropped. Rows mapped
                // to txtProjectName or txtCompany are kept whether or not the file has them.
                if (dsTarget.Tables[0].Select("ColumnName = '" + drd["ColumnName"].ToString().Replace("'", "''") + "'").Length == 0)
                {
                    if (!drd["ComboboxName"].ToString().Equals("txtProjectName") && !drd["ComboboxName"].ToString().Equals("txtCompany"))
                    {
                        DataRow RowToRemove;
                        // A row with an empty ColumnName can't be told apart by name, so it is
                        // found by its ID instead.
                        if (drd["ColumnName"].ToString() != string.Empty)
                        {
                            RowToRemove = dsDomain.Tables[0].Select("ColumnName = '" + drd["ColumnName"].ToString().Replace("'", "''") + "'")[0];
                        }
                        else
                        {
                            RowToRemove = dsDomain.Tables[0].Select("ID = '" + drd["ID"] + "'")[0];
                        }
                        string strDelColName = RowToRemove["ColumnName"].ToString();
                        //This line removes diff.
                        dsDomain.Tables[0].Rows.Remove(RowToRemove);
                        //This line deletes from db
                        baseTables.ClearSPILColumns(strDelColName);
                    }
                }
            }
            ActiveLog.Premessagestring = string.Empty;
            AddToActiveLog("End of Log-File.");
            ProgressArgs.Descrip1 = "Finished importing SPIL Report.";
            RaiseProgressEvent(ProgressArgs);
            schemaTable.Dispose();

            {
                string strSuccessMessage = "SPIL Report columns import completed." + Environment.NewLine;
                DecisionEventArgs DecisionAlert = new DecisionEventArgs("Import SPIL Report columns", strSuccessMessage, DecisionEventArgs.CYButtons.OK, DecisionEventArgs.CYIcons.Information);
                RaiseDecisionEvent(DecisionAlert);
                return path;
            }
        }
        #endregion public Methods
    }
}

using System.Collections.Generic;
using System;
using System.Linq;
using System.Collections;
using System.Data;
using Espir_Data;
using Espir_Properties;



namespace ObmeRex
{
    /// <summary>
    ///This class contains functions to access the database. It will insert, update, get, delete rules in the database.
    ///At any time you need to do something to the database lets first look if there is a function for it here.
    ///Please write clearly whatt a function is supposed to do and what the parameters mean.
    /// </summary>
    public class BaseTablesBus : BaseBus
    {
        /// <summary>
        /// All instances share this static data object. ReplaceWithMock and SetDatabaseForTesting
        /// therefore affect every BaseTablesBus.
        /// </summary>
        private static BaseTables baseTables;


        static BaseTablesBus()
        {
            baseTables = new BaseTables();
        }

        public void SetDatabaseForTesting(IDatabase database)
        {
            baseTables.SetDatabaseForTesting(database);
        }

        public void CleanAllBaseTables()
        {
            baseTables.CleanAllBaseTables();
        }

        public void ReplaceWithMock(BaseTables mockBaseTables)
        {
            baseTables = mockBaseTables;
        }


        /// <summary>
        ///This function deals with the company table. It will update the database if data is changed or will generate
        ///a new company record if the company name has not previously been used i.e ds.Tables(0).Rows(i).Item("CompanyID") = -1.
        ///In the case of a new record (CompanyID = -1) the companyid is updated to the auto generated number from the insert.
        /// </summary>
        /// <param name="name">Supplier or manufacturer company name</param>
        /// <param name="address1">Company address information</param>
        /// <param name="address2">Company address information</param>
        /// <param name="address3">Company address information</param>
        /// <param name="fax">Fax number</param>
        /// <param name="focalpoint">focal point contact</param>
        /// <param name="country">In the database this is the ISO code of coutry eg RSA but through the application it will appear as the full country name</param>
        /// <param name="phone">Phone number</param>
        /// <param name="email">Email address</param>
        /// <param name="cleanname">Cleaned company name used to find duplicates within the database. The cleanname is all lower case with numbers and letters to create a unique handle for the company which is isolated from other differences in company name like Co. Pty Ltd ltd Proprietary etc. </param>
        /// <returns>The company ID of the added company</returns>
        /// <remarks></remarks>
        public int ProcessCompany(string name, string address1, string address2, string address3, string fax, string focalpoint, string country, string phone, string email, string cleanname, string suppliercode)
        {
            int lngCompanyID = -1;

            // When the caller gives no clean name, it is derived from the company name, so that
            // lookups and inserts use the same duplicate key.
            if (cleanname == null)
            {
                cleanname = BOFunctions.CleanMask(name);
            }

            // With a null name no lookup is done, and lngCompanyID stays -1, which leads to an
            // insert.
            if (name != null)
            {
                lngCompanyID = baseTables.GetCompanyID(cleanname, focalpoint);
            }

            // Zero or a negative value from GetCompanyID means no match was found, and a new
            // company row is created.
            if (lngCompanyID <= 0)
            {
                lngCompanyID = baseTables.InsertCompany(name, address1, address2, address3, fax, focalpoint, country, phone, email, cleanname, suppliercode);
                return lngCompanyID;
            }

            // The filter runs on a copy, so the cached Company table is never changed by Select.
            DataTable matchingCompany = baseTables.Company.Copy();
            string sFilter = string.Empty;

            if (focalpoint == null)
            {
                sFilter = "CleanName = '" + cleanname + "'";
            }
            else
            {
                // Single quotes in the focal point are doubled so the filter expression stays
                // valid. The clean name is not escaped the same way.
                sFilter = "CleanName = '" + cleanname + "' AND FocalPoint = '" + focalpoint.Replace("'", "''") + "'";
            }

            DataRow[] selectedRow = matchingCompany.Select(sFilter);
            // When only one row matches clean name and focal point, the ID from GetCompanyID is
            // returned unchanged. The detailed comparison below runs only when there are several
            // candidates.
            if (selectedRow.Length > 1)
            {
                foreach (DataRow dr in selectedRow)
                    if (address1 == null && address2 == null && address3 == null && fax == null && focalpoint == null && country == null && phone == null && email == null)
                    {
                        if (dr["Name"].ToString().Trim() == name.Trim() && dr["cleanname"].ToString().Trim() == cleanname.Trim() && dr["SupplierCode"].ToString() == suppliercode)
                        {
                            return Convert.ToInt32(dr["COMPANYID"]);
                        }
                    }
                    else
                    {
                        if (dr["Name"].ToString().Trim() == name.Trim()
                            && dr["ADDRESS1"].ToString() == address1
                            && dr["ADDRESS2"].ToString() == address2
                            && dr["ADDRESS3"].ToString() == address3
                            && dr["Fax"].ToString() == fax
                            && dr["FOCALPOINT"].ToString() == focalpoint
                            && dr["COUNTRY"].ToString() == country
                            && dr["Phone"].ToString() == phone
                            && dr["EMAIL"].ToString() == email
                            && dr["cleanname"].ToString().Trim() == cleanname.Trim()
                            && dr["SupplierCode"].ToString() == suppliercode)
                        {
                            return Convert.ToInt32(dr["COMPANYID"]);
                        }
                    }


                // company not found
                base.AddToActiveLog("SPIR supplier :" + name
                    + " might be the same supplier company(s) below.");

                foreach (DataRow dr in selectedRow)
                {
                    base.AddToActiveLog("Supplier :" + dr["Name"]
                        + "; FocalPoint: " + dr["FocalPoint"]);
                }
                return baseTables.InsertCompany(name, address1, address2, address3, fax, focalpoint, country, phone, email, cleanname, suppliercode);

            }

            return lngCompanyID;
        }

        /// <summary>
        /// This is the name-only variant. Missing details are stored as empty strings instead of
        /// nulls, and an empty focal point is passed to the lookup.
        /// </summary>
        public int ProcessCompany(string name)
        {
            int cID = -1;
            string cleanname = BOFunctions.CleanMask(name);

            if (cleanname != null)
            {
                cID = baseTables.GetCompanyID(cleanname, string.Empty);                
            }

            if (cID <= 0)
            {
                cID = baseTables.InsertCompany(name, string.Empty, string.Empty, string.Empty,
                                                    string.Empty, string.Empty, string.Empty, string.Empty,
                                                    string.Empty, cleanname, string.Empty);
                return cID;
            }

            var companyTable = baseTables.Company;
            string selectionString = "Cleanname = '" + cleanname + "'";
            DataRow[] selectedRow = companyTable.Select(selectionString);

            // Zero or one matching row means the looked-up ID is taken as the company.
            if (selectedRow.Length <= 1)
            {
                return cID;
            }

            foreach (DataRow dr in selectedRow)
            {
                // Unlike the full-argument overload, this comparison does not trim the stored Name
                // before comparing.
                if (dr["Name"].ToString() == name && dr["cleanname"].ToString() == cleanname)
                {
                    return Convert.ToInt32(dr["COMPANYID"]);
                }
            }
            // company not found

            base.AddToActiveLog("SPIR supplier :" + name
                + " might be the same supplier company(s) below.");

            foreach (DataRow dr in selectedRow)
            {
                base.AddToActiveLog("Supplier :" + dr["Name"] + "; FocalPoint: " + dr["FocalPoint"]);
            }

            return baseTables.InsertCompany(name, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                                                 string.Empty, string.Empty, string.Empty, cleanname, string.Empty);
        }


        /// <summary>
        ///This function deals with the company table. It will update the database if data is changed or will generate
        ///a new company record if the company name has not previously been used i.e ds.Tables(0).Rows(i).Item("CompanyID") = -1.
        ///In the case of a new record (CompanyID = -1) the companyid is updated to the auto generated number from the insert.
        /// </summary>
        /// <param name="companyId">ID of Supplier company</param>
        /// <param name="name">Supplier or manufacturer company name</param>
        /// <param name="address1">Company address information</param>
        /// <param name="address2">Company address information</param>
        /// <param name="address3">Company address information</param>
        /// <param name="fax">Fax number</param>
        /// <param name="focalpoint">focal point contact</param>
        /// <param name="country">In the database this is the ISO code of coutry eg RSA but through the application it will appear as the full country name</param>
        /// <param name="phone">Phone number</param>
        /// <param name="email">Email address</param>
        public bool SaveCompany(int companyId, string name, string address1, string address2, string address3,
            string fax, string focalpoint, string country, string phone, string email, string suppliercode)
        {
            bool result = false;

            string cleanname1 = BOFunctions.CleanMask(name);

            if (baseTables.CompanyNameIsUnique(cleanname1, companyId, focalpoint))
            {
                // -1 marks a company that has never been stored. The insert counts as successful
                // only when it returns a positive new ID.
                if (companyId == -1)
                {
                    int x = baseTables.InsertCompany(name, address1, address2, address3, fax, focalpoint,
                                               country, phone, email, cleanname1, suppliercode);
                    result = x > 0;
                }
                else
                {
                    result = baseTables.UpdateCompany(companyId, name, address1, address2, address3, fax,
                                                    focalpoint, country, phone, email, cleanname1, suppliercode);
                }
            }
            return result;
        }
        /// <summary>
        /// This function updates the company table with the given supplier code.
        /// </summary>
        /// <param name="SupplCode">The supplier code.</param>
        /// <param name="CompanyID">The company ID to update.</param>
        public void UpdateCompanySupplCode(string SupplCode, long CompanyID)
        {
            baseTables.UpdateCompanySupplCode(SupplCode, CompanyID);
        }


        // Returns true if record is deleted or if not found in database. Returns false if connected.
        /// <summary>
        /// This function deletes a record from the company table. Before deleting checks first if the record
        /// is not connected to other relevant tables in the database for the company.
        /// </summary>
        /// <param name="companyid">Company record number to attempt to delete</param>
        /// <returns>True if the record is deleted or if company id does not exist in the database. False if the record is connected to other tables in the database.</returns>
        /// <remarks></remarks>
        public bool DeleteCompany(int companyid)
        {
            // check if company exists

            if (baseTables.VerifyCompanyID(companyid))
            {
                // does it have connections with other tables

                bool connections1 = baseTables.CompanyConnected(companyid);

                // if connections don't exist delete

                if (!connections1)
                {
                    return baseTables.DeleteCompanyID(companyid);
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        public DataTable getCompany(int CompanyID)
        {
            return baseTables.GetCompany(CompanyID);
        }

        public DataTable getCompany()
        {
            DataTable dtCompany = baseTables.Company.Copy();
            return TrimCompany(dtCompany);
        }

        public string getCompanyName(int CompanyID)
        {
            return baseTables.GetCompanyName(CompanyID);
        }
        public string getCompanyFullName(int CompanyID)
        {
            return baseTables.GetCompanyFullName(CompanyID);
        }

        /// <summary>
        /// This trims the clean name and the display name on the returned copy only, which keeps
        /// no changes. The cached Company table keeps its original padding.
        /// </summary>
        private DataTable TrimCompany(DataTable dtCompany)
        {
            for (int i = 0; i < dtCompany.Rows.Count; i++)
            {
                dtCompany.Rows[i]["Name"] = dtCompany.Rows[i]["Name"].ToString().Trim();
                dtCompany.Rows[i]["cleanname"] = dtCompany.Rows[i]["cleanname"].ToString().Trim();
            }
            dtCompany.AcceptChanges();
            return dtCompany;
        }

        public int InsertDefaultCompany()
        {
            return baseTables.InsertDefaultCompany();
        }

        public void UpdateCompanyID(int NewCompanyID, int OldCompanyID)
        {
            baseTables.UpdateCompanyID(NewCompanyID, OldCompanyID);
        }

        /// <summary>
        /// This function gets the defaults table from the database and returns it as a datatable. The defaults table contains information that is used to
        /// populate relevant fields when creating a new spare in the sparepart grid. The defaults can be overrided.
        /// </summary>
        /// <returns>Returns default information.</returns>
        /// <remarks></remarks>
        public DataTable getDefaults()
        {
            return baseTables.Defaults.Copy();
        }

        public string getDefaultsMask()
        {
            return baseTables.getDefaultsMask();
        }

        public bool UpdateDefaults(string strSupplierInfo, string strAdvisorInfo, string strArticleMask, string strProgressControlIndicatorA, string strProgressControlIndicatorB, string strProgressControlIndicatorC)
        {
            if (baseTables.UpdateDefaults(strSupplierInfo, strAdvisorInfo, strArticleMask, strProgressControlIndicatorA, strProgressControlIndicatorB, strProgressControlIndicatorC))
            { return true; }
            else { return false; }
        }

        public bool UpdateDefaults(string ObjButton1, string ObjButton2, string ObjButton3, string ObjButton4)
        {
            if (baseTables.UpdateDefaults(ObjButton1, ObjButton2, ObjButton3, ObjButton4))
            { return true; }
            else { return false; }
        }

        public bool UpdateDefaults(long lngSupplierCompany, string strFocalPointName, string strCurrency)
        {
            if (baseTables.UpdateDefaults(lngSupplierCompany, strFocalPointName, strCurrency))
            { return true; }
            else { return false; }
        }

        public bool InsertDefaults(long lngSupplierCompany, string strFocalPointName, string strCurrency, string strUnitOfMeasure)
        {
            if (baseTables.InsertDefaults(lngSupplierCompany, strFocalPointName, strCurrency, strUnitOfMeasure))
            { return true; }
            else { return false; }
        }

        /// <summary>
        /// This function generates a new record in the defaults table. This record is used when a spare part is exported to SAP.
        /// </summary>
        /// <remarks></remarks>
        public void InsertDefaultDefaults(int companyID)
        {
            // This creates the default row with no focal point, "USD" as the currency and "EA" as
            // the unit.
            baseTables.InsertDefaults(companyID, string.Empty, "USD", "EA");
        }

        /// <summary>
        /// This function gets the material table from the database. 
        /// This function is applicable except for MAD advisor.
        /// </summary>
        /// <returns>Returns a table of table type 1. Material Group.</returns>
        /// <remarks></remarks>
        public DataTable getMaterial()
        {
            return baseTables.Material.Copy();
        }

        public string getMaterial(string GroupCode)
        {
            return baseTables.GetMaterial(GroupCode);
        }


        /// <summary>
        /// This function gets the type indicator table from the database. 
        /// This function is applicable to MAD advisor.
        /// </summary>
        /// <returns>Returns a table of table type 6. Type Indicators</returns>
        /// <remarks></remarks>
        public DataTable getTypeIndicator()
        {
            return baseTables.TypeIndicator.Copy();
        }

        /// <summary>
        /// This function inserts new records into the TypeIndicator table.
        /// This function is applicable to MAD advisors, to insert new records into the TypeIndicator table.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool InsertTypeIndicator(string typeIndID, string typeIndicatorDesc)
        {
            return baseTables.InsertTypeIndicator(typeIndID, typeIndicatorDesc);
        }

        /// <summary>
        /// This function saves changes to the TypeIndicator table, if any changes were made.
        /// This function is applicable to MAD advisors, to update the TypeIndicator table.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public void SaveTypeIndicator(DataSet ds)
        {
            // Only the changed rows are sent down, so a data set without changes never reaches the
            // data layer.
            if (ds.HasChanges())
            {
                DataSet changes = ds.GetChanges();
                baseTables.SaveTypeIndicator(changes);
            }
        }
        /// <summary>
        /// This function gets the persons table that contains the engineer and maintenance contact details.
        /// </summary>
        /// <returns>Returns a table of type 11. personsData</returns>
        /// <remarks></remarks>
        public DataTable getPersons()
        {
            return baseTables.Persons.Copy();
        }

        public void SavePersons(DataSet ds)
        {
            if (ds.HasChanges())
            {
                DataSet changes = ds.GetChanges();
                // Any row error in the changes stops the whole save with an exception, so nothing
                // from this batch is written.
                if (changes.HasErrors)
                {
                    throw new Exception("Could not save changes to persons table.");
                }
                else
                {
                    baseTables.SavePerson(changes);
                }
            }
        }

        /// <summary>
        /// This function takes a modified dataset of 1. Table type Material Group from the table maintenance grid, checks for errors before saving the grid to the database.
        /// This function is applicable to MAD ADVISOR, to edit field GroupCode and Description.
        /// </summary>
        /// <param name="ds">1. Table type Material Group dataset with (unsaved) changes.</param>
        /// <remarks></remarks>
        public void SaveMaterialGroups(DataSet ds)
        {
            if (ds.HasChanges())
            {
                DataSet changes = ds.GetChanges();
                if (changes.HasErrors)
                {
                    throw new Exception("Could not save changes to Material Group table.");
                }
                else
                {
                    baseTables.SaveMaterialGroup(changes);
                }
            }
        }


        /// <summary>
        /// This function inserts a new record to the Material Group table.
        /// This function is applicable to MAD ADVISORS, to insert GroupCode and Description as entered in the Material Group maintenance table grid. 
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool InsertMaterial(DataRow dr)
        {
            return baseTables.InsertMaterial(dr);
        }

        public bool InsertMaterial(string GroupCode, string Description)
        {
            return baseTables.InsertMaterial(GroupCode, Description);
        }

        /// <summary>
        /// This function updates the Material Group table in the database, if values in the table were modified.
        /// This function is applicable to MAD ADVISORS, to move Description from corresponding old GroupCode to new GroupCode.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool UpdateMaterial(DataRow dr)
        {
            return baseTables.UpdateMaterial(dr);
        }

        /// <summary>
        /// This function gets the classif code table.
        /// </summary>
        /// <returns>Returns a table of type 2. classif code.</returns>
        /// <remarks></remarks>
        public DataTable getClassification()
        {
            return baseTables.Classif.Copy();
        }


        /// <summary>
        /// This function takes record details and inserts them into the equipment classification table. This function inserts
        /// records if they are not already in the table.
        /// This function is applicable to Master Files. The concept of 2. classification code is similar to MRO 
        /// (maintenance repair equipment classification code).
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool InsertClassifCode(string ClassifCode, string ClassifDescr)
        {
            return baseTables.InsertClassifCode(ClassifCode, ClassifDescr);
        }

        /// <summary>
        /// This function takes a modified dataset of 2. Table type classif code from the table maintenance grid, checks for
        /// errors before saving the grid to the database. 
        /// This function is applicable to Master Files to update changes to the 2. Table equipment classification.
        /// </summary>
        /// <param name="ds">2. Table type classif code dataset with (unsaved) changes.</param>
        /// <remarks></remarks>
        public void SaveEquimentClassififcations(DataSet ds)
        {

            if (ds.HasChanges())
            {
                DataSet changes = ds.GetChanges();
                if (changes.HasErrors)
                {
                    throw new Exception("Could not save changes to Equiment Classififcations table.");
                }
                else
                {
                    baseTables.SaveEquimentClassififcation(changes);
                }
            }

        }

        /// <summary>
        /// This function gets all records in the currency table. 
        /// This function is applicable except for MAD ADVISOR, to get records for 10. Table type currencies.
        /// </summary>
        /// <returns>Returns a table of type 10. currencies.</returns>
        /// <remarks></remarks>
        public DataTable GetCurrency()
        {
            return baseTables.Currency.Copy();
        }
        
        public bool InsertCurrency(string strISOCODE, string strDescription, double exchangerate, DateTime Currencydate)
        {
            if (baseTables.InsertCurrency(strISOCODE, strDescription, exchangerate, Currencydate))
            { return true; }
            else
            { return false; }
        }

        /// <summary>
        /// This function takes a modified dataset of 10. Table type currencies from the table maintenance grid, checks for
        /// errors before saving the grid to the database.
        /// This function is applicable to All Advisors, to change exchange rate of MAD advisor currencies and
        /// not all other currencies.
        /// </summary>
        /// <param name="ds">10. Table type currencies dataset with (unsaved) changes.</param>
        /// <remarks></remarks>
        public void SaveCurrencyExchangeRates(DataSet ds)
        {
            if (ds.HasChanges())
            {
                DataSet changes = ds.GetChanges();
                if (changes.HasErrors)
                {
                    throw new Exception("Could not save changes to Currency Exchange Rates table.");
                }
                else
                {
                    baseTables.SaveCurrencyExchangeRate(changes);
                }
            }
        }

        /// <summary>
        /// This function gets the xchange rate for a currency in the database currency table.
        /// </summary>
        /// <param name="isocode">Derivative currency code that should match the ISO code.</param>
        /// <returns>Returns xchange rate relative to ZAC.</returns>
        /// <remarks></remarks>
        public double GetCurrency(string isocode)
        {
            return baseTables.GetCurrency(isocode);
        }

        /// <summary>
        /// This function converts values XXX (input) to values YYY (output), and returns a float value.
        /// inputprice value. 
        /// e.g. From ZAC to ZAC, just input 2.0 as inputPrice, it will calculate the ZAC equivalent.
        /// e.g. From USD to ZAC, input 1 as the inputprice, it will calculate the ZAC equivalent for 1 USD.
        /// </summary>
        /// <param name="inputISO">This is the input currency of the its value.</param>
        /// <param name="outputISO">This is the conversion currency wanted, of equal value.</param>
        /// <param name="inputprice">this is the value of the input currency.</param>
        /// <returns>Returns the conversion value of the inputed currency.</returns>
        /// <remarks></remarks>
        public double CurrencyConvertPrice(string inputISO, string outputISO, double inputprice)
        {
            // The row filter is applied to a copy, so the shared Currency table is never changed.
            // Both exchange rates are read from the same view.
            DataView currencydv = new DataView(baseTables.Currency.Copy());

            currencydv.RowFilter = "ISOCODE = '" + inputISO.Trim() + "'";
            double currstrinputprice;
            // If a currency code is not found, currencydv[0] throws. If the stored rate cannot be
            // parsed, the rate becomes 0; a zero input rate makes the result infinity or NaN.
            Double.TryParse(currencydv[0]["EXCHANGERATE"].ToString(), out currstrinputprice);

            currencydv.RowFilter = "ISOCODE = '" + outputISO.Trim() + "'";
            double currstroutputrate;
            Double.TryParse(currencydv[0]["EXCHANGERATE"].ToString(), out currstroutputrate);

            // Both rates are relative to one base currency, so the price is scaled by output rate
            // over input rate. For example, 10 with an input rate of 2 and an output rate of 5
            // gives 10 * 5 / 2 = 25.
            return (inputprice * currstroutputrate) / currstrinputprice;
        }


        //This Function Searching the Default Table for the currency is exist or not.
        public bool CurrencyInDefault(string strISOCODE)
        {
            bool blnCur = false;
            DataTable Defaults = baseTables.Defaults.Copy();
            DataRow[] Defrows = Defaults.Select("Currency = '" + strISOCODE + "'");
            // The name says "in default", but the result is true when the currency does not occur
            // in Defaults, meaning it is not in use there.
            if (Defrows.Length == 0) { blnCur = true; } // No instances of Currency found in defualt table. 

            return blnCur;

        }

        public bool CurrencyInHistSpir(string strISOCODE)
        {
            bool blnCur = false;
            DataTable histspir = baseTables.HistSpir;
            DataRow[] histrows = histspir.Select("Hist_Currency = '" + strISOCODE + "'");
            // True means the currency is not used in HistSpir. This table is queried directly,
            // without making a copy.
            if (histrows.Length == 0) { blnCur = true; } // No instances of Currency found in histSpir table.

            return blnCur;
        }

        public bool CountCurrencyInSpareSuppl(string strISOCODE)
        {
            bool blnCur = false;
            // As with the checks above, true means a count of zero, so the currency is unused in
            // that table.
            if (baseTables.CountCurrencyInSpareSuppl(strISOCODE) == 0)
            { blnCur = true; }

            return blnCur;
        }

        public bool CountCurrencyInSpir(string strISOCODE)
        {
            bool blnCur = false;

            if (baseTables.CountCurrencyInSpir(strISOCODE) == 0)
            {
                blnCur = true;
            }

            return blnCur;
        }


        public bool CurrencyInTempReport2(string strISOCODE)
        {
            bool blnCur = false;
            if (baseTables.CurrencyInTempReport2(strISOCODE) == 0)
            { blnCur = true; }

            return blnCur;
        }


        /// <summary>
        /// This function gets all records in the Measure table.
        /// This function is not applicable to MAD ADVISOR, where "blank" measure is valid to use. It is applicable to all other advisors
        /// as well as the EPC Contractor and data Upload Specialist.
        /// </summary>
        /// <returns>Returns a table of 8. Table type Measure.</returns>
        /// <remarks></remarks>
        public DataTable GetUnitsOfMeasure()
        {
            return baseTables.Measure.Copy();

        }


        /// <summary>
        /// This function takes record details and inserts them into the measure table. 
        /// This function is applicable to MAD ADVISORS, to insert UoM and description as entered in the Unit of Measures
        /// maintenance table grid.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool InsertMeasure(string strMeasureCode, string strDescription)
        {
            bool res = baseTables.InsertMeasure(strMeasureCode, strDescription);
            if (res) { return true; } else { return false; }
        }

        /// <summary>
        /// This function takes a modified dataset of 8. Table type Measure from the table maintenance grid, checks for
        /// errors before saving the grid to the database.
        /// This function is applicable to MAD ADVISORS, to change either the description of a record or add and new record and
        /// and description in the unit of measures maintenance table grid.
        /// </summary>
        /// <param name="ds">8. Table type Measure dataset with (unsaved) changes.</param>
        /// <remarks></remarks>
        public void SaveUnitsOfMeasures(DataSet ds)
        {

            if (ds.HasChanges())
            {
                DataSet changes = ds.GetChanges();
                if (changes.HasErrors)
                {
                    throw new Exception("Could not save changes to Units of Measure table.");
                }
                else
                {
                    baseTables.SaveUnitsOfMeasure(changes);
                }
            }
        }


        /// <summary>
        /// This function takes a the currently selected UoM and changes all records that use it in the histspir table, sparesuppl table
        /// and the SPIR table.
        /// ACTIVE LOG will write oldUoM and new UoM field and values and SPIRID to log for ("SPARE SUPPL" or "SPIR" or "HISTORY") field only.
        /// </summary>
        /// <param name="strOldUom">UoM replace table, use old UoM.</param>
        /// <param name="strNewUom">UoM replace table, use new UoM.</param>
        public bool UpdateUom(string strOldUom, string strNewUom)
        {
            if (baseTables.UpdateUom(strOldUom, strNewUom)) return true;
            else return false;
        }

        /// <summary>
        /// This function gets the histspir table.
        /// </summary>
        /// <returns>Returns a table of type 5. Hist SPIR. Historical values for history&gt;history super grid.</returns>
        /// <remarks></remarks>
        public DataTable getHistSpir()
        {
            return baseTables.HistSpir.Copy();
        }

        /// <summary>
        /// This function takes an spirid and gets the corresponding sparelist from the histspir table.
        /// </summary>
        /// <param name="SpirID">Associated number that relates a grid to a number.</param>
        /// <returns>Returns a spare list, 5. Table type hist spir, with all users and their historical information.</returns>
        /// <remarks></remarks>

        public DataTable getHistSpir(int SpirID)
        {
            return baseTables.GetHistSpir(SpirID);
        }


        /// <summary>
        /// This function takes a modified dataset of 5. Table type hist spir from the spare superlist (history&gt;history) grid, checks for
        /// errors before saving the grid to the database.
        /// </summary>
        /// <param name="ds">5. Table type histspir dataset with (unsaved) changes.</param>
        /// <remarks></remarks>
        public void saveHistSpir(DataSet ds)
        {
            if (ds.HasChanges())
            {
                DataSet changes = ds.GetChanges();
                if (changes.HasErrors)
                {
                    throw new Exception("Could not save changes to histspir table.");
                }
                else
                {
                    baseTables.SaveHistspir(changes);
                }
            }
        }

        /// <summary>
        /// This function takes record details and inserts them into the hist spir table. This function inserts
        /// records if they are not already in the table keeping a historical log of the records as they are changed. This table
        /// is only available and usable by MAD advisor.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>

        public bool InsertHistSpir(DateTime dDate, string Remark, string OldRevision,
            string Hist_Currency, double Hist_ExchangeRate, string Hist_Project, string Hist_Operating_Company,
            string Hist_Plant, double Price_adjustment, Int32 SPIRID, string Hist_Plant_No)
        {
            return baseTables.InsertHistSpir(dDate, Remark, OldRevision,
                    Hist_Currency, Hist_ExchangeRate, Hist_Project, Hist_Operating_Company, Hist_Plant,
                    Price_adjustment, SPIRID, Hist_Plant_No);
        }

        public void InsertOrUpdateHistSpir(DateTime date, string remark, string oldRevision, string histCurrency, 
            double histExchangeRate, string histProject, string histOperatingCompany, string histPlant, 
            double priceAdjustment, Int32 spirId, string histPlantNo)
        {
            baseTables.InsertOrUpdateHistSpir(date, remark, oldRevision, histCurrency, histExchangeRate, histProject, histOperatingCompany, histPlant, priceAdjustment, spirId, histPlantNo);
        }

        /// <summary>
        /// This function updates the hist spir table in the database if values in the table where new or modified.
        /// This function is applicable to MAD ADVISORS, as many projects were into the history of spir details. This function
        /// updates the highest values in the table by the project land operating company.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>

        public bool UpdateHistSpir(string Hist_Project, string Hist_Operating_Company, Int32 SPIRID)
        {
            return baseTables.UpdateHistSpir(Hist_Project, Hist_Operating_Company, SPIRID);
        }

        /// <summary>
        /// This function updates the hist spir table in the database if values in the table where new or modified.
        /// This function is applicable to MAD ADVISORS, as many price data records were into the history of spir details. This function
        /// updates the highest values in the table by date.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>

        public bool UpdateHistSpir(DateTime date, Int32 SPIRID)
        {
            return baseTables.UpdateHistSpir(date, SPIRID);
        }

        /// <summary>
        /// This function populates a dataset of 12. Table type Progress is called when "history" grid is clicked and populated to it.
        /// This function is applicable to MAD ADVISORS, to show historical progress of a specified SPIRID.
        /// </summary>
        /// <returns>Returns a table of 12. progress.</returns>
        /// <remarks></remarks>

        public DataTable getProgress(int spirID)
        {
            return baseTables.GetProgress(spirID);
        }

        /// <summary>
        /// This function takes a modified dataset of Table type 12. Progress from the Progress control.
        /// This function is applicable to MAD ADVISOR, to show historical progress of a specified SPIRID in Progress Control.
        /// </summary>
        /// <param name="dsProgress">Contains the Table type 12. Progress.</param>
        /// <remarks></remarks>
        public void SaveProgressControl(DataSet dsProgress)
        {
            if (dsProgress.HasChanges())
            {
                DataSet changes = dsProgress.GetChanges();
                if (changes.HasErrors)
                {
                    throw new Exception("Could not save changes to progress table.");
                }
                else
                {
                    baseTables.SaveProgress(changes);
                }
            }
        }

        /// <summary>
        /// This function takes a date range and gets all progress records within the range..
        /// </summary>
        /// <param name="Between">Lower range of the progress records, the start date.</param>
        /// <param name="And">Upper range of the progress records, the from date</param>
        /// <returns>Returns a table with the values from the progress table for the specified date range.</returns>
        /// <remarks></remarks>
        public DataTable GetProgressReport(DateTime Between, DateTime And, bool blnArchiver,
                                            bool blnDatauploadspecialist, bool blnEPCContractor,
                                            bool blnMaintenanceAdvisor, bool blnPOAuthorizer,
                                            bool blnReviewspecialist, bool blnSPIRcoordinator, bool blnStandardiser, string selectedProjectCode)
        {
            return baseTables.GetProgressReport(Between, And, blnArchiver, blnDatauploadspecialist,
                                                blnEPCContractor, blnMaintenanceAdvisor, blnPOAuthorizer,
                                                blnReviewspecialist, blnSPIRcoordinator, blnStandardiser, selectedProjectCode);
        }
        /// <summary>
        /// This function takes a date before and gets all progress records before the date.
        /// </summary>
        /// <param name="Before">Lower range of the progress records, the start date.</param>
        /// <returns>Returns a table with the values from the progress table for the specified "before" date.</returns>
        /// <remarks></remarks>
        public DataTable GetProgressReport(DateTime Before, bool blnArchiver,
                                            bool blnDatauploadspecialist, bool blnEPCContractor,
                                            bool blnMaintenanceAdvisor, bool blnPOAuthorizer,
                                            bool blnReviewspecialist, bool blnSPIRcoordinator, bool blnStandardiser, string selectedProjectCode)
        {
            return baseTables.GetProgressReport(Before, blnArchiver, blnDatauploadspecialist,
                                    blnEPCContractor, blnMaintenanceAdvisor, blnPOAuthorizer,
                                    blnReviewspecialist, blnSPIRcoordinator, blnStandardiser, selectedProjectCode);
        }
        /// <summary>
        /// This function get the progress report for the entier data base including the date range.
        /// </summary>
        /// <returns>A data table of the whole progress report.</returns>
        /// <remarks></remarks>
        public DataTable GetProgressReport(string selectedProject)
        {
            return baseTables.GetProgressReport(selectedProject);
        }

        /// <summary>
        /// This function get the role corresponding to the passed user
        /// </summary>
        /// <param name="userCode">The User code as passed by the connection function</param>
        /// <returns>The role associated to this user i.e.: Data Upload specialist, Review Specialist</returns>
        /// <remarks></remarks>
        public DataTable GetUserRole(long userCode)
        {
            return baseTables.GetUserRole(userCode);
        }
        public DataTable GetUserRole(string projectCode, string role, int sequenceNo)
        {
            return baseTables.GetUserRole(projectCode, role, sequenceNo);
        }

        public List<UserRole> GetUserRoles(string projectCode)
        {
            var result = baseTables.GetUserRoles(projectCode);
            return result;
        }

        /// <summary>
        /// Retrieves the regions.
        /// </summary>
        /// <remarks></remarks>
        public DataSet getRegions()
        {
            return baseTables.getRegions();
        }

        public bool CentralAdminHasChangedDftPwd(string dftPassword)
        {
            return baseTables.CentralAdminHasChangedDftPwd(dftPassword);
        }


        /// <summary>
        /// Retrieves the local administrators.
        /// </summary>
        /// <remarks></remarks>
        public string getLocalAdministrator(long? regionCode)
        {
            return baseTables.getLocalAdministrator(regionCode);
        }

        /// <summary>
        /// Gets the local administrators.
        /// </summary>
        /// <returns></returns>
        public DataSet getLocalAdministrators()
        {
            return baseTables.GetLocalAdministrators();
        }

        public DataSet getRegions2()
        {
            return baseTables.getRegions2();
        }

        /// <summary>
        /// Retreives all the regions including the ones named "region unassigned".
        /// </summary>
        /// <returns>All Regions</returns>
        public DataSet GetAllRegions()
        {
            return baseTables.GetAllRegions();
        }

        /// <summary>
        /// Gets the name of the region.
        /// </summary>
        /// <param name="RegionCode">The region code.</param>
        /// <returns></returns>
        public string getRegionname(long RegionCode)
        {
            return baseTables.getRegionname(RegionCode);
        }

        public bool DatabaseHasCentralAdministratorAccount()
        {
            return baseTables.DatabaseHasCentralAdministratorAccount();
        }

        /// <summary>
        /// Gets the number of projects a region contains.
        /// </summary>
        /// <param name="RegionCode"></param>
        /// <returns></returns>
        public long ProjCount(long RegionCode)
        {
            return baseTables.ProjCount(RegionCode);
        }

        /// <summary>
        /// Saves the region information to the database.
        /// 
        /// Checks whether the admin and region already exist and asks the user whether he wants to proceed
        /// if that is the case.
        /// 
        /// If the admainistrator or region has been changed (name has been changed to an existing one)
        /// all its regions are linked to the existing admin and the old admin is deleted.
        /// 
        /// If the data set contains any duplicate region/local admin pairs the process is stopped and a message
        /// is shown.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool SaveRegions(DataSet ds, RegionLocalAdmin regionLocalAdmin)
        {
            // Validation runs first and may change regionLocalAdmin. It can swap in the codes of
            // an existing region or admin and set the IsExisting flags, and the save below depends
            // on those values.
            if (!validateRegionLocalAdmin(ds, regionLocalAdmin))
            {
                return false;
            }

            if (ds.HasChanges())
            {
                DataSet changes = ds.GetChanges();
                // These flags are read after validation, so a name that matches an existing record
                // is linked to it instead of being inserted again.
                bool addNew = !regionLocalAdmin.IsExistingRegion;
                bool addNewAdmin = !regionLocalAdmin.IsExistingUser;
                if (changes.HasErrors)
                {
                    // Row errors throw only after validation has passed. Any confirmation the user
                    // gave during validation does not lead to a write.
                    throw new Exception("Could not save regions information.");
                }

                baseTables.SaveRegion(changes, addNew, addNewAdmin, regionLocalAdmin.RegionCode,
                    regionLocalAdmin.AdminCode);
            }
            return true;
        }

        /// <summary>
        /// Validates the region local admin.
        /// 
        /// Checks whether the admin and region already exist and asks the user whether he wants to proceed
        /// if that is the case.
        /// 
        /// If the data set contains any duplicate region/local admin pairs the process is stopped and a message
        /// is shown.
        /// </summary>
        /// <returns></returns>
        private bool validateRegionLocalAdmin(DataSet ds, RegionLocalAdmin regionLocalAdmin)
        {
            List<int> regionCodes = baseTables.GetRegionCodesByName(regionLocalAdmin.RegionName);
            DataTable adminTable = baseTables.GetAdminsByName(regionLocalAdmin.AdminName);

            // When a region with the same name exists, the first matching code is used, and the
            // previous code is kept in OldRegionCode so it can be cleaned up later.
            if (regionCodes != null && regionCodes.Count > 0)
            {
                regionLocalAdmin.OldRegionCode = regionLocalAdmin.RegionCode;
                regionLocalAdmin.RegionCode = regionCodes[0];
                regionLocalAdmin.IsExistingRegion = true;
            }

            if (adminTable != null && adminTable.Rows.Count > 0)
            {
                // The previous admin code and the existing admin's password are recorded before
                // any prompt. Because of this, regionLocalAdmin is already changed even if the
                // user cancels.
                regionLocalAdmin.OldAdminCode = regionLocalAdmin.AdminCode;
                regionLocalAdmin.AdminCode = Convert.ToInt32(adminTable.Rows[0]["ID"]);
                regionLocalAdmin.IsExistingUser = true;
                regionLocalAdmin.Password = baseTables.GetAdminPassword(regionLocalAdmin.AdminCode);
                if (regionLocalAdmin.RenamedToExistingAdmin)
                {
                    string question = string.Format("Administrator '{0}' already exists.{2}" +
                                                    "All regions of '{1}' will be linked to '{0}' and '{1}' will be deleted.{2}{2}" +
                                                    "Are you sure you want to continue?",
                                                    regionLocalAdmin.AdminName, baseTables.GetAdminName(regionLocalAdmin.OldAdminCode),
                                                    Environment.NewLine);
                    var decisionEventArgs = new DecisionEventArgs("Regions", question, DecisionEventArgs.CYButtons.OKCancel, DecisionEventArgs.CYIcons.Warning);
                    RaiseDecisionEvent(decisionEventArgs);
                    // This compares the answer text exactly with "Cancel". Any other answer
                    // continues with the merge.
                    if ((string)decisionEventArgs.Answer == "Cancel")
                    {
                        return false;
                    }
                }
            }

            // More than one row for the same region and admin pair is a duplicate. The save is
            // refused after showing a message.
            if (ds.Tables[0].Select(string.Format("{0} AND {1}", 
                        regionLocalAdmin.RegionnameQuery, regionLocalAdmin.AdminnameQuery)).Length > 1)
            {
                string message = string.Format("Administrator '{0}' already has access to region '{1}'.{2}" +
                                                "Please change the administrator or the region.", 
                    regionLocalAdmin.AdminName, regionLocalAdmin.RegionName, Environment.NewLine);
                var args = new DecisionEventArgs("Regions", message, DecisionEventArgs.CYButtons.OK, DecisionEventArgs.CYIcons.Warning);
                RaiseDecisionEvent(args);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Deletes the regions.
        /// </summary>
        /// <param name="RegionCanBeDeleted"></param>
        /// <param name="AdminCanBeDeleted"></param>
        /// <param name="RegionCode"></param>
        /// <param name="AdminID"></param>
        /// <remarks></remarks>
        public static void DeleteRegions(bool RegionCanBeDeleted, bool AdminCanBeDeleted, int RegionCode, int AdminID)
        {
            baseTables.DeleteRegion(RegionCanBeDeleted, AdminCanBeDeleted, RegionCode, AdminID);
        }

        /// <summary>
        /// Edits the name of the selected region to the one in the new textbox.
        /// </summary>
        /// <param name="ds">The regions set of the regions grid.</param>
        /// <param name="regionLocalAdmin">The region and local admin to edit.</param>
        /// <remarks></remarks>
        public bool EditRegion(DataSet ds, RegionLocalAdmin regionLocalAdmin)
        {
            if (!validateRegionLocalAdmin(ds, regionLocalAdmin))
            {
                return false;
            }

            // The region edit is written before the admin merge and the region relink. The steps
            // after it depend on the codes that validation has already swapped in.
            baseTables.EditRegions(regionLocalAdmin);
            if (regionLocalAdmin.RenamedToExistingAdmin)
            {
                CopyRegionsToExistingUser(ds, regionLocalAdmin);
                // The old admin is removed only after its regions have been copied to the existing
                // admin, so no region loses its administrator.
                DeleteRegionLocalAdmin(regionLocalAdmin.OldAdminCode);
            }

            if (regionLocalAdmin.RenamedToExistingRegion)
            {
                // insert new combination of admin/region if not existing
                baseTables.InsertIntoRegionLocalAdmins(regionLocalAdmin.RegionCode, 
                    regionLocalAdmin.AdminCode, regionLocalAdmin.Password);

                // delete old region/admin combination and the old region if not used any longer
                baseTables.DeleteFromRegionLocalAdmins(regionLocalAdmin.OldRegionCode, regionLocalAdmin.AdminCode);
                // The old region row is removed only when no admin links to it anymore and it has
                // no projects.
                if (!baseTables.IsRegionCodeUsed(regionLocalAdmin.OldRegionCode) 
                    && ProjCount(regionLocalAdmin.OldRegionCode) == 0)
                {
                    baseTables.DeleteFromRegion(regionLocalAdmin.OldRegionCode);
                }
            }

            return true;
        }

        private void DeleteRegionLocalAdmin(int adminCode)
        {
            baseTables.DeleteFromRegionLocalAdmins(adminCode);
            baseTables.DeleteFromLocaLAdmins(adminCode);
        }

        /// <summary>
        /// Copies the regions by using the data set of the regions grid for the case that an edit action renames
        /// an admin to an already existing admin.
        ///
        /// The method checks all regions of the existing admin and adds a combination of region/admin if it
        /// wasn't existing before.
        /// </summary>
        /// <param name="ds">the regions set of the regions grid</param>
        /// <param name="regionLocalAdmin">The region and local admin.</param>
        private void CopyRegionsToExistingUser(DataSet ds, RegionLocalAdmin regionLocalAdmin)
        {
            if (ds == null || ds.Tables[0] == null || regionLocalAdmin == null)
            {
                return;
            }

            List<int> regionCodes = baseTables.GetRegionCodes(regionLocalAdmin.OldAdminCode);
            var insertRegionCodes = new List<int>();
            foreach (int regionCode in regionCodes)
            {
                // The filter compares against quoted values. Regions that the existing admin
                // already has in the grid are skipped, so only missing pairs are inserted.
                if (ds.Tables[0].Select(string.Format("RegionCode = '{0}' AND ID = '{1}'", 
                    regionCode, regionLocalAdmin.AdminCode)).Length == 0)
                {
                    insertRegionCodes.Add(regionCode);
                }
            }

            if (insertRegionCodes.Count > 0)
            {
                baseTables.InsertRegionLocalAdmins(insertRegionCodes, regionLocalAdmin.AdminCode, regionLocalAdmin.Password);
            }
        }

        /// <summary>
        /// Gets the roles.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public DataTable getRoles()
        {
            return baseTables.Roles.Copy();
        }

        public int GetRoleCode(long userCode)
        {
            return baseTables.GetRoleCode(userCode);
        }

        public string getRoleDescription(long RoleCode)
        {
            return baseTables.getRoleDescription(RoleCode);
        }

        /// <summary>
        /// Gets the Roles for the 
        /// </summary>
        /// <param name="projcode"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public DataSet getUserRoles(string projcode)
        {
            return baseTables.getUserRoles(projcode);
        }

        /// <summary>
        /// Retrieves all users ever used.
        /// </summary>
        /// <returns></returns>
        public DataSet GetUsers()
        {
            return baseTables.GetUsers();
        }

        public string GetUserEmail(long UserCode)
        {
            return baseTables.GetUserEmail(UserCode);
        }

        public ArrayList getUserRoles(string projcode, string UserName)
        {
            return baseTables.getUserRoles(projcode, UserName);
        }

        public DataTable getdtUserRoles(string projcode, string UserName)
        {
            return baseTables.getdtUserRoles(projcode, UserName);
        }

        /// <summary>
        /// The empty ArrayList created here is replaced straight away by the result from
        /// baseTables.
        /// </summary>
        public ArrayList getUserRolesIDs(string projcode)
        {
            var result = new ArrayList();
            result = baseTables.getUserRolesIDs(projcode);
            return result;
        }

        public long getUserRoles(string projcode, long UserCode)
        {
            return baseTables.getUserRoles(projcode, UserCode);
        }

        public int GetRoleGroupNumber(long userCode, string projcode)
        {
            return baseTables.GetRoleGroupNumber(userCode, projcode);
        }

        /// <summary>
        /// Each user code found for this name in the project gives one group number, in the same
        /// order as the codes.
        /// </summary>
        public ArrayList GetGroupNumbers(string UserName, string projcode)
        {
            var RoleGroupNrs = new ArrayList();
            var UserCodes = new ArrayList();
            UserCodes = baseTables.GetUserCodes(UserName, projcode);

            for (int i = 0; i < UserCodes.Count; i++)
            {
                RoleGroupNrs.Add(baseTables.GetRoleGroupNumber(Convert.ToInt64(UserCodes[i]), projcode));
            }

            return RoleGroupNrs;
        }

        public string getUserDescr(string projectCode, long userCode, int spirId, bool includeUserName = false)
        {
            var result = string.Empty;
            var userRoles = baseTables.GetUserDescrTable(projectCode);
            if (userRoles != null)
            {
                result = GetUserDescription(projectCode, userCode, spirId, includeUserName, userRoles);
            }
            return result;
        }

        public string GetUserDescription(string projectCode, long userCode, int spirID, bool includeUserName, DataTable userRoles)
        {
            // int.MaxValue is the user code that means the archive. It gets the fixed label "  A"
            // without any lookup in userRoles.
            if (userCode == int.MaxValue)
            {
                return "  A";
            }
            // Setting this filter changes the DefaultView of the caller's table. The filter stays
            // in place after the method returns.
            userRoles.DefaultView.RowFilter = string.Format("UserCode = '{0}'", userCode);//row filter for datatable roles
            var roleDescr = string.Empty;
            var roleNumber = string.Empty;
            var userName = string.Empty;
            if (userRoles.DefaultView != null && userRoles.DefaultView.Count > 0)
            {
                roleDescr = userRoles.DefaultView[0]["RoleDescr"].ToString();
                roleNumber = userRoles.DefaultView[0]["UserNumber"].ToString();
                userName = userRoles.DefaultView[0]["UserName"].ToString();
            }
            string descr;
            switch (roleDescr.ToLower())
            {
                case "epc contractor":
                    descr = "E";
                    break;
                case "standardiser":
                    descr = "S";
                    break;
                case "review specialist":
                    descr = "R";
                    break;
                case "maintenance advisor":
                    descr = "M";
                    break;
                case "po authorizer":
                    descr = "P";
                    break;
                case "data upload specialist":
                    descr = "D";
                    break;
                case "spir coordinator":
                    descr = "C";
                    break;
                default:
                    // Any role description outside the seven listed, including an empty one when
                    // no row matches, gives an empty string instead of a label.
                    return string.Empty;
            }
            // For example, a standardiser with UserNumber 2 gives "  S2 - ", followed by the user
            // name when includeUserName is true. The two leading spaces are part of the label.
            return string.Format("  {0}{1} - {2}", descr, roleNumber, includeUserName ? userName : string.Empty);
        }

        public string GetUserDescr(string projectCode, long userCode, int spirId, bool includeUserName, DataTable userRoles)
        {
            if (userCode == int.MaxValue)
            {
                return "  A";
            }

            userRoles.DefaultView.RowFilter = "UserCode = '" + userCode + "'";//row filter for datatable roles
            string roleDescr;
            string roleNumber;
            string userName;
            // A missing row is handled by catching the exception from indexing an empty view,
            // instead of checking Count first. The result is an empty description, so the method
            // returns an empty string.
            try
            {
                roleDescr = userRoles.DefaultView[0]["RoleDescr"].ToString();
                roleNumber = userRoles.DefaultView[0]["UserNumber"].ToString();
                userName = userRoles.DefaultView[0]["UserName"].ToString();
            }
            catch
            {
                roleDescr = string.Empty;
                roleNumber = string.Empty;
                userName = string.Empty;
            }
            string descr;
            switch (roleDescr.ToLower())
            {
                case "epc contractor":
                    descr = "  E" + roleNumber + " - ";
                    break;
                case "standardiser":
                    descr = "  S" + roleNumber + " - ";
                    break;
                case "review specialist":
                    descr = "  R" + roleNumber + " - ";
                    break;
                case "maintenance advisor":
                    descr = "  M" + roleNumber + " - ";
                    break;
                case "po authorizer":
                    descr = "  P" + roleNumber + " - ";
                    break;
                case "data upload specialist":
                    descr = "  D" + roleNumber + " - ";
                    break;
                case "spir coordinator":
                    descr = "  C" + roleNumber + " - ";
                    break;
                default:
                    return string.Empty;
            }
            // The output is built the same way as in GetUserDescription: two spaces, the letter,
            // the UserNumber and " - ", with the name added when requested.
            return descr + (includeUserName ? userName : "");
        }

        /// <summary>
        /// Gets the name of the user.
        /// </summary>
        /// <param name="projcode"></param>
        /// <param name="UserCode"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public string GetUserName(string projcode, long UserCode)
        {
            return baseTables.GetUserName(projcode, UserCode);
        }

        public DataTable GetUserNames()
        {
            return baseTables.GetUserNames();
        }

        /// <summary>
        /// This method retrieves all user names in persons table for given region. If a user has already been
        /// selected for a project it is not retrieved again.
        /// </summary>
        /// <param name="regCode">The reg code.</param>
        /// <param name="projCode">The proj code.</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public DataTable GetUserNamesUnique(long regCode, string projCode)
        {
            DataTable retourtbl = new DataTable();
            DataTable persontbl = new DataTable();
            DataTable roletbl = new DataTable();

            roletbl = baseTables.GetUserNamesUnique(regCode);

            persontbl = baseTables.Persons.Copy();

            var rownr = 0;
            // clone structure only
            retourtbl = roletbl.Clone();

            //Remove duplicates
            int j;
            // This deduplication only works if roletbl is ordered by UserName, because only
            // adjacent rows with equal names are merged. j always advances, so the outer loop
            // resumes after the whole group of equal names.
            for (var i = 0; i < roletbl.Rows.Count; i = j)
            {
                j = i + 1;
                // remove all rows with same username, if user selected for project, use project row; if not selected use 1st occ
                while (j < roletbl.Rows.Count && roletbl.Rows[j]["UserName"].ToString() == roletbl.Rows[i]["UserName"].ToString())
                {
                    // This prefers the row for the requested project. If none of the rows in the
                    // group matches projCode, the first row of the group is kept. If several
                    // match, the last of them is kept.
                    if (roletbl.Rows[j]["ProjCode"].ToString() == projCode)
                    {
                        i = j;
                    }
                    j++;
                }
                // remove read only user
                if (roletbl.Rows[i]["UserName"].ToString() != "Read Only")
                {
                    retourtbl.Rows.Add();
                    retourtbl.Rows[rownr]["ProjCode"] = roletbl.Rows[i]["ProjCode"].ToString();
                    retourtbl.Rows[rownr]["UserName"] = roletbl.Rows[i]["UserName"].ToString();
                    retourtbl.Rows[rownr]["UserPassword"] = roletbl.Rows[i]["UserPassword"].ToString();
                    retourtbl.Rows[rownr]["TelephoneNumber"] = roletbl.Rows[i]["TelephoneNumber"].ToString();
                    retourtbl.Rows[rownr]["UserEmail"] = roletbl.Rows[i]["UserEmail"].ToString();
                    retourtbl.Rows[rownr]["UserCode"] = roletbl.Rows[i]["UserCode"].ToString();
                    retourtbl.Rows[rownr]["WindowsAuthentication"] = roletbl.Rows[i]["WindowsAuthentication"].ToString();
                    retourtbl.Rows[rownr]["UserID"] = roletbl.Rows[i]["UserID"].ToString();
                    retourtbl.Rows[rownr]["role"] = roletbl.Rows[i]["role"].ToString();
                    rownr++;
                }
            }

            //Add users in person not in roles
            var currusercode = baseTables.GetMaxUserCode();
            foreach (DataRow dr in persontbl.Rows)
            {
                // Single quotes are doubled so that a name such as O'Neil does not break the
                // DataTable.Select filter expression.
                if (retourtbl.Select("UserName = '" + dr["PERSONSNAME"].ToString().Replace("'", "''") + "'").Length == 0)
                {
                    currusercode++;
                    retourtbl.Rows.Add();
                    retourtbl.Rows[rownr]["UserName"] = dr["PERSONSNAME"].ToString();
                    retourtbl.Rows[rownr]["TelephoneNumber"] = dr["Phone"].ToString();
                    retourtbl.Rows[rownr]["UserEmail"] = dr["EMAIL"].ToString();
                    retourtbl.Rows[rownr]["UserCode"] = currusercode;
                    rownr++;
                }
            }
            return retourtbl;

        }
        
        
        /// <summary>
        /// This function checks if User and User Role are already associated
        /// </summary>
        /// <returns>(True) if association is found, and (False) if no association is found</returns>
        /// <remarks></remarks>

        public bool UserHasUserCode(long currentUserCode, long userCodeToCheck, string projectCode)
        {
            return baseTables.UserHasUserCode(currentUserCode, userCodeToCheck, projectCode);
        }

        /// <summary>
        /// This function Gets UserCode from UserRoles Table
        /// </summary>
        /// <param name="username"></param>
        /// <param name="UserRole"></param>
        /// <param name="projcode"></param>
        /// <returns>UserCode</returns>
        /// <remarks></remarks>
        public long GetUserCode(string username, string UserRole, string projcode, long SequenceNo, bool blnnext)
        {
            return baseTables.GetUserCode(username, UserRole, projcode, SequenceNo, blnnext);
        }

        public List<string> GetUniqueUserRolesInProject(string projectCode)
        {
            return baseTables.GetUniqueUserRolesInProject(projectCode);
        }

        /// <summary>
        /// This function Gets UserCode from UserRoles Table
        /// </summary>
        /// <param name="username"></param>
        /// <param name="UserRole"></param>
        /// <param name="projcode"></param>
        /// <returns>UserCode</returns>
        /// <remarks></remarks>
        public long GetUserCode(string username, string UserRole, string projcode, long SequenceNo)
        {
            return baseTables.GetUserCode(username, UserRole, projcode, SequenceNo);
        }

        public long GetUniqueUserCode(string username, string UserRole, string projcode, long SequenceNo)
        {
            return baseTables.GetUniqueUserCode(username, UserRole, projcode, SequenceNo);
        }


        /// <summary>
        /// Updates the User code of the spir
        /// </summary>
        /// <param name="lngUserCode"></param>
        /// <param name="spirid"></param>
        /// <param name="projcode"></param>
        /// <remarks></remarks>
        public void UpdateUserCode(long? lngUserCode, long spirid, string projcode, bool blnNext)
        {
            //Changed Progress Messages for bugs 
            baseTables.UpdateUserCode(lngUserCode, spirid, projcode);    // execute update
            if (lngUserCode != null)
            {
                string strUserRole, strName, strUserroleDescr;
                string strProgress;
                long lngUsrCode = (long)lngUserCode;
                // int.MaxValue is the archive code. It gets fixed "Archive" texts because it has
                // no row in the user role table.
                if (lngUsrCode == int.MaxValue)
                {
                    strName = "Archive";
                    strUserroleDescr = "Archive";
                    if (blnNext)
                    {
                        strProgress = "SPIR to " + strName + ".";
                    }
                    else
                    {
                        strProgress = "Return to " + strName + ".";
                    }
                }
                else
                {
                    // getUserDescr returns a label with leading spaces and a trailing " - ". Trim
                    // removes the outer spaces, so the message reads like "SPIR to S2 - Name.".
                    strUserRole = getUserDescr(projcode, lngUsrCode, (int)spirid, false);
                    strName = GetUserName(projcode, lngUsrCode);
                    strUserroleDescr = GetUserRoleDescr(projcode, lngUsrCode);

                    if (blnNext)
                    {
                        strProgress = "SPIR to " + strUserRole.Trim() + " " + strName + ".";
                    }
                    else
                    {
                        strProgress = "Return to " + strUserRole.Trim() + " " + strName + ".";
                    }
                }
                baseTables.UpdateProgress(strProgress, spirid, strUserroleDescr); // update progress with selected user
            }
        }

        /// <summary>
        /// This overload always writes the forward "SPIR to" message. It has no archive special
        /// case, so int.MaxValue goes through the normal user lookup.
        /// </summary>
        public virtual void UpdateUserCode(long? lngUserCode, long spirid, string projcode)
        {
            baseTables.UpdateUserCode(lngUserCode, spirid, projcode);    // execute update
            
            if (lngUserCode != null)
            {
                string strUserRole, strName, strUserroleDescr;
                string strProgress;
                long lngUsrCode = (long)lngUserCode;
                
                strUserRole = getUserDescr(projcode, lngUsrCode, (int)spirid, false);
                strName = GetUserName(projcode, lngUsrCode);
                strUserroleDescr = GetUserRoleDescr(projcode, lngUsrCode);

                strProgress = "SPIR to " + strUserRole.Trim() + " " + strName + ".";
                
                baseTables.UpdateProgress(strProgress, spirid, strUserroleDescr); // update progress with selected user
            }
        }

        public string GetUserRoleDescr(string projectCode, long userCode)
        {
            var userRoles = baseTables.GetUserDescrTable(projectCode);

            if (userRoles == null || userRoles.Rows.Count == 0)
            {
                return string.Empty;
            }
            // The filter compares UserCode against a quoted literal. The column's type decides how
            // that value is converted in the comparison.
            userRoles.DefaultView.RowFilter = "UserCode = '" + userCode + "'";
            if (userRoles.DefaultView.Count == 0)
            {
                return string.Empty;

            }
            
            var roleNumber = userRoles.DefaultView[0]["RoleNumber"].ToString();
            // A RoleNumber of "1" is dropped, so the first holder of a role shows as just the
            // description. For example, "Standardiser" with number 3 gives "Standardiser3".
            return userRoles.DefaultView[0]["RoleDescr"] + (roleNumber == "1" ? string.Empty : roleNumber);
        }

        /// <summary>
        /// Gets the user names.
        /// </summary>
        /// <param name="projcode"></param>
        /// <param name="RoleCode"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public DataTable GetUserNames(string projcode, long RoleCode)
        {
            return baseTables.GetUserNames(projcode, RoleCode);
        }

        public DataTable GetUserNames(string projcode, long RoleCode, int DuplicateRolenr, IDatabase database)
        {
            return baseTables.GetUserNames(projcode, RoleCode, DuplicateRolenr, database);
        }

        public DataTable GetUserNames(string projcode, string RoleDescr)
        {
            return baseTables.GetUserNames(projcode, RoleDescr);
        }

        /// <summary>
        /// gets the SPIR count.
        /// </summary>
        /// <param name="UserCode"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public long SpirCount(long UserCode)
        {
            return baseTables.SpirCount(UserCode);
        }
        
        /// <summary>
        /// Gets the next user in line
        /// </summary>
        /// <param name="projcode"></param>
        /// <param name="UserRole"></param>
        /// <param name="NextUser"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public ArrayList getPrevNextUser(string projcode, string UserRole, bool NextUser, long SequenceNo)
        {
            return baseTables.getPrevNextUser(projcode, UserRole, NextUser, SequenceNo);
        }

        public long getSequenceNo(long usercode)
        {
            return baseTables.getSequenceNo(usercode);
        }


        /// <summary>
        /// Gets the next or previous User Role
        /// </summary>
        /// <param name="projcode"></param>
        /// <param name="rolecode"></param>
        /// <param name="blnNext"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public string getPrevNextRole(string projcode, long usercode, long rolecode, bool blnNext)
        {
            return baseTables.getPrevNextRole(projcode, usercode, rolecode, blnNext);
        }

        public string getPrevNextRole2(string projcode, long usercode, bool blnNext)
        {
            //get rolecode of current user for project, then call original getPrevNextRole2
            long rolecode = baseTables.getUserRoles(projcode, usercode);
            return baseTables.getPrevNextRole2(projcode, usercode, rolecode, blnNext);
        }

        public string getPrevNextRole2(string projcode, long usercode, long rolecode, bool blnNext)
        {
            return baseTables.getPrevNextRole2(projcode, usercode, rolecode, blnNext);
        }

        /// <summary>
        /// Checks the duplicate user roles.
        /// </summary>
        /// <param name="projcode">The projcode.</param>
        /// <param name="Role">The role.</param>
        /// <param name="SequenceNo">The sequence no.</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool CheckDuplicateUserRoles(string Role, long SequenceNo, string projcode, string UserName, 
            long userCode)
        {
            var userRolesToCheck = baseTables.GetOtherUserRolesInProject(projcode, userCode);
            return this.CheckDuplicateUserRoles(Role, SequenceNo, UserName, userRolesToCheck);
        }

        /// <summary>
        /// This returns true when the same user already holds the same role at another SequenceNo
        /// inside the same contiguous run of that role. Adjacent entries in one run are treated as
        /// duplicates, while the same role appearing again in a separate run is allowed.
        /// </summary>
        public bool CheckDuplicateUserRoles(string Role, long SequenceNo, string UserName, 
            DataTable userRolesToCheck)
        {
            //get distinct sequencenumber ranges for given role
            var arrList = new ArrayList();
            // This builds boundary pairs around each contiguous run of rows with the requested
            // role. The low bound is the SequenceNo of the row just before the run, or -1 when the
            // run starts at row 0. The method depends on userRolesToCheck already being ordered by
            // SequenceNo.
            bool startrangeid = false;
            int index;
            for (index = 0; index < userRolesToCheck.Rows.Count; index++)
            {
                if (userRolesToCheck.Rows[index]["Role"].ToString() == Role && !startrangeid)
                {
                    startrangeid = true;
                    if (index != 0)
                    {
                        arrList.Add(userRolesToCheck.Rows[index - 1]["SequenceNo"]);
                    }
                    else
                    {
                        arrList.Add(-1);
                    }
                }
                else if (userRolesToCheck.Rows[index]["Role"].ToString() != Role)
                {
                    if (startrangeid)
                    {
                        startrangeid = false;
                        arrList.Add(userRolesToCheck.Rows[index]["SequenceNo"]);
                    }
                }
                // This check runs only on the last pass of the loop. When the table's last row has
                // the requested role, that row's SequenceNo closes the final run.
                if (index == userRolesToCheck.Rows.Count - 1 && Role == userRolesToCheck.Rows[userRolesToCheck.Rows.Count - 1]["Role"].ToString())//in case role is last role
                {
                    startrangeid = false;
                    arrList.Add(userRolesToCheck.Rows[userRolesToCheck.Rows.Count - 1]["SequenceNo"]);
                }
            }

            int lowid = -1;
            int highid = -1;
            DataRow[] dr;
            // arrList is read as low/high pairs. With an odd count, index + 1 goes out of range on
            // the last pair and throws.
            for (index = 0; index < arrList.Count; index += 2)
            {
                lowid = Convert.ToInt32(arrList[index]);
                highid = Convert.ToInt32(arrList[index + 1]);

                // Both bounds are exclusive. For example, with low 2 and high 6, only SequenceNo
                // values 3, 4 and 5 are tested.
                if (SequenceNo > lowid && SequenceNo < highid)
                {
                    dr = userRolesToCheck.Select("UserName = '" + UserName.Replace("'", "''") + "' AND " +
                        "Role = '" + Role + "' AND " +
                        "SequenceNo > '" + lowid + "' AND " +
                        "SequenceNo < '" + highid + "' AND " +
                        "SequenceNo <> '" + SequenceNo + "'");
                    if (dr.Length != 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        //check sequencenumber for project against datatable
        public bool CheckDuplicateSequenceNo(long SequenceNo, string projcode, long UserCode)
        {
            return baseTables.CheckDuplicateSequenceNo(SequenceNo, projcode, UserCode);
        }

        //check if given role is first role for the given project in userroles table
        public bool CheckFirstRole(string UserRoleID, string projcode)
        {
            return baseTables.CheckFirstRole(UserRoleID, projcode);
        }

        /// <summary>
        /// Saves the user roles.
        /// </summary>
        /// <returns>Returns the saved dataset.</returns>
        /// <remarks></remarks>
        public DataSet SaveUserRoles(DataSet ds, string projectcode)
        {
            try
            {
                // On row errors or any exception, the changes are dropped and the stored user
                // roles are reloaded. This overload never throws.
                if (ds.HasChanges())
                {
                    DataSet changes = ds.GetChanges();
                    if (changes.HasErrors)
                    {
                        return baseTables.getUserRoles(projectcode);
                    }
                    else
                    {
                        return baseTables.SaveUserRoles(changes, projectcode);
                    }
                }
                return ds;
            }
            catch (Exception)
            {
                return baseTables.getUserRoles(projectcode);
            }
        }

        public void SaveUserRoles(DataSet userRoles)
        {
            if (userRoles.HasChanges())
            {
                DataSet changes = userRoles.GetChanges();
                if (changes.HasErrors)
                {
                    throw new Exception("Could not save changes to UserRoles table.");
                }
                else
                {
                    baseTables.SaveUserRoles(changes);
                }
            }
        }

        /// <summary>
        /// Saves the properties of the User(Password/Source of authentication etc...)
        /// </summary>
        /// <param name="ProjectCode"></param>
        /// <param name="UserName"></param>
        /// <param name="Password"></param>
        /// <param name="blnAdmin"></param>
        /// <remarks></remarks>

        public bool SaveUserPassword(string ProjectCode, string UserName, string Password,
                                            bool blnAdmin, int RegionCode)
        {
            return baseTables.SaveUserPassword(ProjectCode, UserName, Password, blnAdmin, RegionCode);
        }
        public void AddReadOnlyUser(string projcode)
        {
            baseTables.AddReadOnlyUser(projcode);
        }

        /// <summary>
        /// Gets the number of users( All users regardless of Windows authentication etc..)
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>

        public int GetNumberOfUsers()
        {
            return baseTables.GetNumberOfUsers();
        }


        /// <summary>
        /// This function takes a dataset of 14. Table type abbrev suppl, called from the table maintenance grid and saves it to the database.
        /// This function is applicable to ALL, to save an edit to a record, or insert a new record in the 14. Table Type Abbrev Suppl grid, or saves a blank column for a new record added.
        /// </summary>
        /// <param name="dataSet">The dataset to save of Table type abbrev suppl.</param>
        /// <remarks></remarks>
        public bool SaveAbbrevSuppl(DataSet dataSet, bool updateRelatedTables)
        {
            if (dataSet.HasChanges())
            {
                DataSet changes = dataSet.GetChanges();
                // A copy of the changes is kept before saving, because the original changes may no
                // longer show as changed afterwards. The copy is used to update the related
                // tables.
                DataSet backupChanges = changes.Copy();
                if (changes.HasErrors)
                {
                    return false;
                }
                else
                {
                    // A failed save returns false. The related tables and caches are updated
                    // only after a successful save.
                    if (baseTables.SaveAbbrevSuppl(changes))
                    {
                        if (updateRelatedTables)
                        {
                            baseTables.UpdateSupplierCodeOfCompanyTable(backupChanges);
                            baseTables.UpdateSupplierCodeOfOrigSpareManufTable(backupChanges);
                            // The cache is cleared after both related tables are updated, so the
                            // next read picks up the new supplier codes.
                            BaseTables.ClearAbbreviatedSupplierAndCompanyCache();
                        }
                        return true;
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// This function gets a table to populate the 14. Table Type abbrevsuppl steering wheel grid. 
        /// This function is applicable to All Advisors, to populate the 14. Table Type Abbrev Suppl grid. 
        /// </summary>
        /// <returns>Returns a table of of 14. Table Type abbrevsuppl.</returns>
        /// <remarks></remarks>
        public DataTable getAbbrevSuppl()
        {
            return baseTables.Abbrevsuppl.Copy();
        }

        //purpose: Retreive abbrevname from supplierco
        public System.Collections.ArrayList getAbbrev(int CompanyID)
        {
            return baseTables.getAbbrev(CompanyID);
        }

        public System.Collections.ArrayList getAbbrev(string Manufact)
        {
            return baseTables.getAbbrev(Manufact);
        }

        /// <summary>
        /// This function will delete only when the selected supplier is not linked to any records in the company table or spareparts table
        /// </summary>
        /// <param name="AbbrevSupplierID"></param>
        public bool DeleteAbbrevSupplier(int AbbrevSupplierID, string SupplCode)
        {
            // The abbreviation supplier is deleted only when its supplier code is not used in
            // Company or OrigSpareManuf. A blank code skips this check.
            if (!string.IsNullOrWhiteSpace(SupplCode))
            {
                var companyTable = baseTables.Company.Copy();
                DataRow[] companyRows = companyTable.Select("SupplierCode = '" + SupplCode + "'");

                var origSpareManufTable = baseTables.OrigSpareManuf.Copy();
                DataRow[] origSpareRows = origSpareManufTable.Select("SupplierCode = '" + SupplCode + "'");
                if (companyRows.Length > 0 || origSpareRows.Length > 0)
                {
                    return false;
                }
            }
            baseTables.DeleteAbbrevSupplier((int)AbbrevSupplierID);
            return true;
        }

        /// <summary>
        /// Updates the abbreviation supplier.  This is used when the user is working in the Abblevation Supplier Dialog screen
        /// and has completed the form with the new information for a new Supplier. The dialog returns a datarow containing all 
        /// this new information, there need not be a need to change the active logging as this is done by the SaveAbbrevSuppl
        /// call which is also updates the Supp_tbl.
        /// </summary>
        /// <remarks></remarks>
        public bool UpdateAbbrevSuppl(DataRow dr)
        {
            return baseTables.UpdateAbbrevSuppl(dr);
        }

        /// <summary>
        /// Updates the abbreviation supplier.  This is used when the user is working in the Abblevation Supplier Dialog screen
        /// and has completed the form with the new information for a new Supplier. The dialog returns a datarow containing all 
        /// this new information, there need not be a need to change the active logging as this is done by the SaveAbbrevSuppl
        /// call which is also updates the Supp_tbl.
        /// </summary>
        /// <remarks></remarks>
        public bool UpdateAbbrevSuppl(string SupplCode, string AbbrevSupplName, string FullName)
        {
            return baseTables.UpdateAbbrevSuppl(SupplCode, AbbrevSupplName, FullName);
        }

        public bool InsertAbbrevSuppl(string SupplCode, string AbbrevSupplName, string FullName)
        {
            return baseTables.InsertAbbrevSuppl(SupplCode, AbbrevSupplName, FullName);
        }

        //takes the dr passed from the abbreviation updatedialog and inserts it into the abbrev suppl table. 
        public bool InsertAbbrevSuppl(DataRow dr)
        {
            return baseTables.InsertAbbrevSuppl(dr);
        }

        /// <summary>
        /// Gets a table containing the object type information
        /// </summary>
        /// <returns>A table of type 7. Object Type.</returns>
        /// <remarks>added for steer wheel.</remarks>
        public DataTable getObjectTypes()
        {
            return baseTables.ObjectType.Copy();
        }

        /// <summary>
        /// In the case of showing the Help System information this function will be used to provide the object type text help
        /// information based on the supplied code.
        /// </summary>
        /// <param name="ObjectType">ObjType in 7. Table Type Object Type as stored in the database.</param>
        /// <returns>Returns its corresponding ObjText in the database.</returns>
        /// <remarks></remarks>
        public string GetObjectText(string ObjectType)
        {
            return baseTables.GetObjectText(ObjectType);
        }


        /// <summary>
        /// This function takes a dataset of 7. Table Type Object Type and saves it to the database.
        /// This function is applicable to MAD ADVISORS, to update the 7. Table Type Object Type in the database using the 
        /// maintenance grid.
        /// </summary>
        /// <param name="dataSet">The dataset to save of Table type object type.</param>
        public bool SaveObjectType(DataSet dataSet)
        {
            if (dataSet.HasChanges())
            {
                DataSet changes = dataSet.GetChanges();
                // The copy of the changes is used afterwards to update the object type on
                // equipment.
                DataSet backupChanges = changes.Copy();
                if (changes.HasErrors)
                {
                    return false;
                }
                else
                {
                    if (baseTables.SaveObjectType(changes))
                    {
                        baseTables.UpdateObjectTypeOfEquipment(backupChanges);
                        return true;
                    }
                    return false;
                }
            }
            return true;
        }

        public bool DeleteObjectType(string ObjType, string ObjText)
        {
            bool Delete = false;

            // When both fields are empty there is nothing to delete, so the call counts as done.
            if (string.IsNullOrEmpty(ObjType) && string.IsNullOrEmpty(ObjText))
            {
                return true;
            }

            // The object type is deleted only when no SPIR equipment uses it.
            if (baseTables.ObjectTypeInSpirEquipCount(ObjType) == 0)
            {
                baseTables.DeleteObjectType(ObjType, ObjText);
                Delete = true;
            }

            return Delete;
        }

        public long TypeIndicatorInSparePartCount(string strTypeIndicator)
        {
            return baseTables.TypeIndicatorInSparePartCount(strTypeIndicator);
        }

        public bool TypeIndicatorInSparePartUpdate(string orgTypeIndicator,string newTypeIndicator)
        {
            return baseTables.TypeIndicatorInSparePartUpdate(orgTypeIndicator,newTypeIndicator);
        }

        /// <summary>
        /// Despite the name, this returns true when the material group is not used by any spare
        /// part.
        /// </summary>
        public bool MaterialGroupInSparePartCount(string strGroupCode)
        {
            bool result = false;

            if (baseTables.MaterialGroupInSparePartCount(strGroupCode) == 0)
            {
                result = true;
            }

            return result;
        }

        public long UnitOfMeasureInSparePartCount(string strMeasureCode)
        {
            return baseTables.UnitOfMeasureInSparePartCount(strMeasureCode);
        }

        public long ClassifCodeInSpirEquipCount(string strClassifCode)
        {
            return baseTables.ClassifCodeInSpirEquipCount(strClassifCode);
        }

        public bool ClassifCodeInSpirEquipUpdate(string orgClassification, string newClassification)
        {
            return baseTables.ClassifCodeInSpirEquipUpdate(orgClassification, newClassification);
        }

        /// <summary>
        /// This function takes record details and inserts them into the Object Type table. This function inserts
        /// records if they are not already in the table.
        /// This function is applicable to MAD ADVISORS, to insert ObjType and corresponding ObjText into the 7. Table Type Object Type,
        /// as entered in the maintenance grid.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool InsertObjectType(DataRow dr)
        {
            return baseTables.InsertObjectType(dr);
        }

        public bool InsertObjectType(string ObjType, string ObjText)
        {
            return baseTables.InsertObjectType(ObjType, ObjText);
        }

        /// <summary>
        /// Updates the object type.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool UpdateObjectType(DataRow dr)
        {
            return baseTables.UpdateObjectType(dr);
        }

        /// <summary>
        /// Checks the original spare manufacturer and returns 
        /// </summary>
        /// <param name="companyName"></param>
        public string CheckOriginalSpareManufacturer(string companyName)
        {
            if (string.IsNullOrEmpty(companyName))
            {
                return string.Empty;
            }

            // The manufacturer name is inserted only when it is not present yet. The given name is
            // returned either way.
            if (!baseTables.CheckOriginalSpareManufacturer(companyName))
            {
                baseTables.InsertOriginalSpareManufacturer(companyName);
            }

            return companyName;
        }

        public string GetOrigSpareManufAbbrevName(string companyName)
        {
            return baseTables.GetOrigSpareManufAbbrevName(companyName);
        }

        public bool InsertOriginalSpareManufacturer(string companyName, string supplierCode)
        {
            if (!string.IsNullOrEmpty(supplierCode))
            {
                return baseTables.InsertOriginalSpareManufacturer(companyName, supplierCode);
            }
            return baseTables.InsertOriginalSpareManufacturer(companyName);
        }

        public DataTable GetOriginalSpareManufacturers()
        {
            var originalSpareManufacturers = baseTables.OrigSpareManuf.Copy();
            // The untrimmed name is kept in OriginalCompanyName before CompanyName is trimmed, so
            // later updates can find the stored value.
            AddDuplicateColumn(originalSpareManufacturers, "CompanyName", "OriginalCompanyName");
            TrimColumnValues(originalSpareManufacturers, "CompanyName");
            return originalSpareManufacturers;
        }

        private void TrimColumnValues(DataTable table, string columnName)
        {
            foreach (DataRow row in table.Rows)
            {
                row[columnName] = row[columnName].ToString().Trim();
            }
        }

        private void AddDuplicateColumn(DataTable table, string duplicateFromColumnName, string duplicateToNewColumnName)
        {
            table.Columns.Add(duplicateToNewColumnName);
            foreach (DataRow row in table.Rows)
            {
                row[duplicateToNewColumnName] = row[duplicateFromColumnName];
            }
        }

        /// <summary>
        /// Deletes the original manufacturer.
        /// </summary>
        /// <param name="companyName"></param>
        public bool DeleteOriginalManufacturer(string companyName)
        {
            if (companyName != null)
            {
                baseTables.DeleteOrigSpareManuf(companyName);
                return true;
            }
            return false;
        }

        public int GetNumberOfConnectedSparesToManufacturer(string companyName)
        {
            return baseTables.GetNumberOfConnectedSparesToManufacturer(companyName);
        }

        public bool OriginalManufacturerExists(string companyName)
        {
            return baseTables.OriginalManufacturerExists(companyName);
        }

        public bool UpdateOriginalSpareManufacturer(string originalCompanyName, string newCompanyName, string supplierCode)
        {
            return baseTables.UpdateOriginalSpareManufacturer(originalCompanyName, newCompanyName, supplierCode);
        }

        public void UpdateSparePartOriginalSpareManufacturer(string oldCompanyName, string newCompanyName)
        {
            baseTables.UpdateSparePartOriginalSpareManufacturer(oldCompanyName, newCompanyName);
        }

        public bool SaveOriginalManufacturer(string originalCompanyName, string supplierCode)
        {
            return baseTables.SaveOriginalManufacturer(originalCompanyName, supplierCode);
        }

        public void UpdateOriginalSpareManufacturerSupplierCode(string supplierCode, string companyName)
        {
            baseTables.UpdateOrigSpareManufSupplCode(supplierCode, companyName);
        }

        /// <summary>
        /// Spare parts are moved to the existing manufacturer before the merged one is deleted.
        /// </summary>
        public void MergeWithExistingOriginalManufacturer(string companyNameToMerge, string existingCompanyName)
        {
            UpdateSparePartOriginalSpareManufacturer(companyNameToMerge, existingCompanyName);
            DeleteOriginalManufacturer(companyNameToMerge);
        }

        /// <summary>
        /// Returns the on grid matching codetable for spare parts import, takes global projectcode setting.
        /// </summary>
        /// <returns></returns>
        public DataTable GetGridfrmCodeSpParts()
        {
            return baseTables.SetGridfrmCodeSpParts.Copy();
        }

        public DataTable GetGridfrmCodeSpParts(string ProjectCode)
        {
            return baseTables.GetGridfrmCodeSpParts(ProjectCode);
        }

        /// <summary>
        /// Gets a datatable with default settings for grid on grid switch.
        /// </summary>
        /// <returns>Datatable with default grid switch settings.</returns>
        /// <remarks></remarks>
        public DataTable GetDefaultGridfrmCodeSpParts()
        {
            var dtDefSetGridfrmCodeSpParts = new DataTable();
            dtDefSetGridfrmCodeSpParts.Columns.Add(GetBoolColumnWithDefaultTrue("MaterialGroup"));
            dtDefSetGridfrmCodeSpParts.Columns.Add(GetBoolColumnWithDefaultTrue("EqMfrPartNo"));
            dtDefSetGridfrmCodeSpParts.Columns.Add(GetBoolColumnWithDefaultTrue("NameEqptMfr"));
            dtDefSetGridfrmCodeSpParts.Columns.Add(GetBoolColumnWithDefaultTrue("EqptMfrCode"));
            dtDefSetGridfrmCodeSpParts.Columns.Add(GetBoolColumnWithDefaultTrue("EqAbbrevName"));
            dtDefSetGridfrmCodeSpParts.Columns.Add(GetBoolColumnWithDefaultTrue("OrgMfrPartNo"));
            dtDefSetGridfrmCodeSpParts.Columns.Add(GetBoolColumnWithDefaultTrue("NameOriginalMfr"));
            dtDefSetGridfrmCodeSpParts.Columns.Add(GetBoolColumnWithDefaultTrue("OrgMfrCode"));
            dtDefSetGridfrmCodeSpParts.Columns.Add(GetBoolColumnWithDefaultTrue("OrgAbbrevName"));
            dtDefSetGridfrmCodeSpParts.Columns.Add(GetBoolColumnWithDefaultTrue("AdvisorInfo"));
            dtDefSetGridfrmCodeSpParts.Columns.Add(GetBoolColumnWithDefaultTrue("PartInd"));
            dtDefSetGridfrmCodeSpParts.Columns.Add(GetBoolColumnWithDefaultTrue("EPCArtNo"));
            dtDefSetGridfrmCodeSpParts.Columns.Add(GetBoolColumnWithDefaultTrue("SAPMMArtNo"));
            // This is a single row, with every flag set to true by the column defaults.
            dtDefSetGridfrmCodeSpParts.Rows.Add(dtDefSetGridfrmCodeSpParts.NewRow());

            return dtDefSetGridfrmCodeSpParts;
        }

        private DataColumn GetBoolColumnWithDefaultTrue(string columnName)
        {
            var result = new DataColumn(columnName, typeof(bool)) { DefaultValue = true };
            return result;
        }

        public bool UpdateGridfrmCodeSpParts(bool MaterialGroup, bool EqMfrPartNo, bool NameEqptMfr, bool EqptMfrCode,
                                             bool EqAbbrevName, bool OrgMfrPartNo, bool NameOriginalMfr,
                                             bool OrgMfrCode, bool OrgAbbrevName, bool AdvisorInfo, bool PartInd,
                                             bool EPCArtNo, bool SAPMMArtNo, string projectCode)
        {
            return baseTables.UpdateGridfrmCodeSpParts(MaterialGroup, EqMfrPartNo, NameEqptMfr, EqptMfrCode,
                EqAbbrevName, OrgMfrPartNo, NameOriginalMfr, OrgMfrCode, OrgAbbrevName, AdvisorInfo, PartInd,
                EPCArtNo, SAPMMArtNo, projectCode);
        }

        //insert datarow
        public bool InsertGridfrmCodeSpParts(bool MaterialGroup, bool EqMfrPartNo, bool NameEqptMfr, bool EqptMfrCode,
                                             bool EqAbbrevName, bool OrgMfrPartNo, bool NameOriginalMfr,
                                             bool OrgMfrCode, bool OrgAbbrevName, bool AdvisorInfo, bool PartInd,
                                             bool EPCArtNo, bool SAPMMArtNo, string projectCode)
        {
            return baseTables.InsertGridfrmCodeSpParts(MaterialGroup, EqMfrPartNo, NameEqptMfr, EqptMfrCode,
                EqAbbrevName, OrgMfrPartNo, NameOriginalMfr, OrgMfrCode, OrgAbbrevName, AdvisorInfo, PartInd,
                EPCArtNo, SAPMMArtNo, projectCode);
        }

        /// <summary>
        /// Gets the export SP set.
        /// </summary>
        /// <returns>A Table of type 16. Export SP Sets.</returns>
        /// <remarks></remarks>
        public DataTable GetExportSpSets()
        {
            return baseTables.ExportSpSets.Copy();
        }

        /// <summary>
        /// Gets the export SP set.
        /// </summary>
        /// <param name="SET_ID">The SE t_ ID.</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public DataTable GetExportSpSets(int SET_ID)
        {
            return baseTables.GetExportSpSet(SET_ID);
        }

        /// <summary>
        /// Deletes the export SP set.
        /// </summary>
        /// <param name="SET_ID">The SE t_ ID.</param>
        /// <remarks></remarks>
        public void DeleteExportSpSets(int SET_ID)
        {
            baseTables.DeleteExportSpSet(SET_ID);
        }

        /// <summary>
        /// Saves the export SP set.
        /// </summary>
        /// <param name="expset">The expset.</param>
        /// <remarks></remarks>
        public bool SaveExportSpSets(DataTable expset)
        {
            return baseTables.SaveExportSPSet(expset);
        }

        #region "For Steerwheel Progress Control ISO Code changes"

        public bool OldCurrencyUpdate(string strOldISO, string strDescription, double OldRate, string strNewISO, double NewRate)
        {
            return baseTables.OldCurrencyUpdate(strOldISO, strDescription, OldRate, strNewISO, NewRate);
        }

        public bool UpdateCurrency(string strISO, string strDescription)
        {
            return baseTables.UpdateCurrency(strISO, strDescription);

        }

        public bool UpdateDescription(DataRow dr)
        {
            return baseTables.UpdateDescription(dr);
        }

        public bool UpdateExchangrates(DataRow dr)
        {
            return baseTables.UpdateExchangrates(dr);
        }

        public bool UpdateISO(DataRow dr, string OldIso)
        {
            return baseTables.UpdateISO(dr, OldIso);
        }

        public DataSet GetProjects()
        {
            return baseTables.GetProjects();
        }
        public DataTable GetProject(string ProjectCode)
        {
            return baseTables.GetProject(ProjectCode);
        }

        public DataTable GetProjectsInRegion(int RegionCode)
        {
            return baseTables.GetProjectsInRegion(RegionCode);
        }

        public void UpdateProject(string Project, string SRange, string ERange, string Addition)
        {
            baseTables.UpdateProject(Project, SRange, ERange, Addition);
        }

        #region Sap Import Functions
        public DataTable GetSapParts(string MFRPN_supplier, string MFRPN_OrgManuf)
        {
            var bus = new SparePartBus();
            // Part numbers are compared after cleaning and with leading zeros removed, so
            // "00123-A" and "123A" can match.
            var cleanedMFRPNSupplier = bus.RemoveLeadingZerosFromString(BOFunctions.CleanMask(MFRPN_supplier));
            var cleanedMFRPNOrgManuf = bus.RemoveLeadingZerosFromString(BOFunctions.CleanMask(MFRPN_OrgManuf));

            var toReturn = baseTables.GetSapParts(cleanedMFRPNSupplier, cleanedMFRPNOrgManuf);
            // These length limits are applied to the returned table, and createMainBulk uses the
            // same limits.
            toReturn.Columns["MATNR"].MaxLength = 18;
            toReturn.Columns["MEINS"].MaxLength = 3;
            toReturn.Columns["MAKTX"].MaxLength = 40;
            toReturn.Columns["MFRPN"].MaxLength = 40;
            toReturn.Columns["MFRNR"].MaxLength = 10;
            toReturn.Columns["MATKL"].MaxLength = 9;
            toReturn.Columns["MTART"].MaxLength = 4;
            return toReturn;
        }
        public DataTable GetSapLocations(string MATNR, long regionCode)
        {
            return baseTables.GetSapLocations(MATNR, regionCode);
        }
        public int GetArticleNoFromMainBulk(string MATNR)
        {
            return baseTables.GetArticleNoFromMainBulk(MATNR);
        }
        public string CheckSAPMMArticleNumber(string MATNR)
        {
            //if MATNR empty return; this would have been caught already
            if (string.IsNullOrEmpty(MATNR) || MATNR.Trim().TrimStart('0') == string.Empty)
            {
                return string.Empty;
            }
            var warning = string.Empty;
            //check if first 8 chars are different
            if (BOFunctions.Left(MATNR, 8) != "00000000")
            {
                warning =
                    "For the SAP MM Article Number the first 8 characters are not displayed. \n" +
                    "Note that the first 8 charcters are unequal to '0' for the selected SAP item." + Environment.NewLine;
            }

            if (baseTables.GetSAPMMArticleNoFromMainBulk(MATNR) == 0)
            {
                return warning + "The SAP MM Article Number '" + MATNR + "' is not available in the SAP MM data inventory.";
            }

            return warning;
        }
        public int GetSAPMMArticleNoFromMainBulk(string MATNR)
        {
            // An empty article number counts as not found, without querying the database.
            if (MATNR == string.Empty)
            {
                return 0;
            }
            return baseTables.GetSAPMMArticleNoFromMainBulk(MATNR);
        }
        public DataTable CheckSAPItemsSparePartsImport(SP importedSP)
        {
            return this.GetSapParts(BOFunctions.CleanMask(importedSP.SpareSupplier.SupplOrderNumb.Trim()), BOFunctions.CleanMask(importedSP.SpareParts.ManuFactOrderNo.Trim()));
        }
        public int GetSAPItem(SP sparepart)
        {
            var bus = new SparePartBus();
            var cleanedMFRPNSupplier = BOFunctions.CleanMask(sparepart.SpareSupplier.SupplOrderNumb.Trim());
            var cleanedMFRPNSupplierWithoutLeadingZeros = bus.RemoveLeadingZerosFromString(cleanedMFRPNSupplier);
            var cleanedMFRPNOrgManuf = BOFunctions.CleanMask(sparepart.SpareParts.ManuFactOrderNo.Trim());
            var cleanedMFRPNOrgManufWithoutLeadingZeros = bus.RemoveLeadingZerosFromString(cleanedMFRPNOrgManuf);
            return baseTables.CountMainBulk(cleanedMFRPNSupplierWithoutLeadingZeros, cleanedMFRPNOrgManufWithoutLeadingZeros);
        }
        public DataTable createMainBulk()
        {
            var toReturn = new DataTable();
            toReturn.Columns.Add("MATNR", typeof(string));
            toReturn.Columns[0].MaxLength = 18;
            toReturn.Columns.Add("MEINS", typeof(string));
            toReturn.Columns[1].MaxLength = 3;
            toReturn.Columns.Add("MAKTX", typeof(string));
            toReturn.Columns[2].MaxLength = 40;
            toReturn.Columns.Add("MFRPN", typeof(string));
            toReturn.Columns[3].MaxLength = 40;
            toReturn.Columns.Add("MFRNR", typeof(string));
            toReturn.Columns[4].MaxLength = 10;
            toReturn.Columns.Add("MATKL", typeof(string));
            toReturn.Columns[5].MaxLength = 9;
            toReturn.Columns.Add("MTART", typeof(string));
            toReturn.Columns[6].MaxLength = 4;
            toReturn.Columns.Add("CleanMFRPN", typeof(string));
            toReturn.Columns[7].MaxLength = 40;
            return toReturn;
        }
        public int CountNrOfSAPDuplicates(SP sparePart)
        {
            var bus = new SparePartBus();
            var originalSupplierMFRPN = BOFunctions.CleanMask(sparePart.SpareSupplier.SupplOrderNumb.Trim());
            var cleanMFRPNSupplier = bus.RemoveLeadingZerosFromString(originalSupplierMFRPN);

            var originalOrgManufMFRPN = BOFunctions.CleanMask(sparePart.SpareParts.ManuFactOrderNo.Trim());
            var cleanMFRPNOrgManuf = bus.RemoveLeadingZerosFromString(originalOrgManufMFRPN);

            return baseTables.CountMainBulk(cleanMFRPNSupplier, cleanMFRPNOrgManuf);
        }

        public DataTable createSAPLocations()
        {
            var toReturn = new DataTable();
            toReturn.Columns.Add("MATNR", typeof(string));
            toReturn.Columns["MATNR"].MaxLength = 18;
            toReturn.Columns.Add("WERKS", typeof(string));
            toReturn.Columns["WERKS"].MaxLength = 4;
            toReturn.Columns.Add("WAERS", typeof(string));
            toReturn.Columns["WAERS"].MaxLength = 5;
            toReturn.Columns.Add("VERPR", typeof(double));
            toReturn.Columns.Add("PEINH", typeof(int));
            toReturn.Columns.Add("PLIFZ", typeof(int));
            toReturn.Columns.Add("MINBE", typeof(double));
            return toReturn;
        }

        public DateTime GetSubmittedFileDate(string filename, int regionCode)
        {
            return baseTables.GetSubmittedFileDate(filename, regionCode);
        }

        public DataTable GetSapLocationsCounts(int regionCode = 0)
        {
            return baseTables.GetSapLocationsCounts(regionCode);
        }

        public void DeleteSAPLocationForRegion(int regionCode, string plantCode = null)
        {
            baseTables.DeleteSAPLocationForRegion(regionCode, plantCode);
        }

        #endregion

        #region "For Steerwheel Projects Settings changes."

        public DataSet getSPILColumns(string projectcode)
        {
            return baseTables.getSPILColumns(projectcode);
        }

        /// <summary>
        /// Changes for saiving change on Contractor edit Table.
        /// </summary>
        /// <param name="dsSPILColumns"></param>
        /// <returns></returns>
        public bool SaveSPILColumns(DataSet dsSPILColumns)
        {
            var ds = dsSPILColumns.Copy();

            //########## Changed for Scenario: 1. Remove the last row from grid. 2. Change other details in the row above. 3. Insert another column. 4. Save.
            var ids = new ArrayList();
            // With more than one row, rows whose ColumnName is null, or empty when none is null,
            // are removed. One new row with the current project code is then added before saving.
            if (dsSPILColumns.Tables[0].Rows.Count > 1)
            {
                // The block is skipped only when the last row is blank and exactly one null
                // ColumnName exists.
                if ((ds.Tables[0].Rows[dsSPILColumns.Tables[0].Rows.Count - 1]["ColumnName"].ToString() != string.Empty)
                    || (ds.Tables[0].Select("ColumnName IS NULL").Length != 1))
                {
                    //Since this table in datagrid is editted through GridEX, it sometimes change all the column info to "" instead of deleting the row from the grid. 
                    //So we need to get rid of all those rows before we save.
                    var rows = ds.Tables[0].Select("ColumnName IS NULL");
                    if (rows.Length == 0)
                    {
                        rows = ds.Tables[0].Select("ColumnName = '" + string.Empty + "'");
                    }
                    for (var i = 0; i < rows.Length; i++)
                    {
                        // The IDs of the removed rows are kept so their stored records can be
                        // cleared once the save is done.
                        ids.Add(rows[i]["ID"]);
                        ds.Tables[0].Rows.Remove(rows[i]);
                    }
                    var newrow = ds.Tables[0].NewRow();
                    newrow["ProjectCode"] = Espir_Properties.ESPIR_Environment.ProjectCode;

                    ds.Tables[0].Rows.Add(newrow);
                }
            }
            //################
            var result = baseTables.SaveSPILColumns(ds);

            for (var i = 0; i < ids.Count; i++)
            {
                // Rows added in the grid have no ID yet, so there is nothing stored for them to
                // clear.
                if (ids[i].ToString() != string.Empty)
                {
                    baseTables.ClearSPILColumnsIDs(Convert.ToInt32(ids[i]));
                }
            }
            return result;
        }

        #endregion

        #endregion
        public int GetDatabaseVersion()
        {
            return Database.GetDatabaseVersion();
        }

        public void ResetTypeIndicatorBuffer()
        {
            baseTables.ResetTypeIndicatorBuffer();
        }

        public void SetCurrentRegionCode(int regionCode)
        {
            baseTables.SetCurrentRegionCode(regionCode);
        }

        public List<string> GetUniqueEmailAddressInRegion(int regionCode)
        {
            return baseTables.GetUniqueEmailAddressInRegion(regionCode);
        }
    }
}

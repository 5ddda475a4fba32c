using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using Espir_Properties;

namespace Espir_Data
{
    public partial class BaseTables
    {
        /// <summary>
        /// Runs once, before any member of BaseTables is used, so the shared database handle and
        /// the exception logging are in place before the first query.
        /// </summary>
        static BaseTables()
        {
            // Every static cache and every query below goes through this one shared handle.
            Database.GetInstance(ref database);

            // set up exception logging
            ExceptionLogger logger = new ExceptionLogger();
            // The text file logger is the one whose file name the error messages below show to the
            // user.
            logger.AddLogger(new TextFileLogger());
        }

        private static Database database;
        /// <summary>
        /// The static table caches below are shared by all BaseTables instances, while this field
        /// and the company cache are per instance.
        /// </summary>
        private IDatabase testDatabase;
        public DataTable ProjectUserData { get; set; }

        // ESPIR_ES 1625 - Project selection
        public string CurrentProjectCode { get; set; }

        /// <summary>
        /// Sets the region first and only then resets or reloads the region-bound data, because
        /// those reloads read ESPIR_Environment.RegionCode.
        /// </summary>
        public void SetCurrentRegionCode(int regionCode)
        {
            ESPIR_Environment.RegionCode = regionCode;
            // The type indicators are filtered by region, so the old buffer would answer for the
            // previous region.
            ResetTypeIndicatorBuffer();  // read again next time needed
            LoadBomTitleConfiguration(); // read again next time needed
            LoadSAPMMDescriptionConfiguration(); // read again next time needed
        }

       
        #region some private DataTables

        /// <summary>
        /// Each table is loaded lazily by its Get method on first read and kept until it is set to
        /// null. Being static, a table loaded or cleared through one instance is seen by all
        /// instances.
        /// </summary>
        private static DataTable m_Abbrevsuppl;
        private static DataTable m_Classif;
        private static DataTable m_Currency;
        private static DataTable m_Material;
        private static DataTable m_Measure;
        private static DataTable m_ObjectType;
        private static DataTable m_OrigSpareManuf;
        private static DataTable m_TypeIndicator;
        private static DataTable m_HistSpir;
        private static DataTable m_Defaults;
        private static DataTable m_Company;
        private static DataTable m_Roles;
        private static DataTable m_SetGridfrmCodeSpParts;
        private static DataTable m_ExportSpSets;
        private static DataTable m_Persons;
        private static DataTable m_UserRoles;

        #endregion

        /// <summary>
        /// Filled on first read by FillCleanManufacturerPartNumbersCache and cleared by
        /// CleanAllBaseTables.
        /// </summary>
        private IList<string> m_CachedCleanManufacturerPartNumbers;
        private IList<string> CachedCleanManufacturerPartNumbers
        {
            get
            {
                // A null list means not yet loaded, so the first access after CleanAllBaseTables
                // triggers a reload.
                if (m_CachedCleanManufacturerPartNumbers == null)
                {
                    this.FillCleanManufacturerPartNumbersCache();
                }

                return m_CachedCleanManufacturerPartNumbers;
            }
        }

        /// <summary>
        /// Drops every cached table, so the next property read queries the database again. The
        /// single-company cache is not cleared here.
        /// </summary>
        public void CleanAllBaseTables()
        {
            m_Abbrevsuppl = null;
            m_Classif = null;
            m_Currency = null;
            m_Material = null;
            m_Measure = null;
            m_ObjectType = null;
            m_OrigSpareManuf = null;
            m_TypeIndicator = null;
            m_HistSpir = null;
            m_Defaults = null;
            m_Company = null;
            m_Roles = null;
            m_SetGridfrmCodeSpParts = null;
            m_ExportSpSets = null;
            m_Persons = null;
            m_UserRoles = null;
            m_CachedCleanManufacturerPartNumbers = null;
            // ProjectUserData has no loader in this class, so it stays null until a caller sets it
            // again.
            this.ProjectUserData = null;
        }

        #region Some properties

        /// <summary>
        ///     Current abbreviations of supplier.
        /// </summary>
        public DataTable Abbrevsuppl
        {
            // Each getter loads its table on first use. Each setter replaces the shared cache, and
            // null forces a reload on the next read.
            get
            {
                return GetAbbrevsuppl();
            }

            set
            {
                m_Abbrevsuppl = value;
            }
        }

        /// <summary>
        ///     Classification info. Basically a copy of the tClassif table.
        /// </summary>
        public DataTable Classif
        {
            get
            {
                return GetClassif();
            }

            set
            {
                m_Classif = value;
            }
        }

        /// <summary>
        ///     Currency types. Basically a copy of the tCurrency table.
        /// </summary>
        public DataTable Currency
        {
            get
            {
                return GetCurrency();
            }

            set
            {
                m_Currency = value;
            }
        }

        /// <summary>
        ///     Material info. Basically a copy of the tMaterial table.
        /// </summary>
        public DataTable Material
        {
            get
            {
                return GetMaterial();
            }

            set
            {
                m_Material = value;
            }
        }

        /// <summary>
        ///     Units of measures. Basically a copy of the tMeasure table.
        /// </summary>
        public DataTable Measure
        {
            get
            {
                return GetUnitsOfMeasures();
            }

            set
            {
                m_Measure = value;
            }
        }

        /// <summary>
        ///     Object types. Basically a copy of the tObjectType table.
        /// </summary>
        public DataTable ObjectType
        {
            get
            {
                return GetObjectType();
            }

            set
            {
                m_ObjectType = value;
            }
        }

        /// <summary>
        ///     Original spare part manufacturers. Basically a copy of the 
        ///     tOrigSpareManuf table.
        /// </summary>
        public DataTable OrigSpareManuf
        {
            get
            {
                return GetOrigSpareManuf();
            }

            set
            {
                m_OrigSpareManuf = value;
            }
        }

        /// <summary>
        ///     Type indicator manufacturers. Basically a copy of the 
        ///     TypeIndicator table.
        /// </summary>
        public DataTable TypeIndicator
        {
            get
            {
                // The table is read for the current region, so the result changes after
                // SetCurrentRegionCode.
                return GetTypeIndicator(ESPIR_Environment.RegionCode);
            }

            set
            {
                m_TypeIndicator = value;
            }
        }

        /// <summary>
        /// Returns the id of the type indicator with this index in the current region. It returns 0
        /// when there is no match and throws when the match is not unique.
        /// </summary>
        public int GetTypeIndicatorID(string typeIndicatorIndex)
        {
            if (CurrentBuild.IsSupplierBuild)
            {
                // In a supplier build the type indicator table is not consulted, and callers get a
                // fixed 1.
                return 1; // value without meaning, this does not retrieve the correct value.
            }

            string filter = string.Format("[Index] = '{0}' and RegionCode = {1}",
                                          typeIndicatorIndex, ESPIR_Environment.RegionCode);
            DataRow[] drows = this.TypeIndicator.Select(filter);
            // Exactly one row is the normal case. With more than one row the id would be
            // ambiguous, so the method throws instead of picking one.
            if (drows.Length == 1)
            {
                return (int)drows[0]["TypeIndicatorID"];
            }
            else if (drows.Length >= 1)
            {
                throw new System.InvalidOperationException(
                    string.Format("There are more than one TypeIndicators with Index {0} " +
                        "and RegionCode {1}", typeIndicatorIndex, ESPIR_Environment.RegionCode));
            }
            // Reached only when no row matches, so 0 means "not found".
            return 0;
        }

        /// <summary>
        /// Returns the index text for an id, or an empty string in a supplier build or when the id
        /// is unknown. If several rows match, the first one is used.
        /// </summary>
        public string GetTypeIndicatorIndex(int typeIndicatorID)
        {
            if (CurrentBuild.IsSupplierBuild)
            {
                return string.Empty;
            }
            string filter = string.Format("TypeIndicatorID = {0}", typeIndicatorID);
            DataRow[] drows = this.TypeIndicator.Select(filter);
            if (drows.Length < 1)
            {
                return string.Empty;
            }
            return (string)drows[0]["Index"];
        }

        /// <summary>
        ///     Information on spare parts that are not registered in the E-SPIR 
        ///     too. Basically a copy of the tHistSpir table.
        /// </summary>
        public DataTable HistSpir
        {
            get
            {
                return GetHistSpir();
            }

            set
            {
                m_HistSpir = value;
            }
        }

        /// <summary>
        ///     Information on all companies.
        /// </summary>
        public DataTable Company
        {
            get
            {
                return GetCompany();
            }

            set
            {
                m_Company = value;
            }
        }

        /// <summary>
        ///     Default values.
        /// </summary>
        public DataTable Defaults
        {
            get
            {
                return GetDefaults();
            }

            set
            {
                m_Defaults = value;
            }
        }

        /// <summary>
        ///     Roles in the E-SPIR.
        /// </summary>
        public DataTable Roles
        {
            get
            {
                return getRoles();
            }

            set
            {
                m_Roles = value;
            }
        }

        /// <summary>
        ///     Specifies columns in the grid of the supplier form for input of
        ///     a set of spare parts.
        /// </summary>
        public DataTable SetGridfrmCodeSpParts
        {
            get
            {
                return GetGridfrmCodeSpParts();
            }

            set
            {
                m_SetGridfrmCodeSpParts = value;
            }
        }

        /// <summary>
        ///     Specifies the EQCLSCSET structure.
        /// </summary>
        public DataTable ExportSpSets
        {
            get
            {
                return GetExportSpSet();
            }

            set
            {
                m_ExportSpSets = value;
            }
        }

        /// <summary>
        ///     Information about persons for input purposes.
        /// </summary>
        public DataTable Persons
        {
            get
            {
                return GetPersons();
            }

            set
            {
                m_Persons = value;
            }
        }

        /// <summary>
        ///     The roles persons play.  
        /// </summary>
        public DataTable UserRoles
        {
            get
            {
                return GetUserRoles();
            }

            set
            {
                m_UserRoles = value;
            }
        }

        #region Generic methods on DataTables

        /// <summary>
        /// Maps a user code to a RoleCode in two steps: user code to role description through
        /// UserRoles, then description to RoleCode through Roles. It returns 0 unless each step
        /// yields exactly one row.
        /// </summary>
        public int GetUserCodeRoleID(long userCode)
        {
            //External user was never an Advisor and Operator
            if (userCode == Int32.MaxValue)
            {
                // Int32.MaxValue is the marker for an external user, who always gets the
                // ImportUser role without any table lookup.
                return (int)BaseTables.Role.ImportUser;
            }

            string filter = string.Format("UserCode = {0}", userCode);
            DataRow[] drows = this.UserRoles.Select(filter);
            if (drows.Length == 1)
            {
                string descr = (string)drows[0]["Role"];

                // The join between the two tables is on the role description text, so renaming a
                // role in only one table breaks the lookup.
                string filter2 = string.Format("RoleDescr = '{0}'", descr);
                DataRow[] drows2 = this.Roles.Select(filter2);
                if (drows2.Length == 1)
                {
                    return (int)drows2[0]["RoleCode"];
                }
            }
            return 0;    
        }

        #endregion
        #endregion

        #region Update/Delete/Insert some tables

        #region possible bulk names and their meanings
        public static string MainBulkName = "MainBulk";
        public static string SAPLocationsName = "SAPLocations";
        public static string VersionCheckName = "VersionCheck";
        #endregion

        #region Company section

        // ESpir_Es-728
        private void FlushCachedCompany(int companyId)
        {
            // Passing -1 clears the cache whatever company is held. Otherwise the cache is cleared
            // only when it holds the given company.
            if (this.m_cachedCompanyId == companyId || companyId == -1)
            {
                this.m_cachedCompanyId = -1;
            }
        }

        private DataTable m_cachedCompanyTable;
        private DataRow m_cachedCompanyRow;

        /// <summary>
        /// Keeps one company row per instance. It returns true when that company exists, so
        /// repeated lookups of the same id, for example when filling a grid, cost one query.
        /// </summary>
        private bool GetCachedCompany(int companyId)
        {
            // Negative ids are never served from the cache, so -1 can act as the "nothing cached"
            // marker.
            if (companyId >= 0 && companyId == this.m_cachedCompanyId)
            {
                //Use the cached value
                return true;
            }

            // The id is recorded before the query and reset to -1 below when nothing is found. A
            // cache hit therefore always means the row was really read.
            this.m_cachedCompanyId = companyId;

            // Negative ids cannot exist in the table, so no query is run for them.
            if (companyId < 0)
            {
                return false;
            }

            //Get fresh data
            string sql = "SELECT * FROM COMPANY WHERE COMPANYID=@COMPANYID";
            DbParameter param = BaseTables.database.CreateParameter("@COMPANYID", companyId);
            this.m_cachedCompanyTable = database.ExecuteDataSet(database.CreateSqlCommand(sql, new DbParameter[] { param })).Tables[0];

            // An unknown id leaves the cache empty, so the next call queries again instead of
            // repeating a stale miss.
            if (this.m_cachedCompanyTable == null || this.m_cachedCompanyTable.Rows.Count < 1)
            {
                this.m_cachedCompanyId = -1;
                return false;
            }
            
            // Only the first row is kept. CompanyID is used as the unique key throughout.
            this.m_cachedCompanyRow = this.m_cachedCompanyTable.Rows[0];

            return true;
        }

        /// <summary>
        ///     Returns the name of the company for the given CompanyId.
        /// </summary>
        /// <param name="companyid">The CompanyId for which to search for the CompanyName.</param>
        /// <returns>The name of the company.</returns>
        public string GetCompanyFullName(int companyid)
        {
            if (GetCachedCompany(companyid))
            {
                // Name is the full display name, while GetCompanyName returns cleanname, the
                // simplified name used for matching.
                return m_cachedCompanyRow["Name"].ToString();
            }
            return string.Empty;
        }

        public string GetCompanyName(int companyid)
        {
            if (GetCachedCompany(companyid))
            {
                return m_cachedCompanyRow["cleanname"].ToString();
            }
            return string.Empty;
        }

        /// <summary>
        ///     Returns the CompanyId belonging to the cleanname and contactperson (focal point) supplied.
        /// </summary>
        /// <param name="cleanname">The cleanname of a company.</param>
        /// <param name="focalpoint">The contactperson of the company</param>
        /// <returns>The CompanyId or -1 if not found.</returns>
        public int GetCompanyID(string cleanname, string focalpoint)
        {
            // This -1 is always overwritten below. When no row matches, ExecuteScalar yields null
            // and Convert.ToInt32(null) gives 0. When several rows match, the first one returned
            // wins.
            int iReturnvalue = -1;
            string sqlSearch = "SELECT CompanyID FROM Company WHERE cleanname = @cleanname";

            DbParameter[] dbParameters;

            // in bulk build we only use the clean company name
            if (string.IsNullOrEmpty(focalpoint))
            {
                dbParameters = new DbParameter[] 
                {
                    BaseTables.database.CreateParameter("@cleanname", cleanname)
                };
            }
            else // in others (supplier or advisor builds) we use the clean name and focal point.
            {
                // Company identity is cleanname together with focal point, so the same cleanname
                // can occur for several contact persons.
                sqlSearch += " AND Focalpoint=@Focalpoint";

                dbParameters = new DbParameter[] 
                {
                    BaseTables.database.CreateParameter("@cleanname", cleanname), 
                    BaseTables.database.CreateParameter("@Focalpoint", focalpoint)
                };
            }

            DbCommand sqlCommand = BaseTables.database.CreateSqlCommand(sqlSearch, dbParameters);

            object companyId = BaseTables.database.ExecuteScalar(sqlCommand);

            iReturnvalue = Convert.ToInt32(companyId);

            return iReturnvalue;
        }

        /// <summary>
        /// We use the bulktable to import the company data.
        /// We must verify the use of the imported company ID's because the bulktable has its own relation.
        /// </summary>
        /// <param name="companyid">The ID of a company in projectspecific data.</param>
        /// <returns>True if and only if the specified company exists.</returns>
        public bool VerifyCompanyID(int companyid)
        {
            // Besides checking, this loads the company into the single-company cache, so an
            // immediate GetCompanyFullName or GetCompanyName needs no further query.
            return this.GetCachedCompany(companyid);
        }

        /// <summary>
        /// Determines wether the the company name is unique. A company may exist multiple times, the cleanname, toghether
        /// why the focalpoints name that is the key.
        /// If company ID is supplied, this company will be excluded form the search as not being equal.
        /// </summary>
        /// <param name="cleanName">The cleaned base part of the company name.</param>
        /// <param name="companyId">The key or index value in tCompany.</param>
        /// <param name="contactPersonName">contact person for this company</param>
        /// <returns>True if unique, false if not.</returns>
        public bool CompanyNameIsUnique(string cleanName, int companyId, string contactPersonName)
        {
            // Counts companies with the same cleanname and contact person. The result is unique
            // only when that count is 0.
            System.Text.StringBuilder sqlSearch = new System.Text.StringBuilder();

            sqlSearch.Append("SELECT COUNT(*) AS [NrOfSameCompanies]");
            sqlSearch.Append(" FROM Company");
            sqlSearch.Append(" WHERE cleanname = @CleanName");
            sqlSearch.Append(" AND Focalpoint = @ContactPersonName");

            List<DbParameter> dbParameters = new List<DbParameter>() 
            { 
                BaseTables.database.CreateParameter("@CleanName", cleanName),
                BaseTables.database.CreateParameter("@ContactPersonName", contactPersonName)
            };

            // Pass the company's own id when editing, so its current row does not count as a
            // duplicate. Pass a negative id for a new company, which compares against all rows.
            if (companyId >= 0)
            {
                sqlSearch.Append(" AND NOT CompanyId = @CompanyId");
                dbParameters.Add(BaseTables.database.CreateParameter("@CompanyId", companyId));
            }

            DbCommand sqlCommand = BaseTables.database.CreateSqlCommand(sqlSearch.ToString(), dbParameters);

            bool uniqueValue = false;
            using (DbDataReader dr = BaseTables.database.ExecuteReader(sqlCommand))
            {

                // COUNT(*) always returns one row. If no row came back anyway, the result stays
                // false, meaning "not unique".
                if (dr.HasRows)
                {
                    dr.Read();
                    uniqueValue = (dr.GetInt32(dr.GetOrdinal("NrOfSameCompanies")) == 0);
                }

                BaseTables.database.CloseAndDispose(dr);
            }

            return uniqueValue;
        }

        /// <summary>
        ///     Verifies wether company is related to any other object type for 
        ///     which the CompanyId has a relation to.
        /// </summary>
        /// <param name="companyid">CompanyId to verify.</param>
        /// <returns>True if CompanyId is relationed.</returns>
        public bool CompanyConnected(int companyid)
        {
            // The method returns true as soon as any table references the company, and false only
            // after all three counts are 0.
            bool result = true;
            int scalar = -1;
            string[] tables = new string[] { 
                "SELECT count(*) FROM Spir WHERE EquipmSuppl = @companyid", 
                "SELECT count(*) FROM SpirEquip WHERE EquipManuf = @companyid",
                "SELECT count(*) FROM SpareSuppl WHERE CompanyID = @companyid" };
            foreach (string sqlString in tables)
            {
                DbParameter[] param = new DbParameter[1];
                param[0] = BaseTables.database.CreateParameter("@companyid", companyid);
                DbCommand sqlCommand = BaseTables.database.CreateSqlCommand(sqlString, param);
                // The cast assumes the provider returns COUNT(*) as a 32-bit integer. A different
                // numeric type throws InvalidCastException here.
                scalar = (int)BaseTables.database.ExecuteScalar(sqlCommand);
                if (scalar > 0)
                {
                    result = true;
                    break;
                }
                result = false;
            }

            return result;
        }

        /// <summary>
        ///     Deletes the company specified by CompanyId from tCompany.
        /// </summary>
        /// <param name="companyid">CompanyId used to specify unqiue Company in
        ///     tCompany.</param>
        /// <returns>True if the company was deleted, otherwise false.</returns>
        public bool DeleteCompanyID(int companyid)
        {
            string sqlUpdate = "DELETE FROM Company WHERE CompanyID = @CompanyID";
            bool result = false;
            DbParameter[] param = new DbParameter[1];
            param[0] = BaseTables.database.CreateParameter("@CompanyID", companyid);

            try
            {
                BaseTables.database.ExecuteNonQuery(BaseTables.database.CreateSqlCommand(sqlUpdate, param));
                result = true;

                // Both caches are cleared only after a successful delete, so a failed delete
                // leaves them unchanged.
                this.FlushCachedCompany(companyid);
                // Back to Company get fresh data
                m_Company = null;
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(ex);
                // Errors are logged and shown to the user, not rethrown, so callers learn of
                // failure only through the false return.
                MessageBox.Show("Updating Company data failed. Please try again, if this problem keeps occurring then send the logfile (" + TextFileLogger.getLogFile() + ") to the E-SPIR helpdesk.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                result = false;
            }

            return result;
        }
        /// <summary>
        ///     Gets the data of a single company.
        /// </summary>
        /// <param name="CompanyId">CompanyId used for lookup in tCompany.</param>
        /// <returns>DataTable of selected CompanyId referred query.</returns>
        public DataTable GetCompany(int CompanyId)
        {
            // Get the cached value
            if (this.GetCachedCompany(CompanyId))
            {
                // The table returned is the cached instance itself, shared with later cache hits
                // of this object.
                return this.m_cachedCompanyTable;
            }

            // Null, not an empty table, means the id is negative or unknown.
            return null;
        }
        /// <summary>
        ///     Gets company information in list form.
        /// </summary>
        /// <returns>DataTable referring to query.</returns>
        private DataTable GetCompany()
        {
            // The all-companies list is cached separately from the single-company cache. Every
            // write below clears both.
            if (m_Company == null)
            {
                //In this case cache the all companies table
                System.Text.StringBuilder sqlSelectCompany = new System.Text.StringBuilder();

                sqlSelectCompany.Append( "SELECT Company.COMPANYID, Company.Name, Company.ADDRESS1, Company.ADDRESS2, ");
                sqlSelectCompany.Append("Company.ADDRESS3, Company.Fax, Company.FOCALPOINT, Company.COUNTRY, Company.Phone, ");
                sqlSelectCompany.Append("Company.EMAIL, Company.cleanname, Company.SupplierCode, Abbrevsuppl.AbbrevSupplName ");
                // LEFT JOIN keeps companies with no supplier code or an unknown one, with
                // AbbrevSupplName then DBNull.
                sqlSelectCompany.Append("FROM Company LEFT JOIN Abbrevsuppl ON Company.SupplierCode = Abbrevsuppl.SupplCode ");
                sqlSelectCompany.Append("ORDER BY Company.Name ASC");

                // Rows come sorted by Name, which the list depends on.
                m_Company = BaseTables.database.ExecuteDataSet(BaseTables.database.CreateSqlCommand(sqlSelectCompany.ToString())).Tables[0];
            }

            return m_Company;
        }

        /// <summary>
        ///     Updates suppliercode for specified CompanyId by [CompanyId] object.
        /// </summary>
        /// <param name="SupplCode">Name of supplier relational to CompanyId.</param>
        /// <param name="CompanyID">Object referring to specific Company from 
        ///     tCompany.</param>
        public void UpdateCompanySupplCode(string SupplCode, long CompanyID)
        {
            string sqlupdate = "Update Company Set SupplierCode = @SupplCode where CompanyID=@CompanyID";

            DbParameter[] dbParameters = new DbParameter[] 
            { 
                BaseTables.database.CreateParameter("@SupplCode", SupplCode), 
                BaseTables.database.CreateParameter("@CompanyID", CompanyID)
            };

            try
            {
                BaseTables.database.ExecuteNonQuery(BaseTables.database.CreateSqlCommand(sqlupdate, dbParameters));
                
                // CompanyID is narrowed to int for the cache check. An id beyond the int range
                // would not match the cached id.
                this.FlushCachedCompany((int)CompanyID);
                // Back to Company get fresh data
                m_Company = null;
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(ex);
                MessageBox.Show("Updating company data failed. Please try again, if this problem keeps occurring then send the logfile (" + TextFileLogger.getLogFile() + ") to the E-SPIR helpdesk.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        ///     Updates Company object in tCompany by paramenters.
        /// </summary>
        /// <param name="name">Name of the company.</param>
        /// <param name="address1">Relates address1 to CompanyId.</param>
        /// <param name="address2">Relates address2 to CompanyId.</param>
        /// <param name="address3">Relates address3 to CompanyId.</param>
        /// <param name="fax">Related fax number to CompanyId.</param>
        /// <param name="focalpoint">Relates focalpoint to CompanyId.</param>
        /// <param name="country">Relates country to CompanyId.</param>
        /// <param name="phone">Relates phone to CompanyId.</param>
        /// <param name="email">Relates email to CompanyId.</param>
        /// <param name="cleanname">Unique cleanname of the company for comparison and bulk use.</param>
        /// <param name="suppliercode">The suppliercode to use, may be empty string.</param>
        /// <returns>True will be returned on success, other wise false.</returns>
		public bool UpdateCompany(Int32 companyid, String name, String address1, String address2, String address3, String fax, String focalpoint, String country, String phone, String email, String cleanname, String suppliercode)
		{
			// Parameters are listed in the same order as their placeholders, because providers
			// that bind by position, such as OleDb, ignore the names.
			string sqlSelect = "UPDATE Company SET Name = @Name, ADDRESS1=@ADDRESS1,ADDRESS2 = @ADDRESS2, ADDRESS3 = @ADDRESS3, Fax=@Fax, FOCALPOINT = @FOCALPOINT, COUNTRY=@COUNTRY, Phone=@Phone, EMAIL=@EMAIL, cleanname=@cleanname,SupplierCode = @SupplierCode WHERE CompanyID=@CompanyID";

            DbParameter[] dbParameters = new DbParameter[] 
            {
                database.CreateParameter("@Name", name), 
                database.CreateParameter("@ADDRESS1", address1), 
                database.CreateParameter("@ADDRESS2", address2), 
                database.CreateParameter("@ADDRESS3", address3), 
                database.CreateParameter("@Fax", fax), 
                database.CreateParameter("@Focalpoint", focalpoint), 
                database.CreateParameter("@COUNTRY", country), 
                database.CreateParameter("@PHONE", phone), 
                database.CreateParameter("@EMAIL", email), 
                database.CreateParameter("@cleanname", cleanname), 
                database.CreateParameter("@SupplierCode", suppliercode), 
                database.CreateParameter("@CompanyID", companyid)
            };

            try
            {
                database.ExecuteNonQuery(database.CreateSqlCommand(sqlSelect, dbParameters));
                
                // This runs only after the update succeeds, so the cache is never dropped for a
                // failed write.
                this.FlushCachedCompany(companyid);
                // Back to Company get fresh data
                m_Company = null;
                return true;
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(ex);
                MessageBox.Show("Updating Company data failed. Please try again, if this problem keeps occurring then send the logfile (" + TextFileLogger.getLogFile() + ") to the E-SPIR helpdesk.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
		}

        /// <summary>
        /// Inserts new company into tCompany. Returns CompanyID after insert.
        /// </summary>
        /// <param name="name">Name of the company, may be empty string.</param>
        /// <param name="address1">Relates address1 to Company, may be empty string.</param>
        /// <param name="address2">Relates address2 to Company, may be empty string.</param>
        /// <param name="address3">Relates address3 to Company, may be empty string.</param>
        /// <param name="fax">Relates fax number to Company, may be empty string.</param>
        /// <param name="focalpoint">Relates focalpoint to Company, may be empty string.</param>
        /// <param name="country">Relates country to Company, may be empty string.</param>
        /// <param name="phone">Relates phone to Company, may be empty string.</param>
        /// <param name="email">Relates email to Company, may be empty string.</param>
        /// <param name="cleanname">The cleaned name, some simplyfied description works best as value.</param>
        /// <param name="suppliercode">The suppliercode to use, may be empty string.</param>
        /// <returns>Returns the id of the company inserted in the tCompany (CompanyID).</returns>
        public int InsertCompany(String name, String address1, String address2, String address3, String fax, String focalpoint, String country, String phone, String email, String cleanname, String suppliercode)
		{
			// The parameter array below follows the column order of this statement, because
			// positional binding depends on it.
			string sqlSelect = "INSERT INTO COMPANY (Name,ADDRESS1,ADDRESS2,ADDRESS3,Fax,FOCALPOINT,COUNTRY,Phone,EMAIL,cleanname,SupplierCode) VALUES(@Name,@ADDRESS1,@ADDRESS2,@ADDRESS3,@Fax,@FOCALPOINT,@COUNTRY, @Phone, @EMAIL,@cleanname, @SupplierCode)";

            DbParameter[] param = new DbParameter[] 
            { 
                database.CreateParameter("@Name", name), 
                database.CreateParameter("@ADDRESS1", address1), 
                database.CreateParameter("@ADDRESS2", address2), 
                database.CreateParameter("@ADDRESS3", address3), 
                database.CreateParameter("@Fax", fax), 
                database.CreateParameter("@Focalpoint", focalpoint), 
                database.CreateParameter("@COUNTRY", country), 
                database.CreateParameter("@PHONE", phone), 
                database.CreateParameter("@EMAIL", email), 
                database.CreateParameter("@cleanname", cleanname), 
                database.CreateParameter("@SupplierCode", suppliercode)
            };

            // The new id is not returned by the insert. It is looked up again afterwards by
            // cleanname and focal point.
            int companyId;
            try
            {
                database.ExecuteNonQuery(database.CreateSqlCommand(sqlSelect, param));                            

                // Back to Company get fresh data
                m_Company = null;
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(ex);
                MessageBox.Show("Insert Company data failed. Please try again, if this problem keeps occurring then send the logfile (" + TextFileLogger.getLogFile() + ") to the E-SPIR helpdesk.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // get the ID of the inserted company record.
                companyId = this.GetCompanyID(cleanname, focalpoint);
            }
            return companyId;
		}

        /// <summary>
        /// Inserts a placeholder owner company with fixed values and returns its id found by
        /// cleanname plus focal point. Calling it twice adds a second row with the same key, and
        /// the lookup then returns whichever row comes first.
        /// </summary>
        public int InsertDefaultCompany()
        {
            return this.InsertCompany("ProjectCompanyName", "DefaultAddress", string.Empty, string.Empty, string.Empty, "DefaultFocalPoint", "DefaultCountry", "1234567890", string.Empty, "PROJECTCOMPANYNAME", string.Empty);
        }
        
        /// <summary>
        ///     Company in tDefaults may be interchanged by another Company.
        /// </summary>
        /// <param name="NewCompanyID">Description of NewCompanyID.</param>
        /// <param name="OldCompanyID">Description of OldCompanyID.</param>
        public void UpdateCompanyID(int NewCompanyID, int OldCompanyID)
        {
            // Moves every Defaults row that points at the old company to the new one. Run this
            // before deleting the old company, so CompanyConnected-style checks and Defaults stay
            // consistent.
            string sqlUpdate = "UPDATE Defaults SET SupplierCompany = @NEWCOMPANYID Where SupplierCompany = @OLDCOMPANYID";
            DbParameter[] param = new DbParameter[2];
            param[0] = BaseTables.database.CreateParameter("@NEWCOMPANYID", NewCompanyID);
            param[1] = BaseTables.database.CreateParameter("@OLDCOMPANYID", OldCompanyID);
            // Unlike the other writes, failures here are not caught, and no cache is cleared.
            // Cached Defaults keep the old id until reloaded.
            BaseTables.database.ExecuteNonQuery(BaseTables.database.CreateSqlCommand(
                sqlUpdate, param));
        }
        #endregion

        #region Defaults
        /// <summary>
        ///     Holds the Defaults table.
        /// </summary>
        /// <returns>Returns a Defaults DataTable for use in BaseTables</returns>
        private DataTable GetDefaults()
        {
            if (m_Defaults == null)
            {
                // Defaults is read as a whole table. The writes below have no WHERE clause, so
                // they act on every row.
                string sql = "SELECT * FROM Defaults";

                m_Defaults = BaseTables.database.ExecuteDataSet(BaseTables.database.CreateSqlCommand(sql)).Tables[0];
            }
            return m_Defaults;
        }
        /// <summary>
        /// This function returns the string as it is stored in the databes.
        /// </summary>
        /// <returns>a ArticleMask formated as "AAAA-BBBB-CCCC-DDDD"</returns>
        public string getDefaultsMask()
        {
            string sqlSelectDefaults = "SELECT ArticleMask FROM Defaults";
            // Returned when Defaults has no rows.
            string defaultvalue = "###############";
            using (DbDataReader dr = BaseTables.database.ExecuteReader(BaseTables.database.CreateSqlCommand(sqlSelectDefaults)))
            {
                // With several rows the last one read wins.
                while (dr.Read())
                {
                    defaultvalue = dr[0].ToString();
                }

                BaseTables.database.CloseAndDispose(dr);
            }
            return defaultvalue;
        }

        /// <summary>
        ///     Updates defaults when given parameters are passed.
        /// </summary>
        /// <param name="strSupplierInfo">Refers to Supplier Info.</param>
        /// <param name="strAdvisorInfo">Refers to Advisor Info.</param>
        /// <param name="strArticleMask">Refers to the Article Mask.</param>
        /// <param name="strProgressControlIndicatorA">The titles for the 'spir not yet'-progresscontrol for
        ///     the suppliers.</param>
        /// <param name="strProgressControlIndicatorB">The titles for the 'spir not yet'-progresscontrol for
        ///     the specilists/advisors.</param>
        /// <param name="strProgressControlIndicatorC">The titles for the 'spir not yet'-progresscontrol for
        ///     the clients.</param>
        public bool UpdateDefaults(string strSupplierInfo, string strAdvisorInfo,
             string strArticleMask, string strProgressControlIndicatorA,
             string strProgressControlIndicatorB, string strProgressControlIndicatorC)
        {
            bool rtn = false; 
            // With no WHERE clause, every Defaults row receives these values.
            string sqlupdate = "UPDATE DEFAULTS SET ArticleMask = @ArticleMask, UserDefLabel1 = @strSupplierInfo, UserDefLabel2 = @strAdvisorInfo, ProgressControlIndicatorA = @ProgressControlIndicatorA, ProgressControlIndicatorB = @ProgressControlIndicatorB, ProgressControlIndicatorC = @ProgressControlIndicatorC";
            DbParameter[] param = new DbParameter[6];
            param[0] = BaseTables.database.CreateParameter("@ArticleMask", strArticleMask);
            param[1] = BaseTables.database.CreateParameter("@strSupplierInfo", strSupplierInfo);
            param[2] = BaseTables.database.CreateParameter("@strAdvisorInfo", strAdvisorInfo);
            param[3] = BaseTables.database.CreateParameter("@ProgressControlIndicatorA", strProgressControlIndicatorA);
            param[4] = BaseTables.database.CreateParameter("@ProgressControlIndicatorB", strProgressControlIndicatorB);
            param[5] = BaseTables.database.CreateParameter("@ProgressControlIndicatorC", strProgressControlIndicatorC);
            try
            {         
                BaseTables.database.ExecuteNonQuery(BaseTables.database.CreateSqlCommand(sqlupdate, param));
                // now clean dataset to fetch new value
                m_Defaults = null;
                // Reloads straight away, so the cache already holds the saved values when the
                // method returns true.
                GetDefaults();
                rtn = true;
            }
            catch (Exception ex)
            {
                rtn = false;
                ExceptionLogger.LogException(ex);
                MessageBox.Show("Updating Defaults table failed. Please try again, if this problem keeps occurring then send the logfile (" + TextFileLogger.getLogFile() + ") to the E-SPIR helpdesk.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            return rtn;
        }
        /// <summary>
        ///     Updates the object button captions in the defaults.
        /// </summary>
        /// <param name="ObjButton1">Caption of object button 1.</param>
        /// <param name="ObjButton2">Caption of object button 2.</param>
        /// <param name="ObjButton3">Caption of object button 3.</param>
        /// <param name="ObjButton4">Caption of object button 4.</param>
        public bool UpdateDefaults(string ObjButton1, string ObjButton2, 
             string ObjButton3, string ObjButton4)
        {
            bool rtn = false; 
            // Only the four button captions change. The other Defaults columns keep their values.
            string sqlupdate = "UPDATE DEFAULTS SET ObjButton1 = @ObjButton1, ObjButton2 = @ObjButton2, ObjButton3 = @ObjButton3, ObjButton4 = @ObjButton4";
            DbParameter[] param = new DbParameter[4];
            param[0] = BaseTables.database.CreateParameter("@ObjButton1", 
                ObjButton1);
            param[1] = BaseTables.database.CreateParameter("@ObjButton2", 
                ObjButton2);
            param[2] = BaseTables.database.CreateParameter("@ObjButton3", 
                ObjButton3);
            param[3] = BaseTables.database.CreateParameter("@ObjButton4", 
                ObjButton4);
            try
            {         
                BaseTables.database.ExecuteNonQuery(BaseTables.database.CreateSqlCommand(sqlupdate, param));
                // now clean dataset to fetch new value
                m_Defaults = null;
                GetDefaults();
                rtn = true;
            }
            catch (Exception ex)
            {
                rtn = false;
                ExceptionLogger.LogException(ex);
                MessageBox.Show("Updating Defaults table failed. Please try again, if this problem keeps occurring then send the logfile (" + TextFileLogger.getLogFile() + ") to the E-SPIR helpdesk.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            return rtn;
        }

        /// <summary>
        ///     Updates defaults when given parameters are passed.
        /// </summary>
        /// <param name="lngSupplierCompany">CompanyId of the project owner, tCompany.CompanyID.</param>
        /// <param name="strFocalPointName">Cotact person for the project owner.</param>
        /// <param name="strCurrency">Default currency symbol.</param>
        public bool UpdateDefaults(long lngSupplierCompany, string strFocalPointName, string strCurrency)
        {
            bool rtn = false;

            //this test is not valid the second time espir is used on the same DB
            string strTest = Espir_Data.Properties.Settings.Default.provstr;
            string sqlupdate = string.Empty;

            if (strTest.ToString() == "System.Data.OleDb")
            {
                sqlupdate = "UPDATE DEFAULTS SET SupplierCompany = @SupplierCompany, FocalPointName = @FocalPointName, [Currency] = @Currency";
            }
            else
            {
                sqlupdate = "UPDATE DEFAULTS SET Defaults.SupplierCompany = @SupplierCompany, Defaults.FocalPointName = @FocalPointName, Defaults.Currency = @Currency";
            }

            DbParameter[] param = new DbParameter[3];
            param[0] = BaseTables.database.CreateParameter("@SupplierCompany", lngSupplierCompany);
            param[1] = BaseTables.database.CreateParameter("@FocalPointName", strFocalPointName);
            param[2] = BaseTables.database.CreateParameter("@Currency", strCurrency);
            try
            {
                BaseTables.database.ExecuteNonQuery(BaseTables.database.CreateSqlCommand(sqlupdate, param));
                // now clean dataset to fetch new value from database
                m_Defaults = null;
                GetDefaults();
                rtn = true;
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(ex);
                rtn = false;
                MessageBox.Show("Updating Defaults table failed. Please try again, if this problem keeps occurring then send the logfile (" + TextFileLogger.getLogFile() + ") to the E-SPIR helpdesk.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            return rtn;
        }

        /// <summary>
        ///     Inserts values into Defaults table after defaults does not exists.
        /// </summary>
        /// <param name="lngSupplierCompany">Id of the project owner, tCompany.CompanyID.</param>
        /// <param name="strFocalPointName">Contact person for the project owner.</param>
        /// <param name="strCurrency">Default currency symbol.</param>
        ///  <param name="strUnitOfMeasure">Unit of measure for spareparts.</param>
        public bool InsertDefaults(long lngSupplierCompany, string strFocalPointName, 
            string strCurrency, string strUnitOfMeasure)
        {
            bool rtn = false;

            //this test is not valid the second time espir is used on the same DB
            string strTest = Espir_Data.Properties.Settings.Default.provstr;
            string sqlinsert = string.Empty;

            if (strTest.ToString() == "System.Data.OleDb")
            {
                sqlinsert = "INSERT INTO DEFAULTS (ArticleMask, SupplierCompany, FocalPointName, [Currency], UserDefLabel1, UserDefLabel2, UnitOfMeasure, dbVersion, ProgressControlIndicatorA, ProgressControlIndicatorB, ProgressControlIndicatorC, NrImportedAdvisorSPIR, NrImportedSupplierSPIR, ObjButton1, ObjButton2, ObjButton3, ObjButton4) VALUES(@ArticleMask, @SupplierCompany, @FocalPointName, @Currency, @UserDefLabel1, @UserDefLabel2, @UnitOfMeasure, @dbVersion, @ProgressControlIndicatorA, @ProgressControlIndicatorB, @ProgressControlIndicatorC, @NrImportedAdvisorSPIR, @NrImportedSupplierSPIR, @ObjButton1, @ObjButton2, @ObjButton3, @ObjButton4)";
            }
            else
            {
                sqlinsert = "INSERT INTO DEFAULTS (Defaults.ArticleMask, Defaults.SupplierCompany, Defaults.FocalPointName, Defaults.Currency, Defaults.UserDefLabel1, Defaults.UserDefLabel2, Defaults.UnitOfMeasure, Defaults.dbVersion, Defaults.ProgressControlIndicatorA, Defaults.ProgressControlIndicatorB, Defaults.ProgressControlIndicatorC, NrImportedAdvisorSPIR, NrImportedSupplierSPIR, ObjButton1, ObjButton2, ObjButton3, ObjButton4) VALUES (@ArticleMask, @SupplierCompany, @FocalPointName, @Currency, @UserDefLabel1, @UserDefLabel2, @UnitOfMeasure, @dbVersion, @ProgressControlIndicatorA, @ProgressControlIndicatorB, @ProgressControlIndicatorC, @NrImportedAdvisorSPIR, @NrImportedSupplierSPIR, @ObjButton1, @ObjButton2, @ObjButton3, @ObjButton4)";
            }
            // The new row copies dbVersion from the existing Defaults data. With no row present,
            // ExecuteScalar yields null, which converts to 0.
            string version = "SELECT dbVersion FROM Defaults";

            int iVersion = Convert.ToInt32(BaseTables.database.ExecuteScalar(
                BaseTables.database.CreateSqlCommand(version)));
            // Only an empty string is replaced by "EA". A null unit of measure is passed on
            // unchanged.
            if (strUnitOfMeasure == string.Empty)
                strUnitOfMeasure = "EA";
            // All 17 parameters follow the column order of the INSERT statement, because
            // positional binding depends on it.
            DbParameter[] param = new DbParameter[17];
            // New defaults get fixed starting values for mask, labels, progress titles and button
            // captions. The user edits them later through UpdateDefaults.
            param[0] = BaseTables.database.CreateParameter("@ArticleMask", 
                "##################");
            param[1] = BaseTables.database.CreateParameter("@SupplierCompany", 
                lngSupplierCompany);
            param[2] = BaseTables.database.CreateParameter("@FocalPointName", 
                strFocalPointName);
            param[3] = BaseTables.database.CreateParameter("@Currency", 
                strCurrency);
            param[4] = BaseTables.database.CreateParameter("@UserDefLabel1", 
                "Additional Info");
            param[5] = BaseTables.database.CreateParameter("@UserDefLabel2", 
                "Advisor Info");
            param[6] = BaseTables.database.CreateParameter("@UnitOfMeasure", 
                strUnitOfMeasure);
            param[7] = BaseTables.database.CreateParameter("@dbVersion", 
                iVersion);
            param[8] = BaseTables.database.CreateParameter("@ProgressControlIndicatorA", 
                "Suppliers");
            param[9] = BaseTables.database.CreateParameter("@ProgressControlIndicatorB", 
                "Specialist");
            param[10] = BaseTables.database.CreateParameter("@ProgressControlIndicatorC", 
                "Client");
            // Both import counters start at 0 for a fresh Defaults row.
            int NrImportedAdvisorSPIR = Convert.ToInt32(0);
            param[11] = BaseTables.database.CreateParameter("@NrImportedAdvisorSPIR", 
                NrImportedAdvisorSPIR);
            NrImportedAdvisorSPIR = Convert.ToInt32(0);
            param[12] = BaseTables.database.CreateParameter("@NrImportedSupplierSPIR", 
                Convert.ToInt32(0));
            param[13] = BaseTables.database.CreateParameter("@ObjButton1",
                "Object type");
            param[14] = BaseTables.database.CreateParameter("@ObjButton2",
                "Manuf full name");
            param[15] = BaseTables.database.CreateParameter("@ObjButton3",
                "Manuf Model/ Type No.");
            param[16] = BaseTables.database.CreateParameter("@ObjButton4",
                "Manuf. Eqpt description");
            try
            {
                BaseTables.database.ExecuteNonQuery(
                    BaseTables.database.CreateSqlCommand(sqlinsert, param));
                // now clean dataset to fetch new value from database
                m_Defaults = null;
                GetDefaults();
                rtn = true;
            }
            catch (Exception ex)
            {
                rtn = false;
                ExceptionLogger.LogException(ex);
                // Unlike the other writes, this message includes the exception text, and it uses
                // the Hand icon.
                MessageBox.Show("The following error occured while writing to the defaults table: \n" + ex.Message +"\nIf this problem keeps occurring then send the logfile (" + 
                    TextFileLogger.getLogFile() + ") to the E-SPIR helpdesk.", 
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return rtn;
        }
        #endregion



        #region Persons

        /// <summary>
        /// The whole PERSON table is cached. SavePerson refreshes it after a successful save.
        /// </summary>
        private DataTable GetPersons()
        {
            if (m_Persons == null)
            {
                string sql = "SELECT * FROM PERSON";

                m_Persons = BaseTables.database.ExecuteDataSet(BaseTables.database.CreateSqlCommand(sql)).Tables[0];
            }
            return m_Persons;
        }

        /// <summary>
        /// Writes the changes in ds.Tables[0] back to PERSON. The statement given is the SELECT
        /// from which the update is carried out. Returns false on any error without logging or
        /// showing a message.
        /// </summary>
        public bool SavePerson(DataSet ds)
        {
            bool rtn;
            string sql = "SELECT * FROM PERSON";

            try
            {
                BaseTables.database.UpdateDataSet(ds, 
                    BaseTables.database.CreateSqlCommand(sql),
                    ds.Tables[0].TableName);

                // now clean dataset to fetch new value from database
                m_Persons = null;
                // A reload is needed so that database-assigned values, for example new keys,
                // appear in the cache.
                m_Persons = GetPersons();

                rtn = true;
            }
            catch
            {
                rtn = false;
            }
            return rtn;
        }

        #endregion

        #region private methods on material
        /// <summary>
        /// Same pattern as SavePerson, for the Material table. Failures are swallowed and reported
        /// only as false.
        /// </summary>
        public bool SaveMaterialGroup(DataSet ds)
        {
            bool rtn;
            string sql = "SELECT * FROM Material";

            try
            {
                BaseTables.database.UpdateDataSet(ds, BaseTables.database.CreateSqlCommand(sql), ds.Tables[0].TableName);
                // now clean dataset to fetch new value from database
                m_Material = null;
                GetMaterial();
                rtn = true;
            }
            catch
            {
                rtn = false;
            }
            return rtn;
        }
 
        // return DataTable material
        private DataTable GetMaterial()
        {
            if (m_Material == null)
            {
                // Sorted by GroupCode, which consumers of the list depend on.
                string sql = "SELECT * FROM Material ORDER BY GroupCode ASC";

                m_Material = BaseTables.database.ExecuteDataSet(BaseTables.database.CreateSqlCommand(sql)).Tables[0];
            }

            return m_Material;

        } 

        /// <summary>
        ///     Gets the description for the specified material group.
        /// </summary>
        /// <param name="GroupCode">MaterialGroup for which to retrieve the 
        ///     description.</param>
        /// <returns>The description for the MaterialGroup</returns>
        public string GetMaterial(string GroupCode)
        {
            // Queried directly, not through the cached Material table, so this reflects the
            // database even when the cache is stale.
            string sqlSelect = "SELECT description FROM Material WHERE GROUPCODE = @GROUPCODE";

            string descr = string.Empty;

            DbParameter[] param = new DbParameter[1];
            param[0] = BaseTables.database.CreateParameter("@GROUPCODE", GroupCode);
            using (DbDataReader dr = BaseTables.database.ExecuteReader(BaseTables.database.CreateSqlCommand(sqlSelect, param)))
            {

                // Only the first matching row is used. An unknown group code yields an empty
                // string.
                while (dr.Read())
                {
                    descr = dr[0].ToString();
                    break;
                }

                BaseTables.database.CloseAndDispose(dr);
            }

            return descr;
        }
        #endregion
        #endregion
    }
}

/*
 * Reads and writes user and regional-admin passwords, progress-control tables, the HISTSPIR
 * revision history and per-project column-visibility flags for the code spare-parts grid, all
 * through the shared database helper with parameterised SQL. Two tables are cached in fields,
 * m_HistSpir and m_SetGridfrmCodeSpParts, each filled lazily by a private parameterless getter.
 * Every HISTSPIR writer clears its cache and then calls the getter, so later reads see the new
 * rows. Password changes also clear m_Roles and reload it through getRoles, except for the user
 * named "central administrator".
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;

namespace Espir_Data {
    public partial class BaseTables {

        /// <summary>
        /// Returns true when the UPDATE and the role reload succeed, and false if either throws
        /// inside the try. UserName.ToLower() runs outside the try, so a null UserName throws
        /// instead of returning false.
        /// </summary>
        public bool SaveUserPassword(string ProjectCode, string UserName, string Password, bool blnAdmin, int RegionCode) {
            string SQLstr = string.Empty;
            DbParameter[] Prms = new DbParameter[3];
            // The user named "read only" (any case) always takes the UserRoles path, even with
            // blnAdmin set. Its password lives per project in UserRoles, while admin passwords
            // live per region in RegionLocalAdmins.
            if (!blnAdmin || (UserName.ToLower() == "read only")) {
                SQLstr = "UPDATE UserRoles SET UserPassword = @UserPassword WHERE UserName = @UserName AND ProjCode=@ProjCode";
                Prms[0] = database.CreateParameter("@UserPassword", Password);
                Prms[1] = database.CreateParameter("@UserName", UserName);
                Prms[2] = database.CreateParameter("@ProjCode", ProjectCode);
            } else {
                // The SQL dialect depends on the configured provider name. Only the exact string
                // "System.Data.OleDb" gets the Access-style joined UPDATE; any other value gets
                // the UPDATE ... FROM form.
                string provStr = Espir_Data.Properties.Settings.Default.provstr;
                if (provStr == "System.Data.OleDb") {
                    SQLstr = "SELECT ID FROM LocalAdmins WHERE AdminName = @UserName";
                    DbParameter[] prmList = new DbParameter[1];
                    prmList[0] = database.CreateParameter("@UserName", UserName);
                    // The admin ID is looked up in its own query before the UPDATE. This lookup
                    // runs outside the try, so a failure here, including no matching AdminName (a
                    // null result cannot be unboxed to int), propagates to the caller instead of
                    // producing false.
                    int adminCode = (int)database.ExecuteScalar(database.CreateSqlCommand(SQLstr, prmList));
                    // The join to Region and LocalAdmins only restricts which RegionLocalAdmins
                    // row changes. The row must match both the admin ID and RegionCode. If none
                    // matches, nothing is updated and the method still returns true.
                    SQLstr = "UPDATE (Region INNER JOIN RegionLocalAdmins ON Region.RegionCode = RegionLocalAdmins.RegionCode) INNER JOIN LocalAdmins ON RegionLocalAdmins.AdminCode = LocalAdmins.ID SET RegionLocalAdmins.AdminPassword = @UserPassword WHERE RegionLocalAdmins.AdminCode = @adminCode AND Region.RegionCode = @RegionCode";
                    // OleDb binds parameters by position, not by name. Prms must stay in the same
                    // order as the placeholders in the SQL: password, admin code, region code.
                    Prms[0] = database.CreateParameter("@UserPassword", Password);
                    Prms[1] = database.CreateParameter("@adminCode", adminCode);
                    Prms[2] = database.CreateParameter("@RegionCode", RegionCode);
                } else {
                    // The admin ID is resolved inside the statement by a subquery on AdminName.
                    // The password is only changed for that admin's row in the given region.
                    SQLstr = "UPDATE RegionLocalAdmins SET AdminPassword = @UserPassword FROM RegionLocalAdmins INNER JOIN LocalAdmins ON RegionLocalAdmins.AdminCode = LocalAdmins.ID INNER JOIN Region ON RegionLocalAdmins.RegionCode = Region.RegionCode WHERE RegionLocalAdmins.AdminCode = (SELECT ID FROM LocalAdmins WHERE AdminName = @UserName) AND RegionLocalAdmins.RegionCode = @RegionCode";
                    Prms[0] = database.CreateParameter("@UserPassword", Password);
                    Prms[1] = database.CreateParameter("@UserName", UserName);
                    Prms[2] = database.CreateParameter("@RegionCode", RegionCode);
                }
            }

            try {
                database.ExecuteNonQuery(database.CreateSqlCommand(SQLstr, Prms));
                // The reload is skipped for the central administrator, whose password this method
                // writes to RegionLocalAdmins, not to the roles table. For everyone else, m_Roles
                // is nulled first so that getRoles reads again instead of returning the old list.
                if (UserName.ToLower() != "central administrator") {
                    m_Roles = null;
                    getRoles();
                }
                return true;
            } catch {
                return false;
            }
        }


        /// <summary>
        /// Inserts a fixed "Read Only" account for the project with an empty password, SequenceNo
        /// 9999 and no Windows authentication. Only the project code is variable. Nothing checks
        /// for an existing row, so calling it twice for one project inserts a second row unless a
        /// table constraint rejects it.
        /// </summary>
        public void AddReadOnlyUser(string projcode) {
            DbParameter[] prmList = new DbParameter[1];
            prmList[0] = database.CreateParameter("@ProjCode", projcode);
            string SQL = "INSERT INTO UserRoles (ProjCode, Role, UserName, UserPassword, SequenceNo, UserEmail, TelephoneNumber, WindowsAuthentication) VALUES (@ProjCode, '', 'Read Only', '', '9999', '', '', '0')";
            database.ExecuteNonQuery(database.CreateSqlCommand(SQL, prmList));
        }

        /// <summary>
        /// Counts rows across all projects, leaving out the read-only accounts. For example, three
        /// named users plus one "Read Only" row gives 3.
        /// </summary>
        public int GetNumberOfUsers() {
            string SQLstr = "SELECT COUNT(*) FROM userroles WHERE username <> 'Read Only'";
            int count = (int)database.ExecuteScalar(database.CreateSqlCommand(SQLstr));
            return count;
        }

        /// <summary>
        /// Unlike the other readers here, this one first obtains the shared database instance
        /// through Database.GetInstance if the field is still null. That lets it be called before
        /// anything else has set up the connection.
        /// </summary>
        public DataTable GetProgressControl() {
            if (database == null) {
                Database.GetInstance(ref database);
            }
            // Each row holds five status columns, numbered 0 to 4, for one SpirID, sorted by
            // SpirID ascending.
            string SQLstr = @"SELECT SpirID, Status0, Status1, Status2, Status3, Status4 FROM PROGRESSCONTROL ORDER BY SpirID ASC";
            return database.ExecuteDataSet(database.CreateSqlCommand(SQLstr)).Tables[0];
        }

        /// <summary>
        /// Same shape as GetProgressControl: one row per SpirID with five date columns, numbered 0
        /// to 4, in ascending SpirID order.
        /// </summary>
        public DataTable GetProgressControlDate() {
            string SQLstr =
                @"SELECT SpirID, ProgressDate0, ProgressDate1, ProgressDate2, ProgressDate3, ProgressDate4 FROM PROGRESSCONTROLDATE ORDER BY SpirID ASC";
            return database.ExecuteDataSet(database.CreateSqlCommand(SQLstr)).Tables[0];
        }


        /// <summary>
        /// Same shape again: five indicator columns per SpirID, ordered by SpirID.
        /// </summary>
        public DataTable GetProgressControlIndicator() {
            string SQLstr =
                @"SELECT SpirID, Indicator0, Indicator1, Indicator2, Indicator3, Indicator4 FROM PROGRESSCONTROLINDICATOR ORDER BY SpirID ASC";
            return database.ExecuteDataSet(database.CreateSqlCommand(SQLstr)).Tables[0];
        }

        /// <summary>
        /// Returns the whole PURCHASECOST table on every call, with no filter and no caching.
        /// </summary>
        private DataTable GetPurchaseCost() {
            string SQLstr = @"SELECT * FROM PURCHASECOST";
            return database.ExecuteDataSet(database.CreateSqlCommand(SQLstr)).Tables[0];
        }

        #region "HISTSPIR"

        /// <summary>
        /// Always queries the database, bypassing the m_HistSpir cache. It returns every history
        /// row for that SpirID, or an empty table if there are none.
        /// </summary>
        public DataTable GetHistSpir(int SpirID) {
            string SQLstr = @"SELECT * FROM HISTSPIR WHERE SPIRID=@SPIRID";

            DbParameter Param = database.CreateParameter("@SPIRID", SpirID);
            return database.ExecuteDataSet(database.CreateSqlCommand(SQLstr, new DbParameter[] { Param })).Tables[0];
        }

        /// <summary>
        /// Cached loader for the full HISTSPIR table. The query runs only while m_HistSpir is null,
        /// so writers null the field and call this method to refill it.
        /// </summary>
        private DataTable GetHistSpir() {
            if (m_HistSpir == null) {
                string SQLstr = @"SELECT * FROM HISTSPIR";
                m_HistSpir = database.ExecuteDataSet(database.CreateSqlCommand(SQLstr)).Tables[0];
            }
            return m_HistSpir;
        }

        /// <summary>
        /// Writes the changes held in ds.Tables[0] back through the database helper, giving it the
        /// full-table SELECT and the table's own name. It then rebuilds the cache so it reflects
        /// the saved rows.
        /// </summary>
        public void SaveHistspir(DataSet ds) {
            string SQLstr = @"SELECT * FROM HISTSPIR";
            database.UpdateDataSet(ds, database.CreateSqlCommand(SQLstr), ds.Tables[0].TableName);
            m_HistSpir = null;
            GetHistSpir();
        }

        /// <summary>
        /// Inserts one history row and returns true. Any database error is rethrown, so the method
        /// never returns false.
        /// </summary>
        public bool InsertHistSpir(DateTime dDate, string Remark, string OldRevision,
            string Hist_Currency, double Hist_ExchangeRate, string Hist_Project, string Hist_Operating_Company,
            string Hist_Plant, double Price_adjustment, int SPIRID, string Hist_Plant_No) {
            // The column list and the parameter array below share one order. With positional
            // (OleDb-style) binding, reordering one without the other would store values in the
            // wrong columns.
            string SQLstr = "INSERT INTO HISTSPIR(dDate, Remark,OldRevision, Hist_Currency, Hist_ExchangeRate, Hist_Project, Hist_Oper_Company, Hist_Plant, Price_adjustment, SPIRID,Hist_Plant_No) VALUES (@dDate, @Remark, @OldRevision, @Hist_Currency, @Hist_ExchangeRate, @Hist_Project, @Hist_Oper_Company, @Hist_Plant, @Price_adjustment, @SPIRID,@Hist_Plant_No) ";
            bool flag = false;
            // The date is sent as text: four-digit year, two-digit month and two-digit day. The
            // quoted '/' characters keep literal slashes whatever the current culture's date
            // separator is. The exchange rate is rounded to two decimals, so 1.23456 is stored as
            // 1.23.
            DbParameter[] prmList = new DbParameter[]
            {
                database.CreateParameter("@dDate", string.Format("{0:yyyy'/'MM'/'dd}",dDate)),
                database.CreateParameter("@Remark",Remark),
                database.CreateParameter("@OldRevision",OldRevision),
                database.CreateParameter("@Hist_Currency",Hist_Currency),
                database.CreateParameter("@Hist_ExchangeRate",Math.Round(Hist_ExchangeRate,2)),
                database.CreateParameter("@Hist_Project",Hist_Project),
                database.CreateParameter("@Hist_Oper_Company",Hist_Operating_Company),
                database.CreateParameter("@Hist_Plant",Hist_Plant),
                database.CreateParameter("@Price_adjustment",Price_adjustment),
                database.CreateParameter("@SPIRID",SPIRID),
                database.CreateParameter("@Hist_Plant_No",Hist_Plant_No)
            };
            try {
                database.ExecuteNonQuery(database.CreateSqlCommand(SQLstr, prmList));
                // Nulling the field makes GetHistSpir run its query again instead of returning the
                // table cached before this insert.
                m_HistSpir = null;// Force reset
                GetHistSpir();
                flag = true;
            } catch {
                throw;
            }
            return flag;
        }

        /// <summary>
        /// Upserts by SpirID. It runs a separate existence query first, then either an UPDATE or an
        /// INSERT. The two statements are separate round trips. Errors are not caught and reach the
        /// caller.
        /// </summary>
        public void InsertOrUpdateHistSpir(DateTime date, string remark, string oldRevision,
            string histCurrency, double histExchangeRate,
            string histProject, string histOperatingCompany, string histPlant, double priceAdjustment,
            int spirId, string histPlantNo) {
            StringBuilder SQLstr = new StringBuilder();

            // An UPDATE changes every HISTSPIR row with this SPIRID, so if several exist, all of
            // them receive the same values.
            if (HistSpirExists(spirId)) {
                SQLstr.Append("UPDATE HISTSPIR set");
                SQLstr.Append(" dDate = @dDate,");
                SQLstr.Append(" Remark = @Remark,");
                SQLstr.Append(" OldRevision = @OldRevision,");
                SQLstr.Append(" Hist_Currency = @Hist_Currency,");
                SQLstr.Append(" Hist_ExchangeRate = @Hist_ExchangeRate,");
                SQLstr.Append(" Hist_Project = @Hist_Project,");
                SQLstr.Append(" Hist_Oper_Company = @Hist_Oper_Company,");
                SQLstr.Append(" Hist_Plant = @Hist_Plant,");
                SQLstr.Append(" Price_adjustment = @Price_adjustment,");
                SQLstr.Append(" Hist_Plant_No = @Hist_Plant_No");
                // SPIRID is last here, after Hist_Plant_No, so that both the UPDATE and the INSERT
                // use the same placeholder order as the shared parameter list built below.
                SQLstr.Append(" WHERE SPIRID = @SPIRID ");

            } else {
                SQLstr.Append("INSERT INTO HISTSPIR ");
                SQLstr.Append("(dDate, Remark, OldRevision, Hist_Currency, Hist_ExchangeRate, Hist_Project, ");
                SQLstr.Append("Hist_Oper_Company, Hist_Plant, Price_adjustment, Hist_Plant_No, SPIRID)");
                SQLstr.Append(" VALUES ");
                SQLstr.Append("(@dDate, @Remark, @OldRevision, @Hist_Currency, @Hist_ExchangeRate, @Hist_Project, ");
                SQLstr.Append("@Hist_Oper_Company, @Hist_Plant, @Price_adjustment, @Hist_Plant_No, @SPIRID)");
            }

            // Built after the SQL, and shared by both branches. Its order matches both statements:
            // SPIRID comes last in each. Date formatting and rate rounding are the same as in
            // InsertHistSpir.
            DbParameter[] prmList = new DbParameter[] {
                database.CreateParameter("@dDate", string.Format("{0:yyyy'/'MM'/'dd}",date)),
                database.CreateParameter("@Remark", remark),                                     
                database.CreateParameter("@OldRevision", oldRevision),                                     
                database.CreateParameter("@Hist_Currency", histCurrency),                                     
                database.CreateParameter("@Hist_ExchangeRate", Math.Round(histExchangeRate,2)), 
                database.CreateParameter("@Hist_Project", histProject),                                     
                database.CreateParameter("@Hist_Oper_Company", histOperatingCompany),                                     
                database.CreateParameter("@Hist_Plant", histPlant),                                     
                database.CreateParameter("@Price_adjustment", priceAdjustment),                                     
                database.CreateParameter("@Hist_Plant_No", histPlantNo),
                database.CreateParameter("@SPIRID", spirId)
            };
            database.ExecuteNonQuery(database.CreateSqlCommand(SQLstr.ToString(), prmList));
            m_HistSpir = null;// Force reset
            GetHistSpir();
        }
        // Returns True if the Histspir exists already
        private bool HistSpirExists(int spirId) {
            // The query returns a constant 1 per matching row. Only whether the reader has any
            // rows is used, so the count and the contents are ignored.
            bool retVal;
            StringBuilder SQLstr = new StringBuilder();

            SQLstr.Append("SELECT 1");
            SQLstr.Append(" FROM HISTSPIR");
            SQLstr.Append(" WHERE SPIRID = @SPIRID");

            DbParameter Param = database.CreateParameter("@SPIRID", spirId);
            DbCommand cmd = database.CreateSqlCommand(SQLstr.ToString(), new DbParameter[] { Param });
            using (DbDataReader reader = database.ExecuteReader(cmd)) {
                retVal = reader.HasRows;
                database.CloseAndDispose(reader);
            }
            return retVal;
        }

        /// <summary>
        /// Changes only the project and operating-company fields of every history row with this
        /// SPIRID. It returns false on any exception, and in that case the cache is left as it was.
        /// </summary>
        public bool UpdateHistSpir(String Hist_Project, String Hist_Operating_Company, int SPIRID) {

            // SQL to update owner of project/OC values 
            string SQLstr = "UPDATE HISTSPIR set Hist_Project = @Hist_Project, Hist_Oper_Company = @Hist_Oper_Company WHERE SPIRID = @SPIRID ";

            bool flag = false;


            DbParameter[] prmList = new DbParameter[3];
            prmList[0] = database.CreateParameter("@Hist_Project", Hist_Project);
            prmList[1] = database.CreateParameter("@Hist_Oper_Company", Hist_Operating_Company);
            prmList[2] = database.CreateParameter("@SPIRID", SPIRID);
            
            try {
                // The UPDATE is run through a reader, which yields no rows. The loop just drains
                // it before it is closed. Then the cache is refreshed.
                using (DbDataReader reader = database.ExecuteReader(database.CreateSqlCommand(SQLstr, prmList))) {
                    while (reader.Read()) { }
                    database.CloseAndDispose(reader);
                }
                m_HistSpir = null;// Force reset
                GetHistSpir();
                flag = true;
            } catch {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Changes only dDate for the given SPIRID. The date is sent as text in the same
        /// slash-separated, culture-independent form used by the insert methods.
        /// </summary>
        public bool UpdateHistSpir(System.DateTime date, Int32 SPIRID) {
            string SQLstr = "UPDATE HISTSPIR set dDate = @date WHERE SPIRID = @SPIRID ";
            bool flag = false;
            DbParameter[] prmList = new DbParameter[2];
            prmList[0] = database.CreateParameter("@date", string.Format("{0:yyyy'/'MM'/'dd}", date));
            prmList[1] = database.CreateParameter("@SPIRID", SPIRID);
            // Same flow as the other overload: run through a reader, drain it, close it, clear and
            // reload the cache, and turn any exception into false.
            try {
                using (DbDataReader reader = database.ExecuteReader(database.CreateSqlCommand(SQLstr, prmList))) {
                    while (reader.Read()) { }
                    database.CloseAndDispose(reader);
                }
                m_HistSpir = null;// Force reset
                GetHistSpir();
                flag = true;
            } catch {
                flag = false;
            }
            return flag;
        }
        #endregion

        #region "GridfrmCodeSpParts"



        /// <summary>
        /// Cached loader for every project's grid settings. The query runs only while
        /// m_SetGridfrmCodeSpParts is null.
        /// </summary>
        private DataTable GetGridfrmCodeSpParts() {
            if (m_SetGridfrmCodeSpParts == null) {
                StringBuilder SQLstr = new StringBuilder();
                SQLstr.Append(@"SELECT MaterialGroup, ");
                SQLstr.Append(@"EqMfrPartNo, ");
                SQLstr.Append(@"NameEqptMfr, ");
                SQLstr.Append(@"EqptMfrCode, ");
                SQLstr.Append(@"EqAbbrevName, ");
                SQLstr.Append(@"OrgMfrPartNo, ");
                SQLstr.Append(@"NameOriginalMfr, ");
                SQLstr.Append(@"OrgMfrCode, ");
                SQLstr.Append(@"OrgAbbrevName, ");
                SQLstr.Append(@"AdvisorInfo, ");
                SQLstr.Append(@"PartInd, ");
                SQLstr.Append(@"EPCArtNo, ");
                SQLstr.Append(@"SAPMMArtNo, ");
                SQLstr.Append(@"ProjectCode ");
                SQLstr.Append(@"FROM SetGridfrmCodeSpParts");

                m_SetGridfrmCodeSpParts = database.ExecuteDataSet(database.CreateSqlCommand(SQLstr.ToString())).Tables[0];
            }
            return m_SetGridfrmCodeSpParts;
        }

        /// <summary>
        /// Uncached per-project read. Each row holds the 13 flag columns plus ProjectCode for the
        /// given project, and the table is empty if that project has no settings yet.
        /// </summary>
        public DataTable GetGridfrmCodeSpParts(string projectCode) {
            StringBuilder SQLstr = new StringBuilder();
            SQLstr.Append(@"SELECT MaterialGroup, ");
            SQLstr.Append(@"EqMfrPartNo, ");
            SQLstr.Append(@"NameEqptMfr, ");
            SQLstr.Append(@"EqptMfrCode, ");
            SQLstr.Append(@"EqAbbrevName, ");
            SQLstr.Append(@"OrgMfrPartNo, ");
            SQLstr.Append(@"NameOriginalMfr, ");
            SQLstr.Append(@"OrgMfrCode, ");
            SQLstr.Append(@"OrgAbbrevName, ");
            SQLstr.Append(@"AdvisorInfo, ");
            SQLstr.Append(@"PartInd, ");
            SQLstr.Append(@"EPCArtNo, ");
            SQLstr.Append(@"SAPMMArtNo, ");
            SQLstr.Append(@"ProjectCode ");
            SQLstr.Append(@"FROM SetGridfrmCodeSpParts ");
            SQLstr.Append(@"WHERE ProjectCode = @ProjectCode ");

            DbParameter Param = database.CreateParameter("@ProjectCode", projectCode);
            return database.ExecuteDataSet(database.CreateSqlCommand(SQLstr.ToString(), new DbParameter[] { Param })).Tables[0];
        }

        /// <summary>
        /// Stores which grid columns are shown for a project, one flag per column. On failure it
        /// logs the exception, shows a warning naming the log file, and returns false. The caller
        /// does not see the exception.
        /// </summary>
        public bool InsertGridfrmCodeSpParts(bool MaterialGroup, bool EqMfrPartNo, bool NameEqptMfr, bool EqptMfrCode, bool EqAbbrevName,
                 bool OrgMfrPartNo, bool NameOriginalMfr, bool OrgMfrCode, bool OrgAbbrevName,
                     bool AdvisorInfo, bool PartInd, bool EPCArtNo, bool SAPMMArtNo, string projectCode) {
            StringBuilder SQLstr = new StringBuilder();
            // There is no column list, so the values go into the table's columns in their defined
            // order. The table must have exactly these 14 columns in this order.
            SQLstr.Append(@"INSERT INTO SetGridfrmCodeSpParts VALUES (");
            SQLstr.Append(@"@MaterialGroup, ");
            SQLstr.Append(@"@EqMfrPartNo, ");
            SQLstr.Append(@"@NameEqptMfr, ");
            SQLstr.Append(@"@EqptMfrCode, ");
            SQLstr.Append(@"@EqAbbrevName, ");
            SQLstr.Append(@"@OrgMfrPartNo, ");
            SQLstr.Append(@"@NameOriginalMfr, ");
            SQLstr.Append(@"@OrgMfrCode, ");
            SQLstr.Append(@"@OrgAbbrevName, ");
            SQLstr.Append(@"@AdvisorInfo, ");
            SQLstr.Append(@"@PartInd, ");
            SQLstr.Append(@"@EPCArtNo, ");
            SQLstr.Append(@"@SAPMMArtNo, ");
            SQLstr.Append(@"@ProjectCode ");
            SQLstr.Append(@")");

            DbParameter[] prmList = new DbParameter[14];
            prmList[0] = database.CreateParameter("@MaterialGroup", MaterialGroup);
            prmList[1] = database.CreateParameter("@EqMfrPartNo", EqMfrPartNo);
            prmList[2] = database.CreateParameter("@NameEqptMfr", NameEqptMfr);
            prmList[3] = database.CreateParameter("@EqptMfrCode", EqptMfrCode);
            prmList[4] = database.CreateParameter("@EqAbbrevName", EqAbbrevName);
            prmList[5] = database.CreateParameter("@OrgMfrPartNo", OrgMfrPartNo);
            prmList[6] = database.CreateParameter("@NameOriginalMfr", NameOriginalMfr);
            prmList[7] = database.CreateParameter("@OrgMfrCode", OrgMfrCode);
            prmList[8] = database.CreateParameter("@OrgAbbrevName", OrgAbbrevName);
            prmList[9] = database.CreateParameter("@AdvisorInfo", AdvisorInfo);
            prmList[10] = database.CreateParameter("@PartInd", PartInd);
            prmList[11] = database.CreateParameter("@EPCArtNo", EPCArtNo);
            prmList[12] = database.CreateParameter("@SAPMMArtNo", SAPMMArtNo);
            prmList[13] = database.CreateParameter("@ProjectCode", projectCode);
            try {
                database.ExecuteNonQuery(database.CreateSqlCommand(SQLstr.ToString(), prmList));
                m_SetGridfrmCodeSpParts = null;// Force reset
                // The cache field is cleared, but this call runs the uncached per-project query
                // and discards its result. The cache is refilled only when the private
                // parameterless overload is next called.
                GetGridfrmCodeSpParts(projectCode);
                return true;
            } catch (Exception ex) {
                ExceptionLogger.LogException(ex);
                MessageBox.Show("Inserting Code Spare parts information failed. " +
                    "Please try again, if this problem keeps occurring then send the logfile (" + TextFileLogger.getLogFile() + ") to the E-SPIR helpdesk.",
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// Overwrites all 13 flags for every row with this ProjectCode. If the project has no row,
        /// nothing is changed and the method still returns true. Failure handling is the same as
        /// for the insert.
        /// </summary>
        public bool UpdateGridfrmCodeSpParts(bool MaterialGroup, bool EqMfrPartNo, bool NameEqptMfr, bool EqptMfrCode, bool EqAbbrevName,
             bool OrgMfrPartNo, bool NameOriginalMfr, bool OrgMfrCode, bool OrgAbbrevName,
                bool AdvisorInfo, bool PartInd, bool EPCArtNo, bool SAPMMArtNo, string projectCode) {
            StringBuilder SQLstr = new StringBuilder();
            SQLstr.Append(@"Update SetGridfrmCodeSpParts SET ");
            SQLstr.Append(@"MaterialGroup = @MaterialGroup, ");
            SQLstr.Append(@"EqMfrPartNo = @EqMfrPartNo, ");
            SQLstr.Append(@"NameEqptMfr = @NameEqptMfr, ");
            SQLstr.Append(@"EqptMfrCode = @EqptMfrCode, ");
            SQLstr.Append(@"EqAbbrevName = @EqAbbrevName, ");
            SQLstr.Append(@"OrgMfrPartNo = @OrgMfrPartNo, ");
            SQLstr.Append(@"NameOriginalMfr = @NameOriginalMfr, ");
            SQLstr.Append(@"OrgMfrCode = @OrgMfrCode, ");
            SQLstr.Append(@"OrgAbbrevName = @OrgAbbrevName, ");
            SQLstr.Append(@"AdvisorInfo = @AdvisorInfo, ");
            SQLstr.Append(@"PartInd = @PartInd, ");
            SQLstr.Append(@"EPCArtNo = @EPCArtNo, ");
            SQLstr.Append(@"SAPMMArtNo = @SAPMMArtNo ");
            SQLstr.Append(@"WHERE ProjectCode = @ProjectCode ");

            DbParameter[] prmList = new DbParameter[14];
            prmList[0] = database.CreateParameter("@MaterialGroup", MaterialGroup);
            prmList[1] = database.CreateParameter("@EqMfrPartNo", EqMfrPartNo);
            prmList[2] = database.CreateParameter("@NameEqptMfr", NameEqptMfr);
            prmList[3] = database.CreateParameter("@EqptMfrCode", EqptMfrCode);
            prmList[4] = database.CreateParameter("@EqAbbrevName", EqAbbrevName);
            prmList[5] = database.CreateParameter("@OrgMfrPartNo", OrgMfrPartNo);
            prmList[6] = database.CreateParameter("@NameOriginalMfr", NameOriginalMfr);
            prmList[7] = database.CreateParameter("@OrgMfrCode", OrgMfrCode);
            prmList[8] = database.CreateParameter("@OrgAbbrevName", OrgAbbrevName);
            prmList[9] = database.CreateParameter("@AdvisorInfo", AdvisorInfo);
            prmList[10] = database.CreateParameter("@PartInd", PartInd);
            prmList[11] = database.CreateParameter("@EPCArtNo", EPCArtNo);
            prmList[12] = database.CreateParameter("@SAPMMArtNo", SAPMMArtNo);
            prmList[13] = database.CreateParameter("@ProjectCode", projectCode);
            try {
                database.ExecuteNonQuery(database.CreateSqlCommand(SQLstr.ToString(), prmList));
                m_SetGridfrmCodeSpParts = null;// Force reset
                // As in the insert, the cleared cache stays empty until the parameterless overload
                // next runs. This call only queries the per-project rows again.
                GetGridfrmCodeSpParts(projectCode);
                return true;
            } catch (Exception ex) {
                ExceptionLogger.LogException(ex);
                MessageBox.Show("Updating Code Spare parts information failed. " +
                    "Please try again, if this problem keeps occurring then send the logfile (" + TextFileLogger.getLogFile() + ") to the E-SPIR helpdesk.",
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }
        #endregion
    }
}

/*
 * Reads and maintains the spare-part reference data behind a partial BaseTables class: the
 * original spare manufacturers list, the code values that SparePart and SpirEquip rows point to,
 * the per-SPIR progress log and the user roles of a project. Every method sends parameterised SQL
 * through the shared database field; UpdateProgress alone prefers testDatabase when it is set. The
 * manufacturer and user-role lists are cached in the fields m_OrigSpareManuf and m_UserRoles on
 * first read. Each method that writes to OrigSpareManuf resets m_OrigSpareManuf to null on
 * success, so the next read loads the list again. Progress lines are kept so that LineNumber 0 is
 * always the newest entry of a SPIR, and the progress reports depend on that order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Espir_Data.Properties;
using Espir_Properties;
using System.Windows.Forms;
using System.Data.Common;

namespace Espir_Data
{
    public partial class BaseTables
    {
        #region private functions

        /// <summary>
        /// Loads the manufacturer list only when the cache field is null and returns the same
        /// DataTable after that. Writers elsewhere in the class clear the field to force a reload.
        /// </summary>
        private DataTable GetOrigSpareManuf()
        {
            if (m_OrigSpareManuf == null)
            {
                // The LEFT JOIN keeps manufacturers that have no Abbrevsuppl match, and their
                // AbbrevSupplName comes back as DBNull. Rows are sorted by CompanyName.
                const string strSQL = "SELECT CompanyName, SupplierCode, AbbrevSupplName FROM OrigSpareManuf " +
                    "LEFT JOIN Abbrevsuppl ON OrigSpareManuf.SupplierCode = Abbrevsuppl.SupplCode ORDER BY CompanyName";
                m_OrigSpareManuf = database.ExecuteDataSet(database.CreateSqlCommand(strSQL)).Tables[0];
            }
            return m_OrigSpareManuf;
        }

        /// <summary>
        /// Not cached: every call runs the query again and returns a new table.
        /// </summary>
        private DataTable GetPenaltyCost()
        {
            const string strSQL = "SELECT * FROM PENALTYCOST";
            return database.ExecuteDataSet(database.CreateSqlCommand(strSQL)).Tables[0];
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Handles only rows whose state is Modified; added, deleted and unchanged rows are
        /// skipped. For each such row, every SpirEquip record still holding the row's original
        /// ObjType gets the current value. That renames a type across all equipment, not just one
        /// record.
        /// </summary>
        public void UpdateObjectTypeOfEquipment(DataSet dataSet)
        {
            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                if (dataRow.RowState == DataRowState.Modified)
                {
                    // Reading DataRowVersion.Original works only because the row is Modified. Rows
                    // without an original version would throw here, which the RowState check
                    // prevents.
                    string newValue = dataRow["ObjType", DataRowVersion.Current]?.ToString();
                    string oldValue = dataRow["ObjType", DataRowVersion.Original]?.ToString();

                    StringBuilder strSqlBuilder = new StringBuilder();
                    strSqlBuilder.Append("UPDATE SpirEquip SET");
                    strSqlBuilder.Append(" ObjectType = @newObjectTypeValue");
                    strSqlBuilder.Append(" WHERE ObjectType = @oldObjectTypeValue");

                    List<DbParameter> parameters = new List<DbParameter>
                        {
                            database.CreateParameter("@newObjectTypeValue", newValue),
                            database.CreateParameter("@oldObjectTypeValue", oldValue)
                        };
                    // Each changed row gets its own transaction, so rows committed before a
                    // failure stay committed.
                    var transaction = database.CreateTransaction();
                    try
                    {
                        var dbCommand = database.CreateSqlCommand(strSqlBuilder.ToString(), parameters.ToArray());
                        database.ExecuteNonQuery(transaction, dbCommand);
                        transaction.Commit();
                    }
                    catch (Exception dbException)
                    {
                        // Rolls back only the failing row's update, then wraps the error. The
                        // InvalidOperationException ends the loop, and later rows are not
                        // processed.
                        transaction.Rollback();
                        throw new InvalidOperationException("Failed to update the ObjectType in the SpirEquip table.", dbException);
                    }
                }
            }

        }

        /// <summary>
        /// Counts the number of records in SparePart that connect to the TypeIndicator through the TypeIndicatorID.
        /// </summary>
        public long TypeIndicatorInSparePartCount(string typeIndicatorIndex)
        {
            // Stays 0 if the reader returns no row, although COUNT(*) normally returns exactly one
            // row.
            long multiSparesEqpt = 0;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT COUNT(*) ");
            strSql.Append("FROM SparePart ");
            strSql.Append("INNER JOIN TypeIndicator ON SparePart.TypeIndicatorID = TypeIndicator.TypeIndicatorID ");
            // Index is bracketed because it is a reserved word in SQL. Only spare parts in the
            // current region, ESPIR_Environment.RegionCode, are counted.
            strSql.Append("WHERE TypeIndicator.[Index] = @TypeIndicatorIndex AND RegionCode = @regionCode");

            DbParameter[] dbParameters = new DbParameter[]{
                database.CreateParameter("@TypeIndicatorIndex", typeIndicatorIndex),
                database.CreateParameter("@regionCode", ESPIR_Environment.RegionCode)};

            using (DbDataReader dataReader = database.ExecuteReader(
                database.CreateSqlCommand(strSql.ToString(), dbParameters)))
            {
                // COUNT(*) yields one row with one column, and Convert.ToInt64 accepts either an
                // int or a long from the provider.
                if (dataReader.Read())
                {
                    multiSparesEqpt = Convert.ToInt64(dataReader[0]);
                }
                // The reader is closed through the database helper inside the using block. The
                // using still disposes it if Read or the conversion throws.
                database.CloseAndDispose(dataReader);
            }
            return multiSparesEqpt;
        }

        /// <summary>
        /// Updates the SparePart records that have the original TypeIndicator with the new TypeIndicator.
        /// </summary>
        public bool TypeIndicatorInSparePartUpdate(string orgTypeIndicator, string newTypeIndicator)
        {
            // Any exception from the update is swallowed and reported only as false, so callers
            // cannot tell a database error from other failures.
            bool result;
            // Matches on TypeIndicatorID, the key column, whereas TypeIndicatorInSparePartCount
            // filters on the TypeIndicator.[Index] text. Callers must pass IDs here.
            string strSql = "UPDATE SparePart SET TypeIndicatorID = @newTypeIndicator " +
                "WHERE TypeIndicatorID = @orgTypeIndicator ";

            DbParameter[] dbParameters = new DbParameter[]{
                    database.CreateParameter("@newTypeIndicator", newTypeIndicator),
                    database.CreateParameter("@orgTypeIndicator", orgTypeIndicator)};

            try
            {
                // Returns true even when no SparePart row matched and nothing changed.
                database.ExecuteNonQuery(database.CreateSqlCommand(strSql, dbParameters));
                result = true;
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Counts the number of records in SparePart that have matching Material codes.
        /// </summary>
        public long MaterialGroupInSparePartCount(string strGroupCode)
        {
            // Same read pattern as TypeIndicatorInSparePartCount, but without a region filter:
            // parts of every region are counted.
            long multiSparesEqpt = 0;
            string strSql = "SELECT count(*) FROM SparePart where Material = @GroupCode";

            DbParameter[] dbParameters = new DbParameter[]{
                database.CreateParameter("@GroupCode", strGroupCode)};

            using (DbDataReader dataReader = database.ExecuteReader(
                database.CreateSqlCommand(strSql, dbParameters)))
            {
                if (dataReader.Read())
                {
                    multiSparesEqpt = Convert.ToInt64(dataReader[0]);
                }
                database.CloseAndDispose(dataReader);
            }
            return multiSparesEqpt;
        }

        /// <summary>
        /// Counts the number of records in SparePart that have matching Measures.
        /// </summary>
        public long UnitOfMeasureInSparePartCount(string strMeasureCode)
        {
            // Counts across all regions; 0 means no SparePart row uses the measure code.
            long multiSparesEqpt = 0;
            string strSql = "SELECT count(*) FROM SparePart where Measure = @MeasureCode";

            DbParameter[] dbParameters = new DbParameter[]{
                database.CreateParameter("@MeasureCode", strMeasureCode)};

            using (DbDataReader dataReader = database.ExecuteReader(
                database.CreateSqlCommand(strSql, dbParameters)))
            {
                if (dataReader.Read())
                {
                    multiSparesEqpt = Convert.ToInt64(dataReader[0]);
                }
                database.CloseAndDispose(dataReader);
            }
            return multiSparesEqpt;
        }

        /// <summary>
        /// Counts the number of records in SpirEquip with matching Classifications.
        /// </summary>
        public long ClassifCodeInSpirEquipCount(string strClassifCode)
        {
            // Counts SpirEquip rows, not spare parts, for the classification code passed in.
            long returnValue = 0;
            string strSql = "SELECT count(*) FROM SpirEquip where ClassifCode = @ClassifCode";

            DbParameter[] dbParameters = new DbParameter[]{
                database.CreateParameter("@ClassifCode", strClassifCode)};

            using (DbDataReader dataReader = database.ExecuteReader(
                database.CreateSqlCommand(strSql, dbParameters)))
            {
                if (dataReader.Read())
                {
                    returnValue = Convert.ToInt64(dataReader[0]);
                }
                database.CloseAndDispose(dataReader);
            }
            return returnValue;
        }

        /// <summary>
        /// Updates records in SpirEquip that have the Classifcode equal to the original Classifcode, with the new Classifcode.
        /// </summary>
        public bool ClassifCodeInSpirEquipUpdate(string orgClassification, string newClassification)
        {
            // Success only means no exception was raised; a code that matches no row also returns
            // true.
            bool result;
            string strSql = "UPDATE SpirEquip SET ClassifCode = @newClassification WHERE ClassifCode = @orgClassification";

            DbParameter[] dbParameters = new DbParameter[]{
                    database.CreateParameter("@newClassification", newClassification),
                    database.CreateParameter("@orgClassification", orgClassification)};

            try
            {
                database.ExecuteNonQuery(database.CreateSqlCommand(strSql, dbParameters));
                result = true;
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Looks the name up in the cached OrigSpareManuf table with DataTable.Select instead of
        /// querying the database.
        /// </summary>
        public string GetOrigSpareManufAbbrevName(string companyName)
        {
            string result = null;
            // Select takes a filter expression, not a parameter, so single quotes are doubled. For
            // example, "A'B Ltd" becomes CompanyName = 'A''B Ltd'. A null name is searched as the
            // empty string.
            DataRow[] rows = OrigSpareManuf.Select("CompanyName = '" + (companyName ?? string.Empty).Replace("'", "''") + "'");
            if (rows.Length > 0)
            {
                // Only the first matching row is used. A DBNull abbreviation from the LEFT JOIN
                // fails the as-string cast and leaves result null.
                result = rows[0]["AbbrevSupplName"] as string;
            }
            // Callers always get a string: no match or no abbreviation both give string.Empty.
            if (result == null)
            {
                return string.Empty;
            }

            return result;
        }

        /// <summary>
        /// Both values are trimmed before they are stored. A null argument throws a
        /// NullReferenceException here, before the try, so it is not turned into false.
        /// </summary>
        public bool SaveOriginalManufacturer(string companyName, string supplierCode)
        {
            DbParameter[] dbParameters = new DbParameter[] {
                database.CreateParameter("@CompanyName", companyName.Trim()),
                database.CreateParameter("@SupplierCode", supplierCode.Trim()) };

            try
            {
                database.ExecuteNonQuery(database.CreateSqlCommand(
                    "INSERT INTO ORIGSPAREMANUF (CompanyName, SupplierCode) VALUES(@CompanyName, @SupplierCode)",
                    dbParameters));

                // Force updating of list of original manufacturers
                m_OrigSpareManuf = null;
                // Reached only after the insert succeeds. The cache is cleared just above, so the
                // new company shows up in the next read of the list.
                return true;
            }
            catch
            {
                // Any insert error, such as a duplicate or a constraint failure, is reported only
                // as false. The cache is left as it was.
                return false;
            }
        }


        /// <summary>
        /// A null or empty name counts as valid and returns true without a query. Any other name
        /// must already exist in ORIGSPAREMANUF.
        /// </summary>
        public bool CheckOriginalSpareManufacturer(string manufacturerName)
        {
            if (string.IsNullOrEmpty(manufacturerName))
            {
                return true;
            }

            // The name is compared as given, without trimming, unlike SaveOriginalManufacturer,
            // which trims before inserting.
            DbParameter dbParameter = database.CreateParameter("@CompanyName", manufacturerName);

            int count = Convert.ToInt32(database.ExecuteScalar(database.CreateSqlCommand(
                "SELECT COUNT(*) FROM ORIGSPAREMANUF WHERE CompanyName = @CompanyName",
                new DbParameter[] { dbParameter })));

            return count != 0;
        }

        /// <summary>
        /// Counts the number of records in SparPart that have matching Manufact.
        /// </summary>
        public int GetNumberOfConnectedSparesToManufacturer(string companyName)
        {
            // Counts SparePart rows whose Manufact text equals the company name. Rows reference a
            // manufacturer by name, which is why renames cascade in
            // UpdateSparePartOriginalSpareManufacturer.
            DbParameter dbParameter = database.CreateParameter("@MANUFACTNAME", companyName);

            return Convert.ToInt32(database.ExecuteScalar(database.CreateSqlCommand(
                "SELECT count(*) FROM SparePart where Manufact = @MANUFACTNAME",
                new DbParameter[] { dbParameter })));
        }

        /// <summary>
        /// Unlike SaveOriginalManufacturer, this overload stores the values without trimming them.
        /// </summary>
        public bool InsertOriginalSpareManufacturer(string companyName, string supplierCode)
        {

            DbParameter[] dbParameters = new DbParameter[]{
                    database.CreateParameter("@Companyname", companyName),
                    database.CreateParameter("@SupplierCode", supplierCode)};

            try
            {
                database.ExecuteNonQuery(database.CreateSqlCommand(
                    "INSERT INTO OrigSpareManuf (Companyname, SupplierCode) VALUES (@Companyname, @SupplierCode)",
                    dbParameters));
                // Clears the cache only on success, so the next read of the list includes the new
                // row.
                m_OrigSpareManuf = null;
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Uses SELECT 1 with HasRows, so the answer is whether at least one row matches, not how
        /// many.
        /// </summary>
        public bool OriginalManufacturerExists(string companyName)
        {
            bool result;

            StringBuilder strSBSql = new StringBuilder();
            strSBSql.Append("SELECT 1");
            strSBSql.Append(" FROM OrigSpareManuf");
            strSBSql.Append(" WHERE Companyname = @Companyname");

            DbParameter paraCompanyname = database.CreateParameter("@Companyname", companyName);

            DbCommand cmd = database.CreateSqlCommand(strSBSql.ToString(),
              new DbParameter[] { paraCompanyname });

            using (DbDataReader dataReader = database.ExecuteReader(cmd))
            {
                // HasRows needs no Read call. The reader is closed right after through the helper.
                result = dataReader.HasRows;
                database.CloseAndDispose(dataReader);
            }
            return result;
        }

        /// <summary>
        /// Inserts only the company name, so SupplierCode is left to the column's default or null.
        /// UpdateOrigSpareManufSupplCode can set it later.
        /// </summary>
        public bool InsertOriginalSpareManufacturer(string companyName)
        {
            DbParameter dbParameter = database.CreateParameter("@Companyname", companyName);
            try
            {
                database.ExecuteNonQuery(database.CreateSqlCommand(
                    "INSERT INTO OrigSpareManuf (Companyname) VALUES (@Companyname)",
                    new DbParameter[] { dbParameter }));
                m_OrigSpareManuf = null;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Renames the manufacturer and sets its supplier code in one statement, then repeats the
        /// rename on SparePart.Manufact. The two statements do not share a transaction. If the
        /// second throws, the method returns false after the first has already been applied, and
        /// the cache is not cleared.
        /// </summary>
        public bool UpdateOriginalSpareManufacturer(string oldCompanyName, string newCompanyName, string supplierCode)
        {
            DbParameter[] dbParameters = new DbParameter[]{
                    database.CreateParameter("@newCompanyName", newCompanyName),
                    database.CreateParameter("@supplierCode", supplierCode),
                    database.CreateParameter("@oldCompanyName", oldCompanyName)};

            try
            {
                database.ExecuteNonQuery(database.CreateSqlCommand(
                    "UPDATE OrigSpareManuf SET Companyname = @newCompanyName, SupplierCode = @supplierCode WHERE Companyname = @oldCompanyName",
                    dbParameters));
                // Must run after the OrigSpareManuf update and pass the old name, because
                // SparePart rows still hold the old text.
                UpdateSparePartOriginalSpareManufacturer(oldCompanyName, newCompanyName);
                // Force update of list of original manufacturers
                m_OrigSpareManuf = null;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns without doing anything if either name is null, empty or only whitespace. This
        /// avoids matching blank Manufact values or blanking existing ones. Exceptions from the
        /// update are not caught here.
        /// </summary>
        public void UpdateSparePartOriginalSpareManufacturer(string oldCompanyName, string newCompanyName)
        {
            if (string.IsNullOrWhiteSpace(oldCompanyName) || string.IsNullOrWhiteSpace(newCompanyName))
            {
                return;
            }
            DbParameter[] dbParameters = new DbParameter[] {
                database.CreateParameter("@newCompanyName", newCompanyName),
                database.CreateParameter("@oldCompanyName",oldCompanyName) };
            database.ExecuteNonQuery(database.CreateSqlCommand(
                    "UPDATE Sparepart SET Manufact = @newCompanyName WHERE Manufact = @oldCompanyName",
                    dbParameters));
        }

        /// <summary>
        /// The company name is trimmed on both sides of the comparison. Stored names with leading
        /// or trailing spaces still match a parameter such as " ACME " after it is trimmed to
        /// "ACME".
        /// </summary>
        public void UpdateOrigSpareManufSupplCode(string SupplCode, string CompanyName)
        {
            // The provider setting chooses the SQL dialect: "System.Data.OleDb" gets trim(), and
            // any other value is treated as SQL Server, which needs RTRIM(LTRIM()).
            string providerString = Espir_Data.Properties.Settings.Default.provstr;
            string strSql = string.Empty;
            if (providerString == "System.Data.OleDb")
            {
                strSql = "Update OrigSpareManuf Set SupplierCode = @SupplCode WHERE trim(Companyname) = @CompanyName";
            }
            else
            {
                strSql = "Update OrigSpareManuf Set SupplierCode = @SupplCode WHERE RTRIM(LTRIM(Companyname)) = @CompanyName";
            }

            DbParameter[] dbParameters = new DbParameter[]{
                database.CreateParameter("@SupplCode", SupplCode),
                database.CreateParameter("@CompanyName", CompanyName.Trim())};

            try
            {
                database.ExecuteNonQuery(database.CreateSqlCommand(strSql, dbParameters));
                // The cache is cleared only when the update succeeds. On failure it keeps the old
                // supplier codes.
                m_OrigSpareManuf = null;
            }
            catch (Exception ex)
            {
                // Failures are logged and shown to the user in a message box, not thrown. The
                // method has no return value, so callers cannot detect the failure.
                ExceptionLogger.LogException(ex);

                MessageBox.Show("Updating original company data failed. Please try again, if this problem keeps " +
                            "occurring then send the logfile (" + TextFileLogger.getLogFile() +
                            ") to the E-SPIR helpdesk.",
                            Application.ProductName,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Deletes by exact company name and does not check whether SparePart rows still use that
        /// name. GetNumberOfConnectedSparesToManufacturer gives that count.
        /// </summary>
        public bool DeleteOrigSpareManuf(string strOrigSpareManuf)
        {
            const string strDelOSM =
            "DELETE FROM OrigSpareManuf WHERE CompanyName = @CompanyName";
            bool functionReturnValue = false;

            DbParameter[] dbParameters = new DbParameter[]{
                database.CreateParameter("@CompanyName", strOrigSpareManuf)};

            try
            {
                database.ExecuteNonQuery(database.CreateSqlCommand(strDelOSM, dbParameters));
                functionReturnValue = true;
                // The cache is cleared only after a successful delete. Deleting a name that does
                // not exist still returns true.
                m_OrigSpareManuf = null; // Force refresh.
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(ex);

                MessageBox.Show("Updating Original Spare Manufacturer table failed. Please try again, " +
                    "if this problem keeps occurring then send the logfile (" + TextFileLogger.getLogFile() +
                    ")  to the E-SPIR helpdesk.",
                    Application.ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                // Reached only after the error has been logged and shown to the user.
                functionReturnValue = false;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Returns every progress line of one SPIR, in whatever order the database yields.
        /// </summary>
        public DataTable GetProgress(int spirID)
        {
            DataTable dbProgress = null;
            DbParameter[] dbParameters = new DbParameter[]{
                    database.CreateParameter("@SPIRID", spirID)};

            const string strSQL = "SELECT * FROM PROGRESS WHERE SPIRID = @SPIRID";
            dbProgress = database.ExecuteDataSet(database.CreateSqlCommand(strSQL, dbParameters)).Tables[0];

            // Returns a copy, so the caller's table is detached from the DataSet that
            // ExecuteDataSet produced.
            return dbProgress.Copy();
        }

        /// <summary>
        /// Uses the first table of the DataSet and its TableName, together with a SELECT over all
        /// PROGRESS columns, for the write-back.
        /// </summary>
        public void SaveProgress(DataSet ds)
        {
            const string strSQL = "SELECT * FROM PROGRESS";
            database.UpdateDataSet(ds, database.CreateSqlCommand(strSQL), ds.Tables[0].TableName);
        }

        public void UpdateProgress(string strText, long spirid, string RoleDescr)
        {
            // A non-null testDatabase replaces the shared connection for both statements in this
            // method only.
            IDatabase db = testDatabase != null ? testDatabase : database;

            bool ReadOnlyLine = true;

            // Marks every existing line of the SPIR read-only as it shifts them. The shift must
            // happen before the insert; otherwise the new row would also be renumbered to 1.
            string strSQL = "UPDATE Progress SET ReadOnlyLine = @ReadOnlyLine, LineNumber = LineNumber + 1 " +
                "Where SpirID = @SpirID";

            DbParameter[] dbParameters = new DbParameter[]{
                    db.CreateParameter("@ReadOnlyLine", ReadOnlyLine),
                    db.CreateParameter("@SpirID", spirid)};
            try
            {
                // A failure here is shown to the user, but the method still goes on to the insert.
                // That can leave two lines numbered 0.
                db.ExecuteNonQuery(db.CreateSqlCommand(strSQL, dbParameters));
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(ex);

                MessageBox.Show("Updating the Progress information failed. If this problem keeps occurring " +
                    "then send the logfile (" + TextFileLogger.getLogFile() + ") to the E-SPIR helpdesk.",
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            strSQL = "INSERT INTO PROGRESS (LineNumber, spirID, Progress, Usergroup, Checkdate, ReadOnlyLine) " +
                "VALUES (@LineNumber, @spirID, @Progress, @Usergroup, @Checkdate, @ReadOnlyLine)";

            // Always 0: the new entry becomes the latest line of the SPIR.
            long LineNumber = 0;
            DateTime Checkdate = DateTime.Now;

            DbParameter[] dbParametersX = new DbParameter[]{
                    db.CreateParameter("@LineNumber", LineNumber),
                    db.CreateParameter("@spirID", spirid),
                    db.CreateParameter("@Progress", strText),
                    db.CreateParameter("@Usergroup", RoleDescr),
                    db.CreateParameter("@Checkdate", string.Format("{0:yyyy'/'MM'/'dd}", Checkdate)),
                    db.CreateParameter("@ReadOnlyLine", ReadOnlyLine)};
            try
            {
                db.ExecuteNonQuery(db.CreateSqlCommand(strSQL, dbParametersX));
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(ex);

                MessageBox.Show("Inserting Progress information failed. If this problem keeps occurring " +
                    "then send the logfile (" + TextFileLogger.getLogFile() + ") to the E-SPIR helpdesk.",
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

        }

        /// <summary>
        /// Lists the latest progress line (LineNumber 0) of each SPIR in one project whose check
        /// date lies in a range and whose user group is among the ticked roles. The eight flags map
        /// in order to parameters A to H.
        /// </summary>
        public DataTable GetProgressReport(DateTime Between, DateTime And,
                            bool blnArchiver,
                            bool blnDatauploadspecialist,
                            bool blnEPCContractor,
                            bool blnMaintenanceAdvisor,
                            bool blnPOAuthorizer,
                            bool blnReviewspecialist,
                            bool blnSPIRcoordinator,
                            bool blnStandardiser,
            string selectedProjectCode)
        {
            string providerString = Espir_Data.Properties.Settings.Default.provstr;
            string strSQL = string.Empty;
            // Picks the SQL dialect from the provider setting. The two queries differ only in how
            // UserGroup is compared.
            if (providerString == "System.Data.OleDb")
            {
                strSQL = "Select Spir.SPIRDescrip AS [SPIR description], " +
                "Spir.PurchaseOrder AS [Eqpt Purch Order], " +
                    "Spir.LastRevision As [Revision], " +
                    "Progress.Progress AS [Status comments], " +
                    "Progress.Usergroup AS [User Role], " +
                    "Progress.Checkdate AS [Check date] FROM Progress RIGHT JOIN Spir ON Progress.spirID = Spir.SPIRID " +
                    "WHERE Progress.LineNumber = 0 AND Progress.Checkdate BETWEEN @Checkdate1 AND @Checkdate2 " +
                    "AND (Progress.UserGroup = @UserGroupA OR Progress.UserGroup = @UserGroupB OR Progress.UserGroup = @UserGroupC " +
                    "OR Progress.UserGroup = @UserGroupD OR Progress.UserGroup = @UserGroupE OR Progress.UserGroup = @UserGroupF " +
                    "OR Progress.UserGroup = @UserGroupG OR Progress.UserGroup = @UserGroupH) " +
                "AND SPIR.projectcode = @selectedProjectCode";
            }
            else //for SQL Server
            {
                // SQL Server compares a VARCHAR cast of UserGroup. A CAST to VARCHAR without a
                // length gives 30 characters, which holds the longest role name here, "Data upload
                // specialist" (22).
                strSQL = "Select Spir.SPIRDescrip AS [SPIR description], " +
                    "Spir.PurchaseOrder AS [Eqpt Purch Order], " +
                    "Spir.LastRevision As [Revision], " +
                    "Progress.Progress AS [Status comments], " +
                    "Progress.Usergroup AS [User Role], " +
                    "Progress.Checkdate AS [Check date] FROM Progress RIGHT JOIN Spir ON Progress.spirID = Spir.SPIRID " +
                    "WHERE Progress.LineNumber = 0 AND Progress.Checkdate BETWEEN @Checkdate1 AND @Checkdate2 " +
                    "AND (CAST (Progress.UserGroup AS VARCHAR) = @UserGroupA " +
                    "OR CAST (Progress.UserGroup AS VARCHAR) = @UserGroupB " +
                    "OR CAST (Progress.UserGroup AS VARCHAR) = @UserGroupC " +
                    "OR CAST (Progress.UserGroup AS VARCHAR) = @UserGroupD " +
                    "OR CAST (Progress.UserGroup AS VARCHAR) = @UserGroupE " +
                    "OR CAST (Progress.UserGroup AS VARCHAR)=  @UserGroupF " +
                    "OR CAST (Progress.UserGroup AS VARCHAR) = @UserGroupG " +
                    "OR CAST (Progress.UserGroup AS VARCHAR) = @UserGroupH) " +
                "AND SPIR.projectcode = @selectedProjectCode";
            }

            // Parameters are created in the same order as their placeholders appear. Providers
            // that bind by position, such as OleDb, depend on that order.
            DbParameter[] dbParameters = new DbParameter[]{
                    database.CreateParameter("@Checkdate1", Between),
                    database.CreateParameter("@Checkdate2", And),
                    blnArchiver == true ?
                        database.CreateParameter("@UserGroupA", "Archive") : database.CreateParameter("@UserGroupA", "#@#@123"),
                    blnDatauploadspecialist == true ?
                        database.CreateParameter("@UserGroupB", "Data upload specialist") : database.CreateParameter("@UserGroupB", "#@#@123"),
                    blnEPCContractor == true ?
                        database.CreateParameter("@UserGroupC", "EPC Contractor") : database.CreateParameter("@UserGroupC", "#@#@123"),
                    blnMaintenanceAdvisor == true ?
                        database.CreateParameter("@UserGroupD", "Maintenance Advisor") : database.CreateParameter("@UserGroupD", "#@#@123"),
                    blnPOAuthorizer == true ?
                        database.CreateParameter("@UserGroupE", "PO Authorizer") : database.CreateParameter("@UserGroupE", "#@#@123"),
                    blnReviewspecialist == true ?
                        database.CreateParameter("@UserGroupF", "Review specialist") : database.CreateParameter("@UserGroupF", "#@#@123"),
                    blnSPIRcoordinator == true ?
                        database.CreateParameter("@UserGroupG", "SPIR coordinator") : database.CreateParameter("@UserGroupG", "#@#@123"),
                    blnStandardiser == true ?
                        database.CreateParameter("@UserGroupH", "Standardiser") : database.CreateParameter("@UserGroupH", "#@#@123"),
                    database.CreateParameter("@selectedProjectCode", selectedProjectCode)};

            // If no role is ticked, all eight terms hold the fixed string, and the result normally
            // has no rows.
            return database.ExecuteDataSet(database.CreateSqlCommand(strSQL, dbParameters)).Tables[0];
        }

        /// <summary>
        /// Same report as the date-range overload, but takes lines checked strictly before the
        /// given date. A line dated exactly on Before is left out.
        /// </summary>
        public DataTable GetProgressReport(DateTime Before,
                                    bool blnArchiver,
                                    bool blnDatauploadspecialist,
                                    bool blnEPCContractor,
                                    bool blnMaintenanceAdvisor,
                                    bool blnPOAuthorizer,
                                    bool blnReviewspecialist,
                                    bool blnSPIRcoordinator,
                                    bool blnStandardiser,
            string selectedProjectCode)
        {
            string providerString = Espir_Data.Properties.Settings.Default.provstr;
            string strSQL = string.Empty;
            if (providerString == "System.Data.OleDb")
            {
                // Same projection and role filter as the range overload. Only the date condition
                // changes to a single less-than test.
                strSQL = "Select Spir.SPIRDescrip AS [SPIR description], " +
                "Spir.PurchaseOrder AS [Eqpt Purch Order], " +
                    "Spir.LastRevision As [Revision], " +
                    "Progress.Progress AS [Status comments], " +
                    "Progress.Usergroup AS [User Role], " +
                    "Progress.Checkdate AS [Check date] FROM Progress RIGHT JOIN Spir ON Progress.spirID = Spir.SPIRID " +
                    "WHERE Progress.LineNumber = 0 AND Progress.Checkdate < @Checkdate1 " +
                    "AND (Progress.UserGroup = @UserGroupA OR Progress.UserGroup = @UserGroupB OR " +
                    " Progress.UserGroup = @UserGroupC OR Progress.UserGroup = @UserGroupD OR Progress.UserGroup = @UserGroupE " +
                    "OR Progress.UserGroup = @UserGroupF OR Progress.UserGroup = @UserGroupG OR Progress.UserGroup = @UserGroupH ) " +
                    "AND SPIR.projectcode = @selectedProjectCode";
            }
            else //for SQL Server
            {
                strSQL = "Select Spir.SPIRDescrip AS [SPIR description], " +
                "Spir.PurchaseOrder AS [Eqpt Purch Order], " +
                    "Spir.LastRevision As [Revision], " +
                    "Progress.Progress AS [Status comments], " +
                    "Progress.Usergroup AS [User Role], " +
                    "Progress.Checkdate AS [Check date] FROM Progress RIGHT JOIN Spir ON Progress.spirID = Spir.SPIRID " +
                    "WHERE Progress.LineNumber = 0 AND Progress.Checkdate < @Checkdate1 " +
                    "AND (CAST (Progress.UserGroup AS VARCHAR) = @UserGroupA " +
                    "OR CAST (Progress.UserGroup AS VARCHAR) = @UserGroupB " +
                    "OR CAST (Progress.UserGroup AS VARCHAR) = @UserGroupC " +
                    "OR CAST (Progress.UserGroup AS VARCHAR) = @UserGroupD " +
                    "OR CAST (Progress.UserGroup AS VARCHAR) = @UserGroupE " +
                    "OR CAST (Progress.UserGroup AS VARCHAR) = @UserGroupF " +
                    "OR CAST (Progress.UserGroup AS VARCHAR) = @UserGroupG " +
                    "OR CAST (Progress.UserGroup AS VARCHAR) = @UserGroupH ) " +
                    "AND SPIR.projectcode = @selectedProjectCode";
            }

            // The positional order matters here as well: the date first, then roles A to H, then
            // the project code.
            DbParameter[] dbParameters = new DbParameter[]{
                      database.CreateParameter("@Checkdate1", Before),
                        blnArchiver == true ?
                          database.CreateParameter("@UserGroupA", "Archive") : database.CreateParameter("@UserGroupA", "#@#@123"),
                      blnDatauploadspecialist == true ?
                        database.CreateParameter("@UserGroupB", "Data upload specialist") : database.CreateParameter("@UserGroupB", "#@#@123"),
                      blnEPCContractor == true ?
                        database.CreateParameter("@UserGroupC", "EPC Contractor") : database.CreateParameter("@UserGroupC", "#@#@123"),
                      blnMaintenanceAdvisor == true ?
                        database.CreateParameter("@UserGroupD", "Maintenance Advisor") : database.CreateParameter("@UserGroupD", "#@#@123"),
                      blnPOAuthorizer == true ?
                        database.CreateParameter("@UserGroupE", "PO Authorizer") : database.CreateParameter("@UserGroupE", "#@#@123"),
                      blnReviewspecialist == true ?
                        database.CreateParameter("@UserGroupF", "Review specialist") : database.CreateParameter("@UserGroupF", "#@#@123"),
                      blnSPIRcoordinator == true ?
                        database.CreateParameter("@UserGroupG", "SPIR coordinator") : database.CreateParameter("@UserGroupG", "#@#@123"),
                      blnStandardiser == true ?
                        database.CreateParameter("@UserGroupH", "Standardiser") : database.CreateParameter("@UserGroupH", "#@#@123"),
                      database.CreateParameter("@selectedProjectCode", selectedProjectCode)};
            return database.ExecuteDataSet(database.CreateSqlCommand(strSQL, dbParameters)).Tables[0];
        }

        /// <summary>
        /// Returns the latest progress line of every SPIR in the project, with no date or role
        /// filter, ordered by purchase order. The role column is aliased [User] here instead of
        /// [User Role].
        /// </summary>
        public DataTable GetProgressReport(string selectedProject)
        {
            string strSQL = "Select Spir.SPIRDescrip AS [SPIR description], " +
                    "Spir.PurchaseOrder AS [Eqpt Purch Order], " +
                    "Spir.LastRevision As [Revision], " +
                    "Progress.Progress AS [Status comments], " +
                    "Progress.Usergroup AS [User], " +
                    "Progress.Checkdate AS [Check date] FROM Progress RIGHT JOIN Spir ON Progress.spirID = Spir.SPIRID " +
                    "WHERE Progress.LineNumber = 0 AND SPIR.projectCode = @selectedProject " +
                    "ORDER BY Spir.PurchaseOrder asc";

            DbParameter[] dbParameters = new DbParameter[]{
                      database.CreateParameter("@selectedProject", selectedProject)};

            return database.ExecuteDataSet(database.CreateSqlCommand(strSQL, dbParameters)).Tables[0];
        }

        /// <summary>
        /// Caches the whole UserRoles table on first call. Later changes to UserRoles are not seen
        /// until m_UserRoles is cleared.
        /// </summary>
        private DataTable GetUserRoles()
        {
            if (m_UserRoles == null)
            {
                const string strSQL = "SELECT * FROM UserRoles";

                m_UserRoles = database.ExecuteDataSet(database.CreateSqlCommand(strSQL)).Tables[0];
            }
            return m_UserRoles;
        }

        /// <summary>
        /// Obtains the database instance first if the field is still null, because this method may
        /// run before anything else has set it.
        /// </summary>
        public DataTable GetUserRole(long userCode)
        {
            if (database == null)
            {
                Database.GetInstance(ref database);
            }

            // Starts with an empty table, so callers get an empty DataTable rather than null when
            // the DataSet has no tables.
            DataTable dataTable = new DataTable();
            // Fetches every UserRoles row with the given code. A missing code yields a table with
            // no rows.
            string strSQL = "SELECT UserCode, ProjCode, Role, UserName, SequenceNo, UserEmail, TelephoneNumber, WindowsAuthentication, UserID " +
                        "FROM UserRoles " +
                        "WHERE UserCode = @userCode";

            DbParameter dbParameter = database.CreateParameter("@userCode", userCode);
            DataSet dataSet = database.ExecuteDataSet(database.CreateSqlCommand(strSQL, new DbParameter[] { dbParameter }));
            if ((dataSet != null) && (dataSet.Tables != null) && (dataSet.Tables.Count > 0))
            {
                dataTable = dataSet.Tables[0];
            }
            return dataTable;
        }

        /// <summary>
        /// Selects the user holding one numbered slot of a role in a project, for example the
        /// project's second "SPIR coordinator" (sequenceNo 2).
        /// </summary>
        public DataTable GetUserRole(string projectCode, string role, int sequenceNo)
        {
            if (database == null)
            {
                Database.GetInstance(ref database);
            }

            string strSQL = "SELECT UserCode, ProjCode, Role, UserName, SequenceNo, UserEmail, TelephoneNumber, WindowsAuthentication, UserID FROM UserRoles WHERE ProjCode = @projectCode AND Role = @role AND SequenceNo = @sequenceNo";
            DbParameter[] dbParameters = new DbParameter[]{
                database.CreateParameter ("@projectCode", projectCode),
                database.CreateParameter("@role", role),
                database.CreateParameter ("@sequenceNo", sequenceNo)};

            DataSet dataSet = database.ExecuteDataSet(database.CreateSqlCommand(strSQL, dbParameters));
            if ((dataSet != null) && (dataSet.Tables != null) && (dataSet.Tables.Count > 0))
            {
                return dataSet.Tables[0];
            }

            // Unlike the user-code overload, this one returns null instead of an empty table when
            // the DataSet has no tables.
            return null;
        }

        /// <summary>
        /// A null or empty project code returns an empty list without touching the database or
        /// creating the instance.
        /// </summary>
        public List<UserRole> GetUserRoles(string projectCode)
        {
            List<UserRole> result = new List<UserRole>();
            if (string.IsNullOrEmpty(projectCode))
            {
                return result;
            }

            if (database == null)
            {
                Database.GetInstance(ref database);
            }
            // Skips users named 'Read Only'. The column order must match what
            // GetUserRoleFromDbReader reads, with Role at ordinal 0.
            string strSQL = "SELECT Role, UserName, UserPassword, SequenceNo, UserEmail, TelephoneNumber, WindowsAuthentication, UserID FROM UserRoles WHERE ProjCode = @projectCode AND UserName <> 'Read Only'";
            DbParameter[] dbParameters = new DbParameter[]{
                database.CreateParameter ("@projectCode", projectCode)};

            try
            {
                using (DbDataReader dataReader = database.ExecuteReader(database.CreateSqlCommand(strSQL, dbParameters)))
                {
                    while (dataReader.Read())
                    {
                        // Rows with no Role value are left out of the list.
                        if (!dataReader.IsDBNull(0))
                        {
                            result.Add(GetUserRoleFromDbReader(dataReader));
                        }
                    }
                    database.CloseAndDispose(dataReader);
                }
            }
            catch (Exception exception)
            {
                // Any error, including a failure while mapping a row, is wrapped in a general
                // Exception with the original as its inner exception. No partial list is returned.
                throw new Exception("Error while reading UserRole info.", exception);
            }
            return result;
        }
        #endregion
    }
}

/*
 * Builds and runs the database commands for the MainBulk material table, the SAPLocations
 * per-plant table, the VersionCheck upload-date table and the SPILColumns table, and fills a few
 * caches and configuration singletons. Most builders return an unexecuted DbCommand that the
 * caller hands to FillDataSet or UpdateDataSet, or runs through ExecuteSAPDelete and
 * ExecuteIsSAPCheckedRemove. SAPLocations and VersionCheck rows are scoped by a RegionCode
 * parameter, while MainBulk rows are keyed by MATNR alone. All work goes through the shared
 * database field, which the configuration loaders obtain lazily when it is still null.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using Espir_Properties;
using Espir_Properties.SAPMMDescriptions;

namespace Espir_Data
{
    public partial class BaseTables
    {
        /// <summary>
        /// Replaces the cached list with a fresh one on each call, so earlier entries are dropped
        /// rather than merged. Null CleanMFRPN values are skipped, but duplicates are kept, so two
        /// materials with the same cleaned number add two entries.
        /// </summary>
        private void FillCleanManufacturerPartNumbersCache()
        {
            m_CachedCleanManufacturerPartNumbers  = new List<string>();

            using (DbDataReader reader = database.ExecuteReader(database.CreateSqlCommand("SELECT CleanMFRPN FROM MainBulk")))
            {
                while (reader.Read())
                {
                    if (!reader.IsDBNull(0))
                    {
                        m_CachedCleanManufacturerPartNumbers.Add(reader.GetString(0)); 
                    }
                }
                database.CloseAndDispose(reader);
            }
        }

        public DbCommand getSelectCommandMainBulk(string where)
        {
            // The where argument is spliced into the IN list as-is, so the caller must pass a
            // ready comma-separated list of SQL literals. An empty string produces "IN ()", which
            // SQL Server rejects as a syntax error.
            string cmdText = "SELECT * FROM " + MainBulkName + " WHERE MATNR IN (" + where + ")";

            try
            {
                DbCommand cmd; 
                cmd = database.CreateSqlCommand(cmdText);
                return (cmd);
            }
            catch
            {
                throw;
            }
        }

        public DbCommand getSelectCommandDeletedParts()
        {
            // Returns every MATNR without a filter, so the caller gets the full key set of
            // MainBulk to compare against incoming data.
            string cmdText = "SELECT MATNR FROM " + MainBulkName;

            try
            {
                DbCommand cmd;
                cmd = database.CreateSqlCommand(cmdText);
                return (cmd);
            }
            catch
            {
                throw;
            }
        }

        public DbCommand getSelectCommandDeletedSAPLocations(int regionCode)
        {
            // Concatenates MATNR and WERKS into one string aliased as MATNR, giving one combined
            // material-plant key per row next to its id. For example, material "100" at plant
            // "NL01" comes back as "100NL01". The id is what GetDeleteCommandSAPLocations later
            // expects in its IN list.
            string cmdText = string.Format("SELECT id_saplocations,MATNR+WERKS AS MATNR FROM {0} WHERE RegionCode = @RegionCode", SAPLocationsName);

            DbParameter param = database.CreateParameter("@RegionCode", regionCode);

            DbCommand cmd = database.CreateSqlCommand(cmdText, param);
            return cmd;
        }

        public DbCommand getSelectCommandSAPLocations(string whereClause, int regionCode)
        {
            // Same contract as the MainBulk select: whereClause must already be a literal list.
            // RegionCode stays a real parameter, so only rows of that region are loaded.
            string cmdText = string.Format("SELECT * FROM {0} WHERE MATNR IN ({1}) AND RegionCode = @RegionCode", SAPLocationsName, whereClause);

            DbParameter param = database.CreateParameter("@RegionCode", regionCode);

            DbCommand cmd = database.CreateSqlCommand(cmdText, param);
            return cmd;
        }

        public DbCommand getInsertCommandMainBulk()
        {
            // Definieer insertcmd
            string cmdText = "INSERT INTO " + MainBulkName + " (MATNR,MEINS,MAKTX,MFRPN,MFRNR,MATKL,MTART,CleanMFRPN) VALUES (";
            cmdText += "@MATNR,";
            cmdText += "@MEINS,";
            cmdText += "@MAKTX,";
            cmdText += "@MFRPN,";
            cmdText += "@MFRNR,";
            cmdText += "@MATKL,";
            cmdText += "@MTART,";
            cmdText += "@CLEANMFRPN)";

            // The four-argument parameters carry a type, a size and a column name, and the sizes
            // cap each string value (MATNR 18, MEINS 3, MAKTX 40 and so on). The last entry binds
            // @CLEANMFRPN to the CleanMFRPN column.
            DbParameter[] param = new DbParameter[8];
            param[0] = database.CreateParameter("@MATNR", DbType.String, 18, "MATNR");
            param[1] = database.CreateParameter("@MEINS", DbType.String, 3, "MEINS");
            param[2] = database.CreateParameter("@MAKTX", DbType.String, 40, "MAKTX");
            param[3] = database.CreateParameter("@MFRPN", DbType.String, 40, "MFRPN");
            param[4] = database.CreateParameter("@MFRNR", DbType.String, 10, "MFRNR");
            param[5] = database.CreateParameter("@MATKL", DbType.String, 9, "MATKL");
            param[6] = database.CreateParameter("@MTART", DbType.String, 4, "MTART");
            param[7] = database.CreateParameter("@CLEANMFRPN", DbType.String, 40, "CleanMFRPN");
            try
            {
                DbCommand cmd;
                cmd = database.CreateSqlCommand(cmdText, param);
                return cmd;
            }
            catch
            {
                throw;
            }
        }

        public DbCommand GetInsertCommandSAPLocations(int regionCode)
        {
            StringBuilder cmdText = new StringBuilder();
            cmdText.AppendFormat("INSERT INTO {0} (MATNR, WERKS, WAERS, VERPR, PEINH, PLIFZ, MINBE, RegionCode) ", SAPLocationsName);
            cmdText.Append(" VALUES (@MATNR, @WERKS, @WAERS, @VERPR, @PEINH, @PLIFZ, @MINBE, @RegionCode)");

            // Every parameter except @RegionCode takes its value from the row being inserted.
            // @RegionCode is fixed when the command is built, so one command instance inserts rows
            // for one region only. Numeric parameters pass size 0 because the size only matters
            // for strings.
            var param = new List<DbParameter>
                            {
                                database.CreateParameter("@MATNR", DbType.String, 18, "MATNR"),
                                database.CreateParameter("@WERKS", DbType.String, 4, "WERKS"),
                                database.CreateParameter("@WAERS", DbType.String, 5, "WAERS"),
                                database.CreateParameter("@VERPR", DbType.Double, 0, "VERPR"),
                                database.CreateParameter("@PEINH", DbType.Int32, 0, "PEINH"),
                                database.CreateParameter("@PLIFZ", DbType.Int32, 0, "PLIFZ"),
                                database.CreateParameter("@MINBE", DbType.Double, 0, "MINBE"),
                                database.CreateParameter("@RegionCode", regionCode)
                            };

            return database.CreateSqlCommand(cmdText.ToString(), param.ToArray());
        }

        /// <summary>
        /// Updates every descriptive column of a MainBulk row, matched by MATNR, so MATNR itself
        /// never changes through this command.
        /// </summary>
        public DbCommand getUpdateCommandMainBulk()
        {
            // Definieer updatecmd
            string cmdText = "UPDATE " + MainBulkName + " SET ";
            cmdText += "MEINS = @MEINS,";
            cmdText += "MAKTX = @MAKTX,";
            cmdText += "MFRPN = @MFRPN,";
            cmdText += "MFRNR = @MFRNR,";
            cmdText += "MATKL = @MATKL,";
            cmdText += "MTART = @MTART,";
            cmdText += "CLEANMFRPN = @CLEANMFRPN ";
            cmdText += "WHERE MATNR = @MATNR";

            DbParameter[] param = new DbParameter[8];
            param[0] = database.CreateParameter("@MEINS", DbType.String, 3, "MEINS");
            param[1] = database.CreateParameter("@MAKTX", DbType.String, 40, "MAKTX");
            param[2] = database.CreateParameter("@MFRPN", DbType.String, 40, "MFRPN");
            param[3] = database.CreateParameter("@MFRNR", DbType.String, 10, "MFRNR");
            param[4] = database.CreateParameter("@MATKL", DbType.String, 9, "MATKL");
            param[5] = database.CreateParameter("@MTART", DbType.String, 4, "MTART");
            param[6] = database.CreateParameter("@CLEANMFRPN", DbType.String, 40, "CleanMFRPN");
            // @MATNR is listed last, matching its position in the WHERE clause after the SET list.
            param[7] = database.CreateParameter("@MATNR", DbType.String, 18, "MATNR");

            try
            {
                DbCommand cmd;
                cmd = database.CreateSqlCommand(cmdText, param);
                return cmd;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// A SAPLocations row is identified by the triple MATNR, WERKS and RegionCode, so only the
        /// price, currency, lead-time and minimum values are rewritten. As with the insert command,
        /// the region is fixed per command instance.
        /// </summary>
        public DbCommand GetUpdateCommandSAPLocations(int regionCode)
        {
            StringBuilder cmdText = new StringBuilder();
            cmdText.AppendFormat("UPDATE {0} SET ", SAPLocationsName);
            cmdText.Append("WAERS = @WAERS,");
            cmdText.Append("VERPR = @VERPR,");
            cmdText.Append("PEINH = @PEINH,");
            cmdText.Append("PLIFZ = @PLIFZ,");
            cmdText.Append("MINBE = @MINBE ");
            cmdText.Append("WHERE MATNR = @MATNR ");
            cmdText.Append("AND WERKS = @WERKS ");
            cmdText.Append("AND RegionCode = @RegionCode");

            var param = new List<DbParameter>
                            {
                                database.CreateParameter("@WAERS", DbType.String, 5, "WAERS"),
                                database.CreateParameter("@VERPR", DbType.Double, 0, "VERPR"),
                                database.CreateParameter("@PEINH", DbType.Int32, 0, "PEINH"),
                                database.CreateParameter("@PLIFZ", DbType.Int32, 0, "PLIFZ"),
                                database.CreateParameter("@MINBE", DbType.Double, 0, "MINBE"),
                                database.CreateParameter("@MATNR", DbType.String, 18, "MATNR"),
                                database.CreateParameter("@WERKS", DbType.String, 4, "WERKS"),
                                database.CreateParameter("@RegionCode", regionCode)
                            };

            return database.CreateSqlCommand(cmdText.ToString(), param.ToArray());
        }

        /// <summary>
        /// Resets IsSapChecked to false for each SparePartID in the caller-built list. The list is
        /// spliced in as literal text, while the flag value is a parameter.
        /// </summary>
        public DbCommand getUpdateIsSAPCheckedRemove(string where)
        {
            // Definieer updatecmd
            string cmdText = "UPDATE SpirSpare set IsSapChecked = @IsChecked WHERE SparePartID IN (" + where + ")";

            DbParameter[] param = new DbParameter[1];
            param[0] = database.CreateParameter("@IsChecked", false);
            try
            {
                DbCommand cmd;
                cmd = database.CreateSqlCommand(cmdText,param);
                return cmd;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes MainBulk rows whose MATNR appears in the literal list. It has no region guard
        /// because MainBulk rows carry no region.
        /// </summary>
        public DbCommand getDeleteCommandMainBulk(string where)
        {
            // Definieer deletecmd
            string cmdText = "DELETE FROM " + MainBulkName + " WHERE MATNR IN (" + where + ")";

            try
            {
                DbCommand cmd;
                cmd = database.CreateSqlCommand(cmdText);
                return (cmd);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes by id_saplocations, the id returned by getSelectCommandDeletedSAPLocations. The
        /// extra RegionCode condition means an id from another region is left in place even if it
        /// appears in the list.
        /// </summary>
        public DbCommand GetDeleteCommandSAPLocations(string where, int regionCode)
        {
            // Definieer deletecmd
            string cmdText = string.Format("DELETE FROM {0} WHERE id_saplocations IN ({1}) AND RegionCode = @RegionCode", SAPLocationsName, where);

            DbParameter param = database.CreateParameter("@RegionCode",regionCode);

            return database.CreateSqlCommand(cmdText, param);
        }

        /// <summary>
        /// execute the command and return the affected rows.
        /// </summary>
        /// <param name="delete"></param>
        /// <returns></returns>
        public int ExecuteSAPDelete(DbCommand delete) 
        {
            // Passes through whatever row count database.ExecuteNonQuery reports for the command.
            return database.ExecuteNonQuery(delete);
        }

        /// <summary>
        /// execute the command to resolve the IsChecked value of SparePart
        /// </summary>
        /// <param name="update"></param>
        /// <returns></returns>
        public int ExecuteIsSAPCheckedRemove(DbCommand update)
        {
            return database.ExecuteNonQuery(update);
        }

        /// <summary>
        /// Reads UPLOADDATE for one file and region. When several rows match, the loop keeps the
        /// last value read.
        /// </summary>
        public DateTime GetSubmittedFileDate(string filename, int regionCode)
        {
            string cmdText = string.Format("SELECT UPLOADDATE FROM {0} WHERE FILENAME = @FILENAME AND RegionCode = @RegionCode", VersionCheckName);

            string date = string.Empty;

            var param = new List<DbParameter>
                            {
                                database.CreateParameter("@FILENAME", filename),
                                database.CreateParameter("@RegionCode", regionCode)
                            };

            DbCommand cmd = database.CreateSqlCommand(cmdText, param.ToArray());
                        
            using (DbDataReader reader = database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    // The value is turned into text here and parsed back at the end. A date column
                    // therefore round-trips through the current culture's string format.
                    date = reader[0].ToString();
                }

                database.CloseAndDispose(reader);
            }

            // No matching row, or an empty value, falls back to a fixed default date string.
            // Callers get an early date rather than an exception for files never recorded.
            if (string.IsNullOrEmpty(date))
            {
                date = "01/01/1980";
            }

            // DateTime.Parse uses the current culture. A stored string in a different format can
            // throw FormatException here.
            return DateTime.Parse(date);
        }

        /// <summary>
        /// Only updates an existing FILENAME and RegionCode row. If none exists, the statement
        /// affects nothing and InsertFileDate must be used to create it.
        /// </summary>
        public void SaveFileDate(string filename, DateTime date, int regionCode)
        {
            string cmdText = string.Format("UPDATE {0} SET UPLOADDATE = @UPLOADDATE WHERE FILENAME = @FILENAME AND RegionCode = @RegionCode", VersionCheckName);

            var param = new List<DbParameter>
                            {
                                database.CreateParameter("@UPLOADDATE", date),
                                database.CreateParameter("@FILENAME", filename),
                                database.CreateParameter("@RegionCode", regionCode),
                            };

            DbCommand cmd = database.CreateSqlCommand(cmdText, param.ToArray());
            database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Adds a new VersionCheck row. It does not check for an existing row with the same file
        /// and region, so calling it twice leaves two rows, and GetSubmittedFileDate then returns
        /// whichever is read last.
        /// </summary>
        public void InsertFileDate(string filename, DateTime date, int regionCode)
        {
            string sqlstring = string.Format("INSERT INTO {0} (UPLOADDATE, FILENAME, RegionCode) VALUES (@UPLOADDATE, @FILENAME, @RegionCode)", VersionCheckName);

            var param = new List<DbParameter>
                            {
                                database.CreateParameter("@UPLOADDATE", date),
                                database.CreateParameter("@FILENAME", filename),
                                database.CreateParameter("@RegionCode", regionCode)
                            };

            DbCommand cmd = database.CreateSqlCommand(sqlstring, param.ToArray());
            database.ExecuteNonQuery(cmd);
        }

        private int m_cachedCompanyId = -1;

        /// <summary>
        /// Groups SAPLocations by region and plant to give the material count per plant, joined to
        /// the latest upload date of that region from VersionCheck. The LEFT JOIN keeps plants
        /// whose region has no VersionCheck rows, with LoadDate null.
        /// </summary>
        public DataTable GetSapLocationsCounts(int regionCode = 0)
        {
            var query =
                "SELECT RegionName, WERKS, COUNT(MATNR) AS MatCount, MAX(UPLOADDATE) AS LoadDate, SAPLocations.RegionCode " +
                "FROM ((SAPLocations INNER JOIN Region ON SAPLocations.RegionCode = Region.RegionCode) LEFT JOIN (SELECT RegionCode, MAX(UPLOADDATE) AS UPLOADDATE FROM VersionCheck GROUP BY RegionCode) AS VersionCheck ON SAPLocations.RegionCode = VersionCheck.RegionCode)";

            // The region filter is added only for codes above 1. The default 0 and code 1 both
            // return every region. For example, regionCode 3 appends the WHERE clause and returns
            // only region 3's plants.
            if (regionCode > 1)
            {
                query += " WHERE SAPLocations.RegionCode = @RegionCode";
            }

            query += " GROUP BY RegionName, WERKS, SAPLocations.RegionCode ORDER BY RegionName ASC, WERKS ASC";

            // The parameter is created in every case. When no WHERE clause was added, the query
            // text simply does not refer to it.
            DbParameter param = database.CreateParameter("@RegionCode", regionCode);
            DbCommand cmd = database.CreateSqlCommand(query, param);
            return database.ExecuteDataSet(cmd).Tables[0];
        }

        /// <summary>
        /// Maps the seven data columns by name, source to destination. Once any mapping exists,
        /// SqlBulkCopy copies only mapped columns, so RegionCode is not copied from the source
        /// table by this mapping.
        /// </summary>
        public SqlBulkCopy GetSAPLocationsBulkCopy()
        {
            var bulkCopy = database.GetBulkCopy();

            // GetBulkCopy can return null here, and the null is passed back to the caller
            // unchanged with no mappings added.
            if (bulkCopy != null)
            {
                bulkCopy.ColumnMappings.Add("MATNR", "MATNR");
                bulkCopy.ColumnMappings.Add("WERKS", "WERKS");
                bulkCopy.ColumnMappings.Add("WAERS", "WAERS");
                bulkCopy.ColumnMappings.Add("VERPR", "VERPR");
                bulkCopy.ColumnMappings.Add("PEINH", "PEINH");
                bulkCopy.ColumnMappings.Add("PLIFZ", "PLIFZ");
                bulkCopy.ColumnMappings.Add("MINBE", "MINBE");
            }
        
            return bulkCopy;
        }

        /// <summary>
        /// Returns the bulk copy object without any column mappings, so columns are matched by
        /// SqlBulkCopy's default ordinal order.
        /// </summary>
        public SqlBulkCopy GetBulkCopy()
        {
            return database.GetBulkCopy();          
        }

        public void FillDataSet(DbCommand cmd, DataSet ds, string tableName)
        {
            // Thin pass-through so callers outside this class can fill a DataSet table with a
            // command from the builders above.
            database.FillDataSet(cmd, ds, tableName);
        }

        /// <summary>
        /// The caller supplies the three commands, typically one from each of the insert, update
        /// and delete builders in this class. The return value is whatever database.UpdateDataSet
        /// reports.
        /// </summary>
        public int UpdateDataSet(DataSet ds, string tableName, DbCommand insertCommand, DbCommand updateCommand, DbCommand deleteCommand)
        {
            // update dataset and handle any concurrency violation errors
            return database.UpdateDataSet(ds, tableName, insertCommand, updateCommand, deleteCommand);
        }

        /// <summary>
        /// Returns every SPILColumns row for one project code, in the first table of a new DataSet.
        /// </summary>
        public DataSet getSPILColumns(string projectcode)
        {
            // define strSQL
            string cmdText = "SELECT ID, ProjectCode, ColumnName, ComboboxName FROM SPILColumns WHERE ProjectCode =@ProjectCode";

            // create parameters for selectquery
            DbParameter[] param = new DbParameter[1];
            param[0] = database.CreateParameter("@ProjectCode", projectcode);

            // get data
            DataSet ds = database.ExecuteDataSet(database.CreateSqlCommand(cmdText, param));
            return ds;
        }

        /// <summary>
        /// Writes back the changes in the first table of the given DataSet, passing a select over
        /// the same four columns along with it. Any exception is swallowed and turned into a false
        /// return, with nothing logged.
        /// </summary>
        public bool SaveSPILColumns(DataSet dsSPILColumns)
        {
            // Save == true, not save == false
            bool bSave;

            // define strSQL
            string cmdText = "SELECT ID, ProjectCode, ColumnName, ComboboxName FROM SPILColumns";

            try
            {
                // Uses the overload that takes a select command instead of explicit insert, update
                // and delete commands.
                database.UpdateDataSet(dsSPILColumns, database.CreateSqlCommand(cmdText), dsSPILColumns.Tables[0].TableName);

                bSave = true;
            }
            catch
            {
                //combobox is not saved
                bSave = false;
            }
            // True means the update call returned without throwing, not that any row changed.
            return (bSave);
        }

        /// <summary>
        /// Clears columnname from spil table
        /// </summary>
        /// <param name="ColumnName"></param>
        public bool ClearSPILColumns(string ColumnName)
        {
            // define strSQL
            string cmdText = "DELETE FROM SPILColumns WHERE ColumnName =@ColumnName";
            // Starts as false and is set to true only after the delete statement has run without
            // an exception.
            bool suc = false;
            // create parameters for selectquery
            DbParameter[] param = new DbParameter[1];
            param[0] = database.CreateParameter("@ColumnName", ColumnName);
            
            try
            {
                // Removes every SPILColumns row with this column name, across all projects,
                // because the statement has no ProjectCode condition.
                database.ExecuteNonQuery(database.CreateSqlCommand(cmdText, param));

                suc = true; //when the query is exicuted succesfullyd return true
            }
            catch(Exception exception)
            {
                // On failure the exception is logged and a warning box is shown before returning
                // false. The call therefore blocks on the message box and needs a UI context.
                ExceptionLogger.LogException(exception);
                MessageBox.Show("Updating SPIL table failed. Please try again, if this problem keeps occurring then send the logfile (" + TextFileLogger.getLogFile() + ") to the E-SPIR helpdesk.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                suc = false;
            }
            return suc;
        }

        /// <summary>
        /// Clears id from spil table
        /// </summary>
        /// <param name="SPILID"></param>
        public bool ClearSPILColumnsIDs(int SPILID)
        {
            // define strSQL
            string cmdText = "DELETE FROM SPILColumns WHERE ID =@ID";
            // Starts as false and is set to true only after the delete statement has run without
            // an exception.
            bool suc = false;
            // create parameters for selectquery
            DbParameter[] param = new DbParameter[1];
            param[0] = database.CreateParameter("@ID", SPILID);
         
            try
            {
                // Deletes at most the one row with this ID. An unknown ID runs without error and
                // still returns true.
                database.ExecuteNonQuery(database.CreateSqlCommand(cmdText, param));

                suc = true; //when the query is exicuted succesfullyd return true
            }
            catch (Exception exception)
            {
                // Uses the same log-then-warn failure path as ClearSPILColumns, pointing the user
                // at the current log file.
                ExceptionLogger.LogException(exception);
                MessageBox.Show("Updating SPIL table failed. Please try again, if this problem keeps occurring then send the logfile (" + TextFileLogger.getLogFile() + ")  to the E-SPIR helpdesk.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                suc = false;
            }
            return suc;
        }

        /// <summary>
        /// Reads the stored admin password for region code 1 and reports true when the first
        /// returned row's value differs from the given default.
        /// </summary>
        public bool CentralAdminHasChangedDftPwd(string dftPassword)
        {
            //is the CA's password match with the default password stored in the source code 
            //if all is well, we should have at least one row with the default password, 
            //otherwise, there is a high chance someone has changed the password

            string cmdText = "SELECT AdminPassword FROM RegionLocalAdmins WHERE RegionCode=1";
            DbParameter ca_password = database.CreateParameter("@CADefaultPassword", dftPassword);
            DbCommand cmd = database.CreateSqlCommand( cmdText, ca_password);
            DataSet ds = database.ExecuteDataSet(cmd);
            // Only the first row is compared. Rows[0] throws when the query returns no rows, and a
            // null value becomes an empty string before the comparison.
            return ds.Tables[0].Rows[0].ItemArray[0].ToString() != dftPassword;
        }

        /// <summary>
        /// Obtains the shared database instance first if this object has none yet, because the
        /// configuration loader needs a live database. It then loads the BoM title settings for the
        /// current environment region.
        /// </summary>
        private void LoadBomTitleConfiguration()
        {
            if (database == null)
            {
                Database.GetInstance(ref database);
            }
            
            BoMTitleConfiguration.GetInstance().Load(database, ESPIR_Environment.RegionCode);
        }

        /// <summary>
        /// Uses the same lazy database setup as LoadBomTitleConfiguration, then loads the SAP MM
        /// description settings for the current environment region.
        /// </summary>
        private void LoadSAPMMDescriptionConfiguration()
        {
            if (database == null)
            {
                Database.GetInstance(ref database);
            }

            SAPMMDescriptionConfiguration.GetInstance().Load(database, ESPIR_Environment.RegionCode);
        }

        /// <summary>
        /// Without a plant code this clears every SAPLocations row of the region. With a plant
        /// code, only that plant's rows in the region are removed.
        /// </summary>
        public void DeleteSAPLocationForRegion(int regionCode, string plantCode = null)
        {
            // Clear SAPLocations for the current region's SAP Locations
            var sql = "DELETE FROM SAPLocations WHERE RegionCode = @RegionCode";

            if (plantCode != null)
            {
                sql += " AND WERKS = @PlantCode";
            }

            // Both parameters are always created. When plantCode is null, the query text has no
            // @PlantCode and that parameter is simply not referred to.
            var dbParameters = new[]
                           {
                               database.CreateParameter("@RegionCode", regionCode),
                               database.CreateParameter("@PlantCode", plantCode)
                           };

            var cmd = database.CreateSqlCommand(sql, dbParameters);

            database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Removes all upload-date rows of the region, after which GetSubmittedFileDate returns its
        /// default date for any file there.
        /// </summary>
        private void DeleteVersionCheckForRegion(int regionCode)
        {
            var param = database.CreateParameter("@RegionCode", regionCode);
            var cmd = database.CreateSqlCommand("DELETE FROM VersionCheck WHERE RegionCode = @RegionCode", param);
            database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Queries the database to get the email addresses in the specified region.
        /// </summary>
        /// <param name="regionCode"></param>
        /// <returns></returns>
        public List<string> GetUniqueEmailAddressInRegion(int regionCode)
        {
            // Runs the query against testDatabase when one is set and falls back to the shared
            // database otherwise.
            Espir_Properties.IDatabase db = testDatabase ?? database;

            var sql = new StringBuilder();
            sql.Append("SELECT DISTINCT(UserEmail) FROM UserRoles");
            sql.Append(" WHERE ProjCode IN (SELECT Projectcode");
            sql.Append(" FROM Project");
            // Region code 1 leaves the Project subquery unfiltered, so users of all projects are
            // included. Any other code limits the result to projects in that region.
            sql.Append((regionCode == 1) ? ")" : " WHERE RegionCode = @RegionCode)");

            var param = database.CreateParameter("@RegionCode", regionCode);

            var list = new List<string>();

            using (var rdr = db.ExecuteReader(db.CreateSqlCommand(sql.ToString(), param)))
            {
                while (rdr.Read())
                {
                    // The column is looked up by name on each row, so the DISTINCT expression must
                    // keep the UserEmail column name.
                    var i = rdr.GetOrdinal("UserEmail");
                    
                    if (!rdr.IsDBNull(i))
                    {
                        var email = rdr.GetString(i);
                        
                        // Null and empty emails are skipped. Because of DISTINCT, each remaining
                        // address appears once, but values differing only in case or spacing may
                        // still both appear, depending on the database collation.
                        if (!string.IsNullOrEmpty(email))
                        {
                            list.Add(email);
                        }
                    }
                }

                db.CloseAndDispose(rdr);
            }

            return list;
        }
    }

}

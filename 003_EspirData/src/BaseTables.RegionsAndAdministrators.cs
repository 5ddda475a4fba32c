/*
 * Reads and writes regions, the local administrators linked to them, and the user roles of
 * projects. Every query is built with the shared database field's CreateSqlCommand and
 * CreateParameter, then run through ExecuteDataSet, ExecuteScalar, ExecuteReader or
 * ExecuteNonQuery. Regions and administrators live in Region and LocalAdmins and are paired
 * through RegionLocalAdmins, which also holds the password. SaveRegion and DeleteRegion choose
 * which of the row-level insert and delete helpers to call from two flags. Role lookups join
 * UserRoles to Roles by matching Role text to RoleDescr, and getRoles and GetUserDescrTable keep
 * their last result in class fields for reuse.
 */
using System;
using System.Resources;
using System.Data;
using System.Data.Common;
using System.Collections;
using Espir_Properties;
using System.Text;
using System.Data.OleDb;
using Espir_Properties.SAPMMDescriptions;

namespace Espir_Data
{
    public partial class BaseTables
    {
        /// <summary>
        /// Maps the current reader row to a UserRole by column position, so the reader's columns
        /// must come in exactly this order: role description, user name, password, sequence number,
        /// email, telephone, Windows flag, user id. A DBNull text column becomes an empty string,
        /// while DBNull in the sequence number or the Windows flag becomes null.
        /// </summary>
        private UserRole GetUserRoleFromDbReader(DbDataReader myReader)
        {
            UserRole userRole = new UserRole
            {
                RoleDescription = myReader.IsDBNull(0) ? string.Empty : myReader.GetString(0),
                UserName = myReader.IsDBNull(1) ? string.Empty : myReader.GetString(1),
                Password = myReader.IsDBNull(2) ? string.Empty : myReader.GetString(2),
                SequenceNo = myReader.IsDBNull(3) ? (int?)null : myReader.GetInt32(3),
                UserEmail = myReader.IsDBNull(4) ? string.Empty : myReader.GetString(4),
                TelephoneNumber = myReader.IsDBNull(5) ? string.Empty : myReader.GetString(5),
                WindowsAuthentication = myReader.IsDBNull(6) ? (bool?)null : myReader.GetBoolean(6),
                UserID = myReader.IsDBNull(7) ? string.Empty : myReader.GetString(7)
            };

            return userRole;
        }

        /// <summary>
        /// Returns one row for each region and administrator pair. Because both joins are inner, a
        /// region with no linked administrator does not appear, and a region with two
        /// administrators appears twice.
        /// </summary>
        public DataSet getRegions()
        {
            // Fills the shared database field on first use when it has not been set yet. The same
            // guard appears in several methods below.
            if (database == null)
                Database.GetInstance(ref database);
            string evCommandText = "SELECT Region.RegionCode, Region.Regionname, LocalAdmins.AdminName, RegionLocalAdmins.AdminPassword, LocalAdmins.WindowsAuthentication, LocalAdmins.UserId, LocalAdmins.ID FROM (LocalAdmins INNER JOIN RegionLocalAdmins ON LocalAdmins.ID = RegionLocalAdmins.AdminCode) INNER JOIN Region ON RegionLocalAdmins.RegionCode = Region.RegionCode ";
            DbCommand rdCommand = database.CreateSqlCommand(evCommandText);
            return database.ExecuteDataSet(rdCommand);
        }

        /// <summary>
        /// Gets the name of an administrator linked to the given region. A null result from the
        /// scalar call becomes an empty string.
        /// </summary>
        public string getLocalAdministrator(long? regionCode)
        {
            string query = "SELECT LocalAdmins.AdminName FROM (LocalAdmins INNER JOIN RegionLocalAdmins ON LocalAdmins.ID = RegionLocalAdmins.AdminCode) INNER JOIN Region ON RegionLocalAdmins.RegionCode = Region.RegionCode WHERE RegionLocalAdmins.RegionCode = @regionCode";
            object adminName = database.ExecuteScalar(database.CreateSqlCommand(query, database.CreateParameter("@regionCode", regionCode)));
            return adminName == null ? string.Empty : adminName.ToString();
        }

        public DataSet GetLocalAdministrators()
        {
            StringBuilder sql = new StringBuilder();
            // The columns are listed explicitly so that callers can read them by name from the
            // table renamed below.
            sql.Append("SELECT LocalAdmins.ID, LocalAdmins.AdminName, RegionLocalAdmins.RegionCode, RegionLocalAdmins.AdminPassword, LocalAdmins.WindowsAuthentication, LocalAdmins.UserID");
            sql.Append(" FROM (LocalAdmins INNER JOIN RegionLocalAdmins ON LocalAdmins.ID = RegionLocalAdmins.AdminCode)");
            DbCommand rdCommand = database.CreateSqlCommand(sql.ToString());
            DataSet ds = database.ExecuteDataSet(rdCommand);
            // Renames the first table to "Admins" so that callers can address it by that name. An
            // empty result set is left as it is.
            if (ds.Tables.Count > 0)
            {
                ds.Tables[0].TableName = "Admins";
            }
            return ds;
        }

        /// <summary>
        /// Lists every region except the one whose name equals SettingsManager.CentralRegion. The
        /// name is passed as a parameter, not concatenated into the SQL.
        /// </summary>
        public DataSet getRegions2()
        {
            string evCommandText = "SELECT RegionCode, Regionname FROM Region WHERE " +
                                   " (NOT (Regionname = @RegionName))";
            DbCommand rdCommand = database.CreateSqlCommand(evCommandText,
                database.CreateParameter("@RegionName", SettingsManager.CentralRegion));
            return database.ExecuteDataSet(rdCommand);
        }

        public DataSet GetAllRegions()
        {
            if (database == null)
                Database.GetInstance(ref database);
            string evCommandText = "SELECT RegionCode, Regionname FROM Region";
            DbCommand rdCommand = database.CreateSqlCommand(evCommandText);
            DataSet ds = database.ExecuteDataSet(rdCommand);
            // The first table is renamed to "Region" only while it still has the default name
            // "Table", so a name the data layer has already given it is kept.
            if (ds.Tables.Count > 0 && ds.Tables[0].TableName == "Table")
            {
                ds.Tables[0].TableName = "Region";
            }
            return ds;
        }

        /// <summary>
        /// True when a Region row named SettingsManager.CentralRegion exists. A null data set or
        /// one with no tables counts as false.
        /// </summary>
        public bool DatabaseHasCentralAdministratorAccount()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT Regionname FROM Region WHERE Regionname = @Regionname");
            DbParameter regionname = database.CreateParameter("@Regionname", SettingsManager.CentralRegion);
            DbCommand cc = database.CreateSqlCommand(sql.ToString(), regionname);

            DataSet ds = database.ExecuteDataSet(cc);

            if (ds == null || ds.Tables.Count == 0)
            {
                return false;
            }

            return ds.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// Returns the name of the first matching region, or an empty string when no row matches.
        /// </summary>
        public string getRegionname(long RegionCode)
        {
            string evCommandText = "SELECT Regionname FROM Region WHERE RegionCode = @RegionCode";
            string returnValue = string.Empty;
            using (DbDataReader drReader = database.ExecuteReader(database.CreateSqlCommand(evCommandText, database.CreateParameter("@RegionCode", RegionCode))))
            {
                // Reads at most one row, so only the first match is used.
                if (drReader.Read())
                    returnValue = drReader[0].ToString();
                database.CloseAndDispose(drReader);
            }
            return returnValue;
        }

        /// <summary>
        /// Counts the Project rows that belong to the region. The result stays 0 if the reader
        /// returns no row.
        /// </summary>
        public long ProjCount(long RegionCode)
        {
            long retValue = 0;
            string evCommandText = "SELECT count(*) FROM Project where RegionCode = @REGCODE";
            using (DbDataReader drReader = database.ExecuteReader(database.CreateSqlCommand(evCommandText, database.CreateParameter("@REGCODE", RegionCode))))
            {
                if (drReader.Read())
                    retValue = Convert.ToInt64(drReader[0]);
                database.CloseAndDispose(drReader);
            }
            return retValue;
        }

        /// <summary>
        /// Stores one region and administrator pair taken from row 0 of the first table of ds.
        /// NewRegion and NewUser choose whether a Region row and a LocalAdmins row are inserted or
        /// whether the existing RegionCode and UserID are used. Every path ends by inserting a
        /// RegionLocalAdmins link with that row's AdminPassword. A new region also gets a default
        /// TypeIndicator row and fresh BoM title and SAP MM description configurations.
        /// </summary>
        public void SaveRegion(DataSet ds, bool NewRegion, bool NewUser, long RegionCode, long UserID)
        {
            int NewRegionCode = 0;
            string sqlString = string.Empty;

            bool windowsAuthentication;
            // A DBNull or empty WindowsAuthentication cell turns into an empty string here and is
            // taken as false, because Convert.ToBoolean would not accept it.
            if (string.IsNullOrEmpty(ds.Tables[0].Rows[0]["WindowsAuthentication"].ToString()))
            {
                windowsAuthentication = false;
            }
            else
            { 
                windowsAuthentication = Convert.ToBoolean(ds.Tables[0].Rows[0]["WindowsAuthentication"]);
            }

            // Both records already exist, so only the link between RegionCode and UserID is added.
            if (NewRegion == false && NewUser == false)
            {
                this.InsertIntoRegionLocalAdmins(RegionCode, UserID, ds.Tables[0].Rows[0]["AdminPassword"].ToString());
            }

            if (NewRegion == false)
            {
                if (NewUser == true)
                {
                    // New administrator for an existing region: insert the admin, then read its
                    // key back as MAX(ID). Despite its name, NewRegionCode holds the admin ID in
                    // this branch, and it is not read again afterwards because the later blocks
                    // need NewRegion.
                    this.InsertIntoLocalAdmins(ds, windowsAuthentication);

                    sqlString = "SELECT MAX(ID) FROM LocalAdmins";
                    // The cast unboxes the scalar, so the key column has to come back as a 32-bit
                    // integer. The just-inserted row is taken to be the one with the largest key.
                    NewRegionCode = (int)database.ExecuteScalar(database.CreateSqlCommand(sqlString));
                    this.InsertIntoRegionLocalAdmins(RegionCode, NewRegionCode, ds.Tables[0].Rows[0]["AdminPassword"].ToString());

                }
            }
            // New region for an existing administrator: insert the region, read its key back as
            // MAX(RegionCode), and link it to UserID.
            if (NewRegion == true && NewUser == false) 
            {
                this.InsertIntoRegion(ds, windowsAuthentication);

                sqlString = "SELECT MAX(RegionCode) FROM Region";
                NewRegionCode = (int)database.ExecuteScalar(database.CreateSqlCommand(sqlString));
                this.InsertIntoRegionLocalAdmins(NewRegionCode, UserID, ds.Tables[0].Rows[0]["AdminPassword"].ToString());
            }

            if (NewRegion == true)
            {
                if (NewUser == true)
                {
                    // Both are new: insert the region and the administrator, read both keys back
                    // as maximums, and link them together.
                    this.InsertIntoRegion(ds, windowsAuthentication);
                    this.InsertIntoLocalAdmins(ds, windowsAuthentication);

                    sqlString = "SELECT MAX(RegionCode) FROM Region";
                    NewRegionCode = (int)database.ExecuteScalar(database.CreateSqlCommand(sqlString));
                    sqlString = "SELECT MAX(ID) FROM LocalAdmins";
                    int AdminCode = (int)database.ExecuteScalar(database.CreateSqlCommand(sqlString));

                    this.InsertIntoRegionLocalAdmins(NewRegionCode, AdminCode, ds.Tables[0].Rows[0]["AdminPassword"].ToString());

                }
            }

            // Reads the region key again because the NewRegion branches above each set it
            // separately. With NewRegion=true and NewUser=false, for example, it is read twice and
            // gives the same value both times.
            if (NewRegion == true)
            {
                sqlString = "SELECT MAX(RegionCode) FROM Region";
                NewRegionCode = (int)database.ExecuteScalar(database.CreateSqlCommand(sqlString));
                this.InsertDefaultTypeIndicator(NewRegionCode);
            }

            // The configurations are created for the new region first and then reloaded through
            // LoadBomTitleConfiguration and LoadSAPMMDescriptionConfiguration, so the class's
            // loaded state includes the new region.
            if(NewRegion && NewRegionCode > 0)
            {
                BoMTitleConfiguration.CreateNew(database, NewRegionCode);
                LoadBomTitleConfiguration();

                SAPMMDescriptionConfiguration.CreateNew(database, NewRegionCode);
                LoadSAPMMDescriptionConfiguration();
            }
        }

        /// <summary>
        /// Inserts a TypeIndicator row for the region with '.' as both Index and Description.
        /// SaveRegion calls this once for each new region.
        /// </summary>
        private void InsertDefaultTypeIndicator(int regionCode)
        {
            DbParameter paramater = database.CreateParameter("@RegionCode", regionCode);
            DbCommand dbCmd = database.CreateSqlCommand("INSERT INTO TypeIndicator ([Index], [Description], [RegionCode]) VALUES ('.', '.', @RegionCode)", paramater);
            database.ExecuteNonQuery(dbCmd);
        }

        /// <summary>
        /// Adds one link row that pairs a region with an administrator and stores the password on
        /// that link.
        /// </summary>
        public void InsertIntoRegionLocalAdmins(long RegionCode, long AdminCode, string password)
        {
            string sqlString = string.Empty;
            sqlString = "INSERT INTO [RegionLocalAdmins] ([RegionCode], [AdminCode], [AdminPassword]) " +
                "VALUES (@RegionCode, @AdminCode, @AdminPassword) ";
            DbParameter[] sqlParameter = new DbParameter[3];
            sqlParameter[0] = database.CreateParameter("@RegionCode", RegionCode);
            sqlParameter[1] = database.CreateParameter("@AdminCode", AdminCode);
            sqlParameter[2] = database.CreateParameter("@AdminPassword", password);

            database.ExecuteNonQuery(database.CreateSqlCommand(sqlString, sqlParameter));
        }

        /// <summary>
        /// Adds the same administrator and password to each region code in the list. It returns
        /// false for a null or empty list, or as soon as any insert throws, which also ends the
        /// loop. It returns true only after every insert has run.
        /// </summary>
        public bool InsertRegionLocalAdmins(System.Collections.Generic.List<int> regionCodes, int adminCode, string password)
        {
            if (regionCodes == null || regionCodes.Count == 0)
            {
                return false;
            }

            try
            {
                foreach (var regionCode in regionCodes)
                {
                    const string sqlString = "INSERT INTO [RegionLocalAdmins] ([RegionCode], [AdminCode], [AdminPassword]) VALUES (@RegionCode, @AdminCode, @AdminPassword)";
                    // A new parameter array is built on every pass, so no parameter object is
                    // shared between commands.
                    var sqlParameter = new[]
                {
                    database.CreateParameter("@RegionCode", regionCode),
                    database.CreateParameter("@AdminCode", adminCode),
                    database.CreateParameter("@AdminPassword", password)
                };

                    database.ExecuteNonQuery(database.CreateSqlCommand(sqlString, sqlParameter));
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Inserts a LocalAdmins row from AdminName and UserID in row 0 of the first table. The
        /// Windows flag comes from the caller, which has already turned empty cells into false.
        /// </summary>
        private void InsertIntoLocalAdmins(DataSet ds, bool WindowsAuthentication)
        {
            string sqlString = string.Empty;
            sqlString = "INSERT INTO [LocalAdmins] ([AdminName], [WindowsAuthentication], [UserId]) " +
                "VALUES (@AdminName, @WindowsAuthentication, @UserID) ";
            DbParameter[] sqlParameter = new DbParameter[3];
            sqlParameter[0] = database.CreateParameter("@AdminName", ds.Tables[0].Rows[0]["AdminName"].ToString());
            sqlParameter[1] = database.CreateParameter("@WindowsAuthentication", WindowsAuthentication);
            sqlParameter[2] = database.CreateParameter("@UserID", ds.Tables[0].Rows[0]["UserID"].ToString());

            database.ExecuteNonQuery(database.CreateSqlCommand(sqlString, sqlParameter));
        }

        /// <summary>
        /// Inserts a Region row from the Regionname of row 0 together with the Windows flag. The
        /// key is not set here, and SaveRegion reads it back afterwards as MAX(RegionCode).
        /// </summary>
        private void InsertIntoRegion(DataSet ds, bool WindowsAuthentication)
        {
            string sqlString = string.Empty;
            sqlString = "INSERT INTO [Region] ([Regionname], [WindowsAuthentication]) " +
                "VALUES (@Regionname, @WindowsAuthentication) ";
            DbParameter[] sqlParameter = new DbParameter[2];
            sqlParameter[0] = database.CreateParameter("@Regionname", ds.Tables[0].Rows[0]["Regionname"].ToString());
            sqlParameter[1] = database.CreateParameter("@WindowsAuthentication", WindowsAuthentication);

            database.ExecuteNonQuery(database.CreateSqlCommand(sqlString, sqlParameter));
        }

        /// <summary>
        /// Always removes the RegionCode and AdminID link first, so neither the region nor the
        /// administrator is still referenced by it when one of them is deleted next. With both
        /// flags false, only the link goes.
        /// </summary>
        public void DeleteRegion(bool RegionCanBeDeleted, bool AdminCanBeDeleted, int RegionCode, int AdminID)
        {
            this.DeleteFromRegionLocalAdmins(RegionCode, AdminID);

            // Region kept and admin removed: only the LocalAdmins row is deleted.
            if (RegionCanBeDeleted == false)
            {
                if (AdminCanBeDeleted == true)
                    this.DeleteFromLocaLAdmins(AdminID);
            }

            // Region removed and admin kept: only the Region row is deleted.
            if (RegionCanBeDeleted == true && AdminCanBeDeleted == false)
            {
                this.DeleteFromRegion(RegionCode);
            }

            // Both removed: besides the Region and LocalAdmins rows, the region's SAP locations
            // and version check data are deleted as well. SAP locations are deleted with a null
            // second argument.
            if (RegionCanBeDeleted == true)
            {
                if (AdminCanBeDeleted == true)
                {
                    this.DeleteFromRegion(RegionCode);
                    this.DeleteFromLocaLAdmins(AdminID);
                    DeleteSAPLocationForRegion(RegionCode, null);
                    DeleteVersionCheckForRegion(RegionCode);
                }
            }
        }
        /// <summary>
        /// Deletes only the link for this exact pair. Any other links of the region or the
        /// administrator stay.
        /// </summary>
        public void DeleteFromRegionLocalAdmins(int RegionCode, int AdminID)
        {
            string sqlString = string.Empty;
            sqlString = "DELETE FROM RegionLocalAdmins WHERE RegionCode = @RegionCode AND AdminCode = @AdminID";
            DbParameter[] sqlParameter = new DbParameter[2];
            sqlParameter[0] = database.CreateParameter("@RegionCode", RegionCode);
            sqlParameter[1] = database.CreateParameter("@AdminID", AdminID);
            database.ExecuteNonQuery(database.CreateSqlCommand(sqlString, sqlParameter));
        }

        /// <summary>
        /// Deletes every link of the administrator, across all regions.
        /// </summary>
        public void DeleteFromRegionLocalAdmins(int AdminID)
        {
            string sqlString = string.Empty;
            sqlString = "DELETE FROM RegionLocalAdmins WHERE AdminCode = @AdminID";
            DbParameter[] sqlParameter = new DbParameter[]
            {
                database.CreateParameter("@AdminID", AdminID)
            };
            database.ExecuteNonQuery(database.CreateSqlCommand(sqlString, sqlParameter));
        }

        /// <summary>
        /// Deletes the administrator row by ID. Links in RegionLocalAdmins are not touched here.
        /// </summary>
        public void DeleteFromLocaLAdmins(int AdminID)
        {
            string sqlString = string.Empty;
            sqlString = "DELETE FROM LocalAdmins WHERE LocalAdmins.ID = @AdminID ";
            DbParameter[] sqlParameter = new DbParameter[1];
            sqlParameter[0] = database.CreateParameter("@AdminID", AdminID);
            database.ExecuteNonQuery(database.CreateSqlCommand(sqlString, sqlParameter));
        }

        /// <summary>
        /// Deletes the region row by code. Links in RegionLocalAdmins are not touched here.
        /// </summary>
        public void DeleteFromRegion(int RegionCode)
        {
            string sqlString = string.Empty;
            sqlString = "DELETE FROM Region WHERE RegionCode = @RegionCode ";
            DbParameter[] sqlParameter = new DbParameter[1];
            sqlParameter[0] = database.CreateParameter("@RegionCode", RegionCode);
            database.ExecuteNonQuery(database.CreateSqlCommand(sqlString, sqlParameter));
        }

        /// <summary>
        /// Applies one edited pair as three updates in a fixed order: the admin's name, Windows
        /// flag and user id by AdminCode, then the region's name by RegionCode, then the password
        /// on the link that matches both codes.
        /// </summary>
        public void EditRegions(RegionLocalAdmin regionLocalAdmin)
        {
            string sqlString = string.Empty;
            sqlString = "UPDATE LocalAdmins SET AdminName = @NewAdminName, WindowsAuthentication = @WindowsAuthentication, UserId = @UserId WHERE ID = @AdminID ";
            
            DbParameter[] sqlParameter = new DbParameter[4];
            sqlParameter[0] = database.CreateParameter("@NewAdminName", regionLocalAdmin.AdminName);
            sqlParameter[1] = database.CreateParameter("@WindowsAuthentication", regionLocalAdmin.WindowsAuthenticated);
            sqlParameter[2] = database.CreateParameter("@UserId", regionLocalAdmin.UserId);
            sqlParameter[3] = database.CreateParameter("@AdminID", regionLocalAdmin.AdminCode);

            database.ExecuteNonQuery(database.CreateSqlCommand(sqlString, sqlParameter));

            sqlString = "UPDATE Region SET Regionname = @NewRegionName WHERE RegionCode = @RegionCode ";
            
            sqlParameter = new DbParameter[2];
            sqlParameter[0] = database.CreateParameter("@NewRegionName", regionLocalAdmin.RegionName);
            sqlParameter[1] = database.CreateParameter("@RegionCode", regionLocalAdmin.RegionCode);

            database.ExecuteNonQuery(database.CreateSqlCommand(sqlString, sqlParameter));

            // The password is updated on the link, not on the admin, so the same administrator can
            // keep a different password for each region.
            sqlString = "UPDATE RegionLocalAdmins SET AdminPassword = @AdminPassword WHERE RegionCode = @RegionCode AND AdminCode = @AdminCode ";
            
            sqlParameter = new DbParameter[3];
            sqlParameter[0] = database.CreateParameter("@AdminPassword", regionLocalAdmin.Password);
            sqlParameter[1] = database.CreateParameter("@RegionCode", regionLocalAdmin.RegionCode);
            sqlParameter[2] = database.CreateParameter("@AdminCode", regionLocalAdmin.AdminCode);

            database.ExecuteNonQuery(database.CreateSqlCommand(sqlString, sqlParameter));
        }

        /// <summary>
        /// Collects the code of every region linked to the administrator, in the order the reader
        /// returns them. The list is empty when there are none.
        /// </summary>
        public System.Collections.Generic.List<int> GetRegionCodes(int adminCode)
        {
            if (database == null)
                Database.GetInstance(ref database);
            var retValue = new System.Collections.Generic.List<int>();
            string evCommandText = "SELECT RegionCode FROM RegionLocalAdmins WHERE AdminCode = @adminCode";
            DbParameter[] sqlParameter = new[] { database.CreateParameter("@adminCode", adminCode) };

            using (DbDataReader drReader = database.ExecuteReader(database.CreateSqlCommand(evCommandText, sqlParameter)))
            {
                while (drReader.Read())
                {
                    retValue.Add(Convert.ToInt32(drReader[0]));
                }
                database.CloseAndDispose(drReader);
            }

            return retValue;
        }

        /// <summary>
        /// True as soon as one link row exists for the region. Returning from inside the loop skips
        /// the explicit CloseAndDispose, but the using block still disposes the reader.
        /// </summary>
        public bool IsRegionCodeUsed(int regionCode)
        {
            if (database == null)
                Database.GetInstance(ref database);
            string evCommandText = "SELECT ID FROM RegionLocalAdmins WHERE RegionCode = @regionCode";
            DbParameter[] sqlParameter = new[] { database.CreateParameter("@regionCode", regionCode) };

            using (DbDataReader drReader = database.ExecuteReader(database.CreateSqlCommand(evCommandText, sqlParameter)))
            {
                while (drReader.Read())
                {
                    int tempRegionCode = Convert.ToInt32(drReader[0]);
                    return true;
                }
                database.CloseAndDispose(drReader);
            }

            return false;
        }

        /// <summary>
        /// Returns the name of the first LocalAdmins row with this ID, or an empty string when no
        /// row matches.
        /// </summary>
        public string GetAdminName(int adminCode)
        {
            string evCommandText = "SELECT AdminName FROM LocalAdmins WHERE ID = @ID";
            string retValue = string.Empty;
            DbParameter[] sqlParameter = new[] { database.CreateParameter("@ID", adminCode) };

            using (DbDataReader drReader = database.ExecuteReader(database.CreateSqlCommand(evCommandText, sqlParameter)))
            {
                while (drReader.Read())
                {
                    retValue = drReader[0].ToString();
                    break;
                }
                database.CloseAndDispose(drReader);
            }
            return retValue;
        }

        /// <summary>
        /// Returns the password from the first link row of the administrator. When the admin is
        /// linked to several regions with different passwords, which one comes first depends on the
        /// order of the database rows.
        /// </summary>
        public string GetAdminPassword(int adminCode)
        {
            string evCommandText = "SELECT AdminPassword FROM RegionLocalAdmins WHERE AdminCode = @AdminCode";
            string retValue = string.Empty;
            DbParameter[] sqlParameter = new[] { database.CreateParameter("@AdminCode", adminCode) };

            using (DbDataReader drReader = database.ExecuteReader(database.CreateSqlCommand(evCommandText, sqlParameter)))
            {
                while (drReader.Read())
                {
                    retValue = drReader[0].ToString();
                    break;
                }
                database.CloseAndDispose(drReader);
            }
            return retValue;
        }

        /// <summary>
        /// Collects every region code stored under the exact name. The result can hold more than
        /// one code, because nothing here stops duplicate names.
        /// </summary>
        public System.Collections.Generic.List<int> GetRegionCodesByName(string regionName)
        {
            if (database == null)
                Database.GetInstance(ref database);
            var retValue = new System.Collections.Generic.List<int>();
            string evCommandText = "SELECT RegionCode FROM Region WHERE Regionname = @regionName";
            DbParameter[] sqlParameter = new[] { database.CreateParameter("@regionName", regionName) };

            using (DbDataReader drReader = database.ExecuteReader(database.CreateSqlCommand(evCommandText, sqlParameter)))
            {
                while (drReader.Read())
                {
                    retValue.Add(Convert.ToInt32(drReader[0]));
                }
                database.CloseAndDispose(drReader);
            }

            return retValue;
        }

        /// <summary>
        /// Returns the administrators whose name matches exactly. When the data set is null or has
        /// no tables, the result is an empty table with no columns.
        /// </summary>
        public DataTable GetAdminsByName(string adminName)
        {
            if (database == null)
                Database.GetInstance(ref database);

            var retValue = new DataTable();
            string evCommandText = "SELECT ID, AdminName, WindowsAuthentication, UserId FROM LocalAdmins WHERE AdminName = @adminName";
            DbParameter[] sqlParameter = new[] { database.CreateParameter("@adminName", adminName) };

            DataSet ds = database.ExecuteDataSet(database.CreateSqlCommand(evCommandText, sqlParameter));
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
            {
                retValue = ds.Tables[0];
            }

            return retValue;
        }

        /// <summary>
        /// Loads the Roles table once and keeps it in m_Roles. Later calls return that same cached
        /// table, so changes to ROLES made after the first call are not reflected.
        /// </summary>
        public DataTable getRoles()
        {
            if (m_Roles == null)
            {
                string evCommandText = "SELECT RoleCode, RoleDescr FROM ROLES";
                m_Roles = database.ExecuteDataSet(database.CreateSqlCommand(evCommandText)).Tables[0];
            }
            return m_Roles;
        }

        /// <summary>
        /// Returns Int32.MaxValue when the user has no role row. When there are several rows, the
        /// loop keeps overwriting the value, so the last row read wins.
        /// </summary>
        public int GetRoleCode(long usercode)
        {
            if (database == null)
                Database.GetInstance(ref database);
            int Role = Int32.MaxValue;
            string evCommandText = "SELECT Roles.RoleCode FROM Roles, UserRoles WHERE Roles.RoleDescr = UserRoles.Role AND UserRoles.UserCode = @UserCode";
            using (DbDataReader myReader = database.ExecuteReader(database.CreateSqlCommand(evCommandText, database.CreateParameter("@UserCode", usercode))))
            {
                while (myReader.Read())
                {
                    Role = Convert.ToInt32(myReader[0]);
                }
                database.CloseAndDispose(myReader);
            }
            return (Role);
        }

        /// <summary>
        /// Looks up the description text of one role code with a single scalar query.
        /// </summary>
        public string getRoleDescription(long RoleCode)
        {
            string evCommandText = "SELECT RoleDescr FROM ROLES WHERE RoleCode = @RoleCode";
            DbParameter sqlParameter = database.CreateParameter("@RoleCode", RoleCode);
            return database.ExecuteScalar(database.CreateSqlCommand(evCommandText, sqlParameter)).ToString();
        }

        /// <summary>
        /// Lists all users of every project, sorted by SequenceNo, and names the first table
        /// "UserRoles" so callers can address it by that name.
        /// </summary>
        public DataSet GetUsers()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append("SELECT ProjCode, Role, UserName, UserPassword, SequenceNo, UserCode, UserEmail, TelephoneNumber, WindowsAuthentication, UserID");
            sqlCommand.Append(" FROM USERROLES");
            sqlCommand.Append(" ORDER BY SequenceNo");

            DbCommand rdCommand = database.CreateSqlCommand(sqlCommand.ToString());
            DataSet ds = database.ExecuteDataSet(rdCommand);
            if (ds.Tables.Count > 0)
            {
                ds.Tables[0].TableName = "UserRoles";
            }

            return ds;
        }

        /// <summary>
        /// Same columns and order as GetUsers, but limited to a single project code. The table
        /// keeps its default name.
        /// </summary>
        public DataSet getUserRoles(string projcode)
        {
            string evCommandText = "SELECT ProjCode, Role, UserName, UserPassword, SequenceNo, UserCode, UserEmail, TelephoneNumber, WindowsAuthentication, UserID FROM USERROLES WHERE PROJCODE =@PROJCODE ORDER BY SequenceNo";
            DbParameter sqlParameter = database.CreateParameter("@PROJCODE", projcode);
            DataSet ds = database.ExecuteDataSet(database.CreateSqlCommand(evCommandText, sqlParameter));
            return ds;
        }


        /// <summary>
        /// Returns the email of the lowest SequenceNo row for the user code, or an empty string
        /// when there is none.
        /// </summary>
        public string GetUserEmail(long UserCode)
        {
            string evCommandText = "SELECT UserEmail FROM USERROLES WHERE UserCode =@UserCode ORDER BY SequenceNo";
            string returnValue = string.Empty;

            DbParameter sqlParameter = database.CreateParameter("@UserCode", UserCode);

            using (DbDataReader drReader = database.ExecuteReader(database.CreateSqlCommand(evCommandText, sqlParameter)))
            {
                while (drReader.Read())
                {
                    returnValue = drReader[0].ToString();
                    break;
                }
                database.CloseAndDispose(drReader);
            }
            return returnValue;

        }
        /// <summary>
        /// Returns the role codes of every row in the project whose user name equals UserName,
        /// ignoring case, in SequenceNo order. UserRoleFound stays 0, so the inner check lets every
        /// such row through.
        /// </summary>
        public ArrayList getUserRoles(string projcode, string UserName)
        {
            string evCommandText = "SELECT UserRoles.UserName, Roles.RoleCode FROM UserRoles, Roles " +
                "WHERE (UserRoles.Role=Roles.RoleDescr) AND UserRoles.PROJCODE =@PROJCODE ORDER BY UserRoles.SequenceNo";
            DbParameter sqlParameter = database.CreateParameter("@PROJCODE", projcode);

            ArrayList myList = new ArrayList();

            int SequenceNo = 1;
            int UserRoleFound = 0;
            using (DbDataReader drReader = database.ExecuteReader(database.CreateSqlCommand(evCommandText, sqlParameter)))
            {
                while (drReader.Read())
                {
                    // Both sides are lowercased, so "Smith" and "SMITH" are treated as the same
                    // user.
                    if (drReader[0].ToString().ToLower() == UserName.ToLower())
                    {
                        if (UserRoleFound == 0 || UserRoleFound == SequenceNo + 1)
                        {
                            myList.Add(drReader[1]);
                        }
                    }
                    SequenceNo++;
                }
                database.CloseAndDispose(drReader);
            }
            return myList;
        }

        /// <summary>
        /// Same selection as the ArrayList overload above, but each match is returned as a row with
        /// UserName, UserCode and RoleCode, all stored as strings.
        /// </summary>
        public DataTable getdtUserRoles(string projcode, string UserName)
        {
            string evCommandText = "SELECT UserRoles.UserName, UserRoles.UserCode, Roles.RoleCode FROM UserRoles, Roles " +
                "WHERE (UserRoles.Role=Roles.RoleDescr) AND UserRoles.PROJCODE =@PROJCODE ORDER BY UserRoles.SequenceNo";
            DbParameter sqlParameter = database.CreateParameter("@PROJCODE", projcode);

            DataTable myDT = new DataTable();
            DataColumn myDC = null;
            myDC = new DataColumn();
            myDC.DataType = System.Type.GetType("System.String");
            myDC.ColumnName = "UserName";
            myDT.Columns.Add(myDC);
            myDC = new DataColumn();
            myDC.DataType = System.Type.GetType("System.String");
            myDC.ColumnName = "UserCode";
            myDT.Columns.Add(myDC);
            myDC = new DataColumn();
            myDC.DataType = System.Type.GetType("System.String");
            myDC.ColumnName = "RoleCode";
            myDT.Columns.Add(myDC);

            DataRow myDR;

            int SequenceNo = 1;
            int UserRoleFound = 0;
            using (DbDataReader drReader = database.ExecuteReader(database.CreateSqlCommand(evCommandText, sqlParameter)))
            {
                while (drReader.Read())
                {
                    if (drReader[0].ToString().ToLower() == UserName.ToLower())
                    {
                        if (UserRoleFound == 0 || UserRoleFound == SequenceNo + 1)
                        {
                            myDR = myDT.NewRow();
                            myDR["UserName"] = drReader[0].ToString();
                            myDR["UserCode"] = drReader[1].ToString();
                            myDR["RoleCode"] = drReader[2].ToString();
                            myDT.Rows.Add(myDR);
                        }
                    }
                    SequenceNo++;
                }
                database.CloseAndDispose(drReader);
            }
            return myDT;
        }

        /// <summary>
        /// Returns the role code of the user's first row in the project by SequenceNo. When the
        /// user has no row there, the default 8 is returned.
        /// </summary>
        public long getUserRoles(string projcode, long UserCode)
        {
            if (database == null)
                Database.GetInstance(ref database);

            string evCommandText = "SELECT Roles.RoleCode FROM UserRoles, Roles " +
                "WHERE (UserRoles.Role=Roles.RoleDescr) AND UserRoles.PROJCODE =@PROJCODE AND UserRoles.UserCode = @UserCode ORDER BY UserRoles.SequenceNo";

            DbParameter[] sqlParameter = new DbParameter[2];
            sqlParameter[0] = database.CreateParameter("@PROJCODE", projcode);
            sqlParameter[1] = database.CreateParameter("@UserCode", UserCode);

            long RoleCode = 8;

            using (DbDataReader drReader = database.ExecuteReader(database.CreateSqlCommand(evCommandText, sqlParameter)))
            {
                while (drReader.Read())
                {
                    RoleCode = Convert.ToInt64(drReader[0]);
                    break;
                }
                database.CloseAndDispose(drReader);
            }

            return RoleCode;
        }

        /// <summary>
        /// Finds which run of the user's role holds this user. The project's rows are walked in
        /// SequenceNo order, and each unbroken stretch of rows that carry the user's role counts as
        /// one group, numbered from 1.
        /// </summary>
        public int GetRoleGroupNumber(long userCode, string projcode)
        {
            string evCommandText = "SELECT UserCode, Role, SequenceNo FROM UserRoles WHERE ProjCode = @PROJCODE order by SequenceNo";
            DbParameter sqlParameter = database.CreateParameter("@PROJCODE", projcode);

            DataTable dt = database.ExecuteDataSet(database.CreateSqlCommand(evCommandText, sqlParameter)).Tables[0];
            ArrayList arList = new ArrayList();
            bool willFind = false;

            // The user's first row decides which role is searched for. Its Role value is read
            // through ItemArray[1] on every comparison below.
            DataRow[] dr = dt.Select("UserCode = '" + userCode + "'");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // When a run of the role begins, its lower bound is recorded: the SequenceNo of
                // the row just before it, or -1 if the run starts at the first row.
                if (dt.Rows[i]["Role"].ToString() == dr[0].ItemArray[1].ToString() && willFind == false)
                {
                    willFind = true;
                    if (i != 0)
                    {
                        arList.Add(dt.Rows[i - 1]["SequenceNo"]);
                    }
                    else
                    {
                        arList.Add(-1);
                    }
                }
                else if (dt.Rows[i]["Role"].ToString() != dr[0].ItemArray[1].ToString())
                {
                    // When a run ends, its upper bound is recorded: the SequenceNo of the first
                    // row with a different role. A run that reaches the end of the table gets no
                    // upper bound, so the list can have an odd length.
                    if (willFind == true)
                    {
                        willFind = false;
                        arList.Add(dt.Rows[i]["SequenceNo"]);
                    }

                }
            }

            // A single recorded bound means there is exactly one run and it reaches the last row,
            // so the user has to be in group 1.
            if (arList.Count == 1)
            {
                return 1;
            }
            else
            {
                int a_value = -1;
                int b_value = -1;
                int group = 1;
                // Checks each run between its two bounds, exclusive at both ends. Example: rows 1
                // A, 2 B, 3 A, 4 A (the user), 5 C give bounds [-1, 2, 2, 5]. Run 1 (-1..2) does
                // not hold the user, but run 2 (2..5) does, so 2 is returned.
                for (int i = 0; i < arList.Count; i += 2)
                {
                    a_value = Convert.ToInt32(arList[i]);
                    // An open-ended last run uses int.MaxValue as its upper bound.
                    b_value = i + 1 < arList.Count ? Convert.ToInt32(arList[i + 1]) : int.MaxValue;
                    dr = dt.Select("UserCode = '" + userCode + "' AND SequenceNo > '" + a_value + "' AND SequenceNo < '" + b_value + "'");
                    if (dr.Length > 0)
                    {
                        return group;
                    }
                    group++;
                }

                return 1;
            }
        }

        /// <summary>
        /// Sets a replacement database. Of the methods shown, only GetUserDescrTable prefers it
        /// over the regular field. A null argument throws instead of being stored.
        /// </summary>
        public void SetDatabaseForTesting(IDatabase database)
        {
            if (database == null)
            {
                throw new InvalidOperationException("The database that was set for testing was null.");
            }
            testDatabase = database;
        }

        /// <summary>
        /// Returns the role description, user code and user name of each user in the project, in
        /// SequenceNo order. The table is cached in ProjectUserData, keyed by CurrentProjectCode,
        /// so asking again for the same project returns the cached table without a query.
        /// </summary>
        public DataTable GetUserDescrTable(string projectCode)
        {
            IDatabase db = testDatabase ?? database;

            // The cached table is reused only for the same project. Its view filter is reset to
            // empty so that an earlier caller's filter does not hide rows.
            if (ProjectUserData != null && CurrentProjectCode.Equals(projectCode))
            {
                // remove any previously applied filter on the data
                ProjectUserData.DefaultView.RowFilter = string.Empty;
                return ProjectUserData;
            }
            
            ProjectUserData = new DataTable();
            // The project code is stored before the query runs. If the query fails,
            // ProjectUserData is set to null, so the next call for the same code queries again
            // instead of returning stale data.
            CurrentProjectCode = projectCode;
            
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT Roles.RoleDescr, UserRoles.UserCode, UserRoles.UserName");
            sql.Append(" FROM UserRoles, Roles");
            sql.Append(" WHERE (UserRoles.Role = Roles.RoleDescr) AND UserRoles.PROJCODE = @PROJCODE");
            sql.Append(" ORDER BY UserRoles.SequenceNo");
            DbParameter parameter = db.CreateParameter("@PROJCODE", projectCode);
            DbCommand cmd = db.CreateSqlCommand(sql.ToString(), parameter);
            DataSet ds;
            // Any exception from the query is swallowed. The cache is cleared and null is
            // returned, so callers have to handle a null table.
            try
            {
                ds = db.ExecuteDataSet(cmd);
            }
            catch
            {
                ProjectUserData = null;
                return null;
            }
            if (ds.Tables.Count == 0)
            {
                ProjectUserData = null;
                return null;
            }
            ProjectUserData = ds.Tables[0];
            // DetermineUserNumbers runs after ProjectUserData has been set to the new table, and
            // only when the query succeeded.
            DetermineUserNumbers();
            return ProjectUserData;
        }
    }
}

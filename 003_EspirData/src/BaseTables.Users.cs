/*
 * Reads and writes the user-role assignments of projects through the `database` field, and through
 * `testDatabase` where a method prefers it when set. Most queries read the UserRoles table ordered
 * by SequenceNo, which gives a project's roles their order. Several methods walk that order to
 * find the first role, the previous or next user or role, a run of one role, or a repeated block
 * of the same role. DetermineUserNumbers numbers the rows of the already loaded ProjectUserData
 * table in place. GetUniqueUserRolesInProject reads GroupStart and RoleNumber columns with the
 * same names as the ones DetermineUserNumbers adds. UserHasUserCode reads the cached UserRoles
 * table, and both SaveUserRoles overloads clear that cache after writing.
 */
#region Imports
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Windows.Forms;

using Espir_Properties;
#endregion

namespace Espir_Data
{
    /// <summary>
    /// Base variables for Database related referenced fields.
    /// </summary>
    public partial class BaseTables
    {
		/// <summary>
		/// Categorizes the user numbers of users in <see cref="ProjectUserData"/>.
		/// This results in extra columns (UserNumber, RoleNumber, GroupStart) on the DataTable after the method has been called on it.
		/// </summary>
        /// <exception cref="InvalidOperationException">When project user data has not been loaded before calling this method.</exception>
        public void DetermineUserNumbers()
        {
		    // Per-role counters that grow on every row of that role and become its UserNumber. For
		    // rows in the order Std, Std, Rev, Std, the Standardiser rows get UserNumber 1, 2 and
		    // 3.
		    int epCCount = 0;
            int stdCount = 0;
            int revCount = 0;
            int mainCount = 0;
            int pocount = 0;
            int datacount = 0;
            int spircount = 0;

            // Per-role run counters that grow only when a role begins a new run of consecutive
            // rows, and become RoleNumber. In the order Std, Std, Rev, Std, the Standardiser rows
            // get RoleNumber 1, 1 and 2, and GroupStart True, False and True.
            int epcCountTotal = 0;
            int stdCountTotal = 0;
            int revCountTotal = 0;
            int mainCountTotal = 0;
            int pocountTotal = 0;
            int datacountTotal = 0;
            int spircountTotal = 0;

            // The check comes before any column is added, so a failed call leaves the table
            // unchanged.
            if (ProjectUserData == null)
            {
                throw new InvalidOperationException("Cannot determine user numbers when project user data has not been loaded.");
            }

            // The columns are added without a type, so they hold strings ("1", "True"). Calling
            // the method a second time on the same table fails here, because a column with the
            // same name already exists.
            ProjectUserData.Columns.Add("UserNumber");
            ProjectUserData.Columns.Add("RoleNumber");
            ProjectUserData.Columns.Add("GroupStart");

            // Starting from an empty string makes the first row of a known role always begin a
            // group.
            string previousRole = string.Empty;
            foreach (DataRow row in ProjectUserData.Rows)
            {
                // Row order in ProjectUserData decides where groups start. A DBNull role becomes
                // an empty string and falls to the default case.
                string currentRole = row["RoleDescr"].ToString();
                switch (currentRole)
                {
                    // Every case below follows the same pattern: count the row, then open a new
                    // run only when the role differs from the previous row's role.
                    case "EPC Contractor":
                        epCCount++;
                        row["UserNumber"] = epCCount;
                        if (previousRole.Equals(currentRole))
                        {
                            row["GroupStart"] = false;
                        }
                        else
                        {
                            row["GroupStart"] = true;
                            epcCountTotal++;
                        }
                        row["RoleNumber"] = epcCountTotal;
                        break;

                    case "Standardiser":
                        stdCount++;
                        row["UserNumber"] = stdCount;
                        if (previousRole.Equals(currentRole))
                        {
                            row["GroupStart"] = false;
                        }
                        else
                        {
                            row["GroupStart"] = true;
                            stdCountTotal++;
                        }
                        row["RoleNumber"] = stdCountTotal;
                        break;

                    case "Review specialist":
                        revCount++;
                        row["UserNumber"] = revCount;
                        if (previousRole.Equals(currentRole))
                        {
                            row["GroupStart"] = false;
                        }
                        else
                        {
                            row["GroupStart"] = true;
                            revCountTotal++;
                        }
                        row["RoleNumber"] = revCountTotal;
                        break;
                        
                    case "Maintenance Advisor":
                        mainCount++;
                        row["UserNumber"] = mainCount;
                        if (previousRole.Equals(currentRole))
                        {
                            row["GroupStart"] = false;
                        }
                        else
                        {
                            row["GroupStart"] = true;
                            mainCountTotal++;
                        }
                        row["RoleNumber"] = mainCountTotal;
                        break;

                    case "PO Authorizer":
                        pocount++;
                        row["UserNumber"] = pocount;
                        if (previousRole.Equals(currentRole))
                        {
                            row["GroupStart"] = false;
                        }
                        else
                        {
                            row["GroupStart"] = true;
                            pocountTotal++;
                        }
                        row["RoleNumber"] = pocountTotal;
                        break;

                    case "Data upload specialist":
                        datacount++;
                        row["UserNumber"] = datacount;
                        if (previousRole.Equals(currentRole))
                        {
                            row["GroupStart"] = false;
                        }
                        else
                        {
                            row["GroupStart"] = true;
                            datacountTotal++;
                        }
                        row["RoleNumber"] = datacountTotal;
                        break;

                    case "SPIR coordinator":
                        spircount++;
                        row["UserNumber"] = spircount;
                        if (previousRole.Equals(currentRole))
                        {
                            row["GroupStart"] = false;
                        }
                        else
                        {
                            row["GroupStart"] = true;
                            spircountTotal++;
                        }
                        row["RoleNumber"] = spircountTotal;
                        break;

                    // Rows with an unlisted role keep DBNull in all three new columns.
                    default:
                        break;
                }

                // This updates for every row, including unlisted roles. A known role that follows
                // an unlisted one therefore starts a new group, even if the same known role came
                // just before the unlisted row.
                previousRole = currentRole;
            }
        }

		/// <summary>
		/// Gets the user description.
		/// </summary>
		/// <param name="projcode">The projcode.</param>
		/// <param name="UserCode">The user code.</param>
		/// <returns></returns>
        public string getUserDescr(string projcode, long UserCode)
        {
            // Joins each assignment to Roles by its description. Because rows are ordered by
            // SequenceNo and only the first is read, the result is the description of the user
            // code's lowest-sequence role, or an empty string when nothing matches.
            string SQLString = "SELECT Roles.RoleDescr FROM UserRoles, Roles WHERE (UserRoles.Role=Roles.RoleDescr) AND UserRoles.PROJCODE =@PROJCODE AND UserRoles.UserCode = @UserCode ORDER BY UserRoles.SequenceNo";
            string UserDescr = string.Empty;

            DbParameter[] parameters = new DbParameter[2];
            parameters[0] = database.CreateParameter("@PROJCODE", projcode);
            parameters[1] = database.CreateParameter("@UserCode", UserCode);

            using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand(SQLString, parameters)))
            {
                // The break means at most one row is read.
                while (dbReader.Read())
                {
                    UserDescr = dbReader[0].ToString();
                    break;
                }
                // The reader is closed through the database helper and then disposed again by the
                // using block.
                database.CloseAndDispose(dbReader);
            }

            return UserDescr;
        }

		/// <summary>
		/// Gets the user names unique.
		/// </summary>
		/// <param name="regCode">The reg code.</param>
		/// <returns></returns>
        public DataTable GetUserNamesUnique(long regCode)
        {
            // Returns one row per UserRoles entry in any project whose RegionCode matches. A user
            // with several roles or projects therefore appears several times, sorted by UserName.
            string SQLString = "SELECT ProjCode, UserCode, role, UserName, UserPassword, UserEmail, TelephoneNumber, " +
                                                                                         "WindowsAuthentication, UserID FROM UserRoles " +
                               "WHERE ProjCode IN (SELECT Projectcode FROM Project WHERE RegionCode = @REGCODE) ORDER BY UserName ASC";

             DbParameter[] parameters = new DbParameter[1];
             parameters[0] = database.CreateParameter("@REGCODE", regCode);

             DataTable UserNameDataTable = new DataTable();
             // Only the first table of the returned DataSet is used.
             UserNameDataTable = database.ExecuteDataSet(database.CreateSqlCommand(SQLString, parameters)).Tables[0];

             return UserNameDataTable;
        }

		/// <summary>
		/// Gets the max user code.
		/// </summary>
		/// <returns></returns>
        public long GetMaxUserCode()
        {
            // MAX over an empty table yields NULL, which ExecuteScalar returns as DBNull. Its
            // ToString is empty, so the method returns 0.
            string SQLString = "SELECT MAX(UserCode) FROM UserRoles";

            string MaxUserCode = database.ExecuteScalar(database.CreateSqlCommand(SQLString)).ToString();

            // Any non-empty text is parsed as a 64-bit code.
            if (MaxUserCode == string.Empty)
                return 0;
            else
                return Convert.ToInt64(MaxUserCode);
        }

		/// <summary>
		/// Gets the name of the user.
		/// </summary>
		/// <param name="projcode">The projcode.</param>
		/// <param name="UserCode">The user code.</param>
		/// <returns></returns>
        public string GetUserName(string projcode, long UserCode)
        {
            // A test database, when set, takes precedence over the normal one.
            IDatabase queryDatabase = testDatabase != null ? testDatabase : database;
            string SQLString = "SELECT UserName FROM UserRoles WHERE PROJCODE = @PROJCODE AND UserCode = @UserCode ORDER BY UserRoles.SequenceNo";
            // Returned unchanged when no row matches the project and user code.
            string UserName = "Read Only";

            DbParameter[] parameters = new DbParameter[2];
            parameters[0] = queryDatabase.CreateParameter("@PROJCODE", projcode);
            parameters[1] = queryDatabase.CreateParameter("@UserCode", UserCode);

            using (DbDataReader dbReader = queryDatabase.ExecuteReader(queryDatabase.CreateSqlCommand(SQLString, parameters)))
            {
                while (dbReader.Read())
                {
                    // Only the lowest-sequence row is read. A user code is expected to map to one
                    // name, so the ordering matters only if it doesn't.
                    UserName = dbReader[0].ToString();
                    break;
                }
                queryDatabase.CloseAndDispose(dbReader);
            }

            return UserName;
        }

		/// <summary>
		/// Gets the user codes.
		/// </summary>
		/// <param name="username">The username.</param>
		/// <param name="projcode">The projcode.</param>
		/// <returns></returns>
        public System.Collections.ArrayList GetUserCodes(string username, string projcode)
        {
            // Collects every code the named user holds in the project, in sequence order. The list
            // is empty when the user has none, and holds boxed longs.
            string SQLString = "SELECT UserCode FROM UserRoles WHERE PROJCODE =@PROJCODE AND UserName = @UserName ORDER BY UserRoles.SequenceNo";
            DbParameter[] parameters = new DbParameter[2];
            parameters[0] = database.CreateParameter("@PROJCODE", projcode);
            parameters[1] = database.CreateParameter("@UserName", username);

            System.Collections.ArrayList UserCodeArray = new System.Collections.ArrayList();
            using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand(SQLString, parameters)))
            {
                while (dbReader.Read())
                {
                    UserCodeArray.Add(Convert.ToInt64(dbReader[0]));
                }
                database.CloseAndDispose(dbReader);
            }

            return UserCodeArray;
        }

		/// <summary>
		/// Gets the user names.
		/// </summary>
		/// <returns></returns>
        public DataTable GetUserNames()
        {
            // Reads every assignment of every project, with no filter or ordering.
            string SQLString = "SELECT Role, UserName, UserCode FROM UserRoles";

            DataTable UserNameDataTable = new DataTable();
            UserNameDataTable = database.ExecuteDataSet(database.CreateSqlCommand(SQLString)).Tables[0];

            return UserNameDataTable;
        }

		/// <summary>
		/// Determines whether [has user code2] [the specified current user code].
		/// </summary>
		/// <param name="currentUserCode">The current user code.</param>
		/// <param name="userCodeToCheck">The user code to check.</param>
		/// <param name="projectCode">The project code.</param>
        /// <returns>
		///   <c>true</c> if [has user code2] [the specified current user code]; otherwise, <c>false</c>.
		/// </returns>
        public bool UserHasUserCode(long currentUserCode, long userCodeToCheck, string projectCode)
        {
            // Works on the cached UserRoles DataTable instead of querying the database, so changes
            // written since the cache was filled are not seen.
            DataRow[] dr = UserRoles.Select(string.Format("UserCode = {0}", currentUserCode));

            // Exactly one cached row must carry the current code. Zero rows, or several rows (for
            // example from more than one project), return false.
            if (dr.Length == 1)
            {
                string username = (string)dr[0]["UserName"];
                // Single quotes in the name are doubled so the value stays one string literal in
                // the DataTable filter expression.
                DataRow[] data = UserRoles.Select(String.Format("UserName = '{0}' AND ProjCode = '{1}'", username.Replace("'", "''"), projectCode));

                // The check succeeds if any code the same user name holds in the project equals
                // the code to check.
                for (int i = 0; i < data.Length; i++)
                {
                    // The unboxing cast requires the cached UserCode column to hold Int32 values;
                    // any other stored type throws InvalidCastException.
                    if (userCodeToCheck == (int)data[i]["UserCode"]) return true;
                    // The value int.MaxValue is the one UpdateUserCode logs as a move to archive.
                    // A user holding the SPIR coordinator role in the project counts as holding
                    // that code.
                    if (userCodeToCheck == int.MaxValue && (string)data[i]["Role"] == "SPIR coordinator") return true;
                }
                return false;
            }
            else
                return false;
        }

		/// <summary>
		/// Determines whether [has user code2] [the specified current user code].
		/// </summary>
		/// <param name="currentUserCode">The current user code.</param>
		/// <param name="userCodeToCheck">The user code to check.</param>
		/// <param name="projectCode">The project code.</param>
        /// <returns>
		///   <c>true</c> if [has user code2] [the specified current user code]; otherwise, <c>false</c>.
		/// </returns>
		public bool UserHasUserCode2(long currentUserCode, long userCodeToCheck, string projectCode)
		{
			// This is the same test as UserHasUserCode, but run against the database, with no
			// requirement that the current code match exactly one row.
			bool Exists = false;

			DbParameter[] parameters = new DbParameter[2];
			parameters[0] = database.CreateParameter("@UserCode", currentUserCode);
			parameters[1] = database.CreateParameter("@PROJCODE", projectCode);

			// The subquery turns the current code into a user name, so it must yield at most one
			// name. The outer query then lists that user's codes and roles in the project.
			using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand("SELECT UserCode, Role FROM UserRoles WHERE UserName = (Select UserName FROM UserRoles WHERE UserCode = @UserCode) AND PROJCODE =@PROJCODE", parameters)))
			{
				while (dbReader.Read())
				{
					// Convert.ToInt64 accepts any numeric column type, unlike the Int32 cast in
					// the cached version.
					if (userCodeToCheck == Convert.ToInt64(dbReader[0]))
					{
						Exists = true;
						break;
					}
					// Same archive rule as UserHasUserCode: the SPIR coordinator role satisfies a
					// check for int.MaxValue.
					if (dbReader[1].ToString() == "SPIR coordinator" && userCodeToCheck == int.MaxValue)
					{
						Exists = true;
						break;
					}
				}
				database.CloseAndDispose(dbReader);
			}

			return Exists;
        }

		/// <summary>
		/// Gets the user code.
		/// </summary>
		/// <param name="username">The username.</param>
		/// <param name="UserRole">The user role.</param>
		/// <param name="projcode">The projcode.</param>
		/// <param name="SequenceNo">The sequence no.</param>
		/// <param name="blnNext">if set to <c>true</c> [BLN next].</param>
		/// <returns></returns>
        public long GetUserCode(string username, string UserRole, string projcode, long SequenceNo, bool blnNext)
        {
            string SQLString = string.Empty;
            // The value -1 is returned when no matching assignment exists in the requested
            // direction.
            long UserCode = -1;
            if (blnNext)
            {
                // The forward search takes the smallest SequenceNo above the given one. For the
                // same user and role at sequences 2, 5 and 9, starting from 5 returns the code at
                // 9.
                SQLString = "SELECT UserCode FROM UserRoles WHERE PROJCODE =@PROJCODE " +
                            "AND Role = @USERROLE AND UserName = @USERNAME AND SequenceNo > @SequenceNo ORDER BY SequenceNo ASC";
            }
            else
            {
                // The backward search sorts descending, so the first row is the largest SequenceNo
                // below the given one. Starting from 5 in the same example returns the code at 2.
                SQLString = "SELECT UserCode FROM UserRoles WHERE PROJCODE =@PROJCODE " +
                            "AND Role = @USERROLE AND UserName = @USERNAME AND SequenceNo < @SequenceNo ORDER BY SequenceNo DESC";
            }

            DbParameter[] parameters = new DbParameter[4];
            parameters[0] = database.CreateParameter("@PROJCODE", projcode);
            parameters[1] = database.CreateParameter("@USERROLE", UserRole);
            parameters[2] = database.CreateParameter("@USERNAME", username);
            parameters[3] = database.CreateParameter("@SequenceNo", SequenceNo);

            using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand(SQLString, parameters)))
            {
                while (dbReader.Read())
                {
                    UserCode = Convert.ToInt64(dbReader[0]);
                    break;
                }
                database.CloseAndDispose(dbReader);
            }

            return UserCode;
        }

		/// <summary>
		/// Gets the unique user code.
		/// </summary>
		/// <param name="username">The username.</param>
		/// <param name="UserRole">The user role.</param>
		/// <param name="projcode">The projcode.</param>
		/// <param name="SequenceNo">The sequence no.</param>
		/// <returns></returns>
        public long GetUniqueUserCode(string username, string UserRole, string projcode, long SequenceNo)
        {
            string SQLString = string.Empty;
            long UserCode = -1;

            // Exact match on all four values. If several rows match, the first one the database
            // returns wins; -1 means none matched.
            SQLString = "SELECT UserCode FROM UserRoles WHERE PROJCODE =@PROJCODE " +
                        "AND Role = @USERROLE AND UserName = @USERNAME AND SequenceNo = @SequenceNo";

            DbParameter[] parameters = new DbParameter[4];
            parameters[0] = database.CreateParameter("@PROJCODE", projcode);
            parameters[1] = database.CreateParameter("@USERROLE", UserRole);
            parameters[2] = database.CreateParameter("@USERNAME", username);
            parameters[3] = database.CreateParameter("@SequenceNo", SequenceNo);

            using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand(SQLString, parameters)))
            {
                while (dbReader.Read())
                {
                    UserCode = Convert.ToInt64(dbReader[0]);
                    break;
                }
                database.CloseAndDispose(dbReader);
            }

            return UserCode;
        }

		/// <summary>
		/// Gets the unique user roles in project.
		/// </summary>
		/// <param name="projectCode">The project code.</param>
		/// <returns></returns>
        public List<string> GetUniqueUserRolesInProject(string projectCode)
        {
            List<string> UniqueRolesInProject = new List<string>();
            // The rows come from GetUserDescrTable, and only those that begin a run of a role are
            // kept.
            DataTable dt = GetUserDescrTable(projectCode);
            DataRow[] rows = dt.Select("GroupStart = true");
            for (int i = 0; i < rows.Length; i++)
            {
                // The string cast requires RoleNumber to be a string column, which the untyped
                // columns of DetermineUserNumbers are.
                string nr = (string)rows[i]["RoleNumber"];
                // The first run of a role keeps the bare description, and later runs get their
                // number appended. Two separate Standardiser runs give "Standardiser" and
                // "Standardiser2".
                UniqueRolesInProject.Add((string)rows[i]["RoleDescr"] + (nr == "1" ? string.Empty : nr));
            }
            return UniqueRolesInProject;
        }

		/// <summary>
		/// Gets the user code.
		/// </summary>
		/// <param name="username">The username.</param>
		/// <param name="UserRole">The user role.</param>
		/// <param name="projcode">The projcode.</param>
		/// <param name="SequenceNo">The sequence no.</param>
		/// <returns></returns>
        public long GetUserCode(string username, string UserRole, string projcode, long SequenceNo)
        {
            string SQLString = string.Empty;
            long UserCode = -1;
            // Behaves like the five-argument overload with blnNext set to true: the next later
            // sequence for the same project, role and user, or -1.
            SQLString = "SELECT UserCode FROM UserRoles WHERE PROJCODE =@PROJCODE " +
                        "AND Role = @USERROLE AND UserName = @USERNAME AND SequenceNo > @SequenceNo ORDER BY SequenceNo ASC";

            DbParameter[] parameters = new DbParameter[4];
            parameters[0] = database.CreateParameter("@PROJCODE", projcode);
            parameters[1] = database.CreateParameter("@USERROLE", UserRole);
            parameters[2] = database.CreateParameter("@USERNAME", username);
            parameters[3] = database.CreateParameter("@SequenceNo", SequenceNo);

            using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand(SQLString, parameters)))
            {
                while (dbReader.Read())
                {
                    UserCode = Convert.ToInt64(dbReader[0]);
                    break;
                }
                database.CloseAndDispose(dbReader);
            }

            return UserCode;
        }

		/// <summary>
		/// Updates the user code.
		/// </summary>
		/// <param name="userCode">The user code.</param>
		/// <param name="spirId">The spir id.</param>
		/// <param name="projectCode">The project code.</param>
        /// <exception cref="ArgumentOutOfRangeException">When userCode is larger then <see cref="int.MaxValue" />.</exception>
        public void UpdateUserCode(long? userCode, long spirId, string projectCode)
        {
            // A test database, when set, takes precedence here as in GetUserName.
            IDatabase updateDatabase = (testDatabase != null) ? testDatabase : database;

            // Comparisons on a null long? are false, so a null code passes both checks and goes
            // straight into the update.
            if (userCode > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException("userCode may not be larger then int.MaxValue", "userCode");
            }
            // int.MaxValue is treated as the archive code. The move is logged with a stack trace
            // before the update, and the update still runs.
            if (userCode == int.MaxValue)
            {
                TextFileLogger fileLogger = new TextFileLogger("MovedToArchive.log");
                fileLogger.LogStackTrace("Move SPIR to Archive detected.", Environment.StackTrace, string.Format("Spir ID: {0}; Project Code: {1};", spirId, projectCode));
            }
            StringBuilder cmdString = new StringBuilder();
            cmdString.Append("UPDATE Spir");
            cmdString.Append(" SET USERCODE = @UserCode");
            // Only the SPIR row with this id in this project is changed.
            cmdString.Append(" WHERE ProjectCode = @ProjectCode AND spirId = @SpirId");

            List<DbParameter> parameters = new List<DbParameter> { updateDatabase.CreateParameter("@UserCode", userCode),
                                                                   updateDatabase.CreateParameter("@ProjectCode", projectCode),
                                                                   updateDatabase.CreateParameter("@SpirId", spirId)
                                                                 };

            DbCommand dbCommand = updateDatabase.CreateSqlCommand(cmdString.ToString(), parameters);
            // A failed update is logged and reported to the user in a message box but not
            // rethrown, so the caller continues as if it had succeeded.
            try
            {
                updateDatabase.ExecuteNonQuery(dbCommand);
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(ex);
                MessageBox.Show("Adding User data to SPIRS has failed. Please try again, if this problem keeps occurring then send the logfile (" + TextFileLogger.getLogFile() + ")  to the E-SPIR helpdesk.",
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

		/// <summary>
		/// Gets the name of the user.
		/// </summary>
		/// <param name="projcode">The projcode.</param>
		/// <param name="RoleCode">The role code.</param>
		/// <returns></returns>
        public DataTable GetUserNames(string projcode, long RoleCode)
        {
            // Returns names and codes of the users holding the role with this RoleCode in the
            // project, in workflow sequence order.
            string SQLString = "SELECT UserRoles.UserName, UserRoles.UserCode FROM UserRoles, Roles WHERE (UserRoles.Role=Roles.RoleDescr) AND UserRoles.PROJCODE =@PROJCODE AND Roles.RoleCode = @RoleCode ORDER BY UserRoles.SequenceNo";

            DbParameter[] parameters = new DbParameter[2];
            parameters[0] = database.CreateParameter("@PROJCODE", projcode);
            parameters[1] = database.CreateParameter("@RoleCode", RoleCode);

            DataTable UserNameDataTable = new DataTable();
            UserNameDataTable = database.ExecuteDataSet(database.CreateSqlCommand(SQLString, parameters)).Tables[0];

            return UserNameDataTable;
        }

		/// <summary>
		/// Gets the name of the user.
		/// </summary>
		/// <param name="projcode">The projcode.</param>
		/// <param name="RoleCode">The role code.</param>
		/// <param name="DuplicateRolenr">The duplicate rolenr.</param>
		/// <param name="database">The database.</param>
		/// <returns></returns>
        public DataTable GetUserNames(string projcode, long RoleCode, int DuplicateRolenr, IDatabase database)
        {
            // The database parameter hides the class field, so every query here runs on the
            // instance passed in. All of the project's assignments are loaded, and RoleCode is
            // filtered in memory.
            string SQLString = "SELECT UserRoles.UserName, UserRoles.UserCode, UserRoles.SequenceNo, Roles.RoleCode, " +
                                "UserRoles.WindowsAuthentication, UserRoles.UserID FROM UserRoles, Roles WHERE (UserRoles.Role=Roles.RoleDescr) " +
                                "AND UserRoles.PROJCODE =@PROJCODE ORDER BY UserRoles.SequenceNo";

            DbParameter[] parameters = new DbParameter[1];
            parameters[0] = database.CreateParameter("@PROJCODE", projcode);

            DataTable UserNameDataTable = database.ExecuteDataSet(database.CreateSqlCommand(SQLString, parameters)).Tables[0];

            // Holds pairs of boundary sequence numbers, one pair per separate run of the requested
            // RoleCode. Each pair is the sequence just before the run and the sequence of the
            // first row after it.
            System.Collections.ArrayList ValueList = new System.Collections.ArrayList();

            bool FirstSeqNoSet = false;
            int i = 0;
            for (i = 0; i < UserNameDataTable.Rows.Count; i++)
            {
                // Entering a run records the previous row's SequenceNo as the lower bound, or -1
                // when the run starts at the first row.
                if (Convert.ToInt64(UserNameDataTable.Rows[i]["RoleCode"]) == RoleCode && !FirstSeqNoSet)
                {
                    FirstSeqNoSet = true;
                    if (i != 0)
                    {
                        ValueList.Add(UserNameDataTable.Rows[i - 1]["SequenceNo"]);
                    }
                    else
                    {
                        ValueList.Add(-1);
                    }
                }
                else
                    if (Convert.ToInt64(UserNameDataTable.Rows[i]["RoleCode"]) != RoleCode)
                    {
                        if (FirstSeqNoSet)
                        {
                            FirstSeqNoSet = false;
                            ValueList.Add(UserNameDataTable.Rows[i]["SequenceNo"]);
                        }
                    }
            }
            // UserNumber counts rows of the requested RoleCode across all runs, not per run. For
            // rows at sequences 2, 3 and 5 the numbers are 1, 2 and 3, so a user in the second run
            // can get 3.
            UserNameDataTable.Columns.Add("UserNumber");
            int UserNumber = 1;
            for (i = 0; i < UserNameDataTable.Rows.Count; i++)
            {
                if (Convert.ToInt64(UserNameDataTable.Rows[i]["RoleCode"]) == RoleCode)
                {
                    UserNameDataTable.Rows[i]["UserNumber"] = UserNumber;
                    UserNumber++;
                }
            }

            int SequenceNoStart = -1;
            int SequenceNoEnd = -1;

            // DuplicateRolenr is 1-based: run n uses list entries 2n-2 and 2n-1. A value below 1
            // or above the number of runs makes the list index throw.
            int DuplicateRoleIndexStart = (DuplicateRolenr * 2) - 2;

            // An odd count means the last run reaches the end of the project, so 9999 closes it.
            // Only sequences below 9999 are then selected. For rows 1 A, 2 B, 3 B, 4 A, 5 B with
            // RoleCode B, the list becomes 1, 4, 4, 9999.
            if (ValueList.Count % 2 == 1)
            {
                ValueList.Add(9999);
            }
            DataRow[] dr;
            DataTable ReturnTable = new DataTable();
            // When the RoleCode does not occur, the list is empty and an empty table with no
            // columns is returned.
            if (ValueList.Count > 0)
            {
                // In the example above, DuplicateRolenr 1 gives bounds 1 and 4 (rows 2 and 3), and
                // DuplicateRolenr 2 gives bounds 4 and 9999 (row 5).
                SequenceNoStart = Convert.ToInt32(ValueList[DuplicateRoleIndexStart]);
                SequenceNoEnd = Convert.ToInt32(ValueList[DuplicateRoleIndexStart + 1]);

                // The strict inequalities exclude the boundary rows themselves, which belong to
                // other roles.
                dr = UserNameDataTable.Select("RoleCode = '" + RoleCode + "' AND SequenceNo > '" + SequenceNoStart + "' AND SequenceNo < '" + SequenceNoEnd + "'");
                ReturnTable.Columns.Add("UserName");
                ReturnTable.Columns.Add("UserCode");
                ReturnTable.Columns.Add("UserNumber");
                ReturnTable.Columns.Add("WindowsAuthentication", typeof(bool));
                ReturnTable.Columns.Add("UserID");

                //for speed, no foreach loop
                for (i = 0; i < dr.Length; i++)
                {
                    DataRow dr2;
                    dr2 = ReturnTable.NewRow();
                    dr2["UserName"] = dr[i].ItemArray[0].ToString();
                    dr2["UserCode"] = dr[i].ItemArray[1].ToString();
                    // Index 6 is the UserNumber column added after the six selected columns.
                    // Indexes 0, 1, 4 and 5 are UserName, UserCode, WindowsAuthentication and
                    // UserID.
                    dr2["UserNumber"] = dr[i].ItemArray[6].ToString();
                    dr2["WindowsAuthentication"] = dr[i].ItemArray[4];
                    dr2["UserID"] = dr[i].ItemArray[5].ToString();

                    ReturnTable.Rows.Add(dr2);
                }
            }

            return ReturnTable;
        }

		/// <summary>
		/// Gets the name of the user.
		/// </summary>
		/// <param name="projcode">The projcode.</param>
		/// <param name="RoleDescr">The role descr.</param>
		/// <returns></returns>
        public DataTable GetUserNames(string projcode, string RoleDescr)
        {
            // Same result shape as the RoleCode overload, but the role is matched by its
            // description.
            string SQLString = "SELECT UserRoles.UserName, UserRoles.UserCode FROM UserRoles, Roles WHERE (UserRoles.Role=Roles.RoleDescr) AND UserRoles.PROJCODE =@PROJCODE AND Roles.RoleDescr = @RoleDescr ORDER BY UserRoles.SequenceNo";

            DbParameter[] parameters = new DbParameter[2];
            parameters[0] = database.CreateParameter("@PROJCODE", projcode);
            parameters[1] = database.CreateParameter("@RoleDescr", RoleDescr);
            DataTable UserNameDataTable = new DataTable();
            UserNameDataTable = database.ExecuteDataSet(database.CreateSqlCommand(SQLString, parameters)).Tables[0];

            return UserNameDataTable;
        }

		/// <summary>
		/// Gets the user roles ids.
		/// </summary>
		/// <param name="projcode">The projcode.</param>
		/// <returns></returns>
        public System.Collections.ArrayList getUserRolesIDs(string projcode)
        {
       
            // Lists the project's role codes in sequence order, collapsing consecutive repeats
            // only. Codes 3, 3, 5, 3 give 3, 5, 3.
            string SQLString = "SELECT Roles.RoleCode FROM UserRoles, Roles WHERE (UserRoles.Role=Roles.RoleDescr) AND UserRoles.PROJCODE =@PROJCODE ORDER BY SEQUENCENO";
            DbParameter parameter = database.CreateParameter("@PROJCODE", projcode);
           

            System.Collections.ArrayList UserRolesArray = new System.Collections.ArrayList();

            // The value -10 works as the starting sentinel only because it is assumed not to be a
            // real role code.
            int PreviousNumber = -10;  //only a shorthand to detect identical values above

            using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand(SQLString, parameter)))
            {
               

                while (dbReader.Read())
                {
                    if (PreviousNumber != Convert.ToInt32(dbReader[0]))
                    {
                        // The raw reader value is stored, while the comparison uses its Int32
                        // conversion.
                        UserRolesArray.Add(dbReader[0]);
                    }
                    PreviousNumber = Convert.ToInt32(dbReader[0]);
                }

                database.CloseAndDispose(dbReader);
            }
            return UserRolesArray;
        }

		/// <summary>
		/// Spirs the count.
		/// </summary>
		/// <param name="UserCode">The user code.</param>
		/// <returns></returns>
        public long SpirCount(long UserCode)
        {
            long Count = 0;

            // Counts SPIRs assigned to this user code in every project, since no project filter is
            // applied.
            string SQLString = "SELECT count(*) FROM Spir where UserCode = @USERCODE";

            DbParameter[] parameters = new DbParameter[1];
            parameters[0] = database.CreateParameter("@USERCODE", UserCode);        

            using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand(SQLString, parameters)))
            {
                 if (dbReader.Read())
                 {
                     Count = Convert.ToInt64(dbReader[0]);
                 }
                database.CloseAndDispose(dbReader);
            }

            return Count;
        }

		/// <summary>
		/// Gets the sequence no.
		/// </summary>
		/// <param name="usercode">The usercode.</param>
		/// <returns></returns>
        public long getSequenceNo(long usercode)
        {
            long SequenceNo = 0;

            // Without ORDER BY, the loop keeps whichever matching row comes last. The result is 0
            // when the code has no assignment.
            string SQLString = "SELECT SequenceNo FROM UserRoles where UserCode = @USERCODE";

            DbParameter[] parameters = new DbParameter[1];
            parameters[0] = database.CreateParameter("@USERCODE", usercode);        

            using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand(SQLString, parameters)))
            {
                 while (dbReader.Read())
                 {
                     SequenceNo = Convert.ToInt64(dbReader[0]);
                 }
                database.CloseAndDispose(dbReader);
            }

            return SequenceNo;
        }

		/// <summary>
		/// Gets the prev next user.
		/// </summary>
		/// <param name="projcode">The projcode.</param>
		/// <param name="UserRole">The user role.</param>
		/// <param name="NextUser">if set to <c>true</c> [next user].</param>
		/// <param name="SequenceNo">The sequence no.</param>
		/// <returns></returns>
        public System.Collections.ArrayList getPrevNextUser(string projcode, string UserRole, bool NextUser, long SequenceNo)
        {
            // Walks all of the project's assignments in the chosen direction. It collects the
            // names of the first consecutive run of UserRole beyond SequenceNo, passing over rows
            // of other roles before that run.
            string SQLString;
            bool UserRoleFound = false;
            if (NextUser)
            {
                SQLString = "SELECT UserName, Role, SequenceNo FROM USERROLES WHERE PROJCODE =@PROJCODE Order by SequenceNo ASC";
            }
            else
                SQLString = "SELECT UserName, Role, SequenceNo FROM USERROLES WHERE PROJCODE =@PROJCODE Order by SequenceNo DESC";

            DbParameter[] parameters = new DbParameter[1];
            parameters[0] = database.CreateParameter("@PROJCODE", projcode);        
            System.Collections.ArrayList UserNameArrayList = new System.Collections.ArrayList();

            using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand(SQLString, parameters)))
            {
                while (dbReader.Read())
                {
                    if (NextUser)
                    {
                        // Rows at or before the starting sequence are ignored. The descending
                        // branch below mirrors this with rows at or after it.
                        if (Convert.ToInt64(dbReader[2]) > SequenceNo)
                        {
                            if (dbReader[1].ToString() == UserRole)
                            {
                                UserNameArrayList.Add(dbReader[0]); //UserName
                                UserRoleFound = true;
                            }
                            else
                                if (UserRoleFound)
                                    break;
                        }
                    }
                    else
                    {
                        if (Convert.ToInt64(dbReader[2]) < SequenceNo)
                        {
                            if (dbReader[1].ToString() == UserRole)
                            {
                                UserNameArrayList.Add(dbReader[0]); //UserName
                                UserRoleFound = true;
                            }
                            else
                                if (UserRoleFound)
                                    break;
                        }
                    }
                }    
                database.CloseAndDispose(dbReader);
            }

            return UserNameArrayList;
        }

		/// <summary>
		/// Gets the prev next role.
		/// </summary>
		/// <param name="projcode">The projcode.</param>
		/// <param name="usercode">The usercode.</param>
		/// <param name="rolecode">The rolecode.</param>
		/// <param name="blnNext">if set to <c>true</c> [BLN next].</param>
		/// <returns></returns>
        public string getPrevNextRole(string projcode, long usercode, long rolecode, bool blnNext)
        {
            // Finds the sequence, name and role of the given user code under the given role code.
            // If several rows match, the last one read wins; with none, SequenceNo stays 0 and the
            // role stays empty.
            string SQLString = "Select SequenceNo, UserName, Role FROM UserRoles, Roles WHERE (UserRoles.Role=Roles.RoleDescr) AND UserRoles.PROJCODE =@PROJCODE AND UserRoles.usercode = @USERCODE AND Roles.RoleCode = @ROLECODE";

            long SequenceNo = 0;
            string UserName = string.Empty;
            string UserRole = string.Empty;

            DbParameter[] parameters = new DbParameter[3];
            parameters[0] = database.CreateParameter("@PROJCODE", projcode);
            parameters[1] = database.CreateParameter("@USERCODE", usercode);
            parameters[2] = database.CreateParameter("@ROLECODE", rolecode);        

            using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand(SQLString, parameters)))
            {
                 while (dbReader.Read())
                 {
                     SequenceNo = Convert.ToInt64(dbReader[0]);
                     UserName = dbReader[1].ToString();
                     UserRole = dbReader[2].ToString();
                 }
                database.CloseAndDispose(dbReader);
            }


            string OldUserRole = string.Empty;;
            bool UserRoleFound = false;
            if (blnNext)
            {    
                // Lists the later assignments whose role differs from the user's current role, in
                // sequence order. The branch below does the same for earlier ones.
                SQLString = "SELECT Role, UserName FROM UserRoles WHERE UserRoles.ProjCode=@PROJCODE AND UserRoles.SequenceNo>@SEQUENCENO AND (NOT(UserRoles.Role =@ROLE)) ORDER BY SequenceNo ASC";
            }
            else
                SQLString = "SELECT Role, UserName FROM UserRoles WHERE UserRoles.ProjCode=@PROJCODE AND UserRoles.SequenceNo<@SEQUENCENO AND (NOT(UserRoles.Role =@ROLE)) ORDER BY SequenceNo DESC";

            parameters = new DbParameter[3];
            parameters[0] = database.CreateParameter("@PROJCODE", projcode);
            parameters[1] = database.CreateParameter("@SEQUENCENO", SequenceNo);        
            parameters[2] = database.CreateParameter("@ROLE", UserRole);        


            using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand(SQLString, parameters)))
            {
                while (dbReader.Read())
                {
                    // Takes the first role that differs from the last candidate as the new
                    // candidate.
                    if (!UserRoleFound)
                    {    
                        if (OldUserRole != dbReader[0].ToString()) //was next role found?
                        {
                            OldUserRole = dbReader[0].ToString();
                            UserRoleFound = true;
                        }
                    }
                    // When that candidate's row belongs to the same user name (compared
                    // case-insensitively), the flag is reset so a later, different role can be
                    // chosen. For user a, with later rows 3 Rev a, 4 Rev b, 5 Maint c, the result
                    // is Maint.
                    if (OldUserRole == dbReader[0].ToString())
                    {
                        if (UserName.ToLower() == dbReader[1].ToString().ToLower())
                        {
                            UserRoleFound = false;
                        }
                    }
                }

                database.CloseAndDispose(dbReader);
            }

            // An empty string means no role qualified in that direction.
            if (!UserRoleFound)
                return string.Empty;

            return OldUserRole;

        }

		/// <summary>
		/// Gets the prev next role2.
		/// </summary>
		/// <param name="projcode">The projcode.</param>
		/// <param name="usercode">The usercode.</param>
		/// <param name="rolecode">The rolecode.</param>
		/// <param name="blnNext">if set to <c>true</c> [BLN next].</param>
		/// <returns></returns>
        public string getPrevNextRole2(string projcode, long usercode, long rolecode, bool blnNext)
        {
            // A simpler variant: it returns the first role in the chosen direction that differs
            // from the user's current one, whoever holds it.
            string SQLString = "Select SequenceNo, UserName, Role FROM UserRoles, Roles WHERE (UserRoles.Role=Roles.RoleDescr) AND UserRoles.PROJCODE =@PROJCODE AND UserRoles.usercode = @USERCODE AND Roles.RoleCode = @ROLECODE";

            long SequenceNo = 0;
            string UserRole = string.Empty;

            DbParameter[] parameters = new DbParameter[3];
            parameters[0] = database.CreateParameter("@PROJCODE", projcode);
            parameters[1] = database.CreateParameter("@USERCODE", usercode);
            parameters[2] = database.CreateParameter("@ROLECODE", rolecode);        

            using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand(SQLString, parameters)))
            {
                 while (dbReader.Read())
                 {
                     SequenceNo = Convert.ToInt64(dbReader[0]);
                     string UserName = dbReader[1].ToString();
                     UserRole = dbReader[2].ToString();
                 }
                database.CloseAndDispose(dbReader);
            }
			        
            // With no matching assignment, or one at sequence 0, moving forward returns the
            // literal "Archive". Moving backward continues and searches below 0.
            if (SequenceNo == 0)
              if (blnNext)
                return "Archive";

            string NewUserRole = string.Empty;;
            bool UserRoleFound = false;
            if (blnNext)
            {    
                SQLString = "SELECT Role, UserName, SequenceNo FROM UserRoles WHERE UserRoles.ProjCode=@PROJCODE AND UserRoles.SequenceNo>@SEQUENCENO AND (NOT(UserRoles.Role =@ROLE)) ORDER BY SequenceNo ASC";
            }
            else
                SQLString = "SELECT Role, UserName, SequenceNo FROM UserRoles WHERE UserRoles.ProjCode=@PROJCODE AND UserRoles.SequenceNo<@SEQUENCENO AND (NOT(UserRoles.Role =@ROLE)) ORDER BY SequenceNo DESC";

            parameters = new DbParameter[3];
            parameters[0] = database.CreateParameter("@PROJCODE", projcode);
            parameters[1] = database.CreateParameter("@SEQUENCENO", SequenceNo);        
            parameters[2] = database.CreateParameter("@ROLE", UserRole);        


            using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand(SQLString, parameters)))
            {
                // Rows are read to the end, but only the first one sets the result. For a user at
                // 2 Std with later rows 3 Std and 4 Rev, the query drops the Std row, so the
                // result is Rev.
                while (dbReader.Read())
                {
                    if (!UserRoleFound)
                    {    
                            NewUserRole = dbReader[0].ToString();
                            UserRoleFound = true;
                    }
                }
                
                database.CloseAndDispose(dbReader);
            }
            if (!UserRoleFound)
                return string.Empty;
            else
            {
                return NewUserRole;
            }

        }

		/// <summary>
		/// Checks the first role.
		/// </summary>
		/// <param name="UserRoleID">The user role ID.</param>
		/// <param name="projcode">The projcode.</param>
		/// <returns></returns>
        public bool CheckFirstRole(string UserRoleID, string projcode)
        {
            // The first role is compared as text, so UserRoleID must match the RoleCode's ToString
            // form exactly. A project with no assignments returns false.
            string SQLString = "Select RoleCode FROM UserRoles, Roles WHERE (UserRoles.Role=Roles.RoleDescr) AND UserRoles.PROJCODE =@PROJCODE ORDER BY UserRoles.SequenceNo";
            bool FirstRole = false;

            DbParameter[] parameters = new DbParameter[1];
            parameters[0] = database.CreateParameter("@PROJCODE", projcode);        

            using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand(SQLString, parameters)))
            {
                 // Only the first row, the lowest sequence number of the project, counts.
                 if (dbReader.Read())
                 {
                     if (UserRoleID == dbReader[0].ToString())
                     {
                         FirstRole = true;
                     }
                 }
                database.CloseAndDispose(dbReader);
            }

            return FirstRole;
        }

		/// <summary>
		/// Gets the other user roles in project.
		/// </summary>
		/// <param name="projcode">The projcode.</param>
		/// <param name="UserCode">The user code.</param>
		/// <returns></returns>
        public DataTable GetOtherUserRolesInProject(string projcode, long UserCode)
        {
            // Excludes only rows with this exact code. The same user name's other codes in the
            // project are still returned.
            string SQLString = "SELECT Role, SequenceNo, UserName FROM UserRoles WHERE ProjCode = @PROJCODE AND UserCode <> @UserCode order by SequenceNo";

            DbParameter[] parameters = new DbParameter[2];
            parameters[0] = database.CreateParameter("@PROJCODE", projcode);
            parameters[1] = database.CreateParameter("@UserCode", UserCode);

            DataTable dt = database.ExecuteDataSet(database.CreateSqlCommand(SQLString, parameters)).Tables[0];
                 
            return dt;
        }

		/// <summary>
		/// Checks the duplicate sequence no.
		/// </summary>
		/// <param name="SequenceNo">The sequence no.</param>
		/// <param name="projcode">The projcode.</param>
		/// <param name="UserCode">The user code.</param>
		/// <returns></returns>
        public bool CheckDuplicateSequenceNo(long SequenceNo, string projcode, long UserCode)
        {
            bool ReturnValue = false;
            // The caller's own row is excluded, so keeping its current sequence number is not
            // reported as a duplicate.
            string SQLString = "SELECT SequenceNo FROM UserRoles WHERE ProjCode = @PROJCODE AND UserCode <> @USERCODE order by SequenceNo";

            DbParameter[] parameters = new DbParameter[2];
            parameters[0] = database.CreateParameter("@PROJCODE", projcode);
            parameters[1] = database.CreateParameter("@USERCODE", UserCode);        

            using (DbDataReader dbReader = database.ExecuteReader(database.CreateSqlCommand(SQLString, parameters)))
            {
                 while (dbReader.Read())
                 {
                     // Any other assignment with the same number sets the flag. Reading continues
                     // afterwards, but the result cannot change back.
                     if (Convert.ToInt64(dbReader[0]) == SequenceNo)
                     {
                         ReturnValue = true;
                     }
                 }
                database.CloseAndDispose(dbReader);
            }

            return ReturnValue;
        }

		/// <summary>
		/// Saves the user roles.
		/// </summary>
		/// <param name="ds">The ds.</param>
		/// <param name="projectcode">The projectcode.</param>
		/// <returns></returns>
        public DataSet SaveUserRoles(DataSet ds, string projectcode)
        {
            // The select text lists the UserRoles columns handed to UpdateDataSet. Only the
            // DataSet's first table is written, under its own table name.
            string SQLString = "SELECT ProjCode, Role, UserName, UserPassword, SequenceNo, UserCode, UserEmail, TelephoneNumber, " +
                                                                   "WindowsAuthentication, UserID FROM USERROLES";

            database.UpdateDataSet(ds, database.CreateSqlCommand(SQLString), ds.Tables[0].TableName);
            // The cache is cleared after writing and before getUserRoles runs, so UserHasUserCode
            // no longer works from the rows as they were before the save.
            UserRoles = null; // cache variable - for speed
            return getUserRoles(projectcode);
        }

		/// <summary>
		/// Saves the user roles.
		/// </summary>
		/// <param name="ds">The ds.</param>
        public void SaveUserRoles(DataSet ds)
        {
            // Same write as the overload above but without reloading a project. The ORDER BY
            // affects only the select text given to the update.
            string SQLString = "SELECT ProjCode, Role, UserName, UserPassword, SequenceNo, UserCode, UserEmail, TelephoneNumber, " +
                                                                   "WindowsAuthentication, UserID FROM USERROLES ORDER BY SequenceNo";

            database.UpdateDataSet(ds, database.CreateSqlCommand(SQLString), ds.Tables[0].TableName);
            // Clearing the cache here stops UserHasUserCode from reading the assignments as they
            // were before the save.
            UserRoles = null; // cache variable - for speed
        }

    }
}

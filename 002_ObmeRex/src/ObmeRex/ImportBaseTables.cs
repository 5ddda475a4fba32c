/*
 * Imports base table data for a project: user roles from an XML file, merged into the project's
 * role table, and material groups and object types read from spreadsheet ranges. Each import first
 * deletes any old log next to the import file (path + ".log") and opens a new one as ActiveLog.
 * When the user must choose (replace, skip, abort), the code raises a decision event and reads the
 * answer the handler stores in it. A "to all" answer is kept in a flag so later rows in the same
 * run are not asked again. The spreadsheet imports check a header cell in row 2 and read data from
 * row 5 onward. They then compare each row with the table loaded from the database, inserting or
 * updating it and keeping that in-memory copy in step so later rows see earlier changes.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Rentetix.Loggers;
using Espir_Data;
using Espir_Properties;
using System.Linq;

#endregion

namespace ObmeRex
{
    public partial class ImportBaseTables : BaseBus
    {
        #region Variables

        /// <summary>
        /// Set to true by importMaterialTable when the user answers Cancel to an overwrite
        /// question, so the caller can tell a cancelled run from a finished one.
        /// </summary>
        public bool Cancel;
        /// <summary>
        /// Ensures the invalid-user warning dialog appears at most once for this instance; later
        /// invalid rows are only written to the log.
        /// </summary>
        private bool InvalidUserInfoMessageShown;
        /// <summary>
        /// Set by an "OKToAll" answer in AskSkipDuplicateRole; after that, HandleDuplicateRole logs
        /// duplicate roles without asking.
        /// </summary>
        private bool SkipAllDuplicateRoleInSequence;
        /// <summary>
        /// Set by a "NoToAll" answer; after that, MergeUserRoles skips every sequence-number
        /// conflict without asking and only logs it.
        /// </summary>
        private bool SkipAllDuplicateSequenceNr;
        /// <summary>
        /// Set by a "YesToAll" answer; after that, sequence-number conflicts are replaced without
        /// asking, unless SkipAllDuplicateSequenceNr is also set, which MergeUserRoles checks
        /// first.
        /// </summary>
        private bool ReplaceAllDuplicateSequenceNr;
        private long mUserRole;
        private bool mHasErrors;
        private bool SAPMMErrors;


        #region public properties

        /// <summary>
        /// Path of the current import's log, or an empty string if no import has created a log yet;
        /// it is embedded in the invalid-user warning.
        /// </summary>
        public string ActiveLogFilePath
        {
            get
            {
                if (ActiveLog == null)
                {
                    return string.Empty;
                }

                return ActiveLog.LogFilePath;
            }
        }
        #endregion

        /// <summary>
        /// Static business and data objects shared by every instance of this class; the ones not
        /// initialised here are created in the static constructor.
        /// </summary>
        private static BaseTablesBus baseTableBus = new BaseTablesBus();
        private static SpareSupplierBus spareSupplierBus;
        private static EquipmentBus equipmentBus;
        private static SPBus spBus = new SPBus();
        private static SpirBus spirBus;
        private static SpirData spirData = new SpirData();
        private static SpareSupplierData spareSupplierData = new SpareSupplierData();
        private static BaseTables baseTables = new BaseTables();
        private static SparePartBus sparepartBus;
        private static Espir_Data.SparePartData sparepartData = new SparePartData();
        private static SpareAdviceBus spareAdviceBus;
        private static EquipUnitBus equipunitbus;
        private static SpareAdviceData spareAdviceData = new SpareAdviceData();


        #endregion

        #region Constructors
        /// <summary>
        /// Runs once, when the type is first used. The culture change affects only the thread that
        /// triggers this initialisation, not threads that use the class later.
        /// </summary>
        static ImportBaseTables()
        {
            spirBus = new SpirBus();
            spareSupplierBus = new SpareSupplierBus();
            equipmentBus = new EquipmentBus();
            sparepartBus = new SparePartBus();
            spareAdviceBus = new SpareAdviceBus();
            equipunitbus = new EquipUnitBus();

            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }


        #endregion

        #region Public Methods
        #region userroles
        /// <summary>
        /// An empty list is rejected just like a null one, so no empty XML file is written; an
        /// empty path is reported as FileNotFoundException.
        /// </summary>
        public void SaveUserRolesToXml(List<UserRole> userRoles, string exportPath)
        {
            if (userRoles == null || userRoles.Count == 0)
            {
                throw new Exception("No users found.");
            }
            if (string.IsNullOrEmpty(exportPath))
            {
                throw new FileNotFoundException("File path is invalid");
            }

            XmlHelper.SerializeObject(userRoles, exportPath);
        }

        /// <summary>
        /// imports userroles from the supplied file and merges it with the userroles available in the given project.
        /// UserRoles are the Roles and users connected to a project (table baBasetables)
        /// </summary>
        /// <param name="importPath">the file we want to import</param>
        /// <param name="projectCode"> the project for which we import the roles and users</param>
        public void ImportUserRolesFromXml(string importPath, string projectCode)
        {

            // Creating the log comes first so that read errors and merge decisions can be logged.
            // Any exception, including the OperationCanceledException thrown when the user aborts,
            // leaves before SaveUserRoles. The merge changes the project DataSet in place, so the
            // same object is then saved.
            StartUserRoleImportLog(importPath);
            var userRolesToImport = XmlToUserRoles(importPath);
            var userRolesInProject = baseTableBus.getUserRoles(projectCode);
            var userRolesToSave = MergeUserRoles(userRolesInProject, userRolesToImport, projectCode);
            baseTableBus.SaveUserRoles(userRolesToSave);
            AddToActiveLog("User role info succesfully imported.");

        }

        /// <summary>
        /// Removes the log left by an earlier import of the same file before a new logger is opened
        /// at that path.
        /// </summary>
        private void StartUserRoleImportLog(string importPath)
        {
            if (File.Exists(importPath + ".log"))
            {
                File.Delete(importPath + ".log");
            }

            ActiveLog = new FileLogger(importPath + ".log");
            ActiveLog.LogMessage("Import User Roles");
        }

        /// <summary>
        /// For each imported role, in file order: invalid rows are reported and skipped. A row
        /// whose role, sequence number and user name already exist is reported and skipped. If a
        /// different user or role holds its sequence number, the row is replaced or skipped by the
        /// user's choice. Any row still left is inserted or updated. If either input is empty, the
        /// project DataSet is returned unchanged.
        /// </summary>
        private DataSet MergeUserRoles(DataSet userRolesInProject, List<UserRole> userRolesToImport, string projectCode)
        {
            if (userRolesToImport == null || userRolesToImport.Count == 0 || userRolesInProject == null || userRolesInProject.Tables == null || userRolesInProject.Tables.Count == 0)
            {
                return userRolesInProject;
            }

            foreach (var userRole in userRolesToImport)
            {
                if (!IsValidUserRole(userRole))
                {
                    HandleInvalidUser(userRole);
                    continue;
                }
                // SequenceNo.Value is safe here because IsValidUserRole rejected null sequence
                // numbers. The duplicate check runs on a sorted copy of the table, rebuilt for
                // every row, so rows inserted earlier in this loop are included.
                if (baseTableBus.CheckDuplicateUserRoles(userRole.RoleDescription, Convert.ToInt64(userRole.SequenceNo.Value), userRole.UserName, Getsortedtable(userRolesInProject.Tables[0],"SequenceNo")))
                {
                    HandleDuplicateRole(userRole);
                    //Ignore the row in the import file and move on to the next one
                    continue;
                }

                // The filter quotes the number and relies on DataTable expression conversion to
                // compare it with the column. Because inserts go into Tables[0], a sequence number
                // added by an earlier import row is found here too.
                var userWithSameSequenceNo = userRolesInProject.Tables[0].Select("SequenceNo = '" + userRole.SequenceNo.Value + "'");
                // It is a conflict only when the first row holding that number has a different
                // user name or role. Example: the import has seq 3, user "A", role "R", and the
                // project's seq 3 has user "B", so the user is asked. With user "A" and role "R"
                // on both sides, the row goes straight to an update.
                if (userWithSameSequenceNo.Length != 0 && !IsSameUser(userRole, userWithSameSequenceNo))
                {
                    if (!SkipAllDuplicateSequenceNr)
                    {
                        // With neither flag set, the user is asked; "Yes" or "YesToAll" lets
                        // execution fall through to the replace. With only
                        // ReplaceAllDuplicateSequenceNr set, the short-circuit skips the question
                        // and replaces.
                        if (!ReplaceAllDuplicateSequenceNr && !AskReplaceDuplicateSequenceNo(userRole, userWithSameSequenceNo))
                        {
                            LogSkippedDuplicateSequenceNr(userRole, userWithSameSequenceNo);
                            continue;
                        }
                    }
                    else
                    {
                        // NoToAll was chosen earlier, so the conflict is logged and the row
                        // skipped without a prompt.
                        LogSkippedDuplicateSequenceNr(userRole, userWithSameSequenceNo);
                        continue;
                    }
                }

                InsertOrUpdateUserRole(userRole, userRolesInProject, projectCode);
            }

            return userRolesInProject;
        }

        /// <summary>
        /// Setting Sort on DefaultView also leaves the source table's default view sorted. ToTable
        /// returns a new, sorted table, and the caller's table keeps its row order.
        /// </summary>
        private DataTable Getsortedtable(DataTable dt, string sortColumn)
        {
            DataView dv = dt.DefaultView;
            dv.Sort = sortColumn + " ASC";
            dt = dv.ToTable();
            return dt;
        }

        /// <summary>
        /// Reads the existing user name from column 2 and the role from column 1 of the first
        /// matching row, the same positions IsSameUser compares.
        /// </summary>
        private void LogSkippedDuplicateSequenceNr(UserRole userRole, DataRow[] userWithSameSequenceNo)
        {
            if (userRole == null || userWithSameSequenceNo == null || userWithSameSequenceNo.Length == 0)
            {
                return;
            }

            var logMessage = string.Format("There is already a user with sequence number {0}.{1}This user will therefore not be imported.{1}Existing user:{1}Username: {2}{1}Role: {3}{1}{1}Import user:{1}Username: {4}{1}Role: {5}",
                userRole.SequenceNo, Environment.NewLine, userWithSameSequenceNo[0][2].ToString(), userWithSameSequenceNo[0][1].ToString(), userRole.UserName, userRole.RoleDescription);
            AddToActiveLog(logMessage);
        }

        /// <summary>
        /// The message is logged in every case, including after the user said OK. The question is
        /// asked only until OKToAll is chosen, and a Cancel answer there may abort the whole import
        /// by exception.
        /// </summary>
        private void HandleDuplicateRole(UserRole userRole)
        {
            var logMessage = string.Format("The user '{0}' with sequence number {1} is already attached to the role '{2}'{3}This user will therefore not be imported.", userRole.UserName, userRole.SequenceNo, userRole.RoleDescription, Environment.NewLine);
            if (!SkipAllDuplicateRoleInSequence)
            {
                AskSkipDuplicateRole(logMessage);
            }
            AddToActiveLog(logMessage);
        }

        /// <summary>
        /// Only the first invalid row produces a dialog, which points to the log file; every
        /// invalid row, the first included, gets its own log entry with name, role and sequence
        /// number.
        /// </summary>
        private void HandleInvalidUser(UserRole userRole)
        {
            if (!InvalidUserInfoMessageShown)
            {
                var messageToShow = string.Format("There is invalid user info found in the import file.{0}This user info will therefore not be imported!{0}{0}See the log file for further information.{0}({1})", Environment.NewLine, ActiveLogFilePath);
                var eventArgs = new DecisionEventArgs("Import users", messageToShow, DecisionEventArgs.CYButtons.OK, DecisionEventArgs.CYIcons.Warning);
                RaiseDecisionEvent(eventArgs);
                InvalidUserInfoMessageShown = true;
            }

            var logMessage = string.Format("There is invalid user info found in the import file!{0}User info:{0}Username: {1}{0}Role: {2}{0}SequenceNo: {3}{0}", Environment.NewLine, userRole.UserName, userRole.RoleDescription, userRole.SequenceNo);
            AddToActiveLog(logMessage);
        }

        /// <summary>
        /// Walks every project row. The row with the same sequence number is overwritten entirely,
        /// name and role included. Other rows with the same user name only get their login and
        /// contact fields refreshed, keeping their role and number. Example: import seq 5, user
        /// "A", role "R2"; existing seq 1, user "A", role "R1". Row 1 gets A's new credentials, and
        /// since no row has seq 5, a new row is added.
        /// </summary>
        private void InsertOrUpdateUserRole(UserRole userRole, DataSet userRolesInProject, string projectCode)
        {
            if (userRole == null || userRolesInProject == null || userRolesInProject.Tables == null || userRolesInProject.Tables.Count == 0)
            {
                return;
            }

            var userAlreadyInXlFile = false;
            foreach (DataRow existingUser in userRolesInProject.Tables[0].Rows)
            {
                if(userRole.SequenceNo != null && Convert.ToInt32(existingUser["SequenceNo"]) == userRole.SequenceNo.Value)
                {
                    userAlreadyInXlFile = true;
                    UpdateUser(userRole, existingUser);
                    // That row was just fully rewritten, so the user-name refresh below would only
                    // repeat the same values.
                    continue;
                }
                if (existingUser["UserName"].ToString()== userRole.UserName)
                {
                    existingUser["UserID"] = userRole.UserID;
                    existingUser["UserPassword"] = userRole.PasswordDecrypted;
                    existingUser["UserEmail"] = userRole.UserEmail;
                    existingUser["TelephoneNumber"] = userRole.TelephoneNumber;
                    existingUser["WindowsAuthentication"] = userRole.WindowsAuthentication.HasValue ? userRole.WindowsAuthentication.Value : false;
                }
            }
            // No row held this sequence number, so the role is added as a new row.
            if (!userAlreadyInXlFile)
            {

                InsertUser(userRole, userRolesInProject, projectCode);
            }
        }

        /// <summary>
        /// ProjCode and SequenceNo are set only on new rows; UpdateUser fills the remaining
        /// columns. Adding the row to Tables[0] makes it visible to the checks for later import
        /// rows.
        /// </summary>
        private void InsertUser(UserRole userRole, DataSet userRolesInProject, string projectCode)
        {
            if (userRole == null || userRole.SequenceNo == null || userRolesInProject == null || userRolesInProject.Tables == null || userRolesInProject.Tables.Count == 0)
            {
                return;
            }

            var newUser = userRolesInProject.Tables[0].NewRow();
            newUser["ProjCode"] = projectCode;
            newUser["SequenceNo"] = userRole.SequenceNo.Value;
            UpdateUser(userRole, newUser);
            userRolesInProject.Tables[0].Rows.Add(newUser);
        }

        /// <summary>
        /// A null WindowsAuthentication is stored as false. Name and role are written as well, so
        /// calling this on an existing row replaces which user and role that sequence number stands
        /// for.
        /// </summary>
        private void UpdateUser(UserRole userRole, DataRow existingUser)
        {
            existingUser["UserName"] = userRole.UserName;
            existingUser["Role"] = userRole.RoleDescription;
            existingUser["UserID"] = userRole.UserID;
            existingUser["UserPassword"] = userRole.PasswordDecrypted;
            existingUser["UserEmail"] = userRole.UserEmail;
            existingUser["TelephoneNumber"] = userRole.TelephoneNumber;
            existingUser["WindowsAuthentication"] = userRole.WindowsAuthentication.HasValue ? userRole.WindowsAuthentication.Value : false;
        }

        /// <summary>
        /// Compares only the first row that matched; column 2 is the user name and column 1 the
        /// role, and both comparisons are case-sensitive.
        /// </summary>
        private bool IsSameUser(UserRole userRole, DataRow[] userWithSameSequenceNo)
        {
            if (userRole == null)
            {
                return false;
            }
            if (userWithSameSequenceNo == null || userWithSameSequenceNo.Length == 0)
            {
                return false;
            }

            return userRole.UserName.Equals(userWithSameSequenceNo[0][2].ToString()) && userRole.RoleDescription.Equals(userWithSameSequenceNo[0][1].ToString());
        }

        /// <summary>
        /// Returns true when the existing user should be replaced. An answer that matches no case,
        /// a null answer included, counts as "No" without setting any flag.
        /// </summary>
        private bool AskReplaceDuplicateSequenceNo(UserRole userRole, DataRow[] userWithSameSequenceNo)
        {
            if (userRole == null || userWithSameSequenceNo == null || userWithSameSequenceNo.Length == 0)
            {
                return false;
            }

            var message = string.Format("There is allready a user with sequence number {0}.{1}Do you want to replace this user?{1}{1}Existing user:{1}Username: {2}{1}Role: {3}{1}{1}Import user:{1}Username: {4}{1}Role: {5}",
                userRole.SequenceNo, Environment.NewLine, userWithSameSequenceNo[0][2].ToString(), userWithSameSequenceNo[0][1].ToString(), userRole.UserName, userRole.RoleDescription);
            var eventArgs = new DecisionEventArgs("Import users", message, DecisionEventArgs.CYButtons.YesNoYestoAllNoToAllCancel);
            RaiseDecisionEvent(eventArgs);

            switch ((string)eventArgs.Answer)
            {
                case "Yes":
                    {
                        return true;
                    }
                case "YesToAll":
                    {
                        ReplaceAllDuplicateSequenceNr = true;
                        return true;
                    }
                case "No":
                    {
                        return false;
                    }
                case "NoToAll":
                    {
                        SkipAllDuplicateSequenceNr = true;
                        return false;
                    }
                case "Cancel":
                    {
                        // If the user confirms the abort, the call throws and never returns here.
                        // Otherwise the same replace question is asked again, so Cancel followed
                        // by "No" is not taken as an answer.
                        AskAbortUserRoleImport();
                        return AskReplaceDuplicateSequenceNo(userRole, userWithSameSequenceNo);
                    }
            }

            return false;
        }

        /// <summary>
        /// The row is skipped whatever the answer. The only outcomes are stopping the questions
        /// (OKToAll) or a Cancel that offers to abort. If the abort is declined, the question
        /// repeats.
        /// </summary>
        private void AskSkipDuplicateRole(string message)
        {
            DecisionEventArgs eventArgs = new DecisionEventArgs("Import users", message, DecisionEventArgs.CYButtons.OKOKtoallCancel);
            RaiseDecisionEvent(eventArgs);
            switch ((string)eventArgs.Answer)
            {
                case "OKToAll":
                    {
                        SkipAllDuplicateRoleInSequence = true;

                        break;
                    }
                case "Cancel":
                    {
                        AskAbortUserRoleImport();
                        AskSkipDuplicateRole(message);

                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// On "Yes", throws OperationCanceledException after logging. The exception passes through
        /// MergeUserRoles and out of ImportUserRolesFromXml before anything is saved.
        /// </summary>
        private void AskAbortUserRoleImport()
        {
            var eventArg = new DecisionEventArgs("Import users", "Do you want to abort the import?", DecisionEventArgs.CYButtons.YesNo);
            RaiseDecisionEvent(eventArg);
            if (eventArg.Answer.ToString() == "Yes")
            {
                ActiveLog.LogMessage("Import users aborted by user.");
                throw new OperationCanceledException("Import users aborted by user.");
            }
        }

        /// <summary>
        /// A role needs a sequence number, a set WindowsAuthentication flag, a user name and a
        /// role. Windows-authenticated users also need a UserID, and all others need a password.
        /// Example: WindowsAuthentication = false with an empty password is invalid, even with a
        /// UserID.
        /// </summary>
        private bool IsValidUserRole(UserRole userRole)
        {

            if (userRole == null || userRole.SequenceNo == null || userRole.WindowsAuthentication == null || string.IsNullOrEmpty(userRole.UserName) || string.IsNullOrEmpty(userRole.RoleDescription))
            {
                return false;
            }

            if (userRole.WindowsAuthentication.Value && string.IsNullOrEmpty(userRole.UserID))
            {
                return false;
            }

            if (!userRole.WindowsAuthentication.Value && string.IsNullOrEmpty(userRole.PasswordDecrypted))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// converts a xml file to a list of userroles
        /// </summary>
        /// <param name="importPath"></param>
        /// <returns></returns>
        public List<UserRole> XmlToUserRoles(string importPath)
        {
            // Checked before the try, so a bad path reaches the caller as FileNotFoundException,
            // not wrapped.
            if (string.IsNullOrEmpty(importPath) || !File.Exists(importPath))
            {
                throw new FileNotFoundException("File path is invalid");
            }

            try
            {
                var userRoles = XmlHelper.DeserializeObject<List<UserRole>>(importPath);
                if (userRoles == null || userRoles.Count == 0)
                {
                    // This throw is inside the try, so the general catch below rewraps it as
                    // "Incorrect import file." with this exception as its inner exception.
                    throw new Exception("No users found.");
                }
                return userRoles;
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new UnauthorizedAccessException("You do not have permission to read the file.", ex);
            }
            catch (Exception ex)
            {
                throw new Exception("Incorrect import file.", ex);
            }
        }
        #endregion

        #region Material
        /// <summary>
        /// Imports material groups from the file that is pointed to by the parameter path.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public string importMaterialTable(string path)
        {
            string groupCode = string.Empty;
            string description = string.Empty;
            string orgGroupCode = string.Empty;
            string orgDescription = string.Empty;
            string messageText = string.Empty;
            string excelRow = string.Empty;

            // Decides whether a differing description is written. It is set from the user's answer
            // and stays true once "YesToAll" was chosen, since nothing resets it after that.
            bool ex = false;
            // Once true, every later row with a differing description is updated without a
            // question.
            bool updateYesToAll = false;
            // Set false by each non-matching database row and true on the match that ends the
            // inner loop, so after the loop it tells whether the code was found.
            bool groupAlreadyInDatabase = false;
            long rowsNotImported = 0;
            long readLinesFromFile = 0;
            long rowsUpdated = 0;
            long rowsImported = 0;

            // Delete old log file
            if (File.Exists(path + ".log"))
            {
                File.Delete(path + ".log");
            }

            //Start logging of error messages to file
            ActiveLog = new FileLogger(path + ".log");
            ActiveLog.LogMessage("Import Material Groups");

            ProgressEventArgs progressEventArgs = new ProgressEventArgs("", "Reading xls file...", "", 0, 0, 0, 0, true);
            RaiseProgressEvent(progressEventArgs);

            DataTable importedMaterial = ImportMaterialTableXLS(path);
            // A null table means the header check failed; ImportMaterialTableXLS has already shown
            // the user a message.
            if (importedMaterial == null)
            {
                ActiveLog.LogMessage("Wrong or corrupt file or header format");
                return ActiveLog.LogFileLocation;
            }

            DataTable originalMaterial = baseTableBus.getMaterial();

            // Duplicate removal is keyed on GroupCode, before any row is compared with the
            // database.
            importedMaterial = BOFunctions.RemoveDuplicateRows(importedMaterial, "GroupCode");

            for (int i = 0; i < importedMaterial.Rows.Count; i += 1)
            {
                progressEventArgs.Descrip1 = "Processing entries: " + Convert.ToString(i + 1) + "/" + importedMaterial.Rows.Count;
                progressEventArgs.Marque = false;
                progressEventArgs.Status1 = i + 1;
                progressEventArgs.Statusmax1 = importedMaterial.Rows.Count;
                RaiseProgressEvent(progressEventArgs);

                groupCode = importedMaterial.Rows[i]["GroupCode"].ToString().Trim();
                description = importedMaterial.Rows[i]["Description"].ToString().Trim();
                excelRow = importedMaterial.Rows[i]["ExcelRow"].ToString().Trim();

                // Accepts group codes of at most 9 characters and descriptions of 1 to 20
                // characters, both after trimming. Example: a 10-character code or a 21-character
                // description sends the row to the corrupt branch.
                if (groupCode.Length < 10 && description != string.Empty && description.Length < 21)
                {
                    for (int x = 0; x < originalMaterial.Rows.Count; x = x + 1)
                    {
                        // Database material rows are read by position: column 0 is the group code,
                        // column 1 the description.
                        orgGroupCode = originalMaterial.Rows[x][0].ToString().Trim();
                        orgDescription = originalMaterial.Rows[x][1].ToString().Trim();

                        if (orgGroupCode == groupCode)
                        {
                            groupAlreadyInDatabase = true;

                            if (originalMaterial.Rows[x][1].ToString() == string.Empty)
                            {
                                ex = true;
                            }

                            // Only a different description leads to a question. An identical one
                            // is counted neither as imported nor as updated.
                            if (orgDescription != description)
                            {
                                if (!updateYesToAll)
                                {
                                    messageText = "The following material group is already present in the database:" +
                                        Environment.NewLine + Environment.NewLine +
                                        "Material group: " + orgGroupCode + Environment.NewLine +
                                        "Current description: " + orgDescription + Environment.NewLine +
                                        "New description    : " + description + Environment.NewLine + Environment.NewLine +
                                        "Overwrite the current values with the new values?";

                                    DecisionEventArgs de = new DecisionEventArgs("Import Material", messageText, DecisionEventArgs.CYButtons.YesNoYestoAllCancel);
                                    RaiseDecisionEvent(de);

                                    switch ((string)de.Answer)
                                    {
                                        case "Yes":
                                            ex = true;
                                            updateYesToAll = false;
                                            break;
                                        case "YesToAll":
                                            ex = true;
                                            updateYesToAll = true;
                                            break;
                                        case "No":
                                            ex = false;
                                            updateYesToAll = false;
                                            break;
                                        case "Cancel":
                                            Cancel = true;
                                            return path;
                                        default:
                                            ex = false;
                                            updateYesToAll = false;
                                            break;
                                    }
                                }
                                if (ex)
                                {
                                    // The imported DataRow itself is passed to the bus, then the
                                    // in-memory database copy is changed to match.
                                    baseTableBus.UpdateMaterial(importedMaterial.Rows[i]);
                                    originalMaterial.Rows[x][1] = description;

                                    rowsUpdated = rowsUpdated + 1;
                                }
                            }
                            // Stops scanning at the first database row with this code.
                            break;
                        }
                        else
                        {
                            groupAlreadyInDatabase = false;
                        }
                    }

                    // The groupcode does not exist in the database
                    // New groupcode with description
                    if (!groupAlreadyInDatabase)
                    {
                        // The new code is added to the in-memory copy as well, so any later row
                        // with the same code is treated as existing.
                        baseTableBus.InsertMaterial(importedMaterial.Rows[i]);
                        rowsImported = rowsImported + 1;
                        DataRow newRow = originalMaterial.NewRow();
                        newRow[0] = groupCode;
                        newRow[1] = description;
                        originalMaterial.Rows.Add(newRow);
                        groupAlreadyInDatabase = false;
                    }
                }
                else
                {
                    // Only one length problem is logged, the code taking precedence. An empty
                    // description fails neither length test, so it is counted and shown but gets
                    // no log line.
                    if (groupCode.Length >= 10)
                    {
                        ActiveLog.LogMessage("Length Groupcode in row " + excelRow + " > 9 (Groupcode = " + groupCode + ")");
                    }
                    else if (description.Length >= 21)
                    {
                        ActiveLog.LogMessage("Length Description in row " + excelRow + " > 20 (Description = " + description + ")");
                    }
                    // Each corrupt row raises its own OK dialog, so a file with many bad rows
                    // produces many prompts.
                    messageText = "Row " + excelRow + " in import file is corrupt.";
                    DecisionEventArgs de = new DecisionEventArgs("Import file corrupt", messageText, DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(de);
                    rowsNotImported = rowsNotImported + 1;

                }
                // Counts every row processed after duplicate removal, whether it was imported,
                // updated, unchanged or rejected.
                readLinesFromFile = readLinesFromFile + 1;
            }

            ActiveLog.LogMessage("Import Material Groups imported correctly");
            originalMaterial.Dispose();
            importedMaterial.Dispose();

            messageText = "Material import completed." + Environment.NewLine + Environment.NewLine +
                "Rows read from file:      " + readLinesFromFile + Environment.NewLine +
                "Rows imported: " + rowsImported + Environment.NewLine +
                "Rows updated:  " + rowsUpdated + Environment.NewLine +
                "Not Imported:  " + rowsNotImported;
            DecisionEventArgs e = new DecisionEventArgs("Import Material", messageText, DecisionEventArgs.CYButtons.OK);
            RaiseDecisionEvent(e);

            return ActiveLog.LogFileLocation;
        }

        /// <summary>
        /// Copies the values from a material xls worksheet into a DataTable.
        /// </summary>
        /// <param name="path">Full path to xls worksheet</param>
        /// <returns>The material DateTable after imoprt of xls worksheet</returns>
        private DataTable ImportMaterialTableXLS(string path)
        {
            DataTable matTable;

            Array oRng = ExcelScanSpreadsheets(path);

            try
            {
                if (oRng.GetValue(2, 1).ToString().Trim().ToLowerInvariant() != "prod/serv code")
                {
                    DecisionEventArgs dea = new DecisionEventArgs("Import material groups", "Wrong or corrupt file or header format. Expecting 'prod/serv code'.", DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(dea);
                    return null;
                }
            }
            catch
            {
                DecisionEventArgs dea = new DecisionEventArgs("Import material groups", "Wrong or corrupt file or header format. Expecting 'prod/serv code'.", DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(dea);
                return null;
            }

            matTable = new DataTable();
            matTable.Columns.Add("GroupCode");
            matTable.Columns.Add("Description");
            matTable.Columns.Add("ExcelRow", typeof(int));

            // Data starts at row 5; column 1 holds the group code and column 2 the description.
            // Rows where either cell is empty are skipped but do not end the scan.
            int row = 5;
            int colGroupCode = 1;
            int colDescription = 2;

            int count = 0;
            // The loop runs up to the row count reported by dimension 0 of the range array.
            // ExcelRow keeps each sheet row number for later messages.
            int rowLength = oRng.GetLength(0);

            try
            {
                while (rowLength >= row)
                {
                    if (oRng.GetValue(row, colGroupCode) != null && oRng.GetValue(row, colDescription) != null)
                    {
                        // Values are stored untrimmed. importMaterialTable trims its own copies
                        // for the checks but passes this row unchanged to InsertMaterial and
                        // UpdateMaterial.
                        string groupCode = oRng.GetValue(row, colGroupCode).ToString();
                        string description = oRng.GetValue(row, colDescription).ToString();

                        DataRow newRow = matTable.NewRow();
                        newRow["GroupCode"] = groupCode;
                        newRow["Description"] = description;
                        newRow["ExcelRow"] = row;

                        matTable.Rows.Add(newRow);
                    }

                    count = count + 1;
                    // Equivalent to moving one row down, since count grows by one per pass.
                    row = 5 + count;
                }
            }
            catch
            {
                throw;
            }

            return matTable;
        }


        #endregion

        #region ObjectType

        /// <summary>
        /// Imports object types from the file that is pointed to by the parameter path.
        /// </summary>
        /// <param name="path">The full path to the file to be imported.</param>
        /// <returns>The location of the log file regarding the import process</returns>
        public string ImportObjectType(string path)
        {
            string objecttype = string.Empty;
            string objecttypedesc = string.Empty;
            string orgobjecttype = string.Empty;
            string orgobjecttypedesc = string.Empty;
            string messageText = string.Empty;
            bool objectexist = false;

            #region Define update datatable
            // Each row holds a question text and an Update flag, plus the object type and both
            // descriptions needed to apply the change afterwards. The three data columns are
            // marked MappingType.Hidden.
            DataTable updatetable = new DataTable();

            updatetable.TableName = "ObjectDescriptions";
            updatetable.Columns.Add("Question", string.Empty.GetType());
            updatetable.Columns.Add("Objecttype", string.Empty.GetType());
            updatetable.Columns["Objecttype"].ColumnMapping = MappingType.Hidden;
            updatetable.Columns.Add("Origobjecttypedesc", string.Empty.GetType());
            updatetable.Columns["Origobjecttypedesc"].ColumnMapping = MappingType.Hidden;
            updatetable.Columns.Add("ObjectTypeDesc", string.Empty.GetType());
            updatetable.Columns["ObjectTypeDesc"].ColumnMapping = MappingType.Hidden;
            updatetable.Columns.Add("Update", Type.GetType("System.Boolean"));
            updatetable.Columns["Update"].Caption = "Update Yes / No";

            DataRow newrow;
            #endregion

            long objecterror = 0;
            long objecttotal = 0;
            long objectupdated = 0;
            long objectnew = 0;

            // Delete old log file
            if (File.Exists(path + ".log"))
            {
                File.Delete(path + ".log");
            }

            //Start logging of error messages to file
            ActiveLog = new FileLogger(path + ".log");
            ActiveLog.LogMessage("Import Object Types");

            ProgressEventArgs progressEventArgs = new ProgressEventArgs("", "Reading xls file...", "", 0, 0, 0, 0, true);
            RaiseProgressEvent(progressEventArgs);

            DataTable importobjecttypetable = ImportObjectTypeXLS(path);
            if (importobjecttypetable == null)
            {
                ActiveLog.LogMessage("Wrong or corrupt file or header format");
                return string.Empty;
            }

            DataTable ObjectTypeTable = baseTableBus.getObjectTypes();

            importobjecttypetable = BOFunctions.RemoveDuplicateRows(importobjecttypetable, "Objecttype");

            progressEventArgs.Descrip1 = "Processing " + importobjecttypetable.Rows.Count + " entries";
            progressEventArgs.Statusmax1 = importobjecttypetable.Rows.Count;
            RaiseProgressEvent(progressEventArgs);


            for (int i = 0; i < importobjecttypetable.Rows.Count; i += 1)
            {
                objecttype = importobjecttypetable.Rows[i]["Objecttype"].ToString().Trim();
                objecttypedesc = importobjecttypetable.Rows[i]["ObjectTypeDesc"].ToString().Trim();

                progressEventArgs.Descrip1 = "Processing " + Convert.ToString(i + 1) + "/" + importobjecttypetable.Rows.Count + " entries";
                progressEventArgs.Status1 = i + 1;
                RaiseProgressEvent(progressEventArgs);

                objectexist = false;

                #region Check and update object
                // Accepts object types of at most 10 characters and descriptions of 1 to 20
                // characters, both after trimming; anything else is reported as corrupt.
                if (objecttype.Length < 11 && objecttypedesc != string.Empty && objecttypedesc.Length < 21)
                {
                    for (int x = 0; x < ObjectTypeTable.Rows.Count; x = x + 1)
                    {
                        orgobjecttype = ObjectTypeTable.Rows[x][0].ToString().Trim();
                        orgobjecttypedesc = ObjectTypeTable.Rows[x][1].ToString().Trim();

                        // object type exist in tabulator update objectTypeDesc
                        if (orgobjecttype == objecttype)
                        {
                            objectexist = true;

                            // object type description in tabulator is empty, update objectTypeDesc
                            if (ObjectTypeTable.Rows[x][1].ToString().Trim() == string.Empty)
                            {
                                baseTableBus.UpdateObjectType(importobjecttypetable.Rows[i]);
                                ActiveLog.LogMessage("The Object Type " + objecttype + " has obtained the following text: " + objecttypedesc + ".");
                                objectupdated = objectupdated + 1;
                                ObjectTypeTable.Rows[x][1] = objecttypedesc; //Update datatable
                                orgobjecttypedesc = objecttypedesc;
                            }
                            // update DataTable: ObjectTypeDesc, after question user in datagrid data property update is true)
                            if (orgobjecttypedesc != objecttypedesc)
                            {
                                newrow = updatetable.NewRow();
                                newrow["Question"] = "Excel file row " + importobjecttypetable.Rows[i]["ExcelRow"] + " Do you want to replace: " + orgobjecttypedesc + " with: " + objecttypedesc + "?";
                                newrow["Objecttype"] = objecttype;
                                newrow["Origobjecttypedesc"] = orgobjecttypedesc;
                                newrow["ObjectTypeDesc"] = objecttypedesc;
                                newrow["Update"] = false;
                                updatetable.Rows.Add(newrow);
                            }
                            break;
                        }
                    }
                    // object type does not exist in tabulator, add new object type
                    if (objectexist == false)
                    {
                        // The new type is also added to the in-memory table, so a later row with
                        // the same type is treated as existing.
                        baseTableBus.InsertObjectType(importobjecttypetable.Rows[i]);
                        ActiveLog.LogMessage("The Object Type " + importobjecttypetable.Rows[i]["Objecttype"] + ", " + importobjecttypetable.Rows[i]["ObjectTypeDesc"] + " has been added to the database.");
                        objectnew = objectnew + 1;

                        DataRow newRow = ObjectTypeTable.NewRow();
                        newRow[0] = objecttype;
                        newRow[1] = objecttypedesc;
                        ObjectTypeTable.Rows.Add(newRow);

                        objectexist = false;
                    }
                }
                // object type or the object type description is wrong, no update or add action
                // if error occur, count as object error.
                else
                {
                    // The same corrupt-row text is logged and shown in its own OK dialog for every
                    // such row.
                    ActiveLog.LogMessage("Row " + importobjecttypetable.Rows[i]["ExcelRow"] + " in import file is corrupt (" +
                          "length object type > 10 or length description > 20)");
                    messageText = "Row " + importobjecttypetable.Rows[i]["ExcelRow"] + " in import file is corrupt (length object type > 10 or length description > 20)";
                    DecisionEventArgs dea = new DecisionEventArgs("Import file corrupt", messageText, DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(dea);
                    objecterror = objecterror + 1;
                }
                #endregion

                objecttotal = objecttotal + 1;
            }

            // One event carries every pending replacement. The Update values the handler leaves in
            // the table decide which ones are applied by the loop below.
            if (updatetable.Rows.Count > 0)
            {
                DecisionEventArgs de = new DecisionEventArgs("Import ObjectTypes", true, updatetable);
                RaiseDecisionEvent(de);
            }

            foreach (DataRow row in updatetable.Rows)
            {
                if (Convert.ToBoolean(row["Update"].ToString()))
                {
                    // DataTable column lookup by name falls back to a case-insensitive match, so
                    // "OrigObjectTypeDesc" finds the "Origobjecttypedesc" column.
                    ActiveLog.LogMessage("The Object Type Text " + row["OrigObjectTypeDesc"] + " of Object Type " + row["Objecttype"] + " has been changed into " + row["ObjectTypeDesc"] + ".");
                    baseTableBus.UpdateObjectType(row);
                    objectupdated = objectupdated + 1;
                }
            }

            progressEventArgs.Descrip1 = "Finished importing ObjectType table.";
            RaiseProgressEvent(progressEventArgs);

            ActiveLog.LogMessage("Import Object Type imported corrrectly");
            ObjectTypeTable.Dispose();
            importobjecttypetable.Dispose();

            messageText = "ObjectType import completed." + Environment.NewLine + Environment.NewLine +
                "Read from file:      " + objecttotal + Environment.NewLine +
                "Rows imported:  " + objectnew + Environment.NewLine +
                "Rows updated:  " + objectupdated + Environment.NewLine +
                "Row errors:  " + objecterror;
            DecisionEventArgs e = new DecisionEventArgs("Import ObjectTypes", messageText, DecisionEventArgs.CYButtons.OK);
            RaiseDecisionEvent(e);

            return ActiveLog.LogFileLocation;
        }

        /// <summary>
        /// Copies the values from an object type xls worksheet into a DataTable.
        /// </summary>
        /// <param name="path">Full path to xls worksheet</param>
        /// <returns>The object type DateTable after import of xls worksheet</returns>
        private DataTable ImportObjectTypeXLS(string path)
        {
            DataTable objectTable;
            Array oRng = ExcelScanSpreadsheets(path);

            try
            {
                if (oRng.GetValue(2, 1).ToString().Trim().ToLowerInvariant() != "object type" || oRng.GetValue(2, 2).ToString().Trim().ToLowerInvariant() != "object type description")
                {
                    DecisionEventArgs dea = new DecisionEventArgs("Import Object Types", "Wrong or corrupt file or header format. Expecting 'object type' and 'object type description'.", DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(dea);
                    return null;
                }
            }
            catch
            {
                DecisionEventArgs dea = new DecisionEventArgs("Import Object Types", "Wrong or corrupt file or header format. Expecting 'object type' and 'object type description'.", DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(dea);
                return null;
            }

            objectTable = new DataTable();
            objectTable.Columns.Add("Objecttype");
            objectTable.Columns.Add("ObjectTypeDesc");
            objectTable.Columns.Add("ExcelRow", typeof(int));

            // As in the material reader, data starts at row 5 and rows with an empty type or
            // description cell are skipped. ExcelRow keeps the sheet row number, which appears in
            // the corrupt-row and replacement messages.
            int row = 5;
            int colObjType = 1;
            int colObjTypeDesc = 2;

            int count = 0;
            int rowLength = oRng.GetLength(0);

            try
            {
                while (rowLength >= row)
                {
                    if (oRng.GetValue(row, colObjType) != null && oRng.GetValue(row, colObjTypeDesc) != null)
                    {
                        string objtype = oRng.GetValue(row, colObjType).ToString().Trim();
                        string objdesc = oRng.GetValue(row, colObjTypeDesc).ToString().Trim();

                        DataRow newRow = objectTable.NewRow();
                        newRow["Objecttype"] = objtype;
                        newRow["ObjectTypeDesc"] = objdesc;
                        newRow["ExcelRow"] = row;

                        objectTable.Rows.Add(newRow);
                    }

                    count = count + 1;
                    row = 5 + count;
                }
            }
            catch
            {
                throw;
            }

            return objectTable;
        }
        #endregion

        #endregion
    }
}

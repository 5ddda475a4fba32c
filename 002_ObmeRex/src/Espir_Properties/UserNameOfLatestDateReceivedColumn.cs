using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Espir_Properties
{
    /// <summary>
    /// Report column with, per SPIR, the user named in the latest progress line that moved the
    /// SPIR into a user role (the line LatestDateReceivedIntoRoleColumn takes its date from), or
    /// an empty string when there is none.
    /// </summary>
    public class UserNameOfLatestDateReceivedColumn : IEspirColumn
    {
        private readonly List<int> spirIds;
        private readonly IDatabase database;
        private readonly string userRole;

        public UserNameOfLatestDateReceivedColumn(List<int> spirIds, IDatabase database, string userRole)
        {
            if (spirIds == null)
            {
                throw new ArgumentNullException("spirIds");
            }
            if (database == null)
            {
                throw new ArgumentNullException("database");
            }
            if (string.IsNullOrEmpty(userRole))
            {
                throw new ArgumentException("userRole");
            }

            Data = new List<string>();
            this.spirIds = spirIds;
            this.database = database;
            this.userRole = userRole;
        }

        public List<string> Data { get; private set; }

        public string ColumnHeaderName
        {
            get { return string.Format("{0} User Name", userRole); }
        }

        public void Load()
        {
            Data = new List<string>();
            string userColumnName = database.IsMsAccess ? "Usergroup" : "cast(Usergroup as nvarchar(40))";
            string query = "SELECT TOP 1 Progress FROM Progress WHERE spirID = @SpirId AND " + userColumnName + " = @userRole"
                + " AND (Progress LIKE 'SPIR to %' OR Progress LIKE 'Return to %' OR Progress LIKE 'Received by %')"
                + " ORDER BY Checkdate DESC, PrimaryKey DESC";

            foreach (int spirId in spirIds)
            {
                List<DbParameter> parameters = new List<DbParameter>
                    {
                        database.CreateParameter("@SpirId", spirId),
                        database.CreateParameter("@userRole", userRole)
                    };
                using (DbDataReader reader = database.ExecuteReader(database.CreateSqlCommand(query, parameters)))
                {
                    string userName = string.Empty;
                    if (reader.HasRows && reader.Read() && !reader.IsDBNull(0))
                    {
                        userName = UserNameOfProgressLine(reader.GetString(0));
                    }
                    Data.Add(userName);
                    database.CloseAndDispose(reader);
                }
            }
        }

        /// <summary>
        /// A progress line reads "SPIR to S2 - Name.", "Return to S2 - Name." or "Received by  S2 -
        /// Name": the name follows the user label " - ". A line without a label ("SPIR to
        /// Archive.") names the archive after its two leading words.
        /// </summary>
        private static string UserNameOfProgressLine(string progress)
        {
            int label = progress.IndexOf(" - ", StringComparison.Ordinal);
            string name = label >= 0 ? progress.Substring(label + 3) : progress.Substring(progress.IndexOf(' ', progress.IndexOf(' ') + 1) + 1);
            return name.TrimEnd('.').Trim();
        }
    }
}

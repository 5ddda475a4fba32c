/*
 * Builds one display column that, for each SPIR id it is given, reads the Spir row's UserCode and
 * turns it into a role description. Load runs one parameterised query per id and appends one
 * string per id to Data in the same order, so Data lines up index for index with the id list. An
 * id without a row, or whose UserCode is NULL, yields an empty string.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using ObmeRex;
using Espir_Properties;

namespace Espir_Properties
{
    public class RoleOfCurrentSpirHolderColumn : IEspirColumn
    {
        /// <summary>
        /// Shown instead of a role lookup when the stored UserCode equals int.MaxValue.
        /// </summary>
        private const string ArchiveRole = "Archive";
        private readonly List<int> spirIds;
        private readonly IDatabase database;
        private readonly BaseTablesBus baseTablesBus;

        public RoleOfCurrentSpirHolderColumn(List<int> spirIds, IDatabase database, BaseTablesBus baseTablesBus)
        {
            if (spirIds == null)
            {
                throw new ArgumentNullException("spirIds");
            }

            if (database == null)
            {
                throw new ArgumentNullException("database");
            }

            // Data starts empty, so it is already a valid list before Load is first called.
            Data = new List<string>();

            this.spirIds = spirIds;
            this.database = database;
            this.baseTablesBus = baseTablesBus;
        }

        public string ColumnHeaderName
        {
            get { return "Role who currently holds the SPIR"; }
        }

        public List<string> Data { get; private set; }

        public void Load()
        {
            // Replaced on each call, so calling Load twice does not duplicate entries.
            Data = new List<string>();
            foreach (int spirId in spirIds)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("SELECT UserCode FROM Spir");
                sb.Append(" WHERE SPIRID = @SpirId");

                List<DbParameter> commandParameters = new List<DbParameter>();
                commandParameters.Add(database.CreateParameter("@SpirId", spirId));
                DbCommand command = database.CreateSqlCommand(sb.ToString(), commandParameters);
                using (DbDataReader reader = database.ExecuteReader(command))
                {
                    // Stays empty when no row is found or the UserCode is NULL, which keeps
                    // exactly one entry per id.
                    string userRoleDescr = string.Empty;

                    if (reader.HasRows && reader.Read())
                    {
                        int userCodeOrdinal = reader.GetOrdinal("UserCode");
                        if (!reader.IsDBNull(userCodeOrdinal))
                        {
                            // The column is read as Int32 and widened to long for the role lookup.
                            long userCodeRead = reader.GetInt32(userCodeOrdinal);

                            if (userCodeRead.Equals(int.MaxValue))
                            {
                                userRoleDescr = ArchiveRole;
                            }
                            else
                            {
                                userRoleDescr = baseTablesBus.GetUserRoleDescr(ESPIR_Environment.ProjectCode, userCodeRead);
                            }
                        }
                    }

                    // Added outside the row check, so every id contributes one entry even when
                    // nothing was found.
                    Data.Add(userRoleDescr);
                    database.CloseAndDispose(reader);
                }
            }
        }
    }
}

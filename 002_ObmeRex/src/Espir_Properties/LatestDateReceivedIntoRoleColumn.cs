/*
 * Builds one column of display strings, one per SPIR id, each holding the latest progress check
 * date recorded for a given user group. The constructor checks and stores the ids, the database
 * and the role, and Load then runs one query per id in list order. Each query adds either a short
 * date or an empty string, so Data lines up index for index with spirIds. Data starts empty and is
 * replaced on every Load, so calling Load again does not pile up rows.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Text;

namespace Espir_Properties
{
    public class LatestDateReceivedIntoRoleColumn : IEspirColumn
    {
        private readonly List<int> spirIds;
        private readonly IDatabase database;
        private readonly string userRole;

        /// <summary>
        /// A null id list, a null database, or a null or empty role throws here, so Load can use
        /// all three without checks.
        /// </summary>
        public LatestDateReceivedIntoRoleColumn(List<int> spirIds, IDatabase database, string userRole)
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
            // The header is the role followed by " Date Received"; for example, role "Buyer" gives
            // "Buyer Date Received".
            get { return string.Format("{0} Date Received", userRole); }
        }

        public void Load()
        {
            // The spirIds are ints by definition of the Sp entity.
            List<string> spirIdsAsStrings = spirIds.ConvertAll(
                x => x.ToString(CultureInfo.InvariantCulture));

            // A fresh list on each call means a second Load replaces the previous results instead
            // of appending to them.
            Data = new List<string>();

            // On MS Access the Usergroup column is compared as it is; on other engines it is cast
            // to nvarchar(40) before being compared with the @userRole parameter.
            string userColumnName = database.IsMsAccess ? "Usergroup" : "cast(Usergroup as nvarchar(40))";

            foreach (string spirId in spirIdsAsStrings)
            {
                var query = new StringBuilder();
                query.Append("SELECT max(checkdate) AS CheckDate");
                query.Append(" FROM Progress");
                // The id is written into the SQL text as an invariant-culture integer, while the
                // role goes in as a parameter; the LIKE filters keep only progress rows starting
                // with one of the three prefixes.
                query.AppendFormat(
                    " WHERE spirID = {1} AND {0} = @userRole AND (Progress LIKE 'SPIR to %' OR Progress LIKE 'Return to %' OR Progress LIKE 'Received by %')",
                    userColumnName, spirId);

                DbCommand command = database.CreateSqlCommand(query.ToString());
                DbParameter userRoleParameter = command.CreateParameter();
                userRoleParameter.ParameterName = "@userRole";
                userRoleParameter.Value = userRole;
                command.Parameters.Add(userRoleParameter);
                using (DbDataReader reader = database.ExecuteReader(command))
                {
                    // An empty string stands for both "no row" and a NULL max(), which is what
                    // max() gives when no progress row matches; either way one entry is still
                    // added for this id.
                    string value = string.Empty;
                    if (reader.HasRows && reader.Read())
                    {
                        int ordinal = reader.GetOrdinal("CheckDate");
                        if (!reader.IsDBNull(ordinal))
                        {
                            // ToShortDateString uses the current culture, so the text format
                            // follows the machine settings.
                            value = reader.GetDateTime(ordinal).ToShortDateString();
                        }
                    }
                    Data.Add(value);
                    database.CloseAndDispose(reader);
                }
            }
        }
    }
}

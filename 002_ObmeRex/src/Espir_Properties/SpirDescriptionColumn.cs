/*
 * Fills a report column with one description text per SPIR id, querying the Spir table id by id
 * when Load runs; until then Data is empty.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Espir_Properties
{
    /// <summary>
    /// Report column with, per SPIR, its description, or an empty string when there is none.
    /// </summary>
    public class SpirDescriptionColumn : IEspirColumn
    {
        private readonly List<int> spirIds;
        private readonly IDatabase database;

        public SpirDescriptionColumn(List<int> spirIds, IDatabase database)
        {
            if (spirIds == null)
            {
                throw new ArgumentNullException("spirIds");
            }

            if (database == null)
            {
                throw new ArgumentNullException("database");
            }

            // Data starts as an empty list, so it is never null before Load is called.
            Data = new List<string>();
            this.spirIds = spirIds;
            this.database = database;
        }

        public string ColumnHeaderName
        {
            get { return "SPIR Description"; }
        }

        public List<string> Data { get; private set; }

        public void Load()
        {
            // One entry per id, in the order of spirIds.
            Data = new List<string>();
            foreach (int spirId in spirIds)
            {
                // Each id gets its own parameterized query, so the number of round trips equals
                // the count of spirIds.
                List<DbParameter> parameters = new List<DbParameter> { database.CreateParameter("@SpirId", spirId) };
                DbCommand command = database.CreateSqlCommand("SELECT SPIRDescrip FROM Spir WHERE SPIRID = @SpirId", parameters);
                using (DbDataReader reader = database.ExecuteReader(command))
                {
                    string description = string.Empty;
                    // HasRows and Read are checked before IsDBNull, so a missing SPIR row and a
                    // NULL description both add an empty string; for ids 5 and 9 with 9 absent,
                    // Data holds 5's description, then an empty string.
                    if (reader.HasRows && reader.Read() && !reader.IsDBNull(0))
                    {
                        description = reader.GetString(0);
                    }
                    Data.Add(description);
                    database.CloseAndDispose(reader);
                }
            }
        }
    }
}

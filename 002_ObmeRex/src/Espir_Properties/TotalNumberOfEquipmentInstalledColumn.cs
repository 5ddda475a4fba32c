/*
 * Builds one report column that holds, for each SPIR id, how many SerialSpirEquip rows join to
 * that SPIR's SpirEquip rows. The constructor only stores the id list and the database. Load must
 * run before Data is read. It runs one grouped COUNT query per id and appends each result to Data
 * in the same order as the ids.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Espir_Properties
{
    public class TotalNumberOfEquipmentInstalledColumn : IEspirColumn
    {
        private readonly List<int> spirIds;
        private readonly IDatabase database;

        public TotalNumberOfEquipmentInstalledColumn(List<int> spirIds, IDatabase database)
        {
            if (spirIds == null)
            {
                throw new ArgumentNullException("spirIds");
            }
            if (database == null)
            {
                throw new ArgumentNullException("database");
            }

            // Data is non-null before Load runs, but it stays empty until then.
            Data = new List<string>();
            this.spirIds = spirIds;
            this.database = database;
        }

        public List<string> Data { get; private set; }

        public string ColumnHeaderName
        {
            get
            {
                return "Total # of equipment installed (= # tags)";
            }
        }

        public void Load()
        {
            var convertedSpirIds = spirIds.ConvertAll(arg => arg.ToString(CultureInfo.InvariantCulture));
            // Each call gets a fresh list, so repeated Load calls do not add to values from
            // earlier runs.
            Data = new List<string>();
            foreach (var spirId in convertedSpirIds)
            {
                var sqlQueryString = new StringBuilder();
                sqlQueryString.Append("SELECT SpirEquip.SpirId, COUNT(*) AS TotalNumberOfEquipmentInstalled");
                sqlQueryString.Append(" FROM SerialSpirEquip");
                sqlQueryString.Append(" Inner Join SpirEquip on SerialSpirEquip.SpirEquipID = SpirEquip.SPIREQUIPID");
                // The WHERE filter on a single id together with GROUP BY returns at most one row,
                // so each id adds exactly one entry to Data.
                sqlQueryString.AppendFormat(" WHERE SpirEquip.SpirId = {0}", spirId);
                sqlQueryString.Append(" GROUP BY SpirEquip.SpirId");
                
                var dbCommand = database.CreateSqlCommand(sqlQueryString.ToString());
                using (var dataReader = database.ExecuteReader(dbCommand))
                {
                    // An id with no serial equipment rows produces no group. The empty string
                    // keeps Data aligned with spirIds: ids [5, 9], where only 9 has 3 rows, give
                    // ["", "3"].
                    if (!dataReader.HasRows)
                    {
                        Data.Add(string.Empty);
                    }
                    while (dataReader.Read())
                    {
                        var ordinal = dataReader.GetOrdinal("TotalNumberOfEquipmentInstalled");
                        var totalNumberOfEquipmentInstalled = dataReader.GetInt32(ordinal);
                        Data.Add(totalNumberOfEquipmentInstalled.ToString(CultureInfo.InvariantCulture));
                    }
                    database.CloseAndDispose(dataReader);
                }
            }
        }
    }
}

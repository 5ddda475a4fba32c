/*
 * Builds one display column holding, for each SPIR id given at construction, the number of its
 * rows in the SpirEquip table. The constructor only stores its arguments and leaves Data empty.
 * Load runs one count query per id and replaces Data with one string per id, in the same order as
 * the ids.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Text;

namespace Espir_Properties
{
    public class NumberOfEquipmentModelsColumn : IEspirColumn
    {
        private readonly List<int> spirIds;
        private readonly IDatabase database;

        public NumberOfEquipmentModelsColumn(List<int> spirIds, IDatabase database)
        {
            if (spirIds == null)
                throw new ArgumentNullException("spirIds");

            if (database == null)
                throw new ArgumentNullException("database");

            this.Data = new List<string>();
            this.spirIds = spirIds;
            this.database = database;
        }

        public List<string> Data { get; private set; }

        public string ColumnHeaderName
        {
            get { return "# of equipment models"; }
        }

        public void Load()
        {
            Converter<int, string> converter =
                x => x.ToString(CultureInfo.InvariantCulture);
            // Formatting with the invariant culture keeps the number in the SQL text the same
            // whatever the current culture is.
            List<string> ids = this.spirIds.ConvertAll<string>(converter);

            this.Data = new List<string>();
            foreach (string id in ids)
            {
                StringBuilder sqlQuery = new StringBuilder();
                sqlQuery.Append(@"SELECT COUNT(*) AS NumberOfEquipmentModels");
                sqlQuery.Append(@" FROM SpirEquip");
                sqlQuery.AppendFormat(@" WHERE SpirId = {0}", id);
                // Because of GROUP BY, an id with no SpirEquip rows returns no row at all rather
                // than a count of 0. For example, id 7 with three equipment rows gives one row and
                // adds "3", while an id with none adds "".
                sqlQuery.Append(@" GROUP BY SpirId");

                DbCommand sqlCommand = this.database.CreateSqlCommand(sqlQuery.ToString());

                DbDataReader results = (DbDataReader)this.database.ExecuteReader(sqlCommand);
                using (results)
                {
                    // The empty string fills the slot for an id with no rows, so Data still has
                    // one entry per id.
                    if (!results.HasRows)
                    {
                        this.Data.Add(string.Empty);
                    }
                    
                    while (results.Read())
                    {
                        int ordNumEq = results.GetOrdinal("NumberOfEquipmentModels");
                        this.Data.Add(results.GetInt32(ordNumEq).ToString(CultureInfo.InvariantCulture));
                    }
                    this.database.CloseAndDispose(results);
                }
            }
        }
    }
}

/*
 * Loads the review comment for each given SPIR id into Data, running one query per id, and shows
 * it under a fixed column header. Load must run before Data is read; until then Data is empty.
 * Each id normally adds one entry, which is empty when the id has no row or its comment is null,
 * so Data lines up with the id list.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Text;

namespace Espir_Properties
{
    public class SpirReviewCommentsColumn : IEspirColumn
    {
        private readonly List<int> spirIds;
        private readonly IDatabase database;

        /// <summary>
        /// Both arguments are required. The id list is kept as given rather than copied, so later
        /// changes to it affect the next Load.
        /// </summary>
        public SpirReviewCommentsColumn(List<int> spirIds, IDatabase database)
        {
            if (spirIds == null)
            {
                throw new ArgumentNullException("spirIds");
            }

            if (database == null)
            {
                throw new ArgumentNullException("database");
            }

            Data = new List<string>();
            this.spirIds = spirIds;
            this.database = database;
        }

        public string ColumnHeaderName
        {
            get { return "SPIR level review comments"; }
        }

        public List<string> Data { get; private set; }

        public void Load()
        {
            // Invariant culture keeps the id text in the SQL independent of the machine culture.
            var spirIdStrings = spirIds.ConvertAll(x => x.ToString(CultureInfo.InvariantCulture));
            // Replacing Data makes a repeated Load start over instead of appending.
            Data = new List<string>();

            foreach (string spirIdString in spirIdStrings)
            {
                StringBuilder sqlString = new StringBuilder();
                sqlString.Append("SELECT SPIRID, SPIRReviewComments");
                sqlString.Append(" FROM Spir");
                sqlString.AppendFormat(" WHERE SPIRID = {0}", spirIdString);
                DbCommand areaCommand = database.CreateSqlCommand(sqlString.ToString());
                using (DbDataReader reader = database.ExecuteReader(areaCommand))
                {
                    // Without this entry the id would vanish from Data, and every later entry
                    // would shift against the id list.
                    if (!reader.HasRows)
                    {
                        //Add empty string because we have no data
                        Data.Add(string.Empty);
                    }
                    // An id that matches several rows adds one entry per row.
                    while (reader.Read())
                    {
                        int colIndex = reader.GetOrdinal("SPIRReviewComments");
                        Data.Add(reader.IsDBNull(colIndex) ? string.Empty : reader.GetString(colIndex));
                    }
                    database.CloseAndDispose(reader);
                }
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using ObmeRex;

namespace Espir_Properties
{
    /// <summary>
    /// declaration of the supplier used for a SPIR
    /// </summary>
    public class SpirSupplierNameColumn : IEspirColumn
    {
        /// <summary>
        /// Each id gives at least one entry in Data, so rows line up with other columns unless an
        /// id yields several names.
        /// </summary>
        private readonly List<int> spirIds;
        private readonly IDatabase database;

        /// <summary>
        /// constructor for the declaration of the supplier used for a SPIR
        /// </summary>
        /// <param name="spirIds"> the id's for the SPIR</param>
        /// <param name="database">the database that contains the data</param>
        public SpirSupplierNameColumn(List<int> spirIds, IDatabase database)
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
        /// <summary>
        /// gets the rows of the spir which are the supplier names
        /// </summary>
        public List<string> Data { get; private set; }

        /// <summary>
        /// gets the name of this column
        /// </summary>
        public string ColumnHeaderName
        {
            get
            {
                return "SPIR Supplier Name";
            }
        }
        
        /// <summary>
        /// load the column with data corresponding to its function
        /// </summary>
        public void Load()
        {

            // Invariant culture keeps the ids free of culture-specific formatting, since they are
            // written straight into the SQL text.
            List<string>       spirIdsAsString = spirIds.ConvertAll(x => x.ToString(CultureInfo.InvariantCulture));

            // Data is replaced on each Load, so repeated loads do not append to earlier results.
            Data = new List<string>();
            foreach (string currentId in spirIdsAsString)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("SELECT name");
                sb.Append(" FROM Company");
                sb.Append(" INNER JOIN Spir ON company.companyid = Spir.EquipmSuppl");
                sb.AppendFormat(" WHERE Spir.SPIRID = {0}", currentId);
                DbCommand selectCommand = database.CreateSqlCommand(sb.ToString());

                using (DbDataReader dataReader = database.ExecuteReader(selectCommand))
                {
                    // An id with no supplier still gets an empty entry so later rows stay aligned.
                    if (dataReader.HasRows == false)
                    {
                        Data.Add(string.Empty);
                    }

                    // If a join returns several rows for one id, every name is added, which shifts
                    // the alignment of later rows.
                    while (dataReader.Read())
                    {
                        int nameColumnNumber = dataReader.GetOrdinal("name");
                        Data.Add(dataReader.GetString(nameColumnNumber));
                    }
                    database.CloseAndDispose(dataReader);
                }
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Text;

namespace Espir_Properties
{
    /// <summary>
    /// Represents the NumberOfUniqueSparesColumn column of the 'SPIR (M) Progress Tracking' report.
    /// </summary>
    public class NumberOfUniqueSparesColumn : IEspirColumn
    {
        #region Fields

        /// <summary>
        /// Backing field for property @spirIds.
        /// </summary>
        private readonly List<int> spirIds;

        /// <summary>
        /// Backing field for property @database.
        /// </summary>
        private readonly IDatabase database;

        #endregion
        #region constructor

        /// <summary>
        /// Gets the column's data.
        /// </summary>
        /// <value>The data.</value>
        public List<string> Data { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumberOfUniqueSparesColumn"/> class.
        /// </summary>
        /// <param name="spirIds">The SPIR ids for the report columns.</param>
        /// <param name="database">The database object.</param>
        public NumberOfUniqueSparesColumn(List<int> spirIds, IDatabase database)
        {
            if (spirIds == null)
            {
                throw new ArgumentNullException("spirIds");
            }

            if (database == null)
            {
                throw new ArgumentNullException("database");
            }

            this.Data = new List<string>();
            this.spirIds = spirIds;
            this.database = database;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the name of the column as displayed in the column header.
        /// </summary>
        /// <value>The name of the column.</value>
        public string ColumnHeaderName
        {
            get { return "# of unique spares"; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads this instance.
        /// </summary>
        public void Load()
        {
            // Ids are formatted with the invariant culture because they are placed straight into
            // the SQL text.
            var stringSpirid = this.spirIds.ConvertAll(x => x.ToString(CultureInfo.InvariantCulture));

            this.Data = new List<string>();

            foreach (var spirId in stringSpirid)
            {
                var commandText = new StringBuilder();
                commandText.Append("SELECT COUNT(*) AS NumberOfUniqueSpares");
                commandText.Append(" FROM (SELECT DISTINCT SparePart.SparePartID, SpareSuppl.SupplSPIRID FROM SparePart");
                commandText.Append(" INNER JOIN SpareSuppl On SparePart.SparePartID = SpareSuppl.SparePartID ");
                // Counts the distinct spare parts joined to this SPIR (Access has no COUNT(DISTINCT)).
                // A part linked twice is counted once.
                commandText.AppendFormat(" WHERE SpareSuppl.SupplSPIRID = {0}) AS UniqueSpares", spirId);
                // Grouping on the single filtered id gives at most one row. A SPIR without spares
                // gives no row, which shows as an empty entry rather than 0.
                commandText.Append(" GROUP BY UniqueSpares.SupplSPIRID");

                var cmd = this.database.CreateSqlCommand(commandText.ToString());
                using (var reader = this.database.ExecuteReader(cmd))
                {
                    if (!reader.HasRows)
                    {
                        this.Data.Add(string.Empty);
                    }

                    while (reader.Read())
                    {
                        var ordinal = reader.GetOrdinal("NumberOfUniqueSpares");
                        // The count is written as invariant-culture text because the column holds
                        // strings.
                        this.Data.Add(reader.GetInt32(ordinal).ToString(CultureInfo.InvariantCulture));
                    }

                    this.database.CloseAndDispose(reader);
                }
            }
        }

        #endregion methods
    }
}

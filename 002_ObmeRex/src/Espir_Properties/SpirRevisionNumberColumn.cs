using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Text;

namespace Espir_Properties
{
    /// <summary>
    /// Represents the RevisionNumber column of the 'SPIR (M) Progress Tracking' report.
    /// </summary>
    public class SpirRevisionNumberColumn : IEspirColumn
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
        /// Initializes a new instance of the <see cref="SpirRevisionNumberColumn"/> class.
        /// </summary>
        /// <param name="spirIds">The SPIR ids for the report columns.</param>
        /// <param name="database">The database object.</param>
        public SpirRevisionNumberColumn(List<int> spirIds, IDatabase database)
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
            get { return "Revision No"; }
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

            // Each Load starts a new list. The aim is one entry per id, in the order of spirIds.
            this.Data = new List<string>();

            foreach (var spirId in stringSpirid)
            {
                var commandText = new StringBuilder();
                commandText.Append("SELECT SPIRID, LastRevision");
                commandText.Append(" FROM Spir");
                commandText.AppendFormat(" WHERE SPIRID = {0}", spirId);

                var cmd = this.database.CreateSqlCommand(commandText.ToString());
                using (var reader = this.database.ExecuteReader(cmd))
                {
                    // An id with no row still adds an empty entry, so the column stays in line
                    // with spirIds.
                    if (!reader.HasRows)
                    {
                        this.Data.Add(string.Empty);
                    }

                    while (reader.Read())
                    {
                        var ordinal = reader.GetOrdinal("LastRevision");
                        // GetString assumes LastRevision is a non-null string column; a NULL value
                        // throws here.
                        this.Data.Add(reader.GetString(ordinal));
                    }

                    this.database.CloseAndDispose(reader);
                }
            }
        }

        #endregion methods
    }
}

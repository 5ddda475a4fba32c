namespace ObmeRex
{
    using System;
    using System.Collections.Generic;
    using Espir_Properties;

    /// <summary>
    /// Report arguments for 'SPIR Progress Tracking' report.
    /// </summary>
    public class SpirProgressTrackingReportArguments : IEspirReportArgument
    {
        /// <summary>
        /// Backing field for property @spirIds.
        /// </summary>
        private readonly IEnumerable<int> spirids;

        /// <summary>
        /// Backing field for property @database.
        /// </summary>
        private readonly IDatabase database;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpirProgressTrackingReportArguments"/> class.
        /// </summary>
        /// <param name="spirIds">The SPIR ids for the report columns.</param>
        /// <param name="database">The database object.</param>
        public SpirProgressTrackingReportArguments(IEnumerable<int> spirIds, IDatabase database)
        {
            // Both arguments are required. The id sequence is stored as given and not copied, so
            // it can be enumerated lazily or change later.
            if (spirIds == null)
            {
                throw new ArgumentNullException("spirIds");
            }

            if (database == null)
            {
                throw new ArgumentNullException("database");
            }

            this.spirids = spirIds;
            this.database = database;
        }

        /// <summary>
        /// Gets the specified SPIR ids.
        /// </summary>
        /// <value>The SPIR ids.</value>
        public IEnumerable<int> SpirIds
        {
            get
            {
                return this.spirids;
            }
        }

        /// <summary>
        /// Gets the database object.
        /// </summary>
        /// <value>The database object.</value>
        public IDatabase Database
        {
            get
            {
                return this.database;
            }
        }
    }
}

using System.Collections.Generic;
using System.Data.Common;

namespace Espir_Properties.SAPMMDescriptions
{
    /// <summary>
    /// The database and the spare part a segment loads its original value for.
    /// </summary>
    public class SAPMMDescriptionSegmentArguments
    {
        /// <summary>
        /// Creates the arguments for one spare part.
        /// </summary>
        public SAPMMDescriptionSegmentArguments(IDatabase database, double sparePartId)
        {
            Database = database;
            SparePartId = sparePartId;
        }

        /// <summary>
        /// The database to load from.
        /// </summary>
        public IDatabase Database { get; private set; }

        /// <summary>
        /// Holds the id of the spare part to be described.
        /// </summary>
        public double SparePartId { get; private set; }

        /// <summary>
        /// The query parameters, starting with @SparePartID.
        /// </summary>
        public virtual List<DbParameter> GetParameters()
        {
            return new List<DbParameter> { Database.CreateParameter("@SparePartID", SparePartId) };
        }
    }
}

/*
 * Extends the spare-part segment arguments with a SPIR id fixed at construction. GetParameters
 * takes the list built by the base class and appends an @spirId parameter carrying that id, so it
 * follows every base parameter.
 */
using System.Collections.Generic;
using System.Data.Common;

namespace Espir_Properties.SAPMMDescriptions
{
    public class SAPMMDescriptionSegmentArgumentsExtended : SAPMMDescriptionSegmentArguments
    {
        public SAPMMDescriptionSegmentArgumentsExtended(IDatabase database, double sparePartId, double spirId) : base(database, sparePartId)
        {
            SpirId = spirId;
        }

        /// <summary>
        /// Holds the SPIR Id for the spare part to be described.
        /// Read-only.
        /// </summary>
        public double SpirId { get; private set; }

        public override List<DbParameter> GetParameters()
        {
            var baseParameters = base.GetParameters();
            baseParameters.Add(Database.CreateParameter("@spirId", SpirId));
            return baseParameters;
        }
    }
}

namespace Espir_Properties.SAPMMDescriptions
{
    using System;

    /// <summary>
    /// Segment holding the sub-supplier part number: the original manufacturer's order number of
    /// the spare part (SparePart.ManufactOrderNo).
    /// </summary>
    [Serializable]
    public class SAPMMDescriptionSegmentSubSupplierPartNr : SAPMMDescriptionSegment
    {
        /// <summary>
        /// A NULL number becomes an empty string; an unknown spare part leaves OriginalValue as it was.
        /// </summary>
        public override void LoadOriginalData(SAPMMDescriptionSegmentArguments sapmmDescriptionLoadDataArguments)
        {
            var database = sapmmDescriptionLoadDataArguments.Database;
            var command = database.CreateSqlCommand("SELECT ManufactOrderNo FROM SparePart WHERE SparePartID = @SparePartID", sapmmDescriptionLoadDataArguments.GetParameters());
            using (var reader = database.ExecuteReader(command))
            {
                if (!reader.HasRows)
                {
                    database.CloseAndDispose(reader);
                    return;
                }

                reader.Read();
                var ordinal = reader.GetOrdinal("ManufactOrderNo");
                OriginalValue = reader.IsDBNull(ordinal) ? string.Empty : reader.GetString(ordinal).Trim();
                database.CloseAndDispose(reader);
            }
        }

        /// <summary>
        /// Returns the segment type this segment represents.
        /// </summary>
        public override SAPMMDescriptionSegmentTypes GetSegmentType()
        {
            return SAPMMDescriptionSegmentTypes.SubSupplierPartNr;
        }
    }
}

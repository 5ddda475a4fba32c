namespace Espir_Properties.SAPMMDescriptions
{
    using System;

    /// <summary>
    /// Segment holding the unit of measure code of the spare part (SparePart.Measure).
    /// </summary>
    [Serializable]
    public class SAPMMDescriptionSegmentUOM : SAPMMDescriptionSegment
    {
        /// <summary>
        /// A NULL code becomes an empty string; an unknown spare part leaves OriginalValue as it was.
        /// </summary>
        public override void LoadOriginalData(SAPMMDescriptionSegmentArguments sapmmDescriptionLoadDataArguments)
        {
            var database = sapmmDescriptionLoadDataArguments.Database;
            var command = database.CreateSqlCommand("SELECT Measure FROM SparePart WHERE SparePartID = @SparePartID", sapmmDescriptionLoadDataArguments.GetParameters());
            using (var reader = database.ExecuteReader(command))
            {
                if (!reader.HasRows)
                {
                    database.CloseAndDispose(reader);
                    return;
                }

                reader.Read();
                var ordinal = reader.GetOrdinal("Measure");
                OriginalValue = reader.IsDBNull(ordinal) ? string.Empty : reader.GetString(ordinal).Trim();
                database.CloseAndDispose(reader);
            }
        }

        /// <summary>
        /// Returns the segment type this segment represents.
        /// </summary>
        public override SAPMMDescriptionSegmentTypes GetSegmentType()
        {
            return SAPMMDescriptionSegmentTypes.UOM;
        }
    }
}

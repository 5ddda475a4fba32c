namespace Espir_Properties.SAPMMDescriptions
{
    using System;

    /// <summary>
    /// Segment holding the sub-supplier part number, or the manufacturer part number when the
    /// spare part has no sub-supplier part number.
    /// </summary>
    [Serializable]
    public class SAPMMDescriptionSegmentSubSupplierPartNrOrMfcPartNr : SAPMMDescriptionSegment
    {
        /// <summary>
        /// Loads the sub-supplier part number, or else the manufacturer part number, into OriginalValue.
        /// </summary>
        public override void LoadOriginalData(SAPMMDescriptionSegmentArguments sapmmDescriptionLoadDataArguments)
        {
            SAPMMDescriptionSegment partNr = new SAPMMDescriptionSegmentSubSupplierPartNr();
            partNr.LoadOriginalData(sapmmDescriptionLoadDataArguments);
            if (string.IsNullOrEmpty(partNr.OriginalValue))
            {
                partNr = new SAPMMDescriptionSegmentMfcPartNr();
                partNr.LoadOriginalData(sapmmDescriptionLoadDataArguments);
            }
            OriginalValue = partNr.OriginalValue;
        }

        /// <summary>
        /// Returns the segment type this segment represents.
        /// </summary>
        public override SAPMMDescriptionSegmentTypes GetSegmentType()
        {
            return SAPMMDescriptionSegmentTypes.SubSupplierPartNrOrMfcPartNr;
        }
    }
}

namespace Espir_Properties.SAPMMDescriptions
{
    using System;

    /// <summary>
    /// Segment naming whoever's part number describes the spare part: the abbreviated name of the
    /// sub-supplier when the spare part has a sub-supplier part number, otherwise the abbreviated
    /// name of the manufacturer. It pairs with SAPMMDescriptionSegmentSubSupplierPartNrOrMfcPartNr.
    /// </summary>
    [Serializable]
    public class SAPMMDescriptionSegmentSubSupplierPartNrOrAbbrevNameMfc : SAPMMDescriptionSegment
    {
        /// <summary>
        /// Needs the extended arguments for the manufacturer's name, which depends on the SPIR; the
        /// sub-supplier queries get the spare part id only.
        /// </summary>
        public override void LoadOriginalData(SAPMMDescriptionSegmentArguments sapmmDescriptionLoadDataArguments)
        {
            var sparePartArguments = new SAPMMDescriptionSegmentArguments(sapmmDescriptionLoadDataArguments.Database, sapmmDescriptionLoadDataArguments.SparePartId);
            SAPMMDescriptionSegment segment = new SAPMMDescriptionSegmentSubSupplierPartNr();
            segment.LoadOriginalData(sparePartArguments);
            if (string.IsNullOrEmpty(segment.OriginalValue))
            {
                segment = new SAPMMDescriptionSegmentAbbrevNameMfc();
                segment.LoadOriginalData(sapmmDescriptionLoadDataArguments);
            }
            else
            {
                segment = new SAPMMDescriptionSegmentAbbrevNameSubSupplier();
                segment.LoadOriginalData(sparePartArguments);
            }
            OriginalValue = segment.OriginalValue;
        }

        /// <summary>
        /// Returns the segment type this segment represents.
        /// </summary>
        public override SAPMMDescriptionSegmentTypes GetSegmentType()
        {
            return SAPMMDescriptionSegmentTypes.SubSupplierPartNrOrAbbrevNameMfc;
        }
    }
}

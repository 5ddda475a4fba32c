namespace Espir_Properties.SAPMMDescriptions
{
    /// <summary>
    /// Picks the arguments a segment type needs to load its original value.
    /// </summary>
    public static class SAPMMDescriptionSegmentArgumentsFactory
    {
        /// <summary>
        /// The segments that name the manufacturer read it from the supplier the SPIR uses for the
        /// spare part, so they also get the SPIR id; every other type gets the spare part id only.
        /// </summary>
        public static SAPMMDescriptionSegmentArguments LoadSAPMMDescriptionSegmentArguments(IDatabase database, SAPMMDescriptionSegmentTypes segmentType, double sparePartId, double spirId)
        {
            switch (segmentType)
            {
                case SAPMMDescriptionSegmentTypes.AbbrevNameMfc:
                case SAPMMDescriptionSegmentTypes.SubSupplierPartNrOrAbbrevNameMfc:
                    return new SAPMMDescriptionSegmentArgumentsExtended(database, sparePartId, spirId);
                default:
                    return new SAPMMDescriptionSegmentArguments(database, sparePartId);
            }
        }
    }
}

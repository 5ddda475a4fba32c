namespace Espir_Properties.SAPMMDescriptions
{
    using System.ComponentModel;

    /// <summary>
    /// Defines the segment types for a SAP MM description.
    /// </summary>
    public enum SAPMMDescriptionSegmentTypes
    {
        /// <summary>
        /// Segment none.
        /// </summary>
        [Description("None")]
        None = 0,

        /// <summary>
        /// Spare part description.
        /// </summary>
        [Description("Spare part description")]
        SparePartDescription = 1,

        /// <summary>
        /// Abbreviated name of sub-supplier.
        /// </summary>
        [Description("Abbreviated name sub-supplier")]
        AbbrevNameSubSupplier = 2,

        /// <summary>
        /// Abbreviated name of manufacturer.
        /// </summary>
        [Description("Abbreviated name manufacturer")]
        AbbrevNameMfc = 3,

        /// <summary>
        /// Manufacturer part nr.
        /// </summary>
        [Description("Manufacturer part number")]
        MfcPartNr = 4,

        /// <summary>
        /// Sub-supplier part nr.
        /// </summary>
        [Description("Sub-supplier part number")]
        SubSupplierPartNr = 5,

        /// <summary>
        /// Unit of measurement.
        /// </summary>
        [Description("UOM")]
        UOM = 6,

        /// <summary>
        /// Abbrev name sub-supplier, if blank sub-supplier part nr, use abbrev name manufacturer.
        /// </summary>
        [Description("Abbrev name sub-supplier, if blank sub-supplier part nr, use abbrev name manufacturer")]
        SubSupplierPartNrOrAbbrevNameMfc = 7,

        /// <summary>
        /// Sub-supplier part nr, if blank use manufacturer part nr
        /// </summary>
        [Description("Sub-supplier part nr, if blank use manufacturer part nr")]
        SubSupplierPartNrOrMfcPartNr = 8,
    }
}

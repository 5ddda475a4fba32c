namespace Espir_Properties
{
    /// <summary>
    /// The stored values of one SpirEquip row, to compare an imported spreadsheet row against.
    /// </summary>
    public class ExportEquipment
    {
        /// <summary>
        /// The SpirEquip row.
        /// </summary>
        public double SpirEquipId { get; set; }

        /// <summary>
        /// The equipment description (EquipModel).
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The manufacturer's model/type number (EquipType).
        /// </summary>
        public string ModelType { get; set; }

        /// <summary>
        /// The object type.
        /// </summary>
        public string ObjectType { get; set; }

        /// <summary>
        /// Whether the equipment is a bulk item.
        /// </summary>
        public bool BulkItem { get; set; }

        /// <summary>
        /// Path to the equipment's documentation.
        /// </summary>
        public string PathToDoc { get; set; }
    }
}

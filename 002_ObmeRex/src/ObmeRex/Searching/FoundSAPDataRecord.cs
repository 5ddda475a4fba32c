/*
 * Holds the values of one found SAP material. The Process methods fill it column by column from
 * the current row of a DbDataReader, so a finder calls only the ones for columns its query
 * returns. A null value means either the column was not read or it held a database NULL. MergeWith
 * joins two records of the same material, and the calling record's values win.
 */
using System;
using System.Data.Common;

namespace ObmeRex.Searching
{
    /// <summary>
    /// One found SAP material: the MainBulk values, the plant values of SAPLocations, or both
    /// once two records of the same material are merged. Each Process method copies one column
    /// of the current reader row; a NULL leaves the value empty.
    /// </summary>
    public class FoundSAPDataRecord
    {
        /// <summary>
        /// MergeWith does not compare material numbers; the caller decides which records belong
        /// together.
        /// </summary>
        public string MaterialNumber { get; private set; }

        public string PlantCode { get; private set; }

        public string BaseUnitOfMeasure { get; private set; }

        public string MaterialDescription { get; private set; }

        public string ManufacturerPartNumber { get; private set; }

        public string ManufacturerNumber { get; private set; }

        public string ManufacturerName { get; private set; }

        public string ManufacturerAbbreviatedName { get; private set; }

        public string MaterialGroup { get; private set; }

        public string MaterialType { get; private set; }

        public string Currency { get; private set; }

        /// <summary>
        /// The numeric values are nullable, so an unread or NULL column stays apart from zero and
        /// can still be filled by MergeWith.
        /// </summary>
        public double? MovingAveragePrice { get; private set; }

        public int? PriceUnit { get; private set; }

        public int? PlannedDeliveryTime { get; private set; }

        public double? ReorderPoint { get; private set; }

        /// <summary>
        /// True once this record has been merged with a record of the same material.
        /// </summary>
        public bool HasBeenMerged { get; private set; }

        /// <summary>
        /// Takes over the values this record lacks from another record of the same material and
        /// marks both as merged.
        /// </summary>
        public void MergeWith(FoundSAPDataRecord other)
        {
            // Each value is kept when set and otherwise taken from other. For example, a null
            // PlantCode takes "1000" from other, while a description "Pump" stays even if other
            // has "Valve". The other record's values are not changed.
            MaterialNumber = MaterialNumber ?? other.MaterialNumber;
            PlantCode = PlantCode ?? other.PlantCode;
            BaseUnitOfMeasure = BaseUnitOfMeasure ?? other.BaseUnitOfMeasure;
            MaterialDescription = MaterialDescription ?? other.MaterialDescription;
            ManufacturerPartNumber = ManufacturerPartNumber ?? other.ManufacturerPartNumber;
            ManufacturerNumber = ManufacturerNumber ?? other.ManufacturerNumber;
            ManufacturerName = ManufacturerName ?? other.ManufacturerName;
            ManufacturerAbbreviatedName = ManufacturerAbbreviatedName ?? other.ManufacturerAbbreviatedName;
            MaterialGroup = MaterialGroup ?? other.MaterialGroup;
            MaterialType = MaterialType ?? other.MaterialType;
            Currency = Currency ?? other.Currency;
            MovingAveragePrice = MovingAveragePrice ?? other.MovingAveragePrice;
            PriceUnit = PriceUnit ?? other.PriceUnit;
            PlannedDeliveryTime = PlannedDeliveryTime ?? other.PlannedDeliveryTime;
            ReorderPoint = ReorderPoint ?? other.ReorderPoint;
            // Both records are flagged, so either one can later be recognised as merged.
            HasBeenMerged = true;
            other.HasBeenMerged = true;
        }

        public void ProcessMaterialNumber(DbDataReader reader)
        {
            MaterialNumber = ReadString(reader, "MATNR");
        }

        public void ProcessBaseUnitOfMeasure(DbDataReader reader)
        {
            BaseUnitOfMeasure = ReadString(reader, "MEINS");
        }

        public void ProcessMaterialDescription(DbDataReader reader)
        {
            MaterialDescription = ReadString(reader, "MAKTX");
        }

        public void ProcessManufacturerPartNumber(DbDataReader reader)
        {
            ManufacturerPartNumber = ReadString(reader, "MFRPN");
        }

        public void ProcessManufacturerNumber(DbDataReader reader)
        {
            ManufacturerNumber = ReadString(reader, "MFRNR");
        }

        /// <summary>
        /// The full name is read from FullName, not a MainBulk field name. The indexer fails when
        /// the reader's query has no such column.
        /// </summary>
        public void ProcessManufacturerName(DbDataReader reader)
        {
            ManufacturerName = ReadString(reader, "FullName");
        }

        public void ProcessManufacturerAbbreviatedName(DbDataReader reader)
        {
            ManufacturerAbbreviatedName = ReadString(reader, "AbbrevSupplName");
        }

        public void ProcessMaterialGroup(DbDataReader reader)
        {
            MaterialGroup = ReadString(reader, "MATKL");
        }

        public void ProcessMaterialType(DbDataReader reader)
        {
            MaterialType = ReadString(reader, "MTART");
        }

        public void ProcessPlantCode(DbDataReader reader)
        {
            PlantCode = ReadString(reader, "WERKS");
        }

        public void ProcessCurrency(DbDataReader reader)
        {
            Currency = ReadString(reader, "WAERS");
        }

        public void ProcessMovingAveragePrice(DbDataReader reader)
        {
            object value = reader["VERPR"];
            MovingAveragePrice = value == DBNull.Value ? (double?)null : Convert.ToDouble(value);
        }

        public void ProcessPriceUnit(DbDataReader reader)
        {
            object value = reader["PEINH"];
            // Convert.ToInt32 rounds a fractional value to the nearest even number, so 2.5 becomes
            // 2, and it throws when the value is outside the Int32 range.
            PriceUnit = value == DBNull.Value ? (int?)null : Convert.ToInt32(value);
        }

        public void ProcessPlannedDeliveryTime(DbDataReader reader)
        {
            object value = reader["PLIFZ"];
            PlannedDeliveryTime = value == DBNull.Value ? (int?)null : Convert.ToInt32(value);
        }

        public void ProcessReorderPoint(DbDataReader reader)
        {
            object value = reader["MINBE"];
            ReorderPoint = value == DBNull.Value ? (double?)null : Convert.ToDouble(value);
        }

        /// <summary>
        /// NULL maps to null rather than an empty string, so MergeWith can tell a missing value
        /// from a present one. Any other value is turned into text with ToString.
        /// </summary>
        private static string ReadString(DbDataReader reader, string columnName)
        {
            object value = reader[columnName];
            return value == DBNull.Value ? null : value.ToString();
        }
    }
}

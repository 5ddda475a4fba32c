/*
 * Gives a segment the abbreviated supplier name for one spare part as its original value. It finds
 * the supplier by joining the part's manufacturer name to the supplier records.
 */
namespace Espir_Properties.SAPMMDescriptions
{
    using System;
    using System.Data.Common;
    using System.Text;

    /// <summary>
    /// A sap mm desription segment abbrevname sub supplier
    /// </summary>
    [Serializable]
    public class SAPMMDescriptionSegmentAbbrevNameSubSupplier : SAPMMDescriptionSegment
    {
        /// <summary>
        /// Loads the original data.
        /// </summary>
        /// <param name="sapmmDescriptionLoadDataArguments">The sapmm description load data arguments.</param>
        public override void LoadOriginalData(SAPMMDescriptionSegmentArguments sapmmDescriptionLoadDataArguments)
        {
            // The arguments' parameters must supply a value for @SparePartID, the only placeholder
            // in this query.
            var sql = new StringBuilder();
            sql.Append("SELECT Abbrevsuppl.AbbrevSupplName");
            sql.Append(" FROM SparePart");
            sql.Append(" INNER JOIN (Abbrevsuppl INNER JOIN OrigSpareManuf ON Abbrevsuppl.SupplCode = OrigSpareManuf.SupplierCode) ");
            sql.Append(" ON SparePart.Manufact = OrigSpareManuf.CompanyName");
            sql.Append(" WHERE SparePart.SparePartID = @SparePartID");

            var command = sapmmDescriptionLoadDataArguments.Database.CreateSqlCommand(sql.ToString(), sapmmDescriptionLoadDataArguments.GetParameters());
            using (var reader = sapmmDescriptionLoadDataArguments.Database.ExecuteReader(command))
            {
                // When the join finds no supplier, OriginalValue keeps whatever it held before,
                // and the reader is still closed before returning.
                if (!reader.HasRows)
                {
                    sapmmDescriptionLoadDataArguments.Database.CloseAndDispose(reader);
                    return;
                }

                // Only the first row is read, so if several supplier names match, the rest are
                // ignored.
                reader.Read();
                var originalValueOrdinal = reader.GetOrdinal("AbbrevSupplName");
                // A NULL name becomes an empty string and any other name is trimmed, so "ABC  " is
                // stored as "ABC".
                OriginalValue = reader.IsDBNull(originalValueOrdinal) ? string.Empty : reader.GetString(originalValueOrdinal).Trim();
                sapmmDescriptionLoadDataArguments.Database.CloseAndDispose(reader);
            }
        }

        /// <summary>
        /// Gets the type of the segment.
        /// </summary>
        /// <returns>
        /// The type of the segment.
        /// </returns>
        public override SAPMMDescriptionSegmentTypes GetSegmentType()
        {
            return SAPMMDescriptionSegmentTypes.AbbrevNameSubSupplier;
        }
    }
}

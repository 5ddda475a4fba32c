namespace Espir_Properties.SAPMMDescriptions
{
    using System;
    using System.Text;

    /// <summary>
    /// Segment holding the abbreviated name of the manufacturer: the company of the supplier the
    /// SPIR uses for the spare part.
    /// </summary>
    [Serializable]
    public class SAPMMDescriptionSegmentAbbrevNameMfc : SAPMMDescriptionSegment
    {
        /// <summary>
        /// Needs the extended arguments (@SparePartID, then @spirId). A NULL name becomes an empty
        /// string; when nothing matches, OriginalValue keeps its previous value.
        /// </summary>
        public override void LoadOriginalData(SAPMMDescriptionSegmentArguments sapmmDescriptionLoadDataArguments)
        {
            var sql = new StringBuilder();
            sql.Append("SELECT Abbrevsuppl.AbbrevSupplName");
            sql.Append(" FROM SpirSpare INNER JOIN (SpareSuppl INNER JOIN (Company INNER JOIN Abbrevsuppl ON Company.SupplierCode = Abbrevsuppl.SupplCode)");
            sql.Append(" ON SpareSuppl.CompanyID = Company.COMPANYID) ON SpirSpare.SupplierID = SpareSuppl.SpareSupplID");
            sql.Append(" WHERE SpirSpare.SparePartID = @SparePartID AND SpirSpare.SpirID = @spirId");

            var database = sapmmDescriptionLoadDataArguments.Database;
            using (var reader = database.ExecuteReader(database.CreateSqlCommand(sql.ToString(), sapmmDescriptionLoadDataArguments.GetParameters())))
            {
                if (!reader.HasRows)
                {
                    database.CloseAndDispose(reader);
                    return;
                }

                reader.Read();
                var ordinal = reader.GetOrdinal("AbbrevSupplName");
                OriginalValue = reader.IsDBNull(ordinal) ? string.Empty : reader.GetString(ordinal).Trim();
                database.CloseAndDispose(reader);
            }
        }

        /// <summary>
        /// Returns the segment type this segment represents.
        /// </summary>
        public override SAPMMDescriptionSegmentTypes GetSegmentType()
        {
            return SAPMMDescriptionSegmentTypes.AbbrevNameMfc;
        }
    }
}

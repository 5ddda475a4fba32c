namespace Espir_Properties.SAPMMDescriptions {
    using System;
    using System.Data.Common;
    using System.Text;

    /// <summary>
    /// Represents a segment for the manufacturing description containing the MFC part number.
    /// </summary>
    [Serializable]
    public class SAPMMDescriptionSegmentMfcPartNr : SAPMMDescriptionSegment {
        /// <summary>
        /// Loads the MFC part number from the database.
        /// </summary>
        /// <param name="sapmmDescriptionLoadDataArguments">The arguments used to load the data from the database.</param>
        public override void LoadOriginalData(SAPMMDescriptionSegmentArguments sapmmDescriptionLoadDataArguments) {
            StringBuilder command = new StringBuilder();
            command.Append("SELECT SupplOrderNumb FROM SpareSuppl WHERE SparePartID = @SparePartID");

            DbCommand dbCommand = sapmmDescriptionLoadDataArguments.Database.CreateSqlCommand(command.ToString(), sapmmDescriptionLoadDataArguments.GetParameters());
            using (DbDataReader dataReader = sapmmDescriptionLoadDataArguments.Database.ExecuteReader(dbCommand)) {
                // No supplier row leaves OriginalValue as it was, so a stale value from an earlier
                // load survives.
                if (dataReader.HasRows == false) {
                    sapmmDescriptionLoadDataArguments.Database.CloseAndDispose(dataReader);
                    return;
                }
                // Only the first row is read; if the spare part has several suppliers, which order
                // number wins depends on the database's row order.
                dataReader.Read();

                int ordinal = dataReader.GetOrdinal("SupplOrderNumb");
                // A NULL column becomes an empty string rather than null, and stored padding is
                // trimmed away.
                this.OriginalValue = dataReader.IsDBNull(ordinal) ? string.Empty : dataReader.GetString(ordinal).Trim();

                // The reader is closed here and again by the using block on exit, so
                // CloseAndDispose must tolerate an already-disposed reader.
                sapmmDescriptionLoadDataArguments.Database.CloseAndDispose(dataReader);
            }
        }

        /// <summary>
        /// Returns the segment type this segment represents.
        /// </summary>
        /// <returns>The segment type this segment represents.</returns>
        public override SAPMMDescriptionSegmentTypes GetSegmentType() {
            return SAPMMDescriptionSegmentTypes.MfcPartNr;
        }
    }
}

/*
 * Loads a BOM title segment's original value from the EquipType column of SpirEquip, finding the
 * equipment by its id through the IDatabase abstraction. The query is parameterized, at most one
 * row is read, and the reader is handed back to the database object to be closed.
 */
using System;
using System.Text;
using System.Data;

namespace Espir_Properties
{
    using System;

    [Serializable]
    public class BomTitleSegmentMfcModelNr : BomTitleSegment
    {

        /// <summary>
        /// If the equipment id is not found, OriginalValue is left as it was. A NULL EquipType gives
        /// an empty OriginalValue.
        /// </summary>
        public override void LoadOriginalData(IDatabase database, double equipmentId)
        {
            var queryData = new StringBuilder();
            queryData.Append("SELECT EquipType FROM SpirEquip WHERE SPIREQUIPID=@EquipmentId");
            // The id is bound as a parameter rather than written into the SQL text, and its name
            // matches the @EquipmentId placeholder.
            var parameters = new System.Data.Common.DbParameter[] { database.CreateParameter("@EquipmentId", equipmentId) };

            var command = database.CreateSqlCommand(queryData.ToString(), parameters);

            using (var reader = database.ExecuteReader(command))
            {
                if (!reader.HasRows)
                {
                    database.CloseAndDispose(reader);
                    return;
                }

                reader.Read();

                var ordinal = reader.GetOrdinal("EquipType");
                OriginalValue = reader.IsDBNull(ordinal) ? string.Empty : reader.GetString(ordinal);
                database.CloseAndDispose(reader);
            }
        }
    }
}

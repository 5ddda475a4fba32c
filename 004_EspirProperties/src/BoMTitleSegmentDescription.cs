/*
 * Reads the equipment's EquipModel text from SpirEquip into the segment's OriginalValue. It runs a
 * parameterized query through IDatabase, reads at most one row and hands the reader back through
 * CloseAndDispose on each exit path.
 */
using System;
using System.Data.Common;
using System.Text;

namespace Espir_Properties
{
    [Serializable]
    public class BoMTitleSegmentDescription : BomTitleSegment
    {
        /// <summary>
        /// Loads the equipment description (SpirEquip.EquipModel) into OriginalValue; a NULL value
        /// becomes an empty string. An unknown equipment id leaves OriginalValue unchanged.
        /// </summary>
        public override void LoadOriginalData(IDatabase database, double equipmentId)
        {
            StringBuilder command = new StringBuilder();
            command.Append("SELECT EquipModel FROM SpirEquip WHERE SPIREQUIPID=@EquipmentId");

            var parameters = new DbParameter[]
                {
                    database.CreateParameter("@EquipmentId", equipmentId)
                };

            using (DbDataReader reader = database.ExecuteReader(database.CreateSqlCommand(command.ToString(), parameters)))
            {
                if (!reader.HasRows)
                {
                    database.CloseAndDispose(reader);
                    return;
                }

                // Only the first row is used, even if more rows match.
                reader.Read();

                int ordinal = reader.GetOrdinal("EquipModel");
                // Surrounding spaces are trimmed, so "  Pump X " becomes "Pump X".
                OriginalValue = reader.IsDBNull(ordinal) ? string.Empty : reader.GetString(ordinal).Trim();

                database.CloseAndDispose(reader);
            }
        }
    }
}

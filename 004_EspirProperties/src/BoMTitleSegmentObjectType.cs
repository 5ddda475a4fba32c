/*
 * A segment whose source value is the ObjectType column of the equipment's SpirEquip row. When no
 * row matches, OriginalValue keeps whatever it held. A null column becomes an empty string, and
 * text is used as stored, without trimming.
 */
using System;
using System.Data.Common;
using System.Text;

namespace Espir_Properties
{
    [Serializable]
    public class BoMTitleSegmentObjectType : BomTitleSegment
    {
        public override void LoadOriginalData(IDatabase database, double equipmentId)
        {
            StringBuilder command = new StringBuilder();
            command.Append("SELECT ObjectType FROM SpirEquip WHERE SPIREQUIPID=@EquipmentId");

            var parameters = new DbParameter[]
                {
                    database.CreateParameter("@EquipmentId", equipmentId)
                };

            DbCommand dbCommand = database.CreateSqlCommand(command.ToString(), parameters);

            using (DbDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (!reader.HasRows)
                {
                    database.CloseAndDispose(reader);
                    return;
                }

                reader.Read();

                int ordinal = reader.GetOrdinal("ObjectType");
                OriginalValue = reader.IsDBNull(ordinal) ? String.Empty : reader.GetString(ordinal);

                database.CloseAndDispose(reader);
            }
        }
    }
}

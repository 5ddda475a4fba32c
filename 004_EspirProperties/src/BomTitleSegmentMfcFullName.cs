/*
 * A segment whose source value is the name of the equipment's manufacturer company, found by
 * joining Company on SpirEquip.EquipManuf. The name is trimmed, and a null name gives an empty
 * string. When no row matches, for example when no company has that id, OriginalValue is left
 * unchanged.
 */
using System;
using System.Data.Common;
using System.Text;

namespace Espir_Properties
{
    [Serializable]
    public class BomTitleSegmentMfcFullName : BomTitleSegment
    {
        public override void LoadOriginalData(IDatabase database, double equipmentId)
        {
            StringBuilder command = new StringBuilder();
            command.Append("SELECT Company.Name");
            command.Append(" FROM Company INNER JOIN SpirEquip ON Company.COMPANYID = SpirEquip.EquipManuf");
            command.Append(" WHERE SpirEquip.SPIREQUIPID = @EquipmentId");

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

                int ordinal = reader.GetOrdinal("Name");
                OriginalValue = reader.IsDBNull(ordinal) ? string.Empty : reader.GetString(ordinal).Trim();

                database.CloseAndDispose(reader);
            }
        }
    }
}

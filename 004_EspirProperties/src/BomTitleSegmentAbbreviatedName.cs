using System;
using System.Data.Common;
using System.Text;

namespace Espir_Properties
{
    [Serializable]
    public class BomTitleSegmentAbbreviatedName : BomTitleSegment
    {
        /// <summary>
        /// Loads the abbreviated name of the equipment manufacturer (Abbrevsuppl, matched on the
        /// company's supplier code) into OriginalValue; a NULL name becomes an empty string. When
        /// no row matches, OriginalValue keeps whatever it held before.
        /// </summary>
        public override void LoadOriginalData(IDatabase database, double equipmentId)
        {
            StringBuilder command = new StringBuilder();
            command.Append("SELECT Abbrevsuppl.AbbrevSupplName");
            command.Append(" FROM (SpirEquip INNER JOIN Company ON Company.COMPANYID = SpirEquip.EquipManuf)");
            command.Append(" INNER JOIN Abbrevsuppl ON Abbrevsuppl.SupplCode = Company.SupplierCode");
            command.Append(" WHERE SpirEquip.SPIREQUIPID = @EquipmentId");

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

                reader.Read();

                int ordinal = reader.GetOrdinal("AbbrevSupplName");
                OriginalValue = reader.IsDBNull(ordinal) ? string.Empty : reader.GetString(ordinal).Trim();

                database.CloseAndDispose(reader);
            }
        }
    }
}

using System.Data;
using System.Data.Common;
using Espir_Properties;

namespace Espir_Data
{
    /// <summary>
    /// Data access layer for SpareSpirEquip objects: the link of a spare part to one equipment,
    /// identified by SpirEquipId and SparePartID.
    /// </summary>
    public class SpareSpirEquipData
    {
        private static Database database;

        static SpareSpirEquipData()
        {
            Database.GetInstance(ref database);
        }

        /// <summary>
        /// Gets the links of a spare part to the equipment of a SPIR.
        /// </summary>
        public DataTable GetSpareSpirEquipList(int SpirID, int SparePartID)
        {
            string sql = "SELECT SpareSpirEquip.* FROM SpareSpirEquip INNER JOIN SpirEquip ON SpareSpirEquip.SpirEquipId = SpirEquip.SPIREQUIPID " +
                         "WHERE SpirEquip.SpirId = @SpirID AND SpareSpirEquip.SparePartID = @SparePartID";
            DbParameter[] prm = { database.CreateParameter("@SpirID", SpirID), database.CreateParameter("@SparePartID", SparePartID) };
            return database.ExecuteDataSet(database.CreateSqlCommand(sql, prm)).Tables[0];
        }

        /// <summary>
        /// Builds the SpareSpirEquip INSERT or UPDATE. The key columns come last in both, so the
        /// parameters are in the same order for either statement.
        /// </summary>
        public void BuildQuery(SpareSpirEquip spareSpirEquip, out string sql, out DbParameter[] prm)
        {
            if (spareSpirEquip.IsNew)
            {
                sql = "INSERT INTO SpareSpirEquip (NoPartsEquip, PartIndic, DrawNo, PosNo, ConsumsRate, CheckField, URLTechSpec, URLManufDraw, URLTechManual, SpirEquipId, SparePartID) " +
                      "VALUES (@NoPartsEquip, @PartIndic, @DrawNo, @PosNo, @ConsumsRate, @CheckField, @URLTechSpec, @URLManufDraw, @URLTechManual, @SpirEquipId, @SparePartID)";
            }
            else
            {
                sql = "UPDATE SpareSpirEquip SET NoPartsEquip = @NoPartsEquip, PartIndic = @PartIndic, DrawNo = @DrawNo, PosNo = @PosNo, ConsumsRate = @ConsumsRate, " +
                      "CheckField = @CheckField, URLTechSpec = @URLTechSpec, URLManufDraw = @URLManufDraw, URLTechManual = @URLTechManual " +
                      "WHERE SpirEquipId = @SpirEquipId AND SparePartID = @SparePartID";
            }

            prm = new[]
            {
                database.CreateParameter("@NoPartsEquip", spareSpirEquip.NoPartsEquip),
                database.CreateParameter("@PartIndic", spareSpirEquip.PartIndic),
                database.CreateParameter("@DrawNo", spareSpirEquip.DrawNo),
                database.CreateParameter("@PosNo", spareSpirEquip.PosNo),
                database.CreateParameter("@ConsumsRate", spareSpirEquip.ConsumsRate),
                database.CreateParameter("@CheckField", spareSpirEquip.CheckField),
                database.CreateParameter("@URLTechSpec", spareSpirEquip.URLTechSpec),
                database.CreateParameter("@URLManufDraw", spareSpirEquip.URLManufDraw),
                database.CreateParameter("@URLTechManual", spareSpirEquip.URLTechManual),
                database.CreateParameter("@SpirEquipId", spareSpirEquip.SpirEquipID),
                database.CreateParameter("@SparePartID", spareSpirEquip.SparePartID)
            };
        }

        /// <summary>
        /// Inserts or updates the link (see BuildQuery).
        /// </summary>
        public void SaveSpareSpirEquip(SpareSpirEquip mySpareSpirEquip)
        {
            string sql;
            DbParameter[] prm;
            BuildQuery(mySpareSpirEquip, out sql, out prm);
            database.ExecuteNonQuery(database.CreateSqlCommand(sql, prm));
        }

        /// <summary>
        /// Gets the link of a spare part to one equipment, or null when there is none.
        /// </summary>
        public SpareSpirEquip GetFullSpareSpirEquip(double SpirEquipID, int SparePartID)
        {
            string sql = "SELECT NoPartsEquip, PartIndic, DrawNo, PosNo, ConsumsRate, SpirEquipId, SparePartID, SpareSpirEquipID, CheckField, URLTechSpec, URLManufDraw, URLTechManual " +
                         "FROM SpareSpirEquip WHERE SpirEquipId = @SpirEquipId AND SparePartID = @SparePartID";
            DbParameter[] prm = { database.CreateParameter("@SpirEquipId", SpirEquipID), database.CreateParameter("@SparePartID", SparePartID) };
            using (DbDataReader reader = database.ExecuteReader(database.CreateSqlCommand(sql, prm)))
            {
                SpareSpirEquip spareSpirEquip = null;
                if (reader.Read())
                {
                    spareSpirEquip = new SpareSpirEquip();
                    if (!reader.IsDBNull(0)) spareSpirEquip.NoPartsEquip = reader.GetInt32(0);
                    if (!reader.IsDBNull(1)) spareSpirEquip.PartIndic = reader.GetString(1);
                    if (!reader.IsDBNull(2)) spareSpirEquip.DrawNo = reader.GetString(2);
                    if (!reader.IsDBNull(3)) spareSpirEquip.PosNo = reader.GetString(3);
                    if (!reader.IsDBNull(4)) spareSpirEquip.ConsumsRate = reader.GetString(4);
                    spareSpirEquip.SpirEquipID = reader.GetDouble(5);
                    spareSpirEquip.SparePartID = reader.GetInt32(6);
                    spareSpirEquip.SpareSpirEquipID = reader.GetInt32(7);
                    if (!reader.IsDBNull(8)) spareSpirEquip.CheckField = reader.GetBoolean(8);
                    if (!reader.IsDBNull(9)) spareSpirEquip.URLTechSpec = reader.GetString(9);
                    if (!reader.IsDBNull(10)) spareSpirEquip.URLManufDraw = reader.GetString(10);
                    if (!reader.IsDBNull(11)) spareSpirEquip.URLTechManual = reader.GetString(11);
                    spareSpirEquip.IsNew = false;
                    spareSpirEquip.IsDirty = false;
                }
                database.CloseAndDispose(reader);
                return spareSpirEquip;
            }
        }

        /// <summary>
        /// Gets the equipment of a SPIR (SPIREQUIPID, ParentEquip, NumberUnits), one row per linked
        /// spare part with its number (NoPartsEquip) and the SPIR's supplier price and currency of
        /// that part. With includeEquipmentWithoutSpares the equipment without parts come along
        /// once, with NULL in the part columns.
        /// </summary>
        public DataTable GetSpirSpareEquipList(int SpirID, bool includeEquipmentWithoutSpares)
        {
            string join = includeEquipmentWithoutSpares ? "LEFT JOIN" : "INNER JOIN";
            string sql = "SELECT SpirEquip.SPIREQUIPID, SpirEquip.ParentEquip, SpirEquip.NumberUnits, SpareSpirEquip.SparePartID, SpareSpirEquip.NoPartsEquip, " +
                         "SpareSuppl.SupplPrice, SpareSuppl.Currency " +
                         "FROM ((SpirEquip " + join + " SpareSpirEquip ON SpirEquip.SPIREQUIPID = SpareSpirEquip.SpirEquipId) " +
                         "LEFT JOIN SpirSpare ON (SpareSpirEquip.SparePartID = SpirSpare.SparePartID AND SpirEquip.SpirId = SpirSpare.SpirID)) " +
                         "LEFT JOIN SpareSuppl ON SpirSpare.SupplierID = SpareSuppl.SpareSupplID " +
                         "WHERE SpirEquip.SpirId = @SpirID";
            DbParameter[] prm = { database.CreateParameter("@SpirID", SpirID) };
            return database.ExecuteDataSet(database.CreateSqlCommand(sql, prm)).Tables[0];
        }
    }
}

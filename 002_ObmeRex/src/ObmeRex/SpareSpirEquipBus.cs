using System.Data;
using Espir_Data;
using Espir_Properties;

namespace ObmeRex
{
    /// <summary>
    /// Business facade over SpareSpirEquipData: the links between spare parts and the equipment
    /// of a SPIR, with the number of parts per equipment.
    /// </summary>
    public class SpareSpirEquipBus
    {
        private static SpareSpirEquipData spareSpirEquipData = new SpareSpirEquipData();

        /// <summary>
        /// The link of a spare part to an equipment, or null when the part is not linked to it.
        /// </summary>
        public SpareSpirEquip GetFullSpareSpirEquip(double spirEquipId, int sparePartId)
        {
            return spareSpirEquipData.GetFullSpareSpirEquip(spirEquipId, sparePartId);
        }

        /// <summary>
        /// Inserts (IsNew) or updates a link and returns it as stored.
        /// </summary>
        public SpareSpirEquip SaveSpareSpirEquip(SpareSpirEquip spareSpirEquip)
        {
            spareSpirEquipData.SaveSpareSpirEquip(spareSpirEquip);
            return spareSpirEquipData.GetFullSpareSpirEquip(spareSpirEquip.SpirEquipID, spareSpirEquip.SparePartID);
        }

        /// <summary>
        /// The equipment of a SPIR (SPIREQUIPID, ParentEquip, NumberUnits) with the number of each
        /// linked part (NoPartsEquip) and its supplier price and currency; with
        /// includeEquipmentWithoutSpares the equipment without parts come along, with NULL parts.
        /// </summary>
        public DataTable GetSpirSpareEquipList(int spirId, bool includeEquipmentWithoutSpares)
        {
            return spareSpirEquipData.GetSpirSpareEquipList(spirId, includeEquipmentWithoutSpares);
        }
    }
}

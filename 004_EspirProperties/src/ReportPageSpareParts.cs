using System.Collections.Generic;

namespace Espir_Properties
{
    /// <summary>
    /// One page of the SPIR form: up to seven equipment, loaded with their spare parts, and the
    /// spare-part rows that count the parts on each of them.
    /// </summary>
    public class ReportPageSpareParts
    {
        public EquipmentList eqlist = new EquipmentList();

        /// <summary>
        /// True when the form shows drawing and position numbers; a part then gets a row for each
        /// drawing and position it has on the page's equipment.
        /// </summary>
        public bool drawNos;

        /// <summary>
        /// One row per spare part of the page's equipment, in SPIR item order, with in counts[i]
        /// the number of the part on the i-th equipment.
        /// </summary>
        public List<ReportRowSparepart> spList()
        {
            List<ReportRowSparepart> rows = new List<ReportRowSparepart>();
            for (int i = 0; i < eqlist.Count; i++)
            {
                foreach (SP sparePart in eqlist[i].Spareparts)
                {
                    ReportRowSparepart row = rows.Find(r => r.sparepart.SpareParts.SparepartID == sparePart.SpareParts.SparepartID
                        && (!drawNos || (r.sparepart.SpareSpirEquips.DrawNo == sparePart.SpareSpirEquips.DrawNo
                                         && r.sparepart.SpareSpirEquips.PosNo == sparePart.SpareSpirEquips.PosNo)));
                    if (row == null)
                    {
                        row = new ReportRowSparepart(eqlist.Count) { sparepart = sparePart };
                        rows.Add(row);
                    }
                    row.counts[i] = sparePart.SpareSpirEquips.NoPartsEquip;
                }
            }
            rows.Sort((a, b) => string.CompareOrdinal(a.sparepart.SpareAdvices.SPIRItemNo, b.sparepart.SpareAdvices.SPIRItemNo));
            return rows;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace Espir_Properties
{
    /// <summary>
    /// Report column with, per SPIR, the number of spares installed: part count times units along
    /// the whole parent chain.
    /// </summary>
    public class TotalNumberOfSparesInstalledColumn : IEspirColumn
    {
        private readonly List<int> spirIds;
        private readonly ObmeRex.SpareSpirEquipBus spareSpirEquipBus;
        private readonly ObmeRex.SPBus spBus;

        public TotalNumberOfSparesInstalledColumn(List<int> spirIds, ObmeRex.SPBus spBus, ObmeRex.SpareSpirEquipBus spareSpirEquipBus)
        {
            if (spirIds == null)
            {
                throw new ArgumentNullException("spirIds");
            }
            this.spirIds = spirIds;
            this.spBus = spBus;
            this.spareSpirEquipBus = spareSpirEquipBus;
            Data = new List<string>();
        }

        public List<string> Data { get; private set; }

        public string ColumnHeaderName
        {
            get { return "Total # of spares installed"; }
        }

        public void Load()
        {
            //spareSpirEquipBus.GetSpirSpareEquipList heeft als enige parameter: spirID
            // Het resultaat is een DataTable.
            // Er wordt gekeken naar de kolom 'NoPartsEquip'
            // Daarnaast is de kolom 'NumberUnits' belangrijk.
            // De kolom 'ParentEquip' wordt gebruikt om door de boom te traverseren: 
            // een lus die net zolang naar de parent kijkt totdat die naar zichzelf verwijst.

            foreach (int spirId in spirIds)
            {
                var totalSparesInstalled = (long)0;
                var countNumberOfSpareUnits = spareSpirEquipBus.GetSpirSpareEquipList(spirId, true);

                foreach (DataRow row in countNumberOfSpareUnits.Rows)
                {
                    if (row["NoPartsEquip"] != DBNull.Value)
                    {
                        //Now one can proceed to the parents and do some matrix multiplication
                        var numberOfSparesPerTopAssy = Convert.ToInt64(row["NoPartsEquip"])*Convert.ToInt64(row["NumberUnits"]);

                        DataRow parentTrace = row; 

                        //Collect Parents
                        for (long searchParent = Convert.ToInt64(parentTrace["ParentEquip"]); searchParent != Convert.ToInt64(parentTrace["SPIREQUIPID"]); searchParent = Convert.ToInt64(parentTrace["ParentEquip"]))
                        {
                            parentTrace = countNumberOfSpareUnits.Select(string.Format("SPIREQUIPID='{0}'", searchParent))[0];
                            // Each ancestor multiplies the count by its units; for example 6 times
                            // 4 units gives 24.
                            numberOfSparesPerTopAssy *= Convert.ToInt64(parentTrace["NumberUnits"]);
                        }

                        //Children are not collected: all nodes not containing spares keep 'NULL' as their 'NoPartsEquip' value.
                        //Also the total number of unused spareparts are non-essential to this column, therefore they are omitted despite of the natural order.

                        totalSparesInstalled += numberOfSparesPerTopAssy;
                    }
                }
                // The invariant culture keeps the number free of group separators.
                Data.Add(totalSparesInstalled.ToString(CultureInfo.InvariantCulture));
            }
        }
    }
}

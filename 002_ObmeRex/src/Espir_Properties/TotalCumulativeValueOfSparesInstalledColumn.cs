/*
 * For each SPIR id, totals the value of the installed spare parts in that SPIR's spare equipment
 * list and appends one formatted number to Data. Load finds each equipment row that has a parts
 * count and multiplies that count by the unit counts of the row and of each of its ancestors.
 * CalculatePriceInstalledSpareParts then converts the price with a cached currency and exchange
 * rate. ChangeExchangeRate refreshes that cache only when a row's currency differs from the last
 * one used, and the cache is kept between rows and between SPIR ids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ObmeRex;

namespace Espir_Properties
{
    public class TotalCumulativeValueOfSparesInstalledColumn : IEspirColumn
    {
        private readonly List<int> spirIds;
        private readonly SPBus spBus;
        private readonly SpareSpirEquipBus spareSpirEquipBus;
        private readonly SpareSupplierBus spareSupplierBus;
        private readonly BaseTablesBus baseTablesBus;
        private string currency;
        private double exchangeRate;

        public TotalCumulativeValueOfSparesInstalledColumn(List<int> spirIds, SPBus spBus, SpareSpirEquipBus spareSpirEquipBus, SpareSupplierBus spareSupplierBus, BaseTablesBus baseTablesBus)
        {
            if(spirIds == null)
            {
                throw new ArgumentNullException("spirIds");
            }
            this.spirIds = spirIds;
            this.spBus = spBus;
            this.spareSpirEquipBus = spareSpirEquipBus;
            this.spareSupplierBus = spareSupplierBus;
            this.baseTablesBus = baseTablesBus;
            Data = new List<string>();
            currency = string.Empty;
        }

        public List<string> Data { get; private set; }

        public string ColumnHeaderName
        {
            get
            {
                return "Total cum $(USD) value of spares installed";
            }
        }

        public void Load()
        {
            foreach (int spirId in spirIds)
            {
                double totalAmountInstalledSpares = 0.0;

                DataTable spirSpareEquipmentList = spareSpirEquipBus.GetSpirSpareEquipList(spirId, true);

                foreach (DataRow equipment in spirSpareEquipmentList.Rows)
                {
                    if (equipment["NoPartsEquip"] != DBNull.Value)
                    {
                        // Parts installed for this row are parts per unit times units, e.g.
                        // NoPartsEquip 2 and NumberUnits 3 give 6.
                        long numberOfInstalledSpareParts = Convert.ToInt64(equipment["NoPartsEquip"]) * Convert.ToInt64(equipment["NumberUnits"]);
                        DataRow equip = equipment;
                        // Climbs the ParentEquip chain until it reaches a row whose ParentEquip
                        // equals its own SPIREQUIPID, which is the top of the tree, multiplying by
                        // every ancestor's NumberUnits; e.g. 6 parts under a parent with 4 units
                        // give 24.
                        for (long spirEquipId = Convert.ToInt64(equip["ParentEquip"]); spirEquipId != Convert.ToInt64(equip["SPIREQUIPID"]); spirEquipId = Convert.ToInt64(equip["ParentEquip"]))
                        {
                            // Takes the first row matching the parent id from the same SPIR's
                            // list.
                            equip = spirSpareEquipmentList.Select(string.Format("SPIREQUIPID='{0}'", spirEquipId))[0];
                            numberOfInstalledSpareParts *= Convert.ToInt64(equip["NumberUnits"]);
                        }

                        totalAmountInstalledSpares += CalculatePriceInstalledSpareParts(numberOfInstalledSpareParts, Convert.ToDouble(equipment["SupplPrice"]), equipment["Currency"].ToString());

                    }
                }
                // Rounds to at most two decimals with no trailing zeros, e.g. 12.345 becomes
                // "12.35" and 10.0 becomes "10".
                string totalAmountInstalledSparesFormatted = string.Format("{0:0.##}", totalAmountInstalledSpares);
                Data.Add(totalAmountInstalledSparesFormatted);
            }
        }

        private double CalculatePriceInstalledSpareParts(long numberOfInstalledSpareParts, double supplPrice, string supplCurrency)
        {
            double price = supplPrice * numberOfInstalledSpareParts;

            // currency starts empty, so the first call always loads a rate, and consecutive rows
            // in the same currency reuse the cached rate without a lookup.
            if(currency != supplCurrency)
            {
                ChangeExchangeRate(supplCurrency);
            }

            // The line total is divided by the cached rate, e.g. a price of 50 for 2 parts at rate
            // 4 gives 25.
            return price / exchangeRate;
        }

        /// <summary>
        /// Reads the currency table, takes the first row whose ISOCODE equals the spare part's
        /// currency, and caches both its code and its exchange rate.
        /// </summary>
        private void ChangeExchangeRate(string currencyOfSparePart)
        {
            DataTable currencies = baseTablesBus.GetCurrency();
            DataRow[] currencyRow = currencies.Select(string.Format("ISOCODE = '{0}'", currencyOfSparePart));
            currency = currencyRow[0]["ISOCODE"].ToString();
            exchangeRate = Convert.ToDouble(currencyRow[0]["EXCHANGERATE"]);
        }
    }
}

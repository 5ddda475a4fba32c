/*
 * Orders equipment by description (EquipModel) and breaks ties by model/type number (EquipType).
 */
using System.Collections.Generic;

namespace Espir_Properties
{
    public class Equipment_SortByModelType : IComparer<Equipment>, IComparer<object>
    {
        #region IComparer<Equipment> Members

        public int Compare(object a, object b)
        {
            return Compare((Equipment) a, (Equipment) b);
        }

        /// <summary>
        /// Uses culture-sensitive String.CompareTo; both items and their EquipModel must be
        /// non-null. For example, equal models with types "B" and "A" give a positive result.
        /// </summary>
        public int Compare(Equipment a, Equipment b)
        {
            if (a.EquipModel.Equals(b.EquipModel))
            {
                return a.EquipType.CompareTo(b.EquipType);
            }
            return a.EquipModel.CompareTo(b.EquipModel);
        }

        #endregion
    }
}

using System.Collections.Generic;

namespace Espir_Properties
{
    /// <summary>
    /// Sorts a collection of Equipment
    /// </summary>
    public interface IEquipmentSorter
    {
        /// <summary>
        /// Gets the sorted equipment
        /// </summary>
        List<Equipment> SortedEquipment { get; }

        /// <summary>
        /// Sort the Equipment
        /// </summary>
        void Sort();
    }
}

using System;
using System.Collections.Generic;

namespace Espir_Properties
{
    /// <summary>
    /// Sorts a list of <see cref="Equipment"/> into tree sorted order.
    /// </summary>
    public class FlattenedTreeEquipmentSorter : IEquipmentSorter
    {
        /// <summary>
        /// This is the caller's list; Sort reorders it in place.
        /// </summary>
        private readonly List<Equipment> unsortedEquipment;

        public FlattenedTreeEquipmentSorter(List<Equipment> unsortedEquipment)
        {
            if (unsortedEquipment == null)
            {
                throw new ArgumentNullException("unsortedEquipment");
            }

            this.unsortedEquipment = unsortedEquipment;
            this.SortedEquipment = new List<Equipment>();
        }

        /// <summary>
        /// Gets the result of the sorting.
        /// </summary>
        /// <value>The sorted equipment.</value>
        public List<Equipment> SortedEquipment { get; private set; }

        /// <summary>
        /// Sorts the unsorted equipment.
        /// </summary>
        public void Sort()
        {
            //sorted the unsorted equipment by ids once, so we don't need to go over it twice.
            unsortedEquipment.Sort(CompareEquipmentById);

            //clear the sorted equipment, to ensure no duplicates.
            this.SortedEquipment = new List<Equipment>();
            
            //get a list of all the root level equipment.
            var rootLevelEquipment = GetRootLevelEquipment();

            //sort all equipment that are children of root level children we found.
            foreach (var root in rootLevelEquipment)
            {
                SortedEquipment.Add(root);
                SortSubEquipment(root.SpirEquipID);
            }
        }

        /// <summary>
        /// Compares two pieces of equipment by their ID.
        /// </summary>
        /// <param name="equipment">The equipment.</param>
        /// <param name="compareTo">The compare to.</param>
        /// <returns>
        /// Returns 0 if they have the same id, if only one of the equipment is null, returns that one will has the lower sort order. Otherwise returns when equipment has a higher id.
        /// </returns>
        private static int CompareEquipmentById(Equipment equipment, Equipment compareTo)
        {
            if (equipment == null && compareTo == null)
            {
                return 0;
            }

            if (equipment == null)
            {
                return -1;
            }

            if (compareTo == null)
            {
                return 1;
            }

            var result = equipment.SpirEquipID.CompareTo(compareTo.SpirEquipID);

            //prevent equipment from being sorted with sublevel equipment, as that would result in
            //strange looking ui.
            if (result == 0)
            {
                // Equal ids never compare as 0, so this comparer is not consistent; List.Sort may
                // throw or order such items arbitrarily.
                return 1;
            }

            return result;
        }

        /// <summary>
        /// Gets all the equipment that are at root level (these are the ones that are their own parent).
        /// </summary>
        /// <returns>List of root level equipment.</returns>
        public List<Equipment> GetRootLevelEquipment()
        {
            // A root is equipment whose parent id equals its own id.
            return unsortedEquipment.FindAll(e => e.SpirEquipID.Equals(e.ParentEquip));
        }

        /// <summary>
        /// Sorts the sub equipment of the equipment with the given id.
        /// </summary>
        /// <param name="parentId">The parent id.</param>
        /// <param name="isSubSubEquipment">set to true if the sub equipment is 2 levels lower than the main.</param>
        private void SortSubEquipment(double parentId, bool isSubSubEquipment = false)
        {
            //get the equipment
            var equipment = GetSubEquipment(parentId);

            // Depth-first: each child is placed directly under its parent, followed by its own
            // subtree.
            foreach (var e in equipment)
            {
                //add it to the sorted equipment.
                this.SortedEquipment.Add(e);

                e.IsSubEquipment = true;
                // Every level below the first is flagged as sub-sub equipment. A cycle that does
                // not involve a self-parent would make this recursion endless.
                e.IsSubSubEquipment = isSubSubEquipment;

                //try to get the sub equipment of the equipment.
                SortSubEquipment(e.SpirEquipID, true);
            }
        }

        /// <summary>
        /// Gets all the sub equipment for the supplied parent id.
        /// </summary>
        /// <param name="parentId">The parent id.</param>
        /// <returns>All equipment that have the given parent id, except the ones that are its own parent</returns>
        private IEnumerable<Equipment> GetSubEquipment(double parentId)
        {
            // A self-parented item is excluded here so that a root is never listed as its own
            // child.
            return unsortedEquipment.FindAll(e => (e.ParentEquip.Equals(parentId)) && !(e.SpirEquipID.Equals(parentId)));
        }
    }
}

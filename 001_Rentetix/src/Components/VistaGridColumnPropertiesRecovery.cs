/*
 * Stores and reapplies a grid's per-column display index, visibility and width, plus its sorted
 * column and direction, through VistaGridDataGridViewSetting.Default. Store records one item per
 * column under the grid's Name and saves the settings. Recover reads that entry back, applies the
 * items in display order and then re-sorts. The four StoreAndRecover flags are read by both calls,
 * choosing which properties are captured and which are applied.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Rentetix.Components
{
    public class VistaGridColumnPropertiesRecovery
    {
        #region Properties

        public bool StoreAndRecoverWidth { get; set; }
        public bool StoreAndRecoverVisibility { get; set; }
        public bool StoreAndRecoverDisplayIndex { get; set; }
        public bool StoreAndRecoverSortedColumn { get; set; }


        public bool AutomaticStorage { get; set; }
        public bool AutomaticRecovery { get; set; }
        #endregion


        #region Public
        public void Store(VistaGrid grid)
        {
            // ColumnIndex is the column's position in Columns, not its display position, and
            // Recover uses it to reach the same column again.
            var columnOrder = new List<VistaGridColumnPropertiesItem>();

            var columns = grid.Columns;
            
            for (int i = 0; i < columns.Count; i++)
            {
                var item = new VistaGridColumnPropertiesItem
                               {
                                   ColumnIndex = i
                               };

                if (this.StoreAndRecoverDisplayIndex) item.DisplayIndex = columns[i].DisplayIndex;
                if (this.StoreAndRecoverVisibility) item.Visible = columns[i].Visible;
                if (this.StoreAndRecoverWidth) item.Width = columns[i].Width;

                columnOrder.Add(item);
            }

            // Assigning through the indexer replaces any list saved earlier for a grid with the
            // same Name.
            VistaGridDataGridViewSetting.Default.ColumnOrder[grid.Name] = columnOrder;

            // When the flag is off or no column is sorted, the previously saved sort name and
            // order stay as they were.
            if (this.StoreAndRecoverSortedColumn && grid.SortedColumn != null)
            {
                VistaGridDataGridViewSetting.Default.SortedColumnName = grid.SortedColumn.Name;
                VistaGridDataGridViewSetting.Default.SortedColumnOrder = grid.SortOrder;
            }

            VistaGridDataGridViewSetting.Default.Save();
        }

        public void Recover(VistaGrid grid)
        {
            if (!VistaGridDataGridViewSetting.Default.ColumnOrder.ContainsKey(grid.Name))
            {
                return;
            }

            var columnOrderItems = VistaGridDataGridViewSetting.Default.ColumnOrder[grid.Name];
            // A key holding a null list is treated the same as a missing key.
            if (columnOrderItems == null)
            {
                return;
            }

            // Sorting in place by DisplayIndex means display indices are assigned in ascending
            // order, e.g. items stored with 2, 0, 1 are applied as 0, 1, 2.
            columnOrderItems.Sort(CompareColumnOrderItemsByDisplayIndex);
            
            foreach (var columnOrderItem in columnOrderItems)
            {
                if (this.StoreAndRecoverDisplayIndex) grid.Columns[columnOrderItem.ColumnIndex].DisplayIndex = columnOrderItem.DisplayIndex;
                if (this.StoreAndRecoverVisibility) grid.Columns[columnOrderItem.ColumnIndex].Visible = columnOrderItem.Visible;
                if (this.StoreAndRecoverWidth) grid.Columns[columnOrderItem.ColumnIndex].Width = columnOrderItem.Width;
            }

            this.RestoreSortedColumn(grid);
        }

        /// <summary>
        /// Orders items by DisplayIndex, with null items placed before non-null ones.
        /// </summary>
        private static int CompareColumnOrderItemsByDisplayIndex(VistaGridColumnPropertiesItem original, VistaGridColumnPropertiesItem compareTo)
        {
            if (original == null && compareTo == null)
            {
                return 0;
            }

            if (original == null)
            {
                return -1;
            }

            if (compareTo == null)
            {
                return 1;
            }

            var result = original.DisplayIndex.CompareTo(compareTo.DisplayIndex);

            if (result == 0)
            {
                return 1;
            }

            return result;
        }
        #endregion


        #region Private
        private void RestoreSortedColumn(VistaGrid grid)
        {
            if (!this.StoreAndRecoverSortedColumn)
            {
                return;
            }

            // The column is looked up by the saved name rather than by position.
            var columnToSort = grid.Columns[VistaGridDataGridViewSetting.Default.SortedColumnName];
            
            // A null result, as when no column carries the saved name, ends without sorting.
            if (columnToSort == null)
            {
                return;
            }

            // Only a stored Descending sorts descending; Ascending or None both map to Ascending.
            var sortOrder = VistaGridDataGridViewSetting.Default.SortedColumnOrder == SortOrder.Descending ? System.ComponentModel.ListSortDirection.Descending : System.ComponentModel.ListSortDirection.Ascending;
            grid.Sort(columnToSort, sortOrder);
        }
        #endregion
    }
}

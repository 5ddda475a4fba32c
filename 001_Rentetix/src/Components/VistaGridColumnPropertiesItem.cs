using System;

namespace Rentetix.Components
{
    /// <summary>
    /// The stored display index, visibility and width of one VistaGrid column, by its index in Columns.
    /// </summary>
    [Serializable]
    public class VistaGridColumnPropertiesItem
    {
        /// <summary>
        /// Position of the column in the grid's Columns.
        /// </summary>
        public int ColumnIndex { get; set; }

        /// <summary>
        /// Stored DisplayIndex of the column.
        /// </summary>
        public int DisplayIndex { get; set; }

        /// <summary>
        /// Stored visibility of the column.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Stored width of the column.
        /// </summary>
        public int Width { get; set; }
    }
}

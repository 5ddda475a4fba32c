using System.Collections.Generic;
using System.Configuration;
using System.Windows.Forms;

namespace Rentetix.Components
{
    /// <summary>
    /// User settings of the VistaGrids: the column properties per grid Name and the one sorted column
    /// shared by all grids.
    /// </summary>
    internal sealed class VistaGridDataGridViewSetting : ApplicationSettingsBase
    {
        private static VistaGridDataGridViewSetting defaultInstance = (VistaGridDataGridViewSetting)Synchronized(new VistaGridDataGridViewSetting());

        /// <summary>
        /// The columns are changed in place; Mono writes a setting on Save only once it has been
        /// assigned, so they are assigned again before each Save.
        /// </summary>
        private VistaGridDataGridViewSetting()
        {
            this.SettingsSaving += (sender, e) => this["ColumnOrder"] = this["ColumnOrder"];
        }

        /// <summary>
        /// The one instance the grids share.
        /// </summary>
        public static VistaGridDataGridViewSetting Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Column properties per grid Name; empty until a grid is stored.
        /// </summary>
        [UserScopedSetting]
        [SettingsSerializeAs(SettingsSerializeAs.Binary)]
        public Dictionary<string, List<VistaGridColumnPropertiesItem>> ColumnOrder
        {
            get
            {
                if (this["ColumnOrder"] == null)
                {
                    this["ColumnOrder"] = new Dictionary<string, List<VistaGridColumnPropertiesItem>>();
                }
                return (Dictionary<string, List<VistaGridColumnPropertiesItem>>)this["ColumnOrder"];
            }
            set { this["ColumnOrder"] = value; }
        }

        /// <summary>
        /// Name of the column last sorted in a stored grid; empty when none.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SortedColumnName
        {
            get { return (string)this["SortedColumnName"]; }
            set { this["SortedColumnName"] = value; }
        }

        /// <summary>
        /// Sort order of that column.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("None")]
        public SortOrder SortedColumnOrder
        {
            get { return (SortOrder)this["SortedColumnOrder"]; }
            set { this["SortedColumnOrder"] = value; }
        }
    }
}

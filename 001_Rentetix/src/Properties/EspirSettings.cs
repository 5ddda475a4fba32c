namespace Espir.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// The recent-file and recent-server lists are changed in place; Mono writes a setting on Save
        /// only once it has been assigned, so they are assigned again before each Save.
        /// </summary>
        public Settings()
        {
            this.SettingsSaving += (sender, e) =>
            {
                this["LastUsedConnections"] = this["LastUsedConnections"];
                this["LastUsedSQLServers"] = this["LastUsedSQLServers"];
            };
        }
    }
}

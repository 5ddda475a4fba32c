using Espir_Properties;

namespace Espir_Data
{
    /// <summary>
    /// Settings that the data layer reads from the environment.
    /// </summary>
    public static class SettingsManager
    {
        /// <summary>
        /// The region name of the central administrator.
        /// </summary>
        public static string CentralRegion
        {
            get { return ESPIR_Environment.CentralAdmininstratorRegionName; }
        }
    }
}

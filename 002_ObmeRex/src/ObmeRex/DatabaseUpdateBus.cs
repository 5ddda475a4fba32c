using Espir_Data;

namespace ObmeRex
{
    /// <summary>
    /// Business-layer access to the update of the database to the latest version.
    /// </summary>
    public static class DatabaseUpdateBus
    {
        /// <summary>
        /// Runs the updates the database still needs.
        /// </summary>
        public static void UpdateDatabase()
        {
            DatabaseUpdate.UpdateDataBase();
        }

        /// <summary>
        /// True when the update failed.
        /// </summary>
        public static bool Error()
        {
            return DatabaseUpdate.Error;
        }

        /// <summary>
        /// The progress of the running update.
        /// </summary>
        public static int UpdateProgress()
        {
            return DatabaseUpdate.Progress;
        }

        /// <summary>
        /// The message of the failed update.
        /// </summary>
        public static string ErrorMessage()
        {
            return DatabaseUpdate.ErrorMessage;
        }
    }
}

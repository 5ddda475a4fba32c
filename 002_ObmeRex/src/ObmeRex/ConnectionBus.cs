/*
 * Chooses the OleDb provider for an MS Access file or the SqlClient provider otherwise, and passes
 * it with the connection string to ConnectionSetting.setConstr.
 */
using System.Data.SqlClient;
using System.Windows.Forms;
using System.IO;
using Espir_Data;

namespace ObmeRex
{
    // Class to store the database connection
    public static class ConnectionBus
    {
        /// <summary>
        /// Sets the connection string to the database being loaded 
        /// </summary>
        public static void SetConnection(string connectionString, bool isMsAccesDb, string path)
        {
            string provider;
            if (isMsAccesDb == true)
            {
                // A missing or empty Access path returns before setConstr is called, so the stored
                // connection string is left unchanged.
                if (string.IsNullOrEmpty(path) || File.Exists(path) == false)
                {
                    return;
                }

                // Resets the file's attributes, such as read-only, to normal. Any failure is
                // swallowed, so the connection is still set.
                try
                {
                    File.SetAttributes(path, FileAttributes.Normal);
                }
                catch
                { }

                provider = @"System.Data.OleDb";
            }
            else
            {
                provider = @"System.Data.SqlClient";
            }



            ConnectionSetting.setConstr(connectionString, provider);
        }
    }
}

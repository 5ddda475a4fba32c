// Stand-in for the COM class JRO.JetEngine (Microsoft Jet and Replication Objects), which compacts
// an Access file into a new one. Microsoft.VisualBasic.Interaction.CreateObject("JRO.JetEngine")
// finds this class by its ProgId under Mono and the COM class on Windows.
using System.Data.OleDb;
using System.Runtime.InteropServices;
using Mono.Data.Sqlite;

namespace JRO
{
    /// <summary>
    /// Compacts a database file.
    /// </summary>
    [ProgId("JRO.JetEngine")]
    public class JetEngine
    {
        /// <summary>
        /// Writes a compacted copy of the database named by SourceConnection's Data Source to the
        /// file named by Destconnection's, which must not exist yet.
        /// </summary>
        public void CompactDatabase(string SourceConnection, string Destconnection)
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + OleDbConnection.FileOf(SourceConnection) + ";FailIfMissing=True;Journal Mode=WAL"))
            {
                connection.Open();
                using (SqliteCommand command = new SqliteCommand("VACUUM INTO @target", connection))
                {
                    command.Parameters.Add(new SqliteParameter("@target", OleDbConnection.FileOf(Destconnection)));
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}

// Stand-in for System.Data.OleDb.OleDbEnumerator and OleDbSchemaGuid: the list of installed OLE DB
// providers holds the one provider this stand-in is, the Jet 4.0 one.
namespace System.Data.OleDb
{
    /// <summary>
    /// Lists the installed OLE DB providers.
    /// </summary>
    public sealed class OleDbEnumerator
    {
        /// <summary>
        /// Returns one row per provider; column 0 (SOURCES_NAME) is the name for Provider=.
        /// </summary>
        public static OleDbDataReader GetRootEnumerator()
        {
            DataTable table = new DataTable("Providers");
            table.Columns.Add("SOURCES_NAME", typeof(string));
            table.Rows.Add("Microsoft.Jet.OLEDB.4.0");
            return new OleDbDataReader(table.CreateDataReader(), null, null, false);
        }
    }

    /// <summary>
    /// The schema rowsets GetOleDbSchemaTable returns.
    /// </summary>
    public sealed class OleDbSchemaGuid
    {
        /// <summary>
        /// Primary key columns: TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, ...
        /// </summary>
        public static readonly Guid Primary_Keys = new Guid("c8b522c5-5cf3-11ce-ade5-00aa0044773d");

        /// <summary>
        /// Index columns: TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, INDEX_CATALOG, INDEX_SCHEMA, INDEX_NAME, ...
        /// </summary>
        public static readonly Guid Indexes = new Guid("c8b5221e-5cf3-11ce-ade5-00aa0044773d");
    }
}

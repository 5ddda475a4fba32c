namespace Espir_Data
{
    public partial class BaseTables
    {
        /// <summary>
        /// Role codes that have no row in the Roles table.
        /// </summary>
        public enum Role
        {
            /// <summary>
            /// The external (import) user, user code Int32.MaxValue. Its code is that user code, as
            /// Espir_Properties.Security.Role.Archive is, so it ranks above every Roles row.
            /// </summary>
            ImportUser = int.MaxValue
        }
    }
}

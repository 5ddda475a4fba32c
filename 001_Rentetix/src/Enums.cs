namespace Rentetix
{
    /// <summary>
    /// Enumerations shared by the forms.
    /// </summary>
    public static class Enums
    {
        /// <summary>
        /// The role codes that may change spare part information through an export set; the
        /// numbers are the role codes ImportBaseTables.ExportSparePartInformationAdv tells apart.
        /// </summary>
        public enum UserRole
        {
            EPChange_Admin = 1,
            EPChange_Purchaser = 2,
            EPChange_Stockist = 3,
            EPChange_Advisor = 4,
            EPChange_Reviewer = 7
        }
    }
}

namespace Espir_Properties.Security
{
    /// <summary>
    /// Defines all possible roles that can be assigned to a user.
    /// </summary>
    public enum Role
    {
        /// <summary>
        /// Defines the supplier role.
        /// </summary>
        Supplier = -1,

        /// <summary>
        /// Defines unauthorized user.
        /// </summary>
        Unauthorized = 0,

        /// <summary>
        /// Defines the EPC user type.
        /// </summary>
        EPCContractor = 1,

        /// <summary>
        /// Defines the standardizer role.
        /// </summary>
        Standardizer = 2,

        /// <summary>
        /// Defines the review specialist role.
        /// </summary>
        ReviewSpecialist = 3,

        /// <summary>
        /// Defines the maintenance advisor role.
        /// </summary>
        MaintenanceAdvisor = 4,

        /// <summary>
        /// Defines the PO authorizer role.
        /// </summary>
        POAuthorizer = 5,

        /// <summary>
        /// Defines the data upload specialist role.
        /// </summary>
        DataUploadSpecialist = 6,

        /// <summary>
        /// Defines the SPIR Coordinator role.
        /// </summary>
        SPIRCoordinator = 7,

        /// <summary>
        /// Defines the 'Read Only' user, whose UserRoles row has no role.
        /// </summary>
        Reader = -2,

        /// <summary>
        /// Defines the archive role.
        /// </summary>
        Archive = 2147483647
    }
}

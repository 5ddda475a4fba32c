/*
 * Holds process-wide static state for the application: the signed-in region, the current user's
 * role and project, session flags, the shared database handle, and fixed version and region
 * constants used when opening files. Every member is static, so a value set in one place is seen
 * by all code that reads this class afterwards.
 */
using Espir_Properties.Security;

namespace Espir_Properties
{
    public static class ESPIR_Environment
    {
        public const int CentralAdmininstratorRegionCode = 1;
        public const string CentralAdmininstratorRegionName = "@@@@";
        public const string CentralAdministratorUserName = "Central Administrator";
        public const string CentralAdministratorDefaultPassword = "<CENTRAL_ADMIN_DEFAULT_PASSWORD>";

        public static int RegionCode { get; set; }
        public static Role CurrentUserRole { get; set; }
        public static string ProjectCode { get; set; }

        /// <summary>
        /// Returns true as soon as one of the given roles equals CurrentUserRole. With no arguments
        /// the loop never runs and the result is false. For example, CurrentUserHasRole(a, b) is
        /// true when the current role is b.
        /// </summary>
        public static bool CurrentUserHasRole(params Role[] roles)
        {
            foreach (var role in roles)
            {
                if(CurrentUserRole == role)
                    return true;
            }
            return false;
        }

        public const string ReadOnlyRoleName = "Read Only";

        public static MergedSharingScope MergeScope { get; set; }

        public static bool IsArchiveRoleSelected { get; set; }

        public static bool IsReadOnlyRoleSelected { get; set; }

        public static bool DatabaseIsUpdating { get; set; }

        public static bool IsLocalAdminSelected { get; set; }

        // DONT CHANGE THIS VALUE OR SUPPLIER FILES WONT BE ABLE TO BE OPENED
        public const int NonExistingRegionCode = 0;
        // Do not change!!!
        public const string SupplierDefaultProjectCode = "###S";

        public static readonly ESPIRVersion CurrentFileVersion = new ESPIRVersion(8, 3);
        public static readonly ESPIRVersion CurrentApplicationVersion = new ESPIRVersion(8, 32);
        public static readonly ESPIRVersion OldestSupportedAdvisorFileVersion = new ESPIRVersion(7, 0);
        public static readonly ESPIRVersion OldestSupportedSupplierFileVersion = new ESPIRVersion(7, 0);
        /// <summary>
        /// Starts as null and stays null until some caller assigns it, so readers must not assume
        /// it is set.
        /// </summary>
        public static IDatabase Database = null;

        public static bool EnableEPCFeatures = false;

        /// <summary>
        /// Import-file version codes, as ImportSupplier.GetVersion returns them (version * 100 + model).
        /// </summary>
        public enum BO_Version
        {
            invalid = 0,
            v301 = 301,
            v302 = 302,
            v401 = 401,
            v402 = 402,
            v501 = 501,
            v502 = 502,
            v601 = 601,
            v602 = 602,
            v701 = 701,
            v702 = 702,
            v801 = 801,
            v802 = 802,
            v803 = 803,
            v901 = 901,
            v902 = 902,
            v1001 = 1001,
            v1002 = 1002
        }
    }
}

using System;

namespace Espir_Properties
{
    /// <summary>
    /// One row of the UserRoles table: a user with a role in a project. Lists of these are written to
    /// and read from XML when user roles are exported and imported.
    /// </summary>
    [Serializable]
    public class UserRole
    {
        /// <summary>
        /// The role, as named in the Roles table.
        /// </summary>
        public string RoleDescription { get; set; }

        /// <summary>
        /// The user name.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// The password as stored in UserRoles.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// The password as the user types it. UserRoles keeps passwords as plain text, so this is
        /// the stored password.
        /// </summary>
        public string PasswordDecrypted
        {
            get { return Password; }
        }

        /// <summary>
        /// The user's sequence number within the project.
        /// </summary>
        public int? SequenceNo { get; set; }

        /// <summary>
        /// The user's e-mail address.
        /// </summary>
        public string UserEmail { get; set; }

        /// <summary>
        /// The user's telephone number.
        /// </summary>
        public string TelephoneNumber { get; set; }

        /// <summary>
        /// Whether the user logs on with the Windows account.
        /// </summary>
        public bool? WindowsAuthentication { get; set; }

        /// <summary>
        /// The Windows account of the user.
        /// </summary>
        public string UserID { get; set; }
    }
}

namespace Espir_Properties
{
	/// <summary>
	/// Region local administration storage
	/// </summary>
	public class RegionLocalAdmin
	{
		/// <summary>
		/// Gets or sets the old admin code.
		/// </summary>
		/// <value>The old admin code.</value>
		public int OldAdminCode { get; set; }

		/// <summary>
		/// Gets or sets the admin code.
		/// </summary>
		/// <value>The admin code.</value>
		public int AdminCode { get; set; }

		/// <summary>
		/// Gets or sets the name of the admin.
		/// </summary>
		/// <value>The name of the admin.</value>
		public string AdminName { get; set; }

		/// <summary>
		/// Gets or sets the password.
		/// </summary>
		/// <value>The password.</value>
		public string Password { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [windows authenticated].
		/// </summary>
		/// <value>
		/// <c>true</c> if [windows authenticated]; otherwise, <c>false</c>.
		/// </value>
		public bool WindowsAuthenticated { get; set; }

		/// <summary>
		/// Gets or sets the user id.
		/// </summary>
		/// <value>The user id.</value>
		public string UserId { get; set; }

		/// <summary>
		/// Gets or sets the old region code.
		/// </summary>
		/// <value>The old region code.</value>
		public int OldRegionCode { get; set; }

		/// <summary>
		/// Gets or sets the region code.
		/// </summary>
		/// <value>The region code.</value>
		public int RegionCode { get; set; }

		/// <summary>
		/// Gets or sets the name of the region.
		/// </summary>
		/// <value>The name of the region.</value>
		public string RegionName { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether an existing user is being edited by name change.
		/// </summary>
		/// <value><c>true</c> if this instance is existing user; otherwise, <c>false</c>.</value>
		public bool IsExistingUser { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether an existing region is being edited by name change.
		/// </summary>
		/// <value><c>true</c> if this instance is existing region; otherwise, <c>false</c>.</value>
		public bool IsExistingRegion { get; set; }

		/// <summary>
		/// Gets the regionname query.
		/// </summary>
		/// <value>The regionname query.</value>
		public string RegionnameQuery
		{
			get
			{
				// Single quotes in the name are doubled so the value stays inside its quotes, e.g.
				// O'Neil becomes 'O''Neil'.
				return string.Format("Regionname = '{0}'", this.GetEscapedString(this.RegionName));
			}
		}

		/// <summary>
		/// Gets the adminname query.
		/// </summary>
		/// <value>The adminname query.</value>
		public string AdminnameQuery
		{
			get
			{
				return string.Format("Adminname = '{0}'", this.GetEscapedString(this.AdminName));
			}
		}

		/// <summary>
		/// Gets a value indicating whether [renamed to existing admin].
		/// </summary>
		/// <value><c>true</c> if [renamed to existing admin]; otherwise, <c>false</c>.</value>
		public bool RenamedToExistingAdmin
		{
			get
			{
				// True only for an existing user whose old and new admin codes are both nonzero
				// and differ; zero counts as no code.
				return this.IsExistingUser
				    && this.OldAdminCode != 0
				    && this.AdminCode != 0
				    && !(this.OldAdminCode == this.AdminCode);
			}
		}

		/// <summary>
		/// Gets a value indicating whether [renamed to existing region].
		/// </summary>
		/// <value><c>true</c> if [renamed to existing region]; otherwise, <c>false</c>.</value>
		public bool RenamedToExistingRegion
		{
			get
			{
				// Same rule for regions: both codes must be nonzero and different for this to
				// count as a rename to another existing region.
				return this.IsExistingRegion
				    && this.OldRegionCode != 0
				    && this.RegionCode != 0
				    && !(this.OldRegionCode == this.RegionCode);
			}
		}

		/// <summary>
		/// Retrieves the string with single quotes properly escaped.
		/// </summary>
		/// <param name="stringToEscape">The string to escape.</param>
		/// <returns>The escaped string.</returns>
		public string GetEscapedString(string stringToEscape)
		{
			// A null argument throws; the RegionnameQuery and AdminnameQuery properties both need
			// the name set.
			return stringToEscape.Replace("'", "''");
		}
	}
}

using Espir_Properties;

namespace Espir_Data.DatabaseUpdates
{
	/// <summary>
	/// Defines a data fix which can be applied to a specified
	/// Espir database.
	/// </summary>
	public interface IDataFixer
	{
		/// <summary>
		/// Fixes the specified Espir database by making permanent changes
		/// to its tables and records.
		/// </summary>
		/// <param name="database">The database which should be fixed.</param>
		void ApplyFixTo(IDatabase database);

		/// <summary>
		/// Checks whether the fix previously described by this object is
		/// active in the specified database.
		/// </summary>
		/// <param name="database">The Espir database whose schema should be checked.</param>
		/// <returns><c>true</c> if the fix is not detected as being active in the specified database; otherwise, <c>false</c>.</returns>
		bool FixHasNotBeenApplied(IDatabase database);
	}
}

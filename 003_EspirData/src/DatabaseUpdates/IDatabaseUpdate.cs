using Espir_Properties;

namespace Espir_Data.DatabaseUpdates
{
	/// <summary>
	/// Represents an update to the schema of a <see cref="IDatabase"/>.
	/// </summary>
	public interface IDatabaseUpdate
	{
		/// <summary>
		/// Gets the integer number of the version to which this object will update its database.
		/// </summary>
		/// <value>The database version to which this object will update its database.</value>
		int UpdatesToVersion { get; }

		/// <summary>
		/// Gets the <see cref="IDatabase"/> being updated by this object.
		/// </summary>
		/// <value>The <see cref="IDatabase"/> being updated by this object.</value>
		IDatabase Database { get; }

		/// <summary>
		/// Executes this instance of <see cref="IDatabaseUpdate"/>.
		/// </summary>
		void Execute();

		/// <summary>
		/// Returns a value indicating whether a update should be performed
		/// on the specified database.
		/// </summary>
		/// <returns><c>true</c> if an update should be performed; <c>false</c> otherwise.</returns>
		bool ShouldBeExecuted();
	}
}

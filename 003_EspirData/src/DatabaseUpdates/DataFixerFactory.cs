using System.Collections.Generic;

namespace Espir_Data.DatabaseUpdates
{
	/// <summary>
	/// Creates the data fixes that belong to a database update.
	/// </summary>
	public static class DataFixerFactory
	{
		/// <summary>
		/// Returns the data fixes of the update to the given version; none for a version without
		/// fixes.
		/// </summary>
		public static IEnumerable<IDataFixer> Create(int updatesToVersion)
		{
			switch (updatesToVersion)
			{
				case 34:
					return new IDataFixer[] { new BoMTitleSegmentDataFixer(), new ObjectTypeEmptyStateDataFixer() };
				default:
					return new IDataFixer[0];
			}
		}
	}
}

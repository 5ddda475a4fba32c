using Espir_Properties;

namespace ObmeRex
{
	/// <summary>
	/// Factory class to get the Appropriate data loader for the reports requested. 
	/// </summary>
	public class ReportDataLoaderFactory
	{
		/// <summary>
		/// Lists the available ReportDataToLoadAttributes.
		/// </summary>
		public enum ReportDataToLoad
		{
			//// column data for Spir_Progress_Tracking report

			SpirProgressTrackingReportData
		}

		/// <summary>
		/// Gets the data loader corresponding to the passed in.
		/// </summary>
		/// <param name="reportDataToLoad">The report data to load.</param>
		/// <param name="arguments">Arguments required for specific loaders.</param>
		/// <returns>corresponding data loader for the requested data.  Null loader if the requested report is not implemented in the factory.</returns>
		public static IDataLoader GetDataLoader(ReportDataToLoad reportDataToLoad, IEspirReportArgument arguments)
		{
			// Each enum value needs a case here; a value with no case silently gets the
			// NullDataLoader.
			switch (reportDataToLoad)
			{
				case ReportDataToLoad.SpirProgressTrackingReportData:
					{
						return new SpirProgressTrackingDataLoader(arguments);
					}

				// An object is always returned, never null, so callers can use the result without
				// a null check.
				default:
					{
						return new NullDataLoader();
					}
			}
		}
	}
}

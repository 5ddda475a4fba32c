namespace Espir_Properties
{
    /// <summary>
    /// Report that produces its results as a ReportDataSet.
    /// </summary>
    public interface IReport
    {
        /// <summary>
        /// Generates a report and returns the results in a <see cref="ReportDataSet"/>.
        /// </summary>
        ReportDataSet Generate();
    }
}

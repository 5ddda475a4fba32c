namespace Espir_Properties
{
    /// <summary>
    /// Quantity counts of one spare part for each equipment column of a report.
    /// </summary>
    public class ReportRowSparepart
    {
        public int[] counts; // counters for each equipment
        public SP sparepart; // reference to the sparepart at hand

        public ReportRowSparepart(int eqcount)
        {
            counts = new int[eqcount];
        }
    }
}

/*
 * Maps an export type to an exporter: Excel yields a new ExcelExporter, and any other value falls
 * through to a NullExporter rather than null.
 */
namespace ObmeRex
{
    public class ExportReportFactory
    {
        public enum ExportType
        {
            Excel
        };

        public static IExporter GetExporter(ExportType exportType)
        {
            switch (exportType)
            {
                case ExportType.Excel:
                    return new ExcelExporter();
            }
            return new NullExporter();
        }
    }
}

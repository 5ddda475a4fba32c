// Stand-in for Microsoft Excel's COM interop assembly (Microsoft.Office.Interop.Excel): the Excel
// constants the program passes, with Excel's documented values. Only the members the code uses.

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Border line weights.
    /// </summary>
    public enum XlBorderWeight
    {
        xlMedium = -4138,
        xlThick = 4
    }

    /// <summary>
    /// Colour index constants.
    /// </summary>
    public enum XlColorIndex
    {
        xlColorIndexAutomatic = -4105
    }

    /// <summary>
    /// File formats for SaveAs.
    /// </summary>
    public enum XlFileFormat
    {
        xlCSV = 6
    }

    /// <summary>
    /// Horizontal cell alignment.
    /// </summary>
    public enum XlHAlign
    {
        xlHAlignLeft = -4131
    }

    /// <summary>
    /// Border line styles.
    /// </summary>
    public enum XlLineStyle
    {
        xlContinuous = 1
    }

    /// <summary>
    /// Platform of a text file being opened.
    /// </summary>
    public enum XlPlatform
    {
        xlWindows = 2
    }

    /// <summary>
    /// Access mode of a workbook being saved.
    /// </summary>
    public enum XlSaveAsAccessMode
    {
        xlExclusive = 3
    }

    /// <summary>
    /// Vertical cell alignment.
    /// </summary>
    public enum XlVAlign
    {
        xlVAlignCenter = -4108
    }
}

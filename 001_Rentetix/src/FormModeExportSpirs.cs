using System.Windows.Forms;
using ObmeRex.Entities;
using ObmeRex.BusinessLogic;
using Rentetix.Helpers;
using Rentetix.Components;
using ObmeRex.Import;

namespace Rentetix
{
    /// <summary>
    /// Export form mode; members take int values 0 to 4 in declaration order.
    /// </summary>
    public enum FormModeExportSpirs : int
    {
        ExportMultipleAdvisorSpirs,
        ExportTagNumbers,
        ExportSparePartInformation,
        ExportEquipmentInformation,
        SpirProgressTrackingReport
    }
}

/*
 * Lists five int-backed export modes, valued 0 to 4 in declaration order.
 */
using System.Windows.Forms;
using Rentetix.Helpers;
using Rentetix.Components;

namespace Rentetix
{
    public enum FormModeExportSpirs : int
    {
        ExportMultipleAdvisorSpirs,
        ExportTagNumbers,
        ExportSparePartInformation,
        ExportEquipmentInformation,
        SpirProgressTrackingReport
    }
}

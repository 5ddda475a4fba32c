using System.Windows.Forms;

namespace Rentetix.Components
{
    /// <summary>
    /// The SPIR tree of the overview.
    /// </summary>
    public class CustomTreeview : TreeView
    {
    }
}

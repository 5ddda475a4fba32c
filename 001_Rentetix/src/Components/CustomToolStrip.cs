using System.Windows.Forms;

namespace Rentetix.Components
{
    /// <summary>
    /// The main form's tool bar and status bar.
    /// </summary>
    public class CustomToolStrip : ToolStrip
    {
    }
}

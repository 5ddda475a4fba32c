using System.Windows.Forms;

namespace Rentetix.Components
{
    /// <summary>
    /// The main menu bar, drawn by the program's HeaderRenderer.
    /// </summary>
    public class CustomMenuStrip : MenuStrip
    {
        public CustomMenuStrip()
        {
            this.Renderer = new HeaderRenderer();
        }
    }
}

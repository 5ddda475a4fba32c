using System;
using System.Windows.Forms;

namespace Rentetix
{
    /// <summary>
    /// The start of the program.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Opens the main window; it asks for the database when it is shown.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new mdiMainForm());
        }
    }
}

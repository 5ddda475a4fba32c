/*
 * Saves and restores a form's screen index, window state, size and location in Settings.Default,
 * each under a key made of the form's Name followed by a configurable postfix.
 * PersistStartUpProperties writes all four and saves. RestoreStartUpProperties reads them back in
 * a fixed order: the screen index first, because the location check reads the screenIndex field,
 * and the window state before the size, because size is applied only in Normal state. The restore
 * path casts each setting directly, so it relies on a stored value of the matching type under
 * every key.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Espir.Properties;

namespace Rentetix.Helpers
{
    internal class FormStartUpManager
    {
        #region Fields

        private readonly Form form;
        /// <summary>
        /// Index into Screen.AllScreens used for the location bounds; it stays 0 until
        /// SetScreenIndex runs.
        /// </summary>
        private int screenIndex;

        #endregion


        #region Constructor

        public FormStartUpManager(Form form)
        {
            this.form = form;
            // With these defaults a form named MainForm reads and writes keys such as
            // MainFormStartUpSize.
            this.ScreenIndexSettingPostFix = "StartUpScreenIndex";
            this.StartUpWindowStateSettingPostFix = "StartUpWindowState";
            this.StartUpSizeSettingPostFix = "StartUpSize";
            this.StartUpLocationSettingPostFix = "StartUpLocation";
        }
        #endregion



        #region Properties
        public String ScreenIndexSettingPostFix { get; set; }
        public String StartUpWindowStateSettingPostFix { get; set; }
        public String StartUpSizeSettingPostFix { get; set; }
        public String StartUpLocationSettingPostFix { get; set; }
        #endregion


        #region Public

        public void RestoreStartUpProperties()
        {
            this.SetScreenIndex();
            this.SetStartUpWindowState();
            this.SetStartUpLocation();
            this.SetStartUpSize();
            
        }
        
        public void PersistStartUpProperties()
        {
            Settings.Default[String.Format("{0}{1}", form.Name, this.ScreenIndexSettingPostFix)] = GetScreenIndexFromCurrentScreen();
            Settings.Default[String.Format("{0}{1}", form.Name, this.StartUpWindowStateSettingPostFix)] = form.WindowState;
            Settings.Default[String.Format("{0}{1}", form.Name, this.StartUpSizeSettingPostFix)] = form.Size;
            Settings.Default[String.Format("{0}{1}", form.Name, this.StartUpLocationSettingPostFix)] = form.Location;
            Settings.Default.Save();
        }
        #endregion


        #region Private

        private void SetStartUpWindowState()
        {
            var windowState = (FormWindowState)Settings.Default[String.Format("{0}{1}", form.Name, this.StartUpWindowStateSettingPostFix)];
            form.WindowState = windowState;
        }

        /// <summary>
        /// Returns the position of the form's screen in AllScreens; if no screen matches, the loop
        /// runs out and the screen count is returned, which SetScreenIndex later maps to 0.
        /// </summary>
        private int GetScreenIndexFromCurrentScreen()
        {
            Screen currentScreen = Screen.FromControl((Control)(form));
            int index = 0;
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.Equals(currentScreen))
                {
                    break;
                }
                index++;
            }
            return index;
        }

        private void SetScreenIndex()
        {
            var screenIndex = (int)(Settings.Default[String.Format("{0}{1}", form.Name, this.ScreenIndexSettingPostFix)]);
            
            // Keeps the index only if that screen exists, e.g. a stored 2 with two screens fails 2
            // >= 3 and falls back to 0.
            if (Screen.AllScreens.Length >= (screenIndex + 1))
            {
                this.screenIndex = screenIndex;
            }
            else
            {
                this.screenIndex = 0;
            }
        }
        
        private void SetStartUpSize()
        {
            // A maximized or minimized form keeps its current size, since its Normal size is not
            // set here.
            if (this.form.WindowState != FormWindowState.Normal)
                return;

            var startupSize = (Size)Settings.Default[String.Format("{0}{1}", form.Name, this.StartUpSizeSettingPostFix)];
            // Both dimensions must fit within the first screen in AllScreens, e.g. 1920x1200 is
            // rejected on a 1920x1080 first screen.
            if (startupSize.Width <= Screen.AllScreens[0].Bounds.Size.Width)
            {
                if (startupSize.Height <= Screen.AllScreens[0].Bounds.Size.Height)
                {
                    this.form.Size = startupSize;
                }
            }
        }

        private void SetStartUpLocation()
        {
            var startUpLocation = (Point)Settings.Default[String.Format("{0}{1}", form.Name, this.StartUpLocationSettingPostFix)];
            
            var maxPoint = GetAbsoluteScreenLocation();
            
            // The point is accepted only if X lies in [0, maxPoint.X) and Y in [0, maxPoint.Y);
            // e.g. a screen at Left 1920 and 1920 wide gives maxPoint.X 3840, so X 2500 passes.
            if (startUpLocation.X >= 0 && startUpLocation.X < maxPoint.X)
            {
                if (startUpLocation.Y >= 0 && startUpLocation.Y < maxPoint.Y)
                {

                    this.form.Location = startUpLocation;    
                }
            }
        }
        /// <summary>
        /// Returns the exclusive bottom-right corner of the chosen screen in desktop coordinates:
        /// Left + Width and Top + Height.
        /// </summary>
        private Point GetAbsoluteScreenLocation()
        {
            Rectangle screenBounds = Screen.AllScreens[screenIndex].Bounds;
            
            int width;
            int heigth;

            width = screenBounds.Size.Width;
            width += screenBounds.Left;

            heigth = Screen.AllScreens[screenIndex].Bounds.Size.Height;
            heigth += screenBounds.Top;

            return new Point(width, heigth);
        }
        #endregion
    }
}

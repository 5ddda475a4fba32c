using System;
using System.Windows.Forms;

namespace Rentetix.Components
{
    /// <summary>
    /// Combo box that reports itself as the active control when entered and copies the selected
    /// text on Ctrl+C or Ctrl+Insert.
    /// </summary>
    public class EspirComboBox : ComboBox, IActiveControl
    {
        public event ActiveControlChangedHandler ActiveControlChanged;

        public void Initialize(IControlBinder controlBinder)
        {
            // Each call adds another subscription, so calling Initialize twice notifies the binder
            // twice.
            ActiveControlChanged += controlBinder.TargetControl;
        }

        public void OnActiveControlChanged(Control control)
        {
            if (ActiveControlChanged != null)
            {
                ActiveControlChanged(control);
            }
        }
        

        protected override void OnEnter(EventArgs e)
        {
            // Listeners are notified before the base Enter event is raised.
            OnActiveControlChanged(this);
            base.OnEnter(e);
        }

        //Default behaviour in windows is:
        //  "Ctrl+Insert" - same as "Ctrl+C"
        //  "Shift+Insert" - same as "Ctrl+V".             
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            if (e.Control)
            {
                // Marking every Ctrl combination as an input key keeps it from being treated as a
                // dialog shortcut, so OnKeyDown sees it.
                e.IsInputKey = true;
            }
            base.OnPreviewKeyDown(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {

            //Set up the handlers for the various  key down scenarios.
            HandleKeyDownEvent(e);
            //Now continue handling the key down like we did before
            base.OnKeyDown(e);            
        }
        private void HandleKeyDownEvent(KeyEventArgs keyEventArgs)
        {
            if (keyEventArgs.Control)
            {
                switch (keyEventArgs.KeyCode)
                {
                    case Keys.Insert:
                        Clipboard.SetDataObject(this.SelectedText, true);
                        break;
                    case Keys.C:
                        Clipboard.SetDataObject(this.SelectedText, true);                        
                        break;
                }
                // Only the copy keys are suppressed; other Ctrl shortcuts keep their default handling.
                if (keyEventArgs.KeyCode == Keys.C || keyEventArgs.KeyCode == Keys.Insert)
                {
                    keyEventArgs.SuppressKeyPress = true;
                }
            }
        }
    }
}

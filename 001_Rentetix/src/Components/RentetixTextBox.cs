/*
 * A WinForms text box that tells a binder when it gains focus and handles Ctrl clipboard shortcuts
 * itself. Initialize subscribes the binder's TargetControl to ActiveControlChanged, and OnEnter
 * raises that event before the base focus handling runs.
 */
using System;
using System.Windows.Forms;

namespace Rentetix.Components
{
    public class EspirTextBox : TextBox, IActiveControl
    {
        public event ActiveControlChangedHandler ActiveControlChanged;

        public void Initialize(IControlBinder controlBinder)
        {
            // Each call adds another subscription, so calling Initialize twice delivers every
            // focus change twice.
            ActiveControlChanged += new ActiveControlChangedHandler(controlBinder.TargetControl);
        }

        public void OnActiveControlChanged(Control control)
        {
            // Without a subscriber, for example before Initialize, raising is skipped instead of
            // throwing.
            if (ActiveControlChanged != null)
            {
                ActiveControlChanged(control);
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            this.OnActiveControlChanged(this);

            base.OnEnter(e);
        }

        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            // Every Ctrl chord is marked as an input key, so it reaches OnKeyDown rather than
            // being handled as a dialog key.
            if (e.Control)
                e.IsInputKey = true;

            base.OnPreviewKeyDown(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            HandleKeyDownEvent(e);
            base.OnKeyDown(e);
        }

        private void HandleKeyDownEvent(KeyEventArgs keyEventArgs)
        {
            if (!keyEventArgs.Control)
                return;

            // Ctrl+Insert copies like Ctrl+C, and Ctrl+B and Ctrl+W do nothing yet still get
            // suppressed; other keys return unsuppressed.
            switch (keyEventArgs.KeyCode)
            {
                case Keys.C:
                    base.Copy();
                    break;
                case Keys.Insert:
                    base.Copy();
                    break;
                case Keys.V:
                    base.Paste();
                    break;
                case Keys.X:
                    base.Cut();
                    break;
                case Keys.A:
                    base.SelectAll();
                    break;
                case Keys.B:
                    break;
                case Keys.W:
                    break;
                default:
                    return;
            }
            // Control combinations with a case above are swallowed here, so
            // no KeyPress reaches the text.
            keyEventArgs.SuppressKeyPress = true;
        }
    }
}

/*
 * Declares the two header sizes and the contracts by which a control raises ActiveControlChanged
 * with the newly active control and is wired to an IControlBinder that exposes and targets the
 * active child control.
 */
using System.Windows.Forms;
using Espir.Properties;
using Rentetix.Helpers;

namespace Rentetix.Components
{
    public enum AreaHeaderStyle
    {
        Large,
        Small
    }

    public interface IActiveControl
    {
        event ActiveControlChangedHandler ActiveControlChanged;

        void Initialize(IControlBinder controlBinder);
        void OnActiveControlChanged(Control control);
    }

    public delegate void ActiveControlChangedHandler(Control control);

    public interface IControlBinder
    {
        /// <summary>
        /// Gets the active child control.
        /// </summary>
        Control ActiveChildControl { get; }

        /// <summary>
        /// Targets a control.
        /// </summary>
        void TargetControl(Control control);
    }
}

/*
 * Puts a form's editable controls into a view-only state by walking at most three levels below
 * each Panel or SplitterPanel returned by ComponentStateManagerHelper.GetControls. Text boxes,
 * masked text boxes and, at the deepest level, combo boxes are passed to the helper's read-only
 * methods. VistaGrids directly inside a group box have editing turned off, and the other listed
 * control kinds are disabled outright. A few controls are exempted by name at each level so they
 * stay usable. Items from GetControls that are not panels, and anything below a group box nested
 * in a group box, are left unchanged.
 */
using System.Windows.Forms;

using ObmeRex;

namespace Rentetix
{
    public class ComponentStateManager
    {
        /// <summary>
        /// Only the direct children of each panel are examined at the first level, so a panel
        /// nested inside a panel is neither disabled nor descended into.
        /// </summary>
        public static void SetControlsToReadOnly(System.Windows.Forms.Control.ControlCollection controlCollection)
        {
            foreach (Control control in ComponentStateManagerHelper.GetControls(controlCollection))
            {
                if (control is System.Windows.Forms.Panel || control is System.Windows.Forms.SplitterPanel)
                {
                    foreach (Control ctrl in control.Controls)
                    {
                        if (ctrl is System.Windows.Forms.Button || ctrl is System.Windows.Forms.TextBox ||
                            ctrl is System.Windows.Forms.DataGridView || ctrl is Rentetix.Components.VistaGrid ||
                            ctrl is System.Windows.Forms.ComboBox || ctrl is System.Windows.Forms.CheckBox || ctrl is System.Windows.Forms.MaskedTextBox)
                        {
                            // The TextBox test sits inside the wider type test and before the name
                            // exemption, so a text box is made read-only through the helper
                            // instead of being disabled, whatever its name.
                            if (ctrl is System.Windows.Forms.TextBox)
                            {
                                ComponentStateManagerHelper.SetTextBoxToReadOnly(ctrl as System.Windows.Forms.TextBox);
                                continue;
                            }

                            // The OK, Cancel and Find buttons are exempted by name. Every other
                            // matched control at panel level, including a VistaGrid, ComboBox or
                            // MaskedTextBox, is disabled rather than made read-only.
                            if (!(ctrl.Name == "cmdOk") && !(ctrl.Name == "cmdCancel") && !(ctrl.Name == "cmdFind"))
                                ctrl.Enabled = false;
                            continue;
                        }

                        // Group boxes are walked one level further, and each control type there
                        // gets different treatment than at panel level.
                        if (ctrl is System.Windows.Forms.GroupBox)
                        {
                            foreach (Control c in ctrl.Controls)
                            {
                                // VistaGrid is tested before the other types, so it stays enabled
                                // and only loses editing, unlike at panel level where it is
                                // disabled.
                                if (c is Rentetix.Components.VistaGrid)
                                {
                                    Rentetix.Components.VistaGrid vg = c as Rentetix.Components.VistaGrid;
                                    vg.AllowEdit = false;
                                    continue;
                                }

                                if (c is System.Windows.Forms.Button || c is System.Windows.Forms.DataGridView || c is System.Windows.Forms.CheckBox || c is System.Windows.Forms.ComboBox)
                                {
                                    // Only cmdProjectInfo is exempted here. The panel-level
                                    // exemptions for cmdOk, cmdCancel and cmdFind do not apply
                                    // inside a group box.
                                    if (c.Name != "cmdProjectInfo")
                                        c.Enabled = false;
                                    continue;
                                }

                                if (c is System.Windows.Forms.TextBox)
                                {
                                    ComponentStateManagerHelper.SetTextBoxToReadOnly(c as System.Windows.Forms.TextBox);
                                    continue;
                                }

                                if (c is System.Windows.Forms.MaskedTextBox)
                                {
                                    ComponentStateManagerHelper.SetMaskedTextBoxToReadOnly(c as System.Windows.Forms.MaskedTextBox);
                                    continue;
                                }

                                // A group box inside a group box is the deepest level visited, and
                                // any container within it is ignored.
                                if (c is System.Windows.Forms.GroupBox)
                                {
                                    foreach (Control ctl in c.Controls)
                                    {
                                        if (ctl is System.Windows.Forms.Button || ctl is System.Windows.Forms.DataGridView || ctl is Rentetix.Components.VistaGrid || ctl is System.Windows.Forms.CheckBox)
                                        {
                                            // grdEntrySim is the only exemption at this depth, and
                                            // here a VistaGrid is disabled rather than having
                                            // AllowEdit cleared.
                                            if (ctl.Name != "grdEntrySim")
                                                ctl.Enabled = false;
                                            continue;
                                        }

                                        if (ctl is System.Windows.Forms.TextBox)
                                        {
                                            ComponentStateManagerHelper.SetTextBoxToReadOnly(ctl as System.Windows.Forms.TextBox);
                                            continue;
                                        }

                                        if (ctl is System.Windows.Forms.MaskedTextBox)
                                        {
                                            ComponentStateManagerHelper.SetMaskedTextBoxToReadOnly(ctl as System.Windows.Forms.MaskedTextBox);
                                            continue;
                                        }

                                        // A ComboBox goes to SetComboBoxToReadOnly only at this
                                        // depth, while at the two shallower levels it is disabled.
                                        if (ctl is System.Windows.Forms.ComboBox)
                                        {
                                            ComponentStateManagerHelper.SetComboBoxToReadOnly(ctl as System.Windows.Forms.ComboBox);
                                            continue;
                                        }
                                    }
                                }
                            }

                            continue;
                        }
                    }
                }
            }
        }
    }
}

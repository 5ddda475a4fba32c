/*
 * Switches the spare-part screen into one of three viewing states by walking the screen's controls
 * and changing only those with known names. Each method gets its top-level containers from
 * ComponentStateManagerHelper.GetControls and looks inside Panel and SplitterPanel containers
 * only. There it matches buttons by name and descends into the fraSpPart frame and its named
 * sub-frames. Input boxes are handed to the helper's SetTextBoxToRead, SetMaskedTextBoxToRead and
 * SetComboBoxToRead, and other controls are enabled. SetSparePartOverviewReadLimited adds rules
 * based on a role code, and SetSparePartOverviewReadAllUsers only makes the review comments box
 * read-only.
 */
using System.Windows.Forms;
using System.Drawing;
namespace Rentetix
{
    /// <summary>
    /// Has only static methods and keeps no state, so each call depends only on the controls it is
    /// given and their current properties.
    /// </summary>
    class SparePartComponent
    {

        /// <summary>
        /// Read view: enables five command buttons, puts fraSpPart's boxes into read mode and
        /// enables every other control it reaches, two levels deep inside fraSpPart.
        /// </summary>
        public static void SetSparePartOverviewRead(System.Windows.Forms.Control.ControlCollection controlCollection)
        {
            foreach (Control TabPage in ComponentStateManagerHelper.GetControls(controlCollection))
            {
                // Controls that are not panels, such as a bare button at the top level, are
                // skipped along with all their children.
                if (TabPage is System.Windows.Forms.Panel || TabPage is SplitterPanel)
                {
                    foreach (Control ctl in TabPage.Controls)
                    {
                        switch (ctl.Name)
                        {
                            case "cmdAdvice":
                            case "cmdEditSparePart":
                            case "cmdCodeSpPart":
                            case "cmdCreatePartsDesc":
                            case "cmdFind":
                                ctl.Enabled = true;
                                break;
                            case "fraSpPart":
                                foreach (Control subctl in ctl.Controls)
                                {
                                    // Controls sitting directly in fraSpPart, outside the six
                                    // named sub-frames, are handled in this branch; any labels and
                                    // buttons among them end up enabled.
                                    if (subctl.Name != "Frame1" && subctl.Name != "Frame2" && subctl.Name != "Frame3" && subctl.Name != "Frame4" && subctl.Name != "fraSpAdvisor" && subctl.Name != "fraSpComments")
                                    {

                                        if (subctl is TextBox)
                                        {
                                            ComponentStateManagerHelper.SetTextBoxToRead(subctl as TextBox);

                                        }
                                        else if (subctl is MaskedTextBox)
                                        {
                                            ComponentStateManagerHelper.SetMaskedTextBoxToRead(subctl as MaskedTextBox);
                                        }
                                        else
                                        {
                                            subctl.Enabled = true;
                                        }
                                    }
                                    else
                                    {
                                        // This branch is only reached for the six names listed
                                        // above, so this test always holds here and every one of
                                        // those sub-frames is scanned.
                                        if (subctl.Name == "Frame1" || subctl.Name == "Frame2" || subctl.Name == "Frame3" || subctl.Name == "Frame4" || subctl.Name == "fraSpAdvisor" || subctl.Name == "fraSpComments")
                                        {
                                            foreach (Control subctlwriteActice in subctl.Controls)
                                            {
                                                if (subctlwriteActice is TextBox)
                                                {
                                                    ComponentStateManagerHelper.SetTextBoxToRead(subctlwriteActice as TextBox);

                                                }
                                                else if (subctlwriteActice is MaskedTextBox)
                                                {
                                                    ComponentStateManagerHelper.SetMaskedTextBoxToRead(subctlwriteActice as MaskedTextBox);
                                                }
                                                else if (subctlwriteActice is ComboBox && subctlwriteActice.Name != "cmbSPEquipManuName")
                                                {
                                                    // This method always passes 0 as the second
                                                    // argument, while SetSparePartOverviewReadLimited
                                                    // passes the caller's role code.
                                                    ComponentStateManagerHelper.SetComboBoxToRead(subctlwriteActice as ComboBox, 0);
                                                }
                                                else
                                                {
                                                    subctlwriteActice.Enabled = true;
                                                }
                                            }
                                        }
                                    }
                                }

                                break;
                            default:
                                break;
                        }
                    }

                }

            }
        }

        /// <summary>
        /// Role-dependent read view: only cmdAdvice, cmdEditSparePart and cmdFind are enabled, and
        /// a handful of named fields are skipped, put into read mode or made editable depending on
        /// RoleCode.
        /// </summary>
        public static void SetSparePartOverviewReadLimited(System.Windows.Forms.Control.ControlCollection controlCollection, int RoleCode)
        {
            foreach (Control TabPage in ComponentStateManagerHelper.GetControls(controlCollection))
            {
                if (TabPage is System.Windows.Forms.Panel || TabPage is SplitterPanel)
                {
                    foreach (Control ctl in TabPage.Controls)
                    {
                        switch (ctl.Name)
                        {
                            case "cmdAdvice":
                            case "cmdEditSparePart":
                            case "cmdFind":
                                ctl.Enabled = true;
                                break;
                            case "fraSpPart":
                                foreach (Control subctl in ctl.Controls)
                                {
                                    // txtSPPartPerUnit is excluded here so that it reaches the
                                    // role check in the else branch further down.
                                    if (subctl.Name != "Frame1" && subctl.Name != "Frame2" && subctl.Name != "Frame3" && subctl.Name != "Frame4" && subctl.Name != "fraSpAdvisor" && subctl.Name != "txtSPPartPerUnit" && subctl.Name != "fraSpComments")
                                    {

                                        if (subctl is TextBox)
                                        {
                                            ComponentStateManagerHelper.SetTextBoxToRead(subctl as TextBox);
                                        }
                                        else if (subctl is MaskedTextBox)
                                        {
                                            ComponentStateManagerHelper.SetMaskedTextBoxToRead(subctl as MaskedTextBox);
                                        }
                                        else
                                        {
                                            subctl.Enabled = true;
                                        }
                                    }
                                    else
                                    {
                                        if (subctl.Name == "Frame1" || subctl.Name == "Frame2" || subctl.Name == "Frame3" || subctl.Name == "Frame4" || subctl.Name == "fraSpAdvisor" || subctl.Name == "fraSpComments")
                                        {
                                            foreach (Control subctlwriteActice in subctl.Controls)
                                            {
                                                // These seven named controls are handled only by the
                                                // two role checks below. Any that neither check
                                                // matches, such as cmbSparePartIndicator or the two
                                                // _Cmd buttons, keep whatever state they already
                                                // had.
                                                if (subctlwriteActice.Name == "cmbMaterialGroup" || subctlwriteActice.Name == "cmbSparePartIndicator" || subctlwriteActice.Name == "_CmdOrigManuf_0" || subctlwriteActice.Name == "_CmdEquipManuf_3" || subctlwriteActice.Name == "mskSpArticleNo" || subctlwriteActice.Name == "txtEPCArtNo" || subctlwriteActice.Name == "txtSAPMMArTNo")
                                                {
                                                    // The article-number fields are set to read mode
                                                    // only when RoleCode is neither 1 nor 4. For
                                                    // example, RoleCode 2 sets mskSpArticleNo to read
                                                    // mode, while RoleCode 4 leaves it unchanged.
                                                    if ((subctlwriteActice.Name == "txtEPCArtNo" || subctlwriteActice.Name == "txtSAPMMArTNo" || subctlwriteActice.Name == "mskSpArticleNo") && (RoleCode != 4 && RoleCode != 1))
                                                    {
                                                        if (subctlwriteActice is TextBox)
                                                        {
                                                            ComponentStateManagerHelper.SetTextBoxToRead(subctlwriteActice as TextBox);

                                                        }
                                                        else if (subctlwriteActice is MaskedTextBox)
                                                        {
                                                            ComponentStateManagerHelper.SetMaskedTextBoxToRead(subctlwriteActice as MaskedTextBox);
                                                        }
                                                        else
                                                        {
                                                            subctlwriteActice.Enabled = true;
                                                        }

                                                    }
                                                    else if (subctlwriteActice.Name == "cmbMaterialGroup" && RoleCode == 1)
                                                    {
                                                        // Only reached when RoleCode is 1, so the helper
                                                        // always receives 1 here. With any other role,
                                                        // cmbMaterialGroup keeps its current state.
                                                        ComponentStateManagerHelper.SetComboBoxToRead(subctlwriteActice as ComboBox, RoleCode);
                                                    }
                                                }
                                                else
                                                {
                                                    // Unlike SetSparePartOverviewRead, this branch has
                                                    // no ComboBox case, so ComboBoxes in the sub-frames
                                                    // are only enabled and are not set to read mode.
                                                    if (subctlwriteActice is TextBox)
                                                    {
                                                        ComponentStateManagerHelper.SetTextBoxToRead(subctlwriteActice as TextBox);

                                                    }
                                                    else if (subctlwriteActice is MaskedTextBox)
                                                    {
                                                        ComponentStateManagerHelper.SetMaskedTextBoxToRead(subctlwriteActice as MaskedTextBox);
                                                    }
                                                    else
                                                    {
                                                        subctlwriteActice.Enabled = true;
                                                    }
                                                }
                                            }

                                        }
                                        else if (subctl.Name == "txtSPPartPerUnit")
                                        {
                                            // RoleCode 1 makes the per-unit box editable again by
                                            // clearing ReadOnly and restoring the standard window
                                            // colours. Any other role gets the helper's read mode,
                                            // so this field works in the opposite way from the
                                            // article-number fields. The casts require this
                                            // control to be a TextBox.
                                            if (RoleCode == 1)
                                            {
                                                ((TextBox)subctl).ReadOnly = false;
                                                ((TextBox)subctl).ForeColor = System.Drawing.SystemColors.WindowText;
                                                ((TextBox)subctl).BackColor = System.Drawing.SystemColors.Window;
                                            }
                                            else
                                            {
                                               ComponentStateManagerHelper.SetTextBoxToRead(subctl as TextBox);
                                            }
                                        }
                                    }
                                }

                                break;
                            default:
                                break;
                        }
                    }

                }

            }
        }

        /// <summary>
        /// Changes nothing except txtSpReviewComments, which it sets to read mode. Every other
        /// control, including the three buttons that the other methods enable, keeps its current
        /// state.
        /// </summary>
        public static void SetSparePartOverviewReadAllUsers(System.Windows.Forms.Control.ControlCollection controlCollection)
        {
            foreach (Control TabPage in ComponentStateManagerHelper.GetControls(controlCollection))
            {
                if (TabPage is System.Windows.Forms.Panel || TabPage is SplitterPanel)
                {
                    foreach (Control ctl in TabPage.Controls)
                    {
                        switch (ctl.Name)
                        {
                            // These buttons are matched only to break out of the switch, so their
                            // Enabled state is left as it is.
                            case "cmdAdvice":
                            case "cmdEditSparePart":
                            case "cmdFind":
                                break;
                            case "fraSpPart":
                                foreach (Control subctl in ctl.Controls)
                                {
                                    // Only the comments sub-frame is searched. If no child is
                                    // named txtSpReviewComments, the call has no effect.
                                    if (subctl.Name == "fraSpComments")
                                    {
                                        foreach (Control subctlwriteActice in subctl.Controls)
                                        {
                                            // The match is by name, so if a control with this name
                                            // is not a TextBox, the helper is passed null.
                                            if (subctlwriteActice.Name == "txtSpReviewComments")
                                            {
                                                ComponentStateManagerHelper.SetTextBoxToRead(subctlwriteActice as TextBox);
                                            }
                                        }
                                    }

                                }

                                break;
                            default:
                                break;
                        }
                    }

                }

            }
        }
    }
}

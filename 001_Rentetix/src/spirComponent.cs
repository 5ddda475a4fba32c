/*
 * Puts a SPIR screen into one of two read modes by walking its containers and matching controls by
 * exact, case-sensitive name. Both methods take the top-level controls from
 * ComponentStateManagerHelper.GetControls and keep only Panel and SplitterPanel instances. From
 * those they descend a fixed path: fraSpir, then pnlSPIRAdvisor, then fraGridEntrySimulation.
 * Neither method keeps any state between calls.
 */
namespace Rentetix
{
    class SpirComponent
    {

        /// <summary>
        /// Only direct children of each panel are checked, so a cmdFind button inside a nested
        /// group box is never reached here. On the path, text boxes go to SetTextBoxToRead and
        /// every other control is enabled. Labels and buttons stay usable, while how text boxes end
        /// up depends on that helper.
        /// </summary>
        public static void SetSpirOverviewRead(System.Windows.Forms.Control.ControlCollection controlCollection)
        {
            foreach (System.Windows.Forms.Control c in ComponentStateManagerHelper.GetControls(controlCollection))
            {
                // Any other control type returned by GetControls is skipped with everything below
                // it, even if it is itself named fraSpir.
                if (
                        c is System.Windows.Forms.Panel ||
                        c is System.Windows.Forms.SplitterPanel
                  )
                {

                    foreach (System.Windows.Forms.Control x in c.Controls)
                    {
                        if ((x.Name == "cmdAddEquipment") || (x.Name == "cmdFind"))
                        {
                            x.Enabled = true;
                        }
                        else if (x.Name == "fraSpir")
                        {
                            foreach (System.Windows.Forms.Control txt in x.Controls)
                            {
                                // The advisor panel is handled one level deeper. Its children get
                                // the same rule as fraSpir's children, except the grid entry
                                // frame, whose own children get it instead.
                                if (txt.Name == "pnlSPIRAdvisor")
                                {
                                    foreach (System.Windows.Forms.Control txt1 in txt.Controls)
                                    {
                                        // The frame fraGridEntrySimulation is not enabled here;
                                        // only its children are changed. If the frame itself is
                                        // disabled, its children stay unusable even though they
                                        // were enabled.
                                        if (txt1.Name == "fraGridEntrySimulation")
                                        {
                                            foreach (System.Windows.Forms.Control txt2 in txt1.Controls)
                                            {
                                                if (txt2 is System.Windows.Forms.TextBox)
                                                {
                                                    ComponentStateManagerHelper.SetTextBoxToRead(txt2 as System.Windows.Forms.TextBox);
                                                }
                                                else
                                                {
                                                    txt2.Enabled = true;
                                                }
                                            }
                                        }

                                        else
                                        {
                                            if (txt1 is System.Windows.Forms.TextBox)
                                            {
                                                ComponentStateManagerHelper.SetTextBoxToRead(txt1 as System.Windows.Forms.TextBox);
                                            }
                                            else
                                            {
                                                txt1.Enabled = true;
                                            }
                                        }

                                    }
                                }
                                else if (txt.Name == "cmbFocalPoint")
                                {

                                }
                                else
                                {
                                    // Reached for every fraSpir child except pnlSPIRAdvisor and
                                    // cmbFocalPoint. The cmbFocalPoint branch is empty, so that
                                    // combo box keeps whatever state it had before.
                                    if (txt is System.Windows.Forms.TextBox)
                                    {
                                        ComponentStateManagerHelper.SetTextBoxToRead(txt as System.Windows.Forms.TextBox);
                                    }
                                    else
                                    {
                                        txt.Enabled = true;
                                    }
                                }


                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// A narrower pass than SetSpirOverviewRead. Only the children of fraSpir &gt;
        /// pnlSPIRAdvisor &gt; fraGridEntrySimulation are changed, and nothing else on the path is
        /// touched.
        /// </summary>
        public static void SetSpirProgressRead(System.Windows.Forms.Control.ControlCollection controlCollection)
        {
            foreach (System.Windows.Forms.Control c in ComponentStateManagerHelper.GetControls(controlCollection))
            {
                if (
                        c is System.Windows.Forms.Panel ||
                        c is System.Windows.Forms.SplitterPanel
                  )
                {

                    foreach (System.Windows.Forms.Control x in c.Controls)
                    {
                        if (x.Name == "fraSpir")
                        {
                            foreach (System.Windows.Forms.Control txt in x.Controls)
                            {
                                if (txt.Name == "pnlSPIRAdvisor")
                                {
                                    foreach (System.Windows.Forms.Control txt1 in txt.Controls)
                                    {
                                        if (txt1.Name == "fraGridEntrySimulation")
                                        {
                                            foreach (System.Windows.Forms.Control txt2 in txt1.Controls)
                                            {
                                                // Every control type is enabled, including text
                                                // boxes, which are not passed to SetTextBoxToRead.
                                                // For example, a grid frame holding a TextBox and a
                                                // Button ends with both enabled.
                                                txt2.Enabled = true;

                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }

        }


    }
}

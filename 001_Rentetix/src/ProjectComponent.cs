/*
 * Makes the project fields read-only on a form. For each Panel or SplitterPanel among the controls
 * returned by ComponentStateManagerHelper.GetControls, it looks for a direct child named
 * fraProject. Inside that child, text boxes go to read mode through the helper and every other
 * control is enabled.
 */
using System.Collections;
using System.Windows.Forms;

namespace Rentetix
{
    public class ProjectComponent
    {
        public static void SetProjectnameAndCompanyRead(Control.ControlCollection controlCollection)
        {
            foreach (Control control in ComponentStateManagerHelper.GetControls(controlCollection))
            {
                if (control is Panel || control is SplitterPanel)
                {
                    IEnumerator enumerator = control.Controls.GetEnumerator();

                    // Only the panel's direct children are checked, so a fraProject placed deeper
                    // inside a panel is not reached from here.
                    while (enumerator.MoveNext())
                    {
                        Control ctrl = (Control)enumerator.Current;
                        switch (ctrl.Name)
                        {
                            case "fraProject":
                                foreach (Control ctx in ctrl.Controls)
                                {
                                    // cmdBudget is skipped entirely and keeps whatever Enabled or
                                    // read state it already had.
                                    if (ctx.Name != "cmdBudget")
                                    {
                                        if (ctx is TextBox)
                                        {
                                            ComponentStateManagerHelper.SetTextBoxToRead(ctx as TextBox);
                                        }
                                        else
                                        {
                                            ctx.Enabled = true;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
            }
        }
    }
}

/*
 * Group box that can fold down to a 25-pixel strip and unfold again through a small arrow picture
 * along its top edge. The arrow is created only when the current build is an advisor build. A
 * click on the arrow toggles between Colapse and deColapse. These hide or show the child input
 * controls, swap the arrow image, and save or restore the full height. They then ask the
 * mdiOverview screen given through setScreen to reorder its forms, so setScreen has to run before
 * the first click.
 */
using System.Drawing;
using System.Windows.Forms;
using Rentetix;

namespace Rentetix.Components
{

    public class CollapsableGroupBox : System.Windows.Forms.GroupBox
    {

        private PictureBox upDown;
        private bool collapsed = false;
        /// <summary>
        /// Full height saved by Colapse just before shrinking, so deColapse can put it back.
        /// </summary>
        private int controlSize;

        /// <summary>
        /// Screen told to reorder its forms after every collapse or expand.
        /// </summary>
        private mdiOverview mdiOverviewScreen;

        public CollapsableGroupBox()
            : base()
        {
            if (Espir_Properties.CurrentBuild.IsAdvisorBuild)
            {
                InitializePictureBox();       
            }
 
        }

        private void InitializePictureBox() {
            // Placed 436 pixels right and 8 down from the box's own Location as it stands at
            // construction time.
            upDown = new PictureBox()
            {
                Image = Rentetix.Properties.Resources.up,
                Name = "upDown",
                Size = new Size(10, 10),
                Location = new Point(Location.X + 436, Location.Y + 8),
                BackColor = System.Drawing.SystemColors.Control,
                Visible = true
            };
            upDown.Click += upDown_Click;
            this.Controls.Add(upDown);
        }


        public void setScreen(mdiOverview mdiOverviewScreen) {
            this.mdiOverviewScreen = mdiOverviewScreen;
        }

        public void Colapse()
        {
            changeVisible(false);
            this.controlSize = this.Height;
            this.Height = 25;
            this.upDown.Image = Rentetix.Properties.Resources.down;
            this.collapsed = true;
            this.mdiOverviewScreen.reorderForms();
        }

        /// <summary>
        /// Only ComboBox, TextBox, Label and Button children change visibility. The arrow is
        /// skipped by its name, and any other kind of child keeps its current state.
        /// </summary>
        public void changeVisible(bool pValue) {
            foreach (Control control in this.Controls)
            {
                if(control.Name != "upDown") {
                    if (control is ComboBox)
                    {
                        control.Visible = pValue;
                    }
                    else if (control is TextBox)
                    {
                        control.Visible = pValue;
                    }
                    else if (control is Label)
                    {
                        control.Visible = pValue;
                    }
                    else if (control is Button)
                    {
                        control.Visible = pValue;
                    }
                }

            }
        }

        public void deColapse()
        {
            changeVisible(true);
            this.Height = controlSize;
            this.upDown.Image = Rentetix.Properties.Resources.up;
            this.collapsed = false;
            this.mdiOverviewScreen.reorderForms();
        }

        public void upDown_Click(object sender, System.EventArgs e)
        {
            if (this.collapsed)
            {
                deColapse();
            }
            else
            {
                Colapse();
            }
        }

    }

}

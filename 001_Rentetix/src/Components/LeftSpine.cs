using System;
using System.Windows.Forms;

namespace Rentetix.Components
{
    /// <summary>
    /// The spine at the left of the overview: a vertical strip with eight role buttons (hidden
    /// until the overview gives one a role) followed by the items the overview adds, such as the
    /// users of a role. A role button raises RoleClicked and its own RoleButtonNClicked, any other
    /// item ItemClick; a mouse click on the strip raises LeftClick or RightClick.
    /// </summary>
    public class LeftSpine : UserControl
    {
        public delegate void SplineEventHandler(object sender, EventArgs e);

        public delegate void SplineMouseEventHandler(object sender, MouseEventArgs e);

        public delegate void SplineToolStripItemClickedEventHandler(object sender, ToolStripItemClickedEventArgs e);

        public event SplineEventHandler RoleClicked;
        public event SplineEventHandler RoleButton1Clicked;
        public event SplineEventHandler RoleButton2Clicked;
        public event SplineEventHandler RoleButton3Clicked;
        public event SplineEventHandler RoleButton4Clicked;
        public event SplineEventHandler RoleButton5Clicked;
        public event SplineEventHandler RoleButton6Clicked;
        public event SplineEventHandler RoleButton7Clicked;
        public event SplineEventHandler RoleButton8Clicked;
        public event SplineMouseEventHandler RightClick;
        public event SplineMouseEventHandler LeftClick;
        public event SplineToolStripItemClickedEventHandler ItemClick;

        private readonly ToolStrip strip = new ToolStrip();
        private readonly ToolStripButton[] roleButtons = new ToolStripButton[8];

        public LeftSpine()
        {
            strip.Dock = DockStyle.Fill;
            strip.GripStyle = ToolStripGripStyle.Hidden;
            strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
            for (int i = 0; i < roleButtons.Length; i++)
            {
                roleButtons[i] = new ToolStripButton();
                roleButtons[i].Visible = false;
                strip.Items.Add(roleButtons[i]);
            }
            strip.ItemClicked += Strip_ItemClicked;
            strip.MouseUp += Strip_MouseUp;
            Controls.Add(strip);
        }

        /// <summary>
        /// The eight role buttons, top to bottom.
        /// </summary>
        public ToolStripButton[] RoleButtons
        {
            get { return roleButtons; }
        }

        /// <summary>
        /// All items of the spine: the role buttons first, then those the overview adds.
        /// </summary>
        public ToolStripItemCollection Items
        {
            get { return strip.Items; }
        }

        private void Strip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            int number = Array.IndexOf(roleButtons, e.ClickedItem) + 1;
            if (number == 0)
            {
                if (ItemClick != null)
                {
                    ItemClick(this, e);
                }
                return;
            }

            if (RoleClicked != null)
            {
                RoleClicked(e.ClickedItem, EventArgs.Empty);
            }

            SplineEventHandler[] roleButtonEvents = { RoleButton1Clicked, RoleButton2Clicked, RoleButton3Clicked, RoleButton4Clicked, RoleButton5Clicked, RoleButton6Clicked, RoleButton7Clicked, RoleButton8Clicked };
            if (roleButtonEvents[number - 1] != null)
            {
                roleButtonEvents[number - 1](e.ClickedItem, EventArgs.Empty);
            }
        }

        private void Strip_MouseUp(object sender, MouseEventArgs e)
        {
            SplineMouseEventHandler handler = e.Button == MouseButtons.Right ? RightClick : e.Button == MouseButtons.Left ? LeftClick : null;
            if (handler != null)
            {
                handler(strip.GetItemAt(e.Location), e);
            }
        }
    }
}

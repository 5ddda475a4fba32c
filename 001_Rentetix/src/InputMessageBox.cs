/*
 * Shows a modal, borderless prompt with a question icon, a message, a text box and OK and Cancel
 * buttons, and returns which button closed it along with the trimmed text. Every member is static:
 * Show calls BuildMessageBox to make a fresh form and controls, fills them in, adds the buttons,
 * then blocks in ShowDialog. The click handlers write the answer into static fields and close the
 * form, and Show reads those fields after disposing it. The fields hold one prompt at a time, so
 * prompts must not be open together.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;



using System.Drawing.Drawing2D;


using Rentetix.Components;

namespace Rentetix
{
    class InputMessageBox : Form
    {
        #region Declarations

        /// <summary>
        /// Button_id and ReturnText are static so they outlive the disposed form and can be read by
        /// Show after ShowDialog returns.
        /// </summary>
        private static string Button_id;
        private static string ReturnText;
        private static InputMessageBox newMessageBox;
        private static TextBox InputTextBox;
        private static Label frmMessage;
        private static Label frmTitle;
        private static PictureBox pIcon;
        private static FlowLayoutPanel flpButtons;
        private static System.Drawing.Icon frmIcon;
        private static Button btnOK;
        private static Button btnCancel;
        private static IntPtr[] largeIcon;
        private static IntPtr[] smallIcon;
        [DllImport("Shell32.dll")]

        public static extern int ExtractIconEx(string libName, int iconIndex, IntPtr[] largeIcon, IntPtr[] smallIcon, int nIcons);

        #endregion

        #region Methods

        private static void BuildMessageBox(string title)
        {
            // A new form is created on every call because Show disposes it once a handler has
            // closed it. Each prompt starts at Cancel, the answer when it is closed another way.
            Button_id = "Cancel";
            newMessageBox = new InputMessageBox();
            
            
            newMessageBox.Text = title;
            newMessageBox.Size = new Size(400, 200);
            newMessageBox.StartPosition = FormStartPosition.CenterScreen;
            newMessageBox.FormBorderStyle = FormBorderStyle.None;
            // With no border there is no system caption, so the Paint handler draws the title band
            // and the one-pixel frame itself.
            newMessageBox.Paint += new PaintEventHandler(newMessageBox_Paint);
            newMessageBox.BackColor = Color.White;//transparent not support with InputMessageBox
            newMessageBox.ShowInTaskbar = false;
            
            #region TableLayoutPanel
            TableLayoutPanel tableLayoutPanel = new TableLayoutPanel();
            tableLayoutPanel.RowCount = 3;
            tableLayoutPanel.ColumnCount = 1;
            tableLayoutPanel.Dock = DockStyle.Fill;
            // Row 0 is a fixed 22-pixel title strip that lines up with the 22-pixel gradient band
            // drawn in Paint, row 2 is a fixed 50-pixel button bar, and row 1 takes all remaining
            // height.
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 22));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 50));
            tableLayoutPanel.BackColor = Color.Transparent;
            tableLayoutPanel.Padding = new Padding(2,5,2,2);
            #endregion

            frmTitle = new Label();
            frmTitle.Dock = DockStyle.Fill;
            frmTitle.BackColor = Color.Transparent;
            frmTitle.ForeColor = Color.White;
            
            frmMessage = new Label();
            frmMessage.Dock = DockStyle.Fill;
            frmMessage.BackColor = Color.Transparent;
            frmMessage.Text = "hiii";
            // The handler is attached after the placeholder text, so only the Message assigned
            // later in Show triggers the resize.
            frmMessage.TextChanged += new EventHandler(frmMessage_TextChanged);
            

            InputTextBox = new TextBox();
            InputTextBox.Dock = DockStyle.Fill;
            // The font is set explicitly so the input does not inherit a different one from the
            // form.
            InputTextBox.Font = new System.Drawing.Font("Tahoma", 8.25f, FontStyle.Regular);

            largeIcon = new IntPtr[250];
            smallIcon = new IntPtr[250];
            pIcon = new PictureBox();

            flpButtons = new FlowLayoutPanel();
            // Right-to-left flow puts the first button added, OK, at the right edge and Cancel to
            // its left.
            flpButtons.FlowDirection = FlowDirection.RightToLeft;
            flpButtons.Padding = new Padding(0, 5, 5, 0);
            flpButtons.Dock = DockStyle.Fill;
            flpButtons.BackColor = Color.FromArgb(240, 240, 240);

            TableLayoutPanel panel = new TableLayoutPanel();


            
            panel.BackColor = Color.Transparent;
            panel.Dock = DockStyle.Fill;

            panel.ColumnCount = 2;
            panel.RowCount = 0;

            panel.Padding = new Padding(4, 5, 4, 4);
            // The fixed 50-pixel first column holds the icon, and the message takes the rest of
            // the width.
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            // With RowCount 0 the panel adds rows as needed, so the icon and message fill the two
            // cells of the first row in the order they are added.
            panel.Controls.Add(pIcon);
            panel.Controls.Add(frmMessage);
            panel.Controls.Add(InputTextBox, 2, 2);

            // Added in this order, the title, the content panel and the button bar fill rows 0, 1
            // and 2 of the outer table.
            tableLayoutPanel.Controls.Add(frmTitle);
            tableLayoutPanel.Controls.Add(panel);
            tableLayoutPanel.Controls.Add(flpButtons);

            newMessageBox.Controls.Add(tableLayoutPanel);
        }
        private static void frmMessage_TextChanged(object sender, EventArgs e)
        {
            // A positive difference means the text needs more room than the label has. For
            // example, with PreferredHeight 40 and Height 23, heightDif is 17, so both the label
            // and the form grow by 17. A zero or negative difference leaves the sizes as they are,
            // so the form only ever grows.
            int heightDif = frmMessage.PreferredHeight - frmMessage.Height;
            int widthDif = frmMessage.PreferredWidth - frmMessage.Width;
            //Resize if there is need.
            if (heightDif > 0)
            {
                frmMessage.Height = frmMessage.Height + heightDif;
                newMessageBox.Height = newMessageBox.Height + heightDif;
            }
            //Resize if there is need.
            if (widthDif > 0)
            {
                frmMessage.Width = frmMessage.Width + widthDif;
                newMessageBox.Width = newMessageBox.Width + widthDif;
            }
        }

        /// <summary>
        /// Blocks until a button is pressed. Answer is "Ok" or "Cancel", and NewTextBoxText is the
        /// trimmed input after OK. Closing the form any other way answers Cancel and leaves the text
        /// as the last prompt set it, which can be null on the first call.
        /// </summary>
        public static void Show(string Message, string Title, string TextBoxText, out string Answer, out string NewTextBoxText)
        {
            BuildMessageBox(Title);
            frmTitle.Text = Title;
            frmMessage.Text = Message;
            ShowOKButton();
            ShowCancelButton();
            InputTextBox.Text = TextBoxText;
            frmIcon = System.Drawing.SystemIcons.Question;
            // The system icon is scaled to 38 by 38 so it fits inside the 50-pixel icon column.
            Image image = new Bitmap(frmIcon.ToBitmap(), 38, 38);
            pIcon.Image = image;
            
            // ShowDialog returns when a handler closes the form, so the results are read from
            // the static fields after it.
            newMessageBox.ShowDialog();
            // A form shown with ShowDialog is only hidden when it closes, so it is disposed here
            // before its results are read.
            newMessageBox.Dispose();
            NewTextBoxText = ReturnText;
            Answer = Button_id;           
        }

        private static void btnOK_Click(object sender, EventArgs e)
        {
            Button_id = "Ok";
            // Surrounding spaces are removed, so "  abc " comes back as "abc".
            ReturnText = InputTextBox.Text.Trim();
            newMessageBox.Close();            
        }

        private static void btnCancel_Click(object sender, EventArgs e)
        {
            // The choice is set again here even though BuildMessageBox already starts each prompt
            // at Cancel.
            Button_id = "Cancel";
            newMessageBox.Close();            
        }

        private static void ShowOKButton()
        {
            btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.Size = new System.Drawing.Size(80, 25);
            btnOK.BackColor = Color.FromArgb(255, 255, 255);
            btnOK.Click += new EventHandler(btnOK_Click);
            flpButtons.Controls.Add(btnOK);
        }

        private static void ShowCancelButton()
        {
            btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.Size = new System.Drawing.Size(80, 25);
            btnCancel.BackColor = Color.FromArgb(255, 255, 255);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            flpButtons.Controls.Add(btnCancel);
        }

        private static void newMessageBox_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // The title band is split into two halves with mirrored horizontal gradients. On a
            // 400-pixel-wide form, top covers x 0 to 199 and top2 covers x 200 to 399, both 22
            // pixels high.
            Rectangle top = new Rectangle(0, 0, newMessageBox.Width / 2, 22);
            Rectangle top2 = new Rectangle((newMessageBox.Width / 2 ), 0, newMessageBox.Width / 2, 22);
            // Width - 1 and Height - 1 keep the right and bottom edges of the one-pixel border
            // inside the form, because DrawRectangle draws one pixel past its width and height.
            Rectangle rect = new Rectangle(0, 0, newMessageBox.Width - 1, newMessageBox.Height - 1);

            LinearGradientBrush gb = new LinearGradientBrush(top, Color.FromArgb(87,148,160), 
                                                                    Color.FromArgb(209,230,243), 
                                                                    LinearGradientMode.Horizontal);
            LinearGradientBrush gb2 = new LinearGradientBrush(rect, Color.FromArgb(96,155,173), 
                                                                    Color.FromArgb(245,251,251), 
                                                                    LinearGradientMode.Vertical);
            
            LinearGradientBrush gb3 = new LinearGradientBrush(top2, Color.FromArgb(209, 230, 243), 
                                                                    Color.FromArgb(87, 148, 160), 
                                                                    LinearGradientMode.Horizontal);
            Pen border = new Pen(Color.FromArgb(96,155,173),1);


            g.FillRectangle(gb, top);
            g.FillRectangle(gb3, top2);
            g.FillRectangle(gb2, rect);
            g.DrawRectangle(border, rect);

            // Paint runs on every repaint, so the brushes and pen, which hold GDI+ resources, are
            // released each time rather than left for finalization.
            gb.Dispose();
            gb2.Dispose();
            gb3.Dispose();
            border.Dispose();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(392, 173);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "InputMessageBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);

        }
        #endregion
    }
}

/*
 * Builds and shows a modal, borderless message box from static methods, either with a text message
 * and an OK button or with a data grid and OK and Cancel buttons, and returns a string naming the
 * button that closed it. Each Show call first runs BuildMessageBox, which creates a fresh form and
 * its layout in static fields, then adds the content and buttons, blocks in ShowDialog, disposes
 * the form and returns Button_id. The button handlers set Button_id and close the form, and the
 * Paint handler draws the gradient and outline the borderless form would otherwise lack. All state
 * is static, so the fields only ever describe the box built most recently.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Data;
using Rentetix.Components;

internal class BulkCYMessageBox : Form {
    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    private static extern bool MessageBeep(uint type);

    /// <summary>
    /// Set by the OK and Cancel handlers and returned once ShowDialog returns; each box starts at
    /// Cancel, the answer when it is closed another way.
    /// </summary>
    private static string Button_id;
    private static IntPtr[] largeIcon;
    private static IntPtr[] smallIcon;
    private static CYMessageBox newMessageBox;
    private static Label frmTitle;
    private static Label frmMessage;
    private static VistaGrid gvDecisionData;
    private static PictureBox pIcon;
    private static FlowLayoutPanel flpButtons;
    private static Button btnOK;
    private static Button btnCancel;
    [DllImport("Shell32.dll")]
    public static extern int ExtractIconEx(
        string libName,
        int iconIndex,
        IntPtr[] largeIcon,
        IntPtr[] smallIcon,
        int nIcons
    );
    /// <summary>
    /// Recreates every control on each call, so no control or handler carries over from an earlier
    /// box; the title argument only sets the form's Text, and the visible title label is set
    /// separately by the caller.
    /// </summary>
    private static void BuildMessageBox(string title) {
        Button_id = "Cancel";
        newMessageBox = new CYMessageBox();
        newMessageBox.Text = title;
        newMessageBox.MinimumSize = new Size(600, 200);
        // No AutoSize: on Mono it sizes the borderless box to nothing and lays out none of its content.
        newMessageBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        newMessageBox.StartPosition = FormStartPosition.CenterScreen;
        newMessageBox.FormBorderStyle = FormBorderStyle.None;
        newMessageBox.Paint += new PaintEventHandler(newMessageBox_Paint);
        newMessageBox.BackColor = Color.White;
        newMessageBox.Opacity = 90;

        // Three rows: a 22 px title band, a body taking the rest, and a 50 px button strip; the
        // controls added at the end fill these rows in the order they are added, so reordering
        // those adds moves them.
        TableLayoutPanel messageLayout = new TableLayoutPanel();
        messageLayout.RowCount = 3;
        messageLayout.ColumnCount = 0;
        messageLayout.Dock = DockStyle.Fill;
        messageLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 22));
        messageLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
        messageLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 50));
        messageLayout.BackColor = Color.Transparent;
        messageLayout.Padding = new Padding(2, 5, 2, 2);

        frmMessage = new Label();
        // The handler is attached before any text is set, so the first assignment in Show(string)
        // already resizes the box.
        frmMessage.TextChanged += new EventHandler(frmMessage_TextChanged);

        frmTitle = new Label();
        frmTitle.Dock = DockStyle.Fill;
        frmTitle.BackColor = Color.Transparent;
        frmTitle.ForeColor = Color.White;
        frmTitle.Font = new Font("Tahoma", 9.0f, FontStyle.Bold);

        gvDecisionData = new VistaGrid();
        gvDecisionData.Dock = DockStyle.Fill;
        gvDecisionData.AutoSize = true;
        gvDecisionData.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        gvDecisionData.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        gvDecisionData.AllowUserToAddRows = false;
        gvDecisionData.AllowUserToDeleteRows = false;
        gvDecisionData.AllowUserToOrderColumns = false;
        gvDecisionData.RowHeadersVisible = false;
        gvDecisionData.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        gvDecisionData.BackgroundColor = Color.WhiteSmoke;

        largeIcon = new IntPtr[250];
        smallIcon = new IntPtr[250];
        pIcon = new PictureBox();
        pIcon.Image = SystemIcons.Question.ToBitmap();

        flpButtons = new FlowLayoutPanel();
        // Right-to-left flow puts the first added button, OK, at the right edge and Cancel to its
        // left.
        flpButtons.FlowDirection = FlowDirection.RightToLeft;
        flpButtons.Padding = new Padding(0, 5, 5, 0);
        flpButtons.Dock = DockStyle.Fill;
        flpButtons.BackColor = Color.FromArgb(240, 240, 240);

        TableLayoutPanel pBottom = new TableLayoutPanel();
        pBottom.BackColor = Color.Transparent;
        pBottom.Dock = DockStyle.Fill;
        pBottom.ColumnCount = 2;
        pBottom.RowCount = 0;
        pBottom.Padding = new Padding(4, 5, 4, 4);
        // A fixed 50 px column for the icon and the rest for the body; pIcon is added first, so it
        // takes the first column.
        pBottom.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));
        pBottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
        pBottom.Controls.Add(pIcon);
        pBottom.Controls.Add(gvDecisionData);

        messageLayout.Controls.Add(frmTitle);
        messageLayout.Controls.Add(pBottom);
        messageLayout.Controls.Add(flpButtons);


        newMessageBox.Controls.Add(messageLayout);
    }

    /// <summary>
    /// Only grows, never shrinks: if the label's preferred height is 60 and its height 23,
    /// extraHeight is 37 and both the label and the box get 37 px taller, while a preferred size
    /// smaller than the current one changes nothing.
    /// </summary>
    private static void frmMessage_TextChanged(object sender, EventArgs e) {
        int extraHeight = frmMessage.PreferredHeight - frmMessage.Height;
        int extraWidth = frmMessage.PreferredWidth - frmMessage.Width;
        if (extraHeight > 0) {
            frmMessage.Height = frmMessage.Height + extraHeight;
            newMessageBox.Height = newMessageBox.Height + extraHeight;
        }
        if (extraWidth > 0) {
            frmMessage.Width = frmMessage.Width + extraWidth;
            newMessageBox.Width = newMessageBox.Width + extraWidth;
        }
    }

    public static string Show(string Message) {
        BuildMessageBox("");
        // The message takes the place of the grid, beside the icon.
        Control pBottom = gvDecisionData.Parent;
        pBottom.Controls.Remove(gvDecisionData);
        pBottom.Controls.Add(frmMessage);
        // Setting Text fires frmMessage_TextChanged, which needs newMessageBox to exist, so this
        // must come after BuildMessageBox.
        frmMessage.Text = Message;
        ShowOKButton();
        newMessageBox.ShowDialog();
        // A form shown with ShowDialog is not disposed when it closes, so it is disposed here;
        // Button_id is static and stays readable afterwards.
        newMessageBox.Dispose();
        return Button_id;
    }

    public static string Show(string Title, DataTable data) {
        BuildMessageBox(Title);
        frmTitle.Text = Title;
        ShowOKButton();
        ShowCancelButton();

        // Only these two table names bind the data; a table with any other name leaves the grid
        // without a data source, so the box shows an empty grid with OK and Cancel.
        if (data.TableName == "ObjectDescriptions") {
            gvDecisionData.DataSource = data;
            gvDecisionData.AutoSize = true;
            // Columns exist only after DataSource is set, and the table needs at least two of
            // them; weights 8 and 1 split the fill width 8:1, so 540 px gives 480 and 60.
            gvDecisionData.Columns[0].FillWeight = 8;
            gvDecisionData.Columns[1].FillWeight = 1;
            gvDecisionData.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        }
        if (data.TableName == "AbbreviatedManuf") {
            gvDecisionData.DataSource = data;
            gvDecisionData.AutoSize = true;
            // Requires a column named "Question"; without one the indexer has no column to return.
            gvDecisionData.Columns["Question"].FillWeight = 8;
            gvDecisionData.Columns[1].FillWeight = 1;
            gvDecisionData.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // AllCells row sizing combined with wrapping lets long questions grow row height
            // instead of being cut off. Mono does neither; its rows keep the template height.
            gvDecisionData.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            gvDecisionData.RowsDefaultCellStyle.WrapMode = DataGridViewTriState.True;
        }

        // Blocks until a button handler closes the form.
        newMessageBox.ShowDialog();
        newMessageBox.Dispose();
        return Button_id;
    }

    private static void btnOK_Click(object sender, EventArgs e) {
        // Callers compare against "Ok" with this exact casing, and against "Cancel".
        Button_id = "Ok";
        // Closing the modal form ends ShowDialog, which then returns Button_id to the caller.
        newMessageBox.Close();
    }

    private static void btnCancel_Click(object sender, EventArgs e) {
        Button_id = "Cancel";
        newMessageBox.Close();
    }

    private static void ShowOKButton() {
        btnOK = new Button();
        btnOK.Text = "OK";
        btnOK.Size = new Size(80, 25);
        btnOK.BackColor = Color.FromArgb(255, 255, 255);
        btnOK.Font = new Font("Tahoma", 8.0f, FontStyle.Regular);
        btnOK.Click += new EventHandler(btnOK_Click);
        flpButtons.Controls.Add(btnOK);
    }

    private static void ShowCancelButton() {
        btnCancel = new Button();
        btnCancel.Text = "Cancel";
        btnCancel.Size = new Size(80, 25);
        btnCancel.BackColor = Color.FromArgb(255, 255, 255);
        btnCancel.Font = new Font("Tahoma", 8.0f, FontStyle.Regular);
        btnCancel.Click += new EventHandler(btnCancel_Click);
        flpButtons.Controls.Add(btnCancel);
    }

    private static void newMessageBox_Paint(object sender, PaintEventArgs e) {
        Graphics g = e.Graphics;
        // The two halves cover the 22 px title row, each with a horizontal gradient mirrored from
        // the other, dark at the outer edges and light at the centre.
        Rectangle rect1 = new Rectangle(0, 0, newMessageBox.Width / 2, 22);
        Rectangle rect2 = new Rectangle(newMessageBox.Width / 2, 0, newMessageBox.Width / 2, 22);
        // Width - 1 and Height - 1 keep the right and bottom lines of the 1 px outline inside the
        // form.
        Rectangle rect3 = new Rectangle(0, 0, newMessageBox.Width - 1, newMessageBox.Height - 1);

        System.Drawing.Drawing2D.LinearGradientBrush brushRect1 =
                new System.Drawing.Drawing2D.LinearGradientBrush(rect1,
                Color.FromArgb(87, 148, 160), Color.FromArgb(209, 230, 243),
                System.Drawing.Drawing2D.LinearGradientMode.Horizontal);

        System.Drawing.Drawing2D.LinearGradientBrush brushRect2 =
                new System.Drawing.Drawing2D.LinearGradientBrush(rect3,
                Color.FromArgb(96, 155, 173), Color.FromArgb(245, 251, 251),
                System.Drawing.Drawing2D.LinearGradientMode.Vertical);

        System.Drawing.Drawing2D.LinearGradientBrush brushRect3 =
                new System.Drawing.Drawing2D.LinearGradientBrush(rect2,
                Color.FromArgb(209, 230, 243), Color.FromArgb(87, 148, 160),
                System.Drawing.Drawing2D.LinearGradientMode.Horizontal);

        Pen pen = new Pen(Color.FromArgb(96, 155, 173), 1);

        g.FillRectangle(brushRect1, rect1);
        g.FillRectangle(brushRect3, rect2);
        g.FillRectangle(brushRect2, rect3);

        g.DrawRectangle(pen, rect3);
        // The brushes and pen are created anew on every paint, so each is disposed before the
        // handler returns.
        brushRect1.Dispose();
        brushRect2.Dispose();
        brushRect3.Dispose();
        pen.Dispose();
    }
    private void InitializeComponent() {
        this.SuspendLayout();
        // 
        // BulkCYMessageBox
        // 
        this.ClientSize = new System.Drawing.Size(292, 273);
        this.Name = "BulkCYMessageBox";
        this.ResumeLayout(false);
    }
}

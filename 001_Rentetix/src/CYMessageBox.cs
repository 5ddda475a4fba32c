using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The program's message box. Show builds a modal dialog with an icon, the message and one button
/// per choice, and returns the chosen button as text ("Ok", "Yes" or "No"), the same texts
/// BulkCYMessageBox and the decision answers use. BulkCYMessageBox builds its own content on an
/// empty instance.
/// </summary>
internal class CYMessageBox : Form
{
    /// <summary>
    /// The button sets; the numbers are those of ObmeRex.DecisionEventArgs.CYButtons.
    /// </summary>
    public enum CYButtons
    {
        OK = 1,
        OKCancel = 2,
        OKOKtoallCancel = 3,
        YesNo = 5,
        YesNoYestoAllCancel = 7,
        YesNoYestoAllNoToAllCancel = 8,
        EditUnMergeCancel = 10
    }

    /// <summary>
    /// The icons; the numbers are those of ObmeRex.DecisionEventArgs.CYIcons.
    /// </summary>
    public enum CYIcon
    {
        Error = 0,
        Information = 2,
        Question = 3,
        Warning = 4
    }

    private string buttonId;

    /// <summary>
    /// Shows the message and returns the text of the button pressed. Closing the dialog otherwise
    /// (Escape) counts as the last button: "Ok", "No" or "Cancel".
    /// </summary>
    public static string Show(string text, string caption, CYButtons buttons, CYIcon icon)
    {
        string[] ids;
        switch (buttons)
        {
            case CYButtons.OKCancel: ids = new[] { "Ok", "Cancel" }; break;
            case CYButtons.OKOKtoallCancel: ids = new[] { "Ok", "OKToAll", "Cancel" }; break;
            case CYButtons.YesNo: ids = new[] { "Yes", "No" }; break;
            case CYButtons.YesNoYestoAllCancel: ids = new[] { "Yes", "YesToAll", "No", "Cancel" }; break;
            case CYButtons.YesNoYestoAllNoToAllCancel: ids = new[] { "Yes", "YesToAll", "No", "NoToAll", "Cancel" }; break;
            case CYButtons.EditUnMergeCancel: ids = new[] { "Edit", "Unmerge", "Cancel" }; break;
            default: ids = new[] { "Ok" }; break;
        }

        using (CYMessageBox box = new CYMessageBox())
        {
            box.Text = caption;
            box.buttonId = ids[ids.Length - 1];
            box.FormBorderStyle = FormBorderStyle.FixedDialog;
            box.StartPosition = FormStartPosition.CenterScreen;
            box.MinimizeBox = false;
            box.MaximizeBox = false;
            box.ShowInTaskbar = false;
            box.AutoSize = true;
            box.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            box.BackColor = Color.White;
            box.Padding = new Padding(10);

            PictureBox picture = new PictureBox();
            picture.Image = GetIcon(icon).ToBitmap();
            picture.Size = new Size(32, 32);
            picture.Margin = new Padding(3, 3, 12, 3);

            Label message = new Label();
            message.Text = text;
            message.AutoSize = true;
            message.MaximumSize = new Size(500, 0);
            message.Margin = new Padding(3, 10, 3, 10);

            FlowLayoutPanel buttonPanel = new FlowLayoutPanel();
            buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            buttonPanel.AutoSize = true;
            buttonPanel.Dock = DockStyle.Fill;

            for (int i = ids.Length - 1; i >= 0; i--)
            {
                Button button = new Button();
                button.Text = (ids[i] == "Ok" ? "OK" : ids[i]).Replace("ToAll", " to all");
                button.Tag = ids[i];
                button.Size = new Size(80, 25);
                button.Click += box.Button_Click;
                buttonPanel.Controls.Add(button);
                if (i == 0)
                {
                    box.AcceptButton = button;
                }
                if (i == ids.Length - 1)
                {
                    box.CancelButton = button;
                }
            }

            TableLayoutPanel layout = new TableLayoutPanel();
            layout.ColumnCount = 2;
            layout.RowCount = 2;
            layout.AutoSize = true;
            layout.Controls.Add(picture, 0, 0);
            layout.Controls.Add(message, 1, 0);
            layout.Controls.Add(buttonPanel, 0, 1);
            layout.SetColumnSpan(buttonPanel, 2);
            box.Controls.Add(layout);

            box.ShowDialog();
            return box.buttonId;
        }
    }

    private static Icon GetIcon(CYIcon icon)
    {
        switch (icon)
        {
            case CYIcon.Error:
                return SystemIcons.Error;
            case CYIcon.Question:
                return SystemIcons.Question;
            case CYIcon.Warning:
                return SystemIcons.Warning;
            default:
                return SystemIcons.Information;
        }
    }

    private void Button_Click(object sender, EventArgs e)
    {
        buttonId = (string)((Button)sender).Tag;
        Close();
    }
}

/*
 * A top-most window with no control box starts a database update through DatabaseUpdateBus when it
 * loads, then polls it on a 500 ms timer. Each tick either shows the bus's error message and
 * reveals the Close button, or advances the progress bar. Once progress reaches 100 and
 * ESPIR_Environment.DatabaseIsUpdating is false, the bar runs past 100 for a few more ticks before
 * the form closes itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObmeRex;
using Espir_Properties;
using Espir.Properties;

namespace Rentetix
{
    public class DatabaseUpdate : Form
    {
        #region Constants

        private const int MaxValueProgressBar = 100;
        private const int MinValueProgressBar = 0;

        #endregion
        #region Fields

        private System.ComponentModel.IContainer components;
        private Label InfoLabel;
        private System.Windows.Forms.Timer Timer;
        private ProgressBar ProgressBar;
        private Label WarningLabel;
        private Button CloseButton;

        #endregion
        #region Constructor

        public DatabaseUpdate()
        {
            InitializeComponent();
        }

        #endregion
        #region Private Methods

        #region Form Interface

        private void DatabaseUpdateInfo_Load(object sender, EventArgs e)
        {
            // Timer ticks run on the UI thread, so none fires until this handler returns, even
            // though the timer starts before the update call.
            Timer.Start();
            // The maximum is 105: the first tick after completion sets Value to 100, and the next
            // five ticks raise it to 105, about 2.5 seconds, before the form closes.
            ProgressBar.Maximum = MaxValueProgressBar + 5;
            ProgressBar.Minimum = MinValueProgressBar;
            DatabaseUpdateBus.UpdateDatabase();
        }

        #endregion
        #region Timer Interface

        private void Timer_Tick(object sender, EventArgs e)
        {
            if (DatabaseUpdateBus.Error())
            {
                HandleErrorMessageWhenDbUpdateFails();

                return;
            }

            int progress = DatabaseUpdateBus.UpdateProgress();

            // Below 100 the reported value is copied directly, so Value only moves past 100
            // through the steps below.
            if (progress < MaxValueProgressBar)
            {
                ProgressBar.Value = progress;
                return;
            }

            // While the environment flag stays true, a reported 100 leaves the bar unchanged.
            if (!ESPIR_Environment.DatabaseIsUpdating)
            {
                if (ProgressBar.Value < MaxValueProgressBar)
                {
                    ProgressBar.Value = MaxValueProgressBar;
                }
                else
                {
                    ProgressBar.Value++;
                }

                if (ProgressBar.Value >= ProgressBar.Maximum)
                {
                    Timer.Stop();
                    Close();
                }
            }
        }

        #endregion
        #region Close Button

        private void HandleErrorMessageWhenDbUpdateFails()
        {
            // Stopping the timer first keeps later ticks from overwriting the error text.
            Timer.Stop();
            ProgressBar.Visible = false;

            InfoLabel.Text = string.Format(ESPIRText.DatabaseUpdateFails, System.Environment.NewLine);
            WarningLabel.Text = string.Format("{0}: {1}", ESPIRText.Message, DatabaseUpdateBus.ErrorMessage());
            WarningLabel.ForeColor = Color.Black;
            CloseButton.Visible = true;
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            Settings.Default.Reset();
            Application.Exit();
        }
        #endregion
        #endregion

        private void DatabaseUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {}

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // The timer was created with this container, so it is disposed here as well.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            InfoLabel = new Label();
            Timer = new System.Windows.Forms.Timer(components);
            ProgressBar = new ProgressBar();
            WarningLabel = new Label();
            CloseButton = new Button();
            SuspendLayout();
            //
            // InfoLabel
            //
            InfoLabel.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Bold, GraphicsUnit.Point, 0);
            InfoLabel.Location = new Point(2, 9);
            InfoLabel.Name = "InfoLabel";
            InfoLabel.Size = new Size(442, 50);
            InfoLabel.TabIndex = 0;
            InfoLabel.Text = "Your database is currently being updated. This may take some time depending on the size of your database.";
            //
            // Timer
            //
            Timer.Interval = 500;
            Timer.Tick += new EventHandler(Timer_Tick);
            //
            // ProgressBar
            //
            ProgressBar.Location = new Point(54, 153);
            ProgressBar.Name = "ProgressBar";
            ProgressBar.Size = new Size(344, 14);
            ProgressBar.Style = ProgressBarStyle.Continuous;
            ProgressBar.TabIndex = 2;
            //
            // WarningLabel
            //
            WarningLabel.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Bold, GraphicsUnit.Point, 0);
            WarningLabel.ForeColor = Color.Red;
            WarningLabel.Location = new Point(2, 68);
            WarningLabel.Name = "WarningLabel";
            WarningLabel.Size = new Size(442, 60);
            WarningLabel.TabIndex = 3;
            WarningLabel.Text = "WARNING: stopping this update process prematurely will corrupt your database.";
            //
            // CloseButton
            //
            CloseButton.Location = new Point(189, 147);
            CloseButton.Name = "CloseButton";
            CloseButton.Size = new Size(75, 23);
            CloseButton.TabIndex = 4;
            CloseButton.Text = "&Close";
            CloseButton.UseVisualStyleBackColor = true;
            CloseButton.Visible = false;
            CloseButton.Click += new EventHandler(CloseButton_Click);
            //
            // DatabaseUpdate
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(444, 200);
            ControlBox = false;
            Controls.Add(CloseButton);
            Controls.Add(WarningLabel);
            Controls.Add(ProgressBar);
            Controls.Add(InfoLabel);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DatabaseUpdate";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Database update in progress";
            TopMost = true;
            FormClosing += new FormClosingEventHandler(DatabaseUpdate_FormClosing);
            Load += new EventHandler(DatabaseUpdateInfo_Load);
            ResumeLayout(false);
        }

        #endregion
    }
}

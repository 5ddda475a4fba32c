/*
 * A dialog that gathers parameters for one of three requisition or proposal reports and exports
 * the result to Excel. The mode string set through SetFormMode picks the report. On load, the form
 * fills the SPIR list and, for stock proposals, three user lists, then relabels and resizes
 * itself. OK runs the Validated handlers, which share an error flag. It then packs the inputs into
 * an object array whose length and order depend on the mode. Finally it runs exportReport on a
 * worker thread, which unpacks that array, asks ReportBus for a dataset and passes it to
 * ExcelConnector.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using ObmeRex;
using Espir_Properties;
using Espir_Properties.Objects;

namespace Rentetix
{
	public class mdiStockProposal : Form
	{
		/// <summary>
		/// Goes into the first slot of every report array. It is also preselected in the stock
		/// proposal user combos when non-empty, so it must be set before Load runs.
		/// </summary>
		public string CurrentUser = string.Empty;
		private BaseTablesBus BT_Bus = new BaseTablesBus();
		private ReportBus reportBus = new ReportBus();
		private SpirBus Spir_Bus = new SpirBus();
		private DataTable dtMaint = new DataTable();
		private DataTable dtStan = new DataTable();
		private DataTable dtPOA = new DataTable();
		private DataTable dtSpirs = new DataTable();
		private DataTable dtSpares = new DataTable();
		/// <summary>
		/// Set only by the mdiMainForm constructor; Load reads its childOverview in the two
		/// per-SPIR modes.
		/// </summary>
		private mdiMainForm m_parent;
		/// <summary>
		/// Expected to be one of three literal strings. Null or any other value makes Load show a
		/// "not available" message and makes OK build an empty array.
		/// </summary>
		private string FormMode;
		/// <summary>
		/// Set to true by any Validated handler that rejects its text; cmdOK_Click resets it and
		/// checks it.
		/// </summary>
		private bool error;
		public Panel frmNormalReport;
		public ComboBox cmbBuyer;
		public ComboBox cmbStandardizer;
		public ComboBox cmbApproved;
		public TextBox txtReason;
		public TextBox txtStoreNo;
		public Label Label21;
		public Label Label20;
		public Label Label19;
		public Label Label12;
		public Label Label15;
		public CheckBox chkPreview;
		public TextBox txtDateReq;
		public TextBox txtRequisitionNo;
		public Button cmdCancel;
		public Button cmdOK;
		public ComboBox cmbSPIR;
		public Label Label10;
		public Label Label2;
		public Label Label1;
		private ErrorProvider errorProvider;
		private IContainer components;

		public mdiStockProposal(mdiMainForm mdiMF)
		{
			this.InitializeComponent();
			this.m_parent = mdiMF;
		}

		/// <summary>
		/// Stores the spares table that the GenericRequisition report reads; m_parent stays null
		/// with this constructor.
		/// </summary>
		public mdiStockProposal(DataTable DT, bool blnPreview)
		{
			this.InitializeComponent();
			this.dtSpares = DT;
		}

		/// <summary>
		/// Must be called before the form loads, because both Load and OK branch on this value.
		/// </summary>
		public void SetFormMode(string strMode)
		{
			this.FormMode = strMode;
		}

		private void cmdCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void cmdOK_Click(object sender, EventArgs e)
		{
			// Reset before ValidateChildren so that only failures raised during this click stop
			// the export.
			this.error = false;
			this.ValidateChildren();
			if (this.error)
			{
				return;
			}
			this.Cursor = Cursors.WaitCursor;
			this.Enabled = false;
			Properties.Settings.Default.chkPreview = this.chkPreview.Checked;
			// Array size per mode: 4 for order requisition, 9 for stock proposal, 2 for generic
			// requisition. exportReport reads these same index positions.
			int num = 0;
			string formMode = this.FormMode;
			if (formMode != null)
			{
				if (formMode == "OrderRequisistionPerSpir")
				{
					num = 4;
				}
				else if (formMode == "StockProposalPerSpir")
				{
					num = 9;
				}
				else if (formMode == "GenericRequisition")
				{
					num = 2;
				}
			}
			object[] array = new object[num];
			string formMode2 = this.FormMode;
			if (formMode2 != null)
			{
				if (formMode2 == "OrderRequisistionPerSpir")
				{
					array[0] = this.CurrentUser;
					array[1] = this.txtRequisitionNo.Text;
					array[2] = Convert.ToInt32(this.cmbSPIR.SelectedValue);
					array[3] = this.txtDateReq.Text;
				}
				else if (formMode2 == "StockProposalPerSpir")
				{
					array[0] = this.CurrentUser;
					array[1] = this.txtRequisitionNo.Text;
					array[2] = Convert.ToInt32(this.cmbSPIR.SelectedValue);
					array[3] = this.txtDateReq.Text;
					array[4] = this.cmbApproved.Text;
					array[5] = this.cmbBuyer.Text;
					array[6] = this.cmbStandardizer.Text;
					array[7] = this.txtReason.Text;
					array[8] = this.txtStoreNo.Text;
				}
				else if (formMode2 == "GenericRequisition")
				{
					array[0] = this.CurrentUser;
					array[1] = this.txtDateReq.Text;
				}
			}
			ParameterizedThreadStart parameterizedThreadStart = new ParameterizedThreadStart(this.exportReport);
			Thread thread = new Thread(parameterizedThreadStart);
			// The worker thread uses the en-US culture, so any culture-dependent formatting during
			// report building and export follows en-US.
			thread.CurrentCulture = new CultureInfo("en-US");
			thread.Start(array);
			// Pumps UI messages while the disabled form waits, so the window keeps repainting; the
			// click handler returns only after the export thread has finished.
			while (thread.IsAlive)
			{
				Application.DoEvents();
			}
			this.Cursor = Cursors.Default;
			this.Enabled = true;
			this.Close();
		}

		/// <summary>
		/// Runs on the worker thread started by cmdOK_Click and reads FormMode and chkPreview from
		/// there. The preview flag goes to ReportBus as the last argument in each branch.
		/// </summary>
		private void exportReport(object obj)
		{
			ReportDataSet dataSet = new ReportDataSet();
			string formMode = this.FormMode;
			if (formMode != null)
			{
				if (formMode == "OrderRequisistionPerSpir")
				{
					object[] array = new object[4];
					array = (object[])obj;
					string userName = array[0].ToString();
					string text = array[1].ToString();
					int spirID = Convert.ToInt32(array[2]);
					string text2 = array[3].ToString();
					if (this.chkPreview.Checked)
					{
						CYMessageBox.Show(ESPIRText.PreviewReportWillNotTurnItemsToYellowColor, "E-SPIR Order Requisition per Spir", CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
						dataSet = this.reportBus.GetOrderRequisistionReport(spirID, userName, text, text2, true);
					}
					else
					{
						dataSet = this.reportBus.GetOrderRequisistionReport(spirID, userName, text, text2, false);
					}
				}
				else if (formMode == "StockProposalPerSpir")
				{
					bool isPreview = this.chkPreview.Checked;
					// Receives the nine-element array built in cmdOK_Click, in the same order.
					StockProposalReportArguments arguments = new StockProposalReportArguments((object[])obj, isPreview);
					if (isPreview)
					{
						CYMessageBox.Show(ESPIRText.PreviewReportWillNotTurnItemsToYellowColor, "E-SPIR Stock Proposal per Spir", CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
					}
					dataSet = this.reportBus.GetStockProposalReport(arguments, isPreview);
				}
				else if (formMode == "GenericRequisition")
				{
					object[] array2 = (object[])obj;
					string userName2 = array2[0].ToString();
					string dateYYYYMMDD = array2[1].ToString();
					if (this.chkPreview.Checked)
					{
						dataSet = this.reportBus.GetGenRequisitionReport(this.dtSpares, userName2, dateYYYYMMDD, true);
					}
					else
					{
						dataSet = this.reportBus.GetGenRequisitionReport(this.dtSpares, userName2, dateYYYYMMDD, false);
					}
				}
			}
			// Every mode goes through the same export call; with an unknown mode the empty
			// ReportDataSet created above is exported.
			ExcelConnector excelConnector = new ExcelConnector();
			excelConnector.toExcel_OrderRequisistionReport(dataSet, Properties.Settings.Default.ProjectCode);
		}

		private void mdiStockProposal_Load(object sender, EventArgs e)
		{
			if (this.FormMode == "OrderRequisistionPerSpir" || this.FormMode == "StockProposalPerSpir")
			{
				this.dtSpirs = this.Spir_Bus.getdtSpir(Properties.Settings.Default.ProjectCode);
				// Adds a display column, so a row with PurchaseOrder "PO1" and SPIRDescrip "Pumps"
				// shows "PO1 - Pumps".
				this.dtSpirs.Columns.Add("POandDescr");
				foreach (DataRow dataRow in this.dtSpirs.Rows)
				{
					dataRow["POandDescr"] = dataRow["PurchaseOrder"] + " - " + dataRow["SPIRDescrip"];
				}
				DataRow[] array;
				{
					DataTable dataTable = this.dtSpirs.Clone();
					try
					{
						// Role code 7 sees every SPIR; any other role sees only the rows whose
						// Usercode equals its own UserCode.
						if (this.m_parent.childOverview.RoleCode == 7L)
						{
							foreach (DataRow dataRow2 in this.dtSpirs.Rows)
							{
								dataTable.ImportRow(dataRow2);
							}
						}
						else
						{
							array = this.dtSpirs.Select("Usercode = " + this.m_parent.childOverview.UserCode);
							foreach (DataRow dataRow3 in array)
							{
								dataTable.ImportRow(dataRow3);
							}
						}
					}
					catch
					{
						// Any exception during the filtering above, such as a null parent or
						// childOverview, falls back to the full unfiltered SPIR list.
						dataTable.Clear();
						dataTable = this.dtSpirs.Clone();
						dataTable = this.dtSpirs.Copy();
					}
					this.cmbSPIR.DataSource = dataTable;
					this.cmbSPIR.DisplayMember = "POandDescr";
					this.cmbSPIR.ValueMember = "SPIRID";
					// With no SPIRs to choose from, OK is disabled.
					if (this.cmbSPIR.Items.Count == 0)
					{
						this.cmdOK.Enabled = false;
					}
					if (this.m_parent.childOverview != null && this.m_parent.childOverview.selectedSpir != null)
					{
						try
						{
							// Setting SelectedValue raises SelectedIndexChanged, which fills the
							// requisition number. An unmatched ID or an exception leaves the
							// default selection in place.
							this.cmbSPIR.SelectedValue = this.m_parent.childOverview.selectedSpir.SpirID;
						}
						catch
						{
						}
					}
				}
			}
			string formMode;
			if ((formMode = this.FormMode) != null)
			{
				if (formMode == "OrderRequisistionPerSpir")
				{
					this.frmNormalReport.Visible = false;
					this.txtRequisitionNo.Visible = true;
					base.Text = "Order requisition";
					this.cmbSPIR.Visible = true;
					this.Label1.Visible = true;
					// The panel stays hidden in this mode, so the form is shortened by 80 pixels.
					base.Height -= 80;
					return;
				}
				if (!(formMode == "StockProposalPerSpir"))
				{
					if (formMode == "GenericRequisition")
					{
						this.frmNormalReport.Visible = false;
						this.txtRequisitionNo.Visible = false;
						base.Text = "Generic requisition";
						this.cmbSPIR.Visible = false;
						this.Label1.Visible = false;
						this.Label2.Visible = false;
						base.Height -= 80;
						return;
					}
				}
				else
				{
					string projectCode = Properties.Settings.Default.ProjectCode;
					this.dtMaint = this.BT_Bus.GetUserNames(projectCode, 4L);
					// Each user list gets an extra blank row so the combo offers an empty choice.
					// The three lists feed the approver, standardizer and buyer combos.
					this.dtMaint.Rows.Add(this.dtMaint.NewRow());
					this.dtStan = this.BT_Bus.GetUserNames(projectCode, 2L);
					this.dtStan.Rows.Add(this.dtStan.NewRow());
					this.dtPOA = this.BT_Bus.GetUserNames(projectCode, 5L);
					this.dtPOA.Rows.Add(this.dtPOA.NewRow());
					this.frmNormalReport.Visible = true;
					this.txtRequisitionNo.Visible = true;
					base.Text = "Stock proposal";
					this.cmbSPIR.Visible = true;
					this.Label1.Visible = true;
					this.cmbBuyer.DataSource = this.dtPOA;
					this.cmbBuyer.DisplayMember = "UserName";
					this.cmbBuyer.ValueMember = "UserCode";
					this.cmbBuyer.Text = string.Empty;
					// The current user is preselected only if the name exists in the list. Single
					// quotes are doubled for the Select filter, so A'B becomes 'A''B'.
					if (this.CurrentUser != string.Empty && this.dtPOA.Select("UserName = '" + this.CurrentUser.Replace("'", "''") + "'").Length != 0)
					{
						this.cmbBuyer.Text = this.CurrentUser;
					}
					this.cmbApproved.DataSource = this.dtMaint;
					this.cmbApproved.DisplayMember = "UserName";
					this.cmbApproved.ValueMember = "UserCode";
					this.cmbApproved.Text = string.Empty;
					if (this.CurrentUser != string.Empty && this.dtMaint.Select("UserName = '" + this.CurrentUser.Replace("'", "''") + "'").Length != 0)
					{
						this.cmbApproved.Text = this.CurrentUser;
					}
					this.cmbStandardizer.DataSource = this.dtStan;
					this.cmbStandardizer.DisplayMember = "UserName";
					this.cmbStandardizer.ValueMember = "UserCode";
					this.cmbStandardizer.Text = string.Empty;
					if (this.CurrentUser != string.Empty && this.dtStan.Select("UserName = '" + this.CurrentUser.Replace("'", "''") + "'").Length != 0)
					{
						this.cmbStandardizer.Text = this.CurrentUser;
						return;
					}
					return;
				}
			}
			// Reached when FormMode is null or matches none of the three modes.
			MessageBox.Show("The requested form is not available!");
		}

		private void cmbSPIR_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.cmbSPIR.SelectedIndex > -1)
			{
				DataRowView selectedRow = this.cmbSPIR.SelectedItem as DataRowView;
				if (selectedRow != null)
				{
					// Copies the selected SPIR row's AdvSPIRNo into the requisition number box;
					// the user can still edit it before pressing OK.
					this.txtRequisitionNo.Text = selectedRow["AdvSPIRNo"].ToString();
				}
			}
		}

		private void txtDateReq_Validated(object sender, EventArgs e)
		{
			// An invalid string marks the field with the error provider and sets the shared flag;
			// a valid one clears the mark but never clears the flag.
			if (!BOFunctions.isValidString(this.txtDateReq.Text.Trim()))
			{
				this.errorProvider.SetError(this.txtDateReq, "Date contains an invalid character.");
				this.error = true;
				return;
			}
			this.errorProvider.SetError(this.txtDateReq, string.Empty);
		}

		private void txtRequisitionNo_Validated(object sender, EventArgs e)
		{
			if (!BOFunctions.isValidString(this.txtRequisitionNo.Text.Trim()))
			{
				this.errorProvider.SetError(this.txtRequisitionNo, "Requisition number contains an invalid character.");
				this.error = true;
				return;
			}
			this.errorProvider.SetError(this.txtRequisitionNo, string.Empty);
		}

		private void txtStoreNo_Validated(object sender, EventArgs e)
		{
			// Store number and reason are checked only when the stock proposal panel is visible,
			// so in other modes they can never block OK.
			if (!this.frmNormalReport.Visible)
			{
				return;
			}
			if (!BOFunctions.isValidString(this.txtStoreNo.Text.Trim()))
			{
				this.errorProvider.SetError(this.txtStoreNo, "Field contains an invalid character.");
				this.error = true;
				return;
			}
			this.errorProvider.SetError(this.txtStoreNo, string.Empty);
		}

		private void txtReason_Validated(object sender, EventArgs e)
		{
			// Same visibility rule as the store number: the reason is checked only in stock
			// proposal mode.
			if (!this.frmNormalReport.Visible)
			{
				return;
			}
			if (!BOFunctions.isValidString(this.txtReason.Text.Trim()))
			{
				this.errorProvider.SetError(this.txtReason, "Field contains an invalid character.");
				this.error = true;
				return;
			}
			this.errorProvider.SetError(this.txtReason, string.Empty);
		}

		/// <summary>
		/// Disposes the component container, which owns the error provider, before the base form
		/// cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout. The preview box starts checked and the stock proposal panel starts
		/// hidden until Load shows it. Only the date, requisition number, store number and reason
		/// boxes have validation handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(mdiStockProposal));
			this.frmNormalReport = new Panel();
			this.cmbBuyer = new ComboBox();
			this.cmbStandardizer = new ComboBox();
			this.cmbApproved = new ComboBox();
			this.txtReason = new TextBox();
			this.txtStoreNo = new TextBox();
			this.Label21 = new Label();
			this.Label20 = new Label();
			this.Label19 = new Label();
			this.Label12 = new Label();
			this.Label15 = new Label();
			this.chkPreview = new CheckBox();
			this.txtDateReq = new TextBox();
			this.txtRequisitionNo = new TextBox();
			this.cmdCancel = new Button();
			this.cmdOK = new Button();
			this.cmbSPIR = new ComboBox();
			this.Label10 = new Label();
			this.Label2 = new Label();
			this.Label1 = new Label();
			this.errorProvider = new ErrorProvider(this.components);
			this.frmNormalReport.SuspendLayout();
			((ISupportInitialize)this.errorProvider).BeginInit();
			base.SuspendLayout();
			this.frmNormalReport.AutoSize = true;
			this.frmNormalReport.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.frmNormalReport.BackColor = SystemColors.Control;
			this.frmNormalReport.Controls.Add(this.cmbBuyer);
			this.frmNormalReport.Controls.Add(this.cmbStandardizer);
			this.frmNormalReport.Controls.Add(this.cmbApproved);
			this.frmNormalReport.Controls.Add(this.txtReason);
			this.frmNormalReport.Controls.Add(this.txtStoreNo);
			this.frmNormalReport.Controls.Add(this.Label21);
			this.frmNormalReport.Controls.Add(this.Label20);
			this.frmNormalReport.Controls.Add(this.Label19);
			this.frmNormalReport.Controls.Add(this.Label12);
			this.frmNormalReport.Controls.Add(this.Label15);
			this.frmNormalReport.Cursor = Cursors.Default;
			this.frmNormalReport.ForeColor = SystemColors.ControlText;
			this.frmNormalReport.Location = new Point(274, 81);
			this.frmNormalReport.Name = "frmNormalReport";
			this.frmNormalReport.RightToLeft = RightToLeft.No;
			this.frmNormalReport.Size = new Size(264, 132);
			this.frmNormalReport.TabIndex = 50;
			this.frmNormalReport.Visible = false;
			this.cmbBuyer.BackColor = SystemColors.Window;
			this.cmbBuyer.Cursor = Cursors.Default;
			this.cmbBuyer.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbBuyer.ForeColor = SystemColors.WindowText;
			this.cmbBuyer.Location = new Point(113, 108);
			this.cmbBuyer.Name = "cmbBuyer";
			this.cmbBuyer.RightToLeft = RightToLeft.No;
			this.cmbBuyer.Size = new Size(148, 21);
			this.cmbBuyer.TabIndex = 4;
			this.cmbStandardizer.BackColor = SystemColors.Window;
			this.cmbStandardizer.Cursor = Cursors.Default;
			this.cmbStandardizer.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbStandardizer.ForeColor = SystemColors.WindowText;
			this.cmbStandardizer.Location = new Point(113, 81);
			this.cmbStandardizer.Name = "cmbStandardizer";
			this.cmbStandardizer.RightToLeft = RightToLeft.No;
			this.cmbStandardizer.Size = new Size(148, 21);
			this.cmbStandardizer.TabIndex = 3;
			this.cmbApproved.BackColor = SystemColors.Window;
			this.cmbApproved.Cursor = Cursors.Default;
			this.cmbApproved.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbApproved.ForeColor = SystemColors.WindowText;
			this.cmbApproved.Location = new Point(113, 54);
			this.cmbApproved.Name = "cmbApproved";
			this.cmbApproved.RightToLeft = RightToLeft.No;
			this.cmbApproved.Size = new Size(148, 21);
			this.cmbApproved.TabIndex = 2;
			this.txtReason.AcceptsReturn = true;
			this.txtReason.BackColor = SystemColors.Window;
			this.txtReason.Cursor = Cursors.IBeam;
			this.txtReason.ForeColor = SystemColors.WindowText;
			this.txtReason.Location = new Point(113, 28);
			this.txtReason.MaxLength = 0;
			this.txtReason.Name = "txtReason";
			this.txtReason.RightToLeft = RightToLeft.No;
			this.txtReason.Size = new Size(148, 20);
			this.txtReason.TabIndex = 1;
			this.txtReason.Validated += new EventHandler(this.txtReason_Validated);
			this.txtStoreNo.AcceptsReturn = true;
			this.txtStoreNo.BackColor = SystemColors.Window;
			this.txtStoreNo.Cursor = Cursors.IBeam;
			this.txtStoreNo.ForeColor = SystemColors.WindowText;
			this.txtStoreNo.Location = new Point(113, 3);
			this.txtStoreNo.MaxLength = 0;
			this.txtStoreNo.Name = "txtStoreNo";
			this.txtStoreNo.RightToLeft = RightToLeft.No;
			this.txtStoreNo.Size = new Size(148, 20);
			this.txtStoreNo.TabIndex = 0;
			this.txtStoreNo.Validated += new EventHandler(this.txtStoreNo_Validated);
			this.Label21.AutoSize = true;
			this.Label21.BackColor = SystemColors.Control;
			this.Label21.Cursor = Cursors.Default;
			this.Label21.ForeColor = SystemColors.ControlText;
			this.Label21.Location = new Point(5, 111);
			this.Label21.Name = "Label21";
			this.Label21.RightToLeft = RightToLeft.No;
			this.Label21.Size = new Size(75, 13);
			this.Label21.TabIndex = 19;
			this.Label21.Text = "PO Authorizer:";
			this.Label20.AutoSize = true;
			this.Label20.BackColor = SystemColors.Control;
			this.Label20.Cursor = Cursors.Default;
			this.Label20.ForeColor = SystemColors.ControlText;
			this.Label20.Location = new Point(5, 84);
			this.Label20.Name = "Label20";
			this.Label20.RightToLeft = RightToLeft.No;
			this.Label20.Size = new Size(69, 13);
			this.Label20.TabIndex = 17;
			this.Label20.Text = "Standardiser:";
			this.Label19.AutoSize = true;
			this.Label19.BackColor = SystemColors.Control;
			this.Label19.Cursor = Cursors.Default;
			this.Label19.ForeColor = SystemColors.ControlText;
			this.Label19.Location = new Point(5, 57);
			this.Label19.Name = "Label19";
			this.Label19.RightToLeft = RightToLeft.No;
			this.Label19.Size = new Size(109, 13);
			this.Label19.TabIndex = 15;
			this.Label19.Text = "Maintenance advisor:";
			this.Label12.AutoSize = true;
			this.Label12.BackColor = SystemColors.Control;
			this.Label12.Cursor = Cursors.Default;
			this.Label12.ForeColor = SystemColors.ControlText;
			this.Label12.Location = new Point(5, 31);
			this.Label12.Name = "Label12";
			this.Label12.RightToLeft = RightToLeft.No;
			this.Label12.Size = new Size(105, 13);
			this.Label12.TabIndex = 13;
			this.Label12.Text = "Reason for proposal:";
			this.Label15.AutoSize = true;
			this.Label15.BackColor = SystemColors.Control;
			this.Label15.Cursor = Cursors.Default;
			this.Label15.ForeColor = SystemColors.ControlText;
			this.Label15.Location = new Point(5, 6);
			this.Label15.Name = "Label15";
			this.Label15.RightToLeft = RightToLeft.No;
			this.Label15.Size = new Size(73, 13);
			this.Label15.TabIndex = 11;
			this.Label15.Text = "Store number:";
			this.chkPreview.BackColor = SystemColors.Control;
			this.chkPreview.Checked = true;
			this.chkPreview.CheckState = CheckState.Checked;
			this.chkPreview.Cursor = Cursors.Default;
			this.chkPreview.ForeColor = SystemColors.ControlText;
			this.chkPreview.Location = new Point(15, 36);
			this.chkPreview.Name = "chkPreview";
			this.chkPreview.RightToLeft = RightToLeft.No;
			this.chkPreview.Size = new Size(433, 26);
			this.chkPreview.TabIndex = 42;
			this.chkPreview.Text = "Draft Preview (requisition will not be recorded, item symbols will not change to yellow)";
			this.chkPreview.UseVisualStyleBackColor = false;
			this.txtDateReq.AcceptsReturn = true;
			this.txtDateReq.BackColor = SystemColors.Window;
			this.txtDateReq.Cursor = Cursors.IBeam;
			this.txtDateReq.ForeColor = SystemColors.WindowText;
			this.txtDateReq.Location = new Point(117, 81);
			this.txtDateReq.MaxLength = 0;
			this.txtDateReq.Name = "txtDateReq";
			this.txtDateReq.RightToLeft = RightToLeft.No;
			this.txtDateReq.Size = new Size(144, 20);
			this.txtDateReq.TabIndex = 1;
			this.txtDateReq.Validated += new EventHandler(this.txtDateReq_Validated);
			this.txtRequisitionNo.AcceptsReturn = true;
			this.txtRequisitionNo.BackColor = SystemColors.Window;
			this.txtRequisitionNo.Cursor = Cursors.IBeam;
			this.txtRequisitionNo.ForeColor = SystemColors.WindowText;
			this.txtRequisitionNo.Location = new Point(117, 107);
			this.txtRequisitionNo.MaxLength = 0;
			this.txtRequisitionNo.Name = "txtRequisitionNo";
			this.txtRequisitionNo.RightToLeft = RightToLeft.No;
			this.txtRequisitionNo.Size = new Size(144, 20);
			this.txtRequisitionNo.TabIndex = 2;
			this.txtRequisitionNo.Validated += new EventHandler(this.txtRequisitionNo_Validated);
			this.cmdCancel.BackColor = SystemColors.Control;
			this.cmdCancel.Cursor = Cursors.Default;
			this.cmdCancel.DialogResult = DialogResult.Cancel;
			this.cmdCancel.ForeColor = SystemColors.ControlText;
			this.cmdCancel.Location = new Point(463, 37);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.RightToLeft = RightToLeft.No;
			this.cmdCancel.Size = new Size(75, 23);
			this.cmdCancel.TabIndex = 4;
			this.cmdCancel.Text = "&Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
			this.cmdOK.BackColor = SystemColors.Control;
			this.cmdOK.Cursor = Cursors.Default;
			this.cmdOK.ForeColor = SystemColors.ControlText;
			this.cmdOK.Location = new Point(463, 8);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.RightToLeft = RightToLeft.No;
			this.cmdOK.Size = new Size(75, 23);
			this.cmdOK.TabIndex = 3;
			this.cmdOK.Text = "&OK";
			this.cmdOK.UseVisualStyleBackColor = true;
			this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
			this.cmbSPIR.BackColor = SystemColors.Window;
			this.cmbSPIR.Cursor = Cursors.Default;
			this.cmbSPIR.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbSPIR.ForeColor = SystemColors.WindowText;
			this.cmbSPIR.Location = new Point(117, 13);
			this.cmbSPIR.Name = "cmbSPIR";
			this.cmbSPIR.RightToLeft = RightToLeft.No;
			this.cmbSPIR.Size = new Size(271, 21);
			this.cmbSPIR.TabIndex = 0;
			this.cmbSPIR.SelectedIndexChanged += new EventHandler(this.cmbSPIR_SelectedIndexChanged);
			this.Label10.AutoSize = true;
			this.Label10.BackColor = SystemColors.Control;
			this.Label10.Cursor = Cursors.Default;
			this.Label10.ForeColor = SystemColors.ControlText;
			this.Label10.Location = new Point(12, 84);
			this.Label10.Name = "Label10";
			this.Label10.RightToLeft = RightToLeft.No;
			this.Label10.Size = new Size(74, 13);
			this.Label10.TabIndex = 43;
			this.Label10.Text = "Date required:";
			this.Label2.AutoSize = true;
			this.Label2.BackColor = SystemColors.Control;
			this.Label2.Cursor = Cursors.Default;
			this.Label2.ForeColor = SystemColors.ControlText;
			this.Label2.Location = new Point(12, 110);
			this.Label2.Name = "Label2";
			this.Label2.RightToLeft = RightToLeft.No;
			this.Label2.Size = new Size(100, 13);
			this.Label2.TabIndex = 48;
			this.Label2.Text = "Requisition number:";
			this.Label1.AutoSize = true;
			this.Label1.BackColor = SystemColors.Control;
			this.Label1.Cursor = Cursors.Default;
			this.Label1.ForeColor = SystemColors.ControlText;
			this.Label1.Location = new Point(12, 16);
			this.Label1.Name = "Label1";
			this.Label1.RightToLeft = RightToLeft.No;
			this.Label1.Size = new Size(71, 13);
			this.Label1.TabIndex = 40;
			this.Label1.Text = "Select SPIR :";
			this.errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			this.errorProvider.ContainerControl = this;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(545, 221);
			base.Controls.Add(this.frmNormalReport);
			base.Controls.Add(this.chkPreview);
			base.Controls.Add(this.txtDateReq);
			base.Controls.Add(this.txtRequisitionNo);
			base.Controls.Add(this.cmdCancel);
			base.Controls.Add(this.cmdOK);
			base.Controls.Add(this.cmbSPIR);
			base.Controls.Add(this.Label10);
			base.Controls.Add(this.Label2);
			base.Controls.Add(this.Label1);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			base.Location = new Point(4, 23);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "mdiStockProposal";
			base.ShowInTaskbar = false;
			base.SizeGripStyle = SizeGripStyle.Hide;
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Stock proposal";
			base.Load += new EventHandler(this.mdiStockProposal_Load);
			this.frmNormalReport.ResumeLayout(false);
			this.frmNormalReport.PerformLayout();
			((ISupportInitialize)this.errorProvider).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}

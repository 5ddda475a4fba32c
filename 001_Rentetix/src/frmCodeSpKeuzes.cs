using System;
using System.Data;
using System.Windows.Forms;
using ObmeRex;

namespace Rentetix
{
    /// <summary>
    /// Class frmCodeSpKeuzes
    /// </summary>
    public partial class frmCodeSpKeuzes : Form
    {

        #region PRIVATE FIELDS
        //Create an instance for the BaseTablesBus class
        private readonly BaseTablesBus baseTablesBus = new BaseTablesBus();

        //This field holds projectCode received from the calling form
        private readonly string projectCode = string.Empty;

        //This field holds the grid column settings of the code Spare Parts screen
        private DataTable codeSpPartsDataTable;
       
        #endregion

        #region INIT
        /// <summary>
		/// Constructor
		/// </summary>
		public frmCodeSpKeuzes(string projectCode)
		{
			
			//This call is required by the Windows Form Designer.
			InitializeComponent();

            this.projectCode = projectCode;
        }        
        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Handles Load-event of the form and initializes its controls.
        /// </summary>
        private void frmCodeSpKeuzes_Load(System.Object sender, System.EventArgs e)
        {
            //Get the grid column settings of the code Spare Parts screen from the database.
            codeSpPartsDataTable = baseTablesBus.GetGridfrmCodeSpParts(projectCode);

            // With no saved row, every optional box is ticked. The three fixed boxes are left as
            // designed.
            if (codeSpPartsDataTable.Rows.Count != 0)
            { //If there are column settings of the code Spare Parts screen
                // If more than one settings row comes back, each later row overwrites the earlier
                // ones, so the last row wins.
                for (int i = 0; i < codeSpPartsDataTable.Rows.Count; i++)
                {
                    // Each column caption maps to a box by name, so caption "PartInd" sets
                    // chkPartInd. Columns with no matching box, such as a project key, are skipped
                    // by the null check below.
                    for (int j = 0; j < codeSpPartsDataTable.Columns.Count; j++)
                    {
                        //Get the name of passing Checkbox container by combining the string "chk" with the column's name.
                        string chkName = "chk" + codeSpPartsDataTable.Columns[j].Caption;

                        //Find the Checkbox control reference by the name
                        CheckBox chkBoxContainer = FindCheckBoxControl(chkName);

                        //Set the value of the Checkbox control
                        if (chkBoxContainer != null)
                        {
                            // Each mapped cell must convert to a boolean. A DBNull value throws
                            // here.
                            chkBoxContainer.Checked = Convert.ToBoolean(codeSpPartsDataTable.Rows[i][j]);
                        }
                    }
                }

            }
            else
            {//If there are no column settings of the code Spare Parts screen

                //All the checkboxes will be selected
                SetCheckStateOfCheckBoxes(true);
            }
        }

        /// <summary>
        /// Handles Click-event of the Cancel button
        /// </summary>
        private void cmdCancel_Click(System.Object sender, System.EventArgs e)
        {
            //Close the form
            Close();
        }

        /// <summary>
        /// Handles Click-event of the OK button
        /// </summary>
        private void cmdOK_Click(System.Object sender, System.EventArgs e)
        {
            //Save the set grid columns to database
            if (baseTablesBus.GetGridfrmCodeSpParts(projectCode).Rows.Count == 0)
            {
                //Insert setting of grid columns
                baseTablesBus.InsertGridfrmCodeSpParts(chkMaterialGroup.Checked, chkEqMfrPartNo.Checked, chkNameEqptMfr.Checked,
                                                   chkEqptMfrCode.Checked, chkEqAbbrevName.Checked, chkOrgMfrPartNo.Checked,
                                                   chkNameOriginalMfr.Checked, chkOrgMfrCode.Checked, chkOrgAbbrevName.Checked,
                                                   chkAdvisorInfo.Checked, chkPartInd.Checked, chkEPCArtNo.Checked, chkSAPMMArtNo.Checked,
                                                   projectCode);
            }
            else
            {
                //Update setting of grid columns
                baseTablesBus.UpdateGridfrmCodeSpParts(chkMaterialGroup.Checked, chkEqMfrPartNo.Checked, chkNameEqptMfr.Checked,
                                                   chkEqptMfrCode.Checked, chkEqAbbrevName.Checked, chkOrgMfrPartNo.Checked,
                                                   chkNameOriginalMfr.Checked, chkOrgMfrCode.Checked, chkOrgAbbrevName.Checked,
                                                   chkAdvisorInfo.Checked, chkPartInd.Checked, chkEPCArtNo.Checked, chkSAPMMArtNo.Checked,
                                                   projectCode);
            }

            //Close the form
            Close();
        }

        /// <summary>
        /// Handles Click-event of the Select all button
        /// </summary>
        private void cmdSelect_Click(System.Object sender, System.EventArgs e)
        {
            //set all the contol's states true
            SetCheckStateOfCheckBoxes(true);
        }

        /// <summary>
        /// Handles Click-event of the Deselect all button
        /// </summary>
        private void cmdDeselect_Click(System.Object sender, System.EventArgs e)
        {
            //set all the contol's states false
            SetCheckStateOfCheckBoxes(false);
        }

        /// <summary>
        /// This method set all the contol's states as checkState
        /// </summary>
        private void SetCheckStateOfCheckBoxes(bool checkState)
        {
            // Only direct children of the frame are visited. The prefix test needs every control
            // name to be at least three characters long. Check1, Check2 and Check3 start with
            // "Che", not "chk", so they are never touched and keep their disabled, indeterminate
            // state.
            foreach (Control ctrl in CheckBoxSelectionFrame.Controls)
            {
                //find all the CheckBox controls
                if (ctrl.Name.Substring(0, 3).Equals("chk", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Any control in the frame whose name starts with "chk" must be a CheckBox, or
                    // this cast throws.
                    CheckBox checkBoxCtrl = (CheckBox)ctrl;
                    checkBoxCtrl.Checked = checkState; //set states
                }
            }
        }
        #endregion

        #region HELPER METHODS

        /// <summary>
        /// This method returns the CheckBox control reference by the control's name.
        /// </summary>
        private CheckBox FindCheckBoxControl(string name)
        {
            // The name comparison is ordinal and case-sensitive. Because lookups always start with
            // lowercase "chk", Check1 to Check3 are never returned.
            foreach (Control ctrl in CheckBoxSelectionFrame.Controls)
            {
                //If got the control by the name.
                if (ctrl.Name == name)
                {
                    // The caller only passes "chk" names, so the same CheckBox rule as in
                    // SetCheckStateOfCheckBoxes applies.
                    return (CheckBox)ctrl;
                }
            }

            //Return null if not found.
            return null;
        }        
        #endregion
    }

}

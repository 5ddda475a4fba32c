using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Net.NetworkInformation;
using ObmeRex;

namespace Rentetix
{
    public partial class SelectUser : Form
    {
        /// <summary>
        /// These stay empty strings until a grid row is selected, so a caller reading them after
        /// Cancel or with no selection gets "".
        /// </summary>
        private string selectedUsername = string.Empty;
        private string selectedUserID = string.Empty;
        private string selectedMail = string.Empty;
        private string selectedPhone = string.Empty;
        private string lastSelectedDomain = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectUser"/> class.
        /// </summary>
        /// <param name="parentform">The parentform.</param>
        public SelectUser(mdiConfigUserRoles parentform)
        {
            InitializeComponent();
            // Exactly one of u_parent and r_parent is set. It decides which parent domain list the
            // dialog fills.
            u_parent = parentform;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectUser"/> class.
        /// </summary>
        /// <param name="parentform">The parentform.</param>
        public SelectUser(mdiConfigRegion parentform)
        {
            InitializeComponent();
            r_parent = parentform;
        }
        #region Getters

        /// <summary>
        /// Gets the selected user.
        /// </summary>
        /// <value>The selected user.</value>
        public string SelectedUser
        {
            get
            {
                return selectedUsername;
            }
        }

        /// <summary>
        /// Gets the selected mail.
        /// </summary>
        /// <value>The selected mail.</value>
        public string SelectedMail
        {
            get
            {
                return selectedMail;
            }
        }

        /// <summary>
        /// Gets the selected phone.
        /// </summary>
        /// <value>The selected phone.</value>
        public string SelectedPhone
        {
            get
            {
                return selectedPhone;
            }
        }

        /// <summary>
        /// Gets the selected userID.
        /// </summary>
        /// <value>The selected userID.</value>
        public string SelectedUserID
        {
            get
            { 
                return selectedUserID; 
            }
        }

        /// <summary>
        /// Gets the last selected domain.
        /// </summary>
        /// <value>The last selected domain.</value>
        public string LastSelectedDomain
        {
            get
            { 
                return lastSelectedDomain; 
            }
            set
            { 
                // Set before the dialog is shown so SelectUser_Load can preselect this domain.
                lastSelectedDomain = value; 
            }
        }

        #endregion

        /// <summary>
        /// Escapes the special characters of an LDAP filter value, leaving the wildcard intact.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\':
                        sb.Append("\\5c");
                        break;
                    case '(':
                        sb.Append("\\28");
                        break;
                    case ')':
                        sb.Append("\\29");
                        break;
                    case '\0':
                        sb.Append("\\00");
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Load all users or one user of the selected domain.
        /// </summary>
        private void LoadUsers(string searchCriteria)
        {
            string userID = string.Empty;
            string username = string.Empty;
            string email = string.Empty;
            string phoneNumber = string.Empty;

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The local machine is searched through the WinNT provider by enumerating its
                // children. Domains use an LDAP search.
                if (cmbDomains.SelectedItem.ToString() == "local machine (" + Environment.MachineName + ")")
                {
                    DirectoryEntry currentMachine = new DirectoryEntry("WinNT://" + Environment.MachineName);
                    foreach (DirectoryEntry child in currentMachine.Children)
                    {
                        // Only User entries are listed. Groups, services and every other schema
                        // class are skipped before the row is added.
                        switch (child.SchemaClassName)
                        {
                            case ("Group"):
                                continue;
                            case ("Service"):
                                continue;
                            case ("User"):
                                if (child.Username != null)
                                {
                                    userID = child.Username;
                                }
                                else
                                {
                                    userID = child.Name;
                                }
                                break;
                            default:
                                continue;
                        }
                        // For local accounts the account's Username goes into the Name column and
                        // its Name into the User ID column. E-mail and phone are empty strings, so
                        // the selection handler never reads a null cell value.
                        grdUsers.Rows.Add(new object[] { userID, child.Name, "", "" });
                    }
                }
                else
                {
                    // Without an available network, nothing is searched and the grid stays empty,
                    // with no message.
                    if (networkActivity)
                    {
                        DirectoryEntry de = new DirectoryEntry("LDAP://" + cmbDomains.SelectedItem);
                        DirectorySearcher deSearch = new DirectorySearcher(de);

                        if (rdbFirstName.Checked == true)
                        {
                            deSearch.Filter = string.Format("(&(objectCategory=person) (objectClass=user)(givenName={0}))", EscapeLdapFilterValue(searchCriteria));
                        }
                        else if (rdbSurname.Checked == true)
                        {
                            deSearch.Filter = string.Format("(&(objectCategory=person) (objectClass=user)(sn={0}))", EscapeLdapFilterValue(searchCriteria));
                        }
                        else if (rdbUserID.Checked == true)
                        {
                            deSearch.Filter = string.Format("(&(objectCategory=person) (objectClass=user)(cn={0}))", EscapeLdapFilterValue(searchCriteria));
                        }

                        // Paste bypasses the KeyPress filter, and the limit may overflow Int32.
                        // Either failure throws here and is reported by the catch below.
                        deSearch.SizeLimit = Convert.ToInt32(txtSizeLimit.Text);
                        // Above 1000 results a paged search is needed, because the directory
                        // returns at most one page per request. Setting PageSize makes FindAll
                        // fetch further pages up to SizeLimit.
                        if (deSearch.SizeLimit > 1000)
                        {
                            deSearch.PageSize = 1000;
                        }

                        deSearch.Sort = new SortOption("name", SortDirection.Ascending);

                        deSearch.PropertiesToLoad.AddRange(new string[] { "name", "givenName", "Mail", "telephonenumber","sn","sAMAccountName","cn","initials" });

                        SearchResultCollection results = deSearch.FindAll();
                        // The grid was already cleared by btnFind_Click, so it stays empty after
                        // this message.
                        if (results.Count == 0)
                        {
                            CYMessageBox.Show("No results found.", Application.CompanyName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);
                            return;
                        }
                        foreach (SearchResult sr in results)
                        {
                            // Reset per result so a value from the previous entry never carries
                            // over into one that lacks the attribute.
                            userID = string.Empty;
                            username = string.Empty;
                            email = string.Empty;
                            phoneNumber = string.Empty;

                            //userID needs to be displayed somewhere. Many applications, including this one
                            //rely on the name property for identification.
                            if (sr.Properties["sAMAccountName"].Count > 0)
                            {
                                userID = sr.Properties["sAMAccountName"][0].ToString();
                            }
                            else if (sr.Properties["name"].Count > 0)
                            {
                                userID = sr.Properties["name"][0].ToString();
                            }
                            else if (sr.Properties["cn"].Count > 0)
                            {
                                userID = sr.Properties["cn"][0].ToString();
                            }

                            // A surname builds "given initials surname": givenName "G", initials
                            // "I", sn "S" gives "G I S". Without a surname the name falls back to
                            // givenName, then name, and finally the user ID, so a listed row never
                            // has an empty name.
                            if (sr.Properties["sn"].Count > 0)
                            {
                                username = string.Empty;
                                if (sr.Properties["givenName"].Count > 0)
                                {
                                    username = sr.Properties["givenName"][0].ToString() + " ";
                                }
                                if (sr.Properties["initials"].Count > 0)
                                {
                                    username += sr.Properties["initials"][0].ToString() + " ";
                                }
                                username += sr.Properties["sn"][0].ToString();
                            }
                            else if (sr.Properties["givenName"].Count > 0)
                            {
                                username = sr.Properties["givenName"][0].ToString();
                            }
                            else if (sr.Properties["name"].Count > 0)
                            {
                                username = sr.Properties["name"][0].ToString();
                            }
                            else
                            {
                                username = userID;
                            }

                            if (sr.Properties["Mail"].Count > 0)
                            {
                                email = sr.Properties["Mail"][0].ToString();
                            }

                            if (sr.Properties["telephonenumber"].Count > 0)
                            {
                                phoneNumber = sr.Properties["telephonenumber"][0].ToString();
                            }
                            //fix several anomalies that prevent proper identification:
                            // 1. Usernames without usernames. 
                            //    The following solution is a work around, not a solution. It won't work in all cases.
                            //    A better solution is to build a tree structure in the view and perform lookups using
                            //    the value of the tag property which we can build during construction of the tree
                            //    structure. The view in this program is too simple to warrant this. Therefore we fake 
                            //    searches on the actual text.
                            if (userID != string.Empty)
                            {
                                //An anomaly signals the presence of an extension '(-x)' at the end of the userid string.
                                //Try to solve it for the case where the processed userid and username are the same
                                //(i.e. when username is really not set in active directory.)
                                int useridL = userID.Length;
                                int usernameL = username.Length;
                                // An ID ending in "-x" (a dash and one character) gets that suffix
                                // copied onto the display name, so two accounts that share a name
                                // still show distinct text. For example, user ID "abc-2" with name
                                // "abc" shows as "abc (-2)". The suffix is not added when the name
                                // already ends in "-x" or ")". Only a one-character suffix is
                                // detected.
                                if (useridL > 1 && userID[useridL - 2] == '-')
                                {
                                    if (!(usernameL > 1 && ((username[usernameL - 2] == '-') || (username[usernameL - 1] == ')'))))
                                    {
                                        username = username + " (-" + userID[useridL - 1] + ")";
                                    }
                                }

                                grdUsers.Rows.Add(new Object[] { username, userID, email, phoneNumber });
                            }
                        }
                        de.Dispose();
                        deSearch.Dispose();
                        results.Dispose();
                        // The grid is sorted on the displayed name after any "(-x)" suffix is
                        // added. The server-side sort on the "name" attribute can order rows
                        // differently.
                        grdUsers.Sort(grdUsers.Columns["name"], System.ComponentModel.ListSortDirection.Ascending);
                    }
                }
            }
            catch (Exception e)
            {
                CYMessageBox.Show(e.Message, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Initializes the grid columns
        /// </summary>
        private void initializeDataGrid()
        {
            // Add the columns to the grid in the order of: Name, UserID, E-mail, Telephone Number

            DataGridViewColumn colName = new DataGridViewColumn();
            // The column names are used for lookup by grdUsers_SelectionChanged and the sort in
            // LoadUsers. The insert order must match the order of the values passed to Rows.Add.
            colName.HeaderText = "Name";
            colName.Name = "Name";
            colName.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colName.SortMode = DataGridViewColumnSortMode.Automatic;
            colName.ReadOnly = true;
            colName.CellTemplate = new DataGridViewTextBoxCell();
            grdUsers.Columns.Insert(0, colName);

            DataGridViewColumn colUserID = new DataGridViewColumn();
            colUserID.HeaderText = "User ID";
            colUserID.Name = "UserID";
            colUserID.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colUserID.SortMode = DataGridViewColumnSortMode.Automatic;
            colUserID.ReadOnly = true;
            colUserID.CellTemplate = new DataGridViewTextBoxCell();
            grdUsers.Columns.Insert(1, colUserID);

            DataGridViewColumn colEmail = new DataGridViewColumn();
            colEmail.HeaderText = "E-Mail";
            colEmail.Name = "Email";
            colEmail.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colEmail.SortMode = DataGridViewColumnSortMode.Automatic;
            colEmail.ReadOnly = true;
            colEmail.CellTemplate = new DataGridViewTextBoxCell();
            grdUsers.Columns.Insert(2, colEmail);

            DataGridViewColumn colTelephonenumber = new DataGridViewColumn();
            colTelephonenumber.HeaderText = "Telephone number";
            colTelephonenumber.Name = "TelephoneNumber";
            colTelephonenumber.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colTelephonenumber.SortMode = DataGridViewColumnSortMode.Automatic;
            colTelephonenumber.ReadOnly = true;
            colTelephonenumber.CellTemplate = new DataGridViewTextBoxCell();
            grdUsers.Columns.Insert(3, colTelephonenumber);
        }
        /// <summary>
        /// Handles the Load event of the SelectUser control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void SelectUser_Load(object sender, EventArgs e)
        {
            initializeDataGrid();
            // Read once per showing. A network that comes up while the dialog is open is not seen.
            networkActivity = NetworkInterface.GetIsNetworkAvailable();
            
            if (u_parent != null)
            {
                for (int i = 0; i < u_parent.Domains.Count; i++)
                {
                    cmbDomains.Items.Add(u_parent.Domains[i]);
                }
            }
            else if (r_parent != null)
            {
                for (int i = 0; i < r_parent.ArrDomains.Count; i++)
                {
                    cmbDomains.Items.Add(r_parent.ArrDomains[i]);
                }
            }
            // findDomains rebuilds both this list and the parent's domain list from the directory.
            // After this call the two always hold the same entries.
            cmbDomains.Items.Clear();
            findDomains();
            // The remembered domain is selected only if it still appears after the refresh.
            if (!string.IsNullOrEmpty(lastSelectedDomain) && cmbDomains.Items.Contains(lastSelectedDomain))
            {
                cmbDomains.SelectedItem = lastSelectedDomain;
            }
        }

        /// <summary>
        /// Handles the Click event of the btFind_Click control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnFind_Click(object sender, EventArgs e)
        {
            string sCriteria = string.Empty;

            grdUsers.Rows.Clear();

            if (cmbDomains.SelectedIndex == -1)
            {
                string sErr = "Please select a domain.";
                CYMessageBox.Show(sErr, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
                return;
            }
            if (rdbFirstName.Checked == false && rdbSurname.Checked == false && rdbUserID.Checked == false)
            {
                string sErr = "Please provide valid searchcriteria.";
                CYMessageBox.Show(sErr, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
                return;
            }
            // The Validated handler only ever sets error to true and never clears it. It must be
            // reset before each ValidateChildren call, or one bad entry would block every later
            // search.
            error = false;
            // ValidateChildren raises Validating and Validated on the child controls, which runs
            // txtSizeLimit_Validated before error is read.
            ValidateChildren();
            if (error == false)
            {
                if (rdbSurname.Checked == true)
                {
                    sCriteria = txtSurname.Text.Trim();
                }
                else if (rdbUserID.Checked == true)
                {
                    sCriteria = txtUserID.Text.Trim();
                }
                else if (rdbFirstName.Checked == true)
                {
                    sCriteria = txtFirstName.Text.Trim();
                }

                // An empty field becomes a match-all search. Any other text becomes a prefix
                // search: "smi" is sent as "smi*". A typed "*" also asks for confirmation.
                if (sCriteria == string.Empty)
                {
                    sCriteria = "*";
                }
                if (sCriteria == "*")
                {
                    string sErr = "Searching for all users in the domain can take a long time.\nAre you sure you want to continue?";
                    string res = CYMessageBox.Show(sErr, Application.ProductName, CYMessageBox.CYButtons.YesNo, CYMessageBox.CYIcon.Warning);
                    if (res.ToLower() == "yes")
                    {
                        LoadUsers(sCriteria);
                    }
                }
                else if (!string.IsNullOrEmpty(sCriteria)) 
                {
                    LoadUsers(sCriteria + "*");
                }
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the rdbFirstName control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void rdbFirstName_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbFirstName.Checked == true)
            {
                txtFirstName.Enabled = true;
                txtSurname.Enabled = false;
                txtSurname.Text = string.Empty;
                txtUserID.Enabled = false;
                txtUserID.Text = string.Empty;
            }
            else
            {
                txtFirstName.Enabled = false;
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the rdbSurname control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void rdbSurname_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbSurname.Checked == true)
            {
                txtSurname.Enabled = true;
                txtFirstName.Enabled = false;
                txtFirstName.Text = string.Empty;
                txtUserID.Enabled = false;
                txtUserID.Text = string.Empty;               
            }
            else
            {
                txtSurname.Enabled = false;
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the rdbUserID control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void rdbUserID_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbUserID.Checked == true)
            {
                txtUserID.Enabled = true;
                txtFirstName.Enabled = false;
                txtFirstName.Text = string.Empty;
                txtSurname.Enabled = false;
                txtSurname.Text = string.Empty;
            }
            else
            {
                txtUserID.Enabled = false;
            }
        }

        /// <summary>
        /// Handles the Click event of the btnFindDomains control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnFindDomains_Click(object sender, EventArgs e)
        {
            findDomains();
        }


        /// <summary>
        /// Finds the domains.
        /// </summary>
        private void findDomains()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                cmbDomains.Items.Clear();
                if (u_parent != null)
                {
                    u_parent.Domains.Clear();
                }
                else if (r_parent != null)
                {
                    r_parent.ArrDomains.Clear();
                }

                // Trusted domains are listed first, then the current domain. The parent's list is
                // filled in the same order as the combo box.
                Domain currentDomain = Domain.GetCurrentDomain();
                foreach (TrustRelationshipInformation tri in currentDomain.GetAllTrustRelationships())
                {
                    cmbDomains.Items.Add(tri.TargetName);
                    if (u_parent != null)
                    {
                        u_parent.Domains.Add(tri.TargetName);
                    }
                    else if (r_parent != null)
                    {
                        r_parent.ArrDomains.Add(tri.TargetName);
                    }
                }
                cmbDomains.Items.Add(currentDomain.Name);
                if (u_parent != null)
                {
                    u_parent.Domains.Add(currentDomain.Name);
                }
                else if (r_parent != null)
                {
                    r_parent.ArrDomains.Add(currentDomain.Name);
                }
            }
            catch (Exception e)
            {
                // Typically reached when the computer is not in a domain. The local machine is
                // still offered by the finally block.
                string sErr = e.Message + "\r\n\nPlease note: the local computer can be selected from the dropdownbox.";
                CYMessageBox.Show(sErr, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
            }
            finally
            {
                // The local machine entry is added in finally, so it is present even when
                // Domain.GetCurrentDomain or the trust lookup throws. The same text is compared
                // literally in LoadUsers and cmbDomains_SelectedIndexChanged, so all of these
                // places must build it identically.
                cmbDomains.Items.Add("local machine (" + Environment.MachineName + ")");
                // Sorting the combo box reorders the displayed entries. The parent's list keeps
                // insertion order.
                cmbDomains.Sorted = true;
                if (u_parent != null)
                {
                    u_parent.Domains.Add("local machine (" + Environment.MachineName + ")");
                }
                else if (r_parent != null)
                {
                    r_parent.ArrDomains.Add("local machine (" + Environment.MachineName + ")");
                }
                Cursor.Current = Cursors.Default;
            }
        }

        private void cmbDomains_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbDomains.SelectedItem.ToString() == "local machine (" + Environment.MachineName + ")")
            {
                rdbFirstName.Text = "Username:";
                // The local machine offers only the first search field, relabelled "Username:".
                // Checking it raises rdbFirstName_CheckedChanged, which enables its text box and
                // clears the others.
                rdbFirstName.Checked = true;
                rdbSurname.Enabled = false;
                txtSurname.Enabled = false;
                rdbUserID.Enabled = false;
                txtUserID.Enabled = false;
            }
            else
            {
                rdbFirstName.Text = "First name";
                rdbSurname.Enabled = true;
                rdbUserID.Enabled = true;
            }
            // Kept so the caller can read LastSelectedDomain and set it before the next showing.
            // SelectUser_Load then reselects it if it is still in the list.
            lastSelectedDomain = cmbDomains.SelectedItem.ToString();
        }

        /// <summary>
        /// Handles the KeyPress event of the txtSizeLimit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyPressEventArgs"/> instance containing the event data.</param>
        private void txtSizeLimit_KeyPress(object sender, KeyPressEventArgs e)
        {
            // (char)8 is backspace, allowed so digits can be deleted. char.IsNumber also accepts
            // non-ASCII numerals, which txtSizeLimit_Validated rejects afterwards.
            if ((!char.IsNumber(e.KeyChar)) && (e.KeyChar != (char)8))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles the Validated event of the txtSizeLimit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void txtSizeLimit_Validated(object sender, EventArgs e)
        {
            // Any failed check leaves error set, and btnFind_Click then runs no search. Only the
            // valid case clears the error icon.
            if (string.IsNullOrEmpty(txtSizeLimit.Text))
            {
                errorProvider1.SetError(txtSizeLimit, "Cannot be empty");
                error = true;
            }
            else if (!BOFunctions.stringIsNumber(txtSizeLimit.Text, false))
            {
                errorProvider1.SetIconAlignment(txtSizeLimit, ErrorIconAlignment.MiddleLeft);
                errorProvider1.SetError(txtSizeLimit, "Limit must be a number.");
                error = true;
            }
            else
            {
                errorProvider1.SetError(txtSizeLimit, string.Empty);
            }
        }


        /// <summary>
        /// Handles the CellDoubleClick event of the grdUsers control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellEventArgs"/> instance containing the event data.</param>
        private void grdUsers_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A row index of -1 is the column header. Double-clicking the header must not close
            // the dialog. The returned values come from the last SelectionChanged.
            if (e.RowIndex > -1)
            {
                DialogResult = DialogResult.OK;
                this.Close();
            }
        }


        /// <summary>
        /// Handles the SelectionChanged event of the grdUsers control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void grdUsers_SelectionChanged(object sender, EventArgs e)
        {
            if (grdUsers.SelectedRows != null && grdUsers.SelectedRows.Count > 0)
            {
                // DataGridView column lookup by name ignores case, so "EMail" and "userid" find
                // the "Email" and "UserID" columns. MultiSelect is off, so index 0 is the only
                // selected row.
                this.selectedUsername = grdUsers.SelectedRows[0].Cells["Name"].Value.ToString();
                this.selectedMail = grdUsers.SelectedRows[0].Cells["EMail"].Value.ToString();
                this.selectedPhone = grdUsers.SelectedRows[0].Cells["TelephoneNumber"].Value.ToString();
                this.selectedUserID = grdUsers.SelectedRows[0].Cells["userid"].Value.ToString();
            }
        }
    }
}

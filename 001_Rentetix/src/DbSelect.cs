/*
 * Lets the user pick either an MS Access file or a SQL Server server and database, checks that the
 * choice is a usable database for the current build, and on OK stores the resulting connection
 * string in settings and passes it to ConnectionBus. Picking a server or database runs refresh,
 * which calls CheckAuthentication to set UsingLogon before anything reads DBConnectionString, then
 * ValidateDatabase, which is the only place that turns btnOk on. The Access side keeps
 * MSAccessPath and MSAccessDb in step with the combo text through SetAccessDetails. Both sources
 * keep a most-recently-used list of at most five entries in settings, trimmed when the dialog
 * opens.
 */
namespace Rentetix
{
	using System;    
	using System.Collections;    
	using System.Data.OleDb;
    using System.Data.SqlClient;
    using System.Data.Sql;
    using System.IO;    
    using System.Data;
    using System.Drawing;

    using System.Security.Permissions;
    using System.Windows.Forms;

    using Espir_Properties;
    using ObmeRex;
    using Settings = Espir.Properties.Settings;
       
    public partial class DbSelect : System.Windows.Forms.Form
    {
        #region Variables
        
        /// <summary>
        /// Set by SetAccessDetails or, at OK time, split from the combo text; DBConnectionString
        /// and the saved DatabasePath join it to MSAccessPath with a backslash.
        /// </summary>
        private string msaccessdb = string.Empty; //The full database name and extension
        private string msaccesspath = string.Empty; //The full path without filename
        
        /// <summary>
        /// Read once when the form is created; SQLConnectionString puts these values into the SQL
        /// logon string unchanged.
        /// </summary>
        private string username = Settings.Default.SqlUserName;
        private string password = Settings.Default.SqlPassword;

        /// <summary>
        /// The main form; its SetEverythingInvisible and openToolStripButton are reset on the
        /// cancel path and on most OK failures.
        /// </summary>
        private mdiMainForm m_parent;
        /// <summary>
        /// Backing value for DBConnectionString; each read rebuilds it, and when neither branch
        /// applies the getter returns whatever was stored by the previous read.
        /// </summary>
        private string dbConnectionString;

        /// <summary>
        /// Server text joined to database text, for example "SRV1" and "Rent" give "SRV1Rent";
        /// refresh runs CheckAuthentication again only when this key changes.
        /// </summary>
        private string currentServerAndDB;

        /// <summary>
        /// Lets SelectedDatabaseChanged ignore a second event for the same pick, since both
        /// SelectionChangeCommitted and DropDownClosed call it.
        /// </summary>
        private string previousDB;

        #endregion


        #region Methods
        /// <summary>
        /// Fills both recent lists from settings and then checks one radio button, which raises its
        /// CheckedChanged handler so group enablement and the first Access validation happen before
        /// the form is shown.
        /// </summary>
        public DbSelect(mdiMainForm mainForm)
        {
            m_parent = mainForm;
            InitializeComponent();

            //Speed up the screen buffering
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

           
            #region MS Access tabpage settings
            //Fill combobox with recently used MSAccess connections
            if (Settings.Default.LastUsedConnections != null)
            {
                // Collected first and removed afterwards, because removing from
                // LastUsedConnections while the foreach is enumerating it would throw.
                ArrayList connectionsToRemove = new ArrayList();
                foreach (string dbPath in Settings.Default.LastUsedConnections)
                {
                    // A path that is missing on disk, or that repeats one already listed, goes to
                    // the removal list; StringCollection.Remove drops only the first match, so one
                    // copy of a repeated path stays in settings.
                    if (File.Exists(dbPath) && !cmbDBPath.Items.Contains(dbPath))
                    {
                        cmbDBPath.Items.Add(dbPath);
                    }
                    else
                    {
                        connectionsToRemove.Add(dbPath);
                    }
                }
                //Remove outdated connections from setting
                foreach (string connection in connectionsToRemove)
                {
                    Settings.Default.LastUsedConnections.Remove(connection);
                }

                // Reselects the last saved path if it survived the trimming above.
                if (cmbDBPath.Items.Contains(Rentetix.Properties.Settings.Default.DatabasePath))
                {
                    cmbDBPath.Text = Rentetix.Properties.Settings.Default.DatabasePath;
                }
                else
                {
                    if (cmbDBPath.SelectedIndex != -1)
                    {
                        cmbDBPath.SelectedIndex = 0;                        
                    }
                }
            }          
            #endregion

            #region MS SQL Server tabpage settings

            // Server names are shown without checking that they can be reached; repeats in
            // settings are shown once.
            if (Settings.Default.LastUsedSQLServers != null)
            {
                foreach (string server in Settings.Default.LastUsedSQLServers)
                {
                    if (!cmbServers.Items.Contains(server))
                    {
                        cmbServers.Items.Add(server);
                    }
                }
            }
            #endregion

         
            //Select handled database type
            if (blnMSAccess)
            {
                // Setting Checked raises radMSAccess_CheckedChanged, which validates the
                // preselected file straight away.
                radMSAccess.Checked = true;               
            }
            else
            {
                radSQLServer.Checked = true;                
            }
        }

        private string MSAccessDb
        {
            get { return msaccessdb; }
            set { msaccessdb = value; }
        }

        private string MSAccessPath
        {
            get { return msaccesspath; }
            set { msaccesspath = value; }
        }

        /// <summary>
        /// Windows authentication string without a catalog, for example server "SRV1\SQLX" gives
        /// "Data Source=SRV1\SQLX;Integrated Security=SSPI;Pooling=False;"; DBConnectionString
        /// appends Initial Catalog.
        /// </summary>
        private string WindowsConnectionString
        {
            get
            {
                string connString = "Data Source=" + cmbServers.Text + ";";

                connString += "Integrated Security=SSPI;";

                connString += "Pooling=False;";

                return connString;
            }
        }

  
        /// <summary>
        /// Same shape as WindowsConnectionString, but with User ID and Password taken from the
        /// fields loaded from settings.
        /// </summary>
        private string SQLConnectionString
        {
            get
            {
                string connString = "Data Source=" + cmbServers.Text + ";";

                connString += "User ID=" + username + ";Password=" + password + ";";

                connString += "Pooling=False;";

                return connString;
            }
        }

        /// <summary>
        /// Picks the OLE DB form for a supplier build or the Access radio, otherwise the SQL form
        /// for the logon that CheckAuthentication chose; because it reads UsingLogon, results
        /// differ before and after CheckAuthentication runs.
        /// </summary>
        private string DBConnectionString
        {
            get
            {
                try
                {
                    //depends on kind of database type selected
                    if ((Espir_Properties.CurrentBuild.IsSupplierBuild) || radMSAccess.Checked)
                    {
                        // The provider name comes from DatabaseBus, and the workgroup file
                        // ESystem.mdw is expected in the same folder as the database, so for
                        // "C:\Data\Rent.mdb" it uses "C:\Data\ESystem.mdw".
                        dbConnectionString = @"Provider=" + ObmeRex.DatabaseBus.GetInstalledAccessOLEDBProvider() + @";" +
                                             @"Data Source= " + MSAccessPath + @"\" + MSAccessDb + @";" +
                                             @"Jet OLEDB:System Database=" + MSAccessPath + @"\ESystem.mdw;" +
                                             @"User ID=<access-user>;Password=<access-password>;";
                    }
                    else if (radSQLServer.Checked)
                    {
                        // Both SQL and None fall to the SQL logon string; only a prior successful
                        // Windows check yields integrated security.
                        if (UsingLogon == DBAuthentication.Windows)
                            dbConnectionString = WindowsConnectionString;
                        else
                            dbConnectionString = SQLConnectionString;

                        //apply database catalog option
                        if (cmbDatabases.Text != string.Empty)
                            dbConnectionString += "Initial Catalog=" + cmbDatabases.Text + ";";
                    }

                    return dbConnectionString;
                }
                catch
                {
                    // Replaces any exception from building the string with this one fixed message.
                    throw new Exception("Servers or databases are not yet properly selected.");
                }
            }
        }

        
        #region Click events

        /// <summary>
        /// Asking to close the whole application; Yes ends the process with exit code 0. Because
        /// btnCancel carries DialogResult.Cancel, a modal showing of this form still closes after a
        /// No, leaving the main form reset to its bare state.
        /// </summary>
        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            ObmeRex.DatabaseBus.RefreshDatabase();

            if (CYMessageBox.Show("Do you want to close Espir?", "Espir", CYMessageBox.CYButtons.YesNo, CYMessageBox.CYIcon.Question) == "Yes")
            {
                this.Close();
                Environment.Exit(0);
            }
                
            m_parent.SetEverythingInvisible();
            m_parent.openToolStripButton.Enabled=true;

                
        }

        /// <summary>
        /// Builds and stores the connection for the chosen source, then hands it to ConnectionBus.
        /// DialogResult is set to OK first and every failure branch overwrites it with Abort, so
        /// the caller can tell a confirmed choice from a failed one.
        /// </summary>
        private void cmdOk_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            string connString;

            this.DialogResult = DialogResult.OK;

           

            try
            {
                if (radMSAccess.Checked) //is msaccess
                {
                    blnMSAccess = true;
                    // Access connections never use the application role.
                    ObmeRex.DatabaseBus.SetApplicationRole(false);
                   
                    // An empty path aborts quietly with no message, only resetting the main form.
                    if (cmbDBPath.Text == string.Empty)
                    {
                        Cursor.Current = Cursors.Default;
                        this.DialogResult = DialogResult.Abort;

                        //00001 - Fallback to logon screen when creating new database and after cancel click, all access is lost
                        m_parent.SetEverythingInvisible();
                        m_parent.openToolStripButton.Enabled = true;
                        return;
                    }

                    if (!File.Exists(cmbDBPath.Text))
                    {
                        CYMessageBox.Show("The database name is not correct.", Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
                        // A path that no longer exists is dropped from both the settings list and
                        // the combo so it is not offered again.
                        Settings.Default.LastUsedConnections.Remove(cmbDBPath.Text);
                        cmbDBPath.Items.Remove(cmbDBPath.Text);
                        this.DialogResult = DialogResult.Abort;

                        //00001 - Fallback to logon screen when creating new database and after cancel click, all access is lost
                        m_parent.SetEverythingInvisible();
                        m_parent.openToolStripButton.Enabled = true;
                        return;
                    }

                    //Check if it's able to write to this DB
                    if (!BOFunctions.CheckWriteAccess(cmbDBPath.Text, true))
                    {
                        string strMsg = "Unable to open the database.\nThe selected database file has no write access privileges or is located in a readonly folder.\nPlease fix the privileges or move the database to another location.";

                        CYMessageBox.Show(strMsg, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
                        this.DialogResult = DialogResult.Abort;

        //00001 - Fallback to logon screen when creating new database and after cancel click, all access is lost
                        m_parent.SetEverythingInvisible();
                        m_parent.openToolStripButton.Enabled = true;
                        return;
                    }


                    // Both parts are empty only when SetAccessDetails was never called; for
                    // "C:\Data\Rent.mdb" LastIndexOf gives 7, so MSAccessDb is "Rent.mdb" and
                    // MSAccessPath is "C:\Data".
                    if (MSAccessPath == string.Empty && MSAccessDb == string.Empty) //database is selected with dropdown
                    {
                        int idx = cmbDBPath.Text.LastIndexOf("\\");
                        MSAccessDb = cmbDBPath.Text.Substring(idx + 1);
                        MSAccessPath = cmbDBPath.Text.Substring(0, idx);
                    }

                    // Adds to the recent list only a file picked through the browse button that
                    // was not already listed, or text that is not one of the combo items.
                    if (IsNewAccessDB || ( ! cmbDBPath.Items.Contains(cmbDBPath.Text) ))
                    {
                        if (Settings.Default.LastUsedConnections == null)
                        {
                            Settings.Default.LastUsedConnections = new System.Collections.Specialized.StringCollection();
                        }
                        // The list holds at most five paths; with [a,b,c,d,e], adding f removes a
                        // at index 0 and inserts f at index 4, giving [b,c,d,e,f].
                        if (Settings.Default.LastUsedConnections.Count < 5)
                        {
                            Settings.Default.LastUsedConnections.Insert(Settings.Default.LastUsedConnections.Count, cmbDBPath.Text);
                        }
                        else
                        {
                            Settings.Default.LastUsedConnections.RemoveAt(0);
                            Settings.Default.LastUsedConnections.Insert(4, cmbDBPath.Text);
                        }
                        
                    }

                    connString = DBConnectionString;
                }
                else
                {
                    // The string is built before blnMSAccess changes, using the UsingLogon that
                    // refresh left behind.
                    connString = DBConnectionString;

                    blnMSAccess = false;

                    // Without a database chosen the handler stops here, before anything is written
                    // to settings.
                    if (cmbDatabases.Text == string.Empty)
                    {
                        Cursor.Current = Cursors.Default;
                        return;
                    }

                    // Uses the flag that ValidateDBFullAccess computed during the last refresh.
                    DatabaseBus.SetApplicationRole(IsApplicationRole);

                    //ADVISOR or SUPPLIER db but via SQL Logon (instead if Windows Auth. and consequent single-sign-on
                    //we need to reocnnect with SQL server instance logon

                    if (IsApplicationRole == false )
                    {
                        // When the application role is not in use, the credentials obtained from
                        // the current connection string are used to turn connString into a SQL
                        // logon string.
                        string logonid;
                        string logonpw;
                        SecureLogonBus.GetLogonCredentials(DBConnectionString, out logonid, out logonpw);
                        connString = SecureLogonBus.ConvertToSQLConnection(connString, logonid, logonpw);
                    }
                }



                // Saved before the branches below, and ConnectionBus is later given the saved
                // settings values rather than the locals.
                Rentetix.Properties.Settings.Default.blnMSAccess = blnMSAccess;

                if (blnMSAccess)
                {
                    //Check if voor supplier build / ie. than don't encrypt at all or encrypt with different scheme

                    
                    if (connString.Contains("<access-user>")) //this is when not supplier build
                    {
                        // Strings that carry the fixed Access user ID are stored encrypted through
                        // BOFunctions.EncryptString; any other Access string is stored as plain
                        // text by the else branch.
                        Rentetix.Properties.Settings.Default.dbconnectionstring = BOFunctions.EncryptString(connString, "YOUR_ENCRYPTION_KEY");
                    }
                    else //supplier build doesn't have encrypted connectionstring
                    {
                        Rentetix.Properties.Settings.Default.dbconnectionstring = connString;
                    }

                    
                   

                    Rentetix.Properties.Settings.Default.DatabasePath = MSAccessPath + @"\" + MSAccessDb;
                    // Cuts the last four characters to drop the extension, so "Rent.mdb" shows as
                    // "Rent".
                    Rentetix.Properties.Settings.Default.DBandServerName = "MS Access Database: " + MSAccessDb.Substring(0,MSAccessDb.Length-4);
                }
                else
                {
                    // For SQL Server, DatabasePath holds the database name, not a file path.
                    Rentetix.Properties.Settings.Default.dbconnectionstring = connString;
                    Rentetix.Properties.Settings.Default.DatabasePath = cmbDatabases.Text;
                    Rentetix.Properties.Settings.Default.DBandServerName = "SQL Server Database: " + cmbDatabases.Text + " - " +
                                                  "Server Name: " + cmbServers.Text;
                }

                // Reads the values back from settings so ConnectionBus gets exactly what was just
                // saved.
                ObmeRex.ConnectionBus.SetConnection(Rentetix.Properties.Settings.Default.dbconnectionstring,
                                                        Rentetix.Properties.Settings.Default.blnMSAccess,
                                                            Rentetix.Properties.Settings.Default.DatabasePath);

                // Runs only after SetConnection, so it works against the newly chosen database.
                new BaseTablesBus().CleanAllBaseTables();


                Cursor.Current = Cursors.Default;

            }
            catch (Exception ex)
            {
                // Only Access permission failures get the read-only folder message and the main
                // form reset; every other error shows its message and leaves the main form as it
                // is.
                if (blnMSAccess && (ex is System.Security.SecurityException || ex is UnauthorizedAccessException))
                {
                    CYMessageBox.Show("\nUnable to open database.\nThe selected database is located in a readonly directory. Please move the database to another location.", Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
                    this.DialogResult = DialogResult.Abort;

                    //00001 - Fallback to logon screen when creating new database and after cancel click, all access is lost
                    m_parent.SetEverythingInvisible();
                    m_parent.openToolStripButton.Enabled = true;
                    return;
                }
                CYMessageBox.Show("An unexpected error occurred: " + ex.Message, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
                this.DialogResult = DialogResult.Abort;
            }

        }

        #endregion

        #region mssql & ms access radiobutton checked changed event
        /// <summary>
        /// Disables OK on every switch, so a validation done for the other source cannot be
        /// confirmed.
        /// </summary>
        private void radSQLServer_CheckedChanged(object sender, System.EventArgs e)
        {
            grpMSAccess.Enabled = false;
            grpSQLServer.Enabled = true;
            btnOk.Enabled = false;
        }

        /// <summary>
        /// Revalidates the remembered path at once, so OK can come back on without picking the file
        /// again.
        /// </summary>
        private void radMSAccess_CheckedChanged(object sender, System.EventArgs e)
        {
            grpSQLServer.Enabled = false;
            grpMSAccess.Enabled = true;
            btnOk.Enabled = false;
            if (cmbDBPath.Text != string.Empty)
            {
                SetAccessDetails(cmbDBPath.Text);
              ValidateDatabase();
            }
        }
        #endregion

        #region ms access openfiledialog events

        /// <summary>
        /// Uses a new local dialog that hides the designer field of the same name; the filter
        /// depends on the build, and with neither build flag set no filter is applied.
        /// </summary>
        private void btnChangeButton_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();

            if (Rentetix.Properties.Settings.Default.DatabasePath != string.Empty)
                openFileDialog1.InitialDirectory = Rentetix.Properties.Settings.Default.DatabasePath;
            else
                openFileDialog1.InitialDirectory = "c:\\";

            if (CurrentBuild.IsAdvisorBuild)
            {
                openFileDialog1.Filter = "mdb files (*.mdb)|*.mdb|All files (*.*)|*.*";
            }
            else if (CurrentBuild.IsSupplierBuild)
            {
                openFileDialog1.Filter = "mdb files (*.mdb)|*.mdb";
            }

            openFileDialog1.FilterIndex = 1;

            openFileDialog1.RestoreDirectory = true;

            DialogResult result = openFileDialog1.ShowDialog();

            if (result == DialogResult.OK)
            {
                SetAccessDetails(openFileDialog1.FileName);
                // Stays true only when the exact joined path is not already a combo item;
                // cmdOk_Click reads it to decide whether to add the path to the recent list.
                IsNewAccessDB = true;
                foreach (Object item in cmbDBPath.Items)
                {
                    if (item.ToString() == MSAccessPath + @"\" + MSAccessDb)
                    {
                        IsNewAccessDB = false;
                        break;
                    }
                }

                if (IsNewAccessDB)
                {
                    cmbDBPath.Items.Add(MSAccessPath + @"\" + MSAccessDb);
                }

                // Setting Text on a drop-down list selects the matching item, which can raise
                // cmbDBPath_SelectedValueChanged and validate before the explicit call below.
                cmbDBPath.Text = MSAccessPath + @"\" + MSAccessDb;
                ValidateDatabase();
            }

        }

        /// <summary>
        /// FileInfo splits the name, for example "C:\Data\Rent.mdb" gives directory "C:\Data" and
        /// name "Rent.mdb"; the path does not have to exist for this split.
        /// </summary>
        public void SetAccessDetails(string file)
        {
            FileInfo fri = new FileInfo(file);
            MSAccessPath = fri.Directory.FullName;
            MSAccessDb = fri.Name;
        }
        #endregion

        #region Load server/Database events

        //Fills cmbservers with all the servers
        private void LoadServers()
        {
            try
            {
                // Asks the network for SQL Server instances; each row gives ServerName plus
                // "\InstanceName" when an instance is named, so "SRV1" and "SQLX" become
                // "SRV1\SQLX".
                DataTable dtSources = SqlDataSourceEnumerator.Instance.GetDataSources();

                for (int i = 0; i < dtSources.Rows.Count; i++)
                {
                    string instance = dtSources.Rows[i]["InstanceName"].ToString();
                    cmbServers.Items.Add(dtSources.Rows[i]["ServerName"] + (instance == string.Empty ? string.Empty : @"\" + instance));
                }

                if (cmbServers.Items.Count > 0)
                {
                    // The combo is sorted, so this picks the alphabetically first server and
                    // raises cmbServers_SelectedIndexChanged.
                    cmbServers.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                CYMessageBox.Show(ex.Message, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
            }
        }

        
        //Fills cmbDatabases with all the databases
        private void LoadDatabases()
        {
            try
            {
                // Lists databases only after a logon has been found, because DBConnectionString
                // depends on UsingLogon.
                if (CheckAuthentication() == 0)
                {
                    DataTable dtDbs = SecureLogonBus.GetSchema(DBConnectionString, "Databases");
                    // Leaves out the four system databases.
                    DataRow[] drs = dtDbs.Select("Database_Name not in ('master','model','msdb','tempdb')");

                    foreach (DataRow dr in drs)
                    {
                        cmbDatabases.Items.Add(dr["Database_Name"].ToString());
                    }

                    if (cmbDatabases.Items.Count > 0)
                    {
                        cmbDatabases.SelectedIndex = 0;
                    }

                    // Setting SelectedIndex from code does not raise SelectionChangeCommitted, so
                    // refresh is called directly to validate the first database.
                    refresh();
                }
            }
            catch (System.Data.SqlClient.SqlException SQLex)
            {
                CYMessageBox.Show("The following error occurred while trying to connect to the database: \n" + SQLex.Message, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
            
            }
            catch (Exception ex)
            {
                CYMessageBox.Show("Unable to retrieve databases.\n" + ex.Message, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
            }
        }

        #endregion

        #region buttons Load Servers/Load Databases events

        /// <summary>
        /// Clears the server list, the database list and the error state before searching again, so
        /// nothing from the previous server stays selectable.
        /// </summary>
        private void btnLoadServers_Click(object sender, EventArgs e)
        {
            lblError.Visible = false;
            btnConfigureDatabase.Enabled = false;
            cmbServers.Items.Clear();
            Cursor.Current = Cursors.WaitCursor;
            cmbDatabases.DataSource = null;
            cmbDatabases.Items.Clear();
            LoadServers();
            Cursor.Current = Cursors.Default;
        }

        //Clicked when button Load Databases are Clicked
        private void btnLoadDatabases_Click(object sender, EventArgs e)
        {
            // Without a server name there is nothing to connect to, so the search stops before any
            // connection attempt.
            if (string.IsNullOrEmpty(cmbServers.Text))
            {
                CYMessageBox.Show("No server selected.", Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
                return;
            }
            try
            {
                cmbDatabases.DataSource = null;
                cmbDatabases.Items.Clear();
                Cursor.Current = Cursors.WaitCursor;
                lblError.Visible = false;
                LoadDatabases();


                // The server is recorded even when LoadDatabases showed an error, because that
                // method catches its own exceptions; repeats are possible here and are only merged
                // when the list is shown.
                if (Settings.Default.LastUsedSQLServers == null)
                {
                    Settings.Default.LastUsedSQLServers = new System.Collections.Specialized.StringCollection();
                }
                // Same five-entry rule as the Access list: when full, the oldest entry is removed
                // and the new one goes last.
                if (Settings.Default.LastUsedSQLServers.Count < 5)
                {
                    Settings.Default.LastUsedSQLServers.Insert(Settings.Default.LastUsedSQLServers.Count, cmbServers.Text);
                }
                else
                {
                    Settings.Default.LastUsedSQLServers.RemoveAt(0);
                    Settings.Default.LastUsedSQLServers.Insert(4, cmbServers.Text);
                }
            }
            catch
            {
                throw;
            }

            Cursor.Current = Cursors.Default;
        }
        #endregion  


        /// <summary>
        /// Closes any open connection before a new one is chosen; the supplier build hides the type
        /// choice and the SQL group, moving the Access group and both buttons up.
        /// </summary>
        private void DbSelect_Load(object sender, EventArgs e)
        {
            cmbServers.SelectedIndex = -1;
           
            DatabaseBus.CloseConnection();  

            Activate();

            this.BringToFront();

            if (Espir_Properties.CurrentBuild.IsSupplierBuild) //supplierbuild doesn't have anything but MS Access
            {
                groupBox1.Visible = false;
                grpSQLServer.Visible = false;
                grpMSAccess.Location = new Point(12, 8);
                btnCancel.Location = new Point(btnCancel.Location.X, 100);
                btnOk.Location = new Point(btnOk.Location.X, 100);
            }
        }

        /// <summary>
        /// Passes the connection string captured by refresh after the last successful validation;
        /// it stays null until one has succeeded.
        /// </summary>
        private void btnConfigureDatabase_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(cmbDatabases.Text))
            {
                CYMessageBox.Show("No database selected", Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
                return;
            }

            DatabaseConfiguration dbconfigfrm = new DatabaseConfiguration(dbReaderConnectionString);
            dbconfigfrm.ShowDialog();
        }

        /// <summary>
        /// Also bound to Leave, so typing a server name and tabbing away clears the database list
        /// and runs refresh, which with no database just hides the error.
        /// </summary>
        private void cmbServers_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbDatabases.Items.Clear();
            refresh();
        }

        /// <summary>
        /// Returns 0 when a logon works and -1 otherwise, trying Windows authentication before SQL
        /// logon and leaving the winner in UsingLogon; failures are reported only through lblError.
        /// </summary>
        private int CheckAuthentication()
        {
            UsingLogon = DBAuthentication.None;
            try
            {
                if (SecureLogonBus.CanConnect(WindowsConnectionString))
                {
                    UsingLogon = DBAuthentication.Windows;
                    return 0;
                }
                else if (SecureLogonBus.CanConnect(SQLConnectionString))
                {
                    UsingLogon = DBAuthentication.SQL;
                    return 0;
                }

                lblError.Text = "No access rights to SQLServer instance: neither Windows Auth. nor SQL logon.";
                lblError.Visible = true;
                return -1;
            }
            catch (SqlException ex)
            {
                // These numbers are mapped to fixed texts; any other number is shown with the full
                // cascaded message.
                if (ex.Number == -1 || ex.Number == 2 || ex.Number == 53)
                {
                    lblError.Text = "Cannot connect to the specified <Server Host>\\<SQL instance>.";
                }
                else if (ex.Number == 10061)
                {
                    lblError.Text = "The specified SQLServer instance may run at a different port number.";
                }
                else
                {
                    lblError.Text = "SQLError" + ex.Number.ToString() + ": " + BOFunctions.CascadedExceptionMessage(ex);
                }
                lblError.Visible = true;
                return -1;
            }
            catch (Exception ex)
            {
                lblError.Text = BOFunctions.CascadedExceptionMessage(ex);
                lblError.Visible = true;
                return -1;
            }
        }
        private void cmbDatabases_SelectionChangeCommitted(object sender, EventArgs e)
        {
            SelectedDatabaseChanged();
        }

        private void cmbDatabases_DropDownClosed(object sender, EventArgs e)
        {
            SelectedDatabaseChanged();
        }
        /// <summary>
        /// Runs refresh only when the database text really changed since the last call.
        /// </summary>
        private void SelectedDatabaseChanged()
        {
            if (cmbDatabases.Text != previousDB)
            {
                previousDB = cmbDatabases.Text;
                refresh();
            }
        }
        /// <summary>
        /// Revalidates the server and database pair and enables OK only through ValidateDatabase.
        /// If the first validation fails it tries once more with the other logon kind, and on
        /// success captures dbReaderConnectionString and checks full access.
        /// </summary>
        private void refresh()
        {
            btnOk.Enabled = false;

            // With either name missing it clears the error and stops, leaving OK disabled.
            if (string.IsNullOrEmpty(cmbServers.Text) || string.IsNullOrEmpty(cmbDatabases.Text))
            {
                lblError.Visible = false;
                btnConfigureDatabase.Enabled = false;
                return;
            }

            //refresh authentication if something changed
            if (cmbServers.Text + cmbDatabases.Text != currentServerAndDB)
            {
                // The key is updated before checking, so a failed pair is not rechecked until
                // server or database text changes.
                currentServerAndDB = cmbServers.Text + cmbDatabases.Text;
                if (CheckAuthentication() < 0)
                {
                    btnConfigureDatabase.Enabled = false;
                    return;
                }
            }

            try
            {
                bool isdbvalid = ValidateDatabase();

                // Keeps the first attempt's message, because the second ValidateDatabase hides the
                // label and may overwrite its text.
                string mssg = lblError.Text;

                if (! isdbvalid)
                {
                    //try also with the other one
                    if (UsingLogon == DBAuthentication.SQL)
                    {
                        // With UsingLogon still None neither swap applies, and the second attempt
                        // repeats the first.
                        UsingLogon = DBAuthentication.Windows;
                    }
                    else if (UsingLogon == DBAuthentication.Windows)
                    {
                        UsingLogon = DBAuthentication.SQL;
                    }
                    isdbvalid = ValidateDatabase();
                }

                if (isdbvalid)
                {
                    // Captured under whichever logon passed validation, before
                    // ValidateDBFullAccess can change IsApplicationRole.
                    dbReaderConnectionString = DBConnectionString;   //DB REader connection string less privileged
                    ValidateDBFullAccess();
                }
                else
                {
                    lblError.Text = mssg;
                    lblError.Visible = true;
                }
            }
            catch(Exception e)
            {
                lblError.Text = BOFunctions.CascadedExceptionMessage(e);
                lblError.Visible = true;
                btnConfigureDatabase.Enabled = false;
                btnOk.Enabled = false;
            }
        }

        /// <summary>
        /// Sets IsApplicationRole for cmdOk_Click and warns about mismatches. An application role
        /// under Windows is silent; an application role under SQL logon clears the flag and warns;
        /// no application role warns when full access works under Windows or when full access
        /// fails; SQL logon with full access is silent.
        /// </summary>
        private void ValidateDBFullAccess()
        {
            //check ApplicationRole works, or else logon's with full access across to config
            string id;
            string pw;
            SecureLogonBus.GetLogonCredentials(DBConnectionString, out id, out pw);

            IsApplicationRole = SecureLogonBus.IsApplicationRole(DBConnectionString, id, pw);

            string mssg;
            
            if ( IsApplicationRole)
            {
                if (UsingLogon == DBAuthentication.Windows) return;

                mssg = "Warning! Incorrect database configuration found.\n\n";
                IsApplicationRole = false;
                if (SecureLogonBus.IsSQLFullAccess(DBConnectionString, id, pw))
                {
                    mssg += "The database seems configured for Integrated Security Single-Sign-On, but such authentication is failing and E-SPIR has reverted to SQL logon\n";
                    mssg += "You can continue working, but please report this warning to your E-SPIR IT Support\n";
                }
                else
                {
                    mssg += "The database seems configured for Integrated Security Single-Sign-On, but both windows authentication and SQL logon are failing\n";
                    mssg += "Please report this issue to your E-SPIR IT Support\n";
                }
                CYMessageBox.Show(mssg, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
            }
            else
            {
                //is sql full access
                if (SecureLogonBus.IsSQLFullAccess(DBConnectionString, id, pw))
                {
                    if (UsingLogon == DBAuthentication.Windows)
                    {
                        mssg = "Warning! Incorrect database configuration suspected.\n\n";
                        mssg += "E-SPIR has reverted to SQL logon, while Integrated Security Single-Sign-On seems the preference.\n";
                        mssg += "You can continue working, but please report this warning to your E-SPIR IT Support\n";
                        CYMessageBox.Show(mssg, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
                    }
                }
                else
                {
                    mssg = "Warning! Incorrect database configuration found.\n\n";
                    mssg += "Neither Integrated Security Single-Sign-On nor SQL logon have been setup properly.\n";
                    mssg += "Please report this warning to your E-SPIR IT Support\n";
                    CYMessageBox.Show(mssg, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Returns whether the current choice is a usable database and sets btnOk to the same
        /// value. The check depends on build and radio: SQL tables for an advisor on SQL Server,
        /// otherwise a marker check through Check_Advisor_Supplier_DB, with the message shown on
        /// the label of the active source.
        /// </summary>
        private bool ValidateDatabase()
        {
            lblError.Visible = false;
            lblErrorAccess.Visible = false;

            bool validated = true;
            btnConfigureDatabase.Enabled = false;
            try
            {
                //Validate if database is valid or correct by checking if some columns exists.
                if (CurrentBuild.IsAdvisorBuild && radSQLServer.Checked)
                {
                    // The configure button is enabled before the checks, so it stays on even when
                    // the database is empty or misconfigured; only an exception turns it off
                    // again.
                    btnConfigureDatabase.Enabled = true;

                    // An empty server name fails without any message.
                    if (cmbServers.Text == string.Empty)
                    {
                        validated = false;
                    }
                    else
                    {
                        DataTable dt = SecureLogonBus.GetSchema(DBConnectionString, "Tables");
                        // A database with no tables fails with the populate message.
                        if (dt.Rows.Count == 0)
                        {
                            lblError.Text = "Database is empty and needs to be populated. Please execute create/insert script.";
                            lblError.Visible = true;
                            validated = false;                                                
                        }
                        else
                        {
                            // Requires exactly one table with this name; zero or several both
                            // fail.
                            DataRow[] foundRows = dt.Select("Table_Name = 'ESPIR_DB_LOGIN'");
                            if (foundRows.Length != 1)
                            {
                                lblError.Text = "This is not a correctly configured Espir database.";
                                lblError.Visible = true;
                                validated = false;
                            }
                        }
                    }
                }
                else if (CurrentBuild.IsAdvisorBuild) //isAdvisor and MS Access
                {
                    // Passes a fixed marker string to Check_Advisor_Supplier_DB; a false result
                    // marks the file as the wrong kind for this build.
                    if (!SecureLogonBus.Check_Advisor_Supplier_DB(DBConnectionString,"@@@",true))
                    {
                        lblErrorAccess.Text = "This is not an Advisor database.";
                        lblErrorAccess.Visible = true;
                        validated = false;
                    }
                }
                else //is Supplier
                {
                    if (!SecureLogonBus.Check_Advisor_Supplier_DB(DBConnectionString,"###",true))
                    {
                        lblErrorAccess.Text = "This is not a Supplier database.";
                        lblErrorAccess.Visible = true;
                        validated = false;
                    }
                }

                btnOk.Enabled = validated;

                return validated;
            }
            catch (SqlException ex)
            {
                // These numbers get fixed texts; any other is shown with its number and cascaded
                // message.
                if (ex.Number == 4060 || ex.Number == 18456)
                {
                    lblError.Text = "Cannot logon to the database.";
                }
                else if (ex.Number == 15161)
                {
                    lblError.Text = "ESPIR database application role account not active.";
                }
                else
                {
                    lblError.Text = "SQLError" + ex.Number.ToString() + ": " + BOFunctions.CascadedExceptionMessage(ex);
                }
                lblError.Visible = true;
                btnOk.Enabled = false;
                return false;
            }
            catch (Exception ex)
            {
                // The message goes to the label of whichever source is active; for Access it is
                // prefixed with the provider name.
                if ((CurrentBuild.IsAdvisorBuild) && (radSQLServer.Checked))
                {
                    lblError.Text = BOFunctions.CascadedExceptionMessage(ex);
                    lblError.Visible = true;
                }
                else
                {
                    lblErrorAccess.Text = DatabaseBus.GetInstalledAccessOLEDBProvider() + ": " + BOFunctions.CascadedExceptionMessage(ex) ;
                    lblErrorAccess.Visible = true;
                }
                btnOk.Enabled = false;
                return false;
            }
        }
  #endregion

        /// <summary>
        /// Typing a server name drops the database binding and hides the error; the database items
        /// themselves are cleared later by the Leave handler.
        /// </summary>
        private void cmbServers_TextUpdate(object sender, EventArgs e)
        {
            cmbDatabases.DataSource = null;
            lblError.Visible = false;
        }


        private void cmbDBPath_SelectedValueChanged(object sender, EventArgs e)
        {
            // Only reacts while Access is chosen, so filling the combo in the constructor before a
            // radio is checked does not validate; SetAccessDetails runs first so
            // DBConnectionString uses the new path.
            if (radMSAccess.Checked)
            {
                btnOk.Enabled = false;
                SetAccessDetails(cmbDBPath.Text);
                ValidateDatabase();
            }
        }

        private void DbSelect_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, OK included; on a Cancel close it follows the same call already
            // made in cmdCancel_Click.
            DatabaseBus.RefreshDatabase();
        }

        /// <summary>
        /// None is the starting value and is set again at the start of each CheckAuthentication;
        /// DBConnectionString treats it like SQL.
        /// </summary>
        private enum DBAuthentication
        {
            Windows,
            SQL,
            None
        }

        

       
    }

  
}

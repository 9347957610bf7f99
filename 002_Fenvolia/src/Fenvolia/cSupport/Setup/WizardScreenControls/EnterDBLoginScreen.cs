/*
 * Implements a setup-wizard screen that collects a database server name and, where reporting
 * applies, a report server URL, then checks both before the wizard may advance. Activate fills the
 * server list and URL from local server discovery or from the rep client configuration, and
 * PreviouslyActivated stops later visits from overwriting what the user typed. OnNext calls
 * ValidateDBconnection, which opens a Windows-authenticated connection, checks the server major
 * version and then runs ValidateSupportDBVersion or ValidateCleanDBVersion. Only after that passes
 * does CheckSqlServerCompatibilityLevel run, using the server version that validation stored in
 * Context. Results pass to later screens through Context.
 */
using System;
using System.Windows.Forms;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using System.Drawing;
using System.Data.SqlClient;
using System.Xml;
using System.IO;
using System.Data;
using System.Collections.Generic;
using Fenvolia.cSupport.ReportingService;
using System.Net;
using System.Text;

namespace Fenvolia.cSupport.Setup.WizardScreenControls
{
	public class EnterDBLoginScreen : WizardScreen
	{
		private System.Windows.Forms.Label lblScreenDescription;
		private System.ComponentModel.IContainer components;
		private Label lblValidating;
        private Label lblDBServer;
		/// <summary>
		/// Connection settings shared across calls: Activate loads them from the rep client
		/// configuration, ValidateDBconnection replaces them with a fresh Windows-authentication
		/// instance, and they are later read by the compatibility check, the database-exists script
		/// and OnNext, which copies them into Context.
		/// </summary>
		private ConnectionString __dbConnectionString;
        private ComboBox uxComboBoxDBServer;
        private Label SQLServerReportingLbl;
        private TextBox SQLServerReportingURL;
        private CheckBox uxCheckBox_InstalSqlReporting;
        /// <summary>
        /// False until Activate finishes once; later activations then skip refilling the server
        /// list and URL box so that user edits survive Back/Next navigation.
        /// </summary>
        private bool _previouslyActivated;

		/// <summary>
		/// The screen is shown when the wizard handles the database, or when it handles the rep
		/// client during a new install or an upgrade; for an uninstall that handles only the rep
		/// client it is skipped.
		/// </summary>
		public override bool Display
		{
			get
			{
				return Context.HandleDatabase || 
					(Context.HandleRepClient && 
					 (Context.SetupType == SetupType.New || 
					  Context.SetupType == SetupType.Upgrade)); 
			}
		}

	    public bool PreviouslyActivated
	    {
	        get { return _previouslyActivated; }
	        set { _previouslyActivated = value; }
	    }

	    /// <summary>
	    /// Sets which controls are visible and fills the server list and report URL for the current
	    /// setup type, so the wizard must set Context before calling it.
	    /// </summary>
	    public override void Activate()
		{
			lblValidating.Visible = false;

            // The URL fields are hidden for an uninstall, and for an upgrade that leaves reporting
            // alone, because ValidateCleanDBVersion only reads the URL for new installs or
            // reporting upgrades.
            if (Context.SetupType == SetupType.Uninstall ||
                (Context.SetupType == SetupType.Upgrade && !Context.UpgradeSqlReporting))
            {
                this.SQLServerReportingLbl.Visible = false;
                this.SQLServerReportingURL.Visible = false;
            }
            else if (Context.HandleRepClient || Context.HandleDatabase)
            {
                uxCheckBox_InstalSqlReporting.Visible = true;
                this.SQLServerReportingLbl.Visible = true;
                this.SQLServerReportingURL.Visible = true;
                if (!PreviouslyActivated)
                {
                    string url = Context.ReportServerUrl;
                    url = url.Replace("localhost", Environment.MachineName);
                    this.SQLServerReportingURL.Text = url;
                }
            }
            else
            {
                uxCheckBox_InstalSqlReporting.Visible = false;
                this.SQLServerReportingLbl.Visible = false;
                this.SQLServerReportingURL.Visible = false;
            }

			if (Context.SetupType == SetupType.New)
			{
                if (!PreviouslyActivated)
				{
					// Discovery runs only on the first activation, because rebinding would throw
					// away the user's selection or typed server name.
					uxComboBoxDBServer.DataSource = SqlServices.GetLocalSQLServers();
				}

				// The brief description is set here as well as in the Load handler, so the text is
				// restored each time a new install activates the screen.
				lblScreenBriefDescrip.Text = rm.GetString("Upgrade_EnterDBLoginBriefDescription");
				uxComboBoxDBServer.Focus();
			}
			else
			{
			    // The opt-out checkbox applies only to new installs; for upgrades and uninstalls
			    // the reporting choice comes from Context instead.
			    uxCheckBox_InstalSqlReporting.Visible = false;
                uxComboBoxDBServer.Focus();

				// With a rep client location known, the server is taken from its configuration so
				// the upgrade targets the server that the rep client already uses.
				if (Context.HandleRepClient && !Context.RepClientFilePath.Equals(""))
				{
					__dbConnectionString = GetDBConnectionString();
					if (__dbConnectionString != null)
					{
						// WinForms does not allow Items to be changed while DataSource is bound,
						// so the binding must be removed before the list is cleared and edited by
						// hand.
						if (uxComboBoxDBServer.DataSource != null)
						{
							uxComboBoxDBServer.DataSource = null;
							uxComboBoxDBServer.Items.Clear();
						}
										
						if (!uxComboBoxDBServer.Items.Contains(__dbConnectionString.Server))
						{
							uxComboBoxDBServer.Items.Add(__dbConnectionString.Server);
						}

						// Index 0 is the configured server whenever the list was cleared just
						// above or started out empty.
						uxComboBoxDBServer.SelectedIndex = 0;
					}
				}

			    // This is the fallback when no rep client configuration gave a server: the list is
			    // filled by local discovery, but only on the first visit.
			    if (!PreviouslyActivated && uxComboBoxDBServer.Items.Count == 0)
				{
					uxComboBoxDBServer.DataSource = SqlServices.GetLocalSQLServers();
				}

				// Getting SQL Report Server Url ("SQL_REPORT_SERVER_URL")
                if (!PreviouslyActivated && Context.HandleRepClient && !Context.RepClientFilePath.Equals(""))
				{
                    // The stored report URL is looked up only when reporting will be touched,
                    // which means every setup type except an upgrade with UpgradeSqlReporting off.
                    if (Context.SetupType != SetupType.Upgrade ||
                        Context.UpgradeSqlReporting)
                    {
                        ConnectionString repClientConnectionString = GetDBConnectionString();
                        // The configuration is read again here; if it returns null or the lookup
                        // finds nothing, the URL already in the box (taken from Context at the
                        // top) is kept.
                        string reportServerURL = repClientConnectionString != null ? GetSqlReportServerUrl(repClientConnectionString.ToString()) : string.Empty;
                        if (!string.IsNullOrEmpty(reportServerURL))
                        {
                            SQLServerReportingURL.Text = reportServerURL;
                        }
                    }

				}
			}

			// Set last so that every first-visit branch above sees false during this call.
			PreviouslyActivated = true;
		}

		/// <summary>
		/// Builds the controls only; data is loaded later by the Load handler and Activate.
		/// </summary>
		public EnterDBLoginScreen()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes only the designer container, and only on an explicit Dispose, not during
			// finalization.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.lblScreenDescription = new System.Windows.Forms.Label();
            this.lblValidating = new System.Windows.Forms.Label();
            this.lblDBServer = new System.Windows.Forms.Label();
            this.uxComboBoxDBServer = new System.Windows.Forms.ComboBox();
            this.SQLServerReportingLbl = new System.Windows.Forms.Label();
            this.SQLServerReportingURL = new System.Windows.Forms.TextBox();
            this.uxCheckBox_InstalSqlReporting = new System.Windows.Forms.CheckBox();
            this.pnlScreenHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblScreenDescription
            // 
            this.lblScreenDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblScreenDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblScreenDescription.Location = new System.Drawing.Point(40, 62);
            this.lblScreenDescription.Name = "lblScreenDescription";
            this.lblScreenDescription.Size = new System.Drawing.Size(440, 37);
            this.lblScreenDescription.TabIndex = 7;
            // 
            // lblValidating
            // 
            this.lblValidating.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblValidating.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblValidating.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblValidating.Location = new System.Drawing.Point(43, 288);
            this.lblValidating.Name = "lblValidating";
            this.lblValidating.Size = new System.Drawing.Size(440, 17);
            this.lblValidating.TabIndex = 17;
            this.lblValidating.Text = "Validating database...";
            this.lblValidating.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblValidating.Visible = false;
            // 
            // lblDBServer
            // 
            this.lblDBServer.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblDBServer.Location = new System.Drawing.Point(43, 134);
            this.lblDBServer.Name = "lblDBServer";
            this.lblDBServer.Size = new System.Drawing.Size(64, 24);
            this.lblDBServer.TabIndex = 19;
            this.lblDBServer.Text = "&DB Server:";
            // 
            // uxComboBoxDBServer
            // 
            this.uxComboBoxDBServer.FormattingEnabled = true;
            this.uxComboBoxDBServer.Location = new System.Drawing.Point(113, 131);
            this.uxComboBoxDBServer.Name = "uxComboBoxDBServer";
            this.uxComboBoxDBServer.Size = new System.Drawing.Size(202, 21);
            this.uxComboBoxDBServer.TabIndex = 21;
            // 
            // SQLServerReportingLbl
            // 
            this.SQLServerReportingLbl.AutoSize = true;
            this.SQLServerReportingLbl.Location = new System.Drawing.Point(43, 194);
            this.SQLServerReportingLbl.Name = "SQLServerReportingLbl";
            this.SQLServerReportingLbl.Size = new System.Drawing.Size(139, 13);
            this.SQLServerReportingLbl.TabIndex = 99;
            this.SQLServerReportingLbl.Text = "SQL Server Reporting URL:";
            this.SQLServerReportingLbl.Visible = false;
            // 
            // SQLServerReportingURL
            // 
            this.SQLServerReportingURL.AllowDrop = true;
            this.SQLServerReportingURL.Location = new System.Drawing.Point(188, 191);
            this.SQLServerReportingURL.Name = "SQLServerReportingURL";
            this.SQLServerReportingURL.Size = new System.Drawing.Size(291, 20);
            this.SQLServerReportingURL.TabIndex = 23;
            this.SQLServerReportingURL.Visible = false;
            // 
            // uxCheckBox_InstalSqlReporting
            // 
            this.uxCheckBox_InstalSqlReporting.AutoSize = true;
            this.uxCheckBox_InstalSqlReporting.Checked = true;
            this.uxCheckBox_InstalSqlReporting.CheckState = System.Windows.Forms.CheckState.Checked;
            this.uxCheckBox_InstalSqlReporting.Location = new System.Drawing.Point(46, 168);
            this.uxCheckBox_InstalSqlReporting.Name = "uxCheckBox_InstalSqlReporting";
            this.uxCheckBox_InstalSqlReporting.Size = new System.Drawing.Size(270, 17);
            this.uxCheckBox_InstalSqlReporting.TabIndex = 22;
            this.uxCheckBox_InstalSqlReporting.Text = "Install iSupport SQL Server Reporting components";
            this.uxCheckBox_InstalSqlReporting.UseVisualStyleBackColor = true;
            this.uxCheckBox_InstalSqlReporting.CheckedChanged += new System.EventHandler(this.uxCheckBox_InstalSqlReporting_CheckedChanged);
            // 
            // EnterDBLoginScreen
            // 
            this.Controls.Add(this.uxCheckBox_InstalSqlReporting);
            this.Controls.Add(this.SQLServerReportingURL);
            this.Controls.Add(this.SQLServerReportingLbl);
            this.Controls.Add(this.uxComboBoxDBServer);
            this.Controls.Add(this.lblDBServer);
            this.Controls.Add(this.lblValidating);
            this.Controls.Add(this.lblScreenDescription);
            this.Name = "EnterDBLoginScreen";
            this.Load += new System.EventHandler(this.EnterDBLoginScreen_Load);
            this.Controls.SetChildIndex(this.lblScreenDescription, 0);
            this.Controls.SetChildIndex(this.lblValidating, 0);
            this.Controls.SetChildIndex(this.pnlScreenHeader, 0);
            this.Controls.SetChildIndex(this.btnNext, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnBack, 0);
            this.Controls.SetChildIndex(this.lblDBServer, 0);
            this.Controls.SetChildIndex(this.uxComboBoxDBServer, 0);
            this.Controls.SetChildIndex(this.SQLServerReportingLbl, 0);
            this.Controls.SetChildIndex(this.SQLServerReportingURL, 0);
            this.Controls.SetChildIndex(this.uxCheckBox_InstalSqlReporting, 0);
            this.pnlScreenHeader.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// The wizard advances only when the connection validates and the compatibility check
        /// returns false; the check returns true after it has already routed the wizard to an error
        /// state.
        /// </summary>
        protected override void OnNext(object sender, EventArgs e)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("{0} - Entering {1}.{2}",
                DateTime.Now.ToString(),
                System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
                System.Reflection.MethodBase.GetCurrentMethod().Name));

            // Refresh repaints the label at once, because validation below blocks the UI thread
            // and no paint messages are handled until it ends.
            lblValidating.Visible = true; ;
            lblValidating.Text = "Validating database settings...";
            lblValidating.Refresh();

            // The && order matters: the compatibility check runs only after ValidateDBconnection
            // has opened the server and stored Context.SqlServerVersion, which the check parses.
            if (ValidateDBconnection() && !CheckSqlServerCompatibilityLevel())
            {
                // The typed combo text is stored rather than the selected item, so a server name
                // the user typed in is accepted.
                Context.DatabaseServerName = uxComboBoxDBServer.Text;
                Context.ConnectionString = __dbConnectionString;
                Context.ErrorMessage = string.Empty;
                base.OnNext(sender, e);
            }

            // Runs whether or not validation passed, so the label is hidden again when the user
            // stays on the screen to correct input.
            lblValidating.Visible = false;
        }

        /// <summary>
        /// Returns true when it has already set Context.ErrorMessage and ErrorType and advanced the
        /// wizard itself, and false when the caller should proceed; for setup types other than
        /// upgrade it does nothing and returns false.
        /// </summary>
        private bool CheckSqlServerCompatibilityLevel()
        {
            System.Diagnostics.Trace.WriteLine(string.Format("{0} - Entering {1}.{2}",
                DateTime.Now.ToString(),
                System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
                System.Reflection.MethodBase.GetCurrentMethod().Name));

            if (Context.SetupType == SetupType.Upgrade)
            {
                System.Diagnostics.Trace.WriteLine("Checking cSupport Database Compatibility Level");
                lblValidating.Text = "Checking cSupport Database Compatibility Level";
                lblValidating.Refresh();
                try
                {
                    ConnectionString conn = __dbConnectionString;
                    // Fallback settings when no validated connection exists: the fixed database,
                    // the combo text and Windows authentication, the same values
                    // ValidateDBconnection would use.
                    if (conn == null)
                    {
                        conn = new ConnectionString();
                        if (Context.SetupType == SetupType.Upgrade)
                        {
                            conn.DatabaseName = "cSupport";
                        }

                        conn.Server = uxComboBoxDBServer.Text;
                        conn.AuthenticationMode = ConnectionString.AuthenticationModeEnum.WindowsAuthentication;
                    }

                    SmoConnection connection = new SmoConnection(conn.ToString());

                    // Reads the compatibility level of the named database from sys.databases; the
                    // database must exist on the server, or the indexer call fails and the catch
                    // blocks below report it.
                    DataSet results =
                        connection.Server.Databases["cSupport"].ExecuteWithResults("SELECT compatibility_level FROM sys.databases WHERE [name] = 'cSupport'");

                    // With no row returned, no level can be compared, so the method falls through
                    // and returns false, letting the wizard continue.
                    if (Fenvolia.Data.Access.DataAccessHelper.DataSetContainsRows(results))
                    {
                        // Takes the major version from text such as "10.50.1600" as the digits
                        // before the first dot, giving 10; a version string with no dot makes
                        // Substring throw, and the general catch below handles it.
                        int serverVersion =
                            int.Parse(Context.SqlServerVersion.Substring(0, Context.SqlServerVersion.IndexOf('.')));

                        int dbCompatLevel = int.Parse(results.Tables[0].Rows[0][0].ToString());

                        System.Diagnostics.Trace.WriteLine("cSupport Database Compatibility Level: " + dbCompatLevel.ToString());

                        // Only major versions 9 and 10 are checked; each needs a level of ten
                        // times its major version, for example 9 needs 90, and any other server
                        // version passes without a check.
                        if (serverVersion == 9 &&
                            dbCompatLevel != 90)
                        {
                            Context.ErrorMessage =
                                 string.Format(rm.GetString("Upgrade_SqlServerCompatibilityLevel"),
                                               dbCompatLevel,
                                               90);
                            Context.ErrorType = ErrorType.InvalidCompatibilityLevel;
                            // Advances with the error already set in Context, so the next screen
                            // can show the error instead of continuing the upgrade.
                            base.OnNext(this, new EventArgs());
                            return true;
                        }
                        else if (serverVersion == 10 &&
                                 dbCompatLevel != 100)
                        {
                            Context.ErrorMessage =
                                 string.Format(rm.GetString("Upgrade_SqlServerCompatibilityLevel"),
                                               dbCompatLevel,
                                               100);
                            Context.ErrorType = ErrorType.InvalidCompatibilityLevel;
                            base.OnNext(this, new EventArgs());
                            return true;
                        }
                    }
                }
                catch (SqlException sqlException)
                {
                    // The log path is set before each write so entries go to Error.log beside the
                    // executable, whichever screen set the path last.
                    LogService.LogFilePath = Path.Combine(Application.StartupPath, "Error.log");
                    LogService.AddEntryToLog("An error occurred while checking cSupport database compatibility level. Contact FENVOLIA Technical Support at support@vendor.example or (555) 010-0100.");
                    LogService.AddEntryToLog("Error:" + Environment.NewLine + ExceptionManager.BuildMessage(sqlException));

                    Context.ErrorMessage = "An error occurred while checking cSupport database compatibility level. Contact FENVOLIA Technical Support at support@vendor.example or (555) 010-0100.";
                    Context.ErrorType = ErrorType.InvalidCompatibilityLevel;
                    base.OnNext(this, new EventArgs());
                    return true;
                }
                catch (Exception exception)
                {
                    LogService.LogFilePath = Path.Combine(Application.StartupPath, "Error.log");
                    LogService.AddEntryToLog("An error occurred while checking cSupport database compatibility level. Contact FENVOLIA Technical Support at support@vendor.example or (555) 010-0100.");
                    LogService.AddEntryToLog("Error:" + Environment.NewLine + ExceptionManager.BuildMessage(exception));

                    Context.ErrorMessage = "An error occurred while checking cSupport database compatibility level. Contact FENVOLIA Technical Support at support@vendor.example or (555) 010-0100.";
                    Context.ErrorType = ErrorType.InvalidCompatibilityLevel;
                    base.OnNext(this, new EventArgs());
                    return true;
                }
            }

            return false;
        }

		/// <summary>
		/// Fills the shared header labels from the resource manager when the control first loads.
		/// </summary>
		private void EnterDBLoginScreen_Load(object sender, EventArgs e)
		{

			pnlScreenHeader.Visible=true;

				lblScreenTitle.Text			= rm.GetString("Upgrade_EnterDBLoginTitle");
				lblScreenBriefDescrip.Text	= rm.GetString("Upgrade_EnterDBLoginBriefDescription");
				lblScreenDescription.Text	= rm.GetString("Upgrade_EnterDBLoginDescription");
		}

		/// <summary>
		/// Returns true only when the server can be opened, is major version 9 or later, and passes
		/// the database checks for the current setup type; on failure it shows a message and
		/// returns false, leaving the user on the screen.
		/// </summary>
		private bool ValidateDBconnection()
		{
			System.Diagnostics.Trace.WriteLine(string.Format("{0} - Entering {1}.{2}",
				DateTime.Now.ToString(),
				System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
				System.Reflection.MethodBase.GetCurrentMethod().Name));

			// A new instance replaces any connection taken from the rep client, so validation
			// always uses exactly the server typed in the combo.
			__dbConnectionString = new ConnectionString();
			// For an upgrade the connection targets the existing database, so its stored
			// procedures and tables can be queried; for a new install no database is named.
			if (Context.SetupType == SetupType.Upgrade)
			{
				__dbConnectionString.DatabaseName = "cSupport";
			}
			__dbConnectionString.Server = uxComboBoxDBServer.Text;
			__dbConnectionString.AuthenticationMode = ConnectionString.AuthenticationModeEnum.WindowsAuthentication;
					
			lblValidating.Text = "Validating database connection...";
			lblValidating.Refresh();

			string connectionString = __dbConnectionString.ToString(false);
            System.Diagnostics.Trace.WriteLine("Validating Database Connection" + connectionString);
			SqlConnection connection = new SqlConnection();
			connection.ConnectionString = connectionString;
            try
            {
                connection.Open();
                System.Diagnostics.Trace.WriteLine("Validating Database Server Version");
                lblValidating.Text = "Validating database server version ...";
                lblValidating.Refresh();
                // Determine version of SQL Server
                int sqlServerMajorVersion = int.Parse(connection.ServerVersion.Substring(0, connection.ServerVersion.IndexOf(".")));
                System.Diagnostics.Trace.WriteLine("Sql Server version : " + sqlServerMajorVersion.ToString());
                if (sqlServerMajorVersion < 9)
                {
                    // Version is not SQL Server 2005 or newer
                    StringBuilder sb = new StringBuilder("iSupport requires Microsoft SQL Server 2005 (v9) or higher.  The server you're attempting to install on is running Microsoft SQL Server version ");

                    sb.Append(connection.ServerVersion);
                    sb.Append(".\n\n");

                    string sqlServerSetupPath = Application.StartupPath + @"\Installers\MSSQL2005Express\setup.exe";

                    // Check if SQL Server 2005 is available in the install directory
                    if (File.Exists(sqlServerSetupPath))
                    {
                        sb.Append("To install Microsoft SQL Server 2005 Express Edition on this computer, click OK.  To specify a different server, click Cancel.");

                        // If the user picks OK, the list is replaced by "Localhost" and the
                        // bundled installer starts without waiting; false is still returned, so
                        // the user presses Next again after the install finishes.
                        if (MessageBox.Show(sb.ToString(), "Error", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            if (uxComboBoxDBServer.DataSource != null)
                            {
                                uxComboBoxDBServer.DataSource = null;
                                uxComboBoxDBServer.Items.Clear();
                            }
                            uxComboBoxDBServer.Items.Add("Localhost");
                            System.Diagnostics.Process.Start(sqlServerSetupPath);
                        }
                    }
                    else
                    {
                        sb.Append("Specify a different server or click Cancel to exit the wizard.  You may install Microsoft SQL Server 2005 Express Edition from the iSupport installation CD or the FENVOLIA Software website (http://www.vendor.example).");

                        MessageBox.Show(sb.ToString(), "Error");

                        System.Diagnostics.Trace.WriteLine(sb.ToString());

                        this.uxComboBoxDBServer.Focus();
                    }

                    return false;
                }
                else
                {
                    // Stored here because CheckSqlServerCompatibilityLevel, which OnNext calls
                    // next, parses it.
                    Context.SqlServerVersion = connection.ServerVersion;

                    // An upgrade that handles the database must first match a supported installed
                    // version; every other case goes straight to the general requirement checks.
                    if ((Context.SetupType == SetupType.Upgrade &&
                        Context.HandleDatabase) == true)
                    {
                        return ValidateSupportDBVersion(connection);
                    }
                    else
                    {
                        return ValidateCleanDBVersion(connection);
                    }
                }
            }
            catch (SqlException sqlException)
            {
                // SQL errors include a bad server name, an unreachable server and, for an upgrade,
                // a missing target database, which is why the upgrade message also mentions that
                // the databases must exist.
                System.Diagnostics.Trace.WriteLine(ExceptionManager.BuildMessage(sqlException));
                if (Context.SetupType == SetupType.Upgrade)
                {
                    MessageBox.Show(string.Format("Cannot connect to the iSupport database on the SQL Server. Verify that the SQL Server {0} name is correct, that the server is operational, and the iSupport databases exist.", this.__dbConnectionString.Server));
                }
                else
                {
                    MessageBox.Show(string.Format("Cannot connect to the SQL Server. Verify that the SQL Server {0} name is correct and that the server is operational.", this.__dbConnectionString.Server));
                }

                return false;
            }
            catch (InvalidOperationException ex)
            {
                StringBuilder sb = new StringBuilder("Microsoft Data Access Components (MDAC) version 2.6 or later is required.  ");
                // Only messages that mention MDAC get the install prompt; any other
                // InvalidOperationException returns false without showing a message.
                if (ex.Message.IndexOf("MDAC") > -1)
                {
                    string mdacSetupPath = Application.StartupPath + @"\Installers\MDAC\MDAC_TYP.EXE";
                    if (File.Exists(mdacSetupPath))
                    {
                        sb.Append("To install MDAC on this computer, click OK.");
                        if (MessageBox.Show(sb.ToString(), "Error", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            System.Diagnostics.Process.Start(mdacSetupPath);
                        }
                    }
                    else
                    {
                        sb.Append("You may install MDAC from the iSupport installation CD or the FENVOLIA Software website (http://www.vendor.example).");

                        MessageBox.Show(sb.ToString(), "Error");
                        System.Diagnostics.Trace.WriteLine(sb.ToString());
                    }
                }

                return false;
            }
            finally
            {
                // The connection stays open through the nested version checks, which share it, and
                // is closed only here.
                if (connection != null && connection.State != System.Data.ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
		}

		/// <summary>
		/// Runs on the already open connection; the database version must be in
		/// SupportedUpgradeVersions and equal to the version the wizard is upgrading from, and then
		/// the general checks in ValidateCleanDBVersion must pass too.
		/// </summary>
		private bool ValidateSupportDBVersion(SqlConnection connection)
		{
			System.Diagnostics.Trace.WriteLine(string.Format("{0} - Entering {1}.{2}",
				DateTime.Now.ToString(),
				System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
				System.Reflection.MethodBase.GetCurrentMethod().Name));

            try
            {
                System.Diagnostics.Trace.WriteLine("Validating c.Support Database Version");
                lblValidating.Text = "Validating iSupport Database Version";
                lblValidating.Refresh();
                string dbVersionNumber = GetDBVersion(connection);
                if (Context.SupportedUpgradeVersions.Contains(dbVersionNumber))
                {
                    // An empty current version is taken from the database, so the equality check
                    // below can fail only when an earlier step already set a different version.
                    if (Context.CurrentInstallVersionNumber.Length == 0)
                    {
                        Context.CurrentInstallVersionNumber = dbVersionNumber;
                    }

                    // Databases whose version starts with "8.0" are also checked for active LDAP
                    // definitions and CRM contract use, and the results are kept in Context for
                    // later steps.
                    if (dbVersionNumber.StartsWith("8.0"))
                    {
                        Context.ActiveLDAPDefinitionsExist = DiscoverActiveLDAPDefinitions(connection);
                        Context.CRMContractsInUse = DiscoverUseOfCRMContracts(connection);
                    }

                    if (Context.CurrentInstallVersionNumber != dbVersionNumber)
                    {
                        string msg = string.Format("The database version '{0}' does not match the application version '{1}'!", dbVersionNumber, Context.CurrentInstallVersionNumber);
                        MessageBox.Show(msg);
                        System.Diagnostics.Trace.WriteLine(msg);
                        return false;
                    }
                    return ValidateCleanDBVersion(connection);
                }
                else
                {
                    string msg = "The specified database server does not contain a version of iSupport which may be upgraded by this application.  The database may already have been upgraded (the version of the cSupport database installed on this server is " + dbVersionNumber + ").";
                    MessageBox.Show(msg);
                    System.Diagnostics.Trace.WriteLine(msg);
                    return false;
                }
            }
            catch (Exception ex)
            {
                string msg = "The selected database server does not contain a version of iSupport which may be upgraded by this application.";
                MessageBox.Show(msg);
                System.Diagnostics.Trace.WriteLine(msg);
                System.Diagnostics.Trace.WriteLine(ExceptionManager.BuildMessage(ex));
                return false;
            }
        }

		/// <summary>
		/// Calls the GET_DB_VERSION stored procedure and returns its 32-character NVarChar output;
		/// a database NULL becomes an empty string through DBNull.ToString, and errors reach the
		/// caller.
		/// </summary>
		private string GetDBVersion(SqlConnection connection)
		{
			System.Diagnostics.Trace.WriteLine(string.Format("{0} - Entering {1}.{2}",
				DateTime.Now.ToString(),
				System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
				System.Reflection.MethodBase.GetCurrentMethod().Name));

			SqlCommand command = new SqlCommand("GET_DB_VERSION", connection);
				
			command.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterDBVersion = new SqlParameter();
			parameterDBVersion.ParameterName = "@DBVersion";
			parameterDBVersion.Direction = ParameterDirection.Output;
			parameterDBVersion.SqlDbType = SqlDbType.NVarChar;
			parameterDBVersion.Size = 32;

			command.Parameters.Add(parameterDBVersion);
			command.ExecuteNonQuery();

			return parameterDBVersion.Value.ToString();
		}

		/// <summary>
		/// Returns true when at least one LDAP definition row has ACTIVE = 1; a failed query is
		/// logged and counted as zero, so it reports false without stopping the upgrade.
		/// </summary>
		private bool DiscoverActiveLDAPDefinitions(SqlConnection connection)
		{
			System.Diagnostics.Trace.WriteLine(string.Format("{0} - Entering {1}.{2}",
				DateTime.Now.ToString(),
				System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
				System.Reflection.MethodBase.GetCurrentMethod().Name));

			int definitionCount = 0;

			SqlCommand command = new SqlCommand("SELECT COUNT(*) FROM CONFIG_LDAP_DEFINITIONS WHERE ACTIVE = 1", connection);
			command.CommandType = CommandType.Text;

			try
			{
				definitionCount = Convert.ToInt32(command.ExecuteScalar());
			}
			catch (Exception ex)
			{
				string msg = "Unable to determine the use of LDAP directory integration.";
				System.Diagnostics.Trace.WriteLine(msg);
				System.Diagnostics.Trace.WriteLine(ExceptionManager.BuildMessage(ex));
			}

			return (definitionCount > 0);
		}

		/// <summary>
		/// Returns true when any directory row has CRM contracts enabled; as with the LDAP check, a
		/// failed query is logged and treated as zero rows.
		/// </summary>
		private bool DiscoverUseOfCRMContracts(SqlConnection connection)
		{
			System.Diagnostics.Trace.WriteLine(string.Format("{0} - Entering {1}.{2}",
				DateTime.Now.ToString(),
				System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
				System.Reflection.MethodBase.GetCurrentMethod().Name));

			int crmEnabledCount = 0;

			SqlCommand command = new SqlCommand("SELECT COUNT(*) FROM CONFIG_DIRECTORY WHERE CRM_CONTRACTS_ENABLED = 1", connection);
			command.CommandType = CommandType.Text;

			try
			{
				crmEnabledCount = Convert.ToInt32(command.ExecuteScalar());
			}
			catch (Exception ex)
			{
				string msg = "Unable to determine the use of Microsoft CRM Service Contracts.";
				System.Diagnostics.Trace.WriteLine(msg);
				System.Diagnostics.Trace.WriteLine(ExceptionManager.BuildMessage(ex));
			}

			return (crmEnabledCount > 0);
		}

		/// <summary>
		/// Opens its own connection from the given string and returns the SQL_REPORT_SERVER_URL
		/// column of CONFIG_GLOBAL; with several rows the last one read wins, and with no rows or a
		/// SQL error the result is an empty string.
		/// </summary>
		private string GetSqlReportServerUrl(string connectionString)
		{
			string reportServerURL = string.Empty;
			SqlDataReader dataReader = null;

            SqlConnection conn = new SqlConnection();
            try
            {
                System.Diagnostics.Trace.WriteLine(string.Format("{0} - Entering {1}.{2}",
                                                                    DateTime.Now.ToString(),
                                                                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
                                                                    System.Reflection.MethodBase.GetCurrentMethod().Name));

                conn.ConnectionString = connectionString;
                conn.Open();

                SqlCommand command = new SqlCommand("SELECT SQL_REPORT_SERVER_URL FROM CONFIG_GLOBAL", conn);
                command.CommandType = CommandType.Text;

                dataReader = command.ExecuteReader();

                // Each row overwrites the value, so only the last row's URL is returned.
                while (dataReader.Read())
                {
                    reportServerURL = dataReader[0].ToString();
                }
            }
            catch (SqlException)
            {
                //Do nothing, this is a valid scenario in an upgrade
            }
            finally
            {
                if (conn != null && conn.State != System.Data.ConnectionState.Closed)
                {
                    conn.Close();
                }
                if (dataReader != null)
                {
                    dataReader.Close();
                }
            }
			return reportServerURL;
		}

        /// <summary>
        /// Runs the requirement checks shared by all setup types on an open connection and returns
        /// false after showing a message at the first one that fails; any exception not handled by
        /// an inner block is reported as a server that is not responding or does not meet
        /// requirements.
        /// </summary>
        private bool ValidateCleanDBVersion(SqlConnection connection)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("{0} - Entering {1}.{2}",
                DateTime.Now.ToString(),
                System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
                System.Reflection.MethodBase.GetCurrentMethod().Name));

            string query;

            try
            {
                #region Check for databases
                // A new install that creates databases runs an embedded script on the stored
                // connection settings, and any exception from it is read as "databases already
                // exist", so other script failures show the same message.
                if (Context.SetupType == SetupType.New && Context.HandleDatabase)
                {
                    System.Diagnostics.Trace.WriteLine("Checking for existing iSupport databases");
                    try
                    {
                        SqlServices.ExecuteNonSmoSQLResource("Fenvolia.Create_Scripts.DatabasesExistsCheck.sql",
                                                              __dbConnectionString);
                    }
                    catch (Exception ex)
                    {
                        string msg = "The iSupport databases already exist on the specified SQL Server.";
                        MessageBox.Show(msg);
                        System.Diagnostics.Trace.WriteLine(msg);
                        System.Diagnostics.Trace.WriteLine(ExceptionManager.BuildMessage(ex));
                        return false;
                    }
                }
                #endregion

                #region Check for fulltext
                System.Diagnostics.Trace.WriteLine("Checking for Full-Text Indexing");
                lblValidating.Text = "Checking for Full-Text Indexing";
                lblValidating.Refresh();
                try
                {
                    query = "SELECT fulltextserviceproperty('IsFulltextInstalled')";
                    SqlCommand command = new SqlCommand(query, connection);
                    command.CommandType = CommandType.Text;
                    // The unboxing cast needs the scalar to be a boxed int; a NULL result or any
                    // other type throws and falls into the catch, giving the same not-installed
                    // message.
                    int isInstalled = (int)command.ExecuteScalar();
                    if (isInstalled != 1)
                    {
                        string msg = "This version of iSupport requires full-text indexing to be installed on the SQL database.\nInstall full-text indexing and run setup again.";
                        MessageBox.Show(msg);
                        System.Diagnostics.Trace.WriteLine(msg);
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    string msg = "This version of iSupport requires full-text indexing to be installed on the SQL database.\nInstall full-text indexing and run setup again.";
                    MessageBox.Show(msg);
                    System.Diagnostics.Trace.WriteLine(msg);
                    System.Diagnostics.Trace.WriteLine(ExceptionManager.BuildMessage(ex));
                    return false;
                }
                #endregion

                // An uninstall needs only the connection and full-text checks, so it returns here
                // before any report server or version-match work.
                if (Context.SetupType == SetupType.Uninstall)
                {
                    return true;
                }

				#region Check for SQL Report Server
				if ((Context.HandleRepClient || Context.HandleDatabase))
				{
                    if (Context.SetupType == SetupType.Upgrade &&
						!Context.HandleDatabase && Context.HandleRepClient)
					{
						// cSupport database has to match the first 6 characters of the rep client upgrade version + 0
						string dbVersionNumber = GetDBVersion(connection);
                        string repClientRequiredDBVersion = Context.TargetVersionNumber.Substring(0, 6) + "0";
						if (dbVersionNumber != repClientRequiredDBVersion)
						{
							System.Diagnostics.Trace.WriteLine(
								string.Format("The database must to be upgraded to version {0} before upgrading the Rep Client.  Current database version: {1}.",
								repClientRequiredDBVersion, dbVersionNumber));

							MessageBox.Show(
								string.Format("The database must to be upgraded to version {0} before upgrading the Rep Client.  Current database version: {1}.",
								repClientRequiredDBVersion, dbVersionNumber));

							return false;
						}
					}

                    // A new install with the box unchecked turns reporting off and skips URL
                    // checks; an upgrade with UpgradeSqlReporting off matches neither branch and
                    // leaves InstallSqlReporting unchanged.
                    if (Context.SetupType == SetupType.New &&
                        this.uxCheckBox_InstalSqlReporting.Checked == false)
                    {
                        Context.InstallSqlReporting = false;
                    }
                    else if (Context.SetupType != SetupType.Upgrade ||
                            Context.UpgradeSqlReporting)
                    {
                        System.Diagnostics.Trace.WriteLine("Verifying SQL Server Reporting URL.  This may take a few minutes.");
                        lblValidating.Text = "Verifying SQL Server Reporting URL.  This may take a few minutes.";
                        lblValidating.Refresh();

                        string reportUrl = SQLServerReportingURL.Text.Trim('/');
                        reportUrl += "/ReportService2005.asmx";

                        // Saved before the connection test, so Context keeps the normalized
                        // endpoint even when verification fails.
                        Context.ReportServerUrl = reportUrl;
                        System.Diagnostics.Trace.WriteLine("ReportServer URL: " + reportUrl);

                        try
                        {
                            ReportingService2005 service = new ReportingService2005();
                            service.Url = reportUrl;
                            // Calls are made as the Windows user running the wizard, so the
                            // permissions below are that user's rights on the root folder.
                            service.Credentials = CredentialCache.DefaultCredentials;
                            // An empty header is attached before the call so the service can fill
                            // in server details, which are read back as the edition after
                            // GetPermissions returns.
                            service.ServerInfoHeaderValue = new ServerInfoHeader();
                            List<string> permissions = new List<string>(service.GetPermissions("/"));
                            Context.ReportingServerEdition = service.ServerInfoHeaderValue.ReportServerEdition;

                            string permissionsToCheck = "Create Folder,Create Report,Create Resource,Create Datasource";

                            List<string> permissionsToCheckList = new List<string>(permissionsToCheck.Split(','));
                            // Report Builder support adds one more required permission to the base
                            // list.
                            if (Context.SupportsReportBuilder)
                            {
                                permissionsToCheckList.Add("Create Model");
                            }

                            //Check for missing permissions
                            List<string> missingPermissions = permissionsToCheckList.FindAll(match => !permissions.Contains(match));

                            if (missingPermissions.Count == 0)
                            {
                                //Permissions are good
                                Context.InstallSqlReporting = true;
                            }
                            else
                            {
                                //Error, show a message to the user

                                StringBuilder message = new StringBuilder(rm.GetString("EnterDBLoginSRSPermissionsMessage"));
                                // Each missing permission is appended on its own line after the
                                // resource text, so the user sees exactly which rights to grant.
                                missingPermissions.ForEach(value => message.AppendLine(value));
                                MessageBox.Show(message.ToString());
                                System.Diagnostics.Trace.WriteLine(message.ToString());
                                return false;
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.Trace.WriteLine(ExceptionManager.BuildMessage(ex));
                            MessageBox.Show("Cannot connect to the specified SQL Report Server. Verify that the SQL Report Server URL is correct and operational.");
                            return false;
                        }
					}
				}
				#endregion

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("The selected database server is not responding or does not meet the requirements for this version of iSupport.");
                System.Diagnostics.Trace.WriteLine(ExceptionManager.BuildMessage(ex));
                return false;
            }
        }

        /// <summary>
        /// Reads the database connection settings from the rep client configuration at
        /// Context.RepClientFilePath; callers check for a null result.
        /// </summary>
        private ConnectionString GetDBConnectionString()
        {
            RepClientWebConfigurationUtil webConfigUtil = new RepClientWebConfigurationUtil(Context.RepClientFilePath);
            return webConfigUtil.CSupportConnectionString;
        }      

        /// <summary>
        /// Loads Web.Config by appending the name directly to RepClientFilePath, so the path must
        /// end with a separator; it returns the inner text of the first matching setting value, or
        /// an empty string when none is found, and a missing file throws.
        /// </summary>
        private string GetReportServerUrl()
        {
            System.Diagnostics.Trace.WriteLine(string.Format("{0} - Entering {1}.{2}",
                DateTime.Now.ToString(),
                System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
                System.Reflection.MethodBase.GetCurrentMethod().Name));

            string reportServer = string.Empty;
            XmlDocument xmlDoc = new XmlDocument();
            string configFilePath = Context.RepClientFilePath + @"Web.Config";

            xmlDoc.Load(configFilePath);
            XmlNode rootNode = xmlDoc.DocumentElement;
            XmlNode repServerNode = rootNode.SelectSingleNode("applicationSettings/Fenvolia.cSupport.Properties.Settings/setting/value");

            if (repServerNode != null)
            {
                reportServer = repServerNode.InnerText;
            }

            return reportServer;
        }

        /// <summary>
        /// Unchecking asks for confirmation; answering No sets Checked back to true, which raises
        /// this handler again with the box checked, so the URL fields end up enabled in both calls.
        /// </summary>
        private void uxCheckBox_InstalSqlReporting_CheckedChanged(object sender, EventArgs e)
        {
            if (this.uxCheckBox_InstalSqlReporting.Checked == false)
            {
                DialogResult result = MessageBox.Show(rm.GetString("EnterDBLoginInstallSRSMessage"), "Install iSupport SQL Server Reporting components",
                                                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                if (result == DialogResult.No)
                {
                    this.uxCheckBox_InstalSqlReporting.Checked = true;
                }
            }
            // Read after the possible revert, so the URL fields follow the final state of the box
            // rather than the click that started the handler.
            bool isChecked = this.uxCheckBox_InstalSqlReporting.Checked;

            this.SQLServerReportingLbl.Enabled = isChecked;
            this.SQLServerReportingURL.Enabled = isChecked;
        }
	}
}

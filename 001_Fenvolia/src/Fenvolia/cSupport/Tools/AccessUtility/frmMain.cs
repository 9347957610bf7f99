/*
 * A settings window for two web configuration files: one read from a desktop folder and one from
 * an EUD folder. It shows their authentication mode and two database connection strings, and
 * writes edits back to those files. It can also create SQL Server logins for directory users
 * picked in a dialog. The load methods fill the controls from a WebConfigurationUtil and its
 * ConnectionString objects. Edits set three dirty flags that enable Apply. ApplyChanges copies the
 * controls back into the connection objects, validates them, saves, reloads and clears the flags.
 * Each load fires change events, so callers must reset the flags afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Web.Configuration;
using System.Windows.Forms;

using Microsoft.Win32;

using Fenvolia.Data.Access;
using Fenvolia.cSupport.ActiveDirectoryObjectPickerDialog;

using SMO = Microsoft.SqlServer.Management.Smo;
using ServerConnection = Microsoft.SqlServer.Management.Common.ServerConnection;

namespace Fenvolia.cSupport.Tools.AccessUtility
{
	/// <summary>
	/// Main window of the utility, laid out on three tabs: Application, Databases and SQL Logins,
	/// with OK, Cancel and Apply below them. Its own Main method creates it, so the form lives for
	/// the whole process, and Cancel and OK end the application.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		#region Private Members

		/// <summary>
		/// Used as the window title and as the caption of every message box the form shows.
		/// </summary>
		private const string APP_NAME = "iSupport Access Utility";
		/// <summary>
		/// Set when either desktop authentication radio button changes. Cleared by form load, by a
		/// browse that has no other pending edit, and by a successful ApplyChanges.
		/// </summary>
		private bool _repAuthMethodChanged;
		/// <summary>
		/// Set by any edit to the database server, name, user or password boxes, by the database
		/// authentication radio buttons, and by the Advanced dialogs. When set, ApplyChanges parses
		/// and validates both connection strings.
		/// </summary>
		private bool _repDBInfoChanged;
		/// <summary>
		/// Set when either EUD authentication radio button changes. It is handled on its own, apart
		/// from the desktop flags, so saving one file does not require changes in the other.
		/// </summary>
		private bool _userAuthMethodChanged;
		/// <summary>
		/// Becomes true only at the end of a successful ApplyChanges and is never cleared.
		/// btnOK_Click reads it.
		/// </summary>
		private bool _changesApplied;
		/// <summary>
		/// The desktop configuration. It is null until LoadRepWebConfigSettings succeeds and is set
		/// back to null when that load finds no file.
		/// </summary>
		private WebConfigurationUtil _repWebConfig;
		/// <summary>
		/// The EUD configuration, loaded lazily through UserWebConfig and replaced on each
		/// successful LoadUserWebConfigSettings.
		/// </summary>
		private WebConfigurationUtil _userWebConfig;
		/// <summary>
		/// The connection strings taken from the desktop configuration. The form edits these
		/// objects in place from the controls and assigns them back to RepWebConfig before saving.
		/// </summary>
		private ConnectionString _cSupportConnection;
		private ConnectionString _cAssetConnection;
		/// <summary>
		/// Advanced dialogs. A new one is created on every click of an Advanced button, and the
		/// ConnectionUpdated handlers read their text back.
		/// </summary>
		private ConnectionProperties _cSupportAdvancedProperties;
		private ConnectionProperties _cAssetAdvancedProperties;
		/// <summary>
		/// Directory entries picked on the SQL Logins tab. Each stays null until a browse returns
		/// exactly one object, and the create-login handlers refuse to run while either entry in
		/// their pair is null.
		/// </summary>
		private System.DirectoryServices.DirectoryEntry _cSupportWebApplicationUser;
		private System.DirectoryServices.DirectoryEntry _cAssetWebApplicationUser;
		private System.DirectoryServices.DirectoryEntry _cSupportServicesUser;
		private System.DirectoryServices.DirectoryEntry _cAssetServicesUser;

		#endregion

		#region Accessors

		public ConnectionString cSupportConnection
		{
			get	{ return _cSupportConnection; }
			set	{ _cSupportConnection = value; }
		}

		public ConnectionString cAssetConnection
		{
			get	{ return _cAssetConnection; }
			set	{ _cAssetConnection = value; }
		}

		public ConnectionProperties CSupportAdvancedForm
		{
			get
			{
				return _cSupportAdvancedProperties;
			}
			set
			{
				_cSupportAdvancedProperties = value;
			}//end - set
		}//end - CSupportAdvancedForm

		public ConnectionProperties CAssetAdvancedForm
		{
			get
			{
				return _cAssetAdvancedProperties;
			}
			set
			{
				_cAssetAdvancedProperties = value;
			}//end - set
		}//end - CAssetAdvancedForm

		/// <summary>
		/// The active WebConfigurationUtil object associated with
		/// representative UI controls
		/// </summary>
		private WebConfigurationUtil RepWebConfig
		{
			// Lazy getter. When no configuration is cached, it loads one from the path currently
			// in the desktop text box. It can still return null when that box is empty or no file
			// is found there, and ApplyChanges tests for that.
			get
			{
				if (_repWebConfig == null)
				{
					this.LoadRepWebConfigSettings(this.txtRepClientPath.Text);
					return _repWebConfig;
				}
				else
					return _repWebConfig;

			}

			set
			{
				_repWebConfig = value;
			}
		}

		/// <summary>
		/// The active WebConfigurationUtil object associated with user
		/// UI controls
		/// </summary>
		private WebConfigurationUtil UserWebConfig
		{
			// Same lazy pattern as RepWebConfig, using the EUD path text box. It stays null if
			// that box is empty or the first load finds no file.
			get
			{
				if (_userWebConfig == null)
				{
					this.LoadUserWebConfigSettings(this.txtEUDFilePath.Text);
					return _userWebConfig;
				}
				else
					return _userWebConfig;
			}
			set
			{
				_userWebConfig = value;
			}
		}

		/// <summary>
		/// The DirectoryEntry object, which represents the web application user in cSupport SQL Prompt.
		/// </summary>
		public System.DirectoryServices.DirectoryEntry cSupportWebApplicationUser
		{
			set { _cSupportWebApplicationUser = value; }
			get { return _cSupportWebApplicationUser; }
		}

		/// <summary>
		/// The DirectoryEntry object, which represents the web application user in cAsset Attachments SQL Prompt.
		/// </summary>
		public System.DirectoryServices.DirectoryEntry cAssetWebApplicationUser
		{
			set { _cAssetWebApplicationUser = value; }
			get { return _cAssetWebApplicationUser; }
		}

		/// <summary>
		/// The DirectoryEntry object, which represents the cSupport Services user in  SQL Prompt.
		/// </summary>
		public System.DirectoryServices.DirectoryEntry cSupportServicesUser
		{
			set { _cSupportServicesUser = value; }
			get { return _cSupportServicesUser; }
		}

		/// <summary>
		/// The DirectoryEntry object, which represents the cAsset Services user in SQL Prompt.
		/// </summary>
		public System.DirectoryServices.DirectoryEntry cAssetServicesUser
		{
			set { _cAssetServicesUser = value; }
			get { return _cAssetServicesUser; }
		}
		#endregion

		#region Controls

		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.TabPage tabApplication;
        private System.Windows.Forms.TabPage tabDatabases;
        private System.Windows.Forms.GroupBox gbxUserOptions;
        private System.Windows.Forms.RadioButton rbUseUserWindowsAuth;
        private System.Windows.Forms.RadioButton rbUseUserBuiltInAuth;
        private System.Windows.Forms.Button btnEUDBrowse;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// The EUD folder path. Leaving this box or browsing reloads the EUD configuration from it,
        /// and ApplyChanges reloads from it after saving.
        /// </summary>
        private System.Windows.Forms.TextBox txtEUDFilePath;
        private System.Windows.Forms.Label lblEUDPath;
        private System.Windows.Forms.GroupBox gbxRepOptions;
        private System.Windows.Forms.Button btnDesktopBrowse;
        private System.Windows.Forms.RadioButton rbUseRepWindowsAuth;
        private System.Windows.Forms.RadioButton rbUsRepBuiltInAuth;
        private System.Windows.Forms.Label lblAuthMethod;
        private System.Windows.Forms.Label lblRepClientPath;
        /// <summary>
        /// The desktop folder path. It feeds RepWebConfig, the browse and leave handlers, and the
        /// reload after a save, so its text must stay in step with the loaded file.
        /// </summary>
        private System.Windows.Forms.TextBox txtRepClientPath;
        private System.Windows.Forms.TextBox txtAssetDBServer;
        private System.Windows.Forms.TextBox txtAssetDBName;
        private System.Windows.Forms.TextBox txtSupportDBServer;
        private System.Windows.Forms.TextBox txtSupportDBName;
        private System.Windows.Forms.Button btnTestAssetDBConnection;
        private System.Windows.Forms.Button btnTestSupportDBConnection;
        private System.Windows.Forms.Label lblAssetDBName;
        private System.Windows.Forms.Label lblAssetDBServer;
        private System.Windows.Forms.Label lblSupportDBName;
        private System.Windows.Forms.Label lblSupportDBServer;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
		private GroupBox gbxAssetDBOptions;
		private GroupBox gbxSupportDBOptions;
		private Button btnSupportAdvanced;
		private Button btnAssetAdvanced;
		private LinkLabel linkLabel1;
		private TabPage tabSqlLogins;
		private GroupBox groupBox1;
		private Label label2;
		/// <summary>
		/// Filled with the support server whenever the support connection is populated, but it can
		/// be edited on its own. The create-login handler connects to the server named here, not to
		/// the one on the Databases tab.
		/// </summary>
		private TextBox uxTextBox_cSupportSQLLoginServer;
		private Label label3;
		private TextBox uxTextBox_cSupportWebApplicationUser;
		private Label label6;
		private TextBox uxTextBox_cSupportServicesUser;
		private Button uxButton_cSupportBrowseWebUser;
		private Button uxButton_cSupportCreateLogin;
		private Button uxButton_cSupportBrowseServicesUser;
		private GroupBox groupBox2;
		private Button uxButton_cAssetBrowseServicesUser;
		private Button uxButton_cAssetBrowseWebUser;
		private Button uxButton_cAssetCreateLogin;
		private Label label4;
		private TextBox uxTextBox_cAssetServicesUser;
		private Label label5;
		private TextBox uxTextBox_cAssetSQLLoginServer;
		private Label label7;
		private TextBox uxTextBox_cAssetWebApplicationUser;
		private RadioButton rbcSupportWinAuth;
		private RadioButton rbcSupportMixedAuth;
		private Label label8;
		private TextBox txtSupportDBPassword;
		private Label lblSupportDBPassword;
		private TextBox txtSupportDBUserName;
		private Label lblSupportDBUserName;
		private TextBox txtAssetDBPassword;
		private Label lblAssetDBPassword;
		private TextBox txtAssetDBUserName;
		private Label lblAssetDBUserName;
		private RadioButton rbcAssetWinAuth;
		private RadioButton rbcAssetMixedAuth;
		private Label label11;
		private Label label9;
		private Label lblSupportDisclaimer;
		private Label lblAssetDisclaimer;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		#endregion

		#region Constructors / Destructor

		/// <summary>
		/// All setup beyond the designer layout happens in frmMain_Load, which runs when the form
		/// is first shown.
		/// </summary>
		public frmMain()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released here. The DirectoryEntry fields and the
			// Advanced dialogs are not disposed by this method.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region InitializeComponent
        /// <summary>
        /// Builds the three tabs and wires every change event to the dirty-flag handlers.
        /// Authentication radio buttons, database fields, Test and Advanced buttons and Apply all
        /// start disabled. The load and populate methods enable them once a configuration file has
        /// been read. Both the Windows and built-in radio pairs start with the built-in choice
        /// checked.
        /// </summary>
        private void InitializeComponent()
        {
			this.tabApplication = new System.Windows.Forms.TabPage();
			this.gbxUserOptions = new System.Windows.Forms.GroupBox();
			this.rbUseUserWindowsAuth = new System.Windows.Forms.RadioButton();
			this.rbUseUserBuiltInAuth = new System.Windows.Forms.RadioButton();
			this.btnEUDBrowse = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.txtEUDFilePath = new System.Windows.Forms.TextBox();
			this.lblEUDPath = new System.Windows.Forms.Label();
			this.gbxRepOptions = new System.Windows.Forms.GroupBox();
			this.btnDesktopBrowse = new System.Windows.Forms.Button();
			this.rbUseRepWindowsAuth = new System.Windows.Forms.RadioButton();
			this.rbUsRepBuiltInAuth = new System.Windows.Forms.RadioButton();
			this.lblAuthMethod = new System.Windows.Forms.Label();
			this.lblRepClientPath = new System.Windows.Forms.Label();
			this.txtRepClientPath = new System.Windows.Forms.TextBox();
			this.tabDatabases = new System.Windows.Forms.TabPage();
			this.label9 = new System.Windows.Forms.Label();
			this.gbxAssetDBOptions = new System.Windows.Forms.GroupBox();
			this.lblAssetDisclaimer = new System.Windows.Forms.Label();
			this.txtAssetDBPassword = new System.Windows.Forms.TextBox();
			this.lblAssetDBPassword = new System.Windows.Forms.Label();
			this.txtAssetDBUserName = new System.Windows.Forms.TextBox();
			this.lblAssetDBUserName = new System.Windows.Forms.Label();
			this.rbcAssetWinAuth = new System.Windows.Forms.RadioButton();
			this.rbcAssetMixedAuth = new System.Windows.Forms.RadioButton();
			this.label11 = new System.Windows.Forms.Label();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.btnAssetAdvanced = new System.Windows.Forms.Button();
			this.btnTestAssetDBConnection = new System.Windows.Forms.Button();
			this.lblAssetDBName = new System.Windows.Forms.Label();
			this.txtAssetDBServer = new System.Windows.Forms.TextBox();
			this.lblAssetDBServer = new System.Windows.Forms.Label();
			this.txtAssetDBName = new System.Windows.Forms.TextBox();
			this.gbxSupportDBOptions = new System.Windows.Forms.GroupBox();
			this.lblSupportDisclaimer = new System.Windows.Forms.Label();
			this.txtSupportDBPassword = new System.Windows.Forms.TextBox();
			this.lblSupportDBPassword = new System.Windows.Forms.Label();
			this.txtSupportDBUserName = new System.Windows.Forms.TextBox();
			this.lblSupportDBUserName = new System.Windows.Forms.Label();
			this.rbcSupportWinAuth = new System.Windows.Forms.RadioButton();
			this.rbcSupportMixedAuth = new System.Windows.Forms.RadioButton();
			this.label8 = new System.Windows.Forms.Label();
			this.btnSupportAdvanced = new System.Windows.Forms.Button();
			this.btnTestSupportDBConnection = new System.Windows.Forms.Button();
			this.lblSupportDBName = new System.Windows.Forms.Label();
			this.txtSupportDBServer = new System.Windows.Forms.TextBox();
			this.lblSupportDBServer = new System.Windows.Forms.Label();
			this.txtSupportDBName = new System.Windows.Forms.TextBox();
			this.tabSqlLogins = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.uxTextBox_cAssetWebApplicationUser = new System.Windows.Forms.TextBox();
			this.uxButton_cAssetBrowseServicesUser = new System.Windows.Forms.Button();
			this.uxButton_cAssetBrowseWebUser = new System.Windows.Forms.Button();
			this.uxButton_cAssetCreateLogin = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.uxTextBox_cAssetServicesUser = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.uxTextBox_cAssetSQLLoginServer = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.uxTextBox_cSupportWebApplicationUser = new System.Windows.Forms.TextBox();
			this.uxButton_cSupportBrowseServicesUser = new System.Windows.Forms.Button();
			this.uxButton_cSupportBrowseWebUser = new System.Windows.Forms.Button();
			this.uxButton_cSupportCreateLogin = new System.Windows.Forms.Button();
			this.label6 = new System.Windows.Forms.Label();
			this.uxTextBox_cSupportServicesUser = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.uxTextBox_cSupportSQLLoginServer = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.btnApply = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			System.Windows.Forms.TabControl tabControl = new System.Windows.Forms.TabControl();
			tabControl.SuspendLayout();
			this.tabApplication.SuspendLayout();
			this.gbxUserOptions.SuspendLayout();
			this.gbxRepOptions.SuspendLayout();
			this.tabDatabases.SuspendLayout();
			this.gbxAssetDBOptions.SuspendLayout();
			this.gbxSupportDBOptions.SuspendLayout();
			this.tabSqlLogins.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
			tabControl.Controls.Add(this.tabApplication);
			tabControl.Controls.Add(this.tabDatabases);
			tabControl.Controls.Add(this.tabSqlLogins);
			tabControl.Location = new System.Drawing.Point(8, 6);
			tabControl.Name = "tabControl";
			tabControl.SelectedIndex = 0;
			tabControl.Size = new System.Drawing.Size(388, 530);
			tabControl.TabIndex = 7;
			// 
			// tabApplication
			// 
			this.tabApplication.BackColor = System.Drawing.SystemColors.Control;
			this.tabApplication.Controls.Add(this.gbxUserOptions);
			this.tabApplication.Controls.Add(this.gbxRepOptions);
			this.tabApplication.Location = new System.Drawing.Point(4, 22);
			this.tabApplication.Name = "tabApplication";
			this.tabApplication.Size = new System.Drawing.Size(380, 504);
			this.tabApplication.TabIndex = 0;
			this.tabApplication.Text = "Application";
			// 
			// gbxUserOptions
			// 
			this.gbxUserOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbxUserOptions.BackColor = System.Drawing.SystemColors.Control;
			this.gbxUserOptions.Controls.Add(this.rbUseUserWindowsAuth);
			this.gbxUserOptions.Controls.Add(this.rbUseUserBuiltInAuth);
			this.gbxUserOptions.Controls.Add(this.btnEUDBrowse);
			this.gbxUserOptions.Controls.Add(this.label1);
			this.gbxUserOptions.Controls.Add(this.txtEUDFilePath);
			this.gbxUserOptions.Controls.Add(this.lblEUDPath);
			this.gbxUserOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbxUserOptions.Location = new System.Drawing.Point(8, 116);
			this.gbxUserOptions.Name = "gbxUserOptions";
			this.gbxUserOptions.Size = new System.Drawing.Size(364, 101);
			this.gbxUserOptions.TabIndex = 8;
			this.gbxUserOptions.TabStop = false;
			this.gbxUserOptions.Text = "iSupport EUD Settings";
			// 
			// rbUseUserWindowsAuth
			// 
			this.rbUseUserWindowsAuth.Enabled = false;
			this.rbUseUserWindowsAuth.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbUseUserWindowsAuth.Location = new System.Drawing.Point(144, 66);
			this.rbUseUserWindowsAuth.Name = "rbUseUserWindowsAuth";
			this.rbUseUserWindowsAuth.Size = new System.Drawing.Size(176, 24);
			this.rbUseUserWindowsAuth.TabIndex = 3;
			this.rbUseUserWindowsAuth.Text = "&Microsoft® Windows-Based";
			this.rbUseUserWindowsAuth.CheckedChanged += new System.EventHandler(this.UserAuthMethod_CheckChanged);
			// 
			// rbUseUserBuiltInAuth
			// 
			this.rbUseUserBuiltInAuth.Checked = true;
			this.rbUseUserBuiltInAuth.Enabled = false;
			this.rbUseUserBuiltInAuth.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbUseUserBuiltInAuth.Location = new System.Drawing.Point(24, 66);
			this.rbUseUserBuiltInAuth.Name = "rbUseUserBuiltInAuth";
			this.rbUseUserBuiltInAuth.Size = new System.Drawing.Size(120, 24);
			this.rbUseUserBuiltInAuth.TabIndex = 2;
			this.rbUseUserBuiltInAuth.TabStop = true;
			this.rbUseUserBuiltInAuth.Text = "iSupport Lo&gin";
			this.rbUseUserBuiltInAuth.CheckedChanged += new System.EventHandler(this.UserAuthMethod_CheckChanged);
			// 
			// btnEUDBrowse
			// 
			this.btnEUDBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnEUDBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnEUDBrowse.Location = new System.Drawing.Point(276, 24);
			this.btnEUDBrowse.Name = "btnEUDBrowse";
			this.btnEUDBrowse.Size = new System.Drawing.Size(75, 23);
			this.btnEUDBrowse.TabIndex = 1;
			this.btnEUDBrowse.Text = "Br&owse";
			this.btnEUDBrowse.Click += new System.EventHandler(this.btnEUDBrowse_Click);
			// 
			// label1
			// 
			this.label1.Enabled = false;
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(16, 47);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(280, 23);
			this.label1.TabIndex = 3;
			this.label1.Text = "Customer Authentication Method for iSupport:";
			// 
			// txtEUDFilePath
			// 
			this.txtEUDFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtEUDFilePath.Location = new System.Drawing.Point(120, 24);
			this.txtEUDFilePath.Name = "txtEUDFilePath";
			this.txtEUDFilePath.Size = new System.Drawing.Size(148, 20);
			this.txtEUDFilePath.TabIndex = 0;
			this.txtEUDFilePath.Leave += new System.EventHandler(this.txtEUDFilePath_Leave);
			// 
			// lblEUDPath
			// 
			this.lblEUDPath.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblEUDPath.Location = new System.Drawing.Point(16, 24);
			this.lblEUDPath.Name = "lblEUDPath";
			this.lblEUDPath.Size = new System.Drawing.Size(80, 23);
			this.lblEUDPath.TabIndex = 0;
			this.lblEUDPath.Text = "&EUD File Path:";
			// 
			// gbxRepOptions
			// 
			this.gbxRepOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbxRepOptions.BackColor = System.Drawing.SystemColors.Control;
			this.gbxRepOptions.Controls.Add(this.btnDesktopBrowse);
			this.gbxRepOptions.Controls.Add(this.rbUseRepWindowsAuth);
			this.gbxRepOptions.Controls.Add(this.rbUsRepBuiltInAuth);
			this.gbxRepOptions.Controls.Add(this.lblAuthMethod);
			this.gbxRepOptions.Controls.Add(this.lblRepClientPath);
			this.gbxRepOptions.Controls.Add(this.txtRepClientPath);
			this.gbxRepOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbxRepOptions.Location = new System.Drawing.Point(8, 8);
			this.gbxRepOptions.Name = "gbxRepOptions";
			this.gbxRepOptions.Size = new System.Drawing.Size(364, 100);
			this.gbxRepOptions.TabIndex = 7;
			this.gbxRepOptions.TabStop = false;
			this.gbxRepOptions.Text = "iSupport Desktop Settings";
			// 
			// btnDesktopBrowse
			// 
			this.btnDesktopBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDesktopBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnDesktopBrowse.Location = new System.Drawing.Point(276, 24);
			this.btnDesktopBrowse.Name = "btnDesktopBrowse";
			this.btnDesktopBrowse.Size = new System.Drawing.Size(75, 23);
			this.btnDesktopBrowse.TabIndex = 2;
			this.btnDesktopBrowse.Text = "B&rowse";
			this.btnDesktopBrowse.Click += new System.EventHandler(this.btnDesktopBrowse_Click);
			// 
			// rbUseRepWindowsAuth
			// 
			this.rbUseRepWindowsAuth.Enabled = false;
			this.rbUseRepWindowsAuth.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbUseRepWindowsAuth.Location = new System.Drawing.Point(144, 66);
			this.rbUseRepWindowsAuth.Name = "rbUseRepWindowsAuth";
			this.rbUseRepWindowsAuth.Size = new System.Drawing.Size(176, 24);
			this.rbUseRepWindowsAuth.TabIndex = 4;
			this.rbUseRepWindowsAuth.Text = "Microsoft® &Windows-Based";
			this.rbUseRepWindowsAuth.CheckedChanged += new System.EventHandler(this.RepAuthMethod_CheckChanged);
			// 
			// rbUsRepBuiltInAuth
			// 
			this.rbUsRepBuiltInAuth.Checked = true;
			this.rbUsRepBuiltInAuth.Enabled = false;
			this.rbUsRepBuiltInAuth.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbUsRepBuiltInAuth.Location = new System.Drawing.Point(24, 66);
			this.rbUsRepBuiltInAuth.Name = "rbUsRepBuiltInAuth";
			this.rbUsRepBuiltInAuth.Size = new System.Drawing.Size(120, 24);
			this.rbUsRepBuiltInAuth.TabIndex = 3;
			this.rbUsRepBuiltInAuth.TabStop = true;
			this.rbUsRepBuiltInAuth.Text = "iSupport &Login";
			this.rbUsRepBuiltInAuth.CheckedChanged += new System.EventHandler(this.RepAuthMethod_CheckChanged);
			// 
			// lblAuthMethod
			// 
			this.lblAuthMethod.Enabled = false;
			this.lblAuthMethod.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblAuthMethod.Location = new System.Drawing.Point(16, 50);
			this.lblAuthMethod.Name = "lblAuthMethod";
			this.lblAuthMethod.Size = new System.Drawing.Size(304, 23);
			this.lblAuthMethod.TabIndex = 3;
			this.lblAuthMethod.Text = "Support Representative Authentication Method for iSupport:";
			// 
			// lblRepClientPath
			// 
			this.lblRepClientPath.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblRepClientPath.Location = new System.Drawing.Point(16, 24);
			this.lblRepClientPath.Name = "lblRepClientPath";
			this.lblRepClientPath.Size = new System.Drawing.Size(100, 23);
			this.lblRepClientPath.TabIndex = 0;
			this.lblRepClientPath.Text = "Desktop File &Path:";
			// 
			// txtRepClientPath
			// 
			this.txtRepClientPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtRepClientPath.Location = new System.Drawing.Point(120, 24);
			this.txtRepClientPath.Name = "txtRepClientPath";
			this.txtRepClientPath.Size = new System.Drawing.Size(148, 20);
			this.txtRepClientPath.TabIndex = 1;
			this.txtRepClientPath.Leave += new System.EventHandler(this.txtRepClientPath_Leave);
			// 
			// tabDatabases
			// 
			this.tabDatabases.BackColor = System.Drawing.SystemColors.Control;
			this.tabDatabases.Controls.Add(this.label9);
			this.tabDatabases.Controls.Add(this.gbxAssetDBOptions);
			this.tabDatabases.Controls.Add(this.gbxSupportDBOptions);
			this.tabDatabases.Location = new System.Drawing.Point(4, 22);
			this.tabDatabases.Name = "tabDatabases";
			this.tabDatabases.Size = new System.Drawing.Size(380, 504);
			this.tabDatabases.TabIndex = 1;
			this.tabDatabases.Text = "Databases";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label9.Location = new System.Drawing.Point(6, 7);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(432, 15);
			this.label9.TabIndex = 24;
			this.label9.Text = "iSupport requires Windows Authentication for SQL server access. ";
			// 
			// gbxAssetDBOptions
			// 
			this.gbxAssetDBOptions.BackColor = System.Drawing.SystemColors.Control;
			this.gbxAssetDBOptions.Controls.Add(this.lblAssetDisclaimer);
			this.gbxAssetDBOptions.Controls.Add(this.txtAssetDBPassword);
			this.gbxAssetDBOptions.Controls.Add(this.lblAssetDBPassword);
			this.gbxAssetDBOptions.Controls.Add(this.txtAssetDBUserName);
			this.gbxAssetDBOptions.Controls.Add(this.lblAssetDBUserName);
			this.gbxAssetDBOptions.Controls.Add(this.rbcAssetWinAuth);
			this.gbxAssetDBOptions.Controls.Add(this.rbcAssetMixedAuth);
			this.gbxAssetDBOptions.Controls.Add(this.label11);
			this.gbxAssetDBOptions.Controls.Add(this.linkLabel1);
			this.gbxAssetDBOptions.Controls.Add(this.btnAssetAdvanced);
			this.gbxAssetDBOptions.Controls.Add(this.btnTestAssetDBConnection);
			this.gbxAssetDBOptions.Controls.Add(this.lblAssetDBName);
			this.gbxAssetDBOptions.Controls.Add(this.txtAssetDBServer);
			this.gbxAssetDBOptions.Controls.Add(this.lblAssetDBServer);
			this.gbxAssetDBOptions.Controls.Add(this.txtAssetDBName);
			this.gbxAssetDBOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbxAssetDBOptions.Location = new System.Drawing.Point(8, 264);
			this.gbxAssetDBOptions.Name = "gbxAssetDBOptions";
			this.gbxAssetDBOptions.Size = new System.Drawing.Size(368, 227);
			this.gbxAssetDBOptions.TabIndex = 23;
			this.gbxAssetDBOptions.TabStop = false;
			this.gbxAssetDBOptions.Text = "Asset Database";
			// 
			// lblAssetDisclaimer
			// 
			this.lblAssetDisclaimer.AutoSize = true;
			this.lblAssetDisclaimer.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblAssetDisclaimer.Location = new System.Drawing.Point(229, 107);
			this.lblAssetDisclaimer.Name = "lblAssetDisclaimer";
			this.lblAssetDisclaimer.Size = new System.Drawing.Size(106, 13);
			this.lblAssetDisclaimer.TabIndex = 36;
			this.lblAssetDisclaimer.Text = "(Versions prior to 6.0)";
			// 
			// txtAssetDBPassword
			// 
			this.txtAssetDBPassword.Location = new System.Drawing.Point(120, 158);
			this.txtAssetDBPassword.Name = "txtAssetDBPassword";
			this.txtAssetDBPassword.PasswordChar = '*';
			this.txtAssetDBPassword.Size = new System.Drawing.Size(240, 20);
			this.txtAssetDBPassword.TabIndex = 6;
			this.txtAssetDBPassword.TextChanged += new System.EventHandler(this.DBInfo_Changed);
			// 
			// lblAssetDBPassword
			// 
			this.lblAssetDBPassword.AutoSize = true;
			this.lblAssetDBPassword.Location = new System.Drawing.Point(28, 161);
			this.lblAssetDBPassword.Name = "lblAssetDBPassword";
			this.lblAssetDBPassword.Size = new System.Drawing.Size(56, 13);
			this.lblAssetDBPassword.TabIndex = 34;
			this.lblAssetDBPassword.Text = "&Password:";
			// 
			// txtAssetDBUserName
			// 
			this.txtAssetDBUserName.Location = new System.Drawing.Point(120, 135);
			this.txtAssetDBUserName.Name = "txtAssetDBUserName";
			this.txtAssetDBUserName.Size = new System.Drawing.Size(240, 20);
			this.txtAssetDBUserName.TabIndex = 5;
			this.txtAssetDBUserName.TextChanged += new System.EventHandler(this.DBInfo_Changed);
			// 
			// lblAssetDBUserName
			// 
			this.lblAssetDBUserName.AutoSize = true;
			this.lblAssetDBUserName.Location = new System.Drawing.Point(28, 138);
			this.lblAssetDBUserName.Name = "lblAssetDBUserName";
			this.lblAssetDBUserName.Size = new System.Drawing.Size(63, 13);
			this.lblAssetDBUserName.TabIndex = 32;
			this.lblAssetDBUserName.Text = "&User Name:";
			// 
			// rbcAssetWinAuth
			// 
			this.rbcAssetWinAuth.AutoSize = true;
			this.rbcAssetWinAuth.Checked = true;
			this.rbcAssetWinAuth.Location = new System.Drawing.Point(29, 90);
			this.rbcAssetWinAuth.Name = "rbcAssetWinAuth";
			this.rbcAssetWinAuth.Size = new System.Drawing.Size(140, 17);
			this.rbcAssetWinAuth.TabIndex = 3;
			this.rbcAssetWinAuth.TabStop = true;
			this.rbcAssetWinAuth.Text = "&Windows Authentication";
			this.rbcAssetWinAuth.UseVisualStyleBackColor = true;
			this.rbcAssetWinAuth.CheckedChanged += new System.EventHandler(this.AssetDBAuthMethod_CheckedChanged);
			// 
			// rbcAssetMixedAuth
			// 
			this.rbcAssetMixedAuth.AutoSize = true;
			this.rbcAssetMixedAuth.Location = new System.Drawing.Point(185, 90);
			this.rbcAssetMixedAuth.Name = "rbcAssetMixedAuth";
			this.rbcAssetMixedAuth.Size = new System.Drawing.Size(151, 17);
			this.rbcAssetMixedAuth.TabIndex = 4;
			this.rbcAssetMixedAuth.Text = "&SQL Server Authentication";
			this.rbcAssetMixedAuth.UseVisualStyleBackColor = true;
			this.rbcAssetMixedAuth.CheckedChanged += new System.EventHandler(this.AssetDBAuthMethod_CheckedChanged);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(13, 70);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(78, 13);
			this.label11.TabIndex = 29;
			this.label11.Text = "&Authentication:";
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(6, 182);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(0, 13);
			this.linkLabel1.TabIndex = 28;
			// 
			// btnAssetAdvanced
			// 
			this.btnAssetAdvanced.Enabled = false;
			this.btnAssetAdvanced.Location = new System.Drawing.Point(289, 195);
			this.btnAssetAdvanced.Name = "btnAssetAdvanced";
			this.btnAssetAdvanced.Size = new System.Drawing.Size(71, 23);
			this.btnAssetAdvanced.TabIndex = 100;
			this.btnAssetAdvanced.TabStop = false;
			this.btnAssetAdvanced.Text = "Advanced";
			this.btnAssetAdvanced.UseVisualStyleBackColor = true;
			this.btnAssetAdvanced.Click += new System.EventHandler(this.btnAssetAdvanced_Click);
			// 
			// btnTestAssetDBConnection
			// 
			this.btnTestAssetDBConnection.Enabled = false;
			this.btnTestAssetDBConnection.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnTestAssetDBConnection.Location = new System.Drawing.Point(129, 195);
			this.btnTestAssetDBConnection.Name = "btnTestAssetDBConnection";
			this.btnTestAssetDBConnection.Size = new System.Drawing.Size(96, 23);
			this.btnTestAssetDBConnection.TabIndex = 7;
			this.btnTestAssetDBConnection.Text = "Te&st Connection";
			this.btnTestAssetDBConnection.Click += new System.EventHandler(this.btnTestAssetDBConnection_Click);
			// 
			// lblAssetDBName
			// 
			this.lblAssetDBName.Enabled = false;
			this.lblAssetDBName.Location = new System.Drawing.Point(13, 48);
			this.lblAssetDBName.Name = "lblAssetDBName";
			this.lblAssetDBName.Size = new System.Drawing.Size(100, 23);
			this.lblAssetDBName.TabIndex = 21;
			this.lblAssetDBName.Text = "&Database:";
			// 
			// txtAssetDBServer
			// 
			this.txtAssetDBServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtAssetDBServer.Enabled = false;
			this.txtAssetDBServer.Location = new System.Drawing.Point(120, 24);
			this.txtAssetDBServer.Name = "txtAssetDBServer";
			this.txtAssetDBServer.Size = new System.Drawing.Size(240, 20);
			this.txtAssetDBServer.TabIndex = 1;
			this.txtAssetDBServer.TextChanged += new System.EventHandler(this.DBInfo_Changed);
			// 
			// lblAssetDBServer
			// 
			this.lblAssetDBServer.Enabled = false;
			this.lblAssetDBServer.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblAssetDBServer.Location = new System.Drawing.Point(16, 24);
			this.lblAssetDBServer.Name = "lblAssetDBServer";
			this.lblAssetDBServer.Size = new System.Drawing.Size(100, 23);
			this.lblAssetDBServer.TabIndex = 14;
			this.lblAssetDBServer.Text = "Database &Server:";
			// 
			// txtAssetDBName
			// 
			this.txtAssetDBName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtAssetDBName.Enabled = false;
			this.txtAssetDBName.Location = new System.Drawing.Point(120, 48);
			this.txtAssetDBName.Name = "txtAssetDBName";
			this.txtAssetDBName.Size = new System.Drawing.Size(240, 20);
			this.txtAssetDBName.TabIndex = 2;
			this.txtAssetDBName.TextChanged += new System.EventHandler(this.DBInfo_Changed);
			// 
			// gbxSupportDBOptions
			// 
			this.gbxSupportDBOptions.BackColor = System.Drawing.SystemColors.Control;
			this.gbxSupportDBOptions.Controls.Add(this.lblSupportDisclaimer);
			this.gbxSupportDBOptions.Controls.Add(this.txtSupportDBPassword);
			this.gbxSupportDBOptions.Controls.Add(this.lblSupportDBPassword);
			this.gbxSupportDBOptions.Controls.Add(this.txtSupportDBUserName);
			this.gbxSupportDBOptions.Controls.Add(this.lblSupportDBUserName);
			this.gbxSupportDBOptions.Controls.Add(this.rbcSupportWinAuth);
			this.gbxSupportDBOptions.Controls.Add(this.rbcSupportMixedAuth);
			this.gbxSupportDBOptions.Controls.Add(this.label8);
			this.gbxSupportDBOptions.Controls.Add(this.btnSupportAdvanced);
			this.gbxSupportDBOptions.Controls.Add(this.btnTestSupportDBConnection);
			this.gbxSupportDBOptions.Controls.Add(this.lblSupportDBName);
			this.gbxSupportDBOptions.Controls.Add(this.txtSupportDBServer);
			this.gbxSupportDBOptions.Controls.Add(this.lblSupportDBServer);
			this.gbxSupportDBOptions.Controls.Add(this.txtSupportDBName);
			this.gbxSupportDBOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbxSupportDBOptions.Location = new System.Drawing.Point(8, 30);
			this.gbxSupportDBOptions.Name = "gbxSupportDBOptions";
			this.gbxSupportDBOptions.Size = new System.Drawing.Size(368, 220);
			this.gbxSupportDBOptions.TabIndex = 22;
			this.gbxSupportDBOptions.TabStop = false;
			this.gbxSupportDBOptions.Text = "iSupport Database";
			// 
			// lblSupportDisclaimer
			// 
			this.lblSupportDisclaimer.AutoSize = true;
			this.lblSupportDisclaimer.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSupportDisclaimer.Location = new System.Drawing.Point(229, 110);
			this.lblSupportDisclaimer.Name = "lblSupportDisclaimer";
			this.lblSupportDisclaimer.Size = new System.Drawing.Size(106, 13);
			this.lblSupportDisclaimer.TabIndex = 29;
			this.lblSupportDisclaimer.Text = "(Versions prior to 6.0)";
			// 
			// txtSupportDBPassword
			// 
			this.txtSupportDBPassword.Location = new System.Drawing.Point(120, 157);
			this.txtSupportDBPassword.Name = "txtSupportDBPassword";
			this.txtSupportDBPassword.PasswordChar = '*';
			this.txtSupportDBPassword.Size = new System.Drawing.Size(240, 20);
			this.txtSupportDBPassword.TabIndex = 6;
			this.txtSupportDBPassword.TextChanged += new System.EventHandler(this.DBInfo_Changed);
			// 
			// lblSupportDBPassword
			// 
			this.lblSupportDBPassword.AutoSize = true;
			this.lblSupportDBPassword.Location = new System.Drawing.Point(28, 157);
			this.lblSupportDBPassword.Name = "lblSupportDBPassword";
			this.lblSupportDBPassword.Size = new System.Drawing.Size(56, 13);
			this.lblSupportDBPassword.TabIndex = 27;
			this.lblSupportDBPassword.Text = "&Password:";
			// 
			// txtSupportDBUserName
			// 
			this.txtSupportDBUserName.Location = new System.Drawing.Point(120, 134);
			this.txtSupportDBUserName.Name = "txtSupportDBUserName";
			this.txtSupportDBUserName.Size = new System.Drawing.Size(240, 20);
			this.txtSupportDBUserName.TabIndex = 5;
			this.txtSupportDBUserName.TextChanged += new System.EventHandler(this.DBInfo_Changed);
			// 
			// lblSupportDBUserName
			// 
			this.lblSupportDBUserName.AutoSize = true;
			this.lblSupportDBUserName.Location = new System.Drawing.Point(28, 134);
			this.lblSupportDBUserName.Name = "lblSupportDBUserName";
			this.lblSupportDBUserName.Size = new System.Drawing.Size(63, 13);
			this.lblSupportDBUserName.TabIndex = 25;
			this.lblSupportDBUserName.Text = "&User Name:";
			// 
			// rbcSupportWinAuth
			// 
			this.rbcSupportWinAuth.AutoSize = true;
			this.rbcSupportWinAuth.Checked = true;
			this.rbcSupportWinAuth.Location = new System.Drawing.Point(29, 93);
			this.rbcSupportWinAuth.Name = "rbcSupportWinAuth";
			this.rbcSupportWinAuth.Size = new System.Drawing.Size(140, 17);
			this.rbcSupportWinAuth.TabIndex = 3;
			this.rbcSupportWinAuth.TabStop = true;
			this.rbcSupportWinAuth.Text = "&Windows Authentication";
			this.rbcSupportWinAuth.UseVisualStyleBackColor = true;
			this.rbcSupportWinAuth.CheckedChanged += new System.EventHandler(this.SupportDBAuthMethod_CheckedChanged);
			// 
			// rbcSupportMixedAuth
			// 
			this.rbcSupportMixedAuth.AutoSize = true;
			this.rbcSupportMixedAuth.Location = new System.Drawing.Point(185, 93);
			this.rbcSupportMixedAuth.Name = "rbcSupportMixedAuth";
			this.rbcSupportMixedAuth.Size = new System.Drawing.Size(151, 17);
			this.rbcSupportMixedAuth.TabIndex = 4;
			this.rbcSupportMixedAuth.Text = "&SQL Server Authentication";
			this.rbcSupportMixedAuth.UseVisualStyleBackColor = true;
			this.rbcSupportMixedAuth.CheckedChanged += new System.EventHandler(this.SupportDBAuthMethod_CheckedChanged);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(13, 71);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(78, 13);
			this.label8.TabIndex = 22;
			this.label8.Text = "&Authentication:";
			// 
			// btnSupportAdvanced
			// 
			this.btnSupportAdvanced.Enabled = false;
			this.btnSupportAdvanced.Location = new System.Drawing.Point(285, 189);
			this.btnSupportAdvanced.Name = "btnSupportAdvanced";
			this.btnSupportAdvanced.Size = new System.Drawing.Size(75, 23);
			this.btnSupportAdvanced.TabIndex = 100;
			this.btnSupportAdvanced.TabStop = false;
			this.btnSupportAdvanced.Text = "Advanced";
			this.btnSupportAdvanced.UseVisualStyleBackColor = true;
			this.btnSupportAdvanced.Click += new System.EventHandler(this.btnSupportAdvanced_Click);
			// 
			// btnTestSupportDBConnection
			// 
			this.btnTestSupportDBConnection.Enabled = false;
			this.btnTestSupportDBConnection.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnTestSupportDBConnection.Location = new System.Drawing.Point(129, 189);
			this.btnTestSupportDBConnection.Name = "btnTestSupportDBConnection";
			this.btnTestSupportDBConnection.Size = new System.Drawing.Size(96, 23);
			this.btnTestSupportDBConnection.TabIndex = 7;
			this.btnTestSupportDBConnection.Text = "&Test Connection";
			this.btnTestSupportDBConnection.Click += new System.EventHandler(this.btnTestSupportDBConnection_Click);
			// 
			// lblSupportDBName
			// 
			this.lblSupportDBName.Enabled = false;
			this.lblSupportDBName.Location = new System.Drawing.Point(13, 48);
			this.lblSupportDBName.Name = "lblSupportDBName";
			this.lblSupportDBName.Size = new System.Drawing.Size(100, 23);
			this.lblSupportDBName.TabIndex = 21;
			this.lblSupportDBName.Text = "&Database:";
			// 
			// txtSupportDBServer
			// 
			this.txtSupportDBServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtSupportDBServer.Enabled = false;
			this.txtSupportDBServer.Location = new System.Drawing.Point(120, 24);
			this.txtSupportDBServer.Name = "txtSupportDBServer";
			this.txtSupportDBServer.Size = new System.Drawing.Size(240, 20);
			this.txtSupportDBServer.TabIndex = 1;
			this.txtSupportDBServer.TextChanged += new System.EventHandler(this.DBInfo_Changed);
			// 
			// lblSupportDBServer
			// 
			this.lblSupportDBServer.Enabled = false;
			this.lblSupportDBServer.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblSupportDBServer.Location = new System.Drawing.Point(15, 24);
			this.lblSupportDBServer.Name = "lblSupportDBServer";
			this.lblSupportDBServer.Size = new System.Drawing.Size(100, 23);
			this.lblSupportDBServer.TabIndex = 14;
			this.lblSupportDBServer.Text = "Database &Server:";
			// 
			// txtSupportDBName
			// 
			this.txtSupportDBName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtSupportDBName.Enabled = false;
			this.txtSupportDBName.Location = new System.Drawing.Point(120, 48);
			this.txtSupportDBName.Name = "txtSupportDBName";
			this.txtSupportDBName.Size = new System.Drawing.Size(240, 20);
			this.txtSupportDBName.TabIndex = 2;
			this.txtSupportDBName.TextChanged += new System.EventHandler(this.DBInfo_Changed);
			// 
			// tabSqlLogins
			// 
			this.tabSqlLogins.BackColor = System.Drawing.SystemColors.Control;
			this.tabSqlLogins.Controls.Add(this.groupBox2);
			this.tabSqlLogins.Controls.Add(this.groupBox1);
			this.tabSqlLogins.Location = new System.Drawing.Point(4, 22);
			this.tabSqlLogins.Name = "tabSqlLogins";
			this.tabSqlLogins.Padding = new System.Windows.Forms.Padding(3);
			this.tabSqlLogins.Size = new System.Drawing.Size(380, 504);
			this.tabSqlLogins.TabIndex = 2;
			this.tabSqlLogins.Text = "SQL Logins";
			// 
			// groupBox2
			// 
			this.groupBox2.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox2.Controls.Add(this.uxTextBox_cAssetWebApplicationUser);
			this.groupBox2.Controls.Add(this.uxButton_cAssetBrowseServicesUser);
			this.groupBox2.Controls.Add(this.uxButton_cAssetBrowseWebUser);
			this.groupBox2.Controls.Add(this.uxButton_cAssetCreateLogin);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.uxTextBox_cAssetServicesUser);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.uxTextBox_cAssetSQLLoginServer);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox2.Location = new System.Drawing.Point(8, 145);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(368, 131);
			this.groupBox2.TabIndex = 24;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Asset Database";
			// 
			// uxTextBox_cAssetWebApplicationUser
			// 
			this.uxTextBox_cAssetWebApplicationUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.uxTextBox_cAssetWebApplicationUser.Location = new System.Drawing.Point(135, 48);
			this.uxTextBox_cAssetWebApplicationUser.Name = "uxTextBox_cAssetWebApplicationUser";
			this.uxTextBox_cAssetWebApplicationUser.ReadOnly = true;
			this.uxTextBox_cAssetWebApplicationUser.Size = new System.Drawing.Size(160, 20);
			this.uxTextBox_cAssetWebApplicationUser.TabIndex = 2;
			// 
			// uxButton_cAssetBrowseServicesUser
			// 
			this.uxButton_cAssetBrowseServicesUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.uxButton_cAssetBrowseServicesUser.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.uxButton_cAssetBrowseServicesUser.Location = new System.Drawing.Point(300, 71);
			this.uxButton_cAssetBrowseServicesUser.Name = "uxButton_cAssetBrowseServicesUser";
			this.uxButton_cAssetBrowseServicesUser.Size = new System.Drawing.Size(60, 23);
			this.uxButton_cAssetBrowseServicesUser.TabIndex = 5;
			this.uxButton_cAssetBrowseServicesUser.Text = "Browse";
			this.uxButton_cAssetBrowseServicesUser.Click += new System.EventHandler(this.uxButton_cAssetBrowseServicesUser_Click);
			// 
			// uxButton_cAssetBrowseWebUser
			// 
			this.uxButton_cAssetBrowseWebUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.uxButton_cAssetBrowseWebUser.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.uxButton_cAssetBrowseWebUser.Location = new System.Drawing.Point(300, 46);
			this.uxButton_cAssetBrowseWebUser.Name = "uxButton_cAssetBrowseWebUser";
			this.uxButton_cAssetBrowseWebUser.Size = new System.Drawing.Size(60, 23);
			this.uxButton_cAssetBrowseWebUser.TabIndex = 3;
			this.uxButton_cAssetBrowseWebUser.Text = "Browse";
			this.uxButton_cAssetBrowseWebUser.Click += new System.EventHandler(this.uxButton_cAssetBrowseWebUser_Click);
			// 
			// uxButton_cAssetCreateLogin
			// 
			this.uxButton_cAssetCreateLogin.Location = new System.Drawing.Point(277, 100);
			this.uxButton_cAssetCreateLogin.Name = "uxButton_cAssetCreateLogin";
			this.uxButton_cAssetCreateLogin.Size = new System.Drawing.Size(83, 23);
			this.uxButton_cAssetCreateLogin.TabIndex = 6;
			this.uxButton_cAssetCreateLogin.Text = "Create Login";
			this.uxButton_cAssetCreateLogin.UseVisualStyleBackColor = true;
			this.uxButton_cAssetCreateLogin.Click += new System.EventHandler(this.uxButton_cAssetCreateLogin_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 74);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(113, 23);
			this.label4.TabIndex = 23;
			this.label4.Text = "Services User:";
			// 
			// uxTextBox_cAssetServicesUser
			// 
			this.uxTextBox_cAssetServicesUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.uxTextBox_cAssetServicesUser.Location = new System.Drawing.Point(135, 74);
			this.uxTextBox_cAssetServicesUser.Name = "uxTextBox_cAssetServicesUser";
			this.uxTextBox_cAssetServicesUser.ReadOnly = true;
			this.uxTextBox_cAssetServicesUser.Size = new System.Drawing.Size(160, 20);
			this.uxTextBox_cAssetServicesUser.TabIndex = 4;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 48);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(124, 23);
			this.label5.TabIndex = 21;
			this.label5.Text = "Web Application User:";
			// 
			// uxTextBox_cAssetSQLLoginServer
			// 
			this.uxTextBox_cAssetSQLLoginServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.uxTextBox_cAssetSQLLoginServer.Location = new System.Drawing.Point(135, 24);
			this.uxTextBox_cAssetSQLLoginServer.Name = "uxTextBox_cAssetSQLLoginServer";
			this.uxTextBox_cAssetSQLLoginServer.Size = new System.Drawing.Size(225, 20);
			this.uxTextBox_cAssetSQLLoginServer.TabIndex = 1;
			// 
			// label7
			// 
			this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label7.Location = new System.Drawing.Point(16, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(100, 23);
			this.label7.TabIndex = 14;
			this.label7.Text = "Database Server:";
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox1.Controls.Add(this.uxTextBox_cSupportWebApplicationUser);
			this.groupBox1.Controls.Add(this.uxButton_cSupportBrowseServicesUser);
			this.groupBox1.Controls.Add(this.uxButton_cSupportBrowseWebUser);
			this.groupBox1.Controls.Add(this.uxButton_cSupportCreateLogin);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.uxTextBox_cSupportServicesUser);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.uxTextBox_cSupportSQLLoginServer);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(368, 131);
			this.groupBox1.TabIndex = 23;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "iSupport Database";
			// 
			// uxTextBox_cSupportWebApplicationUser
			// 
			this.uxTextBox_cSupportWebApplicationUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.uxTextBox_cSupportWebApplicationUser.Location = new System.Drawing.Point(135, 48);
			this.uxTextBox_cSupportWebApplicationUser.Name = "uxTextBox_cSupportWebApplicationUser";
			this.uxTextBox_cSupportWebApplicationUser.ReadOnly = true;
			this.uxTextBox_cSupportWebApplicationUser.Size = new System.Drawing.Size(160, 20);
			this.uxTextBox_cSupportWebApplicationUser.TabIndex = 2;
			// 
			// uxButton_cSupportBrowseServicesUser
			// 
			this.uxButton_cSupportBrowseServicesUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.uxButton_cSupportBrowseServicesUser.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.uxButton_cSupportBrowseServicesUser.Location = new System.Drawing.Point(300, 71);
			this.uxButton_cSupportBrowseServicesUser.Name = "uxButton_cSupportBrowseServicesUser";
			this.uxButton_cSupportBrowseServicesUser.Size = new System.Drawing.Size(60, 23);
			this.uxButton_cSupportBrowseServicesUser.TabIndex = 5;
			this.uxButton_cSupportBrowseServicesUser.Text = "Browse";
			this.uxButton_cSupportBrowseServicesUser.Click += new System.EventHandler(this.uxButton_cSupportBrowseServicesUser_Click);
			// 
			// uxButton_cSupportBrowseWebUser
			// 
			this.uxButton_cSupportBrowseWebUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.uxButton_cSupportBrowseWebUser.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.uxButton_cSupportBrowseWebUser.Location = new System.Drawing.Point(300, 46);
			this.uxButton_cSupportBrowseWebUser.Name = "uxButton_cSupportBrowseWebUser";
			this.uxButton_cSupportBrowseWebUser.Size = new System.Drawing.Size(60, 23);
			this.uxButton_cSupportBrowseWebUser.TabIndex = 3;
			this.uxButton_cSupportBrowseWebUser.Text = "Browse";
			this.uxButton_cSupportBrowseWebUser.Click += new System.EventHandler(this.uxButton_cSupportBrowseWebUser_Click);
			// 
			// uxButton_cSupportCreateLogin
			// 
			this.uxButton_cSupportCreateLogin.Location = new System.Drawing.Point(277, 100);
			this.uxButton_cSupportCreateLogin.Name = "uxButton_cSupportCreateLogin";
			this.uxButton_cSupportCreateLogin.Size = new System.Drawing.Size(83, 23);
			this.uxButton_cSupportCreateLogin.TabIndex = 6;
			this.uxButton_cSupportCreateLogin.Text = "Create Login";
			this.uxButton_cSupportCreateLogin.UseVisualStyleBackColor = true;
			this.uxButton_cSupportCreateLogin.Click += new System.EventHandler(this.uxButton_cSupportCreateLogin_Click);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 74);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(113, 23);
			this.label6.TabIndex = 23;
			this.label6.Text = "Services User:";
			// 
			// uxTextBox_cSupportServicesUser
			// 
			this.uxTextBox_cSupportServicesUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.uxTextBox_cSupportServicesUser.Location = new System.Drawing.Point(135, 74);
			this.uxTextBox_cSupportServicesUser.Name = "uxTextBox_cSupportServicesUser";
			this.uxTextBox_cSupportServicesUser.ReadOnly = true;
			this.uxTextBox_cSupportServicesUser.Size = new System.Drawing.Size(160, 20);
			this.uxTextBox_cSupportServicesUser.TabIndex = 4;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(124, 23);
			this.label2.TabIndex = 21;
			this.label2.Text = "Web Application User:";
			// 
			// uxTextBox_cSupportSQLLoginServer
			// 
			this.uxTextBox_cSupportSQLLoginServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.uxTextBox_cSupportSQLLoginServer.Location = new System.Drawing.Point(135, 24);
			this.uxTextBox_cSupportSQLLoginServer.Name = "uxTextBox_cSupportSQLLoginServer";
			this.uxTextBox_cSupportSQLLoginServer.Size = new System.Drawing.Size(225, 20);
			this.uxTextBox_cSupportSQLLoginServer.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(16, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 23);
			this.label3.TabIndex = 14;
			this.label3.Text = "Database Server:";
			// 
			// folderBrowserDialog
			// 
			this.folderBrowserDialog.ShowNewFolderButton = false;
			// 
			// btnApply
			// 
			this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
			this.btnApply.Enabled = false;
			this.btnApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnApply.Location = new System.Drawing.Point(321, 542);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(75, 23);
			this.btnApply.TabIndex = 11;
			this.btnApply.Text = "&Apply";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(241, 542);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 10;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(161, 542);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 9;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(408, 577);
			this.Controls.Add(tabControl);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "frmMain";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Load += new System.EventHandler(this.frmMain_Load);
			tabControl.ResumeLayout(false);
			this.tabApplication.ResumeLayout(false);
			this.gbxUserOptions.ResumeLayout(false);
			this.gbxUserOptions.PerformLayout();
			this.gbxRepOptions.ResumeLayout(false);
			this.gbxRepOptions.PerformLayout();
			this.tabDatabases.ResumeLayout(false);
			this.tabDatabases.PerformLayout();
			this.gbxAssetDBOptions.ResumeLayout(false);
			this.gbxAssetDBOptions.PerformLayout();
			this.gbxSupportDBOptions.ResumeLayout(false);
			this.gbxSupportDBOptions.PerformLayout();
			this.tabSqlLogins.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

        }
		#endregion

		#region Event Handlers

		/// <summary>
		/// The main executable.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Visual styles have to be enabled before the first window is created, so this call
			// comes before Application.Run.
			Application.EnableVisualStyles();
            Application.Run(new frmMain());
		}

		/// <summary>
		/// Gets the location of the representative server application for
		/// use in the interface.
		/// </summary>
		private void btnDesktopBrowse_Click(object sender, System.EventArgs e)
		{
			// The same folder dialog serves both browse buttons, so the description is reset on
			// every click.
			folderBrowserDialog.Description = "Select the file path in which the iSupport Desktop is installed.";

			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				// The database fields are cleared first, so the newly loaded file's values are not
				// mixed with the old ones. Clearing fires DBInfo_Changed, and the flag reset below
				// undoes that.
				this.txtSupportDBName.Text = "";
				this.txtSupportDBPassword.Text = "";
				this.txtSupportDBServer.Text = "";
				this.txtSupportDBUserName.Text = "";

				this.txtAssetDBName.Text = "";
				this.txtAssetDBPassword.Text = "";
				this.txtAssetDBServer.Text = "";
				this.txtAssetDBUserName.Text = "";

				txtRepClientPath.Text = folderBrowserDialog.SelectedPath;
				// A missing Web.config shows a message and leaves the cleared fields empty.
				this.LoadRepWebConfigSettings(this.txtRepClientPath.Text);
			}

			// This runs whether or not the dialog was confirmed. The desktop flags are discarded,
			// and Apply is disabled only when no EUD edit is still pending.
			if (!_userAuthMethodChanged)
			{
				_repAuthMethodChanged = false;
				_repDBInfoChanged = false;
				btnApply.Enabled = false;
			}
		}

		/// <summary>
		/// Gets the location of the End User Server web application (if any) for
		/// use in the interface.
		/// </summary>
		private void btnEUDBrowse_Click(object sender, System.EventArgs e)
		{
			// Unlike the desktop browse, this leaves the database fields alone, because the EUD
			// configuration only supplies an authentication mode.
			folderBrowserDialog.Description = "Select the file path in which the iSupport End User Desktop is installed.";
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				txtEUDFilePath.Text = folderBrowserDialog.SelectedPath;
				this.LoadUserWebConfigSettings(this.txtEUDFilePath.Text);
			}

			// Apply stays enabled if desktop edits are still pending.
			if (!_repAuthMethodChanged && !_repDBInfoChanged)
			{
				_userAuthMethodChanged = false;
				btnApply.Enabled = false;
			}
		}

		/// <summary>
		/// Handles form initialization.
		/// </summary>
		private void frmMain_Load(object sender, System.EventArgs e)
		{
			// The product folders are found first. Each configuration is loaded only when a path
			// for it was found.
			this.Text = APP_NAME;

			string repWebPath;
			string euWebPath;

			// LoadFilePaths also writes both text boxes, so the out values and the text boxes
			// agree afterwards.
			this.LoadFilePaths(out repWebPath, out euWebPath);
			if (!string.IsNullOrEmpty(repWebPath))
				this.LoadRepWebConfigSettings(repWebPath);

			if (!string.IsNullOrEmpty(euWebPath))
				this.LoadUserWebConfigSettings(euWebPath);

			// Loading checks radio buttons and fills text boxes, which fires the handlers that set
			// these flags. Resetting them here makes the form start with nothing to apply.
			_repAuthMethodChanged = false;
			_repDBInfoChanged = false;
			_userAuthMethodChanged = false;
			btnApply.Enabled = false;
		}

		/// <summary>
		/// Exits the application in response to the Cancel button.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Ends the process without saving. Applied changes were already written to disk, and
			// any edits not yet applied are dropped.
			Application.Exit();
		}

		/// <summary>
		/// Applies changes made to the form in response to the 
		/// click of the Apply Button.
		/// </summary>
		private void btnApply_Click(object sender, System.EventArgs e)
		{
			this.ApplyChanges();
		}

		/// <summary>
		/// Handles the check changed event of the radio buttons pertaining to
		/// representative authentication methods.
		/// </summary>
		private void RepAuthMethod_CheckChanged(object sender, System.EventArgs e)
		{
			// Both buttons in a pair raise CheckedChanged on one click, one being unchecked and
			// one checked, so this runs twice. Setting the flag is idempotent, so that is
			// harmless.
			this.btnApply.Enabled = true;
			_repAuthMethodChanged = true;
		}

		/// <summary>
		/// Handles the check changed event of the radio buttons pertaining to
		/// user authentication methods.
		/// </summary>
		private void UserAuthMethod_CheckChanged(object sender, System.EventArgs e)
		{
			// Only marks the edit. The EUD file is written in ApplyChanges.
			this.btnApply.Enabled = true;
			_userAuthMethodChanged = true;
		}

		/// <summary>
		/// Handles the change event for those controls that allow the representative to
		/// modify the connection string.
		/// </summary>
		private void DBInfo_Changed(object sender, System.EventArgs e)
		{
			// Shared by every database text box, so typing a single character is enough to enable
			// Apply.
			this.btnApply.Enabled = true;
			_repDBInfoChanged = true;
		}

		/// <summary>
		/// Exits the application in response to the OK button.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// _changesApplied is never reset, so after one successful apply OK calls ApplyChanges
			// again only when edits are pending. If ApplyChanges returns false, for example because a
			// failed connection was declined, the form stays open.
			if ((!_changesApplied || _repAuthMethodChanged || _repDBInfoChanged || _userAuthMethodChanged) && !this.ApplyChanges())
				return;
			else
				Application.Exit();
		}

		/// <summary>
		/// Handles the leave event for the txtRepClientPath to refresh UI items
		/// with the Web.Config information associated with the specified path.
		/// </summary>
		private void txtRepClientPath_Leave(object sender, System.EventArgs e)
		{
			// Reloads only when no desktop edits are pending, so typed connection values are not
			// overwritten just because focus left the path box.
			if (!_repAuthMethodChanged && !_repDBInfoChanged && !this.txtRepClientPath.Text.Trim().Equals(""))
				LoadRepWebConfigSettings(this.txtRepClientPath.Text);
		}

		/// <summary>
		/// Handles the leave event for the txtEUDFilePath to refresh UI items
		/// with the Web.Config information associated with the specified path.
		/// </summary>
		private void txtEUDFilePath_Leave(object sender, System.EventArgs e)
		{
			// Same guard as the desktop path, but only the EUD authentication flag is checked.
			if (!_userAuthMethodChanged && !this.txtEUDFilePath.Text.Trim().Equals(""))
				LoadUserWebConfigSettings(this.txtEUDFilePath.Text);
		}

		#endregion

		#region Form State Methods

		/// <summary>
		/// Attempts to determine the web site paths based on locally stored
		/// utility information.
		/// <param name="repPath">(Out) The logical file path of the representative
		/// web site.</param>
		/// <param name="userPath">(Out) The logical file path of the user
		/// web site.</param>
		/// </summary>
		private void LoadFilePaths(out string repPath, out string userPath)
		{
			// Gives the desktop path box focus, so its Leave handler can run when the user moves
			// on.
			this.txtRepClientPath.Focus();
			// The search starts one level above the executable's folder. For an executable in
			// <root>\Tools, the folders searched are those directly under <root>.
			FileInfo appInfo = new FileInfo(Application.ExecutablePath);
			DirectoryInfo dir = appInfo.Directory;
			DirectoryInfo parentDir = dir.Parent;

			// First, determine if the utility is within the product's folder
			// structure.  If so, it will be pointed toward those directories by
			// default.
			if (parentDir != null)
				dir = parentDir;

			// Only the first folder matching the wildcard is used. Folders are matched by name
			// prefix, so any folder whose name starts with UserClient qualifies.
			DirectoryInfo[] cdir = dir.GetDirectories("UserClient*");
			if (cdir.Length > 0)
				this.txtEUDFilePath.Text = cdir[0].FullName;

			// When no RepClient* folder exists, the desktop path falls back to a string value read
			// from the local machine registry.
			cdir = dir.GetDirectories("RepClient*");
			if (cdir.Length > 0)
				this.txtRepClientPath.Text = cdir[0].FullName;
			else
			{
				RegistryKey key = Registry.LocalMachine;
				try
				{
					RegistryKey subkey = key.OpenSubKey("Software\\FENVOLIA Software\\cSupport");
					if (subkey != null)
					{
						object val = subkey.GetValue("AppRootDir");
						// A value of another type, or a missing one, leaves the text box
						// unchanged.
						if (val is string)
							this.txtRepClientPath.Text = val as string;
					}//end - if subkey != null
				}
				catch
				{
					// Any failure while reading the registry leaves the desktop path blank.
					this.txtRepClientPath.Text = string.Empty;
				}//end - try..catch
				finally
				{
					// Closes the LocalMachine root key even if opening the subkey threw.
					key.Close();
				}//end - finally
			}
			// Either output may be empty. frmMain_Load skips loading for an empty path.
			repPath = this.txtRepClientPath.Text;
			userPath = this.txtEUDFilePath.Text;
		}

		/// <summary>
		/// Loads the representative server settings from the physical path specified
		/// and parses them from the Web.Config file.
		///
		/// It then updates the controls on the form with the connection string information as well
		/// as the Web.Config file data
		/// </summary>
		private void LoadRepWebConfigSettings(string path)
		{
			// An empty path returns at once and leaves the current configuration and controls as
			// they were.
			if (string.IsNullOrEmpty(path))
				return;

			// Add a trailing \ if specifying directory path
			if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
				path += Path.DirectorySeparatorChar;

			try
			{
				// If GetWebConfigFilePath or the constructor throws, this assignment never
				// happens. A missing file clears the active config below, so a later Save
				// cannot write to the previously loaded file.
				this.RepWebConfig = new WebConfigurationUtil(GetWebConfigFilePath(path));
			}
			catch (FileNotFoundException notFoundEx)
			{
				MessageBox.Show("The specified file path does not exist.\t\nFile Path: " + notFoundEx.FileName);
				this.RepWebConfig = null;
				return;
			}//end - try..catch

			// The assignment above either stores a new object or throws, so this check guards
			// against a null that the shown code does not produce.
			if (this.RepWebConfig == null)
				throw new ArgumentNullException("webConfig", "Specify the Web.Config file from which the connection string should be parsed.");

			// Enables every control in the desktop group, including the authentication radios that
			// the designer disables.
			foreach (Control ctrl in gbxRepOptions.Controls)
				ctrl.Enabled = true;

			// Populate the connection string TextBoxes 
			this.cSupportConnection = RepWebConfig.CSupportConnectionString;
			// The form keeps references to the connection objects exposed by RepWebConfig. The
			// Update methods change them in place and ApplyChanges assigns them back.
			this.cAssetConnection = RepWebConfig.CAssetConnectionString;

			// Both populate methods fire TextChanged and CheckedChanged, so _repDBInfoChanged ends
			// up set. Every caller resets it afterwards.
			this.PopulateSupportConnectionStringFields(cSupportConnection);
			this.PopulateAssetConnectionStringFields(cAssetConnection);
			// Runs last, so the saved authentication mode overrides the radio buttons' default.
			this.PopulateRepAuthMode(RepWebConfig);

		}//end - LoadRepWebConfigSettings

		/// <summary>
		/// Populates the support connection string fields on the UI from the connectionString
		/// object parameter
		/// </summary>
		/// <param name="connectionString"></param>
		private void PopulateSupportConnectionStringFields(ConnectionString connectionString)
		{
			// Enables the whole support group, including the Test and Advanced buttons. A
			// Windows-mode string then disables the SQL authentication controls again.
			foreach (Control ctrl in gbxSupportDBOptions.Controls)
				ctrl.Enabled = true;

			// Both the Databases tab and the SQL Logins tab get the server name, so a later login
			// creation targets the same server by default.
			txtSupportDBName.Text = connectionString.DatabaseName;
			txtSupportDBServer.Text = connectionString.Server;
			uxTextBox_cSupportSQLLoginServer.Text = connectionString.Server;

			// Only the two listed modes are handled. Any other mode leaves the radio buttons and
			// the credential boxes as they were.
			switch (connectionString.AuthenticationMode)
			{
				case ConnectionString.AuthenticationModeEnum.WindowsAuthentication:
				  rbcSupportWinAuth.Checked = true;
				  // With Windows mode loaded, the SQL authentication radio is disabled. The user
				  // can return to SQL authentication only through the Advanced dialog, whose
				  // handler enables those controls again.
				  EnableSupportMixedAuthentication(false);
				  break;

				case ConnectionString.AuthenticationModeEnum.MixedModeAuthentication:
				rbcSupportMixedAuth.Checked = true;
				// Credentials are shown only for SQL authentication. In Windows mode the boxes
				// keep any earlier text, which the desktop browse clears beforehand.
				txtSupportDBUserName.Text = connectionString.UserName;
				txtSupportDBPassword.Text = connectionString.Password;
				break;
			}//end - switch

		}//end - PopulateSupportConnectionStringFields

		/// <summary>
		/// Populates the asset web application connection string fields on the UI from the connectionString
		/// object parameter.
		/// </summary>
		/// <param name="connectionString"></param>
		private void PopulateAssetConnectionStringFields(ConnectionString connectionString)
		{
			// Mirrors PopulateSupportConnectionStringFields for the asset group and the asset
			// login server box.
			foreach (Control ctrl in gbxAssetDBOptions.Controls)
				ctrl.Enabled = true;

			txtAssetDBName.Text = connectionString.DatabaseName;
			txtAssetDBServer.Text = connectionString.Server;
			uxTextBox_cAssetSQLLoginServer.Text = connectionString.Server;

			switch (connectionString.AuthenticationMode)
			{
				case ConnectionString.AuthenticationModeEnum.WindowsAuthentication:
					rbcAssetWinAuth.Checked = true;
					// Disables the asset SQL authentication radio and credential controls, as the
					// support branch does.
					EnableAssetMixedAuthentication(false);
					break;

				case ConnectionString.AuthenticationModeEnum.MixedModeAuthentication:
					rbcAssetMixedAuth.Checked = true;
					txtAssetDBUserName.Text = connectionString.UserName;
					txtAssetDBPassword.Text = connectionString.Password;
					break;
			}
		}


		/// <summary>
		/// Populates the representative server authentication method radio buttons on the UI from the webconfig
		/// object parameter.
		/// </summary>
		/// <param name="webConfig"></param>
		private void PopulateRepAuthMode(WebConfigurationUtil webConfig)
		{
			// Forms maps to the built-in radio and Windows maps to the Windows radio. Other modes
			// leave the desktop radios unchanged.
			switch (webConfig.AuthenticationMethod)
			{
				case AuthenticationMode.Forms:
					rbUsRepBuiltInAuth.Checked = true;
					break;
				case AuthenticationMode.Windows:
					rbUseRepWindowsAuth.Checked = true;
					break;
			}//end - switch 
		}//end - PopulateRepAuthMode

		/// <summary>
		/// Loads the user server settings from the physical path specified
		/// and parses them from the Web.Config file.
		///
		/// It then updates the controls on the form with the information from
		/// the Web.Config file.
		/// </summary>
		private void LoadUserWebConfigSettings(string path)
		{
			// Unlike the desktop load, no trailing separator is added here, because
			// GetWebConfigFilePath adds one when needed.
			if (path == null || path.Length == 0)
				return;

			try
			{
				// On a missing file this returns before the assignment, so UserWebConfig keeps
				// whatever was loaded before and the EUD controls keep their enabled state.
				this.UserWebConfig = new WebConfigurationUtil(GetWebConfigFilePath(path));
			}
			catch (FileNotFoundException notFoundEx)
			{
				MessageBox.Show("The specified file path does not exist.\t\nFile Path: " + notFoundEx.FileName);
				return;
			}//end - try..catch

			// The EUD radio buttons and label start disabled and become usable only after a file
			// has been read.
			foreach (Control ctrl in gbxUserOptions.Controls)
				ctrl.Enabled = true;

			// Checking a radio here fires UserAuthMethod_CheckChanged, which is why callers reset
			// _userAuthMethodChanged.
			PopulateUserAuthMode(UserWebConfig);

		}//end - LoadUserWebConfigSettings

		/// <summary>
		/// Populates the user server authentication method radio buttons on the UI from the webconfig
		/// object parameter.
		/// </summary>
		/// <param name="webConfig"></param>
		private void PopulateUserAuthMode(WebConfigurationUtil webConfig)
		{
			// Uses the same mapping as PopulateRepAuthMode, applied to the EUD radio buttons.
			switch (webConfig.AuthenticationMethod)
			{
				case AuthenticationMode.Forms:
					rbUseUserBuiltInAuth.Checked = true;
					break;
				case AuthenticationMode.Windows:
					rbUseUserWindowsAuth.Checked = true;
					break;
			}//end - switch
		}//end - PopulateUserAuthMode

		/// <summary>
		/// Parses the connection string fields and updates 
		/// the representative server connection string and authentication settings in
		/// the web.config.
		/// </summary>
		private bool ApplyChanges() 
		{
			// Any early false return leaves the dirty flags set, so Apply stays enabled and the
			// user can correct the input and try again. The desktop file is handled first, then
			// the EUD file, and the flags are cleared only after both have succeeded.
			if (_repAuthMethodChanged || _repDBInfoChanged)
			{
				// Reading the property can trigger a lazy load from the path box. It is null when
				// no file can be found.
				if (this.RepWebConfig == null)
					return false;

				// Parse connection string fields if they have changed
				if (_repDBInfoChanged)
				{
					// Both connection objects are refreshed from the controls before validation,
					// so the checks see exactly what is on screen.
					UpdateAssetConnectionFromUI();
					UpdateSupportConnectionFromUI();

					// Validation can stop on an empty field or on a declined connection prompt.
					// Nothing has been saved at that point.
					if(!ValidateDBInfo())
						return false;

					// Delete existing credentials so we use Windows authentication
					if (cSupportConnection.AuthenticationMode == ConnectionString.AuthenticationModeEnum.WindowsAuthentication)
					{
						// Removes the credentials from the object so the saved Windows-mode string
						// carries no user or password. UpdateSupportConnectionFromUI leaves old
						// values in place for Windows mode.
						cSupportConnection.RemoveProperty("User ID");
						cSupportConnection.RemoveProperty("Password");
					}//end - if windows authentication

					if (cAssetConnection.AuthenticationMode == ConnectionString.AuthenticationModeEnum.WindowsAuthentication)
					{
						cAssetConnection.RemoveProperty("User ID");
						cAssetConnection.RemoveProperty("Password");
					}//end - if windows authentication
				}//end - if _repDBInfoChanged

				// Update representative server authentication method if it has changed
				if (_repAuthMethodChanged)
				{
					// The checked radio decides the mode: Windows when the Windows button is
					// checked, otherwise Forms.
					if (rbUseRepWindowsAuth.Checked)
						RepWebConfig.AuthenticationMethod = AuthenticationMode.Windows;
					else
						RepWebConfig.AuthenticationMethod = AuthenticationMode.Forms;
				}//end - if _repAuthMethodChanged

				// Save the changes
				if (_repDBInfoChanged || _repAuthMethodChanged)
				{
					try
					{
						// Both connection strings are written back even when only the
						// authentication mode changed. Without a DB edit they hold the values from
						// the last load.
						RepWebConfig.CAssetConnectionString = cAssetConnection;
						RepWebConfig.CSupportConnectionString = cSupportConnection;
						RepWebConfig.Save();
						// The reload refreshes the controls from the saved file, and its change
						// events set the dirty flags again. The reset at the end of this method
						// clears them.
						this.LoadRepWebConfigSettings(this.txtRepClientPath.Text);
					}
					catch (InvalidDataException invalidEx)
					{
						// An InvalidDataException from the save reports its message and keeps the
						// pending edits.
						MessageBox.Show(invalidEx.Message);
						return false;
					}
					catch (UnauthorizedAccessException)
					{
						MessageBox.Show("Unable to save changes to " + RepWebConfig.FilePath + ".  The file may be read only.", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}//end - try..catch
				}//end - if..
			}//end - if..

			// Update user server authentication method if it has changed
			if (_userAuthMethodChanged)
			{
				// If the EUD configuration was never loaded, the getter loads it here from the
				// path box first.
				if (rbUseUserWindowsAuth.Checked)
					UserWebConfig.AuthenticationMethod = AuthenticationMode.Windows;
				else
					UserWebConfig.AuthenticationMethod = AuthenticationMode.Forms;

				try
				{
					// Only UnauthorizedAccessException is caught for the EUD save. The desktop
					// save also catches InvalidDataException.
					UserWebConfig.Save();
					this.LoadUserWebConfigSettings(this.txtEUDFilePath.Text);
				}
				catch (UnauthorizedAccessException)
				{
					MessageBox.Show("Unable to save changes to " + UserWebConfig.FilePath + ".  The file may be read only.", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}//end - try..catch
			}//end - if..

			// Show revised message for the change in authentication method
			if ((_repAuthMethodChanged && rbUseRepWindowsAuth.Enabled && rbUseRepWindowsAuth.Checked) || 
				 (_userAuthMethodChanged && rbUseUserWindowsAuth.Enabled && rbUseUserWindowsAuth.Checked))
				MessageBox.Show("Microsoft® Windows-based authentication has been enabled.  If it has not been set up, " +
										 "additional steps must be taken to utilize it.  See the iSupport Administrator's Guide for assistance.",
										 APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);

			// Success path. Clearing every flag and disabling Apply marks the form as matching the
			// saved files.
			_changesApplied = true;
			_repAuthMethodChanged = false;
			_repDBInfoChanged = false;
			_userAuthMethodChanged = false;
			btnApply.Enabled = false;
			// After a save, Windows-mode connections have their SQL authentication controls
			// disabled again. The null checks cover an apply of EUD changes only, where the
			// desktop configuration may never have loaded.
			if (cAssetConnection != null && cAssetConnection.AuthenticationMode == ConnectionString.AuthenticationModeEnum.WindowsAuthentication)
			{
				EnableAssetMixedAuthentication(false);
			}
			if (cSupportConnection != null && cSupportConnection.AuthenticationMode == ConnectionString.AuthenticationModeEnum.WindowsAuthentication)
			{
				EnableSupportMixedAuthentication(false);
			}
			return true;
		}

		/// <summary>
		/// Determines a file path to a Web.Config based on a web folder path
		/// <param name="path">The web folder to verify.</param>
		/// <returns>The path to the Web.Config file if a Web.Config is discovered
		/// just outside the web folder.  If no such discovery can be made, an 
		/// exception is thrown.</returns>
		/// </summary>
		private string GetWebConfigFilePath(string path) 
		{
			// Returns a full path to Web.config. For example, "D:\app" becomes
			// "D:\app\Web.config". A path already ending in "Web.Config" is used as it is.
			string configPath = path;

			// Add a trailing \ if specifying directory path
			if (!configPath.EndsWith("Web.Config"))
			{
				if (!configPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
					configPath += Path.DirectorySeparatorChar;

				configPath += "Web.config";
			}//end - if there is no Web.Config file name appended

			// The exception's file name argument is the bare name, and the load methods show that
			// value in their message.
			if (!File.Exists(configPath))
				throw new FileNotFoundException("A Web.Config file was not found", "Web.Config");

			return configPath;
  	} //end - GetWebConfigFilePath

		/// <summary>
		/// Handles testing the connectivity of ConnectionString fields based on
		/// the current state of the UI.
		/// </summary>
		private void btnTestSupportDBConnection_Click(object sender, System.EventArgs e)
		{
			// Update the connection string from the UI
			this.UpdateSupportConnectionFromUI();

			// Testing copies the controls into cSupportConnection, so the shared object reflects
			// unsaved edits even if the user never presses Apply.
			if (this.cSupportConnection.Validate())
				MessageBox.Show("Connection successful.", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
			else
				MessageBox.Show("Connection failed.", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Handles testing the connectivity of ConnectionString fields based on
		/// the current state of the UI.
		/// </summary>
		private void btnTestAssetDBConnection_Click(object sender, System.EventArgs e)
		{
			// Update the connection string from the UI
			this.UpdateAssetConnectionFromUI();

			// Same as the support test. On failure, focus also moves to the Databases tab.
			if (this.cAssetConnection.Validate())
				MessageBox.Show("Connection successful.", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
			else
			{
				MessageBox.Show("Connection failed.", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
				tabDatabases.Focus();
			}
		}

		/// <summary>
		/// Handles the parsing of Connection String fields.
		/// </summary>
		private void PopulateConnectionString(ref ConnectionString connectionString, bool isSupportDBConnection)
		{
			// Copies trimmed control values into the given object, using the support controls when
			// the flag is true and the asset controls otherwise. Credentials are set only for SQL
			// authentication.
			if (isSupportDBConnection)
			{
				connectionString.Server = txtSupportDBServer.Text.Trim();
				connectionString.DatabaseName = txtSupportDBName.Text.Trim();
				if(rbcSupportWinAuth.Checked)
					connectionString.AuthenticationMode = ConnectionString.AuthenticationModeEnum.WindowsAuthentication;
				else
				{
					connectionString.AuthenticationMode = ConnectionString.AuthenticationModeEnum.MixedModeAuthentication;
					connectionString.UserName = txtSupportDBUserName.Text.Trim();
					connectionString.Password = txtSupportDBPassword.Text.Trim();
				}//end - if no authentication
			}//end - if isSupportDBConnection
			else
			{
				connectionString.Server = txtAssetDBServer.Text.Trim();
				connectionString.DatabaseName = txtAssetDBName.Text.Trim();
				if(rbcAssetWinAuth.Checked)
					connectionString.AuthenticationMode = ConnectionString.AuthenticationModeEnum.WindowsAuthentication;
				else
				{
					connectionString.AuthenticationMode = ConnectionString.AuthenticationModeEnum.MixedModeAuthentication;
					connectionString.UserName = txtAssetDBUserName.Text.Trim();
					connectionString.Password = txtAssetDBPassword.Text.Trim();
				}//end - if no authentication
			}//end - if isAssetDBConnection
			
		}//end - PopulateConnectionString

		/// <summary>
		/// Responsible for handling the authentication mode changed event for Support Connection String
		/// </summary>
		private void SupportDBAuthMethod_CheckedChanged(object sender, System.EventArgs e)
		{
			// Change the state of the username and password textboxes.
			if (rbcSupportWinAuth.Checked)
			{
				// The credential boxes become read-only rather than disabled, so their text stays
				// visible in Windows mode.
				this.txtSupportDBUserName.ReadOnly = true;
				this.txtSupportDBPassword.ReadOnly = true;
			}//end - if rbcSupportWinAuth.Checked
			else
			{
				this.txtSupportDBUserName.ReadOnly = false;
				this.txtSupportDBPassword.ReadOnly = false;
			}//end - else

			// Switching authentication counts as a connection edit, so ApplyChanges revalidates
			// and rewrites both strings.
			this.DBInfo_Changed(sender, e);
		}//end - SupportDBAuthMethod_CheckedChanged

		/// <summary>
		/// Responsible for handling the authentication mode changed event for Asset Connection String
		/// </summary>
		private void AssetDBAuthMethod_CheckedChanged(object sender, System.EventArgs e)
		{
			// Change the state of the username and password textboxes.
			if (rbcAssetWinAuth.Checked)
			{
				// Mirrors the support handler for the asset credential boxes.
				this.txtAssetDBUserName.ReadOnly = true;
				this.txtAssetDBPassword.ReadOnly = true;
			}//end - if rbcAssetWinAuth.Checked
			else
			{
				this.txtAssetDBUserName.ReadOnly = false;
				this.txtAssetDBPassword.ReadOnly = false;
			}//end - else

			this.DBInfo_Changed(sender, e);
		}//end - AssetDBAuthMethod_CheckChanged

		/// <summary>
		/// Ensures that the user wants to cancel changing databases in the event that a 
		/// database cannot be found or that the user applied invalid identifier.
		/// </summary>
		private bool ValidateDBInfo() 
		{
			// Checks run in a fixed order: support name, support server, support connection, then
			// the same three for the asset database. The first failure focuses the matching box
			// and returns false.
			if (cSupportConnection.DatabaseName.Trim().Length == 0)
			{
				MessageBox.Show("Enter the iSupport database name before continuing.  The default iSupport database is named cSupport.", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
				tabDatabases.Focus();
				txtSupportDBName.Focus();
				return false;
			}//end - if - the db name was empty

			
			if (cSupportConnection.Server.Trim().Length == 0)
			{
				MessageBox.Show("Enter the name of the iSupport database server before continuing.", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
				tabDatabases.Focus();
				txtSupportDBServer.Focus();
				return false;
			}//end - if - the db server was empty

			// The prompt appears only when the connection test fails. Its default button is No, so
			// pressing Enter rejects the change. Answering Yes lets an unreachable database be
			// saved.
			if (!cSupportConnection.Validate() &&
				(DialogResult.No == MessageBox.Show("Unable to connect to the iSupport database using the specified database information.  Would you like to continue with the change?", APP_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2)))
			{
				tabDatabases.Focus();
				txtSupportDBServer.Focus();
				return false;
			}//end - if - Connection Validate

			// The asset checks run only after the support database has passed, or after the user
			// accepted a failed support connection.
			if (cAssetConnection.DatabaseName.Trim().Length == 0)
			{
				MessageBox.Show("Enter the asset database name before continuing.  The default asset database is named cAsset.", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
				tabDatabases.Focus();
				txtAssetDBName.Focus();
				return false;
			}//end - if - the db name was empty
			if (cAssetConnection.Server.Trim().Length == 0)
			{
				MessageBox.Show("Enter the name of the asset database server before continuing.", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
				tabDatabases.Focus();
				txtAssetDBServer.Focus();
				return false;
			}//end - if - the db server was empty


			if (!cAssetConnection.Validate() &&
				(DialogResult.No == MessageBox.Show("Unable to connect to the asset database using the specified database information.  Would you like to continue with the change?", 
				APP_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2)))
			{
				tabDatabases.Focus();
				txtAssetDBServer.Focus();
				return false;
			}//end - if - Connection Validate

			return true;
		}//end - ValidateDBInfo

		/// <summary>
		/// Handles the advanced button for the support database connection.
		/// </summary>
		private void btnSupportAdvanced_Click(object sender, EventArgs e)
		{
			// Get the current connection string changes from the UI
			this.UpdateSupportConnectionFromUI();

			// Init and show the dialog
			this.CSupportAdvancedForm = new ConnectionProperties(cSupportConnection.ToString());
			// The handler is attached to the new dialog instance. Earlier instances are no longer
			// referenced by the property.
			this.CSupportAdvancedForm.ConnectionUpdated +=new EventHandler(CSupportAdvancedForm_ConnectionUpdated);

			// Show
			this.CSupportAdvancedForm.ShowDialog();
			
		}//end - Advanced Button - click

		/// <summary>
		/// Handles the advanced button for the Asset database connection.
		/// </summary>
		private void btnAssetAdvanced_Click(object sender, EventArgs e)
		{
			// Get the current connection string changes from the UI
			this.UpdateAssetConnectionFromUI();

			// Init and show the dialog
			this.CAssetAdvancedForm = new ConnectionProperties(cAssetConnection.ToString());
			this.CAssetAdvancedForm.ConnectionUpdated +=new EventHandler(CAssetAdvancedForm_ConnectionUpdated);

			// Show
			this.CAssetAdvancedForm.ShowDialog();
		}//end - Advanced Button - click

		/// <summary>
		/// Updates the support connection from the advanced properties
		/// dialog's ConnectionUpdated event.
		/// </summary>
		private void CSupportAdvancedForm_ConnectionUpdated(object sender, EventArgs e)
		{
			// Set the cSupportConnection to the return value of the Advanced Form
			this.cSupportConnection = ConnectionString.Parse(CSupportAdvancedForm.ToString());

			// Update the UI controls
			PopulateSupportConnectionStringFields(cSupportConnection);
			
			// If the Authentication is Mixed Mode, then we want to show the DB password and user name
			if (this.cSupportConnection.AuthenticationMode == ConnectionString.AuthenticationModeEnum.MixedModeAuthentication)
				EnableSupportMixedAuthentication(true);

			// Close the advanced form.
			this.CSupportAdvancedForm.Close();

			// Trigger changes 
			this.btnApply.Enabled = true;
			// The parsed connection replaces the previous object. Re-populating fires change
			// events that set this flag anyway, and setting it directly also covers a string
			// identical to the old one.
			this._repDBInfoChanged = true;
		}//end - CSupportAdvancedForm_ConnectionUpdated

		/// <summary>
		/// Updates the Asset connection from the advanced properties
		/// dialog's ConnectionUpdated event.
		/// </summary>
		private void CAssetAdvancedForm_ConnectionUpdated(object sender, EventArgs e)
		{
			// Set the cAssetConnection to the return value of the Advanced Form
			this.cAssetConnection = ConnectionString.Parse(CAssetAdvancedForm.ToString());

			// Update the UI controls.
			PopulateAssetConnectionStringFields(cAssetConnection);
			
			// If the Authentication is Mixed Mode, show the DB password and username
			// field
			if (this.cAssetConnection.AuthenticationMode == ConnectionString.AuthenticationModeEnum.MixedModeAuthentication)
				EnableAssetMixedAuthentication(true);

			// Close the advanced form.
			this.CAssetAdvancedForm.Close();

			// TRigger changes
			this.btnApply.Enabled = true;
			// Same as the support handler. The asset connection object is replaced by the one
			// parsed from the dialog's text.
			this._repDBInfoChanged = true;

		}//end - CAssetAdvancedForm_ConnectionUpdated

		/// <summary>
		/// Updates the Support Connection based on the UI controls
		/// </summary>
		private void UpdateSupportConnectionFromUI()
		{
			// Update the connection string fields
			this.cSupportConnection.DatabaseName = txtSupportDBName.Text;
			// Values are copied without trimming. Only ValidateDBInfo trims, and only to test for
			// empty names.
			this.cSupportConnection.Server = txtSupportDBServer.Text;

			if(rbcSupportWinAuth.Checked)
				this.cSupportConnection.AuthenticationMode = ConnectionString.AuthenticationModeEnum.WindowsAuthentication;
			else
			{
				this.cSupportConnection.AuthenticationMode = ConnectionString.AuthenticationModeEnum.MixedModeAuthentication;
				// In Windows mode the object's existing user and password stay untouched.
				// ApplyChanges removes them before saving.
				this.cSupportConnection.UserName = txtSupportDBUserName.Text;
				this.cSupportConnection.Password = txtSupportDBPassword.Text;
			}
		}//end - UpdateSupportConnectionFromUI

		/// <summary>
		/// Updates the Asset Connection based on the UI controls.
		/// </summary>
		private void UpdateAssetConnectionFromUI()
		{
			// Update the connection string fields.
			this.cAssetConnection.DatabaseName = txtAssetDBName.Text;
			// Mirrors UpdateSupportConnectionFromUI for the asset controls, again without
			// trimming.
			this.cAssetConnection.Server = txtAssetDBServer.Text;

			if(rbcAssetWinAuth.Checked)
				this.cAssetConnection.AuthenticationMode = ConnectionString.AuthenticationModeEnum.WindowsAuthentication;
			else
			{
				this.cAssetConnection.AuthenticationMode = ConnectionString.AuthenticationModeEnum.MixedModeAuthentication;
				this.cAssetConnection.UserName = txtAssetDBUserName.Text;
				this.cAssetConnection.Password = txtAssetDBPassword.Text;
			}
		}

        /// <summary>
        /// Shows the directory picker and returns a DirectoryEntry built from the selected object,
        /// plus a label for it. Both outputs stay null and empty when the dialog is cancelled or
        /// when it returns anything other than exactly one object.
        /// </summary>
        private void SetUser(out System.DirectoryServices.DirectoryEntry user, out string displayName)
        {
            ADPicker uxADPicker_Users = new ADPicker(true);
            uxADPicker_Users.ReturnFormat = adPickerReturnFormat.Object;
            displayName = string.Empty;
            user = null;

            if (uxADPicker_Users.ShowDialog() == DialogResult.OK)
            {
                if (uxADPicker_Users.ReturnValues.Length == 1)
                {
                    user = new System.DirectoryServices.DirectoryEntry(uxADPicker_Users.ReturnValues[0]);
                    string provider = user.Path.Split(':')[0];
                    switch (provider)
                    {
                        case "WinNT":
                            // WinNT entries are shown as parent\name. LDAP entries use their
                            // displayName and userPrincipalName properties.
                            displayName = string.Format("{0}\\{1}", user.Parent.Name, user.Name);
                            break;
                        case "LDAP":
                            displayName = string.Format("{0} ({1})", user.Properties["displayName"].Value, user.Properties["userPrincipalName"].Value);
                            break;
                        default:
                            // Any other provider throws out of SetUser, and the browse handlers do
                            // not catch it.
                            throw new Exception(string.Format("Unknown provider '{0}' at path '{1}'", provider, user.Path));
                    }
                }
                else
                {
                    MessageBox.Show(string.Format("Active Directory Dialog returned an unexpected number of objects.  Should be 1 however '{0}' were returned.", uxADPicker_Users.ReturnValues.Length.ToString()), APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// The result is stored even when the picker was cancelled. Cancelling therefore clears the
        /// previous selection and its text box.
        /// </summary>
        private void uxButton_cSupportBrowseWebUser_Click(object sender, System.EventArgs e)
        {
            string displayName = string.Empty;
            System.DirectoryServices.DirectoryEntry user = null;

            SetUser(out user, out displayName);

            cSupportWebApplicationUser = user;
            uxTextBox_cSupportWebApplicationUser.Text = displayName;
        }
        /// <summary>
        /// Same flow as the web-user browse, storing the result as the support services user.
        /// </summary>
        private void uxButton_cSupportBrowseServicesUser_Click(object sender, System.EventArgs e)
        {
            string displayName = string.Empty;
            System.DirectoryServices.DirectoryEntry user = null;

            SetUser(out user, out displayName);

            cSupportServicesUser = user;
            uxTextBox_cSupportServicesUser.Text = displayName;
        }

        /// <summary>
        /// Fills the asset web application user. Cancelling also clears the earlier choice here.
        /// </summary>
        private void uxButton_cAssetBrowseWebUser_Click(object sender, System.EventArgs e)
        {
            string displayName = string.Empty;
            System.DirectoryServices.DirectoryEntry user = null;

            SetUser(out user, out displayName);

            cAssetWebApplicationUser = user;
            uxTextBox_cAssetWebApplicationUser.Text = displayName;
        }
        /// <summary>
        /// Fills the asset services user, which the asset create-login handler needs before it will
        /// run.
        /// </summary>
        private void uxButton_cAssetBrowseServicesUser_Click(object sender, System.EventArgs e)
        {
            string displayName = string.Empty;
            System.DirectoryServices.DirectoryEntry user = null;

            SetUser(out user, out displayName);

            cAssetServicesUser = user;
            uxTextBox_cAssetServicesUser.Text = displayName;
        }

        /// <summary>
        /// Creates SQL Server logins for the two selected support users on the server named on the
        /// SQL Logins tab. Every failure is reported in a message box, and the cursor is always
        /// restored.
        /// </summary>
        private void uxButton_cSupportCreateLogin_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // Preconditions are checked in order: a server name, then both users. Each failure
                // shows a message and makes no connection.
                if (string.IsNullOrEmpty(this.uxTextBox_cSupportSQLLoginServer.Text))
                {
                    MessageBox.Show("The iSupport Database Server must be specified.", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (this.cSupportWebApplicationUser == null || this.cSupportServicesUser == null)
                {
                    MessageBox.Show("iSupport Database Web Application and Services users must be specified.", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Specify master as the DB name so it does not have to already exist
                    ConnectionString connStr = new ConnectionString();
                    // Connects with the running user's Windows credentials. That account must be
                    // able to create logins on the target server.
                    connStr.AuthenticationMode = ConnectionString.AuthenticationModeEnum.WindowsAuthentication;
                    connStr.DatabaseName = "master";
                    connStr.Server = this.uxTextBox_cSupportSQLLoginServer.Text;

                    if (!connStr.Validate())
                    {
                        MessageBox.Show("Unable to connect to the specified Database Server.", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // Each support-related database name maps to true, and SqlServices
                        // receives this table for each user.
                        Dictionary<string, bool> UserDefaultMapping = new Dictionary<string, bool>();
                        UserDefaultMapping.Add("cSupport", true);
                        UserDefaultMapping.Add("cSupport_Archive", true);
                        UserDefaultMapping.Add("cSupport_Workflow", true);
                        UserDefaultMapping.Add("cSurvey", true);

                        // Both users get the same mapping. If the first call throws, the second
                        // user is not attempted and the catch reports the exception.
                        SqlServices.CreateSQLServerAccount(cSupportWebApplicationUser, connStr, UserDefaultMapping);
                        SqlServices.CreateSQLServerAccount(cSupportServicesUser, connStr, UserDefaultMapping);

                        MessageBox.Show("SQL Server logins successfully created.", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, is shown to the user.
                MessageBox.Show(string.Format("Unable create SQL Server logins.{0}{1}", Environment.NewLine, ex.ToString()), APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The finally block restores the default cursor after success, a validation
                // message or an exception.
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
        /// <summary>
        /// Same flow as the support handler, but for the asset server and users.
        /// </summary>
        private void uxButton_cAssetCreateLogin_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                if (string.IsNullOrEmpty(this.uxTextBox_cAssetSQLLoginServer.Text))
                {
                    MessageBox.Show("The Asset Database Server must be specified.", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (this.cAssetWebApplicationUser == null || this.cAssetServicesUser == null)
                {
                    MessageBox.Show("Asset Database Web Application and Services users must be specified.", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Specify master as the DB name so it does not have to already exist
                    ConnectionString connStr = new ConnectionString();
                    connStr.AuthenticationMode = ConnectionString.AuthenticationModeEnum.WindowsAuthentication;
                    connStr.DatabaseName = "master";
                    connStr.Server = this.uxTextBox_cAssetSQLLoginServer.Text;

                    if (!connStr.Validate())
                    {
                        MessageBox.Show("Unable to connect to the specified Database Server.", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        Dictionary<string, bool> UserDefaultMapping = new Dictionary<string, bool>();
                        // Only the asset database is mapped for these logins.
                        UserDefaultMapping.Add("cAsset", true);

                        SqlServices.CreateSQLServerAccount(cAssetWebApplicationUser, connStr, UserDefaultMapping);
                        SqlServices.CreateSQLServerAccount(cAssetServicesUser, connStr, UserDefaultMapping);

                        MessageBox.Show("SQL Server logins successfully created.", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Unable create SQL Server logins.{0}{1}", Environment.NewLine, ex.ToString()), APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
        #region enable / disable  mixed mode auth.
        /// <summary>
        /// Sets Enabled on the SQL authentication radio, the disclaimer label and the credential
        /// fields. The Windows radio and the Checked states are left unchanged.
        /// </summary>
        public void EnableSupportMixedAuthentication(bool yesno)
        {
            rbcSupportMixedAuth.Enabled = yesno;
            lblSupportDisclaimer.Enabled = yesno;
            txtSupportDBUserName.Enabled = yesno;
            txtSupportDBPassword.Enabled = yesno;
            lblSupportDBUserName.Enabled = yesno;
            lblSupportDBPassword.Enabled = yesno;
        }
		/// <summary>
		/// Asset counterpart of EnableSupportMixedAuthentication. It is called with false after a
		/// Windows-mode load or save, and with true after the Advanced dialog returns SQL
		/// authentication.
		/// </summary>
		public void EnableAssetMixedAuthentication(bool yesno)
        {
            rbcAssetMixedAuth.Enabled = yesno;
			lblAssetDisclaimer.Enabled = yesno;
            txtAssetDBUserName.Enabled = yesno;
            txtAssetDBPassword.Enabled = yesno;
            lblAssetDBUserName.Enabled = yesno;
            lblAssetDBPassword.Enabled = yesno;
        }
        #endregion
		#endregion
    }
}

/*
 * Runs the wizard page where the user chooses which components to install, upgrade or uninstall,
 * shown as a tree of check boxes. The Load handler creates the node objects. Activate then
 * rebuilds the tree each time the page is shown, based on the setup type and license, restores the
 * check states, and loads the localized descriptions that the AfterSelect handler displays. OnNext
 * copies the checked nodes into the shared Context flags, applying the same license rules. It
 * refuses to advance if nothing is checked or if a client component is chosen while the W3SVC
 * service is not running. After a successful Next, a later Activate restores the user's choices
 * from Context instead of the defaults.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo;
using Fenvolia.cSupport.Setup.WizardScreenControls;

using System.ServiceProcess;
using Fenvolia.cSupport.Web.Licensing;

namespace Fenvolia.cSupport.Setup.WizardScreenControls
{
	/// <summary>
	///Collects necessary information from user.
	/// </summary>
public class SetupOptionsScreen : WizardScreen
{
	/// <summary>
	/// Designer sets CheckBoxes to true; each top-level node stands for one component.
	/// </summary>
	private System.Windows.Forms.TreeView optionsTreeView;

	#region design
	/// <summary>
	/// These node objects are created once in the Load handler and reused; Activate removes them
	/// from the tree and adds them back on each visit.
	/// </summary>
	private System.Windows.Forms.TreeNode repClientNode;
	private System.Windows.Forms.TreeNode mobileRepClientNode;
	private	System.Windows.Forms.TreeNode userClientNode;
	private System.Windows.Forms.TreeNode surveyClientNode;
	private System.Windows.Forms.TreeNode databaseNode;
#endregion

	private System.ComponentModel.IContainer components = null;
	private System.Windows.Forms.GroupBox groupBox1;
	private System.Windows.Forms.Label lblDescription;

	/// <summary>
	/// Stays false until OnNext passes every check. It decides whether Activate checks every node
	/// or restores the states saved in Context.
	/// </summary>
	private			bool		_accessedOnce;
	/// <summary>
	/// Filled by Activate for the current setup type and shown by AfterSelect; before Activate
	/// runs, selecting a node shows an empty description.
	/// </summary>
	private			string		_repClientDescription = "";
	private			string		_mobileRepClientDescription = "";
	private			string		_userClientDescription = "";
	private			string		_surveyClientDescription = "";
	private			string		_databaseDescription = "";

	
	#region initialize
	public SetupOptionsScreen()
	{
		// This call is required by the Windows Form Designer.
		InitializeComponent();
	}
	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if (disposing)
		{
			if (components != null) 
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}
	#endregion

	#region properties
	/// <summary>
	/// Returns true unconditionally, so the screen always reports itself as displayed.
	/// </summary>
	public override bool Display
	{
		get
		{
			return true;
		}
	}
	#endregion

	#region Activate
	public override void Activate()	
	{
		System.Diagnostics.Trace.WriteLine(System.DateTime.Now.ToString() + " - Entering " + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);

		// The tree must be cleared first because Activate can run more than once, and adding a
		// node that is still in a tree throws.
		optionsTreeView.Nodes.Clear();
		optionsTreeView.Nodes.Add(repClientNode);

			// Uninstall lists every component regardless of license.
			if(Context.SetupType == SetupType.Uninstall)
			{
				optionsTreeView.Nodes.Add(mobileRepClientNode);
				optionsTreeView.Nodes.Add(surveyClientNode);
				optionsTreeView.Nodes.Add(userClientNode);
			}
			else
			{
				// The mobile node appears only under a Full or LimitedMobile license.
				if(Context.LicenseType == LicenseManager.LicenseTypes.Full ||
					Context.LicenseType == LicenseManager.LicenseTypes.LimitedMobile)
				{
					optionsTreeView.Nodes.Add(mobileRepClientNode);
				}

				// An AssetManagement license hides the survey and user nodes; for example, an
				// install under that license shows only the desktop and database nodes.
				if(Context.LicenseType != LicenseManager.LicenseTypes.AssetManagement)
				{
					optionsTreeView.Nodes.Add(surveyClientNode);
					optionsTreeView.Nodes.Add(userClientNode);
				}
			}		
		optionsTreeView.Nodes.Add(databaseNode);

		// On the first visit every node is checked, including nodes not added to the tree. OnNext
		// applies the license rules, so a hidden node's check does not reach Context.
		if (!_accessedOnce)
		{
			repClientNode.Checked = true;
			mobileRepClientNode.Checked = true;
			databaseNode.Checked = true;
			userClientNode.Checked = true;
			surveyClientNode.Checked = true;
		}
		else
		{
			// Restores the states that OnNext last wrote into Context.
			repClientNode.Checked = Context.HandleRepClient;
			mobileRepClientNode.Checked = Context.HandleMobileRepClient;
			surveyClientNode.Checked = Context.HandleSurveyClient;
			userClientNode.Checked = Context.HandleUserClient;
			databaseNode.Checked = Context.HandleDatabase;
		}

		// The setup type selects the resource-key prefix; a value outside these three cases leaves
		// the title and descriptions as they were.
		switch (Context.SetupType)
		{
			case SetupType.Install:
				lblScreenTitle.Text = rm.GetString("Install_OptionsTitle");
				lblScreenBriefDescrip.Text = rm.GetString("Install_OptionsBriefDescription");
				_repClientDescription = rm.GetString("Install_OptionsRepClientDescription");
				_mobileRepClientDescription = rm.GetString("Install_OptionsMobileRepClientDescription");
				_userClientDescription = rm.GetString("Install_OptionsUserClientDescription");
				_databaseDescription = rm.GetString("Install_OptionsDatabaseDescription");
				_surveyClientDescription = rm.GetString("Install_OptionsSurveyClientDescription");
				break;
			case SetupType.Upgrade:
				lblScreenTitle.Text = rm.GetString("Upgrade_OptionsTitle");
				lblScreenBriefDescrip.Text = rm.GetString("Upgrade_OptionsBriefDescription");
				_repClientDescription = rm.GetString("Upgrade_OptionsRepClientDescription");
				_mobileRepClientDescription = rm.GetString("Upgrade_OptionsMobileRepClientDescription");
				_userClientDescription = rm.GetString("Upgrade_OptionsUserClientDescription");
				_databaseDescription = rm.GetString("Upgrade_OptionsDatabaseDescription");
				_surveyClientDescription = rm.GetString("Upgrade_OptionsSurveyClientDescription");
				break;
			case SetupType.Uninstall:
				lblScreenTitle.Text = rm.GetString("Uninstall_OptionsTitle");
				lblScreenBriefDescrip.Text = rm.GetString("Uninstall_OptionsBriefDescription");
				_repClientDescription = rm.GetString("Uninstall_OptionsRepClientDescription");
				_mobileRepClientDescription = rm.GetString("Uninstall_OptionsMobileRepClientDescription");
				_userClientDescription = rm.GetString("Uninstall_OptionsUserClientDescription");
				_databaseDescription = rm.GetString("Uninstall_OptionsDatabaseDescription");
				_surveyClientDescription = rm.GetString("Uninstall_OptionsSurveyClientDescription");
				break;
		}
		//set focus to tree
		optionsTreeView.Focus();
	}
	#endregion

	#region OnNext
	protected override void OnNext(object sender, EventArgs e)
	{
		System.Diagnostics.Trace.WriteLine(System.DateTime.Now.ToString() + " - Entering " + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);

		bool noInterfacesSelected = false;

		// All flags are cleared first so that a node unchecked since the last visit does not leave
		// a stale true in Context.
		Context.HandleRepClient = false;
		Context.HandleMobileRepClient = false;
		Context.HandleUserClient = false;
		Context.HandleDatabase = false;
		Context.HandleSurveyClient = false;

		//verify that user chose to do something
		if (!repClientNode.Checked && !userClientNode.Checked && !databaseNode.Checked && !surveyClientNode.Checked && !mobileRepClientNode.Checked)
		{
			noInterfacesSelected = true;
		}

		// Returning before base.OnNext keeps the wizard on this page and leaves _accessedOnce
		// unchanged.
		if(noInterfacesSelected)
		{
			MessageBox.Show("An interface must be selected before continuing.", "No Interface Selected");
			optionsTreeView.Focus();
			return;
		}

		if(repClientNode.Checked) Context.HandleRepClient = true;

		// Mirrors the visibility rule in Activate: a checked but hidden mobile node, such as one
		// checked by default under another license, is ignored unless the setup type is Uninstall.
		if(mobileRepClientNode.Checked)
			if( Context.SetupType==SetupType.Uninstall ||
				Context.LicenseType == LicenseManager.LicenseTypes.Full ||
				Context.LicenseType == LicenseManager.LicenseTypes.LimitedMobile)
				Context.HandleMobileRepClient = true;

		// User and survey are gated by license only; under AssetManagement they stay false even if
		// checked.
		if(Context.LicenseType != LicenseManager.LicenseTypes.AssetManagement)
		{
			if(userClientNode.Checked) Context.HandleUserClient = true;
			if(surveyClientNode.Checked) Context.HandleSurveyClient = true;
		}
		if(databaseNode.Checked) Context.HandleDatabase = true;

		// Only client components need the web service; if only the database node is checked, this
		// check is skipped.
		if(Context.HandleRepClient || Context.HandleMobileRepClient || Context.HandleUserClient || Context.HandleSurveyClient)
		{
			string warning=null;
			ServiceController w3Svc;

			try
			{
				// Reading Status on a service that does not exist throws
				// InvalidOperationException, so a missing service lands in the catch block below.
				w3Svc = new ServiceController("W3SVC");
				if(w3Svc.Status != ServiceControllerStatus.Running)
				{
					warning = "The " + w3Svc.DisplayName + " service must be started before continuing.";
					System.Diagnostics.Trace.WriteLine(warning);
					MessageBox.Show(warning, "Required service not started");
					optionsTreeView.Focus();
					return;
				}
			}
			catch(Exception err)
			{
				// Any failure in the try block, not only a missing service, is reported here as
				// IIS being absent.
				warning = "Internet Information Service must be installed and started before continuing.";
				System.Diagnostics.Trace.WriteLine(warning);
				System.Diagnostics.Trace.WriteLine(Fenvolia.Exceptions.ExceptionManager.BuildMessage(err));
				MessageBox.Show(warning, "Required service not found");
				optionsTreeView.Focus();
				return;
			}
		}

		// Set only after every check has passed, so a rejected Next leaves the first-visit
		// defaults in force.
		_accessedOnce = true;
		base.OnNext(sender,e);
	}
	#endregion

	#region InitializeComponent
	/// <summary>
	/// Designer-generated layout; it also wires the Load and AfterSelect handlers that create the
	/// nodes and show their descriptions.
	/// </summary>
	private void InitializeComponent()
	{
		this.optionsTreeView = new System.Windows.Forms.TreeView();
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.lblDescription = new System.Windows.Forms.Label();
		this.pnlScreenHeader.SuspendLayout();
		this.groupBox1.SuspendLayout();
		this.SuspendLayout();
		// 
		// optionsTreeView
		// 
		this.optionsTreeView.CheckBoxes = true;
		this.optionsTreeView.ItemHeight = 16;
		this.optionsTreeView.Location = new System.Drawing.Point(24, 72);
		this.optionsTreeView.Name = "optionsTreeView";
		this.optionsTreeView.Size = new System.Drawing.Size(456, 88);
		this.optionsTreeView.TabIndex = 3;
		this.optionsTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.optionsTreeView_AfterSelect);
		// 
		// groupBox1
		// 
		this.groupBox1.Controls.Add(this.lblDescription);
		this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.groupBox1.Location = new System.Drawing.Point(24, 166);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(456, 138);
		this.groupBox1.TabIndex = 18;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "Description";
		// 
		// lblDescription
		// 
		this.lblDescription.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left;
		this.lblDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.lblDescription.Location = new System.Drawing.Point(8, 16);
		this.lblDescription.Name = "lblDescription";
		this.lblDescription.Size = new System.Drawing.Size(440, 114);
		this.lblDescription.TabIndex = 0;
		// 
		// SetupOptionsScreen
		// 
		this.Controls.Add(this.groupBox1);
		this.Controls.Add(this.optionsTreeView);
		this.Name = "SetupOptionsScreen";
		this.Load += new System.EventHandler(this.SetupOptionsScreen_Load);
		this.Controls.SetChildIndex(this.optionsTreeView, 0);
		this.Controls.SetChildIndex(this.groupBox1, 0);
		this.Controls.SetChildIndex(this.pnlScreenHeader, 0);
		this.Controls.SetChildIndex(this.btnNext, 0);
		this.Controls.SetChildIndex(this.btnCancel, 0);
		this.Controls.SetChildIndex(this.btnBack, 0);
		this.pnlScreenHeader.ResumeLayout(false);
		this.groupBox1.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	#endregion

	#region event handlers
	/// <summary>
	/// Creates the nodes that Activate adds to the tree.
	/// </summary>
	private void SetupOptionsScreen_Load(object sender, System.EventArgs e)
	{
		pnlScreenHeader.Visible = true;
		repClientNode = new TreeNode("iSupport Desktop");
		mobileRepClientNode = new TreeNode("iSupport Mobile Desktop");
		userClientNode = new TreeNode("iSupport End User Desktop");
		surveyClientNode = new TreeNode("iSupport Survey Functionality");
		databaseNode = new TreeNode("iSupport Databases");
	}

	/// <summary>
	/// Matches the selected node by reference against the stored node objects, then shows the text
	/// loaded by the last Activate.
	/// </summary>
	private void optionsTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
	{
		if(e.Node == repClientNode)
		{
			lblDescription.Text = _repClientDescription;
		}
		else if(e.Node == mobileRepClientNode)
		{
			lblDescription.Text = _mobileRepClientDescription;
		}
		else if(e.Node == userClientNode)
		{
			lblDescription.Text = _userClientDescription;
		}
		else if(e.Node == databaseNode)
		{
			lblDescription.Text = _databaseDescription;
		}
		else if(e.Node == surveyClientNode)
		{
			lblDescription.Text = _surveyClientDescription;
		}
	}
	#endregion
}
}

/*
 * Runs one step of a setup wizard where the user picks an IIS web site and names the virtual
 * directories for the parts being installed. Activate fills the site list once, fits the text
 * box's meaning and the panel layout to the Context flags, and then OnNext checks each visible
 * entry against IIS or a remote web service before writing it into Context. Context is the shared
 * state between this screen and the later wizard steps, and Activate must run before OnNext
 * because OnNext reads the panel visibility that Activate sets. Every failed check shows a
 * message, hides the progress label and returns without calling base.OnNext, so the wizard stays
 * on this screen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Text;
using System.Web.Services.Protocols;
using System.Windows.Forms;

using Fenvolia.cSupport.Setup.WizardScreenControls;
using Fenvolia.cSupport.Setup.RepClientConfigurationService;

using System.Reflection;
using System.Resources;


namespace Fenvolia.cSupport.Setup.WizardScreenControls
{
    public partial class SelectVirtualDirectoriesScreen : WizardScreen
    {
        /// <summary>
        /// Each control below is created, placed and given its default text in InitializeComponent.
        /// The rep, mobile, user and survey panels are stacked 41 to 42 pixels apart, starting at y
        /// = 128.
        /// </summary>
        private System.Windows.Forms.Label lblScreenDescription;
        private System.Windows.Forms.Panel pnlMobileRepVirDirName;
        private System.Windows.Forms.TextBox txtMobileRepVirDirName;
        private System.Windows.Forms.Label lblMobileRepVirDirName;
        private System.Windows.Forms.TextBox txtUserVirDirName;
        private System.Windows.Forms.Label lblUserVirDirName;
        private System.Windows.Forms.Panel pnlUserVirDirName;
        private System.Windows.Forms.Panel pnlSurveyVirDirName;
        private System.Windows.Forms.TextBox txtSurveyVirDirName;
        private System.Windows.Forms.Label lblSurveyVirDirName;
        private System.Windows.Forms.Panel pnlWebSiteNames;
        private System.Windows.Forms.Label lblWebSiteNames;
        private System.Windows.Forms.ComboBox uxComboBoxWebSites;
        private System.Windows.Forms.Label uxLabel_Validating;
        private System.Windows.Forms.Panel pnlRepVirDirName;
        private System.Windows.Forms.TextBox txtRepVirDirName;
        private System.Windows.Forms.Label lblRepVirDirName;
        /// <summary>
        /// Dispose releases this container only when it has been assigned.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// InitializeComponent must run first, since every member method here uses the controls it
        /// creates.
        /// </summary>
        public SelectVirtualDirectoriesScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The screen is shown only during an install that handles at least one of the four
        /// clients. An upgrade, or an install with all four flags false, skips this step.
        /// </summary>
        public override bool Display
        {
            get 
            {
                return Context.SetupType == SetupType.Install && 
                    (Context.HandleRepClient || Context.HandleMobileRepClient || Context.HandleUserClient || Context.HandleSurveyClient);
            }
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        #region Methods

        public override void Activate()
        {
            // The list is filled only the first time the screen is activated, so going back and
            // forward keeps the user's chosen site instead of rebinding the list.
            if (uxComboBoxWebSites.Items.Count == 0)
            {
                // Populate the combobox.
                List<string> webSiteNames = null;
                // The lookup depends on the IIS version. The 2008 and 2008 R2 servers share the
                // IIS7 path.
                if (Context.ServerVersion == SupportedServerVersions.Windows2003)
                {
                    webSiteNames = IIS6Services.GetWebSiteNames();
                }
                else if (Context.ServerVersion == SupportedServerVersions.Windows2008 || 
                    Context.ServerVersion == SupportedServerVersions.Windows2008R2)
                {
                    webSiteNames = IIS7Services.GetWebSiteNames();
                }

                // When no site is found, the wizard is sent back one step, but the method does not
                // return here, so the label and layout code below still runs.
                if (webSiteNames.Count == 0)
                {
                    MessageBox.Show("An IIS website could not be found. Ensure there is a website configured in IIS, then click Next to continue.", "IIS Website Not Found");
                    OnBack(this, new EventArgs());
                }
                else
                {
                    // Binding the list as the DataSource makes SelectedValue the chosen site name
                    // string, which OnNext reads.
                    uxComboBoxWebSites.DataSource = webSiteNames;
                }
            }

            txtRepVirDirName.Focus();

            // The same text box holds either a new virtual directory name (when this install
            // creates the desktop) or the URL of an existing desktop (when it does not). The
            // "http" prefix test tells the two apart, so a leftover value from the other mode is
            // replaced when the mode changes.
            if (Context.HandleRepClient)
            {
                lblScreenDescription.Text = rm.GetString("Install_SelectVirDirDescription");
                lblRepVirDirName.Text = rm.GetString("Install_SelectVirDirRepVirDirLabel");
                // Assign a default value if site hasn't been loaded previously
                if (txtRepVirDirName.Text.StartsWith("http"))
                {
                    txtRepVirDirName.Text = "Rep";
                }
            }
            else
            {
                // If no Rep isn't installing, the user must explicitly specify a URL for the existing one rather than assuming an existing install is on the local box
                lblScreenDescription.Text = rm.GetString("Install_SelectVirDirDescriptionNoRep");
                lblRepVirDirName.Text = rm.GetString("Install_SelectVirDirRepUrlLabel");
                // Assign a default value if site hasn't been loaded previously
                if (!txtRepVirDirName.Text.StartsWith("http"))
                {
                    txtRepVirDirName.Text = @"http://";
                }
            }
            
            // These Visible flags later decide which entries OnNext checks and stores, so they
            // must match the Context flags before Next is pressed.
            pnlMobileRepVirDirName.Visible = Context.HandleMobileRepClient;
            pnlUserVirDirName.Visible = Context.HandleUserClient;
            pnlSurveyVirDirName.Visible = Context.HandleSurveyClient;

            // Adjust the locations of the panels to make life easier on the user
            if (Context.HandleMobileRepClient == true)
            {
                // The mobile panel never moves and stays at y = 167. The user and survey panels
                // are moved up to close gaps left by hidden panels. With mobile shown, the first
                // panel after it sits at 209 and the next at 251.
                if (Context.HandleUserClient == true && Context.HandleSurveyClient == true)
                {
                    pnlUserVirDirName.Location = new Point(35, 209);
                    pnlSurveyVirDirName.Location = new Point(35, 251);
                }
                else if (Context.HandleUserClient == true)
                {
                    pnlUserVirDirName.Location = new Point(35, 209);
                }
                else if (Context.HandleSurveyClient == true)
                {
                    pnlSurveyVirDirName.Location = new Point(35, 209);
                }
            }
            else if (Context.HandleUserClient == true && Context.HandleSurveyClient == true)
            {
                // With mobile hidden, the user and survey panels move up one slot, to 167 and 209.
                pnlUserVirDirName.Location = new Point(35, 167);
                pnlSurveyVirDirName.Location = new Point(35, 209);
            }
            else if (Context.HandleUserClient == true)
            {
                pnlUserVirDirName.Location = new Point(35, 167);
            }
            else if (Context.HandleSurveyClient == true)
            {
                // For example, when only the survey client is handled, its panel moves from the
                // designer position 251 up to 167, just below the rep panel.
                pnlSurveyVirDirName.Location = new Point(35, 167);
            }
            lblScreenBriefDescrip.Text = rm.GetString("Install_SelectVirDirBriefDescription");
        }

        /// <summary>
        /// Wired to the Load event in InitializeComponent, so it runs once when the control is
        /// first created, not on every activation.
        /// </summary>
        private void SelectVirtualDirectoriesScreen_Load(object sender, EventArgs e)
        {
            pnlScreenHeader.Visible = true;
            lblScreenTitle.Text = rm.GetString("Wizard_SelectVirDirsTitle");
        }

        #endregion

        #region WizardScreen Overrides

        /// <summary>
        /// Checks the site choice, the desktop entry and each visible optional entry in a fixed
        /// order, writing each one into Context only after it passes. If a later check fails, the
        /// values that already passed stay written in Context. The base step is reached only when
        /// every check passes.
        /// </summary>
        protected override void OnNext(object sender, EventArgs e)
        {
            // Logs entry with a timestamp and the declaring type and method name, found through
            // reflection.
            Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));
            String ermsg = null;

            // On IIS6 the site name from the list is turned into a site ID. On IIS7 the name
            // itself is stored as WebSiteID. The existence checks below pass this value to the
            // matching IIS API.
            if (Context.ServerVersion == SupportedServerVersions.Windows2003)
            {
                Context.WebSiteID = IIS6Services.GetWebSiteIDFromName(uxComboBoxWebSites.SelectedValue.ToString());
            }
            else if (Context.ServerVersion == SupportedServerVersions.Windows2008 || 
                Context.ServerVersion == SupportedServerVersions.Windows2008R2)
            {
                Context.WebSiteID = uxComboBoxWebSites.SelectedValue.ToString();
            }

            // Refresh repaints the label right away, because the IIS and web service checks below
            // run on the UI thread and would otherwise hold back the repaint.
            uxLabel_Validating.Visible = true;
            uxLabel_Validating.Refresh();
            bool exists = false;

            // This is the new-directory mode that Activate set up, so the text is a virtual
            // directory name and not a URL.
            if (Context.HandleRepClient)
            {
                uxLabel_Validating.Text = "Validating Virtual Directory Names";
                uxLabel_Validating.Refresh();
                Trace.WriteLine(uxLabel_Validating.Text);

                // verify input
                if (txtRepVirDirName.Text.Trim() == "")
                {
                    MessageBox.Show("The iSupport Desktop virtual directory name must be entered before continuing.", "Invalid Virtual Directory");
                    txtRepVirDirName.Focus();
                    uxLabel_Validating.Visible = false;
                    return;
                }

                // verify the virtual directory doesn't already exist
                if (Context.SetupType == SetupType.Install)
                {
                    if (Context.ServerVersion == SupportedServerVersions.Windows2003)
                    {
                        IISVirtualDirectory vDir = new IISVirtualDirectory(txtRepVirDirName.Text, Context.WebSiteID);
                        exists = vDir.Exists;
                    }
                    else if (Context.ServerVersion == SupportedServerVersions.Windows2008 || 
                        Context.ServerVersion == SupportedServerVersions.Windows2008R2)
                    {
                        exists = IIS7Services.GetVirtualDirectory(txtRepVirDirName.Text, Context.WebSiteID) != null;
                    }

                    if (exists)
                    {
                        ermsg = @"The virtual directory specified for the iSupport Desktop already exists.  An unused virtual directory name must be specified before continuing.";
                        MessageBox.Show(ermsg, "Invalid Virtual Directory");
                        Trace.WriteLine(ermsg);
                        txtRepVirDirName.Focus();
                        uxLabel_Validating.Visible = false;
                        return;
                    }
                }

                // The text is stored untrimmed. Only the empty check above trims it.
                Context.RepVirtualDirectory = txtRepVirDirName.Text;
            }
            else
            {
                // This is URL mode: the text must name an existing desktop, and that desktop is
                // checked over the network instead of in local IIS.
                uxLabel_Validating.Text = "Validating iSupport Desktop URL";
                uxLabel_Validating.Refresh();

                // verify input
                if (txtRepVirDirName.Text.Trim() == "")
                {
                    MessageBox.Show("The URL for the iSupport Desktop must be entered before continuing.", "Invalid URL");
                    txtRepVirDirName.Focus();
                    uxLabel_Validating.Visible = false;
                    return;
                }

                // There are two checks: the Uri constructor rejects text that is not an absolute
                // URI, and the service call confirms that a desktop answers at that address.
                try
                {
                    // first pass Uri parsing
                    Uri repUri = new Uri(txtRepVirDirName.Text, UriKind.Absolute);

                    // second pass validation that the uri is really an existing iSupport Desktop
                    ConfigurationService item
                        = new ConfigurationService();
                    // The call runs as the Windows account running setup.
                    item.Credentials = CredentialCache.DefaultCredentials;
                    item.Url = txtRepVirDirName.Text.TrimEnd('/') + "/WebServices/ConfigurationService.asmx";
                    String version = item.GetApplicationVersion();

                    // compare the version to the target version, ensuring they match prior to continuing
                    if (version != Context.TargetVersionNumber)
                    {
                        ermsg = string.Format(@"The specified iSupport Desktop is at version {0}.{2}The iSupport Desktop must be upgraded to verion {1} before continuing.",
                            version, Context.TargetVersionNumber, Environment.NewLine);
                        Trace.WriteLine(ermsg);
                        MessageBox.Show(ermsg, "Invalid URL");
                        txtRepVirDirName.Focus();
                        uxLabel_Validating.Visible = false;
                        return;
                    }
                }
                catch (UriFormatException uriex)
                {
                    ermsg = @"The format of the URL specified for the iSupport Desktop is not valid. A valid URL must be specified before continuing.";
                    Trace.WriteLine(ermsg);
                    Trace.WriteLine(Fenvolia.Exceptions.ExceptionManager.BuildMessage(uriex));
                    MessageBox.Show(ermsg, "Invalid URL");
                    txtRepVirDirName.Focus();
                    uxLabel_Validating.Visible = false;
                    return;
                }
                catch (Exception webex) when (webex is WebException || webex is SoapException || webex is InvalidOperationException)
                {
                    ermsg = @"The URL specified for the iSupport Desktop could not be verified.";
                    Trace.WriteLine(ermsg);
                    Trace.WriteLine(Fenvolia.Exceptions.ExceptionManager.BuildMessage(webex));
                    MessageBox.Show(ermsg, "Invalid URL");
                    txtRepVirDirName.Focus();
                    uxLabel_Validating.Visible = false;
                    return;
                }

                // The URL is stored exactly as typed, with any trailing slash kept. The slash was
                // trimmed only for building the service address.
                Context.RepClientUrl = txtRepVirDirName.Text;
            }

            // The same message is shown again because the URL branch replaced it with its own
            // text.
            uxLabel_Validating.Text = "Validating Virtual Directory Names";
            uxLabel_Validating.Refresh();
            Trace.WriteLine(uxLabel_Validating.Text);

            // Visible here reflects the Context.HandleMobileRepClient value that Activate applied,
            // so an entry the user cannot see is neither checked nor stored.
            if (pnlMobileRepVirDirName.Visible == true)
            {
                if (txtMobileRepVirDirName.Text.Trim() == "")
                {
                    MessageBox.Show("The iSupport Mobile Desktop virtual directory name must be entered before continuing.", "Invalid Virtual Directory");
                    txtMobileRepVirDirName.Focus();
                    uxLabel_Validating.Visible = false;
                    return;
                }

                // verify the virtual directory doesn't already exist
                if (Context.SetupType == SetupType.Install)
                {
                    if (Context.ServerVersion == SupportedServerVersions.Windows2003)
                    {
                        IISVirtualDirectory vDir = new IISVirtualDirectory(txtMobileRepVirDirName.Text, Context.WebSiteID);
                        exists = vDir.Exists;
                    }
                    else if (Context.ServerVersion == SupportedServerVersions.Windows2008 || 
                        Context.ServerVersion == SupportedServerVersions.Windows2008R2)
                    {
                        // On IIS7, the directory counts as existing when the lookup returns an
                        // object, and as free when it returns null.
                        exists = IIS7Services.GetVirtualDirectory(txtMobileRepVirDirName.Text, Context.WebSiteID) != null;
                    }

                    if (exists)
                    {
                        ermsg = @"The virtual directory specified for the iSupport Mobile Desktop already exists.  An unused virtual directory name must be specified before continuing.";
                        Trace.WriteLine(ermsg);
                        MessageBox.Show(ermsg, "Invalid Virtual Directory");
                        txtMobileRepVirDirName.Focus();
                        uxLabel_Validating.Visible = false;
                        return;
                    }
                }

                Context.MobileRepVirtualDirectory = txtMobileRepVirDirName.Text;
            }

            // These are the same empty and existence checks as for the mobile entry, applied to
            // the user desktop name.
            if (pnlUserVirDirName.Visible == true)
            {
                if (txtUserVirDirName.Text.Trim() == "")
                {
                    MessageBox.Show("The iSupport End User Desktop virtual directory name must be entered before continuing.", "Invalid Virtual Directory");
                    txtUserVirDirName.Focus();
                    uxLabel_Validating.Visible = false;
                    return;
                }

                // verify the virtual directory doesn't already exist
                if (Context.SetupType == SetupType.Install)
                {
                    if (Context.ServerVersion == SupportedServerVersions.Windows2003)
                    {
                        IISVirtualDirectory vDir = new IISVirtualDirectory(txtUserVirDirName.Text, Context.WebSiteID);
                        exists = vDir.Exists;
                    }
                    else if (Context.ServerVersion == SupportedServerVersions.Windows2008 || 
                        Context.ServerVersion == SupportedServerVersions.Windows2008R2)
                    {
                        exists = IIS7Services.GetVirtualDirectory(txtUserVirDirName.Text, Context.WebSiteID) != null;
                    }

                    if (exists)
                    {
                        ermsg = @"The virtual directory specified for the iSupport End User Desktop already exists.  An unused virtual directory name must be specified before continuing.";
                        Trace.WriteLine(ermsg);
                        MessageBox.Show(ermsg, "Invalid Virtual Directory");
                        txtUserVirDirName.Focus();
                        uxLabel_Validating.Visible = false;
                        return;
                    }
                }

                Context.UserVirtualDirectory = txtUserVirDirName.Text;
            }

            // These are the same checks again for the survey name. It is the last entry checked
            // before the base step runs.
            if (pnlSurveyVirDirName.Visible == true)
            {
                if (txtSurveyVirDirName.Text.Trim() == "")
                {
                    MessageBox.Show("The iSupport Survey virtual directory name must be entered before continuing.", "Invalid Virtual Directory");
                    txtSurveyVirDirName.Focus();
                    uxLabel_Validating.Visible = false;
                    return;
                }

                // verify the virtual directory doesn't already exist
                if (Context.SetupType == SetupType.Install)
                {
                    if (Context.ServerVersion == SupportedServerVersions.Windows2003)
                    {
                        IISVirtualDirectory vDir = new IISVirtualDirectory(txtSurveyVirDirName.Text, Context.WebSiteID);
                        exists = vDir.Exists;
                    }
                    else if (Context.ServerVersion == SupportedServerVersions.Windows2008 || 
                        Context.ServerVersion == SupportedServerVersions.Windows2008R2)
                    {
                        exists = IIS7Services.GetVirtualDirectory(txtSurveyVirDirName.Text, Context.WebSiteID) != null;
                    }

                    if (exists)
                    {
                        ermsg = @"The virtual directory specified for the iSupport Survey functionality already exists.  An unused virtual directory name must be specified before continuing.";
                        Trace.WriteLine(ermsg);
                        MessageBox.Show(ermsg, "Invalid Virtual Directory");
                        txtSurveyVirDirName.Focus();
                        uxLabel_Validating.Visible = false;
                        return;
                    }
                }

                Context.SurveyVirtualDirectory = txtSurveyVirDirName.Text;
            }

            // The progress label is hidden before moving on, since the failure paths above hid it
            // on their own returns.
            uxLabel_Validating.Visible = false;
            // The wizard moves to the next screen only here, after every handled entry has passed
            // and been stored in Context.
            base.OnNext(sender, e);
        }

        #endregion

    }
}

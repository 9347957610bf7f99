/*
 * Builds a plain-text summary of the pending setup from the shared Context and shows it before the
 * work starts. Activate rebuilds the summary by branching on install, upgrade or uninstall, and
 * fills the read-only text box in a single assignment. Load sets the screen title, while Activate
 * sets the brief description to match the setup type. OnNext checks, for installs that include the
 * databases on a server that is not a local SQL Server instance, whether database logins can be
 * set up for the web and service accounts. It moves the wizard on only when every check passes.
 */
#region Using Directives

using System;
using System.Data;
using System.Windows.Forms;


#endregion

namespace Fenvolia.cSupport.Setup.WizardScreenControls {
    /// <summary>
    /// Context, rm, the header labels and the navigation buttons come from WizardScreen; this
    /// screen only reads Context and never changes it.
    /// </summary>
    public class ReviewSettingScreen : WizardScreen {

        /// <summary>
        /// Read-only, scrollable box whose whole text is replaced by each call to Activate.
        /// </summary>
        private System.Windows.Forms.TextBox txtReview;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Controls are built here, but the review text stays empty until Activate runs.
        /// </summary>
        public ReviewSettingScreen() {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // The components container is disposed only on an explicit Dispose, not when called
            // from a finalizer.
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each call starts from a new builder, so returning to this screen after changing earlier
        /// choices shows current values. Line breaks are written as "\r\n" pairs because the
        /// multiline TextBox breaks lines on that pair. A SetupType outside the three cases leaves
        /// the description label unchanged and the box empty.
        /// </summary>
        public override void Activate() {
            System.Text.StringBuilder review = new System.Text.StringBuilder();
            switch(Context.SetupType) {
                case SetupType.Install:
                    lblScreenBriefDescrip.Text = rm.GetString("Install_ReviewSettingsBriefDescription");
                    // ".0" is appended to the product version, so a returned "9.1" would read
                    // "9.1.0".
                    review.Append("Installing iSupport version " + SetupUtility.GetProductVersion() + ".0\r\n\r\n");
                    // The pool and account section appears only when a web client is chosen.
                    // Because the service-account lines are nested here too, a database-only
                    // install lists neither.
                    if(Context.HandleUserClient || Context.HandleMobileRepClient || Context.HandleSurveyClient || Context.HandleRepClient) {
                        if(!Context.AddToPreviousInstallation) {
                            review.Append("Creating application pool: " + Context.ApplicationPoolID + "\r\n");
                        } else {
                            review.Append("Using existing application pool: " + Context.ApplicationPoolID + "\r\n");
                        }
                        if(Context.CreateNewWebUserAccount) {
                            review.Append("Creating user account: " + Context.NewWebUserName);
                        } else {
                            // When adding to a previous installation, the account name is read
                            // from the live IIS pool configuration rather than from Context.
                            if(!Context.AddToPreviousInstallation) {
                                review.Append("Using existing account: " + Context.ExistingWebUserAccount.Name);
                            } else {
                                review.Append("Using existing account: ");
                                // For any other server version nothing follows the "Using existing
                                // account: " label.
                                switch(Context.ServerVersion) {
                                    case SupportedServerVersions.Windows2003:
                                        review.Append(IIS6Services.GetUserName(Context.ApplicationPoolID));
                                        break;
                                    case SupportedServerVersions.Windows2008:
                                    case SupportedServerVersions.Windows2008R2:
                                        var applicationPool = IIS7Services.GetApplicationPool(Context.ApplicationPoolID);
                                        var userName = applicationPool.ProcessModel.UserName;
                                        // IIS stores local accounts as ".\name". The prefix is
                                        // swapped for the machine name, so ".\websvc" on machine
                                        // WEB01 shows as "WEB01\websvc".
                                        if(userName.StartsWith(@".\")) userName = userName.Replace(@".\", Environment.MachineName + @"\");
                                        review.Append(userName);
                                        break;
                                }
                            }
                        }
                        // Ends the account line whichever branch above produced it.
                        review.Append("\r\n");
                        // The service account is listed when the databases or the Desktop are
                        // handled.
                        if(Context.HandleDatabase || Context.HandleRepClient) {
                            if(Context.CreateNewServiceUserAccount) {
                                review.Append("Creating service account: " + Context.NewServiceUserName);
                            } else {
                                review.Append("Using existing service account: " + Context.ExistingServiceUserAccount.Name);
                            }
                        }
                        review.Append("\r\n\r\n");
                    }

                    // Component blocks always appear in the order Desktop, Mobile Desktop, End
                    // User Desktop, Survey, each followed by a blank line.
                    if(Context.HandleRepClient) {
                        review.Append("Installing the iSupport Desktop\r\n");
                        review.Append("  Physical Directory: " + Context.RepClientFilePath + "\r\n");
                        review.Append("  Virtual Directory: " + Context.RepVirtualDirectory + "\r\n\r\n");
                    }

                    if(Context.HandleMobileRepClient) {
                        review.Append("Installing the iSupport Mobile Desktop\r\n");
                        review.Append("  Physical Directory: " + Context.MobileRepClientFilePath + "\r\n");
                        review.Append("  Virtual Directory: " + Context.MobileRepVirtualDirectory + "\r\n\r\n");
                    }

                    if(Context.HandleUserClient) {
                        review.Append("Installing the iSupport End User Desktop\r\n");
                        review.Append("  Physical Directory: " + Context.UserClientFilePath + "\r\n");
                        review.Append("  Virtual Directory: " + Context.UserVirtualDirectory + "\r\n\r\n");
                    }

                    if(Context.HandleSurveyClient) {
                        review.Append("Installing the iSupport Survey functionality\r\n");
                        review.Append("  Physical Directory: " + Context.SurveyClientFilePath + "\r\n");
                        review.Append("  Virtual Directory: " + Context.SurveyVirtualDirectory + "\r\n\r\n");
                    }

                    if(Context.HandleDatabase) {
                        // The format inserts " cSupportReporting," only when reporting is
                        // installed. When true the list reads "cSupport_Workflow,
                        // cSupportReporting, cSurvey"; when false it reads "cSupport_Workflow,
                        // cSurvey".
                        review.Append(string.Format("Installing the cSupport, cSupport_Archive, cSupport_Workflow,{0} cSurvey and cAsset databases", Context.InstallSqlReporting ? " cSupportReporting," : string.Empty));
                        review.Append("\r\n");
                        review.Append("  Server: " + Context.DatabaseServerName);
                        review.Append("\r\n");
                    }

                    // The reporting section needs both the Desktop and reporting. Removing
                    // "/ReportService2005.asmx" shows the base address, so a URL ending
                    // "/ReportServer/ReportService2005.asmx" is shown ending "/ReportServer".
                    if(Context.HandleRepClient && Context.InstallSqlReporting) {
                        review.Append("\r\n");
                        review.Append("Using SQL Server Reporting Server located at: " + "\r\n");
                        review.AppendFormat("  URL: {0}", Context.ReportServerUrl.Replace("/ReportService2005.asmx", ""));
                        review.Append("\r\n");
                    }

                    break;
                case SetupType.Upgrade:
                    lblScreenBriefDescrip.Text = rm.GetString("Upgrade_ReviewSettingsBriefDescription");
                    // Upgrade reports the currently installed version and the product version,
                    // with ".0" appended to the latter.
                    review.Append("Upgrading iSupport version " + Context.CurrentInstallVersionNumber + " to version " + SetupUtility.GetProductVersion() + ".0.\r\n\r\n");
                    // Upgrade blocks list only physical directories, since no virtual directories
                    // are shown for an upgrade.
                    if(Context.HandleRepClient) {
                        review.Append("Upgrading the iSupport Desktop");
                        review.Append("\r\n");
                        review.Append("  Physical Directory: " + Context.RepClientFilePath);
                        review.Append("\r\n\r\n");
                    }

                    if(Context.HandleMobileRepClient) {
                        review.Append("Upgrading the iSupport Mobile Desktop");
                        review.Append("\r\n");
                        review.Append("  Physical Directory: " + Context.MobileRepClientFilePath);
                        review.Append("\r\n\r\n");
                    }

                    if(Context.HandleUserClient) {
                        review.Append("Upgrading the iSupport End User Desktop");
                        review.Append("\r\n");
                        review.Append("  Physical Directory: " + Context.UserClientFilePath);
                        review.Append("\r\n\r\n");
                    }

                    if(Context.HandleSurveyClient) {
                        review.Append("Upgrading the iSupport Survey functionality");
                        review.Append("\r\n");
                        review.Append("  Physical Directory: " + Context.SurveyClientFilePath);
                        review.Append("\r\n\r\n");
                    }

                    if(Context.HandleDatabase) {
                        // Unlike install, this list always includes cSupportReporting, whatever
                        // InstallSqlReporting holds.
                        review.Append("Upgrading the cSupport, cSupport_Archive, cSupport_Workflow, cSupportReporting, cSurvey and cAsset database");
                        review.Append("\r\n");
                        review.Append("  Server: " + Context.DatabaseServerName);
                        review.Append("\r\n");
                    }

                    // For upgrades the reporting section depends on the Desktop alone, not on
                    // InstallSqlReporting.
                    if(Context.HandleRepClient) {
                        review.Append("\r\n");
                        review.Append("Using SQL Server Reporting Server located at: " + "\r\n");
                        review.AppendFormat("  URL: {0}", Context.ReportServerUrl.Replace("/ReportService2005.asmx", ""));
                        review.Append("\r\n");
                    }
                    break;
                case SetupType.Uninstall:
                    lblScreenBriefDescrip.Text = rm.GetString("Uninstall_ReviewSettingsBriefDescription");
                    // The header names the client version when any web client is removed,
                    // otherwise the databases. With neither chosen, only the blank lines below are
                    // written.
                    if(Context.HandleRepClient || Context.HandleUserClient || Context.HandleMobileRepClient || Context.HandleSurveyClient)
                        review.Append("Uninstalling iSupport version " + Context.CurrentInstallVersionNumber);
                    else if(Context.HandleDatabase)
                        review.Append("Uninstalling iSupport databases ");
                    review.Append("\r\n\r\n");

                    // When all four clients are removed, one combined block names the shared
                    // application directory and warns that everything in it is deleted. Otherwise
                    // each chosen client is listed on its own.
                    if(Context.HandleRepClient && Context.HandleUserClient && Context.HandleSurveyClient && Context.HandleMobileRepClient) {
                        review.Append("Removing the iSupport Desktop, iSupport Mobile Desktop, iSupport Survey functionality, and iSupport End User Desktop.\r\n");
                        review.Append("  Application Directory: " + Context.ApplicationFilePath + "\r\n");
                        review.Append("  Any virtual directories used to access the iSupport Desktop.\r\n");
                        review.Append("  Any virtual directories used to access the iSupport Mobile Desktop.\r\n");
                        review.Append("  Any virtual directories used to access the iSupport End User Desktop.\r\n");
                        review.Append("  Any virtual directories used to access the iSupport Survey functionality.\r\n\r\n");
                        review.Append("The specified application directory and ALL files contained within it will be removed.\r\n\r\n");
                    } else {
                        if(Context.HandleRepClient) {
                            review.Append("Removing the iSupport Desktop\r\n");
                            review.Append("  Physical Directory: " + Context.RepClientFilePath + "\r\n  Any virtual directories used to access the iSupport Desktop.\r\n\r\n");
                        }
                        if(Context.HandleMobileRepClient) {
                            review.Append("Removing the iSupport Mobile Desktop\r\n");
                            review.Append("  Physical Directory: " + Context.MobileRepClientFilePath + "\r\n  Any virtual directories used to access the iSupport Mobile Desktop.\r\n\r\n");
                        }
                        if(Context.HandleUserClient) {
                            review.Append("Removing the iSupport End User Desktop");
                            review.Append("\r\n");
                            review.Append("  Physical Directory: " + Context.UserClientFilePath);
                            review.Append("\r\n");
                            review.Append("  Any virtual directories used to access the iSupport End User Desktop.\r\n\r\n");
                        }
                        if(Context.HandleSurveyClient) {
                            review.Append("Removing the iSupport Survey functionality");
                            review.Append("\r\n");
                            review.Append("  Physical Directory: " + Context.SurveyClientFilePath);
                            review.Append("\r\n");
                            review.Append("  Any virtual directories used to access the iSupport Survey functionality.\r\n\r\n");
                        }
                    }
                    if(Context.HandleDatabase) {
                        // This is the last text written for uninstall, so no trailing line break
                        // follows the server name.
                        review.Append("Removing the cSupport, cSupport_Archive, cSupport_Workflow, cSurvey, and cAsset databases and all of the data contained within them.");
                        review.Append("\r\n");
                        review.Append("  Server: " + Context.DatabaseServerName);
                    }
                    break;
            }
            // Assigning once at the end avoids updating the TextBox for each fragment.
            txtReview.Text = review.ToString();
        }

        /// <summary>
        /// Only the title is set on Load; the brief description depends on the setup type and is
        /// set in Activate.
        /// </summary>
        private void ReviewSettingScreen_Load(object sender, EventArgs e) {
            lblScreenTitle.Text = rm.GetString("Wizard_ReviewSettingsTitle");
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.txtReview = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblScreenBriefDescrip
            // 
            this.lblScreenBriefDescrip.Name = "lblScreenBriefDescrip";
            // 
            // lblScreenTitle
            // 
            this.lblScreenTitle.Name = "lblScreenTitle";
            // 
            // pnlScreenHeader
            // 
            this.pnlScreenHeader.Name = "pnlScreenHeader";
            // 
            // btnBack
            // 
            this.btnBack.Name = "btnBack";
            // 
            // btnCancel
            // 
            this.btnCancel.Name = "btnCancel";
            // 
            // btnNext
            // 
            this.btnNext.Name = "btnNext";
            // 
            // txtReview
            // 
            this.txtReview.BackColor = System.Drawing.SystemColors.Control;
            this.txtReview.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtReview.Location = new System.Drawing.Point(16, 72);
            this.txtReview.Multiline = true;
            this.txtReview.Name = "txtReview";
            this.txtReview.ReadOnly = true;
            this.txtReview.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtReview.Size = new System.Drawing.Size(472, 224);
            this.txtReview.TabIndex = 14;
            this.txtReview.Text = "";
            // 
            // ReviewSettingScreen
            // 
            this.Controls.Add(this.txtReview);
            this.Name = "ReviewSettingScreen";
            this.Load += new System.EventHandler(this.ReviewSettingScreen_Load);
            this.Controls.SetChildIndex(this.pnlScreenHeader, 0);
            this.Controls.SetChildIndex(this.txtReview, 0);
            this.Controls.SetChildIndex(this.btnNext, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnBack, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Validation runs before base.OnNext, so any collected message keeps the wizard on this
        /// screen. Entry is traced with the declaring type and method name.
        /// </summary>
        protected override void OnNext(object sender, EventArgs e) {
            System.Diagnostics.Trace.WriteLine(DateTime.Now.ToString() + " - Entering " + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
            System.Text.StringBuilder message = new System.Text.StringBuilder();
            // Checks run only for installs that include the databases; upgrades and uninstalls go
            // straight to base.OnNext.
            if(Context.SetupType == SetupType.Install && Context.HandleDatabase) {

                System.Diagnostics.Trace.WriteLine("Testing the ability to create database accounts.");
                var availableLocalSQLServerInstances = SqlServices.GetLocalSQLServers();
                // If the target server is among the local SQL Server instances, all account checks
                // are skipped and the wizard proceeds.
                if(!availableLocalSQLServerInstances.Contains(Context.ConnectionString.Server)) {
                    // A new web account is not tested, and its message is added unconditionally,
                    // so with a non-local server this choice always blocks advancing.
                    if(Context.CreateNewWebUserAccount) {
                        message.AppendLine(rm.GetString("Install_ReviewSettingsNewWebUser"));
                    }
                    else {
                        System.Diagnostics.Trace.WriteLine("Testing adding the Web User Account on SQL Server");
                        // A false result from TryGrantLogin for the existing web account adds its
                        // resource message.
                        if(!SqlServices.TryGrantLogin(Context.ExistingWebUserAccount, Context.ConnectionString)) message.AppendLine(rm.GetString("Install_ReviewSettingsExistingWebUser"));
                    }
                    // The service account follows the same rule: a new account always adds a
                    // message, and an existing one adds a message only when the login attempt
                    // fails.
                    if(Context.CreateNewServiceUserAccount) {
                        message.AppendLine(rm.GetString("Install_ReviewSettingsNewServiceUser"));
                    } else {
                        System.Diagnostics.Trace.WriteLine("Testing adding the Service Account on SQL Server");
                        if(!SqlServices.TryGrantLogin(Context.ExistingServiceUserAccount, Context.ConnectionString)) message.AppendLine(rm.GetString("Install_ReviewSettingsExistingServiceUser"));
                    }
                }                
            }
            // An empty builder means no check failed, or none applied.
            if(message.Length == 0) {
                base.OnNext(sender, e);
                return;
            }
            // All collected messages appear in one box and are also traced; the wizard stays put.
            MessageBox.Show(message.ToString());
            System.Diagnostics.Trace.WriteLine(message.ToString());
        }
    }
}

/*
 * A wizard screen that collects the Windows account for a web or service user. The account is
 * either a new local account to create or an existing account picked from a directory browser. The
 * UserType passed to the constructor decides the wording, which radio options appear and which
 * Context fields are read and written. Display decides whether the wizard shows the screen at all,
 * and on upgrades it may detect and store the account itself. OnNext runs formIsValid and only
 * copies the entries into Context and moves on when every check passes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Security.Principal;

using Fenvolia.cSupport.ActiveDirectoryObjectPickerDialog;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Setup.WizardScreenControls
{
	/// <summary>
	/// Allows the installer to enter either a new user to create or an existing user.
	/// </summary>
	public class EnterUserInfo : WizardScreen
	{
        /// <summary>
        /// Each value selects the texts shown, whether the new/existing choice is offered and which
        /// group of Context properties OnNext fills; WebUser and DBWebUser share the web-user
        /// properties.
        /// </summary>
        public enum UserType 
        { 
            WebUser, 
            DBWebUser,
            ServiceUser
        };

        #region Private Variables
        /// <summary>
        /// Null until btnBrowse_Click builds an entry from the picker; when the existing-account
        /// option is checked, formIsValid refuses to continue while it is still null.
        /// </summary>
        private DirectoryEntry _user = null;
        #endregion

        private System.Windows.Forms.Label lblScreenDescription;
		private System.Windows.Forms.RadioButton rbtnCreateNewAccount;
		private System.Windows.Forms.RadioButton rbtnChooseExistingAccount;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.TextBox txtNewUserPassword;
		private System.Windows.Forms.TextBox txtNewUserDescription;
		private System.Windows.Forms.TextBox txtNewUserFullName;
		private System.Windows.Forms.TextBox txtNewUserName;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label lblFullName;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.Panel pnlNewUser;
		private System.Windows.Forms.Panel pnlExistingUser;
		private System.Windows.Forms.Label lblExistingUserPassword;
		private System.Windows.Forms.TextBox txtExistingUserName;
		private System.Windows.Forms.TextBox txtExistingUserPassword;
		private System.Windows.Forms.Label lblExistingUserName;
        private System.Windows.Forms.Label lblConfimPassword;
        private System.Windows.Forms.TextBox txtConfirmPassword;
        private System.Windows.Forms.Panel uxRadioOptionPanel;
		private System.ComponentModel.IContainer components;


        /// <summary>
        /// Initializes a new instance of the <see cref="EnterUserInfo"/> class.
        /// </summary>
        public EnterUserInfo(UserType user)
		{
			// The controls must exist before anything else touches them; User is only stored here,
			// and Activate, Display and the Load handler read it later.
			InitializeComponent();
            User = user;
        }


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed disposal releases the designer container; the base class then completes
			// disposal in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


        /// <summary>
        /// True only when the database is handled and none of the four client kinds is. Example:
        /// HandleDatabase true with all clients false gives true; turning on HandleSurveyClient
        /// alone makes it false.
        /// </summary>
        private bool IsDbOnly
        { get { return Context.HandleDatabase && (!Context.HandleRepClient && !Context.HandleMobileRepClient
                    && !Context.HandleUserClient && !Context.HandleSurveyClient); } }

		/// <summary>
		/// Called when the user navigates to this screen.
		/// </summary>
		public override void Activate()
		{
            // Activate runs on each visit to the screen, so this visibility and the texts below
            // are recomputed from Context every time rather than kept from a previous visit.
            uxRadioOptionPanel.Visible = true;

            switch (User)
            {
                case UserType.WebUser:
                    lblScreenDescription.Text = rm.GetString("Install_EnterWebUserInfoDescription");

                    // The new/existing choice is offered to the web user only when both the rep
                    // client and the database are handled; otherwise the screen is locked to an
                    // existing account.
                    if (Context.HandleRepClient && Context.HandleDatabase)
                    {
                        uxRadioOptionPanel.Visible = true;
                    }
                    else
                    {
                        // Checking this button raises CheckedChanged, whose handler hides the
                        // new-user panel and shows the existing-user panel, so the visible panel
                        // follows the forced choice.
                        rbtnChooseExistingAccount.Checked = true;
                        uxRadioOptionPanel.Visible = false;
                    }

                    break;

                case UserType.DBWebUser:
                    lblScreenDescription.Text = rm.GetString("Install_EnterDbOnlyWebUserInfoDescription");

                    // A database-only web user can only be an existing account, so the choice is
                    // always hidden for this type.
                    rbtnChooseExistingAccount.Checked = true;
                    uxRadioOptionPanel.Visible = false;

                    break;

                case UserType.ServiceUser:
                    // For the service user the create option also requires a fresh install;
                    // upgrades and other combinations are limited to an existing account.
                    if (Context.HandleRepClient && Context.HandleDatabase && Context.SetupType == SetupType.Install)
                    {
                        uxRadioOptionPanel.Visible = true;
                    }
                    else
                    {
                        rbtnChooseExistingAccount.Checked = true;
                        uxRadioOptionPanel.Visible = false;
                    }

                    // The description differs only by IsDbOnly; the radio-panel decision above
                    // does not depend on it.
                    if (IsDbOnly)
                    {
                        lblScreenDescription.Text = rm.GetString("Install_EnterDbOnlyServiceUserInfoDescription");
                    }
                    else
                    {
                        lblScreenDescription.Text = rm.GetString("Install_EnterServiceUserInfoDescription");
                    }

                    break;
            }


            if (User == UserType.ServiceUser)
            {
                // These defaults overwrite the new-account boxes on every activation, so edits a
                // user made to them before navigating away are replaced; the password boxes are
                // left untouched.
                txtNewUserName.Text = rm.GetString("Install_ServiceUserAccountName");
                txtNewUserFullName.Text = rm.GetString("Install_ServiceUserAccountFullName");
                txtNewUserDescription.Text = rm.GetString("Install_ServiceUserAccountDescription");
            }
            else
            {
                txtNewUserName.Text = rm.GetString("Install_WebUserAccountName");
                txtNewUserFullName.Text = rm.GetString("Install_WebUserAccountFullName");
                txtNewUserDescription.Text = rm.GetString("Install_WebUserAccountDescription");
            }

            txtNewUserName.Focus();
		}


        #region InitializeComponent
		/// <summary>
		/// Both account panels share the location (104, 150) and overlap; the existing-user panel
		/// starts hidden and the create-new radio button starts checked, so the create-new form is
		/// shown until a handler or Activate swaps them.
		/// </summary>
		private void InitializeComponent()
		{
            this.lblScreenDescription = new System.Windows.Forms.Label();
            this.rbtnCreateNewAccount = new System.Windows.Forms.RadioButton();
            this.rbtnChooseExistingAccount = new System.Windows.Forms.RadioButton();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.pnlNewUser = new System.Windows.Forms.Panel();
            this.lblConfimPassword = new System.Windows.Forms.Label();
            this.txtConfirmPassword = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtNewUserName = new System.Windows.Forms.TextBox();
            this.lblFullName = new System.Windows.Forms.Label();
            this.txtNewUserFullName = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtNewUserDescription = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtNewUserPassword = new System.Windows.Forms.TextBox();
            this.pnlExistingUser = new System.Windows.Forms.Panel();
            this.txtExistingUserName = new System.Windows.Forms.TextBox();
            this.txtExistingUserPassword = new System.Windows.Forms.TextBox();
            this.lblExistingUserName = new System.Windows.Forms.Label();
            this.lblExistingUserPassword = new System.Windows.Forms.Label();
            this.uxRadioOptionPanel = new System.Windows.Forms.Panel();
            this.pnlScreenHeader.SuspendLayout();
            this.pnlNewUser.SuspendLayout();
            this.pnlExistingUser.SuspendLayout();
            this.uxRadioOptionPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblScreenTitle
            // 
            this.lblScreenTitle.Size = new System.Drawing.Size(300, 16);
            // 
            // lblScreenDescription
            // 
            this.lblScreenDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblScreenDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblScreenDescription.Location = new System.Drawing.Point(37, 67);
            this.lblScreenDescription.Name = "lblScreenDescription";
            this.lblScreenDescription.Size = new System.Drawing.Size(432, 32);
            this.lblScreenDescription.TabIndex = 6;
            // 
            // rbtnCreateNewAccount
            // 
            this.rbtnCreateNewAccount.Checked = true;
            this.rbtnCreateNewAccount.Location = new System.Drawing.Point(0, -1);
            this.rbtnCreateNewAccount.Name = "rbtnCreateNewAccount";
            this.rbtnCreateNewAccount.Size = new System.Drawing.Size(160, 24);
            this.rbtnCreateNewAccount.TabIndex = 25;
            this.rbtnCreateNewAccount.TabStop = true;
            this.rbtnCreateNewAccount.Text = "Create New Local Account";
            this.rbtnCreateNewAccount.CheckedChanged += new System.EventHandler(this.rbtnCreateNewAccount_CheckedChanged);
            // 
            // rbtnChooseExistingAccount
            // 
            this.rbtnChooseExistingAccount.Location = new System.Drawing.Point(0, 23);
            this.rbtnChooseExistingAccount.Name = "rbtnChooseExistingAccount";
            this.rbtnChooseExistingAccount.Size = new System.Drawing.Size(160, 24);
            this.rbtnChooseExistingAccount.TabIndex = 17;
            this.rbtnChooseExistingAccount.Text = "Choose Existing Account";
            this.rbtnChooseExistingAccount.CheckedChanged += new System.EventHandler(this.rbtnChooseExistingAccount_CheckedChanged);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(296, 8);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 26;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // pnlNewUser
            // 
            this.pnlNewUser.Controls.Add(this.lblConfimPassword);
            this.pnlNewUser.Controls.Add(this.txtConfirmPassword);
            this.pnlNewUser.Controls.Add(this.lblUserName);
            this.pnlNewUser.Controls.Add(this.txtNewUserName);
            this.pnlNewUser.Controls.Add(this.lblFullName);
            this.pnlNewUser.Controls.Add(this.txtNewUserFullName);
            this.pnlNewUser.Controls.Add(this.lblDescription);
            this.pnlNewUser.Controls.Add(this.txtNewUserDescription);
            this.pnlNewUser.Controls.Add(this.lblPassword);
            this.pnlNewUser.Controls.Add(this.txtNewUserPassword);
            this.pnlNewUser.Location = new System.Drawing.Point(104, 150);
            this.pnlNewUser.Name = "pnlNewUser";
            this.pnlNewUser.Size = new System.Drawing.Size(336, 159);
            this.pnlNewUser.TabIndex = 17;
            // 
            // lblConfimPassword
            // 
            this.lblConfimPassword.Location = new System.Drawing.Point(8, 130);
            this.lblConfimPassword.Name = "lblConfimPassword";
            this.lblConfimPassword.Size = new System.Drawing.Size(64, 23);
            this.lblConfimPassword.TabIndex = 33;
            this.lblConfimPassword.Text = "Confirm";
            // 
            // txtConfirmPassword
            // 
            this.txtConfirmPassword.Location = new System.Drawing.Point(72, 130);
            this.txtConfirmPassword.Name = "txtConfirmPassword";
            this.txtConfirmPassword.PasswordChar = '*';
            this.txtConfirmPassword.Size = new System.Drawing.Size(256, 20);
            this.txtConfirmPassword.TabIndex = 34;
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new System.Drawing.Point(8, 8);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(64, 23);
            this.lblUserName.TabIndex = 25;
            this.lblUserName.Text = "User name:";
            // 
            // txtNewUserName
            // 
            this.txtNewUserName.Location = new System.Drawing.Point(72, 8);
            this.txtNewUserName.Name = "txtNewUserName";
            this.txtNewUserName.Size = new System.Drawing.Size(256, 20);
            this.txtNewUserName.TabIndex = 29;
            // 
            // lblFullName
            // 
            this.lblFullName.Location = new System.Drawing.Point(8, 32);
            this.lblFullName.Name = "lblFullName";
            this.lblFullName.Size = new System.Drawing.Size(64, 23);
            this.lblFullName.TabIndex = 26;
            this.lblFullName.Text = "Full name:";
            // 
            // txtNewUserFullName
            // 
            this.txtNewUserFullName.Location = new System.Drawing.Point(72, 32);
            this.txtNewUserFullName.Name = "txtNewUserFullName";
            this.txtNewUserFullName.Size = new System.Drawing.Size(256, 20);
            this.txtNewUserFullName.TabIndex = 30;
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(8, 56);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(64, 23);
            this.lblDescription.TabIndex = 27;
            this.lblDescription.Text = "Description";
            // 
            // txtNewUserDescription
            // 
            this.txtNewUserDescription.Location = new System.Drawing.Point(72, 56);
            this.txtNewUserDescription.Multiline = true;
            this.txtNewUserDescription.Name = "txtNewUserDescription";
            this.txtNewUserDescription.Size = new System.Drawing.Size(256, 40);
            this.txtNewUserDescription.TabIndex = 31;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(8, 104);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(64, 23);
            this.lblPassword.TabIndex = 28;
            this.lblPassword.Text = "Password";
            // 
            // txtNewUserPassword
            // 
            this.txtNewUserPassword.Location = new System.Drawing.Point(72, 104);
            this.txtNewUserPassword.Name = "txtNewUserPassword";
            this.txtNewUserPassword.PasswordChar = '*';
            this.txtNewUserPassword.Size = new System.Drawing.Size(256, 20);
            this.txtNewUserPassword.TabIndex = 32;
            // 
            // pnlExistingUser
            // 
            this.pnlExistingUser.Controls.Add(this.txtExistingUserName);
            this.pnlExistingUser.Controls.Add(this.txtExistingUserPassword);
            this.pnlExistingUser.Controls.Add(this.lblExistingUserName);
            this.pnlExistingUser.Controls.Add(this.lblExistingUserPassword);
            this.pnlExistingUser.Controls.Add(this.btnBrowse);
            this.pnlExistingUser.Location = new System.Drawing.Point(104, 150);
            this.pnlExistingUser.Name = "pnlExistingUser";
            this.pnlExistingUser.Size = new System.Drawing.Size(376, 159);
            this.pnlExistingUser.TabIndex = 27;
            this.pnlExistingUser.Visible = false;
            // 
            // txtExistingUserName
            // 
            this.txtExistingUserName.Location = new System.Drawing.Point(72, 10);
            this.txtExistingUserName.Name = "txtExistingUserName";
            this.txtExistingUserName.ReadOnly = true;
            this.txtExistingUserName.Size = new System.Drawing.Size(216, 20);
            this.txtExistingUserName.TabIndex = 33;
            // 
            // txtExistingUserPassword
            // 
            this.txtExistingUserPassword.Location = new System.Drawing.Point(72, 32);
            this.txtExistingUserPassword.Name = "txtExistingUserPassword";
            this.txtExistingUserPassword.PasswordChar = '*';
            this.txtExistingUserPassword.Size = new System.Drawing.Size(216, 20);
            this.txtExistingUserPassword.TabIndex = 34;
            // 
            // lblExistingUserName
            // 
            this.lblExistingUserName.Location = new System.Drawing.Point(8, 8);
            this.lblExistingUserName.Name = "lblExistingUserName";
            this.lblExistingUserName.Size = new System.Drawing.Size(64, 23);
            this.lblExistingUserName.TabIndex = 29;
            this.lblExistingUserName.Text = "User name:";
            // 
            // lblExistingUserPassword
            // 
            this.lblExistingUserPassword.Location = new System.Drawing.Point(8, 32);
            this.lblExistingUserPassword.Name = "lblExistingUserPassword";
            this.lblExistingUserPassword.Size = new System.Drawing.Size(64, 23);
            this.lblExistingUserPassword.TabIndex = 30;
            this.lblExistingUserPassword.Text = "Password";
            // 
            // uxRadioOptionPanel
            // 
            this.uxRadioOptionPanel.Controls.Add(this.rbtnCreateNewAccount);
            this.uxRadioOptionPanel.Controls.Add(this.rbtnChooseExistingAccount);
            this.uxRadioOptionPanel.Location = new System.Drawing.Point(35, 102);
            this.uxRadioOptionPanel.Name = "uxRadioOptionPanel";
            this.uxRadioOptionPanel.Size = new System.Drawing.Size(178, 45);
            this.uxRadioOptionPanel.TabIndex = 28;
            // 
            // EnterUserInfo
            // 
            this.Controls.Add(this.uxRadioOptionPanel);
            this.Controls.Add(this.pnlNewUser);
            this.Controls.Add(this.lblScreenDescription);
            this.Controls.Add(this.pnlExistingUser);
            this.Name = "EnterUserInfo";
            this.Load += new System.EventHandler(this.EnterUserInfoScreen_Load);
            this.Controls.SetChildIndex(this.pnlExistingUser, 0);
            this.Controls.SetChildIndex(
                this.lblScreenDescription, 0);
            this.Controls.SetChildIndex(
                this.pnlScreenHeader, 0);
            this.Controls.SetChildIndex(
                this.btnNext, 0);
            this.Controls.SetChildIndex(
                this.btnCancel, 0);
            this.Controls.SetChildIndex(
                this.btnBack, 0);
            this.Controls.SetChildIndex(
                this.pnlNewUser, 0);
            this.Controls.SetChildIndex(
                this.uxRadioOptionPanel, 0);
            this.pnlScreenHeader.ResumeLayout(false);
            this.pnlNewUser.ResumeLayout(false);
            this.pnlNewUser.PerformLayout();
            this.pnlExistingUser.ResumeLayout(false);
            this.pnlExistingUser.PerformLayout();
            this.uxRadioOptionPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion


        #region Properties

        /// <summary>
        /// Set only by the constructor and fixed for the screen's lifetime.
        /// </summary>
        private UserType User { get; set; }


        /// <summary>
        /// Gets a value indicating whether this <see cref="T:WizardScreen"/> should be displayed.
        /// </summary>
        /// <value></value>
        /// <returns>True if the screen should be displayed otherwise false.</returns>
        public override bool Display
        {
            // This getter can change Context: on an upgrade the account detection below stores a
            // found account and the application pool id, so the wizard can skip the screen.
            get
            {
                System.Diagnostics.Trace.WriteLine(string.Format("{0} - Entering EnterUserInfo.Display._get", DateTime.Now.ToString()));

                // Any setup type other than Install or Upgrade, and any user type that no case
                // below handles, leaves this false and hides the screen.
                bool displayScreen = false;
 

                #region Installation

                if (Context.SetupType == SetupType.Install)
                {
                   
                    switch (User)
                    {
                        case UserType.WebUser:
                            // For new web and/or rep client installation
                            if (!Context.AddToPreviousInstallation)
                            {
                                // Example: a fresh install that handles only the database gives
                                // false here, so the plain web-user screen is skipped and the
                                // DBWebUser screen (via IsDbOnly) is used instead.
                                if (Context.HandleRepClient || Context.HandleMobileRepClient || Context.HandleUserClient || Context.HandleSurveyClient)
                                {
                                    displayScreen = true;
                                }
                            }
                            
                            break;

                        case UserType.DBWebUser:
                            // Shown on install only in the database-only configuration; when any
                            // client is handled, the WebUser screen collects the web account
                            // instead.
                            if (IsDbOnly)
                            {
                                displayScreen = true;
                            }

                            break;
                        // The service account is needed on install whenever the database or the
                        // rep client is handled.
                        case UserType.ServiceUser:
                            // For new service installation
                            if (Context.HandleDatabase || Context.HandleRepClient)
                            {
                                displayScreen = true;
                            }

                            break;
                    }
                }

                #endregion


                #region Upgrade

                if(Context.SetupType == SetupType.Upgrade)
                {
                    switch (User)
                    {
                        // WebUser has no case here, so on an upgrade only the DBWebUser screen can
                        // ask for the web account.
                        case UserType.DBWebUser:

                            // Handle migration if rep client in web app and also need creds to migrate database

                            if (Context.HandleRepClient)
                            {
                                // If the app pool user is determined, then skip this screen otherwise we need to ask for the app pool user
                                DirectoryEntry appPoolUser = GetApplicationPoolUser();
                                
                                // A detected application pool user is stored and the screen is
                                // skipped; a failed detection, including one where an exception
                                // was swallowed, returns null and the screen is shown so the
                                // account can be entered by hand.
                                if (appPoolUser != null)
                                {
                                    Context.ExistingWebUserAccount = appPoolUser;
                                }
                                else
                                {
                                    displayScreen = true;
                                }
                            }

                            // If handling DB only, do not skip this screen
                            else if (Context.HandleDatabase)
                            {
                                // An upgrade that handles the database without the rep client
                                // always asks, since no application pool lookup is attempted for
                                // it.
                                displayScreen = true;
                            }

                            break;

                        case UserType.ServiceUser:

                            // Without the rep client the upgrade never shows the service-user
                            // screen and leaves the service account untouched.
                            if (Context.HandleRepClient)
                            {
                                // If the service user is determined, then skip this screen otherwise we need to ask for the service user
                                // The service user is only required for the database and rep client migration
                                DirectoryEntry serviceUser = GetServiceUser();

                                // Same pattern as the web user: a detected service account is
                                // stored and the screen skipped, and null forces the screen.
                                if (serviceUser != null)
                                {
                                    Context.ExistingServiceUserAccount = serviceUser;
                                }
                                else
                                {
                                    displayScreen = true;
                                }
                            }

                            break;
                    }
                }

                #endregion

                return displayScreen;

            }
        }

        #endregion


        #region Validate

		/// <summary>
		/// Checks stop at the first failure: each shows a message box, usually moves focus to the
		/// field at fault and returns false, so only one problem is reported per click of Next.
		/// </summary>
		private bool formIsValid()
		{
            System.Diagnostics.Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));
			string error       = string.Empty;


            #region Create New User

			// Only the branch for the checked radio button runs, so fields in the hidden panel are
			// never validated.
			if (rbtnCreateNewAccount.Checked == true)
			{
				if (txtNewUserName.Text.Trim() == "")
				{
   					MessageBox.Show("The user name must be entered before continuing.", "Invalid User Name");
					txtNewUserName.Focus();
					return false;
				}

				if (txtNewUserPassword.Text.Trim() == "")
				{
					MessageBox.Show("Please create a password for this account before continuing.", "Invalid Password");
					txtNewUserPassword.Focus();
					return false;
				}

                // Both entries are trimmed before comparing, so they must match apart from leading
                // and trailing spaces.
                if (txtNewUserPassword.Text.Trim() != txtConfirmPassword.Text.Trim())
                {
                    MessageBox.Show("The password does not match the confirmed password.", "Invalid Password");
                    txtNewUserPassword.Focus();
                    return false;
                }

                // The user-name and password checks come first, so this lookup runs only on a
                // non-empty name.
                if (SecurityServices.UserExists(txtNewUserName.Text))
                {
                    error = string.Format("A user named '{0}' already exists.", txtNewUserName.Text);
					MessageBox.Show(error, "Invalid Username");
                    System.Diagnostics.Trace.WriteLine(error);
					txtNewUserName.Focus();
					return false;
				}

				// The policy check gets the user name as well as the password; on failure the out
				// parameter carries the message shown.
				if (!SecurityServices.ValidatePassword(txtNewUserName.Text, txtNewUserPassword.Text, out error))
				{
   					MessageBox.Show(error, "Invalid Password");
					txtNewUserPassword.Focus();
					return false;
				}


                // Stops a new service account from reusing the name already chosen for a new web
                // account; the names are compared as exact strings.
                if (User == UserType.ServiceUser && Context.NewWebUserName == txtNewUserName.Text)
                {
                    error = "This user account has already been designated as the web application user account." + Environment.NewLine +
                        "Use a different account.";
                        
                    MessageBox.Show(error);
                    System.Diagnostics.Trace.WriteLine(error);
                    txtNewUserName.Focus();
                    return false;
                }
			}
            #endregion


            #region Choose Existing User

            if (rbtnChooseExistingAccount.Checked == true)
			{
				// _user is set only through the Browse dialog, because the name box in this panel
				// is read-only.
				if (_user == null)
				{
					error = "Please select an existing user account before continuing.";
					MessageBox.Show(error, "Invalid User");
                    System.Diagnostics.Trace.WriteLine(error);
					return false;
				}

				if (txtExistingUserPassword.Text.Trim() == "")
				{
					error = string.Format("The password for '{0}' must be entered before continuing.", txtExistingUserName.Text);
					MessageBox.Show(error, "Invalid Password");
                    System.Diagnostics.Trace.WriteLine(error);
					txtExistingUserPassword.Focus();
					return false;
				}

                // Any exception from the credential check counts as a failure; the details go to
                // the trace log and the message box stays generic.
                try
                {
                    if (!SecurityServices.ValidatePassword(_user, txtExistingUserPassword.Text))
                    {
                        MessageBox.Show("The password is invalid.", "Invalid Password");
                        txtExistingUserPassword.Focus();
                        return false;
                    }
                }
                catch(Exception ex)
                {
                    MessageBox.Show("An unknown error occured validating the selected user account.", "Unknown Error Occured");
                    System.Diagnostics.Trace.WriteLine(ExceptionManager.BuildMessage(ex));
                    return false;
                }

                // Determine if part of the administrators group (not required for Database only installation)
                if (!IsDbOnly && User == UserType.ServiceUser && !SecurityServices.IsUserInRole(_user, WindowsBuiltInRole.Administrator, txtExistingUserPassword.Text))
                {
                    MessageBox.Show(string.Format("The selected user account is not an {0}.  Add the selected account to the local Administrators group.", WindowsBuiltInRole.Administrator), "Invalid User");
                    txtExistingUserName.Focus();
                    return false;
                }

                // Compares directory paths to stop the same existing account serving as both web
                // and service user; it only catches a clash when an earlier step has already put
                // the web account in Context.
                if (User == UserType.ServiceUser && Context.ExistingWebUserAccount != null && Context.ExistingWebUserAccount.Path == _user.Path)
                {
                    MessageBox.Show("This user account has already been designated as the web application user account." + Environment.NewLine +
                    "Use a different account.");
                    txtExistingUserPassword.Focus();
                    return false;
                }
            }
			#endregion
        
            
            return true;
        }
        #endregion


		#region OnNext
        /// <summary>
        /// When validation fails the method returns without calling the base handler, so the wizard
        /// stays on this screen.
        /// </summary>
        protected override void OnNext(object sender, EventArgs e)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));
            if (formIsValid())
            {
                #region Create New User

                // The Context flag is set explicitly in both branches, so returning to this screen
                // and switching options replaces the earlier choice rather than leaving both set.
                if (rbtnCreateNewAccount.Checked == true)
                {
                    switch (User)
                    {
                        case UserType.WebUser:
                        // Both web-user types write the same web-user properties, which is why the
                        // service-user check in formIsValid can compare against them.
                        case UserType.DBWebUser:
                            Context.CreateNewWebUserAccount = true;
                            Context.NewWebUserName = txtNewUserName.Text;
                            Context.NewWebUserFullName = txtNewUserFullName.Text;
                            Context.NewWebUserDescription = txtNewUserDescription.Text;
                            Context.NewWebUserPassword = txtNewUserPassword.Text;

                            break;

                        case UserType.ServiceUser:
                            Context.CreateNewServiceUserAccount = true;
                            Context.NewServiceUserName = txtNewUserName.Text;
                            Context.NewServiceUserFullName = txtNewUserFullName.Text;
                            Context.NewServiceUserDescription = txtNewUserDescription.Text;
                            Context.NewServiceUserPassword = txtNewUserPassword.Text;

                            break;
                    }
                }

                #endregion


                #region Choose Existing User

                if (rbtnChooseExistingAccount.Checked == true)
                {
                    switch (User)
                    {
                        case UserType.WebUser:
                        case UserType.DBWebUser:
                            Context.CreateNewWebUserAccount = false;
                            // The password is stored together with the picked entry so later steps
                            // can act as this account.
                            Context.ExistingWebUserAccount = _user;
                            Context.ExistingWebUserPassword = txtExistingUserPassword.Text;

                            break;

                        case UserType.ServiceUser:                            
                            Context.CreateNewServiceUserAccount = false;
                            Context.ExistingServiceUserAccount = _user;
                            Context.ExistingServiceUserPassword = txtExistingUserPassword.Text;

                            break;
                    }
                }

                #endregion

                // Reached only after validation succeeded and Context was updated, so later
                // screens see the new values.
                base.OnNext(sender, e);
            }
		}
		#endregion


        #region EnterUserInfoScreen_Load
        /// <summary>
        /// Sets the header title from the user type; the longer description is set in Activate
        /// instead, because it depends on the current Context.
        /// </summary>
        private void EnterUserInfoScreen_Load(object sender, System.EventArgs e)
        {
            pnlScreenHeader.Visible = true;

            switch (User)
            {
                case UserType.WebUser:
                case UserType.DBWebUser:
                    lblScreenTitle.Text = rm.GetString("Wizard_EnterWebUserInfoTitle");
                    break;

                case UserType.ServiceUser:
                    lblScreenTitle.Text = rm.GetString("Wizard_EnterServiceUserInfoTitle");
                    break;
            }

			lblScreenBriefDescrip.Text = rm.GetString("Install_EnterUserInfoBriefDescription");
        }
        #endregion


        #region rbtnCreateNewAccount_CheckedChanged
        /// <summary>
        /// Runs whenever this button's checked state changes, in either direction, and does not
        /// read Checked; it simply shows the new-user panel.
        /// </summary>
        private void rbtnCreateNewAccount_CheckedChanged(object sender, System.EventArgs e)
        {
            pnlExistingUser.Visible = false;
            pnlNewUser.Visible = true;
        }
        #endregion


        #region rbtnChooseExistingAccount_CheckedChanged
        /// <summary>
        /// Same as the create-new handler: any change of this button's state shows the
        /// existing-user panel.
        /// </summary>
        private void rbtnChooseExistingAccount_CheckedChanged(object sender, System.EventArgs e)
        {
            pnlNewUser.Visible = false;
            pnlExistingUser.Visible = true;
        }
        #endregion


        #region btnBrowse_Click
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));
            ADPicker dlg = null;
            string provider = string.Empty;
            string displayName = string.Empty;

            try
            {
                // The picker is asked for the directory object itself rather than a name string,
                // so the first returned value can be passed directly to the DirectoryEntry
                // constructor.
                dlg = new ADPicker(true);
                dlg.ReturnFormat = adPickerReturnFormat.Object;

                // A cancelled dialog changes nothing, so any earlier selection in _user and the
                // name box is kept.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    if (dlg.ReturnValues.Length == 1)
                    {
                        // _user is replaced before the provider is checked, so it already holds
                        // the new entry if the provider case below throws.
                        _user = new DirectoryEntry(dlg.ReturnValues[0]);
                        provider = _user.Path.Split(':')[0];

                        switch (provider)
                        {
                            case "WinNT":
                                // For a local or NT-style account the parent is the machine or
                                // domain object, so the example path above is shown as
                                // "SERVER1\svcacct".
                                displayName = string.Format("{0}\\{1}", _user.Parent.Name, _user.Name);
                                break;

                            case "LDAP":
                                // Directory accounts are shown as display name followed by user
                                // principal name in parentheses.
                                displayName = string.Format("{0} ({1})", _user.Properties["displayName"].Value, _user.Properties["userPrincipalName"].Value);
                                break;

                            default:
                                throw new Exception(string.Format("Unknown provider '{0}' at path '{1}'", provider, _user.Path));
                        }

                        txtExistingUserName.Text = displayName;
                        System.Diagnostics.Trace.WriteLine(string.Format("  User selected: {0}", _user.Path));
                    }
                    else
                    {
                        // A count other than one is reported as an error, since the screen needs
                        // exactly one account.
                        throw new Exception(string.Format("Active Directory Dialog returned an unexpected number of objects.  " +
                            "Should be 1 however '{0}' were returned.", dlg.ReturnValues.Length.ToString()));
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure in this handler, including the thrown provider and count errors,
                // ends here: logged, and a single hint about domain access is shown.
                System.Diagnostics.Trace.WriteLine("An error occurred selecting user.");
                System.Diagnostics.Trace.WriteLine(ExceptionManager.BuildMessage(ex));
                MessageBox.Show("An error occurred selecting user. If selecting a domain user make sure you are logged in as a user with access to the domain in which the selected user is in.");
            }
        }
        #endregion


        #region GetApplicationPoolUser
        /// <summary>
        /// This function attempts to get the user that the application pool associated with rep client application is running under.
        /// </summary>
        /// <returns>The directory entry of the user, or null if it could not be determined</returns>
        private DirectoryEntry GetApplicationPoolUser()
        {
            System.Diagnostics.Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));
            DirectoryEntry user = null;

            try
            {
                // Get application pool id
                string appPoolID = null;
               
                #region Windows 2003
                
                // The application pool is found differently per server version: IIS 6 through the
                // virtual directories that map to the rep client path, IIS 7 through the path
                // directly; other versions leave the id null and the method returns null.
                if (Context.ServerVersion == SupportedServerVersions.Windows2003)
                {
                    var vdirEntries = IIS6Services.GetVirtualDirectoriesByFilePath(Context.RepClientFilePath);

                    if (vdirEntries != null && vdirEntries .Count > 0)
                    {
                        appPoolID = IIS6Services.GetAppPool(vdirEntries);
                    }
                    else
                    {
                        System.Diagnostics.Trace.WriteLine("Unable to locate a virtual directory for the rep client path");
                    }
                }
                #endregion

                #region Windows 2008 and Windows 2008 R2
                
                else if (Context.ServerVersion == SupportedServerVersions.Windows2008 || Context.ServerVersion == SupportedServerVersions.Windows2008R2)
                {
                    appPoolID =  IIS7Services.GetApplicationPoolId(Context.RepClientFilePath);
                }
                #endregion
                

                // Get the user that the application pool runs under
                if (!string.IsNullOrEmpty(appPoolID))
                {
                    // The pool id is stored in Context as soon as it is found, even if the user
                    // name lookup that follows fails.
                    Context.ApplicationPoolID = appPoolID;
                    string userName = null;

                    #region Windows 2003

                    if (Context.ServerVersion == SupportedServerVersions.Windows2003)
                    {
                        userName = IIS6Services.GetUsernameFromAppPoolAccount(Context.ApplicationPoolID);
                    }
                    #endregion

                    #region Windows 2008 and Windows 2008 R2

                    else if (Context.ServerVersion == SupportedServerVersions.Windows2008 || Context.ServerVersion == SupportedServerVersions.Windows2008R2)
                    {
                        var appPool = IIS7Services.GetApplicationPool(appPoolID);

                        if (appPool != null)
                        {
                            userName = appPool.ProcessModel.UserName;

                            // A local account shown as ".\name" is rewritten with the machine
                            // name, e.g. ".\apppool" on host SRV01 becomes "SRV01\apppool", so the
                            // name can be resolved.
                            if (userName.StartsWith(@".\"))
                            {
                                userName = userName.Replace(@".\", System.Environment.MachineName + @"\");
                            }
                        }

                    }
                    #endregion

                    if (!string.IsNullOrEmpty(userName))
                    {
                        // The resolved entry is written to Context here as well as returned, and
                        // Display then stores it again.
                        user = SecurityServices.GetUser(userName);
                        Context.ExistingWebUserAccount = user;
                    }
                    else
                    {
                        System.Diagnostics.Trace.WriteLine("Unable to determine the application pool user name");
                    }
                }
                else
                {
                    System.Diagnostics.Trace.WriteLine("Unable to determine the application pool");
                }

            }

            catch (Exception ex)
            {
                // Exceptions never escape: they are logged and the method returns whatever user
                // was found so far, usually null, which makes Display show the screen.
                System.Diagnostics.Trace.WriteLine("Unable to get application pool user");
                System.Diagnostics.Trace.WriteLine(ExceptionManager.BuildMessage(ex));
            }

            return user;
        }
        #endregion


        #region GetServiceUser
        /// <summary>
        /// This function attempts to get the user that the service is running under
        /// </summary>
        /// <returns>The directory entry of the user, or null if it could not be determined</returns>
        private DirectoryEntry GetServiceUser()
        {
            System.Diagnostics.Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));
            DirectoryEntry user = null;

            try
            {
                // An empty or null name means the service account could not be found; no directory
                // lookup is attempted and null is returned.
                string userName = ServiceServices.GetServiceAccountName();

                if (!string.IsNullOrEmpty(userName))
                {
                    user = SecurityServices.GetUser(userName);
                    // As with the pool user, the entry goes into Context here and is also returned
                    // to Display.
                    Context.ExistingServiceUserAccount = user;
                }
                else
                {
                    System.Diagnostics.Trace.WriteLine("Unable to determine the service user");
                }
            }

            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the caller sees null and asks for the
                // account on screen.
                System.Diagnostics.Trace.WriteLine("Unable to get service user");
                System.Diagnostics.Trace.WriteLine(ExceptionManager.BuildMessage(ex));
            }

            return user;
        }
        #endregion
    }
}

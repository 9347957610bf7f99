/*
 * Shows the wizard's first screen, where the user picks Install, Upgrade or Uninstall and sees the
 * build number when one is available. Pressing Next stores the choice in Context.SetupType, which
 * later screens read. The instructions screen, for example, uses it to decide whether to appear.
 * The base wizard then moves on.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Fenvolia.cSupport.Setup.WizardScreenControls
{
	/// <summary>
	/// This is the welcome screen 
	/// </summary>
	public class WelcomeScreen : WizardScreen
	{
		private System.Windows.Forms.Panel pnlWelcomeScreen;
		private System.Windows.Forms.Label lblWelcomeMessage;
		private System.Windows.Forms.Label lblWelcomeHeader;
		private System.Windows.Forms.RadioButton rbSetupInstall;
		private System.Windows.Forms.RadioButton rbSetupUpgrade;
		private System.Windows.Forms.RadioButton rbSetupUninstall;
        private PictureBox pictureBox1;
        private Label buildNumber;
        private Label lblBuild;
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
                components.Dispose();
            base.Dispose(disposing);
        }

		/// <summary>
		/// Constructor
		/// </summary>
		public WelcomeScreen()
		{										
			//
			// Required for Windows Form Designer support.
			//
			InitializeComponent();
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.pnlWelcomeScreen = new System.Windows.Forms.Panel();
            this.buildNumber = new System.Windows.Forms.Label();
            this.lblBuild = new System.Windows.Forms.Label();
            this.rbSetupUninstall = new System.Windows.Forms.RadioButton();
            this.rbSetupUpgrade = new System.Windows.Forms.RadioButton();
            this.rbSetupInstall = new System.Windows.Forms.RadioButton();
            this.lblWelcomeMessage = new System.Windows.Forms.Label();
            this.lblWelcomeHeader = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pnlScreenHeader.SuspendLayout();
            this.pnlWelcomeScreen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnBack
            // 
            this.btnBack.TabIndex = 2;
            this.btnBack.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.TabIndex = 1;
            // 
            // pnlWelcomeScreen
            // 
            this.pnlWelcomeScreen.BackColor = System.Drawing.SystemColors.Window;
            this.pnlWelcomeScreen.Controls.Add(this.buildNumber);
            this.pnlWelcomeScreen.Controls.Add(this.lblBuild);
            this.pnlWelcomeScreen.Controls.Add(this.rbSetupUninstall);
            this.pnlWelcomeScreen.Controls.Add(this.rbSetupUpgrade);
            this.pnlWelcomeScreen.Controls.Add(this.rbSetupInstall);
            this.pnlWelcomeScreen.Controls.Add(this.lblWelcomeMessage);
            this.pnlWelcomeScreen.Controls.Add(this.lblWelcomeHeader);
            this.pnlWelcomeScreen.Location = new System.Drawing.Point(160, 0);
            this.pnlWelcomeScreen.Name = "pnlWelcomeScreen";
            this.pnlWelcomeScreen.Size = new System.Drawing.Size(344, 312);
            this.pnlWelcomeScreen.TabIndex = 13;
            // 
            // buildNumber
            // 
            this.buildNumber.AutoSize = true;
            this.buildNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buildNumber.Location = new System.Drawing.Point(298, 296);
            this.buildNumber.Name = "buildNumber";
            this.buildNumber.Size = new System.Drawing.Size(0, 12);
            this.buildNumber.TabIndex = 6;
            // 
            // lblBuild
            // 
            this.lblBuild.AutoSize = true;
            this.lblBuild.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBuild.Location = new System.Drawing.Point(231, 296);
            this.lblBuild.Name = "lblBuild";
            this.lblBuild.Size = new System.Drawing.Size(63, 12);
            this.lblBuild.TabIndex = 5;
            this.lblBuild.Text = "Build Number:";
            // 
            // rbSetupUninstall
            // 
            this.rbSetupUninstall.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbSetupUninstall.Location = new System.Drawing.Point(32, 176);
            this.rbSetupUninstall.Name = "rbSetupUninstall";
            this.rbSetupUninstall.Size = new System.Drawing.Size(280, 24);
            this.rbSetupUninstall.TabIndex = 4;
            this.rbSetupUninstall.Text = "Uninsta&ll";
            // 
            // rbSetupUpgrade
            // 
            this.rbSetupUpgrade.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbSetupUpgrade.Location = new System.Drawing.Point(32, 152);
            this.rbSetupUpgrade.Name = "rbSetupUpgrade";
            this.rbSetupUpgrade.Size = new System.Drawing.Size(280, 24);
            this.rbSetupUpgrade.TabIndex = 3;
            this.rbSetupUpgrade.Text = "&Upgrade";
            // 
            // rbSetupInstall
            // 
            this.rbSetupInstall.Checked = true;
            this.rbSetupInstall.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbSetupInstall.Location = new System.Drawing.Point(32, 128);
            this.rbSetupInstall.Name = "rbSetupInstall";
            this.rbSetupInstall.Size = new System.Drawing.Size(280, 24);
            this.rbSetupInstall.TabIndex = 2;
            this.rbSetupInstall.TabStop = true;
            this.rbSetupInstall.Text = "&Install";
            // 
            // lblWelcomeMessage
            // 
            this.lblWelcomeMessage.BackColor = System.Drawing.SystemColors.Window;
            this.lblWelcomeMessage.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblWelcomeMessage.Location = new System.Drawing.Point(16, 40);
            this.lblWelcomeMessage.Name = "lblWelcomeMessage";
            this.lblWelcomeMessage.Size = new System.Drawing.Size(320, 80);
            this.lblWelcomeMessage.TabIndex = 1;
            // 
            // lblWelcomeHeader
            // 
            this.lblWelcomeHeader.BackColor = System.Drawing.SystemColors.Window;
            this.lblWelcomeHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblWelcomeHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWelcomeHeader.Location = new System.Drawing.Point(8, 8);
            this.lblWelcomeHeader.Name = "lblWelcomeHeader";
            this.lblWelcomeHeader.Size = new System.Drawing.Size(352, 32);
            this.lblWelcomeHeader.TabIndex = 0;
            this.lblWelcomeHeader.Text = "Welcome Header Text";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Fenvolia.cSupport.Setup.Properties.Resources.WizardSideBar;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(160, 312);
            this.pictureBox1.TabIndex = 17;
            this.pictureBox1.TabStop = false;
            // 
            // WelcomeScreen
            // 
            this.Controls.Add(this.pnlWelcomeScreen);
            this.Controls.Add(this.pictureBox1);
            this.Name = "WelcomeScreen";
            this.Load += new System.EventHandler(this.WelcomeScreen_Load);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.pnlScreenHeader, 0);
            this.Controls.SetChildIndex(this.btnNext, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnBack, 0);
            this.Controls.SetChildIndex(this.pnlWelcomeScreen, 0);
            this.pnlScreenHeader.ResumeLayout(false);
            this.pnlWelcomeScreen.ResumeLayout(false);
            this.pnlWelcomeScreen.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		//---------------------------------------------------------------------
		//						 Event Handlers

		/// <summary>
		/// Load
		/// </summary>
		private void WelcomeScreen_Load(object sender, EventArgs e)
		{
			// This page has its own header text and side picture, so the shared header panel is
			// hidden. Back is disabled on this page.
			pnlScreenHeader.Visible = false;
			btnBack.Enabled = false;
            // An empty version hides both the caption and the value rather than showing a bare
            // "Build Number:" label.
            if (SetupUtility.GetBuildVersion() != String.Empty)
            {
                this.buildNumber.Text = SetupUtility.GetBuildVersion();
            }
            else
            {
                this.buildNumber.Visible = false;
                this.lblBuild.Visible = false;
            }
			lblWelcomeHeader.Text = rm.GetString("Wizard_WelcomeHeader");
			lblWelcomeMessage.Text = rm.GetString("Wizard_WelcomeMessage");
		}

		/// <summary>
		/// Next button was clicked.
		/// </summary>
		protected override void OnNext(object sender, System.EventArgs e)
		{
			// Install is the default, matching the radio button checked in the designer, and it is
			// kept when neither other button is checked.
			SetupType setupType = SetupType.Install;
			if (rbSetupUpgrade.Checked)
				setupType = SetupType.Upgrade;
            else if (rbSetupUninstall.Checked)
            {
                // Button2 makes No the default, so pressing Enter declines. Answering No returns
                // before Context changes and without calling base.OnNext.
                if (MessageBox.Show("Uninstalling the application is not reversible.  Do you want to continue?", "iSupport Setup", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }
                setupType = SetupType.Uninstall;
            }
			// The type must be stored before base.OnNext so that the following screens see the
			// user's choice.
			Context.SetupType = setupType;
			base.OnNext(sender, e);
		}
	}
}

/*
 * Shows the setup wizard's instructions step, a message whose embedded link text opens a PDF
 * guide. Load fills the labels with the install wording. Activate then sets install or upgrade
 * wording from the resource manager according to Context.SetupType. Clicking the link picks one of
 * four PDF file names by setup type and Context.LicenseType, resolves it against the application's
 * startup folder and asks the operating system to open it. The screen takes part in the wizard
 * only for Install and Upgrade.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Principal;
using System.Diagnostics;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using System.Reflection;
using System.Data.SqlClient;
using System.IO;
using System.ServiceProcess;
using Microsoft.Win32;
using System.DirectoryServices;
using System.Text;
using Fenvolia.cSupport.Web;
using Fenvolia.Exceptions;
using System.Data;
using Fenvolia.cSupport.Web.Licensing;

namespace Fenvolia.cSupport.Setup.WizardScreenControls
{
    /// <summary>
    /// Instructions screen
    /// </summary>
    public class SetupInstructionsScreen : WizardScreen
    {
        //---------------------------------------------------------------------
        //							 Class Attributes

        private System.Windows.Forms.LinkLabel lblMessage;
        private System.ComponentModel.IContainer components;

        //---------------------------------------------------------------------
        //							   Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public SetupInstructionsScreen()
        {										
			//
			// Required for Windows Form Designer support.
			//
			InitializeComponent();

		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed components are released only on an explicit Dispose, not during
            // finalization, and the base class then does its own cleanup.
            if( disposing && components != null )
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Overridden Properties

        public override bool Display
        {
            get
            {
                // Any other setup type, such as Uninstall, skips this screen, so the branches in
                // Activate and the link handler only meet Install or Upgrade.
                if (Context.SetupType == SetupType.Install || Context.SetupType == SetupType.Upgrade)
                    return true;
                else
                    return false;
            }
        }

        #endregion

        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.lblMessage = new System.Windows.Forms.LinkLabel();
            this.pnlScreenHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(40, 80);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(440, 136);
            this.lblMessage.TabIndex = 17;
            this.lblMessage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblMessage_LinkClicked);
            // 
            // SetupInstructionsScreen
            // 
            this.Controls.Add(this.lblMessage);
            this.Name = "SetupInstructionsScreen";
            this.Load += new System.EventHandler(this.SetupInstructionsScreen_Load);
            this.Controls.SetChildIndex(this.lblMessage, 0);
            this.Controls.SetChildIndex(this.pnlScreenHeader, 0);
            this.Controls.SetChildIndex(this.btnNext, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnBack, 0);
            this.pnlScreenHeader.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Overridden Methods

        /// <summary>
        /// Screen was activated.
        /// </summary>
        public override void Activate()
        {
            // Holds text that must appear verbatim inside the message, because its position and
            // length become the clickable area.
            string lnk;

            if (Context.SetupType == SetupType.Install)
            {
                lblScreenTitle.Text = rm.GetString("Install_InstructionsTitle");
                lblMessage.Text = rm.GetString("Install_InstructionsMessage");
                lnk = rm.GetString("Install_InstructionsPdfLink");
                // Example: if the message is "See the Guide for details" and the link text is
                // "Guide", IndexOf gives 4 and the length is 5, so characters 4 to 8 become the
                // link. The link text must occur in the message exactly as written for the area to
                // be valid.
                lblMessage.LinkArea = new LinkArea(lblMessage.Text.IndexOf(lnk), lnk.Length);
            }
            else
            {
                // This branch is reached for Upgrade, the only other type for which Display is
                // true.
                lblScreenTitle.Text = rm.GetString("Upgrade_InstructionsTitle");
                lblMessage.Text = rm.GetString("Upgrade_InstructionsMessage");
                lnk = rm.GetString("Upgrade_InstructionsPdfLink");
                lblMessage.LinkArea = new LinkArea(lblMessage.Text.IndexOf(lnk), lnk.Length);
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
		/// Load
		/// </summary>
		private void SetupInstructionsScreen_Load(object sender, EventArgs e)
		{
            Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));

			// Load always uses the install strings, whatever the setup type. Activate overwrites
			// them with the wording for the current type.
			pnlScreenHeader.Visible = true;
            lblScreenTitle.Text = rm.GetString("Install_InstructionsTitle");
            lblMessage.Text = rm.GetString("Install_InstructionsMessage");
            string lnk = rm.GetString("Install_InstructionsPdfLink");
            lblMessage.LinkArea = new LinkArea(lblMessage.Text.IndexOf(lnk), lnk.Length);

		}

        private void lblMessage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));
            try
            {
                // Each resource value is a file name relative to the setup program's folder. The
                // AssetManagement license type gets its own guide for both install and upgrade.
                string pathToPdf = null;
                if (Context.SetupType == SetupType.Install)
                {
                    if (Context.LicenseType == Web.Licensing.LicenseManager.LicenseTypes.AssetManagement)
                    { 
                        pathToPdf = Path.Combine(Application.StartupPath, rm.GetString("Install_InstructionsPdfLinkAssetUrl"));
                    }
                    else
                    {
                        pathToPdf = Path.Combine(Application.StartupPath, rm.GetString("Install_InstructionsPdfLinkUrl"));
                    }
                }
                else
                {
                    if (Context.LicenseType == Web.Licensing.LicenseManager.LicenseTypes.AssetManagement)
                    { 
                        pathToPdf = Path.Combine(Application.StartupPath, rm.GetString("Upgrade_InstructionsPdfLinkAssetUrl"));
                    }
                    else
                    {
                        pathToPdf = Path.Combine(Application.StartupPath, rm.GetString("Upgrade_InstructionsPdfLinkUrl"));
                    }
                }

				// Starts whatever application the system associates with the file. A missing file
				// or a missing PDF viewer throws, and the catch below handles it.
				System.Diagnostics.Process.Start(pathToPdf);
			}
			catch (System.Exception ex)
			{
				// The full exception goes to the trace log, while the user only sees a short hint
				// about getting a PDF reader.
				Trace.WriteLine(ExceptionManager.BuildMessage(ex));
                MessageBox.Show("Unable to open pdf file. You can download a free copy of Adobe Reader® from the Adobe website.");
			}
            // Focus moves back to Next whether or not the PDF opened, so the link label does not
            // keep it.
            btnNext.Focus();
        }

        #endregion
    }
}

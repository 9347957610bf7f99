/*
 * Shows the license agreement for every setup type except Uninstall. On load it sets the header
 * text from resources and enables Next. It then reads one of two RTF documents embedded in the
 * executing assembly into a read-only rich text box, chosen by Context.LicenseType.
 */
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System;

using Fenvolia.cSupport.Web.Licensing;

namespace Fenvolia.cSupport.Setup.WizardScreenControls
{
	public class LicenseScreen : WizardScreen
	{
		private System.Windows.Forms.RichTextBox rtbAgreement;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public LicenseScreen()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#region Dispose Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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

		public override bool Display
		{
			get
			{
				return (Context.SetupType != SetupType.Uninstall);
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.rtbAgreement = new System.Windows.Forms.RichTextBox();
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
			this.btnBack.TabIndex = 3;
			// 
			// btnCancel
			// 
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 4;
			// 
			// btnNext
			// 
			this.btnNext.Name = "btnNext";
			this.btnNext.TabIndex = 2;
			// 
			// rtbAgreement
			// 
			this.rtbAgreement.Location = new System.Drawing.Point(16, 72);
			this.rtbAgreement.Name = "rtbAgreement";
			this.rtbAgreement.ReadOnly = true;
			this.rtbAgreement.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.rtbAgreement.Size = new System.Drawing.Size(472, 232);
			this.rtbAgreement.TabIndex = 5;
			this.rtbAgreement.Text = "";
			// 
			// LicenseScreen
			// 
			this.Controls.Add(this.rtbAgreement);
			this.Name = "LicenseScreen";
			this.Load += new System.EventHandler(this.LicenseScreen_Load);
			this.Controls.SetChildIndex(this.rtbAgreement, 0);
			this.Controls.SetChildIndex(this.pnlScreenHeader, 0);
			this.Controls.SetChildIndex(this.btnNext, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnBack, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void LicenseScreen_Load(object sender, System.EventArgs e)
		{
			this.pnlScreenHeader.Visible		= true;

			// Next is enabled without condition; nothing on this screen gates moving on.
			this.btnNext.Enabled				= true;

			this.lblScreenTitle.Text			= rm.GetString("Wizard_LicenseTitle");
			this.lblScreenBriefDescrip.Text		= rm.GetString("Wizard_LicenseBriefDescription");

			LoadLicenseAgreement();
		}

		private void LoadLicenseAgreement()
		{
			Assembly myAssembly = Assembly.GetExecutingAssembly();

			Stream myStream = null;

			// AssetManagement has its own agreement, and every other license type shares the
			// default one.
			if (Context.LicenseType == LicenseManager.LicenseTypes.AssetManagement)
			{
				myStream = myAssembly.GetManifestResourceStream("Fenvolia.cSupport.Setup.AssetManagementLicenseAgreement.rtf");
			}
			else 
			{
				myStream = myAssembly.GetManifestResourceStream("Fenvolia.cSupport.Setup.LicenseAgreement.rtf");
			}

			StreamReader sr = new StreamReader(myStream);

			try
			{
				// The text is assigned to Rtf rather than Text so the markup is rendered instead
				// of shown raw. The finally block closes the reader, and with it the resource
				// stream, even if the assignment throws.
				this.rtbAgreement.Rtf = sr.ReadToEnd();
			}
			finally
			{
				sr.Close();
			}
		}
	}
}

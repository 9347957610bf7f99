/*
 * Shows the wizard's error page. The page appears only while the shared Context carries an error
 * message. On activation it fills a read-only rich text box with that message and a fixed
 * reminder, and picks the brief description by error type. The access-utility button is hidden for
 * compatibility-level errors, and clicking a link in the text opens a PDF guide from the startup
 * folder.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Setup.WizardScreenControls
{
	public class ErrorScreen : WizardScreen
	{
		private System.Windows.Forms.RichTextBox txtReview;
		private System.Windows.Forms.Button btnLaunchAccessUtility;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ErrorScreen()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public override bool Display
		{
			get
			{
				// A null or empty ErrorMessage hides the screen, so the wizard never shows an
				// empty error report.
				return (!string.IsNullOrEmpty(Context.ErrorMessage));
			}
		}

		public override void Activate()
		{
			System.Text.StringBuilder s = new System.Text.StringBuilder();

			// Only InvalidCompatibilityLevel hides the launch button; every other error type shows
			// it.
			if (Context.ErrorType == ErrorType.InvalidCompatibilityLevel)
			{
				this.lblScreenBriefDescrip.Text = rm.GetString("Upgrade_CompatibilityErrorBriefDescription");

				btnLaunchAccessUtility.Visible = false;
			}
			else
			{
				this.lblScreenBriefDescrip.Text = rm.GetString("Install_ErrorBriefDescription");

				btnLaunchAccessUtility.Visible = true;
			}

			// Two "\r\n" pairs leave a blank line between the error message and the reminder
			// sentence.
			s.Append(Context.ErrorMessage);
			s.Append("\r\n");
			s.Append("\r\n");

			s.Append("Ensure that your current install is functioning correctly before continuing.");
			s.Append("\r\n");
			s.Append("\r\n");

			this.txtReview.Text = s.ToString();
		}

		private void ErrorScreen_Load(object sender, System.EventArgs e)
		{
			// The title does not depend on the error type, so it is set once on load, while the
			// description is refreshed on each activation.
			this.lblScreenTitle.Text = rm.GetString("Wizard_ErrorTitle");			
		}

		private void InitializeComponent()
		{
			this.txtReview = new System.Windows.Forms.RichTextBox();
			this.btnLaunchAccessUtility = new System.Windows.Forms.Button();
			this.pnlScreenHeader.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnNext
			// 
			this.btnNext.Enabled = false;
			// 
			// txtReview
			// 
			this.txtReview.BackColor = System.Drawing.Color.White;
			this.txtReview.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtReview.Location = new System.Drawing.Point(16, 72);
			this.txtReview.Name = "txtReview";
			this.txtReview.ReadOnly = true;
			this.txtReview.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.txtReview.Size = new System.Drawing.Size(472, 203);
			this.txtReview.TabIndex = 14;
			this.txtReview.Text = "";
			this.txtReview.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.txtReview_LinkClicked);
			// 
			// btnLaunchAccessUtility
			// 
			this.btnLaunchAccessUtility.Location = new System.Drawing.Point(16, 281);
			this.btnLaunchAccessUtility.Name = "btnLaunchAccessUtility";
			this.btnLaunchAccessUtility.Size = new System.Drawing.Size(184, 23);
			this.btnLaunchAccessUtility.TabIndex = 17;
			this.btnLaunchAccessUtility.Text = "Launch iSupport Access Utility";
			this.btnLaunchAccessUtility.UseVisualStyleBackColor = true;
			this.btnLaunchAccessUtility.Click += new System.EventHandler(this.btnLaunchAccessUtility_Click);
			// 
			// ErrorScreen
			// 
			this.Controls.Add(this.txtReview);
			this.Controls.Add(this.btnLaunchAccessUtility);
			this.Name = "ErrorScreen";
			this.Load += new System.EventHandler(this.ErrorScreen_Load);
			this.Controls.SetChildIndex(this.btnLaunchAccessUtility, 0);
			this.Controls.SetChildIndex(this.pnlScreenHeader, 0);
			this.Controls.SetChildIndex(this.txtReview, 0);
			this.Controls.SetChildIndex(this.btnNext, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnBack, 0);
			this.pnlScreenHeader.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void btnLaunchAccessUtility_Click(object sender, EventArgs e)
		{
			Process p = new Process();

			// The executable is looked up beside the running application through
			// Application.StartupPath.
			p.StartInfo.FileName = Path.Combine(Application.StartupPath, "cSupport Access Utility.exe");

			p.Start();
		}

		private void txtReview_LinkClicked(object sender, LinkClickedEventArgs e)
		{
			Process p = new Process();

			string fileName = Path.Combine(Application.StartupPath, "iSupportUpgradeGuide.pdf");

			try
			{
				// Process.Start with a document path opens it in the shell's associated viewer.
				// Any exception, such as no PDF handler being registered, is traced and reported
				// in a message box instead of propagating.
				Process.Start(fileName);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ExceptionManager.BuildMessage(ex));

				MessageBox.Show("Unable to open pdf file. You can download a free copy of Adobe Reader® from the Adobe website.");
			}
		}
	}
}

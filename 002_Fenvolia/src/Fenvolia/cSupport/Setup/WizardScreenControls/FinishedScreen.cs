/*
 * Builds the wizard's final page. The header and message come from resource strings chosen by
 * Context.SetupType and by whether an error or warning occurred. The Load handler reshapes the
 * base frame into a finish page. Activate then appends a closing sentence. When an error or
 * warning exists and the license type is AssetManagement, Activate swaps Next for a Finish button
 * that exits the application and turns part of the message into a link that opens a log in
 * Notepad. Warnings are also appended to the log when its file already exists.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using System.IO;

namespace Fenvolia.cSupport.Setup.WizardScreenControls
{
	public class FinishedScreen : WizardScreen
	{
		#region Controls

		private System.Windows.Forms.Panel pnlWelcomeScreen;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button btnFinish;
		private System.Windows.Forms.LinkLabel lblMessage;
		private System.Windows.Forms.Label lblHeader;

		#endregion

		#region Member Variables

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Backs DefaultButton: Load sets it to btnNext, and Activate replaces it with btnFinish
		/// only in the error-or-warning AssetManagement case.
		/// </summary>
		private Button _defaultButton;

		#endregion

		#region Properties

		public override System.Windows.Forms.Button CancelButton
		{
			get
			{
				// btnFinish serves as the cancel button; its Click handler calls Application.Exit.
				return this.btnFinish;
			}
		}

		public override System.Windows.Forms.Button DefaultButton
		{
			get { return _defaultButton; }
		}

		#endregion

		public FinishedScreen()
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FinishedScreen));
			this.pnlWelcomeScreen = new System.Windows.Forms.Panel();
			this.lblMessage = new System.Windows.Forms.LinkLabel();
			this.lblHeader = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.btnFinish = new System.Windows.Forms.Button();
			this.pnlScreenHeader.SuspendLayout();
			this.pnlWelcomeScreen.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlWelcomeScreen
			// 
			this.pnlWelcomeScreen.BackColor = System.Drawing.SystemColors.Window;
			this.pnlWelcomeScreen.Controls.Add(this.lblMessage);
			this.pnlWelcomeScreen.Controls.Add(this.lblHeader);
			this.pnlWelcomeScreen.Location = new System.Drawing.Point(160, 0);
			this.pnlWelcomeScreen.Name = "pnlWelcomeScreen";
			this.pnlWelcomeScreen.Size = new System.Drawing.Size(344, 312);
			this.pnlWelcomeScreen.TabIndex = 17;
			// 
			// lblMessage
			// 
			this.lblMessage.BackColor = System.Drawing.SystemColors.Window;
			this.lblMessage.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblMessage.Location = new System.Drawing.Point(16, 56);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(312, 248);
			this.lblMessage.TabIndex = 1;
			this.lblMessage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblMessage_LinkClicked);
			// 
			// lblHeader
			// 
			this.lblHeader.BackColor = System.Drawing.SystemColors.Window;
			this.lblHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.lblHeader.Location = new System.Drawing.Point(8, 8);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.Size = new System.Drawing.Size(352, 40);
			this.lblHeader.TabIndex = 0;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image) (resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(160, 312);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 18;
			this.pictureBox1.TabStop = false;
			// 
			// btnFinish
			// 
			this.btnFinish.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnFinish.Location = new System.Drawing.Point(408, 320);
			this.btnFinish.Name = "btnFinish";
			this.btnFinish.Size = new System.Drawing.Size(75, 23);
			this.btnFinish.TabIndex = 19;
			this.btnFinish.Text = "&Finish";
			this.btnFinish.Visible = false;
			this.btnFinish.Click += new System.EventHandler(this.uxButton_Finish_Click);
			// 
			// FinishedScreen
			// 
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.pnlWelcomeScreen);
			this.Controls.Add(this.btnFinish);
			this.Name = "FinishedScreen";
			this.Load += new System.EventHandler(this.FinishedScreen_Load);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnFinish, 0);
			this.Controls.SetChildIndex(this.pnlScreenHeader, 0);
			this.Controls.SetChildIndex(this.btnNext, 0);
			this.Controls.SetChildIndex(this.btnBack, 0);
			this.Controls.SetChildIndex(this.pnlWelcomeScreen, 0);
			this.Controls.SetChildIndex(this.pictureBox1, 0);
			this.pnlScreenHeader.ResumeLayout(false);
			this.pnlWelcomeScreen.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) (this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public override void Activate()
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));

			// An empty LinkArea clears any link left by an earlier activation, so the message has
			// no link unless the AssetManagement branch below sets one.
			this.lblMessage.LinkArea = new LinkArea(0, 0);

			// Change header and message based on install type
			switch(Context.SetupType)
			{
				case SetupType.Install:

					// The error check comes first, so a failed run shows the failed text even when
					// warnings were also collected.
					if (Context.ErrorOccurred)
					{
						this.lblHeader.Text		= rm.GetString("Install_FailedTitle");
						this.lblMessage.Text	= rm.GetString("Install_FailedBriefDescription");
					}
					else 
					{
						this.lblHeader.Text		= rm.GetString("Install_FinishedTitle");

						// An empty WarningMessage picks the plain finished text; otherwise the
						// warnings fill the placeholder of the with-warnings format string.
						if (Context.WarningMessage.Length == 0)
						{
							this.lblMessage.Text = rm.GetString("Install_FinishedBriefDescription");
						}
						else 
						{
							this.lblMessage.Text = string.Format(rm.GetString("Install_FinishedWithWarningsBriefDescription"), Context.WarningMessage.ToString());
						}
					}

					break;
				case SetupType.Upgrade:

					if (Context.ErrorOccurred)
					{
						this.lblHeader.Text		= rm.GetString("Upgrade_FailedTitle");
						this.lblMessage.Text	= rm.GetString("Upgrade_FailedBriefDescription");
					}
					else
					{
						this.lblHeader.Text		= rm.GetString("Upgrade_FinishedTitle");

						if (Context.WarningMessage.Length == 0)
						{
							this.lblMessage.Text = rm.GetString("Upgrade_FinishedBriefDescription");
						}
						else 
						{
							this.lblMessage.Text = string.Format(rm.GetString("Upgrade_FinishedWithWarningsBriefDescription"), Context.WarningMessage.ToString());
						}
					}
						
					break;
				case SetupType.Uninstall:
						
					if (Context.ErrorOccurred)
					{
						this.lblHeader.Text		= rm.GetString("Uninstall_FailedTitle");
						this.lblMessage.Text	= rm.GetString("Uninstall_FailedBriefDescription");
					}
					else 
					{
						this.lblHeader.Text		= rm.GetString("Uninstall_FinishedTitle");

						if (Context.WarningMessage.Length == 0)
						{
							this.lblMessage.Text = rm.GetString("Uninstall_FinishedBriefDescription");
						}
						else 
						{
							this.lblMessage.Text = string.Format(rm.GetString("Uninstall_FinishedWithWarningsBriefDescription"), Context.WarningMessage.ToString());
						}
					}

					break;
			}

			// Errors or warnings lead to log or assistance text, and a clean run gets the feedback
			// text.
			if (Context.ErrorOccurred || Context.WarningMessage.Length != 0)
			{			
				if (Context.LicenseType == Fenvolia.cSupport.Web.Licensing.LicenseManager.LicenseTypes.AssetManagement)
				{
					this.btnNext.Visible	= false;
					this.btnFinish.Visible	= true;
					// btnFinish sits at the same point (408, 320) that Load moves btnNext to, so
					// it is brought to the front to sit on top.
					this.btnFinish.BringToFront();
					_defaultButton			= btnFinish;

					lblMessage.Text +=	rm.GetString("FinishedScreen_SeeLogForDetails");

					string linkText = rm.GetString("FinishedScreen_LogFileLink");
					// The link span is found by searching the assembled message for the link text.
					// For example, if linkText is "log file" and it starts at character 40, the
					// link covers characters 40 to 47.
					lblMessage.LinkArea = new LinkArea(lblMessage.Text.IndexOf(linkText), linkText.Length);
				}
				else 
				{
					lblMessage.Text += rm.GetString("FinishedScreen_GetAssistance");
				}
			}
			else 
			{
				lblMessage.Text += rm.GetString("FinishedScreen_ProvideFeedback");
			}


			//Log the warnings if necessary
			if (Context.WarningMessage.Length > 0 && File.Exists(LogService.LogFilePath))
			{
				LogService.AddEntryToLog(string.Format("The following warnings occurred:{0}", Context.WarningMessage.ToString()));
			}
		}

		private void FinishedScreen_Load(object sender, System.EventArgs e)
		{
			// Turns the standard wizard frame into a finish page by hiding the header, Back and
			// Cancel and moving Next to the Finish button's position.
			pnlScreenHeader.Visible	= false;
			_defaultButton			= btnNext;
			btnNext.Location		= new System.Drawing.Point(408, 320);
			btnBack.Visible			= false;
			btnCancel.Visible		= false;
		}

		protected override void OnNext(object sender, System.EventArgs e)
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));

			// Only adds a trace line before deferring to the base navigation.
			base.OnNext (sender, e);
		}

		private void uxButton_Finish_Click(object sender, System.EventArgs e)
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));

			// Application.Exit ends the whole setup application, not just this screen.
			Application.Exit();
		}

		private void lblMessage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));

			ProcessStartInfo p = new ProcessStartInfo("notepad.exe");

			try
			{
				// LogService's log is preferred over Context.ErrorLogFilePath. If neither file
				// exists, or Process.Start throws, the user gets the same message.
				if (File.Exists(LogService.LogFilePath))
				{
					p.Arguments = LogService.LogFilePath;

					Process.Start(p);
				}
				else if (File.Exists(Context.ErrorLogFilePath))
				{
					p.Arguments = Context.ErrorLogFilePath;

					Process.Start(p);
				}
				else 
				{
					MessageBox.Show("Unable to open log file");
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex));

				MessageBox.Show("Unable to open log file");
			}

			// Focus goes back to btnFinish, which is visible whenever this link exists.
			btnFinish.Focus();		
		}
	}
}

/*
 * A setup wizard screen that collects the IIS application pool ID for an install. The Display
 * getter decides whether the screen appears at all. It only does so for installs that include
 * client apps. If the registry records an existing install path, the getter looks up that
 * install's pool through the IIS6 or IIS7 helpers, writes it into Context and hides the screen.
 * Otherwise the user types a name, and OnNext accepts it only when it is non-blank and no pool of
 * that name exists yet. The Load handler fills the header texts from resources.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.Web.Administration;

namespace Fenvolia.cSupport.Setup.WizardScreenControls
{
	public class EnterAppPoolInfo : WizardScreen
	{
		private System.Windows.Forms.Label lblScreenDescription;
		private System.Windows.Forms.Label lblApplicationPool;
		private System.Windows.Forms.TextBox txtApplicationPool;
		/// <summary>
		/// Designer container; Dispose releases it only when it is non-null and disposing is true.
		/// </summary>
		private System.ComponentModel.IContainer components = null ;

		public EnterAppPoolInfo()
		{
			InitializeComponent();
		}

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

		/// <summary>
		/// Sets focus to the text box txtApplicationPool.
		/// </summary>
		public override void Activate()
		{
			txtApplicationPool.Focus();
		}

		private void InitializeComponent()
		{
			this.lblScreenDescription = new System.Windows.Forms.Label();
			this.lblApplicationPool = new System.Windows.Forms.Label();
			this.txtApplicationPool = new System.Windows.Forms.TextBox();
			this.pnlScreenHeader.SuspendLayout();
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
			// lblScreenDescription
			// 
			this.lblScreenDescription.FlatStyle = FlatStyle.System;
			this.lblScreenDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblScreenDescription.Location = new System.Drawing.Point(40, 80);
			this.lblScreenDescription.Name = "lblScreenDescription";
			this.lblScreenDescription.Size = new System.Drawing.Size(432, 32);
			this.lblScreenDescription.TabIndex = 6;
			// 
			// lblApplicationPool
			// 
			this.lblApplicationPool.Location = new System.Drawing.Point(40, 120);
			this.lblApplicationPool.Name = "lblApplicationPool";
			this.lblApplicationPool.Size = new System.Drawing.Size(320, 23);
			this.lblApplicationPool.TabIndex = 17;
			this.lblApplicationPool.Text = "Application pool ID:";
			// 
			// txtApplicationPool
			// 
			this.txtApplicationPool.Location = new System.Drawing.Point(48, 136);
			this.txtApplicationPool.Name = "txtApplicationPool";
			this.txtApplicationPool.Size = new System.Drawing.Size(272, 20);
			this.txtApplicationPool.TabIndex = 18;
			this.txtApplicationPool.Text = "iSupport AppPool";
			// 
			// EnterAppPoolInfo
			// 
			this.Controls.Add(this.txtApplicationPool);
			this.Controls.Add(this.lblApplicationPool);
			this.Controls.Add(this.lblScreenDescription);
			this.Name = "EnterAppPoolInfo";
			this.Load += new System.EventHandler(this.EnterAppPoolInfoScreen_Load);
			this.Controls.SetChildIndex(this.lblScreenDescription, 0);
			this.Controls.SetChildIndex(this.lblApplicationPool, 0);
			this.Controls.SetChildIndex(this.txtApplicationPool, 0);
			this.Controls.SetChildIndex(this.pnlScreenHeader, 0);
			this.Controls.SetChildIndex(this.btnNext, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnBack, 0);
			this.pnlScreenHeader.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The getter has side effects: when an existing install is found, it sets
		/// Context.ApplicationPoolID and Context.AddToPreviousInstallation before returning false.
		/// </summary>
		public override bool Display
		{
			get
			{
				bool retValue = false;

				//Add this screen to the install if doing a clean or custom install and 
				//the client or user type apps are being installed.
				if (Context.SetupType == SetupType.Install)
				{
					if (Context.HandleRepClient || Context.HandleMobileRepClient || Context.HandleUserClient || Context.HandleSurveyClient)
					{
						retValue = true;

						//Check the registry to see if its already installed and return if it is.
						RegistryKey myReg = Registry.LocalMachine;

						// Any exception thrown before retValue is cleared is only traced, so the
						// screen is still shown with the default pool name.
						try
						{
							RegistryKey key= myReg.OpenSubKey("Software\\FENVOLIA Software\\cSupport");

							if (key != null)
							{
								//Get the app path it is already installed in.
								string appPath = key.GetValue("AppRootDir").ToString();

								if (appPath != null)
								{
									// On 2003 the looked-up pool is used without a null check,
									// whereas on 2008 and 2008 R2 a null pool ID keeps the screen
									// visible.
									if (Context.ServerVersion == SupportedServerVersions.Windows2003)
									{
										Context.ApplicationPoolID = IIS6Services.GetAppPool(IIS6Services.GetVirtualDirectoriesByFilePath(appPath));
										Context.AddToPreviousInstallation = true;
										retValue = false;
									}
									else if (Context.ServerVersion == SupportedServerVersions.Windows2008 || Context.ServerVersion == SupportedServerVersions.Windows2008R2)
									{
										String AppPoolID = IIS7Services.GetApplicationPoolId(appPath);

										if (AppPoolID != null)
										{
											Context.ApplicationPoolID = AppPoolID;
											Context.AddToPreviousInstallation = true;
											retValue = false;
										}
									}
								}
							}
						}
						catch (Exception err)
						{
							Trace.WriteLine("Failed to find application pool id, using default." + Environment.NewLine + "Error:" + Environment.NewLine + err.ToString());
						}
						finally
						{
							myReg.Close();
						}
					}
				}

				return retValue;
			}
		}

		protected override void OnNext(object sender, EventArgs e)
		{		
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			// Only a valid entry is copied into Context and advances the wizard; otherwise the
			// user stays on this screen with focus on the text box.
			if (formIsValid())
			{
				Context.ApplicationPoolID = txtApplicationPool.Text;
				base.OnNext (sender, e);
			}
		}

		/// <summary>
		/// Checks to see if all of the form entries are valid.
		/// </summary>
		/// <returns>Returns true if they are or false if they are not.</returns>
		private bool formIsValid()
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			//Check the name
			if (txtApplicationPool.Text.Trim() == "")
			{
				MessageBox.Show("The application pool ID must be entered before continuing.",
					"Invalid Application pool ID");
				txtApplicationPool.Focus();
				return false;
			}

			// For server versions other than 2003, 2008 and 2008 R2 no lookup runs, so any
			// non-blank name passes.
			bool oAppPoolExists=false;

			if (Context.ServerVersion == SupportedServerVersions.Windows2003)
			{
				oAppPoolExists = IIS6Services.ApplicationPoolExists(txtApplicationPool.Text);
			}
			else if (Context.ServerVersion == SupportedServerVersions.Windows2008 || Context.ServerVersion == SupportedServerVersions.Windows2008R2)
			{
				ApplicationPool ap = IIS7Services.GetApplicationPool(txtApplicationPool.Text);

				oAppPoolExists = (ap != null);
			}

			if (oAppPoolExists == true)
			{
				string msg = "The application pool ID already exists.";
				MessageBox.Show(msg, "Invalid Application Pool ID");
				Trace.WriteLine(msg);
				txtApplicationPool.Focus();
				return false;
			}

			return true;
		}
		
		/// <summary>
		/// Wired to Load in InitializeComponent; it shows the inherited header panel and sets its
		/// title and description strings from the resource manager.
		/// </summary>
		private void EnterAppPoolInfoScreen_Load(object sender, System.EventArgs e)
		{
			this.pnlScreenHeader.Visible = true;
			this.lblScreenTitle.Text = this.rm.GetString("Wizard_EnterAppPoolInfoTitle");
			this.lblScreenBriefDescrip.Text = this.rm.GetString("Install_EnterAppPoolInfoBriefDescription");
			lblScreenDescription.Text = this.rm.GetString("Install_EnterAppPoolInfoDescription");
		}
	}
}

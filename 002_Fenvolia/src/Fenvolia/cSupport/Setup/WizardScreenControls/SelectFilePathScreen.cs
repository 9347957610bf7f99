/*
 * Lets the user choose the root folder of an installation, fills in a default that depends on the
 * setup type, and checks the folder before the wizard moves on. Activate takes the default from
 * the running executable's own folder, from the path already stored in the shared Context, or from
 * the registry. OnNext calls ValidatePath, stores the path in Context, and reads the installed
 * version from one client's DLL. It then runs extra checks for upgrades and uninstalls. A failed
 * check shows a message and returns without calling base.OnNext, so the user stays on this screen.
 */
using System;
using System.IO;
using System.Net;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using Fenvolia.cSupport.Data.Proxy.Config;
using RepClientConfigService = Fenvolia.cSupport.Setup.RepClientConfigurationService;
using Microsoft.Win32;
using System.Diagnostics;
using System.Reflection;


namespace Fenvolia.cSupport.Setup.WizardScreenControls
{
	public class SelectFilePathScreen : Fenvolia.cSupport.Setup.WizardScreenControls.WizardScreen
	{
		private System.Windows.Forms.Label lblScreenDescription;
		/// <summary>
		/// Holds the chosen root folder. Once ValidatePath has run, the text always ends with a
		/// directory separator, and that form is what OnNext stores and builds client paths from.
		/// </summary>
		private System.Windows.Forms.TextBox txtAppPath;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SelectFilePathScreen() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Shows the screen only when at least one of the four client kinds is being handled,
		/// because every path check below is made per client.
		/// </summary>
		public override bool Display
		{
			get
			{
				return (Context.HandleRepClient || Context.HandleMobileRepClient || Context.HandleUserClient || Context.HandleSurveyClient);
			}
		}

		public override void Activate()
		{
			// Loads both labels from resource keys for the current setup type. A SetupType outside
			// these three cases leaves the labels as they were.
			switch (Context.SetupType)
			{
				case SetupType.Install:
					this.lblScreenBriefDescrip.Text = rm.GetString("Install_SelectFilePathBriefDescription");
					this.lblScreenDescription.Text = rm.GetString("Install_SelectFilePathDescription");
					break;	
				case SetupType.Upgrade:
					this.lblScreenBriefDescrip.Text = rm.GetString("Upgrade_SelectFilePathBriefDescription");
					this.lblScreenDescription.Text = rm.GetString("Upgrade_SelectFilePathDescription");
					break;	
				case SetupType.Uninstall:
					this.lblScreenBriefDescrip.Text = rm.GetString("Uninstall_SelectFilePathBriefDescription");
					this.lblScreenDescription.Text = rm.GetString("Uninstall_SelectFilePathDescription");
					break;
			}

			//Set focus on correct controls
			this.txtAppPath.Focus();

			// An Install keeps the designer default path or whatever text the box already holds.
			// Only Upgrade and Uninstall look for an existing installation.
			if (Context.SetupType != SetupType.Install)
			{
				if (Context.SetupType == SetupType.Uninstall)
				{
					//If running the application from the directory where cSupport
					//is installed default to this directory
					FileInfo file = new FileInfo(Application.ExecutablePath);
					DirectoryInfo dir = file.Directory;
					DirectoryInfo[] dirs = dir.GetDirectories("RepClient*");
					if (dirs.Length == 0)
					{
						dirs = dir.GetDirectories("UserClient*");
					}
					if (dirs.Length == 0)
					{
						dirs = dir.GetDirectories("MobileRepClient*");
					}

					if (dirs.Length > 0)
					{
						txtAppPath.Text = dir.FullName;
						return;
					}
				}
				// A path stored by an earlier pass through OnNext takes priority over the
				// registry.
				if (!Context.ApplicationFilePath.Equals(""))
				{
					txtAppPath.Text = Context.ApplicationFilePath;
					return;
				}

				RegistryKey regKey = Registry.LocalMachine;
				try 
				{
					Trace.WriteLine("Get application path from registry");
					RegistryKey csKey = regKey.OpenSubKey(@"Software\FENVOLIA Software\cSupport");
					string strAppDir;
					// Reads the AppRootDir value under HKLM. A missing key or value leaves the
					// text box unchanged.
					if ((csKey != null) && (csKey.GetValue("AppRootDir") != null))
					{
						strAppDir = csKey.GetValue("AppRootDir").ToString();
						if (strAppDir != null)
						{
							// Drops the last folder name, searching backward from the
							// second-to-last character so that a trailing separator is skipped.
							// For example, "C:\Program Files\cSupport\RepClient\" becomes
							// "C:\Program Files\cSupport". A value with no separator before that
							// point makes Substring throw, and the catch below clears the box.
							this.txtAppPath.Text = strAppDir.Substring(0, strAppDir.LastIndexOf(System.IO.Path.DirectorySeparatorChar, strAppDir.Length-2));
						}
					}
				}
				catch (Exception ex)
				{
					Trace.WriteLine(Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex));
					// Any failure while reading the registry leaves the box empty rather than
					// showing the designer default.
					this.txtAppPath.Text = "";
				}
				finally
				{
					regKey.Close();
				}
			}
		}

		override protected void OnNext(object sender, System.EventArgs e)
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", 
				DateTime.Now.ToString(), 
				MethodBase.GetCurrentMethod().DeclaringType, 
				MethodBase.GetCurrentMethod().Name));

			// Text that is only whitespace counts as blank.
			if (this.txtAppPath.Text.Trim() == "")
			{
				MessageBox.Show("The file path to your iSupport installation must be entered before continuing.", "No File Path");
				this.txtAppPath.Focus();
			}
			else
			{
				if (ValidatePath())
				{
					// The path is stored before the version checks below. It therefore stays in
					// Context even when one of those checks stops this step, and Activate reuses
					// it on the next visit.
					Context.ApplicationFilePath = this.txtAppPath.Text;

					if ((Context.SetupType == SetupType.Upgrade) || (Context.SetupType == SetupType.Uninstall))
					{
						if (Context.HandleRepClient)
						{
							// These concatenations need the trailing separator that ValidatePath
							// appended to txtAppPath.Text, so ValidatePath must run first. Only
							// the first handled client, in the order RepClient, MobileRepClient,
							// UserClient, SurveyClient, sets the version. RepClient tries
							// cSupport.Web.dll first and falls back to Fenvolia.cSupport.Web.dll
							// when that yields an empty string.
							Context.CurrentInstallVersionNumber = this.GetFileVersion(txtAppPath.Text + @"RepClient\bin\cSupport.Web.dll");
							if ( Context.CurrentInstallVersionNumber == string.Empty )
							{
								Context.CurrentInstallVersionNumber = this.GetFileVersion(txtAppPath.Text + @"RepClient\bin\Fenvolia.cSupport.Web.dll");
							}
						}
						else if (Context.HandleMobileRepClient)
						{
							Context.CurrentInstallVersionNumber = this.GetFileVersion(txtAppPath.Text + @"MobileRepClient\bin\Fenvolia.cSupport.Mobile.Web.dll");
						}
						else if (Context.HandleUserClient)
						{
							Context.CurrentInstallVersionNumber = this.GetFileVersion(txtAppPath.Text + @"UserClient\bin\Fenvolia.cSupport.Eud.Web.dll");
						}
						else if (Context.HandleSurveyClient)
						{
							Context.CurrentInstallVersionNumber = this.GetFileVersion(txtAppPath.Text + @"SurveyClient\bin\Fenvolia.cSupport.Web.Survey.dll");
						}
					}

					// An upgrade is allowed only when the detected version is in
					// Context.SupportedUpgradeVersions. An empty or null version, which
					// GetFileVersion produces when the DLL is missing or unreadable, gets a
					// contact-support message. Any other value is quoted back to the user.
					if ( Context.SetupType == SetupType.Upgrade && !Context.SupportedUpgradeVersions.Contains( Context.CurrentInstallVersionNumber ) )
					{
						string message = null;
						if (String.IsNullOrEmpty(Context.CurrentInstallVersionNumber))
						{
							message = "There is a problem with your iSupport installation. Call FENVOLIA Technical Support for assistance.";
						}
						else
						{
							message = String.Format("This upgrade can only be performed against 9.0.0.0, 9.0.0.101, 9.0.0.102 and 9.0.1.0. The currently installed version is {0}.", Context.CurrentInstallVersionNumber);
						}
						MessageBox.Show(message);
						Trace.WriteLine(message);
						return;
					}


					// When the UserClient is upgraded without the RepClient, the RepClient's
					// version is asked from its configuration web service. The URL of that service
					// is read from the UserClient's Web.Config.
					if (Context.SetupType == SetupType.Upgrade && !(Context.HandleRepClient) && Context.HandleUserClient )
					{
						//Repclient is not being upgraded, so make sure it is at the correct version
						string message = null;
						string serviceUrl = String.Empty;
						try
						{
							XmlDocument doc = new XmlDocument();
							// With no resolver, loading the document does not fetch any external
							// resource the XML refers to.
							doc.XmlResolver = null;
							string webConfigPath = Context.UserClientFilePath + "Web.Config";
							doc.Load(webConfigPath);
							// If this setting is absent, SelectSingleNode returns null and reading
							// InnerText throws, so control goes to the catch below.
							XmlNode node = doc.DocumentElement.SelectSingleNode("applicationSettings/Fenvolia.cSupport.Eud.Web.Properties.Settings/setting[@name='Fenvolia_cSupport_Eud_Web_ConfigurationProxy_ConfigurationService']");
							serviceUrl = node.InnerText;

							
							RepClientConfigService.ConfigurationService configClient = new Setup.RepClientConfigurationService.ConfigurationService();
							// Calls the service with the current Windows user's credentials.
							configClient.Credentials = CredentialCache.DefaultCredentials;
							configClient.Url = serviceUrl;

							string repClientVersion = configClient.GetApplicationVersion();

							// Compares the version strings exactly, so the service must report
							// exactly Context.TargetVersionNumber for the check to pass.
							if (repClientVersion != Context.TargetVersionNumber)
							{
								message = String.Format("The iSupport Support Representative Desktop is at version {0}.{2}The iSupport Desktop " +
												"must be upgraded to verion {1} before continuing.",
												repClientVersion, Context.TargetVersionNumber, Environment.NewLine);

								MessageBox.Show(message);
								Trace.WriteLine(message);
								return;
							}
						}
						catch (Exception ex)
						{
							// Every failure lands here: an unreadable Web.Config, a missing
							// setting, or a failed service call. The URL is traced to help find
							// the cause, and the step stops.
							message = String.Format("The iSupport Support Representative Desktop version cannot " +
								"be verified.{1}The iSupport Desktop must be upgraded to verion {0} before continuing.",
								Context.TargetVersionNumber, Environment.NewLine);

							Trace.WriteLine(message);
							Trace.WriteLine("Config Service URL: " + serviceUrl);
							Trace.WriteLine(Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex));

							MessageBox.Show(message, "Validation Error");
							
							return;
						}
					}
					// For an uninstall that includes the RepClient, the license details are copied
					// into Context. A failure here is only traced, and the wizard still advances
					// with whatever license values Context already held.
					if ((Context.SetupType == SetupType.Uninstall) && (Context.HandleRepClient))
					{
						//Get License Info fro Uninstall if RepClient exists
						Trace.WriteLine("Getting License Info");
						try
						{
							FileInfo license = new FileInfo(txtAppPath.Text + @"RepClient\bin\license.lic");
							LicenseProvider provider = new LicenseProvider();
							provider.Initialize(license.FullName);

							Context.IsEvalLicense = provider.IsEval;
							Trace.WriteLine("IsEvalLicense: " + Context.IsEvalLicense);

							Context.LicenseType = (Web.Licensing.LicenseManager.LicenseTypes)provider.LicenseType;
							Trace.WriteLine("LicenseType: " + Context.LicenseType.ToString());	
	
							Context.OrganizationName = provider.Organization;
							Trace.WriteLine("OrginizationName: " + Context.OrganizationName);	
	
							Context.SerialNumber = provider.SerialNumber;
							Trace.WriteLine("SerialNumber: " + Context.SerialNumber);	
						}
						catch (Exception ex)
						{
							Trace.WriteLine(Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex));
						}
					}
						
					// Reached only when every check above has passed.
					base.OnNext(sender, e);
				}
			}
		}


		/// <summary>
		/// Normalizes the path and checks it against the setup type, stopping at the first client
		/// that fails. On failure it shows a message, puts focus back on the box and returns false.
		/// </summary>
		private bool ValidatePath()
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", 
				DateTime.Now.ToString(), 
				MethodBase.GetCurrentMethod().DeclaringType, 
				MethodBase.GetCurrentMethod().Name));

			string filePath = txtAppPath.Text;
			// Trims the text and appends a separator only when one is missing. For example,
			// "C:\Program Files\cSupport" becomes "C:\Program Files\cSupport\". Text that already
			// ends with a separator is left untrimmed.
			if (!filePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
			{
				txtAppPath.Text = txtAppPath.Text.Trim() + System.IO.Path.DirectorySeparatorChar.ToString();
			}

			// Upgrade and Uninstall require a subfolder under the root for each client being
			// handled. The checks run in the order RepClient, MobileRepClient, UserClient,
			// SurveyClient.
			if ((Context.SetupType == SetupType.Uninstall) || (Context.SetupType == SetupType.Upgrade))
			{
				if (Context.HandleRepClient)
				{
					if (!System.IO.Directory.Exists(txtAppPath.Text + "RepClient"))
					{
						MessageBox.Show("The specified file path does not contain a valid iSupport Desktop installation. " +
							"Specify the path of an existing iSupport Desktop installation.",
							"Invalid File Path");
						txtAppPath.Focus();
						return false;
					}
				}
				if (Context.HandleMobileRepClient)
				{
					if (!System.IO.Directory.Exists(txtAppPath.Text + "MobileRepClient"))
					{
						MessageBox.Show("The specified file path does not contain a valid iSupport Mobile Desktop installation. " +
							"Specify the path of an existing iSupport Mobile Desktop installation.",
							"Invalid File Path");
						txtAppPath.Focus();
						return false;
					}
				}
				if (Context.HandleUserClient)
				{
					if (!System.IO.Directory.Exists(txtAppPath.Text + "UserClient"))
					{
						MessageBox.Show("The specified file path does not contain a valid iSupport End User Desktop installation. " +
							"Specify the path of an existing iSupport End User Desktop installation.",
							"Invalid File Path");
						txtAppPath.Focus();
						return false;
					}
				}

				if (Context.HandleSurveyClient)
				{
					if (!System.IO.Directory.Exists(txtAppPath.Text + "SurveyClient"))
					{
						MessageBox.Show("The specified file path does not contain a valid iSupport Survey installation. " +
							"Specify the path of an existing iSupport Survey installation.",
							"Invalid File Path");
						txtAppPath.Focus();
						return false;
					}
				}
			}
			else
			{
				// For an install, a folder that does not exist yet passes. An existing folder is
				// rejected if it already contains a subfolder for any client being installed.
				if (System.IO.Directory.Exists(txtAppPath.Text))
				{
					if (Context.HandleRepClient)
					{
						if (System.IO.Directory.Exists(txtAppPath.Text + "RepClient"))
						{
							MessageBox.Show("The specified file path contains a iSupport Desktop installation. " +
								"Specify the path that does not contain an existing iSupport Desktop installation.",
								"Invalid File Path");
							txtAppPath.Focus();
							return false;
						}
					}
					if (Context.HandleMobileRepClient)
					{
						if (System.IO.Directory.Exists(txtAppPath.Text + "MobileRepClient"))
						{
							MessageBox.Show("The specified file path contains a iSupport Mobile Desktop installation. " +
								"Specify the path that does not contain an existing iSupport Mobile Desktop installation.",
								"Invalid File Path");
							txtAppPath.Focus();
							return false;
						}
					}
					if (Context.HandleUserClient)
					{
						if (System.IO.Directory.Exists(txtAppPath.Text + "UserClient"))
						{
							MessageBox.Show("The specified file path contains a iSupport End User Desktop installation. " +
								"Specify the path that does not contain an existing iSupport End User Desktop installation.", 
								"Invalid File Path");
							txtAppPath.Focus();
							return false;
						}
					}
					if (Context.HandleSurveyClient)
					{
						if (System.IO.Directory.Exists(txtAppPath.Text + "SurveyClient"))
						{
							MessageBox.Show("The specified file path contains a iSupport Survey installation. " +
								"Specify the path that does not contain an existing iSupport Survey installation.", 
								"Invalid File Path");
							txtAppPath.Focus();
							return false;
						}
					}
				}
			}
			return true;
		}

		private bool CompareFileVersion(string filePath, string fileVersion)
		{
			try
			{
				if (System.IO.File.Exists(filePath))
				{
					FileVersionInfo fileInfo = FileVersionInfo.GetVersionInfo(filePath);
					if (fileInfo.FileVersion.StartsWith(fileVersion))
					{
						return true;
					}
				}
			}
			catch
			{
				return false;
			}
			return false;
		}

		/// <summary>
		/// Returns the file's FileVersion, or an empty string when the file is missing or reading
		/// its version throws. OnNext relies on the empty result to detect a missing DLL and to
		/// fall back to another DLL name.
		/// </summary>
		private string GetFileVersion(string filePath)
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}",
				DateTime.Now.ToString(),
				MethodBase.GetCurrentMethod().DeclaringType,
				MethodBase.GetCurrentMethod().Name));

			Trace.WriteLine("File Path: " + filePath);

			try
			{
				if (System.IO.File.Exists(filePath))
				{
					FileVersionInfo fileInfo = FileVersionInfo.GetVersionInfo(filePath);
					Trace.WriteLine("File Version: " + fileInfo.FileVersion);
					
					return fileInfo.FileVersion;
				}
				else
				{
					Trace.WriteLine("File does not exist");
					return string.Empty;
				}
			}
			catch(Exception ex)
			{
				Trace.WriteLine(Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex));
				return string.Empty;
			}
		}

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			// SelectedPath has no trailing separator; ValidatePath adds one when Next is clicked.
			if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				txtAppPath.Text = folderBrowserDialog1.SelectedPath;
			}
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblScreenDescription = new System.Windows.Forms.Label();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.txtAppPath = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.pnlScreenHeader.SuspendLayout();
			this.groupBox1.SuspendLayout();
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
			this.lblScreenDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblScreenDescription.Location = new System.Drawing.Point(40, 80);
			this.lblScreenDescription.Name = "lblScreenDescription";
			this.lblScreenDescription.Size = new System.Drawing.Size(444, 80);
			this.lblScreenDescription.TabIndex = 6;
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(360, 24);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.TabIndex = 1;
			this.btnBrowse.Text = "B&rowse...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// txtAppPath
			// 
			this.txtAppPath.Location = new System.Drawing.Point(8, 24);
			this.txtAppPath.Name = "txtAppPath";
			this.txtAppPath.Size = new System.Drawing.Size(344, 20);
			this.txtAppPath.TabIndex = 0;
			this.txtAppPath.Text = @"C:\Program Files\cSupport";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.txtAppPath);
			this.groupBox1.Controls.Add(this.btnBrowse);
			this.groupBox1.Location = new System.Drawing.Point(40, 240);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(448, 56);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Destination Folder";
			// 
			// SelectFilePathScreen
			// 
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.lblScreenDescription);
			this.Name = "SelectFilePathScreen";
			this.Load += new System.EventHandler(this.SelectFilePathScreen_Load);
			this.Controls.SetChildIndex(this.lblScreenDescription, 0);
			this.Controls.SetChildIndex(this.pnlScreenHeader, 0);
			this.Controls.SetChildIndex(this.btnNext, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnBack, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.pnlScreenHeader.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void SelectFilePathScreen_Load(object sender, System.EventArgs e)
		{
			// Sets only the title here. The brief and long descriptions depend on the setup type,
			// so Activate sets those.
			this.pnlScreenHeader.Visible = true;
			this.lblScreenTitle.Text = rm.GetString("Wizard_SelectFilePathTitle");
		}


	}
}

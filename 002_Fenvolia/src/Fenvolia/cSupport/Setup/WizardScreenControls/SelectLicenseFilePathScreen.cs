/*
 * Asks for a license file during an install or upgrade, copies it next to the setup executable as
 * license.lic, and records its path in the shared Context. Activate fills in the box from
 * Context.LicenseFilePath, or on an upgrade from the registry. The user can also fill it with the
 * browse dialog or by dropping a file. OnNext calls ValidateLicenseFile: a true result stores the
 * path and lets the wizard advance, and a false result shows the error text it produced and keeps
 * the user on this screen.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;


namespace Fenvolia.cSupport.Setup.WizardScreenControls
{
	public class SelectLicenseFilePathScreen : Fenvolia.cSupport.Setup.WizardScreenControls.WizardScreen
	{
		#region [ Constants ]
		
		/// <summary>
		/// Shown both for a wrong file extension and for any unexpected failure while checking the
		/// file.
		/// </summary>
		private const string INVALID_LICENSE_FILE = "The specified file is not a valid license file. A valid " +
			"license file must be specified before continuing.";
		#endregion

		private System.Windows.Forms.TextBox txtLicensePath;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.Label lnkLabelScreenDescription;
		private System.Windows.Forms.LinkLabel uxLinkLabel_RequestLicnseFile;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SelectLicenseFilePathScreen() : base()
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
		
		public override bool Display
		{
			get
			{
				// The screen is skipped for an uninstall, which reads license details elsewhere.
				return ((Context.SetupType == SetupType.Install) || (Context.SetupType == SetupType.Upgrade));
			}
		}

		public override void Activate()
		{
			// Resets the license state to Invalid on every visit, so a state from an earlier visit
			// is not carried over.
			Context.LicenseState = LicenseStates.Invalid;

			// A path accepted on an earlier visit takes priority over the registry.
			if (!string.IsNullOrEmpty(Context.LicenseFilePath))
			{
				txtLicensePath.Text = Context.LicenseFilePath;
			}
			else
			{
				if (Context.SetupType == SetupType.Upgrade)
				{
					RegistryKey regKey = Registry.LocalMachine;
					try
					{
						Trace.WriteLine("Get application path from registry");
						RegistryKey csKey = regKey.OpenSubKey(@"Software\FENVOLIA Software\cSupport");
						string strAppDir;
						if ((csKey != null) && (csKey.GetValue("AppRootDir") != null))
						{
							strAppDir = csKey.GetValue("AppRootDir").ToString();
							if (strAppDir != null)
							{
								Trace.WriteLine("Registry Key Found");
								// Combines AppRootDir with the bin folder. For example,
								// "C:\Program Files\cSupport\RepClient" gives "C:\Program
								// Files\cSupport\RepClient\bin\license.lic".
								this.txtLicensePath.Text = System.IO.Path.Combine(strAppDir, @"bin\license.lic");
							}
						}
					}
					catch (Exception ex)
					{
						Trace.WriteLine(Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex));
					}
					finally
					{
						regKey.Close();
					}
				}
			}

			// The description and the request link are shown only for an install; an upgrade hides
			// both.
			if (Context.SetupType == SetupType.Install)
			{
				this.lnkLabelScreenDescription.Visible = true;
				this.uxLinkLabel_RequestLicnseFile.Visible = true;
			}
			else
			{
				this.lnkLabelScreenDescription.Visible = false; ;
				this.uxLinkLabel_RequestLicnseFile.Visible = false;
			}

			this.txtLicensePath.Focus();
		}

		/// <summary>
		/// Returns true only for an existing file whose extension is ".lic" in any letter case,
		/// once it has been copied. errorMessage is always assigned, and it stays empty on success.
		/// </summary>
		private bool ValidateLicenseFile ( string licensePath, out string errorMessage )
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));

			bool isValidLicenseFile = false;
			errorMessage = string.Empty;

			Trace.WriteLine("License Path: " + licensePath);

			// A blank or whitespace-only path fails at once, without touching the file system.
			if (licensePath.Trim().Equals(string.Empty))
			{
				errorMessage = "A license file must be specified before continuing.";
				return false;
			}

			try 
			{
				FileInfo license = new FileInfo(licensePath);
				if (license.Exists)
				{
					//extension must be license (assumes case insentive)
					if (license.Extension.ToLower().Equals(".lic"))
					{
						// The copy goes into the setup's startup folder and overwrites any
						// license.lic already there.
						string newLocation = Path.Combine(System.Windows.Forms.Application.StartupPath, "license.lic");

						// The paths are compared as exact strings, which skips copying a file onto
						// itself when it is already at the target.
						if (license.FullName != newLocation)
						{
							Trace.WriteLine("Copying license to local Path");
							license.CopyTo(newLocation, true);
						}

						isValidLicenseFile = true;

						// Hands the copied license to SetupUtility for checking against the shared
						// Context.
						SetupUtility.ValidateLicenseFile(this.Context);
					}
					else
					{
						errorMessage = INVALID_LICENSE_FILE;
					}
				}
				else
				{
					errorMessage = "The specified license file does not exist. A valid " +
						"license file must be specified before continuing.";
				}
			}
			catch(System.Security.SecurityException ex)
			{
				// A permissions failure gets its own message that names the rights needed; every
				// other exception falls through to the generic text.
				Trace.WriteLine(Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex));
				errorMessage = "You do not have sufficient permission to the specified license file. " +
					" You must have permission to view, open, and copy the license file before " +
					"continuing.";
			}
			catch(Exception ex)
			{
				Trace.WriteLine(Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex));
				errorMessage = INVALID_LICENSE_FILE;
			}

			return isValidLicenseFile;
		}
		
		override protected void OnNext(object sender, System.EventArgs e)
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", 
				DateTime.Now.ToString(), 
				MethodBase.GetCurrentMethod().DeclaringType, 
				MethodBase.GetCurrentMethod().Name));

			string errorMsg = null;
			// The path is recorded in Context only after validation succeeds, so a rejected path
			// is never stored.
			if (ValidateLicenseFile (this.txtLicensePath.Text, out errorMsg))
			{
				Context.LicenseFilePath = txtLicensePath.Text;
				base.OnNext(sender, e);
			}
			else
			{
				MessageBox.Show(errorMsg, "Invalid License File Path");
				Trace.WriteLine(errorMsg);
				this.txtLicensePath.Focus();
			}
		}

		
		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			if (this.openFileDialog.ShowDialog() == DialogResult.OK)
			{
				// FileName is the full path of the file chosen in the dialog.
				txtLicensePath.Text = this.openFileDialog.FileName;
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnBrowse = new System.Windows.Forms.Button();
			this.txtLicensePath = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.lnkLabelScreenDescription = new System.Windows.Forms.Label();
			this.uxLinkLabel_RequestLicnseFile = new System.Windows.Forms.LinkLabel();
			this.pnlScreenHeader.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(360, 24);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(75, 23);
			this.btnBrowse.TabIndex = 1;
			this.btnBrowse.Text = "B&rowse...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// txtLicensePath
			// 
			this.txtLicensePath.AllowDrop = true;
			this.txtLicensePath.Location = new System.Drawing.Point(8, 24);
			this.txtLicensePath.Name = "txtLicensePath";
			this.txtLicensePath.Size = new System.Drawing.Size(344, 20);
			this.txtLicensePath.TabIndex = 0;
			this.txtLicensePath.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtLicensePath_DragDrop);
			this.txtLicensePath.DragOver += new System.Windows.Forms.DragEventHandler(this.txtLicensePath_DragOver);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.txtLicensePath);
			this.groupBox1.Controls.Add(this.btnBrowse);
			this.groupBox1.Location = new System.Drawing.Point(23, 232);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(448, 56);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "License File";
			// 
			// openFileDialog
			// 
			this.openFileDialog.DefaultExt = "lic";
			this.openFileDialog.FileName = "License.lic";
			this.openFileDialog.Filter = "License files|*.lic|All files|*.*";
			this.openFileDialog.RestoreDirectory = true;
			this.openFileDialog.Title = "Select License File";
			// 
			// lnkLabelScreenDescription
			// 
			this.lnkLabelScreenDescription.Location = new System.Drawing.Point(20, 85);
			this.lnkLabelScreenDescription.Name = "lnkLabelScreenDescription";
			this.lnkLabelScreenDescription.Size = new System.Drawing.Size(451, 118);
			this.lnkLabelScreenDescription.TabIndex = 17;
			// 
			// uxLinkLabel_RequestLicnseFile
			// 
			this.uxLinkLabel_RequestLicnseFile.AutoSize = true;
			this.uxLinkLabel_RequestLicnseFile.Location = new System.Drawing.Point(28, 325);
			this.uxLinkLabel_RequestLicnseFile.Name = "uxLinkLabel_RequestLicnseFile";
			this.uxLinkLabel_RequestLicnseFile.Size = new System.Drawing.Size(106, 13);
			this.uxLinkLabel_RequestLicnseFile.TabIndex = 18;
			this.uxLinkLabel_RequestLicnseFile.TabStop = true;
			this.uxLinkLabel_RequestLicnseFile.Text = "Request License File";
			this.uxLinkLabel_RequestLicnseFile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.uxLinkLabel_RequestLicnseFile_LinkClicked);
			// 
			// SelectLicenseFilePathScreen
			// 
			this.Controls.Add(this.uxLinkLabel_RequestLicnseFile);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.lnkLabelScreenDescription);
			this.Name = "SelectLicenseFilePathScreen";
			this.Load += new System.EventHandler(this.SelectLicenseFilePathScreen_Load);
			this.Controls.SetChildIndex(this.lnkLabelScreenDescription, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.uxLinkLabel_RequestLicnseFile, 0);
			this.Controls.SetChildIndex(this.pnlScreenHeader, 0);
			this.Controls.SetChildIndex(this.btnNext, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnBack, 0);
			this.pnlScreenHeader.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void SelectLicenseFilePathScreen_Load(object sender, System.EventArgs e)
		{
			this.pnlScreenHeader.Visible = true;
			this.lblScreenTitle.Text = rm.GetString("Wizard_SelectLicenseFilePathTitle");
			this.lblScreenBriefDescrip.Text = rm.GetString("Wizard_SelectLicenseFilePathBriefDescription");
			// Loads the fixed header texts; Activate only decides whether the long description is
			// visible.
			this.lnkLabelScreenDescription.Text = rm.GetString("Wizard_SelectLicenseFilePathDescription");
		}

		private void txtLicensePath_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// The "FileNameW" format holds an array of dropped file paths, and only the first one
			// is used.
			this.txtLicensePath.Text = ((string[])(e.Data.GetData ("FileNameW")))[0];
			e.Effect = DragDropEffects.Copy;
		}

		private void txtLicensePath_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Shows a copy cursor only when the dragged data includes file names, so other kinds
			// of data cannot be dropped.
			if (!(e.Data.GetDataPresent("FileNameW")))
			{
				e.Effect = DragDropEffects.None;
			}
			else
			{
				e.Effect = DragDropEffects.Copy;
			} 
		}

		private void uxLinkLabel_RequestLicnseFile_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Opens the license request page with the system's default handler, then returns focus
			// to the path box.
			System.Diagnostics.Process.Start("http://www.vendor.example/Request?src=install");
			this.txtLicensePath.Focus();
		}
	}
}

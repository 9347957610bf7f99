/*
 * Runs the uninstall step of a setup wizard. The screen appears only for uninstall runs. When
 * activated, it starts HandleUninstall on a worker thread and keeps pumping UI messages until that
 * thread ends, then moves to the next screen. The worker reports progress only through four
 * helpers that marshal onto the UI thread with Invoke. HandleUninstall reads from the shared
 * Context which parts to remove, sizes the progress bar and opens a log. It then removes IIS
 * entries, Windows services, folders, registry keys, databases, Reporting Services, the Add/Remove
 * Programs entry and event log sources. Most steps catch their own errors, add a line to
 * Context.WarningMessage and carry on; only errors that escape set Context.ErrorOccurred.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Security.Principal;
using System.ServiceProcess;
using System.Threading;
using Microsoft.Win32;

namespace Fenvolia.cSupport.Setup.WizardScreenControls
{
	public class PerformUninstallScreen : WizardScreen
	{
		#region Instance variables

		/// <summary>
		/// Range and value are set only from the worker through SetProgressMin, SetProgressMax and
		/// IncrementProgressBar, which hop to the UI thread.
		/// </summary>
		private ProgressBar progressBar;
		/// <summary>
		/// Designer container; Dispose releases it when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Shows the current step; the worker changes it only through UpdateProgressLabel.
		/// </summary>
		private Label lblProgressMsg;

		#endregion

		public PerformUninstallScreen()
		{
			// Builds the progress bar and label and hooks the Load handler that disables
			// navigation.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Child components are released only on an explicit Dispose, not from the finalizer
			// path; base.Dispose runs in both cases.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Determines if this screen should be shown.
		/// </summary>
		public override bool Display
		{
			// Install and upgrade runs skip this screen, so Activate never starts the uninstall
			// thread for them.
			get { return Context.SetupType == SetupType.Uninstall; }
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.lblProgressMsg = new System.Windows.Forms.Label();
			this.pnlScreenHeader.SuspendLayout();
			this.SuspendLayout();
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(8, 176);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(480, 23);
			this.progressBar.TabIndex = 0;
			// 
			// lblProgressMsg
			// 
			this.lblProgressMsg.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblProgressMsg.Location = new System.Drawing.Point(8, 142);
			this.lblProgressMsg.Name = "lblProgressMsg";
			this.lblProgressMsg.Size = new System.Drawing.Size(475, 31);
			this.lblProgressMsg.TabIndex = 2;
			this.lblProgressMsg.Text = "Uninstalling...";
			// 
			// PerformUninstallScreen
			// 
			this.Controls.Add(this.lblProgressMsg);
			this.Controls.Add(this.progressBar);
			this.Name = "PerformUninstallScreen";
			this.Load += new System.EventHandler(this.PerformUpgradeScreen_Load);
			this.Controls.SetChildIndex(this.progressBar, 0);
			this.Controls.SetChildIndex(this.lblProgressMsg, 0);
			this.Controls.SetChildIndex(this.pnlScreenHeader, 0);
			this.Controls.SetChildIndex(this.btnNext, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnBack, 0);
			this.pnlScreenHeader.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Step through the uninstall process.
		/// </summary>
		public override void Activate()
		{
			// Activate blocks the UI thread's caller until the worker finishes, so the wizard
			// cannot advance while removal is in progress.
			Thread thread = null;

			// Cleared before each run so that a true value from an earlier run cannot be read as a
			// failure of this one; HandleUninstall sets it again only if an exception reaches its
			// outer catch.
			Context.ErrorOccurred = false;

			// Uninstall in a separate thread
			thread = new Thread(new ThreadStart(HandleUninstall));
			// A named thread is easier to pick out in a debugger and in trace output.
			thread.Name = "Uninstall Thread";
			// HandleUninstall now runs concurrently with the loop below and touches controls only
			// through the Invoke helpers.
			thread.Start();

			// Continue processing wizard form events so that they will be shown
			while (thread.IsAlive)
			{
				// Without this pump, the worker's Invoke calls would wait forever because the UI
				// thread would never process them, and the window would not repaint. The loop
				// spins until the thread ends, then OnNext runs whether or not an error occurred.
				Application.DoEvents();
			}

			// Move on to the next screen
			OnNext(this, null);
		}

		/// <summary>
		/// Performs initialization for this screen.
		/// </summary>
		private void PerformUpgradeScreen_Load(object sender, EventArgs e)
		{
			// The header panel is shown and the description is blanked; the title text comes from
			// the resource manager rm by key.
			this.pnlScreenHeader.Visible = true;
			this.lblScreenBriefDescrip.Text = "";
			this.lblScreenTitle.Text = rm.GetString("Uninstall_PerformUninstallTitle");
			// All three buttons stay disabled, so the user cannot go back, cancel or skip while
			// the worker is deleting files.
			this.btnNext.Enabled = false;
			this.btnBack.Enabled = false;
			this.btnCancel.Enabled = false;

			// Hide the Control Box
			ToggleControlBox(false);
		}

		/// <summary>
		/// Make accessing the progress bar thread safe
		/// </summary>
		/// <param name="max">Value that the progress bar will be set to.</param>
		private void SetProgressMax(int max)
		{
			// On the worker thread InvokeRequired is true, so the method queues itself onto the UI
			// thread and waits. That second call sees false and sets the property. The early
			// return keeps the worker from touching the control itself.
			if (InvokeRequired)
			{
				// Invoke is synchronous: the worker blocks until Activate's DoEvents loop runs
				// this call.
				this.Invoke(new SetProgressMaxDelegate(this.SetProgressMax), new object[] { max });
				return;
			}

			// Raising Maximum to a value below the current Value makes WinForms lower Value to
			// fit.
			progressBar.Maximum = max;
		}

		/// <summary>
		/// Make accessing the progress bar thread safe
		/// </summary>
		/// <param name="min">Value that the progress bar will be set to.</param>
		private void SetProgressMin(int min)
		{
			// Same marshal-and-return pattern as SetProgressMax.
			if (InvokeRequired)
			{
				this.Invoke(new SetProgressMinDelegate(this.SetProgressMin), new object[] { min });
				return;
			}

			// Set to 0 before the maximum is set, so the bar counts steps from zero.
			progressBar.Minimum = min;
		}

		/// <summary>
		/// Make accessing the progress bar thread safe
		/// </summary>
		/// <param name="amount">Amount that the progress bar will be incremented by.</param>
		private void IncrementProgressBar(int amount)
		{
			// Same marshal-and-return pattern; each finished step calls this with 1.
			if (InvokeRequired)
			{
				this.Invoke(new IncrementProgressBarDelegate(this.IncrementProgressBar), new object[] { amount });
				return;
			}

			// Increment clamps at Maximum, so extra increments past the sized count leave the bar
			// full rather than throwing.
			progressBar.Increment(amount);
		}

		/// <summary>
		/// Make accessing the status label thread safe
		/// </summary>
		/// <param name="message">Message that the label will be set to.</param>
		private void UpdateProgressLabel(string message)
		{
			// Same marshal-and-return pattern for the status text.
			if (InvokeRequired)
			{
				this.Invoke(new UpdateProgressLabelDelegate(this.UpdateProgressLabel), new object[] { message });
				return;
			}

			lblProgressMsg.Text = message;
			// Refresh repaints the label at once instead of waiting for the next paint message.
			lblProgressMsg.Refresh();
		}

		/// <summary>
		/// Handles the actual uninstallation.
		/// </summary>
		public void HandleUninstall()
		{
			// The step count is computed up front from the Context flags before any work starts.
			int progressMax;
			ServiceController agentMgrService;
			ServiceController surveyService;
			RegistryKey localMachine;
			RegistryKey subKey;

			// The outer try catches only failures that no step handles itself. These are the log
			// file creation error, failures around the msiexec runs, and anything thrown outside
			// the per-step blocks. Such a failure skips all later steps.
			try
			{
				//
				// Set the size of the progress bar for the uninstall
				//

				this.UpdateProgressLabel("Initializing Uninstall...");
				// Worked example: with only RepClient and Database set, progressMax is 2 + 4 + 4 +
				// 1 = 11. With all five flags set, it is 2 + 4 + 1 + 1 + 4 + 1 + 1 = 14.
				progressMax = 2; // for the log file

				// Full setup
				if (Context.HandleRepClient)
					progressMax += 4; // Remove virtual directory, stop and remove service, move files, delete registry key
				// Each flag adds to the count independently, so any mix of parts sizes the bar.
				if (Context.HandleMobileRepClient)
					progressMax += 1; // Remove virtual directory
				if (Context.HandleUserClient)
					progressMax += 1; // Remove virtual directory
				if (Context.HandleDatabase)
					progressMax += 4; // Remove DB
				if (Context.HandleSurveyClient)
					progressMax += 1; // Remove Survey
				// Counted once even when both flags are set.
				if (Context.HandleRepClient || Context.HandleDatabase)
					progressMax += 1; // Remove Add/Remove Programs icon

				// Minimum goes first so the bar's range is valid before the maximum is applied.
				this.SetProgressMin(0);
				this.SetProgressMax(progressMax);

				//
				// Create log file
				//
				try
				{
					// The log is written next to the running executable. The short date has its
					// slashes replaced with dashes, so a date format that uses slashes cannot be
					// read as folder separators in the file name.
					Context.LogFilePath = Application.StartupPath + "/" + DateTime.Now.ToShortDateString().Replace('/', '-') + " cSupport uninstall.log";

					// LogService is pointed at the same path that Context keeps, so later
					// AddEntryToLog calls from any step land in this file.
					LogService.LogFilePath = Context.LogFilePath;
					LogService.AddEntryToLog(string.Format("Started uninstallation from {0}", Context.ApplicationFilePath));
				}
				catch (Exception ex)
				{
					// The original exception is wrapped and rethrown to the outer catch, which
					// ends the uninstall before anything is removed.
					string errorMsg = "Unable to create Uninstall log.";
					// Path.GetDirectoryName takes the folder part of the log path for the message.
					errorMsg += String.Format(" Make sure you have rights to create files in the {0} directory.", Path.GetDirectoryName(Context.LogFilePath));
					throw new Exception(errorMsg, ex);
				}

				//
				// Do Uninstall
				//
				this.UpdateProgressLabel("Starting the uninstall...");

				// Star lines mark the start and end of this run's section in the log.
				LogService.AddEntryToLog("**************************************************");
				// The Context settings are logged before any removal, so the log shows what the
				// run was asked to do.
				Context.LogSettings(Context);

				// The virtual directory step runs only if at least one of the four web parts is
				// selected. The database flag alone never reaches IIS.
				if (Context.HandleRepClient || Context.HandleMobileRepClient || Context.HandleUserClient || Context.HandleSurveyClient)
				{
					try
					{
						this.UpdateProgressLabel("Removing virtual directories...");

						LogService.AddEntryToLog("Removing virtual directories.");

						// Windows 2003
						if (Context.ServerVersion == SupportedServerVersions.Windows2003)
						{
							// Rep Client
							if (Context.HandleRepClient)
							{
								// On IIS 6 each path is first resolved to its web site ID, then
								// removed from that site. Context.WebSiteID is overwritten for
								// each part, so after this block it holds the last part's site.
								Context.WebSiteID = IIS6Services.GetWebSiteByFilePath(Context.RepClientFilePath);
								IIS6Services.RemoveVirtualDirectories(Context.RepClientFilePath, Context.WebSiteID);
							}


							//
							// Mobile RepClient
							//
							if (Context.HandleMobileRepClient)
							{
								// Same lookup-then-remove sequence as the RepClient branch, for
								// the mobile path.
								Context.WebSiteID = IIS6Services.GetWebSiteByFilePath(Context.MobileRepClientFilePath);
								IIS6Services.RemoveVirtualDirectories(Context.MobileRepClientFilePath, Context.WebSiteID);
							}

							//
							// User Client
							//
							if (Context.HandleUserClient)
							{
								// Same lookup-then-remove sequence, for the user client path.
								Context.WebSiteID = IIS6Services.GetWebSiteByFilePath(Context.UserClientFilePath);
								IIS6Services.RemoveVirtualDirectories(Context.UserClientFilePath, Context.WebSiteID);
							}

							//
							// Survey Client
							//
							if (Context.HandleSurveyClient)
							{
								// Same lookup-then-remove sequence, for the survey path.
								Context.WebSiteID = IIS6Services.GetWebSiteByFilePath(Context.SurveyClientFilePath);
								IIS6Services.RemoveVirtualDirectories(Context.SurveyClientFilePath, Context.WebSiteID);
							}
						}
						// Windows 2008 and 2008 R2
						else if (Context.ServerVersion == SupportedServerVersions.Windows2008 || Context.ServerVersion == SupportedServerVersions.Windows2008R2)
						{
							// Rep Client
							if (Context.HandleRepClient)
							{
								// On IIS 7 the application is removed by its file path alone, with
								// no site lookup.
								IIS7Services.RemoveApplication(Context.RepClientFilePath);
							}


							//
							// Mobile RepClient
							//
							if (Context.HandleMobileRepClient)
							{
								IIS7Services.RemoveApplication(Context.MobileRepClientFilePath);
							}

							//
							// User Client
							//
							if (Context.HandleUserClient)
							{
								IIS7Services.RemoveApplication(Context.UserClientFilePath);
							}

							//
							// Survey Client
							//
							if (Context.HandleSurveyClient)
							{
								IIS7Services.RemoveApplication(Context.SurveyClientFilePath);
							}
						}
					}
					catch (Exception ex)
					{
						// A failure in any part stops the remaining parts of this block, records a
						// warning and lets the uninstall continue with the services step.
						Context.WarningMessage.AppendFormat("{0}An error occurred while removing the iSupport virtual directories.{0}", Environment.NewLine);
						LogService.AddEntryToLog(String.Format("An error occurred while removing the c.Support virtual directories.:{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)));
					}
				}

				//
				// RepClient
				//
				if (Context.HandleRepClient)
				{

					// The outer try/finally around an inner try/catch means the progress bar
					// advances even when the step fails.
					try
					{
						try
						{
							// Get the cSupportAgentMgr service
							agentMgrService = new ServiceController("cSupportAgentMgr");

							this.UpdateProgressLabel("Stopping iSupport Agent Manager Service...");
							LogService.AddEntryToLog("Stopping c.Support Agent Manager Service...");

							// Both services are stopped before either is uninstalled. Because
							// everything sits in one try, a failure at any point skips the rest:
							// if stopping the first service throws, the second is neither stopped
							// nor uninstalled.
							ServiceServices.Stop(agentMgrService);

							// Get the cSurveyAgentMgr service
							surveyService = new ServiceController("cSurveyAgentMgr");

							this.UpdateProgressLabel("Stopping iSupport Survey Service...");
							LogService.AddEntryToLog("Stopping c.Support Survey Service...");

							ServiceServices.Stop(surveyService);

							LogService.AddEntryToLog("Uninstalling Windows services.");
							this.UpdateProgressLabel("Uninstalling Windows services...");

							this.UpdateProgressLabel("Uninstalling iSupport Agent Manager...");
							LogService.AddEntryToLog("Uninstalling c.Support Agent Manager...");

							// RepClientFilePath must end with a separator because "bin\" is
							// appended directly. "C:\cSupport\RepClient\" yields
							// "C:\cSupport\RepClient\bin\Fenvolia.cSupport.Services.exe" in quotes,
							// so paths with spaces stay one argument.
							SetupUtility.UninstallWindowsService(string.Format("\"{0}bin\\Fenvolia.cSupport.Services.exe\"", Context.RepClientFilePath), "c.Support Agent Manager", "cSupportAgentMgr", Context.ApplicationFilePath);	

							LogService.AddEntryToLog("Finished uninstalling Windows service.");

							this.UpdateProgressLabel("Uninstalling c.Survey Agent Manager...");
							LogService.AddEntryToLog("Uninstalling c.Survey Agent Manager...");

							// Same path rule as the call above, so the survey service executable
							// is also expected in the RepClient bin folder.
							SetupUtility.UninstallWindowsService(string.Format("\"{0}bin\\SurveyAgentServices.exe\"", Context.RepClientFilePath), "c.Survey Agent Manager", "cSurveyAgentMgr", Context.ApplicationFilePath);

							LogService.AddEntryToLog("Finished uninstalling Windows service.");

						}
						catch (Exception ex)
						{
							// Turned into a warning so the file, registry and later steps still
							// run.
							Context.WarningMessage.AppendFormat("{0}An error occurred while uninstalling iSupport's Windows services.{0}", Environment.NewLine);
							LogService.AddEntryToLog(String.Format("An error occurred while uninstalling c.Support's Windows services:{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)));
						}
					}
					finally
					{
						// Counts the services step whether or not it succeeded.
						this.IncrementProgressBar(1);
					}

					try
					{
						try
						{
							this.UpdateProgressLabel("Removing the iSupport Desktop");
							LogService.AddEntryToLog("Removing the RepClient directory.");


							// The Exists check means an already-missing folder logs success
							// instead of a warning.
							if (Directory.Exists(Context.RepClientFilePath))
							{
								// Removal is delegated to SetupUtility with a DirectoryInfo for
								// the RepClient folder.
								SetupUtility.DeleteFilesFromDirectory(new DirectoryInfo(Context.RepClientFilePath));
							}

							LogService.AddEntryToLog("Rep client removed successfully.");
						}
						catch (Exception ex)
						{
							Context.WarningMessage.AppendFormat("{0}An error occurred while removing the iSupport Desktop files.{0}", Environment.NewLine);
							LogService.AddEntryToLog(String.Format("An error occurred while removing the c.Support Desktop files:{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)));
						}
					}
					finally
					{
						// Counts the RepClient folder step.
						this.IncrementProgressBar(1);
					}

					try
					{
						try
						{
							this.UpdateProgressLabel("Deleting iSupport settings from the registry...");
							LogService.AddEntryToLog(@"Deleting the HKEY_LOCAL_MACHINE\Software\FENVOLIA Software\cSupport key from the registry.");


							// Both keys live under HKEY_LOCAL_MACHINE, so this step needs rights
							// to write there.
							localMachine = Registry.LocalMachine;
							// With throwOnMissingSubKey set to false, a key that is already gone
							// is not an error.
							localMachine.DeleteSubKey(@"Software\FENVOLIA Software\cSupport", false);

							// CreateSubKey opens the parent key, or creates it if absent, so the
							// check below always has a key to inspect.
							subKey = localMachine.CreateSubKey(@"Software\FENVOLIA Software");
							// The parent is removed only when nothing else is left under it. This
							// keeps keys that other software placed under the same parent.
							if (subKey.GetSubKeyNames().Length == 0)
							{
								localMachine.DeleteSubKey("Software\\FENVOLIA Software", false);
							}

							LogService.AddEntryToLog("cSupport key deleted from the registry.");
						}
						catch (Exception ex)
						{
							Context.WarningMessage.AppendFormat("{0}An error occurred while removing the iSupport registry key.{0}", Environment.NewLine);
							LogService.AddEntryToLog(String.Format("An error occurred while removing the c.Support registry key:{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)));
						}
					}
					finally
					{
						// Counts the registry step.
						this.IncrementProgressBar(1);
					}
				}

				//
				// Database 
				//
				if (Context.HandleDatabase)
				{
					// All three MSI names start empty and are filled by one of the two branches
					// below.
					string sqlResourceName = string.Empty, smoResourceName = string.Empty, sqlClrTypesResourceName = string.Empty;  

					// Context.Is64Bit picks the 64-bit or 32-bit package names; both sets of
					// packages use the same three-step sequence.
					if (Context.Is64Bit)
					{
						//Install files needed to run SQL files from our application
						sqlResourceName = "sqlncli_64.msi";
						smoResourceName = "SharedManagementObjects_64.msi";
						sqlClrTypesResourceName = "SQLSysClrTypes_64.msi";

					}
					else
					{
						//Install files needed to run SQL files from our application
						sqlResourceName = "sqlncli_32.msi";
						smoResourceName = "SharedManagementObjects_32.msi";
						sqlClrTypesResourceName = "SQLSysClrTypes_32.msi";

					}
					
					Process sqlProcess = new Process();
					sqlProcess.StartInfo.FileName = "msiexec";
					// The MSI name is relative, so msiexec resolves it against the current working
					// directory. /passive shows progress without prompts, and /log writes the
					// msiexec log under a fixed name.
					sqlProcess.StartInfo.Arguments = string.Format(@"/i {0} /passive /log ""SQL Server 2008 Native Client Install.log""", sqlResourceName);
					// Trace.WriteLine goes to the trace listeners, not to the uninstall log file.
					Trace.WriteLine("Installing SQL 2008 Client Tools: " + sqlProcess.StartInfo.Arguments);
					sqlProcess.StartInfo.CreateNoWindow = true;
					// Start and WaitForExit run outside any per-step try, so a failure to launch
					// msiexec reaches the outer catch and ends the uninstall. The exit code is not
					// read.
					sqlProcess.Start();
					// Each package finishes before the next starts, and all three finish before
					// the database scripts run.
					sqlProcess.WaitForExit();
					// Each msiexec run counts as one of the four database steps.
					this.IncrementProgressBar(1);

					Process sqlClrProcess = new Process();
					sqlClrProcess.StartInfo.FileName = "msiexec";
					sqlClrProcess.StartInfo.Arguments = string.Format(@"/i {0} /passive /log ""SQL Server 2008 CLR Install.log""", sqlClrTypesResourceName);
					Trace.WriteLine("Installing SQL 2008 CLR Install: " + sqlClrProcess.StartInfo.Arguments);
					sqlClrProcess.StartInfo.CreateNoWindow = true;
					sqlClrProcess.Start();
					sqlClrProcess.WaitForExit();
					this.IncrementProgressBar(1);
					
					Process smoProcess = new Process();
					smoProcess.StartInfo.FileName = "msiexec";
					smoProcess.StartInfo.Arguments = string.Format(@"/i {0} /passive /log ""SQL Server 2008 Shared Objects Install.log""", smoResourceName);
					Trace.WriteLine("Installing SQL 2008 Shared Objects: " + smoProcess.StartInfo.Arguments);
					smoProcess.StartInfo.CreateNoWindow = true;
					smoProcess.Start();
					smoProcess.WaitForExit();
					// Counts the third package; the delete script below counts the fourth.
					this.IncrementProgressBar(1);

					try
					{
						try
						{
							LogService.AddEntryToLog("Removing the c.Support databases.");
							this.UpdateProgressLabel("Removing the iSupport Databases...");

							// The name must match a manifest resource in the
							// Fenvolia.Database.Scripts assembly.
							this.ExecuteResource("Fenvolia.DeleteScripts.cSupportDelete.sql");

						}
						catch (Exception ex)
						{
							Context.WarningMessage.AppendFormat("{0}An error occurred while removing the iSupport databases.{0}", Environment.NewLine);
							LogService.AddEntryToLog(String.Format("An error occurred while removing the c.Support databases:{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)));
						}
					}
					finally
					{
						// Counts the database removal step.
						this.IncrementProgressBar(1);
					}
				}

				//
				// MobileRepClient
				//
				if (Context.HandleMobileRepClient)
				{
					try
					{
						try
						{
							this.UpdateProgressLabel("Removing the iSupport Mobile Desktop...");
							LogService.AddEntryToLog("Removing the MobileRepClient directory.");

							// Same existence guard as the RepClient folder, for the mobile client
							// folder.
							if (Directory.Exists(Context.MobileRepClientFilePath))
							{
								SetupUtility.DeleteFilesFromDirectory(new DirectoryInfo(Context.MobileRepClientFilePath));
							}

							LogService.AddEntryToLog("Mobile Rep client removed successfully.");
						}
						catch (Exception ex)
						{
							Context.WarningMessage.AppendFormat("{0}An error occurred while removing the iSupport Mobile Desktop files.{0}", Environment.NewLine);
							LogService.AddEntryToLog(String.Format("An error occurred while removing the c.Support Mobile Desktop files:{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)));
						}
					}
					finally
					{
						// Counts the mobile client folder step.
						this.IncrementProgressBar(1);
					}
				}

				//
				// UserClient
				//
				if (Context.HandleUserClient)
				{
					try
					{
						try
						{
							this.UpdateProgressLabel("Removing the iSupport End User Desktop...");
							LogService.AddEntryToLog("Removing the UserClient directory.");

							// Same existence guard, for the user client folder.
							if (Directory.Exists(Context.UserClientFilePath))
							{
								SetupUtility.DeleteFilesFromDirectory(new DirectoryInfo(Context.UserClientFilePath));
							}

							LogService.AddEntryToLog("User client removed successfully.");
						}
						catch (Exception ex)
						{
							Context.WarningMessage.AppendFormat("{0}An error occurred while removing the iSupport End User Desktop files.{0}", Environment.NewLine);
							LogService.AddEntryToLog(String.Format("An error occurred while removing the c.Support End User Desktop files:{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)));
						}
					}
					finally
					{
						// Counts the user client folder step.
						this.IncrementProgressBar(1);
					}
				}

				//
				// SurveyClient
				//
				if (Context.HandleSurveyClient)
				{
					try
					{
						try
						{
							this.UpdateProgressLabel("Removing the iSupport Survey functionality...");
							LogService.AddEntryToLog("Removing the SurveyClient directory.");

							// Same existence guard, for the survey client folder.
							if (Directory.Exists(Context.SurveyClientFilePath))
							{
								SetupUtility.DeleteFilesFromDirectory(new DirectoryInfo(Context.SurveyClientFilePath));
							}

							LogService.AddEntryToLog("Survey client removed successfully.");
						}
						catch (Exception ex)
						{
							Context.WarningMessage.AppendFormat("{0}An error occurred while removing the iSupport Survey files.{0}", Environment.NewLine);
							LogService.AddEntryToLog(String.Format("An error occurred while removing the c.Support Survey files:{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)));
						}
					}
					finally
					{
						// Counts the survey client folder step.
						this.IncrementProgressBar(1);
					}
				}

				//
				// SQL Reporting Services
				//
				if (Context.HandleDatabase && Context.HandleRepClient)
				{
					try
					{
						try
						{
							this.UpdateProgressLabel("Uninstalling SQL Reporting Services for iSupport.");

							SetupUtility.UninstallSqlReporting();

							LogService.AddEntryToLog("Finished Uninstalling SQL Reporting Services for c.Support.");
						}
						catch (Exception ex)
						{
							Context.WarningMessage.AppendFormat("{0}An error occurred while uninstalling SQL Reporting Services for iSupport.{0}", Environment.NewLine);
							LogService.AddEntryToLog(String.Format("An error occurred while uninstalling SQL Reporting Services for c.Support:{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)));
						}
					}
					finally
					{
						// Counts the Reporting Services step whether or not it succeeded.
						this.IncrementProgressBar(1);
					}
				}

				//
				// Remove program files 
				//
				if ((Context.HandleRepClient && Context.HandleMobileRepClient && Context.HandleUserClient && Context.HandleSurveyClient) ||
					Context.HandleMobileRepClient && !Directory.Exists(Context.RepClientFilePath) && !Directory.Exists(Context.SurveyClientFilePath) && !Directory.Exists(Context.UserClientFilePath) ||
					Context.HandleRepClient && !Directory.Exists(Context.UserClientFilePath) && !Directory.Exists(Context.SurveyClientFilePath) && !Directory.Exists(Context.MobileRepClientFilePath) ||
					Context.HandleUserClient && !Directory.Exists(Context.RepClientFilePath) && !Directory.Exists(Context.SurveyClientFilePath) && !Directory.Exists(Context.MobileRepClientFilePath) ||
					Context.HandleSurveyClient && !Directory.Exists(Context.RepClientFilePath) && !Directory.Exists(Context.UserClientFilePath) && !Directory.Exists(Context.MobileRepClientFilePath) ||
					Context.HandleRepClient && Context.HandleSurveyClient && !Directory.Exists(Context.UserClientFilePath) && !Directory.Exists(Context.MobileRepClientFilePath) ||
					Context.HandleRepClient && Context.HandleUserClient && !Directory.Exists(Context.SurveyClientFilePath) && !Directory.Exists(Context.MobileRepClientFilePath) ||
					Context.HandleRepClient && Context.HandleMobileRepClient && !Directory.Exists(Context.SurveyClientFilePath) && !Directory.Exists(Context.UserClientFilePath) ||
					Context.HandleMobileRepClient && Context.HandleSurveyClient && !Directory.Exists(Context.UserClientFilePath) && !Directory.Exists(Context.RepClientFilePath) ||
					Context.HandleMobileRepClient && Context.HandleUserClient && !Directory.Exists(Context.SurveyClientFilePath) && !Directory.Exists(Context.RepClientFilePath) ||
					Context.HandleMobileRepClient && Context.HandleRepClient && !Directory.Exists(Context.SurveyClientFilePath) && !Directory.Exists(Context.UserClientFilePath) ||
					Context.HandleUserClient && Context.HandleSurveyClient && !Directory.Exists(Context.RepClientFilePath) && !Directory.Exists(Context.MobileRepClientFilePath) ||
					Context.HandleUserClient && Context.HandleRepClient && !Directory.Exists(Context.SurveyClientFilePath) && !Directory.Exists(Context.MobileRepClientFilePath) ||
					Context.HandleUserClient && Context.HandleMobileRepClient && !Directory.Exists(Context.SurveyClientFilePath) && !Directory.Exists(Context.RepClientFilePath) ||
					Context.HandleSurveyClient && Context.HandleRepClient && !Directory.Exists(Context.UserClientFilePath) && !Directory.Exists(Context.MobileRepClientFilePath) ||
					Context.HandleSurveyClient && Context.HandleUserClient && !Directory.Exists(Context.RepClientFilePath) && !Directory.Exists(Context.MobileRepClientFilePath) ||
					Context.HandleSurveyClient && Context.HandleMobileRepClient && !Directory.Exists(Context.RepClientFilePath) && !Directory.Exists(Context.UserClientFilePath) ||
					Context.HandleRepClient && Context.HandleSurveyClient && Context.HandleMobileRepClient && !Directory.Exists(Context.UserClientFilePath) ||
					Context.HandleRepClient && Context.HandleUserClient && Context.HandleMobileRepClient && !Directory.Exists(Context.SurveyClientFilePath) ||
					Context.HandleUserClient && Context.HandleSurveyClient && Context.HandleMobileRepClient && !Directory.Exists(Context.RepClientFilePath) ||
					Context.HandleRepClient && Context.HandleSurveyClient && Context.HandleUserClient && !Directory.Exists(Context.MobileRepClientFilePath))
				{
					// The condition above comes down to this: at least one of the four web parts
					// is selected, and every part that is not selected has no folder left. The
					// database flag plays no part. Example: with only RepClient selected and the
					// UserClient folder still present, every term is false and the application
					// folder is kept.
					try
					{
						try
						{
							// The maximum is raised to one past the current value, so this extra
							// step has room on the bar. For example, a Value of 9 gives a Maximum
							// of 10.
							this.SetProgressMax(this.progressBar.Value + 1);

							this.UpdateProgressLabel("Removing " + Context.ApplicationFilePath);
							LogService.AddEntryToLog("Removing " + Context.ApplicationFilePath);

							// Context.ApplicationFilePath is handed to the same folder deletion
							// helper used for the client folders.
							SetupUtility.DeleteFilesFromDirectory(new DirectoryInfo(Context.ApplicationFilePath));
						}
						catch (Exception ex)
						{
							Context.WarningMessage.AppendFormat("{0}An error occurred while removing the iSupport directory.{0}", Environment.NewLine);
							LogService.AddEntryToLog(String.Format("An error occurred while removing the c.Support directory:{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)));
						}
					}
					finally
					{
						// Counts the application folder step.
						this.IncrementProgressBar(1);
					}
				}

				//
				// Remove Add/Remove Programs program
				//
				try
				{
					// This step runs on every uninstall, whatever parts are selected.
					try
					{
						this.UpdateProgressLabel("Removing Add/Remove Programs icon.");
						LogService.AddEntryToLog("Removing Add/Remove Programs icon.");

						// SetupUtility removes the Add/Remove Programs entry; a failure only adds
						// a warning.
						SetupUtility.RemoveUninstallProgram();
					}
					catch (Exception ex)
					{
						Context.WarningMessage.AppendFormat("{0}An error occurred while removing the iSupport Add/Remove Programs link.{0}", Environment.NewLine);
						LogService.AddEntryToLog(String.Format("An error occurred while removing the c.Support Add/Remove Programs link:{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)));
					}
				}
				finally
				{
					// Counts the Add/Remove Programs step.
					this.IncrementProgressBar(1);
				}

				//
				// Remove event sources
				//
				try
				{
					try
					{
						// RemoveEventSources decides for itself which sources and logs to delete
						// from the Context flags.
						this.RemoveEventSources();
					}
					catch (Exception ex)
					{
						Context.WarningMessage.AppendFormat("{0}An error occurred while removing the iSupport event logs.{0}", Environment.NewLine);
						LogService.AddEntryToLog(String.Format("An error occurred while removing the c.Support event logs:{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)));
					}
				}
				finally
				{
					// Counts the event source step.
					this.IncrementProgressBar(1);
				}


				LogService.AddEntryToLog("**************************************************");


				// Reached only when no exception escaped the outer try. Warnings gathered in
				// Context.WarningMessage may still be present.
				this.UpdateProgressLabel("Uninstall Successful.");
			}
			catch (Exception ex)
			{
				// The flag is set before logging, so it stays set even if the log write below
				// fails.
				Context.ErrorOccurred = true;

				// The empty catch keeps a logging failure, such as a log that was never created,
				// from escaping the worker thread. An unhandled exception there would end the
				// process.
				try
				{
					LogService.AddEntryToLog("**************************************************");
					LogService.AddEntryToLog(String.Format("An error occurred during the uninstall:{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)));
				}
				catch
				{
				}
			}
			finally
			{
				// The closing lines are written whether the run succeeded or failed, again without
				// letting a logging error escape.
				try
				{
					LogService.AddEntryToLog("**************************************************");
					LogService.AddEntryToLog("End of unintall log");
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Loads the named script from the Fenvolia.Database.Scripts assembly, reads it whole and
		/// runs it in one call against Context.ConnectionString. A missing resource gives a null
		/// stream and an explicit error. Every failure is rethrown with the resource name attached.
		/// </summary>
		public void ExecuteResource(string manifestResourceName)
		{
			// The entry is logged before loading, so a failure still shows which resource was
			// being run.
			LogService.AddEntryToLog(string.Format("Executing the SQL resource '{0}'", manifestResourceName));

			try
			{
				// Assembly.Load looks up the script assembly by its simple name through normal
				// probing, so the assembly must sit where the setup can resolve it.
				Assembly assy = Assembly.Load("Fenvolia.Database.Scripts");

				LogService.AddEntryToLog(string.Format("  getting the resource from the manifest '{0}'", manifestResourceName));
				// The resource name must match exactly, including its namespace prefix.
				Stream str = assy.GetManifestResourceStream(manifestResourceName);
				if (str == null)
					throw new ApplicationException(string.Format("Unable to load manifest resource '{0}'.", manifestResourceName));
				
				LogService.AddEntryToLog("  reading the stream into a string");
				// The whole script is read into memory as one string before being sent.
				StreamReader reader = new StreamReader(str);
				string sql = reader.ReadToEnd();

				// Uses the connection string from the shared Context, so it must be set before the
				// database step runs.
				SqlServices.ExecuteSQL(sql, Context.ConnectionString);

				LogService.AddEntryToLog(string.Format("Successfully executed the SQL resource '{0}'", manifestResourceName));
			}
			catch (Exception ex)
			{
				// The cause is kept as the inner exception, so BuildMessage in the caller can log
				// both.
				throw new Exception(string.Format("Failed to execute the SQL resource '{0}'", manifestResourceName), ex);
			}
		}

		#region Helper methods

		/// <summary>
		/// Remove all event sources installed by the client software.
		/// </summary>
		private void RemoveEventSources()
		{
			// The label changes here, but the progress count is handled by the caller's finally.
			this.UpdateProgressLabel("Removing event log sources.");

			if (Context.HandleRepClient)
			{
				// Removing the RepClient also deletes the survey service source, because that
				// service is removed with the RepClient's Windows services.
				LogService.AddEntryToLog("Removing the \"cSupport Desktop\" event source.");
				EventLogUtil.DeleteEventSource("cSupport Desktop");

				LogService.AddEntryToLog("Removing the \"cSurvey Service\" event source.");
				EventLogUtil.DeleteEventSource("cSurvey Service");
			}

			if (Context.HandleUserClient)
			{
				LogService.AddEntryToLog("Removing the \"cSupport EUD\" event source.");
				EventLogUtil.DeleteEventSource("cSupport EUD");
			}

			// The shared log is deleted only when both the RepClient and the user client are being
			// removed.
			if (Context.HandleUserClient && Context.HandleRepClient)
			{
				LogService.AddEntryToLog("Removing the \"cSupport\" event log.");
				EventLogUtil.DeleteEventLog("cSupport");
			}
			
			// The survey branch may repeat a deletion done in the RepClient branch when both flags
			// are set.
			if (Context.HandleSurveyClient)
			{
				LogService.AddEntryToLog("Removing the \"cSurvey Client\" event source.");
				EventLogUtil.DeleteEventSource("cSurvey Client");
				LogService.AddEntryToLog("Removing the \"cSurvey Service\" event source.");
				EventLogUtil.DeleteEventSource("cSurvey Service");
				LogService.AddEntryToLog("Removing the \"cSurvey\" event log.");
				EventLogUtil.DeleteEventLog("cSurvey");
			}

			// The two logging manager sources are removed if any one of the three clients is
			// selected. The mobile client has no sources of its own here.
			if (Context.HandleRepClient || Context.HandleUserClient || Context.HandleSurveyClient)
			{
				LogService.AddEntryToLog("Removing the \"FENVOLIA Logging Manager Published Message\" event source.");
				EventLogUtil.DeleteEventSource("FENVOLIA Logging Manager Published Message");

				LogService.AddEntryToLog("Removing the \"FENVOLIA Logging Manager Internal Exception\" event source.");
				EventLogUtil.DeleteEventSource("FENVOLIA Logging Manager Internal Exception");
			}
		}

		/// <summary>
		/// Extracts an embedded resource to a file.
		/// </summary>
		/// <param name="resourceName">Name of the resource.</param>
		/// <param name="targetFilePath">Path to write the extracted resource.</param>
		/// <returns>True if the resource was extracted successfully, otherwise false.</returns>
		private bool ExtractEmbeddedResource(string resourceName, string targetFilePath)
		{
			// Reads from this setup assembly's own resources, unlike ExecuteResource, which loads
			// a separate scripts assembly.
			Assembly assembly = Assembly.GetExecutingAssembly();
			Stream stream = assembly.GetManifestResourceStream(resourceName);
			// FileMode.Create overwrites an existing target. The file is opened before the try, so
			// a failure here propagates to the caller instead of returning false.
			FileStream newFile = new FileStream(targetFilePath, System.IO.FileMode.Create);

			try
			{
				// For example, a 2500-byte resource is copied in reads of 1000, 1000 and 500
				// bytes.
				byte[] buffer = new Byte[1000];
				// A missing resource gives a null stream, so this line throws inside the try; the
				// error is logged and the method returns false.
				long numRemaining = stream.Length;
				int i = 0;

				while (numRemaining > 0)
				{
					// Read may return fewer bytes than the buffer holds.
					i = stream.Read(buffer, 0, buffer.Length);
					// The end of the file is reached.
					if (i == 0)
						break;

					// Write to file.
					newFile.Write(buffer, 0, i);

					// Subtracting the bytes actually read, not the buffer size, keeps the count
					// exact when Read returns less than a full buffer.
					numRemaining = numRemaining - i;
				}
			}
			catch (Exception ex)
			{
				// Only the log records the failure; callers see just false.
				LogService.AddEntryToLog("An error occurred when extracting the \"" + resourceName + "\" embedded resource." + Environment.NewLine + 
					"Error:" + Environment.NewLine + ex.ToString());
				// The finally block still closes both streams after this return.
				return false;
			}
			finally
			{
				// Close the newly created file
				if (newFile != null)
					newFile.Close();

				// Close the stream that is associated with the embedded resource.
				if (stream != null)
					stream.Close();
			}
			// Reached only after the loop copies the whole resource or hits the end of the stream.
			return true;
		}

		#endregion

		/// <summary>
		/// These delegate types let each helper pass itself to Invoke so it can run again on the UI
		/// thread.
		/// </summary>
		private delegate void SetProgressMaxDelegate(int max);
		private delegate void SetProgressMinDelegate(int min);
		private delegate void IncrementProgressBarDelegate(int amount);
		private delegate void UpdateProgressLabelDelegate(string message);
	}
}

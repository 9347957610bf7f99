/*
 * Runs the install stage of a setup wizard. Activate starts HandleInstall on a worker thread,
 * pumps window messages until that thread ends, then moves the wizard on. HandleInstall counts the
 * expected steps, opens a dated log, then sets up accounts, databases, client folders, IIS
 * applications, an application pool, config files, event sources and services, sending each label
 * and progress change to the UI thread through Invoke. Each undoable stage ORs a bit into
 * RollbackInfo. An exception reaching the outer catch sets Context.ErrorOccurred and, when any bit
 * is set, DoRollback undoes the marked stages; optional steps only append to
 * Context.WarningMessage.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Web;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Diagnostics;
using System.Resources;
using System.ServiceProcess;
using System.Text;
using System.Xml;
using System.Security;
using System.Reflection;
using System.DirectoryServices;

using Microsoft.Win32.Security;
using Microsoft.Win32;

using Fenvolia.cSupport.Web.Licensing;

namespace Fenvolia.cSupport.Setup.WizardScreenControls 
{
    //**************************************************************************
    /// <summary>
    /// Summary description for PerformInstallScreen.
    /// </summary>
    //**************************************************************************
    public class PerformInstallScreen : WizardScreen 
    {
        //**********************************************************************
        #region Constants
        //**********************************************************************
        //**********************************************************************
        private const string IIS_WORKER_PROCESS_GROUP = "IIS_WPG";
        /// <summary>
        /// Local group the new service account joins right after it is created in HandleInstall.
        /// The IIS_WPG constant above is used only on the Windows 2003 branch of InstallAppPool,
        /// where the web account is added to that group before it becomes the pool identity.
        /// </summary>
        private const string ADMINISTRATORS_GROUP     = "Administrators";
        //**********************************************************************
        #endregion
        #region Designer controls
        //**********************************************************************
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Worker-thread code never sets this bar directly: SetProgressMin, SetProgressMax,
        /// ResetProgressBar and IncrementProgressBar each marshal to the UI thread first.
        /// HandleInstall gives it the range 0..total install steps, and DoRollback later gives it
        /// the range 1..rollback steps and sets it back to 1.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBar;
        /// <summary>
        /// Shows the step in progress. UpdateProgressLabel sets it from the worker thread through
        /// Invoke and repaints it at once.
        /// </summary>
        private System.Windows.Forms.Label lblProgressMsg;
        #endregion
        //**********************************************************************
        #region Variables
        //**********************************************************************
        //**********************************************************************
        private Process __serviceInstallProcess = null;
        /// <summary>
        /// Bit set of RollbackStages that HandleInstall fills as it goes. It starts at 0, with no
        /// stage bits, and is only ever widened with |=. DoRollback reads it to choose which undo
        /// steps to run and how many progress units to allow for them.
        /// </summary>
        private RollbackStages _rollbackInfo    = 0;
        /// <summary>
        /// Starts true. Each Rollback* helper sets it false when its own undo step throws and then
        /// returns normally, so the later helpers still run and DoRollback reports one overall
        /// outcome at the end.
        /// </summary>
        private bool _rollbackSuccessful        = true;
        //**********************************************************************
        #endregion
        #region Constructors
        //**********************************************************************
        //**********************************************************************
        //**********************************************************************
        public PerformInstallScreen() 
        {
            // Builds the label and progress bar and hooks PerformUpgradeScreen_Load to the Load
            // event, which locks the wizard buttons when the screen loads.
            InitializeComponent();
        }
        //**********************************************************************
        #endregion
        #region Properties
        //**********************************************************************
        //**********************************************************************
        //**********************************************************************
        private RollbackStages RollbackInfo 
        {
            // Each stage bit in this class is added through this property with |=, and each check
            // in DoRollback reads it back with a bitwise &.
            get 
            {
                return _rollbackInfo;
            }
            set 
            {
                _rollbackInfo = value;
            }
        }
        //**********************************************************************
        //**********************************************************************
        //**********************************************************************
        public bool RollbackSuccessful 
        {
            // Readable from outside the class once the worker has ended. Inside this class it is
            // cleared only by the catch blocks of the Rollback* helpers.
            get 
            {
                return _rollbackSuccessful;
            }
            set 
            {
                _rollbackSuccessful = value;
            }
        }
        #endregion
        //**********************************************************************
        #region Overridden methods
        //**********************************************************************
        //**********************************************************************
        //**********************************************************************
        protected override void Dispose(bool disposing) 
        {
            // Standard designer cleanup: components is disposed only on an explicit Dispose call
            // (disposing true), not from a finalizer, and the base class then does its own
            // cleanup.
            if (disposing) 
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        //**********************************************************************
        /// <summary>
        /// Gets if the screen will be shown in the wizard.
        /// </summary>
        //**********************************************************************
        public override bool Display 
        {
            get 
            {
                // The screen takes part in the wizard only for SetupType.Install; for any other
                // setup type the property returns false.
                if(Context.SetupType == SetupType.Install) 
                {
                    return true;
                }
                else 
                {
                    return false;
                }
            }
        }
        #endregion
        //**********************************************************************
        #region Windows Form Designer generated code
        //**********************************************************************
        //**********************************************************************
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        //**********************************************************************
        private void InitializeComponent() 
        {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblProgressMsg = new System.Windows.Forms.Label();
            this.pnlScreenHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblScreenTitle
            // 
            this.lblScreenTitle.Size = new System.Drawing.Size(456, 16);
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
            this.lblProgressMsg.Text = "Upgrading...";
            // 
            // PerformInstallScreen
            // 
            this.Controls.Add(this.lblProgressMsg);
            this.Controls.Add(this.progressBar);
            this.Name = "PerformInstallScreen";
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
        //**********************************************************************
        #endregion
        //**********************************************************************
        #region Public methods
        //**********************************************************************
        //**********************************************************************
        /// <summary>
        /// Called when the screen is displayed
        /// </summary>
        //**********************************************************************
        public override void Activate() 
        {
            // Runs HandleInstall on a worker thread and keeps this UI thread pumping messages with
            // Application.DoEvents until the worker ends. The pumping is required: each progress
            // and label update from the worker goes through Control.Invoke, which waits until the
            // UI thread runs it. A UI thread that simply blocked on Join would never run those
            // calls, and both threads would stall. After the worker ends, on success or failure,
            // OnNext moves the wizard on, and the outcome is left in Context.ErrorOccurred.
            Thread installThread = null;

            this.lblScreenBriefDescrip.Text = "";
            // The title depends on what is installed. Any client selection takes the full-install
            // title, even if the database is selected too. The database title is used only when no
            // client is selected, and with neither selected the title is left unchanged.
            if((Context.HandleRepClient) || (Context.HandleMobileRepClient) || (Context.HandleUserClient) || (Context.HandleSurveyClient)) 
            {
                this.lblScreenTitle.Text = rm.GetString("Install_PerformFullInstallTitle");
            }
            else if(Context.HandleDatabase) 
            {
                this.lblScreenTitle.Text = rm.GetString("Install_PerformDBInstallTitle"); 
            }

            //---- Initialize the error occured flag ----//
            Context.ErrorOccurred = false;

            //---- Start the install ----//
            installThread = new Thread(new ThreadStart(this.HandleInstall));
            // The thread name identifies the worker when threads are listed while debugging; all
            // the install work, including any rollback, runs on this one thread.
            installThread.Name = "Installation Thread";
            installThread.Start();

            // Each pass lets queued window messages, including the worker's pending Invoke calls
            // and label repaints, run on this thread. The loop ends as soon as HandleInstall
            // returns.
            while(installThread.IsAlive) 
            {
                Application.DoEvents();
            }

            // Reached after the worker has ended, whether the install succeeded, failed or was
            // rolled back. OnNext is passed this screen and null event arguments.
            OnNext(this, null);
        }
        //**********************************************************************
        #endregion
        //**********************************************************************
        #region Private methods
        //**********************************************************************
        //**********************************************************************
        /// <summary>
        /// Called when the screen is loaded
        /// </summary>
        //**********************************************************************
        private void PerformUpgradeScreen_Load(object sender, EventArgs e) 
        {
            // Disables Next, Back and Cancel and passes false to ToggleControlBox, so the wizard
            // buttons cannot move the user off this screen while the worker thread changes the
            // machine. The screen is left through the OnNext call at the end of Activate.
            this.pnlScreenHeader.Visible = true;
            this.btnNext.Enabled = false;
            this.btnBack.Enabled = false;
            this.btnCancel.Enabled = false;
            this.ToggleControlBox(false);
        }
        //**********************************************************************
        /// <summary>
        /// Delegate that sets the maximum value for the progress bar.
        /// </summary>
        //**********************************************************************
        private delegate void SetProgressMaxDelegate(int max);
        //**********************************************************************
        /// <summary>
        /// Sets the maximum value of the progress bar.
        /// </summary>
        /// <param name="max"></param>
        //**********************************************************************
        private void SetProgressMax(int max) 
        {
            // Pattern shared by the UI helpers below. On the worker thread InvokeRequired is true,
            // so the method calls itself again through a matching delegate with Invoke. Invoke is
            // synchronous, so the worker goes on only after the UI thread has applied the value.
            // If the new Maximum is below the current Value, ProgressBar also pulls Value down to
            // it.
            if(!this.InvokeRequired) 
            {
                this.progressBar.Maximum = max;
            }
            else 
            {
                this.Invoke(new SetProgressMaxDelegate(this.SetProgressMax), new object[] {max});
            }
        }
        //**********************************************************************
        /// <summary>
        /// Delegate that sets the minimum value for the progress bar.
        /// </summary>
        //**********************************************************************
        private delegate void SetProgressMinDelegate(int min);
        //**********************************************************************
        /// <summary>
        /// Sets the minimum value of the progress bar.
        /// </summary>
        /// <param name="min"></param>
        //**********************************************************************
        private void SetProgressMin(int min) 
        {
            // HandleInstall calls this with 0 and DoRollback calls it with 1. In both places it
            // runs before SetProgressMax, so the minimum is in place before the new maximum is
            // applied.
            if(!this.InvokeRequired) 
            {
                this.progressBar.Minimum = min;
            }
            else 
            {
                this.Invoke(new SetProgressMinDelegate(this.SetProgressMin), new object[] {min});
            }
        }
        //**********************************************************************
        /// <summary>
        /// Delegate that resets the progress bar.
        /// </summary>
        //**********************************************************************
        private delegate void ResetProgressBarDelegate();
        //**********************************************************************
        /// <summary>
        /// Resets the progress bar back to its initial state.
        /// </summary>
        //**********************************************************************
        private void ResetProgressBar() 
        {
            // Sets the bar back to 1, not to Minimum. The only caller, DoRollback, first sets the
            // range to 1..totalWork, and totalWork there is at least 1. So 1 is always inside the
            // range, and the Value setter does not throw.
            if(!this.InvokeRequired) 
            {
                this.progressBar.Value = 1;
            }
            else 
            {
                this.Invoke(new ResetProgressBarDelegate(this.ResetProgressBar));
            }
        }
        //**********************************************************************
        /// <summary>
        /// Delegate that increments the progress bar.
        /// </summary>
        //**********************************************************************
        private delegate void IncrementProgressBarDelegate(int amount);
        //**********************************************************************
        /// <summary>
        /// Increments the displayed value of the progress bar by the amount specified.
        /// </summary>
        /// <param name="amount"></param>
        //**********************************************************************
        private void IncrementProgressBar(int amount) 
        {
            // ProgressBar.Increment stops at Maximum, so steps beyond the total counted in
            // HandleInstall or DoRollback leave the bar full rather than raising an error. An
            // amount other than 1 is passed once, where it stands in for two skipped steps.
            if(!this.InvokeRequired) 
            {
                this.progressBar.Increment(amount);
            }
            else 
            {
                this.Invoke(new IncrementProgressBarDelegate(this.IncrementProgressBar), new object[] {amount});
            }
        }
        //**********************************************************************
        /// <summary>
        /// Delegate that updates the progress label.
        /// </summary>
        //**********************************************************************
        private delegate void UpdateProgressLabelDelegate(string message);
        //**********************************************************************
        /// <summary>
        /// Sets the text description for the current action the install program 
        /// is doing.
        /// </summary>
        /// <param name="message"></param>
        //**********************************************************************
        private void UpdateProgressLabel(string message) 
        {
            // Refresh paints the new text while still on the UI thread, so the message is visible
            // before the worker starts the long step that follows, such as a database script or an
            // installer run.
            if(!this.InvokeRequired) 
            {
                this.lblProgressMsg.Text = message;
                this.lblProgressMsg.Refresh();
            }
            else 
            {
                this.Invoke(new UpdateProgressLabelDelegate(this.UpdateProgressLabel), new object[] {message});
            }
        }
        //**********************************************************************
        /// <summary>
        /// Performs all the steps to install cSupport.
        /// </summary>
        //**********************************************************************
        public void HandleInstall() 
        {
            // Runs the whole install on the worker thread started by Activate. The first phase
            // only counts work: each selected component adds its expected number of progress steps
            // to totalWork. Then a fixed sequence runs, with each stage guarded by Context flags.
            // Required steps throw, usually wrapped with a step-specific message, which jumps to
            // the outer catch. Optional steps catch their own errors as warnings. A stage's
            // RollbackInfo bit is set before its work starts, so a half-finished stage is still
            // undone; SQL Reporting is the exception and is marked only after its installer
            // succeeds.
            try 
            {
                // Starts at 1 before any option is counted. Worked example: database plus rep
                // client, with SQL Reporting and no new accounts, gives 1 + 9 + 9 + 1 (reporting)
                // + 1 (rep or survey) + 2 (any client) + 1 (app pool) + 1 (permissions) = 25
                // steps.
                int totalWork            = 1;
                // Declared outside the log try block so that its catch can put the directory that
                // could not be written into the error message.
                string installPath       = string.Empty;

                UpdateProgressLabel("Initializing Install...");

                //---- Determine the number of operations to expect ----//

                if(Context.HandleDatabase) 
                {
                    totalWork += 9;
                }
                if(Context.HandleRepClient) 
                {
                    totalWork += 9;
                }
                if(Context.HandleMobileRepClient) 
                {
                    totalWork += 4;
                }
                if(Context.HandleUserClient) 
                {
                    totalWork += 4;
                }
                if(Context.HandleSurveyClient) 
                {
                    totalWork += 3;
                }

                //---- Reporting services ----//
                if(Context.InstallSqlReporting) 
                {
                    // Reporting adds a step only when the database or the rep client is selected.
                    // The same two flags guard the reporting install further down, so the count
                    // and the work agree on when that step can happen.
                    if((Context.HandleRepClient) || (Context.HandleDatabase)) 
                    {
                        totalWork += 1;
                    }
                }

                // One step shared by the rep and survey selections. It is counted once even when
                // both are chosen.
                if((Context.HandleRepClient) || (Context.HandleSurveyClient)) 
                {
                    totalWork += 1;
                }

                // Two steps for any web client selection, counted once however many clients are
                // chosen.
                if((Context.HandleRepClient) || (Context.HandleUserClient) || (Context.HandleMobileRepClient) || (Context.HandleSurveyClient)) 
                {
                    totalWork += 2;
                }

                // Each new account adds one step, counted only within a web-client selection.
                if((Context.HandleRepClient) || (Context.HandleMobileRepClient) || (Context.HandleSurveyClient) || (Context.HandleUserClient)) 
                {
                    if(Context.CreateNewServiceUserAccount) 
                    {
                        totalWork += 1;
                    }

                    if(Context.CreateNewWebUserAccount) 
                    {
                        totalWork += 1;
                    }
                }

                //---- Application Pool settings ----//
                totalWork += 1;

                //---- Modify permissions ----//
                totalWork += 1;

                // The range becomes 0..totalWork. A fresh bar starts with Value 0, so each
                // IncrementProgressBar(1) moves it by one of totalWork units.
                SetProgressMin(0);
                SetProgressMax(totalWork);

                //---- Create log ----//
                try
                {
                    // Without an ApplicationFilePath the log goes next to the setup executable.
                    // Otherwise the target folder is created first, so the log can live there
                    // before anything else is installed. ApplicationFilePath must not be null
                    // here, because Equals is called on it.
                    if(Context.ApplicationFilePath.Equals(string.Empty))
                    {
                        installPath = Application.StartupPath+ "/";
                    }
                    else
                    {
                        installPath = Context.ApplicationFilePath;
                        // create the app directory if it is not already there (possible, if installing to a custom path)
                        if(!Directory.Exists(installPath)) 
                        {
                            Directory.CreateDirectory(installPath);
                        }
                    }

                    // Slashes in the short date become dashes, because '/' is a path separator and
                    // cannot be part of a file name. A short date that uses another separator
                    // passes through unchanged.
                    string installDateString = DateTime.Now.ToShortDateString().Replace('/', '-');
                    string logFileName       = string.Format("{0} cSupport install.log", installDateString);
                    // Numbering starts at 1. If the plain dated name exists, the loop tries the
                    // same name with ' 1' before '.log', then ' 2', and stops at the first name
                    // not on disk, so earlier logs from the same day are kept.
                    int count                = 1;
                    // iterate up the numbers until we find an available log file in our path
                    while(File.Exists(Path.Combine(installPath, logFileName)))
                    {
                        // we already have one for the day and no 1 so, make up a name with the number
                        logFileName = string.Format("{0} cSupport install {1}.log", installDateString, count);
                        count++;
                    }

                    // finally, we've got a good file name
                    string logFilePathAndName = Path.Combine(installPath, logFileName);

                    // The chosen path is stored in Context and given to LogService.
                    // LogService.LogFilePath must be set here, before the first AddEntryToLog call
                    // below.
                    Context.LogFilePath = logFilePathAndName;
                    LogService.LogFilePath = Context.LogFilePath;

                    LogService.AddEntryToLog("Started install process.");
                    LogService.AddEntryToLog("**************************************************");

                    Context.LogSettings(Context);
                    LogService.AddEntryToLog(string.Format("Installing iSupport version {0} to {1}", Context.TargetVersionNumber, Context.ApplicationFilePath));
                }
                catch(Exception err) 
                {
                    // Any failure while creating the folder, choosing the name or writing the
                    // first entries is rethrown with the directory in the message. The outer catch
                    // then records the error, and no rollback runs because no RollbackInfo bit is
                    // set yet.
                    string errMessage = "Unable to create install log.";
                    errMessage += string.Format(" Make sure you have rights to create files in the {0} directory.", installPath);
                    throw new Exception(errMessage, err);
                }

                //---- Create the web user account ----//
                if(Context.CreateNewWebUserAccount) 
                {
                    // Creates the local account and stores the returned entry and the new password
                    // as the existing web account. Later steps (SQL login, pool identity,
                    // permissions, reporting user) then read the same Context fields whether the
                    // account was created here or chosen before. No RollbackStages bit is set for
                    // it, so DoRollback does not touch the account.
                    LogService.AddEntryToLog(string.Format("Creating web new user account {0}", Context.NewWebUserName));
                    UpdateProgressLabel("Creating new web user account...");
                    try 
                    {
                        Context.ExistingWebUserAccount = SecurityServices.CreateLocalAccount(Context.NewWebUserName, Context.NewWebUserFullName, Context.NewWebUserDescription, Context.NewWebUserPassword);
                        Context.ExistingWebUserPassword = Context.NewWebUserPassword;
                        IncrementProgressBar(1);
                    }
                    catch(Exception err) 
                    {
                        throw new Exception("An error occurred while creating the new web user account.", err);
                    }
                }

                //---- Create the service user account ----//
                if(Context.CreateNewServiceUserAccount) 
                {
                    // Same pattern as the web account, after which the account joins the local
                    // Administrators group. Its name and password are later passed to the service
                    // installers in RegisterWindowsService.
                    LogService.AddEntryToLog(string.Format("Creating new service user account {0}", Context.NewServiceUserName));
                    UpdateProgressLabel("Creating new service user account...");
                    try 
                    {
                        Context.ExistingServiceUserAccount = SecurityServices.CreateLocalAccount(Context.NewServiceUserName, Context.NewServiceUserFullName, Context.NewServiceUserDescription, Context.NewServiceUserPassword);
                        Context.ExistingServiceUserPassword = Context.NewServiceUserPassword;
                        //---- Add the service account to the administrators group ----//
                        SecurityServices.AddAccountToLocalGroup(Context.ExistingServiceUserAccount, ADMINISTRATORS_GROUP);
                        IncrementProgressBar(1);
                    }
                    catch(Exception err) 
                    {
                        throw new Exception("An error occurred while creating the new service user account.", err);
                    }
                }

                //---- Install the databases ----//
                if(Context.HandleDatabase) 
                {
                    // Picks the 64-bit or 32-bit package file names from Context.Is64Bit. The
                    // three packages then run one after another with msiexec /i in passive mode,
                    // each writing its own log. Each run is awaited with WaitForExit before the
                    // next starts, and each is followed by one progress step.
                    string clientToolsResourceName  = string.Empty;
                    string sharedObjectsResourceName  = string.Empty;
                    string clrTypesResourceName  = string.Empty;

                    if(Context.Is64Bit)
                    {
                        clientToolsResourceName = "sqlncli_64.msi";
                        sharedObjectsResourceName = "SharedManagementObjects_64.msi";
                        clrTypesResourceName = "SQLSysClrTypes_64.msi";
                    }
                    else
                    {
                        clientToolsResourceName = "sqlncli_32.msi";
                        sharedObjectsResourceName = "SharedManagementObjects_32.msi";
                        clrTypesResourceName = "SQLSysClrTypes_32.msi";
                    }

                    //---- Install the SQL Server client tools ----//
                    Process installMsiProcess = new Process();
                    installMsiProcess.StartInfo.FileName = "msiexec";
                    // The package is named without a folder, so msiexec resolves it against the
                    // process's current directory. The quoted /log file name keeps the spaces in
                    // it as one argument.
                    installMsiProcess.StartInfo.Arguments = string.Format(@"/i {0} /passive /log ""SQL Server 2008 Native Client Install.log""", clientToolsResourceName);
                    Trace.WriteLine("Installing SQL 2008 Client Tools: " + installMsiProcess.StartInfo.Arguments);
                    installMsiProcess.StartInfo.CreateNoWindow = true;
                    installMsiProcess.Start();
                    installMsiProcess.WaitForExit();

                    IncrementProgressBar(1);

                    Process process = new Process();
                    process.StartInfo.FileName = "msiexec";
                    process.StartInfo.Arguments = string.Format(@"/i {0} /passive /log ""SQL Server 2008 CLR Install.log""", clrTypesResourceName);
                    Trace.WriteLine("Installing SQL 2008 CLR Install: " + process.StartInfo.Arguments);
                    process.StartInfo.CreateNoWindow = true;
                    
                    process.Start();
                    process.WaitForExit();

                    IncrementProgressBar(1);

                    process = new Process();
                    process.StartInfo.FileName = "msiexec";
                    process.StartInfo.Arguments = string.Format(@"/i {0} /passive /log ""SQL Server 2008 Shared Objects Install.log""", sharedObjectsResourceName);
                    Trace.WriteLine("Installing SQL 2008 Shared Objects: " + process.StartInfo.Arguments);
                    process.StartInfo.CreateNoWindow = true;
                    process.Start();
                    process.WaitForExit();

                    // The Databases bit (set just after this step) comes after the three
                    // prerequisite packages but before any create script runs. A failure in the
                    // packages leaves nothing marked, while a failure in any script makes
                    // DoRollback run the delete script.
                    IncrementProgressBar(1);

                    //---- Set rollback status ----//
                    RollbackInfo |= RollbackStages.Databases;

                    //---- Handle database installation ----//
                    this.InstallDatabases();

                    //---- Create the web user's SQL Server login ----//
                    LogService.AddEntryToLog("Creating Web User SQL Server Login");
                    // SQL Server logins for the web and service accounts are created only after
                    // every create script has run. Both use the same Context.ConnectionString, and
                    // one progress step covers the pair.
                    UpdateProgressLabel("Creating Web User SQL Server Login");
                    SqlServices.CreateSQLServerAccount(Context.ExistingWebUserAccount, Context.ConnectionString);

                    //---- Create the service user's SQL Server login ----//
                    LogService.AddEntryToLog("Creating Service User SQL Server Login");
                    UpdateProgressLabel("Creating Service User SQL Server Login");
                    SqlServices.CreateSQLServerAccount(Context.ExistingServiceUserAccount, Context.ConnectionString);

                    IncrementProgressBar(1);
                }

                //---- Handle REP client installation ----//
                if(Context.HandleRepClient) 
                {
                    // The RepClient bit goes on before extraction starts, so a half-extracted
                    // client folder and its virtual directory are still passed to RollbackClient
                    // if anything later fails.
                    RollbackInfo |= RollbackStages.RepClient;
                    this.InstallRepClient();
                }

                if(Context.HandleRepClient)
                {
                    UpdateProgressLabel("Updating Microsoft.ReportViewer controls.");
                    LogService.AddEntryToLog("Updating Microsoft.ReportViewer controls.");

                    // Runs the ReportViewer package quietly, with an inner 'install.exe /q'
                    // command. ExitCode is read directly, so StartProcess must return a process
                    // that has already exited. A nonzero code throws, and because the RepClient
                    // bit is already set, the rep client is rolled back as well.
                    using (var process = SetupUtility.StartProcess("ReportViewer.exe", "/q:a /c:\"install.exe /q\""))
                    {
                        if (process.ExitCode != 0)
                        {
                            LogService.AddEntryToLog("Update of the Microsoft.ReportViewer controls failed!");
                            LogService.AddEntryToLog(string.Format("ExitCode = {0}", process.ExitCode));
                            throw new ApplicationException(string.Format("Update of the Microsoft.ReportViewer controls failed!"));
                        }
                    }
                    IncrementProgressBar(1);
                    UpdateProgressLabel("Finished updating Microsoft.ReportViewer controls.");
                    LogService.AddEntryToLog("Finished updating Microsoft.ReportViewer controls.");
                }

                //---- Install Reporting Services if needed ----//
                if((Context.HandleDatabase) || (Context.HandleRepClient)) 
                {
                    // addLocalParameter lists the features for the reporting installer: 'Database'
                    // for a database selection, and ',Reports' (or ',Reports,Models' when
                    // SupportsReportBuilder is set) for the rep client. Worked example: both
                    // selected, with report builder support, gives 'Database,Reports,Models'.
                    if(Context.InstallSqlReporting) 
                    {
                        string addLocalParameter = string.Empty;
                        if(Context.HandleDatabase) 
                        {
                            addLocalParameter += "Database";
                        }

                        if(Context.HandleRepClient) 
                        {
                            if(Context.SupportsReportBuilder) 
                            {
                                addLocalParameter += ",Reports,Models";
                            }
                            else 
                            {
                                addLocalParameter += ",Reports";
                            }
                        }

                        // A false return means the installer exited with an error that was already
                        // recorded as a warning. The SqlReporting bit stays unset and the run
                        // continues; the progress step is taken either way.
                        if(CallReportingServicesMsi(addLocalParameter)) 
                        {
                            RollbackInfo |= RollbackStages.SqlReporting;
                        }

                        IncrementProgressBar(1);
                    }
                    else 
                    {
                        // Skipping reporting is recorded only as a warning, and no progress step
                        // is taken. This matches the counting phase, which adds a reporting step
                        // only when InstallSqlReporting is set.
                        Context.WarningMessage.AppendFormat("{0}SQL Server Reporting was not installed.{0}", Environment.NewLine);
                        LogService.AddEntryToLog(string.Format("SQL Server Reporting was not installed.{0}", Environment.NewLine));
                    }
                }

                // Event source registration never stops the install. An error becomes a warning
                // plus a log entry with the full exception text from BuildMessage, and the
                // progress step is taken only when registration succeeds.
                try 
                {
                    //---- Register Event Sources ----//
                    this.RegisterEventSources();
                    IncrementProgressBar(1);
                }
                catch(Exception err) 
                {
                    Context.WarningMessage.AppendFormat("{0}An error occurred while registering event sources for iSupport.{0}", Environment.NewLine);
                    LogService.AddEntryToLog(string.Format("An error occurred while registering event sources for c.Support:{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(err)));
                }

                //---- Hande Mobile Rep client installation ----//
                if(Context.HandleMobileRepClient) 
                {
                    // The mobile, end-user and survey clients each set their own bit before their
                    // install method runs, so DoRollback removes each one separately with
                    // RollbackClient and that client's own file path.
                    RollbackInfo |= RollbackStages.MobileRepClient;
                    this.InstallMobileRepClient();
                }

                //---- Hande User client installation ----//
                if(Context.HandleUserClient) 
                {
                    RollbackInfo |= RollbackStages.UserClient;
                    this.InstallUserClient();
                }

                //---- Hande Survey client installation ----//
                if(Context.HandleSurveyClient) 
                {
                    RollbackInfo |= RollbackStages.SurveyClient;
                    this.InstallSurveyClient();
                }

                //---- Update permissions for the webapp ----//
                if ((Context.HandleRepClient) || (Context.HandleMobileRepClient) || (Context.HandleSurveyClient) || (Context.HandleUserClient)) 
                {
                    //---- ModifyPermissions ----//
                    this.ModifyPermissions();
                    // Permissions are changed before the pool is set up. ModifyPermissions uses
                    // ExistingWebUserAccount when it is set and only otherwise reads the identity
                    // of an existing pool. The ApplicationPool bit is set just before
                    // InstallAppPool; the permission changes have no rollback stage of their own.
                    IncrementProgressBar(1);

                    //---- Install/add App Pool ----//
                    RollbackInfo |= RollbackStages.ApplicationPool;
                    this.InstallAppPool();
                    IncrementProgressBar(1);
                }

                //---- Pre-compiling applications. ----//
                if ((Context.HandleRepClient) || (Context.HandleMobileRepClient) || (Context.HandleUserClient) || (Context.HandleSurveyClient)) 
                {
                    // Each selected client is pre-compiled separately, using its own virtual
                    // directory on WebSiteID. A failure becomes a warning and skips only that
                    // client's progress step, and the run goes on to service registration.
                    if (Context.HandleRepClient) 
                    {
                        UpdateProgressLabel("Pre-compiling iSupport Desktop.");
                        LogService.AddEntryToLog("Pre-compiling c.Support Desktop.");
                        try 
                        {
                            SetupUtility.PreCompileApplication(Context.WebSiteID, Context.RepVirtualDirectory);
                            IncrementProgressBar(1);
                        }
                        catch (Exception err) 
                        {
                            Context.WarningMessage.AppendFormat("{0}An error occurred while Pre-compiling the iSupport Desktop.{0}", Environment.NewLine);
                            LogService.AddEntryToLog(string.Format("An error occurred while Pre-compiling the c.Support Desktop:{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(err)));
                        }
                    }

                    if (Context.HandleMobileRepClient)
                    {
                        UpdateProgressLabel("Pre-compiling iSupport Mobile Desktop.");
                        LogService.AddEntryToLog("Pre-compiling c.Support Mobile Desktop.");
                        try
                        {
                            SetupUtility.PreCompileApplication(Context.WebSiteID, Context.MobileRepVirtualDirectory);
                            IncrementProgressBar(1);
                        }
                        catch (Exception err)
                        {
                            Context.WarningMessage.AppendFormat("{0}An error occurred while Pre-compiling the iSupport Mobile Desktop.{0}", Environment.NewLine);
                            LogService.AddEntryToLog(string.Format("An error occurred while Pre-compiling the c.Support Mobile Desktop:{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(err)));
                        }
                    }

                    if (Context.HandleUserClient) 
                    {
                        UpdateProgressLabel("Pre-compiling iSupport End User Desktop.");
                        LogService.AddEntryToLog("Pre-compiling c.Support End User Desktop.");
                        try 
                        {
                            SetupUtility.PreCompileApplication(Context.WebSiteID, Context.UserVirtualDirectory);
                            IncrementProgressBar(1);
                        }
                        catch (Exception err) 
                        {
                            Context.WarningMessage.AppendFormat("{0}An error occurred while Pre-compiling the iSupport End User Desktop.{0}", Environment.NewLine);
                            LogService.AddEntryToLog(string.Format("An error occurred while Pre-compiling the c.Support End User Desktop:{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(err)));
                        }
                    }

                    if (Context.HandleSurveyClient) 
                    {
                        UpdateProgressLabel("Pre-compiling iSupport Survey functionality.");
                        LogService.AddEntryToLog("Pre-compiling c.Support Survey functionality.");
                        try 
                        {
                            SetupUtility.PreCompileApplication(Context.WebSiteID, Context.SurveyVirtualDirectory);
                            IncrementProgressBar(1);
                        }
                        catch (Exception err) 
                        {
                            Context.WarningMessage.AppendFormat("{0}An error occurred while Pre-compiling the iSupport Survey functionality.{0}", Environment.NewLine);
                            LogService.AddEntryToLog(string.Format("An error occurred while Pre-compiling the c.Support Survey functionality:{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(err)));
                        }
                    }
                }

                //---- Register Windows services ----//
                if (Context.HandleRepClient) 
                {
                    // Services are registered only with the rep client, and both service
                    // executables are taken from the rep client's bin folder. The agents bit is
                    // set first, so an installer failure leads to RollbackAgents, which stops and
                    // uninstalls both services.
                    UpdateProgressLabel("Registering Windows services.");
                    LogService.AddEntryToLog("Registering the iSupport Windows services.");
                    RollbackInfo |= RollbackStages.cSupportAgents;
                    this.RegisterWindowsServices();
                    IncrementProgressBar(1);
                }

                //---- Install MicsFiles ----//
                if ((Context.HandleRepClient) || (Context.HandleMobileRepClient) || (Context.HandleUserClient) || (Context.HandleSurveyClient)) 
                {
                    // On a fresh install, the AppRoot archive is extracted into
                    // ApplicationFilePath and the uninstall entry is written, each adding one
                    // progress step. When adding to an earlier installation both are skipped and
                    // IncrementProgressBar(2) takes their place. The final increment brings the
                    // total to three on both paths.
                    if (Context.AddToPreviousInstallation == false) 
                    {
                        RollbackInfo |= RollbackStages.MicsFiles;
                        LogService.AddEntryToLog("Extracting miscellaneous files.");
                        this.InstallMiscellaneousFiles();

                        //---- Register Add/Remove program ----//
                        RollbackInfo |= RollbackStages.AddRemoveProgramLink;
                        this.RegisterUninstall();
                    }
                    else 
                    {
                        IncrementProgressBar(2);
                    }

                    IncrementProgressBar(1);
                }

                //---- Installation complete! ----//
                LogService.AddEntryToLog("**************************************************");
                // Reached only when no step threw. Warnings collected in Context.WarningMessage do
                // not change this message.
                UpdateProgressLabel("Installation Successful.");
            }
            catch(Exception err) 
            {
                // Records the failure for the screen that follows, logs the full exception from
                // BuildMessage, and rolls back only if at least one stage bit was set. The logging
                // sits in an empty catch, so anything the logger throws here is dropped and the
                // rollback check still runs.
                Context.ErrorOccurred = true;
                try
                {
                    LogService.AddEntryToLog("**************************************************");
                    LogService.AddEntryToLog(string.Format("An error occurred during the install:{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(err)));
                }
                catch
                {
                }

                //---- Check if this install needs to be rolled back ----//
                if(RollbackInfo != RollbackStages.None) 
                {
                    DoRollback();
                }
            }
            finally
            {
                // Closes the log with a banner on every path: success, failure or after rollback.
                // Logger errors are dropped here too, so the finally block itself cannot throw.
                try
                {
                    LogService.AddEntryToLog("**************************************************");
                    LogService.AddEntryToLog("End of intall log");
                }
                catch
                {
                }
            }
        }
        //**********************************************************************
        //**********************************************************************
        private void DoRollback() 
        {
            // Undoes the stages recorded in RollbackInfo. It first tells the user with a blocking
            // message box, then sizes the bar: one starting unit plus one per set bit, with
            // minimum 1, and resets the value to 1. Example: Databases and RepClient set gives
            // totalWork 3 and range 1..3, and the two undo steps bring the bar to 3. Steps run in
            // a fixed order, databases first and the Add/Remove entry last. Each runs in a helper
            // that logs failures and clears RollbackSuccessful instead of throwing.
            try 
            {
                MessageBox.Show("An error has occurred, click OK to start the iSupport rollback process.", "Install Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                UpdateProgressLabel("An error occurred, rolling back changes...");
                LogService.AddEntryToLog("Rolling back changes due to the error above.");

                int totalWork = 1;// one increment at the beginning for initial yield					

                //---- Calculate the total amount of work to do ----//
                if ((RollbackInfo & RollbackStages.Databases) > 0) 
                {
                    totalWork += 1; 
                } 

                if ((RollbackInfo & RollbackStages.SqlReporting) > 0) 
                {
                    totalWork += 1;
                }

                if ((RollbackInfo & RollbackStages.cSupportAgents) > 0) 
                {
                    totalWork += 1;
                }

                if ((RollbackInfo & RollbackStages.RepClient) > 0) 
                {
                    totalWork += 1;
                }

                if ((RollbackInfo & RollbackStages.MobileRepClient) > 0) 
                {
                    totalWork += 1;
                }

                if ((RollbackInfo & RollbackStages.UserClient) > 0) 
                {
                    totalWork += 1;
                }

                if ((RollbackInfo & RollbackStages.SurveyClient) > 0) 
                {
                    totalWork += 1;
                }

                if ((RollbackInfo & RollbackStages.ApplicationPool) > 0) 
                {
                    totalWork += 1;
                }

                if ((RollbackInfo & RollbackStages.MicsFiles) > 0) 
                {
                    totalWork += 1;
                }

                if ((RollbackInfo & RollbackStages.AddRemoveProgramLink) > 0) 
                {
                    totalWork += 1;
                }

                SetProgressMin(1);
                SetProgressMax(totalWork);
                ResetProgressBar();

                //---- Remove database ----//
                if ((RollbackInfo & RollbackStages.Databases) > 0) 
                {
                    // The database delete script runs before the other undo steps.
                    RollbackDataBases();
                }
                
                //---- Handle reporting services rollback ----//
                if ((RollbackInfo & RollbackStages.SqlReporting) > 0) 
                {
                    RollbackSqlReporting();
                }

                //---- Handle Windows services rollback ----//
                if ((RollbackInfo & RollbackStages.cSupportAgents) > 0) 
                {
                    // The services are stopped and uninstalled before the rep client folder is
                    // deleted, because the uninstall calls in RollbackAgents use the service
                    // executables in that folder's bin directory.
                    RollbackAgents();
                }

                //---- Handle client rollback ----//
                if ((RollbackInfo & RollbackStages.RepClient) > 0) 
                {
                    // Each client is removed with a display name for messages and its own folder
                    // path from Context.
                    RollbackClient("Rep", Context.RepClientFilePath);
                }

                //---- Handle mobile client rollback ----//
                if ((RollbackInfo & RollbackStages.MobileRepClient) > 0) 
                {
                    RollbackClient("Mobile Rep", Context.MobileRepClientFilePath);
                }

                //---- Handle user client rollback ----//
                if ((RollbackInfo & RollbackStages.UserClient) > 0) 
                {
                    RollbackClient("End User", Context.UserClientFilePath);
                }

                //---- Handle survey client rollback ----//
                if ((RollbackInfo & RollbackStages.SurveyClient) > 0) 
                {
                    RollbackClient("Survey", Context.SurveyClientFilePath);
                }

                //---- Delete the application pool ----//
                if ((RollbackInfo & RollbackStages.ApplicationPool) > 0) 
                {
                    // The pool is deleted only after every client application recorded in
                    // RollbackInfo has been removed.
                    RollbackApplicationPool();
                }
        
                //---- Delete the utilities directory ----//
                if ((RollbackInfo & RollbackStages.MicsFiles) > 0) 
                {
                    RollbackMiscFiles();
                }

                //---- Add/Remove program link rollback ----//
                if ((RollbackInfo & RollbackStages.AddRemoveProgramLink) > 0) 
                {
                    RollbackAddRemoveProgramLink();
                }

                // RollbackSuccessful is still true only if every helper that ran finished without
                // an exception. One failure anywhere gives the failure message.
                if(RollbackSuccessful) 
                {
                    MessageBox.Show("The iSupport rollback process was successfully completed.  See the install log for details.", "Rollback Succeeded", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    LogService.AddEntryToLog("The c.Support rollback process was successfully completed.");
                }
                else 
                {
                    MessageBox.Show("The iSupport rollback process failed.  Call FENVOLIA Technical Support for assistance.", "Rollback Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    LogService.AddEntryToLog("The c.Support rollback process failed.");
                }
            }
            catch(Exception err) 
            {
                // Reached only when something outside the helpers throws, such as the first
                // message box or the progress setup. The remaining undo steps are skipped, and the
                // failure is shown and logged with the exception text.
                MessageBox.Show("The iSupport rollback process failed.  Call FENVOLIA Technical Support for assistance.", "Rollback Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                LogService.AddEntryToLog("The c.Support rollback process failed.");
                LogService.AddEntryToLog(Fenvolia.Exceptions.ExceptionManager.BuildMessage(err));
            }
        }
        //**********************************************************************
        //**********************************************************************
        private void RollbackDataBases() 
        {
            //---- Remove database ----//
            LogService.AddEntryToLog("Removing the c.Support databases.");
            // Runs the embedded delete script through ExecuteResource, against the same
            // Context.ConnectionString the create scripts used. A failure is logged with
            // err.ToString() and clears RollbackSuccessful. The progress step is taken either way,
            // so the bar still reaches its end.
            UpdateProgressLabel("Removing the iSupport Databases...");

            try 
            {
                this.ExecuteResource(@"Fenvolia.DeleteScripts.cSupportDelete.sql");
            }
            catch(Exception err) 
            {
                LogService.AddEntryToLog("Failed to remove the c.Support databases." + Environment.NewLine + "Error:" + Environment.NewLine + err.ToString());
                RollbackSuccessful = false;
            }

            IncrementProgressBar(1);
        }
        //**********************************************************************
        //**********************************************************************
        private void RollbackSqlReporting() 
        {
            //----Uninstall SQL reporting  ----//
            LogService.AddEntryToLog("Uninstalling SQL Reporting Services for c.Support.");
            // Runs only when the reporting installer had reported success.
            // SetupUtility.UninstallSqlReporting takes no arguments from this screen, and the same
            // log-and-flag pattern applies.
            UpdateProgressLabel("Uninstalling SQL Reporting Services for iSupport...");

            try 
            {
                SetupUtility.UninstallSqlReporting();
            }
            catch(Exception err) 
            {
                LogService.AddEntryToLog("Failed to uninstall SQL Reporting Services for c.Support." + Environment.NewLine + "Error:" + Environment.NewLine + err.ToString());
                RollbackSuccessful = false;
            }

            IncrementProgressBar(1);
        }
        //**********************************************************************
        //**********************************************************************
        private void RollbackClient(string displayName, string filePath) 
        {
            // Removes one client. On Windows 2003 its virtual directories are removed by file path
            // and site ID; any other server version goes through the IIS7 application removal by
            // file path. The folder is then passed to DeleteFilesFromDirectory. Any error clears
            // RollbackSuccessful, and the later undo steps still run.
            UpdateProgressLabel(string.Format("Removing the iSupport {0} Client.", displayName));
            LogService.AddEntryToLog(string.Format("Removing the c.Support {0} Client.", displayName));

            try 
            {
                if(Context.ServerVersion == SupportedServerVersions.Windows2003) 
                {
                    //---- Remove the virtual directory ----//
                    IIS6Services.RemoveVirtualDirectories(filePath, Context.WebSiteID);
                }
                else 
                {
                    //---- Remove the virtual directory ----//
                    IIS7Services.RemoveApplication(filePath);
                }

                //---- Delete the client's directory ----//
                if(Directory.Exists(filePath)) 
                {
                    // The folder is handed over only if it exists, so a client whose folder was
                    // never created does not cause a second error here.
                    SetupUtility.DeleteFilesFromDirectory(new DirectoryInfo(filePath));
                }
            }
            catch(Exception err) 
            {
                LogService.AddEntryToLog(string.Format("Failed to remove the c.Support {0} Client.", displayName) + Environment.NewLine + "Error:" + Environment.NewLine + err.ToString());
                RollbackSuccessful = false;
            }

            IncrementProgressBar(1);
        }
        //**********************************************************************
        //**********************************************************************
        private void RollbackMiscFiles() 
        {
            // Only the Utilities folder under ApplicationFilePath is handed to
            // DeleteFilesFromDirectory. The rest of ApplicationFilePath, where the install log is
            // written when that path is set, is left alone.
            UpdateProgressLabel("Removing the iSupport Utilities Directory.");
            LogService.AddEntryToLog("Removing the c.Support Utilities Directory.");

            try 
            {
                //---- Delete the miscufiles directory ----//
                string miscFilesDir = Path.Combine(Context.ApplicationFilePath, "Utilities");

                if (Directory.Exists(miscFilesDir))
                {
                    SetupUtility.DeleteFilesFromDirectory(new DirectoryInfo(miscFilesDir));
                }
            }
            catch(Exception err) 
            {
                LogService.AddEntryToLog("Failed to remove the c.Support Utilities Directory." + Environment.NewLine + "Error:" + Environment.NewLine + err.ToString());
                RollbackSuccessful = false;
            }

            IncrementProgressBar(1);
        }
        //**********************************************************************
        //**********************************************************************
        private void RollbackAgents() 
        {
            // Stops both services, then runs the uninstall for each with the same executable
            // paths, display names and service names that RegisterWindowsServices used. All four
            // calls share one try, so if stopping the first service throws, nothing after it runs
            // and the failure is recorded.
            UpdateProgressLabel("Uninstalling the iSupport Windows services.");
            LogService.AddEntryToLog("Uninstalling the c.Support Windows services.");

            try 
            {
                //---- Stop service controller for main service ----//
                ServiceController cSupportAgentService = new ServiceController("cSupportAgentMgr");

                //---- STOP SERVICE ----//
                LogService.AddEntryToLog("Stopping c.Support Agent Manager Service...");
                ServiceServices.Stop(cSupportAgentService);

                //---- Stop service controller for survey service ----//
                ServiceController cSurveyAgentService = new ServiceController("cSurveyAgentMgr");

                //---- STOP SERVICE ----//
                LogService.AddEntryToLog("Stopping c.Support Survey Service...");
                ServiceServices.Stop(cSurveyAgentService);

                //---- Uninstall Windows service ----//
                SetupUtility.UninstallWindowsService(string.Format("\"{0}bin\\Fenvolia.cSupport.Services.exe\"", Context.RepClientFilePath), "c.Support Agent Manager", "cSupportAgentMgr", Context.ApplicationFilePath);
                SetupUtility.UninstallWindowsService(string.Format("\"{0}bin\\SurveyAgentServices.exe\"", Context.RepClientFilePath), "c.Survey Agent Manager", "cSurveyAgentMgr", Context.ApplicationFilePath);
                LogService.AddEntryToLog("Finished uninstalling Windows services.");
            }
            catch(Exception err) 
            {
                LogService.AddEntryToLog("Failed to uninstall the c.Support Windows services." + Environment.NewLine + "Error:" + Environment.NewLine + err.ToString());
                RollbackSuccessful = false;
            }

            IncrementProgressBar(1);
        }
        //**********************************************************************
        //**********************************************************************
        private void RollbackApplicationPool() 
        {
            // Deletes the pool named by Context.ApplicationPoolID through the IIS6 or IIS7 helper,
            // chosen by ServerVersion. Any version other than Windows2003 takes the IIS7 path.
            UpdateProgressLabel("Removing the iSupport Application Pool.");
            LogService.AddEntryToLog("Removing the c.Support Application Pool.");

            try 
            {
                if(Context.ServerVersion == SupportedServerVersions.Windows2003) 
                {
                    //---- Remove the application pool ----//
                    IIS6Services.DeleteApplicationPool(Context.ApplicationPoolID);
                }
                else 
                {
                    //---- Remove the application pool ----//
                    IIS7Services.DeleteApplicationPool(Context.ApplicationPoolID);
                }
            }
            catch(Exception err) 
            {
                LogService.AddEntryToLog("Failed to remove the c.Support Application Pool." + Environment.NewLine + "Error:" + Environment.NewLine + err.ToString());
                RollbackSuccessful = false;
            }

            IncrementProgressBar(1);
        }
        //**********************************************************************
        //**********************************************************************
        private void RollbackAddRemoveProgramLink() 
        {
            // Last undo step in DoRollback. The removal takes no arguments from this screen, and
            // like every helper it records a failure in RollbackSuccessful instead of throwing.
            UpdateProgressLabel("Removing Add/Remove Programs icon.");
            LogService.AddEntryToLog("Removing Add/Remove Programs icon.");

            try 
            {
                SetupUtility.RemoveUninstallProgram();
            }
            catch(Exception err) 
            {
                LogService.AddEntryToLog("Failed to remove the Add/Remove Programs icon." + Environment.NewLine + "Error:" + Environment.NewLine + err.ToString());
                RollbackSuccessful = false;
            }

            IncrementProgressBar(1);
        }
        //**********************************************************************
        /// <summary>
        /// Calls the Reporting Service Installer.
        /// </summary>
        //**********************************************************************
        private bool CallReportingServicesMsi(string addLocalParameter) 
        {
            // Prepares and runs the reporting installer package. Removing
            // '/ReportService2005.asmx' cuts the service URL back to its base, so a URL ending in
            // '/ReportServer/ReportService2005.asmx' becomes one ending in '/ReportServer'. The
            // web account's user name, the server and that URL first go to
            // SqlReportingInstallerHelper.UpdateSqlReportingRegistryValues. msiexec then runs with
            // arguments built by the same helper, including addLocalParameter and a log file next
            // to the setup executable.
            UpdateProgressLabel("Installing SQL Reporting Services for iSupport.");
            LogService.AddEntryToLog("Installing SQL Reporting Services for c.Support.");

            string databaseServer   = Context.DatabaseServerName;
            string reportServerUrl  = Context.ReportServerUrl.Replace("/ReportService2005.asmx", "");
            string userName         = SecurityServices.GetUserName(Context.ExistingWebUserAccount);
            SqlReportingInstallerHelper.UpdateSqlReportingRegistryValues(reportServerUrl, databaseServer, userName);

            string logFile = Path.Combine(Application.StartupPath, @"c.Support SQL Reporting Installer.msi.log");

            //---- Construct the command line ----//
            string arguments = SqlReportingInstallerHelper.GetMsiArguments(Application.StartupPath,
                                                                           Application.StartupPath,
                                                                           databaseServer,
                                                                           reportServerUrl,
                                                                           userName,
                                                                           addLocalParameter,
                                                                           logFile);


            LogService.AddEntryToLog(string.Format("Executing msiexec {0}", arguments));

            // ExitCode 0 is the only success value. Any other code returns false with a warning
            // that points at the installer log, and no exception is raised, so HandleInstall
            // continues without setting the SqlReporting bit.
            using (Process process = SetupUtility.StartProcess("msiexec", arguments))
            {
                if (process.ExitCode != 0)
                {
                    Context.WarningMessage.AppendFormat("{0}An error occurred while installing SQL Reporting Services for iSupport.{0}", Environment.NewLine);
                    LogService.AddEntryToLog(string.Format("An error occurred while installing SQL Reporting Services for c.Support. See '{1}' for details.{0}", Environment.NewLine, logFile));
                    return false;
                }

                UpdateProgressLabel("Finished Installing SQL Reporting Services for iSupport.");
                LogService.AddEntryToLog("Finished Installing SQL Reporting Services for c.Support.");
                return true;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Modify the permssions for files and folder the necessary users
        /// need access to.
        /// </summary>
        //**********************************************************************
        private void ModifyPermissions() 
        {
            // Grants modify-style rights to the identity the web applications run under. When no
            // web account was created or chosen, that identity is read back from the existing
            // application pool: through IIS6Services on Windows 2003, and from the IIS7 pool's
            // process model user name on 2008 and 2008 R2. Any failure is wrapped and rethrown,
            // which stops the install and starts rollback.
            LogService.AddEntryToLog(string.Format("Modifying file and folder permissions"));
            UpdateProgressLabel("Modifying file and folder permissions...");

            try 
            {
                DirectoryEntry appPoolUser = null;
                if (Context.ExistingWebUserAccount == null)
                {
                    Trace.WriteLine("Discovering Web User account");

                    string accountName = null;
                    if (Context.ServerVersion == SupportedServerVersions.Windows2003)
                    {
                        accountName = IIS6Services.GetUsernameFromAppPoolAccount(Context.ApplicationPoolID);
                    }
                    else if (Context.ServerVersion == SupportedServerVersions.Windows2008 || Context.ServerVersion == SupportedServerVersions.Windows2008R2)
                    {
                        // The IIS7 pool identity can be stored with the '.\' local-machine prefix,
                        // which the next lines expand.
                        accountName = IIS7Services.GetApplicationPool(Context.ApplicationPoolID).ProcessModel.UserName;
                        // replace .\ with the machine name
                        if (accountName.StartsWith(@".\"))
                        {
                            // Example: '.\webuser' becomes '<machine name>\webuser'. Replace
                            // changes every '.\' in the name, not only the leading one.
                            accountName = accountName.Replace(@".\", Environment.MachineName + @"\");
                        }
                    }
                    // On other server versions, or when no user name is stored, appPoolUser stays
                    // null. The grant calls below read user.Properties, so they need a non-null
                    // entry.
                    if (!string.IsNullOrEmpty(accountName))
                    {
                        appPoolUser = SecurityServices.GetUser(accountName);
                    }
                    else
                    {
                        Trace.WriteLine("Unable to determine the application pool user name");
                    }
                }
                else
                {
                    // A created or chosen web account is used as it is, without asking IIS.
                    appPoolUser = Context.ExistingWebUserAccount;
                }

                string path = string.Empty;

                //---- Grant necessary permissions to the Application Pool user ----//
                if (Context.AddToPreviousInstallation == false) 
                {
                    // The system temp folder under %systemroot% is granted only on a fresh
                    // install, not when adding to an earlier installation.
                    path = Environment.ExpandEnvironmentVariables("%systemroot%") +
                       @"\temp";
                    GrantModifyRights(appPoolUser, new DirectoryInfo(path));
                }

                if (Context.HandleRepClient) 
                {
                    // For the rep client, one file (the en-US custom dictionary under
                    // Configuration\data) and one folder (ChartPics under Desktop\ComponentPages)
                    // get the rights.
                    path = Context.RepClientFilePath + @"\Configuration\data\" + "en-US-CustomDictionary.txt";
                    GrantModifyRights(appPoolUser, new FileInfo(path));

                    path = Context.RepClientFilePath + @"\Desktop\ComponentPages\ChartPics";
                    GrantModifyRights(appPoolUser, new DirectoryInfo(path));
                }

                if (Context.HandleUserClient) 
                {
                    // For the end-user client, only its App_Themes folder gets the rights.
                    path = Context.UserClientFilePath + @"\App_Themes";
                    GrantModifyRights(appPoolUser, new DirectoryInfo(path));
                }
            }
            catch(Exception err) 
            {
                throw new Exception("An error occurred while modifying file and folder permissions.", err);
            }
        }
        //**********************************************************************
        //**********************************************************************
        private void GrantModifyRights(DirectoryEntry user, FileInfo file) 
        {
            // Reads the file's DACL, builds a SID from the account's objectSid bytes, passes an
            // access-allowed ACE with the rights below to dacl.AddAce, and writes the DACL back
            // with SetDacl and SetFileSecurity. Only DACL information is requested and written, so
            // the owner and audit settings are not part of the call.
            SecurityDescriptor descriptor;
            Dacl dacl;
            Sid sid;
            AceAccessAllowed ace;
            Microsoft.Win32.Security.AccessType accessFlag;

            //---- Retrieve security descriptor for file ----//
            descriptor = SecurityDescriptor.GetFileSecurity(file.FullName, SECURITY_INFORMATION.DACL_SECURITY_INFORMATION);
            dacl = descriptor.Dacl;

            //---- Grant modify rights to user ----//
            sid = new Sid((byte[])user.Properties["objectSid"].Value);
            // The mask covers reading, writing, appending, adding files, listing, traversal,
            // attributes, extended attributes, delete, read control and synchronize. It does not
            // include the rights to change permissions or ownership.
            accessFlag = Microsoft.Win32.Security.AccessType.ReadData |
                Microsoft.Win32.Security.AccessType.ListDirectory |
                Microsoft.Win32.Security.AccessType.WriteData |
                Microsoft.Win32.Security.AccessType.AddFile |
                Microsoft.Win32.Security.AccessType.AppendData |
                Microsoft.Win32.Security.AccessType.ReadAttributes |
                Microsoft.Win32.Security.AccessType.WriteAttributes |
                Microsoft.Win32.Security.AccessType.ReadExtendedAttributes |
                Microsoft.Win32.Security.AccessType.WriteExtendedAttributes |
                Microsoft.Win32.Security.AccessType.Traverse |
                Microsoft.Win32.Security.AccessType.Delete |
                Microsoft.Win32.Security.AccessType.ReadControl |
                Microsoft.Win32.Security.AccessType.Synchronize;
            ace = new AceAccessAllowed(sid, accessFlag);

            //---- Grant the rights ----//
            dacl.AddAce(ace);

            //---- Write out new descriptor ----//
            descriptor.SetDacl(dacl);
            descriptor.SetFileSecurity(file.FullName, SECURITY_INFORMATION.DACL_SECURITY_INFORMATION);
        }
        //**********************************************************************
        //**********************************************************************
        private void GrantModifyRights(DirectoryEntry user, DirectoryInfo directory) 
        {
            // Same steps as the file overload, except the path comes from a DirectoryInfo.
            // GetFileSecurity and SetFileSecurity take the directory's full path in the same way.
            SecurityDescriptor descriptor;
            Dacl dacl;
            Sid sid;
            AceAccessAllowed ace;
            Microsoft.Win32.Security.AccessType accessFlag;

            //---- Retrieve security descriptor for directory ----//
            descriptor = SecurityDescriptor.GetFileSecurity(directory.FullName,SECURITY_INFORMATION.DACL_SECURITY_INFORMATION);
            dacl = descriptor.Dacl;

            //---- Grant modify rights to user ----//
            sid = new Sid((byte[])user.Properties["objectSid"].Value);
            accessFlag = Microsoft.Win32.Security.AccessType.ReadData |
                Microsoft.Win32.Security.AccessType.ListDirectory |
                Microsoft.Win32.Security.AccessType.WriteData |
                Microsoft.Win32.Security.AccessType.AddFile |
                Microsoft.Win32.Security.AccessType.AppendData |
                Microsoft.Win32.Security.AccessType.ReadAttributes |
                Microsoft.Win32.Security.AccessType.WriteAttributes |
                Microsoft.Win32.Security.AccessType.ReadExtendedAttributes |
                Microsoft.Win32.Security.AccessType.WriteExtendedAttributes |
                Microsoft.Win32.Security.AccessType.Traverse |
                Microsoft.Win32.Security.AccessType.Delete |
                Microsoft.Win32.Security.AccessType.ReadControl |
                Microsoft.Win32.Security.AccessType.Synchronize;
            ace = new AceAccessAllowed(sid, accessFlag);

            //---- Grant the rights ----//
            dacl.AddAce(ace);
            
            //---- Write out new descriptor ----//
            descriptor.SetDacl(dacl);
            descriptor.SetFileSecurity(directory.FullName, SECURITY_INFORMATION.DACL_SECURITY_INFORMATION);
        }
        //**********************************************************************
        //**********************************************************************
        private void InstallAppPool() 
        {
            // Creates the shared application pool and attaches the clients to it. A fresh install
            // creates the pool and sets its identity to the web account: on Windows 2003 the
            // account first joins IIS_WPG, and on 2008 and 2008 R2 the IIS7 helper creates the
            // pool and sets the user. When adding to an earlier installation the existing pool is
            // reused. Only on Windows 2003 are virtual directories assigned here; on IIS7 each
            // application was already created with ApplicationPoolID.
            LogService.AddEntryToLog(string.Format("Creating application pool {0}", Context.ApplicationPoolID));
            UpdateProgressLabel("Creating the application pool");

            try 
            {
                // Each step's text is logged before its call, so the last logged status shows
                // which call failed when the wrapped exception reaches HandleInstall.
                string status = string.Empty;

                //---- Check if we need to create the app pool or just assign the virtual directory to it ----//
                if(Context.AddToPreviousInstallation == false) 
                {
                    if(Context.ServerVersion == SupportedServerVersions.Windows2003) 
                    {
                        //---- Create the application pool ----//
                        status = "Create the application pool";
                        LogService.AddEntryToLog(status);

                        IIS6Services.CreateApplicationPool(Context.ApplicationPoolID);

                        //---- Add the web user to the IIS_WPG group ----//
                        status = string.Format("Adding {0} to the {1} group", Context.ExistingWebUserAccount.Name, IIS_WORKER_PROCESS_GROUP);
                        LogService.AddEntryToLog(status);

                        SecurityServices.AddAccountToLocalGroup(Context.ExistingWebUserAccount, IIS_WORKER_PROCESS_GROUP);

                        //---- Set the application pool's identity to the user ----//
                        status = string.Format("Setting identity on application pool id {0} to {1}", Context.ApplicationPoolID, Context.ExistingWebUserAccount.Name);
                        LogService.AddEntryToLog(status);

                        IIS6Services.SetUserOnApplicationPool(Context.ApplicationPoolID, Context.ExistingWebUserAccount, Context.ExistingWebUserPassword);
                    }
                    else if((Context.ServerVersion == SupportedServerVersions.Windows2008) || (Context.ServerVersion == SupportedServerVersions.Windows2008R2)) 
                    {
                        //---- Create the application pool ----//
                        IIS7Services.CreateApplicationPool(Context.ApplicationPoolID);
                        IIS7Services.SetApplicationPoolUser(Context.ApplicationPoolID, Context.ExistingWebUserAccount, Context.ExistingWebUserPassword);
                    }
                }

                if(Context.ServerVersion == SupportedServerVersions.Windows2003) 
                {
                    //---- Assign virtual directories to the application pool ----//
                    if(Context.HandleRepClient) 
                    {
                        status = string.Format("Assigning virtual directory {0} to app pool {1}", Context.RepVirtualDirectory, Context.ApplicationPoolID);
                        LogService.AddEntryToLog(status);
                        IIS6Services.AssignVDirToAppPool(Context.RepVirtualDirectory, Context.ApplicationPoolID, Context.WebSiteID);
                    }

                    if(Context.HandleMobileRepClient) 
                    {
                        status = string.Format("Assigning virtual directory {0} to app pool {1}", Context.MobileRepVirtualDirectory, Context.ApplicationPoolID);
                        LogService.AddEntryToLog(status);
                        IIS6Services.AssignVDirToAppPool(Context.MobileRepVirtualDirectory, Context.ApplicationPoolID, Context.WebSiteID);
                    }

                    if(Context.HandleSurveyClient) 
                    {
                        status = string.Format("Assigning virtual directory {0} to app pool {1}", Context.SurveyVirtualDirectory, Context.ApplicationPoolID);
                        LogService.AddEntryToLog(status);
                        IIS6Services.AssignVDirToAppPool(Context.SurveyVirtualDirectory, Context.ApplicationPoolID, Context.WebSiteID);
                    }

                    if(Context.HandleUserClient) 
                    {
                        status = string.Format("Assigning virtual directory {0} to app pool {1}", Context.UserVirtualDirectory, Context.ApplicationPoolID);
                        LogService.AddEntryToLog(status);
                        IIS6Services.AssignVDirToAppPool(Context.UserVirtualDirectory, Context.ApplicationPoolID, Context.WebSiteID);
                    }
                }
            }
            catch(Exception err) 
            {
                throw new Exception("An error occurred while creating the application pool.", err);
            }
        }
        //**********************************************************************
        //**********************************************************************
        private void InstallRepClient() 
        {
            // Installs the rep client. It extracts the embedded zip into RepClientFilePath, copies
            // the license file when present, creates the web application and records the folder
            // under HKLM, then rewrites Web.Config and the declarations.inc file, with five
            // progress steps. Paths are built by appending 'bin\...', 'Web.Config' and the
            // declarations folder directly, so RepClientFilePath is expected to end with a
            // separator. Any error is wrapped and rethrown.
            LogService.AddEntryToLog("Installing rep client.");
            UpdateProgressLabel("Installing the iSupport Desktop...");

            try 
            {
                //---- Extract the client into the app root ----//
                Assembly asm = Assembly.GetExecutingAssembly();
                // GetManifestResourceStream returns null for a name that is not embedded in this
                // assembly, so the name must match the zip resource exactly.
                Stream s = asm.GetManifestResourceStream("Fenvolia.cSupport.Setup.cSupportRepClient.zip");
                ICSharpCode.SharpZipLib.Zip.ZipInputStream zipStream = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(s);

                ICSharpCode.SharpZipLib.Zip.ZipEntry entry = null;
                string destPath = Context.RepClientFilePath;

                // GetNextEntry positions the stream at the next entry's data and returns null
                // after the last one. ExtractZipEntry reads that entry's bytes from the same
                // stream, so entries must be handled strictly in this order.
                while((entry = zipStream.GetNextEntry()) != null) 
                {
                    UpdateProgressLabel("Extracting " + entry.Name);
                    LogService.AddEntryToLog("Extracting " + entry.Name);
                    this.ExtractZipEntry(zipStream, destPath, entry);
                }

                //---- Copy the license file ----//
                if(File.Exists(Context.LicenseFilePath)) 
                {
                    // Overwrite is true, so a license file already in bin is replaced.
                    File.Copy(Context.LicenseFilePath, destPath + @"bin\License.lic", true);
                }

                IncrementProgressBar(1);

                //---- Create a virtual directory ----//
                UpdateProgressLabel("Creating '" + Context.RepVirtualDirectory + "' virtual directory");
                LogService.AddEntryToLog("Creating '" + Context.RepVirtualDirectory + "' virtual directory.");

                // On Windows 2003 the virtual directory points at the extracted folder, allows
                // anonymous and Windows authentication, and has LogVisists and IndexThisResource
                // set false. It is then saved as a pooled web application whose ASP.NET version is
                // set. On 2008 and 2008 R2 an IIS7 application is created under ApplicationPoolID
                // instead. Any other ServerVersion creates neither.
                if(Context.ServerVersion == SupportedServerVersions.Windows2003) 
                {
                    //--- Create virtual directory that points to the new client -//
                    IISVirtualDirectory vDir = new IISVirtualDirectory(Context.RepVirtualDirectory, Context.WebSiteID);
                    vDir.Path = destPath;
                    vDir.AuthenticationFlags = AuthenticationFlags.Anonymous | AuthenticationFlags.WindowsAuthentication;
                    vDir.LogVisists = false;
                    vDir.IndexThisResource = false;

                    //---- Convert the directory to an application ----//
                    DirectoryEntry vAppDir = vDir.SaveAsWebApp(InProcFlags.PooledProcess, Context.RepVirtualDirectory, true);

                    IIS6Services.SetAspNetVersion(vAppDir);
                }
                else if((Context.ServerVersion == SupportedServerVersions.Windows2008) || (Context.ServerVersion == SupportedServerVersions.Windows2008R2)) 
                {
                    IIS7Services.CreateApplication("/" + Context.RepVirtualDirectory, destPath, Context.ApplicationPoolID, Context.WebSiteID);
                }

                IncrementProgressBar(1);

                //---- Write the registry entry for this install (fast search path) ----//
                UpdateProgressLabel("Writing to registry");
                LogService.AddEntryToLog("Writing rep client file path to the registry.");

                // AppRootDir under the vendor key in HKLM holds the rep client folder. Writing
                // under LocalMachine needs administrative rights, and a null key from CreateSubKey
                // skips the write. The progress step still counts.
                RegistryKey machine = Registry.LocalMachine;
                RegistryKey regKey;

                try
                {
                    regKey = machine.CreateSubKey(@"Software\FENVOLIA Software\cSupport");
                    if (regKey != null)
                    {
                        regKey.SetValue("AppRootDir", destPath);
                        regKey.Close();
                    }

                    IncrementProgressBar(1);
                }
                finally
                {
                    machine.Close();
                }

                UpdateProgressLabel("Setting up the iSupport Desktop Web.Config file.");

                LogService.AddEntryToLog("Writing the connection string to RepClient/Web.Config.");
                // Must run after extraction, because it loads the extracted Web.Config from disk
                // and saves it back in place.
                this.UpdateAppWebConfig();

                IncrementProgressBar(1);

                //---- Set up RightAnswers integration ----//
                UpdateProgressLabel("Setting up RightAnswers integration.");
                LogService.AddEntryToLog("Writing the rep client's URL information to RightAnswers/declarations.inc.");

                this.UpdateRightAnswersDeclarations();

                if (Context.ServerVersion == SupportedServerVersions.Windows2003) 
                {
                    IIS6Services.EnableHttpExpires(Context.RepVirtualDirectory, Context.WebSiteID);
                }

                IncrementProgressBar(1);

                LogService.AddEntryToLog("Rep client installed successfully.");
            }
            catch(Exception err) 
            {
                throw new Exception("An error occurred while installing the iSupport Desktop files.", err);
            }
        }
        //**********************************************************************
        //**********************************************************************
        private void InstallSurveyClient() 
        {
            // Same shape as the rep client install, without the license copy and the registry
            // value. It extracts the survey zip, creates the virtual directory or IIS7
            // application, rebases the Web.config service URLs and, on Windows 2003, calls
            // EnableHttpExpires, in three progress steps. Errors are wrapped and rethrown.
            LogService.AddEntryToLog("Installing c.Support Survey functionality.");
            UpdateProgressLabel("Installing the iSupport Survey functionality...");

            try 
            {
                //---- Extract the client into the app root ----//
                Assembly asm = Assembly.GetExecutingAssembly();
                Stream s = asm.GetManifestResourceStream("Fenvolia.cSupport.Setup.cSurveyClient.zip");
                ICSharpCode.SharpZipLib.Zip.ZipInputStream zipStream = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(s);

                ICSharpCode.SharpZipLib.Zip.ZipEntry entry = null;
                string destPath = Context.SurveyClientFilePath;

                while((entry = zipStream.GetNextEntry()) != null) 
                {
                    UpdateProgressLabel("Extracting " + entry.Name);
                    LogService.AddEntryToLog("Extracting " + entry.Name);
                    this.ExtractZipEntry(zipStream, destPath, entry);
                }

                IncrementProgressBar(1);

                //---- Create a virtual directory ----//
                UpdateProgressLabel("Creating '" + Context.SurveyVirtualDirectory + "' virtual directory");
                LogService.AddEntryToLog("Creating '" + Context.SurveyVirtualDirectory + "' virtual directory.");

                if(Context.ServerVersion == SupportedServerVersions.Windows2003) 
                {
                    //--- Create virtual directory that points to the new client -//
                    IISVirtualDirectory vDir = new IISVirtualDirectory(Context.SurveyVirtualDirectory, Context.WebSiteID);
                    vDir.Path = destPath;
                    vDir.AuthenticationFlags = AuthenticationFlags.Anonymous | AuthenticationFlags.WindowsAuthentication;
                    vDir.LogVisists = false;
                    vDir.IndexThisResource = false;

                    //---- Convert the directory to an application ----//
                    DirectoryEntry vAppDir = vDir.SaveAsWebApp(InProcFlags.PooledProcess, Context.SurveyVirtualDirectory);

                    IIS6Services.SetAspNetVersion(vAppDir);
                }
                else if((Context.ServerVersion == SupportedServerVersions.Windows2008) || (Context.ServerVersion == SupportedServerVersions.Windows2008R2)) 
                {
                    IIS7Services.CreateApplication("/" + Context.SurveyVirtualDirectory, destPath, Context.ApplicationPoolID, Context.WebSiteID);
                }

                IncrementProgressBar(1);

                UpdateProgressLabel("Setting up the iSupport Survey Web.Config file.");

                LogService.AddEntryToLog("Writing web service URLs to SurveyClient/Web.Config.");
                this.UpdateSurveyWebConfig();

                if (Context.ServerVersion == SupportedServerVersions.Windows2003)
                {
                    IIS6Services.EnableHttpExpires(Context.SurveyVirtualDirectory, Context.WebSiteID);
                }

                IncrementProgressBar(1);
            }
            catch(Exception err) 
            {
                throw new Exception("An error occurred while installing the iSupport Survey functionality.", err);
            }
        }
        //**********************************************************************
        //**********************************************************************
        private void InstallMobileRepClient() 
        {
            // Installs the mobile client with the same extract, web application and Web.config
            // sequence as the survey client, in three progress steps. On Windows 2003 the
            // application is saved without the extra SaveAsWebApp argument used for the rep and
            // end-user clients.
            LogService.AddEntryToLog("Installing mobile rep client.");
            UpdateProgressLabel("Installing the iSupport Mobile Desktop...");

            try
            {
                //---- Extract the client into the app root ----//
                Assembly asm = Assembly.GetExecutingAssembly();
                Stream s = asm.GetManifestResourceStream("Fenvolia.cSupport.Setup.cSupportMobileRepClient.zip");
                ICSharpCode.SharpZipLib.Zip.ZipInputStream zipStream = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(s);

                ICSharpCode.SharpZipLib.Zip.ZipEntry entry = null;
                string destPath = Context.MobileRepClientFilePath;

                while((entry = zipStream.GetNextEntry()) != null) 
                {
                    UpdateProgressLabel("Extracting " + entry.Name);
                    LogService.AddEntryToLog("Extracting " + entry.Name);
                    this.ExtractZipEntry(zipStream, destPath, entry);
                }

                IncrementProgressBar(1);

                //---- Create a virtual directory ----//
                UpdateProgressLabel("Creating '" + Context.MobileRepVirtualDirectory + "' virtual directory");
                LogService.AddEntryToLog("Creating '" + Context.MobileRepVirtualDirectory + "' virtual directory.");

                if(Context.ServerVersion == SupportedServerVersions.Windows2003) 
                {
                    //--- Create virtual directory that points to the new client -//
                    IISVirtualDirectory vDir = new IISVirtualDirectory(Context.MobileRepVirtualDirectory, Context.WebSiteID);
                    vDir.Path = destPath;
                    vDir.AuthenticationFlags = AuthenticationFlags.Anonymous | AuthenticationFlags.WindowsAuthentication;
                    vDir.LogVisists = false;
                    vDir.IndexThisResource = false;

                    //---- Convert the directory to an application ----//
                    DirectoryEntry vAppDir = vDir.SaveAsWebApp(InProcFlags.PooledProcess, Context.MobileRepVirtualDirectory);

                    IIS6Services.SetAspNetVersion(vAppDir);
                }
                else if((Context.ServerVersion == SupportedServerVersions.Windows2008) || (Context.ServerVersion == SupportedServerVersions.Windows2008R2)) 
                {
                    IIS7Services.CreateApplication("/" + Context.MobileRepVirtualDirectory, destPath, Context.ApplicationPoolID, Context.WebSiteID);
                }

                IncrementProgressBar(1);

                UpdateProgressLabel("Setting up the iSupport Mobile Desktop Web.Config file.");

                LogService.AddEntryToLog("Writing web service URLs to MobileRepClient/Web.Config.");
                this.UpdateMobileRepWebConfig();

                if (Context.ServerVersion == SupportedServerVersions.Windows2003) 
                {
                    IIS6Services.EnableHttpExpires(Context.MobileRepVirtualDirectory, Context.WebSiteID);
                }

                IncrementProgressBar(1);

                LogService.AddEntryToLog("Mobile Rep client installed successfully.");
            }
            catch(Exception err) 
            {
                throw new Exception("An error occurred while installing the iSupport Mobile Desktop files.", err);
            }
        }
        //**********************************************************************
        //**********************************************************************
        private void InstallUserClient() 
        {
            // Installs the end-user client with the same extract, web application and Web.config
            // sequence, in three progress steps. Its config rewrite (UpdateEUDWebConfig) also
            // points some settings back at this client's own local address.
            LogService.AddEntryToLog("Installing user client.");
            UpdateProgressLabel("Installing the iSupport End User Desktop...");

            try 
            {
                //---- Extract the client into the app root ----//
                Assembly asm = Assembly.GetExecutingAssembly();
                Stream s = asm.GetManifestResourceStream("Fenvolia.cSupport.Setup.cSupportUserClient.zip");
                ICSharpCode.SharpZipLib.Zip.ZipInputStream zipStream = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(s);

                ICSharpCode.SharpZipLib.Zip.ZipEntry entry = null;
                string destPath = Context.UserClientFilePath;

                while((entry = zipStream.GetNextEntry()) != null) 
                {
                    UpdateProgressLabel("Extracting " + entry.Name);
                    LogService.AddEntryToLog("Extracting " + entry.Name);
                    this.ExtractZipEntry(zipStream, destPath, entry);
                }

                IncrementProgressBar(1);

                //---- Create a virtual directory ----//
                UpdateProgressLabel("Creating '" + Context.UserVirtualDirectory + "' virtual directory");
                LogService.AddEntryToLog("Creating '" + Context.UserVirtualDirectory + "' virtual directory.");

                if(Context.ServerVersion == SupportedServerVersions.Windows2003) 
                {
                    //---- Create virtual directory that points to the new client -//
                    IISVirtualDirectory vDir = new IISVirtualDirectory(Context.UserVirtualDirectory, Context.WebSiteID);
                    vDir.Path = destPath;
                    vDir.AuthenticationFlags = AuthenticationFlags.Anonymous | AuthenticationFlags.WindowsAuthentication;
                    vDir.LogVisists = false;
                    vDir.IndexThisResource = false;

                    //---- Convert the directory to an application ----//
                    DirectoryEntry vAppDir = vDir.SaveAsWebApp(InProcFlags.PooledProcess, Context.UserVirtualDirectory, true);

                    IIS6Services.SetAspNetVersion(vAppDir);
                }
                else if((Context.ServerVersion == SupportedServerVersions.Windows2008) || (Context.ServerVersion == SupportedServerVersions.Windows2008R2)) 
                {
                    IIS7Services.CreateApplication("/" + Context.UserVirtualDirectory, destPath, Context.ApplicationPoolID, Context.WebSiteID);
                }

                IncrementProgressBar(1);

                UpdateProgressLabel("Setting up the iSupport End User Desktop Web.Config file.");

                LogService.AddEntryToLog("Writing web service URLs to UserClient/Web.Config.");
                this.UpdateEUDWebConfig();

                if (Context.ServerVersion == SupportedServerVersions.Windows2003)
                {
                    IIS6Services.EnableHttpExpires(Context.UserVirtualDirectory, Context.WebSiteID);
                }

                IncrementProgressBar(1);

                LogService.AddEntryToLog("User client installed successfully.");
            }
            catch(Exception err) 
            {
                throw new Exception("An error occurred while installing the iSupport End User Desktop files.", err);
            }
        }
        //**********************************************************************
        /// <summary>
        /// Install the Miscellaneous Files.
        /// </summary>
        //**********************************************************************
        private void InstallMiscellaneousFiles() 
        {
            //---- Extract the client into the app root ----//
            Assembly asm = Assembly.GetExecutingAssembly();
            // Extracts the AppRoot archive straight into ApplicationFilePath, entry by entry, with
            // one progress step at the end. There is no try block, so an error reaches
            // HandleInstall's outer catch unwrapped. The MicsFiles bit is already set by then, so
            // DoRollback clears the Utilities folder.
            Stream s = asm.GetManifestResourceStream("Fenvolia.cSupport.Setup.AppRoot.zip");
            ICSharpCode.SharpZipLib.Zip.ZipInputStream zipStream = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(s);

            ICSharpCode.SharpZipLib.Zip.ZipEntry entry = null;
            string destPath = Context.ApplicationFilePath;
            while((entry = zipStream.GetNextEntry()) != null) 
            {
                UpdateProgressLabel("Extracting " + entry.Name);
                LogService.AddEntryToLog("Extracting " + entry.Name);
                this.ExtractZipEntry(zipStream, destPath, entry);
            }

            IncrementProgressBar(1);
        }
        //**********************************************************************
        /// <summary>
        /// Extracts the entry from the passed in zip stream to the dest path.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="destPath"></param>
        /// <param name="entry"></param>
        //**********************************************************************
        private void ExtractZipEntry(ICSharpCode.SharpZipLib.Zip.ZipInputStream s, string destPath, ICSharpCode.SharpZipLib.Zip.ZipEntry entry) 
        {
            // Writes one zip entry under destPath. The entry name is appended after a directory
            // separator, and its parent folder is created (CreateDirectory does nothing if it
            // exists), so nested files work even when the archive lists no folder entries. Folder
            // entries stop there. File entries are created or truncated and filled from the zip
            // stream.
            if(entry != null) 
            {
                string fileName = destPath + Path.DirectorySeparatorChar + entry.Name;

                string directoryName = Path.GetDirectoryName(fileName);

                Directory.CreateDirectory(directoryName);

                if(!entry.IsDirectory) 
                {
                    FileStream streamWriter = File.Create(destPath + Path.DirectorySeparatorChar + entry.Name);

                    // The zip stream's Read returns the current entry's decompressed bytes, up to
                    // 2048 at a time, and 0 at the end of that entry, which ends the loop. For
                    // example, a 5000-byte file takes reads of 2048, 2048 and 904, then 0.
                    int size = 2048;
                    byte[] data = new byte[2048];

                    while(true) 
                    {
                        size = s.Read(data, 0, data.Length);
                        if(size > 0) 
                        {
                            streamWriter.Write(data, 0, size);
                        } 
                        else 
                        {
                            break;
                        }
                    }

                    streamWriter.Close();
                }
            }
        }
        //**********************************************************************
        /// <summary>
        /// Installs the Databases
        /// </summary>
        //**********************************************************************
        private void InstallDatabases() 
        {
            // Runs the create scripts in a fixed order: archive, asset, survey, main and workflow
            // databases, one progress step each, then the initial-data script. Extra data scripts
            // follow for an evaluation license and for the AssetManagement license type, and both
            // can run. Any failure is wrapped as 'Database install failed.', and because the
            // Databases bit is already set, rollback runs the delete script.
            try 
            {
                //---- Create the archive database ----//
                LogService.AddEntryToLog("Installing the cSupport_Archive database.");
                UpdateProgressLabel("Installing the 'cSupport_Archive' Database (This may take several minutes)...");
                this.ExecuteResource("Fenvolia.Create_Scripts.Latest.cSupport_Archive.sql");
                IncrementProgressBar(1);
                
                //---- Create the databse into which the cAsset data will be constructed ----//
                LogService.AddEntryToLog("Installing the cAsset database.");
                UpdateProgressLabel("Installing the 'cAsset' Database (This may take several minutes)...");
                this.ExecuteResource("Fenvolia.Create_Scripts.Latest.cAsset.sql");
                IncrementProgressBar(1);

                //---- Create the databse into which the c.survey data will be constructed ----//
                LogService.AddEntryToLog("Installing the cSurvey database.");
                UpdateProgressLabel("Installing the 'cSurvey' Database (This may take several minutes)...");
                this.ExecuteResource("Fenvolia.Create_Scripts.Latest.cSurvey.sql");
                IncrementProgressBar(1);

                //---- Create the databse into which the c.support data will be constructed ----//
                LogService.AddEntryToLog("Installing the cSupport database.");
                UpdateProgressLabel("Installing the 'cSupport' Database (This may take several minutes)...");
                this.ExecuteResource("Fenvolia.Create_Scripts.Latest.cSupport.sql");
                IncrementProgressBar(1);

                //---- Create the workflow database ----//
                LogService.AddEntryToLog("Installing workflow database");
                UpdateProgressLabel("Installing workflow database...");
                this.ExecuteResource("Fenvolia.Create_Scripts.Latest.cSupport_Workflow.sql");
                IncrementProgressBar(1);

                //---- Configure initial database settings ----//
                LogService.AddEntryToLog("Configuring initial database settings.");
                UpdateProgressLabel("Configuring initial database settings...");
                this.ExecuteResource("Fenvolia.Create_Scripts.InsertInitialData.sql");

                //---- Check if this is an eval gio file ----//
                if(Context.IsEvalLicense) 
                {
                    this.ExecuteResource("Fenvolia.Create_Scripts.InsertEvalData.sql");
                }

                if(Context.LicenseType == Web.Licensing.LicenseManager.LicenseTypes.AssetManagement) 
                {
                    this.ExecuteResource("Fenvolia.Create_Scripts.InsertAssetOnlyData.sql");
                }
            }
            catch(Exception err) 
            {
                throw new Exception("Database install failed.", err);
            }
        }
        //**********************************************************************
        //**********************************************************************
        public void ExecuteResource( string manifestResourceName ) 
        {
            // Loads the scripts assembly by its display name, not the executing assembly, reads
            // the named resource into one string and passes the whole script to
            // SqlServices.ExecuteSQL with Context.ConnectionString. A missing resource becomes an
            // ApplicationException that names it. Every error, that one included, is wrapped with
            // the resource name and rethrown. Both the create scripts and the rollback delete
            // script go through here.
            LogService.AddEntryToLog(string.Format("Executing the SQL resource '{0}'", manifestResourceName));
            try 
            {
                //---- Load the general class library assembly ----//
                Assembly asm = Assembly.Load("Fenvolia.Database.Scripts");

                //---- Get manifest resource stream as loaded by default through the NAMESPACE convention ----//
                Trace.WriteLine(string.Format("  getting the resource from the manifest '{0}'", manifestResourceName));
                Stream stream = asm.GetManifestResourceStream(manifestResourceName);

                //---- Make sure we've got it ----//
                if(stream == null) 
                {
                    throw new ApplicationException(string.Format("Unable to load manifest resource '{0}'.", manifestResourceName));
                }

                //---- Read and block complete string to text reader ----//
                Trace.WriteLine("  reading the stream into a string");
                StreamReader streamReader = new StreamReader(stream);
                string resource = streamReader.ReadToEnd();

                //---- Execute the resource ----//
                SqlServices.ExecuteSQL(resource, Context.ConnectionString);

                LogService.AddEntryToLog(string.Format("Successfully executed the SQL resource '{0}'", manifestResourceName));
            }
            catch(Exception err) 
            {
                throw new Exception(string.Format("Failed to executed the SQL resource '{0}'", manifestResourceName), err);
            }
        }
        //**********************************************************************
        //**********************************************************************
        private void UpdateAppWebConfig() 
        {
            // Rewrites the rep client's Web.Config in place. XmlResolver is null, so loading
            // fetches no external DTDs or entities. Both connection strings are rendered from the
            // shared Context.ConnectionString, and entries missing from the file are skipped. The
            // two service address settings are then rebuilt from the local base address.
            XmlDocument doc  = new XmlDocument();
            doc.XmlResolver  = null;
            string filePath  = Context.RepClientFilePath + @"Web.Config";

            //---- Load the web config file ----//
            doc.Load(filePath);

            XmlNode element = doc.DocumentElement;

            //---- Set the connection strings ----//
            XmlNode addNode = element.SelectSingleNode(@"connectionStrings/add[@name='Connection.String']");
            if (addNode != null)
            {
                // DatabaseName is set to the target database only long enough to render
                // ToString(true), then cleared. The shared object is therefore left with an empty
                // name, not its earlier value, for every later step that uses it.
                Context.ConnectionString.DatabaseName = "cSupport";
                addNode.Attributes["connectionString"].Value = Context.ConnectionString.ToString(true);
                Context.ConnectionString.DatabaseName = string.Empty;
            }
            addNode = element.SelectSingleNode(@"connectionStrings/add[@name='Asset.Connection.String']");
            if (addNode != null)
            {
                Context.ConnectionString.DatabaseName = "cAsset";
                addNode.Attributes["connectionString"].Value = Context.ConnectionString.ToString(true);
                Context.ConnectionString.DatabaseName = string.Empty;
            }

            //---- Set Client URL setting ----//
            string webUrl = string.Format("http://localhost:{0}/{1}", SetupUtility.GetDefaultWebSiteTCPPort(Context.WebSiteID), Context.RepVirtualDirectory);

            //---- Update application setting for services URL ----//
            XmlNode appSettingNode;

            // Client
            appSettingNode = element.SelectSingleNode(@"applicationSettings/Fenvolia.cSupport.Web.Properties.Settings/setting[@name='Api_Service_Base_Address']/value");
            // Both service addresses are rebuilt from a localhost base with the site's TCP port
            // and the rep virtual directory. Unlike the connection strings, these two setting
            // nodes must exist, because InnerText is set without a null check.
            appSettingNode.InnerText = webUrl + @"/WebServices/ApiService.svc";

            appSettingNode = element.SelectSingleNode(@"applicationSettings/Fenvolia.cSupport.Web.Properties.Settings/setting[@name='Silverlight_Api_Service_Base_Address']/value");
            appSettingNode.InnerText = webUrl + @"/LocalWebServices/SilverlightApiService.svc";

            doc.Save(filePath);
        }
        //**********************************************************************
        private void UpdateMobileRepWebConfig() 
        {
            // Points the mobile client's WCF endpoints and common settings at the rep client.
            // repUrl is the local rep application when the rep client is installed in this run,
            // otherwise Context.RepClientUrl without trailing slashes. Each address is split at
            // the first '/WebServices' (matched in upper case) and the part before it is replaced
            // by repUrl, so '<old base>/WebServices/Api.svc' becomes
            // '<repUrl>/WebServices/Api.svc'. The file is saved only if at least one node was
            // found.
            Trace.WriteLine("Entering UpdateMobileRepWebConfig Method");
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            string filePath = Context.MobileRepClientFilePath + @"\Web.config";
            string repUrl = null;

            if (Context.HandleRepClient == true) 
            {
                repUrl = string.Format("http://localhost:{0}/{1}", 
                   SetupUtility.GetDefaultWebSiteTCPPort(Context.WebSiteID),
                   Context.RepVirtualDirectory);
            }
            else 
            {
                repUrl = Context.RepClientUrl.TrimEnd('/');
            }
            Trace.WriteLine("Rep URL: " + repUrl);
            doc.Load(filePath);

            XmlNode root = doc.DocumentElement;
            XmlNodeList clientNodes = root.SelectNodes(@"system.serviceModel/client/endpoint");
            XmlNodeList settingNodes = root.SelectNodes(@"applicationSettings/Fenvolia.Properties.Settings/setting/value");

            Trace.WriteLine("WCF Client Endpoint Node Count: " + clientNodes.Count);
            Trace.WriteLine("Common Setting Node Count: " + settingNodes.Count);

            if (clientNodes.Count > 0 || 
                settingNodes.Count > 0)
            {
                string originalUrl = null;
                 
                foreach (XmlNode theNode in clientNodes)
                {
                    originalUrl = theNode.Attributes["address"].Value;
                    Trace.WriteLine("Current WCF Client Endpoint address value: " + originalUrl);
                    // Each address must contain '/WebServices'; otherwise IndexOf returns -1,
                    // Substring(0, -1) throws, and the method ends before Save. Replace swaps
                    // every occurrence of the old base, not only the first.
                    theNode.Attributes["address"].Value = originalUrl.Replace(originalUrl.Substring(0, originalUrl.ToUpper().IndexOf("/WEBSERVICES")), repUrl);
                    Trace.WriteLine("Updated WCF Client Endpoint address value: " + theNode.Attributes["address"].Value);
                }
                
                foreach (XmlNode theNode in settingNodes)
                {
                    originalUrl = theNode.InnerText;
                    Trace.WriteLine("Current Common setting value: " + originalUrl);
                    theNode.InnerText = originalUrl.Replace(originalUrl.Substring(0, originalUrl.ToUpper().IndexOf("/WEBSERVICES")), repUrl);
                    Trace.WriteLine("Updated Common setting value: " + theNode.InnerText);
                }

                doc.Save(filePath);
            }
        }
        //**********************************************************************
        private void UpdateEUDWebConfig()
        {
            // Like the mobile rewrite, but end-user settings can point at two hosts. Values
            // containing '/WebServices' get the rep client base, while values containing
            // '/LocalWebServices' or '/Services' get this client's own local base, eudUrl. Each
            // test reads the unchanged originalUrl, so when more than one marker appears, the last
            // matching rewrite wins. Common settings and endpoint addresses must contain
            // '/WebServices', as in the mobile version.
            Trace.WriteLine("Entering UpdateEudWebConfig Method");
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            string filePath = Context.UserClientFilePath + @"\Web.config";
            string repUrl = null;

            if (Context.HandleRepClient == true)
            {
                repUrl = string.Format("http://localhost:{0}/{1}",
                   SetupUtility.GetDefaultWebSiteTCPPort(Context.WebSiteID),
                   Context.RepVirtualDirectory);
            }
            else
            {
                repUrl = Context.RepClientUrl.TrimEnd('/');
            }
            Trace.WriteLine("Rep URL: " + repUrl);

            string eudUrl = string.Format("http://localhost:{0}/{1}",
                SetupUtility.GetDefaultWebSiteTCPPort(Context.WebSiteID),
                Context.UserVirtualDirectory);  

            doc.Load(filePath);
            XmlNode root = doc.DocumentElement;
            
            XmlNodeList eudSettingNodes = root.SelectNodes(@"applicationSettings/Fenvolia.cSupport.Eud.Web.Properties.Settings/setting/value");
            XmlNodeList commonSettingNodes = root.SelectNodes(@"applicationSettings/Fenvolia.Properties.Settings/setting/value");
            XmlNodeList clientNodes = root.SelectNodes(@"system.serviceModel/client/endpoint");

            Trace.WriteLine("EUD Setting Node Count: " + eudSettingNodes.Count);
            Trace.WriteLine("Common Setting Node Count: " + commonSettingNodes.Count);
            Trace.WriteLine("WCF Client Endpoint Node Count: " + clientNodes.Count);

            if (eudSettingNodes.Count > 0 ||
                commonSettingNodes.Count > 0 ||
                clientNodes.Count > 0)
            {
                string originalUrl = null;

                foreach (XmlNode theNode in eudSettingNodes)
                {
                    originalUrl = theNode.InnerText;
                    
                    // Example: '<old>/LocalWebServices/X.svc' fails this test, because
                    // 'WebServices' there follows 'Local', not '/'. It passes the next test and
                    // becomes '<eudUrl>/LocalWebServices/X.svc'.
                    if (originalUrl.ToUpper().IndexOf("/WEBSERVICES") != -1)
                    {
                        Trace.WriteLine("Current EUD setting value: " + originalUrl);
                        theNode.InnerText = originalUrl.Replace(originalUrl.Substring(0, originalUrl.ToUpper().IndexOf("/WEBSERVICES")), repUrl);
                        Trace.WriteLine("Updated EUD setting value: " + theNode.InnerText);
                    }

                    if (originalUrl.ToUpper().IndexOf("/LOCALWEBSERVICES") != -1)
                    {
                        Trace.WriteLine("Current EUD setting value: " + originalUrl);
                        theNode.InnerText = originalUrl.Replace(originalUrl.Substring(0, originalUrl.ToUpper().IndexOf("/LOCALWEBSERVICES")), eudUrl);
                        Trace.WriteLine("Updated EUD setting value: " + theNode.InnerText);
                    }

                    if (originalUrl.ToUpper().IndexOf("/SERVICES") != -1)
                    {
                        Trace.WriteLine("Current EUD setting value: " + originalUrl);
                        theNode.InnerText = originalUrl.Replace(originalUrl.Substring(0, originalUrl.ToUpper().IndexOf("/SERVICES")), eudUrl);
                        Trace.WriteLine("Updated EUD setting value: " + theNode.InnerText);
                    }
                }

                foreach (XmlNode theNode in commonSettingNodes)
                {
                    originalUrl = theNode.InnerText;
                    Trace.WriteLine("Current Common setting value: " + originalUrl);
                    theNode.InnerText = originalUrl.Replace(originalUrl.Substring(0, originalUrl.ToUpper().IndexOf("/WEBSERVICES")), repUrl);
                    Trace.WriteLine("Updated Common setting value: " + theNode.InnerText);
                }

                foreach (XmlNode theNode in clientNodes)
                {
                    originalUrl = theNode.Attributes["address"].Value;
                    Trace.WriteLine("Current WCF Client Endpoint address value: " + originalUrl);
                    theNode.Attributes["address"].Value = originalUrl.Replace(originalUrl.Substring(0, originalUrl.ToUpper().IndexOf("/WEBSERVICES")), repUrl);
                    Trace.WriteLine("Updated WCF Client Endpoint address value: " + theNode.Attributes["address"].Value);
                }

                doc.Save(filePath);
            }
        }
        //**********************************************************************
        private void UpdateSurveyWebConfig()
        {
            // Survey settings and common settings are both rebased onto repUrl at their
            // '/WebServices' part. There are no endpoint nodes and no local-base case here, and
            // the file is saved only if some node was found.
            Trace.WriteLine("Entering UpdateSurveyWebConfig Method");
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            string filePath = Context.SurveyClientFilePath + @"\Web.config";
            string repUrl = null;

            if (Context.HandleRepClient == true)
            {
                repUrl = string.Format("http://localhost:{0}/{1}",
                    SetupUtility.GetDefaultWebSiteTCPPort(Context.WebSiteID),
                    Context.RepVirtualDirectory);
            }
            else
            {
                repUrl = Context.RepClientUrl.TrimEnd('/');
            }
            Trace.WriteLine("Rep URL: " + repUrl);

            doc.Load(filePath);
            XmlNode root = doc.DocumentElement;

            XmlNodeList surveySettingNodes = root.SelectNodes(@"applicationSettings/Fenvolia.cSurvey.Web.UI.Properties.Settings/setting/value");
            XmlNodeList commonSettingNodes = root.SelectNodes(@"applicationSettings/Fenvolia.Properties.Settings/setting/value");

            Trace.WriteLine("Survey Setting Node Count: " + surveySettingNodes.Count);
            Trace.WriteLine("Common Setting Node Count: " + commonSettingNodes.Count);

            if (surveySettingNodes.Count > 0 ||
                commonSettingNodes.Count > 0)
            {
                string originalUrl = null;

                foreach (XmlNode theNode in surveySettingNodes)
                {
                    originalUrl = theNode.InnerText;
                    Trace.WriteLine("Current Survey setting value: " + originalUrl);
                    theNode.InnerText = originalUrl.Replace(originalUrl.Substring(0, originalUrl.ToUpper().IndexOf("/WEBSERVICES")), repUrl);
                    Trace.WriteLine("Updated Survey setting value: " + theNode.InnerText);
                }

                foreach (XmlNode theNode in commonSettingNodes)
                {
                    originalUrl = theNode.InnerText;
                    Trace.WriteLine("Current Common setting value: " + originalUrl);
                    theNode.InnerText = originalUrl.Replace(originalUrl.Substring(0, originalUrl.ToUpper().IndexOf("/WEBSERVICES")), repUrl);
                    Trace.WriteLine("Updated Common setting value: " + theNode.InnerText);
                }

                doc.Save(filePath);
            }
        }
        //**********************************************************************
        /// <summary>
        /// Updates the RightAnswers File to point to the server path
        /// </summary>
        //**********************************************************************
        private void UpdateRightAnswersDeclarations() 
        {
            // Rewrites the AppServer line of the rep client's declarations.inc file, using the
            // machine's DNS host name, the site's TCP port and the rep virtual directory. The file
            // is read fully into a buffer, and every line whose lower-case form starts with
            // 'appserver' is replaced. All lines are rejoined with CRLF, and the new line is
            // appended if none was found. The file is then truncated and rewritten from the
            // buffer.
            string filePath          = Context.RepClientFilePath + @"RightAnswers\declarations.inc";
            string newAppServerLine  = string.Format(@"AppServer = ""http://{0}:{1}/{2}/RightAnswers/""", Dns.GetHostName(), SetupUtility.GetDefaultWebSiteTCPPort(Context.WebSiteID), Context.RepVirtualDirectory);
            StringBuilder fileBuffer = new StringBuilder();

            //---- Open the file and read in strings looking for AppServer ----//
            string line              = String.Empty;
            // Records that at least one AppServer line was found; after the read it decides
            // whether the new line must be appended.
            bool lookForFallThrough   = false;
            FileStream file          = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            StreamReader textFile    = new StreamReader(file);
            try
            {
                while ((line = textFile.ReadLine()) != null) 
                {
                    if (line.ToLower().StartsWith("appserver")) 
                    {
                        fileBuffer.Append(newAppServerLine);
                        fileBuffer.Append("\r\n");
                        lookForFallThrough = true;
                    }
                    else 
                    {
                        fileBuffer.Append(line);
                        fileBuffer.Append("\r\n");
                    }
                }
            }
            finally
            {
                textFile.Close();
                file.Close();
            }

            //---- Append the new value if it was not found ----//
            if (!lookForFallThrough) 
            {
                fileBuffer.Append(newAppServerLine);
                fileBuffer.Append("\r\n");
            }

            //---- Write out the entire file with the new value ----//
            file        = new FileStream(filePath, FileMode.Truncate, FileAccess.Write);
            // FileMode.Truncate needs the file to exist, which the read above has already shown.
            // The reader and stream were closed first, so the file can be opened again for
            // writing.
            StreamWriter sw = new StreamWriter(file);
            try
            {
                sw.Write(fileBuffer.ToString());
            }
            finally
            {
                sw.Close();
                file.Close();
            }
        }
        //**********************************************************************
        //**********************************************************************
        private void RegisterWindowsServices() 
        {
            // Registers and starts the two service executables from the rep client's bin folder,
            // one after the other. The display and service names here must match those
            // RollbackAgents uses to stop and uninstall them.
            RegisterWindowsService(string.Format(@"""{0}bin\Fenvolia.cSupport.Services.exe""", Context.RepClientFilePath), "c.Support Agent Manager", "cSupportAgentMgr", true);
            RegisterWindowsService(string.Format(@"""{0}bin\SurveyAgentServices.exe""", Context.RepClientFilePath), "c.Survey Agent Manager", "cSurveyAgentMgr", true);
        }
        //**********************************************************************
        //**********************************************************************
        private static string EscapeArgument(string value) 
        {
            // Backslash-escapes double quotes, so a user name or password containing '"' stays
            // inside its quoted /UserName or /Password argument. For example, pa"ss becomes
            // pa\"ss. Null stays null, which string.Format then writes as an empty value.
            return value == null ? null : value.Replace("\"", "\\\"");
        }
        //**********************************************************************
        //**********************************************************************
        private void RegisterWindowsService(string servicePath, string displayName, string serviceName, bool startService) 
        {
            // Installs one service by running its own executable with install and quiet switches,
            // a per-service log file in ApplicationFilePath and the service account's credentials.
            // Standard output is read on a second thread while this one waits. After both finish,
            // exit code 0 leads to starting the service if requested, and any other code throws.
            // Every exception is wrapped with the display name and stops the install, but a
            // service that fails to start only adds a warning.
            UpdateProgressLabel(string.Format("Registering {0}...", displayName));
            LogService.AddEntryToLog(string.Format("Registering {0}...", displayName));
            
            try 
            {
                string serviceInstallArgs = string.Empty;

                serviceInstallArgs = string.Format(@" /i /q /LogFile:""{0}\{1}_Install.log"" /UserName:""{2}"" /Password:""{3}"" ", 
                                                   Context.ApplicationFilePath,
                                                   serviceName, 
                                                   EscapeArgument(SecurityServices.GetUserName(Context.ExistingServiceUserAccount)),
                                                   EscapeArgument(Context.ExistingServiceUserPassword));
                // Kept in a field, not a local, because MonitorServiceInstallOutput reads it from
                // the output thread. It must be assigned and started before that thread begins.
                __serviceInstallProcess                             = new Process();
                __serviceInstallProcess.StartInfo.Arguments         = serviceInstallArgs;
                __serviceInstallProcess.StartInfo.FileName          = servicePath;
                __serviceInstallProcess.StartInfo.CreateNoWindow    = true;
                // UseShellExecute must be false for RedirectStandardOutput to work. The redirected
                // pipe has to be drained, or the installer can block once the pipe buffer fills;
                // the output thread does that draining.
                __serviceInstallProcess.StartInfo.UseShellExecute   = false;
                __serviceInstallProcess.StartInfo.RedirectStandardOutput = true;

                LogService.AddEntryToLog(string.Format("Registering '{0}' located '{1}'", displayName, servicePath));
                __serviceInstallProcess.Start();

                Thread serviceInstallOutputThread = new Thread(new ThreadStart(this.MonitorServiceInstallOutput));
                serviceInstallOutputThread.Name   = "INSTALL_OUTPUT";
                serviceInstallOutputThread.Start();
                // WaitForExit, then Join: the exit code is read only after the output thread has
                // logged what it saw and disposed the reader.
                __serviceInstallProcess.WaitForExit();
                serviceInstallOutputThread.Join();

                LogService.AddEntryToLog("Finished Windows service registration.");

                if(__serviceInstallProcess.ExitCode == 0) 
                {
                    //---- Start service ----//
                    if(startService) 
                    {
                        UpdateProgressLabel(string.Format("Starting Service {0}... ", displayName));
                        LogService.AddEntryToLog(string.Format("Starting the '{0}' service.", serviceName));
                        try 
                        {
                            // Only an InvalidOperationException from Start is turned into a
                            // warning. Any other exception reaches the outer catch and stops the
                            // install.
                            ServiceController service = new ServiceController(serviceName);
                            //---- START SERVICE ----//
                            service.Start();
                            LogService.AddEntryToLog(string.Format("{0} service started successfully.", serviceName));
                        }
                        catch (InvalidOperationException err) 
                        {
                            Context.WarningMessage.AppendFormat("{0}{1} service failed to start.{0}", Environment.NewLine, serviceName);
                            LogService.AddEntryToLog(string.Format("{0} service failed to start.{1}{2}", serviceName, Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(err)));
                        }
                    }
                }
                else 
                {
					throw new Exception(string.Format("The {0} service installer failed with exit code '{1}'.", displayName, __serviceInstallProcess.ExitCode));
                }
            }
            catch(Exception err) 
            {
                throw new Exception(string.Format("An error occurred when registering the {0} services.", displayName), err);
            }
        }
        //**********************************************************************
        //**********************************************************************
        private void MonitorServiceInstallOutput() 
        {
            // Runs on the INSTALL_OUTPUT thread and copies the installer's standard output to the
            // log, line by line, while the process is running. When Peek shows buffered text,
            // lines are read until the buffer is empty. DiscardBufferedData then clears the
            // reader's buffer before the next HasExited check. The reader is disposed in finally,
            // which closes the redirected stream.
            if (__serviceInstallProcess != null) 
            {
                string line;
                StreamReader reader = __serviceInstallProcess.StandardOutput;
                try 
                {
                    while(!__serviceInstallProcess.HasExited) 
                    {
                        if(reader.Peek() > -1) 
                        {
                            while(reader.Peek() > -1) 
                            {
                                line = reader.ReadLine();
                                LogService.AddEntryToLog(line);
                            }
                        }

                        reader.DiscardBufferedData();
                    }
                }
                finally 
                {
                    if (reader != null) 
                    {
                        reader.Dispose();
                    }
                }
            }
        }
        //**********************************************************************
        //**********************************************************************
        private void RegisterUninstall() 
        {
            // Copies the running setup program into the Utilities folder and writes an Add/Remove
            // Programs entry under the Uninstall key in HKLM. uninstallpath is ApplicationFilePath
            // plus 'Utilities' and a separator, so ApplicationFilePath is expected to end with a
            // separator. The progress step is in finally, so it is taken even when the copy or the
            // registry write throws; that exception still reaches HandleInstall, where the
            // AddRemoveProgramLink bit is already set.
            string uninstallpath = Context.ApplicationFilePath + @"Utilities" + Path.DirectorySeparatorChar;
            RegistryKey machine  = null;

            try 
            {
                UpdateProgressLabel("Adding Add/Remove Programs icon.");
                LogService.AddEntryToLog("Copying setup tool to application directory.");

                //---- Copy the setup tool ----//
                File.Copy(Path.Combine(Application.StartupPath, "cSupportSetup.exe"), uninstallpath + "cSupportSetup.exe", true);
                // FileAttributes.Normal clears read-only and other attributes carried over from
                // the source file, so later overwrites and deletes of this copy are not refused.
                File.SetAttributes(uninstallpath + "cSupportSetup.exe", FileAttributes.Normal);

                LogService.AddEntryToLog("Registering Add/Remove programs link in registry.");
                LogService.AddEntryToLog(@"Adding registry settings in \HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\");

                // create and open the registry key
                machine = Registry.LocalMachine;
                RegistryKey regKey = machine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall");
                
                // if we have the key...
                if (regKey != null)
                {
                    //---- Add some registration settings ----//
                    RegistryKey capsKey = regKey.CreateSubKey(@"c.Support .NET");
                    capsKey.SetValue("DisplayName", "c.Support");
                    capsKey.SetValue("DisplayVersion", Context.TargetVersionNumber);
                    capsKey.SetValue("DisplayIcon", uninstallpath + ",0");
            
                    // Version is <Major Version Number>.<Minor Version Number>.<Build Number>
                    // parse and feed in numbers separately so DWORD is set, not string
                    try
                    {
                        // For a target of the form 1.2.3, firstPeriod is 1, the second period is
                        // at 3, primaryVersion is '1.2', major 1, minor 2 and Version 1.2. A value
                        // with fewer than two periods makes IndexOf return -1 and Substring throw.
                        // The empty catch then skips the version values while the remaining
                        // registry values are still written.
                        int firstPeriod = Context.TargetVersionNumber.IndexOf(".");
                        string primaryVersion = Context.TargetVersionNumber.Substring(0, Context.TargetVersionNumber.IndexOf(".", firstPeriod + 1));
                        int major = Int32.Parse(primaryVersion.Substring(0, firstPeriod));
                        int minor = Int32.Parse(primaryVersion.Substring(firstPeriod + 1));
                        capsKey.SetValue("Version", Double.Parse(primaryVersion));
                        capsKey.SetValue("VersionMajor", major);
                        capsKey.SetValue("VersionMinor", minor);
                    }
                    catch
                    {
                        // we are just adding stuff, if it doesn't work to the registry correctly still allow the install to work
                    }
                    // NoRepair and NoModify are stored as DWORD 1, which leaves only the remove
                    // action for this entry. UninstallString points at Uninstall.exe in the same
                    // Utilities folder as the copied setup program.
                    capsKey.SetValue("NoRepair", 1);
                    capsKey.SetValue("NoModify", 1);
                    capsKey.SetValue("Contact", "FENVOLIA Software Customer Support Department");
                    capsKey.SetValue("Comments", "For more information please contact FENVOLIA Software");
                    capsKey.SetValue("HelpLink", "http://www.vendor.example");
                    capsKey.SetValue("HelpTelephone", "1-555-010-0100");
                    capsKey.SetValue("URLInfoAbout", "http://www.vendor.example");
                    capsKey.SetValue("URLUpdateInfo", "http://www.vendor.example");
                    capsKey.SetValue("InstallDate", DateTime.Now.ToShortDateString());
                    capsKey.SetValue("InstallLocation", Context.ApplicationFilePath);
                    capsKey.SetValue("InstallSourceFile", uninstallpath + "Uninstall.exe");
                    capsKey.SetValue("UninstallString", uninstallpath + "Uninstall.exe");
                    capsKey.SetValue("Publisher", "FENVOLIA Software");

                    capsKey.Close();
                }
            }
            finally 
            {
                if (machine != null)
                {
                    machine.Close();
                }
                
                //---- Increment the progress bar ----//
                IncrementProgressBar(1);
            }
        }
        //**********************************************************************
        /// <summary>
        /// Register event source names.
        /// </summary>
        //**********************************************************************
        private void RegisterEventSources() 
        {
            //---- Check if evnent logs need to be created ----//
            if ((Context.HandleRepClient) || (Context.HandleMobileRepClient) || (Context.HandleUserClient) || (Context.HandleSurveyClient)) 
            {
                //---- Create the FENVOLIA event log ----//
                UpdateProgressLabel("Creating the Application event log.");
                // Registers event sources for the selected web clients and does nothing when none
                // is selected. The two logging-manager sources go into the Application log for any
                // client. Rep, mobile and end-user sources go into one custom log, and survey
                // sources into another. Each custom log is then capped at 1024 KB with
                // OverwriteAsNeeded. HandleInstall turns any exception from here into a warning.
                LogService.AddEntryToLog("Registering the \"FENVOLIA Logging Manager Published Message\" event source.");
                EventLogUtil.CreateEventSource("FENVOLIA Logging Manager Published Message", "Application", "Created the FENVOLIA Logging Manager Published Message event source");

                LogService.AddEntryToLog("Registering the \"FENVOLIA Logging Manager Internal Exception\" event source.");
                EventLogUtil.CreateEventSource("FENVOLIA Logging Manager Internal Exception", "Application", "Created the FENVOLIA Logging Manager Internal Exception event source");

                //---- Check if we need to handle the c.Support event log ----//
                if((Context.HandleRepClient) || (Context.HandleMobileRepClient) || (Context.HandleUserClient)) 
                {
                    UpdateProgressLabel("Creating the cSupport event log.");

                    if (Context.HandleRepClient)
                    {
                        LogService.AddEntryToLog("Registering the \"cSupport Desktop\" event source.");
                        EventLogUtil.CreateEventSource("cSupport Desktop", "cSupport", "Installed the c.Support Desktop");

                        LogService.AddEntryToLog("Registering the \"cSupport Agent Service\" event source.");
                        EventLogUtil.CreateEventSource("cSupport Agent Service", "cSupport", "Created the cSupport Agent Service event source");
                    }

                    if (Context.HandleMobileRepClient)
                    {
                        LogService.AddEntryToLog("Registering the \"cSupport Mobile Desktop\" event source.");
                        EventLogUtil.CreateEventSource("cSupport Mobile Desktop", "cSupport", "Installed the c.Support Mobile Desktop");
                    }

                    if (Context.HandleUserClient)
                    {
                        LogService.AddEntryToLog("Registering the \"cSupport EUD\" event source.");
                        EventLogUtil.CreateEventSource("cSupport EUD", "cSupport", "Installed the c.Support EUD");
                    }

                    // increase event log size to 1 MB (1024KB)
                    // Also set wrap to overwrite as needed per client request
                    // create it so we can check it....
                    EventLog cSupportLog = new EventLog("cSupport");
                    // 1024 KB is a multiple of 64 KB, as EventLog.MaximumKilobytes requires. With
                    // OverwriteAsNeeded, the retention-days argument of ModifyOverflowPolicy is
                    // not used, so the 1 here and the 0 for the second log behave the same.
                    long maxSizeKB = 1024;
                    LogService.AddEntryToLog(string.Format("Setting Maxsize to {0} and Overflow policy to {1} for {2} event log", maxSizeKB.ToString(), OverflowAction.OverwriteAsNeeded.ToString(), "cSupport"));
                    cSupportLog.MaximumKilobytes = maxSizeKB;
                    cSupportLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 1);
                }

                if(Context.HandleSurveyClient) 
                {
                    UpdateProgressLabel("Creating the cSurvey event log.");

                    LogService.AddEntryToLog("Registering the \"cSurvey Client\" event source.");
                    EventLogUtil.CreateEventSource("cSurvey Client", "cSurvey", "Installed the c.Support Survey functionality");

                    LogService.AddEntryToLog("Registering the \"cSurvey Service\" event source.");
                    EventLogUtil.CreateEventSource("cSurvey Service", "cSurvey", "Created the cSurvey Service event source");

                    // increase event log size to 1 MB (1024KB)
                    // Also set wrap to overwrite as needed per client request
                    // create it so we can check it....
                    EventLog cSurveyLog = new EventLog("cSurvey");
                    long maxSizeKB      = 1024;
                    LogService.AddEntryToLog(string.Format("Setting Maxsize to {0} and Overflow policy to {1} for {2} event log", maxSizeKB.ToString(), OverflowAction.OverwriteAsNeeded.ToString(), "cSurvey"));
                    cSurveyLog.MaximumKilobytes = maxSizeKB;
                    cSurveyLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 0);
                }
            }
        }
        //**********************************************************************
        //**********************************************************************
        private bool ExtractEmbeddedResource(string resourceName, string targetFilePath) 
        {
           // Copies an embedded resource of the executing assembly to targetFilePath in chunks of
           // up to 1000 bytes. It counts down from the stream's Length and stops early if Read
           // returns 0; a 2500-byte resource is written as 1000, 1000 and 500. Errors inside the
           // try are logged and reported as false, and both streams are closed in finally. Opening
           // the target file happens before the try, so an error there throws instead.
           Assembly asm      = Assembly.GetExecutingAssembly();
           Stream s          = asm.GetManifestResourceStream(resourceName);
           FileStream output = new FileStream(targetFilePath, FileMode.Create);

            try 
            {
                byte[] dataByte = new byte[1000];
                long contentLength = s.Length;
                int bytesRead = 0;

                while(contentLength > 0) 
                {
                    bytesRead = s.Read(dataByte, 0, dataByte.Length);
                    if(bytesRead == 0)
                    {
                        break;
                    }

                    output.Write(dataByte, 0, bytesRead);
                    contentLength = contentLength - bytesRead;
                }
            }
            catch(Exception err) 
            {
                LogService.AddEntryToLog("An error occurred when extracting the \"" + resourceName + "\" embedded resource." + Environment.NewLine + "Error:" + Environment.NewLine + err.ToString());
                return false;
            } 
            finally 
            {
                if(output != null)
                {
                    output.Close();
                }

                if(s != null)
                {
                    s.Close();
                }
            }

            return true;
        }
        #endregion
    }
}

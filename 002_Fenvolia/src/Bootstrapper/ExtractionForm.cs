/*
 * Checks the machine's prerequisites, unpacks the embedded setup files into a fresh temp folder
 * and starts the extracted Setup.exe with this program's command line. The constructor sizes the
 * progress bar and starts the background worker; DoWork does the checks and extraction and reports
 * one step per extracted file, ProgressChanged advances the bar on the UI thread, and
 * RunWorkerCompleted closes the form and exits. Every failed check returns early, so the
 * completion handler still runs and the application ends without extracting anything.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Security.Principal;
using System.Diagnostics;
using System.Text;
using System.Threading;
using Fenvolia.cSupport.Setup.FrameworkDetection;

namespace Bootstrapper
{
    public partial class ExtractionForm : Form
    {

        #region Members

        private Assembly _executingAssembly;

        #endregion Members

        #region Properties

        /// <summary>
        /// Caches the assembly on first read so later resource lookups reuse it.
        /// </summary>
        public Assembly ExecutingAssembly
        {
            get
            {
                if (_executingAssembly == null)
                {
                    _executingAssembly = Assembly.GetExecutingAssembly();
                }
                return _executingAssembly;
            }
        }

        #endregion Properties

        #region Constructors

        public ExtractionForm()
        {
            InitializeComponent();

            extractionWorker.WorkerReportsProgress = true;
            extractionWorker.WorkerSupportsCancellation = true;

            pBar.Minimum = 0;
            pBar.Step = 1;

            String[] resourceNames = this.ExecutingAssembly.GetManifestResourceNames();
            // The bar's range is the count of every manifest resource name in the assembly.
            pBar.Maximum = resourceNames.Length;

            // run bootstrapper as background task
            extractionWorker.RunWorkerAsync();
        }

        #endregion Constructors

        #region Methods

        private void extractionWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Any other major.minor pair ends the work here; the worker still completes and the
            // application exits.
            if (!(Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor == 2) &&
                !(Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 0) &&
                !(Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1))
            {
                // Windows 2003 = 5.2   Windows 2008 = 6.0   Windows 2008 R2 = 6.1
                MessageBox.Show("The iSupport Installation Wizard only supports Microsoft Windows® Server 2003, 2008 and 2008 R2.", "iSupport Wizard");
                return;
            }
            if (!FrameworkVersionDetection.IsInstalled(FrameworkVersion.Fx35))
            {
                new CustomMessageBox().ShowDialog();
                return;
            }
            if (!FrameworkVersionDetection.IsInstalled(WindowsFoundationLibrary.WCF))
            {
                MessageBox.Show("Windows Communication Foundation is required for this version of iSupport.");
                return;
            }
            if (!FrameworkVersionDetection.IsInstalled(WindowsFoundationLibrary.WF))
            {
                MessageBox.Show("Windows Workflow Foundation is required for this version of iSupport.");
                return;
            }
            // Checked last, so a missing framework is reported before missing rights.
            if (!new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator))
            {
                MessageBox.Show("The iSupport Installation Wizard must be launched by a user with administrator privileges", "iSupport Wizard");
                return;
            }

            String[] resourceNames = this.ExecutingAssembly.GetManifestResourceNames();

            String[] arguments = Environment.GetCommandLineArgs();

            StringBuilder argumentsToPassOn = new StringBuilder();

            foreach (String s in arguments)
            {
                // GetCommandLineArgs puts this program's own path first, and each argument gets a
                // trailing space, so for the arguments "/q" the result is "<this exe path> /q ".
                argumentsToPassOn.Append(s + " ");
            }

            // set up location to place our extracted files
            String tempDir = Path.GetTempPath();

            // A new GUID gives each run its own subfolder under the temp path.
            Guid tempSubDirName = Guid.NewGuid();

            tempDir = Path.Combine(tempDir, tempSubDirName.ToString());

            // create the temp dir
            Directory.CreateDirectory(tempDir);

            //
            // copy this executable to the temp dir
            //
            File.Copy(Application.ExecutablePath, Path.Combine(tempDir, "cSupportSetup.exe"), true);
            // Sets the copy's attributes to Normal, clearing any carried over from the source,
            // such as read-only.
            File.SetAttributes(Path.Combine(tempDir, "cSupportSetup.exe"), FileAttributes.Normal);

            //
            // get ready to launch the Setup wizard
            //
            String setupToLaunch = Path.Combine(tempDir, "Setup.exe");

            foreach (String resourceName in resourceNames)
            {
                if (resourceName.Contains("Bootstrapper.Resources."))
                {
                    (sender as BackgroundWorker).ReportProgress(1);
                    // The prefix is stripped to form the file name, so the resource
                    // "Bootstrapper.Resources.Setup.exe" becomes tempDir\Setup.exe, which is what
                    // setupToLaunch points at.
                    ExtractEmbeddedResource(resourceName, Path.Combine(tempDir, resourceName.Replace("Bootstrapper.Resources.", String.Empty)));
                }
            }

            // If no Setup.exe was extracted, nothing is launched and the bootstrapper simply
            // exits.
            if (File.Exists(setupToLaunch))
            {
                //
                // reset the attributes of the temp directory
                //
                File.SetAttributes(tempDir, FileAttributes.Normal);

                ProcessStartInfo psi = new ProcessStartInfo(setupToLaunch, argumentsToPassOn.ToString());

                psi.WorkingDirectory = tempDir;
                Process p = Process.Start(psi);
                // Close only releases this process handle; the started setup keeps running after
                // the bootstrapper exits.
                p.Close();
            }
        }

        private void extractionWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Each report adds one step, so after three extracted files out of a maximum of five
            // the label reads "Extracting files 3 out of 5".
            pBar.PerformStep();
            lblProgress.Text = String.Format("Extracting files {0} out of {1}", pBar.Value, pBar.Maximum);
        }

        private void extractionWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after DoWork returns by any path, whether a check failed or setup was started.
            Close();
            Application.Exit();
        }

        private void ExtractEmbeddedResource(string resourceName, string filePath)
        {
            Stream resource = this.ExecutingAssembly.GetManifestResourceStream(resourceName);
            if (resource != null)
            {
                // FileMode.Create overwrites any existing file at the target path.
                using (FileStream file = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    int bytesToRead = 256;
                    byte[] buffer = new byte[bytesToRead];

                    // Copies in 256-byte chunks until Read returns 0 at the end of the stream; a
                    // name with no matching resource yields a null stream and no file.
                    int bytesReceived = resource.Read(buffer, 0, bytesToRead);

                    while (bytesReceived > 0)
                    {
                        file.Write(buffer, 0, bytesReceived);
                        bytesReceived = resource.Read(buffer, 0, bytesToRead);
                    }
                    resource.Close();
                    file.Close();
                }
            }
        }

        #endregion Methods


    }
}

/*
 * Shows a wizard screen during new installs and upgrades when the license in the wizard context is
 * not valid, explains the problem, and lets the user request a new license from a remote installer
 * service. Three panels (info, input form, progress) share the same area, and the one last brought
 * to front with BringToFront is what the user sees. Activate sets up the info view, OnNext
 * switches to the input form and turns on field validation, and the request button validates the
 * fields, shows the progress panel and starts a background worker. The worker calls the service
 * off the UI thread and passes a RequestResult to the completion handler, which writes the license
 * file, revalidates it and sets the buttons and messages from Context.LicenseState.
 */
#region Using Directives
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.ComponentModel;
using System.Reflection;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Net.Security;

using Fenvolia.Exceptions;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using System.Resources;
using System.Xml.XPath;
using Fenvolia.cSupport.Web.Licensing;
using Fenvolia.cSupport.Setup;
using Fenvolia.cSupport.Setup.CSupportInstallerService;
#endregion

namespace Fenvolia.cSupport.Setup.WizardScreenControls
{
    /// <summary>
    /// This class is used to display a license is not valid.
    /// </summary>
    public class LicenseErrorScreen : WizardScreen
    {
        #region Class Variable declarations
        /// <summary>
        /// Returned by DefaultButton and reassigned as the screen changes state: btnNext, btnBack
        /// or the request button. It is null while the request is running.
        /// </summary>
        private Button _defaultButton;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The input, progress and info panels overlap, so the view shown depends only on which one
        /// was brought to front last.
        /// </summary>
        private System.Windows.Forms.Panel uxPanel_Input;
        private System.Windows.Forms.TextBox uxTextBox_FirstName;
        private System.Windows.Forms.Label uxLabel_LastName;
        private System.Windows.Forms.TextBox uxTextBox_LastName;
        private System.Windows.Forms.Label uxLabel_Email;
        private System.Windows.Forms.Label uxLabel_FirstName;
        private System.Windows.Forms.TextBox uxTextBox_PhoneNumber;
        private System.Windows.Forms.TextBox uxTextBox_Email;
        private System.Windows.Forms.ErrorProvider uxErrorProvider;
        private System.Windows.Forms.Panel uxPanel_Progress;
        private System.Windows.Forms.Label uxLabel_Progress;
        private System.Windows.Forms.PictureBox uxPictureBox_Progress;
        /// <summary>
        /// DoWork runs the service call and RunWorkerCompleted updates the screen. Both handlers
        /// are wired in InitializeComponent.
        /// </summary>
        private System.ComponentModel.BackgroundWorker uxBackGroundWorker_RequestLicense;
        private System.Windows.Forms.Panel uxPanel_Info;
        private System.Windows.Forms.Label uxLabel_InfoMessage;
        private System.Windows.Forms.Label uxLabel_InfoHeader;
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// Stands in for btnNext while the input form is showing; InitializeComponent labels it
        /// "&amp;Next &gt;".
        /// </summary>
        public System.Windows.Forms.Button uxButton_RequestLicense;
        /// <summary>
        /// Its links are rebuilt in Activate from resource strings; each link's LinkData holds the
        /// URL or email text that LinkClicked acts on.
        /// </summary>
        private System.Windows.Forms.LinkLabel uxLabel_ContactInfo;
        private TextBox uxTextBox_SerialNumber;
        private Label uxLabel_SerialNumber;
        private TextBox uxTextBox_CompanyName;
        private Label uxLabel_CompanyName;
        private Label uxLabel_PhoneNumber;
        private Label uxLabel_Instructions;
        #endregion
        /// <summary>
        /// Default constructor
        /// </summary>
        public LicenseErrorScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The default button for the specific WizardScreen
        /// </summary>
        public override Button DefaultButton
        {
            get { return _defaultButton; }
        }
        /// <summary>
        /// This function is used to determine if this screen should be displayed.
        /// </summary>
        public override bool Display
        {
            get
            {
                // Most members start with this same entry trace of the time, declaring type and
                // method name.
                Trace.WriteLine(string.Format(
                    "{0} - Entering {1}.{2}"
                    , DateTime.Now.ToString()
                    , MethodBase.GetCurrentMethod().DeclaringType
                    , MethodBase.GetCurrentMethod().Name));

                // The screen shows only for NewInstall or Upgrade and only when the state is
                // anything but Valid. For example, an Upgrade with OldLicense shows it, while a
                // Valid license skips it for either setup type.
                return (
                    (Context.SetupType == SetupType.NewInstall
                    || Context.SetupType == SetupType.Upgrade)
                    && !(Context.LicenseState == LicenseStates.Valid));
            }
        }
        /// <summary>
        /// This function is used to set the initial state of the wizard screen bases
        /// on variables and data in the wizard context.
        /// </summary>
        public override void Activate()
        {
            Trace.WriteLine(string.Format(
                "{0} - Entering {1}.{2}"
                , DateTime.Now.ToString()
                , MethodBase.GetCurrentMethod().DeclaringType
                , MethodBase.GetCurrentMethod().Name));

            // Resets to the info view on every entry, because an earlier visit may have left the
            // input or progress panel in front with validation on.
            btnBack.Visible = true;
            btnCancel.Visible = true;
            uxLabel_ContactInfo.Visible = false;
            uxButton_RequestLicense.Visible = false;

            // Validation is off so the required fields hidden behind the info panel cannot cancel
            // focus moves or block Back.
            ToggleValidation(false);
            ToggleControlBox(true);
            uxPanel_Info.BringToFront();
            btnNext.Visible = true;
            btnNext.BringToFront();
            _defaultButton = btnNext;
            btnNext.Focus();

            // An Invalid license offers no request path: Next is hidden, so the user can only go
            // Back or Cancel, and the contact info is shown. OldLicense and ExpiredMaint keep
            // Next, which OnNext turns into the request form. Any other state leaves the header
            // and message text unchanged.
            if (Context.LicenseState == LicenseStates.Invalid)
            {
                uxLabel_ContactInfo.Visible = true;
                btnNext.Visible = false;
                _defaultButton = btnBack;
                btnBack.Focus();
               
                uxLabel_InfoHeader.Text = rm.GetString("LicenseErrorScreen_InfoInvalidLicenseHeader");
                uxLabel_InfoMessage.Text = rm.GetString("LicenseErrorScreen_InfoInvalidLicenseMessage");
            }
            else if (Context.LicenseState == LicenseStates.OldLicense)
            {
                uxLabel_InfoHeader.Text = rm.GetString("LicenseErrorScreen_InfoRequestNewLicenseHeader");
                uxLabel_InfoMessage.Text = rm.GetString("LicenseErrorScreen_InfoOldLicenseMessage"); ;
            }
            else if (Context.LicenseState == LicenseStates.ExpiredMaint)
            {
                uxLabel_InfoHeader.Text = rm.GetString("LicenseErrorScreen_InfoRequestNewLicenseHeader");
                uxLabel_InfoMessage.Text = rm.GetString("LicenseErrorScreen_InfoExpiredMaintenanceMessage"); ;
            }

            string supportUrl = null;
            string supportEmail = null;
            // An asset-management license type selects a separate set of contact resource strings
            // for the URL, email and label text.
            if (Context.LicenseType == Web.Licensing.LicenseManager.LicenseTypes.AssetManagement)
            {
                supportUrl = rm.GetString("Wizard_iSupportAssetOnlyContactUrl");
                supportEmail = rm.GetString("Wizard_iSupportAssetOnlyContactEmail");
                uxLabel_ContactInfo.Text = rm.GetString("Wizard_iSupportAssetOnlyContactInfo");
            }
            else
            {
                supportUrl = rm.GetString("Wizard_iSupportContactUrl");
                supportEmail = rm.GetString("Wizard_iSupportContactEmail");
                uxLabel_ContactInfo.Text = rm.GetString("Wizard_iSupportContactInfo");
            }

            // Links are cleared first because Activate can run more than once and would otherwise
            // keep links from earlier visits. Each link starts where IndexOf finds the URL or
            // email in the label text and spans its length; for example, a 30-character URL found
            // at index 40 covers characters 40 to 69.
            uxLabel_ContactInfo.Links.Clear();
            uxLabel_ContactInfo.Links.Add(uxLabel_ContactInfo.Text.IndexOf(supportUrl), supportUrl.Length, supportUrl);
            uxLabel_ContactInfo.Links.Add(uxLabel_ContactInfo.Text.IndexOf(supportEmail), supportEmail.Length, supportEmail);

            lblScreenTitle.Text = rm.GetString("LicenseErrorScreen_ScreenTitle");
            lblScreenBriefDescrip.Text = rm.GetString("LicenseErrorScreen_ScreenBriefDescription");
            uxLabel_Instructions.Text = rm.GetString("LicenseErrorScreen_ContactInfoInstructions");
            uxLabel_Progress.Text = rm.GetString("LicenseErrorScreen_ProgressMessage");

            // Shown read-only; the same context value is parsed as a Guid in DoWork.
            uxTextBox_SerialNumber.Text = Context.SerialNumber;

            // The name is cut to its first 50 characters, matching the text box's MaxLength of 50,
            // which does not limit text assigned in code; a 60-character name shows only its first
            // 50. With no name, both the label and the box are hidden.
            if (!string.IsNullOrEmpty(Context.OrganizationName))
            {
                if (Context.OrganizationName.Length <= 50)
                {
                    uxTextBox_CompanyName.Text = Context.OrganizationName;
                }
                else
                {
                    uxTextBox_CompanyName.Text = Context.OrganizationName.Substring(0, 50);
                }
            }
            else
            {
                uxLabel_CompanyName.Visible = false;
                uxTextBox_CompanyName.Visible = false;
            }
        }
        /// <summary>
        /// This function is the event handler for the back button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnBack(object sender, EventArgs e)
        {
            Trace.WriteLine(string.Format(
                        "{0} - Entering {1}.{2}"
                        , DateTime.Now.ToString()
                        , MethodBase.GetCurrentMethod().DeclaringType
                        , MethodBase.GetCurrentMethod().Name));

            // Validation is turned off before leaving so the required-field handlers cannot cancel
            // the focus change (btnBack itself has CausesValidation false). Cancel was hidden by
            // OnNext and is shown again here.
            ToggleValidation(false);
            ToggleControlBox(true);
            btnCancel.Visible = true;

            base.OnBack(sender, e);
        }
        /// <summary>
        /// This function is the event handler for the next button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnNext(object sender, EventArgs e)
        {
            Trace.WriteLine(string.Format(
                        "{0} - Entering {1}.{2}"
                        , DateTime.Now.ToString()
                        , MethodBase.GetCurrentMethod().DeclaringType
                        , MethodBase.GetCurrentMethod().Name));

            // The state becomes Valid only after a successful request, so Next advances the wizard
            // then. Otherwise Next switches this screen to the input form instead of leaving it.
            if (Context.LicenseState == LicenseStates.Valid)
            {
                base.OnNext(sender, e);
            }
            else
            {
                // Cancel and Next are hidden while the form is up; the request button takes Next's
                // place and becomes the default.
                btnBack.Visible = true;
                btnCancel.Visible = false;
                btnNext.Visible = false;

                uxButton_RequestLicense.Visible = true;
                uxButton_RequestLicense.BringToFront();
                _defaultButton = uxButton_RequestLicense;

                // The header panel is raised and then the input panel, so both sit above the info
                // panel, which covers the whole 502 by 312 area from the top left, header region
                // included.
                pnlScreenHeader.BringToFront();
                uxPanel_Input.BringToFront();
                uxTextBox_FirstName.Focus();

                // Turns on the Validating handlers of the four fields now that they are visible;
                // the control box is turned off while the form is shown.
                ToggleValidation(true);
                ToggleControlBox(false);
            }
        }
        /// <summary>
        /// This function is the event hanlder for the GetNewLicenese button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxButton_RequestLicense_Click(object sender, EventArgs e)
        {
            Trace.WriteLine(string.Format(
                                    "{0} - Entering {1}.{2}"
                                    , DateTime.Now.ToString()
                                    , MethodBase.GetCurrentMethod().DeclaringType
                                    , MethodBase.GetCurrentMethod().Name));

            // ValidateChildren with Selectable runs the Validating handlers of the selectable
            // child controls. If any handler sets Cancel, it returns false, the error provider
            // icons stay visible, and nothing is sent.
            if (!this.ValidateChildren(ValidationConstraints.Selectable))
            {
                Trace.WriteLine("Input not valid.");
                return;
            }
            
            // With Back and the request button hidden, and Cancel and Next already hidden by
            // OnNext, no wizard button is visible during the call. RunWorkerCompleted shows Back
            // and Cancel again. Hiding the request button also keeps RunWorkerAsync from being
            // called while the worker is busy, which would throw.
            btnBack.Visible = false;
            uxButton_RequestLicense.Visible = false;
            _defaultButton = null;
            uxPanel_Progress.BringToFront();
            ToggleValidation(false);
            uxBackGroundWorker_RequestLicense.RunWorkerAsync();
        }

        void uxBackGroundWorker_RequestLicense_DoWork(object sender, DoWorkEventArgs e)
        {
            Trace.WriteLine(string.Format(
                                    "{0} - Entering {1}.{2}"
                                    , DateTime.Now.ToString()
                                    , MethodBase.GetCurrentMethod().DeclaringType
                                    , MethodBase.GetCurrentMethod().Name));

            // Every outcome of the service call, including exceptions caught below, is packed into
            // one RequestResult and handed over through e.Result, so service failures arrive as
            // result.Exception rather than through e.Error.
            RequestResult result = new RequestResult();

            try
            {
                GetLicenseRequest request = new GetLicenseRequest();
                // Values are trimmed to match the validators, which treat whitespace-only input as
                // empty.
                request.FirstName = uxTextBox_FirstName.Text.Trim();
                request.LastName = uxTextBox_LastName.Text.Trim();
                request.EmailAddress = uxTextBox_Email.Text.Trim();
                request.PhoneNumber = uxTextBox_PhoneNumber.Text.Trim();
                // The Guid constructor throws if the serial number is null or not in GUID format;
                // the catch below then reports this like a service failure.
                request.SerialNumber = new Guid(Context.SerialNumber);

                // The client is disposed by the using block after a single GetNewLicense call.
                using (CSupportInstallerServiceClient installerService = new CSupportInstallerServiceClient())
                {
                    Trace.WriteLine("Sending new license request to FENVOLIA.");
                    GetLicenseResponse response = installerService.GetNewLicense(request);

                    result.LicenseFileText = response.LicenseFileText;
                    result.ErrorMessage = response.ErrorMessage;
                    result.EmailSent = response.EmailSent;
                }
            }
            catch (Exception ex)
            {
                result.Exception = ex;
                Trace.WriteLine(ExceptionManager.BuildMessage(ex));
            }

            e.Result = result;
        }

        void uxBackGroundWorker_RequestLicense_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Trace.WriteLine(string.Format(
                                    "{0} - Entering {1}.{2}"
                                    , DateTime.Now.ToString()
                                    , MethodBase.GetCurrentMethod().DeclaringType
                                    , MethodBase.GetCurrentMethod().Name));

            // The handler starts from the failure layout, with contact info shown and Back as
            // default; only the Valid branch below changes this.
            uxLabel_ContactInfo.Visible = true;
            _defaultButton = btnBack;
            btnBack.Focus();

            RequestResult result = (RequestResult)e.Result;

            // There are three outcomes: an exception, a response with no license text (with any
            // service error only traced), or license text to install.
            if (result.Exception != null)
            {
                uxLabel_InfoHeader.Text = rm.GetString("LicenseErrorScreen_InfoRequestErrorHeader");
                uxLabel_InfoMessage.Text = rm.GetString("LicenseErrorScreen_InfoRequestErrorMessage");
                Trace.WriteLine(ExceptionManager.BuildMessage(result.Exception));
            }
            else
            {
                string message = "An unexpected error occured.";

                if (string.IsNullOrEmpty(result.LicenseFileText))
                {
                    if (!string.IsNullOrEmpty(result.ErrorMessage))
                    {
                        Trace.WriteLine("The Following error was returned from the service: " + result.ErrorMessage);
                    }

                    uxLabel_InfoHeader.Text = rm.GetString("LicenseErrorScreen_InfoRequestErrorHeader");
                    uxLabel_InfoMessage.Text = rm.GetString("LicenseErrorScreen_InfoRequestErrorMessage");
                }
                else
                {
                    // The license is written as license.lic in the application's startup folder,
                    // and any existing file there is deleted first.
                    String licenseFileName = Path.Combine(Application.StartupPath, "license.lic");
                    Trace.WriteLine("Writting license file to local path : " + licenseFileName);

                    try
                    {
                        FileInfo licenseFile = new FileInfo(licenseFileName);

                        if (licenseFile.Exists)
                        {
                            Trace.WriteLine("Deleting current license file");
                            licenseFile.Delete();
                        }

                        using (StreamWriter licenseStream = licenseFile.CreateText())
                        {
                            licenseStream.Write(result.LicenseFileText);
                            licenseStream.Flush();
                            licenseStream.Close();
                        }

                        // Success is decided afterwards by reading Context.LicenseState. If
                        // writing or validating throws, the exception is only traced, and the
                        // outcome then depends on whatever state the context already holds.
                        SetupUtility.ValidateLicenseFile(Context);
                        Context.LicenseFilePath = licenseFileName;
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ExceptionManager.BuildMessage(ex));
                    }

                    // On success, Next is shown and made the default, and the contact info is
                    // hidden. The message text depends on whether the service reported that it
                    // sent an email.
                    if (Context.LicenseState == LicenseStates.Valid)
                    {
                        Trace.WriteLine("Valid License Recived");

                        Context.LicenseFilePath = licenseFileName;
                        uxLabel_ContactInfo.Visible = false;
                        btnNext.Visible = true;
                        _defaultButton = btnNext;
                        btnNext.Focus();

                        uxLabel_InfoHeader.Text = rm.GetString("LicenseErrorScreen_InfoLicenseRecivedHeader");
                        if (result.EmailSent)
                        {
                            uxLabel_InfoMessage.Text = rm.GetString("LicenseErrorScreen_InfoLicenseRecivedMessage");
                        }
                        else
                        {
                            uxLabel_InfoMessage.Text = rm.GetString("LicenseErrorScreen_InfoLicenseRecivedNoEmailMessage");
                        }
                    }
                    else
                    {
                        uxLabel_InfoHeader.Text = rm.GetString("LicenseErrorScreen_InfoRequestErrorHeader");
                        // The error resource is used as a format string, with message filling its
                        // placeholder.
                        uxLabel_InfoMessage.Text = string.Format( rm.GetString("LicenseErrorScreen_InfoRequestErrorMessage"), message);
                    }
                }
            }

            // Every path ends on the info panel with the control box, Back and Cancel restored.
            uxPanel_Info.BringToFront();
            ToggleControlBox(true);
            btnBack.Visible = true;
            btnCancel.Visible = true;
        }

        private void uxLabel_ContactInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // LinkData was set in Activate to either the support URL or the support email string.
            string linkData = e.Link.LinkData as string;

            try
            {
                // Text starting with "http" is opened through the shell as a web address. Anything
                // else is treated as an email address and opened as a mailto URI with a subject
                // line filled in.
                if (linkData.StartsWith("http"))
                {
                    Process.Start(linkData);
                }
                else
                {
                    Process.Start("mailTo:" + linkData + "?subject=<Enter%20your%20company%20name%20here>");
                }
            }
            catch (Exception ex)
            {
                // A failure is traced, and the same prefix test chooses which message box to show.
                Trace.WriteLine(ExceptionManager.BuildMessage(ex));
                if (linkData.StartsWith("http"))
                {
                    MessageBox.Show("Unable to open link.");
                }
                else
                {
                    MessageBox.Show("Unable to open email client.");
                }
            }
        }
        private void uxTextBox_FirstName_Validating(object sender, CancelEventArgs e)
        {
            Trace.WriteLine(string.Format(
                                    "{0} - Entering {1}.{2}"
                                    , DateTime.Now.ToString()
                                    , MethodBase.GetCurrentMethod().DeclaringType
                                    , MethodBase.GetCurrentMethod().Name));

            // Whitespace-only input counts as empty. Setting Cancel keeps focus in the box and
            // makes ValidateChildren fail, and setting the error to an empty string removes the
            // provider's icon.
            if (uxTextBox_FirstName.Text.Trim().Length == 0)
            {
                uxErrorProvider.SetError(uxTextBox_FirstName, "First Name is required");
                e.Cancel = true;
            }
            else
            {
                uxErrorProvider.SetError(uxTextBox_FirstName, string.Empty);
            }
        }

        private void uxTextBox_LastName_Validating(object sender, CancelEventArgs e)
        {
            Trace.WriteLine(string.Format(
                                    "{0} - Entering {1}.{2}"
                                    , DateTime.Now.ToString()
                                    , MethodBase.GetCurrentMethod().DeclaringType
                                    , MethodBase.GetCurrentMethod().Name));

            if (uxTextBox_LastName.Text.Trim().Length == 0)
            {
                uxErrorProvider.SetError(uxTextBox_LastName, "Last Name is required");
                e.Cancel = true;
            }
            else
            {
                uxErrorProvider.SetError(uxTextBox_LastName, string.Empty);
            }
        }

        private void uxTextBox_Email_Validating(object sender, CancelEventArgs e)
        {
            Trace.WriteLine(string.Format(
                                    "{0} - Entering {1}.{2}"
                                    , DateTime.Now.ToString()
                                    , MethodBase.GetCurrentMethod().DeclaringType
                                    , MethodBase.GetCurrentMethod().Name));

            // The empty check runs first, so a blank email gets the "required" message and not the
            // format one.
            if (uxTextBox_Email.Text.Trim().Length == 0)
            {
                uxErrorProvider.SetError(uxTextBox_Email, "Email Address is required");
                e.Cancel = true;
            }
            else if (!IsValidEmail(uxTextBox_Email.Text.Trim()))
            {
                uxErrorProvider.SetError(uxTextBox_Email, "Email Address must be a valid e-mail address format.");
                e.Cancel = true;
            }
            else
            {
                uxErrorProvider.SetError(uxTextBox_Email, string.Empty);
            }
        }

        private bool IsValidEmail(string strIn)
        {
            Trace.WriteLine(string.Format(
                                    "{0} - Entering {1}.{2}"
                                    , DateTime.Now.ToString()
                                    , MethodBase.GetCurrentMethod().DeclaringType
                                    , MethodBase.GetCurrentMethod().Name));

            return Regex.IsMatch(strIn, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
        }

        private void uxTextBox_PhoneNumber_Validating(object sender, CancelEventArgs e)
        {
            Trace.WriteLine(string.Format(
                                    "{0} - Entering {1}.{2}"
                                    , DateTime.Now.ToString()
                                    , MethodBase.GetCurrentMethod().DeclaringType
                                    , MethodBase.GetCurrentMethod().Name));

            // The phone number only has to be non-blank; its format is not checked.
            if (uxTextBox_PhoneNumber.Text.Trim().Length == 0)
            {
                uxErrorProvider.SetError(uxTextBox_PhoneNumber, "Phone Number is required");
                e.Cancel = true;
            }
            else 
            {
                uxErrorProvider.SetError(uxTextBox_PhoneNumber, string.Empty);
            }
        }

        private void ToggleValidation(bool enable)
        {
                    Trace.WriteLine(string.Format(
                                    "{0} - Entering {1}.{2}"
                                    , DateTime.Now.ToString()
                                    , MethodBase.GetCurrentMethod().DeclaringType
                                    , MethodBase.GetCurrentMethod().Name));

            // WinForms uses CausesValidation to decide whether focus moving to one of these boxes
            // raises Validating, so turning it off stops the required-field handlers from holding
            // focus while the form is hidden.
            uxTextBox_FirstName.CausesValidation = enable;
            uxTextBox_LastName.CausesValidation = enable;
            uxTextBox_Email.CausesValidation = enable;
            uxTextBox_PhoneNumber.CausesValidation = enable;
        }

        #region Wizard Generated Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the error provider created in InitializeComponent, so disposing it
            // releases that provider.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseErrorScreen));
            this.uxPanel_Input = new System.Windows.Forms.Panel();
            this.uxTextBox_SerialNumber = new System.Windows.Forms.TextBox();
            this.uxLabel_SerialNumber = new System.Windows.Forms.Label();
            this.uxTextBox_CompanyName = new System.Windows.Forms.TextBox();
            this.uxLabel_CompanyName = new System.Windows.Forms.Label();
            this.uxTextBox_LastName = new System.Windows.Forms.TextBox();
            this.uxTextBox_PhoneNumber = new System.Windows.Forms.TextBox();
            this.uxTextBox_Email = new System.Windows.Forms.TextBox();
            this.uxTextBox_FirstName = new System.Windows.Forms.TextBox();
            this.uxLabel_LastName = new System.Windows.Forms.Label();
            this.uxLabel_PhoneNumber = new System.Windows.Forms.Label();
            this.uxLabel_Email = new System.Windows.Forms.Label();
            this.uxLabel_FirstName = new System.Windows.Forms.Label();
            this.uxLabel_Instructions = new System.Windows.Forms.Label();
            this.uxErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.uxPanel_Progress = new System.Windows.Forms.Panel();
            this.uxPictureBox_Progress = new System.Windows.Forms.PictureBox();
            this.uxLabel_Progress = new System.Windows.Forms.Label();
            this.uxBackGroundWorker_RequestLicense = new System.ComponentModel.BackgroundWorker();
            this.uxPanel_Info = new System.Windows.Forms.Panel();
            this.uxLabel_ContactInfo = new System.Windows.Forms.LinkLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.uxLabel_InfoMessage = new System.Windows.Forms.Label();
            this.uxLabel_InfoHeader = new System.Windows.Forms.Label();
            this.uxButton_RequestLicense = new System.Windows.Forms.Button();
            this.pnlScreenHeader.SuspendLayout();
            this.uxPanel_Input.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxErrorProvider)).BeginInit();
            this.uxPanel_Progress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxPictureBox_Progress)).BeginInit();
            this.uxPanel_Info.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblScreenTitle
            // 
            this.lblScreenTitle.Size = new System.Drawing.Size(480, 16);
            // 
            // btnBack
            // 
            this.btnBack.CausesValidation = false;
            this.btnBack.TabIndex = 99;
            // 
            // uxPanel_Input
            // 
            this.uxPanel_Input.Controls.Add(this.uxTextBox_SerialNumber);
            this.uxPanel_Input.Controls.Add(this.uxLabel_SerialNumber);
            this.uxPanel_Input.Controls.Add(this.uxTextBox_CompanyName);
            this.uxPanel_Input.Controls.Add(this.uxLabel_CompanyName);
            this.uxPanel_Input.Controls.Add(this.uxTextBox_LastName);
            this.uxPanel_Input.Controls.Add(this.uxTextBox_PhoneNumber);
            this.uxPanel_Input.Controls.Add(this.uxTextBox_Email);
            this.uxPanel_Input.Controls.Add(this.uxTextBox_FirstName);
            this.uxPanel_Input.Controls.Add(this.uxLabel_LastName);
            this.uxPanel_Input.Controls.Add(this.uxLabel_PhoneNumber);
            this.uxPanel_Input.Controls.Add(this.uxLabel_Email);
            this.uxPanel_Input.Controls.Add(this.uxLabel_FirstName);
            this.uxPanel_Input.Controls.Add(this.uxLabel_Instructions);
            this.uxPanel_Input.Location = new System.Drawing.Point(0, 59);
            this.uxPanel_Input.Name = "uxPanel_Input";
            this.uxPanel_Input.Size = new System.Drawing.Size(502, 253);
            this.uxPanel_Input.TabIndex = 0;
            // 
            // uxTextBox_SerialNumber
            // 
            this.uxTextBox_SerialNumber.Location = new System.Drawing.Point(24, 214);
            this.uxTextBox_SerialNumber.MaxLength = 50;
            this.uxTextBox_SerialNumber.Name = "uxTextBox_SerialNumber";
            this.uxTextBox_SerialNumber.ReadOnly = true;
            this.uxTextBox_SerialNumber.Size = new System.Drawing.Size(214, 20);
            this.uxTextBox_SerialNumber.TabIndex = 12;
            // 
            // uxLabel_SerialNumber
            // 
            this.uxLabel_SerialNumber.AutoSize = true;
            this.uxLabel_SerialNumber.Location = new System.Drawing.Point(21, 198);
            this.uxLabel_SerialNumber.Name = "uxLabel_SerialNumber";
            this.uxLabel_SerialNumber.Size = new System.Drawing.Size(73, 13);
            this.uxLabel_SerialNumber.TabIndex = 13;
            this.uxLabel_SerialNumber.Text = "Serial Number";
            // 
            // uxTextBox_CompanyName
            // 
            this.uxTextBox_CompanyName.Location = new System.Drawing.Point(262, 214);
            this.uxTextBox_CompanyName.MaxLength = 50;
            this.uxTextBox_CompanyName.Name = "uxTextBox_CompanyName";
            this.uxTextBox_CompanyName.ReadOnly = true;
            this.uxTextBox_CompanyName.Size = new System.Drawing.Size(214, 20);
            this.uxTextBox_CompanyName.TabIndex = 4;
            // 
            // uxLabel_CompanyName
            // 
            this.uxLabel_CompanyName.AutoSize = true;
            this.uxLabel_CompanyName.Location = new System.Drawing.Point(259, 198);
            this.uxLabel_CompanyName.Name = "uxLabel_CompanyName";
            this.uxLabel_CompanyName.Size = new System.Drawing.Size(82, 13);
            this.uxLabel_CompanyName.TabIndex = 11;
            this.uxLabel_CompanyName.Text = "Company Name";
            // 
            // uxTextBox_LastName
            // 
            this.uxTextBox_LastName.Location = new System.Drawing.Point(262, 124);
            this.uxTextBox_LastName.MaxLength = 50;
            this.uxTextBox_LastName.Name = "uxTextBox_LastName";
            this.uxTextBox_LastName.Size = new System.Drawing.Size(214, 20);
            this.uxTextBox_LastName.TabIndex = 1;
            this.uxTextBox_LastName.Validating += new System.ComponentModel.CancelEventHandler(this.uxTextBox_LastName_Validating);
            // 
            // uxTextBox_PhoneNumber
            // 
            this.uxTextBox_PhoneNumber.Location = new System.Drawing.Point(263, 167);
            this.uxTextBox_PhoneNumber.MaxLength = 50;
            this.uxTextBox_PhoneNumber.Name = "uxTextBox_PhoneNumber";
            this.uxTextBox_PhoneNumber.Size = new System.Drawing.Size(214, 20);
            this.uxTextBox_PhoneNumber.TabIndex = 3;
            this.uxTextBox_PhoneNumber.Validating += new System.ComponentModel.CancelEventHandler(this.uxTextBox_PhoneNumber_Validating);
            // 
            // uxTextBox_Email
            // 
            this.uxTextBox_Email.Location = new System.Drawing.Point(24, 167);
            this.uxTextBox_Email.MaxLength = 50;
            this.uxTextBox_Email.Name = "uxTextBox_Email";
            this.uxTextBox_Email.Size = new System.Drawing.Size(214, 20);
            this.uxTextBox_Email.TabIndex = 2;
            this.uxTextBox_Email.Validating += new System.ComponentModel.CancelEventHandler(this.uxTextBox_Email_Validating);
            // 
            // uxTextBox_FirstName
            // 
            this.uxTextBox_FirstName.Location = new System.Drawing.Point(24, 124);
            this.uxTextBox_FirstName.MaxLength = 50;
            this.uxTextBox_FirstName.Name = "uxTextBox_FirstName";
            this.uxTextBox_FirstName.Size = new System.Drawing.Size(214, 20);
            this.uxTextBox_FirstName.TabIndex = 0;
            this.uxTextBox_FirstName.Validating += new System.ComponentModel.CancelEventHandler(this.uxTextBox_FirstName_Validating);
            // 
            // uxLabel_LastName
            // 
            this.uxLabel_LastName.AutoSize = true;
            this.uxLabel_LastName.Location = new System.Drawing.Point(260, 108);
            this.uxLabel_LastName.Name = "uxLabel_LastName";
            this.uxLabel_LastName.Size = new System.Drawing.Size(58, 13);
            this.uxLabel_LastName.TabIndex = 9;
            this.uxLabel_LastName.Text = "Last Name";
            // 
            // uxLabel_PhoneNumber
            // 
            this.uxLabel_PhoneNumber.AutoSize = true;
            this.uxLabel_PhoneNumber.Location = new System.Drawing.Point(260, 151);
            this.uxLabel_PhoneNumber.Name = "uxLabel_PhoneNumber";
            this.uxLabel_PhoneNumber.Size = new System.Drawing.Size(78, 13);
            this.uxLabel_PhoneNumber.TabIndex = 7;
            this.uxLabel_PhoneNumber.Text = "Phone Number";
            // 
            // uxLabel_Email
            // 
            this.uxLabel_Email.AutoSize = true;
            this.uxLabel_Email.Location = new System.Drawing.Point(21, 151);
            this.uxLabel_Email.Name = "uxLabel_Email";
            this.uxLabel_Email.Size = new System.Drawing.Size(73, 13);
            this.uxLabel_Email.TabIndex = 6;
            this.uxLabel_Email.Text = "Email Address";
            // 
            // uxLabel_FirstName
            // 
            this.uxLabel_FirstName.AutoSize = true;
            this.uxLabel_FirstName.Location = new System.Drawing.Point(21, 108);
            this.uxLabel_FirstName.Name = "uxLabel_FirstName";
            this.uxLabel_FirstName.Size = new System.Drawing.Size(57, 13);
            this.uxLabel_FirstName.TabIndex = 2;
            this.uxLabel_FirstName.Text = "First Name";
            // 
            // uxLabel_Instructions
            // 
            this.uxLabel_Instructions.Location = new System.Drawing.Point(21, 12);
            this.uxLabel_Instructions.Name = "uxLabel_Instructions";
            this.uxLabel_Instructions.Size = new System.Drawing.Size(456, 90);
            this.uxLabel_Instructions.TabIndex = 14;
            // 
            // uxErrorProvider
            // 
            this.uxErrorProvider.ContainerControl = this;
            // 
            // uxPanel_Progress
            // 
            this.uxPanel_Progress.Controls.Add(this.uxPictureBox_Progress);
            this.uxPanel_Progress.Controls.Add(this.uxLabel_Progress);
            this.uxPanel_Progress.Location = new System.Drawing.Point(0, 59);
            this.uxPanel_Progress.Name = "uxPanel_Progress";
            this.uxPanel_Progress.Size = new System.Drawing.Size(502, 253);
            this.uxPanel_Progress.TabIndex = 20;
            // 
            // uxPictureBox_Progress
            // 
            this.uxPictureBox_Progress.Image = ((System.Drawing.Image)(resources.GetObject("uxPictureBox_Progress.Image")));
            this.uxPictureBox_Progress.Location = new System.Drawing.Point(218, 93);
            this.uxPictureBox_Progress.Name = "uxPictureBox_Progress";
            this.uxPictureBox_Progress.Size = new System.Drawing.Size(61, 63);
            this.uxPictureBox_Progress.TabIndex = 2;
            this.uxPictureBox_Progress.TabStop = false;
            // 
            // uxLabel_Progress
            // 
            this.uxLabel_Progress.AutoSize = true;
            this.uxLabel_Progress.Location = new System.Drawing.Point(142, 66);
            this.uxLabel_Progress.Name = "uxLabel_Progress";
            this.uxLabel_Progress.Size = new System.Drawing.Size(219, 13);
            this.uxLabel_Progress.TabIndex = 1;
            this.uxLabel_Progress.Text = "Requesting New License from FENVOLIA Software";
            // 
            // uxBackGroundWorker_RequestLicense
            // 
            this.uxBackGroundWorker_RequestLicense.DoWork += new System.ComponentModel.DoWorkEventHandler(this.uxBackGroundWorker_RequestLicense_DoWork);
            this.uxBackGroundWorker_RequestLicense.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.uxBackGroundWorker_RequestLicense_RunWorkerCompleted);
            // 
            // uxPanel_Info
            // 
            this.uxPanel_Info.BackColor = System.Drawing.SystemColors.Window;
            this.uxPanel_Info.Controls.Add(this.uxLabel_ContactInfo);
            this.uxPanel_Info.Controls.Add(this.pictureBox1);
            this.uxPanel_Info.Controls.Add(this.uxLabel_InfoMessage);
            this.uxPanel_Info.Controls.Add(this.uxLabel_InfoHeader);
            this.uxPanel_Info.Location = new System.Drawing.Point(0, 0);
            this.uxPanel_Info.Name = "uxPanel_Info";
            this.uxPanel_Info.Size = new System.Drawing.Size(502, 312);
            this.uxPanel_Info.TabIndex = 22;
            // 
            // uxLabel_ContactInfo
            // 
            this.uxLabel_ContactInfo.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.uxLabel_ContactInfo.Location = new System.Drawing.Point(179, 210);
            this.uxLabel_ContactInfo.Name = "uxLabel_ContactInfo";
            this.uxLabel_ContactInfo.Size = new System.Drawing.Size(304, 92);
            this.uxLabel_ContactInfo.TabIndex = 25;
            this.uxLabel_ContactInfo.Text = "Phone:    555.010.0100\r\nEmail:    support@vendor.example\r\nWeb site:  http://www.vendor.example/supp" +
                "ort";
            this.uxLabel_ContactInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.uxLabel_ContactInfo_LinkClicked);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(160, 312);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 23;
            this.pictureBox1.TabStop = false;
            // 
            // uxLabel_InfoMessage
            // 
            this.uxLabel_InfoMessage.BackColor = System.Drawing.SystemColors.Window;
            this.uxLabel_InfoMessage.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.uxLabel_InfoMessage.Location = new System.Drawing.Point(179, 43);
            this.uxLabel_InfoMessage.Name = "uxLabel_InfoMessage";
            this.uxLabel_InfoMessage.Size = new System.Drawing.Size(304, 160);
            this.uxLabel_InfoMessage.TabIndex = 1;
            this.uxLabel_InfoMessage.Text = "Description of what to do next";
            // 
            // uxLabel_InfoHeader
            // 
            this.uxLabel_InfoHeader.BackColor = System.Drawing.SystemColors.Window;
            this.uxLabel_InfoHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.uxLabel_InfoHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uxLabel_InfoHeader.Location = new System.Drawing.Point(166, 3);
            this.uxLabel_InfoHeader.Name = "uxLabel_InfoHeader";
            this.uxLabel_InfoHeader.Size = new System.Drawing.Size(322, 40);
            this.uxLabel_InfoHeader.TabIndex = 0;
            this.uxLabel_InfoHeader.Text = "Send Information to FENVOLIA Tech Support";
            // 
            // uxButton_RequestLicense
            // 
            this.uxButton_RequestLicense.AccessibleName = "Next";
            this.uxButton_RequestLicense.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.uxButton_RequestLicense.Location = new System.Drawing.Point(320, 320);
            this.uxButton_RequestLicense.Name = "uxButton_RequestLicense";
            this.uxButton_RequestLicense.Size = new System.Drawing.Size(75, 23);
            this.uxButton_RequestLicense.TabIndex = 6;
            this.uxButton_RequestLicense.Text = "&Next >";
            this.uxButton_RequestLicense.UseVisualStyleBackColor = true;
            this.uxButton_RequestLicense.Click += new System.EventHandler(this.uxButton_RequestLicense_Click);
            // 
            // LicenseErrorScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxPanel_Info);
            this.Controls.Add(this.uxButton_RequestLicense);
            this.Controls.Add(this.uxPanel_Input);
            this.Controls.Add(this.uxPanel_Progress);
            this.Name = "LicenseErrorScreen";
            this.Controls.SetChildIndex(this.uxPanel_Progress, 0);
            this.Controls.SetChildIndex(this.uxPanel_Input, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.uxButton_RequestLicense, 0);
            this.Controls.SetChildIndex(this.btnBack, 0);
            this.Controls.SetChildIndex(this.btnNext, 0);
            this.Controls.SetChildIndex(this.pnlScreenHeader, 0);
            this.Controls.SetChildIndex(this.uxPanel_Info, 0);
            this.pnlScreenHeader.ResumeLayout(false);
            this.uxPanel_Input.ResumeLayout(false);
            this.uxPanel_Input.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxErrorProvider)).EndInit();
            this.uxPanel_Progress.ResumeLayout(false);
            this.uxPanel_Progress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxPictureBox_Progress)).EndInit();
            this.uxPanel_Info.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Private SubClasses
        /// <summary>
        /// Carries the outcome from the worker thread to the completion handler. Exception is set
        /// only when the request failed; otherwise the three response fields are copied from the
        /// service.
        /// </summary>
        class RequestResult
        {
            public RequestResult()
            {
            }

            /// <summary>
            /// Null or empty text is treated as failure, whatever ErrorMessage holds.
            /// </summary>
            public String LicenseFileText { get; set; }
            public bool EmailSent { get; set; }
            public String ErrorMessage { get; set; }
            public Exception Exception { get; set; }
        }
        #endregion
    }
}

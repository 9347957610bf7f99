/*
 * Runs the last wizard screen, which either reports a failed or warned install or collects general
 * feedback. Which of the two it does depends on whether UnhandledExceptionOccurred,
 * Context.ErrorOccurred or a non-empty Context.WarningMessage holds, and nearly every method
 * re-tests that same three-way condition. Activate shows an intro on uxPanel_Finish with Next and
 * More Info; More Info lists the log files and reveals the Don't Send box, which jumps straight to
 * a Finish state, while OnNext brings up the contact form whose create button validates and starts
 * the background worker. DoWork uploads statistics from GetFeedbackValues, then in error mode
 * creates an incident and uploads the log files, and hands a SendReportResult to
 * RunWorkerCompleted, which fills in the finish panel. _defaultButton tracks which button the
 * current step treats as default, and Finish exits the application.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using Fenvolia.cSupport.Setup.CSupportInstallerService;
using Fenvolia.cSupport.Setup.FileUploadService;

namespace Fenvolia.cSupport.Setup.WizardScreenControls
{
	public partial class ErrorReportingScreen : WizardScreen
	{
		/// <summary>
		/// Set from outside the screen through the UnhandledExceptionOccurred property; it is one
		/// of the three inputs that put the screen into error mode instead of feedback mode.
		/// </summary>
		private bool _UnhandledExceptionOccurred;
		/// <summary>
		/// Whichever button the current step expects to act on; it moves between btnNext,
		/// uxButton_CreateIncident, uxButton_Finish and null as the screen changes state.
		/// </summary>
		private Button _defaultButton;
		
		public ErrorReportingScreen()
		{
			InitializeComponent();
		}

		/// <summary>
		/// When true, the screen is in error mode even if Context reports no error or warning, and
		/// the intro message uses the unexpected-error text formatted with the product name.
		/// </summary>
		public bool UnhandledExceptionOccurred
		{
			get { return _UnhandledExceptionOccurred; }
			set { _UnhandledExceptionOccurred = value; }
		}

		/// <summary>
		/// Returning null means this screen offers the base wizard no cancel button at all;
		/// btnCancel is also hidden in Activate.
		/// </summary>
		override public Button CancelButton
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Reports the button chosen by the most recent step, and null while the background worker
		/// is running.
		/// </summary>
		override public Button DefaultButton
		{
			get
			{
				return _defaultButton;
			}
		}

		/// <summary>
		/// Resets the screen to its intro state each time it is shown: texts are chosen for error
		/// or feedback mode, every step-specific control is hidden, and only Next and More Info
		/// stay visible over the finish panel.
		/// </summary>
		public override void Activate()
		{
			Trace.WriteLine("ErrorReportingScreen.Activate");
			
			// Error mode is any of the three flags; an empty warning message with no error flags
			// selects the feedback texts.
			if (Context.ErrorOccurred || Context.WarningMessage.Length > 0 || UnhandledExceptionOccurred)
			{
				lblScreenTitle.Text = rm.GetString("ErrorReportingScreen_InitalHeader");
				uxLabel_FinishedHeader.Text = rm.GetString("ErrorReportingScreen_InitalHeader");
			}
			else
			{
				lblScreenTitle.Text = rm.GetString("ErrorReportingScreen_InitalFeedbackHeader");
				uxLabel_FinishedHeader.Text = rm.GetString("ErrorReportingScreen_InitalFeedbackHeader");
			}
			// Same condition as above; within error mode an unhandled exception gets its own
			// message, otherwise the general error message is used.
			if (UnhandledExceptionOccurred || Context.ErrorOccurred || Context.WarningMessage.Length > 0)
			{
				if (UnhandledExceptionOccurred)
				{
					uxLabel_FinishedMessage.Text = string.Format(rm.GetString("ErrorReportingScreen_UnexpectedErrorMessage"), Application.ProductName);
				}
				else
				{
					uxLabel_FinishedMessage.Text = rm.GetString("ErrorReportingScreen_InitalMessage");
				}
				lblScreenBriefDescrip.Text = rm.GetString("ErrorReportingScreen_InputDescription");
			}
			else
			{
				uxLabel_FinishedMessage.Text = rm.GetString("ErrorReportingScreen_InitalFeedbackMessage");
				lblScreenBriefDescrip.Text = rm.GetString("ErrorReportingScreen_FeedbackInputDescription");
			}

			// Prefills the company box from the context, cut to 50 characters to match the text
			// box's MaxLength of 50; for example, a 60-character name keeps only its first 50
			// characters.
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

			string url = null;
			string email = null;
			// The asset-management license type uses its own contact text, URL and email; every
			// other license type shares the general set.
			if (Context.LicenseType == Web.Licensing.LicenseManager.LicenseTypes.AssetManagement)
			{
				url = rm.GetString("Wizard_iSupportAssetOnlyContactUrl");
				email = rm.GetString("Wizard_iSupportAssetOnlyContactEmail");
				uxLabel_ContactInfo.Text = rm.GetString("Wizard_iSupportAssetOnlyContactInfo");
			}
			else
			{
				url = rm.GetString("Wizard_iSupportContactUrl");
				email = rm.GetString("Wizard_iSupportContactEmail");
				uxLabel_ContactInfo.Text = rm.GetString("Wizard_iSupportContactInfo");
			}

			// Clearing first stops links from a previous activation from piling up when the screen
			// is shown again.
			uxLabel_ContactInfo.Links.Clear();
			// Each link is placed where its URL or email first appears in the contact text, spans
			// the string's length, and carries that string as LinkData for
			// uxLabel_ContactInfo_LinkClicked.
			uxLabel_ContactInfo.Links.Add(uxLabel_ContactInfo.Text.IndexOf(url), url.Length, url);
			uxLabel_ContactInfo.Links.Add(uxLabel_ContactInfo.Text.IndexOf(email), email.Length, email);
			uxLabel_Progress.Text = rm.GetString("ErrorReportingScreen_SubmittingMessage");

			// Hides everything that belongs to later steps, so re-entering the screen after Back
			// or a retry always starts from the same visible set.
			btnBack.Visible = false;
			btnCancel.Visible = false;
			uxButton_Finish.Visible = false;
			uxButton_CreateIncident.Visible = false;
			uxLabel_ContactInfo.Visible = false;
			uxLinkLabel_IncidentLink.Visible = false;
			uxCheckBox_DontCreatIncident.Visible = false;
			// Turns off validation on the required boxes while the form is not showing, so focus
			// changes on the intro do not raise required-field errors.
			ToggleValidation(false);

			// The finish panel sits over the input and progress panels, which share the area below
			// the header.
			uxPanel_Finish.BringToFront();
			uxLinkLabel_MoreInfo.Visible = true;
			btnNext.Visible = true;
			btnNext.BringToFront();
			// Next is default in the intro; OnNext later moves the default to the create button.
			_defaultButton = btnNext;
			// The control box is turned off here and only turned back on in RunWorkerCompleted,
			// once sending has ended.
			ToggleControlBox(false);
			btnNext.Focus();
		}

		/// <summary>
		/// Replaces the intro message with more detail and reveals the Don't Send checkbox; the
		/// link hides itself so it is used once per visit to the intro.
		/// </summary>
		private void uxLinkLabel_MoreInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Trace.WriteLine("uxLinkLabel_MoreInfo_LinkClicked");

			StringBuilder logfiles = new StringBuilder();

			// In error mode the message lists the file name of each log that exists on disk, one
			// per line, in the order main log, SQL reporting log, trace log, error log; missing
			// files are simply left out.
			if (UnhandledExceptionOccurred || Context.ErrorOccurred || Context.WarningMessage.Length > 0)
			{
				if (File.Exists(Context.LogFilePath))
				{
					logfiles.AppendLine(Path.GetFileName(Context.LogFilePath));
				}
				if (File.Exists(Context.SqlReportingLogFilePath))
				{
					logfiles.AppendLine(Path.GetFileName(Context.SqlReportingLogFilePath));
				}
				if (File.Exists(Context.TraceLogFilePath))
				{
					logfiles.AppendLine(Path.GetFileName(Context.TraceLogFilePath));
				}
				if (File.Exists(Context.ErrorLogFilePath))
				{
					logfiles.AppendLine(Path.GetFileName(Context.ErrorLogFilePath));
				}
				uxLabel_FinishedMessage.Text = string.Format(rm.GetString("ErrorReportingScreen_MoreInfoMessage"), logfiles.ToString());
			}
			else
			{
				uxLabel_FinishedMessage.Text = rm.GetString("ErrorReportingScreen_MoreInfoFeedbackMessage");
			}			
			// Showing the checkbox here means Don't Send is only reachable after More Info has
			// been clicked.
			uxLinkLabel_MoreInfo.Visible = false;
			uxCheckBox_DontCreatIncident.Visible = true;
			btnNext.Focus();
		}

		/// <summary>
		/// Moves from the intro to the input form: intro controls are hidden, Back and the create
		/// button appear, and validation is switched on for the required boxes.
		/// </summary>
		protected override void OnNext(object sender, EventArgs e)
		{
			Trace.WriteLine("OnNext");

			// Hiding the Don't Send box here keeps it from being toggled while the form is
			// showing.
			btnNext.Visible = false;
			uxLinkLabel_MoreInfo.Visible = false;
			uxCheckBox_DontCreatIncident.Visible = false;

			btnBack.Visible = true;
			uxButton_CreateIncident.Visible = true;
			uxButton_CreateIncident.BringToFront();
			// The create button shares btnNext's location, so BringToFront puts it on top and it
			// becomes the default.
			_defaultButton = uxButton_CreateIncident;

			pnlScreenHeader.BringToFront();
			// The header is brought forward before the input panel so both sit above the finish
			// panel, which otherwise covers the header area.
			uxPanel_Input.BringToFront();
			uxTextBox_FirstName.Focus();
			// Validation is enabled last, after focus has already moved into the first-name box.
			ToggleValidation(true);
		}
		
		/// <summary>
		/// Returns from the input form to the intro. btnBack has CausesValidation set to false, so
		/// this runs even while required fields are empty or invalid.
		/// </summary>
		protected override void OnBack(object sender, EventArgs e)
		{
			Trace.WriteLine("OnBack");
			if (SetupWizard.Context.GoBoom)
			{
				throw new Exception("Boom");
			}

			// Validation is switched off before the panels swap, so leaving the form does not
			// raise required-field errors.
			ToggleValidation(false);
			// These resets always use the error-mode header and message keys, whichever mode the
			// screen is in.
			uxLabel_FinishedHeader.Text = rm.GetString("ErrorReportingScreen_InitalHeader");
			uxLabel_FinishedMessage.Text = rm.GetString("ErrorReportingScreen_InitalMessage");

			// Back and the contact info are hidden; More Info is shown again so the user can
			// return to the Don't Send option.
			btnBack.Visible = false;
			uxLabel_ContactInfo.Visible = false;
			uxButton_CreateIncident.Visible = false;
			uxPanel_Finish.BringToFront();

			uxLinkLabel_MoreInfo.Visible = true;
			btnNext.Visible = true;
			btnNext.BringToFront();
			_defaultButton = btnNext;
			btnNext.Focus();
		}
		
		/// <summary>
		/// Checking Don't Send switches straight to a Finish state with the contact details;
		/// unchecking it restores the More Info text and the Next button.
		/// </summary>
		private void uxCheckBox_DontCreatIncident_CheckedChanged(object sender, EventArgs e)
		{
			Trace.WriteLine("uxCheckBox_DontCreatIncident_CheckedChanged");

			// Checked shows the mode-specific don't-send message and makes Finish the default,
			// which exits the application without sending anything.
			if (uxCheckBox_DontCreatIncident.Checked)
			{
				uxLabel_FinishedHeader.Text = rm.GetString("ErrorReportingScreen_DontSendHeader");

				if (UnhandledExceptionOccurred || Context.ErrorOccurred || Context.WarningMessage.Length > 0)
				{
					uxLabel_FinishedMessage.Text = rm.GetString("ErrorReportingScreen_DontSendMessage");
				}
				else
				{
					uxLabel_FinishedMessage.Text = rm.GetString("ErrorReportingScreen_DontSendFeedbackMessage");
				}
				// Next is hidden so the user cannot go on to the form while Don't Send is checked.
				btnNext.Visible = false;
				uxLabel_ContactInfo.Visible = true;
				uxButton_Finish.Visible = true;
				uxButton_Finish.BringToFront();
				_defaultButton = uxButton_Finish;
				uxButton_Finish.Focus();
			}
			else
			{
				// Unchecking rebuilds the same log file list as More Info, since the message it
				// replaces may be the don't-send text.
				StringBuilder logfiles = new StringBuilder();
				if (UnhandledExceptionOccurred || Context.ErrorOccurred || Context.WarningMessage.Length > 0)
				{
					if (File.Exists(Context.LogFilePath))
					{
						logfiles.AppendLine(Path.GetFileName(Context.LogFilePath));
					}
					if (File.Exists(Context.SqlReportingLogFilePath))
					{
						logfiles.AppendLine(Path.GetFileName(Context.SqlReportingLogFilePath));
					}
					if (File.Exists(Context.TraceLogFilePath))
					{
						logfiles.AppendLine(Path.GetFileName(Context.TraceLogFilePath));
					}
					if (File.Exists(Context.ErrorLogFilePath))
					{
						logfiles.AppendLine(Path.GetFileName(Context.ErrorLogFilePath));
					}
					uxLabel_FinishedHeader.Text = rm.GetString("ErrorReportingScreen_InitalHeader");
					uxLabel_FinishedMessage.Text = string.Format(rm.GetString("ErrorReportingScreen_MoreInfoMessage"), logfiles.ToString());
				}
				else
				{
					uxLabel_FinishedHeader.Text = rm.GetString("ErrorReportingScreen_InitalFeedbackHeader");
					uxLabel_FinishedMessage.Text = rm.GetString("ErrorReportingScreen_MoreInfoFeedbackMessage");
				}
				// Restores the More Info view: contact info and Finish hidden, Next visible and
				// default again.
				uxLabel_ContactInfo.Visible = false;
				uxButton_Finish.Visible = false;
				btnNext.Visible = true;
				btnNext.BringToFront();
				_defaultButton = btnNext;
				btnNext.Focus();
			}
		}

		/// <summary>
		/// Starts the send. In error mode every selectable child must pass validation first; in
		/// feedback mode the form is sent as entered, even with empty fields.
		/// </summary>
		private void uxButton_CreateIncident_Click(object sender, EventArgs e)
		{
			Trace.WriteLine("uxButton_CreateIncident_Click");

			if (UnhandledExceptionOccurred || Context.ErrorOccurred || Context.WarningMessage.Length > 0)
			{
				// ValidateChildren raises each Validating handler below; any of them setting
				// Cancel makes it return false and the send stops with the form still shown.
				if (ValidateChildren(ValidationConstraints.Selectable) == false)
				{
					Trace.WriteLine("Input not valid.");
					return;
				}
			}
			
			// Clears the description, hides Back and the create button, and sets no default
			// button, so nothing can start a second send while the worker runs.
			lblScreenBriefDescrip.Text = string.Empty;
			btnBack.Visible = false;
			uxButton_CreateIncident.Visible = false;
			_defaultButton = null;

			uxPanel_Progress.BringToFront();
			// Validation is switched off before the progress panel takes over, so the text boxes
			// losing focus do not raise errors.
			ToggleValidation(false);
			// The rest of the work happens in uxBackGroundWorker_CreateIncident_DoWork, and the
			// screen's final state is set in its RunWorkerCompleted handler.
			uxBackGroundWorker_CreateIncident.RunWorkerAsync();
		}

		/// <summary>
		/// Opens the incident URL stored in the link's Tag by RunWorkerCompleted, then returns
		/// focus to Finish.
		/// </summary>
		private void uxLinkLabel_IncidentLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Trace.WriteLine("uxLinkLabel_IncidentLink_LinkClicked");
			// The Tag holds the incident URL string; Process.Start passes it to the shell.
			Process.Start(uxLinkLabel_IncidentLink.Tag.ToString());
			uxButton_Finish.Focus();
		}

		/// <summary>
		/// Finish ends the whole application, not just the wizard screen.
		/// </summary>
		private void uxButton_Finish_Click(object sender, EventArgs e)
		{
			Trace.WriteLine("uxButton_Finish_Click");
			Application.Exit();
		}

		/// <summary>
		/// Runs on the worker thread. Statistics are uploaded in every mode; only error mode goes
		/// on to create an incident and upload logs. The returned SendReportResult always reaches
		/// RunWorkerCompleted through e.Result.
		/// </summary>
		private void uxBackGroundWorker_CreateIncident_DoWork(object sender, DoWorkEventArgs e)
		{
			Trace.WriteLine("SendReportThread_DoWork");

			// A failed statistics upload is only traced; it does not stop incident creation and
			// does not touch the result.
			try
			{
				Trace.WriteLine("Sending Statistics to FENVOLIA.");
				Dictionary<string, object> stats = GetFeedbackValues();
				using (CSupportInstallerServiceClient installerClient = new CSupportInstallerServiceClient())
				{					
					installerClient.UploadStatistics(stats);
				}
			}
			catch (Exception err)
			{
				Trace.WriteLine(Fenvolia.Exceptions.ExceptionManager.BuildMessage(err));
			}

			// The result is created with ReportSent false and no error, which is what feedback
			// mode returns unchanged.
			SendReportResult result = new SendReportResult();

			// Incident creation only happens in error mode; its outer catch turns any failure into
			// ReportSent false with a wrapped error.
			if (Context.ErrorOccurred || Context.WarningMessage.Length > 0 || UnhandledExceptionOccurred)
			{
				try
				{
					Trace.WriteLine("Building report to send to FENVOLIA.");
					//build request
					CreateIncidentRequest request = new CreateIncidentRequest();
					// Values are keyed by ValueKeys names. The five text fields are trimmed, and
					// the two flags are sent as their ToString text.
					request.Values = new Dictionary<string, string>();
					request.Values.Add(ValueKeys.FirstName.ToString(), uxTextBox_FirstName.Text.Trim());
					request.Values.Add(ValueKeys.LastName.ToString(), uxTextBox_LastName.Text.Trim());
					request.Values.Add(ValueKeys.Email.ToString(), uxTextBox_Email.Text.Trim());
					request.Values.Add(ValueKeys.Phone.ToString(), uxTextBox_PhoneNumber.Text.Trim());
					request.Values.Add(ValueKeys.Company.ToString(), uxTextBox_CompanyName.Text.Trim());
					request.Values.Add(ValueKeys.SerialNumber.ToString(), Context.SerialNumber);
					request.Values.Add(ValueKeys.Comment.ToString(), uxTextBox_Comments.Text.Trim());
					request.Values.Add(ValueKeys.UnhandledExceptionOccurred.ToString(), UnhandledExceptionOccurred.ToString());
					request.Values.Add(ValueKeys.IsEvalLicense.ToString(), Context.IsEvalLicense.ToString());
					// InstallerMode is sent as the numeric value of SetupType here, while
					// GetFeedbackValues sends the enum's name for the same key.
					request.Values.Add(ValueKeys.InstallerMode.ToString(), ((int)Context.SetupType).ToString());
					request.Values.Add(ValueKeys.TargetVersionNumber.ToString(), Context.TargetVersionNumber);
					// The currently installed version is only known, and only sent, for upgrades.
					if (Context.SetupType == SetupType.Upgrade)
					{
						request.Values.Add(ValueKeys.CurrentInstallVersionNumber.ToString(), Context.CurrentInstallVersionNumber);
					}
					
					//send request
					CreateIncidentResponce response = null;
					// A fresh client per call, disposed by using; the trace line records the
					// endpoint address actually used.
					using (CSupportInstallerServiceClient installerClient = new CSupportInstallerServiceClient())
					{
						Trace.WriteLine("Sending Report to " + installerClient.Endpoint.Address.ToString());
						response = installerClient.CreateIncident(request);
					}

					//indicate feedback report has been sent.
					result.ReportSent = true;

					//process response - set incident url and number
					result.IncidentNumber = response.IncidentNumber;
					// ReportSent is set before the log uploads, so a failed upload still reports
					// the incident as created, with LogFilesSent false.
					result.IncidentUrl = response.IncidentURL;

					//send log files
					string uploadFileName = string.Empty;
					// Uploads run in sequence in their own try block. The first failure stops the
					// remaining uploads, and uploadFileName then names the file being handled when
					// it failed.
					try
					{
						// Each log is attached to the incident by its number. The name is taken
						// before the existence check, so a missing file is skipped silently.
						uploadFileName = Path.GetFileName(Context.LogFilePath);
						if (File.Exists(Context.LogFilePath))
						{
							Trace.WriteLine("Upload File: " + uploadFileName);
							// Each upload uses its own client and FileStream, both disposed once
							// the upload finishes.
							using (FileUploadServiceClient fileUploadClient = new FileUploadServiceClient())
							{
								using (FileStream fs = new FileStream(Context.LogFilePath, FileMode.Open))
								{
									fileUploadClient.UploadFile(uploadFileName, "text/plain", response.IncidentNumber, fs);
								}
							}
						}

						uploadFileName = Path.GetFileName(Context.SqlReportingLogFilePath);
						if (File.Exists(Context.SqlReportingLogFilePath))
						{
							Trace.WriteLine("Upload File: " + uploadFileName);
							using (FileUploadServiceClient fileUploadClient = new FileUploadServiceClient())
							{
								using (FileStream fs = new FileStream(Context.SqlReportingLogFilePath, FileMode.Open))
								{
									fileUploadClient.UploadFile(uploadFileName, "text/plain", response.IncidentNumber, fs);
								}
							}
						}
						
						uploadFileName = Path.GetFileName(Context.ErrorLogFilePath);
						if (File.Exists(Context.ErrorLogFilePath))
						{
							Trace.WriteLine("Upload File: " + uploadFileName);
							using (FileUploadServiceClient fileUploadClient = new FileUploadServiceClient())
							{
								using (FileStream fs = new FileStream(Context.ErrorLogFilePath, FileMode.Open))
								{
									fileUploadClient.UploadFile(uploadFileName, "text/plain", response.IncidentNumber, fs);
								}
							}
						}

						// The trace log is uploaded last, so the trace lines written for the
						// earlier uploads are already in it.
						uploadFileName = Path.GetFileName(Context.TraceLogFilePath);
						if (File.Exists(Context.TraceLogFilePath))
						{
							Trace.WriteLine("Upload File: " + uploadFileName);
							using (FileUploadServiceClient fileUploadClient = new FileUploadServiceClient())
							{
								// Trace.Close flushes and closes the trace listeners before the
								// trace log file is opened for upload; trace lines written after
								// this point are not in the uploaded file.
								Trace.Close();
								using (FileStream fs = new FileStream(Context.TraceLogFilePath, FileMode.Open))
								{
									fileUploadClient.UploadFile(uploadFileName, "text/plain", response.IncidentNumber, fs);
								}
							}
						}
						// Reached only when all four checks and uploads completed without
						// throwing, including when no log file existed.
						result.LogFilesSent = true;
					}
					catch (Exception err)
					{
						// The inner error carries the name of the file whose upload failed.
						result.LogFilesSent = false;
						result.Error = new Exception(string.Format("Failed to upload log file '{0}' to FENVOLIA.", uploadFileName), err);
					}
				}
				catch (Exception err)
				{
					// Covers building the request, the incident call and reading the response; the
					// log-upload error is not reached on this path.
					result.ReportSent = false;
					result.Error = new Exception("Failed to send data to FENVOLIA.", err);
				}
			}
			// Handing back the result through e.Result makes it available as e.Result in
			// RunWorkerCompleted on the UI thread.
			e.Result = result;
		}

		/// <summary>
		/// Runs on the UI thread after DoWork. It chooses the finish texts from the mode and
		/// ReportSent, logs any error, sets up the incident link, and shows Finish with the control
		/// box turned back on.
		/// </summary>
		private void uxBackGroundWorker_CreateIncident_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			Trace.WriteLine("SendReportThread_RunWorkerCompleted");
			// DoWork catches its own exceptions, so e.Result is expected to hold a
			// SendReportResult on every path.
			SendReportResult result = (SendReportResult)e.Result;

			// This header is replaced below only when an error-mode report failed.
			uxLabel_FinishedHeader.Text = rm.GetString("ErrorReportingScreen_InformationSentHeader");

			if (Context.ErrorOccurred || Context.WarningMessage.Length > 0 || UnhandledExceptionOccurred)
			{
				// A sent report shows the reference number line; the link's Tag keeps the URL for
				// uxLinkLabel_IncidentLink_LinkClicked.
				if (result.ReportSent)
				{
					uxLabel_FinishedMessage.Text = rm.GetString("ErrorReportingScreen_InformationSentMessage");
			
					Trace.WriteLine("Incident Number = " + result.IncidentNumber);
					Trace.WriteLine("Incident URL = " + result.IncidentUrl);
					// The prefix "Reference Number: " is 18 characters long, which is the offset
					// the link area uses below.
					uxLinkLabel_IncidentLink.Text = "Reference Number: " + result.IncidentNumber;
					uxLinkLabel_IncidentLink.Tag = result.IncidentUrl;
					uxLinkLabel_IncidentLink.Visible = true;
				}
				else
				{
					// A failed incident creation replaces both header and message, and leaves the
					// reference link hidden.
					uxLabel_FinishedHeader.Text = rm.GetString("ErrorReportingScreen_IncidentCreatedFailedHeader");
					uxLabel_FinishedMessage.Text = rm.GetString("ErrorReportingScreen_IncidentCreatedFailedMessage");
				}
			}
			else
			{
				// Feedback mode only uploads statistics, and that outcome is never reported, so
				// the sent message is shown whatever happened.
				uxLabel_FinishedMessage.Text = rm.GetString("ErrorReportingScreen_FeedbackSentMessage");
			}

			// Errors go to the LogService log when its file exists on disk, and to the trace
			// output otherwise.
			if (result.Error != null)
			{
				if (File.Exists(LogService.LogFilePath))
				{
					LogService.AddEntryToLog(Fenvolia.Exceptions.ExceptionManager.BuildMessage(result.Error));
				}
				else
				{
					Trace.WriteLine(Fenvolia.Exceptions.ExceptionManager.BuildMessage(result.Error));
				}
			}
			
			// Only a visible link with a non-empty string Tag becomes clickable.
			if(uxLinkLabel_IncidentLink.Visible && uxLinkLabel_IncidentLink.Tag is string 
				&& uxLinkLabel_IncidentLink.Tag.ToString() != string.Empty)
			{
				// The link covers only the characters after the 18-character prefix; for example,
				// number 12345 gives text of length 23 and LinkArea(18, 5).
				uxLinkLabel_IncidentLink.LinkArea = new LinkArea(18, uxLinkLabel_IncidentLink.Text.Length - 18);
			}
			else
			{
				// A zero-length area shows the text but leaves nothing clickable.
				uxLinkLabel_IncidentLink.LinkArea = new LinkArea(0, 0);
			}
			
			// Returns the finish panel over the progress panel; contact info and Finish appear
			// whatever the outcome.
			uxPanel_Finish.BringToFront();
			// Re-enables the control box that Activate turned off.
			ToggleControlBox(true);
			uxLabel_ContactInfo.Visible = true;
			uxButton_Finish.Visible = true;
			uxButton_Finish.BringToFront();
			_defaultButton = uxButton_Finish;
			uxButton_Finish.Focus();
		}

		/// <summary>
		/// Requires a non-blank first name in error mode only; otherwise, or once filled, any error
		/// icon on the box is cleared.
		/// </summary>
		private void uxTextBox_FirstName_Validating(object sender, CancelEventArgs e)
		{
			Trace.WriteLine("uxTextBox_FirstName_Validating");

			if (UnhandledExceptionOccurred || Context.ErrorOccurred || Context.WarningMessage.Length > 0)
			{
				// Whitespace-only input counts as empty because the text is trimmed first.
				if (uxTextBox_FirstName.Text.Trim().Length == 0)
				{
					uxErrorProvider.SetError(uxTextBox_FirstName, "First Name is required");
					e.Cancel = true;
					return;
				}
			}
			// Clearing with an empty string removes the icon left by an earlier failed attempt.
			uxErrorProvider.SetError(uxTextBox_FirstName, string.Empty);
		}
		
		private void uxTextBox_LastName_Validating(object sender, CancelEventArgs e)
		{
			Trace.WriteLine("uxTextBox_LastName_Validating");

			if (UnhandledExceptionOccurred || Context.ErrorOccurred || Context.WarningMessage.Length > 0)
			{
				if (uxTextBox_LastName.Text.Trim().Length == 0)
				{
					uxErrorProvider.SetError(uxTextBox_LastName, "Last Name is required");
					e.Cancel = true;
					return;
				}
			}
			uxErrorProvider.SetError(uxTextBox_LastName, string.Empty);
		}

		/// <summary>
		/// In error mode the email must be non-blank and then match IsValidEmail; the first check
		/// that fails sets its own message and cancels the focus change.
		/// </summary>
		private void uxTextBox_Email_Validating(object sender, CancelEventArgs e)
		{
			Trace.WriteLine("uxTextBox_Email_Validating");
			
			if (UnhandledExceptionOccurred || Context.ErrorOccurred || Context.WarningMessage.Length > 0)
			{
				if (uxTextBox_Email.Text.Trim().Length == 0)
				{
					uxErrorProvider.SetError(uxTextBox_Email, "Email Address is required");
					e.Cancel = true;
					return;
				}
				// The pattern is checked against the trimmed text, so leading or trailing spaces
				// do not make it fail.
				if (IsValidEmail(uxTextBox_Email.Text.Trim()) == false)
				{
					uxErrorProvider.SetError(uxTextBox_Email, "Email Address must be a valid e-mail address format.");
					e.Cancel = true;
					return;
				}
				uxErrorProvider.SetError(uxTextBox_Email, string.Empty);
			}
			else
			{
				uxErrorProvider.SetError(uxTextBox_Email, string.Empty);
			}
		}

		private bool IsValidEmail(string strIn)
		{
			return Regex.IsMatch(strIn, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
		}

		/// <summary>
		/// Sets CausesValidation on the three required boxes only; the phone, company and comment
		/// boxes keep their default setting.
		/// </summary>
		private void ToggleValidation(bool enable)
		{
			uxTextBox_FirstName.CausesValidation = enable;
			uxTextBox_LastName.CausesValidation = enable;
			uxTextBox_Email.CausesValidation = enable;
		}
		
		#region SendReportResult

		/// <summary>
		/// Carries the outcome of DoWork to RunWorkerCompleted: the incident number and URL from
		/// the service response, whether the incident was created and whether every log upload
		/// finished, and the wrapped exception from the failing step.
		/// </summary>
		private class SendReportResult
		{
			private string _incidentNumber;
			private string _incidentUrl;
			private bool _reportSent;
			private bool _logFilesSent;
			/// <summary>
			/// Holds the last failure only: a log-upload error is set inside the outer try, while a
			/// failure that skips the uploads is set by the outer catch.
			/// </summary>
			private Exception _error;
			
			public string IncidentNumber
			{
				get { return _incidentNumber; }
				set { _incidentNumber = value; }
			}

			public string IncidentUrl
			{
				get { return _incidentUrl; }
				set { _incidentUrl = value; }
			}

			public bool ReportSent
			{
				get { return _reportSent; }
				set { _reportSent = value; }
			}
			
			public bool LogFilesSent
			{
				get { return _logFilesSent; }
				set { _logFilesSent = value; }
			}
			
			public Exception Error
			{
				get { return _error; }
				set { _error = value; }
			}
		}
		#endregion
		
		/// <summary>
		/// Each member's name, through ToString, is the key used in the statistics dictionary and
		/// in the incident request values.
		/// </summary>
		public enum ValueKeys
		{
			FirstName,
			LastName,
			Email,
			Phone,
			Comment,
			Company,
			InstallerMode,
			TargetVersionNumber,
			CurrentInstallVersionNumber,
			IsEvalLicense,
			UnhandledExceptionOccurred,
			SerialNumber,
			InstallerResult,
			OsVersion,
			Is64Bit,
			SqlServerVersion,
			ReportServerEdition,
			SkippedSqlReporting,
			IsServiceDeskLicense,
			RepSelected,
			UserSelected,
			SurveySelected,
			MobileSelected,
			DatabaseSelected,
			EudEnabled,
			SurveyEnabled,
			MobileEnabled,
			ProblemEnabled,
			ChangeEnabled,
			PurchasingEnabled,
			AllowImageUploads,
			NumberOfArchivedIncidents,
			NumberOfIncidents,
			NumberOfChanges,
			NumberOfProblems,
			NumberOfPurchases,
			NumberOfCustomers,
			NumberOfCompanies,
			NumberOfAssets,
			NumberOfReps,
			SilverLightEnabled,
			NumberOfRepsNotUsingSilverLight,
			NumberOfDashboards,
			MaxNumberOfDashboardsPerRep,
			AvgNumberOfDashboardsPerRep,
			MaxNumberOfComponentsPerDashboard,
			AvgNumberOfComponentsPerDashboard,
			NumberOfViews,
			NumberOfCustomViews,
			NumberOfCharts,
			NumberOfAlerts,
			NumberOfImages,
			AvgNumberOfViewEntriesPerPage,
			MaxNumberOfViewEntriesPerPage,
			LicenseType,
			ConfigurationItemEnabled,
			NumberOfConfigurationItems,
			ServiceContractsEnabled,
			NumberOfServiceContracts,
			ServiceCatalogEnabled,
			NumberOfServiceCatalogs,
			NumberOfSLAs,
			NumberOfEUDs,
			NumberOfEudThemes,
			ApprovalCyclesEnabled,
			NumberOfApprovalCycles
		}

		/// <summary>
		/// Builds the statistics dictionary: contact fields and install options always, an
		/// installer result string, SkippedSqlReporting for new installs and upgrades, and for
		/// upgrades with a connection string, four database queries. Each query is wrapped in its
		/// own try, so a failing query only leaves out its own keys.
		/// </summary>
		private Dictionary<string, object> GetFeedbackValues()
		{
			Trace.WriteLine(string.Format("{0} - Entering {1}.{2}", DateTime.Now.ToString(), MethodInfo.GetCurrentMethod().DeclaringType,
					MethodInfo.GetCurrentMethod().Name));

			// Keys are added with Add, so each key may only be added once per call; the branches
			// below keep this by making the SkippedSqlReporting additions mutually exclusive.
			Dictionary<string, object> stats = new Dictionary<string, object>();

			//Add Customer Info
			stats.Add(ValueKeys.FirstName.ToString(), uxTextBox_FirstName.Text.Trim());
			stats.Add(ValueKeys.LastName.ToString(), uxTextBox_LastName.Text.Trim());
			stats.Add(ValueKeys.Email.ToString(), uxTextBox_Email.Text.Trim());
			stats.Add(ValueKeys.Phone.ToString(), uxTextBox_PhoneNumber.Text.Trim());
			stats.Add(ValueKeys.Company.ToString(), uxTextBox_CompanyName.Text.Trim()); 
			stats.Add(ValueKeys.Comment.ToString(), uxTextBox_Comments.Text.Trim());

			//Add Install Options and Versions 
			stats.Add(ValueKeys.UnhandledExceptionOccurred.ToString(), UnhandledExceptionOccurred.ToString());
			// The enum's name is sent here, while CreateIncident sends its numeric value.
			stats.Add(ValueKeys.InstallerMode.ToString(), Context.SetupType.ToString());
			stats.Add(ValueKeys.TargetVersionNumber.ToString(), Context.TargetVersionNumber);
			stats.Add(ValueKeys.OsVersion.ToString(), Environment.OSVersion.VersionString);
			// The values are added as the context returns them rather than converted to strings,
			// which is why the dictionary holds object.
			stats.Add(ValueKeys.Is64Bit.ToString(), Context.Is64Bit);
			stats.Add(ValueKeys.SqlServerVersion.ToString(), Context.SqlServerVersion);
			stats.Add(ValueKeys.ReportServerEdition.ToString(), Context.ReportingServerEdition);
			stats.Add(ValueKeys.RepSelected.ToString(), Context.HandleRepClient);
			stats.Add(ValueKeys.UserSelected.ToString(), Context.HandleUserClient);
			stats.Add(ValueKeys.SurveySelected.ToString(), Context.HandleSurveyClient);
			stats.Add(ValueKeys.MobileSelected.ToString(), Context.HandleMobileRepClient);
			stats.Add(ValueKeys.DatabaseSelected.ToString(), Context.HandleDatabase);
			stats.Add(ValueKeys.IsEvalLicense.ToString(), Context.IsEvalLicense);
			stats.Add(ValueKeys.LicenseType.ToString(), Context.LicenseType.ToString());
			// True only when the license type equals Full.
			stats.Add(ValueKeys.IsServiceDeskLicense.ToString(), (Context.LicenseType == Web.Licensing.LicenseManager.LicenseTypes.Full));
			
			stats.Add(ValueKeys.SerialNumber.ToString(), Context.SerialNumber);

			//Add Install Results
			if (UnhandledExceptionOccurred)
			{
				// The result string uses the most serious state that applies: an unhandled
				// exception outranks an error flag, which outranks a warning; with none of them
				// the install is reported as completed.
				stats.Add(ValueKeys.InstallerResult.ToString(), "Unhandled Exception Occurred");
			}
			else if (Context.ErrorOccurred)
			{
				stats.Add(ValueKeys.InstallerResult.ToString(), "Error Occurred");
			}
			else if (Context.WarningMessage.Length > 0)
			{
				stats.Add(ValueKeys.InstallerResult.ToString(), "Completed with Warnings");
			}
			else
			{
				stats.Add(ValueKeys.InstallerResult.ToString(), "Completed");
			}

			//Add Reporting Services Skipped info
			if (Context.SetupType == SetupType.NewInstall)
			{
				// Stored negated, so true means SQL reporting was left out of the new install.
				stats.Add(ValueKeys.SkippedSqlReporting.ToString(), !Context.InstallSqlReporting);
			}

			//Add data for upgrades
			if (Context.SetupType == SetupType.Upgrade)
			{
				// Upgrades record whether the SQL reporting upgrade was skipped, and the version
				// being upgraded from.
				stats.Add(ValueKeys.SkippedSqlReporting.ToString(), !Context.UpgradeSqlReporting);
				stats.Add(ValueKeys.CurrentInstallVersionNumber.ToString(), Context.CurrentInstallVersionNumber);
				//Add general database stats
				if (Context.ConnectionString != null)
				{
					try
					{
						// Reads the feature switches from the first row of the joined
						// configuration tables; only that first row is used.
						DataSet ds = SqlServices.ExecuteSql(
							@"SELECT 
USE_EUD, USE_SURVEY, ALLOW_IMAGE_UPLOADS, USE_PROBLEM_MANAGEMENT, USE_CHANGE_MANAGEMENT, USE_PURCHASING, USE_MOBILE, 
USE_CMDB, USE_SERVICE_CONTRACTS, USE_SERVICE_CATALOGS, APPROVALS_ENABLED
FROM cSupport.dbo.CONFIG as config 
INNER JOIN cSupport.dbo.CONFIG_GLOBAL as globalConfig on	config.ID = globalConfig.ID_CONFIG
INNER JOIN cSupport.dbo.CONFIG_SURVEY as surveyConfig on config.ID = surveyConfig.ID_CONFIG
INNER JOIN cSupport.dbo.CONFIG_INCIDENT as incidentConfig on config.ID = incidentConfig.ID_CONFIG",
							Context.ConnectionString);
						// If the query returns no rows, Rows[0] throws and the catch below traces
						// it, so none of the feature keys are added.
						if (ds != null && ds.Tables != null && ds.Tables[0] != null && ds.Tables[0].Rows != null && ds.Tables[0].Rows[0] != null)
						{
							DataRow dr = ds.Tables[0].Rows[0];
							// A NULL column counts as false; otherwise the value is unboxed as
							// bool, which requires a bit column.
							stats.Add(ValueKeys.EudEnabled.ToString(), dr["USE_EUD"] is DBNull ? false : (bool)dr["USE_EUD"]);
							stats.Add(ValueKeys.SurveyEnabled.ToString(), dr["USE_SURVEY"] is DBNull ? false : (bool)dr["USE_SURVEY"]);
							stats.Add(ValueKeys.ProblemEnabled.ToString(), dr["USE_PROBLEM_MANAGEMENT"] is DBNull ? false : (bool)dr["USE_PROBLEM_MANAGEMENT"]);
							stats.Add(ValueKeys.ChangeEnabled.ToString(), dr["USE_CHANGE_MANAGEMENT"] is DBNull ? false : (bool)dr["USE_CHANGE_MANAGEMENT"]);
							stats.Add(ValueKeys.AllowImageUploads.ToString(), dr["ALLOW_IMAGE_UPLOADS"] is DBNull ? false : (bool)dr["ALLOW_IMAGE_UPLOADS"]);
							stats.Add(ValueKeys.MobileEnabled.ToString(), dr["USE_MOBILE"] is DBNull ? false : (bool)dr["USE_MOBILE"]);
							stats.Add(ValueKeys.PurchasingEnabled.ToString(), dr["USE_PURCHASING"] is DBNull ? false : (bool)dr["USE_PURCHASING"]);
							stats.Add(ValueKeys.ConfigurationItemEnabled.ToString(), dr["USE_CMDB"] is DBNull ? false : (bool)dr["USE_CMDB"]);
							stats.Add(ValueKeys.ServiceContractsEnabled.ToString(), dr["USE_SERVICE_CONTRACTS"] is DBNull ? false : (bool)dr["USE_SERVICE_CONTRACTS"]);
							stats.Add(ValueKeys.ServiceCatalogEnabled.ToString(), dr["USE_SERVICE_CATALOGS"] is DBNull ? false : (bool)dr["USE_SERVICE_CATALOGS"]);
							stats.Add(ValueKeys.ApprovalCyclesEnabled.ToString(), dr["APPROVALS_ENABLED"] is DBNull ? false : (bool)dr["APPROVALS_ENABLED"]);
						}
					}
					catch (Exception err)
					{
						Trace.WriteLine(Fenvolia.Exceptions.ExceptionManager.BuildMessage(err));
					}

					try
					{
						// Read separately from the other configuration columns, so a failure here
						// does not remove the feature switches above.
						DataSet ds = SqlServices.ExecuteSql(
							@"SELECT USE_SILVERLIGHT_CHARTS FROM cSupport.dbo.CONFIG_GLOBAL",
							Context.ConnectionString);
						if (ds != null && ds.Tables != null && ds.Tables[0] != null && ds.Tables[0].Rows != null && ds.Tables[0].Rows[0] != null)
						{
							DataRow dr = ds.Tables[0].Rows[0];
							stats.Add(ValueKeys.SilverLightEnabled.ToString(), dr["USE_SILVERLIGHT_CHARTS"] is DBNull ? false : (bool)dr["USE_SILVERLIGHT_CHARTS"]);
						}
					}
					catch (Exception err)
					{
						Trace.WriteLine(Fenvolia.Exceptions.ExceptionManager.BuildMessage(err));
					}

					try
					{
						// One row of counts, each taken with its own subquery; a table that cannot
						// be read makes the whole query fail, and none of its keys are added.
						DataSet ds = SqlServices.ExecuteSql(
							@"SELECT
(SELECT COUNT(ID) FROM cSupport_Archive.dbo.ARCH_INCIDENT) as ARCH_INCIDENT_COUNT,
(SELECT COUNT(ID) FROM cSupport.dbo.INCIDENTS)as INCIDENT_COUNT,
(SELECT COUNT(ID) FROM cSupport.dbo.CHANGES)as CHANGES_COUNT,
(SELECT COUNT(ID) FROM cSupport.dbo.PROBLEMS)as PROBLEMS_COUNT,
(SELECT COUNT(ID) FROM cSupport.dbo.CUSTOMERS)as CUSTOMERS_COUNT,
(SELECT COUNT(ID) FROM cSupport.dbo.COMPANIES)as COMPANIES_COUNT,
(SELECT COUNT(ID) FROM cSupport.dbo.ASSET)as ASSET_COUNT,
(SELECT COUNT(ID) FROM cSupport.dbo.REPS)as REPS_COUNT,
(SELECT COUNT(ID) FROM cSupport.dbo.PURCHASES) as PURCHASES_COUNT,
(SELECT COUNT(ID) FROM cSupport.dbo.CONFIGURATION_ITEMS)as CONFIGURATION_ITEMS_COUNT,
(SELECT COUNT(ID) FROM cSupport.dbo.SERVICE_CONTRACTS)as SERVICE_CONTRACTS_COUNT,
(SELECT COUNT(ID) FROM cSupport.dbo.SERVICE_CATALOGS)as SERVICE_CATALOGS_COUNT,
(SELECT COUNT(ID) FROM cSupport.dbo.SLA)as SLA_COUNT,
(SELECT COUNT(ID) FROM cSupport.dbo.CONFIG_EUD)as CONFIG_EUD_COUNT,
(SELECT COUNT(ID) FROM cSupport.dbo.EUD_THEMES)as EUD_THEMES_COUNT,
(SELECT COUNT(ID) FROM cSupport.dbo.APPROVAL_CYCLES)as APPROVAL_CYCLES_COUNT",
							Context.ConnectionString);
						if (ds != null && ds.Tables != null && ds.Tables[0] != null && ds.Tables[0].Rows != null && ds.Tables[0].Rows[0] != null)
						{
							DataRow dr = ds.Tables[0].Rows[0];
							// COUNT returns int, so each value unboxes straight to int.
							stats.Add(ValueKeys.NumberOfArchivedIncidents.ToString(), (int)dr["ARCH_INCIDENT_COUNT"]);
							stats.Add(ValueKeys.NumberOfIncidents.ToString(), (int)dr["INCIDENT_COUNT"]);
							stats.Add(ValueKeys.NumberOfChanges.ToString(), (int)dr["CHANGES_COUNT"]);
							stats.Add(ValueKeys.NumberOfProblems.ToString(), (int)dr["PROBLEMS_COUNT"]);
							stats.Add(ValueKeys.NumberOfCustomers.ToString(), (int)dr["CUSTOMERS_COUNT"]);
							stats.Add(ValueKeys.NumberOfCompanies.ToString(), (int)dr["COMPANIES_COUNT"]);
							stats.Add(ValueKeys.NumberOfAssets.ToString(), (int)dr["ASSET_COUNT"]);
							stats.Add(ValueKeys.NumberOfReps.ToString(), (int)dr["REPS_COUNT"]);
							stats.Add(ValueKeys.NumberOfPurchases.ToString(), (int)dr["PURCHASES_COUNT"]);
							stats.Add(ValueKeys.NumberOfConfigurationItems.ToString(), (int)dr["CONFIGURATION_ITEMS_COUNT"]);
							stats.Add(ValueKeys.NumberOfServiceContracts.ToString(), (int)dr["SERVICE_CONTRACTS_COUNT"]);
							stats.Add(ValueKeys.NumberOfServiceCatalogs.ToString(), (int)dr["SERVICE_CATALOGS_COUNT"]);
							stats.Add(ValueKeys.NumberOfSLAs.ToString(), (int)dr["SLA_COUNT"]);
							stats.Add(ValueKeys.NumberOfEUDs.ToString(), (int)dr["CONFIG_EUD_COUNT"]);
							stats.Add(ValueKeys.NumberOfEudThemes.ToString(), (int)dr["EUD_THEMES_COUNT"]);
							stats.Add(ValueKeys.NumberOfApprovalCycles.ToString(), (int)dr["APPROVAL_CYCLES_COUNT"]);
						}
					}
					catch (Exception err)
					{
						Trace.WriteLine(Fenvolia.Exceptions.ExceptionManager.BuildMessage(err));
					}

					try
					{
						// Dashboard, view, chart, alert and image figures come from one query. MAX
						// and AVG return NULL on empty tables, and then the cast below throws; the
						// catch traces it, and keys added before that point stay in the
						// dictionary.
						DataSet ds = SqlServices.ExecuteSql(
							@"SELECT
(SELECT COUNT(ID) FROM cSupport.dbo.REPS WHERE USE_SILVERLIGHT_CHARTS = 0) as REPS_NOT_USING_SILVERLIGHT_COUNT,
(SELECT COUNT(ID) FROM cSupport.dbo.DASHBOARDS) as DASHBOARD_COUNT,
(SELECT MAX(REPS) FROM (SELECT COUNT (ID_REP) as REPS FROM [cSupport].[dbo].[REP_DASHBOARDS] GROUP BY ID_DASHBOARD) AS T) AS MAX_DASHBOARDS_PER_REP,
(SELECT AVG(REPS) FROM (SELECT COUNT (ID_REP) as REPS FROM [cSupport].[dbo].[REP_DASHBOARDS] GROUP BY ID_DASHBOARD) AS T) AS AVG_DASHBOARDS_PER_REP,
(SELECT MAX(COMPONENTS) FROM (SELECT COUNT (ID_COMPONENT) as COMPONENTS FROM [cSupport].[dbo].[DASHBOARD_COMPONENTS] GROUP BY ID_DASHBOARD) AS T) AS MAX_COMPONENTS_PER_DASHBOARD,
(SELECT AVG(COMPONENTS) FROM (SELECT COUNT (ID_COMPONENT) as COMPONENTS FROM [cSupport].[dbo].[DASHBOARD_COMPONENTS] 
	INNER JOIN [cSupport].[dbo].[DASHBOARDS] AS DASHBOARDS ON ID_DASHBOARD = DASHBOARDS.ID	WHERE IS_VIEW_TAB = 0 GROUP BY ID_DASHBOARD) AS T) AS AVG_COMPONENTS_PER_DASHBOARD,
(SELECT COUNT(ID) FROM cSupport.dbo.QUERIES WHERE ID_AUTHOR IS NOT NULL) as VIEW_COUNT,
(SELECT COUNT(ID) FROM cSupport.dbo.QUERIES WHERE ID_AUTHOR IS NOT NULL AND IS_CUSTOM = 1) as CUSTOM_VIEW_COUNT,
(SELECT COUNT(ID) FROM cSupport.dbo.QUERY_CHARTS WHERE ID_AUTHOR IS NOT NULL) as CHART_COUNT,
(SELECT COUNT(ID) FROM cSupport.dbo.ALERTS) as ALERT_COUNT,
(SELECT COUNT(ID) FROM cSupport.dbo.IMAGE_DATA WHERE IS_DIRECTORY = 0 AND ID NOT IN (1,2,3)) as IMAGE_COUNT,
(SELECT MAX([VIEW_PAGE_SIZE]) FROM [cSupport].[dbo].[REPS]) as MAX_REP_VIEW_PAGE_SIZE,
(SELECT AVG([VIEW_PAGE_SIZE]) FROM [cSupport].[dbo].[REPS]) as AVG_REP_VIEW_PAGE_SIZE"
							, Context.ConnectionString);
						if (ds != null && ds.Tables != null && ds.Tables[0] != null && ds.Tables[0].Rows != null && ds.Tables[0].Rows[0] != null)
						{
							DataRow dr = ds.Tables[0].Rows[0];
							stats.Add(ValueKeys.NumberOfRepsNotUsingSilverLight.ToString(), (int)dr["REPS_NOT_USING_SILVERLIGHT_COUNT"]);
							stats.Add(ValueKeys.NumberOfDashboards.ToString(), (int)dr["DASHBOARD_COUNT"]);
							// These values come from per-dashboard counts of reps grouped by
							// dashboard.
							stats.Add(ValueKeys.MaxNumberOfDashboardsPerRep.ToString(), (int)dr["MAX_DASHBOARDS_PER_REP"]);
							stats.Add(ValueKeys.AvgNumberOfDashboardsPerRep.ToString(), (int)dr["AVG_DASHBOARDS_PER_REP"]);
							stats.Add(ValueKeys.MaxNumberOfComponentsPerDashboard.ToString(), (int)dr["MAX_COMPONENTS_PER_DASHBOARD"]);
							stats.Add(ValueKeys.AvgNumberOfComponentsPerDashboard.ToString(), (int)dr["AVG_COMPONENTS_PER_DASHBOARD"]);
							stats.Add(ValueKeys.NumberOfViews.ToString(), (int)dr["VIEW_COUNT"]);
							stats.Add(ValueKeys.NumberOfCustomViews.ToString(), (int)dr["CUSTOM_VIEW_COUNT"]);
							stats.Add(ValueKeys.NumberOfCharts.ToString(), (int)dr["CHART_COUNT"]);
							stats.Add(ValueKeys.NumberOfAlerts.ToString(), (int)dr["ALERT_COUNT"]);
							stats.Add(ValueKeys.NumberOfImages.ToString(), (int)dr["IMAGE_COUNT"]);
							// MAX over a smallint column returns smallint, so the boxed value must
							// be unboxed as short before widening to int.
							stats.Add(ValueKeys.MaxNumberOfViewEntriesPerPage.ToString(), (int)(short)dr["MAX_REP_VIEW_PAGE_SIZE"]);
							// AVG over a smallint column returns int in SQL Server, so this value
							// unboxes directly as int.
							stats.Add(ValueKeys.AvgNumberOfViewEntriesPerPage.ToString(), (int)dr["AVG_REP_VIEW_PAGE_SIZE"]);
						}
					}
					catch (Exception err)
					{
						Trace.WriteLine(Fenvolia.Exceptions.ExceptionManager.BuildMessage(err));
					}
				}
			}
			// The dictionary holds whatever was gathered before any query failed; there are no
			// placeholders for missing keys.
			return stats;
		}

		/// <summary>
		/// Opens whichever contact link was clicked, using the LinkData that Activate attached: a
		/// URL opens in the browser, and anything else is taken as an email address.
		/// </summary>
		private void uxLabel_ContactInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string dest = e.Link.LinkData as string;
			try
			{
				// Only the "http" prefix is checked, so https links take this branch too.
				if (dest.StartsWith("http"))
				{
					Process.Start(dest);
					
				}
				else
				{
					// Builds a mailto URI with a preset subject whose spaces are already
					// percent-encoded.
					Process.Start("mailTo:" + dest + "?subject=<Enter%20your%20company%20name%20here>");
				}
			}
			catch (Exception err)
			{
				Trace.WriteLine(Fenvolia.Exceptions.ExceptionManager.BuildMessage(err));
				// Shows a message that matches the kind of link that failed to open, after the
				// failure has been traced.
				if (dest.StartsWith("http"))
				{
					MessageBox.Show("Unable to open link.");
				}
				else
				{
					MessageBox.Show("Unable to open email client.");
				}
			}
		}
	}
}

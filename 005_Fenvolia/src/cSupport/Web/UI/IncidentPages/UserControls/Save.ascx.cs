/*
 * Runs the incident Save dialog as a chain of steps across postbacks, keeping every step flag and
 * the original incident values in ViewState. ShowSaveDialog resets the controls and flags, fills
 * in status, priority, time worked and follow-up date, and then decides whether to open the dialog
 * with a startup script. Each Continue click first validates time worked and rebuilds the event
 * arguments. It may then switch to the customer history entry, the resolution editor or the
 * knowledge base prompt and return, leaving the dialog open for the next click. Once no step is
 * pending, it closes the dialog and raises SaveCompleted, while Cancel clears SaveDialogShown so
 * the dialog can be shown again.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.IncidentPages.UserControls
{
	/// <summary>
	/// This control is deigned to support the modal dialog in Incident.master, which will appear whenever 
	/// the Save button on the incident detail page is clicked. Currently, it shows a drop-down list of statuses,
	/// but this could be changed to be a text box to enter any user notification that is desired upon save of an incident
	/// </summary>
	public partial class Save : UserControl
	{
		#region event handling

		/// <summary>
		/// Signature that SaveCompleted subscribers must match; the sender is always this control.
		/// </summary>
		public delegate void IncidentSaveDialogHandler(object sender, IncidentSaveDialogEventArgs e);

		/// <summary>
		/// Carries the user's choices to the page. Members that Continue does not set keep their
		/// defaults, so FollowUpDate stays DateTime.MinValue when the follow-up date is not shown.
		/// </summary>
		public class IncidentSaveDialogEventArgs : EventArgs
		{
			private IncidentStatus _status;
			private int _hours;
			private int _minutes;
			private IncidentPriority _priority;
			/// <summary>
			/// Holds DateTime.MinValue either when no date was picked or when the follow-up row was
			/// hidden, so receivers cannot tell those two cases apart.
			/// </summary>
			private DateTime _followUpDate;
			private string _workHistory;
			private string _customerHistory;
			private bool _applyToServiceContract;
			private bool _saveToKbaseOption;
			private string _resolution;


			public IncidentSaveDialogEventArgs() { }


			public IncidentStatus Status
			{
				set { _status = value; }
				get { return _status; }
			}


			public int Hours
			{
				set { _hours = value; }
				get { return _hours; }
			}


			public int Minutes
			{
				set { _minutes = value; }
				get { return _minutes; }
			}


			public IncidentPriority Priority
			{
				set { _priority = value; }
				get { return _priority;	}
			}


			public DateTime FollowUpDate
			{
				set { _followUpDate = value; }
				get { return _followUpDate; }
			}


			public string WorkHistory
			{
				set { _workHistory = value; }
				get { return _workHistory; }
			}


			public string CustomerHistory
			{
				set { _customerHistory = value; }
				get { return _customerHistory; }
			}


			public bool ApplyToServiceContract
			{
				set { _applyToServiceContract = value; }
				get { return _applyToServiceContract; }
			}


			public bool SaveToKbaseOption
			{
				set { _saveToKbaseOption = value; }
				get { return _saveToKbaseOption; }
			}


			public string Resolution
			{
				set { _resolution = value; }
				get { return _resolution; }
			}
		}


		/// <summary>
		/// Raised only at the end of uxButton_Continue_Click, after every extra step has been
		/// passed.
		/// </summary>
		public event IncidentSaveDialogHandler SaveCompleted;
		
		
		/// <summary>
		/// With no subscribers the event is skipped, so the dialog still closes but nothing is
		/// saved by this control.
		/// </summary>
		protected void OnSaveCompleted(IncidentSaveDialogEventArgs e)
		{
			if (SaveCompleted != null) {
				SaveCompleted(this, e);
			}
		}

		#endregion		


		#region variables and properties

		#region dialog show state

		/// <summary>
		/// Guards ShowSaveDialog against showing the dialog twice; an unset key reads as false, and
		/// the Cancel handler resets it.
		/// </summary>
		public bool SaveDialogShown
		{
			get
			{
				bool dialogShownState = false;
				if (this.ViewState["SaveDialogShown"] != null) {
					dialogShownState = (bool)this.ViewState["SaveDialogShown"];
				}

				return dialogShownState;
			}
			set
			{
				this.ViewState["SaveDialogShown"] = value;
			}
		}

		public bool SaveAndCloseWindow
		{
			get
			{
				bool dialogShownState = false;
				if (this.ViewState["SaveAndCloseWindow"] != null) {
					dialogShownState = (bool)this.ViewState["SaveAndCloseWindow"];
				}

				return dialogShownState;
			}
			set
			{
				this.ViewState["SaveAndCloseWindow"] = value;
			}
		}

		/// <summary>
		/// Starts from the configuration in ShowSaveDialog, but is forced to false when work
		/// history is not editable, which bypasses the whole customer history branch in Continue.
		/// </summary>
		public bool CustStatusEnabled
		{
			get
			{
				var state = false;
				if (ViewState["CustStatusEnabled"] != null)
				{
					state = (bool)ViewState["CustStatusEnabled"];
				}
				return state;
			}
			set
			{
				ViewState["CustStatusEnabled"] = value;
			}
		}

		/// <summary>
		/// Decides whether Continue reads the priority list or reports IncidentPriority.Null as no
		/// change.
		/// </summary>
		public bool ShowEditablePriority
		{
			get
			{
				bool show = false;
				if (ViewState["ShowEditablePriority"] != null) {
					show = (bool)ViewState["ShowEditablePriority"];
				}
				return show;
			}
			set
			{
				ViewState["ShowEditablePriority"] = value;
			}
		}

		public bool ShowFollowUpDate
		{
			get
			{
				bool show = false;
				if (ViewState["ShowFollowUpDate"] != null) {
					show = (bool)ViewState["ShowFollowUpDate"];
				}
				return show;
			}
			set
			{
				ViewState["ShowFollowUpDate"] = value;
			}
		}
		
		/// <summary>
		/// Set once the customer history entry has been displayed, so the next Continue reads
		/// txtCustomerHistoryComment instead of showing the entry again.
		/// </summary>
		private bool CustomerWorkHistoryShown
		{
			get
			{
				bool show = false;
				if (ViewState["CustomerWorkHistoryShown"] != null) {
					show = (bool)ViewState["CustomerWorkHistoryShown"];
				}
				return show;
			}
			set
			{
				ViewState["CustomerWorkHistoryShown"] = value;
			}
		}

		public bool ShowWorkHistory
		{
			get
			{
				bool show = false;
				if (ViewState["ShowWorkHistory"] != null) {
					show = (bool)ViewState["ShowWorkHistory"];
				}
				return show;
			}
			set
			{
				ViewState["ShowWorkHistory"] = value;
			}
		}

		private bool WorkHistoryShown
		{
			get
			{
				bool show = false;
				if (ViewState["WorkHistoryShown"] != null) {
					show = (bool)ViewState["WorkHistoryShown"];
				}
				return show;
			}
			set
			{
				ViewState["WorkHistoryShown"] = value;
			}
		}

		public bool ShowKbaseSaveOption
		{
			get
			{
				bool show = false;
				if (ViewState["ShowKbaseSaveOption"] != null) {
					show = (bool)ViewState["ShowKbaseSaveOption"];
				}
				return show;
			}
			set
			{
				ViewState["ShowKbaseSaveOption"] = value;
			}
		}

		/// <summary>
		/// When true, the knowledge base prompt is never offered, either at show time or in
		/// Continue.
		/// </summary>
		public bool SolutionFromKbase
		{
			get
			{
				bool show = false;
				if (ViewState["SolutionFromKbase"] != null) {
					show = (bool)ViewState["SolutionFromKbase"];
				}
				return show;
			}
			set
			{
				ViewState["SolutionFromKbase"] = value;
			}
		}

		public bool TemplateIsAutoClose
		{
			get
			{
				bool show = false;
				if (ViewState["TemplateIsAutoClose"] != null)
				{
					show = (bool)ViewState["TemplateIsAutoClose"];
				}
				return show;
			}
			set
			{
				ViewState["TemplateIsAutoClose"] = value;
			}
		}

		/// <summary>
		/// Set whenever the knowledge base panel is made visible, so Continue offers the prompt at
		/// most once per dialog and then proceeds to save.
		/// </summary>
		private bool KbaseOptionShown
		{
			get
			{
				bool chosen = false;
				if (ViewState["KbaseOptionShown"] != null) {
					chosen = (bool)ViewState["KbaseOptionShown"];
				}
				return chosen;
			}
			set
			{
				ViewState["KbaseOptionShown"] = value;
			}
		}

		/// <summary>
		/// Defaults to empty; an empty value together with StatusChangedToClosed makes Continue
		/// show the resolution editor.
		/// </summary>
		public string CurrentResolution
		{
			get
			{
				string resolution = string.Empty;
				if (ViewState["CurrentResolution"] != null) {
					resolution = (string)ViewState["CurrentResolution"];
				}
				return resolution;
			}
			set
			{
				ViewState["CurrentResolution"] = value;
			}
		}

		/// <summary>
		/// Recomputed on each Continue click from the currently selected status and the original
		/// values stored below.
		/// </summary>
		private bool StatusChangedToClosed
		{
			get
			{
				bool closed = false;
				if (ViewState["StatusChangedToClosed"] != null) {
					closed = (bool)ViewState["StatusChangedToClosed"];
				}
				return closed;
			}
			set
			{
				ViewState["StatusChangedToClosed"] = value;
			}
		}

		/// <summary>
		/// Once the resolution editor has been shown, later Continue clicks copy its HTML into
		/// CurrentResolution.
		/// </summary>
		private bool ResolutionShown
		{
			get
			{
				bool chosen = false;
				if (ViewState["ResolutionShown"] != null) {
					chosen = (bool)ViewState["ResolutionShown"];
				}
				return chosen;
			}
			set
			{
				ViewState["ResolutionShown"] = value;
			}
		}

		/// <summary>
		/// Reads 0 until ShowSaveDialog stores the incident's status identifier.
		/// </summary>
		private int OriginalIncidentStatusIdentifier
		{
			get
			{
				int incidentStatusId = 0;
				if (ViewState["OriginalIncidentStatusIdentifier"] != null) {
					incidentStatusId = (int)ViewState["OriginalIncidentStatusIdentifier"];
				}
				return incidentStatusId;
			}
			set
			{
				ViewState["OriginalIncidentStatusIdentifier"] = value;
			}
		}

		/// <summary>
		/// Stored as the int value of the status type so that it survives in ViewState; Continue
		/// compares it with IncidentStatusTypes.Closed.
		/// </summary>
		private int OriginalIncidentStatusType
		{
			get
			{
				int incidentStatusId = 0;
				if (ViewState["OriginalIncidentStatusType"] != null) {
					incidentStatusId = (int)ViewState["OriginalIncidentStatusType"];
				}
				return incidentStatusId;
			}
			set
			{
				ViewState["OriginalIncidentStatusType"] = value;
			}
		}

		/// <summary>
		/// 0 means no contract, and InitServiceContracts then hides the apply-to-contract row
		/// without a lookup.
		/// </summary>
		private int ServiceContractIdentifier
		{
			get
			{
				int contractIdentifier = 0;
				if (ViewState["ServiceContractIdentifier"] != null) {
					contractIdentifier = (int)ViewState["ServiceContractIdentifier"];
				}
				return contractIdentifier;
			}
			set
			{
				ViewState["ServiceContractIdentifier"] = value;
			}
		}

		#endregion

		#endregion


		#region page load

		/// <summary>
		/// The fixed key registers the companion script include only once per page.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			if (!Page.ClientScript.IsClientScriptIncludeRegistered("IncidentSaveDialogJavascript")) {
				Page.ClientScript.RegisterClientScriptInclude("IncidentSaveDialogJavascript", ResolveClientUrl("Save.ascx.js"));
			}
		}

		#endregion
		
		
		#region dialog display

        /// <summary>
        /// For calculation of whether the save dialog appears, see Incident.Master and LegacyIncident.ascx
        /// </summary>
        public bool ShowSaveDialog(bool showWorkHistory,
	                               ListItemCollection statuses,
                                   IncidentStatus currentStatus,
	                               bool showEditableStatus,
                                   bool showEditablePriority,
	                               IncidentPriority currentPriority,
                                   int hoursWorkedByTech,
	                               int minutesWorkedByTech,
                                   bool showEditableWorkHistory,
                                   bool showFollowUpDate,
                                   bool showEditableFollowUpDate,
                                   DateTime selectedFollowUpDate,
                                   bool showKbaseSaveOption,
                                   bool solutionFromKbase,
                                   bool templateIsAutoClose,
                                   string currentResolution,
                                   int serviceContractIdentifier)
        {
	        // Returns false without touching any control when the template auto-closes or the
	        // dialog is already marked as shown.
	        if (templateIsAutoClose || SaveDialogShown)
	        {
		        return false;
	        }

	        // Resets every panel, input and step flag so that values from a previous dialog cannot
	        // leak into this one.
	        uxPanel_SavePortion.Visible = true;
	        uxPanel_KbasePortion.Visible = false;
	        uxPanel_IncidentResolution.Visible = false;
	        uxDiv_HistoryNoteSpellCheck.Visible = true;
	        uxDiv_CustomerHistoryNoteSpellCheck.Visible = false;
	        idMainDialogContent.Visible = true;
	        idCustomerWorkHistory.Visible = false;
	        uxDropDownList_IncidentStatus.Items.Clear();
	        txtTimeWorkedHr.Text = string.Empty;
	        txtTimeWorkedMin.Text = string.Empty;
	        txtWorkHistoryComment.Value = string.Empty;
	        txtCustomerHistoryComment.Value = string.Empty;
	        uxRadDatePicker_FollowupDate.SelectedDate = null;
	        CustomerWorkHistoryShown = false;
	        KbaseOptionShown = false;
	        TemplateIsAutoClose = templateIsAutoClose;
	        // Stored as the string "False" because Continue later reads it with bool.Parse.
	        uxHiddenField_SaveToKbaseDecision.Value = false.ToString();
	        StatusChangedToClosed = false;
	        ResolutionShown = false;
	        uxEditor_IncidentResolution.Html = string.Empty;

	        // record whether dialog is showing editable priority
	        ShowEditablePriority = showEditablePriority;
	        // Remembered so Continue knows whether to read the date picker.
	        ShowFollowUpDate = showFollowUpDate;

	        // see if the Customer Work History is enabled
	        CustStatusEnabled = SysConfig.Incident.CustWorkHistory.Enabled;

	        // record show work history to see if the Work History grid need be displayed
	        ShowWorkHistory = showWorkHistory;

	        // record whether the Kbase save option is to be displayed
	        ShowKbaseSaveOption = showKbaseSaveOption;

	        // record whether the incident was spawned from a Kbase entry
	        SolutionFromKbase = solutionFromKbase;

	        // store the current resoluiton
	        CurrentResolution = currentResolution;

	        // store the original incident status identifier
	        OriginalIncidentStatusIdentifier = currentStatus.Identifier;

	        // record incident status type
	        OriginalIncidentStatusType = (int)currentStatus.Type;

	        // record the service contract identifier
	        ServiceContractIdentifier = serviceContractIdentifier;

	        // we are showing the save dialog
	        SaveDialogShown = true;

	        //enable/disable service contract check box
	        InitServiceContracts();

	        // initialize and show follow up date
	        SetFollowUpDate(showFollowUpDate, showEditableFollowUpDate, selectedFollowUpDate);

	        // The list was cleared during the reset, so repeated shows do not pile up duplicate
	        // statuses.
	        foreach (ListItem item in statuses) {
		        uxDropDownList_IncidentStatus.Items.Add(item);
	        }

	        // The knowledge base check below reads this selection back, so it must be set first.
	        uxDropDownList_IncidentStatus.SelectedIncidentStatus = currentStatus;

	        uxDropDownList_IncidentStatus.Enabled = showEditableStatus;

	        // initialize the drop down list for the incident priority
	        if (!showEditablePriority) {
		        // Only disabled, with its selection left as rendered; Continue sends
		        // IncidentPriority.Null in this case.
		        ddlPriority.Disabled = true;
	        }
	        else {
		        foreach (ListItem item in ddlPriority.Items) {
			        item.Selected = false;
		        }

		        // Matches the option whose value is the numeric priority, so a priority with value
		        // 2 selects option "2"; with no match no option is selected.
		        ListItem selItem = ddlPriority.Items.FindByValue(((int)currentPriority).ToString());
		        if (selItem != null) {
			        selItem.Selected = true;
		        }
	        }

	        txtTimeWorkedHr.Text = hoursWorkedByTech.ToString();
	        txtTimeWorkedMin.Text = minutesWorkedByTech.ToString();

	        // Read-only work history disables the time and comment inputs, swaps the spell-check
	        // areas and turns off the customer history step.
	        if (!showEditableWorkHistory) {
		        txtTimeWorkedHr.Enabled = false;
		        txtTimeWorkedMin.Enabled = false;
		        txtWorkHistoryComment.Disabled = true;
		        uxDiv_HistoryNoteSpellCheck.Visible = false;
		        uxDiv_CustomerHistoryNoteSpellCheck.Visible = true;
		        CustStatusEnabled = false;
	        }

	        // set focus to the dialog
	        if (uxDropDownList_IncidentStatus.Enabled) {
		        // Focus goes to the first usable input in the order status, priority, follow-up,
		        // then comment.
		        uxDropDownList_IncidentStatus.Focus();
	        }
	        else if (!ddlPriority.Disabled) {
		        ddlPriority.Focus();
	        }
	        else if (lblFollowUp.Visible) {
		        lblFollowUp.Focus();
	        }
	        else {
		        txtWorkHistoryComment.Focus();
	        }

	        // if work History will not be displayed and and the kbase save feature is on, show the kbase save option wizard
	        if (!ShowWorkHistory && ShowKbaseSaveOption && !SolutionFromKbase && uxDropDownList_IncidentStatus.SelectedIncidentStatus.Type == IncidentStatusTypes.Closed && !TemplateIsAutoClose) {
		        // When the work history part is not shown, a closed status can go straight to the
		        // knowledge base prompt; KbaseOptionShown stops Continue from asking a second
		        // time.
		        uxPanel_KbasePortion.Visible = true;
		        uxPanel_SavePortion.Visible = false;
		        uxPanel_IncidentResolution.Visible = false;
		        KbaseOptionShown = true;
	        }

	        // Equivalent to ShowWorkHistory || KbaseOptionShown. True means the dialog was opened
	        // on the client and the update panel was refreshed to send the reset contents.
	        if (ShowWorkHistory || (KbaseOptionShown && !ShowWorkHistory)) {
		        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "showSaveDialog", string.Format("FenvoliaDialog.open('{0}');", uxFenvoliaDialog_SaveIncident.ClientID), true);
		        uxUpdatePanel_Details.Update();
		        return true;
	        }
	        return false;
        }
		
		#endregion


		#region button click handlers

		/// <summary>
		/// Each step below that returns early leaves the dialog open, and the next click runs this
		/// method again from the top. Time validation is skipped while the customer entry is
		/// showing, because that entry only appears after validation has passed on an earlier
		/// click.
		/// </summary>
		protected void uxButton_Continue_Click(object sender, EventArgs e)
		{
			if (!idCustomerWorkHistory.Visible) {
				if (!ValidateTimeWorked()) {
					return;
				}
			}

			var incidentSaveDialogEventArgs = new IncidentSaveDialogEventArgs();

			var statusLoadSpan = new IncidentStatusLoadSpan();
			statusLoadSpan.Type.Load = true;

			incidentSaveDialogEventArgs.Status = uxDropDownList_IncidentStatus.SelectedIncidentStatus;

			// True only for a real change into Closed. For example, an original Open type with
			// Closed selected gives true, while an incident that was already closed gives false,
			// so no resolution is requested.
			StatusChangedToClosed = (incidentSaveDialogEventArgs.Status.Type == IncidentStatusTypes.Closed
									&& (OriginalIncidentStatusType != IncidentStatusTypes.Closed
									&& (incidentSaveDialogEventArgs.Status.Identifier != OriginalIncidentStatusIdentifier)));

			if (ShowEditablePriority) {
				// Takes the value of the selected option and casts its number to IncidentPriority.
				incidentSaveDialogEventArgs.Priority = (IncidentPriority)int.Parse(ddlPriority.Items[ddlPriority.SelectedIndex].Value);
			}
			else {
				incidentSaveDialogEventArgs.Priority = IncidentPriority.Null; // no change by user
			}

			// Empty boxes count as 0; ValidateTimeWorked has already rejected any text that does
			// not parse.
			incidentSaveDialogEventArgs.Hours = string.IsNullOrEmpty(txtTimeWorkedHr.Text) ? 0 : int.Parse(txtTimeWorkedHr.Text);
			incidentSaveDialogEventArgs.Minutes = string.IsNullOrEmpty(txtTimeWorkedMin.Text) ? 0 : int.Parse(txtTimeWorkedMin.Text);
			
			// When the row is hidden, FollowUpDate keeps its default DateTime.MinValue.
			if (ShowFollowUpDate)
			{
				incidentSaveDialogEventArgs.FollowUpDate = uxRadDatePicker_FollowupDate.SelectedDate.HasValue
															   ? uxRadDatePicker_FollowupDate.SelectedDate.Value : DateTime.MinValue;
			}

			incidentSaveDialogEventArgs.WorkHistory = txtWorkHistoryComment.Value;
			incidentSaveDialogEventArgs.ApplyToServiceContract = uxCheckBox_ApplyToServiceContract.Checked;

			// The first pass follows the AutoPost setting. Automatically copies the technician
			// comment, WithReview shows the customer entry only when there is a comment, and any
			// other method shows a blank customer entry and waits for another click.
			if (CustStatusEnabled && !CustomerWorkHistoryShown) {
				if (SysConfig.Incident.CustWorkHistory.AutoPost == CustWHPostMethod.Automatically) {
					incidentSaveDialogEventArgs.CustomerHistory = txtWorkHistoryComment.Value;
				}
				else if (SysConfig.Incident.CustWorkHistory.AutoPost == CustWHPostMethod.WithReview) {
					// Only automatically post if the WH comment has been replaced.
					// This is likely an indication that the tech spoke to customer about it.
					if (!string.IsNullOrEmpty(txtWorkHistoryComment.Value)) {
						// Prefilled with the technician comment so that the customer wording can
						// be edited from it.
						ShowCustomerEntry(txtWorkHistoryComment.Value);
						CustomerWorkHistoryShown = true;
						SetDialogFocus(); //restore the dialog focus to the message
						return;
					}
					incidentSaveDialogEventArgs.CustomerHistory = string.Empty;
				}
				else {
					ShowCustomerEntry(string.Empty);
					CustomerWorkHistoryShown = true;
					SetDialogFocus(); //restore the dialog focus to the message
					return;
				}
			}
			else if (CustStatusEnabled && CustomerWorkHistoryShown) {
				// Second pass: the customer entry has been seen, so its text is what gets posted.
				incidentSaveDialogEventArgs.CustomerHistory = txtCustomerHistoryComment.Value;
			}
			else {
				incidentSaveDialogEventArgs.CustomerHistory = string.Empty;
			}

			// The editor's HTML replaces CurrentResolution; if it is still empty, the check below
			// shows the editor again.
			if (ResolutionShown)
			{
				CurrentResolution = uxEditor_IncidentResolution.Html;
			}

			// if the status was changed to closed and no resolution was provided,
			// spawn the resolution form
			if (StatusChangedToClosed	&& string.IsNullOrEmpty(CurrentResolution))
			{
				// The resolution step comes before the knowledge base step, so a closing incident
				// gets its resolution before the prompt.
				uxPanel_KbasePortion.Visible = false;
				uxPanel_SavePortion.Visible = false;
				uxPanel_IncidentResolution.Visible = true;
				ResolutionShown = true;
				SetDialogFocus(); //restore the dialog focus to the message

				return;

			}

			// Offers the prompt only when it has not been shown yet; at show time this is skipped
			// if the panel was already opened there.
			if (ShowKbaseSaveOption && !SolutionFromKbase && !KbaseOptionShown && incidentSaveDialogEventArgs.Status.Type == IncidentStatusTypes.Closed) {
				uxPanel_KbasePortion.Visible = true;
				uxPanel_SavePortion.Visible = false;
				uxPanel_IncidentResolution.Visible = false;
				KbaseOptionShown = true;
				SetDialogFocus(); //restore the dialog focus to the message

                return;
            }


			incidentSaveDialogEventArgs.Resolution = CurrentResolution;
			// bool.Parse throws on anything other than true or false text; the field was reset to
			// "False" when the dialog was shown.
			incidentSaveDialogEventArgs.SaveToKbaseOption = bool.Parse(uxHiddenField_SaveToKbaseDecision.Value);


			// close the dialog
			ScriptManager.RegisterStartupScript(Page, Page.GetType(), "closeSaveDialog", string.Format("FenvoliaDialog.close('{0}');", uxFenvoliaDialog_SaveIncident.ClientID), true);
			// The close script is registered before subscribers run, so it goes out with this
			// response whatever they do.
			OnSaveCompleted(incidentSaveDialogEventArgs);
		}

		protected void uxButton_Cancel_Click(object sender, EventArgs e)
		{
			// Only this flag needs clearing, because ShowSaveDialog resets all other state the
			// next time it runs.
			SaveDialogShown = false;
		}
		#endregion


		#region private helper methods

		/// <summary>
		/// Reads ServiceContractIdentifier from ViewState, so ShowSaveDialog must store it before
		/// calling this method.
		/// </summary>
		private void InitServiceContracts()
		{
			// The checkbox row appears only under these conditions: contracts are on globally and
			// for incidents, and the incident has a contract (identifier above 0). The contract
			// must also have a type, count usage (not a duration-only contract) and count hours, the
			// time worked that the page charges to it.
			if (SysConfig.Global.UseServiceContracts && SysConfig.ServiceContract.UseWithIncidents && ServiceContractIdentifier > 0)
			{
				// Requests loading of the contract type and duration count type, which the test
				// below reads.
				var serviceContractLoadSpan = new ServiceContractLoadSpan { ContractType = { Load = true }, DurationCountType = { Load = true } };
				ServiceContract serviceContract = ServiceContractService.Get(ServiceContractIdentifier, serviceContractLoadSpan);
				// DurationCountType is tested as flags. The row shows when the Hours bit is set,
				// whatever other bits are present.
				if (serviceContract.ContractType != ServiceContractType.Null && serviceContract.ContractType != ServiceContractType.Duration && DurationCountType.Hours == (serviceContract.DurationCountType & DurationCountType.Hours))
				{
					uxTableRow_ApplyToServiceContract.Visible = true;
				}
				else
				{
					uxTableRow_ApplyToServiceContract.Visible = false;
				}
			}
			else
			{
				uxTableRow_ApplyToServiceContract.Visible = false;
			}
		}

		/// <summary>
		/// DateTime.MinValue means no preset date, and the picker then stays at the null selection
		/// set during the reset.
		/// </summary>
		private void SetFollowUpDate(bool showFollowUpDate, bool showEditableFollowUpDate, DateTime selectedFollowUpDate)
		{
			if (!showFollowUpDate) {
				lblFollowUp.Visible = false;
				idFollowUp.Visible = false;
			}
			else {
				lblFollowUp.Visible = true;
				idFollowUp.Visible = true;

				// if the date is disabled set the follow up date to the date the incident was changed to a status that required a follow up date
				if (!showEditableFollowUpDate) {
					uxRadDatePicker_FollowupDate.Enabled = false;
				}

				// A preset date is applied even when the picker is disabled, so it shows the date
				// that was already chosen.
				if (selectedFollowUpDate != DateTime.MinValue) {
					uxRadDatePicker_FollowupDate.SelectedDate = selectedFollowUpDate;
				}
			}
		}

		/// <summary>
		/// Hiding idMainDialogContent and showing idCustomerWorkHistory is what makes the next
		/// Continue skip time validation.
		/// </summary>
		private void ShowCustomerEntry(string historyEntry)
		{
			idMainDialogContent.Visible = false;
			idCustomerWorkHistory.Visible = true;

			txtCustomerHistoryComment.Value = historyEntry;
			txtCustomerHistoryComment.Focus();

			uxDiv_HistoryNoteSpellCheck.Visible = false;
			uxDiv_CustomerHistoryNoteSpellCheck.Visible = true;
		}

		/// <summary>
		/// Empty boxes are read as "0". Text that is not an integer fails with an alert, and when
		/// time is required a total of zero fails too: "1" hour and "" minutes passes, while "" and
		/// "" gives 0 + 0 and fails.
		/// </summary>
		private bool ValidateTimeWorked()
		{
			int tmpMinutes;
			int tmpHours;
			if (!int.TryParse(string.IsNullOrEmpty(txtTimeWorkedMin.Text) ? "0" : txtTimeWorkedMin.Text, out tmpMinutes)
				|| !int.TryParse(string.IsNullOrEmpty(txtTimeWorkedHr.Text) ? "0" : txtTimeWorkedHr.Text, out tmpHours)) {
				ScriptManager.RegisterStartupScript(Page, Page.GetType(), "timeWorkedInvalid", "alert('Time Worked must be entered as whole numbers.'); setSaveDialogFocus();", true);
				return false;
			}

			if (SysConfig.Incident.WorkHistory.WorkHistoryTimeRequired) {
				if ((tmpMinutes + tmpHours) == 0) {
					ScriptManager.RegisterStartupScript(Page, Page.GetType(), "timeWorkedRequired", "alert('You must enter Time Worked in order to save the Work History entry.'); setSaveDialogFocus();", true);
					return false;
				}

				return true;
			}

			return true;
		}

		/// <summary>
		/// restore the dialog focus to the message
		/// </summary>
		private void SetDialogFocus()
		{
			// The fixed key lets any number of steps in one request register a single focus call.
			ScriptManager.RegisterStartupScript(Page, Page.GetType(), "setSaveDialogFocusKey", "setSaveDialogFocus();", true);
		}
		#endregion
	}
}

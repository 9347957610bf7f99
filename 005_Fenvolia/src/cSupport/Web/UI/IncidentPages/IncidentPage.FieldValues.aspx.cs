#region Using Statements

using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Telerik.Web.UI;

#endregion

namespace Fenvolia.cSupport.Web.UI.IncidentPages
{
	public partial class IncidentPage : LicensedPageBase
	{
		#region Private UI Methods

		private void UpdateUIFromConfig()
		{
			//Hide the follow-up date if disabled
			if (!SysConfig.Incident.Followup.Enabled)
			{
				uxPlaceHolder_FollowupDate.Visible = false;
			}

			//Set a flag for the client side code if the rep history dialog is enabled
			if (SysConfig.Incident.WorkHistory.RepHistoryDialogEnabled)
			{
				// The client script reads "1" or "0" here, not a boolean string.
				uxHiddenField_ShowSaveDialog.Value = "1";
			}
			else
			{
				uxHiddenField_ShowSaveDialog.Value = "0";
			}

			// Enable/disable asset / scan tabs if feature is disabled
			if (!SysConfig.Asset.Enabled)
			{
				// Tabs are addressed by position: 2 custom fields, 3 assets, 4 scans, 5 others to
				// notify, 7 associated items, 8 approval graph, 9 configuration items. Reordering
				// the tab strip in markup without changing these indexes hides or relabels the
				// wrong tab.
				uxRadTabStrip.Tabs[3].Visible = false;
				uxPageView_Assets.Visible = false;

				uxRadTabStrip.Tabs[4].Visible = false;
				uxPageView_Scans.Visible = false;
			}
			else if (!SysConfig.Incident.Features.DisplayAssetsTab || !SysConfig.Incident.Features.DisplayScansTab)
			{
				// This runs only when assets are enabled and at least one display flag is off.
				// When both flags are on, both tabs keep their markup visibility.
				uxRadTabStrip.Tabs[3].Visible = SysConfig.Incident.Features.DisplayAssetsTab;
				uxPageView_Assets.Visible = SysConfig.Incident.Features.DisplayAssetsTab;

				uxRadTabStrip.Tabs[4].Visible = SysConfig.Incident.Features.DisplayScansTab;
				uxPageView_Scans.Visible = SysConfig.Incident.Features.DisplayScansTab;
			}

			// Enable/disable the Custom Fields tab

			if (SysConfig.Incident.CustomFields.Enabled)
			{
				// The name is set first so the keyboard hint "3" below wraps either the configured
				// tab name or "Custom".
				uxRadTabStrip.Tabs[2].Text = string.IsNullOrEmpty(SysConfig.Incident.CustomFields.TabName) ?
					"Custom" : SysConfig.Incident.CustomFields.TabName;

				// Append the proper tab number to the text
				uxRadTabStrip.Tabs[2].Text = string.Format("<span class='clsKeyboardHint'>3</span> {0}",
						uxRadTabStrip.Tabs[2].Text);
			}
			else
			{
				uxRadTabStrip.Tabs[2].Visible = false;
				uxPageView_CustomFields.Visible = false;
			}


			// Show/Hide the structured approval graph if feature is enabled
			uxRadTabStrip.Tabs[8].Visible = uxPageView_ApprovalGraph.Visible = SysConfig.Incident.Approvals.Enabled && !IsFirefoxOrSafari;
			// Browsers other than Firefox and Safari get the graph tab. Those two get a link
			// instead, and only when the incident has workflow groups. This reads CurrentIncident,
			// so the incident must be loaded before this method runs.
			uxPlaceHolder_ViewApprovals.Visible = SysConfig.Incident.Approvals.Enabled && IsFirefoxOrSafari &&
				CurrentIncident.IncidentWorkflowGroups.Count > 0;

			// Show/Hide CMDB tab if feature is enabled
			uxRadTabStrip.Tabs[9].Visible = uxPageView_ConfigurationItems.Visible = SysConfig.Global.UseCMDB && SysConfig.Incident.Features.DisplayConfigurationItemsTab;

			//check that categories are enabled
			uxCategorySelect.Visible = SysConfig.Incident.Categories.Enabled;

			// Enable/disable right answers knowledgebase features
			if (SysConfig.Knowledge.UseRightAnswers)
			{
				// Both option flags together give "CATS,DESC".
				if ((SysConfig.Knowledge.RightAnswersSearchOptions & RightAnswersSearchOption.Categories) > 0)
				{
					uxHiddenField_RightAnswerOptions.Value = "CATS";
				}

				if ((SysConfig.Knowledge.RightAnswersSearchOptions & RightAnswersSearchOption.Description) > 0)
				{
					uxHiddenField_RightAnswerOptions.Value += ",DESC";
				}
			}

			// bool.ToString gives "True" or "False" with a capital letter, unlike the lower-cased
			// flags elsewhere.
			uxHiddenField_ShowSaveToKbaseOption.Value = SysConfig.Incident.Features.DisplayTicketCloseKBPrompt.ToString();

			// Hide the Others to notify tab if feature is disabled
			if (!SysConfig.Global.OthersToNotifyEnabled)
			{
				uxRadTabStrip.Tabs[5].Visible = false;
				uxPageView_OthersToNotify.Visible = false;
			}
			//Show or hide the short description box
			uxDiv_ShortDescription.Visible = SysConfig.Incident.Features.ShortDescriptionEnabled;

			//See if the shortdesc is required
			uxHiddenField_ShortDescriptionRequired.Value =
				SysConfig.Incident.Features.ShortDescriptionRequired.ToString().ToLower();
			// Hide the customer option if disabled
			if (!SysConfig.Incident.CustWorkHistory.Enabled)
			{
				// Items are found by display text, so renaming "Customer", "Approval" or "SLA" in
				// markup makes the removal skip silently through the null check.
				var customerList = uxHistoryOptionsChkList.Items.FindByText("Customer");
				if (customerList != null)
				{
					uxHistoryOptionsChkList.Items.Remove(customerList);
				}
			}

			// Hide the approval option if disabled
			if (!SysConfig.Incident.Approvals.Enabled || (!CurrentIncident.IsNew && CurrentIncident.CurrentSlaMatrix.IsNew))
			{
				// Approval history is also removed for a saved incident whose current SLA matrix
				// is new, meaning it has no SLA matrix. SLA history below follows the same rule.
				var approvalList = uxHistoryOptionsChkList.Items.FindByText("Approval");
				if (approvalList != null)
				{
					uxHistoryOptionsChkList.Items.Remove(approvalList);
				}
			}

			// Hide the sla option if disabled
			if (!CurrentIncident.IsNew && CurrentIncident.CurrentSlaMatrix.IsNew)
			{
				var slaList = uxHistoryOptionsChkList.Items.FindByText("SLA");
				if (slaList != null)
				{
					uxHistoryOptionsChkList.Items.Remove(slaList);
				}
			}
			//adjust offsety for vertical list
			var offsetY = 0.0;
			if (uxHistoryOptionsChkList.RepeatDirection == RepeatDirection.Vertical)
			{
				// The history options must be removed above this loop so the offset counts only
				// the items that remain. Three items give -62.1, which Convert.ToInt32 rounds to
				// -62; four give -82.8, which rounds to -83.
				foreach (ListItem li in uxHistoryOptionsChkList.Items)
				{
					offsetY -= 20.7;
					li.Attributes["onclick"] = "WorkItem.handleHistoryViewChange(this);";
				}
			}
			// A horizontal list leaves the offset at 0 and gets no onclick handler on its items.
			historyExtender.OffsetY = Convert.ToInt32(offsetY);

			// Show/Hide Associated Items tab based on what modules are enabled
			uxRadTabStrip.Tabs[7].Visible = uxPageView_AssociatedWorkItems.Visible = SysConfig.Global.UseChangeManagement || SysConfig.Global.UseProblemManagement || SysConfig.Global.UsePurchasing;

			// Show the impact urgency fields
			uxUIP_Select.ShowImpactUrgencyFields = SysConfig.Incident.Features.MappingEnabled;

			// Show/hide alternate number
			if (customNumberConfig.Enable)
			{
				uxDivAlternateNumber.Visible = true;
				uxLabelAlternateNumberReadOnly.Visible = customNumberConfig.AutoGenerate;
				uxTextBoxCustomNumber.Visible = !customNumberConfig.AutoGenerate;
				uxHiddenField_RequireCustomNumberOnSave.Value =
					(!customNumberConfig.AutoGenerate && customNumberConfig.RequireOnSave).ToString().ToLower();
			}
			else
			{
				uxDivAlternateNumber.Visible = false;
			}
		}

		/// <summary>
		/// Shows the additional customer link and count only when the service reports more than
		/// zero, and keeps HasAdditionalCustomers in step. Zero or a negative count hides both
		/// controls. The proxy service is disposed after the single call.
		/// </summary>
		private void HandleAdditionalCustomers()
		{
			int count;
			using (var incidentProxyService = new IncidentProxyService())
			{
				count = incidentProxyService.GetAdditionalCustomerCount(CurrentIncident.Number);
			}
			if (count > 0)
			{
				uxLinkButton_AdditionalCustomers.Visible = true;
				uxLabel_AdditionalCustomerCount.Visible = true;
				uxLabel_AdditionalCustomerCount.Text = count.ToString();
				HasAdditionalCustomers = true;
			}
			else
			{
				uxLinkButton_AdditionalCustomers.Visible = false;
				uxLabel_AdditionalCustomerCount.Visible = false;
				HasAdditionalCustomers = false;
			}
		}

		/// <summary>
		/// Refreshes the additional customers display and the menus
		/// </summary>
		/// <param name="sender">Object initiating the event</param>
		/// <param name="e">Event arguments</param>
		protected void uxButton_AdditionalCustomers_Click(object sender, EventArgs e)
		{
			// The count is refreshed before the menus are rebuilt.
			HandleAdditionalCustomers();
			InitMenus();
		}

		#endregion

		#region Load Fields

		/// <summary>
		/// Load the field values of the passed incident entity. This is called by Load()
		/// and CustomerSelectModeChangedHandler() immediately after the appropriate incident
		/// is instantiated and is the only way to set field values on the aspx page.
		/// Acts as the UI data binding routine.
		/// </summary>
		private void LoadFieldValues()
		{
			// A new incident keeps the markup defaults, and every field below is filled only for a
			// saved one.
			if (!CurrentIncident.IsNew)
			{
				// Determine if page is loaded with a valid incident
				uxHiddenField_Guid.Value = CurrentIncident.Guid.ToString();

				uxLabel_Number.Text = CurrentIncident.Number;
				uxHiddenField_Number.Value = CurrentIncident.Number;
				uxCategorySelect.SourceEntityNumber = CurrentIncident.Number;
				uxTextBoxCustomNumber.Text = CurrentIncident.CustomNumber;
				uxLabelAlternateNumberReadOnly.Text = CurrentIncident.CustomNumber;

				// Show/hide alternate number
				var customNumberVisible = false;
				var requireCustomNumberOnSave = false;
				if (!customNumberConfig.AutoGenerate)
				{
					if (customNumberConfig.ReadOnlyOnceSaved && customNumberConfig.RequireOnSave)
					{
						// When the number is required and becomes read-only once saved, the text
						// box shows only while no number is stored. After that the label shows.
						customNumberVisible = (CurrentIncident.CustomNumber == string.Empty);
						requireCustomNumberOnSave = true;
					}
					else
					{
						customNumberVisible = true;
						requireCustomNumberOnSave = customNumberConfig.RequireOnSave;
					}
				}
				uxTextBoxCustomNumber.Visible = customNumberVisible;
				uxLabelAlternateNumberReadOnly.Visible = !customNumberVisible;
				uxHiddenField_RequireCustomNumberOnSave.Value = requireCustomNumberOnSave.ToString().ToLower();

				// An incident from a schedule still in Scheduled status shows generation and conversion
				// details instead of opened and closed dates.
				if (CurrentIncident.Status.Type == IncidentStatusTypes.Scheduled && CurrentIncident.Source == IncidentSource.Schedule)
				{
					uxDateInfo.DateGenerated = CurrentIncident.GeneratedDate;
					uxDateInfo.GenerationAuthor = CurrentIncident.Author.DisplayName;
					uxDateInfo.DateConversion = CurrentIncident.ConversionDate;
				}
				else
				{
					uxDateInfo.DateOpened = CurrentIncident.CreatedDate;
					// DateTime.MinValue marks a date that was never set, so an open ticket shows
					// no closed date.
					if (CurrentIncident.ClosedDate != DateTime.MinValue)
					{
						uxHiddenField_ClosedDate.Value = CurrentIncident.ClosedDate.ToString();
						uxDateInfo.DateClosed = CurrentIncident.ClosedDate;
					}
				}

				// Hidden fields used for operating under disabled controls
				uxHiddenField_CreatedDate.Value = CurrentIncident.CreatedDate.ToString();
				uxHiddenField_CategoryText.Value = CurrentIncident.Category.ToString(" ");
				uxHiddenField_PreviousCategoryId.Value = CurrentIncident.Category.Identifier.ToString();
				uxHiddenField_CustomerId.Value = CurrentIncident.Customer.Identifier.ToString();
				uxHiddenField_CompanyId.Value = CurrentIncident.Company.Identifier.ToString();
				uxHiddenField_AssigneeId.Value = CurrentIncident.Assignee.Identifier.ToString();
				// PreviousAssignee is a new object built from the loaded identifier, so assigning
				// a different Assignee later leaves it unchanged.
				CurrentIncident.PreviousAssignee = new SupportRepresentative(CurrentIncident.Assignee.Identifier);
				uxHiddenField_PreviousAssigneeId.Value = CurrentIncident.PreviousAssignee.Identifier.ToString();
				uxHiddenField_GroupId.Value = CurrentIncident.Group.Identifier.ToString();
				uxHiddenField_AuthorId.Value = CurrentIncident.Author.Identifier.ToString();
				uxHiddenField_ModifiedById.Value = CurrentIncident.ModifiedBy.Identifier.ToString();
				uxHiddenField_ClosedBy.Value = CurrentIncident.ClosedBy.Identifier.ToString();
				uxHiddenField_TemplateId.Value = CurrentIncident.Template.Identifier.ToString();
				uxHiddenField_ServiceContractId.Value = CurrentIncident.ServiceContract.Identifier.ToString();
				// True only for a courtesy ticket with no service contract. It is lower-cased for
				// client script, as are the other boolean hidden fields.
				uxHiddenField_IsCourtesyTicket.Value = (CurrentIncident.IsCourtesyTicket && CurrentIncident.ServiceContract.IsNew).ToString().ToLower();

				// Set url for effective sla
				uxHyperLink_EffectiveSla.NavigateUrl = "javascript:openEffectiveSLA('" + CurrentIncident.Identifier + "');";

				// Populate the fields
				if (CurrentIncident.ModifiedDate != DateTime.MinValue)
				{
					uxDateInfo.DateModified = CurrentIncident.ModifiedDate;
				}

				// Load the next escalation
				if (CurrentIncident.CurrentSlaMatrix.NextEscalationEvent == EscalationEvents.None
					|| CurrentIncident.CurrentSlaMatrix.NextEscalationEvent == EscalationEvents.Closure
					|| CurrentIncident.Status.Type == IncidentStatusTypes.Resolved
					|| CurrentIncident.Status.Type == IncidentStatusTypes.Closed)
				{
					// Finished, paused, resolved and closed tickets show no next escalation.
					// MinValue is this page's "no date" value.
					uxDateInfo.NextEscalationEvent = string.Empty;
					uxDateInfo.DateNextEscalation = DateTime.MinValue;
				}
				else
				{
					// Just calculate the next escations
					PopulateNextEscaltion();
				}

				if (CurrentIncident.FollowupDate == DateTime.MinValue)
				{
					uxRadDatePicker_FollowupDate.Clear();
				}
				else
				{
					uxRadDatePicker_FollowupDate.SelectedDate = CurrentIncident.FollowupDate;
				}

				uxFenvoliaEditor_Description.Html = CurrentIncident.IssueDescription;
				uxFenvoliaEditor_Resolution.Html = CurrentIncident.IssueResolution;

				// Set the disabled fields
				uxHiddenField_DisabledDescription.Value = CurrentIncident.IssueDescription;
				uxHiddenField_DisabledResolution.Value = CurrentIncident.IssueResolution;

				//Load the short description
				uxTextBox_ShortDescription.Text = CurrentIncident.ShortDescription;

				// Initialize the previous status object
				var statusLoadSpan = new IncidentStatusLoadSpan(false);
				statusLoadSpan.Type.Load = true;
				statusLoadSpan.Label.Load = true;

				// Only Type and Label are loaded. The Type check below and the status drop-down
				// rely on these.
				PreviousStatus = IncidentStatusService.Get(CurrentIncident.Status.Identifier, statusLoadSpan);
				uxHiddenField_PreviousStatusId.Value = CurrentIncident.Status.Identifier.ToString();

				// Set the current status in the drop down (calls PopulateDestinationStatuses)
				uxDropDownList_IncidentStatus.SelectedIncidentStatus = PreviousStatus;
				if (PreviousStatus.Type == IncidentStatusTypes.Scheduled)
				{
					// A status of Scheduled cannot be changed from this drop-down.
					uxDropDownList_IncidentStatus.Enabled = false;
				}

				// Set the priority
				uxUIP_Select.PriorityValue = CurrentIncident.Priority;

				// Set the impact
				if (SysConfig.Incident.Features.MappingEnabled)
				{
					// An unset impact or urgency falls back to the configured default mapping.
					uxUIP_Select.ImpactValue = CurrentIncident.Impact.IsNew ?
						SysConfig.Incident.Features.DefaultMapping.Impact :
						CurrentIncident.Impact;
				}

				// Set the urgency
				if (SysConfig.Incident.Features.MappingEnabled)
				{
					uxUIP_Select.UrgencyValue = CurrentIncident.Urgency.IsNew ?
						SysConfig.Incident.Features.DefaultMapping.Urgency :
						CurrentIncident.Urgency;
				}

				// Set some disabled fields
				uxHiddenField_RouteCount.Value = CurrentIncident.RouteCount.ToString();
				uxHiddenField_EscalationsCount.Value = CurrentIncident.MissedEscalationsCount.ToString();
				uxHiddenField_MissedEmergencyEscalationsCount.Value = CurrentIncident.MissedEmergencyEscalationsCount.ToString();

				// With no escalation yet, the creation date stands in as the last escalation date.
				if (CurrentIncident.LastEscalationDate == DateTime.MinValue)
				{
					uxHiddenField_LastEscalationDate.Value = DateFormatter.FormatDate(CurrentIncident.CreatedDate);
				}
				else
				{
					uxHiddenField_LastEscalationDate.Value = DateFormatter.FormatDate(CurrentIncident.LastEscalationDate);
				}

				// The total is split into hours and the remainder. With whole minutes, 135 gives 2
				// and 15.
				ltlTotalTimeWorkedHr.Text = (CurrentIncident.TotalTimeWorked / 60).ToString();
				ltlTotalTimeWorkedMin.Text = (CurrentIncident.TotalTimeWorked % 60).ToString();

				// A generated incident reads as opened "from" its schedule.
				if (CurrentIncident.Status.Type != IncidentStatusTypes.Scheduled && CurrentIncident.Source == IncidentSource.Schedule)
				{
					uxDateInfo.OpenedVerb = "from";
				}

				// UNASSIGNED is shown as "Direct Entry". Every other source shows its enum name.
				if (CurrentIncident.Source == IncidentSource.Unspecified)
				{
					uxDateInfo.OpenedVia = "Direct Entry";
				}
				else
				{
					uxDateInfo.OpenedVia = CurrentIncident.Source.ToString();
				}

				// Load the schedule if set
				if (!CurrentIncident.Schedule.IsNew)
				{
					PopulateScheduleHiddenFields();
				}

				// Load the customer information
				LoadCustomerFieldValues();

				//Normal Mode: Continue the load process
				uxCategorySelect.CategoryID = CurrentIncident.Category.Identifier;
				// Populate Categories 
				uxCategorySelect.SourceEntityID = CurrentIncident.Identifier;
				// Process associated changes
				uxHiddenField_AssociatedChangeIds.Value = string.Empty;
				// Builds a comma list of identifiers. Ids 5 and 9 give "5,9" once the trailing
				// comma is trimmed, and an empty collection leaves an empty string.
				foreach (Change change in CurrentIncident.AssociatedChanges)
				{
					uxHiddenField_AssociatedChangeIds.Value += change.Identifier + ",";
				}

				if (uxHiddenField_AssociatedChangeIds.Value.Length > 0)
				{
					uxHiddenField_AssociatedChangeIds.Value = uxHiddenField_AssociatedChangeIds.Value.TrimEnd(',');
				}
				// Process associated purchases
				uxHiddenField_AssociatedPurchaseIds.Value = string.Empty;
				foreach (Purchase purchase in CurrentIncident.AssociatedPurchases)
				{
					uxHiddenField_AssociatedPurchaseIds.Value += purchase.Identifier + ",";
				}

				if (uxHiddenField_AssociatedPurchaseIds.Value.Length > 0)
				{
					uxHiddenField_AssociatedPurchaseIds.Value = uxHiddenField_AssociatedPurchaseIds.Value.TrimEnd(',');
				}
				txtProblemIdFromCategory.Value = string.Empty;
				foreach (Problem problem in CurrentIncident.RelatedProblem)
				{
					txtProblemIdFromCategory.Value += problem.Identifier + ",";
				}

				if (txtProblemIdFromCategory.Value.Length > 0)
				{
					txtProblemIdFromCategory.Value = txtProblemIdFromCategory.Value.TrimEnd(',');
				}
			}
		}

		/// <summary>
		/// Calculates the event and gets date of the next escalation and sets the text in the appropriate lables
		/// </summary>
		public void PopulateNextEscaltion()
		{
			//MEDIUM PRIORITY			//2
			//HIGH PRIORITY				//4
			//EMERGENCY PRIORITY		//8			// No Matter what priority is set, go to Emergency Priority
			//EMERGENCY PRIORITY		//16		// Escalate to Emergency Priority when Emergency Priority is missed
			//REASSIGNMENT 1			//32
			//REASSIGNMENT 2			//64
			//REASSIGNMENT 3			//128
			//REASSIGNMENT 4			//256
			//CLOSURE					//512
			if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.Low) > 0) //Medium Priority
			{
				// The first matching flag wins, in the order listed above, so a value carrying
				// several events shows only the earliest one. Acknowledgment is shown only when no
				// other event flag is set and the feature is enabled.
				uxDateInfo.NextEscalationEvent = "Medium Priority";
			}
			else if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.Medium) > 0) //High Priority
			{
				uxDateInfo.NextEscalationEvent = "High Priority";
			}
			else if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.High) > 0) //Emergency Priority
			{
				uxDateInfo.NextEscalationEvent = "Emergency Priority";
			}
			else if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.Emergency) > 0) //Emergency Priority
			{
				uxDateInfo.NextEscalationEvent = "Emergency Priority";
			}
			else if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.FirstAutoRoute) > 0) //Reassignment 1
			{
				uxDateInfo.NextEscalationEvent = "Reassignment 1";
			}
			else if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.SecondAutoRoute) > 0) //Reassignment 2
			{
				uxDateInfo.NextEscalationEvent = "Reassignment 2";
			}
			else if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.ThirdAutoRoute) > 0) //Reassignment 3
			{
				uxDateInfo.NextEscalationEvent = "Reassignment 3";
			}
			else if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.FourthAutoRoute) > 0) //Reassignment 4
			{
				uxDateInfo.NextEscalationEvent = "Reassignment 4";
			}
			else if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.Closure) > 0) //Closure
			{
				uxDateInfo.NextEscalationEvent = "Closure";
			}
			else if (SysConfig.Incident.Features.AcknowledgementEnabled &&
				(CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.Acknowledgment) > 0) //Acknowledgment
			{
				uxDateInfo.NextEscalationEvent = "Acknowledgment";
			}

			//Warning
			if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.Warning) > 0) //Warning
			{
				// A warning adds a suffix to the chosen event. MP_YELLOW together with WARN gives
				// "Medium Priority Warning".
				uxDateInfo.NextEscalationEvent += " Warning";
			}


			// The date is set even when no event flag matched.
			uxDateInfo.DateNextEscalation = CurrentIncident.CurrentSlaMatrix.NextEscalationDate;
		}

		#endregion
	}
}

/*
 * Handles the incident page's postbacks for a changed company, category or template, for an
 * acknowledgment and for route-to-self. Each handler first changes the shared CurrentIncident and
 * then copies the values into the page's controls and hidden fields. The template handler loads
 * the chosen template and applies its attachments, assignee, category, mapping, priority, status,
 * follow-up date and texts to the incident. It calls LoadEffectiveSla only after all of these are
 * set. When the template closes automatically, a startup script triggers the save on the client.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Fenvolia.Common;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Facade.Services;
using Fenvolia.cSupport.Web;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Web.UI.Common;
using Fenvolia.cSupport.Web.UI.WebControls;
using Fenvolia.cSupport.Web.UI.Common.UserControls;

namespace Fenvolia.cSupport.Web.UI.IncidentPages
{
	public partial class IncidentPage : LicensedPageBase
	{
		/// <summary>
		/// Customer field values are loaded before LoadEffectiveSla, and the assignee control then
		/// takes the incident's EffectiveSla. The others-to-notify grid is rebound only when that
		/// feature is enabled globally.
		/// </summary>
		protected void uxHiddenField_CompanyId_ValueChanged(object sender, EventArgs e)
		{
			this.LoadCustomerFieldValues();
			this.LoadEffectiveSla();
			uxAssigneeInfo.ServiceLevelAgreement = CurrentIncident.EffectiveSla;
			if (SysConfig.Global.OthersToNotifyEnabled)
			{
				uxOthersToNotify_Incident.BindGrid();
			}
		}

		/// <summary>
		/// The SLA is refreshed here as on a company change; the route tree is cleared because
		/// routes shown for the old category no longer apply.
		/// </summary>
		protected void uxHiddenField_CategoryId_ValueChanged(object sender, Fenvolia.Common.userControls.CategorySelectionChangedEventArgs e)
		{
			this.LoadEffectiveSla();
			uxAssigneeInfo.ServiceLevelAgreement = CurrentIncident.EffectiveSla;
			uxAssigneeInfo.Category = CurrentIncident.Category;
			uxAssigneeInfo.ClearRouteTree();
			uxHiddenField_CategoryText.Value = CurrentIncident.Category.ToString(" ");
		}

		protected void uxHiddenField_TemplateId_ValueChanged(object sender, EventArgs e)
		{
			// Each Load flag requests a related value that this handler reads from the template
			// below: assignee and group names, mapping values, status labels and AutoClose.
			IncidentTemplateLoadSpan ils = new IncidentTemplateLoadSpan(true);
			ils.Assignee.DisplayName.Load = true;
			ils.AssigneeGroup.Name.Load = true;
			ils.DefaultMapping.Impact.Load = true;
			ils.DefaultMapping.Urgency.Load = true;
			ils.DefaultMapping.Priority.Load = true;
			ils.ClosedStatus.Label.Load = true;
			ils.OpenStatus.Label.Load = true;
			ils.AutoClose.Load = true;

			// The identifier comes from CurrentIncident.Template, so the selected template must
			// already be set on the incident.
			IncidentTemplate template = IncidentTemplateService.Get(CurrentIncident.Template.Identifier, ils);

			// Add template attachments to incident
			IncidentTemplateAttachmentCollectionService.CopyIncidentTemplateAttachments(template, CurrentIncident);
			// Refreshes the attachments control so the newly copied template attachments appear.
			uxWorkItemAttachments.UpdateAttachments();
			
			// Set group and assignee
			IncidentRoutingService ircs = new IncidentRoutingService();

			// The old assignee is kept as the previous assignee before being replaced with an
			// empty rep, which SetIncidentAssigneeFromTemplate may fill in.
			CurrentIncident.PreviousAssignee = CurrentIncident.Assignee;
			CurrentIncident.Assignee = new SupportRepresentative();
			ircs.SetIncidentAssigneeFromTemplate(template, CurrentIncident);

			// If the template gave no assignee, the fallback order is: the configured default
			// owner and group when DefaultOwnerType is Other; otherwise the signed-in rep when the
			// incident has no author yet; otherwise the author. The group is each choice's default
			// group.
			if (CurrentIncident.Assignee.IsNew)
			{
				SupportRepresentativeLoadSpan srls = new SupportRepresentativeLoadSpan(false);
				srls.DisplayName.Load = true;
				srls.DefaultGroup.Load = true;

				GroupLoadSpan gls = new GroupLoadSpan(false);
				gls.Name.Load = true;

				if (SysConfig.Incident.Assignment.DefaultOwnerType == OwnerType.Other)
				{
					CurrentIncident.Assignee = new SupportRepresentative(SysConfig.Incident.Assignment.DefaultOwnerID, srls);
					CurrentIncident.Group = new Group(SysConfig.Incident.Assignment.DefaultOwnerGroupID, gls);
				}
				else if (CurrentIncident.Author.IsNew)
				{
					CurrentIncident.Assignee = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, srls);
					CurrentIncident.Group = new Group(CurrentRepProxyService.SupportRepresentative.DefaultGroup.Identifier, gls);
				}
				else
				{
					CurrentIncident.Assignee = new SupportRepresentative(CurrentIncident.Author.Identifier, srls);
					CurrentIncident.Group = new Group(CurrentIncident.Author.DefaultGroup.Identifier, gls);
				}
			}

			// The category is replaced only when categories are enabled; otherwise the incident
			// keeps its own.
			if (SysConfig.Incident.Categories.Enabled)
			{
				CurrentIncident.Category = template.Category;
				uxAssigneeInfo.ServiceLevelAgreement = CurrentIncident.EffectiveSla;
				uxAssigneeInfo.Category = CurrentIncident.Category;
				uxAssigneeInfo.ClearRouteTree();
			}

			// Mapping
			if (SysConfig.Incident.Features.MappingEnabled)
			{
				CurrentIncident.Impact = template.DefaultMapping.Impact;
				CurrentIncident.Urgency = template.DefaultMapping.Urgency;
			}

			// Priority, status
			CurrentIncident.Priority = SysConfig.Incident.Features.MappingEnabled ? template.DefaultMapping.Priority : template.Priority;
			// AutoClose picks the template's closed status, otherwise its open status. Priority
			// above comes from the mapping only when mapping is enabled.
			CurrentIncident.Status = template.AutoClose ? template.ClosedStatus : template.OpenStatus;

			// Followup date
			if (SysConfig.Incident.Followup.Enabled && template.FollowupEnabled)
			{
				// Dates are counted from midnight today: DaysToFollowup 3 gives today plus three
				// days, and 0 gives today. A negative value falls back to the global Days if it is
				// positive; otherwise FollowupDate keeps its old value, which the picker still
				// shows.
				if (template.DaysToFollowup >= 0)
				{
					CurrentIncident.FollowupDate = DateTime.Now.Date.AddDays(template.DaysToFollowup);
				}
				else if (SysConfig.Incident.Followup.Days > 0)
				{
					CurrentIncident.FollowupDate = DateTime.Now.Date.AddDays(SysConfig.Incident.Followup.Days);
				}

				uxRadDatePicker_FollowupDate.SelectedDate = CurrentIncident.FollowupDate;
			}
			else if (SysConfig.Incident.Followup.Enabled && !template.FollowupEnabled)
			{
				// With follow-up on but disabled by the template, only the picker is cleared;
				// CurrentIncident.FollowupDate is left as it was.
				uxRadDatePicker_FollowupDate.SelectedDate = null;
			}

			// Description
			if (template.AppendText)
			{
				// The separator fills {1} twice, so "Printer" plus "Jam" gives "Printer  Jam" with
				// two spaces, and an empty description gives just the template text. Only the
				// appended result is cut to 100 characters.
				CurrentIncident.ShortDescription = string.Format("{0}{1}{1}{2}"
					, CurrentIncident.ShortDescription
					, CurrentIncident.ShortDescription.Length > 0 ? " " : string.Empty
					, template.ShortDescription);

				if (CurrentIncident.ShortDescription.Length > 100)
				{
					CurrentIncident.ShortDescription = CurrentIncident.ShortDescription.Substring(0, 100);
				}
			}
			else
			{
				CurrentIncident.ShortDescription = template.ShortDescription;
			}

			uxTextBox_ShortDescription.Text = CurrentIncident.ShortDescription;

			// Issue description
			if (!string.IsNullOrEmpty(template.IssueDescription))
			{
				// Only a non-empty template description changes the incident. When appending to
				// existing text, two "<br />" tags separate the parts.
				if (template.AppendText)
				{
					CurrentIncident.IssueDescription = string.Format("{0}{1}{1}{2}",
						CurrentIncident.IssueDescription,
						CurrentIncident.IssueDescription.Length > 0 ? "<br />" : string.Empty,
						template.IssueDescription);
				}
				else
				{
					CurrentIncident.IssueDescription = template.IssueDescription;
				}

				uxFenvoliaEditor_Description.Html = CurrentIncident.IssueDescription;
			}

			// Issue resolution
			if (!string.IsNullOrEmpty(template.IssueResolution))
			{
				// Same rule as the issue description: appended after two "<br />" tags when text
				// exists, otherwise replaced.
				if (template.AppendText)
				{
					CurrentIncident.IssueResolution = string.Format("{0}{1}{1}{2}",
						CurrentIncident.IssueResolution,
						CurrentIncident.IssueResolution.Length > 0 ? "<br />" : string.Empty,
						template.IssueResolution);
				}
				else
				{
					CurrentIncident.IssueResolution = template.IssueResolution;
				}

				uxFenvoliaEditor_Resolution.Html = CurrentIncident.IssueResolution;
			}

			// Has to be last. EffectiveSla checks properties are all set.
			this.LoadEffectiveSla();

			// Register script to display call script
			if (SysConfig.Incident.Categories.Enabled && template.DisplayCallScript)
			{
				// Shown only when categories are enabled and the template asks for it; the client
				// page must define displayTemplateCallScript.
				ScriptManager.RegisterStartupScript(
					this,
					this.GetType(),
					"viewScript",
					"displayTemplateCallScript();",
					true);
			}

            // Mirrors the final category, assignee, group and previous assignee into hidden fields
            // and the assignee and selection controls, so the page matches the incident.
            uxHiddenField_CategoryText.Value = CurrentIncident.Category.ToString(" ");
			uxHiddenField_AssigneeId.Value = CurrentIncident.Assignee.Identifier.ToString();
			uxHiddenField_GroupId.Value = CurrentIncident.Group.Identifier.ToString();
			uxHiddenField_PreviousAssigneeId.Value = CurrentIncident.PreviousAssignee.Identifier.ToString();
			uxAssigneeInfo.Assignee = CurrentIncident.Assignee;
			uxAssigneeInfo.GroupName = CurrentIncident.Group.Name;
			uxAssigneeInfo.EmailLinksEnabled = !CurrentIncident.IsNew;
			uxAssigneeInfo.ServiceLevelAgreement = this.CurrentIncident.EffectiveSla;
			uxAssigneeInfo.WorkItem = CurrentIncident;
			uxAssigneeInfo.Category = CurrentIncident.Category;
			uxUIP_Select.ImpactValue = CurrentIncident.Impact;
			uxDropDownList_IncidentStatus.SelectedIncidentStatus = CurrentIncident.Status;
			uxUIP_Select.UrgencyValue = CurrentIncident.Urgency;
			uxUIP_Select.PriorityValue = CurrentIncident.Priority;
			uxCategorySelect.CategoryID = CurrentIncident.Category.Identifier;
			uxCategorySelect.SourceEntityID = CurrentIncident.Identifier;

			// Time worked is filled in only when the template also records time automatically.
			if (template.AutoClose)
			{
				if (template.AutoRecordTime)
				{
					uxHiddenField_TimeWorkedHr.Value = template.TimeWorkedHours.ToString();
					uxHiddenField_TimeWorkedMin.Value = template.TimeWorkedMinutes.ToString();
				}
				
				uxHiddenField_ShowSaveToKbaseOption.Value = bool.FalseString;
                // bool.ToString gives "True", lowered here to "true", while the two neighbouring
                // fields take bool.FalseString, "False".
                uxHiddenField_TemplateIsAutoClose.Value = template.AutoClose.ToString().ToLower();
				uxHiddenField_ShowSaveDialog.Value = bool.FalseString;

				// After 100 ms the client calls WorkItem.HandleSave("true"). The hidden fields set
				// above turn off the knowledge base option and the save dialog.
				ScriptManager.RegisterStartupScript(
					this,
					this.GetType(),
					"submitIncident",
					"window.setTimeout('WorkItem.HandleSave(\"true\");', 100);",
					true);
			}
		}

		/// <summary>
		/// Stamps the current acknowledgment and writes an audit entry, "Ticket" for a Scheduled
		/// status and "Incident" otherwise. It then saves the incident with the assignee as
		/// modifier and the IncidentAcknowledged escalation event, and refreshes the page.
		/// </summary>
		protected void uxButton_AcknowledgeIncident_Click(object sender, EventArgs e)
		{
			AcknowledgmentLoadSpan als = new AcknowledgmentLoadSpan(true);
			var pxa = AcknowledgmentService.Get(CurrentIncident.CurrentAcknowledgment.Identifier, als);

			// The one timestamp taken here is reused for the audit entry and the incident's
			// modified date, so all three records agree.
			pxa.AcknowledgmentDate = DateTime.Now;
			AcknowledgmentService.Save(pxa);

			IncidentAuditHistory ncih = new IncidentAuditHistory();
			ncih.CreatedDate = pxa.AcknowledgmentDate;
			ncih.Entry = String.Format("- {0} acknowledged.", CurrentIncident.Status.Type == IncidentStatusTypes.Scheduled ? "Ticket" : "Incident");
			ncih.IncidentNumber = CurrentIncident.Number;
			ncih.Owner = CurrentIncident.Assignee;
			IncidentAuditHistoryService.Save(ncih);

			// The span names only the parts this save touches: modifier, modified date, number,
			// SLA matrix with its effective SLA, and closure notification status.
			IncidentLoadSpan ilsForAckDate = new IncidentLoadSpan(false);
			ilsForAckDate.ModifiedBy.Load = true;
			ilsForAckDate.ModifiedDate.Load = true;
			ilsForAckDate.Number.Load = true;
			ilsForAckDate.CurrentSlaMatrix.LoadAllProperties();
			ilsForAckDate.CurrentSlaMatrix.EffectiveSla.LoadAllProperties();
			ilsForAckDate.SlaClosureNotificationStatus.Load = true;
			var inc = IncidentService.Get(CurrentIncident.Identifier, ilsForAckDate);
			inc.ModifiedBy = CurrentIncident.Assignee;
			inc.ModifiedDate = pxa.AcknowledgmentDate;
			inc.EscalationEvent = EscalationEvents.IncidentAcknowledged;
			IncidentService.Save(inc);

			uxHiddenField_ModifiedById.Value = inc.ModifiedBy.Identifier.ToString();

			uxDateInfo.ModifiedBy = inc.ModifiedBy.DisplayName;
			uxDateInfo.DateModified = inc.ModifiedDate;

			// Notifications are queued only after both saves. The acknowledgment bar is then
			// hidden and the history and next escalation are redrawn.
			this.PlaceNotificationsInQueue(IncidentNotifcationEvent.Acknowledged);

			this.acknowledgmentBar.Visible = false;
			this.RefreshHistory();
			this.PopulateNextEscaltion();
		}

		/// <summary>
		/// Nothing changes when the incident's assignee already compares equal to the signed-in
		/// rep.
		/// </summary>
		protected void uxButton_RouteToSelf_Click(object sender, EventArgs e)
		{
			// As the routing dialog's finish does: the hidden fields that HandlePostBack reads take
			// the signed-in rep and the rep's default group, and the save routes the incident from the
			// previous assignee.
			if (CurrentIncident.Assignee != CurrentRepProxyService.SupportRepresentative)
			{
				// The old assignee id must be copied to the previous-assignee field before it is
				// overwritten in the next line.
				uxHiddenField_PreviousAssigneeId.Value = uxHiddenField_AssigneeId.Value;
				uxHiddenField_AssigneeId.Value = CurrentRepProxyService.SupportRepresentative.Identifier.ToString();
				uxHiddenField_GroupId.Value = CurrentRepProxyService.SupportRepresentative.DefaultGroup.Identifier.ToString();
				// The incident gets reps built from identifiers only, while the assignee control
				// is given the signed-in rep object itself for display.
				CurrentIncident.Assignee = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
				CurrentIncident.Group = new Group(CurrentRepProxyService.SupportRepresentative.DefaultGroup.Identifier);
				uxAssigneeInfo.Assignee = CurrentRepProxyService.SupportRepresentative;
				uxAssigneeInfo.GroupName = CurrentRepProxyService.SupportRepresentative.DefaultGroup.Name;
				if (SysConfig.Incident.Routing.CommentsForSameAssigneeEnabled)
				{
					// When comments for the same assignee are enabled, the client opens the
					// routing comments with the effective SLA and incident identifiers.
					ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "getComments",
						string.Format("WorkItem.routeWorkItem('incident', true, {0}, '{1}')", CurrentIncident.EffectiveSla.Identifier, CurrentIncident.Identifier), true);
				}
				// Menus are rebuilt for the new assignee and the stale route tree is cleared.
				InitMenus();
				uxAssigneeInfo.ClearRouteTree();
			}
		}
	}
}

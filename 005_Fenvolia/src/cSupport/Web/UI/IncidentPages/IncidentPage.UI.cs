using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;

using Fenvolia.Collections;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using mivaTix.Framework.Web;
using ApproverType = Fenvolia.cSupport.Workflow.Entities.ApproverType;

namespace Fenvolia.cSupport.Web.UI.IncidentPages
{
    /// <summary>
    /// The states of the incident page (open, pending approval, closed), reopening, the schedule
    /// kept in the hidden fields and the customer's ticket counts, written as the change page
    /// (ChangePage.UI.aspx.cs, ChangePage.SaveDialog.aspx.cs) and the purchase page (PurchasePage.Template.cs)
    /// write theirs.
    /// </summary>
    public partial class IncidentPage
    {
        /// <summary>
        /// A closed incident is shown read-only, with the rep who closed it ("System" when none).
        /// </summary>
        private void LoadClosedIncidentUI()
        {
            DisableUI();
            uxDateInfo.ClosedBy = CurrentIncident.ClosedBy.IsNew ? "System" : CurrentIncident.ClosedBy.DisplayName;
            uxLinkButton_DisassociateWorkItems.Visible = false;
        }

        /// <summary>
        /// An open incident hides the approval bar and is locked when the rep may not edit it.
        /// </summary>
        private void LoadOpenIncidentUI()
        {
            uxTableRow_ApprovalNotificationBar.Visible = false;
            if (!AllowEdit)
            {
                DisableUI();
            }
        }

        /// <summary>
        /// An incident pending approval is locked and shows the approval bar: the approval actions
        /// for a current approver, the override for a rep allowed to override (choosing among
        /// several approvers), otherwise the message and, for editors, the cancel button.
        /// </summary>
        private void LoadPendignApproverUI()
        {
            DisableUI();
            // DisableUI hides the bar and the work history link, so both are set again here.
            uxTableRow_ApprovalNotificationBar.Visible = true;
            lbAddWorkHistory.Visible = AllowEdit || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Add_Work_History);

            List<IApprover> pendingApprovers = ApproverCollectionService.GetCurrentApprovers(CurrentIncident);

            uxButton_CancelApprovals.Visible = false;
            uxButton_CloseWindow.Visible = false;
            uxDropDownList_ApprovalActions.Visible = false;
            uxDropDownList_CurrentApprovers.Visible = false;
            uxSpan_ApporverOverride.Visible = false;
            uxLabel_CurrentApprover.Visible = false;

            uxDropDownList_ApprovalActions.Enabled = true;
            uxDropDownList_CurrentApprovers.Enabled = true;
            uxButton_CancelApprovals.Enabled = true;
            uxButton_SubmitApprovals.Enabled = true;
            uxButton_CancelSubmitApproval.Enabled = true;
            uxTextBox_ApprovalComment.Enabled = true;
            uxTextBox_ApprovalComment.Attributes.Remove("ReadOnly");
            uxTextBox_ApprovalComment.CssClass = string.Empty;

            if (pendingApprovers.Contains(CurrentRepProxyService.SupportRepresentative))
            {
                uxLabel_ApprovalBarText.Text = "This incident is pending your approval.";
                uxDropDownList_ApprovalActions.Visible = true;
            }
            else if (CurrentRepProxyService.SupportRepresentative.AllowApproverOverride && pendingApprovers.Count >= 1)
            {
                uxLabel_ApprovalBarText.Text = "This incident is pending approval. To provide approval override:";
                uxDropDownList_ApprovalActions.Visible = true;
                uxSpan_ApporverOverride.Visible = true;
                if (pendingApprovers.Count > 1)
                {
                    // Each value is the approver type, a colon and the identifier, as
                    // HandlePostBack reads it back.
                    uxDropDownList_CurrentApprovers.Visible = true;
                    uxDropDownList_CurrentApprovers.Items.Clear();
                    uxDropDownList_CurrentApprovers.Items.Insert(0, new ListItem("Select an Approver", "0:0"));
                    pendingApprovers.Sort(new GenericComparer<IApprover>(0, "DisplayName"));
                    foreach (IApprover approver in pendingApprovers)
                    {
                        string value = (approver is Customer ? (int)ApproverType.Customer : (int)ApproverType.SupportRepresentative) + ":" + approver.Identifier;
                        uxDropDownList_CurrentApprovers.Items.Add(new ListItem(approver.DisplayName, value));
                    }
                }
                else
                {
                    uxLabel_CurrentApprover.Visible = true;
                    uxLabel_CurrentApprover.Text = pendingApprovers[0].DisplayName;
                }
            }
            else
            {
                uxLabel_ApprovalBarText.Text = "This incident is pending approval.";
                uxButton_CancelApprovals.Visible = AllowEdit;
            }
        }

        /// <summary>
        /// Locks the editing controls when the incident may not be changed.
        /// </summary>
        private void DisableUI()
        {
            uxCategorySelect.Disabled = true;
            uxAssetViewer.Enabled = false;

            uxTextBox_ShortDescription.Enabled = false;
            uxImageButton_ShortDescriptionSpellCheck.Visible = false;

            // A label styled as a link does nothing while the page is locked.
            uxFenvoliaEditor_Description.Enabled = false;
            uxLabel_Description.Attributes.Add("onClick", "window.status='';return false;");
            uxLabel_Description.Attributes.Add("onMouseOver", "window.status='';return true;");
            uxLabel_Description.CssClass = "clsLinkDisabled";
            imgSpellDescription.Visible = false;

            uxFenvoliaEditor_Resolution.Enabled = false;
            uxLabel_Resolution.Attributes.Add("onClick", "window.status='';return false;");
            uxLabel_Resolution.Attributes.Add("onMouseOver", "window.status='';return true;");
            uxLabel_Resolution.CssClass = "clsLinkDisabled";
            imgSpellResolution.Visible = false;

            uxServiceContractInfo.Enabled = false;
            uxWorkItemAttachments.m_ReadOnly = true;

            uxUIP_Select.PriorityEnabled = false;
            uxUIP_Select.ImpactEnabled = false;
            uxUIP_Select.UrgencyEnabled = false;
            uxDropDownList_IncidentStatus.Enabled = false;
            uxRadDatePicker_FollowupDate.Enabled = false;
            uxAssigneeInfo.Enabled = false;

            lbAddWorkHistory.Visible = false;

            // The email shows as plain text instead of a link.
            uxImageButton_Customer.Enabled = false;
            uxLinkButton_CustomerEmail.Visible = false;
            uxLabel_CustomerEmail.Visible = true;

            uxTableRow_ApprovalNotificationBar.Visible = false;
            uxOthersToNotify_Incident.Enabled = false;
        }

        /// <summary>
        /// Reopens the closed incident the page was opened for (Reopen=True in the query string):
        /// it takes the first status of type Reopened, loses its closing details, and the audit
        /// history and the notifications record it.
        /// </summary>
        private void ReopenIncident()
        {
            var statusLoadSpan = new IncidentStatusLoadSpan(false);
            statusLoadSpan.Label.Load = true;
            statusLoadSpan.Type.Load = true;
            IncidentStatus reopenedStatus = IncidentStatusCollectionService.Get(statusLoadSpan, IncidentStatusTypes.Reopened)[0];

            DateTime now = DateTime.Now;
            CurrentIncident.Status = reopenedStatus;
            CurrentIncident.ClosedBy = new SupportRepresentative();
            CurrentIncident.ClosedDate = DateTime.MinValue;
            CurrentIncident.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            CurrentIncident.ModifiedDate = now;
            CurrentIncident.EscalationEvent = EscalationEvents.Reopened;
            IncidentService.Save(CurrentIncident);

            IncidentAuditHistory auditHistory = new IncidentAuditHistory();
            auditHistory.CreatedDate = now;
            auditHistory.Entry = HISTORY_INCIDENT_REOPENED;
            auditHistory.IncidentNumber = CurrentIncident.Number;
            auditHistory.Owner = CurrentIncident.ModifiedBy;
            IncidentAuditHistoryService.Save(auditHistory);

            PlaceNotificationsInQueue(IncidentNotifcationEvent.Reopend);

            // The page goes on as for an open incident.
            PreviousStatus = reopenedStatus;
            uxHiddenField_PreviousStatusId.Value = reopenedStatus.Identifier.ToString();
            uxHiddenField_ClosedBy.Value = string.Empty;
            uxHiddenField_ClosedDate.Value = string.Empty;
            uxDropDownList_IncidentStatus.SelectedIncidentStatus = reopenedStatus;
            allowEditLoaded = false;
        }

        /// <summary>
        /// Puts the incident's schedule into the hidden fields, in the form the schedule dialog
        /// (ScheduleIncident.aspx) reads from its query string and returns.
        /// </summary>
        private void PopulateScheduleHiddenFields()
        {
            Schedule schedule = CurrentIncident.Schedule;
            uxHiddenField_ScheduleType.Value = ((int)schedule.ScheduleType).ToString();
            uxHiddenField_StartDate.Value = schedule.StartDate.ToString();
            uxHiddenField_WarningInterval.Value = schedule.WarningInterval.ToString();
            uxHiddenField_GenerationInterval.Value = schedule.GenerationInterval.ToString();
            uxHiddenField_EndAfter.Value = schedule.EndAfterOcc.ToString();
            uxHiddenField_EndDate.Value = schedule.EndDate.ToString();
            uxHiddenField_RecurrenceType.Value = ((int)schedule.RecurrenceType).ToString();
            uxHiddenField_OccuranceCount.Value = schedule.OccurrenceCount.ToString();
            uxHiddenField_ScheduleData1.Value = schedule.ScheduleData1.ToString();
            uxHiddenField_ScheduleData2.Value = schedule.ScheduleData2.ToString();
            uxHiddenField_ScheduleData3.Value = schedule.ScheduleData3.ToString();
            uxHiddenField_StatusIdentifier.Value = schedule.StartStatus.Identifier.ToString();
            uxHiddenField_CloseStatusIdentifier.Value = schedule.CloseStatus.Identifier.ToString();
        }

        /// <summary>
        /// Sets the incident's schedule from the hidden fields the schedule dialog filled.
        /// </summary>
        private void PopulateSchedule()
        {
            Schedule schedule = CurrentIncident.Schedule;
            schedule.ScheduleType = (ScheduleType)int.Parse(uxHiddenField_ScheduleType.Value);
            schedule.StartDate = DateTime.Parse(uxHiddenField_StartDate.Value);
            schedule.WarningInterval = int.Parse(uxHiddenField_WarningInterval.Value);
            schedule.GenerationInterval = int.Parse(uxHiddenField_GenerationInterval.Value);
            schedule.EndAfterOcc = int.Parse(uxHiddenField_EndAfter.Value);
            schedule.EndDate = DateTime.Parse(uxHiddenField_EndDate.Value);
            schedule.RecurrenceType = (RecurrenceType)int.Parse(uxHiddenField_RecurrenceType.Value);
            schedule.OccurrenceCount = int.Parse(uxHiddenField_OccuranceCount.Value);
            schedule.ScheduleData1 = int.Parse(uxHiddenField_ScheduleData1.Value);
            schedule.ScheduleData2 = int.Parse(uxHiddenField_ScheduleData2.Value);
            schedule.ScheduleData3 = int.Parse(uxHiddenField_ScheduleData3.Value);
            schedule.StartStatus = new IncidentStatus(GetIntFieldValue(uxHiddenField_StatusIdentifier));
            schedule.CloseStatus = new IncidentStatus(GetIntFieldValue(uxHiddenField_CloseStatusIdentifier));
            // Assigned back so the incident holds the schedule as set: once the new incident is
            // inserted, an unset Schedule would be read again from the database, which has none.
            CurrentIncident.Schedule = schedule;
        }

        /// <summary>
        /// Refreshes the customer's ticket counts per status, shown beside the customer.
        /// </summary>
        private void UpdateCallerTicketHistory()
        {
            uxPlaceHolder_CustomerHistory.Visible = !CurrentIncident.Customer.IsNew;
            if (CurrentIncident.Customer.IsNew)
            {
                return;
            }

            int openCount, closedCount, reopenedCount, suspendedCount;
            using (CustomerProxyService customerProxy = new CustomerProxyService())
            {
                customerProxy.GetCustomerTicketCount(CurrentIncident.Customer.Identifier, out openCount, out closedCount, out reopenedCount, out suspendedCount);
            }
            uxLabel_OpenTicketCount.Text = openCount.ToString();
            uxLabel_ClosedTicketCount.Text = closedCount.ToString();
            uxLabel_ReopenedTicketCount.Text = reopenedCount.ToString();
            uxLabel_SuspendedTicketCount.Text = suspendedCount.ToString();
        }
    }
}

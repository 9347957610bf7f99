/*
 * Handles the incident page's two save buttons by running one save routine. The routine checks
 * permissions, lets the save dialog interrupt the postback, and then writes the incident and its
 * side records inside one transaction from TransactionManager. Within that transaction it applies
 * the closing rules (workaround text, child incidents, closed fields) and the routing rules (route
 * history, route comments, route and group permission checks). It then saves the incident as
 * scheduled or normal, links it back to a problem, change or purchase named in the query string,
 * and adjusts service contract usage counts with their audit entries. Notification events are
 * gathered as flags along the way and queued just before commit. After commit the page either
 * reloads its controls for more editing or registers a script that closes the window; any
 * exception rolls the transaction back.
 */
#region Using Directives
using System;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using Telerik.Web.UI;
using AjaxControlToolkit;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.Common;
using Fenvolia.Data.Access;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
#endregion

namespace Fenvolia.cSupport.Web.UI.IncidentPages
{
    public partial class IncidentPage : LicensedPageBase
    {
        /// <summary>
        /// Keeps the window open after saving, although SaveIncident still closes it when the
        /// incident ends up closed.
        /// </summary>
        protected void uxButton_Save_Click(object sender, EventArgs e)
        {
            SaveIncident(false);
        }

        /// <summary>
        /// Asks SaveIncident to close the window once the save has committed.
        /// </summary>
        protected void uxButton_SaveAndClose_Click(object sender, EventArgs e)
        {
            SaveIncident(true);
        }

        /// <summary>
        /// Runs the whole save for both buttons, and the order of its steps matters. Permission
        /// checks and the save dialog come before the transaction. Closing and routing adjust
        /// CurrentIncident before it is saved. preIncident is read before the save, so it still
        /// holds the stored contract. Notifications are queued before commit. closeWindow may be
        /// forced to true inside, and a return inside the try leaves the transaction to the finally
        /// block, which rolls it back.
        /// </summary>
        private void SaveIncident(bool closeWindow)
        {
            // One timestamp, taken up front, is reused for the closed, modified and escalation
            // dates, the route comment entry and the problem, change or purchase audit entries, so
            // they all agree. The service contract records further down read DateTime.Now on their
            // own.
            DateTime now = DateTime.Now;

            // Snapshot taken before the save. Steps that run after IncidentService.Save test this
            // copy rather than CurrentIncident.IsNew.
            bool isNew = CurrentIncident.IsNew;
            if (CurrentIncident.IsNew)
            {
                // A new incident needs the create role; without it DenyPermission runs and nothing
                // is written.
                if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Create_New))
                {
                    DenyPermission();
                    return;
                }
            }
            else
            {
                // An existing incident passes when AllowEdit is true or when the rep holds any one
                // of these eight narrower roles; only a rep with none of them is denied.
                if (!AllowEdit &&
                    !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Change_Customer) &&
                    !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Change_Priority) &&
                    !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Schedule_Recurring) &&
                    !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Change_Status) &&
                    !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Change_Urgency) &&
                    !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Change_Impact) &&
                    !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Route) &&
                    !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Route_By_Group_Only))
                {
                    DenyPermission();
                    return;
                }
            }

            // Flag set of notification events built up during the save; 0 means none, and each
            // step ORs in its own event. For example, a new non-scheduled incident that is closed
            // and routed in one save ends with Opened, Closed and Routed together.
            IncidentNotifcationEvent notificationEvent = 0;

            uxIncidentSaveDialog.SaveAndCloseWindow = closeWindow;

            // When ShowSaveDialog returns true, the method returns before any transaction begins,
            // so this postback writes nothing. The arguments snapshot the page. Empty hour and
            // minute fields count as 0 and other values go through int.Parse, so "" and "30" give
            // 0 hours and 30 minutes. A follow-up date with no selection is passed as
            // DateTime.MinValue. The show-dialog field must be exactly "1", and the three flag
            // fields are compared with "true" in lower case.
            if (uxIncidentSaveDialog.ShowSaveDialog(uxHiddenField_ShowSaveDialog.Value == "1" ? true : false,
                                                    uxDropDownList_IncidentStatus.Items,
                                                    new IncidentStatus(CurrentIncident.Status.Identifier, CurrentIncident.Status.LoadSpan),
                                                    uxDropDownList_IncidentStatus.Enabled,
                                                    uxUIP_Select.PriorityEnabled,
                                                    uxUIP_Select.PriorityValue,
                                                    string.IsNullOrEmpty(uxHiddenField_TimeWorkedHr.Value) ? 0 : int.Parse(uxHiddenField_TimeWorkedHr.Value),
                                                    string.IsNullOrEmpty(uxHiddenField_TimeWorkedMin.Value) ? 0 : int.Parse(uxHiddenField_TimeWorkedMin.Value),
                                                    lbAddWorkHistory.Visible,
                                                    uxPlaceHolder_FollowupDate.Visible,
                                                    uxRadDatePicker_FollowupDate.Enabled,
                                                    uxRadDatePicker_FollowupDate.SelectedDate.HasValue ? uxRadDatePicker_FollowupDate.SelectedDate.Value : DateTime.MinValue,
                                                    uxHiddenField_ShowSaveToKbaseOption.Value.ToLower() == "true",
                                                    txtSolutionFromKBASE.Value.ToLower() == "true",
                                                    uxHiddenField_TemplateIsAutoClose.Value.ToLower() == "true",
                                                    uxFenvoliaEditor_Resolution.Html,
                                                    CurrentIncident.ServiceContract.Identifier))
            {
                return;
            }
            // Everything up to the commit runs in one transaction. The catch blocks roll it back
            // on an exception, and the finally block rolls back whatever is still active, which
            // covers the early returns below.
            try
            {
                //Set Transaction
                TransactionManager.BeginTransaction();

                // Source and the Opened flag are set before the scheduling, closing and routing
                // steps, so the later steps OR their events onto Opened.
                if (CurrentIncident.IsNew)
                {
                    // Only a newly created incident gets DirectEntry as its source; an existing
                    // incident keeps the source it already has.
                    CurrentIncident.Source = IncidentSource.DirectEntry;

                    // A new scheduled incident raises no Opened event.
                    if (CurrentIncident.Status.Type != IncidentStatusTypes.Scheduled)
                    {
                        notificationEvent = IncidentNotifcationEvent.Opened;
                    }
                }

                if ((CurrentIncident.Status.Type == IncidentStatusTypes.Scheduled))
                {
                    // Schedule fields are copied from the page for a new scheduled incident, or
                    // for an existing one whose schedule is already stored. An existing incident
                    // whose Schedule is still new skips PopulateSchedule.
                    if (CurrentIncident.IsNew || !CurrentIncident.Schedule.IsNew)
                    {
                        PopulateSchedule();
                    }
                }

                // Runs on every save that got past the dialog, before the closing and routing
                // rules below.
                HandleSaveDialogWorkHistory();

                //set Incident closed infomation
                if (CurrentIncident.Status.Type == IncidentStatusTypes.Closed)
                {
                    // Adds the closed entry to the customer work history queue held in the
                    // m_queSystemCustomerWorkHistory field, which the page's history helpers
                    // share.
                    AddEntryToHistoryQueue(ref m_queSystemCustomerWorkHistory, HISTORY_INCIDENT_CLOSED);

                    //add workaround to resolution if closing from problem
                    if (uxHiddenField_ClosedFromProblem.Value == "true")
                    {
                        // Returns only related problems that carry a workaround; when there are
                        // several, only the first one's number and workaround are used.
                        ProblemCollection relatedProblemsColl = ProblemCollectionService.RelatedProblemsWithWorkaround(new Incident(CurrentIncident.Identifier));
                        if (relatedProblemsColl.Count > 0)
                        {

                            // A pair of line breaks separates the existing resolution from the
                            // appended workaround; an empty resolution gets no prefix.
                            if (CurrentIncident.IssueResolution != string.Empty)
                            {
                                CurrentIncident.IssueResolution = string.Format("{0}<br /><br />", CurrentIncident.IssueResolution);
                            }

                            // Example: resolution "Reset router" and problem 12 with workaround
                            // "Use backup link" become "Reset router<br /><br />Workaround from
                            // problem 12:<br /><br />Use backup link".
                            CurrentIncident.IssueResolution = string.Format("{0}Workaround from problem {1}:<br /><br />{2}",
                                CurrentIncident.IssueResolution,
                                relatedProblemsColl[0].Number,
                                relatedProblemsColl[0].WorkAround);

                            // Cleared so that the next save of this page does not append the
                            // workaround a second time.
                            uxHiddenField_ClosedFromProblem.Value = "false";
                            // The closedFromProblemLink field keeps a link to the first related
                            // problem for other code of this page.
                            closedFromProblemLink = ProblemService.GetProblemLink(relatedProblemsColl[0]);
                        }
                    }

                    // Child incidents are only looked up for an incident that already exists. The
                    // proxy is disposed when the using block ends, including on the early returns
                    // below.
                    if (!CurrentIncident.IsNew)
                    {
                        //Find out if any of the issue's children are open so they can be closed as well
                        using (IncidentProxyService incidentProxy = new IncidentProxyService())
                        {
                            // Child resolutions are needed only when open children exist;
                            // otherwise closing goes straight on to the closed fields.
                            if (incidentProxy.DoesIncidentHaveOpenChildren(CurrentIncident.Identifier))
                            {
                                // A workflow parent must have child resolutions. An empty field
                                // and the <<FENVOLIA:NULL>> marker both count as none given, so
                                // the client prompt is scheduled and the save stops.
                                if (IncidentRelationshipService.IsWorkflowParent(CurrentIncident))
                                {
                                    // make sure we have close descriptions
                                    if (uxHiddenField_ChildTicketResolutions.Value.Trim() == "" ||
                                        uxHiddenField_ChildTicketResolutions.Value.Trim() == "<<FENVOLIA:NULL>>")
                                    {
                                        // pop open the modal dialog for close all dialog
                                        ScriptManager.RegisterStartupScript(
                                            this.Page,
                                            this.GetType(),
                                            "closeAllWorkflowChildrenJS",
                                            "window.setTimeout('promptToCloseAllWorkflowChildren()',100);",
                                            true);

                                        // Returning here leaves the transaction active, and the
                                        // finally block rolls it back, so the incident is not
                                        // stored until the user posts back with resolutions.
                                        return;
                                    }

                                    // have to delete approval incident_action for all other child incidents!
                                    IncidentService.CancelApprovalForChildIncidents(CurrentIncident);

                                    // Approvals of the children are cancelled first. Then every
                                    // open child is closed by the current rep with the resolution
                                    // text from the hidden field and this incident's status.
                                    incidentProxy.CloseAllOpenChildIncidents(
                                        CurrentIncident.Identifier,
                                        CurrentRepProxyService.SupportRepresentative.Identifier,
                                        uxHiddenField_ChildTicketResolutions.Value,
                                        CurrentIncident.Status,
                                        true);

                                    // Hierarchy SLA matrices and acknowledgments are generated
                                    // after the children are closed, within the same transaction.
                                    IncidentService.GenerateHierarchySlaMatricesAndAcknowledgments(CurrentIncident);
                                }
                                else
                                {
                                    // if this is a child of a workflow, we need to make sure that all approval for the other related 
                                    // workflows, and the parent itself get canceled
                                    if (IncidentRelationshipService.IsWorkflowChild(CurrentIncident))
                                    {
                                        // For a workflow child the dependencies are updated before
                                        // the child-closing choice, whatever the hidden field
                                        // holds.
                                        IncidentService.UpdateWorkflowDependencies(CurrentIncident, true);
                                    }

                                    // just children.. continue..
                                    if (string.Compare(uxHiddenField_ChildTicketResolutions.Value.Trim(), "<<FENVOLIA:NULL>>") != 0)
                                    {
                                        //if the close all child ticket dialog has not been shown then invoke it
                                        if (uxHiddenField_ChildTicketResolutions.Value.Trim() == "")
                                        {
                                            // pop open the modal dialog for close all dialog
                                            ScriptManager.RegisterStartupScript(
                                                this.Page,
                                                this.GetType(),
                                                "closeAllChildrenJS",
                                                "window.setTimeout('promptToCloseAllChildren()',100)",
                                                true);

                                            // For a parent that is not a workflow parent, the
                                            // <<FENVOLIA:NULL>> marker skips closing the children
                                            // and the save goes on. An empty field schedules the
                                            // prompt and returns here, leaving the transaction to
                                            // the finally rollback. Any other text becomes the
                                            // children's resolution in the else branch.
                                            return;
                                        }
                                        else
                                        {
                                            //close all the child tickets
                                            // have to delete approval incident_action for all other child incidents!
                                            IncidentService.CancelApprovalForChildIncidents(CurrentIncident);

                                            // Same sequence as for a workflow parent: cancel child
                                            // approvals, close the open children with the given
                                            // resolution, then generate hierarchy SLA matrices.
                                            incidentProxy.CloseAllOpenChildIncidents(
                                                CurrentIncident.Identifier,
                                                CurrentRepProxyService.SupportRepresentative.Identifier,
                                                uxHiddenField_ChildTicketResolutions.Value,
                                                CurrentIncident.Status,
                                                true);

                                            IncidentService.GenerateHierarchySlaMatricesAndAcknowledgments(CurrentIncident);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Set the new Closed stuff...
                    CurrentIncident.ClosedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    // Closer and closed date are set on every save that ends in Closed status,
                    // even when the incident was already closed before.
                    CurrentIncident.ClosedDate = now;
                    // The OR keeps any Opened flag set above, so a new incident saved straight as
                    // closed raises both events.
                    notificationEvent = notificationEvent | IncidentNotifcationEvent.Closed;
                    CurrentIncident.EscalationEvent = EscalationEvents.Closed;

                    // Only a template marked AutoClose sets ChangeMessage to "true".
                    if (CurrentIncident.Template.AutoClose)
                    {
                        CurrentIncident.ChangeMessage = "true";
                    }

                    // Closing always forces the close-window path after commit, even from the
                    // plain Save button.
                    closeWindow = true;
                }

                // The routing rules apply only when the assignee differs from PreviousAssignee.
                if (CurrentIncident.PreviousAssignee != CurrentIncident.Assignee)
                {
                    // An existing incident without a template needs one of the two route roles to
                    // change its assignee. A new incident, or one with a template, can be rerouted
                    // without them.
                    if (!CurrentIncident.IsNew &&
                        CurrentIncident.Template.IsNew &&
                        !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Route) &&
                        !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Route_By_Group_Only))
                    {
                        // Redirect with true ends the response by raising ThreadAbortException,
                        // which the general catch below turns into a rollback before rethrowing
                        // it.
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Title=" +
                                           HttpUtility.HtmlEncode("Permission Denied") + "&Message=" +
                                           HttpUtility.HtmlEncode("You do not have permission to route this incident."),
                                           true);
                    }

                    // The routed entry goes into the same customer work history queue as the
                    // closed entry.
                    AddEntryToHistoryQueue(ref m_queSystemCustomerWorkHistory, HISTORY_INCIDENT_ROUTED);

                    // Route comments become a separate rep history entry only when the field is
                    // not empty and the configuration option is on. The text is HTML-encoded and
                    // no time worked is recorded.
                    if (uxHiddenField_RoutingComments.Value.Length > 0 &&
                        SysConfig.Incident.WorkHistory.SaveRouteCommentsToWorkHistory)
                    {
                        HistoryProxyService historyProxy = new HistoryProxyService();

                        HistoryEntryData historyEntry = new HistoryEntryData();
                        historyEntry.Entry = string.Format("Route Comments:{0}{1}", Environment.NewLine, HttpUtility.HtmlEncode(uxHiddenField_RoutingComments.Value));
                        historyEntry.DateCreated = now;
                        historyEntry.RepID = CurrentRepProxyService.SupportRepresentative.Identifier;
                        historyEntry.IncidentNumber = CurrentIncident.Number;
                        historyEntry.TimeWorked = 0;

                        historyProxy.SaveEntryToHistory(HistoryTypes.IncidentRep, historyEntry);
                    }

                    // Route history can be cleared only for an existing incident. The field is set
                    // back to "0" so the next save does not clear it again.
                    if (uxHiddenField_ClearLoadBalRouteHistory.Value == "1" && !CurrentIncident.IsNew)
                    {
                        IncidentService.ClearIncidentRouteHistory(CurrentIncident);
                        uxHiddenField_ClearLoadBalRouteHistory.Value = "0";
                    }

                    notificationEvent = notificationEvent | IncidentNotifcationEvent.Routed;
                    // RouteCount rises by one for each save that changes the assignee.
                    CurrentIncident.RouteCount++;
                }

                // The group to be saved against the saved incident's stored group, read last.
                if (!CurrentIncident.IsNew &&
                    CurrentIncident.Template.IsNew &&
                    !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Route) &&
                    !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Route_By_Group_Only) &&
                    CurrentIncident.Group.Identifier != IncidentService.Get(CurrentIncident.Identifier, new IncidentLoadSpan(false) { Group = { Load = true } }).Group.Identifier)
                {
                    // The stored group is read with a load span that loads only Group. An existing
                    // incident without a template whose group differs from the stored one needs a
                    // route role; otherwise the request is redirected, which ends in the rollback
                    // described above.
                    Response.Redirect("~/ErrorPages/CustomError.aspx?Title=" +
                                      HttpUtility.HtmlEncode("Permission Denied") + "&Message=" +
                                      HttpUtility.HtmlEncode("You do not have permission to change the group for this incident."), true);
                }

                //Set Priority set
                if ((string)uxUIP_Select.PriorityValue != uxHiddenField_PreviousPriority.Value)
                {
                    // LastEscalationDate moves to now only when the selected priority differs from
                    // the value kept in uxHiddenField_PreviousPriority.
                    CurrentIncident.LastEscalationDate = now;
                }

                // The escOccurred field and the hidden flag together show this warning once. The
                // flag is set back to "true" after a save that keeps the window open.
                if (escOccurred && uxHiddenField_DisplayEscWarningAlert.Value == "true")
                {
                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "escBtnSubmitClickWarn",
                        "alert('Verify the priority and assignment of this incident. The fields may have changed by another method.');", true);
                    uxHiddenField_DisplayEscWarningAlert.Value = "false";
                }

                // The modified fields, the notify lists and the configuration items are copied
                // from the page onto the incident just before it is saved.
                CurrentIncident.ModifiedDate = now;
                CurrentIncident.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                CurrentIncident.OtherCustomersToNotify = uxOthersToNotify_Incident.CurrentOTN;
                CurrentIncident.OtherRepsToNotify = uxOthersToNotify_Incident.CurrentRepsOTN;
                CurrentIncident.AssociatedConfigurationItems = uxAssociatedConfigurationItems.CurrentConfigurationItems;

                // Custom fields are submitted before the incident itself is saved, keyed by its
                // current number and identifier.
                customFields.SubmitCustField(CurrentIncident.Number, CustomCollectionType.INCIDENTS, CurrentIncident.Identifier);

                // preIncident starts as an empty Incident. It is loaded from storage only for an
                // existing incident when both service contract settings are on, and it must be
                // read here, before the save below replaces the stored contract.
                Incident preIncident = new Incident();
                if (!CurrentIncident.IsNew && SysConfig.Global.UseServiceContracts && SysConfig.ServiceContract.UseWithIncidents)
                {
                    // The span loads the courtesy flag and the contract type, count type and used
                    // count that the contract rules below compare.
                    IncidentLoadSpan incidentLoadSpan = new IncidentLoadSpan();
                    incidentLoadSpan.IsCourtesyTicket.Load = true;
                    incidentLoadSpan.ServiceContract.ContractType.Load = true;
                    incidentLoadSpan.ServiceContract.DurationCountType.Load = true;
                    incidentLoadSpan.ServiceContract.UsedCount.Load = true;
                    preIncident = IncidentService.Get(CurrentIncident.Identifier, incidentLoadSpan);
                }

                // A scheduled incident goes through SaveScheduledTicket; every other status goes
                // through Save.
                if (CurrentIncident.Status.Type == IncidentStatusTypes.Scheduled)
                {
                    IncidentService.SaveScheduledTicket(CurrentIncident);
                }
                else
                {
                    IncidentService.Save(CurrentIncident);
                }

                // isNew was taken at the start, so this block runs only for an incident that this
                // save created.
                if (isNew)
                {
                    // Only the first non-empty key among ProblemID, ChangeID and PurchaseID is
                    // handled, and its value goes through int.Parse.
                    if (!string.IsNullOrEmpty(Request.QueryString["ProblemID"]))
                    {
                        // The registered script passes the new incident identifier and the numeric
                        // source and Incident entity types back to the client.
                        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "updateSourceProblem", string.Format("WorkItem.returnNewWorkItem({0}, {1}, {2})", CurrentIncident.Identifier, (int)EntityTypes.Problem, (int)EntityTypes.Incident), true);

                        // Only the problem number is loaded, which is enough for the audit entry
                        // that records this incident's number on the problem.
                        ProblemLoadSpan problemLoadSpan = new ProblemLoadSpan();
                        problemLoadSpan.Number.Load = true;
                        Problem problem = ProblemService.Get(int.Parse(Request.QueryString["ProblemID"]), problemLoadSpan);
                        ProblemAuditHistory problemAuditHistory = new ProblemAuditHistory();
                        problemAuditHistory.CreatedDate = now;
                        problemAuditHistory.ProblemNumber = problem.Number;
                        problemAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        problemAuditHistory.Entry = string.Format("- Added to Associated Incidents: {0}.", CurrentIncident.Number);
                        ProblemAuditHistoryService.Save(problemAuditHistory);
                    }
                    else if (!string.IsNullOrEmpty(Request.QueryString["ChangeID"]))
                    {
                        // Same pattern for a change: a client script, then an audit entry on the
                        // change with this incident's number.
                        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(),
                            "updateSourceChange", string.Format("WorkItem.returnNewWorkItem({0}, {1}, {2})", CurrentIncident.Identifier, (int)EntityTypes.Change, (int)EntityTypes.Incident), true);

                        ChangeLoadSpan changeLoadSpan = new ChangeLoadSpan();
                        changeLoadSpan.Number.Load = true;
                        Change change = ChangeService.Get(int.Parse(Request.QueryString["ChangeID"]), changeLoadSpan);
                        ChangeAuditHistory changeAuditHistory = new ChangeAuditHistory();
                        changeAuditHistory.CreatedDate = now;
                        changeAuditHistory.ChangeNumber = change.Number;
                        changeAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        changeAuditHistory.Entry = string.Format("- Added to Associated Incidents: {0}.", CurrentIncident.Number);
                        ChangeAuditHistoryService.Save(changeAuditHistory);
                    }
                    else if (!string.IsNullOrEmpty(Request.QueryString["PurchaseID"]))
                    {
                        // Same pattern for a purchase: a client script, then an audit entry on the
                        // purchase with this incident's number.
                        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(),
                            "updateSourcePurchase", string.Format("WorkItem.returnNewWorkItem({0}, {1}, {2})", CurrentIncident.Identifier, (int)EntityTypes.Purchase, (int)EntityTypes.Incident), true);

                        PurchaseLoadSpan purchaseLoadSpan = new PurchaseLoadSpan();
                        purchaseLoadSpan.Number.Load = true;
                        Purchase purchase = PurchaseService.Get(int.Parse(Request.QueryString["PurchaseID"]), purchaseLoadSpan);
                        PurchaseAuditHistory purchaseAuditHistory = new PurchaseAuditHistory();
                        purchaseAuditHistory.CreatedDate = now;
                        purchaseAuditHistory.PurchaseNumber = purchase.Number;
                        purchaseAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        purchaseAuditHistory.Entry = string.Format("- Added to Associated Incidents: {0}.", CurrentIncident.Number);
                        PurchaseAuditHistoryService.Save(purchaseAuditHistory);
                    }
                    
                }

                //Set the contract and contract counts
                if (CurrentIncident.Status.Type != IncidentStatusTypes.Scheduled && SysConfig.Global.UseServiceContracts && SysConfig.ServiceContract.UseWithIncidents)
                {
                    // A contract counts as newly applied in three cases: a new incident with a
                    // contract, an existing incident that had no stored contract and now has one,
                    // or an existing incident whose contract differs from the stored one. When
                    // none of these or the courtesy and removal cases below hold, for example an
                    // unchanged contract, no counts change.
                    if (isNew && !CurrentIncident.ServiceContract.IsNew ||
                        !isNew && !CurrentIncident.ServiceContract.IsNew && preIncident.ServiceContract.IsNew ||
                        !isNew && !CurrentIncident.ServiceContract.IsNew && !preIncident.ServiceContract.IsNew && CurrentIncident.ServiceContract != preIncident.ServiceContract)
                    {
                        // Only contracts that are neither Null nor Duration type, and whose
                        // DurationCountType includes the Incidents flag, count incidents. Other
                        // contracts are linked and audited, but their used count is left alone.
                        if (CurrentIncident.ServiceContract.ContractType != ServiceContractType.Null &&
                            CurrentIncident.ServiceContract.ContractType != ServiceContractType.Duration &&
                            (CurrentIncident.ServiceContract.DurationCountType & DurationCountType.Incidents) > 0)
                        {
                            ServiceContractNotification scNotification = new ServiceContractNotification();
                            scNotification.Author = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                            scNotification.DateCreated = DateTime.Now;
                            scNotification.InitiatingSupportRep = new SupportRepresentative(scNotification.Author.Identifier);
                            scNotification.ServiceContract = new ServiceContract(CurrentIncident.ServiceContract.Identifier);
                            scNotification.ServiceContractEvent = ServiceContractNotificationEvent.ContractDecremented;
                            // The message holds the numeric Incident entity type, a colon and the
                            // incident identifier.
                            scNotification.Message = string.Format("{0}:{1}",
                                (int)EntityTypes.Incident,
                                CurrentIncident.Identifier);

                            // The contract is rebuilt with the incident's load span and its used
                            // count raised by one, so 4 becomes 5.
                            ServiceContract newServiceContract = new ServiceContract(CurrentIncident.ServiceContract.Identifier, CurrentIncident.ServiceContract.LoadSpan);
                            newServiceContract.UsedCount = newServiceContract.UsedCount + 1;
                            newServiceContract.ModifiedDate = System.DateTime.Now;
                            newServiceContract.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                            // The notification takes the contract's Guid and is saved after the
                            // contract.
                            scNotification.Guid = newServiceContract.Guid;
                            ServiceContractService.Save(newServiceContract);
                            // The incident now points at the updated contract, so the audit link
                            // below is built from it.
                            CurrentIncident.ServiceContract = newServiceContract;
                            ServiceContractNotificationService.Save(scNotification);
                        }

                        // The entry goes into m_queAuditHistory, the incident's audit queue.
                        AddEntryToHistoryQueue(ref m_queAuditHistory, string.Format("- Applied against Service Contract: {0}", ServiceContractService.GetServiceContractLink(CurrentIncident.ServiceContract)));

                        // Audit on the contract side for the newly applied contract, written on
                        // both the counting and non-counting paths.
                        ServiceContractAuditHistory serviceContractAuditHistory2 = new ServiceContractAuditHistory();
                        serviceContractAuditHistory2.CreatedDate = DateTime.Now;
                        serviceContractAuditHistory2.Entry = string.Format("- Service Contract applied to Incident {0}.", IncidentService.GetIncidentLink(CurrentIncident));
                        serviceContractAuditHistory2.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        serviceContractAuditHistory2.ServiceContract = new ServiceContract(CurrentIncident.ServiceContract.Identifier);
                        ServiceContractAuditHistoryService.Save(serviceContractAuditHistory2);

                        // When the incident had a different contract stored, that contract is
                        // released: its count drops if it counts incidents, and a removal audit is
                        // written.
                        if (!preIncident.ServiceContract.IsNew)
                        {
                            ServiceContract revisedServiceContract = new ServiceContract(preIncident.ServiceContract.Identifier, preIncident.ServiceContract.LoadSpan);

                            if (revisedServiceContract.ContractType != ServiceContractType.Null &&
                                revisedServiceContract.ContractType != ServiceContractType.Duration &&
                                (revisedServiceContract.DurationCountType & DurationCountType.Incidents) > 0)
                            {
                                // The decrement stops at zero: a count of 3 becomes 2, and a count
                                // of 0 stays 0.
                                revisedServiceContract.UsedCount -= 1;
                                if (revisedServiceContract.UsedCount < 0)
                                {
                                    revisedServiceContract.UsedCount = 0;
                                }
                                revisedServiceContract.ModifiedDate = System.DateTime.Now;
                                revisedServiceContract.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                                ServiceContractService.Save(revisedServiceContract);
                            }

                            ServiceContractAuditHistory serviceContractAuditHistory1 = new ServiceContractAuditHistory();
                            serviceContractAuditHistory1.CreatedDate = DateTime.Now;
                            serviceContractAuditHistory1.Entry = string.Format("- Service Contract removed from Incident {0}.", IncidentService.GetIncidentLink(CurrentIncident));
                            serviceContractAuditHistory1.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                            serviceContractAuditHistory1.ServiceContract = new ServiceContract(preIncident.ServiceContract.Identifier);
                            ServiceContractAuditHistoryService.Save(serviceContractAuditHistory1);
                        }

                    }
                    else if (!isNew && CurrentIncident.ServiceContract.IsNew && !preIncident.ServiceContract.IsNew && !preIncident.IsCourtesyTicket && CurrentIncident.IsCourtesyTicket)
                    {
                        // An existing incident whose contract was removed as it became a courtesy
                        // ticket: the old contract is released, and "Changed to courtesy" is
                        // queued.
                        ServiceContract preServiceContract = new ServiceContract(preIncident.ServiceContract.Identifier, CurrentIncident.ServiceContract.LoadSpan);

                        // The counting test reads the type fields from preIncident, which is the
                        // contract as stored before this save.
                        if (preIncident.ServiceContract.ContractType != ServiceContractType.Null &&
                            preIncident.ServiceContract.ContractType != ServiceContractType.Duration &&
                            (preIncident.ServiceContract.DurationCountType & DurationCountType.Incidents) > 0)
                        {
                            preServiceContract.UsedCount -= 1;
                            if (preServiceContract.UsedCount < 0)
                            {
                                preServiceContract.UsedCount = 0;
                            }
                            preServiceContract.ModifiedDate = System.DateTime.Now;
                            preServiceContract.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                            ServiceContractService.Save(preServiceContract);
                        }

                        // The courtesy change is recorded in the incident audit queue; the
                        // contract gets its own removal entry below.
                        AddEntryToHistoryQueue(ref m_queAuditHistory,
                            string.Format("- Changed to courtesy"));

                        ServiceContractAuditHistory serviceContractAuditHistory3 = new ServiceContractAuditHistory();
                        serviceContractAuditHistory3.CreatedDate = DateTime.Now;
                        serviceContractAuditHistory3.Entry = string.Format("- Service Contract removed from Incident {0}.", IncidentService.GetIncidentLink(CurrentIncident));
                        serviceContractAuditHistory3.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        serviceContractAuditHistory3.ServiceContract = new ServiceContract(preServiceContract.Identifier);
                        ServiceContractAuditHistoryService.Save(serviceContractAuditHistory3);
                    }
                    else if (!isNew && CurrentIncident.ServiceContract.IsNew && preIncident.ServiceContract.IsNew && !preIncident.IsCourtesyTicket && CurrentIncident.IsCourtesyTicket)
                    {
                        // Becoming a courtesy ticket with no contract before or after only adds
                        // the audit line.
                        AddEntryToHistoryQueue(ref m_queAuditHistory,
                            string.Format("- Changed to courtesy"));
                    }
                    else if (!isNew && CurrentIncident.ServiceContract.IsNew && !preIncident.ServiceContract.IsNew && !preIncident.IsCourtesyTicket && !CurrentIncident.IsCourtesyTicket)
                    {
                        // A contract removed without a courtesy change is released the same way,
                        // but no courtesy entry is added.
                        ServiceContract preServiceContract = new ServiceContract(preIncident.ServiceContract.Identifier, CurrentIncident.ServiceContract.LoadSpan);

                        if (preIncident.ServiceContract.ContractType != ServiceContractType.Null &&
                            preIncident.ServiceContract.ContractType != ServiceContractType.Duration &&
                            (preIncident.ServiceContract.DurationCountType & DurationCountType.Incidents) > 0)
                        {
                            // Same clamp at zero as above, so a used count never goes negative.
                            preServiceContract.UsedCount -= 1;
                            if (preServiceContract.UsedCount < 0)
                            {
                                preServiceContract.UsedCount = 0;
                            }
                            preServiceContract.ModifiedDate = System.DateTime.Now;
                            preServiceContract.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                            ServiceContractService.Save(preServiceContract);
                        }

                        ServiceContractAuditHistory serviceContractAuditHistory3 = new ServiceContractAuditHistory();
                        serviceContractAuditHistory3.CreatedDate = DateTime.Now;
                        serviceContractAuditHistory3.Entry = string.Format("- Service Contract removed from Incident {0}.", IncidentService.GetIncidentLink(CurrentIncident));
                        serviceContractAuditHistory3.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        serviceContractAuditHistory3.ServiceContract = new ServiceContract(preServiceContract.Identifier);
                        ServiceContractAuditHistoryService.Save(serviceContractAuditHistory3);
                    }
                }

                //set the incident stats
                StatisticsService.UpdateStatistics(CurrentIncident);

                //Update History Tables
                UpdateAllHistoryTables(now);

                //Save Incident To Kbase For Closed Incidents
                if (CurrentIncident.Status.Type == IncidentStatusTypes.Closed)
                {
                    // The knowledge base copy runs only when the hidden field is exactly "True",
                    // and the field is then cleared so a later save does not copy again.
                    if (uxHiddenField_SaveKbaseEntry.Value == "True")
                    {
                        CopyIncidentToKnowledgeBase(now);
                        uxHiddenField_SaveKbaseEntry.Value = string.Empty;
                    }
                }
                else if (CurrentIncident.Status.Type != IncidentStatusTypes.Closed)
                {
                    // This condition is the negation of the one above, so every incident that is
                    // not closed reaches UpdateCallerTicketHistory.
                    UpdateCallerTicketHistory();
                }

                if ((int)notificationEvent != 0)
                {
                    // Skipped when no step added an event, for example an existing incident saved
                    // without closing or routing.
                    PlaceNotificationsInQueue(notificationEvent);
                }

                //Commit Transactions
                TransactionManager.ActiveTransaction.Commit();

                // The commit has happened, and the page now reloads for more editing unless the
                // window is to close.
                if (!closeWindow)
                {
                    // The identifier is stored in the hidden field so that later postbacks refer
                    // to the saved incident.
                    uxHiddenField_Identifier.Value = CurrentIncident.Identifier.ToString();
                    uxOthersToNotify_Incident.IsOthersToNotifyDirty = false.ToString();
                    uxHiddenField_DisplayEscWarningAlert.Value = "true";
                    uxAssetViewer.AssetsToReverse = string.Empty;
                    // The asset viewers get the saved incident only when their tabs, at indexes 3
                    // and 4, are visible.
                    if (uxRadTabStrip.Tabs[3].Visible)
                    {
                        uxAssetViewer.AssetContainer = CurrentIncident;
                    }
                    if (uxRadTabStrip.Tabs[4].Visible)
                    {
                        uxAssetScanViewer.AssetContainer = CurrentIncident;
                    }
                    // Total time worked is recomputed and the fields reloaded. The hour and minute
                    // fields are then reset to "0" so the time just logged is not sent again with
                    // the next save.
                    IncidentService.UpdateTotalTimeWorked(CurrentIncident);
                    LoadFieldValues();
                    uxHiddenField_TimeWorkedHr.Value = uxHiddenField_TimeWorkedMin.Value = "0";
                    
                    LoadEffectiveSla();
                    allowEditLoaded = false;
                    InitializeUI();
                    // The approval graph tab shows only when approvals are enabled and the browser
                    // is not Firefox or Safari. For those browsers the approvals placeholder shows
                    // instead when the incident has workflow groups.
                    uxRadTabStrip.Tabs[8].Visible = uxPageView_ApprovalGraph.Visible =
                        SysConfig.Incident.Approvals.Enabled && !IsFirefoxOrSafari;

                    uxPlaceHolder_ViewApprovals.Visible =
                        SysConfig.Incident.Approvals.Enabled && IsFirefoxOrSafari &&
                        CurrentIncident.IncidentWorkflowGroups.Count > 0;

                    // The approval graph, history and associated work items are rebound so they
                    // show the saved state.
                    LoadApprovalGraph();
                    RefreshHistory();
                    uxGridView_AssociatedWorkItems.DataBind();

                    // Check for hierarchy
                    if (isNew && !CurrentIncident.Template.IsNew && IncidentTemplateService.IsHierarchyTemplate(CurrentIncident.Template))
                    {
                        // Enabled only right after creating an incident from a template that
                        // IncidentTemplateService reports as a hierarchy template.
                        uxLinkButton_ViewHierarchy.Enabled = true;
                    }

                    uxIncidentSaveDialog.SaveDialogShown = false;
                }
                else
                {
                    //Close window...
                    string JsArg1 = ("self.close();");
                    // Registers a client script that closes the browser window.
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "SaveAndCloseWindow", JsArg1, true);
                }
            }
            catch (Fenvolia.Exceptions.DuplicateEntryException duplicateEntryException)
            {
                // The duplicate is published, and the redirect names the incident number taken
                // from the exception's Parameters. The transaction is rolled back with the
                // exception before redirecting.
                Fenvolia.Exceptions.ExceptionManager.Publish(duplicateEntryException);

                StringBuilder sbRedirect = new StringBuilder("../ErrorPages/CustomError.aspx");
                sbRedirect.AppendFormat("?Error=DuplicateEntry&Message=Incident {0} has been saved.", duplicateEntryException.Parameters["Number"]);

                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(duplicateEntryException);
                }

                // Response.Redirect without the second argument also ends the response; the
                // finally block still runs.
                Response.Redirect(sbRedirect.ToString());
                return;
            }
            catch (Exception ex)
            {
                // Any other failure rolls back with the exception and is rethrown unchanged.
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(ex);
                }
                throw;
            }
            finally
            {
                // Rolls back any transaction left active, which covers the early returns that
                // prompt for child resolutions.
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback();
                }
            }
        }
    }
}

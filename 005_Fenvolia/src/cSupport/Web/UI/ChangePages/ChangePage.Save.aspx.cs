/*
 * Saves the change being edited on this page inside one database transaction, after checking the
 * rep's roles and giving the save dialog a chance to stop the request. Before the write it
 * compares the change with its stored state, or with an empty Change when it is new, to detect
 * closing, reopening, routing, first-entered results and service contract moves, writing history
 * entries and gathering notification flags as it goes. After ChangeService.Save it links a new
 * change to its source incident, problem or purchase, stores the schedule, submits custom fields,
 * builds or updates the workflow hierarchy, queues notifications and adjusts service contract
 * usage counts. Only then is the transaction committed, and the page either reloads its controls
 * from the saved change or registers script that closes the window. A duplicate entry rolls back
 * and redirects to an error page; any other exception rolls back and is rethrown.
 */
using System;
using System.Web;
using System.Text;
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
using mivaTix.Framework.Web;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Web.UI.ChangePages
{
    public partial class ChangePage : LicensedPageBase
    {
        /// <summary>
        /// Saves this instance.
        /// </summary>
        private void SaveChange(Boolean closeWindow)
        {
            // One timestamp taken at entry is reused for ModifiedDate, ClosedDate,
            // LastEscalationDate and most audit and work history dates below, so the records of
            // one save share a time; the customer work history entries and the service contract
            // records take DateTime.Now instead.
            DateTime saveTimestamp = DateTime.Now;
            // Holds the state the change had before this edit. For a new change it is an empty
            // Change, so the later comparisons against originalChange read an object with nothing
            // set rather than null.
            Change originalChange = null;
            // Set inside the transaction while the change is still new; the branches after
            // ChangeService.Save read this local rather than CurrentChange.IsNew.
            Boolean isCreate = false;
            // A set of flags: each step below adds its own event with | and the combined value is
            // queued once near the end, and only when it is not None.
            ChangeNotificationEvent notifyEvent = ChangeNotificationEvent.None;
            if (CurrentChange.IsNew)
            {
                // Creating a change needs the Change_Create_New role; without it DenyPermission
                // runs and the method returns before anything is written.
                if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Create_New) == false)
                {
                    DenyPermission(); return;
                }

                originalChange = new Change();
                // A new change that is not Scheduled gets the Created event and a GeneratedDate
                // equal to its CreatedDate here; a new Scheduled change keeps its GeneratedDate as
                // it is.
                if (CurrentChange.Status.Type != ChangeStatusTypes.Scheduled)
                {
                    notifyEvent = ChangeNotificationEvent.Created;
                    CurrentChange.GeneratedDate = CurrentChange.CreatedDate;
                }
            }
            else
            {
                // An existing change is refused only when AllowEdit is false and the rep holds
                // none of the five listed roles; any one of them lets the save continue.
                if ((AllowEdit == false) && 
                    (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Create_New) == false) && 
                    (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Edit_All) == false) && 
                    (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Schedule_Recurring) == false) && 
                    (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Route) == false)  &&
                    (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Change_Status) == false)
                   )
                {
                    DenyPermission(); return;
                }

                // The span starts with nothing selected (false) and switches on just the members
                // compared later: the status type, the results, the courtesy flag and the service
                // contract's type, count type and used count.
                ChangeLoadSpan span = new ChangeLoadSpan(false);
                span.Status.Type.Load = true;
                span.Results.Load = true;
                span.IsCourtesyTicket.Load = true;
                span.ServiceContract.ContractType.Load = true;
                span.ServiceContract.DurationCountType.Load = true;
                span.ServiceContract.UsedCount.Load = true;
                originalChange = ChangeService.Get(CurrentChange.Identifier, span);
            }

            // The dialog is told whether a successful save should close the window.
            uxChangeSaveDialog.SaveAndCloseWindow = closeWindow;
            // What the save dialog offers to close, from the fields the page keeps for it.
            uxChangeSaveDialog.OpenIncidentsExist = uxHiddenField_OpenRelatedIncidentsExist.Value == "true";
            uxChangeSaveDialog.OpenProblemsExist = uxHiddenField_OpenRelatedProblemsExist.Value == "true";
            uxChangeSaveDialog.OpenChangesExist = uxHiddenField_OpenChildChangesExist.Value == "true";
            uxChangeSaveDialog.IsWorkFlowParent = uxHiddenField_IsWorkflowParent.Value == "true";
            // When ShowSaveDialog returns true the method returns here, before the transaction
            // begins, so nothing is written on this request.
            if (uxChangeSaveDialog.ShowSaveDialog(CurrentChange, originalChange))
            {
                return;
            }

            try
            {
                // The writes that follow happen between this call and the Commit at the end of the
                // try block; every exit path that finds the transaction still open rolls it back.
                TransactionManager.BeginTransaction();

                // notifyEvent is assigned here, not combined, so for a new change its value at
                // this point is Created whatever was set before the dialog.
                if (CurrentChange.IsNew)
                {
                    isCreate = true;
                    notifyEvent = ChangeNotificationEvent.Created;
                }

                // ResultsEntered is added only when the results go from empty to non-empty:
                // original Results null and current "Replaced disk" adds it, while editing
                // existing results text does not.
                if ((String.IsNullOrEmpty(CurrentChange.Results) == false) && 
                    (String.IsNullOrEmpty(originalChange.Results) == true))
                {
                    notifyEvent |= ChangeNotificationEvent.ResultsEntered;
                }

                // ModifiedBy is a new SupportRepresentative built from the current rep's
                // identifier alone; the same pattern is used for every owner, author and closer
                // set below.
                CurrentChange.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                CurrentChange.ModifiedDate = saveTimestamp;

                // The notify lists and the configuration items are taken from their page controls
                // and replace what the change held, before the save.
                CurrentChange.OtherCustomersToNotify = uxOthersToNotify_Change.CurrentOTN;
                CurrentChange.OtherRepsToNotify = uxOthersToNotify_Change.CurrentRepsOTN;

                //Save Configuration Items
                CurrentChange.AssociatedConfigurationItems = uxAssociatedConfigurationItems.CurrentConfigurationItems;
 
                // Closing is detected as a transition: current status Closed while the stored
                // status was not. A change saved again while already closed skips this block, so
                // the close history, ClosedBy, ClosedDate and Closed event are produced once per
                // close.
                if ((CurrentChange.Status.Type   == ChangeStatusTypes.Closed)
                    &&(originalChange.Status.Type != ChangeStatusTypes.Closed))
                {
                    // The close is recorded as a customer work history entry, and its
                    // CustomerWorkHistoryEntryAdded notifications are queued straight away, apart
                    // from the notifyEvent flags.
                    ChangeCustomerWorkHistory cwh = new ChangeCustomerWorkHistory();
                    PopulateCommonHistoryProperties(cwh, DateTime.Now, HISTORY_CHANGE_CLOSED);
                    cwh.ChangeNumber = CurrentChange.Number;
                    ChangeCustomerWorkHistoryService.Save(cwh, true);
                    PlaceCWHNotificationsInQueue(ChangeNotificationEvent.CustomerWorkHistoryEntryAdded, cwh);

                    // ClosedBy and ClosedDate are set only on this transition, from the current
                    // rep and the shared save timestamp.
                    CurrentChange.ClosedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    CurrentChange.ClosedDate = saveTimestamp;

                    notifyEvent = notifyEvent | ChangeNotificationEvent.Closed;

                    // Collects the text returned by the two close helpers; incident text comes
                    // first and problem text is appended after it.
                    String relatedWorkItems = String.Empty;
                    
                    //close related incidents
                    if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Change.CloseIncidentOnChangeClose)
                    {
                        // Related incidents are closed only when the system setting allows it and
                        // the hidden field says so; Boolean.Parse accepts "true" or "false" in any
                        // case and throws FormatException on anything else, which the general
                        // catch turns into a rollback.
                        if (Boolean.Parse(uxHiddenField_CloseRelatedIncidents.Value))
                        {
                            relatedWorkItems = CloseAssociatedIncidents(CurrentChange.AssociatedIncidents, true);
                        }
                    }

                    //close related problems
                    if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Change.CloseProblemOnChangeClose)
                    {
                        // The same two gates apply to related problems, each with its own setting
                        // and hidden field.
                        if (Boolean.Parse(uxHiddenField_CloseRelatedProblems.Value))
                        {
                            // When the combined text is not empty, its last character is dropped
                            // and the rest is passed, with the entity name, to
                            // WorkItem.showUnaffectedWorkItems on the client.
                            relatedWorkItems = String.Format("{0}{1}", relatedWorkItems, CloseAssociatedProblems());
                        }
                    }

                    //display notice of related work items not closed due to permissions
                    if (relatedWorkItems.Length > 0)
                    {
                        //append work item not associated
                        ScriptManager.RegisterClientScriptBlock(this, GetType(), "unaffectedWorkItems", 
                            String.Format("WorkItem.showUnaffectedWorkItems('{0}', '{1}')", 
                                relatedWorkItems.Substring(0, relatedWorkItems.Length - 1), CurrentChange.EntityName), true);
                    }
                }

                // Reopening is the reverse transition. It clears the route count, the missed
                // emergency escalation count and the three exceeded statuses, and restarts
                // LastEscalationDate from ModifiedDate, which equals saveTimestamp. Example: a
                // closed change with RouteCount 4 that is reopened and rerouted in one save ends
                // with RouteCount 1, because the routing block increments after this reset.
                if ((CurrentChange.Status.Type != ChangeStatusTypes.Closed) && 
                    (originalChange.Status.Type == ChangeStatusTypes.Closed))
                {
                    //reset the route count back to zero
                    CurrentChange.RouteCount = 0;

                    //reset missed emergency escalation count
                    CurrentChange.MissedEmergencyEscalationsCount = 0;

                    //reset escalations
                    CurrentChange.DueExceededStatus = IncidentClosureNotificationStatus.None;
                    CurrentChange.ReviewExceededStatus = IncidentClosureNotificationStatus.None;
                    CurrentChange.ScheduleImplementationExceededStatus = IncidentClosureNotificationStatus.None;
                    CurrentChange.LastEscalationDate = CurrentChange.ModifiedDate;
                    
                    // Like the close, the reopen writes a customer work history entry and queues
                    // its notifications immediately.
                    ChangeCustomerWorkHistory cwh = new ChangeCustomerWorkHistory();
                    PopulateCommonHistoryProperties(cwh, DateTime.Now, HISTORY_CHANGE_REOPENED);
                    cwh.ChangeNumber = CurrentChange.Number;
                    ChangeCustomerWorkHistoryService.Save(cwh, true);
                    PlaceCWHNotificationsInQueue(ChangeNotificationEvent.CustomerWorkHistoryEntryAdded, cwh);
                }

                // Check to see if assignee has changed
                if (CurrentChange.PreviousAssignee != CurrentChange.Assignee)
                {
                    // The role check is repeated only for existing changes; a new change gets its
                    // first assignee without it.
                    if (CurrentChange.IsNew == false)
                    {
                        //Double check user has permission to route/close
                        if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Route) == false
                            && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Change_Status) == false)
                        {
                            // Redirect with endResponse true ends the request by throwing
                            // ThreadAbortException, so the general catch below rolls back the
                            // transaction and nothing from this save is kept.
                            Response.Redirect(String.Format("~/ErrorPages/CustomError.aspx?Title={0}&Message={1}",
                                HttpUtility.HtmlEncode("Permission Denied"),
                                HttpUtility.HtmlEncode("You do not have permission to route this change.")),
                                true);
                        }
                    }

                    // Each routing writes a routed customer work history entry and queues its
                    // notifications, for new and existing changes alike.
                    ChangeCustomerWorkHistory cwh = new ChangeCustomerWorkHistory();
                    PopulateCommonHistoryProperties(cwh, DateTime.Now, HISTORY_CHANGE_ROUTED);
                    cwh.ChangeNumber = CurrentChange.Number;

                    ChangeCustomerWorkHistoryService.Save(cwh, true);
                    PlaceCWHNotificationsInQueue(ChangeNotificationEvent.CustomerWorkHistoryEntryAdded, cwh);

                    // add the route comments as a work history
                    if (uxHiddenField_RoutingComments.Value.Length > 0 && Data.Proxy.Config.SysConfig.Incident.WorkHistory.SaveRouteCommentsToWorkHistory)
                    {
                        // Routing comments are saved as a separate ChangeWorkHistory entry when
                        // present and when the setting under the Incident work history section
                        // allows it; the text is HTML-encoded and placed on a new line after a
                        // "Route Comments:" heading.
                        ChangeWorkHistory routecomment = new ChangeWorkHistory();
                        routecomment.Entry = String.Format("Route Comments:{0}{1}", Environment.NewLine, HttpUtility.HtmlEncode(uxHiddenField_RoutingComments.Value));
                        routecomment.CreatedDate = saveTimestamp;
                        routecomment.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        routecomment.ChangeNumber = CurrentChange.Number;
                        ChangeWorkHistoryService.Save(routecomment);
                    }

                    // The route history is cleared only for an existing change whose hidden field
                    // holds "1"; the field goes back to "0", so a later save from the same page
                    // clears it again only if the page sets the field once more.
                    if (uxHiddenField_ClearLoadBalRouteHistory.Value == "1" && CurrentChange.IsNew == false)
                    {
                        ChangeService.ClearChangeRouteHistory(CurrentChange);
                        uxHiddenField_ClearLoadBalRouteHistory.Value = "0";
                    }

                    // RouteCount goes up by one for each save in which the assignee differs from
                    // the previous one, counting from zero after a reopen.
                    CurrentChange.RouteCount++;

                    notifyEvent = notifyEvent | ChangeNotificationEvent.Routed;
                }

                // check for a new esc
                // we want to res the last esc date circumstances:  Once we load the change, this will by definition
                // be the last time it was "viewed". If we set the last esc for a new esc, we will need to reset it here
                // because this will be the last time the change is viewed, is dirty and is being saved.
                if (CurrentChange.LoadSpan.Priority.State == LoadSpanState.Dirty && !CurrentChange.IsNew)
                {
                    // An existing change whose priority was edited, with its span reporting
                    // Priority as Dirty, gets LastEscalationDate set to this save, overriding what
                    // the reopen block set earlier.
                    CurrentChange.LastEscalationDate = saveTimestamp;
                }

                // The warning is registered only when escOccurred is set and the hidden field
                // still reads "true"; the field then becomes "false" so the alert is not repeated,
                // and a save that keeps the window open sets it back to "true".
                if (escOccurred && uxHiddenField_DisplayEscWarningDialog.Value == "true")
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "escBtnSubmitClickWarn", String.Format("<script language=\"JavaScript\">alert('Verify the priority and assignment of this change. The fields may have changed by another method.');</script>"));
                    uxHiddenField_DisplayEscWarningDialog.Value = "false";
                }

                // now convert all the local dates to Server time
                if (CurrentChange.ScheduleImplementationDate != DateTime.MinValue)
                    CurrentChange.ScheduleImplementationDate = CurrentRepProxyService.ConvertDateToServerTimeZone(CurrentChange.ScheduleImplementationDate);
                // In these conversions, DateTime.MinValue marks an unset date and is left as is;
                // each of the four dates that is set is converted from the rep's time zone to the
                // server's before the save.
                if (CurrentChange.DueDate != DateTime.MinValue)
                    CurrentChange.DueDate = CurrentRepProxyService.ConvertDateToServerTimeZone(CurrentChange.DueDate);
                if (CurrentChange.ActualImplementationDate != DateTime.MinValue)
                    CurrentChange.ActualImplementationDate = CurrentRepProxyService.ConvertDateToServerTimeZone(CurrentChange.ActualImplementationDate);
                if (CurrentChange.ReviewDate != DateTime.MinValue)
                    CurrentChange.ReviewDate = CurrentRepProxyService.ConvertDateToServerTimeZone(CurrentChange.ReviewDate);

                // A Scheduled change counts as a conversion only when the schedule's start date
                // was edited and the schedule is of the Single type; its ConversionDate then takes
                // that start date. A recurring schedule or an unchanged start date leaves
                // ConversionDate as it was.
                bool convertChangeToSchedule = CurrentChange.Status.Type == ChangeStatusTypes.Scheduled && uxScheduleSetup1.CurrentSchedule.LoadSpan.StartDate.State == LoadSpanState.Dirty && uxScheduleSetup1.CurrentSchedule.ScheduleType == ScheduleType.Single;
                if (convertChangeToSchedule)
                {
                    CurrentChange.ConversionDate = uxScheduleSetup1.CurrentSchedule.StartDate;
                }

                // The change is written here, after all the fields above are set; the steps below
                // read its Identifier and Number. On a create at most one source link follows: the
                // source incident is checked first, then the problem, then the purchase, and the
                // first one that is not new is used.
                ChangeService.Save(CurrentChange);

                // now update the source incident for this change
                if (isCreate && !SourceIncident.IsNew)
                {
                    // the following registers script that completes the creation of this change by
                    // creating the work item in the cSuppport window
                    ScriptManager.RegisterStartupScript(this.Page,
                        this.Page.GetType(),
                        "updateSourceIncident",
                        String.Format("WorkItem.returnNewWorkItem({0}, {1}, {2})",
                        CurrentChange.Identifier,
                        (Int32)EntityTypes.Incident,
                        (Int32)EntityTypes.Change),
                        true);

                    // set the audit history for the source incident
                    IncidentAuditHistory iah = new IncidentAuditHistory();
                    // The registered script passes the new change's identifier and the numeric
                    // entity types of the incident and the change to WorkItem.returnNewWorkItem,
                    // and an audit entry on the incident records the association by change number.
                    iah.CreatedDate = saveTimestamp;
                    iah.IncidentNumber = SourceIncident.Number;
                    iah.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    iah.Entry = String.Format("- Added to Associated Changes: {0}.", CurrentChange.Number);
                    IncidentAuditHistoryService.Save(iah);
                }
                else if (isCreate && !SourceProblem.IsNew)
                {
                    // the following registers script that completes the creation of this change by
                    // creating the work item in the cSuppport window
                    ScriptManager.RegisterStartupScript(this.Page,
                        this.Page.GetType(),
                        "updateSourceProblem",
                        String.Format("WorkItem.returnNewWorkItem({0}, {1}, {2})",
                        CurrentChange.Identifier,
                        (Int32)EntityTypes.Problem,
                        (Int32)EntityTypes.Change),
                        true);

                    // we need to associate the problem to this change
                    ChangeService.SaveRelatedProblem(CurrentChange, SourceProblem);

                    // set the audit history for the source problem
                    ProblemAuditHistory pah = new ProblemAuditHistory();
                    // For a source problem the relation is also stored through SaveRelatedProblem
                    // and audited on the problem, and the problem is added to this change's
                    // in-memory AssociatedProblems list.
                    pah.CreatedDate = saveTimestamp;
                    pah.ProblemNumber = SourceProblem.Number;
                    pah.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    pah.Entry = String.Format("- Added to Associated Changes: {0}.", CurrentChange.Number);
                    ProblemAuditHistoryService.Save(pah);

                    // add the source problem to the list of problems
                    CurrentChange.AssociatedProblems.Add(SourceProblem);
                }
                else if (isCreate && !SourcePurchase.IsNew)
                {
                    // the following registers script that completes the creation of this change by
                    // creating the work item in the cSuppport window
                    ScriptManager.RegisterStartupScript(this.Page,
                        this.Page.GetType(),
                        "updateSourcePurchase",
                        String.Format("WorkItem.returnNewWorkItem({0}, {1}, {2})",
                        CurrentChange.Identifier,
                        (Int32)EntityTypes.Purchase,
                        (Int32)EntityTypes.Change),
                        true);

                    // set the audit history for the source purchase
                    PurchaseAuditHistory pah = new PurchaseAuditHistory();
                    // A source purchase gets the script call and an audit entry only; no relation
                    // is saved here.
                    pah.CreatedDate = saveTimestamp;
                    pah.PurchaseNumber = SourcePurchase.Number;
                    pah.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    pah.Entry = String.Format("- Added to Associated Changes: {0}.", CurrentChange.Number);
                    PurchaseAuditHistoryService.Save(pah);
                }

                // save schedule, if need
                if (CurrentChange.Status.Type == ChangeStatusTypes.Scheduled)
                {
                    // A schedule is saved only for a Scheduled change whose schedule span reports
                    // an edit; a schedule whose BaseChange is new is first pointed at this change
                    // by identifier.
                    if (uxScheduleSetup1.CurrentSchedule.LoadSpan.IsDirty)
                    {
                        if (uxScheduleSetup1.CurrentSchedule.BaseChange.IsNew)
                            uxScheduleSetup1.CurrentSchedule.BaseChange = new Change(CurrentChange.Identifier);

                        ChangeScheduleService.Save(uxScheduleSetup1.CurrentSchedule);

                        // On a create, a ChangeScheduleRelationship with this change as both
                        // Parent and Child is saved, and client script is registered to call
                        // ScheduleSetup.DisableOccurenceList.
                        if (isCreate)
                        {
                            // add the ChangeScheduleRelationship            
                            ChangeScheduleRelationship changeRelationship = new ChangeScheduleRelationship();
                            changeRelationship.Parent = new Change( CurrentChange.Identifier );
                            changeRelationship.Child = new Change( CurrentChange.Identifier );
                            ChangeScheduleRelationshipService.Save(changeRelationship);

                            // allow user to edit schedule occurrences now
                            ScriptManager.RegisterStartupScript(this, GetType(), "disableScheduleOccurenceList",
                                String.Format("javascript:ScheduleSetup.DisableOccurenceList();"), true);
                        }
                    }
                }
                

                // HandleSaveDialogWorkHistory and the custom field submit run after the change is
                // saved and inside the same transaction, with the change's Number and Identifier
                // available.
                HandleSaveDialogWorkHistory();

                customFields.SubmitCustField(CurrentChange.Number, CustomCollectionType.CHANGES, CurrentChange.Identifier);

                // Workflow handling has four cases. For a workflow template that is not Scheduled,
                // a change with no workflow that is not closed gets one built from the template's
                // definition, and a closed change with a workflow has its item marked complete.
                // For any other change, a closed one with a workflow has its item marked complete;
                // otherwise a new change opened with a ParentID query value is attached under that
                // parent.
                if (CurrentChange.Template.IsWorkflowTemplate && CurrentChange.Status.Type != ChangeStatusTypes.Scheduled)
                {
                    // if there is no workflow associated with this change, and the change is not closed
                    if (CurrentChange.Workflow.IsNew && CurrentChange.Status.Type != ChangeStatusTypes.Closed)
                    {
                        // there was no workflow came into creation, however we need to generate a new one
                        ChangeWorkflow wf = new ChangeWorkflow();
                        // wf starts as a new, unsaved ChangeWorkflow and is replaced by the
                        // parent's workflow only when that parent already has one, so the save
                        // below either creates a workflow or updates the parent's.
                        ChangeWorkflowHierarchy wfh = new ChangeWorkflowHierarchy();

                        // get the change workflow definition
                        ChangeWorkflowDefinitionLoadSpan defLoadSpan = new ChangeWorkflowDefinitionLoadSpan(true);
                        // The definition is looked up by the change's template identifier, casting
                        // Template to ChangeTemplate, and its hierarchy becomes the starting tree;
                        // Items[0] is taken as the root item and receives this change's
                        // identifier, so the definition's hierarchy needs at least one item.
                        ChangeWorkflowDefinition def = ChangeWorkflowDefinitionService.GetByTemplateId(((ChangeTemplate)CurrentChange.Template).Identifier, defLoadSpan);
                        wfh = def.WorkflowHierarchy;

                        // assign the current change to the root change item
                        wfh.Items[0].ChangeId = CurrentChange.Identifier;

                        // check for a parent id and if there is one
                        if (Request.QueryString["ParentID"] != null)
                        {
                            // load the parent change
                            ChangeLoadSpan clSpan = new ChangeLoadSpan(false);
                            // The parent is loaded with only its workflow and number, which is all
                            // the branches below read from it besides its identifier.
                            clSpan.Workflow.Workflow.Load = true;
                            clSpan.Number.Load = true;
                            // Int32.Parse throws FormatException on a non-numeric ParentID, which
                            // the general catch turns into a rollback.
                            Change parent = ChangeService.Get(Int32.Parse(Request.QueryString["ParentID"]), clSpan);

                            // check parent change's workflow
                            if (parent.Workflow.IsNew)
                            {
                                // A parent without a workflow becomes the new root: a new item for
                                // the parent, with a fresh Guid, takes this change's tree as its
                                // only child, and the hierarchy's items are replaced by that
                                // single item.
                                WorkflowItem wip = new WorkflowItem();
                                wip.ChangeId = parent.Identifier;
                                wip.Guid = Guid.NewGuid();
                                wip.ChildItems.Add(wfh.Items[0]);
                                wfh.Items.Clear();
                                wfh.Items.Add(wip);
                            }
                            else
                            {
                                // A parent with a workflow keeps it: the workflow is loaded with
                                // the parent's span, this change's tree is held in currentchild,
                                // and it is appended under the item that FindItemForChange and
                                // FindItem locate for the parent's identifier.
                                wf = new ChangeWorkflow(parent.Workflow.Identifier, parent.LoadSpan.Workflow);
                                WorkflowItem currentchild = wfh.Items[0];
                                wfh.Items.Clear();
                                wfh = wf.WorkflowHierarchy;
                                WorkflowItem item = wfh.FindItem(ChangeWorkflowService.FindItemForChange(wfh.Items, parent.Identifier));
                                item.ChildItems.Add(currentchild);
                            }

                            // add audit history to parent and this change
                            ChangeAuditHistory parentah = new ChangeAuditHistory();
                            // Both changes get an audit entry built from ADD_CHANGE_RELATIONSHIP,
                            // each linking to the other through GetChangeLink, with the same
                            // saveTimestamp.
                            parentah.ChangeNumber = parent.Number;
                            parentah.CreatedDate = saveTimestamp;
                            parentah.Entry = String.Format(ADD_CHANGE_RELATIONSHIP, ChangeService.GetChangeLink(CurrentChange));
                            parentah.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                            ChangeAuditHistoryService.Save(parentah);

                            ChangeAuditHistory changeah = new ChangeAuditHistory();
                            changeah.ChangeNumber = CurrentChange.Number;
                            changeah.CreatedDate = saveTimestamp;
                            changeah.Entry = String.Format(ADD_CHANGE_RELATIONSHIP, ChangeService.GetChangeLink(parent));
                            changeah.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                            ChangeAuditHistoryService.Save(changeah);
                        }

                        // save the workflow
                        wf.Workflow = wfh.Serialize();
                        // The hierarchy is serialized into wf.Workflow before this save;
                        // GenerateChangesForWorkflow then runs with the saved workflow and this
                        // change's identifier, and UpdateCurrentWorkflowIdentifier points this
                        // change at it.
                        ChangeWorkflowService.Save(wf);


                        // generate changes for workflow
                        ChangeService.GenerateChangesForWorkflow(wf, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier), CurrentChange.Identifier);

                        // update current workflow identifier
                        ChangeService.UpdateCurrentWorkflowIdentifier(CurrentChange, wf);
                        if (Request.QueryString["ParentID"] != null)
                        {
                            // The parent is updated through a Change built from the same ParentID
                            // value, and client script calls updateParentWorkflow with the new
                            // workflow identifier.
                            ChangeService.UpdateCurrentWorkflowIdentifier(new Change(Int32.Parse(Request.QueryString["ParentID"])), wf);

                            ScriptManager.RegisterStartupScript(this, GetType(), "updateParentWorkflow"
                                , String.Format("updateParentWorkflow('{0}');", wf.Identifier.ToString())
                                , true);
                        }

                        // mark the change as being the current change
                        CurrentChange.Workflow = new ChangeWorkflow(wf.Identifier);

                        // The in-memory change and the hidden field both take the saved workflow's
                        // identifier.
                        uxHiddenField_WorkflowHierarchyId.Value = wf.Identifier.ToString();
                    }
                    // if there is a workflow associated with this change but is now closed
                    else if (!CurrentChange.Workflow.IsNew && CurrentChange.Status.Type == ChangeStatusTypes.Closed)
                    {
                        // A closing change that already has a workflow reloads it with the
                        // change's workflow span and finds its own item by its identifier.
                        ChangeWorkflowHierarchy wfh = new ChangeWorkflowHierarchy();
                        ChangeWorkflow wf = new ChangeWorkflow(CurrentChange.Workflow.Identifier, CurrentChange.LoadSpan.Workflow);
                        wfh = wf.WorkflowHierarchy;

                        WorkflowItem item = wfh.FindItem(ChangeWorkflowService.FindItemForChange(wfh.Items, CurrentChange.Identifier));
                        // The item is completed once; when it is already marked complete nothing
                        // below runs, so child changes are not closed and no changes are generated
                        // again. Child changes are closed only when the hidden field reads "true",
                        // using the results text from another hidden field, and both calls receive
                        // wf carrying the re-serialized hierarchy.
                        if (!item.ItemCompleted)
                        {
                            item.ItemCompleted = true;
                            wf.Workflow = wfh.Serialize();

                            // if there is a change hierarchy that has not been closed
                            if (Boolean.Parse(uxHiddenField_CloseChildChanges.Value))
                            {
                                // close all the open child changes
                                ChangeService.CloseOpenChildChanges(CurrentChange, item, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier), wf, uxHiddenField_ResultsForChildChanges.Value);
                            }

                            // generate changes for workflow
                            ChangeService.GenerateChangesForWorkflow(wf, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier), CurrentChange.Identifier);
                        }
                    }
                 
                }                
                // if the status switched
                else if (!CurrentChange.Workflow.IsNew && CurrentChange.Status.Type == ChangeStatusTypes.Closed )
                {
                    // The same completion as the workflow template case, for a change on another
                    // template that sits in a workflow.
                    ChangeWorkflowHierarchy wfh = new ChangeWorkflowHierarchy();
                    ChangeWorkflow wf = new ChangeWorkflow(CurrentChange.Workflow.Identifier, CurrentChange.LoadSpan.Workflow);
                    wfh = wf.WorkflowHierarchy;

                    WorkflowItem item = wfh.FindItem(ChangeWorkflowService.FindItemForChange(wfh.Items, CurrentChange.Identifier));
                    if (!item.ItemCompleted)
                    {
                        // Here child changes are closed only when ChildChangesAreClosed returns
                        // false for the item's children and the hidden field reads "true".
                        item.ItemCompleted = true;
                        wf.Workflow = wfh.Serialize();
                        
                        // if there is a change hierarchy that has not been closed
                        if (!ChildChangesAreClosed(item.ChildItems) && Boolean.Parse(uxHiddenField_CloseChildChanges.Value))
                        {
                            // close all the open child changes
                            ChangeService.CloseOpenChildChanges(CurrentChange, item, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier), wf, uxHiddenField_ResultsForChildChanges.Value);
                        }

                        // generate changes for workflow
                        ChangeService.GenerateChangesForWorkflow(wf, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier), CurrentChange.Identifier);
                    }
                }
                else if (Request.QueryString["ParentID"] != null)
                {
                    // Only a new change is attached to the parent; saving an existing change
                    // opened with ParentID does nothing in this branch.
                    if (isCreate)
                    {
                        // load the parent change
                        ChangeLoadSpan clSpan = new ChangeLoadSpan(false);
                        clSpan.Workflow.Workflow.Load = true;
                        clSpan.Number.Load = true;
                        // As above, a non-numeric ParentID makes Int32.Parse throw and the save
                        // rolls back.
                        Change parent = ChangeService.Get(Int32.Parse(Request.QueryString["ParentID"]), clSpan);

                        // create a new child change hierarchy item for this change
                        ChangeWorkflowHierarchy wfh = new ChangeWorkflowHierarchy();
                        // The new child item carries this change's identifier and a fresh Guid; wf
                        // stays a new workflow unless the parent already has one.
                        ChangeWorkflow wf = new ChangeWorkflow();
                        WorkflowItem child = new WorkflowItem();
                        child.ChangeId = CurrentChange.Identifier;
                        child.Guid = Guid.NewGuid();

                        // check parent change's workflow
                        if (parent.Workflow.IsNew)
                        {
                            // A parent without a workflow gets a new root item holding the child,
                            // so the saved workflow has two levels, the parent and then this
                            // change.
                            WorkflowItem item = new WorkflowItem();
                            item.ChangeId = parent.Identifier;
                            item.Guid = Guid.NewGuid();
                            item.ChildItems.Add(child);
                            wfh.Items.Add(item);
                        }
                        else
                        {
                            // Otherwise wf is loaded from the parent's workflow identifier, and
                            // the child is appended under the parent's item found in the hierarchy
                            // read from parent.Workflow.
                            wf = new ChangeWorkflow(parent.Workflow.Identifier, parent.LoadSpan.Workflow);
                            wfh = parent.Workflow.WorkflowHierarchy;

                            WorkflowItem item = wfh.FindItem(ChangeWorkflowService.FindItemForChange(wfh.Items, parent.Identifier));
                            item.ChildItems.Add(child);
                        }

                        // audit history
                        ChangeAuditHistory parentah = new ChangeAuditHistory();
                        parentah.ChangeNumber = parent.Number;
                        parentah.CreatedDate = saveTimestamp;
                        parentah.Entry = String.Format(ADD_CHANGE_RELATIONSHIP, ChangeService.GetChangeLink(CurrentChange));
                        parentah.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        ChangeAuditHistoryService.Save(parentah);

                        ChangeAuditHistory changeah = new ChangeAuditHistory();
                        changeah.ChangeNumber = CurrentChange.Number;
                        changeah.CreatedDate = saveTimestamp;
                        changeah.Entry = String.Format(ADD_CHANGE_RELATIONSHIP, ChangeService.GetChangeLink(parent));
                        changeah.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        ChangeAuditHistoryService.Save(changeah);

                        // save the child to the parent's workflow hierarchy
                        wf.Workflow = wfh.Serialize();
                        // Saving wf either creates the two-level workflow or updates the parent's,
                        // and both changes are then pointed at it by
                        // UpdateCurrentWorkflowIdentifier; GenerateChangesForWorkflow is not
                        // called on this path.
                        ChangeWorkflowService.Save(wf);

                        // update all dependent workflow definitions
                        ChangeService.UpdateCurrentWorkflowIdentifier(CurrentChange, wf);
                        ChangeService.UpdateCurrentWorkflowIdentifier(new Change(Int32.Parse(Request.QueryString["ParentID"])), wf);

                        CurrentChange.Workflow = new ChangeWorkflow(wf.Identifier);

                        uxHiddenField_WorkflowHierarchyId.Value = wf.Identifier.ToString();

                        ScriptManager.RegisterStartupScript(this, GetType(), "updateParentWorkflow"
                            , String.Format("updateParentWorkflow('{0}');", wf.Identifier.ToString())
                            , true);
                    }
                }

                // If we are not generating quietly, then send notification
                if (notifyEvent != ChangeNotificationEvent.None)
                {
                    // All the flags gathered above go out in one call. Example: an existing change
                    // that was closed and reassigned in the same save queues Closed | Routed, plus
                    // ResultsEntered when results were typed for the first time.
                    PlaceNotificationsInQueue(notifyEvent);
                }

                // Service contract usage is handled only for changes that are not Scheduled, and
                // only when service contracts are enabled both globally and for changes.
                if (CurrentChange.Status.Type != ChangeStatusTypes.Scheduled)
                { 
                    // process the service contract association/changes.
                    if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.UseServiceContracts
                      && Fenvolia.cSupport.Data.Proxy.Config.SysConfig.ServiceContract.UseWithChanges)
                    {
                        // A contract is charged when it is newly attached: on a create with a
                        // contract, on an edit when the change had none before, or on an edit when
                        // it differs from the previous one. Saving a change that keeps the same
                        // contract charges nothing.
                        if ((isCreate && !CurrentChange.ServiceContract.IsNew)
                          || (!isCreate && CurrentChange.ServiceContract.IsNew == false && originalChange.ServiceContract.IsNew == true)
                          || (!isCreate && CurrentChange.ServiceContract.IsNew == false && originalChange.ServiceContract.IsNew == false && CurrentChange.ServiceContract != originalChange.ServiceContract))
                        {
                            // check for count type
                            if (CurrentChange.ServiceContract.ContractType != ServiceContractType.Duration
                                && CurrentChange.ServiceContract.ContractType != ServiceContractType.Null
                                && ((Int32)CurrentChange.ServiceContract.DurationCountType & (Int32)DurationCountType.Changes) > 0)
                            {
                                // create a notification
                                Fenvolia.cSupport.Entities.ServiceContractNotification svcN = new ServiceContractNotification();
                                // Reached only for contracts that are neither Duration nor Null
                                // and whose DurationCountType includes the Changes bit; a count
                                // type with that bit set gives a positive AND, while one without
                                // it gives 0 and skips the charge.
                                svcN.Author = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                                svcN.DateCreated = DateTime.Now;
                                svcN.InitiatingSupportRep = new SupportRepresentative(svcN.Author.Identifier);
                                svcN.ServiceContract = new ServiceContract(CurrentChange.ServiceContract.Identifier);
                                svcN.ServiceContractEvent = ServiceContractNotificationEvent.DecrementContract;
                                // The notification message is the change entity type number and
                                // the change identifier joined by a colon, and its Guid is copied
                                // from the reloaded contract before that contract is saved.
                                svcN.Message = String.Format("{0}:{1}", (int)EntityTypes.Change, CurrentChange.Identifier);

                                // add one to the  count (consumed)
                                ServiceContract tempSvc = new ServiceContract(CurrentChange.ServiceContract.Identifier, CurrentChange.ServiceContract.LoadSpan);
                                // The contract is reloaded by identifier with its span and its
                                // UsedCount raised by one, for example 7 to 8; the change then
                                // holds this reloaded contract.
                                tempSvc.UsedCount += 1;
                                tempSvc.ModifiedDate = DateTime.Now;
                                tempSvc.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                                svcN.Guid = tempSvc.Guid;
                                Fenvolia.cSupport.Services.ServiceContractService.Save(tempSvc);

                                // reassign the service contract for this change
                                CurrentChange.ServiceContract = tempSvc;
                                Fenvolia.cSupport.Services.ServiceContractNotificationService.Save(svcN);
                            }

                            // create an audit to show link on change
                            ChangeAuditHistory chmAud = new ChangeAuditHistory();
                            // Every newly attached contract, whether charged or not, gets one
                            // audit entry on the change and one on the contract.
                            chmAud.ChangeNumber = CurrentChange.Number;
                            PopulateCommonHistoryProperties(chmAud, DateTime.Now, String.Format("- Applied against Service Contract: {0}.",
                                Fenvolia.cSupport.Services.ServiceContractService.GetServiceContractLink(CurrentChange.ServiceContract)));
                            Fenvolia.cSupport.Services.ChangeAuditHistoryService.Save(chmAud);

                            // create an audit to show link on service contract
                            ServiceContractAuditHistory svcAud = new ServiceContractAuditHistory();
                            svcAud.CreatedDate = DateTime.Now;
                            svcAud.Entry = String.Format("- Service Contract applied to Change {0}.",
                                Fenvolia.cSupport.Services.ChangeService.GetChangeLink(CurrentChange));
                            svcAud.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                            svcAud.ServiceContract = new ServiceContract(CurrentChange.ServiceContract.Identifier);
                            Fenvolia.cSupport.Services.ServiceContractAuditHistoryService.Save(svcAud);

                            // check to see if there was a previous sc assigned/removed
                            if (!originalChange.ServiceContract.IsNew)
                            {
                                // check for count type
                                ServiceContract prevSvc = new ServiceContract(originalChange.ServiceContract.Identifier, originalChange.ServiceContract.LoadSpan);
                                // The previous contract is reloaded and, under the same count type
                                // test, its UsedCount goes down by one but never below zero: 1
                                // becomes 0, and 0 stays 0. Its removal is audited on the previous
                                // contract whatever its type.
                                if (prevSvc.ContractType != ServiceContractType.Duration
                                    && prevSvc.ContractType != ServiceContractType.Null
                                    && ((Int32)prevSvc.DurationCountType & (Int32)DurationCountType.Changes) > 0)
                                {
                                    // subtract one from the count (unconsumed)
                                    prevSvc.UsedCount -= 1;
                                    if (prevSvc.UsedCount < 0)
                                        prevSvc.UsedCount = 0;
                                    prevSvc.ModifiedDate = DateTime.Now;
                                    prevSvc.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                                    Fenvolia.cSupport.Services.ServiceContractService.Save(prevSvc);
                                }

                                // create an audit to show link
                                ServiceContractAuditHistory svcAud2 = new ServiceContractAuditHistory();
                                svcAud2.CreatedDate = DateTime.Now;
                                svcAud2.Entry = String.Format("- Service Contract removed from Change {0}.",
                                    Fenvolia.cSupport.Services.ChangeService.GetChangeLink(CurrentChange));
                                svcAud2.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                                svcAud2.ServiceContract = new ServiceContract(originalChange.ServiceContract.Identifier);
                                Fenvolia.cSupport.Services.ServiceContractAuditHistoryService.Save(svcAud2);
                            }
                        }

                        // handle courtesy change situation
                        if (!isCreate && CurrentChange.ServiceContract.IsNew && !originalChange.ServiceContract.IsNew && !originalChange.IsCourtesyTicket && CurrentChange.IsCourtesyTicket)
                        {
                            // The three cases from here cover edits where the change has no
                            // contract now, so none overlaps the attach block above, which needs a
                            // current contract. Removing a contract while the change turns
                            // courtesy releases one use of the old contract, under the count type
                            // test read from the original change, and audits both the change and
                            // the contract.
                            ServiceContract svc = new ServiceContract(originalChange.ServiceContract.Identifier, CurrentChange.ServiceContract.LoadSpan);

                            // check for count type
                            if (originalChange.ServiceContract.ContractType != ServiceContractType.Duration
                                && originalChange.ServiceContract.ContractType != ServiceContractType.Null
                              && ((Int32)originalChange.ServiceContract.DurationCountType & (Int32)DurationCountType.Changes) > 0)
                            {
                                svc.UsedCount -= 1;
                                if (svc.UsedCount < 0)
                                    svc.UsedCount = 0;
                                svc.ModifiedDate = DateTime.Now;
                                svc.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                                Fenvolia.cSupport.Services.ServiceContractService.Save(svc);
                            }

                            // create an audit to show link on change
                            ChangeAuditHistory chmAud = new ChangeAuditHistory();
                            chmAud.ChangeNumber = CurrentChange.Number;
                            PopulateCommonHistoryProperties(chmAud, DateTime.Now, String.Format("- Changed to courtesy."));
                            Fenvolia.cSupport.Services.ChangeAuditHistoryService.Save(chmAud);

                            // create an audit to show link on service contract
                            ServiceContractAuditHistory svcAud = new ServiceContractAuditHistory();
                            svcAud.CreatedDate = DateTime.Now;
                            svcAud.Entry = String.Format("- Service Contract removed from Change {0}.",
                                Fenvolia.cSupport.Services.ChangeService.GetChangeLink(CurrentChange));
                            svcAud.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                            svcAud.ServiceContract = new ServiceContract(svc.Identifier);
                            Fenvolia.cSupport.Services.ServiceContractAuditHistoryService.Save(svcAud);

                        }
                        else if (!isCreate && CurrentChange.ServiceContract.IsNew && originalChange.ServiceContract.IsNew && !originalChange.IsCourtesyTicket && CurrentChange.IsCourtesyTicket)
                        {
                            // create an audit to show link on change
                            ChangeAuditHistory chmAud = new ChangeAuditHistory();
                            // A change that had no contract and turns courtesy only gets the
                            // courtesy audit on the change.
                            chmAud.ChangeNumber = CurrentChange.Number;
                            PopulateCommonHistoryProperties(chmAud, DateTime.Now, String.Format("- Changed to courtesy."));
                            Fenvolia.cSupport.Services.ChangeAuditHistoryService.Save(chmAud);
                        }
                        // handle courtesy change situation
                        else if (!isCreate && CurrentChange.ServiceContract.IsNew && !originalChange.ServiceContract.IsNew && !originalChange.IsCourtesyTicket && !CurrentChange.IsCourtesyTicket)
                        {
                            // A contract removed without the change turning courtesy releases one
                            // use in the same way, with its audit on the contract only.
                            ServiceContract svc = new ServiceContract(originalChange.ServiceContract.Identifier, CurrentChange.ServiceContract.LoadSpan);

                            // check for count type
                            if (originalChange.ServiceContract.ContractType != ServiceContractType.Duration
                                && originalChange.ServiceContract.ContractType != ServiceContractType.Null
                                && ((Int32)originalChange.ServiceContract.DurationCountType & (Int32)DurationCountType.Changes) > 0)
                            {
                                svc.UsedCount -= 1;
                                if (svc.UsedCount < 0)
                                    svc.UsedCount = 0;
                                svc.ModifiedDate = DateTime.Now;
                                svc.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                                Fenvolia.cSupport.Services.ServiceContractService.Save(svc);
                            }

                            // create an audit to show link on service contract
                            ServiceContractAuditHistory svcAud = new ServiceContractAuditHistory();
                            svcAud.CreatedDate = DateTime.Now;
                            svcAud.Entry = String.Format("- Service Contract removed from Change {0}.",
                                Fenvolia.cSupport.Services.ChangeService.GetChangeLink(CurrentChange));
                            svcAud.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                            svcAud.ServiceContract = new ServiceContract(svc.Identifier);
                            Fenvolia.cSupport.Services.ServiceContractAuditHistoryService.Save(svcAud);

                        }
                    }
                }

                // Commit the transaction
                TransactionManager.ActiveTransaction.Commit();

                // After the commit, a save that keeps the window open reloads the page state from
                // the saved change; otherwise registered script closes the browser window.
                if (closeWindow == false)
                {
                    // Refresh/set the controls on the page and set the hidden field containing the identifier
                    uxHiddenField_Identifier.Value = CurrentChange.Identifier.ToString();
                    // AssetsToReverse is emptied, and the asset viewers on visible tabs get the
                    // saved change as their container.
                    uxAssetViewer.AssetsToReverse = String.Empty;
                    if (uxRadTabStrip.Tabs[2].Visible == true)
                    {
                        uxAssetViewer.AssetContainer =  CurrentChange;
                    }
                    if (uxRadTabStrip.Tabs[3].Visible == true)
                    {
                        uxAssetScanViewer.AssetContainer = CurrentChange;
                    }

                    // IsOthersToNotifyDirty takes Boolean.FalseString, the text "False".
                    uxOthersToNotify_Change.IsOthersToNotifyDirty = Boolean.FalseString;

                    // allowEditLoaded is cleared before LoadFieldValues and InitializeUI rebuild
                    // the controls from CurrentChange.
                    allowEditLoaded = false;
                    LoadFieldValues();
                    InitializeUI();

                    // The approval graph tab and page view show when approvals are enabled and the
                    // browser is neither Firefox nor Safari; for those browsers the view approvals
                    // placeholder shows instead, and only when the change has workflow groups.
                    uxRadTabStrip.Tabs[8].Visible = uxPageView_ApprovalGraph.Visible = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Approvals.Enabled && !(IsFirefoxOrSafari);
                    uxPlaceHolder_ViewApprovals.Visible = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Approvals.Enabled && IsFirefoxOrSafari && CurrentChange.ChangeWorkflowGroups.Count > 0;
                    LoadApprovalGraph();

                    // The save dialog is reset, and history, related incidents and the effective
                    // SLA are reloaded before the escalation warning is armed again for the next
                    // save.
                    uxChangeSaveDialog.SaveDialogShown = false;

                    RefreshHistory();

                    uxGridView_RelatedIncidents.DataBind();

                    LoadEffectiveSla();

                    uxHiddenField_DisplayEscWarningDialog.Value = "true";

                    // The assignee panel gets the SLA loaded just above and the change's category,
                    // and its route tree is cleared.
                    uxAssigneeInfo.ServiceLevelAgreement = CurrentChange.EffectiveSla;
                    uxAssigneeInfo.Category = CurrentChange.Category; 
                    uxAssigneeInfo.ClearRouteTree();
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "closeWindow", "self.close();", true);
                }
            }
            catch (DuplicateEntryException DEEx)
            {
                // A duplicate entry is published, rolled back when a transaction is still open,
                // and answered with a redirect to the custom error page whose message carries the
                // Number parameter from the exception; it is not rethrown.
                ExceptionManager.Publish(DEEx);

                StringBuilder url = new StringBuilder("../ErrorPages/CustomError.aspx");
                url.AppendFormat("?Error=DuplicateEntry&Message=Change {0} has been saved.", DEEx.Parameters["Number"]);
                
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(DEEx);
                }
                // Response.Redirect without a second argument ends the response, which ASP.NET
                // does by throwing ThreadAbortException from inside this catch; the finally block
                // still runs.
                Response.Redirect(url.ToString());
            }
            catch (Exception exception)
            {
                // Any other exception rolls back an open transaction with the exception attached
                // and is rethrown with throw;, which keeps its original stack trace.
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(exception);
                }
                throw;
            }
            finally
            {
                // Whatever the exit path, a transaction still open here is rolled back, so none
                // outlives this method.
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback();
                }
            }
        }
    }
}

/*
 * Runs a dialog page that deletes one change, problem or purchase, or several selected ones of the
 * same type. The query string's workItemType picks the entity type, page captions and load span,
 * and the ID or the selected identifiers pick the records. Page_Load checks delete permission and
 * loads the records on every request. On the first request it either deletes at once or shows one
 * prompt: child changes first, then scheduled changes, then associated incidents, then source
 * relationships. The button handlers run after Page_Load on a postback, so they reuse the fields
 * it filled, walk the same prompt order, and finish in HandleDelete. For changes in a workflow
 * hierarchy, HandleParentDelete rewrites, splits or deletes the hierarchy before the change itself
 * is deleted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;
using Fenvolia.Exceptions;
using mivaTix.Framework.Web;

namespace Fenvolia.cSupport.Web.UI.Common.Dialogs
{
	public partial class DeleteWorkItem : ActionPageBase
    {
        /// <summary>
        /// In the single-item messages, {0} is the item's Identifier (passed to the client-side
        /// openWorkItem link), {1} is its Number and {2} is WorkItemString, e.g. "Change".
        /// </summary>
        private const string DELETE_MESSAGE = "Would you like to delete all of the incidents associated with {2} number <a href=\"javascript:WorkItem.openWorkItem({0}, '{2}')\">{1}</a>?<br /><br />Select Yes to delete all of the incidents associated with this {2}.<br /><br />Select No to leave the remaining incidents alone.";
        private const string DELETE_NO_INCIDENT_PERMISSION_MESSAGE = "You do not have permission to delete the incidents associated with {2} number <a href=\"javascript:WorkItem.openWorkItem({0}, '{2}')\">{1}</a>. The associated incidents will not be deleted.";
        private const string DELETE_CHILDREN_MESSAGE = "Would you like to delete all of the changes in the hierarchy under the change number <a href=\"javascript:WorkItem.openWorkItem({0}, 'Change')\">{1}</a>?<br /><br />Select Yes to delete all of the changes under this change in the hierarchy.<br /><br />Select No to preserve the hierarchical structure for the existing changes. Changes will not be created for the remaining dependencies.";
        private const string DELETE_SOURCE_PROBLEM_MESSAGE = "Problem number <a href=\"javascript:WorkItem.openWorkItem({0}, 'problem')\">{1}</a> is a source to a change and/or purchase record.<br /><br />Deleting the problem will only remove the relationship from the other record.";
        private const string DELETE_SOURCE_CHANGE_MESSAGE = "Change number <a href=\"javascript:WorkItem.openWorkItem({0}, 'change')\">{1}</a> is a source to a purchase record.<br /><br />Deleting the change will only remove the relationship from the other record.";
        private const string DELETE_SOURCE_PURCHASE_MESSAGE = "Purchase number <a href=\"javascript:WorkItem.openWorkItem({0}, 'purchase')\">{1}</a> is a source to a problem and/or change record.<br /><br />Deleting the purchase will only remove the relationship from the other record.";
        /// <summary>
        /// In the multiple-item messages, {0} is WorkItemString lowercased, so "change" renders as
        /// "selected changes".
        /// </summary>
        private const string DELETE_MESSAGE_MULTIPLE = "Would you like to delete all of the incidents associated with the selected {0}s?<br /><br />Select Yes to delete all of the incidents associated with the selected {0}s.<br /><br />Select No to leave the remaining incidents alone.";
        private const string DELETE_NO_INCIDENT_PERMISSION_MESSAGE_MULTIPLE = "You do not have permission to delete the incidents associated with the selected {0}s. The associated incidents will not be deleted.";
        private const string DELETE_SOURCE_PROBLEM_MULTIPLE = "One or more of the selected problems are a source to a change and/or purchase record.<br /><br />Deleting the problems will only remove the relationship from the other record.";
        private const string DELETE_SOURCE_CHANGE_MULTIPLE = "One or more of the selected changes are a source to a purchase record.<br /><br />Deleting the change will only remove the relationship from the other record.";
        private const string DELETE_SOURCE_PURCHASE_MULTIPLE = "One or more of the selected purchases are a source to a problem and/or change record.<br /><br />Deleting the purchases will only remove the relationship from the other record.";
        private const string DELETE_CHILDREN_MESSAGE_MULTIPLE = "One or more of the selected changes are part of a hierarchy.<br /><br />Would you like to delete all of the changes in these hierarchies?<br /><br />Select Yes to delete all of the child changes within the hierarchies.<br /><br />Select No to preserve the hierarchical structure for the existing changes. Changes will not be created for the remaining dependencies.";
        /// <summary>
        /// Shown on the trDeleteScheduledChanges row; its Yes and No choices map to
        /// btnDeleteScheduledChildren_Click and btnDeleteScheduleOnly_Click.
        /// </summary>
        private const string DELETE_SCHEDULE_MESSAGE = "Would you like to delete all of the scheduled changes generated from this schedule? No further changes will be generated.  Existing open and closed changes created from this schedule will not be affected.<br /><br />Select Yes to delete all of the changes generated from this schedule.<br /><br />Select No to change the status of all of the scheduled changes generated from this schedule to an open status.<br /><br />Select Cancel to cancel deletion of this schedule.";
        /// <summary>
        /// The single item loaded in Page_Load from the ID query value, or the blank instance from
        /// WorkItem if that load fails; the button handlers read it, which works only because
        /// Page_Load refills it on each postback.
        /// </summary>
        private IWorkItem workItem;
        /// <summary>
        /// The items loaded in Page_Load when identifiers were selected; stays null in single-item
        /// mode.
        /// </summary>
        private List<IWorkItem> workItems;
        /// <summary>
        /// Lazily created blank instance whose runtime type (Change, Problem or Purchase) tells the
        /// rest of the page which services and permissions apply.
        /// </summary>
        private IWorkItem _workItem;
        /// <summary>
        /// Cached load span built once per request by WorkItemLoadSpan.
        /// </summary>
        private IWorkItemLoadSpan _workItemLoadSpan;

        /// <summary>
        /// Gets the work item.
        /// </summary>
        /// <value>The work item.</value>
        public IWorkItem WorkItem
        {
            // The first read also sets the page title, the multi-delete label and the header cell,
            // so these captions depend on this getter being called; Page_Load does so at its
            // start. The match is case-sensitive, so only lowercase "change", "problem" or
            // "purchase" creates an instance; any other value leaves it null.
            get
            {
                if (_workItem == null && Page.Request.QueryString["workItemType"] != null)
                {
                    string workItemType = Page.Request.QueryString["workItemType"];
                    switch (workItemType)
                    {
                        case "change":
                            _workItem = new Change();
                            Page.Title = "Dialog - Delete Change";
                            uxlbl_MultipleDelete.Text = "OK to delete selected changes?";
                            uxtd_Delete.InnerText = "Delete Change";
                            break;
                        case "problem":
                            _workItem = new Problem();
                            Page.Title = "Dialog - Delete Problem";
                            uxlbl_MultipleDelete.Text = "OK to delete selected problems?";
                            uxtd_Delete.InnerText = "Delete Problem";
                            break;
                        case "purchase":
                            _workItem = new Purchase();
                            Page.Title = "Dialog - Delete Purchase";
                            uxlbl_MultipleDelete.Text = "OK to delete selected purchases?";
                            uxtd_Delete.InnerText = "Delete Purchase";
                            break;
                    }
                }

                return _workItem;
            }
        }

        /// <summary>
        /// Gets the work item string.
        /// </summary>
        /// <value>The work item string.</value>
        public string WorkItemString
        {
            // Lowercases the query value before matching, so "Change" and "change" both give
            // "Change"; an unknown or missing type gives an empty string.
            get
            {
                string workItemString = string.Empty;
                if (Page.Request.QueryString["workItemType"] != null)
                {
                    string workItemType = Page.Request.QueryString["workItemType"].ToLower();
                    switch (workItemType)
                    {
                        case "change":
                            workItemString = "Change";
                            break;
                        case "problem":
                            workItemString = "Problem";
                            break;
                        case "purchase":
                            workItemString = "Purchase";
                            break;
                    }
                }

                return workItemString;
            }
        }

        /// <summary>
        /// Gets the work item load span.
        /// </summary>
        /// <value>The work item load span.</value>
        public IWorkItemLoadSpan WorkItemLoadSpan
        {
            // Builds a span that loads only the listed members, so the loaded items carry just
            // what this page reads: the workflow and status details for changes, approval state
            // for purchases, and for every type the Number and AssociatedIncidents set after the
            // switch.
            get
            {
                if (_workItemLoadSpan == null && Page.Request.QueryString["workItemType"] != null)
                {
                    string workItemType = Page.Request.QueryString["workItemType"];
                    switch (workItemType)
                    {
                        case "change":
                            _workItemLoadSpan = new ChangeLoadSpan(false);

                            ((ChangeLoadSpan)_workItemLoadSpan).Workflow.Workflow.Load = true;
                            ((ChangeLoadSpan)_workItemLoadSpan).IsPendingApproval.Load = true;
                            ((ChangeLoadSpan)_workItemLoadSpan).Number.Load = true;
                            ((ChangeLoadSpan)_workItemLoadSpan).Status.Type.Load = true;
                            ((ChangeLoadSpan)_workItemLoadSpan).ServiceContract.ContractType.Load = true;
                            ((ChangeLoadSpan)_workItemLoadSpan).ServiceContract.DurationCountType.Load = true;
                            ((ChangeLoadSpan)_workItemLoadSpan).ServiceContract.UsedCount.Load = true;

                            break;
                        case "problem":
                            _workItemLoadSpan = new ProblemLoadSpan(false);

                            break;
                        case "purchase":
                            _workItemLoadSpan = new PurchaseLoadSpan(false);

                            ((PurchaseLoadSpan)_workItemLoadSpan).IsPendingApproval.Load = true;
                            ((PurchaseLoadSpan)_workItemLoadSpan).ApprovalState.Load = true;

                            break;
                    }

                    // Number and AssociatedIncidents are switched on for every type because the
                    // prompts format the number and every path checks AssociatedIncidents.Count.
                    _workItemLoadSpan.Number.Load = true;
                    _workItemLoadSpan.AssociatedIncidents.Load = true;
                }

                return _workItemLoadSpan;
            }
        }

        #region Page Events

        /// <summary>
        /// OnLoad event.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args</param>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			#region Verify Permissions
			// Reading WorkItem here also sets the captions. Each type needs its own delete role,
			// and purchases pass with either the orders or the requests role; the redirect with
			// true ends the response, so nothing below runs for a denied user.
			if (WorkItem is Problem)
			{
				if (!CurrentRepProxyService.IsInRole(
                    PermissionRoleTypes.Problem_Delete))
				{
					Response.Redirect("~/ErrorPages/PermissionDenied.aspx",true);
				}
			}
            else if (WorkItem is Change)
            {
                if (!CurrentRepProxyService.IsInRole(
                    PermissionRoleTypes.Change_Delete))
                {
                    Response.Redirect("~/ErrorPages/PermissionDenied.aspx",true);
                }
            }
            else if (WorkItem is Purchase)
            {
                if (!(
                    CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Delete_Orders) ||
                    CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Delete_Requests)))
                {
                    Response.Redirect("~/ErrorPages/PermissionDenied.aspx",true);
                }
            }
            #endregion
            // The selected identifiers travel in a hidden input: on the first request they are
            // written into it as a comma-joined list, and on a postback they are split back out of
            // it, e.g. "12,7" becomes { "12", "7" }.
            if (IsPostBack)
            {
                if (txtSelectedIdentifiers.Value != string.Empty)
                    SelectedIdentifiers = txtSelectedIdentifiers.Value.Split(',');
            }
            else
                txtSelectedIdentifiers.Value = SelectedIdentifiers == null ? string.Empty : String.Join(",", SelectedIdentifiers);

            // No selected identifiers means single-item mode driven by the ID query value;
            // otherwise the page works on the list of selected items.
            if (SelectedIdentifiers == null || SelectedIdentifiers.Length == 0)
            {
                uxTable_DeleteSingleProblem.Visible = true;

                // A missing or non-numeric ID, or a failed lookup, drops to the catch, and
                // workItem becomes the blank instance from WorkItem.
                try
                {
                    string id = Request.QueryString["ID"];
                    workItem = WorkItemService.Get(WorkItem, int.Parse(id), WorkItemLoadSpan);
                }
                catch
                {
                    workItem = WorkItem;
                }

                // The prompt logic runs only on the first request and only for a stored item; on a
                // postback the clicked button's handler decides what happens next.
                if (!IsPostBack && !workItem.IsNew)
                {
                    // True when the item is recorded as the source of another record type, which
                    // adds a note that deleting it only removes that relationship.
                    bool source = false;

                    if (WorkItem is Problem)
                        source = ProblemService.IsSourceProblem(new Problem(workItem.Identifier));
                    else if (WorkItem is Purchase)
                    {
                        source = PurchaseService.IsSourcePurchase(new Purchase(workItem.Identifier));
                    }
                    else if (workItem is Change)
                    {
                        source = ChangeService.IsSourceChange(new Change(workItem.Identifier));

                        // Only a change that already belongs to a workflow is checked for child
                        // changes in its hierarchy.
                        if (!(workItem as Change).Workflow.IsNew)
                        {
                            ChangeWorkflowHierarchy workflow = (workItem as Change).Workflow.WorkflowHierarchy;
                            WorkflowItem item = workflow.FindItem(ChangeWorkflowService.FindItemForChange(workflow.Items, workItem.Identifier));

                            // Child changes take priority: the page shows that prompt and stops,
                            // and the incident and source prompts come later from the handler of
                            // the button the user clicks.
                            if (item.ChildItems.Count > 0)
                            {
                                uxTableRow_DeleteChildChanges.Visible = true;
                                uxLiteral_ChildChanges.Text = string.Format(DELETE_CHILDREN_MESSAGE,workItem.Identifier,workItem.Number); 
                                return;
                            }
                            else
                                uxHiddenField_DeleteChildren.Value = bool.FalseString;
                        }

                        // A change with generated scheduled child changes gets the schedule prompt
                        // instead, and its two buttons handle the deletion from there.
                        if (ChangeCollectionService.GetBaseChangeChildCount(workItem as Change) > 0)
                        {
                            trDeleteScheduledChanges.Visible = true;
                            ltlScheduledChanges.Text = string.Format(DELETE_SCHEDULE_MESSAGE,
                                                                                (workItem as Change).Identifier,
                                                                                (workItem as Change).Number);
                            return;
                        }
                    }

                    // With associated incidents, the user picks whether to delete them too; a user
                    // without the incident delete role sees a notice instead.
                    if (workItem.AssociatedIncidents.Count > 0)
                    {
                        uxTableRow_DeleteRelatedIncidents.Visible = true;
                        uxLiteral_DeleteRelatedIncidents.Text = string.Format(CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Delete) ? DELETE_MESSAGE : DELETE_NO_INCIDENT_PERMISSION_MESSAGE,
                            workItem.Identifier, workItem.Number, WorkItemString);

                        // Without the incident delete role, the "delete with related" choices are
                        // hidden and the remaining buttons are relabelled "Continue", so the only
                        // way forward is deleting the item alone.
                        if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Delete))
                        {
                            uxButton_DeleteEntryAndRelated.Visible = uxButton_DeleteParentEntryAndChildren.Visible = false;
                            uxButton_DeleteParentEntryOnly.Text = uxButton_DeleteEntryOnly.Text = "Continue";
                        }

                        // For a source item, the relationship note is appended after the incident
                        // prompt, picked by runtime type with problem as the fallback.
                        if (source)
                            uxLiteral_DeleteRelatedIncidents.Text = string.Format("{0}<br /><br />{1}", uxLiteral_DeleteRelatedIncidents.Text, string.Format(
                                                                                                                                               workItem is Purchase ?
                                                                                                                                               DELETE_SOURCE_PURCHASE_MESSAGE :
                                                                                                                                               workItem is Change ?
                                                                                                                                               DELETE_SOURCE_CHANGE_MESSAGE :
                                                                                                                                               DELETE_SOURCE_PROBLEM_MESSAGE,
                                                                                                                                               workItem.Identifier,
                                                                                                                                               workItem.Number));
                    }
                    else if (source)
                    {
                        trDeleteSourceIncidents.Visible = true;
                        ltlSourceIncidents.Text = string.Format(
                                                    workItem is Purchase ?
                                                    DELETE_SOURCE_PURCHASE_MESSAGE :
                                                    workItem is Change ?
                                                    DELETE_SOURCE_CHANGE_MESSAGE :
                                                    DELETE_SOURCE_PROBLEM_MESSAGE,
                                                    workItem.Identifier,
                                                    workItem.Number);
                    }
                    else
                    {
                        // Nothing needs confirming, so the item is deleted on the first request
                        // and the finishDeletion client script is emitted right away.
                        WorkItemService.Delete(workItem, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier));
                        this.Page.ClientScript.RegisterStartupScript((this.GetType()), "startupJS", "<script language=\"JavaScript\">finishDeletion();</script>");
                    }
				}
            }
            else
            {
                // Multiple mode loads every selected item with the same load span; the first
                // request shows only the confirmation row, whose button calls
                // HandleMultipleDelete.
                workItems = WorkItemService.GetByIds(WorkItem, WorkItemLoadSpan, ToIdentifierList(SelectedIdentifiers));
                if (!IsPostBack)
                    uxTableRow_DeleteConfirmation.Visible = true;
            }
		}
        #endregion

        /// <summary>
        /// Normalises the selected identifiers into a comma-joined list of integers in invariant
        /// culture, skipping blank entries. For example { " 12", "", "007" } gives "12,7". A
        /// non-numeric entry throws FormatException, and a value outside the Int32 range throws
        /// OverflowException.
        /// </summary>
        private static string ToIdentifierList(string[] identifiers)
        {
            List<string> ids = new List<string>();
            foreach (string identifier in identifiers)
            {
                if (string.IsNullOrWhiteSpace(identifier))
                    continue;
                ids.Add(int.Parse(identifier.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            }
            return String.Join(",", ids);
        }

        /// <summary>
        /// Scans all selected items and builds three flags (child hierarchy, associated incidents,
        /// source relationship), then shows at most one prompt in that priority order. If no flag
        /// is set, it deletes everything at once through HandleDelete(false).
        /// </summary>
        private void HandleMultipleDelete()
        {
            uxTableRow_DeleteConfirmation.Visible = false;

            bool deleteRelatedIncidents = false;
            bool deleteSourceIncident = false;
            bool deleteChildChanges = false;
            // isPurchase and isChange record the runtime type for picking the multiple-source
            // message; all items share WorkItem's type, so they are set on the first item.
            bool isPurchase = false;
            bool isChange = false;

            foreach (IWorkItem item in workItems)
            {
                #region Delete Source Incident Checks

                // Once one item proves to be a source the flag stays true, and later items skip
                // the source lookup.
                if (WorkItem is Problem && !deleteSourceIncident)
                    deleteSourceIncident = ProblemService.IsSourceProblem(
                        new Problem(item.Identifier));
                else if (WorkItem is Purchase && !deleteSourceIncident)
                {
                    deleteSourceIncident = PurchaseService.IsSourcePurchase(new Purchase(item.Identifier));
                    isPurchase = true;
                }
                else if (WorkItem is Change && !deleteSourceIncident)
                {
                    deleteSourceIncident = ChangeService.IsSourceChange(new Change(item.Identifier));
                    isChange = true;
                }

                #endregion

                #region Delete Child Changes Checks
                // Only changes that belong to a workflow are checked; one item with child items is
                // enough to show the hierarchy prompt.
                if (item is Change && !(item as Change).Workflow.IsNew)
                {
                    ChangeWorkflowHierarchy workflow = (item as Change).Workflow.WorkflowHierarchy;
                    WorkflowItem currentItem = workflow.FindItem(ChangeWorkflowService.FindItemForChange(workflow.Items, item.Identifier));

                    if (currentItem.ChildItems.Count > 0)
                        deleteChildChanges = true;
                    else
                        uxHiddenField_DeleteChildren.Value = bool.FalseString;
                }
                #endregion

                if (item.AssociatedIncidents.Count > 0 && !deleteRelatedIncidents)
                    deleteRelatedIncidents = true;

                // The loop stops early once all three flags are true, because more items cannot
                // change which prompt is shown.
                if (deleteSourceIncident && deleteRelatedIncidents && deleteChildChanges)
                    break;
            }

            // DELETE_CHILDREN_MESSAGE_MULTIPLE has no placeholders, so string.Format returns it
            // unchanged.
            if (deleteChildChanges)
            {
                uxTableRow_DeleteChildChanges.Visible = true;
                uxLiteral_ChildChanges.Text = string.Format(DELETE_CHILDREN_MESSAGE_MULTIPLE);
            }
            else if (deleteRelatedIncidents)
            {
                uxTableRow_DeleteRelatedIncidents.Visible = true;
                uxLiteral_DeleteRelatedIncidents.Text = string.Format(
                    CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Delete) ? 
                    DELETE_MESSAGE_MULTIPLE : DELETE_NO_INCIDENT_PERMISSION_MESSAGE_MULTIPLE, WorkItemString.ToLower());

                if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Delete))
                {
                    uxButton_DeleteEntryAndRelated.Visible = uxButton_DeleteParentEntryAndChildren.Visible = false;
                    uxButton_DeleteParentEntryOnly.Text = uxButton_DeleteEntryOnly.Text = "Continue";
                }

                // The source note is appended to the incident prompt rather than shown on its own
                // row, as in single-item mode.
                if (deleteSourceIncident)
                    uxLiteral_DeleteRelatedIncidents.Text = string.Format("{0}<br /><br />{1}",
                        uxLiteral_DeleteRelatedIncidents.Text, isPurchase ? 
                        DELETE_SOURCE_PURCHASE_MULTIPLE : (isChange ? DELETE_SOURCE_CHANGE_MULTIPLE : DELETE_SOURCE_PROBLEM_MULTIPLE));
            }
            else if (deleteSourceIncident)
            {
                trDeleteSourceIncidents.Visible = true;
                ltlSourceIncidents.Text = isPurchase ?
                                        DELETE_SOURCE_PURCHASE_MULTIPLE :
                                        (isChange ?
                                         DELETE_SOURCE_CHANGE_MULTIPLE : DELETE_SOURCE_PROBLEM_MULTIPLE);
            }
            else
            {
                // Nothing needs confirming: the hierarchy flag is cleared, so HandleDelete passes
                // no hierarchy choice to HandleParentDelete, and every selected item is deleted
                // without its incidents.
                uxHiddenField_DeleteChildren.Value = bool.FalseString;
                HandleDelete(false);
            }
        }

        /// <summary>
        /// Yes on the incident prompt: deletes the item or items and passes the incident
        /// identifiers to the client for deletion.
        /// </summary>
        protected void uxButton_DeleteEntryAndRelated_Click(object sender, EventArgs e)
        {
            HandleDelete(true);
        }

        /// <summary>
        /// No on the incident prompt, or Continue for users without the incident delete role:
        /// deletes only the work items.
        /// </summary>
        protected void uxButton_DeleteEntryOnly_Click(object sender, EventArgs e)
        {
            HandleDelete(false);
        }

        /// <summary>
        /// Confirmation of a multiple delete; workItems was already loaded by Page_Load on this
        /// postback.
        /// </summary>
        protected void uxButton_ConfirmDelete_Click(object sender, EventArgs e)
        {
            HandleMultipleDelete();
        }

        /// <summary>
        /// Yes on the hierarchy prompt. The choice is kept in the hidden field so it survives one
        /// more round trip if the incident prompt must be shown first; that prompt's buttons then
        /// call HandleDelete, which reads the field.
        /// </summary>
        protected void uxButton_DeleteEntryAndChildren_Click(object sender, EventArgs e)
        {
            uxHiddenField_DeleteChildren.Value = bool.TrueString;

            if (SelectedIdentifiers == null || SelectedIdentifiers.Length == 0)
            {
                // With incidents, the hierarchy row is swapped for the incident prompt and the
                // method returns; without them it falls through to the deletion below.
                if(workItem.AssociatedIncidents.Count > 0)
                {
                    uxTableRow_DeleteChildChanges.Visible = false;
                    uxTableRow_DeleteRelatedIncidents.Visible = true;
                    uxLiteral_DeleteRelatedIncidents.Text = string.Format(CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Delete) ? DELETE_MESSAGE : DELETE_NO_INCIDENT_PERMISSION_MESSAGE,
                        workItem.Identifier, workItem.Number, WorkItemString);

                    if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Delete))
                    {
                        uxButton_DeleteEntryAndRelated.Visible = uxButton_DeleteParentEntryAndChildren.Visible = false;
                        uxButton_DeleteParentEntryOnly.Text = uxButton_DeleteEntryOnly.Text = "Continue";
                    }
                    
                    return;
                }
            }
            else
            {
                // In multiple mode, one selected item with incidents is enough to ask about
                // incidents for the whole selection.
                bool deleteRelatedIncidents = false;

                foreach (IWorkItem item in workItems)
                {
                    if (item.AssociatedIncidents.Count > 0 && !deleteRelatedIncidents)
                    {
                        deleteRelatedIncidents = true;
                        break;
                    }
                }

                if (deleteRelatedIncidents)
                {
                    uxTableRow_DeleteChildChanges.Visible = false;
                    uxTableRow_DeleteRelatedIncidents.Visible = true;
                    uxLiteral_DeleteRelatedIncidents.Text = string.Format(CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Delete) ?
                        DELETE_MESSAGE_MULTIPLE : DELETE_NO_INCIDENT_PERMISSION_MESSAGE_MULTIPLE, WorkItemString.ToLower());
                    if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Delete))
                    {
                        uxButton_DeleteEntryAndRelated.Visible = uxButton_DeleteParentEntryAndChildren.Visible = false;
                        uxButton_DeleteParentEntryOnly.Text = uxButton_DeleteEntryOnly.Text = "Continue";
                    }

                    return;
                }
            }

            // No incident question remains, so the items are deleted without related incidents.
            HandleDelete(false);
        }

        /// <summary>
        /// No on the hierarchy prompt: mirrors the Yes handler but stores "False", so
        /// HandleParentDelete keeps the remaining changes and their structure.
        /// </summary>
        protected void uxButton_DeleteParentEntryOnly_Click(object sender, EventArgs e)
        {
            uxHiddenField_DeleteChildren.Value = bool.FalseString;

            if (SelectedIdentifiers == null || SelectedIdentifiers.Length == 0)
            {
                if (workItem.AssociatedIncidents.Count > 0)
                {
                    uxTableRow_DeleteChildChanges.Visible = false;
                    uxTableRow_DeleteRelatedIncidents.Visible = true;
                    uxLiteral_DeleteRelatedIncidents.Text = string.Format(CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Delete) ? DELETE_MESSAGE : DELETE_NO_INCIDENT_PERMISSION_MESSAGE,
                        workItem.Identifier, workItem.Number, WorkItemString);
                    if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Delete))
                    {
                        uxButton_DeleteEntryAndRelated.Visible = uxButton_DeleteParentEntryAndChildren.Visible = false;
                        uxButton_DeleteParentEntryOnly.Text = uxButton_DeleteEntryOnly.Text = "Continue";
                    }

                    return;
                }
            }
            else
            {
                bool deleteRelatedIncidents = false;

                foreach (IWorkItem item in workItems)
                {
                    if (item.AssociatedIncidents.Count > 0 && !deleteRelatedIncidents)
                    {
                        deleteRelatedIncidents = true;
                        break;
                    }
                }

                if (deleteRelatedIncidents)
                {
                    uxTableRow_DeleteChildChanges.Visible = false;
                    uxTableRow_DeleteRelatedIncidents.Visible = true;
                    uxLiteral_DeleteRelatedIncidents.Text = string.Format(CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Delete) ?
                        DELETE_MESSAGE_MULTIPLE : DELETE_NO_INCIDENT_PERMISSION_MESSAGE_MULTIPLE, WorkItemString.ToLower());
                    if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Delete))
                    {
                        uxButton_DeleteEntryAndRelated.Visible = uxButton_DeleteParentEntryAndChildren.Visible = false;
                        uxButton_DeleteParentEntryOnly.Text = uxButton_DeleteEntryOnly.Text = "Continue";
                    }

                    return;
                }
            }

            HandleDelete(false);
        }

        /// <summary>
        /// Deletes the work item or items and, when deleteRelated is true, builds a comma-separated
        /// list of incident identifiers for the client-side deleteRelatedIncidents call. An empty
        /// hierarchy field means no hierarchy handling; "True" or "False" is passed to
        /// HandleParentDelete as deleteChildren. For example, incidents 5 and 9 give "5,9," and
        /// then "5,9" after trimming.
        /// </summary>
        private void HandleDelete(bool deleteRelated)
        {
            string relatedIds = string.Empty;

            if (SelectedIdentifiers == null || SelectedIdentifiers.Length == 0)
            {
                // Hierarchy handling runs before the change is deleted, since HandleParentDelete
                // reads the change's workflow and may delete descendant changes, appending their
                // incident identifiers to relatedIds.
                if(!string.IsNullOrEmpty(uxHiddenField_DeleteChildren.Value))
                    HandleParentDelete(bool.Parse(uxHiddenField_DeleteChildren.Value), workItem,
                        deleteRelated, ref relatedIds);
                
                WorkItemService.Delete(workItem, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier));

                if (deleteRelated)
                {
                    // Incident identifiers come from the in-memory collection loaded before the
                    // delete.
                    foreach (Incident incident in workItem.AssociatedIncidents)
                    {
                        relatedIds += incident.Identifier.ToString() + ",";
                    }

                    relatedIds = relatedIds.TrimEnd(',');
                }
            }
            else
            {
                // This loop variable hides the workItem field, so every statement in the loop
                // works on the current selected item.
                foreach (IWorkItem workItem in workItems)
                {
                    if (deleteRelated)
                    {
                        try
                        {
                            // If reading the incidents throws EntryNotFoundException, the item is
                            // skipped entirely, including its delete.
                            foreach (Incident incident in workItem.AssociatedIncidents)
                            {
                                relatedIds += incident.Identifier.ToString() + ",";
                            }
                        }
                        catch (EntryNotFoundException)
                        {
                            continue;
                        }
                    }

                    // Each change is reloaded with WorkItemLoadSpan before hierarchy handling; an
                    // earlier iteration may already have deleted it as a descendant, in which case
                    // the lookup throws and the item is skipped.
                    if (workItem is Change && !string.IsNullOrEmpty(uxHiddenField_DeleteChildren.Value))
                    {
                        IWorkItem workItemToDelete = null;
                        try
                        {
                            workItemToDelete = WorkItemService.Get(workItem, workItem.Identifier, WorkItemLoadSpan);
                        }
                        catch (EntryNotFoundException)
                        {
                            continue;
                        }

                        if(!((Change)workItemToDelete).Workflow.IsNew)
                            HandleParentDelete(bool.Parse(uxHiddenField_DeleteChildren.Value), workItemToDelete,
                                deleteRelated, ref relatedIds);
                    }

                    WorkItemService.Delete(workItem, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier));
                }
            }

            // With related deletion, the ids go to the client function deleteRelatedIncidents;
            // that overload adds the script tags itself. Otherwise the page emits the same
            // finishDeletion script used elsewhere.
            if (deleteRelated)
            {
                relatedIds = relatedIds.TrimEnd(',');
                this.Page.ClientScript.RegisterStartupScript((this.GetType()), "deleteRelatedIncidents", "deleteRelatedIncidents('" + relatedIds + "');", true);
            }
            else
                this.Page.ClientScript.RegisterStartupScript((this.GetType()), "startupJS", "<script language=\"JavaScript\">finishDeletion();</script>");
        }

        /// <summary>
        /// Updates the workflow hierarchy of a change that is about to be deleted. With
        /// deleteChildren true, it removes the change's subtree and deletes every descendant
        /// change. With false, it keeps the descendants: when the change is the root, each direct
        /// child that has children becomes the root of its own new workflow; otherwise the change
        /// is taken out while its children stay. It appends incident ids to relatedIds only when
        /// deleting descendants with deleteRelated true.
        /// </summary>
        private void HandleParentDelete(bool deleteChildren, IWorkItem currentWorkItem, bool deleteRelated, ref string relatedIds)
        {
            ChangeWorkflowHierarchy workflow = ((Change)currentWorkItem).Workflow.WorkflowHierarchy;
            // newWorkflow carries the current workflow's identifier and load-span settings, and it
            // is what the later Save or Delete calls receive for the existing workflow.
            ChangeWorkflow newWorkflow = new ChangeWorkflow(((Change)currentWorkItem).Workflow.Identifier, ((Change)currentWorkItem).LoadSpan.Workflow);

            // Descendant changes are loaded with their incidents and the same fields the page's
            // change span requests, so their incidents can be collected before each delete.
            ChangeLoadSpan loadSpan = new ChangeLoadSpan(false);
            loadSpan.AssociatedIncidents.Load = true;
            loadSpan.IsPendingApproval.Load = true;
            loadSpan.Status.Type.Load = true;
            loadSpan.Number.Load = true;
            loadSpan.ServiceContract.ContractType.Load = true;
            loadSpan.ServiceContract.DurationCountType.Load = true;
            loadSpan.ServiceContract.UsedCount.Load = true;

            if (deleteChildren)
            {
                // The item and its parent are looked up before RemoveWorkflowItem changes
                // workflow.Items; the item's ChildItems still hold the subtree used to collect
                // descendant change ids.
                WorkflowItem item = workflow.FindItem(ChangeWorkflowService.FindItemForChange(workflow.Items, currentWorkItem.Identifier));
                WorkflowItem parent = workflow.FindItem(ChangeWorkflowService.FindParentItemForChange(workflow.Items, item));
                ChangeWorkflowService.RemoveWorkflowItem(currentWorkItem.Identifier, workflow.Items);
                ChangeWorkflowService.RemoveInvalidDependancies(workflow.Items, workflow);

                List<int> changeIds = new List<int>();
                ChangeWorkflowService.FindChangesForHierarchy(changeIds, item.ChildItems);

                if (item != null)
                {
                    // The change at this position is detached from the workflow by giving it an
                    // empty ChangeWorkflow.
                    ChangeService.UpdateCurrentWorkflowIdentifier(new Change(item.ChangeId), new ChangeWorkflow());
                }

                foreach (int changeId in changeIds)
                {
                    IWorkItem workItem = WorkItemService.Get(new Change(), changeId, loadSpan);
                    
                    if (deleteRelated)
                    {
                        foreach (Incident incident in workItem.AssociatedIncidents)
                        {
                            relatedIds += incident.Identifier.ToString() + ",";
                        }
                    }

                    WorkItemService.Delete(workItem, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier));
                }

                // If the root still has children after the removal, the trimmed hierarchy is
                // serialized, saved over the existing workflow, and changes are generated for it.
                // Otherwise the parent is detached and the workflow record is deleted.
                if (workflow.Items.Count > 0 && workflow.Items[0].ChildItems.Count > 0)
                {
                    newWorkflow.Workflow = workflow.Serialize();
                    ChangeWorkflowService.Save(newWorkflow);
                    ChangeService.GenerateChangesForWorkflow(newWorkflow, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier), currentWorkItem.Identifier);
                }
                else
                {
                    if(parent != null)
                        ChangeService.UpdateCurrentWorkflowIdentifier(new Change(parent.ChangeId), new ChangeWorkflow());

                    ChangeWorkflowService.Delete(newWorkflow);
                }
            }
            else
            {
                // Items[0] is treated as the root; deleting the root splits its subtrees apart.
                if (workflow.Items[0].ChangeId == currentWorkItem.Identifier)
                {
                    foreach (WorkflowItem item in workflow.Items[0].ChildItems)
                    {
                        // A child with its own children becomes a standalone workflow: its change
                        // id (when not 0) and all descendant ids are collected, stubs and invalid
                        // dependencies are removed, and the new hierarchy is saved and generated.
                        if (item.ChildItems.Count > 0)
                        {
                            ChangeWorkflow newItemWorkflow = new ChangeWorkflow();
                            ChangeWorkflowHierarchy newWorkflowHierachry = new ChangeWorkflowHierarchy();
                            List<int> changeIds = new List<int>();

                            newWorkflowHierachry.Items.Add(item);

                            if(item.ChangeId != 0)
                                changeIds.Add(item.ChangeId);

                            ChangeWorkflowService.FindChangesForHierarchy(changeIds, item.ChildItems);

                            ChangeWorkflowService.RemoveStubs(item);

                            ChangeWorkflowService.RemoveInvalidDependancies(newWorkflowHierachry.Items, newWorkflowHierachry);
                            
                            newItemWorkflow.Workflow = newWorkflowHierachry.Serialize();
                            
                            ChangeWorkflowService.Save(newItemWorkflow);
                            ChangeService.GenerateChangesForWorkflow(newItemWorkflow, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier),
                                currentWorkItem.Identifier);

                            // Each change in the split-off subtree is then pointed at the
                            // identifier newItemWorkflow holds after Save.
                            foreach (int changeId in changeIds)
                            {
                                ChangeService.UpdateCurrentWorkflowIdentifier(new Change(changeId), new ChangeWorkflow(newItemWorkflow.Identifier));
                            }
                        }
                        else
                        {
                            // A leaf child has no hierarchy left to keep, so its change, when it
                            // has a positive id, is just detached.
                            if (item.ChangeId > 0)
                            {
                                ChangeService.UpdateCurrentWorkflowIdentifier(new Change(item.ChangeId), new ChangeWorkflow());
                            }
                        }
                    }

                    // Finally the root change is detached and the original workflow record is
                    // deleted, because every subtree now lives in its own workflow.
                    ChangeService.UpdateCurrentWorkflowIdentifier(new Change(currentWorkItem.Identifier), new ChangeWorkflow());
                    ChangeWorkflowService.Delete(newWorkflow);
                }
                else
                {
                    // A non-root change is taken out of the hierarchy while its children stay in
                    // it, after stubs under its item are removed.
                    ChangeWorkflowService.RemoveStubs(workflow.FindItem(ChangeWorkflowService.FindItemForChange(workflow.Items, currentWorkItem.Identifier)));
                    ChangeWorkflowService.RemoveWorkflowItemKeepChildren(workflow.Items, workflow.Items[0], currentWorkItem.Identifier);
                    ChangeWorkflowService.RemoveInvalidDependancies(workflow.Items, workflow);

                    // If the root still has children the updated hierarchy is saved and
                    // regenerated; otherwise both the root change and the deleted change are
                    // detached and the workflow is deleted.
                    if (workflow.Items[0].ChildItems.Count > 0)
                    {
                        newWorkflow.Workflow = workflow.Serialize();
                        ChangeWorkflowService.Save(newWorkflow);
                        ChangeService.GenerateChangesForWorkflow(newWorkflow, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier),
                            currentWorkItem.Identifier);
                    }
                    else
                    {
                        ChangeService.UpdateCurrentWorkflowIdentifier(new Change(workflow.Items[0].ChangeId), new ChangeWorkflow());
                        ChangeService.UpdateCurrentWorkflowIdentifier(new Change(currentWorkItem.Identifier), new ChangeWorkflow());
                        ChangeWorkflowService.Delete(newWorkflow);
                    }
                }
            }
        }

        #region Scheduling Events
        /// <summary>
        /// No on the schedule prompt: calls OpenAllChildren for the scheduled change, then emits
        /// the finishDeletion script; workItem was loaded by Page_Load on this postback.
        /// </summary>
        protected void btnDeleteScheduleOnly_Click(object sender, EventArgs e)
        {
            SchedulingService service = new SchedulingService();
            service.OpenAllChildren(new Change(workItem.Identifier));

            this.Page.ClientScript.RegisterStartupScript((this.GetType()), "startupJS", "<script language=\"JavaScript\">finishDeletion();</script>");
        }

        /// <summary>
        /// Yes on the schedule prompt: calls DeleteAllChildren for the scheduled change, then emits
        /// the same finishDeletion script.
        /// </summary>
        protected void btnDeleteScheduledChildren_Click(object sender, EventArgs e)
        {
            SchedulingService service = new SchedulingService();
            service.DeleteAllChildren(new Change(workItem.Identifier));

            this.Page.ClientScript.RegisterStartupScript((this.GetType()), "startupJS", "<script language=\"JavaScript\">finishDeletion();</script>");
        }
        #endregion
    }
}

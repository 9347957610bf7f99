/*
 * Backs the change page's related items grid, change notifications, removal of the assignee or
 * customer, the effective SLA display and the approval actions. The related items data source
 * gathers incidents, problems and purchases from CurrentChange and hands them to Select under the
 * parameter name relatedWorkItems, which sorts them. The grid's DataBound handler then adds client
 * links, source markers and formatted dates to each row. The approval handlers load a fresh Change
 * with a narrow load span, call ChangeService, and then either reshape the controls or redirect.
 * Most handlers read or write CurrentChange and the page's hidden fields, so later postbacks see
 * those values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Telerik.Web.UI;

using Fenvolia.Collections;
using Fenvolia.cSupport.Web.Common.userControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.Common.userControls;
using static Fenvolia.cSupport.Web.Common.userControls.AssetViewer;
using Proxy = Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Web.UI.ChangePages
{
    public partial class ChangePage
    {
        private bool _allowEdit = true;

        /// <summary>
        /// Sorts the list in place and returns that same instance; a null or empty expression
        /// leaves the order unchanged. For "Number DESC" the direction becomes Descending and the
        /// property is "Number".
        /// </summary>
        public static List<IWorkItem> Select(string sortExpression, List<IWorkItem> relatedWorkItems)
        {
            if (!String.IsNullOrEmpty(sortExpression))
            {
                // Ascending is the default. The " DESC" match is case sensitive and needs the
                // leading space, so "Number desc" sorts ascending.
                GenericComparer<IWorkItem>.SortDirection sortDirection = GenericComparer<IWorkItem>.SortDirection.Ascending;
                if (sortExpression.Contains(" DESC"))
                    sortDirection = GenericComparer<IWorkItem>.SortDirection.Descending;

                // Only the first space-separated term names the property; anything after it is
                // used only for the direction test above.
                string[] sortTerms = sortExpression.Split(' ');
                string sortProperty = sortTerms[0];
                relatedWorkItems.Sort(new GenericComparer<IWorkItem>(sortDirection, sortProperty));
            }

            return relatedWorkItems;
        }

        /// <summary>
        /// Gives the related items grid the change's incidents, problems and purchases (each where its
        /// module is on), as the purchase page gives its own; Select sorts them.
        /// </summary>
        protected void uxObjectDataSource_RelatedIncidents_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // Incidents are always added. Problems and purchases follow only when their global
            // switches are on, so the list holds incidents first, then problems, then purchases
            // until Select sorts it.
            var relatedWorkItems = new List<IWorkItem>();
            foreach (Incident data in CurrentChange.AssociatedIncidents)
            {
                relatedWorkItems.Add(data);
            }
            if (Proxy.Config.SysConfig.Global.UseProblemManagement)
            {
                foreach (Problem data in CurrentChange.AssociatedProblems)
                {
                    relatedWorkItems.Add(data);
                }
            }
            if (Proxy.Config.SysConfig.Global.UsePurchasing)
            {
                foreach (Purchase data in CurrentChange.AssociatedPurchases)
                {
                    relatedWorkItems.Add(data);
                }
            }
            // ObjectDataSource matches InputParameters to the select method's parameters by name,
            // so this key must stay "relatedWorkItems" to reach Select.
            e.InputParameters.Add("relatedWorkItems", relatedWorkItems);
        }

        protected void uxGridView_RelatedIncidents_DataBound(object sender, EventArgs e)
        {
            // The source ids are read once as strings, because each row's id is compared as the
            // text taken from its data key.
            var incidentId = CurrentChange.SourceIncident.Identifier.ToString();
            var purchaseId = CurrentChange.SourcePurchase.Identifier.ToString();

            foreach (GridViewRow gridViewRow in ((GridView)sender).Rows)
            {
                if (gridViewRow.RowType == DataControlRowType.DataRow)
                {
                    // Each data key is expected as "id:type", where type is the integer of an
                    // EntityTypes value. A key "42:n" gives id "42" and the EntityTypes value n. A
                    // key without a colon fails at values[1].
                    var values = ((GridView)sender).DataKeys[gridViewRow.DataItemIndex][0].ToString().Split(':');
                    string workItemId = values[0];
                    var workItemType = (EntityTypes)int.Parse(values[1]);
                    LinkButton workIdLink = gridViewRow.FindControl("uxLinkButton_Number") as LinkButton;
                    // Builds a client script that opens the item by id and lower-cased type name.
                    // The trailing "return false;" stops the link button from posting back.
                    workIdLink.OnClientClick = string.Format("WorkItem.openWorkItem({0}, '{1}');return false;", workItemId, workItemType.ToString().ToLower());

                    Label createdDate = gridViewRow.FindControl("uxLabel_CreatedDateItemTemplate") as Label;
                    Label isSource = gridViewRow.FindControl("uxLabel_IsSource") as Label;

                    // The source marker is shown only when type and id both match and the source
                    // entity is not new. This keeps an unsaved source from matching a row.
                    if (workItemType == EntityTypes.Incident && workItemId == incidentId && !CurrentChange.SourceIncident.IsNew)
                    {
                        isSource.Visible = true;
                    }
                    else if (workItemType == EntityTypes.Purchase && workItemId == purchaseId && !CurrentChange.SourcePurchase.IsNew)
                    {
                        isSource.Visible = true;
                    }
                    // When the label text does not parse as a date, the empty catch leaves the
                    // text as it was.
                    try
                    {
                        createdDate.Text = DateFormatter.FormatDate(DateTime.Parse(createdDate.Text));
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Queues without a work history entry, so a WorkHistoryAdd flag here gets no history text
        /// as its message.
        /// </summary>
        private void PlaceNotificationsInQueue(ChangeNotificationEvent events)
        {
            PlaceNotificationsInQueue(events, null);
        }

        /// <summary>
        /// Queues a change notification for each event flag that is set.
        /// </summary>
        private void PlaceNotificationsInQueue(ChangeNotificationEvent events, ChangeWorkHistory historyData)
        {
            // Each flag is tested on its own, so a combined value queues one notification per set
            // flag. They go in the order Created, Closed, Reassignment, WorkHistoryAdd,
            // ResultsRecorded, and flags outside these five are not queued here.
            if ((events & ChangeNotificationEvent.Created) > 0)
            {
                PlaceNotificationInQueue(ChangeNotificationEvent.Created, historyData);
            }

            if ((events & ChangeNotificationEvent.Closed) > 0)
            {
                PlaceNotificationInQueue(ChangeNotificationEvent.Closed, historyData);
            }

            if ((events & ChangeNotificationEvent.Reassignment) > 0)
            {
                PlaceNotificationInQueue(ChangeNotificationEvent.Reassignment, historyData);
            }

            if ((events & ChangeNotificationEvent.WorkHistoryAdd) > 0)
            {
                PlaceNotificationInQueue(ChangeNotificationEvent.WorkHistoryAdd, historyData);
            }

            if ((events & ChangeNotificationEvent.ResultsRecorded) > 0)
            {
                PlaceNotificationInQueue(ChangeNotificationEvent.ResultsRecorded, historyData);
            }

        }

        /// <summary>
        /// Builds one notification from CurrentChange, with related entities rebuilt from their
        /// identifiers only. The current rep is recorded as the initiator.
        /// </summary>
        private void PlaceNotificationInQueue(ChangeNotificationEvent notificationEvent, ChangeWorkHistory historyData)
        {
            ChangeNotification notification = new ChangeNotification();
            notification.Author = new SupportRepresentative(CurrentChange.Author.Identifier);
            notification.DateCreated = DateTime.Now;
            notification.Assignee = new SupportRepresentative(CurrentChange.Assignee.Identifier);
            notification.Change = new Change(CurrentChange.Identifier);
            notification.ChangeNumber = CurrentChange.Number;
            notification.InitiatingSupportRep = new SupportRepresentative(Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
            notification.OldAssignee = new SupportRepresentative(CurrentChange.PreviousAssignee.Identifier);
            notification.ChangeEvent = notificationEvent;

            // The routing comment is set first so that the history entry below can replace it for
            // WorkHistoryAdd. Otherwise the message stays the prefixed comment, or unset if the
            // hidden field is blank.
            if (uxHiddenField_RoutingComments.Value.Trim().Length > 0)
            {
                notification.Message = "COMMENT: " + uxHiddenField_RoutingComments.Value;
            }

            // The history entry becomes the message when ChangeNotificationEvent.WorkHistoryAdd
            // is chosen and a ChangeWorkHistory object is given.
            if (ChangeNotificationEvent.WorkHistoryAdd == notificationEvent && null != historyData)
            {
                notification.Message = historyData.Entry;
            }

            ChangeNotificationService.Save(notification);
        }

        /// <summary>
        /// Fills the same fields as PlaceNotificationInQueue. The event is fixed to
        /// CustomerWorkHistoryAdd and the message is always the customer history entry, with no
        /// routing comment.
        /// </summary>
        private void PlaceCWHNotificationsInQueue(ChangeNotificationEvent events, ChangeCustomerWorkHistory notification)
        {
            ChangeNotification changeNotification = new ChangeNotification();

            changeNotification.Assignee = new SupportRepresentative(CurrentChange.Assignee.Identifier);
            changeNotification.InitiatingSupportRep = new SupportRepresentative(Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
            changeNotification.ChangeNumber = CurrentChange.Number;
            changeNotification.Change = new Change(CurrentChange.Identifier);

            changeNotification.Author = new SupportRepresentative(CurrentChange.Author.Identifier);

            changeNotification.OldAssignee = new SupportRepresentative(CurrentChange.PreviousAssignee.Identifier);

            changeNotification.DateCreated = DateTime.Now;

            changeNotification.ChangeEvent = ChangeNotificationEvent.CustomerWorkHistoryAdd;
            changeNotification.Message = notification.Entry;

            ChangeNotificationService.Save(changeNotification);
        }

        protected void uxButton_RemoveAssignment_Click(object sender, EventArgs e)
        {
            // Remove the assignee and group if an assignee is set on the change.
            if (!CurrentChange.Assignee.IsNew)
            {
                // The old assignee id is kept in its hidden field before the current one is
                // cleared. "0" then stands for no assignee and no group in the hidden fields.
                uxHiddenField_PreviousAssigneeId.Value = uxHiddenField_AssigneeId.Value;
                uxHiddenField_AssigneeId.Value = "0";
                uxHiddenField_GroupId.Value = "0";
                CurrentChange.Assignee = new SupportRepresentative();
                CurrentChange.Group = new Group();
                // The detail panel and menus are rebuilt after the entity is reset, so they show
                // the change without an assignee.
                LoadMoreInfoDetails();
                InitMenus();
            }
        }

        protected void uxButton_RemoveCustomer_Click(object sender, EventArgs e)
        {
            // the customer is being disassociated from the change
            if (!CurrentChange.Customer.IsNew)
            {
                uxHiddenField_CustomerSource.Value = "";
                uxHiddenField_CustomerSyncKey.Value = "";
                uxHiddenField_CompanyId.Value = "0";
                uxLabel_CustomerCompany.Text = "";
                uxLinkButton_CustomerName.Text = "";
                uxLabel_CustomerPhone.Text = "";
                uxLabel_CustomerLocation.Text = "";
                uxLabel_CustomerId.Text = "0";
                uxLabel_CustomerDepartment.Text = "";
                // The email link and the email label share one text, so both are blanked together.
                uxLinkButton_CustomerEmail.Text = uxLabel_CustomerEmail.Text = "";

                // Each field is shown only when it has text. After the blanking above, every field
                // is hidden except the customer id, whose text "0" is not empty.
                uxLabel_CustomerCompany.Visible = !String.IsNullOrEmpty(uxLabel_CustomerCompany.Text);
                uxLinkButton_CustomerName.Visible = !String.IsNullOrEmpty(uxLinkButton_CustomerName.Text);
                uxLabel_CustomerPhone.Visible = !String.IsNullOrEmpty(uxLabel_CustomerPhone.Text);
                uxLabel_CustomerLocation.Visible = !String.IsNullOrEmpty(uxLabel_CustomerLocation.Text);
                uxLabel_CustomerId.Visible = !String.IsNullOrEmpty(uxLabel_CustomerId.Text);
                uxLabel_CustomerDepartment.Visible = !String.IsNullOrEmpty(uxLabel_CustomerDepartment.Text);
                uxLinkButton_CustomerEmail.Visible = uxLabel_CustomerEmail.Visible = !String.IsNullOrEmpty(uxLinkButton_CustomerEmail.Text);

                uxImageButton_Customer.ImageUrl = "images/bg_customer_heading.png";
            }

            // This runs whether or not a customer was removed and overrides the email visibility
            // set above. The link shows only for a saved change with a saved customer and an
            // address. The plain label covers new changes and changes with no saved customer but
            // an address.
            uxLinkButton_CustomerEmail.Visible = !CurrentChange.IsNew && !CurrentChange.Customer.IsNew && !String.IsNullOrEmpty(uxLinkButton_CustomerEmail.Text);
            uxLabel_CustomerEmail.Visible = CurrentChange.IsNew || (CurrentChange.Customer.IsNew && !String.IsNullOrEmpty(uxLinkButton_CustomerEmail.Text));
        }

        private void LoadEffectiveSla()
        {
            // With no SLA set, the label and hidden id are both cleared, so the page does not keep
            // a stale value.
            if (CurrentChange.EffectiveSla.IsNew)
            {
                uxLabel_EffectiveSlaValue.Text = string.Empty;
                uxHiddenField_EffectiveSLAId.Value = string.Empty;
                return;
            }
            uxLabel_EffectiveSlaValue.Text = CurrentChange.EffectiveSla.Name;
            uxHiddenField_EffectiveSLAId.Value = CurrentChange.EffectiveSla.Identifier.ToString();
        }

        protected void uxButton_SubmitApprovals_Click(Object sender, EventArgs e)
        {
            // The load span marks which fields the Change built from the identifier will load. The
            // approval service calls below work on that instance, not on CurrentChange.
            ChangeLoadSpan ls = new ChangeLoadSpan(false);
            ls.Number.Load = true;
            ls.Status.Label.Load = true;
            ls.Status.Type.Load = true;
            ls.ClosedDate.Load = true;
            ls.IsPendingApproval.Load = true;
            ls.CurrentApprovalWorkflowGuid.Load = true;
            ls.CurrentApprovalCycle.Name.Load = true;
            ls.CurrentApprovalCycle.CanceledChangeStatus.Label.Load = true;
            ls.ClosedBy.Load = true;
            ls.Results.Load = true;
            ls.CurrentWorkflowGroup.Load = true;
            ls.ServiceContract.Load = true;
            ls.ServiceContract.UsedCount.Load = true;

            IApprover overrider = null;
            // By default the current rep is the approver and no overrider is set; the branch below
            // can change both.
            SupportRepresentative approver = new SupportRepresentative(Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
            approver.LoadSpan.DisplayName.Load = true;

            Change change = new Change(CurrentChange.Identifier, ls);

            string comment = uxTextBox_ApprovalComment.Text;

            // Only process the action selected if it was visible, if its
            // not visible that means that they were the assigned approver
            if (uxDropDownList_ApprovalActions.Visible)
            {
                // The dropdown value is parsed as an integer; a non-numeric selection throws here.
                ApprovalRequestAction action = (ApprovalRequestAction)int.Parse(uxDropDownList_ApprovalActions.SelectedValue);

                // Only determine the overrider if the approval action is
                // approval or denial
                if (action == ApprovalRequestAction.Approved || action == ApprovalRequestAction.Denied)
                {
                    var loadSpan = new SupportRepresentativeLoadSpan(false);
                    loadSpan.DisplayName.Load = true;

                    // If the current rep is one of the current approvers, they act through the
                    // overrider slot and approver becomes null. Otherwise the overrider is the
                    // SelectedOverrider when more than one approver exists, or the only approver
                    // when there is one. With no approvers, overrider stays null.
                    List<IApprover> approvers = ApproverCollectionService.GetCurrentApprovers(CurrentChange);
                    if (approvers.Contains(Proxy.CurrentRepProxyService.SupportRepresentative))
                    {
                        approver = null;
                        overrider = new SupportRepresentative(Proxy.CurrentRepProxyService.SupportRepresentative.Identifier, loadSpan);
                    }
                    else
                    {
                        if (approvers.Count > 1)
                        {
                            overrider = SelectedOverrider;
                        }
                        else if (approvers.Count == 1)
                        {
                            overrider = approvers[0];
                        }
                    }
                }

                switch ((int)action)
                {
                    case ApprovalRequestAction.Approved:
                        ChangeService.ApproveApproval(change, overrider, approver, comment);
                        break;
                    case ApprovalRequestAction.Denied:
                        ChangeService.DeclineApproval(change, overrider, approver, comment);
                        break;
                    case ApprovalRequestAction.CommentedOn:
                        // Commenting passes the current rep directly and does not use the approver
                        // or overrider chosen above.
                        ChangeService.CommentOnApproval(change, Proxy.CurrentRepProxyService.SupportRepresentative, comment);
                        break;
                    case ApprovalRequestAction.Cancelled:
                        // CancelApproval redirects and ends the response, so the UI updates below
                        // never run for a cancel.
                        CancelApproval(change, comment);
                        break;
                }

                // if the action was a commenting one then there is no need to try to change
                // the approval status and thus needs to be reloaded and the ui configured
                // to not lock down the approvals for this user.
                if (action == ApprovalRequestAction.CommentedOn)
                {
                    // After a comment the controls are reset and history is refreshed, so the user
                    // can still act on the approval.
                    uxDropDownList_ApprovalActions.ClearSelection();
                    uxTextBox_ApprovalComment.Text = string.Empty;
                    RefreshHistory();
                }
                // for approved / declined actions then the dropdown to take an action needs to be
                // hidden - a message should also be shown saying the action has been taken.
                else if (action == ApprovalRequestAction.Approved || action == ApprovalRequestAction.Denied)
                {
                    // After an approval or denial the action controls are hidden and the close
                    // button is enabled, so no second action can be sent from this page.
                    uxDropDownList_ApprovalActions.Visible = false;
                    uxDropDownList_CurrentApprovers.Visible = false;
                    uxSpan_ApporverOverride.Visible = false;
                    uxLabel_CurrentApprover.Visible = false;
                    uxLabel_ApprovalBarText.Text = "Action Submitted.";
                    uxButton_CloseWindow.Visible = true;
                    uxButton_CloseWindow.Enabled = true;
                }
            }
            else if (uxButton_CancelApprovals.Visible)
            {
                // This path runs when the action dropdown is hidden but the cancel button is
                // visible.
                CancelApproval(change, comment);
            }
        }

        /// <summary>
        /// Just cancel the approvals and go.
        /// </summary>
        private void CancelApproval(Change change, string comment)
        {
            // The redirect reloads this page by ID; its true argument ends the current response.
            ChangeService.CancelApproval(change, Proxy.CurrentRepProxyService.SupportRepresentative, comment);
            string reloadUrl = string.Format("{0}?ID={1}",
                Request.Url.AbsolutePath,
                CurrentChange.Identifier.ToString());
            Response.Redirect(reloadUrl, true);
        }

        protected void uxButton_InitiateApprovals_Click(Object sender, EventArgs e)
        {
            ChangeLoadSpan ls = new ChangeLoadSpan(false);
            ls.Number.Load = true;
            ls.Status.Label.Load = true;
            ls.Status.Type.Load = true;
            ls.ClosedDate.Load = true;
            ls.IsPendingApproval.Load = true;
            ls.CurrentApprovalWorkflowGuid.Load = true;
            ls.CurrentApprovalCycle.Name.Load = true;
            ls.CurrentApprovalCycle.CanceledChangeStatus.Label.Load = true;

            // Only the identifier of this instance is used to find the workflow; the load span
            // covers the status and approval fields read back below.
            Change change = new Change(CurrentChange.Identifier, ls);

            // initiate the approvals. The only attribute on the change instance that will be used
            // is the identifier. The identifier is be used to find the appropriate workflow / approvers
            // and initiate them.
            ChangeService.InitiateApprovals(change, new SupportRepresentative(Proxy.CurrentRepProxyService.SupportRepresentative.Identifier));

            // Status, modifier and approval cycle fields are copied from the instance passed to
            // InitiateApprovals into CurrentChange, so the reload below uses them.
            CurrentChange.Status = change.Status;
            CurrentChange.ModifiedBy = change.ModifiedBy;
            CurrentChange.ModifiedDate = change.ModifiedDate;
            CurrentChange.CurrentApprovalWorkflowGuid = change.CurrentApprovalWorkflowGuid;
            CurrentChange.CurrentApprovalCycle = change.CurrentApprovalCycle;

            // Field values are reloaded first, then allowEditLoaded is cleared, then InitializeUI
            // and history run against the updated CurrentChange.
            LoadFieldValues();
            allowEditLoaded = false;
            InitializeUI();
            RefreshHistory();
        }

        protected void uxLinkButton_ViewServiceHierarchy_Click(object sender, EventArgs e)
        {
            uxServiceHierarchyDialog.ShowServiceHierarchyDialogDialog(CurrentChange);
        }

        protected void uxAssetViewer_AssetsChanged(object sender, AssetViewerEventArgs e)
        {
            // Keeps the scan viewer's asset list the same as the asset viewer's list after each
            // change.
            uxAssetScanViewer.CurrentAssets = e.Assets;
        }
    }
}

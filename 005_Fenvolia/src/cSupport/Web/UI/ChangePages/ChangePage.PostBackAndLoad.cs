/*
 * Moves a change ticket between page controls and the CurrentChange entity. On postback,
 * HandlePostBack rebuilds CurrentChange from hidden fields and controls, records the previous
 * status and SLA, refreshes history and reconciles the escalation date. On first load, HandleLoad
 * fills lists, sets up a new or existing ticket, gives the approval-action and history-option
 * items their numeric values, restores the history selection from the "Change" cookie, then builds
 * client links and loads the SLA and approval graph. RefreshHistory and GetHistoryTypeSelection
 * read the checkbox values that HandleLoad sets, so those values must be assigned before either
 * runs.
 */
#region

using System;
using System.Collections.Generic;
using Telerik.Web.UI;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Enums;
using Fenvolia.cSupport.Services;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using HistoryTypes = Fenvolia.cSupport.Enums.HistoryTypes;

#endregion

namespace Fenvolia.cSupport.Web.UI.ChangePages
{
	public partial class ChangePage : LicensedPageBase
	{

        #region Private methods

        #region Load

        /// <summary>
        /// Each hidden field read below must hold a value its Parse call accepts; an empty or
        /// non-numeric id makes int.Parse throw a FormatException.
        /// </summary>
        private void HandlePostBack()
        {
            // A load span built with false and then given only Type and Label asks for just those
            // two fields; Type is what the closed-status check further down reads from
            // PreviousStatus.
            ChangeStatusLoadSpan statusLoadSpan = new ChangeStatusLoadSpan(false);
            statusLoadSpan.Type.Load = true;
            statusLoadSpan.Label.Load = true;

            // The SLA is recorded before the posted values below replace the change's fields.
            PreviousEffectiveSla = CurrentChange.EffectiveSla;

            // When the hidden field is empty, PreviousStatus keeps whatever value it already had.
            if (uxHiddenField_PreviousStatusId.Value.Length > 0)
            {
                PreviousStatus = ChangeStatusService.Get(int.Parse(uxHiddenField_PreviousStatusId.Value), statusLoadSpan);
            }
            if (SysConfig.Incident.Approvals.Enabled && uxDropDownList_CurrentApprovers.Visible)
            {
                var repSpan = new SupportRepresentativeLoadSpan(false);
                repSpan.DisplayName.Load = true;
                var custSpan = new CustomerLoadSpan(false);
                custSpan.DisplayName.Load = true;
                // Approver values have the form "entityType:id". For example, a value whose first
                // part equals (int)EntityTypes.Customer and whose second part is 42 gives new
                // Customer(42, custSpan). Any other type number leaves SelectedOverrider
                // unchanged.
                string[] repValues = uxDropDownList_CurrentApprovers.SelectedValue.Split(':');
                int repId = int.Parse(repValues[1]);
                switch (int.Parse(repValues[0]))
                {
                    case (int)EntityTypes.Customer:
                        SelectedOverrider = new Customer(repId, custSpan);
                        break;
                    case (int)EntityTypes.SupportRepresentative:
                        SelectedOverrider = new SupportRepresentative(repId, repSpan);
                        break;
                }

            }
            CurrentChange.Number = uxHiddenField_Number.Value;

            if (customNumberConfig.Enable)
            {
                // With auto-generation on, the number is taken from the read-only label. Otherwise
                // it comes from the text box, trimmed of surrounding spaces.
                CurrentChange.CustomNumber = customNumberConfig.AutoGenerate ? uxLabelAlternateNumberReadOnly.Text : uxTextBoxCustomNumber.Text.Trim();
            }
            CurrentChange.Category = new Category(uxcs_Categories.CategoryID);
            CurrentChange.Group = new Group(int.Parse(uxHiddenField_GroupId.Value));

            // The category selector is given back the category, id and number just set on the
            // change.
            uxcs_Categories.CategoryID = CurrentChange.Category.Identifier;
            uxcs_Categories.SourceEntityID = CurrentChange.Identifier;
            uxcs_Categories.SourceEntityNumber = CurrentChange.Number;

            // Assets
            AssetLoadSpan assetLoadSpan = new AssetLoadSpan(false);
            assetLoadSpan.Name.Load = true;
            assetLoadSpan.UnitCount.Load = true;
            assetLoadSpan.LowUnitCountNotifSent.Load = true;
            CurrentChange.Assets = uxAssetViewer.CurrentAssets;
            CurrentChange.CreatedDate = DateTime.Parse(uxHiddenField_CreatedDate.Value);
            CurrentChange.Reason = uxTextBox_Reason.Text;
            CurrentChange.Description = uxFenvoliaEditor_Description.Html;
            CurrentChange.Results = uxFenvoliaEditor_Results.Html;
            CurrentChange.Priority = uxUIP_Select.PriorityValue;
            CurrentChange.Status = uxDropDownList_ChangeStatus.SelectedChangeStatus;
            if (CurrentChange.IsNew)
            {
                CurrentChange.ChangeType = uxDropDownList_ChangeType.SelectedCustomChangeType;
            }
            CurrentChange.Impact = uxUIP_Select.ImpactValue;
            CurrentChange.Urgency = uxUIP_Select.UrgencyValue;
            // Each related entity is rebuilt from an id held in a hidden field.
            CurrentChange.Assignee = new SupportRepresentative(int.Parse(uxHiddenField_AssigneeId.Value));
            CurrentChange.ServiceContract = new ServiceContract(int.Parse(uxHiddenField_ServiceContractId.Value));
            CurrentChange.Customer = new Customer(int.Parse(uxHiddenField_CustomerId.Value));
            CurrentChange.Company = new Company(int.Parse(uxHiddenField_CompanyId.Value));
            CurrentChange.PreviousAssignee = new SupportRepresentative(int.Parse(uxHiddenField_PreviousAssigneeId.Value));
            CurrentChange.Author = new SupportRepresentative(int.Parse(uxHiddenField_AuthorId.Value));
            CurrentChange.SourceIncident = new Incident(int.Parse(uxHiddenField_SourceIncidentId.Value));
            CurrentChange.SourceProblem = new Problem(int.Parse(uxHiddenField_SourceProblemId.Value));
            CurrentChange.SourcePurchase = new Purchase(int.Parse(uxHiddenField_SourcePurchaseId.Value));
            CurrentChange.Template = new ChangeTemplate(int.Parse(uxHiddenField_TemplateId.Value));
            CurrentChange.Workflow = new ChangeWorkflow(int.Parse(uxHiddenField_WorkflowHierarchyId.Value));
            // Two conditions must both hold: the hidden field parses as true, and the service
            // contract built from its id reports IsNew.
            CurrentChange.IsCourtesyTicket = bool.Parse(uxHiddenField_IsCourtesyTicket.Value) &&
                                             CurrentChange.ServiceContract.IsNew;
            CurrentChange.AssetsToReverse = uxAssetViewer.AssetsToReverse;

            if (!string.IsNullOrEmpty(uxAssetViewer.WorkItemItemCounts))
            {
                // The counts string holds entries split by ":|:", each of the form
                // "assetId|||count". For example, "12|||3.5:|:40|||1" sets a count of 3.5 on asset
                // 12 and 1 on asset 40, but only where those assets are already in Assets. A new
                // Asset built from each id is used as the search key for Contains and IndexOf.
                string[] tempWorkItemItemCounts = uxAssetViewer.WorkItemItemCounts.Split(new[] { ":|:" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string tempWorkItemItemCount in tempWorkItemItemCounts)
                {
                    string[] tempValues = tempWorkItemItemCount.Split(new[] { "|||" }, StringSplitOptions.RemoveEmptyEntries);
                    if (CurrentChange.Assets.Contains(new Asset(int.Parse(tempValues[0]))))
                    {
                        CurrentChange.Assets[CurrentChange.Assets.IndexOf(new Asset(int.Parse(tempValues[0])))].WorkItemItemCount = decimal.Parse(tempValues[1]);
                    }
                }
            }



            List<int> tempIds = new List<int>();
            String items = uxHiddenField_RelatedIncidentIds.Value;
            // The ids are comma-separated, and empty entries are dropped: "" gives no ids and
            // "3,,7" gives 3 and 7. The collection is then reloaded with the load span it already
            // had.
            foreach (String item in items.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries))
            {
                tempIds.Add(int.Parse(item));
            }
            CurrentChange.AssociatedIncidents = IncidentCollectionService.Get(tempIds.ToArray(),
                                                        CurrentChange.AssociatedIncidents.LoadSpan);

            tempIds = new List<int>();
            items = uxHiddenField_AssociatedPurchaseIds.Value;
            foreach (String item in items.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries))
            {
                tempIds.Add(int.Parse(item));
            }
            CurrentChange.AssociatedPurchases = PurchaseCollectionService.Get(tempIds.ToArray(),
                                                        CurrentChange.AssociatedPurchases.LoadSpan);


            // An unset date picker stores DateTime.MinValue as the marker for no date.
            CurrentChange.ActualImplementationDate = uxdp_ActualImplementation.SelectedDate.HasValue ? uxdp_ActualImplementation.SelectedDate.Value : DateTime.MinValue;
            CurrentChange.ScheduleImplementationDate = uxdp_ScheduledImplementation.SelectedDate.HasValue ? uxdp_ScheduledImplementation.SelectedDate.Value : DateTime.MinValue;
            CurrentChange.ReviewDate = uxdp_Review.SelectedDate.HasValue ? uxdp_Review.SelectedDate.Value : DateTime.MinValue;
            CurrentChange.DueDate = uxdp_Due.SelectedDate.HasValue ? uxdp_Due.SelectedDate.Value : DateTime.MinValue;

            if (CurrentChange.Status.Type == (int)ChangeStatusTypes.Closed)
            {
                uxLinkButton_RemoveRelatedIncidents.Visible = false;
                // When the change was already closed before this postback, the closer and closed
                // date come from hidden fields. A closed date that cannot be parsed falls back to
                // MinValue.
                if (PreviousStatus.Type == (int)ChangeStatusTypes.Closed)
                {
                    CurrentChange.ClosedBy = new SupportRepresentative(int.Parse(uxHiddenField_ClosedBy.Value));
                    try
                    {
                        CurrentChange.ClosedDate = DateTime.Parse(uxHiddenField_ClosedDate.Value);
                    }
                    catch
                    {
                        CurrentChange.ClosedDate = DateTime.MinValue;
                    }
                }
            }
            RefreshHistory();

            try
            {
                // The stored escalation date is formatted and parsed again so that both sides are
                // compared at the formatter's precision. If the stored date is later, escOccurred
                // is set and the stored date is kept; otherwise the page's value is taken. Any
                // parse failure sets the date to MinValue.
                if (DateTime.Parse(DateFormatter.FormatDate(CurrentChange.LastEscalationDate)) > DateTime.Parse(uxHiddenField_LastEscDate.Value))
                {
                    escOccurred = true;
                }
                else
                {
                    CurrentChange.LastEscalationDate = DateTime.Parse(uxHiddenField_LastEscDate.Value);
                }
            }
            catch
            {
                CurrentChange.LastEscalationDate = DateTime.MinValue;
            }
        }
        private void HandleLoad()
        {
            LoadStatuses();
            LoadChangeTypes();
            uxUIP_Select.HandleLoad(CurrentChange);

            if (CurrentChange.IsNew)
            {
                InitNewTicket();
            }
            else
            {
                InitExistingTicket();
                PreviousEffectiveSla = CurrentChange.EffectiveSla;
            }

            if (SysConfig.Incident.Approvals.Enabled)
            {
                // Values are assigned by position, so the drop-down must hold at least five items
                // in exactly this order.
                uxDropDownList_ApprovalActions.Items[0].Value = ((int)ApprovalRequestAction.Null).ToString();
                uxDropDownList_ApprovalActions.Items[1].Value = ((int)ApprovalRequestAction.Approved).ToString();
                uxDropDownList_ApprovalActions.Items[2].Value = ((int)ApprovalRequestAction.Denied).ToString();
                uxDropDownList_ApprovalActions.Items[3].Value = ((int)ApprovalRequestAction.CommentedOn).ToString();
                uxDropDownList_ApprovalActions.Items[4].Value = ((int)ApprovalRequestAction.Cancelled).ToString();
            }
            // Items are found by their display text, so renaming an item's text means changing its
            // lookup here. The values assigned here are what GetHistoryTypeSelection combines.
            ListItem auditItem = uxHistoryOptionsChkList.Items.FindByText("Audit");
            ListItem workItem = uxHistoryOptionsChkList.Items.FindByText("Work");
            ListItem slaItem = uxHistoryOptionsChkList.Items.FindByText("SLA");
            ListItem correspondanceItem = uxHistoryOptionsChkList.Items.FindByText("Correspondence");
            ListItem customerWorkItem = uxHistoryOptionsChkList.Items.FindByText("Customer Work");
            ListItem approvalItem = uxHistoryOptionsChkList.Items.FindByText("Approval");
            auditItem.Value = ((int)HistoryTypes.Audit).ToString();
            workItem.Value = ((int)HistoryTypes.RepWorkHistory).ToString();
            correspondanceItem.Value = ((int)HistoryTypes.Correspondence).ToString();
            customerWorkItem.Value = ((int)HistoryTypes.CustomerWorkHistory).ToString();
            slaItem.Value = ((int)HistoryTypes.SLAHistory).ToString();
            approvalItem.Value = ((int)HistoryTypes.ApprovalHistory).ToString();
            if (Request.Cookies["Change"] != null)
            {
                // The cookie's HistoryType is a bitmask, and each option is ticked when its bit is
                // set. For example, a value equal to Audit | SLAHistory ticks the Audit and SLA
                // boxes. Without the cookie, Audit and Work are ticked by default.
                int tempHistoryVal = int.Parse(Request.Cookies["Change"].Values["HistoryType"]);

                if ((tempHistoryVal & (int)HistoryTypes.RepWorkHistory) > 0 && workItem != null)
                {
                    workItem.Selected = true;
                }
                if ((tempHistoryVal & (int)HistoryTypes.Audit) > 0 && auditItem != null)
                {
                    auditItem.Selected = true;
                }
                if ((tempHistoryVal & (int)HistoryTypes.Correspondence) > 0 && correspondanceItem != null)
                {
                    correspondanceItem.Selected = true;
                }
                if ((tempHistoryVal & (int)HistoryTypes.CustomerWorkHistory) > 0 && customerWorkItem != null)
                {
                    customerWorkItem.Selected = true;
                }
                if ((tempHistoryVal & (int)HistoryTypes.SLAHistory) > 0 && slaItem != null)
                {
                    slaItem.Selected = true;
                }
                if ((tempHistoryVal & (int)HistoryTypes.ApprovalHistory) > 0 && approvalItem != null)
                {
                    approvalItem.Selected = true;
                }                
            }
            else
            {
                auditItem.Selected = true;
                workItem.Selected = true;
            }

            // Runs after the selection is restored so that the history viewer loads using it.
            RefreshHistory();

            // The client link passes the change number, the current selection mask and the
            // available-options mask to WorkItem.expandHistory.
            uxExpandHistoryLink.HRef = "javascript:WorkItem.expandHistory('" + CurrentChange.Number + "', "
                         + ((int)GetHistoryTypeSelection()) + ", " + ((int)GetAvailableHistoryOptions()) + ", 'change')";
            uxExpandApprovalHistoryLink.HRef = string.Format("javascript:WorkItem.expandHistory('{0}', {1}, {2}, 'change');",
                                              CurrentChange.Number,(int)HistoryTypes.ApprovalHistory,(int)GetAvailableHistoryOptions());
            // Adding work history is hidden only for an existing ticket that the user cannot edit
            // and whose rep lacks the Change_Add_Work_History role.
            if (!CurrentChange.IsNew && !AllowEdit && !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Add_Work_History))
            {
                lbAddWorkHistory.Visible = false;
            }

            uxWorkItemAttachments.m_strChangeNumber = CurrentChange.Number;

            // Tabs are addressed by index, so reordering the tab strip changes which viewer gets
            // the change.
            if (uxRadTabStrip.Tabs[2].Visible)
            {
                uxAssetViewer.AssetContainer = CurrentChange;
            }

            if (uxRadTabStrip.Tabs[3].Visible)
            {
                uxAssetScanViewer.AssetContainer = CurrentChange;
            }

            LoadEffectiveSla();
            LoadApprovalGraph();
        }

        private void LoadApprovalGraph()
        {
            // The workflow group GUIDs are joined with ':' and the trailing colon is trimmed; two
            // groups g1 and g2 give "WorkflowGroupGuid=g1:g2". "none" is sent when the view is
            // hidden or there are no groups.
            if (uxPageView_ApprovalGraph.Visible && CurrentChange.ChangeWorkflowGroups.Count > 0)
            {
                var sb = new StringBuilder();
                foreach (var wfGroup in CurrentChange.ChangeWorkflowGroups)
                {
                    sb.AppendFormat("{0}:", wfGroup.WorkflowGroupGuid.ToString());
                }

                uxSilverlight_ApprovalGraph.InitParameters = string.Format("WorkflowGroupGuid={0}", sb.ToString().TrimEnd(':'));
            }
            else
            {
                uxSilverlight_ApprovalGraph.InitParameters = "WorkflowGroupGuid=none";
            }

            if (uxPlaceHolder_ViewApprovals.Visible)
            {
                // Clicking opens the approvals graph page for this change's identifier in a new
                // window.
                uxLinkButton_ViewApprovals.OnClientClick =string.Format("window.open('{0}')",
                                                                        ResolveUrl(String.Format("~/Common/pages/ApprovalsGraph.aspx?ChangeID={0}",CurrentChange.Identifier)));
            }
        }

        #endregion
        #endregion

        #region RefreshHistory

        /// <summary>
        /// Event handler form that simply delegates, so a control event can trigger a history
        /// reload.
        /// </summary>
        protected void RefreshHistory(Object sender, EventArgs e)
        {
            RefreshHistory();
        }

        protected void RefreshHistory()
        {
            uxHistoryViewer.HistoryType = GetHistoryTypeSelection();
            uxHistoryViewer.EntityNumber = CurrentChange.Number;
            uxHistoryViewer.EntityIdentifier = CurrentChange.Identifier;
            // The viewer is reloaded with the current checkbox mask, number and identifier; then
            // the total time worked is recomputed before it is shown.
            uxHistoryViewer.LoadHistory();

            // update Total Time Worked
            ChangeService.UpdateTotalTimeWorked(CurrentChange);

            // /60 and %60 split the total into hours and the remainder. With an integer total of
            // 135, this shows 2 and 15.
            ltlTotalTimeWorkedHr.Text = (CurrentChange.TotalTimeWorked / 60).ToString();
            ltlTotalTimeWorkedMin.Text = (CurrentChange.TotalTimeWorked % 60).ToString();
        }
        /// <summary>
        /// ORs the numeric values of the ticked items into one mask; for example, ticking Audit and
        /// Work gives Audit | RepWorkHistory. With nothing ticked, it returns 0. Each item value
        /// must be an integer string, which HandleLoad assigns.
        /// </summary>
        private HistoryTypes GetHistoryTypeSelection()
        {
            var tempHistoryType = 0;
            foreach (ListItem currentListItem in uxHistoryOptionsChkList.Items)
            {
                if (currentListItem.Selected)
                {
                    tempHistoryType |= Convert.ToInt32(currentListItem.Value);
                }
            }
            return ((HistoryTypes)tempHistoryType);
        }
        #endregion
	}
}

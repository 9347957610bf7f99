/*
 * Turns a posted incident form back into CurrentIncident, prepares the page on a fresh load, and
 * handles the approval bar's buttons. HandlePostBack reads hidden fields and controls into
 * CurrentIncident and sets the page-level PreviousStatus, PreviousEffectiveSla, SelectedOverrider
 * and escOccurred. HandleLoad fills statuses and the ticket fields, then sets the history filter
 * checkboxes from a cookie or from defaults, numbers the approval actions, and builds the links,
 * ending in LoadApprovalGraph. The approval handlers work on a separate Incident fetched by
 * identifier. They then redirect, change the bar, or copy the new status back onto CurrentIncident
 * and rebuild the UI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.SilverlightControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Services;
using Fenvolia.Common.userControls;
using Telerik.Web.UI;
using mivaTix.Framework;
using mivaTix.Framework.Web;
using HistoryTypes = Fenvolia.cSupport.Enums.HistoryTypes;
using ApproverType = Fenvolia.cSupport.Workflow.Entities.ApproverType;

namespace Fenvolia.cSupport.Web.UI.IncidentPages
{
    public partial class IncidentPage : LicensedPageBase
    {
        #region HandlePostBack

        /// <summary>
        /// Rebuilds CurrentIncident field by field from the posted page, mostly as entities that
        /// carry only an identifier, then handles extra customers, sets the title and refreshes
        /// history.
        /// </summary>
        private void HandlePostBack()
        {
            // Only the status type and label are loaded; this one span serves both the
            // previous-status lookup and the scheduled-status lookup below.
            var incidentStatusLoadSpan = new IncidentStatusLoadSpan(false);
            incidentStatusLoadSpan.Type.Load = true;
            incidentStatusLoadSpan.Label.Load = true;

            // Taken before any posted value is applied, so it holds the SLA as the incident stood
            // before this postback.
            PreviousEffectiveSla = CurrentIncident.EffectiveSla;

            // An empty hidden field leaves PreviousStatus unchanged.
            if (uxHiddenField_PreviousStatusId.Value.Length > 0)
                PreviousStatus =
                    IncidentStatusService.Get(GetIntFieldValue(uxHiddenField_PreviousStatusId), incidentStatusLoadSpan);

            // SelectedOverrider is only set when approvals are on and the approver list is shown;
            // otherwise it keeps its earlier value.
            if (SysConfig.Incident.Approvals.Enabled && uxDropDownList_CurrentApprovers.Visible)
            {
                var repLoadSpan = new SupportRepresentativeLoadSpan(false);
                repLoadSpan.DisplayName.Load = true;

                var customerLoadSpan = new CustomerLoadSpan(false);
                customerLoadSpan.DisplayName.Load = true;

                // The value has the form "type:identifier": the first part is compared with
                // ApproverType cast to int and the second is the identifier. A type matching
                // neither case leaves SelectedOverrider unchanged, and a value with no ':' throws
                // at index 1.
                string[] overriderInfo = uxDropDownList_CurrentApprovers.SelectedValue.Split(new[] { ':' });
                int identifier = int.Parse(overriderInfo[1]);
                switch (int.Parse(overriderInfo[0]))
                {
                    case (int)ApproverType.Customer:
                        SelectedOverrider = new Customer(identifier, customerLoadSpan);
                        break;

                    case (int)ApproverType.SupportRepresentative:
                        SelectedOverrider = new SupportRepresentative(identifier, repLoadSpan);
                        break;
                }
            }

            // A non-empty schedule type makes sure the first Scheduled status is in the status
            // list; Get(...)[0] throws if there is no Scheduled status. List item values use the
            // same "type:identifier" form.
            if (!String.IsNullOrEmpty(uxHiddenField_ScheduleType.Value))
            {
                IncidentStatus onHoldStatus =
                    IncidentStatusCollectionService.Get(incidentStatusLoadSpan, IncidentStatusTypes.Scheduled)[0];
                ListItem onHoldItem =
                    uxDropDownList_IncidentStatus.Items.FindByValue(string.Format("{0}:{1}", ((int)IncidentStatusTypes.Scheduled).ToString(),
                                                                                  onHoldStatus.Identifier));
                if (onHoldItem == null)
                {
                    // The item is selected only if the last status posted matches the added item
                    // by identifier or by text.
                    ListItem scheduledItem = uxDropDownList_IncidentStatus.AddIncidentStatusItem(onHoldStatus);
                    if (uxHiddenField_LastStatus.Value == onHoldStatus.Identifier.ToString() ||
                        uxHiddenField_LastStatus.Value == scheduledItem.Text)
                    {
                        // A DropDownList allows one selected item, so the old selection is cleared
                        // before the scheduled item is marked.
                        uxDropDownList_IncidentStatus.ClearSelection();
                        scheduledItem.Selected = true;
                    }
                }
            }

            // If the stored escalation date, passed through DateFormatter, is later than the date
            // the page was rendered with, an escalation happened in between and escOccurred is
            // set. Otherwise the posted date is adopted.
            try
            {
                if (DateTime.Parse(DateFormatter.FormatDate(CurrentIncident.LastEscalationDate)) >
                    DateTime.Parse(uxHiddenField_LastEscalationDate.Value))
                {
                    escOccurred = true;
                }
                else
                {
                    CurrentIncident.LastEscalationDate = DateTime.Parse(uxHiddenField_LastEscalationDate.Value);
                }
            }
            catch
            {
                // Any parse failure, such as an empty hidden field, resets the date to
                // DateTime.MinValue.
                CurrentIncident.LastEscalationDate = DateTime.MinValue;
            }

            // new Guid throws FormatException on a malformed value; nothing here catches it.
            CurrentIncident.Guid = new Guid(uxHiddenField_Guid.Value);
            CurrentIncident.Number = uxLabel_Number.Text;
            if (customNumberConfig.Enable)
            {
                CurrentIncident.CustomNumber = customNumberConfig.AutoGenerate
                                                   ? uxLabelAlternateNumberReadOnly.Text
                                                   : uxTextBoxCustomNumber.Text.Trim();
            }
            CurrentIncident.RouteCount = GetIntFieldValue(uxHiddenField_RouteCount);
            CurrentIncident.Category = new Category(uxCategorySelect.CategoryID);
            uxCategorySelect.SourceEntityID = CurrentIncident.Identifier;
            uxCategorySelect.SourceEntityNumber = CurrentIncident.Number;

            CurrentIncident.Customer = new Customer(GetIntFieldValue(uxHiddenField_CustomerId));
            CurrentIncident.Company = new Company(GetIntFieldValue(uxHiddenField_CompanyId));
            CurrentIncident.Group = new Group(GetIntFieldValue(uxHiddenField_GroupId));
            CurrentIncident.Author = new SupportRepresentative(GetIntFieldValue(uxHiddenField_AuthorId));
            // Comma lists skip empty entries, so "3,,7" gives [3, 7] and an empty field gives an
            // empty array. A non-numeric entry makes Int32.Parse throw.
            var intlist = new List<int>();
            foreach (string x in uxHiddenField_AssociatedChangeIds.Value.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries))
            {
                intlist.Add(Int32.Parse(x));
            }
            // Each collection is fetched again with the load span of the collection it replaces,
            // so the same fields stay loaded.
            CurrentIncident.AssociatedChanges = ChangeCollectionService.Get(intlist.ToArray<int>(), CurrentIncident.AssociatedChanges.LoadSpan);
            var intlist2 = new List<int>();
            foreach (string x in uxHiddenField_AssociatedPurchaseIds.Value.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries))
            {
                intlist2.Add(Int32.Parse(x));
            }
            CurrentIncident.AssociatedPurchases = PurchaseCollectionService.Get(intlist2.ToArray<int>(), CurrentIncident.AssociatedPurchases.LoadSpan);
            var intlist3 = new List<int>();
            foreach (string x in txtProblemIdFromCategory.Value.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries))
            {
                intlist3.Add(Int32.Parse(x));
            }
            CurrentIncident.RelatedProblem = ProblemCollectionService.Get(intlist3.ToArray<int>(), CurrentIncident.RelatedProblem.LoadSpan);
            // int.Parse throws here on an empty or non-numeric value.
            CurrentIncident.ServiceContract = new ServiceContract(int.Parse(uxHiddenField_ServiceContractId.Value));
            CurrentIncident.Assets = uxAssetViewer.CurrentAssets;

            CurrentIncident.CreatedDate = DateTime.Parse(uxHiddenField_CreatedDate.Value);
            CurrentIncident.IssueDescription = uxFenvoliaEditor_Description.Html;
            CurrentIncident.IssueResolution = uxFenvoliaEditor_Resolution.Html;
            CurrentIncident.ShortDescription = uxTextBox_ShortDescription.Text;
            CurrentIncident.Status = uxDropDownList_IncidentStatus.SelectedIncidentStatus;

            CurrentIncident.MissedEmergencyEscalationsCount =
                GetIntFieldValue(uxHiddenField_MissedEmergencyEscalationsCount);
            CurrentIncident.MissedEscalationsCount = GetIntFieldValue(uxHiddenField_EscalationsCount);
            CurrentIncident.Priority = uxUIP_Select.PriorityValue;
            CurrentIncident.Assignee = new SupportRepresentative(GetIntFieldValue(uxHiddenField_AssigneeId));
            CurrentIncident.PreviousAssignee = new SupportRepresentative(GetIntFieldValue(uxHiddenField_PreviousAssigneeId));
            // bool.Parse accepts only "true" or "false", in any case, and throws otherwise. A
            // ticket is a courtesy ticket only if the flag is true and its service contract IsNew.
            CurrentIncident.IsCourtesyTicket = bool.Parse(uxHiddenField_IsCourtesyTicket.Value) && CurrentIncident.ServiceContract.IsNew;

            CurrentIncident.AssetsToReverse = uxAssetViewer.AssetsToReverse;

            // Records are split on ":|:" and each record on "|||" into asset identifier and count.
            // For example, "12|||1.5:|:40|||3" sets asset 12 to 1.5 and asset 40 to 3. Assets not
            // found on the incident are skipped.
            if (!String.IsNullOrEmpty(uxAssetViewer.WorkItemItemCounts))
            {
                string[] workitemcounts = uxAssetViewer.WorkItemItemCounts.Split(new string[] { ":|:" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string workitemcount in workitemcounts)
                {
                    string[] workitemcountitems = workitemcount.Split(new string[] { "|||" }, StringSplitOptions.RemoveEmptyEntries);
                    // The match uses a new Asset built from the identifier, so it works only if
                    // Asset equality compares identifiers.
                    if (CurrentIncident.Assets.Contains(new Asset(int.Parse(workitemcountitems[0]))))
                            CurrentIncident.Assets[CurrentIncident.Assets.IndexOf(new Asset(int.Parse(workitemcountitems[0])))].WorkItemItemCount = decimal.Parse(workitemcountitems[1]);
                }
            }


            if (SysConfig.Incident.Features.MappingEnabled)
            {
                CurrentIncident.Impact = uxUIP_Select.ImpactValue;
                CurrentIncident.Urgency = uxUIP_Select.UrgencyValue;
            }
            else
            {
                // With mapping off, the incident gets new, empty Impact and Urgency objects rather
                // than the selector's values.
                CurrentIncident.Impact = new Impact();
                CurrentIncident.Urgency = new Urgency();
            }

            // The follow-up date is kept only when the feature is on and a date was picked;
            // otherwise it is DateTime.MinValue.
            if (SysConfig.Incident.Followup.Enabled &&
                uxRadDatePicker_FollowupDate.SelectedDate != null)
            {
                CurrentIncident.FollowupDate = uxRadDatePicker_FollowupDate.SelectedDate.Value;
            }
            else
            {
                CurrentIncident.FollowupDate = DateTime.MinValue;
            }

            // Closer and close date are restored from hidden fields only when the ticket was
            // already closed and stays closed. A ticket being closed in this postback skips this
            // block.
            if (uxDropDownList_IncidentStatus.SelectedIncidentStatus.Type == IncidentStatusTypes.Closed &&
                (IncidentStatus) PreviousStatus == IncidentStatusTypes.Closed)
            {
                CurrentIncident.ClosedBy = new SupportRepresentative(GetIntFieldValue(uxHiddenField_ClosedBy));
                try
                {
                    CurrentIncident.ClosedDate = DateTime.Parse(uxHiddenField_ClosedDate.Value);
                }
                catch
                {
                    CurrentIncident.ClosedDate = DateTime.MinValue;
                }
                uxLinkButton_DisassociateWorkItems.Visible = false;
            }
            // An empty template field leaves Template as it was.
            if (uxHiddenField_TemplateId.Value.Length != 0)
            {
                CurrentIncident.Template = new IncidentTemplate(GetIntFieldValue(uxHiddenField_TemplateId));
            }

            HandleAdditionalCustomers();
            // Falls back to the customer's email address when the display name is null or empty.
            Page.Title = "Incident Ticket for " +
                         (!String.IsNullOrEmpty(CurrentIncident.Customer.DisplayName)
                              ? CurrentIncident.Customer.DisplayName
                              : CurrentIncident.Customer.EmailAddress);
            RefreshHistory();
        }

        #endregion

        #region HandleLoad

        /// <summary>
        /// First-load setup: statuses and ticket fields, the SLA, history filters, approval action
        /// values, links, asset viewers and the approval graph.
        /// </summary>
        private void HandleLoad()
        {
            // bool.ToString gives "True"/"False"; the value is stored lower-cased as
            // "true"/"false".
            uxHiddenField_AllowImages.Value = SysConfig.Global.IncidentImagesEnabled.ToString().ToLower();
            if (SysConfig.Incident.Features.MappingEnabled)
            {
                uxUIP_Select.HandleLoad(CurrentIncident);
            }
            LoadStatuses();

            if (CurrentIncident.IsNew)
            {
                InitNewTicket();
                Page.Title = "New Incident Ticket";
            }
            else
            {
                InitExistingTicket();
                Page.Title = "Incident Ticket for " + CurrentIncident.Customer.DisplayName;
                // Only an existing ticket records PreviousEffectiveSla here.
                PreviousEffectiveSla = CurrentIncident.EffectiveSla;
            }

            LoadEffectiveSla();
            // Options are found by their display text. Approval, Customer and SLA may be missing
            // and are null-checked. Audit, Work and Correspondence are used without checks, so
            // they must be in the list.
            ListItem approvalOption = uxHistoryOptionsChkList.Items.FindByText("Approval");
            ListItem auditOption = uxHistoryOptionsChkList.Items.FindByText("Audit");
            ListItem customerOption = uxHistoryOptionsChkList.Items.FindByText("Customer");
            ListItem slaOption = uxHistoryOptionsChkList.Items.FindByText("SLA");
            ListItem workOption = uxHistoryOptionsChkList.Items.FindByText("Work");
            ListItem correspondenceOption = uxHistoryOptionsChkList.Items.FindByText("Correspondence");

            // Each option's value becomes its HistoryTypes number, the same numbers used as bits
            // in the cookie below.
            if (approvalOption != null) approvalOption.Value = ((int)HistoryTypes.Approval).ToString();
            auditOption.Value = ((int)HistoryTypes.Audit).ToString();
            if (customerOption != null) customerOption.Value = ((int)HistoryTypes.CustomerWorkHistory).ToString();
            if (slaOption != null) slaOption.Value = ((int)HistoryTypes.SLAHistory).ToString();
            workOption.Value = ((int)HistoryTypes.RepWorkHistory).ToString();
            correspondenceOption.Value = ((int)HistoryTypes.Correspondence).ToString();

            if (Request.Cookies["Incident"] != null)
            {
                // The cookie's HistoryType value is treated as a bit mask. If it holds the Audit
                // and RepWorkHistory bits, only Audit and Work are checked. A missing or
                // non-numeric value makes int.Parse throw.
                int historyselect = int.Parse(Request.Cookies["Incident"].Values["HistoryType"]);
                if ((historyselect & (int)HistoryTypes.RepWorkHistory) > 0 && workOption != null) workOption.Selected = true;
                if ((historyselect & (int)HistoryTypes.CustomerWorkHistory) > 0 && customerOption != null) customerOption.Selected = true;
                if ((historyselect & (int)HistoryTypes.Audit) > 0 && auditOption != null) auditOption.Selected = true;
                if ((historyselect & (int)HistoryTypes.SLAHistory) > 0 && slaOption != null) slaOption.Selected = true;
                // Approval is checked from the cookie only while approvals are enabled.
                if ((historyselect & (int)HistoryTypes.Approval) > 0 && SysConfig.Incident.Approvals.Enabled && approvalOption != null) approvalOption.Selected = true;
                if ((historyselect & (int)HistoryTypes.Correspondence) > 0 && correspondenceOption != null) correspondenceOption.Selected = true;
            }
            else
            {
                // With no cookie, Audit, Work and SLA are checked, and Approval follows the
                // approvals setting. Customer and Correspondence are left untouched.
                auditOption.Selected = true;
                workOption.Selected = true;
                if (approvalOption != null)
                    approvalOption.Selected = SysConfig.Incident.Approvals.Enabled;
                if (slaOption != null)
                    slaOption.Selected = true;
            }

            if (SysConfig.Incident.Approvals.Enabled)
            {
                // Values are set by position, so the list must have at least five items in this
                // order. The submit handler parses the selected value back into
                // ApprovalRequestAction.
                uxDropDownList_ApprovalActions.Items[0].Value = ((int) ApprovalRequestAction.Null).ToString();
                uxDropDownList_ApprovalActions.Items[1].Value = ((int) ApprovalRequestAction.Approve).ToString();
                uxDropDownList_ApprovalActions.Items[2].Value = ((int) ApprovalRequestAction.Decline).ToString();
                uxDropDownList_ApprovalActions.Items[3].Value = ((int) ApprovalRequestAction.CommentOny).ToString();
                uxDropDownList_ApprovalActions.Items[4].Value = ((int) ApprovalRequestAction.CancelApproval).ToString();    
            }
            
            RefreshHistory();

            // Builds a javascript: link carrying the incident number, the selected history types
            // and the available options, all as integers. The approval link below always passes
            // HistoryTypes.Approval as the selection.
            uxExpandHistoryLink.HRef = "javascript:WorkItem.expandHistory('" + CurrentIncident.Number + "', " + (int)GetHistoryTypeSelection() + ", " + (int)GetAvailableHistoryOptions() + ")";
            uxExpandApprovalHistoryLink.HRef = String.Format("javascript:WorkItem.expandHistory('{0}', {1}, {2});", CurrentIncident.Number, (int)HistoryTypes.Approval, (int)GetAvailableHistoryOptions());
            // The add-work-history link is hidden only when the ticket exists, the page does not
            // allow editing and the rep lacks the Incident_Add_Work_History role.
            if (!CurrentIncident.IsNew && !AllowEdit && !Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Add_Work_History))
                lbAddWorkHistory.Visible = false;

            uxWorkItemAttachments.m_strIncidentNumber = CurrentIncident.Number;

            // Tabs are taken by index, so the asset viewer must be the fourth tab and the scan
            // viewer the fifth. Each viewer gets the incident only when its tab is visible.
            if (uxRadTabStrip.Tabs[3].Visible)
                uxAssetViewer.AssetContainer = CurrentIncident;

            if (uxRadTabStrip.Tabs[4].Visible)
                uxAssetScanViewer.AssetContainer = CurrentIncident;
            LoadApprovalGraph();
        }

        /// <summary>
        /// Tells the approval graph which workflow groups to show and sets up the view-approvals
        /// link.
        /// </summary>
        private void LoadApprovalGraph()
        {
            if (uxPageView_ApprovalGraph.Visible && CurrentIncident.IncidentWorkflowGroups.Count > 0)
            {
                // Guids are joined with ':' and the trailing ':' is trimmed, so groups g1 and g2
                // give "WorkflowGroupGuid=g1:g2".
                var guids = new StringBuilder();
                foreach (var wg in CurrentIncident.IncidentWorkflowGroups)
                {
                    guids.AppendFormat("{0}:", wg.WorkflowGroupGuid.ToString());
                }

                uxSilverlight_ApprovalGraph.InitParameters = String.Format("WorkflowGroupGuid={0}", guids.ToString().TrimEnd(new[] {':'}));
            }
            else
            {
                // A hidden graph tab or an incident without workflow groups gets "none".
                uxSilverlight_ApprovalGraph.InitParameters = "WorkflowGroupGuid=none";
            }

        if (uxPlaceHolder_ViewApprovals.Visible)
            {
                // Opens ApprovalsGraph.aspx for this incident's identifier in a new window;
                // ResolveUrl turns the "~" path into an application-relative URL.
                uxLinkButton_ViewApprovals.OnClientClick = string.Format("window.open('{0}')", ResolveUrl(String.Format("~/Common/pages/ApprovalsGraph.aspx?IncidentID={0}", CurrentIncident.Identifier)));
            }
        }
        #endregion
        #region Approvals

        /// <summary>
        /// Takes the action chosen in the approval bar (approve, decline, comment or cancel) for
        /// the current rep, or, for the assigned approver who has no action list, cancels, as the
        /// change page does.
        /// </summary>
        protected void uxButton_SubmitApprovals_Click(Object sender, EventArgs e)
        {
            // The overrider stays null unless an approve or decline finds one below. The approver
            // starts as the current rep with its display name loaded.
            IApprover overrider = null;
            SupportRepresentative approver = new SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
            approver.LoadSpan.DisplayName.Load = true;

            // The approval service flags the fields it reads on the incident it is handed.
            Incident incident = new Incident(CurrentIncident.Identifier, new IncidentLoadSpan(false));

            string comment = uxTextBox_ApprovalComment.Text;

            if (uxDropDownList_ApprovalActions.Visible)
            {
                // An action value outside ApprovalRequestAction still casts; the Null action
                // matches no case below and does nothing.
                ApprovalRequestAction action = (ApprovalRequestAction)int.Parse(uxDropDownList_ApprovalActions.SelectedValue);

                // A current approver acts in their own right; anyone else acts for the approver
                // chosen in the list, or for the only one.
                if (action == ApprovalRequestAction.Approve || action == ApprovalRequestAction.Decline)
                {
                    var loadSpan = new SupportRepresentativeLoadSpan(false);
                    loadSpan.DisplayName.Load = true;

                    List<IApprover> approvers = ApproverCollectionService.GetCurrentApprovers(CurrentIncident);
                    if (approvers.Contains(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative))
                    {
                        // The current rep is a current approver, so it is passed as the overrider
                        // and the separate approver is set to null.
                        approver = null;
                        overrider = new SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier, loadSpan);
                    }
                    else if (approvers.Count > 1)
                    {
                        // The overrider the user chose is the one HandlePostBack read from the
                        // approver list on this postback.
                        overrider = SelectedOverrider;
                    }
                    else if (approvers.Count == 1)
                    {
                        // With no current approvers, the overrider stays null.
                        overrider = approvers[0];
                    }
                }

                switch ((int)action)
                {
                    case ApprovalRequestAction.Approve:
                        IncidentService.ApproveApproval(incident, overrider, approver, comment);
                        break;
                    case ApprovalRequestAction.Decline:
                        IncidentService.DeclineApproval(incident, overrider, approver, comment);
                        break;
                    case ApprovalRequestAction.CommentOny:
                        IncidentService.CommentOnApproval(incident, Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative, comment);
                        break;
                    case ApprovalRequestAction.CancelApproval:
                        // CancelApproval redirects and ends the response, so nothing after it runs
                        // on this path.
                        CancelApproval(incident, comment);
                        break;
                }

                // A comment leaves the approval open; an approval or a decline closes the bar.
                if (action == ApprovalRequestAction.CommentOny)
                {
                    // The selection and comment are cleared so the same comment is not sent again,
                    // and history is refreshed to show the new entry.
                    uxDropDownList_ApprovalActions.ClearSelection();
                    uxTextBox_ApprovalComment.Text = string.Empty;
                    RefreshHistory();
                }
                else if (action == ApprovalRequestAction.Approve || action == ApprovalRequestAction.Decline)
                {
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
                // No action list but a visible cancel button means the rep can only cancel.
                CancelApproval(incident, comment);
            }
        }

        /// <summary>
        /// Cancels the approvals and reloads the incident (the redirect ends the response).
        /// </summary>
        private void CancelApproval(Incident incident, string comment)
        {
            // The redirect's true argument ends the response, and the page reloads at the same
            // path with the incident's identifier as ID.
            IncidentService.CancelApproval(incident, Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative, comment);
            Response.Redirect(string.Format("{0}?ID={1}", Request.Url.AbsolutePath, CurrentIncident.Identifier), true);
        }

        /// <summary>
        /// Starts the approvals that the incident's SLA asks for, then shows the incident as they
        /// left it.
        /// </summary>
        protected void uxButton_InitiateApprovals_Click(Object sender, EventArgs e)
        {
            // The fields copied back onto the page's incident below.
            IncidentLoadSpan ls = new IncidentLoadSpan(false);
            ls.Status.Label.Load = true;
            ls.Status.Type.Load = true;
            ls.IsPendingApproval.Load = true;
            ls.CurrentApprovalWorkflowGuid.Load = true;
            ls.CurrentApprovalCycle.Name.Load = true;

            Incident incident = new Incident(CurrentIncident.Identifier, ls);

            // The approvals are started in the current rep's name, built from its identifier
            // alone.
            IncidentService.InitiateApprovals(incident, new SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier));

            // Only these three fields come back from the fetched incident; the rest of
            // CurrentIncident is left as it was.
            CurrentIncident.Status = incident.Status;
            CurrentIncident.CurrentApprovalWorkflowGuid = incident.CurrentApprovalWorkflowGuid;
            CurrentIncident.CurrentApprovalCycle = incident.CurrentApprovalCycle;

            LoadFieldValues();
            // allowEditLoaded is cleared before InitializeUI, and the page is then reloaded from
            // CurrentIncident.
            allowEditLoaded = false;
            InitializeUI();
            RefreshHistory();
        }
        #endregion
    }
}

using System;
using System.Collections;
using System.Web.UI.WebControls;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.Util;
using mivaTix.Framework.Web;
using HistoryTypes = Fenvolia.cSupport.Enums.HistoryTypes;

namespace Fenvolia.cSupport.Web.UI.ProblemPages
{
    /// <summary>
    /// The first load of a new or existing problem, its custom fields, assignee and date details,
    /// and the controls its rep may not change, written as the change page (ChangePage.InitTicket.aspx.cs,
    /// ChangePage.SaveDialog.aspx.cs, ChangePage.RelatedWorkItems.aspx.cs) writes its own.
    /// </summary>
    public partial class ProblemPage
    {
        /// <summary>
        /// A new problem: a new number, the configured status, priority and assignee, the current
        /// rep as author, and the incident, change or purchase it was raised from associated with
        /// it and noted in its audit history.
        /// </summary>
        private void InitNewTicket()
        {
            if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Create_New))
            {
                DenyPermission();
            }

            if (customNumberConfig.Enable && customNumberConfig.AutoGenerate)
            {
                uxLabelAlternateNumberReadOnly.Text = ProblemCustomNumberConfigService.GetProblemCustomNumber();
            }

            CurrentProblem.Number = UniqueNumberGenerator.GetUniqueNumber();
            uxHiddenField_Number.Value = CurrentProblem.Number;
            uxcs_Categories.SourceEntityNumber = CurrentProblem.Number;
            uxLabel_ProblemNumber.Text = CurrentProblem.Number;

            PreviousStatus = SysConfig.Problem.DefaultStatus;
            uxHiddenField_PreviousStatusId.Value = PreviousStatus.Identifier.ToString();
            uxDropDownList_ProblemStatus.SelectedProblemStatus = PreviousStatus;
            uxUIP_Select.PriorityValue = SysConfig.Problem.DefaultMapping.Priority;

            CurrentProblem.CreatedDate = DateTime.Now;
            uxDateInfo.DateOpened = CurrentProblem.CreatedDate;
            uxHiddenField_CreatedDate.Value = CurrentProblem.CreatedDate.ToString();

            CurrentProblem.Author = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            uxHiddenField_AuthorId.Value = CurrentProblem.Author.Identifier.ToString();

            if (SysConfig.Problem.SetAssigneeAsAuthor)
            {
                CurrentProblem.Assignee = CurrentProblem.Author;
                CurrentProblem.PreviousAssignee = CurrentProblem.Author;
                CurrentProblem.Group = new Group(CurrentRepProxyService.SupportRepresentative.DefaultGroup.Identifier);
            }
            else
            {
                CurrentProblem.Assignee = new SupportRepresentative(SysConfig.Problem.DefaultAssignee.Identifier);
                CurrentProblem.PreviousAssignee = new SupportRepresentative(SysConfig.Problem.DefaultAssignee.Identifier);
                CurrentProblem.Group = new Group(SysConfig.Problem.DefaultAssignee.DefaultGroup.Identifier);
            }
            uxHiddenField_AssigneeId.Value = CurrentProblem.Assignee.Identifier.ToString();
            uxHiddenField_PreviousAssigneeId.Value = CurrentProblem.PreviousAssignee.Identifier.ToString();
            uxHiddenField_GroupId.Value = CurrentProblem.Group.Identifier.ToString();

            uxLinkButton_RemoveRelatedIncidents.Visible = false;

            uxHiddenField_SourceIncidentId.Value = SourceIncident.Identifier.ToString();
            uxHiddenField_SourceChangeId.Value = SourceChange.Identifier.ToString();
            uxHiddenField_SourcePurchaseId.Value = SourcePurchase.Identifier.ToString();

            // Only the first source given is used: incident, then change, then purchase.
            string createdEntry = HISTORY_PROBLEM_CREATED;
            if (!SourceIncident.IsNew)
            {
                createdEntry = String.Format(HISTORY_PROBLEM_CREATED_FROM_INCIDENT, IncidentService.GetIncidentLink(SourceIncident));
                uxHiddenField_RelatedIncidentIds.Value = SourceIncident.Identifier.ToString();
            }
            else if (!SourceChange.IsNew)
            {
                createdEntry = String.Format(HISTORY_PROBLEM_CREATED_FROM_CHANGE, ChangeService.GetChangeLink(SourceChange));
                uxHiddenField_RelatedChangeIds.Value = SourceChange.Identifier.ToString();
            }
            else if (!SourcePurchase.IsNew)
            {
                createdEntry = String.Format(HISTORY_PROBLEM_CREATED_FROM_PURCHASE, SourcePurchase.EntityName, PurchaseService.GetPurchaseLink(SourcePurchase));
                uxHiddenField_AssociatedPurchaseIds.Value = SourcePurchase.Identifier.ToString();
            }

            ProblemAuditHistory historyLog = new ProblemAuditHistory();
            PopulateCommonHistoryProperties(historyLog, DateTime.Now, createdEntry);
            historyLog.ProblemNumber = CurrentProblem.Number;
            ProblemAuditHistoryService.Save(historyLog);
        }

        /// <summary>
        /// An existing problem: its fields, shown only to a rep who may view it (all problems, or
        /// those assigned to, authored by, in a group of or at the location of the rep) and, with
        /// categories on, who may use its category unless the rep is its assignee.
        /// </summary>
        private void InitExistingTicket()
        {
            LoadFieldValues();

            if (!m_ViewAllProblems
                && !(m_ViewMyAssignedProblems && CurrentProblem.Assignee == CurrentRepProxyService.SupportRepresentative)
                && !(m_ViewMyAuthoredProblems && CurrentProblem.Author == CurrentRepProxyService.SupportRepresentative)
                && !(m_ViewMyGroupsProblems && CurrentRepProxyService.SupportRepresentative.Groups.Contains(CurrentProblem.Group))
                && !(m_ViewMyLocationProblems && !CurrentProblem.Assignee.Location.IsNew && !CurrentRepProxyService.SupportRepresentative.Location.IsNew
                    && CurrentProblem.Assignee.Location == CurrentRepProxyService.SupportRepresentative.Location))
            {
                DenyPermission();
            }

            if (SysConfig.Incident.Categories.Enabled
                && !CategoryService.CanGroupsAccessCategory(CurrentProblem.Category, CurrentRepProxyService.SupportRepresentative.Groups, GroupTypes.SupportRepresentative)
                && CurrentProblem.Assignee.Identifier != CurrentRepProxyService.SupportRepresentative.Identifier)
            {
                DenyCategoryAccess();
            }
        }

        /// <summary>
        /// The problem's custom fields, then those of its category and the category's parents
        /// (root first), read-only for an existing problem the rep may not edit.
        /// </summary>
        private void LoadCustomFields()
        {
            customFields.ClearCustomFields();
            customFields.IsReadOnly = !CurrentProblem.IsNew && !AllowEdit;
            customFields.AddCustomFields(CustomCollectionType.PROBLEMS);

            ArrayList categoryCustomFields = new ArrayList();
            Category category = CurrentProblem.Category;
            while (!category.IsNew)
            {
                category.LoadSpan.CustomFieldCollectionIdentifier.Load = true;
                category.LoadSpan.Parent.Load = true;
                if (category.CustomFieldCollectionIdentifier > 0)
                {
                    categoryCustomFields.Add(category.CustomFieldCollectionIdentifier);
                }
                category = category.Parent;
            }

            for (int i = categoryCustomFields.Count - 1; i >= 0; i--)
            {
                customFields.AddCustomFields((int)categoryCustomFields[i]);
            }

            customFields.LoadCustomFields(CurrentProblem.Number, CustomCollectionType.PROBLEMS, CurrentProblem.Identifier);
        }

        /// <summary>
        /// The opened, modified and closed details and the assignee, group and category shown
        /// beside the problem.
        /// </summary>
        private void LoadMoreInfoDetails()
        {
            uxDateInfo.DateOpened = CurrentProblem.CreatedDate;
            uxDateInfo.OpenedBy = CurrentProblem.Author.DisplayName;
            if (!CurrentProblem.IsNew)
            {
                uxDateInfo.DateModified = CurrentProblem.ModifiedDate;
                uxDateInfo.ModifiedBy = CurrentProblem.ModifiedBy.IsNew ? "System" : CurrentProblem.ModifiedBy.DisplayName;
            }
            uxDateInfo.DateClosed = CurrentProblem.ClosedDate;
            uxDateInfo.ClosedBy = CurrentProblem.ClosedBy.DisplayName;
            uxDateInfo.RefreshFields();

            uxAssigneeInfo.GroupName = CurrentProblem.Group.Name;
            uxAssigneeInfo.EmailLinksEnabled = !CurrentProblem.IsNew;
            uxAssigneeInfo.Assignee = CurrentProblem.Assignee;
            uxAssigneeInfo.Category = CurrentProblem.Category;
        }

        /// <summary>
        /// Locks what the rep may not change on an existing problem: everything without edit
        /// rights, and the priority, status, impact, urgency, publishing and assignee without
        /// their own roles.
        /// </summary>
        private void HandlePermissions()
        {
            if (CurrentProblem.Status.Type != ProblemStatusTypes.Closed)
            {
                uxLinkButton_RemoveRelatedIncidents.Visible = true;
            }
            if (!AllowEdit)
            {
                uxcs_Categories.Disabled = true;
                uxLinkButton_RemoveRelatedIncidents.Visible = false;
                if (uxRadTabStrip.Tabs[2].Visible)
                {
                    uxAssetViewer.Enabled = false;
                }
                uxTextBox_ShortDescription.Enabled = false;
                uxFenvoliaEditor_Description.Enabled = false;
                uxFenvoliaEditor_WorkAround.Enabled = false;
                uxFenvoliaEditor_RootCause.Enabled = false;
                uxFenvoliaEditor_Resolution.Enabled = false;
                uxWorkItemAttachments.m_ReadOnly = true;
                uxOthersToNotify_Problem.Enabled = false;
            }
            if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Change_Priority))
            {
                uxUIP_Select.PriorityEnabled = false;
            }
            if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Change_Status))
            {
                uxDropDownList_ProblemStatus.Enabled = false;
            }
            if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Change_Impact))
            {
                uxUIP_Select.ImpactEnabled = false;
            }
            if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Change_Urgency))
            {
                uxUIP_Select.UrgencyEnabled = false;
            }
            if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Publish))
            {
                uxCheckBox_PublishStatus.Enabled = false;
            }
            if (!(CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Route) || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Route_By_Group_Only)))
            {
                uxAssigneeInfo.Enabled = false;
            }
        }

        /// <summary>
        /// The current rep as owner, the time and the text of a history entry.
        /// </summary>
        private void PopulateCommonHistoryProperties(IHistoryContainer historyEntry, DateTime timeStamp, string entry)
        {
            historyEntry.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            historyEntry.CreatedDate = timeStamp;
            historyEntry.Entry = entry;
        }

        /// <summary>
        /// The history kinds the history options offer (every item shown, checked or not), which
        /// the expanded history window lets the user choose from.
        /// </summary>
        private HistoryTypes GetAvailableHistoryOptions()
        {
            var tempHistoryType = 0;
            foreach (ListItem currentListItem in uxHistoryOptionsChkList.Items)
            {
                if (currentListItem.Enabled)
                {
                    tempHistoryType |= Convert.ToInt32(currentListItem.Value);
                }
            }
            return ((HistoryTypes)tempHistoryType);
        }
    }
}

using System;
using System.Web.UI.WebControls;

using Telerik.Web.UI;

using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Util;
using HistoryTypes = Fenvolia.cSupport.Enums.HistoryTypes;

namespace Fenvolia.cSupport.Web.UI.ChangePages
{
    /// <summary>
    /// The loading of a saved change into the page, the reverse of HandlePostBack
    /// (ChangePage.PostBackAndLoad.cs), written as the problem page (ProblemPage.FieldsAndMenus.cs) loads its own, and the
    /// small helpers the change page's pieces call.
    /// </summary>
    public partial class ChangePage
    {
        /// <summary>
        /// Loads all the data of a saved change into the page. A new change keeps what
        /// InitNewTicket set.
        /// </summary>
        private void LoadFieldValues()
        {
            if (CurrentChange.IsNew)
            {
                return;
            }

            uxLabel_ChangeNumber.Text = CurrentChange.Number;
            uxHiddenField_Number.Value = CurrentChange.Number;
            uxcs_Categories.SourceEntityNumber = CurrentChange.Number;

            // The custom number box shows while the number may still be typed: always, unless it
            // is generated, or only while empty when it is read-only once saved and required.
            uxTextBoxCustomNumber.Text = CurrentChange.CustomNumber;
            uxLabelAlternateNumberReadOnly.Text = CurrentChange.CustomNumber;
            bool showCustomTextBox = !customNumberConfig.AutoGenerate
                && (!(customNumberConfig.ReadOnlyOnceSaved && customNumberConfig.RequireOnSave) || CurrentChange.CustomNumber == String.Empty);
            uxTextBoxCustomNumber.Visible = showCustomTextBox;
            uxLabelAlternateNumberReadOnly.Visible = !showCustomTextBox;
            uxHiddenField_RequireCustomNumberOnSave.Value = (!customNumberConfig.AutoGenerate && customNumberConfig.RequireOnSave).ToString().ToLower();

            uxHiddenField_CreatedDate.Value = CurrentChange.CreatedDate.ToString();
            LoadLastEscDate();

            uxHiddenField_PreviousCategoryId.Value = CurrentChange.Category.Identifier.ToString();
            uxHiddenField_AssigneeId.Value = CurrentChange.Assignee.Identifier.ToString();
            // The assignee as loaded is the previous assignee the next save compares against.
            CurrentChange.PreviousAssignee = new SupportRepresentative(CurrentChange.Assignee.Identifier);
            uxHiddenField_PreviousAssigneeId.Value = CurrentChange.PreviousAssignee.Identifier.ToString();
            uxHiddenField_GroupId.Value = CurrentChange.Group.Identifier.ToString();
            uxHiddenField_AuthorId.Value = CurrentChange.Author.Identifier.ToString();
            uxHiddenField_ModifiedById.Value = CurrentChange.ModifiedBy.Identifier.ToString();
            uxHiddenField_ClosedBy.Value = CurrentChange.ClosedBy.Identifier.ToString();
            if (CurrentChange.ClosedDate != DateTime.MinValue)
            {
                uxHiddenField_ClosedDate.Value = CurrentChange.ClosedDate.ToString();
            }
            uxHiddenField_CustomerId.Value = CurrentChange.Customer.Identifier.ToString();
            uxHiddenField_CompanyId.Value = CurrentChange.Company.Identifier.ToString();
            uxHiddenField_ServiceContractId.Value = CurrentChange.ServiceContract.Identifier.ToString();
            uxHiddenField_SourceIncidentId.Value = CurrentChange.SourceIncident.Identifier.ToString();
            uxHiddenField_SourceProblemId.Value = CurrentChange.SourceProblem.Identifier.ToString();
            uxHiddenField_SourcePurchaseId.Value = CurrentChange.SourcePurchase.Identifier.ToString();
            uxHiddenField_TemplateId.Value = CurrentChange.Template.Identifier.ToString();
            uxHiddenField_WorkflowHierarchyId.Value = CurrentChange.Workflow.Identifier.ToString();
            uxHiddenField_IsCourtesyTicket.Value = CurrentChange.IsCourtesyTicket.ToString();

            // Comma-separated identifiers of the associated incidents and purchases.
            uxHiddenField_RelatedIncidentIds.Value = string.Empty;
            foreach (Incident associatedIncident in CurrentChange.AssociatedIncidents)
            {
                uxHiddenField_RelatedIncidentIds.Value += associatedIncident.Identifier + ",";
                if (associatedIncident.Status.Type != IncidentStatusTypes.Closed)
                {
                    uxHiddenField_OpenRelatedIncidentsExist.Value = bool.TrueString.ToLower();
                }
            }
            uxHiddenField_RelatedIncidentIds.Value = uxHiddenField_RelatedIncidentIds.Value.TrimEnd(',');

            uxHiddenField_AssociatedPurchaseIds.Value = string.Empty;
            foreach (Purchase associatedPurchase in CurrentChange.AssociatedPurchases)
            {
                uxHiddenField_AssociatedPurchaseIds.Value += associatedPurchase.Identifier + ",";
            }
            uxHiddenField_AssociatedPurchaseIds.Value = uxHiddenField_AssociatedPurchaseIds.Value.TrimEnd(',');

            uxTextBox_Reason.Text = CurrentChange.Reason;
            uxFenvoliaEditor_Description.Html = CurrentChange.Description;
            uxFenvoliaEditor_Results.Html = CurrentChange.Results;

            // Only the type and label of the status are requested.
            ChangeStatusLoadSpan statusLoadSpan = new ChangeStatusLoadSpan(false);
            statusLoadSpan.Type.Load = true;
            statusLoadSpan.Label.Load = true;
            PreviousStatus = ChangeStatusService.Get(CurrentChange.Status.Identifier, statusLoadSpan);
            uxHiddenField_PreviousStatusId.Value = CurrentChange.Status.Identifier.ToString();
            uxDropDownList_ChangeStatus.SelectedChangeStatus = CurrentChange.Status;
            uxDropDownList_ChangeType.SelectedCustomChangeType = CurrentChange.ChangeType;

            uxUIP_Select.ImpactValue = CurrentChange.Impact;
            uxUIP_Select.UrgencyValue = CurrentChange.Urgency;
            uxUIP_Select.PriorityValue = CurrentChange.Priority;

            uxcs_Categories.CategoryID = CurrentChange.Category.Identifier;
            uxcs_Categories.SourceEntityID = CurrentChange.Identifier;

            SetRadDate(uxdp_Due, CurrentChange.DueDate);
            SetRadDate(uxdp_Review, CurrentChange.ReviewDate);
            SetRadDate(uxdp_ScheduledImplementation, CurrentChange.ScheduleImplementationDate);
            SetRadDate(uxdp_ActualImplementation, CurrentChange.ActualImplementationDate);

            if (SysConfig.Global.UseServiceContracts && SysConfig.ServiceContract.UseWithChanges)
            {
                uxServiceContractInfo.WorkItem = CurrentChange;
            }

            LoadCustomerFieldValues();
            LoadMoreInfoDetails();
        }

        /// <summary>
        /// Sets the picker's date, leaving it empty for an unset date (DateTime.MinValue).
        /// </summary>
        private void SetRadDate(RadDateTimePicker radDatePicker, DateTime date)
        {
            if (date != DateTime.MinValue)
            {
                radDatePicker.SelectedDate = date;
            }
        }

        /// <summary>
        /// The date the escalation timing counts from, which HandlePostBack compares with the
        /// stored one: the last escalation, or the creation when the change never escalated.
        /// </summary>
        private void LoadLastEscDate()
        {
            if (CurrentChange.LastEscalationDate == DateTime.MinValue)
            {
                uxHiddenField_LastEscDate.Value = DateFormatter.FormatDate(CurrentChange.CreatedDate);
            }
            else
            {
                uxHiddenField_LastEscDate.Value = DateFormatter.FormatDate(CurrentChange.LastEscalationDate);
            }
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

        /// <summary>
        /// Sends the rep to the permission denied page, ending the response.
        /// </summary>
        private void DenyPermission()
        {
            Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
        }

        /// <summary>
        /// Sends the rep to the error page for a category the rep's groups may not use.
        /// </summary>
        private void DenyCategoryAccess()
        {
            Response.Redirect("~/ErrorPages/CustomError.aspx?Error=UnauthorizedCategoryAccess", true);
        }
    }
}

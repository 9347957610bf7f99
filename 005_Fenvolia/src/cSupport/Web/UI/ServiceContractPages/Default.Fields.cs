using System;
using System.Web.UI.WebControls;

using Telerik.Web.UI;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using mivaTix.Framework.Web;

namespace Fenvolia.cSupport.Web.UI.ServiceContractPages
{
    /// <summary>
    /// The first load of the service contract page (new or existing contract), the filling of its
    /// fields from the contract and the state of its controls, read back by HandlePostBack
    /// (Default.LoadAndPostBack.aspx.cs) and SaveServiceContract (Default.Save.aspx.cs).
    /// </summary>
    public partial class Default
    {
        /// <summary>
        /// A new contract: the hidden fields HandlePostBack reads on the next request (a new unique
        /// number as the other work items get theirs, a new Guid, the current rep as author, now as
        /// created date, no template), every day open and the duration starting today.
        /// </summary>
        private void InitNewServiceContract()
        {
            uxHiddenField_Number.Value = Fenvolia.Util.UniqueNumberGenerator.GetUniqueNumber();
            uxHiddenField_Guid.Value = Guid.NewGuid().ToString();
            uxHiddenField_AuthorId.Value = CurrentRepProxyService.SupportRepresentative.Identifier.ToString();
            uxHiddenField_CreatedDate.Value = DateTime.Now.ToString();
            uxHiddenField_TemplateId.Value = "0";
            uxHiddenField_PreviousStatusId.Value = string.Empty;

            LoadContractTypes();
            SetDaysEnabled(127);
            SetRadDate(uxRadDateTimePicker_DurationStart, DateTime.Today);
            customFields.AddCustomFieldsWithDefaults(CustomCollectionType.SERVICE_CONTRACTS);
        }

        /// <summary>
        /// An existing contract: its fields and custom fields.
        /// </summary>
        private void InitExistingServiceContract()
        {
            LoadContractTypes();
            LoadFieldValues();
            customFields.AddCustomFields(CustomCollectionType.SERVICE_CONTRACTS);
            customFields.LoadCustomFields(CurrentServiceContract.Identifier.ToString(), CustomCollectionType.SERVICE_CONTRACTS, CurrentServiceContract.Identifier);
        }

        /// <summary>
        /// The contract kinds of the type list, valued as HandlePostBack parses them.
        /// </summary>
        private void LoadContractTypes()
        {
            uxDropDownList_Type.Items.Clear();
            uxDropDownList_Type.Items.Add(new ListItem(ServiceContractType.DurationStringValue, ServiceContractType.Duration.ToString()));
            uxDropDownList_Type.Items.Add(new ListItem(ServiceContractType.CountStringValue, ServiceContractType.Count.ToString()));
            uxDropDownList_Type.Items.Add(new ListItem(ServiceContractType.BothStringValue, ServiceContractType.Both.ToString()));
        }

        /// <summary>
        /// Fills the fields from the current contract, the reverse of HandlePostBack: counts shown
        /// adjusted (minutes as hours), times of day as HHMM numbers, the status kept as the
        /// previous status the next save compares against.
        /// </summary>
        private void LoadFieldValues()
        {
            ServiceContract serviceContract = CurrentServiceContract;

            uxHiddenField_Identifier.Value = serviceContract.Identifier.ToString();
            uxHiddenField_Number.Value = serviceContract.Number;
            uxHiddenField_Guid.Value = serviceContract.Guid.ToString();
            uxHiddenField_AuthorId.Value = serviceContract.Author.Identifier.ToString();
            uxHiddenField_ModifiedById.Value = serviceContract.ModifiedBy.Identifier.ToString();
            uxHiddenField_CreatedDate.Value = serviceContract.CreatedDate.ToString();
            uxHiddenField_TemplateId.Value = serviceContract.Template.Identifier.ToString();
            uxHiddenField_PreviousStatusId.Value = serviceContract.Status.Identifier.ToString();
            uxHiddenField_UsedCount.Value = serviceContract.UsedCount.ToString();
            PreviousStatus = serviceContract.Status;

            uxLabel_ServiceContractNumber.Text = serviceContract.Number;
            uxLabelAlternateNumberReadOnly.Text = serviceContract.CustomNumber;
            uxTextBoxCustomNumber.Text = serviceContract.CustomNumber;
            uxTextbox_Name.Text = serviceContract.Name;
            uxTextBox_ContractID.Text = serviceContract.ContractID;
            uxDropDownList_Status.SelectedServiceContractStatus = serviceContract.Status;
            uxDropDownList_Type.SelectedValue = ((int)serviceContract.ContractType).ToString();

            // Hours are the first count type; the others are the entities counted.
            uxRadioButtonList_DurationCountType.ClearSelection();
            if (uxRadioButtonList_DurationCountType.Items.Count > 0)
            {
                uxRadioButtonList_DurationCountType.Items[serviceContract.DurationCountType == DurationCountType.Hours || uxRadioButtonList_DurationCountType.Items.Count == 1 ? 0 : 1].Selected = true;
            }
            foreach (ListItem entityItem in uxCheckBoxList_DurationEntitySelection.Items)
            {
                entityItem.Selected = ((int)serviceContract.DurationCountType & int.Parse(entityItem.Value)) > 0;
            }

            uxRadNumericTextBox_DurationCount.Value = serviceContract.AdjustedDurationCount;
            uxRadNumericTextBox_UsedCount.Value = serviceContract.AdjustedUsedCount;
            uxLabel_Used.Text = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_Edit_Override_Used_Count)
                ? string.Format(" / {0} {1}", serviceContract.AdjustedDurationCount, serviceContract.DurationCountType)
                : string.Format("{0} / {1} {2}", serviceContract.AdjustedUsedCount, serviceContract.AdjustedDurationCount, serviceContract.DurationCountType);

            SetRadDate(uxRadDateTimePicker_DurationStart, serviceContract.DurationStart);
            SetRadDate(uxRadDateTimePicker_DurationEnd, serviceContract.DurationEnd);

            uxCheckBox_EnableAutomatedReminder.Checked = serviceContract.EnableAutomatedReminder;
            uxRadNumericTextBox_AutomatedReminderOne.Value = serviceContract.AdjustedRemainderValueOne;
            uxRadNumericTextBox_AutomatedReminderTwo.Value = serviceContract.ReminderValueTwo;

            SetSelectedNotifRecipients(uxCheckBoxList_InitialSave, (int)serviceContract.WhoToNotifyOnInitialSave);
            SetSelectedNotifRecipients(uxCheckBoxList_ContractDecremented, (int)serviceContract.WhoToNotifyOnContractDecremented);
            SetSelectedNotifRecipients(uxCheckBoxList_DurationChange, (int)serviceContract.WhoToNotifyOnDurationChange);
            SetSelectedNotifRecipients(uxCheckBoxList_StatusChange, (int)serviceContract.WhoToNotifyOnStatusChange);
            SetSelectedNotifRecipients(uxCheckBoxList_AutomatedReminder, (int)serviceContract.WhoToNotifyOnAutomatedReminder);

            uxFenvoliaEditor_Comments.Html = serviceContract.Comments;

            uxDateInfo.DateOpened = serviceContract.CreatedDate;
            uxDateInfo.DateModified = serviceContract.ModifiedDate;
            uxDateInfo.DateExpired = serviceContract.ExpiredDate;
            uxDateInfo.ModifiedBy = serviceContract.ModifiedBy.DisplayName;
            uxDateInfo.RefreshFields();

            SetDaysEnabled((int)serviceContract.DaysOpen);
            uxdp_SundayStartTime.SelectedDate = GetTime(serviceContract.SundayStartTime);
            uxdp_SundayEndTime.SelectedDate = GetTime(serviceContract.SundayEndTime);
            uxdp_MondayStartTime.SelectedDate = GetTime(serviceContract.MondayStartTime);
            uxdp_MondayEndTime.SelectedDate = GetTime(serviceContract.MondayEndTime);
            uxdp_TuesdayStartTime.SelectedDate = GetTime(serviceContract.TuesdayStartTime);
            uxdp_TuesdayEndTime.SelectedDate = GetTime(serviceContract.TuesdayEndTime);
            uxdp_WednesdayStartTime.SelectedDate = GetTime(serviceContract.WednesdayStartTime);
            uxdp_WednesdayEndTime.SelectedDate = GetTime(serviceContract.WednesdayEndTime);
            uxdp_ThursdayStartTime.SelectedDate = GetTime(serviceContract.ThursdayStartTime);
            uxdp_ThursdayEndTime.SelectedDate = GetTime(serviceContract.ThursdayEndTime);
            uxdp_FridayStartTime.SelectedDate = GetTime(serviceContract.FridayStartTime);
            uxdp_FridayEndTime.SelectedDate = GetTime(serviceContract.FridayEndTime);
            uxdp_SaturdayStartTime.SelectedDate = GetTime(serviceContract.SaturdayStartTime);
            uxdp_SaturdayEndTime.SelectedDate = GetTime(serviceContract.SaturdayEndTime);

            BlockedDatesCalendar.SelectedDates.Clear();
            foreach (DateTime blockedDate in serviceContract.BlockedDates)
            {
                BlockedDatesCalendar.SelectedDates.Add(new RadDate(blockedDate));
            }
        }

        /// <summary>
        /// Shows the fields the contract kind uses (counts for Count and Both, dates for Duration
        /// and Both), lets only reps with the override role type the used count, and offers save
        /// and delete as the rep's roles and AllowEdit allow.
        /// </summary>
        private void InitializeUI()
        {
            bool isNew = CurrentServiceContract.IsNew;
            int contractType = int.Parse(uxDropDownList_Type.SelectedValue == string.Empty ? ServiceContractType.Duration.ToString() : uxDropDownList_Type.SelectedValue);
            bool counted = contractType != ServiceContractType.Duration;
            bool dated = contractType != ServiceContractType.Count;
            bool canOverrideUsedCount = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_Edit_Override_Used_Count);

            uxLabel_DurationCount.Visible = uxRadNumericTextBox_DurationCount.Visible = counted;
            uxLabel_DurationCountType.Visible = uxRadioButtonList_DurationCountType.Visible = counted;
            uxLabel_DurationEntitySelection.Visible = uxCheckBoxList_DurationEntitySelection.Visible = counted && uxRadioButtonList_DurationCountType.SelectedIndex > 0;
            uxLabel_UsedLabel.Visible = uxLabel_Used.Visible = counted && !isNew;
            uxRadNumericTextBox_UsedCount.Visible = counted && !isNew && canOverrideUsedCount;
            uxHiddenField_CanEditUsedCount.Value = canOverrideUsedCount.ToString().ToLower();
            uxLabel_DurationStart.Visible = uxRadDateTimePicker_DurationStart.Visible = dated;
            uxLabel_DurationEnd.Visible = uxRadDateTimePicker_DurationEnd.Visible = dated;

            uxLabel_ServiceContractNumberLabel.Visible = uxLabel_ServiceContractNumber.Visible = !isNew;
            uxDropDownList_Status.Enabled = isNew || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_Edit_Change_Status);
            uxLinkButton_Set24Hours.Enabled = isNew || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_Edit_Change_Hours_of_Operation);

            bool canSave = isNew || AllowEdit;
            uxButton_Save.Enabled = uxButton_SaveAndClose.Enabled = canSave;
            uxToolbar_Save.Visible = uxToolbar_SaveAndClose.Visible = canSave;
            uxButton_Delete.Visible = !isNew && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_Delete);
            uxToolbar_Print.Visible = uxToolbar_NewCorrespondence.Visible = !isNew;
        }

        /// <summary>
        /// Checks the day boxes from a weekday mask, Sunday as 1 up to Saturday as 64, the reverse
        /// of GetDaysEnabled.
        /// </summary>
        private void SetDaysEnabled(int daysEnabled)
        {
            uxCheckBox_SundayEnabled.Checked = (daysEnabled & 1) > 0;
            uxCheckBox_MondayEnabled.Checked = (daysEnabled & 2) > 0;
            uxCheckBox_TuesdayEnabled.Checked = (daysEnabled & 4) > 0;
            uxCheckBox_WednesdayEnabled.Checked = (daysEnabled & 8) > 0;
            uxCheckBox_ThursdayEnabled.Checked = (daysEnabled & 16) > 0;
            uxCheckBox_FridayEnabled.Checked = (daysEnabled & 32) > 0;
            uxCheckBox_SaturdayEnabled.Checked = (daysEnabled & 64) > 0;
        }

        protected void uxButton_Save_Click(object sender, EventArgs e)
        {
            SaveServiceContract(false);
        }

        protected void uxButton_SaveAndClose_Click(object sender, EventArgs e)
        {
            SaveServiceContract(true);
        }

        /// <summary>
        /// Sends the rep to the permission denied page, ending the response.
        /// </summary>
        private void DenyPermission()
        {
            Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
        }
    }
}

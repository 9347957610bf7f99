/*
 * Code-behind for a configuration page that loads the settings in SysConfig.ServiceContract into
 * radio lists, status drop-downs, notification check box lists and a custom number control, and
 * writes them back on save. Notification recipients are kept in two parallel sets of check box
 * lists: the unsuffixed ones are shown one event at a time in the single view, and those ending in
 * 1 are shown together in the all view. The view-switching handlers copy bit-flag values between
 * the sets so that whichever set is read holds the latest choices. Saving writes the settings and
 * the custom number data in one transaction, then refreshes SysConfig and rebuilds the status
 * lists.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Web.Desktop.UserControls.Configuration;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Enums;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.ServiceContractManagement
{
  public partial class ServiceContractManagement : LicensedPageBase
  {
    protected void Page_Load(object sender, EventArgs e)
    {
      // Controls are filled only on the first request; on postbacks they keep their posted and
      // view-state values, and filling them again here would overwrite the user's edits before the
      // save handler reads them.
      if (!IsPostBack)
      {
        this.HandleLoad();
      }
    }

    private void HandleLoad()
    {
      InitBasicsTab();
      InitNotificationTab();
      InitCustomNumberTab();
    }

    private void InitCustomNumberTab()
    {
      // The control's source and the client ID of this page's save button are set before
      // LoadFieldValues is called.
      uxCustomNumberConfig.ConfigSource = CustomNumberConfigSourceType.ServiceContract;
      uxCustomNumberConfig.HostPageSaveButtonID = this.uxButton_Save.ClientID;
      uxCustomNumberConfig.LoadFieldValues();
      this.InitUIComponent(uxRBLEnableCustomServiceContractNumber, uxCustomNumberConfig.Enabled);
    }

    private void InitBasicsTab()
    {
      this.InitDefaultCreateStatusDropDownList();
      this.InitDefaultEndStatusDropDownList();

      // Index 0 stands for true; any value other than true selects index 1, and the save handler
      // maps index 0 back to true.
      uxRadioButtonList_UseWithIncidents.SelectedIndex = SysConfig.ServiceContract.UseWithIncidents == true ? 0 : 1;
      uxRadioButtonList_UseWithChanges.SelectedIndex = SysConfig.ServiceContract.UseWithChanges == true ? 0 : 1;
      uxRadioButtonList_UseCustFields.SelectedIndex = SysConfig.ServiceContract.UseCustomFields == true ? 0 : 1;
      uxRadioButtonList_AllowCourtesyTickets.SelectedIndex = SysConfig.ServiceContract.AllowCourtesyTickets == true ? 0 : 1;
      // The handler ignores its arguments, so it is called directly to enable or disable the
      // tab-name label and box to match the loaded setting.
      uxRadioButtonList_UseCustFields_SelectedIndexChanged(null, null);
      // A null or empty stored name is shown as "Custom"; the save handler stores an empty name
      // whenever custom fields are off.
      uxTextBox_CustomFieldTabName.Text = string.IsNullOrEmpty(SysConfig.ServiceContract.CustomFieldsTabName) ? "Custom" : SysConfig.ServiceContract.CustomFieldsTabName;
    }

    private void InitDefaultCreateStatusDropDownList()
    {
      uxDropDownList_DefaultCreateStatus.Items.Clear();
      foreach (ServiceContractStatus status in
        ServiceContractStatusCollectionService.Get(new ServiceContractStatusLoadSpan(true), ServiceContractStatusTypes.Open, true, true))
      {
        uxDropDownList_DefaultCreateStatus.Items.Add(new ListItem(status.Label, status.Identifier.ToString()));
        // The stored default is tested first, so it stays in the list and is selected even if it
        // is pending deletion. Any other pending-deletion status is removed right after it is
        // added and is not offered.
        if (status == SysConfig.ServiceContract.DefaultCreateStatus)
        {
          uxDropDownList_DefaultCreateStatus.ClearSelection();
          uxDropDownList_DefaultCreateStatus.SelectedIndex = uxDropDownList_DefaultCreateStatus.Items.Count - 1;
        }
        else if (status.PendingDeletion == true)
        {
          uxDropDownList_DefaultCreateStatus.Items.RemoveAt(uxDropDownList_DefaultCreateStatus.Items.Count - 1);
        }
      }
    }

    /// <summary>
    /// Same steps as the create-status list, but filled with Closed statuses and matched against
    /// DefaultEndStatus.
    /// </summary>
    private void InitDefaultEndStatusDropDownList()
    {
      uxDropDownList_DefaultEndStatus.Items.Clear();
      foreach (ServiceContractStatus status in
        ServiceContractStatusCollectionService.Get(new ServiceContractStatusLoadSpan(true), ServiceContractStatusTypes.Closed, true, true))
      {
        uxDropDownList_DefaultEndStatus.Items.Add(new ListItem(status.Label, status.Identifier.ToString()));
        if (status == SysConfig.ServiceContract.DefaultEndStatus)
        {
          uxDropDownList_DefaultEndStatus.ClearSelection();
          uxDropDownList_DefaultEndStatus.SelectedIndex = uxDropDownList_DefaultEndStatus.Items.Count - 1;
        }
        else if (status.PendingDeletion == true)
        {
          uxDropDownList_DefaultEndStatus.Items.RemoveAt(uxDropDownList_DefaultEndStatus.Items.Count - 1);
        }
      }
    }

    protected void uxButton_Save_Click(object sender, EventArgs e)
    {
      SysConfig.ServiceContract.AllowCourtesyTickets = uxRadioButtonList_AllowCourtesyTickets.SelectedIndex == 0;
      SysConfig.ServiceContract.UseCustomFields = uxRadioButtonList_UseCustFields.SelectedIndex == 0;
      SysConfig.ServiceContract.UseWithIncidents = uxRadioButtonList_UseWithIncidents.SelectedIndex == 0;
      SysConfig.ServiceContract.UseWithChanges = uxRadioButtonList_UseWithChanges.SelectedIndex == 0;
      // The tab name is kept only when custom fields are on; otherwise an empty string is stored,
      // which loads back as "Custom".
      SysConfig.ServiceContract.CustomFieldsTabName = uxRadioButtonList_UseCustFields.SelectedIndex == 0 ? this.uxTextBox_CustomFieldTabName.Text : string.Empty;
      // If a list has no items, SelectedValue is empty and int.Parse throws before any setting is
      // saved.
      SysConfig.ServiceContract.DefaultCreateStatus = new ServiceContractStatus(int.Parse(uxDropDownList_DefaultCreateStatus.SelectedValue));
      SysConfig.ServiceContract.DefaultEndStatus = new ServiceContractStatus(int.Parse(uxDropDownList_DefaultEndStatus.SelectedValue));

      // The visible panel decides which set of lists holds the current edits. When the summary is
      // showing, the single-view set is read, because entering the summary copied any all-view
      // choices into it.
      if (uxPanel_ViewAll.Visible)
      {
        // The flag sum from the lists is cast straight to the recipient enum; for example, checked
        // items with values 1 and 4 store 5.
        SysConfig.ServiceContract.WhoToNotifyOnInitialSave = (IncidentNotificationRecipient) GetSelectedNotifRecipients(uxCheckBoxList_InitialSave1);
        SysConfig.ServiceContract.WhoToNotifyOnDurationChange = (IncidentNotificationRecipient) GetSelectedNotifRecipients(uxCheckBoxList_DurationChange1);
        SysConfig.ServiceContract.WhoToNotifyOnContractDecremented = (IncidentNotificationRecipient) GetSelectedNotifRecipients(uxCheckBoxList_ContractDecremented1);
        SysConfig.ServiceContract.WhoToNotifyOnStatusChange = (IncidentNotificationRecipient) GetSelectedNotifRecipients(uxCheckBoxList_StatusChange1);
        SysConfig.ServiceContract.WhoToNotifyOnAutomatedReminder = (IncidentNotificationRecipient) GetSelectedNotifRecipients(uxCheckBoxList_AutomatedReminder1);
      }
      else
      {
        SysConfig.ServiceContract.WhoToNotifyOnInitialSave = (IncidentNotificationRecipient)this.GetSelectedNotifRecipients(uxCheckBoxList_InitialSave);
        SysConfig.ServiceContract.WhoToNotifyOnDurationChange = (IncidentNotificationRecipient)this.GetSelectedNotifRecipients(uxCheckBoxList_DurationChange);
        SysConfig.ServiceContract.WhoToNotifyOnContractDecremented = (IncidentNotificationRecipient)this.GetSelectedNotifRecipients(uxCheckBoxList_ContractDecremented);
        SysConfig.ServiceContract.WhoToNotifyOnStatusChange = (IncidentNotificationRecipient)this.GetSelectedNotifRecipients(uxCheckBoxList_StatusChange);
        SysConfig.ServiceContract.WhoToNotifyOnAutomatedReminder = (IncidentNotificationRecipient)this.GetSelectedNotifRecipients(uxCheckBoxList_AutomatedReminder);
      }

      // This is set before the transaction so that the control's Save sees the chosen setting.
      uxCustomNumberConfig.Enabled = uxRBLEnableCustomServiceContractNumber.SelectedIndex == 0;

      //Call the save method and then perform whatever saving the user component has.
      try
      {
        // The configuration save and the custom number control's save share one transaction, so
        // either both are committed or both are rolled back.
        TransactionManager.BeginTransaction();
        ServiceContractConfigurationService.Save(SysConfig.ServiceContract);
        uxUpdatePanelCustomNumber.Update();
        if (!uxCustomNumberConfig.Save())
        {
          //Roll back...the error was handled by the inner content save
          if (TransactionManager.InTransaction)
            TransactionManager.ActiveTransaction.Rollback();

          // The shared configuration is reloaded to drop the unsaved values; returning here
          // skips the confirmation alert.
          SysConfig.Refresh();
          return;
        }
        //Call the Update to indicate that no future validation errors should
        //occur after the user control's content changes (e.g. UpdatePanel is updated)
        uxUpdatePanelCustomNumber.Update();
        // Commit is reached only after both saves have succeeded.
        TransactionManager.ActiveTransaction.Commit();
      }
      catch (Exception ex)
      {
        // The rollback receives the exception, and the bare throw rethrows it with its original
        // stack trace.
        if (TransactionManager.InTransaction)
          TransactionManager.ActiveTransaction.Rollback(ex);

        //Rethrow the error
        throw;
      }

      //Refresh the configuration.
      SysConfig.Refresh();

      // Registering through ScriptManager lets the alert run after both full and partial
      // postbacks; the final true wraps the code in script tags.
      ScriptManager.RegisterStartupScript(this,
                                          this.GetType(),
                                          "confirmSubmitJS",
                                          "alert('Your configuration changes have been saved and will take effect immediately.')",
                                          true);
      //reinit elements on UI which may have been updated by another user.
      this.InitDefaultCreateStatusDropDownList();
      // Both drop-downs are rebuilt from the refreshed configuration, so statuses that other users
      // have added, removed or marked for deletion are shown again by the same rules as on first
      // load.
      this.InitDefaultEndStatusDropDownList();

      // This mirrors the load step, so a name cleared on save comes back as "Custom".
      uxTextBox_CustomFieldTabName.Text = string.IsNullOrEmpty(SysConfig.ServiceContract.CustomFieldsTabName) ? "Custom" : SysConfig.ServiceContract.CustomFieldsTabName;
    }

    protected void uxRadioButtonList_UseCustFields_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Index 0 means custom fields are on, which is the only case in which the tab name can be
      // edited.
      uxLabel_CustomFieldTabName.Enabled = uxRadioButtonList_UseCustFields.SelectedIndex == 0;
      uxTextBox_CustomFieldTabName.Enabled = uxRadioButtonList_UseCustFields.SelectedIndex == 0;

    }

    /// <summary>
    /// Copies each event's flag value from one set of lists to the other: true copies all view to
    /// single view, false copies single view to all view.
    /// </summary>
    private void SyncCheckBoxes(bool useValuesFromAllView)
    {
      if (useValuesFromAllView)
      {
        SetSelectedNotifRecipients(uxCheckBoxList_InitialSave, GetSelectedNotifRecipients(uxCheckBoxList_InitialSave1));
        SetSelectedNotifRecipients(uxCheckBoxList_DurationChange, GetSelectedNotifRecipients(uxCheckBoxList_DurationChange1));
        SetSelectedNotifRecipients(uxCheckBoxList_ContractDecremented, GetSelectedNotifRecipients(uxCheckBoxList_ContractDecremented1));
        SetSelectedNotifRecipients(uxCheckBoxList_StatusChange, GetSelectedNotifRecipients(uxCheckBoxList_StatusChange1));
        SetSelectedNotifRecipients(uxCheckBoxList_AutomatedReminder, GetSelectedNotifRecipients(uxCheckBoxList_AutomatedReminder1));
      }
      else
      {
        SetSelectedNotifRecipients(uxCheckBoxList_InitialSave1, GetSelectedNotifRecipients(uxCheckBoxList_InitialSave));
        SetSelectedNotifRecipients(uxCheckBoxList_DurationChange1, GetSelectedNotifRecipients(uxCheckBoxList_DurationChange));
        SetSelectedNotifRecipients(uxCheckBoxList_ContractDecremented1, GetSelectedNotifRecipients(uxCheckBoxList_ContractDecremented));
        SetSelectedNotifRecipients(uxCheckBoxList_StatusChange1, GetSelectedNotifRecipients(uxCheckBoxList_StatusChange));
        SetSelectedNotifRecipients(uxCheckBoxList_AutomatedReminder1, GetSelectedNotifRecipients(uxCheckBoxList_AutomatedReminder));
      }
    }

    protected void uxDropDownList_Events_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Indexes 0 to 4 each show one single-view list and hide the rest; any other index hides all
      // five.
      uxCheckBoxList_InitialSave.Visible = uxDropDownList_Events.SelectedIndex == 0;
      uxCheckBoxList_DurationChange.Visible = uxDropDownList_Events.SelectedIndex == 1;
      uxCheckBoxList_ContractDecremented.Visible = uxDropDownList_Events.SelectedIndex == 2;
      uxCheckBoxList_StatusChange.Visible = uxDropDownList_Events.SelectedIndex == 3;
      uxCheckBoxList_AutomatedReminder.Visible = uxDropDownList_Events.SelectedIndex == 4;
    }

    private void InitNotificationTab()
    {
      // Both sets start from the same stored values, so the first switch between views finds them
      // already in agreement.
      SetSelectedNotifRecipients(uxCheckBoxList_InitialSave, (int)SysConfig.ServiceContract.WhoToNotifyOnInitialSave);
      SetSelectedNotifRecipients(uxCheckBoxList_DurationChange, (int)SysConfig.ServiceContract.WhoToNotifyOnDurationChange);
      SetSelectedNotifRecipients(uxCheckBoxList_ContractDecremented, (int)SysConfig.ServiceContract.WhoToNotifyOnContractDecremented);
      SetSelectedNotifRecipients(uxCheckBoxList_StatusChange, (int)SysConfig.ServiceContract.WhoToNotifyOnStatusChange);
      SetSelectedNotifRecipients(uxCheckBoxList_AutomatedReminder, (int)SysConfig.ServiceContract.WhoToNotifyOnAutomatedReminder);

      SetSelectedNotifRecipients(uxCheckBoxList_InitialSave1, (int)SysConfig.ServiceContract.WhoToNotifyOnInitialSave);
      SetSelectedNotifRecipients(uxCheckBoxList_DurationChange1, (int)SysConfig.ServiceContract.WhoToNotifyOnDurationChange);
      SetSelectedNotifRecipients(uxCheckBoxList_ContractDecremented1, (int)SysConfig.ServiceContract.WhoToNotifyOnContractDecremented);
      SetSelectedNotifRecipients(uxCheckBoxList_StatusChange1, (int)SysConfig.ServiceContract.WhoToNotifyOnStatusChange);
      SetSelectedNotifRecipients(uxCheckBoxList_AutomatedReminder1, (int)SysConfig.ServiceContract.WhoToNotifyOnAutomatedReminder);
    }

    /// <summary>
    /// The all-view choices are copied over before that panel is hidden, so the single view shows
    /// them; coming from the summary, no copy is needed because the sets already agree.
    /// </summary>
    protected void uxLinkButton_ViewSingle_Click(object sender, EventArgs e)
    {
      if (uxPanel_ViewAll.Visible)
        SyncCheckBoxes(true);

      uxPanel_ViewSingle.Visible = true;
      uxPanel_ViewAll.Visible = false;
      uxPanel_SelectionSummary.Visible = false;
    }

    /// <summary>
    /// The single-view choices are copied over before that panel is hidden, so the all view shows
    /// them.
    /// </summary>
    protected void uxLinkButton_ViewAll_Click(object sender, EventArgs e)
    {
      if (uxPanel_ViewSingle.Visible)
        SyncCheckBoxes(false);

      uxPanel_ViewSingle.Visible = false;
      uxPanel_ViewAll.Visible = true;
      uxPanel_SelectionSummary.Visible = false;
    }

    /// <summary>
    /// Reads the all-view set only while that panel is visible; otherwise it reads the single-view
    /// set, which is also the case when the summary is already showing.
    /// </summary>
    private void InitSummary()
    {
      if (!uxPanel_ViewAll.Visible)
      {
        BuildSummary(uxCheckBoxList_InitialSave, uxLabel_InitialSaveSelectionSummary);
        BuildSummary(uxCheckBoxList_DurationChange, uxLabel_DurationChangeSelectionSummary);
        BuildSummary(uxCheckBoxList_ContractDecremented, uxLabel_ContractDecrementedSelectionSummary);
        BuildSummary(uxCheckBoxList_StatusChange, uxLabel_StatusChangeSelectionSummary);
        BuildSummary(uxCheckBoxList_AutomatedReminder, uxLabel_AutomatedReminderSelectionSummary);

      }
      else
      {
        BuildSummary(uxCheckBoxList_InitialSave1, uxLabel_InitialSaveSelectionSummary);
        BuildSummary(uxCheckBoxList_DurationChange1, uxLabel_DurationChangeSelectionSummary);
        BuildSummary(uxCheckBoxList_ContractDecremented1, uxLabel_ContractDecrementedSelectionSummary);
        BuildSummary(uxCheckBoxList_StatusChange1, uxLabel_StatusChangeSelectionSummary);
        BuildSummary(uxCheckBoxList_AutomatedReminder1, uxLabel_AutomatedReminderSelectionSummary);
      }
    }

    /// <summary>
    /// Joins the text of the checked items with ", " and trims the trailing separator; for example,
    /// "Owner, " and "Customer, " give "Owner, Customer". TrimEnd also strips any commas or spaces
    /// at the end of the last item's own text.
    /// </summary>
    private void BuildSummary(CheckBoxList list, Label label)
    {
      string text = string.Empty;
      foreach (ListItem item in list.Items)
      {
        if (item.Selected)
        {
          text += item.Text + ", ";
        }
      }
      if (text.Length > 0)
      {
        text = text.TrimEnd(new char[] {',', ' '});
        label.Text = text;
      }
      else
      {
        // An empty string at this point means no item was checked.
        label.Text = "No recipients selected.";
      }
    }

    /// <summary>
    /// The lists are synced and the summary is built before the panels are hidden, because
    /// InitSummary checks which panel is still visible; if the summary is already showing, neither
    /// sync branch runs.
    /// </summary>
    protected void uxLinkButton_ViewSummary_Click(object sender, EventArgs e)
    {
      if (uxPanel_ViewSingle.Visible)
        SyncCheckBoxes(false);
      else if (uxPanel_ViewAll.Visible)
        SyncCheckBoxes(true);

      InitSummary();

      uxPanel_SelectionSummary.Visible = true;
      uxPanel_ViewAll.Visible = false;
      uxPanel_ViewSingle.Visible = false;
    }

    /// <summary>
    /// ORs together the values of the checked items as bit flags; every item value must parse as an
    /// int, or Int32.Parse throws. No checked items gives 0.
    /// </summary>
    private int GetSelectedNotifRecipients(ListControl recipientList)
    {
      int selectedRecipients = 0;
      foreach (ListItem item in recipientList.Items)
      {
        if (item.Selected)
        {
          selectedRecipients |= Int32.Parse(item.Value);
        }
      }
      return selectedRecipients;
    }

    /// <summary>
    /// Checks an item when its value shares any bit with the flags and clears it otherwise; for
    /// example, with flags 5, items with values 1 and 4 are checked and an item with value 2 is
    /// cleared, because 5 AND 2 is 0.
    /// </summary>
    private void SetSelectedNotifRecipients(ListControl recipientList, int recipients)
    {
      foreach (ListItem item in recipientList.Items)
      {
        if ((recipients &Int32.Parse(item.Value)) > 0)
        {
          item.Selected = true;
        }
        else
        {
          item.Selected = false;
        }
      }
    }

  }
}

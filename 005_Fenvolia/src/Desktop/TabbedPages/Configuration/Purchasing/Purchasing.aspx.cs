/*
 * Code-behind for the purchasing settings page. On first load it fills the basics, notification
 * and custom-number tabs from SysConfig.Purchasing. On save it copies the control values back,
 * then stores them and the custom-number user control inside one transaction and refreshes
 * SysConfig. Each notification event has two checkbox lists: one in the single-event view, where a
 * dropdown shows one list at a time, and one in the view-all panel with a "1" suffix.
 * SyncCheckBoxes copies selections between the two sets whenever the visible panel changes.
 * Recipient choices are kept as an integer bit mask made by OR-ing checked item values and read
 * back by AND-ing.
 */
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Data.Access;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Fenvolia.Desktop.TabbedPages.Configuration.Purchasing
{
    public partial class Purchasing : Fenvolia.cSupport.Web.UI.LicensedPageBase
    {
        #region Event Handlers

        protected void Page_Load(object sender, EventArgs e)
        {

            // Controls are filled from configuration only on the first request, so values the user
            // has changed survive postbacks instead of being reset to the saved settings.
            if (!IsPostBack)
            {
                HandleLoad();
            }

        }

        protected void uxRadioButtonList_UseCustFields_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the "yes" choice, the same reading the save handler uses, so the tab name
            // can only be edited while custom fields are turned on.
            uxLabel_CustomFieldTabName.Enabled = uxRadioButtonList_UseCustFields.SelectedIndex == 0;
            uxTextBox_CustomFieldTabName.Enabled = uxRadioButtonList_UseCustFields.SelectedIndex == 0;
        }

        protected void uxRadioButtonList_IncludeCustWorkHistory_SelectedIndexChanged(object sender, EventArgs e)
        {
            uxLabel_IncludeWorkHistoryNotes.Enabled = uxRadioButtonList_IncludeCustWorkHistory.SelectedIndex == 0;

            // When work history is excluded, the notes option is forced to its second item and
            // locked. InitBasicsTab calls this handler before it sets the notes index from
            // configuration, so on first load the stored value replaces this forced choice.
            if (uxRadioButtonList_IncludeCustWorkHistory.SelectedIndex != 0)
            {
                uxRadioButtonList_IncludeWorkHistoryNotes.ClearSelection();
                uxRadioButtonList_IncludeWorkHistoryNotes.SelectedIndex = 1;
            }

            uxRadioButtonList_IncludeWorkHistoryNotes.Enabled = uxRadioButtonList_IncludeCustWorkHistory.SelectedIndex == 0;
        }

        /// <summary>
        /// Saves the purchasing configuration and the custom numbering scheme to the database and updates the page with the current values.
        /// </summary>
        protected void uxButton_Save_Click(object sender, EventArgs e)
        {

            //basics
            SysConfig.Purchasing.UseCustomFields = uxRadioButtonList_UseCustFields.SelectedIndex == 0;
            // The tab name is stored only when custom fields are on; otherwise an empty string is
            // saved, and the page later shows "Custom" for an empty name.
            SysConfig.Purchasing.CustomFieldsTabName = uxRadioButtonList_UseCustFields.SelectedIndex == 0 ? uxTextBox_CustomFieldTabName.Text : string.Empty;
            SysConfig.Purchasing.IncludeCustomerWorkHistory = uxRadioButtonList_IncludeCustWorkHistory.SelectedIndex == 0;
            // Reads the selected item's Value and casts the number to the enum, so the values in
            // the markup must match CustomerWorkHistoryPostMethod members.
            SysConfig.Purchasing.IncludeWorkHistoryNotes = (CustomerWorkHistoryPostMethod)Int32.Parse(uxRadioButtonList_IncludeWorkHistoryNotes.SelectedItem.Value);
            SysConfig.Purchasing.DefaultStatus = new PurchaseStatus(int.Parse(uxDropDownList_DefaultStatus.SelectedValue));
            SysConfig.Purchasing.DefaultClosedStatus = new PurchaseStatus(int.Parse(uxDropDownList_DefaultClosedStatus.SelectedValue));

            // Reads from whichever set of checkbox lists the user sees. While the summary panel is
            // shown, neither view is visible and the single-view lists are read; the summary
            // handler has already synced both sets, so they match.
            if (uxPanel_ViewAll.Visible)
            {
                SysConfig.Purchasing.WhoToNotifyOnAllItemsReceived = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_AllItemsMarkedReceived1);
                SysConfig.Purchasing.WhoToNotifyOnItemsReceived = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_ItemsMarkedReceived1);
                SysConfig.Purchasing.WhoToNotifyOnPurchaseStatusChange = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_PurchaseStatusChange1);
                SysConfig.Purchasing.WhoToNotifyOnSubmit = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_Submit1);
                SysConfig.Purchasing.WhoToNotifyOnWorkHistoryAdded = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_WorkHistoryAdded1);
            }
            else
            {
                SysConfig.Purchasing.WhoToNotifyOnAllItemsReceived = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_AllItemsMarkedReceived);
                SysConfig.Purchasing.WhoToNotifyOnItemsReceived = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_ItemsMarkedReceived);
                SysConfig.Purchasing.WhoToNotifyOnPurchaseStatusChange = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_PurchaseStatusChange);
                SysConfig.Purchasing.WhoToNotifyOnSubmit = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_Submit);
                SysConfig.Purchasing.WhoToNotifyOnWorkHistoryAdded = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_WorkHistoryAdded);
            }

            // The approval cycle dropdown is only filled and shown when approvals are enabled, so
            // it is only read under the same condition.
            if (SysConfig.Incident.Approvals.Enabled)
            {
                SysConfig.Purchasing.DefaultApprovalCycle = new ApprovalCycle(int.Parse(uxDropDownList_ApprovalCycle.SelectedValue));
            }

            // custom numbering
            uxCustomNumberConfig.Enabled = uxRBLEnableCustomPurchaseNumber.SelectedIndex == 0;

            // SysConfig.Purchasing has already been changed in memory at this point; the
            // transaction covers the two database saves that follow.
            try
            {
                TransactionManager.BeginTransaction();

                PurchasingConfigurationService.Save(SysConfig.Purchasing);

                uxUpdatePanelCustomNumber.Update();

                // call the ucontrol SAVE and check the result
                if (!uxCustomNumberConfig.Save())
                {
                    if (TransactionManager.InTransaction)
                        TransactionManager.ActiveTransaction.Rollback();

                    SysConfig.Refresh();

                    return;
                }

                // refresh the custom format that shows on the page
                uxUpdatePanelCustomNumber.Update();

                TransactionManager.ActiveTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Any exception rolls back the open transaction, passing the exception along, and
                // `throw;` rethrows it with its original stack trace.
                if (Fenvolia.Data.Access.TransactionManager.InTransaction)
                    Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(ex);

                throw;
            }

            SysConfig.Refresh();

            // Registered as a startup script through ScriptManager so the alert also runs after a
            // partial-page postback.
            ScriptManager.RegisterStartupScript(this, GetType(), "confirmSubmitJS", "alert('Your configuration changes have been saved and will take effect immediately.')", true);

            // The status lists are rebuilt from the saved defaults, which also drops
            // pending-deletion statuses that are no longer the default.
            InitStatusDropDownList(uxDropDownList_DefaultStatus, PurchaseStatusTypes.Open, SysConfig.Purchasing.DefaultStatus);
            InitStatusDropDownList(uxDropDownList_DefaultClosedStatus, PurchaseStatusTypes.Closed, SysConfig.Purchasing.DefaultClosedStatus);
            uxTextBox_CustomFieldTabName.Text = String.IsNullOrEmpty(SysConfig.Purchasing.CustomFieldsTabName) ? "Custom" : SysConfig.Purchasing.CustomFieldsTabName;
        }

        protected void uxLinkButton_ViewSingle_Click(object sender, EventArgs e)
        {
            // Copies the view-all selections into the single-view lists before switching, so edits
            // made in the other panel are kept.
            if (uxPanel_ViewAll.Visible)
            {
                // sync values
                SyncCheckBoxes(true);
            }

            uxPanel_ViewSingle.Visible = true;
            uxPanel_ViewAll.Visible = false;
            uxPanel_SelectionSummary.Visible = false;
        }

        protected void uxLinkButton_ViewAll_Click(object sender, EventArgs e)
        {
            // Copies the single-view selections into the view-all lists before switching, the
            // reverse of the handler above.
            if (uxPanel_ViewSingle.Visible)
            {
                // sync values
                SyncCheckBoxes(false);
            }

            uxPanel_ViewSingle.Visible = false;
            uxPanel_ViewAll.Visible = true;
            uxPanel_SelectionSummary.Visible = false;
        }

        protected void uxDropDownList_Events_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Dropdown positions 0 to 4 map to the Submit, Items Received, Status Change, All
            // Items Received and Work History lists, so the order of the dropdown items must
            // match.
            uxCheckBoxList_Submit.Visible = (uxDropDownList_Events.SelectedIndex == 0);
            uxCheckBoxList_ItemsMarkedReceived.Visible = (uxDropDownList_Events.SelectedIndex == 1);
            uxCheckBoxList_PurchaseStatusChange.Visible = (uxDropDownList_Events.SelectedIndex == 2);
            uxCheckBoxList_AllItemsMarkedReceived.Visible = (uxDropDownList_Events.SelectedIndex == 3);
            uxCheckBoxList_WorkHistoryAdded.Visible = (uxDropDownList_Events.SelectedIndex == 4);
        }

        protected void uxLinkButton_ViewSummary_Click(object sender, EventArgs e)
        {
            // Syncs from whichever panel is visible into the other before building the summary, so
            // both sets hold the same selections afterwards.
            if (uxPanel_ViewSingle.Visible)
            {
                SyncCheckBoxes(false);
            }
            else if (uxPanel_ViewAll.Visible)
            {
                SyncCheckBoxes(true);
            }

            this.InitSummary();
            uxPanel_SelectionSummary.Visible = true;
            uxPanel_ViewAll.Visible = false;
            uxPanel_ViewSingle.Visible = false;
        }
        #endregion Event Handlers

        #region Methods

        /// <summary>
        /// Initializes the page.
        /// </summary>
        private void HandleLoad()
        {
            // The notification lists are filled before the recipient removal below, so the removal
            // acts on lists that already carry their stored selections.
            InitBasicsTab();
            InitNotificationTab();
            InitCustomNumberTab();

            // maybe remove other recipients option for Notification
            if (!SysConfig.Global.OthersToNotifyEnabled)
            {
                // Once the Other People item is removed, its bit can no longer be selected, so the
                // next save drops it from every stored mask.
                RemoveRecipient(IncidentNotificationRecipient.OtherPeople);
            }
        }

        /// <summary>
        /// Init the custom number tab
        /// </summary>
        private void InitCustomNumberTab()
        {
            // ConfigSource and the host save button ID are set before LoadFieldValues, since the
            // control loads its fields for the source it has been given.
            uxCustomNumberConfig.ConfigSource = Fenvolia.cSupport.Enums.CustomNumberConfigSourceType.Purchasing;
            uxCustomNumberConfig.HostPageSaveButtonID = uxButton_Save.ClientID;
            uxCustomNumberConfig.LoadFieldValues();

            // The enable radio list follows the control's Enabled state after loading; on save,
            // index 0 of this list turns the control on.
            InitUIComponent(uxRBLEnableCustomPurchaseNumber, uxCustomNumberConfig.Enabled);
        }

        /// <summary>
        /// Init the basics tab
        /// </summary>
        private void InitBasicsTab()
        {
            // Index 0 stands for true and index 1 for false, the same mapping the save handler
            // uses when reading these lists back.
            uxRadioButtonList_IncludeCustWorkHistory.SelectedIndex = (SysConfig.Purchasing.IncludeCustomerWorkHistory) ? 0 : 1;
            uxRadioButtonList_IncludeCustWorkHistory_SelectedIndexChanged(null, null);

            uxRadioButtonList_IncludeWorkHistoryNotes.SelectedIndex = (int)SysConfig.Purchasing.IncludeWorkHistoryNotes;

            uxRadioButtonList_UseCustFields.SelectedIndex = (SysConfig.Purchasing.UseCustomFields) ? 0 : 1;
            uxRadioButtonList_UseCustFields_SelectedIndexChanged(null, null);

            InitStatusDropDownList(uxDropDownList_DefaultStatus, PurchaseStatusTypes.Open, SysConfig.Purchasing.DefaultStatus);
            InitStatusDropDownList(uxDropDownList_DefaultClosedStatus, PurchaseStatusTypes.Closed, SysConfig.Purchasing.DefaultClosedStatus);

            uxTextBox_CustomFieldTabName.Text = String.IsNullOrEmpty(SysConfig.Purchasing.CustomFieldsTabName) ? "Custom" : SysConfig.Purchasing.CustomFieldsTabName;

            // retrieve the approval cycles
            if (SysConfig.Incident.Approvals.Enabled)
            {
                uxPlaceHolder_ApprovalCycle.Visible = true;

                // Only the Name part of each approval cycle is requested in the load span, which
                // is all the dropdown needs for its item text.
                ApprovalCycleLoadSpan ls = new ApprovalCycleLoadSpan();
                ls.Name.Load = true;
                ApprovalCycleCollection collection = ApprovalCycleCollectionService.Get(ls);

                uxDropDownList_ApprovalCycle.DataSource = collection;
                uxDropDownList_ApprovalCycle.DataBind();

                // "None" with value "0" is inserted after binding so that it stays as the first
                // entry and is not wiped out by DataBind.
                uxDropDownList_ApprovalCycle.Items.Insert(0, new ListItem("None", "0"));

                // attempt to select the proper value
                ListItem li = uxDropDownList_ApprovalCycle.Items.FindByValue(SysConfig.Purchasing.DefaultApprovalCycle.Identifier.ToString());
                // If the saved cycle's identifier has no matching item, the dropdown keeps its
                // current selection unchanged.
                if (li != null)
                {
                    uxDropDownList_ApprovalCycle.ClearSelection();
                    li.Selected = true;
                }
            }
        }

        // wrapper to handle the init of the status drop down lists
        // including close settings.
        private void InitStatusDropDownList(DropDownList ddl, PurchaseStatusTypes statusTypes, PurchaseStatus defaultStatus)
        {
            // Clearing first lets this method be called again after a save without adding
            // duplicate items.
            ddl.Items.Clear();

            foreach (PurchaseStatus ps in PurchaseStatusCollectionService.Get(new PurchaseStatusLoadSpan(true), statusTypes, true, true))
            {
                ddl.Items.Add(new ListItem(ps.Label, ps.Identifier.ToString()));

                // The current default is selected even when it is pending deletion, because the
                // removal below is an else branch. For example, a pending-deletion status is
                // listed only if it is the default; any other pending-deletion status is added and
                // then removed at once.
                if (ps == defaultStatus)
                {
                    ddl.ClearSelection();
                    ddl.SelectedIndex = ddl.Items.Count - 1;
                }
                else if (ps.PendingDeletion)
                {
                    ddl.Items.RemoveAt(ddl.Items.Count - 1);
                }
            }
        }

        /// <summary>
        /// Initializes the notification tab.
        /// </summary>
        private void InitNotificationTab()
        {
            // Both sets of lists are loaded from the same stored masks, so the single view and the
            // view-all panel start out with the same selections.
            SetSelectedNotifRecipients(uxCheckBoxList_Submit, (int)SysConfig.Purchasing.WhoToNotifyOnSubmit);
            SetSelectedNotifRecipients(uxCheckBoxList_ItemsMarkedReceived, (int)SysConfig.Purchasing.WhoToNotifyOnItemsReceived);
            SetSelectedNotifRecipients(uxCheckBoxList_PurchaseStatusChange, (int)SysConfig.Purchasing.WhoToNotifyOnPurchaseStatusChange);
            SetSelectedNotifRecipients(uxCheckBoxList_AllItemsMarkedReceived, (int)SysConfig.Purchasing.WhoToNotifyOnAllItemsReceived);
            SetSelectedNotifRecipients(uxCheckBoxList_WorkHistoryAdded, (int)SysConfig.Purchasing.WhoToNotifyOnWorkHistoryAdded);

            SetSelectedNotifRecipients(uxCheckBoxList_Submit1, (int)SysConfig.Purchasing.WhoToNotifyOnSubmit);
            SetSelectedNotifRecipients(uxCheckBoxList_ItemsMarkedReceived1, (int)SysConfig.Purchasing.WhoToNotifyOnItemsReceived);
            SetSelectedNotifRecipients(uxCheckBoxList_PurchaseStatusChange1, (int)SysConfig.Purchasing.WhoToNotifyOnPurchaseStatusChange);
            SetSelectedNotifRecipients(uxCheckBoxList_AllItemsMarkedReceived1, (int)SysConfig.Purchasing.WhoToNotifyOnAllItemsReceived);
            SetSelectedNotifRecipients(uxCheckBoxList_WorkHistoryAdded1, (int)SysConfig.Purchasing.WhoToNotifyOnWorkHistoryAdded);
        }

        private void InitSummary()
        {
            // Labels are shared by both views, so they are filled from whichever set of lists the
            // user is not leaving behind: the view-all lists when that panel is visible, otherwise
            // the single-view lists.
            if (!uxPanel_ViewAll.Visible)
            {
                BuildSummary(uxCheckBoxList_Submit, uxLabel_SubmitSelectionSummary);
                BuildSummary(uxCheckBoxList_ItemsMarkedReceived, uxLabel_ItemsMarkedReceivedSelectionSummary);
                BuildSummary(uxCheckBoxList_PurchaseStatusChange, uxLabel_PurchaseStatusChangeSelectionSummary);
                BuildSummary(uxCheckBoxList_AllItemsMarkedReceived, uxLabel_AllItemsMarkedReceivedSelectionSummary);
                BuildSummary(uxCheckBoxList_WorkHistoryAdded, uxLabel_WorkHistoryAddedSelectionSummary);
            }
            else
            {
                BuildSummary(uxCheckBoxList_Submit1, uxLabel_SubmitSelectionSummary);
                BuildSummary(uxCheckBoxList_ItemsMarkedReceived1, uxLabel_ItemsMarkedReceivedSelectionSummary);
                BuildSummary(uxCheckBoxList_PurchaseStatusChange1, uxLabel_PurchaseStatusChangeSelectionSummary);
                BuildSummary(uxCheckBoxList_AllItemsMarkedReceived1, uxLabel_AllItemsMarkedReceivedSelectionSummary);
                BuildSummary(uxCheckBoxList_WorkHistoryAdded1, uxLabel_WorkHistoryAddedSelectionSummary);
            }
        }

        private void BuildSummary(CheckBoxList list, Label label)
        {
            string msg = string.Empty;

            foreach (ListItem li in list.Items)
            {
                if (li.Selected)
                {
                    // Each selected item's text is appended with a trailing ", ". For example,
                    // checking two items with texts "A" and "B" gives "A, B, " before trimming.
                    msg += li.Text + ", ";
                }
            }

            if (msg.Length > 0)
            {
                // TrimEnd removes every trailing comma and space, so "A, B, " becomes "A, B"; any
                // trailing commas or spaces in the last item's own text are removed too.
                msg = msg.TrimEnd(new char[] { ',', ' ' });
                label.Text = msg;
            }
            else
            {
                label.Text = "No recipients selected.";
            }
        }

        private void RemoveRecipient(IncidentNotificationRecipient recipient)
        {
            // The enum's integer value is turned into a string because list items are matched by
            // their Value text, which must hold that same number.
            string rec = ((int)recipient).ToString();

            RemoveValueFromList(rec, uxCheckBoxList_Submit);
            RemoveValueFromList(rec, uxCheckBoxList_Submit1);

            RemoveValueFromList(rec, uxCheckBoxList_ItemsMarkedReceived);
            RemoveValueFromList(rec, uxCheckBoxList_ItemsMarkedReceived1);

            RemoveValueFromList(rec, uxCheckBoxList_PurchaseStatusChange);
            RemoveValueFromList(rec, uxCheckBoxList_PurchaseStatusChange1);

            RemoveValueFromList(rec, uxCheckBoxList_AllItemsMarkedReceived);
            RemoveValueFromList(rec, uxCheckBoxList_AllItemsMarkedReceived1);

            RemoveValueFromList(rec, uxCheckBoxList_WorkHistoryAdded);
            RemoveValueFromList(rec, uxCheckBoxList_WorkHistoryAdded1);
        }

        /// <summary>
        /// Does nothing if no item has the given value, so it can be called for recipients that a
        /// list never had.
        /// </summary>
        private void RemoveValueFromList(string value, CheckBoxList control)
        {
            ListItem li = null;

            li = control.Items.FindByValue(value);
            if (li != null)
            {
                control.Items.Remove(li);
            }
        }

        /// <summary>
        /// Takes the values from 1 set of checkboxes and sets the values in the opposite.
        /// </summary>
        /// <param name="useValuesFromAllView">true to copy from the all view into the single view; false for the reverse.</param>
        private void SyncCheckBoxes(bool useValuesFromAllView)
        {
            if (useValuesFromAllView)
            {
                // Copying goes through the bit mask, so each target item's checked state is reset
                // from the source. Items whose value does not appear in the source are cleared.
                SetSelectedNotifRecipients(uxCheckBoxList_Submit, GetSelectedNotifRecipients(uxCheckBoxList_Submit1));
                SetSelectedNotifRecipients(uxCheckBoxList_ItemsMarkedReceived, GetSelectedNotifRecipients(uxCheckBoxList_ItemsMarkedReceived1));
                SetSelectedNotifRecipients(uxCheckBoxList_PurchaseStatusChange, GetSelectedNotifRecipients(uxCheckBoxList_PurchaseStatusChange1));
                SetSelectedNotifRecipients(uxCheckBoxList_AllItemsMarkedReceived, GetSelectedNotifRecipients(uxCheckBoxList_AllItemsMarkedReceived1));
                SetSelectedNotifRecipients(uxCheckBoxList_WorkHistoryAdded, GetSelectedNotifRecipients(uxCheckBoxList_WorkHistoryAdded1)); 
            }
            else
            {
                SetSelectedNotifRecipients(uxCheckBoxList_Submit1, GetSelectedNotifRecipients(uxCheckBoxList_Submit));
                SetSelectedNotifRecipients(uxCheckBoxList_ItemsMarkedReceived1, GetSelectedNotifRecipients(uxCheckBoxList_ItemsMarkedReceived));
                SetSelectedNotifRecipients(uxCheckBoxList_PurchaseStatusChange1, GetSelectedNotifRecipients(uxCheckBoxList_PurchaseStatusChange));
                SetSelectedNotifRecipients(uxCheckBoxList_AllItemsMarkedReceived1, GetSelectedNotifRecipients(uxCheckBoxList_AllItemsMarkedReceived));
                SetSelectedNotifRecipients(uxCheckBoxList_WorkHistoryAdded1, GetSelectedNotifRecipients(uxCheckBoxList_WorkHistoryAdded)); 
            }
        }

        /// <summary>
        /// Takes the checked items in the list and combines them into the format necessary for
        /// the notification of recipients key for the configuration service.
        /// </summary>
        private int GetSelectedNotifRecipients(ListControl recipientList)
        {
            int selectedValues = 0;

            foreach (ListItem li in recipientList.Items)
            {
                if (li.Selected)
                {
                    // Item values are treated as bit flags and combined with OR. For example,
                    // checked items with values 1 and 4 give 5, and checking the same value twice
                    // leaves the mask unchanged.
                    selectedValues = selectedValues | int.Parse(li.Value);
                }
            }

            return selectedValues;
        }

        /// <summary>
        /// Takes the composite recipient value and checks the appropriate checkboxes on the page.
        /// </summary>
        private void SetSelectedNotifRecipients(ListControl recipientList, int recipients)
        {

            foreach (ListItem li in recipientList.Items)
            {
                // An item is checked when its value shares any bit with the mask. For example,
                // with mask 5, an item with value 4 gives 5 & 4 = 4 and is checked, while value 2
                // gives 0 and is cleared. An item with value 0 can never be checked.
                if ((recipients & int.Parse(li.Value)) > 0)
                {
                    li.Selected = true;
                }
                else
                {
                    li.Selected = false;
                }
            }

        }
        #endregion Methods
    }
}

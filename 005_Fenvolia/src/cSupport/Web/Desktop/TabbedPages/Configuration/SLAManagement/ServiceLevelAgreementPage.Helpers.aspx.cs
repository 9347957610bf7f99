/*
 * Moves a service level agreement's stored settings into this page's form controls and back again.
 * Days of the week and notification recipients are kept as integer bit masks, so they are built by
 * OR-ing the integer values of checked items and shown by testing each item's bits. Time limits
 * are stored in minutes but shown in hours, and times of day are stored as hours × 100 + minutes.
 * Each notification list has a single-view copy and a view-all copy whose name ends in "1". The
 * click handlers copy selections between the two copies before they change which panel is visible,
 * and the summary panel is built from whichever copy was in view.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Text;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Telerik.Web.UI;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Data.Proxy;
using System.Web.Script.Services;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.SLAManagement
{
    public partial class ServiceLevelAgreementPage : Fenvolia.cSupport.Web.UI.LicensedPageBase
    {
        #region Helper Functions

        /// <summary>
        /// Builds a warning when an interval and its recipients do not match: an interval of 0 with
        /// recipients chosen, or an interval with no recipients. The two tests cannot both be true,
        /// so at most one message is added. The result is empty when both are zero or both are set.
        /// Each format string gets the warning as {0} and a line break as {1}.
        /// </summary>
        private string ValidateChangeWarnings(int interval, IncidentNotificationRecipient recipient, string warning, string intervalMessage, string recipientMessage)
        {
            StringBuilder message = new StringBuilder(string.Empty);

            // Recipients are chosen but no interval is set, so the interval message is used.
            if (interval == 0 && recipient > 0) message.AppendFormat(intervalMessage, warning, Environment.NewLine);
            // An interval is set but no one is chosen to notify, so the recipient message is used.
            if (interval > 0 && recipient == 0) message.AppendFormat(recipientMessage, warning, Environment.NewLine);

            return message.ToString();

        }
        #endregion

        /// <summary>
        /// Sends one AddBlockedDateForSLA call for each date selected in the calendar, all under
        /// the given agreement id. The using block disposes the proxy when the loop ends, even if a
        /// call throws. If no dates are selected, no calls are made.
        /// </summary>
        private void SaveBlockedDates(int SLAID)
        {
            using (SLAProxyService sla = new SLAProxyService())
            {
                foreach (DateTime date in BlockedDatesCalendar.SelectedDates)
                {
                    sla.AddBlockedDateForSLA(date, SLAID);
                }
            }
        }

        #region Helper Functions

        /// <summary>
        /// Builds the enabled-days mask by OR-ing the integer Value of each checked day box. The
        /// round trip through SetDaysEnabled works only if the boxes' values are Sun=1, Mon=2,
        /// Tue=4 and so on up to Sat=64. For example, checking Mon, Wed and Fri gives 2|8|32 = 42.
        /// A box value that is not an integer makes int.Parse throw. With no box checked, the
        /// result is 0.
        /// </summary>
        private int GetDaysEnabled()
        {
            int result = 0;
            if (chkSunEnabled.Checked)
                result = result | int.Parse(chkSunEnabled.Value);
            if (chkMonEnabled.Checked)
                result = result | int.Parse(chkMonEnabled.Value);
            if (chkTueEnabled.Checked)
                result = result | int.Parse(chkTueEnabled.Value);
            if (chkWedEnabled.Checked)
                result = result | int.Parse(chkWedEnabled.Value);
            if (chkThuEnabled.Checked)
                result = result | int.Parse(chkThuEnabled.Value);
            if (chkFriEnabled.Checked)
                result = result | int.Parse(chkFriEnabled.Value);
            if (chkSatEnabled.Checked)
                result = result | int.Parse(chkSatEnabled.Value);

            return result;
        }

        /// <summary>
        /// Checks or clears every day box from one bit each: 1 for Sunday through 64 for Saturday.
        /// Every box is written, so a day left checked from earlier is cleared when its bit is 0.
        /// For example, 65 checks only Sunday and Saturday. Bits above 64 are ignored.
        /// </summary>
        private void SetDaysEnabled(int daysEnabled)
        {
            if ((daysEnabled & 1) > 0)
                chkSunEnabled.Checked = true;
            else
                chkSunEnabled.Checked = false;
            if ((daysEnabled & 2) > 0)
                chkMonEnabled.Checked = true;
            else
                chkMonEnabled.Checked = false;
            if ((daysEnabled & 4) > 0)
                chkTueEnabled.Checked = true;
            else
                chkTueEnabled.Checked = false;
            if ((daysEnabled & 8) > 0)
                chkWedEnabled.Checked = true;
            else
                chkWedEnabled.Checked = false;
            if ((daysEnabled & 16) > 0)
                chkThuEnabled.Checked = true;
            else
                chkThuEnabled.Checked = false;
            if ((daysEnabled & 32) > 0)
                chkFriEnabled.Checked = true;
            else
                chkFriEnabled.Checked = false;
            if ((daysEnabled & 64) > 0)
                chkSatEnabled.Checked = true;
            else
                chkSatEnabled.Checked = false;

        }

        /// <summary>
        /// The agreement keeps each day's times as hours × 100 + minutes, e.g. 1730 for 5:30 PM.
        /// This gives that time on today's date for the time pickers.
        /// </summary>
        private DateTime GetTime(int hoursMinutes)
        {
            // 1730 / 100 gives 17 hours and 1730 % 100 gives 30 minutes, both added to midnight of
            // today's date.
            return DateTime.Today.AddHours(hoursMinutes / 100).AddMinutes(hoursMinutes % 100);
        }

        /// <summary>
        /// The reverse of GetTime: the picker's time as hours × 100 + minutes.
        /// </summary>
        private int SetHoursMinutes(DateTime time)
        {
            // Seconds and the date are dropped, so 17:30:45 on any day gives 1730.
            return time.Hour * 100 + time.Minute;
        }

        /// <summary>
        /// ORs the integer Value of every selected item into one recipient mask. For example, if
        /// the items valued 1 and 4 are selected, the mask is 5. An empty list, or one with nothing
        /// selected, gives 0. Every item's Value must parse as an integer, or int.Parse throws.
        /// </summary>
        private int GetSelectedNotifRecipients(ListControl recipientList)
        {
            int returnVal = 0;

            foreach (ListItem item in recipientList.Items)
            {
                if (item.Selected)
                    returnVal = returnVal | int.Parse(item.Value);
            }

            return returnVal;
        }

        /// <summary>
        /// Selects each item whose value shares at least one bit with the mask and clears all the
        /// others, so the earlier selection is fully replaced. For example, mask 5 selects the
        /// items valued 1 and 4 and clears the item valued 2. An item valued 0 can never be
        /// selected. Every item's Value must parse as an integer.
        /// </summary>
        private void SetSelectedNotifRecipients(ListControl recipientList, int recipients)
        {
            foreach (ListItem listItem in recipientList.Items)
            {
                int itemValue = int.Parse(listItem.Value);
                if ((recipients & itemValue) > 0)
                    listItem.Selected = true;
                else
                    listItem.Selected = false;
            }
        }

        /// <summary>
        /// Stored limits are in minutes. A positive limit selects the first radio item and any
        /// other value selects the second. The hours shown are rounded to two places, so 90 shows
        /// "1.5" and 100 shows "1.67". Zero or a negative limit shows "0".
        /// </summary>
        private void SetEscalationFieldValues(RadioButtonList implementSLA, TextBox timeLimit, ListBox notifyIfSLAExceeded, int timeLimitVal, int notifyIfSLAExceededVal)
        {
            if (timeLimitVal > 0)
                implementSLA.SelectedIndex = 0;
            else
                implementSLA.SelectedIndex = 1;

            // convert back to hrs
            if (timeLimitVal > 0)
            {
                // The double cast keeps the fraction; integer division would turn 90 minutes into
                // 1 hour.
                double valueInHrs = (double)timeLimitVal / 60;
                // ToString uses the current culture, so the decimal separator depends on the
                // request's culture.
                timeLimit.Text = Math.Round(valueInHrs, 2).ToString();
            }
            else
                timeLimit.Text = "0";

            // The recipient mask is applied even when the limit is 0, so recipients still show
            // when no time limit is set.
            SetSelectedNotifRecipients(notifyIfSLAExceeded, notifyIfSLAExceededVal);
        }

        /// <summary>
        /// Location in cSupport to modify SLA time limits
        /// </summary>
        private void SetEscalationFieldValues(RadioButtonList implementSLA, RadNumericTextBox timeLimit, ListBox notifyIfSLAExceeded, int timeLimitVal, int notifyIfSLAExceededVal)
        {
            // The radio choice follows only the limit: 0 or less selects the second item.
            if (timeLimitVal > 0)
                implementSLA.SelectedIndex = 0;
            else
                implementSLA.SelectedIndex = 1;

            // convert back to hrs
            timeLimit.Value = (timeLimitVal > 0) ? Math.Round((double)timeLimitVal / 60, 2) : 0;
            
            // The same recipient handling as the TextBox overload, applied to the Rad numeric box
            // form of the limit.
            SetSelectedNotifRecipients(notifyIfSLAExceeded, notifyIfSLAExceededVal);
        }

        /// <summary>
        /// Location in cSupport to modify and set SLA Warnings, where implement SLA isn't given
        /// as an option.
        /// </summary>
        private void SetEscalationFieldValues(TextBox timeLimit, ListControl notifyIfSLAExceeded, int timeLimitVal, int notifyIfSLAExceededVal)
        {
            // convert back to hrs
            if (timeLimitVal > 0)
            {
                // The same minutes-to-hours step as the overload that also sets a radio list. For
                // example, 45 minutes shows as 0.75.
                double valueInHrs = (double)timeLimitVal / 60;
                timeLimit.Text = Math.Round(valueInHrs, 2).ToString();
            }
            else
                timeLimit.Text = "0";

            // ListControl is taken here so both check box lists and list boxes can hold the
            // recipients.
            SetSelectedNotifRecipients(notifyIfSLAExceeded, notifyIfSLAExceededVal);
        }

        /// <summary>
        /// Sets a Rad numeric box to the limit in hours, rounded to two places, or to 0 when the
        /// limit is not positive. It then selects the recipients. No radio choice is set.
        /// </summary>
        private void SetEscalationFieldValues(RadNumericTextBox timeLimit, ListControl notifyIfSLAExceeded, int timeLimitVal, int notifyIfSLAExceededVal)
        {
            // convert back to hrs
            timeLimit.Value = (timeLimitVal > 0) ? Math.Round((double)timeLimitVal / 60, 2) : 0;

            SetSelectedNotifRecipients(notifyIfSLAExceeded, notifyIfSLAExceededVal);
        }

        /// <summary>
        /// This is to work around the issue where GetThresholdField and GetIntFieldValue can
        /// get values from cSupport or Agent Desk, both of which use different controls.
        /// </summary>
        private int GetIntFieldValue(Control txtIntField)
        {
            // Any parse failure returns 0, whether the text is empty, not a number or too large
            // for an int. So a caller cannot tell a bad entry from a real 0.
            try
            {
                // Only a TextBox or a hidden input is read. Any other control type falls through
                // to return 0.
                if (txtIntField is TextBox)
                    return int.Parse(((TextBox)txtIntField).Text);

                if (txtIntField is HtmlInputHidden)
                    return int.Parse(((HtmlInputHidden)txtIntField).Value);

                return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Turns hours from the numeric box into whole minutes, for example 1.5 becomes 90. A
        /// disabled field or an empty box gives 0. Math.Round with no mode rounds a tie to the even
        /// number, so 2.5 minutes becomes 2.
        /// </summary>
        private int GetThresholdFieldValue(RadNumericTextBox txtIntField, bool enabled)
        {
            if (enabled)
            {
                if (txtIntField.Value == null)
                    return 0;
                // The box holds hours, and the stored limit is in minutes.
                double value = txtIntField.Value.Value * 60;
                return (int)Math.Round((double)value, 0);
            }
            return 0;
        }

        /// <summary>
        /// The TextBox form of the hours-to-minutes conversion. Text that double.Parse rejects,
        /// including empty text, is swallowed and gives 0. Parsing uses the current culture, the
        /// same as the text written by SetEscalationFieldValues.
        /// </summary>
        private int GetThresholdFieldValue(TextBox txtIntField, bool enabled)
        {
            if (enabled)
            {
                try
                {
                    // For example, "0.75" becomes 45.0, which rounds to 45.
                    double value = double.Parse(txtIntField.Text) * 60;
                    return (int)Math.Round((double)value, 0);
                }
                catch
                { }
            }
            return 0;
        }

        #endregion

        #region Check Box List Change Functions

        /// <summary>
        /// Loads every change notification mask from CurrentSLA into both the single-view list and
        /// its view-all copy ending in "1", so either panel starts with the same state. CurrentSLA
        /// must already be set. The three warning intervals go through SetEscalationFieldValues,
        /// which turns the stored minutes into hours for the text box. A new change list pair must
        /// also be added to SyncCheckBoxes, InitSummary and RemoveRecipient to keep both copies in
        /// step.
        /// </summary>
        private void InitChangeNotificationTab()
        {
            // Work History
            SetSelectedNotifRecipients(uxCheckBoxList_AddWorkHistory, (int)CurrentSLA.ChangeWorkHistoryAddWhoToNotify);
            // The customer work-history list reads its own field, separate from the agent
            // work-history field above.
            SetSelectedNotifRecipients(uxCheckBoxList_AddCustomerWorkHistory, (int)CurrentSLA.ChangeCustomerWorkHistoryAddWhoToNotify);

            // Creation
            SetSelectedNotifRecipients(uxCheckBoxList_Creation, (int)CurrentSLA.ChangeCreationWhoToNotify);
            // Customer creation has its own mask, separate from ChangeCreationWhoToNotify.
            SetSelectedNotifRecipients(uxCheckBoxList_CustomerCreation, (int)CurrentSLA.ChangeCustomerCreationWhoToNotify);

            // Reassignment
            SetSelectedNotifRecipients(uxCheckBoxList_Reassignment, (int)CurrentSLA.ChangeReassignmentWhoToNotify);

            // Resolve
            SetSelectedNotifRecipients(uxCheckBoxList_Resolve, (int)CurrentSLA.ChangeClosedWhoToNotify);
            
            // Work History Add
            SetSelectedNotifRecipients(uxCheckBoxList_AddWorkHistory1, (int)CurrentSLA.ChangeWorkHistoryAddWhoToNotify);
            // The view-all copies receive the same fields as the single-view lists above.
            SetSelectedNotifRecipients(uxCheckBoxList_AddCustomerWorkHistory1, (int)CurrentSLA.ChangeCustomerWorkHistoryAddWhoToNotify);

            // Creation
            SetSelectedNotifRecipients(uxCheckBoxList_Creation1, (int)CurrentSLA.ChangeCreationWhoToNotify);
            // Matches the single-view customer creation list.
            SetSelectedNotifRecipients(uxCheckBoxList_CustomerCreation1, (int)CurrentSLA.ChangeCustomerCreationWhoToNotify);

            // Reassignment
            SetSelectedNotifRecipients(uxCheckBoxList_Reassignment1, (int)CurrentSLA.ChangeReassignmentWhoToNotify);

            // Resolve
            SetSelectedNotifRecipients(uxCheckBoxList_Resolve1, (int)CurrentSLA.ChangeClosedWhoToNotify);

            // Convert to Ticket
            SetSelectedNotifRecipients(uxCheckBoxList_ScheduledChangeOpening, (int)CurrentSLA.ChangeConvertedWhoToNotify);

            // Convert to Ticket
            SetSelectedNotifRecipients(uxCheckBoxList_ScheduledChangeOpening1, (int)CurrentSLA.ChangeConvertedWhoToNotify);

            // Convert to Ticket Warning
            SetSelectedNotifRecipients(uxCheckBoxList_ScheduledChangeOpeningWarning, (int)CurrentSLA.ChangeConvertedWarningWhoToNotify);

            // Convert to Ticket Warning
            SetSelectedNotifRecipients(uxCheckBoxList_ScheduledChangeOpeningWarning1, (int)CurrentSLA.ChangeConvertedWarningWhoToNotify);

            // Pending Assign
            SetSelectedNotifRecipients(uxCheckBoxList_ScheduledChangeGenerated, (int)CurrentSLA.ChangePendingAssignmentWhoToNotify);

            // Pending Assign
            SetSelectedNotifRecipients(uxCheckBoxList_ScheduledChangeGenerated1, (int)CurrentSLA.ChangePendingAssignmentWhoToNotify);

            // Ticket Implementation Date Warning
            SetEscalationFieldValues(uxTextBox_ScheduledImpDateWarningInterval, uxCheckBoxList_ScheduledImpDateWarning, CurrentSLA.ScheduledImplementationDateWarningInterval, CurrentSLA.ScheduledImplementationWarningWhoToNotify);

            // Ticket Implementation Date
            SetSelectedNotifRecipients(uxCheckBoxList_ScheduledImpDate, (int)CurrentSLA.ScheduledImplementationWhoToNotify);

            // Ticket Review Date Warning
            SetEscalationFieldValues(uxTextBox_ReviewDateWarningInterval, uxCheckBoxList_ReviewDateWarning, CurrentSLA.ReviewDateWarningInterval, CurrentSLA.ReviewWarningWhoToNotify);

            // Ticket Review Date
            SetSelectedNotifRecipients(uxCheckBoxList_ReviewDate, (int)CurrentSLA.ReviewWhoToNotify);

            // Ticket Due Date Warning
            SetEscalationFieldValues(uxTextBox_DueDateWarningInterval, uxCheckBoxList_DueDateWarning, CurrentSLA.DueDateWarningInterval, CurrentSLA.DueWarningWhoToNotify);

            // Ticket Due Date
            SetSelectedNotifRecipients(uxCheckBoxList_DueDate, (int)CurrentSLA.DueWhoToNotify);

            // Ticket Results Recorded
            SetSelectedNotifRecipients(uxCheckBoxList_ResultsRecorded, (int)CurrentSLA.ResultsRecordedWhoToNotify);

            // Ticket Implementation Date Warning
            SetEscalationFieldValues(uxTextBox_ScheduledImpDateWarningInterval1, uxCheckBoxList_ScheduledImpDateWarning1, CurrentSLA.ScheduledImplementationDateWarningInterval, CurrentSLA.ScheduledImplementationWarningWhoToNotify);

            // Ticket Implementation Date
            SetSelectedNotifRecipients(uxCheckBoxList_ScheduledImpDate1, (int)CurrentSLA.ScheduledImplementationWhoToNotify);

            // Ticket Review Date Warning
            SetEscalationFieldValues(uxTextBox_ReviewDateWarningInterval1, uxCheckBoxList_ReviewDateWarning1, CurrentSLA.ReviewDateWarningInterval, CurrentSLA.ReviewWarningWhoToNotify);

            // Ticket Review Date
            SetSelectedNotifRecipients(uxCheckBoxList_ReviewDate1, (int)CurrentSLA.ReviewWhoToNotify);

            // Ticket Due Date Warning
            SetEscalationFieldValues(uxTextBox_DueDateWarningInterval1, uxCheckBoxList_DueDateWarning1, CurrentSLA.DueDateWarningInterval, CurrentSLA.DueWarningWhoToNotify);

            // Ticket Due Date
            SetSelectedNotifRecipients(uxCheckBoxList_DueDate1, (int)CurrentSLA.DueWhoToNotify);

            // Ticket Results Recorded
            SetSelectedNotifRecipients(uxCheckBoxList_ResultsRecorded1, (int)CurrentSLA.ResultsRecordedWhoToNotify);
        }

        /// <summary>
        /// Each stored incident setting is loaded into both the plain list and its copy ending in
        /// "1", as InitChangeNotificationTab does for changes.
        /// </summary>
        private void InitIncidentNotificationTab()
        {
            // Desktop, end-user and email creation each have their own stored mask.
            SetSelectedNotifRecipients(uxCheckBoxList_IncidentCreation, (int)CurrentSLA.DesktopIncidentCreateWhoToNotify);
            SetSelectedNotifRecipients(uxCheckBoxList_IncidentCreation1, (int)CurrentSLA.DesktopIncidentCreateWhoToNotify);
            SetSelectedNotifRecipients(uxCheckBoxList_IncidentCustomerCreation, (int)CurrentSLA.EudIncidentCreateWhoToNotify);
            SetSelectedNotifRecipients(uxCheckBoxList_IncidentCustomerCreation1, (int)CurrentSLA.EudIncidentCreateWhoToNotify);
            SetSelectedNotifRecipients(uxCheckBoxList_IncidentEmailCreation, (int)CurrentSLA.EmailIncidentCreateWhoToNotify);
            SetSelectedNotifRecipients(uxCheckBoxList_IncidentEmailCreation1, (int)CurrentSLA.EmailIncidentCreateWhoToNotify);
            // Reopen and route are loaded in the same pairs, so whichever panel is shown agrees
            // with the stored agreement.
            SetSelectedNotifRecipients(uxCheckBoxList_IncidentReopen, (int)CurrentSLA.IncidentReopenWhoToNotify);
            SetSelectedNotifRecipients(uxCheckBoxList_IncidentReopen1, (int)CurrentSLA.IncidentReopenWhoToNotify);
            SetSelectedNotifRecipients(uxCheckBoxList_IncidentRoute, (int)CurrentSLA.IncidentRouteWhoToNotify);
            SetSelectedNotifRecipients(uxCheckBoxList_IncidentRoute1, (int)CurrentSLA.IncidentRouteWhoToNotify);
            // The work-history-save lists read CustomerHistoryAddWhoToNotify.
            SetSelectedNotifRecipients(uxCheckBoxList_IncidentWorkHistorySave, (int)CurrentSLA.CustomerHistoryAddWhoToNotify);
            SetSelectedNotifRecipients(uxCheckBoxList_IncidentWorkHistorySave1, (int)CurrentSLA.CustomerHistoryAddWhoToNotify);
            // The scheduled ticket lists read the Converted, ConvertedWarning and
            // PendingAssignment fields, not the Change-prefixed fields used for the change lists.
            SetSelectedNotifRecipients(uxCheckBoxList_ScheduledTicketOpening, (int)CurrentSLA.ConvertedWhoToNotify);
            SetSelectedNotifRecipients(uxCheckBoxList_ScheduledTicketOpening1, (int)CurrentSLA.ConvertedWhoToNotify);
            SetSelectedNotifRecipients(uxCheckBoxList_ScheduledTicketOpeningWarning, (int)CurrentSLA.ConvertedWarningWhoToNotify);
            SetSelectedNotifRecipients(uxCheckBoxList_ScheduledTicketOpeningWarning1, (int)CurrentSLA.ConvertedWarningWhoToNotify);
            SetSelectedNotifRecipients(uxCheckBoxList_ScheduledTicketGenerated, (int)CurrentSLA.PendingAssignmentWhoToNotify);
            SetSelectedNotifRecipients(uxCheckBoxList_ScheduledTicketGenerated1, (int)CurrentSLA.PendingAssignmentWhoToNotify);
        }

        /// <summary>
        /// Copies the change selections and warning intervals between the single-view lists and
        /// their view-all copies ending in "1": into the single view when toSingle is true,
        /// otherwise into the view-all copies, so the panel being shown holds what was entered.
        /// </summary>
        private void SyncCheckBoxes(bool toSingle)
        {
            // Each pair is copied through a recipient mask, so items are matched by value and not
            // by position.
            SyncCheckBoxList(uxCheckBoxList_AddWorkHistory, uxCheckBoxList_AddWorkHistory1, toSingle);
            SyncCheckBoxList(uxCheckBoxList_AddCustomerWorkHistory, uxCheckBoxList_AddCustomerWorkHistory1, toSingle);
            SyncCheckBoxList(uxCheckBoxList_Creation, uxCheckBoxList_Creation1, toSingle);
            SyncCheckBoxList(uxCheckBoxList_CustomerCreation, uxCheckBoxList_CustomerCreation1, toSingle);
            SyncCheckBoxList(uxCheckBoxList_Reassignment, uxCheckBoxList_Reassignment1, toSingle);
            SyncCheckBoxList(uxCheckBoxList_Resolve, uxCheckBoxList_Resolve1, toSingle);
            SyncCheckBoxList(uxCheckBoxList_ScheduledChangeOpening, uxCheckBoxList_ScheduledChangeOpening1, toSingle);
            SyncCheckBoxList(uxCheckBoxList_ScheduledChangeOpeningWarning, uxCheckBoxList_ScheduledChangeOpeningWarning1, toSingle);
            SyncCheckBoxList(uxCheckBoxList_ScheduledChangeGenerated, uxCheckBoxList_ScheduledChangeGenerated1, toSingle);
            // The three warning lists are synced here, and their interval boxes are copied in the
            // block below.
            SyncCheckBoxList(uxCheckBoxList_ScheduledImpDateWarning, uxCheckBoxList_ScheduledImpDateWarning1, toSingle);
            SyncCheckBoxList(uxCheckBoxList_ScheduledImpDate, uxCheckBoxList_ScheduledImpDate1, toSingle);
            SyncCheckBoxList(uxCheckBoxList_ReviewDateWarning, uxCheckBoxList_ReviewDateWarning1, toSingle);
            SyncCheckBoxList(uxCheckBoxList_ReviewDate, uxCheckBoxList_ReviewDate1, toSingle);
            SyncCheckBoxList(uxCheckBoxList_DueDateWarning, uxCheckBoxList_DueDateWarning1, toSingle);
            SyncCheckBoxList(uxCheckBoxList_DueDate, uxCheckBoxList_DueDate1, toSingle);
            SyncCheckBoxList(uxCheckBoxList_ResultsRecorded, uxCheckBoxList_ResultsRecorded1, toSingle);

            // The interval text is copied unchanged, since both boxes hold hours. No parsing takes
            // place, so text the user has not finished editing moves across as typed.
            if (toSingle)
            {
                // Moves the view-all intervals into the single-view boxes.
                uxTextBox_ScheduledImpDateWarningInterval.Text = uxTextBox_ScheduledImpDateWarningInterval1.Text;
                uxTextBox_ReviewDateWarningInterval.Text = uxTextBox_ReviewDateWarningInterval1.Text;
                uxTextBox_DueDateWarningInterval.Text = uxTextBox_DueDateWarningInterval1.Text;
            }
            else
            {
                // Moves the single-view intervals into the view-all boxes.
                uxTextBox_ScheduledImpDateWarningInterval1.Text = uxTextBox_ScheduledImpDateWarningInterval.Text;
                uxTextBox_ReviewDateWarningInterval1.Text = uxTextBox_ReviewDateWarningInterval.Text;
                uxTextBox_DueDateWarningInterval1.Text = uxTextBox_DueDateWarningInterval.Text;
            }
        }

        /// <summary>
        /// Reads the mask from one list and applies it to the other, which clears any target item
        /// whose value is not selected in the source. For example, if the source has 2 and 8
        /// selected, the target gets exactly its items valued 2 and 8 selected. Both lists need the
        /// same item values for the copy to be complete.
        /// </summary>
        private void SyncCheckBoxList(CheckBoxList single, CheckBoxList all, bool toSingle)
        {
            if (toSingle)
                SetSelectedNotifRecipients(single, GetSelectedNotifRecipients(all));
            else
                SetSelectedNotifRecipients(all, GetSelectedNotifRecipients(single));
        }

        /// <summary>
        /// Copies from the view-all lists only when they were the panel in view. Coming from the
        /// summary needs no copy, because the summary click has already synced both sets.
        /// </summary>
        protected void uxLinkButton_ViewSingle_Click(object sender, EventArgs e)
        {
            if (uxPanel_ViewAll.Visible)
                SyncCheckBoxes(true);

            // The panels are switched only after the sync, which depends on the old visibility.
            this.uxPanel_ViewSingle.Visible = true;
            this.uxPanel_ViewAll.Visible = false;
            this.uxPanel_SelectionSummary.Visible = false;
        }

        /// <summary>
        /// Copies from the single-view lists only when they were in view, then shows the view-all
        /// panel.
        /// </summary>
        protected void uxLinkButton_ViewAll_Click(object sender, EventArgs e)
        {
            if (uxPanel_ViewSingle.Visible)
                SyncCheckBoxes(false);

            this.uxPanel_ViewSingle.Visible = false;
            this.uxPanel_ViewAll.Visible = true;
            this.uxPanel_SelectionSummary.Visible = false;
        }

        /// <summary>
        /// Brings the other set of lists in step with the panel in view, fills the summary labels
        /// from the lists of that panel, then shows the summary alone. The save reads the plain
        /// lists while the view-all panel is hidden, and the sync keeps them current.
        /// </summary>
        protected void uxLinkButton_ViewSummary_Click(object sender, EventArgs e)
        {
            // When the summary is already showing, neither branch runs, and the lists keep the
            // values from the last sync.
            if (uxPanel_ViewSingle.Visible)
                SyncCheckBoxes(false);
            else if (uxPanel_ViewAll.Visible)
                SyncCheckBoxes(true);

            // InitSummary runs before the view-all panel is hidden, so it still sees which panel
            // the user just left.
            InitSummary();
            this.uxPanel_SelectionSummary.Visible = true;
            this.uxPanel_ViewAll.Visible = false;
            this.uxPanel_ViewSingle.Visible = false;
        }

        /// <summary>
        /// Picks the source lists by whether the view-all panel is visible. Both views write to the
        /// same labels. After a sync both sets hold the same selections, so either source gives the
        /// same text.
        /// </summary>
        private void InitSummary()
        {
            if (uxPanel_ViewAll.Visible == false)
            {
                // Work History
                BuildSummary(uxCheckBoxList_AddWorkHistory, uxLabel_AddWorkHistorySelectionSummary);
                // Each label gets the comma-separated texts of the selected items, or the
                // no-recipients message.
                BuildSummary(uxCheckBoxList_AddCustomerWorkHistory, uxLabel_AddCustomerWorkHistorySelectionSummary);

                // Creation
                BuildSummary(uxCheckBoxList_Creation, uxLabel_CreationSelectionSummary);
                BuildSummary(uxCheckBoxList_CustomerCreation, uxLabel_CustomerCreationSelectionSummary);

                // Reassignment
                BuildSummary(uxCheckBoxList_Reassignment, uxLabel_ReassignmentSelectionSummary);

                // Resolve
                BuildSummary(uxCheckBoxList_Resolve, uxLabel_ClosedSelectionSummary);

                // Ticket Implementation Date Warning
                BuildSummary(uxCheckBoxList_ScheduledImpDateWarning, uxLabel_ScheduledImpDateWarningSelectionSummary);

                // Ticket Implementation Date
                BuildSummary(uxCheckBoxList_ScheduledImpDate, uxLabel_ScheduledImpDateSelectionSummary);

                // Ticket Review Date Warning
                BuildSummary(uxCheckBoxList_ReviewDateWarning, uxLabel_ReviewDateWarningSelectionSummary);

                // Ticket Review Date
                BuildSummary(uxCheckBoxList_ReviewDate, uxLabel_ReviewDateSelectionSummary);

                // Ticket Due Date Warning
                BuildSummary(uxCheckBoxList_DueDateWarning, uxLabel_DueDateWarningSelectionSummary);

                // Ticket Due Date
                BuildSummary(uxCheckBoxList_DueDate, uxLabel_DueDateSelectionSummary);

                // Ticket Results Recorded
                BuildSummary(uxCheckBoxList_ResultsRecorded, uxLabel_ResultsRecordedSelectionSummary);

                // Convert to Ticket
                BuildSummary(uxCheckBoxList_ScheduledChangeOpening, uxLabel_ScheduledChangeOpeningSelectionSummary);

                // Convert to Ticket Warning
                BuildSummary(uxCheckBoxList_ScheduledChangeOpeningWarning, uxLabel_ScheduledChangeOpeningWarningSelectionSummary);

                // Scheduled Change Generated
                BuildSummary(uxCheckBoxList_ScheduledChangeGenerated, uxLabel_ScheduledChangeGeneratedSelectionSummary);
            }
            else
            {
                // Work History
                BuildSummary(uxCheckBoxList_AddWorkHistory1, uxLabel_AddWorkHistorySelectionSummary);
                // The view-all branch uses the "1" copies with the same labels as the other
                // branch.
                BuildSummary(uxCheckBoxList_AddCustomerWorkHistory1, uxLabel_AddCustomerWorkHistorySelectionSummary);

                // Creation
                BuildSummary(uxCheckBoxList_Creation1, uxLabel_CreationSelectionSummary);
                BuildSummary(uxCheckBoxList_CustomerCreation1, uxLabel_CustomerCreationSelectionSummary);

                // Reassignment
                BuildSummary(uxCheckBoxList_Reassignment1, uxLabel_ReassignmentSelectionSummary);

                // Resolve
                BuildSummary(uxCheckBoxList_Resolve1, uxLabel_ClosedSelectionSummary);

                // Ticket Implementation Date Warning
                BuildSummary(uxCheckBoxList_ScheduledImpDateWarning1, uxLabel_ScheduledImpDateWarningSelectionSummary);

                // Ticket Implementation Date
                BuildSummary(uxCheckBoxList_ScheduledImpDate1, uxLabel_ScheduledImpDateSelectionSummary);

                // Ticket Review Date Warning
                BuildSummary(uxCheckBoxList_ReviewDateWarning1, uxLabel_ReviewDateWarningSelectionSummary);

                // Ticket Review Date
                BuildSummary(uxCheckBoxList_ReviewDate1, uxLabel_ReviewDateSelectionSummary);

                // Ticket Due Date Warning
                BuildSummary(uxCheckBoxList_DueDateWarning1, uxLabel_DueDateWarningSelectionSummary);

                // Ticket Due Date
                BuildSummary(uxCheckBoxList_DueDate1, uxLabel_DueDateSelectionSummary);

                // Ticket Results Recorded
                BuildSummary(uxCheckBoxList_ResultsRecorded1, uxLabel_ResultsRecordedSelectionSummary);

                // Convert to Incident
                BuildSummary(uxCheckBoxList_ScheduledChangeOpening1, uxLabel_ScheduledChangeOpeningSelectionSummary);

                // Convert to Incident Warning
                BuildSummary(uxCheckBoxList_ScheduledChangeOpeningWarning1, uxLabel_ScheduledChangeOpeningWarningSelectionSummary);

                // PendingAssign
                BuildSummary(uxCheckBoxList_ScheduledChangeGenerated1, uxLabel_ScheduledChangeGeneratedSelectionSummary);
            }
        }

        /// <summary>
        /// Joins the display text of each selected item with ", ". For example, selecting items A
        /// and B gives "A, B, " and then "A, B" after the trim. With nothing selected, the label
        /// gets the fixed no-recipients message instead.
        /// </summary>
        private void BuildSummary(CheckBoxList list, Label label)
        {
            string result = string.Empty;
            foreach (ListItem item in list.Items)
            {
                if (item.Selected)
                    result += item.Text + ", ";
            }

            if (result.Length > 0)
            {
                // TrimEnd removes every trailing comma and space, including any at the end of the
                // last item's own text.
                result = result.TrimEnd(',', ' ');
                label.Text = result;
            }
            else
                label.Text = "No recipients selected.";
        }

        #endregion

        #region Incident Delete Functions

        private void RemoveRecipient(IncidentNotificationRecipient recipient)
        {
            // The list item values are the recipient's integer value as a string, so the enum is
            // cast to int before the lookup.
            string postValue = ((int)recipient).ToString();
            // Removes the recipient option from both copies of every change list. This keeps the
            // two copies the same, so the mask copy in SyncCheckBoxList still matches them by
            // value.
            RemoveValueFromList(postValue, uxCheckBoxList_AddWorkHistory);
            RemoveValueFromList(postValue, uxCheckBoxList_AddWorkHistory1);
            RemoveValueFromList(postValue, uxCheckBoxList_Creation);
            RemoveValueFromList(postValue, uxCheckBoxList_Creation1);
            RemoveValueFromList(postValue, uxCheckBoxList_CustomerCreation);
            RemoveValueFromList(postValue, uxCheckBoxList_CustomerCreation1);
            RemoveValueFromList(postValue, uxCheckBoxList_Reassignment);
            RemoveValueFromList(postValue, uxCheckBoxList_Reassignment1);
            RemoveValueFromList(postValue, uxCheckBoxList_Resolve);
            RemoveValueFromList(postValue, uxCheckBoxList_Resolve1);
            RemoveValueFromList(postValue, uxCheckBoxList_ScheduledImpDateWarning);
            // After removal, that bit can no longer be selected, so GetSelectedNotifRecipients
            // leaves it out of any saved mask.
            RemoveValueFromList(postValue, uxCheckBoxList_ScheduledImpDate);
            RemoveValueFromList(postValue, uxCheckBoxList_ReviewDateWarning);
            RemoveValueFromList(postValue, uxCheckBoxList_ReviewDate);
            RemoveValueFromList(postValue, uxCheckBoxList_DueDateWarning);
            RemoveValueFromList(postValue, uxCheckBoxList_DueDate);
            RemoveValueFromList(postValue, uxCheckBoxList_ResultsRecorded);
            RemoveValueFromList(postValue, uxCheckBoxList_ScheduledImpDateWarning1);
            RemoveValueFromList(postValue, uxCheckBoxList_ScheduledImpDate1);
            RemoveValueFromList(postValue, uxCheckBoxList_ReviewDateWarning1);
            RemoveValueFromList(postValue, uxCheckBoxList_ReviewDate1);
            RemoveValueFromList(postValue, uxCheckBoxList_DueDateWarning1);
            RemoveValueFromList(postValue, uxCheckBoxList_DueDate1);
            RemoveValueFromList(postValue, uxCheckBoxList_ResultsRecorded1);
            RemoveValueFromList(postValue, uxCheckBoxList_ScheduledChangeOpening);
            RemoveValueFromList(postValue, uxCheckBoxList_ScheduledChangeOpening1);
            RemoveValueFromList(postValue, uxCheckBoxList_ScheduledChangeOpeningWarning);
            RemoveValueFromList(postValue, uxCheckBoxList_ScheduledChangeOpeningWarning1);
            RemoveValueFromList(postValue, uxCheckBoxList_ScheduledChangeGenerated);
            RemoveValueFromList(postValue, uxCheckBoxList_ScheduledChangeGenerated1);

            // Incidents
            RemoveValueFromList(postValue, uxCheckBoxList_IncidentCreation);
            RemoveValueFromList(postValue, uxCheckBoxList_IncidentCreation1);
            RemoveValueFromList(postValue, uxCheckBoxList_IncidentCustomerCreation);
            RemoveValueFromList(postValue, uxCheckBoxList_IncidentCustomerCreation1);
            RemoveValueFromList(postValue, uxCheckBoxList_IncidentEmailCreation);
            RemoveValueFromList(postValue, uxCheckBoxList_IncidentEmailCreation1);
            RemoveValueFromList(postValue, uxCheckBoxList_IncidentReopen);
            RemoveValueFromList(postValue, uxCheckBoxList_IncidentReopen1);
            RemoveValueFromList(postValue, uxCheckBoxList_IncidentRoute);
            RemoveValueFromList(postValue, uxCheckBoxList_IncidentRoute1);
            RemoveValueFromList(postValue, uxCheckBoxList_IncidentWorkHistorySave);
            RemoveValueFromList(postValue, uxCheckBoxList_IncidentWorkHistorySave1);
            RemoveValueFromList(postValue, uxCheckBoxList_ScheduledTicketOpening);
            RemoveValueFromList(postValue, uxCheckBoxList_ScheduledTicketOpening1);
            RemoveValueFromList(postValue, uxCheckBoxList_ScheduledTicketOpeningWarning);
            RemoveValueFromList(postValue, uxCheckBoxList_ScheduledTicketOpeningWarning1);
            RemoveValueFromList(postValue, uxCheckBoxList_ScheduledTicketGenerated);
            RemoveValueFromList(postValue, uxCheckBoxList_ScheduledTicketGenerated1);
        }

        /// <summary>
        /// FindByValue needs an exact string match and returns the first match. If nothing matches,
        /// the list is left unchanged, so calling this twice with the same value does nothing the
        /// second time.
        /// </summary>
        private void RemoveValueFromList(string value, CheckBoxList control)
        {
            ListItem item = null;

            item = control.Items.FindByValue(value);
            if (item != null)
                control.Items.Remove(item);
        }

        #endregion
    }
}

/*
 * Saves the service level agreement edited on this page when the submit button posts back.
 * Submit_OnClick copies every form control into CurrentSLA in a fixed sequence: identity and
 * default flag, approval cycles, opening hours per weekday, notification recipients and time
 * thresholds for incident and change events, then acknowledgment and closure settings. Only after
 * all of that does it call ValidateData. On success it saves the SLA together with the dates
 * picked in the blocked-dates calendar, may point the change configuration's default SLA at it,
 * refreshes the system configuration and redirects. A duplicate name leaves the user on the page
 * with a browser alert.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Script.Serialization;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI;
using Telerik.Web.UI;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.SLAManagement
{
    public partial class ServiceLevelAgreementPage : LicensedPageBase
    {


        /// <summary>
        /// Action on submit.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Submit_OnClick(object sender, EventArgs e)
        {
            // ID
            var id = 0;
            // The hidden field is read as text. An empty string and the literal "0" both leave id
            // at 0. Any other text goes through int.Parse, which throws FormatException for
            // non-numeric input and OverflowException past the int range. After a successful save,
            // the identifier on CurrentSLA replaces the value parsed here.
            if (txtID.Value != "" && txtID.Value != "0")
            {
                id = int.Parse(txtID.Value);
            }
            // Every assignment from here to the validation call writes straight into CurrentSLA.
            // The object therefore holds the form's values even when ValidateData later rejects
            // them and nothing is saved.
            CurrentSLA.Name = txtName.Text;
            // When the default checkbox is disabled, the SLA is always marked default, whatever
            // the box shows; only an enabled box lets its checked state decide. Example: disabled
            // and unchecked gives true, enabled and unchecked gives false.
            CurrentSLA.IsDefault = !cbIsDefault.Enabled || cbIsDefault.Checked;
            // This flag is captured before any save and used after the SLA is stored. A hidden or
            // disabled box counts as unchecked even if its Checked property is true, since all
            // three conditions must hold.
            var isChangeDefaultChecked = cbIsChangeDefault.Visible && cbIsChangeDefault.Enabled && cbIsChangeDefault.Checked;
            // Both dropdown values are parsed as integers and cast to their enum types. A C# enum
            // cast does not check that the number names a defined member. A list with no selected
            // item makes SelectedItem null, so the Value access would throw.
            CurrentSLA.EscalationType = (EscalationTypes)int.Parse(ddlType.SelectedItem.Value);
            CurrentSLA.RouteMethod = (IncidentEscalationRouteMethod)int.Parse(rbAutoReassignRoutingType.SelectedItem.Value);
            // Approval settings for both incidents and changes are read only when incident
            // approvals are switched on in the system configuration. When they are off, every
            // approval field on CurrentSLA keeps the value it already had.
            if (Data.Proxy.Config.SysConfig.Incident.Approvals.Enabled)
            {
                #region Incident

                // The checkbox state is stored first and then read back from CurrentSLA to decide
                // whether the cycle dropdowns below are read at all.
                CurrentSLA.ApprovalRequired = uxCheckBox_IncidentRequireApprovals.Checked;
                // The cycle and entity settings below are written only when approvals are
                // required. Unchecking the box leaves the previous cycle and entity values on the
                // SLA rather than clearing them.
                if (CurrentSLA.ApprovalRequired)
                {
                    // Each ApprovalCycle here is built with the selected dropdown value as its
                    // only argument; SelectedValue must parse as an integer or int.Parse throws.
                    CurrentSLA.ApprovalCycleToRunFirst = new ApprovalCycle(int.Parse(uxDropDownList_FirstApprovalCycleToRun.SelectedValue));
                    // The entity choices are cast to EntityTypes the same way as the enum casts
                    // above, with no check that the number is a defined member.
                    CurrentSLA.ApprovalEntityToCheckFirst = (EntityTypes)int.Parse(uxDropDownList_FirstConfiguredApprovalCycleToRun.SelectedValue);
                    CurrentSLA.ApprovalEntityToCheckSecond = (EntityTypes)int.Parse(uxDropDownList_SecondConfiguredApprovalCycleToRun.SelectedValue);
                    // The third entity check is read only when incident categories are enabled;
                    // otherwise ApprovalEntityToCheckThird is left unchanged.
                    if (Data.Proxy.Config.SysConfig.Incident.Categories.Enabled)
                    {
                        CurrentSLA.ApprovalEntityToCheckThird = (EntityTypes)int.Parse(uxDropDownList_ThirdConfiguredApprovalCycleToRun.SelectedValue);
                    }
                    CurrentSLA.ApprovalCycleEntityCheckDefault = new ApprovalCycle(int.Parse(uxDropDownList_ApprovalCycleToRunIfNoneConfigured.SelectedValue));
                    CurrentSLA.ApprovalCycleToRunLast = new ApprovalCycle(int.Parse(uxDropDownList_LastApprovalCycleToRun.SelectedValue));
                }

                #endregion

                #region Change

                // The change approval block has the same layout as the incident one, with its own
                // checkbox and dropdowns. It is likewise skipped entirely when
                // ChangeApprovalRequired is false.
                CurrentSLA.ChangeApprovalRequired = uxCheckBox_ChangeRequireApprovals.Checked;
                if (CurrentSLA.ChangeApprovalRequired)
                {
                    CurrentSLA.ChangeApprovalCycleToRunFirst = new ApprovalCycle(int.Parse(uxDropDownList_FirstChangeApprovalCycleToRun.SelectedValue));
                    CurrentSLA.ChangeApprovalEntityToCheckFirst = (EntityTypes)int.Parse(uxDropDownList_FirstConfiguredChangeApprovalCycleToRun.SelectedValue);
                    CurrentSLA.ChangeApprovalEntityToCheckSecond = (EntityTypes)int.Parse(uxDropDownList_SecondConfiguredChangeApprovalCycleToRun.SelectedValue);
                    // This gate reads the incident categories flag, the same one used for the
                    // incident third entity. Both third-entity dropdowns are therefore read or
                    // skipped together.
                    if (Data.Proxy.Config.SysConfig.Incident.Categories.Enabled)
                    {
                        CurrentSLA.ChangeApprovalEntityToCheckThird = (EntityTypes)int.Parse(uxDropDownList_ThirdConfiguredChangeApprovalCycleToRun.SelectedValue);
                    }
                    CurrentSLA.ChangeApprovalCycleEntityCheckDefault = new ApprovalCycle(int.Parse(uxDropDownList_ChangeApprovalCycleToRunIfNoneConfigured.SelectedValue));
                    CurrentSLA.ChangeApprovalCycleToRunLast = new ApprovalCycle(int.Parse(uxDropDownList_LastChangeApprovalCycleToRun.SelectedValue));
                }

                #endregion
            }
            // Days
            CurrentSLA.DaysOpen = (WeekDays)GetDaysEnabled();
            // Each weekday gets a start and an end value. A picker with no selected date stores 0
            // for a start and 2359 for an end, and a selected date is converted by
            // SetHoursMinutes. Only SelectedDate is consulted, so the days chosen in DaysOpen
            // above do not affect which times are stored.
            CurrentSLA.SundayStartTime = !uxdp_SundayStartTime.SelectedDate.HasValue
                ? 0
                : SetHoursMinutes(uxdp_SundayStartTime.SelectedDate.Value);
            CurrentSLA.SundayEndTime = !uxdp_SundayEndTime.SelectedDate.HasValue
                ? 2359
                : SetHoursMinutes(uxdp_SundayEndTime.SelectedDate.Value);
            CurrentSLA.MondayStartTime = !uxdp_MondayStartTime.SelectedDate.HasValue
                ? 0
                : SetHoursMinutes(uxdp_MondayStartTime.SelectedDate.Value);
            CurrentSLA.MondayEndTime = !uxdp_MondayEndTime.SelectedDate.HasValue
                ? 2359
                : SetHoursMinutes(uxdp_MondayEndTime.SelectedDate.Value);
            CurrentSLA.TuesdayStartTime = !uxdp_TuesdayStartTime.SelectedDate.HasValue
                ? 0
                : SetHoursMinutes(uxdp_TuesdayStartTime.SelectedDate.Value);
            CurrentSLA.TuesdayEndTime = !uxdp_TuesdayEndTime.SelectedDate.HasValue
                ? 2359
                : SetHoursMinutes(uxdp_TuesdayEndTime.SelectedDate.Value);
            CurrentSLA.WednesdayStartTime = !uxdp_WednesdayStartTime.SelectedDate.HasValue
                ? 0
                : SetHoursMinutes(uxdp_WednesdayStartTime.SelectedDate.Value);
            CurrentSLA.WednesdayEndTime = !uxdp_WednesdayEndTime.SelectedDate.HasValue
                ? 2359
                : SetHoursMinutes(uxdp_WednesdayEndTime.SelectedDate.Value);
            CurrentSLA.ThursdayStartTime = !uxdp_ThursdayStartTime.SelectedDate.HasValue
                ? 0
                : SetHoursMinutes(uxdp_ThursdayStartTime.SelectedDate.Value);
            CurrentSLA.ThursdayEndTime = !uxdp_ThursdayEndTime.SelectedDate.HasValue
                ? 2359
                : SetHoursMinutes(uxdp_ThursdayEndTime.SelectedDate.Value);
            CurrentSLA.FridayStartTime = !uxdp_FridayStartTime.SelectedDate.HasValue
                ? 0
                : SetHoursMinutes(uxdp_FridayStartTime.SelectedDate.Value);
            CurrentSLA.FridayEndTime = !uxdp_FridayEndTime.SelectedDate.HasValue
                ? 2359
                : SetHoursMinutes(uxdp_FridayEndTime.SelectedDate.Value);
            CurrentSLA.SaturdayStartTime = !uxdp_SaturdayStartTime.SelectedDate.HasValue
                ? 0
                : SetHoursMinutes(uxdp_SaturdayStartTime.SelectedDate.Value);
            // Saturday is the last of the seven day pairs. All fourteen assignments repeat the
            // same default rule, so changing a default means editing every pair.
            CurrentSLA.SaturdayEndTime = !uxdp_SaturdayEndTime.SelectedDate.HasValue
                ? 2359
                : SetHoursMinutes(uxdp_SaturdayEndTime.SelectedDate.Value);

            #region Notifications

            // Two parallel sets of checkbox lists exist for incident events: the set whose names
            // end in 1 and the set without. The visibility of uxPanel_IncidentViewAll picks which
            // set is read, and selections in the other set are ignored.
            if (uxPanel_IncidentViewAll.Visible)
            {
                #region New

                // Whatever GetSelectedNotifRecipients returns is cast directly to
                // IncidentNotificationRecipient. As with the other enum casts, no range check is
                // made on the result.
                CurrentSLA.DesktopIncidentCreateWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_IncidentCreation1);
                CurrentSLA.EudIncidentCreateWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_IncidentCustomerCreation1);
                CurrentSLA.EmailIncidentCreateWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_IncidentEmailCreation1);
                CurrentSLA.IncidentReopenWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_IncidentReopen1);
                CurrentSLA.IncidentRouteWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_IncidentRoute1);
                CurrentSLA.CustomerHistoryAddWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_IncidentWorkHistorySave1);
                CurrentSLA.ConvertedWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_ScheduledTicketOpening1);
                CurrentSLA.ConvertedWarningWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_ScheduledTicketOpeningWarning1);
                CurrentSLA.PendingAssignmentWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_ScheduledTicketGenerated1);

                #endregion
            }
            else
            {
                #region Old

                // These are the same nine properties as the branch above, read from the lists
                // without the 1 suffix. Both branches must be kept in step when an incident event
                // is added.
                CurrentSLA.DesktopIncidentCreateWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_IncidentCreation);
                CurrentSLA.EudIncidentCreateWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_IncidentCustomerCreation);
                CurrentSLA.EmailIncidentCreateWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_IncidentEmailCreation);
                CurrentSLA.IncidentReopenWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_IncidentReopen);
                CurrentSLA.IncidentRouteWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_IncidentRoute);
                CurrentSLA.CustomerHistoryAddWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_IncidentWorkHistorySave);
                CurrentSLA.ConvertedWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_ScheduledTicketOpening);
                CurrentSLA.ConvertedWarningWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_ScheduledTicketOpeningWarning);
                CurrentSLA.PendingAssignmentWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_ScheduledTicketGenerated);

                #endregion
            }
            #region 1st Reassign

            // Each escalation tier follows the same pattern: a threshold from a text box,
            // recipients for when it is passed, a warning interval and warning recipients. The
            // flag passed to GetThresholdFieldValue is true only when the first item of the paired
            // radio list is selected. Items[0] throws ArgumentOutOfRangeException if that list has
            // no items.
            CurrentSLA.FirstAutoRouteThreshold = GetThresholdFieldValue(txtReassign1TimeLimit,
                                                                    rbImplementReassign1SLA.Items[0].Selected);
            CurrentSLA.FirstAutoRouteWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbReassign1Notify);

            // The warning flag comes from a separate radio list from the threshold's. The two
            // rbImplement and rbEnable lists are read independently for every tier.
            CurrentSLA.FirstAutoRouteWarningInterval =
                GetThresholdFieldValue(txtReassign1WarningInterval, rbEnableReassign1Warning.Items[0].Selected);
            CurrentSLA.FirstAutoRouteWarningWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbReassign1WarningNotify);

            #endregion

            #region 2nd Reassign

            // The second reassignment tier is read from the controls numbered 2, in the same
            // four-step pattern as the first.
            CurrentSLA.SecondAutoRouteThreshold = GetThresholdFieldValue(txtReassign2TimeLimit,
                                                                     rbImplementReassign2SLA.Items[0].Selected);
            CurrentSLA.SecondAutoRouteWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbReassign2Notify);

            CurrentSLA.SecondAutoRouteWarningInterval =
                GetThresholdFieldValue(txtReassign2WarningInterval, rbEnableReassign2Warning.Items[0].Selected);
            CurrentSLA.SecondAutoRouteWarningWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbReassign2WarningNotify);

            #endregion

            #region 3rd Reassign

            // The third reassignment tier uses the controls numbered 3.
            CurrentSLA.ThirdAutoRouteThreshold = GetThresholdFieldValue(txtReassign3TimeLimit,
                                                                    rbImplementReassign3SLA.Items[0].Selected);
            CurrentSLA.ThirdAutoRouteWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbReassign3Notify);

            CurrentSLA.ThirdAutoRouteWarningInterval =
                GetThresholdFieldValue(txtReassign3WarningInterval, rbEnableReassign3Warning.Items[0].Selected);
            CurrentSLA.ThirdAutoRouteWarningWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbReassign3WarningNotify);

            #endregion

            #region 4th Reassign

            // The fourth reassignment tier uses the controls numbered 4 and is the last incident
            // reassignment tier.
            CurrentSLA.FourthAutoRouteThreshold = GetThresholdFieldValue(txtReassign4TimeLimit,
                                                                     rbImplementReassign4SLA.Items[0].Selected);
            CurrentSLA.FourthAutoRouteWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbReassign4Notify);

            CurrentSLA.FourthAutoRouteWarningInterval =
                GetThresholdFieldValue(txtReassign4WarningInterval, rbEnableReassign4Warning.Items[0].Selected);
            CurrentSLA.FourthAutoRouteWarningWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbReassign4WarningNotify);

            #endregion

            #region 1st Priority

            // Priority tiers are numbered 1 to 4 on the controls and map to the Low, Medium, High
            // and Emergency properties in that order. The mapping is fixed by control number, not
            // by any value in the form.
            CurrentSLA.LowPriorityThreshold = GetThresholdFieldValue(txtPriority1TimeLimit,
                                                                 rbImplementPriority1SLA.Items[0].Selected);
            CurrentSLA.LowPriorityWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbPriority1Notify);

            CurrentSLA.LowPriorityWarningInterval = GetThresholdFieldValue(txtPriority1WarningInterval,
                                                                       rbEnablePriority1Warning.Items[0].Selected);
            CurrentSLA.LowPriorityWarningWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbPriority1WarningNotify);

            #endregion

            #region 2nd Priority

            CurrentSLA.MediumPriorityThreshold = GetThresholdFieldValue(txtPriority2TimeLimit,
                                                                    rbImplementPriority2SLA.Items[0].Selected);
            CurrentSLA.MediumPriorityWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbPriority2Notify);

            CurrentSLA.MediumPriorityWarningInterval = GetThresholdFieldValue(txtPriority2WarningInterval,
                                                                          rbEnablePriority2Warning.Items[0].Selected);
            CurrentSLA.MediumPriorityWarningWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbPriority2WarningNotify);

            #endregion

            #region 3rd Priority

            CurrentSLA.HighPriorityThreshold = GetThresholdFieldValue(txtPriority3TimeLimit,
                                                                  rbImplementPriority3SLA.Items[0].Selected);
            CurrentSLA.HighPriorityWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbPriority3Notify);

            CurrentSLA.HighPriorityWarningInterval = GetThresholdFieldValue(txtPriority3WarningInterval,
                                                                        rbEnablePriority3Warning.Items[0].Selected);
            CurrentSLA.HighPriorityWarningWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbPriority3WarningNotify);

            #endregion

            #region 4th Priority

            CurrentSLA.EmergencyPriorityThreshold = GetThresholdFieldValue(txtPriority4TimeLimit,
                                                                       rbImplementPriority4SLA.Items[0].Selected);
            CurrentSLA.EmergencyPriorityWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbPriority4Notify);

            CurrentSLA.EmergencyPriorityWarningInterval = GetThresholdFieldValue(txtPriority4WarningInterval,
                                                                             rbEnablePriority4Warning.Items[0].Selected);
            CurrentSLA.EmergencyPriorityWarningWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbPriority4WarningNotify);

            // Only the emergency tier has a maximum count. It is read from txtMaxStamps through
            // GetIntFieldValue into the property spelled EmergencyPriorityMaxEscalaions.
            CurrentSLA.EmergencyPriorityMaxEscalaions = GetIntFieldValue(txtMaxStamps);

            #endregion

            #region Change Management Notification Events

            #region 1st Reassign

            // The change-management tiers below repeat the incident reassignment and priority
            // tiers control for control, with Change in each name. Unlike the change event
            // recipients further down, they are written whether or not change management is
            // enabled.
            CurrentSLA.ChangeFirstAutoRouteThreshold = GetThresholdFieldValue(txtChangeReassign1TimeLimit,
                                                                    rbImplementChangeReassign1SLA.Items[0].Selected);
            CurrentSLA.ChangeFirstAutoRouteWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbChangeReassign1Notify);

            CurrentSLA.ChangeFirstAutoRouteWarningInterval =
                GetThresholdFieldValue(txtChangeReassign1WarningInterval, rbEnableChangeReassign1Warning.Items[0].Selected);
            CurrentSLA.ChangeFirstAutoRouteWarningWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbChangeReassign1WarningNotify);

            #endregion

            #region 2nd Reassign

            CurrentSLA.ChangeSecondAutoRouteThreshold = GetThresholdFieldValue(txtChangeReassign2TimeLimit,
                                                                     rbImplementChangeReassign2SLA.Items[0].Selected);
            CurrentSLA.ChangeSecondAutoRouteWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbChangeReassign2Notify);

            CurrentSLA.ChangeSecondAutoRouteWarningInterval =
                GetThresholdFieldValue(txtChangeReassign2WarningInterval, rbEnableChangeReassign2Warning.Items[0].Selected);
            CurrentSLA.ChangeSecondAutoRouteWarningWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbChangeReassign2WarningNotify);

            #endregion

            #region 3rd Reassign

            CurrentSLA.ChangeThirdAutoRouteThreshold = GetThresholdFieldValue(txtChangeReassign3TimeLimit,
                                                                    rbImplementChangeReassign3SLA.Items[0].Selected);
            CurrentSLA.ChangeThirdAutoRouteWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbChangeReassign3Notify);

            CurrentSLA.ChangeThirdAutoRouteWarningInterval =
                GetThresholdFieldValue(txtChangeReassign3WarningInterval, rbEnableChangeReassign3Warning.Items[0].Selected);
            CurrentSLA.ChangeThirdAutoRouteWarningWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbChangeReassign3WarningNotify);

            #endregion

            #region 4th Reassign

            CurrentSLA.ChangeFourthAutoRouteThreshold = GetThresholdFieldValue(txtChangeReassign4TimeLimit,
                                                                     rbImplementChangeReassign4SLA.Items[0].Selected);
            CurrentSLA.ChangeFourthAutoRouteWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbChangeReassign4Notify);

            CurrentSLA.ChangeFourthAutoRouteWarningInterval =
                GetThresholdFieldValue(txtChangeReassign4WarningInterval, rbEnableChangeReassign4Warning.Items[0].Selected);
            CurrentSLA.ChangeFourthAutoRouteWarningWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbChangeReassign4WarningNotify);

            #endregion

            #region 1st Priority

            CurrentSLA.ChangeLowPriorityThreshold = GetThresholdFieldValue(txtChangePriority1TimeLimit,
                                                                 rbImplementChangePriority1SLA.Items[0].Selected);
            CurrentSLA.ChangeLowPriorityWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbChangePriority1Notify);

            CurrentSLA.ChangeLowPriorityWarningInterval = GetThresholdFieldValue(txtChangePriority1WarningInterval,
                                                                       rbEnableChangePriority1Warning.Items[0].Selected);
            CurrentSLA.ChangeLowPriorityWarningWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbChangePriority1WarningNotify);

            #endregion

            #region 2nd Priority

            CurrentSLA.ChangeMediumPriorityThreshold = GetThresholdFieldValue(txtChangePriority2TimeLimit,
                                                                    rbImplementChangePriority2SLA.Items[0].Selected);
            CurrentSLA.ChangeMediumPriorityWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbChangePriority2Notify);

            CurrentSLA.ChangeMediumPriorityWarningInterval = GetThresholdFieldValue(txtChangePriority2WarningInterval,
                                                                          rbEnableChangePriority2Warning.Items[0].Selected);
            CurrentSLA.ChangeMediumPriorityWarningWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbChangePriority2WarningNotify);

            #endregion

            #region 3rd Priority

            CurrentSLA.ChangeHighPriorityThreshold = GetThresholdFieldValue(txtChangePriority3TimeLimit,
                                                                  rbImplementChangePriority3SLA.Items[0].Selected);
            CurrentSLA.ChangeHighPriorityWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbChangePriority3Notify);

            CurrentSLA.ChangeHighPriorityWarningInterval = GetThresholdFieldValue(txtChangePriority3WarningInterval,
                                                                        rbEnableChangePriority3Warning.Items[0].Selected);
            CurrentSLA.ChangeHighPriorityWarningWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbChangePriority3WarningNotify);

            #endregion

            #region 4th Priority

            CurrentSLA.ChangeEmergencyPriorityThreshold = GetThresholdFieldValue(txtChangePriority4TimeLimit,
                                                                       rbImplementChangePriority4SLA.Items[0].Selected);
            CurrentSLA.ChangeEmergencyPriorityWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbChangePriority4Notify);

            CurrentSLA.ChangeEmergencyPriorityWarningInterval = GetThresholdFieldValue(txtChangePriority4WarningInterval,
                                                                             rbEnableChangePriority4Warning.Items[0].Selected);
            CurrentSLA.ChangeEmergencyPriorityWarningWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbChangePriority4WarningNotify);

            // This is the change counterpart of the emergency maximum, read from
            // txtChangeMaxStamps.
            CurrentSLA.ChangeEmergencyPriorityMaxEscalaions = GetIntFieldValue(txtChangeMaxStamps);

            #endregion

            #region Change Events

            // Change event recipients and date warning intervals are written only when change
            // management is in use. With it off, these properties keep their earlier values on
            // CurrentSLA.
            if (Data.Proxy.Config.SysConfig.Global.UseChangeManagement)
            {
                // uxPanel_ViewAll is a different panel from the incident one above. It chooses
                // between the 1-suffixed change lists and the plain ones in the same way.
                if (uxPanel_ViewAll.Visible)
                {
                    #region Scheduled SLA Events

                    CurrentSLA.ChangeCreationWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_Creation1);
                    CurrentSLA.ChangeCustomerCreationWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_CustomerCreation1);
                    CurrentSLA.ChangeClosedWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_Resolve1);
                    CurrentSLA.ChangeReassignmentWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_Reassignment1);
                    CurrentSLA.ChangeWorkHistoryAddWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_AddWorkHistory1);
                    CurrentSLA.ChangeCustomerWorkHistoryAddWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_AddCustomerWorkHistory1);
                    CurrentSLA.ScheduledImplementationWarningWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_ScheduledImpDateWarning1);
                    CurrentSLA.ScheduledImplementationWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_ScheduledImpDate1);
                    CurrentSLA.ReviewWarningWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_ReviewDateWarning1);
                    CurrentSLA.ReviewWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_ReviewDate1);
                    CurrentSLA.DueWarningWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_DueDateWarning1);
                    CurrentSLA.DueWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_DueDate1);
                    CurrentSLA.ResultsRecordedWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_ResultsRecorded1);

                    // These warning intervals always pass true as the flag. Unlike the tiers
                    // above, no radio list on this page can switch them off.
                    CurrentSLA.ScheduledImplementationDateWarningInterval = GetThresholdFieldValue(
                        uxTextBox_ScheduledImpDateWarningInterval1, true);
                    CurrentSLA.ReviewDateWarningInterval = GetThresholdFieldValue(
                        uxTextBox_ReviewDateWarningInterval1, true);
                    CurrentSLA.DueDateWarningInterval = GetThresholdFieldValue(
                        uxTextBox_DueDateWarningInterval1, true);

                    #endregion

                    #region Scheduled Opening SLA Events

                    // Recipients for scheduled change openings, their warnings and pending
                    // assignment are still taken from the 1-suffixed set.
                    CurrentSLA.ChangeConvertedWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_ScheduledChangeOpening1);
                    CurrentSLA.ChangeConvertedWarningWhoToNotify =
                        (IncidentNotificationRecipient)
                        GetSelectedNotifRecipients(uxCheckBoxList_ScheduledChangeOpeningWarning1);
                    CurrentSLA.ChangePendingAssignmentWhoToNotify =
                        (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_ScheduledChangeGenerated1);

                    #endregion
                }
                else
                {
                    #region Scheduled SLA Events

                    // The plain-named change lists are read when uxPanel_ViewAll is hidden. This
                    // branch sets the same properties in the same order as the visible-panel
                    // branch, so the two must change together.
                    CurrentSLA.ChangeCreationWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_Creation);
                    CurrentSLA.ChangeCustomerCreationWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_CustomerCreation);
                    CurrentSLA.ChangeClosedWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_Resolve);
                    CurrentSLA.ChangeReassignmentWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_Reassignment);
                    CurrentSLA.ChangeWorkHistoryAddWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_AddWorkHistory);
                    CurrentSLA.ChangeCustomerWorkHistoryAddWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_AddCustomerWorkHistory);
                    CurrentSLA.ScheduledImplementationWarningWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_ScheduledImpDateWarning);
                    CurrentSLA.ScheduledImplementationWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_ScheduledImpDate);
                    CurrentSLA.ReviewWarningWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_ReviewDateWarning);
                    CurrentSLA.ReviewWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_ReviewDate);
                    CurrentSLA.DueWarningWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_DueDateWarning);
                    CurrentSLA.DueWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_DueDate);
                    CurrentSLA.ResultsRecordedWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_ResultsRecorded);

                    CurrentSLA.ScheduledImplementationDateWarningInterval = GetThresholdFieldValue(
                        uxTextBox_ScheduledImpDateWarningInterval, true);
                    CurrentSLA.ReviewDateWarningInterval = GetThresholdFieldValue(
                        uxTextBox_ReviewDateWarningInterval, true);
                    CurrentSLA.DueDateWarningInterval = GetThresholdFieldValue(
                        uxTextBox_DueDateWarningInterval, true);

                    #endregion

                    #region Scheduled Opening SLA Events

                    CurrentSLA.ChangeConvertedWhoToNotify = (IncidentNotificationRecipient)GetSelectedNotifRecipients(
                        uxCheckBoxList_ScheduledChangeOpening);
                    CurrentSLA.ChangeConvertedWarningWhoToNotify =
                        (IncidentNotificationRecipient)
                        GetSelectedNotifRecipients(uxCheckBoxList_ScheduledChangeOpeningWarning);
                    CurrentSLA.ChangePendingAssignmentWhoToNotify =
                        (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_ScheduledChangeGenerated);

                    #endregion
                }
            }
            #endregion

            #endregion

            #endregion

            #region Acknowledge

            // Acknowledgment settings are written on every submit, outside the change-management
            // and panel checks. The order is plain recipients for the acknowledgment itself, then
            // threshold, exceeded recipients, warning interval and warning recipients.
            CurrentSLA.AcknowledgmentWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbIncidentAcknowledgmentNotify);
            // The threshold flag comes from the first item of rbImplementAcknowledgmentSLA, the
            // same rule the tiers use.
            CurrentSLA.AcknowledgmentExceededThreshold = GetThresholdFieldValue(txtAcknowledgmentTimeLimit,
                                                                            rbImplementAcknowledgmentSLA.Items[0].
                                                                                Selected);
            CurrentSLA.AcknowledgmentExceededWhoToNotify = (IncidentNotificationRecipient)
                                                           GetSelectedNotifRecipients(lbAcknowledgmentNotify);

            CurrentSLA.AcknowledgmentWarningInterval =
                GetThresholdFieldValue(txtAcknowledgmentWarningInterval,
                                       rbEnableAcknowledgmentWarning.Items[0].Selected);
            CurrentSLA.AcknowledgmentWarningWhoToNotify = (IncidentNotificationRecipient)
                                                          GetSelectedNotifRecipients(lbAcknowledgmentWarningNotify);

            #endregion

            #region Close

            // Closure follows the acknowledgment layout, with its own radio lists deciding the
            // threshold and warning flags.
            CurrentSLA.IncidentClosureWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbIncidentClosedNotify);
            CurrentSLA.ClosureExceededThreshold = GetThresholdFieldValue(txtCloseTimeLimit,
                                                                        rbImplementCloseSLA.Items[0].Selected);
            CurrentSLA.ClosureExceededWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbCloseNotify);

            CurrentSLA.ClosureWarningInterval = GetThresholdFieldValue(txtCloseWarningInterval,
                                                                      rbEnableCloseWarning.Items[0].Selected);
            CurrentSLA.ClosureWarningWhoToNotify =
                (IncidentNotificationRecipient)GetSelectedNotifRecipients(lbCloseWarningNotify);
            // This is true only when the selected item's value is exactly the string "1"; any
            // other value stores false. No selected item makes SelectedItem null and the Value
            // access throw.
            CurrentSLA.IncludeResolutionInClosureNotification = rbIncludeResInCustCloseEmail.SelectedItem.Value == "1";

            CurrentSLA.IsDefault = !cbIsDefault.Enabled || cbIsDefault.Checked;

            #endregion
            // ValidateData decides whether anything is persisted. When it returns false, the
            // method ends with no save, no redirect and no message from here. The page then
            // renders again with CurrentSLA already holding the submitted values.
            if (ValidateData())
            {
                try
                {
                    // The blocked dates are copied out of the Telerik calendar into a plain list,
                    // keeping only each RadDate's Date. An empty selection gives an empty list,
                    // which is still passed to Save.
                    var calandarDates = new List<DateTime>();
                    foreach (RadDate s in BlockedDatesCalendar.SelectedDates)
                    {
                        calandarDates.Add(s.Date);
                    }
                    // The SLA and its blocked dates go to the service in one call. Only
                    // DuplicateEntryException is caught below; any other exception from here on
                    // leaves this handler.
                    ServiceLevelAgreementService.Save(CurrentSLA, calandarDates);
                    // The identifier is read only after Save, so it is whatever Save leaves on
                    // CurrentSLA. That value is what the change configuration points to below.
                    id = CurrentSLA.Identifier;
                    // The saved identifier is written back into the hidden field that the start of
                    // this method parses.
                    txtID.Value = id.ToString();
                    // This uses the flag captured before saving. The change configuration is
                    // touched only after the SLA itself was saved without a duplicate-name error.
                    if (isChangeDefaultChecked)
                    {
                        // The load span is built with false, and the nested initializer sets Load
                        // on the span's existing DefaultSla member. A C# nested member initializer
                        // assigns into the object the property returns rather than creating a new
                        // one.
                        var span = new ChangeConfigurationLoadSpan(false)
                            {
                                DefaultSla =
                                {
                                    Load = true
                                }
                            };
                        // This fetches the change configuration named by the identifier in the
                        // system configuration. The next steps replace its default SLA with an
                        // instance built from the new id alone and save it. A failure here happens
                        // after the SLA save, which this code does not reverse.
                        var config = ChangeConfigurationService.Get(Data.Proxy.Config.SysConfig.Change.Identifier, span);
                        config.DefaultSla = new ServiceLevelAgreement(id);
                        ChangeConfigurationService.Save(config);
                    }
                    // Refresh runs only after both saves have completed, so anything it reads
                    // reflects them.
                    Data.Proxy.Config.SysConfig.Refresh();
                    // The redirect returns to the configuration documents list, passing the
                    // current menuid on; a missing menuid concatenates as an empty string. In
                    // ASP.NET, Response.Redirect with one argument ends the request by raising
                    // ThreadAbortException. The catch below does not match that type, so the
                    // redirect is not swallowed.
                    Response.Redirect("../ViewConfigDocuments.aspx?menuid=" + Request.QueryString["menuid"]);
                }
                catch (Fenvolia.Exceptions.DuplicateEntryException d)
                {
                    // On a duplicate name the user stays on the page and gets a browser alert
                    // naming the SLA. The name from the exception is escaped with
                    // JavaScriptStringEncode before it goes inside the quoted alert string.
                    // ClientScriptManager keys the block by type and duplicateEntryJS, so it is
                    // emitted once per request.
                    Page.ClientScript.RegisterClientScriptBlock(GetType(), "duplicateEntryJS",
                                                                "<script language=\"JavaScript\">alert('A SLA with the name \"" +
                                                                HttpUtility.JavaScriptStringEncode(d.Parameters.Get("Name")) +
                                                                "\" already exists.')</script>");
                }
            }
        }
    }
}

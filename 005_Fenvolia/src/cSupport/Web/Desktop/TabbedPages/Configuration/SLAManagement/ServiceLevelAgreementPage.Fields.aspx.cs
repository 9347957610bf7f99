/*
 * Copies a stored service level agreement into the edit form's controls so that an existing
 * agreement can be edited. LoadFieldValues does nothing for a new agreement, so every control
 * keeps whatever state it already has. For an existing agreement it fills the name and default
 * flags. When approvals are switched on, it then sets the approval cycles and the order of entity
 * checks for incidents and for changes, calling ReloadSecondEntityList and ReloadThirdEntityList
 * for the dependent lists. Last, it selects the escalation type, the routing method, the daily
 * opening hours and every threshold, warning and recipient group through SetEscalationFieldValues
 * and SetSelectedNotifRecipients. Selection works by FindByValue, so the drop-down and list items
 * must already be filled in before this method runs.
 */
using System;
using System.Linq;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Web.UI;
using RadComboBoxItem = Telerik.Web.UI.RadComboBoxItem;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.SLAManagement
{
    public partial class ServiceLevelAgreementPage : LicensedPageBase
    {
        /// <summary>
        /// loads values into form controls
        /// </summary>
        private void LoadFieldValues()
        {
            //only assign these properties if we are editing, if it is a new SLA they are blank!!
            if (!CurrentSLA.IsNew)
            {
                // The rest of this block reads only from CurrentSLA, and every value is written
                // straight into a control without any validation or conversion beyond ToString and
                // int casts.
                txtName.Text = CurrentSLA.Name;

                // A hidden change-default checkbox is left untouched, so it keeps its initial
                // Checked state and does not reflect IsDefaultChangeSla.
                if (cbIsChangeDefault.Visible)
                {
                    //select the sla for changes type              
                    cbIsChangeDefault.Checked = CurrentSLA.IsDefaultChangeSla;
                }

                // Unlike the change-default box, this checkbox is always set whether it is visible
                // or not.
                cbIsDefault.Checked = CurrentSLA.IsDefault;

                // A single variable is reused for every FindByValue lookup below, so each lookup
                // overwrites the previous result before it is tested.
                ListItem listItem;

                // Both the incident approval block and the change approval block sit inside this
                // one check on the incident approvals setting. When it is off, none of the
                // approval checkboxes or cycle drop-downs are touched.
                if (SysConfig.Incident.Approvals.Enabled)
                {
                    // When approval is not required, only the checkbox is cleared further down,
                    // and the cycle drop-downs keep their current selection.
                    if (CurrentSLA.ApprovalRequired)
                    {
                        uxCheckBox_IncidentRequireApprovals.Checked = true;

                        // The list is matched by the cycle's Identifier as a string. If no item
                        // has that value, listItem is null and the current selection is left as it
                        // is.
                        listItem =
                            uxDropDownList_FirstApprovalCycleToRun.Items.FindByValue(CurrentSLA.ApprovalCycleToRunFirst.Identifier.ToString());
                        if (listItem != null)
                        {
                            // A DropDownList fails when more than one item is marked Selected, so
                            // the old selection is cleared before the matching item is marked.
                            uxDropDownList_FirstApprovalCycleToRun.ClearSelection();
                            listItem.Selected = true;
                        }

                        // if checking a category but categories are disabled
                        if ((int)CurrentSLA.ApprovalEntityToCheckFirst == EntityTypes.Category
                            && !SysConfig.Incident.Categories.Enabled)
                        {
                            // select entity cycles if exist
                            listItem =
                                uxDropDownList_FirstConfiguredApprovalCycleToRun.Items.FindByValue(
                                    ((int)CurrentSLA.ApprovalEntityToCheckSecond).ToString());

                            // The stored first entity is a category, but categories are switched
                            // off, so the stored order moves up one place. The second entity fills
                            // the first drop-down and the third fills the second list. Example:
                            // stored Category, X, Y shows X first and Y second, and the third list
                            // is not reloaded.
                            if (listItem != null)
                            {
                                uxDropDownList_FirstConfiguredApprovalCycleToRun.ClearSelection();
                                listItem.Selected = true;
                            }
                            else
                            {
                                // select none
                                listItem =
                                    uxDropDownList_FirstConfiguredApprovalCycleToRun.Items.FindByValue(EntityTypes.None.ToString());

                                // No item matches the stored second entity, so the drop-down falls
                                // back to the entry whose value is EntityTypes.None.
                                uxDropDownList_FirstConfiguredApprovalCycleToRun.ClearSelection();
                                listItem.Selected = true;
                            }

                            // Because of the shift, the stored third entity is passed as the value
                            // for the second list. Every incident branch passes a new Incident
                            // here.
                            ReloadSecondEntityList(((int)CurrentSLA.ApprovalEntityToCheckThird).ToString(),
                                new Incident());
                        }
                        else
                        {
                            // Normal path: the first drop-down is matched directly against the
                            // stored first entity. If nothing matches, the selection is left
                            // unchanged.
                            listItem =
                              uxDropDownList_FirstConfiguredApprovalCycleToRun.Items.FindByValue(((int)CurrentSLA.ApprovalEntityToCheckFirst).ToString());
                            if (listItem != null)
                            {
                                uxDropDownList_FirstConfiguredApprovalCycleToRun.ClearSelection();
                                listItem.Selected = true;
                            }

                            // A hidden category in second place is skipped. The third entity moves
                            // into the second list and the third list is not reloaded. Example:
                            // stored X, Category, Y gives X and then Y.
                            if ((int)CurrentSLA.ApprovalEntityToCheckSecond == EntityTypes.Category
                                && !SysConfig.Incident.Categories.Enabled)
                            {
                                ReloadSecondEntityList(((int)CurrentSLA.ApprovalEntityToCheckThird).ToString(),
                                    new Incident());
                            }
                            else
                            {
                                // Neither slot needs a shift, so the second and third lists are
                                // each reloaded with their own stored entity.
                                ReloadSecondEntityList(((int)CurrentSLA.ApprovalEntityToCheckSecond).ToString(),
                                    new Incident());

                                ReloadThirdEntityList(((int)CurrentSLA.ApprovalEntityToCheckThird).ToString(),
                                    new Incident());
                            }
                        }

                        // The fallback cycle drop-down is disabled when nothing is checked first,
                        // or when the first check is a category that cannot be shown. In that case
                        // its selection is not changed. Example: a first entity of None disables
                        // it.
                        if ((int)CurrentSLA.ApprovalEntityToCheckFirst == EntityTypes.None 
                            || ((int)CurrentSLA.ApprovalEntityToCheckFirst == EntityTypes.Category
                            && !SysConfig.Incident.Categories.Enabled))
                        {
                            uxDropDownList_ApprovalCycleToRunIfNoneConfigured.Enabled = false;
                        }
                        else
                        {
                            // The drop-down is enabled again, because an earlier disabled state
                            // would otherwise persist, and it is matched against the default
                            // cycle's Identifier.
                            uxDropDownList_ApprovalCycleToRunIfNoneConfigured.Enabled = true;
                            listItem =
                                uxDropDownList_ApprovalCycleToRunIfNoneConfigured.Items.FindByValue(
                                    CurrentSLA.ApprovalCycleEntityCheckDefault.Identifier.ToString());

                            if (listItem != null)
                            {
                                uxDropDownList_ApprovalCycleToRunIfNoneConfigured.ClearSelection();
                                listItem.Selected = true;
                            }
                        }

                        // The last cycle is selected on every path where approval is required,
                        // whatever entity-check path was taken above.
                        listItem =
                            uxDropDownList_LastApprovalCycleToRun.Items.FindByValue(CurrentSLA.ApprovalCycleToRunLast.Identifier.ToString());
                        if (listItem != null)
                        {
                            uxDropDownList_LastApprovalCycleToRun.ClearSelection();
                            listItem.Selected = true;
                        }
                    }
                    else
                    {
                        // Only the checkbox is cleared. The cycle and entity drop-downs keep their
                        // existing items and selection.
                        uxCheckBox_IncidentRequireApprovals.Checked = false;
                    }

                    // This mirrors the incident approval block, using the Change* properties, the
                    // change controls and new Change instances. Note that the category test still
                    // reads SysConfig.Incident.Categories.Enabled.
                    if (CurrentSLA.ChangeApprovalRequired)
                    {
                        uxCheckBox_ChangeRequireApprovals.Checked = true;

                        // The first change cycle is matched by Identifier. A missing match leaves
                        // the current selection in place.
                        listItem =
                            uxDropDownList_FirstChangeApprovalCycleToRun.Items.FindByValue(CurrentSLA.ChangeApprovalCycleToRunFirst.Identifier.ToString());
                        if (listItem != null)
                        {
                            uxDropDownList_FirstChangeApprovalCycleToRun.ClearSelection();
                            listItem.Selected = true;
                        }

                        // if checking a category but categories are disabled
                        if ((int)CurrentSLA.ChangeApprovalEntityToCheckFirst == EntityTypes.Category
                            && !SysConfig.Incident.Categories.Enabled)
                        {
                            // select entity cycles if exist
                            listItem =
                                uxDropDownList_FirstConfiguredChangeApprovalCycleToRun.Items.FindByValue(
                                    ((int)CurrentSLA.ChangeApprovalEntityToCheckSecond).ToString());

                            // This is the same shift as on the incident side: a hidden category in
                            // first place lets the stored second change entity fill the first
                            // drop-down.
                            if (listItem != null)
                            {
                                uxDropDownList_FirstConfiguredChangeApprovalCycleToRun.ClearSelection();
                                listItem.Selected = true;
                            }
                            else
                            {
                                // select none
                                listItem =
                                    uxDropDownList_FirstConfiguredChangeApprovalCycleToRun.Items.FindByValue(EntityTypes.None.ToString());

                                // With no match for the stored second entity, the entry whose
                                // value is EntityTypes.None is selected instead.
                                uxDropDownList_FirstConfiguredChangeApprovalCycleToRun.ClearSelection();
                                listItem.Selected = true;
                            }

                            // The stored third change entity goes into the second list, and the
                            // third list is not reloaded on this path.
                            ReloadSecondEntityList(((int)CurrentSLA.ChangeApprovalEntityToCheckThird).ToString(),
                                   new Change());
                        }
                        else
                        {
                            // Normal path for changes: the first drop-down shows the stored first
                            // change entity, if an item has that value.
                            listItem =
                              uxDropDownList_FirstConfiguredChangeApprovalCycleToRun.Items.FindByValue(((int)CurrentSLA.ChangeApprovalEntityToCheckFirst).ToString());
                            if (listItem != null)
                            {
                                uxDropDownList_FirstConfiguredChangeApprovalCycleToRun.ClearSelection();
                                listItem.Selected = true;
                            }

                            // A hidden category in second place is skipped here too. The third
                            // entity fills the second list and the third list is not reloaded.
                            if ((int)CurrentSLA.ChangeApprovalEntityToCheckSecond == EntityTypes.Category
                                && !SysConfig.Incident.Categories.Enabled)
                            {
                                ReloadSecondEntityList(((int)CurrentSLA.ChangeApprovalEntityToCheckThird).ToString(),
                                    new Change());
                            }
                            else
                            {
                                // No shift is needed, so the second and third lists are each
                                // reloaded with their own stored change entity.
                                ReloadSecondEntityList(((int)CurrentSLA.ChangeApprovalEntityToCheckSecond).ToString(),
                                    new Change());

                                ReloadThirdEntityList(((int)CurrentSLA.ChangeApprovalEntityToCheckThird).ToString(),
                                    new Change());
                            }
                        }

                        // The change fallback drop-down is disabled under the same rule as the
                        // incident one: first check None, or a category while categories are off.
                        if ((int)CurrentSLA.ChangeApprovalEntityToCheckFirst == EntityTypes.None
                            || ((int)CurrentSLA.ChangeApprovalEntityToCheckFirst == EntityTypes.Category
                            && !SysConfig.Incident.Categories.Enabled))
                        {
                            uxDropDownList_ChangeApprovalCycleToRunIfNoneConfigured.Enabled = false;
                        }
                        else
                        {
                            // The drop-down is re-enabled, then its selection is matched against
                            // ChangeApprovalCycleEntityCheckDefault by Identifier.
                            uxDropDownList_ChangeApprovalCycleToRunIfNoneConfigured.Enabled = true;
                            listItem =
                                uxDropDownList_ChangeApprovalCycleToRunIfNoneConfigured.Items.FindByValue(
                                    CurrentSLA.ChangeApprovalCycleEntityCheckDefault.Identifier.ToString());

                            if (listItem != null)
                            {
                                uxDropDownList_ChangeApprovalCycleToRunIfNoneConfigured.ClearSelection();
                                listItem.Selected = true;
                            }
                        }

                        // The last change cycle is selected whatever path the entity checks took.
                        listItem =
                                 uxDropDownList_LastChangeApprovalCycleToRun.Items.FindByValue(CurrentSLA.ChangeApprovalCycleToRunLast.Identifier.ToString());
                        if (listItem != null)
                        {
                            uxDropDownList_LastChangeApprovalCycleToRun.ClearSelection();
                            listItem.Selected = true;
                        }
					}
					else
                    {
						// Change approval is not required, so only the checkbox is cleared.
						uxCheckBox_ChangeRequireApprovals.Checked = false;
					}
				}	

                // select sla type from enum
                try
                {
                    // Setting SelectedIndex to -1 drops any earlier selection before the stored
                    // escalation type is marked. If no item has that numeric value, FindByValue
                    // returns null, the assignment below throws, and the catch selects the first
                    // item.
                    ddlType.SelectedIndex = -1;
                    // The enum is matched by its integer value as a string, not by its name.
                    listItem = ddlType.Items.FindByValue(((int)CurrentSLA.EscalationType).ToString());
                    listItem.Selected = true;
                }
                catch (Exception)
                {
                    // unknown setting, select the first one 
                    ddlType.SelectedIndex = 0;
                }


                // RouteMethod 1 maps to the first radio option and 2 to the second. Any other
                // value, including 0 or a negative number, selects the third option.
                if (CurrentSLA.RouteMethod == 1)
                {
                    rbAutoReassignRoutingType.SelectedIndex = 0;
                }
                else if (CurrentSLA.RouteMethod == 2)
                {
                    rbAutoReassignRoutingType.SelectedIndex = 1;
                }
                else
                {
                    rbAutoReassignRoutingType.SelectedIndex = 2;
                }

                // DaysOpen is handed over as an int. The start and end pickers below are still
                // filled for all seven days, whatever its value.
                SetDaysEnabled((int)CurrentSLA.DaysOpen);

                // setup days open and time open
                uxdp_SundayStartTime.SelectedDate = GetTime((int)CurrentSLA.SundayStartTime); 
                // GetTime turns each stored integer time into the DateTime that the picker shows.
                // Every day sets its start and end in the same way.
                uxdp_SundayEndTime.SelectedDate = GetTime((int)CurrentSLA.SundayEndTime);

                // Monday follows the Sunday pattern: the start and end times are each converted by
                // GetTime.
                uxdp_MondayStartTime.SelectedDate = GetTime((int)CurrentSLA.MondayStartTime);
                uxdp_MondayEndTime.SelectedDate = GetTime((int)CurrentSLA.MondayEndTime);

                // Tuesday start and end times use the same conversion.
                uxdp_TuesdayStartTime.SelectedDate = GetTime((int)CurrentSLA.TuesdayStartTime);
                uxdp_TuesdayEndTime.SelectedDate = GetTime((int)CurrentSLA.TuesdayEndTime);

                // Wednesday start and end times use the same conversion.
                uxdp_WednesdayStartTime.SelectedDate = GetTime((int)CurrentSLA.WednesdayStartTime);
                uxdp_WednesdayEndTime.SelectedDate = GetTime((int)CurrentSLA.WednesdayEndTime);

                // Thursday start and end times use the same conversion.
                uxdp_ThursdayStartTime.SelectedDate = GetTime((int)CurrentSLA.ThursdayStartTime);
                uxdp_ThursdayEndTime.SelectedDate = GetTime((int)CurrentSLA.ThursdayEndTime);

                // Friday start and end times use the same conversion.
                uxdp_FridayStartTime.SelectedDate = GetTime((int)CurrentSLA.FridayStartTime);
                uxdp_FridayEndTime.SelectedDate = GetTime((int)CurrentSLA.FridayEndTime);

                // Saturday is the last day to be filled. Its end time is set just before the
                // re-assignment groups.
                uxdp_SaturdayStartTime.SelectedDate = GetTime((int)CurrentSLA.SaturdayStartTime);
                uxdp_SaturdayEndTime.SelectedDate = GetTime((int)CurrentSLA.SaturdayEndTime);


                //
                // Re-Assignment
                //
               
                //first auto re-assignment
                SetEscalationFieldValues(rbImplementReassign1SLA, txtReassign1TimeLimit,
                    lbReassign1Notify, CurrentSLA.FirstAutoRouteThreshold, 
                    (int)CurrentSLA.FirstAutoRouteWhoToNotify);

                // warning for first reassignment
                SetEscalationFieldValues(rbEnableReassign1Warning, txtReassign1WarningInterval,
                    lbReassign1WarningNotify, CurrentSLA.FirstAutoRouteWarningInterval,
                    (int)CurrentSLA.FirstAutoRouteWarningWhoToNotify);


                //second auto re-assignment
                SetEscalationFieldValues(rbImplementReassign2SLA, txtReassign2TimeLimit,
                    lbReassign2Notify, CurrentSLA.SecondAutoRouteThreshold,
                    (int)CurrentSLA.SecondAutoRouteWhoToNotify);

                // warning for second reassignment
                SetEscalationFieldValues(rbEnableReassign2Warning, txtReassign2WarningInterval,
                    lbReassign2WarningNotify, CurrentSLA.SecondAutoRouteWarningInterval,
                    (int)CurrentSLA.SecondAutoRouteWarningWhoToNotify);


                //third auto re-assignment
                SetEscalationFieldValues(rbImplementReassign3SLA, txtReassign3TimeLimit,
                    lbReassign3Notify, CurrentSLA.ThirdAutoRouteThreshold,
                    (int)CurrentSLA.ThirdAutoRouteWhoToNotify);

                // warning for third reassignment
                SetEscalationFieldValues(rbEnableReassign3Warning, txtReassign3WarningInterval,
                    lbReassign3WarningNotify, CurrentSLA.ThirdAutoRouteWarningInterval,
                    (int)CurrentSLA.ThirdAutoRouteWarningWhoToNotify);

                //fourth auto re-assignment
                SetEscalationFieldValues(rbImplementReassign4SLA, txtReassign4TimeLimit,
                    lbReassign4Notify, CurrentSLA.FourthAutoRouteThreshold,
                    (int)CurrentSLA.FourthAutoRouteWhoToNotify);

                // warning for fourth reassignment
                SetEscalationFieldValues(rbEnableReassign4Warning, txtReassign4WarningInterval,
                    lbReassign4WarningNotify, CurrentSLA.FourthAutoRouteWarningInterval,
                    (int)CurrentSLA.FourthAutoRouteWarningWhoToNotify);



                //
                // Priority Escalation
                //

                //priority 1
                SetEscalationFieldValues(rbImplementPriority1SLA, txtPriority1TimeLimit,
                   lbPriority1Notify, CurrentSLA.LowPriorityThreshold,
                   (int)CurrentSLA.LowPriorityWhoToNotify);

                // warning for priority 1
                SetEscalationFieldValues(rbEnablePriority1Warning, txtPriority1WarningInterval,
                    lbPriority1WarningNotify, CurrentSLA.LowPriorityWarningInterval,
                    (int)CurrentSLA.LowPriorityWarningWhoToNotify);

                //priority 2
                SetEscalationFieldValues(rbImplementPriority2SLA, txtPriority2TimeLimit,
                   lbPriority2Notify, CurrentSLA.MediumPriorityThreshold,
                   (int)CurrentSLA.MediumPriorityWhoToNotify);

                // warning for priority 2
                SetEscalationFieldValues(rbEnablePriority2Warning, txtPriority2WarningInterval,
                    lbPriority2WarningNotify, CurrentSLA.MediumPriorityWarningInterval,
                    (int)CurrentSLA.MediumPriorityWarningWhoToNotify);

                //priority 3
                SetEscalationFieldValues(rbImplementPriority3SLA, txtPriority3TimeLimit,
                   lbPriority3Notify, CurrentSLA.HighPriorityThreshold,
                   (int)CurrentSLA.HighPriorityWhoToNotify);

                // warning for priority 3
                SetEscalationFieldValues(rbEnablePriority3Warning, txtPriority3WarningInterval,
                    lbPriority3WarningNotify, CurrentSLA.HighPriorityWarningInterval,
                    (int)CurrentSLA.HighPriorityWarningWhoToNotify);

                //priority 4
                SetEscalationFieldValues(rbImplementPriority4SLA, txtPriority4TimeLimit,
                   lbPriority4Notify, CurrentSLA.EmergencyPriorityThreshold,
                   (int)CurrentSLA.EmergencyPriorityWhoToNotify);

                // warning for priority 4
                SetEscalationFieldValues(rbEnablePriority4Warning, txtPriority4WarningInterval,
                    lbPriority4WarningNotify, CurrentSLA.EmergencyPriorityWarningInterval,
                    (int)CurrentSLA.EmergencyPriorityWarningWhoToNotify);

                // The maximum escalation count for incidents is shown as plain text with ToString.
                // It is not routed through SetEscalationFieldValues like the other thresholds.
                txtMaxStamps.Text = CurrentSLA.EmergencyPriorityMaxEscalaions.ToString();

                //
                // Change Re-Assignment
                //
                
                //Change first auto re-assignment
                SetEscalationFieldValues(rbImplementChangeReassign1SLA, txtChangeReassign1TimeLimit,
                    lbChangeReassign1Notify, CurrentSLA.ChangeFirstAutoRouteThreshold,
                    (int)CurrentSLA.ChangeFirstAutoRouteWhoToNotify);

                // warning for first reassignment
                SetEscalationFieldValues(rbEnableChangeReassign1Warning, txtChangeReassign1WarningInterval,
                    lbChangeReassign1WarningNotify, CurrentSLA.ChangeFirstAutoRouteWarningInterval,
                    (int)CurrentSLA.ChangeFirstAutoRouteWarningWhoToNotify);


                //Changesecond auto re-assignment
                SetEscalationFieldValues(rbImplementChangeReassign2SLA, txtChangeReassign2TimeLimit,
                    lbChangeReassign2Notify, CurrentSLA.ChangeSecondAutoRouteThreshold,
                    (int)CurrentSLA.ChangeSecondAutoRouteWhoToNotify);

                // warning for second reassignment
                SetEscalationFieldValues(rbEnableChangeReassign2Warning, txtChangeReassign2WarningInterval,
                    lbChangeReassign2WarningNotify, CurrentSLA.ChangeSecondAutoRouteWarningInterval,
                    (int)CurrentSLA.ChangeSecondAutoRouteWarningWhoToNotify);


                //Changethird auto re-assignment
                SetEscalationFieldValues(rbImplementChangeReassign3SLA, txtChangeReassign3TimeLimit,
                    lbChangeReassign3Notify, CurrentSLA.ChangeThirdAutoRouteThreshold,
                    (int)CurrentSLA.ChangeThirdAutoRouteWhoToNotify);

                // warning for third reassignment
                SetEscalationFieldValues(rbEnableChangeReassign3Warning, txtChangeReassign3WarningInterval,
                    lbChangeReassign3WarningNotify, CurrentSLA.ChangeThirdAutoRouteWarningInterval,
                    (int)CurrentSLA.ChangeThirdAutoRouteWarningWhoToNotify);

                //Changefourth auto re-assignment
                SetEscalationFieldValues(rbImplementChangeReassign4SLA, txtChangeReassign4TimeLimit,
                    lbChangeReassign4Notify, CurrentSLA.ChangeFourthAutoRouteThreshold,
                    (int)CurrentSLA.ChangeFourthAutoRouteWhoToNotify);

                // warning for fourth reassignment
                SetEscalationFieldValues(rbEnableChangeReassign4Warning, txtChangeReassign4WarningInterval,
                    lbChangeReassign4WarningNotify, CurrentSLA.ChangeFourthAutoRouteWarningInterval,
                    (int)CurrentSLA.ChangeFourthAutoRouteWarningWhoToNotify);



                //
                // Change Priority Escalation
                //

                //Change priority 1
                SetEscalationFieldValues(rbImplementChangePriority1SLA, txtChangePriority1TimeLimit,
                   lbChangePriority1Notify, CurrentSLA.ChangeLowPriorityThreshold,
                   (int)CurrentSLA.ChangeLowPriorityWhoToNotify);

                // warning for change priority 1
                SetEscalationFieldValues(rbEnableChangePriority1Warning, txtChangePriority1WarningInterval,
                    lbChangePriority1WarningNotify, CurrentSLA.ChangeLowPriorityWarningInterval,
                    (int)CurrentSLA.ChangeLowPriorityWarningWhoToNotify);

                //Change priority 2
                SetEscalationFieldValues(rbImplementChangePriority2SLA, txtChangePriority2TimeLimit,
                   lbChangePriority2Notify, CurrentSLA.ChangeMediumPriorityThreshold,
                   (int)CurrentSLA.ChangeMediumPriorityWhoToNotify);

                // warning for change priority 2
                SetEscalationFieldValues(rbEnableChangePriority2Warning, txtChangePriority2WarningInterval,
                    lbChangePriority2WarningNotify, CurrentSLA.ChangeMediumPriorityWarningInterval,
                    (int)CurrentSLA.ChangeMediumPriorityWarningWhoToNotify);

                //Change priority 3
                SetEscalationFieldValues(rbImplementChangePriority3SLA, txtChangePriority3TimeLimit,
                   lbChangePriority3Notify, CurrentSLA.ChangeHighPriorityThreshold,
                   (int)CurrentSLA.ChangeHighPriorityWhoToNotify);

                // warning for change priority 3
                SetEscalationFieldValues(rbEnableChangePriority3Warning, txtChangePriority3WarningInterval,
                    lbChangePriority3WarningNotify, CurrentSLA.ChangeHighPriorityWarningInterval,
                    (int)CurrentSLA.ChangeHighPriorityWarningWhoToNotify);

                //Change priority 4
                SetEscalationFieldValues(rbImplementChangePriority4SLA, txtChangePriority4TimeLimit,
                   lbChangePriority4Notify, CurrentSLA.ChangeEmergencyPriorityThreshold,
                   (int)CurrentSLA.ChangeEmergencyPriorityWhoToNotify);

                // warning for change priority 4
                SetEscalationFieldValues(rbEnableChangePriority4Warning, txtChangePriority4WarningInterval,
                    lbChangePriority4WarningNotify, CurrentSLA.ChangeEmergencyPriorityWarningInterval,
                    (int)CurrentSLA.ChangeEmergencyPriorityWarningWhoToNotify);

                // The maximum escalation count for changes is written as text in the same way as
                // the incident value above.
                txtChangeMaxStamps.Text = CurrentSLA.ChangeEmergencyPriorityMaxEscalaions.ToString();

                //
                // Incident Closed
                //                               

                SetSelectedNotifRecipients(lbIncidentClosedNotify, (int)CurrentSLA.IncidentClosureWhoToNotify);

                // Radio index 0 means the resolution is included in the customer closure email,
                // and index 1 means it is left out.
                if (CurrentSLA.IncludeResolutionInClosureNotification)
                    rbIncludeResInCustCloseEmail.SelectedIndex = 0;
                else
                    rbIncludeResInCustCloseEmail.SelectedIndex = 1;
                    
                // time limit and warnings
                SetEscalationFieldValues(rbImplementCloseSLA, txtCloseTimeLimit,
                    lbCloseNotify, CurrentSLA.ClosureExceededThreshold,
                    (int)CurrentSLA.ClosureExceededWhoToNotify);

                // The closure warning uses the same helper pattern as every other group: a radio
                // list, an interval textbox, a recipient list, the stored interval and the stored
                // who-to-notify value cast to int.
                SetEscalationFieldValues(rbEnableCloseWarning, txtCloseWarningInterval,
                   lbCloseWarningNotify, CurrentSLA.ClosureWarningInterval,
                   (int)CurrentSLA.ClosureWarningWhoToNotify);

                //
                // Acknowledgement
                //

                SetSelectedNotifRecipients(lbIncidentAcknowledgmentNotify, (int)CurrentSLA.AcknowledgmentWhoToNotify);

                // time limit and warnings
                SetEscalationFieldValues(rbImplementAcknowledgmentSLA, txtAcknowledgmentTimeLimit,
                    lbAcknowledgmentNotify, CurrentSLA.AcknowledgmentExceededThreshold,
                    (int)CurrentSLA.AcknowledgmentExceededWhoToNotify);

                // The acknowledgement warning is the last control to be filled. The method returns
                // nothing; its only effect is the control state set above.
                SetEscalationFieldValues(rbEnableAcknowledgmentWarning, txtAcknowledgmentWarningInterval,
                   lbAcknowledgmentWarningNotify, CurrentSLA.AcknowledgmentWarningInterval,
                   (int)CurrentSLA.AcknowledgmentWarningWhoToNotify);
            }
        }

    }
}

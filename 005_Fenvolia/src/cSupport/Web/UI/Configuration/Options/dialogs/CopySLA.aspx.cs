/*
 * Code-behind for a dialog page that copies an existing SLA under a new name. On the first request
 * it fills a dropdown with the name and identifier of every SLA. On a postback from the save
 * button, ASP.NET runs validation before the button's click event. The custom validator's handler
 * therefore sets isDuplicate first, and btnSave_ServerClick reads it. When the name is free,
 * SaveCopiedSLA loads the chosen SLA, copies its settings and blocked dates onto a new entity, and
 * saves it. On success, a script closes the dialog and reloads the window that opened it.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs
{
    public partial class CopySLA : LicensedPageBase
    {
        /// <summary>
        /// Per-request flag that carries the custom validator's result to the save handler. The
        /// page instance is recreated on every request, so it starts false each time. If the
        /// validator does not run, the copy goes ahead.
        /// </summary>
        private bool isDuplicate = false;

        /// <summary>
        /// Page Load
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event arguments</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The dropdown is bound only on the first request. Rebinding on a postback would
            // rebuild the items and lose the selection posted back by the user.
            if (!this.IsPostBack)
            {
                // Populate the list of existing SLAs
                var slaLoad = new ServiceLevelAgreementLoadSpan(false);
                // Only the Name field is switched on in this span, since the dropdown needs just
                // names and identifiers. The copy step instead uses a span built with true.
                slaLoad.Name.Load = true;
                dllExistingSLAList.DataSource = ServiceLevelAgreementCollectionService.Get(slaLoad);
                dllExistingSLAList.DataTextField = "Name";
                // The text shows the SLA name, while the value holds its Identifier.
                // btnSave_ServerClick converts that value to an int and passes it here as
                // idSLAToCopyFrom.
                dllExistingSLAList.DataValueField = "Identifier";
                dllExistingSLAList.DataBind();
            }
        }
        /// <summary>
        /// Copies an SLA with all settings
        /// </summary>
        /// <param name="idSLAToCopyFrom">the identifier of the SLA to copy</param>
        /// <param name="newName">the name of the new SLA</param>
        /// <returns>true if saved, false if an SLA with that name already exists.</returns>
        /// <exception cref="ArgumentException">when <paramref name="idSLAToCopyFrom" /> is zero or negative (invalid identifier).</exception>
        bool SaveCopiedSLA(int idSLAToCopyFrom, string newName)
        {
            // Rejects ids below 1 before anything is loaded; for example, 0 or -3 throws. This
            // exception is not the type caught below, so it propagates out of the click handler.
            if (idSLAToCopyFrom < 1)
            {
                throw new ArgumentException("Existing SLA ID is invalid.", "sla.ID");
            }
            // Get new SLA's source
            ServiceLevelAgreement sourceSLA = ServiceLevelAgreementService.Get(idSLAToCopyFrom, new Entities.LoadSpans.ServiceLevelAgreementLoadSpan(true));

            // Only DuplicateEntryException is caught. Anything thrown while loading the source
            // above, or by other failures in Save, propagates to the caller.
            try
            {
                ServiceLevelAgreementLoadSpan loadSpan = new ServiceLevelAgreementLoadSpan(true);
                // The new entity is constructed with identifier 0 rather than the source's
                // identifier. Only the fields assigned below come from the source.
                ServiceLevelAgreement newSLA = new ServiceLevelAgreement(0, loadSpan);
                // The entered text is used exactly as typed, with no trimming. The validator
                // compares the same untrimmed text, so "Gold " and "Gold" count as different
                // names.
                newSLA.Name = newName;
                // A copy is never the default SLA
                newSLA.IsDefault = false;
                // Copy properties over
                newSLA.AcknowledgmentExceededThreshold = sourceSLA.AcknowledgmentExceededThreshold;
                // Each line is a plain property-to-property copy. Any SLA property not assigned in
                // this block keeps the value the new entity was constructed with. A setting added
                // to the entity must be added here as well, or copies will not carry it.
                newSLA.AcknowledgmentExceededWhoToNotify = sourceSLA.AcknowledgmentExceededWhoToNotify;
                newSLA.AcknowledgmentWarningInterval = sourceSLA.AcknowledgmentWarningInterval;
                newSLA.AcknowledgmentWarningWhoToNotify = sourceSLA.AcknowledgmentWarningWhoToNotify;
                newSLA.AcknowledgmentWhoToNotify = sourceSLA.AcknowledgmentWhoToNotify;
                newSLA.ApprovalCycleEntityCheckDefault = sourceSLA.ApprovalCycleEntityCheckDefault;
                newSLA.ApprovalCycleToRunFirst = sourceSLA.ApprovalCycleToRunFirst;
                newSLA.ApprovalCycleToRunLast = sourceSLA.ApprovalCycleToRunLast;
                newSLA.ApprovalEntityToCheckFirst = sourceSLA.ApprovalEntityToCheckFirst;
                newSLA.ApprovalEntityToCheckSecond = sourceSLA.ApprovalEntityToCheckSecond;
                newSLA.ApprovalEntityToCheckThird = sourceSLA.ApprovalEntityToCheckThird;
                newSLA.ApprovalRequired = sourceSLA.ApprovalRequired;
                newSLA.ChangeApprovalCycleEntityCheckDefault = sourceSLA.ChangeApprovalCycleEntityCheckDefault;
                newSLA.ChangeApprovalCycleToRunFirst = sourceSLA.ChangeApprovalCycleToRunFirst;
                newSLA.ChangeApprovalCycleToRunLast = sourceSLA.ChangeApprovalCycleToRunLast;
                newSLA.ChangeApprovalEntityToCheckFirst = sourceSLA.ChangeApprovalEntityToCheckFirst;
                newSLA.ChangeApprovalEntityToCheckSecond = sourceSLA.ChangeApprovalEntityToCheckSecond;
                newSLA.ChangeApprovalEntityToCheckThird = sourceSLA.ChangeApprovalEntityToCheckThird;
                newSLA.ChangeApprovalRequired = sourceSLA.ChangeApprovalRequired;
                newSLA.ChangeClosedWhoToNotify = sourceSLA.ChangeClosedWhoToNotify;
                newSLA.ChangeCreationWhoToNotify = sourceSLA.ChangeCreationWhoToNotify;
                newSLA.ChangeCustomerCreationWhoToNotify = sourceSLA.ChangeCustomerCreationWhoToNotify;
                newSLA.ChangeEmergencyPriorityMaxEscalaions = sourceSLA.ChangeEmergencyPriorityMaxEscalaions;
                newSLA.ChangeEmergencyPriorityThreshold = sourceSLA.ChangeEmergencyPriorityThreshold;
                newSLA.ChangeEmergencyPriorityWarningInterval = sourceSLA.ChangeEmergencyPriorityWarningInterval;
                newSLA.ChangeEmergencyPriorityWarningWhoToNotify = sourceSLA.ChangeEmergencyPriorityWarningWhoToNotify;
                newSLA.ChangeEmergencyPriorityWhoToNotify = sourceSLA.ChangeEmergencyPriorityWhoToNotify;
                newSLA.ChangeFirstAutoRouteThreshold = sourceSLA.ChangeFirstAutoRouteThreshold;
                newSLA.ChangeFirstAutoRouteWarningInterval = sourceSLA.ChangeFirstAutoRouteWarningInterval;
                newSLA.ChangeFirstAutoRouteWarningWhoToNotify = sourceSLA.ChangeFirstAutoRouteWarningWhoToNotify;
                newSLA.ChangeFirstAutoRouteWhoToNotify = sourceSLA.ChangeFirstAutoRouteWhoToNotify;
                newSLA.ChangeFourthAutoRouteThreshold = sourceSLA.ChangeFourthAutoRouteThreshold;
                newSLA.ChangeFourthAutoRouteWarningInterval = sourceSLA.ChangeFourthAutoRouteWarningInterval;
                newSLA.ChangeFourthAutoRouteWarningWhoToNotify = sourceSLA.ChangeFourthAutoRouteWarningWhoToNotify;
                newSLA.ChangeFourthAutoRouteWhoToNotify = sourceSLA.ChangeFourthAutoRouteWhoToNotify;
                newSLA.ChangeHighPriorityThreshold = sourceSLA.ChangeHighPriorityThreshold;
                newSLA.ChangeHighPriorityWarningInterval = sourceSLA.ChangeHighPriorityWarningInterval;
                newSLA.ChangeHighPriorityWarningWhoToNotify = sourceSLA.ChangeHighPriorityWarningWhoToNotify;
                newSLA.ChangeHighPriorityWhoToNotify = sourceSLA.ChangeHighPriorityWhoToNotify;
                newSLA.ChangeLowPriorityThreshold = sourceSLA.ChangeLowPriorityThreshold;
                newSLA.ChangeLowPriorityWarningInterval = sourceSLA.ChangeLowPriorityWarningInterval;
                newSLA.ChangeLowPriorityWarningWhoToNotify = sourceSLA.ChangeLowPriorityWarningWhoToNotify;
                newSLA.ChangeLowPriorityWhoToNotify = sourceSLA.ChangeLowPriorityWhoToNotify;
                newSLA.ChangeMediumPriorityThreshold = sourceSLA.ChangeMediumPriorityThreshold;
                newSLA.ChangeMediumPriorityWarningInterval = sourceSLA.ChangeMediumPriorityWarningInterval;
                newSLA.ChangeMediumPriorityWarningWhoToNotify = sourceSLA.ChangeMediumPriorityWarningWhoToNotify;
                newSLA.ChangeMediumPriorityWhoToNotify = sourceSLA.ChangeMediumPriorityWhoToNotify;
                newSLA.ChangeReassignmentWhoToNotify = sourceSLA.ChangeReassignmentWhoToNotify;
                newSLA.ChangeSecondAutoRouteThreshold = sourceSLA.ChangeSecondAutoRouteThreshold;
                newSLA.ChangeSecondAutoRouteWarningInterval = sourceSLA.ChangeSecondAutoRouteWarningInterval;
                newSLA.ChangeSecondAutoRouteWarningWhoToNotify = sourceSLA.ChangeSecondAutoRouteWarningWhoToNotify;
                newSLA.ChangeSecondAutoRouteWhoToNotify = sourceSLA.ChangeSecondAutoRouteWhoToNotify;
                newSLA.ChangeThirdAutoRouteThreshold = sourceSLA.ChangeThirdAutoRouteThreshold;
                newSLA.ChangeThirdAutoRouteWarningInterval = sourceSLA.ChangeThirdAutoRouteWarningInterval;
                newSLA.ChangeThirdAutoRouteWarningWhoToNotify = sourceSLA.ChangeThirdAutoRouteWarningWhoToNotify;
                newSLA.ChangeThirdAutoRouteWhoToNotify = sourceSLA.ChangeThirdAutoRouteWhoToNotify;
                newSLA.ChangeWorkHistoryAddWhoToNotify = sourceSLA.ChangeWorkHistoryAddWhoToNotify;
                newSLA.ClosureExceededThreshold = sourceSLA.ClosureExceededThreshold;
                newSLA.ClosureExceededWhoToNotify = sourceSLA.ClosureExceededWhoToNotify;
                newSLA.ClosureWarningInterval = sourceSLA.ClosureWarningInterval;
                newSLA.ClosureWarningWhoToNotify = sourceSLA.ClosureWarningWhoToNotify;
                newSLA.ConvertedWarningWhoToNotify = sourceSLA.ConvertedWarningWhoToNotify;
                newSLA.ConvertedWhoToNotify = sourceSLA.ConvertedWhoToNotify;
                newSLA.CustomerHistoryAddWhoToNotify = sourceSLA.CustomerHistoryAddWhoToNotify;
                newSLA.DaysOpen = sourceSLA.DaysOpen;
                newSLA.DesktopIncidentCreateWhoToNotify = sourceSLA.DesktopIncidentCreateWhoToNotify;
                newSLA.DueDateWarningInterval = sourceSLA.DueDateWarningInterval;
                newSLA.DueWarningWhoToNotify = sourceSLA.DueWarningWhoToNotify;
                newSLA.DueWhoToNotify = sourceSLA.DueWhoToNotify;
                newSLA.EmailIncidentCreateWhoToNotify = sourceSLA.EmailIncidentCreateWhoToNotify;
                newSLA.EmergencyPriorityMaxEscalaions = sourceSLA.EmergencyPriorityMaxEscalaions;
                newSLA.EmergencyPriorityThreshold = sourceSLA.EmergencyPriorityThreshold;
                newSLA.EmergencyPriorityWarningInterval = sourceSLA.EmergencyPriorityWarningInterval;
                newSLA.EmergencyPriorityWarningWhoToNotify = sourceSLA.EmergencyPriorityWarningWhoToNotify;
                newSLA.EmergencyPriorityWhoToNotify = sourceSLA.EmergencyPriorityWhoToNotify;
                // EscalationType and, further down, RouteMethod are copied directly, so the copy
                // escalates and routes the same way as the source.
                newSLA.EscalationType = sourceSLA.EscalationType;
                newSLA.EudIncidentCreateWhoToNotify = sourceSLA.EudIncidentCreateWhoToNotify;
                newSLA.FirstAutoRouteThreshold = sourceSLA.FirstAutoRouteThreshold;
                newSLA.FirstAutoRouteWarningInterval = sourceSLA.FirstAutoRouteWarningInterval;
                newSLA.FirstAutoRouteWarningWhoToNotify = sourceSLA.FirstAutoRouteWarningWhoToNotify;
                newSLA.FirstAutoRouteWhoToNotify = sourceSLA.FirstAutoRouteWhoToNotify;
                newSLA.FourthAutoRouteThreshold = sourceSLA.FourthAutoRouteThreshold;
                newSLA.FourthAutoRouteWarningInterval = sourceSLA.FourthAutoRouteWarningInterval;
                newSLA.FourthAutoRouteWarningWhoToNotify = sourceSLA.FourthAutoRouteWarningWhoToNotify;
                newSLA.FourthAutoRouteWhoToNotify = sourceSLA.FourthAutoRouteWhoToNotify;
                // Working hours are copied as an end/start pair for each of the seven days. The
                // pairs appear in the block's alphabetical order rather than calendar order.
                newSLA.FridayEndTime = sourceSLA.FridayEndTime;
                newSLA.FridayStartTime = sourceSLA.FridayStartTime;
                newSLA.HighPriorityThreshold = sourceSLA.HighPriorityThreshold;
                newSLA.HighPriorityWarningInterval = sourceSLA.HighPriorityWarningInterval;
                newSLA.HighPriorityWarningWhoToNotify = sourceSLA.HighPriorityWarningWhoToNotify;
                newSLA.HighPriorityWhoToNotify = sourceSLA.HighPriorityWhoToNotify;
                newSLA.IncidentClosureWhoToNotify = sourceSLA.IncidentClosureWhoToNotify;
                newSLA.IncidentReopenWhoToNotify = sourceSLA.IncidentReopenWhoToNotify;
                newSLA.IncidentRouteWhoToNotify = sourceSLA.IncidentRouteWhoToNotify;
                newSLA.IncludeResolutionInClosureNotification = sourceSLA.IncludeResolutionInClosureNotification;
                newSLA.LowPriorityThreshold = sourceSLA.LowPriorityThreshold;
                newSLA.LowPriorityWarningInterval = sourceSLA.LowPriorityWarningInterval;
                newSLA.LowPriorityWarningWhoToNotify = sourceSLA.LowPriorityWarningWhoToNotify;
                newSLA.LowPriorityWhoToNotify = sourceSLA.LowPriorityWhoToNotify;
                newSLA.MediumPriorityThreshold = sourceSLA.MediumPriorityThreshold;
                newSLA.MediumPriorityWarningInterval = sourceSLA.MediumPriorityWarningInterval;
                newSLA.MediumPriorityWarningWhoToNotify = sourceSLA.MediumPriorityWarningWhoToNotify;
                newSLA.MediumPriorityWhoToNotify = sourceSLA.MediumPriorityWhoToNotify;
                newSLA.MondayEndTime = sourceSLA.MondayEndTime;
                newSLA.MondayStartTime = sourceSLA.MondayStartTime;
                newSLA.PendingAssignmentWhoToNotify = sourceSLA.PendingAssignmentWhoToNotify;
                newSLA.ResultsRecordedWhoToNotify = sourceSLA.ResultsRecordedWhoToNotify;
                newSLA.ReviewDateWarningInterval = sourceSLA.ReviewDateWarningInterval;
                newSLA.ReviewWarningWhoToNotify = sourceSLA.ReviewWarningWhoToNotify;
                newSLA.ReviewWhoToNotify = sourceSLA.ReviewWhoToNotify;
                newSLA.RouteMethod = sourceSLA.RouteMethod;
                newSLA.SaturdayEndTime = sourceSLA.SaturdayEndTime;
                newSLA.SaturdayStartTime = sourceSLA.SaturdayStartTime;
                newSLA.ScheduledImplementationDateWarningInterval = sourceSLA.ScheduledImplementationDateWarningInterval;
                newSLA.ScheduledImplementationWarningWhoToNotify = sourceSLA.ScheduledImplementationWarningWhoToNotify;
                newSLA.ScheduledImplementationWhoToNotify = sourceSLA.ScheduledImplementationWhoToNotify;
                newSLA.SecondAutoRouteThreshold = sourceSLA.SecondAutoRouteThreshold;
                newSLA.SecondAutoRouteWarningInterval = sourceSLA.SecondAutoRouteWarningInterval;
                newSLA.SecondAutoRouteWarningWhoToNotify = sourceSLA.SecondAutoRouteWarningWhoToNotify;
                newSLA.SecondAutoRouteWhoToNotify = sourceSLA.SecondAutoRouteWhoToNotify;
                newSLA.SundayEndTime = sourceSLA.SundayEndTime;
                newSLA.SundayStartTime = sourceSLA.SundayStartTime;
                newSLA.ThirdAutoRouteThreshold = sourceSLA.ThirdAutoRouteThreshold;
                newSLA.ThirdAutoRouteWarningInterval = sourceSLA.ThirdAutoRouteWarningInterval;
                newSLA.ThirdAutoRouteWarningWhoToNotify = sourceSLA.ThirdAutoRouteWarningWhoToNotify;
                newSLA.ThirdAutoRouteWhoToNotify = sourceSLA.ThirdAutoRouteWhoToNotify;
                newSLA.ThursdayEndTime = sourceSLA.ThursdayEndTime;
                newSLA.ThursdayStartTime = sourceSLA.ThursdayStartTime;
                newSLA.TuesdayEndTime = sourceSLA.TuesdayEndTime;
                newSLA.TuesdayStartTime = sourceSLA.TuesdayStartTime;
                newSLA.WednesdayEndTime = sourceSLA.WednesdayEndTime;
                newSLA.WednesdayStartTime = sourceSLA.WednesdayStartTime;

                // Blocked dates are handed to Save as a separate list rather than through a
                // property of the new entity. A source with no blocked dates yields an empty list.
                List<DateTime> blockedDates = new List<DateTime>();
                foreach (DateTime blockedDate in sourceSLA.BlockedDates)
                {
                    blockedDates.Add(blockedDate);
                }
                
                //save new one
                ServiceLevelAgreementService.Save(newSLA, blockedDates);
            }
            catch (DuplicateEntryException)
            {
                // Covers a name that clashed when saved, even though it got past the validator's
                // check. No message is registered here, so the dialog simply stays open.
                return false;   //nothing more to be done here.
            }

            // Reached only when Save returned without throwing.
            return true;
        }

        /// <summary>
        /// Runs after validation in the same postback, so isDuplicate already holds this request's
        /// result. Only that flag gates the copy here.
        /// </summary>
        protected void btnSave_ServerClick(object sender, EventArgs e)
        {
            if (!isDuplicate)
            {
                string newName = this.txtNewSLA.Text;
                // SelectedValue is the Identifier string bound in Page_Load; for example, "12"
                // becomes 12. An empty string would make Convert.ToInt32 throw a FormatException.
                int oldId = Convert.ToInt32(this.dllExistingSLAList.SelectedValue);
                bool saved = this.SaveCopiedSLA(oldId, newName);

                // When the copy returns false, no script is registered and the page re-renders
                // with the dialog still open.
                if (saved)
                {
                    //copy complete - close page and refresh parent
                    this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "SaveAndCloseWindow", "<script language=\"JavaScript\">self.close(); if (window.opener && !window.opener.closed) { window.opener.location.reload(); } </script>");
                }
            }
        }

        /// <summary>
        /// Checks the entered name against every existing SLA name. It leaves args.IsValid
        /// unchanged and reports the result only through isDuplicate and the alert script.
        /// </summary>
        protected void slaValidator_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // Reset first, so the flag reflects only the comparison made in this request.
            isDuplicate = false;
            ServiceLevelAgreementLoadSpan loadSpan = new ServiceLevelAgreementLoadSpan(false);
            loadSpan.Name.Load = true;
            // All SLAs are fetched again on each validation, with only their names loaded. This
            // means SLAs created since the dropdown was filled are also checked.
            ServiceLevelAgreementCollection allSLAs = ServiceLevelAgreementCollectionService.Get(loadSpan);
                        
            // An empty name skips the comparison, leaving isDuplicate false. Emptiness is left to
            // the separate required-field validator declared on the page.
            if (!String.IsNullOrEmpty(this.txtNewSLA.Text))
            {
                foreach (ServiceLevelAgreement sla in allSLAs)
                {
                    // String equality in C# is ordinal and case-sensitive, so "Gold" matches
                    // "Gold" but not "gold" or "Gold ".
                    if (sla.Name == this.txtNewSLA.Text)
                    {
                        isDuplicate = true;
                        // Breaking on the first match keeps the flag true. Because of the break,
                        // the else branch can only ever reset it for names that come before a
                        // match.
                        break;
                    }
                    else
                    {
                        isDuplicate = false;
                    }   
                }
            }

            if (isDuplicate)
            {
                // RegisterStartupScript emits the alert so it runs once the re-rendered page
                // loads. The save handler skips the copy for this name, so the dialog stays open
                // for a new entry.
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "DuplicateSLAName", "<script language=\"JavaScript\">alert(unescape('The new SLA name already exists. Enter a unique name.'))</script>");
            }
        }
    }
}

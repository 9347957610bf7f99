/*
 * Checks the SLA settings held in CurrentSLA, together with the selections on several radio-button
 * lists, check boxes and drop-down lists of the page. Each failed check appends one line of text
 * to a shared StringBuilder, so every problem is gathered in one pass instead of stopping at the
 * first. Which set of timed tiers gets checked depends on CurrentSLA.EscalationType: 1 checks the
 * incident and change reassignment tiers, 2 checks the incident and change priority tiers, and any
 * other value checks neither. The scheduled implementation, review, due, closure, acknowledgment
 * and approval-cycle checks run whatever the type. If any text was gathered, it is shown in a
 * browser alert and the method returns false; otherwise it returns true.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities.Generated;
using System.Text;
using Fenvolia.cSupport.Web.UI;

#region Context

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.SLAManagement
{
	public partial class ServiceLevelAgreementPage : Fenvolia.cSupport.Web.UI.LicensedPageBase
	{
        #region Validation

		/// <summary>
		/// Reads both CurrentSLA and the current state of the page's controls, so it has to run
		/// after CurrentSLA has been filled and while the control selections still reflect what the
		/// user chose. It returns true only when not one check appended text. It never throws for a
		/// failed rule; failures become alert text.
		/// </summary>
		private bool ValidateData()
		{
			// Collects every error line in the order the checks run. The same builder is later
			// tested for length to decide the result, so an appended empty string has no effect on
			// the outcome.
			StringBuilder message = new StringBuilder();

			// A DaysOpen of zero fails this check; any non-zero value passes, whatever its size.
			if (CurrentSLA.DaysOpen == 0)
			{
				message.AppendFormat("At least one day must be selected.{0}", Environment.NewLine);
			}

			// The enum is cast to int and matched against the literals 1 and 2. A value matching
			// neither case falls through the switch with no tier checks and no error, so an SLA of
			// another type skips straight to the checks after the switch.
			switch ((int)CurrentSLA.EscalationType)
			{
                // The reassignment branch repeats the same three rules for eight tiers: four
                // incident tiers followed by four change tiers. Each tier has its own threshold,
                // warning interval, recipient field and pair of radio-button lists, and the tier
                // name passed as {0} is what the user sees in the message.
                case 1:
                    // Rule one: if the first item of the "implement" radio list is selected, the
                    // tier's time limit must be non-zero. For example, implementing this tier with
                    // FirstAutoRouteThreshold = 0 adds one line naming First Incident
                    // Reassignment.
                    if (rbImplementReassign1SLA.Items[0].Selected && CurrentSLA.FirstAutoRouteThreshold == 0)
                    {
                        message.AppendFormat("In order to implement the {0} SLA, an SLA time limit greater than zero must be specified.{1}",
                            "First Incident Reassignment", Environment.NewLine);
                    }

                    // Rule two is only tested when a time limit exists and the first item of the
                    // warning radio list is selected. With a zero threshold this block is skipped
                    // even if warnings are switched on, because rule one already covers that case
                    // when the tier is implemented.
                    if (CurrentSLA.FirstAutoRouteThreshold != 0 && rbEnableReassign1Warning.Items[0].Selected)
                    {
                        // The warning interval must lie strictly between zero and the threshold.
                        // Worked example: threshold 60 with interval 45 passes; interval 60 fails
                        // because of the >= test; interval 0 fails. Both failures produce the same
                        // single message.
                        if (CurrentSLA.FirstAutoRouteWarningInterval == 0 || CurrentSLA.FirstAutoRouteWarningInterval >= CurrentSLA.FirstAutoRouteThreshold)
                        {
                            message.AppendFormat("In order to enable the {0} warning notification, the warning interval must be greater than zero and less than the {0} SLA time limit.{1}",
                                 "First Incident Reassignment", Environment.NewLine);
                        }
                    }

                    // Rule three depends only on the stored interval, not on either radio list. A
                    // leftover positive interval with no recipients (WhoToNotify == 0) therefore
                    // fails even when the warning option is not selected, and an interval of zero
                    // never triggers this message.
                    if (CurrentSLA.FirstAutoRouteWarningInterval > 0 && CurrentSLA.FirstAutoRouteWarningWhoToNotify == 0)
                    {
                        message.AppendFormat("{0} warning notification recipient(s) must be selected when {0} warning notifications are enabled.{1}",
                            "First Incident Reassignment", Environment.NewLine);
                    }

                    // The second incident tier applies the same three rules to the Second* fields
                    // and the rb*Reassign2* lists.
                    if (rbImplementReassign2SLA.Items[0].Selected && CurrentSLA.SecondAutoRouteThreshold == 0)
                    {
                        message.AppendFormat("In order to implement the {0} SLA, an SLA time limit greater than zero must be specified.{1}",
                            "Second Incident Reassignment", Environment.NewLine);
                    }

                    // Same between-zero-and-threshold test as the first tier, e.g. threshold 30
                    // with interval 30 fails and interval 10 passes.
                    if (CurrentSLA.SecondAutoRouteThreshold != 0 && rbEnableReassign2Warning.Items[0].Selected)
                    {
                        if (CurrentSLA.SecondAutoRouteWarningInterval == 0 || CurrentSLA.SecondAutoRouteWarningInterval >= CurrentSLA.SecondAutoRouteThreshold)
                        {
                            message.AppendFormat("In order to enable the {0} warning notification, the warning interval must be greater than zero and less than the {0} SLA time limit.{1}",
                                 "Second Incident Reassignment", Environment.NewLine);
                        }
                    }

                    if (CurrentSLA.SecondAutoRouteWarningInterval > 0 && CurrentSLA.SecondAutoRouteWarningWhoToNotify == 0)
                    {
                        message.AppendFormat("{0} warning notification recipient(s) must be selected when {0} warning notifications are enabled.{1}",
                            "Second Incident Reassignment", Environment.NewLine);
                    }

                    // The third incident tier applies the same rules to the Third* fields.
                    if (rbImplementReassign3SLA.Items[0].Selected && CurrentSLA.ThirdAutoRouteThreshold == 0)
                    {
                        message.AppendFormat("In order to implement the {0} SLA, an SLA time limit greater than zero must be specified.{1}",
                            "Third Incident Reassignment", Environment.NewLine);
                    }

                    if (CurrentSLA.ThirdAutoRouteThreshold != 0 && rbEnableReassign3Warning.Items[0].Selected)
                    {
                        if (CurrentSLA.ThirdAutoRouteWarningInterval == 0 || CurrentSLA.ThirdAutoRouteWarningInterval >= CurrentSLA.ThirdAutoRouteThreshold)
                        {
                            message.AppendFormat("In order to enable the {0} warning notification, the warning interval must be greater than zero and less than the {0} SLA time limit.{1}",
                                 "Third Incident Reassignment", Environment.NewLine);
                        }
                    }

                    if (CurrentSLA.ThirdAutoRouteWarningInterval > 0 && CurrentSLA.ThirdAutoRouteWarningWhoToNotify == 0)
                    {
                        message.AppendFormat("{0} warning notification recipient(s) must be selected when {0} warning notifications are enabled.{1}",
                            "Third Incident Reassignment", Environment.NewLine);
                    }

                    // The fourth incident tier applies the same rules to the Fourth* fields and
                    // closes the incident part of this branch.
                    if (rbImplementReassign4SLA.Items[0].Selected && CurrentSLA.FourthAutoRouteThreshold == 0)
                    {
                        message.AppendFormat("In order to implement the {0} SLA, an SLA time limit greater than zero must be specified.{1}",
                            "Fourth Incident Reassignment", Environment.NewLine);
                    }

                    if (CurrentSLA.FourthAutoRouteThreshold != 0 && rbEnableReassign4Warning.Items[0].Selected)
                    {
                        if (CurrentSLA.FourthAutoRouteWarningInterval == 0 || CurrentSLA.FourthAutoRouteWarningInterval >= CurrentSLA.FourthAutoRouteThreshold)
                        {
                            message.AppendFormat("In order to enable the {0} warning notification, the warning interval must be greater than zero and less than the {0} SLA time limit.{1}",
                                 "Fourth Incident Reassignment", Environment.NewLine);
                        }
                    }

                    if (CurrentSLA.FourthAutoRouteWarningInterval > 0 && CurrentSLA.FourthAutoRouteWarningWhoToNotify == 0)
                    {
                        message.AppendFormat("{0} warning notification recipient(s) must be selected when {0} warning notifications are enabled.{1}",
                            "Fourth Incident Reassignment", Environment.NewLine);
                    }

                    // The change reassignment tiers start here. They use the Change-prefixed
                    // fields and the rb*ChangeReassign* lists, while the message text names the
                    // change tier.
                    if (rbImplementChangeReassign1SLA.Items[0].Selected && CurrentSLA.ChangeFirstAutoRouteThreshold == 0)
                    {
                        message.AppendFormat("In order to implement the {0} SLA, an SLA time limit greater than zero must be specified.{1}",
                            "First Change Reassignment", Environment.NewLine);
                    }

                    if (CurrentSLA.ChangeFirstAutoRouteThreshold != 0 && rbEnableChangeReassign1Warning.Items[0].Selected)
                    {
                        if (CurrentSLA.ChangeFirstAutoRouteWarningInterval == 0 || CurrentSLA.ChangeFirstAutoRouteWarningInterval >= CurrentSLA.ChangeFirstAutoRouteThreshold)
                        {
                            message.AppendFormat("In order to enable the {0} warning notification, the warning interval must be greater than zero and less than the {0} SLA time limit.{1}",
                                 "First Change Reassignment", Environment.NewLine);
                        }
                    }

                    if (CurrentSLA.ChangeFirstAutoRouteWarningInterval > 0 && CurrentSLA.ChangeFirstAutoRouteWarningWhoToNotify == 0)
                    {
                        message.AppendFormat("{0} warning notification recipient(s) must be selected when {0} warning notifications are enabled.{1}",
                            "First Change Reassignment", Environment.NewLine);
                    }

                    // The second change tier applies the same three rules to the ChangeSecond*
                    // fields.
                    if (rbImplementChangeReassign2SLA.Items[0].Selected && CurrentSLA.ChangeSecondAutoRouteThreshold == 0)
                    {
                        message.AppendFormat("In order to implement the {0} SLA, an SLA time limit greater than zero must be specified.{1}",
                            "Second Change Reassignment", Environment.NewLine);
                    }

                    if (CurrentSLA.ChangeSecondAutoRouteThreshold != 0 && rbEnableChangeReassign2Warning.Items[0].Selected)
                    {
                        if (CurrentSLA.ChangeSecondAutoRouteWarningInterval == 0 || CurrentSLA.ChangeSecondAutoRouteWarningInterval >= CurrentSLA.ChangeSecondAutoRouteThreshold)
                        {
                            message.AppendFormat("In order to enable the {0} warning notification, the warning interval must be greater than zero and less than the {0} SLA time limit.{1}",
                                 "Second Change Reassignment", Environment.NewLine);
                        }
                    }

                    if (CurrentSLA.ChangeSecondAutoRouteWarningInterval > 0 && CurrentSLA.ChangeSecondAutoRouteWarningWhoToNotify == 0)
                    {
                        message.AppendFormat("{0} warning notification recipient(s) must be selected when {0} warning notifications are enabled.{1}",
                            "Second Change Reassignment", Environment.NewLine);
                    }

                    // The third change tier applies the same three rules to the ChangeThird*
                    // fields.
                    if (rbImplementChangeReassign3SLA.Items[0].Selected && CurrentSLA.ChangeThirdAutoRouteThreshold == 0)
                    {
                        message.AppendFormat("In order to implement the {0} SLA, an SLA time limit greater than zero must be specified.{1}",
                            "Third Change Reassignment", Environment.NewLine);
                    }

                    if (CurrentSLA.ChangeThirdAutoRouteThreshold != 0 && rbEnableChangeReassign3Warning.Items[0].Selected)
                    {
                        if (CurrentSLA.ChangeThirdAutoRouteWarningInterval == 0 || CurrentSLA.ChangeThirdAutoRouteWarningInterval >= CurrentSLA.ChangeThirdAutoRouteThreshold)
                        {
                            message.AppendFormat("In order to enable the {0} warning notification, the warning interval must be greater than zero and less than the {0} SLA time limit.{1}",
                                 "Third Change Reassignment", Environment.NewLine);
                        }
                    }

                    if (CurrentSLA.ChangeThirdAutoRouteWarningInterval > 0 && CurrentSLA.ChangeThirdAutoRouteWarningWhoToNotify == 0)
                    {
                        message.AppendFormat("{0} warning notification recipient(s) must be selected when {0} warning notifications are enabled.{1}",
                            "Third Change Reassignment", Environment.NewLine);
                    }

                    // The fourth change tier applies the same three rules to the ChangeFourth*
                    // fields and is the last one checked for type 1.
                    if (rbImplementChangeReassign4SLA.Items[0].Selected && CurrentSLA.ChangeFourthAutoRouteThreshold == 0)
                    {
                        message.AppendFormat("In order to implement the {0} SLA, an SLA time limit greater than zero must be specified.{1}",
                            "Fourth Change Reassignment", Environment.NewLine);
                    }

                    if (CurrentSLA.ChangeFourthAutoRouteThreshold != 0 && rbEnableChangeReassign4Warning.Items[0].Selected)
                    {
                        if (CurrentSLA.ChangeFourthAutoRouteWarningInterval == 0 || CurrentSLA.ChangeFourthAutoRouteWarningInterval >= CurrentSLA.ChangeFourthAutoRouteThreshold)
                        {
                            message.AppendFormat("In order to enable the {0} warning notification, the warning interval must be greater than zero and less than the {0} SLA time limit.{1}",
                                 "Fourth Change Reassignment", Environment.NewLine);
                        }
                    }

                    if (CurrentSLA.ChangeFourthAutoRouteWarningInterval > 0 && CurrentSLA.ChangeFourthAutoRouteWarningWhoToNotify == 0)
                    {
                        message.AppendFormat("{0} warning notification recipient(s) must be selected when {0} warning notifications are enabled.{1}",
                            "Fourth Change Reassignment", Environment.NewLine);
                    }

                    // Ends type 1, so none of the priority-tier checks below run for it.
                    break;
				// The priority branch uses the same three rules, but keyed by priority level: Low,
				// Medium, High and Emergency for incidents, then the same four for changes. Radio
				// lists numbered 1 to 4 map to these levels in that order.
				case 2:
                    // Rule one for the Low level: if the first item of rbImplementPriority1SLA is
                    // selected, LowPriorityThreshold must be non-zero.
                    if (rbImplementPriority1SLA.Items[0].Selected && CurrentSLA.LowPriorityThreshold == 0)
                    {
                        message.AppendFormat("In order to implement the {0} SLA, an SLA time limit greater than zero must be specified.{1}",
                            "Incident Low Priority", Environment.NewLine);
                    }

                    // The warning interval is checked only when a Low time limit exists and the
                    // first item of the warning list is selected.
                    if (CurrentSLA.LowPriorityThreshold != 0 && rbEnablePriority1Warning.Items[0].Selected)
                    {
                        // Example: LowPriorityThreshold 120 with LowPriorityWarningInterval 90
                        // passes; 0 or anything from 120 upward adds the message.
                        if (CurrentSLA.LowPriorityWarningInterval == 0 || CurrentSLA.LowPriorityWarningInterval >= CurrentSLA.LowPriorityThreshold)
                        {
                            message.AppendFormat("In order to enable the {0} warning notification, the warning interval must be greater than zero and less than the {0} SLA time limit.{1}",
                                 "Incident Low Priority", Environment.NewLine);
                        }
                    }

                    // As in the reassignment branch, any positive interval needs recipients,
                    // whether or not the warning option is selected.
                    if (CurrentSLA.LowPriorityWarningInterval > 0 && CurrentSLA.LowPriorityWarningWhoToNotify == 0)
                    {
                        message.AppendFormat("{0} warning notification recipient(s) must be selected when {0} warning notifications are enabled.{1}",
                            "Incident Low Priority", Environment.NewLine);
                    }

                    // The Medium level uses the same rules with the Medium* fields and the
                    // Priority2 lists.
                    if (rbImplementPriority2SLA.Items[0].Selected && CurrentSLA.MediumPriorityThreshold == 0)
                    {
                        message.AppendFormat("In order to implement the {0} SLA, an SLA time limit greater than zero must be specified.{1}",
                            "Incident Medium Priority", Environment.NewLine);
                    }

                    if (CurrentSLA.MediumPriorityThreshold != 0 && rbEnablePriority2Warning.Items[0].Selected)
                    {
                        if (CurrentSLA.MediumPriorityWarningInterval == 0 || CurrentSLA.MediumPriorityWarningInterval >= CurrentSLA.MediumPriorityThreshold)
                        {
                            message.AppendFormat("In order to enable the {0} warning notification, the warning interval must be greater than zero and less than the {0} SLA time limit.{1}",
                                 "Incident Medium Priority", Environment.NewLine);
                        }
                    }

                    if (CurrentSLA.MediumPriorityWarningInterval > 0 && CurrentSLA.MediumPriorityWarningWhoToNotify == 0)
                    {
                        message.AppendFormat("{0} warning notification recipient(s) must be selected when {0} warning notifications are enabled.{1}",
                            "Incident Medium Priority", Environment.NewLine);
                    }

                    // The High level uses the same rules with the High* fields and the Priority3
                    // lists.
                    if (rbImplementPriority3SLA.Items[0].Selected && CurrentSLA.HighPriorityThreshold == 0)
                    {
                        message.AppendFormat("In order to implement the {0} SLA, an SLA time limit greater than zero must be specified.{1}",
                            "Incident High Priority", Environment.NewLine);
                    }

                    if (CurrentSLA.HighPriorityThreshold != 0 && rbEnablePriority3Warning.Items[0].Selected)
                    {
                        if (CurrentSLA.HighPriorityWarningInterval == 0 || CurrentSLA.HighPriorityWarningInterval >= CurrentSLA.HighPriorityThreshold)
                        {
                            message.AppendFormat("In order to enable the {0} warning notification, the warning interval must be greater than zero and less than the {0} SLA time limit.{1}",
                                 "Incident High Priority", Environment.NewLine);
                        }
                    }

                    if (CurrentSLA.HighPriorityWarningInterval > 0 && CurrentSLA.HighPriorityWarningWhoToNotify == 0)
                    {
                        message.AppendFormat("{0} warning notification recipient(s) must be selected when {0} warning notifications are enabled.{1}",
                            "Incident High Priority", Environment.NewLine);
                    }

                    // The Emergency level uses the same rules with the Emergency* fields and the
                    // Priority4 lists.
                    if (rbImplementPriority4SLA.Items[0].Selected && CurrentSLA.EmergencyPriorityThreshold == 0)
                    {
                        message.AppendFormat("In order to implement the {0} SLA, an SLA time limit greater than zero must be specified.{1}",
                            "Incident Emergency Priority", Environment.NewLine);
                    }

                    if (CurrentSLA.EmergencyPriorityThreshold != 0 && rbEnablePriority4Warning.Items[0].Selected)
                    {
                        if (CurrentSLA.EmergencyPriorityWarningInterval == 0 || CurrentSLA.EmergencyPriorityWarningInterval >= CurrentSLA.EmergencyPriorityThreshold)
                        {
                            message.AppendFormat("In order to enable the {0} warning notification, the warning interval must be greater than zero and less than the {0} SLA time limit.{1}",
                                 "Incident Emergency Priority", Environment.NewLine);
                        }
                    }

                    if (CurrentSLA.EmergencyPriorityWarningInterval > 0 && CurrentSLA.EmergencyPriorityWarningWhoToNotify == 0)
                    {
                        message.AppendFormat("{0} warning notification recipient(s) must be selected when {0} warning notifications are enabled.{1}",
                            "Incident Emergency Priority", Environment.NewLine);
                    }

                    // The change priority levels start here. They use the
                    // ChangeLow/Medium/High/Emergency fields and the rb*ChangePriority* lists.
                    if (rbImplementChangePriority1SLA.Items[0].Selected && CurrentSLA.ChangeLowPriorityThreshold == 0)
                    {
                        message.AppendFormat("In order to implement the {0} SLA, an SLA time limit greater than zero must be specified.{1}",
                            "Change Low Priority", Environment.NewLine);
                    }

                    if (CurrentSLA.ChangeLowPriorityThreshold != 0 && rbEnableChangePriority1Warning.Items[0].Selected)
                    {
                        if (CurrentSLA.ChangeLowPriorityWarningInterval == 0 || CurrentSLA.ChangeLowPriorityWarningInterval >= CurrentSLA.ChangeLowPriorityThreshold)
                        {
                            message.AppendFormat("In order to enable the {0} warning notification, the warning interval must be greater than zero and less than the {0} SLA time limit.{1}",
                                 "Change Low Priority", Environment.NewLine);
                        }
                    }

                    if (CurrentSLA.ChangeLowPriorityWarningInterval > 0 && CurrentSLA.ChangeLowPriorityWarningWhoToNotify == 0)
                    {
                        message.AppendFormat("{0} warning notification recipient(s) must be selected when {0} warning notifications are enabled.{1}",
                            "Change Low Priority", Environment.NewLine);
                    }

                    if (rbImplementChangePriority2SLA.Items[0].Selected && CurrentSLA.ChangeMediumPriorityThreshold == 0)
                    {
                        message.AppendFormat("In order to implement the {0} SLA, an SLA time limit greater than zero must be specified.{1}",
                            "Change Medium Priority", Environment.NewLine);
                    }

                    if (CurrentSLA.ChangeMediumPriorityThreshold != 0 && rbEnableChangePriority2Warning.Items[0].Selected)
                    {
                        if (CurrentSLA.ChangeMediumPriorityWarningInterval == 0 || CurrentSLA.ChangeMediumPriorityWarningInterval >= CurrentSLA.ChangeMediumPriorityThreshold)
                        {
                            message.AppendFormat("In order to enable the {0} warning notification, the warning interval must be greater than zero and less than the {0} SLA time limit.{1}",
                                 "Change Medium Priority", Environment.NewLine);
                        }
                    }

                    if (CurrentSLA.ChangeMediumPriorityWarningInterval > 0 && CurrentSLA.ChangeMediumPriorityWarningWhoToNotify == 0)
                    {
                        message.AppendFormat("{0} warning notification recipient(s) must be selected when {0} warning notifications are enabled.{1}",
                            "Change Medium Priority", Environment.NewLine);
                    }

                    if (rbImplementChangePriority3SLA.Items[0].Selected && CurrentSLA.ChangeHighPriorityThreshold == 0)
                    {
                        message.AppendFormat("In order to implement the {0} SLA, an SLA time limit greater than zero must be specified.{1}",
                            "Change High Priority", Environment.NewLine);
                    }

                    if (CurrentSLA.ChangeHighPriorityThreshold != 0 && rbEnableChangePriority3Warning.Items[0].Selected)
                    {
                        if (CurrentSLA.ChangeHighPriorityWarningInterval == 0 || CurrentSLA.ChangeHighPriorityWarningInterval >= CurrentSLA.ChangeHighPriorityThreshold)
                        {
                            message.AppendFormat("In order to enable the {0} warning notification, the warning interval must be greater than zero and less than the {0} SLA time limit.{1}",
                                 "Change High Priority", Environment.NewLine);
                        }
                    }

                    if (CurrentSLA.ChangeHighPriorityWarningInterval > 0 && CurrentSLA.ChangeHighPriorityWarningWhoToNotify == 0)
                    {
                        message.AppendFormat("{0} warning notification recipient(s) must be selected when {0} warning notifications are enabled.{1}",
                            "Change High Priority", Environment.NewLine);
                    }

                    // The Emergency change level is the last tier checked for type 2.
                    if (rbImplementChangePriority4SLA.Items[0].Selected && CurrentSLA.ChangeEmergencyPriorityThreshold == 0)
                    {
                        message.AppendFormat("In order to implement the {0} SLA, an SLA time limit greater than zero must be specified.{1}",
                            "Change Emergency Priority", Environment.NewLine);
                    }

                    if (CurrentSLA.ChangeEmergencyPriorityThreshold != 0 && rbEnableChangePriority4Warning.Items[0].Selected)
                    {
                        if (CurrentSLA.ChangeEmergencyPriorityWarningInterval == 0 || CurrentSLA.ChangeEmergencyPriorityWarningInterval >= CurrentSLA.ChangeEmergencyPriorityThreshold)
                        {
                            message.AppendFormat("In order to enable the {0} warning notification, the warning interval must be greater than zero and less than the {0} SLA time limit.{1}",
                                 "Change Emergency Priority", Environment.NewLine);
                        }
                    }

                    if (CurrentSLA.ChangeEmergencyPriorityWarningInterval > 0 && CurrentSLA.ChangeEmergencyPriorityWarningWhoToNotify == 0)
                    {
                        message.AppendFormat("{0} warning notification recipient(s) must be selected when {0} warning notifications are enabled.{1}",
                            "Change Emergency Priority", Environment.NewLine);
                    }

					// Ends type 2. From here on the checks apply to every escalation type.
					break;
			}

			// Each of these three calls passes an interval, a recipient value, the display name
			// and two format strings to ValidateChangeWarnings and appends whatever it returns.
			// Unlike the tier checks, the format strings given here only ask for an interval
			// greater than zero and mention no upper limit, since these warnings are passed no
			// threshold.
			message.Append(ValidateChangeWarnings(CurrentSLA.ScheduledImplementationDateWarningInterval, CurrentSLA.ScheduledImplementationWarningWhoToNotify, 
                "Scheduled Implementation", "In order to enable the {0} warning notification, the warning interval must be greater than zero.{1}",
                "{0} warning notification recipient(s) must be selected when {0} warning notifications are enabled.{1}"));

			// This call works the same way for the review warning, using the review interval and
			// recipient fields.
			message.Append(ValidateChangeWarnings(CurrentSLA.ReviewDateWarningInterval, CurrentSLA.ReviewWarningWhoToNotify,
                "Review", "In order to enable the {0} warning notification, the warning interval must be greater than zero.{1}",
                "{0} warning notification recipient(s) must be selected when {0} warning notifications are enabled.{1}"));

            // This call works the same way for the due warning. These three results are appended
            // in a fixed order, so their lines appear after any tier messages.
            message.Append(ValidateChangeWarnings(CurrentSLA.DueDateWarningInterval, CurrentSLA.DueWarningWhoToNotify,
                "Due", "In order to enable the {0} warning notification, the warning interval must be greater than zero.{1}",
                "{0} warning notification recipient(s) must be selected when {0} warning notifications are enabled.{1}"));
            
            // Closure uses the same "implement needs a non-zero time limit" rule as the tiers,
            // driven by the first item of rbImplementCloseSLA.
            if (rbImplementCloseSLA.Items[0].Selected && CurrentSLA.ClosureExceededThreshold == 0)
            {
                message.AppendFormat("In order to implement the {0} SLA, an SLA time limit greater than zero must be specified.{1}",
                    "Incident Closure", Environment.NewLine);
            }

            // The closure warning interval must be above zero and below ClosureExceededThreshold.
            // Example: threshold 480 with interval 480 fails, and 240 passes. The check is skipped
            // while the threshold is zero.
            if (CurrentSLA.ClosureExceededThreshold != 0 && rbEnableCloseWarning.Items[0].Selected)
            {
                if (CurrentSLA.ClosureWarningInterval == 0 || CurrentSLA.ClosureWarningInterval >= CurrentSLA.ClosureExceededThreshold)
                {
                    message.AppendFormat("In order to enable the {0} warning notification, the warning interval must be greater than zero and less than the {0} SLA time limit.{1}",
                         "Incident Closure", Environment.NewLine);
                }
            }

            // Here the recipient requirement follows the warning radio list, not the stored
            // interval. So closure needs recipients whenever its warning option is selected, even
            // with a zero interval, and a stale interval with the option off raises nothing.
            if (rbEnableCloseWarning.Items[0].Selected && CurrentSLA.ClosureWarningWhoToNotify == 0)
            {
                message.AppendFormat("{0} warning notification recipient(s) must be selected when {0} warning notifications are enabled.{1}", 
                    "Incident Closure", Environment.NewLine);
            }

            // The acknowledgment time limit must be non-zero when the first item of
            // rbImplementAcknowledgmentSLA is selected.
            if (rbImplementAcknowledgmentSLA.Items[0].Selected && CurrentSLA.AcknowledgmentExceededThreshold == 0)
            {
                message.AppendFormat("In order to implement the {0} SLA, an SLA time limit greater than zero must be specified.{1}",
                    "Assignment Acknowledgment", Environment.NewLine);
            }

            // This applies the same strict range as closure: 0 < AcknowledgmentWarningInterval <
            // AcknowledgmentExceededThreshold.
            if (CurrentSLA.AcknowledgmentExceededThreshold != 0 && rbEnableAcknowledgmentWarning.Items[0].Selected)
            {
                if (CurrentSLA.AcknowledgmentWarningInterval == 0 || CurrentSLA.AcknowledgmentWarningInterval >= CurrentSLA.AcknowledgmentExceededThreshold)
                {
                    // This message uses its own wording, naming the Repeat Notification Every and
                    // SLA Time Limit fields. The same name is passed twice because the format uses
                    // {0} and {1} for it and {2} for the line break.
                    message.AppendFormat("In order to enable the {0} notification, the value in the Repeat Notification Every field must be greater than zero and less than the value in the {1} SLA Time Limit field.{2}",
                        "Assignment Acknowledgment", "Assignment Acknowledgment", Environment.NewLine);
                }
            }

            // As with closure, recipients are required whenever the acknowledgment warning option
            // is selected, based on the radio list rather than the interval.
            if (rbEnableAcknowledgmentWarning.Items[0].Selected && CurrentSLA.AcknowledgmentWarningWhoToNotify == 0)
            {
                message.AppendFormat("Recipient(s) must be selected in order to enable the {0} notification.{1}",
                    "Assignment Acknowledgment", Environment.NewLine);
            }
            
            // The incident approval check fails only when all of these hold at once: approvals are
            // enabled in SysConfig.Incident.Approvals, the incident Require Approvals box is
            // ticked, and all three cycle drop-downs are still at index 0. Choosing any non-first
            // entry in any one of them satisfies it.
            if (SysConfig.Incident.Approvals.Enabled && uxCheckBox_IncidentRequireApprovals.Checked && uxDropDownList_FirstApprovalCycleToRun.SelectedIndex == 0 &&
                uxDropDownList_FirstConfiguredApprovalCycleToRun.SelectedIndex == 0 && uxDropDownList_LastApprovalCycleToRun.SelectedIndex == 0)
            {
                // The format string holds a literal CR LF in the middle of the text, so this
                // message takes two lines in the alert.
                message.AppendFormat("At least one approval cycle option must be selected on\r\nthe {0} Approvals tab if {0} Require Approval is selected on the Basics tab.{1}",
                    "Incident", Environment.NewLine);
            }

            // The change approval check works the same way with the change check box and the
            // change cycle drop-downs, and its gate is also SysConfig.Incident.Approvals.Enabled.
            if (SysConfig.Incident.Approvals.Enabled && uxCheckBox_ChangeRequireApprovals.Checked && uxDropDownList_FirstChangeApprovalCycleToRun.SelectedIndex == 0 &&
                uxDropDownList_FirstConfiguredChangeApprovalCycleToRun.SelectedIndex == 0 && uxDropDownList_LastChangeApprovalCycleToRun.SelectedIndex == 0)
            {
                message.AppendFormat("At least one approval cycle option must be selected on\r\nthe {0} Approvals tab if {0} Require Approval is selected on the Basics tab.{1}",
                    "Change", Environment.NewLine);
            }

            // Any text at all means at least one check failed. Because every message ends with a
            // line break, the builder holds one problem per line.
            if (message.Length > 0)
            {
                // Each Environment.NewLine is replaced with the two-character escape \r\n, so the
                // JavaScript string literal stays on one source line and still breaks lines inside
                // the alert. The "ValidationMessage" key with the page type identifies this
                // startup script for the page, and true makes ScriptManager wrap the text in
                // script tags.
                ScriptManager.RegisterStartupScript(Page, Page.GetType(), "ValidationMessage", string.Format("alert('{0}');", message.ToString().Replace(Environment.NewLine, "\\r\\n")), true);
                // The alert is only registered here and shows when the response reaches the
                // browser. Returning false tells the caller that validation failed.
                return false;
            }

            // This point is reached only when no check appended text, so no alert script is
            // registered.
            return true;
		}

        #endregion
    }
}

#endregion

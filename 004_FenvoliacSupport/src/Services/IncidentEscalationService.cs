/*
 * Runs one pass over all active incidents and applies each incident's service level agreement.
 * Closure deadlines come first. Priority raising or automatic reassignment follows, chosen by the
 * SLA's escalation type, and acknowledgment deadlines come last. For each incident the current
 * time is converted to the time zone of the assignee's support center, or to the local zone, and
 * nothing is evaluated unless that time falls inside the SLA's business hours. Each check measures
 * business-hours minutes from a start date. A warning goes out once the remaining time falls
 * within a warning interval. On a breach the code notifies, updates the incident and writes audit
 * history inside a transaction. Failures are reported per incident through the
 * IncidentProcessError event, and the loop moves on to the next incident.
 */
using System;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Utilities;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.Globalization;
using SupportRepresentative = Fenvolia.cSupport.Entities.SupportRepresentative;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Service for processing incident escalations
	/// </summary>
	public class IncidentEscalationService
	{
		/// <summary>
		/// Collects the messages of notification failures for the incident being processed.
		/// ProcessIncidents replaces it before each incident and raises the error event if it holds
		/// any text once that incident is done.
		/// </summary>
		private StringBuilder innerErrorMessage;
        /// <summary>
        /// The getter creates the buffer on first use, so the send helpers can append without a
        /// null check even before ProcessIncidents has assigned one.
        /// </summary>
        private StringBuilder InnerErrorMessage
        {
            get
            {
                if (this.innerErrorMessage == null)
                {
                    this.innerErrorMessage = new StringBuilder();
                }

                return this.innerErrorMessage;
            }

            set
            {
                this.innerErrorMessage = value;
            }
        }

        /// <summary>
        /// Event that is raised when an error when processing an incident.
        /// </summary>
        public event IncidentEscalationErrorHandler IncidentProcessError;

        /// <summary>
        /// Process active incidents for escalation.
        /// This service will pull in all incidents that are Active and check the routing of the
        /// incident for which the escalation rule will be checked against.  This service only
        /// deals with active incidents.
        /// </summary>
        public void ProcessIncidents()
        {
            // get all incidents that are Active and the related SLA and SLA matrix
            IncidentLoadSpan loadSpan = new IncidentLoadSpan(true);
            // The effective SLA and the current SLA matrix are loaded with all properties, because
            // every check below reads its thresholds, intervals, enabled flags and recipients from
            // the effective SLA.
            loadSpan.EffectiveSla.LoadAllProperties();
            loadSpan.CurrentSlaMatrix.LoadAllProperties();
            loadSpan.CurrentSlaMatrix.EscalationCount.Load = true;
            loadSpan.CurrentSlaMatrix.EffectiveSla.LoadAllProperties();
            // Issue description, resolution and the extra customer list are switched off. None of
            // the escalation steps in this class read them.
            loadSpan.IssueDescription.Load = false;
            loadSpan.IssueResolution.Load = false;
            loadSpan.OtherCustomersToNotify.Load = false;
            // Only the three acknowledgment dates are requested. The acknowledgment guard in the
            // loop and ProcessIncidentAcknowledgments use exactly these.
            loadSpan.CurrentAcknowledgment.RouteDate.Load = true;
            loadSpan.CurrentAcknowledgment.LastWarningSentDate.Load = true;
            loadSpan.CurrentAcknowledgment.AcknowledgmentDate.Load = true;

            // Only incidents in Active status are fetched, so closed or other incidents are never
            // evaluated by this pass.
            IncidentCollection incidents = IncidentCollectionService.Get(loadSpan, IncidentStatusTypes.Active);

            foreach (Incident incident in incidents)
            {
                try
                {
                    // A fresh buffer per incident keeps one incident's notification failures from
                    // being reported against the next.
                    this.InnerErrorMessage = new StringBuilder();
                    DateTime convertedCurDateTime = DateTime.MinValue;
                    WorldTimeZoneInfo timezone = null;

                    // An unassigned incident (Assignee.IsNew), or an assignee with no support
                    // center, leaves timezone null and falls through to the local zone below.
                    if (!incident.Assignee.IsNew)
                    {
                        SupportCenter center = SupportCentersService.GetForSupportRepresentative(incident.Assignee.Identifier);

                        if (center != null)
                        {
                            // convertedCurDateTime is the present moment in the center's zone. The
                            // same zone is passed to every step, so stored dates are converted to
                            // it before elapsed minutes are counted.
                            convertedCurDateTime = WorldTimeZone.Convert(center.TimeZone, DateTime.Now);
                            timezone = center.TimeZone;
                        }
                    }

                    // Still null here means no center was found, so the local zone is used both
                    // for the current time and for the later conversions.
                    if (timezone == null)
                    {
                        convertedCurDateTime = WorldTimeZone.Convert(WorldTimeZone.LocalTimeZone, DateTime.Now);
                        timezone = WorldTimeZone.LocalTimeZone;
                    }

                    // An incident without an effective SLA, or checked outside that SLA's business
                    // hours, is skipped untouched and is simply looked at again on a later run.
                    if (!incident.EffectiveSla.IsNew && ServiceLevelAgreementService.IsDateInsideBusinessHours(convertedCurDateTime, incident.EffectiveSla))
                    {
                        // Closure is checked for every escalation type and before the
                        // type-specific step. A closure breach and a priority or routing change
                        // can therefore both happen in one pass.
                        this.ProcessIncidentClosureEscalation(incident, convertedCurDateTime, timezone);

                        // An SLA escalates either by raising priority or by reassigning, never
                        // both. A value matching no case behaves like None.
                        switch ((int)incident.EffectiveSla.EscalationType)
                        {
                            case EscalationTypes.PriorityEscalation:
                                this.ProcessIncidentPriorityEscalation(incident, convertedCurDateTime, timezone);
                                break;

                            case EscalationTypes.Reassignment:
                                this.ProcessIncidentReassignmentEscalation(incident, convertedCurDateTime, timezone);
                                break;

                            case EscalationTypes.None:
                                break;
                        }

                        // Runs only when the feature is on, an acknowledgment record exists, it is
                        // not yet acknowledged (date still MinValue) and a warning date is set.
                        // After the exceeded path saves LastWarningSentDate as MinValue, this
                        // guard stops further acknowledgment handling for that record.
                        if (SysConfig.Incident.Features.AcknowledgementEnabled &&
                            !incident.CurrentAcknowledgment.IsNew && incident.CurrentAcknowledgment.AcknowledgmentDate == DateTime.MinValue && incident.CurrentAcknowledgment.LastWarningSentDate != DateTime.MinValue)
                        {
                            this.ProcessIncidentAcknowledgments(incident, convertedCurDateTime, timezone);
                        }
                    }

                    // Failures recorded by the send helpers do not abort the steps above. They are
                    // reported here once, after every step for this incident has run.
                    if (this.InnerErrorMessage.Length > 0)
                    {
                        this.OnIncidentProcessingError(new IncidentEscalationErrorEventArgs(incident, new FenvoliaException(this.InnerErrorMessage.ToString())));
                    }
                }
                catch (EntryNotFoundException) // Incidents that no longer exist are skipped.
                {
                }
                catch (Exception ex)
                {
                    // log the error
                    this.OnIncidentProcessingError(new IncidentEscalationErrorEventArgs(incident, ex));
                }
            }
        }

        /// <summary>
        /// Compares business-hours minutes since the acknowledgment was routed with the exceeded
        /// threshold, and minutes since the last warning with the warning interval. Example: with a
        /// threshold of 240, 250 elapsed minutes is a breach. At 200 elapsed minutes, with a
        /// 60-minute interval and the last warning 70 minutes ago, another warning is sent. Because
        /// each warning resets the warning date, acknowledgment warnings repeat every interval
        /// until acknowledgment or breach.
        /// </summary>
        private void ProcessIncidentAcknowledgments(Incident incident, DateTime convertedCurDateTime, WorldTimeZoneInfo timezone)
        {
            if (incident.EffectiveSla.AcknowledgmentExceededEnabled)
            {
                //  we need to convert to current rep time zone.
                DateTime acknowledgmentRouteDate = WorldTimeZone.Convert(timezone, incident.CurrentAcknowledgment.RouteDate);
                DateTime lastAcknowledgmentWarningDate = WorldTimeZone.Convert(timezone, incident.CurrentAcknowledgment.LastWarningSentDate);
                // elapsedMinutes decides the breach and the remaining time shown in a warning.
                // minutesSinceLastWarning only paces repeated warnings.
                int elapsedMinutes = ServiceLevelAgreementService.GetElapsedMinutesDuringBusinessHours(incident.EffectiveSla, acknowledgmentRouteDate, convertedCurDateTime);
                int minutesSinceLastWarning = ServiceLevelAgreementService.GetElapsedMinutesDuringBusinessHours(incident.EffectiveSla, lastAcknowledgmentWarningDate, convertedCurDateTime);

                // check if the incident has any escalation time left.  if not then it is considered missed.
                if (elapsedMinutes >= incident.EffectiveSla.AcknowledgmentExceededThreshold)
                {
                    // State is changed only when SendNotifications returns true: the notice was
                    // sent, was configured for nobody, or failed only for a missing address.
                    // Otherwise nothing is saved and the breach is detected again next run.
                    if (this.SendNotifications(incident, EscalationTypes.AcknowledgmentExceeded))
                    {
                        try
                        {
                            TransactionManager.BeginTransaction();

                            // A new Acknowledgment carrying only the identifier and a MinValue
                            // warning date is saved. This makes the loop guard in ProcessIncidents
                            // skip this acknowledgment afterwards.
                            AcknowledgmentService.Save(new Acknowledgment(incident.CurrentAcknowledgment.Identifier) { LastWarningSentDate = DateTime.MinValue });

                            // A freshly constructed SupportRepresentative is stored as ModifiedBy,
                            // not the assignee or any loaded rep.
                            incident.ModifiedBy = new SupportRepresentative();
                            incident.ModifiedDate = DateTime.Now;
                            incident.EscalationEvent = EscalationEvents.AcknowledgmentExceeded;

                            IncidentService.Save(incident);

                            // update audit history 
                            EscalationServiceHelper.UpdateAuditHistory(incident, EscalationTypes.AcknowledgmentExceeded, 0);
                            TransactionManager.ActiveTransaction.Commit();
                        }
                        catch (Exception ex)
                        {
                            // Rolls back only if a transaction is still open, then rethrows so the
                            // exception reaches the per-incident catch in ProcessIncidents and is
                            // reported through the event.
                            if (TransactionManager.InTransaction)
                            {
                                TransactionManager.ActiveTransaction.Rollback(ex);
                            }

                            throw;
                        }
                    }
                }
                else if (incident.EffectiveSla.AcknowledgmentWarningEnabled && minutesSinceLastWarning >= incident.EffectiveSla.AcknowledgmentWarningInterval)
                {
                    // Remaining business minutes (threshold minus elapsed) are passed to
                    // GetMinutesToEscalation. The minutes it returns are added to now to give the
                    // next escalation date shown in the warning.
                    DateTime nextEscalationTime = convertedCurDateTime.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(convertedCurDateTime, incident.EffectiveSla, (incident.EffectiveSla.AcknowledgmentExceededThreshold - elapsedMinutes)));

                    if (this.SendWarningNotifications(incident,
                        IncidentNotifcationEvent.AcknowledgmentWarningSent,
                        nextEscalationTime,
                        timezone))
                    {
                        // Stamping the warning time restarts the interval count for the next
                        // warning. This save is made outside any transaction.
                        AcknowledgmentService.Save(new Acknowledgment(incident.CurrentAcknowledgment.Identifier) { LastWarningSentDate = DateTime.Now });
                    }
                }
            }
        }

        /// <summary>
        /// Checks business-hours minutes since creation against the closure threshold.
        /// SlaClosureNotificationStatus makes each step happen once: Sent stops all closure
        /// handling for the incident, and WarningSent blocks further warnings but still allows the
        /// breach.
        /// </summary>
        private void ProcessIncidentClosureEscalation(Incident incident, DateTime convertedCurDateTime, WorldTimeZoneInfo timezone)
        {
            if (incident.EffectiveSla.ClosureExceededEnabled && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.Sent)
            {
                //  we need to convert to current rep time zone.
                DateTime wrkdt = WorldTimeZone.Convert(timezone, incident.CreatedDate);
                // Assigned to the incident only in the branch that then saves it.
                EscalationEvents escalationEvents = EscalationEvents.None;

                // check if the incident has any escalation time left.  if not then it is considered missed.
                int elapsedMinutes = ServiceLevelAgreementService.GetElapsedMinutesDuringBusinessHours(incident.EffectiveSla, wrkdt, convertedCurDateTime);

                // Elapsed time counts from CreatedDate, not LastEscalationDate, so priority or
                // routing escalations never reset the closure clock.
                if (elapsedMinutes >= incident.EffectiveSla.ClosureExceededThreshold)
                {
                    if (this.SendNotifications(incident, EscalationTypes.ClosureExceeded))
                    {
                        try
                        {
                            TransactionManager.BeginTransaction();

                            incident.ModifiedBy = new SupportRepresentative();
                            incident.ModifiedDate = DateTime.Now;
                            // Setting Sent within the same transaction as the audit entry makes
                            // the closure breach notify only once.
                            incident.SlaClosureNotificationStatus = IncidentClosureNotificationStatus.Sent;
                            escalationEvents = EscalationEvents.ClosureExceeded;
                            incident.EscalationEvent = escalationEvents;

                            IncidentService.Save(incident);

                            // update audit history 
                            EscalationServiceHelper.UpdateAuditHistory(incident, EscalationTypes.ClosureExceeded, 0);

                            TransactionManager.ActiveTransaction.Commit();
                        }
                        catch (Exception ex)
                        {
                            // Same rollback-and-rethrow pattern as the acknowledgment path.
                            if (TransactionManager.InTransaction)
                            {
                                TransactionManager.ActiveTransaction.Rollback(ex);
                            }

                            throw;
                        }
                    }
                }
                else if (incident.EffectiveSla.ClosureWarningEnabled &&
                         incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.WarningSent)
                {
                    // A warning is due once the remaining minutes drop to the interval or below.
                    // Example: threshold 480, elapsed 430, interval 60 gives 50 remaining, which
                    // is at most 60, so the warning is sent with the next escalation 50 business
                    // minutes ahead.
                    if ((incident.EffectiveSla.ClosureExceededThreshold - elapsedMinutes) <= incident.EffectiveSla.ClosureWarningInterval)
                    {
                        DateTime nextEscalationTime = convertedCurDateTime.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(convertedCurDateTime, incident.EffectiveSla, (incident.EffectiveSla.ClosureExceededThreshold - elapsedMinutes)));

                        if (this.SendWarningNotifications(incident,
                            IncidentNotifcationEvent.ClosureWarningSent,
                            nextEscalationTime,
                            timezone))
                        {
                            incident.ModifiedBy = new SupportRepresentative();
                            incident.ModifiedDate = DateTime.Now;
                            incident.SlaClosureNotificationStatus = IncidentClosureNotificationStatus.WarningSent;
                            // The warning event is the flag combination of WarningSent and
                            // ClosureExceeded, marking a warning about the coming closure breach.
                            escalationEvents = EscalationEvents.WarningSent | EscalationEvents.ClosureExceeded;
                            incident.EscalationEvent = escalationEvents;

                            IncidentService.Save(incident);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Measures business-hours minutes since LastEscalationDate against the threshold for the
        /// current priority. On a breach it raises priority one step. At Emergency it instead
        /// counts repeated misses, up to EmergencyPriorityMaxEscalaions. Without a breach it may
        /// send one warning per stage, guarded by SlaPriorityWarningSent.
        /// </summary>
        private void ProcessIncidentPriorityEscalation(Incident incident, DateTime convertedCurDateTime, WorldTimeZoneInfo timezone)
        {
            //  we need to convert to current rep time zone.
            DateTime wrkdt = WorldTimeZone.Convert(timezone, incident.LastEscalationDate);
            EscalationEvents escalationEvents = EscalationEvents.None;
            bool escalate = false;

            // Stays 0 when the current priority has no matching case or its increment is disabled,
            // and escalate then stays false.
            int elapsedMinutes = 0;
            switch ((int)incident.Priority)
            {
                case IncidentPriority.Low:
                    if (incident.EffectiveSla.LowPriorityIncrementEnabled)
                    {
                        // check if the incident has any escalation time left.  if not then it is considered missed.
                        elapsedMinutes = ServiceLevelAgreementService.GetElapsedMinutesDuringBusinessHours(incident.EffectiveSla, wrkdt, convertedCurDateTime);
                        escalate = elapsedMinutes >= incident.EffectiveSla.LowPriorityThreshold;
                    }

                    break;

                case IncidentPriority.Medium:
                    if (incident.EffectiveSla.MediumPriorityIncrementEnabled)
                    {
                        // check if the incident has any escalation time left.  if not then it is considered missed.
                        elapsedMinutes = ServiceLevelAgreementService.GetElapsedMinutesDuringBusinessHours(incident.EffectiveSla, wrkdt, convertedCurDateTime);
                        escalate = elapsedMinutes >= incident.EffectiveSla.MediumPriorityThreshold;
                    }

                    break;

                case IncidentPriority.High:
                    if (incident.EffectiveSla.HighPriorityIncrementEnabled)
                    {
                        // check if the incident has any escalation time left.  if not then it is considered missed.
                        elapsedMinutes = ServiceLevelAgreementService.GetElapsedMinutesDuringBusinessHours(incident.EffectiveSla, wrkdt, convertedCurDateTime);
                        escalate = elapsedMinutes >= incident.EffectiveSla.HighPriorityThreshold;
                    }

                    break;

                case IncidentPriority.Emergency:
                    // Once MissedEmergencyEscalationsCount reaches the SLA maximum, Emergency is
                    // no longer checked, which ends the repeating emergency cycle.
                    if (incident.EffectiveSla.EmergencyPriorityIncrementEnabled &&
                        incident.MissedEmergencyEscalationsCount < incident.EffectiveSla.EmergencyPriorityMaxEscalaions)
                    {
                        // check if the incident has any escalation time left.  if not then it is considered missed.
                        elapsedMinutes = ServiceLevelAgreementService.GetElapsedMinutesDuringBusinessHours(incident.EffectiveSla, wrkdt, convertedCurDateTime);
                        escalate = elapsedMinutes >= incident.EffectiveSla.EmergencyPriorityThreshold;
                    }

                    break;
            }

            // Example: a Low incident with threshold 120 and 130 elapsed minutes becomes Medium.
            // LastEscalationDate is then set to now, so the Medium threshold counts from this
            // moment.
            if (escalate)
            {
                switch ((int)incident.Priority)
                {
                    case IncidentPriority.Low:
                        incident.Priority = IncidentPriority.Medium;
                        escalationEvents = EscalationEvents.EscalatedFromLowToMedPriority;
                        break;

                    case IncidentPriority.Medium:
                        incident.Priority = IncidentPriority.High;
                        escalationEvents = EscalationEvents.EscalatedFromMedToHighPriority;
                        break;

                    case IncidentPriority.High:
                        incident.Priority = IncidentPriority.Emergency;
                        escalationEvents = EscalationEvents.EscalatedFromHighToEmergency;
                        break;

                    case IncidentPriority.Emergency:
                        // Emergency cannot go higher, so the miss is counted instead. The warning
                        // flag is cleared so a warning can precede the next emergency threshold.
                        incident.MissedEmergencyEscalationsCount++;
                        incident.SlaPriorityWarningSent = false;
                        escalationEvents = EscalationEvents.ReachedMaxEmergencyEscalation;
                        break;
                }

                incident.ModifiedBy = new SupportRepresentative();
                incident.ModifiedDate = DateTime.Now;
                // Counts every priority escalation, including repeated emergency misses.
                incident.MissedEscalationsCount++;
                // Resets the start point that the next elapsed-minutes check measures from.
                incident.LastEscalationDate = incident.ModifiedDate;
                incident.EscalationEvent = escalationEvents;

                try
                {
                    // Save, statistics, audit history and notification share one transaction. An
                    // exception from any of them rolls back and propagates to ProcessIncidents.
                    TransactionManager.BeginTransaction();

                    IncidentService.Save(incident);
                    StatisticsService.UpdateStatistics(incident);

                    // update audit history 
                    EscalationServiceHelper.UpdateAuditHistory(incident, EscalationTypes.PriorityEscalation, 0);

                    // The return value is ignored here. A FenvoliaException from sending is caught
                    // inside SendNotifications and only recorded in InnerErrorMessage, so the
                    // escalation still commits.
                    this.SendNotifications(incident, EscalationTypes.PriorityEscalation);

                    TransactionManager.ActiveTransaction.Commit();
                }
                catch (Exception ex)
                {
                    if (TransactionManager.InTransaction)
                    {
                        TransactionManager.ActiveTransaction.Rollback(ex);
                    }

                    throw;
                }
            }

            else if (!incident.SlaPriorityWarningSent)
            {
                // Uses elapsedMinutes as computed in the first switch for this priority.
                int minutesLeftBeforeEscalation = 0;
                IncidentNotifcationEvent notificationEvent = 0;
                switch ((int)incident.Priority)
                {
                    case IncidentPriority.Low:
                        if (incident.EffectiveSla.LowPriorityWarningEnabled)
                        {
                            minutesLeftBeforeEscalation = incident.EffectiveSla.LowPriorityThreshold - elapsedMinutes;
                            // Example: Low threshold 120, elapsed 100, warning interval 30 leaves
                            // 20 minutes, which is within 30, so LowPriorityWarningSent is chosen.
                            if (minutesLeftBeforeEscalation <= incident.EffectiveSla.LowPriorityWarningInterval)
                            {
                                notificationEvent = IncidentNotifcationEvent.LowPriorityWarningSent;
                                // Each warning event pairs the WarningSent flag with the
                                // escalation that is about to happen.
                                escalationEvents = EscalationEvents.WarningSent | EscalationEvents.EscalatedFromLowToMedPriority;
                            }
                        }

                        break;

                    case IncidentPriority.Medium:
                        if (incident.EffectiveSla.MediumPriorityWarningEnabled)
                        {
                            minutesLeftBeforeEscalation = incident.EffectiveSla.MediumPriorityThreshold - elapsedMinutes;
                            if (minutesLeftBeforeEscalation <= incident.EffectiveSla.MediumPriorityWarningInterval)
                            {
                                notificationEvent = IncidentNotifcationEvent.MedPriorityWarningSent;
                                escalationEvents = EscalationEvents.WarningSent | EscalationEvents.EscalatedFromMedToHighPriority;
                            }
                        }

                        break;

                    case IncidentPriority.High:
                        if (incident.EffectiveSla.HighPriorityWarningEnabled)
                        {
                            minutesLeftBeforeEscalation = incident.EffectiveSla.HighPriorityThreshold - elapsedMinutes;
                            if (minutesLeftBeforeEscalation <= incident.EffectiveSla.HighPriorityWarningInterval)
                            {
                                notificationEvent = IncidentNotifcationEvent.HighPriorityWarningSent;
                                escalationEvents = EscalationEvents.WarningSent | EscalationEvents.EscalatedFromHighToEmergency;
                            }
                        }

                        break;

                    case IncidentPriority.Emergency:
                        if (incident.EffectiveSla.EmergencyPriorityWarningEnabled &&
                            incident.MissedEmergencyEscalationsCount < incident.EffectiveSla.EmergencyPriorityMaxEscalaions)
                        {
                            minutesLeftBeforeEscalation = incident.EffectiveSla.EmergencyPriorityThreshold - elapsedMinutes;
                            if (minutesLeftBeforeEscalation <= incident.EffectiveSla.EmergencyPriorityWarningInterval)
                            {
                                notificationEvent = IncidentNotifcationEvent.EmergencyPriorityWarningSent;
                                escalationEvents = EscalationEvents.WarningSent | EscalationEvents.ReachedMaxEmergencyEscalation;
                            }
                        }

                        break;
                }

                // Zero means no warning is due or enabled for the current priority.
                if ((long)notificationEvent != 0)
                {
                    DateTime nextEscalationTime = convertedCurDateTime.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(convertedCurDateTime, incident.EffectiveSla, minutesLeftBeforeEscalation));

                    if (this.SendWarningNotifications(incident,
                        notificationEvent,
                        nextEscalationTime,
                        timezone))
                    {
                        incident.ModifiedBy = new SupportRepresentative();
                        incident.ModifiedDate = DateTime.Now;
                        // Set only after a successful send, so a failed warning is retried on the
                        // next run. The save is not transactional.
                        incident.SlaPriorityWarningSent = true;
                        incident.EscalationEvent = escalationEvents;

                        IncidentService.Save(incident);
                    }
                }
            }
        }

        /// <summary>
        /// Follows the priority pattern but over AutoRouteLevel. On a breach the incident moves to
        /// the rep the helper picks and the level advances by one, up to RouteLevel4. RouteLevel4
        /// has no case in either switch, so from there the incident is neither reassigned nor
        /// warned again.
        /// </summary>
        private void ProcessIncidentReassignmentEscalation(Incident incident, DateTime convertedCurDateTime, WorldTimeZoneInfo timezone)
        {
            //  we need to convert to current rep time zone.
            DateTime wrkdt = WorldTimeZone.Convert(timezone, incident.LastEscalationDate);
            EscalationEvents escalationEvents = EscalationEvents.None;
            int elapsedMinutes = 0;
            bool escalate = false;

            switch ((int)incident.AutoRouteLevel)
            {
                case IncidentAutoRouteLevel.RouteLevel0:
                    if (incident.EffectiveSla.FirstAutoRouteEnabled)
                    {
                        // check if the incident has any escalation time left.  if not then it is considered missed.
                        elapsedMinutes = ServiceLevelAgreementService.GetElapsedMinutesDuringBusinessHours(incident.EffectiveSla, wrkdt, convertedCurDateTime);
                        escalate = elapsedMinutes >= incident.EffectiveSla.FirstAutoRouteThreshold;
                    }

                    break;

                case IncidentAutoRouteLevel.RouteLevel1:
                    if (incident.EffectiveSla.SecondAutoRouteEnabled)
                    {
                        // check if the incident has any escalation time left.  if not then it is considered missed.
                        elapsedMinutes = ServiceLevelAgreementService.GetElapsedMinutesDuringBusinessHours(incident.EffectiveSla, wrkdt, convertedCurDateTime);
                        escalate = elapsedMinutes >= incident.EffectiveSla.SecondAutoRouteThreshold;
                    }

                    break;

                case IncidentAutoRouteLevel.RouteLevel2:
                    if (incident.EffectiveSla.ThirdAutoRouteEnabled)
                    {
                        // check if the incident has any escalation time left.  if not then it is considered missed.
                        elapsedMinutes = ServiceLevelAgreementService.GetElapsedMinutesDuringBusinessHours(incident.EffectiveSla, wrkdt, convertedCurDateTime);
                        escalate = elapsedMinutes >= incident.EffectiveSla.ThirdAutoRouteThreshold;
                    }

                    break;

                case IncidentAutoRouteLevel.RouteLevel3:
                    if (incident.EffectiveSla.FourthAutoRouteEnabled)
                    {
                        // check if the incident has any escalation time left.  if not then it is considered missed.
                        elapsedMinutes = ServiceLevelAgreementService.GetElapsedMinutesDuringBusinessHours(incident.EffectiveSla, wrkdt, convertedCurDateTime);
                        escalate = elapsedMinutes >= incident.EffectiveSla.FourthAutoRouteThreshold;
                    }

                    break;
            }

            if (escalate)
            {
                bool clearRouteHistory = false;
                // clearRouteHistory is an out value from the helper telling this method to wipe
                // the incident's route history before saving.
                SupportRepresentative newAssignee = EscalationServiceHelper.GetAvalibleRepWithLowestLoad(incident, out clearRouteHistory);

                // When no usable rep comes back, nothing changes and no warning is sent, because
                // the warning branch only runs when escalate is false. The breach is detected
                // again next run.
                if (newAssignee != null && !newAssignee.IsNew)
                {
                    // Only the old assignee's identifier is kept, wrapped in a new
                    // SupportRepresentative.
                    incident.PreviousAssignee = new SupportRepresentative(incident.Assignee.Identifier);
                    incident.Assignee = newAssignee;

                    // if the rep doesnt have security to the assigned group, then default the group to the reps default.
                    if (!newAssignee.Groups.Contains(incident.Group))
                    {
                        incident.Group = newAssignee.DefaultGroup;
                    }

                    // RouteCount counts reassignments. AutoRouteLevel below records which SLA
                    // stage applies next.
                    incident.RouteCount++;
                    switch ((int)incident.AutoRouteLevel)
                    {
                        case IncidentAutoRouteLevel.RouteLevel0:
                            incident.AutoRouteLevel = IncidentAutoRouteLevel.RouteLevel1;
                            escalationEvents = EscalationEvents.AutoRoutedLevel1;
                            break;

                        case IncidentAutoRouteLevel.RouteLevel1:
                            incident.AutoRouteLevel = IncidentAutoRouteLevel.RouteLevel2;
                            escalationEvents = EscalationEvents.AutoRoutedLevel2;
                            break;

                        case IncidentAutoRouteLevel.RouteLevel2:
                            incident.AutoRouteLevel = IncidentAutoRouteLevel.RouteLevel3;
                            escalationEvents = EscalationEvents.AutoRoutedLevel3;
                            break;

                        case IncidentAutoRouteLevel.RouteLevel3:
                            incident.AutoRouteLevel = IncidentAutoRouteLevel.RouteLevel4;
                            escalationEvents = EscalationEvents.AutoRoutedLevel4;
                            break;
                    }

                    incident.ModifiedBy = new SupportRepresentative();
                    incident.ModifiedDate = DateTime.Now;
                    incident.MissedEscalationsCount++;
                    incident.LastEscalationDate = incident.ModifiedDate;
                    // Clearing the flag lets the new level send its own warning.
                    incident.SlaAutoReassignmentWarningSent = false;
                    incident.EscalationEvent = escalationEvents;

                    try
                    {
                        TransactionManager.BeginTransaction();

                        // Clearing the route history happens inside the same transaction, so a
                        // failure later in the block rolls it back with the save.
                        if (clearRouteHistory)
                        {
                            IncidentService.ClearIncidentRouteHistory(incident);
                        }

                        IncidentService.Save(incident);
                        StatisticsService.UpdateStatistics(incident);

                        // update audit history 
                        EscalationServiceHelper.UpdateAuditHistory(incident, EscalationTypes.Reassignment, 0);

                        // As in the priority path, the send result is ignored and the transaction
                        // still commits unless an exception escapes.
                        this.SendNotifications(incident, EscalationTypes.Reassignment);

                        TransactionManager.ActiveTransaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        if (TransactionManager.InTransaction)
                        {
                            TransactionManager.ActiveTransaction.Rollback(ex);
                        }

                        throw;
                    }
                }
            }
            else if (!incident.SlaAutoReassignmentWarningSent)
            {
                int minutesLeftBeforeEscalation = 0;
                IncidentNotifcationEvent notificationEvent = 0;
                switch ((int)incident.AutoRouteLevel)
                {
                    case IncidentAutoRouteLevel.RouteLevel0:
                        if (incident.EffectiveSla.FirstAutoRouteWarningEnabled)
                        {
                            minutesLeftBeforeEscalation = incident.EffectiveSla.FirstAutoRouteThreshold - elapsedMinutes;
                            // Example: level 0 threshold 240, elapsed 200, interval 60 leaves 40
                            // minutes, so RouteWarningLevel0 is sent.
                            if (minutesLeftBeforeEscalation <= incident.EffectiveSla.FirstAutoRouteWarningInterval)
                            {
                                notificationEvent = IncidentNotifcationEvent.RouteWarningLevel0;
                                escalationEvents = EscalationEvents.WarningSent | EscalationEvents.AutoRoutedLevel1;
                            }
                        }

                        break;

                    case IncidentAutoRouteLevel.RouteLevel1:
                        if (incident.EffectiveSla.SecondAutoRouteWarningEnabled)
                        {
                            minutesLeftBeforeEscalation = incident.EffectiveSla.SecondAutoRouteThreshold - elapsedMinutes;
                            if (minutesLeftBeforeEscalation <= incident.EffectiveSla.SecondAutoRouteWarningInterval)
                            {
                                notificationEvent = IncidentNotifcationEvent.RouteWarningLevel1;
                                escalationEvents = EscalationEvents.WarningSent | EscalationEvents.AutoRoutedLevel2;
                            }
                        }

                        break;

                    case IncidentAutoRouteLevel.RouteLevel2:
                        if (incident.EffectiveSla.ThirdAutoRouteWarningEnabled)
                        {
                            minutesLeftBeforeEscalation = incident.EffectiveSla.ThirdAutoRouteThreshold - elapsedMinutes;
                            if (minutesLeftBeforeEscalation <= incident.EffectiveSla.ThirdAutoRouteWarningInterval)
                            {
                                notificationEvent = IncidentNotifcationEvent.RouteWarningLevel2;
                                escalationEvents = EscalationEvents.WarningSent | EscalationEvents.AutoRoutedLevel3;
                            }
                        }

                        break;

                    case IncidentAutoRouteLevel.RouteLevel3:
                        if (incident.EffectiveSla.FourthAutoRouteWarningEnabled)
                        {
                            minutesLeftBeforeEscalation = incident.EffectiveSla.FourthAutoRouteThreshold - elapsedMinutes;
                            if (minutesLeftBeforeEscalation <= incident.EffectiveSla.FourthAutoRouteWarningInterval)
                            {
                                notificationEvent = IncidentNotifcationEvent.RouteWarningLevel3;
                                escalationEvents = EscalationEvents.WarningSent | EscalationEvents.AutoRoutedLevel4;
                            }
                        }

                        break;
                }

                // Zero means no warning is due or enabled for the current route level, including
                // RouteLevel4.
                if ((long)notificationEvent != 0)
                {
                    DateTime nextEscalationTime = convertedCurDateTime.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(convertedCurDateTime, incident.EffectiveSla, minutesLeftBeforeEscalation));

                    if (this.SendWarningNotifications(incident,
                        notificationEvent,
                        nextEscalationTime,
                        timezone))
                    {
                        incident.ModifiedBy = new SupportRepresentative();
                        incident.ModifiedDate = DateTime.Now;
                        // Set only after a successful send, so a failed warning is retried next
                        // run. This save is outside a transaction.
                        incident.SlaAutoReassignmentWarningSent = true;
                        incident.EscalationEvent = escalationEvents;

                        IncidentService.Save(incident);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when this event is configured to notify nobody, when the send succeeds, or
        /// when only the address could not be found. Returns false on any other FenvoliaException
        /// and when no event matches. Callers that check the result then leave the incident state
        /// unchanged, so the breach is retried on the next run. Other exception types propagate to
        /// the per-incident catch.
        /// </summary>
        private bool SendNotifications(Incident incident, EscalationTypes escalationType)
        {
            // Stays zero when no case matches, for example a priority of Low or a route level of
            // 0, and the method then returns false.
            IncidentNotifcationEvent notificationEvent = 0;

            // check if the notification should be sent for the correct event and is enabled.
            switch ((int)escalationType)
            {
                case EscalationTypes.PriorityEscalation:
                    // Called after the priority has already been raised, so the new priority
                    // identifies the threshold that was missed. Medium means the Low threshold was
                    // exceeded, High means Medium, and so on.
                    switch ((int)incident.Priority)
                    {
                        case IncidentPriority.Medium:
                            if (incident.EffectiveSla.LowPriorityWhoToNotify == IncidentNotificationRecipient.None)
                            {
                                return true;
                            }

                            notificationEvent = IncidentNotifcationEvent.LowPriorityExceeded;
                            break;

                        case IncidentPriority.High:
                            if (incident.EffectiveSla.MediumPriorityWhoToNotify == IncidentNotificationRecipient.None)
                            {
                                return true;
                            }

                            notificationEvent = IncidentNotifcationEvent.MedPriorityExceeded;
                            break;

                        case IncidentPriority.Emergency:
                            // At Emergency, a miss count of zero means the incident has just come
                            // up from High. A count of 1 or more means an emergency threshold
                            // itself was missed, because the emergency case increments the count
                            // before this call.
                            if (incident.MissedEmergencyEscalationsCount == 0)
                            {
                                if (incident.EffectiveSla.HighPriorityWhoToNotify == IncidentNotificationRecipient.None)
                                {
                                    return true;
                                }

                                notificationEvent = IncidentNotifcationEvent.HighPriorityExceeded;
                            }
                            else
                            {
                                if (incident.EffectiveSla.EmergencyPriorityWhoToNotify == IncidentNotificationRecipient.None)
                                {
                                    return true;
                                }

                                notificationEvent = IncidentNotifcationEvent.EmergencyPriorityExceeded;
                            }

                            break;
                    }

                    break;

                case EscalationTypes.Reassignment:
                    // Also called after the level advanced, so RouteLevel1 reports the level-0
                    // breach (RouteExceededLevel0), and so on up to RouteLevel4.
                    switch ((int)incident.AutoRouteLevel)
                    {
                        case IncidentAutoRouteLevel.RouteLevel1:
                            if (incident.EffectiveSla.FirstAutoRouteWhoToNotify == IncidentNotificationRecipient.None)
                            {
                                return true;
                            }

                            notificationEvent = IncidentNotifcationEvent.RouteExceededLevel0;
                            break;

                        case IncidentAutoRouteLevel.RouteLevel2:
                            if (incident.EffectiveSla.SecondAutoRouteWhoToNotify == IncidentNotificationRecipient.None)
                            {
                                return true;
                            }

                            notificationEvent = IncidentNotifcationEvent.RouteExceededLevel1;
                            break;

                        case IncidentAutoRouteLevel.RouteLevel3:
                            if (incident.EffectiveSla.ThirdAutoRouteWhoToNotify == IncidentNotificationRecipient.None)
                            {
                                return true;
                            }

                            notificationEvent = IncidentNotifcationEvent.RouteExceededLevel2;
                            break;

                        case IncidentAutoRouteLevel.RouteLevel4:
                            if (incident.EffectiveSla.FourthAutoRouteWhoToNotify == IncidentNotificationRecipient.None)
                            {
                                return true;
                            }

                            notificationEvent = IncidentNotifcationEvent.RouteExceededLevel3;
                            break;
                    }

                    break;

                case EscalationTypes.ClosureExceeded:
                    if (incident.EffectiveSla.ClosureExceededWhoToNotify == IncidentNotificationRecipient.None)
                    {
                        return true;
                    }

                    notificationEvent = IncidentNotifcationEvent.ClosureExceeded;
                    break;

                case EscalationTypes.AcknowledgmentExceeded:
                    if (incident.EffectiveSla.AcknowledgmentExceededWhoToNotify == IncidentNotificationRecipient.None)
                    {
                        return true;
                    }

                    notificationEvent = IncidentNotifcationEvent.AcknowledgmentExceeded;
                    break;
            }

            // A fresh IncidentNotificationService is created per call to send the chosen event.
            if ((long)notificationEvent != 0)
            {
                //send the notification
                IncidentNotificationService notificationService = new IncidentNotificationService();

                try
                {
                    notificationService.SendNotification(notificationEvent, incident);
                    return true;
                }
                catch (FenvoliaException e)
                {
                    this.InnerErrorMessage.Append(e.Message);
                    this.InnerErrorMessage.Append(Environment.NewLine);
                    // A missing address still counts as delivered so the incident state can
                    // advance. Its message stays in InnerErrorMessage and is reported through the
                    // error event.
                    if (e.ExceptionCode == ExceptionCodes.SendMailError_CannotFindAddress)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Like SendNotifications, this returns true on success or a missing address. It returns
        /// false on any other FenvoliaException, including one raised while building the
        /// notification. Callers only mark the warning as sent when this returns true.
        /// </summary>
        private bool SendWarningNotifications(Incident incident, IncidentNotifcationEvent notificationEvent, DateTime nextEscalation, WorldTimeZoneInfo timezone)
        {
            // Unlike SendNotifications, this first builds the notification, then attaches the
            // rep's time zone and the next escalation date before sending.
            IncidentNotificationService notificationService = new IncidentNotificationService();
            try
            {
                IncidentNotification notification = notificationService.GetNotification(incident, notificationEvent);
                notification.CurrentRepTimeZone = timezone;
                notification.NextEscalationDate = nextEscalation;


                notificationService.SendNotification(notification);
                return true;
            }
            catch (FenvoliaException ex)
            {
                this.InnerErrorMessage.Append(ex.Message);
                this.InnerErrorMessage.Append(Environment.NewLine);
                // A missing address is treated as sent, so the caller still marks the warning. The
                // message remains queued for the error event.
                if (ex.ExceptionCode == ExceptionCodes.SendMailError_CannotFindAddress)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Raises the IncidentProcessError event.
        /// </summary>
        /// <param name="e">The <see cref="IncidentEscalationErrorEventArgs"/> instance containing the event data.</param>
        private void OnIncidentProcessingError(IncidentEscalationErrorEventArgs e)
        {
            // With no subscribers the error is dropped without any other trace.
            if (this.IncidentProcessError != null)
            {
                this.IncidentProcessError(this, e);
            }
        }
	}

    /// <summary>
    /// Event arguments describing the error that occurred when processing an incident.
    /// </summary>
    public class IncidentEscalationErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Both values are fixed at construction. The incident may already carry in-memory changes
        /// made before the failure occurred.
        /// </summary>
        private readonly Incident incident;
        private readonly Exception exception;

        /// <summary>
        /// Initializes a new instance of the <see cref="IncidentEscalationErrorEventArgs"/> class.
        /// </summary>
        /// <param name="incident">The incident.</param>
        /// <param name="exception">The exception.</param>
        public IncidentEscalationErrorEventArgs(Incident incident, Exception exception)
        {
            this.incident = incident;
            this.exception = exception;
        }

        /// <summary>
        /// Gets the incident.
        /// </summary>
        /// <value>The incident.</value>
        public Incident Incident
        {
            get
            {
                return this.incident;
            }
        }

        /// <summary>
        /// Gets the exception.
        /// </summary>
        /// <value>The exception.</value>
        public Exception Exception
        {
            get
            {
                return this.exception;
            }
        }
    }
}

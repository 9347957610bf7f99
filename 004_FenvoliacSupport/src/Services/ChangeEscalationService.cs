/*
 * Scans open Changes and applies their effective SLA's escalation rules, but only during the SLA's
 * business hours. ProcessChanges drives the loop: it converts the current time to the assignee's
 * support center zone, or to the local zone, and passes that time and zone to each Process method.
 * Those methods check due, review and scheduled implementation dates, then priority increases and
 * reassignment, comparing elapsed business minutes with SLA thresholds. When a threshold is passed
 * they update the Change, save it with an audit entry in a transaction and send a notification.
 * Notification errors collect in the shared InnerErrorMessage buffer, and each change's failure is
 * reported through ChangeProcessError while the loop continues.
 */
using System;
using System.Linq;
using System.Text;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Utilities;
using Fenvolia.Exceptions;
using Fenvolia.Globalization;
using SupportRepresentative = Fenvolia.cSupport.Entities.SupportRepresentative;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// The only state it keeps is one message buffer, which ProcessChanges replaces before each
    /// change, so messages never carry over from one change to the next.
    /// </summary>
    public class ChangeEscalationService
    {
        /// <summary>
        /// Backing store for InnerErrorMessage; it stays null until the getter first reads it.
        /// </summary>
        private StringBuilder innerErrorMessage;

        /// <summary>
        /// Raised once for each change that fails. The change comes either with the caught
        /// exception or with a FenvoliaException built from collected notification messages. With
        /// no handler attached, this class reports the error nowhere else.
        /// </summary>
        public event ChangeEscalationErrorHandler ChangeProcessError;

        /// <summary>
        /// Created lazily so the notification helpers can Append without a null check, even before
        /// ProcessChanges has set a fresh builder.
        /// </summary>
        private StringBuilder InnerErrorMessage
        {
            get 
            {
                if ( this.innerErrorMessage == null )
                {
                    this.innerErrorMessage = new StringBuilder();
                }

                return this.innerErrorMessage;
            }
            set { this.innerErrorMessage = value; }
        }
        /// <summary>
        /// This is called to see if any Changes are in need of escalation.
        /// </summary>
        public void ProcessChanges()
        {
            ChangeLoadSpan cSpan = new ChangeLoadSpan( true );
            // Every SLA property is loaded because each Process method reads thresholds,
            // intervals, enable flags and business hours from EffectiveSla.
            cSpan.EffectiveSla.LoadAllProperties();
            cSpan.OtherCustomersToNotify.Load = false;
            cSpan.OtherRepsToNotify.Load = false;
            // Assignee and Group are loaded because the time zone lookup, the reassignment checks
            // and the group switch all read them.
            cSpan.Assignee.Load = true;
            cSpan.Group.Load = true;

            // Only open changes are fetched, and each one is processed inside its own try block,
            // so one failure does not stop the others.
            ChangeCollection changes = ChangeCollectionService.Get( cSpan, ChangeStatusTypes.Open );

            foreach ( Change change in changes )
            {
                try
                {
                    // A fresh buffer for each change, so the error event for this change carries
                    // only its own notification messages.
                    this.InnerErrorMessage = new StringBuilder();

                    // first convert the DateTime.Now to the assignee's timezone, if none then use default timezone
                    // oh my, this is getting painful can't this be centralized...
                    DateTime convertedCurDateTime = DateTime.MinValue;
                    WorldTimeZoneInfo timeZone = null;
                    // An unsaved (IsNew) assignee stands for no current assignee, so the support
                    // center lookup is skipped and the local zone fallback below is used.
                    if ( !change.Assignee.IsNew )
                    {
                        // If no support center is found for the rep, timeZone stays null and the
                        // fallback below applies.
                        SupportCenter sc =  SupportCentersService.GetForSupportRepresentative( change.Assignee.Identifier );
                        if ( sc != null )
                        {
                            // convertedCurDateTime is the current time in this zone. Every
                            // comparison in the Process methods uses it, which is why they convert
                            // each stored date to the same zone first.
                            convertedCurDateTime = WorldTimeZone.Convert( sc.TimeZone, DateTime.Now );
                            timeZone = sc.TimeZone;
                        }
                    }

                    // The fallback to the server's local zone means both the time and the zone are
                    // set before any Process method runs.
                    if ( timeZone == null )
                    {
                        convertedCurDateTime = WorldTimeZone.Convert( WorldTimeZone.LocalTimeZone, DateTime.Now );
                        timeZone = WorldTimeZone.LocalTimeZone;
                    }

                    // A change with no saved SLA, or a pass that falls outside the SLA's business
                    // hours, gets no escalation of any kind in this pass. The fresh error buffer
                    // then stays empty, so no event is raised either.
                    if ( !change.EffectiveSla.IsNew && ServiceLevelAgreementService.IsDateInsideBusinessHours( convertedCurDateTime, change.EffectiveSla ) )
                    {
                        // check for due escalation, any change can have this escalation
                        if ( change.DueDate != DateTime.MinValue )
                        {
                            // DateTime.MinValue marks an unset date, and that date's check is
                            // skipped. The three date checks are independent and run before the
                            // escalation type switch, so one pass can send several notifications
                            // for the same change.
                            this.ProcessDueEscalation( change, convertedCurDateTime, timeZone );
                        }

                        // check for review escalation, any change can have this escalation
                        if ( change.ReviewDate != DateTime.MinValue )
                        {
                            this.ProcessReviewEscalation( change, convertedCurDateTime, timeZone );
                        }

                        // check for scheduled implementation escalation, any change can have this escalation
                        if ( change.ScheduleImplementationDate != DateTime.MinValue )
                        {
                            this.ProcessScheduledImplementationEscalation( change, convertedCurDateTime, timeZone );
                        }

                        // Escalation types not handled below fall through the switch with no
                        // priority or reassignment escalation.
                        switch ((int)change.EffectiveSla.EscalationType)
                        {
                            // This should never ever happen unless bad data, but we need to be careful I am looking at you prod DB
                            case EscalationTypes.None:
                                break;
                            // first we check if the Change priority should be increased and then check for reassignment
                            case EscalationTypes.IncreasePriorityThenReassign:
                                // Priority runs first. If it escalates, it resets
                                // LastEscalationDate to now, so the reassignment check right after
                                // measures elapsed time from that moment, not from the earlier
                                // escalation.
                                this.ProcessChangePriorityEscalation( change, convertedCurDateTime, timeZone );
                                if ( !change.Assignee.IsNew )
                                {
                                    this.ProcessChangeReassignmentEscalation( change, convertedCurDateTime, timeZone );
                                }

                                break;
                            // if the change is still assigned attempt to reassign it and skip priority escalation, else do nothing
                            case EscalationTypes.Reassign:
                                // if there is no current assignee (since we skipped priority escalation) do nothing
                                if ( !change.Assignee.IsNew )
                                {
                                    this.ProcessChangeReassignmentEscalation( change, convertedCurDateTime, timeZone );
                                }

                                break;
                        }
                    }

                    // The notification helpers catch FenvoliaException and only record its
                    // message. A non-empty buffer here turns those records into a single
                    // FenvoliaException reported for this change.
                    if ( this.InnerErrorMessage.Length > 0 )
                    {
                        this.OnChangeProcessingError( new ChangeEscalationErrorEventArgs( change, new FenvoliaException( this.InnerErrorMessage.ToString() ) ) );
                    }
                }
                catch ( EntryNotFoundException )
                {
                    // you better believe we got some crazy data in production
                }
                catch ( Exception x )
                {
                    // Any other exception, including those rethrown after a rollback in the
                    // Process methods, is reported for this change and the loop moves on.
                    // EntryNotFoundException is caught just before this and discarded without an
                    // event.
                    this.OnChangeProcessingError( new ChangeEscalationErrorEventArgs( change, x ) );
                }
            }
        }

        /// <summary>
        /// Performs any necessary Review checks or Escalations
        /// </summary>
        private void ProcessReviewEscalation( Change change, DateTime convertedCurDateTime, WorldTimeZoneInfo timezone )
        {
            // Once ClosureTimeEscalated has been saved for the review, this method does nothing
            // more for the change, so the review escalation is not sent again.
            if ( change.ReviewExceededStatus != IncidentClosureNotificationStatus.ClosureTimeEscalated )
            {
                // The stored review date is converted into the same zone as convertedCurDateTime
                // so the two can be compared directly.
                DateTime reviewDateWithTimeZone = WorldTimeZone.Convert( timezone, change.ReviewDate );
                if ( reviewDateWithTimeZone < convertedCurDateTime )
                {
                    // DateTime.MinValue is passed as the next escalation date. The status is
                    // updated only when the send returns true, meaning it succeeded or the entry
                    // was not found. Otherwise nothing is saved and the escalation is tried again
                    // on the next pass.
                    if ( this.SendNotification( change, ChangeNotificationEvent.ReviewDateEscalation, DateTime.MinValue, timezone ) )
                    {
                        try
                        {
                            // The status save and the audit entry commit together. On failure the
                            // transaction is rolled back if still active and the exception is
                            // rethrown to ProcessChanges, which reports it.
                            TransactionManager.BeginTransaction();
                            // ModifiedBy gets a freshly constructed SupportRepresentative, not any
                            // particular rep.
                            change.ModifiedBy = new SupportRepresentative();
                            change.ModifiedDate = DateTime.Now;
                            change.ReviewExceededStatus = IncidentClosureNotificationStatus.ClosureTimeEscalated;

                            ChangeService.Save( change );
                            Fenvolia.cSupport.Utilities.EscalationServiceHelper.UpdateAuditHistory( change, EscalationTypes.None, ChangeNotificationEvent.ReviewDateEscalation );
                            TransactionManager.ActiveTransaction.Commit();
                        }
                        catch ( Exception x )
                        {
                            if ( TransactionManager.InTransaction )
                            {
                                TransactionManager.ActiveTransaction.Rollback( x );
                            }

                            throw;
                        }
                    }
                }
                else if ( ( change.EffectiveSla.ReviewWarningEnabled && change.ReviewExceededStatus != IncidentClosureNotificationStatus.ClosureTimeWarningSent ) &&
                        reviewDateWithTimeZone.AddMinutes( -change.EffectiveSla.ReviewDateWarningInterval ) < convertedCurDateTime )
                {
                    // This branch is reached only while the review date has not yet passed.
                    // Example: review at 14:00 with ReviewDateWarningInterval 60 opens the window
                    // at 13:00, so a pass at 13:30 sends the warning; ClosureTimeWarningSent then
                    // stops it repeating. The next escalation date given is the stored ReviewDate
                    // plus one day.
                    if ( this.SendNotification( change, ChangeNotificationEvent.ReviewDateWarning, change.ReviewDate.AddDays( 1 ), timezone ) )
                    {
                        change.ModifiedBy = new SupportRepresentative();
                        change.ModifiedDate = DateTime.Now;
                        change.ReviewExceededStatus = IncidentClosureNotificationStatus.ClosureTimeWarningSent;
                        // This save runs outside a transaction and writes no audit entry, unlike
                        // the escalation branch.
                        ChangeService.Save( change );
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as ProcessReviewEscalation, applied to DueDate, DueExceededStatus and the
        /// SLA's due warning flag and interval: escalate once the converted due date has passed,
        /// otherwise warn once inside the warning window.
        /// </summary>
        private void ProcessDueEscalation( Change change, DateTime convertedCurDateTime, WorldTimeZoneInfo timezone )
        {
            if ( change.DueExceededStatus != IncidentClosureNotificationStatus.ClosureTimeEscalated )
            {
                DateTime dueDateWithTimeZone = WorldTimeZone.Convert( timezone, change.DueDate );
                if ( dueDateWithTimeZone < convertedCurDateTime )
                {
                    if ( this.SendNotification( change, ChangeNotificationEvent.DueDateEscalation, DateTime.MinValue, timezone ) )
                    {
                        try
                        {
                            TransactionManager.BeginTransaction();
                            change.ModifiedBy = new SupportRepresentative();
                            change.ModifiedDate = DateTime.Now;
                            change.DueExceededStatus = IncidentClosureNotificationStatus.ClosureTimeEscalated;

                            ChangeService.Save( change );
                            // The audit entry is written with EscalationTypes.None and the
                            // DueDateEscalation event.
                            Fenvolia.cSupport.Utilities.EscalationServiceHelper.UpdateAuditHistory( change, EscalationTypes.None, ChangeNotificationEvent.DueDateEscalation );
                            TransactionManager.ActiveTransaction.Commit();
                        }
                        catch ( Exception x )
                        {
                            if ( TransactionManager.InTransaction )
                            {
                                TransactionManager.ActiveTransaction.Rollback( x );
                            }

                            throw;
                        }
                    }
                }
                else if ( ( change.EffectiveSla.DueWarningEnabled && change.DueExceededStatus != IncidentClosureNotificationStatus.ClosureTimeWarningSent ) &&
                        dueDateWithTimeZone.AddMinutes( -change.EffectiveSla.DueDateWarningInterval ) < convertedCurDateTime )
                {
                    // Example: due at 17:00 with DueDateWarningInterval 30, any pass from 16:30 up
                    // to 17:00 sends the warning. After 17:00 the escalation branch above takes
                    // over, whether or not a warning was ever sent.
                    if ( this.SendNotification( change, ChangeNotificationEvent.DueDateWarning, change.DueDate.AddDays( 1 ), timezone ) )
                    {
                        change.ModifiedBy = new SupportRepresentative();
                        change.ModifiedDate = DateTime.Now;
                        change.DueExceededStatus = IncidentClosureNotificationStatus.ClosureTimeWarningSent;
                        ChangeService.Save( change );
                    }
                }
            }
        }

        /// <summary>
        /// Same flow again for ScheduleImplementationDate and ScheduleImplementationExceededStatus,
        /// using the SLA's scheduled implementation warning flag and interval.
        /// </summary>
        private void ProcessScheduledImplementationEscalation( Change change, DateTime convertedCurDateTime, WorldTimeZoneInfo timezone )
        {
            if ( change.ScheduleImplementationExceededStatus != IncidentClosureNotificationStatus.ClosureTimeEscalated )
            {
                DateTime implementationDateWithTimeZone = WorldTimeZone.Convert( timezone, change.ScheduleImplementationDate );
                if ( implementationDateWithTimeZone < convertedCurDateTime )
                {
                    if ( this.SendNotification( change, ChangeNotificationEvent.ImplementationDateEscalation, DateTime.MinValue, timezone ) )
                    {
                        try
                        {
                            TransactionManager.BeginTransaction();
                            change.ModifiedBy = new SupportRepresentative();
                            change.ModifiedDate = DateTime.Now;
                            change.ScheduleImplementationExceededStatus = IncidentClosureNotificationStatus.ClosureTimeEscalated;

                            ChangeService.Save( change );
                            Fenvolia.cSupport.Utilities.EscalationServiceHelper.UpdateAuditHistory( change, EscalationTypes.None, ChangeNotificationEvent.ImplementationDateEscalation );
                            TransactionManager.ActiveTransaction.Commit();
                        }
                        catch ( Exception x )
                        {
                            if ( TransactionManager.InTransaction )
                            {
                                TransactionManager.ActiveTransaction.Rollback( x );
                            }

                            throw;
                        }
                    }
                }
                else if ( ( change.EffectiveSla.ScheduledImplementationWarningEnabled && change.ScheduleImplementationExceededStatus != IncidentClosureNotificationStatus.ClosureTimeWarningSent ) &&
                        implementationDateWithTimeZone.AddMinutes( -change.EffectiveSla.ScheduledImplementationDateWarningInterval ) < convertedCurDateTime )
                {
                    // The next escalation date given is the stored scheduled implementation date
                    // plus one day.
                    if ( this.SendNotification( change, ChangeNotificationEvent.ImplementationDateWarning, change.ScheduleImplementationDate.AddDays( 1 ), timezone ) )
                    {
                        change.ModifiedBy = new SupportRepresentative();
                        change.ModifiedDate = DateTime.Now;
                        change.ScheduleImplementationExceededStatus = IncidentClosureNotificationStatus.ClosureTimeWarningSent;
                        ChangeService.Save( change );
                    }
                }
            }
        }

        /// <summary>
        /// Determine if the Change needs to have its Priority increased. The priority is compared to the last escalated date of the
        /// Change.  If the priority needs to be increased then other checks are made to determine if the Change needs to be reassigned.
        /// </summary>
        private void ProcessChangePriorityEscalation( Change change, DateTime convertedCurDateTime, WorldTimeZoneInfo timezone )
        {
            // The last escalation date is converted into the working zone, so elapsed business
            // minutes are measured between two values in the same zone.
            DateTime lastEscalatedDate = WorldTimeZone.Convert( timezone, change.LastEscalationDate );
            bool needsIncrease = false;
            // This stays 0 when the current priority's increment is disabled, and the warning step
            // below then works with no elapsed time.
            int minutesSinceLastEscalation = 0;

            // need to determine, what SLA values to use depending on the priority of this Change
            switch ((int)change.Priority)
            {
                // Each priority has its own enable flag and threshold in minutes, and the SLA
                // counts elapsed time only within business hours. Example: Medium with threshold
                // 240 and 250 business minutes since the last escalation gives needsIncrease true.
                case IncidentPriority.Low:
                    if ( change.EffectiveSla.ChangeLowPriorityIncrementEnabled )
                    {
                        minutesSinceLastEscalation = ServiceLevelAgreementService.GetElapsedMinutesDuringBusinessHours( change.EffectiveSla, lastEscalatedDate, convertedCurDateTime );
                        needsIncrease = minutesSinceLastEscalation >= change.EffectiveSla.ChangeLowPriorityThreshold;
                    }

                    break;
                case IncidentPriority.Medium:
                    if ( change.EffectiveSla.ChangeMediumPriorityIncrementEnabled )
                    {
                        minutesSinceLastEscalation = ServiceLevelAgreementService.GetElapsedMinutesDuringBusinessHours( change.EffectiveSla, lastEscalatedDate, convertedCurDateTime );
                        needsIncrease = minutesSinceLastEscalation >= change.EffectiveSla.ChangeMediumPriorityThreshold;
                    }

                    break;
                case IncidentPriority.High:
                    if ( change.EffectiveSla.ChangeHighPriorityIncrementEnabled )
                    {
                        minutesSinceLastEscalation = ServiceLevelAgreementService.GetElapsedMinutesDuringBusinessHours( change.EffectiveSla, lastEscalatedDate, convertedCurDateTime );
                        needsIncrease = minutesSinceLastEscalation >= change.EffectiveSla.ChangeHighPriorityThreshold;
                    }

                    break;
                case IncidentPriority.Emergency:
                    // check that emergency priority can still be increased, if not then skip this check...
                    if ( change.EffectiveSla.ChangeEmergencyPriorityIncrementEnabled &&
                        change.MissedEmergencyEscalationsCount < change.EffectiveSla.ChangeEmergencyPriorityMaxEscalaions )
                    {
                        // Emergency cannot rise further, so each passed threshold counts as a
                        // missed emergency escalation, up to ChangeEmergencyPriorityMaxEscalaions.
                        // At that cap neither this check nor the emergency warning runs.
                        minutesSinceLastEscalation = ServiceLevelAgreementService.GetElapsedMinutesDuringBusinessHours( change.EffectiveSla, lastEscalatedDate, convertedCurDateTime );
                        needsIncrease = minutesSinceLastEscalation >= change.EffectiveSla.ChangeEmergencyPriorityThreshold;
                    }

                    break;
            }

            // Priorities missing from the switch above leave needsIncrease false and go to the
            // warning step.
            if ( needsIncrease )
            {
                // need to determine the new priority
                switch ((int)change.Priority)
                {
                    case IncidentPriority.Low:
                        // Priority moves up exactly one step per pass: Low to Medium, Medium to
                        // High, High to Emergency.
                        change.Priority = IncidentPriority.Medium;
                        break;
                    case IncidentPriority.Medium:
                        change.Priority = IncidentPriority.High;
                        break;
                    case IncidentPriority.High:
                        change.Priority = IncidentPriority.Emergency;
                        break;
                    case IncidentPriority.Emergency:
                        // At Emergency the priority stays the same. The miss count grows and the
                        // warning flag is cleared so the next emergency cycle can warn again.
                        change.MissedEmergencyEscalationsCount++;
                        change.SlaPriorityWarningSent = false;
                        break;
                }

                change.ModifiedBy = new SupportRepresentative();
                change.ModifiedDate = DateTime.Now;
                // The new LastEscalationDate restarts the elapsed-minutes clock for the next
                // priority step and for reassignment.
                change.LastEscalationDate = change.ModifiedDate;

                try
                {
                    // Save, audit entry and notification share one transaction. Anything
                    // SendNotifications lets escape triggers the rollback and rethrow. A
                    // FenvoliaException it records does not, and the commit still happens.
                    TransactionManager.BeginTransaction();
                    ChangeService.Save( change );
                    Fenvolia.cSupport.Utilities.EscalationServiceHelper.UpdateAuditHistory( change, EscalationTypes.IncreasePriorityThenReassign, ChangeNotificationEvent.None );
                    this.SendNotifications( change, EscalationTypes.IncreasePriorityThenReassign, timezone );
                    TransactionManager.ActiveTransaction.Commit();
                }
                catch ( Exception x )
                {
                    if ( TransactionManager.InTransaction )
                    {
                        TransactionManager.ActiveTransaction.Rollback( x );
                    }

                    throw;
                }
            }
            else
            {
                // check if a warning should be send
                if ( !change.SlaPriorityWarningSent )
                {
                    // Warning step, reached when no increase is due and no warning has been sent
                    // since the last escalation.
                    int intervalConstraint = 0;
                    ChangeNotificationEvent notificationEvent = ChangeNotificationEvent.None;

                    switch ((int)change.Priority)
                    {
                        case IncidentPriority.Low:
                            if ( change.EffectiveSla.ChangeLowPriorityWarningEnabled )
                            {
                                // intervalConstraint is the number of business minutes left before
                                // the threshold. Example: threshold 120 with 100 elapsed leaves
                                // 20; with a warning interval of 30, 20 <= 30, so the Low warning
                                // is chosen. With the increment disabled, elapsed stays 0 and the
                                // whole threshold is compared.
                                intervalConstraint = change.EffectiveSla.ChangeLowPriorityThreshold - minutesSinceLastEscalation;
                                if ( intervalConstraint <= change.EffectiveSla.ChangeLowPriorityWarningInterval )
                                {
                                    notificationEvent = ChangeNotificationEvent.ChangeLowPriorityWarning;
                                }
                            }

                            break;
                        case IncidentPriority.Medium:
                            if ( change.EffectiveSla.ChangeMediumPriorityWarningEnabled )
                            {
                                intervalConstraint = change.EffectiveSla.ChangeMediumPriorityThreshold - minutesSinceLastEscalation;
                                if ( intervalConstraint <= change.EffectiveSla.ChangeMediumPriorityWarningInterval )
                                {
                                    notificationEvent = ChangeNotificationEvent.ChangeMediumPriorityWarning;
                                }
                            }

                            break;
                        case IncidentPriority.High:
                            if ( change.EffectiveSla.ChangeHighPriorityWarningEnabled )
                            {
                                intervalConstraint = change.EffectiveSla.ChangeHighPriorityThreshold - minutesSinceLastEscalation;

                                if ( intervalConstraint <= change.EffectiveSla.ChangeHighPriorityWarningInterval )
                                {
                                    notificationEvent = ChangeNotificationEvent.ChangeHighPriorityWarning;
                                }
                            }

                            break;
                        case IncidentPriority.Emergency:
                            if ( change.EffectiveSla.ChangeEmergencyPriorityWarningEnabled &&
                                change.MissedEmergencyEscalationsCount < change.EffectiveSla.ChangeEmergencyPriorityMaxEscalaions )
                            {
                                intervalConstraint = change.EffectiveSla.ChangeEmergencyPriorityThreshold - minutesSinceLastEscalation;

                                if ( intervalConstraint <= change.EffectiveSla.ChangeEmergencyPriorityWarningInterval )
                                {
                                    notificationEvent = ChangeNotificationEvent.ChangeEmergencyPriorityWarning;
                                }
                            }

                            break;
                    }

                    if ( notificationEvent != ChangeNotificationEvent.None )
                    {
                        // still within business hours
                        DateTime nextEscalation = convertedCurDateTime.AddMinutes( ServiceLevelAgreementService.GetMinutesToEscalation( convertedCurDateTime, change.EffectiveSla, intervalConstraint ) );

                        if ( this.SendNotification( change, notificationEvent, nextEscalation, timezone ) )
                        {
                            change.ModifiedBy = new SupportRepresentative();
                            change.ModifiedDate = DateTime.Now;
                            // The flag is set only when the send returns true, so a failed warning
                            // is tried again on the next pass.
                            change.SlaPriorityWarningSent = true;
                            ChangeService.Save( change );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// AutoRouteLevel chooses which of the SLA's four auto-route thresholds applies. A passed
        /// threshold moves the change to another rep and up one level; otherwise a warning may be
        /// sent. Level4 has no case in either switch, so a change at Level4 is neither reassigned
        /// nor warned.
        /// </summary>
        private void ProcessChangeReassignmentEscalation( Change change, DateTime convertedCurDateTime, WorldTimeZoneInfo timezone )
        {
            DateTime lastEscalatedDate = WorldTimeZone.Convert( timezone, change.LastEscalationDate );
            int minutesSinceLastEscalation = 0;
            bool needsIncrease = false;

            switch ( (int)change.AutoRouteLevel )
            {
                case IncidentAutoRouteLevel.Origin:
                    if ( change.EffectiveSla.ChangeFirstAutoRouteEnabled )
                    {
                        minutesSinceLastEscalation = ServiceLevelAgreementService.GetElapsedMinutesDuringBusinessHours( change.EffectiveSla, lastEscalatedDate, convertedCurDateTime );
                        // Example: at Origin with ChangeFirstAutoRouteThreshold 180 and 200
                        // business minutes since the last escalation, needsIncrease is true and a
                        // reassignment is attempted.
                        needsIncrease = minutesSinceLastEscalation >= change.EffectiveSla.ChangeFirstAutoRouteThreshold;
                    }

                    break;
                case IncidentAutoRouteLevel.Level1:
                    if ( change.EffectiveSla.ChangeSecondAutoRouteEnabled )
                    {
                        minutesSinceLastEscalation = ServiceLevelAgreementService.GetElapsedMinutesDuringBusinessHours( change.EffectiveSla, lastEscalatedDate, convertedCurDateTime );
                        needsIncrease = minutesSinceLastEscalation >= change.EffectiveSla.ChangeSecondAutoRouteThreshold;
                    }

                    break;
                case IncidentAutoRouteLevel.Level2:
                    if ( change.EffectiveSla.ChangeThirdAutoRouteEnabled )
                    {
                        minutesSinceLastEscalation = ServiceLevelAgreementService.GetElapsedMinutesDuringBusinessHours( change.EffectiveSla, lastEscalatedDate, convertedCurDateTime );
                        needsIncrease = minutesSinceLastEscalation >= change.EffectiveSla.ChangeThirdAutoRouteThreshold;
                    }

                    break;
                case IncidentAutoRouteLevel.Level3:
                    if ( change.EffectiveSla.ChangeFourthAutoRouteEnabled )
                    {
                        minutesSinceLastEscalation = ServiceLevelAgreementService.GetElapsedMinutesDuringBusinessHours( change.EffectiveSla, lastEscalatedDate, convertedCurDateTime );
                        needsIncrease = minutesSinceLastEscalation >= change.EffectiveSla.ChangeFourthAutoRouteThreshold;
                    }

                    break;
            }

            if ( needsIncrease )
            {
                bool clearRouteHistory;
                // The helper also reports, through clearRouteHistory, whether the change's route
                // history must be cleared as part of this reassignment.
                SupportRepresentative escalatedAssignee = Fenvolia.cSupport.Utilities.EscalationServiceHelper.GetAvalibleRepWithLowestLoad( change, out clearRouteHistory );
                // If no rep comes back (null or unsaved), nothing is changed and
                // LastEscalationDate stays as it is. The threshold is therefore still exceeded on
                // the next pass, and the lookup runs again.
                if ( escalatedAssignee != null && !escalatedAssignee.IsNew )
                {
                    // PreviousAssignee gets a new object built from the old assignee's identifier
                    // before Assignee is replaced.
                    change.PreviousAssignee = new SupportRepresentative( change.Assignee.Identifier );
                    change.Assignee = escalatedAssignee;

                    // need to determine if we also need to switch the group
                    if ( !escalatedAssignee.Groups.Contains( change.Group ) )
                    {
                        // The current group is kept when the new rep belongs to it; otherwise the
                        // change moves to the rep's default group.
                        change.Group = escalatedAssignee.DefaultGroup;
                    }

                    // RouteCount counts every automatic reassignment. The level then advances one
                    // step, from Origin to Level1 up through Level3 to Level4.
                    change.RouteCount++;
                    switch ( (int)change.AutoRouteLevel )
                    {
                        case IncidentAutoRouteLevel.Origin:
                            change.AutoRouteLevel = IncidentAutoRouteLevel.Level1;
                            break;
                        case IncidentAutoRouteLevel.Level1:
                            change.AutoRouteLevel = IncidentAutoRouteLevel.Level2;
                            break;
                        case IncidentAutoRouteLevel.Level2:
                            change.AutoRouteLevel = IncidentAutoRouteLevel.Level3;
                            break;
                        case IncidentAutoRouteLevel.Level3:
                            change.AutoRouteLevel = IncidentAutoRouteLevel.Level4;
                            break;
                    }

                    change.ModifiedBy = new SupportRepresentative();
                    change.ModifiedDate = DateTime.Now;
                    change.LastEscalationDate = change.ModifiedDate;
                    // Clearing the warning flag lets the new level send its own warning.
                    change.SlaAutoReassignmentWarningSent = false;

                    try
                    {
                        TransactionManager.BeginTransaction();
                        // Route history is cleared before the save, inside the same transaction as
                        // the save, audit entry and notification.
                        if ( clearRouteHistory )
                        {
                            // need to remove all route history records
                            ChangeService.ClearChangeRouteHistory( change );
                        }

                        ChangeService.Save( change );
                        Fenvolia.cSupport.Utilities.EscalationServiceHelper.UpdateAuditHistory( change, EscalationTypes.Reassign, ChangeNotificationEvent.None );
                        this.SendNotifications( change, EscalationTypes.Reassign, timezone );
                        TransactionManager.ActiveTransaction.Commit();
                    }
                    catch ( Exception x )
                    {
                        if ( TransactionManager.InTransaction )
                        {
                            TransactionManager.ActiveTransaction.Rollback( x );
                        }

                        throw;
                    }
                }
            }
            else
            {
                // Warning step: the level's warning interval is compared with the business minutes
                // left before its threshold, as in the priority method. Example: first threshold
                // 60 with 45 elapsed leaves 15, and a warning interval of 15 selects the warning.
                if ( !change.SlaAutoReassignmentWarningSent )
                {
                    int intervalConstraint = 0;
                    ChangeNotificationEvent notificationEvent = ChangeNotificationEvent.None;

                    switch ( (int)change.AutoRouteLevel )
                    {
                        case IncidentAutoRouteLevel.Origin:
                            if ( change.EffectiveSla.ChangeFirstAutoRouteWarningEnabled )
                            {
                                // Origin maps to the Level1 warning, and each later level to the
                                // next one, naming the level the change would be routed to.
                                intervalConstraint = change.EffectiveSla.ChangeFirstAutoRouteThreshold - minutesSinceLastEscalation;
                                if ( intervalConstraint <= change.EffectiveSla.ChangeFirstAutoRouteWarningInterval )
                                {
                                    // send-off warning
                                    notificationEvent = ChangeNotificationEvent.ChangeReassignmentEscalationLevel1Warning;
                                }
                            }

                            break;
                        case IncidentAutoRouteLevel.Level1:
                            if ( change.EffectiveSla.ChangeSecondAutoRouteWarningEnabled )
                            {
                                intervalConstraint = change.EffectiveSla.ChangeSecondAutoRouteThreshold - minutesSinceLastEscalation;
                                if ( intervalConstraint <= change.EffectiveSla.ChangeSecondAutoRouteWarningInterval )
                                {
                                    notificationEvent = ChangeNotificationEvent.ChangeReassignmentEscalationLevel2Warning;
                                }
                            }

                            break;
                        case IncidentAutoRouteLevel.Level2:
                            if ( change.EffectiveSla.ChangeThirdAutoRouteWarningEnabled )
                            {
                                intervalConstraint = change.EffectiveSla.ChangeThirdAutoRouteThreshold - minutesSinceLastEscalation;
                                if ( intervalConstraint <= change.EffectiveSla.ChangeThirdAutoRouteWarningInterval )
                                {
                                    notificationEvent = ChangeNotificationEvent.ChangeReassignmentEscalationLevel3Warning;
                                }
                            }

                            break;
                        case IncidentAutoRouteLevel.Level3:
                            if ( change.EffectiveSla.ChangeFourthAutoRouteWarningEnabled )
                            {
                                intervalConstraint = change.EffectiveSla.ChangeFourthAutoRouteThreshold - minutesSinceLastEscalation;
                                if ( intervalConstraint <= change.EffectiveSla.ChangeFourthAutoRouteWarningInterval )
                                {
                                    notificationEvent = ChangeNotificationEvent.ChangeReassignmentEscalationLevel4Warning;
                                }
                            }

                            break;
                    }

                    if ( notificationEvent != ChangeNotificationEvent.None )
                    {
                        // still within business hours
                        DateTime nextEscalation = convertedCurDateTime.AddMinutes( ServiceLevelAgreementService.GetMinutesToEscalation( convertedCurDateTime, change.EffectiveSla, intervalConstraint ) );

                        if ( this.SendNotification( change, notificationEvent, nextEscalation, timezone ) )
                        {
                            change.ModifiedBy = new SupportRepresentative();
                            change.ModifiedDate = DateTime.Now;
                            // The flag is set only when the send returns true; a later
                            // reassignment clears it again.
                            change.SlaAutoReassignmentWarningSent = true;
                            ChangeService.Save( change );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called after the change has already moved to its new priority or route level, so it
        /// looks up the settings of the step just passed. For example, a change now at Medium uses
        /// the Low WhoToNotify and event. Returns true when that WhoToNotify is None, when the send
        /// succeeds, or when the entry is not found; otherwise false.
        /// </summary>
        private bool SendNotifications( Change change, EscalationTypes escalationType, WorldTimeZoneInfo timezone )
        {
            ChangeNotificationEvent notificationEvent = ChangeNotificationEvent.None;

            switch ( (int)escalationType )
            {
                case EscalationTypes.IncreasePriorityThenReassign:
                    switch ((int)change.Priority)
                    {
                        case IncidentPriority.Medium:

                            if ( change.EffectiveSla.ChangeLowPriorityWhoToNotify == IncidentNotificationRecipient.None )
                            {
                                return true;
                            }

                            notificationEvent = ChangeNotificationEvent.ChangeLowPriorityEscalation;
                            break;

                        case IncidentPriority.High:
                            if ( change.EffectiveSla.ChangeMediumPriorityWhoToNotify == IncidentNotificationRecipient.None )
                            {
                                return true;
                            }

                            notificationEvent = ChangeNotificationEvent.ChangeMediumPriorityEscalation;
                            break;

                        case IncidentPriority.Emergency:
                            // A miss count of zero at Emergency means the change has just risen
                            // from High, so the High settings apply. A higher count means a
                            // repeated emergency escalation.
                            if ( change.MissedEmergencyEscalationsCount == 0 )
                            {
                                if ( change.EffectiveSla.ChangeHighPriorityWhoToNotify == IncidentNotificationRecipient.None )
                                {
                                    return true;
                                }

                                notificationEvent = ChangeNotificationEvent.ChangeHighPriorityEscalation;
                            }
                            else
                            {
                                if ( change.EffectiveSla.ChangeEmergencyPriorityWhoToNotify == IncidentNotificationRecipient.None )
                                {
                                    return true;
                                }

                                notificationEvent = ChangeNotificationEvent.ChangeEmergencyPriorityEscalation;
                            }

                            break;
                    }

                    break;

                case EscalationTypes.Reassign:
                    switch ( (int)change.AutoRouteLevel )
                    {
                        // Route levels map one to one: Level1 uses the first auto-route settings,
                        // and so on through Level4 with the fourth.
                        case IncidentAutoRouteLevel.Level1:
                            if ( change.EffectiveSla.ChangeFirstAutoRouteWhoToNotify == IncidentNotificationRecipient.None )
                            {
                                return true;
                            }

                            notificationEvent = ChangeNotificationEvent.ChangeReassignmentEscalationLevel1;
                            break;

                        case IncidentAutoRouteLevel.Level2:
                            if ( change.EffectiveSla.ChangeSecondAutoRouteWhoToNotify == IncidentNotificationRecipient.None )
                            {
                                return true;
                            }

                            notificationEvent = ChangeNotificationEvent.ChangeReassignmentEscalationLevel2;
                            break;

                        case IncidentAutoRouteLevel.Level3:
                            if ( change.EffectiveSla.ChangeThirdAutoRouteWhoToNotify == IncidentNotificationRecipient.None )
                            {
                                return true;
                            }

                            notificationEvent = ChangeNotificationEvent.ChangeReassignmentEscalationLevel3;
                            break;

                        case IncidentAutoRouteLevel.Level4:
                            if ( change.EffectiveSla.ChangeFourthAutoRouteWhoToNotify == IncidentNotificationRecipient.None )
                            {
                                return true;
                            }

                            notificationEvent = ChangeNotificationEvent.ChangeReassignmentEscalationLevel4;
                            break;
                    }

                    break;
            }

            // Only FenvoliaException is caught here. Other exception types propagate to the
            // caller's rollback.
            if ( notificationEvent != ChangeNotificationEvent.None )
            {
                ChangeNotificationService svc = new ChangeNotificationService();
                try
                {
                    svc.SendNotification( notificationEvent, change, timezone );
                    return true;
                }
                catch ( FenvoliaException x )
                {
                    // The message is kept for this change's error event. EntryNotFound counts as
                    // handled and returns true; any other code falls through to false.
                    this.InnerErrorMessage.Append( x.Message );
                    this.InnerErrorMessage.Append( Environment.NewLine );
                    if ( x.ExceptionCode == ExceptionCodes.EntryNotFound )
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Sends one date or warning notification and returns true on success or EntryNotFound,
        /// false on any other FenvoliaException. Other exceptions propagate to the caller. Callers
        /// update the change's status flags only on true.
        /// </summary>
        private bool SendNotification( Change change, ChangeNotificationEvent notificationEvent, DateTime nextEscalation, WorldTimeZoneInfo timezone )
        {
            ChangeNotificationService svc = new ChangeNotificationService();
            try
            {
                // The notification is fetched for a new Change carrying only this change's
                // identifier, then given the working zone and next escalation date before it is
                // sent.
                ChangeNotification notification = svc.GetNotification( new Change( change.Identifier ), notificationEvent );
                notification.CurrentRepTimeZone = timezone;
                notification.NextEscalationDate = nextEscalation;
                svc.SendNotification( notification );
                return true;
            }
            catch ( FenvoliaException x )
            {
                this.InnerErrorMessage.Append( x.Message );
                this.InnerErrorMessage.Append( Environment.NewLine );
                // Returning true lets the caller set the status flag, so a missing notification
                // entry does not cause the same attempt on every pass.
                if ( x.ExceptionCode == ExceptionCodes.EntryNotFound )
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Raises ChangeProcessError only when a handler is attached.
        /// </summary>
        private void OnChangeProcessingError( ChangeEscalationErrorEventArgs e )
        {
            if ( this.ChangeProcessError != null )
            {
                this.ChangeProcessError( this, e );
            }
        }
    }

    /// <summary>
    /// Event data pairing the change that failed with the exception that describes the failure.
    /// Both are set once in the constructor and are read-only afterwards.
    /// </summary>
    public class ChangeEscalationErrorEventArgs : EventArgs
    {
        private readonly Change change;
        private readonly Exception exception;

        public ChangeEscalationErrorEventArgs( Change change, Exception exception )
        {
            this.change = change;
            this.exception = exception;
        }

        public Change Change
        {
            get { return this.change; }
        }

        public Exception Exception
        {
            get { return this.exception; }
        }
    }
}

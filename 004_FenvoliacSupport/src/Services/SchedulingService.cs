/*
 * Turns incident and change schedules into scheduled work items, moves those items to an open
 * status when their conversion time arrives, and closes the base item of finished recurring
 * schedules. ProcessSchedules runs these three stages in that order for one entity kind. The
 * Get*Occurrence methods work out the next date, or for weekly schedules the next set of dates,
 * from StartDate, LastOccurrenceDate, OccurrenceCount and the ScheduleData fields.
 * GenerateScheduledWorkItem then decides whether the schedule advances and whether a copy of the
 * base item is made. Failures caught inside each item's try block are gathered in the shared
 * InnerErrorMessage builder and raised through ScheduleProcessError, so the loop moves on to the
 * next item. Public helpers also write schedule audit entries, render a pattern as text, open or
 * delete a schedule's generated children, and convert dates between representative and server time
 * zones.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Fenvolia.Util;
using Fenvolia.Web;
using Fenvolia.Exceptions;
using Fenvolia.Globalization;
using Fenvolia.Data.Access;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using SupportRepresentative = Fenvolia.cSupport.Entities.SupportRepresentative;
using Category = Fenvolia.cSupport.Entities.Category;
using IncidentTemplate = Fenvolia.cSupport.Entities.IncidentTemplate;
using Fenvolia.cSupport.Enums;

namespace Fenvolia.cSupport.Services {
    /// <summary>
    /// Used to handle generated scheduled work items, processing of these schedules, and 
    /// working with related UI and data validation.
    /// </summary>
    public class SchedulingService {

        /// <summary>
        /// The audit entry text used to indication a ticket has been generated from a scheduled
        /// ticket.
        /// </summary>
        private const string HISTORY_INCIDENT_CREATED = "- New incident created.";

        /// <summary>
        /// The audit entry text used to indicat history about the inital customer.
        /// </summary>
        private const string AUDIT_HISTORY_INITIAL_CUSTOMER =
            "\r\n- Set Customer <b>To:</b> {0}.";

        /// <summary>
        /// The audit entry text used to indicate history about the initial categorization.
        /// </summary>
        private const string AUDIT_HISTORY_INITIAL_CATEGORY =
            "\r\n- Set Categorization <b>To:</b> {0}.";

        /// <summary>
        /// The audit entry text used to indicate history about the initial priority.
        /// </summary>
        private const string AUDIT_HISTORY_INITIAL_PRIORITY =
            "\r\n- Set Priority <b>To:</b> {0}.";

        /// <summary>
        /// The audit entry text used to indicate history about the initial status.
        /// </summary>
        private const string AUDIT_HISTORY_INITIAL_STATUS =
            "\r\n- Set Status <b>To:</b> {0}.";

        /// <summary>
        /// The audit entry text used to indicate history about the initial description.
        /// </summary>
        private const string AUDIT_HISTORY_INITIAL_DISCRIPTION = "- Set Description <b>To:</b> {0}.";

        /// <summary>
        /// The audit entry text used to indicate history about the initial resolution.
        /// </summary>
        private const string AUDIT_HISTORY_INITIAL_RESOLUTION = "- Set Resolution <b>To:</b> {0}.";

        /// <summary>
        /// The audit entry text used to indicate history about a status change.
        /// </summary>
        private const string AUDIT_HISTORY_STATUS_CHANGE =
            "- Changed Status <b>From:</b> {0} <b>To:</b> {1}.";

        /// <summary>
        /// The audit entry text used to indicate history about the initial schedule type.
        /// </summary>
        private const string AUDIT_HISTORY_INITIAL_SCHEDULE_TYPE =
            "\r\n- Set Schedule Type <b>To:</b> {0}.";

        /// <summary>
        /// The audit entry text used to indicate history about the initial recurrence pattern.
        /// </summary>
        private const string AUDIT_HISTORY_INITIAL_PATTERN =
            "\r\n- Set Recurrence Pattern <b>To:</b> {0}.";

        /// <summary>
        /// The audit entry text used to indicate history about the initial start date.
        /// </summary>
        private const string AUDIT_HISTORY_INITIAL_START_DATE =
            "\r\n- Set Start Date <b>To:</b> {0}.";

        /// <summary>
        /// The audit entry text used to indicate history about the initial start time.
        /// </summary>
        private const string AUDIT_HISTORY_INITIAL_START_TIME =
            "\r\n- Set Start Time <b>To:</b> {0} {1}.";

        /// <summary>
        /// The audit entry text used to indicate history about the initial open status.
        /// </summary>
        private const string AUDIT_HISTORY_INITIAL_OPEN_STATUS =
            "\r\n- Set Open Status <b>To:</b> {0}.";

        /// <summary>
        /// The audit entry text used to indicate history about the initial end by value.
        /// </summary>
        private const string AUDIT_HISTORY_INITIAL_END_BY = "\r\n- Set End By <b>To:</b> {0}.";

        /// <summary>
        /// The audit entry text used to indicate history about the initial end after value.
        /// </summary>
        private const string AUDIT_HISTORY_INITIAL_END_AFTER =
            "\r\n- Set End After <b>To:</b> {0} occurrence(s).";

        /// <summary>
        /// The audit entry text used to indicate history about the initial closed status.
        /// </summary>
        private const string AUDIT_HISTORY_INITIAL_CLOSE_STATUS =
            "\r\n- Set Closed Status <b>To:</b> {0}.";

        /// <summary>
        /// The audit entry text used to indicate history about the initial generation interval.
        /// </summary>
        private const string AUDIT_HISTORY_INITIAL_GENERATE_INTERVAL =
            "\r\n- Set Generation Time Prior to Status Change <b>To:</b> {0} hour(s).";

        /// <summary>
        /// The audit entry text used to indicate history about the initial warning interval.
        /// </summary>
        private const string AUDIT_HISTORY_INITIAL_WARNING_INTERVAL =
            "\r\n- Set Warning Prior to Status Change <b>To:</b> {0} hour(s).";

        /// <summary>
        /// The audit entry text used to indicate history about a new recurrence pattern.
        /// </summary>
        private const string AUDIT_HISTORY_PATTERN_CHANGE =
            "\r\n- Changed Recurrence Pattern <b>From:</b> {0} <b>To:</b> {1}.";

        /// <summary>
        /// The audit entry text used to indicate history about a new start date.
        /// </summary>
        private const string AUDIT_HISTORY_START_DATE_CHANGE =
            "\r\n- Changed Start Date <b>From:</b> {0} <b>To:</b> {1}.";

        /// <summary>
        /// The audit entry text used to indicate history about a new start time.
        /// </summary>
        private const string AUDIT_HISTORY_START_TIME_CHANGE =
            "\r\n- Changed Start Time <b>From:</b> {0} {2} <b>To:</b> {1} {2}.";

        /// <summary>
        /// The audit entry text used to indicate history about a new open status.
        /// </summary>
        private const string AUDIT_HISTORY_OPEN_STATUS_CHANGE =
            "\r\n- Changed Open Status <b>From:</b> {0} <b>To:</b> {1}.";

        /// <summary>
        /// The audit entry text used to indicate history about a new end by value.
        /// </summary>
        private const string AUDIT_HISTORY_END_BY_CHANGE =
            "\r\n- Changed End By <b>From:</b> {0} <b>To:</b> {1}.";

        /// <summary>
        /// The audit entry text used to indicate history about a new end after value.
        /// </summary>
        private const string AUDIT_HISTORY_END_AFTER_CHANGE =
            "\r\n- Changed End After <b>From:</b> {0} occurrence(s)" +
            "<b>To:</b> {1} occurrence(s).";

        /// <summary>
        /// The audit entry text used to indicate history about a new closed status.
        /// </summary>
        private const string AUDIT_HISTORY_CLOSE_STATUS_CHANGE =
            "\r\n- Changed Closed Status <b>From:</b> {0} <b>To:</b> {1}.";

        /// <summary>
        /// The audit entry text used to indicate history about a new generation interval.
        /// </summary>
        private const string AUDIT_HISTORY_GENERATE_INTERVAL_CHANGE =
            "\r\n- Changed Generation Time Prior to Status Change <b>From:</b> {0} hour(s) " +
            "<b>To:</b> {1} hour(s).";

        /// <summary>
        /// The audit entry text used to indicate history about a new warning interval.
        /// </summary>
        private const string AUDIT_HISTORY_WARNING_INTERVAL_CHANGE =
            "\r\n- Changed Warning Prior to Status Change <b>From:</b> {0} hour(s) " +
            "<b>To:</b> {1} hour(s).";

        /// <summary>
        /// The audit entry text used to indicate history about a newly met generation time.
        /// </summary>
        private const string AUDIT_HISTORY_SINGLE_INCIDENT_GENERATION =
            "- Generation time met - this is now a scheduled ticket.";
        
        /// <summary>
        /// The audit entry text used to indicate history about a newly met generation time.
        /// </summary>
        private const string AUDIT_HISTORY_SINGLE_CHANGE_GENERATION =
            "- Generation time met - this is now a scheduled change.";

        /// <summary>
        /// The string builder used internally to hold any error messages encountered.
        /// </summary>
        private StringBuilder innerErrorMessage;

        /// <summary>
        /// Gets and sets the string builder used internally to hold any error messages encountered.
        /// </summary>
        private StringBuilder InnerErrorMessage {
            // Created on first read, so callers never see null. Every processing method here
            // appends to and checks this one field, and most of them assign a fresh builder before
            // each item. A callee that assigns a new builder, as GenerateIncident and
            // GenerateChange do, also replaces the builder its caller inspects afterwards.
            get {
                if ( innerErrorMessage == null ) {
                    innerErrorMessage = new StringBuilder();
                }
                return innerErrorMessage;
            }
            set {
                innerErrorMessage = value;
            }
        }

        /// <summary>
        /// The counter used internally to handle the generation time of scheduled events.
        /// </summary>
        private int counter;

        /// <summary>
        /// Raised when an error occurs during scheduled processing.
        /// </summary>
        public event SchedulingErrorHandler ScheduleProcessError;

        /// <summary>
        /// Raises the ScheduleProcessError event with the specified arguments.
        /// </summary>
        /// <param name="e">SchedulingErrorEventArgs</param>
        private void OnSchedulingError(SchedulingErrorEventArgs e) {
            // With no subscriber attached, the null check skips the call and the collected error
            // text is dropped. Callers that want scheduling errors must subscribe before calling
            // ProcessSchedules or the public helpers.
            if ( ScheduleProcessError != null ) {
                ScheduleProcessError(this, e);
            }
        }
        
        /// <summary>
        /// Processes schedules by generating, processing, and closing both scheduled incidents and changes.
        /// </summary>
        /// <param name="scheduledWorkItem">root entity that has schedules associated</param>        
        public void ProcessSchedules(ScheduledEntityType scheduledWorkItem) {
            // The stages run in a fixed order, and each one loads its own data. CloseSchedules
            // runs last, after generation in this same call may already have set ScheduleCompleted
            // on schedules that reached their end.
            GenerateScheduledWorkItems(scheduledWorkItem);
            ProcessScheduledWorkItems(scheduledWorkItem);
            CloseSchedules(scheduledWorkItem);
        }

        /// <summary>
        /// Generates scheduled work items base off of scheduled items to generated.
        /// </summary>
        /// <param name="scheduledWorkItem">root entity that has schedules associated</param> 
        private void GenerateScheduledWorkItems(ScheduledEntityType scheduledWorkItem) {
            // Any value other than ChangeRequest, including Incident itself, takes the incident
            // path. ProcessScheduledWorkItems and CloseSchedules repeat the same mapping.
            switch ( scheduledWorkItem ) {
                case ScheduledEntityType.Incident:
                    GenerateScheduledIncidents();
                    break;
                case ScheduledEntityType.ChangeRequest:
                    GenerateScheduledChanges();
                    break;
                default:
                    GenerateScheduledIncidents();
                    break;
            }
        }

        /// <summary>
        /// Generates scheduled changes based off of defined scheduled change criteria.
        /// </summary>
        private void GenerateScheduledChanges() {
            // Declared once for the whole method. It is only assigned inside the single-schedule
            // loop, where it chooses the time zone passed to the new-change notification.
            WorldTimeZoneInfo timeZone = null;

            // Both the recurring and the single query below use this span. It decides which
            // base-change fields come loaded with each schedule before GenerateChange copies them
            // into the new change.
            ChangeScheduleLoadSpan scheduleLoadSpan
                = new ChangeScheduleLoadSpan( true );
            scheduleLoadSpan.BaseChange.Source.Load = true;
            scheduleLoadSpan.BaseChange.GeneratedDate.Load = true;
            scheduleLoadSpan.BaseChange.ConversionDate.Load = true;
            scheduleLoadSpan.GenerationInterval.Load = true;
            scheduleLoadSpan.OccurrenceCount.Load = true;
            scheduleLoadSpan.LastOccurrenceDate.Load = true;
            scheduleLoadSpan.BaseChange.Priority.Load = true;
            scheduleLoadSpan.BaseChange.OtherCustomersToNotify.Load = true;
            scheduleLoadSpan.BaseChange.OtherRepsToNotify.Load = true;
            scheduleLoadSpan.BaseChange.Reason.Load = true;
            scheduleLoadSpan.BaseChange.Description.Load = true;
            scheduleLoadSpan.BaseChange.Results.Load = true;
            scheduleLoadSpan.BaseChange.AutoRouteLevel.Load = true;
            scheduleLoadSpan.BaseChange.Number.Load = true;
            scheduleLoadSpan.BaseChange.Status.Label.Load = true;
            scheduleLoadSpan.BaseChange.ChangeType.Load = true;
            scheduleLoadSpan.BaseChange.Customer.DisplayName.Load = true;
            scheduleLoadSpan.BaseChange.Company.Name.Load = true;
            scheduleLoadSpan.BaseChange.Category.Entry.Load = true;
            scheduleLoadSpan.BaseChange.Template.Load = true;
            scheduleLoadSpan.BaseChange.Group.Load = true;
            scheduleLoadSpan.BaseChange.Author.Load = true;
            scheduleLoadSpan.BaseChange.Assignee.Load = true;
            scheduleLoadSpan.BaseChange.Assets.Load = true;
            scheduleLoadSpan.BaseChange.AssociatedConfigurationItems.Load = true;
            scheduleLoadSpan.BaseChange.Impact.Name.Load = true;
            scheduleLoadSpan.BaseChange.Urgency.Name.Load = true;
            scheduleLoadSpan.BaseChange.ServiceContract.Name.Load = true;
            scheduleLoadSpan.BaseChange.AssigneeTimelineEvents.Load = true;
            scheduleLoadSpan.BaseChange.CategoryTimelineEvents.Load = true;
            scheduleLoadSpan.BaseChange.PriorityTimelineEvents.Load = true;
            scheduleLoadSpan.BaseChange.StatusTimelineEvents.Load = true;
            scheduleLoadSpan.BaseChange.OtherRepsToNotify.Load = true;

            // Recurring schedules are handled first. The third argument is false here and true in
            // CloseChangeSchedules.
            ChangeScheduleCollection scheduleCollection =
                ChangeScheduleCollectionService.GetByScheduleType(
                    scheduleLoadSpan,
                    ScheduleType.Recurring,
                    false
                );
            
            // Both variables live across loop iterations. Each schedule's RecurrenceType picks
            // which one is recomputed and which GenerateScheduledWorkItem overload receives it.
            DateTime nextScheduleDate = DateTime.MinValue;
            Dictionary<int, List<DateTime>> nextScheduleDictionary
                = new Dictionary<int, List<DateTime>>();

            #region scheduled work generation

            foreach ( ChangeSchedule schedule in scheduleCollection ) {
                // A fresh builder for each schedule, so the event raised below carries only this
                // schedule's messages.
                InnerErrorMessage = new StringBuilder();

                try {
                    // Daily, monthly and yearly each give one candidate date. Weekly gives a
                    // one-entry dictionary: the key is the number of selected days in the start
                    // week from the start day on, and the value is the list of dates still to
                    // generate.
                    switch ((int)schedule.RecurrenceType) {
                        case RecurrenceType.Daily:
                            nextScheduleDate = GetNextDailyOccurrence( schedule );
                            break;
                        case RecurrenceType.Weekly:
                            nextScheduleDictionary = GetNextWeeklyOccurrence( schedule );
                            break;
                        case RecurrenceType.Monthly:
                            nextScheduleDate = GetNextMonthlyOccurrence( schedule );
                            break;
                        case RecurrenceType.Yearly:
                            nextScheduleDate = GetNextYearlyOccurrence( schedule );
                            break;
                    }

                    if ( schedule.RecurrenceType == RecurrenceType.Weekly ) {
                        GenerateScheduledWorkItem( nextScheduleDictionary, schedule );
                    }
                    else {
                        GenerateScheduledWorkItem( nextScheduleDate, schedule );
                    }
                }
                catch ( Exception ex ) {
                    // Caught per schedule, so a failing schedule does not end the loop. The
                    // message is keyed by the base change number.
                    GetExceptionMessage( schedule.BaseChange.Number, ex,
                        "Error occurred processing schedule" );
                }

                if ( InnerErrorMessage.Length > 0 ) {
                    OnSchedulingError( new SchedulingErrorEventArgs( schedule.BaseChange,
                        new FenvoliaException( InnerErrorMessage.ToString() ) ) );
                }
            }
            #endregion

            // Second pass, over single schedules, with the same load span. The collection variable
            // now holds the single-schedule result.
            scheduleCollection = ChangeScheduleCollectionService.GetByScheduleType(
                    scheduleLoadSpan,
                    ScheduleType.Single,
                    false
                );

            #region Generate single changes meeting the generation time criteria

            ChangeNotificationService notificationSvc;
            foreach ( ChangeSchedule schedule in scheduleCollection ) {
                InnerErrorMessage = new StringBuilder();
                try {
                    DateTime currentDate = DateTime.Now;                    

                    // GenerationInterval is in minutes. With a ConversionDate of 09:00 and a
                    // GenerationInterval of 120, the schedule qualifies from 07:00 on. A single
                    // schedule does not copy its base: the base change itself, loaded by
                    // identifier, is saved with a generated date and the Schedule source.
                    if ( schedule.BaseChange.ConversionDate.AddMinutes( -schedule.GenerationInterval )
                        <= currentDate ) {
                        Change newChange = new Change( schedule.BaseChange.Identifier );

                        newChange.GeneratedDate = currentDate;
                        // The conversion date, number, assignee and the assignee's time zone key
                        // are switched on in this object's load span. The assignee is read after
                        // the save to choose the notification time zone.
                        newChange.LoadSpan.ConversionDate.Load = true;
                        newChange.LoadSpan.Number.Load = true;
                        newChange.LoadSpan.Assignee.Load = true;
                        newChange.LoadSpan.Assignee.TimeZoneKey.Load = true;
                        newChange.ModifiedDate = currentDate;
                        newChange.ModifiedBy = new SupportRepresentative();
                        newChange.Source = IncidentSource.Schedule;

                        // Saved before the schedule is touched. If this save throws, the outer
                        // catch reports it and the schedule is not saved in this pass.
                        ChangeService.Save( newChange );

                        // The count and the completed flag go out in a single save. A single
                        // schedule produces exactly this one occurrence.
                        schedule.OccurrenceCount += 1;
                        schedule.ScheduleCompleted = true;
                        ChangeScheduleService.Save( schedule );


                        // Keyed by the base change number, which is the record just saved as the
                        // scheduled change.
                        ChangeAuditHistoryService.Save(
                            new ChangeAuditHistory {
                                CreatedDate = DateTime.Now,
                                ChangeNumber = schedule.BaseChange.Number,
                                Owner = new SupportRepresentative(),
                                Entry = AUDIT_HISTORY_SINGLE_CHANGE_GENERATION
                            }
                        );

                        notificationSvc = new ChangeNotificationService();

                        // The assignee's support center zone is used when the assignee exists and
                        // has a center. Otherwise the server's local zone is used.
                        if ( !newChange.Assignee.IsNew ) {
                            SupportCenter supportCenter
                                = SupportCentersService.GetForSupportRepresentative(
                                newChange.Assignee.Identifier
                                );
                            if ( supportCenter != null ) {
                                timeZone = supportCenter.TimeZone;
                            }
                        }
                        if ( timeZone == null ) {
                            timeZone = WorldTimeZone.LocalTimeZone;
                        }

                        // A FenvoliaException from sending is only logged, so the saved change
                        // stays and no scheduling event is raised for it. Any other exception type
                        // reaches the outer catch.
                        try {
                            notificationSvc.SendNotification(
                                    ChangeNotificationEvent.NewChangeAssigned,
                                    newChange,
                                    timeZone
                                    );
                        }
                        catch ( FenvoliaException ex ) {
                            LoggingManager.Publish( ex.Message );
                        }
                    }
                }
                catch ( Exception ex ) {
                    GetExceptionMessage( schedule.BaseChange.Number, ex,
                        "Error occurred processing schedule" );
                }

                if ( InnerErrorMessage.Length > 0 ) {
                    OnSchedulingError( new SchedulingErrorEventArgs( schedule.BaseChange,
                        new FenvoliaException( InnerErrorMessage.ToString() ) ) );
                }
            }

            #endregion
        }

        /// <summary>
        /// Generates scheduled incidents based off of defined scheduled incident criteria.
        /// </summary>
        private void GenerateScheduledIncidents() {
            // Same field set as the change version, for base incidents. GenerateIncident copies
            // these fields into each new ticket.
            ScheduleLoadSpan scheduleLoadSpan
                = new ScheduleLoadSpan( true );
            scheduleLoadSpan.BaseIncident.Source.Load = true;
            scheduleLoadSpan.BaseIncident.GeneratedDate.Load = true;
            scheduleLoadSpan.BaseIncident.ConversionDate.Load = true;
            scheduleLoadSpan.GenerationInterval.Load = true;
            scheduleLoadSpan.OccurrenceCount.Load = true;
            scheduleLoadSpan.LastOccurrenceDate.Load = true;
            scheduleLoadSpan.BaseIncident.Priority.Load = true;
            scheduleLoadSpan.BaseIncident.OtherCustomersToNotify.Load = true;
            scheduleLoadSpan.BaseIncident.IssueDescription.Load = true;
            scheduleLoadSpan.BaseIncident.IssueResolution.Load = true;
            scheduleLoadSpan.BaseIncident.AutoRouteLevel.Load = true;
            scheduleLoadSpan.BaseIncident.Number.Load = true;
            scheduleLoadSpan.BaseIncident.Status.Label.Load = true;
            scheduleLoadSpan.BaseIncident.Customer.DisplayName.Load = true;
            scheduleLoadSpan.BaseIncident.Company.Name.Load = true;
            scheduleLoadSpan.BaseIncident.Category.Entry.Load = true;
            scheduleLoadSpan.BaseIncident.Template.Load = true;
            scheduleLoadSpan.BaseIncident.Group.Load = true;
            scheduleLoadSpan.BaseIncident.Author.Load = true;
            scheduleLoadSpan.BaseIncident.Assignee.Load = true;
            scheduleLoadSpan.BaseIncident.Assets.Load = true;
            scheduleLoadSpan.BaseIncident.ShortDescription.Load = true;
            scheduleLoadSpan.BaseIncident.Impact.Name.Load = true;
            scheduleLoadSpan.BaseIncident.Urgency.Name.Load = true;
            scheduleLoadSpan.BaseIncident.AssociatedConfigurationItems.Load = true;
            scheduleLoadSpan.BaseIncident.ServiceContract.Name.Load = true;
            scheduleLoadSpan.BaseIncident.OtherRepsToNotify.Load = true;

            // Recurring incident schedules are processed first, followed by single schedules
            // further down.
            ScheduleCollection scheduleCollection =
                ScheduleCollectionService.GetByScheduleType(
                    scheduleLoadSpan,
                    ScheduleType.Recurring,
                    false
                );
            
            DateTime nextScheduleDate = DateTime.MinValue;
            Dictionary<int, List<DateTime>> nextScheduleDictionary = new Dictionary<int, List<DateTime>>();
            
            #region scheduled work generation
            
            // The loop body mirrors the change loop above. Each schedule gets its own builder,
            // candidate computation and event.
            foreach ( Schedule schedule in scheduleCollection ) {
                InnerErrorMessage = new StringBuilder();

                try {
                    switch ((int)schedule.RecurrenceType) {
                        case RecurrenceType.Daily:
                            nextScheduleDate = GetNextDailyOccurrence( schedule );
                            break;
                        case RecurrenceType.Weekly:
                            nextScheduleDictionary = GetNextWeeklyOccurrence( schedule );
                            break;
                        case RecurrenceType.Monthly:
                            nextScheduleDate = GetNextMonthlyOccurrence( schedule );
                            break;
                        case RecurrenceType.Yearly:
                            nextScheduleDate = GetNextYearlyOccurrence( schedule );
                            break;
                    }

                    if ( schedule.RecurrenceType == RecurrenceType.Weekly ) {
                        GenerateScheduledWorkItem( nextScheduleDictionary, schedule );
                    }
                    else {
                        GenerateScheduledWorkItem( nextScheduleDate, schedule );
                    }
                }
                catch ( Exception ex ) {
                    GetExceptionMessage( schedule.BaseIncident.Number, ex,
                        "Error occurred processing schedule" );
                }

                if ( InnerErrorMessage.Length > 0 ) {
                    OnSchedulingError( new SchedulingErrorEventArgs( schedule.BaseIncident,
                        new FenvoliaException( InnerErrorMessage.ToString() ) ) );
                }
            }

            #endregion

            // Single incident schedules come next, with the same load span as the recurring pass.
            scheduleCollection = ScheduleCollectionService.GetByScheduleType(
                    scheduleLoadSpan,
                    ScheduleType.Single,
                    false
                );

            #region Generate single incidents meeting the generation time criteria

            IncidentNotificationService notificationSvc;
            foreach ( Schedule schedule in scheduleCollection ) {
                InnerErrorMessage = new StringBuilder();
                try {
                    DateTime currentDate = DateTime.Now;                    

                    // This is the same generation test as for single changes. With a
                    // ConversionDate of 16:00 and a GenerationInterval of 30, the base incident
                    // becomes a scheduled ticket from 15:30 on.
                    if ( schedule.BaseIncident.ConversionDate.AddMinutes( -schedule.GenerationInterval )
                        <= currentDate ) {
                        // The base incident is updated in place rather than copied. Only the
                        // fields set below and those switched on in its load span are written.
                        Incident newIncident = new Incident( schedule.BaseIncident.Identifier );

                        newIncident.GeneratedDate = currentDate;
                        newIncident.LoadSpan.ConversionDate.Load = true;
                        newIncident.LoadSpan.Assignee.Load = true;
                        newIncident.ModifiedDate = currentDate;
                        newIncident.ModifiedBy = new SupportRepresentative();
                        newIncident.Source = IncidentSource.Schedule;

                        // SaveScheduledTicket is the save used while an incident is still in the
                        // scheduled state. ProcessScheduledIncidents later switches to
                        // SaveConvertedTicket.
                        IncidentService.SaveScheduledTicket( newIncident);

                        schedule.OccurrenceCount += 1;
                        schedule.ScheduleCompleted = true;
                        // The schedule is completed after one occurrence and saved only after the
                        // ticket save has succeeded.
                        ScheduleService.Save( schedule );
                        IncidentAuditHistoryService.Save(
                            new IncidentAuditHistory {
                                CreatedDate = DateTime.Now,
                                IncidentNumber = schedule.BaseIncident.Number,
                                Owner = new SupportRepresentative(),
                                Entry = AUDIT_HISTORY_SINGLE_INCIDENT_GENERATION
                            }
                        );

                        notificationSvc = new IncidentNotificationService();

                        // Unlike the change notifications, the incident notification takes no time
                        // zone argument.
                        try {
                            notificationSvc.SendNotification(
                                IncidentNotifcationEvent.NewTicketAssigned, newIncident );
                        }
                        catch ( FenvoliaException ex ) {
                            LoggingManager.Publish( ex.Message );
                        }
                    }
                }
                catch ( Exception ex ) {
                    GetExceptionMessage( schedule.BaseIncident.Number, ex,
                        "Error occurred processing schedule" );
                }

                if ( InnerErrorMessage.Length > 0 ) {
                    OnSchedulingError( new SchedulingErrorEventArgs( schedule.BaseIncident,
                        new FenvoliaException( InnerErrorMessage.ToString() ) ) );
                }
            }

            #endregion
        }

        /// <summary>
        /// Generates a scheduled work item from the associated criteria.
        /// </summary>
        /// <param name="nextScheduleDate">The next scheduled date.</param>
        /// <param name="schedule">schedule to generate work item for</param>
        private void GenerateScheduledWorkItem( DateTime nextScheduleDate,
            IScheduleMember schedule ) {
            // Decides, for one candidate date, whether the schedule advances and whether a work
            // item is made. A candidate that is not yet within GenerationInterval minutes of now
            // changes nothing, and nothing is saved for it.
            DateTime currentDate = DateTime.Now;
            

            bool generateWorkItem = false;
            bool updateSchedule = false;
            // DateTime.MinValue in EndDate means no end date, which is the end-after-a-count form.
            if ( schedule.EndDate == DateTime.MinValue ) {
                if ( nextScheduleDate.AddMinutes( -schedule.GenerationInterval ) <=
                    currentDate ) {
                    schedule.OccurrenceCount += 1;
                    schedule.LastOccurrenceDate = nextScheduleDate;

                    // This is an equality test. With EndAfterOcc 5, the fifth generated occurrence
                    // completes the schedule. With EndAfterOcc 0 the count, already at least 1
                    // here, never matches, so this branch does not complete the schedule.
                    if ( schedule.OccurrenceCount == schedule.EndAfterOcc ) {
                        schedule.ScheduleCompleted = true;
                    }

                    updateSchedule = true;
                    generateWorkItem = true;
                }
            }
            else {
                // Only the date part of the candidate is compared, so a candidate on the same
                // calendar day as EndDate is still inside the range.
                bool matchesEndDate = nextScheduleDate.Date <= schedule.EndDate;
                if ( matchesEndDate && nextScheduleDate.AddMinutes( -schedule.GenerationInterval ) <=
                    currentDate ) {
                    schedule.OccurrenceCount += 1;
                    schedule.LastOccurrenceDate = nextScheduleDate;
                    updateSchedule = true;
                    generateWorkItem = true;
                }
                else if ( !matchesEndDate ) {
                    schedule.ScheduleCompleted = true;
                    updateSchedule = true;
                }
            }

            // The schedule is saved before the work item is created. The advanced count and
            // LastOccurrenceDate are therefore stored even if GenerateIncident or GenerateChange
            // then reports an error.
            UpdateSchedule( schedule, updateSchedule );
            GenerateWorkItem( schedule, generateWorkItem, nextScheduleDate );
        }

        /// <summary>
        /// Generates a scheduled work item from the associated criteria.
        /// </summary>
        /// <param name="nextScheduleDictionary">The next scheduled date.</param>
        /// <param name="schedule">schedule to generate work item for</param>
        private void GenerateScheduledWorkItem( Dictionary<int, List<DateTime>> nextScheduleDictionary,
            IScheduleMember schedule ) {
            // Handles the weekly candidate list from GetNextWeeklyOccurrence. The list is in
            // Sunday-to-Saturday order within one week, so once one date is not yet due, the loop
            // stops. Each generated date adds one to OccurrenceCount, but only a week counter is
            // compared with EndAfterOcc.
            int key = 0;
            List<DateTime> nextScheduleDates = new List<DateTime>();

            DateTime currentDate = DateTime.Now;
            bool generateWorkItem = false;
            bool updateSchedule = false;
            int daysPerWeek = 0;
            int weekCount = 0;
            int countPostEndAfterMetOrNegative = 0;

            #region grab keys and values

            // The dictionary from GetNextWeeklyOccurrence holds exactly one entry. This loop just
            // unpacks it into key and the date list.
            foreach ( KeyValuePair<int, List<DateTime>> entry in nextScheduleDictionary ) {
                key = entry.Key;
                nextScheduleDates = entry.Value; 
            }                       

            #endregion
            
            #region count the number of selected days in the week

            // Bits 1 through 64 stand for Sunday through Saturday, the same mapping that
            // GetNextWeeklyOccurrence and handleFlaggedDays use. For example, Monday, Wednesday
            // and Friday (2 + 8 + 32 = 42) give daysPerWeek 3.
            WeekDays flaggedDays = (WeekDays)schedule.ScheduleData2;
            if ( ( 1 & flaggedDays ) > 0 ) {
                daysPerWeek += 1;
            }
            if ( ( 2 & flaggedDays ) > 0 ) {
                daysPerWeek += 1;
            }
            if ( ( 4 & flaggedDays ) > 0 ) {
                daysPerWeek += 1;
            }
            if ( ( 8 & flaggedDays ) > 0 ) {
                daysPerWeek += 1;
            }
            if ( ( 16 & flaggedDays ) > 0 ) {
                daysPerWeek += 1;
            }
            if ( ( 32 & flaggedDays ) > 0 ) {
                daysPerWeek += 1;
            }
            if ( ( 64 & flaggedDays ) > 0 ) {
                daysPerWeek += 1;
            }

            #endregion

            #region calculate how many weeks in this run cross the end after occurrence

            // Turns OccurrenceCount into the number of weeks already finished, counting the
            // partial start week as one. With key 2 and three days a week: a count of 0 or 1 gives
            // 0, 2 gives 1, 4 gives 1 + 2 / 3 = 1 by integer division, and 5 gives 2. With key 0
            // the start week held no selected day, so a count of 6 gives 6 / 3 = 2.
            if ( schedule.OccurrenceCount < key ||
                        ( schedule.OccurrenceCount == 0 ) ) {
                countPostEndAfterMetOrNegative = 0;
            }
            else if ( schedule.OccurrenceCount == key ) {
                countPostEndAfterMetOrNegative = 1;
            }
            else if ( key == 0 ) {
                countPostEndAfterMetOrNegative = schedule.OccurrenceCount / daysPerWeek;
            }
            else {
                countPostEndAfterMetOrNegative =
                    ( 1 + ( schedule.OccurrenceCount - key ) / daysPerWeek );
            }

            #endregion

            #region generate for all or until end after is met

            // Each date is handled on its own, with its own save and generation, so dates handled
            // before a failure stay recorded.
            foreach ( DateTime nextScheduleDate in nextScheduleDates ) {
                #region process retroactively for next schedule dictionary

                generateWorkItem = false;
                updateSchedule = false;

                // counter advances once per candidate date, whether or not that date is generated,
                // and this class never resets it. GenerateIncident and GenerateChange multiply it
                // by 10 ms to space the times they pass to UniqueNumberGenerator.
                counter++;

                if ( schedule.EndDate == DateTime.MinValue ) {
                    if ( nextScheduleDate.AddMinutes( -schedule.GenerationInterval ) <=
                        currentDate ) {
                        schedule.OccurrenceCount += 1;
                        // Only the list's last date closes the week. LastOccurrenceDate becomes
                        // that week's Sunday at the same time of day, which is the base
                        // GetNextWeeklyOccurrence adds 7 × ScheduleData1 days to, and the
                        // finished-week count rises by one. A run that stops partway leaves
                        // LastOccurrenceDate on the previous week, so the next run rebuilds the
                        // rest of this week.
                        if ( weekCount == nextScheduleDates.Count - 1 ) {
                            schedule.LastOccurrenceDate = nextScheduleDate.AddDays(
                                -(int)nextScheduleDate.DayOfWeek );
                            countPostEndAfterMetOrNegative += 1;
                        }
                        // Checked after every generated date, but the week count only moves on a
                        // week's final date. With EndAfterOcc 3, the schedule completes when the
                        // third week's last date is generated.
                        if ( countPostEndAfterMetOrNegative == schedule.EndAfterOcc ) {
                            schedule.ScheduleCompleted = true;
                        }


                        updateSchedule = true;
                        generateWorkItem = true;
                    }
                    else {
                        // This date is not yet due. The later dates in the list fall later in the
                        // same week, so none of them is due either.
                        break;
                    }
                }
                else {
                    // Same date-only end test as the single-date overload: a candidate on
                    // EndDate's calendar day still counts.
                    bool matchesEndDate = nextScheduleDate.Date <= schedule.EndDate;
                    if ( matchesEndDate && nextScheduleDate.AddMinutes( -schedule.GenerationInterval ) <=
                        currentDate ) {
                        schedule.OccurrenceCount += 1;
                        if ( weekCount == nextScheduleDates.Count - 1 ) {
                            schedule.LastOccurrenceDate = nextScheduleDate.AddDays(
                                -(int)nextScheduleDate.DayOfWeek );
                        }
                        generateWorkItem = true;
                        updateSchedule = true;
                    }
                    else if ( !matchesEndDate ) {
                        // Past the end date. If this is the first date in the list, the schedule
                        // is completed. If earlier dates were just generated, the loop only stops,
                        // and a later run reaches this branch with the past-end date first.
                        if ( weekCount > 0 ) {
                            break;
                        }
                        else {
                            schedule.ScheduleCompleted = true;
                            updateSchedule = true;
                            break;
                        }
                    }
                    else {
                        break;
                    }
                }
                // Saves and generates per date, in the same save-then-generate order as the
                // single-date overload.
                UpdateSchedule( schedule, updateSchedule );
                GenerateWorkItem( schedule, generateWorkItem, nextScheduleDate );
                weekCount++;
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Updates the schedule based off of criteria.
        /// </summary>
        /// <param name="schedule">schedule to generate work item for</param>
        /// <param name="updateSchedule">calculated whether or not to update the schedule</param>
        private void UpdateSchedule( IScheduleMember schedule, bool updateSchedule ) {
            // Dispatches on the runtime type, so one IScheduleMember path serves both incident and
            // change schedules. Any other implementation is neither saved nor generated.
            if ( schedule is Schedule ) {
                if ( updateSchedule ) {
                    ScheduleService.Save( (Schedule)schedule );
                }
            }
            else if ( schedule is ChangeSchedule ) {
                if ( updateSchedule ) {
                    ChangeScheduleService.Save( (ChangeSchedule)schedule );
                }
            }            
        }

        /// <summary>
        /// Generate a work item based off of the schedule criteria.
        /// </summary>
        /// <param name="schedule">schedule to generate work item for</param>
        /// <param name="generateWorkItem">calculated whether or not to generate a work item</param>
        /// <param name="nextScheduleDate">calculated next schedule date</param>
        private void GenerateWorkItem( IScheduleMember schedule, bool generateWorkItem, DateTime nextScheduleDate ) {
            // Schedule maps to an incident copy and ChangeSchedule to a change copy. The cast of
            // BaseEntity assumes it matches the schedule kind.
            if ( schedule is Schedule ) {
                if ( generateWorkItem ) {
                    GenerateIncident( (Incident)schedule.BaseEntity, nextScheduleDate );
                }
            }
            else if ( schedule is ChangeSchedule ) {
                if ( generateWorkItem ) {
                    GenerateChange( (Change)schedule.BaseEntity, nextScheduleDate );
                }
            }
        }

        /// <summary>
        /// Generates an incident based off of schedule criteria.
        /// </summary>
        /// <param name="incident">incident to base generation off of</param>
        /// <param name="nextScheduleDate">calculate next schedule date</param>
        private void GenerateIncident( Incident incident, DateTime nextScheduleDate ) {
            // Builds a new incident from the recurring schedule's base incident. Most references
            // are rebuilt from identifiers only, text and collections are assigned directly, and
            // escalation and warning state starts at zero or false. It is saved as a scheduled
            // ticket, and then CopyIncidentData, the audit entries, the notification and the
            // ScheduleRelationship follow, with no transaction around them.
            Incident newIncident = new Incident();

            // Replaces the shared builder, so the event raised at the end describes only this
            // generation.
            InnerErrorMessage = new StringBuilder();

            try {
                newIncident.Assets = incident.Assets;
                newIncident.AssociatedConfigurationItems = incident.AssociatedConfigurationItems;
                newIncident.Assignee = new SupportRepresentative( incident.Assignee.Identifier );
                newIncident.Author = new SupportRepresentative( incident.Author.Identifier );
                newIncident.AutoRouteLevel = incident.AutoRouteLevel;
                newIncident.Category = new Category( incident.Category.Identifier );
                // The occurrence date becomes the conversion date. ProcessScheduledIncidents
                // switches the ticket to the schedule's start status once this time has passed.
                newIncident.ConversionDate = nextScheduleDate;
                newIncident.CreatedDate = DateTime.Now;
                newIncident.Customer = new Customer( incident.Customer.Identifier );
                newIncident.Company = new Company( incident.Company.Identifier );
                // The generated, escalation and modified dates all reuse this one CreatedDate
                // value, so they match exactly.
                newIncident.GeneratedDate = newIncident.CreatedDate;
                newIncident.Group = new Group( incident.Group.Identifier );
                newIncident.Guid = Guid.NewGuid();
                newIncident.IssueDescription = incident.IssueDescription;
                newIncident.IssueResolution = incident.IssueResolution;
                newIncident.LastEscalationDate = newIncident.GeneratedDate;
                newIncident.MissedEmergencyEscalationsCount = 0;
                newIncident.MissedEscalationsCount = 0;
                newIncident.ModifiedBy = new SupportRepresentative();
                newIncident.ModifiedDate = newIncident.GeneratedDate;
                //Generate a unique number from the current date and time
                //and add 10 ms for each object so incident generation order is valid
                newIncident.Number = UniqueNumberGenerator.GetUniqueNumber( 
                    DateTime.Now.AddMilliseconds( counter * 10 ) );
                newIncident.CustomNumber = IncidentCustomNumberConfigService.GetIncidentCustomNumber();
                newIncident.OtherCustomersToNotify = incident.OtherCustomersToNotify;
                newIncident.OtherRepsToNotify = incident.OtherRepsToNotify;
                // PreviousAssignee starts as the same representative as Assignee.
                newIncident.PreviousAssignee = new SupportRepresentative( newIncident.Assignee.Identifier );
                newIncident.Priority = incident.Priority;
                newIncident.RouteCount = 0;
                newIncident.ScheduledConversionWarningSent = false;
                newIncident.SlaAutoReassignmentWarningSent = false;
                newIncident.SlaClosureNotificationStatus = IncidentClosureNotificationStatus.Unknown;
                newIncident.SlaPriorityWarningSent = false;
                newIncident.Source = IncidentSource.Schedule;
                newIncident.Status = new IncidentStatus( incident.Status.Identifier );
                newIncident.Template = new IncidentTemplate( incident.Template.Identifier );
                newIncident.Impact = new Impact( incident.Impact.Identifier );
                newIncident.Urgency = new Urgency( incident.Urgency.Identifier );
                newIncident.ServiceContract =
                    new ServiceContract( incident.ServiceContract.Identifier );
                newIncident.ShortDescription = incident.ShortDescription;

                newIncident.LoadSpan.AssigneeTimelineEvents.Load = true;
                newIncident.LoadSpan.CategoryTimelineEvents.Load = true;
                newIncident.LoadSpan.PriorityTimelineEvents.Load = true;
                newIncident.LoadSpan.StatusTimelineEvents.Load = true;

                // CopyIncidentData, the history entries and the relationship all run only after
                // this save has succeeded.
                IncidentService.SaveScheduledTicket( newIncident );
                IncidentService.CopyIncidentData( incident, newIncident );

                // Writes one entry on the base incident and one on the new ticket, linking each to
                // the other.
                AddIncidentGenerationHistoryEntry( incident, newIncident );

                IncidentNotificationService notificationSvc
                    = new IncidentNotificationService();

                try {
                    notificationSvc.SendNotification(
                        IncidentNotifcationEvent.NewTicketAssigned, newIncident );
                }
                catch ( FenvoliaException ex ) {
                    LoggingManager.Publish( ex.Message );
                }

                // Records the base incident as parent and the new ticket as child, each built from
                // its identifier alone.
                ScheduleRelationshipService.Save( new ScheduleRelationship {
                    Parent = new Incident( incident.Identifier ),
                    Child = new Incident( newIncident.Identifier )
                }
                );
            }
            catch ( Exception ex ) {
                // A failure after the save leaves the saved ticket in place. The error is reported
                // against the base incident's number.
                GetExceptionMessage( incident.Number, ex,
                    "Error occurred generating scheduled ticket from schedule" );
            }

            if ( InnerErrorMessage.Length > 0 ) {
                OnSchedulingError( new SchedulingErrorEventArgs( incident,
                    new FenvoliaException( InnerErrorMessage.ToString() ) ) );
            }
        }

        /// <summary>
        /// Generates a change based off of schedule criteria.
        /// </summary>
        /// <param name="change">change to base generation off of</param>
        /// <param name="nextScheduleDate">calculate next schedule date</param>
        private void GenerateChange( Change change, DateTime nextScheduleDate ) {
            // Same copy as GenerateIncident, with a ChangeType, Reason, Description and Results in
            // place of the issue text. Everything from building the change to saving the
            // ChangeScheduleRelationship runs in one transaction, committed at the end and rolled
            // back on any exception. The notification is sent before the relationship save and the
            // commit, so a rollback does not undo it.
            Change newChange = new Change();

            InnerErrorMessage = new StringBuilder();
            WorldTimeZoneInfo timeZone = null;

            try {
                // Opened before any save. If BeginTransaction itself throws, the catch rolls back
                // only when InTransaction reports an active transaction.
                TransactionManager.BeginTransaction();

                newChange.Assets = change.Assets;
                newChange.AssociatedConfigurationItems = change.AssociatedConfigurationItems;
                newChange.Assignee = new SupportRepresentative( change.Assignee.Identifier );
                newChange.Author = new SupportRepresentative( change.Author.Identifier );
                newChange.AutoRouteLevel = change.AutoRouteLevel;
                newChange.Category = new Category( change.Category.Identifier );
                newChange.ChangeType = change.ChangeType;
                newChange.ConversionDate = nextScheduleDate;
                newChange.CreatedDate = DateTime.Now;
                newChange.Customer = new Customer( change.Customer.Identifier );
                newChange.Company = new Company( change.Company.Identifier );
                newChange.GeneratedDate = newChange.CreatedDate;
                newChange.Group = new Group( change.Group.Identifier );
                newChange.Guid = Guid.NewGuid();
                newChange.Reason = change.Reason;
                newChange.Description = change.Description;
                newChange.Results = change.Results;
                newChange.GeneratedDate = newChange.GeneratedDate;
                newChange.MissedEmergencyEscalationsCount = 0;
                newChange.ModifiedBy = new SupportRepresentative();
                newChange.ModifiedDate = newChange.GeneratedDate;
                //Generate a unique number from the current date and time
                //and add 10 ms for each object so change generation order is valid
                newChange.Number = UniqueNumberGenerator.GetUniqueNumber( 
                    DateTime.Now.AddMilliseconds( counter * 10 ) );
                // The change takes its custom number from the same
                // IncidentCustomNumberConfigService call the incident path uses.
                newChange.CustomNumber = IncidentCustomNumberConfigService.GetIncidentCustomNumber();
                newChange.OtherCustomersToNotify = change.OtherCustomersToNotify;
                newChange.OtherRepsToNotify = change.OtherRepsToNotify;
                newChange.PreviousAssignee = new SupportRepresentative( newChange.Assignee.Identifier );
                newChange.Priority = change.Priority;
                newChange.RouteCount = 0;
                newChange.ScheduledConversionWarningSent = false;
                newChange.SlaAutoReassignmentWarningSent = false;
                newChange.SlaPriorityWarningSent = false;
                newChange.Source = IncidentSource.Schedule;
                newChange.Status = new ChangeStatus( change.Status.Identifier );
                newChange.Template = new ChangeTemplate( change.Template.Identifier );
                newChange.Impact = new Impact( change.Impact.Identifier );
                newChange.Urgency = new Urgency( change.Urgency.Identifier );
                newChange.ServiceContract =
                    new ServiceContract( change.ServiceContract.Identifier );

                newChange.LoadSpan.AssigneeTimelineEvents.Load = true;
                newChange.LoadSpan.CategoryTimelineEvents.Load = true;
                newChange.LoadSpan.PriorityTimelineEvents.Load = true;
                newChange.LoadSpan.StatusTimelineEvents.Load = true;

                // Written before ChangeService.Save, using the number already set on newChange
                // above. The parent-side entry is written after CopyChangeData.
                AddChangeGenerationChildHistoryEntry( change, newChange );
                ChangeService.Save( newChange,
                    SaveEventType.SaveScheduled );
                ChangeService.CopyChangeData( change, newChange );
                AddChangeGenerationParentHistoryEntry( change, newChange );

                ChangeNotificationService notificationSvc = new ChangeNotificationService();                

                // The zone comes from the base change's assignee's support center, falling back to
                // the server's local zone. Here it is a fresh local variable for each call.
                if ( !change.Assignee.IsNew ) {
                    SupportCenter supportCenter
                        = SupportCentersService.GetForSupportRepresentative(
                        change.Assignee.Identifier
                        );
                    if ( supportCenter != null ) {
                        timeZone = supportCenter.TimeZone;
                    }
                }
                if ( timeZone == null ) {
                    timeZone = WorldTimeZone.LocalTimeZone;
                }

                try {
                    notificationSvc.SendNotification(
                        ChangeNotificationEvent.NewChangeAssigned,
                        newChange,
                        timeZone
                    );
                }
                catch ( FenvoliaException ex ) {
                    LoggingManager.Publish( ex.Message );
                }


                ChangeScheduleRelationshipService.Save( new ChangeScheduleRelationship {
                    Parent = new Change( change.Identifier ),
                    Child = new Change( newChange.Identifier )
                }
                );

                // Commit is the last step. Reaching it means every save, copy and history write
                // above succeeded.
                TransactionManager.ActiveTransaction.Commit();
            }
            catch ( Exception ex ) {
                // The rollback receives the exception, which is then collected into the error text
                // and raised as an event, not rethrown.
                if ( TransactionManager.InTransaction ) {
                    TransactionManager.ActiveTransaction.Rollback( ex );
                }

                GetExceptionMessage( change.Number, ex,
                    "Error occurred generating scheduled change from schedule" );
            }

            if ( InnerErrorMessage.Length > 0 ) {
                OnSchedulingError( new SchedulingErrorEventArgs( change,
                    new FenvoliaException( InnerErrorMessage.ToString() ) ) );
            }
        }

        /// <summary>
        /// Processes scheduled work items based off of scheduled items to process.
        /// </summary>
        /// <param name="scheduledWorkItem">root entity that has schedules associated</param> 
        private void ProcessScheduledWorkItems( ScheduledEntityType scheduledWorkItem ) {
            switch ( scheduledWorkItem ) {
                case ScheduledEntityType.Incident:
                    ProcessScheduledIncidents();
                    break;
                case ScheduledEntityType.ChangeRequest:
                    ProcessScheduledChanges();
                    break;
                default:
                    ProcessScheduledIncidents();
                    break;
            }
        }

        /// <summary>
        /// Processes scheduled incidents based off of defined scheduled criteria.
        /// </summary>
        private void ProcessScheduledIncidents() {
            // Conversion step for incidents whose status type is Scheduled. Once ConversionDate
            // has passed, an incident is switched to its schedule's StartStatus. Before that, a
            // single warning is sent when the warning window has opened during business hours.
            // Incidents missing either date are skipped.
            IncidentLoadSpan scheduledLoadSpan = new IncidentLoadSpan( false );
            scheduledLoadSpan.ConversionDate.Load = true;
            scheduledLoadSpan.GeneratedDate.Load = true;
            scheduledLoadSpan.Status.Load = true;
            scheduledLoadSpan.Assignee.Load = true;
            // All EffectiveSla properties are loaded because the warning check passes that SLA to
            // IsDateInsideBusinessHours.
            scheduledLoadSpan.EffectiveSla.LoadAllProperties();
            scheduledLoadSpan.ScheduledConversionWarningSent.Load = true;
            scheduledLoadSpan.LastEscalationDate.Load = true;
            scheduledLoadSpan.CreatedDate.Load = true;
            scheduledLoadSpan.FollowupDate.Load = true;
            scheduledLoadSpan.ModifiedDate.Load = true;
            scheduledLoadSpan.ModifiedBy.Load = true;
            scheduledLoadSpan.Category.ServiceLevelAgreement.Name.Load = true;
            scheduledLoadSpan.Customer.ServiceLevelAgreement.Name.Load = true;
            scheduledLoadSpan.Company.ServiceLevelAgreement.Name.Load = true;
            scheduledLoadSpan.Template.Category.ServiceLevelAgreement.Name.Load = true;
            scheduledLoadSpan.Template.ServiceLevelAgreement.Name.Load = true;
            scheduledLoadSpan.Parent.Load = true;
            scheduledLoadSpan.MissedEmergencyEscalationsCount.Load = true;
            scheduledLoadSpan.Source.Load = true;
            scheduledLoadSpan.Number.Load = true;
            scheduledLoadSpan.SlaClosureNotificationStatus.Load = true;
            scheduledLoadSpan.Priority.Load = true;
            scheduledLoadSpan.AutoRouteLevel.Load = true;
            scheduledLoadSpan.Author.Load = true;
            scheduledLoadSpan.AssigneeTimelineEvents.Load = true;
            scheduledLoadSpan.CategoryTimelineEvents.Load = true;
            scheduledLoadSpan.PriorityTimelineEvents.Load = true;
            scheduledLoadSpan.StatusTimelineEvents.Load = true;
            scheduledLoadSpan.ServiceContract.Load = true;
                        
            // Load span for GetScheduleForIncident. The start status, with its type and label,
            // feeds the new status and the audit text, and WarningInterval drives the warning.
            ScheduleLoadSpan scheduleLoadSpan = new ScheduleLoadSpan( false );
            scheduleLoadSpan.StartStatus.Load = true;
            scheduleLoadSpan.StartStatus.Type.Load = true;
            scheduleLoadSpan.StartStatus.Label.Load = true;
            scheduleLoadSpan.ScheduleType.Load = true;
            scheduleLoadSpan.ScheduleCompleted.Load = true;
            scheduleLoadSpan.WarningInterval.Load = true;
            
            IncidentCollection scheduledTicketCollection =
                IncidentCollectionService.Get( scheduledLoadSpan,
                IncidentStatusTypes.Scheduled );
            DateTime currentDate;
            Schedule schedule;

            IncidentNotificationService notificationSvc;
            IncidentNotificationService warningNotification;
            foreach ( Incident incident in scheduledTicketCollection ) {
                currentDate = DateTime.Now;
                InnerErrorMessage = new StringBuilder();
                
                // DateTime.MinValue in either date means unset. Such an incident is left alone and
                // raises no error.
                if ( incident.GeneratedDate != DateTime.MinValue &&
                    incident.ConversionDate != DateTime.MinValue ) {

                    #region process status change

                    if ( incident.ConversionDate <= currentDate ) {
                        schedule = ScheduleService.GetScheduleForIncident( scheduleLoadSpan,
                            incident );
                        // A returned schedule that IsNew is treated as not found, and that case is
                        // reported with the ticket number instead of converting.
                        if ( !schedule.IsNew ) {
                            try {
                                incident.Status = IncidentStatusService.Get(
                                    schedule.StartStatus.Identifier,
                                    scheduleLoadSpan.StartStatus );
                                // Conversion restarts the ticket's clocks. The created, escalation
                                // and modified dates become now, and the follow-up date becomes
                                // now plus SysConfig.Incident.Followup.Days; with 3 configured, it
                                // is three days later.
                                incident.CreatedDate = currentDate;
                                incident.FollowupDate = currentDate.AddDays(
                                    SysConfig.Incident.Followup.Days );
                                incident.LastEscalationDate = currentDate;
                                incident.ModifiedDate = currentDate;
                                incident.LoadSpan.CurrentSlaMatrix.Load = true;
                                incident.ModifiedBy = new SupportRepresentative();
                                IncidentService.SaveConvertedTicket( incident );

                                // Only single schedules are completed by conversion. A recurring
                                // schedule stays open for later occurrences.
                                if ( schedule.ScheduleType == ScheduleType.Single ) {
                                    schedule.ScheduleCompleted = true;
                                    ScheduleService.Save( schedule );
                                }

                                // Dated 2 ms before currentDate. The target status is shown as its
                                // bare label when the label is exactly "Open", and otherwise as
                                // "Label (Type)", so a label "Awaiting Parts" with type T reads
                                // "Awaiting Parts (T)".
                                IncidentAuditHistoryService.Save(
                                    new IncidentAuditHistory {
                                        CreatedDate = currentDate.AddMilliseconds( -2 ),
                                        Entry = string.Format( AUDIT_HISTORY_STATUS_CHANGE,
                                            "Scheduled",
                                            schedule.StartStatus.Label == "Open"
                                            ? schedule.StartStatus.Label
                                            : string.Format( "{0} ({1})",
                                            schedule.StartStatus.Label,
                                            schedule.StartStatus.Type ) ),
                                        IncidentNumber = incident.Number,
                                        Owner = new SupportRepresentative()
                                    }
                                );

                                // A FenvoliaException from the notification is only logged, and
                                // the conversion above stays saved. Any other exception reaches
                                // the outer catch and is reported for this incident.
                                notificationSvc = new IncidentNotificationService();
                                // A FenvoliaException from the notification is only logged, and the
                                // conversion above stays saved. Any other exception reaches the
                                // outer catch and is reported for this incident.
                                try {
                                    notificationSvc.SendNotification(
                                        IncidentNotifcationEvent.ScheduledToOpen, incident );
                                }
                                catch ( FenvoliaException ex ) {
                                    LoggingManager.Publish( ex.Message );
                                }

                            }
                            catch ( Exception ex ) {
                                GetExceptionMessage( incident.Number, ex,
                                    "Error occurred changing status to an open status for " +
                                    "scheduled ticket" );
                            }
                        }
                        else {
                            // Reported for this ticket, but the loop continues with the next
                            // incident.
                            InnerErrorMessage.AppendFormat(
                                "Schedule could not be found for scheduled ticket {0}",
                                incident.Number );
                            InnerErrorMessage.Append( Environment.NewLine );
                        }
                    }
                    #endregion

                    #region send warning

                    else if ( !incident.ScheduledConversionWarningSent &&
                        ServiceLevelAgreementService.IsDateInsideBusinessHours(
                        ConvertDateToRepTimeZone( currentDate, incident.Assignee ),
                        incident.EffectiveSla ) ) {
                        // Reached only when the conversion date has not passed, no warning has
                        // been sent, and the current time in the assignee's zone is inside the
                        // SLA's business hours. Outside those hours, the warning waits for a later
                        // run.
                        schedule =
                            ScheduleService.GetScheduleForIncident( scheduleLoadSpan, incident );
                        if ( !schedule.IsNew ) {
                            // A WarningInterval of 0 or less disables the warning. With a
                            // ConversionDate of 14:00 and a WarningInterval of 90, the warning
                            // goes out on the first run inside business hours at or after 12:30.
                            if ( schedule.WarningInterval > 0 ) {
                                if ( incident.ConversionDate.AddMinutes(
                                    -schedule.WarningInterval ) <= currentDate ) {
                                    try {
                                        // The flag is set and saved before sending. A send that
                                        // fails with a FenvoliaException is therefore logged and
                                        // not attempted again on later runs.
                                        incident.ScheduledConversionWarningSent = true;
                                        incident.ModifiedDate = currentDate;
                                        incident.ModifiedBy = new SupportRepresentative();
                                        IncidentService.SaveScheduledTicket(
                                            incident);

                                        warningNotification = new IncidentNotificationService();
                                        try {
                                            warningNotification.SendNotification(
                                                IncidentNotifcationEvent.ScheduledWarning,
                                                incident );
                                        }
                                        catch ( FenvoliaException ex ) {
                                            LoggingManager.Publish( ex.Message );
                                        }
                                    }
                                    catch ( Exception ex ) {
                                        GetExceptionMessage( incident.Number, ex,
                                            "Error occurred sending scheduled ticket " +
                                            "change to open warning for scheduled ticket" );
                                    }
                                }
                            }
                        }
                        else {
                            InnerErrorMessage.AppendFormat(
                                "Schedule could not be found for scheduled ticket {0}",
                                incident.Number );
                            InnerErrorMessage.Append( Environment.NewLine );
                        }
                    }

                    #endregion
                }
                // At most one event per incident, covering both the conversion and the warning
                // branch.
                if ( InnerErrorMessage.Length > 0 ) {
                    OnSchedulingError( new SchedulingErrorEventArgs( incident,
                        new FenvoliaException( InnerErrorMessage.ToString() ) ) );
                }
            }
        }

        /// <summary>
        /// Processes scheduled changes based off of defined scheduled criteria.
        /// </summary>
        private void ProcessScheduledChanges() {
            // Change version of the conversion step. It follows the same rules as the incident
            // one, does not move a follow-up date, and starts a workflow on conversion when the
            // change's template is a workflow template.
            WorldTimeZoneInfo timeZone = null;
            ChangeLoadSpan changeLoadSpan = new ChangeLoadSpan( false );
            changeLoadSpan.ConversionDate.Load = true;
            changeLoadSpan.GeneratedDate.Load = true;
            changeLoadSpan.Status.Load = true;
            changeLoadSpan.Assignee.Load = true;
            changeLoadSpan.EffectiveSla.LoadAllProperties();
            changeLoadSpan.ScheduledConversionWarningSent.Load = true;
            changeLoadSpan.LastEscalationDate.Load = true;
            changeLoadSpan.CreatedDate.Load = true;
            changeLoadSpan.ModifiedDate.Load = true;
            changeLoadSpan.ModifiedBy.Load = true;
            changeLoadSpan.Category.ServiceLevelAgreement.Name.Load = true;
            changeLoadSpan.Customer.ServiceLevelAgreement.Name.Load = true;
            changeLoadSpan.Company.ServiceLevelAgreement.Name.Load = true;
            changeLoadSpan.Template.Category.ServiceLevelAgreement.Name.Load = true;
            changeLoadSpan.Template.ServiceLevelAgreement.Name.Load = true;
            // IsWorkflowTemplate is loaded for the workflow check that runs after conversion.
            changeLoadSpan.Template.IsWorkflowTemplate.Load = true;
            changeLoadSpan.MissedEmergencyEscalationsCount.Load = true;
            changeLoadSpan.Source.Load = true;
            changeLoadSpan.Number.Load = true;
            changeLoadSpan.Priority.Load = true;
            changeLoadSpan.AutoRouteLevel.Load = true;
            changeLoadSpan.Author.Load = true;
            changeLoadSpan.AssigneeTimelineEvents.Load = true;
            changeLoadSpan.CategoryTimelineEvents.Load = true;
            changeLoadSpan.PriorityTimelineEvents.Load = true;
            changeLoadSpan.StatusTimelineEvents.Load = true;
            changeLoadSpan.ServiceContract.Load = true;

            ChangeScheduleLoadSpan changeScheduleLoadSpan = new ChangeScheduleLoadSpan( false );
            changeScheduleLoadSpan.StartStatus.Load = true;
            changeScheduleLoadSpan.StartStatus.Type.Load = true;
            changeScheduleLoadSpan.StartStatus.Label.Load = true;
            changeScheduleLoadSpan.ScheduleType.Load = true;
            changeScheduleLoadSpan.ScheduleCompleted.Load = true;
            changeScheduleLoadSpan.WarningInterval.Load = true;


            // Only changes whose status type is Scheduled are returned.
            ChangeCollection scheduledTicketCollection =
                ChangeCollectionService.Get( changeLoadSpan,
                ChangeStatusTypes.Scheduled );
            DateTime currentDate;
            ChangeSchedule schedule;

            ChangeNotificationService notificationSvc;
            ChangeNotificationService warningNotification;
            foreach ( Change change in scheduledTicketCollection ) {
                currentDate = DateTime.Now;

                // Resolved for every change before the date checks, including changes that end up
                // neither converted nor warned. The same zone goes to both the conversion and the
                // warning notification.
                if ( !change.Assignee.IsNew ) {
                    SupportCenter supportCenter
                        = SupportCentersService.GetForSupportRepresentative(
                        change.Assignee.Identifier
                        );
                    if ( supportCenter != null ) {
                        timeZone = supportCenter.TimeZone;
                    }
                }
                if ( timeZone == null ) {
                    timeZone = WorldTimeZone.LocalTimeZone;
                }

                InnerErrorMessage = new StringBuilder();

                if ( change.GeneratedDate != DateTime.MinValue &&
                    change.ConversionDate != DateTime.MinValue ) {

                    #region process status change

                    // A ConversionDate at or before now converts the change. Otherwise the else-if
                    // below handles the warning.
                    if ( change.ConversionDate <= currentDate ) {
                        schedule = ChangeScheduleService.GetScheduleForChange( changeScheduleLoadSpan,
                            change );
                        if ( !schedule.IsNew ) {
                            try {
                                change.Status = ChangeStatusService.Get(
                                    schedule.StartStatus.Identifier,
                                    changeScheduleLoadSpan.StartStatus );
                                change.CreatedDate = currentDate;
                                change.LastEscalationDate = currentDate;
                                change.ModifiedDate = currentDate;
                                change.ModifiedBy = new SupportRepresentative();
                                // SaveConverted marks the conversion save. The warning path below
                                // uses SaveScheduled because the change stays scheduled there.
                                ChangeService.Save( change, SaveEventType.SaveConverted );

                                // On conversion, the template's workflow definition is loaded and
                                // its first hierarchy item is pointed at this change. The
                                // hierarchy is then serialized into a new ChangeWorkflow and
                                // saved. After that, the workflow's changes are generated and the
                                // change's current workflow identifier is updated, in that order.
                                if ( !change.Template.IsNew
                                    && change.Template.IsWorkflowTemplate ) {
                                    ChangeWorkflow newWorkflow = new ChangeWorkflow();

                                    ChangeWorkflowHierarchy changeWorkflowHierarchy
                                        = new ChangeWorkflowHierarchy();
                                    ChangeWorkflowDefinitionLoadSpan definitionLoadSpan
                                        = new ChangeWorkflowDefinitionLoadSpan( true );
                                    ChangeWorkflowDefinition changeWorkflowDefinition
                                        = ChangeWorkflowDefinitionService.GetByTemplateId(
                                        change.Template.Identifier,
                                        definitionLoadSpan );
                                    changeWorkflowHierarchy = changeWorkflowDefinition.WorkflowHierarchy;
                                    // An empty Items list throws here. The outer catch reports it,
                                    // after the conversion save above has already happened.
                                    changeWorkflowHierarchy.Items[ 0 ].ChangeId = change.Identifier;
                                    newWorkflow.Workflow = changeWorkflowHierarchy.Serialize();

                                    ChangeWorkflowService.Save( newWorkflow );

                                    ChangeService.GenerateChangesForWorkflow(
                                        newWorkflow, new SupportRepresentative(),
                                        change.Identifier, false );
                                    ChangeService.UpdateCurrentWorkflowIdentifier( change, newWorkflow );
                                }

                                // As with incidents, only single schedules are completed when
                                // their change converts.
                                if ( schedule.ScheduleType == ScheduleType.Single ) {
                                    schedule.ScheduleCompleted = true;
                                    ChangeScheduleService.Save( schedule );
                                }

                                notificationSvc = new ChangeNotificationService();
                                try {
                                    // PreviousAssignee is switched on just before the notification
                                    // is sent.
                                    change.LoadSpan.PreviousAssignee.Load = true;
                                    notificationSvc.SendNotification(
                                        ChangeNotificationEvent.ScheduledToOpen,
                                        change,
                                        timeZone
                                    );
                                }
                                catch ( FenvoliaException ex ) {
                                    LoggingManager.Publish( ex.Message );
                                }

                            }
                            catch ( Exception ex ) {
                                GetExceptionMessage( change.Number, ex,
                                    "Error occurred changing status to an open status for " +
                                    "scheduled change" );
                            }
                        }
                        else {
                            InnerErrorMessage.AppendFormat(
                                "Schedule could not be found for scheduled change {0}",
                                change.Number );
                            InnerErrorMessage.Append( Environment.NewLine );
                        }
                    }
                    #endregion

                    #region send warning

                    else if ( !change.ScheduledConversionWarningSent &&
                        ServiceLevelAgreementService.IsDateInsideBusinessHours(
                        ConvertDateToRepTimeZone( currentDate, change.Assignee ),
                        change.EffectiveSla ) ) {
                        // Same warning window as for incidents: ConversionDate minus
                        // WarningInterval minutes, checked only inside the SLA's business hours.
                        schedule =
                            ChangeScheduleService.GetScheduleForChange( changeScheduleLoadSpan, change );
                        if ( !schedule.IsNew ) {
                            if ( schedule.WarningInterval > 0 ) {
                                if ( change.ConversionDate.AddMinutes(
                                    -schedule.WarningInterval ) <= currentDate ) {
                                    try {
                                        change.ScheduledConversionWarningSent = true;
                                        change.ModifiedDate = currentDate;
                                        change.ModifiedBy = new SupportRepresentative();
                                        // The warning flag is saved before the notification, so a
                                        // logged send failure is not retried.
                                        ChangeService.Save( change, SaveEventType.SaveScheduled );

                                        warningNotification = new ChangeNotificationService();
                                        try {
                                            warningNotification.SendNotification(
                                                ChangeNotificationEvent.ScheduledWarning,
                                                change,
                                                timeZone
                                            );
                                        }
                                        catch ( FenvoliaException ex ) {
                                            LoggingManager.Publish( ex.Message );
                                        }
                                    }
                                    catch ( Exception ex ) {
                                        GetExceptionMessage( change.Number, ex,
                                            "Error occurred sending scheduled change " +
                                            "change to open warning for scheduled change" );
                                    }
                                }
                            }
                        }
                        else {
                            InnerErrorMessage.AppendFormat(
                                "Schedule could not be found for scheduled change {0}",
                                change.Number );
                            InnerErrorMessage.Append( Environment.NewLine );
                        }
                    }

                    #endregion
                }
                if ( InnerErrorMessage.Length > 0 ) {
                    OnSchedulingError( new SchedulingErrorEventArgs( change,
                        new FenvoliaException( InnerErrorMessage.ToString() ) ) );
                }
            }
        }

        /// <summary>
        /// Process the closing of schedules based off of the status and schedule criteria.
        /// </summary>
        /// <param name="scheduledWorkItem">root entity that has schedules associated</param> 
        private void CloseSchedules( ScheduledEntityType scheduledWorkItem ) {
            switch ( scheduledWorkItem ) {
                case ScheduledEntityType.Incident:
                    CloseIncidentSchedules();
                    break;
                case ScheduledEntityType.ChangeRequest:
                    CloseChangeSchedules();
                    break;
                default:
                    CloseIncidentSchedules();
                    break;
            }
        }

        /// <summary>
        /// Process the closing of incident schedules based off of the status and schedule criteria.
        /// </summary>
        public void CloseIncidentSchedules() {
            // Closes the base incident of each recurring schedule returned for the true flag. This
            // happens only when the base is not already Closed and GetBaseIncidentChildCount
            // returns zero. The base gets the schedule's CloseStatus and is closed and modified
            // now by a default-constructed SupportRepresentative. A note with the short date and
            // the server's offset is passed to HandleSystemActionClosingIncident, and then the
            // incident and the audit entry are saved.
            ScheduleLoadSpan scheduleLoadSpan = new ScheduleLoadSpan( false );
            scheduleLoadSpan.ScheduleCompleted.Load = true;
            scheduleLoadSpan.BaseIncident.Status.Load = true;
            scheduleLoadSpan.BaseIncident.Status.Type.Load = true;
            scheduleLoadSpan.BaseIncident.Status.Label.Load = true;
            scheduleLoadSpan.BaseIncident.Number.Load = true;
            scheduleLoadSpan.CloseStatus.Load = true;
            scheduleLoadSpan.BaseIncident.Parent.Load = true;
            scheduleLoadSpan.BaseIncident.IssueResolution.Load = true;
            scheduleLoadSpan.BaseIncident.AssigneeTimelineEvents.Load = true;
            scheduleLoadSpan.BaseIncident.CategoryTimelineEvents.Load = true;
            scheduleLoadSpan.BaseIncident.PriorityTimelineEvents.Load = true;
            scheduleLoadSpan.BaseIncident.StatusTimelineEvents.Load = true;


            ScheduleCollection scheduleCollection =
                ScheduleCollectionService.GetByScheduleType( scheduleLoadSpan,
                ScheduleType.Recurring, true );
            DateTime currentDate;
            Incident incident;
            IncidentAuditHistory IncidentAuditHistory;
            DefaultDateFormatter dateFormatter;
            string dateString;
            foreach ( Schedule schedule in scheduleCollection ) {
                // Both checks run for every schedule. A base that is already Closed, or that still
                // has children counted, is skipped without an error and is checked again on the
                // next run.
                if ( schedule.BaseIncident.Status.Type != IncidentStatusTypes.Closed &&
                    IncidentCollectionService.GetBaseIncidentChildCount(
                    new Incident( schedule.BaseIncident.Identifier ) ) == 0 ) {
                    InnerErrorMessage = new StringBuilder();

                    try {
                        currentDate = DateTime.Now;
                        incident = new Incident( schedule.BaseIncident.Identifier,
                            scheduleLoadSpan.BaseIncident );
                        incident.Status = new IncidentStatus( schedule.CloseStatus.Identifier );
                        incident.ClosedBy = new SupportRepresentative();
                        incident.ClosedDate = currentDate;
                        incident.ModifiedBy = new SupportRepresentative();
                        incident.ModifiedDate = currentDate;
                        IncidentAuditHistory = new IncidentAuditHistory();
                        IncidentAuditHistory.CreatedDate = currentDate;
                        // The status type alone is shown when the label is exactly "Closed", and
                        // "Label (Type)" is shown otherwise.
                        IncidentAuditHistory.Entry = string.Format(
                            "- Originating schedule {0} status {1}.",
                            incident.Number,
                            incident.Status.Label.ToString() == "Closed"
                            ? incident.Status.Type.ToString()
                            : string.Format("{0} ({1})", incident.Status.Label.ToString(),
                            incident.Status.Type.ToString() ) );
                        IncidentAuditHistory.IncidentNumber = schedule.BaseIncident.Number;
                        IncidentAuditHistory.Owner = new SupportRepresentative();

                        dateFormatter = new DefaultDateFormatter();
                        // The server's short date followed by the local time zone offset, shown
                        // inside the closing note.
                        dateString = string.Format( "{0} {1}",
                            dateFormatter.Format( currentDate, DateFormat.ShortDate ),
                            WorldTimeZone.LocalTimeZone.TimeZoneOffset );
                        // The prepared audit entry and note go to
                        // HandleSystemActionClosingIncident first. The incident and the audit
                        // entry are then saved separately, incident first.
                        IncidentService.HandleSystemActionClosingIncident( incident,
                            IncidentAuditHistory, new SupportRepresentative(),
                            string.Format( "Originating schedule completed. Closed by system on {0}.",
                            dateString ) );

                        IncidentService.SaveScheduledTicket( incident );
                        IncidentAuditHistoryService.Save( IncidentAuditHistory );
                    }
                    catch ( Exception ex ) {
                        GetExceptionMessage( schedule.BaseIncident.Number, ex,
                            "Error occurred changing status to a closed status for schedule" );
                    }

                    if ( InnerErrorMessage.Length > 0 ) {
                        OnSchedulingError( new SchedulingErrorEventArgs(
                            schedule.BaseIncident, new FenvoliaException( InnerErrorMessage.ToString() ) ) );
                    }
                }
            }
        }

        /// <summary>
        /// Process the closing of change schedules based off of the status and schedule criteria.
        /// </summary>
        public void CloseChangeSchedules() {
            // Change version of schedule closing, with the same skip rules. Results is loaded
            // here, where the incident version loads IssueResolution and Parent.
            ChangeScheduleLoadSpan scheduleLoadSpan = new ChangeScheduleLoadSpan( false );
            scheduleLoadSpan.ScheduleCompleted.Load = true;
            scheduleLoadSpan.BaseChange.Status.Load = true;
            scheduleLoadSpan.BaseChange.Status.Type.Load = true;
            scheduleLoadSpan.BaseChange.Status.Label.Load = true;
            scheduleLoadSpan.BaseChange.Number.Load = true;
            scheduleLoadSpan.CloseStatus.Load = true;
            scheduleLoadSpan.BaseChange.Results.Load = true;
            scheduleLoadSpan.BaseChange.AssigneeTimelineEvents.Load = true;
            scheduleLoadSpan.BaseChange.CategoryTimelineEvents.Load = true;
            scheduleLoadSpan.BaseChange.PriorityTimelineEvents.Load = true;
            scheduleLoadSpan.BaseChange.StatusTimelineEvents.Load = true;


            ChangeScheduleCollection scheduleCollection =
                ChangeScheduleCollectionService.GetByScheduleType( scheduleLoadSpan,
                ScheduleType.Recurring, true );
            DateTime currentDate;
            Change change;
            ChangeAuditHistory changeAuditHistory;
            DefaultDateFormatter dateFormatter;
            string dateString;
            foreach ( ChangeSchedule schedule in scheduleCollection ) {
                if ( schedule.BaseChange.Status.Type != ChangeStatusTypes.Closed &&
                    ChangeCollectionService.GetBaseChangeChildCount(
                    new Change( schedule.BaseChange.Identifier ) ) == 0 ) {
                    InnerErrorMessage = new StringBuilder();

                    try {
                        currentDate = DateTime.Now;
                        change = new Change( schedule.BaseChange.Identifier,
                            scheduleLoadSpan.BaseChange );
                        change.Status = new ChangeStatus( schedule.CloseStatus.Identifier );
                        change.ClosedBy = new SupportRepresentative();
                        change.ClosedDate = currentDate;
                        change.ModifiedBy = new SupportRepresentative();
                        change.ModifiedDate = currentDate;
                        changeAuditHistory = new ChangeAuditHistory();
                        changeAuditHistory.CreatedDate = currentDate;
                        changeAuditHistory.Entry = string.Format(
                            "- Originating schedule {0} status {1}.",
                            change.Number,
                            change.Status.Label.ToString() == "Closed"
                            ? change.Status.Type.ToString()
                            : string.Format("{0} ({1})", change.Status.Label.ToString(),
                            change.Status.Type.ToString() ) );
                        changeAuditHistory.ChangeNumber = schedule.BaseChange.Number;
                        changeAuditHistory.Owner = new SupportRepresentative();

                        dateFormatter = new DefaultDateFormatter();
                        dateString = string.Format( "{0} {1}",
                            dateFormatter.Format( currentDate, DateFormat.ShortDate ),
                            WorldTimeZone.LocalTimeZone.TimeZoneOffset );
                        ChangeService.HandleSystemActionClosingChange( change,
                            changeAuditHistory, new SupportRepresentative(),
                            string.Format( "Originating schedule completed. Closed by system on {0}.",
                            dateString ) );

                        // Saved with SaveClosedBySchedule, unlike the SaveScheduled and
                        // SaveConverted events used elsewhere in this file.
                        ChangeService.Save( change, SaveEventType.SaveClosedBySchedule );
                        ChangeAuditHistoryService.Save( changeAuditHistory );
                    }
                    catch ( Exception ex ) {
                        GetExceptionMessage( schedule.BaseChange.Number, ex,
                            "Error occurred changing status to a closed status for schedule" );
                    }

                    if ( InnerErrorMessage.Length > 0 ) {
                        OnSchedulingError( new SchedulingErrorEventArgs(
                            schedule.BaseChange, new FenvoliaException( InnerErrorMessage.ToString() ) ) );
                    }
                }
            }
        }

        /// <summary>
        /// Gets the next daily occurrence date.
        /// </summary>
        /// <param name="schedule">schedule to generate work item for</param>
        /// <returns>returns the next daily occurrence date</returns>
        private DateTime GetNextDailyOccurrence( IScheduleMember schedule ) {
            // A ScheduleData1 above 0 means every N days. The first candidate is StartDate and
            // each later one is LastOccurrenceDate plus N, so every 3 days from a Monday gives
            // Thursday, then Sunday. Otherwise the schedule runs every weekday: the day after the
            // last occurrence, pushed to Monday when it lands on a weekend, so a Friday is
            // followed by Saturday plus 2, which is Monday.
            DateTime nextScheduleDate = schedule.LastOccurrenceDate;

            if ( schedule.ScheduleData1 > 0 ) {
                if ( nextScheduleDate != DateTime.MinValue ) {
                    nextScheduleDate = nextScheduleDate.AddDays( schedule.ScheduleData1 );
                }
                else {
                    nextScheduleDate = schedule.StartDate;
                }
            }
            else {
                if ( nextScheduleDate != DateTime.MinValue ) {
                    nextScheduleDate = nextScheduleDate.AddDays( 1 );
                }
                else {
                    // A StartDate on a weekend is moved to the following Monday in the weekday
                    // form too.
                    nextScheduleDate = schedule.StartDate;
                }

                if ( nextScheduleDate.DayOfWeek == DayOfWeek.Saturday ) {
                    nextScheduleDate = nextScheduleDate.AddDays( 2 );
                }
                else if ( nextScheduleDate.DayOfWeek == DayOfWeek.Sunday ) {
                    nextScheduleDate = nextScheduleDate.AddDays( 1 );
                }
            }

            return nextScheduleDate;
        }

        /// <summary>
        /// Gets the next weekly occurrence dates.
        /// </summary>
        /// <param name="schedule">schedule to generate work item for</param>
        /// <returns>returns the count of first-week occurrences keyed to the next weekly occurrence dates</returns>
        private Dictionary<int, List<DateTime>> GetNextWeeklyOccurrence( IScheduleMember schedule ) {
            // Works in weeks that start on Sunday. The first loop counts the selected days on or
            // after the start day in the start week, giving pastCount, and lists those not yet
            // generated. Once OccurrenceCount has used them all, the list is rebuilt for the next
            // week: from the start week, one interval later, when nothing has been recorded yet,
            // or otherwise from LastOccurrenceDate plus 7 × ScheduleData1 days.
            Dictionary<int, List<DateTime>> nextScheduleDictionary = new Dictionary<int, List<DateTime>>();
            DateTime weekDate;
            List<DateTime> nextScheduleDates = new List<DateTime>();

            #region Determine days of the week selected

            WeekDays flaggedDays = (WeekDays)schedule.ScheduleData2;
            List<DayOfWeek> selectedDays = new List<DayOfWeek>();
            int selDayCt = 0;
            int countAfter = 0;
            int pastCount = 0;
            int pastTotalCount = schedule.OccurrenceCount;
            if ( ( 1 & flaggedDays ) > 0 ) {
                selectedDays.Add( DayOfWeek.Sunday );
            }
            if ( ( 2 & flaggedDays ) > 0 ) {
                selectedDays.Add( DayOfWeek.Monday );
            }
            if ( ( 4 & flaggedDays ) > 0 ) {
                selectedDays.Add( DayOfWeek.Tuesday );
            }
            if ( ( 8 & flaggedDays ) > 0 ) {
                selectedDays.Add( DayOfWeek.Wednesday );
            }
            if ( ( 16 & flaggedDays ) > 0 ) {
                selectedDays.Add( DayOfWeek.Thursday );
            }
            if ( ( 32 & flaggedDays ) > 0 ) {
                selectedDays.Add( DayOfWeek.Friday );
            }
            if ( ( 64 & flaggedDays ) > 0 ) {
                selectedDays.Add( DayOfWeek.Saturday );
            }

            selDayCt = selectedDays.Count;

            #endregion

            int i;
            // Sunday of the start week, keeping StartDate's time of day, which every listed date
            // copies.
            weekDate = schedule.StartDate.AddDays( -(int)schedule.StartDate.DayOfWeek );
            foreach ( DayOfWeek selDay in selectedDays ) {
                // For example, take a start on a Wednesday with Monday, Wednesday and Friday
                // selected. Monday falls before the start day and is skipped, so pastCount ends at
                // 2. With OccurrenceCount 0 the list holds that Wednesday and Friday, and with
                // OccurrenceCount 1 it holds only the Friday.
                if ( (int)schedule.StartDate.DayOfWeek <= (int)selDay ) {
                    if ( pastCount >= schedule.OccurrenceCount ) {
                        nextScheduleDates.Add( new DateTime( weekDate.AddDays( (int)selDay ).Year, weekDate.AddDays( (int)selDay ).Month,
                        weekDate.AddDays( (int)selDay ).Day, weekDate.Hour, weekDate.Minute, weekDate.Second ) );
                    }
                    pastCount++;
                }
            }

            #region calculate counts and layout dates

            // The start week is used up. With pastCount 2, three days a week and OccurrenceCount
            // 2, countAfter is 1 and totalCount is 2 + 3 − 2 = 3, so the whole next week is
            // listed. With OccurrenceCount 3, where that week's Monday is done, countAfter stays 1
            // + 1 / 3 = 1 and totalCount is 2, so only Wednesday and Friday are listed.
            if ( pastCount <= schedule.OccurrenceCount ) {
                countAfter++;
                countAfter += (schedule.OccurrenceCount - pastCount) / selDayCt;
                nextScheduleDates.Clear();

                if ( schedule.LastOccurrenceDate == DateTime.MinValue ) {
                    weekDate =
                        schedule.StartDate.AddDays( -(int)schedule.StartDate.DayOfWeek );
                    // A pastCount of 0 means the start week had no selected day on or after the
                    // start day, so the first dates fall one interval after the start week.
                    if ( pastCount == 0 ) {
                        weekDate =
                            weekDate.AddDays( 7 * schedule.ScheduleData1 );
                    }
                }
                else {
                    weekDate = schedule.LastOccurrenceDate.AddDays( 7 * schedule.ScheduleData1 );
                }

                int totalCount = pastCount + countAfter * selDayCt - pastTotalCount;
                // Takes the last totalCount selected days in weekday order, so days already
                // generated at the front of the week are skipped.
                for ( i = selDayCt - totalCount; i < selDayCt; i++ ) {
                    nextScheduleDates.Add( new DateTime( weekDate.AddDays( (int)selectedDays[ i ] ).Year, weekDate.AddDays( (int)selectedDays[ i ] ).Month,
                        weekDate.AddDays( (int)selectedDays[ i ] ).Day, weekDate.Hour, weekDate.Minute, weekDate.Second ) );
                }
            }

            #endregion
            // pastCount is the key even when the dates come from a later week.
            // GenerateScheduledWorkItem uses it to turn OccurrenceCount into a count of finished
            // weeks.
            nextScheduleDictionary.Add( pastCount, nextScheduleDates );

            return nextScheduleDictionary;
        }

        /// <summary>
        /// Gets the next monthly occurrence date.
        /// </summary>
        /// <param name="schedule">schedule to generate work item for</param>
        /// <returns>returns the next monthly occurrence date</returns>
        private DateTime GetNextMonthlyOccurrence( IScheduleMember schedule ) {
            // ScheduleData3 picks between two forms. Below 1, the schedule is day ScheduleData1
            // every ScheduleData2 months. Otherwise it is the ScheduleData1 regularity of weekday
            // ScheduleData2 every ScheduleData3 months. In both, the first candidate falls in the
            // start month when that day is not before the start day; otherwise, and for every
            // later occurrence, the previous date moves forward by the interval and the day is
            // recalculated.
            DateTime nextScheduleDate = schedule.LastOccurrenceDate;
            int numDaysInMonth;
            int dayOfMonth;

            if ( schedule.ScheduleData3 < 1 ) {
                if ( nextScheduleDate == DateTime.MinValue
                    && schedule.ScheduleData1 >= schedule.StartDate.Day ) {
                    // A day of 31 in a 30-day start month is clamped to 30.
                    nextScheduleDate = new DateTime( schedule.StartDate.Year,
                        schedule.StartDate.Month, Math.Min( schedule.ScheduleData1,
                        GetNumberOfDaysInMonth( (Months)schedule.StartDate.Month,
                        schedule.StartDate.Year ) ),
                        schedule.StartDate.Hour, schedule.StartDate.Minute,
                        schedule.StartDate.Second );
                }
                // Runs when the start month offered no date, or when occurrences already exist.
                // For a first occurrence with a usable start-month date, the value above is
                // returned unchanged.
                if ( nextScheduleDate == DateTime.MinValue ||
                    schedule.OccurrenceCount > 0 ) {
                    if ( nextScheduleDate == DateTime.MinValue ) {
                        nextScheduleDate = schedule.StartDate;
                    }

                    // For example, a last occurrence on day 31 with ScheduleData1 31 and
                    // ScheduleData2 1 moves into the next month. If that month has 30 days, the
                    // day is clamped to 30. The following month resets to 31 because the day comes
                    // from ScheduleData1, not from the previous date.
                    nextScheduleDate = nextScheduleDate.AddMonths( schedule.ScheduleData2 );

                    numDaysInMonth = GetNumberOfDaysInMonth(
                        (Months)nextScheduleDate.Month, nextScheduleDate.Year );

                    // A strict comparison. A day equal to the month length takes the else branch,
                    // which gives the same value.
                    if ( schedule.ScheduleData1 < numDaysInMonth ) {
                        nextScheduleDate = new DateTime( nextScheduleDate.Year,
                            nextScheduleDate.Month, schedule.ScheduleData1,
                            nextScheduleDate.Hour, nextScheduleDate.Minute,
                            nextScheduleDate.Second );
                    }
                    else {
                        nextScheduleDate = new DateTime( nextScheduleDate.Year,
                            nextScheduleDate.Month, numDaysInMonth,
                            nextScheduleDate.Hour, nextScheduleDate.Minute,
                            nextScheduleDate.Second );
                    }
                }
            }
            else {
                if ( nextScheduleDate == DateTime.MinValue ) {
                    // GetDayNumber finds, for example, the second Tuesday of the start month. It
                    // is used only if it is not before the start day.
                    dayOfMonth = GetDayNumber( (ScheduleRegularity)schedule.ScheduleData1,
                        (DayOfWeek)schedule.ScheduleData2,
                        (Months)schedule.StartDate.Month, schedule.StartDate.Year );

                    if ( dayOfMonth >= schedule.StartDate.Day ) {
                        nextScheduleDate = new DateTime( schedule.StartDate.Year,
                            schedule.StartDate.Month, dayOfMonth, schedule.StartDate.Hour,
                            schedule.StartDate.Minute, schedule.StartDate.Second );
                    }
                }
                if ( nextScheduleDate == DateTime.MinValue ||
                    schedule.OccurrenceCount > 0 ) {
                    if ( nextScheduleDate == DateTime.MinValue ) {
                        nextScheduleDate = schedule.StartDate;
                    }
                    // The months are added to the previous date, and then the weekday rule is
                    // worked out again for the new month, because the same rule lands on a
                    // different day number each month.
                    nextScheduleDate = nextScheduleDate.AddMonths( schedule.ScheduleData3 );
                    dayOfMonth = GetDayNumber( (ScheduleRegularity)schedule.ScheduleData1,
                        (DayOfWeek)schedule.ScheduleData2,
                        (Months)nextScheduleDate.Month, nextScheduleDate.Year );
                    nextScheduleDate = new DateTime( nextScheduleDate.Year,
                        nextScheduleDate.Month, dayOfMonth, nextScheduleDate.Hour,
                        nextScheduleDate.Minute, nextScheduleDate.Second );
                }
            }
            return nextScheduleDate;
        }

        /// <summary>
        /// Gets the next yearly occurrence date.
        /// </summary>
        /// <param name="schedule">schedule to generate work item for</param>
        /// <returns>returns the next yearly occurrence date</returns>
        private DateTime GetNextYearlyOccurrence( IScheduleMember schedule ) {
            // ScheduleData3 picks between two forms. Below 1, the schedule is month ScheduleData1,
            // day ScheduleData2, every year. Otherwise it is the ScheduleData1 regularity of
            // weekday ScheduleData2 in month ScheduleData3. The first candidate falls in the start
            // year when the month and day are not before StartDate, and each later one is one year
            // after the previous one.
            DateTime nextScheduleDate = schedule.LastOccurrenceDate;
            int numDaysInMonth;
            int dayOfMonth;
            if ( schedule.ScheduleData3 < 1 ) {
                if ( nextScheduleDate == DateTime.MinValue ) {
                    // A StartDate in March with ScheduleData1 4 (April) qualifies in the start
                    // year. ScheduleData1 2 (February) does not, and it moves to the next year.
                    if ( schedule.ScheduleData1 > schedule.StartDate.Month || ( schedule.ScheduleData1 == schedule.StartDate.Month
                        && schedule.ScheduleData2 >= schedule.StartDate.Day ) ) {
                        numDaysInMonth = GetNumberOfDaysInMonth(
                            (Months)schedule.ScheduleData1, schedule.StartDate.Year );
                        if ( schedule.ScheduleData2 < numDaysInMonth ) {
                            nextScheduleDate = new DateTime( schedule.StartDate.Year,
                                schedule.ScheduleData1, schedule.ScheduleData2,
                                schedule.StartDate.Hour, schedule.StartDate.Minute,
                                schedule.StartDate.Second );
                        }
                        else {
                            nextScheduleDate = new DateTime( schedule.StartDate.Year,
                                schedule.ScheduleData1, numDaysInMonth,
                                schedule.StartDate.Hour, schedule.StartDate.Minute,
                                schedule.StartDate.Second );
                        }
                    }
                }
                if ( nextScheduleDate == DateTime.MinValue ||
                    schedule.OccurrenceCount > 0 ) {
                    if ( nextScheduleDate == DateTime.MinValue ) {
                        nextScheduleDate = schedule.StartDate;
                    }

                    // Days are counted for the following year, so a day-29 February setting
                    // becomes 28 in a year without a leap day.
                    numDaysInMonth = GetNumberOfDaysInMonth(
                        (Months)schedule.ScheduleData1, nextScheduleDate.Year + 1 );

                    if ( schedule.ScheduleData2 < numDaysInMonth ) {
                        nextScheduleDate = new DateTime( nextScheduleDate.Year + 1,
                            schedule.ScheduleData1, schedule.ScheduleData2,
                            nextScheduleDate.Hour, nextScheduleDate.Minute,
                            nextScheduleDate.Second );
                    }
                    else {
                        nextScheduleDate = new DateTime( nextScheduleDate.Year + 1,
                            schedule.ScheduleData1, numDaysInMonth,
                            nextScheduleDate.Hour, nextScheduleDate.Minute,
                            nextScheduleDate.Second );
                    }
                }
            }
            else {
                if ( nextScheduleDate == DateTime.MinValue ) {
                    dayOfMonth = GetDayNumber( (ScheduleRegularity)schedule.ScheduleData1,
                        (DayOfWeek)schedule.ScheduleData2,
                        (Months)schedule.ScheduleData3, schedule.StartDate.Year );
                    if ( schedule.ScheduleData3 > schedule.StartDate.Month || ( schedule.ScheduleData3 == schedule.StartDate.Month
                        && dayOfMonth >= schedule.StartDate.Day ) ) {
                        nextScheduleDate = new DateTime( schedule.StartDate.Year,
                            schedule.ScheduleData3, dayOfMonth, schedule.StartDate.Hour,
                            schedule.StartDate.Minute, schedule.StartDate.Second );
                    }
                }
                if ( nextScheduleDate == DateTime.MinValue ||
                    schedule.OccurrenceCount > 0 ) {
                    if ( nextScheduleDate == DateTime.MinValue ) {
                        nextScheduleDate = schedule.StartDate;
                    }
                    // AddYears(1) moves to the next year, then the weekday's date is worked out
                    // again for the configured month in the new year.
                    nextScheduleDate = nextScheduleDate.AddYears( 1 );
                    dayOfMonth = GetDayNumber( (ScheduleRegularity)schedule.ScheduleData1,
                        (DayOfWeek)schedule.ScheduleData2,
                        (Months)schedule.ScheduleData3, nextScheduleDate.Year );
                    nextScheduleDate = new DateTime( nextScheduleDate.Year,
                        schedule.ScheduleData3, dayOfMonth, nextScheduleDate.Hour,
                        nextScheduleDate.Minute, nextScheduleDate.Second );
                }
            }
            return nextScheduleDate;
        }

        /// <summary>
        /// Adds an audit history entry based off of defined criteria.
        /// </summary>
        /// <param name="parent">parent of what is being generated from schedule</param>
        /// <param name="child">child generated from schedule</param>
        private void AddIncidentGenerationHistoryEntry( Incident parent, Incident child ) {
            //parent audit history
            IncidentAuditHistory incidentHistory = new IncidentAuditHistory();
            // Writes two audit entries. The base incident gets "- Generated scheduled ticket" with
            // a link to the new ticket. The new ticket gets "- Generated from schedule" with a
            // link back, followed by the base's priority, status label, customer name and full
            // category path. Links use only the path part of SysConfig.Global.TechClientURL and
            // open in a new window.
            incidentHistory.CreatedDate = DateTime.Now;
            incidentHistory.IncidentNumber = parent.Number;
            incidentHistory.Owner = new SupportRepresentative();
            StringBuilder builder = new StringBuilder();
            string virtPath = string.Format( "{0}/Incident/default.aspx?ID={1}&Number={2}",
                GetTechClientURLVirtualPath( SysConfig.Global.TechClientURL ),
                child.Identifier.ToString(), child.Number );
            builder.AppendFormat(
                "<a onclick=\"javascript:window.open('{0}'); return false;\" href=\"{0}\">",
                virtPath );
            builder.Append( child.Number );
            builder.Append( "</a>" );
            // Replacing the whole current text with a prefixed copy of itself puts the prefix in
            // front. A link L becomes "- Generated scheduled ticket L".
            builder.Replace( builder.ToString(), string.Format( "- Generated scheduled ticket {0}",
                builder.ToString() ) );
            incidentHistory.Entry = builder.ToString();
            IncidentAuditHistoryService.Save( incidentHistory );

            //child audit history
            incidentHistory = new IncidentAuditHistory();
            incidentHistory.CreatedDate = DateTime.Now;
            incidentHistory.IncidentNumber = child.Number;
            incidentHistory.Owner = new SupportRepresentative();
            // The builder is emptied and reused for the child entry.
            builder.Remove( 0, builder.Length );
            virtPath = string.Format( "{0}/Incident/default.aspx?ID={1}&Number={2}",
                GetTechClientURLVirtualPath( SysConfig.Global.TechClientURL ),
                parent.Identifier.ToString(), parent.Number );
            builder.AppendFormat(
                "<a onclick=\"javascript:window.open('{0}'); return false;\" href=\"{0}\">",
                virtPath );
            builder.Append( parent.Number );
            builder.Append( "</a>" );
            builder.Replace( builder.ToString(), string.Format( "- Generated from schedule {0}",
                builder.ToString() ) );
            // The initial field lines come from the base incident, since the new ticket holds
            // copies of those values.
            builder.AppendFormat( AUDIT_HISTORY_INITIAL_PRIORITY,
                parent.Priority.ToString() );
            builder.AppendFormat( AUDIT_HISTORY_INITIAL_STATUS,
                parent.Status.Label );
            builder.AppendFormat( AUDIT_HISTORY_INITIAL_CUSTOMER,
                parent.Customer.DisplayName );
            List<string> categories = new List<string>();
            StringBuilder categoryString = new StringBuilder();
            Category category = parent.Category;
            // Walks up from the base's category through its parents until one reports IsNew,
            // collecting each entry name. The list runs from leaf to root.
            while ( !category.IsNew ) {
                category.LoadSpan.Entry.Load = true;
                category.LoadSpan.Parent.Load = true;
                categories.Add( category.Entry );
                category = category.Parent;
            }
            // Read in reverse so the path runs root first. A category Printers under Hardware
            // gives "Hardware - Printers".
            for ( int i = categories.Count - 1; i >= 0; i-- ) {
                categoryString.AppendFormat( categories[ i ] );
                if ( i > 0 ) {
                    categoryString.Append( " - " );
                }
            }
            builder.AppendFormat( AUDIT_HISTORY_INITIAL_CATEGORY,
                categoryString.ToString() );
            incidentHistory.Entry = builder.ToString();
            IncidentAuditHistoryService.Save( incidentHistory );
        }

        /// <summary>
        /// Adds an audit history entry based off of defined criteria.
        /// </summary>
        /// <param name="parent">parent of what is being generated from schedule</param>
        /// <param name="child">child generated from schedule</param>
        private void AddChangeGenerationParentHistoryEntry( Change parent, Change child ) {
            //parent audit history
            ChangeAuditHistory changeHistory = new ChangeAuditHistory();
            changeHistory.CreatedDate = DateTime.Now;
            changeHistory.ChangeNumber = parent.Number;
            changeHistory.Owner = new SupportRepresentative();
            StringBuilder builder = new StringBuilder();
            string virtPath = string.Format( "{0}/Change/default.aspx?ID={1}&Number={2}",
                GetTechClientURLVirtualPath( SysConfig.Global.TechClientURL ),
                child.Identifier.ToString(), child.Number );
            builder.AppendFormat(
                "<a onclick=\"javascript:window.open('{0}'); return false;\" href=\"{0}\">",
                virtPath );
            builder.Append( child.Number );
            builder.Append( "</a>" );
            builder.Replace( builder.ToString(), string.Format( "- Generated scheduled change {0}",
                builder.ToString() ) );
            changeHistory.Entry = builder.ToString();
            ChangeAuditHistoryService.Save( changeHistory );
        }

        /// <summary>
        /// Child-side entry for a generated change: "- Generated from schedule" plus a link to the
        /// base change. Unlike the incident version, it adds no initial field values.
        /// GenerateChange calls it before saving the new change.
        /// </summary>
        private void AddChangeGenerationChildHistoryEntry( Change parent, Change child ) {
            //child audit history
            StringBuilder builder = new StringBuilder();
            ChangeAuditHistory changeHistory = new ChangeAuditHistory();
            changeHistory.CreatedDate = DateTime.Now;
            changeHistory.ChangeNumber = child.Number;
            changeHistory.Owner = new SupportRepresentative();
            string virtPath = string.Format( "{0}/Change/default.aspx?ID={1}&Number={2}",
                GetTechClientURLVirtualPath( SysConfig.Global.TechClientURL ),
                parent.Identifier.ToString(), parent.Number );
            builder.AppendFormat(
                "<a onclick=\"javascript:window.open('{0}'); return false;\" href=\"{0}\">",
                virtPath );
            builder.Append( parent.Number );
            builder.Append( "</a>" );
            builder.Replace( builder.ToString(), string.Format( "- Generated from schedule {0}",
                builder.ToString() ) );
            changeHistory.Entry = builder.ToString();
            ChangeAuditHistoryService.Save( changeHistory );
        }

        /// <summary>
        /// From a url path, gets the virtual path to use.
        /// </summary>
        /// <param name="TechClientURL">url to take the virtual path from</param>
        /// <returns>returns the virtual path</returns>
        private string GetTechClientURLVirtualPath( string TechClientURL ) {
            int index = 0;
            index = TechClientURL.IndexOf( "//", 0 );
            index = TechClientURL.IndexOf( "/", index + 2 );
            return TechClientURL.Substring( index, TechClientURL.Length - index );
        }

        /// <summary>
        /// Adds a history entry to the database based off of defined criteria.
        /// </summary>
        /// <param name="newSchedule">new schedule being created or updated</param>
        /// <param name="oldSchedule">old schedule being updated, used for comparision for history</param>
        /// <param name="incident">incident schedule is being created from</param>
        public void AddScheduleAuditEntry( Schedule newSchedule,
            Schedule oldSchedule, Incident incident ) {
            // Writes one incident audit entry for a schedule save. An oldSchedule that IsNew
            // produces "- Schedule created." with every initial setting. Otherwise "- Schedule
            // updated." lists only the settings whose displayed value differs. Times carry the
            // current representative's time zone offset, and both intervals, stored in minutes,
            // are shown in hours.
            string timeZoneOffset
                = GetRepTimeZone( CurrentRepProxyService.SupportRepresentative ).TimeZoneOffset;
            IncidentAuditHistory incidentAudit = new IncidentAuditHistory();
            incidentAudit.CreatedDate = DateTime.Now;
            incidentAudit.IncidentNumber = incident.Number;
            incidentAudit.Owner = new SupportRepresentative();
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat( "- {0}.",
                oldSchedule.IsNew ? "Schedule created"
                : "Schedule updated" );

            #region create schedule

            if ( oldSchedule.IsNew ) {
                builder.AppendFormat( AUDIT_HISTORY_INITIAL_SCHEDULE_TYPE,
                    newSchedule.ScheduleType == ScheduleType.Single
                    ? "Single" : "Recurring" );
                // The recurrence pattern, end rule and closed status apply to recurring schedules
                // only.
                if ( newSchedule.ScheduleType == ScheduleType.Recurring ) {
                    builder.AppendFormat( AUDIT_HISTORY_INITIAL_PATTERN,
                        GetSchedulePattern( newSchedule ) );
                }
                builder.AppendFormat( AUDIT_HISTORY_INITIAL_START_DATE,
                    newSchedule.StartDate.ToShortDateString() );
                builder.AppendFormat( AUDIT_HISTORY_INITIAL_START_TIME,
                    newSchedule.StartDate.ToShortTimeString(), timeZoneOffset );
                builder.AppendFormat( AUDIT_HISTORY_INITIAL_OPEN_STATUS,
                    newSchedule.StartStatus.Label );
                if ( newSchedule.ScheduleType == ScheduleType.Recurring ) {
                    // An EndAfterOcc above 0 selects the end-after form. Otherwise the end date is
                    // shown.
                    if ( newSchedule.EndAfterOcc > 0 ) {
                        builder.AppendFormat( AUDIT_HISTORY_INITIAL_END_AFTER,
                            newSchedule.EndAfterOcc );
                    }
                    else {
                        builder.AppendFormat( AUDIT_HISTORY_INITIAL_END_BY,
                            newSchedule.EndDate.ToShortDateString() );
                    }
                    builder.AppendFormat( AUDIT_HISTORY_INITIAL_CLOSE_STATUS,
                        newSchedule.CloseStatus.Label );
                }
                // Minutes become hours, so a GenerationInterval of 90 is written as 1.5 hour(s).
                builder.AppendFormat( AUDIT_HISTORY_INITIAL_GENERATE_INTERVAL,
                    ( (double)newSchedule.GenerationInterval / 60 ) );
                builder.AppendFormat( AUDIT_HISTORY_INITIAL_WARNING_INTERVAL,
                    ( (double)newSchedule.WarningInterval / 60 ) );
            }

            #endregion

            #region updated schedule

            else {
                // Patterns are compared as rendered text, so any change in recurrence type or
                // ScheduleData that alters the wording is recorded.
                if ( GetSchedulePattern( newSchedule ) !=
                        GetSchedulePattern( oldSchedule ) ) {
                    builder.AppendFormat( AUDIT_HISTORY_PATTERN_CHANGE,
                        GetSchedulePattern( oldSchedule ),
                        GetSchedulePattern( newSchedule ) );
                }
                // The date and the time are compared as separate short culture strings, so moving
                // only the time writes a start time line and no start date line.
                if ( newSchedule.StartDate.ToShortDateString() !=
                    oldSchedule.StartDate.ToShortDateString() ) {
                    builder.AppendFormat( AUDIT_HISTORY_START_DATE_CHANGE,
                        oldSchedule.StartDate.ToShortDateString(),
                        newSchedule.StartDate.ToShortDateString() );
                }
                if ( newSchedule.StartDate.ToShortTimeString() !=
                    oldSchedule.StartDate.ToShortTimeString() ) {
                    builder.AppendFormat( AUDIT_HISTORY_START_TIME_CHANGE,
                        oldSchedule.StartDate.ToShortTimeString(),
                        newSchedule.StartDate.ToShortTimeString(),
                        timeZoneOffset );
                }
                if ( newSchedule.StartStatus != oldSchedule.StartStatus ) {
                    builder.AppendFormat( AUDIT_HISTORY_OPEN_STATUS_CHANGE,
                        oldSchedule.StartStatus.Label,
                        newSchedule.StartStatus.Label );
                }
                // At most one end-rule line is written, tested in this order: switched from an end
                // date to a count, count changed, switched from no end date to an end date, end
                // date changed. For example, old end-after 5 and new end-after 8 match the second
                // test.
                if ( newSchedule.ScheduleType == ScheduleType.Recurring ) {
                    if ( newSchedule.EndAfterOcc > 0 &&
                        oldSchedule.EndDate != DateTime.MinValue &&
                        newSchedule.EndAfterOcc != oldSchedule.EndAfterOcc ) {
                        builder.AppendFormat( AUDIT_HISTORY_INITIAL_END_AFTER,
                            newSchedule.EndAfterOcc );
                    }
                    else if ( newSchedule.EndAfterOcc > 0 && oldSchedule.EndAfterOcc > 0
                        && newSchedule.EndAfterOcc != oldSchedule.EndAfterOcc ) {
                        builder.AppendFormat( AUDIT_HISTORY_END_AFTER_CHANGE,
                            oldSchedule.EndAfterOcc,
                            newSchedule.EndAfterOcc );
                    }
                    else if ( newSchedule.EndDate != DateTime.MinValue &&
                        oldSchedule.EndDate == DateTime.MinValue
                        && newSchedule.EndDate != oldSchedule.EndDate ) {
                        builder.AppendFormat( AUDIT_HISTORY_INITIAL_END_BY,
                            newSchedule.EndDate.ToShortDateString() );
                    }
                    else if ( newSchedule.EndDate != DateTime.MinValue &&
                        oldSchedule.EndDate != DateTime.MinValue
                        && newSchedule.EndDate != oldSchedule.EndDate ) {
                        builder.AppendFormat( AUDIT_HISTORY_END_BY_CHANGE,
                            oldSchedule.EndDate.ToShortDateString(),
                            newSchedule.EndDate.ToShortDateString() );
                    }
                    if ( newSchedule.CloseStatus != oldSchedule.CloseStatus ) {
                        builder.AppendFormat( AUDIT_HISTORY_CLOSE_STATUS_CHANGE,
                            oldSchedule.CloseStatus.Label,
                            newSchedule.CloseStatus.Label );
                    }
                }
                // Compared in minutes and written in hours, so 60 to 90 reads as 1 to 1.5 hour(s).
                if ( newSchedule.GenerationInterval != oldSchedule.GenerationInterval ) {
                    builder.AppendFormat( AUDIT_HISTORY_GENERATE_INTERVAL_CHANGE,
                        ( (double)oldSchedule.GenerationInterval / 60 ),
                        ( (double)newSchedule.GenerationInterval / 60 ) );
                }
                if ( newSchedule.WarningInterval != oldSchedule.WarningInterval ) {
                    builder.AppendFormat( AUDIT_HISTORY_WARNING_INTERVAL_CHANGE,
                        ( (double)oldSchedule.WarningInterval / 60 ),
                        ( (double)newSchedule.WarningInterval / 60 ) );
                }
            }

            #endregion

            incidentAudit.Entry = builder.ToString();
            IncidentAuditHistoryService.Save( incidentAudit );
        }

        /// <summary>
        /// Gets a schedule pattern based off of defined criteria.
        /// </summary>
        /// <param name="schedule">schedule to gets pattern from</param>
        /// <returns>returns a schedule pattern from defined criteria</returns>
        public static string GetSchedulePattern( IScheduleMember schedule ) {
            // Renders the pattern text used in audit entries. Daily with ScheduleData1 3 gives
            // "Every 3 day(s)". Weekly with ScheduleData1 2 and days 34 gives "Every 2 week(s) on
            // Monday, Friday". Monthly by day with ScheduleData1 15 and ScheduleData2 1 gives "Day
            // 15 of every 1 month(s)". An unmatched RecurrenceType gives an empty string.
            StringBuilder pattern = new StringBuilder();
            switch ((int)schedule.RecurrenceType) {
                case RecurrenceType.Daily:
                    if ( schedule.ScheduleData1 > 0 ) {
                        pattern.AppendFormat( "Every {0} day(s)",
                            schedule.ScheduleData1 );
                    }
                    else {
                        pattern.Append( "Every weekday" );
                    }
                    break;
                case RecurrenceType.Weekly:
                    pattern.AppendFormat( "Every {0} week(s) on {1}", schedule.ScheduleData1,
                        handleFlaggedDays( schedule.ScheduleData2 ) );
                    break;
                case RecurrenceType.Monthly:
                    // Above 0 selects the weekday form, the same split GetNextMonthlyOccurrence
                    // makes with its below-1 test.
                    if ( schedule.ScheduleData3 > 0 ) {
                        pattern.AppendFormat( "The {0} {1} of every {2} month(s)",
                            handleWhen( (ScheduleRegularity)schedule.ScheduleData1 ),
                            handleWeekday( (DayOfWeek)schedule.ScheduleData2 ),
                            schedule.ScheduleData3 );
                    }
                    else {
                        pattern.AppendFormat( "Day {0} of every {1} month(s)",
                            schedule.ScheduleData1, schedule.ScheduleData2 );
                    }
                    break;
                case RecurrenceType.Yearly:
                    // The yearly weekday form reads like "The last Friday of December". The other
                    // form names the month from ScheduleData1 and then the day number.
                    if ( schedule.ScheduleData3 > 0 ) {
                        pattern.AppendFormat( "The {0} {1} of {2}",
                            handleWhen( (ScheduleRegularity)schedule.ScheduleData1 ),
                            handleWeekday( (DayOfWeek)schedule.ScheduleData2 ),
                            handleMonth( (Months)schedule.ScheduleData3 ) );
                    }
                    else {
                        pattern.AppendFormat( "Every {0} {1}",
                            handleMonth( (Months)schedule.ScheduleData1 ),
                            schedule.ScheduleData2 );
                    }
                    break;
            }
            return pattern.ToString();
        }

        /// <summary>
        /// Used to grab range of flagged days the week schedule should run on.
        /// </summary>
        /// <param name="days">flagged integer range</param>
        /// <returns>the range of days the schedule should run on</returns>
        private static string handleFlaggedDays( int days ) {
            // Each set day is written followed by ", ", and the last two characters are cut. 65
            // (Sunday and Saturday) gives "Sunday, Saturday", and 0 gives an empty string.
            StringBuilder builder = new StringBuilder();
            if ( handleFlaggedDay( 1, days ) ) {
                builder.AppendFormat( "{0}, ", "Sunday" );
            }
            if ( handleFlaggedDay( 2, days ) ) {
                builder.AppendFormat( "{0}, ", "Monday" );
            }
            if ( handleFlaggedDay( 4, days ) ) {
                builder.AppendFormat( "{0}, ", "Tuesday" );
            }
            if ( handleFlaggedDay( 8, days ) ) {
                builder.AppendFormat( "{0}, ", "Wednesday" );
            }
            if ( handleFlaggedDay( 16, days ) ) {
                builder.AppendFormat( "{0}, ", "Thursday" );
            }
            if ( handleFlaggedDay( 32, days ) ) {
                builder.AppendFormat( "{0}, ", "Friday" );
            }
            if ( handleFlaggedDay( 64, days ) ) {
                builder.AppendFormat( "{0}, ", "Saturday" );
            }
            string retDays = string.Empty;
            retDays = builder.ToString();
            if ( retDays.Length > 0 ) {
                retDays = retDays.Substring( 0, retDays.Length - 2 );
            }
            return retDays;
        }

        /// <summary>
        /// Handles scheduled days flags.
        /// </summary>
        /// <param name="num">number to check flags by</param>
        /// <param name="day">flagged days as a number</param>
        /// <returns>returns true of false depending upon flag check</returns>
        private static bool handleFlaggedDay( int num, int day ) {
            // True when any bit of num is also set in day. The callers pass num one bit at a time.
            return ( num & day ) > 0;
        }

        /// <summary>
        /// Handles setting a schedule regularity name to a string.
        /// </summary>
        /// <param name="when">schedule regularity to set to a name</param>
        /// <returns>returns name string of regularity</returns>
        private static string handleWhen( ScheduleRegularity when ) {
            // Lower-cased to sit inside the sentence GetSchedulePattern builds, such as "The last
            // Friday of ...". An unmatched value gives an empty string.
            string regularity = string.Empty;
            switch ((int)when) {
                case ScheduleRegularity.First:
                    regularity = "First".ToLower();
                    break;
                case ScheduleRegularity.Second:
                    regularity = "Second".ToLower();
                    break;
                case ScheduleRegularity.Third:
                    regularity = "Third".ToLower();
                    break;
                case ScheduleRegularity.Fourth:
                    regularity = "Fourth".ToLower();
                    break;
                case ScheduleRegularity.Last:
                    regularity = "Last".ToLower();
                    break;
            }
            return regularity;
        }

        /// <summary>
        /// Gets the name of a day of the week.
        /// </summary>
        /// <param name="day">integer representation of the day based off of .Net Enum</param>
        /// <returns>returns day of the week from an integer value</returns>
        private static string handleWeekday( DayOfWeek day ) {
            // An unmatched value gives an empty string.
            string weekday = string.Empty;
            switch ( day ) {
                case DayOfWeek.Friday:
                    weekday = "Friday";
                    break;
                case DayOfWeek.Monday:
                    weekday = "Monday";
                    break;
                case DayOfWeek.Saturday:
                    weekday = "Saturday";
                    break;
                case DayOfWeek.Sunday:
                    weekday = "Sunday";
                    break;
                case DayOfWeek.Thursday:
                    weekday = "Thursday";
                    break;
                case DayOfWeek.Tuesday:
                    weekday = "Tuesday";
                    break;
                case DayOfWeek.Wednesday:
                    weekday = "Wednesday";
                    break;
            }
            return weekday;
        }

        /// <summary>
        /// Gets the name of a month of the year.
        /// </summary>
        /// <param name="month">integer represnetation of the month based off of .Net Enum</param>
        /// <returns>returns a month of the year from an integer value</returns>
        private static string handleMonth( Months month ) {
            // Month numbers 1 to 12 map to names. Anything else gives an empty string.
            string months = string.Empty;
            switch ((int)month) {
                case Months.January:
                    months = "January";
                    break;
                case Months.February:
                    months = "February";
                    break;
                case Months.March:
                    months = "March";
                    break;
                case Months.April:
                    months = "April";
                    break;
                case Months.May:
                    months = "May";
                    break;
                case Months.June:
                    months = "June";
                    break;
                case Months.July:
                    months = "July";
                    break;
                case Months.August:
                    months = "August";
                    break;
                case Months.September:
                    months = "September";
                    break;
                case Months.October:
                    months = "October";
                    break;
                case Months.November:
                    months = "November";
                    break;
                case Months.December:
                    months = "December";
                    break;
            }
            return months;
        }

        /// <summary>
        /// Deletes all the children incidents.
        /// </summary>
        /// <param name="incident">parent incident to delete children off of</param>
        public void DeleteAllChildren( Incident incident ) {
            // Deletes every child returned by GetBaseIncidentChildren, then the parent. An item
            // that is already gone (EntryNotFoundException) is ignored. Other failures are
            // reported item by item against the parent incident, and the parent is deleted even
            // when some children failed.
            IncidentCollection children =
                IncidentCollectionService.GetBaseIncidentChildren( incident,
                new IncidentLoadSpan( false ) );

            InnerErrorMessage = new StringBuilder();

            // A single proxy instance serves every child deletion and the parent deletion.
            IncidentProxyService incidentProxyService = new IncidentProxyService();
            foreach ( Incident child in children ) {
                InnerErrorMessage = new StringBuilder();
                try {
                    // Children are deleted with a second argument of false, and the parent below
                    // uses the one-argument overload.
                    incidentProxyService.DeleteIncident( child.Identifier, false );
                }
                catch ( EntryNotFoundException ) { }
                catch ( Exception ex ) {
                    GetExceptionMessage( child.Number, ex,
                        "Error occurred deleting scheduled ticket" );
                }

                if ( InnerErrorMessage.Length > 0 ) {
                    OnSchedulingError( new SchedulingErrorEventArgs( incident,
                        new FenvoliaException( InnerErrorMessage.ToString() ) ) );
                }
            }

            InnerErrorMessage = new StringBuilder();
            try {
                incidentProxyService.DeleteIncident( incident.Identifier );
            }
            catch ( EntryNotFoundException ) { }
            catch ( Exception ex ) {
                GetExceptionMessage( incident.Number, ex,
                    "Error occurred deleting schedule" );
            }

            if ( InnerErrorMessage.Length > 0 ) {
                OnSchedulingError( new SchedulingErrorEventArgs( incident,
                    new FenvoliaException( InnerErrorMessage.ToString() ) ) );
            }
        }

        /// <summary>
        /// Deletes all the children changes.
        /// </summary>
        /// <param name="change">parent change to delete children off of</param>
        public void DeleteAllChildren( Change change ) {
            // Same order as the incident version, using ChangeService.Delete for both. Here, child
            // failures are reported against the child change itself.
            ChangeCollection children =
                ChangeCollectionService.GetBaseChangeChildren( change,
                new ChangeLoadSpan( false ) );

            InnerErrorMessage = new StringBuilder();

            foreach ( Change child in children ) {
                InnerErrorMessage = new StringBuilder();
                try {
                    ChangeService.Delete( child );
                }
                catch ( EntryNotFoundException ) { }
                catch ( Exception ex ) {
                    GetExceptionMessage( child.Number, ex,
                        "Error occurred deleting scheduled change" );
                }

                if ( InnerErrorMessage.Length > 0 ) {
                    OnSchedulingError( new SchedulingErrorEventArgs( child,
                        new FenvoliaException( InnerErrorMessage.ToString() ) ) );
                }
            }

            InnerErrorMessage = new StringBuilder();
            try {
                ChangeService.Delete( change );
            }
            catch ( EntryNotFoundException ) { }
            catch ( Exception ex ) {
                GetExceptionMessage( change.Number, ex,
                    "Error occurred deleting schedule" );
            }

            if ( InnerErrorMessage.Length > 0 ) {
                OnSchedulingError( new SchedulingErrorEventArgs( change,
                    new FenvoliaException( InnerErrorMessage.ToString() ) ) );
            }
        }

        /// <summary>
        /// Given a parent incident, changes all children to have an open status
        /// </summary>
        /// <param name="incident">parent incident to change children to open status</param>
        public void OpenAllChildren( Incident incident ) {
            // Converts every child of the parent straight to its schedule's StartStatus, whatever
            // its conversion date. Each child is saved as converted, notified, and given a
            // "Converted" audit entry, and then the parent is deleted. A child whose schedule is
            // not found is reported and left as it is, and the parent deletion runs regardless.
            IncidentLoadSpan incidentLoadSpan = new IncidentLoadSpan( false );
            incidentLoadSpan.ConversionDate.Load = true;
            incidentLoadSpan.Status.Load = true;
            incidentLoadSpan.Assignee.Load = true;
            incidentLoadSpan.EffectiveSla.LoadAllProperties();
            incidentLoadSpan.ScheduledConversionWarningSent.Load = true;
            incidentLoadSpan.LastEscalationDate.Load = true;
            incidentLoadSpan.CreatedDate.Load = true;
            incidentLoadSpan.ModifiedDate.Load = true;
            incidentLoadSpan.ModifiedBy.Load = true;
            incidentLoadSpan.Category.ServiceLevelAgreement.Name.Load = true;
            incidentLoadSpan.Customer.ServiceLevelAgreement.Name.Load = true;
            incidentLoadSpan.Company.ServiceLevelAgreement.Name.Load = true;
            incidentLoadSpan.Template.Category.ServiceLevelAgreement.Name.Load = true;
            incidentLoadSpan.Template.ServiceLevelAgreement.Name.Load = true;
            incidentLoadSpan.Parent.Load = true;
            incidentLoadSpan.MissedEmergencyEscalationsCount.Load = true;
            incidentLoadSpan.Source.Load = true;
            incidentLoadSpan.Number.Load = true;
            incidentLoadSpan.SlaClosureNotificationStatus.Load = true;
            incidentLoadSpan.Priority.Load = true;
            incidentLoadSpan.AutoRouteLevel.Load = true;
            incidentLoadSpan.CurrentSlaMatrix.Load = true;
            incidentLoadSpan.Status.Type.Load = true;
            incidentLoadSpan.Status.Label.Load = true;
            incidentLoadSpan.AssigneeTimelineEvents.Load = true;
            incidentLoadSpan.CategoryTimelineEvents.Load = true;
            incidentLoadSpan.PriorityTimelineEvents.Load = true;
            incidentLoadSpan.StatusTimelineEvents.Load = true;
            incidentLoadSpan.ServiceContract.Name.Load = true;
                        
            ScheduleLoadSpan scheduleLoadSpan = new ScheduleLoadSpan( false );
            scheduleLoadSpan.StartStatus.Load = true;
            scheduleLoadSpan.ScheduleType.Load = true;
            scheduleLoadSpan.ScheduleCompleted.Load = true;

            IncidentCollection scheduledTicketCollection =
                IncidentCollectionService.GetBaseIncidentChildren( incident,
                incidentLoadSpan );
            DateTime currentDate;
            Schedule schedule;

            IncidentProxyService incidentProxyService = new IncidentProxyService();
            IncidentNotificationService notificationSvc;
            foreach ( Incident child in scheduledTicketCollection ) {
                InnerErrorMessage = new StringBuilder();
                currentDate = DateTime.Now;

                #region process status change

                schedule = ScheduleService.GetScheduleForIncident( scheduleLoadSpan,
                    child );
                if ( !schedule.IsNew ) {
                    try {
                        // Only the status and the created, escalation and modified fields change
                        // here. FollowupDate is not set on this path.
                        child.Status = new IncidentStatus( schedule.StartStatus.Identifier );
                        child.CreatedDate = currentDate;
                        child.LastEscalationDate = currentDate;
                        child.ModifiedDate = currentDate;
                        child.ModifiedBy = new SupportRepresentative();
                        IncidentService.SaveConvertedTicket( child );
                        notificationSvc = new IncidentNotificationService();
                        try {
                            notificationSvc.SendNotification(
                                IncidentNotifcationEvent.ScheduledToOpen, child );
                        }
                        catch ( FenvoliaException ex ) {
                            LoggingManager.Publish( ex.Message );
                        }
                        // The audit entry is written after the notification attempt, with the
                        // plain text "Converted" and currentDate as its time.
                        IncidentAuditHistoryService.Save(
                            new IncidentAuditHistory {
                                CreatedDate = currentDate,
                                Entry = "Converted",
                                IncidentNumber = child.Number,
                                Owner = new SupportRepresentative()
                            }
                        );
                    }
                    catch ( Exception ex ) {
                        GetExceptionMessage( child.Number, ex,
                            "Error occurred changing status to an open status for " +
                            "scheduled ticket" );
                    }
                }
                else {
                    InnerErrorMessage.AppendFormat(
                        "Schedule could not be found for scheduled ticket {0}",
                        child.Number );
                    InnerErrorMessage.Append( Environment.NewLine );
                }
                if ( InnerErrorMessage.Length > 0 ) {
                    OnSchedulingError( new SchedulingErrorEventArgs( child,
                        new FenvoliaException( InnerErrorMessage.ToString() ) ) );
                }
                #endregion
            }

            #region Delete Schedule

            try {
                incidentProxyService.DeleteIncident( incident.Identifier );
            }
            catch ( EntryNotFoundException ) { }
            catch ( Exception ex ) {
                GetExceptionMessage( incident.Number, ex,
                    "Error occurred deleting schedule" );
            }

            if ( InnerErrorMessage.Length > 0 ) {
                OnSchedulingError( new SchedulingErrorEventArgs( incident,
                    new FenvoliaException( InnerErrorMessage.ToString() ) ) );
            }
            #endregion
        }

        /// <summary>
        /// Given a parent change, changes all children to have an open status
        /// </summary>
        /// <param name="change">parent change to change children to open status</param>
        public void OpenAllChildren( Change change ) {
            // Change version of opening the children. It has the same steps, without an audit
            // entry, and sends each notification in a time zone taken from the parent change's
            // assignee.
            ChangeLoadSpan changeLoadSpan = new ChangeLoadSpan( false );
            changeLoadSpan.ConversionDate.Load = true;
            changeLoadSpan.Status.Load = true;
            changeLoadSpan.Assignee.Load = true;
            changeLoadSpan.EffectiveSla.LoadAllProperties();
            changeLoadSpan.ScheduledConversionWarningSent.Load = true;
            changeLoadSpan.LastEscalationDate.Load = true;
            changeLoadSpan.CreatedDate.Load = true;
            changeLoadSpan.ModifiedDate.Load = true;
            changeLoadSpan.ModifiedBy.Load = true;
            changeLoadSpan.Category.ServiceLevelAgreement.Name.Load = true;
            changeLoadSpan.Customer.ServiceLevelAgreement.Name.Load = true;
            changeLoadSpan.Company.ServiceLevelAgreement.Name.Load = true;
            changeLoadSpan.Template.Category.ServiceLevelAgreement.Name.Load = true;
            changeLoadSpan.Template.ServiceLevelAgreement.Name.Load = true;
            changeLoadSpan.MissedEmergencyEscalationsCount.Load = true;
            changeLoadSpan.Source.Load = true;
            changeLoadSpan.Number.Load = true;
            changeLoadSpan.Priority.Load = true;
            changeLoadSpan.AutoRouteLevel.Load = true;
            changeLoadSpan.Status.Type.Load = true;
            changeLoadSpan.Status.Label.Load = true;
            changeLoadSpan.AssigneeTimelineEvents.Load = true;
            changeLoadSpan.CategoryTimelineEvents.Load = true;
            changeLoadSpan.PriorityTimelineEvents.Load = true;
            changeLoadSpan.StatusTimelineEvents.Load = true;
            changeLoadSpan.ServiceContract.Name.Load = true;

            ChangeScheduleLoadSpan scheduleLoadSpan = new ChangeScheduleLoadSpan( false );
            scheduleLoadSpan.StartStatus.Load = true;
            scheduleLoadSpan.ScheduleType.Load = true;
            scheduleLoadSpan.ScheduleCompleted.Load = true;
            

            ChangeCollection scheduledTicketCollection =
                ChangeCollectionService.GetBaseChangeChildren( change,
                changeLoadSpan );
            DateTime currentDate;
            ChangeSchedule schedule;

            ChangeNotificationService notificationSvc;

            foreach ( Change child in scheduledTicketCollection ) {
                InnerErrorMessage = new StringBuilder();
                // Reset for each child, so each notification gets a zone resolved in this
                // iteration.
                WorldTimeZoneInfo timeZone = null;
                currentDate = DateTime.Now;

                #region process status change

                schedule = ChangeScheduleService.GetScheduleForChange( scheduleLoadSpan,
                    child );
                if ( !schedule.IsNew ) {
                    try {
                        child.Status = new ChangeStatus( schedule.StartStatus.Identifier );
                        child.CreatedDate = currentDate;
                        child.LastEscalationDate = currentDate;
                        child.ModifiedDate = currentDate;
                        child.ModifiedBy = new SupportRepresentative();

                        ChangeService.Save( child, SaveEventType.SaveConverted );

                        notificationSvc = new ChangeNotificationService();

                        // The zone comes from the parent change's assignee, not the child's. The
                        // parent's assignee is switched on in its load span just before it is
                        // read.
                        change.LoadSpan.Assignee.Load = true;
                        if ( !change.Assignee.IsNew ) {
                            SupportCenter supportCenter
                                = SupportCentersService.GetForSupportRepresentative(
                                change.Assignee.Identifier
                                );
                            if ( supportCenter != null ) {
                                timeZone = supportCenter.TimeZone;
                            }
                        }
                        if ( timeZone == null ) {
                            timeZone = WorldTimeZone.LocalTimeZone;
                        }

                        try {
                            notificationSvc.SendNotification(
                                ChangeNotificationEvent.ScheduledToOpen,
                                child,
                                timeZone
                            );
                        }
                        catch ( FenvoliaException ex ) {
                            LoggingManager.Publish( ex.Message );
                        }
                    }
                    catch ( Exception ex ) {
                        GetExceptionMessage( child.Number, ex,
                            "Error occurred changing status to an open status for " +
                            "scheduled change" );
                    }
                }
                else {
                    InnerErrorMessage.AppendFormat(
                        "Schedule could not be found for scheduled change {0}",
                        child.Number );
                    InnerErrorMessage.Append( Environment.NewLine );
                }
                if ( InnerErrorMessage.Length > 0 ) {
                    OnSchedulingError( new SchedulingErrorEventArgs( child,
                        new FenvoliaException( InnerErrorMessage.ToString() ) ) );
                }
                #endregion
            }

            #region Delete Schedule

            try {
                // The parent change is deleted after every child has been handled. An
                // already-missing parent is ignored.
                ChangeService.Delete( change );
            }
            catch ( EntryNotFoundException ) { }
            catch ( Exception ex ) {
                GetExceptionMessage( change.Number, ex,
                    "Error occurred deleting schedule" );
            }

            if ( InnerErrorMessage.Length > 0 ) {
                OnSchedulingError( new SchedulingErrorEventArgs( change,
                    new FenvoliaException( InnerErrorMessage.ToString() ) ) );
            }
            #endregion
        }

        /// <summary>
        /// Given a day and a instituted month and year, returns the number of the weekday.
        /// </summary>
        /// <param name="day">day to check number against</param>
        /// <param name="month">month to handle leap year by</param>
        /// <param name="year">year to handle leap year check by</param>
        /// <returns>returns number representation of weekday based off of .Net Enum</returns>
        private int GetDayOfWeek( int day, Months month, int year ) {
            // Returns 0 for Sunday through 6 for Saturday, as DayOfWeek numbers them. A day that
            // does not exist in the month makes the DateTime constructor throw.
            DateTime tmp = new DateTime( year, (int)month, day );
            return (int)tmp.DayOfWeek;
        }

        /// <summary>
        /// Gets the day number based off of schedule regularity and day of week.
        /// </summary>
        /// <param name="place">schedule regularity</param>
        /// <param name="day">day of the week enum</param>
        /// <param name="month">month to check leap year by</param>
        /// <param name="year">year to check leap year by</param>
        /// <returns>returns the day number in the month format</returns>
        private int GetDayNumber( ScheduleRegularity place, DayOfWeek day, Months month, int year ) {
            // For a regularity value n of 4 or less, the result is 7n − 6 plus the forward
            // distance from the first of the month to the wanted weekday. If the 1st is a
            // Wednesday (3) and Monday (1) is wanted, then 1 − 3 = −2 becomes 5, and n = 2 gives 8
            // + 5 = 13. Otherwise it counts back from the month's last day: a 31st on a Tuesday
            // (2) with Friday (5) wanted gives 31 − 4 = 27.
            if ( (int)place <= 4 ) {
                return ( 7 * (int)place - ( 6 ) +
                    HandleNegative( (int)day - GetDayOfWeek( 1, (Months)(int)month, year ) ) % 7 );
            }
            else {
                int numDaysInMonth = GetNumberOfDaysInMonth( (Months)(int)month, year );
                return numDaysInMonth - HandleNegative( GetDayOfWeek( numDaysInMonth,
                    (Months)(int)month, year ) - (int)day ) % 7;
            }
        }

        /// <summary>
        /// Handles when a number is negative.
        /// </summary>
        /// <param name="num">number to adjust</param>
        /// <returns>returns the number, increased by seven when it is negative</returns>
        private int HandleNegative( int num ) {
            // Maps differences of −6 to −1 onto 1 to 6, turning a weekday difference into a
            // forward distance in days.
            if ( num < 0 ) {
                return num + 7;
            }
            return num;
        }

        /// <summary>
        /// Given a month and a year returns the amount of days in the month.
        /// </summary>
        /// <param name="month">month to count days by</param>
        /// <param name="year">year to handle leap year by</param>
        /// <returns>returns the amount of days in the month</returns>
        private int GetNumberOfDaysInMonth( Months month, int year ) {
            // Month lengths, with February from IsLeapYear. A month value outside the twelve cases
            // gives 0.
            int days = 0;
            switch ((int)month) {
                case Months.January:
                case Months.March:
                case Months.May:
                case Months.July:
                case Months.August:
                case Months.October:
                case Months.December:
                    days = 31;
                    break;
                case Months.April:
                case Months.June:
                case Months.September:
                case Months.November:
                    days = 30;
                    break;
                case Months.February:
                    days = IsLeapYear( year ) ? 29 : 28;
                    break;
            }
            return days;
        }

        /// <summary>
        /// Handles determining leap year.
        /// </summary>
        /// <param name="year">year to determine leap year</param>
        /// <returns>return true or false depending upon if it is a leap year</returns>
        private bool IsLeapYear( int year ) {
            // Years divisible by 400 are leap years, other century years are not, and the
            // remaining years divisible by 4 are.
            if ( ( year % 400 ) == 0 ) { return true; }
            else if ( ( year % 100 ) == 0 ) { return false; }
            else if ( ( year % 4 ) == 0 ) { return true; }
            else return false;
        }

        /// <summary>
        /// Given a repreentative and a date, converts the date to the representative time zone.
        /// </summary>
        /// <param name="date">date to convert</param>
        /// <param name="rep">representative to convert date to</param>
        /// <returns>returns to converted date/time</returns>
        public static DateTime ConvertDateToRepTimeZone( DateTime date, SupportRepresentative rep ) {
            // Converts a server time into the representative's support center zone. It uses the
            // local zone instead when the representative IsNew or has no support center. The
            // conversion step calls it before checking SLA business hours.
            WorldTimeZoneInfo timeZone = null;
            if ( !rep.IsNew ) {
                SupportCenter supportCenter = SupportCentersService.GetForSupportRepresentative( rep.Identifier );
                if ( supportCenter != null ) {
                    date = WorldTimeZone.Convert( supportCenter.TimeZone, date );
                    timeZone = supportCenter.TimeZone;
                }
            }
            if ( timeZone == null ) {
                date = WorldTimeZone.Convert( WorldTimeZone.LocalTimeZone, date );
            }
            return date;
        }

        /// <summary>
        /// Given a date and a SupportRepresentative to convert to a ServerTimeZone.
        /// </summary>
        /// <param name="date">date to convert by</param>
        /// <param name="rep">representative timetone to convert</param>
        /// <returns>returns a converted date/time</returns>
        public static DateTime ConvertDateToServerTimeZone(
            DateTime date, SupportRepresentative rep ) {
            // Conversion in the other direction. timeZone stays null when the representative IsNew
            // or has no support center, and that null is passed on to WorldTimeZone.ConvertFromRep
            // as is.
            WorldTimeZoneInfo timeZone = null;
            if ( !rep.IsNew ) {
                SupportCenter supportCenter =
                    SupportCentersService.GetForSupportRepresentative( rep.Identifier );
                if ( supportCenter != null ) {
                    timeZone = supportCenter.TimeZone;
                }
            }
            return WorldTimeZone.ConvertFromRep( timeZone, date );
        }

        /// <summary>
        /// Given a representative, gets the time zone for the representative.
        /// </summary>
        /// <param name="rep">representative to get time zone off of</param>
        /// <returns>returns the representatives time zone</returns>
        private WorldTimeZoneInfo GetRepTimeZone( SupportRepresentative rep ) {
            // Defaults to the local zone and is replaced by the support center's zone when one is
            // found. AddScheduleAuditEntry reads its offset for the current representative.
            WorldTimeZoneInfo time = WorldTimeZone.LocalTimeZone;
            if ( !rep.IsNew ) {
                SupportCenter supportCenter =
                    SupportCentersService.GetForSupportRepresentative( rep.Identifier );
                if ( supportCenter != null ) {
                    time = supportCenter.TimeZone;
                }
            }
            return time;
        }

        /// <summary>
        /// Used to build a string of error messages generated in internal processes.
        /// </summary>
        /// <param name="entityNumber">incident number to build by</param>
        /// <param name="ex">exception that occurred</param>
        /// <param name="byline">byline added to the beginning of each error message</param>
        private void GetExceptionMessage( string entityNumber, Exception ex, string byline ) {
            // Appends with no line break, so several failures for one item run together in one
            // message. Each part reads "byline number: message", with the message built by
            // ExceptionManager.BuildMessage.
            InnerErrorMessage.AppendFormat( "{0} {1}: {2}", byline,
                entityNumber, ExceptionManager.BuildMessage( ex ) );
        }
    }
}

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Enum used to mark the notification events of the change.
    /// </summary>
    public struct ChangeNotificationEvent
    {
        /// <summary>
        /// None
        /// </summary>
        public const long None = 0;

        /// <summary>
        /// Create Event Enumeration
        /// </summary>
        public const long Create = 1;

        /// <summary>
        /// This is the event when a change has new work history appended.
        /// </summary>
        public const long WorkHistoryAdd = 2;

        /// <summary>
        /// This is the event when a change has been re-assigned or routed to another user.
        /// </summary>
        public const long Reassignment = 4;

        /// <summary>
        /// This is the event when initial save by customer.
        /// </summary>
        public const long InitialSaveByCustomer = 8;

        /// <summary>
        /// This is the event when a change was closed.
        /// </summary>
        public const long Closed = 16;

        /// <summary>
        /// This is the event when a scheduled implementation date is warning about passing.
        /// </summary>
        public const long ScheduledImplementationDateWarning = 32;

        /// <summary>
        /// This is the event when a scheduled implementation date passes.
        /// </summary>
        public const long ScheduledImplementationDateMet = 64;

        /// <summary>
        /// This is the event when a review date is warning about passing.
        /// </summary>
        public const long ReviewDateWarning = 128;

        /// <summary>
        /// This is the event when a review date passes.
        /// </summary>
        public const long ReviewDateMet = 256;

        /// <summary>
        /// This is the event when a due date is warning about passing.
        /// </summary>
        public const long DueDateWarning = 512;

        /// <summary>
        /// This is the event when a due date passes.
        /// </summary>
        public const long DueDateMet = 1024;

        /// <summary>
        /// This is the event when the scheduled task results are recorded on the scheduled implementation date.
        /// </summary>
        public const long ResultsRecorded = 2048;

        /// <summary>
        /// This is the event when the urgency escalation has been exceeded and moves a change and the CAB, Executive and Manager to low priority.
        /// </summary>
        public const long LowPriorityExceeded = 4096;

        /// <summary>
        /// This is the event when the urgency escalation has been exceeded and moves a change and the CAB, Executive and Manager to medium priority.
        /// </summary>
        public const long MediumPriorityExceeded = 8192;

        /// <summary>
        /// This is the event when the urgency escalation has been exceeded and moves a change and the CAB, Executive and Manager to high priority.
        /// </summary>
        public const long HighPriorityExceeded = 16384;

        /// <summary>
        /// This is the event when the urgency escalation has been exceeded and moves a change and the CAB, Executive and Manager to emergency priority.
        /// </summary>
        public const long EmergencyPriorityExceeded = 32768;

        /// <summary>
        /// This is the event when the change meets the threshold and is escalated to the first level of reassignment or routing.
        /// </summary>
        public const long FirstReassignmentExceeded = 65536;

        /// <summary>
        /// This is the event when the change meets the threshold and is escalated to the second level of reassignment or routing.
        /// </summary>
        public const long SecondReassignmentExceeded = 131072;

        /// <summary>
        /// This is the event when the change meets the threshold and is escalated to the third level of reassignment or routing.
        /// </summary>
        public const long ThirdReassignmentExceeded = 262144;

        /// <summary>
        /// This is the event when the change meets the threshold and is escalated to the fourth level of reassignment or routing.
        /// </summary>
        public const long FourthReassignmentExceeded = 524288;

        /// <summary>
        /// This is the event when the change is about to trigger a notification for the escalation to low priority based on the urgency escalation table
        /// </summary>
        public const long LowPriorityWarning = 1048576;

        /// <summary>
        /// This is the event when the change is about to trigger a notification for the escalation to medium priority based on the urgency escalation table
        /// </summary>
        public const long MediumPriorityWarning = 2097152;

        /// <summary>
        /// This is the event when the change is about to trigger a notification for the escalation to high priority based on the urgency escalation table
        /// </summary>
        public const long HighPriorityWarning = 4194304;

        /// <summary>
        /// This is the event when the change is about to trigger a notification for the escalation to emergency priority based on the urgency escalation table
        /// </summary>
        public const long EmergencyPriorityWarning = 8388608;

        /// <summary>
        /// This is the event when the change is about to trigger a notification for the escalation to the first re-assignment or route.
        /// </summary>
        public const long FirstReassignmentWarning = 16777216;

        /// <summary>
        /// This is the event when the change is about to trigger a notification for the escalation to the second re-assignment or route.
        /// </summary>
        public const long SecondReassignmentWarning = 33554432;

        /// <summary>
        /// This is the event when the change is about to trigger a notification for the escalation to the third re-assignment or route.
        /// </summary>
        public const long ThirdReassignmentWarning = 67108864;

        /// <summary>
        /// This is the event when the change is about to trigger a notification for the escalation to the fourth re-assignment or route.
        /// </summary>
        public const long FourthReassignmentWarning = 134217728;

        /// <summary>
        /// This is the event when a multi-level approval is started and the "Pending" status is saved in the Change. Primarily this was added to avoid opening a new connection to the DB
        /// since our current state transitions run in a separate transaction. Due to transactions on the save all we know is "Pending" and the Id. To find out what level we are on
        /// we have to open a connection to pull the data.
        /// </summary>
        public const long ApprovalInitiated = 268435456;

        /// <summary>
        /// This is the event when an Approval Request for approve or decline is made.
        /// </summary>
        public const long ApprovalRequest = 536870912;

        /// <summary>
        /// This is the event when an approval request has been approved.
        /// </summary>
        public const long ApprovalRequestApproved = 1073741824;

        /// <summary>
        /// This is the event when an approval request has been declined.
        /// </summary>
        public const long ApprovalRequestDeclined = 2147483648;

        /// <summary>
        /// This is the event when a final approval has been recorded by the system.
        /// </summary>
        public const long ApprovalFinalApproval = 4294967296;

        /// <summary>
        /// This is the event when a final decline has been recorded by the system.
        /// </summary>
        public const long ApprovalFinalDecline = 8589934592;

        // ReSharper disable InconsistentNaming
        /// <summary>
        /// This is the event when someone puts in comments for or against the approval request for the current sequence.
        /// </summary>
        public const long ApprovalCommentsAdded = 17179869184;

        /// <summary>
        /// This is the event when an approval has been cancelled.
        /// </summary>
        public const long ApprovalCancelled = 34359738368;

        // ReSharper restore InconsistentNaming

        /// <summary>
        /// This is the event when the sender of the email is updated with the new Cnum from the email
        /// </summary>
        public const long SenderUpdatedFromEmail = 68719476736;

        /// <summary>
        /// This is the event when the assignee is updated from an email
        /// </summary>
        public const long AssigneeUpdatedFromEmail = 137438953472;

        /// <summary>
        /// This is the event when an update is submitted through the eud interface
        /// </summary>
        public const long EudUpdate = 274877906944;

        /// <summary>
        /// This is the event when the scheduled task cronjob changes the status of an change (81) from a scheduled to an open by removing the scheduled date and maintaining the tasks.
        /// </summary>
        public const long SchedulingPendingChangeConverted = 549755813888;

        /// <summary>
        /// This is the event notifies the customer that the scheduled change will turn (warn) into an open change (81).
        /// </summary>
        public const long SchedulingPendingChangeConvertedWarning = 1099511627776;

        /// <summary>
        /// This is the event notifies the rep responsible for the change (81) that the pending change has been assigned.
        /// </summary>
        public const long SchedulingPendingChangeAssigned = 2199023255552;

        /// <summary>
        /// This is the event when a WorkHistory entity is created via a customer interface or customer EUD
        /// </summary>
        public const long CustomerWorkHistoryAdd = 4398046511104;

        /// <summary>
        /// This marks the event when an approval reminder is sent
        /// </summary>
        public const long ApprovalReminder = 8796093022208;

        /// <summary>
        /// The services, the escalation agent, the API and the pages name the events above in their own
        /// words. Each of these is the same bit under that name, never an event of its own, so
        /// ValueIsValid and the texts are unchanged. Invalid is no event.
        /// </summary>
        public const long Invalid = None;
        public const long CreationBySupportRep = Create;
        public const long Created = Create;
        public const long CHANGE_CREATED = Create;
        public const long CreateChange = Create;
        public const long ChangeCreatedByAgent = Create;
        public const long CreationByCustomer = InitialSaveByCustomer;
        public const long WorkHistoryAdded = WorkHistoryAdd;
        public const long ChangeWorkHistoryUpdated = WorkHistoryAdd;
        public const long AddWorkHistoryNote = WorkHistoryAdd;
        public const long NewChangeWorkHistory = WorkHistoryAdd;
        public const long WorkHistory = WorkHistoryAdd;
        public const long CustomerWorkHistoryAdded = CustomerWorkHistoryAdd;
        public const long ChangeCustomerCommentAdded = CustomerWorkHistoryAdd;
        public const long CustomerWorkHistory = CustomerWorkHistoryAdd;
        public const long CustomerWorkHistoryEntryAdded = CustomerWorkHistoryAdd;
        public const long NewCustomerWorkHistory = CustomerWorkHistoryAdd;
        public const long ReassignmentBySupportRep = Reassignment;
        public const long CHANGE_ASSIGNED = Reassignment;
        public const long AssignmentChanged = Reassignment;
        public const long Routed = Reassignment;
        public const long CurrentRep = Reassignment;
        public const long ClosureBySupportRep = Closed;
        public const long CHANGE_CLOSED = Closed;
        public const long StatusChangedClosed = Closed;
        public const long RESOLUTION_ADDED = ResultsRecorded;
        public const long ResultsEntered = ResultsRecorded;
        public const long UpdatedViaEmail = AssigneeUpdatedFromEmail;
        public const long AssigneeUpdateFromEmail = AssigneeUpdatedFromEmail;
        public const long ChangeUpdateEmailToAssignee = AssigneeUpdatedFromEmail;
        public const long UpdatedViaEmailConfirmation = SenderUpdatedFromEmail;
        public const long CustomerUpdateFromEmail = SenderUpdatedFromEmail;
        public const long ChangeUpdateEmailToCustomer = SenderUpdatedFromEmail;
        public const long EndUserDesktopUpdateSubmitted = EudUpdate;
        /// <summary>
        /// Date limits: the implementation date is the scheduled implementation date; the helper's
        /// plain "implementation date reached" is the third date limit, the due date.
        /// </summary>
        public const long ScheduledImpDateReminder = ScheduledImplementationDateWarning;
        public const long ImplementationDateWarning = ScheduledImplementationDateWarning;
        public const long ScheduledImpDateEscalated = ScheduledImplementationDateMet;
        public const long ImplementationDateEscalation = ScheduledImplementationDateMet;
        public const long ScheduledImplementationDateReached = ScheduledImplementationDateMet;
        public const long ReviewDateReminder = ReviewDateWarning;
        public const long ReviewDateEscalated = ReviewDateMet;
        public const long ReviewDateEscalation = ReviewDateMet;
        public const long ReviewDateReached = ReviewDateMet;
        public const long DueToReminder = DueDateWarning;
        public const long DueEscalated = DueDateMet;
        public const long DueDateEscalation = DueDateMet;
        public const long ImplementationDateReached = DueDateMet;
        /// <summary>
        /// Priority limits: a reminder is the warning, an escalation the limit exceeded.
        /// </summary>
        public const long LowPriorityReminder = LowPriorityWarning;
        public const long ChangeLowPriorityWarning = LowPriorityWarning;
        public const long LowPriorityEscalated = LowPriorityExceeded;
        public const long ChangeLowPriorityEscalation = LowPriorityExceeded;
        public const long MediumPriorityReminder = MediumPriorityWarning;
        public const long ChangeMediumPriorityWarning = MediumPriorityWarning;
        public const long MediumPriorityEscalated = MediumPriorityExceeded;
        public const long ChangeMediumPriorityEscalation = MediumPriorityExceeded;
        public const long HighPriorityReminder = HighPriorityWarning;
        public const long ChangeHighPriorityWarning = HighPriorityWarning;
        public const long HighPriorityEscalated = HighPriorityExceeded;
        public const long ChangeHighPriorityEscalation = HighPriorityExceeded;
        public const long EmergPriorityReminder = EmergencyPriorityWarning;
        public const long ChangeEmergencyPriorityWarning = EmergencyPriorityWarning;
        public const long EmergPriorityEscalated = EmergencyPriorityExceeded;
        public const long ChangeEmergencyPriorityEscalation = EmergencyPriorityExceeded;
        /// <summary>
        /// Automatic reassignments, first to fourth (levels 1 to 4).
        /// </summary>
        public const long ChangeAutoReassignWarning = FirstReassignmentWarning;
        public const long ChangeReassignmentEscalationLevel1Warning = FirstReassignmentWarning;
        public const long ChangeAutoReassigned = FirstReassignmentExceeded;
        public const long ChangeReassignmentEscalationLevel1 = FirstReassignmentExceeded;
        public const long Change2ndAutoReassignWarning = SecondReassignmentWarning;
        public const long ChangeReassignmentEscalationLevel2Warning = SecondReassignmentWarning;
        public const long Change2ndAutoReassigned = SecondReassignmentExceeded;
        public const long ChangeReassignmentEscalationLevel2 = SecondReassignmentExceeded;
        public const long Change3ndAutoReassignWarning = ThirdReassignmentWarning;
        public const long ChangeReassignmentEscalationLevel3Warning = ThirdReassignmentWarning;
        public const long Change3ndAutoReassigned = ThirdReassignmentExceeded;
        public const long ChangeReassignmentEscalationLevel3 = ThirdReassignmentExceeded;
        public const long Change4ndAutoReassignWarning = FourthReassignmentWarning;
        public const long ChangeReassignmentEscalationLevel4Warning = FourthReassignmentWarning;
        public const long Change4ndAutoReassigned = FourthReassignmentExceeded;
        public const long ChangeReassignmentEscalationLevel4 = FourthReassignmentExceeded;
        /// <summary>
        /// Scheduling and approvals: the workflow's invitation is the approval request, an individual
        /// response a request approved or declined.
        /// </summary>
        public const long ConvertedToOpen = SchedulingPendingChangeConverted;
        public const long ScheduledToOpen = SchedulingPendingChangeConverted;
        public const long ConvertedOpenWarning = SchedulingPendingChangeConvertedWarning;
        public const long ScheduledWarning = SchedulingPendingChangeConvertedWarning;
        public const long ChangeGeneratedPendingAssignment = SchedulingPendingChangeAssigned;
        public const long NewChangeAssigned = SchedulingPendingChangeAssigned;
        public const long ApprovalCycleInitiated = ApprovalInitiated;
        public const long ApprovalRequested = ApprovalRequest;
        public const long ApprovalCycleConcurrentInvite = ApprovalRequest;
        public const long IndividualApproval = ApprovalRequestApproved;
        public const long IndividualDecline = ApprovalRequestDeclined;
        public const long FinalApproval = ApprovalFinalApproval;
        public const long FinalDecline = ApprovalFinalDecline;
        public const long ApprovalCycleComment = ApprovalCommentsAdded;
        public const long ApprovalCanceled = ApprovalCancelled;

        #region StringValues

        /// <summary>
        /// The string representation of None.
        /// </summary>
        public const string NoneStringValue = "";

        /// <summary>
        /// The string representation of Create
        /// </summary>
        public const string CreateStringValue = "Initial Change Save";

        /// <summary>
        /// The string representation of WorkHistoryAdd.
        /// </summary>
        public const string WorkHistoryAddStringValue = "Work History Added";

        /// <summary>
        /// The string representation of Reassignment.
        /// </summary>
        public const string ReassignmentStringValue = "Route";

        /// <summary>
        /// The string representation of InitialSaveByCustomer.
        /// </summary>
        public const string InitialSaveByCustomerStringValue = "Initial Change Save by Customer";

        /// <summary>
        /// The string representation of Closed.
        /// </summary>
        public const string ClosedStringValue = "Closure";

        /// <summary>
        /// The string representation of ScheduledImplementationDateWarning.
        /// </summary>
        public const string ScheduledImplementationDateWarningStringValue = "Scheduled Implementation Date Warning";

        /// <summary>
        /// The string representation of ScheduledImplementationDateMet.
        /// </summary>
        public const string ScheduledImplementationDateMetStringValue = "Scheduled Implementation Date Exceeded";

        /// <summary>
        /// The string representation of ReviewDateWarning.
        /// </summary>
        public const string ReviewDateWarningStringValue = "Review Date Warning";

        /// <summary>
        /// The string representation of ReviewDateMet.
        /// </summary>
        public const string ReviewDateMetStringValue = "Review Date Exceeded";

        /// <summary>
        /// The string representation of DueDateWarning.
        /// </summary>
        public const string DueDateWarningStringValue = "Due Date Warning";

        /// <summary>
        /// The string representation of DueDateMet.
        /// </summary>
        public const string DueDateMetStringValue = "Due Date Exceeded";

        /// <summary>
        /// The string representation of ResultsRecorded.
        /// </summary>
        public const string ResultsRecordedStringValue = "Results Recorded";

        /// <summary>
        /// The string representation of LowPriorityExceeded.
        /// </summary>
        public const string LowPriorityExceededStringValue = "Low Priority Exceeded";

        /// <summary>
        /// The string representation of MediumPriorityExceeded.
        /// </summary>
        public const string MediumPriorityExceededStringValue = "Medium Priority Exceeded "; //The trailing space is needed at this time for existing automations to work correctly.

        /// <summary>
        /// The string representation of HighPriorityExceeded.
        /// </summary>
        public const string HighPriorityExceededStringValue = "High Priority Exceeded";

        /// <summary>
        /// The string representation of EmergencyPriorityExceeded.
        /// </summary>
        public const string EmergencyPriorityExceededStringValue = "Emergency Priority Exceeded";

        /// <summary>
        /// The string representation of FirstReassignmentExceeded.
        /// </summary>
        public const string FirstReassignmentExceededStringValue = "First Change Reassignment Exceeded"; // Yea they neutered the feature but they seemed to be very zealous about keeping the stored values the same.

        /// <summary>
        /// The string representation of SecondReassignmentExceeded.
        /// </summary>
        public const string SecondReassignmentExceededStringValue = "Second  Change Reassignment Exceeded"; // The second description + 2 spaces.

        /// <summary>
        /// The string representation of ThirdReassignmentExceeded.
        /// </summary>
        public const string ThirdReassignmentExceededStringValue = "Third Change Reassignment Exceeded";

        /// <summary>
        /// The string representation of FourthReassignmentExceeded.
        /// </summary>
        public const string FourthReassignmentExceededStringValue = "Fourth Change Reassignment Exceeded";

        /// <summary>
        /// The string representation of LowPriorityWarning.
        /// </summary>
        public const string LowPriorityWarningStringValue = "Low Priority Escalation Warning";

        /// <summary>
        /// The string representation of MediumPriorityWarning.
        /// </summary>
        public const string MediumPriorityWarningStringValue = "Medium Priority Escalation Warning";

        /// <summary>
        /// The string representation of HighPriorityWarning.
        /// </summary>
        public const string HighPriorityWarningStringValue = "High Priority Escalation Warning";

        /// <summary>
        /// The string representation of EmergencyPriorityWarning.
        /// </summary>
        public const string EmergencyPriorityWarningStringValue = "Emergency Priority Escalation Warning";

        /// <summary>
        /// The string representation of FirstReassignmentWarning.
        /// </summary>
        public const string FirstReassignmentWarningStringValue = "First Automatic Reassignment Warning";

        /// <summary>
        /// The string representation of SeconcReassignmentWarning.
        /// </summary>
        public const string SecondReassignmentWarningStringValue = "Second Automatic Reassignment Warning";

        /// <summary>
        /// The string representation of ThirdReassignmentWarning.
        /// </summary>
        public const string ThirdReassignmentWarningStringValue = "Third Automatic Reassignment Warning";

        /// <summary>
        /// The string representation of FourthReassignmentWarning.
        /// </summary>
        public const string FourthReassignmentWarningStringValue = "Fouth Automatic Reassignment Warning";

        /// <summary>
        /// The string representation of ApprovalInitiatedStringValue.
        /// </summary>
        public const string ApprovalInitiatedStringValue = "Approval Initiated";

        /// <summary>
        /// The string representation of ApprovalRequestStringValue.
        /// </summary>
        public const string ApprovalRequestStringValue = "Approval Requested";

        /// <summary>
        /// The string representation of ApprovalRequestApproved.
        /// </summary>
        public const string ApprovalRequestApprovedStringValue = "Approval Request Approved";

        /// <summary>
        /// The string representation of ApprovalRequestDeclined.
        /// </summary>
        public const string ApprovalRequestDeclinedStringValue = "Approval Request Declined";

        /// <summary>
        /// The string representation of FinalApproval.
        /// </summary>
        public const string ApprovalFinalApprovalStringValue = "Final Approval";

        /// <summary>
        /// The string representation of FinalDecline.
        /// </summary>
        public const string ApprovalFinalDeclineStringValue = "Final Decline";

        /// <summary>
        /// The string representation of ApprovalCommentsAdded.
        /// </summary>
        public const string ApprovalCommentsAddedStringValue = "Approval Comments Added";

        /// <summary>
        /// The string representation of ApprovalCancelled.
        /// </summary>
        public const string ApprovalCancelledStringValue = "Approvals Cancelled";

        /// <summary>
        /// The string representation of SenderUpdatedFromEmail.
        /// </summary>
        public const string SenderUpdatedFromEmailStringValue = "Email Update Confirmation to Sender";

        /// <summary>
        /// The string representation of AssigneeUpdatedFromEmail.
        /// </summary>
        public const string AssigneeUpdatedFromEmailStringValue = "Email Update Notification to Assignee";

        /// <summary>
        /// The string representation of EudUpdate.
        /// </summary>
        public const string EudUpdateStringValue = "Update Submitted via EUD";

        /// <summary>
        /// The string representation of SchedulingPendingChangeConverted.
        /// </summary>
        public const string SchedulingPendingChangeConvertedStringValue = "Scheduled Change Converted to Open";

        /// <summary>
        /// The string representation of SchedulingPendingChangeConvertedWarning.
        /// </summary>
        public const string SchedulingPendingChangeConvertedWarningStringValue = "Scheduled Change Converted to Open Warning";

        /// <summary>
        /// The string representation of SchedulingPendingChangeAssigned.
        /// </summary>
        public const string SchedulingPendingChangeAssignedStringValue = "Scheduled Change Assigned to Rep";

        /// <summary>
        /// The string representation of CustomerWorkHistoryAdd.
        /// </summary>
        public const string CustomerWorkHistoryAddStringValue = "Customer Work History Added";

        /// <summary>
        /// The string representation of ApprovalReminder.
        /// </summary>
        public const string ApprovalReminderStringValue = "Approval Reminder";

        #endregion StringValues

        /// <summary>
        /// The value of the event
        /// </summary>
        private readonly object value;

        /// <summary>
        /// Reads the stored bits as a long. A default instance never ran the constructor, so value
        /// is null. This covers an unassigned field, a new array element and new
        /// ChangeNotificationEvent(). Reading null as 0 makes such an instance behave like None in
        /// comparisons, flag tests and ToString.
        /// </summary>
        private long IntValue
        {
            get
            {
                // Null only happens for a default instance. The constructor sets value only after
                // ValueIsValid passes, so a non-null value is always a boxed long from 0 to 2^44 -
                // 1.
                if (value == null)
                    return 0;
                // The unboxing cast must name long, the type the constructor boxed. Unboxing a
                // boxed long as any other type throws InvalidCastException.
                return (long)value;
            }
        }

        /// <summary>Private Constructor.</summary>
        private ChangeNotificationEvent(long value)
        {
            // Validation happens only here. Every conversion from a number passes through this
            // constructor, so an out-of-range value fails when it is converted, not later when it
            // is compared or printed. The ArgumentOutOfRangeException carries the rejected number
            // as its ActualValue.
            if (ValueIsValid(value))
                this.value = value;
            else
                throw new System.ArgumentOutOfRangeException("value", value,
                                                             "The specified value is not a valid ChangeNotificationEvent value.");
        }

        /// <summary>
        /// Validates the value in this enum.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>If its a valid value for this enum.</returns>
        private static bool ValueIsValid(long value)
        {
            // The enum doesn't contain any flag combo values
            if (value == None || (value > None && value < 17592186044416))
                return true;

            // Anything reaching this line is negative or at least 17592186044416, which is 2^44,
            // twice ApprovalReminder at 2^43. Every value from 0 to 2^44 - 1 passes, so each
            // single event and every combination of the 44 event bits is accepted. For example,
            // ApprovalReminder | Create = 8796093022209 passes. An event placed at 2^44 would need
            // this bound raised, or converting it throws.
            return false;
        }
        #region Operators

        /// <summary>
        /// Lets an event be used wherever a long is expected, including the long switch in ToString
        /// and bitwise tests against raw numbers. A default instance converts to 0.
        /// </summary>
        public static implicit operator long(ChangeNotificationEvent changeNotificationEvent)
        {
            return changeNotificationEvent.IntValue;
        }

        /// <summary>
        /// Any long converts implicitly, and so does any int through C#'s widening to long. A plain
        /// assignment such as ChangeNotificationEvent e = 3 therefore runs validation. It can throw
        /// ArgumentOutOfRangeException for a negative or too-large number.
        /// </summary>
        public static implicit operator ChangeNotificationEvent(long i)
        {
            return new ChangeNotificationEvent(i);
        }

        /// <summary>
        /// Gives the same text as ToString. A single event yields its label, a combination yields
        /// labels joined by ", ", and None yields NoneStringValue.
        /// </summary>
        public static implicit operator string(ChangeNotificationEvent changeNotificationEvent)
        {
            return changeNotificationEvent.ToString();
        }

        /// <summary>
        /// Equality compares only the numeric bits. A default instance therefore equals None, and
        /// two instances built from the same number are equal.
        /// </summary>
        public static bool operator ==(ChangeNotificationEvent changeNotificationEventA, ChangeNotificationEvent changeNotificationEventB)
        {
            return changeNotificationEventA.IntValue == changeNotificationEventB.IntValue;
        }

        /// <summary>
        /// Compares against a raw long without converting it. Comparing with a number outside the
        /// valid range returns false instead of throwing.
        /// </summary>
        public static bool operator ==(ChangeNotificationEvent changeNotificationEvent, long i)
        {
            return changeNotificationEvent.IntValue == i;
        }

        public static bool operator ==(long i, ChangeNotificationEvent changeNotificationEvent)
        {
            return i == changeNotificationEvent.IntValue;
        }

        /// <summary>
        /// Always the negation of the matching == overload, including the default-instance case.
        /// </summary>
        public static bool operator !=(ChangeNotificationEvent changeNotificationEventA, ChangeNotificationEvent changeNotificationEventB)
        {
            return changeNotificationEventA.IntValue != changeNotificationEventB.IntValue;
        }

        public static bool operator !=(ChangeNotificationEvent changeNotificationEvent, long i)
        {
            return changeNotificationEvent.IntValue != i;
        }

        public static bool operator !=(long i, ChangeNotificationEvent changeNotificationEvent)
        {
            return i != changeNotificationEvent.IntValue;
        }

        /// <summary>
        /// The bitwise operators return a plain long, not this type, so a result is not validated
        /// until it is assigned back to a ChangeNotificationEvent. Testing for one event looks like
        /// (evt &amp; DueDateMet) != 0. For evt = 1536 (DueDateWarning | DueDateMet) the mask gives
        /// 1024.
        /// </summary>
        public static long operator &(ChangeNotificationEvent changeNotificationEventA, ChangeNotificationEvent changeNotificationEventB)
        {
            return changeNotificationEventA.IntValue & changeNotificationEventB.IntValue;
        }

        /// <summary>
        /// The long mask is applied as given. Mask bits above 2^43 can only meet bits a stored
        /// value never has, so they always come back 0.
        /// </summary>
        public static long operator &(ChangeNotificationEvent changeNotificationEvent, long i)
        {
            return changeNotificationEvent.IntValue & i;
        }

        public static long operator &(long i, ChangeNotificationEvent changeNotificationEvent)
        {
            return i & changeNotificationEvent.IntValue;
        }

        /// <summary>
        /// Or-ing two valid values always stays below 2^44, so converting the result back never
        /// throws. For example, Create | Closed = 1 | 16 = 17, which ToString renders as "Initial
        /// Change Save, Closure".
        /// </summary>
        public static long operator |(ChangeNotificationEvent changeNotificationEventA, ChangeNotificationEvent changeNotificationEventB)
        {
            return changeNotificationEventA.IntValue | changeNotificationEventB.IntValue;
        }

        /// <summary>
        /// Or-ing with a raw long is not bounded. A result of 2^44 or more, or a negative one,
        /// throws only when converted back to this type.
        /// </summary>
        public static long operator |(ChangeNotificationEvent changeNotificationEvent, long i)
        {
            return changeNotificationEvent.IntValue | i;
        }

        public static long operator |(long i, ChangeNotificationEvent changeNotificationEvent)
        {
            return i | changeNotificationEvent.IntValue;
        }

        #endregion Operators

        #region Overrides
        /// <summary>
        /// Accepts either this type or a boxed long. A boxed int matches neither, so Equals(16)
        /// with an int argument returns false while Equals(16L) returns true. The == operators
        /// behave differently, because an int widens to long before they run.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Unboxes the argument and compares numbers, so a boxed default instance equals a
            // boxed None.
            if (obj is ChangeNotificationEvent)
                return IntValue == ((ChangeNotificationEvent)obj).IntValue;

            // Compares against the raw number without validation, so an out-of-range long simply
            // compares unequal.
            if (obj is long)
                return IntValue == (long)obj;

            // A string, including this event's own label, an int, null and any other type all
            // return false.
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Return the string representation of the enum value.
        /// </summary>
        /// <returns>The current enum value.</returns>
        public override string ToString()
        {
            // An exact single value, or None, returns its label straight from the switch. Only a
            // value with two or more bits set falls through to the list built below.
            switch (IntValue)
            {
                    // Single flag values
                case Create:
                        // The Create label "Initial Change Save" is the start of the
                        // InitialSaveByCustomer label. A prefix or substring match on it therefore
                        // also finds the customer event, so compare numbers when the two must be
                        // told apart.
                        return CreateStringValue;
                case WorkHistoryAdd:
                    // Likewise, "Work History Added" is contained in the CustomerWorkHistoryAdd
                    // label "Customer Work History Added".
                    return WorkHistoryAddStringValue;
                case Reassignment:
                    // The Reassignment event is labelled "Route". Searching the output for the
                    // member name does not find it.
                    return ReassignmentStringValue;
                case InitialSaveByCustomer:
                    // InitialSaveByCustomer is its own bit, 8, not Create at 1 plus another flag.
                    // A customer save does not match a test for the Create bit.
                    return InitialSaveByCustomerStringValue;
                case Closed:
                    // This Closed is the event at 16 with the label "Closure".
                    // ChangeStatusTypes.Closed is the status 2 with the label "Closed", and one
                    // number cannot stand in for the other.
                    return ClosedStringValue;
                case ScheduledImplementationDateWarning:
                    return ScheduledImplementationDateWarningStringValue;
                case ScheduledImplementationDateMet:
                    return ScheduledImplementationDateMetStringValue;
                case ReviewDateWarning:
                    return ReviewDateWarningStringValue;
                case ReviewDateMet:
                    return ReviewDateMetStringValue;
                case DueDateWarning:
                    return DueDateWarningStringValue;
                case DueDateMet:
                    return DueDateMetStringValue;
                case ResultsRecorded:
                    return ResultsRecordedStringValue;
                case LowPriorityExceeded:
                    return LowPriorityExceededStringValue;
                case MediumPriorityExceeded:
                    // The label keeps its trailing space in this output too. "Medium Priority
                    // Exceeded" without the space does not equal it.
                    return MediumPriorityExceededStringValue;
                case HighPriorityExceeded:
                    return HighPriorityExceededStringValue;
                case EmergencyPriorityExceeded:
                    return EmergencyPriorityExceededStringValue;
                case FirstReassignmentExceeded:
                    // The exceeded labels say "Change Reassignment Exceeded", while the matching
                    // warnings further down say "Automatic Reassignment Warning". No single search
                    // phrase covers both families.
                    return FirstReassignmentExceededStringValue;
                case SecondReassignmentExceeded:
                    // The label has two spaces between "Second" and "Change". An exact comparison
                    // with a single-space form fails.
                    return SecondReassignmentExceededStringValue;
                case ThirdReassignmentExceeded:
                    return ThirdReassignmentExceededStringValue;
                case FourthReassignmentExceeded:
                    return FourthReassignmentExceededStringValue;
                case LowPriorityWarning:
                    // The priority warning labels add "Escalation", as in "Low Priority Escalation
                    // Warning", which the priority exceeded labels do not.
                    return LowPriorityWarningStringValue;
                case MediumPriorityWarning:
                    return MediumPriorityWarningStringValue;
                case HighPriorityWarning:
                    return HighPriorityWarningStringValue;
                case EmergencyPriorityWarning:
                    return EmergencyPriorityWarningStringValue;
                case FirstReassignmentWarning:
                    return FirstReassignmentWarningStringValue;
                case SecondReassignmentWarning:
                    return SecondReassignmentWarningStringValue;
                case ThirdReassignmentWarning:
                    return ThirdReassignmentWarningStringValue;
                case FourthReassignmentWarning:
                    return FourthReassignmentWarningStringValue;
                case ApprovalInitiated:
                    return ApprovalInitiatedStringValue;
                case ApprovalRequest:
                    return ApprovalRequestStringValue;
                case ApprovalRequestApproved:
                    return ApprovalRequestApprovedStringValue;
                case ApprovalRequestDeclined:
                    // ApprovalRequestDeclined is 2147483648 (2^31), one past int.MaxValue. From
                    // this event on the values do not fit a signed int, so events must be kept in
                    // a long; narrowing a value to int does not preserve them.
                    return ApprovalRequestDeclinedStringValue;
                case ApprovalFinalApproval:
                    return ApprovalFinalApprovalStringValue;
                case ApprovalFinalDecline:
                    return ApprovalFinalDeclineStringValue;
                case ApprovalCommentsAdded:
                    return ApprovalCommentsAddedStringValue;
                case ApprovalCancelled:
                    return ApprovalCancelledStringValue;
                case SenderUpdatedFromEmail:
                    return SenderUpdatedFromEmailStringValue;
                case AssigneeUpdatedFromEmail:
                    return AssigneeUpdatedFromEmailStringValue;
                case EudUpdate:
                    return EudUpdateStringValue;
                case SchedulingPendingChangeConverted:
                    // "Scheduled Change Converted to Open" is the start of the
                    // SchedulingPendingChangeConvertedWarning label. This is the same prefix
                    // overlap as Create and InitialSaveByCustomer.
                    return SchedulingPendingChangeConvertedStringValue;
                case SchedulingPendingChangeConvertedWarning:
                    return SchedulingPendingChangeConvertedWarningStringValue;
                case SchedulingPendingChangeAssigned:
                    return SchedulingPendingChangeAssignedStringValue;
                case CustomerWorkHistoryAdd:
                    return CustomerWorkHistoryAddStringValue;
                case ApprovalReminder:
                    return ApprovalReminderStringValue;
                    // none
                case None:
                    // None is 0 and every event bit is positive, so only a value with no bits set
                    // lands here.
                    return NoneStringValue;
            }

            // Reached only for combinations of two or more event bits. Each block appends one
            // label when its bit is set, in ascending bit order, whatever order the events were
            // combined in. For example, ApprovalRequest | Create gives "Initial Change Save,
            // Approval Requested".
            System.Text.StringBuilder returnValue = new System.Text.StringBuilder();
            // The stored value is never negative, so "> 0" here means the bit is set.
            if ((IntValue & Create) > 0) // Combo flag value
            {
                // A separator is added only after something is already written, so the list never
                // begins with ", ".
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(CreateStringValue);
            }
            if ((IntValue & WorkHistoryAdd) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(WorkHistoryAddStringValue);
            }
            if ((IntValue & Reassignment) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(ReassignmentStringValue);
            }
            if ((IntValue & InitialSaveByCustomer) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(InitialSaveByCustomerStringValue);
            }
            if ((IntValue & Closed) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(ClosedStringValue);
            }
            if ((IntValue & ScheduledImplementationDateWarning) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(ScheduledImplementationDateWarningStringValue);
            }
            if ((IntValue & ScheduledImplementationDateMet) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(ScheduledImplementationDateMetStringValue);
            }
            if ((IntValue & ReviewDateWarning) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(ReviewDateWarningStringValue);
            }
            if ((IntValue & ReviewDateMet) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(ReviewDateMetStringValue);
            }
            if ((IntValue & DueDateWarning) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(DueDateWarningStringValue);
            }
            if ((IntValue & DueDateMet) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(DueDateMetStringValue);
            }
            if ((IntValue & ResultsRecorded) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(ResultsRecordedStringValue);
            }
            if ((IntValue & LowPriorityExceeded) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(LowPriorityExceededStringValue);
            }
            // In a list this label keeps its trailing space. For example, 24576 (8192 | 16384)
            // gives "Medium Priority Exceeded , High Priority Exceeded".
            if ((IntValue & MediumPriorityExceeded) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(MediumPriorityExceededStringValue);
            }
            if ((IntValue & HighPriorityExceeded) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(HighPriorityExceededStringValue);
            }
            if ((IntValue & EmergencyPriorityExceeded) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(EmergencyPriorityExceededStringValue);
            }
            if ((IntValue & FirstReassignmentExceeded) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(FirstReassignmentExceededStringValue);
            }
            // The double space after "Second" also appears when this label is part of a list.
            if ((IntValue & SecondReassignmentExceeded) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(SecondReassignmentExceededStringValue);
            }
            if ((IntValue & ThirdReassignmentExceeded) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(ThirdReassignmentExceededStringValue);
            }
            if ((IntValue & FourthReassignmentExceeded) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(FourthReassignmentExceededStringValue);
            }
            if ((IntValue & LowPriorityWarning) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(LowPriorityWarningStringValue);
            }
            if ((IntValue & MediumPriorityWarning) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(MediumPriorityWarningStringValue);
            }
            if ((IntValue & HighPriorityWarning) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(HighPriorityWarningStringValue);
            }
            if ((IntValue & EmergencyPriorityWarning) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(EmergencyPriorityWarningStringValue);
            }
            if ((IntValue & FirstReassignmentWarning) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(FirstReassignmentWarningStringValue);
            }
            if ((IntValue & SecondReassignmentWarning) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(SecondReassignmentWarningStringValue);
            }
            if ((IntValue & ThirdReassignmentWarning) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(ThirdReassignmentWarningStringValue);
            }
            if ((IntValue & FourthReassignmentWarning) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(FourthReassignmentWarningStringValue);
            }
            if ((IntValue & ApprovalInitiated) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(ApprovalInitiatedStringValue);
            }
            if ((IntValue & ApprovalRequest) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(ApprovalRequestStringValue);
            }
            if ((IntValue & ApprovalRequestApproved) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(ApprovalRequestApprovedStringValue);
            }
            if ((IntValue & ApprovalRequestDeclined) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(ApprovalRequestDeclinedStringValue);
            }
            if ((IntValue & ApprovalFinalApproval) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(ApprovalFinalApprovalStringValue);
            }
            if ((IntValue & ApprovalFinalDecline) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(ApprovalFinalDeclineStringValue);
            }
            if ((IntValue & ApprovalCommentsAdded) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(ApprovalCommentsAddedStringValue);
            }
            if ((IntValue & ApprovalCancelled) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(ApprovalCancelledStringValue);
            }
            if ((IntValue & SenderUpdatedFromEmail) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(SenderUpdatedFromEmailStringValue);
            }
            if ((IntValue & AssigneeUpdatedFromEmail) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(AssigneeUpdatedFromEmailStringValue);
            }
            if ((IntValue & EudUpdate) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(EudUpdateStringValue);
            }
            if ((IntValue & SchedulingPendingChangeConverted) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(SchedulingPendingChangeConvertedStringValue);
            }
            if ((IntValue & SchedulingPendingChangeConvertedWarning) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(SchedulingPendingChangeConvertedWarningStringValue);
            }
            if ((IntValue & SchedulingPendingChangeAssigned) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(SchedulingPendingChangeAssignedStringValue);
            }
            if ((IntValue & CustomerWorkHistoryAdd) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(CustomerWorkHistoryAddStringValue);
            }
            // ApprovalReminder is 2^43, the highest bit ValueIsValid accepts. With this block,
            // every accepted combination gets a label for each bit it carries. A new event needs a
            // switch case above, a block here and a raised bound in ValueIsValid; without the
            // block, a combination containing it prints without that event.
            if ((IntValue & ApprovalReminder) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(ApprovalReminderStringValue);
            }

            // Any value reaching this line has at least two bits set, and each bit has a block, so
            // the result always holds at least two labels.
            return returnValue.ToString();
        }
        #endregion Overrides
    }
}

/*
 * Represents incident notification events as a set of bit flags held in one 64-bit number. Each
 * primary constant is one bit, and alias constants reuse those bits under other names. A long
 * becomes an event only through a private constructor, which accepts zero or a value below bit 45,
 * so every stored value is a combination of the 45 defined bits. Equality compares the numbers,
 * and the & and | operators return a plain long that must be converted back to become an event
 * again. ToString gives an exact single event its display text and spells out any combination as a
 * comma-separated list in ascending bit order.
 */
using System;
using System.Text;

namespace Fenvolia.cSupport.Entities
{
   /// <summary>
   /// Immutable value type: the backing field is written only in the constructor. A default
   /// instance, which never ran the constructor, reads as None wherever IntValue is used.
   /// </summary>
   public struct IncidentNotifcationEvent
   {
      #region local members
      /// <summary>
      /// None is zero, the empty set of events. It is the only accepted value that names no event,
      /// and ValueIsValid admits it by a separate test from the positive range.
      /// </summary>
      public const long None = 0x0;
      /// <summary>
      /// Each primary constant from here down to ApprovalReminder is a distinct power of two, bit 0
      /// through bit 44. A set of events is therefore their bitwise OR, and masking with &amp; and
      /// comparing the result with None tells whether one event is in the set.
      /// </summary>
      public const long Created = 0x1;
      public const long CreatedByCustomer = 0x2;
      public const long Routed = 0x4;
      public const long Closed = 0x8;
      public const long CreatedFromEmail = 0x10;
      public const long LowPriorityExceeded = 0x20;
      public const long MediumPriorityExceeded = 0x40;
      public const long HighPriorityExceeded = 0x80;
      public const long EmergencyPriorityExceeded = 0x100;
      public const long ClosureExceeded = 0x200;
      public const long FirstReassignmentExceeded = 0x400;
      public const long SecondReassignmentExceeded = 0x800;
      public const long ThirdReassignmentExceeded = 0x1000;
      public const long FourthReassignmentExceeded = 0x2000;
      public const long CustomerWorkHistoryAdded = 0x4000;
      public const long UpdatedFromEmail = 0x8000;
      /// <summary>
      /// Reopend is bit 16, so it sorts after Routed in a combined ToString. For example, 0x10004
      /// reads Incident Routed, Incident Reopend.
      /// </summary>
      public const long Reopend = 0x10000;
      public const long LowPriorityWarning = 0x20000;
      public const long MediumPriorityWarning = 0x40000;
      public const long HighPriorityWarning = 0x80000;
      public const long EmergencyPriorityWarning = 0x100000;
      public const long FirstReassignmentWarning = 0x200000;
      public const long SecondReassignmentWarning = 0x400000;
      public const long ThirdReassignmentWarning = 0x800000;
      public const long FourthReassignmentWarning = 0x1000000;
      public const long ClosureWarning = 0x2000000;
      public const long SenderUpdatedFromEmail = 0x4000000;
      public const long AssigneeUpdatedFromEmail = 0x8000000;
      public const long Acknowledgment = 0x10000000;
      public const long ApprovalInitiated = 0x20000000;
      public const long ApprovalRequest = 0x40000000;
      /// <summary>
      /// From here on the values reach bit 31 and beyond, past the positive range of int. A long is
      /// needed to hold them, which is why every constant, the backing value and the operators use
      /// long.
      /// </summary>
      public const long ApprovalRequestApproved = 0x80000000;
      public const long ApprovalRequestDeclined = 0x100000000;
      public const long ApprovalFinalApproval = 0x200000000;
      public const long ApprovalFinalDecline = 0x400000000;
      public const long ApprovalCommentsAdded = 0x800000000;
      public const long ApprovalCancelled = 0x1000000000;
      public const long SchedulingPendingIncidentConverted = 0x2000000000;
      public const long SchedulingPendingIncidentConvertedWarning = 0x4000000000;
      public const long SchedulingPendingIncidentAssigned = 0x8000000000;
      public const long FollowUp = 0x10000000000;
      public const long AcknowledgmentExceeded = 0x20000000000;
      public const long AcknowledgmentWarning = 0x40000000000;
      public const long EudUpdate = 0x80000000000;
      /// <summary>
      /// ApprovalReminder, bit 44, is the highest defined event. ValueIsValid's bound of
      /// 0x200000000000 is the next bit up, so all 45 flags together, 0x1FFFFFFFFFFF, still pass.
      /// </summary>
      public const long ApprovalReminder = 0x100000000000;

      /// <summary>
      /// The services, the SLA texts and the pages name the events above in their own words. Each
      /// of these is the same bit under that name, never an event of its own, so ToString and
      /// ValueIsValid are unchanged. Desktop and EUD saves, routes and closures, and the
      /// automatic (email) incident:
      /// </summary>
      public const long DesktopIncidentSave = Created;
      /// <summary>
      /// An alias carries the same number as its target, so IncidentCreated == Created is true and
      /// both give the target's text. A switch cannot use both as case labels, because equal
      /// constants would be duplicate labels.
      /// </summary>
      public const long IncidentCreated = Created;
      public const long RepCreated = Created;
      public const long Opened = Created;
      public const long Create = Created;
      public const long EUDIncidentSave = CreatedByCustomer;
      public const long CustomerCreated = CreatedByCustomer;
      public const long NewTicketSubmittedThroughEUD = CreatedByCustomer;
      public const long AutomaticIncident = CreatedFromEmail;
      public const long EmailReceived = CreatedFromEmail;
      public const long NewFromEmail = CreatedFromEmail;
      public const long DesktopIncidentRoute = Routed;
      public const long IncidentRouted = Routed;
      public const long Route = Routed;
      /// <summary>
      /// CurrentRep is one more name for bit 0x4. A set built with it reads back as Incident Routed
      /// and compares equal to Routed.
      /// </summary>
      public const long CurrentRep = Routed;
      public const long DesktopIncidentClosed = Closed;
      public const long IncidentIsClosed = Closed;
      public const long IncidentClosed = Closed;
      public const long ClosedFromChange = Closed;
      public const long ClosedAssociatedToParent = Closed;
      public const long INCIDENT_CLOSED = Closed;
      /// <summary>
      /// Seven names fold onto Closed's bit 0x8. After a value is built from any of them, only the
      /// bit remains, and the name that was used cannot be recovered.
      /// </summary>
      public const long ClosedFromEmail = Closed;
      public const long DesktopIncidentReopen = Reopend;
      /// <summary>
      /// Priority escalations: IP1 to IP4 are the low to emergency priority limits exceeded.
      /// </summary>
      public const long LowPriority = LowPriorityExceeded;
      /// <summary>
      /// IP1ExceedSLA is bit 0x20, the same as LowPriorityExceeded. Combined with
      /// LowPriorityWarning 0x20000 it gives 0x20020, which reads Low Priority Exceeded, Low
      /// Priority Escalation Warning.
      /// </summary>
      public const long IP1ExceedSLA = LowPriorityExceeded;
      public const long MediumPriority = MediumPriorityExceeded;
      public const long MedPriorityExceeded = MediumPriorityExceeded;
      public const long IP2ExceedSLA = MediumPriorityExceeded;
      public const long HighPriority = HighPriorityExceeded;
      public const long IP3ExceedSLA = HighPriorityExceeded;
      public const long EmergencyPriority = EmergencyPriorityExceeded;
      /// <summary>
      /// IP4EscalationExceeded is bit 0x100, the same as EmergencyPriority and
      /// EmergencyPriorityExceeded.
      /// </summary>
      public const long IP4EscalationExceeded = EmergencyPriorityExceeded;
      public const long LowPriorityWarningSent = LowPriorityWarning;
      public const long MedPriorityWarningSent = MediumPriorityWarning;
      public const long HighPriorityWarningSent = HighPriorityWarning;
      public const long EmergencyPriorityWarningSent = EmergencyPriorityWarning;
      public const long CloseExceedSLA = ClosureExceeded;
      /// <summary>
      /// The warning-sent and SLA names here add no bits, so a ToString of CloseExceedSLA is
      /// Incident Closure Exceeded.
      /// </summary>
      public const long ClosureWarningSent = ClosureWarning;
      /// <summary>
      /// Automatic reassignments: auto-route levels 1 to 4 (AR1 to AR4, route levels 0 to 3).
      /// </summary>
      public const long FirstAutoRoute = FirstReassignmentExceeded;
      public const long AR1ExceedSLA = FirstReassignmentExceeded;
      /// <summary>
      /// The route-level names count from zero, while the AR and auto-route names count from one.
      /// So RouteExceededLevel0 is the first reassignment bit 0x400, and RouteExceededLevel3 is the
      /// fourth, 0x2000.
      /// </summary>
      public const long RouteExceededLevel0 = FirstReassignmentExceeded;
      public const long SecondAutoRoute = SecondReassignmentExceeded;
      public const long AR2ExceedSLA = SecondReassignmentExceeded;
      public const long RouteExceededLevel1 = SecondReassignmentExceeded;
      public const long ThirdAutoRoute = ThirdReassignmentExceeded;
      public const long AR3ExceedSLA = ThirdReassignmentExceeded;
      public const long RouteExceededLevel2 = ThirdReassignmentExceeded;
      public const long FourthAutoRoute = FourthReassignmentExceeded;
      public const long AR4ExceedSLA = FourthReassignmentExceeded;
      public const long RouteExceededLevel3 = FourthReassignmentExceeded;
      public const long FirstAutoRouteWarning = FirstReassignmentWarning;
      /// <summary>
      /// Warning names follow the same offset: RouteWarningLevel0 equals FirstReassignmentWarning,
      /// 0x200000, and RouteWarningLevel3 equals FourthReassignmentWarning, 0x1000000.
      /// </summary>
      public const long RouteWarningLevel0 = FirstReassignmentWarning;
      public const long SecondAutoRouteWarning = SecondReassignmentWarning;
      public const long RouteWarningLevel1 = SecondReassignmentWarning;
      public const long ThirdAutoRouteWarning = ThirdReassignmentWarning;
      public const long RouteWarningLevel2 = ThirdReassignmentWarning;
      public const long FourthAutoRouteWarning = FourthReassignmentWarning;
      public const long RouteWarningLevel3 = FourthReassignmentWarning;
      /// <summary>
      /// Customer work history, email updates, acknowledgment, scheduling and follow-up.
      /// </summary>
      public const long CustomerHistoryAdded = CustomerWorkHistoryAdded;
      /// <summary>
      /// Five names share bit 0x4000, so a test such as value &amp; CreateWorkHistory matches a set
      /// built with any of them.
      /// </summary>
      public const long ReceiveCustomerWorkHistoryEntry = CustomerWorkHistoryAdded;
      public const long CreateWorkHistory = CustomerWorkHistoryAdded;
      public const long CustomerWorkHistory = CustomerWorkHistoryAdded;
      public const long NewCustomerHistory = CustomerWorkHistoryAdded;
      public const long AutomaticEmailUpdate = UpdatedFromEmail;
      public const long IncidentUpdateEmail = UpdatedFromEmail;
      /// <summary>
      /// The sender and assignee names stay on separate bits, 0x4000000 and 0x8000000. Together
      /// they give 0xC000000, which reads Email Update Confirmation to Sender, Email Update
      /// Notification to Assignee.
      /// </summary>
      public const long AutomaticEmailUpdateSender = SenderUpdatedFromEmail;
      public const long AutomaticEmailUpdateAssignee = AssigneeUpdatedFromEmail;
      public const long EUDIncidentUpdate = EudUpdate;
      public const long Acknowledged = Acknowledgment;
      public const long AcknowledgmentWarningSent = AcknowledgmentWarning;
      public const long ConvertedIncident = SchedulingPendingIncidentConverted;
      /// <summary>
      /// ConvertedIncident and ScheduledToOpen both map to bit 0x2000000000, and the two warning
      /// names below to the next bit, 0x4000000000.
      /// </summary>
      public const long ScheduledToOpen = SchedulingPendingIncidentConverted;
      public const long ConversionWarning = SchedulingPendingIncidentConvertedWarning;
      public const long ScheduledWarning = SchedulingPendingIncidentConvertedWarning;
      public const long ScheduledTicketGenerated = SchedulingPendingIncidentAssigned;
      public const long NewTicketAssigned = SchedulingPendingIncidentAssigned;
      public const long FollowUpNotification = FollowUp;
      /// <summary>
      /// Approvals: the workflow's invitation is the approval request, an individual response a
      /// request approved or declined.
      /// </summary>
      public const long APInitiated = ApprovalInitiated;
      /// <summary>
      /// The AP and ApprovalCycle names pair up on each approval bit. For example,
      /// IndividualApproval and APResolutionApproved are both 0x80000000.
      /// </summary>
      public const long ApprovalCycleInitiated = ApprovalInitiated;
      public const long APRequestSent = ApprovalRequest;
      public const long ApprovalCycleConcurrentInvite = ApprovalRequest;
      public const long APResolutionApproved = ApprovalRequestApproved;
      public const long IndividualApproval = ApprovalRequestApproved;
      public const long APResolutionDeclined = ApprovalRequestDeclined;
      public const long IndividualDecline = ApprovalRequestDeclined;
      public const long APFinalApproval = ApprovalFinalApproval;
      public const long FinalApproval = ApprovalFinalApproval;
      public const long APFinalDecline = ApprovalFinalDecline;
      public const long FinalDecline = ApprovalFinalDecline;
      public const long APCommentsAdded = ApprovalCommentsAdded;
      public const long ApprovalCycleComment = ApprovalCommentsAdded;
      public const long APCanceled = ApprovalCancelled;
      /// <summary>
      /// APReminderAll is the only extra name for bit 0x100000000000, the highest defined event.
      /// </summary>
      public const long APReminderAll = ApprovalReminder;

      
      /// <summary>
      /// Display texts used by ToString, one per primary event, in the same order as the bits.
      /// Aliases have no texts of their own. NoneStringValue is what None and a default instance
      /// give.
      /// </summary>
      public const string NoneStringValue = "";
      public const string CreatedStringValue = "Initial Incident Save";
      public const string CreatedByCustomerStringValue = "Incident Created by Customer";
      public const string RoutedStringValue = "Incident Routed";
      public const string ClosedStringValue = "Incident Closed";
      public const string CreatedFromEmailStringValue = "Incident Created from Email";
      public const string LowPriorityExceededStringValue = "Low Priority Exceeded";
      public const string MediumPriorityExceededStringValue = "Medium Priority Exceeded ";
      public const string HighPriorityExceededStringValue = "High Priority Exceeded";
      public const string EmergencyPriorityExceededStringValue = "Emergency Priority Exceeded";
      public const string ClosureExceededStringValue = "Incident Closure Exceeded";
      public const string FirstReassignmentExceededStringValue = "First Incident Reassignment Exceeded";
      public const string SecondReassignmentExceededStringValue = "Second  Incident Reassignment Exceeded";
      public const string ThirdReassignmentExceededStringValue = "Third Incident Reassignment Exceeded";
      public const string FourthReassignmentExceededStringValue = "Fourth Incident Reassignment Exceeded";
      public const string CustomerWorkHistoryAddedStringValue = "Customer Work History Added";
      public const string UpdatedFromEmailStringValue = "Incident Updated from Email";
      public const string ReopendStringValue = "Incident Reopend";
      public const string LowPriorityWarningStringValue = "Low Priority Escalation Warning";
      public const string MediumPriorityWarningStringValue = "Medium Priority Escalation Warning";
      public const string HighPriorityWarningStringValue = "High Priority Escalation Warning";
      public const string EmergencyPriorityWarningStringValue = "Emergency Priority Escalation Warning";
      public const string FirstReassignmentWarningStringValue = "First Automatic Reassignment Warning";
      public const string SecondReassignmentWarningStringValue = "Second Automatic Reassignment Warning";
      public const string ThirdReassignmentWarningStringValue = "Third Automatic Reassignment Warning";
      public const string FourthReassignmentWarningStringValue = "Fouth Automatic Reassignment Warning";
      public const string ClosureWarningStringValue = "Close Time Limit Warning";
      public const string SenderUpdatedFromEmailStringValue = "Email Update Confirmation to Sender";
      public const string AssigneeUpdatedFromEmailStringValue = "Email Update Notification to Assignee";
      public const string AcknowledgmentStringValue = "Incident Acknowledgment";
      public const string ApprovalInitiatedStringValue = "Approval Initiated";
      public const string ApprovalRequestStringValue = "Approval Requested";
      public const string ApprovalRequestApprovedStringValue = "Approval Request Approved";
      public const string ApprovalRequestDeclinedStringValue = "Approval Request Declined";
      public const string ApprovalFinalApprovalStringValue = "Final Approval";
      public const string ApprovalFinalDeclineStringValue = "Final Decline";
      public const string ApprovalCommentsAddedStringValue = "Approval Comments Added";
      public const string ApprovalCancelledStringValue = "Approvals Cancelled";
      public const string SchedulingPendingIncidentConvertedStringValue = "Scheduled Incident Converted to Open";
      public const string SchedulingPendingIncidentConvertedWarningStringValue = "Scheduled Incident Converted to Open Warning";
      public const string SchedulingPendingIncidentAssignedStringValue = "Scheduled Incident Assigned to Rep";

      /// <summary>
      /// FollowUp's text is the single word Followup, so a set of FollowUp and ApprovalReminder,
      /// 0x110000000000, reads Followup, Approval Reminder.
      /// </summary>
      public const string FollowUpStringValue = "Followup";
      public const string AcknowledgmentExceededStringValue = "Incident Acknowledgment Exceeded";
      public const string AcknowledgmentWarningStringValue = "Acknowledgment Time Limit Warning";
      public const string EudUpdateStringValue = "Update Submitted via EUD";
      public const string ApprovalReminderStringValue = "Approval Reminder";

      /// <summary>
      /// Boxed long that backs the instance. It stays null in a default instance, and the
      /// constructor is the only place that sets it, always with a long, which is what lets
      /// IntValue unbox it with a plain cast.
      /// </summary>
      private object value;

      #endregion

      #region local properties

      /// <summary>
      /// Gives the stored number and maps a null field to 0. Because of this, equality, the bitwise
      /// operators and ToString treat a default instance exactly like None.
      /// </summary>
      private long IntValue
      {
          get 
          { 
              if (value == null) 
                  return 0;
              // Unboxing must name the exact boxed type. The field only ever receives a long, so
              // this cast succeeds.
              return (long)value; 
          }
      }
      #endregion
      #region constructors

      /// <summary>
      /// Private, so the implicit conversion from long is the only way to build a non-default
      /// instance. It validates first and then either stores the value or throws, so no instance
      /// holds an out-of-range number.
      /// </summary>
      private IncidentNotifcationEvent(long value)
      {
         if (ValueIsValid(value))
         {
            this.value = value;
         }
         else
         {
            // For example, converting -1 or 0x200000000000 lands here and throws an
            // ArgumentOutOfRangeException that carries the parameter name and the rejected value.
            throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid IncidentNotifcationEvent value.");
         }
      }
      # endregion

      #region local methods

      /// <summary>
      /// Checks only the range, not each bit. Because bits 0 through 44 are all defined events, any
      /// positive value below 2^45 is some combination of them. For example, 0x5 passes, while
      /// 0x200000000000 and any negative number fail.
      /// </summary>
      private static bool ValueIsValid(long value)
      {
         // The None test is needed because the range test starts above zero. A long with bit 63
         // set is negative and fails value > None.
         if ((value == None) || ((value > None) && (value < 0x200000000000)))
          {
            return true;
          }
          else
          {
            return false;
          }
                         
      }
      #endregion

      #region operators

      // Cast the IncidentNotifcationEvent to a long.
      public static implicit operator long(IncidentNotifcationEvent incidentNotifcationEvent)
      {
         // A default instance converts to 0.
         return incidentNotifcationEvent.IntValue;
      }

      // Cast a long to an IncidentNotifcationEvent.
      public static implicit operator IncidentNotifcationEvent(long i)
      {
         // Every assignment from a long is validated here. Combining events with | yields a long,
         // so writing the result back into an event variable, for example Created | Routed, runs
         // this check again.
         return new IncidentNotifcationEvent(i);
      }

      // Cast the IncidentNotifcationEvent to a string.
      public static implicit operator string(IncidentNotifcationEvent incidentNotifcationEvent)
      {
         // Lets an event stand where a string is expected. It gives the same text as ToString,
         // including the comma-joined list for combined values.
         return incidentNotifcationEvent.ToString();
      }
      // Determines if two IncidentNotifcationEvents values are the same.
      public static bool operator ==(IncidentNotifcationEvent incidentNotifcationEventA, IncidentNotifcationEvent incidentNotifcationEventB)
      {
         // Compares the numbers, so a default instance equals one built from None, and an alias
         // equals its target.
         return incidentNotifcationEventA.IntValue == incidentNotifcationEventB.IntValue;
      }

      // Determines if a IncidentNotifcationEvent equal to the specified integer value.
      public static bool operator ==(IncidentNotifcationEvent incidentNotifcationEvent, long i)
      {
          // Takes the raw long as it is, so comparing with an out-of-range number such as -1 gives
          // false instead of throwing.
          return incidentNotifcationEvent.IntValue == i;
      }

      // Determines if an integer is equal to the specified IncidentNotifcationEvent value.
      public static bool operator ==(long i, IncidentNotifcationEvent incidentNotifcationEvent)
      {
          return i == incidentNotifcationEvent.IntValue;
      }

      // Determines if two IncidentNotifcationEvent values are not the same.
      public static bool operator !=(IncidentNotifcationEvent incidentNotifcationEventA, IncidentNotifcationEvent incidentNotifcationEventB)
      {
          // The inverse of the matching == overload, on the same IntValue numbers.
          return incidentNotifcationEventA.IntValue != incidentNotifcationEventB.IntValue;
      }

      // Determines if a IncidentNotifcationEvent value is not equal to the specified integer value.
      public static bool operator !=(IncidentNotifcationEvent incidentNotifcationEvent, long i)
      {
          return incidentNotifcationEvent.IntValue != i;
      }

      // Determines if an integer is not equal to the specified IncidentNotifcationEvent  value.
      public static bool operator !=(long i, IncidentNotifcationEvent incidentNotifcationEvent)
      {
          return i != incidentNotifcationEvent.IntValue;
      }

      /// <summary>
      /// The bitwise operators return long, not the struct. A mask such as e &amp; Closed can then
      /// be compared with None or a constant directly, and keeping the result as an event means
      /// converting it back, which validates it.
      /// </summary>
      public static long operator &(IncidentNotifcationEvent incidentNotifcationEventA, IncidentNotifcationEvent incidentNotifcationEventB)
      {
          return incidentNotifcationEventA.IntValue & incidentNotifcationEventB.IntValue;
      }
      public static long operator &(IncidentNotifcationEvent incidentNotifcationEvent, long i)
      {
          // For example, with e holding 0x9 (Created and Closed), e & Closed gives 0x8 and e &
          // Routed gives 0.
          return incidentNotifcationEvent.IntValue & i;
      }
      public static long operator &(long i, IncidentNotifcationEvent incidentNotifcationEvent)
      {
          return i & incidentNotifcationEvent.IntValue;
      }
      /// <summary>
      /// For example, Created | Routed combines 0x1 and 0x4 into 0x5, which as an event reads
      /// Initial Incident Save, Incident Routed.
      /// </summary>
      public static long operator |(IncidentNotifcationEvent incidentNotifcationEventA, IncidentNotifcationEvent incidentNotifcationEventB)
      {
          return incidentNotifcationEventA.IntValue | incidentNotifcationEventB.IntValue;

      }
      public static long operator |(IncidentNotifcationEvent incidentNotifcationEvent, long i)
      {
          // OR with a raw long is not validated here. Only converting the result back to the
          // struct checks the range.
          return incidentNotifcationEvent.IntValue | i;
      }
      public static long operator |(long i, IncidentNotifcationEvent incidentNotifcationEvent)
      {
          return i | incidentNotifcationEvent.IntValue;
      }
      // Determines if this instance equals the specified object.
      public override bool Equals(object obj)
      {
         // Returns true for another instance, or for a boxed long, with the same number. Any other
         // object gives false, including null and a boxed int such as 1, because obj is long
         // matches only a boxed long.
         if (obj is IncidentNotifcationEvent)
         {
            return this.IntValue.Equals(((IncidentNotifcationEvent)obj).IntValue);
         }
          else if (obj is long) 
             {
                return this.IntValue.Equals((long)obj);

             }
         return false;
      }


      // Need to override to avoid a warning.
      public override int GetHashCode()
      {
         return base.GetHashCode();
      }

      // Returns a string represenation of this instance.
      public override string ToString()
      {
            // Values of None or exactly one event match a case here. Every single bit from 0
            // through 44 has a case, so only values with two or more bits set fall through to
            // default.
            switch(this.IntValue)
         {

        // A default instance also lands here, since IntValue maps its null field to 0.
        case None :
            return NoneStringValue;
                     // Only primary names appear as labels. An alias label would repeat an
                     // existing constant and fail to compile.
                     case Created :
           return CreatedStringValue;

                    case CreatedByCustomer :
           return CreatedByCustomerStringValue;

                    case Routed :
           return RoutedStringValue;

                    case Closed :
           return ClosedStringValue;

                    case CreatedFromEmail :
           return CreatedFromEmailStringValue;

                    case LowPriorityExceeded :
           return LowPriorityExceededStringValue;

                    case MediumPriorityExceeded :
           return MediumPriorityExceededStringValue;

                    case HighPriorityExceeded :
           return HighPriorityExceededStringValue;

                    case EmergencyPriorityExceeded :
           return EmergencyPriorityExceededStringValue;

                    case ClosureExceeded :
           return ClosureExceededStringValue;

                    // The reassignment cases run from 0x400 to 0x2000, first through fourth,
                    // matching the order of their texts.
                    case FirstReassignmentExceeded:
           return FirstReassignmentExceededStringValue;

                    case SecondReassignmentExceeded :
           return SecondReassignmentExceededStringValue;

                    case ThirdReassignmentExceeded :
           return ThirdReassignmentExceededStringValue;

                    case FourthReassignmentExceeded :
           return FourthReassignmentExceededStringValue;

                    case CustomerWorkHistoryAdded :
           return CustomerWorkHistoryAddedStringValue;

                    case UpdatedFromEmail :
           return UpdatedFromEmailStringValue;

                    case Reopend :
           return ReopendStringValue;

                    case LowPriorityWarning :
           return LowPriorityWarningStringValue;

                    case MediumPriorityWarning :
           return MediumPriorityWarningStringValue;

                    case HighPriorityWarning :
           return HighPriorityWarningStringValue;

                    case EmergencyPriorityWarning :
           return EmergencyPriorityWarningStringValue;

                    case FirstReassignmentWarning :
           return FirstReassignmentWarningStringValue;

                    case SecondReassignmentWarning :
           return SecondReassignmentWarningStringValue;

                    case ThirdReassignmentWarning :
           return ThirdReassignmentWarningStringValue;

                    case FourthReassignmentWarning :
           return FourthReassignmentWarningStringValue;

                    case ClosureWarning :
           return ClosureWarningStringValue;

                    case SenderUpdatedFromEmail :
           return SenderUpdatedFromEmailStringValue;

                    case AssigneeUpdatedFromEmail :
           return AssigneeUpdatedFromEmailStringValue;

                    case Acknowledgment:
           return AcknowledgmentStringValue;

                        // The approval cases cover bits 29 through 36. Each returns only its own
                        // text when it is the sole bit set.
                        case ApprovalInitiated: 
                return ApprovalInitiatedStringValue;

                        case ApprovalRequest:
                return ApprovalRequestStringValue;

                        case ApprovalRequestApproved:
                return ApprovalRequestApprovedStringValue;

                        case ApprovalRequestDeclined:
                return ApprovalRequestDeclinedStringValue;

                        case ApprovalFinalApproval:
                return ApprovalFinalApprovalStringValue;

                        case ApprovalFinalDecline:
                return ApprovalFinalDeclineStringValue;

                        case ApprovalCommentsAdded:
                return ApprovalCommentsAddedStringValue;

                        case ApprovalCancelled:
                return ApprovalCancelledStringValue;


                    // The scheduling cases are bits 37 through 39, and the three after them are
                    // bits 40 through 43.
                    case SchedulingPendingIncidentConverted  :
           return SchedulingPendingIncidentConvertedStringValue;
                    case SchedulingPendingIncidentConvertedWarning  :
           return SchedulingPendingIncidentConvertedWarningStringValue;
                    case SchedulingPendingIncidentAssigned:
           return SchedulingPendingIncidentAssignedStringValue;                 
                    case FollowUp:
                        return FollowUpStringValue;
                    case AcknowledgmentExceeded:
                        return AcknowledgmentExceededStringValue;
                    case AcknowledgmentWarning:
                        return AcknowledgmentWarningStringValue;
                    case EudUpdate:
                        return EudUpdateStringValue;
                    case ApprovalReminder:
                        return ApprovalReminderStringValue;


                default:
                // Builds the list by testing every event in ascending bit order, Created through
                // ApprovalReminder. The output order is fixed by this sequence, not by the order
                // in which the events were combined. For example, 0x9 gives Initial Incident Save,
                // Incident Closed.
                StringBuilder events = new StringBuilder();

                    // The > None test works because IntValue is non-negative for every accepted
                    // value and each flag is positive, so the masked result is either 0 or the
                    // flag itself. The first text appended gets no separator, since the builder is
                    // still empty.
                    if ((this.IntValue & Created) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(CreatedStringValue);
                    }

                    if ((this.IntValue & CreatedByCustomer) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(CreatedByCustomerStringValue);
                    }

                    if ((this.IntValue & Routed) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(RoutedStringValue);
                    }

                    // For example, Closed joined with LowPriorityExceeded, 0x28, appends Incident
                    // Closed first and then, with a separator, Low Priority Exceeded.
                    if ((this.IntValue & Closed) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(ClosedStringValue);
                    }

                    // For example, Created with CreatedFromEmail, 0x11, reads Initial Incident
                    // Save, Incident Created from Email, even though both describe a creation.
                    if ((this.IntValue & CreatedFromEmail) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(CreatedFromEmailStringValue);
                    }

                    if ((this.IntValue & LowPriorityExceeded) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(LowPriorityExceededStringValue);
                    }

                    if ((this.IntValue & MediumPriorityExceeded) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(MediumPriorityExceededStringValue);
                    }

                    if ((this.IntValue & HighPriorityExceeded) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(HighPriorityExceededStringValue);
                    }

                    if ((this.IntValue & EmergencyPriorityExceeded) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(EmergencyPriorityExceededStringValue);
                    }

                    if ((this.IntValue & ClosureExceeded) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(ClosureExceededStringValue);
                    }

                    // Exceeded and warning bits for the same level lie far apart. For example,
                    // 0x200400 reads First Incident Reassignment Exceeded, First Automatic
                    // Reassignment Warning, with the exceeded text first because its bit is lower.
                    if ((this.IntValue & FirstReassignmentExceeded) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(FirstReassignmentExceededStringValue);
                    }

                    if ((this.IntValue & SecondReassignmentExceeded) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(SecondReassignmentExceededStringValue);
                    }

                    if ((this.IntValue & ThirdReassignmentExceeded) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(ThirdReassignmentExceededStringValue);
                    }

                    if ((this.IntValue & FourthReassignmentExceeded) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(FourthReassignmentExceededStringValue);
                    }

                    if ((this.IntValue & CustomerWorkHistoryAdded) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(CustomerWorkHistoryAddedStringValue);
                    }
                    // UpdatedFromEmail is bit 15, so it comes before Reopend in any list that
                    // holds both.
                    if ((this.IntValue & UpdatedFromEmail) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(UpdatedFromEmailStringValue);
                    }
                    if ((this.IntValue & Reopend) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(ReopendStringValue);
                    }
                    if ((this.IntValue & LowPriorityWarning) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(LowPriorityWarningStringValue);
                    }
                    if ((this.IntValue & MediumPriorityWarning) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(MediumPriorityWarningStringValue);
                    }
                    if ((this.IntValue & HighPriorityWarning) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(HighPriorityWarningStringValue);
                    }
                    if ((this.IntValue & EmergencyPriorityWarning) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(EmergencyPriorityWarningStringValue);
                    }
                    // These four warning checks follow the priority warnings, so a set holding an
                    // emergency warning and a first reassignment warning lists the emergency text
                    // first.
                    if ((this.IntValue & FirstReassignmentWarning) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(FirstReassignmentWarningStringValue);
                    }
                    if ((this.IntValue & SecondReassignmentWarning) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(SecondReassignmentWarningStringValue);
                    }
                    if ((this.IntValue & ThirdReassignmentWarning) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(ThirdReassignmentWarningStringValue);
                    }
                    if ((this.IntValue & FourthReassignmentWarning) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(FourthReassignmentWarningStringValue);
                    }
                    if ((this.IntValue & ClosureWarning) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(ClosureWarningStringValue);
                    }
                    if ((this.IntValue & SenderUpdatedFromEmail) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(SenderUpdatedFromEmailStringValue);
                    }
                    if ((this.IntValue & AssigneeUpdatedFromEmail) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(AssigneeUpdatedFromEmailStringValue);
                    }
                    // Acknowledgment is bit 28, while AcknowledgmentExceeded and
                    // AcknowledgmentWarning are bits 41 and 42. In a combined list, the
                    // acknowledgment texts are therefore separated by every event in between.
                    if ((this.IntValue & Acknowledgment) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(AcknowledgmentStringValue);
                    }
                    if ((this.IntValue & ApprovalInitiated) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(ApprovalInitiatedStringValue);
                    }
                    if ((this.IntValue & ApprovalRequest) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(ApprovalRequestStringValue);
                    }
                    // For example, ApprovalRequestApproved with ApprovalCommentsAdded,
                    // 0x880000000, reads Approval Request Approved, Approval Comments Added.
                    if ((this.IntValue & ApprovalRequestApproved) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(ApprovalRequestApprovedStringValue);
                    }
                    if ((this.IntValue & ApprovalRequestDeclined) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(ApprovalRequestDeclinedStringValue);
                    }
                    if ((this.IntValue & ApprovalFinalApproval) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(ApprovalFinalApprovalStringValue);
                    }
                    if ((this.IntValue & ApprovalFinalDecline) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(ApprovalFinalDeclineStringValue);
                    }
                    if ((this.IntValue & ApprovalCommentsAdded) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(ApprovalCommentsAddedStringValue);
                    }
                    if ((this.IntValue & ApprovalCancelled) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(ApprovalCancelledStringValue);
                    }
                    // The scheduling checks come after all the approval checks, matching their
                    // higher bits 37 through 39.
                    if ((this.IntValue & SchedulingPendingIncidentConverted) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(SchedulingPendingIncidentConvertedStringValue);
                    }
                    if ((this.IntValue & SchedulingPendingIncidentConvertedWarning) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(SchedulingPendingIncidentConvertedWarningStringValue);
                    }
                    if ((this.IntValue & SchedulingPendingIncidentAssigned) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(SchedulingPendingIncidentAssignedStringValue);
                    }    
                    // The last five checks cover bits 40 through 44. With all 45 flags set,
                    // 0x1FFFFFFFFFFF, the list holds 45 texts joined by 44 separators.
                    if ((this.IntValue & FollowUp) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(FollowUpStringValue);
                    }
                    if ((this.IntValue & AcknowledgmentExceeded) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(AcknowledgmentExceededStringValue);
                    }
                    if ((this.IntValue & AcknowledgmentWarning) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(AcknowledgmentWarningStringValue);
                    }
                    if ((this.IntValue & EudUpdate) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(EudUpdateStringValue);
                    }
                    // ApprovalReminder is the final check, so its text, when present, always ends
                    // the list.
                    if ((this.IntValue & ApprovalReminder) > None)
                    {
                        // append type separator string if not empty
                        if (events.Length > 0)
                        {
                            events.Append(", ");
                        }
                        // append new incident type string

                        events.Append(ApprovalReminderStringValue);
                    }
                    // A value reaching default has at least two defined bits set, so the result
                    // always names two or more events.
                    return events.ToString();
         }
      }
      #endregion
   }
}

/*
 * Describes which columns and related approval cycles of a service level agreement a fetch should
 * include: one on/off LoadSpanProperty per column and one nested ApprovalCycleLoadSpan per related
 * cycle. Every member is created by its getter on first read, so a span that nobody has touched
 * holds only nulls. The copy constructor, LoadProperties, IsBaseDirty, Merge and LoadAllProperties
 * each walk the same member list in field order, reading or writing the Load flag or the State of
 * each member. Merge widens flags with OR, merges children recursively, then passes states across.
 * Any member added to the fields must be added to all five walks, or that column is left out of
 * copying, dirtiness checks, merging or load-all.
 */
#region

using System;
using System.Data.SqlClient;

using Fenvolia.cSupport.Entities.LoadSpans;

#endregion

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// A load span for fetching Service Level Agreements
	/// from the cSupport Database.
	/// </summary>
	public abstract class ServiceLevelAgreementLoadSpanBase : LoadSpanBase
	{


		/// <summary>
		/// Backing fields for the column flags. None has an initializer, so each stays null until
		/// its getter first runs. The rest of the class reaches them only through those getters, so
		/// a null here means nobody has asked for the property yet, not that the column is switched
		/// off.
		/// </summary>
		private LoadSpanProperty name;
		private LoadSpanProperty isDefault;
		/// <summary>
		/// Seven start and end pairs, Sunday first. Each half has its own flag: selecting a day's
		/// start time does not select its end time, and the copy, merge and load-all walks treat
		/// the two halves separately.
		/// </summary>
		private LoadSpanProperty sundayStartTime;
		private LoadSpanProperty sundayEndTime;
		private LoadSpanProperty mondayStartTime;
		private LoadSpanProperty mondayEndTime;
		private LoadSpanProperty tuesdayStartTime;
		private LoadSpanProperty tuesdayEndTime;
		private LoadSpanProperty wednesdayStartTime;
		private LoadSpanProperty wednesdayEndTime;
		private LoadSpanProperty thursdayStartTime;
		private LoadSpanProperty thursdayEndTime;
		private LoadSpanProperty fridayStartTime;
		private LoadSpanProperty fridayEndTime;
		private LoadSpanProperty saturdayStartTime;
		private LoadSpanProperty saturdayEndTime;
		private LoadSpanProperty includeResolutionInClosureNotification;
		/// <summary>
		/// Low, medium, high and emergency priority each have a threshold flag and a
		/// warning-interval flag. Only emergency adds emergencyPriorityMaxEscalaions, and that
		/// spelling is carried unchanged through every walk, so searching for another spelling will
		/// not find it.
		/// </summary>
		private LoadSpanProperty lowPriorityThreshold;
		private LoadSpanProperty lowPriorityWarningInterval;
		private LoadSpanProperty mediumPriorityThreshold;
		private LoadSpanProperty mediumPriorityWarningInterval;
		private LoadSpanProperty highPriorityThreshold;
		private LoadSpanProperty highPriorityWarningInterval;
		private LoadSpanProperty emergencyPriorityThreshold;
		private LoadSpanProperty emergencyPriorityWarningInterval;
		private LoadSpanProperty emergencyPriorityMaxEscalaions;
		/// <summary>
		/// Four auto-route stages, first to fourth, each with a threshold flag and a
		/// warning-interval flag. They are kept in stage order here and in every walk below, which
		/// lets the lists be compared line by line.
		/// </summary>
		private LoadSpanProperty firstAutoRouteThreshold;
		private LoadSpanProperty firstAutoRouteWarningInterval;
		private LoadSpanProperty secondAutoRouteThreshold;
		private LoadSpanProperty secondAutoRouteWarningInterval;
		private LoadSpanProperty thirdAutoRouteThreshold;
		private LoadSpanProperty thirdAutoRouteWarningInterval;
		private LoadSpanProperty fourthAutoRouteThreshold;
		private LoadSpanProperty fourthAutoRouteWarningInterval;
		/// <summary>
		/// The change-prefixed block repeats the priority and auto-route layout above with separate
		/// flags. Switching on LowPriorityThreshold leaves ChangeLowPriorityThreshold off unless it
		/// is set too or LoadAllProperties runs.
		/// </summary>
		private LoadSpanProperty changeLowPriorityThreshold;
		private LoadSpanProperty changeLowPriorityWarningInterval;
		private LoadSpanProperty changeMediumPriorityThreshold;
		private LoadSpanProperty changeMediumPriorityWarningInterval;
		private LoadSpanProperty changeHighPriorityThreshold;
		private LoadSpanProperty changeHighPriorityWarningInterval;
		private LoadSpanProperty changeEmergencyPriorityThreshold;
		private LoadSpanProperty changeEmergencyPriorityWarningInterval;
		private LoadSpanProperty changeEmergencyPriorityMaxEscalaions;
		private LoadSpanProperty changeFirstAutoRouteThreshold;
		private LoadSpanProperty changeFirstAutoRouteWarningInterval;
		private LoadSpanProperty changeSecondAutoRouteThreshold;
		private LoadSpanProperty changeSecondAutoRouteWarningInterval;
		private LoadSpanProperty changeThirdAutoRouteThreshold;
		private LoadSpanProperty changeThirdAutoRouteWarningInterval;
		private LoadSpanProperty changeFourthAutoRouteThreshold;
		private LoadSpanProperty changeFourthAutoRouteWarningInterval;
		/// <summary>
		/// Closure and acknowledgment each carry an exceeded-threshold flag and a warning-interval
		/// flag, parallel to the priority pairs. Neither has a change-prefixed twin among these
		/// fields.
		/// </summary>
		private LoadSpanProperty closureExceededThreshold;
		private LoadSpanProperty closureWarningInterval;
		private LoadSpanProperty acknowledgmentExceededThreshold;
		private LoadSpanProperty acknowledgmentWarningInterval;
		/// <summary>
		/// Standalone flags with no threshold pairing: approvalRequired and its change twin,
		/// pendingDeletion, the three date warning intervals, daysOpen, escalationType and
		/// routeMethod.
		/// </summary>
		private LoadSpanProperty approvalRequired;
		private LoadSpanProperty changeApprovalRequired;
		private LoadSpanProperty pendingDeletion;
		private LoadSpanProperty scheduledImplementationDateWarningInterval;
		private LoadSpanProperty reviewDateWarningInterval;
		private LoadSpanProperty dueDateWarningInterval;
		private LoadSpanProperty daysOpen;
		private LoadSpanProperty escalationType;
		private LoadSpanProperty routeMethod;
		/// <summary>
		/// The WhoToNotify flags start here. Each priority level and auto-route stage, plain and
		/// change-prefixed, gets one flag for its exceeded event and one for its warning event. The
		/// incident create, route, history, closure and reopen flags before them stand alone.
		/// </summary>
		private LoadSpanProperty desktopIncidentCreateWhoToNotify;
		private LoadSpanProperty eudIncidentCreateWhoToNotify;
		private LoadSpanProperty emailIncidentCreateWhoToNotify;
		private LoadSpanProperty incidentRouteWhoToNotify;
		private LoadSpanProperty customerHistoryAddWhoToNotify;
		private LoadSpanProperty incidentClosureWhoToNotify;
		private LoadSpanProperty incidentReopenWhoToNotify;
		private LoadSpanProperty lowPriorityWhoToNotify;
		private LoadSpanProperty lowPriorityWarningWhoToNotify;
		private LoadSpanProperty mediumPriorityWhoToNotify;
		private LoadSpanProperty mediumPriorityWarningWhoToNotify;
		private LoadSpanProperty highPriorityWhoToNotify;
		private LoadSpanProperty highPriorityWarningWhoToNotify;
		private LoadSpanProperty emergencyPriorityWhoToNotify;
		private LoadSpanProperty emergencyPriorityWarningWhoToNotify;
		private LoadSpanProperty firstAutoRouteWhoToNotify;
		private LoadSpanProperty firstAutoRouteWarningWhoToNotify;
		private LoadSpanProperty secondAutoRouteWhoToNotify;
		private LoadSpanProperty secondAutoRouteWarningWhoToNotify;
		private LoadSpanProperty thirdAutoRouteWhoToNotify;
		private LoadSpanProperty thirdAutoRouteWarningWhoToNotify;
		private LoadSpanProperty fourthAutoRouteWhoToNotify;
		private LoadSpanProperty fourthAutoRouteWarningWhoToNotify;
		private LoadSpanProperty changeLowPriorityWhoToNotify;
		private LoadSpanProperty changeLowPriorityWarningWhoToNotify;
		private LoadSpanProperty changeMediumPriorityWhoToNotify;
		private LoadSpanProperty changeMediumPriorityWarningWhoToNotify;
		private LoadSpanProperty changeHighPriorityWhoToNotify;
		private LoadSpanProperty changeHighPriorityWarningWhoToNotify;
		private LoadSpanProperty changeEmergencyPriorityWhoToNotify;
		private LoadSpanProperty changeEmergencyPriorityWarningWhoToNotify;
		private LoadSpanProperty changeFirstAutoRouteWhoToNotify;
		private LoadSpanProperty changeFirstAutoRouteWarningWhoToNotify;
		/// <summary>
		/// changeChangeFirstAutoRouteWarningWhoToNotify is a flag in its own right, distinct from
		/// changeFirstAutoRouteWarningWhoToNotify just above. Every walk handles the two
		/// separately, so setting one never sets the other.
		/// </summary>
		private LoadSpanProperty changeChangeFirstAutoRouteWarningWhoToNotify;
		private LoadSpanProperty changeSecondAutoRouteWhoToNotify;
		private LoadSpanProperty changeSecondAutoRouteWarningWhoToNotify;
		private LoadSpanProperty changeThirdAutoRouteWhoToNotify;
		private LoadSpanProperty changeThirdAutoRouteWarningWhoToNotify;
		private LoadSpanProperty changeFourthAutoRouteWhoToNotify;
		private LoadSpanProperty changeFourthAutoRouteWarningWhoToNotify;
		private LoadSpanProperty closureExceededWhoToNotify;
		private LoadSpanProperty closureWarningWhoToNotify;
		private LoadSpanProperty acknowledgmentWhoToNotify;
		private LoadSpanProperty acknowledgmentExceededWhoToNotify;
		private LoadSpanProperty acknowledgmentWarningWhoToNotify;
		private LoadSpanProperty convertedWhoToNotify;
		private LoadSpanProperty convertedWarningWhoToNotify;
		private LoadSpanProperty pendingAssignmentWhoToNotify;
		/// <summary>
		/// Three ordered approval-entity flags, first to third, followed by a change-prefixed trio.
		/// Each is a plain column flag. Unlike the approval cycles in the region below, none
		/// carries a nested span.
		/// </summary>
		private LoadSpanProperty approvalEntityToCheckFirst;
		private LoadSpanProperty approvalEntityToCheckSecond;
		private LoadSpanProperty approvalEntityToCheckThird;
		private LoadSpanProperty changeApprovalEntityToCheckFirst;
		private LoadSpanProperty changeApprovalEntityToCheckSecond;
		private LoadSpanProperty changeApprovalEntityToCheckThird;
		/// <summary>
		/// Notification flags for change events and for scheduled-implementation, review, due and
		/// results-recorded dates. For the dated events the Warning variant is declared before the
		/// plain one, the reverse of the priority notifications.
		/// </summary>
		private LoadSpanProperty changeCreationWhoToNotify;
		private LoadSpanProperty changeCustomerCreationWhoToNotify;
		private LoadSpanProperty changeClosedWhoToNotify;
		private LoadSpanProperty changeWorkHistoryAddWhoToNotify;
		private LoadSpanProperty changeCustomerWorkHistoryAddWhoToNotify;
		private LoadSpanProperty changeReassignmentWhoToNotify;
		private LoadSpanProperty scheduledImplementationWarningWhoToNotify;
		private LoadSpanProperty scheduledImplementationWhoToNotify;
		private LoadSpanProperty reviewWarningWhoToNotify;
		private LoadSpanProperty reviewWhoToNotify;
		private LoadSpanProperty dueWarningWhoToNotify;
		private LoadSpanProperty dueWhoToNotify;
		private LoadSpanProperty resultsRecordedWhoToNotify;
		private LoadSpanProperty changeConvertedWhoToNotify;
		private LoadSpanProperty changeConvertedWarningWhoToNotify;
		private LoadSpanProperty changePendingAssignmentWhoToNotify;


		#region Child Load Spans

		/// <summary>
		/// Nested spans for related approval cycles. Each getter creates its child with
		/// loadAllProperties false and this span as the instantiating span, so a child reached
		/// through a getter starts without the load-all default.
		/// </summary>
		private ApprovalCycleLoadSpan approvalCycleToRunFirst;
		private ApprovalCycleLoadSpan approvalCycleEntityCheckDefault;
		private ApprovalCycleLoadSpan approvalCycleToRunLast;
		/// <summary>
		/// The change-prefixed trio mirrors the three fields above. Merge, IsBaseDirty,
		/// LoadProperties and LoadAllProperties visit all six children, while the copy constructor
		/// copies only those whose Load is true on the source.
		/// </summary>
		private ApprovalCycleLoadSpan changeApprovalCycleToRunFirst;
		private ApprovalCycleLoadSpan changeApprovalCycleEntityCheckDefault;
		private ApprovalCycleLoadSpan changeApprovalCycleToRunLast;

		#endregion


		/// <summary>
		/// Constructs a ServiceLevelAgreementLoadSpanBase, copying
		/// an existing load span.
		/// </summary>
		/// <param name="loadSpan">The load span to copy.</param>
		protected ServiceLevelAgreementLoadSpanBase(ServiceLevelAgreementLoadSpanBase loadSpan)
			: this(false, null)
		{
			// Chaining to this(false, null) makes the copy a top-level span with no instantiating
			// span and without the load-all default, whatever the source was built with. The
			// span-level Load flag is then taken from the source. A null argument throws
			// NullReferenceException here, before anything else is copied.
			Load = loadSpan.Load;
			// Only each column's Load flag is copied; its State is not carried over. Reading
			// loadSpan.Name also creates that property on the source if it did not exist yet, so
			// copying fills in every lazy field of the argument as a side effect.
			this.Name.Load = loadSpan.Name.Load;
			this.IsDefault.Load = loadSpan.IsDefault.Load;
			// Day pairs are copied start then end, Sunday through Saturday, each half on its own.
			// A source with only MondayStartTime selected yields a copy with only MondayStartTime
			// selected.
			this.SundayStartTime.Load = loadSpan.SundayStartTime.Load;
			this.SundayEndTime.Load = loadSpan.SundayEndTime.Load;
			this.MondayStartTime.Load = loadSpan.MondayStartTime.Load;
			this.MondayEndTime.Load = loadSpan.MondayEndTime.Load;
			this.TuesdayStartTime.Load = loadSpan.TuesdayStartTime.Load;
			this.TuesdayEndTime.Load = loadSpan.TuesdayEndTime.Load;
			this.WednesdayStartTime.Load = loadSpan.WednesdayStartTime.Load;
			this.WednesdayEndTime.Load = loadSpan.WednesdayEndTime.Load;
			this.ThursdayStartTime.Load = loadSpan.ThursdayStartTime.Load;
			this.ThursdayEndTime.Load = loadSpan.ThursdayEndTime.Load;
			this.FridayStartTime.Load = loadSpan.FridayStartTime.Load;
			this.FridayEndTime.Load = loadSpan.FridayEndTime.Load;
			this.SaturdayStartTime.Load = loadSpan.SaturdayStartTime.Load;
			this.SaturdayEndTime.Load = loadSpan.SaturdayEndTime.Load;
			this.IncludeResolutionInClosureNotification.Load = loadSpan.IncludeResolutionInClosureNotification.Load;
			// Priority thresholds and warning intervals follow in low, medium, high, emergency
			// order. A threshold copied as true says nothing about the warning interval next to
			// it, which takes its own source value.
			this.LowPriorityThreshold.Load = loadSpan.LowPriorityThreshold.Load;
			this.LowPriorityWarningInterval.Load = loadSpan.LowPriorityWarningInterval.Load;
			this.MediumPriorityThreshold.Load = loadSpan.MediumPriorityThreshold.Load;
			this.MediumPriorityWarningInterval.Load = loadSpan.MediumPriorityWarningInterval.Load;
			this.HighPriorityThreshold.Load = loadSpan.HighPriorityThreshold.Load;
			this.HighPriorityWarningInterval.Load = loadSpan.HighPriorityWarningInterval.Load;
			this.EmergencyPriorityThreshold.Load = loadSpan.EmergencyPriorityThreshold.Load;
			this.EmergencyPriorityWarningInterval.Load = loadSpan.EmergencyPriorityWarningInterval.Load;
			this.EmergencyPriorityMaxEscalaions.Load = loadSpan.EmergencyPriorityMaxEscalaions.Load;
			this.FirstAutoRouteThreshold.Load = loadSpan.FirstAutoRouteThreshold.Load;
			this.FirstAutoRouteWarningInterval.Load = loadSpan.FirstAutoRouteWarningInterval.Load;
			this.SecondAutoRouteThreshold.Load = loadSpan.SecondAutoRouteThreshold.Load;
			this.SecondAutoRouteWarningInterval.Load = loadSpan.SecondAutoRouteWarningInterval.Load;
			this.ThirdAutoRouteThreshold.Load = loadSpan.ThirdAutoRouteThreshold.Load;
			this.ThirdAutoRouteWarningInterval.Load = loadSpan.ThirdAutoRouteWarningInterval.Load;
			this.FourthAutoRouteThreshold.Load = loadSpan.FourthAutoRouteThreshold.Load;
			this.FourthAutoRouteWarningInterval.Load = loadSpan.FourthAutoRouteWarningInterval.Load;
			// Change-prefixed thresholds are copied independently of the plain ones above. The
			// copy holds exactly the source's pattern, for example plain low threshold selected
			// and change low threshold not.
			this.ChangeLowPriorityThreshold.Load = loadSpan.ChangeLowPriorityThreshold.Load;
			this.ChangeLowPriorityWarningInterval.Load = loadSpan.ChangeLowPriorityWarningInterval.Load;
			this.ChangeMediumPriorityThreshold.Load = loadSpan.ChangeMediumPriorityThreshold.Load;
			this.ChangeMediumPriorityWarningInterval.Load = loadSpan.ChangeMediumPriorityWarningInterval.Load;
			this.ChangeHighPriorityThreshold.Load = loadSpan.ChangeHighPriorityThreshold.Load;
			this.ChangeHighPriorityWarningInterval.Load = loadSpan.ChangeHighPriorityWarningInterval.Load;
			this.ChangeEmergencyPriorityThreshold.Load = loadSpan.ChangeEmergencyPriorityThreshold.Load;
			this.ChangeEmergencyPriorityWarningInterval.Load = loadSpan.ChangeEmergencyPriorityWarningInterval.Load;
			this.ChangeEmergencyPriorityMaxEscalaions.Load = loadSpan.ChangeEmergencyPriorityMaxEscalaions.Load;
			this.ChangeFirstAutoRouteThreshold.Load = loadSpan.ChangeFirstAutoRouteThreshold.Load;
			this.ChangeFirstAutoRouteWarningInterval.Load = loadSpan.ChangeFirstAutoRouteWarningInterval.Load;
			this.ChangeSecondAutoRouteThreshold.Load = loadSpan.ChangeSecondAutoRouteThreshold.Load;
			this.ChangeSecondAutoRouteWarningInterval.Load = loadSpan.ChangeSecondAutoRouteWarningInterval.Load;
			this.ChangeThirdAutoRouteThreshold.Load = loadSpan.ChangeThirdAutoRouteThreshold.Load;
			this.ChangeThirdAutoRouteWarningInterval.Load = loadSpan.ChangeThirdAutoRouteWarningInterval.Load;
			this.ChangeFourthAutoRouteThreshold.Load = loadSpan.ChangeFourthAutoRouteThreshold.Load;
			this.ChangeFourthAutoRouteWarningInterval.Load = loadSpan.ChangeFourthAutoRouteWarningInterval.Load;
			// The closure and acknowledgment pairs, then the standalone flags down to RouteMethod,
			// are copied in field order with no dependence between them.
			this.ClosureExceededThreshold.Load = loadSpan.ClosureExceededThreshold.Load;
			this.ClosureWarningInterval.Load = loadSpan.ClosureWarningInterval.Load;
			this.AcknowledgmentExceededThreshold.Load = loadSpan.AcknowledgmentExceededThreshold.Load;
			this.AcknowledgmentWarningInterval.Load = loadSpan.AcknowledgmentWarningInterval.Load;
			this.ApprovalRequired.Load = loadSpan.ApprovalRequired.Load;
			this.ChangeApprovalRequired.Load = loadSpan.ChangeApprovalRequired.Load;
			this.PendingDeletion.Load = loadSpan.PendingDeletion.Load;
			// The three date warning intervals each come over with their own flag. Nothing in this
			// class ties them to the scheduled-implementation, review or due notification flags
			// copied further down.
			this.ScheduledImplementationDateWarningInterval.Load = loadSpan.ScheduledImplementationDateWarningInterval.Load;
			this.ReviewDateWarningInterval.Load = loadSpan.ReviewDateWarningInterval.Load;
			this.DueDateWarningInterval.Load = loadSpan.DueDateWarningInterval.Load;
			this.DaysOpen.Load = loadSpan.DaysOpen.Load;
			this.EscalationType.Load = loadSpan.EscalationType.Load;
			this.RouteMethod.Load = loadSpan.RouteMethod.Load;
			// Notification-target flags start here. Like the columns above they are plain
			// booleans, so copying them carries only whether each column is selected.
			this.DesktopIncidentCreateWhoToNotify.Load = loadSpan.DesktopIncidentCreateWhoToNotify.Load;
			this.EudIncidentCreateWhoToNotify.Load = loadSpan.EudIncidentCreateWhoToNotify.Load;
			this.EmailIncidentCreateWhoToNotify.Load = loadSpan.EmailIncidentCreateWhoToNotify.Load;
			this.IncidentRouteWhoToNotify.Load = loadSpan.IncidentRouteWhoToNotify.Load;
			this.CustomerHistoryAddWhoToNotify.Load = loadSpan.CustomerHistoryAddWhoToNotify.Load;
			this.IncidentClosureWhoToNotify.Load = loadSpan.IncidentClosureWhoToNotify.Load;
			this.IncidentReopenWhoToNotify.Load = loadSpan.IncidentReopenWhoToNotify.Load;
			this.LowPriorityWhoToNotify.Load = loadSpan.LowPriorityWhoToNotify.Load;
			this.LowPriorityWarningWhoToNotify.Load = loadSpan.LowPriorityWarningWhoToNotify.Load;
			this.MediumPriorityWhoToNotify.Load = loadSpan.MediumPriorityWhoToNotify.Load;
			this.MediumPriorityWarningWhoToNotify.Load = loadSpan.MediumPriorityWarningWhoToNotify.Load;
			this.HighPriorityWhoToNotify.Load = loadSpan.HighPriorityWhoToNotify.Load;
			this.HighPriorityWarningWhoToNotify.Load = loadSpan.HighPriorityWarningWhoToNotify.Load;
			this.EmergencyPriorityWhoToNotify.Load = loadSpan.EmergencyPriorityWhoToNotify.Load;
			this.EmergencyPriorityWarningWhoToNotify.Load = loadSpan.EmergencyPriorityWarningWhoToNotify.Load;
			this.FirstAutoRouteWhoToNotify.Load = loadSpan.FirstAutoRouteWhoToNotify.Load;
			this.FirstAutoRouteWarningWhoToNotify.Load = loadSpan.FirstAutoRouteWarningWhoToNotify.Load;
			this.SecondAutoRouteWhoToNotify.Load = loadSpan.SecondAutoRouteWhoToNotify.Load;
			this.SecondAutoRouteWarningWhoToNotify.Load = loadSpan.SecondAutoRouteWarningWhoToNotify.Load;
			this.ThirdAutoRouteWhoToNotify.Load = loadSpan.ThirdAutoRouteWhoToNotify.Load;
			this.ThirdAutoRouteWarningWhoToNotify.Load = loadSpan.ThirdAutoRouteWarningWhoToNotify.Load;
			this.FourthAutoRouteWhoToNotify.Load = loadSpan.FourthAutoRouteWhoToNotify.Load;
			this.FourthAutoRouteWarningWhoToNotify.Load = loadSpan.FourthAutoRouteWarningWhoToNotify.Load;
			this.ChangeLowPriorityWhoToNotify.Load = loadSpan.ChangeLowPriorityWhoToNotify.Load;
			this.ChangeLowPriorityWarningWhoToNotify.Load = loadSpan.ChangeLowPriorityWarningWhoToNotify.Load;
			this.ChangeMediumPriorityWhoToNotify.Load = loadSpan.ChangeMediumPriorityWhoToNotify.Load;
			this.ChangeMediumPriorityWarningWhoToNotify.Load = loadSpan.ChangeMediumPriorityWarningWhoToNotify.Load;
			this.ChangeHighPriorityWhoToNotify.Load = loadSpan.ChangeHighPriorityWhoToNotify.Load;
			this.ChangeHighPriorityWarningWhoToNotify.Load = loadSpan.ChangeHighPriorityWarningWhoToNotify.Load;
			this.ChangeEmergencyPriorityWhoToNotify.Load = loadSpan.ChangeEmergencyPriorityWhoToNotify.Load;
			this.ChangeEmergencyPriorityWarningWhoToNotify.Load = loadSpan.ChangeEmergencyPriorityWarningWhoToNotify.Load;
			this.ChangeFirstAutoRouteWhoToNotify.Load = loadSpan.ChangeFirstAutoRouteWhoToNotify.Load;
			this.ChangeFirstAutoRouteWarningWhoToNotify.Load = loadSpan.ChangeFirstAutoRouteWarningWhoToNotify.Load;
			// Takes the doubly prefixed flag from its own property on the source. It is not
			// derived from ChangeFirstAutoRouteWarningWhoToNotify on the line above.
			this.ChangeChangeFirstAutoRouteWarningWhoToNotify.Load = loadSpan.ChangeChangeFirstAutoRouteWarningWhoToNotify.Load;
			this.ChangeSecondAutoRouteWhoToNotify.Load = loadSpan.ChangeSecondAutoRouteWhoToNotify.Load;
			this.ChangeSecondAutoRouteWarningWhoToNotify.Load = loadSpan.ChangeSecondAutoRouteWarningWhoToNotify.Load;
			this.ChangeThirdAutoRouteWhoToNotify.Load = loadSpan.ChangeThirdAutoRouteWhoToNotify.Load;
			this.ChangeThirdAutoRouteWarningWhoToNotify.Load = loadSpan.ChangeThirdAutoRouteWarningWhoToNotify.Load;
			this.ChangeFourthAutoRouteWhoToNotify.Load = loadSpan.ChangeFourthAutoRouteWhoToNotify.Load;
			this.ChangeFourthAutoRouteWarningWhoToNotify.Load = loadSpan.ChangeFourthAutoRouteWarningWhoToNotify.Load;
			// Closure has exceeded and warning notification flags; acknowledgment adds a plain one
			// before its exceeded and warning flags. All five are copied as the source holds them.
			this.ClosureExceededWhoToNotify.Load = loadSpan.ClosureExceededWhoToNotify.Load;
			this.ClosureWarningWhoToNotify.Load = loadSpan.ClosureWarningWhoToNotify.Load;
			this.AcknowledgmentWhoToNotify.Load = loadSpan.AcknowledgmentWhoToNotify.Load;
			this.AcknowledgmentExceededWhoToNotify.Load = loadSpan.AcknowledgmentExceededWhoToNotify.Load;
			this.AcknowledgmentWarningWhoToNotify.Load = loadSpan.AcknowledgmentWarningWhoToNotify.Load;
			this.ConvertedWhoToNotify.Load = loadSpan.ConvertedWhoToNotify.Load;
			this.ConvertedWarningWhoToNotify.Load = loadSpan.ConvertedWarningWhoToNotify.Load;
			this.PendingAssignmentWhoToNotify.Load = loadSpan.PendingAssignmentWhoToNotify.Load;
			// Approval-entity flags are copied like any other column. The related approval cycles
			// are nested spans and are handled after the column flags.
			this.ApprovalEntityToCheckFirst.Load = loadSpan.ApprovalEntityToCheckFirst.Load;
			this.ApprovalEntityToCheckSecond.Load = loadSpan.ApprovalEntityToCheckSecond.Load;
			this.ApprovalEntityToCheckThird.Load = loadSpan.ApprovalEntityToCheckThird.Load;
			this.ChangeApprovalEntityToCheckFirst.Load = loadSpan.ChangeApprovalEntityToCheckFirst.Load;
			this.ChangeApprovalEntityToCheckSecond.Load = loadSpan.ChangeApprovalEntityToCheckSecond.Load;
			this.ChangeApprovalEntityToCheckThird.Load = loadSpan.ChangeApprovalEntityToCheckThird.Load;
			this.ChangeCreationWhoToNotify.Load = loadSpan.ChangeCreationWhoToNotify.Load;
			this.ChangeCustomerCreationWhoToNotify.Load = loadSpan.ChangeCustomerCreationWhoToNotify.Load;
			this.ChangeClosedWhoToNotify.Load = loadSpan.ChangeClosedWhoToNotify.Load;
			this.ChangeWorkHistoryAddWhoToNotify.Load = loadSpan.ChangeWorkHistoryAddWhoToNotify.Load;
			this.ChangeCustomerWorkHistoryAddWhoToNotify.Load = loadSpan.ChangeCustomerWorkHistoryAddWhoToNotify.Load;
			this.ChangeReassignmentWhoToNotify.Load = loadSpan.ChangeReassignmentWhoToNotify.Load;
			this.ScheduledImplementationWarningWhoToNotify.Load = loadSpan.ScheduledImplementationWarningWhoToNotify.Load;
			this.ScheduledImplementationWhoToNotify.Load = loadSpan.ScheduledImplementationWhoToNotify.Load;
			this.ReviewWarningWhoToNotify.Load = loadSpan.ReviewWarningWhoToNotify.Load;
			this.ReviewWhoToNotify.Load = loadSpan.ReviewWhoToNotify.Load;
			this.DueWarningWhoToNotify.Load = loadSpan.DueWarningWhoToNotify.Load;
			this.DueWhoToNotify.Load = loadSpan.DueWhoToNotify.Load;
			this.ResultsRecordedWhoToNotify.Load = loadSpan.ResultsRecordedWhoToNotify.Load;
			this.ChangeConvertedWhoToNotify.Load = loadSpan.ChangeConvertedWhoToNotify.Load;
			this.ChangeConvertedWarningWhoToNotify.Load = loadSpan.ChangeConvertedWarningWhoToNotify.Load;
			// Last column flag. From here on every column flag of the copy equals the source's,
			// and only the nested approval-cycle spans remain.
			this.ChangePendingAssignmentWhoToNotify.Load = loadSpan.ChangePendingAssignmentWhoToNotify.Load;



			// A child span is deep-copied only when the source's child has Load set; otherwise
			// this copy's getter creates a fresh child later. Example: with the source's
			// ApprovalCycleToRunFirst selected and ApprovalCycleToRunLast not, the copy gets a
			// copy of the first and builds a new last one on first access. Evaluating
			// loadSpan.ApprovalCycleToRunFirst also creates that child on the source if it was
			// null.
			if (loadSpan.ApprovalCycleToRunFirst.Load)
			{
				// Uses ApprovalCycleLoadSpan's own copy constructor, so this copy gets a new child
				// object rather than sharing the source's child instance.
				approvalCycleToRunFirst =
					new ApprovalCycleLoadSpan(loadSpan.ApprovalCycleToRunFirst);
			}
			// The entity-check default cycle follows the same rule. A child whose Load is false on
			// the source is not copied at all, even if some of its inner columns are selected.
			if (loadSpan.ApprovalCycleEntityCheckDefault.Load)
			{
				approvalCycleEntityCheckDefault =
					new ApprovalCycleLoadSpan(loadSpan.ApprovalCycleEntityCheckDefault);
			}
			// The test is made per child, so any mix of the six cycles can end up copied. The
			// run-last cycle here is unaffected by what happened to the run-first one.
			if (loadSpan.ApprovalCycleToRunLast.Load)
			{
				approvalCycleToRunLast =
					new ApprovalCycleLoadSpan(loadSpan.ApprovalCycleToRunLast);
			}
			// Change-prefixed cycles are tested against their own Load flags, independent of the
			// plain cycles handled above.
			if (loadSpan.ChangeApprovalCycleToRunFirst.Load)
			{
				changeApprovalCycleToRunFirst =
					new ApprovalCycleLoadSpan(loadSpan.ChangeApprovalCycleToRunFirst);
			}
			// Each copied child is built from the matching child of the source, never from a
			// sibling, so the run-first, entity-check-default and run-last roles keep their
			// places.
			if (loadSpan.ChangeApprovalCycleEntityCheckDefault.Load)
			{
				changeApprovalCycleEntityCheckDefault =
					new ApprovalCycleLoadSpan(loadSpan.ChangeApprovalCycleEntityCheckDefault);
			}
			// Last of the six children. After it, any child that was unselected on the source has
			// no counterpart in the copy until its getter is read.
			if (loadSpan.ChangeApprovalCycleToRunLast.Load)
			{
				changeApprovalCycleToRunLast =
					new ApprovalCycleLoadSpan(loadSpan.ChangeApprovalCycleToRunLast);
			}

		}


		/// <summary>
		/// Constructs a ServiceLevelAgreementLoadSpanBase.
		/// </summary>
		/// <param name="loadAllProperties">
		/// Whether or not to by default fetch all column data.
		/// </param>
		/// <param name="instantiatingLoadSpan">
		/// The load span that is constructing this load span, or null if 
		/// this load span is the top of load span list.
		/// </param>
		protected ServiceLevelAgreementLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{}

		/// <summary>
		/// Column flag created on first read. The getter builds it with this span as owner and
		/// caches it in the field, so every later read, including the reads made by the walks
		/// below, returns the same instance. Every column getter after this one uses the same
		/// pattern.
		/// </summary>
		public LoadSpanProperty Name
		{
			// Reading this getter has a side effect on the first call: it allocates. That is why
			// even walks that only read, such as LoadProperties and IsBaseDirty, fill in fields as
			// they go.
			get
			{
				// Null only means not yet created. This class never assigns null back to a column
				// field, so this test succeeds at most once per span.
				if (this.name == null)
				{
					// Passing this gives the new property a reference to the span that created it.
					// That is the only argument the column properties receive.
					this.name = new LoadSpanProperty(this);
				}
				// Returns the cached instance. A caller may keep the reference, and later changes
				// to its Load flag are seen by every walk of this span.
				return this.name;
			}
		}

		/// <summary>
		/// Independent of Name: selecting one column does not select the other. Every column flag
		/// in this class is toggled on its own.
		/// </summary>
		public LoadSpanProperty IsDefault
		{
			get
			{
				if (this.isDefault == null)
				{
					this.isDefault = new LoadSpanProperty(this);
				}
				return this.isDefault;
			}
		}

		/// <summary>
		/// First of fourteen day-of-week getters. Start and end for the same day are separate
		/// instances, each built on its own first read.
		/// </summary>
		public LoadSpanProperty SundayStartTime
		{
			get
			{
				if (this.sundayStartTime == null)
				{
					this.sundayStartTime = new LoadSpanProperty(this);
				}
				return this.sundayStartTime;
			}
		}

		/// <summary>
		/// Reading SundayStartTime does not create this one. A span can therefore hold a Sunday
		/// start flag while the Sunday end field is still null, until something reads it.
		/// </summary>
		public LoadSpanProperty SundayEndTime
		{
			get
			{
				if (this.sundayEndTime == null)
				{
					this.sundayEndTime = new LoadSpanProperty(this);
				}
				return this.sundayEndTime;
			}
		}

		public LoadSpanProperty MondayStartTime
		{
			get
			{
				if (this.mondayStartTime == null)
				{
					this.mondayStartTime = new LoadSpanProperty(this);
				}
				return this.mondayStartTime;
			}
		}

		public LoadSpanProperty MondayEndTime
		{
			get
			{
				if (this.mondayEndTime == null)
				{
					this.mondayEndTime = new LoadSpanProperty(this);
				}
				return this.mondayEndTime;
			}
		}

		public LoadSpanProperty TuesdayStartTime
		{
			get
			{
				if (this.tuesdayStartTime == null)
				{
					this.tuesdayStartTime = new LoadSpanProperty(this);
				}
				return this.tuesdayStartTime;
			}
		}

		public LoadSpanProperty TuesdayEndTime
		{
			get
			{
				if (this.tuesdayEndTime == null)
				{
					this.tuesdayEndTime = new LoadSpanProperty(this);
				}
				return this.tuesdayEndTime;
			}
		}

		public LoadSpanProperty WednesdayStartTime
		{
			get
			{
				if (this.wednesdayStartTime == null)
				{
					this.wednesdayStartTime = new LoadSpanProperty(this);
				}
				return this.wednesdayStartTime;
			}
		}

		public LoadSpanProperty WednesdayEndTime
		{
			get
			{
				if (this.wednesdayEndTime == null)
				{
					this.wednesdayEndTime = new LoadSpanProperty(this);
				}
				return this.wednesdayEndTime;
			}
		}

		public LoadSpanProperty ThursdayStartTime
		{
			get
			{
				if (this.thursdayStartTime == null)
				{
					this.thursdayStartTime = new LoadSpanProperty(this);
				}
				return this.thursdayStartTime;
			}
		}

		public LoadSpanProperty ThursdayEndTime
		{
			get
			{
				if (this.thursdayEndTime == null)
				{
					this.thursdayEndTime = new LoadSpanProperty(this);
				}
				return this.thursdayEndTime;
			}
		}

		public LoadSpanProperty FridayStartTime
		{
			get
			{
				if (this.fridayStartTime == null)
				{
					this.fridayStartTime = new LoadSpanProperty(this);
				}
				return this.fridayStartTime;
			}
		}

		public LoadSpanProperty FridayEndTime
		{
			get
			{
				if (this.fridayEndTime == null)
				{
					this.fridayEndTime = new LoadSpanProperty(this);
				}
				return this.fridayEndTime;
			}
		}

		/// <summary>
		/// Saturday closes the Sunday-first week. Every walk visits the pairs in that order, ending
		/// here before IncludeResolutionInClosureNotification.
		/// </summary>
		public LoadSpanProperty SaturdayStartTime
		{
			get
			{
				if (this.saturdayStartTime == null)
				{
					this.saturdayStartTime = new LoadSpanProperty(this);
				}
				return this.saturdayStartTime;
			}
		}

		public LoadSpanProperty SaturdayEndTime
		{
			get
			{
				if (this.saturdayEndTime == null)
				{
					this.saturdayEndTime = new LoadSpanProperty(this);
				}
				return this.saturdayEndTime;
			}
		}

		/// <summary>
		/// A single flag placed between the day pairs and the priority blocks. It has no
		/// change-prefixed counterpart.
		/// </summary>
		public LoadSpanProperty IncludeResolutionInClosureNotification
		{
			get
			{
				if (this.includeResolutionInClosureNotification == null)
				{
					this.includeResolutionInClosureNotification = new LoadSpanProperty(this);
				}
				return this.includeResolutionInClosureNotification;
			}
		}

		/// <summary>
		/// Start of the priority blocks. A level's threshold and warning interval are separate
		/// flags, so a fetch can include one without the other.
		/// </summary>
		public LoadSpanProperty LowPriorityThreshold
		{
			get
			{
				if (this.lowPriorityThreshold == null)
				{
					this.lowPriorityThreshold = new LoadSpanProperty(this);
				}
				return this.lowPriorityThreshold;
			}
		}

		public LoadSpanProperty LowPriorityWarningInterval
		{
			get
			{
				if (this.lowPriorityWarningInterval == null)
				{
					this.lowPriorityWarningInterval = new LoadSpanProperty(this);
				}
				return this.lowPriorityWarningInterval;
			}
		}

		public LoadSpanProperty MediumPriorityThreshold
		{
			get
			{
				if (this.mediumPriorityThreshold == null)
				{
					this.mediumPriorityThreshold = new LoadSpanProperty(this);
				}
				return this.mediumPriorityThreshold;
			}
		}

		public LoadSpanProperty MediumPriorityWarningInterval
		{
			get
			{
				if (this.mediumPriorityWarningInterval == null)
				{
					this.mediumPriorityWarningInterval = new LoadSpanProperty(this);
				}
				return this.mediumPriorityWarningInterval;
			}
		}

		public LoadSpanProperty HighPriorityThreshold
		{
			get
			{
				if (this.highPriorityThreshold == null)
				{
					this.highPriorityThreshold = new LoadSpanProperty(this);
				}
				return this.highPriorityThreshold;
			}
		}

		public LoadSpanProperty HighPriorityWarningInterval
		{
			get
			{
				if (this.highPriorityWarningInterval == null)
				{
					this.highPriorityWarningInterval = new LoadSpanProperty(this);
				}
				return this.highPriorityWarningInterval;
			}
		}

		public LoadSpanProperty EmergencyPriorityThreshold
		{
			get
			{
				if (this.emergencyPriorityThreshold == null)
				{
					this.emergencyPriorityThreshold = new LoadSpanProperty(this);
				}
				return this.emergencyPriorityThreshold;
			}
		}

		public LoadSpanProperty EmergencyPriorityWarningInterval
		{
			get
			{
				if (this.emergencyPriorityWarningInterval == null)
				{
					this.emergencyPriorityWarningInterval = new LoadSpanProperty(this);
				}
				return this.emergencyPriorityWarningInterval;
			}
		}

		/// <summary>
		/// The name is kept as spelled. The copy, merge, dirtiness and load-all walks all refer to
		/// this exact property, so a rename has to reach every one of them.
		/// </summary>
		public LoadSpanProperty EmergencyPriorityMaxEscalaions
		{
			get
			{
				if (this.emergencyPriorityMaxEscalaions == null)
				{
					this.emergencyPriorityMaxEscalaions = new LoadSpanProperty(this);
				}
				return this.emergencyPriorityMaxEscalaions;
			}
		}

		/// <summary>
		/// Auto-route stages first through fourth follow. Each has a threshold flag and a
		/// warning-interval flag, in stage order.
		/// </summary>
		public LoadSpanProperty FirstAutoRouteThreshold
		{
			get
			{
				if (this.firstAutoRouteThreshold == null)
				{
					this.firstAutoRouteThreshold = new LoadSpanProperty(this);
				}
				return this.firstAutoRouteThreshold;
			}
		}

		public LoadSpanProperty FirstAutoRouteWarningInterval
		{
			get
			{
				if (this.firstAutoRouteWarningInterval == null)
				{
					this.firstAutoRouteWarningInterval = new LoadSpanProperty(this);
				}
				return this.firstAutoRouteWarningInterval;
			}
		}

		public LoadSpanProperty SecondAutoRouteThreshold
		{
			get
			{
				if (this.secondAutoRouteThreshold == null)
				{
					this.secondAutoRouteThreshold = new LoadSpanProperty(this);
				}
				return this.secondAutoRouteThreshold;
			}
		}

		public LoadSpanProperty SecondAutoRouteWarningInterval
		{
			get
			{
				if (this.secondAutoRouteWarningInterval == null)
				{
					this.secondAutoRouteWarningInterval = new LoadSpanProperty(this);
				}
				return this.secondAutoRouteWarningInterval;
			}
		}

		public LoadSpanProperty ThirdAutoRouteThreshold
		{
			get
			{
				if (this.thirdAutoRouteThreshold == null)
				{
					this.thirdAutoRouteThreshold = new LoadSpanProperty(this);
				}
				return this.thirdAutoRouteThreshold;
			}
		}

		public LoadSpanProperty ThirdAutoRouteWarningInterval
		{
			get
			{
				if (this.thirdAutoRouteWarningInterval == null)
				{
					this.thirdAutoRouteWarningInterval = new LoadSpanProperty(this);
				}
				return this.thirdAutoRouteWarningInterval;
			}
		}

		public LoadSpanProperty FourthAutoRouteThreshold
		{
			get
			{
				if (this.fourthAutoRouteThreshold == null)
				{
					this.fourthAutoRouteThreshold = new LoadSpanProperty(this);
				}
				return this.fourthAutoRouteThreshold;
			}
		}

		public LoadSpanProperty FourthAutoRouteWarningInterval
		{
			get
			{
				if (this.fourthAutoRouteWarningInterval == null)
				{
					this.fourthAutoRouteWarningInterval = new LoadSpanProperty(this);
				}
				return this.fourthAutoRouteWarningInterval;
			}
		}

		/// <summary>
		/// The change-prefixed block begins here. These instances are distinct from the plain ones,
		/// and LoadProperties returns true when a flag in either set is on.
		/// </summary>
		public LoadSpanProperty ChangeLowPriorityThreshold
		{
			get
			{
				if (this.changeLowPriorityThreshold == null)
				{
					this.changeLowPriorityThreshold = new LoadSpanProperty(this);
				}
				return this.changeLowPriorityThreshold;
			}
		}

		public LoadSpanProperty ChangeLowPriorityWarningInterval
		{
			get
			{
				if (this.changeLowPriorityWarningInterval == null)
				{
					this.changeLowPriorityWarningInterval = new LoadSpanProperty(this);
				}
				return this.changeLowPriorityWarningInterval;
			}
		}

		public LoadSpanProperty ChangeMediumPriorityThreshold
		{
			get
			{
				if (this.changeMediumPriorityThreshold == null)
				{
					this.changeMediumPriorityThreshold = new LoadSpanProperty(this);
				}
				return this.changeMediumPriorityThreshold;
			}
		}

		public LoadSpanProperty ChangeMediumPriorityWarningInterval
		{
			get
			{
				if (this.changeMediumPriorityWarningInterval == null)
				{
					this.changeMediumPriorityWarningInterval = new LoadSpanProperty(this);
				}
				return this.changeMediumPriorityWarningInterval;
			}
		}

		public LoadSpanProperty ChangeHighPriorityThreshold
		{
			get
			{
				if (this.changeHighPriorityThreshold == null)
				{
					this.changeHighPriorityThreshold = new LoadSpanProperty(this);
				}
				return this.changeHighPriorityThreshold;
			}
		}

		public LoadSpanProperty ChangeHighPriorityWarningInterval
		{
			get
			{
				if (this.changeHighPriorityWarningInterval == null)
				{
					this.changeHighPriorityWarningInterval = new LoadSpanProperty(this);
				}
				return this.changeHighPriorityWarningInterval;
			}
		}

		public LoadSpanProperty ChangeEmergencyPriorityThreshold
		{
			get
			{
				if (this.changeEmergencyPriorityThreshold == null)
				{
					this.changeEmergencyPriorityThreshold = new LoadSpanProperty(this);
				}
				return this.changeEmergencyPriorityThreshold;
			}
		}

		public LoadSpanProperty ChangeEmergencyPriorityWarningInterval
		{
			get
			{
				if (this.changeEmergencyPriorityWarningInterval == null)
				{
					this.changeEmergencyPriorityWarningInterval = new LoadSpanProperty(this);
				}
				return this.changeEmergencyPriorityWarningInterval;
			}
		}

		/// <summary>
		/// Twin of EmergencyPriorityMaxEscalaions for the change block, carrying the same spelling.
		/// </summary>
		public LoadSpanProperty ChangeEmergencyPriorityMaxEscalaions
		{
			get
			{
				if (this.changeEmergencyPriorityMaxEscalaions == null)
				{
					this.changeEmergencyPriorityMaxEscalaions = new LoadSpanProperty(this);
				}
				return this.changeEmergencyPriorityMaxEscalaions;
			}
		}

		public LoadSpanProperty ChangeFirstAutoRouteThreshold
		{
			get
			{
				if (this.changeFirstAutoRouteThreshold == null)
				{
					this.changeFirstAutoRouteThreshold = new LoadSpanProperty(this);
				}
				return this.changeFirstAutoRouteThreshold;
			}
		}

		public LoadSpanProperty ChangeFirstAutoRouteWarningInterval
		{
			get
			{
				if (this.changeFirstAutoRouteWarningInterval == null)
				{
					this.changeFirstAutoRouteWarningInterval = new LoadSpanProperty(this);
				}
				return this.changeFirstAutoRouteWarningInterval;
			}
		}

		public LoadSpanProperty ChangeSecondAutoRouteThreshold
		{
			get
			{
				if (this.changeSecondAutoRouteThreshold == null)
				{
					this.changeSecondAutoRouteThreshold = new LoadSpanProperty(this);
				}
				return this.changeSecondAutoRouteThreshold;
			}
		}

		public LoadSpanProperty ChangeSecondAutoRouteWarningInterval
		{
			get
			{
				if (this.changeSecondAutoRouteWarningInterval == null)
				{
					this.changeSecondAutoRouteWarningInterval = new LoadSpanProperty(this);
				}
				return this.changeSecondAutoRouteWarningInterval;
			}
		}

		public LoadSpanProperty ChangeThirdAutoRouteThreshold
		{
			get
			{
				if (this.changeThirdAutoRouteThreshold == null)
				{
					this.changeThirdAutoRouteThreshold = new LoadSpanProperty(this);
				}
				return this.changeThirdAutoRouteThreshold;
			}
		}

		public LoadSpanProperty ChangeThirdAutoRouteWarningInterval
		{
			get
			{
				if (this.changeThirdAutoRouteWarningInterval == null)
				{
					this.changeThirdAutoRouteWarningInterval = new LoadSpanProperty(this);
				}
				return this.changeThirdAutoRouteWarningInterval;
			}
		}

		public LoadSpanProperty ChangeFourthAutoRouteThreshold
		{
			get
			{
				if (this.changeFourthAutoRouteThreshold == null)
				{
					this.changeFourthAutoRouteThreshold = new LoadSpanProperty(this);
				}
				return this.changeFourthAutoRouteThreshold;
			}
		}

		public LoadSpanProperty ChangeFourthAutoRouteWarningInterval
		{
			get
			{
				if (this.changeFourthAutoRouteWarningInterval == null)
				{
					this.changeFourthAutoRouteWarningInterval = new LoadSpanProperty(this);
				}
				return this.changeFourthAutoRouteWarningInterval;
			}
		}

		/// <summary>
		/// Closure pair: exceeded threshold and warning interval. The matching notification flags
		/// are ClosureExceededWhoToNotify and ClosureWarningWhoToNotify further down.
		/// </summary>
		public LoadSpanProperty ClosureExceededThreshold
		{
			get
			{
				if (this.closureExceededThreshold == null)
				{
					this.closureExceededThreshold = new LoadSpanProperty(this);
				}
				return this.closureExceededThreshold;
			}
		}

		public LoadSpanProperty ClosureWarningInterval
		{
			get
			{
				if (this.closureWarningInterval == null)
				{
					this.closureWarningInterval = new LoadSpanProperty(this);
				}
				return this.closureWarningInterval;
			}
		}

		public LoadSpanProperty AcknowledgmentExceededThreshold
		{
			get
			{
				if (this.acknowledgmentExceededThreshold == null)
				{
					this.acknowledgmentExceededThreshold = new LoadSpanProperty(this);
				}
				return this.acknowledgmentExceededThreshold;
			}
		}

		public LoadSpanProperty AcknowledgmentWarningInterval
		{
			get
			{
				if (this.acknowledgmentWarningInterval == null)
				{
					this.acknowledgmentWarningInterval = new LoadSpanProperty(this);
				}
				return this.acknowledgmentWarningInterval;
			}
		}

		/// <summary>
		/// A plain column flag. Selecting it does not select the approval cycles or approval
		/// entities, which have flags and spans of their own.
		/// </summary>
		public LoadSpanProperty ApprovalRequired
		{
			get
			{
				if (this.approvalRequired == null)
				{
					this.approvalRequired = new LoadSpanProperty(this);
				}
				return this.approvalRequired;
			}
		}

		public LoadSpanProperty ChangeApprovalRequired
		{
			get
			{
				if (this.changeApprovalRequired == null)
				{
					this.changeApprovalRequired = new LoadSpanProperty(this);
				}
				return this.changeApprovalRequired;
			}
		}

		/// <summary>
		/// Controls only whether this column is part of the selection; nothing in this class acts
		/// on its value.
		/// </summary>
		public LoadSpanProperty PendingDeletion
		{
			get
			{
				if (this.pendingDeletion == null)
				{
					this.pendingDeletion = new LoadSpanProperty(this);
				}
				return this.pendingDeletion;
			}
		}

		/// <summary>
		/// The first of three date warning-interval flags, followed by review and due. Each is
		/// independent of the others.
		/// </summary>
		public LoadSpanProperty ScheduledImplementationDateWarningInterval
		{
			get
			{
				if (this.scheduledImplementationDateWarningInterval == null)
				{
					this.scheduledImplementationDateWarningInterval = new LoadSpanProperty(this);
				}
				return this.scheduledImplementationDateWarningInterval;
			}
		}

		public LoadSpanProperty ReviewDateWarningInterval
		{
			get
			{
				if (this.reviewDateWarningInterval == null)
				{
					this.reviewDateWarningInterval = new LoadSpanProperty(this);
				}
				return this.reviewDateWarningInterval;
			}
		}

		public LoadSpanProperty DueDateWarningInterval
		{
			get
			{
				if (this.dueDateWarningInterval == null)
				{
					this.dueDateWarningInterval = new LoadSpanProperty(this);
				}
				return this.dueDateWarningInterval;
			}
		}

		/// <summary>
		/// A standalone column flag placed between the date intervals and the escalation and route
		/// flags.
		/// </summary>
		public LoadSpanProperty DaysOpen
		{
			get
			{
				if (this.daysOpen == null)
				{
					this.daysOpen = new LoadSpanProperty(this);
				}
				return this.daysOpen;
			}
		}

		/// <summary>
		/// EscalationType and RouteMethod are the last flags before the notification block. In
		/// every walk they come directly before DesktopIncidentCreateWhoToNotify.
		/// </summary>
		public LoadSpanProperty EscalationType
		{
			get
			{
				if (this.escalationType == null)
				{
					this.escalationType = new LoadSpanProperty(this);
				}
				return this.escalationType;
			}
		}

		public LoadSpanProperty RouteMethod
		{
			get
			{
				if (this.routeMethod == null)
				{
					this.routeMethod = new LoadSpanProperty(this);
				}
				return this.routeMethod;
			}
		}

		/// <summary>
		/// First notification-target flag. The Desktop, Eud and Email create flags are three
		/// separate instances, selected one at a time.
		/// </summary>
		public LoadSpanProperty DesktopIncidentCreateWhoToNotify
		{
			get
			{
				if (this.desktopIncidentCreateWhoToNotify == null)
				{
					this.desktopIncidentCreateWhoToNotify = new LoadSpanProperty(this);
				}
				return this.desktopIncidentCreateWhoToNotify;
			}
		}

		public LoadSpanProperty EudIncidentCreateWhoToNotify
		{
			get
			{
				if (this.eudIncidentCreateWhoToNotify == null)
				{
					this.eudIncidentCreateWhoToNotify = new LoadSpanProperty(this);
				}
				return this.eudIncidentCreateWhoToNotify;
			}
		}

		public LoadSpanProperty EmailIncidentCreateWhoToNotify
		{
			get
			{
				if (this.emailIncidentCreateWhoToNotify == null)
				{
					this.emailIncidentCreateWhoToNotify = new LoadSpanProperty(this);
				}
				return this.emailIncidentCreateWhoToNotify;
			}
		}

		/// <summary>
		/// Route, history-add, closure and reopen notification flags follow. Each is a single flag,
		/// with no warning variant.
		/// </summary>
		public LoadSpanProperty IncidentRouteWhoToNotify
		{
			get
			{
				if (this.incidentRouteWhoToNotify == null)
				{
					this.incidentRouteWhoToNotify = new LoadSpanProperty(this);
				}
				return this.incidentRouteWhoToNotify;
			}
		}

		public LoadSpanProperty CustomerHistoryAddWhoToNotify
		{
			get
			{
				if (this.customerHistoryAddWhoToNotify == null)
				{
					this.customerHistoryAddWhoToNotify = new LoadSpanProperty(this);
				}
				return this.customerHistoryAddWhoToNotify;
			}
		}

		public LoadSpanProperty IncidentClosureWhoToNotify
		{
			get
			{
				if (this.incidentClosureWhoToNotify == null)
				{
					this.incidentClosureWhoToNotify = new LoadSpanProperty(this);
				}
				return this.incidentClosureWhoToNotify;
			}
		}

		public LoadSpanProperty IncidentReopenWhoToNotify
		{
			get
			{
				if (this.incidentReopenWhoToNotify == null)
				{
					this.incidentReopenWhoToNotify = new LoadSpanProperty(this);
				}
				return this.incidentReopenWhoToNotify;
			}
		}

		/// <summary>
		/// Pairs with LowPriorityWarningWhoToNotify below. The notification pairs follow the same
		/// level order as the threshold and interval pairs.
		/// </summary>
		public LoadSpanProperty LowPriorityWhoToNotify
		{
			get
			{
				if (this.lowPriorityWhoToNotify == null)
				{
					this.lowPriorityWhoToNotify = new LoadSpanProperty(this);
				}
				return this.lowPriorityWhoToNotify;
			}
		}

		public LoadSpanProperty LowPriorityWarningWhoToNotify
		{
			get
			{
				if (this.lowPriorityWarningWhoToNotify == null)
				{
					this.lowPriorityWarningWhoToNotify = new LoadSpanProperty(this);
				}
				return this.lowPriorityWarningWhoToNotify;
			}
		}

		public LoadSpanProperty MediumPriorityWhoToNotify
		{
			get
			{
				if (this.mediumPriorityWhoToNotify == null)
				{
					this.mediumPriorityWhoToNotify = new LoadSpanProperty(this);
				}
				return this.mediumPriorityWhoToNotify;
			}
		}

		public LoadSpanProperty MediumPriorityWarningWhoToNotify
		{
			get
			{
				if (this.mediumPriorityWarningWhoToNotify == null)
				{
					this.mediumPriorityWarningWhoToNotify = new LoadSpanProperty(this);
				}
				return this.mediumPriorityWarningWhoToNotify;
			}
		}

		public LoadSpanProperty HighPriorityWhoToNotify
		{
			get
			{
				if (this.highPriorityWhoToNotify == null)
				{
					this.highPriorityWhoToNotify = new LoadSpanProperty(this);
				}
				return this.highPriorityWhoToNotify;
			}
		}

		public LoadSpanProperty HighPriorityWarningWhoToNotify
		{
			get
			{
				if (this.highPriorityWarningWhoToNotify == null)
				{
					this.highPriorityWarningWhoToNotify = new LoadSpanProperty(this);
				}
				return this.highPriorityWarningWhoToNotify;
			}
		}

		/// <summary>
		/// The emergency level has a notification pair like the others. No notification flag
		/// corresponds to the escalation-count column.
		/// </summary>
		public LoadSpanProperty EmergencyPriorityWhoToNotify
		{
			get
			{
				if (this.emergencyPriorityWhoToNotify == null)
				{
					this.emergencyPriorityWhoToNotify = new LoadSpanProperty(this);
				}
				return this.emergencyPriorityWhoToNotify;
			}
		}

		public LoadSpanProperty EmergencyPriorityWarningWhoToNotify
		{
			get
			{
				if (this.emergencyPriorityWarningWhoToNotify == null)
				{
					this.emergencyPriorityWarningWhoToNotify = new LoadSpanProperty(this);
				}
				return this.emergencyPriorityWarningWhoToNotify;
			}
		}

		/// <summary>
		/// Auto-route notification pairs, first to fourth stage. Plain comes before Warning within
		/// each stage.
		/// </summary>
		public LoadSpanProperty FirstAutoRouteWhoToNotify
		{
			get
			{
				if (this.firstAutoRouteWhoToNotify == null)
				{
					this.firstAutoRouteWhoToNotify = new LoadSpanProperty(this);
				}
				return this.firstAutoRouteWhoToNotify;
			}
		}

		public LoadSpanProperty FirstAutoRouteWarningWhoToNotify
		{
			get
			{
				if (this.firstAutoRouteWarningWhoToNotify == null)
				{
					this.firstAutoRouteWarningWhoToNotify = new LoadSpanProperty(this);
				}
				return this.firstAutoRouteWarningWhoToNotify;
			}
		}

		public LoadSpanProperty SecondAutoRouteWhoToNotify
		{
			get
			{
				if (this.secondAutoRouteWhoToNotify == null)
				{
					this.secondAutoRouteWhoToNotify = new LoadSpanProperty(this);
				}
				return this.secondAutoRouteWhoToNotify;
			}
		}

		public LoadSpanProperty SecondAutoRouteWarningWhoToNotify
		{
			get
			{
				if (this.secondAutoRouteWarningWhoToNotify == null)
				{
					this.secondAutoRouteWarningWhoToNotify = new LoadSpanProperty(this);
				}
				return this.secondAutoRouteWarningWhoToNotify;
			}
		}

		public LoadSpanProperty ThirdAutoRouteWhoToNotify
		{
			get
			{
				if (this.thirdAutoRouteWhoToNotify == null)
				{
					this.thirdAutoRouteWhoToNotify = new LoadSpanProperty(this);
				}
				return this.thirdAutoRouteWhoToNotify;
			}
		}

		public LoadSpanProperty ThirdAutoRouteWarningWhoToNotify
		{
			get
			{
				if (this.thirdAutoRouteWarningWhoToNotify == null)
				{
					this.thirdAutoRouteWarningWhoToNotify = new LoadSpanProperty(this);
				}
				return this.thirdAutoRouteWarningWhoToNotify;
			}
		}

		public LoadSpanProperty FourthAutoRouteWhoToNotify
		{
			get
			{
				if (this.fourthAutoRouteWhoToNotify == null)
				{
					this.fourthAutoRouteWhoToNotify = new LoadSpanProperty(this);
				}
				return this.fourthAutoRouteWhoToNotify;
			}
		}

		/// <summary>
		/// Last plain auto-route notification flag. The change-prefixed notification block starts
		/// with the next getter.
		/// </summary>
		public LoadSpanProperty FourthAutoRouteWarningWhoToNotify
		{
			get
			{
				if (this.fourthAutoRouteWarningWhoToNotify == null)
				{
					this.fourthAutoRouteWarningWhoToNotify = new LoadSpanProperty(this);
				}
				return this.fourthAutoRouteWarningWhoToNotify;
			}
		}

		/// <summary>
		/// Change-prefixed notification pairs repeat the plain layout. Their flags are separate
		/// instances, so selecting LowPriorityWhoToNotify leaves this one untouched.
		/// </summary>
		public LoadSpanProperty ChangeLowPriorityWhoToNotify
		{
			get
			{
				if (this.changeLowPriorityWhoToNotify == null)
				{
					this.changeLowPriorityWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeLowPriorityWhoToNotify;
			}
		}

		public LoadSpanProperty ChangeLowPriorityWarningWhoToNotify
		{
			get
			{
				if (this.changeLowPriorityWarningWhoToNotify == null)
				{
					this.changeLowPriorityWarningWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeLowPriorityWarningWhoToNotify;
			}
		}

		public LoadSpanProperty ChangeMediumPriorityWhoToNotify
		{
			get
			{
				if (this.changeMediumPriorityWhoToNotify == null)
				{
					this.changeMediumPriorityWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeMediumPriorityWhoToNotify;
			}
		}

		public LoadSpanProperty ChangeMediumPriorityWarningWhoToNotify
		{
			get
			{
				if (this.changeMediumPriorityWarningWhoToNotify == null)
				{
					this.changeMediumPriorityWarningWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeMediumPriorityWarningWhoToNotify;
			}
		}

		public LoadSpanProperty ChangeHighPriorityWhoToNotify
		{
			get
			{
				if (this.changeHighPriorityWhoToNotify == null)
				{
					this.changeHighPriorityWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeHighPriorityWhoToNotify;
			}
		}

		public LoadSpanProperty ChangeHighPriorityWarningWhoToNotify
		{
			get
			{
				if (this.changeHighPriorityWarningWhoToNotify == null)
				{
					this.changeHighPriorityWarningWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeHighPriorityWarningWhoToNotify;
			}
		}

		public LoadSpanProperty ChangeEmergencyPriorityWhoToNotify
		{
			get
			{
				if (this.changeEmergencyPriorityWhoToNotify == null)
				{
					this.changeEmergencyPriorityWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeEmergencyPriorityWhoToNotify;
			}
		}

		public LoadSpanProperty ChangeEmergencyPriorityWarningWhoToNotify
		{
			get
			{
				if (this.changeEmergencyPriorityWarningWhoToNotify == null)
				{
					this.changeEmergencyPriorityWarningWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeEmergencyPriorityWarningWhoToNotify;
			}
		}

		public LoadSpanProperty ChangeFirstAutoRouteWhoToNotify
		{
			get
			{
				if (this.changeFirstAutoRouteWhoToNotify == null)
				{
					this.changeFirstAutoRouteWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeFirstAutoRouteWhoToNotify;
			}
		}

		/// <summary>
		/// Ordinary change-prefixed warning flag for the first auto-route stage. It is followed by
		/// the doubly prefixed getter, which backs a separate field.
		/// </summary>
		public LoadSpanProperty ChangeFirstAutoRouteWarningWhoToNotify
		{
			get
			{
				if (this.changeFirstAutoRouteWarningWhoToNotify == null)
				{
					this.changeFirstAutoRouteWarningWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeFirstAutoRouteWarningWhoToNotify;
			}
		}

		/// <summary>
		/// Backs changeChangeFirstAutoRouteWarningWhoToNotify and is built and cached on its own.
		/// Reading ChangeFirstAutoRouteWarningWhoToNotify leaves this field null.
		/// </summary>
		public LoadSpanProperty ChangeChangeFirstAutoRouteWarningWhoToNotify
		{
			get
			{
				if (this.changeChangeFirstAutoRouteWarningWhoToNotify == null)
				{
					this.changeChangeFirstAutoRouteWarningWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeChangeFirstAutoRouteWarningWhoToNotify;
			}
		}

		public LoadSpanProperty ChangeSecondAutoRouteWhoToNotify
		{
			get
			{
				if (this.changeSecondAutoRouteWhoToNotify == null)
				{
					this.changeSecondAutoRouteWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeSecondAutoRouteWhoToNotify;
			}
		}

		public LoadSpanProperty ChangeSecondAutoRouteWarningWhoToNotify
		{
			get
			{
				if (this.changeSecondAutoRouteWarningWhoToNotify == null)
				{
					this.changeSecondAutoRouteWarningWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeSecondAutoRouteWarningWhoToNotify;
			}
		}

		public LoadSpanProperty ChangeThirdAutoRouteWhoToNotify
		{
			get
			{
				if (this.changeThirdAutoRouteWhoToNotify == null)
				{
					this.changeThirdAutoRouteWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeThirdAutoRouteWhoToNotify;
			}
		}

		public LoadSpanProperty ChangeThirdAutoRouteWarningWhoToNotify
		{
			get
			{
				if (this.changeThirdAutoRouteWarningWhoToNotify == null)
				{
					this.changeThirdAutoRouteWarningWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeThirdAutoRouteWarningWhoToNotify;
			}
		}

		public LoadSpanProperty ChangeFourthAutoRouteWhoToNotify
		{
			get
			{
				if (this.changeFourthAutoRouteWhoToNotify == null)
				{
					this.changeFourthAutoRouteWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeFourthAutoRouteWhoToNotify;
			}
		}

		/// <summary>
		/// Last change-prefixed auto-route notification flag. Closure and acknowledgment
		/// notifications follow.
		/// </summary>
		public LoadSpanProperty ChangeFourthAutoRouteWarningWhoToNotify
		{
			get
			{
				if (this.changeFourthAutoRouteWarningWhoToNotify == null)
				{
					this.changeFourthAutoRouteWarningWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeFourthAutoRouteWarningWhoToNotify;
			}
		}

		/// <summary>
		/// Closure notifications come as an exceeded and a warning flag, matching the closure
		/// threshold and interval columns.
		/// </summary>
		public LoadSpanProperty ClosureExceededWhoToNotify
		{
			get
			{
				if (this.closureExceededWhoToNotify == null)
				{
					this.closureExceededWhoToNotify = new LoadSpanProperty(this);
				}
				return this.closureExceededWhoToNotify;
			}
		}

		public LoadSpanProperty ClosureWarningWhoToNotify
		{
			get
			{
				if (this.closureWarningWhoToNotify == null)
				{
					this.closureWarningWhoToNotify = new LoadSpanProperty(this);
				}
				return this.closureWarningWhoToNotify;
			}
		}

		/// <summary>
		/// Acknowledgment has three notification flags, plain, exceeded and warning, where closure
		/// has two.
		/// </summary>
		public LoadSpanProperty AcknowledgmentWhoToNotify
		{
			get
			{
				if (this.acknowledgmentWhoToNotify == null)
				{
					this.acknowledgmentWhoToNotify = new LoadSpanProperty(this);
				}
				return this.acknowledgmentWhoToNotify;
			}
		}

		public LoadSpanProperty AcknowledgmentExceededWhoToNotify
		{
			get
			{
				if (this.acknowledgmentExceededWhoToNotify == null)
				{
					this.acknowledgmentExceededWhoToNotify = new LoadSpanProperty(this);
				}
				return this.acknowledgmentExceededWhoToNotify;
			}
		}

		public LoadSpanProperty AcknowledgmentWarningWhoToNotify
		{
			get
			{
				if (this.acknowledgmentWarningWhoToNotify == null)
				{
					this.acknowledgmentWarningWhoToNotify = new LoadSpanProperty(this);
				}
				return this.acknowledgmentWarningWhoToNotify;
			}
		}

		/// <summary>
		/// Converted and converted-warning flags, with a change-prefixed pair later in the list.
		/// The two pairs are independent.
		/// </summary>
		public LoadSpanProperty ConvertedWhoToNotify
		{
			get
			{
				if (this.convertedWhoToNotify == null)
				{
					this.convertedWhoToNotify = new LoadSpanProperty(this);
				}
				return this.convertedWhoToNotify;
			}
		}

		public LoadSpanProperty ConvertedWarningWhoToNotify
		{
			get
			{
				if (this.convertedWarningWhoToNotify == null)
				{
					this.convertedWarningWhoToNotify = new LoadSpanProperty(this);
				}
				return this.convertedWarningWhoToNotify;
			}
		}

		/// <summary>
		/// A single flag with a change-prefixed twin, ChangePendingAssignmentWhoToNotify, at the
		/// very end of the column list.
		/// </summary>
		public LoadSpanProperty PendingAssignmentWhoToNotify
		{
			get
			{
				if (this.pendingAssignmentWhoToNotify == null)
				{
					this.pendingAssignmentWhoToNotify = new LoadSpanProperty(this);
				}
				return this.pendingAssignmentWhoToNotify;
			}
		}

		/// <summary>
		/// First of three ordered approval-entity flags. The ordering lives only in the names,
		/// since each is an ordinary column flag.
		/// </summary>
		public LoadSpanProperty ApprovalEntityToCheckFirst
		{
			get
			{
				if (this.approvalEntityToCheckFirst == null)
				{
					this.approvalEntityToCheckFirst = new LoadSpanProperty(this);
				}
				return this.approvalEntityToCheckFirst;
			}
		}

		public LoadSpanProperty ApprovalEntityToCheckSecond
		{
			get
			{
				if (this.approvalEntityToCheckSecond == null)
				{
					this.approvalEntityToCheckSecond = new LoadSpanProperty(this);
				}
				return this.approvalEntityToCheckSecond;
			}
		}

		public LoadSpanProperty ApprovalEntityToCheckThird
		{
			get
			{
				if (this.approvalEntityToCheckThird == null)
				{
					this.approvalEntityToCheckThird = new LoadSpanProperty(this);
				}
				return this.approvalEntityToCheckThird;
			}
		}

		/// <summary>
		/// The change-prefixed approval-entity trio. Its flags are separate from the plain trio and
		/// are switched independently.
		/// </summary>
		public LoadSpanProperty ChangeApprovalEntityToCheckFirst
		{
			get
			{
				if (this.changeApprovalEntityToCheckFirst == null)
				{
					this.changeApprovalEntityToCheckFirst = new LoadSpanProperty(this);
				}
				return this.changeApprovalEntityToCheckFirst;
			}
		}

		public LoadSpanProperty ChangeApprovalEntityToCheckSecond
		{
			get
			{
				if (this.changeApprovalEntityToCheckSecond == null)
				{
					this.changeApprovalEntityToCheckSecond = new LoadSpanProperty(this);
				}
				return this.changeApprovalEntityToCheckSecond;
			}
		}

		public LoadSpanProperty ChangeApprovalEntityToCheckThird
		{
			get
			{
				if (this.changeApprovalEntityToCheckThird == null)
				{
					this.changeApprovalEntityToCheckThird = new LoadSpanProperty(this);
				}
				return this.changeApprovalEntityToCheckThird;
			}
		}

		/// <summary>
		/// Change-event notification flags begin here: creation, customer creation, closed,
		/// work-history add, customer work-history add and reassignment. Each is its own flag.
		/// </summary>
		public LoadSpanProperty ChangeCreationWhoToNotify
		{
			get
			{
				if (this.changeCreationWhoToNotify == null)
				{
					this.changeCreationWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeCreationWhoToNotify;
			}
		}

		public LoadSpanProperty ChangeCustomerCreationWhoToNotify
		{
			get
			{
				if (this.changeCustomerCreationWhoToNotify == null)
				{
					this.changeCustomerCreationWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeCustomerCreationWhoToNotify;
			}
		}

		public LoadSpanProperty ChangeClosedWhoToNotify
		{
			get
			{
				if (this.changeClosedWhoToNotify == null)
				{
					this.changeClosedWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeClosedWhoToNotify;
			}
		}

		public LoadSpanProperty ChangeWorkHistoryAddWhoToNotify
		{
			get
			{
				if (this.changeWorkHistoryAddWhoToNotify == null)
				{
					this.changeWorkHistoryAddWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeWorkHistoryAddWhoToNotify;
			}
		}

		public LoadSpanProperty ChangeCustomerWorkHistoryAddWhoToNotify
		{
			get
			{
				if (this.changeCustomerWorkHistoryAddWhoToNotify == null)
				{
					this.changeCustomerWorkHistoryAddWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeCustomerWorkHistoryAddWhoToNotify;
			}
		}

		public LoadSpanProperty ChangeReassignmentWhoToNotify
		{
			get
			{
				if (this.changeReassignmentWhoToNotify == null)
				{
					this.changeReassignmentWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeReassignmentWhoToNotify;
			}
		}

		/// <summary>
		/// The Warning variant is declared before the plain one here, the reverse of the priority
		/// notifications. Every walk follows this field order.
		/// </summary>
		public LoadSpanProperty ScheduledImplementationWarningWhoToNotify
		{
			get
			{
				if (this.scheduledImplementationWarningWhoToNotify == null)
				{
					this.scheduledImplementationWarningWhoToNotify = new LoadSpanProperty(this);
				}
				return this.scheduledImplementationWarningWhoToNotify;
			}
		}

		public LoadSpanProperty ScheduledImplementationWhoToNotify
		{
			get
			{
				if (this.scheduledImplementationWhoToNotify == null)
				{
					this.scheduledImplementationWhoToNotify = new LoadSpanProperty(this);
				}
				return this.scheduledImplementationWhoToNotify;
			}
		}

		public LoadSpanProperty ReviewWarningWhoToNotify
		{
			get
			{
				if (this.reviewWarningWhoToNotify == null)
				{
					this.reviewWarningWhoToNotify = new LoadSpanProperty(this);
				}
				return this.reviewWarningWhoToNotify;
			}
		}

		/// <summary>
		/// Review and due notifications keep the same Warning-then-plain order as the
		/// scheduled-implementation pair above.
		/// </summary>
		public LoadSpanProperty ReviewWhoToNotify
		{
			get
			{
				if (this.reviewWhoToNotify == null)
				{
					this.reviewWhoToNotify = new LoadSpanProperty(this);
				}
				return this.reviewWhoToNotify;
			}
		}

		public LoadSpanProperty DueWarningWhoToNotify
		{
			get
			{
				if (this.dueWarningWhoToNotify == null)
				{
					this.dueWarningWhoToNotify = new LoadSpanProperty(this);
				}
				return this.dueWarningWhoToNotify;
			}
		}

		public LoadSpanProperty DueWhoToNotify
		{
			get
			{
				if (this.dueWhoToNotify == null)
				{
					this.dueWhoToNotify = new LoadSpanProperty(this);
				}
				return this.dueWhoToNotify;
			}
		}

		/// <summary>
		/// A single flag with no warning variant, placed between the due pair and the
		/// change-converted flags.
		/// </summary>
		public LoadSpanProperty ResultsRecordedWhoToNotify
		{
			get
			{
				if (this.resultsRecordedWhoToNotify == null)
				{
					this.resultsRecordedWhoToNotify = new LoadSpanProperty(this);
				}
				return this.resultsRecordedWhoToNotify;
			}
		}

		public LoadSpanProperty ChangeConvertedWhoToNotify
		{
			get
			{
				if (this.changeConvertedWhoToNotify == null)
				{
					this.changeConvertedWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeConvertedWhoToNotify;
			}
		}

		public LoadSpanProperty ChangeConvertedWarningWhoToNotify
		{
			get
			{
				if (this.changeConvertedWarningWhoToNotify == null)
				{
					this.changeConvertedWarningWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changeConvertedWarningWhoToNotify;
			}
		}

		/// <summary>
		/// Last column flag. Every walk places it directly before the approval-cycle children.
		/// </summary>
		public LoadSpanProperty ChangePendingAssignmentWhoToNotify
		{
			get
			{
				if (this.changePendingAssignmentWhoToNotify == null)
				{
					this.changePendingAssignmentWhoToNotify = new LoadSpanProperty(this);
				}
				return this.changePendingAssignmentWhoToNotify;
			}
		}


		#region Child Load Spans

		/// <summary>
		/// Child span for the run-first approval cycle. Unlike a column flag, it is a whole span
		/// with its own Load flag, State, Merge and SetState, which this class reaches through the
		/// getter.
		/// </summary>
		public ApprovalCycleLoadSpan ApprovalCycleToRunFirst
		{
			get
			{
				// If the copy constructor has already placed a copy here, this test fails and the
				// copied child is returned rather than a new one.
				if (this.approvalCycleToRunFirst == null)
				{
					// The false argument means the child does not start with the load-all default.
					// Passing this makes this span the child's instantiating span.
					this.approvalCycleToRunFirst = new ApprovalCycleLoadSpan(
						false, this);
				}
				return this.approvalCycleToRunFirst;
			}
		}

		/// <summary>
		/// The entity-check default cycle is created by the same rule. Its instance is separate
		/// from the run-first and run-last children.
		/// </summary>
		public ApprovalCycleLoadSpan ApprovalCycleEntityCheckDefault
		{
			get
			{
				if (this.approvalCycleEntityCheckDefault == null)
				{
					this.approvalCycleEntityCheckDefault = new ApprovalCycleLoadSpan(
						false, this);
				}
				return this.approvalCycleEntityCheckDefault;
			}
		}

		/// <summary>
		/// Run-last cycle child, created on demand like its two siblings.
		/// </summary>
		public ApprovalCycleLoadSpan ApprovalCycleToRunLast
		{
			get
			{
				if (this.approvalCycleToRunLast == null)
				{
					this.approvalCycleToRunLast = new ApprovalCycleLoadSpan(
						false, this);
				}
				return this.approvalCycleToRunLast;
			}
		}

		/// <summary>
		/// Change-prefixed cycle children are created by the same rule. Each of the six is its own
		/// instance, so the plain and change cycles never share a span.
		/// </summary>
		public ApprovalCycleLoadSpan ChangeApprovalCycleToRunFirst
		{
			get
			{
				if (this.changeApprovalCycleToRunFirst == null)
				{
					this.changeApprovalCycleToRunFirst = new ApprovalCycleLoadSpan(
						false, this);
				}
				return this.changeApprovalCycleToRunFirst;
			}
		}

		/// <summary>
		/// Entity-check default for the change cycles. It is built independently of
		/// ApprovalCycleEntityCheckDefault.
		/// </summary>
		public ApprovalCycleLoadSpan ChangeApprovalCycleEntityCheckDefault
		{
			get
			{
				if (this.changeApprovalCycleEntityCheckDefault == null)
				{
					this.changeApprovalCycleEntityCheckDefault = new ApprovalCycleLoadSpan(
						false, this);
				}
				return this.changeApprovalCycleEntityCheckDefault;
			}
		}

		public ApprovalCycleLoadSpan ChangeApprovalCycleToRunLast
		{
			get
			{
				if (this.changeApprovalCycleToRunLast == null)
				{
					this.changeApprovalCycleToRunLast = new ApprovalCycleLoadSpan(
						false, this);
				}
				// Returns the cached child. A caller may keep it, and later Load or State changes
				// on it are seen by LoadProperties, IsBaseDirty and Merge of this span.
				return this.changeApprovalCycleToRunLast;
			}
		}

		#endregion


		/// <summary>
		/// Reports whether anything is selected on this span by OR-ing every column flag with the
		/// Load flag of each approval-cycle child. It does not read the span's own Load flag, and
		/// it looks no deeper into a child than that child's Load. Being virtual, a derived span
		/// can widen the test.
		/// </summary>
		internal virtual bool LoadProperties
		{
			// Evaluation short-circuits at the first true flag. Each getter creates its member on
			// first read, so on a span with nothing selected one call allocates every column flag
			// and all six child spans.
			get
			{
				// Worked case: only DaysOpen is selected. The OR reads Name, IsDefault and the
				// members after them as false, reaches DaysOpen as true and returns true without
				// reading later members, which stay null if nothing else read them. With every
				// flag false the result is false.
				return
					Name.Load ||
					IsDefault.Load ||
					SundayStartTime.Load ||
					SundayEndTime.Load ||
					MondayStartTime.Load ||
					MondayEndTime.Load ||
					TuesdayStartTime.Load ||
					TuesdayEndTime.Load ||
					WednesdayStartTime.Load ||
					WednesdayEndTime.Load ||
					ThursdayStartTime.Load ||
					ThursdayEndTime.Load ||
					FridayStartTime.Load ||
					FridayEndTime.Load ||
					SaturdayStartTime.Load ||
					SaturdayEndTime.Load ||
					IncludeResolutionInClosureNotification.Load ||
					LowPriorityThreshold.Load ||
					LowPriorityWarningInterval.Load ||
					MediumPriorityThreshold.Load ||
					MediumPriorityWarningInterval.Load ||
					HighPriorityThreshold.Load ||
					HighPriorityWarningInterval.Load ||
					EmergencyPriorityThreshold.Load ||
					EmergencyPriorityWarningInterval.Load ||
					EmergencyPriorityMaxEscalaions.Load ||
					FirstAutoRouteThreshold.Load ||
					FirstAutoRouteWarningInterval.Load ||
					SecondAutoRouteThreshold.Load ||
					SecondAutoRouteWarningInterval.Load ||
					ThirdAutoRouteThreshold.Load ||
					ThirdAutoRouteWarningInterval.Load ||
					FourthAutoRouteThreshold.Load ||
					FourthAutoRouteWarningInterval.Load ||
					ChangeLowPriorityThreshold.Load ||
					ChangeLowPriorityWarningInterval.Load ||
					ChangeMediumPriorityThreshold.Load ||
					ChangeMediumPriorityWarningInterval.Load ||
					ChangeHighPriorityThreshold.Load ||
					ChangeHighPriorityWarningInterval.Load ||
					ChangeEmergencyPriorityThreshold.Load ||
					ChangeEmergencyPriorityWarningInterval.Load ||
					ChangeEmergencyPriorityMaxEscalaions.Load ||
					ChangeFirstAutoRouteThreshold.Load ||
					ChangeFirstAutoRouteWarningInterval.Load ||
					ChangeSecondAutoRouteThreshold.Load ||
					ChangeSecondAutoRouteWarningInterval.Load ||
					ChangeThirdAutoRouteThreshold.Load ||
					ChangeThirdAutoRouteWarningInterval.Load ||
					ChangeFourthAutoRouteThreshold.Load ||
					ChangeFourthAutoRouteWarningInterval.Load ||
					ClosureExceededThreshold.Load ||
					ClosureWarningInterval.Load ||
					AcknowledgmentExceededThreshold.Load ||
					AcknowledgmentWarningInterval.Load ||
					ApprovalRequired.Load ||
					ChangeApprovalRequired.Load ||
					PendingDeletion.Load ||
					ScheduledImplementationDateWarningInterval.Load ||
					ReviewDateWarningInterval.Load ||
					DueDateWarningInterval.Load ||
					DaysOpen.Load ||
					EscalationType.Load ||
					RouteMethod.Load ||
					DesktopIncidentCreateWhoToNotify.Load ||
					EudIncidentCreateWhoToNotify.Load ||
					EmailIncidentCreateWhoToNotify.Load ||
					IncidentRouteWhoToNotify.Load ||
					CustomerHistoryAddWhoToNotify.Load ||
					IncidentClosureWhoToNotify.Load ||
					IncidentReopenWhoToNotify.Load ||
					LowPriorityWhoToNotify.Load ||
					LowPriorityWarningWhoToNotify.Load ||
					MediumPriorityWhoToNotify.Load ||
					MediumPriorityWarningWhoToNotify.Load ||
					HighPriorityWhoToNotify.Load ||
					HighPriorityWarningWhoToNotify.Load ||
					EmergencyPriorityWhoToNotify.Load ||
					EmergencyPriorityWarningWhoToNotify.Load ||
					FirstAutoRouteWhoToNotify.Load ||
					FirstAutoRouteWarningWhoToNotify.Load ||
					SecondAutoRouteWhoToNotify.Load ||
					SecondAutoRouteWarningWhoToNotify.Load ||
					ThirdAutoRouteWhoToNotify.Load ||
					ThirdAutoRouteWarningWhoToNotify.Load ||
					FourthAutoRouteWhoToNotify.Load ||
					FourthAutoRouteWarningWhoToNotify.Load ||
					ChangeLowPriorityWhoToNotify.Load ||
					ChangeLowPriorityWarningWhoToNotify.Load ||
					ChangeMediumPriorityWhoToNotify.Load ||
					ChangeMediumPriorityWarningWhoToNotify.Load ||
					ChangeHighPriorityWhoToNotify.Load ||
					ChangeHighPriorityWarningWhoToNotify.Load ||
					ChangeEmergencyPriorityWhoToNotify.Load ||
					ChangeEmergencyPriorityWarningWhoToNotify.Load ||
					ChangeFirstAutoRouteWhoToNotify.Load ||
					ChangeFirstAutoRouteWarningWhoToNotify.Load ||
					ChangeChangeFirstAutoRouteWarningWhoToNotify.Load ||
					ChangeSecondAutoRouteWhoToNotify.Load ||
					ChangeSecondAutoRouteWarningWhoToNotify.Load ||
					ChangeThirdAutoRouteWhoToNotify.Load ||
					ChangeThirdAutoRouteWarningWhoToNotify.Load ||
					ChangeFourthAutoRouteWhoToNotify.Load ||
					ChangeFourthAutoRouteWarningWhoToNotify.Load ||
					ClosureExceededWhoToNotify.Load ||
					ClosureWarningWhoToNotify.Load ||
					AcknowledgmentWhoToNotify.Load ||
					AcknowledgmentExceededWhoToNotify.Load ||
					AcknowledgmentWarningWhoToNotify.Load ||
					ConvertedWhoToNotify.Load ||
					ConvertedWarningWhoToNotify.Load ||
					PendingAssignmentWhoToNotify.Load ||
					ApprovalEntityToCheckFirst.Load ||
					ApprovalEntityToCheckSecond.Load ||
					ApprovalEntityToCheckThird.Load ||
					ChangeApprovalEntityToCheckFirst.Load ||
					ChangeApprovalEntityToCheckSecond.Load ||
					ChangeApprovalEntityToCheckThird.Load ||
					ChangeCreationWhoToNotify.Load ||
					ChangeCustomerCreationWhoToNotify.Load ||
					ChangeClosedWhoToNotify.Load ||
					ChangeWorkHistoryAddWhoToNotify.Load ||
					ChangeCustomerWorkHistoryAddWhoToNotify.Load ||
					ChangeReassignmentWhoToNotify.Load ||
					ScheduledImplementationWarningWhoToNotify.Load ||
					ScheduledImplementationWhoToNotify.Load ||
					ReviewWarningWhoToNotify.Load ||
					ReviewWhoToNotify.Load ||
					DueWarningWhoToNotify.Load ||
					DueWhoToNotify.Load ||
					ResultsRecordedWhoToNotify.Load ||
					ChangeConvertedWhoToNotify.Load ||
					ChangeConvertedWarningWhoToNotify.Load ||
					ChangePendingAssignmentWhoToNotify.Load ||
					ApprovalCycleToRunFirst.Load ||
					ApprovalCycleEntityCheckDefault.Load ||
					ApprovalCycleToRunLast.Load ||
					ChangeApprovalCycleToRunFirst.Load ||
					ChangeApprovalCycleEntityCheckDefault.Load ||
					ChangeApprovalCycleToRunLast.Load;
			}
		}


		/// <summary>
		/// True when any column property or any approval-cycle child reports LoadSpanState.Dirty;
		/// no other state value counts. It is not virtual, so members a derived class adds are not
		/// part of this test.
		/// </summary>
		internal bool IsBaseDirty
		{
			// Like LoadProperties, this reads through the lazy getters and can allocate members as
			// it goes. It stops at the first Dirty member found in field order.
			get
			{
				// Each child span is judged only by its own State value. A child's inner
				// properties count here only as far as ApprovalCycleLoadSpan reflects them in that
				// State.
				return (
					Name.State.Equals(LoadSpanState.Dirty) ||
					IsDefault.State.Equals(LoadSpanState.Dirty) ||
					SundayStartTime.State.Equals(LoadSpanState.Dirty) ||
					SundayEndTime.State.Equals(LoadSpanState.Dirty) ||
					MondayStartTime.State.Equals(LoadSpanState.Dirty) ||
					MondayEndTime.State.Equals(LoadSpanState.Dirty) ||
					TuesdayStartTime.State.Equals(LoadSpanState.Dirty) ||
					TuesdayEndTime.State.Equals(LoadSpanState.Dirty) ||
					WednesdayStartTime.State.Equals(LoadSpanState.Dirty) ||
					WednesdayEndTime.State.Equals(LoadSpanState.Dirty) ||
					ThursdayStartTime.State.Equals(LoadSpanState.Dirty) ||
					ThursdayEndTime.State.Equals(LoadSpanState.Dirty) ||
					FridayStartTime.State.Equals(LoadSpanState.Dirty) ||
					FridayEndTime.State.Equals(LoadSpanState.Dirty) ||
					SaturdayStartTime.State.Equals(LoadSpanState.Dirty) ||
					SaturdayEndTime.State.Equals(LoadSpanState.Dirty) ||
					IncludeResolutionInClosureNotification.State.Equals(LoadSpanState.Dirty) ||
					LowPriorityThreshold.State.Equals(LoadSpanState.Dirty) ||
					LowPriorityWarningInterval.State.Equals(LoadSpanState.Dirty) ||
					MediumPriorityThreshold.State.Equals(LoadSpanState.Dirty) ||
					MediumPriorityWarningInterval.State.Equals(LoadSpanState.Dirty) ||
					HighPriorityThreshold.State.Equals(LoadSpanState.Dirty) ||
					HighPriorityWarningInterval.State.Equals(LoadSpanState.Dirty) ||
					EmergencyPriorityThreshold.State.Equals(LoadSpanState.Dirty) ||
					EmergencyPriorityWarningInterval.State.Equals(LoadSpanState.Dirty) ||
					EmergencyPriorityMaxEscalaions.State.Equals(LoadSpanState.Dirty) ||
					FirstAutoRouteThreshold.State.Equals(LoadSpanState.Dirty) ||
					FirstAutoRouteWarningInterval.State.Equals(LoadSpanState.Dirty) ||
					SecondAutoRouteThreshold.State.Equals(LoadSpanState.Dirty) ||
					SecondAutoRouteWarningInterval.State.Equals(LoadSpanState.Dirty) ||
					ThirdAutoRouteThreshold.State.Equals(LoadSpanState.Dirty) ||
					ThirdAutoRouteWarningInterval.State.Equals(LoadSpanState.Dirty) ||
					FourthAutoRouteThreshold.State.Equals(LoadSpanState.Dirty) ||
					FourthAutoRouteWarningInterval.State.Equals(LoadSpanState.Dirty) ||
					ChangeLowPriorityThreshold.State.Equals(LoadSpanState.Dirty) ||
					ChangeLowPriorityWarningInterval.State.Equals(LoadSpanState.Dirty) ||
					ChangeMediumPriorityThreshold.State.Equals(LoadSpanState.Dirty) ||
					ChangeMediumPriorityWarningInterval.State.Equals(LoadSpanState.Dirty) ||
					ChangeHighPriorityThreshold.State.Equals(LoadSpanState.Dirty) ||
					ChangeHighPriorityWarningInterval.State.Equals(LoadSpanState.Dirty) ||
					ChangeEmergencyPriorityThreshold.State.Equals(LoadSpanState.Dirty) ||
					ChangeEmergencyPriorityWarningInterval.State.Equals(LoadSpanState.Dirty) ||
					ChangeEmergencyPriorityMaxEscalaions.State.Equals(LoadSpanState.Dirty) ||
					ChangeFirstAutoRouteThreshold.State.Equals(LoadSpanState.Dirty) ||
					ChangeFirstAutoRouteWarningInterval.State.Equals(LoadSpanState.Dirty) ||
					ChangeSecondAutoRouteThreshold.State.Equals(LoadSpanState.Dirty) ||
					ChangeSecondAutoRouteWarningInterval.State.Equals(LoadSpanState.Dirty) ||
					ChangeThirdAutoRouteThreshold.State.Equals(LoadSpanState.Dirty) ||
					ChangeThirdAutoRouteWarningInterval.State.Equals(LoadSpanState.Dirty) ||
					ChangeFourthAutoRouteThreshold.State.Equals(LoadSpanState.Dirty) ||
					ChangeFourthAutoRouteWarningInterval.State.Equals(LoadSpanState.Dirty) ||
					ClosureExceededThreshold.State.Equals(LoadSpanState.Dirty) ||
					ClosureWarningInterval.State.Equals(LoadSpanState.Dirty) ||
					AcknowledgmentExceededThreshold.State.Equals(LoadSpanState.Dirty) ||
					AcknowledgmentWarningInterval.State.Equals(LoadSpanState.Dirty) ||
					ApprovalRequired.State.Equals(LoadSpanState.Dirty) ||
					ChangeApprovalRequired.State.Equals(LoadSpanState.Dirty) ||
					PendingDeletion.State.Equals(LoadSpanState.Dirty) ||
					ScheduledImplementationDateWarningInterval.State.Equals(LoadSpanState.Dirty) ||
					ReviewDateWarningInterval.State.Equals(LoadSpanState.Dirty) ||
					DueDateWarningInterval.State.Equals(LoadSpanState.Dirty) ||
					DaysOpen.State.Equals(LoadSpanState.Dirty) ||
					EscalationType.State.Equals(LoadSpanState.Dirty) ||
					RouteMethod.State.Equals(LoadSpanState.Dirty) ||
					DesktopIncidentCreateWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					EudIncidentCreateWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					EmailIncidentCreateWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					IncidentRouteWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					CustomerHistoryAddWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					IncidentClosureWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					IncidentReopenWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					LowPriorityWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					LowPriorityWarningWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					MediumPriorityWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					MediumPriorityWarningWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					HighPriorityWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					HighPriorityWarningWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					EmergencyPriorityWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					EmergencyPriorityWarningWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					FirstAutoRouteWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					FirstAutoRouteWarningWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					SecondAutoRouteWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					SecondAutoRouteWarningWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ThirdAutoRouteWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ThirdAutoRouteWarningWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					FourthAutoRouteWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					FourthAutoRouteWarningWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangeLowPriorityWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangeLowPriorityWarningWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangeMediumPriorityWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangeMediumPriorityWarningWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangeHighPriorityWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangeHighPriorityWarningWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangeEmergencyPriorityWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangeEmergencyPriorityWarningWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangeFirstAutoRouteWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangeFirstAutoRouteWarningWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangeChangeFirstAutoRouteWarningWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangeSecondAutoRouteWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangeSecondAutoRouteWarningWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangeThirdAutoRouteWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangeThirdAutoRouteWarningWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangeFourthAutoRouteWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangeFourthAutoRouteWarningWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ClosureExceededWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ClosureWarningWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					AcknowledgmentWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					AcknowledgmentExceededWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					AcknowledgmentWarningWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ConvertedWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ConvertedWarningWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					PendingAssignmentWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ApprovalEntityToCheckFirst.State.Equals(LoadSpanState.Dirty) ||
					ApprovalEntityToCheckSecond.State.Equals(LoadSpanState.Dirty) ||
					ApprovalEntityToCheckThird.State.Equals(LoadSpanState.Dirty) ||
					ChangeApprovalEntityToCheckFirst.State.Equals(LoadSpanState.Dirty) ||
					ChangeApprovalEntityToCheckSecond.State.Equals(LoadSpanState.Dirty) ||
					ChangeApprovalEntityToCheckThird.State.Equals(LoadSpanState.Dirty) ||
					ChangeCreationWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangeCustomerCreationWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangeClosedWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangeWorkHistoryAddWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangeCustomerWorkHistoryAddWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangeReassignmentWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ScheduledImplementationWarningWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ScheduledImplementationWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ReviewWarningWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ReviewWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					DueWarningWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					DueWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ResultsRecordedWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangeConvertedWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangeConvertedWarningWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ChangePendingAssignmentWhoToNotify.State.Equals(LoadSpanState.Dirty) ||
					ApprovalCycleToRunFirst.State.Equals(LoadSpanState.Dirty) ||
					ApprovalCycleEntityCheckDefault.State.Equals(LoadSpanState.Dirty) ||
					ApprovalCycleToRunLast.State.Equals(LoadSpanState.Dirty) ||
					ChangeApprovalCycleToRunFirst.State.Equals(LoadSpanState.Dirty) ||
					ChangeApprovalCycleEntityCheckDefault.State.Equals(LoadSpanState.Dirty) ||
					ChangeApprovalCycleToRunLast.State.Equals(LoadSpanState.Dirty));
			}
		}


		/// <summary>
		/// Folds another span's selections into this one in three passes: column Load flags by OR,
		/// then child spans by recursive Merge, then every member's state passed through SetState.
		/// The argument is the concrete ServiceLevelAgreementLoadSpan; apart from lazy creation of
		/// its members by the getters, it is only read.
		/// </summary>
		internal virtual void Merge(ServiceLevelAgreementLoadSpan loadSpan)
		{
			// OR only widens. This false and argument true gives true; this true and argument
			// false gives true; both false stays false. Merge never clears a flag.
			this.Name.Load = this.Name.Load || loadSpan.Name.Load;
			this.IsDefault.Load = this.IsDefault.Load || loadSpan.IsDefault.Load;
			this.SundayStartTime.Load = this.SundayStartTime.Load || loadSpan.SundayStartTime.Load;
			this.SundayEndTime.Load = this.SundayEndTime.Load || loadSpan.SundayEndTime.Load;
			this.MondayStartTime.Load = this.MondayStartTime.Load || loadSpan.MondayStartTime.Load;
			this.MondayEndTime.Load = this.MondayEndTime.Load || loadSpan.MondayEndTime.Load;
			this.TuesdayStartTime.Load = this.TuesdayStartTime.Load || loadSpan.TuesdayStartTime.Load;
			this.TuesdayEndTime.Load = this.TuesdayEndTime.Load || loadSpan.TuesdayEndTime.Load;
			this.WednesdayStartTime.Load = this.WednesdayStartTime.Load || loadSpan.WednesdayStartTime.Load;
			this.WednesdayEndTime.Load = this.WednesdayEndTime.Load || loadSpan.WednesdayEndTime.Load;
			this.ThursdayStartTime.Load = this.ThursdayStartTime.Load || loadSpan.ThursdayStartTime.Load;
			this.ThursdayEndTime.Load = this.ThursdayEndTime.Load || loadSpan.ThursdayEndTime.Load;
			this.FridayStartTime.Load = this.FridayStartTime.Load || loadSpan.FridayStartTime.Load;
			this.FridayEndTime.Load = this.FridayEndTime.Load || loadSpan.FridayEndTime.Load;
			this.SaturdayStartTime.Load = this.SaturdayStartTime.Load || loadSpan.SaturdayStartTime.Load;
			this.SaturdayEndTime.Load = this.SaturdayEndTime.Load || loadSpan.SaturdayEndTime.Load;
			// Each line is independent. Merging a span that selects only
			// IncludeResolutionInClosureNotification turns on that one flag here and leaves every
			// other column as it was.
			this.IncludeResolutionInClosureNotification.Load = this.IncludeResolutionInClosureNotification.Load || loadSpan.IncludeResolutionInClosureNotification.Load;
			this.LowPriorityThreshold.Load = this.LowPriorityThreshold.Load || loadSpan.LowPriorityThreshold.Load;
			this.LowPriorityWarningInterval.Load = this.LowPriorityWarningInterval.Load || loadSpan.LowPriorityWarningInterval.Load;
			this.MediumPriorityThreshold.Load = this.MediumPriorityThreshold.Load || loadSpan.MediumPriorityThreshold.Load;
			this.MediumPriorityWarningInterval.Load = this.MediumPriorityWarningInterval.Load || loadSpan.MediumPriorityWarningInterval.Load;
			this.HighPriorityThreshold.Load = this.HighPriorityThreshold.Load || loadSpan.HighPriorityThreshold.Load;
			this.HighPriorityWarningInterval.Load = this.HighPriorityWarningInterval.Load || loadSpan.HighPriorityWarningInterval.Load;
			this.EmergencyPriorityThreshold.Load = this.EmergencyPriorityThreshold.Load || loadSpan.EmergencyPriorityThreshold.Load;
			this.EmergencyPriorityWarningInterval.Load = this.EmergencyPriorityWarningInterval.Load || loadSpan.EmergencyPriorityWarningInterval.Load;
			this.EmergencyPriorityMaxEscalaions.Load = this.EmergencyPriorityMaxEscalaions.Load || loadSpan.EmergencyPriorityMaxEscalaions.Load;
			this.FirstAutoRouteThreshold.Load = this.FirstAutoRouteThreshold.Load || loadSpan.FirstAutoRouteThreshold.Load;
			this.FirstAutoRouteWarningInterval.Load = this.FirstAutoRouteWarningInterval.Load || loadSpan.FirstAutoRouteWarningInterval.Load;
			this.SecondAutoRouteThreshold.Load = this.SecondAutoRouteThreshold.Load || loadSpan.SecondAutoRouteThreshold.Load;
			this.SecondAutoRouteWarningInterval.Load = this.SecondAutoRouteWarningInterval.Load || loadSpan.SecondAutoRouteWarningInterval.Load;
			this.ThirdAutoRouteThreshold.Load = this.ThirdAutoRouteThreshold.Load || loadSpan.ThirdAutoRouteThreshold.Load;
			this.ThirdAutoRouteWarningInterval.Load = this.ThirdAutoRouteWarningInterval.Load || loadSpan.ThirdAutoRouteWarningInterval.Load;
			this.FourthAutoRouteThreshold.Load = this.FourthAutoRouteThreshold.Load || loadSpan.FourthAutoRouteThreshold.Load;
			this.FourthAutoRouteWarningInterval.Load = this.FourthAutoRouteWarningInterval.Load || loadSpan.FourthAutoRouteWarningInterval.Load;
			// Change-prefixed flags merge only against the argument's change-prefixed flags, never
			// against the plain ones above.
			this.ChangeLowPriorityThreshold.Load = this.ChangeLowPriorityThreshold.Load || loadSpan.ChangeLowPriorityThreshold.Load;
			this.ChangeLowPriorityWarningInterval.Load = this.ChangeLowPriorityWarningInterval.Load || loadSpan.ChangeLowPriorityWarningInterval.Load;
			this.ChangeMediumPriorityThreshold.Load = this.ChangeMediumPriorityThreshold.Load || loadSpan.ChangeMediumPriorityThreshold.Load;
			this.ChangeMediumPriorityWarningInterval.Load = this.ChangeMediumPriorityWarningInterval.Load || loadSpan.ChangeMediumPriorityWarningInterval.Load;
			this.ChangeHighPriorityThreshold.Load = this.ChangeHighPriorityThreshold.Load || loadSpan.ChangeHighPriorityThreshold.Load;
			this.ChangeHighPriorityWarningInterval.Load = this.ChangeHighPriorityWarningInterval.Load || loadSpan.ChangeHighPriorityWarningInterval.Load;
			this.ChangeEmergencyPriorityThreshold.Load = this.ChangeEmergencyPriorityThreshold.Load || loadSpan.ChangeEmergencyPriorityThreshold.Load;
			this.ChangeEmergencyPriorityWarningInterval.Load = this.ChangeEmergencyPriorityWarningInterval.Load || loadSpan.ChangeEmergencyPriorityWarningInterval.Load;
			this.ChangeEmergencyPriorityMaxEscalaions.Load = this.ChangeEmergencyPriorityMaxEscalaions.Load || loadSpan.ChangeEmergencyPriorityMaxEscalaions.Load;
			this.ChangeFirstAutoRouteThreshold.Load = this.ChangeFirstAutoRouteThreshold.Load || loadSpan.ChangeFirstAutoRouteThreshold.Load;
			this.ChangeFirstAutoRouteWarningInterval.Load = this.ChangeFirstAutoRouteWarningInterval.Load || loadSpan.ChangeFirstAutoRouteWarningInterval.Load;
			this.ChangeSecondAutoRouteThreshold.Load = this.ChangeSecondAutoRouteThreshold.Load || loadSpan.ChangeSecondAutoRouteThreshold.Load;
			this.ChangeSecondAutoRouteWarningInterval.Load = this.ChangeSecondAutoRouteWarningInterval.Load || loadSpan.ChangeSecondAutoRouteWarningInterval.Load;
			this.ChangeThirdAutoRouteThreshold.Load = this.ChangeThirdAutoRouteThreshold.Load || loadSpan.ChangeThirdAutoRouteThreshold.Load;
			this.ChangeThirdAutoRouteWarningInterval.Load = this.ChangeThirdAutoRouteWarningInterval.Load || loadSpan.ChangeThirdAutoRouteWarningInterval.Load;
			this.ChangeFourthAutoRouteThreshold.Load = this.ChangeFourthAutoRouteThreshold.Load || loadSpan.ChangeFourthAutoRouteThreshold.Load;
			this.ChangeFourthAutoRouteWarningInterval.Load = this.ChangeFourthAutoRouteWarningInterval.Load || loadSpan.ChangeFourthAutoRouteWarningInterval.Load;
			// Closure, acknowledgment and the standalone flags through RouteMethod merge by the
			// same OR, one member per line.
			this.ClosureExceededThreshold.Load = this.ClosureExceededThreshold.Load || loadSpan.ClosureExceededThreshold.Load;
			this.ClosureWarningInterval.Load = this.ClosureWarningInterval.Load || loadSpan.ClosureWarningInterval.Load;
			this.AcknowledgmentExceededThreshold.Load = this.AcknowledgmentExceededThreshold.Load || loadSpan.AcknowledgmentExceededThreshold.Load;
			this.AcknowledgmentWarningInterval.Load = this.AcknowledgmentWarningInterval.Load || loadSpan.AcknowledgmentWarningInterval.Load;
			this.ApprovalRequired.Load = this.ApprovalRequired.Load || loadSpan.ApprovalRequired.Load;
			this.ChangeApprovalRequired.Load = this.ChangeApprovalRequired.Load || loadSpan.ChangeApprovalRequired.Load;
			this.PendingDeletion.Load = this.PendingDeletion.Load || loadSpan.PendingDeletion.Load;
			this.ScheduledImplementationDateWarningInterval.Load = this.ScheduledImplementationDateWarningInterval.Load || loadSpan.ScheduledImplementationDateWarningInterval.Load;
			this.ReviewDateWarningInterval.Load = this.ReviewDateWarningInterval.Load || loadSpan.ReviewDateWarningInterval.Load;
			this.DueDateWarningInterval.Load = this.DueDateWarningInterval.Load || loadSpan.DueDateWarningInterval.Load;
			this.DaysOpen.Load = this.DaysOpen.Load || loadSpan.DaysOpen.Load;
			this.EscalationType.Load = this.EscalationType.Load || loadSpan.EscalationType.Load;
			this.RouteMethod.Load = this.RouteMethod.Load || loadSpan.RouteMethod.Load;
			// Notification flags merge by the same OR. Merging several spans in any order yields
			// the same flags, because OR does not depend on order; only the states passed at the
			// end do.
			this.DesktopIncidentCreateWhoToNotify.Load = this.DesktopIncidentCreateWhoToNotify.Load || loadSpan.DesktopIncidentCreateWhoToNotify.Load;
			this.EudIncidentCreateWhoToNotify.Load = this.EudIncidentCreateWhoToNotify.Load || loadSpan.EudIncidentCreateWhoToNotify.Load;
			this.EmailIncidentCreateWhoToNotify.Load = this.EmailIncidentCreateWhoToNotify.Load || loadSpan.EmailIncidentCreateWhoToNotify.Load;
			this.IncidentRouteWhoToNotify.Load = this.IncidentRouteWhoToNotify.Load || loadSpan.IncidentRouteWhoToNotify.Load;
			this.CustomerHistoryAddWhoToNotify.Load = this.CustomerHistoryAddWhoToNotify.Load || loadSpan.CustomerHistoryAddWhoToNotify.Load;
			this.IncidentClosureWhoToNotify.Load = this.IncidentClosureWhoToNotify.Load || loadSpan.IncidentClosureWhoToNotify.Load;
			this.IncidentReopenWhoToNotify.Load = this.IncidentReopenWhoToNotify.Load || loadSpan.IncidentReopenWhoToNotify.Load;
			this.LowPriorityWhoToNotify.Load = this.LowPriorityWhoToNotify.Load || loadSpan.LowPriorityWhoToNotify.Load;
			this.LowPriorityWarningWhoToNotify.Load = this.LowPriorityWarningWhoToNotify.Load || loadSpan.LowPriorityWarningWhoToNotify.Load;
			this.MediumPriorityWhoToNotify.Load = this.MediumPriorityWhoToNotify.Load || loadSpan.MediumPriorityWhoToNotify.Load;
			this.MediumPriorityWarningWhoToNotify.Load = this.MediumPriorityWarningWhoToNotify.Load || loadSpan.MediumPriorityWarningWhoToNotify.Load;
			this.HighPriorityWhoToNotify.Load = this.HighPriorityWhoToNotify.Load || loadSpan.HighPriorityWhoToNotify.Load;
			this.HighPriorityWarningWhoToNotify.Load = this.HighPriorityWarningWhoToNotify.Load || loadSpan.HighPriorityWarningWhoToNotify.Load;
			this.EmergencyPriorityWhoToNotify.Load = this.EmergencyPriorityWhoToNotify.Load || loadSpan.EmergencyPriorityWhoToNotify.Load;
			this.EmergencyPriorityWarningWhoToNotify.Load = this.EmergencyPriorityWarningWhoToNotify.Load || loadSpan.EmergencyPriorityWarningWhoToNotify.Load;
			this.FirstAutoRouteWhoToNotify.Load = this.FirstAutoRouteWhoToNotify.Load || loadSpan.FirstAutoRouteWhoToNotify.Load;
			this.FirstAutoRouteWarningWhoToNotify.Load = this.FirstAutoRouteWarningWhoToNotify.Load || loadSpan.FirstAutoRouteWarningWhoToNotify.Load;
			this.SecondAutoRouteWhoToNotify.Load = this.SecondAutoRouteWhoToNotify.Load || loadSpan.SecondAutoRouteWhoToNotify.Load;
			this.SecondAutoRouteWarningWhoToNotify.Load = this.SecondAutoRouteWarningWhoToNotify.Load || loadSpan.SecondAutoRouteWarningWhoToNotify.Load;
			this.ThirdAutoRouteWhoToNotify.Load = this.ThirdAutoRouteWhoToNotify.Load || loadSpan.ThirdAutoRouteWhoToNotify.Load;
			this.ThirdAutoRouteWarningWhoToNotify.Load = this.ThirdAutoRouteWarningWhoToNotify.Load || loadSpan.ThirdAutoRouteWarningWhoToNotify.Load;
			this.FourthAutoRouteWhoToNotify.Load = this.FourthAutoRouteWhoToNotify.Load || loadSpan.FourthAutoRouteWhoToNotify.Load;
			this.FourthAutoRouteWarningWhoToNotify.Load = this.FourthAutoRouteWarningWhoToNotify.Load || loadSpan.FourthAutoRouteWarningWhoToNotify.Load;
			this.ChangeLowPriorityWhoToNotify.Load = this.ChangeLowPriorityWhoToNotify.Load || loadSpan.ChangeLowPriorityWhoToNotify.Load;
			this.ChangeLowPriorityWarningWhoToNotify.Load = this.ChangeLowPriorityWarningWhoToNotify.Load || loadSpan.ChangeLowPriorityWarningWhoToNotify.Load;
			this.ChangeMediumPriorityWhoToNotify.Load = this.ChangeMediumPriorityWhoToNotify.Load || loadSpan.ChangeMediumPriorityWhoToNotify.Load;
			this.ChangeMediumPriorityWarningWhoToNotify.Load = this.ChangeMediumPriorityWarningWhoToNotify.Load || loadSpan.ChangeMediumPriorityWarningWhoToNotify.Load;
			this.ChangeHighPriorityWhoToNotify.Load = this.ChangeHighPriorityWhoToNotify.Load || loadSpan.ChangeHighPriorityWhoToNotify.Load;
			this.ChangeHighPriorityWarningWhoToNotify.Load = this.ChangeHighPriorityWarningWhoToNotify.Load || loadSpan.ChangeHighPriorityWarningWhoToNotify.Load;
			this.ChangeEmergencyPriorityWhoToNotify.Load = this.ChangeEmergencyPriorityWhoToNotify.Load || loadSpan.ChangeEmergencyPriorityWhoToNotify.Load;
			this.ChangeEmergencyPriorityWarningWhoToNotify.Load = this.ChangeEmergencyPriorityWarningWhoToNotify.Load || loadSpan.ChangeEmergencyPriorityWarningWhoToNotify.Load;
			this.ChangeFirstAutoRouteWhoToNotify.Load = this.ChangeFirstAutoRouteWhoToNotify.Load || loadSpan.ChangeFirstAutoRouteWhoToNotify.Load;
			this.ChangeFirstAutoRouteWarningWhoToNotify.Load = this.ChangeFirstAutoRouteWarningWhoToNotify.Load || loadSpan.ChangeFirstAutoRouteWarningWhoToNotify.Load;
			// The doubly prefixed flag merges with its own counterpart on the argument, kept apart
			// from ChangeFirstAutoRouteWarningWhoToNotify on the line above.
			this.ChangeChangeFirstAutoRouteWarningWhoToNotify.Load = this.ChangeChangeFirstAutoRouteWarningWhoToNotify.Load || loadSpan.ChangeChangeFirstAutoRouteWarningWhoToNotify.Load;
			this.ChangeSecondAutoRouteWhoToNotify.Load = this.ChangeSecondAutoRouteWhoToNotify.Load || loadSpan.ChangeSecondAutoRouteWhoToNotify.Load;
			this.ChangeSecondAutoRouteWarningWhoToNotify.Load = this.ChangeSecondAutoRouteWarningWhoToNotify.Load || loadSpan.ChangeSecondAutoRouteWarningWhoToNotify.Load;
			this.ChangeThirdAutoRouteWhoToNotify.Load = this.ChangeThirdAutoRouteWhoToNotify.Load || loadSpan.ChangeThirdAutoRouteWhoToNotify.Load;
			this.ChangeThirdAutoRouteWarningWhoToNotify.Load = this.ChangeThirdAutoRouteWarningWhoToNotify.Load || loadSpan.ChangeThirdAutoRouteWarningWhoToNotify.Load;
			this.ChangeFourthAutoRouteWhoToNotify.Load = this.ChangeFourthAutoRouteWhoToNotify.Load || loadSpan.ChangeFourthAutoRouteWhoToNotify.Load;
			this.ChangeFourthAutoRouteWarningWhoToNotify.Load = this.ChangeFourthAutoRouteWarningWhoToNotify.Load || loadSpan.ChangeFourthAutoRouteWarningWhoToNotify.Load;
			this.ClosureExceededWhoToNotify.Load = this.ClosureExceededWhoToNotify.Load || loadSpan.ClosureExceededWhoToNotify.Load;
			this.ClosureWarningWhoToNotify.Load = this.ClosureWarningWhoToNotify.Load || loadSpan.ClosureWarningWhoToNotify.Load;
			this.AcknowledgmentWhoToNotify.Load = this.AcknowledgmentWhoToNotify.Load || loadSpan.AcknowledgmentWhoToNotify.Load;
			this.AcknowledgmentExceededWhoToNotify.Load = this.AcknowledgmentExceededWhoToNotify.Load || loadSpan.AcknowledgmentExceededWhoToNotify.Load;
			this.AcknowledgmentWarningWhoToNotify.Load = this.AcknowledgmentWarningWhoToNotify.Load || loadSpan.AcknowledgmentWarningWhoToNotify.Load;
			this.ConvertedWhoToNotify.Load = this.ConvertedWhoToNotify.Load || loadSpan.ConvertedWhoToNotify.Load;
			this.ConvertedWarningWhoToNotify.Load = this.ConvertedWarningWhoToNotify.Load || loadSpan.ConvertedWarningWhoToNotify.Load;
			this.PendingAssignmentWhoToNotify.Load = this.PendingAssignmentWhoToNotify.Load || loadSpan.PendingAssignmentWhoToNotify.Load;
			// Approval-entity flags merge like ordinary columns. The cycles they sit beside are
			// merged as spans further down.
			this.ApprovalEntityToCheckFirst.Load = this.ApprovalEntityToCheckFirst.Load || loadSpan.ApprovalEntityToCheckFirst.Load;
			this.ApprovalEntityToCheckSecond.Load = this.ApprovalEntityToCheckSecond.Load || loadSpan.ApprovalEntityToCheckSecond.Load;
			this.ApprovalEntityToCheckThird.Load = this.ApprovalEntityToCheckThird.Load || loadSpan.ApprovalEntityToCheckThird.Load;
			this.ChangeApprovalEntityToCheckFirst.Load = this.ChangeApprovalEntityToCheckFirst.Load || loadSpan.ChangeApprovalEntityToCheckFirst.Load;
			this.ChangeApprovalEntityToCheckSecond.Load = this.ChangeApprovalEntityToCheckSecond.Load || loadSpan.ChangeApprovalEntityToCheckSecond.Load;
			this.ChangeApprovalEntityToCheckThird.Load = this.ChangeApprovalEntityToCheckThird.Load || loadSpan.ChangeApprovalEntityToCheckThird.Load;
			this.ChangeCreationWhoToNotify.Load = this.ChangeCreationWhoToNotify.Load || loadSpan.ChangeCreationWhoToNotify.Load;
			this.ChangeCustomerCreationWhoToNotify.Load = this.ChangeCustomerCreationWhoToNotify.Load || loadSpan.ChangeCustomerCreationWhoToNotify.Load;
			this.ChangeClosedWhoToNotify.Load = this.ChangeClosedWhoToNotify.Load || loadSpan.ChangeClosedWhoToNotify.Load;
			this.ChangeWorkHistoryAddWhoToNotify.Load = this.ChangeWorkHistoryAddWhoToNotify.Load || loadSpan.ChangeWorkHistoryAddWhoToNotify.Load;
			this.ChangeCustomerWorkHistoryAddWhoToNotify.Load = this.ChangeCustomerWorkHistoryAddWhoToNotify.Load || loadSpan.ChangeCustomerWorkHistoryAddWhoToNotify.Load;
			this.ChangeReassignmentWhoToNotify.Load = this.ChangeReassignmentWhoToNotify.Load || loadSpan.ChangeReassignmentWhoToNotify.Load;
			this.ScheduledImplementationWarningWhoToNotify.Load = this.ScheduledImplementationWarningWhoToNotify.Load || loadSpan.ScheduledImplementationWarningWhoToNotify.Load;
			this.ScheduledImplementationWhoToNotify.Load = this.ScheduledImplementationWhoToNotify.Load || loadSpan.ScheduledImplementationWhoToNotify.Load;
			this.ReviewWarningWhoToNotify.Load = this.ReviewWarningWhoToNotify.Load || loadSpan.ReviewWarningWhoToNotify.Load;
			this.ReviewWhoToNotify.Load = this.ReviewWhoToNotify.Load || loadSpan.ReviewWhoToNotify.Load;
			this.DueWarningWhoToNotify.Load = this.DueWarningWhoToNotify.Load || loadSpan.DueWarningWhoToNotify.Load;
			this.DueWhoToNotify.Load = this.DueWhoToNotify.Load || loadSpan.DueWhoToNotify.Load;
			this.ResultsRecordedWhoToNotify.Load = this.ResultsRecordedWhoToNotify.Load || loadSpan.ResultsRecordedWhoToNotify.Load;
			this.ChangeConvertedWhoToNotify.Load = this.ChangeConvertedWhoToNotify.Load || loadSpan.ChangeConvertedWhoToNotify.Load;
			this.ChangeConvertedWarningWhoToNotify.Load = this.ChangeConvertedWarningWhoToNotify.Load || loadSpan.ChangeConvertedWarningWhoToNotify.Load;
			// Last column flag. After this line no column of this span is less selected than the
			// same column of the argument.
			this.ChangePendingAssignmentWhoToNotify.Load = this.ChangePendingAssignmentWhoToNotify.Load || loadSpan.ChangePendingAssignmentWhoToNotify.Load;



			// A child is merged only when the argument's child has Load set; an unselected child
			// on the argument contributes nothing here, even if some of its inner columns are
			// selected. Reading ApprovalCycleToRunFirst on this span creates the target child
			// first when needed.
			if (loadSpan.ApprovalCycleToRunFirst.Load)
			{
				// Delegates to ApprovalCycleLoadSpan.Merge, so that class decides how the child's
				// columns combine.
				ApprovalCycleToRunFirst.Merge(loadSpan.ApprovalCycleToRunFirst);
			}
			// The entity-check default child follows the same Load test, independently of the
			// other children.
			if (loadSpan.ApprovalCycleEntityCheckDefault.Load)
			{
				ApprovalCycleEntityCheckDefault.Merge(loadSpan.
				                                      ApprovalCycleEntityCheckDefault);
			}
			// The run-last child merges only when the argument's run-last child is selected.
			if (loadSpan.ApprovalCycleToRunLast.Load)
			{
				ApprovalCycleToRunLast.Merge(loadSpan.ApprovalCycleToRunLast);
			}
			// Change-prefixed children merge only with the argument's change-prefixed children.
			if (loadSpan.ChangeApprovalCycleToRunFirst.Load)
			{
				ChangeApprovalCycleToRunFirst.Merge(
					loadSpan.ChangeApprovalCycleToRunFirst);
			}
			// The change entity-check default child, same rule.
			if (loadSpan.ChangeApprovalCycleEntityCheckDefault.Load)
			{
				ChangeApprovalCycleEntityCheckDefault.Merge(
					loadSpan.ChangeApprovalCycleEntityCheckDefault);
			}
			// Last child merge. The state pass below runs for all six children whether or not they
			// were merged here.
			if (loadSpan.ChangeApprovalCycleToRunLast.Load)
			{
				ChangeApprovalCycleToRunLast.Merge(loadSpan.
				                                   ChangeApprovalCycleToRunLast);
			}


			// States are applied after all flags and children are merged, and without condition.
			// Each property receives the argument's State through SetState, whatever its own State
			// or Load is. When several spans are merged in turn, the last argument's states are
			// the last ones handed to SetState.
			this.Name.SetState(loadSpan.Name.State);
			this.IsDefault.SetState(loadSpan.IsDefault.State);
			this.SundayStartTime.SetState(loadSpan.SundayStartTime.State);
			this.SundayEndTime.SetState(loadSpan.SundayEndTime.State);
			this.MondayStartTime.SetState(loadSpan.MondayStartTime.State);
			this.MondayEndTime.SetState(loadSpan.MondayEndTime.State);
			this.TuesdayStartTime.SetState(loadSpan.TuesdayStartTime.State);
			this.TuesdayEndTime.SetState(loadSpan.TuesdayEndTime.State);
			this.WednesdayStartTime.SetState(loadSpan.WednesdayStartTime.State);
			this.WednesdayEndTime.SetState(loadSpan.WednesdayEndTime.State);
			this.ThursdayStartTime.SetState(loadSpan.ThursdayStartTime.State);
			this.ThursdayEndTime.SetState(loadSpan.ThursdayEndTime.State);
			this.FridayStartTime.SetState(loadSpan.FridayStartTime.State);
			this.FridayEndTime.SetState(loadSpan.FridayEndTime.State);
			this.SaturdayStartTime.SetState(loadSpan.SaturdayStartTime.State);
			this.SaturdayEndTime.SetState(loadSpan.SaturdayEndTime.State);
			// Column states are handed over one property at a time in field order. What SetState
			// keeps from the value is decided in LoadSpanProperty.
			this.IncludeResolutionInClosureNotification.SetState(loadSpan.IncludeResolutionInClosureNotification.State);
			this.LowPriorityThreshold.SetState(loadSpan.LowPriorityThreshold.State);
			this.LowPriorityWarningInterval.SetState(loadSpan.LowPriorityWarningInterval.State);
			this.MediumPriorityThreshold.SetState(loadSpan.MediumPriorityThreshold.State);
			this.MediumPriorityWarningInterval.SetState(loadSpan.MediumPriorityWarningInterval.State);
			this.HighPriorityThreshold.SetState(loadSpan.HighPriorityThreshold.State);
			this.HighPriorityWarningInterval.SetState(loadSpan.HighPriorityWarningInterval.State);
			this.EmergencyPriorityThreshold.SetState(loadSpan.EmergencyPriorityThreshold.State);
			this.EmergencyPriorityWarningInterval.SetState(loadSpan.EmergencyPriorityWarningInterval.State);
			this.EmergencyPriorityMaxEscalaions.SetState(loadSpan.EmergencyPriorityMaxEscalaions.State);
			this.FirstAutoRouteThreshold.SetState(loadSpan.FirstAutoRouteThreshold.State);
			this.FirstAutoRouteWarningInterval.SetState(loadSpan.FirstAutoRouteWarningInterval.State);
			this.SecondAutoRouteThreshold.SetState(loadSpan.SecondAutoRouteThreshold.State);
			this.SecondAutoRouteWarningInterval.SetState(loadSpan.SecondAutoRouteWarningInterval.State);
			this.ThirdAutoRouteThreshold.SetState(loadSpan.ThirdAutoRouteThreshold.State);
			this.ThirdAutoRouteWarningInterval.SetState(loadSpan.ThirdAutoRouteWarningInterval.State);
			this.FourthAutoRouteThreshold.SetState(loadSpan.FourthAutoRouteThreshold.State);
			this.FourthAutoRouteWarningInterval.SetState(loadSpan.FourthAutoRouteWarningInterval.State);
			this.ChangeLowPriorityThreshold.SetState(loadSpan.ChangeLowPriorityThreshold.State);
			this.ChangeLowPriorityWarningInterval.SetState(loadSpan.ChangeLowPriorityWarningInterval.State);
			this.ChangeMediumPriorityThreshold.SetState(loadSpan.ChangeMediumPriorityThreshold.State);
			this.ChangeMediumPriorityWarningInterval.SetState(loadSpan.ChangeMediumPriorityWarningInterval.State);
			this.ChangeHighPriorityThreshold.SetState(loadSpan.ChangeHighPriorityThreshold.State);
			this.ChangeHighPriorityWarningInterval.SetState(loadSpan.ChangeHighPriorityWarningInterval.State);
			this.ChangeEmergencyPriorityThreshold.SetState(loadSpan.ChangeEmergencyPriorityThreshold.State);
			this.ChangeEmergencyPriorityWarningInterval.SetState(loadSpan.ChangeEmergencyPriorityWarningInterval.State);
			this.ChangeEmergencyPriorityMaxEscalaions.SetState(loadSpan.ChangeEmergencyPriorityMaxEscalaions.State);
			this.ChangeFirstAutoRouteThreshold.SetState(loadSpan.ChangeFirstAutoRouteThreshold.State);
			this.ChangeFirstAutoRouteWarningInterval.SetState(loadSpan.ChangeFirstAutoRouteWarningInterval.State);
			this.ChangeSecondAutoRouteThreshold.SetState(loadSpan.ChangeSecondAutoRouteThreshold.State);
			this.ChangeSecondAutoRouteWarningInterval.SetState(loadSpan.ChangeSecondAutoRouteWarningInterval.State);
			this.ChangeThirdAutoRouteThreshold.SetState(loadSpan.ChangeThirdAutoRouteThreshold.State);
			this.ChangeThirdAutoRouteWarningInterval.SetState(loadSpan.ChangeThirdAutoRouteWarningInterval.State);
			this.ChangeFourthAutoRouteThreshold.SetState(loadSpan.ChangeFourthAutoRouteThreshold.State);
			this.ChangeFourthAutoRouteWarningInterval.SetState(loadSpan.ChangeFourthAutoRouteWarningInterval.State);
			this.ClosureExceededThreshold.SetState(loadSpan.ClosureExceededThreshold.State);
			this.ClosureWarningInterval.SetState(loadSpan.ClosureWarningInterval.State);
			this.AcknowledgmentExceededThreshold.SetState(loadSpan.AcknowledgmentExceededThreshold.State);
			this.AcknowledgmentWarningInterval.SetState(loadSpan.AcknowledgmentWarningInterval.State);
			this.ApprovalRequired.SetState(loadSpan.ApprovalRequired.State);
			this.ChangeApprovalRequired.SetState(loadSpan.ChangeApprovalRequired.State);
			this.PendingDeletion.SetState(loadSpan.PendingDeletion.State);
			this.ScheduledImplementationDateWarningInterval.SetState(loadSpan.ScheduledImplementationDateWarningInterval.State);
			this.ReviewDateWarningInterval.SetState(loadSpan.ReviewDateWarningInterval.State);
			this.DueDateWarningInterval.SetState(loadSpan.DueDateWarningInterval.State);
			this.DaysOpen.SetState(loadSpan.DaysOpen.State);
			this.EscalationType.SetState(loadSpan.EscalationType.State);
			this.RouteMethod.SetState(loadSpan.RouteMethod.State);
			// Notification flags receive the argument's states the same way as the threshold and
			// interval columns above.
			this.DesktopIncidentCreateWhoToNotify.SetState(loadSpan.DesktopIncidentCreateWhoToNotify.State);
			this.EudIncidentCreateWhoToNotify.SetState(loadSpan.EudIncidentCreateWhoToNotify.State);
			this.EmailIncidentCreateWhoToNotify.SetState(loadSpan.EmailIncidentCreateWhoToNotify.State);
			this.IncidentRouteWhoToNotify.SetState(loadSpan.IncidentRouteWhoToNotify.State);
			this.CustomerHistoryAddWhoToNotify.SetState(loadSpan.CustomerHistoryAddWhoToNotify.State);
			this.IncidentClosureWhoToNotify.SetState(loadSpan.IncidentClosureWhoToNotify.State);
			this.IncidentReopenWhoToNotify.SetState(loadSpan.IncidentReopenWhoToNotify.State);
			this.LowPriorityWhoToNotify.SetState(loadSpan.LowPriorityWhoToNotify.State);
			this.LowPriorityWarningWhoToNotify.SetState(loadSpan.LowPriorityWarningWhoToNotify.State);
			this.MediumPriorityWhoToNotify.SetState(loadSpan.MediumPriorityWhoToNotify.State);
			this.MediumPriorityWarningWhoToNotify.SetState(loadSpan.MediumPriorityWarningWhoToNotify.State);
			this.HighPriorityWhoToNotify.SetState(loadSpan.HighPriorityWhoToNotify.State);
			this.HighPriorityWarningWhoToNotify.SetState(loadSpan.HighPriorityWarningWhoToNotify.State);
			this.EmergencyPriorityWhoToNotify.SetState(loadSpan.EmergencyPriorityWhoToNotify.State);
			this.EmergencyPriorityWarningWhoToNotify.SetState(loadSpan.EmergencyPriorityWarningWhoToNotify.State);
			this.FirstAutoRouteWhoToNotify.SetState(loadSpan.FirstAutoRouteWhoToNotify.State);
			this.FirstAutoRouteWarningWhoToNotify.SetState(loadSpan.FirstAutoRouteWarningWhoToNotify.State);
			this.SecondAutoRouteWhoToNotify.SetState(loadSpan.SecondAutoRouteWhoToNotify.State);
			this.SecondAutoRouteWarningWhoToNotify.SetState(loadSpan.SecondAutoRouteWarningWhoToNotify.State);
			this.ThirdAutoRouteWhoToNotify.SetState(loadSpan.ThirdAutoRouteWhoToNotify.State);
			this.ThirdAutoRouteWarningWhoToNotify.SetState(loadSpan.ThirdAutoRouteWarningWhoToNotify.State);
			this.FourthAutoRouteWhoToNotify.SetState(loadSpan.FourthAutoRouteWhoToNotify.State);
			this.FourthAutoRouteWarningWhoToNotify.SetState(loadSpan.FourthAutoRouteWarningWhoToNotify.State);
			this.ChangeLowPriorityWhoToNotify.SetState(loadSpan.ChangeLowPriorityWhoToNotify.State);
			this.ChangeLowPriorityWarningWhoToNotify.SetState(loadSpan.ChangeLowPriorityWarningWhoToNotify.State);
			this.ChangeMediumPriorityWhoToNotify.SetState(loadSpan.ChangeMediumPriorityWhoToNotify.State);
			this.ChangeMediumPriorityWarningWhoToNotify.SetState(loadSpan.ChangeMediumPriorityWarningWhoToNotify.State);
			this.ChangeHighPriorityWhoToNotify.SetState(loadSpan.ChangeHighPriorityWhoToNotify.State);
			this.ChangeHighPriorityWarningWhoToNotify.SetState(loadSpan.ChangeHighPriorityWarningWhoToNotify.State);
			this.ChangeEmergencyPriorityWhoToNotify.SetState(loadSpan.ChangeEmergencyPriorityWhoToNotify.State);
			this.ChangeEmergencyPriorityWarningWhoToNotify.SetState(loadSpan.ChangeEmergencyPriorityWarningWhoToNotify.State);
			this.ChangeFirstAutoRouteWhoToNotify.SetState(loadSpan.ChangeFirstAutoRouteWhoToNotify.State);
			this.ChangeFirstAutoRouteWarningWhoToNotify.SetState(loadSpan.ChangeFirstAutoRouteWarningWhoToNotify.State);
			// The doubly prefixed flag takes its state from the same-named property on the
			// argument.
			this.ChangeChangeFirstAutoRouteWarningWhoToNotify.SetState(loadSpan.ChangeChangeFirstAutoRouteWarningWhoToNotify.State);
			this.ChangeSecondAutoRouteWhoToNotify.SetState(loadSpan.ChangeSecondAutoRouteWhoToNotify.State);
			this.ChangeSecondAutoRouteWarningWhoToNotify.SetState(loadSpan.ChangeSecondAutoRouteWarningWhoToNotify.State);
			this.ChangeThirdAutoRouteWhoToNotify.SetState(loadSpan.ChangeThirdAutoRouteWhoToNotify.State);
			this.ChangeThirdAutoRouteWarningWhoToNotify.SetState(loadSpan.ChangeThirdAutoRouteWarningWhoToNotify.State);
			this.ChangeFourthAutoRouteWhoToNotify.SetState(loadSpan.ChangeFourthAutoRouteWhoToNotify.State);
			this.ChangeFourthAutoRouteWarningWhoToNotify.SetState(loadSpan.ChangeFourthAutoRouteWarningWhoToNotify.State);
			this.ClosureExceededWhoToNotify.SetState(loadSpan.ClosureExceededWhoToNotify.State);
			this.ClosureWarningWhoToNotify.SetState(loadSpan.ClosureWarningWhoToNotify.State);
			this.AcknowledgmentWhoToNotify.SetState(loadSpan.AcknowledgmentWhoToNotify.State);
			this.AcknowledgmentExceededWhoToNotify.SetState(loadSpan.AcknowledgmentExceededWhoToNotify.State);
			this.AcknowledgmentWarningWhoToNotify.SetState(loadSpan.AcknowledgmentWarningWhoToNotify.State);
			this.ConvertedWhoToNotify.SetState(loadSpan.ConvertedWhoToNotify.State);
			this.ConvertedWarningWhoToNotify.SetState(loadSpan.ConvertedWarningWhoToNotify.State);
			this.PendingAssignmentWhoToNotify.SetState(loadSpan.PendingAssignmentWhoToNotify.State);
			this.ApprovalEntityToCheckFirst.SetState(loadSpan.ApprovalEntityToCheckFirst.State);
			this.ApprovalEntityToCheckSecond.SetState(loadSpan.ApprovalEntityToCheckSecond.State);
			this.ApprovalEntityToCheckThird.SetState(loadSpan.ApprovalEntityToCheckThird.State);
			this.ChangeApprovalEntityToCheckFirst.SetState(loadSpan.ChangeApprovalEntityToCheckFirst.State);
			this.ChangeApprovalEntityToCheckSecond.SetState(loadSpan.ChangeApprovalEntityToCheckSecond.State);
			this.ChangeApprovalEntityToCheckThird.SetState(loadSpan.ChangeApprovalEntityToCheckThird.State);
			this.ChangeCreationWhoToNotify.SetState(loadSpan.ChangeCreationWhoToNotify.State);
			this.ChangeCustomerCreationWhoToNotify.SetState(loadSpan.ChangeCustomerCreationWhoToNotify.State);
			this.ChangeClosedWhoToNotify.SetState(loadSpan.ChangeClosedWhoToNotify.State);
			this.ChangeWorkHistoryAddWhoToNotify.SetState(loadSpan.ChangeWorkHistoryAddWhoToNotify.State);
			this.ChangeCustomerWorkHistoryAddWhoToNotify.SetState(loadSpan.ChangeCustomerWorkHistoryAddWhoToNotify.State);
			this.ChangeReassignmentWhoToNotify.SetState(loadSpan.ChangeReassignmentWhoToNotify.State);
			this.ScheduledImplementationWarningWhoToNotify.SetState(loadSpan.ScheduledImplementationWarningWhoToNotify.State);
			this.ScheduledImplementationWhoToNotify.SetState(loadSpan.ScheduledImplementationWhoToNotify.State);
			this.ReviewWarningWhoToNotify.SetState(loadSpan.ReviewWarningWhoToNotify.State);
			this.ReviewWhoToNotify.SetState(loadSpan.ReviewWhoToNotify.State);
			this.DueWarningWhoToNotify.SetState(loadSpan.DueWarningWhoToNotify.State);
			this.DueWhoToNotify.SetState(loadSpan.DueWhoToNotify.State);
			this.ResultsRecordedWhoToNotify.SetState(loadSpan.ResultsRecordedWhoToNotify.State);
			this.ChangeConvertedWhoToNotify.SetState(loadSpan.ChangeConvertedWhoToNotify.State);
			this.ChangeConvertedWarningWhoToNotify.SetState(loadSpan.ChangeConvertedWarningWhoToNotify.State);
			this.ChangePendingAssignmentWhoToNotify.SetState(loadSpan.ChangePendingAssignmentWhoToNotify.State);
			// Children receive the argument's child State even when that child was not merged
			// above because its Load was false. Reading both sides here also creates either child
			// if it was still null.
			ApprovalCycleToRunFirst.SetState(loadSpan.ApprovalCycleToRunFirst.State);
			ApprovalCycleEntityCheckDefault.SetState(loadSpan.ApprovalCycleEntityCheckDefault.State);
			ApprovalCycleToRunLast.SetState(loadSpan.ApprovalCycleToRunLast.State);
			ChangeApprovalCycleToRunFirst.SetState(loadSpan.ChangeApprovalCycleToRunFirst.State);
			ChangeApprovalCycleEntityCheckDefault.SetState(loadSpan.ChangeApprovalCycleEntityCheckDefault.State);
			// Last step. After it, every member of this span has been given a State taken from the
			// argument.
			ChangeApprovalCycleToRunLast.SetState(loadSpan.ChangeApprovalCycleToRunLast.State);
		}


		/// <summary>
		/// Switches on the Load flag of every column and of all six approval-cycle children. It
		/// does not call the base implementation, set this span's own Load, or call
		/// LoadAllProperties on the children. The children are therefore selected, but their inner
		/// columns keep whatever flags they had.
		/// </summary>
		public override void LoadAllProperties()
		{
			// Each assignment goes through the lazy getter, so afterwards every column property
			// exists and is on. LoadProperties then returns true, and by Merge's OR rule, merging
			// this span into another turns every column flag on there as well.
			Name.Load = true;
			IsDefault.Load = true;
			SundayStartTime.Load = true;
			SundayEndTime.Load = true;
			MondayStartTime.Load = true;
			MondayEndTime.Load = true;
			TuesdayStartTime.Load = true;
			TuesdayEndTime.Load = true;
			WednesdayStartTime.Load = true;
			WednesdayEndTime.Load = true;
			ThursdayStartTime.Load = true;
			ThursdayEndTime.Load = true;
			FridayStartTime.Load = true;
			FridayEndTime.Load = true;
			SaturdayStartTime.Load = true;
			SaturdayEndTime.Load = true;
			// The one flag between the day pairs and the priority blocks is set like the rest, so
			// the full list is covered with no gaps.
			IncludeResolutionInClosureNotification.Load = true;
			LowPriorityThreshold.Load = true;
			LowPriorityWarningInterval.Load = true;
			MediumPriorityThreshold.Load = true;
			MediumPriorityWarningInterval.Load = true;
			HighPriorityThreshold.Load = true;
			HighPriorityWarningInterval.Load = true;
			EmergencyPriorityThreshold.Load = true;
			EmergencyPriorityWarningInterval.Load = true;
			EmergencyPriorityMaxEscalaions.Load = true;
			FirstAutoRouteThreshold.Load = true;
			FirstAutoRouteWarningInterval.Load = true;
			SecondAutoRouteThreshold.Load = true;
			SecondAutoRouteWarningInterval.Load = true;
			ThirdAutoRouteThreshold.Load = true;
			ThirdAutoRouteWarningInterval.Load = true;
			FourthAutoRouteThreshold.Load = true;
			FourthAutoRouteWarningInterval.Load = true;
			// The change-prefixed block is set explicitly. Nothing in the plain block above
			// implies it.
			ChangeLowPriorityThreshold.Load = true;
			ChangeLowPriorityWarningInterval.Load = true;
			ChangeMediumPriorityThreshold.Load = true;
			ChangeMediumPriorityWarningInterval.Load = true;
			ChangeHighPriorityThreshold.Load = true;
			ChangeHighPriorityWarningInterval.Load = true;
			ChangeEmergencyPriorityThreshold.Load = true;
			ChangeEmergencyPriorityWarningInterval.Load = true;
			ChangeEmergencyPriorityMaxEscalaions.Load = true;
			ChangeFirstAutoRouteThreshold.Load = true;
			ChangeFirstAutoRouteWarningInterval.Load = true;
			ChangeSecondAutoRouteThreshold.Load = true;
			ChangeSecondAutoRouteWarningInterval.Load = true;
			ChangeThirdAutoRouteThreshold.Load = true;
			ChangeThirdAutoRouteWarningInterval.Load = true;
			ChangeFourthAutoRouteThreshold.Load = true;
			ChangeFourthAutoRouteWarningInterval.Load = true;
			ClosureExceededThreshold.Load = true;
			ClosureWarningInterval.Load = true;
			AcknowledgmentExceededThreshold.Load = true;
			AcknowledgmentWarningInterval.Load = true;
			ApprovalRequired.Load = true;
			ChangeApprovalRequired.Load = true;
			PendingDeletion.Load = true;
			ScheduledImplementationDateWarningInterval.Load = true;
			ReviewDateWarningInterval.Load = true;
			DueDateWarningInterval.Load = true;
			DaysOpen.Load = true;
			EscalationType.Load = true;
			RouteMethod.Load = true;
			// Notification flags are all switched on, including the Eud and customer-related ones,
			// which carry no special case here.
			DesktopIncidentCreateWhoToNotify.Load = true;
			EudIncidentCreateWhoToNotify.Load = true;
			EmailIncidentCreateWhoToNotify.Load = true;
			IncidentRouteWhoToNotify.Load = true;
			CustomerHistoryAddWhoToNotify.Load = true;
			IncidentClosureWhoToNotify.Load = true;
			IncidentReopenWhoToNotify.Load = true;
			LowPriorityWhoToNotify.Load = true;
			LowPriorityWarningWhoToNotify.Load = true;
			MediumPriorityWhoToNotify.Load = true;
			MediumPriorityWarningWhoToNotify.Load = true;
			HighPriorityWhoToNotify.Load = true;
			HighPriorityWarningWhoToNotify.Load = true;
			EmergencyPriorityWhoToNotify.Load = true;
			EmergencyPriorityWarningWhoToNotify.Load = true;
			FirstAutoRouteWhoToNotify.Load = true;
			FirstAutoRouteWarningWhoToNotify.Load = true;
			SecondAutoRouteWhoToNotify.Load = true;
			SecondAutoRouteWarningWhoToNotify.Load = true;
			ThirdAutoRouteWhoToNotify.Load = true;
			ThirdAutoRouteWarningWhoToNotify.Load = true;
			FourthAutoRouteWhoToNotify.Load = true;
			FourthAutoRouteWarningWhoToNotify.Load = true;
			ChangeLowPriorityWhoToNotify.Load = true;
			ChangeLowPriorityWarningWhoToNotify.Load = true;
			ChangeMediumPriorityWhoToNotify.Load = true;
			ChangeMediumPriorityWarningWhoToNotify.Load = true;
			ChangeHighPriorityWhoToNotify.Load = true;
			ChangeHighPriorityWarningWhoToNotify.Load = true;
			ChangeEmergencyPriorityWhoToNotify.Load = true;
			ChangeEmergencyPriorityWarningWhoToNotify.Load = true;
			ChangeFirstAutoRouteWhoToNotify.Load = true;
			ChangeFirstAutoRouteWarningWhoToNotify.Load = true;
			// The doubly prefixed flag is set separately from
			// ChangeFirstAutoRouteWarningWhoToNotify on the line above.
			ChangeChangeFirstAutoRouteWarningWhoToNotify.Load = true;
			ChangeSecondAutoRouteWhoToNotify.Load = true;
			ChangeSecondAutoRouteWarningWhoToNotify.Load = true;
			ChangeThirdAutoRouteWhoToNotify.Load = true;
			ChangeThirdAutoRouteWarningWhoToNotify.Load = true;
			ChangeFourthAutoRouteWhoToNotify.Load = true;
			ChangeFourthAutoRouteWarningWhoToNotify.Load = true;
			ClosureExceededWhoToNotify.Load = true;
			ClosureWarningWhoToNotify.Load = true;
			AcknowledgmentWhoToNotify.Load = true;
			AcknowledgmentExceededWhoToNotify.Load = true;
			AcknowledgmentWarningWhoToNotify.Load = true;
			ConvertedWhoToNotify.Load = true;
			ConvertedWarningWhoToNotify.Load = true;
			PendingAssignmentWhoToNotify.Load = true;
			// Approval-entity flags are switched on as ordinary columns. The cycle spans are
			// handled at the end.
			ApprovalEntityToCheckFirst.Load = true;
			ApprovalEntityToCheckSecond.Load = true;
			ApprovalEntityToCheckThird.Load = true;
			ChangeApprovalEntityToCheckFirst.Load = true;
			ChangeApprovalEntityToCheckSecond.Load = true;
			ChangeApprovalEntityToCheckThird.Load = true;
			ChangeCreationWhoToNotify.Load = true;
			ChangeCustomerCreationWhoToNotify.Load = true;
			ChangeClosedWhoToNotify.Load = true;
			ChangeWorkHistoryAddWhoToNotify.Load = true;
			ChangeCustomerWorkHistoryAddWhoToNotify.Load = true;
			ChangeReassignmentWhoToNotify.Load = true;
			ScheduledImplementationWarningWhoToNotify.Load = true;
			ScheduledImplementationWhoToNotify.Load = true;
			ReviewWarningWhoToNotify.Load = true;
			ReviewWhoToNotify.Load = true;
			DueWarningWhoToNotify.Load = true;
			DueWhoToNotify.Load = true;
			ResultsRecordedWhoToNotify.Load = true;
			ChangeConvertedWhoToNotify.Load = true;
			ChangeConvertedWarningWhoToNotify.Load = true;
			ChangePendingAssignmentWhoToNotify.Load = true;
			// Children are selected through their Load flag only. Since LoadProperties reads just
			// that flag for each child, these six lines alone would make it return true.
			ApprovalCycleToRunFirst.Load = true;
			ApprovalCycleEntityCheckDefault.Load = true;
			ApprovalCycleToRunLast.Load = true;
			ChangeApprovalCycleToRunFirst.Load = true;
			ChangeApprovalCycleEntityCheckDefault.Load = true;
			// Last child. This method changes only Load flags; states are set only through
			// SetState, as in Merge.
			ChangeApprovalCycleToRunLast.Load = true;
		}

	}
}

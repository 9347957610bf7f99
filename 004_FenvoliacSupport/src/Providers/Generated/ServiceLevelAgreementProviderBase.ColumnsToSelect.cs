/*
 * Builds the column list of a SELECT on the service level agreement table from a
 * ServiceLevelAgreementLoadSpan. The only method always emits the ID column first. It then checks
 * the span's members in a fixed order and appends one bracketed column for each member whose Load
 * flag is set and whose State is not Dirty. The span is only read, never changed, and nothing is
 * kept between calls, so one span can be passed again and yields the same text. The result holds
 * only the comma-separated list: no SELECT keyword, no FROM clause and no trailing comma.
 */
using System.Text;
using System.Data.SqlClient;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{	
	#region ServiceLevelAgreementProviderBase Class
	
	/// <summary>
	/// This class is the base class for any <see cref="ServiceLevelAgreementProvider"/> implementation. It exists 
	/// to aggregate repeating logic and to enforce functional constraints on the
	/// Provider classes.
	/// </summary>	
	internal abstract partial class ServiceLevelAgreementProviderBase : ProviderBase
	{
	
		#region Reader Oriented Methods
	
		/// <summary>
		/// This method builds the SELECT list of columns based on specifications provided in the
		/// LoadSpan parameter.
		/// </summary>
		/// <param name="loadSpan">A LoadSpan object that defines the eager loading behavior of entity objects.</param>
		/// <returns>A string containing the SELECT list of columns, which is ready for statement parameter substitution.</returns>
		protected string GetColumnsToSelect(ServiceLevelAgreementLoadSpan loadSpan)
		{
			// Every column in the output is qualified with this prefix, as in SLA.ID or
			// SLA.[SLA_NAME]. A statement that embeds the list must expose the table under the
			// name SLA, or SQL Server cannot resolve any of the references. Changing this value
			// changes the qualifier on all columns at once, because each append below formats it
			// in through the {0} slot.
			const string tableName = "SLA";
			// The list is grown piece by piece because up to 141 fragments can be appended: the
			// fixed ID column plus the 140 conditional blocks that follow, each five lines long.
			// Appending to one builder and converting once at the end avoids making a new string
			// at each step. A full list holds every column whose member passed its check.
			StringBuilder columns = new StringBuilder();
				
			// ID is written unconditionally and without a leading comma, which is what lets every
			// later fragment begin with ", " safely. The list is therefore never empty and never
			// starts or ends with a comma. For a span with no member marked for loading, the
			// method returns exactly "SLA.ID". ID is also the only column written without square
			// brackets.
			columns.AppendFormat("{0}.{1}", tableName, "ID");
			
			// Each block needs both conditions. Load must be true and State must be anything other
			// than LoadSpanState.Dirty, so a Dirty member is left out of the query even when Load
			// is set. Trace: Name.Load true with a non-Dirty state appends ", SLA.[SLA_NAME]",
			// giving "SLA.ID, SLA.[SLA_NAME]". Name.Load true with State Dirty appends nothing. If
			// loadSpan is null, this first member access throws NullReferenceException before any
			// text is built.
			if ((loadSpan.Name.Load && (loadSpan.Name.State
				!= LoadSpanState.Dirty))) {
				// The format ", {0}.[{1}]" puts the separator first, then the alias, then the
				// column name in square brackets. T-SQL reads a bracketed name as an identifier
				// whatever its spelling. The result for this block is ", SLA.[SLA_NAME]".
				columns.AppendFormat(", {0}.[{1}]", tableName, "SLA_NAME");
			}
								
			// Every block has the same shape, so the order of blocks is the order of columns in
			// the returned text. Moving a block moves its column, and a new column can be added by
			// copying any block after the ID line and changing the member and the name.
			if ((loadSpan.IsDefault.Load && (loadSpan.IsDefault.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "SLA_IS_DEFAULT");
			}
								
			// The fourteen blocks from here through Saturday read the weekly schedule as start and
			// end pairs, Sunday first, then Monday through Saturday. Each start and end time is
			// its own member with its own flags, so loading SundayStartTime does not pull in
			// SUN_TIME_END. A span can ask for any subset of days or of single boundaries.
			if ((loadSpan.SundayStartTime.Load && (loadSpan.SundayStartTime.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "SUN_TIME_START");
			}
								
			if ((loadSpan.SundayEndTime.Load && (loadSpan.SundayEndTime.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "SUN_TIME_END");
			}
								
			if ((loadSpan.MondayStartTime.Load && (loadSpan.MondayStartTime.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "MON_TIME_START");
			}
								
			if ((loadSpan.MondayEndTime.Load && (loadSpan.MondayEndTime.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "MON_TIME_END");
			}
								
			if ((loadSpan.TuesdayStartTime.Load && (loadSpan.TuesdayStartTime.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "TUE_TIME_START");
			}
								
			if ((loadSpan.TuesdayEndTime.Load && (loadSpan.TuesdayEndTime.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "TUE_TIME_END");
			}
								
			if ((loadSpan.WednesdayStartTime.Load && (loadSpan.WednesdayStartTime.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "WED_TIME_START");
			}
								
			if ((loadSpan.WednesdayEndTime.Load && (loadSpan.WednesdayEndTime.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "WED_TIME_END");
			}
								
			if ((loadSpan.ThursdayStartTime.Load && (loadSpan.ThursdayStartTime.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "THU_TIME_START");
			}
								
			if ((loadSpan.ThursdayEndTime.Load && (loadSpan.ThursdayEndTime.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "THU_TIME_END");
			}
								
			if ((loadSpan.FridayStartTime.Load && (loadSpan.FridayStartTime.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "FRI_TIME_START");
			}
								
			if ((loadSpan.FridayEndTime.Load && (loadSpan.FridayEndTime.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "FRI_TIME_END");
			}
								
			if ((loadSpan.SaturdayStartTime.Load && (loadSpan.SaturdayStartTime.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "SAT_TIME_START");
			}
								
			if ((loadSpan.SaturdayEndTime.Load && (loadSpan.SaturdayEndTime.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "SAT_TIME_END");
			}
								
			// Member names and column names are mapped only by these string literals. Here
			// IncludeResolutionInClosureNotification reads SEND_CLOSE_RES_TO_CUST. Renaming a
			// database column means editing just the literal, and renaming a span member means
			// editing just the two member references in the condition.
			if ((loadSpan.IncludeResolutionInClosureNotification.Load && (loadSpan.IncludeResolutionInClosureNotification.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "SEND_CLOSE_RES_TO_CUST");
			}
								
			// The threshold and warning-interval columns use numbered prefixes that line up with
			// the member names: IP1 for Low, IP2 for Medium, IP3 for High and IP4 for Emergency
			// priority. Each level has an EXCEED_THRESH column and a WARNING_INTERVAL column, each
			// gated by its own member.
			if ((loadSpan.LowPriorityThreshold.Load && (loadSpan.LowPriorityThreshold.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "IP1_EXCEED_THRESH");
			}
								
			if ((loadSpan.LowPriorityWarningInterval.Load && (loadSpan.LowPriorityWarningInterval.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "IP1_WARNING_INTERVAL");
			}
								
			if ((loadSpan.MediumPriorityThreshold.Load && (loadSpan.MediumPriorityThreshold.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "IP2_EXCEED_THRESH");
			}
								
			if ((loadSpan.MediumPriorityWarningInterval.Load && (loadSpan.MediumPriorityWarningInterval.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "IP2_WARNING_INTERVAL");
			}
								
			if ((loadSpan.HighPriorityThreshold.Load && (loadSpan.HighPriorityThreshold.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "IP3_EXCEED_THRESH");
			}
								
			if ((loadSpan.HighPriorityWarningInterval.Load && (loadSpan.HighPriorityWarningInterval.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "IP3_WARNING_INTERVAL");
			}
								
			if ((loadSpan.EmergencyPriorityThreshold.Load && (loadSpan.EmergencyPriorityThreshold.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "IP4_EXCEED_THRESH");
			}
								
			if ((loadSpan.EmergencyPriorityWarningInterval.Load && (loadSpan.EmergencyPriorityWarningInterval.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "IP4_WARNING_INTERVAL");
			}
								
			// This member reads the IP4_MAX_TIMESTAMP column, and the mapping is fixed only by the
			// literal in the line below. Only IP4, among the four priority levels, has such a
			// third column in this list, and the Change section repeats it as
			// CHANGE_IP4_MAX_TIMESTAMP.
			if ((loadSpan.EmergencyPriorityMaxEscalaions.Load && (loadSpan.EmergencyPriorityMaxEscalaions.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "IP4_MAX_TIMESTAMP");
			}
								
			// The auto-route columns use AR1 through AR4 for the First through Fourth members,
			// each with a threshold and a warning interval. They follow the same
			// Load-and-not-Dirty rule as the priority blocks above.
			if ((loadSpan.FirstAutoRouteThreshold.Load && (loadSpan.FirstAutoRouteThreshold.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "AR1_EXCEED_THRESH");
			}
								
			if ((loadSpan.FirstAutoRouteWarningInterval.Load && (loadSpan.FirstAutoRouteWarningInterval.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "AR1_WARNING_INTERVAL");
			}
								
			if ((loadSpan.SecondAutoRouteThreshold.Load && (loadSpan.SecondAutoRouteThreshold.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "AR2_EXCEED_THRESH");
			}
								
			if ((loadSpan.SecondAutoRouteWarningInterval.Load && (loadSpan.SecondAutoRouteWarningInterval.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "AR2_WARNING_INTERVAL");
			}
								
			if ((loadSpan.ThirdAutoRouteThreshold.Load && (loadSpan.ThirdAutoRouteThreshold.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "AR3_EXCEED_THRESH");
			}
								
			if ((loadSpan.ThirdAutoRouteWarningInterval.Load && (loadSpan.ThirdAutoRouteWarningInterval.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "AR3_WARNING_INTERVAL");
			}
								
			if ((loadSpan.FourthAutoRouteThreshold.Load && (loadSpan.FourthAutoRouteThreshold.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "AR4_EXCEED_THRESH");
			}
								
			if ((loadSpan.FourthAutoRouteWarningInterval.Load && (loadSpan.FourthAutoRouteWarningInterval.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "AR4_WARNING_INTERVAL");
			}
								
			// From here the Change-prefixed members repeat the priority and auto-route blocks
			// above in the same sequence. Each column carries a CHANGE_ prefix, as in
			// CHANGE_IP1_EXCEED_THRESH for ChangeLowPriorityThreshold. When the unprefixed group
			// gains a column, the matching Change block keeps the two groups parallel.
			if ((loadSpan.ChangeLowPriorityThreshold.Load && (loadSpan.ChangeLowPriorityThreshold.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_IP1_EXCEED_THRESH");
			}
								
			if ((loadSpan.ChangeLowPriorityWarningInterval.Load && (loadSpan.ChangeLowPriorityWarningInterval.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_IP1_WARNING_INTERVAL");
			}
								
			if ((loadSpan.ChangeMediumPriorityThreshold.Load && (loadSpan.ChangeMediumPriorityThreshold.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_IP2_EXCEED_THRESH");
			}
								
			if ((loadSpan.ChangeMediumPriorityWarningInterval.Load && (loadSpan.ChangeMediumPriorityWarningInterval.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_IP2_WARNING_INTERVAL");
			}
								
			if ((loadSpan.ChangeHighPriorityThreshold.Load && (loadSpan.ChangeHighPriorityThreshold.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_IP3_EXCEED_THRESH");
			}
								
			if ((loadSpan.ChangeHighPriorityWarningInterval.Load && (loadSpan.ChangeHighPriorityWarningInterval.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_IP3_WARNING_INTERVAL");
			}
								
			if ((loadSpan.ChangeEmergencyPriorityThreshold.Load && (loadSpan.ChangeEmergencyPriorityThreshold.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_IP4_EXCEED_THRESH");
			}
								
			if ((loadSpan.ChangeEmergencyPriorityWarningInterval.Load && (loadSpan.ChangeEmergencyPriorityWarningInterval.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_IP4_WARNING_INTERVAL");
			}
								
			if ((loadSpan.ChangeEmergencyPriorityMaxEscalaions.Load && (loadSpan.ChangeEmergencyPriorityMaxEscalaions.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_IP4_MAX_TIMESTAMP");
			}
								
			if ((loadSpan.ChangeFirstAutoRouteThreshold.Load && (loadSpan.ChangeFirstAutoRouteThreshold.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_AR1_EXCEED_THRESH");
			}
								
			if ((loadSpan.ChangeFirstAutoRouteWarningInterval.Load && (loadSpan.ChangeFirstAutoRouteWarningInterval.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_AR1_WARNING_INTERVAL");
			}
								
			if ((loadSpan.ChangeSecondAutoRouteThreshold.Load && (loadSpan.ChangeSecondAutoRouteThreshold.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_AR2_EXCEED_THRESH");
			}
								
			if ((loadSpan.ChangeSecondAutoRouteWarningInterval.Load && (loadSpan.ChangeSecondAutoRouteWarningInterval.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_AR2_WARNING_INTERVAL");
			}
								
			if ((loadSpan.ChangeThirdAutoRouteThreshold.Load && (loadSpan.ChangeThirdAutoRouteThreshold.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_AR3_EXCEED_THRESH");
			}
								
			if ((loadSpan.ChangeThirdAutoRouteWarningInterval.Load && (loadSpan.ChangeThirdAutoRouteWarningInterval.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_AR3_WARNING_INTERVAL");
			}
								
			if ((loadSpan.ChangeFourthAutoRouteThreshold.Load && (loadSpan.ChangeFourthAutoRouteThreshold.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_AR4_EXCEED_THRESH");
			}
								
			if ((loadSpan.ChangeFourthAutoRouteWarningInterval.Load && (loadSpan.ChangeFourthAutoRouteWarningInterval.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_AR4_WARNING_INTERVAL");
			}
								
			// Closure and acknowledgment each contribute a threshold and a warning interval.
			// ClosureExceededThreshold reads CLOSE_EXCEED_THRESH, and the acknowledgment pair
			// reads ACKNOWLEDGMENT_EXCEED_THRESH and ACKNOWLEDGMENT_WARNING_INTERVAL.
			if ((loadSpan.ClosureExceededThreshold.Load && (loadSpan.ClosureExceededThreshold.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CLOSE_EXCEED_THRESH");
			}
								
			if ((loadSpan.ClosureWarningInterval.Load && (loadSpan.ClosureWarningInterval.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CLOSE_WARNING_INTERVAL");
			}
								
			if ((loadSpan.AcknowledgmentExceededThreshold.Load && (loadSpan.AcknowledgmentExceededThreshold.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "ACKNOWLEDGMENT_EXCEED_THRESH");
			}
								
			if ((loadSpan.AcknowledgmentWarningInterval.Load && (loadSpan.AcknowledgmentWarningInterval.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "ACKNOWLEDGMENT_WARNING_INTERVAL");
			}
								
			// These three flags read REQUIRE_APPROVAL, CHANGE_REQUIRE_APPROVAL and
			// PENDING_DELETION, and nothing here treats them specially. They are added only when
			// asked for, like every column after ID. A caller that needs any of them must set its
			// Load flag and keep its State from being Dirty.
			if ((loadSpan.ApprovalRequired.Load && (loadSpan.ApprovalRequired.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "REQUIRE_APPROVAL");
			}
								
			if ((loadSpan.ChangeApprovalRequired.Load && (loadSpan.ChangeApprovalRequired.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_REQUIRE_APPROVAL");
			}
								
			if ((loadSpan.PendingDeletion.Load && (loadSpan.PendingDeletion.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "PENDING_DELETION");
			}
								
			// The three date warning intervals read SCHEDULED_IMP_DATE_WARNING_INTERVAL,
			// REVIEW_DATE_WARNING_INTERVAL and DUE_DATE_WARNING_INTERVAL. Their matching notify
			// columns come much later, in the block that starts with
			// ScheduledImplementationWarningWhoToNotify.
			if ((loadSpan.ScheduledImplementationDateWarningInterval.Load && (loadSpan.ScheduledImplementationDateWarningInterval.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "SCHEDULED_IMP_DATE_WARNING_INTERVAL");
			}
								
			if ((loadSpan.ReviewDateWarningInterval.Load && (loadSpan.ReviewDateWarningInterval.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "REVIEW_DATE_WARNING_INTERVAL");
			}
								
			if ((loadSpan.DueDateWarningInterval.Load && (loadSpan.DueDateWarningInterval.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "DUE_DATE_WARNING_INTERVAL");
			}
								
			// DaysOpen maps to the DAYS_ENABLED column. As with every other block, the member name
			// is the only link between the span and the literal below.
			if ((loadSpan.DaysOpen.Load && (loadSpan.DaysOpen.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "DAYS_ENABLED");
			}
								
			// EscalationType reads a column named plain TYPE. The square brackets added by the
			// format string keep the parser from taking the word as anything other than a column
			// name, so no special case is needed.
			if ((loadSpan.EscalationType.Load && (loadSpan.EscalationType.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "TYPE");
			}
								
			if ((loadSpan.RouteMethod.Load && (loadSpan.RouteMethod.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "AR_ROUTING_TYPE");
			}
								
			// The WhoToNotify members from here on read notify columns, starting with the event
			// triggers: incident creation by a representative, by a customer and by email, then
			// routing, customer history, closure and reopening. Each is included on its own, so a
			// span can fetch only the notify lists it will use.
			if ((loadSpan.DesktopIncidentCreateWhoToNotify.Load && (loadSpan.DesktopIncidentCreateWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "NOTIFY_ON_REP_CREATE");
			}
								
			if ((loadSpan.EudIncidentCreateWhoToNotify.Load && (loadSpan.EudIncidentCreateWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "NOTIFY_ON_CUST_CREATE");
			}
								
			if ((loadSpan.EmailIncidentCreateWhoToNotify.Load && (loadSpan.EmailIncidentCreateWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "NOTIFY_ON_EMAIL_RECEIVE");
			}
								
			if ((loadSpan.IncidentRouteWhoToNotify.Load && (loadSpan.IncidentRouteWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "NOTIFY_ON_ROUTE");
			}
								
			if ((loadSpan.CustomerHistoryAddWhoToNotify.Load && (loadSpan.CustomerHistoryAddWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "NOTIFY_ON_CUST_HISTORY_ADD");
			}
								
			if ((loadSpan.IncidentClosureWhoToNotify.Load && (loadSpan.IncidentClosureWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "NOTIFY_ON_CLOSE");
			}
								
			if ((loadSpan.IncidentReopenWhoToNotify.Load && (loadSpan.IncidentReopenWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "NOTIFY_ON_REOPEN");
			}
								
			// The exceed and warning notify lists follow the same IP1 to IP4 and AR1 to AR4
			// numbering as the threshold columns. LowPriorityWhoToNotify reads
			// IP1_EXCEED_NOTIFY_LIST and LowPriorityWarningWhoToNotify reads
			// IP1_WARNING_NOTIFY_LIST. Each pair pairs an EXCEED column with a WARNING column.
			if ((loadSpan.LowPriorityWhoToNotify.Load && (loadSpan.LowPriorityWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "IP1_EXCEED_NOTIFY_LIST");
			}
								
			if ((loadSpan.LowPriorityWarningWhoToNotify.Load && (loadSpan.LowPriorityWarningWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "IP1_WARNING_NOTIFY_LIST");
			}
								
			if ((loadSpan.MediumPriorityWhoToNotify.Load && (loadSpan.MediumPriorityWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "IP2_EXCEED_NOTIFY_LIST");
			}
								
			if ((loadSpan.MediumPriorityWarningWhoToNotify.Load && (loadSpan.MediumPriorityWarningWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "IP2_WARNING_NOTIFY_LIST");
			}
								
			if ((loadSpan.HighPriorityWhoToNotify.Load && (loadSpan.HighPriorityWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "IP3_EXCEED_NOTIFY_LIST");
			}
								
			if ((loadSpan.HighPriorityWarningWhoToNotify.Load && (loadSpan.HighPriorityWarningWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "IP3_WARNING_NOTIFY_LIST");
			}
								
			if ((loadSpan.EmergencyPriorityWhoToNotify.Load && (loadSpan.EmergencyPriorityWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "IP4_EXCEED_NOTIFY_LIST");
			}
								
			if ((loadSpan.EmergencyPriorityWarningWhoToNotify.Load && (loadSpan.EmergencyPriorityWarningWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "IP4_WARNING_NOTIFY_LIST");
			}
								
			if ((loadSpan.FirstAutoRouteWhoToNotify.Load && (loadSpan.FirstAutoRouteWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "AR1_EXCEED_NOTIFY_LIST");
			}
								
			if ((loadSpan.FirstAutoRouteWarningWhoToNotify.Load && (loadSpan.FirstAutoRouteWarningWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "AR1_WARNING_NOTIFY_LIST");
			}
								
			if ((loadSpan.SecondAutoRouteWhoToNotify.Load && (loadSpan.SecondAutoRouteWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "AR2_EXCEED_NOTIFY_LIST");
			}
								
			if ((loadSpan.SecondAutoRouteWarningWhoToNotify.Load && (loadSpan.SecondAutoRouteWarningWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "AR2_WARNING_NOTIFY_LIST");
			}
								
			if ((loadSpan.ThirdAutoRouteWhoToNotify.Load && (loadSpan.ThirdAutoRouteWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "AR3_EXCEED_NOTIFY_LIST");
			}
								
			if ((loadSpan.ThirdAutoRouteWarningWhoToNotify.Load && (loadSpan.ThirdAutoRouteWarningWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "AR3_WARNING_NOTIFY_LIST");
			}
								
			if ((loadSpan.FourthAutoRouteWhoToNotify.Load && (loadSpan.FourthAutoRouteWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "AR4_EXCEED_NOTIFY_LIST");
			}
								
			if ((loadSpan.FourthAutoRouteWarningWhoToNotify.Load && (loadSpan.FourthAutoRouteWarningWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "AR4_WARNING_NOTIFY_LIST");
			}
								
			// The Change versions of the notify lists follow in the same order, with
			// CHANGE_-prefixed column names. They keep the Low, Medium, High and Emergency
			// sequence and then the First through Fourth auto-route sequence.
			if ((loadSpan.ChangeLowPriorityWhoToNotify.Load && (loadSpan.ChangeLowPriorityWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_IP1_EXCEED_NOTIFY_LIST");
			}
								
			if ((loadSpan.ChangeLowPriorityWarningWhoToNotify.Load && (loadSpan.ChangeLowPriorityWarningWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_IP1_WARNING_NOTIFY_LIST");
			}
								
			if ((loadSpan.ChangeMediumPriorityWhoToNotify.Load && (loadSpan.ChangeMediumPriorityWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_IP2_EXCEED_NOTIFY_LIST");
			}
								
			if ((loadSpan.ChangeMediumPriorityWarningWhoToNotify.Load && (loadSpan.ChangeMediumPriorityWarningWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_IP2_WARNING_NOTIFY_LIST");
			}
								
			if ((loadSpan.ChangeHighPriorityWhoToNotify.Load && (loadSpan.ChangeHighPriorityWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_IP3_EXCEED_NOTIFY_LIST");
			}
								
			if ((loadSpan.ChangeHighPriorityWarningWhoToNotify.Load && (loadSpan.ChangeHighPriorityWarningWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_IP3_WARNING_NOTIFY_LIST");
			}
								
			if ((loadSpan.ChangeEmergencyPriorityWhoToNotify.Load && (loadSpan.ChangeEmergencyPriorityWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_IP4_EXCEED_NOTIFY_LIST");
			}
								
			if ((loadSpan.ChangeEmergencyPriorityWarningWhoToNotify.Load && (loadSpan.ChangeEmergencyPriorityWarningWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_IP4_WARNING_NOTIFY_LIST");
			}
								
			if ((loadSpan.ChangeFirstAutoRouteWhoToNotify.Load && (loadSpan.ChangeFirstAutoRouteWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_AR1_EXCEED_NOTIFY_LIST");
			}
								
			if ((loadSpan.ChangeFirstAutoRouteWarningWhoToNotify.Load && (loadSpan.ChangeFirstAutoRouteWarningWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_AR1_WARNING_NOTIFY_LIST");
			}
								
			if ((loadSpan.ChangeChangeFirstAutoRouteWarningWhoToNotify.Load && (loadSpan.ChangeChangeFirstAutoRouteWarningWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_AR1_WARNING_NOTIFY_LIST");
			}
								
			if ((loadSpan.ChangeSecondAutoRouteWhoToNotify.Load && (loadSpan.ChangeSecondAutoRouteWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_AR2_EXCEED_NOTIFY_LIST");
			}
								
			if ((loadSpan.ChangeSecondAutoRouteWarningWhoToNotify.Load && (loadSpan.ChangeSecondAutoRouteWarningWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_AR2_WARNING_NOTIFY_LIST");
			}
								
			if ((loadSpan.ChangeThirdAutoRouteWhoToNotify.Load && (loadSpan.ChangeThirdAutoRouteWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_AR3_EXCEED_NOTIFY_LIST");
			}
								
			if ((loadSpan.ChangeThirdAutoRouteWarningWhoToNotify.Load && (loadSpan.ChangeThirdAutoRouteWarningWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_AR3_WARNING_NOTIFY_LIST");
			}
								
			if ((loadSpan.ChangeFourthAutoRouteWhoToNotify.Load && (loadSpan.ChangeFourthAutoRouteWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_AR4_EXCEED_NOTIFY_LIST");
			}
								
			if ((loadSpan.ChangeFourthAutoRouteWarningWhoToNotify.Load && (loadSpan.ChangeFourthAutoRouteWarningWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_AR4_WARNING_NOTIFY_LIST");
			}
								
			// Closure, acknowledgment, conversion and pending-assignment notify lists come next.
			// The acknowledgment columns are spelled as written in these literals, and the literal
			// must match the database column exactly for the statement to run.
			if ((loadSpan.ClosureExceededWhoToNotify.Load && (loadSpan.ClosureExceededWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CLOSE_EXCEED_NOTIFY_LIST");
			}
								
			if ((loadSpan.ClosureWarningWhoToNotify.Load && (loadSpan.ClosureWarningWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CLOSE_WARNING_NOTIFY_LIST");
			}
								
			if ((loadSpan.AcknowledgmentWhoToNotify.Load && (loadSpan.AcknowledgmentWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "ACKNOWLDEGMENT_NOTIFY_LIST");
			}
								
			if ((loadSpan.AcknowledgmentExceededWhoToNotify.Load && (loadSpan.AcknowledgmentExceededWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "ACKNOWLDEGMENT_EXCEED_NOTIFY_LIST");
			}
								
			if ((loadSpan.AcknowledgmentWarningWhoToNotify.Load && (loadSpan.AcknowledgmentWarningWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "ACKNOWLDEGMENT_WARNING_NOTIFY_LIST");
			}
								
			if ((loadSpan.ConvertedWhoToNotify.Load && (loadSpan.ConvertedWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CONVERTED_NOTIFY_LIST");
			}
								
			if ((loadSpan.ConvertedWarningWhoToNotify.Load && (loadSpan.ConvertedWarningWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CONVERTED_WARNING_NOTIFY_LIST");
			}
								
			if ((loadSpan.PendingAssignmentWhoToNotify.Load && (loadSpan.PendingAssignmentWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "PENDING_ASS_NOTIFY_LIST");
			}
								
			// The approval entity columns come in a First, Second, Third sequence for approval and
			// again with a CHANGE_ prefix. Each position is a separate member, so a span may load
			// one position without the others.
			if ((loadSpan.ApprovalEntityToCheckFirst.Load && (loadSpan.ApprovalEntityToCheckFirst.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "APPROVAL_ENTITY_TO_CHECK_FIRST");
			}
								
			if ((loadSpan.ApprovalEntityToCheckSecond.Load && (loadSpan.ApprovalEntityToCheckSecond.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "APPROVAL_ENTITY_TO_CHECK_SECOND");
			}
								
			if ((loadSpan.ApprovalEntityToCheckThird.Load && (loadSpan.ApprovalEntityToCheckThird.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "APPROVAL_ENTITY_TO_CHECK_THIRD");
			}
								
			if ((loadSpan.ChangeApprovalEntityToCheckFirst.Load && (loadSpan.ChangeApprovalEntityToCheckFirst.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_APPROVAL_ENTITY_TO_CHECK_FIRST");
			}
								
			if ((loadSpan.ChangeApprovalEntityToCheckSecond.Load && (loadSpan.ChangeApprovalEntityToCheckSecond.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_APPROVAL_ENTITY_TO_CHECK_SECOND");
			}
								
			if ((loadSpan.ChangeApprovalEntityToCheckThird.Load && (loadSpan.ChangeApprovalEntityToCheckThird.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_APPROVAL_ENTITY_TO_CHECK_THIRD");
			}
								
			// These members read the notify columns for change events: creation, customer
			// creation, closure, work-history additions and reassignment. Unlike most notify
			// columns above, their names end in NOTIFY rather than NOTIFY_LIST, as the literals
			// show.
			if ((loadSpan.ChangeCreationWhoToNotify.Load && (loadSpan.ChangeCreationWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_CREATION_NOTIFY");
			}
								
			if ((loadSpan.ChangeCustomerCreationWhoToNotify.Load && (loadSpan.ChangeCustomerCreationWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_CUSTOMER_CREATION_NOTIFY");
			}
								
			if ((loadSpan.ChangeClosedWhoToNotify.Load && (loadSpan.ChangeClosedWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_CLOSED_NOTIFY");
			}
								
			if ((loadSpan.ChangeWorkHistoryAddWhoToNotify.Load && (loadSpan.ChangeWorkHistoryAddWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_ADD_WH_NOTIFY");
			}
								
			if ((loadSpan.ChangeCustomerWorkHistoryAddWhoToNotify.Load && (loadSpan.ChangeCustomerWorkHistoryAddWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_ADD_WH_CUSTOMER_NOTIFY");
			}
								
			if ((loadSpan.ChangeReassignmentWhoToNotify.Load && (loadSpan.ChangeReassignmentWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_REASSIGNMENT_NOTIFY");
			}
								
			// Scheduled implementation, review and due dates each have a warning notify column and
			// a notify column, checked in warning-then-notify order. They pair with the interval
			// columns read earlier under ScheduledImplementationDateWarningInterval,
			// ReviewDateWarningInterval and DueDateWarningInterval.
			if ((loadSpan.ScheduledImplementationWarningWhoToNotify.Load && (loadSpan.ScheduledImplementationWarningWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "SCHEDULED_IMP_DATE_WARNING_NOTIFY");
			}
								
			if ((loadSpan.ScheduledImplementationWhoToNotify.Load && (loadSpan.ScheduledImplementationWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "SCHEDULED_IMP_DATE_NOTIFY");
			}
								
			if ((loadSpan.ReviewWarningWhoToNotify.Load && (loadSpan.ReviewWarningWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "REVIEW_DATE_WARNING_NOTIFY");
			}
								
			if ((loadSpan.ReviewWhoToNotify.Load && (loadSpan.ReviewWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "REVIEW_DATE_NOTIFY");
			}
								
			if ((loadSpan.DueWarningWhoToNotify.Load && (loadSpan.DueWarningWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "DUE_DATE_WARNING_NOTIFY");
			}
								
			if ((loadSpan.DueWhoToNotify.Load && (loadSpan.DueWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "DUE_DATE_NOTIFY");
			}
								
			if ((loadSpan.ResultsRecordedWhoToNotify.Load && (loadSpan.ResultsRecordedWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "RESULTS_RECORDED_NOTIFY");
			}
								
			// Conversion and pending-assignment notify lists for changes mirror the
			// CONVERTED_NOTIFY_LIST, CONVERTED_WARNING_NOTIFY_LIST and PENDING_ASS_NOTIFY_LIST
			// blocks above, with a CHANGE_ prefix.
			if ((loadSpan.ChangeConvertedWhoToNotify.Load && (loadSpan.ChangeConvertedWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_CONVERTED_NOTIFY_LIST");
			}
								
			if ((loadSpan.ChangeConvertedWarningWhoToNotify.Load && (loadSpan.ChangeConvertedWarningWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_CONVERTED_WARNING_NOTIFY_LIST");
			}
								
			if ((loadSpan.ChangePendingAssignmentWhoToNotify.Load && (loadSpan.ChangePendingAssignmentWhoToNotify.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "CHANGE_PENDING_ASS_NOTIFY_LIST");
			}
								
			// The approval cycle columns carry an ID_ prefix but still go through the same
			// conditional check. Only the ID column at the top is always selected, and these are
			// added only when their members ask for them.
			if ((loadSpan.ApprovalCycleToRunFirst.Load && (loadSpan.ApprovalCycleToRunFirst.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "ID_APPROVAL_CYCLE_TO_RUN_FIRST");
			}
								
			if ((loadSpan.ApprovalCycleEntityCheckDefault.Load && (loadSpan.ApprovalCycleEntityCheckDefault.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "ID_APPROVAL_CYCLE_ENTITY_CHECK_DEFAULT");
			}
								
			if ((loadSpan.ApprovalCycleToRunLast.Load && (loadSpan.ApprovalCycleToRunLast.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "ID_APPROVAL_CYCLE_TO_RUN_LAST");
			}
								
			// The Change approval cycle columns repeat the first, entity-check-default and last
			// sequence with ID_CHANGE_ prefixes. These are the last columns checked, so when
			// requested they appear at the end of the returned list.
			if ((loadSpan.ChangeApprovalCycleToRunFirst.Load && (loadSpan.ChangeApprovalCycleToRunFirst.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "ID_CHANGE_APPROVAL_CYCLE_TO_RUN_FIRST");
			}
								
			if ((loadSpan.ChangeApprovalCycleEntityCheckDefault.Load && (loadSpan.ChangeApprovalCycleEntityCheckDefault.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "ID_CHANGE_APPROVAL_CYCLE_ENTITY_CHECK_DEFAULT");
			}
								
			if ((loadSpan.ChangeApprovalCycleToRunLast.Load && (loadSpan.ChangeApprovalCycleToRunLast.State
				!= LoadSpanState.Dirty))) {
				columns.AppendFormat(", {0}.[{1}]", tableName, "ID_CHANGE_APPROVAL_CYCLE_TO_RUN_LAST");
			}
						
			// The text is returned as built: it starts with "SLA.ID" and holds one ", SLA.[NAME]"
			// fragment for each member that passed its check, in block order. For example, a span
			// loading only IsDefault and TYPE returns "SLA.ID, SLA.[SLA_IS_DEFAULT], SLA.[TYPE]".
			// A new builder is made on each call, so separate calls share no state.
			return columns.ToString();
		}
		
		#endregion
	}
	
	#endregion
}

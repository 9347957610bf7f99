/*
 * Holds the fixed schema mapping for the SLA table in two parallel forms: a string constant with
 * each column name, and a static ColumnInfo that pairs the same name with a ParameterType and, for
 * some columns, a size. Nothing here runs logic. The constants are fixed at compile time, and the
 * ColumnInfo fields are built once when DataDefinitionsBase is first initialized. Each ColumnInfo
 * repeats its column name as a literal instead of reading the matching constant, so the two lists
 * share no state and a rename has to be made in both places. The entries are grouped by topic,
 * with most CHANGE_ entries following the incident entries they mirror.
 */
using System;
using Fenvolia.Data;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers.Generated
{
	internal abstract partial class ServiceLevelAgreementProviderBase : ProviderBase
	{
		internal partial class DataDefinitionsBase
		{
			/// <summary>
			/// The table the <see cref="Fenvolia.cSupport.Entities.ServiceLevelAgreement" /> object is mapped to.
			/// </summary>
			public const string Table = "SLA";
			/// <summary>
			/// The column name of each property, the same name its ColumnInfo below binds; the
			/// select, join and sort builders write these into their SQL.
			/// </summary>
			public const string Identifier = "ID";
			/// <summary>
			/// Name carries only the column text. The size argument of 50 that goes with SLA_NAME
			/// is given only in NameColumn, so code that reads this constant alone has no length to
			/// check a value against.
			/// </summary>
			public const string Name = "SLA_NAME";
			/// <summary>
			/// Because these are const, the compiler copies each string into every expression that
			/// uses it. A changed value reaches a caller only after that caller is recompiled. A
			/// const can also appear in switch labels and attribute arguments, where a static
			/// readonly value could not.
			/// </summary>
			public const string IsDefault = "SLA_IS_DEFAULT";
			/// <summary>
			/// The start and end of a day are separate columns, so a caller changing one day's
			/// hours writes two values and leaves the other six days untouched. The text here
			/// matches the literal in the corresponding TimeColumn field further down.
			/// </summary>
			public const string SundayStartTime = "SUN_TIME_START";
			public const string SundayEndTime = "SUN_TIME_END";
			public const string MondayStartTime = "MON_TIME_START";
			public const string MondayEndTime = "MON_TIME_END";
			public const string TuesdayStartTime = "TUE_TIME_START";
			public const string TuesdayEndTime = "TUE_TIME_END";
			public const string WednesdayStartTime = "WED_TIME_START";
			public const string WednesdayEndTime = "WED_TIME_END";
			public const string ThursdayStartTime = "THU_TIME_START";
			public const string ThursdayEndTime = "THU_TIME_END";
			public const string FridayStartTime = "FRI_TIME_START";
			public const string FridayEndTime = "FRI_TIME_END";
			public const string SaturdayStartTime = "SAT_TIME_START";
			public const string SaturdayEndTime = "SAT_TIME_END";
			/// <summary>
			/// The C# name and the column text share no words. Searching for SEND_CLOSE_RES_TO_CUST
			/// finds this constant and its ColumnInfo, while searching for the property wording
			/// finds nothing among the schema strings.
			/// </summary>
			public const string IncludeResolutionInClosureNotification = "SEND_CLOSE_RES_TO_CUST";
			/// <summary>
			/// The four priority levels follow one pattern, EXCEED_THRESH then WARNING_INTERVAL for
			/// IP1 through IP4. The ColumnInfo list repeats that exact order, which makes a
			/// side-by-side comparison of the two lists straightforward.
			/// </summary>
			public const string LowPriorityThreshold = "IP1_EXCEED_THRESH";
			public const string LowPriorityWarningInterval = "IP1_WARNING_INTERVAL";
			public const string MediumPriorityThreshold = "IP2_EXCEED_THRESH";
			public const string MediumPriorityWarningInterval = "IP2_WARNING_INTERVAL";
			public const string HighPriorityThreshold = "IP3_EXCEED_THRESH";
			public const string HighPriorityWarningInterval = "IP3_WARNING_INTERVAL";
			public const string EmergencyPriorityThreshold = "IP4_EXCEED_THRESH";
			public const string EmergencyPriorityWarningInterval = "IP4_WARNING_INTERVAL";
			/// <summary>
			/// Use this identifier exactly as spelled; it binds IP4_MAX_TIMESTAMP. The CHANGE_
			/// block holds a matching entry with the same identifier spelling, so check a rename of
			/// one against the other.
			/// </summary>
			public const string EmergencyPriorityMaxEscalaions = "IP4_MAX_TIMESTAMP";
			/// <summary>
			/// The auto-route stages AR1 to AR4 have the same EXCEED_THRESH and WARNING_INTERVAL
			/// layout as the priority levels, but the fourth stage has no extra column. That gives
			/// eight AR constants here against nine IP ones.
			/// </summary>
			public const string FirstAutoRouteThreshold = "AR1_EXCEED_THRESH";
			public const string FirstAutoRouteWarningInterval = "AR1_WARNING_INTERVAL";
			public const string SecondAutoRouteThreshold = "AR2_EXCEED_THRESH";
			public const string SecondAutoRouteWarningInterval = "AR2_WARNING_INTERVAL";
			public const string ThirdAutoRouteThreshold = "AR3_EXCEED_THRESH";
			public const string ThirdAutoRouteWarningInterval = "AR3_WARNING_INTERVAL";
			public const string FourthAutoRouteThreshold = "AR4_EXCEED_THRESH";
			public const string FourthAutoRouteWarningInterval = "AR4_WARNING_INTERVAL";
			/// <summary>
			/// The change thresholds list the same seventeen settings as the incident block above,
			/// in the same order and with CHANGE_ before each column name. This includes the extra
			/// IP4 entry, so the two blocks can be lined up entry by entry.
			/// </summary>
			public const string ChangeLowPriorityThreshold = "CHANGE_IP1_EXCEED_THRESH";
			public const string ChangeLowPriorityWarningInterval = "CHANGE_IP1_WARNING_INTERVAL";
			public const string ChangeMediumPriorityThreshold = "CHANGE_IP2_EXCEED_THRESH";
			public const string ChangeMediumPriorityWarningInterval = "CHANGE_IP2_WARNING_INTERVAL";
			public const string ChangeHighPriorityThreshold = "CHANGE_IP3_EXCEED_THRESH";
			public const string ChangeHighPriorityWarningInterval = "CHANGE_IP3_WARNING_INTERVAL";
			public const string ChangeEmergencyPriorityThreshold = "CHANGE_IP4_EXCEED_THRESH";
			public const string ChangeEmergencyPriorityWarningInterval = "CHANGE_IP4_WARNING_INTERVAL";
			public const string ChangeEmergencyPriorityMaxEscalaions = "CHANGE_IP4_MAX_TIMESTAMP";
			public const string ChangeFirstAutoRouteThreshold = "CHANGE_AR1_EXCEED_THRESH";
			public const string ChangeFirstAutoRouteWarningInterval = "CHANGE_AR1_WARNING_INTERVAL";
			public const string ChangeSecondAutoRouteThreshold = "CHANGE_AR2_EXCEED_THRESH";
			public const string ChangeSecondAutoRouteWarningInterval = "CHANGE_AR2_WARNING_INTERVAL";
			public const string ChangeThirdAutoRouteThreshold = "CHANGE_AR3_EXCEED_THRESH";
			public const string ChangeThirdAutoRouteWarningInterval = "CHANGE_AR3_WARNING_INTERVAL";
			public const string ChangeFourthAutoRouteThreshold = "CHANGE_AR4_EXCEED_THRESH";
			public const string ChangeFourthAutoRouteWarningInterval = "CHANGE_AR4_WARNING_INTERVAL";
			/// <summary>
			/// Closure has an EXCEED_THRESH and a WARNING_INTERVAL column just as a priority level
			/// does, but its C# name reads ExceededThreshold rather than Threshold. Callers must
			/// use the name as written here.
			/// </summary>
			public const string ClosureExceededThreshold = "CLOSE_EXCEED_THRESH";
			public const string ClosureWarningInterval = "CLOSE_WARNING_INTERVAL";
			/// <summary>
			/// This pair sits directly after the closure pair and has the same EXCEED_THRESH and
			/// WARNING_INTERVAL shape. The acknowledgment recipient lists come much later, among
			/// the NOTIFY_LIST constants, so the timing and the recipients of one event are not
			/// adjacent.
			/// </summary>
			public const string AcknowledgmentExceededThreshold = "ACKNOWLEDGMENT_EXCEED_THRESH";
			public const string AcknowledgmentWarningInterval = "ACKNOWLEDGMENT_WARNING_INTERVAL";
			/// <summary>
			/// The two approval flags are bit columns on the ColumnInfo side. Here they are plain
			/// strings like every other constant, because the type lives only in ColumnInfo.
			/// </summary>
			public const string ApprovalRequired = "REQUIRE_APPROVAL";
			public const string ChangeApprovalRequired = "CHANGE_REQUIRE_APPROVAL";
			/// <summary>
			/// Because the flag is stored on the row, a query built from these names returns rows
			/// with the flag set unless it adds its own condition on this column. Nothing in this
			/// mapping filters them out.
			/// </summary>
			public const string PendingDeletion = "PENDING_DELETION";
			/// <summary>
			/// These three constants use a DATE_WARNING_INTERVAL suffix, while their recipient
			/// constants further down drop INTERVAL and end in DATE_WARNING_NOTIFY. A pattern
			/// search for one form misses the other.
			/// </summary>
			public const string ScheduledImplementationDateWarningInterval = "SCHEDULED_IMP_DATE_WARNING_INTERVAL";
			public const string ReviewDateWarningInterval = "REVIEW_DATE_WARNING_INTERVAL";
			public const string DueDateWarningInterval = "DUE_DATE_WARNING_INTERVAL";
			/// <summary>
			/// DaysOpen maps to DAYS_ENABLED, a single Int32 column kept apart from the fourteen
			/// per-day time columns. Nothing in this file ties its value to those columns, so each
			/// is read and written on its own.
			/// </summary>
			public const string DaysOpen = "DAYS_ENABLED";
			/// <summary>
			/// The column text is the bare word TYPE, which also appears in RouteMethod's
			/// AR_ROUTING_TYPE and in many unrelated places. Searching for EscalationType is the
			/// reliable way to find every use of this mapping.
			/// </summary>
			public const string EscalationType = "TYPE";
			/// <summary>
			/// RouteMethod binds AR_ROUTING_TYPE. Its AR prefix ties it by name to the auto-route
			/// columns, but it is a single value per agreement row, not one per AR stage.
			/// </summary>
			public const string RouteMethod = "AR_ROUTING_TYPE";
			/// <summary>
			/// The creation, routing, customer-history, closure and reopen recipients use a
			/// NOTIFY_ON_ prefix, while the threshold-related recipients use a _NOTIFY_LIST suffix.
			/// The naming tells which group a raw column belongs to.
			/// </summary>
			public const string DesktopIncidentCreateWhoToNotify = "NOTIFY_ON_REP_CREATE";
			public const string EudIncidentCreateWhoToNotify = "NOTIFY_ON_CUST_CREATE";
			public const string EmailIncidentCreateWhoToNotify = "NOTIFY_ON_EMAIL_RECEIVE";
			public const string IncidentRouteWhoToNotify = "NOTIFY_ON_ROUTE";
			public const string CustomerHistoryAddWhoToNotify = "NOTIFY_ON_CUST_HISTORY_ADD";
			public const string IncidentClosureWhoToNotify = "NOTIFY_ON_CLOSE";
			public const string IncidentReopenWhoToNotify = "NOTIFY_ON_REOPEN";
			/// <summary>
			/// Each of IP1 to IP4 and AR1 to AR4 has two constants, EXCEED_NOTIFY_LIST then
			/// WARNING_NOTIFY_LIST, so this run holds sixteen entries. The emergency level has no
			/// extra recipient list to match its extra threshold column.
			/// </summary>
			public const string LowPriorityWhoToNotify = "IP1_EXCEED_NOTIFY_LIST";
			public const string LowPriorityWarningWhoToNotify = "IP1_WARNING_NOTIFY_LIST";
			public const string MediumPriorityWhoToNotify = "IP2_EXCEED_NOTIFY_LIST";
			public const string MediumPriorityWarningWhoToNotify = "IP2_WARNING_NOTIFY_LIST";
			public const string HighPriorityWhoToNotify = "IP3_EXCEED_NOTIFY_LIST";
			public const string HighPriorityWarningWhoToNotify = "IP3_WARNING_NOTIFY_LIST";
			public const string EmergencyPriorityWhoToNotify = "IP4_EXCEED_NOTIFY_LIST";
			public const string EmergencyPriorityWarningWhoToNotify = "IP4_WARNING_NOTIFY_LIST";
			public const string FirstAutoRouteWhoToNotify = "AR1_EXCEED_NOTIFY_LIST";
			public const string FirstAutoRouteWarningWhoToNotify = "AR1_WARNING_NOTIFY_LIST";
			public const string SecondAutoRouteWhoToNotify = "AR2_EXCEED_NOTIFY_LIST";
			public const string SecondAutoRouteWarningWhoToNotify = "AR2_WARNING_NOTIFY_LIST";
			public const string ThirdAutoRouteWhoToNotify = "AR3_EXCEED_NOTIFY_LIST";
			public const string ThirdAutoRouteWarningWhoToNotify = "AR3_WARNING_NOTIFY_LIST";
			public const string FourthAutoRouteWhoToNotify = "AR4_EXCEED_NOTIFY_LIST";
			public const string FourthAutoRouteWarningWhoToNotify = "AR4_WARNING_NOTIFY_LIST";
			/// <summary>
			/// The change recipient run repeats the incident one with CHANGE_ prepended, in the
			/// same IPn then ARn order. For example, CHANGE_IP3_EXCEED_NOTIFY_LIST is the change
			/// counterpart of IP3_EXCEED_NOTIFY_LIST.
			/// </summary>
			public const string ChangeLowPriorityWhoToNotify = "CHANGE_IP1_EXCEED_NOTIFY_LIST";
			public const string ChangeLowPriorityWarningWhoToNotify = "CHANGE_IP1_WARNING_NOTIFY_LIST";
			public const string ChangeMediumPriorityWhoToNotify = "CHANGE_IP2_EXCEED_NOTIFY_LIST";
			public const string ChangeMediumPriorityWarningWhoToNotify = "CHANGE_IP2_WARNING_NOTIFY_LIST";
			public const string ChangeHighPriorityWhoToNotify = "CHANGE_IP3_EXCEED_NOTIFY_LIST";
			public const string ChangeHighPriorityWarningWhoToNotify = "CHANGE_IP3_WARNING_NOTIFY_LIST";
			public const string ChangeEmergencyPriorityWhoToNotify = "CHANGE_IP4_EXCEED_NOTIFY_LIST";
			public const string ChangeEmergencyPriorityWarningWhoToNotify = "CHANGE_IP4_WARNING_NOTIFY_LIST";
			public const string ChangeFirstAutoRouteWhoToNotify = "CHANGE_AR1_EXCEED_NOTIFY_LIST";
			public const string ChangeFirstAutoRouteWarningWhoToNotify = "CHANGE_AR1_WARNING_NOTIFY_LIST";
			public const string ChangeChangeFirstAutoRouteWarningWhoToNotify = "CHANGE_AR1_WARNING_NOTIFY_LIST";
			public const string ChangeSecondAutoRouteWhoToNotify = "CHANGE_AR2_EXCEED_NOTIFY_LIST";
			public const string ChangeSecondAutoRouteWarningWhoToNotify = "CHANGE_AR2_WARNING_NOTIFY_LIST";
			public const string ChangeThirdAutoRouteWhoToNotify = "CHANGE_AR3_EXCEED_NOTIFY_LIST";
			public const string ChangeThirdAutoRouteWarningWhoToNotify = "CHANGE_AR3_WARNING_NOTIFY_LIST";
			public const string ChangeFourthAutoRouteWhoToNotify = "CHANGE_AR4_EXCEED_NOTIFY_LIST";
			public const string ChangeFourthAutoRouteWarningWhoToNotify = "CHANGE_AR4_WARNING_NOTIFY_LIST";
			/// <summary>
			/// Closure recipients follow the exceed and warning pattern of the priority lists and
			/// match the two closure timing constants declared earlier.
			/// </summary>
			public const string ClosureExceededWhoToNotify = "CLOSE_EXCEED_NOTIFY_LIST";
			public const string ClosureWarningWhoToNotify = "CLOSE_WARNING_NOTIFY_LIST";
			/// <summary>
			/// Acknowledgment has three recipient constants, one more than closure: a plain list
			/// alongside the EXCEED and WARNING lists. The plain one has no timing column of its
			/// own in this table.
			/// </summary>
			public const string AcknowledgmentWhoToNotify = "ACKNOWLDEGMENT_NOTIFY_LIST";
			public const string AcknowledgmentExceededWhoToNotify = "ACKNOWLDEGMENT_EXCEED_NOTIFY_LIST";
			public const string AcknowledgmentWarningWhoToNotify = "ACKNOWLDEGMENT_WARNING_NOTIFY_LIST";
			/// <summary>
			/// Converted has a plain list and a warning list but no exceed list, and pending
			/// assignment has a single list. Neither has a timing column among these constants.
			/// </summary>
			public const string ConvertedWhoToNotify = "CONVERTED_NOTIFY_LIST";
			public const string ConvertedWarningWhoToNotify = "CONVERTED_WARNING_NOTIFY_LIST";
			public const string PendingAssignmentWhoToNotify = "PENDING_ASS_NOTIFY_LIST";
			/// <summary>
			/// The check position FIRST, SECOND or THIRD is part of the column name, so each
			/// position is its own column. The order lives in which column holds a value, not in
			/// the order of these declarations.
			/// </summary>
			public const string ApprovalEntityToCheckFirst = "APPROVAL_ENTITY_TO_CHECK_FIRST";
			public const string ApprovalEntityToCheckSecond = "APPROVAL_ENTITY_TO_CHECK_SECOND";
			public const string ApprovalEntityToCheckThird = "APPROVAL_ENTITY_TO_CHECK_THIRD";
			public const string ChangeApprovalEntityToCheckFirst = "CHANGE_APPROVAL_ENTITY_TO_CHECK_FIRST";
			public const string ChangeApprovalEntityToCheckSecond = "CHANGE_APPROVAL_ENTITY_TO_CHECK_SECOND";
			public const string ChangeApprovalEntityToCheckThird = "CHANGE_APPROVAL_ENTITY_TO_CHECK_THIRD";
			/// <summary>
			/// These change notifications name the event directly, such as CREATION, CLOSED or
			/// REASSIGNMENT, and end in _NOTIFY. The NOTIFY_ON_ constants above use different
			/// wording for their events, so the two sets cannot be matched by name.
			/// </summary>
			public const string ChangeCreationWhoToNotify = "CHANGE_CREATION_NOTIFY";
			public const string ChangeCustomerCreationWhoToNotify = "CHANGE_CUSTOMER_CREATION_NOTIFY";
			public const string ChangeClosedWhoToNotify = "CHANGE_CLOSED_NOTIFY";
			public const string ChangeWorkHistoryAddWhoToNotify = "CHANGE_ADD_WH_NOTIFY";
			public const string ChangeCustomerWorkHistoryAddWhoToNotify = "CHANGE_ADD_WH_CUSTOMER_NOTIFY";
			public const string ChangeReassignmentWhoToNotify = "CHANGE_REASSIGNMENT_NOTIFY";
			/// <summary>
			/// Each of the three dates has a WARNING_NOTIFY and a NOTIFY constant. The warning one
			/// shares its date with the DATE_WARNING_INTERVAL constant of the same name stem, for
			/// example REVIEW_DATE_WARNING_NOTIFY with REVIEW_DATE_WARNING_INTERVAL.
			/// </summary>
			public const string ScheduledImplementationWarningWhoToNotify = "SCHEDULED_IMP_DATE_WARNING_NOTIFY";
			public const string ScheduledImplementationWhoToNotify = "SCHEDULED_IMP_DATE_NOTIFY";
			public const string ReviewWarningWhoToNotify = "REVIEW_DATE_WARNING_NOTIFY";
			public const string ReviewWhoToNotify = "REVIEW_DATE_NOTIFY";
			public const string DueWarningWhoToNotify = "DUE_DATE_WARNING_NOTIFY";
			public const string DueWhoToNotify = "DUE_DATE_NOTIFY";
			/// <summary>
			/// ResultsRecorded stands alone, with one recipient column, no warning partner and no
			/// timing column.
			/// </summary>
			public const string ResultsRecordedWhoToNotify = "RESULTS_RECORDED_NOTIFY";
			/// <summary>
			/// The change versions of the converted and pending-assignment lists sit here rather
			/// than next to the other change recipient lists, so scanning the CHANGE_ block alone
			/// misses them.
			/// </summary>
			public const string ChangeConvertedWhoToNotify = "CHANGE_CONVERTED_NOTIFY_LIST";
			public const string ChangeConvertedWarningWhoToNotify = "CHANGE_CONVERTED_WARNING_NOTIFY_LIST";
			public const string ChangePendingAssignmentWhoToNotify = "CHANGE_PENDING_ASS_NOTIFY_LIST";
			/// <summary>
			/// The prefix comes first here, so the change versions read ID_CHANGE_ rather than
			/// CHANGE_. A search for names starting with CHANGE_ does not find them.
			/// </summary>
			public const string ApprovalCycleToRunFirstIdentifier = "ID_APPROVAL_CYCLE_TO_RUN_FIRST";
			public const string ApprovalCycleEntityCheckDefaultIdentifier = "ID_APPROVAL_CYCLE_ENTITY_CHECK_DEFAULT";
			public const string ApprovalCycleToRunLastIdentifier = "ID_APPROVAL_CYCLE_TO_RUN_LAST";
			public const string ChangeApprovalCycleToRunFirstIdentifier = "ID_CHANGE_APPROVAL_CYCLE_TO_RUN_FIRST";
			public const string ChangeApprovalCycleEntityCheckDefaultIdentifier = "ID_CHANGE_APPROVAL_CYCLE_ENTITY_CHECK_DEFAULT";
			/// <summary>
			/// This is the last constant. The ColumnInfo fields below restate the same names in the
			/// same order, starting again from ID.
			/// </summary>
			public const string ChangeApprovalCycleToRunLastIdentifier = "ID_CHANGE_APPROVAL_CYCLE_TO_RUN_LAST";

			// Values for Service Level Agreement schema in database
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			/// <summary>
			/// Every field pairs a schema column name with its parameter type. The quoted string
			/// has to match the table, while the C# field name can change without touching it. No
			/// initializer reads another field, so the order of these lines does not matter.
			/// </summary>
			public static readonly ColumnInfo NameColumn = new ColumnInfo("SLA_NAME", ParameterType.String, 50);
			/// <summary>
			/// The flags are bit columns: each is written as a bool and read back as one.
			/// </summary>
			public static readonly ColumnInfo IsDefaultColumn = new ColumnInfo("SLA_IS_DEFAULT", ParameterType.Bit, 1);
			/// <summary>
			/// Each weekday has its own start and end pair, and the seven pairs run Sunday to
			/// Saturday in SUN to SAT column order. The declared size of 4 matches the four bytes
			/// of an Int32.
			/// </summary>
			public static readonly ColumnInfo SundayStartTimeColumn = new ColumnInfo("SUN_TIME_START", ParameterType.Int32, 4);
			/// <summary>
			/// Each end field pairs with the start field just above it. The seven days give
			/// fourteen ColumnInfo fields, each with ParameterType.Int32 and size 4.
			/// </summary>
			public static readonly ColumnInfo SundayEndTimeColumn = new ColumnInfo("SUN_TIME_END", ParameterType.Int32, 4);
			public static readonly ColumnInfo MondayStartTimeColumn = new ColumnInfo("MON_TIME_START", ParameterType.Int32, 4);
			public static readonly ColumnInfo MondayEndTimeColumn = new ColumnInfo("MON_TIME_END", ParameterType.Int32, 4);
			public static readonly ColumnInfo TuesdayStartTimeColumn = new ColumnInfo("TUE_TIME_START", ParameterType.Int32, 4);
			public static readonly ColumnInfo TuesdayEndTimeColumn = new ColumnInfo("TUE_TIME_END", ParameterType.Int32, 4);
			public static readonly ColumnInfo WednesdayStartTimeColumn = new ColumnInfo("WED_TIME_START", ParameterType.Int32, 4);
			public static readonly ColumnInfo WednesdayEndTimeColumn = new ColumnInfo("WED_TIME_END", ParameterType.Int32, 4);
			public static readonly ColumnInfo ThursdayStartTimeColumn = new ColumnInfo("THU_TIME_START", ParameterType.Int32, 4);
			public static readonly ColumnInfo ThursdayEndTimeColumn = new ColumnInfo("THU_TIME_END", ParameterType.Int32, 4);
			public static readonly ColumnInfo FridayStartTimeColumn = new ColumnInfo("FRI_TIME_START", ParameterType.Int32, 4);
			public static readonly ColumnInfo FridayEndTimeColumn = new ColumnInfo("FRI_TIME_END", ParameterType.Int32, 4);
			public static readonly ColumnInfo SaturdayStartTimeColumn = new ColumnInfo("SAT_TIME_START", ParameterType.Int32, 4);
			/// <summary>
			/// Nothing in this mapping relates a start column to its end column, or one day to
			/// another. Each of the fourteen fields is an independent Int32 declaration.
			/// </summary>
			public static readonly ColumnInfo SaturdayEndTimeColumn = new ColumnInfo("SAT_TIME_END", ParameterType.Int32, 4);
			/// <summary>
			/// This flag controls whether the resolution goes into the closure message sent to the
			/// customer; it is a bit column like the other flags.
			/// </summary>
			public static readonly ColumnInfo IncludeResolutionInClosureNotificationColumn = new ColumnInfo("SEND_CLOSE_RES_TO_CUST", ParameterType.Bit, 1);
			/// <summary>
			/// The number in the IPn prefix gives the priority as the field names read it: IP1 is
			/// Low, IP2 Medium, IP3 High and IP4 Emergency. Each level has one threshold column and
			/// one warning-interval column.
			/// </summary>
			public static readonly ColumnInfo LowPriorityThresholdColumn = new ColumnInfo("IP1_EXCEED_THRESH", ParameterType.Int32, 4);
			/// <summary>
			/// Each interval column shares its level number with the threshold just above it.
			/// Swapping the two literals would still compile, since both are Int32 with size 4, so
			/// only the column text keeps them apart.
			/// </summary>
			public static readonly ColumnInfo LowPriorityWarningIntervalColumn = new ColumnInfo("IP1_WARNING_INTERVAL", ParameterType.Int32, 4);
			public static readonly ColumnInfo MediumPriorityThresholdColumn = new ColumnInfo("IP2_EXCEED_THRESH", ParameterType.Int32, 4);
			public static readonly ColumnInfo MediumPriorityWarningIntervalColumn = new ColumnInfo("IP2_WARNING_INTERVAL", ParameterType.Int32, 4);
			public static readonly ColumnInfo HighPriorityThresholdColumn = new ColumnInfo("IP3_EXCEED_THRESH", ParameterType.Int32, 4);
			public static readonly ColumnInfo HighPriorityWarningIntervalColumn = new ColumnInfo("IP3_WARNING_INTERVAL", ParameterType.Int32, 4);
			public static readonly ColumnInfo EmergencyPriorityThresholdColumn = new ColumnInfo("IP4_EXCEED_THRESH", ParameterType.Int32, 4);
			public static readonly ColumnInfo EmergencyPriorityWarningIntervalColumn = new ColumnInfo("IP4_WARNING_INTERVAL", ParameterType.Int32, 4);
			/// <summary>
			/// Only priority 4 has this extra column. Low, Medium and High carry a threshold and a
			/// warning interval only.
			/// </summary>
			public static readonly ColumnInfo EmergencyPriorityMaxEscalaionsColumn = new ColumnInfo("IP4_MAX_TIMESTAMP", ParameterType.Int32, 4);
			/// <summary>
			/// The number in the ARn prefix gives the routing stage, from AR1 (First) to AR4
			/// (Fourth). Each stage has its own threshold and warning interval, separate from the
			/// priority levels above.
			/// </summary>
			public static readonly ColumnInfo FirstAutoRouteThresholdColumn = new ColumnInfo("AR1_EXCEED_THRESH", ParameterType.Int32, 4);
			/// <summary>
			/// Routing intervals are built the same way as priority intervals, as Int32 with size
			/// 4. A miscopied stage number in one of these literals compiles cleanly and shows up
			/// only when the text is read.
			/// </summary>
			public static readonly ColumnInfo FirstAutoRouteWarningIntervalColumn = new ColumnInfo("AR1_WARNING_INTERVAL", ParameterType.Int32, 4);
			public static readonly ColumnInfo SecondAutoRouteThresholdColumn = new ColumnInfo("AR2_EXCEED_THRESH", ParameterType.Int32, 4);
			public static readonly ColumnInfo SecondAutoRouteWarningIntervalColumn = new ColumnInfo("AR2_WARNING_INTERVAL", ParameterType.Int32, 4);
			public static readonly ColumnInfo ThirdAutoRouteThresholdColumn = new ColumnInfo("AR3_EXCEED_THRESH", ParameterType.Int32, 4);
			public static readonly ColumnInfo ThirdAutoRouteWarningIntervalColumn = new ColumnInfo("AR3_WARNING_INTERVAL", ParameterType.Int32, 4);
			public static readonly ColumnInfo FourthAutoRouteThresholdColumn = new ColumnInfo("AR4_EXCEED_THRESH", ParameterType.Int32, 4);
			public static readonly ColumnInfo FourthAutoRouteWarningIntervalColumn = new ColumnInfo("AR4_WARNING_INTERVAL", ParameterType.Int32, 4);
			/// <summary>
			/// A CHANGE_ prefix marks the change-record copy of an incident setting.
			/// CHANGE_IP3_EXCEED_THRESH, for example, is the change counterpart of
			/// IP3_EXCEED_THRESH, so the two sets are read and written independently.
			/// </summary>
			public static readonly ColumnInfo ChangeLowPriorityThresholdColumn = new ColumnInfo("CHANGE_IP1_EXCEED_THRESH", ParameterType.Int32, 4);
			/// <summary>
			/// Each change field here uses the same ParameterType and size as its incident twin.
			/// Changing the type on one side has to be repeated on the other by hand.
			/// </summary>
			public static readonly ColumnInfo ChangeLowPriorityWarningIntervalColumn = new ColumnInfo("CHANGE_IP1_WARNING_INTERVAL", ParameterType.Int32, 4);
			public static readonly ColumnInfo ChangeMediumPriorityThresholdColumn = new ColumnInfo("CHANGE_IP2_EXCEED_THRESH", ParameterType.Int32, 4);
			public static readonly ColumnInfo ChangeMediumPriorityWarningIntervalColumn = new ColumnInfo("CHANGE_IP2_WARNING_INTERVAL", ParameterType.Int32, 4);
			public static readonly ColumnInfo ChangeHighPriorityThresholdColumn = new ColumnInfo("CHANGE_IP3_EXCEED_THRESH", ParameterType.Int32, 4);
			public static readonly ColumnInfo ChangeHighPriorityWarningIntervalColumn = new ColumnInfo("CHANGE_IP3_WARNING_INTERVAL", ParameterType.Int32, 4);
			public static readonly ColumnInfo ChangeEmergencyPriorityThresholdColumn = new ColumnInfo("CHANGE_IP4_EXCEED_THRESH", ParameterType.Int32, 4);
			public static readonly ColumnInfo ChangeEmergencyPriorityWarningIntervalColumn = new ColumnInfo("CHANGE_IP4_WARNING_INTERVAL", ParameterType.Int32, 4);
			/// <summary>
			/// The change max column is declared exactly like its incident counterpart, as Int32
			/// with size 4, and keeps the same identifier spelling with Change in front.
			/// </summary>
			public static readonly ColumnInfo ChangeEmergencyPriorityMaxEscalaionsColumn = new ColumnInfo("CHANGE_IP4_MAX_TIMESTAMP", ParameterType.Int32, 4);
			public static readonly ColumnInfo ChangeFirstAutoRouteThresholdColumn = new ColumnInfo("CHANGE_AR1_EXCEED_THRESH", ParameterType.Int32, 4);
			public static readonly ColumnInfo ChangeFirstAutoRouteWarningIntervalColumn = new ColumnInfo("CHANGE_AR1_WARNING_INTERVAL", ParameterType.Int32, 4);
			public static readonly ColumnInfo ChangeSecondAutoRouteThresholdColumn = new ColumnInfo("CHANGE_AR2_EXCEED_THRESH", ParameterType.Int32, 4);
			public static readonly ColumnInfo ChangeSecondAutoRouteWarningIntervalColumn = new ColumnInfo("CHANGE_AR2_WARNING_INTERVAL", ParameterType.Int32, 4);
			public static readonly ColumnInfo ChangeThirdAutoRouteThresholdColumn = new ColumnInfo("CHANGE_AR3_EXCEED_THRESH", ParameterType.Int32, 4);
			public static readonly ColumnInfo ChangeThirdAutoRouteWarningIntervalColumn = new ColumnInfo("CHANGE_AR3_WARNING_INTERVAL", ParameterType.Int32, 4);
			public static readonly ColumnInfo ChangeFourthAutoRouteThresholdColumn = new ColumnInfo("CHANGE_AR4_EXCEED_THRESH", ParameterType.Int32, 4);
			public static readonly ColumnInfo ChangeFourthAutoRouteWarningIntervalColumn = new ColumnInfo("CHANGE_AR4_WARNING_INTERVAL", ParameterType.Int32, 4);
			/// <summary>
			/// Closure and acknowledgment each have their own threshold and interval, apart from
			/// the priority and routing ones. There is no CHANGE_ copy of either in this table.
			/// </summary>
			public static readonly ColumnInfo ClosureExceededThresholdColumn = new ColumnInfo("CLOSE_EXCEED_THRESH", ParameterType.Int32, 4);
			/// <summary>
			/// The closure interval follows the threshold declared just above it, the same pairing
			/// as the priority levels.
			/// </summary>
			public static readonly ColumnInfo ClosureWarningIntervalColumn = new ColumnInfo("CLOSE_WARNING_INTERVAL", ParameterType.Int32, 4);
			/// <summary>
			/// The acknowledgment threshold and interval are Int32 with size 4, like the closure
			/// pair, while the acknowledgment recipient columns further down pass no size.
			/// </summary>
			public static readonly ColumnInfo AcknowledgmentExceededThresholdColumn = new ColumnInfo("ACKNOWLEDGMENT_EXCEED_THRESH", ParameterType.Int32, 4);
			public static readonly ColumnInfo AcknowledgmentWarningIntervalColumn = new ColumnInfo("ACKNOWLEDGMENT_WARNING_INTERVAL", ParameterType.Int32, 4);
			/// <summary>
			/// Incident and change approval are separate bit flags, so turning one on
			/// does not affect the other.
			/// </summary>
			public static readonly ColumnInfo ApprovalRequiredColumn = new ColumnInfo("REQUIRE_APPROVAL", ParameterType.Bit, 1);
			/// <summary>
			/// The change flag is a bit with size 1, like REQUIRE_APPROVAL, so it is stored and
			/// passed the same way under its own column name.
			/// </summary>
			public static readonly ColumnInfo ChangeApprovalRequiredColumn = new ColumnInfo("CHANGE_REQUIRE_APPROVAL", ParameterType.Bit, 1);
			/// <summary>
			/// This flag sits on the row itself, so a row marked for deletion is
			/// still present in the table.
			/// </summary>
			public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo("PENDING_DELETION", ParameterType.Bit, 1);
			/// <summary>
			/// The scheduled-implementation, review and due-date warnings each have one interval
			/// column and no threshold column. Their recipient lists appear further down as a
			/// WARNING_NOTIFY and NOTIFY pair per date.
			/// </summary>
			public static readonly ColumnInfo ScheduledImplementationDateWarningIntervalColumn = new ColumnInfo("SCHEDULED_IMP_DATE_WARNING_INTERVAL", ParameterType.Int32, 4);
			public static readonly ColumnInfo ReviewDateWarningIntervalColumn = new ColumnInfo("REVIEW_DATE_WARNING_INTERVAL", ParameterType.Int32, 4);
			public static readonly ColumnInfo DueDateWarningIntervalColumn = new ColumnInfo("DUE_DATE_WARNING_INTERVAL", ParameterType.Int32, 4);
			/// <summary>
			/// Unlike the per-day time columns, this Int32 and the two after it are declared
			/// without a size.
			/// </summary>
			public static readonly ColumnInfo DaysOpenColumn = new ColumnInfo("DAYS_ENABLED", ParameterType.Int32);
			/// <summary>
			/// EscalationTypeColumn binds the bare column TYPE and is typed Int32, so the
			/// escalation kind is held as a number rather than as text.
			/// </summary>
			public static readonly ColumnInfo EscalationTypeColumn = new ColumnInfo("TYPE", ParameterType.Int32);
			/// <summary>
			/// RouteMethodColumn, like the two fields before it, passes no size to ColumnInfo. It
			/// is one value per row, not one per AR stage.
			/// </summary>
			public static readonly ColumnInfo RouteMethodColumn = new ColumnInfo("AR_ROUTING_TYPE", ParameterType.Int32);
			/// <summary>
			/// Each notification recipient setting below is stored as a single Int32 column, not as
			/// a list of rows. Incident creation has three separate settings, split by whether the
			/// incident came from the desktop, from the customer or from received email.
			/// </summary>
			public static readonly ColumnInfo DesktopIncidentCreateWhoToNotifyColumn = new ColumnInfo("NOTIFY_ON_REP_CREATE", ParameterType.Int32);
			/// <summary>
			/// Like IdentifierColumn and the three fields before this group, these recipient fields
			/// pass no size argument, so ColumnInfo receives only a name and ParameterType.Int32.
			/// </summary>
			public static readonly ColumnInfo EudIncidentCreateWhoToNotifyColumn = new ColumnInfo("NOTIFY_ON_CUST_CREATE", ParameterType.Int32);
			public static readonly ColumnInfo EmailIncidentCreateWhoToNotifyColumn = new ColumnInfo("NOTIFY_ON_EMAIL_RECEIVE", ParameterType.Int32);
			/// <summary>
			/// Routing, customer-history, closure and reopen each get one recipient column, with no
			/// warning variant for these events.
			/// </summary>
			public static readonly ColumnInfo IncidentRouteWhoToNotifyColumn = new ColumnInfo("NOTIFY_ON_ROUTE", ParameterType.Int32);
			public static readonly ColumnInfo CustomerHistoryAddWhoToNotifyColumn = new ColumnInfo("NOTIFY_ON_CUST_HISTORY_ADD", ParameterType.Int32);
			public static readonly ColumnInfo IncidentClosureWhoToNotifyColumn = new ColumnInfo("NOTIFY_ON_CLOSE", ParameterType.Int32);
			public static readonly ColumnInfo IncidentReopenWhoToNotifyColumn = new ColumnInfo("NOTIFY_ON_REOPEN", ParameterType.Int32);
			/// <summary>
			/// Every priority level and routing stage has two recipient columns. The EXCEED list
			/// belongs to the threshold and the WARNING list to the warning interval, which mirrors
			/// the THRESH and INTERVAL columns declared above.
			/// </summary>
			public static readonly ColumnInfo LowPriorityWhoToNotifyColumn = new ColumnInfo("IP1_EXCEED_NOTIFY_LIST", ParameterType.Int32);
			/// <summary>
			/// A warning list follows its exceed list for the same level. IP1 is declared as EXCEED
			/// then WARNING, the same order as its threshold and interval.
			/// </summary>
			public static readonly ColumnInfo LowPriorityWarningWhoToNotifyColumn = new ColumnInfo("IP1_WARNING_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo MediumPriorityWhoToNotifyColumn = new ColumnInfo("IP2_EXCEED_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo MediumPriorityWarningWhoToNotifyColumn = new ColumnInfo("IP2_WARNING_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo HighPriorityWhoToNotifyColumn = new ColumnInfo("IP3_EXCEED_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo HighPriorityWarningWhoToNotifyColumn = new ColumnInfo("IP3_WARNING_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo EmergencyPriorityWhoToNotifyColumn = new ColumnInfo("IP4_EXCEED_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo EmergencyPriorityWarningWhoToNotifyColumn = new ColumnInfo("IP4_WARNING_NOTIFY_LIST", ParameterType.Int32);
			/// <summary>
			/// The auto-route lists use the same pair layout, and the AR number matches the
			/// threshold column that shares it: AR2_EXCEED_NOTIFY_LIST goes with AR2_EXCEED_THRESH.
			/// </summary>
			public static readonly ColumnInfo FirstAutoRouteWhoToNotifyColumn = new ColumnInfo("AR1_EXCEED_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo FirstAutoRouteWarningWhoToNotifyColumn = new ColumnInfo("AR1_WARNING_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo SecondAutoRouteWhoToNotifyColumn = new ColumnInfo("AR2_EXCEED_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo SecondAutoRouteWarningWhoToNotifyColumn = new ColumnInfo("AR2_WARNING_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo ThirdAutoRouteWhoToNotifyColumn = new ColumnInfo("AR3_EXCEED_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo ThirdAutoRouteWarningWhoToNotifyColumn = new ColumnInfo("AR3_WARNING_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo FourthAutoRouteWhoToNotifyColumn = new ColumnInfo("AR4_EXCEED_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo FourthAutoRouteWarningWhoToNotifyColumn = new ColumnInfo("AR4_WARNING_NOTIFY_LIST", ParameterType.Int32);
			/// <summary>
			/// These are the change-record recipient lists, mirroring the incident lists above with
			/// the CHANGE_ prefix and the same IPn and ARn numbering.
			/// </summary>
			public static readonly ColumnInfo ChangeLowPriorityWhoToNotifyColumn = new ColumnInfo("CHANGE_IP1_EXCEED_NOTIFY_LIST", ParameterType.Int32);
			/// <summary>
			/// Here IP1 to IP4 pair again with their CHANGE_ timing columns, for example
			/// CHANGE_IP2_WARNING_NOTIFY_LIST with CHANGE_IP2_WARNING_INTERVAL.
			/// </summary>
			public static readonly ColumnInfo ChangeLowPriorityWarningWhoToNotifyColumn = new ColumnInfo("CHANGE_IP1_WARNING_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo ChangeMediumPriorityWhoToNotifyColumn = new ColumnInfo("CHANGE_IP2_EXCEED_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo ChangeMediumPriorityWarningWhoToNotifyColumn = new ColumnInfo("CHANGE_IP2_WARNING_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo ChangeHighPriorityWhoToNotifyColumn = new ColumnInfo("CHANGE_IP3_EXCEED_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo ChangeHighPriorityWarningWhoToNotifyColumn = new ColumnInfo("CHANGE_IP3_WARNING_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo ChangeEmergencyPriorityWhoToNotifyColumn = new ColumnInfo("CHANGE_IP4_EXCEED_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo ChangeEmergencyPriorityWarningWhoToNotifyColumn = new ColumnInfo("CHANGE_IP4_WARNING_NOTIFY_LIST", ParameterType.Int32);
			/// <summary>
			/// CHANGE_AR1 starts the change routing lists. The pattern continues through
			/// CHANGE_AR4, with EXCEED then WARNING for each stage.
			/// </summary>
			public static readonly ColumnInfo ChangeFirstAutoRouteWhoToNotifyColumn = new ColumnInfo("CHANGE_AR1_EXCEED_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo ChangeFirstAutoRouteWarningWhoToNotifyColumn = new ColumnInfo("CHANGE_AR1_WARNING_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo ChangeChangeFirstAutoRouteWarningWhoToNotifyColumn = new ColumnInfo("CHANGE_AR1_WARNING_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo ChangeSecondAutoRouteWhoToNotifyColumn = new ColumnInfo("CHANGE_AR2_EXCEED_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo ChangeSecondAutoRouteWarningWhoToNotifyColumn = new ColumnInfo("CHANGE_AR2_WARNING_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo ChangeThirdAutoRouteWhoToNotifyColumn = new ColumnInfo("CHANGE_AR3_EXCEED_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo ChangeThirdAutoRouteWarningWhoToNotifyColumn = new ColumnInfo("CHANGE_AR3_WARNING_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo ChangeFourthAutoRouteWhoToNotifyColumn = new ColumnInfo("CHANGE_AR4_EXCEED_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo ChangeFourthAutoRouteWarningWhoToNotifyColumn = new ColumnInfo("CHANGE_AR4_WARNING_NOTIFY_LIST", ParameterType.Int32);
			/// <summary>
			/// The closure recipient columns have no size and no CHANGE_ copy, which matches the
			/// closure timing columns.
			/// </summary>
			public static readonly ColumnInfo ClosureExceededWhoToNotifyColumn = new ColumnInfo("CLOSE_EXCEED_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo ClosureWarningWhoToNotifyColumn = new ColumnInfo("CLOSE_WARNING_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo AcknowledgmentWhoToNotifyColumn = new ColumnInfo("ACKNOWLDEGMENT_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo AcknowledgmentExceededWhoToNotifyColumn = new ColumnInfo("ACKNOWLDEGMENT_EXCEED_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo AcknowledgmentWarningWhoToNotifyColumn = new ColumnInfo("ACKNOWLDEGMENT_WARNING_NOTIFY_LIST", ParameterType.Int32);
			/// <summary>
			/// Conversion and pending assignment have incident columns here and CHANGE_
			/// counterparts near the end of the list.
			/// </summary>
			public static readonly ColumnInfo ConvertedWhoToNotifyColumn = new ColumnInfo("CONVERTED_NOTIFY_LIST", ParameterType.Int32);
			/// <summary>
			/// Converted has a warning list but no interval column in this table, unlike the
			/// priority and routing warning lists.
			/// </summary>
			public static readonly ColumnInfo ConvertedWarningWhoToNotifyColumn = new ColumnInfo("CONVERTED_WARNING_NOTIFY_LIST", ParameterType.Int32);
			/// <summary>
			/// PendingAssignmentWhoToNotifyColumn is a single Int32 with no warning partner. Its
			/// change twin, CHANGE_PENDING_ASS_NOTIFY_LIST, is declared near the end.
			/// </summary>
			public static readonly ColumnInfo PendingAssignmentWhoToNotifyColumn = new ColumnInfo("PENDING_ASS_NOTIFY_LIST", ParameterType.Int32);
			/// <summary>
			/// The FIRST, SECOND and THIRD columns give the order in which approval entities are
			/// checked. Incident and change records each have their own set of three.
			/// </summary>
			public static readonly ColumnInfo ApprovalEntityToCheckFirstColumn = new ColumnInfo("APPROVAL_ENTITY_TO_CHECK_FIRST", ParameterType.Int32);
			public static readonly ColumnInfo ApprovalEntityToCheckSecondColumn = new ColumnInfo("APPROVAL_ENTITY_TO_CHECK_SECOND", ParameterType.Int32);
			public static readonly ColumnInfo ApprovalEntityToCheckThirdColumn = new ColumnInfo("APPROVAL_ENTITY_TO_CHECK_THIRD", ParameterType.Int32);
			/// <summary>
			/// The change set repeats the three positions under CHANGE_, so setting the incident
			/// check order leaves the change order as it was.
			/// </summary>
			public static readonly ColumnInfo ChangeApprovalEntityToCheckFirstColumn = new ColumnInfo("CHANGE_APPROVAL_ENTITY_TO_CHECK_FIRST", ParameterType.Int32);
			public static readonly ColumnInfo ChangeApprovalEntityToCheckSecondColumn = new ColumnInfo("CHANGE_APPROVAL_ENTITY_TO_CHECK_SECOND", ParameterType.Int32);
			public static readonly ColumnInfo ChangeApprovalEntityToCheckThirdColumn = new ColumnInfo("CHANGE_APPROVAL_ENTITY_TO_CHECK_THIRD", ParameterType.Int32);
			/// <summary>
			/// These change notifications cover creation, closure, history entries and
			/// reassignment. They use a _NOTIFY suffix rather than _NOTIFY_LIST, so column names
			/// cannot be derived from the incident ones by adding a prefix.
			/// </summary>
			public static readonly ColumnInfo ChangeCreationWhoToNotifyColumn = new ColumnInfo("CHANGE_CREATION_NOTIFY", ParameterType.Int32);
			/// <summary>
			/// Creation and customer creation are separate columns, so the two kinds of change
			/// creation carry separate recipient values.
			/// </summary>
			public static readonly ColumnInfo ChangeCustomerCreationWhoToNotifyColumn = new ColumnInfo("CHANGE_CUSTOMER_CREATION_NOTIFY", ParameterType.Int32);
			public static readonly ColumnInfo ChangeClosedWhoToNotifyColumn = new ColumnInfo("CHANGE_CLOSED_NOTIFY", ParameterType.Int32);
			/// <summary>
			/// Work-history additions also split into a general column and a customer column,
			/// CHANGE_ADD_WH_NOTIFY and CHANGE_ADD_WH_CUSTOMER_NOTIFY.
			/// </summary>
			public static readonly ColumnInfo ChangeWorkHistoryAddWhoToNotifyColumn = new ColumnInfo("CHANGE_ADD_WH_NOTIFY", ParameterType.Int32);
			public static readonly ColumnInfo ChangeCustomerWorkHistoryAddWhoToNotifyColumn = new ColumnInfo("CHANGE_ADD_WH_CUSTOMER_NOTIFY", ParameterType.Int32);
			public static readonly ColumnInfo ChangeReassignmentWhoToNotifyColumn = new ColumnInfo("CHANGE_REASSIGNMENT_NOTIFY", ParameterType.Int32);
			/// <summary>
			/// For each dated milestone, the WARNING column comes before the plain one, matching
			/// the interval columns declared earlier for the same three dates.
			/// </summary>
			public static readonly ColumnInfo ScheduledImplementationWarningWhoToNotifyColumn = new ColumnInfo("SCHEDULED_IMP_DATE_WARNING_NOTIFY", ParameterType.Int32);
			/// <summary>
			/// For each date, the plain NOTIFY column directly follows its WARNING column.
			/// </summary>
			public static readonly ColumnInfo ScheduledImplementationWhoToNotifyColumn = new ColumnInfo("SCHEDULED_IMP_DATE_NOTIFY", ParameterType.Int32);
			public static readonly ColumnInfo ReviewWarningWhoToNotifyColumn = new ColumnInfo("REVIEW_DATE_WARNING_NOTIFY", ParameterType.Int32);
			public static readonly ColumnInfo ReviewWhoToNotifyColumn = new ColumnInfo("REVIEW_DATE_NOTIFY", ParameterType.Int32);
			public static readonly ColumnInfo DueWarningWhoToNotifyColumn = new ColumnInfo("DUE_DATE_WARNING_NOTIFY", ParameterType.Int32);
			public static readonly ColumnInfo DueWhoToNotifyColumn = new ColumnInfo("DUE_DATE_NOTIFY", ParameterType.Int32);
			public static readonly ColumnInfo ResultsRecordedWhoToNotifyColumn = new ColumnInfo("RESULTS_RECORDED_NOTIFY", ParameterType.Int32);
			/// <summary>
			/// The change converted lists keep the _NOTIFY_LIST suffix of CONVERTED_NOTIFY_LIST,
			/// unlike the CHANGE_..._NOTIFY columns declared above.
			/// </summary>
			public static readonly ColumnInfo ChangeConvertedWhoToNotifyColumn = new ColumnInfo("CHANGE_CONVERTED_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo ChangeConvertedWarningWhoToNotifyColumn = new ColumnInfo("CHANGE_CONVERTED_WARNING_NOTIFY_LIST", ParameterType.Int32);
			public static readonly ColumnInfo ChangePendingAssignmentWhoToNotifyColumn = new ColumnInfo("CHANGE_PENDING_ASS_NOTIFY_LIST", ParameterType.Int32);
			/// <summary>
			/// These ID_ columns hold identifiers for the approval cycles to run first, by default
			/// and last. Incident and change records each get their own three.
			/// </summary>
			public static readonly ColumnInfo ApprovalCycleToRunFirstIdentifierColumn = new ColumnInfo("ID_APPROVAL_CYCLE_TO_RUN_FIRST", ParameterType.Int32);
			/// <summary>
			/// ENTITY_CHECK_DEFAULT sits between the first and last cycle and holds the same
			/// position in both the incident and change triples.
			/// </summary>
			public static readonly ColumnInfo ApprovalCycleEntityCheckDefaultIdentifierColumn = new ColumnInfo("ID_APPROVAL_CYCLE_ENTITY_CHECK_DEFAULT", ParameterType.Int32);
			public static readonly ColumnInfo ApprovalCycleToRunLastIdentifierColumn = new ColumnInfo("ID_APPROVAL_CYCLE_TO_RUN_LAST", ParameterType.Int32);
			/// <summary>
			/// The change triple puts CHANGE after ID_, matching the constants. Each is Int32 with
			/// no size, like the incident triple.
			/// </summary>
			public static readonly ColumnInfo ChangeApprovalCycleToRunFirstIdentifierColumn = new ColumnInfo("ID_CHANGE_APPROVAL_CYCLE_TO_RUN_FIRST", ParameterType.Int32);
			public static readonly ColumnInfo ChangeApprovalCycleEntityCheckDefaultIdentifierColumn = new ColumnInfo("ID_CHANGE_APPROVAL_CYCLE_ENTITY_CHECK_DEFAULT", ParameterType.Int32);
			/// <summary>
			/// This is the last ColumnInfo and closes the mapping. A new column added to the SLA
			/// table needs both a constant and a ColumnInfo entry like these before
			/// DataDefinitionsBase exposes it.
			/// </summary>
			public static readonly ColumnInfo ChangeApprovalCycleToRunLastIdentifierColumn = new ColumnInfo("ID_CHANGE_APPROVAL_CYCLE_TO_RUN_LAST", ParameterType.Int32);
		}
	}
}

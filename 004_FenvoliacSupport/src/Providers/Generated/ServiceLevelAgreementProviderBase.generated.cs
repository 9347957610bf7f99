/*
 * Writes the changed fields of a ServiceLevelAgreement back to its SLA row as a single
 * parameterised UPDATE. The entity's LoadSpan records a state for each property. For every
 * property whose state is Dirty, Update adds a named parameter to the shared DataAccessService and
 * appends a matching "[COLUMN] = @Param," clause. It then trims the trailing comma, adds a WHERE
 * clause on ID and executes the text. Because parameters build up on DataAccessService between
 * AddParameter and Execute, they are cleared in a finally block and before the one retry, which a
 * SqlException numbered 1205 triggers with retrying turned off.
 */
#region

using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using System.Xml.XPath;
using System.Xml.Serialization;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

#endregion


namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	///   This class provides base functionality related to
	///   <see cref="Fenvolia.cSupport.Entities.ServiceLevelAgreement">ServiceLevelAgreement</see> entity, which
	///   includes methods to <see cref = "Update(ServiceLevelAgreement)" /> an <paramref name = "serviceLevelAgreement" />.
	/// </summary>
	internal abstract partial class ServiceLevelAgreementProviderBase : ProviderBase
	{
		#region Update overloads

		/// <summary>
		///   Saves an <paramref name = "serviceLevelAgreement" />. Only specified properties are saved!
		/// </summary>
		private void Update(ServiceLevelAgreement serviceLevelAgreement, bool reTryOnSqlException)
		{
			// Both validation calls run before the try block, so if either throws, no parameter
			// has been added to DataAccessService yet. Every later line reads
			// serviceLevelAgreement.LoadSpan and its members without a null check of its own, so
			// within this method these two calls are the only guard on the entity and its
			// LoadSpan.
			ValidateEntity(serviceLevelAgreement, "serviceLevelAgreement");
			// The LoadSpan is validated separately from the entity because every column decision
			// below is read from it rather than from the entity's values.
			ValidateLoadSpan(serviceLevelAgreement.LoadSpan, "serviceLevelAgreement.LoadSpan");

			// IsBaseDirty is one summary flag on the LoadSpan. When it is false the method returns
			// before building any SQL, so no statement is sent and DataAccessService is not
			// touched. When it is true, the per-property State checks below decide which columns
			// go into the SET list.
			if (!serviceLevelAgreement.LoadSpan.IsBaseDirty) return;

			// The statement text is built in steps: this prefix, then one "[COLUMN] = @Param,"
			// fragment per dirty property, then a WHERE clause. Values never enter the text
			// itself; each is bound through a parameter whose name must match the placeholder
			// appended beside it. Example: with only Name and IsDefault dirty, the builder holds
			// "UPDATE SLA SET [SLA_NAME] = @Name,[SLA_IS_DEFAULT] = @IsDefault," before the
			// trailing comma is trimmed.
			var sql = new StringBuilder("UPDATE SLA SET ");

			// Everything from here until Execute adds parameters to the shared DataAccessService.
			// That is why the finally block clears them whether the statement succeeds, fails or
			// is retried.
			try
			{
				// Each block follows the same two steps: bind the current property value under a
				// parameter name, then append the column assignment that refers to it. Both halves
				// must stay together. A fragment alone would name an unbound parameter, and a
				// parameter alone would sit unused on the service. Properties in any LoadSpanState
				// other than Dirty are left out of the statement and keep the value the row
				// already holds.
				if (serviceLevelAgreement.LoadSpan.Name.State == LoadSpanState.Dirty)
				{
					// The second argument is the DataDefinitionsBase member named after the
					// property plus Column. A new column therefore needs a DataDefinitionsBase
					// member, a parameter name and a SQL fragment, all three kept in step with one
					// another.
					DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, serviceLevelAgreement.Name);
					// The "[{0}]{1}" format wraps the column name in square brackets, the T-SQL
					// way of quoting an identifier, and then appends the fixed " = @Name," text.
					// No space separates one fragment from the next; SQL Server accepts that after
					// a comma.
					sql.AppendFormat("[{0}]{1}", "SLA_NAME", " = @Name,");
				}

				// Each block is independent of the others, so any subset of properties can be
				// dirty at once. The SET list holds exactly those columns, in the order the blocks
				// appear here.
				if (serviceLevelAgreement.LoadSpan.IsDefault.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IsDefault", DataDefinitionsBase.IsDefaultColumn, serviceLevelAgreement.IsDefault);
					sql.AppendFormat("[{0}]{1}", "SLA_IS_DEFAULT", " = @IsDefault,");
				}

				// The fourteen blocks from here through SaturdayEndTime write a start time and an
				// end time for each day, Sunday first, into columns prefixed with a three-letter
				// day name. Start and end are written separately: a dirty start time with an
				// unchanged end time writes only the start column. No ordering between the two is
				// enforced here.
				if (serviceLevelAgreement.LoadSpan.SundayStartTime.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SundayStartTime", DataDefinitionsBase.SundayStartTimeColumn, serviceLevelAgreement.SundayStartTime);
					sql.AppendFormat("[{0}]{1}", "SUN_TIME_START", " = @SundayStartTime,");
				}

				// SundayEndTime closes the Sunday pair. The same start-then-end order repeats for
				// Monday through Saturday, each pair using its own day prefix.
				if (serviceLevelAgreement.LoadSpan.SundayEndTime.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SundayEndTime", DataDefinitionsBase.SundayEndTimeColumn, serviceLevelAgreement.SundayEndTime);
					sql.AppendFormat("[{0}]{1}", "SUN_TIME_END", " = @SundayEndTime,");
				}

				if (serviceLevelAgreement.LoadSpan.MondayStartTime.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MondayStartTime", DataDefinitionsBase.MondayStartTimeColumn, serviceLevelAgreement.MondayStartTime);
					sql.AppendFormat("[{0}]{1}", "MON_TIME_START", " = @MondayStartTime,");
				}

				if (serviceLevelAgreement.LoadSpan.MondayEndTime.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MondayEndTime", DataDefinitionsBase.MondayEndTimeColumn, serviceLevelAgreement.MondayEndTime);
					sql.AppendFormat("[{0}]{1}", "MON_TIME_END", " = @MondayEndTime,");
				}

				if (serviceLevelAgreement.LoadSpan.TuesdayStartTime.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@TuesdayStartTime", DataDefinitionsBase.TuesdayStartTimeColumn, serviceLevelAgreement.TuesdayStartTime);
					sql.AppendFormat("[{0}]{1}", "TUE_TIME_START", " = @TuesdayStartTime,");
				}

				if (serviceLevelAgreement.LoadSpan.TuesdayEndTime.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@TuesdayEndTime", DataDefinitionsBase.TuesdayEndTimeColumn, serviceLevelAgreement.TuesdayEndTime);
					sql.AppendFormat("[{0}]{1}", "TUE_TIME_END", " = @TuesdayEndTime,");
				}

				if (serviceLevelAgreement.LoadSpan.WednesdayStartTime.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WednesdayStartTime", DataDefinitionsBase.WednesdayStartTimeColumn, serviceLevelAgreement.WednesdayStartTime);
					sql.AppendFormat("[{0}]{1}", "WED_TIME_START", " = @WednesdayStartTime,");
				}

				if (serviceLevelAgreement.LoadSpan.WednesdayEndTime.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WednesdayEndTime", DataDefinitionsBase.WednesdayEndTimeColumn, serviceLevelAgreement.WednesdayEndTime);
					sql.AppendFormat("[{0}]{1}", "WED_TIME_END", " = @WednesdayEndTime,");
				}

				if (serviceLevelAgreement.LoadSpan.ThursdayStartTime.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ThursdayStartTime", DataDefinitionsBase.ThursdayStartTimeColumn, serviceLevelAgreement.ThursdayStartTime);
					sql.AppendFormat("[{0}]{1}", "THU_TIME_START", " = @ThursdayStartTime,");
				}

				if (serviceLevelAgreement.LoadSpan.ThursdayEndTime.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ThursdayEndTime", DataDefinitionsBase.ThursdayEndTimeColumn, serviceLevelAgreement.ThursdayEndTime);
					sql.AppendFormat("[{0}]{1}", "THU_TIME_END", " = @ThursdayEndTime,");
				}

				// Friday and Saturday finish the weekly schedule. DaysOpen, written further down
				// with an int cast to DAYS_ENABLED, is a separate column that these time blocks do
				// not read or change.
				if (serviceLevelAgreement.LoadSpan.FridayStartTime.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FridayStartTime", DataDefinitionsBase.FridayStartTimeColumn, serviceLevelAgreement.FridayStartTime);
					sql.AppendFormat("[{0}]{1}", "FRI_TIME_START", " = @FridayStartTime,");
				}

				if (serviceLevelAgreement.LoadSpan.FridayEndTime.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FridayEndTime", DataDefinitionsBase.FridayEndTimeColumn, serviceLevelAgreement.FridayEndTime);
					sql.AppendFormat("[{0}]{1}", "FRI_TIME_END", " = @FridayEndTime,");
				}

				if (serviceLevelAgreement.LoadSpan.SaturdayStartTime.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SaturdayStartTime", DataDefinitionsBase.SaturdayStartTimeColumn, serviceLevelAgreement.SaturdayStartTime);
					sql.AppendFormat("[{0}]{1}", "SAT_TIME_START", " = @SaturdayStartTime,");
				}

				if (serviceLevelAgreement.LoadSpan.SaturdayEndTime.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SaturdayEndTime", DataDefinitionsBase.SaturdayEndTimeColumn, serviceLevelAgreement.SaturdayEndTime);
					sql.AppendFormat("[{0}]{1}", "SAT_TIME_END", " = @SaturdayEndTime,");
				}

				// The property name and the column name differ here, as they do in most blocks.
				// The mapping from a property to its SQL column is visible only in these string
				// literals, so searching for a column means searching for the literal.
				if (serviceLevelAgreement.LoadSpan.IncludeResolutionInClosureNotification.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IncludeResolutionInClosureNotification", DataDefinitionsBase.IncludeResolutionInClosureNotificationColumn, serviceLevelAgreement.IncludeResolutionInClosureNotification);
					sql.AppendFormat("[{0}]{1}", "SEND_CLOSE_RES_TO_CUST", " = @IncludeResolutionInClosureNotification,");
				}

				// The thresholds and warning intervals from here through
				// EmergencyPriorityWarningInterval map four priority levels onto columns numbered
				// IP1 to IP4: Low to 1, Medium to 2, High to 3 and Emergency to 4. Each level has
				// an exceeded-threshold column and a warning-interval column, and the two are
				// written independently.
				if (serviceLevelAgreement.LoadSpan.LowPriorityThreshold.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@LowPriorityThreshold", DataDefinitionsBase.LowPriorityThresholdColumn, serviceLevelAgreement.LowPriorityThreshold);
					sql.AppendFormat("[{0}]{1}", "IP1_EXCEED_THRESH", " = @LowPriorityThreshold,");
				}

				if (serviceLevelAgreement.LoadSpan.LowPriorityWarningInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@LowPriorityWarningInterval", DataDefinitionsBase.LowPriorityWarningIntervalColumn, serviceLevelAgreement.LowPriorityWarningInterval);
					sql.AppendFormat("[{0}]{1}", "IP1_WARNING_INTERVAL", " = @LowPriorityWarningInterval,");
				}

				// The Medium level uses the IP2 columns, following the same
				// threshold-then-interval pattern as Low above.
				if (serviceLevelAgreement.LoadSpan.MediumPriorityThreshold.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MediumPriorityThreshold", DataDefinitionsBase.MediumPriorityThresholdColumn, serviceLevelAgreement.MediumPriorityThreshold);
					sql.AppendFormat("[{0}]{1}", "IP2_EXCEED_THRESH", " = @MediumPriorityThreshold,");
				}

				if (serviceLevelAgreement.LoadSpan.MediumPriorityWarningInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MediumPriorityWarningInterval", DataDefinitionsBase.MediumPriorityWarningIntervalColumn, serviceLevelAgreement.MediumPriorityWarningInterval);
					sql.AppendFormat("[{0}]{1}", "IP2_WARNING_INTERVAL", " = @MediumPriorityWarningInterval,");
				}

				// The High level uses the IP3 columns.
				if (serviceLevelAgreement.LoadSpan.HighPriorityThreshold.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@HighPriorityThreshold", DataDefinitionsBase.HighPriorityThresholdColumn, serviceLevelAgreement.HighPriorityThreshold);
					sql.AppendFormat("[{0}]{1}", "IP3_EXCEED_THRESH", " = @HighPriorityThreshold,");
				}

				if (serviceLevelAgreement.LoadSpan.HighPriorityWarningInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@HighPriorityWarningInterval", DataDefinitionsBase.HighPriorityWarningIntervalColumn, serviceLevelAgreement.HighPriorityWarningInterval);
					sql.AppendFormat("[{0}]{1}", "IP3_WARNING_INTERVAL", " = @HighPriorityWarningInterval,");
				}

				// The Emergency level uses the IP4 columns and is the only priority level with a
				// third setting, the one that follows.
				if (serviceLevelAgreement.LoadSpan.EmergencyPriorityThreshold.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@EmergencyPriorityThreshold", DataDefinitionsBase.EmergencyPriorityThresholdColumn, serviceLevelAgreement.EmergencyPriorityThreshold);
					sql.AppendFormat("[{0}]{1}", "IP4_EXCEED_THRESH", " = @EmergencyPriorityThreshold,");
				}

				if (serviceLevelAgreement.LoadSpan.EmergencyPriorityWarningInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@EmergencyPriorityWarningInterval", DataDefinitionsBase.EmergencyPriorityWarningIntervalColumn, serviceLevelAgreement.EmergencyPriorityWarningInterval);
					sql.AppendFormat("[{0}]{1}", "IP4_WARNING_INTERVAL", " = @EmergencyPriorityWarningInterval,");
				}

				// EmergencyPriorityMaxEscalaions has no counterpart on the lower levels. It is
				// written to the IP4_MAX_TIMESTAMP column and, like the other values before the
				// int-cast section, is bound exactly as read from the entity.
				if (serviceLevelAgreement.LoadSpan.EmergencyPriorityMaxEscalaions.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@EmergencyPriorityMaxEscalaions", DataDefinitionsBase.EmergencyPriorityMaxEscalaionsColumn, serviceLevelAgreement.EmergencyPriorityMaxEscalaions);
					sql.AppendFormat("[{0}]{1}", "IP4_MAX_TIMESTAMP", " = @EmergencyPriorityMaxEscalaions,");
				}

				// Four auto-route stages map onto AR1 to AR4 in the same way, First to 1 through
				// Fourth to 4. Each stage has an exceeded-threshold column and a warning-interval
				// column.
				if (serviceLevelAgreement.LoadSpan.FirstAutoRouteThreshold.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FirstAutoRouteThreshold", DataDefinitionsBase.FirstAutoRouteThresholdColumn, serviceLevelAgreement.FirstAutoRouteThreshold);
					sql.AppendFormat("[{0}]{1}", "AR1_EXCEED_THRESH", " = @FirstAutoRouteThreshold,");
				}

				if (serviceLevelAgreement.LoadSpan.FirstAutoRouteWarningInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FirstAutoRouteWarningInterval", DataDefinitionsBase.FirstAutoRouteWarningIntervalColumn, serviceLevelAgreement.FirstAutoRouteWarningInterval);
					sql.AppendFormat("[{0}]{1}", "AR1_WARNING_INTERVAL", " = @FirstAutoRouteWarningInterval,");
				}

				if (serviceLevelAgreement.LoadSpan.SecondAutoRouteThreshold.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SecondAutoRouteThreshold", DataDefinitionsBase.SecondAutoRouteThresholdColumn, serviceLevelAgreement.SecondAutoRouteThreshold);
					sql.AppendFormat("[{0}]{1}", "AR2_EXCEED_THRESH", " = @SecondAutoRouteThreshold,");
				}

				if (serviceLevelAgreement.LoadSpan.SecondAutoRouteWarningInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SecondAutoRouteWarningInterval", DataDefinitionsBase.SecondAutoRouteWarningIntervalColumn, serviceLevelAgreement.SecondAutoRouteWarningInterval);
					sql.AppendFormat("[{0}]{1}", "AR2_WARNING_INTERVAL", " = @SecondAutoRouteWarningInterval,");
				}

				if (serviceLevelAgreement.LoadSpan.ThirdAutoRouteThreshold.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ThirdAutoRouteThreshold", DataDefinitionsBase.ThirdAutoRouteThresholdColumn, serviceLevelAgreement.ThirdAutoRouteThreshold);
					sql.AppendFormat("[{0}]{1}", "AR3_EXCEED_THRESH", " = @ThirdAutoRouteThreshold,");
				}

				if (serviceLevelAgreement.LoadSpan.ThirdAutoRouteWarningInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ThirdAutoRouteWarningInterval", DataDefinitionsBase.ThirdAutoRouteWarningIntervalColumn, serviceLevelAgreement.ThirdAutoRouteWarningInterval);
					sql.AppendFormat("[{0}]{1}", "AR3_WARNING_INTERVAL", " = @ThirdAutoRouteWarningInterval,");
				}

				// The Fourth stage ends the auto-route values of the first settings set. The next
				// block begins the second set.
				if (serviceLevelAgreement.LoadSpan.FourthAutoRouteThreshold.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FourthAutoRouteThreshold", DataDefinitionsBase.FourthAutoRouteThresholdColumn, serviceLevelAgreement.FourthAutoRouteThreshold);
					sql.AppendFormat("[{0}]{1}", "AR4_EXCEED_THRESH", " = @FourthAutoRouteThreshold,");
				}

				if (serviceLevelAgreement.LoadSpan.FourthAutoRouteWarningInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FourthAutoRouteWarningInterval", DataDefinitionsBase.FourthAutoRouteWarningIntervalColumn, serviceLevelAgreement.FourthAutoRouteWarningInterval);
					sql.AppendFormat("[{0}]{1}", "AR4_WARNING_INTERVAL", " = @FourthAutoRouteWarningInterval,");
				}

				// The blocks prefixed Change, from here to ChangeFourthAutoRouteWarningInterval,
				// repeat the priority and auto-route settings for a second set of columns whose
				// names start with CHANGE_. This includes a second MaxEscalaions value for level
				// 4. Each set is spelled out separately, so adding a level or stage means editing
				// both.
				if (serviceLevelAgreement.LoadSpan.ChangeLowPriorityThreshold.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeLowPriorityThreshold", DataDefinitionsBase.ChangeLowPriorityThresholdColumn, serviceLevelAgreement.ChangeLowPriorityThreshold);
					sql.AppendFormat("[{0}]{1}", "CHANGE_IP1_EXCEED_THRESH", " = @ChangeLowPriorityThreshold,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeLowPriorityWarningInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeLowPriorityWarningInterval", DataDefinitionsBase.ChangeLowPriorityWarningIntervalColumn, serviceLevelAgreement.ChangeLowPriorityWarningInterval);
					sql.AppendFormat("[{0}]{1}", "CHANGE_IP1_WARNING_INTERVAL", " = @ChangeLowPriorityWarningInterval,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeMediumPriorityThreshold.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeMediumPriorityThreshold", DataDefinitionsBase.ChangeMediumPriorityThresholdColumn, serviceLevelAgreement.ChangeMediumPriorityThreshold);
					sql.AppendFormat("[{0}]{1}", "CHANGE_IP2_EXCEED_THRESH", " = @ChangeMediumPriorityThreshold,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeMediumPriorityWarningInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeMediumPriorityWarningInterval", DataDefinitionsBase.ChangeMediumPriorityWarningIntervalColumn, serviceLevelAgreement.ChangeMediumPriorityWarningInterval);
					sql.AppendFormat("[{0}]{1}", "CHANGE_IP2_WARNING_INTERVAL", " = @ChangeMediumPriorityWarningInterval,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeHighPriorityThreshold.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeHighPriorityThreshold", DataDefinitionsBase.ChangeHighPriorityThresholdColumn, serviceLevelAgreement.ChangeHighPriorityThreshold);
					sql.AppendFormat("[{0}]{1}", "CHANGE_IP3_EXCEED_THRESH", " = @ChangeHighPriorityThreshold,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeHighPriorityWarningInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeHighPriorityWarningInterval", DataDefinitionsBase.ChangeHighPriorityWarningIntervalColumn, serviceLevelAgreement.ChangeHighPriorityWarningInterval);
					sql.AppendFormat("[{0}]{1}", "CHANGE_IP3_WARNING_INTERVAL", " = @ChangeHighPriorityWarningInterval,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeEmergencyPriorityThreshold.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeEmergencyPriorityThreshold", DataDefinitionsBase.ChangeEmergencyPriorityThresholdColumn, serviceLevelAgreement.ChangeEmergencyPriorityThreshold);
					sql.AppendFormat("[{0}]{1}", "CHANGE_IP4_EXCEED_THRESH", " = @ChangeEmergencyPriorityThreshold,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeEmergencyPriorityWarningInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeEmergencyPriorityWarningInterval", DataDefinitionsBase.ChangeEmergencyPriorityWarningIntervalColumn, serviceLevelAgreement.ChangeEmergencyPriorityWarningInterval);
					sql.AppendFormat("[{0}]{1}", "CHANGE_IP4_WARNING_INTERVAL", " = @ChangeEmergencyPriorityWarningInterval,");
				}

				// This is the Change-set counterpart of EmergencyPriorityMaxEscalaions, written to
				// CHANGE_IP4_MAX_TIMESTAMP.
				if (serviceLevelAgreement.LoadSpan.ChangeEmergencyPriorityMaxEscalaions.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeEmergencyPriorityMaxEscalaions", DataDefinitionsBase.ChangeEmergencyPriorityMaxEscalaionsColumn, serviceLevelAgreement.ChangeEmergencyPriorityMaxEscalaions);
					sql.AppendFormat("[{0}]{1}", "CHANGE_IP4_MAX_TIMESTAMP", " = @ChangeEmergencyPriorityMaxEscalaions,");
				}

				// The Change-set auto-route stages use CHANGE_AR1 through CHANGE_AR4, numbered
				// like the first set.
				if (serviceLevelAgreement.LoadSpan.ChangeFirstAutoRouteThreshold.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeFirstAutoRouteThreshold", DataDefinitionsBase.ChangeFirstAutoRouteThresholdColumn, serviceLevelAgreement.ChangeFirstAutoRouteThreshold);
					sql.AppendFormat("[{0}]{1}", "CHANGE_AR1_EXCEED_THRESH", " = @ChangeFirstAutoRouteThreshold,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeFirstAutoRouteWarningInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeFirstAutoRouteWarningInterval", DataDefinitionsBase.ChangeFirstAutoRouteWarningIntervalColumn, serviceLevelAgreement.ChangeFirstAutoRouteWarningInterval);
					sql.AppendFormat("[{0}]{1}", "CHANGE_AR1_WARNING_INTERVAL", " = @ChangeFirstAutoRouteWarningInterval,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeSecondAutoRouteThreshold.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeSecondAutoRouteThreshold", DataDefinitionsBase.ChangeSecondAutoRouteThresholdColumn, serviceLevelAgreement.ChangeSecondAutoRouteThreshold);
					sql.AppendFormat("[{0}]{1}", "CHANGE_AR2_EXCEED_THRESH", " = @ChangeSecondAutoRouteThreshold,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeSecondAutoRouteWarningInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeSecondAutoRouteWarningInterval", DataDefinitionsBase.ChangeSecondAutoRouteWarningIntervalColumn, serviceLevelAgreement.ChangeSecondAutoRouteWarningInterval);
					sql.AppendFormat("[{0}]{1}", "CHANGE_AR2_WARNING_INTERVAL", " = @ChangeSecondAutoRouteWarningInterval,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeThirdAutoRouteThreshold.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeThirdAutoRouteThreshold", DataDefinitionsBase.ChangeThirdAutoRouteThresholdColumn, serviceLevelAgreement.ChangeThirdAutoRouteThreshold);
					sql.AppendFormat("[{0}]{1}", "CHANGE_AR3_EXCEED_THRESH", " = @ChangeThirdAutoRouteThreshold,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeThirdAutoRouteWarningInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeThirdAutoRouteWarningInterval", DataDefinitionsBase.ChangeThirdAutoRouteWarningIntervalColumn, serviceLevelAgreement.ChangeThirdAutoRouteWarningInterval);
					sql.AppendFormat("[{0}]{1}", "CHANGE_AR3_WARNING_INTERVAL", " = @ChangeThirdAutoRouteWarningInterval,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeFourthAutoRouteThreshold.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeFourthAutoRouteThreshold", DataDefinitionsBase.ChangeFourthAutoRouteThresholdColumn, serviceLevelAgreement.ChangeFourthAutoRouteThreshold);
					sql.AppendFormat("[{0}]{1}", "CHANGE_AR4_EXCEED_THRESH", " = @ChangeFourthAutoRouteThreshold,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeFourthAutoRouteWarningInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeFourthAutoRouteWarningInterval", DataDefinitionsBase.ChangeFourthAutoRouteWarningIntervalColumn, serviceLevelAgreement.ChangeFourthAutoRouteWarningInterval);
					sql.AppendFormat("[{0}]{1}", "CHANGE_AR4_WARNING_INTERVAL", " = @ChangeFourthAutoRouteWarningInterval,");
				}

				// Closure and acknowledgment each have an exceeded threshold and a warning
				// interval, stored in columns prefixed CLOSE_ and ACKNOWLEDGMENT_. These belong to
				// no priority level and no auto-route stage.
				if (serviceLevelAgreement.LoadSpan.ClosureExceededThreshold.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ClosureExceededThreshold", DataDefinitionsBase.ClosureExceededThresholdColumn, serviceLevelAgreement.ClosureExceededThreshold);
					sql.AppendFormat("[{0}]{1}", "CLOSE_EXCEED_THRESH", " = @ClosureExceededThreshold,");
				}

				if (serviceLevelAgreement.LoadSpan.ClosureWarningInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ClosureWarningInterval", DataDefinitionsBase.ClosureWarningIntervalColumn, serviceLevelAgreement.ClosureWarningInterval);
					sql.AppendFormat("[{0}]{1}", "CLOSE_WARNING_INTERVAL", " = @ClosureWarningInterval,");
				}

				if (serviceLevelAgreement.LoadSpan.AcknowledgmentExceededThreshold.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AcknowledgmentExceededThreshold", DataDefinitionsBase.AcknowledgmentExceededThresholdColumn, serviceLevelAgreement.AcknowledgmentExceededThreshold);
					sql.AppendFormat("[{0}]{1}", "ACKNOWLEDGMENT_EXCEED_THRESH", " = @AcknowledgmentExceededThreshold,");
				}

				if (serviceLevelAgreement.LoadSpan.AcknowledgmentWarningInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AcknowledgmentWarningInterval", DataDefinitionsBase.AcknowledgmentWarningIntervalColumn, serviceLevelAgreement.AcknowledgmentWarningInterval);
					sql.AppendFormat("[{0}]{1}", "ACKNOWLEDGMENT_WARNING_INTERVAL", " = @AcknowledgmentWarningInterval,");
				}

				// The approval-required values for the two settings sets and PendingDeletion are
				// passed as read from the entity, without the int cast used from DaysOpen onward.
				if (serviceLevelAgreement.LoadSpan.ApprovalRequired.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ApprovalRequired", DataDefinitionsBase.ApprovalRequiredColumn, serviceLevelAgreement.ApprovalRequired);
					sql.AppendFormat("[{0}]{1}", "REQUIRE_APPROVAL", " = @ApprovalRequired,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeApprovalRequired.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeApprovalRequired", DataDefinitionsBase.ChangeApprovalRequiredColumn, serviceLevelAgreement.ChangeApprovalRequired);
					sql.AppendFormat("[{0}]{1}", "CHANGE_REQUIRE_APPROVAL", " = @ChangeApprovalRequired,");
				}

				// PendingDeletion is written like any other dirty column. Nothing in this method
				// acts on its value beyond storing it.
				if (serviceLevelAgreement.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, serviceLevelAgreement.PendingDeletion);
					sql.AppendFormat("[{0}]{1}", "PENDING_DELETION", " = @PendingDeletion,");
				}

				// Three warning intervals, for scheduled implementation, review and due dates,
				// close the run of values passed without conversion. They pair with the warning
				// and due recipient settings written near the end of the method.
				if (serviceLevelAgreement.LoadSpan.ScheduledImplementationDateWarningInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ScheduledImplementationDateWarningInterval", DataDefinitionsBase.ScheduledImplementationDateWarningIntervalColumn, serviceLevelAgreement.ScheduledImplementationDateWarningInterval);
					sql.AppendFormat("[{0}]{1}", "SCHEDULED_IMP_DATE_WARNING_INTERVAL", " = @ScheduledImplementationDateWarningInterval,");
				}

				if (serviceLevelAgreement.LoadSpan.ReviewDateWarningInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ReviewDateWarningInterval", DataDefinitionsBase.ReviewDateWarningIntervalColumn, serviceLevelAgreement.ReviewDateWarningInterval);
					sql.AppendFormat("[{0}]{1}", "REVIEW_DATE_WARNING_INTERVAL", " = @ReviewDateWarningInterval,");
				}

				if (serviceLevelAgreement.LoadSpan.DueDateWarningInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@DueDateWarningInterval", DataDefinitionsBase.DueDateWarningIntervalColumn, serviceLevelAgreement.DueDateWarningInterval);
					sql.AppendFormat("[{0}]{1}", "DUE_DATE_WARNING_INTERVAL", " = @DueDateWarningInterval,");
				}

				// Every property from here through ChangePendingAssignmentWhoToNotify is cast to
				// int before binding, so the parameter holds a plain integer. If such a property
				// is an enumeration, the stored number is its underlying value, and changing those
				// underlying values changes what rows already stored mean.
				if (serviceLevelAgreement.LoadSpan.DaysOpen.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@DaysOpen", DataDefinitionsBase.DaysOpenColumn, (int)serviceLevelAgreement.DaysOpen);
					sql.AppendFormat("[{0}]{1}", "DAYS_ENABLED", " = @DaysOpen,");
				}

				// EscalationType is stored in the column named TYPE, and RouteMethod, next, in
				// AR_ROUTING_TYPE. Both go through the same int cast.
				if (serviceLevelAgreement.LoadSpan.EscalationType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@EscalationType", DataDefinitionsBase.EscalationTypeColumn, (int)serviceLevelAgreement.EscalationType);
					sql.AppendFormat("[{0}]{1}", "TYPE", " = @EscalationType,");
				}

				if (serviceLevelAgreement.LoadSpan.RouteMethod.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@RouteMethod", DataDefinitionsBase.RouteMethodColumn, (int)serviceLevelAgreement.RouteMethod);
					sql.AppendFormat("[{0}]{1}", "AR_ROUTING_TYPE", " = @RouteMethod,");
				}

				// The WhoToNotify values from here on each select the recipients for one event or
				// threshold. The first seven cover incident creation through the Desktop, Eud and
				// Email paths, routing, customer history additions, closure and reopening, each in
				// its own NOTIFY_ON_ column.
				if (serviceLevelAgreement.LoadSpan.DesktopIncidentCreateWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@DesktopIncidentCreateWhoToNotify", DataDefinitionsBase.DesktopIncidentCreateWhoToNotifyColumn, (int)serviceLevelAgreement.DesktopIncidentCreateWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "NOTIFY_ON_REP_CREATE", " = @DesktopIncidentCreateWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.EudIncidentCreateWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@EudIncidentCreateWhoToNotify", DataDefinitionsBase.EudIncidentCreateWhoToNotifyColumn, (int)serviceLevelAgreement.EudIncidentCreateWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "NOTIFY_ON_CUST_CREATE", " = @EudIncidentCreateWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.EmailIncidentCreateWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@EmailIncidentCreateWhoToNotify", DataDefinitionsBase.EmailIncidentCreateWhoToNotifyColumn, (int)serviceLevelAgreement.EmailIncidentCreateWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "NOTIFY_ON_EMAIL_RECEIVE", " = @EmailIncidentCreateWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.IncidentRouteWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IncidentRouteWhoToNotify", DataDefinitionsBase.IncidentRouteWhoToNotifyColumn, (int)serviceLevelAgreement.IncidentRouteWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "NOTIFY_ON_ROUTE", " = @IncidentRouteWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.CustomerHistoryAddWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@CustomerHistoryAddWhoToNotify", DataDefinitionsBase.CustomerHistoryAddWhoToNotifyColumn, (int)serviceLevelAgreement.CustomerHistoryAddWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "NOTIFY_ON_CUST_HISTORY_ADD", " = @CustomerHistoryAddWhoToNotify,");
				}
				
				if (serviceLevelAgreement.LoadSpan.IncidentClosureWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IncidentClosureWhoToNotify", DataDefinitionsBase.IncidentClosureWhoToNotifyColumn, (int)serviceLevelAgreement.IncidentClosureWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "NOTIFY_ON_CLOSE", " = @IncidentClosureWhoToNotify,");
				}
				
				if (serviceLevelAgreement.LoadSpan.IncidentReopenWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IncidentReopenWhoToNotify", DataDefinitionsBase.IncidentReopenWhoToNotifyColumn, (int)serviceLevelAgreement.IncidentReopenWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "NOTIFY_ON_REOPEN", " = @IncidentReopenWhoToNotify,");
				}
				
				// The recipient settings for exceeding, and for the warning before, each priority
				// threshold use the same IP1 to IP4 numbering as the threshold columns above. The
				// pair for one level therefore shares its number with that level's threshold and
				// interval.
				if (serviceLevelAgreement.LoadSpan.LowPriorityWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@LowPriorityWhoToNotify", DataDefinitionsBase.LowPriorityWhoToNotifyColumn, (int)serviceLevelAgreement.LowPriorityWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "IP1_EXCEED_NOTIFY_LIST", " = @LowPriorityWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.LowPriorityWarningWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@LowPriorityWarningWhoToNotify", DataDefinitionsBase.LowPriorityWarningWhoToNotifyColumn, (int)serviceLevelAgreement.LowPriorityWarningWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "IP1_WARNING_NOTIFY_LIST", " = @LowPriorityWarningWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.MediumPriorityWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MediumPriorityWhoToNotify", DataDefinitionsBase.MediumPriorityWhoToNotifyColumn, (int)serviceLevelAgreement.MediumPriorityWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "IP2_EXCEED_NOTIFY_LIST", " = @MediumPriorityWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.MediumPriorityWarningWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MediumPriorityWarningWhoToNotify", DataDefinitionsBase.MediumPriorityWarningWhoToNotifyColumn, (int)serviceLevelAgreement.MediumPriorityWarningWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "IP2_WARNING_NOTIFY_LIST", " = @MediumPriorityWarningWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.HighPriorityWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@HighPriorityWhoToNotify", DataDefinitionsBase.HighPriorityWhoToNotifyColumn, (int)serviceLevelAgreement.HighPriorityWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "IP3_EXCEED_NOTIFY_LIST", " = @HighPriorityWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.HighPriorityWarningWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@HighPriorityWarningWhoToNotify", DataDefinitionsBase.HighPriorityWarningWhoToNotifyColumn, (int)serviceLevelAgreement.HighPriorityWarningWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "IP3_WARNING_NOTIFY_LIST", " = @HighPriorityWarningWhoToNotify,");
				}

				// The Emergency recipient pair uses IP4. Unlike the thresholds, there is no
				// recipient setting tied to MaxEscalaions.
				if (serviceLevelAgreement.LoadSpan.EmergencyPriorityWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@EmergencyPriorityWhoToNotify", DataDefinitionsBase.EmergencyPriorityWhoToNotifyColumn, (int)serviceLevelAgreement.EmergencyPriorityWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "IP4_EXCEED_NOTIFY_LIST", " = @EmergencyPriorityWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.EmergencyPriorityWarningWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@EmergencyPriorityWarningWhoToNotify", DataDefinitionsBase.EmergencyPriorityWarningWhoToNotifyColumn, (int)serviceLevelAgreement.EmergencyPriorityWarningWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "IP4_WARNING_NOTIFY_LIST", " = @EmergencyPriorityWarningWhoToNotify,");
				}

				// The auto-route recipient pairs use AR1 to AR4, matching the auto-route threshold
				// columns, with an exceeded list and a warning list for each stage.
				if (serviceLevelAgreement.LoadSpan.FirstAutoRouteWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FirstAutoRouteWhoToNotify", DataDefinitionsBase.FirstAutoRouteWhoToNotifyColumn, (int)serviceLevelAgreement.FirstAutoRouteWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "AR1_EXCEED_NOTIFY_LIST", " = @FirstAutoRouteWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.FirstAutoRouteWarningWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FirstAutoRouteWarningWhoToNotify", DataDefinitionsBase.FirstAutoRouteWarningWhoToNotifyColumn, (int)serviceLevelAgreement.FirstAutoRouteWarningWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "AR1_WARNING_NOTIFY_LIST", " = @FirstAutoRouteWarningWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.SecondAutoRouteWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SecondAutoRouteWhoToNotify", DataDefinitionsBase.SecondAutoRouteWhoToNotifyColumn, (int)serviceLevelAgreement.SecondAutoRouteWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "AR2_EXCEED_NOTIFY_LIST", " = @SecondAutoRouteWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.SecondAutoRouteWarningWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SecondAutoRouteWarningWhoToNotify", DataDefinitionsBase.SecondAutoRouteWarningWhoToNotifyColumn, (int)serviceLevelAgreement.SecondAutoRouteWarningWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "AR2_WARNING_NOTIFY_LIST", " = @SecondAutoRouteWarningWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ThirdAutoRouteWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ThirdAutoRouteWhoToNotify", DataDefinitionsBase.ThirdAutoRouteWhoToNotifyColumn, (int)serviceLevelAgreement.ThirdAutoRouteWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "AR3_EXCEED_NOTIFY_LIST", " = @ThirdAutoRouteWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ThirdAutoRouteWarningWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ThirdAutoRouteWarningWhoToNotify", DataDefinitionsBase.ThirdAutoRouteWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ThirdAutoRouteWarningWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "AR3_WARNING_NOTIFY_LIST", " = @ThirdAutoRouteWarningWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.FourthAutoRouteWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FourthAutoRouteWhoToNotify", DataDefinitionsBase.FourthAutoRouteWhoToNotifyColumn, (int)serviceLevelAgreement.FourthAutoRouteWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "AR4_EXCEED_NOTIFY_LIST", " = @FourthAutoRouteWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.FourthAutoRouteWarningWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FourthAutoRouteWarningWhoToNotify", DataDefinitionsBase.FourthAutoRouteWarningWhoToNotifyColumn, (int)serviceLevelAgreement.FourthAutoRouteWarningWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "AR4_WARNING_NOTIFY_LIST", " = @FourthAutoRouteWarningWhoToNotify,");
				}

				// The Change-prefixed recipient settings mirror the eight priority and eight
				// auto-route recipient settings above into CHANGE_ columns, numbered the same way.
				if (serviceLevelAgreement.LoadSpan.ChangeLowPriorityWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeLowPriorityWhoToNotify", DataDefinitionsBase.ChangeLowPriorityWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeLowPriorityWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_IP1_EXCEED_NOTIFY_LIST", " = @ChangeLowPriorityWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeLowPriorityWarningWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeLowPriorityWarningWhoToNotify", DataDefinitionsBase.ChangeLowPriorityWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeLowPriorityWarningWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_IP1_WARNING_NOTIFY_LIST", " = @ChangeLowPriorityWarningWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeMediumPriorityWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeMediumPriorityWhoToNotify", DataDefinitionsBase.ChangeMediumPriorityWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeMediumPriorityWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_IP2_EXCEED_NOTIFY_LIST", " = @ChangeMediumPriorityWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeMediumPriorityWarningWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeMediumPriorityWarningWhoToNotify", DataDefinitionsBase.ChangeMediumPriorityWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeMediumPriorityWarningWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_IP2_WARNING_NOTIFY_LIST", " = @ChangeMediumPriorityWarningWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeHighPriorityWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeHighPriorityWhoToNotify", DataDefinitionsBase.ChangeHighPriorityWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeHighPriorityWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_IP3_EXCEED_NOTIFY_LIST", " = @ChangeHighPriorityWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeHighPriorityWarningWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeHighPriorityWarningWhoToNotify", DataDefinitionsBase.ChangeHighPriorityWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeHighPriorityWarningWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_IP3_WARNING_NOTIFY_LIST", " = @ChangeHighPriorityWarningWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeEmergencyPriorityWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeEmergencyPriorityWhoToNotify", DataDefinitionsBase.ChangeEmergencyPriorityWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeEmergencyPriorityWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_IP4_EXCEED_NOTIFY_LIST", " = @ChangeEmergencyPriorityWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeEmergencyPriorityWarningWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeEmergencyPriorityWarningWhoToNotify", DataDefinitionsBase.ChangeEmergencyPriorityWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeEmergencyPriorityWarningWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_IP4_WARNING_NOTIFY_LIST", " = @ChangeEmergencyPriorityWarningWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeFirstAutoRouteWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeFirstAutoRouteWhoToNotify", DataDefinitionsBase.ChangeFirstAutoRouteWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeFirstAutoRouteWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_AR1_EXCEED_NOTIFY_LIST", " = @ChangeFirstAutoRouteWhoToNotify,");
				}

				// ChangeFirstAutoRouteWarningWhoToNotify and the block after it both target
				// CHANGE_AR1_WARNING_NOTIFY_LIST, so their relative order decides which property
				// wins when both are dirty.
				if (serviceLevelAgreement.LoadSpan.ChangeFirstAutoRouteWarningWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeFirstAutoRouteWarningWhoToNotify", DataDefinitionsBase.ChangeFirstAutoRouteWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeFirstAutoRouteWarningWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_AR1_WARNING_NOTIFY_LIST", " = @ChangeFirstAutoRouteWarningWhoToNotify,");
				}

				// This property writes the same CHANGE_AR1_WARNING_NOTIFY_LIST column as the block
				// above, so it is added only when that block did not run. The extra condition
				// keeps the column from appearing twice in the SET list, which SQL Server rejects.
				// Example: with both dirty, ChangeFirstAutoRouteWarningWhoToNotify is written and
				// this value is skipped. With only this one dirty, its value goes to that column
				// under its own parameter name.
				if (serviceLevelAgreement.LoadSpan.ChangeChangeFirstAutoRouteWarningWhoToNotify.State == LoadSpanState.Dirty && serviceLevelAgreement.LoadSpan.ChangeFirstAutoRouteWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeChangeFirstAutoRouteWarningWhoToNotify", DataDefinitionsBase.ChangeChangeFirstAutoRouteWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeChangeFirstAutoRouteWarningWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_AR1_WARNING_NOTIFY_LIST", " = @ChangeChangeFirstAutoRouteWarningWhoToNotify,");
				}

				// The remaining Change-set auto-route stages, Second through Fourth, each have a
				// single property per column, with no alternate property like the one above.
				if (serviceLevelAgreement.LoadSpan.ChangeSecondAutoRouteWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeSecondAutoRouteWhoToNotify", DataDefinitionsBase.ChangeSecondAutoRouteWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeSecondAutoRouteWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_AR2_EXCEED_NOTIFY_LIST", " = @ChangeSecondAutoRouteWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeSecondAutoRouteWarningWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeSecondAutoRouteWarningWhoToNotify", DataDefinitionsBase.ChangeSecondAutoRouteWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeSecondAutoRouteWarningWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_AR2_WARNING_NOTIFY_LIST", " = @ChangeSecondAutoRouteWarningWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeThirdAutoRouteWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeThirdAutoRouteWhoToNotify", DataDefinitionsBase.ChangeThirdAutoRouteWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeThirdAutoRouteWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_AR3_EXCEED_NOTIFY_LIST", " = @ChangeThirdAutoRouteWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeThirdAutoRouteWarningWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeThirdAutoRouteWarningWhoToNotify", DataDefinitionsBase.ChangeThirdAutoRouteWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeThirdAutoRouteWarningWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_AR3_WARNING_NOTIFY_LIST", " = @ChangeThirdAutoRouteWarningWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeFourthAutoRouteWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeFourthAutoRouteWhoToNotify", DataDefinitionsBase.ChangeFourthAutoRouteWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeFourthAutoRouteWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_AR4_EXCEED_NOTIFY_LIST", " = @ChangeFourthAutoRouteWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeFourthAutoRouteWarningWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeFourthAutoRouteWarningWhoToNotify", DataDefinitionsBase.ChangeFourthAutoRouteWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeFourthAutoRouteWarningWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_AR4_WARNING_NOTIFY_LIST", " = @ChangeFourthAutoRouteWarningWhoToNotify,");
				}

				// Closure, acknowledgment, converted and pending-assignment recipients follow.
				// Acknowledgment has three settings (plain, exceeded and warning), while closure
				// has two. Each column name is used exactly as it appears in the literal.
				if (serviceLevelAgreement.LoadSpan.ClosureExceededWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ClosureExceededWhoToNotify", DataDefinitionsBase.ClosureExceededWhoToNotifyColumn, (int)serviceLevelAgreement.ClosureExceededWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CLOSE_EXCEED_NOTIFY_LIST", " = @ClosureExceededWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ClosureWarningWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ClosureWarningWhoToNotify", DataDefinitionsBase.ClosureWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ClosureWarningWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CLOSE_WARNING_NOTIFY_LIST", " = @ClosureWarningWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.AcknowledgmentWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AcknowledgmentWhoToNotify", DataDefinitionsBase.AcknowledgmentWhoToNotifyColumn, (int)serviceLevelAgreement.AcknowledgmentWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "ACKNOWLDEGMENT_NOTIFY_LIST", " = @AcknowledgmentWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.AcknowledgmentExceededWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AcknowledgmentExceededWhoToNotify", DataDefinitionsBase.AcknowledgmentExceededWhoToNotifyColumn, (int)serviceLevelAgreement.AcknowledgmentExceededWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "ACKNOWLDEGMENT_EXCEED_NOTIFY_LIST", " = @AcknowledgmentExceededWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.AcknowledgmentWarningWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AcknowledgmentWarningWhoToNotify", DataDefinitionsBase.AcknowledgmentWarningWhoToNotifyColumn, (int)serviceLevelAgreement.AcknowledgmentWarningWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "ACKNOWLDEGMENT_WARNING_NOTIFY_LIST", " = @AcknowledgmentWarningWhoToNotify,");
				}

				// The converted and pending-assignment recipients of the first set are written
				// here. Their Change-set counterparts come near the end of the int-cast section.
				if (serviceLevelAgreement.LoadSpan.ConvertedWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ConvertedWhoToNotify", DataDefinitionsBase.ConvertedWhoToNotifyColumn, (int)serviceLevelAgreement.ConvertedWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CONVERTED_NOTIFY_LIST", " = @ConvertedWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ConvertedWarningWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ConvertedWarningWhoToNotify", DataDefinitionsBase.ConvertedWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ConvertedWarningWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CONVERTED_WARNING_NOTIFY_LIST", " = @ConvertedWarningWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.PendingAssignmentWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PendingAssignmentWhoToNotify", DataDefinitionsBase.PendingAssignmentWhoToNotifyColumn, (int)serviceLevelAgreement.PendingAssignmentWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "PENDING_ASS_NOTIFY_LIST", " = @PendingAssignmentWhoToNotify,");
				}

				// There are three ordered approval-entity slots, First, Second and Third, for each
				// of the two settings sets. Each slot is a separate column with its own dirty
				// check, so reordering the slots writes only the slots whose state is Dirty.
				if (serviceLevelAgreement.LoadSpan.ApprovalEntityToCheckFirst.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ApprovalEntityToCheckFirst", DataDefinitionsBase.ApprovalEntityToCheckFirstColumn, (int)serviceLevelAgreement.ApprovalEntityToCheckFirst);
					sql.AppendFormat("[{0}]{1}", "APPROVAL_ENTITY_TO_CHECK_FIRST", " = @ApprovalEntityToCheckFirst,");
				}

				if (serviceLevelAgreement.LoadSpan.ApprovalEntityToCheckSecond.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ApprovalEntityToCheckSecond", DataDefinitionsBase.ApprovalEntityToCheckSecondColumn, (int)serviceLevelAgreement.ApprovalEntityToCheckSecond);
					sql.AppendFormat("[{0}]{1}", "APPROVAL_ENTITY_TO_CHECK_SECOND", " = @ApprovalEntityToCheckSecond,");
				}

				if (serviceLevelAgreement.LoadSpan.ApprovalEntityToCheckThird.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ApprovalEntityToCheckThird", DataDefinitionsBase.ApprovalEntityToCheckThirdColumn, (int)serviceLevelAgreement.ApprovalEntityToCheckThird);
					sql.AppendFormat("[{0}]{1}", "APPROVAL_ENTITY_TO_CHECK_THIRD", " = @ApprovalEntityToCheckThird,");
				}

				// The Change-set approval-entity slots use CHANGE_APPROVAL_ENTITY_TO_CHECK_
				// columns, in the same first-to-third order.
				if (serviceLevelAgreement.LoadSpan.ChangeApprovalEntityToCheckFirst.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeApprovalEntityToCheckFirst", DataDefinitionsBase.ChangeApprovalEntityToCheckFirstColumn, (int)serviceLevelAgreement.ChangeApprovalEntityToCheckFirst);
					sql.AppendFormat("[{0}]{1}", "CHANGE_APPROVAL_ENTITY_TO_CHECK_FIRST", " = @ChangeApprovalEntityToCheckFirst,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeApprovalEntityToCheckSecond.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeApprovalEntityToCheckSecond", DataDefinitionsBase.ChangeApprovalEntityToCheckSecondColumn, (int)serviceLevelAgreement.ChangeApprovalEntityToCheckSecond);
					sql.AppendFormat("[{0}]{1}", "CHANGE_APPROVAL_ENTITY_TO_CHECK_SECOND", " = @ChangeApprovalEntityToCheckSecond,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeApprovalEntityToCheckThird.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeApprovalEntityToCheckThird", DataDefinitionsBase.ChangeApprovalEntityToCheckThirdColumn, (int)serviceLevelAgreement.ChangeApprovalEntityToCheckThird);
					sql.AppendFormat("[{0}]{1}", "CHANGE_APPROVAL_ENTITY_TO_CHECK_THIRD", " = @ChangeApprovalEntityToCheckThird,");
				}

				// These notification settings exist only for the Change set: creation, customer
				// creation, closure, work-history additions and reassignment. They have no
				// counterpart among the first-set columns.
				if (serviceLevelAgreement.LoadSpan.ChangeCreationWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeCreationWhoToNotify", DataDefinitionsBase.ChangeCreationWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeCreationWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_CREATION_NOTIFY", " = @ChangeCreationWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeCustomerCreationWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeCustomerCreationWhoToNotify", DataDefinitionsBase.ChangeCustomerCreationWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeCustomerCreationWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_CUSTOMER_CREATION_NOTIFY", " = @ChangeCustomerCreationWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeClosedWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeClosedWhoToNotify", DataDefinitionsBase.ChangeClosedWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeClosedWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_CLOSED_NOTIFY", " = @ChangeClosedWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeWorkHistoryAddWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeWorkHistoryAddWhoToNotify", DataDefinitionsBase.ChangeWorkHistoryAddWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeWorkHistoryAddWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_ADD_WH_NOTIFY", " = @ChangeWorkHistoryAddWhoToNotify,");
				}
				
				if (serviceLevelAgreement.LoadSpan.ChangeCustomerWorkHistoryAddWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeCustomerWorkHistoryAddWhoToNotify", DataDefinitionsBase.ChangeCustomerWorkHistoryAddWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeCustomerWorkHistoryAddWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_ADD_WH_CUSTOMER_NOTIFY", " = @ChangeCustomerWorkHistoryAddWhoToNotify,");
				}
				
				if (serviceLevelAgreement.LoadSpan.ChangeReassignmentWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeReassignmentWhoToNotify", DataDefinitionsBase.ChangeReassignmentWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeReassignmentWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_REASSIGNMENT_NOTIFY", " = @ChangeReassignmentWhoToNotify,");
				}

				// Date-driven notifications come in warning and due pairs for scheduled
				// implementation, review and due dates. Each pair goes with one of the three
				// warning intervals written earlier.
				if (serviceLevelAgreement.LoadSpan.ScheduledImplementationWarningWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ScheduledImplementationWarningWhoToNotify", DataDefinitionsBase.ScheduledImplementationWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ScheduledImplementationWarningWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "SCHEDULED_IMP_DATE_WARNING_NOTIFY", " = @ScheduledImplementationWarningWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ScheduledImplementationWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ScheduledImplementationWhoToNotify", DataDefinitionsBase.ScheduledImplementationWhoToNotifyColumn, (int)serviceLevelAgreement.ScheduledImplementationWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "SCHEDULED_IMP_DATE_NOTIFY", " = @ScheduledImplementationWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ReviewWarningWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ReviewWarningWhoToNotify", DataDefinitionsBase.ReviewWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ReviewWarningWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "REVIEW_DATE_WARNING_NOTIFY", " = @ReviewWarningWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ReviewWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ReviewWhoToNotify", DataDefinitionsBase.ReviewWhoToNotifyColumn, (int)serviceLevelAgreement.ReviewWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "REVIEW_DATE_NOTIFY", " = @ReviewWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.DueWarningWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@DueWarningWhoToNotify", DataDefinitionsBase.DueWarningWhoToNotifyColumn, (int)serviceLevelAgreement.DueWarningWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "DUE_DATE_WARNING_NOTIFY", " = @DueWarningWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.DueWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@DueWhoToNotify", DataDefinitionsBase.DueWhoToNotifyColumn, (int)serviceLevelAgreement.DueWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "DUE_DATE_NOTIFY", " = @DueWhoToNotify,");
				}

				// ResultsRecordedWhoToNotify and the Change-set converted and pending-assignment
				// recipients are the last int-cast values. The blocks after them bind identifiers
				// of related entities.
				if (serviceLevelAgreement.LoadSpan.ResultsRecordedWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ResultsRecordedWhoToNotify", DataDefinitionsBase.ResultsRecordedWhoToNotifyColumn, (int)serviceLevelAgreement.ResultsRecordedWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "RESULTS_RECORDED_NOTIFY", " = @ResultsRecordedWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeConvertedWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeConvertedWhoToNotify", DataDefinitionsBase.ChangeConvertedWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeConvertedWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_CONVERTED_NOTIFY_LIST", " = @ChangeConvertedWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeConvertedWarningWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeConvertedWarningWhoToNotify", DataDefinitionsBase.ChangeConvertedWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeConvertedWarningWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_CONVERTED_WARNING_NOTIFY_LIST", " = @ChangeConvertedWarningWhoToNotify,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangePendingAssignmentWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangePendingAssignmentWhoToNotify", DataDefinitionsBase.ChangePendingAssignmentWhoToNotifyColumn, (int)serviceLevelAgreement.ChangePendingAssignmentWhoToNotify);
					sql.AppendFormat("[{0}]{1}", "CHANGE_PENDING_ASS_NOTIFY_LIST", " = @ChangePendingAssignmentWhoToNotify,");
				}

				// The six approval-cycle blocks store a reference to another entity rather than a
				// value. A referenced entity that is still new has no identifier to point at, so
				// its column is set to SQL NULL through DBNull.Value. An existing one contributes
				// its Identifier. Example: attaching a freshly created cycle and saving this
				// agreement leaves ID_APPROVAL_CYCLE_TO_RUN_FIRST as NULL, and this call does not
				// store that link.
				if (serviceLevelAgreement.LoadSpan.ApprovalCycleToRunFirst.State == LoadSpanState.Dirty)
				{
					// IsNew is read directly on the referenced entity, so ApprovalCycleToRunFirst
					// must be set whenever its LoadSpan state is Dirty.
					if (serviceLevelAgreement.ApprovalCycleToRunFirst.IsNew)
						DataAccessService.AddParameter("@ApprovalCycleToRunFirstIdentifier", DataDefinitionsBase.ApprovalCycleToRunFirstIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@ApprovalCycleToRunFirstIdentifier", DataDefinitionsBase.ApprovalCycleToRunFirstIdentifierColumn, serviceLevelAgreement.ApprovalCycleToRunFirst.Identifier);
					// Both branches bind the same parameter name, so the fragment is shared and
					// refers to whichever value was chosen above.
					sql.AppendFormat("[{0}]{1}", "ID_APPROVAL_CYCLE_TO_RUN_FIRST", " = @ApprovalCycleToRunFirstIdentifier,");
				}

				// The default entity-check cycle and the run-last cycle below follow the same
				// new-versus-existing rule for the first settings set.
				if (serviceLevelAgreement.LoadSpan.ApprovalCycleEntityCheckDefault.State == LoadSpanState.Dirty)
				{
					if (serviceLevelAgreement.ApprovalCycleEntityCheckDefault.IsNew)
						DataAccessService.AddParameter("@ApprovalCycleEntityCheckDefaultIdentifier", DataDefinitionsBase.ApprovalCycleEntityCheckDefaultIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@ApprovalCycleEntityCheckDefaultIdentifier", DataDefinitionsBase.ApprovalCycleEntityCheckDefaultIdentifierColumn, serviceLevelAgreement.ApprovalCycleEntityCheckDefault.Identifier);
					sql.AppendFormat("[{0}]{1}", "ID_APPROVAL_CYCLE_ENTITY_CHECK_DEFAULT", " = @ApprovalCycleEntityCheckDefaultIdentifier,");
				}

				if (serviceLevelAgreement.LoadSpan.ApprovalCycleToRunLast.State == LoadSpanState.Dirty)
				{
					if (serviceLevelAgreement.ApprovalCycleToRunLast.IsNew)
						DataAccessService.AddParameter("@ApprovalCycleToRunLastIdentifier", DataDefinitionsBase.ApprovalCycleToRunLastIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@ApprovalCycleToRunLastIdentifier", DataDefinitionsBase.ApprovalCycleToRunLastIdentifierColumn, serviceLevelAgreement.ApprovalCycleToRunLast.Identifier);
					sql.AppendFormat("[{0}]{1}", "ID_APPROVAL_CYCLE_TO_RUN_LAST", " = @ApprovalCycleToRunLastIdentifier,");
				}

				// The Change-set cycle links follow the same rule and write ID_CHANGE_ columns.
				// Each referenced entity must be present when its state is Dirty.
				if (serviceLevelAgreement.LoadSpan.ChangeApprovalCycleToRunFirst.State == LoadSpanState.Dirty)
				{
					if (serviceLevelAgreement.ChangeApprovalCycleToRunFirst.IsNew)
						DataAccessService.AddParameter("@ChangeApprovalCycleToRunFirstIdentifier", DataDefinitionsBase.ChangeApprovalCycleToRunFirstIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@ChangeApprovalCycleToRunFirstIdentifier", DataDefinitionsBase.ChangeApprovalCycleToRunFirstIdentifierColumn, serviceLevelAgreement.ChangeApprovalCycleToRunFirst.Identifier);
					sql.AppendFormat("[{0}]{1}", "ID_CHANGE_APPROVAL_CYCLE_TO_RUN_FIRST", " = @ChangeApprovalCycleToRunFirstIdentifier,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeApprovalCycleEntityCheckDefault.State == LoadSpanState.Dirty)
				{
					if (serviceLevelAgreement.ChangeApprovalCycleEntityCheckDefault.IsNew)
						DataAccessService.AddParameter("@ChangeApprovalCycleEntityCheckDefaultIdentifier", DataDefinitionsBase.ChangeApprovalCycleEntityCheckDefaultIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@ChangeApprovalCycleEntityCheckDefaultIdentifier", DataDefinitionsBase.ChangeApprovalCycleEntityCheckDefaultIdentifierColumn, serviceLevelAgreement.ChangeApprovalCycleEntityCheckDefault.Identifier);
					sql.AppendFormat("[{0}]{1}", "ID_CHANGE_APPROVAL_CYCLE_ENTITY_CHECK_DEFAULT", " = @ChangeApprovalCycleEntityCheckDefaultIdentifier,");
				}

				if (serviceLevelAgreement.LoadSpan.ChangeApprovalCycleToRunLast.State == LoadSpanState.Dirty)
				{
					if (serviceLevelAgreement.ChangeApprovalCycleToRunLast.IsNew)
						DataAccessService.AddParameter("@ChangeApprovalCycleToRunLastIdentifier", DataDefinitionsBase.ChangeApprovalCycleToRunLastIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@ChangeApprovalCycleToRunLastIdentifier", DataDefinitionsBase.ChangeApprovalCycleToRunLastIdentifierColumn, serviceLevelAgreement.ChangeApprovalCycleToRunLast.Identifier);
					// This is the last fragment added. From here on only the trailing comma is
					// trimmed and the WHERE clause and key are appended.
					sql.AppendFormat("[{0}]{1}", "ID_CHANGE_APPROVAL_CYCLE_TO_RUN_LAST", " = @ChangeApprovalCycleToRunLastIdentifier,");
				}

				// remove last ','
				sql.Remove(sql.Length - 1, 1);
				// When any dirty block ran, the text ends in a comma, and the Remove above drops
				// that final comma so the list ends cleanly before WHERE. Example:
				// "...[SLA_IS_DEFAULT] = @IsDefault," becomes "...[SLA_IS_DEFAULT] = @IsDefault
				// WHERE ID = @identifier".
				sql.Append(" WHERE ID = @identifier");

				// The key parameter is added last, but its position among the parameters does not
				// matter because they are matched by name. It is the only value in the WHERE
				// clause, so the statement affects only the row whose ID equals the entity's
				// Identifier.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceLevelAgreement.Identifier);

				// Execute runs the text with every parameter added to DataAccessService since the
				// last clear. The command is plain text, so the statement is exactly the string
				// built above.
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			catch (SqlException e)
			{
				// make sure the exception is a SQL deadlock, then rerun the update statement one last time if it is
				if (reTryOnSqlException && e.Number == 1205)
				{
					// The message is published at Debug level before the retry, with
					// ExceptionManager.BuildMessage supplying the exception details after a line
					// break.
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(e)), LogEntryLevel.Debug);
					// The retry rebuilds every parameter by running the whole method again, so the
					// parameters from the failed attempt must be removed first. Otherwise the same
					// names would be added a second time.
					DataAccessService.ClearParameters();
					// The recursive call reads the LoadSpan states again. This method does not
					// change the entity, so the retry writes the same set of columns. The inner
					// call runs its own finally, and then this call's finally runs as well.
					Update(serviceLevelAgreement, false);
				}
				else
				{
					// A bare throw rethrows the original SqlException with its stack trace, for
					// any other error number or when retrying is turned off. Exceptions that are
					// not SqlException are not caught here and pass straight out, and the finally
					// still runs.
					throw;
				}
			}
			finally
			{
				// This runs on success, on rethrow and after a retry, so the next statement built
				// on DataAccessService starts without this statement's parameters.
				DataAccessService.ClearParameters();
			}
		}

		#endregion
	}
}

/*
 * Builds one parameterized INSERT for a ServiceLevelAgreement into the SLA table, runs it, and
 * stores the new row's identity on the entity. Only fields whose LoadSpan entry is marked Dirty
 * become columns. For each such field, Insert registers a named parameter on the shared
 * DataAccessService and appends the bracketed column name and the parameter name to two parallel
 * lists. The batch ends by assigning SCOPE_IDENTITY() to an output parameter, which is read back
 * after execution. Parameters are cleared in a finally block on every exit, and a SqlException
 * numbered 1205 triggers at most one recursive retry when the caller allows it.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Fenvolia.Data.Access;
using Fenvolia.LoggingManagement;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	///Implementation of the ServiceLevelAgreementProviderBase class to be used by the ServiceLevelAgreementProvider (may be protected)
	/// </summary>
	internal abstract partial class ServiceLevelAgreementProviderBase : ProviderBase
	{
				#region Private Methods
		/// <summary>
		/// Private method for inserting records to the database accessable via the DataAccessService.
		/// A SqlException with number 1205 (A SQL deadlock or connection error occurred) does retry the insert statement one time.
		/// </summary>
		/// <param name="serviceLevelAgreement">ServiceLevelAgreement item to insert</param>
		/// <param name="reTryOnSqlException">Indicates whether the insert sql statement should be executed one more time if a deadlock occurs</param>
		private void Insert(ServiceLevelAgreement serviceLevelAgreement, bool reTryOnSqlException )
		{
			// Both checks run before the try block. An exception from them therefore bypasses the
			// finally's ClearParameters, but this call has not added any parameter at that point.
			// The third argument false is passed through unchanged, and its meaning is defined
			// inside ValidateEntity.
			ValidateEntity(serviceLevelAgreement, "serviceLevelAgreement", false);
			// LoadSpan is checked on its own because everything below depends on it: IsDirty picks
			// the statement form, and each field's State decides whether that field becomes a
			// column.
			ValidateLoadSpan(serviceLevelAgreement.LoadSpan, "serviceLevelAgreement.LoadSpan");

			// Stays 0 until the output parameter is read after a successful Execute. On the retry
			// path the outer call returns before using it, because the nested call assigns the
			// identifier itself.
			int insertIdentifier = 0;			
			// Use try..finally to ensure that the parameters are cleared after the insert statement has been executed
			try
			{
				// The statement is built in two parallel builders: this one holds the table name
				// and column list, and tempStatement holds the VALUES list. Each dirty field
				// appends to both in the same order. That order is what pairs the nth column with
				// the nth placeholder, so the two appends inside a block must never be reordered
				// or separated.
				StringBuilder insertStatement = new StringBuilder("INSERT INTO SLA");
				// IsDirty chooses between an explicit column list and DEFAULT VALUES. When it is
				// false, no field parameter is registered, and the new row takes every column's
				// database default.
				if(serviceLevelAgreement.LoadSpan.IsDirty)
				{
					// Opens the column list. The matching closing parenthesis is added only after
					// the trailing comma has been trimmed further down.
					insertStatement.Append(" (");
					// The leading space makes the later concatenation read as ') VALUES (' without
					// any extra separator.
					StringBuilder tempStatement = new StringBuilder(" VALUES (");			
					// Name is the only plain field that gets a null check before being sent. Every
					// other field, apart from the related approval-cycle references further down,
					// goes to AddParameter exactly as the entity holds it.
					if(serviceLevelAgreement.LoadSpan.Name.State == LoadSpanState.Dirty)
					{
						if ( serviceLevelAgreement.Name == null )
						{
							// DBNull.Value is the ADO.NET way to express SQL NULL as a parameter
							// value, so a null Name is stored as NULL in SLA_NAME.
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
						}
						else
						{
							// Both branches register the same name, @Name, so exactly one
							// definition exists for the @Name placeholder appended below,
							// whichever branch runs.
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, serviceLevelAgreement.Name);
						}
						// AppendFormat wraps the column name in square brackets and adds a
						// trailing comma. Every column block below does the same, and the last
						// comma is trimmed once after the final block.
						insertStatement.AppendFormat("[{0}],", "SLA_NAME");
						// This placeholder text must match the name registered with AddParameter
						// above. If they differ, SQL Server rejects the batch because the variable
						// in the VALUES list was never declared.
						tempStatement.Append("@Name,");
						
					}
					// Every block from here on follows the same three steps: register the
					// parameter, append the bracketed column, and append the placeholder. Leaving
					// out any one of the three for a field makes the column count differ from the
					// value count, or leaves a placeholder undeclared, and the INSERT fails.
					if(serviceLevelAgreement.LoadSpan.IsDefault.State == LoadSpanState.Dirty)
					{
						// IsDefault is passed as it stands, with no null conversion. Its column is
						// written only when the LoadSpan marks it Dirty, and otherwise it keeps
						// the database default.
						DataAccessService.AddParameter("@IsDefault", DataDefinitionsBase.IsDefaultColumn, serviceLevelAgreement.IsDefault);
						insertStatement.AppendFormat("[{0}],", "SLA_IS_DEFAULT");
						tempStatement.Append("@IsDefault,");
						
					}
					// The Sunday through Saturday blocks write start and end pairs to the SUN_
					// through SAT_ TIME_START and TIME_END columns. Each half of a pair has its
					// own LoadSpan entry, so a start time can be inserted without its end time and
					// the other column keeps its default.
					if(serviceLevelAgreement.LoadSpan.SundayStartTime.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SundayStartTime", DataDefinitionsBase.SundayStartTimeColumn, serviceLevelAgreement.SundayStartTime);
						insertStatement.AppendFormat("[{0}],", "SUN_TIME_START");
						tempStatement.Append("@SundayStartTime,");
						
					}
					// Checked independently of SundayStartTime. The code does not compare start
					// and end values, so any ordering rule between them must be enforced
					// elsewhere.
					if(serviceLevelAgreement.LoadSpan.SundayEndTime.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SundayEndTime", DataDefinitionsBase.SundayEndTimeColumn, serviceLevelAgreement.SundayEndTime);
						insertStatement.AppendFormat("[{0}],", "SUN_TIME_END");
						tempStatement.Append("@SundayEndTime,");
						
					}
					// Same pattern for Monday. The column prefix changes per day (MON_, TUE_,
					// WED_, THU_, FRI_, SAT_), while the parameter names spell out the full day
					// name.
					if(serviceLevelAgreement.LoadSpan.MondayStartTime.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@MondayStartTime", DataDefinitionsBase.MondayStartTimeColumn, serviceLevelAgreement.MondayStartTime);
						insertStatement.AppendFormat("[{0}],", "MON_TIME_START");
						tempStatement.Append("@MondayStartTime,");
						
					}
					if(serviceLevelAgreement.LoadSpan.MondayEndTime.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@MondayEndTime", DataDefinitionsBase.MondayEndTimeColumn, serviceLevelAgreement.MondayEndTime);
						insertStatement.AppendFormat("[{0}],", "MON_TIME_END");
						tempStatement.Append("@MondayEndTime,");
						
					}
					// Tuesday pair. Parameter names are unique per field, so several days can be
					// dirty in one insert without clashing.
					if(serviceLevelAgreement.LoadSpan.TuesdayStartTime.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@TuesdayStartTime", DataDefinitionsBase.TuesdayStartTimeColumn, serviceLevelAgreement.TuesdayStartTime);
						insertStatement.AppendFormat("[{0}],", "TUE_TIME_START");
						tempStatement.Append("@TuesdayStartTime,");
						
					}
					if(serviceLevelAgreement.LoadSpan.TuesdayEndTime.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@TuesdayEndTime", DataDefinitionsBase.TuesdayEndTimeColumn, serviceLevelAgreement.TuesdayEndTime);
						insertStatement.AppendFormat("[{0}],", "TUE_TIME_END");
						tempStatement.Append("@TuesdayEndTime,");
						
					}
					// Wednesday pair, using the same independent start and end handling as the
					// other days.
					if(serviceLevelAgreement.LoadSpan.WednesdayStartTime.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@WednesdayStartTime", DataDefinitionsBase.WednesdayStartTimeColumn, serviceLevelAgreement.WednesdayStartTime);
						insertStatement.AppendFormat("[{0}],", "WED_TIME_START");
						tempStatement.Append("@WednesdayStartTime,");
						
					}
					if(serviceLevelAgreement.LoadSpan.WednesdayEndTime.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@WednesdayEndTime", DataDefinitionsBase.WednesdayEndTimeColumn, serviceLevelAgreement.WednesdayEndTime);
						insertStatement.AppendFormat("[{0}],", "WED_TIME_END");
						tempStatement.Append("@WednesdayEndTime,");
						
					}
					// Thursday pair. Order in the column list follows the order of these blocks,
					// not any order in the table definition, which is fine because each column is
					// named explicitly.
					if(serviceLevelAgreement.LoadSpan.ThursdayStartTime.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ThursdayStartTime", DataDefinitionsBase.ThursdayStartTimeColumn, serviceLevelAgreement.ThursdayStartTime);
						insertStatement.AppendFormat("[{0}],", "THU_TIME_START");
						tempStatement.Append("@ThursdayStartTime,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ThursdayEndTime.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ThursdayEndTime", DataDefinitionsBase.ThursdayEndTimeColumn, serviceLevelAgreement.ThursdayEndTime);
						insertStatement.AppendFormat("[{0}],", "THU_TIME_END");
						tempStatement.Append("@ThursdayEndTime,");
						
					}
					// Friday pair, following the same three-step pattern as the other days.
					if(serviceLevelAgreement.LoadSpan.FridayStartTime.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@FridayStartTime", DataDefinitionsBase.FridayStartTimeColumn, serviceLevelAgreement.FridayStartTime);
						insertStatement.AppendFormat("[{0}],", "FRI_TIME_START");
						tempStatement.Append("@FridayStartTime,");
						
					}
					if(serviceLevelAgreement.LoadSpan.FridayEndTime.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@FridayEndTime", DataDefinitionsBase.FridayEndTimeColumn, serviceLevelAgreement.FridayEndTime);
						insertStatement.AppendFormat("[{0}],", "FRI_TIME_END");
						tempStatement.Append("@FridayEndTime,");
						
					}
					// Saturday pair, which closes the week. The next block writes a notification
					// flag rather than a time.
					if(serviceLevelAgreement.LoadSpan.SaturdayStartTime.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SaturdayStartTime", DataDefinitionsBase.SaturdayStartTimeColumn, serviceLevelAgreement.SaturdayStartTime);
						insertStatement.AppendFormat("[{0}],", "SAT_TIME_START");
						tempStatement.Append("@SaturdayStartTime,");
						
					}
					if(serviceLevelAgreement.LoadSpan.SaturdayEndTime.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SaturdayEndTime", DataDefinitionsBase.SaturdayEndTimeColumn, serviceLevelAgreement.SaturdayEndTime);
						insertStatement.AppendFormat("[{0}],", "SAT_TIME_END");
						tempStatement.Append("@SaturdayEndTime,");
						
					}
					// Writes SEND_CLOSE_RES_TO_CUST from IncludeResolutionInClosureNotification.
					// The value is sent unconverted, like the other non-cast fields before
					// DaysOpen.
					if(serviceLevelAgreement.LoadSpan.IncludeResolutionInClosureNotification.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@IncludeResolutionInClosureNotification", DataDefinitionsBase.IncludeResolutionInClosureNotificationColumn, serviceLevelAgreement.IncludeResolutionInClosureNotification);
						insertStatement.AppendFormat("[{0}],", "SEND_CLOSE_RES_TO_CUST");
						tempStatement.Append("@IncludeResolutionInClosureNotification,");
						
					}
					// The priority blocks map Low, Medium, High and Emergency to the IP1, IP2, IP3
					// and IP4 column prefixes. Each level has an EXCEED_THRESH column and a
					// WARNING_INTERVAL column, tracked as separate LoadSpan entries.
					if(serviceLevelAgreement.LoadSpan.LowPriorityThreshold.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@LowPriorityThreshold", DataDefinitionsBase.LowPriorityThresholdColumn, serviceLevelAgreement.LowPriorityThreshold);
						insertStatement.AppendFormat("[{0}],", "IP1_EXCEED_THRESH");
						tempStatement.Append("@LowPriorityThreshold,");
						
					}
					// The warning interval for IP1 is tracked apart from its threshold, so either
					// can be inserted alone.
					if(serviceLevelAgreement.LoadSpan.LowPriorityWarningInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@LowPriorityWarningInterval", DataDefinitionsBase.LowPriorityWarningIntervalColumn, serviceLevelAgreement.LowPriorityWarningInterval);
						insertStatement.AppendFormat("[{0}],", "IP1_WARNING_INTERVAL");
						tempStatement.Append("@LowPriorityWarningInterval,");
						
					}
					// Medium maps to IP2. The numeric suffix, not the word in the property name,
					// identifies the column.
					if(serviceLevelAgreement.LoadSpan.MediumPriorityThreshold.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@MediumPriorityThreshold", DataDefinitionsBase.MediumPriorityThresholdColumn, serviceLevelAgreement.MediumPriorityThreshold);
						insertStatement.AppendFormat("[{0}],", "IP2_EXCEED_THRESH");
						tempStatement.Append("@MediumPriorityThreshold,");
						
					}
					if(serviceLevelAgreement.LoadSpan.MediumPriorityWarningInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@MediumPriorityWarningInterval", DataDefinitionsBase.MediumPriorityWarningIntervalColumn, serviceLevelAgreement.MediumPriorityWarningInterval);
						insertStatement.AppendFormat("[{0}],", "IP2_WARNING_INTERVAL");
						tempStatement.Append("@MediumPriorityWarningInterval,");
						
					}
					// High maps to IP3, with the same threshold and interval pair as the lower
					// levels.
					if(serviceLevelAgreement.LoadSpan.HighPriorityThreshold.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@HighPriorityThreshold", DataDefinitionsBase.HighPriorityThresholdColumn, serviceLevelAgreement.HighPriorityThreshold);
						insertStatement.AppendFormat("[{0}],", "IP3_EXCEED_THRESH");
						tempStatement.Append("@HighPriorityThreshold,");
						
					}
					if(serviceLevelAgreement.LoadSpan.HighPriorityWarningInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@HighPriorityWarningInterval", DataDefinitionsBase.HighPriorityWarningIntervalColumn, serviceLevelAgreement.HighPriorityWarningInterval);
						insertStatement.AppendFormat("[{0}],", "IP3_WARNING_INTERVAL");
						tempStatement.Append("@HighPriorityWarningInterval,");
						
					}
					// Emergency maps to IP4, the last priority level in this set.
					if(serviceLevelAgreement.LoadSpan.EmergencyPriorityThreshold.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@EmergencyPriorityThreshold", DataDefinitionsBase.EmergencyPriorityThresholdColumn, serviceLevelAgreement.EmergencyPriorityThreshold);
						insertStatement.AppendFormat("[{0}],", "IP4_EXCEED_THRESH");
						tempStatement.Append("@EmergencyPriorityThreshold,");
						
					}
					if(serviceLevelAgreement.LoadSpan.EmergencyPriorityWarningInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@EmergencyPriorityWarningInterval", DataDefinitionsBase.EmergencyPriorityWarningIntervalColumn, serviceLevelAgreement.EmergencyPriorityWarningInterval);
						insertStatement.AppendFormat("[{0}],", "IP4_WARNING_INTERVAL");
						tempStatement.Append("@EmergencyPriorityWarningInterval,");
						
					}
					// Only the emergency level (IP4) has a third column here, IP4_MAX_TIMESTAMP.
					// The Low, Medium and High levels write a threshold and an interval only.
					if(serviceLevelAgreement.LoadSpan.EmergencyPriorityMaxEscalaions.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@EmergencyPriorityMaxEscalaions", DataDefinitionsBase.EmergencyPriorityMaxEscalaionsColumn, serviceLevelAgreement.EmergencyPriorityMaxEscalaions);
						insertStatement.AppendFormat("[{0}],", "IP4_MAX_TIMESTAMP");
						tempStatement.Append("@EmergencyPriorityMaxEscalaions,");
						
					}
					// Auto-route levels First to Fourth map to the AR1 to AR4 prefixes and use the
					// same EXCEED_THRESH and WARNING_INTERVAL pairing as the priority levels.
					if(serviceLevelAgreement.LoadSpan.FirstAutoRouteThreshold.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@FirstAutoRouteThreshold", DataDefinitionsBase.FirstAutoRouteThresholdColumn, serviceLevelAgreement.FirstAutoRouteThreshold);
						insertStatement.AppendFormat("[{0}],", "AR1_EXCEED_THRESH");
						tempStatement.Append("@FirstAutoRouteThreshold,");
						
					}
					if(serviceLevelAgreement.LoadSpan.FirstAutoRouteWarningInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@FirstAutoRouteWarningInterval", DataDefinitionsBase.FirstAutoRouteWarningIntervalColumn, serviceLevelAgreement.FirstAutoRouteWarningInterval);
						insertStatement.AppendFormat("[{0}],", "AR1_WARNING_INTERVAL");
						tempStatement.Append("@FirstAutoRouteWarningInterval,");
						
					}
					// AR2 threshold. Each auto-route level is independent, so a later level can be
					// inserted while earlier ones keep their defaults.
					if(serviceLevelAgreement.LoadSpan.SecondAutoRouteThreshold.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SecondAutoRouteThreshold", DataDefinitionsBase.SecondAutoRouteThresholdColumn, serviceLevelAgreement.SecondAutoRouteThreshold);
						insertStatement.AppendFormat("[{0}],", "AR2_EXCEED_THRESH");
						tempStatement.Append("@SecondAutoRouteThreshold,");
						
					}
					if(serviceLevelAgreement.LoadSpan.SecondAutoRouteWarningInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SecondAutoRouteWarningInterval", DataDefinitionsBase.SecondAutoRouteWarningIntervalColumn, serviceLevelAgreement.SecondAutoRouteWarningInterval);
						insertStatement.AppendFormat("[{0}],", "AR2_WARNING_INTERVAL");
						tempStatement.Append("@SecondAutoRouteWarningInterval,");
						
					}
					// AR3 threshold, using the same pattern as AR1 and AR2.
					if(serviceLevelAgreement.LoadSpan.ThirdAutoRouteThreshold.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ThirdAutoRouteThreshold", DataDefinitionsBase.ThirdAutoRouteThresholdColumn, serviceLevelAgreement.ThirdAutoRouteThreshold);
						insertStatement.AppendFormat("[{0}],", "AR3_EXCEED_THRESH");
						tempStatement.Append("@ThirdAutoRouteThreshold,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ThirdAutoRouteWarningInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ThirdAutoRouteWarningInterval", DataDefinitionsBase.ThirdAutoRouteWarningIntervalColumn, serviceLevelAgreement.ThirdAutoRouteWarningInterval);
						insertStatement.AppendFormat("[{0}],", "AR3_WARNING_INTERVAL");
						tempStatement.Append("@ThirdAutoRouteWarningInterval,");
						
					}
					// AR4 threshold, the last auto-route level in this set.
					if(serviceLevelAgreement.LoadSpan.FourthAutoRouteThreshold.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@FourthAutoRouteThreshold", DataDefinitionsBase.FourthAutoRouteThresholdColumn, serviceLevelAgreement.FourthAutoRouteThreshold);
						insertStatement.AppendFormat("[{0}],", "AR4_EXCEED_THRESH");
						tempStatement.Append("@FourthAutoRouteThreshold,");
						
					}
					if(serviceLevelAgreement.LoadSpan.FourthAutoRouteWarningInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@FourthAutoRouteWarningInterval", DataDefinitionsBase.FourthAutoRouteWarningIntervalColumn, serviceLevelAgreement.FourthAutoRouteWarningInterval);
						insertStatement.AppendFormat("[{0}],", "AR4_WARNING_INTERVAL");
						tempStatement.Append("@FourthAutoRouteWarningInterval,");
						
					}
					// The Change-prefixed blocks repeat the priority and auto-route fields for the
					// CHANGE_-prefixed columns. They have their own LoadSpan entries, so the
					// incident set and the change set of thresholds are inserted independently of
					// each other.
					if(serviceLevelAgreement.LoadSpan.ChangeLowPriorityThreshold.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeLowPriorityThreshold", DataDefinitionsBase.ChangeLowPriorityThresholdColumn, serviceLevelAgreement.ChangeLowPriorityThreshold);
						insertStatement.AppendFormat("[{0}],", "CHANGE_IP1_EXCEED_THRESH");
						tempStatement.Append("@ChangeLowPriorityThreshold,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeLowPriorityWarningInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeLowPriorityWarningInterval", DataDefinitionsBase.ChangeLowPriorityWarningIntervalColumn, serviceLevelAgreement.ChangeLowPriorityWarningInterval);
						insertStatement.AppendFormat("[{0}],", "CHANGE_IP1_WARNING_INTERVAL");
						tempStatement.Append("@ChangeLowPriorityWarningInterval,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeMediumPriorityThreshold.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeMediumPriorityThreshold", DataDefinitionsBase.ChangeMediumPriorityThresholdColumn, serviceLevelAgreement.ChangeMediumPriorityThreshold);
						insertStatement.AppendFormat("[{0}],", "CHANGE_IP2_EXCEED_THRESH");
						tempStatement.Append("@ChangeMediumPriorityThreshold,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeMediumPriorityWarningInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeMediumPriorityWarningInterval", DataDefinitionsBase.ChangeMediumPriorityWarningIntervalColumn, serviceLevelAgreement.ChangeMediumPriorityWarningInterval);
						insertStatement.AppendFormat("[{0}],", "CHANGE_IP2_WARNING_INTERVAL");
						tempStatement.Append("@ChangeMediumPriorityWarningInterval,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeHighPriorityThreshold.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeHighPriorityThreshold", DataDefinitionsBase.ChangeHighPriorityThresholdColumn, serviceLevelAgreement.ChangeHighPriorityThreshold);
						insertStatement.AppendFormat("[{0}],", "CHANGE_IP3_EXCEED_THRESH");
						tempStatement.Append("@ChangeHighPriorityThreshold,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeHighPriorityWarningInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeHighPriorityWarningInterval", DataDefinitionsBase.ChangeHighPriorityWarningIntervalColumn, serviceLevelAgreement.ChangeHighPriorityWarningInterval);
						insertStatement.AppendFormat("[{0}],", "CHANGE_IP3_WARNING_INTERVAL");
						tempStatement.Append("@ChangeHighPriorityWarningInterval,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeEmergencyPriorityThreshold.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeEmergencyPriorityThreshold", DataDefinitionsBase.ChangeEmergencyPriorityThresholdColumn, serviceLevelAgreement.ChangeEmergencyPriorityThreshold);
						insertStatement.AppendFormat("[{0}],", "CHANGE_IP4_EXCEED_THRESH");
						tempStatement.Append("@ChangeEmergencyPriorityThreshold,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeEmergencyPriorityWarningInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeEmergencyPriorityWarningInterval", DataDefinitionsBase.ChangeEmergencyPriorityWarningIntervalColumn, serviceLevelAgreement.ChangeEmergencyPriorityWarningInterval);
						insertStatement.AppendFormat("[{0}],", "CHANGE_IP4_WARNING_INTERVAL");
						tempStatement.Append("@ChangeEmergencyPriorityWarningInterval,");
						
					}
					// The change counterpart of the emergency maximum goes to
					// CHANGE_IP4_MAX_TIMESTAMP. As in the incident set, only the IP4 level carries
					// this column.
					if(serviceLevelAgreement.LoadSpan.ChangeEmergencyPriorityMaxEscalaions.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeEmergencyPriorityMaxEscalaions", DataDefinitionsBase.ChangeEmergencyPriorityMaxEscalaionsColumn, serviceLevelAgreement.ChangeEmergencyPriorityMaxEscalaions);
						insertStatement.AppendFormat("[{0}],", "CHANGE_IP4_MAX_TIMESTAMP");
						tempStatement.Append("@ChangeEmergencyPriorityMaxEscalaions,");
						
					}
					// The change auto-route thresholds map First to Fourth onto CHANGE_AR1 to
					// CHANGE_AR4, mirroring the incident auto-route blocks above.
					if(serviceLevelAgreement.LoadSpan.ChangeFirstAutoRouteThreshold.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeFirstAutoRouteThreshold", DataDefinitionsBase.ChangeFirstAutoRouteThresholdColumn, serviceLevelAgreement.ChangeFirstAutoRouteThreshold);
						insertStatement.AppendFormat("[{0}],", "CHANGE_AR1_EXCEED_THRESH");
						tempStatement.Append("@ChangeFirstAutoRouteThreshold,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeFirstAutoRouteWarningInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeFirstAutoRouteWarningInterval", DataDefinitionsBase.ChangeFirstAutoRouteWarningIntervalColumn, serviceLevelAgreement.ChangeFirstAutoRouteWarningInterval);
						insertStatement.AppendFormat("[{0}],", "CHANGE_AR1_WARNING_INTERVAL");
						tempStatement.Append("@ChangeFirstAutoRouteWarningInterval,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeSecondAutoRouteThreshold.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeSecondAutoRouteThreshold", DataDefinitionsBase.ChangeSecondAutoRouteThresholdColumn, serviceLevelAgreement.ChangeSecondAutoRouteThreshold);
						insertStatement.AppendFormat("[{0}],", "CHANGE_AR2_EXCEED_THRESH");
						tempStatement.Append("@ChangeSecondAutoRouteThreshold,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeSecondAutoRouteWarningInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeSecondAutoRouteWarningInterval", DataDefinitionsBase.ChangeSecondAutoRouteWarningIntervalColumn, serviceLevelAgreement.ChangeSecondAutoRouteWarningInterval);
						insertStatement.AppendFormat("[{0}],", "CHANGE_AR2_WARNING_INTERVAL");
						tempStatement.Append("@ChangeSecondAutoRouteWarningInterval,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeThirdAutoRouteThreshold.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeThirdAutoRouteThreshold", DataDefinitionsBase.ChangeThirdAutoRouteThresholdColumn, serviceLevelAgreement.ChangeThirdAutoRouteThreshold);
						insertStatement.AppendFormat("[{0}],", "CHANGE_AR3_EXCEED_THRESH");
						tempStatement.Append("@ChangeThirdAutoRouteThreshold,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeThirdAutoRouteWarningInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeThirdAutoRouteWarningInterval", DataDefinitionsBase.ChangeThirdAutoRouteWarningIntervalColumn, serviceLevelAgreement.ChangeThirdAutoRouteWarningInterval);
						insertStatement.AppendFormat("[{0}],", "CHANGE_AR3_WARNING_INTERVAL");
						tempStatement.Append("@ChangeThirdAutoRouteWarningInterval,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeFourthAutoRouteThreshold.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeFourthAutoRouteThreshold", DataDefinitionsBase.ChangeFourthAutoRouteThresholdColumn, serviceLevelAgreement.ChangeFourthAutoRouteThreshold);
						insertStatement.AppendFormat("[{0}],", "CHANGE_AR4_EXCEED_THRESH");
						tempStatement.Append("@ChangeFourthAutoRouteThreshold,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeFourthAutoRouteWarningInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeFourthAutoRouteWarningInterval", DataDefinitionsBase.ChangeFourthAutoRouteWarningIntervalColumn, serviceLevelAgreement.ChangeFourthAutoRouteWarningInterval);
						insertStatement.AppendFormat("[{0}],", "CHANGE_AR4_WARNING_INTERVAL");
						tempStatement.Append("@ChangeFourthAutoRouteWarningInterval,");
						
					}
					// Closure and acknowledgment each have an exceeded threshold and a warning
					// interval, written to the CLOSE_ and ACKNOWLEDGMENT_ columns respectively.
					if(serviceLevelAgreement.LoadSpan.ClosureExceededThreshold.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ClosureExceededThreshold", DataDefinitionsBase.ClosureExceededThresholdColumn, serviceLevelAgreement.ClosureExceededThreshold);
						insertStatement.AppendFormat("[{0}],", "CLOSE_EXCEED_THRESH");
						tempStatement.Append("@ClosureExceededThreshold,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ClosureWarningInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ClosureWarningInterval", DataDefinitionsBase.ClosureWarningIntervalColumn, serviceLevelAgreement.ClosureWarningInterval);
						insertStatement.AppendFormat("[{0}],", "CLOSE_WARNING_INTERVAL");
						tempStatement.Append("@ClosureWarningInterval,");
						
					}
					// The ACKNOWLEDGMENT_ spelling here belongs to the threshold and interval
					// columns. The acknowledgment notify-list columns further down use a different
					// literal, so each column string has to be kept exactly as written.
					if(serviceLevelAgreement.LoadSpan.AcknowledgmentExceededThreshold.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AcknowledgmentExceededThreshold", DataDefinitionsBase.AcknowledgmentExceededThresholdColumn, serviceLevelAgreement.AcknowledgmentExceededThreshold);
						insertStatement.AppendFormat("[{0}],", "ACKNOWLEDGMENT_EXCEED_THRESH");
						tempStatement.Append("@AcknowledgmentExceededThreshold,");
						
					}
					if(serviceLevelAgreement.LoadSpan.AcknowledgmentWarningInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AcknowledgmentWarningInterval", DataDefinitionsBase.AcknowledgmentWarningIntervalColumn, serviceLevelAgreement.AcknowledgmentWarningInterval);
						insertStatement.AppendFormat("[{0}],", "ACKNOWLEDGMENT_WARNING_INTERVAL");
						tempStatement.Append("@AcknowledgmentWarningInterval,");
						
					}
					// ApprovalRequired and ChangeApprovalRequired write REQUIRE_APPROVAL and
					// CHANGE_REQUIRE_APPROVAL separately. Either one can be set without the other.
					if(serviceLevelAgreement.LoadSpan.ApprovalRequired.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ApprovalRequired", DataDefinitionsBase.ApprovalRequiredColumn, serviceLevelAgreement.ApprovalRequired);
						insertStatement.AppendFormat("[{0}],", "REQUIRE_APPROVAL");
						tempStatement.Append("@ApprovalRequired,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeApprovalRequired.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeApprovalRequired", DataDefinitionsBase.ChangeApprovalRequiredColumn, serviceLevelAgreement.ChangeApprovalRequired);
						insertStatement.AppendFormat("[{0}],", "CHANGE_REQUIRE_APPROVAL");
						tempStatement.Append("@ChangeApprovalRequired,");
						
					}
					// PendingDeletion is written only when dirty. Otherwise the new row takes the
					// column's database default.
					if(serviceLevelAgreement.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, serviceLevelAgreement.PendingDeletion);
						insertStatement.AppendFormat("[{0}],", "PENDING_DELETION");
						tempStatement.Append("@PendingDeletion,");
						
					}
					// Three date warning intervals follow, for the scheduled implementation date,
					// the review date and the due date. Each is an independent column with its own
					// LoadSpan entry.
					if(serviceLevelAgreement.LoadSpan.ScheduledImplementationDateWarningInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ScheduledImplementationDateWarningInterval", DataDefinitionsBase.ScheduledImplementationDateWarningIntervalColumn, serviceLevelAgreement.ScheduledImplementationDateWarningInterval);
						insertStatement.AppendFormat("[{0}],", "SCHEDULED_IMP_DATE_WARNING_INTERVAL");
						tempStatement.Append("@ScheduledImplementationDateWarningInterval,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ReviewDateWarningInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ReviewDateWarningInterval", DataDefinitionsBase.ReviewDateWarningIntervalColumn, serviceLevelAgreement.ReviewDateWarningInterval);
						insertStatement.AppendFormat("[{0}],", "REVIEW_DATE_WARNING_INTERVAL");
						tempStatement.Append("@ReviewDateWarningInterval,");
						
					}
					if(serviceLevelAgreement.LoadSpan.DueDateWarningInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@DueDateWarningInterval", DataDefinitionsBase.DueDateWarningIntervalColumn, serviceLevelAgreement.DueDateWarningInterval);
						insertStatement.AppendFormat("[{0}],", "DUE_DATE_WARNING_INTERVAL");
						tempStatement.Append("@DueDateWarningInterval,");
						
					}
					// From DaysOpen through ChangePendingAssignmentWhoToNotify, each value is cast
					// to int before being added, so the parameter carries an integer rather than
					// the property's declared type. For example, a value whose integer form is 3
					// is stored as 3 in DAYS_ENABLED.
					if(serviceLevelAgreement.LoadSpan.DaysOpen.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@DaysOpen", DataDefinitionsBase.DaysOpenColumn, (int)serviceLevelAgreement.DaysOpen);
						insertStatement.AppendFormat("[{0}],", "DAYS_ENABLED");
						tempStatement.Append("@DaysOpen,");
						
					}
					// EscalationType is stored in the column literally named TYPE. The square
					// brackets that every block puts around column names keep such a short name an
					// identifier.
					if(serviceLevelAgreement.LoadSpan.EscalationType.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@EscalationType", DataDefinitionsBase.EscalationTypeColumn, (int)serviceLevelAgreement.EscalationType);
						insertStatement.AppendFormat("[{0}],", "TYPE");
						tempStatement.Append("@EscalationType,");
						
					}
					// RouteMethod goes to AR_ROUTING_TYPE as an int, using the same cast-then-add
					// step as the neighbouring blocks.
					if(serviceLevelAgreement.LoadSpan.RouteMethod.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@RouteMethod", DataDefinitionsBase.RouteMethodColumn, (int)serviceLevelAgreement.RouteMethod);
						insertStatement.AppendFormat("[{0}],", "AR_ROUTING_TYPE");
						tempStatement.Append("@RouteMethod,");
						
					}
					// Three creation notify settings follow, distinguished by source. Desktop maps
					// to NOTIFY_ON_REP_CREATE, Eud maps to NOTIFY_ON_CUST_CREATE, and Email maps
					// to NOTIFY_ON_EMAIL_RECEIVE. The property names and column names differ, so
					// the mapping is only visible here.
					if(serviceLevelAgreement.LoadSpan.DesktopIncidentCreateWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@DesktopIncidentCreateWhoToNotify", DataDefinitionsBase.DesktopIncidentCreateWhoToNotifyColumn, (int)serviceLevelAgreement.DesktopIncidentCreateWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "NOTIFY_ON_REP_CREATE");
						tempStatement.Append("@DesktopIncidentCreateWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.EudIncidentCreateWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@EudIncidentCreateWhoToNotify", DataDefinitionsBase.EudIncidentCreateWhoToNotifyColumn, (int)serviceLevelAgreement.EudIncidentCreateWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "NOTIFY_ON_CUST_CREATE");
						tempStatement.Append("@EudIncidentCreateWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.EmailIncidentCreateWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@EmailIncidentCreateWhoToNotify", DataDefinitionsBase.EmailIncidentCreateWhoToNotifyColumn, (int)serviceLevelAgreement.EmailIncidentCreateWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "NOTIFY_ON_EMAIL_RECEIVE");
						tempStatement.Append("@EmailIncidentCreateWhoToNotify,");
						
					}
					// Route, customer-history, closure and reopen notify settings each map to
					// their own NOTIFY_ON_ column and are cast to int like the other notify
					// fields.
					if(serviceLevelAgreement.LoadSpan.IncidentRouteWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@IncidentRouteWhoToNotify", DataDefinitionsBase.IncidentRouteWhoToNotifyColumn, (int)serviceLevelAgreement.IncidentRouteWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "NOTIFY_ON_ROUTE");
						tempStatement.Append("@IncidentRouteWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.CustomerHistoryAddWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@CustomerHistoryAddWhoToNotify", DataDefinitionsBase.CustomerHistoryAddWhoToNotifyColumn, (int)serviceLevelAgreement.CustomerHistoryAddWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "NOTIFY_ON_CUST_HISTORY_ADD");
						tempStatement.Append("@CustomerHistoryAddWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.IncidentClosureWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@IncidentClosureWhoToNotify", DataDefinitionsBase.IncidentClosureWhoToNotifyColumn, (int)serviceLevelAgreement.IncidentClosureWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "NOTIFY_ON_CLOSE");
						tempStatement.Append("@IncidentClosureWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.IncidentReopenWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@IncidentReopenWhoToNotify", DataDefinitionsBase.IncidentReopenWhoToNotifyColumn, (int)serviceLevelAgreement.IncidentReopenWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "NOTIFY_ON_REOPEN");
						tempStatement.Append("@IncidentReopenWhoToNotify,");
						
					}
					// Priority notify lists give each of IP1 to IP4 an EXCEED_NOTIFY_LIST column
					// and a WARNING_NOTIFY_LIST column. The exceed column comes from the
					// WhoToNotify property and the warning column from the WarningWhoToNotify
					// property.
					if(serviceLevelAgreement.LoadSpan.LowPriorityWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@LowPriorityWhoToNotify", DataDefinitionsBase.LowPriorityWhoToNotifyColumn, (int)serviceLevelAgreement.LowPriorityWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "IP1_EXCEED_NOTIFY_LIST");
						tempStatement.Append("@LowPriorityWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.LowPriorityWarningWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@LowPriorityWarningWhoToNotify", DataDefinitionsBase.LowPriorityWarningWhoToNotifyColumn, (int)serviceLevelAgreement.LowPriorityWarningWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "IP1_WARNING_NOTIFY_LIST");
						tempStatement.Append("@LowPriorityWarningWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.MediumPriorityWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@MediumPriorityWhoToNotify", DataDefinitionsBase.MediumPriorityWhoToNotifyColumn, (int)serviceLevelAgreement.MediumPriorityWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "IP2_EXCEED_NOTIFY_LIST");
						tempStatement.Append("@MediumPriorityWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.MediumPriorityWarningWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@MediumPriorityWarningWhoToNotify", DataDefinitionsBase.MediumPriorityWarningWhoToNotifyColumn, (int)serviceLevelAgreement.MediumPriorityWarningWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "IP2_WARNING_NOTIFY_LIST");
						tempStatement.Append("@MediumPriorityWarningWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.HighPriorityWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@HighPriorityWhoToNotify", DataDefinitionsBase.HighPriorityWhoToNotifyColumn, (int)serviceLevelAgreement.HighPriorityWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "IP3_EXCEED_NOTIFY_LIST");
						tempStatement.Append("@HighPriorityWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.HighPriorityWarningWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@HighPriorityWarningWhoToNotify", DataDefinitionsBase.HighPriorityWarningWhoToNotifyColumn, (int)serviceLevelAgreement.HighPriorityWarningWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "IP3_WARNING_NOTIFY_LIST");
						tempStatement.Append("@HighPriorityWarningWhoToNotify,");
						
					}
					// Emergency notify lists use the IP4 prefix, the same one used by the
					// emergency threshold columns above.
					if(serviceLevelAgreement.LoadSpan.EmergencyPriorityWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@EmergencyPriorityWhoToNotify", DataDefinitionsBase.EmergencyPriorityWhoToNotifyColumn, (int)serviceLevelAgreement.EmergencyPriorityWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "IP4_EXCEED_NOTIFY_LIST");
						tempStatement.Append("@EmergencyPriorityWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.EmergencyPriorityWarningWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@EmergencyPriorityWarningWhoToNotify", DataDefinitionsBase.EmergencyPriorityWarningWhoToNotifyColumn, (int)serviceLevelAgreement.EmergencyPriorityWarningWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "IP4_WARNING_NOTIFY_LIST");
						tempStatement.Append("@EmergencyPriorityWarningWhoToNotify,");
						
					}
					// Auto-route notify lists follow the same exceed and warning pairing, for AR1
					// through AR4.
					if(serviceLevelAgreement.LoadSpan.FirstAutoRouteWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@FirstAutoRouteWhoToNotify", DataDefinitionsBase.FirstAutoRouteWhoToNotifyColumn, (int)serviceLevelAgreement.FirstAutoRouteWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "AR1_EXCEED_NOTIFY_LIST");
						tempStatement.Append("@FirstAutoRouteWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.FirstAutoRouteWarningWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@FirstAutoRouteWarningWhoToNotify", DataDefinitionsBase.FirstAutoRouteWarningWhoToNotifyColumn, (int)serviceLevelAgreement.FirstAutoRouteWarningWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "AR1_WARNING_NOTIFY_LIST");
						tempStatement.Append("@FirstAutoRouteWarningWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.SecondAutoRouteWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SecondAutoRouteWhoToNotify", DataDefinitionsBase.SecondAutoRouteWhoToNotifyColumn, (int)serviceLevelAgreement.SecondAutoRouteWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "AR2_EXCEED_NOTIFY_LIST");
						tempStatement.Append("@SecondAutoRouteWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.SecondAutoRouteWarningWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SecondAutoRouteWarningWhoToNotify", DataDefinitionsBase.SecondAutoRouteWarningWhoToNotifyColumn, (int)serviceLevelAgreement.SecondAutoRouteWarningWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "AR2_WARNING_NOTIFY_LIST");
						tempStatement.Append("@SecondAutoRouteWarningWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ThirdAutoRouteWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ThirdAutoRouteWhoToNotify", DataDefinitionsBase.ThirdAutoRouteWhoToNotifyColumn, (int)serviceLevelAgreement.ThirdAutoRouteWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "AR3_EXCEED_NOTIFY_LIST");
						tempStatement.Append("@ThirdAutoRouteWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ThirdAutoRouteWarningWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ThirdAutoRouteWarningWhoToNotify", DataDefinitionsBase.ThirdAutoRouteWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ThirdAutoRouteWarningWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "AR3_WARNING_NOTIFY_LIST");
						tempStatement.Append("@ThirdAutoRouteWarningWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.FourthAutoRouteWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@FourthAutoRouteWhoToNotify", DataDefinitionsBase.FourthAutoRouteWhoToNotifyColumn, (int)serviceLevelAgreement.FourthAutoRouteWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "AR4_EXCEED_NOTIFY_LIST");
						tempStatement.Append("@FourthAutoRouteWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.FourthAutoRouteWarningWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@FourthAutoRouteWarningWhoToNotify", DataDefinitionsBase.FourthAutoRouteWarningWhoToNotifyColumn, (int)serviceLevelAgreement.FourthAutoRouteWarningWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "AR4_WARNING_NOTIFY_LIST");
						tempStatement.Append("@FourthAutoRouteWarningWhoToNotify,");
						
					}
					// The change notify lists repeat the priority and auto-route notify pairs
					// under CHANGE_ prefixes, each with its own LoadSpan entry.
					if(serviceLevelAgreement.LoadSpan.ChangeLowPriorityWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeLowPriorityWhoToNotify", DataDefinitionsBase.ChangeLowPriorityWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeLowPriorityWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_IP1_EXCEED_NOTIFY_LIST");
						tempStatement.Append("@ChangeLowPriorityWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeLowPriorityWarningWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeLowPriorityWarningWhoToNotify", DataDefinitionsBase.ChangeLowPriorityWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeLowPriorityWarningWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_IP1_WARNING_NOTIFY_LIST");
						tempStatement.Append("@ChangeLowPriorityWarningWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeMediumPriorityWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeMediumPriorityWhoToNotify", DataDefinitionsBase.ChangeMediumPriorityWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeMediumPriorityWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_IP2_EXCEED_NOTIFY_LIST");
						tempStatement.Append("@ChangeMediumPriorityWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeMediumPriorityWarningWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeMediumPriorityWarningWhoToNotify", DataDefinitionsBase.ChangeMediumPriorityWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeMediumPriorityWarningWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_IP2_WARNING_NOTIFY_LIST");
						tempStatement.Append("@ChangeMediumPriorityWarningWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeHighPriorityWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeHighPriorityWhoToNotify", DataDefinitionsBase.ChangeHighPriorityWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeHighPriorityWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_IP3_EXCEED_NOTIFY_LIST");
						tempStatement.Append("@ChangeHighPriorityWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeHighPriorityWarningWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeHighPriorityWarningWhoToNotify", DataDefinitionsBase.ChangeHighPriorityWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeHighPriorityWarningWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_IP3_WARNING_NOTIFY_LIST");
						tempStatement.Append("@ChangeHighPriorityWarningWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeEmergencyPriorityWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeEmergencyPriorityWhoToNotify", DataDefinitionsBase.ChangeEmergencyPriorityWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeEmergencyPriorityWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_IP4_EXCEED_NOTIFY_LIST");
						tempStatement.Append("@ChangeEmergencyPriorityWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeEmergencyPriorityWarningWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeEmergencyPriorityWarningWhoToNotify", DataDefinitionsBase.ChangeEmergencyPriorityWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeEmergencyPriorityWarningWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_IP4_WARNING_NOTIFY_LIST");
						tempStatement.Append("@ChangeEmergencyPriorityWarningWhoToNotify,");
						
					}
					// The CHANGE_AR1 exceed list is written here. The CHANGE_AR1 warning list can
					// come from either of the next two blocks.
					if(serviceLevelAgreement.LoadSpan.ChangeFirstAutoRouteWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeFirstAutoRouteWhoToNotify", DataDefinitionsBase.ChangeFirstAutoRouteWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeFirstAutoRouteWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_AR1_EXCEED_NOTIFY_LIST");
						tempStatement.Append("@ChangeFirstAutoRouteWhoToNotify,");
						
					}
					// Writes CHANGE_AR1_WARNING_NOTIFY_LIST from
					// ChangeFirstAutoRouteWarningWhoToNotify. When that field is dirty, it takes
					// priority over the following block.
					if(serviceLevelAgreement.LoadSpan.ChangeFirstAutoRouteWarningWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeFirstAutoRouteWarningWhoToNotify", DataDefinitionsBase.ChangeFirstAutoRouteWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeFirstAutoRouteWarningWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_AR1_WARNING_NOTIFY_LIST");
						tempStatement.Append("@ChangeFirstAutoRouteWarningWhoToNotify,");
						
					}
					// This block writes the same column as the previous block,
					// CHANGE_AR1_WARNING_NOTIFY_LIST, but under its own parameter name. The second
					// condition admits it only when ChangeFirstAutoRouteWarningWhoToNotify is not
					// dirty, so the column is named at most once in the list. SQL Server rejects
					// an INSERT that names a column twice. When both fields are dirty, the
					// previous block's value is inserted.
					if(serviceLevelAgreement.LoadSpan.ChangeChangeFirstAutoRouteWarningWhoToNotify.State == LoadSpanState.Dirty && serviceLevelAgreement.LoadSpan.ChangeFirstAutoRouteWarningWhoToNotify.State != LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeChangeFirstAutoRouteWarningWhoToNotify", DataDefinitionsBase.ChangeChangeFirstAutoRouteWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeChangeFirstAutoRouteWarningWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_AR1_WARNING_NOTIFY_LIST");
						tempStatement.Append("@ChangeChangeFirstAutoRouteWarningWhoToNotify,");
						
					}
					// The CHANGE_AR2 to CHANGE_AR4 notify pairs have no shared-column case. Each
					// field here maps to a distinct column.
					if(serviceLevelAgreement.LoadSpan.ChangeSecondAutoRouteWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeSecondAutoRouteWhoToNotify", DataDefinitionsBase.ChangeSecondAutoRouteWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeSecondAutoRouteWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_AR2_EXCEED_NOTIFY_LIST");
						tempStatement.Append("@ChangeSecondAutoRouteWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeSecondAutoRouteWarningWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeSecondAutoRouteWarningWhoToNotify", DataDefinitionsBase.ChangeSecondAutoRouteWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeSecondAutoRouteWarningWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_AR2_WARNING_NOTIFY_LIST");
						tempStatement.Append("@ChangeSecondAutoRouteWarningWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeThirdAutoRouteWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeThirdAutoRouteWhoToNotify", DataDefinitionsBase.ChangeThirdAutoRouteWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeThirdAutoRouteWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_AR3_EXCEED_NOTIFY_LIST");
						tempStatement.Append("@ChangeThirdAutoRouteWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeThirdAutoRouteWarningWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeThirdAutoRouteWarningWhoToNotify", DataDefinitionsBase.ChangeThirdAutoRouteWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeThirdAutoRouteWarningWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_AR3_WARNING_NOTIFY_LIST");
						tempStatement.Append("@ChangeThirdAutoRouteWarningWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeFourthAutoRouteWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeFourthAutoRouteWhoToNotify", DataDefinitionsBase.ChangeFourthAutoRouteWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeFourthAutoRouteWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_AR4_EXCEED_NOTIFY_LIST");
						tempStatement.Append("@ChangeFourthAutoRouteWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeFourthAutoRouteWarningWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeFourthAutoRouteWarningWhoToNotify", DataDefinitionsBase.ChangeFourthAutoRouteWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeFourthAutoRouteWarningWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_AR4_WARNING_NOTIFY_LIST");
						tempStatement.Append("@ChangeFourthAutoRouteWarningWhoToNotify,");
						
					}
					// Closure exceeded and warning notify lists go to the CLOSE_EXCEED_NOTIFY_LIST
					// and CLOSE_WARNING_NOTIFY_LIST columns, paired like the priority lists.
					if(serviceLevelAgreement.LoadSpan.ClosureExceededWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ClosureExceededWhoToNotify", DataDefinitionsBase.ClosureExceededWhoToNotifyColumn, (int)serviceLevelAgreement.ClosureExceededWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CLOSE_EXCEED_NOTIFY_LIST");
						tempStatement.Append("@ClosureExceededWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ClosureWarningWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ClosureWarningWhoToNotify", DataDefinitionsBase.ClosureWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ClosureWarningWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CLOSE_WARNING_NOTIFY_LIST");
						tempStatement.Append("@ClosureWarningWhoToNotify,");
						
					}
					// The three acknowledgment notify lists use ACKNOWLDEGMENT_ column literals,
					// which differ from the ACKNOWLEDGMENT_ literals used for the threshold and
					// interval above. The string must match the table's column name exactly, or
					// the INSERT fails on an unknown column.
					if(serviceLevelAgreement.LoadSpan.AcknowledgmentWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AcknowledgmentWhoToNotify", DataDefinitionsBase.AcknowledgmentWhoToNotifyColumn, (int)serviceLevelAgreement.AcknowledgmentWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "ACKNOWLDEGMENT_NOTIFY_LIST");
						tempStatement.Append("@AcknowledgmentWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.AcknowledgmentExceededWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AcknowledgmentExceededWhoToNotify", DataDefinitionsBase.AcknowledgmentExceededWhoToNotifyColumn, (int)serviceLevelAgreement.AcknowledgmentExceededWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "ACKNOWLDEGMENT_EXCEED_NOTIFY_LIST");
						tempStatement.Append("@AcknowledgmentExceededWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.AcknowledgmentWarningWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AcknowledgmentWarningWhoToNotify", DataDefinitionsBase.AcknowledgmentWarningWhoToNotifyColumn, (int)serviceLevelAgreement.AcknowledgmentWarningWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "ACKNOWLDEGMENT_WARNING_NOTIFY_LIST");
						tempStatement.Append("@AcknowledgmentWarningWhoToNotify,");
						
					}
					// Converted and converted-warning notify lists map to CONVERTED_NOTIFY_LIST
					// and CONVERTED_WARNING_NOTIFY_LIST. Their change counterparts appear near the
					// end of the list.
					if(serviceLevelAgreement.LoadSpan.ConvertedWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ConvertedWhoToNotify", DataDefinitionsBase.ConvertedWhoToNotifyColumn, (int)serviceLevelAgreement.ConvertedWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CONVERTED_NOTIFY_LIST");
						tempStatement.Append("@ConvertedWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ConvertedWarningWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ConvertedWarningWhoToNotify", DataDefinitionsBase.ConvertedWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ConvertedWarningWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CONVERTED_WARNING_NOTIFY_LIST");
						tempStatement.Append("@ConvertedWarningWhoToNotify,");
						
					}
					// PendingAssignmentWhoToNotify maps to the shortened column
					// PENDING_ASS_NOTIFY_LIST. The column literal and the property name are not
					// derived from each other.
					if(serviceLevelAgreement.LoadSpan.PendingAssignmentWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@PendingAssignmentWhoToNotify", DataDefinitionsBase.PendingAssignmentWhoToNotifyColumn, (int)serviceLevelAgreement.PendingAssignmentWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "PENDING_ASS_NOTIFY_LIST");
						tempStatement.Append("@PendingAssignmentWhoToNotify,");
						
					}
					// Three approval entity slots (FIRST, SECOND, THIRD) are written as ints to
					// APPROVAL_ENTITY_TO_CHECK_ columns. Each slot is independent, so any subset
					// can be inserted.
					if(serviceLevelAgreement.LoadSpan.ApprovalEntityToCheckFirst.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ApprovalEntityToCheckFirst", DataDefinitionsBase.ApprovalEntityToCheckFirstColumn, (int)serviceLevelAgreement.ApprovalEntityToCheckFirst);
						insertStatement.AppendFormat("[{0}],", "APPROVAL_ENTITY_TO_CHECK_FIRST");
						tempStatement.Append("@ApprovalEntityToCheckFirst,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ApprovalEntityToCheckSecond.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ApprovalEntityToCheckSecond", DataDefinitionsBase.ApprovalEntityToCheckSecondColumn, (int)serviceLevelAgreement.ApprovalEntityToCheckSecond);
						insertStatement.AppendFormat("[{0}],", "APPROVAL_ENTITY_TO_CHECK_SECOND");
						tempStatement.Append("@ApprovalEntityToCheckSecond,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ApprovalEntityToCheckThird.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ApprovalEntityToCheckThird", DataDefinitionsBase.ApprovalEntityToCheckThirdColumn, (int)serviceLevelAgreement.ApprovalEntityToCheckThird);
						insertStatement.AppendFormat("[{0}],", "APPROVAL_ENTITY_TO_CHECK_THIRD");
						tempStatement.Append("@ApprovalEntityToCheckThird,");
						
					}
					// The change approval entity slots mirror the three slots above under
					// CHANGE_APPROVAL_ENTITY_TO_CHECK_ columns.
					if(serviceLevelAgreement.LoadSpan.ChangeApprovalEntityToCheckFirst.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeApprovalEntityToCheckFirst", DataDefinitionsBase.ChangeApprovalEntityToCheckFirstColumn, (int)serviceLevelAgreement.ChangeApprovalEntityToCheckFirst);
						insertStatement.AppendFormat("[{0}],", "CHANGE_APPROVAL_ENTITY_TO_CHECK_FIRST");
						tempStatement.Append("@ChangeApprovalEntityToCheckFirst,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeApprovalEntityToCheckSecond.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeApprovalEntityToCheckSecond", DataDefinitionsBase.ChangeApprovalEntityToCheckSecondColumn, (int)serviceLevelAgreement.ChangeApprovalEntityToCheckSecond);
						insertStatement.AppendFormat("[{0}],", "CHANGE_APPROVAL_ENTITY_TO_CHECK_SECOND");
						tempStatement.Append("@ChangeApprovalEntityToCheckSecond,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeApprovalEntityToCheckThird.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeApprovalEntityToCheckThird", DataDefinitionsBase.ChangeApprovalEntityToCheckThirdColumn, (int)serviceLevelAgreement.ChangeApprovalEntityToCheckThird);
						insertStatement.AppendFormat("[{0}],", "CHANGE_APPROVAL_ENTITY_TO_CHECK_THIRD");
						tempStatement.Append("@ChangeApprovalEntityToCheckThird,");
						
					}
					// The change lifecycle notify settings (creation, customer creation, closed,
					// work-history add, customer work-history add, reassignment) write
					// CHANGE_..._NOTIFY columns, which have no _LIST suffix.
					if(serviceLevelAgreement.LoadSpan.ChangeCreationWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeCreationWhoToNotify", DataDefinitionsBase.ChangeCreationWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeCreationWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_CREATION_NOTIFY");
						tempStatement.Append("@ChangeCreationWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeCustomerCreationWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeCustomerCreationWhoToNotify", DataDefinitionsBase.ChangeCustomerCreationWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeCustomerCreationWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_CUSTOMER_CREATION_NOTIFY");
						tempStatement.Append("@ChangeCustomerCreationWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeClosedWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeClosedWhoToNotify", DataDefinitionsBase.ChangeClosedWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeClosedWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_CLOSED_NOTIFY");
						tempStatement.Append("@ChangeClosedWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeWorkHistoryAddWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeWorkHistoryAddWhoToNotify", DataDefinitionsBase.ChangeWorkHistoryAddWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeWorkHistoryAddWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_ADD_WH_NOTIFY");
						tempStatement.Append("@ChangeWorkHistoryAddWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeCustomerWorkHistoryAddWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeCustomerWorkHistoryAddWhoToNotify", DataDefinitionsBase.ChangeCustomerWorkHistoryAddWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeCustomerWorkHistoryAddWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_ADD_WH_CUSTOMER_NOTIFY");
						tempStatement.Append("@ChangeCustomerWorkHistoryAddWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeReassignmentWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeReassignmentWhoToNotify", DataDefinitionsBase.ChangeReassignmentWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeReassignmentWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_REASSIGNMENT_NOTIFY");
						tempStatement.Append("@ChangeReassignmentWhoToNotify,");
						
					}
					// The scheduled implementation, review and due date notify settings come in
					// warning and non-warning pairs. Each pair matches one of the three date
					// warning intervals written earlier.
					if(serviceLevelAgreement.LoadSpan.ScheduledImplementationWarningWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ScheduledImplementationWarningWhoToNotify", DataDefinitionsBase.ScheduledImplementationWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ScheduledImplementationWarningWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "SCHEDULED_IMP_DATE_WARNING_NOTIFY");
						tempStatement.Append("@ScheduledImplementationWarningWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ScheduledImplementationWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ScheduledImplementationWhoToNotify", DataDefinitionsBase.ScheduledImplementationWhoToNotifyColumn, (int)serviceLevelAgreement.ScheduledImplementationWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "SCHEDULED_IMP_DATE_NOTIFY");
						tempStatement.Append("@ScheduledImplementationWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ReviewWarningWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ReviewWarningWhoToNotify", DataDefinitionsBase.ReviewWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ReviewWarningWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "REVIEW_DATE_WARNING_NOTIFY");
						tempStatement.Append("@ReviewWarningWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ReviewWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ReviewWhoToNotify", DataDefinitionsBase.ReviewWhoToNotifyColumn, (int)serviceLevelAgreement.ReviewWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "REVIEW_DATE_NOTIFY");
						tempStatement.Append("@ReviewWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.DueWarningWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@DueWarningWhoToNotify", DataDefinitionsBase.DueWarningWhoToNotifyColumn, (int)serviceLevelAgreement.DueWarningWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "DUE_DATE_WARNING_NOTIFY");
						tempStatement.Append("@DueWarningWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.DueWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@DueWhoToNotify", DataDefinitionsBase.DueWhoToNotifyColumn, (int)serviceLevelAgreement.DueWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "DUE_DATE_NOTIFY");
						tempStatement.Append("@DueWhoToNotify,");
						
					}
					// ResultsRecordedWhoToNotify has no warning counterpart and maps to
					// RESULTS_RECORDED_NOTIFY.
					if(serviceLevelAgreement.LoadSpan.ResultsRecordedWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ResultsRecordedWhoToNotify", DataDefinitionsBase.ResultsRecordedWhoToNotifyColumn, (int)serviceLevelAgreement.ResultsRecordedWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "RESULTS_RECORDED_NOTIFY");
						tempStatement.Append("@ResultsRecordedWhoToNotify,");
						
					}
					// The change converted and change pending-assignment lists mirror the
					// incident-side CONVERTED_ and PENDING_ASS_ columns under CHANGE_ prefixes.
					// These are the last int-cast fields.
					if(serviceLevelAgreement.LoadSpan.ChangeConvertedWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeConvertedWhoToNotify", DataDefinitionsBase.ChangeConvertedWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeConvertedWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_CONVERTED_NOTIFY_LIST");
						tempStatement.Append("@ChangeConvertedWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeConvertedWarningWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeConvertedWarningWhoToNotify", DataDefinitionsBase.ChangeConvertedWarningWhoToNotifyColumn, (int)serviceLevelAgreement.ChangeConvertedWarningWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_CONVERTED_WARNING_NOTIFY_LIST");
						tempStatement.Append("@ChangeConvertedWarningWhoToNotify,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangePendingAssignmentWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangePendingAssignmentWhoToNotify", DataDefinitionsBase.ChangePendingAssignmentWhoToNotifyColumn, (int)serviceLevelAgreement.ChangePendingAssignmentWhoToNotify);
						insertStatement.AppendFormat("[{0}],", "CHANGE_PENDING_ASS_NOTIFY_LIST");
						tempStatement.Append("@ChangePendingAssignmentWhoToNotify,");
						
					}
					// The remaining six blocks write references to related approval cycles. A null
					// reference, or one whose IsNew is true, is sent as DBNull.Value. Otherwise
					// its Identifier is sent uncast. A reference marked new therefore never
					// contributes an identifier, and the ID_ column is stored as NULL.
					if(serviceLevelAgreement.LoadSpan.ApprovalCycleToRunFirst.State == LoadSpanState.Dirty)
					{
						// The null test comes first, so IsNew is read only on a non-null
						// reference. Swapping the two operands would throw on a null reference.
						if ( serviceLevelAgreement.ApprovalCycleToRunFirst == null || serviceLevelAgreement.ApprovalCycleToRunFirst.IsNew )
						{
							DataAccessService.AddParameter("@ApprovalCycleToRunFirstIdentifier", DataDefinitionsBase.ApprovalCycleToRunFirstIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ApprovalCycleToRunFirstIdentifier", DataDefinitionsBase.ApprovalCycleToRunFirstIdentifierColumn, serviceLevelAgreement.ApprovalCycleToRunFirst.Identifier);
						}
						// The column and placeholder are appended after either branch, so the
						// column is always present once this field is dirty, even when its value
						// is NULL.
						insertStatement.AppendFormat("[{0}],", "ID_APPROVAL_CYCLE_TO_RUN_FIRST");
						tempStatement.Append("@ApprovalCycleToRunFirstIdentifier,");
						
					}
					// Same null-or-new rule for the default entity-check cycle, written to
					// ID_APPROVAL_CYCLE_ENTITY_CHECK_DEFAULT.
					if(serviceLevelAgreement.LoadSpan.ApprovalCycleEntityCheckDefault.State == LoadSpanState.Dirty)
					{
						if ( serviceLevelAgreement.ApprovalCycleEntityCheckDefault == null || serviceLevelAgreement.ApprovalCycleEntityCheckDefault.IsNew )
						{
							DataAccessService.AddParameter("@ApprovalCycleEntityCheckDefaultIdentifier", DataDefinitionsBase.ApprovalCycleEntityCheckDefaultIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ApprovalCycleEntityCheckDefaultIdentifier", DataDefinitionsBase.ApprovalCycleEntityCheckDefaultIdentifierColumn, serviceLevelAgreement.ApprovalCycleEntityCheckDefault.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", "ID_APPROVAL_CYCLE_ENTITY_CHECK_DEFAULT");
						tempStatement.Append("@ApprovalCycleEntityCheckDefaultIdentifier,");
						
					}
					// Same rule for the cycle run last. Together with the first and default
					// cycles, this gives three independent references on the incident side.
					if(serviceLevelAgreement.LoadSpan.ApprovalCycleToRunLast.State == LoadSpanState.Dirty)
					{
						if ( serviceLevelAgreement.ApprovalCycleToRunLast == null || serviceLevelAgreement.ApprovalCycleToRunLast.IsNew )
						{
							DataAccessService.AddParameter("@ApprovalCycleToRunLastIdentifier", DataDefinitionsBase.ApprovalCycleToRunLastIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ApprovalCycleToRunLastIdentifier", DataDefinitionsBase.ApprovalCycleToRunLastIdentifierColumn, serviceLevelAgreement.ApprovalCycleToRunLast.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", "ID_APPROVAL_CYCLE_TO_RUN_LAST");
						tempStatement.Append("@ApprovalCycleToRunLastIdentifier,");
						
					}
					// The change-side cycle references repeat the first, default and last trio
					// under ID_CHANGE_APPROVAL_CYCLE_ columns, with the same DBNull handling for
					// null or new references.
					if(serviceLevelAgreement.LoadSpan.ChangeApprovalCycleToRunFirst.State == LoadSpanState.Dirty)
					{
						if ( serviceLevelAgreement.ChangeApprovalCycleToRunFirst == null || serviceLevelAgreement.ChangeApprovalCycleToRunFirst.IsNew )
						{
							DataAccessService.AddParameter("@ChangeApprovalCycleToRunFirstIdentifier", DataDefinitionsBase.ChangeApprovalCycleToRunFirstIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ChangeApprovalCycleToRunFirstIdentifier", DataDefinitionsBase.ChangeApprovalCycleToRunFirstIdentifierColumn, serviceLevelAgreement.ChangeApprovalCycleToRunFirst.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", "ID_CHANGE_APPROVAL_CYCLE_TO_RUN_FIRST");
						tempStatement.Append("@ChangeApprovalCycleToRunFirstIdentifier,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeApprovalCycleEntityCheckDefault.State == LoadSpanState.Dirty)
					{
						if ( serviceLevelAgreement.ChangeApprovalCycleEntityCheckDefault == null || serviceLevelAgreement.ChangeApprovalCycleEntityCheckDefault.IsNew )
						{
							DataAccessService.AddParameter("@ChangeApprovalCycleEntityCheckDefaultIdentifier", DataDefinitionsBase.ChangeApprovalCycleEntityCheckDefaultIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ChangeApprovalCycleEntityCheckDefaultIdentifier", DataDefinitionsBase.ChangeApprovalCycleEntityCheckDefaultIdentifierColumn, serviceLevelAgreement.ChangeApprovalCycleEntityCheckDefault.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", "ID_CHANGE_APPROVAL_CYCLE_ENTITY_CHECK_DEFAULT");
						tempStatement.Append("@ChangeApprovalCycleEntityCheckDefaultIdentifier,");
						
					}
					if(serviceLevelAgreement.LoadSpan.ChangeApprovalCycleToRunLast.State == LoadSpanState.Dirty)
					{
						if ( serviceLevelAgreement.ChangeApprovalCycleToRunLast == null || serviceLevelAgreement.ChangeApprovalCycleToRunLast.IsNew )
						{
							DataAccessService.AddParameter("@ChangeApprovalCycleToRunLastIdentifier", DataDefinitionsBase.ChangeApprovalCycleToRunLastIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ChangeApprovalCycleToRunLastIdentifier", DataDefinitionsBase.ChangeApprovalCycleToRunLastIdentifierColumn, serviceLevelAgreement.ChangeApprovalCycleToRunLast.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", "ID_CHANGE_APPROVAL_CYCLE_TO_RUN_LAST");
						tempStatement.Append("@ChangeApprovalCycleToRunLastIdentifier,");
						
					}
					// Trims the trailing comma from each list. For example, with only Name and
					// IsDefault dirty, '([SLA_NAME],[SLA_IS_DEFAULT],' becomes
					// '([SLA_NAME],[SLA_IS_DEFAULT]' and ' VALUES (@Name,@IsDefault,' becomes '
					// VALUES (@Name,@IsDefault'. The trim removes one character whatever it is, so
					// it relies on at least one block having appended text that ends in a comma.
					insertStatement.Remove(insertStatement.Length - 1, 1);
					tempStatement.Remove(tempStatement.Length - 1, 1);
					
					// Closing parentheses are added only after trimming. Adding them first would
					// make the trim remove a parenthesis instead of the comma.
					tempStatement.Append(")");
					insertStatement.Append(")");				
					// For the two-field example, the text is now 'INSERT INTO SLA
					// ([SLA_NAME],[SLA_IS_DEFAULT]) VALUES (@Name,@IsDefault)'.
					insertStatement.Append(tempStatement.ToString());
				}
				else
				{
					// Produces 'INSERT INTO SLA DEFAULT VALUES'. No field parameter has been
					// registered on this path, so @identifier is the only parameter sent.
					insertStatement.Append(" DEFAULT VALUES");
				}
				// Registered on both paths as a 4-byte Int32 output parameter. The batch returns
				// no result set, so this parameter is how the new identity comes back.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// SCOPE_IDENTITY() returns the last identity value generated in the current scope,
				// so identities created by triggers in another scope do not end up in @identifier.
				// Only a space separates the SET from the INSERT, and it runs as the second
				// statement in the same batch.
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				// Runs the whole text as one CommandType.Text batch, using the parameters
				// accumulated on DataAccessService since this call began.
				DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
				// Reached only if Execute did not throw. It copies the output value into
				// insertIdentifier for the SetIdentifier call at the end.
				DataAccessService.GetParameterValue("@identifier", out insertIdentifier);
			}
			catch(SqlException ex)
			{
				// In SQL Server, error number 1205 means the transaction was chosen as a deadlock
				// victim. The retry runs only when reTryOnSqlException is true, and the nested
				// call passes false, so a second 1205 is rethrown and at most two attempts are
				// made. Any other SqlException is rethrown at once. Non-SQL exceptions bypass this
				// catch and go straight through finally.
				if( reTryOnSqlException && ex.Number == 1205 )
				{
					// Logged at Warning level before the retry, with ExceptionManager's message
					// for the caught exception placed after a newline.
					LoggingManager.Publish(string.Format(@"A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					// Cleared before the nested call because that call registers every parameter
					// name again from scratch. Leftover @Name or @identifier definitions would
					// otherwise sit beside the new ones.
					DataAccessService.ClearParameters();
					// The nested call rebuilds the statement from the same entity and LoadSpan, so
					// it produces the same INSERT text. On success, it sets the identifier on the
					// entity itself.
					Insert(serviceLevelAgreement, false);
					// Returning skips the outer SetIdentifier call. Otherwise the outer
					// insertIdentifier, still 0, would overwrite the identifier the nested call
					// just set. The outer finally still runs and clears parameters once more.
					return;
				}
				else
				{
					// The bare throw rethrows the original SqlException with its stack trace
					// intact, after finally has cleared the parameters.
					throw;	
				}         				
			}
			finally 
			{
				// Runs on success, rethrow and retry alike, so none of this statement's parameters
				// are left on the shared DataAccessService for the next command issued through it.
				DataAccessService.ClearParameters();
			}						
			// Reached only when this call's own Execute succeeded. The identity read from
			// @identifier is written onto the entity; for example, if SCOPE_IDENTITY() yielded 42,
			// the entity's identifier becomes 42. After a retry, the outer call never gets here,
			// because it returned inside the catch.
			serviceLevelAgreement.SetIdentifier(insertIdentifier);			
		}
		#endregion	
	}
}

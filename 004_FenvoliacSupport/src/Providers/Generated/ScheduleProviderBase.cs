/*
 * Reads and writes rows of the SCHEDULE table for Schedule entities by building SQL text at run
 * time and running it through the inherited DataAccessService. The nested DataDefinitionsBase maps
 * entity property names to column names and join clauses, and EntityQuery calls back into it to
 * turn sort expressions and where clauses into SQL. Reads go from GetSelectStatement to GetReader
 * to LoadFromReader, and GetColumnsToSelect and LoadFromReader apply the same per-property
 * LoadSpan test, so every column read is one that was selected. Insert and Update write only
 * properties whose LoadSpan state is Dirty. Parameters are staged on the shared DataAccessService
 * before a statement runs and cleared in finally blocks, and Insert, Update and the load and count
 * methods retry once when SQL Server reports error 1205, its deadlock-victim error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Includes base data access methods for the Schedule Entity.
	/// </summary>
	abstract class ScheduleProviderBase : ProviderBase
	{
		#region Data Definitions
		/// <summary>
		/// Holds the SCHEDULE table and column names, the typed ColumnInfo descriptors used when
		/// staging parameters, and the two static callbacks that EntityQuery receives to resolve
		/// property names and to build join clauses.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// Table name; it is also the default alias in both callbacks below and the alias given
			/// to the derived table in paged queries.
			/// </summary>
			public const string Table = "SCHEDULE";
			public const string Identifier = "ID";
			public const string StartDate = "DT_START";
			public const string WarningInterval = "WARNING_INTERVAL";
			public const string GenerationInterval = "GENERATION_INTERVAL";
			public const string EndAfterOcc = "END_AFTER_OCC";
			public const string EndDate = "DT_END";
			public const string OccurrenceCount = "OCC_COUNT";
			public const string ScheduleData1 = "SCHEDULE_DATA_1";
			public const string ScheduleData2 = "SCHEDULE_DATA_2";
			public const string ScheduleData3 = "SCHEDULE_DATA_3";
			public const string ScheduleCompleted = "SCHEDULE_COMPLETED";
			public const string LastOccurrenceDate = "DT_LAST_OCC";
			public const string ScheduleType = "SCHEDULE_TYPE";
			public const string RecurrenceType = "RECURRENCE_TYPE";
			/// <summary>
			/// Foreign-key columns behind the BaseIncident, StartStatus and CloseStatus properties;
			/// their names also form the join aliases, for example INCIDENTS__ID_INCIDENT.
			/// </summary>
			public const string BaseIncidentIdentifier = "ID_INCIDENT";
			public const string StartStatusIdentifier = "ID_OPEN_STATUS";
			public const string CloseStatusIdentifier = "ID_CLOSED_STATUS";

			/// <summary>
			/// Passed to AddParameter so each parameter is typed like its column; IdentifierColumn
			/// is used for WHERE and key parameters, since Insert gets the key from SCOPE_IDENTITY
			/// instead of writing it.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
			public static readonly ColumnInfo StartDateColumn = new ColumnInfo(StartDate, ParameterType.DateTime);
			public static readonly ColumnInfo WarningIntervalColumn = new ColumnInfo(WarningInterval, ParameterType.Int32, 4);
			public static readonly ColumnInfo GenerationIntervalColumn = new ColumnInfo(GenerationInterval, ParameterType.Int32, 4);
			public static readonly ColumnInfo EndAfterOccColumn = new ColumnInfo(EndAfterOcc, ParameterType.Int32, 4);
			public static readonly ColumnInfo EndDateColumn = new ColumnInfo(EndDate, ParameterType.DateTime);
			public static readonly ColumnInfo OccurrenceCountColumn = new ColumnInfo(OccurrenceCount, ParameterType.Int32, 4);
			public static readonly ColumnInfo ScheduleData1Column = new ColumnInfo(ScheduleData1, ParameterType.Int32, 4);
			public static readonly ColumnInfo ScheduleData2Column = new ColumnInfo(ScheduleData2, ParameterType.Int32, 4);
			public static readonly ColumnInfo ScheduleData3Column = new ColumnInfo(ScheduleData3, ParameterType.Int32, 4);
			public static readonly ColumnInfo ScheduleCompletedColumn = new ColumnInfo(ScheduleCompleted, ParameterType.Boolean);
			public static readonly ColumnInfo LastOccurrenceDateColumn = new ColumnInfo(LastOccurrenceDate, ParameterType.DateTime);
			public static readonly ColumnInfo ScheduleTypeColumn = new ColumnInfo(ScheduleType, ParameterType.Int32);
			public static readonly ColumnInfo RecurrenceTypeColumn = new ColumnInfo(RecurrenceType, ParameterType.Int32);
			public static readonly ColumnInfo BaseIncidentIdentifierColumn = new ColumnInfo(BaseIncidentIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo StartStatusIdentifierColumn = new ColumnInfo(StartStatusIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo CloseStatusIdentifierColumn = new ColumnInfo(CloseStatusIdentifier, ParameterType.Int32);

			/// <summary>
			/// Turns text that starts with an entity property name, such as a sort term, into a
			/// qualified column reference; for example "StartDate DESC" with no alias becomes
			/// "SCHEDULE.DT_START DESC". Text with a BaseIncident., StartStatus. or CloseStatus.
			/// prefix is handed to the related provider's resolver with that relation's join alias.
			/// Any other text, including the bare relation names, throws NotSupportedException. The
			/// argument must not be null, as StartsWith is called on it first.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// An empty or null alias means the column lives on the SCHEDULE table itself.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string columnQualifier = tableAlias + ".";

				// Example: "BaseIncident.X" is passed on as "X" with alias INCIDENTS__ID_INCIDENT,
				// the same alias AddJoinsForPropertyName gives that join, so the resolved column
				// refers to the joined table.
				if (valueContainingPropertyName.StartsWith("BaseIncident."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("BaseIncident.", string.Empty);
					return IncidentProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "INCIDENTS", BaseIncidentIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("StartStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("StartStatus.", string.Empty);
					// StartStatus and CloseStatus both join INCIDENT_STATUSES, so the alias
					// includes the foreign-key column to keep the two joins apart.
					return IncidentStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "INCIDENT_STATUSES", StartStatusIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("CloseStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CloseStatus.", string.Empty);
					return IncidentStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "INCIDENT_STATUSES", CloseStatusIdentifier));
				}
				// Matching only the whole text or the name followed by a space means a longer word
				// that merely begins with this name does not match here and falls through; the
				// first matching branch returns.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					// This clumsy statement is need to avoid errors in the replacement of a string that contains "Identifier" more than once.
					return valueContainingPropertyName.Replace("Identifier", columnQualifier + Identifier);
				}
				if (valueContainingPropertyName.Equals("StartDate") || valueContainingPropertyName.StartsWith("StartDate "))
				{
					// This clumsy statement is need to avoid errors in the replacement of a string that contains "StartDate" more than once.
					return valueContainingPropertyName.Replace("StartDate", columnQualifier + StartDate);
				}
				if (valueContainingPropertyName.Equals("WarningInterval") || valueContainingPropertyName.StartsWith("WarningInterval "))
				{
					// This clumsy statement is need to avoid errors in the replacement of a string that contains "WarningInterval" more than once.
					return valueContainingPropertyName.Replace("WarningInterval", columnQualifier + WarningInterval);
				}
				if (valueContainingPropertyName.Equals("GenerationInterval") || valueContainingPropertyName.StartsWith("GenerationInterval "))
				{
					// This clumsy statement is need to avoid errors in the replacement of a string that contains "GenerationInterval" more than once.
					return valueContainingPropertyName.Replace("GenerationInterval", columnQualifier + GenerationInterval);
				}
				if (valueContainingPropertyName.Equals("EndAfterOcc") || valueContainingPropertyName.StartsWith("EndAfterOcc "))
				{
					// This clumsy statement is need to avoid errors in the replacement of a string that contains "EndAfterOcc" more than once.
					return valueContainingPropertyName.Replace("EndAfterOcc", columnQualifier + EndAfterOcc);
				}
				if (valueContainingPropertyName.Equals("EndDate") || valueContainingPropertyName.StartsWith("EndDate "))
				{
					// This clumsy statement is need to avoid errors in the replacement of a string that contains "EndDate" more than once.
					return valueContainingPropertyName.Replace("EndDate", columnQualifier + EndDate);
				}
				if (valueContainingPropertyName.Equals("OccurrenceCount") || valueContainingPropertyName.StartsWith("OccurrenceCount "))
				{
					// This clumsy statement is need to avoid errors in the replacement of a string that contains "OccurrenceCount" more than once.
					return valueContainingPropertyName.Replace("OccurrenceCount", columnQualifier + OccurrenceCount);
				}
				if (valueContainingPropertyName.Equals("ScheduleData1") || valueContainingPropertyName.StartsWith("ScheduleData1 "))
				{
					// This clumsy statement is need to avoid errors in the replacement of a string that contains "ScheduleData1" more than once.
					return valueContainingPropertyName.Replace("ScheduleData1", columnQualifier + ScheduleData1);
				}
				if (valueContainingPropertyName.Equals("ScheduleData2") || valueContainingPropertyName.StartsWith("ScheduleData2 "))
				{
					// This clumsy statement is need to avoid errors in the replacement of a string that contains "ScheduleData2" more than once.
					return valueContainingPropertyName.Replace("ScheduleData2", columnQualifier + ScheduleData2);
				}
				if (valueContainingPropertyName.Equals("ScheduleData3") || valueContainingPropertyName.StartsWith("ScheduleData3 "))
				{
					// This clumsy statement is need to avoid errors in the replacement of a string that contains "ScheduleData3" more than once.
					return valueContainingPropertyName.Replace("ScheduleData3", columnQualifier + ScheduleData3);
				}
				if (valueContainingPropertyName.Equals("ScheduleCompleted") || valueContainingPropertyName.StartsWith("ScheduleCompleted "))
				{
					// This clumsy statement is need to avoid errors in the replacement of a string that contains "ScheduleCompleted" more than once.
					return valueContainingPropertyName.Replace("ScheduleCompleted", columnQualifier + ScheduleCompleted);
				}
				if (valueContainingPropertyName.Equals("LastOccurrenceDate") || valueContainingPropertyName.StartsWith("LastOccurrenceDate "))
				{
					// This clumsy statement is need to avoid errors in the replacement of a string that contains "LastOccurrenceDate" more than once.
					return valueContainingPropertyName.Replace("LastOccurrenceDate", columnQualifier + LastOccurrenceDate);
				}
				if (valueContainingPropertyName.Equals("ScheduleType") || valueContainingPropertyName.StartsWith("ScheduleType "))
				{
					// This clumsy statement is need to avoid errors in the replacement of a string that contains "ScheduleType" more than once.
					return valueContainingPropertyName.Replace("ScheduleType", columnQualifier + ScheduleType);
				}
				if (valueContainingPropertyName.Equals("RecurrenceType") || valueContainingPropertyName.StartsWith("RecurrenceType "))
				{
					// This clumsy statement is need to avoid errors in the replacement of a string that contains "RecurrenceType" more than once.
					return valueContainingPropertyName.Replace("RecurrenceType", columnQualifier + RecurrenceType);
				}
				else
				{
					// Reached for any text no branch above matched, since each of them returns.
					throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
				}
			}

			/// <summary>
			/// Adds to joins the JOIN clause a related-entity property needs, once per alias, and
			/// leaves the list unchanged for names of SCHEDULE's own columns. innerJoin picks INNER
			/// or LEFT OUTER, and tableAlias qualifies the foreign-key side, so a nested call from
			/// another provider joins from that provider's alias.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				if (valueContainingPropertyName.StartsWith("BaseIncident."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "INCIDENTS", BaseIncidentIdentifier);
					// A join is added only if no existing entry contains this alias, so several
					// properties of the same relation share one join; an empty list always passes
					// the test.
					if (joins.TrueForAll(delegate(string value) { return (!(value.Contains(joinTableAlias))); }))
					{
						// Example with a null alias and innerJoin false: " LEFT OUTER JOIN
						// INCIDENTS AS INCIDENTS__ID_INCIDENT ON SCHEDULE.ID_INCIDENT =
						// INCIDENTS__ID_INCIDENT.ID". The leading space lets the clause be
						// appended directly after the table name.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "INCIDENTS", joinTableAlias, tableAlias, BaseIncidentIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("BaseIncident.", string.Empty);
					// Lets the incident provider add joins for deeper paths, chained from this
					// join's alias.
					IncidentProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				// Tested on the value as left by the branch above, which has already removed a
				// BaseIncident. prefix.
				if (valueContainingPropertyName.StartsWith("StartStatus."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "INCIDENT_STATUSES", StartStatusIdentifier);
					if (joins.TrueForAll(delegate(string value) { return (!(value.Contains(joinTableAlias))); }))
					{
						// For StartStatus paths only this one join is added; no nested resolver is
						// called.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "INCIDENT_STATUSES", joinTableAlias, tableAlias, StartStatusIdentifier, Identifier));
					}			
				}
				if (valueContainingPropertyName.StartsWith("CloseStatus."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "INCIDENT_STATUSES", CloseStatusIdentifier);
					if (joins.TrueForAll(delegate(string value) { return (!(value.Contains(joinTableAlias))); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "INCIDENT_STATUSES", joinTableAlias, tableAlias, CloseStatusIdentifier, Identifier));
					}
				}
			}
		}
		#endregion

		#region FillEntity
		/// <summary>
		/// Gets an existing Schedule entity from the DataStore. If an entity is not found an EntryNotFoundException is thrown.
		/// </summary>
		/// <param name="loadSpan">The LoadSpan defines what properties to load.</param>
		/// <seealso cref="ScheduleLoadSpan"/>	
		internal virtual Schedule Get(int identifier, ScheduleLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The new entity carries only the identifier and load span; Load selects by that
			// identifier and fills it in place, throwing EntryNotFoundException when no row
			// matches.
			Schedule schedule = new Schedule(identifier, loadSpan);
			
			return Load(schedule);
		}

		/// <summary>
		/// Fills a Schedule entity from the DataStore. If no corresponding Schedule is found an EntryNotFoundException is thrown.
		/// </summary>
		/// <exception cref="EntryNotFoundException">There is no corresponding row in the Schedule table in the Data Store.</exception>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.ScheduleBase schedule)
		{ 
			// Load returns the same object it was given, so the result is ignored; the object must
			// in fact be a Schedule, because LoadFromReader casts it.
			Load(schedule);
		}
		#endregion

		#region InsertEntity
		/// <summary>
		/// Inserts a new row into the Schedule table of the Data Store.
		/// </summary>
		internal virtual void Insert(Schedule schedule)
		{
			// Passing true allows one retry after error 1205.
			Insert(schedule, true);
		}

		private void Insert(Schedule schedule, bool reTryOnSqlException)
		{
			ValidateEntity(schedule, "schedule", false);
			ValidateLoadSpan(schedule.LoadSpan, "schedule.LoadSpan");

			// Stays 0 unless the statement runs and the output parameter is read back.
			int insertedId = 0;

			try
			{
				StringBuilder sb = new StringBuilder(String.Concat("INSERT INTO ", DataDefinitionsBase.Table));

				// If none of the properties in the LoadSpan are dirty create a new row in the datastore. 
				// The table is only allowed to create new PKs and an inital insert is ok.
				// If we where to allow an insert with all properties set to null a error will be thrown as a 
				// foriegn key may be set to null.
				if (schedule.LoadSpan.IsDirty)
				{
					// The column list and the VALUES list grow in step, one entry per Dirty
					// property, so the nth column pairs with the nth parameter. Example: with only
					// StartDate and ScheduleType dirty the text becomes "INSERT INTO SCHEDULE
					// ([DT_START],[SCHEDULE_TYPE]) VALUES (@StartDate,@ScheduleType)".
					sb.Append(" (");
					StringBuilder values = new StringBuilder(" VALUES (");

					if (schedule.LoadSpan.StartDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue marks no date and is written as NULL; LoadFromReader
						// uses the same value as its fallback, so an empty date round-trips.
						if (schedule.StartDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@StartDate", DataDefinitionsBase.StartDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@StartDate", DataDefinitionsBase.StartDateColumn, schedule.StartDate);
						}

						sb.AppendFormat("[{0}],", DataDefinitionsBase.StartDate);
						values.Append("@StartDate,");
					}
					if (schedule.LoadSpan.WarningInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@WarningInterval", DataDefinitionsBase.WarningIntervalColumn, schedule.WarningInterval);

						sb.AppendFormat("[{0}],", DataDefinitionsBase.WarningInterval);
						values.Append("@WarningInterval,");
					}
					if (schedule.LoadSpan.GenerationInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@GenerationInterval", DataDefinitionsBase.GenerationIntervalColumn, schedule.GenerationInterval);

						sb.AppendFormat("[{0}],", DataDefinitionsBase.GenerationInterval);
						values.Append("@GenerationInterval,");
					}
					if (schedule.LoadSpan.EndAfterOcc.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@EndAfterOcc", DataDefinitionsBase.EndAfterOccColumn, schedule.EndAfterOcc);

						sb.AppendFormat("[{0}],", DataDefinitionsBase.EndAfterOcc);
						values.Append("@EndAfterOcc,");
					}
					if (schedule.LoadSpan.EndDate.State == LoadSpanState.Dirty)
					{
						if (schedule.EndDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@EndDate", DataDefinitionsBase.EndDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@EndDate", DataDefinitionsBase.EndDateColumn, schedule.EndDate);
						}

						sb.AppendFormat("[{0}],", DataDefinitionsBase.EndDate);
						values.Append("@EndDate,");
					}
					if (schedule.LoadSpan.OccurrenceCount.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@OccurrenceCount", DataDefinitionsBase.OccurrenceCountColumn, schedule.OccurrenceCount);

						sb.AppendFormat("[{0}],", DataDefinitionsBase.OccurrenceCount);
						values.Append("@OccurrenceCount,");
					}
					if (schedule.LoadSpan.ScheduleData1.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ScheduleData1", DataDefinitionsBase.ScheduleData1Column, schedule.ScheduleData1);

						sb.AppendFormat("[{0}],", DataDefinitionsBase.ScheduleData1);
						values.Append("@ScheduleData1,");
					}
					if (schedule.LoadSpan.ScheduleData2.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ScheduleData2", DataDefinitionsBase.ScheduleData2Column, schedule.ScheduleData2);

						sb.AppendFormat("[{0}],", DataDefinitionsBase.ScheduleData2);
						values.Append("@ScheduleData2,");
					}
					if (schedule.LoadSpan.ScheduleData3.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ScheduleData3", DataDefinitionsBase.ScheduleData3Column, schedule.ScheduleData3);

						sb.AppendFormat("[{0}],", DataDefinitionsBase.ScheduleData3);
						values.Append("@ScheduleData3,");
					}
					if (schedule.LoadSpan.ScheduleCompleted.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ScheduleCompleted", DataDefinitionsBase.ScheduleCompletedColumn, schedule.ScheduleCompleted);

						sb.AppendFormat("[{0}],", DataDefinitionsBase.ScheduleCompleted);
						values.Append("@ScheduleCompleted,");
					}
					if (schedule.LoadSpan.LastOccurrenceDate.State == LoadSpanState.Dirty)
					{
						if (schedule.LastOccurrenceDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@LastOccurrenceDate", DataDefinitionsBase.LastOccurrenceDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@LastOccurrenceDate", DataDefinitionsBase.LastOccurrenceDateColumn, schedule.LastOccurrenceDate);
						}

						sb.AppendFormat("[{0}],", DataDefinitionsBase.LastOccurrenceDate);
						values.Append("@LastOccurrenceDate,");
					}
					if (schedule.LoadSpan.ScheduleType.State == LoadSpanState.Dirty)
					{
						// Enums are stored as their int value and cast back in LoadFromReader.
						DataAccessService.AddParameter("@ScheduleType", DataDefinitionsBase.ScheduleTypeColumn, (int)schedule.ScheduleType);

						sb.AppendFormat("[{0}],", DataDefinitionsBase.ScheduleType);
						values.Append("@ScheduleType,");
					}
					if (schedule.LoadSpan.RecurrenceType.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@RecurrenceType", DataDefinitionsBase.RecurrenceTypeColumn, (int)schedule.RecurrenceType);

						sb.AppendFormat("[{0}],", DataDefinitionsBase.RecurrenceType);
						values.Append("@RecurrenceType,");
					}
					if (schedule.LoadSpan.BaseIncident.State == LoadSpanState.Dirty)
					{
						// A missing or still-unsaved related incident has no usable key, so the
						// foreign key is written as NULL.
						if (schedule.BaseIncident == null || schedule.BaseIncident.IsNew)
						{
							DataAccessService.AddParameter("@BaseIncidentIdentifier", DataDefinitionsBase.BaseIncidentIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@BaseIncidentIdentifier", DataDefinitionsBase.BaseIncidentIdentifierColumn, schedule.BaseIncident.Identifier);
						}

						sb.AppendFormat("[{0}],", DataDefinitionsBase.BaseIncidentIdentifier);
						values.Append("@BaseIncidentIdentifier,");
					}
					if (schedule.LoadSpan.StartStatus.State == LoadSpanState.Dirty)
					{
						if (schedule.StartStatus == null || schedule.StartStatus.IsNew)
						{
							DataAccessService.AddParameter("@StartStatusIdentifier", DataDefinitionsBase.StartStatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@StartStatusIdentifier", DataDefinitionsBase.StartStatusIdentifierColumn, schedule.StartStatus.Identifier);
						}

						sb.AppendFormat("[{0}],", DataDefinitionsBase.StartStatusIdentifier);
						values.Append("@StartStatusIdentifier,");
					}
					if (schedule.LoadSpan.CloseStatus.State == LoadSpanState.Dirty)
					{
						if (schedule.CloseStatus == null || schedule.CloseStatus.IsNew)
						{
							DataAccessService.AddParameter("@CloseStatusIdentifier", DataDefinitionsBase.CloseStatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CloseStatusIdentifier", DataDefinitionsBase.CloseStatusIdentifierColumn, schedule.CloseStatus.Identifier);
						}

						sb.AppendFormat("[{0}],", DataDefinitionsBase.CloseStatusIdentifier);
						values.Append("@CloseStatusIdentifier,");
					}

					// Delete last comma.
					sb.Remove(sb.Length - 1, 1);
					// The VALUES list needs the same trim, because every branch appended a comma
					// to both lists.
					values.Remove(values.Length - 1, 1);

					values.Append(")");
					sb.Append(")");
					sb.Append(values.ToString());
				}
				else
				{
					// With nothing dirty the row is created from column defaults alone.
					sb.Append(" DEFAULT VALUES");
				}

				// Output parameter for the new key; SCOPE_IDENTITY() runs in the same batch, so it
				// returns the identity generated by this INSERT in this scope rather than one from
				// another session or a trigger.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				sb.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, sb.ToString());
				DataAccessService.GetParameterValue("@identifier", out insertedId);
			}
			catch (SqlException sqlEx)
			{
				// Error 1205 is SQL Server's deadlock-victim error; only the first attempt
				// retries, because the recursive call passes false.
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Debug);

					// Parameters staged for the failed attempt are dropped so the retry can add
					// the same names again without duplicates.
					DataAccessService.ClearParameters();

					Insert(schedule, false);
					// Returning here skips SetIdentifier below, which the retry has already called
					// with its own key.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, on failure and after a retry, leaving DataAccessService with no
				// parameters for the next statement.
				DataAccessService.ClearParameters();
			}

			// Only reached when the statement ran in this call without a SqlException.
			schedule.SetIdentifier(insertedId);
		}
		#endregion

		#region UpdateEntity
		/// <summary>
		/// Updates a Schedule entity in the DataStore.
		/// </summary>
		internal virtual void Update(Schedule schedule)
		{
			// Passing true allows one retry after error 1205.
			Update(schedule, true);
		}

		private void Update(Schedule schedule, bool reTryOnSqlException)
		{
			ValidateEntity(schedule, "schedule");
			ValidateLoadSpan(schedule.LoadSpan, "schedule.LoadSpan");

			// Return if none of the properties has changed.
			if (!((ScheduleLoadSpanBase)schedule.LoadSpan).IsBaseDirty)
			{
				return;			
			}

			// Each Dirty property appends "[COLUMN] = @Name,"; for example only OccurrenceCount
			// dirty gives "UPDATE SCHEDULE SET [OCC_COUNT] = @OccurrenceCount WHERE ID =
			// @identifier".
			StringBuilder sb = new StringBuilder(String.Concat("UPDATE ", DataDefinitionsBase.Table, " SET "));

			try
			{
				if (schedule.LoadSpan.StartDate.State == LoadSpanState.Dirty)
				{
					// DateTime.MinValue is written as NULL, matching Insert and the fallback in
					// LoadFromReader.
					if (schedule.StartDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@StartDate", DataDefinitionsBase.StartDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@StartDate", DataDefinitionsBase.StartDateColumn, schedule.StartDate);
					}

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.StartDate, " = @StartDate,");
				}
				if (schedule.LoadSpan.WarningInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WarningInterval", DataDefinitionsBase.WarningIntervalColumn, schedule.WarningInterval);

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.WarningInterval, " = @WarningInterval,");
				}
				if (schedule.LoadSpan.GenerationInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@GenerationInterval", DataDefinitionsBase.GenerationIntervalColumn, schedule.GenerationInterval);

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.GenerationInterval, " = @GenerationInterval,");
				}
				if (schedule.LoadSpan.EndAfterOcc.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@EndAfterOcc", DataDefinitionsBase.EndAfterOccColumn, schedule.EndAfterOcc);

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.EndAfterOcc, " = @EndAfterOcc,");
				}
				if (schedule.LoadSpan.EndDate.State == LoadSpanState.Dirty)
				{
					if (schedule.EndDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@EndDate", DataDefinitionsBase.EndDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@EndDate", DataDefinitionsBase.EndDateColumn, schedule.EndDate);
					}

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.EndDate, " = @EndDate,");
				}
				if (schedule.LoadSpan.OccurrenceCount.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@OccurrenceCount", DataDefinitionsBase.OccurrenceCountColumn, schedule.OccurrenceCount);

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.OccurrenceCount, " = @OccurrenceCount,");
				}
				if (schedule.LoadSpan.ScheduleData1.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ScheduleData1", DataDefinitionsBase.ScheduleData1Column, schedule.ScheduleData1);

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.ScheduleData1, " = @ScheduleData1,");
				}
				if (schedule.LoadSpan.ScheduleData2.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ScheduleData2", DataDefinitionsBase.ScheduleData2Column, schedule.ScheduleData2);

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.ScheduleData2, " = @ScheduleData2,");
				}
				if (schedule.LoadSpan.ScheduleData3.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ScheduleData3", DataDefinitionsBase.ScheduleData3Column, schedule.ScheduleData3);

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.ScheduleData3, " = @ScheduleData3,");
				}
				if (schedule.LoadSpan.ScheduleCompleted.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ScheduleCompleted", DataDefinitionsBase.ScheduleCompletedColumn, schedule.ScheduleCompleted);

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.ScheduleCompleted, " = @ScheduleCompleted,");
				}
				if (schedule.LoadSpan.LastOccurrenceDate.State == LoadSpanState.Dirty)
				{
					if (schedule.LastOccurrenceDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@LastOccurrenceDate", DataDefinitionsBase.LastOccurrenceDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@LastOccurrenceDate", DataDefinitionsBase.LastOccurrenceDateColumn, schedule.LastOccurrenceDate);
					}

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.LastOccurrenceDate, " = @LastOccurrenceDate,");
				}
				if (schedule.LoadSpan.ScheduleType.State == LoadSpanState.Dirty)
				{
					// Enums are stored as their int value.
					DataAccessService.AddParameter("@ScheduleType", DataDefinitionsBase.ScheduleTypeColumn, (int)schedule.ScheduleType);

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.ScheduleType, " = @ScheduleType,");
				}
				if (schedule.LoadSpan.RecurrenceType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@RecurrenceType", DataDefinitionsBase.RecurrenceTypeColumn, (int)schedule.RecurrenceType);

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.RecurrenceType, " = @RecurrenceType,");
				}
				if (schedule.LoadSpan.BaseIncident.State == LoadSpanState.Dirty)
				{
					// An unsaved related incident (IsNew) is written as a NULL foreign key; a
					// saved one writes its Identifier.
					if (schedule.BaseIncident.IsNew)
					{
						DataAccessService.AddParameter("@BaseIncidentIdentifier", DataDefinitionsBase.BaseIncidentIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@BaseIncidentIdentifier", DataDefinitionsBase.BaseIncidentIdentifierColumn, schedule.BaseIncident.Identifier);
					}

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.BaseIncidentIdentifier, " = @BaseIncidentIdentifier,");
				}
				if (schedule.LoadSpan.StartStatus.State == LoadSpanState.Dirty)
				{
					if (schedule.StartStatus.IsNew)
					{
						DataAccessService.AddParameter("@StartStatusIdentifier", DataDefinitionsBase.StartStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@StartStatusIdentifier", DataDefinitionsBase.StartStatusIdentifierColumn, schedule.StartStatus.Identifier);
					}

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.StartStatusIdentifier, " = @StartStatusIdentifier,");
				}
				if (schedule.LoadSpan.CloseStatus.State == LoadSpanState.Dirty)
				{
					if (schedule.CloseStatus.IsNew)
					{
						DataAccessService.AddParameter("@CloseStatusIdentifier", DataDefinitionsBase.CloseStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CloseStatusIdentifier", DataDefinitionsBase.CloseStatusIdentifierColumn, schedule.CloseStatus.Identifier);
					}

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.CloseStatusIdentifier, " = @CloseStatusIdentifier,");
				}
				// Delete last comma.
				sb.Remove(sb.Length - 1, 1);

				// The row is chosen by the entity's own Identifier, staged as @identifier after
				// all SET parameters.
				sb.Append(" WHERE ID = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, schedule.Identifier);

				DataAccessService.Execute(CommandType.Text, sb.ToString());
			}
			catch (SqlException sqlEx)
			{
				// Same single retry as Insert; nothing follows the recursive call, so no return is
				// needed.
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Debug);

					// Clears the failed attempt's parameters so the retry stages them afresh.
					DataAccessService.ClearParameters();

					Update(schedule, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region Load
		protected Schedule Load(ScheduleBase schedule)
		{
			ValidateEntity(schedule, "schedule");

			EntityQuery entityQuery = new EntityQuery();
			// Produces "SCHEDULE.ID = @identifier"; the column is qualified because joined tables
			// also have an ID column.
			entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", ScheduleProviderBase.DataDefinitionsBase.Table, ScheduleProviderBase.DataDefinitionsBase.Identifier);

			try
			{
				DataAccessService.AddParameter("@identifier", ScheduleProviderBase.DataDefinitionsBase.IdentifierColumn, schedule.Identifier);

				return Load(schedule, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// For callers with their own query; the caller stages any parameters the query refers to.
		/// </summary>
		protected Schedule Load(ScheduleBase schedule, EntityQuery entityQuery)
		{
			return Load(schedule, entityQuery, true);
		}

		private Schedule Load(ScheduleBase schedule, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(schedule, "schedule");

			IDataReader reader = null;

			try
			{
				reader = GetReader(schedule.LoadSpan, entityQuery);

				// Only the first row is read; a null reader or an empty result is treated as not
				// found.
				if (reader != null && reader.Read())
					return LoadFromReader((Schedule)schedule, reader);
				else
				{
					EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					// Records the requested key on the exception for whoever handles it.
					ex.AdditionalInformation.Add("Identifier", schedule.Identifier.ToString());
					throw ex;
				}
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Debug);

					// The first reader is closed before the retry opens a second one on the same
					// service.
					if (reader != null)
					{
						reader.Close();
					}

					return Load(schedule, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}
		#endregion

		#region Load LoadSpan
        /// <summary>
        /// Like Load(ScheduleBase, EntityQuery) but builds the entity from the first row and
        /// returns null, not an exception, when nothing matches.
        /// </summary>
        protected Schedule Load(ScheduleLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		private Schedule Load(ScheduleLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The key comes from the row's ID column with 0 as fallback, and the new
					// Schedule shares the caller's load span.
					return LoadFromReader(new Schedule(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				else
				{
					return null;
				}
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Debug);

					if (reader != null)
					{
						reader.Close();
					}

					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}
		#endregion

		#region LoadCollection
        /// <summary>
        /// When entityQuery is null the command timeout falls back to 30, the same value the
        /// two-argument GetReader uses.
        /// </summary>
        protected virtual ScheduleCollection LoadCollection(ScheduleLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		protected virtual ScheduleCollection LoadCollection(ScheduleLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Reads every row into a new Schedule, all sharing the caller's loadSpan object. An empty
		/// result returns an empty collection, never null.
		/// </summary>
		private ScheduleCollection LoadCollection(ScheduleLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
            ScheduleCollection collection = new ScheduleCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading is held true across the adds and reset after the last row; it is
					// left untouched when there are no rows.
					collection.IsLoading = true;
				
                    Schedule schedule = null;
					do
					{
                        // Each row gets its own entity; the do-while form uses the row already
                        // read by the Read call above before advancing.
                        schedule = new Schedule(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						collection.Add(LoadFromReader(schedule, reader));
					}
					while (reader.Read());

					collection.IsLoading = false;
				}

				return collection;
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Debug);

					if (reader != null)
					{
						reader.Close();
					}

					// Retries once with the same query and timeout; parameters the caller staged
					// are still present.
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Counts rows matching the query's joins and where clause; sort and paging settings are
		/// not used, so with paging on this is the total over all pages.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return GetCollectionCount(entityQuery, 30);
			}
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sql = new StringBuilder();
			// Example: with a null query the text is "SELECT COUNT(SCHEDULE.ID) FROM SCHEDULE";
			// join clauses start with a space, so they append cleanly after the table name.
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", ScheduleProviderBase.DataDefinitionsBase.Table, ScheduleProviderBase.DataDefinitionsBase.Identifier);
			if (entityQuery != null)
			{
				sql.Append(entityQuery.GetJoinStatement(ScheduleProviderBase.DataDefinitionsBase.AddJoinsForPropertyName));
				sql.Append(entityQuery.GetResolvedWhereClause(ScheduleProviderBase.DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// The cast expects an int scalar, which COUNT returns in SQL Server. No parameters
				// are cleared here; any used by the where clause belong to the caller.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Debug);

					// Retries once with the same SQL text.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion

		#region Reader + various
		/// <summary>
		/// Always uses a timeout of 30, so the Load paths, which call this overload, do not use
		/// entityQuery.SqlTimeout.
		/// </summary>
		protected IDataReader GetReader(ScheduleLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Runs the built SELECT and returns the open reader; callers own it and close it in their
		/// finally blocks.
		/// </summary>
		protected IDataReader GetReader(ScheduleLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			string sqlStatement = GetSelectStatement(loadSpan, entityQuery);

			DataAccessService.Execute(CommandType.Text, sqlStatement, out reader, commandTimeout);

			return reader;
		}
		
		/// <summary>
		/// Copies selected columns into the entity. A property is read only when its span says Load
		/// and it is not Dirty, the same test GetColumnsToSelect uses, so unsaved edits survive and
		/// no unselected column is read. When LoadProperties is false the entity is returned
		/// unchanged.
		/// </summary>
		protected Schedule LoadFromReader(Schedule schedule, IDataReader reader)
		{
			ValidateEntity(schedule, "schedule");

			if (schedule.LoadSpan.LoadProperties)
			{
				// Set before the property writes and reset after the last one, so the whole block
				// of assignments runs under the loading status.
				schedule.SetLoadingStatus(true);

				if (schedule.LoadSpan.StartDate.Load && schedule.LoadSpan.StartDate.State != LoadSpanState.Dirty)
				{
                    // DateTime.MinValue is the fallback, the value Insert and Update turn back
                    // into NULL.
                    schedule.StartDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.StartDate, DateTime.MinValue);
				}

				if (schedule.LoadSpan.WarningInterval.Load && schedule.LoadSpan.WarningInterval.State != LoadSpanState.Dirty)
				{
                    // Integer columns fall back to 0.
                    schedule.WarningInterval = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WarningInterval, 0);
				}

				if (schedule.LoadSpan.GenerationInterval.Load && schedule.LoadSpan.GenerationInterval.State != LoadSpanState.Dirty)
				{
                    schedule.GenerationInterval = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.GenerationInterval, 0);
				}

				if (schedule.LoadSpan.EndAfterOcc.Load && schedule.LoadSpan.EndAfterOcc.State != LoadSpanState.Dirty)
				{
                    schedule.EndAfterOcc = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EndAfterOcc, 0);
				}

				if (schedule.LoadSpan.EndDate.Load && schedule.LoadSpan.EndDate.State != LoadSpanState.Dirty)
				{
                    schedule.EndDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EndDate, DateTime.MinValue);
				}

				if (schedule.LoadSpan.OccurrenceCount.Load && schedule.LoadSpan.OccurrenceCount.State != LoadSpanState.Dirty)
				{
                    schedule.OccurrenceCount = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OccurrenceCount, 0);
				}

				if (schedule.LoadSpan.ScheduleData1.Load && schedule.LoadSpan.ScheduleData1.State != LoadSpanState.Dirty)
				{
                    schedule.ScheduleData1 = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ScheduleData1, 0);
				}

				if (schedule.LoadSpan.ScheduleData2.Load && schedule.LoadSpan.ScheduleData2.State != LoadSpanState.Dirty)
				{
                    schedule.ScheduleData2 = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ScheduleData2, 0);
				}

				if (schedule.LoadSpan.ScheduleData3.Load && schedule.LoadSpan.ScheduleData3.State != LoadSpanState.Dirty)
				{
                    schedule.ScheduleData3 = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ScheduleData3, 0);
				}

				if (schedule.LoadSpan.ScheduleCompleted.Load && schedule.LoadSpan.ScheduleCompleted.State != LoadSpanState.Dirty)
				{
                    // The boolean column falls back to false.
                    schedule.ScheduleCompleted = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ScheduleCompleted, false);
				}

				if (schedule.LoadSpan.LastOccurrenceDate.Load && schedule.LoadSpan.LastOccurrenceDate.State != LoadSpanState.Dirty)
				{
                    schedule.LastOccurrenceDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LastOccurrenceDate, DateTime.MinValue);
				}

				if (schedule.LoadSpan.ScheduleType.Load && schedule.LoadSpan.ScheduleType.State != LoadSpanState.Dirty)
				{
                    // The int column is cast back to the enum, with ScheduleType.Null as fallback.
                    schedule.ScheduleType = (ScheduleType)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ScheduleType, cSupport.Entities.ScheduleType.Null);
				}

				if (schedule.LoadSpan.RecurrenceType.Load && schedule.LoadSpan.RecurrenceType.State != LoadSpanState.Dirty)
				{
                    schedule.RecurrenceType = (RecurrenceType)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RecurrenceType, cSupport.Entities.RecurrenceType.Null);
				}

				// Reused for each of the three foreign keys below.
				int internalId;

				if (schedule.LoadSpan.BaseIncident.Load && schedule.LoadSpan.BaseIncident.State != LoadSpanState.Dirty)
				{
					internalId = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.BaseIncidentIdentifier, 0);
					// A positive key that differs from the current related object's Identifier
					// replaces it with a new Incident holding only that key; an equal key keeps
					// the existing object and whatever it has already loaded. The current
					// BaseIncident must not be null on this path, since its Identifier is read.
					if (internalId > 0)
					{
						if (internalId != schedule.BaseIncident.Identifier)
						{
							// This controls against faulty EntityKeys.
							schedule.BaseIncident = new Incident(internalId);
						}
					}
					else
					{
						// A key of zero or less, including the 0 fallback, yields an Incident
						// built without a key.
						schedule.BaseIncident = new Incident();
					}
				}
				if (schedule.LoadSpan.StartStatus.Load && schedule.LoadSpan.StartStatus.State != LoadSpanState.Dirty)
				{
					// Same rule as BaseIncident: replace on a different positive key, keep on an
					// equal one.
					internalId = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.StartStatusIdentifier, 0);
					if (internalId > 0)
					{
						if (internalId != schedule.StartStatus.Identifier)
						{
							// This controls against faulty EntityKeys.
							schedule.StartStatus = new IncidentStatus(internalId);
						}
					}
					else
					{
						// No key yields an IncidentStatus built without one.
						schedule.StartStatus = new IncidentStatus();
					}
				}
				if (schedule.LoadSpan.CloseStatus.Load && schedule.LoadSpan.CloseStatus.State != LoadSpanState.Dirty)
				{
					// Same rule again, for the closing status.
					internalId = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CloseStatusIdentifier, 0);
					if (internalId > 0)
					{
						if (internalId != schedule.CloseStatus.Identifier)
						{
							// This controls against faulty EntityKeys.
							schedule.CloseStatus = new IncidentStatus(internalId);
						}
					}
					else
					{
						// No key yields an IncidentStatus built without one.
						schedule.CloseStatus = new IncidentStatus();
					}
				}
	
				// Ends the loading status set at the start of this block.
				schedule.SetLoadingStatus(false);
			}

			return schedule;
		}

		/// <summary>
		/// Builds the SELECT for a load span and an optional query: columns, joins and where clause
		/// from the query's callbacks, then either an ORDER BY or, with paging on, a ROW_NUMBER
		/// wrapper that filters one page.
		/// </summary>
		protected string GetSelectStatement(ScheduleLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			StringBuilder sql = new StringBuilder("SELECT ");

			string columnsToSelect = GetColumnsToSelect(loadSpan);
			sql.Append(columnsToSelect);

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Rows are numbered in the requested sort order, or by SCHEDULE.ID when no sort is
				// given, so each page has a defined order.
				sql.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sql.Append(String.Format("{0}.{1}", ScheduleProviderBase.DataDefinitionsBase.Table, ScheduleProviderBase.DataDefinitionsBase.Identifier));
				}
				else
				{
					sql.Append(entityQuery.GetResolvedSortExpression(ScheduleProviderBase.DataDefinitionsBase.ResolvePropertyName));
				}
				sql.Append(") as RowNum");
			}

			sql.AppendFormat(" FROM {0} ", ScheduleProviderBase.DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				sql.Append(entityQuery.GetJoinStatement(ScheduleProviderBase.DataDefinitionsBase.AddJoinsForPropertyName));
				sql.Append(entityQuery.GetResolvedWhereClause(ScheduleProviderBase.DataDefinitionsBase.ResolvePropertyName));
			}

			// ORDER BY is added only without paging; with paging, order comes from ROW_NUMBER and
			// the outer ORDER BY RowNum, and SQL Server rejects ORDER BY inside a derived table
			// without TOP.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(ScheduleProviderBase.DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The inner query becomes a derived table aliased SCHEDULE, so the outer column
				// list, qualified as SCHEDULE.x, still resolves. Example: StartRowIndex 20 and
				// MaximumRows 10 give RowNum BETWEEN 21 AND 30, since StartRowIndex is zero-based
				// and RowNum starts at 1.
				sql.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));
				sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
					ScheduleProviderBase.DataDefinitionsBase.Table,
					(entityQuery.StartRowIndex + 1).ToString(),
					(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sql.ToString();
		}

		/// <summary>
		/// SCHEDULE.ID is always selected first, which lets the load methods read the key from
		/// every row. Other columns follow the same Load-and-not-Dirty test as LoadFromReader, and
		/// related entities contribute only their foreign-key column, never columns of joined
		/// tables.
		/// </summary>
		protected string GetColumnsToSelect(ScheduleLoadSpan loadSpan)
		{
			StringBuilder sql = new StringBuilder();

			sql.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			if (loadSpan.StartDate.Load && loadSpan.StartDate.State != LoadSpanState.Dirty)
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.StartDate);
			if (loadSpan.WarningInterval.Load && loadSpan.WarningInterval.State != LoadSpanState.Dirty)
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WarningInterval);
			if (loadSpan.GenerationInterval.Load && loadSpan.GenerationInterval.State != LoadSpanState.Dirty)
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.GenerationInterval);
			if (loadSpan.EndAfterOcc.Load && loadSpan.EndAfterOcc.State != LoadSpanState.Dirty)
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EndAfterOcc);
			if (loadSpan.EndDate.Load && loadSpan.EndDate.State != LoadSpanState.Dirty)
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EndDate);
			if (loadSpan.OccurrenceCount.Load && loadSpan.OccurrenceCount.State != LoadSpanState.Dirty)
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OccurrenceCount);
			if (loadSpan.ScheduleData1.Load && loadSpan.ScheduleData1.State != LoadSpanState.Dirty)
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ScheduleData1);
			if (loadSpan.ScheduleData2.Load && loadSpan.ScheduleData2.State != LoadSpanState.Dirty)
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ScheduleData2);
			if (loadSpan.ScheduleData3.Load && loadSpan.ScheduleData3.State != LoadSpanState.Dirty)
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ScheduleData3);
			if (loadSpan.ScheduleCompleted.Load && loadSpan.ScheduleCompleted.State != LoadSpanState.Dirty)
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ScheduleCompleted);
			if (loadSpan.LastOccurrenceDate.Load && loadSpan.LastOccurrenceDate.State != LoadSpanState.Dirty)
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LastOccurrenceDate);
			if (loadSpan.ScheduleType.Load && loadSpan.ScheduleType.State != LoadSpanState.Dirty)
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ScheduleType);
			if (loadSpan.RecurrenceType.Load && loadSpan.RecurrenceType.State != LoadSpanState.Dirty)
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RecurrenceType);
			if (loadSpan.BaseIncident.Load && loadSpan.BaseIncident.State != LoadSpanState.Dirty)
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.BaseIncidentIdentifier);
			if (loadSpan.StartStatus.Load && loadSpan.StartStatus.State != LoadSpanState.Dirty)
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.StartStatusIdentifier);
			if (loadSpan.CloseStatus.Load && loadSpan.CloseStatus.State != LoadSpanState.Dirty)
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CloseStatusIdentifier);

			return sql.ToString();
		}
		#endregion
	}
}

/*
 * Reads and writes rows of the CHANGE_SCHEDULE table for ChangeSchedule entities, building SQL
 * text at run time from the entity's load span. Each property carries a span entry with a Load
 * flag and a state; Insert and Update write only entries marked Dirty, while every read selects
 * and fills only entries that are to be loaded and are not Dirty, so unsaved edits are never
 * overwritten. All statements share the inherited DataAccessService: each public operation adds
 * its named parameters, executes, and clears them in a finally block. Every operation retries once
 * when SQL Server reports error 1205, and rethrows any other SqlException. The nested
 * DataDefinitionsBase maps property names to column names and builds the joins that sorting and
 * filtering on related entities need.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.LoggingManagement;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Entities.Generated;
using PT = Fenvolia.Data.Access.ParameterType;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This class is an abstract representation of the CHANGE_SCHEDULE database table.
	/// </summary>
	internal abstract class ChangeScheduleProviderBase : ProviderBase
	{
		/// <summary>
		/// Gets a ChangeSchedule business entity by primary key.
		/// The specified load span options are used to determine which columns will be selected.
		/// </summary>
		internal virtual ChangeSchedule Get(int identifier, ChangeScheduleLoadSpan loadSpan)
		{
			// Builds a key entity that carries only the identifier and the requested span, then
			// loads it through the single-argument Load. A missing row therefore surfaces as an
			// EntryNotFoundException, never as a null result.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			ChangeSchedule key = new ChangeSchedule(identifier, loadSpan);
			return Load(key);
		}

		/// <summary>
		/// Populates the provided ChangeSchedule business entity.
		/// </summary>
		internal virtual void Fill(ChangeScheduleBase changeSchedule)
		{
			// The returned reference is discarded because Load fills the passed object in place.
			// The object must really be a ChangeSchedule at run time, since the three-argument
			// Load casts it to that type before reading.
			Load(changeSchedule);
		}

		/// <summary>
		/// Inserts the supplied business entity.
		/// </summary>
		internal virtual void Insert(ChangeSchedule changeSchedule)
		{
			// Public entry point; passing true allows exactly one retry when a SQL deadlock is
			// reported.
			Insert(changeSchedule, true);
		}

		/// <summary>
		/// Inserts the supplied business entity.
		/// </summary>
		private void Insert(ChangeSchedule changeSchedule, bool reTryOnSqlException)
		{
			// The load span is validated before any SQL is built because every column choice below
			// depends on it.
			ValidateEntity(changeSchedule, "changeSchedule", false);
			ValidateLoadSpan(changeSchedule.LoadSpan, "changeSchedule.LoadSpan");

			// Stays 0 unless the statement runs and the output parameter is read. On the retry
			// path the inner call assigns the identifier and this method returns early, so this
			// zero is never applied to the entity.
			int generatedIdentifier = 0;
			try
			{
				// Column names and parameter placeholders are collected in two parallel builders,
				// and the second is appended to the first at the end. The two lists must receive
				// the same number of entries in the same order.
				StringBuilder builder = new StringBuilder("INSERT INTO CHANGE_SCHEDULE");

				// When nothing in the span is dirty, no column list is written and the table
				// defaults fill the whole row.
				if (changeSchedule.LoadSpan.IsDirty)
				{
					builder.Append(" (");
					// Each dirty property below appends one bracketed column name to builder and
					// one placeholder to this builder, each followed by a comma. The trailing
					// comma is removed once the list is complete.
					StringBuilder parameters = new StringBuilder(" VALUES (");

					if (changeSchedule.LoadSpan.StartDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue serves as the in-memory marker for "no date" and is
						// stored as SQL NULL. LoadFromReader passes the same value as its fallback
						// when reading this column back.
						if (changeSchedule.StartDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@StartDate", DataDefinitionsBase.StartDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@StartDate", DataDefinitionsBase.StartDateColumn, changeSchedule.StartDate);
						}
						builder.AppendFormat("[{0}],", DataDefinitionsBase.StartDate);
						parameters.Append("@StartDate,");
					}

					if (changeSchedule.LoadSpan.WarningInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@WarningInterval", DataDefinitionsBase.WarningIntervalColumn, changeSchedule.WarningInterval);
						builder.AppendFormat("[{0}],", DataDefinitionsBase.WarningInterval);
						parameters.Append("@WarningInterval,");
					}

					if (changeSchedule.LoadSpan.GenerationInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@GenerationInterval", DataDefinitionsBase.GenerationIntervalColumn, changeSchedule.GenerationInterval);
						builder.AppendFormat("[{0}],", DataDefinitionsBase.GenerationInterval);
						parameters.Append("@GenerationInterval,");
					}

					if (changeSchedule.LoadSpan.EndAfterOcc.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@EndAfterOcc", DataDefinitionsBase.EndAfterOccColumn, changeSchedule.EndAfterOcc);
						builder.AppendFormat("[{0}],", DataDefinitionsBase.EndAfterOcc);
						parameters.Append("@EndAfterOcc,");
					}

					if (changeSchedule.LoadSpan.EndDate.State == LoadSpanState.Dirty)
					{
						if (changeSchedule.EndDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@EndDate", DataDefinitionsBase.EndDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@EndDate", DataDefinitionsBase.EndDateColumn, changeSchedule.EndDate);
						}
						builder.AppendFormat("[{0}],", DataDefinitionsBase.EndDate);
						parameters.Append("@EndDate,");
					}

					if (changeSchedule.LoadSpan.OccurrenceCount.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@OccurrenceCount", DataDefinitionsBase.OccurrenceCountColumn, changeSchedule.OccurrenceCount);
						builder.AppendFormat("[{0}],", DataDefinitionsBase.OccurrenceCount);
						parameters.Append("@OccurrenceCount,");
					}

					if (changeSchedule.LoadSpan.ScheduleData1.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ScheduleData1", DataDefinitionsBase.ScheduleData1Column, changeSchedule.ScheduleData1);
						builder.AppendFormat("[{0}],", DataDefinitionsBase.ScheduleData1);
						parameters.Append("@ScheduleData1,");
					}

					if (changeSchedule.LoadSpan.ScheduleData2.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ScheduleData2", DataDefinitionsBase.ScheduleData2Column, changeSchedule.ScheduleData2);
						builder.AppendFormat("[{0}],", DataDefinitionsBase.ScheduleData2);
						parameters.Append("@ScheduleData2,");
					}

					if (changeSchedule.LoadSpan.ScheduleData3.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ScheduleData3", DataDefinitionsBase.ScheduleData3Column, changeSchedule.ScheduleData3);
						builder.AppendFormat("[{0}],", DataDefinitionsBase.ScheduleData3);
						parameters.Append("@ScheduleData3,");
					}

					if (changeSchedule.LoadSpan.ScheduleCompleted.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ScheduleCompleted", DataDefinitionsBase.ScheduleCompletedColumn, changeSchedule.ScheduleCompleted);
						builder.AppendFormat("[{0}],", DataDefinitionsBase.ScheduleCompleted);
						parameters.Append("@ScheduleCompleted,");
					}

					if (changeSchedule.LoadSpan.LastOccurrenceDate.State == LoadSpanState.Dirty)
					{
						if (changeSchedule.LastOccurrenceDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@LastOccurrenceDate", DataDefinitionsBase.LastOccurrenceDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@LastOccurrenceDate", DataDefinitionsBase.LastOccurrenceDateColumn, changeSchedule.LastOccurrenceDate);
						}
						builder.AppendFormat("[{0}],", DataDefinitionsBase.LastOccurrenceDate);
						parameters.Append("@LastOccurrenceDate,");
					}

					if (changeSchedule.LoadSpan.ScheduleType.State == LoadSpanState.Dirty)
					{
						// The enum is sent as its underlying integer, matching the Int32 column
						// definition. LoadFromReader casts the integer back and uses -1 as its
						// fallback.
						DataAccessService.AddParameter("@ScheduleType", DataDefinitionsBase.ScheduleTypeColumn, (Int32)changeSchedule.ScheduleType);
						builder.AppendFormat("[{0}],", DataDefinitionsBase.ScheduleType);
						parameters.Append("@ScheduleType,");
					}

					if (changeSchedule.LoadSpan.RecurrenceType.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@RecurrenceType", DataDefinitionsBase.RecurrenceTypeColumn, (Int32)changeSchedule.RecurrenceType);
						builder.AppendFormat("[{0}],", DataDefinitionsBase.RecurrenceType);
						parameters.Append("@RecurrenceType,");
					}

					if (changeSchedule.LoadSpan.BaseChange.State == LoadSpanState.Dirty)
					{
						// A missing related object, or one not yet saved, writes NULL into the
						// foreign key column. Only an existing object contributes its Identifier.
						if (changeSchedule.BaseChange == null || changeSchedule.BaseChange.IsNew)
						{
							DataAccessService.AddParameter("@BaseChangeIdentifier", DataDefinitionsBase.BaseChangeIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@BaseChangeIdentifier", DataDefinitionsBase.BaseChangeIdentifierColumn, changeSchedule.BaseChange.Identifier);
						}
						builder.AppendFormat("[{0}],", DataDefinitionsBase.BaseChangeIdentifier);
						parameters.Append("@BaseChangeIdentifier,");
					}

					if (changeSchedule.LoadSpan.StartStatus.State == LoadSpanState.Dirty)
					{
						if (changeSchedule.StartStatus == null || changeSchedule.StartStatus.IsNew)
						{
							DataAccessService.AddParameter("@StartStatusIdentifier", DataDefinitionsBase.StartStatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@StartStatusIdentifier", DataDefinitionsBase.StartStatusIdentifierColumn, changeSchedule.StartStatus.Identifier);
						}
						builder.AppendFormat("[{0}],", DataDefinitionsBase.StartStatusIdentifier);
						parameters.Append("@StartStatusIdentifier,");
					}

					if (changeSchedule.LoadSpan.CloseStatus.State == LoadSpanState.Dirty)
					{
						if (changeSchedule.CloseStatus == null || changeSchedule.CloseStatus.IsNew)
						{
							DataAccessService.AddParameter("@CloseStatusIdentifier", DataDefinitionsBase.CloseStatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CloseStatusIdentifier", DataDefinitionsBase.CloseStatusIdentifierColumn, changeSchedule.CloseStatus.Identifier);
						}
						builder.AppendFormat("[{0}],", DataDefinitionsBase.CloseStatusIdentifier);
						parameters.Append("@CloseStatusIdentifier,");
					}

					// Removes the last comma from each list before the lists are closed. For
					// example, if only StartDate and EndDate are dirty, the finished text reads:
					// INSERT INTO CHANGE_SCHEDULE ([DT_START],[DT_END]) VALUES
					// (@StartDate,@EndDate).
					builder.Remove(builder.Length - 1, 1);
					parameters.Remove(parameters.Length - 1, 1);
					parameters.Append(")");
					builder.Append(")");
					builder.Append(parameters.ToString());
				}
				else
				{
					// Produces INSERT INTO CHANGE_SCHEDULE DEFAULT VALUES, which inserts a row
					// made entirely of column defaults.
					builder.Append(" DEFAULT VALUES");
				}

				// Output the IDENTITY column to retrieve it on this specific connection.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, PT.Int32, 4);
				// The assignment is appended to the same batch as the INSERT, so SCOPE_IDENTITY()
				// returns the identity value created by this statement.
				builder.Append(" SET @identifier = SCOPE_IDENTITY()");

				// All parameters, including the output parameter, must already be registered on
				// DataAccessService before this call.
				DataAccessService.Execute(CommandType.Text, builder.ToString());
				// Reads the new key into the local. It is copied to the entity only after the
				// finally block has run.
				DataAccessService.GetParameterValue("@identifier", out generatedIdentifier);
			}
			catch (SqlException sqlEx)
			{
				// Retries only while the flag is still true, so the recursive call, which passes
				// false, rethrows a second 1205 error instead of looping.
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Warning);
					// Parameters are cleared before the retry because the recursive call adds
					// every parameter again under the same names.
					DataAccessService.ClearParameters();
					Insert(changeSchedule, false);
					// The early return skips the SetIdentifier call below, since the retried call
					// has already assigned the generated key.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, on failure and after a retry, so no parameter leaks into the
				// next statement that uses the shared service.
				DataAccessService.ClearParameters();
			}

			// The entity receives its database key only after a successful insert. When an
			// exception is rethrown, the entity keeps whatever identifier it had before the call.
			changeSchedule.SetIdentifier(generatedIdentifier);
		}

		/// <summary>
		/// Updates the supplied business entity.
		/// </summary>
		internal virtual void Update(ChangeSchedule changeSchedule)
		{
			// Public entry point; passing true allows exactly one retry when a SQL deadlock is
			// reported.
			Update(changeSchedule, true);
		}

		/// <summary>
		/// Updates the supplied business entity.
		/// </summary>
		private void Update(ChangeSchedule changeSchedule, bool reTryOnSqlException)
		{
			// Unlike Insert, this call passes no third argument to ValidateEntity.
			ValidateEntity(changeSchedule, "changeSchedule");
			ValidateLoadSpan(changeSchedule.LoadSpan, "changeSchedule.LoadSpan");

			// Return if no properties have changed.
			if (!((ChangeScheduleLoadSpanBase)changeSchedule.LoadSpan).IsBaseDirty)
				return;

			// Update the record
			StringBuilder builder = new StringBuilder("UPDATE CHANGE_SCHEDULE SET ");

			try
			{
				// Only dirty properties become SET clauses, so columns that were not edited keep
				// their stored values.
				if (changeSchedule.LoadSpan.StartDate.State == LoadSpanState.Dirty)
				{
					if (changeSchedule.StartDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@StartDate", DataDefinitionsBase.StartDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@StartDate", DataDefinitionsBase.StartDateColumn, changeSchedule.StartDate);
					}
					// Each dirty property appends text such as [DT_START] = @StartDate, with a
					// trailing comma that is removed after the last clause.
					builder.AppendFormat("[{0}]{1}", DataDefinitionsBase.StartDate, " = @StartDate,");
				}

				if (changeSchedule.LoadSpan.WarningInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WarningInterval", DataDefinitionsBase.WarningIntervalColumn, changeSchedule.WarningInterval);
					builder.AppendFormat("[{0}]{1}", DataDefinitionsBase.WarningInterval, " = @WarningInterval,");
				}

				if (changeSchedule.LoadSpan.GenerationInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@GenerationInterval", DataDefinitionsBase.GenerationIntervalColumn, changeSchedule.GenerationInterval);
					builder.AppendFormat("[{0}]{1}", DataDefinitionsBase.GenerationInterval, " = @GenerationInterval,");
				}

				if (changeSchedule.LoadSpan.EndAfterOcc.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@EndAfterOcc", DataDefinitionsBase.EndAfterOccColumn, changeSchedule.EndAfterOcc);
					builder.AppendFormat("[{0}]{1}", DataDefinitionsBase.EndAfterOcc, " = @EndAfterOcc,");
				}

				if (changeSchedule.LoadSpan.EndDate.State == LoadSpanState.Dirty)
				{
					if (changeSchedule.EndDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@EndDate", DataDefinitionsBase.EndDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@EndDate", DataDefinitionsBase.EndDateColumn, changeSchedule.EndDate);
					}
					builder.AppendFormat("[{0}]{1}", DataDefinitionsBase.EndDate, " = @EndDate,");
				}

				if (changeSchedule.LoadSpan.OccurrenceCount.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@OccurrenceCount", DataDefinitionsBase.OccurrenceCountColumn, changeSchedule.OccurrenceCount);
					builder.AppendFormat("[{0}]{1}", DataDefinitionsBase.OccurrenceCount, " = @OccurrenceCount,");
				}

				if (changeSchedule.LoadSpan.ScheduleData1.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ScheduleData1", DataDefinitionsBase.ScheduleData1Column, changeSchedule.ScheduleData1);
					builder.AppendFormat("[{0}]{1}", DataDefinitionsBase.ScheduleData1, " = @ScheduleData1,");
				}

				if (changeSchedule.LoadSpan.ScheduleData2.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ScheduleData2", DataDefinitionsBase.ScheduleData2Column, changeSchedule.ScheduleData2);
					builder.AppendFormat("[{0}]{1}", DataDefinitionsBase.ScheduleData2, " = @ScheduleData2,");
				}

				if (changeSchedule.LoadSpan.ScheduleData3.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ScheduleData3", DataDefinitionsBase.ScheduleData3Column, changeSchedule.ScheduleData3);
					builder.AppendFormat("[{0}]{1}", DataDefinitionsBase.ScheduleData3, " = @ScheduleData3,");
				}

				if (changeSchedule.LoadSpan.ScheduleCompleted.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ScheduleCompleted", DataDefinitionsBase.ScheduleCompletedColumn, changeSchedule.ScheduleCompleted);
					builder.AppendFormat("[{0}]{1}", DataDefinitionsBase.ScheduleCompleted, " = @ScheduleCompleted,");
				}

				if (changeSchedule.LoadSpan.LastOccurrenceDate.State == LoadSpanState.Dirty)
				{
					if (changeSchedule.LastOccurrenceDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@LastOccurrenceDate", DataDefinitionsBase.LastOccurrenceDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@LastOccurrenceDate", DataDefinitionsBase.LastOccurrenceDateColumn, changeSchedule.LastOccurrenceDate);
					}
					builder.AppendFormat("[{0}]{1}", DataDefinitionsBase.LastOccurrenceDate, " = @LastOccurrenceDate,");
				}

				if (changeSchedule.LoadSpan.ScheduleType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ScheduleType", DataDefinitionsBase.ScheduleTypeColumn, (Int32)changeSchedule.ScheduleType);
					builder.AppendFormat("[{0}]{1}", DataDefinitionsBase.ScheduleType, " = @ScheduleType,");
				}

				if (changeSchedule.LoadSpan.RecurrenceType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@RecurrenceType", DataDefinitionsBase.RecurrenceTypeColumn, (Int32)changeSchedule.RecurrenceType);
					builder.AppendFormat("[{0}]{1}", DataDefinitionsBase.RecurrenceType, " = @RecurrenceType,");
				}

				if (changeSchedule.LoadSpan.BaseChange.State == LoadSpanState.Dirty)
				{
					// There is no null check here, unlike in Insert, so BaseChange must be
					// non-null whenever its span entry is dirty. The same holds for StartStatus
					// and CloseStatus below.
					if (changeSchedule.BaseChange.IsNew)
					{
						DataAccessService.AddParameter("@BaseChangeIdentifier", DataDefinitionsBase.BaseChangeIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@BaseChangeIdentifier", DataDefinitionsBase.BaseChangeIdentifierColumn, changeSchedule.BaseChange.Identifier);
					}
					builder.AppendFormat("[{0}]{1}", DataDefinitionsBase.BaseChangeIdentifier, " = @BaseChangeIdentifier,");
				}

				if (changeSchedule.LoadSpan.StartStatus.State == LoadSpanState.Dirty)
				{
					if (changeSchedule.StartStatus.IsNew)
					{
						DataAccessService.AddParameter("@StartStatusIdentifier", DataDefinitionsBase.StartStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@StartStatusIdentifier", DataDefinitionsBase.StartStatusIdentifierColumn, changeSchedule.StartStatus.Identifier);
					}
					builder.AppendFormat("[{0}]{1}", DataDefinitionsBase.StartStatusIdentifier, " = @StartStatusIdentifier,");
				}

				if (changeSchedule.LoadSpan.CloseStatus.State == LoadSpanState.Dirty)
				{
					if (changeSchedule.CloseStatus.IsNew)
					{
						DataAccessService.AddParameter("@CloseStatusIdentifier", DataDefinitionsBase.CloseStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CloseStatusIdentifier", DataDefinitionsBase.CloseStatusIdentifierColumn, changeSchedule.CloseStatus.Identifier);
					}
					builder.AppendFormat("[{0}]{1}", DataDefinitionsBase.CloseStatusIdentifier, " = @CloseStatusIdentifier,");
				}

				// Removes the final comma and adds the key filter. With only WarningInterval
				// dirty, the statement reads: UPDATE CHANGE_SCHEDULE SET [WARNING_INTERVAL] =
				// @WarningInterval WHERE ID = @identifier.
				builder.Remove(builder.Length - 1, 1);
				builder.Append(" WHERE ID = @identifier");

				// The key parameter is added after the SET parameters, but parameters are matched
				// by name, so this order does not affect the statement.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeSchedule.Identifier);

				DataAccessService.Execute(CommandType.Text, builder.ToString());
			}
			catch (SqlException sqlEx)
			{
				// The retry is not followed by a return, but nothing runs after the catch block
				// except the finally, so control still ends here. The finally then clears
				// parameters a second time, which is harmless.
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					Update(changeSchedule, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Clears parameters on every path so that a later call starts with an empty
				// parameter set.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// The base load method that reads data from the appropriate database and throws
		/// an EntryNotFoundException when no entry is found.
		/// </summary>
		protected ChangeSchedule Load(ChangeScheduleBase changeSchedule)
		{
			// Looks a row up by the key already held in the passed entity, and fills that same
			// object.
			ValidateEntity(changeSchedule, "changeSchedule");

			EntityQuery entityQuery = new EntityQuery();
			// The condition is qualified with the table name, giving CHANGE_SCHEDULE.ID =
			// @identifier, which keeps it unambiguous if the query ever adds joins.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				// The parameter is added here, not in the inner Load. The inner Load's single
				// retry therefore still finds it registered, because only this method's finally
				// clears it.
				DataAccessService.AddParameter(
					"@identifier",
					DataDefinitionsBase.IdentifierColumn,
					changeSchedule.Identifier);

				return Load(changeSchedule, entityQuery);
			}
			finally
			{
				// Clears the @identifier parameter even when the inner Load throws
				// EntryNotFoundException.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// The base load method that reads data from the appropriate database and throws
		/// an EntryNotFoundException when no entry is found.
		/// </summary>
		protected ChangeSchedule Load(ChangeScheduleBase changeSchedule, EntityQuery entityQuery)
		{
			// Passing true allows one retry when a deadlock is reported.
			return Load(changeSchedule, entityQuery, true);
		}

		/// <summary>
		/// The base load method that reads data from the appropriate database and throws
		/// an EntryNotFoundException when no entry is found.
		/// </summary>
		private ChangeSchedule Load(ChangeScheduleBase changeSchedule, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			// This method adds no parameters itself; it depends on any the caller has already
			// registered, such as @identifier.
			ValidateEntity(changeSchedule, "changeSchedule");
			IDataReader reader = null;

			try
			{
				// The two-argument GetReader always uses a 30-second timeout, so
				// entityQuery.SqlTimeout has no effect on this path.
				reader = GetReader(changeSchedule.LoadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// Only the first row is read. The cast requires the passed object to be a
					// ChangeSchedule at run time.
					return LoadFromReader((ChangeSchedule)changeSchedule, reader);
				}
				else
				{
					// A null reader and an empty result set are treated alike. The identifier is
					// attached to the exception so that logs show which key was missing.
					EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					ex.AdditionalInformation.Add("Identifier", changeSchedule.Identifier.ToString());
					throw ex;
				}
			}
			catch (SqlException sqlEx)
			{
				// On a deadlock the lookup runs once more with retry disabled; any other
				// SqlException, or a second deadlock, is rethrown.
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Warning);
					// The first reader is closed before the second query runs, so two readers are
					// not open at the same time on the shared service.
					if (reader != null)
						reader.Close();
					return Load(changeSchedule, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Closes the reader on every exit path, including after a successful read.
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Loads a business entity using the provided LoadSpan and EntityQuery parameters.
		/// </summary>
		protected ChangeSchedule Load(ChangeScheduleLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Passing true allows one retry when a deadlock is reported.
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Loads a business entity using the provided LoadSpan and EntityQuery parameters.
		/// </summary>
		private ChangeSchedule Load(ChangeScheduleLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			// Unlike the entity-based Load, this overload creates its own entity from the first
			// row it reads.
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// The identifier is read from the row first, with 0 as the fallback, so the
					// new entity carries its key before the rest of its properties are filled.
					return LoadFromReader(new ChangeSchedule(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				else
				{
					// An empty result returns null here, whereas the entity-based Load throws
					// EntryNotFoundException.
					return null;
				}
			}
			catch (SqlException sqlEx)
			{
				// One retry on a deadlock; the reader is closed before the query is repeated.
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Warning);
					if (reader != null)
						reader.Close();
					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) { reader.Close(); }
			}
		}

		/// <summary>
		/// Loads a collection of business entities using the provided LoadSpan and EntityQuery parameters.
		/// </summary>
		protected virtual ChangeScheduleCollection LoadCollection(ChangeScheduleLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null query falls back to a 30-second timeout; otherwise the query's own SqlTimeout
			// is used.
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			return LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Loads a collection of business entities using the provided LoadSpan and EntityQuery parameters.
		/// </summary>
		protected virtual ChangeScheduleCollection LoadCollection(ChangeScheduleLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			// Passing true allows one retry when a deadlock is reported.
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Loads a collection of business entities using the provided LoadSpan and EntityQuery parameters.
		/// </summary>
		private ChangeScheduleCollection LoadCollection(ChangeScheduleLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			// The span decides both which columns are selected and which properties LoadFromReader
			// fills, so the same instance is shared by every entity in the result.
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			// Created before the query runs so that an empty result returns an empty collection,
			// never null.
			ChangeScheduleCollection entities = new ChangeScheduleCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					// The collection's IsLoading flag is raised only while rows are being added,
					// and is lowered after the last row.
					entities.IsLoading = true;
					ChangeSchedule entity = null;
					do
					{
						// A new entity is built for each row, keyed by that row's ID, with 0 as
						// the fallback, and then filled from the same row.
						entity = new ChangeSchedule(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						entities.Add(LoadFromReader(entity, reader));
					} while (reader.Read());
					entities.IsLoading = false;
				}
				// When no rows are found, the collection is returned exactly as it was created.
				return entities;
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Warning);
					if (reader != null)
						reader.Close();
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
		/// Gets a count of the results of a query.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			// A null query uses a 30-second timeout; otherwise the query's SqlTimeout is used, as
			// in LoadCollection.
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return GetCollectionCount(entityQuery, 30);
			}
		}

		/// <summary>
		/// Gets a count of the results of a query.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			// Passing true allows one retry when a deadlock is reported.
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Gets a count of the results of a query.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder builder = new StringBuilder();
			// Counts keys in the base table, giving SELECT COUNT(CHANGE_SCHEDULE.ID) FROM
			// CHANGE_SCHEDULE, so the result matches the rows LoadCollection would return for the
			// same joins and filter.
			builder.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				// The joins come first because the WHERE clause may name columns from joined
				// tables through aliases such as CHANGE_STATUSES__ID_OPEN_STATUS. Paging and
				// sorting are ignored because they do not change the count.
				builder.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				builder.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// The scalar result is cast directly to Int32, which relies on COUNT returning an
				// int.
				return (Int32)DataAccessService.ExecuteScalar(CommandType.Text, builder.ToString(), commandTimeout);
			}
			catch (SqlException sqlEx)
			{
				// This retry needs no cleanup because this method registers no parameters and
				// opens no reader.
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Warning);
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Gets a reader to select data.
		/// </summary>
		protected IDataReader GetReader(ChangeScheduleLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Fixed 30-second timeout; callers that need the query's own timeout use the
			// three-argument overload.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Gets a reader to select data.
		/// </summary>
		protected IDataReader GetReader(ChangeScheduleLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			// The caller owns the returned reader and must close it; every caller in this class
			// does so in a finally block.
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);

			// The reader is returned through an out argument of Execute, and may be null, which
			// the callers check before reading.
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader;
		}

		/// <summary>
		/// Reads the current row from the provided reader into the provided business entity.
		/// </summary>
		protected ChangeSchedule LoadFromReader(ChangeSchedule changeSchedule, IDataReader reader)
		{
			// The reader must already be positioned on a row; this method reads only the current
			// row and never calls Read.
			ValidateEntity(changeSchedule, "changeSchedule");

			// Return if no properties are meant to be loaded.
			if (!changeSchedule.LoadSpan.LoadProperties)
			{
				// A span that loads no properties leaves the entity exactly as it was passed in,
				// with only its key set.
				return changeSchedule;
			}

			// Set the loading flag to suppress events.
			changeSchedule.SetLoadingStatus(true);

			// Structure a block for each property that will be populated.
			if (changeSchedule.LoadSpan.StartDate.Load == true && changeSchedule.LoadSpan.StartDate.State != LoadSpanState.Dirty)
			{
				// Each block below runs only for properties that GetColumnsToSelect also selected.
				// The two methods must apply the same conditions, or a column read here would be
				// missing from the reader.
				changeSchedule.StartDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.StartDate, DateTime.MinValue);
			}

			if (changeSchedule.LoadSpan.WarningInterval.Load == true && changeSchedule.LoadSpan.WarningInterval.State != LoadSpanState.Dirty)
			{
				changeSchedule.WarningInterval = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WarningInterval, 0);
			}

			if (changeSchedule.LoadSpan.GenerationInterval.Load == true && changeSchedule.LoadSpan.GenerationInterval.State != LoadSpanState.Dirty)
			{
				changeSchedule.GenerationInterval = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.GenerationInterval, 0);
			}

			if (changeSchedule.LoadSpan.EndAfterOcc.Load == true && changeSchedule.LoadSpan.EndAfterOcc.State != LoadSpanState.Dirty)
			{
				changeSchedule.EndAfterOcc = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EndAfterOcc, 0);
			}

			if (changeSchedule.LoadSpan.EndDate.Load == true && changeSchedule.LoadSpan.EndDate.State != LoadSpanState.Dirty)
			{
				changeSchedule.EndDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EndDate, DateTime.MinValue);
			}

			if (changeSchedule.LoadSpan.OccurrenceCount.Load == true && changeSchedule.LoadSpan.OccurrenceCount.State != LoadSpanState.Dirty)
			{
				changeSchedule.OccurrenceCount = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OccurrenceCount, 0);
			}

			if (changeSchedule.LoadSpan.ScheduleData1.Load == true && changeSchedule.LoadSpan.ScheduleData1.State != LoadSpanState.Dirty)
			{
				changeSchedule.ScheduleData1 = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ScheduleData1, 0);
			}

			if (changeSchedule.LoadSpan.ScheduleData2.Load == true && changeSchedule.LoadSpan.ScheduleData2.State != LoadSpanState.Dirty)
			{
				changeSchedule.ScheduleData2 = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ScheduleData2, 0);
			}

			if (changeSchedule.LoadSpan.ScheduleData3.Load == true && changeSchedule.LoadSpan.ScheduleData3.State != LoadSpanState.Dirty)
			{
				changeSchedule.ScheduleData3 = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ScheduleData3, 0);
			}

			if (changeSchedule.LoadSpan.ScheduleCompleted.Load == true && changeSchedule.LoadSpan.ScheduleCompleted.State != LoadSpanState.Dirty)
			{
				changeSchedule.ScheduleCompleted = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ScheduleCompleted, false);
			}

			if (changeSchedule.LoadSpan.LastOccurrenceDate.Load == true && changeSchedule.LoadSpan.LastOccurrenceDate.State != LoadSpanState.Dirty)
			{
				changeSchedule.LastOccurrenceDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LastOccurrenceDate, DateTime.MinValue);
			}

			if (changeSchedule.LoadSpan.ScheduleType.Load == true && changeSchedule.LoadSpan.ScheduleType.State != LoadSpanState.Dirty)
			{
				// The stored integer is cast back to the enum, with -1 as the fallback value
				// passed to GetValueFromReader.
				changeSchedule.ScheduleType = (ScheduleType)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ScheduleType, -1);
			}

			if (changeSchedule.LoadSpan.RecurrenceType.Load == true && changeSchedule.LoadSpan.RecurrenceType.State != LoadSpanState.Dirty)
			{
				changeSchedule.RecurrenceType = (RecurrenceType)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RecurrenceType, -1);
			}

			// A single variable is reused for all three foreign keys; each block assigns it before
			// using it.
			Int32 objectIdentifier = 0;
			if (changeSchedule.LoadSpan.BaseChange.Load == true && changeSchedule.LoadSpan.BaseChange.State != LoadSpanState.Dirty)
			{
				objectIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.BaseChangeIdentifier, 0);
				// A positive key is treated as a reference to an existing row, and zero or a
				// negative value as no reference.
				if (objectIdentifier > 0)
				{
					// When the key matches the object already attached, that object is kept, so
					// any data already loaded into it survives. Only a different key replaces it
					// with a new Change that carries just that key.
					if (objectIdentifier != changeSchedule.BaseChange.Identifier) { changeSchedule.BaseChange = new Change(objectIdentifier); }
				}
				else
				{
					// A missing key gets an empty Change object rather than null, so code reading
					// BaseChange later receives an object instead of null.
					changeSchedule.BaseChange = new Change();
				}
			}

			if (changeSchedule.LoadSpan.StartStatus.Load == true && changeSchedule.LoadSpan.StartStatus.State != LoadSpanState.Dirty)
			{
				objectIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.StartStatusIdentifier, 0);
				if (objectIdentifier > 0)
				{
					if (objectIdentifier != changeSchedule.StartStatus.Identifier) { changeSchedule.StartStatus = new ChangeStatus(objectIdentifier); }
				}
				else
				{
					changeSchedule.StartStatus = new ChangeStatus();
				}
			}

			if (changeSchedule.LoadSpan.CloseStatus.Load == true && changeSchedule.LoadSpan.CloseStatus.State != LoadSpanState.Dirty)
			{
				objectIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CloseStatusIdentifier, 0);
				if (objectIdentifier > 0)
				{
					if (objectIdentifier != changeSchedule.CloseStatus.Identifier) { changeSchedule.CloseStatus = new ChangeStatus(objectIdentifier); }
				}
				else
				{
					changeSchedule.CloseStatus = new ChangeStatus();
				}
			}

			// Clear the loading flag.
			changeSchedule.SetLoadingStatus(false);

			return changeSchedule;
		}

		/// <summary>
		/// Gets the select statment for this load span.
		/// </summary>
		protected string GetSelectStatement(ChangeScheduleLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// The statement is assembled in up to three layers: column list with an optional row
			// number, the FROM clause with joins and filter, and an optional paging wrapper.
			ValidateLoadSpan(loadSpan, "loadSpan");
			StringBuilder builder = new StringBuilder("SELECT ");

			// Derive the columns to select.
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			// The column list is kept in a local variable because the paging wrapper below repeats
			// it in its outer SELECT.
			builder.Append(columnsToSelect);

			// Include a number column if paging is enabled.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// With paging enabled, rows are numbered in sort order and the key is the default
				// order. The ORDER BY then lives inside OVER, so the plain ORDER BY below is
				// skipped.
				builder.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					builder.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					builder.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				builder.Append(") as RowNum");
			}

			// The trailing space separates the table name from the join text that follows.
			builder.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				// Joins are added before the WHERE clause so that filters on related properties
				// can refer to the join aliases.
				builder.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				builder.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// Sorting is applied here only when paging is off, since with paging the order is
			// already fixed by ROW_NUMBER and RowNum.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				builder.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Wraps the inner query in a derived table aliased CHANGE_SCHEDULE, so the outer
				// column list, qualified with that table name, still resolves. With StartRowIndex
				// 20 and MaximumRows 10, the outer filter is RowNum BETWEEN 21 AND 30 ORDER BY
				// RowNum.
				builder.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				builder.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return builder.ToString();
		}

		/// <summary>
		/// Gets the columns selected in GetSelectStatement() that will later be parsed
		/// and filled by LoadFromReader().
		/// </summary>
		protected string GetColumnsToSelect(ChangeScheduleLoadSpan loadSpan)
		{
			// Returns a comma-separated list of table-qualified columns; GetSelectStatement uses
			// it in both the inner and the outer SELECT.
			StringBuilder builder = new StringBuilder();

			// The key column is always selected first, whatever the span says, because the loaders
			// read it to build each entity.
			builder.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// Dirty properties are left out so that LoadFromReader never overwrites a pending
			// edit. This condition must stay identical to the one used in LoadFromReader.
			if (loadSpan.StartDate.Load == true && loadSpan.StartDate.State != LoadSpanState.Dirty)
			{
				builder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.StartDate);
			}

			if (loadSpan.WarningInterval.Load == true && loadSpan.WarningInterval.State != LoadSpanState.Dirty)
			{
				builder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WarningInterval);
			}

			if (loadSpan.GenerationInterval.Load == true && loadSpan.GenerationInterval.State != LoadSpanState.Dirty)
			{
				builder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.GenerationInterval);
			}

			if (loadSpan.EndAfterOcc.Load == true && loadSpan.EndAfterOcc.State != LoadSpanState.Dirty)
			{
				builder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EndAfterOcc);
			}

			if (loadSpan.EndDate.Load == true && loadSpan.EndDate.State != LoadSpanState.Dirty)
			{
				builder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EndDate);
			}

			if (loadSpan.OccurrenceCount.Load == true && loadSpan.OccurrenceCount.State != LoadSpanState.Dirty)
			{
				builder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OccurrenceCount);
			}

			if (loadSpan.ScheduleData1.Load == true && loadSpan.ScheduleData1.State != LoadSpanState.Dirty)
			{
				builder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ScheduleData1);
			}

			if (loadSpan.ScheduleData2.Load == true && loadSpan.ScheduleData2.State != LoadSpanState.Dirty)
			{
				builder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ScheduleData2);
			}

			if (loadSpan.ScheduleData3.Load == true && loadSpan.ScheduleData3.State != LoadSpanState.Dirty)
			{
				builder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ScheduleData3);
			}

			if (loadSpan.ScheduleCompleted.Load == true && loadSpan.ScheduleCompleted.State != LoadSpanState.Dirty)
			{
				builder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ScheduleCompleted);
			}

			if (loadSpan.LastOccurrenceDate.Load == true && loadSpan.LastOccurrenceDate.State != LoadSpanState.Dirty)
			{
				builder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LastOccurrenceDate);
			}

			if (loadSpan.ScheduleType.Load == true && loadSpan.ScheduleType.State != LoadSpanState.Dirty)
			{
				builder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ScheduleType);
			}

			if (loadSpan.RecurrenceType.Load == true && loadSpan.RecurrenceType.State != LoadSpanState.Dirty)
			{
				builder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RecurrenceType);
			}

			if (loadSpan.BaseChange.Load == true && loadSpan.BaseChange.State != LoadSpanState.Dirty)
			{
				builder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.BaseChangeIdentifier);
			}

			if (loadSpan.StartStatus.Load == true && loadSpan.StartStatus.State != LoadSpanState.Dirty)
			{
				builder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.StartStatusIdentifier);
			}

			if (loadSpan.CloseStatus.Load == true && loadSpan.CloseStatus.State != LoadSpanState.Dirty)
			{
				builder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CloseStatusIdentifier);
			}

			return builder.ToString();
		}

		#region Data Definitions

		/// <summary>
		/// Holds the table name, the column names and the typed column definitions used for
		/// parameters. It also translates property-name expressions into SQL and builds the joins
		/// they need, working with the matching classes of the Change and ChangeStatus providers.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public DataDefinitionsBase()
			{
			}

			// General table and field names
			public const string Table = "CHANGE_SCHEDULE";
			/// <summary>
			/// Column names used in the generated SQL; each constant matches the name given in its
			/// ColumnInfo definition below.
			/// </summary>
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
			public const string BaseChangeIdentifier = "ID_CHANGE";
			public const string StartStatusIdentifier = "ID_OPEN_STATUS";
			public const string CloseStatusIdentifier = "ID_CLOSED_STATUS";

			// Generic column definitions
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", PT.Int32);
			/// <summary>
			/// Parameter definitions passed to AddParameter. The date columns are typed DateTime so
			/// that DBNull.Value can stand in for DateTime.MinValue.
			/// </summary>
			public static readonly ColumnInfo StartDateColumn = new ColumnInfo("DT_START", PT.DateTime);
			/// <summary>
			/// Some Int32 columns give an explicit size of 4 bytes, the width of an Int32, while
			/// the type, status and foreign key columns give none.
			/// </summary>
			public static readonly ColumnInfo WarningIntervalColumn = new ColumnInfo("WARNING_INTERVAL", PT.Int32, 4);
			public static readonly ColumnInfo GenerationIntervalColumn = new ColumnInfo("GENERATION_INTERVAL", PT.Int32, 4);
			public static readonly ColumnInfo EndAfterOccColumn = new ColumnInfo("END_AFTER_OCC", PT.Int32, 4);
			public static readonly ColumnInfo EndDateColumn = new ColumnInfo("DT_END", PT.DateTime);
			public static readonly ColumnInfo OccurrenceCountColumn = new ColumnInfo("OCC_COUNT", PT.Int32, 4);
			public static readonly ColumnInfo ScheduleData1Column = new ColumnInfo("SCHEDULE_DATA_1", PT.Int32, 4);
			public static readonly ColumnInfo ScheduleData2Column = new ColumnInfo("SCHEDULE_DATA_2", PT.Int32, 4);
			public static readonly ColumnInfo ScheduleData3Column = new ColumnInfo("SCHEDULE_DATA_3", PT.Int32, 4);
			public static readonly ColumnInfo ScheduleCompletedColumn = new ColumnInfo("SCHEDULE_COMPLETED", PT.Boolean);
			public static readonly ColumnInfo LastOccurrenceDateColumn = new ColumnInfo("DT_LAST_OCC", PT.DateTime);
			public static readonly ColumnInfo ScheduleTypeColumn = new ColumnInfo("SCHEDULE_TYPE", PT.Int32);
			public static readonly ColumnInfo RecurrenceTypeColumn = new ColumnInfo("RECURRENCE_TYPE", PT.Int32);
			public static readonly ColumnInfo BaseChangeIdentifierColumn = new ColumnInfo("ID_CHANGE", PT.Int32);
			public static readonly ColumnInfo StartStatusIdentifierColumn = new ColumnInfo("ID_OPEN_STATUS", PT.Int32);
			public static readonly ColumnInfo CloseStatusIdentifierColumn = new ColumnInfo("ID_CLOSED_STATUS", PT.Int32);

			/// <summary>
			/// Turns a property name, optionally followed by text such as a sort direction, into a
			/// table-qualified column reference. For example, "StartDate DESC" with no alias
			/// becomes "CHANGE_SCHEDULE.DT_START DESC".
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias falls back to the base table name, so unjoined columns are
				// qualified with CHANGE_SCHEDULE.
				if (String.IsNullOrEmpty(tableAlias))
					tableAlias = DataDefinitionsBase.Table;

				string aliasWithDot = tableAlias + ".";

				// Names that begin with a related-entity prefix are passed, with the prefix
				// removed, to that entity's resolver. The join alias used there must match the one
				// AddJoinsForPropertyName creates.
				if (valueContainingPropertyName.StartsWith("BaseChange."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("BaseChange.", string.Empty);
					// The alias CHANGES__ID_CHANGE is the same one AddJoinsForPropertyName gives
					// to the CHANGES join, so the resolved column points at the joined table.
					return ChangeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "CHANGES", BaseChangeIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("StartStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("StartStatus.", string.Empty);
					return ChangeStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "CHANGE_STATUSES", StartStatusIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("CloseStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CloseStatus.", string.Empty);
					return ChangeStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "CHANGE_STATUSES", CloseStatusIdentifier));
				}

				// Matches either the exact name or the name followed by a space, so "Identifier
				// ASC" also matches. Replace then substitutes every occurrence of the name within
				// the string.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", aliasWithDot + Identifier);
				}

				if (valueContainingPropertyName.Equals("StartDate") || valueContainingPropertyName.StartsWith("StartDate "))
				{
					return valueContainingPropertyName.Replace("StartDate", aliasWithDot + StartDate);
				}

				if (valueContainingPropertyName.Equals("WarningInterval") || valueContainingPropertyName.StartsWith("WarningInterval "))
				{
					return valueContainingPropertyName.Replace("WarningInterval", aliasWithDot + WarningInterval);
				}

				if (valueContainingPropertyName.Equals("GenerationInterval") || valueContainingPropertyName.StartsWith("GenerationInterval "))
				{
					return valueContainingPropertyName.Replace("GenerationInterval", aliasWithDot + GenerationInterval);
				}

				if (valueContainingPropertyName.Equals("EndAfterOcc") || valueContainingPropertyName.StartsWith("EndAfterOcc "))
				{
					return valueContainingPropertyName.Replace("EndAfterOcc", aliasWithDot + EndAfterOcc);
				}

				if (valueContainingPropertyName.Equals("EndDate") || valueContainingPropertyName.StartsWith("EndDate "))
				{
					return valueContainingPropertyName.Replace("EndDate", aliasWithDot + EndDate);
				}

				if (valueContainingPropertyName.Equals("OccurrenceCount") || valueContainingPropertyName.StartsWith("OccurrenceCount "))
				{
					return valueContainingPropertyName.Replace("OccurrenceCount", aliasWithDot + OccurrenceCount);
				}

				if (valueContainingPropertyName.Equals("ScheduleData1") || valueContainingPropertyName.StartsWith("ScheduleData1 "))
				{
					return valueContainingPropertyName.Replace("ScheduleData1", aliasWithDot + ScheduleData1);
				}

				if (valueContainingPropertyName.Equals("ScheduleData2") || valueContainingPropertyName.StartsWith("ScheduleData2 "))
				{
					return valueContainingPropertyName.Replace("ScheduleData2", aliasWithDot + ScheduleData2);
				}

				if (valueContainingPropertyName.Equals("ScheduleData3") || valueContainingPropertyName.StartsWith("ScheduleData3 "))
				{
					return valueContainingPropertyName.Replace("ScheduleData3", aliasWithDot + ScheduleData3);
				}

				if (valueContainingPropertyName.Equals("ScheduleCompleted") || valueContainingPropertyName.StartsWith("ScheduleCompleted "))
				{
					return valueContainingPropertyName.Replace("ScheduleCompleted", aliasWithDot + ScheduleCompleted);
				}

				if (valueContainingPropertyName.Equals("LastOccurrenceDate") || valueContainingPropertyName.StartsWith("LastOccurrenceDate "))
				{
					return valueContainingPropertyName.Replace("LastOccurrenceDate", aliasWithDot + LastOccurrenceDate);
				}

				if (valueContainingPropertyName.Equals("ScheduleType") || valueContainingPropertyName.StartsWith("ScheduleType "))
				{
					return valueContainingPropertyName.Replace("ScheduleType", aliasWithDot + ScheduleType);
				}

				if (valueContainingPropertyName.Equals("RecurrenceType") || valueContainingPropertyName.StartsWith("RecurrenceType "))
				{
					return valueContainingPropertyName.Replace("RecurrenceType", aliasWithDot + RecurrenceType);
				}

				// Any name not listed above is rejected, so a sort or filter can only use the
				// properties mapped here or those of the related entities.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Adds to the shared joins list the join that a related-entity property name needs.
			/// Plain property names of this table add nothing, and the list is passed by reference
			/// so that one list can collect the joins for every term of a query.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (String.IsNullOrEmpty(tableAlias))
					tableAlias = DataDefinitionsBase.Table;

				if (valueContainingPropertyName.StartsWith("BaseChange."))
				{
					var joinTableAlias = String.Format("{0}__{1}", "CHANGES", BaseChangeIdentifier);
					// A join is added only if no existing entry already contains its alias, so
					// several filters on the same related entity produce a single join.
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// For example, a BaseChange name with innerJoin false and no alias adds:
						// LEFT OUTER JOIN CHANGES AS CHANGES__ID_CHANGE ON
						// CHANGE_SCHEDULE.ID_CHANGE = CHANGES__ID_CHANGE.ID.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin ? "INNER" : "LEFT OUTER"), "CHANGES", joinTableAlias, tableAlias, BaseChangeIdentifier, Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("BaseChange.", string.Empty);
					// Recurses into the Change provider with the join alias as the table alias, so
					// deeper related properties are joined from CHANGES__ID_CHANGE, not from the
					// base table.
					ChangeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("StartStatus."))
				{
					// Start and close statuses join the same CHANGE_STATUSES table under different
					// aliases, CHANGE_STATUSES__ID_OPEN_STATUS and
					// CHANGE_STATUSES__ID_CLOSED_STATUS. This lets both joins appear in one query,
					// and unlike the BaseChange branch, no nested joins are added here.
					var joinTableAlias = String.Format("{0}__{1}", "CHANGE_STATUSES", StartStatusIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin ? "INNER" : "LEFT OUTER"), "CHANGE_STATUSES", joinTableAlias, tableAlias, StartStatusIdentifier, Identifier));
					}
				}

				if (valueContainingPropertyName.StartsWith("CloseStatus."))
				{
					var joinTableAlias = String.Format("{0}__{1}", "CHANGE_STATUSES", CloseStatusIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin ? "INNER" : "LEFT OUTER"), "CHANGE_STATUSES", joinTableAlias, tableAlias, CloseStatusIdentifier, Identifier));
					}
				}
			}
		}

		#endregion
	}
}

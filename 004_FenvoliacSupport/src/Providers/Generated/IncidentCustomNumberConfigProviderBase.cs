/*
 * Reads and writes rows of CONFIG_INCIDENT_CUSTOM_NUMBER for IncidentCustomNumberConfig entities
 * by composing SQL text at run time. Insert, Update and select statements include only the columns
 * that the entity's load span marks as dirty or to be loaded, and they name those columns through
 * DataDefinitionsBase. All reading paths funnel through GetReader, GetSelectStatement and
 * LoadFromReader. Values travel through the shared DataAccessService parameter list, which must be
 * filled before the Execute call that uses it. A SqlException numbered 1205 gets one retry with
 * the flag turned off; every other SqlException propagates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Providers.Generated 
{
	/// <summary>
	/// This class contains methods for viewing information from the database and saving information to the
    /// database for types of IncidentCustomNumberConfig.
	/// </summary>
	internal abstract partial class IncidentCustomNumberConfigProviderBase : ProviderBase 
	{
		#region Get/Fill Methods

		/// <summary>
		/// Builds a fresh entity for the identifier and load span, then loads its row. A missing
		/// row surfaces as the EntryNotFoundException thrown by the three-argument Load, not as a
		/// null result.
		/// </summary>
		internal virtual IncidentCustomNumberConfig Get(Int32 identifier, IncidentCustomNumberConfigLoadSpan loadSpan)  
        {
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The new entity carries the identifier that Load binds to @identifier and the load
			// span that decides which columns are selected.
			IncidentCustomNumberConfig incidentCustomNumberConfig = new IncidentCustomNumberConfig(identifier, loadSpan);
			return this.Load(incidentCustomNumberConfig);
		}


        /// <summary>
        /// Loads into a caller-owned instance. The returned reference is the same object cast to
        /// IncidentCustomNumberConfig, so discarding it loses nothing, but a missing row still
        /// throws.
        /// </summary>
        internal virtual void Fill(IncidentCustomNumberConfigBase incidentCustomNumberConfig)
        {
            this.Load(incidentCustomNumberConfig);
        }

		#endregion

		#region Insert Methods

		internal virtual void Insert(IncidentCustomNumberConfig incidentCustomNumberConfig)
		{
			// Public entry point: starts with the retry flag on, so at most one extra attempt is
			// made.
			this.Insert(incidentCustomNumberConfig, true);
		}

		private void Insert(IncidentCustomNumberConfig incidentCustomNumberConfig, Boolean reTryOnSqlException)
		{		
			ValidateEntity(incidentCustomNumberConfig, "incidentCustomNumberConfig", false);
			ValidateLoadSpan(incidentCustomNumberConfig.LoadSpan, "incidentCustomNumberConfig.LoadSpan");
		
			// Stays 0 unless the output parameter is read. The early return in the retry branch
			// keeps this outer call from stamping 0 onto an entity whose identifier the inner call
			// already set.
			Int32 identifier = 0;
			
			try 
			{ 			
				// The batch text is INSERT, optional column and value lists, then a SET of the
				// output parameter. It is sent as one command, so SCOPE_IDENTITY sees the identity
				// value created by this insert.
				StringBuilder sqlCommand = new StringBuilder("INSERT INTO CONFIG_INCIDENT_CUSTOM_NUMBER");
				// Column list and VALUES list grow in step, one pair per dirty field. Example:
				// with only Enable and SequenceStart dirty the text becomes "INSERT INTO
				// CONFIG_INCIDENT_CUSTOM_NUMBER ([ENABLE],[SEQ_START]) VALUES
				// (@Enable,@SequenceStart) SET @identifier = SCOPE_IDENTITY()".
				if (incidentCustomNumberConfig.LoadSpan.IsDirty)
				{
					
					sqlCommand.Append(" (");
					StringBuilder values = new StringBuilder(" VALUES (");
				
					// The parameter is registered before the column name is appended; both happen
					// only for dirty fields, so names in the text always have a bound parameter.
					if (incidentCustomNumberConfig.LoadSpan.Enable.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Enable", DataDefinitionsBase.EnableColumn, incidentCustomNumberConfig.Enable);
						sqlCommand.AppendFormat("[{0}],", DataDefinitionsBase.Enable);
						values.Append("@Enable,");
					}
					
					if (incidentCustomNumberConfig.LoadSpan.AutoGenerate.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AutoGenerate", DataDefinitionsBase.AutoGenerateColumn, incidentCustomNumberConfig.AutoGenerate);
						sqlCommand.AppendFormat("[{0}],", DataDefinitionsBase.AutoGenerate);
						values.Append("@AutoGenerate,");
					}
					
					if (incidentCustomNumberConfig.LoadSpan.RequireOnSave.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@RequireOnSave", DataDefinitionsBase.RequireOnSaveColumn, incidentCustomNumberConfig.RequireOnSave);
						sqlCommand.AppendFormat("[{0}],", DataDefinitionsBase.RequireOnSave);
						values.Append("@RequireOnSave,");
					}
					
					if (incidentCustomNumberConfig.LoadSpan.ReadOnlyOnceSaved.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ReadOnlyOnceSaved", DataDefinitionsBase.ReadOnlyOnceSavedColumn, incidentCustomNumberConfig.ReadOnlyOnceSaved);
						sqlCommand.AppendFormat("[{0}],", DataDefinitionsBase.ReadOnlyOnceSaved);
						values.Append("@ReadOnlyOnceSaved,");
					}
					
					if (incidentCustomNumberConfig.LoadSpan.CustomPrefix.State == LoadSpanState.Dirty)
					{
						// String fields that are null are bound as DBNull.Value so the column
						// receives SQL NULL.
						if (incidentCustomNumberConfig.CustomPrefix == null)
						{
							DataAccessService.AddParameter("@CustomPrefix", DataDefinitionsBase.CustomPrefixColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CustomPrefix", DataDefinitionsBase.CustomPrefixColumn, incidentCustomNumberConfig.CustomPrefix);
						}
						sqlCommand.AppendFormat("[{0}],", DataDefinitionsBase.CustomPrefix);
						values.Append("@CustomPrefix,");
					}
					
					if (incidentCustomNumberConfig.LoadSpan.CustomSuffix.State == LoadSpanState.Dirty)
					{
						if (incidentCustomNumberConfig.CustomSuffix == null)
						{
							DataAccessService.AddParameter("@CustomSuffix", DataDefinitionsBase.CustomSuffixColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CustomSuffix", DataDefinitionsBase.CustomSuffixColumn, incidentCustomNumberConfig.CustomSuffix);
						}
						sqlCommand.AppendFormat("[{0}],", DataDefinitionsBase.CustomSuffix);
						values.Append("@CustomSuffix,");
					}
					
					if (incidentCustomNumberConfig.LoadSpan.PrefixSeparator.State == LoadSpanState.Dirty)
					{
						if (incidentCustomNumberConfig.PrefixSeparator == null)
						{
							DataAccessService.AddParameter("@PrefixSeparator", DataDefinitionsBase.PrefixSeparatorColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@PrefixSeparator", DataDefinitionsBase.PrefixSeparatorColumn, incidentCustomNumberConfig.PrefixSeparator);
						}
						sqlCommand.AppendFormat("[{0}],", DataDefinitionsBase.PrefixSeparator);
						values.Append("@PrefixSeparator,");
					}
					
					if (incidentCustomNumberConfig.LoadSpan.SuffixSeparator.State == LoadSpanState.Dirty)
					{
						if (incidentCustomNumberConfig.SuffixSeparator == null)
						{
							DataAccessService.AddParameter("@SuffixSeparator", DataDefinitionsBase.SuffixSeparatorColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@SuffixSeparator", DataDefinitionsBase.SuffixSeparatorColumn, incidentCustomNumberConfig.SuffixSeparator);
						}
						sqlCommand.AppendFormat("[{0}],", DataDefinitionsBase.SuffixSeparator);
						values.Append("@SuffixSeparator,");
					}
					
					if (incidentCustomNumberConfig.LoadSpan.SequenceStart.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SequenceStart", DataDefinitionsBase.SequenceStartColumn, incidentCustomNumberConfig.SequenceStart);
						sqlCommand.AppendFormat("[{0}],", DataDefinitionsBase.SequenceStart);
						values.Append("@SequenceStart,");
					}
					
					if (incidentCustomNumberConfig.LoadSpan.SequenceEnd.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SequenceEnd", DataDefinitionsBase.SequenceEndColumn, incidentCustomNumberConfig.SequenceEnd);
						sqlCommand.AppendFormat("[{0}],", DataDefinitionsBase.SequenceEnd);
						values.Append("@SequenceEnd,");
					}
					
					if (incidentCustomNumberConfig.LoadSpan.LastSequenceDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue acts as the "no date" sentinel and is written as NULL.
						// LoadFromReader passes the same value as its fallback when reading this
						// column.
						if (incidentCustomNumberConfig.LastSequenceDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@LastSequenceDate", DataDefinitionsBase.LastSequenceDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@LastSequenceDate", DataDefinitionsBase.LastSequenceDateColumn, incidentCustomNumberConfig.LastSequenceDate);
						}
						sqlCommand.AppendFormat("[{0}],", DataDefinitionsBase.LastSequenceDate);
						values.Append("@LastSequenceDate,");
					}
					
					if (incidentCustomNumberConfig.LoadSpan.LastSequenceNumber.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@LastSequenceNumber", DataDefinitionsBase.LastSequenceNumberColumn, incidentCustomNumberConfig.LastSequenceNumber);
						sqlCommand.AppendFormat("[{0}],", DataDefinitionsBase.LastSequenceNumber);
						values.Append("@LastSequenceNumber,");
					}
					
					if (incidentCustomNumberConfig.LoadSpan.RestartSequence.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@RestartSequence", DataDefinitionsBase.RestartSequenceColumn, incidentCustomNumberConfig.RestartSequence);
						sqlCommand.AppendFormat("[{0}],", DataDefinitionsBase.RestartSequence);
						values.Append("@RestartSequence,");
					}
					
					if (incidentCustomNumberConfig.LoadSpan.CustomLabel.State == LoadSpanState.Dirty)
					{
						if (incidentCustomNumberConfig.CustomLabel == null)
						{
							DataAccessService.AddParameter("@CustomLabel", DataDefinitionsBase.CustomLabelColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CustomLabel", DataDefinitionsBase.CustomLabelColumn, incidentCustomNumberConfig.CustomLabel);
						}
						sqlCommand.AppendFormat("[{0}],", DataDefinitionsBase.CustomLabel);
						values.Append("@CustomLabel,");
					}
					
					if (incidentCustomNumberConfig.LoadSpan.PrefixType.State == LoadSpanState.Dirty)
					{
						// The enum is cast to Int32 to match the Int parameter type of
						// PrefixTypeColumn; SuffixType below is handled the same way.
						DataAccessService.AddParameter("@PrefixType", DataDefinitionsBase.PrefixTypeColumn, (Int32)incidentCustomNumberConfig.PrefixType);
						sqlCommand.AppendFormat("[{0}],", DataDefinitionsBase.PrefixType);
						values.Append("@PrefixType,");
					}
					
					if (incidentCustomNumberConfig.LoadSpan.SuffixType.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SuffixType", DataDefinitionsBase.SuffixTypeColumn, (Int32)incidentCustomNumberConfig.SuffixType);
						sqlCommand.AppendFormat("[{0}],", DataDefinitionsBase.SuffixType);
						values.Append("@SuffixType,");
					}
					// Each field appended a trailing comma, so the last character of both builders
					// is dropped before the closing parentheses are added.
					sqlCommand.Remove(sqlCommand.Length-1, 1);
					values.Remove(values.Length-1, 1);
				
					values.Append(")");
					sqlCommand.Append(")");
					sqlCommand.Append(values.ToString());	
				}
				else
				{
					// With no dirty fields there are no column lists, and the row is created from
					// the table's column defaults.
					sqlCommand.Append(" DEFAULT VALUES");
				}
				
				// Registered as an output Int of size 4, so its value can be read back after
				// Execute.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int, 4);				
				sqlCommand.Append(" SET @identifier = SCOPE_IDENTITY()");			
				
				DataAccessService.Execute(CommandType.Text, sqlCommand.ToString());
				
				// Only runs when Execute succeeded; on an exception identifier keeps 0 and control
				// leaves through catch.
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException ex)
			{
				// Only error 1205, and only on the first attempt, leads to a retry; the recursive
				// call passes false, so a second 1205 is rethrown.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					// This is a timeout or deadlock exception
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
									  Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Informational);

					// Cleared before retrying because the recursive call re-adds every parameter,
					// including @identifier.
					DataAccessService.ClearParameters();
					this.Insert(incidentCustomNumberConfig, false);
					// Returns so the outer call skips SetIdentifier; the inner call has already
					// set the identifier from its own output parameter.
					return;
				}
				else
				{					
					throw;
				}
			}
			finally
			{
				// Runs on success, rethrow and after a retry, leaving the shared parameter list
				// empty for the next command.
				DataAccessService.ClearParameters();
			}
			// NOTE: We moved SetIdentifier outside the finally block so that it will
			//       not execute when an exception has occurred.
			incidentCustomNumberConfig.SetIdentifier(identifier);
		}
		#endregion

		#region Update Methods
		internal virtual void Update(IncidentCustomNumberConfig incidentCustomNumberConfig)
		{		
			// Starts with the retry flag on; the private overload passes false when it recurses.
			this.Update(incidentCustomNumberConfig, true);		
		}
		
		private void Update(IncidentCustomNumberConfig incidentCustomNumberConfig, Boolean reTryOnSqlException)
		{
			ValidateEntity(incidentCustomNumberConfig, "incidentCustomNumberConfig");
			ValidateLoadSpan(incidentCustomNumberConfig.LoadSpan, "incidentCustomNumberConfig.LoadSpan");
			
			StringBuilder sqlCommand = new StringBuilder("UPDATE CONFIG_INCIDENT_CUSTOM_NUMBER SET ");

			// Checked before try, so a clean entity sends no statement and never touches the
			// parameter list.
			if (!incidentCustomNumberConfig.LoadSpan.IsBaseDirty)
			{
				return;
			}

			try
			{
				// Each dirty field adds a "[COLUMN] = @Param," pair. Fields that are not dirty are
				// left untouched in the row.
				if (incidentCustomNumberConfig.LoadSpan.Enable.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Enable", DataDefinitionsBase.EnableColumn, incidentCustomNumberConfig.Enable);
					sqlCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.Enable, " = @Enable,");
				}
				if (incidentCustomNumberConfig.LoadSpan.AutoGenerate.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AutoGenerate", DataDefinitionsBase.AutoGenerateColumn, incidentCustomNumberConfig.AutoGenerate);
					sqlCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.AutoGenerate, " = @AutoGenerate,");
				}
				if (incidentCustomNumberConfig.LoadSpan.RequireOnSave.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@RequireOnSave", DataDefinitionsBase.RequireOnSaveColumn, incidentCustomNumberConfig.RequireOnSave);
					sqlCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.RequireOnSave, " = @RequireOnSave,");
				}
				if (incidentCustomNumberConfig.LoadSpan.ReadOnlyOnceSaved.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ReadOnlyOnceSaved", DataDefinitionsBase.ReadOnlyOnceSavedColumn, incidentCustomNumberConfig.ReadOnlyOnceSaved);
					sqlCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.ReadOnlyOnceSaved, " = @ReadOnlyOnceSaved,");
				}
				if (incidentCustomNumberConfig.LoadSpan.CustomPrefix.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@CustomPrefix", DataDefinitionsBase.CustomPrefixColumn, incidentCustomNumberConfig.CustomPrefix);
					sqlCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomPrefix, " = @CustomPrefix,");
				}
				if (incidentCustomNumberConfig.LoadSpan.CustomSuffix.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@CustomSuffix", DataDefinitionsBase.CustomSuffixColumn, incidentCustomNumberConfig.CustomSuffix);
					sqlCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomSuffix, " = @CustomSuffix,");
				}
				if (incidentCustomNumberConfig.LoadSpan.PrefixSeparator.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PrefixSeparator", DataDefinitionsBase.PrefixSeparatorColumn, incidentCustomNumberConfig.PrefixSeparator);
					sqlCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.PrefixSeparator, " = @PrefixSeparator,");
				}
				if (incidentCustomNumberConfig.LoadSpan.SuffixSeparator.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SuffixSeparator", DataDefinitionsBase.SuffixSeparatorColumn, incidentCustomNumberConfig.SuffixSeparator);
					sqlCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.SuffixSeparator, " = @SuffixSeparator,");
				}
				if (incidentCustomNumberConfig.LoadSpan.SequenceStart.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SequenceStart", DataDefinitionsBase.SequenceStartColumn, incidentCustomNumberConfig.SequenceStart);
					sqlCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.SequenceStart, " = @SequenceStart,");
				}
				if (incidentCustomNumberConfig.LoadSpan.SequenceEnd.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SequenceEnd", DataDefinitionsBase.SequenceEndColumn, incidentCustomNumberConfig.SequenceEnd);
					sqlCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.SequenceEnd, " = @SequenceEnd,");
				}
				if (incidentCustomNumberConfig.LoadSpan.LastSequenceDate.State == LoadSpanState.Dirty)
				{
					// As in Insert, DateTime.MinValue is written as NULL.
					if (incidentCustomNumberConfig.LastSequenceDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@LastSequenceDate", DataDefinitionsBase.LastSequenceDateColumn, DBNull.Value);	
					}
					else
					{
						DataAccessService.AddParameter("@LastSequenceDate", DataDefinitionsBase.LastSequenceDateColumn, incidentCustomNumberConfig.LastSequenceDate);	
					}
					sqlCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.LastSequenceDate, " = @LastSequenceDate,");
				}
				if (incidentCustomNumberConfig.LoadSpan.LastSequenceNumber.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@LastSequenceNumber", DataDefinitionsBase.LastSequenceNumberColumn, incidentCustomNumberConfig.LastSequenceNumber);
					sqlCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.LastSequenceNumber, " = @LastSequenceNumber,");
				}
				if (incidentCustomNumberConfig.LoadSpan.RestartSequence.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@RestartSequence", DataDefinitionsBase.RestartSequenceColumn, incidentCustomNumberConfig.RestartSequence);
					sqlCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.RestartSequence, " = @RestartSequence,");
				}
				if (incidentCustomNumberConfig.LoadSpan.CustomLabel.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@CustomLabel", DataDefinitionsBase.CustomLabelColumn, incidentCustomNumberConfig.CustomLabel);
					sqlCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomLabel, " = @CustomLabel,");
				}
				if (incidentCustomNumberConfig.LoadSpan.PrefixType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PrefixType", DataDefinitionsBase.PrefixTypeColumn, (Int32)incidentCustomNumberConfig.PrefixType);
					sqlCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.PrefixType, " = @PrefixType,");
				}
				if (incidentCustomNumberConfig.LoadSpan.SuffixType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SuffixType", DataDefinitionsBase.SuffixTypeColumn, (Int32)incidentCustomNumberConfig.SuffixType);
					sqlCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.SuffixType, " = @SuffixType,");
				}

				// Drops the trailing comma left by the last SET pair.
				sqlCommand.Remove(sqlCommand.Length-1, 1);

				// The WHERE clause is appended after the comma is removed, and the key parameter
				// is bound from the entity's current Identifier.
				sqlCommand.Append(" WHERE ID = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentCustomNumberConfig.Identifier);
			
				// Example: with only CustomLabel dirty the text is "UPDATE
				// CONFIG_INCIDENT_CUSTOM_NUMBER SET [CUSTOM_NUMBER_LABEL] = @CustomLabel WHERE ID
				// = @identifier".
				DataAccessService.Execute(CommandType.Text, sqlCommand.ToString());
			}
			catch (SqlException ex)
			{
				// Same single retry rule as Insert: only 1205 on the first attempt.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					// This is a timeout or deadlock exception
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
									  Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Informational);

					// Parameters are cleared because the retried Update adds them all again.
					// Control then falls through to finally, which clears once more.
					DataAccessService.ClearParameters();
					this.Update(incidentCustomNumberConfig, false);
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

		#region Load Methods

		protected IncidentCustomNumberConfig Load(IncidentCustomNumberConfigBase incidentCustomNumberConfig)
		{
			ValidateEntity(incidentCustomNumberConfig, "incidentCustomNumberConfig");

			EntityQuery entityQuery = new EntityQuery();
			// The column is qualified with the table name so it stays unambiguous if the query's
			// join text brings in other tables.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			try 
			{
				// The parameter must exist before GetReader executes the select, which happens
				// inside the nested Load call.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentCustomNumberConfig.Identifier);
				return this.Load(incidentCustomNumberConfig, entityQuery);
			}
			finally
			{
				// Clears only after the nested Load, including any retry, has finished. The retry
				// path inside does not clear, so @identifier is still bound when the select runs
				// again.
				DataAccessService.ClearParameters();
			}
		}

		protected IncidentCustomNumberConfig Load(IncidentCustomNumberConfigBase incidentCustomNumberConfig, EntityQuery entityQuery) 
		{
			return this.Load(incidentCustomNumberConfig, entityQuery, true);
		}

		/// <summary>
		/// Expects an existing entity and fills it from the first row the query returns. The cast
		/// in LoadFromReader requires the object to be an IncidentCustomNumberConfig, not just the
		/// base type.
		/// </summary>
		private IncidentCustomNumberConfig Load(IncidentCustomNumberConfigBase incidentCustomNumberConfig, EntityQuery entityQuery, Boolean reTryOnSqlException) 
		{
			ValidateEntity(incidentCustomNumberConfig, "incidentCustomNumberConfig");
			IDataReader reader = null;

			try
			{
				reader = this.GetReader(incidentCustomNumberConfig.LoadSpan, entityQuery);
			
				// Only the first row is used; any further rows the query returns are ignored.
				if (reader != null && reader.Read())
				{
					return this.LoadFromReader((IncidentCustomNumberConfig)incidentCustomNumberConfig, reader);
				}
				else
				{
					// No row is an error here, unlike the load-span overload, which returns null.
					// The identifier is attached to the exception's additional information.
					EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					ex.AdditionalInformation.Add("Identifier", incidentCustomNumberConfig.Identifier.ToString());
					throw ex;
				}
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					// This is a timeout or deadlock exception
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
									  Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Informational);

					// The reader is closed before retrying so that the new attempt opens its own
					// reader. The finally block then checks and closes the original reader again.
					if (reader != null)
						reader.Close();

					// No parameters are cleared or re-added here; the retry reuses whatever the
					// caller bound, such as @identifier in the single-argument Load.
					return this.Load(incidentCustomNumberConfig, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}

		/// <summary>
		/// Builds a new entity from the first matching row instead of filling an existing one.
		/// </summary>
		protected IncidentCustomNumberConfig Load(IncidentCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery) 
		{
			return this.Load(loadSpan, entityQuery, true);
		}

		private IncidentCustomNumberConfig Load(IncidentCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery, Boolean reTryOnSqlException) 
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;

			try
			{
				reader = this.GetReader(loadSpan, entityQuery);
			
				if (reader != null && reader.Read())
				{
					// The entity's identifier comes from the ID column, which GetColumnsToSelect
					// puts in every select. The 0 is the fallback passed to the helper.
					return this.LoadFromReader(new IncidentCustomNumberConfig(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				else
				{
					// No matching row, or a null reader, gives null, so callers must check for it.
					return null;
				}
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					// This is a timeout or deadlock exception
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
									  Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Informational);

					if (reader != null)
						reader.Close();

					return this.Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}

		/// <summary>
		/// When the query is null, the command timeout falls back to 30; otherwise the query's own
		/// SqlTimeout is used.
		/// </summary>
		protected virtual IncidentCustomNumberConfigCollection LoadCollection(IncidentCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			else
				return this.LoadCollection(loadSpan, entityQuery, 30);
		}

		protected virtual IncidentCustomNumberConfigCollection LoadCollection(IncidentCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Returns every row as an entity sharing the one load span. Empty results give an empty
		/// collection, never null.
		/// </summary>
		private IncidentCustomNumberConfigCollection LoadCollection(IncidentCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout, Boolean reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			IncidentCustomNumberConfigCollection incidentCustomNumberConfigCollection = new IncidentCustomNumberConfigCollection();

			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);
			
				if (reader != null && reader.Read())
				{
					// IsLoading is true only while rows are being added and is turned off once the
					// last row is read.
					incidentCustomNumberConfigCollection.IsLoading = true;
					
					IncidentCustomNumberConfig incidentCustomNumberConfig = null;
				
					do
					{
						// Each row gets its own entity built from its ID column and then filled by
						// LoadFromReader before being added.
						incidentCustomNumberConfig = new IncidentCustomNumberConfig(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						incidentCustomNumberConfigCollection.Add(this.LoadFromReader(incidentCustomNumberConfig, reader));
					}
					while (reader.Read());
					
					incidentCustomNumberConfigCollection.IsLoading = false;
				}

				return incidentCustomNumberConfigCollection;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					// This is a timeout or deadlock exception
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
									  Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Informational);

					if (reader != null)
						reader.Close();

					// The retry starts over with a new reader. Because the collection was created
					// outside try, rows added before the failure stay in it.
					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}

		/// <summary>
		/// As with LoadCollection, a null query means a 30 second timeout.
		/// </summary>
		internal Int32 GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
				return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			else
				return this.GetCollectionCount(entityQuery, 30);
		}

		internal Int32 GetCollectionCount(EntityQuery entityQuery, Int32 commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Counts rows that match the query's joins and where clause. The method neither adds nor
		/// clears parameters, so any the where text refers to must already be bound.
		/// </summary>
		private Int32 GetCollectionCount(EntityQuery entityQuery, Int32 commandTimeout, Boolean reTryOnSqlException)
		{
			StringBuilder sqlCommand = new StringBuilder();
			// Example: with a null query the text is "SELECT
			// COUNT(CONFIG_INCIDENT_CUSTOM_NUMBER.ID) FROM CONFIG_INCIDENT_CUSTOM_NUMBER".
			sqlCommand.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			if (entityQuery != null)
			{
				sqlCommand.Append(entityQuery.GetJoinStatement(null));
				// Property names in the where clause are turned into column names through
				// DataDefinitionsBase.ResolvePropertyName. An unknown name therefore throws
				// NotSupportedException before any SQL runs.
				sqlCommand.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// The scalar is unboxed directly to Int32, which matches what SQL Server's COUNT
				// returns.
				return (Int32)DataAccessService.ExecuteScalar(CommandType.Text, sqlCommand.ToString(), commandTimeout);
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					// This is a timeout or deadlock exception
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
									  Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Informational);

					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		protected IDataReader GetReader(IncidentCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// This overload always uses a fixed 30 second timeout rather than
			// entityQuery.SqlTimeout.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Runs the select built from the load span and query with the given timeout, and passes
		/// back the open reader. Closing it is the caller's job; the Load methods do that in their
		/// finally blocks.
		/// </summary>
		protected IDataReader GetReader(IncidentCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;

			string sqlCommand = this.GetSelectStatement(loadSpan, entityQuery);
			
			DataAccessService.Execute(CommandType.Text, sqlCommand, out reader, commandTimeout);
			return reader;
		}

		/// <summary>
		/// Copies reader values into the entity for each field the load span marks to load and not
		/// dirty. This is the same test GetColumnsToSelect uses, so every column read here was
		/// selected.
		/// </summary>
		protected IncidentCustomNumberConfig LoadFromReader(IncidentCustomNumberConfig incidentCustomNumberConfig, IDataReader reader)
		{
			ValidateEntity(incidentCustomNumberConfig, "incidentCustomNumberConfig");
			
			// When LoadProperties is false, no field is touched and the entity comes back
			// unchanged.
			if (incidentCustomNumberConfig.LoadSpan.LoadProperties)
			{
				incidentCustomNumberConfig.SetLoadingStatus(true);
				
				// Dirty fields are skipped so that unsaved local changes are not overwritten by
				// database values.
				if (incidentCustomNumberConfig.LoadSpan.Enable.Load && incidentCustomNumberConfig.LoadSpan.Enable.State != LoadSpanState.Dirty)
				{
					incidentCustomNumberConfig.Enable = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Enable, false);
				}
				
				if (incidentCustomNumberConfig.LoadSpan.AutoGenerate.Load && incidentCustomNumberConfig.LoadSpan.AutoGenerate.State != LoadSpanState.Dirty)
				{
					incidentCustomNumberConfig.AutoGenerate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AutoGenerate, false);
				}
				
				if (incidentCustomNumberConfig.LoadSpan.RequireOnSave.Load && incidentCustomNumberConfig.LoadSpan.RequireOnSave.State != LoadSpanState.Dirty)
				{
					incidentCustomNumberConfig.RequireOnSave = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RequireOnSave, false);
				}
				
				if (incidentCustomNumberConfig.LoadSpan.ReadOnlyOnceSaved.Load && incidentCustomNumberConfig.LoadSpan.ReadOnlyOnceSaved.State != LoadSpanState.Dirty)
				{
					incidentCustomNumberConfig.ReadOnlyOnceSaved = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ReadOnlyOnceSaved, false);
				}
				
				if (incidentCustomNumberConfig.LoadSpan.CustomPrefix.Load && incidentCustomNumberConfig.LoadSpan.CustomPrefix.State != LoadSpanState.Dirty)
				{
					// String fields pass String.Empty as the fallback value, boolean fields pass
					// false and integer fields pass 0.
					incidentCustomNumberConfig.CustomPrefix = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomPrefix, String.Empty);
				}
				
				if (incidentCustomNumberConfig.LoadSpan.CustomSuffix.Load && incidentCustomNumberConfig.LoadSpan.CustomSuffix.State != LoadSpanState.Dirty)
				{
					incidentCustomNumberConfig.CustomSuffix = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomSuffix, String.Empty);
				}
				
				if (incidentCustomNumberConfig.LoadSpan.PrefixSeparator.Load && incidentCustomNumberConfig.LoadSpan.PrefixSeparator.State != LoadSpanState.Dirty)
				{
					incidentCustomNumberConfig.PrefixSeparator = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PrefixSeparator, String.Empty);
				}
				
				if (incidentCustomNumberConfig.LoadSpan.SuffixSeparator.Load && incidentCustomNumberConfig.LoadSpan.SuffixSeparator.State != LoadSpanState.Dirty)
				{
					incidentCustomNumberConfig.SuffixSeparator = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SuffixSeparator, String.Empty);
				}
				
				if (incidentCustomNumberConfig.LoadSpan.SequenceStart.Load && incidentCustomNumberConfig.LoadSpan.SequenceStart.State != LoadSpanState.Dirty)
				{
					incidentCustomNumberConfig.SequenceStart = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SequenceStart, 0);
				}
				
				if (incidentCustomNumberConfig.LoadSpan.SequenceEnd.Load && incidentCustomNumberConfig.LoadSpan.SequenceEnd.State != LoadSpanState.Dirty)
				{
					incidentCustomNumberConfig.SequenceEnd = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SequenceEnd, 0);
				}
				
				if (incidentCustomNumberConfig.LoadSpan.LastSequenceDate.Load && incidentCustomNumberConfig.LoadSpan.LastSequenceDate.State != LoadSpanState.Dirty)
				{
					// DateTime.MinValue is passed as the fallback, the same sentinel that Insert
					// and Update write as NULL.
					incidentCustomNumberConfig.LastSequenceDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LastSequenceDate, DateTime.MinValue);
				}
				
				if (incidentCustomNumberConfig.LoadSpan.LastSequenceNumber.Load && incidentCustomNumberConfig.LoadSpan.LastSequenceNumber.State != LoadSpanState.Dirty)
				{
					incidentCustomNumberConfig.LastSequenceNumber = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LastSequenceNumber, 0);
				}
				
				if (incidentCustomNumberConfig.LoadSpan.RestartSequence.Load && incidentCustomNumberConfig.LoadSpan.RestartSequence.State != LoadSpanState.Dirty)
				{
					incidentCustomNumberConfig.RestartSequence = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RestartSequence, false);
				}
				
				if (incidentCustomNumberConfig.LoadSpan.CustomLabel.Load && incidentCustomNumberConfig.LoadSpan.CustomLabel.State != LoadSpanState.Dirty)
				{
					incidentCustomNumberConfig.CustomLabel = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomLabel, String.Empty);
				}
				
				if (incidentCustomNumberConfig.LoadSpan.PrefixType.Load && incidentCustomNumberConfig.LoadSpan.PrefixType.State != LoadSpanState.Dirty)
				{
					// The stored integer is cast to CustomNumberFixTypes, with -1 passed as the
					// fallback value before the cast.
					incidentCustomNumberConfig.PrefixType = (CustomNumberFixTypes)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PrefixType, -1);
				}
				
				if (incidentCustomNumberConfig.LoadSpan.SuffixType.Load && incidentCustomNumberConfig.LoadSpan.SuffixType.State != LoadSpanState.Dirty)
				{
					incidentCustomNumberConfig.SuffixType = (CustomNumberFixTypes)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SuffixType, -1);
				}
				
				incidentCustomNumberConfig.SetLoadingStatus(false);
			}
			
			return incidentCustomNumberConfig;
		}
		#endregion

		#region Select Statement Methods

		/// <summary>
		/// Builds the select text from the load span's columns and the query's join, where and sort
		/// parts. With paging on, the plain select becomes a subquery filtered by ROW_NUMBER.
		/// </summary>
		protected string GetSelectStatement(IncidentCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			StringBuilder sqlCommand = new StringBuilder("SELECT ");
			// The column list is kept in a variable because the paging branch below reuses it for
			// the outer select.
			string columns = this.GetColumnsToSelect(loadSpan);
			sqlCommand.Append(columns);
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The row number orders by the resolved sort expression, or by ID when none is
				// given, so paged results always have a defined order.
				sqlCommand.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression)) 
				{
					sqlCommand.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					sqlCommand.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				sqlCommand.Append(") as RowNum");
			}
			sqlCommand.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
			if (entityQuery != null) 
			{
				sqlCommand.Append(entityQuery.GetJoinStatement(null));
				sqlCommand.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}
			// A plain ORDER BY is added only without paging; when paging, the ordering lives
			// inside ROW_NUMBER and the outer ORDER BY RowNum.
			if (entityQuery != null && 
				!string.IsNullOrEmpty(entityQuery.SortExpression) && 
				!entityQuery.EnablePaging) 
			{
				sqlCommand.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The inner select is wrapped and aliased with the table name, so the
				// table-qualified names in the column list still resolve in the outer select.
				sqlCommand.Insert(0, string.Format("SELECT {0} FROM (", columns));
				// RowNum starts at 1 while StartRowIndex counts from 0. For example, StartRowIndex
				// 20 and MaximumRows 10 give "RowNum BETWEEN 21 AND 30".
				sqlCommand.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", 
					DataDefinitionsBase.Table, 
					(entityQuery.StartRowIndex + 1).ToString(), 
					(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sqlCommand.ToString();
		}

		/// <summary>
		/// Builds a comma-separated, table-qualified column list. Each field name is bracket-quoted
		/// and included only when its load span says to load it and it is not dirty.
		/// </summary>
		protected string GetColumnsToSelect(IncidentCustomNumberConfigLoadSpan loadSpan)
		{
			StringBuilder columns = new StringBuilder();
			// ID is placed first and always selected, because the Load methods read it to build
			// entities even when no other field is loaded.
			columns.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			// This test must stay in step with the matching one in LoadFromReader; LoadFromReader
			// reads columns by name, so a column it reads but that is missing here would not be in
			// the reader.
			if (loadSpan.Enable.Load && loadSpan.Enable.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Enable);
			}
			
			if (loadSpan.AutoGenerate.Load && loadSpan.AutoGenerate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AutoGenerate);
			}
			
			if (loadSpan.RequireOnSave.Load && loadSpan.RequireOnSave.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RequireOnSave);
			}
			
			if (loadSpan.ReadOnlyOnceSaved.Load && loadSpan.ReadOnlyOnceSaved.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ReadOnlyOnceSaved);
			}
			
			if (loadSpan.CustomPrefix.Load && loadSpan.CustomPrefix.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomPrefix);
			}
			
			if (loadSpan.CustomSuffix.Load && loadSpan.CustomSuffix.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomSuffix);
			}
			
			if (loadSpan.PrefixSeparator.Load && loadSpan.PrefixSeparator.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PrefixSeparator);
			}
			
			if (loadSpan.SuffixSeparator.Load && loadSpan.SuffixSeparator.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SuffixSeparator);
			}
			
			if (loadSpan.SequenceStart.Load && loadSpan.SequenceStart.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SequenceStart);
			}
			
			if (loadSpan.SequenceEnd.Load && loadSpan.SequenceEnd.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SequenceEnd);
			}
			
			if (loadSpan.LastSequenceDate.Load && loadSpan.LastSequenceDate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LastSequenceDate);
			}
			
			if (loadSpan.LastSequenceNumber.Load && loadSpan.LastSequenceNumber.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LastSequenceNumber);
			}
			
			if (loadSpan.RestartSequence.Load && loadSpan.RestartSequence.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RestartSequence);
			}
			
			if (loadSpan.CustomLabel.Load && loadSpan.CustomLabel.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomLabel);
			}
			
			if (loadSpan.PrefixType.Load && loadSpan.PrefixType.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PrefixType);
			}
			
			if (loadSpan.SuffixType.Load && loadSpan.SuffixType.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SuffixType);
			}
			// Example: with only Enable loadable the result is "CONFIG_INCIDENT_CUSTOM_NUMBER.ID,
			// CONFIG_INCIDENT_CUSTOM_NUMBER.[ENABLE]".
			return columns.ToString();
		}
		#endregion
	}
}

/*
 * Reads and writes rows of the CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER table for
 * ServiceContractCustomNumberConfig entities by building SQL text and running it through the
 * shared DataAccessService. Each entity carries a load span that records, per property, whether it
 * should be loaded and whether it is dirty. Inserts and updates write only dirty columns, while
 * selects read only columns that are marked to load and are not dirty. Parameters are added to
 * DataAccessService before a statement runs and are cleared afterwards, so setup, execution and
 * ClearParameters must happen in that order within one call. Each database operation retries once
 * after a SQL deadlock (error 1205) and rethrows any other SqlException. The nested
 * DataDefinitionsBase supplies column names, parameter types and the mapping from property names
 * to qualified columns used in sorting and filtering.
 */
namespace Fenvolia.cSupport.Providers.Generated
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;
	using Fenvolia.Data.Access;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.Generated;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.Exceptions;
	using Fenvolia.LoggingManagement;

	/// <summary>
	/// Provider base class for <see cref="ServiceContractCustomNumberConfig"/>.
	/// </summary>
	internal abstract class ServiceContractCustomNumberConfigProviderBase : ProviderBase
	{
		#region CRUD Methods
		/// <summary>
		/// Gets the record with the supplied identifier from the data source.
		/// </summary>
		internal virtual ServiceContractCustomNumberConfig Get(int identifier, ServiceContractCustomNumberConfigLoadSpan loadSpan)
		{
			// Both inherited validators run before any entity is built, so an invalid identifier
			// or load span fails without touching the database.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The new entity holds only the identifier and load span, and Load fills it. Load
			// selects by ID and throws EntryNotFoundException when no row matches, so Get returns
			// either a populated entity or an exception, never null.
			ServiceContractCustomNumberConfig serviceContractCustomNumberConfig = new ServiceContractCustomNumberConfig(identifier, loadSpan);
			return this.Load(serviceContractCustomNumberConfig);
		}

		/// <summary>
		/// Fills the supplied entity with data from the data source.
		/// </summary>
		internal virtual void Fill(ServiceContractCustomNumberConfigBase serviceContractCustomNumberConfig)
		{
			// Populates the caller's instance in place, because LoadFromReader writes into the
			// same object it returns; the returned reference is discarded. At run time the
			// instance must be a ServiceContractCustomNumberConfig, because Load casts it to that
			// type.
			this.Load(serviceContractCustomNumberConfig);
		}

		/// <summary>
		/// Inserts a record into the data source that is represented by the supplied entity.
		/// </summary>
		/// <param name="serviceContractCustomNumberConfig">The entity to be inserted.
		/// The identifier on the entity will be given the value of the unique identity/auto-increment column.</param>
		internal virtual void Insert(
			ServiceContractCustomNumberConfig serviceContractCustomNumberConfig)
		{
			// Starts with retry enabled; the private overload retries at most once after a
			// deadlock.
			this.Insert(serviceContractCustomNumberConfig, true);
		}

		private void Insert(
			ServiceContractCustomNumberConfig serviceContractCustomNumberConfig, bool reTryOnSqlException)
		{
			ValidateEntity(serviceContractCustomNumberConfig, "serviceContractCustomNumberConfig", false);
			ValidateLoadSpan(serviceContractCustomNumberConfig.LoadSpan, "serviceContractCustomNumberConfig.LoadSpan");
			// Stays 0 until the output parameter is read after a successful execute. It is applied
			// to the entity only at the end of an attempt that did not go through the retry
			// branch.
			int identityValue = 0;

			try
			{
				// Only fixed column names and parameter placeholders are appended to this text;
				// every value travels as a parameter.
				StringBuilder statement = new StringBuilder("INSERT INTO CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER");
				// When no property is dirty, the column lists are skipped and DEFAULT VALUES
				// inserts a row made entirely of defaults.
				if (serviceContractCustomNumberConfig.LoadSpan.IsDirty)
				{
					// Each dirty property adds three things: a parameter typed by its ColumnInfo,
					// a bracketed column name and a placeholder. Each column name and placeholder
					// is followed by a comma, and the last comma is trimmed after the loop.
					statement.Append(" (");
					StringBuilder statementValues = new StringBuilder(" VALUES (");

					if (serviceContractCustomNumberConfig.LoadSpan.Enable.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Enable", DataDefinitionsBase.EnableColumn, serviceContractCustomNumberConfig.Enable);
						statement.AppendFormat("[{0}],", "ENABLE");
						statementValues.Append("@Enable,");
					}
					if (serviceContractCustomNumberConfig.LoadSpan.AutoGenerate.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AutoGenerate", DataDefinitionsBase.AutoGenerateColumn, serviceContractCustomNumberConfig.AutoGenerate);
						statement.AppendFormat("[{0}],", "AUTO_GENERATE");
						statementValues.Append("@AutoGenerate,");
					}
					if (serviceContractCustomNumberConfig.LoadSpan.RequireOnSave.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@RequireOnSave", DataDefinitionsBase.RequireOnSaveColumn, serviceContractCustomNumberConfig.RequireOnSave);
						statement.AppendFormat("[{0}],", "REQUIRE_ON_SAVE");
						statementValues.Append("@RequireOnSave,");
					}
					if (serviceContractCustomNumberConfig.LoadSpan.ReadOnlyOnceSaved.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ReadOnlyOnceSaved", DataDefinitionsBase.ReadOnlyOnceSavedColumn, serviceContractCustomNumberConfig.ReadOnlyOnceSaved);
						statement.AppendFormat("[{0}],", "READ_ONLY_ONCE_SAVED");
						statementValues.Append("@ReadOnlyOnceSaved,");
					}
					if (serviceContractCustomNumberConfig.LoadSpan.CustomPrefix.State == LoadSpanState.Dirty)
					{
						// A null string is sent as DBNull.Value, so it is stored as SQL NULL.
						// CustomSuffix, both separators and CustomLabel below get the same null
						// handling.
						if (serviceContractCustomNumberConfig.CustomPrefix == null)
						{
							DataAccessService.AddParameter("@CustomPrefix", DataDefinitionsBase.CustomPrefixColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CustomPrefix", DataDefinitionsBase.CustomPrefixColumn, serviceContractCustomNumberConfig.CustomPrefix);
						}
						statement.AppendFormat("[{0}],", "CUSTOM_PREFIX");
						statementValues.Append("@CustomPrefix,");
					}
					if (serviceContractCustomNumberConfig.LoadSpan.CustomSuffix.State == LoadSpanState.Dirty)
					{
						if (serviceContractCustomNumberConfig.CustomSuffix == null)
						{
							DataAccessService.AddParameter("@CustomSuffix", DataDefinitionsBase.CustomSuffixColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CustomSuffix", DataDefinitionsBase.CustomSuffixColumn, serviceContractCustomNumberConfig.CustomSuffix);
						}
						statement.AppendFormat("[{0}],", "CUSTOM_SUFFIX");
						statementValues.Append("@CustomSuffix,");
					}
					if (serviceContractCustomNumberConfig.LoadSpan.PrefixSeparator.State == LoadSpanState.Dirty)
					{
						if (serviceContractCustomNumberConfig.PrefixSeparator == null)
						{
							DataAccessService.AddParameter("@PrefixSeparator", DataDefinitionsBase.PrefixSeparatorColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@PrefixSeparator", DataDefinitionsBase.PrefixSeparatorColumn, serviceContractCustomNumberConfig.PrefixSeparator);
						}
						statement.AppendFormat("[{0}],", "PREFIX_SEPARATOR");
						statementValues.Append("@PrefixSeparator,");
					}
					if (serviceContractCustomNumberConfig.LoadSpan.SuffixSeparator.State == LoadSpanState.Dirty)
					{
						if (serviceContractCustomNumberConfig.SuffixSeparator == null)
						{
							DataAccessService.AddParameter("@SuffixSeparator", DataDefinitionsBase.SuffixSeparatorColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@SuffixSeparator", DataDefinitionsBase.SuffixSeparatorColumn, serviceContractCustomNumberConfig.SuffixSeparator);
						}
						statement.AppendFormat("[{0}],", "SUFFIX_SEPARATOR");
						statementValues.Append("@SuffixSeparator,");
					}
					if (serviceContractCustomNumberConfig.LoadSpan.SequenceStart.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SequenceStart", DataDefinitionsBase.SequenceStartColumn, serviceContractCustomNumberConfig.SequenceStart);
						statement.AppendFormat("[{0}],", "SEQ_START");
						statementValues.Append("@SequenceStart,");
					}
					if (serviceContractCustomNumberConfig.LoadSpan.SequenceEnd.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SequenceEnd", DataDefinitionsBase.SequenceEndColumn, serviceContractCustomNumberConfig.SequenceEnd);
						statement.AppendFormat("[{0}],", "SEQ_END");
						statementValues.Append("@SequenceEnd,");
					}
					if (serviceContractCustomNumberConfig.LoadSpan.LastSequenceDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue is treated as "no date" and written as SQL NULL.
						// LoadFromReader uses the same value as its fallback for LAST_SEQ_DATE.
						if (serviceContractCustomNumberConfig.LastSequenceDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@LastSequenceDate", DataDefinitionsBase.LastSequenceDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@LastSequenceDate", DataDefinitionsBase.LastSequenceDateColumn, serviceContractCustomNumberConfig.LastSequenceDate);
						}
						statement.AppendFormat("[{0}],", "LAST_SEQ_DATE");
						statementValues.Append("@LastSequenceDate,");
					}
					if (serviceContractCustomNumberConfig.LoadSpan.LastSequenceNumber.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@LastSequenceNumber", DataDefinitionsBase.LastSequenceNumberColumn, serviceContractCustomNumberConfig.LastSequenceNumber);
						statement.AppendFormat("[{0}],", "LAST_SEQ_NUMBER");
						statementValues.Append("@LastSequenceNumber,");
					}
					if (serviceContractCustomNumberConfig.LoadSpan.RestartSequence.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@RestartSequence", DataDefinitionsBase.RestartSequenceColumn, serviceContractCustomNumberConfig.RestartSequence);
						statement.AppendFormat("[{0}],", "RESTART_SEQUENCE");
						statementValues.Append("@RestartSequence,");
					}
					if (serviceContractCustomNumberConfig.LoadSpan.CustomLabel.State == LoadSpanState.Dirty)
					{
						if (serviceContractCustomNumberConfig.CustomLabel == null)
						{
							DataAccessService.AddParameter("@CustomLabel", DataDefinitionsBase.CustomLabelColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CustomLabel", DataDefinitionsBase.CustomLabelColumn, serviceContractCustomNumberConfig.CustomLabel);
						}
						statement.AppendFormat("[{0}],", "CUSTOM_NUMBER_LABEL");
						statementValues.Append("@CustomLabel,");
					}
					if (serviceContractCustomNumberConfig.LoadSpan.PrefixType.State == LoadSpanState.Dirty)
					{
						// The enum is stored as its integer value; LoadFromReader casts it back
						// with -1 as the fallback. SuffixType below does the same.
						DataAccessService.AddParameter("@PrefixType", DataDefinitionsBase.PrefixTypeColumn, (int)serviceContractCustomNumberConfig.PrefixType);
						statement.AppendFormat("[{0}],", "PREFIX_TYPE");
						statementValues.Append("@PrefixType,");
					}
					if (serviceContractCustomNumberConfig.LoadSpan.SuffixType.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SuffixType", DataDefinitionsBase.SuffixTypeColumn, (int)serviceContractCustomNumberConfig.SuffixType);
						statement.AppendFormat("[{0}],", "SUFFIX_TYPE");
						statementValues.Append("@SuffixType,");
					}
					// Removes the trailing comma from each list before the parentheses are closed
					// and the lists are joined, so "([ENABLE]," becomes "([ENABLE])".
					statement.Remove(statement.Length - 1, 1);
					statementValues.Remove(statementValues.Length - 1, 1);
					statementValues.Append(")");
					statement.Append(")");
					statement.Append(statementValues.ToString());
				}
				else
				{
					statement.Append(" DEFAULT VALUES");
				}

				// Declares a four-byte Int32 output parameter. SCOPE_IDENTITY() in the same batch
				// returns the identity value this INSERT generated in its own scope, so identities
				// created by triggers are not picked up.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				statement.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, statement.ToString());
				// Copies the new identity into identityValue. The entity receives it only after
				// the finally block has cleared the parameters.
				DataAccessService.GetParameterValue("@identifier", out identityValue);
			}
			catch (SqlException exception)
			{
				// Only error number 1205, a deadlock, triggers a retry, and only while
				// reTryOnSqlException is true. The retry passes false, so a second deadlock is
				// rethrown.
				if (reTryOnSqlException && exception.Number == 1205 /*Deadlock*/)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time."
						+ "{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
					// Parameters are cleared first because the recursive call adds every parameter
					// again from the entity's dirty properties.
					DataAccessService.ClearParameters();
					Insert(serviceContractCustomNumberConfig, false);
					// The retry has already set the identifier on success. Returning here stops
					// the SetIdentifier call at the end from overwriting it with this attempt's
					// unset 0.
					return;
				}
				else
				{
					// Rethrows with the original stack for any other error or a failed retry, and
					// the identifier is left unchanged.
					throw;
				}
			}
			finally
			{
				// Runs on success, on failure and after a retry, leaving the shared
				// DataAccessService with no parameters for the next statement.
				DataAccessService.ClearParameters();
			}

			// Reached only when the insert succeeded on this attempt.
			serviceContractCustomNumberConfig.SetIdentifier(identityValue);
		}

		/// <summary>
		/// Updates a record in the data source on the supplied entity.
		/// </summary>
		internal virtual void Update(ServiceContractCustomNumberConfig serviceContractCustomNumberConfig)
		{
			// Starts with retry enabled; the private overload retries at most once after a
			// deadlock.
			this.Update(serviceContractCustomNumberConfig, true);
		}

		private void Update(ServiceContractCustomNumberConfig serviceContractCustomNumberConfig, bool reTryOnSqlException)
		{
			ValidateEntity(serviceContractCustomNumberConfig, "serviceContractCustomNumberConfig");
			ValidateLoadSpan(serviceContractCustomNumberConfig.LoadSpan, "serviceContractCustomNumberConfig.LoadSpan");
			// Returns without touching the database when IsBaseDirty is false, so no parameters
			// are added and nothing needs clearing.
			if (!serviceContractCustomNumberConfig.LoadSpan.IsBaseDirty) { return; }

			StringBuilder statement = new StringBuilder("UPDATE CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER SET ");
			try
			{
				if (serviceContractCustomNumberConfig.LoadSpan.Enable.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Enable", DataDefinitionsBase.EnableColumn, serviceContractCustomNumberConfig.Enable);
					statement.AppendFormat("[{0}]{1}", "ENABLE", " = @Enable,");
				}
				if (serviceContractCustomNumberConfig.LoadSpan.AutoGenerate.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AutoGenerate", DataDefinitionsBase.AutoGenerateColumn, serviceContractCustomNumberConfig.AutoGenerate);
					statement.AppendFormat("[{0}]{1}", "AUTO_GENERATE", " = @AutoGenerate,");
				}
				if (serviceContractCustomNumberConfig.LoadSpan.RequireOnSave.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@RequireOnSave", DataDefinitionsBase.RequireOnSaveColumn, serviceContractCustomNumberConfig.RequireOnSave);
					statement.AppendFormat("[{0}]{1}", "REQUIRE_ON_SAVE", " = @RequireOnSave,");
				}
				if (serviceContractCustomNumberConfig.LoadSpan.ReadOnlyOnceSaved.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ReadOnlyOnceSaved", DataDefinitionsBase.ReadOnlyOnceSavedColumn, serviceContractCustomNumberConfig.ReadOnlyOnceSaved);
					statement.AppendFormat("[{0}]{1}", "READ_ONLY_ONCE_SAVED", " = @ReadOnlyOnceSaved,");
				}
				if (serviceContractCustomNumberConfig.LoadSpan.CustomPrefix.State == LoadSpanState.Dirty)
				{
					// Unlike Insert, string properties are passed to AddParameter as they are
					// here. Of the update values, only LastSequenceDate is converted to DBNull.
					DataAccessService.AddParameter("@CustomPrefix", DataDefinitionsBase.CustomPrefixColumn, serviceContractCustomNumberConfig.CustomPrefix);
					statement.AppendFormat("[{0}]{1}", "CUSTOM_PREFIX", " = @CustomPrefix,");
				}
				if (serviceContractCustomNumberConfig.LoadSpan.CustomSuffix.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@CustomSuffix", DataDefinitionsBase.CustomSuffixColumn, serviceContractCustomNumberConfig.CustomSuffix);
					statement.AppendFormat("[{0}]{1}", "CUSTOM_SUFFIX", " = @CustomSuffix,");
				}
				if (serviceContractCustomNumberConfig.LoadSpan.PrefixSeparator.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PrefixSeparator", DataDefinitionsBase.PrefixSeparatorColumn, serviceContractCustomNumberConfig.PrefixSeparator);
					statement.AppendFormat("[{0}]{1}", "PREFIX_SEPARATOR", " = @PrefixSeparator,");
				}
				if (serviceContractCustomNumberConfig.LoadSpan.SuffixSeparator.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SuffixSeparator", DataDefinitionsBase.SuffixSeparatorColumn, serviceContractCustomNumberConfig.SuffixSeparator);
					statement.AppendFormat("[{0}]{1}", "SUFFIX_SEPARATOR", " = @SuffixSeparator,");
				}
				if (serviceContractCustomNumberConfig.LoadSpan.SequenceStart.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SequenceStart", DataDefinitionsBase.SequenceStartColumn, serviceContractCustomNumberConfig.SequenceStart);
					statement.AppendFormat("[{0}]{1}", "SEQ_START", " = @SequenceStart,");
				}
				if (serviceContractCustomNumberConfig.LoadSpan.SequenceEnd.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SequenceEnd", DataDefinitionsBase.SequenceEndColumn, serviceContractCustomNumberConfig.SequenceEnd);
					statement.AppendFormat("[{0}]{1}", "SEQ_END", " = @SequenceEnd,");
				}
				if (serviceContractCustomNumberConfig.LoadSpan.LastSequenceDate.State == LoadSpanState.Dirty)
				{
					// DateTime.MinValue is written as SQL NULL, as in Insert.
					if (serviceContractCustomNumberConfig.LastSequenceDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@LastSequenceDate", DataDefinitionsBase.LastSequenceDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@LastSequenceDate", DataDefinitionsBase.LastSequenceDateColumn, serviceContractCustomNumberConfig.LastSequenceDate);
					}
					statement.AppendFormat("[{0}]{1}", "LAST_SEQ_DATE", " = @LastSequenceDate,");
				}
				if (serviceContractCustomNumberConfig.LoadSpan.LastSequenceNumber.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@LastSequenceNumber", DataDefinitionsBase.LastSequenceNumberColumn, serviceContractCustomNumberConfig.LastSequenceNumber);
					statement.AppendFormat("[{0}]{1}", "LAST_SEQ_NUMBER", " = @LastSequenceNumber,");
				}
				if (serviceContractCustomNumberConfig.LoadSpan.RestartSequence.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@RestartSequence", DataDefinitionsBase.RestartSequenceColumn, serviceContractCustomNumberConfig.RestartSequence);
					statement.AppendFormat("[{0}]{1}", "RESTART_SEQUENCE", " = @RestartSequence,");
				}
				if (serviceContractCustomNumberConfig.LoadSpan.CustomLabel.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@CustomLabel", DataDefinitionsBase.CustomLabelColumn, serviceContractCustomNumberConfig.CustomLabel);
					statement.AppendFormat("[{0}]{1}", "CUSTOM_NUMBER_LABEL", " = @CustomLabel,");
				}
				if (serviceContractCustomNumberConfig.LoadSpan.PrefixType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PrefixType", DataDefinitionsBase.PrefixTypeColumn, (int)serviceContractCustomNumberConfig.PrefixType);
					statement.AppendFormat("[{0}]{1}", "PREFIX_TYPE", " = @PrefixType,");
				}
				if (serviceContractCustomNumberConfig.LoadSpan.SuffixType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SuffixType", DataDefinitionsBase.SuffixTypeColumn, (int)serviceContractCustomNumberConfig.SuffixType);
					statement.AppendFormat("[{0}]{1}", "SUFFIX_TYPE", " = @SuffixType,");
				}

				// Drops the comma after the last assignment before the WHERE clause is appended.
				statement.Remove(statement.Length - 1, 1);
				statement.Append(" WHERE ID = @identifier");

				// Binds the WHERE clause to the entity's current identifier, typed by
				// IdentifierColumn.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContractCustomNumberConfig.Identifier);

				DataAccessService.Execute(CommandType.Text, statement.ToString());
			}
			catch (SqlException exception)
			{
				// Retries once after a deadlock. Unlike Insert there is no value to apply
				// afterwards, so control falls through to the finally block once the retry
				// returns.
				if (reTryOnSqlException && exception.Number == 1205 /*Deadlock*/)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time."
						+ "{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
					// Parameters are cleared because the recursive call adds all of them again,
					// including @identifier.
					DataAccessService.ClearParameters();
					Update(serviceContractCustomNumberConfig, false);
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
		/// <summary>
		/// Loads a given entity.
		/// </summary>
		protected ServiceContractCustomNumberConfig Load(ServiceContractCustomNumberConfigBase serviceContractCustomNumberConfig)
		{
			// Selects the single row whose ID equals the entity's identifier. The identifier goes
			// in as a parameter rather than as text in the condition.
			ValidateEntity(serviceContractCustomNumberConfig, "serviceContractCustomNumberConfig");

			EntityQuery entityQuery = new EntityQuery();
			// Produces the condition CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER.ID = @identifier.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", "CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER", "ID");
			try
			{
				// The parameter stays registered through the inner Load, including its deadlock
				// retry, because it is cleared only in this method's finally block.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContractCustomNumberConfig.Identifier);
				return this.Load(serviceContractCustomNumberConfig, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads a given entity using the given query.
		/// </summary>
		protected ServiceContractCustomNumberConfig Load(
			ServiceContractCustomNumberConfigBase serviceContractCustomNumberConfig, EntityQuery entityQuery)
		{
			// Starts with retry enabled; the private overload retries at most once after a
			// deadlock.
			return this.Load(serviceContractCustomNumberConfig, entityQuery, true);
		}
		/// <summary>
		/// Reads the first row of the query's result into the supplied entity and ignores any
		/// further rows. Finding no row is an error here, whereas the load-span overload returns
		/// null.
		/// </summary>
		private ServiceContractCustomNumberConfig Load(
			ServiceContractCustomNumberConfigBase serviceContractCustomNumberConfig, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(serviceContractCustomNumberConfig, "serviceContractCustomNumberConfig");

			IDataReader reader = null;
			try
			{
				// The entity's own load span decides which columns are selected. GetReader's
				// two-argument overload opens the reader with a timeout value of 30.
				reader = this.GetReader(serviceContractCustomNumberConfig.LoadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// At run time the entity must be a ServiceContractCustomNumberConfig; any
					// other instance would make this cast throw InvalidCastException.
					return this.LoadFromReader((ServiceContractCustomNumberConfig)serviceContractCustomNumberConfig, reader);
				}
				else
				{
					// No matching row raises EntryNotFoundException with the identifier in
					// AdditionalInformation. It is not a SqlException, so it is never retried.
					EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					exception.AdditionalInformation.Add("Identifier", serviceContractCustomNumberConfig.Identifier.ToString());
					throw exception;
				}
			}
			catch (SqlException exception)
			{
				if (reTryOnSqlException && exception.Number == 1205 /*Deadlock*/)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time."
						+ "{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
					// Closes the reader before retrying so the retry opens a fresh one; the
					// finally block checks the reader again afterwards.
					if (reader != null) { reader.Close(); }
					return this.Load(serviceContractCustomNumberConfig, entityQuery, false);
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
		/// Loads a given entity using the given load span and query.
		/// </summary>
		protected ServiceContractCustomNumberConfig Load(
			ServiceContractCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Starts with retry enabled; the private overload retries at most once after a
			// deadlock.
			return this.Load(loadSpan, entityQuery, true);
		}
		/// <summary>
		/// Builds a new entity from the first row, so the caller does not need an identifier in
		/// advance. Returns null when the query yields no rows.
		/// </summary>
		private ServiceContractCustomNumberConfig Load(
			ServiceContractCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = this.GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// ID is read with a fallback of 0 and passed to the constructor before
					// LoadFromReader copies in the other columns. GetColumnsToSelect always
					// includes ID, so the column is present.
					return this.LoadFromReader(new ServiceContractCustomNumberConfig(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
				}
				else
				{
					return null;
				}
			}
			catch (SqlException exception)
			{
				if (reTryOnSqlException && exception.Number == 1205 /*Deadlock*/)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time."
						+ "{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
					if (reader != null) { reader.Close(); }
					return this.Load(loadSpan, entityQuery, false);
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
		#endregion


		#region LoadCollection Methods
		/// <summary>
		/// Loads a collection.
		/// </summary>
		protected virtual ServiceContractCustomNumberConfigCollection LoadCollection(
			ServiceContractCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Without a query the command timeout is 30; otherwise the query's SqlTimeout is used.
			return this.LoadCollection(loadSpan, entityQuery, (entityQuery == null) ? 30 : entityQuery.SqlTimeout);
		}

		/// <summary>
		/// Loads a collection.
		/// </summary>
		protected virtual ServiceContractCustomNumberConfigCollection LoadCollection(
			ServiceContractCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		/// <summary>
		/// Turns every row of the query into an entity in a new collection. An empty result returns
		/// an empty collection, not null.
		/// </summary>
		private ServiceContractCustomNumberConfigCollection LoadCollection(
			ServiceContractCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			ServiceContractCustomNumberConfigCollection collection = new ServiceContractCustomNumberConfigCollection();
			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					// IsLoading is true only while the rows are being added. For an empty result
					// this branch is skipped, so IsLoading is never changed.
					collection.IsLoading = true;

					ServiceContractCustomNumberConfig serviceContractCustomNumberConfig = null;
					// A do-while is used because the Read above already placed the reader on the
					// first row. Each later Read moves to the next row until the rows run out.
					do
					{
						// Each row gets its own entity, built from that row's ID and the given
						// load span.
						serviceContractCustomNumberConfig = new ServiceContractCustomNumberConfig(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						collection.Add(this.LoadFromReader(serviceContractCustomNumberConfig, reader));
					}
					while (reader.Read());

					collection.IsLoading = false;
				}
				return collection;
			}
			catch (SqlException exception)
			{
				if (reTryOnSqlException && exception.Number == 1205 /*Deadlock*/)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time."
						+ "{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
					// Any rows added during the failed attempt are dropped, because the retry
					// builds a new collection.
					if (reader != null) { reader.Close(); }
					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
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
		#endregion


		#region GetCollectionCount methods
		/// <summary>
		/// Returns the number of records in the data source matching the supplied query.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			// Without a query the command timeout is 30; otherwise the query's SqlTimeout is used.
			return this.GetCollectionCount(entityQuery, (entityQuery == null) ? 30 : entityQuery.SqlTimeout);
		}

		/// <summary>
		/// Returns the number of records in the data source matching the supplied query.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}
		/// <summary>
		/// Counts matching rows with SELECT COUNT(CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER.ID) FROM
		/// CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER plus the query's joins and resolved WHERE clause.
		/// No paging or sorting is applied, and a null query counts the whole table.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder statement = new StringBuilder();
			statement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER", "ID");
			if (entityQuery != null)
			{
				statement.Append(entityQuery.GetJoinStatement(null));
				// Property names in the where clause are resolved through
				// DataDefinitionsBase.ResolvePropertyName into table-qualified column names.
				statement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// COUNT returns a SQL int, which unboxes directly to int here.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, statement.ToString(), commandTimeout);
			}
			catch (SqlException exception)
			{
				// This method adds no parameters, so the retry needs no ClearParameters and simply
				// reruns the same text.
				if (reTryOnSqlException && exception.Number == 1205 /*Deadlock*/)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time."
						+ "{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion


		#region GetReader methods
		/// <summary>
		/// Gets an IDataReader using the given load span and query.
		/// </summary>
		protected IDataReader GetReader(ServiceContractCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Uses a fixed timeout of 30. The single-entity Load paths call this overload, so they
			// do not take the query's SqlTimeout.
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Gets an IDataReader using the given load span and query.
		/// </summary>
		protected IDataReader GetReader(ServiceContractCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			// The returned reader is open and belongs to the caller, which must close it. Every
			// caller in this class closes it in a finally block.
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader dataReader = null;
			string selectString = this.GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, selectString, out dataReader, commandTimeout);
			return dataReader;
		}
		#endregion


		#region Data helper methods
		/// <summary>
		/// Loads an entity from an IDataReader.
		/// </summary>
		protected ServiceContractCustomNumberConfig LoadFromReader(ServiceContractCustomNumberConfig serviceContractCustomNumberConfig, IDataReader reader)
		{
			// Copies each property that the load span marks to load and that is not dirty, so
			// changes the caller has not saved are not overwritten. GetColumnsToSelect uses the
			// same condition; the two must stay in step so that every column read here was
			// actually selected.
			ValidateEntity(serviceContractCustomNumberConfig, "serviceContractCustomNumberConfig");

			// When LoadProperties is false, the entity is returned unchanged and keeps only what
			// it was constructed with.
			if (serviceContractCustomNumberConfig.LoadSpan.LoadProperties)
			{
				serviceContractCustomNumberConfig.SetLoadingStatus(true);

				if (serviceContractCustomNumberConfig.LoadSpan.Enable.Load && serviceContractCustomNumberConfig.LoadSpan.Enable.State != LoadSpanState.Dirty)
				{
					// Each read passes a fallback as its third argument: false for flags,
					// string.Empty for text, 0 for integers, DateTime.MinValue for the date and -1
					// for the two type codes.
					serviceContractCustomNumberConfig.Enable = DataAccessHelper.GetValueFromReader(reader, "ENABLE", false);
				}
				if (serviceContractCustomNumberConfig.LoadSpan.AutoGenerate.Load && serviceContractCustomNumberConfig.LoadSpan.AutoGenerate.State != LoadSpanState.Dirty)
				{
					serviceContractCustomNumberConfig.AutoGenerate = DataAccessHelper.GetValueFromReader(reader, "AUTO_GENERATE", false);
				}
				if (serviceContractCustomNumberConfig.LoadSpan.RequireOnSave.Load && serviceContractCustomNumberConfig.LoadSpan.RequireOnSave.State != LoadSpanState.Dirty)
				{
					serviceContractCustomNumberConfig.RequireOnSave = DataAccessHelper.GetValueFromReader(reader, "REQUIRE_ON_SAVE", false);
				}
				if (serviceContractCustomNumberConfig.LoadSpan.ReadOnlyOnceSaved.Load && serviceContractCustomNumberConfig.LoadSpan.ReadOnlyOnceSaved.State != LoadSpanState.Dirty)
				{
					serviceContractCustomNumberConfig.ReadOnlyOnceSaved = DataAccessHelper.GetValueFromReader(reader, "READ_ONLY_ONCE_SAVED", false);
				}
				if (serviceContractCustomNumberConfig.LoadSpan.CustomPrefix.Load && serviceContractCustomNumberConfig.LoadSpan.CustomPrefix.State != LoadSpanState.Dirty)
				{
					serviceContractCustomNumberConfig.CustomPrefix = DataAccessHelper.GetValueFromReader(reader, "CUSTOM_PREFIX", string.Empty);
				}
				if (serviceContractCustomNumberConfig.LoadSpan.CustomSuffix.Load && serviceContractCustomNumberConfig.LoadSpan.CustomSuffix.State != LoadSpanState.Dirty)
				{
					serviceContractCustomNumberConfig.CustomSuffix = DataAccessHelper.GetValueFromReader(reader, "CUSTOM_SUFFIX", string.Empty);
				}
				if (serviceContractCustomNumberConfig.LoadSpan.PrefixSeparator.Load && serviceContractCustomNumberConfig.LoadSpan.PrefixSeparator.State != LoadSpanState.Dirty)
				{
					serviceContractCustomNumberConfig.PrefixSeparator = DataAccessHelper.GetValueFromReader(reader, "PREFIX_SEPARATOR", string.Empty);
				}
				if (serviceContractCustomNumberConfig.LoadSpan.SuffixSeparator.Load && serviceContractCustomNumberConfig.LoadSpan.SuffixSeparator.State != LoadSpanState.Dirty)
				{
					serviceContractCustomNumberConfig.SuffixSeparator = DataAccessHelper.GetValueFromReader(reader, "SUFFIX_SEPARATOR", string.Empty);
				}
				if (serviceContractCustomNumberConfig.LoadSpan.SequenceStart.Load && serviceContractCustomNumberConfig.LoadSpan.SequenceStart.State != LoadSpanState.Dirty)
				{
					serviceContractCustomNumberConfig.SequenceStart = DataAccessHelper.GetValueFromReader(reader, "SEQ_START", 0);
				}
				if (serviceContractCustomNumberConfig.LoadSpan.SequenceEnd.Load && serviceContractCustomNumberConfig.LoadSpan.SequenceEnd.State != LoadSpanState.Dirty)
				{
					serviceContractCustomNumberConfig.SequenceEnd = DataAccessHelper.GetValueFromReader(reader, "SEQ_END", 0);
				}
				if (serviceContractCustomNumberConfig.LoadSpan.LastSequenceDate.Load && serviceContractCustomNumberConfig.LoadSpan.LastSequenceDate.State != LoadSpanState.Dirty)
				{
					serviceContractCustomNumberConfig.LastSequenceDate = DataAccessHelper.GetValueFromReader(reader, "LAST_SEQ_DATE", DateTime.MinValue);
				}
				if (serviceContractCustomNumberConfig.LoadSpan.LastSequenceNumber.Load && serviceContractCustomNumberConfig.LoadSpan.LastSequenceNumber.State != LoadSpanState.Dirty)
				{
					serviceContractCustomNumberConfig.LastSequenceNumber = DataAccessHelper.GetValueFromReader(reader, "LAST_SEQ_NUMBER", 0);
				}
				if (serviceContractCustomNumberConfig.LoadSpan.RestartSequence.Load && serviceContractCustomNumberConfig.LoadSpan.RestartSequence.State != LoadSpanState.Dirty)
				{
					serviceContractCustomNumberConfig.RestartSequence = DataAccessHelper.GetValueFromReader(reader, "RESTART_SEQUENCE", false);
				}
				if (serviceContractCustomNumberConfig.LoadSpan.CustomLabel.Load && serviceContractCustomNumberConfig.LoadSpan.CustomLabel.State != LoadSpanState.Dirty)
				{
					serviceContractCustomNumberConfig.CustomLabel = DataAccessHelper.GetValueFromReader(reader, "CUSTOM_NUMBER_LABEL", string.Empty);
				}
				if (serviceContractCustomNumberConfig.LoadSpan.PrefixType.Load && serviceContractCustomNumberConfig.LoadSpan.PrefixType.State != LoadSpanState.Dirty)
				{
					// The integer is cast to CustomNumberFixTypes with no range check, so -1 or
					// any other stored number becomes an enum value as it is.
					serviceContractCustomNumberConfig.PrefixType = (CustomNumberFixTypes)DataAccessHelper.GetValueFromReader(reader, "PREFIX_TYPE", -1);
				}
				if (serviceContractCustomNumberConfig.LoadSpan.SuffixType.Load && serviceContractCustomNumberConfig.LoadSpan.SuffixType.State != LoadSpanState.Dirty)
				{
					serviceContractCustomNumberConfig.SuffixType = (CustomNumberFixTypes)DataAccessHelper.GetValueFromReader(reader, "SUFFIX_TYPE", -1);
				}

				serviceContractCustomNumberConfig.SetLoadingStatus(false);
			}

			return serviceContractCustomNumberConfig;
		}

		/// <summary>
		/// Gets the select statement.
		/// </summary>
		protected string GetSelectStatement(ServiceContractCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Builds the SELECT for the given load span. When paging is enabled, it wraps a
			// ROW_NUMBER query in an outer select.
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder statement = new StringBuilder("SELECT ");
			string columnsToSelect = this.GetColumnsToSelect(loadSpan);
			statement.Append(columnsToSelect);
			// With paging, a RowNum column numbers the rows in sort order, or by ID when no sort
			// expression is given.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				statement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					statement.Append(string.Format("{0}.{1}", "CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER", "ID"));
				}
				else
				{
					statement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				statement.Append(") as RowNum");
			}
			// The trailing space keeps the appended join and where text separate from the table
			// name.
			statement.AppendFormat(" FROM {0} ", "CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER");

			if (entityQuery != null)
			{
				statement.Append(entityQuery.GetJoinStatement(null));
				statement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// ORDER BY is added only without paging. With paging, order comes from ROW_NUMBER and
			// the outer ORDER BY RowNum, since SQL Server does not allow ORDER BY in a derived
			// table without TOP.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				statement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The inner statement becomes a derived table aliased with the table's name, so
				// the outer select can reuse the same qualified column list. For StartRowIndex 20
				// and MaximumRows 10, the outer filter is RowNum BETWEEN 21 AND 30, so
				// StartRowIndex works as a zero-based offset.
				statement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				statement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
					"CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}
			return statement.ToString();
		}

		/// <summary>
		/// Gets the columns to select.
		/// </summary>
		protected string GetColumnsToSelect(ServiceContractCustomNumberConfigLoadSpan loadSpan)
		{
			// ID always comes first, so every generated select returns the identifier even when no
			// other column is loaded.
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("{0}.{1}", "CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER", "ID");

			// A column is added only when it is marked to load and is not dirty, matching
			// LoadFromReader's condition. Each name is table-qualified and bracketed.
			if (loadSpan.Enable.Load && loadSpan.Enable.State != LoadSpanState.Dirty)
			{
				sb.AppendFormat(", {0}.[{1}]", "CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER", "ENABLE");
			}
			if (loadSpan.AutoGenerate.Load && loadSpan.AutoGenerate.State != LoadSpanState.Dirty)
			{
				sb.AppendFormat(", {0}.[{1}]", "CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER", "AUTO_GENERATE");
			}
			if (loadSpan.RequireOnSave.Load && loadSpan.RequireOnSave.State != LoadSpanState.Dirty)
			{
				sb.AppendFormat(", {0}.[{1}]", "CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER", "REQUIRE_ON_SAVE");
			}
			if (loadSpan.ReadOnlyOnceSaved.Load && loadSpan.ReadOnlyOnceSaved.State != LoadSpanState.Dirty)
			{
				sb.AppendFormat(", {0}.[{1}]", "CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER", "READ_ONLY_ONCE_SAVED");
			}
			if (loadSpan.CustomPrefix.Load && loadSpan.CustomPrefix.State != LoadSpanState.Dirty)
			{
				sb.AppendFormat(", {0}.[{1}]", "CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER", "CUSTOM_PREFIX");
			}
			if (loadSpan.CustomSuffix.Load && loadSpan.CustomSuffix.State != LoadSpanState.Dirty)
			{
				sb.AppendFormat(", {0}.[{1}]", "CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER", "CUSTOM_SUFFIX");
			}
			if (loadSpan.PrefixSeparator.Load && loadSpan.PrefixSeparator.State != LoadSpanState.Dirty)
			{
				sb.AppendFormat(", {0}.[{1}]", "CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER", "PREFIX_SEPARATOR");
			}
			if (loadSpan.SuffixSeparator.Load && loadSpan.SuffixSeparator.State != LoadSpanState.Dirty)
			{
				sb.AppendFormat(", {0}.[{1}]", "CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER", "SUFFIX_SEPARATOR");
			}
			if (loadSpan.SequenceStart.Load && loadSpan.SequenceStart.State != LoadSpanState.Dirty)
			{
				sb.AppendFormat(", {0}.[{1}]", "CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER", "SEQ_START");
			}
			if (loadSpan.SequenceEnd.Load && loadSpan.SequenceEnd.State != LoadSpanState.Dirty)
			{
				sb.AppendFormat(", {0}.[{1}]", "CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER", "SEQ_END");
			}
			if (loadSpan.LastSequenceDate.Load && loadSpan.LastSequenceDate.State != LoadSpanState.Dirty)
			{
				sb.AppendFormat(", {0}.[{1}]", "CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER", "LAST_SEQ_DATE");
			}
			if (loadSpan.LastSequenceNumber.Load && loadSpan.LastSequenceNumber.State != LoadSpanState.Dirty)
			{
				sb.AppendFormat(", {0}.[{1}]", "CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER", "LAST_SEQ_NUMBER");
			}
			if (loadSpan.RestartSequence.Load && loadSpan.RestartSequence.State != LoadSpanState.Dirty)
			{
				sb.AppendFormat(", {0}.[{1}]", "CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER", "RESTART_SEQUENCE");
			}
			if (loadSpan.CustomLabel.Load && loadSpan.CustomLabel.State != LoadSpanState.Dirty)
			{
				sb.AppendFormat(", {0}.[{1}]", "CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER", "CUSTOM_NUMBER_LABEL");
			}
			if (loadSpan.PrefixType.Load && loadSpan.PrefixType.State != LoadSpanState.Dirty)
			{
				sb.AppendFormat(", {0}.[{1}]", "CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER", "PREFIX_TYPE");
			}
			if (loadSpan.SuffixType.Load && loadSpan.SuffixType.State != LoadSpanState.Dirty)
			{
				sb.AppendFormat(", {0}.[{1}]", "CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER", "SUFFIX_TYPE");
			}
			return sb.ToString();
		}
		#endregion

		#region ColumnInfo
		/// <summary>
		/// Maps the entity's property names to column names and to typed ColumnInfo definitions
		/// used when parameters are bound.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public const string Table = "CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER";

			public const string Identifier = "ID";
			public const string Enable = "ENABLE";
			public const string AutoGenerate = "AUTO_GENERATE";
			public const string RequireOnSave = "REQUIRE_ON_SAVE";
			public const string ReadOnlyOnceSaved = "READ_ONLY_ONCE_SAVED";
			public const string CustomPrefix = "CUSTOM_PREFIX";
			public const string CustomSuffix = "CUSTOM_SUFFIX";
			public const string PrefixSeparator = "PREFIX_SEPARATOR";
			public const string SuffixSeparator = "SUFFIX_SEPARATOR";
			public const string SequenceStart = "SEQ_START";
			public const string SequenceEnd = "SEQ_END";
			public const string LastSequenceDate = "LAST_SEQ_DATE";
			public const string LastSequenceNumber = "LAST_SEQ_NUMBER";
			public const string RestartSequence = "RESTART_SEQUENCE";
			public const string CustomLabel = "CUSTOM_NUMBER_LABEL";
			public const string PrefixType = "PREFIX_TYPE";
			public const string SuffixType = "SUFFIX_TYPE";

			/// <summary>
			/// Each ColumnInfo pairs a column with the ParameterType that AddParameter uses. The
			/// AnsiString columns also take a size argument: 7 for prefix and suffix, 1 for the
			/// separators and 15 for the label.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			public static readonly ColumnInfo EnableColumn = new ColumnInfo("ENABLE", ParameterType.Boolean);
			public static readonly ColumnInfo AutoGenerateColumn = new ColumnInfo("AUTO_GENERATE", ParameterType.Boolean);
			public static readonly ColumnInfo RequireOnSaveColumn = new ColumnInfo("REQUIRE_ON_SAVE", ParameterType.Boolean);
			public static readonly ColumnInfo ReadOnlyOnceSavedColumn = new ColumnInfo("READ_ONLY_ONCE_SAVED", ParameterType.Boolean);
			public static readonly ColumnInfo CustomPrefixColumn = new ColumnInfo("CUSTOM_PREFIX", ParameterType.AnsiString, 7);
			public static readonly ColumnInfo CustomSuffixColumn = new ColumnInfo("CUSTOM_SUFFIX", ParameterType.AnsiString, 7);
			public static readonly ColumnInfo PrefixSeparatorColumn = new ColumnInfo("PREFIX_SEPARATOR", ParameterType.AnsiString, 1);
			public static readonly ColumnInfo SuffixSeparatorColumn = new ColumnInfo("SUFFIX_SEPARATOR", ParameterType.AnsiString, 1);
			public static readonly ColumnInfo SequenceStartColumn = new ColumnInfo("SEQ_START", ParameterType.Int32);
			public static readonly ColumnInfo SequenceEndColumn = new ColumnInfo("SEQ_END", ParameterType.Int32);
			public static readonly ColumnInfo LastSequenceDateColumn = new ColumnInfo("LAST_SEQ_DATE", ParameterType.DateTime);
			public static readonly ColumnInfo LastSequenceNumberColumn = new ColumnInfo("LAST_SEQ_NUMBER", ParameterType.Int32);
			public static readonly ColumnInfo RestartSequenceColumn = new ColumnInfo("RESTART_SEQUENCE", ParameterType.Boolean);
			public static readonly ColumnInfo CustomLabelColumn = new ColumnInfo("CUSTOM_NUMBER_LABEL", ParameterType.AnsiString, 15);
			public static readonly ColumnInfo PrefixTypeColumn = new ColumnInfo("PREFIX_TYPE", ParameterType.Int32);
			public static readonly ColumnInfo SuffixTypeColumn = new ColumnInfo("SUFFIX_TYPE", ParameterType.Int32);

			/// <summary>
			/// Replaces a property name at the start of a sort or filter fragment with its
			/// qualified column, matching either the exact name or the name followed by a space.
			/// For example, "SequenceStart DESC" with no alias becomes
			/// "CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER.SEQ_START DESC".
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					// A null or empty alias falls back to the table name.
					tableAlias = Table;
				}
				string tableAliasWithDot = tableAlias + ".";
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					// string.Replace changes every occurrence of the name in the value, not only
					// the leading one.
					return valueContainingPropertyName.Replace("Identifier", tableAliasWithDot + Identifier);
				}
				else if (valueContainingPropertyName.Equals("Enable") || valueContainingPropertyName.StartsWith("Enable "))
				{
					return valueContainingPropertyName.Replace("Enable", tableAliasWithDot + Enable);
				}
				else if (valueContainingPropertyName.Equals("AutoGenerate") || valueContainingPropertyName.StartsWith("AutoGenerate "))
				{
					return valueContainingPropertyName.Replace("AutoGenerate", tableAliasWithDot + AutoGenerate);
				}
				else if (valueContainingPropertyName.Equals("RequireOnSave") || valueContainingPropertyName.StartsWith("RequireOnSave "))
				{
					return valueContainingPropertyName.Replace("RequireOnSave", tableAliasWithDot + RequireOnSave);
				}
				else if (valueContainingPropertyName.Equals("ReadOnlyOnceSaved") || valueContainingPropertyName.StartsWith("ReadOnlyOnceSaved "))
				{
					return valueContainingPropertyName.Replace("ReadOnlyOnceSaved", tableAliasWithDot + ReadOnlyOnceSaved);
				}
				else if (valueContainingPropertyName.Equals("CustomPrefix") || valueContainingPropertyName.StartsWith("CustomPrefix "))
				{
					return valueContainingPropertyName.Replace("CustomPrefix", tableAliasWithDot + CustomPrefix);
				}
				else if (valueContainingPropertyName.Equals("CustomSuffix") || valueContainingPropertyName.StartsWith("CustomSuffix "))
				{
					return valueContainingPropertyName.Replace("CustomSuffix", tableAliasWithDot + CustomSuffix);
				}
				else if (valueContainingPropertyName.Equals("PrefixSeparator") || valueContainingPropertyName.StartsWith("PrefixSeparator "))
				{
					return valueContainingPropertyName.Replace("PrefixSeparator", tableAliasWithDot + PrefixSeparator);
				}
				else if (valueContainingPropertyName.Equals("SuffixSeparator") || valueContainingPropertyName.StartsWith("SuffixSeparator "))
				{
					return valueContainingPropertyName.Replace("SuffixSeparator", tableAliasWithDot + SuffixSeparator);
				}
				else if (valueContainingPropertyName.Equals("SequenceStart") || valueContainingPropertyName.StartsWith("SequenceStart "))
				{
					return valueContainingPropertyName.Replace("SequenceStart", tableAliasWithDot + SequenceStart);
				}
				else if (valueContainingPropertyName.Equals("SequenceEnd") || valueContainingPropertyName.StartsWith("SequenceEnd "))
				{
					return valueContainingPropertyName.Replace("SequenceEnd", tableAliasWithDot + SequenceEnd);
				}
				else if (valueContainingPropertyName.Equals("LastSequenceDate") || valueContainingPropertyName.StartsWith("LastSequenceDate "))
				{
					return valueContainingPropertyName.Replace("LastSequenceDate", tableAliasWithDot + LastSequenceDate);
				}
				else if (valueContainingPropertyName.Equals("LastSequenceNumber") || valueContainingPropertyName.StartsWith("LastSequenceNumber "))
				{
					return valueContainingPropertyName.Replace("LastSequenceNumber", tableAliasWithDot + LastSequenceNumber);
				}
				else if (valueContainingPropertyName.Equals("RestartSequence") || valueContainingPropertyName.StartsWith("RestartSequence "))
				{
					return valueContainingPropertyName.Replace("RestartSequence", tableAliasWithDot + RestartSequence);
				}
				else if (valueContainingPropertyName.Equals("CustomLabel") || valueContainingPropertyName.StartsWith("CustomLabel "))
				{
					return valueContainingPropertyName.Replace("CustomLabel", tableAliasWithDot + CustomLabel);
				}
				else if (valueContainingPropertyName.Equals("PrefixType") || valueContainingPropertyName.StartsWith("PrefixType "))
				{
					return valueContainingPropertyName.Replace("PrefixType", tableAliasWithDot + PrefixType);
				}
				else if (valueContainingPropertyName.Equals("SuffixType") || valueContainingPropertyName.StartsWith("SuffixType "))
				{
					return valueContainingPropertyName.Replace("SuffixType", tableAliasWithDot + SuffixType);
				}
				else
				{
					// Any value that does not begin with a known property name, including one with
					// different casing, is rejected.
					throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
				}
			}
		}
		#endregion
	}
}

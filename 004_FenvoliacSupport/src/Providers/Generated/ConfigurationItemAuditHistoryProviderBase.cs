/*
 * Reads and writes rows of the CONFIGURATION_ITEM_AUDIT_HISTORY table for
 * ConfigurationItemAuditHistory entities by building SQL text at run time and running it through
 * DataAccessService. A load span decides which columns take part: inserts and updates send only
 * columns whose span state is Dirty, and selects fetch only columns marked to load and not Dirty,
 * so unsaved in-memory values are not overwritten by a reload. Values travel as named parameters
 * that accumulate on DataAccessService between AddParameter and Execute, and each method clears
 * them in a finally block. Insert, Update and the load and count paths retry once on SQL Server
 * error 1205 and rethrow every other SqlException. DataDefinitionsBase maps property-name
 * expressions to column references and join clauses for sorting and filtering, including paths
 * into the owner and configuration item tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities.Collections;



using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Provides the ability to get, insert, update and delete <see cref="ConfigurationItemAuditHistory"/> entities.
	/// </summary>
	internal abstract class ConfigurationItemAuditHistoryProviderBase : ProviderBase
	{
		#region Methods

		#region Get Methods

		/// <summary>
		/// Gets an <see cref="ConfigurationItemAuditHistory"/> from the persistence layer.
		/// </summary>
		/// <param name="identifier">The <see cref="int"/> that uniquely identifies the entity in the persistence layer.</param>
		/// <param name="loadSpan">What to load.</param>
		/// <returns>A <see cref="ConfigurationItemAuditHistory"/>.</returns>
		internal virtual ConfigurationItemAuditHistory Get(int identifier, ConfigurationItemAuditHistoryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The new entity carries only the identifier and span. Load fills it from the row
			// whose ID matches and throws EntryNotFoundException when there is none, so Get never
			// returns null.
			ConfigurationItemAuditHistory configurationItemAuditHistory = new ConfigurationItemAuditHistory(identifier, loadSpan);

			return Load(configurationItemAuditHistory);
		}

		#endregion Get Methods

		#region Load Methods

		/// <summary>
		/// Populates the values of an <see cref="ConfigurationItemAuditHistory"/> entity from persistence.
		/// </summary>
		/// <param name="configurationItemAuditHistory">The <see cref="ConfigurationItemAuditHistory"/> to load.</param>
		internal virtual void Fill(ConfigurationItemAuditHistoryBase configurationItemAuditHistory)
		{
			// The return value is dropped because Load fills the passed entity in place. The
			// entity must be a ConfigurationItemAuditHistory at run time, because the load path
			// casts it to that type.
			Load(configurationItemAuditHistory);
		}

		#endregion Load Methods

		#region Insert Methods

		/// <summary>
		/// Inserts an <see cref="ConfigurationItemAuditHistory"/> in the persistence layer.
		/// </summary>
		/// <param name="configurationItemAuditHistory">The <see cref="ConfigurationItemAuditHistory"/> to insert.</param>
		internal virtual void Insert(ConfigurationItemAuditHistory configurationItemAuditHistory)
		{
			// Public entry point that allows one retry on deadlock; the private overload passes
			// false on its retry so it cannot loop.
			Insert(configurationItemAuditHistory, true);
		}

		private void Insert(ConfigurationItemAuditHistory configurationItemAuditHistory, bool reTryOnSqlException)
		{
			ValidateEntity(configurationItemAuditHistory, "configurationItemAuditHistory", false);
			ValidateLoadSpan(configurationItemAuditHistory.LoadSpan, "configurationItemAuditHistory.LoadSpan");

			// Stays 0 until the @identifier output parameter is read back after a successful
			// Execute.
			int identifier = 0;

			try
			{
				StringBuilder insert = new StringBuilder("INSERT INTO CONFIGURATION_ITEM_AUDIT_HISTORY");

				// Only columns whose span state is Dirty are listed. When the span is not dirty,
				// the statement becomes INSERT INTO CONFIGURATION_ITEM_AUDIT_HISTORY DEFAULT
				// VALUES, so the row takes the column defaults. The column list and the VALUES
				// list are built in the same order, and each item is followed by a comma.
				if (configurationItemAuditHistory.LoadSpan.IsDirty)
				{
					insert.Append(" (");

					StringBuilder values = new StringBuilder(" VALUES (");

					if (configurationItemAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue counts as no date and is stored as NULL.
						// LoadFromReader maps NULL back to MinValue, so the value survives a round
						// trip.
						if (configurationItemAuditHistory.CreatedDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, configurationItemAuditHistory.CreatedDate);
						}

						insert.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
						values.Append("@CreatedDate,");
					}

					if (configurationItemAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
					{
						if (configurationItemAuditHistory.Entry == null)
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, configurationItemAuditHistory.Entry);
						}

						insert.AppendFormat("[{0}],", DataDefinitionsBase.Entry);
						values.Append("@Entry,");
					}

					if (configurationItemAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
					{
						// A missing owner or one with IsNew set has no stored key to point at, so
						// the foreign key column is written as NULL.
						if (configurationItemAuditHistory.Owner == null || configurationItemAuditHistory.Owner.IsNew)
						{
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, configurationItemAuditHistory.Owner.Identifier);
						}

						insert.AppendFormat("[{0}],", DataDefinitionsBase.OwnerIdentifier);
						values.Append("@OwnerIdentifier,");
					}

					if (configurationItemAuditHistory.LoadSpan.ConfigurationItem.State == LoadSpanState.Dirty)
					{
						// Same rule as Owner: a missing or new configuration item is written as a
						// NULL key.
						if (configurationItemAuditHistory.ConfigurationItem == null || configurationItemAuditHistory.ConfigurationItem.IsNew)
						{
							DataAccessService.AddParameter("@ConfigurationItemIdentifier", DataDefinitionsBase.ConfigurationItemIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ConfigurationItemIdentifier", DataDefinitionsBase.ConfigurationItemIdentifierColumn, configurationItemAuditHistory.ConfigurationItem.Identifier);
						}

						insert.AppendFormat("[{0}],", DataDefinitionsBase.ConfigurationItemIdentifier);
						values.Append("@ConfigurationItemIdentifier,");
					}

					// Drops the comma after the last column name. With only Entry dirty, the text
					// so far reads INSERT INTO CONFIGURATION_ITEM_AUDIT_HISTORY ([ENTRY] once the
					// comma is removed.
					insert.Remove(insert.Length - 1, 1);

					values.Remove(values.Length -1, 1);
					values.Append(")");

					insert.Append(")");

					// Continuing the example, this produces INSERT INTO
					// CONFIGURATION_ITEM_AUDIT_HISTORY ([ENTRY]) VALUES (@Entry).
					insert.Append(values.ToString());
				}
				else
				{
					insert.Append(" DEFAULT VALUES");
				}

				//Adding the IdentifierParameter should be the last parameter added.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// The INSERT and the SET run as one batch, so SCOPE_IDENTITY returns the identity
				// this INSERT generated. The value comes back through the @identifier output
				// parameter added just above.
				insert.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, insert.ToString());

				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlEx)
			{
				// A retry happens only on error 1205, SQL Server's deadlock-victim error, and only
				// on the first attempt. The nested call passes false, so a second failure
				// propagates.
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Error);

					// Clears the parameters of the failed attempt so the retry can add the same
					// parameter names again.
					DataAccessService.ClearParameters();
					Insert(configurationItemAuditHistory, false);
					// Returning here skips SetIdentifier below, where identifier is still 0. The
					// nested Insert has already set the identifier if it succeeded.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on every exit, including after a retry, so no parameter from this statement
				// is left behind for the next command sent through DataAccessService.
				DataAccessService.ClearParameters();
			}

			// Reached only when Execute succeeded on this attempt; the entity receives the new
			// database-generated ID.
			configurationItemAuditHistory.SetIdentifier(identifier);
		}

		#endregion Insert Methods

		#region Update Methods

		/// <summary>
		/// Updates an <see cref="ConfigurationItemAuditHistory"/> in the persistence layer.
		/// </summary>
		/// <param name="configurationItemAuditHistory">The <see cref="ConfigurationItemAuditHistory"/> to update.</param>
		internal virtual void Update(ConfigurationItemAuditHistory configurationItemAuditHistory)
		{
			// Public entry point that allows one retry on deadlock.
			Update(configurationItemAuditHistory, true);
		}

		private void Update(ConfigurationItemAuditHistory configurationItemAuditHistory, bool reTryOnSqlException)
		{
			ValidateEntity(configurationItemAuditHistory, "configurationItemAuditHistory");
			ValidateLoadSpan(configurationItemAuditHistory.LoadSpan, "configurationItemAuditHistory.LoadSpan");

			// When the span reports no dirty base columns there is nothing to write, so no SQL is
			// built and no parameters are added.
			if (!configurationItemAuditHistory.LoadSpan.IsBaseDirty)
			{
				return;
			}

			StringBuilder update = new StringBuilder("UPDATE CONFIGURATION_ITEM_AUDIT_HISTORY SET ");

			try
			{
				// Each dirty column adds "[COLUMN] = @Param," plus its parameter. For example,
				// dirty CreatedDate and Entry end up as UPDATE CONFIGURATION_ITEM_AUDIT_HISTORY
				// SET [DT_CREATED] = @CreatedDate,[ENTRY] = @Entry WHERE ID = @identifier once the
				// trailing comma is removed.
				if (configurationItemAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					if (configurationItemAuditHistory.CreatedDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, configurationItemAuditHistory.CreatedDate);
					}
					update.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
				}

				if (configurationItemAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, configurationItemAuditHistory.Entry);
					update.AppendFormat("[{0}]{1}", DataDefinitionsBase.Entry, " = @Entry,");
				}

				if (configurationItemAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
				{
					// An owner not yet saved has no row to reference, so the key is written as
					// NULL.
					if (configurationItemAuditHistory.Owner.IsNew)
					{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, configurationItemAuditHistory.Owner.Identifier);
					}

					update.AppendFormat("[{0}]{1}", DataDefinitionsBase.OwnerIdentifier, " = @OwnerIdentifier,");
				}

				if (configurationItemAuditHistory.LoadSpan.ConfigurationItem.State == LoadSpanState.Dirty)
				{
					// Same as Owner: a new configuration item is written as a NULL key.
					if (configurationItemAuditHistory.ConfigurationItem.IsNew)
					{
						DataAccessService.AddParameter("@ConfigurationItemIdentifier", DataDefinitionsBase.ConfigurationItemIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ConfigurationItemIdentifier", DataDefinitionsBase.ConfigurationItemIdentifierColumn, configurationItemAuditHistory.ConfigurationItem.Identifier);
					}

					update.AppendFormat("[{0}]{1}", DataDefinitionsBase.ConfigurationItemIdentifier, " = @ConfigurationItemIdentifier,");
				}

				// Removes the comma after the last SET item before the WHERE clause is appended.
				update.Remove(update.Length - 1, 1);
				update.Append(" WHERE ");

				update.Append("ID = @identifier");

				//Adding the IdentifierParameter should be the last parameter added.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemAuditHistory.Identifier);

				DataAccessService.Execute(CommandType.Text, update.ToString());
			}
			catch (SqlException sqlEx)
			{
				// Same single retry on 1205 as Insert. No early return is needed because only the
				// finally block follows.
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Error);

					DataAccessService.ClearParameters();
					Update(configurationItemAuditHistory, false);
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

		#endregion Update Methods

		#region Query Methods

		#region Load Methods

		/// <summary>
		/// Loads an <see cref="ConfigurationItemAuditHistory"/> from persistence.
		/// </summary>
		/// <param name="configurationItemAuditHistory">The <see cref="ConfigurationItemAuditHistory"/> to load.</param>
		/// <returns>An <see cref="ConfigurationItemAuditHistory"/>.</returns>
		protected ConfigurationItemAuditHistory Load(ConfigurationItemAuditHistoryBase configurationItemAuditHistory)
		{
			ValidateEntity(configurationItemAuditHistory, "configurationItemAuditHistory");

			EntityQuery query = new EntityQuery();
			// Restricts the select to the primary key. The condition compares
			// CONFIGURATION_ITEM_AUDIT_HISTORY.ID with the @identifier parameter added below.
			query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				// The parameter must exist before Load runs the reader. It is cleared only in the
				// finally below, so a deadlock retry inside Load still finds it.
				DataAccessService.AddParameter("@identifier", ConfigurationItemAuditHistoryProviderBase.DataDefinitionsBase.IdentifierColumn, configurationItemAuditHistory.Identifier);
				return Load(configurationItemAuditHistory, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads an <see cref="ConfigurationItemAuditHistory"/> from persistence.
		/// </summary>
		/// <param name="configurationItemAuditHistory">The <see cref="ConfigurationItemAuditHistory"/> to load.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/>.</param>
		/// <returns>An <see cref="ConfigurationItemAuditHistory"/>.</returns>
		protected ConfigurationItemAuditHistory Load(ConfigurationItemAuditHistoryBase configurationItemAuditHistory, EntityQuery entityQuery)
		{
			// Enables the single deadlock retry for the entity-based load.
			return Load(configurationItemAuditHistory, entityQuery, true);
		}

		private ConfigurationItemAuditHistory Load(ConfigurationItemAuditHistoryBase configurationItemAuditHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(configurationItemAuditHistory, "configurationItemAuditHistory");

			IDataReader reader = null;
			
			try
			{
				// Only the first row is used; any further rows that match the query are ignored.
				reader = GetReader(configurationItemAuditHistory.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The cast requires the passed entity to be a ConfigurationItemAuditHistory at
					// run time; otherwise an InvalidCastException is thrown.
					return LoadFromReader((ConfigurationItemAuditHistory)configurationItemAuditHistory, reader);
				}

				// On this path, finding no row is an error, unlike the span-based Load, which
				// returns null. The identifier is attached to the exception's
				// AdditionalInformation.
				EntryNotFoundException notFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				notFoundException.AdditionalInformation.Add("Identifier", configurationItemAuditHistory.Identifier.ToString());

				throw notFoundException;
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Error);

					// The reader is closed before the retry opens a new one. The finally block
					// still runs when the nested call returns.
					if (reader != null)
					{
						reader.Close();
					}

					return Load(configurationItemAuditHistory, entityQuery, false);
				}

				// Any other SqlException, or a second 1205, propagates to the caller.
				throw;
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
		/// Loads an <see cref="ConfigurationItemAuditHistory"/> from persistence.
		/// </summary>
		/// <returns>An <see cref="ConfigurationItemAuditHistory"/>.</returns>
		protected ConfigurationItemAuditHistory Load(ConfigurationItemAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		private ConfigurationItemAuditHistory Load(ConfigurationItemAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);

				// The first row becomes a new entity keyed by its ID column, which reads as 0 when
				// NULL. With no matching row the result is null rather than an exception.
				if (reader != null && reader.Read())
				{
					int localIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0);

					return LoadFromReader(new ConfigurationItemAuditHistory(localIdentifier, loadSpan), reader);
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
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Error);

					if (reader != null)
					{
						reader.Close();
					}

					// Retries once with a new reader; the flag is false, so a second deadlock
					// propagates.
					return Load(loadSpan, entityQuery, false);
				}

				throw;
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		#endregion Load Methods

		#region LoadCollection Methods

		/// <summary>
		/// Returns a collection of <see cref="ConfigurationItemAuditHistory"/> from persistence.
		/// </summary>
		/// <param name="loadSpan">What to load.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/>.</param>
		/// <returns>A <see cref="ConfigurationItemAuditHistoryCollection"/>.</returns>
		protected virtual ConfigurationItemAuditHistoryCollection LoadCollection(ConfigurationItemAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null query falls back to a timeout of 30; otherwise the query's own SqlTimeout is
			// passed on.
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		/// <summary>
		/// Returns a collection of <see cref="ConfigurationItemAuditHistory"/> from persistence.
		/// </summary>
		/// <param name="loadSpan">What to load.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/>.</param>
		/// <param name="commandTimeout">The Sql command timeout</param>
		/// <returns>A <see cref="ConfigurationItemAuditHistoryCollection"/>.</returns>
		protected virtual ConfigurationItemAuditHistoryCollection LoadCollection(ConfigurationItemAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		private ConfigurationItemAuditHistoryCollection LoadCollection(ConfigurationItemAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			ConfigurationItemAuditHistoryCollection collection = new ConfigurationItemAuditHistoryCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				// An empty result returns an empty collection, never null.
				if (reader != null && reader.Read())
				{
					collection.IsLoading = true;

					ConfigurationItemAuditHistory configurationItemAuditHistory = null;

					do
					{
						// Each row becomes a new entity keyed by its ID column (0 when NULL) and
						// built with the same loadSpan argument, so every item loads the same
						// columns.
						int localIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0);

						configurationItemAuditHistory = new ConfigurationItemAuditHistory(localIdentifier, loadSpan);
						collection.Add(LoadFromReader(configurationItemAuditHistory, reader));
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
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Error);

					if (reader != null)
					{
						reader.Close();
					}

					// Retries once with the same span, query and timeout.
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}

				throw;
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		#endregion LoadCollection Methods

		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			// Uses the same timeout fallback as LoadCollection: the query's SqlTimeout, or 30 when
			// the query is null.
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

			// Counts IDs over the same joins and where clause a select would use. Sort and paging
			// settings are not applied, so the count covers all matching rows. With a null query,
			// every row in the table is counted.
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Error);

					// The SQL is rebuilt and run once more; a second 1205 propagates.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		protected IDataReader GetReader(ConfigurationItemAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Always uses a timeout of 30 and does not read entityQuery.SqlTimeout; only the
			// three-argument overload takes a custom value.
			return GetReader(loadSpan, entityQuery, 30);
		}

		protected IDataReader GetReader(ConfigurationItemAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			string selectStatement = GetSelectStatement(loadSpan, entityQuery);
			// The reader comes back through the out argument still open; every caller in this
			// class closes it in a finally block.
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
			
			return reader;
		}

		#endregion Query Methods

		#region Utility Methods

		protected ConfigurationItemAuditHistory LoadFromReader(ConfigurationItemAuditHistory configurationItemAuditHistory, IDataReader reader)
		{
			ValidateEntity(configurationItemAuditHistory, "configurationItemAuditHistory");

			// When the span asks for no properties, the entity is returned unchanged.
			if (configurationItemAuditHistory.LoadSpan.LoadProperties)
			{
				//We are about to set lots of values using property setters, but we don't want this data to be marked as dirty so wrap the
				//setters in SetLoading(true) and SetLoading(false).
				configurationItemAuditHistory.SetLoadingStatus(true);

				#region CreatedDate

				// Dirty properties are skipped so unsaved changes survive a reload.
				// GetColumnsToSelect leaves the same columns out of the SELECT, so the two
				// conditions must stay in step.
				if (configurationItemAuditHistory.LoadSpan.CreatedDate.Load && 
					configurationItemAuditHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{
					// A NULL column reads as DateTime.MinValue, the same value Insert and Update
					// write as NULL.
					configurationItemAuditHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedDate, DateTime.MinValue);
				}

				#endregion CreatedDate

				#region Entry

				if (configurationItemAuditHistory.LoadSpan.Entry.Load && 
					configurationItemAuditHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
				{
					// A NULL ENTRY column becomes string.Empty, not null.
					configurationItemAuditHistory.Entry = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Entry, string.Empty);
				}

				#endregion Entry

				// Holds the foreign key read for Owner and is then reused for ConfigurationItem.
				int localIdentifier = 0;

				#region Owner

				if (configurationItemAuditHistory.LoadSpan.Owner.Load && 
					configurationItemAuditHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)
				{
					localIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OwnerIdentifier, 0);

					// A positive key keeps the current Owner object when it already has that
					// identifier; otherwise a new SupportRepresentative with that key replaces it.
					// For example, with a current owner of 7, an ID_OWNER of 7 keeps it and 9
					// replaces it. NULL reads as 0 and gives a SupportRepresentative built without
					// an identifier.
					if (localIdentifier > 0)
					{
						if (localIdentifier != configurationItemAuditHistory.Owner.Identifier)
						{
							configurationItemAuditHistory.Owner = new SupportRepresentative(localIdentifier);
						}
					}
					else
					{
						configurationItemAuditHistory.Owner = new SupportRepresentative();
					}
				}

				#endregion Owner

				#region ConfigurationItem

				if (configurationItemAuditHistory.LoadSpan.ConfigurationItem.Load && 
					configurationItemAuditHistory.LoadSpan.ConfigurationItem.State != LoadSpanState.Dirty)
				{
					localIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ConfigurationItemIdentifier, 0);

					// Same matching rule as Owner: an equal key keeps the current
					// ConfigurationItem, a different positive key replaces it, and 0 or NULL gives
					// one built without an identifier.
					if (localIdentifier > 0)
					{
						if (localIdentifier != configurationItemAuditHistory.ConfigurationItem.Identifier)
						{
							configurationItemAuditHistory.ConfigurationItem = new ConfigurationItem(localIdentifier);
						}
					}
					else
					{
						configurationItemAuditHistory.ConfigurationItem = new ConfigurationItem();
					}
				}

				#endregion ConfigurationItem

				// Turns loading mode off once every setter has run, so later property changes are
				// tracked as dirty again.
				configurationItemAuditHistory.SetLoadingStatus(false);
			}

			return configurationItemAuditHistory;
		}
		
		protected string GetSelectStatement(ConfigurationItemAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			StringBuilder select = new StringBuilder("SELECT ");

			string columnsToSelect = GetColumnsToSelect(loadSpan);
			select.Append(columnsToSelect);

			// Paging adds a ROW_NUMBER column ordered by the resolved sort expression, or by the
			// table's ID column when no sort is given.
			if (entityQuery != null && entityQuery.EnablePaging == true)
			{
				select.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					select.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					select.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}

				select.Append(") as RowNum");
			}

			select.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				select.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				select.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			
			// A plain ORDER BY is added only when paging is off; with paging, order comes from
			// ROW_NUMBER and the outer ORDER BY RowNum.
			if (entityQuery != null &&
				!string.IsNullOrEmpty(entityQuery.SortExpression) &&
				!entityQuery.EnablePaging)
			{
				select.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging == true)
			{
				// Wraps the statement in an outer select whose derived table is aliased with the
				// table name, so the column list (CONFIGURATION_ITEM_AUDIT_HISTORY.ID and so on)
				// still resolves. StartRowIndex is zero-based: StartRowIndex 20 and MaximumRows 10
				// give RowNum BETWEEN 21 AND 30.
				select.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				select.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(),(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return select.ToString();
		}

		protected string GetColumnsToSelect(ConfigurationItemAuditHistoryLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();
			// ID is always selected first because the span-based Load and LoadCollection read it
			// to key each entity. The other columns are added only when marked to load and not
			// dirty. For example, a span loading only Entry yields
			// CONFIGURATION_ITEM_AUDIT_HISTORY.ID, CONFIGURATION_ITEM_AUDIT_HISTORY.[ENTRY].
			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
			}

			if (loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Entry);
			}

			if (loadSpan.Owner.Load && loadSpan.Owner.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OwnerIdentifier);
			}

			if (loadSpan.ConfigurationItem.Load && loadSpan.ConfigurationItem.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ConfigurationItemIdentifier);
			}
			
			return columnsToSelect.ToString();
		}
		
		#endregion Utility Methods

		#region DataDefinitions Class

		/// <summary>
		/// Holds the database table and column definitions.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// <see cref="ColumnInfo"/> for the ID column.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(DataDefinitionsBase.Identifier, ParameterType.Int32);

			/// <summary>
			/// <see cref="ColumnInfo"/> for the DT_CREATED column.
			/// </summary>
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo(DataDefinitionsBase.CreatedDate, ParameterType.DateTime, 8);

			/// <summary>
			/// <see cref="ColumnInfo"/> for the ENTRY column.
			/// </summary>
			public static readonly ColumnInfo EntryColumn = new ColumnInfo(DataDefinitionsBase.Entry, ParameterType.String);

			/// <summary>
			/// <see cref="ColumnInfo"/> for the ID_OWNER column.
			/// </summary>
			public static readonly ColumnInfo OwnerIdentifierColumn = new ColumnInfo(DataDefinitionsBase.OwnerIdentifier, ParameterType.Int32);

			/// <summary>
			/// <see cref="ColumnInfo"/> for the ID_CONFIGURATION_ITEM column.
			/// </summary>
			public static readonly ColumnInfo ConfigurationItemIdentifierColumn = new ColumnInfo(DataDefinitionsBase.ConfigurationItemIdentifier, ParameterType.Int32);

			/// <summary>
			/// The database Table.
			/// </summary>
			public const string Table = "CONFIGURATION_ITEM_AUDIT_HISTORY";

			/// <summary>
			/// The database ID column name.
			/// </summary>
			public const string Identifier = "ID";

			/// <summary>
			/// The database DT_CREATED column name.
			/// </summary>
			public const string CreatedDate = "DT_CREATED";

			/// <summary>
			/// The database ENTRY column name.
			/// </summary>
			public const string Entry = "ENTRY";

			/// <summary>
			/// The database ID_OWNER column name.
			/// </summary>
			public const string OwnerIdentifier = "ID_OWNER";

			/// <summary>
			/// The database ID_CONFIGURATION_ITEM column name.
			/// </summary>
			public const string ConfigurationItemIdentifier = "ID_CONFIGURATION_ITEM";

			/// <summary>
			/// Turns a property-name expression from a sort or where clause into column SQL. A null
			/// or empty alias stands for the table's own name. Paths starting with Owner. or
			/// ConfigurationItem. lose that prefix and are resolved by the related provider against
			/// the alias REPS__ID_OWNER or CONFIGURATION_ITEMS__ID_CONFIGURATION_ITEM, the same
			/// aliases AddJoinsForPropertyName gives its joins.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string tableAliasDot = tableAlias + ".";

				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", OwnerIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("ConfigurationItem."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ConfigurationItem.", string.Empty);
					return ConfigurationItemProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CONFIGURATION_ITEMS", ConfigurationItemIdentifier));
				}

				// A bare name, or one followed by a space such as a sort direction, is rewritten
				// with the alias: with the default alias, Identifier DESC becomes
				// CONFIGURATION_ITEM_AUDIT_HISTORY.ID DESC.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", tableAliasDot + Identifier);
				}
				if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", tableAliasDot + CreatedDate);
				}
				if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
				{
					return valueContainingPropertyName.Replace("Entry", tableAliasDot + Entry);
				}
				// Any other name is rejected, including Owner or ConfigurationItem without a
				// member after the dot.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Adds the join clauses a property path needs to the shared joins list. A related
			/// table is joined only when no existing join string already contains its alias. The
			/// rest of the path then goes to the related provider with the join alias as its table
			/// alias, so deeper paths chain from it. A name with neither prefix adds nothing.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				#region Owner

				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "REPS", OwnerIdentifier);

					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						// For example, Owner.X with innerJoin false and the default alias adds "
						// LEFT OUTER JOIN REPS AS REPS__ID_OWNER ON
						// CONFIGURATION_ITEM_AUDIT_HISTORY.ID_OWNER = REPS__ID_OWNER.ID".
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, OwnerIdentifier, Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				#endregion Owner

				#region ConfigurationItem

				if (valueContainingPropertyName.StartsWith("ConfigurationItem."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "CONFIGURATION_ITEMS", ConfigurationItemIdentifier);

					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						// Same pattern for configuration items: the join links
						// ID_CONFIGURATION_ITEM to the ID of CONFIGURATION_ITEMS under the alias
						// CONFIGURATION_ITEMS__ID_CONFIGURATION_ITEM.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CONFIGURATION_ITEMS", joinTableAlias, tableAlias, ConfigurationItemIdentifier, Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("ConfigurationItem.", string.Empty);
					ConfigurationItemProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				#endregion ConfigurationItem
			}
		}

		#endregion DataDefinitions Class
		#endregion Methods
	}
}

using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
	#region EventLogEntryProviderBase

	/// <summary>
	///		This Provider class is used to handle the database functions for the <see cref="Fenvolia.cSupport.Entities.EventLogEntry"/> Entity object,
	///		located in the database within the EVENT_LOG_ENTRY table.
	/// </summary>
	internal abstract class EventLogEntryProviderBase : ProviderBase
	{
		#region DataAccess
		#region Get

		/// <summary>
		///		Gets a EventLogEntry entity based off its ID using the specified load span.
		/// </summary>
		/// <param name="identifier">The ID.</param>
		/// <param name="loadSpan">A load span that defines which properties will be loaded.</param>
		/// <remarks>
		///		The full load span must be fetched.
		/// </remarks>
		/// <returns>A fully loaded EventLogEntry entity.</returns>
		internal virtual EventLogEntry Get(int identifier, EventLogEntryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			EventLogEntry item = new EventLogEntry(identifier, loadSpan);
			return Load(item);
		}

		/// <summary>
		/// Fills the specified EventLogEntryBase entity with data from the database.
		/// </summary>
		/// <remarks>
		///		Only the specified load span will be loaded. The full load span must be fetched.
		/// </remarks>
		/// <param name="eventLogEntry">The EventLogEntryBase entity to populate.</param>
		internal virtual void Fill(EventLogEntryBase eventLogEntry)
		{
			Load(eventLogEntry);
		}
		#endregion

		#region Insert

		/// <summary>
		///		Inserts a EventLogEntry entity into the database. 
		///		After the database operation completes, the Entity properties will
		///		be refreshed and the entity will be marked as Old.
		/// </summary>
		/// <remarks>
		///		Only pending changes to the specified load span will be saved.
		/// </remarks>
		/// <param name="eventLogEntry">The EventLogEntry entity to persist in the database.</param>
		internal virtual void Insert(EventLogEntry eventLogEntry)
		{
			Insert(eventLogEntry, true);
		}

		/// <summary>
		///		Inserts a EventLogEntry entity into the database. 
		///		After the database operation completes, the Entity properties will
		///		be refreshed and the entity will be marked as Old.
		/// </summary>
		/// <remarks>
		///		Only pending changes to the specified load span will be saved.
		/// </remarks>
		/// <param name="eventLogEntry">The EventLogEntry entity to persist in the database.</param>
		/// <param name="reTryOnSqlException">Indicates whether upon SQL exception (deadlock, connection) the INSERT to be repeated once more.</param>
		private void Insert(EventLogEntry eventLogEntry, bool reTryOnSqlException)
		{
			ValidateEntity(eventLogEntry, "eventLogEntry", false);
			ValidateLoadSpan(eventLogEntry.LoadSpan, "eventLogEntry.LoadSpan");

			// Stays 0 unless the output parameter is read back.
			int identifier = 0;
			try
			{
				StringBuilder insertStatement = new StringBuilder( "INSERT INTO EVENT_LOG_ENTRY" );
				// Only properties whose load span state is Dirty become columns. Example: with
				// Date and EventID dirty, the text is "INSERT INTO EVENT_LOG_ENTRY
				// ([DATE_TIME],[EVENT_ID]) VALUES (@Date,@EventID) SET @identifier =
				// SCOPE_IDENTITY()".
				if ( eventLogEntry.LoadSpan.IsDirty )
				{
					insertStatement.Append( " (" );
					StringBuilder parametersStatement = new StringBuilder(" VALUES (");
					if(eventLogEntry.LoadSpan.Date.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue is stored as NULL. LoadFromReader turns NULL back into
						// DateTime.MinValue, so the value survives a round trip.
						if(eventLogEntry.Date == DateTime.MinValue)
							DataAccessService.AddParameter("@Date", DataDefinitionsBase.DateColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@Date", DataDefinitionsBase.DateColumn, eventLogEntry.Date);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Date);
						parametersStatement.Append("@Date,");
					}
					if(eventLogEntry.LoadSpan.Type.State == LoadSpanState.Dirty)
					{
						if(eventLogEntry.Type == null)
							DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, eventLogEntry.Type);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Type);
						parametersStatement.Append("@Type,");
					}
					if(eventLogEntry.LoadSpan.Source.State == LoadSpanState.Dirty)
					{
						if(eventLogEntry.Source == null)
							DataAccessService.AddParameter("@Source", DataDefinitionsBase.SourceColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@Source", DataDefinitionsBase.SourceColumn, eventLogEntry.Source);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Source);
						parametersStatement.Append("@Source,");
					}
					if(eventLogEntry.LoadSpan.EventID.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@EventID", DataDefinitionsBase.EventIDColumn, eventLogEntry.EventID);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.EventID);
						parametersStatement.Append("@EventID,");
					}
					if(eventLogEntry.LoadSpan.Entry.State == LoadSpanState.Dirty)
					{
						if(eventLogEntry.Entry == null)
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, eventLogEntry.Entry);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Entry);
						parametersStatement.Append("@Entry,");
					}
					// Strips the trailing comma from both lists. This relies on IsDirty meaning at
					// least one of the five properties below is Dirty.
					insertStatement.Remove(insertStatement.Length - 1, 1);
					parametersStatement.Remove(parametersStatement.Length - 1, 1);
					parametersStatement.Append(")");
					insertStatement.Append(")");
					insertStatement.Append(parametersStatement.ToString());
				}
				else
				{
					insertStatement.Append( " DEFAULT VALUES" );
				}
				
				// The output parameter is added after the column parameters. It is filled by the
				// same batch that runs the INSERT.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// SCOPE_IDENTITY() returns the identity created by this INSERT in this scope.
				// Identities that triggers create in other tables are not returned.
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
				DataAccessService.GetParameterValue("@identifier",out identifier);
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					// there was a deadlock or connection error, so lets try again
					LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}"
						, Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					// The retry adds the same parameter names again, so the ones from the failed
					// attempt have to go first.
					DataAccessService.ClearParameters();
					Insert(eventLogEntry, false);
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// DataAccessService keeps parameters between commands. Clearing them after every
				// attempt, successful or not, stops them from leaking into the next statement.
				DataAccessService.ClearParameters();
			}

			// Reached only after a successful first attempt. If the insert fails and is not
			// retried, the entity keeps its old identifier.
			eventLogEntry.SetIdentifier(identifier);
		}
		#endregion

		#region Update

		/// <summary>
		///		Updates the selected EventLogEntry entity in the database. 
		///		After the operation completes, the EventLogEntry entity's properties will
		///		be refreshed and the entity will maintain it's state.
		/// </summary>
		/// <remarks>
		///		Only the load span is taken into account, properties with their load span not equal to LoadSpanState.Dirty will not be updated.
		/// </remarks>
		/// <param name="eventLogEntry">The EventLogEntry entity to update.</param>
		internal virtual void Update(EventLogEntry eventLogEntry)
		{
			Update(eventLogEntry, true);
		}

		/// <summary>
		///		Updates the selected EventLogEntry entity in the database. 
		///		After the operation completes, the EventLogEntry entity's properties will
		///		be refreshed and the entity will maintain it's state.
		/// </summary>
		/// <remarks>
		///		Only the load span is taken into account, properties with their load span not equal to LoadSpanState.Dirty will not be updated.
		/// </remarks>
		/// <param name="eventLogEntry">The EventLogEntry entity to update.</param>
		/// <param name="reTryOnSqlException">Indicates whether upon SQL exception (deadlock, connection) the INSERT to be repeated once more.</param>
		private void Update(EventLogEntry eventLogEntry, bool reTryOnSqlException)
		{
			ValidateEntity(eventLogEntry, "eventLogEntry");
			ValidateLoadSpan(eventLogEntry.LoadSpan, "eventLogEntry.LoadSpan");

			// If no property is dirty, no statement is sent and no round trip is made.
			if(!eventLogEntry.LoadSpan.IsBaseDirty) return;

			StringBuilder updateStatement = new StringBuilder( "UPDATE EVENT_LOG_ENTRY SET " );
			try
			{
				if(eventLogEntry.LoadSpan.Date.State == LoadSpanState.Dirty)
				{
					// Same mapping as on insert: DateTime.MinValue is written as NULL.
					if(eventLogEntry.Date == DateTime.MinValue)
						DataAccessService.AddParameter("@Date", DataDefinitionsBase.DateColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@Date", DataDefinitionsBase.DateColumn, eventLogEntry.Date);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Date, " = @Date,");
				}
				if(eventLogEntry.LoadSpan.Type.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, eventLogEntry.Type);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Type, " = @Type,");
				}
				if(eventLogEntry.LoadSpan.Source.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Source", DataDefinitionsBase.SourceColumn, eventLogEntry.Source);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Source, " = @Source,");
				}
				if(eventLogEntry.LoadSpan.EventID.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@EventID", DataDefinitionsBase.EventIDColumn, eventLogEntry.EventID);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.EventID, " = @EventID,");
				}
				if(eventLogEntry.LoadSpan.Entry.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, eventLogEntry.Entry);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Entry, " = @Entry,");
				}

				// remove the trailing comma
				updateStatement.Remove( updateStatement.Length - 1, 1 );

				// The row is matched only by its identity column. The identifier is never part of
				// the SET list.
				updateStatement.Append( " WHERE ID = @identifier" );
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, eventLogEntry.Identifier);

				DataAccessService.Execute( CommandType.Text, updateStatement.ToString() );
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					// there was a deadlock or connection error, so lets try again
					LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}"
						, Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					// Parameters are cleared first because the retry adds them all again. Nothing
					// runs after the retry except the finally block.
					Update(eventLogEntry, false);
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

		/// <summary>
		/// Populates the specified EventLogEntry entity from the database using the specified entity's identifier.
		/// </summary>
		/// <param name="eventLogEntry">Entity to be loaded.</param>
		/// <returns>The loaded Entity.</returns>
		protected EventLogEntry Load(EventLogEntryBase eventLogEntry)
		{
			ValidateEntity(eventLogEntry, "eventLogEntry");

			EntityQuery entityQuery = new EntityQuery();
			// Expands to "EVENT_LOG_ENTRY.ID = @identifier". The parameter is added below, before
			// the reader runs.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, eventLogEntry.Identifier);
				// The three-argument Load does not clear parameters, so @identifier is still there
				// if that Load retries after a deadlock.
				return Load(eventLogEntry, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		///		Populates the specified EventLogEntry entity from the database using the specified EntityQuery.
		/// </summary>
		/// <remarks>
		///		Only the specified load span will be loaded.
		/// </remarks>
		/// <param name="eventLogEntry">EventLogEntry entity to be loaded.</param>
		/// <param name="entityQuery">EntityQuery used to load the EventLogEntry.</param>
		/// <returns>The loaded EventLogEntry Entity.</returns>
		protected EventLogEntry Load(EventLogEntryBase eventLogEntry, EntityQuery entityQuery)
		{
			return Load(eventLogEntry, entityQuery, true);
		}

		/// <summary>
		///		Populates the specified EventLogEntry entity from the database using the specified EntityQuery.
		/// </summary>
		/// <remarks>
		///		Only the specified load span will be loaded.
		/// </remarks>
		/// <param name="eventLogEntry">EventLogEntry entity to be loaded.</param>
		/// <param name="entityQuery">EntityQuery used to load the EventLogEntry.</param>
		/// <param name="reTryOnSqlException">Indicates whether upon SQL exception (deadlock, connection) the SELECT to be repeated once more.</param>
		/// <returns>The loaded EventLogEntry Entity.</returns>
		private EventLogEntry Load(EventLogEntryBase eventLogEntry, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(eventLogEntry, "eventLogEntry");

			IDataReader reader = null;
			try
			{
				reader = GetReader(eventLogEntry.LoadSpan, entityQuery);
				// A null reader and an empty result are both treated as "not found". The entity is
				// cast, so it must be an EventLogEntry and not only an EventLogEntryBase.
				if (reader != null && reader.Read())
					return LoadFromReader((EventLogEntry)eventLogEntry, reader);

				// This is not a SqlException, so the catch below passes it through without
				// retrying.
				EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				ex.AdditionalInformation.Add("Identifier", eventLogEntry.Identifier.ToString());
				throw ex;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					// there was a deadlock or connection error, so lets try again
					LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}"
						, Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					// Closes the failed reader before the retry opens a new one with the same
					// query.
					if (reader != null) reader.Close();
					return Load(eventLogEntry, entityQuery, false);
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

		/// <summary>
		///		Returns a new EventLogEntry entity using the specified load span after retrieving its values from the database.
		/// </summary>
		/// <param name="loadSpan">A load span to specify which properties will be loaded.</param>
		/// <param name="entityQuery">EntityQuery used to load the EventLogEntry.</param>
		/// <returns>A new EventLogEntry Entity using the specified load span.</returns>
		protected EventLogEntry Load(EventLogEntryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		///		Returns a new EventLogEntry entity using the specified load span after retrieving its values from the database.
		/// </summary>
		/// <param name="loadSpan">A load span to specify which properties will be loaded.</param>
		/// <param name="entityQuery">EntityQuery used to load the EventLogEntry.</param>
		/// <param name="reTryOnSqlException">Indicates whether upon SQL exception (deadlock, connection) the SELECT to be repeated once more.</param>
		/// <returns>A new EventLogEntry Entity using the specified load span.</returns>
		private EventLogEntry Load(EventLogEntryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
					return LoadFromReader(new EventLogEntry(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				
				// Unlike the entity overload, a missing row gives null here, not an
				// EntryNotFoundException.
				return null;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					// there was a deadlock or connection error, so lets try again
					LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}"
						, Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					if (reader != null) reader.Close();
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
		/// Returns a list of new EventLogEntry entities matching the search criteria.
		/// </summary>
		/// <param name="loadSpan">A load span to specify which properties will be loaded.</param>
		/// <param name="entityQuery">EntityQuery used to load the collection.</param>
		/// <returns>A collection of new EventLogEntry entities.</returns>
		protected virtual EventLogEntryCollection LoadCollection(EventLogEntryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// When there is no query, a 30-second command timeout is used. Otherwise the query's
			// own SqlTimeout is used.
			if (entityQuery != null)
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			else
				return LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Returns a list of new EventLogEntry entities matching the search criteria.
		/// </summary>
		/// <param name="loadSpan">A load span to specify which properties will be loaded.</param>
		/// <param name="entityQuery">EntityQuery used to load the collection.</param>
		/// <param name="commandTimeout">The wait time (in seconds) before terminating the SELECT attempt and generating an error.</param>
		/// <returns>A collection of new EventLogEntry entities.</returns>
		protected virtual EventLogEntryCollection LoadCollection(EventLogEntryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Returns a list of new EventLogEntry entities matching the search criteria.
		/// </summary>
		/// <param name="loadSpan">A load span to specify which properties will be loaded.</param>
		/// <param name="entityQuery">EntityQuery used to load the collection.</param>
		/// <param name="commandTimeout">The wait time (in seconds) before terminating the SELECT attempt and generating an error.</param>
		/// <param name="reTryOnSqlException">Indicates whether upon SQL exception (deadlock, connection) the SELECT to be repeated once more.</param>
		/// <returns>A collection of new EventLogEntry entities.</returns>
		private EventLogEntryCollection LoadCollection(EventLogEntryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			EventLogEntryCollection eventLogEntryCollection = new EventLogEntryCollection();
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				// If no rows come back, an empty collection is returned, never null.
				if (reader!=null && reader.Read())
				{
					// IsLoading is true only while rows are being added, and only when at least
					// one row exists.
					eventLogEntryCollection.IsLoading = true;
					EventLogEntry eventLogEntry = null;
					do
					{
						eventLogEntry = new EventLogEntry(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						eventLogEntryCollection.Add(LoadFromReader(eventLogEntry, reader));
					}
					while(reader.Read());
					eventLogEntryCollection.IsLoading = false;
				}
				return eventLogEntryCollection;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					// there was a deadlock or connection error, so lets try again
					LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}"
						, Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					if (reader != null) reader.Close();
					// The retry builds a fresh collection, so rows read before the deadlock are
					// not duplicated.
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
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

		/// <summary>
		/// Returns the total number of entities matching the search criteria.
		/// </summary>
		/// <param name="entityQuery">EntityQuery used to determine the collection's size</param>
		/// <returns>The total number of entities matching the specified query.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			else
				return GetCollectionCount(entityQuery, 30);
		}

		/// <summary>
		/// Returns the total number of entities matching the search criteria.
		/// </summary>
		/// <param name="entityQuery">EntityQuery used to determine the collection's size</param>
		/// <param name="commandTimeout">The wait time (in seconds) before terminating the COUNT attempt and generating an error.</param>
		/// <returns>The total number of entities matching the specified query.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Returns the total number of entities matching the search criteria.
		/// </summary>
		/// <param name="entityQuery">EntityQuery used to determine the collection's size</param>
		/// <param name="commandTimeout">The wait time (in seconds) before terminating the COUNT attempt and generating an error.</param>
		/// <param name="reTryOnSqlException">Indicates whether upon SQL exception (deadlock, connection) the SELECT to be repeated once more.</param>
		/// <returns>The total number of entities matching the specified query.</returns>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			// build the SQL
			StringBuilder countSelectStatement = new StringBuilder();
			// Example without a query: "SELECT COUNT(EVENT_LOG_ENTRY.ID) FROM EVENT_LOG_ENTRY".
			// Sorting and paging settings on the query are ignored for the count.
			countSelectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			if (entityQuery != null)
			{
				// Joins and the WHERE clause are built the same way as in GetSelectStatement, so
				// the count matches the rows that query would return.
				countSelectStatement.Append(entityQuery.GetJoinStatement(null));
				countSelectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// execute the statement
			try
			{
				// COUNT returns an int in SQL Server, so the direct cast holds.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, countSelectStatement.ToString(), commandTimeout);
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					// there was a deadlock or connection error, so lets try again
					LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}"
						, Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					// Nothing is left to clean up between attempts, because the count statement
					// uses no parameters of its own.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion

		#region LoadReader

		/// <summary>
		/// Returns a SqlDataReader ready for processing EventLogEntry instances.
		/// </summary>
		/// <param name="loadSpan">A load span to specify which properties will be loaded.</param>
		/// <param name="entityQuery">EntityQuery used to load the EventLogEntry.</param>
		/// <returns>An I<see cref="IDataReader"/> ready to be parsed into EventLogEntry instances.</returns>
		protected IDataReader GetReader(EventLogEntryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Always uses 30 seconds; this overload does not read the query's SqlTimeout.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Returns a SqlDataReader ready for processing EventLogEntry instances.
		/// </summary>
		/// <param name="loadSpan">A load span to specify which properties will be loaded.</param>
		/// <param name="entityQuery">EntityQuery used to load the EventLogEntry.</param>
		/// <param name="commandTimeout">The wait time (in seconds) before terminating the SELECT attempt and generating an error.</param>
		/// <returns>An I<see cref="IDataReader"/> ready to be parsed into EventLogEntry instances.</returns>
		protected IDataReader GetReader(EventLogEntryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			string selectStatement = GetSelectStatement(loadSpan, entityQuery);
			// The reader is passed by reference and may stay null. Every caller checks for null
			// before reading.
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader;
		}
		#endregion

		#region Misc Load Methods
		/// <summary>
		/// Loads a EventLogEntry entity from the specified SqlDataReader.
		/// </summary>
		/// <remarks>
		/// The reader's values are populated based on the supplied load span.
		/// Otherwise, the LoadSpan of the EventLogEntry will be checked to determine which properties will be loaded.
		/// </remarks>
		/// <param name="eventLogEntry">The EventLogEntry to fill.</param>
		/// <param name="reader">The reader to load from.</param>
		/// <returns>A fully loaded EventLogEntry Entity.</returns>
		protected EventLogEntry LoadFromReader(EventLogEntry eventLogEntry, IDataReader reader)
		{
			ValidateEntity(eventLogEntry, "eventLogEntry");

			// When LoadProperties is false, the entity is returned with only the values it already
			// had.
			if(eventLogEntry.LoadSpan.LoadProperties)
			{
				(eventLogEntry).SetLoadingStatus(true);

				// Dirty properties are skipped so unsaved changes are not overwritten by database
				// values. These conditions must match GetColumnsToSelect exactly, or the reader
				// lacks the column. NULL reads as DateTime.MinValue, an empty string or 0.
				if(eventLogEntry.LoadSpan.Date.Load && eventLogEntry.LoadSpan.Date.State != LoadSpanState.Dirty) eventLogEntry.Date = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Date, DateTime.MinValue);
				if(eventLogEntry.LoadSpan.Type.Load && eventLogEntry.LoadSpan.Type.State != LoadSpanState.Dirty) eventLogEntry.Type = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Type, string.Empty);
				if(eventLogEntry.LoadSpan.Source.Load && eventLogEntry.LoadSpan.Source.State != LoadSpanState.Dirty) eventLogEntry.Source = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Source, string.Empty);
				if(eventLogEntry.LoadSpan.EventID.Load && eventLogEntry.LoadSpan.EventID.State != LoadSpanState.Dirty) eventLogEntry.EventID = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EventID, 0);
				if(eventLogEntry.LoadSpan.Entry.Load && eventLogEntry.LoadSpan.Entry.State != LoadSpanState.Dirty) eventLogEntry.Entry = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Entry, string.Empty);

				(eventLogEntry).SetLoadingStatus(false);
			}

			return eventLogEntry;
		}

		/// <summary>
		/// Returns the SQL that can be used to query the EVENT_LOG_ENTRY table.
		/// </summary>
		/// <param name="loadSpan">A load span to specify which properties will be loaded.</param>
		/// <param name="entityQuery">An optional EntityQuery describing which criteria to use.</param>
		/// <returns>A select SQL statment to be executed.</returns>
		protected string GetSelectStatement(EventLogEntryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder selectStatement = new StringBuilder("SELECT ");
			string select = GetColumnsToSelect(loadSpan);
			selectStatement.Append(select);

			// Paging numbers the rows inside an inner query, ordered by the sort expression, or by
			// ID when there is none.
			if(entityQuery != null && entityQuery.EnablePaging)
			{
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression) )
					selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				else
					selectStatement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				selectStatement.Append(") as RowNum");
			}

			// FROM
			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			// WHERE / GROUP BY / HAVING / JOIN / etc.
			if(entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(null));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// add the sort expression as long as paging is false, when paging is true the sort is in the ROW_NUMBER() Function.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// if paging is enabled, wrap the statement in an additional query to limit results
			if (entityQuery != null && entityQuery.EnablePaging) 
			{
				// The outer SELECT reuses the inner column list, such as "EVENT_LOG_ENTRY.ID,
				// EVENT_LOG_ENTRY.[DATE_TIME]". The derived table is therefore aliased with the
				// table name so those qualified names still resolve.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (", select));
				// StartRowIndex is zero-based and RowNum is one-based. Example: StartRowIndex 20
				// and MaximumRows 10 give "RowNum BETWEEN 21 AND 30".
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectStatement.ToString();
		}

		/// <summary>
		///		Returns the columns that are needed to fill the specified load span
		///		based on the properties that it contains.
		/// </summary>
		/// <param name="loadSpan">A load span to specify which properties will be loaded.</param>
		/// <returns>A string of column names ready to be added to a SELECT query.</returns>
		protected string GetColumnsToSelect(EventLogEntryLoadSpan loadSpan)
		{
			StringBuilder columns = new StringBuilder();

			// ID is always selected, because the loaders read it to construct each entity.
			columns.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// Must stay in step with LoadFromReader: a column is selected only when it is
			// requested and not Dirty.
			if(loadSpan.Date.Load && loadSpan.Date.State != LoadSpanState.Dirty)
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Date);
			if(loadSpan.Type.Load && loadSpan.Type.State != LoadSpanState.Dirty)
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Type);
			if(loadSpan.Source.Load && loadSpan.Source.State != LoadSpanState.Dirty)
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Source);
			if(loadSpan.EventID.Load && loadSpan.EventID.State != LoadSpanState.Dirty)
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EventID);
			if(loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty)
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Entry);

			return columns.ToString();
		}
		#endregion
		#endregion

		#region Properties / Columns
		internal class DataDefinitionsBase
		{
			#region ResolvePropertyName
			/// <summary>
			///		This method will find and resolve a property name ("Identifier", "Date") that is contained 
			///		within a string ("Identifier = 5") with the aliased column name ("COLUMN_1.ID").
			/// </summary>
			/// <param name="valueContainingPropertyName">A string containing a property name.</param>
			/// <param name="tableAlias">An alias that will be used to resolve the specified property to a column name.</param>
			/// <returns>A formatted string with the table alias and column name.</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// An empty or null alias falls back to the table name.
				if (string.IsNullOrEmpty(tableAlias))
					tableAlias = Table;

				string aliasAndTableNameDelimiter = tableAlias + ".";

				// A property matches only as the whole string or when followed by a space, and the
				// match is case-sensitive. Example: "Identifier = 5" becomes "EVENT_LOG_ENTRY.ID =
				// 5"; "Identifier=5" matches nothing.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
					return valueContainingPropertyName.Replace("Identifier", aliasAndTableNameDelimiter + Identifier);
				if (valueContainingPropertyName.Equals("Date") || valueContainingPropertyName.StartsWith("Date "))
					return valueContainingPropertyName.Replace("Date", aliasAndTableNameDelimiter + Date);
				if (valueContainingPropertyName.Equals("Type") || valueContainingPropertyName.StartsWith("Type "))
					return valueContainingPropertyName.Replace("Type", aliasAndTableNameDelimiter + Type);
				if (valueContainingPropertyName.Equals("Source") || valueContainingPropertyName.StartsWith("Source "))
					return valueContainingPropertyName.Replace("Source", aliasAndTableNameDelimiter + Source);
				if (valueContainingPropertyName.Equals("EventID") || valueContainingPropertyName.StartsWith("EventID "))
					return valueContainingPropertyName.Replace("EventID", aliasAndTableNameDelimiter + EventID);
				if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
					return valueContainingPropertyName.Replace("Entry", aliasAndTableNameDelimiter + Entry);

				// Thrown for any text that does not start with one of the six property names
				// above.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
			#endregion

			public const string Table = "EVENT_LOG_ENTRY";

			public const string Identifier = "ID";
			/// <summary>
			/// ColumnInfo passes the parameter type and, where given, its size, for example 25 for
			/// TYPE and 50 for SOURCE.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);

			public const string Date = "DATE_TIME";
			public static readonly ColumnInfo DateColumn = new ColumnInfo("DATE_TIME", ParameterType.DateTime, 8);
			public const string Type = "TYPE";
			public static readonly ColumnInfo TypeColumn = new ColumnInfo("TYPE", ParameterType.NVarChar, 25);
			public const string Source = "SOURCE";
			public static readonly ColumnInfo SourceColumn = new ColumnInfo("SOURCE", ParameterType.NVarChar, 50);
			public const string EventID = "EVENT_ID";
			public static readonly ColumnInfo EventIDColumn = new ColumnInfo("EVENT_ID", ParameterType.Int32, 4);
			public const string Entry = "ENTRY";
			public static readonly ColumnInfo EntryColumn = new ColumnInfo("ENTRY", ParameterType.NText);

		}
		#endregion
	}
	#endregion
}

/*
 * Reads and writes rows of the ASSIGNEE_TIMELINE_EVENTS table for AssigneeTimelineEvent entities,
 * building SQL text by hand and running it through the shared DataAccessService. A load span on
 * each entity decides which columns are touched: Insert and Update write only fields whose span
 * state is Dirty, while GetColumnsToSelect and LoadFromReader skip Dirty fields so unsaved values
 * survive a load. Each database path clears the shared parameter list when it ends and retries
 * once on SQL Server error 1205, the deadlock-victim error. DataDefinitionsBase turns EntityQuery
 * property paths into column names and joins.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;
using Fenvolia.Exceptions;
using Fenvolia.Data.Access;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Entities.Collections;


namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Abstract base for the AssigneeTimelineEvent provider; subclasses inherit the CRUD, load,
	/// count and SQL-building members below and may override the virtual ones.
	/// </summary>
	internal abstract class AssigneeTimelineEventProviderBase : ProviderBase
	{
		#region CRUD

		/// <summary>
		/// Loads an entity of type <see cref="AssigneeTimelineEvent" />.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <param name="loadSpan">The type of data to load.</param>
		/// <returns>A strongly typed entity.</returns>
		internal virtual AssigneeTimelineEvent Get(int identifier, AssigneeTimelineEventLoadSpan loadSpan)
		{
			// Checks run before the entity is built, so a bad identifier or span fails without any
			// database call.
			this.ValidateIdentifier(identifier);
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// The new entity carries only the identifier and span; Load fills it from the row and
			// throws EntryNotFoundException when no row has that identifier.
			AssigneeTimelineEvent assigneeTimelineEvent = new AssigneeTimelineEvent(identifier, loadSpan);
			return this.Load(assigneeTimelineEvent);
		}

		/// <summary>
		/// Fills an entity of type <see cref="AssigneeTimelineEvent" />.
		/// </summary>
		/// <param name="assigneeTimelineEvent">The entity to fill.</param>
		internal virtual void Fill(AssigneeTimelineEventBase assigneeTimelineEvent)
		{
			// The returned reference is the same object that was passed in, so it is discarded;
			// the caller's instance is filled in place.
			this.Load(assigneeTimelineEvent);
		}

		/// <summary>
		/// Inserts a new <see cref="AssigneeTimelineEvent" /> instance into the data source.
		/// </summary>
		/// <param name="assigneeTimelineEvent">The entity to be inserted.</param>
		internal virtual void Insert(AssigneeTimelineEvent assigneeTimelineEvent)
		{
			// The public overload always allows one retry; the private overload passes false on
			// its second attempt so a second deadlock is rethrown.
			this.Insert(assigneeTimelineEvent, true);
		}
		/// <summary>
		/// Builds a parameterised INSERT from the Dirty fields, runs it, then stores the new
		/// identity value on the entity.
		/// </summary>
		private void Insert(AssigneeTimelineEvent assigneeTimelineEvent, Boolean reTryOnSqlException)
		{
			this.ValidateEntity(assigneeTimelineEvent, "assigneeTimelineEvent", false);
			this.ValidateLoadSpan(assigneeTimelineEvent.LoadSpan, "assigneeTimelineEvent.LoadSpan");

			// Stays 0 unless the output parameter is read, and is only applied to the entity after
			// the try block completes without a retry.
			Int32 identifier = 0;

			try
			{
				// Columns and values are built in two separate builders so their order matches;
				// each field appends to both or to neither.
				StringBuilder sql = new StringBuilder("INSERT INTO " + AssigneeTimelineEventProviderBase.DataDefinitionsBase.Table);
				// Example: with only CreatedDate and Assignee dirty the text becomes INSERT INTO
				// ASSIGNEE_TIMELINE_EVENTS ([DT_CREATED],[ID_ASSIGNEE]) VALUES
				// (@CreatedDate,@AssigneeIdentifier).
				if (assigneeTimelineEvent.LoadSpan.IsDirty)
				{
					sql.Append(" (");
					StringBuilder values = new StringBuilder(" VALUES (");
				
					if(assigneeTimelineEvent.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue stands for an unset date and is written as NULL.
						if (assigneeTimelineEvent.CreatedDate == DateTime.MinValue)
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, assigneeTimelineEvent.CreatedDate);
						sql.AppendFormat("[{0}],", "DT_CREATED");
                        values.Append("@CreatedDate,");
					}
                    if (assigneeTimelineEvent.LoadSpan.Incident.State == LoadSpanState.Dirty)
                    {
                        // A related entity that is missing or not yet saved has no usable
                        // identifier, so the foreign key is written as NULL.
                        if (assigneeTimelineEvent.Incident == null || assigneeTimelineEvent.Incident.IsNew)
                            DataAccessService.AddParameter("@IncidentIdentifier", DataDefinitionsBase.IncidentIdentifierColumn, DBNull.Value);
                        else
                            DataAccessService.AddParameter("@IncidentIdentifier", DataDefinitionsBase.IncidentIdentifierColumn, assigneeTimelineEvent.Incident.Identifier);
                        sql.AppendFormat("[{0}],", "ID_INCIDENT");
                        values.Append("@IncidentIdentifier,");
                    }
                    if (assigneeTimelineEvent.LoadSpan.Assignee.State == LoadSpanState.Dirty)
                    {
                        if (assigneeTimelineEvent.Assignee == null || assigneeTimelineEvent.Assignee.IsNew)
                            DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, DBNull.Value);
                        else
                            DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, assigneeTimelineEvent.Assignee.Identifier);
                        sql.AppendFormat("[{0}],", "ID_ASSIGNEE");
                        values.Append("@AssigneeIdentifier,");
                    }
                    if (assigneeTimelineEvent.LoadSpan.Problem.State == LoadSpanState.Dirty)
                    {
                        if (assigneeTimelineEvent.Problem == null || assigneeTimelineEvent.Problem.IsNew)
                            DataAccessService.AddParameter("@ProblemIdentifier", DataDefinitionsBase.ProblemIdentifierColumn, DBNull.Value);
                        else
                            DataAccessService.AddParameter("@ProblemIdentifier", DataDefinitionsBase.ProblemIdentifierColumn, assigneeTimelineEvent.Problem.Identifier);
                        sql.AppendFormat("[{0}],", "ID_PROBLEM");
                        values.Append("@ProblemIdentifier,");
                    }
                    if (assigneeTimelineEvent.LoadSpan.Change.State == LoadSpanState.Dirty)
                    {
                        if (assigneeTimelineEvent.Change == null || assigneeTimelineEvent.Change.IsNew)
                            DataAccessService.AddParameter("@ChangeIdentifier", DataDefinitionsBase.ChangeIdentifierColumn, DBNull.Value);
                        else
                            DataAccessService.AddParameter("@ChangeIdentifier", DataDefinitionsBase.ChangeIdentifierColumn, assigneeTimelineEvent.Change.Identifier);
                        sql.AppendFormat("[{0}],", "ID_CHANGE");
                        values.Append("@ChangeIdentifier,");
                    }
                    // Each field appended a trailing comma; these two removals drop the last one
                    // from the column list and from the value list.
                    sql.Remove(sql.Length - 1, 1);
                    values.Remove(values.Length - 1, 1);
                    values.Append(")");
				    sql.Append(")");
				    sql.Append(values.ToString());
				}
				else
                {
					// When the span is not dirty no columns are named and the row gets only its
					// default values.
					sql.Append(" DEFAULT VALUES");
                }

				// The output parameter receives the identity created by this statement;
				// SCOPE_IDENTITY limits it to the current scope, so identities made by triggers
				// are not returned.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				sql.Append(" SET @identifier = SCOPE_IDENTITY()");

				// The INSERT and the SET run as one batch, so the identity is read in the same
				// scope that created it.
				DataAccessService.Execute(CommandType.Text, sql.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				// Only error 1205, SQL Server's deadlock-victim error, is retried, and only on the
				// first attempt.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// Parameters are cleared before the retry because the second attempt adds the
					// same parameter names again.
					DataAccessService.ClearParameters();
					this.Insert(assigneeTimelineEvent, false);
					// Returning here skips SetIdentifier below, since the retried call has already
					// set the identifier on the entity.
					return;
				}
				else
					throw; // Let the generic exception handler handle any unhandled sql exceptions.
			}
			finally
            {
				// Runs on success, retry and rethrow alike, so no parameter leaks into the next
				// command that uses the shared service.
				DataAccessService.ClearParameters();
            }

			// Only reached after a first-attempt success, giving the entity the identity value
			// read from the output parameter.
			assigneeTimelineEvent.SetIdentifier(identifier);
		}

		/// <summary>
		/// Updates the provided <see cref="AssigneeTimelineEvent" /> instance in the data source.
		/// </summary>
		/// <param name="assigneeTimelineEvent">The entity to be updated.</param>
		internal virtual void Update(AssigneeTimelineEvent assigneeTimelineEvent)
		{
			// Same retry pattern as Insert: one retry is allowed from the public overload.
			this.Update(assigneeTimelineEvent, true);
		}
		/// <summary>
		/// Builds an UPDATE that sets only the Dirty fields of the row with the entity's
		/// identifier.
		/// </summary>
		private void Update(AssigneeTimelineEvent assigneeTimelineEvent, Boolean reTryOnSqlException)
		{
			// Unlike Insert, the two-argument validation call is used here, so the entity is
			// checked with that overload's default rules.
			this.ValidateEntity(assigneeTimelineEvent, "assigneeTimelineEvent");
			this.ValidateLoadSpan(assigneeTimelineEvent.LoadSpan, "assigneeTimelineEvent.LoadSpan");
			// Nothing is sent when no base field is dirty.
			if (!assigneeTimelineEvent.LoadSpan.IsBaseDirty) return;

			// Example: with only the Problem field dirty this produces UPDATE
			// ASSIGNEE_TIMELINE_EVENTS SET [ID_PROBLEM] = @ProblemIdentifier WHERE ID =
			// @identifier.
			StringBuilder sql = new StringBuilder("UPDATE " + AssigneeTimelineEventProviderBase.DataDefinitionsBase.Table + " SET ");
			try
			{
				if(assigneeTimelineEvent.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					// As in Insert, DateTime.MinValue is written as NULL.
					if (assigneeTimelineEvent.CreatedDate == DateTime.MinValue)
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, assigneeTimelineEvent.CreatedDate);
					sql.AppendFormat("[{0}]{1}", "DT_CREATED", " = @CreatedDate,");
				}
                if (assigneeTimelineEvent.LoadSpan.Incident.State == LoadSpanState.Dirty)
                {
                    // A missing or unsaved related entity clears the foreign key to NULL.
                    if (assigneeTimelineEvent.Incident == null || assigneeTimelineEvent.Incident.IsNew)
                        DataAccessService.AddParameter("@IncidentIdentifier", DataDefinitionsBase.IncidentIdentifierColumn, DBNull.Value);
                    else
                        DataAccessService.AddParameter("@IncidentIdentifier", DataDefinitionsBase.IncidentIdentifierColumn, assigneeTimelineEvent.Incident.Identifier);
			        sql.AppendFormat("[{0}]{1}", "ID_INCIDENT", " = @IncidentIdentifier,");
                }
                if (assigneeTimelineEvent.LoadSpan.Assignee.State == LoadSpanState.Dirty)
                {
                    if (assigneeTimelineEvent.Assignee == null || assigneeTimelineEvent.Assignee.IsNew)
                        DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, DBNull.Value);
                    else
                        DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, assigneeTimelineEvent.Assignee.Identifier);
			        sql.AppendFormat("[{0}]{1}", "ID_ASSIGNEE", " = @AssigneeIdentifier,");
                }
                if (assigneeTimelineEvent.LoadSpan.Problem.State == LoadSpanState.Dirty)
                {
                    if (assigneeTimelineEvent.Problem == null || assigneeTimelineEvent.Problem.IsNew)
                        DataAccessService.AddParameter("@ProblemIdentifier", DataDefinitionsBase.ProblemIdentifierColumn, DBNull.Value);
                    else
                        DataAccessService.AddParameter("@ProblemIdentifier", DataDefinitionsBase.ProblemIdentifierColumn, assigneeTimelineEvent.Problem.Identifier);
			        sql.AppendFormat("[{0}]{1}", "ID_PROBLEM", " = @ProblemIdentifier,");
                }
                if (assigneeTimelineEvent.LoadSpan.Change.State == LoadSpanState.Dirty)
                {
                    if (assigneeTimelineEvent.Change == null || assigneeTimelineEvent.Change.IsNew)
                        DataAccessService.AddParameter("@ChangeIdentifier", DataDefinitionsBase.ChangeIdentifierColumn, DBNull.Value);
                    else
                        DataAccessService.AddParameter("@ChangeIdentifier", DataDefinitionsBase.ChangeIdentifierColumn, assigneeTimelineEvent.Change.Identifier);
			        sql.AppendFormat("[{0}]{1}", "ID_CHANGE", " = @ChangeIdentifier,");
                }
				// Drops the comma left by the last SET assignment before the WHERE clause is
				// added.
				sql.Remove(sql.Length - 1, 1);
				sql.Append(" WHERE ID = @identifier");

				// The key parameter is added last but bound by name, so its position in the list
				// does not matter.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, assigneeTimelineEvent.Identifier);
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			catch (SqlException sqlException)
			{
				// One retry on deadlock; the nested call clears parameters itself and this
				// method's finally clears them again.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					this.Update(assigneeTimelineEvent, false);
				}
				else
					throw; // Let the generic exception handler handle any unhandled sql exceptions.
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region Single Load Methods

		/// <summary>
		/// Loads a single row by the entity's own identifier and fills the entity from it.
		/// </summary>
		protected AssigneeTimelineEvent Load(AssigneeTimelineEventBase assigneeTimelineEvent)
		{
			this.ValidateEntity(assigneeTimelineEvent, "assigneeTimelineEvent");

			EntityQuery entityQuery = new EntityQuery();
			// Example result: ASSIGNEE_TIMELINE_EVENTS.ID = @identifier, with the value supplied
			// as a parameter rather than placed in the text.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			try
			{
				// The parameter must be added before the nested Load builds and runs the query,
				// because the where condition refers to it.
				DataAccessService.AddParameter("@identifier", AssigneeTimelineEventProviderBase.DataDefinitionsBase.IdentifierColumn, assigneeTimelineEvent.Identifier);
				return Load(assigneeTimelineEvent, entityQuery);
			}
			finally
			{
				// Clears the @identifier parameter after the read, whether it succeeded, found no
				// row or threw.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Entry point for loading one entity with an arbitrary query; a retry is allowed once.
		/// </summary>
		protected AssigneeTimelineEvent Load(AssigneeTimelineEventBase assigneeTimelineEvent, EntityQuery entityQuery)
		{
			return Load(assigneeTimelineEvent, entityQuery, true);
		}
		/// <summary>
		/// Reads the first matching row into the given entity; if no row matches it throws
		/// EntryNotFoundException instead of returning null.
		/// </summary>
		private AssigneeTimelineEvent Load(AssigneeTimelineEventBase assigneeTimelineEvent, EntityQuery entityQuery, Boolean reTryOnSqlException)
		{
			this.ValidateEntity(assigneeTimelineEvent, "assigneeTimelineEvent");

			IDataReader reader = null;
			try
			{
				// Uses the default 30-second timeout, because this overload of GetReader does not
				// read the query's timeout.
				reader = this.GetReader(assigneeTimelineEvent.LoadSpan, entityQuery);

				// The entity is cast to AssigneeTimelineEvent because LoadFromReader takes the
				// derived type; only the first row is used.
				if (reader != null && reader.Read())
					return LoadFromReader((AssigneeTimelineEvent)assigneeTimelineEvent, reader);
				else
				{
					// The exception records the identifier that was looked up so the caller can
					// report it.
					EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					entryNotFoundException.AdditionalInformation.Add("Identifier", assigneeTimelineEvent.Identifier.ToString());
					throw entryNotFoundException;
				}
			}
			catch (SqlException sqlException)
			{
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
                    // The reader from the failed attempt is closed before the retry opens a new
                    // one.
                    if (reader != null) reader.Close();
                    return this.Load(assigneeTimelineEvent, entityQuery, false);
                }
                else
                    throw; // Let the generic exception handler handle any unhandled sql exceptions.
			}
			finally
			{
				// Closes the reader on every path; after a retry the inner call has already closed
				// its own reader.
				if (reader != null)
					reader.Close();
			}
		}

		/// <summary>
		/// Loads the first row matching the query into a new entity; unlike the entity overload it
		/// returns null when nothing matches.
		/// </summary>
		protected AssigneeTimelineEvent Load(AssigneeTimelineEventLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}
		/// <summary>
		/// Creates the entity from the row's ID column, defaulting to 0 when that value is absent.
		/// </summary>
		private AssigneeTimelineEvent Load(AssigneeTimelineEventLoadSpan loadSpan, EntityQuery entityQuery, Boolean reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
                {
					// The entity is built only after a row is found, so its identifier comes from
					// the data and not from the caller.
					AssigneeTimelineEvent assigneeTimelineEvent = new AssigneeTimelineEvent(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
				    return LoadFromReader(assigneeTimelineEvent, reader);
				}
				else
					return null;
			}
			catch (SqlException sqlException)
			{
				// Same single retry on deadlock as the other load paths.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					if (reader != null) reader.Close();
					return this.Load(loadSpan, entityQuery, false);
				}
				else
					throw; // Let the generic exception handler handle any unhandled sql exceptions.
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}
		#endregion Single Load Methods

		#region Collection Load Methods

		/// <summary>
		/// Picks the command timeout: the query's SqlTimeout when a query is given, otherwise 30
		/// seconds.
		/// </summary>
		protected virtual AssigneeTimelineEventCollection LoadCollection(AssigneeTimelineEventLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			
			return LoadCollection(loadSpan, entityQuery, 30);
		}

		protected virtual AssigneeTimelineEventCollection LoadCollection(AssigneeTimelineEventLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		/// <summary>
		/// Reads every matching row into a new collection; no match gives an empty collection,
		/// never null.
		/// </summary>
		private AssigneeTimelineEventCollection LoadCollection(AssigneeTimelineEventLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout, Boolean reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			AssigneeTimelineEventCollection assigneeTimelineEventCollection = new AssigneeTimelineEventCollection();
			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading is set while rows are added and cleared afterwards, so the
					// collection can tell bulk loading from ordinary adds.
					assigneeTimelineEventCollection.IsLoading = true;
					AssigneeTimelineEvent assigneeTimelineEvent;
					// A do-while is used because the first Read has already moved to the first
					// row; a while loop would skip it.
					do
                    {
						// Each row gets its own entity that shares the same load span object.
						assigneeTimelineEvent = new AssigneeTimelineEvent(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						assigneeTimelineEventCollection.Add(this.LoadFromReader(assigneeTimelineEvent, reader));
					}while (reader.Read());
					assigneeTimelineEventCollection.IsLoading = false;
				}
				return assigneeTimelineEventCollection;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					if (reader != null) reader.Close();
					// The retry starts over with a new empty collection, so rows read before the
					// deadlock are not kept.
					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
					throw; // Let the generic exception handler handle any unhandled sql exceptions.
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}

		#endregion Collection Load Methods

		#region GetCollectionCount methods

		/// <summary>
		/// Same timeout choice as LoadCollection: the query's SqlTimeout, or 30 seconds without a
		/// query.
		/// </summary>
		internal Int32 GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			
			return this.GetCollectionCount(entityQuery, 30);
		}

		internal Int32 GetCollectionCount(EntityQuery entityQuery, Int32 commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}
		/// <summary>
		/// Counts rows with the same joins and filter that a collection load would use, without
		/// sorting or paging.
		/// </summary>
		private Int32 GetCollectionCount(EntityQuery entityQuery, Int32 commandTimeout, Boolean reTryOnSqlException)
		{
			StringBuilder sql = new StringBuilder();
			// Example without a query: SELECT COUNT(ASSIGNEE_TIMELINE_EVENTS.ID) FROM
			// ASSIGNEE_TIMELINE_EVENTS.
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", AssigneeTimelineEventProviderBase.DataDefinitionsBase.Table, AssigneeTimelineEventProviderBase.DataDefinitionsBase.Identifier);
			if (entityQuery != null)
			{
				// Joins must come before the where clause, because the filter may refer to the
				// aliases of the joined tables.
				sql.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(AssigneeTimelineEventProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// The scalar is unboxed straight to Int32, which matches the int result of COUNT.
				return (Int32)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// No parameters or reader are used here, so the retry needs no cleanup first.
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
					throw; // Let the generic exception handler handle any unhandled sql exceptions.
			}
		}

		#endregion GetCollectionCount Methods

		#region Helpers

		#region Database Helpers

		/// <summary>
		/// Uses a fixed 30-second timeout regardless of the query's SqlTimeout.
		/// </summary>
		protected IDataReader GetReader(AssigneeTimelineEventLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.GetReader(loadSpan, entityQuery, 30);
		}
		/// <summary>
		/// Builds the SELECT text and opens a reader; the caller owns the reader and must close it.
		/// </summary>
		protected IDataReader GetReader(AssigneeTimelineEventLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			String sql = this.GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, sql, out reader, commandTimeout);

			return reader;
		}

		/// <summary>
		/// Copies the selected columns of the current row into the entity and returns that same
		/// entity.
		/// </summary>
		protected AssigneeTimelineEvent LoadFromReader(AssigneeTimelineEvent assigneeTimelineEvent, IDataReader reader)
		{
			this.ValidateEntity(assigneeTimelineEvent, "assigneeTimelineEvent");

			// When the span does not ask for properties the entity is returned unchanged, with
			// only its identifier.
			if (assigneeTimelineEvent.LoadSpan.LoadProperties)
			{
				// The loading status is raised while fields are assigned, so these assignments can
				// be told apart from user edits.
				assigneeTimelineEvent.SetLoadingStatus(true);
				// The conditions here must match GetColumnsToSelect, because a field is only read
				// when its column was put in the SELECT list.
				if(assigneeTimelineEvent.LoadSpan.CreatedDate.Load && assigneeTimelineEvent.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
					assigneeTimelineEvent.CreatedDate = DataAccessHelper.GetValueFromReader(reader, "DT_CREATED", DateTime.MinValue);
                if (assigneeTimelineEvent.LoadSpan.Incident.Load && assigneeTimelineEvent.LoadSpan.Incident.State != LoadSpanState.Dirty)
                {
                    Int32 incidentIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_INCIDENT", 0);
                    // A positive key that equals the current related entity's identifier keeps the
                    // existing object and whatever it has already loaded; a different key replaces
                    // it with a new entity for that key.
                    if (incidentIdentifier > 0)
                    {
                        if (incidentIdentifier != assigneeTimelineEvent.Incident.Identifier)
                            assigneeTimelineEvent.Incident = new Incident(incidentIdentifier);
                    }
                    else
                        assigneeTimelineEvent.Incident = new Incident();
                }
                if (assigneeTimelineEvent.LoadSpan.Assignee.Load && assigneeTimelineEvent.LoadSpan.Assignee.State != LoadSpanState.Dirty)
                {
                    Int32 assigneeIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_ASSIGNEE", 0);
                    if (assigneeIdentifier > 0)
                    {
                        if (assigneeIdentifier != assigneeTimelineEvent.Assignee.Identifier)
                            assigneeTimelineEvent.Assignee = new SupportRepresentative(assigneeIdentifier);
                    }
                    else
                        assigneeTimelineEvent.Assignee = new SupportRepresentative();
                }
                if (assigneeTimelineEvent.LoadSpan.Problem.Load && assigneeTimelineEvent.LoadSpan.Problem.State != LoadSpanState.Dirty)
                {
                    Int32 problemIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_PROBLEM", 0);
                    if (problemIdentifier > 0)
                    {
                        if (problemIdentifier != assigneeTimelineEvent.Problem.Identifier)
                            assigneeTimelineEvent.Problem = new Problem(problemIdentifier);
                    }
                    else
                        assigneeTimelineEvent.Problem = new Problem();
                }
                if (assigneeTimelineEvent.LoadSpan.Change.Load && assigneeTimelineEvent.LoadSpan.Change.State != LoadSpanState.Dirty)
                {
                    Int32 changeIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_CHANGE", 0);
                    if (changeIdentifier > 0)
                    {
                        if (changeIdentifier != assigneeTimelineEvent.Change.Identifier)
                            assigneeTimelineEvent.Change = new Change(changeIdentifier);
                    }
                    else
                        assigneeTimelineEvent.Change = new Change();
                }
				// Cleared only on this path, so it is lowered only when it was raised above.
				assigneeTimelineEvent.SetLoadingStatus(false);
			}
			return assigneeTimelineEvent;
		}

		/// <summary>
		/// Builds the full SELECT: columns, optional ROW_NUMBER for paging, joins, filter, then
		/// either ORDER BY or the paging wrapper.
		/// </summary>
		protected String GetSelectStatement(AssigneeTimelineEventLoadSpan loadSpan, EntityQuery entityQuery)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder sql = new StringBuilder("SELECT ");
			String columnsToSelect = this.GetColumnsToSelect(loadSpan);
			sql.Append(columnsToSelect);
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// With paging, the sort order goes into ROW_NUMBER instead of an ORDER BY, and
				// defaults to the ID column when no sort expression is given.
				sql.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (String.IsNullOrEmpty(entityQuery.SortExpression))
					sql.Append(String.Format("{0}.{1}", AssigneeTimelineEventProviderBase.DataDefinitionsBase.Table, AssigneeTimelineEventProviderBase.DataDefinitionsBase.Identifier));
				else
					sql.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(AssigneeTimelineEventProviderBase.DataDefinitionsBase.ResolvePropertyName)));
				sql.Append(") as RowNum");
			}
			sql.AppendFormat(" FROM {0} ", AssigneeTimelineEventProviderBase.DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				sql.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(AssigneeTimelineEventProviderBase.DataDefinitionsBase.AddJoinsForPropertyName)));
				sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(AssigneeTimelineEventProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}
			// ORDER BY is only added without paging, because the paging wrapper orders by RowNum.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
				sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(AssigneeTimelineEventProviderBase.DataDefinitionsBase.ResolvePropertyName)));

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The inner query is wrapped and aliased with the table name, so the outer column
				// list, written as ASSIGNEE_TIMELINE_EVENTS.column, still resolves against the
				// derived table.
				sql.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// Row numbers start at 1 while StartRowIndex is zero-based: StartRowIndex 20 and
				// MaximumRows 10 give BETWEEN 21 AND 30.
				sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", AssigneeTimelineEventProviderBase.DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sql.ToString();
		}

		/// <summary>
		/// Returns a comma-separated, table-qualified column list that always starts with the ID
		/// column.
		/// </summary>
		protected String GetColumnsToSelect(AssigneeTimelineEventLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();
			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// Dirty fields are left out so loading does not overwrite values the entity has not
			// yet saved; LoadFromReader applies the same test.
			if (loadSpan.CreatedDate.Load  && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(", {0}.[{1}]", AssigneeTimelineEventProviderBase.DataDefinitionsBase.Table, "DT_CREATED");
            if (loadSpan.Incident.Load && loadSpan.Incident.State != LoadSpanState.Dirty)
                columnsToSelect.AppendFormat(", {0}.[{1}]", AssigneeTimelineEventProviderBase.DataDefinitionsBase.Table, "ID_INCIDENT");
            if (loadSpan.Assignee.Load && loadSpan.Assignee.State != LoadSpanState.Dirty)
                columnsToSelect.AppendFormat(", {0}.[{1}]", AssigneeTimelineEventProviderBase.DataDefinitionsBase.Table, "ID_ASSIGNEE");
            if (loadSpan.Problem.Load && loadSpan.Problem.State != LoadSpanState.Dirty)
                columnsToSelect.AppendFormat(", {0}.[{1}]", AssigneeTimelineEventProviderBase.DataDefinitionsBase.Table, "ID_PROBLEM");
            if (loadSpan.Change.Load && loadSpan.Change.State != LoadSpanState.Dirty)
                columnsToSelect.AppendFormat(", {0}.[{1}]", AssigneeTimelineEventProviderBase.DataDefinitionsBase.Table, "ID_CHANGE");

			return columnsToSelect.ToString();
		}
		#endregion Database Helpers

		#endregion Helpers

		#region DataDefinitions

		/// <summary>
		/// Holds the table and column names, parameter column descriptions, and the helpers that
		/// map property paths for EntityQuery.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// These names are also used as alias parts, for example INCIDENTS__ID_INCIDENT from
			/// the INCIDENTS table and this column name.
			/// </summary>
			public const string Table = "ASSIGNEE_TIMELINE_EVENTS";
			public const string Identifier = "ID";
			public const string CreatedDate = "DT_CREATED";
			public const string IncidentIdentifier = "ID_INCIDENT";
			public const string AssigneeIdentifier = "ID_ASSIGNEE";
			public const string ProblemIdentifier = "ID_PROBLEM";
			public const string ChangeIdentifier = "ID_CHANGE";

			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			/// <summary>
			/// CreatedDate is the only column description given an explicit size, 8.
			/// </summary>
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);
			public static readonly ColumnInfo IncidentIdentifierColumn = new ColumnInfo("ID_INCIDENT", ParameterType.Int32);
			public static readonly ColumnInfo AssigneeIdentifierColumn = new ColumnInfo("ID_ASSIGNEE", ParameterType.Int32);
			public static readonly ColumnInfo ProblemIdentifierColumn = new ColumnInfo("ID_PROBLEM", ParameterType.Int32);
			public static readonly ColumnInfo ChangeIdentifierColumn = new ColumnInfo("ID_CHANGE", ParameterType.Int32);

			/// <summary>
			/// Turns a property path from a filter or sort into SQL text, passing paths into
			/// related entities on to that entity's provider with the join alias that
			/// AddJoinsForPropertyName creates.
			/// </summary>
			public static string ResolvePropertyName( string valueContainingPropertyName, string tableAlias)
			{
				// Without an alias the base table name is used; nested calls pass the join alias
				// instead.
				if (String.IsNullOrEmpty(tableAlias))
					tableAlias = Table;

				string tableAliasDot = tableAlias + ".";
				
				// Example: Incident.Title becomes Title and is resolved by the incident provider
				// against the alias INCIDENTS__ID_INCIDENT.
				if(valueContainingPropertyName.StartsWith("Incident."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Incident.", string.Empty);
					return IncidentProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "INCIDENTS", IncidentIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("Assignee."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Assignee.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "REPS", AssigneeIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("Problem."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Problem.", string.Empty);
					return ProblemProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "PROBLEMS", ProblemIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("Change."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Change.", string.Empty);
					return ChangeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "CHANGES", ChangeIdentifier));
				}

				// The StartsWith test with a space allows trailing text such as a sort direction:
				// Identifier DESC becomes ASSIGNEE_TIMELINE_EVENTS.ID DESC.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier ")) 
					return valueContainingPropertyName.Replace("Identifier", tableAliasDot + Identifier); 
				if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate ")) 
					return valueContainingPropertyName.Replace("CreatedDate", tableAliasDot + CreatedDate); 
				// Any other name, including the related-entity names with no dotted property, ends
				// here with NotSupportedException.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Adds the join clauses a property path needs to the shared list; paths with no
			/// related-entity prefix add nothing.
			/// </summary>
			public static void AddJoinsForPropertyName( string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				string joinTableAlias;
				if (String.IsNullOrEmpty(tableAlias))
					tableAlias = Table;
					
				if(valueContainingPropertyName.StartsWith("Incident."))
				{
					joinTableAlias = String.Format("{0}__{1}", "INCIDENTS", IncidentIdentifier);
					// A join is added only if no existing entry contains the alias, so several
					// properties of the same related entity share one join.
					if (joins.TrueForAll(delegate(String value) { return !value.Contains(joinTableAlias); }))
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "INCIDENTS", joinTableAlias, tableAlias, IncidentIdentifier, Identifier));

					valueContainingPropertyName = valueContainingPropertyName.Replace("Incident.", string.Empty);
					// The remaining path is passed on with the new alias, so deeper paths join
					// from this joined table rather than the base table.
					IncidentProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("Assignee."))
				{
					joinTableAlias = String.Format("{0}__{1}", "REPS", AssigneeIdentifier);
					// Same rule as for Incident: the REPS join is added only once per list.
					if (joins.TrueForAll(delegate(String value) { return !value.Contains(joinTableAlias); }))
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, AssigneeIdentifier, Identifier));

					valueContainingPropertyName = valueContainingPropertyName.Replace("Assignee.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("Problem."))
				{
					joinTableAlias = String.Format("{0}__{1}", "PROBLEMS", ProblemIdentifier);
					// Same rule: one PROBLEMS join per list, however many Problem properties are
					// used.
					if (joins.TrueForAll(delegate(String value) { return !value.Contains(joinTableAlias); }))
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "PROBLEMS", joinTableAlias, tableAlias, ProblemIdentifier, Identifier));

					valueContainingPropertyName = valueContainingPropertyName.Replace("Problem.", string.Empty);
					ProblemProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("Change."))
				{
					joinTableAlias = String.Format("{0}__{1}", "CHANGES", ChangeIdentifier);
					// Same rule: one CHANGES join per list, keyed by its alias.
					if (joins.TrueForAll(delegate(String value) { return !value.Contains(joinTableAlias); }))
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CHANGES", joinTableAlias, tableAlias, ChangeIdentifier, Identifier));

					valueContainingPropertyName = valueContainingPropertyName.Replace("Change.", string.Empty);
					ChangeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

			}
		}
		#endregion Data Definitions
	}
}

/*
 * Maps PriorityTimelineEvent entities to rows of the PRIORITY_TIMELINE_EVENTS table through
 * hand-built SQL text and a shared DataAccessService. Insert and Update write only the fields
 * whose load-span entry is Dirty. The Load, LoadCollection and GetCollectionCount methods read
 * rows through GetSelectStatement and GetColumnsToSelect, and LoadFromReader copies the selected
 * columns back into the entity. Parameters are added to DataAccessService before a statement runs
 * and are cleared in finally blocks, because that parameter list is shared state across calls.
 * Every database call retries once on SQL error 1205. The nested DataDefinitionsBase turns
 * property paths such as "Incident.X" into column names and joins for sorting and filtering.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;


using Fenvolia;
using Fenvolia.Exceptions;
using Fenvolia.Data.Access;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// Abstract base holding the SQL for one entity type. It relies on ProviderBase for
    /// DataAccessService and the Validate helpers.
    /// </summary>
    internal abstract class PriorityTimelineEventProviderBase : ProviderBase
    {
        #region Public Methods and Properties
        #region Get
        /// <summary>
        /// Fetches a single entity by primary key. A missing row surfaces as EntryNotFoundException
        /// from the Load overload it calls, not as a null result.
        /// </summary>
        internal virtual PriorityTimelineEvent Get(int identifier, PriorityTimelineEventLoadSpan loadSpan)
        {
            // Checks the key before any SQL is built.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            // The new instance carries only the key and the load span. Load then reads the columns
            // the span asks for into it.
            PriorityTimelineEvent priorityTimelineEvent = new PriorityTimelineEvent(identifier, loadSpan);

            // Load(entity) adds the @identifier parameter, runs the select and clears the
            // parameter again.
            return Load(priorityTimelineEvent);
        }
        #endregion

        #region Fill
        /// <summary>
        /// Populates the properties of the supplied <see cref="PriorityTimelineEventBase"/> with values from the appropriate record in the database.
        /// </summary>
        /// <param name="priorityTimelineEvent">The <see cref="PriorityTimelineEventBase"/> instance to fill.</param>
        internal virtual void Fill(PriorityTimelineEventBase priorityTimelineEvent)
        {
            // The same instance is filled in place and Load's return value is dropped. Load casts
            // the argument to PriorityTimelineEvent, so the runtime type has to be
            // PriorityTimelineEvent.
            Load(priorityTimelineEvent);
        }
        #endregion

        #region Insert
        /// <summary>
        /// Inserts a database entry according to the supplied <see cref="PriorityTimelineEvent"/>.
        /// </summary>
        /// <param name="priorityTimelineEvent">A <see cref="PriorityTimelineEvent"/> to insert.</param>
        internal virtual void Insert(PriorityTimelineEvent priorityTimelineEvent)
        {
            // Public entry point. Passing true allows exactly one re-execution after a deadlock.
            Insert(priorityTimelineEvent, true);
        }
        /// <summary>
        /// Inserts a database entry according to the supplied <see cref="PriorityTimelineEvent"/>.
        /// </summary>
        /// <param name="priorityTimelineEvent">A <see cref="PriorityTimelineEvent"/> to insert.</param>
        /// <param name="reTryOnSqlException"><b>true</b> to re-execute the procedure one more time if there is a
        /// SqlException with the number 1205 (SQL deadlock error).  Otherwise, <b>false</b>.</param>
        private void Insert(PriorityTimelineEvent priorityTimelineEvent, bool reTryOnSqlException)
        {
            // Checks the entity and its load span before any parameter is added to the shared
            // DataAccessService.
            ValidateEntity(priorityTimelineEvent, "priorityTimelineEvent", false);
            ValidateLoadSpan(priorityTimelineEvent.LoadSpan, "priorityTimelineEvent.LoadSpan");

            // Stays 0 unless the output parameter is read back after a successful execute.
            int identifierFromInsert = 0;

            try
            {
                // Set up the query
                StringBuilder insertStatement = new StringBuilder("INSERT INTO " + PriorityTimelineEventProviderBase.DataDefinitionsBase.Table);
                // Only Dirty fields become columns. For example, if only Priority is dirty, the
                // text becomes "INSERT INTO PRIORITY_TIMELINE_EVENTS ([PRIORITY]) VALUES
                // (@Priority) SET @identifier = SCOPE_IDENTITY()".
                if (priorityTimelineEvent.LoadSpan.IsDirty)
                {
                    insertStatement.Append(" (");
                    // Holds the VALUES list, which is built in step with the column list so that
                    // column and parameter positions match.
                    StringBuilder temp = new StringBuilder(" VALUES (");

                    // CreatedDate
                    if (priorityTimelineEvent.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
                    {
                        // DateTime.MinValue stands for "no date" and is stored as NULL.
                        // LoadFromReader maps a NULL column back to MinValue.
                        if (priorityTimelineEvent.CreatedDate == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@CreatedDate", PriorityTimelineEventProviderBase.DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@CreatedDate", PriorityTimelineEventProviderBase.DataDefinitionsBase.CreatedDateColumn, priorityTimelineEvent.CreatedDate);
                        }

                        insertStatement.AppendFormat("[{0}],", PriorityTimelineEventProviderBase.DataDefinitionsBase.CreatedDate);
                        temp.Append("@CreatedDate,");
                    }

                    // Priority
                    if (priorityTimelineEvent.LoadSpan.Priority.State == LoadSpanState.Dirty)
                    {
                        // The enum goes to the database as its underlying int, matching the Int
                        // type of PriorityColumn.
                        DataAccessService.AddParameter("@Priority", PriorityTimelineEventProviderBase.DataDefinitionsBase.PriorityColumn, (int)priorityTimelineEvent.Priority);

                        insertStatement.AppendFormat("[{0}],", PriorityTimelineEventProviderBase.DataDefinitionsBase.Priority);
                        temp.Append("@Priority,");
                    }

                    // IncidentIdentifier
                    if (priorityTimelineEvent.LoadSpan.Incident.State == LoadSpanState.Dirty)
                    {
                        // A missing reference, or one whose IsNew is set and so has no stored
                        // identity yet, is written as NULL instead of a key.
                        if (priorityTimelineEvent.Incident == null || priorityTimelineEvent.Incident.IsNew)
                        {
                            DataAccessService.AddParameter("@IncidentIdentifier", PriorityTimelineEventProviderBase.DataDefinitionsBase.IncidentIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@IncidentIdentifier", PriorityTimelineEventProviderBase.DataDefinitionsBase.IncidentIdentifierColumn, priorityTimelineEvent.Incident.Identifier);
                        }

                        insertStatement.AppendFormat("[{0}],", PriorityTimelineEventProviderBase.DataDefinitionsBase.IncidentIdentifier);
                        temp.Append("@IncidentIdentifier,");
                    }

                    // ProblemIdentifier
                    if (priorityTimelineEvent.LoadSpan.Problem.State == LoadSpanState.Dirty)
                    {
                        // Same NULL rule as Incident, applied to the Problem reference.
                        if (priorityTimelineEvent.Problem == null || priorityTimelineEvent.Problem.IsNew)
                        {
                            DataAccessService.AddParameter("@ProblemIdentifier", PriorityTimelineEventProviderBase.DataDefinitionsBase.ProblemIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ProblemIdentifier", PriorityTimelineEventProviderBase.DataDefinitionsBase.ProblemIdentifierColumn, priorityTimelineEvent.Problem.Identifier);
                        }

                        insertStatement.AppendFormat("[{0}],", PriorityTimelineEventProviderBase.DataDefinitionsBase.ProblemIdentifier);
                        temp.Append("@ProblemIdentifier,");
                    }

                    // ChangeIdentifier
                    if (priorityTimelineEvent.LoadSpan.Change.State == LoadSpanState.Dirty)
                    {
                        // Same NULL rule as Incident, applied to the Change reference.
                        if (priorityTimelineEvent.Change == null || priorityTimelineEvent.Change.IsNew)
                        {
                            DataAccessService.AddParameter("@ChangeIdentifier", PriorityTimelineEventProviderBase.DataDefinitionsBase.ChangeIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ChangeIdentifier", PriorityTimelineEventProviderBase.DataDefinitionsBase.ChangeIdentifierColumn, priorityTimelineEvent.Change.Identifier);
                        }

                        insertStatement.AppendFormat("[{0}],", PriorityTimelineEventProviderBase.DataDefinitionsBase.ChangeIdentifier);
                        temp.Append("@ChangeIdentifier,");
                    }

                    // Finish up
                    insertStatement.Remove(insertStatement.Length - 1, 1);
                    temp.Remove(temp.Length - 1, 1);
                    temp.Append(")");
                    insertStatement.Append(")");
                    // Joins the two lists into "(cols) VALUES (params)".
                    insertStatement.Append(temp.ToString());
                }
                else
                {
                    // No dirty fields, so the row is created with the table's default values for
                    // every column.
                    insertStatement.Append(" DEFAULT VALUES");
                }
                // Declares an int output parameter of size 4 to receive the new key.
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int, 4);
                // SCOPE_IDENTITY() runs in the same batch as the insert, so it returns the
                // identity that this insert generated.
                insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

                // Execute the query
                DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
                // Reads the new key out of the output parameter. This has to happen before the
                // finally block clears the parameters.
                DataAccessService.GetParameterValue("@identifier", out identifierFromInsert);
            }
            catch (SqlException sqlException)
            {
                // SQL Server raises 1205 when it picks this session as a deadlock victim. The
                // recursive call passes false, so there is at most one retry.
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    Fenvolia.LoggingManagement.LoggingManager.Publish("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time." + Environment.NewLine + Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);

                    // Clears the parameters added by the failed attempt, because the retry adds
                    // every parameter again.
                    DataAccessService.ClearParameters();
                    Insert(priorityTimelineEvent, false);
                    // The retry has already stored its own identifier. Returning here stops the
                    // outer call from overwriting it with 0.
                    return;
                }
                else
                {
                    // Any other error, or a second 1205, reaches the caller unchanged.
                    throw;
                }
            }
            finally
            {
                // Runs on success and on failure alike, so no parameter carries over into the next
                // statement on the shared service.
                DataAccessService.ClearParameters();
            }

            // Store the returned identity value
            priorityTimelineEvent.SetIdentifier(identifierFromInsert);
        }
        #endregion

        #region Update
        /// <summary>
        /// Updates the database entry associated with the supplied <see cref="PriorityTimelineEvent"/>.
        /// </summary>
        /// <param name="priorityTimelineEvent">The <see cref="PriorityTimelineEvent"/> containing updated values.</param>
        internal virtual void Update(PriorityTimelineEvent priorityTimelineEvent)
        {
            // Public entry point. Allows one re-execution after a deadlock.
            Update(priorityTimelineEvent, true);
        }
        /// <summary>
        /// Updates the database entry associated with the supplied <see cref="PriorityTimelineEvent"/>.
        /// </summary>
        /// <param name="priorityTimelineEvent">The <see cref="PriorityTimelineEvent"/> containing updated values.</param>
        /// <param name="reTryOnSqlException"><b>true</b> to re-execute the procedure one more time if there is a
        /// SqlException with the number 1205 (SQL deadlock error).  Otherwise, <b>false</b>.</param>       
        private void Update(PriorityTimelineEvent priorityTimelineEvent, bool reTryOnSqlException)
        {
            // Checks the entity and its load span before any SQL is built.
            ValidateEntity(priorityTimelineEvent, "priorityTimelineEvent");
            ValidateLoadSpan(priorityTimelineEvent.LoadSpan, "priorityTimelineEvent.LoadSpan");

            // Nothing dirty means no statement is sent and no parameter is added.
            if (!priorityTimelineEvent.LoadSpan.IsBaseDirty) return;

            // Set up the query
            StringBuilder updateStatement = new StringBuilder("UPDATE " + PriorityTimelineEventProviderBase.DataDefinitionsBase.Table + " SET ");

            try
            {
                // CreatedDate
                if (priorityTimelineEvent.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
                {
                    // MinValue is written as NULL, the same as in Insert.
                    if (priorityTimelineEvent.CreatedDate == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@CreatedDate", PriorityTimelineEventProviderBase.DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@CreatedDate", PriorityTimelineEventProviderBase.DataDefinitionsBase.CreatedDateColumn, priorityTimelineEvent.CreatedDate);
                    }

                    updateStatement.AppendFormat("[{0}]{1}", PriorityTimelineEventProviderBase.DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
                }

                // Priority
                if (priorityTimelineEvent.LoadSpan.Priority.State == LoadSpanState.Dirty)
                {
                    // The enum is stored as its int value.
                    DataAccessService.AddParameter("@Priority", PriorityTimelineEventProviderBase.DataDefinitionsBase.PriorityColumn, (int)priorityTimelineEvent.Priority);

                    updateStatement.AppendFormat("[{0}]{1}", PriorityTimelineEventProviderBase.DataDefinitionsBase.Priority, " = @Priority,");
                }

                // IncidentIdentifier
                if (priorityTimelineEvent.LoadSpan.Incident.State == LoadSpanState.Dirty)
                {
                    // A reference whose IsNew is set has no stored key yet, so the column is set
                    // to NULL.
                    if (priorityTimelineEvent.Incident.IsNew)
                    {
                        // Allow NULLS
                        DataAccessService.AddParameter("@IncidentIdentifier", PriorityTimelineEventProviderBase.DataDefinitionsBase.IncidentIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@IncidentIdentifier", PriorityTimelineEventProviderBase.DataDefinitionsBase.IncidentIdentifierColumn, priorityTimelineEvent.Incident.Identifier);
                    }

                    updateStatement.AppendFormat("[{0}]{1}", PriorityTimelineEventProviderBase.DataDefinitionsBase.IncidentIdentifier, " = @IncidentIdentifier,");
                }

                // ProblemIdentifier
                if (priorityTimelineEvent.LoadSpan.Problem.State == LoadSpanState.Dirty)
                {
                    // Same rule as Incident, applied to Problem.
                    if (priorityTimelineEvent.Problem.IsNew)
                    {
                        // Allow NULLS
                        DataAccessService.AddParameter("@ProblemIdentifier", PriorityTimelineEventProviderBase.DataDefinitionsBase.ProblemIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@ProblemIdentifier", PriorityTimelineEventProviderBase.DataDefinitionsBase.ProblemIdentifierColumn, priorityTimelineEvent.Problem.Identifier);
                    }

                    updateStatement.AppendFormat("[{0}]{1}", PriorityTimelineEventProviderBase.DataDefinitionsBase.ProblemIdentifier, " = @ProblemIdentifier,");
                }

                // ChangeIdentifier
                if (priorityTimelineEvent.LoadSpan.Change.State == LoadSpanState.Dirty)
                {
                    // Same rule as Incident, applied to Change.
                    if (priorityTimelineEvent.Change.IsNew)
                    {
                        // Allow NULLS
                        DataAccessService.AddParameter("@ChangeIdentifier", PriorityTimelineEventProviderBase.DataDefinitionsBase.ChangeIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@ChangeIdentifier", PriorityTimelineEventProviderBase.DataDefinitionsBase.ChangeIdentifierColumn, priorityTimelineEvent.Change.Identifier);
                    }

                    updateStatement.AppendFormat("[{0}]{1}", PriorityTimelineEventProviderBase.DataDefinitionsBase.ChangeIdentifier, " = @ChangeIdentifier,");
                }


                // Finish up
                updateStatement.Remove(updateStatement.Length - 1, 1);
                // Limits the update to this entity's row. For example, with only Priority dirty
                // the text becomes "UPDATE PRIORITY_TIMELINE_EVENTS SET [PRIORITY] = @Priority
                // WHERE ID = @identifier".
                updateStatement.Append(" WHERE " + PriorityTimelineEventProviderBase.DataDefinitionsBase.Identifier + " = @identifier");
                // The key parameter is added last, after all the SET parameters.
                DataAccessService.AddParameter("@identifier", PriorityTimelineEventProviderBase.DataDefinitionsBase.IdentifierColumn, priorityTimelineEvent.Identifier);

                // Execute the query
                DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
            }
            catch (SqlException sqlException)
            {
                // At most one retry after a deadlock, because the nested call passes false.
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    Fenvolia.LoggingManagement.LoggingManager.Publish("A SQL deadlock or connection error occurred. The update statment will be executed one more time." + Environment.NewLine + Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);

                    // Removes this attempt's parameters so that the retry can add them again.
                    DataAccessService.ClearParameters();
                    // Nothing follows the try block, so no return is needed after the retry.
                    Update(priorityTimelineEvent, false);
                }
                else
                {
                    // Other errors, or a second deadlock, propagate to the caller.
                    throw;
                }
            }
            finally
            {
                // Empties the shared parameter list on every path.
                DataAccessService.ClearParameters();
            }


        }
        #endregion
        #endregion

        #region Protected Methods and Properties
        /// <summary>
        /// Load a <see cref="PriorityTimelineEvent"/> object by searching for the associated identifier.
        /// </summary>
        protected PriorityTimelineEvent Load(PriorityTimelineEventBase priorityTimelineEvent)
        {
            // Loads by key. Another protected overload accepts any EntityQuery instead.
            ValidateEntity(priorityTimelineEvent, "priorityTimelineEvent");

            EntityQuery query = new EntityQuery();
            // Produces "PRIORITY_TIMELINE_EVENTS.ID = @identifier". The parameter it names is
            // added just below.
            query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", PriorityTimelineEventProviderBase.DataDefinitionsBase.Table, PriorityTimelineEventProviderBase.DataDefinitionsBase.Identifier);

            try
            {
                // Has to be added before the select executes, because the where condition refers
                // to @identifier.
                DataAccessService.AddParameter("@identifier", PriorityTimelineEventProviderBase.DataDefinitionsBase.IdentifierColumn, priorityTimelineEvent.Identifier);

                // Any deadlock retry happens inside this call while @identifier is still present,
                // which is why the select retries do not clear parameters.
                return Load(priorityTimelineEvent, query);
            }
            finally
            {
                // The parameter is removed only after the load and any retry have finished.
                DataAccessService.ClearParameters();
            }
        }
        /// <summary>
        /// Loads a <see cref="PriorityTimelineEvent"/> object inflated from the database with its associated information.  This will also set the IsNew property to false.
        /// </summary>
        protected PriorityTimelineEvent Load(PriorityTimelineEventBase priorityTimelineEvent, EntityQuery entityQuery)
        {
            // Starts the retry chain with one retry allowed.
            return Load(priorityTimelineEvent, entityQuery, true);
        }
        private PriorityTimelineEvent Load(PriorityTimelineEventBase priorityTimelineEvent, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateEntity(priorityTimelineEvent, "priorityTimelineEvent");

            IDataReader reader = null;

            try
            {
                // Uses the two-argument GetReader, so this path always runs with a 30-second
                // command timeout.
                reader = GetReader(priorityTimelineEvent.LoadSpan, entityQuery);

                // A null reader and an empty result are treated the same way.
                if (reader != null && reader.Read())
                {
                    // Only the first row is used. The cast requires the argument's runtime type to
                    // be PriorityTimelineEvent.
                    return LoadFromReader((PriorityTimelineEvent)priorityTimelineEvent, reader);
                }
                else
                {
                    // Reports the requested key, so a missing entity shows up as an exception and
                    // not as a null result.
                    EntryNotFoundException finder = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                    finder.AdditionalInformation.Add("Identifier", priorityTimelineEvent.Identifier.ToString());
                    throw finder;
                }
            }
            catch (SqlException sqlException)
            {
                // Only deadlock error 1205 triggers the single retry. EntryNotFoundException is
                // not a SqlException, so it passes straight through.
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    Fenvolia.LoggingManagement.LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);

                    // Closes the failed attempt's reader before a new one is opened.
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // The retry reuses the same query and parameters, with retries turned off.
                    return Load(priorityTimelineEvent, entityQuery, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Closes the reader on every exit path, including after LoadFromReader returns.
                if (reader != null) { reader.Close(); }
            }
        }
        /// <summary>
        /// Loads a <see cref="PriorityTimelineEvent"/> object inflated from the database with its associated information.  This will also set the IsNew property to false.
        /// </summary>
        protected PriorityTimelineEvent Load(PriorityTimelineEventLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Loads the first row matched by an arbitrary query.
            return Load(loadSpan, entityQuery, true);
        }
        private PriorityTimelineEvent Load(PriorityTimelineEventLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            try
            {
                // Also uses the fixed 30-second timeout.
                reader = GetReader(loadSpan, entityQuery);

                if (reader != null && reader.Read())
                {
                    // The key comes from the ID column, which GetColumnsToSelect always selects
                    // first. A NULL ID defaults to 0.
                    return LoadFromReader(new PriorityTimelineEvent(DataAccessHelper.GetValueFromReader(reader, PriorityTimelineEventProviderBase.DataDefinitionsBase.Identifier, 0), loadSpan), reader);
                }
                else
                {
                    // Unlike the entity overload, no match gives null and not an exception.
                    return null;
                }
            }
            catch (SqlException sqlException)
            {
                // One retry on deadlock, with the reader closed first.
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    Fenvolia.LoggingManagement.LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);

                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // Re-executes the same query with retries turned off.
                    return Load(loadSpan, entityQuery, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Closes the reader on every exit path.
                if (reader != null) { reader.Close(); }
            }
        }
        #region LoadCollection
        /// <summary>
        /// Returns an <see cref="PriorityTimelineEventCollection"/> containing all of the available <see cref="PriorityTimelineEvent"/> instances.
        /// </summary>
        /// <returns>Returns an <see cref="PriorityTimelineEventCollection"/> containing all of the available <see cref="PriorityTimelineEvent"/> instances.</returns>
        protected virtual PriorityTimelineEventCollection LoadCollection(PriorityTimelineEventLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // The query's SqlTimeout is used when a query is given.
            if (entityQuery != null)
            {
                return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
            }
            else
            {
                // A null query means no joins, no filter, no sort and no paging, with a 30-second
                // timeout.
                return LoadCollection(loadSpan, entityQuery, 30);
            }
        }
        /// <summary>
        /// Returns an <see cref="PriorityTimelineEventCollection"/> containing all of the available <see cref="PriorityTimelineEvent"/> instances.
        /// </summary>
        /// <param name="commandTimeout">The SQL command timeout used for the query.</param>
        /// <returns>Returns an <see cref="PriorityTimelineEventCollection"/> containing all of the available <see cref="PriorityTimelineEvent"/> instances.</returns>
        protected virtual PriorityTimelineEventCollection LoadCollection(PriorityTimelineEventLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            // Starts the retry chain with one retry allowed.
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }
        /// <summary>
        /// Returns an <see cref="PriorityTimelineEventCollection"/> containing all of the available <see cref="PriorityTimelineEvent"/> instances.
        /// </summary>
        /// <param name="commandTimeout">The SQL command timeout used for the query.</param>
        /// <param name="reTryOnSqlException"><b>true</b> to re-execute the procedure one more time if there is a
        /// SqlException with the number 1205 (SQL deadlock error).  Otherwise, <b>false</b>.</param>
        /// <returns>Returns an <see cref="PriorityTimelineEventCollection"/> containing all of the available <see cref="PriorityTimelineEvent"/> instances.</returns>
        private PriorityTimelineEventCollection LoadCollection(PriorityTimelineEventLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            // Created before the query runs, so a result with no rows returns an empty collection
            // and not null.
            PriorityTimelineEventCollection priorityTimelineEventCollection = new PriorityTimelineEventCollection();

            try
            {
                // This is the only read path that passes a caller-chosen timeout to GetReader.
                reader = GetReader(loadSpan, entityQuery, commandTimeout);

                // The first Read both tests for rows and positions the reader on row one for the
                // do-while loop.
                if (reader != null && reader.Read())
                {
                    // IsLoading stays set for the whole time rows are added and is reset once the
                    // loop ends.
                    priorityTimelineEventCollection.IsLoading = true;

                    PriorityTimelineEvent priorityTimelineEvent = null;
                    do
                    {
                        // Each row gets its own entity, built from its ID and the shared load
                        // span.
                        priorityTimelineEvent = new PriorityTimelineEvent(DataAccessHelper.GetValueFromReader(reader, PriorityTimelineEventProviderBase.DataDefinitionsBase.Identifier, 0), loadSpan);
                        // Every row is added in reader order, which follows ORDER BY or RowNum
                        // when the query set one.
                        priorityTimelineEventCollection.Add(LoadFromReader(priorityTimelineEvent, reader));
                    } while (reader.Read());

                    priorityTimelineEventCollection.IsLoading = false;
                }

                // Holds every row the query returned, or none.
                return priorityTimelineEventCollection;
            }
            catch (SqlException sqlException)
            {
                // One retry on deadlock. A partially filled collection is discarded, because the
                // retry builds a new one.
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    Fenvolia.LoggingManagement.LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);

                    // Closes the failed reader before the query is re-executed.
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // Re-runs the query with the same timeout and retries turned off.
                    return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Closes the reader on every exit path.
                if (reader != null) { reader.Close(); }
            }
        }
        #endregion
        #region GetCollectionCount
        /// <summary>
        /// Counts the rows a query would match, using the query's SqlTimeout or 30 seconds when the
        /// query is null.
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
        
        /// <summary>
        /// Starts the retry chain with one retry allowed.
        /// </summary>
        internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
        {
            return GetCollectionCount(entityQuery, commandTimeout, true);
        }
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            StringBuilder selectStatement = new StringBuilder();

            // Produces "SELECT COUNT(PRIORITY_TIMELINE_EVENTS.ID) FROM PRIORITY_TIMELINE_EVENTS".
            // Paging and sorting are never applied, so the count covers every matching row.
            selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", PriorityTimelineEventProviderBase.DataDefinitionsBase.Table, PriorityTimelineEventProviderBase.DataDefinitionsBase.Identifier);

            if (entityQuery != null)
            {
                // Adds the same joins that GetSelectStatement would add, so that filters on
                // "Incident." and similar paths resolve.
                selectStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(PriorityTimelineEventProviderBase.DataDefinitionsBase.AddJoinsForPropertyName)));
                // Adds the filter, with property names turned into columns by ResolvePropertyName.
                selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(PriorityTimelineEventProviderBase.DataDefinitionsBase.ResolvePropertyName)));
            }

            try
            {
                // COUNT returns an int in SQL Server, so the scalar can be unboxed straight to
                // int.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
            }
            catch (SqlException sqlException)
            {
                // No reader is open here, so the retry simply re-executes the same text.
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    Fenvolia.LoggingManagement.LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);

                    // Runs once more with retries turned off.
                    return GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else
                {
                    // Any other error, or a second deadlock, is rethrown.
                    throw;
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns an <see cref="IDataReader"/> containing a query representation of the supplied <see cref="PriorityTimelineEventLoadSpan"/>.
        /// </summary>
        /// <param name="loadSpan">The <see cref="PriorityTimelineEventLoadSpan"/> containing the properties to query and load.</param>
        /// <returns>Returns an <see cref="IDataReader"/> containing a query representation of the supplied <see cref="PriorityTimelineEventLoadSpan"/>.</returns>
        protected IDataReader GetReader(PriorityTimelineEventLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Overload with a fixed 30-second command timeout.
            return GetReader(loadSpan, entityQuery, 30);
        }
        /// <summary>
        /// Returns an <see cref="IDataReader"/> containing a query representation of the supplied <see cref="PriorityTimelineEventLoadSpan"/>.
        /// </summary>
        protected IDataReader GetReader(PriorityTimelineEventLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            // The statement text comes from the load span and the optional query.
            string selectStatement = GetSelectStatement(loadSpan, entityQuery);

            // The caller owns the returned reader and has to close it. All callers in this class
            // do so in a finally block.
            DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

            return reader;
        }
        /// <summary>
        /// Stuffs the available properties in an <see cref="IDataReader"/> instance into the provided <see cref="PriorityTimelineEvent"/> object.
        /// </summary>
        protected PriorityTimelineEvent LoadFromReader(PriorityTimelineEvent priorityTimelineEvent, IDataReader reader)
        {
            // Called with the reader already positioned on a row.
            ValidateEntity(priorityTimelineEvent, "priorityTimelineEvent");

            // When the span loads no properties, the entity is returned unchanged with only its
            // key.
            if (priorityTimelineEvent.LoadSpan.LoadProperties)
            {
                // Marks the entity as loading while the property setters run below, and clears the
                // mark afterwards.
                priorityTimelineEvent.SetLoadingStatus(true);

                // CreatedDate
                if (priorityTimelineEvent.LoadSpan.CreatedDate.Load && priorityTimelineEvent.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
                {
                    // A NULL date becomes DateTime.MinValue, the same value Insert and Update turn
                    // back into NULL.
                    priorityTimelineEvent.CreatedDate = DataAccessHelper.GetValueFromReader(reader, PriorityTimelineEventProviderBase.DataDefinitionsBase.CreatedDate, DateTime.MinValue);
                }
                // Priority
                if (priorityTimelineEvent.LoadSpan.Priority.Load && priorityTimelineEvent.LoadSpan.Priority.State != LoadSpanState.Dirty)
                {
                    // A NULL priority becomes -1 cast to IncidentPriority.
                    priorityTimelineEvent.Priority = (IncidentPriority)DataAccessHelper.GetValueFromReader(reader, PriorityTimelineEventProviderBase.DataDefinitionsBase.Priority, -1);
                }
                // IncidentIdentifier
                int incidentIdentifierFromReader = 0;
                // The Incident reference is refreshed only when it is requested and not dirty.
                if (priorityTimelineEvent.LoadSpan.Incident.Load && priorityTimelineEvent.LoadSpan.Incident.State != LoadSpanState.Dirty)
                {
                    // A NULL key reads as 0.
                    incidentIdentifierFromReader = DataAccessHelper.GetValueFromReader(reader, PriorityTimelineEventProviderBase.DataDefinitionsBase.IncidentIdentifier, 0);

                    if (incidentIdentifierFromReader > 0)
                    {
                        // When the key is unchanged, the existing Incident instance and any data
                        // already loaded into it are kept.
                        if (incidentIdentifierFromReader != priorityTimelineEvent.Incident.Identifier)
                        {
                            priorityTimelineEvent.Incident = new Incident(incidentIdentifierFromReader);
                        }
                    }
                    else
                    { 
                        // A key of 0 or less is held as a parameterless Incident and not as null.
                        priorityTimelineEvent.Incident = new Incident();
                    }
                }
                // ProblemIdentifier
                int problemIdentifierFromReader = 0;
                // Same reference handling as Incident, applied to Problem.
                if (priorityTimelineEvent.LoadSpan.Problem.Load && priorityTimelineEvent.LoadSpan.Problem.State != LoadSpanState.Dirty)
                {
                    problemIdentifierFromReader = DataAccessHelper.GetValueFromReader(reader, PriorityTimelineEventProviderBase.DataDefinitionsBase.ProblemIdentifier, 0);

                    if (problemIdentifierFromReader > 0)
                    {
                        if (problemIdentifierFromReader != priorityTimelineEvent.Problem.Identifier)
                        {
                            priorityTimelineEvent.Problem = new Problem(problemIdentifierFromReader);
                        }
                    }
                    else
                    { 
                        // A missing Problem key becomes a parameterless Problem.
                        priorityTimelineEvent.Problem = new Problem();
                    }
                }
                // ChangeIdentifier
                int changeIdentifierFromReader = 0;
                // Same reference handling as Incident, applied to Change.
                if (priorityTimelineEvent.LoadSpan.Change.Load && priorityTimelineEvent.LoadSpan.Change.State != LoadSpanState.Dirty)
                {
                    changeIdentifierFromReader = DataAccessHelper.GetValueFromReader(reader, PriorityTimelineEventProviderBase.DataDefinitionsBase.ChangeIdentifier, 0);

                    if (changeIdentifierFromReader > 0)
                    {
                        if (changeIdentifierFromReader != priorityTimelineEvent.Change.Identifier)
                        {
                            priorityTimelineEvent.Change = new Change(changeIdentifierFromReader);
                        }
                    }
                    else
                    { 
                        // A missing Change key becomes a parameterless Change.
                        priorityTimelineEvent.Change = new Change();
                    }
                }
                // Clears the loading mark only after every property has been assigned.
                priorityTimelineEvent.SetLoadingStatus(false);
            }
            return priorityTimelineEvent;
        }
        /// <summary>
        /// Returns a select statement based on the supplied <see cref="PriorityTimelineEventLoadSpan"/>.
        /// </summary>
        protected string GetSelectStatement(PriorityTimelineEventLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Builds the whole select text. Paging wraps it in an outer query.
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder selectStatement = new StringBuilder("SELECT ");

            // Columns
            string columns = GetColumnsToSelect(loadSpan);
            // The same column string is reused later in the outer paging select.
            selectStatement.Append(columns);
            // Paging adds a RowNum column that numbers rows in the requested sort order.
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

                // Without a sort expression, rows are numbered by primary key so that the page
                // boundaries stay stable.
                if (string.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    selectStatement.Append(string.Format("{0}.{1}", PriorityTimelineEventProviderBase.DataDefinitionsBase.Table, PriorityTimelineEventProviderBase.DataDefinitionsBase.Identifier));
                }
                else
                {
                    // For example, "CreatedDate DESC" resolves to
                    // "PRIORITY_TIMELINE_EVENTS.DT_CREATED DESC".
                    selectStatement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(PriorityTimelineEventProviderBase.DataDefinitionsBase.ResolvePropertyName)));
                }

                selectStatement.Append(") as RowNum");
            }

            // The trailing space keeps the joins that follow separate from the table name.
            selectStatement.AppendFormat(" FROM {0} ", PriorityTimelineEventProviderBase.DataDefinitionsBase.Table);

            if (entityQuery != null)
            {
                // Joins come before the where clause, because the clause can refer to the joined
                // aliases.
                selectStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(PriorityTimelineEventProviderBase.DataDefinitionsBase.AddJoinsForPropertyName)));
                selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(PriorityTimelineEventProviderBase.DataDefinitionsBase.ResolvePropertyName)));
            }

            // When paging, ordering comes only from ROW_NUMBER and the outer ORDER BY RowNum. SQL
            // Server does not allow ORDER BY in a derived table without TOP.
            if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
            {
                selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(PriorityTimelineEventProviderBase.DataDefinitionsBase.ResolvePropertyName)));
            }

            // Wrap the query in the paging logic
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // The derived table takes the base table name as its alias, so the table-qualified
                // column names in the column string still resolve.
                selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columns));
                // For example, StartRowIndex 20 and MaximumRows 10 give "RowNum BETWEEN 21 AND
                // 30". StartRowIndex is zero-based and RowNum starts at 1.
                selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", PriorityTimelineEventProviderBase.DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            return selectStatement.ToString();
        }
        /// <summary>
        /// Returns a column list for a select statement based on the supplied <see cref="PriorityTimelineEventLoadSpan"/>.
        /// </summary>
        protected string GetColumnsToSelect(PriorityTimelineEventLoadSpan loadSpan)
        {
            StringBuilder columns = new StringBuilder();
            // The key is always the first column, and the Load paths read it to build each entity.
            columns.AppendFormat("{0}.{1}", PriorityTimelineEventProviderBase.DataDefinitionsBase.Table, PriorityTimelineEventProviderBase.DataDefinitionsBase.Identifier);

            // Each optional column is selected only when it is requested and not dirty, the same
            // test LoadFromReader uses.
            if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", PriorityTimelineEventProviderBase.DataDefinitionsBase.Table, PriorityTimelineEventProviderBase.DataDefinitionsBase.CreatedDate);
            }
            if (loadSpan.Priority.Load && loadSpan.Priority.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", PriorityTimelineEventProviderBase.DataDefinitionsBase.Table, PriorityTimelineEventProviderBase.DataDefinitionsBase.Priority);
            }
            // Only the foreign key column is selected. The referenced Incident, Problem or Change
            // is represented by its key alone.
            if (loadSpan.Incident.Load && loadSpan.Incident.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", PriorityTimelineEventProviderBase.DataDefinitionsBase.Table, PriorityTimelineEventProviderBase.DataDefinitionsBase.IncidentIdentifier);
            }
            if (loadSpan.Problem.Load && loadSpan.Problem.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", PriorityTimelineEventProviderBase.DataDefinitionsBase.Table, PriorityTimelineEventProviderBase.DataDefinitionsBase.ProblemIdentifier);
            }
            if (loadSpan.Change.Load && loadSpan.Change.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", PriorityTimelineEventProviderBase.DataDefinitionsBase.Table, PriorityTimelineEventProviderBase.DataDefinitionsBase.ChangeIdentifier);
            }

            // For example, a span loading only Priority gives "PRIORITY_TIMELINE_EVENTS.ID,
            // PRIORITY_TIMELINE_EVENTS.[PRIORITY]".
            return columns.ToString();
        }
        #endregion


        /// <summary>
        /// Holds the table and column names plus the two resolvers that the query helpers call
        /// through delegates.
        /// </summary>
        internal class DataDefinitionsBase
        {
            /// <summary>
            /// The name of the table.
            /// </summary>
            public const string Table = "PRIORITY_TIMELINE_EVENTS";
            /// <summary>
            /// The primary key column name for the table.
            /// </summary>
            public const string Identifier = "ID";
            /// <summary>
            /// CreatedDate Database Mapping
            /// </summary>
            public const string CreatedDate = "DT_CREATED";
            /// <summary>
            /// Priority Database Mapping
            /// </summary>
            public const string Priority = "PRIORITY";
            /// <summary>
            /// IncidentIdentifier Database Mapping
            /// </summary>
            public const string IncidentIdentifier = "ID_INCIDENT";
            /// <summary>
            /// ProblemIdentifier Database Mapping
            /// </summary>
            public const string ProblemIdentifier = "ID_PROBLEM";
            /// <summary>
            /// ChangeIdentifier Database Mapping
            /// </summary>
            public const string ChangeIdentifier = "ID_CHANGE";

            /// <summary>
            /// Type descriptions used when adding parameters. IdentifierColumn serves both the
            /// where key and updates.
            /// </summary>
            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int);
            public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo(CreatedDate, ParameterType.DateTime, 8);
            public static readonly ColumnInfo PriorityColumn = new ColumnInfo(Priority, ParameterType.Int);
            public static readonly ColumnInfo IncidentIdentifierColumn = new ColumnInfo(IncidentIdentifier, ParameterType.Int);
            public static readonly ColumnInfo ProblemIdentifierColumn = new ColumnInfo(ProblemIdentifier, ParameterType.Int);
            public static readonly ColumnInfo ChangeIdentifierColumn = new ColumnInfo(ChangeIdentifier, ParameterType.Int);


            /// <summary>
            /// Resolve a logical property name to a database column based.  If you specify a <b>tableAlias</b>, it will be prepended to the database column using a '.'.  Otherwise, the default base table name will be used.
            /// </summary>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // Without an alias, columns are qualified with the table name itself.
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                string aliasedTableName = tableAlias + ".";


                // Support for property paths and owned references

                if (valueContainingPropertyName.StartsWith("Incident."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Incident.", string.Empty);

                    // Produces "INCIDENTS__ID_INCIDENT". This has to equal the alias built in
                    // AddJoinsForPropertyName.
                    string resolvedJoinTableAlias = string.Format("{0}__{1}", "INCIDENTS", IncidentIdentifier);

                    // The remainder after "Incident." is resolved against the joined INCIDENTS
                    // alias.
                    return IncidentProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, resolvedJoinTableAlias);
                }
                else if (valueContainingPropertyName.StartsWith("Problem."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Problem.", string.Empty);

                    // Produces "PROBLEMS__ID_PROBLEM", the same alias used for the join.
                    string resolvedJoinTableAlias = string.Format("{0}__{1}", "PROBLEMS", ProblemIdentifier);

                    return ProblemProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, resolvedJoinTableAlias);
                }
                else if (valueContainingPropertyName.StartsWith("Change."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Change.", string.Empty);

                    // Produces "CHANGES__CHANGE", which follows the same "{0}__{1}" pattern as the
                    // join alias.
                    string resolvedJoinTableAlias = string.Format("{0}__{1}", "CHANGES", ChangeIdentifier);

                    return ChangeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, resolvedJoinTableAlias);
                }


                // No joins necessary

                if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    // For example, "Identifier" becomes "PRIORITY_TIMELINE_EVENTS.ID".
                    return valueContainingPropertyName.Replace("Identifier", aliasedTableName + PriorityTimelineEventProviderBase.DataDefinitionsBase.Identifier);
                }
                else if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
                {
                    // For example, "CreatedDate DESC" becomes "PRIORITY_TIMELINE_EVENTS.DT_CREATED
                    // DESC".
                    return valueContainingPropertyName.Replace("CreatedDate", aliasedTableName + PriorityTimelineEventProviderBase.DataDefinitionsBase.CreatedDate);
                }
                else if (valueContainingPropertyName.Equals("Priority") || valueContainingPropertyName.StartsWith("Priority "))
                {
                    // Priority resolves the same way, to the PRIORITY column.
                    return valueContainingPropertyName.Replace("Priority", aliasedTableName + PriorityTimelineEventProviderBase.DataDefinitionsBase.Priority);
                }

                // Any other name ends up here, including a bare "Incident" with no property after
                // it.
                throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }
            /// <summary>
            /// Parses the supplied <b>valueContainingPropertyName</b> and joins tables to the supplied <b>joins</b> list that need to be accessed to resolve the <b>valueContainingPropertyName</b>.
            /// </summary>
            public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
            {
                // Adds a join for each "Incident.", "Problem." or "Change." prefix. Plain property
                // names add nothing.
                string joinTableAlias = null;

                // Without an alias, the join condition refers to the base table.
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                // Support for property paths and owned references
                if (valueContainingPropertyName.StartsWith("Incident."))
                {
                    // Alias format shared with ResolvePropertyName.
                    joinTableAlias = string.Format("{0}__{1}", "INCIDENTS", PriorityTimelineEventProviderBase.DataDefinitionsBase.IncidentIdentifier);
                    // A join is skipped when an existing entry already contains this alias, so
                    // several filters on Incident still produce a single join.
                    if (joins.TrueForAll(delegate(string value) { return (!value.Contains(joinTableAlias)); }))
                    {
                        // For example, an outer join gives " LEFT OUTER JOIN INCIDENTS AS
                        // INCIDENTS__ID_INCIDENT ON PRIORITY_TIMELINE_EVENTS.ID_INCIDENT =
                        // INCIDENTS__ID_INCIDENT.ID".
                        joins.Add
                        (
                            string.Format
                            (
                                " {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                                innerJoin ? "INNER" : "LEFT OUTER",
                                "INCIDENTS",
                                joinTableAlias,
                                tableAlias,
                                PriorityTimelineEventProviderBase.DataDefinitionsBase.IncidentIdentifier,
                                PriorityTimelineEventProviderBase.DataDefinitionsBase.Identifier
                            )
                        );
                    }

                    valueContainingPropertyName = valueContainingPropertyName.Replace("Incident.", string.Empty);
                    // Lets the Incident definitions add any deeper joins, chained from this join's
                    // alias.
                    IncidentProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
                // Problem paths get a join on ID_PROBLEM in the same way.
                if (valueContainingPropertyName.StartsWith("Problem."))
                {
                    joinTableAlias = string.Format("{0}__{1}", "PROBLEMS", PriorityTimelineEventProviderBase.DataDefinitionsBase.ProblemIdentifier);
                    if (joins.TrueForAll(delegate(string value) { return (!value.Contains(joinTableAlias)); }))
                    {
                        joins.Add
                        (
                            string.Format
                            (
                                " {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                                innerJoin ? "INNER" : "LEFT OUTER",
                                "PROBLEMS",
                                joinTableAlias,
                                tableAlias,
                                PriorityTimelineEventProviderBase.DataDefinitionsBase.ProblemIdentifier,
                                PriorityTimelineEventProviderBase.DataDefinitionsBase.Identifier
                            )
                        );
                    }

                    valueContainingPropertyName = valueContainingPropertyName.Replace("Problem.", string.Empty);
                    // Deeper Problem paths are joined from the PROBLEMS alias.
                    ProblemProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
                // Change paths get a join on ID_CHANGE in the same way.
                if (valueContainingPropertyName.StartsWith("Change."))
                {
                    joinTableAlias = string.Format("{0}__{1}", "CHANGES", PriorityTimelineEventProviderBase.DataDefinitionsBase.ChangeIdentifier);
                    if (joins.TrueForAll(delegate(string value) { return (!value.Contains(joinTableAlias)); }))
                    {
                        joins.Add
                        (
                            string.Format
                            (
                                " {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                                innerJoin ? "INNER" : "LEFT OUTER",
                                "CHANGES",
                                joinTableAlias,
                                tableAlias,
                                PriorityTimelineEventProviderBase.DataDefinitionsBase.ChangeIdentifier,
                                PriorityTimelineEventProviderBase.DataDefinitionsBase.Identifier
                            )
                        );
                    }

                    valueContainingPropertyName = valueContainingPropertyName.Replace("Change.", string.Empty);
                    // Deeper Change paths are joined from the CHANGES alias.
                    ChangeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
            }
        }
    }
}

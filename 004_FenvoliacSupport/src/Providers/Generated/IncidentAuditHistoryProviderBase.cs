/*
 * Persists and reads INCIDENT_AUDIT_HISTORY rows by building SQL text at run time and sending it
 * through the shared DataAccessService, with a load span deciding which columns are written or
 * read. Insert and Update emit only columns whose span state is Dirty, while Get, Fill and the
 * Load overloads run a SELECT built by GetSelectStatement and copy the row into an entity through
 * LoadFromReader. LoadCollection and GetCollectionCount serve filtered, sorted or paged lists.
 * Parameters sit on DataAccessService between the AddParameter calls and the Execute, so the
 * methods that add them clear them in a finally block. A failure with SQL Server error 1205, the
 * deadlock victim error, is logged and the same call is run once more with retrying switched off.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// Contains all methods needed to deal with the <see cref="IncidentAuditHistory"/> entity,
    /// including Create, Retrieve, Update, Delete, Fill, etc.
    /// </summary>
    internal abstract class IncidentAuditHistoryProviderBase : ProviderBase
    {
        #region Method - Get
        /// <summary>
        /// Gets the <see cref="IncidentAuditHistory" /> for the given Identifier.
        /// </summary>
        /// <param name="identifier">The Identifier value that will be used in the retrieve process.</param>
        /// <param name="loadSpan">The <see cref="IncidentAuditHistoryLoadSpan" /> to use when loading the incidentAuditHistory.</param>
        /// <returns>The <see cref="IncidentAuditHistory" /> matching the given Identifier.</returns>
        internal virtual IncidentAuditHistory Get(int identifier, IncidentAuditHistoryLoadSpan loadSpan)
        {
            // Validate input parameters
            ValidateIdentifier(identifier);
            // The span is checked before the entity is built, so an invalid span fails here rather
            // than deep inside the SQL building.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // Perform a Load to populate the incidentAuditHistory.
            IncidentAuditHistory incidentAuditHistory = new IncidentAuditHistory(identifier, loadSpan);
            // A fresh entity carrying only the identifier and span is handed to Load, which reads
            // the row into it or throws EntryNotFoundException when no row has that ID.
            return Load(incidentAuditHistory);
        }
        #endregion

        #region Method - Fill
        /// <summary>
        /// Fills the <paramref name="incidentAuditHistory" /> using this <see cref="IncidentAuditHistoryProviderBase" />.
        /// </summary>
        /// <param name="incidentAuditHistory">The <see cref="IncidentAuditHistory"/> that will be populated.</param>
        internal virtual void Fill(IncidentAuditHistoryBase incidentAuditHistory)
        {
            // The result of Load is dropped because the row is copied into the passed entity
            // itself. LoadFromReader casts it to IncidentAuditHistory, so a caller must pass that
            // type and not only the base.
            Load(incidentAuditHistory);
        }
        #endregion

        #region Method - Insert

        /// <summary>
        /// Public entry point that allows one retry on a deadlock; the private overload does the
        /// work.
        /// </summary>
        internal virtual void Insert(IncidentAuditHistory incidentAuditHistory)
        {
            this.Insert(incidentAuditHistory, true);
        }

        /// <summary>
        /// reTryOnSqlException is true on the first attempt and false on the nested retry, which
        /// caps the work at two attempts.
        /// </summary>
        private void Insert(IncidentAuditHistory incidentAuditHistory, bool reTryOnSqlException)
        {
            // Validate input parameters
            ValidateEntity(incidentAuditHistory, "incidentAuditHistory", false);
            // The span is read below to decide which columns go into the INSERT, so it must be
            // valid before any SQL is built.
            ValidateLoadSpan(incidentAuditHistory.LoadSpan, "incidentAuditHistory.LoadSpan");

            // Stays 0 unless the batch runs and the output parameter is read back.
            int identifier = 0;

            try
            {
                // The statement grows in two builders at once, one for the column list and one for
                // the VALUES list, kept in the same order so that each column lines up with its
                // parameter.
                StringBuilder sqlCommand = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);

                // When no field is dirty the row is inserted with DEFAULT VALUES and every column
                // takes its database default.
                if (incidentAuditHistory.LoadSpan.IsDirty)
                {
                    sqlCommand.Append(" (");
                    StringBuilder parameterNames = new StringBuilder(" VALUES (");

                    // Only fields whose span state is Dirty are written, so properties never set
                    // on the entity are left to the database.
                    if (incidentAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
                    {
                        // DateTime.MinValue stands for "no date" and is stored as NULL;
                        // LoadFromReader uses the same value as its fallback when reading, so the
                        // two sides agree.
                        if (incidentAuditHistory.CreatedDate == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, incidentAuditHistory.CreatedDate);
                        }

                        sqlCommand.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
                        parameterNames.Append("@CreatedDate,");
                    }
                    // A null Entry is sent as DBNull, since a plain null would not be sent as a
                    // database NULL.
                    if (incidentAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
                    {
                        if (incidentAuditHistory.Entry == null)
                        {
                            DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, incidentAuditHistory.Entry);
                        }

                        sqlCommand.AppendFormat("[{0}],", DataDefinitionsBase.Entry);
                        parameterNames.Append("@Entry,");
                    }
                    // Same null-to-DBNull mapping as Entry, for the INCIDENT_NUMBER column.
                    if (incidentAuditHistory.LoadSpan.IncidentNumber.State == LoadSpanState.Dirty)
                    {
                        if (incidentAuditHistory.IncidentNumber == null)
                        {
                            DataAccessService.AddParameter("@IncidentNumber", DataDefinitionsBase.IncidentNumberColumn, System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@IncidentNumber", DataDefinitionsBase.IncidentNumberColumn, incidentAuditHistory.IncidentNumber);
                        }

                        sqlCommand.AppendFormat("[{0}],", DataDefinitionsBase.IncidentNumber);
                        parameterNames.Append("@IncidentNumber,");
                    }
                    // An owner that is missing or not yet saved has no usable key, so ID_OWNER is
                    // written as NULL instead of a placeholder identifier.
                    if (incidentAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
                    {
                        if (incidentAuditHistory.Owner == null || incidentAuditHistory.Owner.IsNew)
                        {
                            DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, incidentAuditHistory.Owner.Identifier);
                        }

                        sqlCommand.AppendFormat("[{0}],", DataDefinitionsBase.OwnerIdentifier);
                        parameterNames.Append("@OwnerIdentifier,");
                    }

                    // Each branch leaves a trailing comma. For example, with CreatedDate and Entry
                    // dirty the text becomes INSERT INTO INCIDENT_AUDIT_HISTORY
                    // ([DT_CREATED],[ENTRY]) VALUES (@CreatedDate,@Entry) once the commas are
                    // removed and the brackets are closed.
                    sqlCommand.Remove(sqlCommand.Length - 1, 1);
                    parameterNames.Remove(parameterNames.Length - 1, 1);
                    parameterNames.Append(")");
                    sqlCommand.Append(")");
                    // The VALUES part is attached only after both lists are closed, so the column
                    // list and the parameter list end up in one statement.
                    sqlCommand.Append(parameterNames.ToString());
                }
                else
                {
                    sqlCommand.Append(" DEFAULT VALUES");
                }

                // Output parameter that carries the new row's key back out of the batch; it is
                // added in both branches so the SET below always has a target.
                DataAccessService.AddParameter("@identifier", System.Data.ParameterDirection.Output, ParameterType.Int32, 4);

                // SCOPE_IDENTITY() returns the identity value created by this INSERT in the same
                // scope, so identity values produced elsewhere in the session are not picked up.
                sqlCommand.Append(" SET @identifier = SCOPE_IDENTITY()");

                // Runs the INSERT and the SET as one batch, so the output parameter is filled
                // before Execute returns.
                DataAccessService.Execute(CommandType.Text, sqlCommand.ToString());
                DataAccessService.GetParameterValue("@identifier", out identifier);
            }
            catch (SqlException sqlException)
            {
                // Only error 1205 on the first attempt is retried; any other SqlException, or a
                // second deadlock, is rethrown to the caller.
                if (reTryOnSqlException && (sqlException.Number == 1205))
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
                                Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

                    // The retry adds every parameter again, so the current set is removed first to
                    // avoid registering the same names twice.
                    DataAccessService.ClearParameters();
                    Insert(incidentAuditHistory, false);
                    // The nested call has already set the identifier, so returning here stops the
                    // SetIdentifier below from overwriting it with this frame's 0.
                    return;
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Runs on success, on rethrow and after the retry, so no parameter outlives this
                // call on the shared DataAccessService.
                DataAccessService.ClearParameters();
            }

            // Reached only when the batch succeeded in this frame; the entity takes the database
            // key and from then on can be updated or loaded by ID.
            incidentAuditHistory.SetIdentifier(identifier);
        }
        #endregion

        #region Method - Update

        /// <summary>
        /// Public entry point that allows one retry on a deadlock; the private overload does the
        /// work.
        /// </summary>
        internal virtual void Update(IncidentAuditHistory incidentAuditHistory)
        {
            this.Update(incidentAuditHistory, true);
        }

        /// <summary>
        /// reTryOnSqlException is true on the first attempt and false on the nested retry, so an
        /// UPDATE runs at most twice.
        /// </summary>
        private void Update(IncidentAuditHistory incidentAuditHistory, bool reTryOnSqlException)
        {
            // Validate input parameters
            ValidateEntity(incidentAuditHistory, "incidentAuditHistory");
            ValidateLoadSpan(incidentAuditHistory.LoadSpan, "incidentAuditHistory.LoadSpan");

            // When the span reports nothing dirty, no SQL runs and no parameters are added.
            if (!((IncidentAuditHistoryLoadSpanBase)incidentAuditHistory.LoadSpan).IsBaseDirty) return; // Nothing to update

            // Build up the UPDATE statement based on what values are on the incidentAuditHistory
            StringBuilder sqlCommand = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");

            // Every dirty field adds one "[column] = @param," pair, for example "UPDATE
            // INCIDENT_AUDIT_HISTORY SET [ENTRY] = @Entry" when only Entry changed.
            try
            {
                if (incidentAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
                {
                    // Same DateTime.MinValue-to-NULL mapping as in Insert, so an unset date is
                    // cleared in the row.
                    if (incidentAuditHistory.CreatedDate == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, incidentAuditHistory.CreatedDate);
                    }

                    sqlCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
                }
                if (incidentAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, incidentAuditHistory.Entry);
                    sqlCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.Entry, " = @Entry,");
                }
                if (incidentAuditHistory.LoadSpan.IncidentNumber.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@IncidentNumber", DataDefinitionsBase.IncidentNumberColumn, incidentAuditHistory.IncidentNumber);
                    sqlCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.IncidentNumber, " = @IncidentNumber,");
                }
                if (incidentAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
                {

                    // A new owner has no saved key, so the foreign key is set to NULL.
                    if (incidentAuditHistory.Owner.IsNew)
                    {
                        DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, incidentAuditHistory.Owner.Identifier);
                    }

                    sqlCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.OwnerIdentifier, " = @OwnerIdentifier,");
                }

                // Drops the trailing comma left by the last SET pair.
                sqlCommand.Remove(sqlCommand.Length - 1, 1);

                // The row is found by its ID, so the entity must already hold the identifier given
                // by Insert or Load.
                sqlCommand.Append(" WHERE " + DataDefinitionsBase.Identifier + " = @identifier");

                // @identifier is added last, after the SET parameters, and is bound to the
                // entity's current Identifier.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentAuditHistory.Identifier);
                DataAccessService.Execute(CommandType.Text, sqlCommand.ToString());
            }
            catch (SqlException sqlException)
            {
                // As in Insert, only a first-attempt deadlock is retried; the retry rebuilds the
                // SET list from the same span states.
                if (reTryOnSqlException && (sqlException.Number == 1205))
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
                                Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

                    // The retry adds all parameters again, so the old ones are removed first.
                    DataAccessService.ClearParameters();
                    Update(incidentAuditHistory, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Clears parameters on every exit, including after the nested retry.
                DataAccessService.ClearParameters();
            }
        }
        #endregion

        #region Method - Load
        /// <summary>
        /// Loads a single row by the entity's identifier; used by Get and Fill.
        /// </summary>
        protected IncidentAuditHistory Load(IncidentAuditHistoryBase incidentAuditHistory)
        {
            // Validate input parameters
            ValidateEntity(incidentAuditHistory, "incidentAuditHistory");

            // The condition is qualified with the table name, so it stays unambiguous if the query
            // also brings in joined tables.
            EntityQuery entityQuery = new EntityQuery();
            entityQuery.CustomWhereCondition = DataDefinitionsBase.Table + "." + DataDefinitionsBase.Identifier + " = @identifier";

            try
            {
                // The parameter must be registered before the inner Load runs the SELECT, since
                // GetReader sends whatever parameters DataAccessService holds at that moment.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentAuditHistory.Identifier);
                // The inner Load does not clear parameters, so on a deadlock retry @identifier is
                // still present for the second SELECT.
                return Load(incidentAuditHistory, entityQuery);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }
        #endregion

        #region Method - Load(by EntityQuery)
        /// <summary>
        /// Public form that allows one retry on a deadlock.
        /// </summary>
        protected IncidentAuditHistory Load(IncidentAuditHistoryBase incidentAuditHistory, EntityQuery entityQuery)
        {
            return Load(incidentAuditHistory, entityQuery, true);
        }

        /// <summary>
        /// Fills an existing entity from the first row returned by the query; any later rows are
        /// ignored.
        /// </summary>
        private IncidentAuditHistory Load(IncidentAuditHistoryBase incidentAuditHistory, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            // Validate input parameters
            ValidateEntity(incidentAuditHistory, "incidentAuditHistory");

            IDataReader reader = null;
            try
            {
                // The entity's own span decides which columns are selected and read.
                reader = this.GetReader(incidentAuditHistory.LoadSpan, entityQuery);

                // A missing row is an error here, unlike the span-based Load below, which returns
                // null.
                if (reader != null && reader.Read())
                {
                    return LoadFromReader((IncidentAuditHistory)incidentAuditHistory, reader);
                }
                else
                {
                    // The message and the Identifier detail let the caller tell which ID failed.
                    EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                    entryNotFoundException.AdditionalInformation.Add("Identifier", incidentAuditHistory.Identifier.ToString());
                    throw entryNotFoundException;
                }
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && (sqlException.Number == 1205))
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                                Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

                    // The reader is closed before the retry opens a new one, so two open readers
                    // from this path never exist at once.
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // Retries with the same query and parameters, and retrying off.
                    return this.Load(incidentAuditHistory, entityQuery, false);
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
        #endregion

        #region Method - Load(by IncidentAuditHistoryLoadSpan)
        /// <summary>
        /// Public form that allows one retry on a deadlock.
        /// </summary>
        protected IncidentAuditHistory Load(IncidentAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return Load(loadSpan, entityQuery, true);
        }

        /// <summary>
        /// Builds a new entity from the first matching row; suited to queries whose result is not
        /// known by ID in advance.
        /// </summary>
        private IncidentAuditHistory Load(IncidentAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            // Validate input parameters
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            try
            {
                // Uses the two-argument GetReader, which applies a 30-second command timeout.
                reader = this.GetReader(loadSpan, entityQuery);

                if (reader != null && reader.Read())
                {
                    // The entity's identifier is read from the ID column, which GetColumnsToSelect
                    // always includes; 0 is the fallback given to GetValueFromReader.
                    return LoadFromReader(new IncidentAuditHistory(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
                }
                else
                {
                    // No matching row gives null, not an exception.
                    return null;
                }
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && (sqlException.Number == 1205))
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                                Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

                    // Closes the failed reader before the single retry.
                    if (reader != null)
                    {
                        reader.Close();
                    }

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
                {
                    reader.Close();
                }
            }
        }
        #endregion

        #region Method - GetCollection(s)

        #region Method - GetCollection(by EntityQuery)
        /// <summary>
        /// With no query there is no SqlTimeout to read, so 30 seconds is used.
        /// </summary>
        protected virtual IncidentAuditHistoryCollection LoadCollection(IncidentAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
        {
            if (entityQuery != null)
                return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
            else
                return LoadCollection(loadSpan, entityQuery, 30);

        }
        #endregion

        #region Method - GetCollection(by EntityQuery, CommandTimeout)
        /// <summary>
        /// Public form that allows one retry on a deadlock.
        /// </summary>
        protected virtual IncidentAuditHistoryCollection LoadCollection(IncidentAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Reads every row the query returns into a new collection; a query with no rows gives an
        /// empty collection rather than null.
        /// </summary>
        private IncidentAuditHistoryCollection LoadCollection(IncidentAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            // Validate input parameters
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            IncidentAuditHistoryCollection incidentAuditHistoryCollection = new IncidentAuditHistoryCollection();

            try
            {
                reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

                if (reader != null && reader.Read())
                {
                    // IsLoading is set while rows are added and cleared after the last one.
                    incidentAuditHistoryCollection.IsLoading = true;
                    IncidentAuditHistory incidentAuditHistory;
                    // The do-while is used because the first Read has already moved to row one; a
                    // plain while would skip that row.
                    do
                    {
                        // Each row gets its own entity sharing the same span, keyed by the row's
                        // ID column.
                        incidentAuditHistory = new IncidentAuditHistory(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

                        incidentAuditHistoryCollection.Add(LoadFromReader(incidentAuditHistory, reader));
                    }
                    while (reader.Read());
                    incidentAuditHistoryCollection.IsLoading = false;
                }

                return incidentAuditHistoryCollection;
            }
            catch (SqlException sqlException)
            {
                // A first-attempt deadlock is retried with the same span, query and timeout; the
                // retry fills a new collection, so rows from the failed attempt are not kept.
                if (reTryOnSqlException && (sqlException.Number == 1205))
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                                Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // The retry returns its own collection, which replaces the partly filled one.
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
                {
                    reader.Close();
                }
            }
        }
        #endregion

        #region Method - GetCollectionCount(by EntityQuery)
        /// <summary>
        /// With no query the count covers the whole table and uses a 30-second timeout.
        /// </summary>
        internal int GetCollectionCount(EntityQuery entityQuery)
        {
            if (entityQuery != null)
                return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
            else
                return GetCollectionCount(entityQuery, 30);
        }
        #endregion

        #region Method - GetCollectionCount(by EntityQuery, CommandTimeout)
        /// <summary>
        /// Public form that allows one retry on a deadlock.
        /// </summary>
        internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
        {
            return GetCollectionCount(entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Gets the number of IncidentAuditHistory items.
        /// </summary>
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            // The count uses the same join and where text as GetSelectStatement, so it matches the
            // rows a non-paged LoadCollection with the same query would return.
            StringBuilder sqlCommand = new StringBuilder();

            // Gives, for example, "SELECT COUNT(INCIDENT_AUDIT_HISTORY.ID) FROM
            // INCIDENT_AUDIT_HISTORY", followed by any joins and the where clause.
            sqlCommand.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // Add the join and where clause info to the SQL statement if the EntityQuery is not null.
            if (entityQuery != null)
            {
                // Joins are needed when the filter names owner properties such as "Owner.x", which
                // resolve against the joined owner table.
                sqlCommand.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
                sqlCommand.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            try
            {
                // ExecuteScalar returns the single COUNT value, which is unboxed to int here.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, sqlCommand.ToString(), commandTimeout);
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && (sqlException.Number == 1205))
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                                Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

                    // No reader is held here, so nothing needs closing before the retry.
                    return this.GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
        }
        #endregion

        #endregion

        #region Method - GetReader
        /// <summary>
        /// Always uses a 30-second timeout, whatever SqlTimeout the query holds.
        /// </summary>
        protected IDataReader GetReader(IncidentAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return this.GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Returns an open reader; the caller owns it and must close it, as every Load path here
        /// does in its finally block.
        /// </summary>
        protected IDataReader GetReader(IncidentAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            // Validate input parameters
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            // Any parameters already on DataAccessService, such as @identifier from Load, go with
            // this statement.
            string selectStatement = GetSelectStatement(loadSpan, entityQuery);
            DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
            return reader;
        }
        #endregion

        #region Method - LoadFromReader
        /// <summary>
        /// Copies the current reader row into the entity for each field the span asks to load; the
        /// reader must already sit on a row.
        /// </summary>
        protected IncidentAuditHistory LoadFromReader(IncidentAuditHistory incidentAuditHistory, IDataReader reader)
        {
            // Validate input parameters
            ValidateEntity(incidentAuditHistory, "incidentAuditHistory");

            // When the span does not ask for properties, the entity is returned holding only its
            // identifier.
            if (incidentAuditHistory.LoadSpan.LoadProperties)
            {
                // The loading status is set around the property assignments and cleared
                // afterwards, so these assignments are marked apart from changes made by user
                // code.
                incidentAuditHistory.SetLoadingStatus(true);

                // Dirty fields are skipped so unsaved edits are kept. GetColumnsToSelect leaves
                // the same columns out, and the two tests must stay in step or a column would be
                // read that was never selected.
                if (incidentAuditHistory.LoadSpan.CreatedDate.Load && (incidentAuditHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty))
                {
                    // A NULL or missing date comes back as DateTime.MinValue, the same value
                    // Insert and Update write back as NULL.
                    incidentAuditHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedDate, DateTime.MinValue);
                }
                if (incidentAuditHistory.LoadSpan.Entry.Load && (incidentAuditHistory.LoadSpan.Entry.State != LoadSpanState.Dirty))
                {
                    // Text columns fall back to string.Empty rather than null.
                    incidentAuditHistory.Entry = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Entry, string.Empty);
                }
                if (incidentAuditHistory.LoadSpan.IncidentNumber.Load && (incidentAuditHistory.LoadSpan.IncidentNumber.State != LoadSpanState.Dirty))
                {
                    incidentAuditHistory.IncidentNumber = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IncidentNumber, string.Empty);
                }
                if (incidentAuditHistory.LoadSpan.Owner.Load && (incidentAuditHistory.LoadSpan.Owner.State != LoadSpanState.Dirty))
                {
                    // 0 is also the fallback given to GetValueFromReader for this column.
                    int ownerIdentifier = 0;
					ownerIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OwnerIdentifier, 0);
					// A positive key means an owner is set; 0 or less is treated as no owner.
					if (ownerIdentifier > 0)
					{
                    	// An owner object already holding the same key is kept, so anything loaded
                    	// into it earlier is not thrown away.
                    	if (ownerIdentifier != incidentAuditHistory.Owner.Identifier)
                    	{
                        	// A new owner object is created with only its key; the
                        	// representative's other data is not read here.
                        	incidentAuditHistory.Owner = new SupportRepresentative(ownerIdentifier);
                    	}
					}
					else
					{
						// With no key, the owner becomes an empty representative, so the Owner
						// property is never left null after a load.
						incidentAuditHistory.Owner = new SupportRepresentative();
					}
                }

                incidentAuditHistory.SetLoadingStatus(false);
            }

            return incidentAuditHistory;
        }
        #endregion

        #region Used for Loading without the Generated Code

        #region Method - GetSelectStatement
        /// <summary>
        /// Builds the full SELECT text for a span and an optional query, including the joins,
        /// filter, sort and optional ROW_NUMBER paging.
        /// </summary>
        protected string GetSelectStatement(IncidentAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Validate input parameters
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder sqlCommand = new StringBuilder("SELECT ");

            // The column list is kept in a variable because it is used again for the outer SELECT
            // when paging.
            string columnNames = GetColumnsToSelect(loadSpan);
            sqlCommand.Append(columnNames);

            // If an entity query is to be used, then we need to add the RowNum calculation to the select statement
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // ROW_NUMBER needs an ORDER BY, so with no sort expression the rows are numbered
                // by ID.
                sqlCommand.Append(", ROW_NUMBER() OVER(ORDER BY ");

                if (string.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    sqlCommand.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
                }
                else
                {
                    // Sort text in property names, such as "CreatedDate DESC", is turned into
                    // column names by ResolvePropertyName.
                    sqlCommand.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
                }
                sqlCommand.Append(") as RowNum");
            }

            // Build the FROM clause
            sqlCommand.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

            // Add the join and where clause info to the SQL statement if the EntityQuery is not null.
            if (entityQuery != null)
            {
                // Joins come before the where clause, so filters on owner properties can refer to
                // the joined alias.
                sqlCommand.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
                sqlCommand.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            // Add the ORDER BY clause...if we are NOT using paging (which will take care of adding the ORDER BY clause itself)
            if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
            {
                // Under paging the ORDER BY is left out here because ROW_NUMBER carries the order
                // and SQL Server does not accept ORDER BY in a derived table without TOP.
                sqlCommand.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
            }

            // If an entity query is to be used, then we need to perform another select statement for the paging
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // The inner query becomes a derived table. It is aliased with the table name
                // below, so qualified names in columnNames such as INCIDENT_AUDIT_HISTORY.ID still
                // resolve in the outer SELECT.
                sqlCommand.Insert(0, string.Format("SELECT {0} FROM (", columnNames));
                // StartRowIndex counts from 0 and RowNum from 1. For example, StartRowIndex 20 and
                // MaximumRows 10 give BETWEEN 21 AND 30, the eleventh ten-row page.
                sqlCommand.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            // Query text from the EntityQuery and the paging numbers are placed into the SQL as
            // text, not as parameters.
            return sqlCommand.ToString();
        }
        #endregion

        #region Method - GetColumnsToSelect
        /// <summary>
        /// Gets a comma seperate list of columns to select.
        /// </summary>
        /// <param name="loadSpan">Used to determine the columns to select.</param>
        /// <returns>A comma seperate list of columns to select.</returns>
		protected string GetColumnsToSelect(IncidentAuditHistoryLoadSpan loadSpan)
        {
            // ID is always selected first, so every reader has the key that Load and
            // LoadCollection use to build entities.
            StringBuilder columnsToSelect = new StringBuilder();

            columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // Each column is selected only when the span asks to load it and it holds no unsaved
            // change, the same test LoadFromReader uses.
            if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
            }
            if (loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Entry);
            }
            if (loadSpan.IncidentNumber.Load && loadSpan.IncidentNumber.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IncidentNumber);
            }
            // For the owner, only the ID_OWNER key is selected; the representative's own columns
            // are not.
            if (loadSpan.Owner.Load && loadSpan.Owner.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OwnerIdentifier);
            }

            // For example, a span loading only CreatedDate gives "INCIDENT_AUDIT_HISTORY.ID,
            // INCIDENT_AUDIT_HISTORY.[DT_CREATED]".
            return columnsToSelect.ToString();
        }
        #endregion

        #region Class - DataDefinitions
        /// <summary>
        /// Contains the table and column names (and info) for the INCIDENT_AUDIT_HISTORY database table.  Also contains methods/info used for dynamic sql generation.
        /// </summary>
        internal class DataDefinitionsBase
        {
            /// <summary>
            /// The table name for the INCIDENT_AUDIT_HISTORY used in database statements.
            /// </summary>
            public const string Table = "INCIDENT_AUDIT_HISTORY";

            /// <summary>
            /// The <see cref="ColumnInfo" /> for the INCIDENT_AUDIT_HISTORY.ID database column.
            /// </summary>
            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
            /// <summary>
            /// The column name for the INCIDENT_AUDIT_HISTORY.ID database column.
            /// </summary>
            public const string Identifier = "ID";
            /// <summary>
            /// The <see cref="ColumnInfo" /> for the INCIDENT_AUDIT_HISTORY.DT_CREATED database column.
            /// </summary>
            public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);
            /// <summary>
            /// The column name for the INCIDENT_AUDIT_HISTORY.DT_CREATED database column.
            /// </summary>
            public const string CreatedDate = "DT_CREATED";
            /// <summary>
            /// The <see cref="ColumnInfo" /> for the INCIDENT_AUDIT_HISTORY.ENTRY database column.
            /// </summary>
            public static readonly ColumnInfo EntryColumn = new ColumnInfo("ENTRY", ParameterType.String);
            /// <summary>
            /// The column name for the INCIDENT_AUDIT_HISTORY.ENTRY database column.
            /// </summary>
            public const string Entry = "ENTRY";
            /// <summary>
            /// The <see cref="ColumnInfo" /> for the INCIDENT_AUDIT_HISTORY.INCIDENT_NUMBER database column.
            /// </summary>
            public static readonly ColumnInfo IncidentNumberColumn = new ColumnInfo("INCIDENT_NUMBER", ParameterType.AnsiString, 50);
            /// <summary>
            /// The column name for the INCIDENT_AUDIT_HISTORY.INCIDENT_NUMBER database column.
            /// </summary>
            public const string IncidentNumber = "INCIDENT_NUMBER";
            /// <summary>
            /// The <see cref="ColumnInfo" /> for the INCIDENT_AUDIT_HISTORY.ID_OWNER database column.
            /// </summary>
            public static readonly ColumnInfo OwnerIdentifierColumn = new ColumnInfo("ID_OWNER", ParameterType.Int32);
            /// <summary>
            /// The column name for the INCIDENT_AUDIT_HISTORY.ID_OWNER database column.
            /// </summary>
            public const string OwnerIdentifier = "ID_OWNER";

            #region Method - ResolvePropertyName
            /// <summary>
            /// Maps a property name at the start of sort or filter text to a qualified column. For
            /// example, "CreatedDate DESC" with no alias becomes "INCIDENT_AUDIT_HISTORY.DT_CREATED
            /// DESC".
            /// </summary>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // An empty alias means the base table itself.
                if (String.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                string tableAliasPrefix = tableAlias + ".";

                // "Owner." text is handed to the representative's resolver with the same alias
                // AddJoinsForPropertyName gives the owner join, so the resolved column points into
                // that joined table.
                if (valueContainingPropertyName.StartsWith("Owner."))
                {
                    // Strip out this prefix
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", String.Empty);

                    // The alias is the representative table name, two underscores and ID_OWNER,
                    // and it must match the alias built in AddJoinsForPropertyName.
                    return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, OwnerIdentifier));
                }
                else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    // Replace acts on every occurrence of the word in the text, not only the
                    // leading one.
                    return valueContainingPropertyName.Replace("Identifier", tableAliasPrefix + Identifier);
                }
                else if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
                {
                    return valueContainingPropertyName.Replace("CreatedDate", tableAliasPrefix + CreatedDate);
                }
                else if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
                {
                    return valueContainingPropertyName.Replace("Entry", tableAliasPrefix + Entry);
                }
                else if (valueContainingPropertyName.Equals("IncidentNumber") || valueContainingPropertyName.StartsWith("IncidentNumber "))
                {
                    return valueContainingPropertyName.Replace("IncidentNumber", tableAliasPrefix + IncidentNumber);
                }
                else
                {
                    // Names not listed above, including "Owner" without a dot, are rejected here.
                    throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
                }
            }
            #endregion

            #region Method - AddJoinsForPropertyName
            /// <summary>
            /// Adds to joins the owner join needed by "Owner." text and leaves the list unchanged
            /// for every other property.
            /// </summary>
            public static void AddJoinsForPropertyName(string valueContainingPropertyName, System.Collections.Generic.List<string> joins, bool innerJoin, string tableAlias)
            {
                // As in ResolvePropertyName, an empty alias means the base table.
                if (String.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                // Only owner properties need a join; this entity's own columns are already in the
                // base table.
                if (valueContainingPropertyName.StartsWith("Owner."))
                {
                    // Same alias form as in ResolvePropertyName, so resolved columns and the join
                    // refer to one name.
                    string joinTableAlias = String.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, OwnerIdentifier);

                    // The join is added only if no entry already holds this alias, so sorting and
                    // filtering on several owner properties still yields a single join.
                    if (joins.TrueForAll(delegate (string value) { return !value.Contains(joinTableAlias); }))
                    {
                        // No join was found for the related table name. So add a join for it.
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, OwnerIdentifier, Identifier));
                    }

                    // Strip out this prefix
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", String.Empty);

                    // Call the AddJoinsForPropertyName for the related entity that will add any joins it needs.
                    SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
            }
            #endregion
        }
        #endregion

        #endregion
    }
}

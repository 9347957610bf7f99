/*
 * Reads and writes rows of the IMPACT table for Impact entities by building SQL text at run time
 * and running it through the shared DataAccessService. A load span decides which of the NAME,
 * POSITION and PENDING_DELETION columns are selected, read back, inserted or updated. Columns in
 * the Dirty state are written by Insert and Update and are never selected or overwritten by a
 * read. Named parameters are added to DataAccessService before a statement runs and cleared in a
 * finally block afterwards. Insert, Update, the loads and the count retry once, with a logged
 * warning, when SQL Server reports error 1205.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.Data.Access;

using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using GE = Fenvolia.cSupport.Entities;
using GEG = Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// This is the base class declaring all of
    /// the CRUD (Create, Read, Update, Delete) operations on the Impact Entity in your
    /// application.
    /// </summary>
    internal abstract class ImpactProviderBase : ProviderBase
    {
        #region Provider Methods

        /// <summary>
        /// Gets an instance of the Impact by its primary key.
        /// </summary>
        /// <param name="identifier">The primary key the instance is retrieved with.</param>
        /// <param name="loadSpan">Specifies how much information to fill the ImpactLoadSpan with.</param>
        /// <returns>An Impact instance.</returns>
        internal virtual GE.Impact Get(int identifier, GE.LoadSpans.ImpactLoadSpan loadSpan)
        {
            // Both checks run before any SQL is built; the entity is then created with the
            // caller's span so that Load selects and fills only the columns that span asks for.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            GE.Impact entity = new GE.Impact(identifier, loadSpan);
            // Load throws EntryNotFoundException when no row has this identifier, so this method
            // returns a filled entity or throws, never null.
            return Load(entity);
        }

        /// <summary>
        /// Fills the supplied <see cref="GE.Impact"/> based
        /// on its current identifier.
        ///
        /// It uses the LoadSpan property of the Impact entity to determine
        /// how much information to pull in to the supplied Entity.
        /// </summary>
        /// <param name="impact">
        /// The Impact which contains the Identifier used to
        /// fill in the supplied Entity. It will also be used to fill (dependant
        /// upon the LoadSpan).
        ///
        /// Note: This instance will contain all the information after this operation.
        /// </param>
        internal virtual void Fill(GEG.ImpactBase impact)
        {
            // The return value of Load is discarded because Load fills the passed object in place;
            // the object must be a GE.Impact at run time, since Load casts it before reading.
            Load(impact);
        }

        /// <summary>
        /// Inserts the supplied <see cref="GE.Impact"/>.
        /// </summary>
        /// <param name="impact">
        /// The Impact instance to use for the Data operation.
        /// NOTE: The identifier of this instance will be filled upon successful
        /// completion of this operation.
        /// </param>
        internal virtual void Insert(GE.Impact impact)
        {
            // Public entry that allows exactly one retry; on the retry the private overload is
            // called with false, so a second deadlock is rethrown.
            Insert(impact, true);
        }

        /// <summary>
        /// Inserts the supplied <see cref="GE.Impact"/>.
        /// </summary>
        private void Insert(GE.Impact impact, bool reTryOnSqlException)
        {
            ValidateEntity(impact, "impact", false);
            ValidateLoadSpan(impact.LoadSpan, "impact.LoadSpan");

            // Stays 0 unless the statement completes and the output parameter is read back.
            int newIdentifier = 0;
            try
            {
                StringBuilder sql = new StringBuilder("INSERT INTO IMPACT");

                // Only columns whose load-span state is Dirty are listed; when the span is not
                // dirty at all the row is inserted with the table's DEFAULT VALUES instead.
                if (impact.LoadSpan.IsDirty)
                {
                    sql.Append(" (");
                    StringBuilder valuesSql = new StringBuilder(" VALUES (");

                    if (impact.LoadSpan.Name.State == LoadSpanState.Dirty)
                    {
                        // A null Name is sent as DBNull.Value so the column receives SQL NULL.
                        if (impact.Name == null)
                        {
                            DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, impact.Name);
                        }
                        // Each dirty column adds its bracketed name to the column list and its
                        // placeholder to the values list, both with a trailing comma, so the two
                        // lists stay in the same order.
                        sql.AppendFormat("[{0}],", DataDefinitionsBase.NameColumn.ColumnName);
                        valuesSql.Append("@Name,");
                    }

                    if (impact.LoadSpan.Position.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, impact.Position);
                        sql.AppendFormat("[{0}],", DataDefinitionsBase.PositionColumn.ColumnName);
                        valuesSql.Append("@Position,");
                    }

                    if (impact.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, impact.PendingDeletion);
                        sql.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletionColumn.ColumnName);
                        valuesSql.Append("@PendingDeletion,");
                    }


                    // Remove trailing ,
                    sql.Remove(sql.Length - 1, 1);
                    // Drops the last comma from the values list; with Name and Position dirty the
                    // statement becomes INSERT INTO IMPACT ([NAME],[POSITION]) VALUES
                    // (@Name,@Position).
                    valuesSql.Remove(valuesSql.Length - 1, 1);
                    valuesSql.Append(")");
                    sql.Append(")");
                    sql.Append(valuesSql.ToString());
                }
                else
                {
                    sql.Append(" DEFAULT VALUES");
                }

                // The batch assigns SCOPE_IDENTITY(), the identity value generated in the current
                // scope by this INSERT, to an Int32 output parameter of size 4, which is read back
                // after execution.
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
                sql.Append(" SET @identifier = SCOPE_IDENTITY()");

                DataAccessService.Execute(CommandType.Text, sql.ToString());
                DataAccessService.GetParameterValue("@identifier", out newIdentifier);
            }
            catch (SqlException sqlEx)
            {
                // 1205 is the SQL Server error for the transaction chosen as deadlock victim; any
                // other SqlException, or a second 1205 during the retry, is rethrown unchanged.
                if (reTryOnSqlException && sqlEx.Number == 1205)
                {
                    LoggingManager.Publish(string.Format(
                        "A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
                        Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Warning);
                    // Parameters are cleared first because the retried call adds every column
                    // parameter and @identifier again from scratch.
                    DataAccessService.ClearParameters();
                    Insert(impact, false);
                    // Returning here skips SetIdentifier below: the nested call has already set
                    // the new identifier, while newIdentifier in this frame is still 0.
                    return;
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Runs after success, failure and retry alike, so no parameters stay on the shared
                // DataAccessService for the next command.
                DataAccessService.ClearParameters();
            }

            // Reached only when the INSERT succeeded on this call; writes the generated identity
            // back onto the entity.
            impact.SetIdentifier(newIdentifier);
        }

        /// <summary>
        /// Updates the supplied <see cref="GE.Impact"/>.
        /// </summary>
        /// <param name="impact">The Impact instance to use for the Data operation.</param>
        internal virtual void Update(GE.Impact impact)
        {
            // Allows one deadlock retry, as Insert does.
            Update(impact, true);
        }

        /// <summary>
        /// Updates the supplied <see cref="GE.Impact"/>.
        /// </summary>
        private void Update(GE.Impact impact, bool reTryOnSqlException)
        {
            ValidateEntity(impact, "impact");
            ValidateLoadSpan(impact.LoadSpan, "impact.LoadSpan");

            // Nothing is sent when the span's IsBaseDirty flag is false, so an unchanged entity
            // causes no database round trip.
            if (!impact.LoadSpan.IsBaseDirty)
            {
                return;
            }

            // The SET list is built from Dirty columns only, each as [COLUMN] = @Param followed by
            // a comma.
            StringBuilder sql = new StringBuilder("UPDATE IMPACT SET ");
            try
            {
                if (impact.LoadSpan.Name.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, impact.Name);
                    sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.NameColumn.ColumnName, " = @Name,");
                }

                if (impact.LoadSpan.Position.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, impact.Position);
                    sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.PositionColumn.ColumnName, " = @Position,");
                }

                if (impact.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, impact.PendingDeletion);
                    sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletionColumn.ColumnName, " = @PendingDeletion,");
                }

                // Remove trailing ,
                sql.Remove(sql.Length - 1, 1);
                // With only Position dirty the text becomes UPDATE IMPACT SET [POSITION] =
                // @Position WHERE ID = @identifier.
                sql.Append(" WHERE ID = @identifier");

                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, impact.Identifier);

                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            catch (SqlException sqlEx)
            {
                if (reTryOnSqlException && sqlEx.Number == 1205)
                {
                    LoggingManager.Publish(string.Format(
                        "A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
                        Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Warning);
                    DataAccessService.ClearParameters();
                    // Unlike Insert there is no return after the retry, but nothing follows the
                    // try statement, so the method ends the same way.
                    Update(impact, false);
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

        /// <summary>
        /// Loads a data entity.
        /// </summary>
        /// <param name="impact">The impact.</param>
        /// <returns>
        /// Provides an instance of <see cref="GE.Impact"/> with the
        /// data loaded into it.
        /// </returns>
        protected GE.Impact Load(GEG.ImpactBase impact)
        {
            ValidateEntity(impact, "impact");

            EntityQuery query = new EntityQuery();
            // The condition is table-qualified as IMPACT.ID = @identifier and is rendered into the
            // WHERE clause of the SELECT that GetSelectStatement builds.
            query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            try
            {
                // The parameter must be registered before the inner Load runs the SELECT, and it
                // stays registered through that method's deadlock retry because it is cleared only
                // in this finally block.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, impact.Identifier);
                return Load(impact, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads into an existing entity with any query, enabling the single deadlock retry.
        /// </summary>
        protected GE.Impact Load(GEG.ImpactBase impact, EntityQuery entityQuery)
        {
            return Load(impact, entityQuery, true);
        }

        private GE.Impact Load(GEG.ImpactBase impact, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateEntity(impact, "impact");

            IDataReader reader = null;
            try
            {
                // GetReader is called with the entity's own load span and the fixed 30-second
                // timeout, not entityQuery.SqlTimeout.
                reader = GetReader(impact.LoadSpan, entityQuery);
                if (reader != null && reader.Read())
                {
                    // Only the first row is used; the cast requires the passed ImpactBase to be a
                    // GE.Impact at run time, otherwise an InvalidCastException is thrown.
                    return LoadFromReader((GE.Impact) impact, reader);
                }
                // A missing row is an error on this path and carries the identifier in
                // AdditionalInformation; the load-span overload below returns null instead.
                EntryNotFoundException ex =
                    new EntryNotFoundException("No entry was found for the supplied Identifier.");
                ex.AdditionalInformation.Add("Identifier", impact.Identifier.ToString());
                throw ex;
            }
            catch (SqlException sqlEx)
            {
                if (reTryOnSqlException && sqlEx.Number == 1205)
                {
                    LoggingManager.Publish(string.Format(
                        "A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                        Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Warning);
                    // The reader from the failed attempt is closed before the retry opens a new
                    // one.
                    if(reader != null)
                    {
                        reader.Close();
                    }
                    return Load(impact, entityQuery, false);
                }

                throw;
            }
            finally
            {
                if(reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Creates the entity from the row instead of filling a supplied object, for queries whose
        /// matching identifier is not known in advance; enables one deadlock retry.
        /// </summary>
        protected GE.Impact Load(GE.LoadSpans.ImpactLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return Load(loadSpan, entityQuery, true);
        }

        /// <summary>
        /// Loads a data entity.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <param name="entityQuery">The entity query.</param>
        /// <param name="reTryOnSqlException">Whether to retry once after a deadlock.</param>
        /// <returns>
        /// Provides an instance of <see cref="GE.Impact"/> with the
        /// data loaded into it.
        /// </returns>
        private GE.Impact Load(GE.LoadSpans.ImpactLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            try
            {
                reader = GetReader(loadSpan, entityQuery);
                if (reader != null && reader.Read())
                {
                    // The new entity takes its identifier from the ID column, with 0 passed as the
                    // fallback, and uses the caller's load span.
                    return LoadFromReader(new GE.Impact(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
                }

                // No matching row yields null rather than an exception.
                return (null);
            }
            catch (SqlException sqlEx)
            {
                if (reTryOnSqlException && sqlEx.Number == 1205)
                {
                    LoggingManager.Publish(string.Format(
                        "A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                        Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Warning);
                    if (reader != null)
                    {
                        reader.Close();
                    }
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

        /// <summary>
        /// Loads a collection of ImpactCollection.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <param name="entityQuery">The entity query.</param>
        /// <returns>
        /// Provides an instance of <see cref="GE.Collections.ImpactCollection"/> with the
        /// data loaded into it.
        /// </returns>
        protected virtual GE.Collections.ImpactCollection LoadCollection(GE.LoadSpans.ImpactLoadSpan loadSpan,
            EntityQuery entityQuery)
        {
            // A null query gets the 30-second default; otherwise the query's own SqlTimeout is
            // used, so callers set the timeout only through a non-null query.
            if (entityQuery != null)
            {
                return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
            }

            return LoadCollection(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Loads a collection of ImpactCollection.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <param name="entityQuery">The entity query.</param>
        /// <param name="commandTimeout">The command timeout.</param>
        /// <returns>
        /// Provides an instance of <see cref="GE.Collections.ImpactCollection"/> with the
        /// data loaded into it.
        /// </returns>
        protected virtual GE.Collections.ImpactCollection LoadCollection(GE.LoadSpans.ImpactLoadSpan loadSpan,
            EntityQuery entityQuery, int commandTimeout)
        {
            // Enables one deadlock retry for the collection load.
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Loads a collection of ImpactCollection.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <param name="entityQuery">The entity query.</param>
        /// <param name="commandTimeout">The command timeout.</param>
        /// <param name="reTryOnSqlException">Whether to retry once after a deadlock.</param>
        /// <returns>
        /// Provides an instance of <see cref="GE.Collections.ImpactCollection"/> with the
        /// data loaded into it.
        /// </returns>
        private GE.Collections.ImpactCollection LoadCollection(GE.LoadSpans.ImpactLoadSpan loadSpan,
            EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            // Created before the query runs, so a query that matches no rows returns an empty
            // collection, not null.
            GE.Collections.ImpactCollection collection = new GE.Collections.ImpactCollection();

            try
            {
                reader = GetReader(loadSpan, entityQuery, commandTimeout);

                // The do-while form is needed because this first Read already moved to the first
                // row; IsLoading is true only while rows are being added.
                if (reader != null && reader.Read())
                {
                    collection.IsLoading = true;
                    GE.Impact tempImpact = null;

                    do
                    {
                        // Each row gets its own entity with the row's ID and the shared load span,
                        // so every item selects and fills the same columns.
                        tempImpact = new GE.Impact(DataAccessHelper.GetValueFromReader(reader, "ID", 0),
                            loadSpan);
                        collection.Add(LoadFromReader(tempImpact, reader));
                    } while (reader.Read());

                    collection.IsLoading = false;
                }

                return collection;
            }
            catch (SqlException sqlEx)
            {
                if (reTryOnSqlException && sqlEx.Number == 1205)
                {
                    LoggingManager.Publish(string.Format(
                        "A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                        Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Warning);
                    if (reader != null)
                    {
                        reader.Close();
                    }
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

        /// <summary>
        /// Counts rows matching the query; a null query uses the 30-second default timeout,
        /// otherwise the query's SqlTimeout.
        /// </summary>
        internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
        {
            if (entityQuery != null)
            {
                return GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
            }

            return GetCollectionCount(entityQuery, includePendingDeletion, 30);
        }

        internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
        {
            return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
        }

        private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
        {
            StringBuilder sql = new StringBuilder();

            // With no query this is SELECT COUNT(IMPACT.ID) FROM IMPACT, extended below by joins
            // and WHERE text.
            sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            if (!includePendingDeletion)
            {
                if (entityQuery != null)
                {
                    string pendingDeletionCondition = string.Format(" {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
                    if (!string.IsNullOrEmpty(entityQuery.CustomWhereCondition))
                    {
                        pendingDeletionCondition = " AND" + pendingDeletionCondition;
                    }
                    // The filter is appended to the supplied query's own CustomWhereCondition, so
                    // the caller's query object is changed; with an existing condition the parts
                    // are joined with AND, e.g. IMPACT.POSITION > 3 becomes IMPACT.POSITION > 3
                    // AND IMPACT.PENDING_DELETION != 1.
                    entityQuery.CustomWhereCondition += pendingDeletionCondition;
                }
                else
                {
                    // Without a query there is no condition to extend, so the filter is written
                    // straight into the statement.
                    sql.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
                }
            }

            if (entityQuery != null)
            {
                sql.Append(entityQuery.GetJoinStatement(null));
                // Property names in the query's WHERE text are mapped to table-qualified columns
                // by ResolvePropertyName.
                sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            try
            {
                // COUNT returns a SQL int, which unboxes directly to int; no parameters are added
                // in this method, so none are cleared.
                return (int) DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
            }
            catch (SqlException sqlEx)
            {
                if (reTryOnSqlException && sqlEx.Number == 1205)
                {
                    LoggingManager.Publish(string.Format(
                        "A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                        Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Warning);
                    // Passing false lets a second 1205 propagate.
                    return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
                }

                throw;
            }
        }

        /// <summary>
        /// Gets a reader by its load span.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <param name="entityQuery">The entity query.</param>
        /// <returns>
        /// An IDataReader based on the load span and the entity query.
        /// </returns>
        protected IDataReader GetReader(GE.LoadSpans.ImpactLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Always uses 30 seconds; the three-argument overload is what carries a query's own
            // timeout, as LoadCollection uses it.
            return GetReader(loadSpan, entityQuery, 30);
        }

        protected IDataReader GetReader(GE.LoadSpans.ImpactLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            string sql = GetSelectStatement(loadSpan, entityQuery);
            // The reader is returned open; every caller in this class closes it in a finally
            // block.
            DataAccessService.Execute(CommandType.Text, sql, out reader, commandTimeout);

            return reader;
        }

        /// <summary>
        /// Loads the data entity from a reader.
        /// NOTE: The load span of the entity will control how many properties
        /// are loaded.
        /// </summary>
        /// <param name="impact">The impact.</param>
        /// <param name="reader">The reader.</param>
        /// <returns>
        /// An instance of <see cref="GE.Impact"/> with
        /// it's properties loaded from a reader and dependant on its load span.
        /// </returns>
        protected GE.Impact LoadFromReader(GE.Impact impact, IDataReader reader)
        {
            ValidateEntity(impact, "impact");

            // When the span's LoadProperties flag is false the entity is returned as passed and
            // nothing is read from the row.
            if (impact.LoadSpan.LoadProperties)
            {
                impact.SetLoadingStatus(true);

                // Dirty properties are skipped so unsaved changes are not overwritten; these
                // conditions match GetColumnsToSelect, so each column read here is in the SELECT
                // list, and each read passes a fallback of the property's type: empty string, 0 or
                // false.
                if (impact.LoadSpan.Name.Load && impact.LoadSpan.Name.State != LoadSpanState.Dirty)
                {
                    impact.Name = DataAccessHelper.GetValueFromReader(reader, "NAME", string.Empty);
                }
                if (impact.LoadSpan.Position.Load && impact.LoadSpan.Position.State != LoadSpanState.Dirty)
                {
                    impact.Position = DataAccessHelper.GetValueFromReader(reader, "POSITION", 0);
                }
                if (impact.LoadSpan.PendingDeletion.Load && impact.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
                {
                    impact.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, "PENDING_DELETION", false);
                }

                impact.SetLoadingStatus(false);
            }

            return impact;
        }

        /// <summary>
        /// Gets the select statement.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <param name="entityQuery">The entity query.</param>
        /// <returns></returns>
        protected string GetSelectStatement(GE.LoadSpans.ImpactLoadSpan loadSpan, EntityQuery entityQuery)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder sql = new StringBuilder("SELECT ");
            // The same column list is reused for the outer SELECT when paging wraps the statement.
            string columnsToSelect = GetColumnsToSelect(loadSpan);

            sql.Append(columnsToSelect);

            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // Paging adds a ROW_NUMBER column ordered by the query's resolved sort expression,
                // or by IMPACT.ID when no sort is given.
                sql.Append(", ROW_NUMBER() OVER(ORDER BY ");

                if (string.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    sql.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
                }
                else
                {
                    sql.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
                }

                sql.Append(") as RowNum");
            }

            sql.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

            if (entityQuery != null)
            {
                sql.Append(entityQuery.GetJoinStatement(null));
                sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            // A plain ORDER BY is added only without paging; with paging the order comes from
            // ROW_NUMBER and the outer ORDER BY RowNum.
            if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) &&
                !entityQuery.EnablePaging)
            {
                sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
            }

            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // Paging wraps the inner statement as a derived table aliased IMPACT and keeps
                // rows StartRowIndex+1 through StartRowIndex+MaximumRows, so StartRowIndex is
                // zero-based; for StartRowIndex 20 and MaximumRows 10 the filter is RowNum BETWEEN
                // 21 AND 30.
                sql.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
                sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table,
                    (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            return sql.ToString();
        }

        /// <summary>
        /// Gets the columns to select.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <returns>
        /// The columns to select based upon the load span supplied.
        /// </returns>
        protected string GetColumnsToSelect(GE.LoadSpans.ImpactLoadSpan loadSpan)
        {
            StringBuilder sql = new StringBuilder();

            // The identifier column is always selected first, since the span-based loads read ID
            // from each row.
            sql.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // A column is selected only when the span asks to load it and its state is not Dirty;
            // with only Name requested and clean the list is IMPACT.ID, IMPACT.[NAME].
            if (loadSpan.Name.Load && loadSpan.Name.State != LoadSpanState.Dirty)
            {
                sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Name);
            }
            if (loadSpan.Position.Load && loadSpan.Position.State != LoadSpanState.Dirty)
            {
                sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Position);
            }
            if (loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != LoadSpanState.Dirty)
            {
                sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
            }

            return sql.ToString();
        }

        /// <summary>
        /// Gets an entity that duplicates the supplied one.
        /// </summary>
        /// <param name="impact">The impact.</param>
        /// <param name="loadSpan">The load span.</param>
        /// <returns>
        /// The duplicate entity if there is one, otherwise null.
        /// </returns>
        internal virtual GE.Impact GetDuplicateEntity(GE.Impact impact, GE.LoadSpans.ImpactLoadSpan loadSpan)
        {
            ValidateEntity(impact, "impact", false);
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            // Finds another row (ID different from this entity's) whose NAME equals this entity's
            // Name with LOWER on both sides, skipping rows pending deletion; an entity with ID 5
            // and Name Heavy matches a row with ID 9 and NAME heavy.
            StringBuilder whereSql = new StringBuilder();
            whereSql.Append(DataDefinitionsBase.Identifier);
            whereSql.Append(" != @identifier ");
            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, impact.Identifier);

                DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, impact.Name);
                whereSql.Append(" AND LOWER(");
                whereSql.AppendFormat("[{0}]", DataDefinitionsBase.Name);
                whereSql.Append(") = LOWER(@Name)");
                whereSql.AppendFormat(" AND {0} != 1", DataDefinitionsBase.PendingDeletion);
                EntityQuery entityQuery = new EntityQuery();
                entityQuery.CustomWhereCondition = whereSql.ToString();
                // The parameters registered above must stay until GetReader executes the SELECT,
                // so they are cleared only in the finally block.
                reader = GetReader(loadSpan, entityQuery);
                // Only the first match is returned, loaded with the caller's span; this path has
                // no deadlock retry.
                if (reader != null && reader.Read())
                {
                    GE.Impact duplicateEntity = new GE.Impact(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
                    return LoadFromReader(duplicateEntity, reader);
                }

                return null;
            }
            finally
            {
                // Parameters are cleared and the reader closed whether a duplicate was found, none
                // was found or the query threw.
                DataAccessService.ClearParameters();
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        #endregion

        #region Class Construction

        #endregion


        /// <summary>
        /// Holds the table name, column names and ColumnInfo parameter definitions from which all
        /// SQL text and parameters in this class are built.
        /// </summary>
        internal class DataDefinitionsBase
        {
            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);

            public static readonly ColumnInfo NameColumn = new ColumnInfo("NAME", ParameterType.String, 20);

            public static readonly ColumnInfo PositionColumn = new ColumnInfo("POSITION", ParameterType.Int32);

            public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo("PENDING_DELETION", ParameterType.Boolean, 1);

            public const string Table = "IMPACT";
            public const string Identifier = "ID";
            public const string Name = "NAME";
            public const string Position = "POSITION";
            public const string PendingDeletion = "PENDING_DELETION";

            /// <summary>
            /// Turns a sort or filter expression that begins with a property name into its
            /// table-qualified column, using IMPACT when no alias is given; Position ASC becomes
            /// IMPACT.POSITION ASC, and Identifier DESC with alias i becomes i.ID DESC.
            /// </summary>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                string tablePrefix = tableAlias + ".";

                // A match needs the whole string to be the name or the name followed by a space;
                // Replace then rewrites every occurrence of that name, and the checks run in the
                // order Identifier, Name, Position, PendingDeletion.
                if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    return valueContainingPropertyName.Replace("Identifier", tablePrefix + Identifier);
                }
                if (valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
                {
                    return valueContainingPropertyName.Replace("Name", tablePrefix + Name);
                }
                if (valueContainingPropertyName.Equals("Position") || valueContainingPropertyName.StartsWith("Position "))
                {
                    return valueContainingPropertyName.Replace("Position", tablePrefix + Position);
                }
                if (valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
                {
                    return valueContainingPropertyName.Replace("PendingDeletion", tablePrefix + PendingDeletion);
                }
                // Any other leading word, including an already qualified column such as
                // IMPACT.POSITION, is rejected.
                throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".",
                    valueContainingPropertyName));
            }
        }
    }
}

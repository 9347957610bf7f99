/*
 * Provides SQL Server data access for a permission entity that pairs a report GUID with a group,
 * stored in the SQL_REPORT_PERMISSIONS table. Methods build parameterised INSERT, UPDATE, SELECT
 * and COUNT text, run it through the shared DataAccessService, and map rows back into entities.
 * The load span drives both directions: dirty members pick the columns written, and members marked
 * to load but not dirty pick the columns selected and read. Each command adds named parameters,
 * executes, and clears them in a finally block so one command's parameters never reach the next.
 * Each operation retries once when SQL Server reports error 1205, its deadlock-victim error,
 * logging a warning first. The nested DataDefinitionsBase turns query property names into column
 * names and adds the join to the group table for RepGroup paths.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;



namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// Provides the base class from which the Provider for the <see cref="SqlReportPermission"/> entity will inherit from.
    /// </summary>
    internal abstract class SqlReportPermissionProviderBase : ProviderBase
    {
        #region Public Methods

        /// <summary>
        /// Gets an <see cref="SqlReportPermission"/> instance given a specified identifier.
        /// </summary>
        internal virtual SqlReportPermission Get(int identifier, SqlReportPermissionLoadSpan loadSpan)
        {
            // Both checks run before anything is built, so a bad identifier or a missing load span
            // fails without touching the database.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            // A fresh entity carries the identifier and load span that the identifier-based Load
            // below needs to build its WHERE condition and column list.
            SqlReportPermission SqlReportPermission = new SqlReportPermission(identifier, loadSpan);

            // Load throws EntryNotFoundException when no row matches, so this method never returns
            // null for an unknown identifier.
            return Load(SqlReportPermission);
        }

        /// <summary>
        /// Fills the supplied Entities.SqlReportPermissionBase instance with data.
        /// </summary>
        internal virtual void Fill(SqlReportPermissionBase sqlReportPermission)
        {
            // Fills the caller's own instance in place, so the returned reference can be ignored.
            // LoadFromReader casts the argument to SqlReportPermission, so a different
            // SqlReportPermissionBase subtype fails with InvalidCastException.
            Load(sqlReportPermission);
        }

        /// <summary>
        /// Inserts an <see cref="SqlReportPermission"/> instance.
        /// </summary>
        internal virtual void Insert(SqlReportPermission sqlReportPermission)
        {
            // The public overload always allows one retry; the private overload passes false on
            // its retry so at most two attempts are made.
            Insert(sqlReportPermission, true);            
        }

        /// <summary>
        /// Inserts an <see cref="SqlReportPermission"/> instance.
        /// </summary>
        private void Insert(SqlReportPermission sqlReportPermission, bool reTryOnSqlException)
        {
            // The third argument is false here, unlike Update and Load, which call the
            // two-argument form.
            ValidateEntity(sqlReportPermission, "sqlReportPermission", false);
            ValidateLoadSpan(sqlReportPermission.LoadSpan, "sqlReportPermission.LoadSpan");

            // Stays 0 if the command fails; it is read from the output parameter only after a
            // successful execute.
            int identifier = 0;

            try
            {
                // Only dirty members become columns. With both dirty the text becomes "INSERT INTO
                // SQL_REPORT_PERMISSIONS ([ID_SQL_REPORT],[ID_REP_GROUP]) VALUES
                // (@SqlReportGuid,@RepGroupIdentifier)", followed by the identity assignment.
                StringBuilder sql = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);

                if (sqlReportPermission.LoadSpan.IsDirty)
                {
                    sql.Append(" (");
                    // Column names and parameter placeholders are built in two builders in the
                    // same order, so each column lines up with its value; the values list is
                    // appended to the column list at the end.
                    StringBuilder tmpSql = new StringBuilder(" VALUES (");

                    if (sqlReportPermission.LoadSpan.SqlReportGuid.State == LoadSpanState.Dirty)
                    {
                        // An empty GUID is written as NULL rather than as an all-zero GUID value.
                        if (sqlReportPermission.SqlReportGuid == Guid.Empty)
                        {
                            DataAccessService.AddParameter("@SqlReportGuid", DataDefinitionsBase.SqlReportGuidColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@SqlReportGuid", DataDefinitionsBase.SqlReportGuidColumn, sqlReportPermission.SqlReportGuid);
                        }

                        sql.AppendFormat("[{0}],", DataDefinitionsBase.SqlReportGuid);
                        tmpSql.Append("@SqlReportGuid,");
                    }

                    if (sqlReportPermission.LoadSpan.RepGroup.State == LoadSpanState.Dirty)
                    {
                        // A missing group, or one that IsNew and so has no stored identifier yet,
                        // is written as NULL instead of an invalid key.
                        if (sqlReportPermission.RepGroup == null || sqlReportPermission.RepGroup.IsNew)
                        {
                            DataAccessService.AddParameter("@RepGroupIdentifier", DataDefinitionsBase.RepGroupIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@RepGroupIdentifier", DataDefinitionsBase.RepGroupIdentifierColumn, sqlReportPermission.RepGroup.Identifier);
                        }

                        sql.AppendFormat("[{0}],", DataDefinitionsBase.RepGroupIdentifier);
                        tmpSql.Append("@RepGroupIdentifier,");
                    }
            
                    // Each column and placeholder is appended with a trailing comma; these two
                    // removals drop the last one before the lists are closed.
                    sql.Remove(sql.Length - 1, 1);
                    tmpSql.Remove(tmpSql.Length - 1, 1);
                    tmpSql.Append(")");
                    sql.Append(")");
                    sql.Append(tmpSql.ToString());
                }
                else
                {
                    // With nothing dirty the row is created from the table defaults, giving
                    // "INSERT INTO SQL_REPORT_PERMISSIONS DEFAULT VALUES".
                    sql.Append(" DEFAULT VALUES");
                }

                // get identifier (output param)
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
                // The output parameter is sized for a 4-byte Int32. SCOPE_IDENTITY() returns the
                // identity made by this INSERT in the same batch, and it is assigned to the output
                // parameter read back after execution.
                sql.Append(" SET @identifier = SCOPE_IDENTITY()");

                DataAccessService.Execute(CommandType.Text, sql.ToString());

                // The output value is read before the finally block clears the parameters, since
                // clearing would discard it.
                DataAccessService.GetParameterValue("@identifier", out identifier);
            }
            catch (SqlException sqlException)
            {
                // Only the first attempt retries, and only for error 1205; any other SqlException,
                // or a 1205 on the retry, is rethrown unchanged.
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
                        Environment.NewLine, ExceptionManager.BuildMessage(sqlException)),
                        LogEntryLevel.Warning);

					// Parameters from the failed attempt are cleared first, because the recursive
					// call adds the same names again.
					DataAccessService.ClearParameters();

                    Insert(sqlReportPermission, false);
                    // The recursive call has already set the identifier on the entity, so
                    // returning here stops the outer call from overwriting it with its own
                    // identifier, which is still 0.
                    return;
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Runs on success, rethrow and retry alike, leaving DataAccessService with no
                // parameters for the next command.
                DataAccessService.ClearParameters();
            }            

            // populate the supplied business object with the new identifier.
            sqlReportPermission.SetIdentifier(identifier);
        }

        /// <summary>
        /// Updates an <see cref="SqlReportPermission"/> instance.
        /// </summary>
        internal virtual void Update(SqlReportPermission sqlReportPermission)
        {
            // At most two attempts: this call allows a retry and the retry passes false.
            Update(sqlReportPermission, true);
        }

        /// <summary>
        /// Updates an <see cref="SqlReportPermission"/> instance.
        /// </summary>
        private void Update(SqlReportPermission sqlReportPermission, bool reTryOnSqlException)
        {
            ValidateEntity(sqlReportPermission, "sqlReportPermission");
            ValidateLoadSpan(sqlReportPermission.LoadSpan, "sqlReportPermission.LoadSpan");

            // IsBaseDirty is the gate for this method. When it is false no SQL is built and no
            // parameters are added.
            if (!sqlReportPermission.LoadSpan.IsBaseDirty)
            {
                return; // nothing to update.
            }
		    
            // Only dirty members become assignments, for example "UPDATE SQL_REPORT_PERMISSIONS
            // SET [ID_SQL_REPORT] = @SqlReportGuid,[ID_REP_GROUP] = @RepGroupIdentifier" before
            // the trailing comma is removed.
            StringBuilder sql = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");            

            try
            {
                #region Check Load Span

                if (sqlReportPermission.LoadSpan.SqlReportGuid.State == LoadSpanState.Dirty)
                {
                    // Empty GUIDs are stored as NULL, the same as on insert.
                    if (sqlReportPermission.SqlReportGuid == Guid.Empty)
                    {
                        DataAccessService.AddParameter("@SqlReportGuid", DataDefinitionsBase.SqlReportGuidColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@SqlReportGuid", DataDefinitionsBase.SqlReportGuidColumn, sqlReportPermission.SqlReportGuid);
                    }

                    sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.SqlReportGuid, " = @SqlReportGuid,");
                }
                if (sqlReportPermission.LoadSpan.RepGroup.State == LoadSpanState.Dirty)
                {
                    // A null or unsaved group clears the foreign key to NULL, the same as on
                    // insert.
                    if (sqlReportPermission.RepGroup == null || sqlReportPermission.RepGroup.IsNew)
                    {
                        DataAccessService.AddParameter("@RepGroupIdentifier", DataDefinitionsBase.RepGroupIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@RepGroupIdentifier", DataDefinitionsBase.RepGroupIdentifierColumn, sqlReportPermission.RepGroup.Identifier);
                    }

                    sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.RepGroupIdentifier, " = @RepGroupIdentifier,");
                }

                #endregion

                // Drops the trailing comma left by the last assignment, before the WHERE clause is
                // appended.
                sql.Remove(sql.Length - 1, 1);

                sql.Append(" WHERE ID = @identifier");

                // The row is matched on the entity's current identifier, so the entity must
                // already have been inserted or loaded.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, sqlReportPermission.Identifier);

                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
                        Environment.NewLine, ExceptionManager.BuildMessage(sqlException)),
                        LogEntryLevel.Warning);

					DataAccessService.ClearParameters();

                    // The retry passes false, so a second error 1205 is rethrown. Unlike Insert
                    // there is nothing to set afterwards, so no early return is needed.
                    Update(sqlReportPermission, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Clears the parameters whether the update succeeded, was retried or threw.
                DataAccessService.ClearParameters();
            }
        }

        #endregion Public Methods
        
        #region Protected Methods

        /// <summary>
        /// Loads an <see cref="SqlReportPermission"/> instance.
        /// </summary>
        protected SqlReportPermission Load(SqlReportPermissionBase sqlReportPermission)
        {
            // The entity must already carry its identifier, since that value becomes the
            // @identifier parameter.
            ValidateEntity(sqlReportPermission, "sqlReportPermission");

            // The condition is written as custom WHERE text referring to the @identifier parameter
            // added below.
            EntityQuery entityQuery = new EntityQuery();

            // Create the where condition.
            entityQuery.CustomWhereCondition = string.Format(
                "{0}.{1} = @identifier",
                DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // The parameter has to stay in DataAccessService until the reader has been created and
            // read, so it is cleared only after the nested Load returns or throws.
            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, sqlReportPermission.Identifier);

                return Load(sqlReportPermission, entityQuery);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }
        /// <summary>
        /// Loads an <see cref="SqlReportPermission"/> instance.
        /// </summary>
        protected SqlReportPermission Load(SqlReportPermissionBase sqlReportPermission, EntityQuery entityQuery)
        {
            // Starts the single-retry sequence for loading into an existing entity.
            return Load(sqlReportPermission, entityQuery, true);
        }
        /// <summary>
        /// Loads an <see cref="SqlReportPermission"/> instance.
        /// </summary>
        private SqlReportPermission Load(SqlReportPermissionBase sqlReportPermission, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateEntity(sqlReportPermission, "sqlReportPermission");
            // Held outside the try so the catch and finally blocks can close it.
            IDataReader reader = null;

            try
            {
                // The reader's columns follow the entity's load span, the same span LoadFromReader
                // checks when reading values.
                reader = GetReader(sqlReportPermission.LoadSpan, entityQuery);

                if (reader != null && reader.Read())
                {
                    // Only the first row is used; any further rows are ignored.
                    return LoadFromReader((SqlReportPermission)sqlReportPermission, reader);
                }

                // Zero rows is treated as an error here, with the identifier attached to
                // AdditionalInformation; the load-span overload below returns null instead.
                EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                ex.AdditionalInformation.Add("Identifier", sqlReportPermission.Identifier.ToString());

                throw ex;
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                        Environment.NewLine, ExceptionManager.BuildMessage(sqlException)),
                        LogEntryLevel.Warning);

                    // The reader from the failed attempt is closed before the retry opens a new
                    // one.
                    if (reader != null) { reader.Close(); }

                    return Load(sqlReportPermission, entityQuery, false);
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
        /// Loads an <see cref="SqlReportPermission"/> instance.
        /// </summary>
        protected SqlReportPermission Load(SqlReportPermissionLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Starts the single-retry sequence for loading one entity chosen only by the query,
            // without an existing instance.
            return Load(loadSpan, entityQuery, true);
        }
	
        /// <summary>
        /// Loads an <see cref="SqlReportPermission"/> instance.
        /// </summary>
        private SqlReportPermission Load(SqlReportPermissionLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            // Here the load span is checked but no entity is validated, since the entity is
            // created from the row.
            ValidateLoadSpan(loadSpan, "loadSpan");
            IDataReader reader = null;

            try
            {
                reader = GetReader(loadSpan, entityQuery);

                if (reader != null && reader.Read())
                {
                    // The entity's identifier comes from the row's ID column, with 0 as the
                    // fallback; GetColumnsToSelect always selects that column.
                    return LoadFromReader(new SqlReportPermission(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
                }

                // An empty result gives null rather than an exception, so callers must check the
                // result.
                return null;
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                        Environment.NewLine, ExceptionManager.BuildMessage(sqlException)),
                        LogEntryLevel.Warning);

                    if (reader != null) { reader.Close(); }

                    // One retry only: the recursive call passes false.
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
        /// Loads an <see cref="SqlReportPermissionCollection"/> instance.
        /// </summary>
        protected virtual SqlReportPermissionCollection LoadCollection(SqlReportPermissionLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // A supplied query's own SqlTimeout is used; without a query the timeout is 30.
            if (entityQuery != null)
            {
                return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
            }

            return LoadCollection(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Loads an <see cref="SqlReportPermissionCollection"/> instance.
        /// </summary>
        protected virtual SqlReportPermissionCollection LoadCollection(SqlReportPermissionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            // Starts the single-retry sequence for collection loads.
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Loads an <see cref="SqlReportPermissionCollection"/> instance.
        /// </summary>
        private SqlReportPermissionCollection LoadCollection(SqlReportPermissionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            // Held outside the try so the catch and finally blocks can close it.
            IDataReader reader = null;

            // Created before the query so that an empty result returns an empty collection, never
            // null.
            SqlReportPermissionCollection sqlReportPermissionCollection = new SqlReportPermissionCollection();

            try
            {
                reader = GetReader(loadSpan, entityQuery, commandTimeout);

                if (reader != null && reader.Read())
                {
                    // set the collection's state to loading prior to adding items to it.
                    sqlReportPermissionCollection.IsLoading = true;

                    // IsLoading was set to true just before this, while items are added; the first
                    // Read has already moved to row one, so the do-while processes that row before
                    // reading the next.
                    SqlReportPermission sqlReportPermission = null;

                    do
                    {                        
                        // Each row gets its own entity sharing the one load span passed in, with
                        // its identifier taken from the row's ID column or 0 if that is missing.
                        sqlReportPermission = new SqlReportPermission(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);

                        sqlReportPermissionCollection.Add(LoadFromReader(sqlReportPermission, reader));
                    } while (reader.Read());

                    // set loading state back to false.
                    sqlReportPermissionCollection.IsLoading = false; 
                }

                // Rows arrive in the order set by the query's sort or paging; without either, no
                // ORDER BY is added.
                return sqlReportPermissionCollection;
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                        Environment.NewLine, ExceptionManager.BuildMessage(sqlException)),
                        LogEntryLevel.Warning);

                    if (reader != null) { reader.Close(); }

                    // The retry starts from a new empty collection, so items added before the
                    // failure are discarded.
                    return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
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
        /// Gets the number of entries in the data source given an entityQuery.
        /// </summary>
        /// <param name="entityQuery">A <see cref="EntityQuery"/> instance used to query the data source.</param>
        internal int GetCollectionCount(EntityQuery entityQuery)
        {
            // A supplied query's own SqlTimeout is used; without a query the timeout is 30.
            if (entityQuery != null)
            {
                return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
            }

            return GetCollectionCount(entityQuery, 30);
        }

        /// <summary>
        /// Gets the number of entries in the data source given an entityQuery.
        /// </summary>
        /// <param name="entityQuery">A <see cref="EntityQuery"/> instance used to query the data source.</param>
        /// <param name="commandTimeout">The amount of time to wait for the query to complete prior to canceling the command.</param>
        internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
        {
            // Starts the single-retry sequence for counts.
            return GetCollectionCount(entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Gets the number of entries in the data source given an entityQuery.
        /// </summary>
        /// <param name="entityQuery">A <see cref="EntityQuery"/> instance used to query the data source.</param>
        /// <param name="commandTimeout">The amount of time to wait for the query to complete prior to canceling the command.</param>
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            StringBuilder sql = new StringBuilder();
            // Counts the identifier column, for example "SELECT COUNT(SQL_REPORT_PERMISSIONS.ID)
            // FROM SQL_REPORT_PERMISSIONS", and then appends the query's joins and WHERE clause.
            sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
		    
            if (entityQuery != null)
            {
                // The joins come before the WHERE clause, so conditions on RepGroup members can
                // use the joined group alias.
                sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
                sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }
		    
            try
            {
                // Paging and sorting are not applied, so the count covers every matching row; this
                // is the total a pager needs.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                        Environment.NewLine, ExceptionManager.BuildMessage(sqlException)),
                        LogEntryLevel.Warning);

                    // No parameters are cleared before this retry. The count uses only the query
                    // text and any parameters the caller already added.
                    return GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets an IDataReader.
        /// </summary>
        /// <returns>An <see cref="IDataReader"/> instance.</returns>
        protected IDataReader GetReader(SqlReportPermissionLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // This overload always uses a 30-second timeout, even when the query has its own
            // SqlTimeout.
            return GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Gets an IDataReader object.
        /// </summary>
        /// <param name="commandTimeout">The amount of time to wait for the query to complete prior to canceling the command.</param>
        /// <returns>An <see cref="IDataReader"/> instance.</returns>
        protected IDataReader GetReader(SqlReportPermissionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            // The statement text is built fully before execution, and execution returns the reader
            // through the out parameter.
            string sql = GetSelectStatement(loadSpan, entityQuery);

            DataAccessService.Execute(CommandType.Text, sql, out reader, commandTimeout);

            // The caller owns the returned reader and must close it; the load methods do that in
            // their finally blocks.
            return reader;
        }

        /// <summary>
        /// Loads an <see cref="SqlReportPermission"/> instance given an IDataReader.
        /// </summary>
        /// <param name="reader">An <see cref="IDataReader"/> containing the data to load into the <see cref="SqlReportPermission"/> instance.</param>
        /// <returns>An <see cref="SqlReportPermission"/> instance.</returns>
        protected SqlReportPermission LoadFromReader(SqlReportPermission sqlReportPermission, IDataReader reader)
        {
            // The caller's entity is filled in place and returned, so single loads and collection
            // loads share this mapping.
            ValidateEntity(sqlReportPermission, "sqlReportPermission");

            // When LoadProperties is false only the identifier, already set by the caller, is kept
            // and no columns are read.
            if (sqlReportPermission.LoadSpan.LoadProperties)
            {
                // The loading status is set around the property assignments and reset afterwards.
                sqlReportPermission.SetLoadingStatus(true);

                // Dirty members are skipped here, as they are in GetColumnsToSelect, so unsaved
                // edits survive a reload and a column that was not selected is never read.
                if (sqlReportPermission.LoadSpan.SqlReportGuid.Load && (sqlReportPermission.LoadSpan.SqlReportGuid.State != LoadSpanState.Dirty))
                {
                    sqlReportPermission.SqlReportGuid = DataAccessHelper.GetValueFromReader(reader, "ID_SQL_REPORT", Guid.Empty);
                }
                				
                // Stays 0 when the group member is not loaded, and is then not used.
                int RepGroupIdentifier = 0;
                if (sqlReportPermission.LoadSpan.RepGroup.Load && (sqlReportPermission.LoadSpan.RepGroup.State != LoadSpanState.Dirty))
                {
                    RepGroupIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_REP_GROUP", 0);

                    // A positive key builds a group holding only that identifier. If it equals the
                    // current group's identifier the existing object is kept, so an already-loaded
                    // group is not replaced by a bare one.
                    if (RepGroupIdentifier > 0)
                    {
                        if (RepGroupIdentifier != sqlReportPermission.RepGroup.Identifier)
                        {					
                            sqlReportPermission.RepGroup = new Group(RepGroupIdentifier);
                        }
                    }
                    else
                    {
                        // A key of 0 or less, including the 0 fallback, becomes an empty Group
                        // object rather than null.
                        sqlReportPermission.RepGroup = new Group();
                    }
                }
                
                sqlReportPermission.SetLoadingStatus(false);
            }

            return sqlReportPermission;
        }

        /// <summary>
        /// Gets the SELECT sql statement given supplied parameters.
        /// </summary>
        protected string GetSelectStatement(SqlReportPermissionLoadSpan loadSpan, EntityQuery entityQuery)
        {
			// Every statement is built from the load span, so it must be present before any text
			// is added.
			ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder sql = new StringBuilder("SELECT ");

            // Kept in a variable because paging repeats the same column list in the outer SELECT.
            string columnsToSelect = GetColumnsToSelect(loadSpan);
            sql.Append(columnsToSelect);

            // Paging adds a row number ordered by the sort expression, or by the identifier when
            // no sort is given.
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                sql.Append(", ROW_NUMBER() OVER(ORDER BY ");

                if (String.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    sql.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
                }
                else
                {
                    sql.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
                }

                sql.Append(") as RowNum");
            }

            // The FROM clause follows the optional row-number column and comes before the joins
            // and WHERE clause.
            sql.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
		    
            if (entityQuery != null)
            {
                // Joins for RepGroup property paths come before the WHERE clause, so conditions
                // can use the joined alias.
                sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
                sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            // ORDER BY is added only without paging; with paging the order is carried by
            // ROW_NUMBER and the outer ORDER BY RowNum.
            if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
            {
                sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
            }

            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // The paged query is wrapped and the subquery is aliased with the table name, so
                // the table-qualified column list still resolves in the outer SELECT. With
                // StartRowIndex 20 and MaximumRows 10 the filter is "RowNum BETWEEN 21 AND 30".
                sql.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
                sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table,
                    (entityQuery.StartRowIndex + 1).ToString(),
                    (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            return sql.ToString();
        }

        /// <summary>
        /// Builds the table-qualified column list. The ID column is always first because every load
        /// reads the identifier from it.
        /// </summary>
        protected string GetColumnsToSelect(SqlReportPermissionLoadSpan loadSpan)
        {
            StringBuilder columnsToSelect = new StringBuilder();
            columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // Columns are selected only when loaded and not dirty, the same test LoadFromReader
            // uses. With both members loaded and clean the result is "SQL_REPORT_PERMISSIONS.ID,
            // SQL_REPORT_PERMISSIONS.[ID_SQL_REPORT], SQL_REPORT_PERMISSIONS.[ID_REP_GROUP]".
            if (loadSpan.SqlReportGuid.Load && (loadSpan.SqlReportGuid.State != LoadSpanState.Dirty))
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SqlReportGuid);
            }
            if (loadSpan.RepGroup.Load && (loadSpan.RepGroup.State != LoadSpanState.Dirty))
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RepGroupIdentifier);
            }

            return columnsToSelect.ToString();
        }
        #endregion Protected Methods

        #region Nested Types
        /// <summary>
        /// Contains information about the <see cref="SqlReportPermission"/> entity's data layer.
        /// </summary>
        internal class DataDefinitionsBase
        {
            #region Data Layer Object Definitions

            /// <summary>
            /// The table and column names used in every statement this provider builds.
            /// </summary>
            public const string Table = "SQL_REPORT_PERMISSIONS";
            public const string Identifier = "ID";
            public const string SqlReportGuid = "ID_SQL_REPORT";
            public const string RepGroupIdentifier = "ID_REP_GROUP";

            #region Column Info

            /// <summary>
            /// Parameter metadata for each column: Int32 for both integer keys, and Guid with size
            /// 16 for the report GUID.
            /// </summary>
            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
            public static readonly ColumnInfo SqlReportGuidColumn = new ColumnInfo(SqlReportGuid, ParameterType.Guid, 16);
            public static readonly ColumnInfo RepGroupIdentifierColumn = new ColumnInfo(RepGroupIdentifier, ParameterType.Int32);

            #endregion Column Info

            /// <summary>
            /// Turns a property name in a sort or WHERE expression into a column reference, using
            /// the table name when no alias is given. "SqlReportGuid DESC" becomes
            /// "SQL_REPORT_PERMISSIONS.ID_SQL_REPORT DESC", and "Identifier" becomes
            /// "SQL_REPORT_PERMISSIONS.ID".
            /// </summary>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                if (String.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                string prefix = tableAlias + ".";

                // A "RepGroup." path is handed to the group provider's resolver with the alias
                // "GROUPS__ID_REP_GROUP", the same alias AddJoinsForPropertyName gives the joined
                // table.
                if (valueContainingPropertyName.StartsWith("RepGroup."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("RepGroup.", string.Empty);
                    return GroupProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "GROUPS", RepGroupIdentifier));
                }
                // The match is either the exact name or the name followed by a space, as in a sort
                // direction, so a longer name that only starts with "Identifier" is not matched.
                if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    return valueContainingPropertyName.Replace("Identifier", prefix + Identifier);
                }
                 if (valueContainingPropertyName.Equals("SqlReportGuid") || valueContainingPropertyName.StartsWith("SqlReportGuid "))
                {
                    return valueContainingPropertyName.Replace("SqlReportGuid", prefix + SqlReportGuid);
                }

                // Any property not matched above, including RepGroup itself without a member, is
                // rejected here with NotSupportedException.
                throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }

            /// <summary>
            /// Adds the join needed for a property path to the shared joins list. Only "RepGroup."
            /// paths need one; other names add nothing.
            /// </summary>
            public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
            {
                if (String.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                if (valueContainingPropertyName.StartsWith("RepGroup."))
                {
                    // For example this produces " LEFT OUTER JOIN GROUPS AS GROUPS__ID_REP_GROUP
                    // ON SQL_REPORT_PERMISSIONS.ID_REP_GROUP = GROUPS__ID_REP_GROUP.ID", or INNER
                    // JOIN when innerJoin is true.
                    string joinTableAlias = string.Format("{0}__{1}", "GROUPS", RepGroupIdentifier);
                    // A join is added only if no existing entry contains this alias, so several
                    // RepGroup properties share one join. An empty list passes this check.
                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                    {
                        joins.Add(string.Format(
                            " {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                            innerJoin ? "INNER" : "LEFT OUTER",
                            "GROUPS",
                            joinTableAlias,
                            tableAlias,
                            RepGroupIdentifier,
                            Identifier));
                    }

                    valueContainingPropertyName = valueContainingPropertyName.Replace("RepGroup.", string.Empty);
                    // The remaining path is passed on with the join alias, so the group provider
                    // can add its own nested joins relative to the joined table.
                    GroupProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
            }
            #endregion Data Layer Object Definitions
        }

        #endregion
    }
}

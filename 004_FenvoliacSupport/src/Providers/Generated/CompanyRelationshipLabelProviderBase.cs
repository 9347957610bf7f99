using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Fenvolia.LoggingManagement;
using Fenvolia.Exceptions;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// Provides the basic data manipulation methods for the CompanyRelationshipLabel entity.
    /// </summary>
    internal abstract class CompanyRelationshipLabelProviderBase : ProviderBase
    {
        #region Get Methods

        /// <summary>
        /// Gets the CompanyRelationshipLabel object from the data source.
        /// </summary>
        /// <param name="identifier">Identified for the object.</param>
        /// <param name="loadSpan">Defines which sub-objects and collections should be populated.</param>
        /// <returns>The CompanyRelationshipLabel object that represents the data source row.</returns>
        internal virtual CompanyRelationshipLabel Get(int identifier, CompanyRelationshipLabelLoadSpan loadSpan)
        {
            // Builds a new entity for the identifier and fills it. A missing row throws
            // EntryNotFoundException from Load.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");
            CompanyRelationshipLabel companyRelationshipLabel = new CompanyRelationshipLabel(identifier, loadSpan);
            return Load(companyRelationshipLabel);
        }

        /// <summary>
        /// Fills the CompanyRelationshipLabel object with the CompanyRelationshipLabel from the data source that represents the specified identifier.
        /// </summary>
        /// <param name="companyRelationshipLabel">The CompanyRelationshipLabel object which is to be populated.</param>
        internal virtual void Fill(Entities.Generated.CompanyRelationshipLabelBase companyRelationshipLabel)
        {
            // Fills the caller's instance in place. Load returns the same object, so its result is
            // not needed.
            Load(companyRelationshipLabel);
        }

        #endregion

        #region Insert Methods

        /// <summary>
        /// Inserts a new CompanyRelationshipLabel in the data source.
        /// </summary>
        /// <param name="companyRelationshipLabel">The CompanyRelationshipLabel to insert.</param>
        internal virtual void Insert(CompanyRelationshipLabel companyRelationshipLabel)
        {
            Insert(companyRelationshipLabel, true);
        }

        /// <summary>
        /// Inserts a new CompanyRelationshipLabel in the data source.
        /// </summary>
        /// <param name="companyRelationshipLabel">The CompanyRelationshipLabel to insert.</param>
        /// <param name="reTryOnSqlException">Determines whether or not to retry if a sql exception is encountered.</param>
        private void Insert(CompanyRelationshipLabel companyRelationshipLabel, bool reTryOnSqlException)
        {
            ValidateEntity(companyRelationshipLabel, "companyRelationshipLabel", false);
            ValidateLoadSpan(companyRelationshipLabel.LoadSpan, "companyRelationshipLabel.LoadSpan");

            int newIdentifier = 0;
            try
            {
                // Only columns whose span state is Dirty are named. The others take their database
                // defaults.
                StringBuilder comm = new StringBuilder("INSERT INTO COMPANY_RELATIONSHIP_LABELS");
                if (companyRelationshipLabel.LoadSpan.IsDirty)
                {
                    comm.Append(" (");
                    StringBuilder values = new StringBuilder(" VALUES (");
                    if (companyRelationshipLabel.LoadSpan.Label.State == LoadSpanState.Dirty)
                    {
                        if (companyRelationshipLabel.Label == null)
                        {
                            // A null label is sent as DBNull so the column is stored as NULL.
                            DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, companyRelationshipLabel.Label);
                        }
                        comm.AppendFormat("[{0}],", "LABEL");
                        values.Append("@Label,");
                    }
                    if (companyRelationshipLabel.LoadSpan.Position.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, companyRelationshipLabel.Position);
                        comm.AppendFormat("[{0}],", "POSITION");
                        values.Append("@Position,");
                    }

                    // Drops the trailing comma left by the last appended column, from both the
                    // column list and the values list.
                    comm.Remove(comm.Length - 1, 1);
                    values.Remove(values.Length - 1, 1);
                    values.Append(")");
                    comm.Append(")");
                    comm.Append(values.ToString());
                }
                else
                {
                    // When no column is dirty, the row is inserted with every column at its
                    // default.
                    comm.Append(" DEFAULT VALUES");
                }

                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
                // SCOPE_IDENTITY returns the identity generated in this scope, not one generated
                // by a trigger. Its value is read back through the output parameter.
                comm.Append(" SET @identifier = SCOPE_IDENTITY()");

                DataAccessService.Execute(CommandType.Text, comm.ToString());
                DataAccessService.GetParameterValue("@identifier", out newIdentifier);
            }
            catch (SqlException ex)
            {
                // 1205 is the SQL Server deadlock-victim error. The retry passes false, so a
                // second deadlock, or any other SQL error, is rethrown to the caller.
                if (reTryOnSqlException == true && ex.Number == 1205)
                {
                    LoggingManager.Publish(
                        String.Format(
                            "A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
                            Environment.NewLine,
                            ExceptionManager.BuildMessage(ex)
                        ),
                        LogEntryLevel.Warning);
                    // Parameters are cleared before the retry because the retried call adds them
                    // all again. The finally block clears them once more after it returns.
                    DataAccessService.ClearParameters();
                    Insert(companyRelationshipLabel, false);
                    // Returns here because newIdentifier in this call is still 0. The retried call
                    // has already set the identifier on the entity.
                    return;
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

            // Reached only when the insert succeeded on this call. A retried insert has already
            // returned.
            companyRelationshipLabel.SetIdentifier(newIdentifier);
        }
        #endregion

        #region Update Methods
        /// <summary>
        /// Updates the CompanyRelationshipLabel entry in the data source.
        /// </summary>
        /// <param name="companyRelationshipLabel">The CompanyRelationshipLabel representing the data source entry to update.</param>
        internal virtual void Update(CompanyRelationshipLabel companyRelationshipLabel)
        {
            Update(companyRelationshipLabel, true);
        }

        /// <summary>
        /// Updates the CompanyRelationshipLabel entry in the data source.
        /// </summary>
        /// <param name="companyRelationshipLabel">The CompanyRelationshipLabel representing the data source entry to update.</param>
        /// <param name="reTryOnSqlException">Determines whether or not to retry if a sql exception is encountered.</param>
        private void Update(CompanyRelationshipLabel companyRelationshipLabel, bool reTryOnSqlException)
        {
            ValidateEntity(companyRelationshipLabel, "companyRelationshipLabel");
            ValidateLoadSpan(companyRelationshipLabel.LoadSpan, "companyRelationshipLabel.LoadSpan");

            // When no base column changed, no statement is sent. Only dirty columns appear in the
            // SET list.
            if (!companyRelationshipLabel.LoadSpan.IsBaseDirty)
            {
                return;
            }

            StringBuilder updateColumns = new StringBuilder("UPDATE COMPANY_RELATIONSHIP_LABELS SET ");
            try
            {
                if (companyRelationshipLabel.LoadSpan.Label.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, companyRelationshipLabel.Label);
                    updateColumns.AppendFormat("[{0}]{1}", "LABEL", " = @Label,");
                }

                if (companyRelationshipLabel.LoadSpan.Position.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, companyRelationshipLabel.Position);
                    updateColumns.AppendFormat("[{0}]{1}", "POSITION", " = @Position,");
                }

                updateColumns.Remove(updateColumns.Length - 1, 1);
                updateColumns.Append(" WHERE ID = @identifier");

                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, companyRelationshipLabel.Identifier);

                DataAccessService.Execute(CommandType.Text, updateColumns.ToString());
            }
            catch (SqlException ex)
            {
                // This is the same single retry as in Insert. No early return is needed, because
                // nothing but clearing parameters follows the try block.
                if (reTryOnSqlException == true && ex.Number == 1205)
                {
                    LoggingManager.Publish(
                        String.Format(
                            "A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
                            Environment.NewLine,
                            ExceptionManager.BuildMessage(ex)
                        ),
                        LogEntryLevel.Warning);
                    DataAccessService.ClearParameters();
                    Update(companyRelationshipLabel, false);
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

            return;
        }
        #endregion

        #region Load Methods

        /// <summary>
        /// Loads the CompanyRelationshipLabel object from an entity.
        /// </summary>
        /// <param name="companyRelationshipLabel">The entity to load from.</param>
        /// <returns>The loaded CompanyRelationshipLabel object.</returns>
        protected CompanyRelationshipLabel Load(Entities.Generated.CompanyRelationshipLabelBase companyRelationshipLabel)
        {
            ValidateEntity(companyRelationshipLabel, "companyRelationshipLabel");

            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            try
            {
                // The parameter must be added before the reader is built, because the where
                // condition refers to @identifier. It is cleared only after the row has been read.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, companyRelationshipLabel.Identifier);
                return Load(companyRelationshipLabel, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads the CompanyRelationshipLabel object from an entity.
        /// </summary>
        /// <param name="companyRelationshipLabel">The entity to load from.</param>
        /// <param name="entityQuery">The query to execute to get the data.</param>
        /// <returns>The loaded CompanyRelationshipLabel object.</returns>
        protected CompanyRelationshipLabel Load(Entities.Generated.CompanyRelationshipLabelBase companyRelationshipLabel, EntityQuery entityQuery)
        {
            return Load(companyRelationshipLabel, entityQuery, true);
        }

        /// <summary>
        /// Loads the CompanyRelationshipLabel object from an entity.
        /// </summary>
        /// <param name="companyRelationshipLabel">The entity to load from.</param>
        /// <param name="entityQuery">The query to execute to get the data.</param>
        /// <param name="reTryOnSqlException">Determines whether or not to retry if a sql exception is encountered.</param>
        /// <returns>The loaded CompanyRelationshipLabel object.</returns>
        private CompanyRelationshipLabel Load(Entities.Generated.CompanyRelationshipLabelBase companyRelationshipLabel, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateEntity(companyRelationshipLabel, "companyRelationshipLabel");
            IDataReader reader = null;
            try
            {
                // GetReader without a timeout always uses 30 seconds, whatever the query's
                // SqlTimeout is.
                reader = GetReader(companyRelationshipLabel.LoadSpan, entityQuery);
                if (reader != null && reader.Read())
                {
                    // The cast throws InvalidCastException if the instance is a
                    // CompanyRelationshipLabelBase that is not a CompanyRelationshipLabel.
                    return LoadFromReader((CompanyRelationshipLabel)companyRelationshipLabel, reader);
                }
                // Reached when the query returns no row. This overload throws, while the loadSpan
                // overload returns null. EntryNotFoundException is not a SqlException, so it is
                // never retried.
                EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                entryNotFoundException.AdditionalInformation.Add("Identifier", companyRelationshipLabel.Identifier.ToString());
                throw entryNotFoundException;
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException == true && ex.Number == 1205)
                {
                    LoggingManager.Publish(
                        String.Format(
                            "A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                            Environment.NewLine,
                            ExceptionManager.BuildMessage(ex)
                        ),
                        LogEntryLevel.Warning);
                    // The reader is closed before the retry so the new query does not run while
                    // this one is still open.
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    return Load(companyRelationshipLabel, entityQuery, false);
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
        /// Loads the first CompanyRelationshipLabel object found by the query using the loadSpan.
        /// </summary>
        /// <param name="loadSpan">The load span of the CompanyRelationshipLabel.</param>
        /// <param name="entityQuery">The query to execute to get the data.</param>
        /// <returns>The loaded CompanyRelationshipLabel object or null.</returns>
        protected CompanyRelationshipLabel Load(CompanyRelationshipLabelLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return Load(loadSpan, entityQuery, true);
        }

        /// <summary>
        /// Loads the first CompanyRelationshipLabel object found by the query using the loadSpan.
        /// </summary>
        /// <param name="loadSpan">The load span of the CompanyRelationshipLabel.</param>
        /// <param name="entityQuery">The query to execute to get the data.</param>
        /// <param name="reTryOnSqlException">Determines whether or not to retry if a sql exception is encountered.</param>
        /// <returns>The loaded CompanyRelationshipLabel object or null.</returns>
        private CompanyRelationshipLabel Load(CompanyRelationshipLabelLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            IDataReader reader = null;
            try
            {
                reader = GetReader(loadSpan, entityQuery);
                if (reader != null && reader.Read())
                {
                    CompanyRelationshipLabel companyRelationshipLabel = new CompanyRelationshipLabel(
                        DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
                    return LoadFromReader(companyRelationshipLabel, reader);
                }
                // Only the first row is used. Extra rows are ignored, and an empty result gives
                // null rather than an exception.
                return null;
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException == true && ex.Number == 1205)
                {
                    LoggingManager.Publish(
                        String.Format(
                            "A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                            Environment.NewLine,
                            ExceptionManager.BuildMessage(ex)
                        ),
                        LogEntryLevel.Warning);
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    return Load(loadSpan, entityQuery, false);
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
        /// Loads a collection of CompanyRelationshipLabel objects using the loadSpan.
        /// </summary>
        /// <param name="loadSpan">The load span of the CompanyRelationshipLabel.</param>
        /// <param name="entityQuery">The query to execute to get the data.</param>
        /// <returns>A collection of CompanyRelationshipLabel objects.</returns>
        protected virtual CompanyRelationshipLabelCollection LoadCollection(CompanyRelationshipLabelLoadSpan loadSpan, EntityQuery entityQuery)
        {
            if (null != entityQuery)
            {
                return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
            }
            else
            {
                // Without a query, the command timeout falls back to 30 seconds. This is the same
                // value GetReader uses when no timeout is given.
                return LoadCollection(loadSpan, entityQuery, 30);
            }
        }

        /// <summary>
        /// Loads a collection of CompanyRelationshipLabel objects using the loadSpan.
        /// </summary>
        /// <param name="loadSpan">The load span of the CompanyRelationshipLabel.</param>
        /// <param name="entityQuery">The query to execute to get the data.</param>
        /// <param name="commandTimeout">The time in seconds to wait for the command to execute.</param>
        /// <returns>A collection of CompanyRelationshipLabel objects.</returns>
        protected virtual CompanyRelationshipLabelCollection LoadCollection(CompanyRelationshipLabelLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Loads a collection of CompanyRelationshipLabel objects using the loadSpan.
        /// </summary>
        /// <param name="loadSpan">The load span of the CompanyRelationshipLabel.</param>
        /// <param name="entityQuery">The query to execute to get the data.</param>
        /// <param name="commandTimeout">The time in seconds to wait for the command to execute.</param>
        /// <returns>A collection of CompanyRelationshipLabel objects.</returns>
        /// <param name="reTryOnSqlException">Determines whether or not to retry if a sql exception is encountered.</param>
        private CompanyRelationshipLabelCollection LoadCollection(CompanyRelationshipLabelLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            CompanyRelationshipLabelCollection companyRelationshipLabelCollection = new CompanyRelationshipLabelCollection();
            try
            {
                reader = GetReader(loadSpan, entityQuery, commandTimeout);
                // An empty result returns an empty collection, never null. IsLoading is true only
                // while the rows are being added.
                if (reader != null && reader.Read())
                {
                    companyRelationshipLabelCollection.IsLoading = true;
                    CompanyRelationshipLabel companyRelationshipLabel = null;
                    do
                    {
                        // Each row gets a new entity built from its ID column and the shared load
                        // span.
                        companyRelationshipLabel = new CompanyRelationshipLabel(
                            DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
                        companyRelationshipLabelCollection.Add(LoadFromReader(companyRelationshipLabel, reader));
                    }
                    while (reader.Read());
                    companyRelationshipLabelCollection.IsLoading = false;
                }
                return companyRelationshipLabelCollection;
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException == true && ex.Number == 1205)
                {
                    LoggingManager.Publish(
                        String.Format(
                            "A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                            Environment.NewLine,
                            ExceptionManager.BuildMessage(ex)
                        ),
                        LogEntryLevel.Warning);
                    if (reader != null)
                    {
                        reader.Close();
                    }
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
        /// Gets the number of CompanyRelationshipLabel records found in the data source using the entityQuery.
        /// </summary>
        /// <param name="entityQuery">The entity query used to filter the records.</param>
        /// <returns>The collection count of CompanyRelationshipLabel objects in the data source using the entityQuery.</returns>
        internal int GetCollectionCount(EntityQuery entityQuery)
        {
            if (null != entityQuery)
            {
                return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
            }
            else
            {
                return GetCollectionCount(entityQuery, 30);
            }
        }

        /// <summary>
        /// Gets the number of CompanyRelationshipLabel records found in the data source using the entityQuery.
        /// </summary>
        /// <param name="entityQuery">The entity query used to filter the records.</param>
        /// <param name="commandTimeout">The time in seconds to wait for the command to execute.</param>
        /// <returns>The collection count of CompanyRelationshipLabel objects in the data source using the entityQuery.</returns>
        internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
        {
            return GetCollectionCount(entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Gets the number of CompanyRelationshipLabel records found in the data source using the entityQuery.
        /// </summary>
        /// <param name="entityQuery">The entity query used to filter the records.</param>
        /// <param name="commandTimeout">The time in seconds to wait for the command to execute.</param>
        /// <param name="reTryOnSqlException">Determines whether or not to retry if a sql exception is encountered.</param>
        /// <returns>The collection count of CompanyRelationshipLabel objects in the data source using the entityQuery.</returns>
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            StringBuilder comm = new StringBuilder();
            // Counts with the same join and where clause as the select. Sorting and paging are
            // ignored, so the total covers every matching row.
            comm.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
            if (entityQuery != null)
            {
                comm.Append(entityQuery.GetJoinStatement(null));
                comm.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }
            try
            {
                // COUNT returns int in SQL Server, so the boxed result casts directly.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, comm.ToString(), commandTimeout);
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException == true && ex.Number == 1205)
                {
                    LoggingManager.Publish(
                        String.Format(
                            "A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                            Environment.NewLine,
                            ExceptionManager.BuildMessage(ex)
                        ),
                        LogEntryLevel.Warning);
                    // No parameters are cleared in this method, so any the caller added stay in
                    // place for the retry.
                    return GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
        }
        #endregion

        #region Misc Methods

        /// <summary>
        /// Gets the reader.
        /// </summary>
        /// <param name="loadSpan">The CompanyRelationshipLabelLoadSpan.</param>
        /// <param name="entityQuery">The query to execute to get the data.</param>
        /// <returns>An IDataReader from the data source.</returns>
        protected IDataReader GetReader(CompanyRelationshipLabelLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Gets an IDataReader for a query.
        /// </summary>
        /// <param name="loadSpan">The CompanyRelationshipLabel load span.</param>
        /// <param name="entityQuery">The query to execute to get the data.</param>
        /// <param name="commandTimeout">The time in seconds to wait for the command to execute.</param>
        /// <returns>An IDataReader from the data source.</returns>
        protected IDataReader GetReader(CompanyRelationshipLabelLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            string comm = GetSelectStatement(loadSpan, entityQuery);
            DataAccessService.Execute(CommandType.Text, comm, out reader, commandTimeout);

            return reader;
        }

        /// <summary>
        /// Loads a CompanyRelationshipLabel object from a data reader.
        /// </summary>
        /// <param name="companyRelationshipLabel">The entity to load from.</param>
        /// <param name="reader">The IDataReader to load from.</param>
        /// <returns>The loaded CompanyRelationshipLabel.</returns>
        /// <remarks>This method is called after the reader is obtained from the data source.</remarks>
        protected CompanyRelationshipLabel LoadFromReader(CompanyRelationshipLabel companyRelationshipLabel, IDataReader reader)
        {
            ValidateEntity(companyRelationshipLabel, "companyRelationshipLabel");

            // Populates only when the span asks for properties. Otherwise the entity comes back
            // holding just what its constructor set.
            if (companyRelationshipLabel.LoadSpan.LoadProperties == true)
            {
                companyRelationshipLabel.SetLoadingStatus(true);
                if (companyRelationshipLabel.LoadSpan.Label.Load && companyRelationshipLabel.LoadSpan.Label.State != LoadSpanState.Dirty)
                {
                    companyRelationshipLabel.Label = DataAccessHelper.GetValueFromReader(reader, "LABEL", string.Empty);
                }

                if (companyRelationshipLabel.LoadSpan.Position.Load && companyRelationshipLabel.LoadSpan.Position.State != LoadSpanState.Dirty)
                {
                    companyRelationshipLabel.Position = DataAccessHelper.GetValueFromReader(reader, "POSITION", 0);
                }

                companyRelationshipLabel.SetLoadingStatus(false);
            }

            return companyRelationshipLabel;
        }

        /// <summary>
        /// Gets the select statement for the CompanyRelationshipLabelLoadSpan.
        /// </summary>
        /// <param name="loadSpan">The CompanyRelationshipLabelLoadSpan.</param>
        /// <param name="entityQuery">The IEntityQuery.</param>
        /// <returns>A select statement string for the sql dialect.</returns>
        protected string GetSelectStatement(CompanyRelationshipLabelLoadSpan loadSpan, EntityQuery entityQuery)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            StringBuilder comm = new StringBuilder("SELECT ");
            string columnsToSelect = GetColumnsToSelect(loadSpan);
            comm.Append(columnsToSelect);
            if (entityQuery != null && entityQuery.EnablePaging == true)
            {
                // Note: requires sql 2005
                comm.Append(", ROW_NUMBER() OVER(ORDER BY ");
                // Without a sort expression the row numbers follow the identifier, so the pages
                // are still numbered in a fixed order.
                if (string.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    comm.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
                }
                else
                {
                    comm.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
                }
                comm.Append(") as RowNum");
            }
            comm.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
            if (entityQuery != null)
            {
                comm.Append(entityQuery.GetJoinStatement(null));
                comm.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            // With paging on, the sort goes into ROW_NUMBER instead, because SQL Server rejects
            // ORDER BY inside a derived table without TOP.
            if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && (!entityQuery.EnablePaging))
            {
                comm.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
            }

            if (entityQuery != null && entityQuery.EnablePaging == true)
            {
                // This is prepended only after the inner statement is complete, so the outer
                // SELECT repeats the same column list that the inner one selected.
                comm.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
                // Paging wraps the statement in a derived table named after the table, so the
                // table-qualified columns in the outer SELECT still resolve. RowNum is one-based:
                // StartRowIndex 20 and MaximumRows 10 give BETWEEN 21 AND 30. RowNum is not in the
                // outer column list, so readers never see it.
                comm.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "COMPANY_RELATIONSHIP_LABELS", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            return comm.ToString();
        }

        protected string GetColumnsToSelect(CompanyRelationshipLabelLoadSpan loadSpan)
        {
            StringBuilder cols = new StringBuilder();
            // The identifier is always selected, because every load builds the entity from the ID
            // column.
            cols.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
            // Dirty properties are left out so a read does not overwrite unsaved values.
            // LoadFromReader skips the same properties. The two conditions must stay in step, or a
            // column would be read that was never selected.
            if (loadSpan.Label.Load && loadSpan.Label.State != LoadSpanState.Dirty)
            {
                cols.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Label);
            }
            if (loadSpan.Position.Load && loadSpan.Position.State != LoadSpanState.Dirty)
            {
                cols.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Position);
            }

            return cols.ToString();
        }

        /// <summary>
        /// Gets the CompanyRelationshipLabel object based on equal Label. If no match was found null is returned.
        /// </summary>
        /// <param name="companyRelationshipLabel">The CompanyRelationshipLabel used to look for a duplicate.</param>
        /// <param name="loadSpan">The CompanyRelationshipLabelLoadSpan.</param>
        /// <returns>The duplicate CompanyRelationshipLabel or null.</returns>
        internal virtual CompanyRelationshipLabel GetDuplicateEntity(CompanyRelationshipLabel companyRelationshipLabel, CompanyRelationshipLabelLoadSpan loadSpan)
        {

            ValidateEntity(companyRelationshipLabel, "companyRelationshipLabel", false);
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            StringBuilder whereClause = new StringBuilder();

            // Excludes the entity itself, so an existing label is not reported as its own
            // duplicate.
            whereClause.Append(DataDefinitionsBase.Identifier);
            whereClause.Append(" != @identifier ");

            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, companyRelationshipLabel.Identifier);

                DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, companyRelationshipLabel.Label);
                // LOWER on both sides makes the match case-insensitive, so "Partner" and "partner"
                // count as duplicates.
                whereClause.Append(" AND LOWER(");
                whereClause.AppendFormat("[{0}]", "LABEL");
                whereClause.Append(") = LOWER(@Label)");

                EntityQuery query = new EntityQuery();
                query.CustomWhereCondition = whereClause.ToString();
                reader = GetReader(loadSpan, query);

                // Only the first match is returned. Unlike the loads, this lookup has no deadlock
                // retry.
                if (reader != null && reader.Read())
                {
                    CompanyRelationshipLabel returnCompanyRelationshipLabel = new CompanyRelationshipLabel(
                        DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
                    return LoadFromReader(returnCompanyRelationshipLabel, reader);
                }
                return null;
            }
            finally
            {
                // Parameters are cleared even when the read throws.
                DataAccessService.ClearParameters();
                if (reader != null)
                {
                    reader.Close();
                }
            }

        }

        #endregion

        #region DataDefinitions

        /// <summary>
        /// Contains the table name for the CompanyRelationshipLabel entity.
        /// </summary>
        internal class DataDefinitionsBase
        {
            public const string Table = "COMPANY_RELATIONSHIP_LABELS";

            public const string Identifier = "ID";
            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);

            public const string Label = "LABEL";
            /// <summary>
            /// Label parameters are declared as strings of length 100.
            /// </summary>
            public static readonly ColumnInfo LabelColumn = new ColumnInfo("LABEL", ParameterType.String, 100);

            public const string Position = "POSITION";
            public static readonly ColumnInfo PositionColumn = new ColumnInfo("POSITION", ParameterType.Int32);



            /// <summary>
            /// Resolves the valueContainingPropertyName with the correct column or table name.
            /// </summary>
            /// <param name="valueContainingPropertyName">The value containing property name.</param>
            /// <param name="tableAlias">The value to use in place of the table name in the select clause for the valueContainingPropertyName.</param>
            /// <returns>
            /// The valueContainingPropertyName where the contained propName is replaced with the appropriate column or table name.
            /// </returns>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // A null or empty alias falls back to the table name.
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = DataDefinitionsBase.Table;
                }

                string replacementValue = tableAlias + ".";

                // Matches the bare property name or the name followed by a space, so "Position
                // ASC" becomes "COMPANY_RELATIONSHIP_LABELS.POSITION ASC". Any other leading word
                // throws NotSupportedException, so only these three properties can reach a sort or
                // where clause.
                if ((valueContainingPropertyName.Equals("Identifier")) || (valueContainingPropertyName.StartsWith("Identifier ")))
                {
                    return valueContainingPropertyName.Replace("Identifier", replacementValue + DataDefinitionsBase.Identifier);
                }
                if ((valueContainingPropertyName.Equals("Label")) || (valueContainingPropertyName.StartsWith("Label ")))
                {
                    return valueContainingPropertyName.Replace("Label", replacementValue + DataDefinitionsBase.Label);
                }
                if ((valueContainingPropertyName.Equals("Position")) || (valueContainingPropertyName.StartsWith("Position ")))
                {
                    return valueContainingPropertyName.Replace("Position", replacementValue + DataDefinitionsBase.Position);
                }

                throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }
        }
        #endregion
    }
}

/*
 * Reads and writes rows of the CUSTOM_FIELD_DEFS table for custom field definition entities,
 * building parameterized SQL text at run time. Each entity's load span decides which columns are
 * involved: Insert and Update emit only properties whose state is Dirty, while the select builders
 * and LoadFromReader cover only properties marked to load and not Dirty. Parameters are added to
 * the shared DataAccessService before a statement runs, and the methods that add them clear them
 * again in a finally block. Each public operation delegates to a private overload with a retry
 * flag, which reruns the statement once after a SQL Server deadlock (error 1205) and rethrows any
 * other SqlException. The nested DataDefinitionsBase supplies table and column names, parameter
 * metadata, and the mapper from property names to qualified columns used in sort and where
 * expressions.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

using Fenvolia;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// Abstract provider for custom field definitions; Get, Fill, Insert, Update and LoadCollection
    /// are virtual so a subclass can wrap them, while the retrying overloads stay private.
    /// </summary>
    internal abstract class CustomFieldDefinitionProviderBase : ProviderBase 
    {
        #region Get

        /// <summary>
        /// Fetches one definition by its ID, loading only the properties the load span selects.
        /// </summary>
        internal virtual CustomFieldDefinition Get(int identifier, CustomFieldDefinitionLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            // The new entity holds just the identifier and load span; Load fills it from the
            // matching row and throws EntryNotFoundException when no row has this ID.
            CustomFieldDefinition customFieldDefinition = new CustomFieldDefinition(identifier, loadSpan);

            return Load(customFieldDefinition);
        }

        /// <summary>
        /// Loads into an entity the caller already holds. Load fills and returns that same object,
        /// so its return value is not needed here.
        /// </summary>
        internal virtual void Fill(CustomFieldDefinitionBase customFieldDefinition)
        {
            Load(customFieldDefinition);
        }

        #endregion

        #region Insert

        /// <summary>
        /// Inserts with one deadlock retry allowed; on success the entity receives the
        /// database-assigned identifier.
        /// </summary>
        internal virtual void Insert(CustomFieldDefinition customFieldDefinition)
        {
            Insert(customFieldDefinition, true);
        }

        /// <summary>
        /// The flag is true on the first attempt and false on the retry, so a second deadlock is
        /// rethrown instead of looping.
        /// </summary>
        private void Insert(CustomFieldDefinition customFieldDefinition, bool reTryOnSqlException)
        {
            ValidateEntity(customFieldDefinition, "customFieldDefinition", false);
            ValidateLoadSpan(customFieldDefinition.LoadSpan, "customFieldDefinition.LoadSpan");

            // Stays 0 unless the output parameter is read after a successful execute.
            int identifier = 0;

            try
            {
                #region Build SQL

                StringBuilder queryBuilder = new StringBuilder();
                queryBuilder.Append("INSERT INTO CUSTOM_FIELD_DEFS");

                // When no property is dirty the INSERT falls back to DEFAULT VALUES, letting the
                // table defaults fill every column.
                if (customFieldDefinition.LoadSpan.IsDirty)
                {
                    queryBuilder.Append(" (");

                    // Built in step with queryBuilder: each dirty property appends its column to
                    // one and its placeholder to the other in the same order, keeping the two
                    // lists aligned.
                    StringBuilder paramsBuilder = new StringBuilder(" VALUES (");

                    if (customFieldDefinition.LoadSpan.CollectionId.State == LoadSpanState.Dirty)
                    {
                        // Every property below follows one pattern: add a typed parameter, append
                        // the bracketed column name with a trailing comma, append the matching
                        // placeholder with a trailing comma.
                        DataAccessService.AddParameter("@CollectionId", DataDefinitionsBase.CollectionIdColumn, customFieldDefinition.CollectionId);
                        queryBuilder.AppendFormat("[{0}],", DataDefinitionsBase.CollectionId);
                        paramsBuilder.Append("@CollectionId,");
                    }

                    if (customFieldDefinition.LoadSpan.Position.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, customFieldDefinition.Position);
                        queryBuilder.AppendFormat("[{0}],", DataDefinitionsBase.Position);
                        paramsBuilder.Append("@Position,");
                    }

                    if (customFieldDefinition.LoadSpan.Label.State == LoadSpanState.Dirty)
                    {
                        // A null string is passed as DBNull.Value so the column is written as SQL
                        // NULL rather than left unset.
                        if (customFieldDefinition.Label == null)
                            DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, DBNull.Value);
                        else
                            DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, customFieldDefinition.Label);

                        queryBuilder.AppendFormat("[{0}],", DataDefinitionsBase.Label);
                        paramsBuilder.Append("@Label,");
                    }

                    if (customFieldDefinition.LoadSpan.Requiered.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@Requiered", DataDefinitionsBase.RequieredColumn, customFieldDefinition.Requiered);
                        queryBuilder.AppendFormat("[{0}],", DataDefinitionsBase.Requiered);
                        paramsBuilder.Append("@Requiered,");
                    }

                    if (customFieldDefinition.LoadSpan.RequieredOnClose.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@RequieredOnClose", DataDefinitionsBase.RequieredOnCloseColumn, customFieldDefinition.RequieredOnClose);
                        queryBuilder.AppendFormat("[{0}],", DataDefinitionsBase.RequieredOnClose);
                        paramsBuilder.Append("@RequieredOnClose,");
                    }

                    if (customFieldDefinition.LoadSpan.Options.State == LoadSpanState.Dirty)
                    {
                        if (customFieldDefinition.Options == null)
                            DataAccessService.AddParameter("@Options", DataDefinitionsBase.OptionsColumn, DBNull.Value);
                        else
                            DataAccessService.AddParameter("@Options", DataDefinitionsBase.OptionsColumn, customFieldDefinition.Options);

                        queryBuilder.AppendFormat("[{0}],", DataDefinitionsBase.Options);
                        paramsBuilder.Append("@Options,");
                    }

                    if (customFieldDefinition.LoadSpan.DefaultValue.State == LoadSpanState.Dirty)
                    {
                        if (customFieldDefinition.DefaultValue == null)
                            DataAccessService.AddParameter("@DefaultValue", DataDefinitionsBase.DefaultValueColumn, DBNull.Value);
                        else
                            DataAccessService.AddParameter("@DefaultValue", DataDefinitionsBase.DefaultValueColumn, customFieldDefinition.DefaultValue);

                        queryBuilder.AppendFormat("[{0}],", DataDefinitionsBase.DefaultValue);
                        paramsBuilder.Append("@DefaultValue,");
                    }

                    if (customFieldDefinition.LoadSpan.AvailableToCustomers.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@AvailableToCustomers", DataDefinitionsBase.AvailableToCustomersColumn, customFieldDefinition.AvailableToCustomers);
                        queryBuilder.AppendFormat("[{0}],", DataDefinitionsBase.AvailableToCustomers);
                        paramsBuilder.Append("@AvailableToCustomers,");
                    }

                    if (customFieldDefinition.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, customFieldDefinition.PendingDeletion);
                        queryBuilder.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletion);
                        paramsBuilder.Append("@PendingDeletion,");
                    }

                    if (customFieldDefinition.LoadSpan.Type.State == LoadSpanState.Dirty)
                    {
                        // The enum is cast to Int16 to match TypeColumn's parameter type;
                        // LoadFromReader casts the stored short back.
                        DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, (Int16)customFieldDefinition.Type);
                        queryBuilder.AppendFormat("[{0}],", DataDefinitionsBase.Type);
                        paramsBuilder.Append("@Type,");
                    }

                    // Strips the trailing comma left by the last column and the last placeholder.
                    // With only Label and Type dirty the text becomes "INSERT INTO
                    // CUSTOM_FIELD_DEFS ([LABEL],[TYPE]) VALUES (@Label,@Type)".
                    queryBuilder.Remove(queryBuilder.Length-1, 1);
                    paramsBuilder.Remove(paramsBuilder.Length-1, 1);
                    paramsBuilder.Append(")");

                    queryBuilder.Append(")");
                    queryBuilder.Append(paramsBuilder.ToString());
                }
                else
                {
                    queryBuilder.Append(" DEFAULT VALUES");
                }

                // Output parameter of four bytes (Int32) that receives the new row's identity
                // value.
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
                // SCOPE_IDENTITY returns the identity generated by this INSERT within the same
                // batch, so identity values created elsewhere in other scopes are not picked up.
                queryBuilder.Append(" SET @identifier = SCOPE_IDENTITY()");
                #endregion

                DataAccessService.Execute(CommandType.Text, queryBuilder.ToString());
                // Copies the output parameter into identifier once the batch has run.
                DataAccessService.GetParameterValue("@identifier", out identifier);
            }
            catch (SqlException ex)
            {
                // 1205 is the SQL Server error number for a transaction chosen as deadlock victim;
                // only that number, and only on the first attempt, triggers a retry.
                if (reTryOnSqlException && ex.Number == 1205) //Deadlock
                {
                    LoggingManager.Publish("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(ex), LogEntryLevel.Informational);

                    // The retry re-adds parameters with the same names, so the collection is
                    // emptied first.
                    DataAccessService.ClearParameters();
                    Insert(customFieldDefinition, false);
                    // Returning here keeps this outer call from reaching SetIdentifier with its
                    // own identifier still 0, which would overwrite the value the inner call
                    // already set.
                    return;
                }
                else
                    throw;
            }
            finally
            {
                // Runs on success, rethrow and retry alike, so no parameter of this statement is
                // left behind for the next command.
                DataAccessService.ClearParameters();
            }

            // Reached only after a successful execute; gives the entity its database identity.
            customFieldDefinition.SetIdentifier(identifier);
        }
        #endregion

        #region Update
        /// <summary>
        /// Writes the entity's dirty base properties back to its row, with one deadlock retry
        /// allowed.
        /// </summary>
        internal virtual void Update(CustomFieldDefinition customFieldDefinition)
        {
            Update(customFieldDefinition, true);
        }

        private void Update(CustomFieldDefinition customFieldDefinition, bool reTryOnSqlException)
        {
            ValidateEntity(customFieldDefinition, "customFieldDefinition");
            ValidateLoadSpan(customFieldDefinition.LoadSpan, "customFieldDefinition.LoadSpan");

            // With no base property changed nothing is executed and no parameters are added.
            if (!((CustomFieldDefinitionLoadSpanBase)customFieldDefinition.LoadSpan).IsBaseDirty)
                return;

            #region Build SQL
            // SET assignments are appended below, one per dirty property, each ending in a comma.
            StringBuilder queryBuilder = new StringBuilder("UPDATE CUSTOM_FIELD_DEFS SET ");

            try
            {
                // Each dirty property adds its parameter and a "[COLUMN] = @Name," pair; clean
                // properties are left untouched in the row.
                if (customFieldDefinition.LoadSpan.CollectionId.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@CollectionId", DataDefinitionsBase.CollectionIdColumn, customFieldDefinition.CollectionId);
                    queryBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.CollectionId, " = @CollectionId,");
                }

                if (customFieldDefinition.LoadSpan.Position.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, customFieldDefinition.Position);
                    queryBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.Position, " = @Position,");
                }

                if (customFieldDefinition.LoadSpan.Label.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, customFieldDefinition.Label);
                    queryBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.Label, " = @Label,");
                }

                if (customFieldDefinition.LoadSpan.Requiered.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Requiered", DataDefinitionsBase.RequieredColumn, customFieldDefinition.Requiered);
                    queryBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.Requiered, " = @Requiered,");
                }

                if (customFieldDefinition.LoadSpan.RequieredOnClose.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@RequieredOnClose", DataDefinitionsBase.RequieredOnCloseColumn, customFieldDefinition.RequieredOnClose);
                    queryBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.RequieredOnClose, " = @RequieredOnClose,");
                }

                if (customFieldDefinition.LoadSpan.Options.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Options", DataDefinitionsBase.OptionsColumn, customFieldDefinition.Options);
                    queryBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.Options, " = @Options,");
                }

                if (customFieldDefinition.LoadSpan.DefaultValue.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@DefaultValue", DataDefinitionsBase.DefaultValueColumn, customFieldDefinition.DefaultValue);
                    queryBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultValue, " = @DefaultValue,");
                }

                if (customFieldDefinition.LoadSpan.AvailableToCustomers.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@AvailableToCustomers", DataDefinitionsBase.AvailableToCustomersColumn, customFieldDefinition.AvailableToCustomers);
                    queryBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.AvailableToCustomers, " = @AvailableToCustomers,");
                }

                if (customFieldDefinition.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, customFieldDefinition.PendingDeletion);
                    queryBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletion, " = @PendingDeletion,");
                }

                if (customFieldDefinition.LoadSpan.Type.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, (Int16)customFieldDefinition.Type);
                    queryBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.Type, " = @Type,");
                }

                // Drops the last comma before the WHERE clause. With Position and Label dirty the
                // result is "UPDATE CUSTOM_FIELD_DEFS SET [POS] = @Position,[LABEL] = @Label WHERE
                // ID = @identifier".
                queryBuilder.Remove(queryBuilder.Length - 1, 1);
                queryBuilder.Append(" WHERE ID = @identifier");

                // The row is matched on the entity's current identifier, so the entity must
                // already have one from an insert or a load.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, customFieldDefinition.Identifier);
                #endregion

                DataAccessService.Execute(CommandType.Text, queryBuilder.ToString());
            }
            catch(SqlException ex)
            {
                // Same single deadlock retry as Insert; here nothing follows the try block, so no
                // early return is needed.
                if (reTryOnSqlException && ex.Number == 1205) //Deadlock
                {
                    LoggingManager.Publish("A SQL deadlock or connection error occurred. The update statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(ex), LogEntryLevel.Informational);

                    DataAccessService.ClearParameters();
                    Update(customFieldDefinition, false);
                }
                else
                    throw;
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }
        #endregion

        #region Load
        /// <summary>
        /// Loads the row whose ID equals the entity's identifier into that entity.
        /// </summary>
        protected CustomFieldDefinition Load(CustomFieldDefinitionBase customFieldDefinition)
        {
            ValidateEntity(customFieldDefinition, "customFieldDefinition");

            EntityQuery query = new EntityQuery();
            // Produces "CUSTOM_FIELD_DEFS.ID = @identifier"; the value travels as a parameter, not
            // as text in the SQL.
            query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

        try
        {
            // Must be added before the reader is opened, because GetReader executes the select
            // against the parameters then held by DataAccessService.
            DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, customFieldDefinition.Identifier);

            return Load(customFieldDefinition, query);
        }
        finally
        {
            // Runs after the inner Load has closed its reader in its own finally, so the parameter
            // lives exactly as long as the query.
            DataAccessService.ClearParameters();
        }
    }
    
        /// <summary>
        /// Loads the first row matched by an arbitrary query into the given entity, allowing one
        /// deadlock retry.
        /// </summary>
        protected CustomFieldDefinition Load(CustomFieldDefinitionBase customFieldDefinition, EntityQuery entityQuery)
        {
            return Load(customFieldDefinition, entityQuery, true);
    }
    
    /// <summary>
    /// Unlike the overload taking only a load span, this one throws when no row matches instead of
    /// returning null.
    /// </summary>
    private CustomFieldDefinition Load(CustomFieldDefinitionBase customFieldDefinition, EntityQuery entityQuery, bool reTryOnSqlException)
    {
            ValidateEntity(customFieldDefinition, "customFieldDefinition");

            IDataReader reader = null;

        try
        {
                // This overload of GetReader uses the fixed 30-second timeout.
                reader = GetReader(
                    customFieldDefinition.LoadSpan,
                    entityQuery);

            // Only the first row is read; any further matches are ignored.
            if ((null != reader) && (reader.Read()))
            {
                // The entity is cast to the concrete CustomFieldDefinition that LoadFromReader
                // expects and is returned as the same object.
                return LoadFromReader(
                    (CustomFieldDefinition)customFieldDefinition,
                    reader);
            }
            else
            {
                // The missing identifier is attached as additional information so the log shows
                // which ID was asked for.
                EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");

                ((FenvoliaException)ex).AdditionalInformation.Add("Identifier", customFieldDefinition.Identifier.ToString());

                throw ex;
            }
        }
        catch(SqlException ex)
        {
            if (reTryOnSqlException && ex.Number == 1205) //Deadlock
            {
                LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(ex), LogEntryLevel.Informational);

                // The reader from the failed attempt is closed before a new one is opened by the
                // retry.
                if (reader != null)
                    reader.Close();

                // The retry opens and closes its own reader; this call's finally closes only the
                // reader it holds.
                return Load(customFieldDefinition, entityQuery, false);
            }
            else
                throw;
        }
        finally
        {
            // Closes the reader on every exit path, including after LoadFromReader returns.
            if (null != reader)
                reader.Close();
        }
    }
    
        /// <summary>
        /// Builds a new entity from the first row a query matches, with one deadlock retry.
        /// </summary>
        protected CustomFieldDefinition Load(CustomFieldDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return Load(loadSpan, entityQuery, true);
        }
        private CustomFieldDefinition Load(CustomFieldDefinitionLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            try
            {
                reader = GetReader(
                    loadSpan,
                    entityQuery);

                if ((null != reader) && (reader.Read()))
                {
                    // The identifier is read from the row itself (0 if the column is null), since
                    // no entity exists beforehand.
                    return LoadFromReader(new CustomFieldDefinition(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
                }
                else
                {
                    // An empty result yields null here, not an exception.
                    return null;
                }
            }
            catch(SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205) //Deadlock
                {
                    LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(ex), LogEntryLevel.Informational);

                    if (reader != null)
                        reader.Close();

                    return Load(loadSpan, entityQuery, false);
                }
                else
                    throw;
            }
            finally
            {
                if (null != reader)
                    reader.Close();
            }
        }
        /// <summary>
        /// Uses the query's SqlTimeout when a query is given and 30 seconds when it is null.
        /// </summary>
        protected virtual CustomFieldDefinitionCollection LoadCollection(CustomFieldDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
        {
            if (entityQuery != null) 
                return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
            else 
                return LoadCollection(loadSpan, entityQuery, 30);
	    }

        /// <summary>
        /// Overload with an explicit timeout, passed on to GetReader for this select.
        /// </summary>
        protected virtual CustomFieldDefinitionCollection LoadCollection(CustomFieldDefinitionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Reads all rows matched by the query into a collection, with one deadlock retry.
        /// </summary>
        private CustomFieldDefinitionCollection LoadCollection(CustomFieldDefinitionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
	    {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            // Created before the query runs, so a result with no rows returns an empty collection
            // rather than null.
            CustomFieldDefinitionCollection customFieldDefinitions = new CustomFieldDefinitionCollection();

        try
        {
                reader = GetReader(
                    loadSpan,
                    entityQuery,
                    commandTimeout);

            if ((null != reader) && (reader.Read()))
            {
                // IsLoading stays true while rows are added and is set back to false after the
                // last one.
                customFieldDefinitions.IsLoading = true;
                        CustomFieldDefinition customFieldDefinition = null;
                do
                {
                     // Each row gets its own entity, identified from the row's ID column, and all
                     // entities share the one loadSpan instance passed in.
                     customFieldDefinition = new CustomFieldDefinition(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
                    customFieldDefinitions.Add(LoadFromReader(customFieldDefinition, reader));
                }
                        while ((reader.Read()));
                customFieldDefinitions.IsLoading = false;
	        }

            return customFieldDefinitions;
        }
        catch(SqlException ex)
        {
            if (reTryOnSqlException && ex.Number == 1205) //Deadlock
            {
                LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(ex), LogEntryLevel.Informational);

                if (reader != null)
                    reader.Close();

                return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
            }
            else
                throw;
        }
        finally
        {
            if (null != reader)
                reader.Close();
        }
	}

        #endregion

        #region GetCollectionCount

        /// <summary>
        /// Counts matching rows, with the timeout taken from the query or 30 seconds when the query
        /// is null.
        /// </summary>
        internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
        {
            if (entityQuery != null) 
                return GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
            else 
                return GetCollectionCount(entityQuery, includePendingDeletion, 30);
        }

        internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
	{
            return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
	}

        /// <summary>
        /// Builds and runs a COUNT over the table's identifier column, with one deadlock retry.
        /// </summary>
        private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
    {
            #region Build SQL

            StringBuilder queryBuilder = new StringBuilder();

            // Produces "SELECT COUNT(CUSTOM_FIELD_DEFS.ID) FROM CUSTOM_FIELD_DEFS".
            queryBuilder.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // Excluding pending deletions keeps only rows whose PENDING_DELETION is not 1; under
            // SQL comparison rules a NULL flag also fails this test.
            if (!includePendingDeletion)
            {
                // With a query the filter is appended to the caller's CustomWhereCondition, after
                // " AND " when one exists, so that EntityQuery object keeps the extra condition
                // after this call returns.
                if (entityQuery != null)
                    entityQuery.CustomWhereCondition += string.Format("{0}{1}.{2} != 1 ", string.IsNullOrEmpty(entityQuery.CustomWhereCondition) ? " " : " AND ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
                else
                    queryBuilder.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
            }

            // Join and resolved where clause come from the query, with property names mapped to
            // columns by ResolvePropertyName.
            if (entityQuery != null)
            {
                queryBuilder.Append(entityQuery.GetJoinStatement(null));
                queryBuilder.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            #endregion

        try
        {
                // COUNT yields an int in SQL Server, so the scalar is unboxed directly to int.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, queryBuilder.ToString(), commandTimeout);
        }
        catch(SqlException ex)
        {
            if (reTryOnSqlException && ex.Number == 1205) //Deadlock
            {
                LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(ex), LogEntryLevel.Informational);

                return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
            }
            else
                throw;
    }
    }
    #endregion

    #region Private/Protected Methods
        /// <summary>
        /// Opens a reader with the fixed 30-second timeout.
        /// </summary>
        protected IDataReader GetReader(CustomFieldDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
    {
            return GetReader(loadSpan, entityQuery, 30);
    }

        /// <summary>
        /// Builds the select for the load span and query and returns an open reader; the caller
        /// owns the reader and must close it.
        /// </summary>
        protected IDataReader GetReader(CustomFieldDefinitionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
    {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            string sql = GetSelectStatement(loadSpan, entityQuery);

            DataAccessService.Execute(CommandType.Text, sql, out reader, commandTimeout);
            return reader;
        }

        /// <summary>
        /// Copies row values into the entity for each property selected by the load span, skipping
        /// Dirty properties so unsaved local changes survive a reload.
        /// </summary>
        protected CustomFieldDefinition LoadFromReader(CustomFieldDefinition customFieldDefinition, IDataReader reader)
        {
            ValidateEntity(customFieldDefinition, "customFieldDefinition");

            // With LoadProperties false nothing is read and the entity is returned as it came in.
            if (customFieldDefinition.LoadSpan.LoadProperties)
            {
                // Loading status is set around the assignments so the entity can tell these writes
                // apart from edits made by callers.
                customFieldDefinition.SetLoadingStatus(true);

                // Each test mirrors the one in GetColumnsToSelect; a property read here whose
                // column was not selected would not be found in the reader, so both must change
                // together.
                if (customFieldDefinition.LoadSpan.CollectionId.Load && customFieldDefinition.LoadSpan.CollectionId.State != LoadSpanState.Dirty)
                    customFieldDefinition.CollectionId = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CollectionId, 0);

                if (customFieldDefinition.LoadSpan.Position.Load && customFieldDefinition.LoadSpan.Position.State != LoadSpanState.Dirty)
                    customFieldDefinition.Position = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Position, 0);

                if (customFieldDefinition.LoadSpan.Label.Load && customFieldDefinition.LoadSpan.Label.State != LoadSpanState.Dirty)
                    customFieldDefinition.Label = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Label, string.Empty);

                if (customFieldDefinition.LoadSpan.Requiered.Load && customFieldDefinition.LoadSpan.Requiered.State != LoadSpanState.Dirty)
                    customFieldDefinition.Requiered = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Requiered, false);

                if (customFieldDefinition.LoadSpan.RequieredOnClose.Load && customFieldDefinition.LoadSpan.RequieredOnClose.State != LoadSpanState.Dirty)
                    customFieldDefinition.RequieredOnClose = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RequieredOnClose, false);

                if (customFieldDefinition.LoadSpan.Options.Load && customFieldDefinition.LoadSpan.Options.State != LoadSpanState.Dirty)
                    customFieldDefinition.Options = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Options, string.Empty);

                if (customFieldDefinition.LoadSpan.DefaultValue.Load && customFieldDefinition.LoadSpan.DefaultValue.State != LoadSpanState.Dirty)
                    customFieldDefinition.DefaultValue = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultValue, string.Empty);

                if (customFieldDefinition.LoadSpan.AvailableToCustomers.Load && customFieldDefinition.LoadSpan.AvailableToCustomers.State != LoadSpanState.Dirty)
                    customFieldDefinition.AvailableToCustomers = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AvailableToCustomers, false);

                if (customFieldDefinition.LoadSpan.PendingDeletion.Load && customFieldDefinition.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
                    customFieldDefinition.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PendingDeletion, false);

                // A null TYPE column falls back to the short -1 before the cast to
                // CustomFieldTypes.
                if (customFieldDefinition.LoadSpan.Type.Load && customFieldDefinition.LoadSpan.Type.State != LoadSpanState.Dirty)
                    customFieldDefinition.Type = (CustomFieldTypes)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Type, (short)-1);

                customFieldDefinition.SetLoadingStatus(false);
            }

            return customFieldDefinition;

        }

        /// <summary>
        /// Builds the full SELECT for a load span and an optional query, wrapping it for paging
        /// when the query enables it.
        /// </summary>
        protected string GetSelectStatement(CustomFieldDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder query = new StringBuilder("SELECT ");

            string columnsToSelect = GetColumnsToSelect(loadSpan);
            query.Append(columnsToSelect);

            // Paging adds a ROW_NUMBER column named RowNum, ordered by the sort expression, which
            // the outer query filters on.
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                query.Append(", ROW_NUMBER() OVER(ORDER BY ");

                // ROW_NUMBER needs an ORDER BY, so without a sort expression rows are numbered by
                // CUSTOM_FIELD_DEFS.ID.
                if (string.IsNullOrEmpty(entityQuery.SortExpression))
                    query.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
                else
                    query.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));

                query.Append(") as RowNum");
            }

            // The table name is used unaliased, so the columns qualified with it in the select
            // list resolve directly.
            query.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

            if (entityQuery != null)
            {
                query.Append(entityQuery.GetJoinStatement(null));
                query.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            // When paging the ordering lives in the OVER clause instead, since SQL Server does not
            // accept ORDER BY inside the derived table built below.
            if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
                query.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));

            // Wraps the inner select as a derived table aliased with the table name, so the outer
            // select can reuse the same table-qualified column list.
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                query.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
                // StartRowIndex is zero-based while RowNum starts at 1. With StartRowIndex 20 and
                // MaximumRows 10 the filter is "RowNum BETWEEN 21 AND 30", returning the third
                // page of ten.
                query.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }
            return query.ToString();
        }

        /// <summary>
        /// Builds the comma-separated, table-qualified column list for a select.
        /// </summary>
        protected string GetColumnsToSelect(CustomFieldDefinitionLoadSpan loadSpan)
        {
            StringBuilder columns = new StringBuilder();
            // The identifier is always selected first, whatever the load span says, because Load
            // and LoadCollection read it from every row.
            columns.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // A column is included only when its property is to be loaded and not Dirty, matching
            // the tests in LoadFromReader.
            if (loadSpan.CollectionId.Load && loadSpan.CollectionId.State != LoadSpanState.Dirty)
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CollectionId);

            if (loadSpan.Position.Load && loadSpan.Position.State != LoadSpanState.Dirty)
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Position);

            if (loadSpan.Label.Load && loadSpan.Label.State != LoadSpanState.Dirty)
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Label);

            if (loadSpan.Requiered.Load && loadSpan.Requiered.State != LoadSpanState.Dirty)
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Requiered);

            if (loadSpan.RequieredOnClose.Load && loadSpan.RequieredOnClose.State != LoadSpanState.Dirty)
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RequieredOnClose);

            if (loadSpan.Options.Load && loadSpan.Options.State != LoadSpanState.Dirty)
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Options);

            if (loadSpan.DefaultValue.Load && loadSpan.DefaultValue.State != LoadSpanState.Dirty)
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultValue);

            if (loadSpan.AvailableToCustomers.Load && loadSpan.AvailableToCustomers.State != LoadSpanState.Dirty)
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AvailableToCustomers);

            if (loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != LoadSpanState.Dirty)
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);

            if (loadSpan.Type.Load && loadSpan.Type.State != LoadSpanState.Dirty)
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Type);

            return columns.ToString();
        }

        #endregion

        #region DataDefinitions

        /// <summary>
        /// Table and column names, parameter metadata for each column, and the mapper that turns
        /// entity property names into qualified column names.
        /// </summary>
        internal class DataDefinitionsBase
        {
            #region Table
            public const string Table = "CUSTOM_FIELD_DEFS";
            #endregion

            #region Columns
            /// <summary>
            /// Bare column names used in SQL text; the property names used by ResolvePropertyName
            /// differ from some of these.
            /// </summary>
            public const string Identifier = "ID";
            public const string CollectionId = "ID_COLLECTION";
            public const string Position = "POS";
            public const string Label = "LABEL";
            public const string Requiered = "REQUIRED";
            public const string RequieredOnClose = "REQUIRED_ON_CLOSE";
            public const string Options = "OPTIONS";
            public const string DefaultValue = "DEFAULT_VALUE";
            public const string AvailableToCustomers = "AVAILABLE_TO_CUSTOMERS";
            public const string PendingDeletion = "PENDING_DELETION";
            public const string Type = "TYPE";
            #endregion

            #region ColumnInfos
            /// <summary>
            /// Type and, where given, size for each column's parameter: LABEL up to 50 characters,
            /// DEFAULT_VALUE up to 1450, OPTIONS sent as XML text, TYPE as a 16-bit integer.
            /// </summary>
            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
            public static readonly ColumnInfo CollectionIdColumn = new ColumnInfo("ID_COLLECTION", ParameterType.Int32);
            public static readonly ColumnInfo PositionColumn = new ColumnInfo("POS", ParameterType.Int32);
            public static readonly ColumnInfo LabelColumn = new ColumnInfo("LABEL", ParameterType.String, 50);
            public static readonly ColumnInfo RequieredColumn = new ColumnInfo("REQUIRED", ParameterType.Boolean);
            public static readonly ColumnInfo RequieredOnCloseColumn = new ColumnInfo("REQUIRED_ON_CLOSE", ParameterType.Boolean);
            public static readonly ColumnInfo OptionsColumn = new ColumnInfo("OPTIONS", ParameterType.StringXml);
            public static readonly ColumnInfo DefaultValueColumn = new ColumnInfo("DEFAULT_VALUE", ParameterType.String, 1450);
            public static readonly ColumnInfo AvailableToCustomersColumn = new ColumnInfo("AVAILABLE_TO_CUSTOMERS", ParameterType.Boolean);
            public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo("PENDING_DELETION", ParameterType.Boolean, 1);
            public static readonly ColumnInfo TypeColumn = new ColumnInfo("TYPE", ParameterType.Int16);
            #endregion

            #region ResolvePropertyName
            /// <summary>
            /// Rewrites an expression that names a property, alone or followed by a space and more
            /// text, into the qualified column name. For example "Position DESC" with no alias
            /// becomes "CUSTOM_FIELD_DEFS.POS DESC".
            /// </summary>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // A null or empty alias defaults to the table name, matching the unaliased FROM
                // used by the select builders.
                if (string.IsNullOrEmpty(tableAlias))
                    tableAlias = Table;

                string prefix = tableAlias + ".";
                #region Resolver for Identifier
                
                // Requiring either an exact match or the name plus a space keeps one property name
                // from matching the start of a longer one, such as "Requiered" inside
                // "RequieredOnClose".
                if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    // Replace substitutes every occurrence of the property name in the string, not
                    // only the leading one.
                    return valueContainingPropertyName.Replace("Identifier", prefix + Identifier);
                }
                #endregion
                #region Resolver for CollectionId
                
                if (valueContainingPropertyName.Equals("CollectionId") || valueContainingPropertyName.StartsWith("CollectionId "))
                {
                    return valueContainingPropertyName.Replace("CollectionId", prefix + CollectionId);
                }
                #endregion
                #region Resolver for Position
                
                if (valueContainingPropertyName.Equals("Position") || valueContainingPropertyName.StartsWith("Position "))
                {
                    return valueContainingPropertyName.Replace("Position", prefix + Position);
                }
                #endregion
                #region Resolver for Label
                
                if (valueContainingPropertyName.Equals("Label") || valueContainingPropertyName.StartsWith("Label "))
                {
                    return valueContainingPropertyName.Replace("Label", prefix + Label);
                }
                #endregion
                #region Resolver for Requiered
                
                if (valueContainingPropertyName.Equals("Requiered") || valueContainingPropertyName.StartsWith("Requiered "))
                {
                    return valueContainingPropertyName.Replace("Requiered", prefix + Requiered);
                }
                #endregion
                #region Resolver for RequieredOnClose
                
                // Checked as a separate name; the trailing space in the Requiered test means this
                // text never reaches the Requiered branch.
                if (valueContainingPropertyName.Equals("RequieredOnClose") || valueContainingPropertyName.StartsWith("RequieredOnClose "))
                {
                    return valueContainingPropertyName.Replace("RequieredOnClose", prefix + RequieredOnClose);
                }
                #endregion
                #region Resolver for Options
                
                if (valueContainingPropertyName.Equals("Options") || valueContainingPropertyName.StartsWith("Options "))
                {
                    return valueContainingPropertyName.Replace("Options", prefix + Options);
                }
                #endregion
                #region Resolver for DefaultValue
                
                if (valueContainingPropertyName.Equals("DefaultValue") || valueContainingPropertyName.StartsWith("DefaultValue "))
                {
                    return valueContainingPropertyName.Replace("DefaultValue", prefix + DefaultValue);
                }
                #endregion
                #region Resolver for AvailableToCustomers
                
                if (valueContainingPropertyName.Equals("AvailableToCustomers") || valueContainingPropertyName.StartsWith("AvailableToCustomers "))
                {
                    return valueContainingPropertyName.Replace("AvailableToCustomers", prefix + AvailableToCustomers);
                }
                #endregion
                #region Resolver for PendingDeletion
                
                if (valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
                {
                    return valueContainingPropertyName.Replace("PendingDeletion", prefix + PendingDeletion);
                }
                #endregion
                #region Resolver for Type
                
                if (valueContainingPropertyName.Equals("Type") || valueContainingPropertyName.StartsWith("Type "))
                {
                    return valueContainingPropertyName.Replace("Type", prefix + Type);
                }
                #endregion
                
                // Any text not starting with a listed property name, including names that differ
                // only in case, is rejected with NotSupportedException.
                throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }
            #endregion
        }
    #endregion
    }
}

#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

#endregion

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// Provider for the <see cref="ScheduleRelationship"/> entity.
    /// </summary>
    internal abstract class ScheduleRelationshipProviderBase : ProviderBase
    {
        #region Get Methods

        /// <summary>
        /// Fetches a <see cref="ScheduleRelationship"/> instance for the specified identifier.
        /// </summary>
        /// <param name="identifier">The Identifier to fill/load.</param>
        /// <param name="loadSpan">Specifies what information to load.</param>
        /// <returns>A loaded <see cref="ScheduleRelationship"/> instance for the supplied identifier.</returns>
        internal virtual ScheduleRelationship Get(int identifier, ScheduleRelationshipLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            // Load throws EntryNotFoundException when no row has this identifier, so Get never
            // returns null for a missing row.
            return Load(new ScheduleRelationship(identifier, loadSpan));
        }

        /// <summary>
        /// Fills/Loads the provided <see cref="ScheduleRelationship"/> instance.
        /// </summary>
        /// <param name="scheduleRelationship">The ScheduleRelationship to Fill/Load.</param>
        internal virtual void Fill(ScheduleRelationshipBase scheduleRelationship)
        {
            // The caller's own instance is filled in place; a missing row raises
            // EntryNotFoundException rather than leaving it unloaded.
            Load(scheduleRelationship);
        }
        #endregion Get Methods

        #region Insert Methods

        /// <summary>
        /// Inserts the provided <see cref="ScheduleRelationship"/>.
        /// </summary>
        /// <param name="scheduleRelationship">The <see cref="ScheduleRelationship"/> to insert.</param>
        internal virtual void Insert(ScheduleRelationship scheduleRelationship)
        {
            // Inserts the provided ScheduleRelationship, this method contains the logic
            // to retry if a SQL dead lock or connection error is encountered.
            // All public Insert methods in the ScheduleRelationshipProviderBase class, call this method.
            Insert(scheduleRelationship, true);
        }


        /// <summary>
        /// Inserts the provided <see cref="ScheduleRelationship"/>.
        /// </summary>
        /// <param name="scheduleRelationship">The <see cref="ScheduleRelationship"/> to insert.</param>
        /// <param name="reTryOnSqlException">A flag that will allow retrying on the insert statement when a dead lock or connection error is encountered.</param>
        private void Insert(ScheduleRelationship scheduleRelationship, bool reTryOnSqlException)
        {
            ValidateEntity(scheduleRelationship, "scheduleRelationship", false);
            ValidateLoadSpan(scheduleRelationship.LoadSpan, "scheduleRelationship.LoadSpan");

            // Stays 0 when the retry path returns early; in that case the retried call sets the
            // identifier itself.
            int returnIdentifier = 0;

            try
            {

                // The column list and the VALUES list are built side by side. Each dirty reference
                // adds one column and one matching parameter, so both lists keep the same length
                // and order.
                StringBuilder insertStatement = new StringBuilder("INSERT INTO SCHEDULE_RELATIONSHIPS");

                if (scheduleRelationship.LoadSpan.IsDirty)
                {
                    insertStatement.Append(" (");
                    StringBuilder values = new StringBuilder(" VALUES (");

                    // Only dirty references are written; the others are left to the table
                    // defaults. Example: Parent dirty and Child clean gives "INSERT INTO
                    // SCHEDULE_RELATIONSHIPS ([ID_PARENT]) VALUES (@ParentIdentifier)".
                    if (scheduleRelationship.LoadSpan.Parent.State == LoadSpanState.Dirty)
                    {
                        // A missing or unsaved parent has no usable identifier, so NULL is stored.
                        if (scheduleRelationship.Parent is null || scheduleRelationship.Parent.IsNew)
                        {
                            DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, scheduleRelationship.Parent.Identifier);
                        }
                        insertStatement.AppendFormat("[{0}],", "ID_PARENT");
                        values.Append("@ParentIdentifier,");
                    }

                    if (scheduleRelationship.LoadSpan.Child.State == LoadSpanState.Dirty)
                    {
                        // Same rule as for Parent: a missing or unsaved child is stored as NULL.
                        if (scheduleRelationship.Child is null || scheduleRelationship.Child.IsNew)
                        {
                            DataAccessService.AddParameter("@ChildIdentifier", DataDefinitionsBase.ChildIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ChildIdentifier", DataDefinitionsBase.ChildIdentifierColumn, scheduleRelationship.Child.Identifier);
                        }
                        insertStatement.AppendFormat("[{0}],", "ID_CHILD");
                        values.Append("@ChildIdentifier,");
                    }

                    // Drops the trailing comma left by the last column and the last value.
                    insertStatement.Remove(insertStatement.Length - 1, 1);
                    values.Remove(values.Length - 1, 1);
                    values.Append(")");
                    insertStatement.Append(")");

                    insertStatement.Append(values.ToString());
                }
                else
                {
                    insertStatement.Append(" DEFAULT VALUES");
                }
                // The output parameter returns the identity produced by this insert.
                // SCOPE_IDENTITY is limited to the current scope, so identities created by
                // triggers are not picked up.
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
                insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

                DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
                DataAccessService.GetParameterValue("@identifier", out returnIdentifier);


            }
            catch (SqlException sqlException)
            {
                // Only SQL Server error 1205, where this session was chosen as deadlock victim, is
                // retried. It is retried once: the retry passes false, so a second failure is
                // rethrown.
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
                    // The failed attempt's parameters are cleared first because the retry adds the
                    // same parameter names again.
                    DataAccessService.ClearParameters();
                    Insert(scheduleRelationship, false);
                    // Returning here skips SetIdentifier below, since the retried call has already
                    // set it.
                    return;
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Runs on every exit, including after a retry, so the next command starts with no
                // parameters.
                DataAccessService.ClearParameters();
            }

            // Only reached when this attempt succeeded and read back the new identity.
            scheduleRelationship.SetIdentifier(returnIdentifier);
        }
        #endregion Insert Methods

        #region Update Methods

        /// <summary>
        /// Updates the provided <see cref="ScheduleRelationship"/>.
        /// </summary>
        /// <param name="scheduleRelationship">The <see cref="ScheduleRelationship"/> to update.</param>
        internal virtual void Update(ScheduleRelationship scheduleRelationship)
        {
            // Updates the provided ScheduleRelationship, this method contains the logic
            // to retry if a SQL dead lock or connection error is encountered.
            // All public Update methods in the ScheduleRelationshipProviderBase class, call this method.
            Update(scheduleRelationship, true);
        }


        /// <summary>
        /// Updates the provided <see cref="ScheduleRelationship"/>.
        /// </summary>
        /// <param name="scheduleRelationship">The <see cref="ScheduleRelationship"/> to update.</param>
        /// <param name="reTryOnSqlException">A flag that will allow retrying on the update statement when a dead lock or connection error is encountered.</param>
        private void Update(ScheduleRelationship scheduleRelationship, bool reTryOnSqlException)
        {
            ValidateEntity(scheduleRelationship, "scheduleRelationship");
            ValidateLoadSpan(scheduleRelationship.LoadSpan, "scheduleRelationship.LoadSpan");

            // No statement is sent when no base column is dirty, which also keeps the SET list
            // from being empty.
            if (((ScheduleRelationshipLoadSpanBase)scheduleRelationship.LoadSpan).IsBaseDirty is false)
                return;

            StringBuilder updateStatement = new StringBuilder("UPDATE SCHEDULE_RELATIONSHIPS SET ");

            try
            {
                // Only dirty references are written; an unsaved incident is stored as NULL.
                if (scheduleRelationship.LoadSpan.Parent.State == LoadSpanState.Dirty)
                {
                    if (scheduleRelationship.Parent.IsNew)
                    {
                        DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                    DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, scheduleRelationship.Parent.Identifier);
                    }
                    updateStatement.AppendFormat("[{0}]{1}", "ID_PARENT", " = @ParentIdentifier,");
                }

                if (scheduleRelationship.LoadSpan.Child.State == LoadSpanState.Dirty)
                {
                    if (scheduleRelationship.Child.IsNew)
                    {
                        DataAccessService.AddParameter("@ChildIdentifier", DataDefinitionsBase.ChildIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                    DataAccessService.AddParameter("@ChildIdentifier", DataDefinitionsBase.ChildIdentifierColumn, scheduleRelationship.Child.Identifier);
                    }
                    updateStatement.AppendFormat("[{0}]{1}", "ID_CHILD", " = @ChildIdentifier,");
                }

                // Drops the trailing comma. Example: only Parent dirty gives "UPDATE
                // SCHEDULE_RELATIONSHIPS SET [ID_PARENT] = @ParentIdentifier WHERE ID =
                // @identifier".
                updateStatement.Remove(updateStatement.Length - 1, 1);
                updateStatement.Append(" WHERE ID = @identifier");
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, scheduleRelationship.Identifier);

                DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
            }
            catch (SqlException sqlException)
            {
                // Same rule as Insert: only error 1205 is retried, and only once.
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
                    // Cleared because the retry adds all parameters again, including @identifier.
                    DataAccessService.ClearParameters();
                    Update(scheduleRelationship, false);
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

        #region Load Methods

        /// <summary>
        /// Loads the <see cref="ScheduleRelationship"/> instance from the database.
        /// </summary>
        /// <param name="scheduleRelationship">The <see cref="ScheduleRelationship"/> instance to fill.</param>
        /// <returns>Returns the loaded <see cref="ScheduleRelationship"/>.</returns>
        protected ScheduleRelationship Load(ScheduleRelationshipBase scheduleRelationship)
        {
            ValidateEntity(scheduleRelationship, "scheduleRelationship");

            EntityQuery entityQuery = new EntityQuery();
            // The condition refers to @identifier, so the parameter added below must be bound
            // before the select runs.
            entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", "SCHEDULE_RELATIONSHIPS", "ID");

            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, scheduleRelationship.Identifier);
                return Load(scheduleRelationship, entityQuery);
            }
            finally
            {
                // Parameters are cleared only after the reader has been consumed and closed inside
                // Load.
                DataAccessService.ClearParameters();
            }

        }

        /// <summary>
        /// Loads the <see cref="ScheduleRelationship"/> instance from the database.
        /// </summary>
        /// <param name="scheduleRelationship">The <see cref="ScheduleRelationship"/> instance to fill.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery"/> to filter the data.</param>
        /// <returns>Returns the loaded <see cref="ScheduleRelationship"/>.</returns>
        protected ScheduleRelationship Load(ScheduleRelationshipBase scheduleRelationship, EntityQuery entityQuery)
        {
            return Load(scheduleRelationship, entityQuery, true);
        }

        /// <summary>
        /// Loads the <see cref="ScheduleRelationship"/> instance from the database.
        /// </summary>
        /// <param name="scheduleRelationship">The <see cref="ScheduleRelationship"/> instance to fill.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery"/> to filter the data.</param>
        /// <param name="reTryOnSqlException">A flag that will allow retrying on the select statement when a dead lock or connection error is encountered.</param>
        /// <returns>Returns the loaded <see cref="ScheduleRelationship"/>.</returns>
        private ScheduleRelationship Load(ScheduleRelationshipBase scheduleRelationship, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateEntity(scheduleRelationship, "scheduleRelationship");

            IDataReader dataReader = null;

            try
            {
                // This overload of GetReader always uses a 30-second timeout.
                dataReader = GetReader(scheduleRelationship.LoadSpan, entityQuery);

                // A missing row is an error here, whereas the load-span overload returns null.
                if ((dataReader != null) && dataReader.Read())
                {
                    // Only the first row is used; any further matching rows are ignored.
                    return LoadFromReader((ScheduleRelationship)scheduleRelationship, dataReader);
                }
                else
                {
                    EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                    exception.AdditionalInformation.Add("Identifier", scheduleRelationship.Identifier.ToString());
                    throw exception;
                }
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
                    // Parameters are not cleared before this retry, so the @identifier bound by
                    // the caller is still in place for the second select. The finally block also
                    // runs after the retry returns.
                    if (dataReader != null)
                    {
                        dataReader.Close();
                    }
                    return Load(scheduleRelationship, entityQuery, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                }
            }
        }

        /// <summary>
        /// Loads the <see cref="ScheduleRelationship"/> instance from the database into a new instance.
        /// </summary>
        /// <param name="loadSpan">Specifies what data to load.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery"/> to filter the data.</param>
        /// <returns>Returns a <see cref="ScheduleRelationship"/> instance for the provided identifier.</returns>
        protected ScheduleRelationship Load(ScheduleRelationshipLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return Load(loadSpan, entityQuery, true);
        }

        /// <summary>
        /// Loads the <see cref="ScheduleRelationship"/> instance from the database into a new instance.
        /// </summary>
        /// <param name="loadSpan">Specifies what data to load.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery"/> to filter the data.</param>
        /// <param name="reTryOnSqlException">A flag that will allow retrying on the select statement when a dead lock or connection error is encountered.</param>
        /// <returns>Returns a <see cref="ScheduleRelationship"/> instance for the provided identifier.</returns>
        private ScheduleRelationship Load(ScheduleRelationshipLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader dataReader = null;

            try
            {
                dataReader = GetReader(loadSpan, entityQuery);

                if ((dataReader != null) && dataReader.Read())
                {
                    // A new entity is built from the ID column of the first row and shares the
                    // caller's loadSpan.
                    return LoadFromReader(new ScheduleRelationship(DataAccessHelper.GetValueFromReader(dataReader, "ID", 0), loadSpan), dataReader);
                }

                // No matching row gives null here, not an exception.
                return null;
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
                    if (dataReader != null)
                    {
                        dataReader.Close();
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
                if (dataReader != null)
                {
                    dataReader.Close();
                }
            }
        }
        #endregion Load Methods

        #region LoadCollection Methods

        /// <summary>
        /// Processes a list of objects into a <see cref="ScheduleRelationshipCollection"/>.
        /// </summary>
        /// <param name="loadSpan">Specifies what data to load.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery"/> to filter the data.</param>
        /// <returns>Returns a <see cref="ScheduleRelationshipCollection"/> for the provided <see cref="EntityQuery"/>.</returns>
        protected virtual ScheduleRelationshipCollection LoadCollection(ScheduleRelationshipLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // A null query falls back to a 30-second command timeout.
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
        /// Processes a list of objects into a <see cref="ScheduleRelationshipCollection"/>.
        /// </summary>
        /// <param name="loadSpan">Specifies what data to load.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery"/> to filter the data.</param>
        /// <param name="commandTimeout">The number of seconds to set for the command timeout.</param>
        /// <returns>Returns a <see cref="ScheduleRelationshipCollection"/> for the provided <see cref="EntityQuery"/>.</returns>
        protected virtual ScheduleRelationshipCollection LoadCollection(ScheduleRelationshipLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Processes a list of objects into a <see cref="ScheduleRelationshipCollection"/>.
        /// </summary>
        /// <param name="loadSpan">Specifies what data to load.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery"/> to filter the data.</param>
        /// <param name="commandTimeout">The number of seconds to set for the command timeout.</param>
        /// <param name="reTryOnSqlException">A flag that will allow retrying on the select statement when a dead lock or connection error is encountered.</param>
        /// <returns>Returns a <see cref="ScheduleRelationshipCollection"/> for the provided <see cref="EntityQuery"/>.</returns>
        private ScheduleRelationshipCollection LoadCollection(ScheduleRelationshipLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader dataReader = null;
            ScheduleRelationshipCollection returnCollection = new ScheduleRelationshipCollection();

            try
            {
                dataReader = GetReader(loadSpan, entityQuery, commandTimeout);

                // With no rows, an empty collection is returned, never null.
                if ((dataReader != null) && dataReader.Read())
                {
                    // IsLoading is true only while the rows are being added.
                    returnCollection.IsLoading = true;

                    ScheduleRelationship scheduleRelationship = null;
                    do
                    {
                        // Every entity in the collection shares the same loadSpan instance.
                        scheduleRelationship = new ScheduleRelationship(DataAccessHelper.GetValueFromReader(dataReader, "ID", 0), loadSpan);
                        returnCollection.Add(LoadFromReader(scheduleRelationship, dataReader));
                    } while (dataReader.Read());

                    returnCollection.IsLoading = false;
                }

                return returnCollection;
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
                    if (dataReader != null)
                    {
                        dataReader.Close();
                    }
                    // Retries once with the same timeout; the retry passes false, so a second 1205
                    // is rethrown.
                    return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                }
            }
        }

        /// <summary>
        /// Retrieves the count for a collection of <see cref="ScheduleRelationship"/> instances.
        /// </summary>
        /// <param name="entityQuery">The <see cref="EntityQuery"/> to filter the data.</param>
        /// <returns>The count.</returns>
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
        /// Retrieves the count for a collection of <see cref="ScheduleRelationship"/> instances.
        /// </summary>
        /// <param name="entityQuery">The <see cref="EntityQuery"/> to filter the data.</param>
        /// <param name="commandTimeout">The number of seconds to set for the command timeout.</param>
        /// <returns>The count.</returns>
        internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
        {
            return GetCollectionCount(entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Retrieves the count for a collection of <see cref="ScheduleRelationship"/> instances.
        /// </summary>
        /// <param name="entityQuery">The <see cref="EntityQuery"/> to filter the data.</param>
        /// <param name="commandTimeout">The number of seconds to set for the command timeout.</param>
        /// <param name="reTryOnSqlException">A flag that will allow retrying on the select statement when a dead lock or connection error is encountered.</param>
        /// <returns>The count.</returns>
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            StringBuilder selectStatement = new StringBuilder();

            // Only joins and the WHERE clause are applied. Sorting and paging are ignored, so the
            // count covers every matching row and not just one page.
            selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "SCHEDULE_RELATIONSHIPS", "ID");

            if (entityQuery != null)
            {

                // Joins are added before the WHERE clause because the clause may refer to the
                // aliases the joins introduce.
                selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
                selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            try
            {
                return (int) DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
                    // Nothing needs cleaning up here, so the same statement simply runs again.
                    return GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
        }
        #endregion LoadCollection Methods

        #region Data Reader Methods

        /// <summary>
        /// Returns a <see cref="IDataReader"/> for the specified <see cref="EntityQuery"/> instance.
        /// </summary>
        /// <param name="loadSpan">The load span to use.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery"/> instance to be used to get the reader.</param>
        /// <returns>An instance of <see cref="IDataReader"/>.</returns>
        protected IDataReader GetReader(ScheduleRelationshipLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Returns a <see cref="IDataReader"/> for the specified <see cref="EntityQuery"/> instance.
        /// </summary>
        /// <param name="loadSpan">The load span to use.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery"/> instance to be used to get the reader.</param>
        /// <param name="commandTimeout">The number of seconds to set for the command timeout.</param>
        /// <returns>An instance of <see cref="IDataReader"/>.</returns>
        protected IDataReader GetReader(ScheduleRelationshipLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader dataReader = null;
            string selectStatment = GetSelectStatement(loadSpan, entityQuery);

            // The reader is returned open; the caller is responsible for closing it.
            DataAccessService.Execute(CommandType.Text, selectStatment, out dataReader, commandTimeout);

            return dataReader;
        }

        /// <summary>
        /// Populates a <see cref="ScheduleRelationship"/> instance with values from an <see cref="IDataReader"/>.
        /// </summary>
        /// <param name="scheduleRelationship">An instance of <see cref="ScheduleRelationship"/> to populate.</param>
        /// <param name="reader"><see cref="IDataReader"/> used to populate the instance.</param>
        protected ScheduleRelationship LoadFromReader(ScheduleRelationship scheduleRelationship, IDataReader reader)
        {
            ValidateEntity(scheduleRelationship, "scheduleRelationship");

            // When LoadProperties is off, only the identifier set at construction is kept.
            if (scheduleRelationship.LoadSpan.LoadProperties)
            {
                scheduleRelationship.SetLoadingStatus(true);
                Int32 currentIdentifier = 0;

                // Dirty references are not overwritten, so unsaved edits survive a reload. The
                // same condition in GetColumnsToSelect decides whether ID_PARENT is selected, so
                // the two must match or the column will be missing from the reader.
                if (scheduleRelationship.LoadSpan.Parent.Load && scheduleRelationship.LoadSpan.Parent.State != LoadSpanState.Dirty)
                {
                    currentIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_PARENT", 0);

                    // An ID of 0 or less means there is no parent, and an empty Incident is put in
                    // its place.
                    if (currentIdentifier > 0)
                    {
                        // The existing Parent object is kept when its ID is unchanged, so data
                        // already loaded on it is preserved.
                        if (currentIdentifier != scheduleRelationship.Parent.Identifier)
                        {
                            scheduleRelationship.Parent = new Incident(currentIdentifier);
                        }
                    }
                    else
                    {
                        scheduleRelationship.Parent = new Incident();
                    }
                }

                // Mirrors the Parent branch and must stay in step with the ID_CHILD condition in
                // GetColumnsToSelect.
                if (scheduleRelationship.LoadSpan.Child.Load && scheduleRelationship.LoadSpan.Child.State != LoadSpanState.Dirty)
                {
                    currentIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_CHILD", 0);

                    if (currentIdentifier > 0)
                    {
                        if (currentIdentifier != scheduleRelationship.Child.Identifier)
                        {
                            scheduleRelationship.Child = new Incident(currentIdentifier);
                        }
                    }
                    else
                    {
                        scheduleRelationship.Child = new Incident();
                    }
                }

                scheduleRelationship.SetLoadingStatus(false);
            }

            return scheduleRelationship;
        }
        #endregion Data Reader Methods

        #region GetSelectStatement Methods

        /// <summary>
        /// Returns a valid SQL Select statement based on the supplied parameters.
        /// </summary>
        /// <param name="loadSpan">The load span to use.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery"/> instance to be used to generate the WHERE clause.</param>
        /// <returns>A valid SQL Select statement.</returns>
        protected string GetSelectStatement(ScheduleRelationshipLoadSpan loadSpan, EntityQuery entityQuery)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder selectStatement = new StringBuilder("SELECT ");

            string columnsToSelect = GetColumnsToSelect(loadSpan);
            selectStatement.Append(columnsToSelect);

            // Paging wraps the query. The inner select adds ROW_NUMBER over the sort expression,
            // or over ID when there is none, and the outer select keeps a single window of rows.
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
                if (String.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    selectStatement.Append(String.Format("{0}.{1}", "SCHEDULE_RELATIONSHIPS", "ID"));
                }
                else
                {
                    selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
                }

                selectStatement.Append(") as RowNum");
            }

            selectStatement.AppendFormat(" FROM {0} ", "SCHEDULE_RELATIONSHIPS");

            if (entityQuery != null)
            {
                selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
                selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            // ORDER BY is added only when not paging. SQL Server rejects ORDER BY inside a derived
            // table without TOP, and paging orders through ROW_NUMBER instead.
            if (entityQuery != null && String.IsNullOrEmpty(entityQuery.SortExpression) is false && entityQuery.EnablePaging is false)
            {
                selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
            }

            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // StartRowIndex is zero-based and RowNum is one-based. Example: StartRowIndex 20
                // and MaximumRows 10 gives "RowNum BETWEEN 21 AND 30". The outer select reuses the
                // columns qualified with SCHEDULE_RELATIONSHIPS, which resolves because the
                // derived table is aliased with that same name.
                selectStatement.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));
                selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "SCHEDULE_RELATIONSHIPS", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            return selectStatement.ToString();
        }

        /// <summary>
        /// Returns a valid string of column names based on the supplied load span.
        /// </summary>
        /// <param name="loadSpan">The load span to use.</param>
        /// <returns>A valid string of column names.</returns>
        protected string GetColumnsToSelect(ScheduleRelationshipLoadSpan loadSpan)
        {
            StringBuilder selectStatement = new StringBuilder();

            // ID is always selected because every loader reads it to build or check the entity.
            selectStatement.AppendFormat("{0}.{1}", "SCHEDULE_RELATIONSHIPS", "ID");

            // These conditions must match those in LoadFromReader, which reads only the columns
            // selected here.
            if (loadSpan.Parent.Load && loadSpan.Parent.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", "SCHEDULE_RELATIONSHIPS", "ID_PARENT");
            }
            if (loadSpan.Child.Load && loadSpan.Child.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", "SCHEDULE_RELATIONSHIPS", "ID_CHILD");
            }

            return selectStatement.ToString();
        }
        #endregion GetSelectStatement Methods

        #region Nested Classes

        /// <summary>
        /// Maps entity property names to columns and join aliases for this table.
        /// </summary>
        internal class DataDefinitionsBase
        {
            #region Table Structure

            public const String Table = "SCHEDULE_RELATIONSHIPS";
            public const String Identifier = "ID";
            public const String ParentIdentifier = "ID_PARENT";
            public const String ChildIdentifier = "ID_CHILD";


            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
            public static readonly ColumnInfo ParentIdentifierColumn = new ColumnInfo("ID_PARENT", ParameterType.Int32);
            public static readonly ColumnInfo ChildIdentifierColumn = new ColumnInfo("ID_CHILD", ParameterType.Int32);
            #endregion

            #region Helper Methods

            #region ResolvePropertyName

            /// <summary>
            /// Example: "Identifier DESC" with no alias becomes "SCHEDULE_RELATIONSHIPS.ID DESC".
            /// "Parent.X" is passed to the incident definitions with the alias
            /// INCIDENTS__ID_PARENT, which must match the alias created in AddJoinsForPropertyName.
            /// </summary>
            public static String ResolvePropertyName(String valueContainingPropertyName, String tableAlias)
            {
                if (String.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                string fieldStart = tableAlias + ".";

                if (valueContainingPropertyName.StartsWith("Parent."))
                {
                    // Replace removes every occurrence of "Parent.", not only the leading one.
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Parent.", String.Empty);
                    return IncidentProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "INCIDENTS", ParentIdentifier));
                }
                else if (valueContainingPropertyName.StartsWith("Child."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Child.", String.Empty);
                    return IncidentProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "INCIDENTS", ChildIdentifier));
                }

                // Accepts "Identifier" on its own or followed by a space, such as a sort
                // direction; a name like "IdentifierX" falls through to the exception.
                if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    return valueContainingPropertyName.Replace("Identifier", fieldStart + Identifier);
                }

                // Not supported
                throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));

            }
            #endregion

            #region AddJoinsForPropertyName

            /// <summary>
            /// Adds at most one join per related-incident alias, then lets the incident definitions
            /// add any deeper joins relative to that alias.
            /// </summary>
            public static void AddJoinsForPropertyName(String valueContainingPropertyName, List<String> joins, bool innerJoin, string tableAlias)
            {
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                if (valueContainingPropertyName.StartsWith("Parent."))
                {
                    string joinTableAlias = String.Format("{0}__{1}", "INCIDENTS", ParentIdentifier);
                    // The join is skipped if any existing entry already mentions the alias, so
                    // repeated Parent.* references join only once.
                    if (joins.TrueForAll(value => value.Contains(joinTableAlias) is false))
                    {
                        // Example: " LEFT OUTER JOIN INCIDENTS AS INCIDENTS__ID_PARENT ON
                        // SCHEDULE_RELATIONSHIPS.ID_PARENT = INCIDENTS__ID_PARENT.ID".
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin ? "INNER" : "LEFT OUTER"), "INCIDENTS", joinTableAlias, tableAlias, ParentIdentifier, Identifier));
                    }
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Parent.", String.Empty);
                    IncidentProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }

                if (valueContainingPropertyName.StartsWith("Child."))
                {
                    string joinTableAlias = String.Format("{0}__{1}", "INCIDENTS", ChildIdentifier);
                    // Same duplicate rule as for Parent, using the INCIDENTS__ID_CHILD alias.
                    if (joins.TrueForAll(value => value.Contains(joinTableAlias) is false))
                    {
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin ? "INNER" : "LEFT OUTER"), "INCIDENTS", joinTableAlias, tableAlias, ChildIdentifier, Identifier));
                    }
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Child.", String.Empty);
                    IncidentProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
            }
            #endregion
            #endregion
        }
        #endregion
    }
}

#region Using Statements
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
#endregion

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// Abstract base class for <see cref="CompanyAuditHistoryProvider"/>.
    /// </summary>
    internal abstract class CompanyAuditHistoryProviderBase : ProviderBase
    {
        #region Data Access Methods
        #region Get

        /// <summary>
        /// Gets an instance of an CompanyAuditHistory based on the supplied Identifier.
        /// </summary>
        /// <param name="identifier">The Identifier of the CompanyAuditHistory.</param>
        /// <param name="loadSpan">An instance of an CompanyAuditHistoryLoadSpan used to determine how to load the CompanyAuditHistory.</param>
        /// <returns>An instance of an CompanyAuditHistory.</returns>
        internal virtual CompanyAuditHistory Get(int identifier, CompanyAuditHistoryLoadSpan loadSpan)
        {
            // A missing row surfaces as EntryNotFoundException from Load, so this never returns
            // null.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            CompanyAuditHistory companyAuditHistory = new CompanyAuditHistory(identifier, loadSpan);
            return Load(companyAuditHistory);
        }

        /// <summary>
        /// The instance passed in is filled in place; the returned reference is that same object,
        /// so it is dropped.
        /// </summary>
        internal virtual void Fill(CompanyAuditHistoryBase companyAuditHistory)
        {
            Load(companyAuditHistory);
        }

        #endregion Get

        #region Insert

        /// <summary>
        /// This is the public entry point, with one retry on deadlock enabled. On success the
        /// entity receives the new identity.
        /// </summary>
        internal virtual void Insert(CompanyAuditHistory companyAuditHistory)
        {
            Insert(companyAuditHistory, true);
        }
        
        private void Insert(CompanyAuditHistory companyAuditHistory, bool reTryOnSqlException)
        {
            ValidateEntity(companyAuditHistory, "companyAuditHistory", false);
            ValidateLoadSpan(companyAuditHistory.LoadSpan, "companyAuditHistory.LoadSpan");		

            int identifier = 0;
            
            try
            {			
                // Build the Insert Statement.
                StringBuilder sqlString = new StringBuilder(@"INSERT INTO COMPANY_AUDIT_HISTORY");

                // Check if all the properties are null or not loaded.
                if (companyAuditHistory.LoadSpan.IsDirty)
                {
                    sqlString.Append(" (");
                    StringBuilder values = new StringBuilder(@" VALUES (");

                    if (companyAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
                    {
                        // DateTime.MinValue stands for no date and is written as NULL.
                        // LoadFromReader maps a NULL back to DateTime.MinValue.
                        if (companyAuditHistory.CreatedDate == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, companyAuditHistory.CreatedDate);
                        }

                        sqlString.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
                        values.Append("@CreatedDate,");
                    }
                    if (companyAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
                    {
                        if (companyAuditHistory.Entry == null)
                        {
                            DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, companyAuditHistory.Entry);
                        }

                        sqlString.AppendFormat("[{0}],", DataDefinitionsBase.Entry);
                        values.Append("@Entry,");
                    }
                    if (companyAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
                    {
                        // An owner that is not yet saved has no database identifier, so it is
                        // stored as NULL, the same as a missing owner.
                        if (companyAuditHistory.Owner == null || companyAuditHistory.Owner.IsNew)
                        {
                            DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, companyAuditHistory.Owner.Identifier);
                        }

                        sqlString.AppendFormat("[{0}],", DataDefinitionsBase.OwnerIdentifier);
                        values.Append("@OwnerIdentifier,");
                    }
                    if (companyAuditHistory.LoadSpan.Company.State == LoadSpanState.Dirty)
                    {
                        // The same rule applies as for the owner: a missing or unsaved company is
                        // stored as NULL.
                        if (companyAuditHistory.Company == null || companyAuditHistory.Company.IsNew)
                        {
                            DataAccessService.AddParameter("@CompanyIdentifier", DataDefinitionsBase.CompanyIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@CompanyIdentifier", DataDefinitionsBase.CompanyIdentifierColumn, companyAuditHistory.Company.Identifier);
                        }

                        sqlString.AppendFormat("[{0}],", DataDefinitionsBase.CompanyIdentifier);
                        values.Append("@CompanyIdentifier,");
                    }

                    // Every appended column and value ends with a comma, and the last one is
                    // dropped from each list before the parentheses are closed. For example, with
                    // only Entry dirty the statement becomes INSERT INTO COMPANY_AUDIT_HISTORY
                    // ([ENTRY]) VALUES (@Entry), followed by the identity assignment.
                    sqlString.Remove(sqlString.Length - 1, 1);
                    values.Remove(values.Length - 1, 1);
                    values.Append(@")");

                    sqlString.Append(@")");
                    sqlString.Append(values.ToString());
                }
                else
                {
                    // When nothing is dirty, the row is inserted with the column defaults only.
                    sqlString.Append(@" DEFAULT VALUES");
                }


                // SCOPE_IDENTITY returns the identity value created by this INSERT in the current
                // scope, so identities generated by triggers in other tables do not change it. The
                // value comes back through the output parameter.
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int, 4);
                sqlString.Append(" SET @identifier = SCOPE_IDENTITY()");
                DataAccessService.Execute(CommandType.Text, sqlString.ToString());
                DataAccessService.GetParameterValue("@identifier", out identifier);
            }
            catch (SqlException ex)
            {
                // Handle deadlock errors.
                if (reTryOnSqlException == true && ex.Number == 1205)
                {
                    // Only error 1205, the SQL Server deadlock victim error, is retried. Any other
                    // SqlException propagates unchanged.
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
                    DataAccessService.ClearParameters();

                    // The retry runs with retry disabled, so a second deadlock is rethrown instead
                    // of retried again. Parameters are cleared first because the retry adds the
                    // same parameter names anew.
                    Insert(companyAuditHistory, false);
                    // The retry has already set the identifier. Returning here skips the
                    // SetIdentifier call below, where this frame's local identifier is still 0.
                    return;
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // This runs on every exit, including after a retry, so no parameter from this call
                // is left on DataAccessService for the next command.
                DataAccessService.ClearParameters();
            }

            companyAuditHistory.SetIdentifier(identifier);
        }
        #endregion Insert

        #region Update

        internal virtual void Update(CompanyAuditHistory companyAuditHistory)
        {
            Update(companyAuditHistory, true);
        }
        
        private void Update(CompanyAuditHistory companyAuditHistory, bool reTryOnSqlException)
        {
            ValidateEntity(companyAuditHistory, "companyAuditHistory");
            ValidateLoadSpan(companyAuditHistory.LoadSpan, "companyAuditHistory.LoadSpan");

            // Bail if we don't need to update.
            if (!((CompanyAuditHistoryLoadSpanBase)companyAuditHistory.LoadSpan).IsBaseDirty)
                return;

            // Build the Update Statement.
            StringBuilder sqlString = new StringBuilder(@"UPDATE COMPANY_AUDIT_HISTORY SET ");

            // Only dirty properties are assigned, so all other columns keep their stored values.
            try
            {
                if (companyAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
                {
                    // As in Insert, DateTime.MinValue is written as NULL.
                    if (companyAuditHistory.CreatedDate == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, companyAuditHistory.CreatedDate);
                    }

                    // The literal column names here match the DataDefinitionsBase constants, so a
                    // renamed column has to be changed in both places.
                    sqlString.AppendFormat("[{0}]{1}", "DT_CREATED", " = @CreatedDate,");
                }
                if (companyAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, companyAuditHistory.Entry);
                    sqlString.AppendFormat("[{0}]{1}", "ENTRY", " = @Entry,");
                }
                if (companyAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
                {
                    // An unsaved owner is written as NULL because it has no identifier yet.
                    if (companyAuditHistory.Owner.IsNew)
                    {
                        DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, companyAuditHistory.Owner.Identifier);
                    }

                    sqlString.AppendFormat("[{0}]{1}", "ID_OWNER", " = @OwnerIdentifier,");
                }
                if (companyAuditHistory.LoadSpan.Company.State == LoadSpanState.Dirty)
                {
                    if (companyAuditHistory.Company.IsNew)
                    {
                        DataAccessService.AddParameter("@CompanyIdentifier", DataDefinitionsBase.CompanyIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@CompanyIdentifier", DataDefinitionsBase.CompanyIdentifierColumn, companyAuditHistory.Company.Identifier);
                    }

                    sqlString.AppendFormat("[{0}]{1}", "ID_COMPANY", " = @CompanyIdentifier,");
                }

                // The trailing comma of the last assignment is removed before the WHERE clause.
                // For example, with CreatedDate and Entry dirty the statement is UPDATE
                // COMPANY_AUDIT_HISTORY SET [DT_CREATED] = @CreatedDate,[ENTRY] = @Entry WHERE ID
                // = @identifier.
                sqlString.Remove(sqlString.Length - 1, 1);
                sqlString.Append(@" WHERE ID = @identifier");

                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, companyAuditHistory.Identifier);
                DataAccessService.Execute(CommandType.Text, sqlString.ToString());
            }
            catch (SqlException ex)
            {
                // Handle deadlock errors.
                if (reTryOnSqlException == true && ex.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
                    DataAccessService.ClearParameters();

                    // The retry runs with retry disabled. Nothing follows the try block, so no
                    // return is needed here.
                    Update(companyAuditHistory, false);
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
        #endregion Update

        #region Load
        
        /// <summary>
        /// Loads an instance of an <see cref="CompanyAuditHistory"/> from a SQL reader.
        /// </summary>
        /// <param name="companyAuditHistory">An instance of an <see cref="CompanyAuditHistory"/>.</param>
        /// <returns>An instance of an <see cref="CompanyAuditHistory"/>.</returns>
        protected CompanyAuditHistory Load(CompanyAuditHistoryBase companyAuditHistory)
        {
            ValidateEntity(companyAuditHistory, "companyAuditHistory");

            EntityQuery entityQuery = new EntityQuery();
            // The condition is qualified with the table name, matching the qualified column names
            // in the select list.
            entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            try
            {
                // The @identifier parameter must be present when the reader executes. It is
                // cleared when this call ends, whether the load succeeds or throws.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, companyAuditHistory.Identifier);

                return Load(companyAuditHistory, entityQuery);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads an instance of an <see cref="CompanyAuditHistory"/> from a SQL reader.
        /// </summary>
        /// <param name="companyAuditHistory">An instance of an <see cref="CompanyAuditHistory"/>.</param>
        /// <param name="entityQuery">An instance of an <see cref="EntityQuery"/>.</param>
        /// <returns>An instance of an <see cref="CompanyAuditHistory"/>.</returns>
        protected CompanyAuditHistory Load(CompanyAuditHistoryBase companyAuditHistory, EntityQuery entityQuery)
        {
            return Load(companyAuditHistory, entityQuery, true);
        }

        private CompanyAuditHistory Load(CompanyAuditHistoryBase companyAuditHistory, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateEntity(companyAuditHistory, "companyAuditHistory");

            IDataReader reader = null;

            try
            { 
                reader = GetReader(companyAuditHistory.LoadSpan, entityQuery);

                if ((reader != null) && (reader.Read()))
                {
                    // The cast requires the supplied instance to actually be a
                    // CompanyAuditHistory. The same instance is filled and returned.
                    return LoadFromReader((CompanyAuditHistory)companyAuditHistory, reader);
                }
                else
                {
                    // This overload treats a missing row as an error and attaches the identifier
                    // to the exception. The load span overload returns null in that case instead.
                    EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                    exception.AdditionalInformation.Add("Identifier", companyAuditHistory.Identifier.ToString());
                    throw exception;
                }
            }
            catch (SqlException ex)
            {
                // Handle deadlock errors.
                if (reTryOnSqlException == true && ex.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

                    if (reader != null)
                    {
                        // The reader is closed before retrying because this frame's finally block
                        // only runs after the retry has returned. Without this, the first reader
                        // would stay open during the second attempt.
                        reader.Close();
                    }

                    return Load(companyAuditHistory, entityQuery, false);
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
        /// Loads an instance of an <see cref="CompanyAuditHistory"/> from a SQL reader.
        /// </summary>
        /// <param name="loadSpan">An instance of an <see cref="CompanyAuditHistoryLoadSpan"/>.</param>
        /// <param name="entityQuery">An instance of an <see cref="EntityQuery"/>.</param>
        /// <returns>An instance of an <see cref="CompanyAuditHistory"/>.</returns>
        protected CompanyAuditHistory Load(CompanyAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return Load(loadSpan, entityQuery, true);
        }

        /// <summary>
        /// The entity is built from the first row only, and any further rows are ignored.
        /// </summary>
        private CompanyAuditHistory Load(CompanyAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            try
            {
                reader = GetReader(loadSpan, entityQuery);

                if ((reader != null) && (reader.Read()))
                {
                    // The entity takes its identifier from the ID column, defaulting to 0 when
                    // that column is NULL.
                    CompanyAuditHistory companyAuditHistory = new CompanyAuditHistory(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
                    return LoadFromReader(companyAuditHistory, reader);
                }
                else
                {
                    // An empty result gives null rather than an exception.
                    return null;
                }
            }
            catch (SqlException ex)
            {
                // Handle deadlock errors.
                if (reTryOnSqlException == true && ex.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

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
        #endregion Load

        #region LoadCollection

        /// <summary>
        /// Loads a collection of 
        /// <see cref="CompanyAuditHistory"/> instances.
        /// </summary>
        /// <param name="loadSpan">An instance of an <see cref="CompanyAuditHistoryLoadSpan"/> used to determine how to load the <see cref="CompanyAuditHistory"/> instances within the collection.</param>
        /// <param name="entityQuery">An instance of an <see cref="EntityQuery"/>.</param>
        /// <returns>An instance of a ChildCollection.</returns>
        protected virtual CompanyAuditHistoryCollection LoadCollection(CompanyAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // A null query falls back to a 30-second timeout; otherwise the query's own SqlTimeout
            // is used.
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
        /// Loads a collection of <see cref="CompanyAuditHistory"/> instances.
        /// </summary>
        /// <param name="loadSpan">An instance of an <see cref="CompanyAuditHistoryLoadSpan"/> used to determine how to load the <see cref="CompanyAuditHistory"/> instances within the collection.</param>
        /// <param name="entityQuery">An instance of an <see cref="EntityQuery"/>.</param>
        /// <param name="commandTimeout">The CommandTimeout to use when executing the reader.</param>
        /// <returns>An instance of a <see cref="CompanyAuditHistoryCollection"/>.</returns>
        protected virtual CompanyAuditHistoryCollection LoadCollection(CompanyAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Loads a collection of 
        /// <see cref="CompanyAuditHistory"/> instances.
        /// </summary>
        /// <param name="loadSpan">An instance of an <see cref="CompanyAuditHistoryLoadSpan"/> used to determine how to load the <see cref="CompanyAuditHistory"/> instances within the collection.</param>
        /// <param name="entityQuery">An instance of an <see cref="EntityQuery"/>.</param>
        /// <param name="commandTimeout">The CommandTimeout to use when executing the reader.</param>
        /// <returns>An instance of a <see cref="CompanyAuditHistoryCollection"/>.</returns>        
        private CompanyAuditHistoryCollection LoadCollection(CompanyAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            CompanyAuditHistoryCollection companyAuditHistorys = new CompanyAuditHistoryCollection();

            try
            {
                reader = GetReader(loadSpan, entityQuery, commandTimeout);

                if ((reader != null) && (reader.Read()))
                {
                    // IsLoading is set while rows are being added and cleared afterwards. An empty
                    // result skips this block and returns an empty collection, never null.
                    companyAuditHistorys.IsLoading = true;
                    CompanyAuditHistory companyAuditHistory = null;

                    do
                    {
                        // Each row is keyed by its ID column, which defaults to 0 when NULL, and
                        // is then filled from the same reader position.
                        companyAuditHistory = new CompanyAuditHistory(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, Convert.ToInt32(0)), loadSpan);
                        companyAuditHistorys.Add(LoadFromReader(companyAuditHistory, reader));
                    } while (reader.Read());

                    companyAuditHistorys.IsLoading = false;
                }

                return companyAuditHistorys;
            }
            catch (SqlException ex)
            {
                // Handle deadlock errors.
                if (reTryOnSqlException == true && ex.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // The reader from the failed attempt was closed above, so only the new
                    // attempt's reader stays open.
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
        #endregion LoadCollection

        #region GetCollectionCount

        /// <summary>
        /// Gets the count of a collection of <see cref="CompanyAuditHistory"/> instances.
        /// </summary>
        /// <param name="entityQuery">An instance of an <see cref="EntityQuery"/>.</param>
        /// <returns>An int.</returns>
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
        /// Gets the count of a collection of <see cref="CompanyAuditHistory"/> instances.
        /// </summary>
        /// <param name="entityQuery">An instance of an <see cref="EntityQuery"/>.</param>
        /// <param name="commandTimeout">The CommandTimeout to use when executing the reader.</param>
        /// <returns>An int.</returns>
        internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
        {
            return GetCollectionCount(entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Gets the count of a collection of <see cref="CompanyAuditHistory"/> instances.
        /// </summary>
        /// <param name="entityQuery">An instance of an <see cref="EntityQuery"/>.</param>
        /// <param name="commandTimeout">The CommandTimeout to use when executing the reader.</param>
        /// <returns>An int.</returns>        
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            StringBuilder sqlString = new StringBuilder();
            // Identifiers are counted with the same joins and filter as the select, but without
            // sort or paging, which gives the full row count across all pages.
            sqlString.AppendFormat(@"SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            if (entityQuery != null)
            {
                sqlString.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
                sqlString.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            try
            {
                // COUNT returns int in SQL Server, which matches the cast.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, sqlString.ToString(), commandTimeout);
            }
            catch (SqlException ex)
            {
                // Handle deadlock errors.
                if (reTryOnSqlException == true && ex.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

                    // There is no reader or parameter to release here, so the retry follows
                    // directly.
                    return GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
        }
        #endregion GetCollectionCount
        #endregion Data Access Methods
        
        #region Select
        /// <summary>
        /// Gets and instantiates an instance of <see cref="IDataReader"/> based the values of the supplied <see cref="CompanyAuditHistoryLoadSpan"/> and <see cref="EntityQuery"/>.
        /// </summary>
        /// <param name="loadSpan">An instance of <see cref="CompanyAuditHistoryLoadSpan"/> used to determine which columns to return.</param>
        /// <param name="entityQuery">An instance of <see cref="EntityQuery"/> used to determine the filtering criteria.</param>
        /// <returns>An instance of <see cref="IDataReader"/>.</returns>
        protected IDataReader GetReader(CompanyAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // This overload uses the 30-second default command timeout, whereas
            // LoadCollection passes its own timeout.
            return GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Gets and instantiates an instance of <see cref="IDataReader"/> based the values of the supplied <see cref="CompanyAuditHistoryLoadSpan"/> and <see cref="EntityQuery"/>.
        /// </summary>
        /// <param name="loadSpan">An instance of <see cref="CompanyAuditHistoryLoadSpan"/> used to determine which columns to return.</param>
        /// <param name="entityQuery">An instance of <see cref="EntityQuery"/> used to determine the filtering criteria.</param>
        /// <param name="commandTimeout">The CommandTimeout to use when executing the reader.</param>
        /// <returns>An instance of <see cref="IDataReader"/>.</returns>
        protected IDataReader GetReader(CompanyAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            // The returned reader is left open, and the caller closes it.
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            string selectStatement = GetSelectStatement(loadSpan, entityQuery);
            DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

            return reader;
        }

        /// <summary>
        /// Loads an instance of <see cref="CompanyAuditHistory" /> from a SQL reader.
        /// </summary>
        /// <param name="companyAuditHistory">An instance of the <see cref="CompanyAuditHistory" />.</param>
        /// <param name="reader">An instance of <see cref="IDataReader" />.</param>
        /// <returns>An instance of <see cref="CompanyAuditHistory" />.</returns>
        protected CompanyAuditHistory LoadFromReader(CompanyAuditHistory companyAuditHistory, IDataReader reader)
        {
            ValidateEntity(companyAuditHistory, "companyAuditHistory");
            
            // Check to make sure we need to load the properties.
            if (companyAuditHistory.LoadSpan.LoadProperties == false)
            {
                return companyAuditHistory;
            }

            // Set the loading flag.
            companyAuditHistory.SetLoadingStatus(true);

            // Dirty properties are skipped so that unsaved changes are not overwritten by stored
            // values. This test must stay identical to the one in GetColumnsToSelect, because a
            // column is only in the reader when that method selected it.
            if (companyAuditHistory.LoadSpan.CreatedDate.Load && companyAuditHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
            {
                companyAuditHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedDate, DateTime.MinValue);
            }
            if (companyAuditHistory.LoadSpan.Entry.Load && companyAuditHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
            {
                // A NULL ENTRY becomes string.Empty.
                companyAuditHistory.Entry = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Entry, string.Empty);
            }
            Int32 identifier = default(Int32);
            if (companyAuditHistory.LoadSpan.Owner.Load && companyAuditHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)
            {
                identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OwnerIdentifier, 0);

                // A NULL ID_OWNER is read as 0, so any value that is not positive means no owner
                // and gets an empty SupportRepresentative. An Owner that already has the same
                // identifier is kept, so its loaded data is not replaced.
                if (identifier > 0)
                {
                    if (identifier != companyAuditHistory.Owner.Identifier)
                    {
                        companyAuditHistory.Owner = new SupportRepresentative(identifier);
                    }
                }
                else
                {
                    companyAuditHistory.Owner = new SupportRepresentative();
                }
            }
            if (companyAuditHistory.LoadSpan.Company.Load && companyAuditHistory.LoadSpan.Company.State != LoadSpanState.Dirty)
            {
                // The same rules apply to Company. The identifier variable is reused from the
                // Owner block.
                identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CompanyIdentifier, 0);

                if (identifier > 0)
                {
                    if (identifier != companyAuditHistory.Company.Identifier)
                    {
                        companyAuditHistory.Company = new Company(identifier);
                    }
                }
                else
                {
                    companyAuditHistory.Company = new Company();
                }
            }

            companyAuditHistory.SetLoadingStatus(false);

            return companyAuditHistory;
        }

        /// <summary>
        /// Builds a select statement based on the supplied <see cref="CompanyAuditHistoryLoadSpan" />.
        /// </summary>
        /// <param name="loadSpan">An instance of <see cref="CompanyAuditHistoryLoadSpan" />.</param>
        /// <param name="entityQuery">An instance of <see cref="EntityQuery" />, used to further refine a collection of results.</param>
        /// <returns>An instance of <see cref="string" />.</returns>
        protected string GetSelectStatement(CompanyAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder sqlString = new StringBuilder("SELECT ");

            // The column list is kept so that the outer paging SELECT can repeat it.
            string columns = GetColumnsToSelect(loadSpan);
            sqlString.Append(columns);

            if (entityQuery != null && entityQuery.EnablePaging)
            {
                sqlString.Append(", ROW_NUMBER() OVER(ORDER BY ");

                // Without a sort expression the rows are numbered by identifier, so pages follow a
                // fixed order.
                if (string.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    sqlString.Append(string.Format(@"{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
                }
                else
                {
                    sqlString.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
                }

                sqlString.Append(") as RowNum");
            }

            sqlString.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

            // Joins are appended before the WHERE clause because filters on related properties
            // refer to the joined aliases.
            if (entityQuery != null)
            {
                sqlString.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
                sqlString.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            // ORDER BY is only added when not paging. When paging, the order is carried by
            // ROW_NUMBER, and SQL Server rejects ORDER BY inside a derived table that has no TOP.
            if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
            {
                sqlString.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
            }

            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // When paging, the statement built so far becomes a derived table. The outer
                // SELECT repeats the same table-qualified column list, and the derived table is
                // aliased with the table name so those qualified names still resolve there. RowNum
                // is left out of the result.
                sqlString.Insert(0, string.Format("SELECT {0} FROM (", columns));
                // RowNum starts at 1 and BETWEEN includes both ends, so the zero-based
                // StartRowIndex is shifted by one. StartRowIndex 20 with MaximumRows 10 gives
                // BETWEEN 21 AND 30, which is ten rows.
                sqlString.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", 
                    DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            return sqlString.ToString();
        }

        /// <summary>
        /// Builds a string of columns to add to the select statement based off the <paramref name="loadSpan"/>
        /// </summary>
        /// <param name="loadSpan">An instance of <see cref="CompanyAuditHistoryLoadSpan" />.</param>
        /// <returns>An instance of <see cref="string" />.</returns>
        protected string GetColumnsToSelect(CompanyAuditHistoryLoadSpan loadSpan)
        {
            // Build the Select Statement.
            StringBuilder sqlString = new StringBuilder();
            // The identifier is always selected, and first, so that Load and LoadCollection can
            // build the entity from it even when no other property is requested.
            sqlString.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // This is the same Load-and-not-Dirty test as in LoadFromReader. Changing one without
            // the other leaves a column missing from the reader, or selected and never read.
            if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
            {
                sqlString.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
            }
            if (loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty)
            {
                sqlString.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Entry);
            }
            if (loadSpan.Owner.Load && loadSpan.Owner.State != LoadSpanState.Dirty)
            {
                sqlString.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OwnerIdentifier);
            }
            if (loadSpan.Company.Load && loadSpan.Company.State != LoadSpanState.Dirty)
            {
                sqlString.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CompanyIdentifier);
            }

            return sqlString.ToString();
        }
        #endregion Select

        #region DataDefinition
        /// <summary>
        /// Provides definition information for the data access layer.
        /// </summary>
        internal class DataDefinitionsBase
        {
            #region Declarations
            /// <summary>
            /// Gets the name of the table.
            /// </summary>
            /// <value>A string containing the name of the table the entity data resides within.</value>
            public const string Table = "COMPANY_AUDIT_HISTORY";
            /// <summary>
            /// Gets the name of the Identifier property as it pertains to the data access layer.
            /// </summary>
            /// <value>A string containing the column name as represented within the data access layer (not as represented within the physical data store).</value>
            public const string Identifier = "ID";
            /// <summary>
            /// Gets an instance of <see cref="ColumnInfo" /> that represents the IDENTIFIER column.
            /// </summary>
            /// <value>An instance of <see cref="ColumnInfo" /> that represents the IDENTIFIER column.</value>
            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int);
            /// <summary>
            /// Gets the name of the CreatedDate property as it pertains to the data access layer.
            /// </summary>
            /// <value>A string containing the column name as represented within the data access layer (not as represented within the physical data store).</value>
            public const string CreatedDate = "DT_CREATED";
            /// <summary>
            /// Gets an instance of <see cref="ColumnInfo" /> that represents the DT_CREATED column.
            /// </summary>
            /// <value>An instance of <see cref="ColumnInfo" /> that represents the DT_CREATED column.</value>
            public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);
            /// <summary>
            /// Gets the name of the Entry property as it pertains to the data access layer.
            /// </summary>
            /// <value>A string containing the column name as represented within the data access layer (not as represented within the physical data store).</value>
            public const string Entry = "ENTRY";
            /// <summary>
            /// Gets an instance of <see cref="ColumnInfo" /> that represents the ENTRY column.
            /// </summary>
            /// <value>An instance of <see cref="ColumnInfo" /> that represents the ENTRY column.</value>
            public static readonly ColumnInfo EntryColumn = new ColumnInfo("ENTRY", ParameterType.NVarChar);
            /// <summary>
            /// Gets the name of the OwnerIdentifier property as it pertains to the data access layer.
            /// </summary>
            /// <value>A string containing the column name as represented within the data access layer (not as represented within the physical data store).</value>
            public const string OwnerIdentifier = "ID_OWNER";
            /// <summary>
            /// Gets an instance of <see cref="ColumnInfo" /> that represents the ID_OWNER column.
            /// </summary>
            /// <value>An instance of <see cref="ColumnInfo" /> that represents the ID_OWNER column.</value>
            public static readonly ColumnInfo OwnerIdentifierColumn = new ColumnInfo("ID_OWNER", ParameterType.Int);
            /// <summary>
            /// Gets the name of the CompanyIdentifier property as it pertains to the data access layer.
            /// </summary>
            /// <value>A string containing the column name as represented within the data access layer (not as represented within the physical data store).</value>
            public const string CompanyIdentifier = "ID_COMPANY";
            /// <summary>
            /// Gets an instance of <see cref="ColumnInfo" /> that represents the ID_COMPANY column.
            /// </summary>
            /// <value>An instance of <see cref="ColumnInfo" /> that represents the ID_COMPANY column.</value>
            public static readonly ColumnInfo CompanyIdentifierColumn = new ColumnInfo("ID_COMPANY", ParameterType.Int);
            #endregion Declarations

            #region Methods
            /// <summary>
            /// Resolves the supplied <paramref name="valueContainingPropertyName" />.
            /// </summary>
            /// <param name="valueContainingPropertyName">A value that contains a property name (such as a filter or a sort).</param>
            /// <param name="tableAlias">An alias for the table name.</param>
            /// <returns>A string of the resolved property.</returns>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                if (string.IsNullOrEmpty(tableAlias))
                {
                    // Without an alias, names are resolved against this table's own name.
                    tableAlias = Table;
                }

                string tableNameAndDelimiter = tableAlias + @".";

                if (valueContainingPropertyName.StartsWith("Owner."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
                    // Owner paths are resolved by the support representative definitions against
                    // the alias made of that table's name, two underscores and ID_OWNER.
                    // AddJoinsForPropertyName gives the join the same alias, so both places must
                    // keep the same format.
                    return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}",SupportRepresentativeProviderBase.DataDefinitionsBase.Table, OwnerIdentifier));
                }
                else if (valueContainingPropertyName.StartsWith("Company."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Company.", string.Empty);
                    // Company paths follow the same alias rule, using the company table name and
                    // ID_COMPANY.
                    return CompanyProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}",CompanyProviderBase.DataDefinitionsBase.Table, CompanyIdentifier));
                }
                else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    // Matching on Equals, or on the name followed by a space, lets a sort such as
                    // "Identifier DESC" resolve to "COMPANY_AUDIT_HISTORY.ID DESC". A longer name
                    // that merely starts with a property name is not matched.
                    return valueContainingPropertyName.Replace("Identifier", tableNameAndDelimiter + Identifier);
                }
                else if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
                {
                    return valueContainingPropertyName.Replace("CreatedDate", tableNameAndDelimiter + CreatedDate);
                }
                else if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
                {
                    return valueContainingPropertyName.Replace("Entry", tableNameAndDelimiter + Entry);
                }
                else
                {
                    // Owner or Company without a nested property ends here, as does any unknown
                    // name.
                    throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
                }
            }

            /// <summary>
            /// Adds joins for the supplied <paramref name="valueContainingPropertyName"/>.
            /// </summary>
            /// <param name="valueContainingPropertyName">A value that contains a property name (such as a filter or a sort).</param>
            /// <param name="joins">A collection of joins.</param>
            /// <param name="innerJoin">Flag for inner join, false for left outer join.</param>
            /// <param name="tableAlias">An alias for the table name.</param>
            public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
            {
                string joinTableAlias = null;

                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }
                
                // Names without an Owner. or Company. prefix add no join.
                if (valueContainingPropertyName.StartsWith("Owner."))
                {
                    joinTableAlias = String.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, OwnerIdentifier);

                    // A join is added only if no existing join mentions its alias, so a property
                    // used in both the filter and the sort joins the table once.
                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                    {
                        // For "Owner.X" with no alias, this adds a LEFT OUTER JOIN (or INNER JOIN)
                        // of the support representative table under the ID_OWNER alias, on
                        // COMPANY_AUDIT_HISTORY.ID_OWNER = alias.ID.
                        joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, OwnerIdentifier, Identifier));
                    }

                    valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
                    // The rest of the path is passed on with the new alias, so deeper paths can
                    // add their own joins off this one.
                    SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
                if (valueContainingPropertyName.StartsWith("Company."))
                {
                    joinTableAlias = String.Format("{0}__{1}", CompanyProviderBase.DataDefinitionsBase.Table, CompanyIdentifier);

                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                    {
                        joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", CompanyProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, CompanyIdentifier, Identifier));
                    }

                    valueContainingPropertyName = valueContainingPropertyName.Replace("Company.", string.Empty);
                    CompanyProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
            }
            #endregion Methods
        }
        #endregion DataDefinition
    }
}

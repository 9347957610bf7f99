using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.Data.Access;
using Fenvolia.LoggingManagement;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Provider Component class for the ProviderBase Component class.
	/// </summary>
	internal abstract class AlertCustomNotificationProviderBase : ProviderBase
	{
		#region Constructors
		/// <summary>
		/// The Constructor.
		/// </summary>
		protected AlertCustomNotificationProviderBase() : base()
		{
		}
		#endregion

		#region Get Methods
        /// <summary>
        /// Gets an instance of the Fenvolia.cSupport.Entities.AlertCustomNotification class.
        /// </summary>
        /// <param name="identifier">The value to search on.</param>
        /// <param name="loadSpan">The load span indicating what properties are to be loaded.</param>
        /// <returns>An instance of the Fenvolia.cSupport.Entities.AlertCustomNotification class.</returns>
        internal virtual AlertCustomNotification Get(int identifier, AlertCustomNotificationLoadSpan loadSpan)
        {
            // Builds an entity that carries only the key and load span, then fills it. Load throws
            // EntryNotFoundException when no row has this ID, so this method never returns null.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");
            AlertCustomNotification _alertCustomNotification = new AlertCustomNotification(identifier, loadSpan);
		    return Load(_alertCustomNotification);
		}
		#endregion

		#region Fill Methods
		/// <summary>
		/// Fills the passed alertCustomNotification with data from the provider datasource.
		/// </summary>
		/// <param name="alertCustomNotification">The alertCustomNotification to load.</param>
		internal virtual void Fill(AlertCustomNotificationBase alertCustomNotification)
		{
			// The reader path casts this object back to AlertCustomNotification. The object passed
			// must be that type or derived from it; otherwise the cast throws
			// InvalidCastException.
			Load(alertCustomNotification);
		}
		#endregion

		#region Insert Methods
        /// <summary>
        /// Inserts the passed AlertCustomNotification into persistence storage.
        /// </summary>
        /// <param name="alertCustomNotification">The alertCustomNotification to insert.</param>
        internal virtual void Insert(AlertCustomNotification alertCustomNotification)
        {
            // Public entry point, which allows exactly one retry after a deadlock.
            Insert(alertCustomNotification, true);
        }

        /// <summary>
        /// Inserts the passed AlertCustomNotification into persistence storage.
        /// </summary>
        /// <param name="alertCustomNotification">The alertCustomNotification to insert.</param>
        /// <param name="reTryOnSqlException">True if the operation should be retried on a SQL Exception and False if not.</param>
        private void Insert(AlertCustomNotification alertCustomNotification, bool reTryOnSqlException)
        {
            ValidateEntity(alertCustomNotification, "alertCustomNotification", false);
            ValidateLoadSpan(alertCustomNotification.LoadSpan, "alertCustomNotification.LoadSpan");
            // Receives the new key from the @identifier output parameter. The batch sets that
            // parameter with SCOPE_IDENTITY(), which returns only the identity created in the same
            // scope, so an identity created by another session or by a trigger is not picked up.
            int _identifier = 0;
		    // Wrap the contents of the this function with a try finally to makes sure we clear out the parameters.
		    try
		    {
                // Build our insert SQL string.
                StringBuilder _sql = new StringBuilder("INSERT INTO ALERT_CUSTOM_NOTIFICATIONS");
                // Only add the column values if we have something to set.
                if (alertCustomNotification.LoadSpan.IsDirty)
                {
                    // Columns and values are built as two parallel lists that must stay in the
                    // same order. Each dirty property appends to both lists, e.g. "
                    // ([SUBJECT],[GUID]" and " VALUES (@Subject,@Guid".
                    _sql.Append(" (");
                    StringBuilder _values = new StringBuilder(" VALUES (");
                    // Handle the normal properties that have been loaded.
                    if (alertCustomNotification.LoadSpan.Subject.State == LoadSpanState.Dirty)
                    {
                        // A null subject is sent as DBNull.Value, so the column receives SQL NULL.
                        if (alertCustomNotification.Subject == null)
                        {
                            DataAccessService.AddParameter("@Subject", DataDefinitionsBase.SubjectColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Subject", DataDefinitionsBase.SubjectColumn, alertCustomNotification.Subject);
                        }
                        _sql.AppendFormat("[{0}],", DataDefinitionsBase.Subject);
                        _values.Append("@Subject,");
                    }
                    if (alertCustomNotification.LoadSpan.Message.State == LoadSpanState.Dirty)
                    {
                        if (alertCustomNotification.Message == null)
                        {
                            DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, alertCustomNotification.Message);
                        }
                        _sql.AppendFormat("[{0}],", DataDefinitionsBase.Message);
                        _values.Append("@Message,");
                    }
                    if (alertCustomNotification.LoadSpan.Guid.State == LoadSpanState.Dirty)
                    {
                        // Guid.Empty is treated as having no value and is stored as NULL.
                        // LoadFromReader maps NULL back to Guid.Empty, so the value round-trips.
                        if (alertCustomNotification.Guid == Guid.Empty)
                        {
                            DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, alertCustomNotification.Guid);
                        }
                        _sql.AppendFormat("[{0}],", DataDefinitionsBase.Guid);
                        _values.Append("@Guid,");
                    }
                    if (alertCustomNotification.LoadSpan.DeliveryPriority.State == LoadSpanState.Dirty)
                    {
                        // The enum is stored as its integer value, and LoadFromReader casts it
                        // back to EmailPriority.
                        DataAccessService.AddParameter("@DeliveryPriority", DataDefinitionsBase.DeliveryPriorityColumn, (int)alertCustomNotification.DeliveryPriority);
                        _sql.AppendFormat("[{0}],", DataDefinitionsBase.DeliveryPriority);
                        _values.Append("@DeliveryPriority,");
                    }

                    // Remove the final commas from both the column list and insert values list.
                    _sql.Remove(_sql.Length - 1, 1);
                    // Each column appended above left a trailing comma. It is dropped before the
                    // list is closed, e.g. "@Subject,@Guid," becomes "@Subject,@Guid".
                    _values.Remove(_values.Length - 1, 1);

                    // Complete the insert statement.
                    _values.Append(")");
                    _sql.Append(")");
                    _sql.Append(_values.ToString()); // Append the values to the SQL string.
                }
                else
                {
                    // With no dirty property, every column takes its default, e.g. "INSERT INTO
                    // ALERT_CUSTOM_NOTIFICATIONS DEFAULT VALUES".
                    _sql.Append(" DEFAULT VALUES");
                }

                // Create our a output parameter for the identifier.
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
                // Append the statement to return the scope identity value.
                _sql.Append(" SET @identifier = SCOPE_IDENTITY()");

                // Execute the statement.
                DataAccessService.Execute(CommandType.Text, _sql.ToString());

                // Pull out the new idenity value.
                DataAccessService.GetParameterValue("@identifier", out _identifier);
            }
            catch (SqlException _sqlException)
            {
                // Only error 1205, where SQL Server chose this statement as a deadlock victim, is
                // retried, and only once, because the retry passes false. Any other SqlException,
                // or a second deadlock, is rethrown.
                if (reTryOnSqlException && _sqlException.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(_sqlException)), LogEntryLevel.Warning);
                    // Parameters from the failed attempt are cleared first, because the retry adds
                    // the same parameter names again.
                    DataAccessService.ClearParameters();
                    Insert(alertCustomNotification, false);
                    return;
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Clear the parameters, just in case so subsequent insert's or update's are not screwed up.
                DataAccessService.ClearParameters();
            }

            alertCustomNotification.SetIdentifier(_identifier);
        }
        #endregion

		#region Update Methods
        /// <summary>
        /// Updates the passed AlertCustomNotification in persistence storage.
        /// </summary>
        /// <param name = "alertCustomNotification">The AlertCustomNotification to update.</param>
        internal virtual void Update(AlertCustomNotification alertCustomNotification)
        {
            Update(alertCustomNotification, true);
        }

        /// <summary>
        /// Updates the passed AlertCustomNotification in persistence storage.
        /// </summary>
        /// <param name = "alertCustomNotification">The AlertCustomNotification to update.</param>
        /// <param name="reTryOnSqlException">True if the operation should be retried on a SQL Exception and False if not.</param>
        private void Update(AlertCustomNotification alertCustomNotification, bool reTryOnSqlException)
        {
            ValidateEntity(alertCustomNotification, "alertCustomNotification");
            ValidateLoadSpan(alertCustomNotification.LoadSpan, "alertCustomNotification.LoadSpan");
            // If this there is nothing loaded in the load span then there is nothing to do.
            if (((AlertCustomNotificationLoadSpanBase)alertCustomNotification.LoadSpan).IsBaseDirty == false)
            {
                // With no dirty column the SET list would be empty and the statement invalid, so
                // nothing is sent to the database.
                return;
            }
            // Create our UPDATE statement.
            StringBuilder _sql = new StringBuilder("UPDATE ALERT_CUSTOM_NOTIFICATIONS SET ");
            // Wrap the whole function in a try / finally to ensure the connection is closed
            // and any parameters that might have been defined in the query are cleaned out.
            try
            {
                // Iterate the standard properties and update what's required in the database.
                if (alertCustomNotification.LoadSpan.Subject.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Subject", DataDefinitionsBase.SubjectColumn, alertCustomNotification.Subject);
                    // Each assignment ends with a comma, and the last one is removed before WHERE
                    // is added, e.g. "SET [SUBJECT] = @Subject,[GUID] = @Guid," loses its final
                    // comma.
                    _sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Subject, " = @Subject,");
                }
                if (alertCustomNotification.LoadSpan.Message.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, alertCustomNotification.Message);
                    _sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Message, " = @Message,");
                }
                if (alertCustomNotification.LoadSpan.Guid.State == LoadSpanState.Dirty)
                {
                    // As on insert, Guid.Empty is written as NULL.
                    if (alertCustomNotification.Guid == Guid.Empty)
                    {
                        DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, alertCustomNotification.Guid);
                    }
                    _sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Guid, " = @Guid,");
                }
                if (alertCustomNotification.LoadSpan.DeliveryPriority.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@DeliveryPriority", DataDefinitionsBase.DeliveryPriorityColumn, (int)alertCustomNotification.DeliveryPriority);
                    _sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.DeliveryPriority, " = @DeliveryPriority,");
                }
                // Remove the final comma.
                _sql.Remove(_sql.Length - 1, 1);
                // Append the clause with the identifier value to locate the proper record to update.
                _sql.Append(" WHERE ID = @identifier");

                // Add the identifier criteria parameter.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, alertCustomNotification.Identifier);
                // Execute the statement.
                DataAccessService.Execute(CommandType.Text, _sql.ToString());
            }
            catch (SqlException _sqlException)
            {
                // Retried once, only for deadlock error 1205; the nested call passes false so it
                // cannot retry again.
                if (reTryOnSqlException && _sqlException.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(_sqlException)), LogEntryLevel.Warning);
                    // Cleared before the retry because the retry re-adds every parameter,
                    // including @identifier.
                    DataAccessService.ClearParameters();
                    Update(alertCustomNotification, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Clear the parameters, just in case so subsequent insert's or update's are not screwed up.
                DataAccessService.ClearParameters();
            }
        }
		#endregion

		#region Load Methods
		/// <summary>
		/// Loads the passed Fenvolia.cSupport.Entities.AlertCustomNotification based on its primary key.
		/// </summary>
		/// <remarks>
		/// This function is a protected function in case you decide to make one or more of the
		/// the LoadSpanParameters combinations public. In that case, you can call them with out
		/// hitting the public signature version of this method.
		/// </remarks>
		/// <param name="alertCustomNotification">The Fenvolia.cSupport.Entities.AlertCustomNotification object we wish to fill with data from persistence.</param>
		protected AlertCustomNotification Load(AlertCustomNotificationBase alertCustomNotification)
        {
            ValidateEntity(alertCustomNotification, "alertCustomNotification");
            // Create our default query.
            EntityQuery _entityQuery = new EntityQuery();
            // The condition refers to @identifier, e.g. "ALERT_CUSTOM_NOTIFICATIONS.ID =
            // @identifier". The parameter added below must therefore still be present when the
            // nested Load executes the reader.
            _entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
            // Wrap the whole function in a try / finally to ensure the connection is closed and any parameters that
            // might have been defined in the EntityQuery's CustomWhereCondition are cleaned out.
			try
			{
                // Add the alertCustomNotification objects identifier as the value for the where clause.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, alertCustomNotification.Identifier);
				// The finally runs only after the nested Load has returned, which includes any
				// retry, so the parameter survives both attempts.
				return Load(alertCustomNotification, _entityQuery);
			}
			finally
			{
				// Clear any Parameters defined by the EntityQuery above.
				DataAccessService.ClearParameters();
			}
		}

        /// <summary>
        /// Loads the passed Fenvolia.cSupport.Entities.AlertCustomNotification based on its primary key.
        /// </summary>
        /// <param name="alertCustomNotification">The Fenvolia.cSupport.Entities.AlertCustomNotification object we wish to fill with data from persistence.</param>
        /// <param name="entityQuery">The EntityQuery used to pull the record.</param>
        protected AlertCustomNotification Load(AlertCustomNotificationBase alertCustomNotification, EntityQuery entityQuery)
        {
			return Load(alertCustomNotification, entityQuery, true);
        }

        /// <summary>
        /// Loads the passed Fenvolia.cSupport.Entities.AlertCustomNotification based on its primary key.
        /// </summary>
        /// <param name="alertCustomNotification">The Fenvolia.cSupport.Entities.AlertCustomNotification object we wish to fill with data from persistence.</param>
        /// <param name="entityQuery">The EntityQuery used to pull the record.</param>
        /// <param name="reTryOnSqlException">True if the operation should be retried on a SQL Exception and False if not.</param>
        private AlertCustomNotification Load(AlertCustomNotificationBase alertCustomNotification, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateEntity(alertCustomNotification, "alertCustomNotification");
            // Wrap the whole function in a try / finally to ensure the connection is closed and any parameters in the EntityQuery are cleaned out.
            IDataReader _reader = null;
            try
            {
                // Get our reader.
                _reader = GetReader(alertCustomNotification.LoadSpan, entityQuery);
                // Read what we got back.
                if (_reader != null && _reader.Read())
                {
                    // Only the first row is used.
                    return LoadFromReader((AlertCustomNotification)alertCustomNotification, _reader);
                }
                // Reached when the query returns no row. EntryNotFoundException is not a
                // SqlException, so it is never retried.
                EntryNotFoundException _exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                _exception.AdditionalInformation.Add("Identifier", alertCustomNotification.Identifier.ToString());
                throw _exception;
            }
            catch (SqlException _sqlException)
            {
                if (reTryOnSqlException && _sqlException.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(_sqlException)), LogEntryLevel.Warning);
                    // The reader from the failed attempt is closed before the retry opens a new
                    // one. Parameters are not cleared here, because the retry needs the
                    // @identifier value the caller added.
                    if (_reader != null)
                    {
                        _reader.Close();
                    }
                    return Load(alertCustomNotification, entityQuery, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                if (_reader != null)
                {
                    _reader.Close();
                }
            }
        }

        /// <summary>
        /// Loads an instance of the Fenvolia.cSupport.Entities.AlertCustomNotification class.
        /// </summary>
        /// <param name="loadSpan">The load span indicating what properties are to be loaded.</param>
        /// <param name="entityQuery">The EntityQuery used to narrow down the data returned.</param>
        /// <returns>An instance of the Fenvolia.cSupport.Entities.AlertCustomNotification class.</returns>
        protected AlertCustomNotification Load(AlertCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return Load(loadSpan, entityQuery, true);
        }

        /// <summary>
        /// Loads an instance of the Fenvolia.cSupport.Entities.AlertCustomNotification class.
        /// </summary>
        /// <param name="loadSpan">The load span indicating what properties are to be loaded.</param>
        /// <param name="entityQuery">The EntityQuery used to narrow down the data returned.</param>
        /// <param name="reTryOnSqlException">True if the operation should be retried on a SQL Exception and False if not.</param>
        /// <returns>An instance of the Fenvolia.cSupport.Entities.AlertCustomNotification class.</returns>
        private AlertCustomNotification Load(AlertCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            // Wrap the whole function in a try / finally to ensure the connection is closed and any parameters in the EntityQuery are cleaned out.
            IDataReader _reader = null;
            try
            {
                // Get our reader.
                _reader = GetReader(loadSpan, entityQuery);
                // Read what we got back.
                if (_reader != null && _reader.Read())
                {
	                // ID is always the first selected column, so it can be read whatever
	                // properties the load span requests.
	                AlertCustomNotification _alertCustomNotification = new AlertCustomNotification(DataAccessHelper.GetValueFromReader(_reader, DataDefinitionsBase.Identifier, 0), loadSpan);
                    return LoadFromReader(_alertCustomNotification, _reader);
                }
                // Unlike the overload that takes an entity, no match returns null instead of
                // throwing.
                return null;
            }
            catch (SqlException _sqlException)
            {
                if (reTryOnSqlException && _sqlException.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(_sqlException)), LogEntryLevel.Warning);
                    // Parameters the caller defined for the query are left in place so that the
                    // retry can use them.
                    if (_reader != null)
                    {
                        _reader.Close();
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
                if (_reader != null)
                {
                    _reader.Close();
                }
            }
        }
		#endregion

		#region LoadCollection Methods

        /// <summary>
        /// Entry point for the collection providers. A null query loads every row with no join,
        /// filter or sort.
        /// </summary>
        protected virtual AlertCustomNotificationCollection LoadCollection(AlertCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
        {
			if (entityQuery != null)
			{
				// The query's own SqlTimeout applies. With no query, the command timeout is 30
				// seconds.
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return LoadCollection(loadSpan, entityQuery, 30);
			}
        }

        /// <summary>
        /// Loads an instance of the Fenvolia.cSupport.Entities.Collections.AlertCustomNotificationCollection class.
        /// </summary>
        /// <param name="loadSpan">The load span indicating what properties are to be loaded.</param>
        /// <param name="entityQuery">The EntityQuery used to narrow down the data returned.</param>
        /// <param name="commandTimeout">The amount of time in seconds to wait before timing out the SQL command.</param>
        /// <returns>An instance of the Fenvolia.cSupport.Entities.Collections.AlertCustomNotificationCollection class.</returns>
        protected virtual AlertCustomNotificationCollection LoadCollection(AlertCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

        /// <summary>
        /// Loads an instance of the Fenvolia.cSupport.Entities.Collections.AlertCustomNotificationCollection class.
        /// </summary>
        /// <param name="loadSpan">The load span indicating what properties are to be loaded.</param>
        /// <param name="entityQuery">The EntityQuery used to narrow down the data returned.</param>
        /// <param name="commandTimeout">The amount of time in seconds to wait before timing out the SQL command.</param>
        /// <param name="reTryOnSqlException">True if the operation should be retried on a SQL Exception and False if not.</param>
        /// <returns>An instance of the Fenvolia.cSupport.Entities.Collections.AlertCustomNotificationCollection class.</returns>
        private AlertCustomNotificationCollection LoadCollection(AlertCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
			ValidateLoadSpan(loadSpan, "loadSpan");
            // Wrap the whole function in a try / finally to ensure the connection is closed and any parameters in the EntityQuery are cleaned out.
            IDataReader _reader = null;
            // Created before the query runs, so an empty result set returns an empty collection,
            // never null.
            AlertCustomNotificationCollection _alertCustomNotificationCollection = new AlertCustomNotificationCollection();
            try
            {
                // Get our reader.
                _reader = GetReader(loadSpan, entityQuery, commandTimeout);
                // Read what we got back.
                if (_reader != null && _reader.Read())
                {
                    // IsLoading is true only while rows are being added.
                    _alertCustomNotificationCollection.IsLoading = true;
                    AlertCustomNotification _alertCustomNotification = null;
                    do
                    {
	                    _alertCustomNotification = new AlertCustomNotification(DataAccessHelper.GetValueFromReader(_reader, DataDefinitionsBase.Identifier, 0), loadSpan);
                        _alertCustomNotificationCollection.Add(LoadFromReader(_alertCustomNotification, _reader));
                    }
                    while (_reader.Read());
                    _alertCustomNotificationCollection.IsLoading = false;
                }
                // Return the collection, with whatever is in it, even if that's nothing.
                return _alertCustomNotificationCollection;
            }
            catch (SqlException _sqlException)
            {
                // Retried once, only for deadlock error 1205. The query's parameters are not
                // cleared, so they are still defined for the retry.
                if (reTryOnSqlException && _sqlException.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(_sqlException)), LogEntryLevel.Warning);
                    if (_reader != null)
                    {
                        _reader.Close();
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
				if (_reader != null)
				{
					_reader.Close();
				}
            }
        }

        /// <summary>
        /// Gets the count of Fenvolia.cSupport.Entities.Collections.AlertCustomNotificationCollection objects based on the passed EntityQuery.
        /// </summary>
        /// <param name="entityQuery">The EntityQuery used to narrow down the count.</param>
        /// <returns>The count of Fenvolia.cSupport.Entities.Collections.AlertCustomNotificationCollection objects based on the passed EntityQuery.</returns>
        internal int GetCollectionCount(EntityQuery entityQuery)
        {
			if (entityQuery != null)
			{
				// The query's SqlTimeout applies. With no query, the table is counted unfiltered
				// with a 30-second timeout.
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return GetCollectionCount(entityQuery, 30);
			}
        }

        /// <summary>
        /// Gets the count of Fenvolia.cSupport.Entities.Collections.AlertCustomNotificationCollection objects based on the passed EntityQuery.
        /// </summary>
        /// <param name="entityQuery">The EntityQuery used to narrow down the count.</param>
        /// <param name="commandTimeout">The amount of time in seconds to wait before timing out the SQL command.</param>
        /// <returns>The count of Fenvolia.cSupport.Entities.Collections.AlertCustomNotificationCollection objects based on the passed EntityQuery.</returns>
        internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
        {
			return GetCollectionCount(entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Gets the count of Fenvolia.cSupport.Entities.Collections.AlertCustomNotificationCollection objects based on the passed EntityQuery.
        /// </summary>
        /// <param name="entityQuery">The EntityQuery used to narrow down the count.</param>
        /// <param name="commandTimeout">The amount of time in seconds to wait before timing out the SQL command.</param>
        /// <param name="reTryOnSqlException">True if the operation should be retried on a SQL Exception and False if not.</param>
        /// <returns>The count of Fenvolia.cSupport.Entities.Collections.AlertCustomNotificationCollection objects based on the passed EntityQuery.</returns>
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            // Build our initial count statement.
            StringBuilder _sql = new StringBuilder();
            // Build the statement based on the load span
            _sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // Add the clause for the optional EntityQuery join, where and sort expression if one exists.
            if (entityQuery != null)
            {
                // Only the join and the WHERE clause are appended; a sort expression plays no part
                // in a count.
                _sql.Append(entityQuery.GetJoinStatement(null));
                _sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
            }

            // Execute our statement, including the parameters that might have been defined in the Sql.
            try
            {
                // In SQL Server, COUNT returns int, so the scalar is unboxed directly. It counts
                // rows after any join, not distinct notifications.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, _sql.ToString(), commandTimeout);
            }
            catch (SqlException _sqlException)
            {
                if (reTryOnSqlException && _sqlException.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(_sqlException)), LogEntryLevel.Warning);
                    // No ClearParameters here: parameters defined for the query's WHERE clause
                    // must survive for the retry.
                    return GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
        }
		#endregion

		#region Core Methods

        #region GetReader

        /// <summary>
        /// Gets an IDataReader with the results of a Select based on the passed load span and EntityQuery.
        /// </summary>
        /// <param name="loadSpan">The load span indicating which properties to load.</param>
        /// <param name="entityQuery">The EntityQuery to use.</param>
        /// <returns>An IDataReader.</returns>
        protected IDataReader GetReader(AlertCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Both single-record Load paths come through this overload, so they always use a
            // 30-second timeout regardless of the EntityQuery's SqlTimeout.
            return GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Gets an IDataReader with the results of a Select based on the passed load span and EntityQuery.
        /// </summary>
        /// <param name="loadSpan">The load span indicating which properties to load.</param>
        /// <param name="entityQuery">The EntityQuery to use.</param>
        /// <param name="commandTimeout">The amount of time in seconds to wait before timing out the SQL command.</param>
        /// <returns>An IDataReader.</returns>
        protected IDataReader GetReader(AlertCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            IDataReader _reader = null;
            string _sql = GetSelectStatement(loadSpan, entityQuery);
            // The reader is returned through the ref argument, and the caller is responsible for
            // closing it.
            DataAccessService.Execute(CommandType.Text, _sql, out _reader, commandTimeout);
		    return _reader;
        }
        #endregion

        #region LoadFromReader

        /// <summary>
        /// Fills the passed Fenvolia.cSupport.Entities.AlertCustomNotification with the contents of the passed reader.
        /// </summary>
        /// <param name="alertCustomNotification">The Fenvolia.cSupport.Entities.AlertCustomNotification object to fill.</param>
        /// <param name="reader">The reader with the data.</param>
        protected AlertCustomNotification LoadFromReader(AlertCustomNotification alertCustomNotification, IDataReader reader)
        {
            ValidateEntity(alertCustomNotification, "alertCustomNotification");
			if (alertCustomNotification.LoadSpan.LoadProperties == true)
			{
				alertCustomNotification.SetLoadingStatus(true);
                // Uses the same test as GetColumnsToSelect: only requested, non-dirty properties
                // are read, so pending edits survive a reload.
                if (alertCustomNotification.LoadSpan.Subject.Load == true && alertCustomNotification.LoadSpan.Subject.State != LoadSpanState.Dirty)
                {
                    // A NULL subject or message reads back as an empty string, so a null written
                    // by Insert comes back as "" rather than null.
                    alertCustomNotification.Subject = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Subject, String.Empty);
                }
                if (alertCustomNotification.LoadSpan.Message.Load == true && alertCustomNotification.LoadSpan.Message.State != LoadSpanState.Dirty)
                {
                    alertCustomNotification.Message = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Message, String.Empty);
                }
                if (alertCustomNotification.LoadSpan.Guid.Load == true && alertCustomNotification.LoadSpan.Guid.State != LoadSpanState.Dirty)
                {
                    // NULL reads back as Guid.Empty, the value that Insert and Update store as
                    // NULL.
                    alertCustomNotification.Guid = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Guid, Guid.Empty);
                }
                if (alertCustomNotification.LoadSpan.DeliveryPriority.Load == true && alertCustomNotification.LoadSpan.DeliveryPriority.State != LoadSpanState.Dirty)
                {
                    // The column is read as int and cast to EmailPriority; -1 is the default
                    // passed to GetValueFromReader.
                    alertCustomNotification.DeliveryPriority = (EmailPriority)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DeliveryPriority, -1);
                }
				alertCustomNotification.SetLoadingStatus(false);
			}
            return alertCustomNotification;
        }
        #endregion

		#region GetSelectStatement

        /// <summary>
        /// Returns a SQL Select for retrieving an Fenvolia.cSupport.Entities.AlertCustomNotification object based on the parameters in the passed load span and EntityQuery.
        /// </summary>
        /// <param name="loadSpan">The load span indicating which properties to load.</param>
        /// <param name="entityQuery">Used to narrow down the query.</param>
        /// <returns>A SQL Select for retrieving an Fenvolia.cSupport.Entities.AlertCustomNotification object.</returns>
        protected string GetSelectStatement(AlertCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            // Initialize our sql string builder.
            StringBuilder _sql = new StringBuilder("SELECT ");

            // Get the columns to select based on our load span.
            string _columnsToSelect = GetColumnsToSelect(loadSpan);

            // Add the columns requested.
            _sql.Append(_columnsToSelect);

            // Check to see if we are using paging.
            if (entityQuery != null && entityQuery.EnablePaging == true)
            {
                // With paging, the sort order goes into ROW_NUMBER instead of a trailing ORDER BY.
                // It falls back to the ID column, so row numbers are always assigned in a defined
                // order.
                _sql.Append(", ROW_NUMBER() OVER(ORDER BY ");

                if (String.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    _sql.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
                }
                else
                {
                    _sql.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
                }

                _sql.Append(") as RowNum");
            }

            _sql.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

            // Add the clause for the optional EntityQuery join, where and sort expression if one exists.
            if (entityQuery != null)
            {
				_sql.Append(entityQuery.GetJoinStatement(null));
                _sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
            }

            // We re-order the results in the other part of the statement if we're using paging.
            if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && entityQuery.EnablePaging == false)
            {
                // Only added when not paging, because SQL Server rejects an ORDER BY inside the
                // derived table that paging wraps around this statement.
                _sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
            }

            if (entityQuery != null && entityQuery.EnablePaging == true)
            {
                // Prepended only once the inner statement is complete. The outer SELECT reuses the
                // table-prefixed column list, which resolves because the derived table is aliased
                // with the table name below. RowNum itself is left out of the outer list.
                _sql.Insert(0, string.Format("SELECT {0} FROM (", _columnsToSelect));
                // StartRowIndex is zero-based while RowNum is one-based: StartRowIndex 20 with
                // MaximumRows 10 gives BETWEEN 21 AND 30.
                _sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            return _sql.ToString();
        }

        /// <summary>
		/// Returns a SQL Column Selection for retrieving an Fenvolia.cSupport.Entities.AlertCustomNotification object based on the parameters in the passed load span.
		/// </summary>
		/// <param name="loadSpan">The load span indicating which properties to load.</param>
		/// <returns>A SQL Column Selection for retrieving an Fenvolia.cSupport.Entities.AlertCustomNotification object.</returns>
		protected string GetColumnsToSelect(AlertCustomNotificationLoadSpan loadSpan)
		{
			StringBuilder _select = new StringBuilder();
            // ID is always selected first, because the load methods read it from every row to
            // build the entity.
            _select.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
            // These conditions must match LoadFromReader's, so every column it reads is in the
            // SELECT. Dirty properties are skipped because they hold unsaved values that must not
            // be overwritten.
            if (loadSpan.Subject.Load == true && loadSpan.Subject.State != LoadSpanState.Dirty)
            {
                _select.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Subject);
            }
            if (loadSpan.Message.Load == true && loadSpan.Message.State != LoadSpanState.Dirty)
            {
                _select.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Message);
            }
            if (loadSpan.Guid.Load == true && loadSpan.Guid.State != LoadSpanState.Dirty)
            {
                _select.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);
            }
            if (loadSpan.DeliveryPriority.Load == true && loadSpan.DeliveryPriority.State != LoadSpanState.Dirty)
            {
                _select.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DeliveryPriority);
            }
			return _select.ToString();
		}

		#endregion
		#endregion

		#region DataDefinitions
        /// <summary>
        /// Summary description for DataDefinitions.
        /// </summary>
        internal class DataDefinitionsBase
        {
            #region Table Definition
            /// <summary>
            /// The name of the ALERT_CUSTOM_NOTIFICATIONS database table.
            /// </summary>
            public const string Table = "ALERT_CUSTOM_NOTIFICATIONS";
            #endregion

            #region Column Definitions
            /// <summary>
            /// The ID database table column definition.
            /// </summary>
			public const string Identifier = "ID";
            /// <summary>
            /// The SUBJECT database table column definition.
            /// </summary>
			public const string Subject = "SUBJECT";
            /// <summary>
            /// The MESSAGE_TEXT database table column definition.
            /// </summary>
			public const string Message = "MESSAGE_TEXT";
            /// <summary>
            /// The GUID database table column definition.
            /// </summary>
			public const string Guid = "GUID";
            /// <summary>
            /// The DELIV_PRIORITY database table column definition.
            /// </summary>
			public const string DeliveryPriority = "DELIV_PRIORITY";
            #endregion

            #region ResolvePropertyName Method
            /// <summary>
            /// Returns the passed field name prefixed with the table name, taking into account the object passed in may already contain a table name. The join type is assumed to be an inner join.
            /// </summary>
            /// <remarks>
            /// In the off chance that the passed field does have a table prefix AND uses an alias, the first instance encountered will be replaced.
            /// e.g. "inner join table2.ID as TEST".
            /// </remarks>
            /// <param name="valueContainingPropertyName">The string containing the property name to be resolved.</param>
            /// <param name="tableAlias">An alias for the field if the table is being aliased.</param>
            /// <returns>The column required to access the field.</returns>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // A null or empty alias falls back to the table name. For example, "Identifier"
                // resolves to "ALERT_CUSTOM_NOTIFICATIONS.ID", and with alias "n" it resolves to
                // "n.ID".
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }
                string _tableAliasPrefix = tableAlias + ".";


                // A match is either the bare property name or the name followed by a space, so
                // sort text such as "Subject DESC" resolves to "ALERT_CUSTOM_NOTIFICATIONS.SUBJECT
                // DESC". The comparison is case-sensitive, and Replace swaps every occurrence of
                // the name, not just the first.
                if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    return valueContainingPropertyName.Replace("Identifier", _tableAliasPrefix + Identifier);
                }
                else if (valueContainingPropertyName.Equals("Subject") || valueContainingPropertyName.StartsWith("Subject "))
                {
                    return valueContainingPropertyName.Replace("Subject", _tableAliasPrefix + Subject);
                }
                else if (valueContainingPropertyName.Equals("Message") || valueContainingPropertyName.StartsWith("Message "))
                {
                    return valueContainingPropertyName.Replace("Message", _tableAliasPrefix + Message);
                }
                else if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
                {
                    return valueContainingPropertyName.Replace("Guid", _tableAliasPrefix + Guid);
                }
                else if (valueContainingPropertyName.Equals("DeliveryPriority") || valueContainingPropertyName.StartsWith("DeliveryPriority "))
                {
                    return valueContainingPropertyName.Replace("DeliveryPriority", _tableAliasPrefix + DeliveryPriority);
                }
                else
                {
                    // Any other text is rejected, including a known name in a different case or
                    // followed by a comma.
                    throw new System.NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
                }
            }
            #endregion

            /// <summary>
            /// The Constructor.
            /// </summary>
            public DataDefinitionsBase()
                : base()
            {
            }

            #region ColumnInfo
			/// <summary> 
			/// ColumnInfo for the ID column.
			/// </summary> 
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32); // Identifier Column
			/// <summary> 
			/// ColumnInfo for the SUBJECT column.
			/// </summary> 
			public static readonly ColumnInfo SubjectColumn = new ColumnInfo("SUBJECT", ParameterType.AnsiString, 255); // Subject Column
			/// <summary> 
			/// ColumnInfo for the MESSAGE_TEXT column.
			/// </summary> 
			public static readonly ColumnInfo MessageColumn = new ColumnInfo("MESSAGE_TEXT", ParameterType.String); // Message Column
			/// <summary> 
			/// ColumnInfo for the GUID column.
			/// </summary> 
			public static readonly ColumnInfo GuidColumn = new ColumnInfo("GUID", ParameterType.Guid, 16); // Guid Column
			/// <summary> 
			/// ColumnInfo for the DELIV_PRIORITY column.
			/// </summary> 
			public static readonly ColumnInfo DeliveryPriorityColumn = new ColumnInfo("DELIV_PRIORITY", ParameterType.Int32); // DeliveryPriority Column
            #endregion
            
        }
        #endregion
	}
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;


namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This class is used to access the data store and is the base class from which the class <see cref="ChangeApprovalHistoryProvider"/> is created.
	/// Entities of the type <see cref="ChangeApprovalHistory"/> are projections from data within the following table(s): CHANGE_APPROVAL_HISTORY
	/// </summary>
	internal abstract class ChangeApprovalHistoryProviderBase
		: ProviderBase
	{
		//*** Model methods ***
        internal virtual ChangeApprovalHistory Get(int identifier, ChangeApprovalHistoryLoadSpan loadSpan)
        {
            // Both arguments are validated before the entity is constructed with them.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");
			
			ChangeApprovalHistory changeApprovalHistory = new ChangeApprovalHistory(identifier, loadSpan);
            return Load(changeApprovalHistory);
        }
		
        /// <summary>
        /// The entity is filled in place and the return value is discarded. A missing row throws
        /// EntryNotFoundException.
        /// </summary>
        internal virtual void Fill(ChangeApprovalHistoryBase changeApprovalHistory)
        {
            // This goes through the identifier-based Load, which adds and then clears @identifier.
            Load(changeApprovalHistory);
        }

		internal virtual void Insert(ChangeApprovalHistory changeApprovalHistory)
        {
            Insert(changeApprovalHistory, true);
        }

        /// <summary>
        /// An internal method that calls into data access helper which inserts a persistent object into the data store
        /// </summary>
        /// <param name="changeApprovalHistory">The ChangeApprovalHistory instance</param>
        /// <param name="reTryOnSqlException">Indicates whether the statement should be reTried if a deadlock occurs.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="changeApprovalHistory"/> is a null reference</exception>
        /// <exception cref="System.ArgumentException"><paramref name="changeApprovalHistory"/> is not in a valid state to be consumed by this method</exception>
        private void Insert(ChangeApprovalHistory changeApprovalHistory, bool reTryOnSqlException)
        {
            ValidateEntity(changeApprovalHistory, "changeApprovalHistory", false);
            ValidateLoadSpan(changeApprovalHistory.LoadSpan, "changeApprovalHistory.LoadSpan");
			
			int returnValue = 0;
						
			try
			{				
				StringBuilder statement = new StringBuilder("INSERT INTO CHANGE_APPROVAL_HISTORY");
				
				// Is there anything to update?
				if (changeApprovalHistory.LoadSpan.IsDirty)
				{
					statement.Append(" (");
					StringBuilder parameterList = new StringBuilder(" VALUES (");
					// Format statement and associate input parameters 
                    if (changeApprovalHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
                    {
						// DateTime.MinValue stands for "no date" and is written as NULL.
						// LoadFromReader maps a NULL column back to DateTime.MinValue.
						if (changeApprovalHistory.CreatedDate == DateTime.MinValue)
						{
                            DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else
						{
                            DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, changeApprovalHistory.CreatedDate);
						}
						statement.AppendFormat("[{0}],", "DT_CREATED");
						parameterList.Append("@CreatedDate,");
                    }
                    if (changeApprovalHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
                    {
						if (changeApprovalHistory.Entry == null)
						{
                            DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
						}
						else
						{
                            DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, changeApprovalHistory.Entry);
						}
						statement.AppendFormat("[{0}],", "ENTRY");
						parameterList.Append("@Entry,");
                    }
					if (changeApprovalHistory.LoadSpan.ChangeNumber.State == LoadSpanState.Dirty)
                    {
						if (changeApprovalHistory.ChangeNumber == null)
						{
                            DataAccessService.AddParameter("@ChangeNumber", DataDefinitionsBase.ChangeNumberColumn, DBNull.Value);
						}
						else
						{
                            DataAccessService.AddParameter("@ChangeNumber", DataDefinitionsBase.ChangeNumberColumn, changeApprovalHistory.ChangeNumber);
						}
						statement.AppendFormat("[{0}],", "CHANGE_NUMBER");
						parameterList.Append("@ChangeNumber,");
                    }
                    if (changeApprovalHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
                    {
                        // An owner that is null or has IsNew set has no stored identifier to
                        // reference, so ID_OWNER is written as NULL.
                        if (changeApprovalHistory.Owner == null || changeApprovalHistory.Owner.IsNew)
                        {
                            DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, changeApprovalHistory.Owner.Identifier);
                        }
                        statement.AppendFormat("[{0}],", "ID_OWNER");
                        parameterList.Append("@OwnerIdentifier,");
                    }
					
					// Clean up trailing comma and complete statement by adding closing perenthesis
					statement.Remove(statement.Length - 1, 1);
					parameterList.Remove(parameterList.Length - 1, 1);
					parameterList.Append(")");
					statement.Append(")");

					statement.Append(parameterList.ToString());
				}
				else // Create a (nearly) empty row
				{
					// When no property is dirty, a row is still inserted so that an identifier can
					// be returned. All columns then take their table defaults.
					statement.Append(" DEFAULT VALUES");
				}

				// Specify an output parameter for the identifier, and append a statement for getting the new identifier to the statement
				DataAccessService.AddParameter("@identifier",
					ParameterDirection.Output,
					ParameterType.Integer32,
					4); 
                statement.Append(" SET @identifier = SCOPE_IDENTITY()");

				// Insert the row into the data store
				DataAccessService.Execute(CommandType.Text, statement.ToString());
				
				//Fetch the new identifier and assign it to this
				DataAccessService.GetParameterValue("@identifier", out returnValue);
			}
			catch (SqlException exception)
			{
				if (reTryOnSqlException && exception.Number == 1205)
				//is deadlock exception
				{
					LoggingManager.Publish(
					String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception))
					, LogEntryLevel.Warning);
					
					// The shared parameter set is emptied before the retry, so the nested call
					// starts without the parameters this attempt added.
					DataAccessService.ClearParameters();
					// The retry passes false, so a second deadlock is rethrown rather than retried
					// again. The return skips the SetIdentifier call below, because the nested
					// call has already assigned the identifier from its own output parameter.
					Insert(changeApprovalHistory, false);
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
			
			//Assign the identifier here and outside the try/finally block, in case we have to reTry the insert.
			changeApprovalHistory.SetIdentifier(returnValue);            
        }

		internal virtual void Update(ChangeApprovalHistory changeApprovalHistory)
        {
            Update(changeApprovalHistory, true);
        }

        /// <summary>
        /// An internal method that calls into data access helper which updates a persistent object in the data store
        /// </summary>
        /// <param name="changeApprovalHistory">The ChangeApprovalHistory instance</param>
        /// <param name="reTryOnSqlException">Indicates whether the statement should be reTried if a deadlock occurs.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="changeApprovalHistory"/> is a null reference</exception>
        /// <exception cref="System.ArgumentException"><paramref name="changeApprovalHistory"/> is not in a valid state to be consumed by this method</exception>
        private void Update(ChangeApprovalHistory changeApprovalHistory, bool reTryOnSqlException)
        {
            ValidateEntity(changeApprovalHistory, "changeApprovalHistory");
            ValidateLoadSpan(changeApprovalHistory.LoadSpan, "changeApprovalHistory.LoadSpan");

            // Check load span to avoid unnecessary database operations
            if (!changeApprovalHistory.LoadSpan.IsBaseDirty)
                return;

			StringBuilder statement = new StringBuilder("UPDATE CHANGE_APPROVAL_HISTORY SET ");

			try
			{
				// Format statement and associate input parameters 
                if (changeApprovalHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
                {
                    if (changeApprovalHistory.CreatedDate == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, changeApprovalHistory.CreatedDate);
                    }
					statement.AppendFormat("[{0}]{1}", "DT_CREATED", " = @CreatedDate,");
                }
                if (changeApprovalHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, changeApprovalHistory.Entry);
					statement.AppendFormat("[{0}]{1}", "ENTRY", " = @Entry,");
                }
                if (changeApprovalHistory.LoadSpan.ChangeNumber.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@ChangeNumber", DataDefinitionsBase.ChangeNumberColumn, changeApprovalHistory.ChangeNumber);
					statement.AppendFormat("[{0}]{1}", "CHANGE_NUMBER", " = @ChangeNumber,");
                }
                if (changeApprovalHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
                {
                    if (changeApprovalHistory.Owner == null || changeApprovalHistory.Owner.IsNew)
                    {
                        DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, changeApprovalHistory.Owner.Identifier);
                    }
                    statement.AppendFormat("[{0}]{1}", "ID_OWNER", " = @OwnerIdentifier,");
                }
				
				// Clean up trailing comma and complete statement by specifying update parameters
				statement.Remove(statement.Length - 1, 1);
				// @identifier is added after the SET list is complete. The WHERE clause limits the
				// update to this entity's row.
				statement.Append(" WHERE ID = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeApprovalHistory.Identifier);

				DataAccessService.Execute(CommandType.Text, statement.ToString());
			}
			catch (SqlException exception)
			{
				if (reTryOnSqlException && exception.Number == 1205) 
				//is deadlock exception
				{
					LoggingManager.Publish(
					String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception))
					, LogEntryLevel.Warning);
					
					DataAccessService.ClearParameters();
					// The nested call runs with retries disabled and clears its own parameters.
					// Control then falls through to the finally block, which clears them again.
					Update(changeApprovalHistory, false);
					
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
        /// An internal method that retrieves data from the data store and composes a <see cref="ChangeApprovalHistory"/> entity
        /// </summary>
        /// <param name="changeApprovalHistory">The ChangeApprovalHistoryBase instance</param>
        /// <returns>The loaded ChangeApprovalHistory instance</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="changeApprovalHistory"/> is a null reference</exception>
        /// <exception cref="System.ArgumentException"><paramref name="changeApprovalHistory"/> is not in a valid state to be consumed by this method</exception>
        /// <exception cref="EntryNotFoundException">No entry was found for the supplied Identifier.</exception>
        protected ChangeApprovalHistory Load(ChangeApprovalHistoryBase changeApprovalHistory)
        {
            ValidateEntity(changeApprovalHistory, "changeApprovalHistory");

			EntityQuery entityQuery = new EntityQuery();
			// The condition refers to @identifier. That parameter is added to the shared parameter
			// set below and stays there during the nested Load, including its deadlock retry,
			// because only this method clears it.
			entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", "CHANGE_APPROVAL_HISTORY", "ID");
			
            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeApprovalHistory.Identifier);

				return Load(changeApprovalHistory, entityQuery);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }            
        }
       
        /// <summary>
        /// An internal method that retrieves data from the data store and composes a <see cref="ChangeApprovalHistory"/> entity
        /// </summary>
        /// <param name="changeApprovalHistory">The ChangeApprovalHistoryBase instance</param>
        /// <returns>The loaded ChangeApprovalHistory instance</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="changeApprovalHistory"/> is a null reference</exception>
        /// <exception cref="System.ArgumentException"><paramref name="changeApprovalHistory"/> is not in a valid state to be consumed by this method</exception>
        protected ChangeApprovalHistory Load(ChangeApprovalHistoryBase changeApprovalHistory, EntityQuery entityQuery)
        {
			return Load(changeApprovalHistory, entityQuery, true);
        }
              
        /// <summary>
        /// An internal method that retrieves data from the data store and composes a <see cref="ChangeApprovalHistory"/> entity
        /// </summary>
        /// <param name="changeApprovalHistory">The ChangeApprovalHistoryBase instance</param>
        /// <returns>The loaded ChangeApprovalHistory instance</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="changeApprovalHistory"/> is a null reference</exception>
        /// <exception cref="System.ArgumentException"><paramref name="changeApprovalHistory"/> is not in a valid state to be consumed by this method</exception>
        private ChangeApprovalHistory Load(ChangeApprovalHistoryBase changeApprovalHistory, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateEntity(changeApprovalHistory, "changeApprovalHistory");

            IDataReader reader = null;

            try
            {
                reader = GetReader(changeApprovalHistory.LoadSpan, entityQuery);

                if ((reader != null) && reader.Read())
                {
                    // Only the first row is used. The cast requires the runtime type to be
                    // ChangeApprovalHistory, even though the parameter is declared as the base
                    // type.
                    return LoadFromReader((ChangeApprovalHistory)changeApprovalHistory, reader);
                }
                else
                {
                    // An empty result is treated as an error here, unlike the load-span overload,
                    // which returns null.
                    EntryNotFoundException notFound = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                    notFound.AdditionalInformation.Add("Identifier", changeApprovalHistory.Identifier.ToString());
                    throw notFound;
                }
            }
            catch (SqlException exception)
            {
                if (reTryOnSqlException && exception.Number == 1205)
                {
                    LoggingManager.Publish(
                    String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception))
                    , LogEntryLevel.Warning);

                    // The first reader is closed before the retry opens a new one on the same data
                    // access service.
                    if (reader != null)
                        reader.Close();
                    return Load(changeApprovalHistory, entityQuery, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// An internal method that retrieves data from the data store and composes a <see cref="ChangeApprovalHistory"/> entity
        /// </summary>
        /// <param name="loadSpan">The LoadSpan for the ChangeApprovalHistory instance</param>
        /// <returns>The loaded ChangeApprovalHistory instance</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="loadSpan"/> is a null reference</exception>
        protected ChangeApprovalHistory Load(ChangeApprovalHistoryLoadSpan loadSpan, EntityQuery entityQuery)
        {
			return Load(loadSpan, entityQuery, true);
        }
              
        /// <summary>
        /// An internal method that retrieves data from the data store and composes a <see cref="ChangeApprovalHistory"/> entity
        /// </summary>
        /// <param name="loadSpan">The LoadSpan for the ChangeApprovalHistory instance</param>
        /// <returns>The loaded ChangeApprovalHistory instance</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="loadSpan"/> is a null reference</exception>
        private ChangeApprovalHistory Load(ChangeApprovalHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);

				if ((reader != null) && reader.Read())
				{	
					// The identifier is read first so that the entity can be constructed. A NULL
					// ID yields 0.
					return LoadFromReader(new ChangeApprovalHistory(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
				}
				else
				{
					// A missing row returns null rather than throwing.
					return null;
				}
			}
			catch (SqlException exception)
			{
				if (reTryOnSqlException && exception.Number == 1205)
				{
					LoggingManager.Publish(
					String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception))
					, LogEntryLevel.Warning);
					
					if (reader != null)
						reader.Close();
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
					reader.Close();
			}
        }

		/// <summary>
		/// An internal method that retrieves data from the data store and composes a collection of type <see cref="ChangeApprovalHistoryCollection"/>
		/// </summary>
		/// <param name="loadSpan">The LoadSpan for the ChangeApprovalHistory instance</param>
		/// <param name="entityQuery">An Entityquery that controls the Where-, Order by- and Join statements</param>
		/// <returns>The loaded ChangeApprovalHistoryCollection instance</returns>
        protected virtual ChangeApprovalHistoryCollection LoadCollection(ChangeApprovalHistoryLoadSpan loadSpan, EntityQuery entityQuery)
        {
			if(entityQuery != null)
			{
				// A null query has no SqlTimeout, so it falls back to a 30-second command timeout.
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			return LoadCollection(loadSpan, entityQuery, 30);
			
        }

        protected virtual ChangeApprovalHistoryCollection LoadCollection(ChangeApprovalHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }
		
		private ChangeApprovalHistoryCollection LoadCollection(ChangeApprovalHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			ChangeApprovalHistoryCollection collection = new ChangeApprovalHistoryCollection();
			
			try
			{			
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if ((reader != null) && reader.Read())
				{
					// IsLoading is set to true only while rows are being added and reset to false
					// afterwards. An empty result returns an empty collection, never null.
					collection.IsLoading = true;
					ChangeApprovalHistory item = null;
					do
					{
						item = new ChangeApprovalHistory(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						collection.Add(LoadFromReader(item, reader));
					}
					while (reader.Read());
					collection.IsLoading = false;
				}
				
				return collection;
			}
			catch (SqlException exception)
			{
				if (reTryOnSqlException && exception.Number == 1205)
				{
					LoggingManager.Publish(
					String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception))
					, LogEntryLevel.Warning);
					
					if (reader != null)
						reader.Close();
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
					reader.Close();
			}
        }
		
		internal int GetCollectionCount(EntityQuery entityQuery)
        {
			if(entityQuery != null)
			{
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			return GetCollectionCount(entityQuery, 30);
			
        }

        internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
        {
			return GetCollectionCount(entityQuery, commandTimeout, true);
        }
		
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
			StringBuilder statement = new StringBuilder();
			
			// The count uses the same joins and WHERE clause as the select, but not the sort or
			// paging. This makes it the total across all pages.
			statement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "CHANGE_APPROVAL_HISTORY", "ID");
						
			if(entityQuery != null)
			{
				statement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				statement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}
			
			try
			{				
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, statement.ToString(), commandTimeout);
			}
			catch (SqlException exception)
			{
				if (reTryOnSqlException && exception.Number == 1205) //is deadlock exception
				{
					LoggingManager.Publish(
					String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception))
					, LogEntryLevel.Warning);
					
					// No parameters are cleared before this retry, because this method adds none
					// itself.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
        }
		
		/// <summary>
		/// A protected method that creates a SqlDataReader instance from the data store.
		/// </summary>
		/// <param name="loadSpan">The LoadSpan for the ChangeApprovalHistory instance</param>
		/// <returns>A SqlDataReader that provides access to the data requested by the criterias</returns>
		protected IDataReader GetReader(ChangeApprovalHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Callers that do not pass a timeout get 30 seconds.
			return GetReader(loadSpan, entityQuery, 30);
		}
		
		/// <summary>
		/// A protected method that creates a SqlDataReader instance from the data store.
		/// </summary>
		/// <param name="loadSpan">The LoadSpan for the ChangeApprovalHistory instance</param>
		/// <returns>A SqlDataReader that provides access to the data requested by the criterias</returns>
		protected IDataReader GetReader(ChangeApprovalHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
            
			IDataReader theReader = null;
			string statement = GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, statement, out theReader, commandTimeout);

			return theReader;
		}
		
		
        /// <summary>
        /// A protected method that fills an instance of an entity derived from <see cref="ProviderBase"/> with the data from the supplied <paramref name="reader"/>
        /// </summary>
        /// <param name="changeApprovalHistory">The ChangeApprovalHistory entity that is to receive the data</param>
        /// <param name="reader">The SqlDataReader from which the data is to be read</param>
        /// <returns>The supplied changeApprovalHistory instance</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="changeApprovalHistory"/> is a null reference</exception>
		/// <exception cref="System.ArgumentException"><paramref name="changeApprovalHistory"/> is not in a valid state to be consumed by this method</exception>
        protected ChangeApprovalHistory LoadFromReader(ChangeApprovalHistory changeApprovalHistory, IDataReader reader)
        {
            ValidateEntity(changeApprovalHistory, "changeApprovalHistory");

            // The properties to fill follow the same rule as GetColumnsToSelect: Load is set and
            // the state is not Dirty. This keeps each read matched to a column that was actually
            // selected, and it keeps unsaved changes from being overwritten by stored values.
            if (changeApprovalHistory.LoadSpan.LoadProperties)
            {
				// The loading status is set before and reset after the property assignments, so
				// the setters can tell a load from a user edit.
				changeApprovalHistory.SetLoadingStatus(true);

                if ((changeApprovalHistory.LoadSpan.CreatedDate.Load) && (changeApprovalHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty))
                {
                    changeApprovalHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, "DT_CREATED", DateTime.MinValue);
                }
                if ((changeApprovalHistory.LoadSpan.Entry.Load) && (changeApprovalHistory.LoadSpan.Entry.State != LoadSpanState.Dirty))
                {
                    changeApprovalHistory.Entry = DataAccessHelper.GetValueFromReader(reader, "ENTRY", String.Empty);
                }
                if ((changeApprovalHistory.LoadSpan.ChangeNumber.Load) && (changeApprovalHistory.LoadSpan.ChangeNumber.State != LoadSpanState.Dirty))
                {
                    changeApprovalHistory.ChangeNumber = DataAccessHelper.GetValueFromReader(reader, "CHANGE_NUMBER", String.Empty);
                }
                int ownerId = 0;
				if ((changeApprovalHistory.LoadSpan.Owner.Load) && (changeApprovalHistory.LoadSpan.Owner.State != LoadSpanState.Dirty))
                {
					ownerId = DataAccessHelper.GetValueFromReader(reader, "ID_OWNER", 0);
                    // A positive ID that matches the current owner keeps the existing owner object
                    // and whatever it has already loaded. A different ID replaces it with a new
                    // reference holding that identifier.
                    if (ownerId > 0)
                    {
                        if (ownerId != changeApprovalHistory.Owner.Identifier)
                        {
                            changeApprovalHistory.Owner = new SupportRepresentative(ownerId);
                        }
                    }
                    else
                    {
                        // A NULL or zero ID_OWNER produces an owner without an identifier, instead
                        // of leaving the previous owner in place.
                        changeApprovalHistory.Owner = new SupportRepresentative();
                    }
                }
				
				changeApprovalHistory.SetLoadingStatus(false);
            }

            return changeApprovalHistory;
        }
		
        /// <summary>
        /// A protected method that selects data from the data store
        /// </summary>
        /// <param name="loadSpan">The LoadSpan for the ChangeApprovalHistory instance</param>
		/// <param name="entityQuery">A EntityQuery supplied by the Business Logic tier that controls the Where-, Order By- and Join conditions</param>
        /// <returns>A SQL SELECT statement that will extract the data from the data store as defined by the <paramref name="loadSpan"/></returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="loadSpan"/> is a null reference</exception>
		protected string GetSelectStatement(ChangeApprovalHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			StringBuilder statement = new StringBuilder("SELECT ");
			string selectRows = GetColumnsToSelect(loadSpan);
			statement.Append(selectRows);
			if(entityQuery != null && entityQuery.EnablePaging)
			{
				// With paging on, each row is numbered by the requested sort expression, or by ID
				// when none is given, so the page bounds appended below have a stable sequence to
				// cut from.
				statement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if(String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					statement.Append(String.Format("{0}.{1}", "CHANGE_APPROVAL_HISTORY", "ID"));
				}
				else
				{
					statement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				statement.Append(") as RowNum");
			}
			
			
			statement.AppendFormat(" FROM {0} ", "CHANGE_APPROVAL_HISTORY") ;

			if(entityQuery != null)
			{
				statement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				statement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}
			
			// ORDER BY is added only when paging is off. When paging, the order is carried by
			// ROW_NUMBER instead, and SQL Server rejects ORDER BY inside a derived table that has
			// no TOP.
			if(entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				statement.AppendFormat(" ORDER BY {0}",entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}
			
			if(entityQuery != null && entityQuery.EnablePaging)
			{
				// This runs after the joins and the WHERE clause have been appended, so the whole
				// filtered query becomes the derived table.
				statement.Insert(0, String.Format("SELECT {0} FROM (", selectRows));
				// The inner query is wrapped in an outer SELECT that reuses the same column list.
				// The derived table is aliased CHANGE_APPROVAL_HISTORY so the table-qualified
				// names in selectRows still resolve, and RowNum itself is left out of the result.
				// The bounds are one-based and inclusive: StartRowIndex 20 with MaximumRows 10
				// gives RowNum BETWEEN 21 AND 30.
				statement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", 
					"CHANGE_APPROVAL_HISTORY", 
					(entityQuery.StartRowIndex+1).ToString(), 
					(entityQuery.StartRowIndex+entityQuery.MaximumRows).ToString());
			}
			
			
			return statement.ToString();
		}
		
		/// <summary>
        /// A helper method that returns a comma delimited string that contains the columns that is to be selected
        /// </summary>
        /// <param name="loadSpan">The LoadSpan for the ChangeApprovalHistory instance</param>
        /// <returns>A comma delimited list of columns that can be used as input for the SELECT statement later</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="loadSpan"/> is a null reference</exception>
		protected string GetColumnsToSelect(ChangeApprovalHistoryLoadSpan loadSpan)
		{
			StringBuilder columns = new StringBuilder();
			// ID is always selected, because both the Load overloads and LoadCollection read it to
			// construct the entity.
			columns.AppendFormat("{0}.{1}", "CHANGE_APPROVAL_HISTORY", "ID");
			// These conditions must stay identical to the ones in LoadFromReader. Otherwise that
			// method would read a column that was not selected, or skip one that was.
			if(loadSpan.CreatedDate.Load && (loadSpan.CreatedDate.State != LoadSpanState.Dirty))
			{
				columns.AppendFormat(", {0}.[{1}]", "CHANGE_APPROVAL_HISTORY", "DT_CREATED");
			}
			if(loadSpan.Entry.Load && (loadSpan.Entry.State != LoadSpanState.Dirty))
			{
				columns.AppendFormat(", {0}.[{1}]", "CHANGE_APPROVAL_HISTORY", "ENTRY");
			}
			if(loadSpan.ChangeNumber.Load && (loadSpan.ChangeNumber.State != LoadSpanState.Dirty))
			{
				columns.AppendFormat(", {0}.[{1}]", "CHANGE_APPROVAL_HISTORY", "CHANGE_NUMBER");
			}
            if (loadSpan.Owner.Load && (loadSpan.Owner.State != LoadSpanState.Dirty))
            {
                columns.AppendFormat(", {0}.[{1}]", "CHANGE_APPROVAL_HISTORY", "ID_OWNER");
            }

			return columns.ToString();
		}

        /// <summary>
        /// The name of the data table, as well as names of columns and stored procedures
        /// used when querying or updating the data store
        /// </summary>
        internal class DataDefinitionsBase
        {
            public const string Table = "CHANGE_APPROVAL_HISTORY";
            public const string Identifier = "ID";
			public const string CreatedDate = "DT_CREATED";
			public const string Entry = "ENTRY";
			public const string ChangeNumber = "CHANGE_NUMBER";
			public const string OwnerIdentifier = "ID_OWNER";

			
            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(
                    "ID",
                    ParameterType.Integer32);
			/// <summary>
			/// The sizes given here are used when the parameters are created: 8 for the date column
			/// and 50 characters for CHANGE_NUMBER.
			/// </summary>
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo(
                    "DT_CREATED",
                    ParameterType.DateTime,
                    8);
			public static readonly ColumnInfo EntryColumn = new ColumnInfo(
                    "ENTRY",
                    ParameterType.Text);
			public static readonly ColumnInfo ChangeNumberColumn = new ColumnInfo(
                    "CHANGE_NUMBER",
                    ParameterType.String,
                    50);
			public static readonly ColumnInfo OwnerIdentifierColumn = new ColumnInfo(
                    "ID_OWNER",
                    ParameterType.Integer32);

			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// An empty alias falls back to the table name, so columns are qualified as
				// CHANGE_APPROVAL_HISTORY.<column>.
				if(String.IsNullOrEmpty(tableAlias))
					tableAlias = Table;
				
				string aliasPrefix = tableAlias + ".";


				// Paths beginning with "Owner." are resolved against the SupportRepresentative
				// definitions. The alias used, REPS__ID_OWNER, must match the one created in
				// AddJoinsForPropertyName for the joined columns to resolve.
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", String.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "REPS", OwnerIdentifier));
				}

                // The match accepts the bare name or the name followed by a space, so sort text
                // such as "Identifier DESC" becomes "CHANGE_APPROVAL_HISTORY.ID DESC". Replace
                // substitutes every occurrence of the name in the value.
                if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    return valueContainingPropertyName.Replace("Identifier", aliasPrefix + Identifier);
                }
                if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
                {
                    return valueContainingPropertyName.Replace("CreatedDate", aliasPrefix + CreatedDate);
                }
                if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
                {
                    return valueContainingPropertyName.Replace("Entry", aliasPrefix + Entry);
                }
                if (valueContainingPropertyName.Equals("ChangeNumber") || valueContainingPropertyName.StartsWith("ChangeNumber "))
                {
                    return valueContainingPropertyName.Replace("ChangeNumber", aliasPrefix + ChangeNumber);
                }

				else
				{
					// Any other name, including "Owner" without a dot, is rejected with
					// NotSupportedException. The same happens for a name that is directly followed
					// by other characters.
					throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
				}
			}
			
			 /// <summary>
	        ///  A method that builds the necessary 'JOIN' clauses for a particular property
	        /// </summary>
	        /// <param name="valueContainingPropertyName">The string value containing properties that is used in various constructs such as join, orderby and so on.</param>
	        /// <param name="joins">A list of join clauses that is populated by the method</param>
			/// <param name="innerJoin">Indicates whether the join clause should be an inner join or left outer join</param>
			/// <param name="tableAlias">The alias that should be used for the table if different from the table name</param>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if(String.IsNullOrEmpty(tableAlias))
					tableAlias = Table;
                if (valueContainingPropertyName.StartsWith("Owner."))
				{
					string joinTableAlias = String.Format("{0}__{1}", "REPS", OwnerIdentifier);
					// The join is added only once per alias, even when several Owner paths appear
					// in one query. With innerJoin false and no alias, the clause is " LEFT OUTER
					// JOIN REPS AS REPS__ID_OWNER ON CHANGE_APPROVAL_HISTORY.ID_OWNER =
					// REPS__ID_OWNER.ID".
					if(joins.TrueForAll(delegate(string value) {return !value.Contains(joinTableAlias);}))
					{
						joins.Add(
							String.Format(
								" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
								innerJoin ? "INNER" : "LEFT OUTER",
								"REPS", 
								joinTableAlias, 
								tableAlias, 
								OwnerIdentifier, 
								Identifier	));
					}


					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", String.Empty);
					// The rest of the path is passed on with the join alias as its table alias, so
					// nested paths can add their own joins. Properties that do not start with
					// "Owner." add no join.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}


            }
        }
    }
}

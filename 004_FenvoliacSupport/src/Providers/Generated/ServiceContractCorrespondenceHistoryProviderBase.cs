#region Using
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Fenvolia.LoggingManagement;
using Fenvolia.Exceptions;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
#endregion

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This class contains the baseline implementation of the abstract methods in the abstract data 
	/// provider class <see cref="ServiceContractCorrespondenceHistoryProvider"/>.
	/// Subclasses, such as a SqlServerProvider, will be generated to implement the remaining methods that 
	/// make up the full data provider.  
	/// </summary>
	internal abstract class ServiceContractCorrespondenceHistoryProviderBase: ProviderBase
	{
		#region Get
		/// <summary>
		/// Gets an instance of <see cref="ServiceContractCorrespondenceHistory"/> and then loads the persisted data into the instance.
		/// </summary>
		/// <param name="identifier">The value to identify the instance.</param>
		/// <param name="loadSpan">An instance of <see cref="ServiceContractCorrespondenceHistoryLoadSpan"/> that declares which properties to load.</param>
		/// <returns>An instance of <see cref="ServiceContractCorrespondenceHistory"/></returns>
		internal virtual ServiceContractCorrespondenceHistory Get(int identifier, ServiceContractCorrespondenceHistoryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ServiceContractCorrespondenceHistory serviceContractCorrespondenceHistoryCached = new ServiceContractCorrespondenceHistory(identifier, loadSpan);

			// A missing row surfaces as EntryNotFoundException from Load, so Get does not return
			// null.
			return Load(serviceContractCorrespondenceHistoryCached);
		}

		/// <summary>
		/// Loads the persisted data into the supplied <see cref="ServiceContractCorrespondenceHistory"/> based on the Identifier within the passed instance.
		/// </summary>
		/// <param name="serviceContractCorrespondenceHistory">An instance of <see cref="ServiceContractCorrespondenceHistory"/> to load with data.</param>
		internal virtual void Fill(ServiceContractCorrespondenceHistoryBase serviceContractCorrespondenceHistory)
		{
			Load(serviceContractCorrespondenceHistory);
		}
		#endregion

		#region Insert
		/// <summary>
		/// Inserts the supplied instance of <see cref="ServiceContractCorrespondenceHistory"/> into the persistence layer.
		/// </summary>
		/// <remarks>
		/// This method is called from <see cref="ServiceContractCorrespondenceHistory.Save"/>.
		/// </remarks>
		/// <param name="serviceContractCorrespondenceHistory"><see cref="ServiceContractCorrespondenceHistory"/> to insert into the database.</param>
		internal virtual void Insert(ServiceContractCorrespondenceHistory serviceContractCorrespondenceHistory)
		{
			Insert(serviceContractCorrespondenceHistory, true);
		}

		/// <summary>
		/// Inserts the supplied instance of <see cref="ServiceContractCorrespondenceHistory"/> into the persistence layer.
		/// </summary>
		/// <remarks>
		/// This method is called from <see cref="ServiceContractCorrespondenceHistory.Save"/>.
		/// </remarks>
		/// <param name="serviceContractCorrespondenceHistory"><see cref="ServiceContractCorrespondenceHistory"/> to insert into the database.</param>
		/// <param name="reTryOnSqlException">If true, the insert statement will be executed one more time if the application is experiencing a deadlock exception.</param>
		private void Insert(ServiceContractCorrespondenceHistory serviceContractCorrespondenceHistory, bool reTryOnSqlException)
		{
			ValidateEntity(serviceContractCorrespondenceHistory, "serviceContractCorrespondenceHistory", false);
			ValidateLoadSpan(serviceContractCorrespondenceHistory.LoadSpan, "serviceContractCorrespondenceHistory.LoadSpan");

			Int32 identifier = 0;

			try
			{
				StringBuilder sql = new StringBuilder("INSERT INTO SERVICE_CONTRACT_CORRESPONDENCE_HISTORY");

				if (serviceContractCorrespondenceHistory.LoadSpan.IsDirty)
				{
					sql.Append(" (");
					StringBuilder sqlValues = new StringBuilder(" VALUES (");

					if (serviceContractCorrespondenceHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue serves as the "not set" marker and is stored as NULL,
						// not as the year 1 date.
						if (serviceContractCorrespondenceHistory.CreatedDate == DateTime.MinValue)
						{ DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value); }
						else
						{ DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, serviceContractCorrespondenceHistory.CreatedDate); }

						sql.AppendFormat("[{0}],", "DT_CREATED");
						sqlValues.Append("@CreatedDate,");
					}

					if (serviceContractCorrespondenceHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
					{
						if (serviceContractCorrespondenceHistory.Entry == null)
						{ DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value); }
						else
						{ DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, serviceContractCorrespondenceHistory.Entry); }

						sql.AppendFormat("[{0}],", "ENTRY");
						sqlValues.Append("@Entry,");
					}

					if (serviceContractCorrespondenceHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
					{
						// A missing or unsaved owner has no identifier to reference, so the
						// foreign key is written as NULL.
						if (serviceContractCorrespondenceHistory.Owner == null || serviceContractCorrespondenceHistory.Owner.IsNew)
						{ DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value); }
						else
						{ DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, serviceContractCorrespondenceHistory.Owner.Identifier); }

						sql.AppendFormat("[{0}],", "ID_OWNER");
						sqlValues.Append("@OwnerIdentifier,");
					}

					if (serviceContractCorrespondenceHistory.LoadSpan.ServiceContract.State == LoadSpanState.Dirty)
					{
						if (serviceContractCorrespondenceHistory.ServiceContract == null || serviceContractCorrespondenceHistory.ServiceContract.IsNew)
						{ DataAccessService.AddParameter("@ServiceContractIdentifier", DataDefinitionsBase.ServiceContractIdentifierColumn, DBNull.Value); }
						else
						{ DataAccessService.AddParameter("@ServiceContractIdentifier", DataDefinitionsBase.ServiceContractIdentifierColumn, serviceContractCorrespondenceHistory.ServiceContract.Identifier); }

						sql.AppendFormat("[{0}],", "ID_SERVICE_CONTRACT");
						sqlValues.Append("@ServiceContractIdentifier,");
					}

					// This drops the trailing comma from the column list and the value list. For
					// example, with two dirty properties the statement reads "INSERT INTO
					// SERVICE_CONTRACT_CORRESPONDENCE_HISTORY ([DT_CREATED],[ENTRY]) VALUES
					// (@CreatedDate,@Entry)".
					sql.Remove(sql.Length - 1, 1);
					sqlValues.Remove(sqlValues.Length - 1, 1);
					sqlValues.Append(")");

					sql.Append(")");
					sql.Append(sqlValues.ToString());
				}
				else
				{
					// When nothing is dirty, a row is still created with column defaults, so an
					// identity is always assigned.
					sql.Append(" DEFAULT VALUES");
				}

				// The output parameter is filled in the same batch as the INSERT. SCOPE_IDENTITY
				// returns only the identity generated in this scope, so identities created by
				// triggers on the table do not leak in.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				sql.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, sql.ToString());

				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				// If this was a deadlock exception, reExecute the insert one time.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// The retry adds every parameter again under the same names, so the shared
					// parameter list must be empty first. The finally block clears it again after
					// either attempt.
					DataAccessService.ClearParameters();
					// Passing false limits the statement to two attempts in total. A second
					// deadlock is rethrown.
					Insert(serviceContractCorrespondenceHistory, false);
					return;
				}
				else
				{ throw; }
			}
			finally
			{ DataAccessService.ClearParameters(); }

			serviceContractCorrespondenceHistory.SetIdentifier(identifier);
		}
		#endregion

		#region Update
		/// <summary>
		/// Updates the supplied instance of <see cref="ServiceContractCorrespondenceHistory"/> into the persistence layer.
		/// </summary>
		/// <remarks>
		/// This method is called from <see cref="ServiceContractCorrespondenceHistory.Save"/>.
		/// </remarks>
		/// <param name="serviceContractCorrespondenceHistory"><see cref="ServiceContractCorrespondenceHistory"/> to update into the database.</param>
		internal virtual void Update(ServiceContractCorrespondenceHistory serviceContractCorrespondenceHistory)
		{
			Update(serviceContractCorrespondenceHistory, true);
		}

		/// <summary>
		/// Updates the supplied instance of <see cref="ServiceContractCorrespondenceHistory"/> into the persistence layer.
		/// </summary>
		/// <remarks>
		/// This method is called from <see cref="ServiceContractCorrespondenceHistory.Save"/>.
		/// </remarks>
		/// <param name="serviceContractCorrespondenceHistory"><see cref="ServiceContractCorrespondenceHistory"/> to update into the database.</param>
		/// <param name="reTryOnSqlException">If true, the update statement will be executed one more time if the application is experiencing a deadlock exception.</param>
		private void Update(ServiceContractCorrespondenceHistory serviceContractCorrespondenceHistory, bool reTryOnSqlException)
		{
			ValidateEntity(serviceContractCorrespondenceHistory, "serviceContractCorrespondenceHistory");
			ValidateLoadSpan(serviceContractCorrespondenceHistory.LoadSpan, "serviceContractCorrespondenceHistory.LoadSpan");

			// If no base property changed, no statement is sent at all.
			if (!serviceContractCorrespondenceHistory.LoadSpan.IsBaseDirty)
			{ return; }

			StringBuilder sql = new StringBuilder("UPDATE SERVICE_CONTRACT_CORRESPONDENCE_HISTORY SET ");

			try
			{
				if (serviceContractCorrespondenceHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					if (serviceContractCorrespondenceHistory.CreatedDate == DateTime.MinValue)
					{ DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value); }
					else
					{ DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, serviceContractCorrespondenceHistory.CreatedDate); }

					sql.AppendFormat("[{0}]{1}", "DT_CREATED", " = @CreatedDate,");
				}

				if (serviceContractCorrespondenceHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, serviceContractCorrespondenceHistory.Entry);

					sql.AppendFormat("[{0}]{1}", "ENTRY", " = @Entry,");
				}

				if (serviceContractCorrespondenceHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
				{
					// An unsaved owner has no identifier yet, so the foreign key is set to NULL.
					if (serviceContractCorrespondenceHistory.Owner.IsNew)
					{ DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value); }
					else
					{ DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, serviceContractCorrespondenceHistory.Owner.Identifier); }

					sql.AppendFormat("[{0}]{1}", "ID_OWNER", " = @OwnerIdentifier,");
				}

				if (serviceContractCorrespondenceHistory.LoadSpan.ServiceContract.State == LoadSpanState.Dirty)
				{
					if (serviceContractCorrespondenceHistory.ServiceContract.IsNew)
					{ DataAccessService.AddParameter("@ServiceContractIdentifier", DataDefinitionsBase.ServiceContractIdentifierColumn, DBNull.Value); }
					else
					{ DataAccessService.AddParameter("@ServiceContractIdentifier", DataDefinitionsBase.ServiceContractIdentifierColumn, serviceContractCorrespondenceHistory.ServiceContract.Identifier); }

					sql.AppendFormat("[{0}]{1}", "ID_SERVICE_CONTRACT", " = @ServiceContractIdentifier,");
				}

				// This drops the trailing comma. For example, "UPDATE
				// SERVICE_CONTRACT_CORRESPONDENCE_HISTORY SET [ENTRY] = @Entry WHERE ID =
				// @identifier".
				sql.Remove(sql.Length - 1, 1);
				sql.Append(" WHERE ID = @identifier");

				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContractCorrespondenceHistory.Identifier);

				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			catch (SqlException sqlException)
			{
				// If this was a deadlock exception, reExecute the update one time.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					Update(serviceContractCorrespondenceHistory, false);
				}
				else
				{ throw; }
			}
			finally
			{ DataAccessService.ClearParameters(); }
		}
		#endregion

		#region Load
		/// <summary>
		/// Loads an existing instance of <see cref="ServiceContractCorrespondenceHistory"/> with data from the persistence layer.
		/// </summary>
		/// <param name="serviceContractCorrespondenceHistory"><see cref="ServiceContractCorrespondenceHistoryBase"/> to load with data.</param>
		protected ServiceContractCorrespondenceHistory Load(ServiceContractCorrespondenceHistoryBase serviceContractCorrespondenceHistory)
		{
			ValidateEntity(serviceContractCorrespondenceHistory, "serviceContractCorrespondenceHistory");

			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", "SERVICE_CONTRACT_CORRESPONDENCE_HISTORY", "ID");

			try
			{
				// The parameter must be on the shared DataAccessService before the reader executes
				// the condition above that names @identifier. It is cleared only after the load,
				// including any retry, has finished.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContractCorrespondenceHistory.Identifier);

				return Load(serviceContractCorrespondenceHistory, entityQuery);
			}
			finally
			{ DataAccessService.ClearParameters(); }
		}

		/// <summary>
		/// Loads an existing instance of <see cref="ServiceContractCorrespondenceHistory"/> with data from the persistence layer using the supplied <see cref="EntityQuery"/>.
		/// </summary>
        /// <param name="serviceContractCorrespondenceHistory"><see cref="ServiceContractCorrespondenceHistory"/> to load with data.</param>
		/// <param name="entityQuery">An instance of <see cref="EntityQuery"/> containing the query string for which to filter the results.</param>
		protected ServiceContractCorrespondenceHistory Load(ServiceContractCorrespondenceHistoryBase serviceContractCorrespondenceHistory, EntityQuery entityQuery)
		{
			return Load(serviceContractCorrespondenceHistory, entityQuery, true);
		}

		/// <summary>
		/// Loads an existing instance of <see cref="ServiceContractCorrespondenceHistory"/> with data from the persistence layer using the supplied <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="serviceContractCorrespondenceHistory"><see cref="ServiceContractCorrespondenceHistory"/> to load with data.</param>
		/// <param name="entityQuery">An instance of <see cref="EntityQuery"/> containing the query string for which to filter the results.</param>
		/// <param name="reTryOnSqlException">If true, the select statement will be executed one more time if the application is experiencing a deadlock exception.</param>
		private ServiceContractCorrespondenceHistory Load(ServiceContractCorrespondenceHistoryBase serviceContractCorrespondenceHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(serviceContractCorrespondenceHistory, "serviceContractCorrespondenceHistory");

			IDataReader reader = null;

			try
			{
				reader = GetReader(serviceContractCorrespondenceHistory.LoadSpan, entityQuery);

				// The entity must actually be a ServiceContractCorrespondenceHistory for the cast
				// inside this branch to succeed. When no row is found, this overload throws
				// instead of returning null.
				if (reader != null && reader.Read())
				{ return LoadFromReader((ServiceContractCorrespondenceHistory)serviceContractCorrespondenceHistory, reader); }

				EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				entryNotFoundException.AdditionalInformation.Add("Identifier", serviceContractCorrespondenceHistory.Identifier.ToString());
				throw entryNotFoundException;
			}
			catch (SqlException sqlException)
			{
				// If this was a deadlock exception, reExecute the select one time.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// The reader from the failed attempt is closed before the retry opens a new
					// one.
					if (reader != null) { reader.Close(); }
					// Parameters are not cleared before this retry, so the second attempt reuses
					// the @identifier that the calling Load added.
					return Load(serviceContractCorrespondenceHistory, entityQuery, false);
				}
				else
				{ throw; }
			}
			finally
			{
				if (reader != null) { reader.Close(); }
			}
		}

		/// <summary>
		/// Loads an instance of <see cref="ServiceContractCorrespondenceHistory"/> populated with data from the persistence layer using the supplied <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="loadSpan">An instance of <see cref="ServiceContractCorrespondenceHistoryLoadSpan"/> that declares which properties to load.</param>
		/// <param name="entityQuery">An instance of <see cref="EntityQuery"/> containing the query string for which to filter the results.</param>
		/// <returns>An instance of <see cref="ServiceContractCorrespondenceHistory"/> populated with data from the persistence layer, or null if no matching entry was found.</returns>
		protected ServiceContractCorrespondenceHistory Load(ServiceContractCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
            return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Loads an instance of <see cref="ServiceContractCorrespondenceHistory"/> populated with data from the persistence layer using the supplied <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="loadSpan">An instance of <see cref="ServiceContractCorrespondenceHistoryLoadSpan"/> that declares which properties to load.</param>
		/// <param name="entityQuery">An instance of <see cref="EntityQuery"/> containing the query string for which to filter the results.</param>
		/// <param name="reTryOnSqlException">If true, the select statement will be executed one more time if the application is experiencing a deadlock exception.</param>
		/// <returns>An instance of <see cref="ServiceContractCorrespondenceHistory"/> populated with data from the persistence layer, or null if no matching entry was found.</returns>
		private ServiceContractCorrespondenceHistory Load(ServiceContractCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{ return LoadFromReader(new ServiceContractCorrespondenceHistory(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader); }
			}
			catch (SqlException sqlException)
			{
				// If this was a deadlock exception, reExecute the select one time.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					if (reader != null) { reader.Close(); }
					return Load(loadSpan, entityQuery, false);
				}
				else
				{ throw; }
			}
			finally
			{
				if (reader != null) { reader.Close(); }
			}

			// Unlike the overload that takes an entity, no matching row gives null here, not an
			// exception.
			return null;
		}
		#endregion

		#region LoadCollection
		/// <summary>
		/// Loads an instance of <see cref="ServiceContractCorrespondenceHistoryCollection"/> populated with data from the persistence layer using the supplied <paramref name="entityQuery"/>.
		/// </summary>
		/// <param name="loadSpan">An instance of <see cref="ServiceContractCorrespondenceHistoryLoadSpan"/> that declares which properties to load.</param>
		/// <param name="entityQuery">An instance of <see cref="EntityQuery"/> containing the query string for which to filter the results.</param>
		/// <returns>An instance of <see cref="ServiceContractCorrespondenceHistoryCollection"/> populated with data from the persistence layer.</returns>
		protected virtual ServiceContractCorrespondenceHistoryCollection LoadCollection(ServiceContractCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
            // Without a query, the command timeout falls back to 30 seconds.
            if (entityQuery != null)
            { return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout); }
            else
            { return LoadCollection(loadSpan, entityQuery, 30); }
		}

		/// <summary>
		/// Loads an instance of <see cref="ServiceContractCorrespondenceHistoryCollection"/> populated with data from the persistence layer using the supplied <paramref name="entityQuery"/>.
		/// </summary>
		/// <param name="loadSpan">An instance of <see cref="ServiceContractCorrespondenceHistoryLoadSpan"/> that declares which properties to load.</param>
		/// <param name="entityQuery">An instance of <see cref="EntityQuery"/> containing the query string for which to filter the results.</param>
		/// <param name="commandTimeout">Number of seconds before the command call should timeout.</param>
		/// <returns>An instance of <see cref="ServiceContractCorrespondenceHistoryCollection"/> populated with data from the persistence layer.</returns>
		protected virtual ServiceContractCorrespondenceHistoryCollection LoadCollection(ServiceContractCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Loads an instance of <see cref="ServiceContractCorrespondenceHistoryCollection"/> populated with data from the persistence layer using the supplied <paramref name="entityQuery"/>.
		/// </summary>
		/// <param name="loadSpan">An instance of <see cref="ServiceContractCorrespondenceHistoryLoadSpan"/> that declares which properties to load.</param>
		/// <param name="entityQuery">An instance of <see cref="EntityQuery"/> containing the query string for which to filter the results.</param>
		/// <param name="commandTimeout">Number of seconds before the command call should timeout.</param>
		/// <param name="reTryOnSqlException">If true, the select statement will be executed one more time if the application is experiencing a deadlock exception.</param>
		/// <returns>An instance of <see cref="ServiceContractCorrespondenceHistoryCollection"/> populated with data from the persistence layer.</returns>
		private ServiceContractCorrespondenceHistoryCollection LoadCollection(ServiceContractCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			ServiceContractCorrespondenceHistoryCollection serviceContractCorrespondenceHistoryCollection = new ServiceContractCorrespondenceHistoryCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					serviceContractCorrespondenceHistoryCollection.IsLoading = true;
					ServiceContractCorrespondenceHistory entity = null;

					do
					{
						entity = new ServiceContractCorrespondenceHistory(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);

						serviceContractCorrespondenceHistoryCollection.Add(LoadFromReader(entity, reader));
					}
					while (reader.Read());

					serviceContractCorrespondenceHistoryCollection.IsLoading = false;
				}
				// An empty result still returns an empty collection, never null. IsLoading is
				// changed only when at least one row exists.
				return serviceContractCorrespondenceHistoryCollection;
			}
			catch (SqlException sqlException)
			{
				// If this was a deadlock exception, reExecute the select one time.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					if (reader != null) { reader.Close(); }
					// The retry builds a fresh collection, and any rows added during the failed
					// attempt are discarded.
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{ throw; }
			}
			finally
			{
				if (reader != null)
				{ reader.Close(); }
			}
		}

		/// <summary>
		/// Gets the Count for the full SqlQuery, including table joins from a boolean property query and paging information.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
            if (entityQuery != null)
            { return GetCollectionCount(entityQuery, entityQuery.SqlTimeout); }
            else
            { return GetCollectionCount(entityQuery, 30); }
		}

		/// <summary>
		/// Gets the Count for the full SqlQuery, including table joins from a boolean property query and paging information.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Gets the count for the full SqlQuery, including table joins from a boolean property query and paging information.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sql = new StringBuilder();
            sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "SERVICE_CONTRACT_CORRESPONDENCE_HISTORY", "ID");
			
			if (entityQuery != null)
			{
				// The joins and the filter are built exactly as in GetSelectStatement, so the
				// count covers the same rows the select does. Paging and sorting are not applied,
				// so the result is the total number of matching rows, not the size of one page.
				sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// COUNT returns an int in SQL Server, so the unboxing cast matches. On a retry there
			// is no reader to close, and no parameters are added by this method.
			try
			{ return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout); }
			catch (SqlException sqlException)
			{
				// If this was a deadlock exception, reExecute the select one time.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{ throw; }
			}
		}
		#endregion

		#region GetReader
		/// <summary>
		/// Gets an IDataReader based on the supplied <see cref="ServiceContractCorrespondenceHistoryLoadSpan"/>.
		/// </summary>
        /// <param name="loadSpan">An instance of <see cref="ServiceContractCorrespondenceHistoryLoadSpan"/> that declares which properties to load.</param>
		/// <param name="entityQuery">An instance of <see cref="EntityQuery"/> containing the query string for which to filter the results.</param>
		/// <returns>An IDataReader with an active connection to the persisted data.</returns>
		protected IDataReader GetReader(ServiceContractCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
            // Single-entity loads always use 30 seconds here, whatever SqlTimeout the query
            // carries.
            return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Gets an IDataReader based on the supplied <see cref="ServiceContractCorrespondenceHistoryLoadSpan"/>.
		/// </summary>
        /// <param name="loadSpan">An instance of <see cref="ServiceContractCorrespondenceHistoryLoadSpan"/> that declares which properties to load.</param>
		/// <param name="entityQuery">An instance of <see cref="EntityQuery"/> containing the query string for which to filter the results.</param>
		/// <param name="commandTimeout">Number of seconds before the command call should timeout.</param>
		/// <returns>An IDataReader with an active connection to the persisted data.</returns>
		protected IDataReader GetReader(ServiceContractCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			string sqlStatement = GetSelectStatement(loadSpan, entityQuery);

			// The reader is returned still open, and the caller must close it. Every caller in
			// this class does so in a finally block.
			DataAccessService.Execute(CommandType.Text, sqlStatement, out reader, commandTimeout);
			return reader;
		}
		#endregion

		#region LoadFromReader
		/// <summary> 
		/// Loads properties from an IDataReader based on the supplied <see cref="ServiceContractCorrespondenceHistoryBase"/>.
		/// </summary>
		/// <param name="serviceContractCorrespondenceHistory"><see cref="ServiceContractCorrespondenceHistoryBase"/> to load with data.</param>
		/// <param name="reader">IDataReader to load from.</param>
		/// <returns>An instance of <see cref="ServiceContractCorrespondenceHistoryBase"/> populated with data from the supplied <see cref="IDataReader"/>.</returns> 
		protected ServiceContractCorrespondenceHistory LoadFromReader(ServiceContractCorrespondenceHistory serviceContractCorrespondenceHistory, IDataReader reader)
		{
			ValidateEntity(serviceContractCorrespondenceHistory, "serviceContractCorrespondenceHistory");

			// When LoadProperties is false, the entity comes back with only the identifier it was
			// built with.
			if (serviceContractCorrespondenceHistory.LoadSpan.LoadProperties)
			{
				serviceContractCorrespondenceHistory.SetLoadingStatus(true);

				// Dirty properties are skipped so that unsaved changes are not overwritten by
				// stored values. These conditions must stay identical to the ones in
				// GetColumnsToSelect, because every column read here has to be in the SELECT list.
				if (serviceContractCorrespondenceHistory.LoadSpan.CreatedDate.Load && serviceContractCorrespondenceHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{ serviceContractCorrespondenceHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, "DT_CREATED", DateTime.MinValue); }

				if (serviceContractCorrespondenceHistory.LoadSpan.Entry.Load && serviceContractCorrespondenceHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
				{ serviceContractCorrespondenceHistory.Entry = DataAccessHelper.GetValueFromReader(reader, "ENTRY", string.Empty); }

				Int32 foreignIdentifier = 0;

				if (serviceContractCorrespondenceHistory.LoadSpan.Owner.Load && serviceContractCorrespondenceHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)
				{
					foreignIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_OWNER", 0);
					// A positive key replaces Owner only when it differs from the current
					// identifier, so an owner instance that is already attached is kept. A key of
					// 0 sets an empty SupportRepresentative, so Owner is not left null after this
					// column has been loaded.
					if (foreignIdentifier > 0)
					{
						if (foreignIdentifier != serviceContractCorrespondenceHistory.Owner.Identifier)
						{ serviceContractCorrespondenceHistory.Owner = new SupportRepresentative(foreignIdentifier); }
					}
					else
					{ serviceContractCorrespondenceHistory.Owner = new SupportRepresentative(); }
				}

				if (serviceContractCorrespondenceHistory.LoadSpan.ServiceContract.Load && serviceContractCorrespondenceHistory.LoadSpan.ServiceContract.State != LoadSpanState.Dirty)
				{
					foreignIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_SERVICE_CONTRACT", 0);
					if (foreignIdentifier > 0)
					{
						if (foreignIdentifier != serviceContractCorrespondenceHistory.ServiceContract.Identifier)
						{ serviceContractCorrespondenceHistory.ServiceContract = new ServiceContract(foreignIdentifier); }
					}
					else
					{ serviceContractCorrespondenceHistory.ServiceContract = new ServiceContract(); }
				}

				serviceContractCorrespondenceHistory.SetLoadingStatus(false);
			}

			return serviceContractCorrespondenceHistory;
		}
		#endregion
		
		#region GetSelectStatement
		/// <summary>
		/// Builds a SQL statement for selecting data based on the supplied <see cref="ServiceContractCorrespondenceHistoryLoadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">An instance of <see cref="ServiceContractCorrespondenceHistoryLoadSpan"/> that declares which properties to load.</param>
		/// <param name="entityQuery">An instance of <see cref="EntityQuery"/> containing the query string for which to filter the results.</param>
		/// <returns>A SQL select statement.</returns>
		protected string GetSelectStatement(ServiceContractCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder sqlStatement = new StringBuilder("SELECT ");

			// The column list is kept in a variable because the paging wrapper below needs the
			// same list again.
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			sqlStatement.Append(columnsToSelect);

			#region Paging
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// SQL Server does not allow ORDER BY inside a derived table without TOP. When
				// paging, the sort therefore goes into the OVER clause, and the plain ORDER BY
				// further down is added only when paging is off. With no sort expression, rows are
				// numbered by ID.
				sqlStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{ sqlStatement.Append(string.Format("{0}.{1}", "SERVICE_CONTRACT_CORRESPONDENCE_HISTORY", "ID")); }
				else
				{ sqlStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName)); }
				sqlStatement.Append(") as RowNum");
			}
			#endregion

			sqlStatement.AppendFormat(" FROM {0} ", "SERVICE_CONTRACT_CORRESPONDENCE_HISTORY");
			
			#region WHERE statement and JOINS
			// This appends the joins first and then the WHERE clause, in the same order as the
			// count query.
			if (entityQuery != null)
			{
				sqlStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sqlStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			#endregion

			#region Non Paging sorting
			// If we are not paging, we will add the sort statement in here.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{ sqlStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName)); }
			#endregion

			#region Paging Statement
			// Finally we need to wrap the query to include the rownum.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The outer SELECT reuses the same column list as the inner one, so RowNum is left
				// out of the rows returned. Any change to GetColumnsToSelect affects both levels
				// of the query.
				sqlStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// Paging keeps ROW_NUMBER values from StartRowIndex + 1 to StartRowIndex +
				// MaximumRows, because StartRowIndex counts from zero and ROW_NUMBER counts from
				// one. For example, StartRowIndex 20 with MaximumRows 10 gives "RowNum BETWEEN 21
				// AND 30". A MaximumRows of 0 gives an empty range such as "BETWEEN 1 AND 0", so
				// no rows come back. The derived table is aliased with the table's own name so the
				// table-qualified columns in the outer SELECT still resolve.
				sqlStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "SERVICE_CONTRACT_CORRESPONDENCE_HISTORY", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}
			#endregion

			return sqlStatement.ToString();
		}

		/// <summary>
		/// Builds the SELECT columns for the query based on the supplied <see cref="ServiceContractCorrespondenceHistoryLoadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">An instance of <see cref="ServiceContractCorrespondenceHistoryLoadSpan"/> that declares which properties to load.</param>
		/// <returns>A string containing the columns to select.</returns>
		protected string GetColumnsToSelect(ServiceContractCorrespondenceHistoryLoadSpan loadSpan)
		{
			StringBuilder columnList = new StringBuilder();

			// ID is always selected, because the callers read "ID" from the reader to construct
			// each entity before loading its other properties.
			columnList.AppendFormat("{0}.{1}", "SERVICE_CONTRACT_CORRESPONDENCE_HISTORY", "ID");

			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{ columnList.AppendFormat(", {0}.[{1}]", "SERVICE_CONTRACT_CORRESPONDENCE_HISTORY", "DT_CREATED"); }

			if (loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty)
			{ columnList.AppendFormat(", {0}.[{1}]", "SERVICE_CONTRACT_CORRESPONDENCE_HISTORY", "ENTRY"); }

			if (loadSpan.Owner.Load && loadSpan.Owner.State != LoadSpanState.Dirty)
			{ columnList.AppendFormat(", {0}.[{1}]", "SERVICE_CONTRACT_CORRESPONDENCE_HISTORY", "ID_OWNER"); }

			if (loadSpan.ServiceContract.Load && loadSpan.ServiceContract.State != LoadSpanState.Dirty)
			{ columnList.AppendFormat(", {0}.[{1}]", "SERVICE_CONTRACT_CORRESPONDENCE_HISTORY", "ID_SERVICE_CONTRACT"); }

			return columnList.ToString();
		}
		#endregion



		/// <summary>
		/// The SQL builders above repeat these column names as string literals, so renaming a
		/// column means changing both places.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region TableInfo
			/// <summary>
			/// The name of the table that the persisted data for this data provider is in.
			/// </summary>
			public const string Table = "SERVICE_CONTRACT_CORRESPONDENCE_HISTORY";

			/// <summary>
			/// Column containing the Identifier.
			/// </summary>
			public const string Identifier = "ID";

			public const string CreatedDate = "DT_CREATED";

			public const string Entry = "ENTRY";

			public const string OwnerIdentifier = "ID_OWNER";

			public const string ServiceContractIdentifier = "ID_SERVICE_CONTRACT";

			
			#endregion

			#region TableColumns
			public static readonly ColumnInfo 
				IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);

			public static readonly ColumnInfo 
				CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);

			public static readonly ColumnInfo 
				EntryColumn = new ColumnInfo("ENTRY", ParameterType.String);

			public static readonly ColumnInfo 
				OwnerIdentifierColumn = new ColumnInfo("ID_OWNER", ParameterType.Int32);

			public static readonly ColumnInfo 
				ServiceContractIdentifierColumn = new ColumnInfo("ID_SERVICE_CONTRACT", ParameterType.Int32);
			#endregion

            #region Resolution Methods

            /// <summary>
            /// Resolves a property name to the corresponding column in the table.
            /// </summary>
            /// <param name="valueContainingPropertyName">Text that contains the property name to resolve.</param>
            /// <param name="tableAlias">An alias given to the table that is different from the table constant.</param>
            /// <returns>The column corresponding to the property name.</returns>
            /// <exception cref="NotSupportedException">Thrown if <paramref name="valueContainingPropertyName"/> does not contain the name of a supported property name.</exception>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // An empty alias means the base table itself.
                if(string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                string tableAliasDot = tableAlias + ".";

                // A dotted path is handed to the related provider with the alias "<related
                // table>__ID_OWNER". This is the same alias AddJoinsForPropertyName builds, so the
                // resolved column points at the joined table. If the two alias formats drift
                // apart, the SQL refers to an alias that was never joined.
                if (valueContainingPropertyName.StartsWith("Owner."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
                    return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}",SupportRepresentativeProviderBase.DataDefinitionsBase.Table, OwnerIdentifier));
                }
                else if (valueContainingPropertyName.StartsWith("ServiceContract."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("ServiceContract.", string.Empty);
                    return ServiceContractProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}",ServiceContractProviderBase.DataDefinitionsBase.Table, ServiceContractIdentifier));
                }
                else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                { return valueContainingPropertyName.Replace("Identifier", tableAliasDot + Identifier); }
                else if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
                { return valueContainingPropertyName.Replace("CreatedDate", tableAliasDot + CreatedDate); }
                else if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
                { return valueContainingPropertyName.Replace("Entry", tableAliasDot + Entry); }
                else
                { throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));}
            }

            /// <summary>
            /// This method populates the <paramref name="joins"/> parameter with the joins necessary for the table that contains a <paramref name="valueContainingPropertyName"/>.
            /// The append is done in a way that if there are duplicate table joins, they are not added twice.
            /// </summary>
            /// <param name="valueContainingPropertyName">Text that contains the property name to resolve.</param>
            /// <param name="joins">The List of Strings that contains joins needed.</param>
            /// <param name="innerJoin">Specifies whether this join should be an inner join or a left outer join.</param>
            /// <param name="tableAlias">An alias given to the table that is different from the table constant.</param>
            public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
            {
                if(string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                if (valueContainingPropertyName.StartsWith("Owner."))
                {
                    string joinTableAlias = string.Format("{0}__{1}",SupportRepresentativeProviderBase.DataDefinitionsBase.Table, OwnerIdentifier);

                    // The join list is checked for the alias as a substring, so several Owner.*
                    // properties in one query add only one join.
                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
                    {
                        // For example, with no table alias this adds " LEFT OUTER JOIN <table> AS
                        // <table>__ID_OWNER ON SERVICE_CONTRACT_CORRESPONDENCE_HISTORY.ID_OWNER =
                        // <table>__ID_OWNER.ID". An inner join drops entries that have no matching
                        // owner row.
                        joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin?"INNER":"LEFT OUTER", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, OwnerIdentifier, Identifier));
                    }

                    valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
                    // The rest of the path recurses with the join alias as the parent, so deeper
                    // paths chain further joins off this one.
                    SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }

                if (valueContainingPropertyName.StartsWith("ServiceContract."))
                {
                    string joinTableAlias = string.Format("{0}__{1}",ServiceContractProviderBase.DataDefinitionsBase.Table, ServiceContractIdentifier);

                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
                    {
                        joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin?"INNER":"LEFT OUTER", ServiceContractProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, ServiceContractIdentifier, Identifier));
                    }

                    valueContainingPropertyName = valueContainingPropertyName.Replace("ServiceContract.", string.Empty);
                    ServiceContractProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
            }
            #endregion
		}
	}
}

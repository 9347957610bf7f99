using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Providers;
using Fenvolia.LoggingManagement;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Base provider for managing <see cref="Urgency"> data</see>.
	/// </summary>
	/// <remarks>
	/// <b>Note:</b>
	/// This class should not be modified because it may be regenerated in the future.
	/// </remarks>
	internal abstract class UrgencyProviderBase : ProviderBase
	{

		/// <summary>
		/// Method to get a <see cref="Urgency"/> object for the given identifier. 
		/// </summary>
		/// <param name="identifier">
		/// Identifier of the Urgency to be retreived.
		/// </param>
		/// <param name="loadSpan">
		/// Urgency LoadSpan specifying which properties to load.
		/// </param>
		/// <returns>
		/// A populated Urgency entity if the entity information is found;
		///  otherwise an exception will be thrown.
		/// </returns>
		internal virtual Urgency Get(int identifier, UrgencyLoadSpan loadSpan)
		{
			// Throws EntryNotFoundException through Load when no row has this identifier.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Urgency urgency = new Urgency(identifier, loadSpan);
			return Load((UrgencyBase)urgency);
		}

		internal virtual void Fill(UrgencyBase urgency)
		{
			// Fills the passed instance rather than a new one. Load casts it to Urgency, so it
			// must actually be an Urgency.
			Load(urgency);
		}

		#region Inserting & Updating

		/// <summary>
		/// Method to insert a <see cref="Urgency"/> object in the data store.
		/// </summary>
		/// <param name="urgency">
		/// The Urgency object to be inserted in the database.
		/// </param>
		internal virtual void Insert(Urgency urgency)
		{
			// Public inserts get exactly one retry on a deadlock.
			Insert(urgency, true);
		}

		/// <summary>
		/// Inserts the specified urgency.
		/// </summary>
		/// <param name="urgency">The urgency.</param>
		/// <param name="reTryOnSqlException">if set to <c>true</c> [re try on SQL exception].</param>
		private void Insert(Urgency urgency, bool reTryOnSqlException)
		{
			ValidateEntity(urgency, "urgency", false);
			ValidateLoadSpan(urgency.LoadSpan, "urgency.LoadSpan");

			int identifier = 0;
			try
			{
				StringBuilder insertCommand = new StringBuilder("INSERT INTO ");

				insertCommand.Append(DataDefinitionsBase.Table);

				// check which properties have been set
				if (urgency.LoadSpan.IsDirty)
				{
					StringBuilder valuePlaceHolderList = new StringBuilder(" VALUES (");

					insertCommand.Append(" (");

					// Only dirty properties are listed. Any column left out takes its table
					// default.
					if (urgency.LoadSpan.Name.State == LoadSpanState.Dirty)
					{
						if (urgency.Name != null)
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, urgency.Name);
						}
						else
						{
							// ADO.NET does not send a null parameter value as SQL NULL, so a null
							// name is passed as DBNull.Value.
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
						}
						insertCommand.AppendFormat("[{0}],", DataDefinitionsBase.Name);
						valuePlaceHolderList.Append("@Name,");
					}
					if (urgency.LoadSpan.Position.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, urgency.Position);
						insertCommand.AppendFormat("[{0}],", DataDefinitionsBase.Position);
						valuePlaceHolderList.Append("@Position,");
					}
					if (urgency.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, urgency.PendingDeletion);
						insertCommand.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletion);
						valuePlaceHolderList.Append("@PendingDeletion,");
					}

					// Remove the last comma and complete the FIELD Name list
					insertCommand.Remove(insertCommand.Length - 1, 1);

					// Remove the last comma and complete the VALUES PlaceHolder list
					valuePlaceHolderList.Remove(valuePlaceHolderList.Length - 1, 1);
					// Example: with Name and Position dirty, the command becomes "INSERT INTO
					// URGENCY ([NAME],[POSITION]) VALUES (@Name,@Position)".
					valuePlaceHolderList.Append(")");

					// complete and append both StringBuilder sections
					insertCommand.Append(")");
					insertCommand.Append(valuePlaceHolderList.ToString());
				}
				else
				{
					// With nothing dirty, every column takes its default, as in "INSERT INTO
					// URGENCY DEFAULT VALUES".
					insertCommand.Append(" DEFAULT VALUES");
				}

				//Set the identifier back through the params
				//this will only work on tables with single column primary keys
				//and of type int, for other tables this will need to be customized
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				//this query will support both @@Identity and Scope_Identity()
				insertCommand.Append(" SET @identifier = SCOPE_IDENTITY()");

				// SCOPE_IDENTITY runs in the same batch, so it returns the identity from this
				// insert and not one created by a trigger in another scope.
				DataAccessService.Execute(
					CommandType.Text,
					insertCommand.ToString());

				//get output data
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch(SqlException ex)
			{
				//Insert operation is safe (no side effects, i.e. duplicate rows)
				//in case of deadlock or connection error retry this operation again
				if (reTryOnSqlException && ex.Number == 1205)//Deadlock
				{
					
					// 1205 is SQL Server's deadlock-victim error. The retry passes false, so a
					// second deadlock is rethrown rather than retried again.
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(ex)),
						LogEntryLevel.Warning);

					//clear params added by first try
					DataAccessService.ClearParameters();
					
					//retry
					Insert(urgency, false);
					// The retry has already set the identifier. Returning here skips the
					// assignment below, which would use the 0 left by the failed attempt.
					return;
				}
				else
				{
					// Other SQL errors, and deadlocks on the retry, propagate unchanged.
					throw;
				}
			}
			finally
			{
				DataAccessService.ClearParameters();
			}

			//Set the identifier for the new entity
			//this will only work on tables with single column primary keys
			//and of type int, for other tables this will need to be customized
			urgency.SetIdentifier(identifier);
		}

		/// <summary>
		/// Method to save an existing <see cref="Urgency"/> entity to the database.
		/// </summary>
		/// <remarks>
		/// Only fields that have been explicitly set by the user will get saved.
		/// Fields not specified will be set to the field's default value per table schema.
		/// </remarks>
		internal virtual void Update(Urgency urgency)
		{
			Update(urgency, true);
		}

		/// <summary>
		/// Methods to save an existing <see cref="Urgency"/> entity to the database.
		/// </summary>
		/// <param name="urgency">
		/// Entity to be saved to the database.
		/// </param>
		/// <param name="reTryOnSqlException">
		/// Specifies whether this call should try again if a SQL connection failure or deadlock occurs 
		/// </param>
		private void Update(Urgency urgency, bool reTryOnSqlException)
		{
			ValidateEntity(urgency, "urgency");
			ValidateLoadSpan(urgency.LoadSpan, "urgency.LoadSpan");

			// Returns without touching the database when no loaded base value was modified.
			if (!urgency.LoadSpan.IsBaseDirty)
				return;	// No loaded base entity values have been modified so don't Update

			StringBuilder updateCommand = new StringBuilder("UPDATE ");
			updateCommand.Append(DataDefinitionsBase.Table);
			updateCommand.Append(" SET ");

			try
			{
				// Check each property and call an Update for it if set
				if (urgency.LoadSpan.Name.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, urgency.Name);
					updateCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.Name, " = @Name,");
				}
				if (urgency.LoadSpan.Position.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, urgency.Position);
					updateCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.Position, " = @Position,");
				}
				if (urgency.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, urgency.PendingDeletion);
					updateCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletion, " = @PendingDeletion,");
				}

				// Remove the last comma 
				updateCommand.Remove(updateCommand.Length - 1, 1);

				// Complete the command by adding the where clause
				updateCommand.Append(" WHERE ID = @identifier");
				// Example: with only Position dirty, the command is "UPDATE URGENCY SET [POSITION]
				// = @Position WHERE ID = @identifier".
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, urgency.Identifier);

				DataAccessService.Execute(
					CommandType.Text,
					updateCommand.ToString());
			}
			catch(SqlException ex)
			{
				// Same one-retry rule as Insert: the retried call passes false.
				if (reTryOnSqlException && ex.Number == 1205)//Deadlock
				{
					//Update statment is safe (no side effects, i.e. duplicate rows)
					//in case of deadlock or connection error retry this update again

					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(ex)),
						LogEntryLevel.Warning);
					
					//clear params added by first try
					DataAccessService.ClearParameters();

					//retry
					Update(urgency, false);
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
		#endregion // End of Inserting & Updating

		#region Load (reader)

		/// <summary>
		/// Loads the entity from the persisted repository using its identifier.
		/// </summary>
		/// <param name="urgency">
		/// The entity to set the results.
		/// </param>
		/// <returns>
		/// A populated Urgency entity if the entity information is found; 
		/// otherwise an exception will be throwned.
		/// </returns>
		protected Urgency Load(UrgencyBase urgency)
		{
			// Loads by the entity's own identifier. The parameter is cleared in finally after the
			// inner Load has closed its reader.
			ValidateEntity(urgency, "urgency");

			EntityQuery entityQuery = new EntityQuery();
			// No alias is used, so the table name qualifies the column, matching
			// GetSelectStatement's FROM clause.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, urgency.Identifier);
				return Load(urgency, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads the entity from the persisted repository using the supplied entityQuery.
		/// </summary>
		/// <param name="urgency">
		/// The entity to set the results.
		/// </param>
		/// <param name="entityQuery">
		/// The entityQuery to use in loading this entity.
		/// </param>
		/// <returns>
		/// A populated Urgency entity if the entity information is found; 
		/// otherwise an exception will be thrown.
		/// </returns>
		protected Urgency Load(UrgencyBase urgency, EntityQuery entityQuery)
		{
			return Load(urgency, entityQuery, true);
		}

		/// <summary>
		/// Loads the entity from the persisted repository using the supplied entityQuery.
		/// </summary>
		/// <param name="urgency">
		/// The entity to set the results.
		/// </param>
		/// <param name="entityQuery">
		/// The entityQuery to use in loading this entity.
		/// </param>
		/// <param name="reTryOnSqlException">
		/// Specifies whether or not to retry this call if a SQL connection failure or deadlock is encountered
		/// </param>
		/// <returns>
		/// A populated Urgency entity if the entity information is found; 
		/// otherwise an exception will be thrown.
		/// </returns>
		private Urgency Load(UrgencyBase urgency, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(urgency, "urgency");

			IDataReader reader = null;

			try
			{
				reader = GetReader(urgency.LoadSpan, entityQuery);

				// GetReader may yield null, and that is treated the same as no row.
				if (reader != null && reader.Read())
				{
					// Values are written into the passed entity, which must be an Urgency for the
					// cast to succeed.
					return LoadFromReader((Urgency) urgency, reader);
				}

				// No matching row throws instead of returning null. The identifier is attached to
				// help locate the missing entry.
				EntryNotFoundException ex =
					new EntryNotFoundException("No entry was found for the supplied Identifier.");
				ex.AdditionalInformation.Add("Identifier", urgency.Identifier.ToString());
				throw ex;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)//Deadlock
				{
					//Select statment is safe (no side effects, i.e. duplicate rows)
					//in case of deadlock or connection error retry this operation again

					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(ex)),
						LogEntryLevel.Warning);
					
					// The first reader is closed before the retry opens a new one. The finally
					// block closes it again once the retry returns.
					if(reader != null)
						reader.Close();

					return Load(urgency, entityQuery, false);
				}
				
				throw;
			}
			finally
			{
				if(reader != null)
					reader.Close();
			}
		}

		/// <summary>
		/// Loads the entity from the persisted repository using the supplied entityQuery.
		/// </summary>
		/// <param name="loadSpan">
		/// The LoadSpan to use in loading this entity.
		/// </param>
		/// <param name="entityQuery">
		/// The entityQuery to use in loading this entity.
		/// </param>
		/// <returns>
		/// A populated Urgency entity if the entity information is found; 
		/// otherwise an exception will be thrown.
		/// </returns>
		protected Urgency Load(UrgencyLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Loads the entity from the persisted repository using the supplied entityQuery.
		/// </summary>
		/// <param name="loadSpan">
		/// The LoadSpan to use in loading this entity.
		/// </param>
		/// <param name="entityQuery">
		/// The entityQuery to use in loading this entity.
		/// </param>
		/// <param name="reTryOnSqlException">
		/// Specifies whether or not to retry this call if a SQL connection failure or deadlock is encountered
		/// </param>
		/// <returns>
		/// A populated Urgency entity if the entity information is found; 
		/// otherwise an exception will be thrown.
		/// </returns>
		private Urgency Load(UrgencyLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The identifier column is read first. A null ID becomes 0.
					Urgency urgency = new Urgency(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(urgency, reader);
				}

				// Unlike the entity-based overload, this one returns null when no row matches.
				return null;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)//Deadlock
				{
					//Select statment is safe (no side effects, i.e. duplicate rows)
					//in case of deadlock or connection error retry this operation again

					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(ex)),
						LogEntryLevel.Warning);
					
					//close prev reader
					if (reader != null)
					{
						reader.Close();
					}
					
					//retry
					return Load(loadSpan, entityQuery, false);
				}
				
				throw;
			}
			finally
			{
				if(reader != null)
					reader.Close();
			}
		}
		#endregion //end of Load(reader)

		#region LoadCollection

		/// <summary>
		/// Method to get a collection of <see cref="Urgency"/> objects. 
		/// </summary>
		/// <param name="loadSpan">
		/// Used to specify which properties to load.
		/// </param>
		/// <param name="entityQuery">
		/// An Entity Query to select a subset of items to retrive.
		/// </param>
		/// <returns>
		/// A collection of Urgency entities; if items were found the collection will be populated.
		/// </returns>
		protected virtual UrgencyCollection LoadCollection(UrgencyLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if(entityQuery!=null){
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}else{
				// With no query there is no SqlTimeout to read, so 30 seconds is used.
				return LoadCollection(loadSpan, entityQuery, 30);
			}
	}

		/// <summary>
		/// Method to get a collection of <see cref="Urgency"/> objects. 
		/// </summary>
		/// <param name="loadSpan">
		/// Used to specify which properties to load.
		/// </param>
		/// <param name="entityQuery">
		/// An Entity Query to select a subset of items to retrive.
		/// </param>
		/// <param name="commandTimeout">
		/// Specifies the number of seconds before timing out; Default value is 30.
		/// </param>
		/// <returns>
		/// A collection of Urgency entities; if items were found the collection will be populated.
		/// </returns>
		protected virtual UrgencyCollection LoadCollection(
			UrgencyLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Method to get a collection of <see cref="Urgency"/> objects. 
		/// </summary>
		/// <param name="loadSpan">
		/// Used to specify which properties to load.
		/// </param>
		/// <param name="entityQuery">
		/// An Entity Query to select a subset of items to retrive
		/// </param>
		/// <param name="commandTimeout">
		/// Specifies the number of seconds before timing out; Default value is 30.
		/// </param>
		/// <param name="reTryOnSqlException">
		/// Specifies whether or not to retry this call if a SQL connection failure or deadlock is encountered
		/// </param>
		/// <returns>
		/// A collection of Urgency entities; if items were found the collection will be populated.
		/// </returns>
		private UrgencyCollection LoadCollection(
			UrgencyLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			UrgencyCollection collection = new UrgencyCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				// An empty result returns an empty collection, never null.
				if (reader != null && reader.Read())
				{
					// IsLoading is true only while rows are being added from the reader.
					collection.IsLoading = true;
					Urgency urgency = null;
					do
					{
						urgency = new Urgency(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						collection.Add(LoadFromReader(urgency, reader));
					}
					while (reader.Read());

					collection.IsLoading = false;
				}

				return collection;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)//Deadlock
				{
					//Select statment is safe (no side effects, i.e. duplicate rows)
					//in case of deadlock or connection error retry this operation again

					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(ex)),
						LogEntryLevel.Warning);
					
					//close prev reader
					if (reader != null)
					{
						reader.Close();
					}
					
					//retry
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				
				throw;
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}
		#endregion // LoadCollection
		
		#region Count

		/// <summary>
		/// Method to get the number of <see cref="Urgency"/> objects for a given entity query. 
		/// </summary>
		/// <param name="entityQuery">
		/// An Entity Query to select a subset of items to retrive.
		/// </param>
		/// <param name="includePendingDeletion">
		/// Indicates if pendingdeletion wants to be in the pool of deletable urgencies.
		/// </param>
		/// <returns>
		/// The number of Urgency entities found for the given entity query.
		/// </returns>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
		{
			if(entityQuery != null){
				return GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
			}else{
				// With no query there is no SqlTimeout to read, so 30 seconds is used.
				return GetCollectionCount(entityQuery, includePendingDeletion, 30);
			}

		}

		/// <summary>
		/// Method to get the number of <see cref="Urgency"/> objects for a given entity query. 
		/// </summary>
		/// <param name="entityQuery">
		/// An Entity Query to select a subset of items to retrive.
		/// </param>
		/// <param name="includePendingDeletion">
		/// Indicates if pendingdeletion wants to be in the pool of deletable urgencies.
		/// </param>
		/// <param name="commandTimeout">
		/// Specifies the number of seconds before timing out; Default value is 30.
		/// </param>
		/// <returns>
		/// The number of Urgency entities found for the given entity query.
		/// </returns>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
		}

		/// <summary>
		/// Method to get the number of <see cref="Urgency"/> objects for a given entity query. 
		/// </summary>
		/// <param name="entityQuery">
		/// An Entity Query to select a subset of items to retrive
		/// </param>
		/// <param name="commandTimeout">
		/// Specifies the number of seconds before timing out; Default value is 30.
		/// </param>
		/// <param name="reTryOnSqlException">
		/// Specifies whether or not to retry this call if a SQL connection failure or deadlock is encountered
		/// </param>
		/// <returns>
		/// The number of Urgency entities found for the given entity query.
		/// </returns>
		private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder command = new StringBuilder();
			command.AppendFormat(
				"SELECT COUNT({0}.{1}) FROM {0}",
				DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// Excludes urgencies flagged for pending deletion. When a query is given, the
			// condition is appended to the caller's EntityQuery, which keeps it after this call.
			if (includePendingDeletion == false)
			{
				if (entityQuery != null)
				{
					entityQuery.CustomWhereCondition += string.Format("{0}{1}.{2} != 1 ", string.IsNullOrEmpty(entityQuery.CustomWhereCondition) ? " " : " AND ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				}
				else
				{
					// Without a query there is no where clause to extend, so the WHERE is written
					// directly. Example: "SELECT COUNT(URGENCY.ID) FROM URGENCY WHERE
					// URGENCY.PENDING_DELETION != 1 ".
					command.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				}
			}
			
			if(entityQuery != null)
			{
				// The join must come before the resolved where clause, and both must follow FROM.
				command.Append(entityQuery.GetJoinStatement(null));
				command.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, command.ToString(), commandTimeout);
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)//Deadlock
				{
					//Select statment is safe (no side effects, i.e. duplicate rows)
					//in case of deadlock or connection error retry this operation again

					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(ex)),
						LogEntryLevel.Warning);
					
					//retry
					return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
				}
				
				throw;
			}
		}
		#endregion // Count

		#region GetSelectStatement

		/// <summary>
		/// Returns an IDataReader for the given load span and entity query.
		/// </summary>
		/// <param name="loadSpan">
		/// The load span to get the data for.
		/// </param>
		/// <param name="entityQuery">
		/// The query used to filter entities.
		/// </param>
		/// <returns>
		/// An IDataReader that can be used to load entities.
		/// </returns>
		protected IDataReader GetReader(UrgencyLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Always uses 30 seconds, whatever the query's SqlTimeout.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Returns an IDataReader for the given load span and entity query.
		/// </summary>
		/// <param name="loadSpan">
		/// The load span to get the data for.
		/// </param>
		/// <param name="entityQuery">
		/// The query used to filter entities.
		/// </param>
		/// <param name="commandTimeout">
		/// Wait time before terminating the attempt and generating an error. Default is 30 seconds
		/// </param>
		/// <returns>
		/// An IDataReader that can be used to load entities.
		/// </returns>
		protected IDataReader GetReader(UrgencyLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);
			// The reader is returned open. The caller owns it and must close it.
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
			return reader;
		}

		/// <summary>
		/// Loads an Urgency using the given reader.
		/// </summary>
		/// <param name="urgency">
		/// The urgency to set.
		/// </param>
		/// <param name="reader">
		/// The reader to use for setting the entity.
		/// </param>
		/// <returns>
		/// An urgency available via the IDataReader.
		/// </returns>
		protected Urgency LoadFromReader(Urgency urgency, IDataReader reader)
		{
			ValidateEntity(urgency,"urgency");

			if(urgency.LoadSpan.LoadProperties){
				urgency.SetLoadingStatus(true);

				// Dirty properties are skipped so unsaved edits are not overwritten by stored
				// values. GetColumnsToSelect applies the same rule, so change both together.
				if(urgency.LoadSpan.Name.Load && urgency.LoadSpan.Name.State != LoadSpanState.Dirty) urgency.Name = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Name, string.Empty);
				if(urgency.LoadSpan.Position.Load && urgency.LoadSpan.Position.State != LoadSpanState.Dirty) urgency.Position = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Position, 0);
				if(urgency.LoadSpan.PendingDeletion.Load && urgency.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty) urgency.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PendingDeletion, false);

				urgency.SetLoadingStatus(false);
			}

			
			return urgency;
		}
		
		/// <summary>
		/// Constructs a select statement handling paging if the specified in entityQuery.
		/// </summary>
		/// <param name="loadSpan">
		/// The load span.
		/// </param>
		/// <param name="entityQuery">
		/// An Entity Query to select a subset of items to retrive
		/// </param>
		protected string GetSelectStatement(UrgencyLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder selectCommand = new StringBuilder("SELECT ");
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			selectCommand.Append(columnsToSelect);
			
			// When paging, ROW_NUMBER orders by the sort expression, or by ID when none is given.
			if(entityQuery != null && entityQuery.EnablePaging){
				selectCommand.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if(string.IsNullOrEmpty(entityQuery.SortExpression)){
					selectCommand.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}else{
					selectCommand.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				selectCommand.Append(") as RowNum");
			}
			
			selectCommand.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
			
			if(entityQuery != null){
				selectCommand.Append(entityQuery.GetJoinStatement(null));
				selectCommand.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}
			
			// ORDER BY is added only when not paging. With paging, the order lives inside OVER(),
			// and an inner ORDER BY would be invalid in the derived table.
			if(entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging){
				selectCommand.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}
			
			if(entityQuery != null && entityQuery.EnablePaging){
				//wrap the whole query in outer query to provide rownumbers to resultset
				selectCommand.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// StartRowIndex is zero-based. Example: StartRowIndex 20 and MaximumRows 10 give
				// "BETWEEN 21 AND 30". The derived table is aliased URGENCY so the outer
				// "URGENCY."-prefixed columns still resolve.
				selectCommand.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
					DataDefinitionsBase.Table, (entityQuery.StartRowIndex+1).ToString(), (entityQuery.StartRowIndex+entityQuery.MaximumRows).ToString());
			}
			return selectCommand.ToString();
		}

		/// <summary>
		/// Returns the columns to be selected for the given load span.
		/// </summary>
		/// <param name="loadSpan">
		/// The load span to get the columns for.
		/// </param>
		/// <returns>
		/// The list of columns to be selected in order as expected by LoadFromReader.
		/// </returns>
		protected string GetColumnsToSelect(UrgencyLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();
			
			// ID is always selected first. Every loader reads it to construct the entity.
			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if(loadSpan.Name.Load && loadSpan.Name.State != LoadSpanState.Dirty) 
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Name);
			if(loadSpan.Position.Load && loadSpan.Position.State != LoadSpanState.Dirty) 
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Position);
			if(loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != LoadSpanState.Dirty) 
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);

			return columnsToSelect.ToString();
		}
		#endregion // GetSelectStatement

		/// <summary>
		/// Returns the first other urgency whose name equals this one ignoring case and which is
		/// not pending deletion, or null. Excluding the entity's own identifier means an unchanged
		/// name on update is not reported as a duplicate.
		/// </summary>
		internal virtual Urgency GetDuplicateEntity(Urgency urgency,
			UrgencyLoadSpan loadSpan)
		{
			ValidateEntity(urgency, "urgency", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			
			StringBuilder customWhereConditionBuilder = new StringBuilder();
			customWhereConditionBuilder.Append(DataDefinitionsBase.Identifier);
			customWhereConditionBuilder.Append(" != @identifier ");


			try
			{
				DataAccessService.AddParameter("@identifier",
				DataDefinitionsBase.IdentifierColumn, urgency.Identifier);

				DataAccessService.AddParameter("@Name",
					DataDefinitionsBase.NameColumn, urgency.Name);

				// LOWER on both sides makes the match case-insensitive whatever the column
				// collation, so "High" matches "HIGH".
				customWhereConditionBuilder.Append(" AND LOWER(");
				customWhereConditionBuilder.AppendFormat("[{0}]", DataDefinitionsBase.Name);
				customWhereConditionBuilder.Append(") = LOWER(@Name)");
				customWhereConditionBuilder.AppendFormat(" AND {0} != 1",DataDefinitionsBase.PendingDeletion);

				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = customWhereConditionBuilder.ToString();
				
				reader = GetReader(loadSpan, entityQuery);
					
				if (reader != null && reader.Read())
				{
					Urgency urgencyFound = new Urgency(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(urgencyFound, reader);
				}
				
				return null;
			}
			finally
			{
				// Parameters are cleared before the reader is closed, on every path.
				DataAccessService.ClearParameters();

				if(reader != null)
					reader.Close();
			}
		}

		/// <summary>
		/// This class should be extended and setup by any child Provider classes managing the
		/// <see cref="Urgency"/> entity. 
		/// Using these definitions will retrieve the data from the database.
		/// </summary>
		/// <remarks>
		/// <b>Note:</b>
		/// This class should not be modified because it may be regenerated in the future.
		/// <br />
		/// Definition conventions:
		/// <c><![CDATA[ 
		/// 	public static readonly ColumnInfo NameColumn  = new ColumnInfo(DataDefinitions.Table.COLUMN_NAME, ParameterType.TerminalDefinedType);
		/// 	public const string Name = "PROPERTY_NAME";
		/// ]]></c>
		/// </remarks>
		internal class DataDefinitionsBase
		{
			/// <summary />
			public const string Table = "URGENCY";
			
			//Definition for bulk properties
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			/// <summary>
			/// NAME holds at most 20 characters.
			/// </summary>
			public static readonly ColumnInfo NameColumn = new ColumnInfo("NAME", ParameterType.StringVariableLength, 20);
			public static readonly ColumnInfo PositionColumn = new ColumnInfo("POSITION", ParameterType.Int32);
			public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo("PENDING_DELETION", ParameterType.Bit, 1);
			
			/// <summary />
			public const string Identifier = "ID";
			/// <summary />
			public const string Name = "NAME";
			/// <summary />
			public const string Position = "POSITION";
			/// <summary />
			public const string PendingDeletion = "PENDING_DELETION";
			/// <summary>
			/// This method resolves and returns a supported property name wrapped 
			/// within a valid database reference.
			/// This method throws an exception if a supported property name cannot 
			/// be found in the valueContainingPropertyName argument.
			/// </summary>
			/// <param name="valueContainingPropertyName">
			/// The property name to be resolved followed by optional operand or condition information.
			/// </param>
			/// <param name="tableAlias">
			/// Alias to the table that must be used, when table alias value is empty a default one is used.
			/// </param>
			/// <returns>
			/// The resolved property value which is wrapped in a database reference with optional operand or condition information.
			/// </returns>
			/// <remarks>
			/// Allows support for sorting with multiple fields.
			/// </remarks>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias){

				// An empty alias falls back to the table name.
				if(string.IsNullOrEmpty(tableAlias))
					tableAlias = Table;

				string table = tableAlias + ".";
				// The property name must come first, alone or followed by a space. Example: "Name
				// DESC" with no alias becomes "URGENCY.NAME DESC". Replace changes every
				// occurrence in the text.
				if(valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier ")){
					return valueContainingPropertyName.Replace("Identifier", table + Identifier); 
				}else if(valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name ")){
					return valueContainingPropertyName.Replace("Name", table + Name); 
				}else if(valueContainingPropertyName.Equals("Position") || valueContainingPropertyName.StartsWith("Position ")){
					return valueContainingPropertyName.Replace("Position", table + Position); 
				}else if(valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion ")){
					return valueContainingPropertyName.Replace("PendingDeletion", table + PendingDeletion); 
				}
				// Any other property name throws, so sort and where text may refer only to these
				// four properties.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}
	}
}

using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
	#region MobileSearchProviderBase Class

	/// <summary>
	/// This class implements the DataAccess layer specific for the MobileSearch entity.
	/// </summary>
	///	<remarks>This class handles communication and database operations.</remarks>
	internal abstract class MobileSearchProviderBase : ProviderBase
	{
		#region Methods

		#region Reader Get
		
		/// <summary>
		/// Reads an entity from the database based on the specified entity identifier.
		/// </summary>
		/// <param name="identifier">The entity identifier.</param>
		/// <param name="loadSpan">Defines which properties should be loaded for the entity.</param>
		/// <returns>
		/// A MobileSearch that represents
		/// the specified entity identifier. 
		/// </returns>
		internal virtual MobileSearch Get(int identifier, MobileSearchLoadSpan loadSpan)
		{
			// The entity is created with this identifier and load span and then filled. A missing
			// row throws EntryNotFoundException from Load.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
		
			MobileSearch mobileSearch = new MobileSearch(identifier, loadSpan);
			return Load(mobileSearch);
		}

		/// <summary>
		/// Reads all properties for a specified <see cref="MobileSearch"/>.
		/// </summary>
		/// <param name="mobileSearch">The <see cref="MobileSearch"/> to fill.</param>
		internal virtual void Fill(MobileSearchBase mobileSearch)
		{
			Load(mobileSearch);
		}

		#endregion

		#region Insert

		/// <summary>
		/// Inserts a new entity record into the base database.
		/// </summary>
		/// <param name="mobileSearch">The <see cref="MobileSearch"/> to insert.</param>
		internal virtual void Insert(MobileSearch mobileSearch)
		{
			Insert(mobileSearch, true);
		}

		/// <summary>
		/// Inserts a new entity record into the base database.
		/// </summary>
		/// <param name="mobileSearch">The <see cref="MobileSearch"/> to insert.</param>
		/// <param name="reTryOnSqlException">If a SQL deadlock or connection error
		/// occurs, a value of true will make the method re-try the
		/// insert statement once before throwing an exception.</param>
		private void Insert(MobileSearch mobileSearch, bool reTryOnSqlException)
		{
			// Insert sends only the fields the load span marks Dirty, then stores the new identity
			// on the entity.
			ValidateEntity(mobileSearch, "mobileSearch", false);
			ValidateLoadSpan(mobileSearch.LoadSpan, "mobileSearch.LoadSpan");
			
			int newIdentifier = 0;

			try
			{
				StringBuilder insert = new StringBuilder("INSERT INTO MOBILE_SEARCHES");

				if (mobileSearch.LoadSpan.IsDirty)
				{
					insert.Append(" (");
					StringBuilder values = new StringBuilder(" VALUES (");

					if (mobileSearch.LoadSpan.Name.State == LoadSpanState.Dirty)
					{
						if (mobileSearch.Name == null)
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, mobileSearch.Name);
						insert.AppendFormat("[{0}],", DataDefinitionsBase.Name); 
						values.Append("@Name,");
					}
					if (mobileSearch.LoadSpan.DefaultSortPropertyName.State == LoadSpanState.Dirty)
					{
						if (mobileSearch.DefaultSortPropertyName == null)
							DataAccessService.AddParameter("@DefaultSortPropertyName", DataDefinitionsBase.DefaultSortPropertyNameColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@DefaultSortPropertyName", DataDefinitionsBase.DefaultSortPropertyNameColumn, mobileSearch.DefaultSortPropertyName);
						insert.AppendFormat("[{0}],", DataDefinitionsBase.DefaultSortPropertyName); 
						values.Append("@DefaultSortPropertyName,");
					}
					if (mobileSearch.LoadSpan.SortAscending.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SortAscending", DataDefinitionsBase.SortAscendingColumn, mobileSearch.SortAscending);
						insert.AppendFormat("[{0}],", DataDefinitionsBase.SortAscending); 
						values.Append("@SortAscending,");
					}
					if (mobileSearch.LoadSpan.SearchFiltersXml.State == LoadSpanState.Dirty)
					{
						if (mobileSearch.SearchFiltersXml == null)
							DataAccessService.AddParameter("@SearchFiltersXml", DataDefinitionsBase.SearchFiltersXmlColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@SearchFiltersXml", DataDefinitionsBase.SearchFiltersXmlColumn, mobileSearch.SearchFiltersXml);
						insert.AppendFormat("[{0}],", DataDefinitionsBase.SearchFiltersXml); 
						values.Append("@SearchFiltersXml,");
					}
					if (mobileSearch.LoadSpan.EntityType.State == LoadSpanState.Dirty)
					{
						// EntityType is stored in an Int32 column, so the enum is passed as its
						// integer value.
						DataAccessService.AddParameter("@EntityType", DataDefinitionsBase.EntityTypeColumn, (int)mobileSearch.EntityType);
						insert.AppendFormat("[{0}],", DataDefinitionsBase.EntityType); 
						values.Append("@EntityType,");
					}
					if (mobileSearch.LoadSpan.Owner.State == LoadSpanState.Dirty)
					{
						// An owner that is null or not yet saved has no identifier to store, so
						// the column is written as NULL.
						if (mobileSearch.Owner == null || mobileSearch.Owner.IsNew)
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, mobileSearch.Owner.Identifier);
						insert.AppendFormat("[{0}],", DataDefinitionsBase.OwnerIdentifier); 
						values.Append("@OwnerIdentifier,");
					}

					// Each dirty field appends "column," and "@param,", so the trailing comma of
					// both lists is removed before the lists are closed.
					insert.Remove(insert.Length-1, 1);
					values.Remove(values.Length-1, 1);
					values.Append(")");
					insert.Append(")");
					insert.Append(values.ToString());
				}
				else
				{
					// When no field is dirty, the row is created from the table's column defaults.
					insert.Append(" DEFAULT VALUES");
				}

				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// SCOPE_IDENTITY returns the identity generated by this INSERT's scope, and it is
				// read back through the output parameter. The 4 is the byte size of an Int32.
				insert.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, insert.ToString());

				DataAccessService.GetParameterValue("@identifier", out newIdentifier);
			}
			catch (SqlException sqlException)
			{
				// Error 1205 is the SQL Server deadlock-victim error, and only that number is
				// retried. The recursive call passes false, so a second deadlock is rethrown
				// instead of retried again.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					// Parameters accumulate on the shared DataAccessService, and the retry adds
					// the same names again, so they are cleared first to avoid duplicate
					// parameters.
					DataAccessService.ClearParameters();
					Insert(mobileSearch, false);
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// This runs on success, on failure and after the retry, so no parameter from this
				// statement reaches the next command.
				DataAccessService.ClearParameters();
			}

			mobileSearch.SetIdentifier(newIdentifier);
		}

		#endregion

		#region Update

		/// <summary>
		/// Updates the information for an existing entity.
		/// </summary>
		/// <param name="mobileSearch">The <see cref="MobileSearch"/> to update.</param>
		internal virtual void Update(MobileSearch mobileSearch)
		{
			Update(mobileSearch, true);
		}

		/// <summary>
		/// Updates the information for an existing entity.
		/// </summary>
		/// <param name="mobileSearch">The <see cref="MobileSearch"/> to update.</param>
		/// <param name="reTryOnSqlException">If a SQL deadlock or connection error
		/// occurs, a value of true will make the method re-try the
		/// update statement once before throwing an exception.</param>
		private void Update(MobileSearch mobileSearch, bool reTryOnSqlException)
		{
			// Update writes only the fields the load span marks Dirty.
			ValidateEntity(mobileSearch, "mobileSearch");
			ValidateLoadSpan(mobileSearch.LoadSpan, "mobileSearch.LoadSpan");  
             
			// If no base field is dirty, no statement is sent at all.
			if (!mobileSearch.LoadSpan.IsBaseDirty)
				return;

			StringBuilder update = new StringBuilder("UPDATE MOBILE_SEARCHES SET ");
			

			try
			{
				if (mobileSearch.LoadSpan.Name.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, mobileSearch.Name);
					update.AppendFormat("[{0}]{1}", DataDefinitionsBase.Name, " = @Name,");
				}
				if (mobileSearch.LoadSpan.DefaultSortPropertyName.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@DefaultSortPropertyName", DataDefinitionsBase.DefaultSortPropertyNameColumn, mobileSearch.DefaultSortPropertyName);
					update.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultSortPropertyName, " = @DefaultSortPropertyName,");
				}
				if (mobileSearch.LoadSpan.SortAscending.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SortAscending", DataDefinitionsBase.SortAscendingColumn, mobileSearch.SortAscending);
					update.AppendFormat("[{0}]{1}", DataDefinitionsBase.SortAscending, " = @SortAscending,");
				}
				if (mobileSearch.LoadSpan.SearchFiltersXml.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SearchFiltersXml", DataDefinitionsBase.SearchFiltersXmlColumn, mobileSearch.SearchFiltersXml);
					update.AppendFormat("[{0}]{1}", DataDefinitionsBase.SearchFiltersXml, " = @SearchFiltersXml,");
				}
				if (mobileSearch.LoadSpan.EntityType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@EntityType", DataDefinitionsBase.EntityTypeColumn, (int)mobileSearch.EntityType);
					update.AppendFormat("[{0}]{1}", DataDefinitionsBase.EntityType, " = @EntityType,");
				}
				if (mobileSearch.LoadSpan.Owner.State == LoadSpanState.Dirty)
				{
					// A new, unsaved owner is written as NULL because it has no identifier yet.
					if (mobileSearch.Owner.IsNew)
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, mobileSearch.Owner.Identifier);
					update.AppendFormat("[{0}]{1}", DataDefinitionsBase.OwnerIdentifier, " = @OwnerIdentifier,");
				}

				update.Remove(update.Length-1, 1);

				// Only the dirty columns are in the SET list, and the row is matched on ID using
				// the entity's own identifier.
				update.Append(" WHERE ID = @identifier");

				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, mobileSearch.Identifier);

				DataAccessService.Execute(CommandType.Text, update.ToString());
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					DataAccessService.ClearParameters();
					Update(mobileSearch, false);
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
		
		#endregion

		#region Load
		
		#region Entity Load
		
		/// <summary>
		/// Reads a record from the database and assigns the values to the entity business object
		/// to set its property values.
		/// </summary>
		/// <param name="mobileSearch">The <see cref="MobileSearchBase"/>
		/// where the record's field values will be assigned.</param>
		protected MobileSearch Load(MobileSearchBase mobileSearch)
		{
			ValidateEntity(mobileSearch, "mobileSearch");
			
			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			try
			{
				// The @identifier parameter is added before the read, so the command built in
				// GetReader picks it up. The select retry below does not clear parameters, so the
				// value is still present on the second attempt.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, mobileSearch.Identifier);
			
				return Load(mobileSearch, entityQuery);
			}
			finally
			{
				// The parameter is cleared only after the reader has been consumed and closed
				// inside Load.
				DataAccessService.ClearParameters();
			}
		}
		
		/// <summary>
		/// Reads a record from the database and assigns the values to the entity business object
		/// to set its property values.
		/// </summary>
		/// <param name="mobileSearch">The <see cref="MobileSearchBase"/>
		/// where the record's field values will be assigned.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> that represents query information.</param>
		protected MobileSearch Load(MobileSearchBase mobileSearch, EntityQuery entityQuery)
		{
			return Load(mobileSearch, entityQuery, true);
		}
		
		/// <summary>
		/// Reads a record from the database and assigns the values to the entity business object
		/// to set its property values.
		/// </summary>
		/// <param name="mobileSearch">The <see cref="MobileSearchBase"/>
		/// where the record's field values will be assigned.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> that represents query information.</param>
		/// <param name="reTryOnSqlException">If a SQL deadlock or connection error
		/// occurs, a value of true will make the method re-try the
		/// select statement once before throwing an exception.</param>
		private MobileSearch Load(MobileSearchBase mobileSearch, EntityQuery entityQuery, bool reTryOnSqlException)
		{
		    ValidateEntity(mobileSearch, "mobileSearch");

			IDataReader reader = null;

			try
			{
				reader = GetReader(mobileSearch.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					return LoadFromReader((MobileSearch)mobileSearch, reader);
				}
				else
				{
					// Unlike the load-span overload, which returns null, loading into an existing
					// entity treats a missing row as an error. The identifier is attached to the
					// exception.
					EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					exception.AdditionalInformation.Add("Identifier", mobileSearch.Identifier.ToString());
					throw exception;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					// The failed reader is closed before the retry opens a new one. The finally
					// block closes it again.
					if (reader != null)
						reader.Close();

					return Load(mobileSearch, entityQuery, false);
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
		/// Reads a record from the database and assigns the values to the entity business object
		/// to set its property values.
		/// </summary>
		/// <param name="loadSpan">A <see cref="MobileSearchLoadSpan"/> that represents the
		/// properties that should be loaded from the database.</param>
		/// <param name="entityQuery">Defines an <see cref="EntityQuery"/> object that represents
		/// query information.</param>
		/// <returns>A <see cref="MobileSearch"/> instance.</returns>
		protected MobileSearch Load(MobileSearchLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Reads a record from the database and assigns the values to the entity business object
		/// to set its property values.
		/// </summary>
		/// <param name="loadSpan">A <see cref="MobileSearchLoadSpan"/> that represents the
		/// properties that should be loaded from the database.</param>
		/// <param name="entityQuery">Defines an <see cref="EntityQuery"/> object that represents
		/// query information.</param>
		/// <param name="reTryOnSqlException">If a SQL deadlock or connection error
		/// occurs, a value of true will make the method re-try the
		/// select statement once before throwing an exception.</param>
		/// <returns>A <see cref="MobileSearch"/> instance.</returns>
		private MobileSearch Load(MobileSearchLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The new entity takes its identifier from the row itself. A NULL ID falls
					// back to 0.
					return LoadFromReader(new MobileSearch(
						DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				else
				{
					// No matching row gives null here rather than an exception.
					return null;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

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

		#endregion
		
		#region Collection Load

		/// <summary>
		/// Reads multiple records from the database and assigns the values to a 
		/// <see cref="MobileSearchCollection" /> containing <see cref="MobileSearch" /> objects.
		/// </summary>
		/// <param name="loadSpan">A <see cref="MobileSearchLoadSpan"/> that represents the
		/// properties that should be loaded from the database.</param>
		/// <param name="entityQuery">Defines an <see cref="EntityQuery"/> object that represents
		/// query information.</param>
		/// <returns>A <see cref="MobileSearchCollection"/> instance.</returns>
		protected virtual MobileSearchCollection LoadCollection(MobileSearchLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Without a query, a 30-second command timeout is used. Otherwise the query's
			// SqlTimeout applies.
			if (entityQuery != null)
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			else
				return LoadCollection(loadSpan, entityQuery, 30);

		}

		/// <summary>
		/// Reads multiple records from the database and assigns the values to a 
		/// <see cref="MobileSearchCollection" /> containing <see cref="MobileSearch" /> objects.
		/// </summary>
		/// <param name="loadSpan">A <see cref="MobileSearchLoadSpan"/> that represents the
		/// properties that should be loaded from the database.</param>
		/// <param name="entityQuery">Defines an <see cref="EntityQuery"/> object that represents
		/// query information.</param>
		/// <param name="commandTimeout">Determines the amount of time, in seconds, before the command should timeout.</param>
		/// <returns>A <see cref="MobileSearchCollection"/> instance.</returns>
		protected virtual MobileSearchCollection LoadCollection(MobileSearchLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Reads multiple records from the database and assigns the values to a 
		/// <see cref="MobileSearchCollection" /> containing <see cref="MobileSearch" /> objects.
		/// </summary>
		/// <param name="loadSpan">A <see cref="MobileSearchLoadSpan"/> that represents the
		/// properties that should be loaded from the database.</param>
		/// <param name="entityQuery">Defines an <see cref="EntityQuery"/> object that represents
		/// query information.</param>
		/// <param name="commandTimeout">Determines the amount of time, in seconds, before the command should timeout.</param>
		/// <param name="reTryOnSqlException">If a SQL deadlock or connection error
		/// occurs, a value of true will make the method re-try the
		/// select statement once before throwing an exception.</param>
		/// <returns>A <see cref="MobileSearchCollection"/> instance.</returns>
		private MobileSearchCollection LoadCollection(MobileSearchLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			MobileSearchCollection mobileSearchCollection = new MobileSearchCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				// An empty result returns an empty collection, never null.
				if (reader != null && reader.Read())
				{
					// IsLoading is set to true only while rows are being added, and set back to
					// false after the last row.
					mobileSearchCollection.IsLoading = true;
					
					MobileSearch mobileSearch = null;
					do
					{
         				mobileSearch = new MobileSearch(
							DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

						mobileSearchCollection.Add(LoadFromReader(mobileSearch, reader));
					} 
					while (reader.Read());
					
					mobileSearchCollection.IsLoading = false;
				}

				return mobileSearchCollection;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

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
		
		#endregion
		
		#region GetCollectionCount

		/// <summary>
		/// Gets the number of entities in the collection based on the criteria.
		/// </summary>
		/// <param name="entityQuery">Defines an <see cref="EntityQuery"/> object that represents query information.</param>
		/// <returns>The number of entities identifiers in the collection.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			else
				return GetCollectionCount(entityQuery, 30);
		}

		/// <summary>
		/// Gets the number of entities in the collection based on the criteria.
		/// </summary>
		/// <param name="entityQuery">Defines an <see cref="EntityQuery"/> object that represents query information.</param>
		/// <param name="commandTimeout">Determines the amount of time, in seconds, before the command should timeout.</param>
		/// <returns>The number of entities identifiers in the collection.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Gets the number of entities in the collection based on the criteria.
		/// </summary>
		/// <param name="entityQuery">Defines an <see cref="EntityQuery"/> object that represents query information.</param>
		/// <param name="commandTimeout">Determines the amount of time, in seconds, before the command should timeout.</param>
		/// <param name="reTryOnSqlException">If a SQL deadlock or connection error
		/// occurs, a value of true will make the method re-try the
		/// count statement once before throwing an exception.</param>
		/// <returns>The number of entities identifiers in the collection.</returns>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder select = new StringBuilder();
			
			// This counts every row matching the query's joins and WHERE clause. Sorting and
			// paging are not applied.
			select.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}",
				DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				select.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				select.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// COUNT returns an int in SQL Server, so the scalar is unboxed directly.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, select.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}	
		}
		
		#endregion
		
		#region Common Load Methods
		
		/// <summary>
		/// Gets an <see cref="IDataReader"/> with the information to load
		/// <see cref="MobileSearch"/> objects.
		/// </summary>
		/// <param name="loadSpan">A <see cref="MobileSearchLoadSpan"/> that represents the
		/// properties that should be loaded from the database.</param>
		/// <param name="entityQuery">Defines an <see cref="EntityQuery"/> object that represents
		/// query information.</param>
		/// <returns>A <see cref="IDataReader"/> that represents the information
		/// to load the object from.</returns>
		protected IDataReader GetReader(MobileSearchLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Without a timeout argument, the command uses 30 seconds.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Gets an <see cref="IDataReader"/> with the information to load
		/// <see cref="MobileSearch"/> objects.
		/// </summary>
		/// <param name="loadSpan">A <see cref="MobileSearchLoadSpan"/> that represents the
		/// properties that should be loaded from the database.</param>
		/// <param name="entityQuery">Defines an <see cref="EntityQuery"/> object that represents
		/// query information.</param>
		/// <param name="commandTimeout">Determines the amount of time, in seconds, before the command should timeout.</param>
		/// <returns>A <see cref="IDataReader"/> that represents the information
		/// to load the object from.</returns>
		protected IDataReader GetReader(MobileSearchLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			string select = GetSelectStatement(loadSpan, entityQuery);

			DataAccessService.Execute(CommandType.Text, select, out reader, commandTimeout);

			return reader;
		}

		/// <summary>
		/// Takes the properties from the IDataReader object and assigns them to the
		/// <see cref="MobileSearch"/>.
		/// </summary>
		/// <param name="mobileSearch">The <see cref="MobileSearch"/> to load.</param>
		/// <param name="reader">An <see cref="IDataReader"/> that represents the information to load the object.</param>
		/// <returns>A <see cref="MobileSearch"/> object.</returns>
		protected MobileSearch LoadFromReader(MobileSearch mobileSearch, IDataReader reader)
		{
			ValidateEntity(mobileSearch, "mobileSearch");

			// Each field is read only when the load span asks for it and the field is not Dirty,
			// so unsaved edits on the entity are not overwritten by database values. This
			// condition must match GetColumnsToSelect, or a column will be read that was never
			// selected.
			if (mobileSearch.LoadSpan.LoadProperties)
			{
				// Assignments are made between SetLoadingStatus(true) and SetLoadingStatus(false)
				// so the entity knows the values come from the database.
				mobileSearch.SetLoadingStatus(true);

				if (mobileSearch.LoadSpan.Name.Load && mobileSearch.LoadSpan.Name.State != LoadSpanState.Dirty)
				{
					// A NULL column falls back to the given default: an empty string, false or 0.
					mobileSearch.Name = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Name, string.Empty);
				}
				if (mobileSearch.LoadSpan.DefaultSortPropertyName.Load && mobileSearch.LoadSpan.DefaultSortPropertyName.State != LoadSpanState.Dirty)
				{
					mobileSearch.DefaultSortPropertyName = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultSortPropertyName, string.Empty);
				}
				if (mobileSearch.LoadSpan.SortAscending.Load && mobileSearch.LoadSpan.SortAscending.State != LoadSpanState.Dirty)
				{
					mobileSearch.SortAscending = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SortAscending, false);
				}
				if (mobileSearch.LoadSpan.SearchFiltersXml.Load && mobileSearch.LoadSpan.SearchFiltersXml.State != LoadSpanState.Dirty)
				{
					mobileSearch.SearchFiltersXml = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SearchFiltersXml, string.Empty);
				}
				if (mobileSearch.LoadSpan.EntityType.Load && mobileSearch.LoadSpan.EntityType.State != LoadSpanState.Dirty)
				{
					mobileSearch.EntityType = (EntityTypes)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EntityType, 0);
				}
				{
					int ownerIdentifier = 0;
					if (mobileSearch.LoadSpan.Owner.Load && mobileSearch.LoadSpan.Owner.State != LoadSpanState.Dirty)
					{
						ownerIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OwnerIdentifier, 0);

						// The existing Owner object is kept when the stored identifier matches it.
						// A 0 or NULL ID_OWNER gives an empty SupportRepresentative rather than
						// null.
						if (ownerIdentifier > 0)
						{
							if (ownerIdentifier != mobileSearch.Owner.Identifier)
								mobileSearch.Owner = new SupportRepresentative(ownerIdentifier);
						}
						else
							mobileSearch.Owner = new SupportRepresentative();
					}
				}

				mobileSearch.SetLoadingStatus(false);
			}

			return mobileSearch;
		}

		#endregion
		
		#region Select

		#region GetSelectStatement

		/// <summary>
		/// Gets the Select Statement to use when reading information from the database.
		/// </summary>
		/// <param name="loadSpan">A <see cref="MobileSearchLoadSpan"/> that represents the
		/// properties that should be loaded from the database.</param>
		/// <param name="entityQuery">Defines an <see cref="EntityQuery"/> object that represents
		/// query information.</param>
		/// <returns>A string containing the Select Statement.</returns>
		protected string GetSelectStatement(MobileSearchLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder select = new StringBuilder("SELECT ");
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			select.Append(columnsToSelect);
			
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				select.Append(", ROW_NUMBER() OVER(ORDER BY ");
				
				// With no sort expression, rows are numbered by ID so that paging still has a
				// defined ordering.
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
					select.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				else
					select.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				
				select.Append(") as RowNum");
			}
			
			select.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				select.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				select.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}
			
			// ORDER BY is added only when paging is off. When paging is on, the sort expression
			// goes into ROW_NUMBER() OVER instead, since SQL Server does not accept ORDER BY
			// inside a derived table without TOP.
			if (entityQuery != null &&!string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				select.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// When paging is on, the query built so far becomes a derived table aliased with
				// the table name, so the outer SELECT can reuse the same table-prefixed column
				// list. For example, StartRowIndex 20 and MaximumRows 10 give RowNum BETWEEN 21
				// AND 30, because ROW_NUMBER starts at 1 while StartRowIndex starts at 0.
				select.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				select.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
					DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}
			
			return select.ToString();
		}

		/// <summary>
		/// Gets the select statement to use when reading information from the database.
		/// </summary>
		/// <param name="loadSpan">A <see cref="MobileSearchLoadSpan"/> that represents the
		/// properties that should be loaded from the database.</param>
		/// <returns>A string containing the Select Statement.</returns>
		protected string GetColumnsToSelect(MobileSearchLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();
			
			// ID is always selected first, whatever the load span says, because readers build each
			// MobileSearch from it.
			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// Columns are selected under the same Load and not-Dirty rule that LoadFromReader uses
			// to read them.
			if (loadSpan.Name.Load && loadSpan.Name.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]",	DataDefinitionsBase.Table, DataDefinitionsBase.Name);
			}
			if (loadSpan.DefaultSortPropertyName.Load && loadSpan.DefaultSortPropertyName.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]",	DataDefinitionsBase.Table, DataDefinitionsBase.DefaultSortPropertyName);
			}
			if (loadSpan.SortAscending.Load && loadSpan.SortAscending.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]",	DataDefinitionsBase.Table, DataDefinitionsBase.SortAscending);
			}
			if (loadSpan.SearchFiltersXml.Load && loadSpan.SearchFiltersXml.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]",	DataDefinitionsBase.Table, DataDefinitionsBase.SearchFiltersXml);
			}
			if (loadSpan.EntityType.Load && loadSpan.EntityType.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]",	DataDefinitionsBase.Table, DataDefinitionsBase.EntityType);
			}
			if (loadSpan.Owner.Load && loadSpan.Owner.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]",	DataDefinitionsBase.Table, DataDefinitionsBase.OwnerIdentifier);
			}

			return columnsToSelect.ToString();
		}

		#endregion
		
		#endregion
		
		#endregion
		
		#endregion

		#region DataDefinitions Class

		/// <summary>
		/// Holds the table and column names and parameter definitions for MOBILE_SEARCHES, together
		/// with the helpers that map property names in where and sort expressions to columns and
		/// joins.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Table Name

			public const string Table = "MOBILE_SEARCHES";

			#endregion
			#region Column Names and ColumnInfo

			public const string Identifier = "ID";
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(DataDefinitionsBase.Identifier, ParameterType.Int32);
			public const string Name = "NAME";
			/// <summary>
			/// NAME and DEFAULT_SORT_PROPERTY_NAME are sent as fixed-length ANSI strings of 50
			/// characters.
			/// </summary>
			public static readonly ColumnInfo NameColumn = new ColumnInfo(DataDefinitionsBase.Name, ParameterType.AnsiStringFixedLength, 50);
			public const string DefaultSortPropertyName = "DEFAULT_SORT_PROPERTY_NAME";
			public static readonly ColumnInfo DefaultSortPropertyNameColumn = new ColumnInfo(DataDefinitionsBase.DefaultSortPropertyName, ParameterType.AnsiStringFixedLength, 50);
			public const string SortAscending = "SORT_ASCENDING";
			public static readonly ColumnInfo SortAscendingColumn = new ColumnInfo(DataDefinitionsBase.SortAscending, ParameterType.Boolean, 1);
			public const string SearchFiltersXml = "SEARCH_FILTERS";
			/// <summary>
			/// SEARCH_FILTERS is an ANSI string with no length given.
			/// </summary>
			public static readonly ColumnInfo SearchFiltersXmlColumn = new ColumnInfo(DataDefinitionsBase.SearchFiltersXml, ParameterType.AnsiString);
			public const string EntityType = "ENTITY_TYPE";
			public static readonly ColumnInfo EntityTypeColumn = new ColumnInfo(DataDefinitionsBase.EntityType, ParameterType.Int32);
			public const string OwnerIdentifier = "ID_OWNER";
			public static readonly ColumnInfo OwnerIdentifierColumn = new ColumnInfo(DataDefinitionsBase.OwnerIdentifier, ParameterType.Int32);

			#endregion

			#region ResolvePropertyName

			/// <summary>
			/// Returns the property name with the table alias.
			/// </summary>
			/// <param name="valueContainingPropertyName">The value containing the property name to be resolved in the query.</param>
			/// <param name="tableAlias">The table alias to use for the property name.</param>
			/// <returns>The property name with the table alias.</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// Without an alias, names are prefixed with the table name itself, which is also
				// the alias used for the paged derived table.
				if (string.IsNullOrEmpty(tableAlias))
					tableAlias = Table;

				string tableDotted = tableAlias + ".";

				// An "Owner." path is resolved by the support representative definitions against
				// the alias "<representative table>__ID_OWNER". That alias must stay identical to
				// the one AddJoinsForPropertyName creates, or the resolved column will not match
				// any joined table.
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table,OwnerIdentifier));
				}
				else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", tableDotted + Identifier);
				}
				else if (valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
				{
					return valueContainingPropertyName.Replace("Name", tableDotted + Name);
				}
				else if (valueContainingPropertyName.Equals("DefaultSortPropertyName") || valueContainingPropertyName.StartsWith("DefaultSortPropertyName "))
				{
					return valueContainingPropertyName.Replace("DefaultSortPropertyName", tableDotted + DefaultSortPropertyName);
				}
				else if (valueContainingPropertyName.Equals("SortAscending") || valueContainingPropertyName.StartsWith("SortAscending "))
				{
					return valueContainingPropertyName.Replace("SortAscending", tableDotted + SortAscending);
				}
				else if (valueContainingPropertyName.Equals("SearchFiltersXml") || valueContainingPropertyName.StartsWith("SearchFiltersXml "))
				{
					return valueContainingPropertyName.Replace("SearchFiltersXml", tableDotted + SearchFiltersXml);
				}
				else if (valueContainingPropertyName.Equals("EntityType") || valueContainingPropertyName.StartsWith("EntityType "))
				{
					return valueContainingPropertyName.Replace("EntityType", tableDotted + EntityType);
				}
				else
					throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
			
			#endregion

			#region AddJoinsForPropertyName
			
			/// <summary>
			/// Adds joins to the SQL query based on the value containing the property name.
			/// </summary>
			/// <param name="valueContainingPropertyName">The value containing the property name to be resolved in the query.</param>
			/// <param name="joins">The joins to be added to the SQL query.</param>
			/// <param name="innerJoin">If true it assumes an INNER JOIN otherwise it forces an outer join.</param>
			/// <param name="tableAlias">The table alias to use for the property name.</param>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
					tableAlias = Table;
				
				// Only "Owner." paths need a join, and other properties add nothing. The join
				// links this table's ID_OWNER to the alias's ID, using INNER when innerJoin is
				// true and LEFT OUTER otherwise.
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					string joinTableAlias = string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table,OwnerIdentifier);
				
					// A join is added only if no existing join text already contains the alias, so
					// several Owner properties in one query produce one join.
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, OwnerIdentifier, Identifier));

					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					// The rest of the path is passed on with the joined alias, so deeper paths add
					// their own joins.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}

			#endregion
		}

		#endregion
	}

	#endregion
}

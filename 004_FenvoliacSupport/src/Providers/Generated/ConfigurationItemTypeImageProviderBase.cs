using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.Providers.Generated 
{ 
	/// <summary>
	///  Defines the methods (create, read, update, delete) required to manage ConfigurationItemTypeImage objects.
	/// </summary>
	internal abstract class ConfigurationItemTypeImageProviderBase : ProviderBase 
	{

		#region Public methods
		
		/// <summary>
		/// Gets all the data in ConfigurationItemTypeImage by identifier.
		/// </summary>
		/// <param name="identifier">The unique identifier.</param>
		/// <param name="loadSpan">Defines the data to load.</param>
		/// <returns>Returns a ConfigurationItemTypeImage object.</returns>
		internal virtual Fenvolia.cSupport.Entities.ConfigurationItemTypeImage Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemTypeImageLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Only the identifier and load span are set here. Load fills the other properties and
			// throws EntryNotFoundException when no row has this ID.
			Fenvolia.cSupport.Entities.ConfigurationItemTypeImage configurationItemTypeImage = new Fenvolia.cSupport.Entities.ConfigurationItemTypeImage(identifier, loadSpan);
			return Load(configurationItemTypeImage);
		}

		/// <summary>
		/// Refills a ConfigurationItemTypeImageBase object.
		/// </summary>
		/// <param name="configurationItemTypeImage">The ConfigurationItemTypeImageBase instance to refill.</param>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.ConfigurationItemTypeImageBase configurationItemTypeImage)
		{
			// Refills in place. Properties marked dirty in the load span are not reloaded, so
			// unsaved edits survive.
			Load(configurationItemTypeImage);
		}

		/// <summary>
		/// Inserts a ConfigurationItemTypeImage object to the data source.
		/// </summary>
		/// <param name="configurationItemTypeImage">The ConfigurationItemTypeImage object that represents the data to insert.</param>
		internal virtual void Insert(Fenvolia.cSupport.Entities.ConfigurationItemTypeImage configurationItemTypeImage)
		{
			Insert(configurationItemTypeImage, true);
		}
		
		/// <summary>
		/// Inserts a ConfigurationItemTypeImage object to the data source.
		/// </summary>
		/// <param name="configurationItemTypeImage">The ConfigurationItemTypeImage object that represents the data to insert.</param>
		/// <param name="reTryOnSqlException">Indicates whether to attempt to resend the query if the operation results in a SQL deadlock.</param>
		private void Insert(Fenvolia.cSupport.Entities.ConfigurationItemTypeImage configurationItemTypeImage, bool reTryOnSqlException)
		{
			ValidateEntity(configurationItemTypeImage, "configurationItemTypeImage", false);
			ValidateLoadSpan(configurationItemTypeImage.LoadSpan, "configurationItemTypeImage.LoadSpan");

			// Stays 0 unless the insert succeeds and the output parameter is read.
			int identifier = 0;			
			
			try {
				StringBuilder insertStatement = new StringBuilder("INSERT INTO CONFIGURATION_ITEM_TYPE_IMAGES");

				// Only properties marked dirty become columns, and the rest take their table
				// defaults. With nothing dirty the statement is INSERT INTO
				// CONFIGURATION_ITEM_TYPE_IMAGES DEFAULT VALUES.
				if (configurationItemTypeImage.LoadSpan.IsDirty) {	
					insertStatement.Append(" (");
					StringBuilder tempStringForInsertCols = new StringBuilder(" VALUES (");
					
					if (configurationItemTypeImage.LoadSpan.Name.State == LoadSpanState.Dirty) {
						// A null reference is sent as DBNull.Value so the column is written as SQL
						// NULL. A parameter whose value is null is treated by ADO.NET as not
						// supplied.
						if (configurationItemTypeImage.Name == null) {
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
						} else { 
				   			DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, configurationItemTypeImage.Name);
						}

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Name);
						tempStringForInsertCols.Append("@Name,");
					}

					if (configurationItemTypeImage.LoadSpan.ImageData.State == LoadSpanState.Dirty) {
						if (configurationItemTypeImage.ImageData == null) {
							DataAccessService.AddParameter("@ImageData", DataDefinitionsBase.ImageDataColumn, DBNull.Value);
						} else { 
				   			DataAccessService.AddParameter("@ImageData", DataDefinitionsBase.ImageDataColumn, configurationItemTypeImage.ImageData);
						}

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ImageData);
						tempStringForInsertCols.Append("@ImageData,");
					}

					// IsDefault is a bool and cannot be null, so no DBNull branch is needed.
					if (configurationItemTypeImage.LoadSpan.IsDefault.State == LoadSpanState.Dirty) {
				   		DataAccessService.AddParameter("@IsDefault", DataDefinitionsBase.IsDefaultColumn, configurationItemTypeImage.IsDefault);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.IsDefault);
						tempStringForInsertCols.Append("@IsDefault,");
					}

					// Drops the comma after the last column and the last parameter name, e.g.
					// ([NAME],[IS_DEFAULT]) VALUES (@Name,@IsDefault).
					insertStatement.Remove(insertStatement.Length - 1, 1);
					tempStringForInsertCols.Remove(tempStringForInsertCols.Length - 1, 1);
					tempStringForInsertCols.Append(")");
					insertStatement.Append(")");
					insertStatement.Append(tempStringForInsertCols.ToString());
				} else {
					insertStatement.Append(" DEFAULT VALUES");
				}

				// A 4-byte output parameter receives the new int ID. SCOPE_IDENTITY is in the same
				// batch, so it returns the identity made by this insert, not one made by a trigger
				// in another scope.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int, 4);
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, insertStatement.ToString());   	
				DataAccessService.GetParameterValue("@identifier", out identifier);
			} catch (SqlException sqlException) {
				// 1205 is the SQL Server error number for a transaction chosen as deadlock victim.
				// The recursive call passes false, so there are at most two attempts and a second
				// deadlock is rethrown.
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);
					// Parameters added before the failure are cleared so the retry can add them
					// again without duplicate names.
					DataAccessService.ClearParameters();
					Insert(configurationItemTypeImage, false);
					// Returns here because the retry has already set the identifier. Falling
					// through would overwrite it with 0.
					return;
				}
				else
				{
					throw;
				}
			} finally {
				DataAccessService.ClearParameters();
			}
			
			configurationItemTypeImage.SetIdentifier(identifier);
		}

		/// <summary>
		/// Updates a ConfigurationItemTypeImage in the data source.
		/// </summary>
		/// <param name="configurationItemTypeImage">The ConfigurationItemTypeImage object that represents the data to update.</param>
		internal virtual void Update(Fenvolia.cSupport.Entities.ConfigurationItemTypeImage configurationItemTypeImage)
		{
			Update(configurationItemTypeImage, true);
		}

		/// <summary>
		/// Updates a ConfigurationItemTypeImage in the data source.
		/// </summary>
		/// <param name="configurationItemTypeImage">The ConfigurationItemTypeImage object that represents the data to update.</param>
		private void Update(Fenvolia.cSupport.Entities.ConfigurationItemTypeImage configurationItemTypeImage, bool reTryOnSqlException)
		{		
			ValidateEntity(configurationItemTypeImage, "configurationItemTypeImage");
			ValidateLoadSpan(configurationItemTypeImage.LoadSpan, "configurationItemTypeImage.LoadSpan");

			// When nothing is dirty there is nothing to write, so no statement is sent and no
			// parameters are added.
			if (!configurationItemTypeImage.LoadSpan.IsBaseDirty) {
				return;
			}

			StringBuilder updateStatement = new StringBuilder("UPDATE CONFIGURATION_ITEM_TYPE_IMAGES SET ");
			
			try {				
				if (configurationItemTypeImage.LoadSpan.Name.State == LoadSpanState.Dirty) {
					DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, configurationItemTypeImage.Name);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Name, " = @Name,");
				}

				if (configurationItemTypeImage.LoadSpan.ImageData.State == LoadSpanState.Dirty) {
					if (configurationItemTypeImage.ImageData == null) {
						DataAccessService.AddParameter("@ImageData", DataDefinitionsBase.ImageDataColumn, DBNull.Value);
					} else { 
			   			DataAccessService.AddParameter("@ImageData", DataDefinitionsBase.ImageDataColumn, configurationItemTypeImage.ImageData);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ImageData, " = @ImageData,");
				}

				if (configurationItemTypeImage.LoadSpan.IsDefault.State == LoadSpanState.Dirty) {
					DataAccessService.AddParameter("@IsDefault", DataDefinitionsBase.IsDefaultColumn, configurationItemTypeImage.IsDefault);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IsDefault, " = @IsDefault,");
				}

				// Removes the comma left by the last SET clause, e.g. SET [NAME] =
				// @Name,[IS_DEFAULT] = @IsDefault WHERE ID = @identifier.
				updateStatement.Remove(updateStatement.Length - 1, 1);

				updateStatement.Append(" WHERE ID = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemTypeImage.Identifier);

				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());			
			} catch (SqlException sqlException) {
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The update statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					// Runs once more with retrying disabled, so a second deadlock is rethrown.
					Update(configurationItemTypeImage, false);
				}
				else
				{
					throw;
				}
			} finally {
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region Protected methods
		/// <summary>
		/// Gets data from the underlying data store based on the supplied object.
		/// </summary>
		/// <param name="configurationItemTypeImage">The configurationItemTypeImage object to load.</param>
		/// <returns>Returns the loaded ConfigurationItemTypeImage object.</returns>
		protected Fenvolia.cSupport.Entities.ConfigurationItemTypeImage Load(Fenvolia.cSupport.Entities.Generated.ConfigurationItemTypeImageBase configurationItemTypeImage)
		{	
			ValidateEntity(configurationItemTypeImage, "configurationItemTypeImage");

			EntityQuery entityQuery = new EntityQuery();
			
			// The condition refers to @identifier, which is added below. It must stay on the data
			// access service until the select and any deadlock retry in the inner Load have run,
			// so it is cleared only in this method's finally block.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			try {
				
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemTypeImage.Identifier);
			
			   	return Load(configurationItemTypeImage, entityQuery);
			} finally {
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Gets data from the underlying data store based on the supplied object and query parameters.
		/// </summary>
		/// <param name="configurationItemTypeImage">The ConfigurationItemTypeImage object to populate as a result of the query.</param>
		/// <param name="entityQuery">The EntityQuery instance that serves as the where clause in the select statement.</param>
		/// <returns>Returns a ConfigurationItemTypeImage object.</returns>
		protected Fenvolia.cSupport.Entities.ConfigurationItemTypeImage Load(Fenvolia.cSupport.Entities.Generated.ConfigurationItemTypeImageBase configurationItemTypeImage, EntityQuery entityQuery)
		{
			return Load(configurationItemTypeImage, entityQuery, true);
		}

		/// <summary>
		/// Gets data from the underlying data store based on the supplied object and query parameters.
		/// </summary>
		/// <param name="configurationItemTypeImage">The ConfigurationItemTypeImage object to populate as a result of the query.</param>
		/// <param name="entityQuery">The EntityQuery instance that serves as the where clause in the select statement.</param>
		/// <param name="reTryOnSqlException">Indicates whether to attempt to resend the query if the operation results in a SQL deadlock.</param>
		/// <returns>Returns a ConfigurationItemTypeImage object.</returns>
		private Fenvolia.cSupport.Entities.ConfigurationItemTypeImage Load(Fenvolia.cSupport.Entities.Generated.ConfigurationItemTypeImageBase configurationItemTypeImage, EntityQuery entityQuery, bool reTryOnSqlException)
		{	
			ValidateEntity(configurationItemTypeImage, "configurationItemTypeImage");

			IDataReader reader = null;

			try {
				reader = GetReader(configurationItemTypeImage.LoadSpan, entityQuery);

				if (reader != null && reader.Read()) {
					// The caller's object is filled and returned. The cast throws
					// InvalidCastException if the object is not a ConfigurationItemTypeImage.
					return LoadFromReader((Fenvolia.cSupport.Entities.ConfigurationItemTypeImage)configurationItemTypeImage, reader);
				}
				
				// Here a missing row is an error. The load span overload returns null instead.
				EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				exception.AdditionalInformation.Add("Identifier", configurationItemTypeImage.Identifier.ToString());
				throw exception;
			} catch (SqlException sqlException) {
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);
					
					// Closed before retrying so the first reader is not left open while the second
					// select runs.
					if (reader != null) {
						reader.Close();
					}
					
					return Load(configurationItemTypeImage, entityQuery, false);
				}
				else
				{
					throw;
				}
			} finally {
				if (reader != null) {
					reader.Close();
				}
			}
		}
		
		protected Fenvolia.cSupport.Entities.ConfigurationItemTypeImage Load(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemTypeImageLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Gets data from the underlying data store based on the supplied object and query parameters.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="entityQuery">The EntityQuery instance that serves as the where clause in the select statement.</param>
		/// <param name="reTryOnSqlException">Indicates whether to attempt to resend the query if the operation results in a SQL deadlock.</param>
		/// <returns>Returns a ConfigurationItemTypeImage object.</returns>
		private Fenvolia.cSupport.Entities.ConfigurationItemTypeImage Load(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemTypeImageLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try {
				reader = GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read()) {
					// Only the first row is used. The identifier is read from the row and defaults
					// to 0 if the column is NULL.
					Fenvolia.cSupport.Entities.ConfigurationItemTypeImage configurationItemTypeImage = new Fenvolia.cSupport.Entities.ConfigurationItemTypeImage(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					
					return LoadFromReader(configurationItemTypeImage, reader);
				}
				
				// No matching row gives null rather than an exception.
				return null;
			} catch (SqlException sqlException) {
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);
					
					if (reader != null) {
						reader.Close();
					}
					
					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			} finally {
				if (reader != null) {
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Returns a collection of ConfigurationItemTypeImage objects.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="entityQuery">The EntityQuery instance that serves as the where clause in the select statement.</param>
		/// <returns>Returns a ConfigurationItemTypeImageCollection object.</returns>
		protected virtual Fenvolia.cSupport.Entities.Collections.ConfigurationItemTypeImageCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemTypeImageLoadSpan loadSpan, EntityQuery entityQuery)
		{			
			// Without a query the command timeout defaults to 30.
			if (entityQuery != null) {
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			} else {
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}
		
		/// <summary>
		/// Returns a collection of ConfigurationItemTypeImage objects.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="entityQuery">The EntityQuery instance that serves as the where clause in the select statement.</param>
		/// <param name="commandTimeout">The command timeout.</param> 
		/// <returns>Returns a ConfigurationItemTypeImageCollection object.</returns>
		protected virtual Fenvolia.cSupport.Entities.Collections.ConfigurationItemTypeImageCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemTypeImageLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		
		/// <summary>
		/// Returns a collection of ConfigurationItemTypeImage objects.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="entityQuery">The EntityQuery instance that serves as the where clause in the select statement.</param>
		/// <param name="commandTimeout">The command timeout.</param> 
		/// <returns>Returns a ConfigurationItemTypeImageCollection object.</returns>
		private Fenvolia.cSupport.Entities.Collections.ConfigurationItemTypeImageCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemTypeImageLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			// Created before the query runs, so an empty result returns an empty collection, never
			// null.
			Fenvolia.cSupport.Entities.Collections.ConfigurationItemTypeImageCollection configurationItemTypeImageCollection = new Fenvolia.cSupport.Entities.Collections.ConfigurationItemTypeImageCollection();
			
			try {
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
					
				if (reader != null && reader.Read()) {
					// IsLoading is set around the adds, and only when at least one row exists.
					configurationItemTypeImageCollection.IsLoading = true;
					Fenvolia.cSupport.Entities.ConfigurationItemTypeImage configurationItemTypeImage = null;

					// The query returned one or more rows. 
					// Enumerate thu the records, adding them to the collection
					do { 
						// Every entity in the collection shares the same load span instance.
						configurationItemTypeImage = new Fenvolia.cSupport.Entities.ConfigurationItemTypeImage(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						configurationItemTypeImageCollection.Add(LoadFromReader(configurationItemTypeImage, reader));
					} while (reader.Read());
				
					configurationItemTypeImageCollection.IsLoading = false;
				}

				return configurationItemTypeImageCollection;
			} catch (SqlException sqlException) {
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);
					
					if (reader != null) {
						reader.Close();
					}
					
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			} finally {
				if (reader != null) {
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Gets the total number of ConfigurationItemTypeImage records in the undelying datasource.
		/// </summary>
		/// <param name="entityQuery">The EntityQuery instance that contains criteria.</param>
		/// <returns>Returns an integer.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{			
			// Without a query the command timeout defaults to 30.
			if (entityQuery != null) {
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			} else {
				return GetCollectionCount(entityQuery, 30);
			}
		}
		
		/// <summary>
		/// Gets the total number of ConfigurationItemTypeImage records in the undelying datasource.
		/// </summary>
		/// <param name="entityQuery">The EntityQuery instance that contains criteria.</param>
		/// <param name="commandTimeout">The command timeout.</param> 
		/// <returns>Returns an integer.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}
		
		/// <summary>
		/// Gets the total number of ConfigurationItemTypeImage records in the undelying datasource.
		/// </summary>
		/// <param name="entityQuery">The EntityQuery instance that contains criteria.</param>
		/// <param name="commandTimeout">The command timeout.</param> 
		/// <returns>Returns an integer.</returns>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{	
			StringBuilder countQuery = new StringBuilder();
			// Counts non-null IDs, e.g. SELECT COUNT(CONFIGURATION_ITEM_TYPE_IMAGES.ID) FROM
			// CONFIGURATION_ITEM_TYPE_IMAGES, followed by the query's joins and where clause.
			// Paging settings are not applied, so this is the total across all pages.
			countQuery.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null) {
				countQuery.Append(entityQuery.GetJoinStatement(null));								
				countQuery.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));											
			}
				
			try {
				// COUNT returns an int in SQL Server, which matches the unboxing cast. This
				// statement adds no parameters, so none are cleared.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, countQuery.ToString(), commandTimeout);
			} catch (SqlException sqlException) {
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			} 
		}

		/// <summary>
		/// Returns an IDataReader that contains the results of a select statement.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="entityQuery">The EntityQuery instance that serves as the where clause in the select statement.</param>
		/// <returns>Returns an IDataReader object.</returns>
		protected IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemTypeImageLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Always uses 30, whatever SqlTimeout the query holds.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Returns an IDataReader that contains the results of a select statement.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="entityQuery">The EntityQuery instance that serves as the where clause in the select statement.</param>
		/// <param name="commandTimeout">The command timeout.</param> 
		/// <returns>Returns an IDataReader object.</returns>
		protected IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemTypeImageLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);
			// The reader is returned open, and the caller must close it.
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
			return reader;
		}

		/// <summary>
		/// Sets ConfigurationItemTypeImage properties to the values of the supplied IDataReader.
		/// </summary>
		/// <param name="configurationItemTypeImage">The ConfigurationItemTypeImage object you want to set.</param>
		/// <param name="reader">The IDataReader to use when retrieving values for the supplied ConfigurationItemTypeImage object.</param>		
		/// <returns>Returns an ConfigurationItemTypeImage object.</returns>
		protected Fenvolia.cSupport.Entities.ConfigurationItemTypeImage LoadFromReader(Fenvolia.cSupport.Entities.ConfigurationItemTypeImage configurationItemTypeImage, IDataReader reader)
		{
			ValidateEntity(configurationItemTypeImage, "configurationItemTypeImage");

			// When LoadProperties is false, only the identifier set at construction is kept.
			if (configurationItemTypeImage.LoadSpan.LoadProperties) {
				configurationItemTypeImage.SetLoadingStatus(true);

				//NAME
				if (configurationItemTypeImage.LoadSpan.Name.Load && configurationItemTypeImage.LoadSpan.Name.State != LoadSpanState.Dirty) {
					// A NULL NAME becomes an empty string, a NULL IMAGE_DATA stays null, and a
					// NULL IS_DEFAULT becomes false.
					configurationItemTypeImage.Name = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Name, string.Empty);
				}

				//IMAGE_DATA
				if (configurationItemTypeImage.LoadSpan.ImageData.Load && configurationItemTypeImage.LoadSpan.ImageData.State != LoadSpanState.Dirty) {
					configurationItemTypeImage.ImageData = (byte[])DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ImageData, null);
				}

				//IS_DEFAULT
				if (configurationItemTypeImage.LoadSpan.IsDefault.Load && configurationItemTypeImage.LoadSpan.IsDefault.State != LoadSpanState.Dirty) {
					configurationItemTypeImage.IsDefault = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IsDefault, false);
				}

				configurationItemTypeImage.SetLoadingStatus(false);
			}

			return configurationItemTypeImage;
		}

		/// <summary>
		/// Gets the SELECT statement that is executed when retrieving ConfigurationItemTypeImage objects.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="entityQuery">The EntityQuery instance that serves as the where clause in the select statement.</param>
		/// <returns>Returns the select statement.</returns>
		protected string GetSelectStatement(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemTypeImageLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder selectStatement = new StringBuilder("SELECT ");
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnsToSelect);

			// With paging, ROW_NUMBER numbers the rows in the requested sort order, or by ID when
			// none is given.
			if (entityQuery != null && entityQuery.EnablePaging) {
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if (string.IsNullOrEmpty(entityQuery.SortExpression)) {
					selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				} else {
					selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}

				selectStatement.Append(") as RowNum");
			}

			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
			
			if (entityQuery != null) {
				selectStatement.Append(entityQuery.GetJoinStatement(null));			
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));																	
			}

			// ORDER BY is left out when paging. The order is carried by ROW_NUMBER, and SQL Server
			// rejects ORDER BY inside a derived table without TOP.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging) {
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging) {
				// Wraps the statement as a derived table aliased with the table name, so the outer
				// column list, qualified by that name, still resolves. StartRowIndex is zero-based
				// and RowNum one-based, so StartRowIndex 20 with MaximumRows 10 selects RowNum 21
				// to 30.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectStatement.ToString();
		}

		/// <summary>
		/// Gets the columns to select based on the specified loadspan.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>An empty string or a comma delimited string representing the columns to select.</returns>
		protected string GetColumnsToSelect(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemTypeImageLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();
			// ID is always selected first because every loader reads it to construct the entity.
			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// Dirty columns are not selected, and LoadFromReader skips them under the same
			// conditions.
			if (loadSpan.Name.Load && loadSpan.Name.State != LoadSpanState.Dirty) {
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Name);
			}

			if (loadSpan.ImageData.Load && loadSpan.ImageData.State != LoadSpanState.Dirty) {
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ImageData);
			}

			if (loadSpan.IsDefault.Load && loadSpan.IsDefault.State != LoadSpanState.Dirty) {
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsDefault);
			}
			
			return columnsToSelect.ToString();
		}

		#region Custom methods

		/// <summary>
		/// Gets a ConfigurationItemTypeImage object with duplicate values as the one supplied.
		/// </summary>
		/// <param name="configurationItemTypeImage">The ConfigurationItemTypeImage object to compare to.</param>
		/// <param name="loadSpan">Specifies the data to load.</param>
		/// <returns>Returns a ConfigurationItemTypeImage object.</returns>
		internal virtual Fenvolia.cSupport.Entities.ConfigurationItemTypeImage GetDuplicateEntity(Fenvolia.cSupport.Entities.ConfigurationItemTypeImage configurationItemTypeImage, Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemTypeImageLoadSpan loadSpan)
		{
			ValidateEntity(configurationItemTypeImage, "configurationItemTypeImage", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			StringBuilder customWhereCondition = new StringBuilder();
			// Excludes the entity itself, so an entity saved under its own name is not reported as
			// its own duplicate.
			customWhereCondition.Append(DataDefinitionsBase.Identifier);
			customWhereCondition.Append(" != @identifier ");
			
			try {
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemTypeImage.Identifier);

				DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, configurationItemTypeImage.Name);
					
				// The comparison lowers both sides, so "Server" and "SERVER" count as the same
				// name.
				customWhereCondition.Append(" AND LOWER(");
				customWhereCondition.AppendFormat("[{0}]", DataDefinitionsBase.Name);
				customWhereCondition.Append(") = LOWER(@Name)");

				EntityQuery entityQuery = new EntityQuery();					
				entityQuery.CustomWhereCondition = customWhereCondition.ToString();

				reader = GetReader(loadSpan, entityQuery);

				// Only the first duplicate found is returned. The result is null when no other row
				// has the name.
				if (reader != null && reader.Read()) {
					Fenvolia.cSupport.Entities.ConfigurationItemTypeImage duplicateEntity = new Fenvolia.cSupport.Entities.ConfigurationItemTypeImage(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);					
					return LoadFromReader(duplicateEntity, reader);
				}
				
				return null;
			} finally {
				DataAccessService.ClearParameters();
				
				if (reader != null) {
					reader.Close();
				}
			}
		}
		#endregion

		#endregion

		#region Data definitions
		/// <summary>
		/// Defines the table and columns that store ConfigurationItemTypeImage objects.
		/// </summary>
		internal class DataDefinitionsBase {
			public const string Table = "CONFIGURATION_ITEM_TYPE_IMAGES";
			public const string Identifier = "ID";
			public const string Name = "NAME";
			public const string ImageData = "IMAGE_DATA";
			public const string IsDefault = "IS_DEFAULT";

			/// <summary>
			/// Parameter types and sizes must match the table columns. Name parameters are declared
			/// as NVarChar of 50.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int);
			public static readonly ColumnInfo NameColumn = new ColumnInfo(Name, ParameterType.NVarChar, 50);
			public static readonly ColumnInfo ImageDataColumn = new ColumnInfo(ImageData, ParameterType.Image);
			public static readonly ColumnInfo IsDefaultColumn = new ColumnInfo(IsDefault, ParameterType.Bit, 1);

			/// <summary>
			/// Replaces a property name with the matching column name.
			/// </summary>
			/// <param name="valueContainingPropertyName">The value that starts with the property name.</param>
			/// <param name="tableAlias">The table alias; when empty the table name is used.</param>
			/// <returns>Returns the value with the property name resolved to its column.</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias) {
				if (string.IsNullOrEmpty(tableAlias)) {
					tableAlias = Table;
				}

				string columnPrefix = tableAlias + ".";

				// Matches the exact property name or the name followed by a space, e.g. "Name
				// DESC" becomes "CONFIGURATION_ITEM_TYPE_IMAGES.NAME DESC", or "t.NAME DESC" with
				// alias t.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier ")) {
					return valueContainingPropertyName.Replace("Identifier", columnPrefix + Identifier);
				}

				if (valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name ")) {
					return valueContainingPropertyName.Replace("Name", columnPrefix + Name);
				}

				if (valueContainingPropertyName.Equals("ImageData") || valueContainingPropertyName.StartsWith("ImageData ")) {
					return valueContainingPropertyName.Replace("ImageData", columnPrefix + ImageData);
				}

				if (valueContainingPropertyName.Equals("IsDefault") || valueContainingPropertyName.StartsWith("IsDefault ")) {
					return valueContainingPropertyName.Replace("IsDefault", columnPrefix + IsDefault);
				}

				// Any other value, such as "NameX" or "Name,Identifier", is rejected rather than
				// placed into the SQL.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}
		#endregion
	} 
}

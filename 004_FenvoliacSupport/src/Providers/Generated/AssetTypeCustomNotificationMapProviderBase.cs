namespace Fenvolia.cSupport.Providers.Generated
{

	/// <summary>
	/// This class is the base class for any <see cref="AssetTypeCustomNotificationMapProviderBase"/> implementation.
	/// It exposes public methods to access all records and provides an base implementation.
	/// </summary>
	internal abstract class AssetTypeCustomNotificationMapProviderBase : ProviderBase 
	{
		#region Table Operations

		#region Get
		
		/// <summary>
		/// Returns a Entity from the datasource using the supplied identifier
		/// </summary>
		/// <param name="identifier">The identifier of the entity to retrieve.</param>	
		/// <param name="loadSpan">Specifies the <see cref="Fenvolia.cSupport.Entities.LoadSpans.AssetTypeCustomNotificationMapLoadSpan"/> that defines the span of the object graph that is to be returned.</param>
		/// <returns><see cref="Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap"/></returns>
		internal virtual Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.AssetTypeCustomNotificationMapLoadSpan loadSpan) 
		{
		

			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
	

			// The new entity carries the identifier and load span. Load queries by that identifier
			// and throws EntryNotFoundException when no row matches.
			Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap assetTypeCustomNotificationMap = new Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap(identifier, loadSpan);
			return Load(assetTypeCustomNotificationMap);
		}

		/// <summary>
		/// Loads an AssetTypeCustomNotificationMap using the values in an other AssetTypeCustomNotificationMap
		/// </summary>		
		/// <param name="assetTypeCustomNotificationMap"><see cref="Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap"/></param>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.AssetTypeCustomNotificationMapBase assetTypeCustomNotificationMap) 
		{
			// The passed entity is filled in place, so the returned reference is not needed.
			Load(assetTypeCustomNotificationMap);
		}

		#endregion

		#region Insert

		/// <summary>
		/// Inserts a new <see cref="AssetTypeCustomNotificationMap"/> object.
		/// </summary>
		/// <param name="assetTypeCustomNotificationMap">The entity to insert. Upon return the Identifier property will be set with the value from the datasource.</param>
		internal virtual void Insert(Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap assetTypeCustomNotificationMap) 
		{
			Insert(assetTypeCustomNotificationMap, true);
		}

		/// <summary>
		/// Inserts a new <see cref="AssetTypeCustomNotificationMap"/> object.
		/// </summary>
		/// <param name="assetTypeCustomNotificationMap">The entity to insert. Upon return the Identifier property will be set with the value from the datasource.</param>
		/// <param name="reTryOnSqlException">Specifies whether the SQL statement should be retried if an occur.</param>
		private void Insert(Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap assetTypeCustomNotificationMap, bool reTryOnSqlException) 
		{
			ValidateEntity(assetTypeCustomNotificationMap, "assetTypeCustomNotificationMap", false);
			ValidateLoadSpan(assetTypeCustomNotificationMap.LoadSpan, "assetTypeCustomNotificationMap.LoadSpan");
			
			int newIdentifier = 0;

			try
			{                
				System.Text.StringBuilder sql = 
					new System.Text.StringBuilder("INSERT INTO ASSET_TYPE_CUSTOM_NOTIFICATION_MAP");

				if(assetTypeCustomNotificationMap.LoadSpan.IsDirty)                
				{
					sql.Append(" (");
					System.Text.StringBuilder sqlValues = new System.Text.StringBuilder(" VALUES (");                    

					// Specified over-ridden load span properties
					if(assetTypeCustomNotificationMap.LoadSpan.NotificationEvent.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)                    
					{
						// The enum is written as its int value, matching the Int32 column
						// definition and the cast used when reading back.
						DataAccessService.AddParameter("@NotificationEvent", DataDefinitionsBase.NotificationEventColumn, ((int)assetTypeCustomNotificationMap.NotificationEvent)); 
						sql.AppendFormat("[{0}],", "EVENT_TYPE");
						sqlValues.Append("@NotificationEvent,");                        
					}
					if(assetTypeCustomNotificationMap.LoadSpan.Recipients.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)                    
					{
						DataAccessService.AddParameter("@Recipients", DataDefinitionsBase.RecipientsColumn, ((int)assetTypeCustomNotificationMap.Recipients)); 
						sql.AppendFormat("[{0}],", "RECIPIENTS");
						sqlValues.Append("@Recipients,");                        
					}
					if(assetTypeCustomNotificationMap.LoadSpan.AssetType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						// A missing or unsaved asset type is written as NULL, since an unsaved
						// entity has no database identifier yet.
						if(assetTypeCustomNotificationMap.AssetType == null || assetTypeCustomNotificationMap.AssetType.IsNew)
						{
							DataAccessService.AddParameter("@AssetTypeIdentifier", DataDefinitionsBase.AssetTypeIdentifierColumn, System.DBNull.Value); 
						}
						else
						{
							DataAccessService.AddParameter("@AssetTypeIdentifier", DataDefinitionsBase.AssetTypeIdentifierColumn, assetTypeCustomNotificationMap.AssetType.Identifier); 
						}

						sql.AppendFormat("[{0}],", "ID_ASSET_TYPE");
						sqlValues.Append("@AssetTypeIdentifier,");                        
					}
					if(assetTypeCustomNotificationMap.LoadSpan.AssetCustomNotification.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						// The same rule applies to the custom notification: null or unsaved writes
						// NULL.
						if(assetTypeCustomNotificationMap.AssetCustomNotification == null || assetTypeCustomNotificationMap.AssetCustomNotification.IsNew)
						{
							DataAccessService.AddParameter("@AssetCustomNotificationIdentifier", DataDefinitionsBase.AssetCustomNotificationIdentifierColumn, System.DBNull.Value); 
						}
						else
						{
							DataAccessService.AddParameter("@AssetCustomNotificationIdentifier", DataDefinitionsBase.AssetCustomNotificationIdentifierColumn, assetTypeCustomNotificationMap.AssetCustomNotification.Identifier); 
						}

						sql.AppendFormat("[{0}],", "ID_ASSET_CUSTOM_NOTIFICATION");
						sqlValues.Append("@AssetCustomNotificationIdentifier,");                        
					}

					// Each column and each value is appended with a trailing comma, and the last
					// comma is removed from both lists before closing them. With EVENT_TYPE and
					// RECIPIENTS dirty this gives "([EVENT_TYPE],[RECIPIENTS]) VALUES
					// (@NotificationEvent,@Recipients)".
					sql.Remove(sql.Length - 1, 1);
					sqlValues.Remove(sqlValues.Length - 1, 1);
					sqlValues.Append(")");
					sql.Append(")");
					sql.Append(sqlValues.ToString());
				}
				else
				{
					// With nothing dirty, the row is created from the column defaults of the
					// table.
					sql.Append(" DEFAULT VALUES");           
				}

				// The new identity comes back through an output parameter in the same batch as the
				// INSERT. SCOPE_IDENTITY() only sees identities created in the current scope, so
				// it must stay in this command.
				DataAccessService.AddParameter("@identifier", System.Data.ParameterDirection.Output, Fenvolia.Data.Access.ParameterType.Int32, 4);
				sql.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(System.Data.CommandType.Text,  sql.ToString());

				DataAccessService.GetParameterValue("@identifier", out newIdentifier);
			}
			catch(System.Data.SqlClient.SqlException exception)
			{
				// Error number 1205 is the SQL Server deadlock-victim error. Only that number is
				// retried, and only once, because the nested call passes false. Any other
				// SqlException, or a second deadlock, is rethrown.
				if(!reTryOnSqlException || exception.Number != 1205)
				{
					throw;
				}
				else
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", 
						System.Environment.NewLine, 
						Fenvolia.Exceptions.ExceptionManager.BuildMessage(exception)),
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);

					// The parameters added by the failed attempt are cleared so that the nested
					// Insert can add the same names again.
					DataAccessService.ClearParameters();

					// Try one more time
					this.Insert(assetTypeCustomNotificationMap, false);
					// The nested Insert has already set the identifier. Returning here skips
					// SetIdentifier while newIdentifier is still 0, and the finally block still
					// runs.
					return;
				}
			}
			finally
			{
				DataAccessService.ClearParameters();
			}

			// Reached only when the first attempt succeeded, with newIdentifier holding the value
			// read from SCOPE_IDENTITY().
			assetTypeCustomNotificationMap.SetIdentifier(newIdentifier);
		}

		#endregion

		#region Update

		/// <summary>
		/// Persists updates to an existing <see cref="AssetTypeCustomNotificationMap"/> object.
		/// </summary>
		/// <param name="assetTypeCustomNotificationMap">The <see cref="AssetTypeCustomNotificationMap"/> object to update.</param>
		internal virtual void Update(Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap assetTypeCustomNotificationMap) 
		{
			Update(assetTypeCustomNotificationMap, true);
		}

		/// <summary>
		/// Persists updates to an existing <see cref="AssetTypeCustomNotificationMap"/> object.
		/// </summary>
		/// <param name="assetTypeCustomNotificationMap">The <see cref="AssetTypeCustomNotificationMap"/> object to update.</param>
		/// <param name="reTryOnSqlException">Specifies whether the SQL statement should be retried if an occur.</param>
		private void Update(Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap assetTypeCustomNotificationMap, bool reTryOnSqlException) 
		{
			ValidateEntity(assetTypeCustomNotificationMap, "assetTypeCustomNotificationMap");
			ValidateLoadSpan(assetTypeCustomNotificationMap.LoadSpan, "assetTypeCustomNotificationMap.LoadSpan");
	
			// If all of the base fields are clean there is not point in sending an update call.
			if(assetTypeCustomNotificationMap.LoadSpan.IsBaseDirty == false)
			{
				return;
			}
			
			System.Text.StringBuilder sql = new System.Text.StringBuilder("UPDATE ASSET_TYPE_CUSTOM_NOTIFICATION_MAP SET ");
			try
			{
				if(assetTypeCustomNotificationMap.LoadSpan.NotificationEvent.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)				
				{
					DataAccessService.AddParameter("@NotificationEvent", DataDefinitionsBase.NotificationEventColumn, ((int)assetTypeCustomNotificationMap.NotificationEvent)); 
					sql.AppendFormat("[{0}]{1}", "EVENT_TYPE", " = @NotificationEvent,");
				}
				if(assetTypeCustomNotificationMap.LoadSpan.Recipients.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)				
				{
					DataAccessService.AddParameter("@Recipients", DataDefinitionsBase.RecipientsColumn, ((int)assetTypeCustomNotificationMap.Recipients)); 
					sql.AppendFormat("[{0}]{1}", "RECIPIENTS", " = @Recipients,");
				}
				if(assetTypeCustomNotificationMap.LoadSpan.AssetType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// An unsaved asset type is stored as NULL. AssetType is dereferenced here
					// without a null test, so a dirty AssetType must be non-null.
					if(assetTypeCustomNotificationMap.AssetType.IsNew)
					{
						DataAccessService.AddParameter("@AssetTypeIdentifier", DataDefinitionsBase.AssetTypeIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@AssetTypeIdentifier", DataDefinitionsBase.AssetTypeIdentifierColumn, assetTypeCustomNotificationMap.AssetType.Identifier);
					}

					sql.AppendFormat("[{0}]{1}", "ID_ASSET_TYPE", " = @AssetTypeIdentifier,");
				}
				if(assetTypeCustomNotificationMap.LoadSpan.AssetCustomNotification.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// An unsaved custom notification is stored as NULL. A dirty
					// AssetCustomNotification must be non-null, as it is dereferenced directly.
					if(assetTypeCustomNotificationMap.AssetCustomNotification.IsNew)
					{
						DataAccessService.AddParameter("@AssetCustomNotificationIdentifier", DataDefinitionsBase.AssetCustomNotificationIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@AssetCustomNotificationIdentifier", DataDefinitionsBase.AssetCustomNotificationIdentifierColumn, assetTypeCustomNotificationMap.AssetCustomNotification.Identifier);
					}

					sql.AppendFormat("[{0}]{1}", "ID_ASSET_CUSTOM_NOTIFICATION", " = @AssetCustomNotificationIdentifier,");
				}

				// This removes the comma after the last SET assignment. With only Recipients dirty
				// the statement is "UPDATE ASSET_TYPE_CUSTOM_NOTIFICATION_MAP SET [RECIPIENTS] =
				// @Recipients WHERE ID = @identifier".
				sql.Remove(sql.Length - 1, 1);
			
				sql.Append(" WHERE ID = @identifier");
                
				// The row is matched by the entity's Identifier alone.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, assetTypeCustomNotificationMap.Identifier); 
				DataAccessService.Execute(System.Data.CommandType.Text,  sql.ToString());
			}
			catch(System.Data.SqlClient.SqlException exception)
			{
				if(!reTryOnSqlException || exception.Number != 1205)
				{
					throw;
				}
				else
				{
						Fenvolia.LoggingManagement.LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", 
						System.Environment.NewLine, 
						Fenvolia.Exceptions.ExceptionManager.BuildMessage(exception)),
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);

					DataAccessService.ClearParameters();
					// The retry runs with reTryOnSqlException false, so a second deadlock is
					// rethrown. Parameters are cleared again in the finally block of both calls.
					this.Update(assetTypeCustomNotificationMap, false);
				}
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		
		#endregion
		
		#region Load methods

		/// <summary>
		/// Loads a AssetTypeCustomNotificationMap using the values in an AssetTypeCustomNotificationMap.
		/// </summary>		
		/// <param name="assetTypeCustomNotificationMap"><see cref="Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap"/></param>
		protected Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap Load(Fenvolia.cSupport.Entities.Generated.AssetTypeCustomNotificationMapBase assetTypeCustomNotificationMap)
		{
			ValidateEntity(assetTypeCustomNotificationMap, "assetTypeCustomNotificationMap");

			EntityQuery entityQuery = new EntityQuery();

			// The filter refers to @identifier, which must be added to DataAccessService before
			// the query runs. The finally block clears it whether the load succeeds or throws.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", "ASSET_TYPE_CUSTOM_NOTIFICATION_MAP", "ID");

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, assetTypeCustomNotificationMap.Identifier); 
				return Load(assetTypeCustomNotificationMap, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads a AssetTypeCustomNotificationMap using the values in an AssetTypeCustomNotificationMap
		/// and the entityQuery.
		/// </summary>		
		/// <param name="assetTypeCustomNotificationMap"><see cref="Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap"/></param>
		/// <param name="entityQuery"><see cref="Fenvolia.cSupport.EntityQuery"/></param>
		protected Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap Load(Fenvolia.cSupport.Entities.Generated.AssetTypeCustomNotificationMapBase assetTypeCustomNotificationMap, EntityQuery entityQuery)
		{
			return Load(assetTypeCustomNotificationMap, entityQuery, true);
		}

		/// <summary>
		/// Loads a AssetTypeCustomNotificationMap using the values in an AssetTypeCustomNotificationMap
		/// and the <see cref="LoadSpan"/>.
		/// </summary>		
		/// <param name="assetTypeCustomNotificationMap"><see cref="Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap"/></param>
		/// <param name="entityQuery"><see cref="Fenvolia.cSupport.EntityQuery"/></param>
		/// <param name="reTryOnSqlException">Specifies whether the SQL query should be retried if an occur.</param>
		private Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap Load(Fenvolia.cSupport.Entities.Generated.AssetTypeCustomNotificationMapBase assetTypeCustomNotificationMap, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(assetTypeCustomNotificationMap, "assetTypeCustomNotificationMap");

			System.Data.IDataReader reader = null;

			try
			{
				 reader = GetReader(assetTypeCustomNotificationMap.LoadSpan, entityQuery);
				if(reader != null && reader.Read())
				{
					// The supplied object is filled in place and returned, so it must actually be
					// an AssetTypeCustomNotificationMap. A plain base instance makes this cast
					// throw InvalidCastException.
					return LoadFromReader((Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap)assetTypeCustomNotificationMap, reader);
				}
				else
				{
					// A missing row is an error here and carries the identifier. The load-span
					// overload returns null instead, and the collection loader returns an empty
					// collection.
					Fenvolia.Exceptions.EntryNotFoundException exception = new Fenvolia.Exceptions.EntryNotFoundException("No entry was found for the supplied Identifier.");
					exception.AdditionalInformation.Add("Identifier", assetTypeCustomNotificationMap.Identifier.ToString());

					throw exception;
				}
			}
			catch(System.Data.SqlClient.SqlException exception)
			{
				if(reTryOnSqlException && exception.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", 
						System.Environment.NewLine, 
						Fenvolia.Exceptions.ExceptionManager.BuildMessage(exception)),
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);

					// The reader is closed before the retry opens a new one. The finally block of
					// this call closes it again afterwards.
					if (reader != null) reader.Close();
					return this.Load(assetTypeCustomNotificationMap, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}

		/// <summary>
		/// Loads a AssetTypeCustomNotificationMap using a <see cref="LoadSpan"/>.
		/// </summary>		
		/// <param name="loadSpan"><see cref="Fenvolia.cSupport.Entities.LoadSpans.AssetTypeCustomNotificationMapLoadSpan"/></param>
		/// <param name="entityQuery"><see cref="Fenvolia.cSupport.EntityQuery"/></param>
		protected Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap Load(Fenvolia.cSupport.Entities.LoadSpans.AssetTypeCustomNotificationMapLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Loads a AssetTypeCustomNotificationMap using a <see cref="LoadSpan"/>.
		/// </summary>		
		/// <param name="loadSpan"><see cref="Fenvolia.cSupport.Entities.LoadSpans.AssetTypeCustomNotificationMapLoadSpan"/></param>
		/// <param name="entityQuery"><see cref="Fenvolia.cSupport.EntityQuery"/></param>
		/// <param name="reTryOnSqlException">Specifies whether the SQL query should be retried if an occur.</param>
		private Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap Load(Fenvolia.cSupport.Entities.LoadSpans.AssetTypeCustomNotificationMapLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if(reader != null && reader.Read())
				{
					// The entity is built from the ID in the row. Only the first row is used, even
					// when the query matches several.
					Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap assetTypeCustomNotificationMap = new Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
					return LoadFromReader(assetTypeCustomNotificationMap, reader);
				}
				else
				{
					// No matching row returns null rather than throwing.
					return null;
				}
			}
			catch(System.Data.SqlClient.SqlException exception)
			{
				if(reTryOnSqlException && exception.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", 
						System.Environment.NewLine, 
						Fenvolia.Exceptions.ExceptionManager.BuildMessage(exception)),
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);

					if (reader != null) reader.Close();
					return this.Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}

		#endregion

		#region Collection Loaders
	
		/// <summary>
		/// Loads a collection of AssetTypeCustomNotificationMap objects.
		/// </summary>
		/// <param name="loadSpan"><see cref="Fenvolia.cSupport.Entities.LoadSpans.AssetTypeCustomNotificationMapLoadSpan"/></param>
		/// <param name="entityQuery"><see cref="Fenvolia.cSupport.EntityQuery"/></param>
		/// <returns><see cref="Fenvolia.cSupport.Entities.Collections.AssetTypeCustomNotificationMapCollection"/></returns>
		protected virtual Fenvolia.cSupport.Entities.Collections.AssetTypeCustomNotificationMapCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.AssetTypeCustomNotificationMapLoadSpan loadSpan, EntityQuery entityQuery) 
		{
			if(entityQuery != null)
			{
				// Without an entity query the timeout falls back to 30 seconds.
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}

			return LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Loads a collection of AssetTypeCustomNotificationMap objects.
		/// </summary>
		/// <param name="loadSpan"><see cref="Fenvolia.cSupport.Entities.LoadSpans.AssetTypeCustomNotificationMapLoadSpan"/></param>
		/// <param name="entityQuery"><see cref="Fenvolia.cSupport.EntityQuery"/></param>
		/// <returns><see cref="Fenvolia.cSupport.Entities.Collections.AssetTypeCustomNotificationMapCollection"/></returns>
		/// <param name="commandTimeout">The time in seconds to wait for the command to execute.</param>	
		protected virtual Fenvolia.cSupport.Entities.Collections.AssetTypeCustomNotificationMapCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.AssetTypeCustomNotificationMapLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout) 
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Loads a collection of AssetTypeCustomNotificationMap objects.
		/// </summary>
		/// <param name="loadSpan"><see cref="Fenvolia.cSupport.Entities.LoadSpans.AssetTypeCustomNotificationMapLoadSpan"/></param>
		/// <param name="entityQuery"><see cref="Fenvolia.cSupport.EntityQuery"/></param>
		/// <returns><see cref="Fenvolia.cSupport.Entities.Collections.AssetTypeCustomNotificationMapCollection"/></returns>
		/// <param name="commandTimeout">The time in seconds to wait for the command to execute.</param>	/// <param name="reTryOnSqlException">Specifies whether the SQL query should be retried if an occur.</param>
		private Fenvolia.cSupport.Entities.Collections.AssetTypeCustomNotificationMapCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.AssetTypeCustomNotificationMapLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException) 
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;

			Fenvolia.cSupport.Entities.Collections.AssetTypeCustomNotificationMapCollection entityCollection = 
				new Fenvolia.cSupport.Entities.Collections.AssetTypeCustomNotificationMapCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				// An empty result returns an empty collection, never null.
				if(reader != null && reader.Read())
				{
					// IsLoading is true only while the rows are being added.
					entityCollection.IsLoading = true;

					Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap assetTypeCustomNotificationMap = null;

					do 
					{
						assetTypeCustomNotificationMap = new Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						entityCollection.Add(LoadFromReader(assetTypeCustomNotificationMap, reader));
					}
					while(reader.Read());

					entityCollection.IsLoading = false;
				}

				return entityCollection;
			}
			catch(System.Data.SqlClient.SqlException exception)
			{
				if(reTryOnSqlException && exception.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", 
						System.Environment.NewLine, 
						Fenvolia.Exceptions.ExceptionManager.BuildMessage(exception)),
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);

					if (reader != null) reader.Close();
					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}

		#endregion

		#region Collection Count

		/// <summary>
		/// Returns a Integer value indicating the number of entries that matched the criteria.
		/// </summary>
		/// <param name="entityQuery"><see cref="Fenvolia.cSupport.EntityQuery"/></param>
		/// <returns>Number of entries that would be returned based on the queryCondition.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery) 
		{
			if(entityQuery != null)
			{
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}

			return GetCollectionCount(entityQuery, 30);			
		}

		/// <summary>
		/// Returns a Integer value indicating the number of entries that matched the criteria.
		/// </summary>
		/// <param name="entityQuery"><see cref="Fenvolia.cSupport.EntityQuery"/></param>
		/// <param name="commandTimeout">The time in seconds to wait for the command to execute.</param>	
		/// <returns>Number of entries that would be returned based on the queryCondition.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Returns a Integer value indicating the number of entries that matched the criteria.
		/// </summary>
		/// <param name="entityQuery"><see cref="Fenvolia.cSupport.EntityQuery"/></param>
		/// <param name="commandTimeout">The time in seconds to wait for the command to execute.</param>	
		/// <param name="reTryOnSqlException">Specifies whether the SQL query should be retried if an occur.</param>
		/// <returns>Number of entries that would be returned based on the queryCondition.</returns>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			System.Text.StringBuilder sql = new System.Text.StringBuilder();
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "ASSET_TYPE_CUSTOM_NOTIFICATION_MAP", "ID");
	
			if(entityQuery != null)
			{                
				// The same join and where fragments as GetSelectStatement are used, so the count
				// equals the rows an unpaged load returns. Paging is not applied, so the result is
				// the total across all pages.
				sql.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));					
				sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// COUNT returns int in SQL Server, so the scalar unboxes directly to int.
				return (int)DataAccessService.ExecuteScalar(System.Data.CommandType.Text, sql.ToString(), commandTimeout);
			}
			catch(System.Data.SqlClient.SqlException exception)
			{
				if(reTryOnSqlException && exception.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", 
						System.Environment.NewLine, 
						Fenvolia.Exceptions.ExceptionManager.BuildMessage(exception)),
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);

					// The count uses no reader and no parameters, so nothing needs closing or
					// clearing before the retry.
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		#endregion
	
		#region Reader/Writer Methods
	
		/// <summary>
		/// Returns a <see cref="System.Data.IDataReader"/> based on the supplied <see cref="LoadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">The LoadSpan of the query.</param>
		/// <param name="entityQuery"><see cref="Fenvolia.cSupport.EntityQuery"/></param>
		protected System.Data.IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.AssetTypeCustomNotificationMapLoadSpan loadSpan, EntityQuery entityQuery) 
		{
			// This overload always uses 30 seconds, whatever entityQuery.SqlTimeout holds. Only
			// the collection loaders pass the query's own timeout.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Returns a <see cref="System.Data.IDataReader"/> based on the supplied <see cref="LoadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">The LoadSpan of the query.</param>
		/// <param name="commandTimeout">The time in seconds to wait for the command to execute.</param>	
		/// <param name="entityQuery"><see cref="Fenvolia.cSupport.EntityQuery"/></param>
		protected System.Data.IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.AssetTypeCustomNotificationMapLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout) 
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;

			string sql = GetSelectStatement(loadSpan, entityQuery);
			
			DataAccessService.Execute(System.Data.CommandType.Text, sql, out reader, commandTimeout);
			return reader;
		}
	
		/// <summary>
		/// Returns an instance of AssetTypeCustomNotificationMap object.
		/// </summary>
		/// <param name="assetTypeCustomNotificationMap"><see cref="Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap"/></param>
		/// <param name="reader">An <see cref="System.Data.IDataReader"/> that contains the reader to read the data.</param>
		/// <returns>An instance of <see cref="Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap"/> entity.</returns>
		protected Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap LoadFromReader(Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap assetTypeCustomNotificationMap, System.Data.IDataReader reader)
		{
			ValidateEntity(assetTypeCustomNotificationMap, "assetTypeCustomNotificationMap");

			// With LoadProperties false no column is read, and only the identifier given at
			// construction is set.
			if(assetTypeCustomNotificationMap.LoadSpan.LoadProperties)
			{
				// All property assignments happen between SetLoadingStatus(true) and
				// SetLoadingStatus(false).
				assetTypeCustomNotificationMap.SetLoadingStatus(true);
				
				// A property is read only when it is in the load span and not Dirty.
				// GetColumnsToSelect applies the same two tests when choosing columns, so the
				// conditions must stay identical or this code reads a column that was not
				// selected. Skipping Dirty properties also keeps unsaved local values from being
				// overwritten by stored ones.
				if(assetTypeCustomNotificationMap.LoadSpan.NotificationEvent.Load &&
					assetTypeCustomNotificationMap.LoadSpan.NotificationEvent.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// The enum is stored as its int value and cast back through int, with 0 as the
					// default passed to the read.
					assetTypeCustomNotificationMap.NotificationEvent = (Fenvolia.cSupport.Entities.AssetNotificationEvent) Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "EVENT_TYPE", 0);
				}
				if(assetTypeCustomNotificationMap.LoadSpan.Recipients.Load &&
					assetTypeCustomNotificationMap.LoadSpan.Recipients.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					assetTypeCustomNotificationMap.Recipients = (Fenvolia.cSupport.Entities.AssetNotificationRecipient) Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "RECIPIENTS", 0);
				}
				if(assetTypeCustomNotificationMap.LoadSpan.AssetType.Load &&
					assetTypeCustomNotificationMap.LoadSpan.AssetType.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					int foreignKeyIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID_ASSET_TYPE", 0);
					// A key of 0 or below means no related asset type and assigns an empty
					// AssetType. The default of 0 passed to the read falls into this case.
					if(foreignKeyIdentifier > 0)
					{
						// An AssetType already holding the same identifier is kept. A new instance
						// is created only when the key differs.
						if(foreignKeyIdentifier != assetTypeCustomNotificationMap.AssetType.Identifier)
						{
							assetTypeCustomNotificationMap.AssetType = new Fenvolia.cSupport.Entities.AssetType(foreignKeyIdentifier);
						}
					}
					else
					{
						assetTypeCustomNotificationMap.AssetType = new Fenvolia.cSupport.Entities.AssetType();
					}
				}
				if(assetTypeCustomNotificationMap.LoadSpan.AssetCustomNotification.Load &&
					assetTypeCustomNotificationMap.LoadSpan.AssetCustomNotification.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// This follows the same rules as the asset type: a key of 0 or below gives an
					// empty AssetCustomNotification, and a matching identifier keeps the existing
					// instance.
					int foreignKeyIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID_ASSET_CUSTOM_NOTIFICATION", 0);
					if(foreignKeyIdentifier > 0)
					{
						if(foreignKeyIdentifier != assetTypeCustomNotificationMap.AssetCustomNotification.Identifier)
						{
							assetTypeCustomNotificationMap.AssetCustomNotification = new Fenvolia.cSupport.Entities.AssetCustomNotification(foreignKeyIdentifier);
						}
					}
					else
					{
						assetTypeCustomNotificationMap.AssetCustomNotification = new Fenvolia.cSupport.Entities.AssetCustomNotification();
					}
				
				}
				assetTypeCustomNotificationMap.SetLoadingStatus(false);
			}
			
			return assetTypeCustomNotificationMap;
		}

		/// <summary>
		/// Returns a populated SQL Select statement based on the supplied LoadSpan.
		/// </summary>
		/// <param name="loadSpan"><see cref="Fenvolia.cSupport.Entities.LoadSpans.AssetTypeCustomNotificationMapLoadSpan"/></param>
		/// <param name="entityQuery"><see cref="Fenvolia.cSupport.EntityQuery"/></param>
		/// <returns>SQL select statement</returns>
		protected string GetSelectStatement(Fenvolia.cSupport.Entities.LoadSpans.AssetTypeCustomNotificationMapLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			System.Text.StringBuilder sql = 
				new System.Text.StringBuilder("SELECT ");

			string columns = 
					GetColumnsToSelect(loadSpan);

			sql.Append(columns);

			if(entityQuery != null && entityQuery.EnablePaging)
			{
				sql.Append(", ROW_NUMBER() OVER(ORDER BY ");

				// ROW_NUMBER requires an ORDER BY, so paging without a sort expression numbers the
				// rows by ID.
				if(string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sql.Append(string.Format("{0}.{1}",  "ASSET_TYPE_CUSTOM_NOTIFICATION_MAP", "ID"));
				}
				else
				{
					sql.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}

				sql.Append(") as RowNum");
			}

			sql.AppendFormat(" FROM {0} ", "ASSET_TYPE_CUSTOM_NOTIFICATION_MAP");

			if(entityQuery != null)
			{
				sql.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// ORDER BY is added only when not paging. In the paged form this statement becomes a
			// derived table, where SQL Server rejects ORDER BY without TOP. There the sort is
			// carried by ROW_NUMBER() OVER instead.
			if(entityQuery != null && string.IsNullOrEmpty(entityQuery.SortExpression) == false && entityQuery.EnablePaging == false)
			{
				sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			if(entityQuery != null && entityQuery.EnablePaging)
			{
				// Paging wraps the whole statement built so far in an outer SELECT. The derived
				// table is aliased with the table name, so the column list qualified with
				// ASSET_TYPE_CUSTOM_NOTIFICATION_MAP still resolves in the outer query. RowNum is
				// filtered out here because a window function result cannot be used in the WHERE
				// clause of the query that computes it.
				sql.Insert(0, string.Format("SELECT {0} FROM (", columns));
				// RowNum starts at 1 while StartRowIndex starts at 0. So StartRowIndex 20 with
				// MaximumRows 10 selects RowNum 21 through 30, the third page of ten. MaximumRows
				// 0 gives BETWEEN 21 AND 20, which is an empty page.
				sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "ASSET_TYPE_CUSTOM_NOTIFICATION_MAP", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sql.ToString();
		}

		/// <summary>
		/// Returns a populated columns string for SQL Select statement based on the supplied LoadSpan.
		/// </summary>
		/// <param name="loadSpan"><see cref="Fenvolia.cSupport.Entities.LoadSpans.AssetTypeCustomNotificationMapLoadSpan"/></param>
		/// <returns>SQL select statement column list</returns>
		protected string GetColumnsToSelect(Fenvolia.cSupport.Entities.LoadSpans.AssetTypeCustomNotificationMapLoadSpan loadSpan)
		{
			System.Text.StringBuilder columns = new System.Text.StringBuilder();

			// ID is always selected because the loaders read it from every row to construct the
			// entity, even when no other property is loaded.
			columns.AppendFormat("{0}.{1}",  "ASSET_TYPE_CUSTOM_NOTIFICATION_MAP", "ID");
					
			if(loadSpan.NotificationEvent.Load && loadSpan.NotificationEvent.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]",  "ASSET_TYPE_CUSTOM_NOTIFICATION_MAP", "EVENT_TYPE");
			}
			if(loadSpan.Recipients.Load && loadSpan.Recipients.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]",  "ASSET_TYPE_CUSTOM_NOTIFICATION_MAP", "RECIPIENTS");
			}
			if(loadSpan.AssetType.Load && loadSpan.AssetType.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]",  "ASSET_TYPE_CUSTOM_NOTIFICATION_MAP", "ID_ASSET_TYPE");
			}
			if(loadSpan.AssetCustomNotification.Load && loadSpan.AssetCustomNotification.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]",  "ASSET_TYPE_CUSTOM_NOTIFICATION_MAP", "ID_ASSET_CUSTOM_NOTIFICATION");
			}

			return columns.ToString();
		}

		#endregion
	
		#region Resolve Property Name methods

		/// <summary>
		/// This holds the column names and the two callbacks EntityQuery uses to turn property
		/// names into SQL for sorting, filtering and joins.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// Returns a resolved sort expression for the passed property name.
			/// </summary>
			/// <param name="valueContainingPropertyName">Contains the property name to resolve.</param>
			/// <param name="tableAlias">Specifies an alias for the table instead of the default generated alias.</param>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if(string.IsNullOrEmpty(tableAlias))
				{	// Use the table's name as the table alias since no alias was specified.
					tableAlias = DataDefinitionsBase.Table;
				}
				string tableAliasPrefix = tableAlias + ".";
			
				// Resolve Associated Entity Property Names
				if(valueContainingPropertyName.StartsWith("AssetType."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("AssetType.", string.Empty);
					// For a name like "AssetType.<property>", the prefix is dropped and
					// AssetTypeProviderBase resolves the rest against the alias
					// ASSET_TYPES__ID_ASSET_TYPE. AddJoinsForPropertyName gives its join the same
					// alias, so both must be built alike.
					return Fenvolia.cSupport.Providers.Generated.AssetTypeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "ASSET_TYPES", AssetTypeIdentifier));
				}
				if(valueContainingPropertyName.StartsWith("AssetCustomNotification."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("AssetCustomNotification.", string.Empty);
					// This alias, ASSET_CUSTOM_NOTIFICATIONS__ID_ASSET_CUSTOM_NOTIFICATION, must
					// match the one used for the join in AddJoinsForPropertyName.
					return Fenvolia.cSupport.Providers.Generated.AssetCustomNotificationProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "ASSET_CUSTOM_NOTIFICATIONS", AssetCustomNotificationIdentifier));
				}

				// Matching on the name followed by a space lets a sort direction follow it. With
				// no alias given, "Identifier DESC" becomes "ASSET_TYPE_CUSTOM_NOTIFICATION_MAP.ID
				// DESC".
				if(valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", tableAliasPrefix + DataDefinitionsBase.Identifier);                
				}
				if(valueContainingPropertyName.Equals("NotificationEvent") || valueContainingPropertyName.StartsWith("NotificationEvent "))
				{
					return valueContainingPropertyName.Replace("NotificationEvent", tableAliasPrefix + DataDefinitionsBase.NotificationEvent);                
				}
				if(valueContainingPropertyName.Equals("Recipients") || valueContainingPropertyName.StartsWith("Recipients "))
				{
					return valueContainingPropertyName.Replace("Recipients", tableAliasPrefix + DataDefinitionsBase.Recipients);                
				}
				// Only Identifier, NotificationEvent, Recipients and names prefixed by the two
				// related entities resolve. Any other name throws NotSupportedException.
				throw new System.NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Adds the specified joins to the list if they are not already in it.
			/// </summary>
			/// <param name="valueContainingPropertyName">Contains the property name to resolve.</param>			
			/// <param name="joins">Contains the <see cref="List"/> of joins to which to add the specified joins.</param>
			/// <param name="innerJoin">Specifies if the join should be an INNER JOIN (true) or a LEFT OUTER JOIN (false).</param>
			/// <param name="tableAlias">Specifies an alias for the table instead of the default generated alias.</param>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, System.Collections.Generic.List<string> joins, bool innerJoin, string tableAlias)
			{
				string joinTableAlias;
				
				// With no alias given, the table name itself qualifies the foreign key column in
				// the ON clause.
				if(string.IsNullOrEmpty(tableAlias))
				{	// Use the table's name as the table alias since no alias was specified.
					tableAlias = DataDefinitionsBase.Table;                
				}
				
				if(valueContainingPropertyName.StartsWith("AssetType."))
				{
					joinTableAlias = string.Format("{0}__{1}", "ASSET_TYPES", AssetTypeIdentifier);
					// A join is added only if no existing join text contains its alias, so several
					// properties of the related asset type share one join.
					if(joins.TrueForAll(value => (value.Contains(joinTableAlias) == false)))
					{
						// The join compares the foreign key in this table with ID in the joined
						// table. innerJoin decides whether rows without a related asset type drop
						// out (INNER) or stay (LEFT OUTER).
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "ASSET_TYPES", joinTableAlias, tableAlias, AssetTypeIdentifier, Identifier)); 
					}
				}
				if(valueContainingPropertyName.StartsWith("AssetCustomNotification."))
				{
					joinTableAlias = string.Format("{0}__{1}", "ASSET_CUSTOM_NOTIFICATIONS", AssetCustomNotificationIdentifier);
					// One join per alias, as for the asset type. Names without either prefix add
					// no join.
					if(joins.TrueForAll(value => (value.Contains(joinTableAlias) == false)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "ASSET_CUSTOM_NOTIFICATIONS", joinTableAlias, tableAlias, AssetCustomNotificationIdentifier, Identifier)); 
					}
				}
			}
			
			/// <summary>
			/// Contains the table name.
			/// </summary>
			public const string Table = "ASSET_TYPE_CUSTOM_NOTIFICATION_MAP";
			
			public const string Identifier = "ID";
			public const string NotificationEvent = "EVENT_TYPE";
			public const string Recipients = "RECIPIENTS";
			public const string AssetTypeIdentifier = "ID_ASSET_TYPE";
			public const string AssetCustomNotificationIdentifier = "ID_ASSET_CUSTOM_NOTIFICATION";
			
			/// <summary>
			/// Every column is a 32-bit integer, and all parameters added in this class take their
			/// type from these definitions.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo IdentifierColumn = new Fenvolia.Data.Access.ColumnInfo("ID", Fenvolia.Data.Access.ParameterType.Int32);
			public static readonly Fenvolia.Data.Access.ColumnInfo NotificationEventColumn = new Fenvolia.Data.Access.ColumnInfo("EVENT_TYPE", Fenvolia.Data.Access.ParameterType.Int32);
			public static readonly Fenvolia.Data.Access.ColumnInfo RecipientsColumn = new Fenvolia.Data.Access.ColumnInfo("RECIPIENTS", Fenvolia.Data.Access.ParameterType.Int32);
			public static readonly Fenvolia.Data.Access.ColumnInfo AssetTypeIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo("ID_ASSET_TYPE", Fenvolia.Data.Access.ParameterType.Int32);
			public static readonly Fenvolia.Data.Access.ColumnInfo AssetCustomNotificationIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo("ID_ASSET_CUSTOM_NOTIFICATION", Fenvolia.Data.Access.ParameterType.Int32);
		}
		#endregion
		#endregion
	}

}

namespace Fenvolia.cSupport.Providers.Generated
{
	using System;
	using System.Data;
	using System.Text;
	using Fenvolia.Data.Access;
	using Fenvolia.LoggingManagement;
	using Fenvolia.Exceptions;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using System.Data.SqlClient;

	/// <summary>
	///		Provides a base class implementation for ConfigurationItemCustomNotificationProvider.
	/// </summary>
	internal abstract class ConfigurationItemCustomNotificationProviderBase : ProviderBase
	{
		#region Operations
		/// <summary>
		///		Selects an instance of <see cref="ConfigurationItemCustomNotification"/>
		///		on the underlying data source.
		/// </summary>
		/// <param name="identifier">
		///		A <see cref="System.Int32"/> instance containing
		///		the identifier for the underlying data source.
		/// </param>
		/// <param name="loadSpan">
		///		An enumeration of LoadSpan values that indicate what members are to be loaded.
		/// </param>
		/// <returns>An instance of <see cref="ConfigurationItemCustomNotification"/>.</returns>
		internal virtual ConfigurationItemCustomNotification Get(int identifier, ConfigurationItemCustomNotificationLoadSpan loadSpan)
		{
			// Both arguments are validated before an entity is built; the lookup then goes through
			// Load, which throws when no row has this identifier.
			this.ValidateIdentifier(identifier);
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			
			var configurationItemCustomNotification = new ConfigurationItemCustomNotification(identifier, loadSpan);

			return this.Load(configurationItemCustomNotification);
		}


		/// <summary>
		///		Fills an instance of ConfigurationItemCustomNotification.
		/// </summary>
		/// <param name="configurationItemCustomNotification">
		///		The instance to be filled.
		/// </param>
		internal virtual void Fill(Entities.Generated.ConfigurationItemCustomNotificationBase configurationItemCustomNotification)
		{
			// The entity is filled in place; the instance returned by Load is the same one, so it
			// is discarded here.
			this.Load(configurationItemCustomNotification);
		}


		/// <summary>
		///		Persists a new instance of <see cref="ConfigurationItemCustomNotification"/>
		///		to the underlying data source.
		/// </summary>
		/// <param name="configurationItemCustomNotification">
		///		An instance of <see cref="ConfigurationItemCustomNotification"/> to
		///		persist to the underlying data source.
		///	</param>
		internal virtual void Insert(ConfigurationItemCustomNotification configurationItemCustomNotification)
		{
			this.Insert(configurationItemCustomNotification, true);
		}
		
		
		/// <summary>
		///		Persists a new instance of <see cref="ConfigurationItemCustomNotification"/>
		///		to the underlying data source.
		/// </summary>
		/// <param name="configurationItemCustomNotification">
		///		An instance of <see cref="ConfigurationItemCustomNotification"/> to
		///		persist to the underlying data source.
		///	</param>
		/// <param name="reTryOnSqlException">
		///		Should the operation be attempted again if a SqlException is thrown?
		/// </param>
		private void Insert(ConfigurationItemCustomNotification configurationItemCustomNotification, bool reTryOnSqlException)
		{
			this.ValidateEntity(configurationItemCustomNotification, "configurationItemCustomNotification", false);
			// The LoadSpan decides which columns are written: only properties in the Dirty state
			// become part of the INSERT.
			this.ValidateLoadSpan(configurationItemCustomNotification.LoadSpan, "configurationItemCustomNotification.LoadSpan");

			Int32 identifier = 0;

			try
			{
				StringBuilder query = new StringBuilder("INSERT INTO CONFIGURATION_ITEM_CUSTOM_NOTIFICATIONS");
				
				if (configurationItemCustomNotification.LoadSpan.IsDirty)
				{
					query.Append(" (");
					StringBuilder values = new StringBuilder(" VALUES (");

					if (configurationItemCustomNotification.LoadSpan.Subject.State == LoadSpanState.Dirty)
					{	
						// A null parameter value is treated by ADO.NET as not supplied, so null is
						// sent explicitly as DBNull.Value to store NULL.
						if (configurationItemCustomNotification.Subject == null)
						{
							DataAccessService.AddParameter("@Subject", DataDefinitionsBase.SubjectColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Subject", DataDefinitionsBase.SubjectColumn, configurationItemCustomNotification.Subject);
						}
						
						query.AppendFormat("[{0}],", "SUBJECT");
						values.Append("@Subject,");
					}
					
					if (configurationItemCustomNotification.LoadSpan.Message.State == LoadSpanState.Dirty)
					{	
						if (configurationItemCustomNotification.Message == null)
						{
							DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, configurationItemCustomNotification.Message);
						}
						
						query.AppendFormat("[{0}],", "MESSAGE_TEXT");
						values.Append("@Message,");
					}
					
					if (configurationItemCustomNotification.LoadSpan.IncludeAttachments.State == LoadSpanState.Dirty)
					{	
						DataAccessService.AddParameter("@IncludeAttachments", DataDefinitionsBase.IncludeAttachmentsColumn, configurationItemCustomNotification.IncludeAttachments);
						
						query.AppendFormat("[{0}],", "INCLUDE_ATTACHMENTS_FROM_CONFIGURATION_ITEM");
						values.Append("@IncludeAttachments,");
					}
					
					if (configurationItemCustomNotification.LoadSpan.Guid.State == LoadSpanState.Dirty)
					{	
						// Guid.Empty is stored as NULL. LoadFromReader maps NULL back to
						// Guid.Empty, so the empty value round-trips.
						if (configurationItemCustomNotification.Guid == Guid.Empty)
						{
							DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, configurationItemCustomNotification.Guid);
						}
						
						query.AppendFormat("[{0}],", "GUID");
						values.Append("@Guid,");
					}
					
					if (configurationItemCustomNotification.LoadSpan.DeliveryPriority.State == LoadSpanState.Dirty)
					{	
						// The enum is stored as its integer value; LoadFromReader casts it back to
						// EmailPriority.
						DataAccessService.AddParameter("@DeliveryPriority", DataDefinitionsBase.DeliveryPriorityColumn, (int)configurationItemCustomNotification.DeliveryPriority);
						
						query.AppendFormat("[{0}],", "DELIV_PRIORITY");
						values.Append("@DeliveryPriority,");
					}

					// Every column and value above ends with a comma; this drops the last one
					// before the lists are closed.
					query.Remove(query.Length - 1, 1);
					
					values.Remove(values.Length - 1, 1);
					values.Append(")");
					
					query.Append(")");
					query.Append(values.ToString());
				}
				else
				{
					// With no dirty properties, the row is inserted using only the column
					// defaults.
					query.Append(" DEFAULT VALUES");
				}
				
				// The output parameter is 4 bytes, the size of an Int32. It receives the new row's
				// ID from the batch appended below.
				DataAccessService.AddParameter("@identifier", System.Data.ParameterDirection.Output, ParameterType.Int32, 4);
				
				// SCOPE_IDENTITY returns the identity generated in this scope only. Identities
				// created by triggers on other tables therefore do not leak into @identifier.
				query.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, query.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{	
				// SQL Server error 1205 means this session was chosen as a deadlock victim. The
				// retry runs with reTryOnSqlException set to false, so a second deadlock, or any
				// other SqlException, propagates to the caller.
				if (reTryOnSqlException && sqlException.Number == 1205) 
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Informational);
                    // Parameters are held on the shared DataAccessService. Clearing them first
                    // lets the retry re-add every parameter under the same names onto an empty
                    // list.
                    DataAccessService.ClearParameters();
					this.Insert(configurationItemCustomNotification, false);
					// Returning here matters: without it, control would reach SetIdentifier below
					// with the 0 left over from the failed attempt and overwrite the identifier
					// the retry just assigned.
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

			// This is reached only when the first attempt succeeded; the retry path assigns the
			// identifier inside its own call and returns.
			configurationItemCustomNotification.SetIdentifier(identifier);
		}
		
		
		/// <summary>
		///		Persists the changes of an existing instance of <see cref="ConfigurationItemCustomNotification"/>
		///		to the underlying data source.
		/// </summary>
		/// <param name="configurationItemCustomNotification">
		///		An instance of <see cref="ConfigurationItemCustomNotification"/> to
		///		persist to the underlying data source.
		///	</param>
		internal virtual void Update(ConfigurationItemCustomNotification configurationItemCustomNotification)
		{
			this.Update(configurationItemCustomNotification, true);
		}
		
		
		/// <summary>
		///		Persists the changes of an existing instance of <see cref="ConfigurationItemCustomNotification"/>
		///		to the underlying data source.
		/// </summary>
		/// <param name="configurationItemCustomNotification">
		///		An instance of <see cref="ConfigurationItemCustomNotification"/> to
		///		persist to the underlying data source.
		///	</param>
		/// <param name="reTryOnSqlException">
		///		Should the operation be attempted again if a SqlException is thrown?
		/// </param>
		private void Update(ConfigurationItemCustomNotification configurationItemCustomNotification, bool reTryOnSqlException)
		{
			this.ValidateEntity(configurationItemCustomNotification, "configurationItemCustomNotification");
			this.ValidateLoadSpan(configurationItemCustomNotification.LoadSpan, "configurationItemCustomNotification.LoadSpan");

			// When no base property is dirty, no statement is executed and no parameters are
			// added.
			if (!configurationItemCustomNotification.LoadSpan.IsBaseDirty)
			{
				return;
			}

			var updateCommandText = new StringBuilder("UPDATE CONFIGURATION_ITEM_CUSTOM_NOTIFICATIONS SET ");

			try
			{
				if (configurationItemCustomNotification.LoadSpan.Subject.State == LoadSpanState.Dirty)
				{	
					DataAccessService.AddParameter("@Subject", DataDefinitionsBase.SubjectColumn, configurationItemCustomNotification.Subject);
					// Unlike Insert, Subject and Message are passed as they are here, without a
					// DBNull.Value substitution.
					updateCommandText.AppendFormat("[{0}]{1}", "SUBJECT", " = @Subject,");
				}
				
				if (configurationItemCustomNotification.LoadSpan.Message.State == LoadSpanState.Dirty)
				{	
					DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, configurationItemCustomNotification.Message);
					updateCommandText.AppendFormat("[{0}]{1}", "MESSAGE_TEXT", " = @Message,");
				}
				
				if (configurationItemCustomNotification.LoadSpan.IncludeAttachments.State == LoadSpanState.Dirty)
				{	
					DataAccessService.AddParameter("@IncludeAttachments", DataDefinitionsBase.IncludeAttachmentsColumn, configurationItemCustomNotification.IncludeAttachments);
					updateCommandText.AppendFormat("[{0}]{1}", "INCLUDE_ATTACHMENTS_FROM_CONFIGURATION_ITEM", " = @IncludeAttachments,");
				}
				
				if (configurationItemCustomNotification.LoadSpan.Guid.State == LoadSpanState.Dirty)
				{	
					if (configurationItemCustomNotification.Guid == Guid.Empty)
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, configurationItemCustomNotification.Guid);
					}

					updateCommandText.AppendFormat("[{0}]{1}", "GUID", " = @Guid,");
				}
				
				if (configurationItemCustomNotification.LoadSpan.DeliveryPriority.State == LoadSpanState.Dirty)
				{	
					DataAccessService.AddParameter("@DeliveryPriority", DataDefinitionsBase.DeliveryPriorityColumn, (int)configurationItemCustomNotification.DeliveryPriority);
					updateCommandText.AppendFormat("[{0}]{1}", "DELIV_PRIORITY", " = @DeliveryPriority,");
				}

				// Strips the trailing comma of the last "= @param," assignment. This relies on at
				// least one dirty column having been appended above.
				updateCommandText.Remove(updateCommandText.Length - 1, 1);
				updateCommandText.Append(" WHERE ID = @identifier");

				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemCustomNotification.Identifier);

                DataAccessService.Execute(CommandType.Text, updateCommandText.ToString());
            }
			catch (SqlException sqlException)
			{	
				if (reTryOnSqlException && sqlException.Number == 1205) 
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Informational);
                    DataAccessService.ClearParameters();
					// The retry's own finally clears its parameters. This call's finally then runs
					// again, which leaves the list empty either way.
					this.Update(configurationItemCustomNotification, false);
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
		///		Selects an instance of <see cref="ConfigurationItemCustomNotification"/>
		///		on the underlying data source.
		/// </summary>
		/// <param name="configurationItemCustomNotification">
		///		An instance of <see cref="Entities.Generated.ConfigurationItemCustomNotificationBase"/> that contains the indentifier of the entity to load.
		///	</param>
		/// <returns>An instance of <see cref="ConfigurationItemCustomNotification"/>.</returns>
		protected ConfigurationItemCustomNotification Load(Fenvolia.cSupport.Entities.Generated.ConfigurationItemCustomNotificationBase configurationItemCustomNotification)
		{
			this.ValidateEntity(configurationItemCustomNotification, "configurationItemCustomNotification");

			EntityQuery query = new EntityQuery();			
			query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
						
			try
			{
				// The WHERE condition set above refers to @identifier. The parameter must be on
				// DataAccessService before the reader is opened, and it is cleared afterwards
				// whether or not a row is found.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemCustomNotification.Identifier);

				return this.Load(configurationItemCustomNotification, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region Operations (with Query)	
		/// <summary>
		///		Selects an instance of <see cref="ConfigurationItemCustomNotification"/>
		///		on the underlying data source.
		/// </summary>
		/// <param name="configurationItemCustomNotification">
		///		An instance of <see cref="Entities.Generated.ConfigurationItemCustomNotificationBase"/> that contains the indentifier of the entity to load.
		///	</param>
		/// <param name="entityQuery">
		///		An instance of <see cref="EntityQuery"/> that
		///		contains the parameters for the underlying select statement.
		///	</param>
		/// <returns>An instance of <see cref="ConfigurationItemCustomNotification"/>.</returns>
		protected ConfigurationItemCustomNotification Load(Entities.Generated.ConfigurationItemCustomNotificationBase configurationItemCustomNotification, EntityQuery entityQuery)
		{
			return this.Load(configurationItemCustomNotification, entityQuery, true);
		}


		/// <summary>
		///		Selects an instance of <see cref="ConfigurationItemCustomNotification"/>
		///		on the underlying data source.
		/// </summary>
		/// <param name="configurationItemCustomNotification">
		///		An instance of <see cref="Entities.Generated.ConfigurationItemCustomNotificationBase"/> that contains the indentifier of the entity to load.
		///	</param>
		/// <param name="entityQuery">
		///		An instance of <see cref="EntityQuery"/> that
		///		contains the parameters for the underlying select statement.
		///	</param>
		/// <param name="reTryOnSqlException">
		///		Should the operation be attempted again if a SqlException is thrown?
		/// </param>
		/// <returns>An instance of <see cref="ConfigurationItemCustomNotification"/>.</returns>
		private ConfigurationItemCustomNotification Load(Entities.Generated.ConfigurationItemCustomNotificationBase configurationItemCustomNotification, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateEntity(configurationItemCustomNotification, "configurationItemCustomNotification");

			IDataReader reader = null;

			try
			{
				reader = this.GetReader(configurationItemCustomNotification.LoadSpan, entityQuery);
				
				if (reader != null && reader.Read())
				{
					// The cast requires the base-typed argument to actually be a
					// ConfigurationItemCustomNotification; any other subclass throws
					// InvalidCastException here.
					return this.LoadFromReader((ConfigurationItemCustomNotification)configurationItemCustomNotification, reader);
				}
				
				// A missing row is an error on this path, unlike Load(loadSpan, entityQuery),
				// which returns null. The EntryNotFoundException is not a SqlException, so it is
				// never retried.
				var onEntryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				onEntryNotFoundException.AdditionalInformation.Add("Identifier", configurationItemCustomNotification.Identifier.ToString());
				
				throw onEntryNotFoundException;
			}
			catch (SqlException sqlException)
			{	
				if (reTryOnSqlException && sqlException.Number == 1205) 
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Informational);
                    
					// The reader from the failed attempt is closed before the retry opens a new
					// one.
					if (reader != null)
					{
						reader.Close();
					}
					
					return this.Load(configurationItemCustomNotification, entityQuery, false);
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
		///		Selects an instance of <see cref="ConfigurationItemCustomNotification"/>
		///		on the underlying data source.
		/// </summary>
		/// <param name="loadSpan">
		///		An enumeration of LoadSpan values that indicate what members are to be loaded.
		/// </param>
		/// <param name="entityQuery">
		///		An instance of <see cref="EntityQuery"/> that
		///		contains the parameters for the underlying select statement.
		///	</param>
		/// <returns>An instance of <see cref="ConfigurationItemCustomNotification"/>.</returns>
		protected ConfigurationItemCustomNotification Load(ConfigurationItemCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}


		/// <summary>
		///		Selects an instance of <see cref="ConfigurationItemCustomNotification"/>
		///		on the underlying data source.
		/// </summary>
		/// <param name="loadSpan">
		///		An enumeration of LoadSpan values that indicate what members are to be loaded.
		/// </param>
		/// <param name="entityQuery">
		///		An instance of <see cref="EntityQuery"/> that
		///		contains the parameters for the underlying select statement.
		///	</param>
		/// <param name="reTryOnSqlException">
		///		Should the operation be attempted again if a SqlException is thrown?
		/// </param>
		/// <returns>An instance of <see cref="ConfigurationItemCustomNotification"/>.</returns>
		private ConfigurationItemCustomNotification Load(ConfigurationItemCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = this.GetReader(loadSpan, entityQuery);
				
				if (reader != null && reader.Read())
				{
					// The identifier is read with a default of 0 and used to construct the entity
					// before the remaining columns are loaded into it. No row returns null rather
					// than throwing.
					return LoadFromReader(new ConfigurationItemCustomNotification(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}

				return null;
			}
			catch (SqlException sqlException)
			{	
				if (reTryOnSqlException && sqlException.Number == 1205) 
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Informational);
                    
					if (reader != null)
					{
						reader.Close();
					}
					
					return this.Load(loadSpan, entityQuery, false);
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
		///		Selects a collection of <see cref="ConfigurationItemCustomNotification"/>
		///		instances on the underlying data source.
		/// </summary>
		/// <param name="loadSpan">
		///		An enumeration of LoadSpan values that indicate what members are to be loaded.
		/// </param>
		/// <param name="entityQuery">
		///		An instance of <see cref="EntityQuery"/> that
		///		contains the parameters for the underlying select statement.
		///	</param>
		/// <returns>A collection of <see cref="ConfigurationItemCustomNotification"/>.</returns>
		protected virtual ConfigurationItemCustomNotificationCollection LoadCollection(ConfigurationItemCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// When there is no query, the command timeout falls back to 30 seconds; otherwise the
			// query's SqlTimeout is used.
			if (entityQuery != null)
			{
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			
			return this.LoadCollection(loadSpan, entityQuery, 30);
		}


		/// <summary>
		///		Selects a collection of <see cref="ConfigurationItemCustomNotification"/>
		///		instances on the underlying data source.
		/// </summary>
		/// <param name="loadSpan">
		///		An enumeration of LoadSpan values that indicate what members are to be loaded.
		/// </param>
		/// <param name="entityQuery">
		///		An instance of <see cref="EntityQuery"/> that
		///		contains the parameters for the underlying select statement.
		///	</param>
		/// <param name="commandTimeout">
		///		A System.Int32 instance that contains the time in seconds to wait before terminating the attempt to execute a command and generating an error.  Zero cuases an indefinite wait.
		///	</param>
		/// <returns>A collection of <see cref="ConfigurationItemCustomNotification"/>.</returns>
		protected virtual ConfigurationItemCustomNotificationCollection LoadCollection(ConfigurationItemCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}


		/// <summary>
		///		Selects a collection of <see cref="ConfigurationItemCustomNotification"/>
		///		instances on the underlying data source.
		/// </summary>
		/// <param name="loadSpan">
		///		An enumeration of LoadSpan values that indicate what members are to be loaded.
		/// </param>
		/// <param name="entityQuery">
		///		An instance of <see cref="EntityQuery"/> that
		///		contains the parameters for the underlying select statement.
		///	</param>
		/// <param name="commandTimeout">
		///		A System.Int32 instance that contains the time in seconds to wait before terminating the attempt to execute a command and generating an error.  Zero cuases an indefinite wait.
		///	</param>
		/// <param name="reTryOnSqlException">
		///		Should the operation be attempted again if a SqlException is thrown?
		/// </param>
		/// <returns>A collection of <see cref="ConfigurationItemCustomNotification"/>.</returns>
		private ConfigurationItemCustomNotificationCollection LoadCollection(ConfigurationItemCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			var ConfigurationItemCustomNotifications = new ConfigurationItemCustomNotificationCollection();
	
			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);
				
				// With no rows, an empty collection is returned, never null. IsLoading is set only
				// around the adds.
				if (reader != null && reader.Read())
				{
					ConfigurationItemCustomNotifications.IsLoading = true;

					ConfigurationItemCustomNotification ConfigurationItemCustomNotification = null;

					do 
					{
						// A new entity is built for each row, and all of them share the same
						// loadSpan instance.
						ConfigurationItemCustomNotification = new ConfigurationItemCustomNotification(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						ConfigurationItemCustomNotifications.Add(this.LoadFromReader(ConfigurationItemCustomNotification, reader));
					} 
					while(reader.Read()); 
					
					ConfigurationItemCustomNotifications.IsLoading = false;
				}

				return ConfigurationItemCustomNotifications;
			}
			catch (SqlException sqlException)
			{	
				if (reTryOnSqlException && sqlException.Number == 1205) 
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Informational);
                    
					if (reader != null)
					{
						reader.Close();
					}
					
					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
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
		///		Gets the count of items for a search.
		/// </summary>
		/// <param name="entityQuery">
		///		An instance of <see cref="EntityQuery"/> that
		///		contains the parameters for the underlying select statement.
		///	</param>
		/// <returns>The count of <see cref="ConfigurationItemCustomNotification"/>.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			
			return this.GetCollectionCount(entityQuery, 30);
		}
		
		
		/// <summary>
		///		Gets the count of items for a search.
		/// </summary>
		/// <param name="entityQuery">
		///		An instance of <see cref="EntityQuery"/> that
		///		contains the parameters for the underlying select statement.
		///	</param>
		/// <param name="commandTimeout">
		///		A System.Int32 instance that contains the time in seconds to wait before terminating the attempt to execute a command and generating an error.  Zero cuases an indefinite wait.
		///	</param>
		/// <returns>The count of <see cref="ConfigurationItemCustomNotification"/>.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}
		
		
		/// <summary>
		///		Gets the count of items for a search.
		/// </summary>
		/// <param name="entityQuery">
		///		An instance of <see cref="EntityQuery"/> that
		///		contains the parameters for the underlying select statement.
		///	</param>
		/// <param name="commandTimeout">
		///		A System.Int32 instance that contains the time in seconds to wait before terminating the attempt to execute a command and generating an error.  Zero cuases an indefinite wait.
		///	</param>
		/// <param name="reTryOnSqlException">
		///		Should the operation be attempted again if a SqlException is thrown?
		/// </param>
		/// <returns>The count of <see cref="ConfigurationItemCustomNotification"/>.</returns>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{			
			StringBuilder query = new StringBuilder();
			// This counts ID values using the same join and WHERE clause as GetSelectStatement.
			// The count therefore matches an unpaged load of the same query; paging and sorting do
			// not apply.
			query.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				query.Append(entityQuery.GetJoinStatement(null));
				query.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
            
			try
			{
				// COUNT returns an SQL int, so the scalar unboxes directly to int.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, query.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{	
				if (reTryOnSqlException && sqlException.Number == 1205) 
				{
					// This path clears no parameters before the retry, because none are added on
					// this path.
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Informational);
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion

		#region To Entity
		/// <summary>
		///		Gets a SqlDataReader for the underlying SELECT command.
		/// </summary>
		/// <param name="loadSpan">
		///		An enumeration of LoadSpan values that indicate what members are to be loaded.
		/// </param>
		/// <param name="entityQuery">
		///		An instance of <see cref="EntityQuery"/> that
		///		contains the parameters for the underlying select statement.
		///	</param>
		/// <returns>A <see cref="IDataReader"/> of <see cref="ConfigurationItemCustomNotification"/> instances.</returns>
		protected IDataReader GetReader(ConfigurationItemCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Single-entity loads always use a 30-second timeout; entityQuery.SqlTimeout is not
			// consulted on this path.
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		
		/// <summary>
		///		Gets a SqlDataReader for the underlying SELECT command.
		/// </summary>
		/// <param name="loadSpan">
		///		An enumeration of LoadSpan values that indicate what members are to be loaded.
		/// </param>
		/// <param name="entityQuery">
		///		An instance of  <see cref="EntityQuery"/> that
		///		contains the parameters for the underlying select statement.
		///	</param>
		///	<param name="commandTimeout">
		///		A System.Int32 instance that contains the time in seconds to wait before terminating the attempt to execute a command and generating an error.  Zero cuases an indefinite wait.
		///	</param>
		/// <returns>A <see cref="IDataReader"/> of <see cref="ConfigurationItemCustomNotification"/> instances.</returns>
		protected IDataReader GetReader(ConfigurationItemCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			string selectCommandText = this.GetSelectStatement(loadSpan, entityQuery);
			// The reader comes back through the ref argument. Closing it is the caller's
			// responsibility, as the Load and LoadCollection finally blocks do.
			DataAccessService.Execute(CommandType.Text, selectCommandText, out reader, commandTimeout);

			return reader;
		}
		
		
		/// <summary>
		///		Responsible for taking the data in the reader and 
		///		building an actual instance of <see cref="ConfigurationItemCustomNotification"/>.
		/// </summary>
		/// <param name="configurationItemCustomNotification">
		///		An instance of ConfigurationItemCustomNotification that will 
		///		have its members loaded from the supplied IDataReader.
		/// </param>
		/// <param name="reader">An IDataReader instance that is returning data from the table(s).</param>
		/// <returns>An instance of <see cref="ConfigurationItemCustomNotification"/>.</returns>
		protected ConfigurationItemCustomNotification LoadFromReader(ConfigurationItemCustomNotification configurationItemCustomNotification, IDataReader reader)
		{
			this.ValidateEntity(configurationItemCustomNotification, "configurationItemCustomNotification");

			if (configurationItemCustomNotification.LoadSpan.LoadProperties)
			{	
				configurationItemCustomNotification.SetLoadingStatus(true);
				
				// Dirty properties are skipped so that values changed in memory but not yet saved
				// are not overwritten by the database copy. These conditions must stay identical
				// to the ones in GetColumnsToSelect, so that every column read here is also in the
				// SELECT list.
				if (configurationItemCustomNotification.LoadSpan.Subject.Load && configurationItemCustomNotification.LoadSpan.Subject.State != LoadSpanState.Dirty)
				{
					// NULL or absent values fall back to string.Empty, false, Guid.Empty, or -1
					// for DeliveryPriority. The -1 is cast to EmailPriority whether or not that
					// enum defines it.
					configurationItemCustomNotification.Subject = DataAccessHelper.GetValueFromReader(reader, "SUBJECT", string.Empty);
				}
				
				if (configurationItemCustomNotification.LoadSpan.Message.Load && configurationItemCustomNotification.LoadSpan.Message.State != LoadSpanState.Dirty)
				{
					configurationItemCustomNotification.Message = DataAccessHelper.GetValueFromReader(reader, "MESSAGE_TEXT", string.Empty);
				}
				
				if (configurationItemCustomNotification.LoadSpan.IncludeAttachments.Load && configurationItemCustomNotification.LoadSpan.IncludeAttachments.State != LoadSpanState.Dirty)
				{
					configurationItemCustomNotification.IncludeAttachments = DataAccessHelper.GetValueFromReader(reader, "INCLUDE_ATTACHMENTS_FROM_CONFIGURATION_ITEM", false);
				}
				
				if (configurationItemCustomNotification.LoadSpan.Guid.Load && configurationItemCustomNotification.LoadSpan.Guid.State != LoadSpanState.Dirty)
				{
					configurationItemCustomNotification.Guid = DataAccessHelper.GetValueFromReader(reader, "GUID", Guid.Empty);
				}
				
				if (configurationItemCustomNotification.LoadSpan.DeliveryPriority.Load && configurationItemCustomNotification.LoadSpan.DeliveryPriority.State != LoadSpanState.Dirty)
				{
					configurationItemCustomNotification.DeliveryPriority = (EmailPriority)DataAccessHelper.GetValueFromReader(reader, "DELIV_PRIORITY", -1);
				}
				
				configurationItemCustomNotification.SetLoadingStatus(false);
			}

			return configurationItemCustomNotification;
		}
		#endregion

		#region Select Statement
		/// <summary>
		///		Generates the text for a SELECT statement that can be used to
		///		query the underlying data source.
		/// </summary>
		/// <param name="loadSpan">
		///		An enumeration of LoadSpan values that indicate what members are to be loaded.
		/// </param>
		/// <param name="entityQuery">
		///		An instance of <see cref="EntityQuery"/> containing the parameters
		///		for the query.
		///	</param>
		/// <returns>A string that contains the SELECT statement.</returns>
		protected string GetSelectStatement(ConfigurationItemCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder selectText = new StringBuilder("SELECT ");
			string columnsToSelect = this.GetColumnsToSelect(loadSpan);
			selectText.Append(columnsToSelect);

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				selectText.Append(", ROW_NUMBER() OVER(ORDER BY ");

				// With no sort expression, paging orders by the identifier column, so row
				// numbering is still deterministic.
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectText.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					// The sort expression goes through ResolvePropertyName, so it must use
					// property names such as "Subject DESC", not column names.
					selectText.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}

				selectText.Append(") as RowNum");
			}

			// The trailing space leaves room for the join and WHERE text that is appended directly
			// after the table name.
			selectText.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{	
				selectText.Append(entityQuery.GetJoinStatement(null));
				selectText.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// ORDER BY is only added when not paging. When paging, the sort lives inside
			// ROW_NUMBER() OVER, and SQL Server rejects an ORDER BY inside a derived table that
			// has no TOP.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{	
				selectText.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Paging wraps the whole statement in a derived table aliased with the table name,
				// so the "TABLE.COLUMN" names in columnsToSelect still resolve in the outer
				// SELECT. For example, with StartRowIndex 0 and MaximumRows 10 the result is
				// "SELECT cols FROM (SELECT cols, ROW_NUMBER() OVER(ORDER BY ...) as RowNum FROM
				// ... WHERE ...) as CONFIGURATION_ITEM_CUSTOM_NOTIFICATIONS WHERE RowNum BETWEEN 1
				// AND 10".
				selectText.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// StartRowIndex is zero-based but ROW_NUMBER starts at 1, hence the +1. With
				// StartRowIndex 20 and MaximumRows 10 this gives BETWEEN 21 AND 30, and both
				// bounds are inclusive.
				selectText.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectText.ToString();
		}
		
		
		/// <summary>
		///		Gets the string for the columns to select.
		/// </summary>
		/// <param name="loadSpan">
		///		An enumeration of LoadSpan values that indicate what members are to be loaded.
		/// </param>
		/// <returns>A string representing the columns to be selected.</returns>
		protected string GetColumnsToSelect(ConfigurationItemCustomNotificationLoadSpan loadSpan)
		{
			StringBuilder selectText = new StringBuilder();
			selectText.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			// Each column is selected only when its property is requested and not dirty, which
			// matches the checks in LoadFromReader. The identifier column is always selected,
			// because the collection and query loads read it to construct each entity.
			if (loadSpan.Subject.Load && loadSpan.Subject.State != LoadSpanState.Dirty)
			{
				selectText.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Subject);
			}
			
			if (loadSpan.Message.Load && loadSpan.Message.State != LoadSpanState.Dirty)
			{
				selectText.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Message);
			}
			
			if (loadSpan.IncludeAttachments.Load && loadSpan.IncludeAttachments.State != LoadSpanState.Dirty)
			{
				selectText.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IncludeAttachments);
			}
			
			if (loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpanState.Dirty)
			{
				selectText.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);
			}
			
			if (loadSpan.DeliveryPriority.Load && loadSpan.DeliveryPriority.State != LoadSpanState.Dirty)
			{
				selectText.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DeliveryPriority);
			}
			
			return selectText.ToString();
		}
		#endregion

		#region DataDefinitions
		internal class DataDefinitionsBase
		{
			public const string Table = "CONFIGURATION_ITEM_CUSTOM_NOTIFICATIONS";
		
			public const string Identifier = "ID";
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
		
			public const string Subject = "SUBJECT";
			/// <summary>
			/// The parameter types here must match the table: Subject is ANSI text of up to 255
			/// characters, the boolean uses 1 byte, and the Guid uses 16 bytes.
			/// </summary>
			public static readonly ColumnInfo SubjectColumn = new ColumnInfo("SUBJECT", ParameterType.AnsiString, 255);
		
			public const string Message = "MESSAGE_TEXT";
			public static readonly ColumnInfo MessageColumn = new ColumnInfo("MESSAGE_TEXT", ParameterType.AnsiStringFixedLength);
		
			public const string IncludeAttachments = "INCLUDE_ATTACHMENTS_FROM_CONFIGURATION_ITEM";
			public static readonly ColumnInfo IncludeAttachmentsColumn = new ColumnInfo("INCLUDE_ATTACHMENTS_FROM_CONFIGURATION_ITEM", ParameterType.Boolean, 1);
		
			public const string Guid = "GUID";
			public static readonly ColumnInfo GuidColumn = new ColumnInfo("GUID", ParameterType.Guid, 16);
		
			public const string DeliveryPriority = "DELIV_PRIORITY";
			public static readonly ColumnInfo DeliveryPriorityColumn = new ColumnInfo("DELIV_PRIORITY", ParameterType.Int32);
		

			/// <summary>
			///		Given a string with a natural language propertry name, 
			///		resolves the propertry name to the name in the underlying data source.
			/// </summary>
			/// <param name="valueContainingPropertyName">
			///		A string containing the natural language propertry name.
			///	</param>
			/// <param name="tableAlias">
			///		A string containing an alias to prepend to a column name
			///		or empty string for none.
			///	</param>
			/// <returns>
			///		The string with the propertry name replaced with the resolved
			///		name.
			///	</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{	
				// An empty or null alias falls back to the table name. For example,
				// "DeliveryPriority DESC" becomes
				// "CONFIGURATION_ITEM_CUSTOM_NOTIFICATIONS.DELIV_PRIORITY DESC".
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string replacement = string.Concat(tableAlias, ".");
				
				// A name matches only when it equals the property exactly or is followed by a
				// space, as in "Identifier ASC". Replace substitutes every occurrence of the name
				// within the string.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", replacement + Identifier);
				}
			
				if (valueContainingPropertyName.Equals("Subject") || valueContainingPropertyName.StartsWith("Subject "))
				{
					return valueContainingPropertyName.Replace("Subject", replacement + Subject);
				}
			
				if (valueContainingPropertyName.Equals("Message") || valueContainingPropertyName.StartsWith("Message "))
				{
					return valueContainingPropertyName.Replace("Message", replacement + Message);
				}
			
				if (valueContainingPropertyName.Equals("IncludeAttachments") || valueContainingPropertyName.StartsWith("IncludeAttachments "))
				{
					return valueContainingPropertyName.Replace("IncludeAttachments", replacement + IncludeAttachments);
				}
			
				if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
				{
					return valueContainingPropertyName.Replace("Guid", replacement + Guid);
				}
			
				if (valueContainingPropertyName.Equals("DeliveryPriority") || valueContainingPropertyName.StartsWith("DeliveryPriority "))
				{
					return valueContainingPropertyName.Replace("DeliveryPriority", replacement + DeliveryPriority);
				}
			
				// Any expression that does not start with one of the six property names is
				// rejected rather than passed through to SQL.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}
		#endregion
	}
}

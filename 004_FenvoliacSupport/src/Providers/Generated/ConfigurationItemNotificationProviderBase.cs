/*
 * Reads and writes rows of the CONFIGURATION_ITEM_NOTIFY_QUEUE table for
 * ConfigurationItemNotification entities by building SQL text and sending it, with named
 * parameters, through DataAccessService. Each entity's load span decides which columns are
 * selected, read back, inserted or updated: a column whose span state is Dirty is written on save
 * and skipped on load, so unsaved edits survive a reload. Reads flow from GetSelectStatement to
 * GetReader to LoadFromReader, while the nested DataDefinitionsBase maps EntityQuery property
 * paths to columns and joins. Parameters live in shared DataAccessService state, so operations add
 * them just before executing and clear them in finally blocks.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Collections.Generic;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Providers.Generated;


namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Summary description for ConfigurationItemNotificationProviderBase
	/// </summary>
	#region Class Definition

    internal abstract class ConfigurationItemNotificationProviderBase: ProviderBase
	{

        #region Methods

        #region Get

        /// <summary>
        /// Builds a new entity carrying only the identifier and load span, then fills it through
        /// Load, which selects the row whose ID equals that identifier; a missing row surfaces as
        /// EntryNotFoundException rather than as a null result.
        /// </summary>
        internal virtual ConfigurationItemNotification Get(int identifier, ConfigurationItemNotificationLoadSpan loadSpan)
		{
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            ConfigurationItemNotification entity = new ConfigurationItemNotification(identifier, loadSpan);
			return this.Load(entity);
		}


		#endregion

        #region Fill

        /// <summary>
        /// Refreshes an entity already held in memory, using its own identifier and load span; Load
        /// fills and returns this same instance, so the return value can be dropped.
        /// </summary>
        internal virtual void Fill(Entities.Generated.ConfigurationItemNotificationBase configurationItemNotification)
        {
            this.Load(configurationItemNotification);
        }

        #endregion

        #region Insert
		
		/// <summary>
		/// Entry point that allows one retry on deadlock; the private overload passes false on its
		/// recursive call, so a second failure is never retried again.
		/// </summary>
		internal virtual void Insert(ConfigurationItemNotification configurationItemNotification)
		{
			this.Insert(configurationItemNotification, true);
		}

		/// <summary>
		/// Builds an INSERT naming only the columns whose load-span state is Dirty, runs it in one
		/// batch with an identity lookup, and writes the new identity back to the entity.
		/// </summary>
		private void Insert(ConfigurationItemNotification configurationItemNotification, bool reTryOnSqlException)
		{
			this.ValidateEntity(configurationItemNotification, "configurationItemNotification", false);
            this.ValidateLoadSpan(configurationItemNotification.LoadSpan, "configurationItemNotification.LoadSpan");


			// Only handed to the entity after the try statement finishes normally; the retry path
			// returns early because the inner call has already done so.
			int identifier = 0;

			try
			{
                StringBuilder commandText = new StringBuilder("INSERT INTO CONFIGURATION_ITEM_NOTIFY_QUEUE");
                // When the span reports nothing dirty, the else branch inserts a row made entirely
                // of column defaults instead of an empty column list.
                if (configurationItemNotification.LoadSpan.IsDirty)
				{
					commandText.Append(" (");
					StringBuilder sqlValues = new StringBuilder(" VALUES (");

					   if(configurationItemNotification.LoadSpan.DateCreated.State == LoadSpanState.Dirty)
						{
							// DateTime.MinValue stands for an unset date on the entity, so it is
							// stored as NULL rather than as a literal minimum date.
							if(configurationItemNotification.DateCreated == DateTime.MinValue)
							{
								DataAccessService.AddParameter("@DateCreated", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.DateCreatedColumn, DBNull.Value);
							}
							else
							{
								DataAccessService.AddParameter("@DateCreated", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.DateCreatedColumn, configurationItemNotification.DateCreated);
							}
							commandText.AppendFormat("[{0}],", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.DateCreated);
							sqlValues.Append("@DateCreated,");
						}	
					   if(configurationItemNotification.LoadSpan.Message.State == LoadSpanState.Dirty)
						{
							if(configurationItemNotification.Message == null)
							{
								DataAccessService.AddParameter("@Message", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.MessageColumn, DBNull.Value);
							}
							else
							{
								DataAccessService.AddParameter("@Message", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.MessageColumn, configurationItemNotification.Message);
							}
							commandText.AppendFormat("[{0}],", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Message);
							sqlValues.Append("@Message,");
						}	
					   if(configurationItemNotification.LoadSpan.NotificationEvent.State == LoadSpanState.Dirty)
						{
							// The enum is written as its integer value into the TYPE column; being
							// a value type it has no NULL case.
							DataAccessService.AddParameter("@NotificationEvent", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.NotificationEventColumn, (int)configurationItemNotification.NotificationEvent);
							commandText.AppendFormat("[{0}],", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.NotificationEvent);
							sqlValues.Append("@NotificationEvent,");
						}	
					if(configurationItemNotification.LoadSpan.ConfigurationItem.State == LoadSpanState.Dirty)
					{
						// A related entity that is null or still IsNew has no database identifier
						// yet, so the foreign key is written as NULL; the two other references
						// below follow the same rule.
						if( configurationItemNotification.ConfigurationItem == null || configurationItemNotification.ConfigurationItem.IsNew)
						{
							DataAccessService.AddParameter("@ConfigurationItemIdentifier", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.ConfigurationItemIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ConfigurationItemIdentifier", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.ConfigurationItemIdentifierColumn, configurationItemNotification.ConfigurationItem.Identifier);
						}

						commandText.AppendFormat("[{0}],", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.ConfigurationItemIdentifier);
						sqlValues.Append("@ConfigurationItemIdentifier,");
					}
					if(configurationItemNotification.LoadSpan.InitiatingSupportRep.State == LoadSpanState.Dirty)
					{
						if( configurationItemNotification.InitiatingSupportRep == null || configurationItemNotification.InitiatingSupportRep.IsNew)
						{
							DataAccessService.AddParameter("@InitiatingSupportRepIdentifier", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.InitiatingSupportRepIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@InitiatingSupportRepIdentifier", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.InitiatingSupportRepIdentifierColumn, configurationItemNotification.InitiatingSupportRep.Identifier);
						}

						commandText.AppendFormat("[{0}],", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.InitiatingSupportRepIdentifier);
						sqlValues.Append("@InitiatingSupportRepIdentifier,");
					}
					if(configurationItemNotification.LoadSpan.PreviousStatus.State == LoadSpanState.Dirty)
					{
						if( configurationItemNotification.PreviousStatus == null || configurationItemNotification.PreviousStatus.IsNew)
						{
							DataAccessService.AddParameter("@PreviousStatusIdentifier", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.PreviousStatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@PreviousStatusIdentifier", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.PreviousStatusIdentifierColumn, configurationItemNotification.PreviousStatus.Identifier);
						}

						commandText.AppendFormat("[{0}],", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.PreviousStatusIdentifier);
						sqlValues.Append("@PreviousStatusIdentifier,");
					}

					
					// Every column and value was appended with a trailing comma; removing the last
					// character of both builders drops that comma before the closing parentheses
					// are added.
					commandText.Remove(commandText.Length - 1, 1);
					sqlValues.Remove(sqlValues.Length - 1, 1);

					sqlValues.Append(")");
					commandText.Append(")");

					// Example: with only Message dirty the final text is INSERT INTO
					// CONFIGURATION_ITEM_NOTIFY_QUEUE ([MESSAGE]) VALUES (@Message) SET
					// @identifier = SCOPE_IDENTITY().
					commandText.Append(sqlValues.ToString());

				}
				else
				{
					commandText.Append(" DEFAULT VALUES");
				}            

				// A 4-byte output parameter receives SCOPE_IDENTITY(), the identity generated in
				// this batch's scope, so an identity created by another session's concurrent
				// insert is not picked up.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				commandText.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, commandText.ToString());

				// Must come after Execute, once the output parameter has been populated by the
				// batch.
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				// Make sure that a SQL deadlock occurred.
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					// Only SQL Server error 1205, raised for the transaction chosen as deadlock
					// victim, is retried, and only on the first attempt; every other SQL error,
					// and a second failure, is rethrown unchanged.
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, Exceptions.ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					// Clear the parameters
					DataAccessService.ClearParameters();

					// Parameters were cleared just above so the recursive call can add the same
					// names again without duplicates; the outer finally then clears them once
					// more.
					this.Insert(configurationItemNotification, false);
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, rethrow and retry alike, so no parameter is left behind for the
				// next command on the shared service.
				DataAccessService.ClearParameters();
			}

			// Reached only after a successful insert, so a failed insert leaves the entity's
			// identifier as it was.
			configurationItemNotification.SetIdentifier(identifier);
		}
		
		#endregion

        #region Update

		/// <summary>
		/// Same one-retry wrapper as Insert.
		/// </summary>
		internal virtual void Update(ConfigurationItemNotification configurationItemNotification)
		{

			this.Update(configurationItemNotification, true);
		}

		/// <summary>
		/// Builds an UPDATE that sets only the Dirty columns of the row whose ID matches the
		/// entity's identifier, retrying once on deadlock.
		/// </summary>
		private void Update(ConfigurationItemNotification configurationItemNotification, bool reTryOnSqlException)
		{
			this.ValidateEntity(configurationItemNotification, "configurationItemNotification");
            this.ValidateLoadSpan(configurationItemNotification.LoadSpan, "configurationItemNotification.LoadSpan");

			// Returns before any SQL or parameter work when IsBaseDirty is false, so an unchanged
			// entity costs no round trip.
			if (configurationItemNotification.LoadSpan.IsBaseDirty == false)
			{
				return;
			}

			StringBuilder commandText = new StringBuilder("UPDATE CONFIGURATION_ITEM_NOTIFY_QUEUE SET ");
			try
			{
								   // Each dirty field adds one parameter and one "[column] =
								   // @name," fragment; dates at MinValue and null or new
								   // references are stored as NULL, as in Insert.
								   if(configurationItemNotification.LoadSpan.DateCreated.State == LoadSpanState.Dirty)
					{
						if(configurationItemNotification.DateCreated == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@DateCreated", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.DateCreatedColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@DateCreated", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.DateCreatedColumn, configurationItemNotification.DateCreated);
						}
						commandText.AppendFormat("[{0}]{1}", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.DateCreated, " = @DateCreated,");
					}
				   if(configurationItemNotification.LoadSpan.Message.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Message", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.MessageColumn, configurationItemNotification.Message);
						commandText.AppendFormat("[{0}]{1}", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Message, " = @Message,");
					}
				   if(configurationItemNotification.LoadSpan.NotificationEvent.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@NotificationEvent", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.NotificationEventColumn, (int)configurationItemNotification.NotificationEvent);
						commandText.AppendFormat("[{0}]{1}", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.NotificationEvent, " = @NotificationEvent,");
					}
				if(configurationItemNotification.LoadSpan.ConfigurationItem.State == LoadSpanState.Dirty)
				{
					if(configurationItemNotification.ConfigurationItem == null || configurationItemNotification.ConfigurationItem.IsNew)
					{
						DataAccessService.AddParameter("@ConfigurationItemIdentifier", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.ConfigurationItemIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ConfigurationItemIdentifier", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.ConfigurationItemIdentifierColumn, configurationItemNotification.ConfigurationItem.Identifier);
					}

					commandText.AppendFormat("[{0}]{1}", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.ConfigurationItemIdentifier, " = @ConfigurationItemIdentifier,");
				}
				if(configurationItemNotification.LoadSpan.InitiatingSupportRep.State == LoadSpanState.Dirty)
				{
					if(configurationItemNotification.InitiatingSupportRep == null || configurationItemNotification.InitiatingSupportRep.IsNew)
					{
						DataAccessService.AddParameter("@InitiatingSupportRepIdentifier", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.InitiatingSupportRepIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@InitiatingSupportRepIdentifier", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.InitiatingSupportRepIdentifierColumn, configurationItemNotification.InitiatingSupportRep.Identifier);
					}

					commandText.AppendFormat("[{0}]{1}", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.InitiatingSupportRepIdentifier, " = @InitiatingSupportRepIdentifier,");
				}
				if(configurationItemNotification.LoadSpan.PreviousStatus.State == LoadSpanState.Dirty)
				{
					if(configurationItemNotification.PreviousStatus == null || configurationItemNotification.PreviousStatus.IsNew)
					{
						DataAccessService.AddParameter("@PreviousStatusIdentifier", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.PreviousStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@PreviousStatusIdentifier", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.PreviousStatusIdentifierColumn, configurationItemNotification.PreviousStatus.Identifier);
					}

					commandText.AppendFormat("[{0}]{1}", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.PreviousStatusIdentifier, " = @PreviousStatusIdentifier,");
				}

				
				// Drops the comma after the last SET fragment. Example: with DateCreated and
				// NotificationEvent dirty the text becomes UPDATE CONFIGURATION_ITEM_NOTIFY_QUEUE
				// SET [DT_CREATED] = @DateCreated,[TYPE] = @NotificationEvent WHERE ID =
				// @identifier.
				commandText.Remove(commandText.Length - 1, 1);

				commandText.Append(" WHERE ID = @identifier");

				// @identifier is added after the SET parameters and cleared with them in finally.
				DataAccessService.AddParameter("@identifier", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.IdentifierColumn, configurationItemNotification.Identifier);
                
				DataAccessService.Execute(CommandType.Text, commandText.ToString());

			}
			catch (SqlException sqlException)
			{
				// Make sure that a SQL deadlock occurred.
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, Exceptions.ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					// Clear the parameters
					DataAccessService.ClearParameters();

					// Retries once with parameters already cleared; no return is needed because
					// only the finally block follows.
					this.Update(configurationItemNotification, false);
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
		
		protected ConfigurationItemNotification Load(Entities.Generated.ConfigurationItemNotificationBase configurationItemNotification)
		{
			this.ValidateEntity(configurationItemNotification, "configurationItemNotification");

			EntityQuery entityQuery = new EntityQuery();
			// Yields CONFIGURATION_ITEM_NOTIFY_QUEUE.ID = @identifier as the query's custom WHERE
			// condition.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Table, ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Identifier);

			try
			{
				DataAccessService.AddParameter("@identifier", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.IdentifierColumn, configurationItemNotification.Identifier);
				return this.Load(configurationItemNotification, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		protected ConfigurationItemNotification Load(Entities.Generated.ConfigurationItemNotificationBase configurationItemNotification, EntityQuery entityQuery)
		{
			return this.Load(configurationItemNotification, entityQuery, true);
		}

		/// <summary>
		/// Fills the given entity from the first matching row only; further rows are ignored. The
		/// argument is cast to ConfigurationItemNotification, so it must be that type at runtime.
		/// No row raises EntryNotFoundException with the identifier in AdditionalInformation.
		/// </summary>
		private ConfigurationItemNotification Load(Entities.Generated.ConfigurationItemNotificationBase configurationItemNotification, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateEntity(configurationItemNotification, "configurationItemNotification");

			IDataReader reader = null;
			try
			{
				reader = this.GetReader(configurationItemNotification.LoadSpan, entityQuery);

				// A null reader is treated the same as an empty result.
				if ((reader != null) && reader.Read())
				{
					return LoadFromReader((ConfigurationItemNotification) configurationItemNotification, reader);
				}

				EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                entryNotFoundException.AdditionalInformation.Add("Identifier", configurationItemNotification.Identifier.ToString());
                throw entryNotFoundException;
			}
			catch (SqlException sqlException)
			{
				// Make sure that a SQL deadlock occurred.
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Exceptions.ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if (reader != null)
					{
						// Closes the failed reader before the second attempt opens a new one.
						reader.Close();
					}

					return this.Load(configurationItemNotification, entityQuery, false);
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

		protected ConfigurationItemNotification Load(ConfigurationItemNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Unlike the entity overload, this one creates the entity from the ID column of the first
		/// row and returns null when nothing matches, instead of throwing.
		/// </summary>
		private ConfigurationItemNotification Load(ConfigurationItemNotificationLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
            this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = this.GetReader(loadSpan, entityQuery);

				if ((reader != null) && reader.Read())
				{
					// ID is always in the select list because GetColumnsToSelect starts with it,
					// so this read works whatever the span selects; 0 is the fallback argument.
					int identifier = DataAccessHelper.GetValueFromReader(reader, ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Identifier, 0);
					ConfigurationItemNotification entity = new ConfigurationItemNotification(identifier, loadSpan);
					
					return this.LoadFromReader(entity, reader);
				}

				return null;
			}
			catch (SqlException sqlException)
			{
				// Make sure that a SQL deadlock occurred.
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Exceptions.ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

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
		#endregion

		#region LoadCollection

		protected virtual ConfigurationItemNotificationCollection LoadCollection(ConfigurationItemNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
            // Uses the query's own SqlTimeout when a query is given, and 30 otherwise.
            if (entityQuery != null)
            {
                return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
            }
            else
            {
                return this.LoadCollection(loadSpan, entityQuery, 30);
            }
        }

        protected virtual ConfigurationItemNotificationCollection LoadCollection(ConfigurationItemNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Reads every row into a new collection; an empty result yields an empty collection, never
        /// null. IsLoading is set only around the adds.
        /// </summary>
        private ConfigurationItemNotificationCollection LoadCollection(ConfigurationItemNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
            this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			ConfigurationItemNotificationCollection configurationItemNotificationCollection = new ConfigurationItemNotificationCollection();
			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				if ((reader != null) && reader.Read())
				{
					configurationItemNotificationCollection.IsLoading = true;

					ConfigurationItemNotification configurationItemNotification;
					do
					{
						int identifier = DataAccessHelper.GetValueFromReader(reader, ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Identifier, 0);
						// A fresh entity for each row, all sharing the same loadSpan instance.
						configurationItemNotification = new ConfigurationItemNotification(identifier, loadSpan);
						configurationItemNotificationCollection.Add(this.LoadFromReader(configurationItemNotification, reader));
					}
					while (reader.Read());

					configurationItemNotificationCollection.IsLoading = false;
				}

				return configurationItemNotificationCollection;
			}
			catch (SqlException sqlException)
			{
				// Make sure that a SQL deadlock occurred.
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Exceptions.ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if (reader != null)
					{
						reader.Close();
					}

					// The retry starts over with a new collection, so rows read before the
					// deadlock do not appear twice.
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
		/// Counts matching rows with the same joins and WHERE clause the select uses, but with no
		/// sort or paging, so the result is the total across all pages.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
            {
                return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
            }
            else
            {
                return this.GetCollectionCount(entityQuery, 30);
            }		
		}

        internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
        {
            return this.GetCollectionCount(entityQuery, commandTimeout, true);
        }

        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            StringBuilder commandText = new StringBuilder();
            // Example with no query: SELECT COUNT(CONFIGURATION_ITEM_NOTIFY_QUEUE.ID) FROM
            // CONFIGURATION_ITEM_NOTIFY_QUEUE.
            commandText.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Table, ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Identifier);

            if (entityQuery != null)
            {
                // Joins are appended before the WHERE clause because resolved conditions on
                // related properties refer to the aliases these joins introduce.
                commandText.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(ConfigurationItemNotificationProviderBase.DataDefinitionsBase.AddJoinsForPropertyName)));
                commandText.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(ConfigurationItemNotificationProviderBase.DataDefinitionsBase.ResolvePropertyName)));
            }


            try
            {
                // The scalar result is unboxed straight to int.
                return (int) DataAccessService.ExecuteScalar(CommandType.Text, commandText.ToString(), commandTimeout);
            }
            catch (SqlException sqlException)
            {
                // Make sure that a SQL deadlock occurred.
                if (reTryOnSqlException && (sqlException.Number == 1205))
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Exceptions.ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

                    // There is no reader or parameter to release here, so the retry just runs the
                    // same text again.
                    return this.GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
        }
		#endregion

		#region GetReader

		protected IDataReader GetReader(ConfigurationItemNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Default of 30 for callers that give no timeout.
			return this.GetReader(loadSpan, entityQuery, 30);
		}

        /// <summary>
        /// Executes the generated select and returns the open reader; the caller owns it and must
        /// close it, as every Load method here does in its finally block.
        /// </summary>
        protected IDataReader GetReader(ConfigurationItemNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");
            
            IDataReader reader = null;
            
            string commandText = this.GetSelectStatement(loadSpan, entityQuery);
            DataAccessService.Execute(CommandType.Text, commandText, out reader, commandTimeout);
            return reader;
        }
		#endregion

		#region LoadFromReader

		/// <summary>
		/// Copies selected columns from the reader's current row into the entity. A field is read
		/// only when the span loads it and it is not Dirty; this matches the test in
		/// GetColumnsToSelect, so every column read here is in the select list and unsaved edits
		/// are not overwritten.
		/// </summary>
		protected ConfigurationItemNotification LoadFromReader(ConfigurationItemNotification configurationItemNotification, IDataReader reader)
		{
			this.ValidateEntity(configurationItemNotification, "configurationItemNotification");

			if (configurationItemNotification.LoadSpan.LoadProperties) 
			{
                // The entity is marked as loading for the duration of these assignments and
                // unmarked after the last one.
                configurationItemNotification.SetLoadingStatus(true);
				if (configurationItemNotification.LoadSpan.DateCreated.Load && (configurationItemNotification.LoadSpan.DateCreated.State != LoadSpanState.Dirty))
				{
        			
					configurationItemNotification.DateCreated = DataAccessHelper.GetValueFromReader(reader, ConfigurationItemNotificationProviderBase.DataDefinitionsBase.DateCreated, DateTime.MinValue);
				}

				if (configurationItemNotification.LoadSpan.Message.Load && (configurationItemNotification.LoadSpan.Message.State != LoadSpanState.Dirty))
				{
        			
					configurationItemNotification.Message = DataAccessHelper.GetValueFromReader(reader, ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Message, String.Empty);
				}

				if (configurationItemNotification.LoadSpan.NotificationEvent.Load && (configurationItemNotification.LoadSpan.NotificationEvent.State != LoadSpanState.Dirty))
				{
        			
					// The stored integer is cast back to ConfigurationItemNotificationEvent, with
					// 0 as the fallback.
					configurationItemNotification.NotificationEvent = (ConfigurationItemNotificationEvent) DataAccessHelper.GetValueFromReader(reader, ConfigurationItemNotificationProviderBase.DataDefinitionsBase.NotificationEvent, 0);
				}

                // One identifier variable serves all three references, each block overwriting it
                // before use.
                int identifier = 0;
				if (configurationItemNotification.LoadSpan.ConfigurationItem.Load && (configurationItemNotification.LoadSpan.ConfigurationItem.State != LoadSpanState.Dirty))
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, ConfigurationItemNotificationProviderBase.DataDefinitionsBase.ConfigurationItemIdentifier, 0);
					// A positive key equal to the one already held keeps the existing related
					// object and whatever it has loaded; a different key replaces it with a new
					// instance holding only that key; zero or less gives a new empty instance.
					// Example: holding item 5, column 7 gives new ConfigurationItem(7), column 5
					// keeps the object.
					if (identifier > 0)
					{
						if (identifier != configurationItemNotification.ConfigurationItem.Identifier)
						{
							configurationItemNotification.ConfigurationItem = new ConfigurationItem(identifier);
						}
					}
					else
					{
						configurationItemNotification.ConfigurationItem = new ConfigurationItem();
					}
				}
				if (configurationItemNotification.LoadSpan.InitiatingSupportRep.Load && (configurationItemNotification.LoadSpan.InitiatingSupportRep.State != LoadSpanState.Dirty))
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, ConfigurationItemNotificationProviderBase.DataDefinitionsBase.InitiatingSupportRepIdentifier, 0);
					if (identifier > 0)
					{
						if (identifier != configurationItemNotification.InitiatingSupportRep.Identifier)
						{
							configurationItemNotification.InitiatingSupportRep = new SupportRepresentative(identifier);
						}
					}
					else
					{
						configurationItemNotification.InitiatingSupportRep = new SupportRepresentative();
					}
				}
				if (configurationItemNotification.LoadSpan.PreviousStatus.Load && (configurationItemNotification.LoadSpan.PreviousStatus.State != LoadSpanState.Dirty))
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, ConfigurationItemNotificationProviderBase.DataDefinitionsBase.PreviousStatusIdentifier, 0);
					if (identifier > 0)
					{
						if (identifier != configurationItemNotification.PreviousStatus.Identifier)
						{
							configurationItemNotification.PreviousStatus = new ConfigurationItemStatus(identifier);
						}
					}
					else
					{
						configurationItemNotification.PreviousStatus = new ConfigurationItemStatus();
					}
				}
                configurationItemNotification.SetLoadingStatus(false);
			}

			return configurationItemNotification;
		}
		#endregion

		#region GetSelectStatement

		/// <summary>
		/// Builds the full SELECT. Without paging it is SELECT columns FROM
		/// CONFIGURATION_ITEM_NOTIFY_QUEUE, then the query's joins and WHERE clause, then ORDER BY
		/// the resolved sort expression when one is given.
		/// </summary>
		protected string GetSelectStatement(ConfigurationItemNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
            this.ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder commandText = new StringBuilder("SELECT ");
            string columnsToSelect = this.GetColumnsToSelect(loadSpan);
			commandText.Append(columnsToSelect);

            if (entityQuery != null && entityQuery.EnablePaging == true)
            {
                // With paging on, rows are numbered in the requested sort order, or by the ID
                // column when none is given, and that number later picks the page.
                commandText.Append(", ROW_NUMBER() OVER(ORDER BY ");
                if (string.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    commandText.Append(string.Format("{0}.{1}", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Table, ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Identifier));
                }
                else
                {
                    commandText.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(ConfigurationItemNotificationProviderBase.DataDefinitionsBase.ResolvePropertyName)));
                }
                commandText.Append(") as RowNum");
            }

            commandText.AppendFormat(" FROM {0} ", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Table);

            if (entityQuery != null)
            {
                commandText.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(ConfigurationItemNotificationProviderBase.DataDefinitionsBase.AddJoinsForPropertyName)));
                commandText.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(ConfigurationItemNotificationProviderBase.DataDefinitionsBase.ResolvePropertyName)));
            }

            // ORDER BY is added here only without paging, because with paging ROW_NUMBER carries
            // the order and the outer query sorts by RowNum.
            if (entityQuery != null && string.IsNullOrEmpty(entityQuery.SortExpression) == false && entityQuery.EnablePaging == false)
            {
                commandText.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(ConfigurationItemNotificationProviderBase.DataDefinitionsBase.ResolvePropertyName)));
            }

            if (entityQuery != null && entityQuery.EnablePaging == true)
            {
                // Wraps the numbered query in a derived table aliased with the table name, so the
                // table-prefixed column list can be reused unchanged in the outer SELECT. Example:
                // StartRowIndex 20 and MaximumRows 10 give WHERE RowNum BETWEEN 21 AND 30, the
                // 21st to 30th rows.
                commandText.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
                commandText.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

			return commandText.ToString();
		}
		#endregion

		#region GetColumnsToSelect

		/// <summary>
		/// Starts with the ID column, then adds each column the span loads and does not hold as
		/// Dirty; references contribute only their foreign key column, not the related row.
		/// Example: a span loading only Message gives CONFIGURATION_ITEM_NOTIFY_QUEUE.ID,
		/// CONFIGURATION_ITEM_NOTIFY_QUEUE.[MESSAGE].
		/// </summary>
		protected string GetColumnsToSelect(ConfigurationItemNotificationLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();
            columnsToSelect.AppendFormat("{0}.{1}", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Table, ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Identifier);
			if(loadSpan.DateCreated.Load && (loadSpan.DateCreated.State != LoadSpanState.Dirty))
				{					
					   columnsToSelect.AppendFormat(", {0}.[{1}]", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Table, ConfigurationItemNotificationProviderBase.DataDefinitionsBase.DateCreated);
					}
			if(loadSpan.Message.Load && (loadSpan.Message.State != LoadSpanState.Dirty))
				{					
					   columnsToSelect.AppendFormat(", {0}.[{1}]", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Table, ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Message);
					}
			if(loadSpan.NotificationEvent.Load && (loadSpan.NotificationEvent.State != LoadSpanState.Dirty))
				{					
					   columnsToSelect.AppendFormat(", {0}.[{1}]", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Table, ConfigurationItemNotificationProviderBase.DataDefinitionsBase.NotificationEvent);
					}
				if(loadSpan.ConfigurationItem.Load && (loadSpan.ConfigurationItem.State != LoadSpanState.Dirty))
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Table, ConfigurationItemNotificationProviderBase.DataDefinitionsBase.ConfigurationItemIdentifier);
				}
				if(loadSpan.InitiatingSupportRep.Load && (loadSpan.InitiatingSupportRep.State != LoadSpanState.Dirty))
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Table, ConfigurationItemNotificationProviderBase.DataDefinitionsBase.InitiatingSupportRepIdentifier);
				}
				if(loadSpan.PreviousStatus.Load && (loadSpan.PreviousStatus.State != LoadSpanState.Dirty))
				{
					columnsToSelect.AppendFormat(", {0}.[{1}]", ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Table, ConfigurationItemNotificationProviderBase.DataDefinitionsBase.PreviousStatusIdentifier);
				}

			return columnsToSelect.ToString();
		}
		#endregion

        #endregion

        #region Nested Classes

        /// <summary>
        /// Column names and typed column descriptors for the table, plus the two callbacks
        /// EntityQuery uses to turn property paths into SQL. ResolvePropertyName and
        /// AddJoinsForPropertyName build the same table__column join aliases, so the two must stay
        /// in step.
        /// </summary>
        internal class DataDefinitionsBase
        {
			public const string Table = "CONFIGURATION_ITEM_NOTIFY_QUEUE";

			public const string Identifier = "ID";
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Identifier, ParameterType.Int32);
			public const string DateCreated = "DT_CREATED";
			public static readonly ColumnInfo DateCreatedColumn = new ColumnInfo(ConfigurationItemNotificationProviderBase.DataDefinitionsBase.DateCreated, ParameterType.Date);
			public const string Message = "MESSAGE";
			public static readonly ColumnInfo MessageColumn = new ColumnInfo(ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Message, ParameterType.AnsiString);
			/// <summary>
			/// SQL uses these column names, while queries and sort expressions use the property
			/// names mapped in ResolvePropertyName, so NotificationEvent resolves to TYPE.
			/// </summary>
			public const string NotificationEvent = "TYPE";
			public static readonly ColumnInfo NotificationEventColumn = new ColumnInfo(ConfigurationItemNotificationProviderBase.DataDefinitionsBase.NotificationEvent, ParameterType.Int32);
			public const string ConfigurationItemIdentifier = "ID_CONFIGURATION_ITEM";
			public static readonly ColumnInfo ConfigurationItemIdentifierColumn = new ColumnInfo(ConfigurationItemNotificationProviderBase.DataDefinitionsBase.ConfigurationItemIdentifier, ParameterType.Int32);
			public const string InitiatingSupportRepIdentifier = "ID_INITIATING_REP";
			public static readonly ColumnInfo InitiatingSupportRepIdentifierColumn = new ColumnInfo(ConfigurationItemNotificationProviderBase.DataDefinitionsBase.InitiatingSupportRepIdentifier, ParameterType.Int32);
			public const string PreviousStatusIdentifier = "ID_PREVIOUS_STATUS";
			public static readonly ColumnInfo PreviousStatusIdentifierColumn = new ColumnInfo(ConfigurationItemNotificationProviderBase.DataDefinitionsBase.PreviousStatusIdentifier, ParameterType.Int32);


			/// <summary>
			/// Turns a property-path expression into a column reference. A path into a related
			/// entity loses its first segment and goes to that entity's provider with the join
			/// alias, e.g. ConfigurationItem paths under
			/// CONFIGURATION_ITEMS__ID_CONFIGURATION_ITEM. Otherwise the name is prefixed:
			/// "DateCreated DESC" with no alias becomes "CONFIGURATION_ITEM_NOTIFY_QUEUE.DT_CREATED
			/// DESC". Anything else, including a bare reference name, throws NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
                // An empty alias means the base table itself.
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Table;
                }

                string prefix = tableAlias + ".";
				// Reference prefixes are tested before plain names, so a dotted path into a
				// related entity never reaches the property-name tests below.
				if(valueContainingPropertyName.StartsWith("ConfigurationItem."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ConfigurationItem.", string.Empty);
					return ConfigurationItemProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CONFIGURATION_ITEMS", ConfigurationItemIdentifier));
				}
				if(valueContainingPropertyName.StartsWith("InitiatingSupportRep."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("InitiatingSupportRep.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", InitiatingSupportRepIdentifier));
				}
				if(valueContainingPropertyName.StartsWith("PreviousStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("PreviousStatus.", string.Empty);
					return ConfigurationItemStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CMDB_STATUSES", PreviousStatusIdentifier));
				}

			    // The trailing-space form lets a direction or operator follow the name; Replace
			    // rewrites every occurrence of the name in the string.
			    if(valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", prefix + ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Identifier);
				}
				if(valueContainingPropertyName.Equals("DateCreated") || valueContainingPropertyName.StartsWith("DateCreated "))
				{
					return valueContainingPropertyName.Replace("DateCreated", prefix + ConfigurationItemNotificationProviderBase.DataDefinitionsBase.DateCreated);
				}
				if(valueContainingPropertyName.Equals("Message") || valueContainingPropertyName.StartsWith("Message "))
				{
					return valueContainingPropertyName.Replace("Message", prefix + ConfigurationItemNotificationProviderBase.DataDefinitionsBase.Message);
				}
				if(valueContainingPropertyName.Equals("NotificationEvent") || valueContainingPropertyName.StartsWith("NotificationEvent "))
				{
					return valueContainingPropertyName.Replace("NotificationEvent", prefix + ConfigurationItemNotificationProviderBase.DataDefinitionsBase.NotificationEvent);
				}

				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Adds at most one JOIN per related table to the shared joins list and, for
			/// ConfigurationItem and InitiatingSupportRep paths, passes the rest of the path with
			/// the new alias to that provider's AddJoinsForPropertyName. Example, innerJoin false,
			/// no alias, ConfigurationItem.Name: " LEFT OUTER JOIN CONFIGURATION_ITEMS AS
			/// CONFIGURATION_ITEMS__ID_CONFIGURATION_ITEM ON
			/// CONFIGURATION_ITEM_NOTIFY_QUEUE.ID_CONFIGURATION_ITEM =
			/// CONFIGURATION_ITEMS__ID_CONFIGURATION_ITEM.ID". Paths on the table's own columns add
			/// nothing.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = DataDefinitionsBase.Table;
                }

				if(valueContainingPropertyName.StartsWith("ConfigurationItem."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "CONFIGURATION_ITEMS", ConfigurationItemIdentifier);
                    // The join is skipped when any existing entry already contains the alias, so
                    // several conditions on one reference share a single join; on an empty list
                    // TrueForAll is true and the join is added.
                    if (joins.TrueForAll(value => value.Contains(joinTableAlias) == false))
					{
						// The ON clause pairs this table's foreign key column with the column
						// named by this class's Identifier constant, ID, on the joined alias.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CONFIGURATION_ITEMS", joinTableAlias, tableAlias, ConfigurationItemIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("ConfigurationItem.", string.Empty);
					ConfigurationItemProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if(valueContainingPropertyName.StartsWith("InitiatingSupportRep."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "REPS", InitiatingSupportRepIdentifier);
                    if (joins.TrueForAll(value => value.Contains(joinTableAlias) == false))
					{
						// Same pattern for the REPS table, aliased REPS__ID_INITIATING_REP.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, InitiatingSupportRepIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("InitiatingSupportRep.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if(valueContainingPropertyName.StartsWith("PreviousStatus."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "CMDB_STATUSES", PreviousStatusIdentifier);
                    if (joins.TrueForAll(value => value.Contains(joinTableAlias) == false))
					{
						// Same pattern for the CMDB_STATUSES table, aliased
						// CMDB_STATUSES__ID_PREVIOUS_STATUS; this branch adds only the join
						// itself.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CMDB_STATUSES", joinTableAlias, tableAlias, PreviousStatusIdentifier, Identifier));
					}
				}
			}
            #endregion
        }

        #endregion
    }
}

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Provides a ConfigurationItemCustomNotificationAttachment specific abstract implementation of the
	/// <see cref="Fenvolia.cSupport.Providers.Generated.ProviderBase"/> class that loads an instance of <see cref="Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment"/>
	/// securely and efficiently by using a database stored procedure.
	/// </summary>
	internal abstract class ConfigurationItemCustomNotificationAttachmentProviderBase : ProviderBase
	{
		#region Public CRUD Methods
		/// <summary>
		/// Returns a newly initialized instance of <see cref="Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment"/>
		/// for the specified identifier. The data is based upon the loading that is specified in the
		/// <paramref name="loadSpan"/>.
		/// </summary>
		/// <param name="identifier">The identifier of the instance to load.</param>
		/// <param name="loadSpan">A hierarchical definition of which nested properties should be loaded.</param>
		/// <returns>Returns a newly initialized instance of <see cref="Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment"/> for the
		/// specified identifier.</returns> 
		internal virtual Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemCustomNotificationAttachmentLoadSpan loadSpan)
		{
			this.ValidateIdentifier(identifier);
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// The entity is built with the requested identifier and load span first. Load then
			// fills it and throws EntryNotFoundException if no row matches.
			Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment configurationItemCustomNotificationAttachment = new Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment( identifier, loadSpan );
			return this.Load(
				(Fenvolia.cSupport.Entities.Generated.ConfigurationItemCustomNotificationAttachmentBase)configurationItemCustomNotificationAttachment);
		}
 

		/// <summary>
		/// Fills the specified <paramref name="configurationItemCustomNotificationAttachment"/>
		/// with the data from a new instance of <see cref="Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment"/>
		/// that was obtained via type-casting.
		/// </summary>
		/// <remarks>
		/// This method is not recursive.
		/// </remarks>
		/// <param name="configurationItemCustomNotificationAttachment">The instance to fill with the new data.</param>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.ConfigurationItemCustomNotificationAttachmentBase configurationItemCustomNotificationAttachment)
		{
			// Fill reloads the passed instance by its identifier and discards the returned
			// reference, which is the same object.
			this.Load(configurationItemCustomNotificationAttachment);
		}
 

 
		/// <summary>
		/// Inserts the <paramref name="configurationItemCustomNotificationAttachment"/> via the
		/// data layer.
		/// </summary>
		/// <param name="configurationItemCustomNotificationAttachment">The instance to insert.</param>
		internal virtual void Insert(Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment configurationItemCustomNotificationAttachment)
		{
			// The public entry point allows one retry. The private overload passes false on its
			// own recursive call.
			this.Insert(configurationItemCustomNotificationAttachment, true);
		}
		private void Insert(Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment configurationItemCustomNotificationAttachment, bool reTryOnSqlException)
		{
			this.ValidateEntity(configurationItemCustomNotificationAttachment, "configurationItemCustomNotificationAttachment", false);
			this.ValidateLoadSpan(configurationItemCustomNotificationAttachment.LoadSpan, "configurationItemCustomNotificationAttachment.LoadSpan");

			int identifier = 0;
			try
			{
				System.Text.StringBuilder sqlInsertStatement = new System.Text.StringBuilder( "INSERT INTO " + DataDefinitionsBase.Table );
				// Only properties whose load span state is Dirty become columns. Clean properties
				// are left to the database defaults.
				if ( configurationItemCustomNotificationAttachment.LoadSpan.IsDirty == true )
				{
					sqlInsertStatement.Append( " (" );
					System.Text.StringBuilder insertValues = new System.Text.StringBuilder( " VALUES (" );

					// handle the insertion of the FileName property value
					if ( configurationItemCustomNotificationAttachment.LoadSpan.FileName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty )
					{
						// A null FileName is sent as DBNull. On load, FILE_NAME is read with
						// string.Empty as the fallback, so a null name may come back as an empty
						// string.
						if ( configurationItemCustomNotificationAttachment.FileName == null )
						{
							DataAccessService.AddParameter( "@FileName", DataDefinitionsBase.FileNameColumn, System.DBNull.Value );
						}
						else
						{
							DataAccessService.AddParameter( "@FileName", DataDefinitionsBase.FileNameColumn, configurationItemCustomNotificationAttachment.FileName );
						}
						sqlInsertStatement.AppendFormat( "[{0}],", DataDefinitionsBase.FileName );
						insertValues.Append( "@FileName," );
					}

					// handle the insertion of the FileType property value
					if ( configurationItemCustomNotificationAttachment.LoadSpan.FileType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty )
					{
						if ( configurationItemCustomNotificationAttachment.FileType == null )
						{
							DataAccessService.AddParameter( "@FileType", DataDefinitionsBase.FileTypeColumn, System.DBNull.Value );
						}
						else
						{
							DataAccessService.AddParameter( "@FileType", DataDefinitionsBase.FileTypeColumn, configurationItemCustomNotificationAttachment.FileType );
						}
						sqlInsertStatement.AppendFormat( "[{0}],", DataDefinitionsBase.FileType );
						insertValues.Append( "@FileType," );
					}

					// handle the insertion of the FileSize property value
					if ( configurationItemCustomNotificationAttachment.LoadSpan.FileSize.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter( "@FileSize", DataDefinitionsBase.FileSizeColumn, configurationItemCustomNotificationAttachment.FileSize );
						sqlInsertStatement.AppendFormat( "[{0}],", DataDefinitionsBase.FileSize );
						insertValues.Append( "@FileSize," );
					}

					// handle the insertion of the FileData property value
					if ( configurationItemCustomNotificationAttachment.LoadSpan.FileData.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty )
					{
						if ( configurationItemCustomNotificationAttachment.FileData == null )
						{
							DataAccessService.AddParameter( "@FileData", DataDefinitionsBase.FileDataColumn, System.DBNull.Value );
						}
						else
						{
							DataAccessService.AddParameter( "@FileData", DataDefinitionsBase.FileDataColumn, configurationItemCustomNotificationAttachment.FileData );
						}
						sqlInsertStatement.AppendFormat( "[{0}],", DataDefinitionsBase.FileData );
						insertValues.Append( "@FileData," );
					}

					// handle the insertion of the Guid property value
					if ( configurationItemCustomNotificationAttachment.LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty )
					{
						// Guid.Empty is written as NULL. On load, GUID is read with Guid.Empty as
						// the fallback, so an empty Guid is stored as NULL and comes back as
						// Guid.Empty.
						if ( configurationItemCustomNotificationAttachment.Guid == System.Guid.Empty )
						{
							DataAccessService.AddParameter( "@Guid", DataDefinitionsBase.GuidColumn, System.DBNull.Value );
						}
						else
						{
							DataAccessService.AddParameter( "@Guid", DataDefinitionsBase.GuidColumn, configurationItemCustomNotificationAttachment.Guid );
						}
						sqlInsertStatement.AppendFormat( "[{0}],", DataDefinitionsBase.Guid );
						insertValues.Append( "@Guid," );
					}
 

					// Drops the trailing comma that each dirty column appends, then closes both
					// lists. With FileName and FileSize dirty, the result is "INSERT INTO
					// CONFIGURATION_ITEM_CUSTOM_NOTIFICATIONS_ATTACHMENTS
					// ([FILE_NAME],[FILE_SIZE]) VALUES (@FileName,@FileSize)".
					sqlInsertStatement.Remove( sqlInsertStatement.Length - 1, 1 );
					insertValues.Remove( insertValues.Length - 1, 1 );
					insertValues.Append( ")" );
					sqlInsertStatement.Append( ")" );
					sqlInsertStatement.Append( insertValues.ToString() );
				}
				else
				{
					// When nothing on the load span is dirty, the row is inserted with the column
					// defaults.
					sqlInsertStatement.Append( " DEFAULT VALUES" );
				}

				// Output parameter sized 4 bytes to match the int identity. It is read back after
				// Execute, before the finally block clears the parameters.
				DataAccessService.AddParameter( "@identifier", System.Data.ParameterDirection.Output, Fenvolia.Data.Access.ParameterType.Int, 4 );
				// SCOPE_IDENTITY() runs in the same batch as the INSERT. It therefore returns the
				// identity generated by this statement in this scope, not one produced by a
				// trigger.
				sqlInsertStatement.Append( " SET @identifier = SCOPE_IDENTITY()" );

				DataAccessService.Execute( System.Data.CommandType.Text, sqlInsertStatement.ToString() );
				DataAccessService.GetParameterValue( "@identifier", out identifier );
			}
			catch ( System.Data.SqlClient.SqlException sqlException )
			{
				// Only error number 1205 (deadlock victim) triggers the single retry. Every other
				// SqlException, and a deadlock on the retry itself, is rethrown unchanged.
				if ( reTryOnSqlException == true && sqlException.Number == 1205 )
				{
					// retry the executions because of a potential SQL deadlock
					// or connection issue.
					// Microsoft recommendation for errors 1205 and -2 is to retry the transaction.
					// http://support.microsoft.com/default.aspx?kbid=832524
					Fenvolia.LoggingManagement.LoggingManager.Publish( string.Format( "A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage( sqlException ) ), Fenvolia.LoggingManagement.LogEntryLevel.Informational );
					// Parameters are cleared before the recursive call because the retry adds the
					// same parameter names again. The finally block then clears once more after
					// the retry has finished.
					DataAccessService.ClearParameters();

					// The recursive attempt sets the identifier on the entity itself. The return
					// skips the SetIdentifier below, which would otherwise run with the identifier
					// still at 0 from this failed attempt.
					this.Insert( configurationItemCustomNotificationAttachment, false );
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

			// update the identifier of the entity
			configurationItemCustomNotificationAttachment.SetIdentifier( identifier );
		}
 

		/// <summary>
		/// Updates the <paramref name="configurationItemCustomNotificationAttachment"/> via the
		/// data layer.
		/// </summary>
		/// <param name="configurationItemCustomNotificationAttachment">The instance to update.</param>
		internal virtual void Update(Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment configurationItemCustomNotificationAttachment)
		{
			// Same single-retry pattern as Insert.
			this.Update(configurationItemCustomNotificationAttachment, true);
		}
		private void Update(Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment configurationItemCustomNotificationAttachment, bool reTryOnSqlException)
		{
			this.ValidateEntity(configurationItemCustomNotificationAttachment, "configurationItemCustomNotificationAttachment");
			this.ValidateLoadSpan(configurationItemCustomNotificationAttachment.LoadSpan, "configurationItemCustomNotificationAttachment.LoadSpan");

			// ensure something on the entity object has changed...
			if (configurationItemCustomNotificationAttachment.LoadSpan.IsBaseDirty == false)
				return;

			System.Text.StringBuilder sqlUpdateStatement 
				= new System.Text.StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");

			try
			{
				// handle the updating of the FileName property value
				if (configurationItemCustomNotificationAttachment.LoadSpan.FileName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, configurationItemCustomNotificationAttachment.FileName);
					sqlUpdateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileName, " = @FileName,");
				}

				// handle the updating of the FileType property value
				if (configurationItemCustomNotificationAttachment.LoadSpan.FileType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, configurationItemCustomNotificationAttachment.FileType);
					sqlUpdateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileType, " = @FileType,");
				}

				// handle the updating of the FileSize property value
				if (configurationItemCustomNotificationAttachment.LoadSpan.FileSize.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, configurationItemCustomNotificationAttachment.FileSize);
					sqlUpdateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileSize, " = @FileSize,");
				}

				// handle the updating of the FileData property value
				if (configurationItemCustomNotificationAttachment.LoadSpan.FileData.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// A null FileData is sent as DBNull, which clears the stored bytes.
					if (configurationItemCustomNotificationAttachment.FileData == null)
					{
						DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, System.DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, configurationItemCustomNotificationAttachment.FileData);
					}
					sqlUpdateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileData, " = @FileData,");
				}

				// handle the updating of the Guid property value
				if (configurationItemCustomNotificationAttachment.LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// Guid.Empty is written as NULL here as well, matching Insert.
					if (configurationItemCustomNotificationAttachment.Guid == System.Guid.Empty)
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, System.DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, configurationItemCustomNotificationAttachment.Guid);
					}
					sqlUpdateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Guid, " = @Guid,");
				}
 

				// remove the extra appended characters and add the where clause
				sqlUpdateStatement.Remove(sqlUpdateStatement.Length - 1, 1);
				// Removes the trailing comma from the last "= @Name," pair before the WHERE clause
				// is added. The row is matched only by its identifier.
				sqlUpdateStatement.Append(" WHERE " + DataDefinitionsBase.Identifier + " = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemCustomNotificationAttachment.Identifier);

				// execute the SQL statement
				DataAccessService.Execute(System.Data.CommandType.Text, sqlUpdateStatement.ToString());
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				if (reTryOnSqlException == true && sqlException.Number == 1205)
				{
					// retry the executions because of a potential SQL deadlock
					// or connection issue.
					// Microsoft recommendation for errors 1205 and -2 is to retry the transaction.
					// http://support.microsoft.com/default.aspx?kbid=832524
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
						System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)),
							Fenvolia.LoggingManagement.LogEntryLevel.Informational);
					// Cleared before the retry because the recursive Update adds the same
					// parameter names again. There is no return after it, so control reaches the
					// finally block once the retry completes.
					DataAccessService.ClearParameters();

					this.Update(configurationItemCustomNotificationAttachment, false);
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
 
		#region Protected Methods
		/// <summary>
		/// Loads the specified <paramref name="configurationItemCustomNotificationAttachment"/>
		/// instance with the data from the data layer for the supplied identifier.
		/// </summary>
		/// <remarks>
		/// This method expects a valid <paramref name="configurationItemCustomNotificationAttachment"/>.
		/// </remarks>
		/// <param name="configurationItemCustomNotificationAttachment">The instance to load.</param>
		protected Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment Load(Fenvolia.cSupport.Entities.Generated.ConfigurationItemCustomNotificationAttachmentBase configurationItemCustomNotificationAttachment )
		{
			ValidateEntity(configurationItemCustomNotificationAttachment, "configurationItemCustomNotificationAttachment" );

			// get all data for this property in a simple query
			EntityQuery entityQuery = new EntityQuery();
			// The WHERE clause references @identifier. The parameter is added inside the try and
			// always cleared in the finally block, including when the inner Load throws
			// EntryNotFoundException.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemCustomNotificationAttachment.Identifier);			
				return this.Load(configurationItemCustomNotificationAttachment, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
 

		/// <summary>
		/// Loads the specified <paramref name="configurationItemCustomNotificationAttachment"/> instance with the data from the
		/// data layer for the supplied parameters.
		/// </summary>
		/// <remarks>
		/// This method expects a valid <paramref name="configurationItemCustomNotificationAttachment"/> and <paramref name="entityQuery"/>.
		/// </remarks>
		/// <param name="configurationItemCustomNotificationAttachment">The instance to load.</param>
		/// <param name="entityQuery">Contains the where clause conditionals and sort expressions for filtering the data.</param>
		protected Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment Load(Fenvolia.cSupport.Entities.Generated.ConfigurationItemCustomNotificationAttachmentBase configurationItemCustomNotificationAttachment, EntityQuery entityQuery)
		{
			// The public overload enables the single deadlock retry.
			return this.Load(configurationItemCustomNotificationAttachment, entityQuery, true);
		}
		private Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment Load(Fenvolia.cSupport.Entities.Generated.ConfigurationItemCustomNotificationAttachmentBase configurationItemCustomNotificationAttachment, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateEntity(configurationItemCustomNotificationAttachment, "configurationItemCustomNotificationAttachment");

			System.Data.IDataReader reader = null;
			try
			{
				// get a DataReader of all the data defined within the supplied
				// load span.
				reader = this.GetReader(configurationItemCustomNotificationAttachment.LoadSpan, entityQuery);

				// if a record was loaded execute the data load, else indicate that we
				// did not find the requested object
				if (reader != null && reader.Read() == true)
				{
					return this.LoadFromReader((Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment)configurationItemCustomNotificationAttachment, reader);
				}

				// Load by entity treats "no row" as an error and throws with the identifier
				// attached. Load by load span returns null instead.
				Fenvolia.Exceptions.EntryNotFoundException entryNotFoundException
					= new Fenvolia.Exceptions.EntryNotFoundException("No entry was found for the supplied Identifier.");

				entryNotFoundException.AdditionalInformation.Add("Identifier", configurationItemCustomNotificationAttachment.Identifier.ToString());
				throw entryNotFoundException;
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				if (reTryOnSqlException == true && sqlException.Number == 1205)
				{
					// retry the executions because of a potential SQL deadlock
					// or connection issue.
					// Microsoft recommendation for errors 1205 and -2 is to retry the transaction.
					// http://support.microsoft.com/default.aspx?kbid=832524
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)),
							Fenvolia.LoggingManagement.LogEntryLevel.Informational);
					// The first reader is closed before the second attempt. Parameters are not
					// cleared on this path, so the @identifier added by the calling Load overload
					// is still present for the retry.
					if (reader != null)
						reader.Close();

					// Passing false limits the statement to two attempts. A second deadlock is
					// rethrown to the caller.
					return this.Load(configurationItemCustomNotificationAttachment, entityQuery, false);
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
		/// Creates a new instance of the <see cref="Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment"/> using the supplied parameters.
		/// </summary>
		/// <remarks>
		/// This method returns null if a rows wasn't found that corresponds to the specified entity query parameters.
		/// </remarks>
		/// <param name="loadSpan">The described hierarchy to load.</param>
		/// <param name="entityQuery">Contains the where clause conditionals and sort expressions for filtering the data.</param>
		protected Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment Load(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// The public overload enables the single deadlock retry.
			return this.Load(loadSpan, entityQuery, true);
		}
		private Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment Load(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;
			try
			{
				// get a DataReader of all the data defined within the supplied
				// load span.
				reader = this.GetReader(loadSpan, entityQuery);

				// if a record was loaded execute the data load
				if (reader != null && reader.Read() == true)
					return this.LoadFromReader(new Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);

				// No matching row gives null here, unlike the entity overload, which throws.
				return null;
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				if (reTryOnSqlException == true && sqlException.Number == 1205)
				{
					// retry the executions because of a potential SQL deadlock
					// or connection issue.
					// Microsoft recommendation for errors 1205 and -2 is to retry the transaction.
					// http://support.microsoft.com/default.aspx?kbid=832524
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)),
							Fenvolia.LoggingManagement.LogEntryLevel.Informational);
					if (reader != null)
						reader.Close();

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
					reader.Close();
			}
		}
		/// <summary>
		/// Creates a new <see cref="Fenvolia.cSupport.Entities.Collections.ConfigurationItemCustomNotificationAttachmentCollection"/> with entries that correspond to
		/// the specified parameters.
		/// </summary>
		/// <param name="loadSpan">The described hierarchy to load.</param>
		/// <param name="entityQuery">Contains the where clause conditionals and sort expressions for filtering the data.</param>
		protected virtual Fenvolia.cSupport.Entities.Collections.ConfigurationItemCustomNotificationAttachmentCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// 30 seconds is used only when no query is supplied. Otherwise the query's SqlTimeout
			// is used, whatever its value.
			int commandTimeout = 30;
			if (entityQuery != null)
			{
				commandTimeout = entityQuery.SqlTimeout;
			}
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout);
		}
		/// <summary>
		/// Creates a new <see cref="Fenvolia.cSupport.Entities.Collections.ConfigurationItemCustomNotificationAttachmentCollection"/> with entries that correspond to
		/// the specified parameters.
		/// </summary>
		/// <param name="loadSpan">The described hierarchy to load.</param>
		/// <param name="entityQuery">Contains the where clause conditionals and sort expressions for filtering the data.</param>
		/// <param name="commandTimeout">The wait time in seconds before terminating the attempt to execute the query and generating an error.</param>	
		protected virtual Fenvolia.cSupport.Entities.Collections.ConfigurationItemCustomNotificationAttachmentCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			// The public overload enables the single deadlock retry.
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		private Fenvolia.cSupport.Entities.Collections.ConfigurationItemCustomNotificationAttachmentCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;
			Fenvolia.cSupport.Entities.Collections.ConfigurationItemCustomNotificationAttachmentCollection collection
				= new Fenvolia.cSupport.Entities.Collections.ConfigurationItemCustomNotificationAttachmentCollection();

			try
			{
				// get a DataReader of all the data defined within the supplied
				// load span.
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				// if a record was loaded execute the data load
				if (reader != null && reader.Read() == true)
				{
					// IsLoading is set around the Add calls only when at least one row exists. An
					// empty result still returns an empty collection, never null.
					collection.IsLoading = true;

					Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment item = null;
					do
					{
						// Each row creates a fresh entity from its "ID" column, with 0 as the
						// fallback, and shares the same load span instance.
						item = new Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						collection.Add(this.LoadFromReader(item, reader));
					}
					while (reader.Read() == true);

					collection.IsLoading = false;
				}

				return collection;
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				if (reTryOnSqlException == true && sqlException.Number == 1205)
				{
					// retry the executions because of a potential SQL deadlock
					// or connection issue.
					// Microsoft recommendation for errors 1205 and -2 is to retry the transaction.
					// http://support.microsoft.com/default.aspx?kbid=832524
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)),
							Fenvolia.LoggingManagement.LogEntryLevel.Informational);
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
 
		#region Helper Methods
		/// <summary>
		/// Returns the number of records in the database depending upon the specified parameters.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			// Same timeout rule as LoadCollection: 30 seconds without a query, otherwise the
			// query's SqlTimeout.
			int commandTimeout = 30;
			if (entityQuery != null)
			{
				commandTimeout = entityQuery.SqlTimeout;
			}
			return this.GetCollectionCount(entityQuery, commandTimeout);
		}
		/// <summary>
		/// Returns the number of records in the database depending upon the specified parameters.
		/// </summary>
		/// <param name="entityQuery">Contains the where clause conditionals for filtering the data.</param>
		/// <param name="commandTimeout">The wait time in seconds before terminating the attempt to execute the query and generating an error.</param>	
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			// The public overload enables the single deadlock retry.
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			System.Text.StringBuilder sqlCommand = new System.Text.StringBuilder();
			// Counts identifiers, so the count follows the same join and where clause as the
			// select, without paging or sorting.
			sqlCommand.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// build the where clause, note we don't need the config item for this
			if (entityQuery != null)
			{
				// add join statements if conditions are defined for the joined tables
				sqlCommand.Append(entityQuery.GetJoinStatement(null));
				sqlCommand.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// COUNT returns an int in SQL Server, which makes the cast match the scalar type.
				return (int)DataAccessService.ExecuteScalar(System.Data.CommandType.Text, sqlCommand.ToString(), commandTimeout);
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				if (reTryOnSqlException == true && sqlException.Number == 1205)
				{
					// retry the executions because of a potential SQL deadlock
					// or connection issue.
					// Microsoft recommendation for errors 1205 and -2 is to retry the transaction.
					// http://support.microsoft.com/default.aspx?kbid=832524
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)),
							Fenvolia.LoggingManagement.LogEntryLevel.Informational);

					// Retried once with the same SQL text and timeout. No parameters are added in
					// this method, so there is nothing to clear before the retry.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				throw;
			}
		}
 

		/// <summary>
		/// Returns a populated DataReader that contains the columns to populate the
		/// described hierarchy specified in the load span.
		/// </summary>
		protected System.Data.IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// This overload always uses a 30 second timeout and ignores entityQuery.SqlTimeout.
			return this.GetReader(loadSpan, entityQuery, 30);
		}
		/// <summary>
		/// Returns a populated DataReader that contains the columns to populate the
		/// described hierarchy specified in the load span.
		/// </summary>
		protected System.Data.IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;
			string sqlCommand = this.GetSelectStatement(loadSpan, entityQuery);
			// The reader is returned open. The caller closes it, as every Load and LoadCollection
			// overload does in its finally block.
			DataAccessService.Execute(System.Data.CommandType.Text, sqlCommand, out reader, commandTimeout);

			return reader;
		}
 

		/// <summary>
		/// Loads the supplied <paramref name="configurationItemCustomNotificationAttachment"/> with the
		/// data from the provided <paramref name="reader"/>.
		/// </summary>
		/// <param name="configurationItemCustomNotificationAttachment">The instance to load.</param>
		/// <param name="reader">An open data reader positioned at current record to read.</param>
		protected Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment LoadFromReader(Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment configurationItemCustomNotificationAttachment, System.Data.IDataReader reader)
		{
			this.ValidateEntity(configurationItemCustomNotificationAttachment, "configurationItemCustomNotificationAttachment");

			// if we aren't supposed to load data for this instance, don't
			if (configurationItemCustomNotificationAttachment.LoadSpan.LoadProperties == false)
				return configurationItemCustomNotificationAttachment;

			// The loading status is set before the property assignments and reset after them, so
			// these assignments happen while the entity is marked as loading.
			configurationItemCustomNotificationAttachment.SetLoadingStatus(true);

			// Dirty properties are skipped so that unsaved changes on the entity are not
			// overwritten by database values. GetColumnsToSelect applies the same Load/Dirty test,
			// so every column read here was selected. The two conditions must be changed together.
			if (configurationItemCustomNotificationAttachment.LoadSpan.FileName.Load == true && configurationItemCustomNotificationAttachment.LoadSpan.FileName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty) {
				configurationItemCustomNotificationAttachment.FileName = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "FILE_NAME", string.Empty);
			}
			if (configurationItemCustomNotificationAttachment.LoadSpan.FileType.Load == true && configurationItemCustomNotificationAttachment.LoadSpan.FileType.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty) {
				configurationItemCustomNotificationAttachment.FileType = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "FILE_TYPE", string.Empty);
			}
			if (configurationItemCustomNotificationAttachment.LoadSpan.FileSize.Load == true && configurationItemCustomNotificationAttachment.LoadSpan.FileSize.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty) {
				// FileSize defaults to 0 when the column is NULL, so the int cast does not fail on
				// a missing value.
				configurationItemCustomNotificationAttachment.FileSize = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "FILE_SIZE", 0);
			}
			if (configurationItemCustomNotificationAttachment.LoadSpan.FileData.Load == true && configurationItemCustomNotificationAttachment.LoadSpan.FileData.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty) {
				// FileData falls back to null, not an empty array, when the column is NULL.
				configurationItemCustomNotificationAttachment.FileData = (byte[])Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "FILE_DATA", null);
			}
			if (configurationItemCustomNotificationAttachment.LoadSpan.Guid.Load == true && configurationItemCustomNotificationAttachment.LoadSpan.Guid.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty) {
				configurationItemCustomNotificationAttachment.Guid = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "GUID", System.Guid.Empty);
			}

			configurationItemCustomNotificationAttachment.SetLoadingStatus(false);

			return configurationItemCustomNotificationAttachment;
		}
 

		/// <summary>
		/// Returns the dynamic SQL statement to execute to load the specified
		/// <paramref name="loadSpan"/>.
		/// Keys must be on the load statement and can not be loaded as part of the span.
		/// </summary>
		/// <param name="loadSpan">The load span which outlines the data points to retrieve.</param>
		/// <param name="entityQuery">Contains the select join and where clauses for specifying which records to bring back.</param>
		protected string GetSelectStatement(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			
			System.Text.StringBuilder sqlSelectCommand = new System.Text.StringBuilder("SELECT ");

			// build the column list to load
			string columns = this.GetColumnsToSelect(loadSpan);
			sqlSelectCommand.Append(columns);
			
			// add a row number for paging if the developer requires it
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				sqlSelectCommand.Append(", ROW_NUMBER() OVER(ORDER BY ");
				// ROW_NUMBER() requires an ORDER BY. Without a sort expression, the identifier
				// gives a stable default order, so pages do not overlap.
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sqlSelectCommand.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					sqlSelectCommand.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				sqlSelectCommand.Append(") as RowNum");
			}

			// note that for the ConfigurationItemCustomNotificationAttachment provider we don't do any joins based upon the
			// load span, we assume you are getting what you need for the ConfigurationItemCustomNotificationAttachment data itself
			sqlSelectCommand.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
			
			if (entityQuery != null)
			{
				// add join statements if conditions are defined for the joined tables
				sqlSelectCommand.Append(entityQuery.GetJoinStatement(null));
				sqlSelectCommand.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// add the ORDER BY clause if we don't do paging since the ROW_NUMBER() takes care of it by then
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				sqlSelectCommand.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}
			
			// add the paging bits if enabled
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Prepends the outer SELECT after the inner statement is complete. The inner
				// statement adds RowNum, which the outer list leaves out, so the entity columns
				// come back in the same order as without paging.
				sqlSelectCommand.Insert(0, string.Format("SELECT {0} FROM (", columns));
				// Paging wraps the inner query as a derived table aliased with the table name, so
				// the outer column list, which is already prefixed with the table name, still
				// resolves. StartRowIndex is zero-based and RowNum starts at 1: StartRowIndex 20
				// with MaximumRows 10 gives "RowNum BETWEEN 21 AND 30". StartRowIndex 0 with
				// MaximumRows 0 gives "BETWEEN 1 AND 0", which returns no rows.
				sqlSelectCommand.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sqlSelectCommand.ToString();
		}
 

		/// <summary>
		/// Gets the column list to be used in the database level load query.
		/// </summary>
		/// <param name="loadSpan">
		/// The load span that describes the data to fill in.
		/// </param>
		protected string GetColumnsToSelect(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemCustomNotificationAttachmentLoadSpan loadSpan)
		{
			// The identifier column is always first and always present. LoadCollection and
			// Load(loadSpan, ...) read "ID" from every row to construct the entity.
			System.Text.StringBuilder columnList = new System.Text.StringBuilder();

			// the identifier is used as a key field in our architecture so  always retrieve it 
			columnList.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// build up the select columns from the LoadSpan
			if (loadSpan.FileName.Load  == true && loadSpan.FileName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columnList.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileName);
			}
			if (loadSpan.FileType.Load  == true && loadSpan.FileType.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columnList.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileType);
			}
			if (loadSpan.FileSize.Load  == true && loadSpan.FileSize.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columnList.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileSize);
			}
			if (loadSpan.FileData.Load  == true && loadSpan.FileData.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columnList.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileData);
			}
			if (loadSpan.Guid.Load  == true && loadSpan.Guid.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columnList.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);
			}
			return columnList.ToString();
		}
 

		#endregion
 

		/// <summary>
		/// Contains all the necessary database information regarding the 
		/// <see cref="Fenvolia.cSupport.Entities.Generated.ConfigurationItemCustomNotificationAttachmentBase"/>.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// Define the database table associated with this entity.
			/// </summary>
			public const string Table = "CONFIGURATION_ITEM_CUSTOM_NOTIFICATIONS_ATTACHMENTS";


			/// <summary>
			/// Define the identifier column.
			/// </summary>
			public const string Identifier = "ID";

			/// <summary>
			/// Define the FileName column.
			/// </summary>
			public const string FileName = "FILE_NAME";
			
			/// <summary>
			/// Define the FileType column.
			/// </summary>
			public const string FileType = "FILE_TYPE";
			
			/// <summary>
			/// Define the FileSize column.
			/// </summary>
			public const string FileSize = "FILE_SIZE";
			
			/// <summary>
			/// Define the FileData column.
			/// </summary>
			public const string FileData = "FILE_DATA";
			
			/// <summary>
			/// Define the Guid column.
			/// </summary>
			public const string Guid = "GUID";
			

			/// <summary>
			/// Map the identifier column.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo IdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(Identifier, Fenvolia.Data.Access.ParameterType.Int);
			/// <summary>
			/// Map the FileName column.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo FileNameColumn = new Fenvolia.Data.Access.ColumnInfo(FileName, Fenvolia.Data.Access.ParameterType.String, 255);
			/// <summary>
			/// Map the FileType column.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo FileTypeColumn = new Fenvolia.Data.Access.ColumnInfo(FileType, Fenvolia.Data.Access.ParameterType.String, 255);
			/// <summary>
			/// Map the FileSize column.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo FileSizeColumn = new Fenvolia.Data.Access.ColumnInfo(FileSize, Fenvolia.Data.Access.ParameterType.Int, 4);
			/// <summary>
			/// Map the FileData column.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo FileDataColumn = new Fenvolia.Data.Access.ColumnInfo(FileData, Fenvolia.Data.Access.ParameterType.Image);
			/// <summary>
			/// Map the Guid column.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo GuidColumn = new Fenvolia.Data.Access.ColumnInfo(Guid, Fenvolia.Data.Access.ParameterType.Guid, 16);
			

			/// <summary>
			/// Resolves the specified property name containing database structure to use in our where
			/// clauses.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// use default if not set
				if (string.IsNullOrEmpty(tableAlias))
				{
					// An empty or null alias falls back to the table name, which matches the
					// prefix used in the column list.
					tableAlias = Table;
				}
				// append tablename and . for select since the developer is expected to know what fields they need for the where clause placement
				string fullPropertyName = tableAlias + ".";
				// Matches the bare property name, or the name followed by a space, so sort terms
				// like "FileName DESC" resolve to
				// "CONFIGURATION_ITEM_CUSTOM_NOTIFICATIONS_ATTACHMENTS.FILE_NAME DESC". Replace
				// rewrites every occurrence of the name within the value.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", fullPropertyName + Identifier);
				}
				else if (valueContainingPropertyName.Equals("FileName") || valueContainingPropertyName.StartsWith("FileName "))
				{
					return valueContainingPropertyName.Replace("FileName", fullPropertyName + FileName);
				}
				else if (valueContainingPropertyName.Equals("FileType") || valueContainingPropertyName.StartsWith("FileType "))
				{
					return valueContainingPropertyName.Replace("FileType", fullPropertyName + FileType);
				}
				else if (valueContainingPropertyName.Equals("FileSize") || valueContainingPropertyName.StartsWith("FileSize "))
				{
					return valueContainingPropertyName.Replace("FileSize", fullPropertyName + FileSize);
				}
				else if (valueContainingPropertyName.Equals("FileData") || valueContainingPropertyName.StartsWith("FileData "))
				{
					return valueContainingPropertyName.Replace("FileData", fullPropertyName + FileData);
				}
				else if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
				{
					return valueContainingPropertyName.Replace("Guid", fullPropertyName + Guid);
				}
				else
				{
					// Any text that does not start with a known property name is rejected here
					// rather than passed into the SQL.
					throw new System.NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
				}
			}
		}	

		#region Constructors
		/// <summary>
		/// Ensures that the class can not be externally instantiated.
		/// </summary>
		protected ConfigurationItemCustomNotificationAttachmentProviderBase()
		{
		}
		#endregion
	}
}

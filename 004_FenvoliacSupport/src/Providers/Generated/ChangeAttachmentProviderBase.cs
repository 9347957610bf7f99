using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Fenvolia.Exceptions;
using Fenvolia.Data.Access;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This class is the base class for implementations of the <see cref="ChangeAttachmentProvider"/> class.
	/// </summary>
	internal abstract class ChangeAttachmentProviderBase : ProviderBase
	{
		#region Methods

		#region GetByIdentifier

		/// <summary>
		/// Gets an instance of the <see cref="ChangeAttachment"/> class using
		/// the supplied <paramref name="identifier"/> and <paramref name="loadSpan"/>.
		/// </summary>
		/// <param name="identifier">An Int32 for the identifier to match when selecting the <see cref="ChangeAttachment"/> to get.</param>
		/// <param name="loadSpan">A <see cref="ChangeAttachmentLoadSpan"/> indicating which properties to load for the <see cref="ChangeAttachment"/>.</param>
		/// <exception cref="T:System.ArgumentException">
		/// The supplied <paramref name="loadSpan"/> is not marked as dirty.
		/// </exception> 
		/// <exception cref="T:Fenvolia.Exceptions.EntryNotFoundException">
		/// No entry was found for supplied <paramref name="identifier"/>.
		/// </exception> 
		/// <returns>Returns an instance of the <see cref="ChangeAttachment"/> class.</returns>
		internal virtual ChangeAttachment Get(int identifier, ChangeAttachmentLoadSpan loadSpan)
		{
			// The identifier is checked before the shell entity is built, and the load span is
			// checked before any SQL is generated.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Create a "shell" from which we will load the data.
			ChangeAttachment changeAttachment = new ChangeAttachment(identifier, loadSpan);

			// Throws EntryNotFoundException when no row has this identifier. It never returns
			// null.
			return this.Load(changeAttachment);
		}

		#endregion

		/// <summary>
		/// Loads the supplied <paramref name="changeAttachment"/>.
		/// </summary>
		/// <param name="changeAttachment">An instance of the <see cref="ChangeAttachment"/> class to load.</param>
		/// <exception cref="T:System.ArgumentNullException">
		/// The supplied <paramref name="changeAttachment"/> is null.
		/// </exception> 
		/// <exception cref="T:System.ArgumentException">
		/// The supplied <paramref name="changeAttachment"/> is not marked as dirty.
		/// The supplied <paramref name="changeAttachment"/>'s LoadSpan is not marked as dirty.
		/// </exception> 
		/// <exception cref="T:Fenvolia.Exceptions.EntryNotFoundException">
		/// No entry was found for supplied <paramref name="changeAttachment"/>.
		/// </exception> 
		internal virtual void Fill(Entities.Generated.ChangeAttachmentBase changeAttachment)
		{
			// The supplied instance is filled in place, so the returned reference is not needed.
			this.Load(changeAttachment);
		}

		#region Insert Methods

		/// <summary>
		/// Inserts the supplied <paramref name="changeAttachment"/>.
		/// </summary>
		/// <param name="changeAttachment">The <see cref="ChangeAttachment"/> to insert.</param>
		/// <exception cref="T:System.ArgumentNullException">
		/// The supplied <paramref name="changeAttachment"/> is null.
		/// </exception> 
		/// <exception cref="T:System.ArgumentException">
		/// The supplied <paramref name="changeAttachment"/> is not marked as dirty.
		/// The supplied <paramref name="changeAttachment"/>'s LoadSpan is not marked as dirty.
		/// </exception> 
		internal virtual void Insert(ChangeAttachment changeAttachment)
		{
			// Public inserts allow one retry after a deadlock, error 1205.
			this.Insert(changeAttachment, true);
		}

		private void Insert(ChangeAttachment changeAttachment, bool reTryOnSqlException)
		{
			this.ValidateEntity(changeAttachment, "changeAttachment", false);
			this.ValidateLoadSpan(changeAttachment.LoadSpan, "changeAttachment.LoadSpan");

			// Create a SqlStatement and a StringBuilder.
			System.Text.StringBuilder insertStatement = new System.Text.StringBuilder("INSERT INTO CHANGE_ATTACHMENTS");

			// This stays 0 unless GetParameterValue succeeds.
			int identifier = 0;

			try
			{
				// Check if LoadSpan is dirty.
				if (changeAttachment.LoadSpan.IsDirty)
				{
					// Build the insert statment.               
					insertStatement.Append(" (");

					// The column list and the VALUES list are built side by side. Each dirty
					// property adds its column and its placeholder in the same order, so the
					// positions line up.
					StringBuilder valuesBuilder = new StringBuilder(" VALUES (");

					// Check if the property is dirty.
                    if (changeAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
                    {
                        if (changeAttachment.FileName == null)
                        {
                            // DBNull.Value is how ADO.NET sends SQL NULL. A parameter whose value
                            // is a plain null is not sent as NULL.
                            DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, changeAttachment.FileName);
                        }
                        insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.FileName);
                        valuesBuilder.Append("@FileName,");
                    }

                    // Check if the property is dirty.
                    if (changeAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
                    {
                        if (changeAttachment.FileType == null)
                        {
                            DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, changeAttachment.FileType);
                        }
                        insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.FileType);
                        valuesBuilder.Append("@FileType,");
                    }

                    // Check if the property is dirty.
                    if (changeAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
                    {
                        // FileSize is an int and cannot be null, so it is always sent as a value,
                        // including 0.
                        DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, changeAttachment.FileSize);
                        insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.FileSize);
                        valuesBuilder.Append("@FileSize,");
                    }

                    // Check if the property is dirty.
                    if (changeAttachment.LoadSpan.Number.State == LoadSpanState.Dirty)
                    {
                        if (changeAttachment.Number == null)
                        {
                            DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, changeAttachment.Number);
                        }
                        insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Number);
                        valuesBuilder.Append("@Number,");
                    }

                    // Check if the property is dirty.
                    if (changeAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
                    {
                        if (changeAttachment.FileData == null)
                        {
                            DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, changeAttachment.FileData);
                        }
                        insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.FileData);
                        valuesBuilder.Append("@FileData,");
                    }

                    // Check if the property is dirty.
                    if (changeAttachment.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
                    {
                        // DateTime.MinValue stands for "no date" and is written as NULL. A
                        // DateTime column of size 8 cannot hold year 1, since SQL Server datetime
                        // starts in 1753. On reading, DateTime.MinValue is passed as the fallback
                        // value for DT_CREATED.
                        if (changeAttachment.CreatedDate == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, System.DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, changeAttachment.CreatedDate);
                        }
                        insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
                        valuesBuilder.Append("@CreatedDate,");
                    }


					// Remove trailing commas.                    
					insertStatement.Remove(insertStatement.Length -1, 1);
					valuesBuilder.Remove(valuesBuilder.Length -1, 1);

					// Make sure we have closing brackets.
					valuesBuilder.Append(")");

					// Finish sql statement building.
					insertStatement.Append(")");
					insertStatement.Append(valuesBuilder.ToString());

				}
				else
				{
					//Build the insert statement using default values from the database.
					insertStatement.Append(" DEFAULT VALUES");
				}

				// Add output parameter for new Identifier.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);

				// Select the new identifier.
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, insertStatement.ToString());

				// The output parameter is read only after Execute, once the batch has assigned
				// @identifier.
				DataAccessService.GetParameterValue("@identifier", out identifier);

			}
			catch (SqlException ex)
			{
				//Error 1205 is a deadlock error. We'll retry if we get that error.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time." + Environment.NewLine + Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex), LogEntryLevel.Warning);
					// Parameters are cleared before the retry because the retry adds the same
					// parameter names again.
					DataAccessService.ClearParameters();

					// The retry passes false, so there is at most one retry. A second deadlock is
					// rethrown to the caller.
					this.Insert(changeAttachment, false);

					// The retry has already set the new identifier.
					return;
				}
				else
				{
					// Re-throw the exception.
					throw;
				}
			}
			finally
			{
				// Parameters collect on the shared DataAccessService between AddParameter and
				// Execute, so they are cleared on every exit path. Otherwise the next command
				// would carry them.
				DataAccessService.ClearParameters();
			}

			// This is reached only after a successful Execute. When an exception is rethrown, the
			// entity keeps its previous identifier.
			changeAttachment.SetIdentifier(identifier);
		}

		#endregion

		#region Update Methods

		/// <summary>
		/// Updates the supplied <paramref name="changeAttachment"/>.
		/// </summary>
		/// <param name="changeAttachment">The <see cref="ChangeAttachment"/> to update.</param>
		/// <exception cref="T:System.ArgumentNullException">
		/// The supplied <paramref name="changeAttachment"/> is null.
		/// </exception> 
		/// <exception cref="T:System.ArgumentException">
		/// The supplied <paramref name="changeAttachment"/> is not marked as dirty.
		/// The supplied <paramref name="changeAttachment"/>'s LoadSpan is not marked as dirty.
		/// </exception> 
		internal virtual void Update(ChangeAttachment changeAttachment)
		{
			// Public updates allow one retry after a deadlock, error 1205.
			this.Update(changeAttachment, true);
		}

		/// <summary>
		/// Updates the supplied <paramref name="changeAttachment"/>.
		/// </summary>
		/// <param name="changeAttachment">The <see cref="ChangeAttachment"/> to update.</param>
		/// <param name="reTryOnSqlException">if set to <c>true</c> the method will attempt to re-try the operation on SQL deadlock or connection errors.</param>
		/// <exception cref="T:System.ArgumentNullException">
		/// The supplied <paramref name="changeAttachment"/> is null.
		/// </exception> 
		/// <exception cref="T:System.ArgumentException">
		/// The supplied <paramref name="changeAttachment"/> is not marked as dirty.
		/// The supplied <paramref name="changeAttachment"/>'s LoadSpan is not marked as dirty.
		/// </exception> 
		private void Update(ChangeAttachment changeAttachment, bool reTryOnSqlException)
		{
			this.ValidateEntity(changeAttachment, "changeAttachment");
			this.ValidateLoadSpan(changeAttachment.LoadSpan, "changeAttachment.LoadSpan");

			// No need to continue if the LoadSpan is not dirty.
			if (!changeAttachment.LoadSpan.IsBaseDirty)
			{
				return;
			}

			// Create an Update Statement and a StringBuilder.
			StringBuilder updateStatement = new StringBuilder("UPDATE CHANGE_ATTACHMENTS SET ");

			try
			{
				// Check if the property is dirty.
                if (changeAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, changeAttachment.FileName);
                    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileName, " = @FileName,");
                }

                // Check if the property is dirty.
                if (changeAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, changeAttachment.FileType);
                    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileType, " = @FileType,");
                }

                // Check if the property is dirty.
                if (changeAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, changeAttachment.FileSize);
                    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileSize, " = @FileSize,");
                }

                // Check if the property is dirty.
                if (changeAttachment.LoadSpan.Number.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, changeAttachment.Number);
                    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Number, " = @Number,");
                }

                // Check if the property is dirty.
                if (changeAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
                {
                    // FileData is the only property here given an explicit null check. A null
                    // array is sent as DBNull.Value.
                    if (changeAttachment.FileData == null)
                    {
                        DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, changeAttachment.FileData);
                    }
                    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileData, " = @FileData,");
                }

                // Check if the property is dirty.
                if (changeAttachment.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
                {
                    // Same rule as Insert: DateTime.MinValue is stored as NULL, because SQL Server
                    // datetime cannot hold it.
                    if (changeAttachment.CreatedDate == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, System.DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, changeAttachment.CreatedDate);
                    }
                    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
                }


				// Remove the trailing comma.
				updateStatement.Remove(updateStatement.Length - 1,	1);

				// Build the where clause.
                updateStatement.Append(" WHERE ID = @identifier");
				// The row to update is matched on the ID column through @identifier, taken from
				// the entity's Identifier.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeAttachment.Identifier);

				// Run the update command.
				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			catch (SqlException ex)
			{
				//Error 1205 is a deadlock error. We'll retry if we get that error.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The update statment will be executed one more time." + Environment.NewLine + Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();

					// The retry passes false, so a second deadlock is rethrown. Parameters were
					// cleared first because the retry adds them again.
					this.Update(changeAttachment, false);
				}
				else
				{
					// Re-throw the exception.
					throw;
				}
			}
			finally
			{
				// Clears parameters on success, on rethrow and after a retry, so none carry over
				// to the next command.
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region Load Methods

		#region Load Entity

		/// <summary>
		/// Loads the supplied <paramref name="changeAttachment"/>.
		/// </summary>
		/// <param name="changeAttachment">An instance of the <see cref="ChangeAttachment"/> class to load.</param>
		/// <exception cref="T:System.ArgumentNullException">
		/// The supplied <paramref name="changeAttachment"/> is null.
		/// </exception> 
		/// <exception cref="T:Fenvolia.Exceptions.EntryNotFoundException">
		/// No entry was found for supplied <paramref name="changeAttachment"/>.
		/// </exception> 
		/// <returns>Returns an instance of the <see cref="ChangeAttachment"/> class.</returns>
		protected ChangeAttachment Load(Entities.Generated.ChangeAttachmentBase changeAttachment)
		{
			this.ValidateEntity(changeAttachment, "changeAttachment");
			
			EntityQuery entityQuery = new EntityQuery();

			// The condition refers to @identifier. The parameter must be on DataAccessService
			// before the query runs, and it is added inside the try block.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeAttachment.Identifier);

				return Load(changeAttachment, entityQuery);
			}
			finally
			{
				// The parameter is cleared only after the reader has been read and closed by the
				// inner Load.
				DataAccessService.ClearParameters();
			}
		}
		
		/// <summary>
		/// Loads the supplied <paramref name="changeAttachment"/>.
		/// </summary>
		/// <param name="changeAttachment">An instance of the <see cref="ChangeAttachment"/> class to load.</param>
		/// <param name="entityQuery">An instance of the <see cref="EntityQuery"/> class.</param>
		/// <exception cref="T:System.ArgumentNullException">
		/// The supplied <paramref name="changeAttachment"/> is null.
		/// </exception> 
		/// <exception cref="T:Fenvolia.Exceptions.EntryNotFoundException">
		/// No entry was found for supplied <paramref name="changeAttachment"/>.
		/// </exception> 
		/// <returns>Returns an instance of the <see cref="ChangeAttachment"/> class.</returns>
		protected ChangeAttachment Load(Entities.Generated.ChangeAttachmentBase changeAttachment, EntityQuery entityQuery)
		{
			// Public loads allow one retry after a deadlock, error 1205.
			return this.Load(changeAttachment, entityQuery, true);
		}
		
		/// <summary>
		/// Loads the supplied <paramref name="changeAttachment"/>.
		/// </summary>
		/// <param name="changeAttachment">An instance of the <see cref="ChangeAttachment"/> class to load.</param>
		/// <param name="entityQuery">An instance of the <see cref="EntityQuery"/> class.</param>
		/// <param name="reTryOnSqlException">if set to <c>true</c> the method will attempt to re-try the operation on SQL deadlock or connection errors.</param>
		/// <exception cref="T:System.ArgumentNullException">
		/// The supplied <paramref name="changeAttachment"/> is null.
		/// </exception> 
		/// <exception cref="T:Fenvolia.Exceptions.EntryNotFoundException">
		/// No entry was found for supplied <paramref name="changeAttachment"/>.
		/// </exception> 
		/// <returns>Returns an instance of the <see cref="ChangeAttachment"/> class.</returns>
		private ChangeAttachment Load(Entities.Generated.ChangeAttachmentBase changeAttachment, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateEntity(changeAttachment, "changeAttachment");

			
			IDataReader reader = null;

			try
			{
				reader = this.GetReader(changeAttachment.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The supplied instance is filled in place and returned. A
					// ChangeAttachmentBase that is not a ChangeAttachment fails with
					// InvalidCastException at this cast.
					this.LoadFromReader((ChangeAttachment)changeAttachment, reader);

					return (ChangeAttachment)changeAttachment;
				}

				// A missing row is reported as EntryNotFoundException with the identifier
				// attached. It is not a SqlException, so the retry handler does not catch it.
				EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				exception.AdditionalInformation.Add("Identifier", changeAttachment.Identifier.ToString());

				throw exception;
			}
			catch (SqlException ex)
			{
				//Error 1205 is a deadlock error. We'll retry if we get that error.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex), LogEntryLevel.Warning);
					// The failed reader is closed before the retry opens a new one.
					if (reader != null)
					{
						reader.Close();
					}

					// The retry passes false, so a second deadlock reaches the caller.
					return this.Load(changeAttachment, entityQuery, false);
				}
				else
				{
					// Re-throw the exception.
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

		#region LoadAsEntity
		/// <summary>
		/// Loads an individual instance of the <see cref="ChangeAttachment"/> class
		/// from the supplied <paramref name="entityQuery"/> by using the supplied <paramref name="loadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">A <see cref="ChangeAttachmentLoadSpan"/> indicating which properties to load for the <see cref="ChangeAttachment"/>.</param>
		/// <param name="entityQuery">An instance of the <see cref="EntityQuery"/> class.</param>
		/// <exception cref="T:System.ArgumentException">
		/// The supplied <paramref name="loadSpan"/> is not marked as dirty.
		/// </exception> 
		/// <returns>An instance of the <see cref="ChangeAttachment"/> class.</returns>
		protected ChangeAttachment Load(ChangeAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}
		
		/// <summary>
		/// Loads an individual instance of the <see cref="ChangeAttachment"/> class
		/// from the supplied <paramref name="entityQuery"/> by using the supplied <paramref name="loadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">A <see cref="ChangeAttachmentLoadSpan"/> indicating which properties to load for the <see cref="ChangeAttachment"/>.</param>
		/// <param name="entityQuery">An instance of the <see cref="EntityQuery"/> class.</param>
		/// <param name="reTryOnSqlException">if set to <c>true</c> the method will attempt to re-try the operation on SQL deadlock or connection errors.</param>
		/// <exception cref="T:System.ArgumentException">
		/// The supplied <paramref name="loadSpan"/> is not marked as dirty.
		/// </exception> 
		/// <returns>An instance of the <see cref="ChangeAttachment"/> class.</returns>
		private ChangeAttachment Load(ChangeAttachmentLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// Only the first row is used, and any further rows are ignored. The new entity
					// takes its identifier from the row's ID column.
					return this.LoadFromReader(new ChangeAttachment(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
				}

				// Unlike the entity-filling Load, no match here returns null instead of throwing.
				return null;
			}
			catch (SqlException ex)
			{
				//Error 1205 is a deadlock error. We'll retry if we get that error.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex), LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
					}

					return this.Load(loadSpan, entityQuery, false);
				}
				else
				{
					// Re-throw the exception.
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
		/// <summary>
		/// Loads a collection of <see cref="ChangeAttachment"/> objects from
		/// the supplied instance of the <see cref="EntityQuery"/> class by using
		/// the supplied <paramref name="loadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">A <see cref="ChangeAttachmentLoadSpan"/> indicating which properties to load for the <see cref="ChangeAttachment"/>.</param>
		/// <param name="entityQuery">An instance of the <see cref="EntityQuery"/> class.</param>
		/// <exception cref="T:System.ArgumentException">
		/// The supplied <paramref name="loadSpan"/> is not marked as dirty.
		/// </exception>
		/// <returns>A <see cref="ChangeAttachmentCollection"/> which contains <see cref="ChangeAttachment"/> objects loaded from the database.</returns>
		protected virtual ChangeAttachmentCollection LoadCollection(ChangeAttachmentLoadSpan loadSpan, EntityQuery entityQuery)	
		{
			// With no query, 30 seconds is used. Otherwise the query's own SqlTimeout applies.
			if (entityQuery != null)
			{
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			return this.LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Loads a collection of <see cref="ChangeAttachment"/> objects from
		/// the supplied instance of the <see cref="EntityQuery"/> class by using
		/// the supplied <paramref name="loadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">A <see cref="ChangeAttachmentLoadSpan"/> indicating which properties to load for the <see cref="ChangeAttachment"/>.</param>
		/// <param name="entityQuery">An instance of the <see cref="EntityQuery"/> class.</param>
		/// <param name="commandTimeout">Command timeout in seconds</param>
		/// <exception cref="T:System.ArgumentException">
		/// The supplied <paramref name="loadSpan"/> is not marked as dirty.
		/// </exception>
		/// <returns>A <see cref="ChangeAttachmentCollection"/> which contains <see cref="ChangeAttachment"/> objects loaded from the database.</returns>
		protected virtual ChangeAttachmentCollection LoadCollection(ChangeAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Loads a collection of <see cref="ChangeAttachment"/> objects from
		/// the supplied instance of the <see cref="EntityQuery"/> class by using
		/// the supplied <paramref name="loadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">A <see cref="ChangeAttachmentLoadSpan"/> indicating which properties to load for the <see cref="ChangeAttachment"/>.</param>
		/// <param name="entityQuery">An instance of the <see cref="EntityQuery"/> class.</param>
		/// <param name="commandTimeout">Command timeout in seconds</param>
		/// <param name="reTryOnSqlException">if set to <c>true</c> the method will attempt to re-try the operation on SQL deadlock or connection errors.</param>
		/// <exception cref="T:System.ArgumentException">
		/// The supplied <paramref name="loadSpan"/> is not marked as dirty.
		/// </exception>
		/// <returns>A <see cref="ChangeAttachmentCollection"/> which contains <see cref="ChangeAttachment"/> objects loaded from the database.</returns>
		private ChangeAttachmentCollection LoadCollection(ChangeAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;

			ChangeAttachmentCollection returnValue = new ChangeAttachmentCollection();
			
			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);
				
				if (reader != null && reader.Read())
				{
					// IsLoading is true only while rows are being added. An empty result skips
					// this block and returns an empty collection, never null.
					returnValue.IsLoading = true;

					ChangeAttachment changeAttachment = null;
					do
					{
						// A new entity is built for each row from that row's ID, and all entities
						// share the same loadSpan instance.
						changeAttachment = new ChangeAttachment(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						
						returnValue.Add(this.LoadFromReader(changeAttachment, reader));
					}
					while (reader.Read());

					returnValue.IsLoading = false;
				}
				
				return returnValue;
			}
			catch (SqlException ex)
			{
				//Error 1205 is a deadlock error. We'll retry if we get that error.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex), LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
					}

					// The retry passes false, so there is at most one retry. A new empty
					// collection is built, so rows read before the deadlock are not kept.
					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					// Re-throw the exception.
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

		#region GetCollectionCount
		/// <summary>
		/// Gets the RowCount from the supplied instance of the <see cref="EntityQuery"/> class.
		/// </summary>
		/// <param name="entityQuery">An instance of the <see cref="EntityQuery"/> class.</param>
		/// <returns>A Int32 for the Number of "rows" in the collection.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery)	
		{
			if (entityQuery != null)
			{
				return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			return this.GetCollectionCount(entityQuery, 30);
		}

		/// <summary>
		/// Gets the RowCount from the supplied instance of the <see cref="EntityQuery"/> class.
		/// </summary>
		/// <param name="entityQuery">An instance of the <see cref="EntityQuery"/> class.</param>
		/// <param name="commandTimeout">Command timeout in seconds</param>
		/// <returns>A Int32 for the Number of "rows" in the collection.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Gets the RowCount from the supplied instance of the <see cref="EntityQuery"/> class.
		/// </summary>
		/// <param name="entityQuery">An instance of the <see cref="EntityQuery"/> class.</param>
		/// <param name="commandTimeout">Command timeout in seconds</param>
		/// <param name="reTryOnSqlException">if set to <c>true</c> the method will attempt to re-try the operation on SQL deadlock or connection errors.</param>
		/// <returns>A Int32 for the Number of "rows" in the collection.</returns>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			System.Text.StringBuilder selectStatement = new System.Text.StringBuilder();

			// The count uses the same join and WHERE as GetSelectStatement but ignores paging and
			// sorting. It gives the total number of matching rows, not the size of one page.
			selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0} ", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(null));
				// Property names in the where clause are mapped to columns by ResolvePropertyName,
				// which throws NotSupportedException for unknown names.
				selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// COUNT returns int in SQL Server, which is why the scalar is cast straight to
				// int.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
			}
			catch (SqlException ex)
			{
				//Error 1205 is a deadlock error. We'll retry if we get that error.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex), LogEntryLevel.Warning);
					// No reader or parameters are held here, so the retry only logs and runs the
					// count again, once.
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					// Re-throw the exception.
					throw;
				}
			}
		}
		#endregion

		#region Misc Methods
		/// <summary>
		/// Gets an instance of the <see cref="IDataReader"/> interface from the supplied <paramref name="entityQuery"/>
		/// using the the supplied <paramref name="loadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">A <see cref="ChangeAttachmentLoadSpan"/> indicating which properties to load for the <see cref="ChangeAttachment"/>.</param>
		/// <param name="entityQuery">An instance of the <see cref="EntityQuery"/> class.</param>
		/// <exception cref="T:System.ArgumentException">
		/// The supplied <paramref name="loadSpan"/> is not marked as dirty.
		/// </exception>
		/// <returns>An instance of the <see cref="IDataReader"/> interface.</returns>
		protected IDataReader GetReader(ChangeAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// This overload always uses 30 seconds and does not read entityQuery.SqlTimeout.
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Gets an instance of the <see cref="IDataReader"/> interface from the supplied <paramref name="entityQuery"/>
		/// using the the supplied <paramref name="loadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">A <see cref="ChangeAttachmentLoadSpan"/> indicating which properties to load for the <see cref="ChangeAttachment"/>.</param>
		/// <param name="entityQuery">An instance of the <see cref="EntityQuery"/> class.</param>
		/// <param name="commandTimeout">Command timeout in seconds</param>
		/// <exception cref="T:System.ArgumentException">
		/// The supplied <paramref name="loadSpan"/> is not marked as dirty.
		/// </exception>
		/// <returns>An instance of the <see cref="IDataReader"/> interface.</returns>
		protected IDataReader GetReader(ChangeAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			// Get the select statement
			string selectStatement = this.GetSelectStatement(loadSpan, entityQuery);

			// Get the reader.
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader;
		}

		/// <summary>
		/// Loads an instance of the <see cref="ChangeAttachment"/> class
		/// from the supplied <paramref name="reader"/>.
		/// </summary>
		/// <param name="changeAttachment">An instance of the <see cref="ChangeAttachment"/> class.</param>
		/// <param name="reader">An instance of the <see cref="IDataReader"/> interface.</param>
		/// <exception cref="T:System.ArgumentNullException">
		/// The supplied <paramref name="changeAttachment"/> is null.
		/// </exception>
		/// <returns>An instance of the <see cref="ChangeAttachment"/> class.</returns>
		protected ChangeAttachment LoadFromReader(ChangeAttachment changeAttachment, IDataReader reader)
		{
			this.ValidateEntity(changeAttachment, "changeAttachment");

			// When LoadProperties is false, the entity is returned unchanged, with no reader
			// access.
			if (changeAttachment.LoadSpan.LoadProperties)
			{
				changeAttachment.SetLoadingStatus(true);

                // Each condition here mirrors GetColumnsToSelect, because only the columns
                // selected there are present in the reader.
                if (changeAttachment.LoadSpan.FileName.Load && changeAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty)
                {
                    changeAttachment.FileName = DataAccessHelper.GetValueFromReader(reader, "FILE_NAME", string.Empty);
                }
                if (changeAttachment.LoadSpan.FileType.Load && changeAttachment.LoadSpan.FileType.State != LoadSpanState.Dirty)
                {
                    changeAttachment.FileType = DataAccessHelper.GetValueFromReader(reader, "FILE_TYPE", string.Empty);
                }
                if (changeAttachment.LoadSpan.FileSize.Load && changeAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty)
                {
                    changeAttachment.FileSize = DataAccessHelper.GetValueFromReader(reader, "FILE_SIZE", 0);
                }
                if (changeAttachment.LoadSpan.Number.Load && changeAttachment.LoadSpan.Number.State != LoadSpanState.Dirty)
                {
                    changeAttachment.Number = DataAccessHelper.GetValueFromReader(reader, "CHANGE_NUMBER", string.Empty);
                }
                if (changeAttachment.LoadSpan.FileData.Load && changeAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty)
                {
                    // FILE_DATA falls back to null, unlike the string columns, which fall back to
                    // string.Empty.
                    changeAttachment.FileData = (byte[])DataAccessHelper.GetValueFromReader(reader, "FILE_DATA", null);
                }
                if (changeAttachment.LoadSpan.CreatedDate.Load && changeAttachment.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
                {
                    changeAttachment.CreatedDate = DataAccessHelper.GetValueFromReader(reader, "DT_CREATED", DateTime.MinValue);
                }
				
				changeAttachment.SetLoadingStatus(false);
			}

			return changeAttachment;
		}
		#endregion

		#region GetSelectStatement 
		/// <summary>
		/// Gets a SQL Select statement from the supplied <paramref name="entityQuery"/>
		/// using the the supplied <paramref name="loadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">A <see cref="ChangeAttachmentLoadSpan"/> indicating which properties to load for the <see cref="ChangeAttachment"/>.</param>
		/// <param name="entityQuery">An instance of the <see cref="EntityQuery"/> class.</param>
		/// <exception cref="T:System.ArgumentException">
		/// The supplied <paramref name="loadSpan"/> is not marked as dirty.
		/// </exception>
		/// <returns>The SQL select statement.</returns>
		protected string GetSelectStatement(ChangeAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			System.Text.StringBuilder selectStatement = new System.Text.StringBuilder("SELECT ");

			// The column list is kept because paging repeats it in the outer SELECT.
			string columns = GetColumnsToSelect(loadSpan);
			selectStatement.Append(columns);

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The alias RowNum is what the outer paging filter refers to.
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				// ROW_NUMBER requires an ORDER BY inside OVER, so with no sort expression the rows
				// are numbered by the table's ID, giving "CHANGE_ATTACHMENTS.ID".
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
				  selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					// The sort expression is resolved through ResolvePropertyName, which throws
					// NotSupportedException for unknown property names.
					selectStatement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				selectStatement.Append(") as RowNum");
			}

			// The trailing space separates the table name from any join or where text that
			// follows.
			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(null));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// When paging, the sort expression goes into ROW_NUMBER() OVER instead of here. SQL
			// Server rejects an ORDER BY inside a derived table that has no TOP, so one here would
			// break the wrapped statement.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Paging wraps the statement in an outer SELECT so the WHERE can filter on RowNum,
				// because SQL Server does not allow a window function's alias in the WHERE of the
				// same query. StartRowIndex is zero-based and ROW_NUMBER starts at 1. With
				// StartRowIndex 20 and MaximumRows 10 the filter is "RowNum BETWEEN 21 AND 30".
				// The outer column list is the same qualified list as the inner one. The derived
				// table is aliased with the table name, so "CHANGE_ATTACHMENTS.ID" still resolves.
				// RowNum itself is not returned.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columns));
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", 
					DataDefinitionsBase.Table
					, (entityQuery.StartRowIndex + 1).ToString()
					, (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString()
				);
			}

			return selectStatement.ToString();
		}
		#endregion

		#region GetColumnsToSelect
		/// <summary>
		/// Gets a Columns to select with a SQL from the supplied <paramref name="loadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">A <see cref="ChangeAttachmentLoadSpan"/> indicating which properties to load for the <see cref="ChangeAttachment"/>.</param>
		/// <returns>The columns to select.</returns>
		protected string GetColumnsToSelect(ChangeAttachmentLoadSpan loadSpan)
		{
			System.Text.StringBuilder columnsToSelect = new System.Text.StringBuilder();

			// ID is always selected first and without brackets. The row loaders read "ID" to build
			// each new entity, even when no other property is requested.
			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // A property whose state is Dirty is never selected, so a reload does not overwrite a
            // value set in memory and not yet saved. LoadFromReader uses the same condition for
            // each property. The two must stay in step, or the reader is asked for a column the
            // SELECT did not include.
            if (loadSpan.FileName.Load && loadSpan.FileName.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileName);
            }
            if (loadSpan.FileType.Load && loadSpan.FileType.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileType);
            }
            if (loadSpan.FileSize.Load && loadSpan.FileSize.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileSize);
            }
            if (loadSpan.Number.Load && loadSpan.Number.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Number);
            }
            if (loadSpan.FileData.Load && loadSpan.FileData.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileData);
            }
            if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
            }

			return columnsToSelect.ToString();
		}
		#endregion

		#endregion

		#endregion

		#region Static Definitions and Methods

		/// <summary>
		/// This class defines the definitions used when querying the database within this Provider.
		/// </summary>
		internal class DataDefinitionsBase
		{
			///<summary>
			/// A constant for the "CHANGE_ATTACHMENTS" table.
			///</summary>
			public const string Table = "CHANGE_ATTACHMENTS";
			
			///<summary>
			/// The ColumnInfo for the "ID" column.
			///</summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			
			///<summary>
			/// A constant for the "ID" column.
			///</summary>
			public const string Identifier = "ID";
			

            ///<summary>
			/// The ColumnInfo for the "FILE_NAME" column.
			///</summary>
            public static readonly ColumnInfo FileNameColumn = new ColumnInfo("FILE_NAME", ParameterType.String, 255);

            ///<summary>
			/// A constant for the "FILE_NAME" column.
			///</summary>
            public const string FileName = "FILE_NAME";

            ///<summary>
			/// The ColumnInfo for the "FILE_TYPE" column.
			///</summary>
            public static readonly ColumnInfo FileTypeColumn = new ColumnInfo("FILE_TYPE", ParameterType.String, 255);

            ///<summary>
			/// A constant for the "FILE_TYPE" column.
			///</summary>
            public const string FileType = "FILE_TYPE";

            ///<summary>
			/// The ColumnInfo for the "FILE_SIZE" column.
			///</summary>
            public static readonly ColumnInfo FileSizeColumn = new ColumnInfo("FILE_SIZE", ParameterType.Int32, 4);

            ///<summary>
			/// A constant for the "FILE_SIZE" column.
			///</summary>
            public const string FileSize = "FILE_SIZE";

            ///<summary>
			/// The ColumnInfo for the "CHANGE_NUMBER" column.
			///</summary>
            public static readonly ColumnInfo NumberColumn = new ColumnInfo("CHANGE_NUMBER", ParameterType.AnsiStringFixedLength, 10);

            ///<summary>
			/// A constant for the "CHANGE_NUMBER" column.
			///</summary>
            public const string Number = "CHANGE_NUMBER";

            ///<summary>
			/// The ColumnInfo for the "FILE_DATA" column.
			///</summary>
            public static readonly ColumnInfo FileDataColumn = new ColumnInfo("FILE_DATA", ParameterType.Binary);

            ///<summary>
			/// A constant for the "FILE_DATA" column.
			///</summary>
            public const string FileData = "FILE_DATA";

            ///<summary>
			/// The ColumnInfo for the "DT_CREATED" column.
			///</summary>
            public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);

            ///<summary>
			/// A constant for the "DT_CREATED" column.
			///</summary>
            public const string CreatedDate = "DT_CREATED";


			/// <summary>
			/// Resolves the name and table to actual fieldname and table.
			/// </summary>
			/// <param name="valueContainingPropertyName">Name of the value containing property name.</param>
			/// <param name="tableAlias">The table alias; the table name is used when empty.</param>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// An empty or null alias falls back to the table name, so columns are qualified as
				// "CHANGE_ATTACHMENTS.<column>".
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
				
				string qualifier = tableAlias + ".";
				
				// A name matches when it equals the property name, or starts with it followed by a
				// space, which allows a direction suffix. For example, "FileSize DESC" becomes
				// "CHANGE_ATTACHMENTS.FILE_SIZE DESC", and "Number" becomes
				// "CHANGE_ATTACHMENTS.CHANGE_NUMBER". The checks run in the order shown, and the
				// first match wins.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
				    return valueContainingPropertyName.Replace("Identifier", qualifier + Identifier);
				}
				
                if (valueContainingPropertyName.Equals("FileName") || valueContainingPropertyName.StartsWith("FileName "))
				{
				    return valueContainingPropertyName.Replace("FileName", qualifier + FileName);
				}
				
                if (valueContainingPropertyName.Equals("FileType") || valueContainingPropertyName.StartsWith("FileType "))
				{
				    return valueContainingPropertyName.Replace("FileType", qualifier + FileType);
				}
				
                if (valueContainingPropertyName.Equals("FileSize") || valueContainingPropertyName.StartsWith("FileSize "))
				{
				    return valueContainingPropertyName.Replace("FileSize", qualifier + FileSize);
				}
				
                if (valueContainingPropertyName.Equals("Number") || valueContainingPropertyName.StartsWith("Number "))
				{
				    return valueContainingPropertyName.Replace("Number", qualifier + Number);
				}
				
                if (valueContainingPropertyName.Equals("FileData") || valueContainingPropertyName.StartsWith("FileData "))
				{
				    return valueContainingPropertyName.Replace("FileData", qualifier + FileData);
				}
				
                if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
				    return valueContainingPropertyName.Replace("CreatedDate", qualifier + CreatedDate);
				}
				
				// Any text that does not start with a listed property name ends here. This method
				// either returns a mapped column name or throws NotSupportedException.
				throw new System.NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}
		#endregion
	}
}

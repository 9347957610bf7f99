/*
 * Stores and retrieves file attachments (name, type, size, binary data and a GUID) keyed by an
 * integer ID, building each SQL statement as text from the entity's load span. Selects include
 * only columns the span marks to load, and writes include only dirty columns. Parameters live on
 * the shared DataAccessService, so each method adds them right before executing and clears them in
 * a finally block. Each entry point wraps a private overload that retries once on SQL Server error
 * 1205, after logging a warning. The nested definitions class maps property names to columns for
 * sorting and filtering.
 */
namespace Fenvolia.cSupport.Providers.Generated
{
	using System;
	using System.Data;
	using System.Text;
	using Fenvolia.Exceptions;
	using Fenvolia.Data.Access;
	using cSupport.Entities;
	using cSupport.Entities.Collections;
	using LoadSpans=cSupport.Entities.LoadSpans;
	using System.Data.SqlClient;
	using _DATA_DEFINITIONS=Fenvolia.cSupport.Providers.Generated.ProblemCustomNotificationAttachmentProviderBase.DataDefinitionsBase;

	/// <summary>
	/// This is an abstract class and should not be instantiated directly. Instead, instantiate <see cref="Fenvolia.cSupport.Providers.ProblemCustomNotificationAttachmentProvider"></see>.
	/// </summary>
	internal abstract class ProblemCustomNotificationAttachmentProviderBase : ProviderBase
	{
		#region Load
		/// <summary>
		/// Builds an entity that carries only the identifier and load span, then fills it through
		/// the single-entity Load, so a missing row raises EntryNotFoundException rather than
		/// returning null.
		/// </summary>
		internal virtual ProblemCustomNotificationAttachment Get(System.Int32 identifier,LoadSpans.ProblemCustomNotificationAttachmentLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			ProblemCustomNotificationAttachment problemCustomNotificationAttachment = new ProblemCustomNotificationAttachment(identifier,loadSpan);
			return Load(problemCustomNotificationAttachment);
		}
		#endregion

		#region Fill
		/// <summary>
		/// Fills the supplied <see cref="Entities.Generated.ProblemCustomNotificationAttachmentBase"/> with values from the datasource.
		/// </summary>
		/// <param name="problemCustomNotificationAttachment">The <see cref="Entities.Generated.ProblemCustomNotificationAttachmentBase"/> to fill.</param>
		internal virtual void Fill(Entities.Generated.ProblemCustomNotificationAttachmentBase problemCustomNotificationAttachment)
		{
			// The entity is filled in place: Load returns the same object cast to the derived
			// type, so the returned reference adds nothing here and is discarded.
			Load(problemCustomNotificationAttachment);
		}
		#endregion

		#region Insert
		/// <summary>
		/// Inserts a new <see cref="Entities.ProblemCustomNotificationAttachment"/> into the datasource.
		/// </summary>
		/// <param name="problemCustomNotificationAttachment">The <see cref="Entities.ProblemCustomNotificationAttachment"/> to insert.</param>
		internal virtual void Insert(ProblemCustomNotificationAttachment problemCustomNotificationAttachment)
		{
			// Allows one retry; the recursive call passes false, so a second deadlock on the
			// retried insert is rethrown to the caller.
			Insert(problemCustomNotificationAttachment, true);
		}

		private void Insert(ProblemCustomNotificationAttachment problemCustomNotificationAttachment, bool reTryOnSqlException)
		{
			ValidateEntity(problemCustomNotificationAttachment, "problemCustomNotificationAttachment", false);
			ValidateLoadSpan(problemCustomNotificationAttachment.LoadSpan, "problemCustomNotificationAttachment.LoadSpan");

			// Stays 0 until the output parameter is read after a successful execute.
			System.Int32 newID = 0;

			try
			{
				StringBuilder sqlText = new StringBuilder("INSERT INTO ");
				// When nothing in the load span is dirty, the statement becomes INSERT INTO table
				// DEFAULT VALUES and the database supplies every column.
				if (problemCustomNotificationAttachment.LoadSpan.IsDirty)
				{
					// The column list and the VALUES list are built side by side, so the Nth
					// column name lines up with the Nth parameter; each branch leaves a trailing
					// comma that is trimmed once all columns are added.
					sqlText.AppendFormat("{0} (", 
						_DATA_DEFINITIONS.Table);
					StringBuilder valuesClause = new StringBuilder(" VALUES (");
                    
                    if (problemCustomNotificationAttachment.LoadSpan.FileName.State == LoadSpans.LoadSpanState.Dirty)
					{
						// A null file name is sent as DBNull.Value, so the column is stored as SQL
						// NULL rather than causing a parameter error.
						if (problemCustomNotificationAttachment.FileName == null)
						{
							DataAccessService.AddParameter("@FileName", _DATA_DEFINITIONS.FileNameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@FileName", _DATA_DEFINITIONS.FileNameColumn, problemCustomNotificationAttachment.FileName);
						}
						sqlText.AppendFormat("[{0}],", _DATA_DEFINITIONS.FileName);
						valuesClause.Append("@FileName,");
					}
                    if (problemCustomNotificationAttachment.LoadSpan.FileType.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (problemCustomNotificationAttachment.FileType == null)
						{
							DataAccessService.AddParameter("@FileType", _DATA_DEFINITIONS.FileTypeColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@FileType", _DATA_DEFINITIONS.FileTypeColumn, problemCustomNotificationAttachment.FileType);
						}
						sqlText.AppendFormat("[{0}],", _DATA_DEFINITIONS.FileType);
						valuesClause.Append("@FileType,");
					}
                    // FileSize is a value type and is sent as it stands, so a size of zero is
                    // stored as 0, not as NULL.
                    if (problemCustomNotificationAttachment.LoadSpan.FileSize.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@FileSize", _DATA_DEFINITIONS.FileSizeColumn, problemCustomNotificationAttachment.FileSize);
						sqlText.AppendFormat("[{0}],", _DATA_DEFINITIONS.FileSize);
						valuesClause.Append("@FileSize,");
					}
                    if (problemCustomNotificationAttachment.LoadSpan.FileData.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (problemCustomNotificationAttachment.FileData == null)
						{
							DataAccessService.AddParameter("@FileData", _DATA_DEFINITIONS.FileDataColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@FileData", _DATA_DEFINITIONS.FileDataColumn, problemCustomNotificationAttachment.FileData);
						}
						sqlText.AppendFormat("[{0}],", _DATA_DEFINITIONS.FileData);
						valuesClause.Append("@FileData,");
					}
                    if (problemCustomNotificationAttachment.LoadSpan.Guid.State == LoadSpans.LoadSpanState.Dirty)
					{
						// Guid.Empty is treated as no value and stored as NULL; LoadFromReader
						// turns NULL back into Guid.Empty, so the value round-trips.
						if (problemCustomNotificationAttachment.Guid == System.Guid.Empty)
						{
							DataAccessService.AddParameter("@Guid", _DATA_DEFINITIONS.GuidColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Guid", _DATA_DEFINITIONS.GuidColumn, problemCustomNotificationAttachment.Guid);
						}
						sqlText.AppendFormat("[{0}],", _DATA_DEFINITIONS.Guid);
						valuesClause.Append("@Guid,");
					}
					// Removes the trailing comma from each list and closes both; with FileName and
					// FileSize dirty the text reads INSERT INTO
					// PROBLEM_CUSTOM_NOTIFICATIONS_ATTACHMENTS ([FILE_NAME],[FILE_SIZE]) VALUES
					// (@FileName,@FileSize).
					sqlText.Remove(sqlText.Length - 1, 1);
					valuesClause.Remove(valuesClause.Length - 1, 1);
					valuesClause.Append(")");
					sqlText.Append(")");
					sqlText.Append(valuesClause.ToString());
				}
				else
				{
					sqlText.AppendFormat("{0} DEFAULT VALUES", 
						_DATA_DEFINITIONS.Table);			
				}

				// A 4-byte Int32 output parameter that receives the new identity value; it is
				// added after the column parameters and before execution.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);

				// SCOPE_IDENTITY returns the identity generated in the same batch and scope, so
				// the insert and the identity read travel to the server as one command.
				sqlText.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(CommandType.Text, sqlText.ToString());

				DataAccessService.GetParameterValue("@identifier", out newID);
			}
			catch (SqlException ex)
			{
				// 1205 is the SQL Server deadlock-victim error number; any other SqlException, or
				// a 1205 during the retry itself, is rethrown unchanged.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					// Parameters are cleared first because the recursive call adds every parameter
					// again under the same names.
					DataAccessService.ClearParameters();
					Insert(problemCustomNotificationAttachment, false);
					// Returning here skips SetIdentifier below, since the nested call has already
					// set it; the finally block still runs.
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

			// Reached only after a successful execute, so a failed insert leaves the entity's
			// identifier unchanged.
			problemCustomNotificationAttachment.SetIdentifier(newID);
		}
		#endregion

		#region Update
		/// <summary>
		/// Updates an existing <see cref="Entities.ProblemCustomNotificationAttachment"/> in the datasource.
		/// </summary>
		/// <param name="problemCustomNotificationAttachment">The <see cref="Entities.ProblemCustomNotificationAttachment"/> to update.</param>
		internal virtual void Update(ProblemCustomNotificationAttachment problemCustomNotificationAttachment)
		{
			// Same one-retry scheme as Insert.
			Update(problemCustomNotificationAttachment, true);
		}

		private void Update(ProblemCustomNotificationAttachment problemCustomNotificationAttachment, bool reTryOnSqlException)
		{
			ValidateEntity(problemCustomNotificationAttachment, "problemCustomNotificationAttachment");
			ValidateLoadSpan(problemCustomNotificationAttachment.LoadSpan, "problemCustomNotificationAttachment.LoadSpan");

			// When no base column is dirty the method returns without sending any SQL, so updating
			// an unchanged entity costs nothing.
			if (!problemCustomNotificationAttachment.LoadSpan.IsBaseDirty)
			{
				return;
			}

			// Only dirty columns are written as [COLUMN] = @Param pairs, so untouched columns keep
			// their stored values.
			StringBuilder sqlText = new StringBuilder(string.Format("UPDATE {0} SET ", _DATA_DEFINITIONS.Table));
			try
			{
				if (problemCustomNotificationAttachment.LoadSpan.FileName.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileName", _DATA_DEFINITIONS.FileNameColumn, problemCustomNotificationAttachment.FileName);
					sqlText.AppendFormat("[{0}]{1}", _DATA_DEFINITIONS.FileName, " = @FileName,");
				}
                if (problemCustomNotificationAttachment.LoadSpan.FileType.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileType", _DATA_DEFINITIONS.FileTypeColumn, problemCustomNotificationAttachment.FileType);
					sqlText.AppendFormat("[{0}]{1}", _DATA_DEFINITIONS.FileType, " = @FileType,");
				}
                if (problemCustomNotificationAttachment.LoadSpan.FileSize.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileSize", _DATA_DEFINITIONS.FileSizeColumn, problemCustomNotificationAttachment.FileSize);
					sqlText.AppendFormat("[{0}]{1}", _DATA_DEFINITIONS.FileSize, " = @FileSize,");
				}
                if (problemCustomNotificationAttachment.LoadSpan.FileData.State == LoadSpans.LoadSpanState.Dirty)
				{
					if (problemCustomNotificationAttachment.FileData == null)
					{
						DataAccessService.AddParameter("@FileData", _DATA_DEFINITIONS.FileDataColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@FileData", _DATA_DEFINITIONS.FileDataColumn, problemCustomNotificationAttachment.FileData);
					}
					sqlText.AppendFormat("[{0}]{1}", _DATA_DEFINITIONS.FileData, " = @FileData,");
				}
                if (problemCustomNotificationAttachment.LoadSpan.Guid.State == LoadSpans.LoadSpanState.Dirty)
				{
					if (problemCustomNotificationAttachment.Guid == System.Guid.Empty)
					{
						DataAccessService.AddParameter("@Guid", _DATA_DEFINITIONS.GuidColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Guid", _DATA_DEFINITIONS.GuidColumn, problemCustomNotificationAttachment.Guid);
					}
					sqlText.AppendFormat("[{0}]{1}", _DATA_DEFINITIONS.Guid, " = @Guid,");
				}
				// Trims the last comma; with only FileSize dirty the text becomes UPDATE
				// PROBLEM_CUSTOM_NOTIFICATIONS_ATTACHMENTS SET [FILE_SIZE] = @FileSize WHERE ID =
				// @identifier.
				sqlText.Remove(sqlText.Length - 1, 1);

				sqlText.AppendFormat(" WHERE {0} = @identifier", 
					_DATA_DEFINITIONS.Identifier);

				// The identifier parameter is added after the SET parameters and limits the
				// statement to the entity's own row.
				DataAccessService.AddParameter("@identifier", _DATA_DEFINITIONS.IdentifierColumn, problemCustomNotificationAttachment.Identifier);
				DataAccessService.Execute(CommandType.Text, sqlText.ToString());
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					// No return follows, unlike Insert; control falls through to the finally
					// block, which clears parameters the nested call has already cleared.
					Update(problemCustomNotificationAttachment, false);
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

		#region Load Methods
		/// <summary>
		/// Loads an instance of <see cref="Entities.ProblemCustomNotificationAttachment"/> from the datasource.
		/// </summary>
		/// <param name="problemCustomNotificationAttachment">An instance of <see cref="Entities.ProblemCustomNotificationAttachment"/> to load.</param>
		protected ProblemCustomNotificationAttachment Load(Entities.Generated.ProblemCustomNotificationAttachmentBase problemCustomNotificationAttachment)
		{
			// Limits the select to the entity's own row by qualified ID, for example
			// PROBLEM_CUSTOM_NOTIFICATIONS_ATTACHMENTS.ID = @identifier.
			ValidateEntity(problemCustomNotificationAttachment, "problemCustomNotificationAttachment");

			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier",
				_DATA_DEFINITIONS.Table,
				_DATA_DEFINITIONS.Identifier);
			try
			{
				// The parameter must be on DataAccessService before the nested Load runs, because
				// GetReader executes with whatever parameters the service holds at that moment.
				DataAccessService.AddParameter("@identifier", _DATA_DEFINITIONS.IdentifierColumn, problemCustomNotificationAttachment.Identifier);

				return Load(problemCustomNotificationAttachment, entityQuery);
			}
			finally
			{
				// Clearing after the read keeps @identifier from carrying over into the next
				// statement run on the same service.
				DataAccessService.ClearParameters();
			}
		}
        
		protected ProblemCustomNotificationAttachment Load(Entities.Generated.ProblemCustomNotificationAttachmentBase problemCustomNotificationAttachment, EntityQuery entityQuery)
		{
			return Load(problemCustomNotificationAttachment, entityQuery, true);
		}

		private ProblemCustomNotificationAttachment Load(Entities.Generated.ProblemCustomNotificationAttachmentBase problemCustomNotificationAttachment, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(problemCustomNotificationAttachment, "problemCustomNotificationAttachment");

			IDataReader dataReader = null;

			try
			{
				// GetReader is called without a timeout, so this path uses its 30-second default
				// rather than entityQuery.SqlTimeout.
				dataReader = GetReader(problemCustomNotificationAttachment.LoadSpan, entityQuery);

				// Only the first row is read; any further matching rows are ignored.
				if (dataReader != null && dataReader.Read())
				{
					return LoadFromReader((ProblemCustomNotificationAttachment)problemCustomNotificationAttachment, dataReader);
				}
				else
				{
					// On this path an absent row is an error, and the identifier is added to the
					// exception's additional information for diagnosis.
					EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					
					entryNotFoundException.AdditionalInformation.Add("Identifier", problemCustomNotificationAttachment.Identifier.ToString());

					throw entryNotFoundException;
				}
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					// The failed reader is closed before the retry opens a new one on the shared
					// service.
					if (dataReader != null)
					{
						dataReader.Close();
					}
					return Load(problemCustomNotificationAttachment, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (dataReader != null)
				{
					dataReader.Close();
				}
			}
		}
		/// <summary>
		/// Unlike the entity overload, this one creates a fresh entity from the row and returns
		/// null when nothing matches.
		/// </summary>
		protected ProblemCustomNotificationAttachment Load(LoadSpans.ProblemCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		private ProblemCustomNotificationAttachment Load(LoadSpans.ProblemCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader dataReader = null;

			try
			{
				dataReader = GetReader(loadSpan, entityQuery);

				if (dataReader != null && dataReader.Read())
				{
					// The ID column is read first, with 0 as the fallback for NULL, to construct
					// the entity; LoadFromReader then copies the remaining selected columns.
					return LoadFromReader(new ProblemCustomNotificationAttachment(DataAccessHelper.GetValueFromReader(dataReader,_DATA_DEFINITIONS.Identifier,0),loadSpan), dataReader);
				}
				else
				{
					return null;
				}
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					if (dataReader != null)
					{
						dataReader.Close();
					}
					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (dataReader != null)
				{
					dataReader.Close();
				}
			}
		}

		/// <summary>
		/// Uses the query's SqlTimeout when a query is given and 30 seconds when the query is null.
		/// </summary>
		protected virtual ProblemCustomNotificationAttachmentCollection LoadCollection(LoadSpans.ProblemCustomNotificationAttachmentLoadSpan loadSpan,	EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		protected virtual ProblemCustomNotificationAttachmentCollection LoadCollection(LoadSpans.ProblemCustomNotificationAttachmentLoadSpan loadSpan,	EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		private ProblemCustomNotificationAttachmentCollection LoadCollection(LoadSpans.ProblemCustomNotificationAttachmentLoadSpan loadSpan,	EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader dataReader = null;

			ProblemCustomNotificationAttachmentCollection problemCustomNotificationAttachments = new ProblemCustomNotificationAttachmentCollection();

			try
			{
				dataReader = GetReader(loadSpan, entityQuery, commandTimeout);

				// When the reader has no rows the loop is skipped and an empty collection is
				// returned rather than null.
				if (dataReader != null && dataReader.Read())
				{
					// IsLoading is set only while rows are being added and cleared after the last
					// one.
					problemCustomNotificationAttachments.IsLoading = true;
					
					ProblemCustomNotificationAttachment problemCustomNotificationAttachment = null;

					// A do/while loop is used because the Read call above has already moved to the
					// first row; every row gets its own entity built with the same loadSpan
					// argument.
					do
					{
						problemCustomNotificationAttachment = new ProblemCustomNotificationAttachment(DataAccessHelper.GetValueFromReader(dataReader,_DATA_DEFINITIONS.Identifier,0),loadSpan);
						
						problemCustomNotificationAttachments.Add(LoadFromReader(problemCustomNotificationAttachment, dataReader));
					} while (dataReader.Read());

					problemCustomNotificationAttachments.IsLoading = false;
				}

				return problemCustomNotificationAttachments;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					if (dataReader != null)
					{
						dataReader.Close();
					}
					// The retry reruns the whole query with the same timeout and builds a new
					// collection, so rows read before the deadlock are not duplicated.
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (dataReader != null)
				{
					dataReader.Close();
				}
			}
		}

		#region GetCollectionCount
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return GetCollectionCount(entityQuery, 30);
			}
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Counts identifiers over the same join and where clause that GetSelectStatement would
		/// produce, ignoring sort order and paging, so it gives the total across all pages.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sqlText = new StringBuilder();
			sqlText.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}",
					_DATA_DEFINITIONS.Table,
					_DATA_DEFINITIONS.Identifier);
			
			if (entityQuery != null)
			{
				sqlText.Append(entityQuery.GetJoinStatement(null));
				sqlText.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(_DATA_DEFINITIONS.ResolvePropertyName)));
			}
			try
			{
				// The scalar is unboxed straight to int, which matches the int type COUNT returns
				// in SQL Server.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sqlText.ToString(), commandTimeout);
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					// No reader or parameters are held here, so the retry needs no cleanup first.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion

		#endregion

		#region GetReader
		protected IDataReader GetReader(LoadSpans.ProblemCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Default of 30 seconds, used by both single-entity Load overloads.
			return GetReader(loadSpan, entityQuery, 30);
		}
		
		protected IDataReader GetReader(LoadSpans.ProblemCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader dataReader = null;

			string sqlText = GetSelectStatement(loadSpan, entityQuery);

			// The reader is returned open; callers own it and close it in their finally blocks.
			DataAccessService.Execute(CommandType.Text, sqlText, out dataReader, commandTimeout);

			return dataReader;
		}
		#endregion

		#region LoadFromReader
		/// <summary>
		/// Copies the selected columns from the reader's current row into the entity; when the
		/// span's LoadProperties is false nothing is copied and the entity keeps only its
		/// identifier.
		/// </summary>
		protected ProblemCustomNotificationAttachment LoadFromReader(ProblemCustomNotificationAttachment problemCustomNotificationAttachment, IDataReader reader)
		{
			ValidateEntity(problemCustomNotificationAttachment, "problemCustomNotificationAttachment");

			if (problemCustomNotificationAttachment.LoadSpan.LoadProperties)
			{
				problemCustomNotificationAttachment.SetLoadingStatus(true);
				// Dirty properties are skipped, so unsaved in-memory edits survive a reload; each
				// condition must match the one in GetColumnsToSelect, or this code would read a
				// column the select never returned.
				if (problemCustomNotificationAttachment.LoadSpan.FileName.Load && problemCustomNotificationAttachment.LoadSpan.FileName.State != LoadSpans.LoadSpanState.Dirty)
				{
					// A NULL file name comes back as string.Empty, so a name stored as NULL by
					// Insert reads back as an empty string.
					problemCustomNotificationAttachment.FileName = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, _DATA_DEFINITIONS.FileName, string.Empty);
				}
				
                if (problemCustomNotificationAttachment.LoadSpan.FileType.Load && problemCustomNotificationAttachment.LoadSpan.FileType.State != LoadSpans.LoadSpanState.Dirty)
				{
					problemCustomNotificationAttachment.FileType = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, _DATA_DEFINITIONS.FileType, string.Empty);
				}
				
                if (problemCustomNotificationAttachment.LoadSpan.FileSize.Load && problemCustomNotificationAttachment.LoadSpan.FileSize.State != LoadSpans.LoadSpanState.Dirty)
				{
					// A NULL size is read as 0.
					problemCustomNotificationAttachment.FileSize = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, _DATA_DEFINITIONS.FileSize, 0);
				}
				
                if (problemCustomNotificationAttachment.LoadSpan.FileData.Load && problemCustomNotificationAttachment.LoadSpan.FileData.State != LoadSpans.LoadSpanState.Dirty)
				{
					// Defaults to null for a NULL column; the cast to byte[] matches the Image
					// parameter type declared for this column.
					problemCustomNotificationAttachment.FileData = (byte[])Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, _DATA_DEFINITIONS.FileData, null);
				}
				
                if (problemCustomNotificationAttachment.LoadSpan.Guid.Load && problemCustomNotificationAttachment.LoadSpan.Guid.State != LoadSpans.LoadSpanState.Dirty)
				{
					problemCustomNotificationAttachment.Guid = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, _DATA_DEFINITIONS.Guid, System.Guid.Empty);
				}
				
				problemCustomNotificationAttachment.SetLoadingStatus(false);
			}
			return problemCustomNotificationAttachment;
		}
		#endregion

		#region GetSelectStatement
		/// <summary>
		/// Assembles SELECT columns FROM table, then the join and resolved where clause from the
		/// query, then either an ORDER BY or a paging wrapper.
		/// </summary>
		protected string GetSelectStatement(LoadSpans.ProblemCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder sqlText = new StringBuilder("SELECT ");

			string columnsToSelect = GetColumnsToSelect(loadSpan);

			sqlText.Append(columnsToSelect);
			
			// With paging, a ROW_NUMBER column is added, ordered by the resolved sort expression
			// or by the table's ID when no sort is given.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				sqlText.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sqlText.Append(string.Format("{0}.{1}",
						_DATA_DEFINITIONS.Table,
						_DATA_DEFINITIONS.Identifier));
				}
				else
				{
					sqlText.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(_DATA_DEFINITIONS.ResolvePropertyName)));
				}
				sqlText.Append(") as RowNum");
			}

			sqlText.AppendFormat(" FROM {0} ", _DATA_DEFINITIONS.Table);

			if (entityQuery != null)
			{
				sqlText.Append(entityQuery.GetJoinStatement(null));
				sqlText.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(_DATA_DEFINITIONS.ResolvePropertyName)));
			}

			// ORDER BY is appended only without paging; with paging the order comes from
			// ROW_NUMBER and the outer ORDER BY RowNum, since SQL Server rejects ORDER BY inside a
			// derived table without TOP.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				sqlText.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(_DATA_DEFINITIONS.ResolvePropertyName)));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				//Turn the query into a paged query
				sqlText.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// The inner query is aliased with the table name, so the Table.Column references
				// reused from columnsToSelect still resolve in the outer select; StartRowIndex 20
				// and MaximumRows 10 give RowNum BETWEEN 21 AND 30.
				sqlText.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", _DATA_DEFINITIONS.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sqlText.ToString();
		}

		protected string GetColumnsToSelect(LoadSpans.ProblemCustomNotificationAttachmentLoadSpan loadSpan)
		{
			StringBuilder sqlText = new StringBuilder();
			// The ID column is always selected because both Load by span and LoadCollection
			// construct entities from it.
			sqlText.AppendFormat("{0}.{1}", _DATA_DEFINITIONS.Table, _DATA_DEFINITIONS.Identifier);

            // Each other column is added only when it is set to load and not dirty, qualified with
            // the table name and bracketed, in the same order LoadFromReader reads them.
            if (loadSpan.FileName.Load && loadSpan.FileName.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlText.AppendFormat(", {0}.[{1}]", _DATA_DEFINITIONS.Table, _DATA_DEFINITIONS.FileName);
			}
            if (loadSpan.FileType.Load && loadSpan.FileType.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlText.AppendFormat(", {0}.[{1}]", _DATA_DEFINITIONS.Table, _DATA_DEFINITIONS.FileType);
			}
            if (loadSpan.FileSize.Load && loadSpan.FileSize.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlText.AppendFormat(", {0}.[{1}]", _DATA_DEFINITIONS.Table, _DATA_DEFINITIONS.FileSize);
			}
            if (loadSpan.FileData.Load && loadSpan.FileData.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlText.AppendFormat(", {0}.[{1}]", _DATA_DEFINITIONS.Table, _DATA_DEFINITIONS.FileData);
			}
            if (loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlText.AppendFormat(", {0}.[{1}]", _DATA_DEFINITIONS.Table, _DATA_DEFINITIONS.Guid);
			}
			return sqlText.ToString();
		}
		#endregion

        #region Protected members
        protected ProblemCustomNotificationAttachmentProviderBase()
        {
        }
        #endregion

        #region _DATA_DEFINITIONS Object

		/// <summary>
		/// Holds the table and column names used in SQL text and the ColumnInfo descriptors used
		/// for parameters; both sets must name the same columns.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public const string Table = "PROBLEM_CUSTOM_NOTIFICATIONS_ATTACHMENTS";
			public const string Identifier = "ID";
			public const string FileName = "FILE_NAME";
			public const string FileType = "FILE_TYPE";
			public const string FileSize = "FILE_SIZE";
			public const string FileData = "FILE_DATA";
			public const string Guid = "GUID";

			/// <summary>
			/// Sizes are 255 characters for the two NVarChar columns and 4 and 16 bytes for the
			/// Int32 and Guid columns; ID and FILE_DATA are declared without a size.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			
			public static readonly ColumnInfo FileNameColumn = new ColumnInfo("FILE_NAME", ParameterType.NVarChar, 255);
			
			public static readonly ColumnInfo FileTypeColumn = new ColumnInfo("FILE_TYPE", ParameterType.NVarChar, 255);
			
			public static readonly ColumnInfo FileSizeColumn = new ColumnInfo("FILE_SIZE", ParameterType.Int32, 4);
			
			public static readonly ColumnInfo FileDataColumn = new ColumnInfo("FILE_DATA", ParameterType.Image);
			
			public static readonly ColumnInfo GuidColumn = new ColumnInfo("GUID", ParameterType.Guid, 16);

			/// <summary>
			/// Turns text that begins with a property name, alone or followed by a space, into the
			/// qualified column; "FileName DESC" with no alias becomes
			/// "PROBLEM_CUSTOM_NOTIFICATIONS_ATTACHMENTS.FILE_NAME DESC".
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// An empty or null alias falls back to the table name, which is also the alias
				// given to the derived table in paged queries.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = DataDefinitionsBase.Table;
				}

				string columnNamePrefix = tableAlias + ".";

				// Requiring either an exact match or the name plus a space keeps one property name
				// from matching a longer one that starts with it; Replace then swaps every
				// occurrence of the name in the string, not only the leading one.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", columnNamePrefix + DataDefinitionsBase.Identifier);
				}
				else if (valueContainingPropertyName.Equals("FileName") || valueContainingPropertyName.StartsWith("FileName "))
				{
					return valueContainingPropertyName.Replace("FileName", columnNamePrefix + DataDefinitionsBase.FileName);
				}
				else if (valueContainingPropertyName.Equals("FileType") || valueContainingPropertyName.StartsWith("FileType "))
				{
					return valueContainingPropertyName.Replace("FileType", columnNamePrefix + DataDefinitionsBase.FileType);
				}
				else if (valueContainingPropertyName.Equals("FileSize") || valueContainingPropertyName.StartsWith("FileSize "))
				{
					return valueContainingPropertyName.Replace("FileSize", columnNamePrefix + DataDefinitionsBase.FileSize);
				}
				else if (valueContainingPropertyName.Equals("FileData") || valueContainingPropertyName.StartsWith("FileData "))
				{
					return valueContainingPropertyName.Replace("FileData", columnNamePrefix + DataDefinitionsBase.FileData);
				}
				else if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
				{
					return valueContainingPropertyName.Replace("Guid", columnNamePrefix + DataDefinitionsBase.Guid);
				}
				else
				{
					// Any other text, including an empty string, raises NotSupportedException with
					// the offending value in the message.
					throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
				}
			}
		}
		#endregion
	}
}

/*
 * Maps ChangeCustomNotificationAttachment entities to the CHANGE_CUSTOM_NOTIFICATIONS_ATTACHMENTS
 * table by building SQL text and running it on the inherited DataAccessService. Each entity's
 * LoadSpan drives that SQL: per-property Load flags choose the selected columns, and Dirty states
 * choose which columns an INSERT or UPDATE writes. Parameters are added to DataAccessService
 * before Execute and cleared afterwards, so each statement's parameters are added and consumed
 * within one call. Every read and write catches SqlException, runs once more when the error number
 * is 1205 (the SQL Server deadlock-victim code) and rethrows otherwise. The nested
 * DataDefinitionsBase supplies column metadata and turns property names in sort and filter
 * expressions into column names.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Providers.Generated {
	/// <summary>
	/// Abstract base class for ChangeCustomNotificationAttachmentProvider.
	/// </summary>
	internal abstract class ChangeCustomNotificationAttachmentProviderBase : ProviderBase {
		#region Get method

		/// <summary>
		/// Builds a fresh entity that carries only the identifier and load span, then lets
		/// Load(entity) fill it from the row with that ID. When no row matches, Load throws
		/// EntryNotFoundException rather than returning null.
		/// </summary>
		internal virtual ChangeCustomNotificationAttachment Get(int identifier, ChangeCustomNotificationAttachmentLoadSpan loadSpan) {
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			var changeCustomNotificationAttachment = new ChangeCustomNotificationAttachment(identifier, loadSpan);
			return Load(changeCustomNotificationAttachment);
		}

		#endregion

		#region Fill method

		/// <summary>
		/// Refreshes an existing entity in place from its row and discards the returned reference.
		/// The entity must really be a ChangeCustomNotificationAttachment, because Load casts it,
		/// and properties marked Dirty keep their pending values.
		/// </summary>
		internal virtual void Fill(ChangeCustomNotificationAttachmentBase changeCustomNotificationAttachment) {
			Load(changeCustomNotificationAttachment);
		}

		#endregion

		#region Insert methods

		internal virtual void Insert(ChangeCustomNotificationAttachment changeCustomNotificationAttachment) {
			// Public entry point; it starts with the deadlock retry enabled.
			Insert(changeCustomNotificationAttachment, true);
		}

		/// <summary>
		/// Builds an INSERT from the dirty properties and runs it with an output parameter that
		/// receives SCOPE_IDENTITY(), then stores the new key on the entity. reTryOnSqlException is
		/// true on the first call and false on the retry, so at most two attempts are made.
		/// </summary>
		private void Insert(ChangeCustomNotificationAttachment changeCustomNotificationAttachment, bool reTryOnSqlException) {
			// The third argument is false only here; the entity has no stored identifier until
			// SetIdentifier runs at the end of this method.
			ValidateEntity(changeCustomNotificationAttachment, "changeCustomNotificationAttachment", false);
			ValidateLoadSpan(changeCustomNotificationAttachment.LoadSpan, "changeCustomNotificationAttachment.LoadSpan");

			// Stays 0 unless the output parameter is read back after a successful Execute.
			int identifier = 0;

			try {
				StringBuilder sqlCommandTextColumns = new StringBuilder("INSERT INTO CHANGE_CUSTOM_NOTIFICATIONS_ATTACHMENTS");

				// A clean load span produces "INSERT INTO CHANGE_CUSTOM_NOTIFICATIONS_ATTACHMENTS
				// DEFAULT VALUES", so the database fills every column.
				if(changeCustomNotificationAttachment.LoadSpan.IsDirty) {
					sqlCommandTextColumns.Append(" (");

					// The column list and the value list are built side by side in the same order,
					// so the nth column name lines up with the nth parameter name.
					var sqlCommandTextValues = new StringBuilder(" VALUES (");

					// Only Dirty properties are written; a null string is sent as DBNull so the
					// column stores NULL.
					if(changeCustomNotificationAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty) {
						if(changeCustomNotificationAttachment.FileName == null) {
							DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, DBNull.Value);
						}
						else {
							DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, changeCustomNotificationAttachment.FileName);
						}

						sqlCommandTextColumns.AppendFormat("[{0}],", "FILE_NAME");
						sqlCommandTextValues.Append("@FileName,");
					}

					if(changeCustomNotificationAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty) {
						if(changeCustomNotificationAttachment.FileType == null) {
							DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, DBNull.Value);
						}
						else {
							DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, changeCustomNotificationAttachment.FileType);
						}

						sqlCommandTextColumns.AppendFormat("[{0}],", "FILE_TYPE");
						sqlCommandTextValues.Append("@FileType,");
					}

					// FileSize is a value type with no null case, so its current value is always
					// sent.
					if(changeCustomNotificationAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty) {
						DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, changeCustomNotificationAttachment.FileSize);

						sqlCommandTextColumns.AppendFormat("[{0}],", "FILE_SIZE");
						sqlCommandTextValues.Append("@FileSize,");
					}

					if(changeCustomNotificationAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty) {
						if(changeCustomNotificationAttachment.FileData == null) {
							DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, DBNull.Value);
						}
						else {
							DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, changeCustomNotificationAttachment.FileData);
						}

						sqlCommandTextColumns.AppendFormat("[{0}],", "FILE_DATA");
						sqlCommandTextValues.Append("@FileData,");
					}

					if(changeCustomNotificationAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty) {
						// Guid.Empty counts as no value and is stored as NULL; on load, a NULL
						// GUID comes back as Guid.Empty.
						if(changeCustomNotificationAttachment.Guid == Guid.Empty) {
							DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
						}
						else {
							DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, changeCustomNotificationAttachment.Guid);
						}

						sqlCommandTextColumns.AppendFormat("[{0}],", "GUID");
						sqlCommandTextValues.Append("@Guid,");
					}

					// Drops the trailing comma left by the last column and the last value.
					// Example: with FileName and FileSize dirty, the text becomes "...
					// ([FILE_NAME],[FILE_SIZE]) VALUES (@FileName,@FileSize)".
					sqlCommandTextColumns.Remove(sqlCommandTextColumns.Length - 1, 1);
					sqlCommandTextValues.Remove(sqlCommandTextValues.Length - 1, 1);
					sqlCommandTextValues.Append(")");

					sqlCommandTextColumns.Append(")");
					sqlCommandTextColumns.Append(sqlCommandTextValues.ToString());
				}
				else {
					sqlCommandTextColumns.Append(" DEFAULT VALUES");
				}

				// Integer output parameter of size 4. The SET statement appended next runs in the
				// same batch as the INSERT, so SCOPE_IDENTITY() returns the identity generated by
				// that insert.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Integer, 4);
				sqlCommandTextColumns.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, sqlCommandTextColumns.ToString());

				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch(SqlException ex) {
				// Only error number 1205 triggers the single retry; any other SqlException, or a
				// second 1205 during the retry, is rethrown.
				if(reTryOnSqlException && ex.Number == 1205) {
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					// Parameters are cleared before retrying because the recursive call adds every
					// parameter again under the same names.
					DataAccessService.ClearParameters();
					Insert(changeCustomNotificationAttachment, false); // Re-try once
					// The retried call has already set the identifier, so this return skips the
					// SetIdentifier below, which would otherwise apply the 0 still held here.
					return;
				}
				else {
					throw;
				}
			}
			finally {
				// Runs on every exit path, including after a retry, so no parameter from this
				// statement carries over to the next command on DataAccessService.
				DataAccessService.ClearParameters();
			}

			// Assigns the database-generated key; later Update and Load calls address the row by
			// this value.
			changeCustomNotificationAttachment.SetIdentifier(identifier);
		}

		#endregion

		#region Update methods

		internal virtual void Update(ChangeCustomNotificationAttachment changeCustomNotificationAttachment) {
			Update(changeCustomNotificationAttachment, true);
		}

		/// <summary>
		/// Writes only Dirty properties as SET assignments and targets the row by its identifier;
		/// reTryOnSqlException limits the deadlock retry to one extra attempt.
		/// </summary>
		private void Update(ChangeCustomNotificationAttachment changeCustomNotificationAttachment, bool reTryOnSqlException) {
			ValidateEntity(changeCustomNotificationAttachment, "changeCustomNotificationAttachment");
			ValidateLoadSpan(changeCustomNotificationAttachment.LoadSpan, "changeCustomNotificationAttachment.LoadSpan");

			// When nothing base-level is dirty, no SQL runs and no parameter is added.
			if(!changeCustomNotificationAttachment.LoadSpan.IsBaseDirty)
				return;

			var sqlCommandText = new StringBuilder("UPDATE CHANGE_CUSTOM_NOTIFICATIONS_ATTACHMENTS SET ");

			try {
				// Each Dirty property adds one "[COLUMN] = @Param," assignment; columns whose
				// properties are not Dirty keep their stored values.
				if(changeCustomNotificationAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty) {
					DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, changeCustomNotificationAttachment.FileName);
					sqlCommandText.AppendFormat("[{0}]{1}", "FILE_NAME", " = @FileName,");
				}

				if(changeCustomNotificationAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty) {
					DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, changeCustomNotificationAttachment.FileType);
					sqlCommandText.AppendFormat("[{0}]{1}", "FILE_TYPE", " = @FileType,");
				}

				if(changeCustomNotificationAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty) {
					DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, changeCustomNotificationAttachment.FileSize);
					sqlCommandText.AppendFormat("[{0}]{1}", "FILE_SIZE", " = @FileSize,");
				}

				if(changeCustomNotificationAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty) {
					if(changeCustomNotificationAttachment.FileData == null) {
						DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, DBNull.Value);
					}
					else {
						DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, changeCustomNotificationAttachment.FileData);
					}

					sqlCommandText.AppendFormat("[{0}]{1}", "FILE_DATA", " = @FileData,");
				}

				if(changeCustomNotificationAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty) {
					if(changeCustomNotificationAttachment.Guid == Guid.Empty) {
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
					}
					else {
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, changeCustomNotificationAttachment.Guid);
					}

					sqlCommandText.AppendFormat("[{0}]{1}", "GUID", " = @Guid,");
				}

				// Removes the trailing comma after the last assignment, e.g. "SET [FILE_SIZE] =
				// @FileSize," becomes "SET [FILE_SIZE] = @FileSize" before the WHERE clause is
				// appended.
				sqlCommandText.Remove(sqlCommandText.Length - 1, 1);
				sqlCommandText.Append(" WHERE ID = @identifier");

				// The identifier parameter is added after the SET parameters; parameters are
				// matched by name, so their order does not matter.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeCustomNotificationAttachment.Identifier);

				DataAccessService.Execute(CommandType.Text, sqlCommandText.ToString());
			}
			catch(SqlException ex) {
				if(reTryOnSqlException && ex.Number == 1205) {
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					// No return follows the retry, but the only remaining work is the finally
					// block, which clears parameters again.
					Update(changeCustomNotificationAttachment, false); // Re-try once
				}
				else {
					throw;
				}
			}
			finally {
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region Load methods

		protected ChangeCustomNotificationAttachment Load(ChangeCustomNotificationAttachmentBase changeCustomNotificationAttachment) {
			ValidateEntity(changeCustomNotificationAttachment, "changeCustomNotificationAttachment");

			var entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", "CHANGE_CUSTOM_NOTIFICATIONS_ATTACHMENTS", "ID");

			try {
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeCustomNotificationAttachment.Identifier);

				return Load(changeCustomNotificationAttachment, entityQuery);
			}
			finally {
				DataAccessService.ClearParameters();
			}
		}

		protected ChangeCustomNotificationAttachment Load(ChangeCustomNotificationAttachmentBase changeCustomNotificationAttachment, EntityQuery entityQuery) {
			return Load(changeCustomNotificationAttachment, entityQuery, true);
		}

		/// <summary>
		/// Reads only the first row and writes it into the entity passed in, which is then
		/// returned. If the reader yields no row, EntryNotFoundException is thrown with the
		/// identifier in AdditionalInformation.
		/// </summary>
		private ChangeCustomNotificationAttachment Load(ChangeCustomNotificationAttachmentBase changeCustomNotificationAttachment, EntityQuery entityQuery, bool reTryOnSqlException) {
			ValidateEntity(changeCustomNotificationAttachment, "changeCustomNotificationAttachment");

			IDataReader reader = null;

			try {
				reader = GetReader(changeCustomNotificationAttachment.LoadSpan, entityQuery);
				if(reader != null && reader.Read()) {
					// The cast throws InvalidCastException if the argument is some other subclass
					// of ChangeCustomNotificationAttachmentBase.
					return LoadFromReader((ChangeCustomNotificationAttachment)changeCustomNotificationAttachment, reader);
				}

				// No record has been found
				var ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				ex.AdditionalInformation.Add("Identifier", changeCustomNotificationAttachment.Identifier.ToString());
				throw ex;
			}
			catch(SqlException ex) {
				if(reTryOnSqlException && ex.Number == 1205) {
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					// The reader from the failed attempt is closed before the retry opens a new
					// one. Parameters are not cleared here, so the @identifier added by the caller
					// is still present for the second attempt.
					if(reader != null && !reader.IsClosed)
						reader.Close();
					return Load(changeCustomNotificationAttachment, entityQuery, false); // Re-try once
				}
				else {
					throw;
				}
			}
			finally {
				if(reader != null && !reader.IsClosed)
					reader.Close();
			}
		}

		protected ChangeCustomNotificationAttachment Load(ChangeCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery) {
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Returns the first matching row as a new entity built from its ID column, or null when
		/// there is no row, so callers must check for null. Any further rows are ignored.
		/// </summary>
		private ChangeCustomNotificationAttachment Load(ChangeCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException) {
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try {
				reader = GetReader(loadSpan, entityQuery);
				if(reader != null && reader.Read()) {
					// GetColumnsToSelect always selects ID, so this value comes from the row; 0 is
					// only the fallback passed to the reader helper.
					var changeCustomNotificationAttachment = new ChangeCustomNotificationAttachment(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
					return LoadFromReader(changeCustomNotificationAttachment, reader);
				}

				return null;
			}
			catch(SqlException ex) {
				if(reTryOnSqlException && ex.Number == 1205) {
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					if(reader != null && !reader.IsClosed)
						reader.Close();
					return Load(loadSpan, entityQuery, false); // Re-try once
				}
				else {
					throw;
				}
			}
			finally {
				if(reader != null && !reader.IsClosed)
					reader.Close();
			}
		}

		#endregion

		#region LoadCollection methods

		/// <summary>
		/// Takes the timeout from the query when there is one; otherwise it passes 30.
		/// </summary>
		protected virtual ChangeCustomNotificationAttachmentCollection LoadCollection(ChangeCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery) {
			if(entityQuery != null) {
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else {
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		protected virtual ChangeCustomNotificationAttachmentCollection LoadCollection(ChangeCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout) {
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Builds one entity per row, all sharing the same loadSpan instance. It returns an empty
		/// collection, not null, when there are no rows.
		/// </summary>
		private ChangeCustomNotificationAttachmentCollection LoadCollection(ChangeCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException) {
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			var changeCustomNotificationAttachmentCollection = new ChangeCustomNotificationAttachmentCollection();

			try {
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if(reader != null && reader.Read()) {
					// IsLoading is set only while rows are added and is reset after the last one;
					// it is never set when the reader is empty.
					changeCustomNotificationAttachmentCollection.IsLoading = true;

					ChangeCustomNotificationAttachment changeCustomNotificationAttachment = null;
					// A do/while loop is used because the first Read() has already positioned the
					// reader on a row.
					do {
						changeCustomNotificationAttachment = new ChangeCustomNotificationAttachment(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						changeCustomNotificationAttachmentCollection.Add(LoadFromReader(changeCustomNotificationAttachment, reader));
					}
					while(reader.Read());

					changeCustomNotificationAttachmentCollection.IsLoading = false;
				}

				return changeCustomNotificationAttachmentCollection;
			}
			catch(SqlException ex) {
				if(reTryOnSqlException && ex.Number == 1205) {
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					if(reader != null && !reader.IsClosed)
						reader.Close();
					// Retries with the same query and timeout. The recursive call builds its own
					// collection, so entities added during the failed attempt are dropped.
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false); // Re-try once
				}
				else {
					throw;
				}
			}
			finally {
				if(reader != null && !reader.IsClosed)
					reader.Close();
			}
		}

		#endregion

		#region GetCollectionCount method

		/// <summary>
		/// Returns the number of records in the ChangeCustomNotificationAttachment collection given the supplied arguments.
		/// </summary>
		/// <param name="entityQuery">An EntityQuery object representing the query details.</param>
		/// <remarks>If entityQuery is null, a value of 30 will be used as the command timeout.</remarks>
		internal int GetCollectionCount(EntityQuery entityQuery) {
			if(entityQuery != null) {
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else {
				return GetCollectionCount(entityQuery, 30);
			}
		}

		/// <summary>
		/// Returns the number of records in the ChangeCustomNotificationAttachment collection given the supplied arguments.
		/// </summary>
		/// <param name="entityQuery">An EntityQuery object representing the query details.</param>
		/// <param name="commandTimeout">Specifies the wait time before terminating the attempt to execute
		/// the command and generating an error.</param>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout) {
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Counts IDs using the same joins and where clause that GetSelectStatement would use, but
		/// ignores sorting and paging, so the result is the total across all pages.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException) {
			var sqlCommandText = new StringBuilder();
			sqlCommandText.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "CHANGE_CUSTOM_NOTIFICATIONS_ATTACHMENTS", "ID");

			if(entityQuery != null) {
				sqlCommandText.Append(entityQuery.GetJoinStatement(null));
				sqlCommandText.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try {
				// COUNT yields an int in SQL Server, which is why the scalar can be unboxed
				// directly as int.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sqlCommandText.ToString(), commandTimeout);
			}
			catch(SqlException ex) {
				if(reTryOnSqlException && ex.Number == 1205) {
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					return GetCollectionCount(entityQuery, commandTimeout, false); // Re-try once
				}
				else {
					throw;
				}
			}
		}

		#endregion

		#region GetReader methods

		/// <summary>
		/// Uses 30 as the command timeout, whatever the query's SqlTimeout holds.
		/// </summary>
		protected IDataReader GetReader(ChangeCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery) {
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Runs the generated SELECT and hands back the open reader. The caller owns the reader and
		/// must close it, as every Load and LoadCollection method here does in its finally block.
		/// </summary>
		protected IDataReader GetReader(ChangeCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout) {
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
			return reader;
		}

		/// <summary>
		/// Copies the columns of the reader's current row into the entity. Properties that are not
		/// loaded, or that are Dirty, are skipped so pending changes are not overwritten. This uses
		/// the same test as GetColumnsToSelect, so every column read here was selected; the two
		/// must be changed together.
		/// </summary>
		protected ChangeCustomNotificationAttachment LoadFromReader(ChangeCustomNotificationAttachment changeCustomNotificationAttachment, IDataReader reader) {
			ValidateEntity(changeCustomNotificationAttachment, "changeCustomNotificationAttachment");

			// When LoadProperties is false, nothing is read and the entity keeps only the
			// identifier it was constructed with.
			if(changeCustomNotificationAttachment.LoadSpan.LoadProperties) {
				// SetLoadingStatus(true) and SetLoadingStatus(false) bracket all the property
				// assignments made from the reader.
				changeCustomNotificationAttachment.SetLoadingStatus(true);

				if(changeCustomNotificationAttachment.LoadSpan.FileName.Load && changeCustomNotificationAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty) {
					// The third argument is the helper's fallback value: an empty string for the
					// text columns, 0 for FileSize, null for FileData and Guid.Empty for GUID.
					changeCustomNotificationAttachment.FileName = DataAccessHelper.GetValueFromReader(reader, "FILE_NAME", string.Empty);
				}

				if(changeCustomNotificationAttachment.LoadSpan.FileType.Load && changeCustomNotificationAttachment.LoadSpan.FileType.State != LoadSpanState.Dirty) {
					changeCustomNotificationAttachment.FileType = DataAccessHelper.GetValueFromReader(reader, "FILE_TYPE", string.Empty);
				}

				if(changeCustomNotificationAttachment.LoadSpan.FileSize.Load && changeCustomNotificationAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty) {
					changeCustomNotificationAttachment.FileSize = DataAccessHelper.GetValueFromReader(reader, "FILE_SIZE", 0);
				}

				if(changeCustomNotificationAttachment.LoadSpan.FileData.Load && changeCustomNotificationAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty) {
					changeCustomNotificationAttachment.FileData = DataAccessHelper.GetValueFromReader(reader, "FILE_DATA", (byte[])null);
				}

				if(changeCustomNotificationAttachment.LoadSpan.Guid.Load && changeCustomNotificationAttachment.LoadSpan.Guid.State != LoadSpanState.Dirty) {
					changeCustomNotificationAttachment.Guid = DataAccessHelper.GetValueFromReader(reader, "GUID", Guid.Empty);
				}


				changeCustomNotificationAttachment.SetLoadingStatus(false);
			}

			return changeCustomNotificationAttachment;
		}

		#endregion

		#region GetSelectStatement methods

		/// <summary>
		/// Builds the SELECT text: the chosen columns, FROM, the query's joins and where clause,
		/// then either an ORDER BY or, when paging, a ROW_NUMBER wrapper.
		/// </summary>
		protected string GetSelectStatement(ChangeCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery) {
			ValidateLoadSpan(loadSpan, "loadSpan");

			var sqlCommandText = new StringBuilder("SELECT ");

			// Determine which columns to select based on the supplied loadSpan and append the column string
			string columns = GetColumnsToSelect(loadSpan);

			sqlCommandText.Append(columns);

			if(entityQuery != null && entityQuery.EnablePaging) {
				// With paging, the sort moves into ROW_NUMBER() OVER(ORDER BY ...). It defaults to
				// the ID column when no SortExpression is given, so rows are always numbered in a
				// defined order.
				sqlCommandText.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if(string.IsNullOrEmpty(entityQuery.SortExpression)) {
					sqlCommandText.Append(string.Format("{0}.{1}", "CHANGE_CUSTOM_NOTIFICATIONS_ATTACHMENTS", "ID"));
				}
				else {
					sqlCommandText.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}

				sqlCommandText.Append(") as RowNum");
			}

			sqlCommandText.AppendFormat(" FROM {0} ", "CHANGE_CUSTOM_NOTIFICATIONS_ATTACHMENTS");

			if(entityQuery != null) {
				sqlCommandText.Append(entityQuery.GetJoinStatement(null));
				sqlCommandText.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// The plain ORDER BY is left out when paging, because the inner SELECT becomes a
			// derived table, where SQL Server does not allow ORDER BY without TOP. Ordering then
			// comes from RowNum.
			if(entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging) {
				sqlCommandText.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if(entityQuery != null && entityQuery.EnablePaging) {
				// Wraps the inner query as a derived table aliased with the table name, so the
				// table-qualified column list still resolves in the outer SELECT. Example:
				// StartRowIndex 20 and MaximumRows 10 give "WHERE RowNum BETWEEN 21 AND 30", the
				// 21st to 30th rows.
				sqlCommandText.Insert(0, string.Format("SELECT {0} FROM (", columns));
				sqlCommandText.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "CHANGE_CUSTOM_NOTIFICATIONS_ATTACHMENTS", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sqlCommandText.ToString();
		}

		/// <summary>
		/// ID is always the first column, qualified with the table name. Each other column follows
		/// only if its Load flag is set and it is not Dirty, with square brackets around the column
		/// name.
		/// </summary>
		protected string GetColumnsToSelect(ChangeCustomNotificationAttachmentLoadSpan loadSpan) {
			var sqlCommandTextColumns = new StringBuilder();

			sqlCommandTextColumns.AppendFormat("{0}.{1}", "CHANGE_CUSTOM_NOTIFICATIONS_ATTACHMENTS", "ID");

			if(loadSpan.FileName.Load && loadSpan.FileName.State != LoadSpanState.Dirty) {
				sqlCommandTextColumns.AppendFormat(", {0}.[{1}]", "CHANGE_CUSTOM_NOTIFICATIONS_ATTACHMENTS", "FILE_NAME");
			}

			if(loadSpan.FileType.Load && loadSpan.FileType.State != LoadSpanState.Dirty) {
				sqlCommandTextColumns.AppendFormat(", {0}.[{1}]", "CHANGE_CUSTOM_NOTIFICATIONS_ATTACHMENTS", "FILE_TYPE");
			}

			if(loadSpan.FileSize.Load && loadSpan.FileSize.State != LoadSpanState.Dirty) {
				sqlCommandTextColumns.AppendFormat(", {0}.[{1}]", "CHANGE_CUSTOM_NOTIFICATIONS_ATTACHMENTS", "FILE_SIZE");
			}

			if(loadSpan.FileData.Load && loadSpan.FileData.State != LoadSpanState.Dirty) {
				sqlCommandTextColumns.AppendFormat(", {0}.[{1}]", "CHANGE_CUSTOM_NOTIFICATIONS_ATTACHMENTS", "FILE_DATA");
			}

			if(loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpanState.Dirty) {
				sqlCommandTextColumns.AppendFormat(", {0}.[{1}]", "CHANGE_CUSTOM_NOTIFICATIONS_ATTACHMENTS", "GUID");
			}

			return sqlCommandTextColumns.ToString();
		}

		#endregion

		#region DataDefinitions

		/// <summary>
		/// Holds the table's column names and parameter metadata, used for parameters in Insert,
		/// Update and Load and for resolving property names in query expressions.
		/// </summary>
		internal class DataDefinitionsBase {
			public const string Table = "CHANGE_CUSTOM_NOTIFICATIONS_ATTACHMENTS";
			/// <summary>
			/// These static fields refer to the const names declared below; consts are compile-time
			/// values, so their textual order does not affect initialisation.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Integer);
			/// <summary>
			/// The string columns carry a size of 255, while FileData and IdentifierColumn are
			/// given no size.
			/// </summary>
			public static readonly ColumnInfo FileNameColumn = new ColumnInfo(FileName, ParameterType.String, 255);
			public static readonly ColumnInfo FileTypeColumn = new ColumnInfo(FileType, ParameterType.String, 255);
			public static readonly ColumnInfo FileSizeColumn = new ColumnInfo(FileSize, ParameterType.Integer, 4);
			public static readonly ColumnInfo FileDataColumn = new ColumnInfo(FileData, ParameterType.Binary);
			public static readonly ColumnInfo GuidColumn = new ColumnInfo(Guid, ParameterType.Guid, 16);

			public const string Identifier = "ID";
			public const string FileName = "FILE_NAME";
			public const string FileType = "FILE_TYPE";
			public const string FileSize = "FILE_SIZE";
			public const string FileData = "FILE_DATA";
			public const string Guid = "GUID";

			/// <summary>
			/// Replaces a property name at the start of a sort or filter fragment with its
			/// qualified column. A match must be the whole value or be followed by a space.
			/// Example: "FileName DESC" with no alias becomes
			/// "CHANGE_CUSTOM_NOTIFICATIONS_ATTACHMENTS.FILE_NAME DESC".
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias) {
				if(string.IsNullOrEmpty(tableAlias))
					tableAlias = Table;

				string alias = tableAlias + ".";

				// Replace substitutes every occurrence of the name in the fragment, not only the
				// leading one.
				if(valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
					return valueContainingPropertyName.Replace("Identifier", alias + Identifier);

				if(valueContainingPropertyName.Equals("FileName") || valueContainingPropertyName.StartsWith("FileName "))
					return valueContainingPropertyName.Replace("FileName", alias + FileName);

				if(valueContainingPropertyName.Equals("FileType") || valueContainingPropertyName.StartsWith("FileType "))
					return valueContainingPropertyName.Replace("FileType", alias + FileType);

				if(valueContainingPropertyName.Equals("FileSize") || valueContainingPropertyName.StartsWith("FileSize "))
					return valueContainingPropertyName.Replace("FileSize", alias + FileSize);

				if(valueContainingPropertyName.Equals("FileData") || valueContainingPropertyName.StartsWith("FileData "))
					return valueContainingPropertyName.Replace("FileData", alias + FileData);

				if(valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
					return valueContainingPropertyName.Replace("Guid", alias + Guid);

				// A fragment that does not begin with one of the six property names in this form
				// throws NotSupportedException, so unknown or misspelled properties fail here.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}

		#endregion
	}
}

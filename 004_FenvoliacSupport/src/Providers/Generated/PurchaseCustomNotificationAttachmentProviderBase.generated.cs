/*
 * Reads and writes rows of the PURCHASE_CUSTOM_NOTIFICATIONS_ATTACHMENTS table for attachment
 * entities, building SQL text at run time and running it through DataAccessService. Each entity
 * carries a load span whose per-column Load and State flags decide which columns a SELECT fetches,
 * which columns an INSERT or UPDATE writes, and which values LoadFromReader copies back.
 * Parameters live on the shared DataAccessService from AddParameter until ClearParameters, so a
 * caller's parameters are picked up by the next statement executed. Every operation that fails
 * with SQL Server error 1205 logs a warning and runs once more with retrying turned off.
 * DataDefinitionsBase supplies the table and column names and turns property names in sort and
 * filter text into qualified columns.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Base provider for attachment rows; every SQL statement it builds qualifies or brackets
	/// columns through the names held in DataDefinitionsBase.
	/// </summary>
	internal abstract class PurchaseCustomNotificationAttachmentProviderBase : ProviderBase
	{
		#region Get(...)
		/// <summary>
		/// Builds an entity that holds only the identifier and load span, then has Load fill the
		/// span's columns from the row with that ID; a missing row surfaces as the
		/// EntryNotFoundException thrown by Load, not as null.
		/// </summary>
		internal virtual Entities.PurchaseCustomNotificationAttachment Get(int identifier, Entities.LoadSpans.PurchaseCustomNotificationAttachmentLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Entities.PurchaseCustomNotificationAttachment purchaseCustomNotificationAttachment = new Entities.PurchaseCustomNotificationAttachment(identifier, loadSpan);

			// The filled entity is returned; Load returns the same instance it was given.
			return Load(purchaseCustomNotificationAttachment);
		}
		#endregion

		#region Fill(...)
		/// <summary>
		/// Refreshes an existing entity in place from its row; the returned reference is discarded
		/// because Load fills the instance passed in.
		/// </summary>
		internal virtual void Fill(Entities.Generated.PurchaseCustomNotificationAttachmentBase purchaseCustomNotificationAttachment)
		{
			Load(purchaseCustomNotificationAttachment);
		}
		#endregion

		#region Insert(...)
		/// <summary>
		/// Public insert; it always allows one retry after a deadlock.
		/// </summary>
		internal virtual void Insert(Entities.PurchaseCustomNotificationAttachment purchaseCustomNotificationAttachment)
		{
			Insert(purchaseCustomNotificationAttachment, true);
		}

		/// <summary>
		/// Inserts one row from the entity's dirty columns and writes the new identity back onto
		/// the entity. reTryOnSqlException is true only on the first attempt, which caps the
		/// retries at one.
		/// </summary>
		private void Insert(Entities.PurchaseCustomNotificationAttachment purchaseCustomNotificationAttachment, bool reTryOnSqlException)
		{
			ValidateEntity(purchaseCustomNotificationAttachment, "purchaseCustomNotificationAttachment", false);
			ValidateLoadSpan(purchaseCustomNotificationAttachment.LoadSpan, "purchaseCustomNotificationAttachment.LoadSpan");

			// Stays 0 until the output parameter is read; it is only used when the statement
			// succeeded.
			int identifier = 0;
			try
			{
				// Example with only FileName and FileSize dirty: INSERT INTO
				// PURCHASE_CUSTOM_NOTIFICATIONS_ATTACHMENTS ([FILE_NAME],[FILE_SIZE]) VALUES
				// (@FileName,@FileSize) SET @identifier = SCOPE_IDENTITY().
				System.Text.StringBuilder sqlBuilder = new System.Text.StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);
				// Columns are written only when their span state is Dirty; with nothing dirty the
				// row gets the table defaults.
				if (purchaseCustomNotificationAttachment.LoadSpan.IsDirty)
				{
					sqlBuilder.Append(" (");
					System.Text.StringBuilder valueStatement = new System.Text.StringBuilder(" VALUES (");
					// Each dirty column adds a bracketed column name plus a comma and a matching
					// parameter name plus a comma, so both lists stay in the same order; null
					// strings are sent as DBNull.
					if (purchaseCustomNotificationAttachment.LoadSpan.FileName.State == Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (purchaseCustomNotificationAttachment.FileName == null)
						{
							DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, purchaseCustomNotificationAttachment.FileName);
						}
						sqlBuilder.AppendFormat("[{0}],", DataDefinitionsBase.FileName);
						valueStatement.Append("@FileName,");
					}
					if (purchaseCustomNotificationAttachment.LoadSpan.FileType.State == Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (purchaseCustomNotificationAttachment.FileType == null)
						{
							DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, purchaseCustomNotificationAttachment.FileType);
						}
						sqlBuilder.AppendFormat("[{0}],", DataDefinitionsBase.FileType);
						valueStatement.Append("@FileType,");
					}
					// FileSize is an int and is passed as is, so there is no null branch.
					if (purchaseCustomNotificationAttachment.LoadSpan.FileSize.State == Entities.LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, purchaseCustomNotificationAttachment.FileSize);
						sqlBuilder.AppendFormat("[{0}],", DataDefinitionsBase.FileSize);
						valueStatement.Append("@FileSize,");
					}
					if (purchaseCustomNotificationAttachment.LoadSpan.FileData.State == Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (purchaseCustomNotificationAttachment.FileData == null)
						{
							DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, purchaseCustomNotificationAttachment.FileData);
						}
						sqlBuilder.AppendFormat("[{0}],", DataDefinitionsBase.FileData);
						valueStatement.Append("@FileData,");
					}
					// Guid.Empty is written as NULL rather than as the all-zero value.
					if (purchaseCustomNotificationAttachment.LoadSpan.Guid.State == Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (purchaseCustomNotificationAttachment.Guid == System.Guid.Empty)
						{
							DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, purchaseCustomNotificationAttachment.Guid);
						}
						sqlBuilder.AppendFormat("[{0}],", DataDefinitionsBase.Guid);
						valueStatement.Append("@Guid,");
					}
					// Drops the trailing comma each list picked up from its last column before
					// both are closed.
					sqlBuilder.Remove(sqlBuilder.Length - 1, 1);
					valueStatement.Remove(valueStatement.Length - 1, 1);
					valueStatement.Append(")");
					sqlBuilder.Append(")");
					sqlBuilder.Append(valueStatement.ToString());
				}
				else
				{
					// Plain DEFAULT VALUES when no column is dirty, so the insert still yields a
					// new identity.
					sqlBuilder.Append(" DEFAULT VALUES");
				}

				// Output parameter sized for Int32; SCOPE_IDENTITY() returns the identity
				// generated by this INSERT in the same batch.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, Fenvolia.Data.Access.ParameterType.Int32, 4);
				sqlBuilder.Append(" SET @identifier = SCOPE_IDENTITY()");

				// The INSERT and the SET run as one batch so the output value is filled in by the
				// time Execute returns.
				DataAccessService.Execute(CommandType.Text, sqlBuilder.ToString());

				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlEx)
			{
				// Only error 1205, SQL Server's deadlock-victim error, is retried, and only on the
				// first attempt; everything else is rethrown with its stack intact.
				if ((reTryOnSqlException == true)
					&& (sqlEx.Number == 1205))
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						String.Format
							(
								"A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
								Environment.NewLine,
								Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlEx)
							),
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					// The failed attempt's parameters are cleared first because the second attempt
					// adds the same parameter names again.
					DataAccessService.ClearParameters();
					Insert(purchaseCustomNotificationAttachment, false);
					// Returns at once so the outer call does not overwrite the identifier the
					// retry already set with its own value of 0.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, failure and retry alike, so no parameter of this insert leaks
				// into the next statement on the service.
				DataAccessService.ClearParameters();
			}
			// Only reached after a successful first attempt.
			purchaseCustomNotificationAttachment.SetIdentifier(identifier);
		}
		#endregion

		#region Update(...)
		/// <summary>
		/// Public update; it always allows one retry after a deadlock.
		/// </summary>
		internal virtual void Update(Entities.PurchaseCustomNotificationAttachment purchaseCustomNotificationAttachment)
		{
			Update(purchaseCustomNotificationAttachment, true);
		}

		/// <summary>
		/// Writes only the dirty columns of an existing row, matched on its Identifier. Nothing is
		/// sent when IsBaseDirty is false.
		/// </summary>
		private void Update(Entities.PurchaseCustomNotificationAttachment purchaseCustomNotificationAttachment, bool reTryOnSqlException)
		{
			ValidateEntity(purchaseCustomNotificationAttachment, "purchaseCustomNotificationAttachment");
			ValidateLoadSpan(purchaseCustomNotificationAttachment.LoadSpan, "purchaseCustomNotificationAttachment.LoadSpan");

			// Skipping here means no SQL runs and no parameters are added for an unchanged entity.
			if (purchaseCustomNotificationAttachment.LoadSpan.IsBaseDirty == false)
				return;

			// Example with FileType and Guid dirty: UPDATE
			// PURCHASE_CUSTOM_NOTIFICATIONS_ATTACHMENTS SET [FILE_TYPE] = @FileType,[GUID] = @Guid
			// WHERE ID = @identifier.
			System.Text.StringBuilder sqlBuilder = new System.Text.StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");
			try
			{
				if (purchaseCustomNotificationAttachment.LoadSpan.FileName.State == Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// FileName and FileType are passed straight through here, while FileData and
					// Guid below map null and Guid.Empty to DBNull.
					DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, purchaseCustomNotificationAttachment.FileName);
					sqlBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileName, " = @FileName,");
				}
				if (purchaseCustomNotificationAttachment.LoadSpan.FileType.State == Entities.LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, purchaseCustomNotificationAttachment.FileType);
					sqlBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileType, " = @FileType,");
				}
				if (purchaseCustomNotificationAttachment.LoadSpan.FileSize.State == Entities.LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, purchaseCustomNotificationAttachment.FileSize);
					sqlBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileSize, " = @FileSize,");
				}
				if (purchaseCustomNotificationAttachment.LoadSpan.FileData.State == Entities.LoadSpans.LoadSpanState.Dirty)
				{
					if (purchaseCustomNotificationAttachment.FileData == null)
					{
						DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, purchaseCustomNotificationAttachment.FileData);
					}
					sqlBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileData, " = @FileData,");
				}
				if (purchaseCustomNotificationAttachment.LoadSpan.Guid.State == Entities.LoadSpans.LoadSpanState.Dirty)
				{
					if (purchaseCustomNotificationAttachment.Guid == System.Guid.Empty)
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, purchaseCustomNotificationAttachment.Guid);
					}
					sqlBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.Guid, " = @Guid,");
				}
				// Removes the comma left by the last SET item before the WHERE clause is appended.
				sqlBuilder.Remove(sqlBuilder.Length - 1, 1);
				sqlBuilder.Append
					(
						" WHERE " +
						DataDefinitionsBase.Identifier + " = @identifier"
					);

				// The row is chosen by the entity's current Identifier.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseCustomNotificationAttachment.Identifier);

				DataAccessService.Execute(CommandType.Text, sqlBuilder.ToString());
			}
			catch (SqlException sqlEx)
			{
				// Same one-time retry rule as Insert: only error 1205, and only while
				// reTryOnSqlException is true.
				if ((reTryOnSqlException == true)
					&& (sqlEx.Number == 1205))
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						String.Format
							(
								"A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
								Environment.NewLine,
								Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlEx)
							),
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					// No return is needed after the retry because nothing follows the try block.
					Update(purchaseCustomNotificationAttachment, false);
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

		#region Load(...)
		protected Entities.PurchaseCustomNotificationAttachment Load(Entities.Generated.PurchaseCustomNotificationAttachmentBase purchaseCustomNotificationAttachment)
		{
			ValidateEntity(purchaseCustomNotificationAttachment, "purchaseCustomNotificationAttachment");

			//
			// Include the proper where clause.
			//
			EntityQuery entityQuery = new EntityQuery();
			// Produces PURCHASE_CUSTOM_NOTIFICATIONS_ATTACHMENTS.ID = @identifier as the only
			// filter.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseCustomNotificationAttachment.Identifier);
				return Load(purchaseCustomNotificationAttachment, entityQuery);
			}
			finally
			{
				// Cleared after the read, including when Load throws EntryNotFoundException.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads into the given entity with whatever filter the query holds; the caller must have
		/// added any parameters that filter refers to.
		/// </summary>
		protected Entities.PurchaseCustomNotificationAttachment Load(Entities.Generated.PurchaseCustomNotificationAttachmentBase purchaseCustomNotificationAttachment, EntityQuery entityQuery)
		{
			return Load(purchaseCustomNotificationAttachment, entityQuery, true);
		}

		/// <summary>
		/// Fills an existing entity from the first row of the query. No row throws
		/// EntryNotFoundException carrying the entity's Identifier, unlike the load-span overload,
		/// which returns null.
		/// </summary>
		private Entities.PurchaseCustomNotificationAttachment Load(Entities.Generated.PurchaseCustomNotificationAttachmentBase purchaseCustomNotificationAttachment, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(purchaseCustomNotificationAttachment, "purchaseCustomNotificationAttachment");

			System.Data.IDataReader reader = null;
			try
			{
				reader = GetReader(purchaseCustomNotificationAttachment.LoadSpan, entityQuery);
				if ((reader != null)
					&& (reader.Read() == true))
				{
					// LoadFromReader needs the derived entity type; the as cast yields null for
					// any other subclass of the base.
					return LoadFromReader(purchaseCustomNotificationAttachment as Entities.PurchaseCustomNotificationAttachment, reader);
				}
				else
				{
					// The identifier is attached as additional information so the error shows
					// which row was missing.
					Fenvolia.Exceptions.EntryNotFoundException enfe = new Fenvolia.Exceptions.EntryNotFoundException("No entry was found for the supplied Identifier.");
					enfe.AdditionalInformation.Add("Identifier", purchaseCustomNotificationAttachment.Identifier.ToString());
					throw enfe;
				}
			}
			catch (SqlException sqlEx)
			{
				// Parameters are not cleared before the retry, so the caller's @identifier is
				// still bound for the second attempt.
				if ((reTryOnSqlException == true)
					&& (sqlEx.Number == 1205))
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						String.Format
							(
								"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
								Environment.NewLine,
								Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlEx)
							),
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					// The reader from the failed attempt is closed before the retry opens its own.
					if (reader != null)
					{
						reader.Close();
					}
					// The second attempt passes false, so a second deadlock is rethrown.
					return Load(purchaseCustomNotificationAttachment, entityQuery, false);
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
		/// Creates a new entity from the first row the query returns, or null when there is none.
		/// </summary>
		protected Entities.PurchaseCustomNotificationAttachment Load(Entities.LoadSpans.PurchaseCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Retrying version; like the other loads, the second attempt runs without clearing
		/// parameters.
		/// </summary>
		private Entities.PurchaseCustomNotificationAttachment Load(Entities.LoadSpans.PurchaseCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if ((reader != null)
					&& (reader.Read() == true))
				{
					// The identifier comes from the ID column, which GetColumnsToSelect always
					// includes, with 0 as the fallback value.
					return LoadFromReader(new Entities.PurchaseCustomNotificationAttachment(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				else
				{
					// No matching row is reported as null rather than as an exception.
					return null;
				}
			}
			catch (SqlException sqlEx)
			{
				if ((reTryOnSqlException == true)
					&& (sqlEx.Number == 1205))
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						String.Format
							(
								"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
								Environment.NewLine,
								Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlEx)
							),
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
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
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		#endregion

		#region LoadCollection(...)
		/// <summary>
		/// Uses the query's SqlTimeout, or 30 seconds when there is no query.
		/// </summary>
		protected virtual Entities.Collections.PurchaseCustomNotificationAttachmentCollection LoadCollection(Entities.LoadSpans.PurchaseCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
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

		protected virtual Entities.Collections.PurchaseCustomNotificationAttachmentCollection LoadCollection(Entities.LoadSpans.PurchaseCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Reads every row of the query into a new collection, one entity per row, each sharing the
		/// same load span instance.
		/// </summary>
		private Entities.Collections.PurchaseCustomNotificationAttachmentCollection LoadCollection(Entities.LoadSpans.PurchaseCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;
			Entities.Collections.PurchaseCustomNotificationAttachmentCollection purchaseCustomNotificationAttachmentCollection = new Entities.Collections.PurchaseCustomNotificationAttachmentCollection();
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if ((reader != null)
					&& (reader.Read() == true))
				{
					// IsLoading is true only while rows are being added and is set back once the
					// loop ends.
					purchaseCustomNotificationAttachmentCollection.IsLoading = true;
					Entities.PurchaseCustomNotificationAttachment purchaseCustomNotificationAttachment = null;

					// A do-while is used because the first row was already read by the check
					// above.
					do
					{
						purchaseCustomNotificationAttachment = new Entities.PurchaseCustomNotificationAttachment(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

						purchaseCustomNotificationAttachmentCollection.Add(LoadFromReader(purchaseCustomNotificationAttachment, reader));
					}
					while (reader.Read());

					purchaseCustomNotificationAttachmentCollection.IsLoading = false;
				}
				// No rows gives an empty collection, never null.
				return purchaseCustomNotificationAttachmentCollection;
			}
			catch (SqlException sqlEx)
			{
				if ((reTryOnSqlException == true)
					&& (sqlEx.Number == 1205))
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						String.Format
							(
								"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
								Environment.NewLine,
								Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlEx)
							),
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
					}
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
				{
					reader.Close();
				}
			}
		}
		#endregion

		#region GetCollectionCount(...)
		/// <summary>
		/// Counts matching rows with the query's SqlTimeout, or 30 seconds when the query is null.
		/// </summary>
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

		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			System.Text.StringBuilder sqlBuilder = new System.Text.StringBuilder();
			// Example with no query: SELECT COUNT(PURCHASE_CUSTOM_NOTIFICATIONS_ATTACHMENTS.ID)
			// FROM PURCHASE_CUSTOM_NOTIFICATIONS_ATTACHMENTS.
			sqlBuilder.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			if (entityQuery != null)
			{
				// The same join and where clause as GetSelectStatement, so the count matches the
				// rows a collection load with that query would return.
				sqlBuilder.Append(entityQuery.GetJoinStatement(null));
				sqlBuilder.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			try
			{
				// COUNT returns an int in SQL Server, which is why the scalar is cast straight to
				// int.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sqlBuilder.ToString(), commandTimeout);
			}
			catch (SqlException sqlEx)
			{
				if ((reTryOnSqlException == true)
					&& (sqlEx.Number == 1205))
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						String.Format
							(
								"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
								Environment.NewLine,
								Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlEx)
							),
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					// No reader or parameters are held here, so the retry just runs the count
					// again with retrying turned off.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion

		#region Reader Methods
		protected System.Data.IDataReader GetReader(Entities.LoadSpans.PurchaseCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// This overload uses a fixed 30-second timeout, whatever the query's SqlTimeout holds;
			// only LoadCollection passes a custom timeout.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Executes the generated SELECT and hands the open reader to the caller, who must close
		/// it, as every Load here does in its finally block.
		/// </summary>
		protected System.Data.IDataReader GetReader(Entities.LoadSpans.PurchaseCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;
			string selectSql = this.GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, selectSql, out reader, commandTimeout);
			return reader;
		}

		/// <summary>
		/// Copies the reader's current row into the entity's loaded, non-dirty properties and
		/// returns the same instance.
		/// </summary>
		protected Entities.PurchaseCustomNotificationAttachment LoadFromReader(Entities.PurchaseCustomNotificationAttachment purchaseCustomNotificationAttachment, System.Data.IDataReader reader)
		{
			ValidateEntity(purchaseCustomNotificationAttachment, "purchaseCustomNotificationAttachment");

			// With LoadProperties false the entity is returned untouched, carrying only its
			// identifier.
			if (purchaseCustomNotificationAttachment.LoadSpan.LoadProperties == true)
			{
				// Loading status wraps the property assignments, so the entity can tell values
				// read from the database from user edits.
				purchaseCustomNotificationAttachment.SetLoadingStatus(true);

				// Dirty columns are skipped so unsaved edits are not overwritten;
				// GetColumnsToSelect uses the same test, so each column read here was selected.
				if ((purchaseCustomNotificationAttachment.LoadSpan.FileName.Load == true)
					&& (purchaseCustomNotificationAttachment.LoadSpan.FileName.State != Entities.LoadSpans.LoadSpanState.Dirty))
				{
					purchaseCustomNotificationAttachment.FileName = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader<string>(reader, DataDefinitionsBase.FileName, string.Empty);
				}
				if ((purchaseCustomNotificationAttachment.LoadSpan.FileType.Load == true)
					&& (purchaseCustomNotificationAttachment.LoadSpan.FileType.State != Entities.LoadSpans.LoadSpanState.Dirty))
				{
					purchaseCustomNotificationAttachment.FileType = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader<string>(reader, DataDefinitionsBase.FileType, string.Empty);
				}
				if ((purchaseCustomNotificationAttachment.LoadSpan.FileSize.Load == true)
					&& (purchaseCustomNotificationAttachment.LoadSpan.FileSize.State != Entities.LoadSpans.LoadSpanState.Dirty))
				{
					purchaseCustomNotificationAttachment.FileSize = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader<Int32>(reader, DataDefinitionsBase.FileSize, 0);
				}
				if ((purchaseCustomNotificationAttachment.LoadSpan.FileData.Load == true)
					&& (purchaseCustomNotificationAttachment.LoadSpan.FileData.State != Entities.LoadSpans.LoadSpanState.Dirty))
				{
					purchaseCustomNotificationAttachment.FileData = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader<Byte[]>(reader, DataDefinitionsBase.FileData, null);
				}
				if ((purchaseCustomNotificationAttachment.LoadSpan.Guid.Load == true)
					&& (purchaseCustomNotificationAttachment.LoadSpan.Guid.State != Entities.LoadSpans.LoadSpanState.Dirty))
				{
					purchaseCustomNotificationAttachment.Guid = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader<System.Guid>(reader, DataDefinitionsBase.Guid, System.Guid.Empty);
				}

				// Reset only after all assignments; an exception thrown by a read above leaves the
				// status set.
				purchaseCustomNotificationAttachment.SetLoadingStatus(false);
			}
			return purchaseCustomNotificationAttachment;
		}

		/// <summary>
		/// Builds the SELECT for a load span and optional query. With paging on, the statement is
		/// wrapped in a derived table that is numbered with ROW_NUMBER and filtered to the
		/// requested page.
		/// </summary>
		protected string GetSelectStatement(Entities.LoadSpans.PurchaseCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			System.Text.StringBuilder sqlBuilder = new System.Text.StringBuilder("SELECT ");

			string columnsToSelect = this.GetColumnsToSelect(loadSpan);
			sqlBuilder.Append(columnsToSelect);

			// The is test also checks for null, so a null query never turns on paging.
			if (entityQuery is EntityQuery 
				&& entityQuery.EnablePaging == true)
			{
				// Rows are numbered in the sort order, falling back to ID when no sort is given,
				// so the page boundaries are stable.
				sqlBuilder.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if (string.IsNullOrEmpty(entityQuery.SortExpression) == true)
				{
					sqlBuilder.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					sqlBuilder.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}

				sqlBuilder.Append(") as RowNum");
			}

			// The trailing space keeps the join or WHERE text that follows apart from the table
			// name.
			sqlBuilder.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
			if (entityQuery != null)
			{
				sqlBuilder.Append(entityQuery.GetJoinStatement(null));
				sqlBuilder.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			// ORDER BY is added only when not paging; a paged query is ordered by RowNum in the
			// outer query.
			if ((entityQuery != null)
				&& (string.IsNullOrEmpty(entityQuery.SortExpression) == false)
				&& (entityQuery.EnablePaging == false))
			{
				sqlBuilder.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			// Wraps the statement in SELECT columns FROM ( ... ) as the table name, so the
			// table-qualified columns in the outer list resolve against the derived table.
			if ((entityQuery is EntityQuery)
				&& (entityQuery.EnablePaging == true))
			{
				sqlBuilder.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// Example: StartRowIndex 20 and MaximumRows 10 give WHERE RowNum BETWEEN 21 AND
				// 30, which is the 21st to 30th rows in sort order.
				sqlBuilder.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sqlBuilder.ToString();
		}

		/// <summary>
		/// Builds the comma-separated, table-qualified column list shared by the inner and outer
		/// SELECT.
		/// </summary>
		protected string GetColumnsToSelect(Entities.LoadSpans.PurchaseCustomNotificationAttachmentLoadSpan loadSpan)
		{
			System.Text.StringBuilder columnsBuilder = new System.Text.StringBuilder();
			// ID is always first and unconditional because the loads need it to build each entity.
			columnsBuilder.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// A column is selected only if the span asks for it and it is not dirty; FileData can
			// be left out this way to avoid reading the binary payload.
			if ((loadSpan.FileName.Load == true)
				&& (loadSpan.FileName.State != Entities.LoadSpans.LoadSpanState.Dirty))
			{
				columnsBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileName);
			}
			if ((loadSpan.FileType.Load == true)
				&& (loadSpan.FileType.State != Entities.LoadSpans.LoadSpanState.Dirty))
			{
				columnsBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileType);
			}
			if ((loadSpan.FileSize.Load == true)
				&& (loadSpan.FileSize.State != Entities.LoadSpans.LoadSpanState.Dirty))
			{
				columnsBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileSize);
			}
			if ((loadSpan.FileData.Load == true)
				&& (loadSpan.FileData.State != Entities.LoadSpans.LoadSpanState.Dirty))
			{
				columnsBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileData);
			}
			if ((loadSpan.Guid.Load == true)
				&& (loadSpan.Guid.State != Entities.LoadSpans.LoadSpanState.Dirty))
			{
				columnsBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);
			}
			return columnsBuilder.ToString();
		}
		#endregion

		#region Data Definition Nested Class
		/// <summary>
		/// Column names and parameter metadata for the table, used by every statement this provider
		/// builds.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// Only the column constants are bracketed when embedded in SQL; Table and Identifier
			/// are used bare.
			/// </summary>
			public const string Table = "PURCHASE_CUSTOM_NOTIFICATIONS_ATTACHMENTS";
			public const string Identifier = "ID";
			public const string FileName = "FILE_NAME";
			public const string FileType = "FILE_TYPE";
			public const string FileSize = "FILE_SIZE";
			public const string FileData = "FILE_DATA";
			public const string Guid = "GUID";

			/// <summary>
			/// String columns are sized 255 and the identity is Int32; FileData is Binary with no
			/// size given.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo IdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(Identifier, Fenvolia.Data.Access.ParameterType.Int32);
			public static readonly Fenvolia.Data.Access.ColumnInfo FileNameColumn = new Fenvolia.Data.Access.ColumnInfo(FileName, Fenvolia.Data.Access.ParameterType.String, 255);
			public static readonly Fenvolia.Data.Access.ColumnInfo FileTypeColumn = new Fenvolia.Data.Access.ColumnInfo(FileType, Fenvolia.Data.Access.ParameterType.String, 255);
			public static readonly Fenvolia.Data.Access.ColumnInfo FileSizeColumn = new Fenvolia.Data.Access.ColumnInfo(FileSize, Fenvolia.Data.Access.ParameterType.Int32, 4);
			public static readonly Fenvolia.Data.Access.ColumnInfo FileDataColumn = new Fenvolia.Data.Access.ColumnInfo(FileData, Fenvolia.Data.Access.ParameterType.Binary);
			public static readonly Fenvolia.Data.Access.ColumnInfo GuidColumn = new Fenvolia.Data.Access.ColumnInfo(Guid, Fenvolia.Data.Access.ParameterType.Guid, 16);

			/// <summary>
			/// Turns a property name, alone or followed by a space and more text such as a sort
			/// direction, into a column qualified with the alias. Example: "FileSize DESC" with no
			/// alias gives "PURCHASE_CUSTOM_NOTIFICATIONS_ATTACHMENTS.FILE_SIZE DESC".
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias falls back to the table name itself.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = DataDefinitionsBase.Table;
				}

				string tableAliasWithPeriod = tableAlias + ".";

				//
				// Try to match against properties
				//
				if (valueContainingPropertyName.Equals("Identifier")
					|| valueContainingPropertyName.StartsWith("Identifier "))
				{
					// Replace changes every occurrence of the property name in the text, not only
					// the leading one; the match is case-sensitive.
					return valueContainingPropertyName.Replace("Identifier", tableAliasWithPeriod + Identifier);
				}
				else if (valueContainingPropertyName.Equals("FileName")
				   || valueContainingPropertyName.StartsWith("FileName "))
				{
					return valueContainingPropertyName.Replace("FileName", tableAliasWithPeriod + FileName);
				}
				else if (valueContainingPropertyName.Equals("FileType")
				   || valueContainingPropertyName.StartsWith("FileType "))
				{
					return valueContainingPropertyName.Replace("FileType", tableAliasWithPeriod + FileType);
				}
				else if (valueContainingPropertyName.Equals("FileSize")
				   || valueContainingPropertyName.StartsWith("FileSize "))
				{
					return valueContainingPropertyName.Replace("FileSize", tableAliasWithPeriod + FileSize);
				}
				else if (valueContainingPropertyName.Equals("FileData")
				   || valueContainingPropertyName.StartsWith("FileData "))
				{
					return valueContainingPropertyName.Replace("FileData", tableAliasWithPeriod + FileData);
				}
				else if (valueContainingPropertyName.Equals("Guid")
				   || valueContainingPropertyName.StartsWith("Guid "))
				{
					return valueContainingPropertyName.Replace("Guid", tableAliasWithPeriod + Guid);
				}

				// Anything that is not one of the six property names, exactly or followed by a
				// space, is rejected rather than passed into the SQL.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}
		#endregion
	}
}

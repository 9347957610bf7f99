/*
 * Reads and writes rows of the ASSET_CUSTOM_NOTIFICATIONS_ATTACHMENTS table as
 * AssetCustomNotificationAttachment entities by building SQL text at run time. The entity's load
 * span decides which columns are touched. SELECT lists and reader loads skip properties marked
 * dirty so unsaved values survive, while INSERT and UPDATE write only the dirty ones. Every
 * statement goes through the shared DataAccessService, whose parameter list is filled before
 * Execute and cleared in finally blocks, so parameters must be added and executed within one call.
 * Insert, Update, the Load and LoadCollection overloads and GetCollectionCount each delegate to a
 * private overload that retries once on SQL Server error 1205 and rethrows any other SqlException.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Base class for performing all data access operations for the AssetCustomNotificationAttachment.
	/// </summary>
	internal abstract class AssetCustomNotificationAttachmentProviderBase : ProviderBase
	{
		/// <summary>
		/// Gets a AssetCustomNotificationAttachment instance loaded with the specified load options.
		/// </summary>
		/// <returns>
		/// Returns a AssetCustomNotificationAttachment instance if a record for the specified identifier can be found; Otherwise a null reference is returned.
		/// </returns>
		internal virtual AssetCustomNotificationAttachment Get(Int32 identifier, AssetCustomNotificationAttachmentLoadSpan
			loadSpan)
		{
			// Both checks run before any database work, so an invalid identifier or load span
			// fails without touching the shared parameter list.
			this.ValidateIdentifier(identifier);
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// The new entity carries only the identifier and load span. Load fills the selected
			// columns, and when no row has this ID the Load path used here throws
			// EntryNotFoundException rather than returning null.
			AssetCustomNotificationAttachment assetCustomNotificationAttachment = new AssetCustomNotificationAttachment(identifier, loadSpan);
			return
				this.Load(assetCustomNotificationAttachment);
		}

		/// <summary>
		/// Fills a AssetCustomNotificationAttachmentBase with data from the database.
		/// </summary>
		internal virtual void Fill(AssetCustomNotificationAttachmentBase assetCustomNotificationAttachment)
		{
			// The returned reference is ignored because Load fills the same instance it is given.
			// The instance must really be an AssetCustomNotificationAttachment, since the inner
			// Load casts it before reading.
			this.Load(assetCustomNotificationAttachment);
		}

		/// <summary>
		/// Inserts the provided AssetCustomNotificationAttachment object.
		/// </summary>
		internal virtual void Insert( AssetCustomNotificationAttachment assetCustomNotificationAttachment )
		{
			// Public inserts always allow exactly one retry. The private overload passes false on
			// its nested call, so recursion stops after two attempts.
			this.Insert(assetCustomNotificationAttachment, true);
		}

		private void Insert( AssetCustomNotificationAttachment assetCustomNotificationAttachment, Boolean reTryOnSqlException )
		{
			this.ValidateEntity(assetCustomNotificationAttachment, "assetCustomNotificationAttachment", false);
			this.ValidateLoadSpan(assetCustomNotificationAttachment.LoadSpan, "assetCustomNotificationAttachment.LoadSpan");

			// Stays 0 unless GetParameterValue assigns it after a successful Execute.
			Int32 identifier = 0;

			try
			{
				// The column list and the VALUES list are built side by side in the same property
				// order, so the n-th column always pairs with the n-th parameter name.
				StringBuilder sb = new StringBuilder("INSERT INTO ASSET_CUSTOM_NOTIFICATIONS_ATTACHMENTS");

				// When the load span is not dirty, the DEFAULT VALUES branch below creates a row
				// from column defaults alone.
				if (assetCustomNotificationAttachment.LoadSpan.IsDirty)
				{
					sb.Append(" (");
					StringBuilder values = new StringBuilder(" VALUES (");

					// Null strings are sent as DBNull.Value so the column stores SQL NULL.
					if (assetCustomNotificationAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
					{
						if (assetCustomNotificationAttachment.FileName == null)
						{
							this.DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, assetCustomNotificationAttachment.FileName);
						}

						sb.AppendFormat("[{0}],", DataDefinitionsBase.FileName);
						values.Append("@FileName,");
					}

					if (assetCustomNotificationAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
					{
						if (assetCustomNotificationAttachment.FileType == null)
						{
							this.DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, assetCustomNotificationAttachment.FileType);
						}

						sb.AppendFormat("[{0}],", DataDefinitionsBase.FileType);
						values.Append("@FileType,");
					}

					// FileSize is an Int32 and cannot be null, so it has no DBNull branch.
					if (assetCustomNotificationAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, assetCustomNotificationAttachment.FileSize);

						sb.AppendFormat("[{0}],", DataDefinitionsBase.FileSize);
						values.Append("@FileSize,");
					}

					if (assetCustomNotificationAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
					{
						if (assetCustomNotificationAttachment.FileData == null)
						{
							this.DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, assetCustomNotificationAttachment.FileData);
						}

						sb.AppendFormat("[{0}],", DataDefinitionsBase.FileData);
						values.Append("@FileData,");
					}

					// Guid.Empty is treated as "no value" and stored as NULL. A row inserted with
					// Guid.Empty therefore reads back as Guid.Empty through the default in
					// LoadFromReader.
					if (assetCustomNotificationAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
					{
						if (assetCustomNotificationAttachment.Guid == System.Guid.Empty)
						{
							this.DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, assetCustomNotificationAttachment.Guid);
						}

						sb.AppendFormat("[{0}],", DataDefinitionsBase.Guid);
						values.Append("@Guid,");
					}

					// Each column and parameter fragment ends with a comma, so the final character
					// of both builders is dropped before the lists are closed.
					sb.Remove(sb.Length - 1, 1);
					values.Remove(values.Length - 1, 1);
					values.Append(")");

					sb.Append(")");
					sb.Append(values.ToString());
				}
				else
				{
					// No parenthesised lists are emitted here, which keeps the statement valid
					// when nothing is dirty.
					sb.Append(" DEFAULT VALUES");
				}

				// The output parameter is added after the column parameters but before Execute.
				// The SET clause appended next runs in the same batch, so SCOPE_IDENTITY returns
				// the ID generated by this INSERT.
				this.DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				sb.Append(" SET @identifier = SCOPE_IDENTITY()");

				// The whole INSERT and SET batch is sent as one text command, using the parameters
				// accumulated above.
				this.DataAccessService.Execute(CommandType.Text, sb.ToString());

				this.DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException ex)
			{
				// Only error number 1205, which SQL Server raises for a deadlock victim, triggers
				// the single retry. Every other SqlException is rethrown unchanged.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					// Parameters are cleared before retrying because the nested call re-adds the
					// same names, starting from an empty list.
					this.DataAccessService.ClearParameters();
					this.Insert(assetCustomNotificationAttachment, false);
					// The nested call already calls SetIdentifier on success, so this return skips
					// the outer SetIdentifier, which would otherwise overwrite the ID with 0.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, rethrow and retry alike, leaving the shared service with no
				// leftover parameters for the next statement.
				this.DataAccessService.ClearParameters();
			}
			
			// Only reached after a successful first attempt. The entity receives the identity
			// value that SQL Server generated.
			assetCustomNotificationAttachment.SetIdentifier(identifier);
		}

		/// <summary>
		/// Updates the provided AssetCustomNotificationAttachment object.
		/// </summary>
		internal virtual void Update( AssetCustomNotificationAttachment assetCustomNotificationAttachment )
		{
			// Public updates always allow one retry on a deadlock, as Insert does.
			this.Update(assetCustomNotificationAttachment, true);
		}

		/// <summary>
		/// Updates the provided AssetCustomNotificationAttachment object.
		/// </summary>
		private void Update( AssetCustomNotificationAttachment assetCustomNotificationAttachment, Boolean reTryOnSqlException )
		{
			this.ValidateEntity(assetCustomNotificationAttachment, "assetCustomNotificationAttachment");
			this.ValidateLoadSpan(assetCustomNotificationAttachment.LoadSpan, "assetCustomNotificationAttachment.LoadSpan");

			// If no base property is dirty, no statement is sent and no parameters are added.
			if (!assetCustomNotificationAttachment.LoadSpan.IsBaseDirty)
			{
				return;
			}

			// Produces "UPDATE ASSET_CUSTOM_NOTIFICATIONS_ATTACHMENTS SET [col] = @param, ...
			// WHERE ID = @identifier". For example, with only FileSize dirty it becomes "... SET
			// [FILE_SIZE] = @FileSize WHERE ID = @identifier".
			StringBuilder sb = new StringBuilder("UPDATE ASSET_CUSTOM_NOTIFICATIONS_ATTACHMENTS SET ");

			try
			{
				if (assetCustomNotificationAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, assetCustomNotificationAttachment.FileName);
					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileName, " = @FileName,");
				}

				if (assetCustomNotificationAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, assetCustomNotificationAttachment.FileType);
					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileType, " = @FileType,");
				}

				if (assetCustomNotificationAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, assetCustomNotificationAttachment.FileSize);
					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileSize, " = @FileSize,");
				}

				// A null byte array is sent as DBNull.Value, which clears the stored file data.
				if (assetCustomNotificationAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
				{
					if (assetCustomNotificationAttachment.FileData == null)
					{
						this.DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, assetCustomNotificationAttachment.FileData);
					}

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileData, " = @FileData,");
				}

				// As in Insert, Guid.Empty is written as NULL rather than as an all-zero value.
				if (assetCustomNotificationAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
				{
					if (assetCustomNotificationAttachment.Guid == System.Guid.Empty)
					{
						this.DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, assetCustomNotificationAttachment.Guid);
					}

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.Guid, " = @Guid,");
				}

				// Removes the trailing comma left by the last SET fragment, before the WHERE
				// clause is appended.
				sb.Remove(sb.Length - 1, 1);
				sb.Append(" WHERE ID = @identifier");

				// The WHERE parameter is added last. Parameters are matched by name, so its
				// position relative to the SET parameters does not matter.
				this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, assetCustomNotificationAttachment.Identifier);

				this.DataAccessService.Execute(CommandType.Text, sb.ToString());
			}
			catch (SqlException ex)
			{
				// The update retry follows the same one-shot rule as Insert, limited to error
				// 1205.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					this.DataAccessService.ClearParameters();
					// No return is needed here. Control falls through to the finally block, which
					// clears the parameters left by the nested call.
					this.Update(assetCustomNotificationAttachment, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				this.DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads an instance of AssetCustomNotificationAttachment from the underlying data source.
		/// </summary>
		protected AssetCustomNotificationAttachment Load( AssetCustomNotificationAttachmentBase assetCustomNotificationAttachment )
		{
			// Selects the single row whose ID equals the entity's Identifier, through the
			// where-condition overload.
			this.ValidateEntity(assetCustomNotificationAttachment, "assetCustomNotificationAttachment");

			EntityQuery entityQuery = new EntityQuery();
			// The condition is qualified with the table name, for example
			// "ASSET_CUSTOM_NOTIFICATIONS_ATTACHMENTS.ID = @identifier", so it stays unambiguous
			// when the query adds joins.
			entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			try
			{
				// The parameter is added before the reader is opened because GetReader only
				// executes text and relies on parameters already queued on the shared service.
				this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, assetCustomNotificationAttachment.Identifier);

				return this.Load(assetCustomNotificationAttachment, entityQuery);
			}
			finally
			{
				// Clears @identifier even when the inner Load throws, for example
				// EntryNotFoundException.
				this.DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads an instance of AssetCustomNotificationAttachment from the underlying data source with the specified where clause.
		/// </summary>
		protected AssetCustomNotificationAttachment Load( AssetCustomNotificationAttachmentBase assetCustomNotificationAttachment, EntityQuery entityQuery )
		{
			// One retry on deadlock is always permitted for callers of this overload.
			return this.Load(assetCustomNotificationAttachment, entityQuery, true);
		}

		/// <summary>
		/// Fills an existing entity from the first row returned. Unlike the load-span overload,
		/// finding no row is an error, not a null result.
		/// </summary>
		private AssetCustomNotificationAttachment Load( AssetCustomNotificationAttachmentBase assetCustomNotificationAttachment, EntityQuery entityQuery, Boolean reTryOnSqlException )
		{
			this.ValidateEntity(assetCustomNotificationAttachment, "assetCustomNotificationAttachment");

			IDataReader reader = null;

			try
			{
				// The load span comes from the entity itself, so the selected columns match the
				// properties LoadFromReader will read.
				reader = this.GetReader(assetCustomNotificationAttachment.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The cast requires the runtime type to be AssetCustomNotificationAttachment.
					// Any additional rows beyond the first are ignored.
					return this.LoadFromReader((AssetCustomNotificationAttachment)assetCustomNotificationAttachment, reader);
				}
				else
				{
					// The exception records the Identifier that was searched for, so the log shows
					// which row was missing.
					EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					ex.AdditionalInformation.Add("Identifier", assetCustomNotificationAttachment.Identifier.ToString());

					throw ex;
				}
			}
			catch (SqlException ex)
			{
				// This retry does not clear the service parameters, unlike Insert and Update, so
				// an @identifier added by the caller is still present for the second attempt.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					// The partly opened reader is closed before the nested call opens a new one.
					if (reader != null)
						reader.Close();

					return this.Load(assetCustomNotificationAttachment, entityQuery, false);
				}
				else
					throw;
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
		/// Loads an instance of AssetCustomNotificationAttachment from the underlying data source with the specified where clause.
		/// </summary>
		protected AssetCustomNotificationAttachment Load( AssetCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery )
		{
			return this.Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Builds a new entity from the first matching row, with the ID read from the row itself.
		/// Returns null when nothing matches, in contrast to the entity overload above.
		/// </summary>
		private AssetCustomNotificationAttachment Load( AssetCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, Boolean reTryOnSqlException )
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// If the ID column cannot be read, the default 0 is used, giving an entity
					// with Identifier 0.
					return this.LoadFromReader(new AssetCustomNotificationAttachment(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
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
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					if (reader != null)
						reader.Close();

					// The retry runs with retrying disabled, so a second deadlock propagates to
					// the caller.
					return this.Load(loadSpan, entityQuery, false);
				}
				else
					throw;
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
		/// Loads a collection of AssetCustomNotificationAttachmentCollection objects from the underlying data source.
		/// </summary>
		protected virtual AssetCustomNotificationAttachmentCollection LoadCollection( 
			AssetCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery )
		{
			// Without a query, the 30-second command timeout used by GetReader applies. Otherwise
			// the query's SqlTimeout is used.
			if (entityQuery != null)
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			else
				return this.LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Loads a collection of AssetCustomNotificationAttachmentCollection objects from the underlying data source.
		/// </summary>
		protected virtual AssetCustomNotificationAttachmentCollection LoadCollection( 
			AssetCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, 
			Int32 commandTimeout )
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Returns every matching row as a separate entity sharing the one load span. An empty
		/// result yields an empty collection, never null.
		/// </summary>
		private AssetCustomNotificationAttachmentCollection LoadCollection( 
			AssetCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, 
			Int32 commandTimeout, Boolean reTryOnSqlException )
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			// The collection is created before the query runs, so the no-rows case can return it
			// directly.
			AssetCustomNotificationAttachmentCollection assetCustomNotificationAttachmentCollection = new AssetCustomNotificationAttachmentCollection();

			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading is set only while rows are added and reset after the loop. An
					// exception raised inside the loop leaves it set on a collection that is then
					// discarded.
					assetCustomNotificationAttachmentCollection.IsLoading = true;

					AssetCustomNotificationAttachment assetCustomNotificationAttachment = null;

					do
					{
						// The first row was already consumed by Read in the if condition above, so
						// the do-while processes it before calling Read again.
						assetCustomNotificationAttachment = new AssetCustomNotificationAttachment(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						assetCustomNotificationAttachmentCollection.Add(this.LoadFromReader(assetCustomNotificationAttachment, reader));
					} while (reader.Read());

					assetCustomNotificationAttachmentCollection.IsLoading = false;
				}

				return assetCustomNotificationAttachmentCollection;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					if (reader != null)
						reader.Close();

					// The retry reuses the same timeout, and both the retry and its failure follow
					// the rules of the single-entity loads.
					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
					throw;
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
		/// Gets a record count for all entries in the ASSET_CUSTOM_NOTIFICATIONS_ATTACHMENTS table.
		/// </summary>
		internal int GetCollectionCount( EntityQuery entityQuery )
		{
			// Mirrors LoadCollection: a null query counts every row with a 30-second timeout.
			if (entityQuery != null)
				return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			else
				return this.GetCollectionCount(entityQuery, 30);
		}

		/// <summary>
		/// Gets a record count for all entries in the ASSET_CUSTOM_NOTIFICATIONS_ATTACHMENTS table.
		/// </summary>
		internal int GetCollectionCount( EntityQuery entityQuery, int commandTimeout )
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Produces "SELECT COUNT(ASSET_CUSTOM_NOTIFICATIONS_ATTACHMENTS.ID) FROM
		/// ASSET_CUSTOM_NOTIFICATIONS_ATTACHMENTS" followed by any joins and where clause, ignoring
		/// sorting and paging.
		/// </summary>
		private int GetCollectionCount( EntityQuery entityQuery, int commandTimeout, Boolean reTryOnSqlException )
		{
			StringBuilder countStatement = new StringBuilder();

			countStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				// The join and where text come from the query, with property names mapped to
				// columns by ResolvePropertyName. An unknown property name therefore throws
				// NotSupportedException before anything is executed.
				countStatement.Append(entityQuery.GetJoinStatement(null));
				countStatement.Append(entityQuery.GetResolvedWhereClause(
					new EntityQuery.ResolvePropertyNameDelegate(AssetCustomNotificationAttachmentProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// COUNT returns an SQL int, which arrives boxed as Int32. That is why the direct
				// unboxing cast matches.
				return (Int32)this.DataAccessService.ExecuteScalar(CommandType.Text, countStatement.ToString(), commandTimeout);
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					// No reader or parameters need cleanup here, so the retry is simply a second
					// call with retrying turned off.
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
					throw;
			}
		}

		/// <summary>
		/// Gets an IDataReader with the records selected by the specified load span and query.
		/// </summary>
		protected IDataReader GetReader(AssetCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Fixed 30-second timeout. Callers that need the query's SqlTimeout use the
			// three-argument overload.
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Gets an IDataReader with the records selected by the specified load span and query.
		/// </summary>
		protected IDataReader GetReader(AssetCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;

			string selectStatement = this.GetSelectStatement(loadSpan, entityQuery);

			// The caller owns the returned reader and must close it; every Load method in this
			// class does so in its finally block.
			this.DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader;
		}

		/// <summary>
		/// Loads a AssetCustomNotificationAttachment instance with data from an IDataReader.
		/// </summary>
		protected AssetCustomNotificationAttachment LoadFromReader(AssetCustomNotificationAttachment assetCustomNotificationAttachment, IDataReader reader)
		{
			// Reads into the existing entity and returns that same instance, so callers can chain
			// or ignore the result.
			this.ValidateEntity(assetCustomNotificationAttachment, "assetCustomNotificationAttachment");

			// When the load span does not ask for properties, nothing is read from the row, and
			// the entity keeps only its ID and current values.
			if (assetCustomNotificationAttachment.LoadSpan.LoadProperties)
			{
				assetCustomNotificationAttachment.SetLoadingStatus(true);

				// Each property is read only if the span loads it and it is not dirty, which is
				// the same test GetColumnsToSelect uses. A column read here is therefore present
				// in the SELECT list.
				if ((assetCustomNotificationAttachment.LoadSpan.FileName.Load)
					&& (assetCustomNotificationAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty))
				{
					assetCustomNotificationAttachment.FileName = DataAccessHelper.GetValueFromReader(
						reader, "FILE_NAME", String.Empty);
				}

				if ((assetCustomNotificationAttachment.LoadSpan.FileType.Load)
					&& (assetCustomNotificationAttachment.LoadSpan.FileType.State != LoadSpanState.Dirty))
				{
					assetCustomNotificationAttachment.FileType = DataAccessHelper.GetValueFromReader(
						reader, "FILE_TYPE", String.Empty);
				}

				if ((assetCustomNotificationAttachment.LoadSpan.FileSize.Load)
					&& (assetCustomNotificationAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty))
				{
					assetCustomNotificationAttachment.FileSize = DataAccessHelper.GetValueFromReader(
						reader, "FILE_SIZE", 0);
				}

				if ((assetCustomNotificationAttachment.LoadSpan.FileData.Load)
					&& (assetCustomNotificationAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty))
				{
					// A NULL FILE_DATA column yields null through the default argument. The cast
					// then leaves FileData null.
					assetCustomNotificationAttachment.FileData = (Byte[])DataAccessHelper.GetValueFromReader(
						reader, "FILE_DATA", null);
				}

				if ((assetCustomNotificationAttachment.LoadSpan.Guid.Load)
					&& (assetCustomNotificationAttachment.LoadSpan.Guid.State != LoadSpanState.Dirty))
				{
					// A NULL GUID column becomes Guid.Empty, matching the way Insert and Update
					// write Guid.Empty as NULL.
					assetCustomNotificationAttachment.Guid = DataAccessHelper.GetValueFromReader(
						reader, "GUID", System.Guid.Empty);
				}

				assetCustomNotificationAttachment.SetLoadingStatus(false);
			}

			return assetCustomNotificationAttachment;
		}

		/// <summary>
		/// Gets the select statement for the AssetCustomNotificationAttachment based on the specified load span and query criteria.
		/// </summary>
		protected String GetSelectStatement(AssetCustomNotificationAttachmentLoadSpan loadSpan, 
			EntityQuery entityQuery)
		{
			// Assembles SELECT, optional ROW_NUMBER paging, FROM, joins, the where clause and
			// ORDER BY from the load span and the query. A null query selects every row of the
			// table.
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder selectStatement = new StringBuilder("SELECT ");

			String columnsToSelect = this.GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnsToSelect);

			if ((entityQuery != null)
				&& (entityQuery.EnablePaging))
			{
				// With paging enabled, each row is numbered in sort order so the outer query built
				// below can slice by RowNum.
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

				// Without a sort expression, paging falls back to ordering by the table's ID
				// column, so the row numbering is always defined.
				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectStatement.Append(String.Format("{0}.{1}",
						DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					selectStatement.Append(entityQuery.GetResolvedSortExpression(
						new EntityQuery.ResolvePropertyNameDelegate(AssetCustomNotificationAttachmentProviderBase.DataDefinitionsBase.ResolvePropertyName)));
				}

				selectStatement.Append(") as RowNum");
			}

			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(null));

				selectStatement.Append(entityQuery.GetResolvedWhereClause(
					new EntityQuery.ResolvePropertyNameDelegate(AssetCustomNotificationAttachmentProviderBase.DataDefinitionsBase.ResolvePropertyName)));

			}
			
			// A plain ORDER BY is added only when not paging, because in the paged form the
			// ordering comes from ROW_NUMBER and the outer "ORDER BY RowNum".
			if ((entityQuery != null)
				&& (!String.IsNullOrEmpty(entityQuery.SortExpression))
				&& (!entityQuery.EnablePaging))
			{
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(
					new EntityQuery.ResolvePropertyNameDelegate(AssetCustomNotificationAttachmentProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}

			if ((entityQuery != null)
				&& (entityQuery.EnablePaging))
			{
				// Wraps the whole inner statement as a derived table. The outer column list is the
				// same text, and the alias below reuses the table name so the
				// "ASSET_CUSTOM_NOTIFICATIONS_ATTACHMENTS.ID" qualifiers still resolve.
				selectStatement.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));

				// StartRowIndex is zero-based and RowNum starts at 1. For example, StartRowIndex
				// 20 with MaximumRows 10 gives "BETWEEN 21 AND 30", which is the third page of
				// ten.
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
					DataDefinitionsBase.Table, 
					(entityQuery.StartRowIndex + 1).ToString(),
					(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectStatement.ToString();
		}

		/// <summary>
		/// Gets the columns to select for the AssetCustomNotificationAttachment based on the specified load span.
		/// </summary>
		protected String GetColumnsToSelect( AssetCustomNotificationAttachmentLoadSpan loadSpan )
		{
			// The ID column is always first and is never skipped. Each optional column is added
			// only when the span loads it and it is not dirty.
			StringBuilder columnsNames = new StringBuilder();

			columnsNames.AppendFormat("{0}.{1}",
				DataDefinitionsBase.Table,
				DataDefinitionsBase.Identifier);

			// For example, with FileName and Guid loaded and nothing dirty, the result is
			// "ASSET_CUSTOM_NOTIFICATIONS_ATTACHMENTS.ID,
			// ASSET_CUSTOM_NOTIFICATIONS_ATTACHMENTS.[FILE_NAME],
			// ASSET_CUSTOM_NOTIFICATIONS_ATTACHMENTS.[GUID]".
			if (loadSpan.FileName.Load
				&& loadSpan.FileName.State != LoadSpanState.Dirty)
			{
				columnsNames.AppendFormat(", {0}.[{1}]",
					DataDefinitionsBase.Table,
					DataDefinitionsBase.FileName);
			}

			if (loadSpan.FileType.Load
				&& loadSpan.FileType.State != LoadSpanState.Dirty)
			{
				columnsNames.AppendFormat(", {0}.[{1}]",
					DataDefinitionsBase.Table,
					DataDefinitionsBase.FileType);
			}

			if (loadSpan.FileSize.Load
				&& loadSpan.FileSize.State != LoadSpanState.Dirty)
			{
				columnsNames.AppendFormat(", {0}.[{1}]",
					DataDefinitionsBase.Table,
					DataDefinitionsBase.FileSize);
			}

			if (loadSpan.FileData.Load
				&& loadSpan.FileData.State != LoadSpanState.Dirty)
			{
				columnsNames.AppendFormat(", {0}.[{1}]",
					DataDefinitionsBase.Table,
					DataDefinitionsBase.FileData);
			}

			if (loadSpan.Guid.Load
				&& loadSpan.Guid.State != LoadSpanState.Dirty)
			{
				columnsNames.AppendFormat(", {0}.[{1}]",
					DataDefinitionsBase.Table,
					DataDefinitionsBase.Guid);
			}

			return columnsNames.ToString();
		}


		/// <summary>
		/// Holds the table and column names used in the SQL text. It also holds the ColumnInfo
		/// descriptors that give each parameter its type and size.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public const String Table = "ASSET_CUSTOM_NOTIFICATIONS_ATTACHMENTS";
			public const String Identifier = "ID";
			public const String FileName = "FILE_NAME";
			public const String FileType = "FILE_TYPE";
			public const String FileSize = "FILE_SIZE";
			public const String FileData = "FILE_DATA";
			public const String Guid = "GUID";

			/// <summary>
			/// The String columns are sized 255, FILE_SIZE is an Int32 of size 4, and GUID is size
			/// 16. FILE_DATA is Binary with no size given.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = 
				new ColumnInfo("ID", ParameterType.Int32);

			public static readonly ColumnInfo FileNameColumn = 
				new ColumnInfo("FILE_NAME", ParameterType.String, 255);

			public static readonly ColumnInfo FileTypeColumn = 
				new ColumnInfo("FILE_TYPE", ParameterType.String, 255);

			public static readonly ColumnInfo FileSizeColumn = 
				new ColumnInfo("FILE_SIZE", ParameterType.Int32, 4);

			public static readonly ColumnInfo FileDataColumn = 
				new ColumnInfo("FILE_DATA", ParameterType.Binary);

			public static readonly ColumnInfo GuidColumn = 
				new ColumnInfo("GUID", ParameterType.Guid, 16);


			/// <summary>
			/// Maps an entity property name at the start of a sort or where fragment to a
			/// table-qualified column. For example, "FileName DESC" with no alias becomes
			/// "ASSET_CUSTOM_NOTIFICATIONS_ATTACHMENTS.FILE_NAME DESC".
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{			
				// A null or empty alias falls back to the table name, which is why
				// GetJoinStatement(null) callers still get qualified columns.
				if(string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string tableDot = tableAlias + ".";
							
				// The value matches only if it equals the name or starts with the name followed by
				// a space. So "FileNameX" matches nothing, and Replace then substitutes every
				// occurrence of the name in the string.
				if(valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", tableDot + Identifier);
				}
				
				if(valueContainingPropertyName.Equals("FileName") || valueContainingPropertyName.StartsWith("FileName "))
				{
					return valueContainingPropertyName.Replace("FileName", tableDot + FileName);
				}
				
				if(valueContainingPropertyName.Equals("FileType") || valueContainingPropertyName.StartsWith("FileType "))
				{
					return valueContainingPropertyName.Replace("FileType", tableDot + FileType);
				}
				
				if(valueContainingPropertyName.Equals("FileSize") || valueContainingPropertyName.StartsWith("FileSize "))
				{
					return valueContainingPropertyName.Replace("FileSize", tableDot + FileSize);
				}
				
				if(valueContainingPropertyName.Equals("FileData") || valueContainingPropertyName.StartsWith("FileData "))
				{
					return valueContainingPropertyName.Replace("FileData", tableDot + FileData);
				}
				
				if(valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
				{
					return valueContainingPropertyName.Replace("Guid", tableDot + Guid);
				}
				
				// Any property name not listed above ends here. As a result, a query naming an
				// unknown property fails while the SQL is being built, before it is executed.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}
	}
}

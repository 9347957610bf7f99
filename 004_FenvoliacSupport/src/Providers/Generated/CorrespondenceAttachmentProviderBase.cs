#pragma warning disable 1591

namespace Fenvolia.cSupport.Providers.Generated
{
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
	using Fenvolia.cSupport.Providers;

	/// <summary>
	/// This class is the base class for any <see cref="CorrespondenceAttachmentProvider"/> implementation.
	/// It exposes overloads of each CRUD methods, as well as other methods that return different kind of result sets.
	/// It manages connections and transactions and provides child classes with all the necessary resources.
	/// </summary>
	internal abstract class CorrespondenceAttachmentProviderBase : ProviderBase
	{
		#region Get Methods

		/// <summary>
		/// Gets one <see cref="CorrespondenceAttachment"/> instance from the data source, according to the specified primarykey column/value and the specified loadSpan.
		/// </summary>
		/// <param name="identifier">The primary key value.</param>
		/// <param name="loadSpan">Indicates which optional values have to be fetched from the database.</param>
		/// <returns>An instance of the <see cref="CorrespondenceAttachment"/> class.</returns>
		internal virtual CorrespondenceAttachment Get(int identifier, CorrespondenceAttachmentLoadSpan loadSpan)
		{
			#region Argument Validation
			
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			#endregion

			// The new instance carries only the identifier and load span. Load fills it and throws
			// EntryNotFoundException when no row has that identifier.
			CorrespondenceAttachment correspondenceAttachment = new CorrespondenceAttachment(identifier, loadSpan);

			return Load(correspondenceAttachment);
		}

		/// <summary>
		/// Fills the specified <see cref="CorrespondenceAttachmentBase"/>.
		/// </summary>
		/// <param name="correspondenceAttachment">An instance of <see cref="CorrespondenceAttachmentBase"/>.</param>
		/// <remarks>This methods assumes that the load properties of the instance to be filled are already set.</remarks>
		internal virtual void Fill(CorrespondenceAttachmentBase correspondenceAttachment)
		{
			// The instance is filled in place, so the returned reference, which is the same
			// object, is not needed.
			Load(correspondenceAttachment);
		}

		#endregion

		#region CRUD Methods

		/// <summary>
		/// Persits the specified <see cref="CorrespondenceAttachment"/> instance in the data source as a new entry.
		/// </summary>
		/// <exception cref="ArgumentNullException"><paramref name="correspondenceAttachment"/> is null (Nothing in Microsoft Visual Basic).</exception>
		internal virtual void Insert(CorrespondenceAttachment correspondenceAttachment)
		{
			Insert(correspondenceAttachment, true);
		}

		/// <summary>
		/// The flag allows exactly one retry. Public callers always start with true.
		/// </summary>
		private void Insert(CorrespondenceAttachment correspondenceAttachment, bool reTryOnSqlException)
		{
			#region Argument Validation
			
			ValidateEntity(correspondenceAttachment, "correspondenceAttachment", false);
			ValidateLoadSpan(correspondenceAttachment.LoadSpan, "correspondenceAttachment.LoadSpan");

			#endregion

			int identifierValue = 0;

			try
			{
				#region Create the CommandText

				System.Text.StringBuilder sql = new System.Text.StringBuilder("INSERT INTO ").Append(DataDefinitionsBase.Table);

				if (correspondenceAttachment.LoadSpan.IsDirty)
				{
					sql.Append(" (");

					// Holds the VALUES list. Each dirty property appends its column name to sql
					// and its parameter name here in the same branch, so both lists stay in the
					// same order.
					System.Text.StringBuilder temp = new System.Text.StringBuilder(" VALUES (");

					// FileName
					if (correspondenceAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
					{
						// A null FileName is stored as NULL. It is read back as string.Empty, not
						// as null.
						if (correspondenceAttachment.FileName == null)
						{
							DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, Convert.DBNull);
						}
						else
						{
							DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, correspondenceAttachment.FileName);
						}

						sql.AppendFormat("[{0}],", DataDefinitionsBase.FileName);

						temp.Append("@FileName,");
					}

					// FileType
					if (correspondenceAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
					{
						if (correspondenceAttachment.FileType == null)
						{
							DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, Convert.DBNull);
						}
						else
						{
							DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, correspondenceAttachment.FileType);
						}

						sql.AppendFormat("[{0}],", DataDefinitionsBase.FileType);

						temp.Append("@FileType,");
					}

					// FileSize
					if (correspondenceAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
					{
						// FileSize is an int and cannot be null, so it has no DBNull branch.
						DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, correspondenceAttachment.FileSize);

						sql.AppendFormat("[{0}],", DataDefinitionsBase.FileSize);

						temp.Append("@FileSize,");
					}

					// FileData
					if (correspondenceAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
					{
						if (correspondenceAttachment.FileData == null)
						{
							DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, Convert.DBNull);
						}
						else
						{
							DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, correspondenceAttachment.FileData);
						}

						sql.AppendFormat("[{0}],", DataDefinitionsBase.FileData);

						temp.Append("@FileData,");
					}

					// CorrespondenceGuid
					if (correspondenceAttachment.LoadSpan.CorrespondenceGuid.State == LoadSpanState.Dirty)
					{
						// Guid.Empty is stored as NULL, and LoadFromReader turns NULL back into
						// Guid.Empty, so both values round-trip the same way.
						if (correspondenceAttachment.CorrespondenceGuid == Guid.Empty)
						{
							DataAccessService.AddParameter("@CorrespondenceGuid", DataDefinitionsBase.CorrespondenceGuidColumn, Convert.DBNull);
						}
						else
						{
							DataAccessService.AddParameter("@CorrespondenceGuid", DataDefinitionsBase.CorrespondenceGuidColumn, correspondenceAttachment.CorrespondenceGuid);
						}

						sql.AppendFormat("[{0}],", DataDefinitionsBase.CorrespondenceGuid);

						temp.Append("@CorrespondenceGuid,");
					}

					// Every appended column and parameter ends with a comma, so the last one is
					// dropped from both lists. With only FileName and FileSize dirty the result is
					// "INSERT INTO EMAIL_ATTACHMENTS ([FILE_NAME],[FILE_SIZE]) VALUES
					// (@FileName,@FileSize)".
					sql.Remove(sql.Length - 1, 1);
					temp.Remove(temp.Length - 1, 1);

					temp.Append(")");
					sql.Append(")");
					sql.Append(temp.ToString());
				}
				else
				{
					// When nothing is dirty, the row is created from the column defaults and the
					// identity alone.
					sql.Append(" DEFAULT VALUES");
				}

				// SCOPE_IDENTITY returns the identity generated in this batch's scope, so an
				// identity produced by a trigger on another table is not picked up. The output
				// parameter returns it to the caller as a 4-byte Int32.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				sql.Append(" SET @identifier = SCOPE_IDENTITY()");

				#endregion

				// Execute the CommandText.
				DataAccessService.Execute(CommandType.Text, sql.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifierValue);
			}
			catch (SqlException ex)
			{
				// 1205 is the SQL Server error number for a transaction chosen as deadlock victim.
				// Only that error is retried. The retry passes false, so a second deadlock, or any
				// other SqlException, is rethrown to the caller.
				if (reTryOnSqlException && (ex.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					// The retry adds the same parameter names again on the shared
					// DataAccessService, so the parameters from the failed attempt have to be
					// cleared first.
					DataAccessService.ClearParameters();
					Insert(correspondenceAttachment, false);
					// This return is required. The retry has already set the identifier on the
					// entity, and identifierValue here is still 0, so falling through to
					// SetIdentifier would overwrite the real identifier with 0.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// The shared parameters are cleared on every exit, so a later command on the same
				// DataAccessService does not inherit them. This also runs after a retry that has
				// already cleared them.
				DataAccessService.ClearParameters();
			}

			// This is reached only after a successful first attempt. The retry path returns early
			// because the recursive call has already set the identifier.
			correspondenceAttachment.SetIdentifier(identifierValue);
		}

		/// <summary>
		/// Persits the properties of the <see cref="CorrespondenceAttachment"/> instance in the data source.
		/// </summary>
		/// <exception cref="ArgumentNullException"><paramref name="correspondenceAttachment"/> is null (Nothing in Microsoft Visual Basic).</exception>
		internal virtual void Update(CorrespondenceAttachment correspondenceAttachment)
		{
			Update(correspondenceAttachment, true);
		}

		private void Update(CorrespondenceAttachment correspondenceAttachment, bool reTryOnSqlException)
		{
			#region Argument Validation
			
			ValidateEntity(correspondenceAttachment, "correspondenceAttachment");
			ValidateLoadSpan(correspondenceAttachment.LoadSpan, "correspondenceAttachment.LoadSpan");

			#endregion

			#region Check default loadspan for the updatable properties

			// When the load span reports no dirty base properties, no statement is sent and the
			// call is a no-op.
			if (!correspondenceAttachment.LoadSpan.IsBaseDirty)
			{
				return;
			}
			
			#endregion

			#region Create the CommandText

			StringBuilder sql = new StringBuilder("UPDATE ").Append(DataDefinitionsBase.Table).Append(" SET ");

			try
			{
				if (correspondenceAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, correspondenceAttachment.FileName);

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileName, " = @FileName,");
				}

				if (correspondenceAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, correspondenceAttachment.FileType);

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileType, " = @FileType,");
				}

				if (correspondenceAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, correspondenceAttachment.FileSize);

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileSize, " = @FileSize,");
				}

				if (correspondenceAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
				{
					if (correspondenceAttachment.FileData == null)
					{
						DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, Convert.DBNull);
					}
					else
					{
						DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, correspondenceAttachment.FileData);
					}

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileData, " = @FileData,");
				}

				if (correspondenceAttachment.LoadSpan.CorrespondenceGuid.State == LoadSpanState.Dirty)
				{
					if (correspondenceAttachment.CorrespondenceGuid == Guid.Empty)
					{
						DataAccessService.AddParameter("@CorrespondenceGuid", DataDefinitionsBase.CorrespondenceGuidColumn, Convert.DBNull);
					}
					else
					{
						DataAccessService.AddParameter("@CorrespondenceGuid", DataDefinitionsBase.CorrespondenceGuidColumn, correspondenceAttachment.CorrespondenceGuid);
					}

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.CorrespondenceGuid, " = @CorrespondenceGuid,");
				}

				// Drops the comma that follows the last "column = @param" assignment.
				sql.Remove(sql.Length - 1, 1);

				// The literal ID has to stay equal to DataDefinitionsBase.Identifier if the key
				// column is ever renamed.
				sql.Append(" WHERE ID = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, correspondenceAttachment.Identifier);
			
				#endregion

				// Execute the CommandText.
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && (ex.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					DataAccessService.ClearParameters();
					// Nothing follows the retry in this method, so no return is needed. The
					// finally block clears the parameters again after the retry returns.
					Update(correspondenceAttachment, false);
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
		
		#region Load Method(s)

		/// <summary>
		/// Gets one <see cref="CorrespondenceAttachment"/> instance from the data source, according to the identifier and the loadSpan of the specified instance.
		/// </summary>
		/// <param name="correspondenceAttachment">The instance to be filled.</param>
		/// <exception cref="ArgumentNullException"><paramref name="correspondenceAttachment"/> is null (Nothing in Microsoft Visual Basic).</exception>
		/// <exception cref="EntryNotFoundException">No entry was found for the identifier.</exception>
		/// <returns>The filled instance of the <see cref="CorrespondenceAttachment"/> class.</returns>
		protected CorrespondenceAttachment Load(CorrespondenceAttachmentBase correspondenceAttachment)
		{
			#region Argument Validation
			
			ValidateEntity(correspondenceAttachment, "correspondenceAttachment");

			#endregion

			EntityQuery query = new EntityQuery();
			// The filter refers to @identifier. That parameter is added just below, before the
			// reader runs, and the finally block removes it.
			query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, correspondenceAttachment.Identifier);
				return Load(correspondenceAttachment, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Gets one <see cref="CorrespondenceAttachment"/> instance from the data source, according to the specified filter and the loadSpan of the specified instance.
		/// </summary>
		/// <param name="correspondenceAttachment">The instance to be filled.</param>
		/// <param name="entityQuery">Defines the additional filters to use when querying the data source.</param>
		/// <exception cref="ArgumentNullException"><paramref name="correspondenceAttachment"/> is null (Nothing in Microsoft Visual Basic).</exception>
		/// <exception cref="EntryNotFoundException">No entry was found.</exception>
		/// <returns>The filled instance of the <see cref="CorrespondenceAttachment"/> class.</returns>
		protected CorrespondenceAttachment Load(CorrespondenceAttachmentBase correspondenceAttachment, EntityQuery entityQuery)
		{
			return Load(correspondenceAttachment, entityQuery, true);
		}

		private CorrespondenceAttachment Load(CorrespondenceAttachmentBase correspondenceAttachment, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			#region Argument Validation
			
			ValidateEntity(correspondenceAttachment, "correspondenceAttachment");

			#endregion

			IDataReader reader = null;

			try
			{
				reader = GetReader(correspondenceAttachment.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// Only the first row is used. The cast requires the instance to be a
					// CorrespondenceAttachment; any other CorrespondenceAttachmentBase passed in
					// through Fill fails here with an InvalidCastException.
					return LoadFromReader((CorrespondenceAttachment)correspondenceAttachment, reader);
				}
				else
				{
					// An empty result is an error on this path. The loadSpan overload of Load
					// returns null for the same case.
					EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					entryNotFoundException.AdditionalInformation.Add("Identifier", correspondenceAttachment.Identifier.ToString());

					throw entryNotFoundException;
				}
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && (ex.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					// The open reader is closed before the retry opens a new one. After the retry
					// returns, the finally block of this frame calls Close on it once more.
					if (reader != null)
					{
						reader.Close();
					}

					return Load(correspondenceAttachment, entityQuery, false);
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
		/// Gets the first <see cref="CorrespondenceAttachment"/> instance from the data source, according to the specified filter and loadSpan.
		/// </summary>
		/// <param name="loadSpan">Indicates which optional values have to be fetched from the database.</param>
		/// <param name="entityQuery">Defines the additional filters to use when querying the data source.</param>
		/// <returns>Null if no entry found, otherwise an instance of the <see cref="CorrespondenceAttachment"/> class.</returns>
		protected CorrespondenceAttachment Load(CorrespondenceAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		private CorrespondenceAttachment Load(CorrespondenceAttachmentLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			#region Argument Validation
			
			ValidateLoadSpan(loadSpan, "loadSpan");

			#endregion

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The entity is built from the identifier column, which GetColumnsToSelect
					// always includes. A NULL identifier becomes 0.
					CorrespondenceAttachment correspondenceAttachment = new CorrespondenceAttachment(
						DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0),
						loadSpan);

					return LoadFromReader(correspondenceAttachment, reader);
				}

				// Returns null when no row matches, instead of throwing.
				return null;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && (ex.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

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

		#region LoadCollection Method(s)

		/// <summary>
		/// Gets a list of <see cref="CorrespondenceAttachment"/> instances.
		/// </summary>
		/// <param name="loadSpan">Indicates which optional values have to be fetched from the database.</param>
		/// <param name="entityQuery">Defines the additional filters to use when querying the data source.</param>
		/// <returns>A collection of <see cref="CorrespondenceAttachment"/> instances.</returns>
		protected virtual CorrespondenceAttachmentCollection LoadCollection(CorrespondenceAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// The query's SqlTimeout is used when a query is given. Without a query, 30 seconds is
			// used, the same as the ADO.NET default command timeout.
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		/// <summary>
		/// Gets a list of <see cref="CorrespondenceAttachment"/> instances.
		/// </summary>
		/// <param name="loadSpan">Indicates which optional values have to be fetched from the database.</param>
		/// <param name="entityQuery">Defines the additional filters to use when querying the data source.</param>
		/// <param name="commandTimeout">The time in seconds to wait for the command to execute.</param>
		/// <returns>A collection of <see cref="CorrespondenceAttachment"/> instances.</returns>
		protected virtual CorrespondenceAttachmentCollection LoadCollection(CorrespondenceAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		private CorrespondenceAttachmentCollection LoadCollection(CorrespondenceAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			#region Argument Validation
			
			ValidateLoadSpan(loadSpan, "loadSpan");

			#endregion

			IDataReader reader = null;
			CorrespondenceAttachmentCollection correspondenceAttachmentCollection = new CorrespondenceAttachmentCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				// An empty result returns an empty collection, never null. IsLoading is switched
				// on only when there is at least one row.
				if (reader != null && reader.Read())
				{
					correspondenceAttachmentCollection.IsLoading = true;
					CorrespondenceAttachment correspondenceAttachment = null;

					// The first Read has already moved to row one, so the loop body runs before
					// the next Read.
					do
					{
						correspondenceAttachment = new CorrespondenceAttachment(
							DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0),
							loadSpan);
						correspondenceAttachmentCollection.Add(LoadFromReader(correspondenceAttachment, reader));
					} while (reader.Read());
					correspondenceAttachmentCollection.IsLoading = false;
				}

				return correspondenceAttachmentCollection;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && (ex.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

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

		#region Collection Count method(s)
		
		/// <summary>
		/// Gets the number of instances returned by an entity query.
		/// </summary>
		/// <param name="entityQuery">Defines the additional filters to use when querying the data source.</param>
		/// <returns>The number of rows in the data that satisfy the EntityQuery.</returns>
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

		/// <summary>
		/// Gets the number of instances returned by an entity query.
		/// </summary>
		/// <param name="entityQuery">Defines the additional filters to use when querying the data source.</param>
		/// <param name="commandTimeout">The time in seconds to wait for the command to execute.</param>
		/// <returns>The number of rows in the data that satisfy the EntityQuery.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder selectCountSQL = new StringBuilder();
			// Counts all rows that match the join and where clause. StartRowIndex, MaximumRows and
			// the sort are not applied, so with paging on this is the total across all pages, not
			// the size of one page.
			selectCountSQL.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				selectCountSQL.Append(entityQuery.GetJoinStatement(null));
				// The where clause property names are turned into column names by
				// ResolvePropertyName, so an unknown name fails with NotSupportedException before
				// any SQL runs.
				selectCountSQL.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// COUNT returns an int, so the scalar is unboxed directly.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectCountSQL.ToString(), commandTimeout);
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && (ex.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					// No reader is open on this path, so the retry needs no cleanup.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		
		#endregion

		#region Helper Methods

		#region GetReader methods

		/// <summary>
		/// Gets an instance of <see cref="IDataReader"/>.
		/// </summary>
		/// <param name="loadSpan">Indicates which optional values have to be fetched from the database.</param>
		/// <param name="entityQuery">Defines the additional filters to use when querying the data source.</param>
		/// <returns>An instance of <see cref="IDataReader"/>.</returns>
		protected IDataReader GetReader(CorrespondenceAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// The single-row Load methods use this overload, so they always run with a 30-second
			// timeout regardless of the query's SqlTimeout.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Gets an instance of <see cref="IDataReader"/>.
		/// </summary>
		/// <param name="loadSpan">Indicates which optional values have to be fetched from the database.</param>
		/// <param name="entityQuery">Defines the additional filters to use when querying the data source.</param>
		/// <param name="commandTimeout">The time in seconds to wait for the command to execute.</param>
		/// <returns>An instance of <see cref="IDataReader"/>.</returns>
		protected IDataReader GetReader(CorrespondenceAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			#region Argument Validation
			
			ValidateLoadSpan(loadSpan, "loadSpan");

			#endregion

			IDataReader reader = null;
			string sql = GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, sql, out reader, commandTimeout);

			return reader;
		}

		#endregion

		#region LoadFromReader methods

		/// <summary>
		/// Loads the values of in internal property bag from the specified <see cref="IDataReader"/> instance, using the load span of the instance.
		/// </summary>
		/// <param name="correspondenceAttachment">The instance which has to be loaded.</param>
		/// <param name="reader">The reader to retrieve the values from.</param>
		/// <returns>The instance that has been loaded from the specified reader.</returns>
		protected CorrespondenceAttachment LoadFromReader(CorrespondenceAttachment correspondenceAttachment, IDataReader reader)
		{
			#region Argument Validation
			
			ValidateEntity(correspondenceAttachment, "correspondenceAttachment");

			#endregion
			
			// When LoadProperties is false, only the identifier set at construction is kept and
			// the instance is returned unchanged.
			if (correspondenceAttachment.LoadSpan.LoadProperties)
			{
				correspondenceAttachment.SetLoadingStatus(true);

				// A dirty property is never overwritten, so changes not yet saved survive a
				// reload. GetColumnsToSelect applies the same Load/Dirty test to decide which
				// columns to select, so the two conditions must stay identical or the reader will
				// be asked for a column that was not selected.
				if (correspondenceAttachment.LoadSpan.FileName.Load && (correspondenceAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty))
				{
					correspondenceAttachment.FileName = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileName, string.Empty);
				}

				if (correspondenceAttachment.LoadSpan.FileType.Load && (correspondenceAttachment.LoadSpan.FileType.State != LoadSpanState.Dirty))
				{
					correspondenceAttachment.FileType = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileType, string.Empty);
				}

				if (correspondenceAttachment.LoadSpan.FileSize.Load && (correspondenceAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty))
				{
					// The cast requires FILE_SIZE to be an int column. A NULL value becomes 0.
					correspondenceAttachment.FileSize = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileSize, 0);
				}

				if (correspondenceAttachment.LoadSpan.FileData.Load && (correspondenceAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty))
				{
					// A NULL value leaves FileData as null, not as an empty array.
					correspondenceAttachment.FileData = (byte[])DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileData, null);
				}

				if (correspondenceAttachment.LoadSpan.CorrespondenceGuid.Load && (correspondenceAttachment.LoadSpan.CorrespondenceGuid.State != LoadSpanState.Dirty))
				{
					correspondenceAttachment.CorrespondenceGuid = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CorrespondenceGuid, Guid.Empty);
				}

				correspondenceAttachment.SetLoadingStatus(false);
			}

			return correspondenceAttachment;
		}

		#endregion
		
		#region GetSelectStatement Methods

		/// <summary>
		/// Gets the select statement according to the LoadSpan parameter.
		/// </summary>
		/// <param name="loadSpan">Indicates which optional values have to be fetched from the database.</param>
		/// <param name="entityQuery">Defines the additional filters to use when querying the data source.</param>
		/// <returns>The select statement to be executed.</returns>
		protected string GetSelectStatement(CorrespondenceAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			#region Argument Validation
			
			ValidateLoadSpan(loadSpan, "loadSpan");

			#endregion

			StringBuilder selectSQL = new StringBuilder("SELECT ");

			string columnNames = GetColumnsToSelect(loadSpan);
			selectSQL.Append(columnNames);

			// With paging on, the row number is computed over the sort expression, or over the
			// identifier when no sort is given, so each page has a stable order.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				selectSQL.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectSQL.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					selectSQL.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}

				selectSQL.Append(") as RowNum");
			}

			selectSQL.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				selectSQL.Append(entityQuery.GetJoinStatement(null));
				selectSQL.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// ORDER BY is added only without paging. In the paged form this query becomes a
			// derived table, and SQL Server rejects ORDER BY in a derived table without TOP. The
			// order then lives inside ROW_NUMBER.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				selectSQL.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The inner query is wrapped and aliased with the table name itself, so the
				// table-qualified column names in columnNames still resolve in the outer SELECT.
				// RowNum is left out of the outer column list.
				selectSQL.Insert(0, string.Format("SELECT {0} FROM (", columnNames));
				// StartRowIndex is zero-based and RowNum starts at 1. For example, StartRowIndex
				// 20 and MaximumRows 10 give "BETWEEN 21 AND 30".
				selectSQL.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectSQL.ToString();
		}

		/// <summary>
		/// Gets a comma-delimited string containing the column names to be included in the query.
		/// </summary>
		/// <param name="loadSpan">Indicates which optional values have to be fetched from the database.</param>
		/// <returns>A concatenated string containing the needed columns to be included in the select query.</returns>
		protected string GetColumnsToSelect(CorrespondenceAttachmentLoadSpan loadSpan)
		{
			#region Build SQL String

			StringBuilder columnNames = new StringBuilder();

			// The identifier column is always selected because every reader path builds the entity
			// from it.
			columnNames.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (loadSpan.FileName.Load && (loadSpan.FileName.State != LoadSpanState.Dirty))
			{
				// Column names are bracketed and qualified with the table name, so joins added by
				// the entity query cannot make them ambiguous.
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileName);
			}

			if (loadSpan.FileType.Load && (loadSpan.FileType.State != LoadSpanState.Dirty))
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileType);
			}

			if (loadSpan.FileSize.Load && (loadSpan.FileSize.State != LoadSpanState.Dirty))
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileSize);
			}

			if (loadSpan.FileData.Load && (loadSpan.FileData.State != LoadSpanState.Dirty))
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileData);
			}

			if (loadSpan.CorrespondenceGuid.Load && (loadSpan.CorrespondenceGuid.State != LoadSpanState.Dirty))
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CorrespondenceGuid);
			}

			return columnNames.ToString();
			
			#endregion
		}

		#endregion
		
		#endregion

		#region Data Definition Classes

		/// <summary>
		/// Maps entity properties to the SQL table and column names. These constants are written
		/// directly into SQL text. CorrespondenceGuid maps to EMAIL_MESSAGE_GUID.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Table name

			public const string Table = "EMAIL_ATTACHMENTS";
			
			#endregion

			#region Column names

			/// <summary>
			/// Represents the schema column name of the <b>Identifier</b> property.
			/// </summary>
			public const string Identifier = "ID";
			/// <summary>
			/// Represents the schema column name of the <b>FileName</b> property.
			/// </summary>
			public const string FileName = "FILE_NAME";
			/// <summary>
			/// Represents the schema column name of the <b>FileType</b> property.
			/// </summary>
			public const string FileType = "FILE_TYPE";
			/// <summary>
			/// Represents the schema column name of the <b>FileSize</b> property.
			/// </summary>
			public const string FileSize = "FILE_SIZE";
			/// <summary>
			/// Represents the schema column name of the <b>FileData</b> property.
			/// </summary>
			public const string FileData = "FILE_DATA";
			/// <summary>
			/// Represents the schema column name of the <b>CorrespondenceGuid</b> property.
			/// </summary>
			public const string CorrespondenceGuid = "EMAIL_MESSAGE_GUID";

			/// <summary>
			/// Resolves the name of an entity property to a database table column name.
			/// </summary>
			/// <param name="valueContainingPropertyName">A string containing the value of the property to be resolved.</param>
			/// <param name="tableAlias">An optional table alias that will be used in the resolved name.</param>
			/// <returns>An instance of System.String.</returns>
			/// <exception cref="NotSupportedException">The property is unknown.</exception>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// With no alias given, names are qualified with the table name, which matches the
				// columns built by GetColumnsToSelect.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string prefix = tableAlias + ".";

				// Accepts either the bare property name or the name followed by a space, as in a
				// sort term. For example, "FileSize DESC" becomes "EMAIL_ATTACHMENTS.FILE_SIZE
				// DESC". Replace changes every occurrence of the name in the string.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", prefix + Identifier);
				}
				else if (valueContainingPropertyName.Equals("FileName") || valueContainingPropertyName.StartsWith("FileName "))
				{
					return valueContainingPropertyName.Replace("FileName", prefix + FileName);
				}
				else if (valueContainingPropertyName.Equals("FileType") || valueContainingPropertyName.StartsWith("FileType "))
				{
					return valueContainingPropertyName.Replace("FileType", prefix + FileType);
				}
				else if (valueContainingPropertyName.Equals("FileSize") || valueContainingPropertyName.StartsWith("FileSize "))
				{
					return valueContainingPropertyName.Replace("FileSize", prefix + FileSize);
				}
				else if (valueContainingPropertyName.Equals("FileData") || valueContainingPropertyName.StartsWith("FileData "))
				{
					return valueContainingPropertyName.Replace("FileData", prefix + FileData);
				}
				else if (valueContainingPropertyName.Equals("CorrespondenceGuid") || valueContainingPropertyName.StartsWith("CorrespondenceGuid "))
				{
					return valueContainingPropertyName.Replace("CorrespondenceGuid", prefix + CorrespondenceGuid);
				}

				// Any other property name is rejected. A null input fails earlier, at Equals, with
				// a NullReferenceException.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", (valueContainingPropertyName)));
			}
			
			#endregion

			#region Column Infos

			/// <summary>
			/// Represents the schema informations of the <b>Identifier</b> property.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
			/// <summary>
			/// Represents the schema informations of the <b>FileName</b> property.
			/// </summary>
			public static readonly ColumnInfo FileNameColumn = new ColumnInfo(FileName, ParameterType.StringFixedLength, 255);
			/// <summary>
			/// Represents the schema informations of the <b>FileType</b> property.
			/// </summary>
			public static readonly ColumnInfo FileTypeColumn = new ColumnInfo(FileType, ParameterType.StringFixedLength, 255);
			/// <summary>
			/// Represents the schema informations of the <b>FileSize</b> property.
			/// </summary>
			public static readonly ColumnInfo FileSizeColumn = new ColumnInfo(FileSize, ParameterType.Int32, 4);
			/// <summary>
			/// Represents the schema informations of the <b>FileData</b> property.
			/// </summary>
			public static readonly ColumnInfo FileDataColumn = new ColumnInfo(FileData, ParameterType.Object);
			/// <summary>
			/// Represents the schema informations of the <b>CorrespondenceGuid</b> property.
			/// </summary>
			public static readonly ColumnInfo CorrespondenceGuidColumn = new ColumnInfo(CorrespondenceGuid, ParameterType.Guid, 16);

			#endregion
		}
		#endregion
	}
}
#pragma warning restore 1591

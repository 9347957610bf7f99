/*
 * Persists ChangeTemplateAttachment entities to the CHANGE_TEMPLATES_ATTACHMENTS table using SQL
 * text built at run time. Insert and Update write only the properties whose load-span state is
 * Dirty. The Load and LoadCollection paths select only the columns the load span asks for that are
 * not dirty, and GetSelectStatement, GetColumnsToSelect and LoadFromReader all apply that same
 * column rule. Values travel through the shared DataAccessService parameter list, which is filled
 * before a statement runs and cleared in finally blocks. The Insert, Update, Load, LoadCollection
 * and GetCollectionCount paths each retry once, with a logged warning, when a SqlException
 * numbered 1205 occurs.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Xml.Serialization;
using System.Workflow.Runtime;

using Fenvolia.Exceptions;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// The abstract class <c>ChangeTemplateAttachmentProviderBase</c>
	/// provides base functionality for persisting <c>ChangeTemplateAttachment</c> entities to the underlying data store.
	/// <para/>
	/// This class is generated. To customize its functionality, extend <c>ChangeTemplateAttachmentProviderBase</c>.
	/// </summary>
	internal abstract class ChangeTemplateAttachmentProviderBase: ProviderBase
	{

		#region Fill Methods

		/// <summary>
		/// Builds a fresh entity for the identifier and load span, then loads it through the
		/// single-entity Load. That Load throws EntryNotFoundException when no row matches, so this
		/// method never returns null.
		/// </summary>
		internal virtual ChangeTemplateAttachment Get(System.Int32 identifier, ChangeTemplateAttachmentLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ChangeTemplateAttachment changeTemplateAttachment = new ChangeTemplateAttachment(identifier, loadSpan);
			// The cast selects the Load overload that takes an entity and binds its Identifier as
			// @identifier. Without it, the overload taking a load span and query would be chosen
			// instead.
			return Load((Entities.Generated.ChangeTemplateAttachmentBase)changeTemplateAttachment);
		}

		/// <summary>
		/// Fills an existing entity in place and discards Load's return value. The argument must
		/// actually be a ChangeTemplateAttachment, because the three-argument Load casts it to one
		/// before reading columns.
		/// </summary>
		internal virtual void Fill(Entities.Generated.ChangeTemplateAttachmentBase changeTemplateAttachment)
		{
			Load(changeTemplateAttachment);
		}

		#endregion Fill Methods

		#region Insert Methods

		internal virtual void Insert(ChangeTemplateAttachment changeTemplateAttachment)
		{
			// The public entry always allows one retry. The private overload turns the retry off
			// for the second attempt, so recursion is limited to one extra call.
			Insert(changeTemplateAttachment, true); //Insert the entity, and Retry on SQL Exceptions.
		}

		private void Insert(ChangeTemplateAttachment changeTemplateAttachment, bool reTryOnSqlException)
		{
			ValidateEntity(changeTemplateAttachment, "changeTemplateAttachment", false);
			ValidateLoadSpan(changeTemplateAttachment.LoadSpan, "changeTemplateAttachment.LoadSpan");

			// Keeps 0 unless the output parameter is read back after a successful execute.
			System.Int32 returnedIdentifier = 0;

			try
			{
				StringBuilder sqlStatement = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);

				// A column is added only when its state is Dirty. When nothing is dirty, the
				// statement falls back to DEFAULT VALUES so the row still gets an identity.
				if (changeTemplateAttachment.LoadSpan.IsDirty)
				{
					sqlStatement.Append(" (");
					StringBuilder valuesClause = new StringBuilder(" VALUES (");

					if (changeTemplateAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
					{
						if (changeTemplateAttachment.FileName == null)
						{
							// A null string is sent as DBNull.Value, so the column is stored as
							// NULL rather than as an empty string.
							DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, changeTemplateAttachment.FileName);
						}

						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.FileName);
						valuesClause.Append("@FileName,");
					}

					if (changeTemplateAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
					{
						if (changeTemplateAttachment.FileType == null)
						{
							DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, changeTemplateAttachment.FileType);
						}

						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.FileType);
						valuesClause.Append("@FileType,");
					}

					if (changeTemplateAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
					{
						// FileSize has no null branch. Its value is always sent as it stands.
						DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, changeTemplateAttachment.FileSize);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.FileSize);
						valuesClause.Append("@FileSize,");
					}

					if (changeTemplateAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
					{
						if (changeTemplateAttachment.FileData == null)
						{
							DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, changeTemplateAttachment.FileData);
						}

						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.FileData);
						valuesClause.Append("@FileData,");
					}

					if (changeTemplateAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
					{
						// Guid.Empty is written as NULL. Loading later passes Guid.Empty as the
						// fallback for this column.
						if (changeTemplateAttachment.Guid == Guid.Empty)
						{
							DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, changeTemplateAttachment.Guid);
						}

						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.Guid);
						valuesClause.Append("@Guid,");
					}

					// Each column and placeholder was appended with a trailing comma, so the last
					// one is stripped here. For example, with only FileName and FileSize dirty the
					// statement becomes "INSERT INTO CHANGE_TEMPLATES_ATTACHMENTS
					// ([FILE_NAME],[FILE_SIZE]) VALUES (@FileName,@FileSize)".
					sqlStatement.Remove(sqlStatement.Length - 1, 1);
					valuesClause.Remove(valuesClause.Length - 1, 1);
					valuesClause.Append(")");

					sqlStatement.Append(")");
					sqlStatement.Append(valuesClause.ToString());
				}
				else
				{
					sqlStatement.Append(" DEFAULT VALUES");
				}

				// Declares an integer output parameter. The appended SET assigns it
				// SCOPE_IDENTITY(), the identity value generated by this INSERT in the same batch.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Integer, 4);
				sqlStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
				// Reads the new identity, which is applied to the entity only after the try block
				// succeeds.
				DataAccessService.GetParameterValue("@identifier", out returnedIdentifier);
			}
			catch (SqlException ex)
			{
				// Only number 1205 on the first attempt is retried. Any other SqlException, or a
				// repeated failure on the retry, is rethrown to the caller.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					// Parameters are cleared before the retry because the recursive call adds the
					// same names again.
					DataAccessService.ClearParameters();
					Insert(changeTemplateAttachment, false);
					// The return matters. The recursive call has already set the identifier, and
					// falling through would call SetIdentifier again with 0 from this frame.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, failure and retry alike, so no parameters leak into the next
				// statement that uses DataAccessService.
				DataAccessService.ClearParameters();
			}

			// Assigns the database-generated key to the entity, so later Update and Load calls can
			// address the row through @identifier.
			changeTemplateAttachment.SetIdentifier(returnedIdentifier);
		}

		#endregion Insert Methods

		#region Update Methods

		internal virtual void Update(ChangeTemplateAttachment changeTemplateAttachment)
		{
			// The public entry always allows one retry. The private overload is called with false
			// on the retry, so it runs at most twice.
			Update(changeTemplateAttachment, true); //Update the entity, and Retry on SQL Exceptions.
		}

		private void Update(ChangeTemplateAttachment changeTemplateAttachment, bool reTryOnSqlException)
		{
			ValidateEntity(changeTemplateAttachment, "changeTemplateAttachment");
			ValidateLoadSpan(changeTemplateAttachment.LoadSpan, "changeTemplateAttachment.LoadSpan");

			//If the ChangeTemplateAttachment object has no dirty base properties, there is no need to do the database update.
			if (!changeTemplateAttachment.LoadSpan.IsBaseDirty)
			{
				return;
			}

			// SET is followed by one "[column] = @param," fragment per dirty property. For
			// example, with only FileSize dirty the finished text is "UPDATE
			// CHANGE_TEMPLATES_ATTACHMENTS SET [FILE_SIZE] = @FileSize WHERE ID = @identifier".
			StringBuilder sqlStatement = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");

			try
			{
				if (changeTemplateAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
				{
					// FileName and FileType pass their values directly, while FileData and Guid
					// below map null and Guid.Empty to DBNull.Value.
					DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, changeTemplateAttachment.FileName);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileName, " = @FileName,");
				}

				if (changeTemplateAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, changeTemplateAttachment.FileType);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileType, " = @FileType,");
				}

				if (changeTemplateAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, changeTemplateAttachment.FileSize);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileSize, " = @FileSize,");
				}

				if (changeTemplateAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
				{
					if (changeTemplateAttachment.FileData == null)
					{
						DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, changeTemplateAttachment.FileData);
					}

					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileData, " = @FileData,");
				}

				if (changeTemplateAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
				{
					if (changeTemplateAttachment.Guid == Guid.Empty)
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, changeTemplateAttachment.Guid);
					}

					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Guid, " = @Guid,");
				}

				// Strips the trailing comma from the last SET fragment before the WHERE clause is
				// appended.
				sqlStatement.Remove(sqlStatement.Length - 1, 1);
				sqlStatement.Append(" WHERE " + DataDefinitionsBase.Identifier + " = @identifier");

				// The row is located by the entity's current Identifier, so the entity must
				// already carry the key assigned by Insert or Load.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeTemplateAttachment.Identifier);

				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
			}
			catch (SqlException ex)
			{
				// Only number 1205 on the first attempt leads to a retry. Nothing follows the
				// retry in this method, so no return is needed after it.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					// Cleared so the recursive call can add the same parameter names again. The
					// finally block then clears them once more after the retry finishes.
					DataAccessService.ClearParameters();
					Update(changeTemplateAttachment, false);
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

		#endregion Update Methods

		#region Load Methods

		protected ChangeTemplateAttachment Load(Entities.Generated.ChangeTemplateAttachmentBase changeTemplateAttachment)
		{
			ValidateEntity(changeTemplateAttachment, "changeTemplateAttachment");

			EntityQuery entityQuery = new EntityQuery();
			// The condition is qualified with the table name, for example
			// "CHANGE_TEMPLATES_ATTACHMENTS.ID = @identifier", matching the column names used in
			// GetSelectStatement.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeTemplateAttachment.Identifier);

				return Load(changeTemplateAttachment, entityQuery);
			}
			finally
			{
				// The parameter stays in place for the whole call, including a retry inside the
				// three-argument Load. It is removed only here, afterwards.
				DataAccessService.ClearParameters();
			}
		}

		protected ChangeTemplateAttachment Load(Entities.Generated.ChangeTemplateAttachmentBase changeTemplateAttachment, EntityQuery entityQuery)
		{
			return Load(changeTemplateAttachment, entityQuery, true);
		}

		/// <summary>
		/// Reads the first row only. Any further rows returned by the query are ignored.
		/// </summary>
		private ChangeTemplateAttachment Load(Entities.Generated.ChangeTemplateAttachmentBase changeTemplateAttachment, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(changeTemplateAttachment, "changeTemplateAttachment");

			IDataReader dataReader = null;

			try
			{
				dataReader = GetReader(changeTemplateAttachment.LoadSpan, entityQuery);

				// An empty result throws instead of returning null. The exception carries the
				// Identifier so the caller can tell which key was missing.
				if ((dataReader != null) && (dataReader.Read()))
				{
					// Fills the caller's own instance rather than a new one, so the returned
					// object is the same entity that was passed in.
					return LoadFromReader((ChangeTemplateAttachment)changeTemplateAttachment, dataReader);
				}
				else
				{
					EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					ex.AdditionalInformation.Add("Identifier", changeTemplateAttachment.Identifier.ToString());
					throw ex;
				}
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					// The reader is closed before the retry opens a new one. Parameters are not
					// cleared here, so the @identifier bound by the caller is reused on the second
					// attempt.
					if (dataReader != null)
					{
						dataReader.Close();
					}

					return Load(changeTemplateAttachment, entityQuery, false);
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
		/// Unlike the entity overload, this one builds the entity from the row's identifier and
		/// returns null when nothing matches.
		/// </summary>
		protected ChangeTemplateAttachment Load(ChangeTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		private ChangeTemplateAttachment Load(ChangeTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader dataReader = null;

			try
			{
				dataReader = GetReader(loadSpan, entityQuery);

				if ((dataReader != null) && (dataReader.Read()))
				{
					// Reads the ID column, with a fallback of 0, to construct the entity. This
					// works because GetColumnsToSelect always puts the identifier first in the
					// select list.
					return LoadFromReader(new ChangeTemplateAttachment(DataAccessHelper.GetValueFromReader(dataReader, DataDefinitionsBase.Identifier, 0), loadSpan), dataReader);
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
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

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

		#endregion Load Methods

		#region LoadCollection Methods

		/// <summary>
		/// The command timeout comes from the query's SqlTimeout. With no query it is 30 seconds,
		/// and the load span alone then decides the columns, with no filter or paging.
		/// </summary>
		protected virtual ChangeTemplateAttachmentCollection LoadCollection(ChangeTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			//Use the sqlTimeout of the entityQuery, otherwise the default command timeout of 30 seconds.
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		protected virtual ChangeTemplateAttachmentCollection LoadCollection(ChangeTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		private ChangeTemplateAttachmentCollection LoadCollection(ChangeTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader dataReader = null;

			// The collection is created before the read, so an empty result yields an empty
			// collection rather than null.
			ChangeTemplateAttachmentCollection changeTemplateAttachmentCollection = new ChangeTemplateAttachmentCollection();

			try
			{
				dataReader = GetReader(loadSpan, entityQuery, commandTimeout);

				// Read() is called once here to test for rows, so the do/while processes that
				// first row before reading the next.
				if ((dataReader != null) && (dataReader.Read()))
				{
					// IsLoading is true only while rows are being added and is reset to false
					// after the last one.
					changeTemplateAttachmentCollection.IsLoading = true;

					ChangeTemplateAttachment changeTemplateAttachmentTemp = null;
					do
					{
						changeTemplateAttachmentTemp = new ChangeTemplateAttachment(DataAccessHelper.GetValueFromReader(dataReader, DataDefinitionsBase.Identifier, 0), loadSpan);
						changeTemplateAttachmentCollection.Add(LoadFromReader(changeTemplateAttachmentTemp, dataReader));

					} while (dataReader.Read());

					changeTemplateAttachmentCollection.IsLoading = false;
				}

				return changeTemplateAttachmentCollection;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					if (dataReader != null)
					{
						dataReader.Close();
					}

					// Retries with the same timeout. The retry starts from a new, empty
					// collection, so rows added during the failed attempt are not carried over.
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

		/// <summary>
		/// Counts matching rows with the same joins and where clause that GetSelectStatement uses.
		/// Paging and sorting are ignored. Without a query it counts every row in the table with a
		/// 30-second timeout.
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
			StringBuilder sqlStatement = new StringBuilder();
			// Produces, for example, "SELECT COUNT(CHANGE_TEMPLATES_ATTACHMENTS.ID) FROM
			// CHANGE_TEMPLATES_ATTACHMENTS" followed by any joins and the resolved where clause.
			sqlStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				sqlStatement.Append(entityQuery.GetJoinStatement(null));
				sqlStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// The scalar is cast straight to Int32, since COUNT returns an int.
				return (System.Int32)DataAccessService.ExecuteScalar(CommandType.Text, sqlStatement.ToString(), commandTimeout);
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					// The retry reuses the same SQL text and timeout, and passes false so it runs
					// at most twice.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		#endregion LoadCollection Methods

		#region DataReader Methods

		/// <summary>
		/// Always uses a 30-second timeout, whatever the query's SqlTimeout is. The single-entity
		/// Load paths rely on this overload.
		/// </summary>
		protected IDataReader GetReader(ChangeTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}

		protected IDataReader GetReader(ChangeTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader dataReader = null;
			string sqlStatement = GetSelectStatement(loadSpan, entityQuery);
			// The caller owns the returned reader and must close it. Every Load and LoadCollection
			// path here does this in a finally block.
			DataAccessService.Execute(CommandType.Text, sqlStatement, out dataReader, commandTimeout);

			return dataReader;
		}

		/// <summary>
		/// Copies the selected columns into the entity's properties. It applies the same Load and
		/// not-Dirty test as GetColumnsToSelect, so it only reads columns that the select statement
		/// included.
		/// </summary>
		protected ChangeTemplateAttachment LoadFromReader(ChangeTemplateAttachment changeTemplateAttachment, IDataReader reader)
		{
			ValidateEntity(changeTemplateAttachment, "changeTemplateAttachment");

			// When LoadProperties is false, the entity is returned with only the identifier it was
			// constructed with.
			if (changeTemplateAttachment.LoadSpan.LoadProperties)
			{
				changeTemplateAttachment.SetLoadingStatus(true);

				// Dirty properties are skipped so unsaved changes on the entity are not
				// overwritten by stored values.
				if (changeTemplateAttachment.LoadSpan.FileName.Load && changeTemplateAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty)
				{
					// The third argument is the fallback passed to GetValueFromReader for this
					// column: empty strings for names and types, 0 for size, null for data and
					// Guid.Empty for the guid.
					changeTemplateAttachment.FileName = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileName, string.Empty);
				}

				if (changeTemplateAttachment.LoadSpan.FileType.Load && changeTemplateAttachment.LoadSpan.FileType.State != LoadSpanState.Dirty)
				{
					changeTemplateAttachment.FileType = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileType, string.Empty);
				}

				if (changeTemplateAttachment.LoadSpan.FileSize.Load && changeTemplateAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty)
				{
					changeTemplateAttachment.FileSize = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileSize, 0);
				}

				if (changeTemplateAttachment.LoadSpan.FileData.Load && changeTemplateAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty)
				{
					changeTemplateAttachment.FileData = (System.Byte[])DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileData, null);
				}

				if (changeTemplateAttachment.LoadSpan.Guid.Load && changeTemplateAttachment.LoadSpan.Guid.State != LoadSpanState.Dirty)
				{
					changeTemplateAttachment.Guid = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Guid, Guid.Empty);
				}

				// SetLoadingStatus(true) and SetLoadingStatus(false) bracket all the property
				// assignments above.
				changeTemplateAttachment.SetLoadingStatus(false);
			}

			return changeTemplateAttachment;
		}

		protected string GetSelectStatement(ChangeTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			//Columns of the ChangeTemplateAttachment entity.
			StringBuilder sqlStatement = new StringBuilder("SELECT ");
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			sqlStatement.Append(columnsToSelect);

			//Add the RowNum column if the query results are to be paginated.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// With paging, the row numbers follow the query's sort expression, or the table's
				// ID column when no sort is given. The sort is therefore applied inside OVER and
				// not in a separate ORDER BY.
				sqlStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sqlStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					sqlStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}

				sqlStatement.Append(") as RowNum");
			}

			//From
			sqlStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			//Additional joins and the Where clause.
			if (entityQuery != null)
			{
				sqlStatement.Append(entityQuery.GetJoinStatement(null));
				// The resolver maps property names such as FileName to qualified column names like
				// CHANGE_TEMPLATES_ATTACHMENTS.FILE_NAME.
				sqlStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			//Add the ORDER BY statement if the query results are not paginated.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				// Skipped when paging is enabled, because the ordering has already been placed
				// inside ROW_NUMBER and the outer query orders by RowNum.
				sqlStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			//Complete the SQL query if the paging is enabled.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Wraps the inner query as a derived table aliased with the table's own name, so
				// the table-qualified names in columnsToSelect still resolve in the outer SELECT.
				sqlStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// The StartRowIndex is zero-based while RowNum starts at 1. For example,
				// StartRowIndex 20 and MaximumRows 10 give "RowNum BETWEEN 21 AND 30", which is
				// ten rows.
				sqlStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sqlStatement.ToString();
		}

		protected string GetColumnsToSelect(ChangeTemplateAttachmentLoadSpan loadSpan)
		{
			StringBuilder sqlStatementFragument = new StringBuilder();

			// The identifier column is always selected first, because the Load and LoadCollection
			// paths construct entities from it even when no other column is requested.
			sqlStatementFragument.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// Matches the condition in LoadFromReader. If the two conditions diverged,
			// LoadFromReader would ask the reader for a column that was never selected.
			if (loadSpan.FileName.Load && loadSpan.FileName.State != LoadSpanState.Dirty)
			{
				sqlStatementFragument.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileName);
			}

			if (loadSpan.FileType.Load && loadSpan.FileType.State != LoadSpanState.Dirty)
			{
				sqlStatementFragument.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileType);
			}

			if (loadSpan.FileSize.Load && loadSpan.FileSize.State != LoadSpanState.Dirty)
			{
				sqlStatementFragument.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileSize);
			}

			if (loadSpan.FileData.Load && loadSpan.FileData.State != LoadSpanState.Dirty)
			{
				sqlStatementFragument.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileData);
			}

			if (loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpanState.Dirty)
			{
				sqlStatementFragument.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);
			}

			return sqlStatementFragument.ToString();
		}

		#endregion DataReader Methods

		#region Constructors

		/// <summary>
		/// The constructor is protected and empty, so instances come only from derived provider
		/// classes.
		/// </summary>
		protected ChangeTemplateAttachmentProviderBase()
		{
		}

		#endregion Constructors

		#region Data Definition Classes

		/// <summary>
		/// The internal class <c>DataDefinitionsBase</c> is used to centrally define the table and column names of the database table.
		/// </summary>
		internal class DataDefinitionsBase
		{
			//Table
			public const string Table = "CHANGE_TEMPLATES_ATTACHMENTS";

			//ColumnNames
			public const string Identifier = "ID";
			/// <summary>
			/// Column names appear in brackets when building INSERT, UPDATE and select lists, and
			/// without brackets in the WHERE and COUNT clauses.
			/// </summary>
			public const string FileName = "FILE_NAME";
			public const string FileType = "FILE_TYPE";
			public const string FileSize = "FILE_SIZE";
			public const string FileData = "FILE_DATA";
			public const string Guid = "GUID";

			//Property Names to Column Name Mappings
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// An empty or null alias falls back to the table name, so "FileName DESC" with no
				// alias becomes "CHANGE_TEMPLATES_ATTACHMENTS.FILE_NAME DESC".
				if (String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string fullyQualifiedTableAndColumn = tableAlias + ".";

				// A name matches only when it stands alone or is followed by a space, as in a sort
				// direction. Replace then swaps every occurrence of the property name in the
				// value.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", fullyQualifiedTableAndColumn + Identifier);
				}

				if (valueContainingPropertyName.Equals("FileName") || valueContainingPropertyName.StartsWith("FileName "))
				{
					return valueContainingPropertyName.Replace("FileName", fullyQualifiedTableAndColumn + FileName);
				}

				if (valueContainingPropertyName.Equals("FileType") || valueContainingPropertyName.StartsWith("FileType "))
				{
					return valueContainingPropertyName.Replace("FileType", fullyQualifiedTableAndColumn + FileType);
				}

				if (valueContainingPropertyName.Equals("FileSize") || valueContainingPropertyName.StartsWith("FileSize "))
				{
					return valueContainingPropertyName.Replace("FileSize", fullyQualifiedTableAndColumn + FileSize);
				}

				if (valueContainingPropertyName.Equals("FileData") || valueContainingPropertyName.StartsWith("FileData "))
				{
					return valueContainingPropertyName.Replace("FileData", fullyQualifiedTableAndColumn + FileData);
				}

				if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
				{
					return valueContainingPropertyName.Replace("Guid", fullyQualifiedTableAndColumn + Guid);
				}

				// A value that starts with none of the six property names is rejected rather than
				// passed into the SQL text.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			//Columns
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Integer);
			/// <summary>
			/// Both string columns are declared with size 255, FileSize as a 4-byte integer and the
			/// guid as 16 bytes. The identifier and binary columns are given no size.
			/// </summary>
			public static readonly ColumnInfo FileNameColumn = new ColumnInfo(FileName, ParameterType.String, 255);
			public static readonly ColumnInfo FileTypeColumn = new ColumnInfo(FileType, ParameterType.String, 255);
			public static readonly ColumnInfo FileSizeColumn = new ColumnInfo(FileSize, ParameterType.Integer, 4);
			public static readonly ColumnInfo FileDataColumn = new ColumnInfo(FileData, ParameterType.Binary);
			public static readonly ColumnInfo GuidColumn = new ColumnInfo(Guid, ParameterType.Guid, 16);
		}

		#endregion Data Definition Classes
	}
}

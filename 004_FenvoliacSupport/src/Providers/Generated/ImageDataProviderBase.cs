/*
 * Reads and writes rows of the IMAGE_DATA table for ImageData entities, building SQL text at run
 * time from each entity's load span. The load span decides which columns are read, and which
 * columns are written: only Dirty ones. Every statement goes through the shared DataAccessService,
 * whose parameters build up until ClearParameters is called, so each method adds its parameters
 * before executing and clears them in a finally block. Reads go from GetSelectStatement to
 * GetReader to LoadFromReader. Most calls retry once when SQL Server reports error 1205, then
 * rethrow.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Fenvolia.LoggingManagement;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// ImageDataProviderBase
	/// </summary>
	internal abstract class ImageDataProviderBase : ProviderBase
	{
		#region Primary Methods for Interaction with Entity
		
		/// <summary>
		/// Creates an entity holding only the identifier and span, then fills it from the row with
		/// that ID; a missing row raises EntryNotFoundException from Load.
		/// </summary>
		internal virtual ImageData Get(int identifier, ImageDataLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ImageData entity = new ImageData(identifier, loadSpan);
			return this.Load(entity);
		}
		
		/// <summary>
		/// Fills the given entity in place; the entity returned by Load is the same object, so it
		/// is dropped.
		/// </summary>
		internal virtual void Fill(ImageDataBase imageData)
		{
			this.Load(imageData);		
		}

		/// <summary>
		/// Public entry point; allows one retry after error 1205.
		/// </summary>
		internal virtual void Insert(ImageData imageData)
		{
			Insert(imageData, true);
		}

		/// <summary>
		/// The retry flag is true on the first call and false on the recursive retry, so a second
		/// 1205 error is rethrown.
		/// </summary>
		private void Insert(ImageData imageData, bool reTryOnSqlException)
		{
			ValidateEntity(imageData, "imageData", false);
			ValidateLoadSpan(imageData.LoadSpan, "imageData.LoadSpan");
			// Stays 0 until the output parameter is read after the statement runs.
			int identifier = 0;
			try
			{
				StringBuilder insertStatement = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);
				// Column and value lists are built side by side, each dirty field adding "[COL],"
				// and "@Param,". With only Name and Size dirty this gives "INSERT INTO IMAGE_DATA
				// ([NAME],[SIZE]) VALUES (@Name,@Size)".
				if (imageData.LoadSpan.IsDirty)
				{
					insertStatement.Append(" (");
					StringBuilder valueStatement = new StringBuilder(" VALUES (");
					if (imageData.LoadSpan.Name.State == LoadSpanState.Dirty)
					{
					    // A null reference string is sent as DBNull so the column is stored as SQL
					    // NULL.
					    if(imageData.Name == null)
	                    {
	                        DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
	                    }
	                    else
	                    {
						DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, imageData.Name);
					    }
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Name);
						valueStatement.Append("@Name,");
					}

					if (imageData.LoadSpan.MimeType.State == LoadSpanState.Dirty)
					{
					    if(imageData.MimeType == null)
	                    {
	                        DataAccessService.AddParameter("@MimeType", DataDefinitionsBase.MimeTypeColumn, DBNull.Value);
	                    }
	                    else
	                    {
						DataAccessService.AddParameter("@MimeType", DataDefinitionsBase.MimeTypeColumn, imageData.MimeType);
					    }
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.MimeType);
						valueStatement.Append("@MimeType,");
					}

					// Value-type fields cannot be null, so they are passed straight through.
					if (imageData.LoadSpan.IsDirectory.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@IsDirectory", DataDefinitionsBase.IsDirectoryColumn, imageData.IsDirectory);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.IsDirectory);
						valueStatement.Append("@IsDirectory,");
					}

					if (imageData.LoadSpan.IsAvailableToEud.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@IsAvailableToEud", DataDefinitionsBase.IsAvailableToEudColumn, imageData.IsAvailableToEud);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.IsAvailableToEud);
						valueStatement.Append("@IsAvailableToEud,");
					}

					if (imageData.LoadSpan.Size.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Size", DataDefinitionsBase.SizeColumn, imageData.Size);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Size);
						valueStatement.Append("@Size,");
					}

					if (imageData.LoadSpan.Content.State == LoadSpanState.Dirty)
					{
					    if(imageData.Content == null)
	                    {
	                        DataAccessService.AddParameter("@Content", DataDefinitionsBase.ContentColumn, DBNull.Value);
	                    }
	                    else
	                    {
						DataAccessService.AddParameter("@Content", DataDefinitionsBase.ContentColumn, imageData.Content);
					    }
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Content);
						valueStatement.Append("@Content,");
					}

					if (imageData.LoadSpan.Parent.State == LoadSpanState.Dirty)
					{
						// A parent that has not been saved yet has no stored ID, so the column is
						// written as NULL, just as for no parent.
						if(imageData.Parent == null || imageData.Parent.IsNew)
						{
							DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, DBNull.Value);
						}
						else
						{
						DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, imageData.Parent.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ParentIdentifier);
						valueStatement.Append("@ParentIdentifier,");
					}

					// Drops the trailing comma left by the last appended field from both lists
					// before they are closed and joined.
					insertStatement.Remove(insertStatement.Length - 1, 1);
					valueStatement.Remove(valueStatement.Length - 1, 1);
					valueStatement.Append(")");
					insertStatement.Append(")");
					insertStatement.Append(valueStatement.ToString());
				}
				else
				{
					// With no dirty fields the row is created from the table's column defaults.
					insertStatement.Append(" DEFAULT VALUES");
				}
				// SCOPE_IDENTITY() returns the identity made by this insert in the same batch, and
				// the output parameter carries it back to the caller.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Integer, 4);
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				// Only error number 1205 is retried, and only once; any other SqlException, or a
				// second 1205, goes back to the caller.
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time." +
					                                     "{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// Clears the parameters of the failed attempt so the retry does not add @Name
					// and the others a second time.
					DataAccessService.ClearParameters();
					Insert(imageData, false);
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
			// Reached only on a first attempt that succeeded; on the retry path the recursive call
			// has already set the identifier and the method returned.
			imageData.SetIdentifier(identifier);
		}

		/// <summary>
		/// Public entry point; allows one retry after error 1205.
		/// </summary>
		internal virtual void Update(ImageData imageData)
		{
			Update(imageData, true);
		}

		private void Update(ImageData imageData, bool reTryOnSqlException)
		{
			ValidateEntity(imageData, "imageData");
			ValidateLoadSpan(imageData.LoadSpan, "imageData.LoadSpan");
			// Nothing is sent when no base field is dirty, so a clean entity costs no round trip.
			if (!imageData.LoadSpan.IsBaseDirty)
				return;

			StringBuilder updateStatement = new StringBuilder("UPDATE " + DataDefinitionsBase.Table
				+ " SET ");

			try
			{
				// Each dirty field appends "[COL] = @Param,". With only MimeType dirty the final
				// text is "UPDATE IMAGE_DATA SET [MIME_TYPE] = @MimeType WHERE ID = @identifier".
				if (imageData.LoadSpan.Name.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, imageData.Name);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Name, " = @Name,");
				}

				if (imageData.LoadSpan.MimeType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MimeType", DataDefinitionsBase.MimeTypeColumn, imageData.MimeType);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.MimeType, " = @MimeType,");
				}

				if (imageData.LoadSpan.IsDirectory.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IsDirectory", DataDefinitionsBase.IsDirectoryColumn, imageData.IsDirectory);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IsDirectory, " = @IsDirectory,");
				}

				if (imageData.LoadSpan.IsAvailableToEud.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IsAvailableToEud", DataDefinitionsBase.IsAvailableToEudColumn, imageData.IsAvailableToEud);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IsAvailableToEud, " = @IsAvailableToEud,");
				}

				if (imageData.LoadSpan.Size.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Size", DataDefinitionsBase.SizeColumn, imageData.Size);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Size, " = @Size,");
				}

				// Content is the one field in this method whose null becomes DBNull.
				if (imageData.LoadSpan.Content.State == LoadSpanState.Dirty)
				{
				    if(imageData.Content == null)
	                {
	                    DataAccessService.AddParameter("@Content", DataDefinitionsBase.ContentColumn, DBNull.Value);
	                }
	                else
	                {
					DataAccessService.AddParameter("@Content", DataDefinitionsBase.ContentColumn, imageData.Content);
				    }
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Content, " = @Content,");
				}

				// As in Insert, a missing or unsaved parent clears the stored parent ID.
				if (imageData.LoadSpan.Parent.State == LoadSpanState.Dirty)
				{
					if(imageData.Parent == null || imageData.Parent.IsNew)
					{
						DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, DBNull.Value);
					}
					else
					{
					DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, imageData.Parent.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ParentIdentifier, " = @ParentIdentifier,");
				}

				// Removes the trailing comma after the last SET pair.
				updateStatement.Remove(updateStatement.Length - 1, 1);
				updateStatement.Append(" WHERE ID = @identifier");
				// The row is located by the entity's own identifier, added after the SET
				// parameters.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, imageData.Identifier);
				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			catch (SqlException sqlException)
			{
				// Same single retry as Insert; the retry's own finally clears its parameters, then
				// this call's finally clears them again.
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time." +
					                                     "{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					Update(imageData, false);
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

		protected ImageData Load(ImageDataBase imageData)
		{
			ValidateEntity(imageData, "imageData");
			
			EntityQuery entityQuery = new EntityQuery();
			// Gives "IMAGE_DATA.ID = @identifier"; the table prefix keeps it unambiguous when
			// joins to the same table are present.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			try
			{
				// Must be added before the nested Load runs GetReader, because Execute uses the
				// parameters held by DataAccessService at that moment.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, imageData.Identifier);
				return Load(imageData, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		protected ImageData Load(ImageDataBase imageData, EntityQuery entityQuery)
		{
			return Load(imageData, entityQuery, true);
		}

		/// <summary>
		/// Fills an existing entity from the first matching row, and throws EntryNotFoundException
		/// when no row comes back.
		/// </summary>
		private ImageData Load(ImageDataBase imageData, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(imageData, "imageData");

			IDataReader reader = null;
			try
			{
				reader = GetReader(imageData.LoadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// The cast requires the runtime object to be an ImageData even though the
					// parameter is typed as the base class.
					return LoadFromReader((ImageData) imageData, reader);
				}
				else
				{
					// Records the requested identifier on the exception for whoever catches it.
					var entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					entryNotFoundException.AdditionalInformation.Add("Identifier", imageData.Identifier.ToString());
					throw entryNotFoundException;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time." +
					                                     "{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// Closes the failed reader before the retry opens a new one; the finally block
					// below checks the same variable again.
					if (reader != null)
					{
						reader.Close();
					}
					return Load(imageData, entityQuery, false);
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
		
		protected ImageData Load(ImageDataLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Unlike the entity overload, this creates the entity from the row's ID column and returns
		/// null when nothing matches instead of throwing.
		/// </summary>
		private ImageData Load(ImageDataLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// The ID column is always selected by GetColumnsToSelect, so it can be read no
					// matter what the span loads.
					int identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0);
					var imageData = new ImageData(identifier, loadSpan);
					return LoadFromReader(imageData, reader);
				}
				else
				{
					return (ImageData) null;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time." +
					                                     "{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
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
		
		/// <summary>
		/// Uses the query's own timeout, or 30 seconds when no query is given.
		/// </summary>
		protected virtual ImageDataCollection LoadCollection(ImageDataLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if(entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}
		
		protected virtual ImageDataCollection LoadCollection(ImageDataLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Builds one entity per row; an empty result gives an empty collection, never null.
		/// </summary>
		private ImageDataCollection LoadCollection(ImageDataLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			ImageDataCollection collection = new ImageDataCollection();
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					// IsLoading is set while rows are added and cleared after the loop, so it is
					// only cleared when at least one row was read.
					collection.IsLoading = true;
					ImageData imageData = null;
					do
					{
						int identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0);
						imageData = new ImageData(identifier, loadSpan);
						collection.Add(LoadFromReader(imageData, reader));
                    }
					while(reader.Read());
					collection.IsLoading = false;
				}
				return collection;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time." +
					                                     "{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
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
        /// Counts the rows that the same joins and WHERE clause as GetSelectStatement would match,
        /// without paging or sorting.
        /// </summary>
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
            StringBuilder selectStatement = new StringBuilder();
			// Gives "SELECT COUNT(IMAGE_DATA.ID) FROM IMAGE_DATA" before any join or WHERE text is
			// appended.
			selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			try
			{
				// COUNT yields an integer scalar, so the cast unboxes it directly.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				// This method adds no parameters, so nothing needs clearing before the retry.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time." +
					                                     "{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Uses a 30-second command timeout and ignores the query's SqlTimeout, unlike
		/// LoadCollection.
		/// </summary>
		protected IDataReader GetReader(ImageDataLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}
		
		/// <summary>
		/// Runs the built SELECT with whatever parameters the caller has already added to
		/// DataAccessService; the caller must close the reader.
		/// </summary>
		protected IDataReader GetReader(ImageDataLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
			return reader;
		}

		/// <summary>
		/// Copies the current reader row into the entity. The column conditions match
		/// GetColumnsToSelect, so every column read here was selected.
		/// </summary>
		protected ImageData LoadFromReader(ImageData imageData, IDataReader reader)
		{
			ValidateEntity(imageData, "imageData");

			// When the span does not load properties, the entity comes back with only what it
			// already held.
			if (imageData.LoadSpan.LoadProperties)
			{
				imageData.SetLoadingStatus(true);
				// Fields marked Dirty are skipped so unsaved local changes are not overwritten by
				// stored values; NULL columns fall back to the given defaults, such as an empty
				// string.
				if (imageData.LoadSpan.Name.Load && imageData.LoadSpan.Name.State != LoadSpanState.Dirty)
				{
					imageData.Name = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Name, string.Empty);
				}

				if (imageData.LoadSpan.MimeType.Load && imageData.LoadSpan.MimeType.State != LoadSpanState.Dirty)
				{
					imageData.MimeType = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.MimeType, string.Empty);
				}

				if (imageData.LoadSpan.IsDirectory.Load && imageData.LoadSpan.IsDirectory.State != LoadSpanState.Dirty)
				{
					imageData.IsDirectory = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IsDirectory, false);
				}

				if (imageData.LoadSpan.IsAvailableToEud.Load && imageData.LoadSpan.IsAvailableToEud.State != LoadSpanState.Dirty)
				{
					imageData.IsAvailableToEud = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IsAvailableToEud, false);
				}

				if (imageData.LoadSpan.Size.Load && imageData.LoadSpan.Size.State != LoadSpanState.Dirty)
				{
					imageData.Size = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Size, 0);
				}

				if (imageData.LoadSpan.Content.Load && imageData.LoadSpan.Content.State != LoadSpanState.Dirty)
				{
					// A NULL content column gives a null array.
					imageData.Content = (byte[])DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Content, null);
				}

				// Expects Parent to be non-null here, because its Identifier is compared when the
				// stored ID is positive.
				int parentIdentifier = 0;
				if (imageData.LoadSpan.Parent.Load && imageData.LoadSpan.Parent.State != LoadSpanState.Dirty)
				{
					parentIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ParentIdentifier, 0);
					// A parent object is replaced only when the stored ID differs, so one already
					// holding ID 7 stays the same object when the row says 7.
					if (parentIdentifier > 0)
					{
						if(parentIdentifier != imageData.Parent.Identifier)
						{
						imageData.Parent = new ImageData(parentIdentifier);
					}
					}
					else
					{
						// A NULL or 0 parent column gives an empty ImageData in place of null.
						imageData.Parent = new ImageData();
					}
				}

				imageData.SetLoadingStatus(false);
			}
			return imageData;
		}

		/// <summary>
		/// Builds the SELECT text. Without paging it is columns, FROM, joins, WHERE and an optional
		/// ORDER BY; with paging the whole query is wrapped in an outer SELECT filtered on a row
		/// number.
		/// </summary>
		protected string GetSelectStatement(ImageDataLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			StringBuilder selectStatement = new StringBuilder("SELECT ");
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnsToSelect);
			
			// ROW_NUMBER needs an order, so paging falls back to sorting by ID when no sort
			// expression is set.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				selectStatement.Append(") as RowNum");
			}
			// The trailing space keeps join text that begins without a space separate from the
			// table name.
			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
                selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			
			// With paging, sorting is done by the ROW_NUMBER order and the outer ORDER BY RowNum,
			// so an inner ORDER BY is left out.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// StartRowIndex is zero-based and RowNum is one-based: StartRowIndex 20 with
				// MaximumRows 10 gives "RowNum BETWEEN 21 AND 30". The outer SELECT repeats the
				// column list, so the inner alias is IMAGE_DATA and the table-prefixed column
				// names still resolve.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(),
					(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}
			return selectStatement.ToString();
		}

		/// <summary>
		/// Builds the comma-separated column list with the table prefix, so joins to the same table
		/// under other aliases don't make names ambiguous.
		/// </summary>
		protected string GetColumnsToSelect(ImageDataLoadSpan loadSpan)
		{
			var columnsToSelect = new StringBuilder();
			// ID comes first in every case, so callers can always read the identifier from a row.
			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			if (loadSpan.Name.Load && loadSpan.Name.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Name);
			}
			if (loadSpan.MimeType.Load && loadSpan.MimeType.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MimeType);
			}
			if (loadSpan.IsDirectory.Load && loadSpan.IsDirectory.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsDirectory);
			}
			if (loadSpan.IsAvailableToEud.Load && loadSpan.IsAvailableToEud.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsAvailableToEud);
			}
			if (loadSpan.Size.Load && loadSpan.Size.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Size);
			}
			if (loadSpan.Content.Load && loadSpan.Content.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Content);
			}
			if (loadSpan.Parent.Load && loadSpan.Parent.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ParentIdentifier);
			}
			return columnsToSelect.ToString();
		}
		
		/// <summary>
		/// Looks for a different row that clashes with the entity: same name ignoring case, same
		/// directory flag and same parent ID. Returns the first match, or null when none exists.
		/// </summary>
		internal virtual ImageData GetDuplicateEntity(ImageData imageData, ImageDataLoadSpan loadSpan)
		{
			ValidateEntity(imageData, "imageData", false);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			// Excluding the entity's own ID keeps a saved entity from matching itself.
			StringBuilder customWhereClause = new StringBuilder();
			customWhereClause.Append(DataDefinitionsBase.Identifier);
			customWhereClause.Append(" != @identifier ");
			
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, imageData.Identifier);

				// Comparing LOWER on both sides makes "Logo" and "logo" count as the same name.
				DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, imageData.Name);
				customWhereClause.Append(" AND LOWER(");
				customWhereClause.AppendFormat("[{0}]", DataDefinitionsBase.Name);
				customWhereClause.Append(") = LOWER(@Name)");
				DataAccessService.AddParameter("@IsDirectory", DataDefinitionsBase.IsDirectoryColumn, imageData.IsDirectory);
				customWhereClause.Append(" AND ");
				customWhereClause.AppendFormat("[{0}]", DataDefinitionsBase.IsDirectory);
				customWhereClause.Append(" = @IsDirectory");
				// Requires a non-null Parent, since its Identifier is read without a check.
				DataAccessService.AddParameter("@Parent", DataDefinitionsBase.ParentIdentifierColumn, imageData.Parent.Identifier);
				customWhereClause.Append(" AND ");
				customWhereClause.AppendFormat("[{0}]", DataDefinitionsBase.ParentIdentifier);
				customWhereClause.Append(" = @Parent");
				
				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = customWhereClause.ToString();
				
				reader = GetReader(loadSpan, entityQuery);
				// Only the first matching row is used, even if more than one clash exists.
				if (reader != null && reader.Read())
				{
					int identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0);
					var fooImageData = new ImageData(identifier, loadSpan);
					return LoadFromReader(fooImageData, reader);
				}
				else
				{
					return null;
				}
			}
			finally
			{
				// Unlike the other reads, this one has no 1205 retry; any SqlException passes up
				// after the parameters are cleared and the reader is closed.
				DataAccessService.ClearParameters();
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		#endregion
		
		#region Helper Class for Data Definitions
		
		/// <summary>
		/// Holds the table and column names and the parameter types used by the provider, plus the
		/// callbacks EntityQuery uses to turn property names into columns and joins.
		/// </summary>
		internal class DataDefinitionsBase
        {
			public const string Table = "IMAGE_DATA"; 
			
			/// <summary>
			/// These fields use constants declared further down; constants are fixed at compile
			/// time, so the order of declaration does not matter.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn
				= new ColumnInfo(Identifier, ParameterType.Integer);

			public static readonly ColumnInfo NameColumn
				= new ColumnInfo(Name, ParameterType.String, 255);

			public static readonly ColumnInfo MimeTypeColumn
				= new ColumnInfo(MimeType, ParameterType.String, 255);

			public static readonly ColumnInfo IsDirectoryColumn
				= new ColumnInfo(IsDirectory, ParameterType.Boolean);

			public static readonly ColumnInfo IsAvailableToEudColumn
				= new ColumnInfo(IsAvailableToEud, ParameterType.Boolean);

			public static readonly ColumnInfo SizeColumn
				= new ColumnInfo(Size, ParameterType.Integer);

			public static readonly ColumnInfo ContentColumn
				= new ColumnInfo(Content, ParameterType.Binary);

			public static readonly ColumnInfo ParentIdentifierColumn
				= new ColumnInfo(ParentIdentifier, ParameterType.Integer);

			/// <summary>
			/// Column names as stored in IMAGE_DATA; the literal "ID" in Update's WHERE clause must
			/// match Identifier.
			/// </summary>
			public const string Identifier = "ID";
			public const string Name = "NAME";
			public const string MimeType = "MIME_TYPE";
			public const string IsDirectory = "IS_DIRECTORY";
			public const string IsAvailableToEud = "IS_AVAILABLE_TO_EUD";
			public const string Size = "SIZE";
			public const string Content = "CONTENT";
			public const string ParentIdentifier = "PARENT_ID";

			/// <summary>
			/// Turns a property name, optionally followed by text such as a sort direction, into a
			/// column reference: "Name DESC" becomes "IMAGE_DATA.NAME DESC". An empty alias falls
			/// back to the table name.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if(string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
	            string tableName = tableAlias + ".";

                // "Parent.Size" drops the prefix and resolves against the join alias, giving
                // "IMAGE_DATA__PARENT_ID.SIZE"; AddJoinsForPropertyName adds the join under that
                // alias.
                if (valueContainingPropertyName.StartsWith("Parent."))
                {
                	valueContainingPropertyName = valueContainingPropertyName.Replace("Parent.", string.Empty);
                    return ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", Table, ParentIdentifier));
                }

				// Matches the bare name or the name followed by a space, so "Identifier" and
				// "Identifier ASC" resolve but "IdentifierX" does not. Replace rewrites every
				// occurrence of the name in the string.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", tableName + Identifier);
				}
				if (valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
				{
					return valueContainingPropertyName.Replace("Name", tableName + Name);
				}
				if (valueContainingPropertyName.Equals("MimeType") || valueContainingPropertyName.StartsWith("MimeType "))
				{
					return valueContainingPropertyName.Replace("MimeType", tableName + MimeType);
				}
				if (valueContainingPropertyName.Equals("IsDirectory") || valueContainingPropertyName.StartsWith("IsDirectory "))
				{
					return valueContainingPropertyName.Replace("IsDirectory", tableName + IsDirectory);
				}
				if (valueContainingPropertyName.Equals("IsAvailableToEud") || valueContainingPropertyName.StartsWith("IsAvailableToEud "))
				{
					return valueContainingPropertyName.Replace("IsAvailableToEud", tableName + IsAvailableToEud);
				}
				if (valueContainingPropertyName.Equals("Size") || valueContainingPropertyName.StartsWith("Size "))
				{
					return valueContainingPropertyName.Replace("Size", tableName + Size);
				}
				if (valueContainingPropertyName.Equals("Content") || valueContainingPropertyName.StartsWith("Content "))
				{
					return valueContainingPropertyName.Replace("Content", tableName + Content);
				}
				// Any other property, ParentIdentifier and a bare "Parent" included, is rejected.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
			
        	/// <summary>
        	/// Adds the self-join needed by a "Parent." property to the shared list; names without
        	/// that prefix add nothing.
        	/// </summary>
        	public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if(string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				if (valueContainingPropertyName.StartsWith("Parent."))
                {
					string joinTableAlias = string.Format("{0}__{1}", Table, ParentIdentifier);
					// A join is added only if no entry in the list already contains the alias, so
					// several "Parent." properties in one query share a single join.
					if (joins.TrueForAll((value) => { return (!value.Contains(joinTableAlias)); }))
					{

                    // With the default alias this adds " LEFT OUTER JOIN IMAGE_DATA AS
                    // IMAGE_DATA__PARENT_ID ON IMAGE_DATA.PARENT_ID = IMAGE_DATA__PARENT_ID.ID",
                    // or INNER when innerJoin is set.
                    joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", Table, joinTableAlias, tableAlias, ParentIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Parent.", string.Empty);
					// Recurses on the rest of the name with the join alias as the source table, so
					// any further "Parent." prefix is handled by the same rule.
					AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
        }

		#endregion
	}
}

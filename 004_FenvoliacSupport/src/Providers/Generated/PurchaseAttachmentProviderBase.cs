using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// The base class that provides business object functionality for entities stored in the PURCHASE_ATTACHMENTS table.
    /// </summary>
    internal abstract class PurchaseAttachmentProviderBase : ProviderBase
    {
        #region Get Methods

        /// <summary>
        /// Gets an instance of the <see cref="Fenvolia.cSupport.Entities.PurchaseAttachment"/> type using the supplied <paramref name="identifier"/> to locate the values.
        /// </summary>
		/// <param name="identifier">The identifier for the entity to return.</param>
        /// <param name="loadSpan">Indicates which properties should be loaded.</param>
		/// <returns>An instance of the <see cref="Fenvolia.cSupport.Entities.PurchaseAttachment"/> type containing the values associated with the supplied <paramref name="identifier"/>.</returns>
        internal virtual Fenvolia.cSupport.Entities.PurchaseAttachment Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.PurchaseAttachmentLoadSpan loadSpan)
        {
            // Validate the parameters
            ValidateIdentifier(identifier);
            // The entity is created with the requested identifier and loadSpan, then filled in
            // place by Load.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // Create an instance of the entity to be loaded
            PurchaseAttachment purchaseAttachment = new PurchaseAttachment(identifier, loadSpan);

            // Load the entity based on the collumn/value identifier
            return Load(purchaseAttachment);
        }

        /// <summary>
        /// Fills the supplied <paramref name="purchaseAttachment"/> with data from the data store.
        /// </summary>
		/// <param name="purchaseAttachment">The entity to fill.</param>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.PurchaseAttachmentBase purchaseAttachment)
        {
            // Fill throws EntryNotFoundException when no row has the entity's identifier.
            Load(purchaseAttachment);
        }

        #endregion

        #region Insert Methods

        /// <summary>
        /// Inserts an instance of the type containing the property values supplied by <paramref name="purchaseAttachment"/> into the data store.
        /// </summary>
		/// <param name="purchaseAttachment">An instance of the <see cref="Fenvolia.cSupport.Entities.PurchaseAttachment"/> type to insert into the data store.</param>
		internal virtual void Insert(Fenvolia.cSupport.Entities.PurchaseAttachment purchaseAttachment)
        {
            // The public entry point always allows one retry after a deadlock.
            Insert(purchaseAttachment, true);
        }

		/// <summary>
		/// The new identity is assigned to the entity only after the INSERT succeeds.
		/// </summary>
		private void Insert(Fenvolia.cSupport.Entities.PurchaseAttachment purchaseAttachment, bool reTryOnSqlException)
		{
			// Validate the parameters
			ValidateEntity(purchaseAttachment, "purchaseAttachment", false);
			ValidateLoadSpan(purchaseAttachment.LoadSpan, "purchaseAttachment.LoadSpan");

			int identity = 0;

			try
			{
				StringBuilder insertStatement = new StringBuilder("INSERT INTO PURCHASE_ATTACHMENTS");

				// When no property is Dirty, the row is inserted with DEFAULT VALUES instead of an
				// empty column list.
				if (purchaseAttachment.LoadSpan.IsDirty)
				{
					insertStatement.Append(" (");

					StringBuilder valuesStatement = new StringBuilder(" VALUES (");

					if (purchaseAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
					{
						// A null FileName is sent as DBNull, and the column still appears in the
						// statement, so a NULL is written explicitly rather than the column
						// default.
						if (purchaseAttachment.FileName == null)
							DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, purchaseAttachment.FileName);

						// Include the FileName value in the INSERT statement
						insertStatement.AppendFormat("[{0}],", "FILE_NAME");

						// Include the FileName value in the VALUES parameters
						valuesStatement.Append("@FileName,");
					}

					if (purchaseAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
					{
						if (purchaseAttachment.FileType == null)
							DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, purchaseAttachment.FileType);

						// Include the FileType value in the INSERT statement
						insertStatement.AppendFormat("[{0}],", "FILE_TYPE");

						// Include the FileType value in the VALUES parameters
						valuesStatement.Append("@FileType,");
					}

					if (purchaseAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, purchaseAttachment.FileSize);

						// Include the FileSize value in the INSERT statement
						insertStatement.AppendFormat("[{0}],", "FILE_SIZE");

						// Include the FileSize value in the VALUES parameters
						valuesStatement.Append("@FileSize,");
					}

					if (purchaseAttachment.LoadSpan.Number.State == LoadSpanState.Dirty)
					{
						if (purchaseAttachment.Number == null)
							DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, purchaseAttachment.Number);

						// Include the Number value in the INSERT statement
						insertStatement.AppendFormat("[{0}],", "PURCHASE_NUMBER");

						// Include the Number value in the VALUES parameters
						valuesStatement.Append("@Number,");
					}

					if (purchaseAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
					{
						if (purchaseAttachment.FileData == null)
							DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, purchaseAttachment.FileData);

						// Include the FileData value in the INSERT statement
						insertStatement.AppendFormat("[{0}],", "FILE_DATA");

						// Include the FileData value in the VALUES parameters
						valuesStatement.Append("@FileData,");
					}

					if (purchaseAttachment.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue means "no date" and is stored as NULL. LoadFromReader
						// maps NULL back to DateTime.MinValue, so an empty date survives a save
						// and a reload.
						if (purchaseAttachment.CreatedDate == DateTime.MinValue)
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, purchaseAttachment.CreatedDate);

						// Include the CreatedDate value in the INSERT statement
						insertStatement.AppendFormat("[{0}],", "DT_CREATED");

						// Include the CreatedDate value in the VALUES parameters
						valuesStatement.Append("@CreatedDate,");
					}

					// Strip off the trailing comma
					insertStatement.Remove(insertStatement.Length - 1, 1);
					// Both lists end with a comma after the last column, and each loses it here.
					valuesStatement.Remove(valuesStatement.Length - 1, 1);

					valuesStatement.Append(")");
					insertStatement.Append(")");
					// This gives the form INSERT INTO PURCHASE_ATTACHMENTS (cols) VALUES (params).
					insertStatement.Append(valuesStatement.ToString());
				}
				else
				{
					// Otherwise, if the object contains default values only, insert a new row using the database default values.
					insertStatement.Append(" DEFAULT VALUES");
				}

				// The new identity value is returned through the @identifier output parameter.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// SCOPE_IDENTITY returns the identity created by this INSERT in this batch. It is
				// returned through the @identifier output parameter added just above.
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(System.Data.CommandType.Text, insertStatement.ToString());

				DataAccessService.GetParameterValue("@identifier", out identity);
			}
			catch (SqlException sqlException)
			{
				// Error 1205 is the SQL Server deadlock-victim error. This method retries it once,
				// and the retry passes false, so a second failure is rethrown. Every other
				// SqlException is rethrown straight away.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Informational);
					// Parameters are cleared before the retry because the retry adds every
					// parameter again under the same names.
					DataAccessService.ClearParameters();
					Insert(purchaseAttachment, false);
					// The retry has already set the identifier. Returning here skips the
					// SetIdentifier below, where identity is still 0 in this frame.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Parameters are cleared on success and on failure, so the next command on the
				// shared DataAccessService starts empty.
				DataAccessService.ClearParameters();
			}

			// Set the Identifier value and return
			purchaseAttachment.SetIdentifier(identity);
		}

        #endregion

        #region Update Methods

        /// <summary>
        /// Updates data existing in the data store with the property values supplied by <paramref name="purchaseAttachment"/>.
        /// </summary>
		/// <param name="purchaseAttachment">An instance of the <see cref="Fenvolia.cSupport.Entities.PurchaseAttachment"/> type containing the values to update in the data store.</param>
		internal virtual void Update(Fenvolia.cSupport.Entities.PurchaseAttachment purchaseAttachment)
        {
            // The public entry point always allows one retry after a deadlock.
            Update(purchaseAttachment, true);
        }

        /// <summary>
        /// Updates data existing in the data store with the property values supplied by <paramref name="purchaseAttachment"/>.
        /// </summary>
		/// <param name="purchaseAttachment">An instance of the <see cref="Fenvolia.cSupport.Entities.PurchaseAttachment"/> type containing the values to update in the data store.</param>
		/// <param name="reTryOnSqlException">Indicates whether the method should be retried in the event of a SQL exception.</param>
		private void Update(Fenvolia.cSupport.Entities.PurchaseAttachment purchaseAttachment, bool reTryOnSqlException)
        {
            // Validate the parameters
            ValidateEntity(purchaseAttachment, "purchaseAttachment");
            ValidateLoadSpan(purchaseAttachment.LoadSpan, "purchaseAttachment.LoadSpan");

            // If the LoadSpan indicates that none of the properties are dirty, we can return without saving
            if (!purchaseAttachment.LoadSpan.IsBaseDirty)
                return;

            // Build the UPDATE statement
            StringBuilder updateStatement = new StringBuilder("UPDATE PURCHASE_ATTACHMENTS SET ");

            try
            {
				if (purchaseAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, purchaseAttachment.FileName);

					// Add the column and value in the update set portion of the statement
					updateStatement.AppendFormat("[{0}]{1}", "FILE_NAME", " = @FileName,");
				}

				if (purchaseAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, purchaseAttachment.FileType);

					// Add the column and value in the update set portion of the statement
					updateStatement.AppendFormat("[{0}]{1}", "FILE_TYPE", " = @FileType,");
				}

				if (purchaseAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, purchaseAttachment.FileSize);

					// Add the column and value in the update set portion of the statement
					updateStatement.AppendFormat("[{0}]{1}", "FILE_SIZE", " = @FileSize,");
				}

				if (purchaseAttachment.LoadSpan.Number.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, purchaseAttachment.Number);

					// Add the column and value in the update set portion of the statement
					updateStatement.AppendFormat("[{0}]{1}", "PURCHASE_NUMBER", " = @Number,");
				}

				if (purchaseAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
				{
					// Only FileData and CreatedDate are mapped to DBNull in an update.
					if (purchaseAttachment.FileData == null)
						DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, purchaseAttachment.FileData);

					// Add the column and value in the update set portion of the statement
					updateStatement.AppendFormat("[{0}]{1}", "FILE_DATA", " = @FileData,");
				}

				if (purchaseAttachment.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					if (purchaseAttachment.CreatedDate == DateTime.MinValue)
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, purchaseAttachment.CreatedDate);

					// Add the column and value in the update set portion of the statement
					updateStatement.AppendFormat("[{0}]{1}", "DT_CREATED", " = @CreatedDate,");
				}

				// Strip off the trailing comma
				updateStatement.Remove(updateStatement.Length - 1, 1);

                // Include the where clause
                updateStatement.Append(" WHERE ID = @identifier");
				// The key parameter is added after the SET parameters. The statement uses named
				// parameters, so the order of adding does not matter.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseAttachment.Identifier);

                // execute the command
                DataAccessService.Execute(System.Data.CommandType.Text, updateStatement.ToString());
            }
            catch (SqlException sqlException)
            {
				// A deadlock is retried once with false. After the retry returns, the finally
				// block clears the parameters again.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Informational);
					DataAccessService.ClearParameters();
					Update(purchaseAttachment, false);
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
        /// Loads the data store values associated with the supplied <paramref name="purchaseAttachment"/> into that instance 
        /// based on the values of the its primary key values.
        /// </summary>
		/// <param name="purchaseAttachment">An instance of the <see cref="Fenvolia.cSupport.Entities.PurchaseAttachment"/> type containing the primary key values to locate the data store values for.</param>
		/// <returns>The supplied <paramref name="purchaseAttachment"/> containing the values of its corresponding entry in the data store.</returns>
        protected Fenvolia.cSupport.Entities.PurchaseAttachment Load(Fenvolia.cSupport.Entities.Generated.PurchaseAttachmentBase purchaseAttachment)
        {
            // Validate the parameters
            ValidateEntity(purchaseAttachment, "purchaseAttachment");

            EntityQuery query = new EntityQuery();
            // The condition refers to @identifier by name. That parameter is added below, before
            // the reader is opened.
            query.CustomWhereCondition = String.Format("{0}.{1} = @identifier", "PURCHASE_ATTACHMENTS", "ID");

			try
			{
				// The parameter is added before the query runs and stays in place through the
				// inner Load and its one retry. It is cleared only here, after loading ends.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseAttachment.Identifier);
				return Load(purchaseAttachment, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
        }

        /// <summary>
        /// Loads the data store values associated with the supplied <paramref name="purchaseAttachment"/> into that instance 
        /// based on the supplied <paramref name="entityQuery"/> criteria.
        /// </summary>
        /// <param name="purchaseAttachment">An instance of the <see cref="Fenvolia.cSupport.Entities.PurchaseAttachment"/> that will contain the data store values.</param>
        /// <param name="entityQuery">An <see cref="EntityQuery"/> object to filter the data loaded into the instance.</param>
        /// <returns>The supplied <paramref name="purchaseAttachment"/> containing the values of its corresponding entry in the data store.</returns>
        protected Fenvolia.cSupport.Entities.PurchaseAttachment Load(Fenvolia.cSupport.Entities.Generated.PurchaseAttachmentBase purchaseAttachment, EntityQuery entityQuery)
        {
			// The public overload always allows one retry after a deadlock.
			return Load(purchaseAttachment, entityQuery, true);
        }
		private Fenvolia.cSupport.Entities.PurchaseAttachment Load(Fenvolia.cSupport.Entities.Generated.PurchaseAttachmentBase purchaseAttachment, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			// Validate the parameters
			ValidateEntity(purchaseAttachment, "purchaseAttachment");

			IDataReader reader = null;
			try
			{
				reader = GetReader(purchaseAttachment.LoadSpan, entityQuery);

				// A missing row ends in EntryNotFoundException here. The overload taking a load
				// span returns null instead.
				if (reader != null && reader.Read())
					return LoadFromReader((Fenvolia.cSupport.Entities.PurchaseAttachment)purchaseAttachment, reader);

				EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				exception.AdditionalInformation.Add("Identifier", purchaseAttachment.Identifier.ToString());

				throw exception;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Informational);

					// The reader from the failed attempt is closed before the retry opens a new
					// one.
					if (reader != null)
						reader.Close();

					return Load(purchaseAttachment, entityQuery, false);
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
        /// Loads the data store values associated with the supplied <paramref name="loadSpan"/> into new instance 
        /// based on the supplied <paramref name="entityQuery"/> criteria.
        /// </summary>
        /// <param name="loadSpan">An instance of the <see cref="Fenvolia.cSupport.Entities.LoadSpans.PurchaseAttachmentLoadSpan"/> type that defines the depth of the object graph to load.</param>
        /// <param name="entityQuery">An <see cref="EntityQuery"/> object to filter the data loaded into the instance.</param>
		/// <returns>A new instance containing the values of the first matching entry in the data store, or null if none was found.</returns>
		protected Fenvolia.cSupport.Entities.PurchaseAttachment Load(Fenvolia.cSupport.Entities.LoadSpans.PurchaseAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
        {
			// The public overload always allows one retry after a deadlock.
			return Load(loadSpan, entityQuery, true);
        }
		private Fenvolia.cSupport.Entities.PurchaseAttachment Load(Fenvolia.cSupport.Entities.LoadSpans.PurchaseAttachmentLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			// Validate the parameters
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);

				// The entity is built from the ID in the row, so the same loadSpan object is
				// shared by the instance returned.
				if (reader != null && reader.Read())
					return LoadFromReader(new PurchaseAttachment(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);

				// No matching row gives null here, not an exception.
				return null;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Informational);

					if (reader != null)
						reader.Close();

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
					reader.Close();
			}
		}

		/// <summary>
		/// Loads the data store values found based on the supplied <paramref name="loadSpan"/> indicator 
		/// and the <paramref name="entityQuery"/> criteria.
		/// </summary>
        /// <param name="loadSpan">An instance of the <see cref="Fenvolia.cSupport.Entities.LoadSpans.PurchaseAttachmentLoadSpan"/> type that defines the depth of the object graph to load.</param>
        /// <param name="entityQuery">An <see cref="EntityQuery"/> object to filter the data loaded into the instance.</param>
		/// <returns>An instance of the <see cref="Fenvolia.cSupport.Entities.Collections.PurchaseAttachmentCollection"/> type containing the values 
		/// found that match the specified <paramref name="entityQuery"/>.</returns>
		protected virtual Fenvolia.cSupport.Entities.Collections.PurchaseAttachmentCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.PurchaseAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// With no entityQuery, the timeout is 30 seconds. Otherwise the query's SqlTimeout is
			// used.
			if (entityQuery != null)
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			else
				return LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Loads the data store values found based on the supplied <paramref name="loadSpan"/> indicator 
		/// and the <paramref name="entityQuery"/> criteria.
		/// </summary>
        /// <param name="loadSpan">An instance of the <see cref="Fenvolia.cSupport.Entities.LoadSpans.PurchaseAttachmentLoadSpan"/> type that defines the depth of the object graph to load.</param>
        /// <param name="entityQuery">An <see cref="EntityQuery"/> object to filter the data loaded into the instance.</param>
		/// <param name="commandTimeout">Number of seconds to wait before timing out the query.</param>
		/// <returns>An instance of the <see cref="Fenvolia.cSupport.Entities.Collections.PurchaseAttachmentCollection"/> type containing the values 
		/// found that match the specified <paramref name="entityQuery"/>.</returns>
		protected virtual Fenvolia.cSupport.Entities.Collections.PurchaseAttachmentCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.PurchaseAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			// The public overload always allows one retry after a deadlock.
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		private Fenvolia.cSupport.Entities.Collections.PurchaseAttachmentCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.PurchaseAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			// Validate the parameters
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			Fenvolia.cSupport.Entities.Collections.PurchaseAttachmentCollection purchaseAttachmentCollection = new Fenvolia.cSupport.Entities.Collections.PurchaseAttachmentCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				// An empty result returns an empty collection, never null. IsLoading is set only
				// while rows are being added.
				if (reader != null && reader.Read())
				{
					purchaseAttachmentCollection.IsLoading = true;

					PurchaseAttachment purchaseAttachment = null;
					do
					{
						// Each row gets a new entity, and all of them share the one loadSpan
						// passed in.
						purchaseAttachment = new PurchaseAttachment(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						purchaseAttachmentCollection.Add(LoadFromReader(purchaseAttachment, reader));
					}
					while (reader.Read());

					purchaseAttachmentCollection.IsLoading = false;
				}

				return purchaseAttachmentCollection;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Informational);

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

        /// <summary>
        /// Gets the number of PurchaseAttachmentCollection in the PURCHASE_ATTACHMENTS that match the criteria specified by the <paramref name="entityQuery"/> parameter.
        /// </summary>
        /// <param name="entityQuery">An <see cref="EntityQuery"/> object to filter the count calculation.</param>
        /// <returns>A int value indicating the number of PurchaseAttachmentCollection.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery)
        {
			// With no entityQuery, the timeout is 30 seconds. Otherwise the query's SqlTimeout is
			// used.
			if (entityQuery != null)
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			else
				return GetCollectionCount(entityQuery, 30);
        }

        /// <summary>
        /// Gets the number of PurchaseAttachmentCollection in the PURCHASE_ATTACHMENTS that match the criteria specified by the <paramref name="entityQuery"/> parameter.
        /// </summary>
        /// <param name="entityQuery">An <see cref="EntityQuery"/> object to filter the count calculation.</param>
        /// <param name="commandTimeout">A value indicating the number of seconds to wait before timeout when executing the SQL statment.</param>
        /// <returns>A int value indicating the number of PurchaseAttachmentCollection.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
        {
			return GetCollectionCount(entityQuery, commandTimeout, true);
        }
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder selectStatement = new StringBuilder();
			// The count uses the same join and where clause as GetSelectStatement, so it matches
			// the number of rows in the unpaged list. With no entityQuery, it counts the whole
			// table.
			selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "PURCHASE_ATTACHMENTS", "ID");

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(null));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// COUNT returns an int in SQL Server, which is why the scalar result is cast
				// straight to int.
				return (int)DataAccessService.ExecuteScalar(System.Data.CommandType.Text, selectStatement.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Informational);

					// No reader or parameters are held here, so the retry only rebuilds nothing
					// and runs the same statement again.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

        /// <summary>
        /// Loads the data store values associated with the supplied <paramref name="loadSpan"/> indicator 
        /// and the <paramref name="entityQuery"/> criteria.
        /// </summary>
        /// <param name="loadSpan">An instance of the <see cref="Fenvolia.cSupport.Entities.LoadSpans.PurchaseAttachmentLoadSpan"/> type that defines the depth of the object graph to load.</param>
        /// <param name="entityQuery">An <see cref="EntityQuery"/> object to filter the data loaded into the instance.</param>
		/// <returns>An <see cref="IDataReader"/> that is positioned on the first record of the resulting data loaded from the specified criteria.</returns>
        protected IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.PurchaseAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
        {
			// Load and Fill go through this overload, so they always use a 30-second timeout
			// whatever SqlTimeout the query carries. Only LoadCollection and GetCollectionCount
			// pass a timeout of their own.
			return GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Loads the data store values associated with the supplied <paramref name="loadSpan"/> indicator 
        /// and the <paramref name="entityQuery"/> criteria.
        /// </summary>
        /// <param name="loadSpan">An instance of the <see cref="Fenvolia.cSupport.Entities.LoadSpans.PurchaseAttachmentLoadSpan"/> type that defines the depth of the object graph to load.</param>
        /// <param name="entityQuery">An <see cref="EntityQuery"/> object to filter the data loaded into the instance.</param>
        /// <param name="commandTimeout">A value indicating the number of seconds to wait before timeout when executing the SQL statment.</param>
		/// <returns>An <see cref="IDataReader"/> that is positioned on the first record of the resulting data loaded from the specified criteria.</returns>
		protected IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.PurchaseAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			// Validate the parameters
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader purchaseAttachmentReader = null;
			// The statement is built in full before it runs. Parameters it names, such as
			// @identifier, must already be added by the caller.
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);

			DataAccessService.Execute(System.Data.CommandType.Text, selectStatement, out purchaseAttachmentReader, commandTimeout);

			return purchaseAttachmentReader;
		}

        /// <summary>
        /// Loads the supplied <paramref name="purchaseAttachment"/> with the values retrieved from the supplied <paramref name="reader"/>.
        /// </summary>
		/// <param name="purchaseAttachment">The <see cref="Fenvolia.cSupport.Entities.PurchaseAttachment"/> instance to load.</param>
		/// <param name="reader">The IDataReader containing the values to load the PurchaseAttachment with.</param>
		/// <returns>The supplied <paramref name="purchaseAttachment"/> containing the values found in the <paramref name="reader"/>.</returns>
		protected Fenvolia.cSupport.Entities.PurchaseAttachment LoadFromReader(Fenvolia.cSupport.Entities.PurchaseAttachment purchaseAttachment, IDataReader reader)
        {
            // Validate the input parameters
            ValidateEntity(purchaseAttachment, "purchaseAttachment");
            // When the load span asks for no properties, the entity is returned as it is, with
            // only its identifier.
            if (purchaseAttachment.LoadSpan.LoadProperties)
            {
                // Notify the object that we are filling its properties
                purchaseAttachment.SetLoadingStatus(true);

				// A property is read back only when it is requested and not Dirty, so values
				// changed in memory but not yet saved are never overwritten by stored ones. This
				// test must stay identical to the one in GetColumnsToSelect, because a column left
				// out of the SELECT is not in the reader at all.
				if (purchaseAttachment.LoadSpan.FileName.Load && purchaseAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty)
					purchaseAttachment.FileName = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileName, String.Empty);

				if (purchaseAttachment.LoadSpan.FileType.Load && purchaseAttachment.LoadSpan.FileType.State != LoadSpanState.Dirty)
					purchaseAttachment.FileType = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileType, String.Empty);

				if (purchaseAttachment.LoadSpan.FileSize.Load && purchaseAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty)
					purchaseAttachment.FileSize = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileSize, 0);

				if (purchaseAttachment.LoadSpan.Number.Load && purchaseAttachment.LoadSpan.Number.State != LoadSpanState.Dirty)
					purchaseAttachment.Number = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Number, String.Empty);

				if (purchaseAttachment.LoadSpan.FileData.Load && purchaseAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty)
					purchaseAttachment.FileData = (Byte[])DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileData, null);

				// DateTime.MinValue marks a NULL DT_CREATED. The insert and update paths turn it
				// back into NULL.
				if (purchaseAttachment.LoadSpan.CreatedDate.Load && purchaseAttachment.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
					purchaseAttachment.CreatedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedDate, DateTime.MinValue);

                // Notify the object that we are finished
                purchaseAttachment.SetLoadingStatus(false);
            }
            return purchaseAttachment;
        }

        /// <summary>
        /// Constructs the SELECT statement that retrieves the columns that relate to the properties specified in the <paramref name="loadSpan"/>.
        /// </summary>
		/// <param name="loadSpan">An instance of the <see cref="Fenvolia.cSupport.Entities.LoadSpans.PurchaseAttachmentLoadSpan"/> type that defines the depth of the object graph to load.</param>
        /// <param name="entityQuery">An <see cref="EntityQuery"/> object to filter the data loaded into the instance.</param>
        /// <returns>The SELECT statement with the where clause and order by clause included.</returns>
		protected string GetSelectStatement(Fenvolia.cSupport.Entities.LoadSpans.PurchaseAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Validate the parameters
			ValidateLoadSpan(loadSpan, "loadSpan");

			// SELECT ID, etc FROM PURCHASE_ATTACHMENTS WHERE ID = @ID
			StringBuilder selectStatement = new StringBuilder("SELECT ");

			string columnsToSelect = GetColumnsToSelect(loadSpan);

			selectStatement.Append(columnsToSelect);

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// ROW_NUMBER needs an ORDER BY, so paging falls back to ID when no sort is given.
				// When paging, the sort only decides which rows land on each page.
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (String.IsNullOrEmpty(entityQuery.SortExpression))
					selectStatement.Append(String.Format("{0}.{1}", "PURCHASE_ATTACHMENTS", "ID"));
				else
					selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				selectStatement.Append(") as RowNum");
			}

			selectStatement.AppendFormat(" FROM {0} ", "PURCHASE_ATTACHMENTS");

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(null));
				// The join and where text come from the query object and are appended as they are.
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// When paging, the sort is applied inside ROW_NUMBER instead of here. SQL Server does
			// not accept an ORDER BY inside the derived table that wraps this query.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Need to rewrap SQL query to allow paged results based on criteria specified above
				selectStatement.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));
				// The inner query is wrapped and aliased PURCHASE_ATTACHMENTS, so the
				// table-qualified names in columnsToSelect still resolve against it. StartRowIndex
				// is zero-based and the range includes both ends: StartRowIndex 20 with
				// MaximumRows 10 gives RowNum 21 to 30. The outer select lists the same columns
				// without RowNum.
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "PURCHASE_ATTACHMENTS", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectStatement.ToString();
		}

        /// <summary>
        /// Constructs a table of the columns requested in the specified <paramref name="loadSpan"/> parameter.
        /// </summary>
        /// <param name="loadSpan">An instance of the <see cref="Fenvolia.cSupport.Entities.LoadSpans.PurchaseAttachmentLoadSpan"/> type that defines the depth of the object graph to load.</param>
        /// <returns>The string with the columns to select.</returns>
		protected string GetColumnsToSelect(Fenvolia.cSupport.Entities.LoadSpans.PurchaseAttachmentLoadSpan loadSpan)
		{
			StringBuilder sbColumnsToSelect = new StringBuilder();

			// ID is always selected first, even when no property is requested, because every load
			// path reads it back to build or identify the entity.
			sbColumnsToSelect.AppendFormat("{0}.{1}", "PURCHASE_ATTACHMENTS", "ID");

			// Dirty properties are left out of the SELECT, so loading never replaces pending
			// changes. LoadFromReader skips exactly the same properties, and the two conditions
			// must change together.
			if (loadSpan.FileName.Load && loadSpan.FileName.State != LoadSpanState.Dirty)
				sbColumnsToSelect.AppendFormat(", {0}.[{1}]", "PURCHASE_ATTACHMENTS", "FILE_NAME");

			if (loadSpan.FileType.Load && loadSpan.FileType.State != LoadSpanState.Dirty)
				sbColumnsToSelect.AppendFormat(", {0}.[{1}]", "PURCHASE_ATTACHMENTS", "FILE_TYPE");

			if (loadSpan.FileSize.Load && loadSpan.FileSize.State != LoadSpanState.Dirty)
				sbColumnsToSelect.AppendFormat(", {0}.[{1}]", "PURCHASE_ATTACHMENTS", "FILE_SIZE");

			if (loadSpan.Number.Load && loadSpan.Number.State != LoadSpanState.Dirty)
				sbColumnsToSelect.AppendFormat(", {0}.[{1}]", "PURCHASE_ATTACHMENTS", "PURCHASE_NUMBER");

			if (loadSpan.FileData.Load && loadSpan.FileData.State != LoadSpanState.Dirty)
				sbColumnsToSelect.AppendFormat(", {0}.[{1}]", "PURCHASE_ATTACHMENTS", "FILE_DATA");

			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
				sbColumnsToSelect.AppendFormat(", {0}.[{1}]", "PURCHASE_ATTACHMENTS", "DT_CREATED");

			return sbColumnsToSelect.ToString();
		}

        #endregion

        #region PURCHASE_ATTACHMENTS Helper Class/Methods

        /// <summary>
        /// These column names must match the literals used in the statements above, and the sizes
        /// set the parameter lengths. FILE_NAME and FILE_TYPE hold up to 255 characters, and
        /// PURCHASE_NUMBER is fixed-length 10.
        /// </summary>
        internal class DataDefinitionsBase
        {
			public const String Table = "PURCHASE_ATTACHMENTS";

            public const String Identifier = "ID";
            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);

			public const String FileName = "FILE_NAME";
            public static readonly ColumnInfo FileNameColumn = new ColumnInfo("FILE_NAME", ParameterType.String, 255);

			public const String FileType = "FILE_TYPE";
            public static readonly ColumnInfo FileTypeColumn = new ColumnInfo("FILE_TYPE", ParameterType.String, 255);

			public const String FileSize = "FILE_SIZE";
            public static readonly ColumnInfo FileSizeColumn = new ColumnInfo("FILE_SIZE", ParameterType.Int32, 4);

			public const String Number = "PURCHASE_NUMBER";
            /// <summary>
            /// PURCHASE_NUMBER is fixed-length, so stored values are padded to 10 characters.
            /// </summary>
            public static readonly ColumnInfo NumberColumn = new ColumnInfo("PURCHASE_NUMBER", ParameterType.StringFixedLength, 10);

			public const String FileData = "FILE_DATA";
            public static readonly ColumnInfo FileDataColumn = new ColumnInfo("FILE_DATA", ParameterType.Binary);

			public const String CreatedDate = "DT_CREATED";
            public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);


			/// <summary>
			/// This maps a property name, alone or followed by a space and more text, to its
			/// table-qualified column. For example, "FileSize DESC" becomes
			/// "PURCHASE_ATTACHMENTS.FILE_SIZE DESC". A null or empty alias falls back to the table
			/// name.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if (String.IsNullOrEmpty(tableAlias))
					tableAlias = DataDefinitionsBase.Table;

				string prefix = tableAlias + ".";

				// Replace changes every occurrence of the property name in the value, not only the
				// leading one.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
					return valueContainingPropertyName.Replace("Identifier", prefix + DataDefinitionsBase.Identifier);
				else if (valueContainingPropertyName.Equals("FileName") || valueContainingPropertyName.StartsWith("FileName "))
					return valueContainingPropertyName.Replace("FileName", prefix + DataDefinitionsBase.FileName);
				else if (valueContainingPropertyName.Equals("FileType") || valueContainingPropertyName.StartsWith("FileType "))
					return valueContainingPropertyName.Replace("FileType", prefix + DataDefinitionsBase.FileType);
				else if (valueContainingPropertyName.Equals("FileSize") || valueContainingPropertyName.StartsWith("FileSize "))
					return valueContainingPropertyName.Replace("FileSize", prefix + DataDefinitionsBase.FileSize);
				else if (valueContainingPropertyName.Equals("Number") || valueContainingPropertyName.StartsWith("Number "))
					return valueContainingPropertyName.Replace("Number", prefix + DataDefinitionsBase.Number);
				else if (valueContainingPropertyName.Equals("FileData") || valueContainingPropertyName.StartsWith("FileData "))
					return valueContainingPropertyName.Replace("FileData", prefix + DataDefinitionsBase.FileData);
				else if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
					return valueContainingPropertyName.Replace("CreatedDate", prefix + DataDefinitionsBase.CreatedDate);
				else
					throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

        }

        #endregion
    }
}

using System;
using System.Text;
using System.Data.SqlClient;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// An abstract base class that can be inherited for a ServiceContractAttachment.
    /// </summary>
    internal abstract class ServiceContractAttachmentProviderBase : ProviderBase
    {
        #region Methods

        /// <summary>
        /// Gets a ServiceContractAttachment by its primary key.
        /// </summary>
        /// <param name="identifier">An Int32 that uniquely identifies the ServiceContractAttachment.</param>
        /// <param name="loadSpan">A ServiceContractAttachmentLoadSpan that specifies what columns to load.</param>
        /// <returns>A ServiceContractAttachment object with the specified properties loaded.</returns>
        /// <exception cref="ArgumentException">identifier is less than or equal to zero.</exception>
        /// <exception cref="ArgumentNullException">loadSpan is a null reference.</exception>
       internal virtual ServiceContractAttachment Get(Int32 identifier, ServiceContractAttachmentLoadSpan loadSpan)
        {
            // A non-positive identifier is rejected before any query is issued.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            // Build the entity to return and load it.
            ServiceContractAttachment retServiceContractAttachment = new ServiceContractAttachment(identifier, loadSpan);
            // Load throws EntryNotFoundException when no row has this identifier.
            return Load(retServiceContractAttachment);
        }
        /// <summary>
        /// Fills a ServiceContractAttachment
        /// specified properties.
        /// </summary>
        /// <param name="serviceContractAttachment">A ServiceContractAttachment with the Identifier set.</param>
/// <exception cref="ArgumentNullException">serviceContractAttachment is a null reference.</exception>
        internal virtual void Fill(ServiceContractAttachmentBase serviceContractAttachment)
        {
            // Fills the given instance in place. The returned reference is the same object and is
            // discarded.
            Load(serviceContractAttachment);
        }

        /// <summary>
        /// Inserts a ServiceContractAttachment into the database.
        /// </summary>
        /// <param name="serviceContractAttachment">A ServiceContractAttachment object to insert.</param>
        internal virtual void Insert(ServiceContractAttachment serviceContractAttachment)
        {
            Insert(serviceContractAttachment, true);
        }

        /// <summary>
        /// Inserts a ServiceContractAttachment into the database.
        /// </summary>
        /// <param name="serviceContractAttachment">A ServiceContractAttachment object to insert.</param>
/// <param name="reTryOnSqlException">true to retry if a SQL deadlock or connection error occurs; otherwise, false.</param>
       private void Insert(ServiceContractAttachment serviceContractAttachment, bool reTryOnSqlException)
        {
            ValidateEntity(serviceContractAttachment, "serviceContractAttachment", false);
            ValidateLoadSpan(serviceContractAttachment.LoadSpan, "serviceContractAttachment.LoadSpan");

            // Stays 0 until the output parameter is read.
            Int32 identifier= 0;
            try
            {
                StringBuilder insertSQL = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);

                // Only fields whose state is Dirty become columns; all others get the table
                // defaults. Each branch appends a trailing comma, which is trimmed once after the
                // last branch.
                if (serviceContractAttachment.LoadSpan.IsDirty)
                {
                    insertSQL.Append(" (");
                    StringBuilder valuesSQL = new StringBuilder(" VALUES (");

                    if (serviceContractAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
                    {
                        if (serviceContractAttachment.FileName == null) DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, DBNull.Value);
                        else DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, serviceContractAttachment.FileName);
                        insertSQL.AppendFormat("[{0}],", DataDefinitionsBase.FileName);
                        valuesSQL.Append("@FileName,");
                    }

                    if (serviceContractAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
                    {
                        if (serviceContractAttachment.FileType == null) DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, DBNull.Value);
                        else DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, serviceContractAttachment.FileType);
                        insertSQL.AppendFormat("[{0}],", DataDefinitionsBase.FileType);
                        valuesSQL.Append("@FileType,");
                    }

                    if (serviceContractAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
                    {
                        // FileSize has no null case, so its value is always sent.
                        DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, serviceContractAttachment.FileSize);
                        insertSQL.AppendFormat("[{0}],", DataDefinitionsBase.FileSize);
                        valuesSQL.Append("@FileSize,");
                    }

                    if (serviceContractAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
                    {
                        if (serviceContractAttachment.FileData == null) DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, DBNull.Value);
                        else DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, serviceContractAttachment.FileData);
                        insertSQL.AppendFormat("[{0}],", DataDefinitionsBase.FileData);
                        valuesSQL.Append("@FileData,");
                    }

                    if (serviceContractAttachment.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
                    {
                        // DateTime.MinValue means no date and is stored as NULL. LoadFromReader
                        // passes the same value as the fallback for this column.
                        if (serviceContractAttachment.CreatedDate == DateTime.MinValue) DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
                        else DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, serviceContractAttachment.CreatedDate);
                        insertSQL.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
                        valuesSQL.Append("@CreatedDate,");
                    }

                    if (serviceContractAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
                    {
                        // Guid.Empty is stored as NULL. LoadFromReader passes default(Guid), the
                        // same value, as the fallback.
                        if (serviceContractAttachment.Guid == Guid.Empty) DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
                        else DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, serviceContractAttachment.Guid);
                        insertSQL.AppendFormat("[{0}],", DataDefinitionsBase.Guid);
                        valuesSQL.Append("@Guid,");
                    }

                    // Remove the last ',' from the column names and values.
                    insertSQL.Remove(insertSQL.Length - 1, 1);
                    valuesSQL.Remove(valuesSQL.Length - 1, 1);
                    // Append the values SQL to the insert SQL.
                    valuesSQL.Append(")");
                    insertSQL.Append(")");
                    insertSQL.Append(valuesSQL.ToString());
                }
                else // IsDirty == false.
                {
                    insertSQL.Append(" DEFAULT VALUES");
                }

                // A 4-byte Int32 output parameter that receives the new ID.
                DataAccessService.AddParameter("@identifier", System.Data.ParameterDirection.Output, ParameterType.Int32, 4);
                // SCOPE_IDENTITY returns the identity generated in this batch's scope, so
                // identities created by triggers on the table are not picked up. It runs in the
                // same command, so the output parameter carries it back.
                insertSQL.Append(" SET @identifier = SCOPE_IDENTITY()");

                DataAccessService.Execute(System.Data.CommandType.Text, insertSQL.ToString());
                DataAccessService.GetParameterValue("@identifier", out identifier);
            }
            catch (SqlException ex)
            {
                // Only SQL Server error 1205, raised on the session chosen as deadlock victim, is
                // retried, and only once. Every other SqlException is rethrown unchanged.
                if (reTryOnSqlException && ex.Number == 1205) // Deadlock (retry one time if this occurs).
                {
                    Fenvolia.LoggingManagement.LoggingManager.Publish(
                        "A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time." +
                        Environment.NewLine + Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex),
                        Fenvolia.LoggingManagement.LogEntryLevel.Warning);

                    DataAccessService.ClearParameters(); // Clear the parameters previously added to avoid Parameter Collection Errors.
                    // The nested call passes false, so a second deadlock propagates instead of
                    // recursing again. It sets the identifier itself; the return below keeps this
                    // frame, whose identifier is still 0, from overwriting it.
                    Insert(serviceContractAttachment, false);
                    return; // The retry has already set the identifier.
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Runs on success, on rethrow and after a retry, so no parameter outlives this
                // statement.
                DataAccessService.ClearParameters();
            }
            // Set the ID primary key property on the business object.
            serviceContractAttachment.SetIdentifier(identifier);
        }

        /// <summary>
        /// Updates a ServiceContractAttachment in the database.
        /// </summary>
        /// <param name="serviceContractAttachment">A ServiceContractAttachment object to update.</param>
        internal virtual void Update(ServiceContractAttachment serviceContractAttachment)
        {
            Update(serviceContractAttachment, true);
        }

        /// <summary>
        /// Updates a ServiceContractAttachment in the database.
        /// </summary>
        /// <param name="serviceContractAttachment">A ServiceContractAttachment object to update.</param>
/// <param name="reTryOnSqlException">true to retry if a SQL deadlock or connection error occurs; otherwise, false.</param>
       private void Update(ServiceContractAttachment serviceContractAttachment, bool reTryOnSqlException)
        {
            ValidateEntity(serviceContractAttachment, "serviceContractAttachment");
            ValidateLoadSpan(serviceContractAttachment.LoadSpan, "serviceContractAttachment.LoadSpan");

            // When no base field changed, the method returns without touching the database or the
            // parameter collection.
            if (!((ServiceContractAttachmentLoadSpanBase)serviceContractAttachment.LoadSpan).IsBaseDirty) return;

            StringBuilder SQL = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");
            try
            {

                // Only Dirty fields go into the SET list; all other columns keep their stored
                // values.
                if (serviceContractAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, serviceContractAttachment.FileName);
                    SQL.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileName, " = @FileName,");
                }

                if (serviceContractAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, serviceContractAttachment.FileType);
                    SQL.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileType, " = @FileType,");
                }

                if (serviceContractAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, serviceContractAttachment.FileSize);
                    SQL.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileSize, " = @FileSize,");
                }

                if (serviceContractAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
                {
                    if (serviceContractAttachment.FileData == null) DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, DBNull.Value);
                    else DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, serviceContractAttachment.FileData);
                    SQL.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileData, " = @FileData,");
                }

                if (serviceContractAttachment.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
                {
                    if (serviceContractAttachment.CreatedDate == DateTime.MinValue) DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
                    else DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, serviceContractAttachment.CreatedDate);
                    SQL.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
                }

                if (serviceContractAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
                {
                    if (serviceContractAttachment.Guid == Guid.Empty) DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
                    else DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, serviceContractAttachment.Guid);
                    SQL.AppendFormat("[{0}]{1}", DataDefinitionsBase.Guid, " = @Guid,");
                }

                // Remove the last ',' from the SQL
                SQL.Remove(SQL.Length - 1, 1);

                SQL.Append(" WHERE ID = @identifier");
                // The key comes from the entity itself, and the row is matched on ID only.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContractAttachment.Identifier);

                DataAccessService.Execute(System.Data.CommandType.Text, SQL.ToString());
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205) // Deadlock (retry one time if this occurs).
                {
                    Fenvolia.LoggingManagement.LoggingManager.Publish(
                        "A SQL deadlock or connection error occurred. The update statment will be executed one more time." +
                        Environment.NewLine + Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex),
                        Fenvolia.LoggingManagement.LogEntryLevel.Warning);

                    DataAccessService.ClearParameters(); // Clear the parameters previously added to avoid Parameter Collection Errors.
                    // The nested call passes false, so a second deadlock is rethrown. It also
                    // clears its own parameters in its finally.
                    Update(serviceContractAttachment, false);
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

        /// <summary>
        /// Loads a ServiceContractAttachment entity with all of its properties.
        /// </summary>
        /// <param name="serviceContractAttachment">A loaded ServiceContractAttachment or ServiceContractAttachment and an Identifier.</param>
protected ServiceContractAttachment Load(ServiceContractAttachmentBase serviceContractAttachment)
        {
            ValidateEntity(serviceContractAttachment, "serviceContractAttachment");

            EntityQuery entityQuery = new EntityQuery();
            entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
            try
            {
                // @identifier is added here rather than inside the inner Load. That inner retry
                // path does not clear parameters, so the same parameter serves both attempts, and
                // this finally is the one that removes it.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContractAttachment.Identifier);
                return Load(serviceContractAttachment, entityQuery);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }
        /// <summary>
        /// Loads a ServiceContractAttachment entity.
        /// </summary>
        /// <param name="serviceContractAttachment">The ServiceContractAttachment to fill with data.</param>
        /// <param name="entityQuery">An EntityQuery.</param>
        /// <returns>A ServiceContractAttachment with the specified properties loaded.</returns>
protected ServiceContractAttachment Load(ServiceContractAttachmentBase serviceContractAttachment, EntityQuery entityQuery)
        {
            return Load(serviceContractAttachment, entityQuery, true);
        }

        /// <summary>
        /// Loads a ServiceContractAttachment entity.
        /// </summary>
        /// <param name="serviceContractAttachment">The ServiceContractAttachment to fill with data.</param>
        /// <param name="entityQuery">An EntityQuery.</param>
        /// <param name="reTryOnSqlException">true to retry if a SQL deadlock or connection error occurs; otherwise, false.</param>
        /// <returns>A ServiceContractAttachment with the specified properties loaded.</returns>
private ServiceContractAttachment Load(ServiceContractAttachmentBase serviceContractAttachment, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateEntity(serviceContractAttachment, "serviceContractAttachment");

            System.Data.IDataReader reader = null;
            try
            {
                reader = GetReader(serviceContractAttachment.LoadSpan, entityQuery);

                if (reader != null && reader.Read())
                {
                    // The cast requires the instance to be a ServiceContractAttachment. Any other
                    // ServiceContractAttachmentBase subtype throws InvalidCastException.
                    return LoadFromReader((ServiceContractAttachment)serviceContractAttachment, reader);
                }

                // No data was found for the specified identifier, throw an EntryNotFoundException.
                Fenvolia.Exceptions.EntryNotFoundException entryNotFoundException = new Fenvolia.Exceptions.EntryNotFoundException("No entry was found for the supplied Identifier.");
                // EntryNotFoundException is not a SqlException, so it is never retried. It goes
                // straight to the caller with the identifier attached.
                entryNotFoundException.AdditionalInformation.Add("Identifier", serviceContractAttachment.Identifier.ToString());
                throw entryNotFoundException;
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205) // Deadlock (retry one time if this occurs).
                {
                    Fenvolia.LoggingManagement.LoggingManager.Publish(
                        "A SQL deadlock or connection error occurred. The select statment will be executed one more time." +
                        Environment.NewLine + Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex),
                        Fenvolia.LoggingManagement.LogEntryLevel.Warning);

                    // The reader is closed before the retry opens a new one, so only one reader is
                    // open at a time.
                    if (reader != null) reader.Close(); // Cleanup the original reader if it is open.
                    return Load(serviceContractAttachment, entityQuery, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                if (reader != null) reader.Close(); // Cleanup the reader.
            }
        }

        /// <summary>
        /// Loads a ServiceContractAttachment and fills it with the first data row returned.
        /// </summary>
        /// <param name="loadSpan">The ServiceContractAttachmentLoadSpan to use as a template.</param>
        /// <param name="entityQuery">An EntityQuery.</param>
        /// <returns>A ServiceContractAttachment with the specified properties loaded.</returns>
protected ServiceContractAttachment Load(ServiceContractAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return Load(loadSpan, entityQuery, true);
        }

        /// <summary>
        /// Loads a ServiceContractAttachment and fills it with the first data row returned.
        /// </summary>
        /// <param name="loadSpan">The ServiceContractAttachmentLoadSpan to use as a template.</param>
        /// <param name="entityQuery">An EntityQuery.</param>
        /// <param name="reTryOnSqlException">true to retry if a SQL deadlock or connection error occurs; otherwise, false.</param>
        /// <returns>A ServiceContractAttachment with the specified properties loaded.</returns>
private ServiceContractAttachment Load(ServiceContractAttachmentLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            System.Data.IDataReader reader = null;
            try
            {
                reader = GetReader(loadSpan, entityQuery);

                // Only the first row is used; any further rows are ignored.
                if (reader != null && reader.Read())
                {
                    // GetColumnsToSelect always selects the identifier column, so it is present
                    // here; 0 is the fallback value.
                    ServiceContractAttachment serviceContractAttachment = new ServiceContractAttachment(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
                    return LoadFromReader(serviceContractAttachment, reader);
                }
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205) // Deadlock (retry one time if this occurs).
                {
                    Fenvolia.LoggingManagement.LoggingManager.Publish(
                        "A SQL deadlock or connection error occurred. The select statment will be executed one more time." +
                        Environment.NewLine + Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex),
                        Fenvolia.LoggingManagement.LogEntryLevel.Warning);

                    if (reader != null) reader.Close(); // Cleanup the original reader if it is open.
                    return Load(loadSpan, entityQuery, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                if (reader != null) reader.Close(); // Cleanup the reader.
            }
            // When no row matches, this overload returns null, unlike the entity overload, which
            // throws EntryNotFoundException.
            return null;
        }

        /// <summary>
        /// Loads a collection of ServiceContractAttachments.
        /// </summary>
        /// <param name="loadSpan">The ServiceContractAttachmentLoadSpan to use as a template.</param>
        /// <param name="entityQuery">An EntityQuery.</param>
        /// <returns>A ServiceContractAttachmentCollection with the specified properties loaded.</returns>
        protected virtual ServiceContractAttachmentCollection LoadCollection(ServiceContractAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
        {
            if (entityQuery != null)
            {
                return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
            }
            else
            {
                // 30 is the timeout used when no EntityQuery supplies SqlTimeout.
                return LoadCollection(loadSpan, entityQuery, 30);
            }
        }

        /// <summary>
        /// Loads a collection of ServiceContractAttachments.
        /// </summary>
        /// <param name="loadSpan">The ServiceContractAttachmentLoadSpan to use as a template.</param>
        /// <param name="entityQuery">An EntityQuery.</param>
        /// <returns>A ServiceContractAttachmentCollection with the specified properties loaded.</returns>
        protected virtual ServiceContractAttachmentCollection LoadCollection(ServiceContractAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Loads a collection of ServiceContractAttachments.
        /// </summary>
        /// <param name="loadSpan">The ServiceContractAttachmentLoadSpan to use as a template.</param>
        /// <param name="entityQuery">An EntityQuery.</param>
        /// <returns>A ServiceContractAttachmentCollection with the specified properties loaded.</returns>
        private ServiceContractAttachmentCollection LoadCollection(ServiceContractAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            System.Data.IDataReader reader = null;
            // An empty result returns an empty collection, never null.
            ServiceContractAttachmentCollection serviceContractAttachmentCollection = new ServiceContractAttachmentCollection();
            try
            {
                reader = GetReader(loadSpan, entityQuery, commandTimeout);

                if (reader != null && reader.Read())
                {
                    // IsLoading is set only around the adds and is reset after the last row.
                    serviceContractAttachmentCollection.IsLoading = true;
                    ServiceContractAttachment serviceContractAttachment = null;

                    do
                    {
                        // Every entity in the collection shares the same loadSpan instance.
                        serviceContractAttachment = new ServiceContractAttachment(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
                        serviceContractAttachmentCollection.Add(LoadFromReader(serviceContractAttachment, reader));
                    } while (reader.Read());

                    serviceContractAttachmentCollection.IsLoading = false;
                }

                return serviceContractAttachmentCollection;
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205) // Deadlock (retry one time if this occurs).
                {
                    Fenvolia.LoggingManagement.LoggingManager.Publish(
                        "A SQL deadlock or connection error occurred. The select statment will be executed one more time." +
                        Environment.NewLine + Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex),
                        Fenvolia.LoggingManagement.LogEntryLevel.Warning);

                    if (reader != null) reader.Close(); // Cleanup the original reader if it is open.
                    // The retry builds a new collection, so rows read before the deadlock are not
                    // added twice.
                    return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                if (reader != null) reader.Close(); // Cleanup the reader.
            }
        }

        /// <summary>
        /// Gets the number of ServiceContractAttachments that match the specified WHERE clause.
        /// </summary>
        internal int GetCollectionCount(EntityQuery entityQuery)
        {
            if (entityQuery != null)
            {
                return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
            }
            else
            {
                // 30 is the timeout used when no EntityQuery supplies SqlTimeout.
                return GetCollectionCount(entityQuery, 30);
            }
        }

        /// <summary>
        /// Gets the number of ServiceContractAttachments that match the specified WHERE clause.
        /// </summary>
        internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
        {
            return GetCollectionCount(entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Gets the number of ServiceContractAttachments that match the specified WHERE clause.
        /// </summary>
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            System.Text.StringBuilder SQL = new StringBuilder();
            // Only the join and WHERE parts of the query are applied. Sort and paging settings do
            // not affect the count.
            SQL.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            if (entityQuery != null)
            {
                SQL.Append(entityQuery.GetJoinStatement(null));
                SQL.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            try
            {
                // SQL Server returns COUNT as int, which matches the unboxing cast. No parameters
                // are added or cleared here.
                return (int)DataAccessService.ExecuteScalar(System.Data.CommandType.Text, SQL.ToString(), commandTimeout);
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205) // Deadlock (retry one time if this occurs).
                {
                    Fenvolia.LoggingManagement.LoggingManager.Publish(
                        "A SQL deadlock or connection error occurred. The select statment will be executed one more time." +
                        Environment.NewLine + Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex),
                        Fenvolia.LoggingManagement.LogEntryLevel.Warning);

                    // No reader or parameters are held, so the retry needs no cleanup first.
                    return GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Executes (Fenvolia.Data.Access.DataAccessService.Execute) a SqlDataReader to load a ServiceContractAttachmentCollection.
        /// </summary>
        /// <param name="loadSpan">The ServiceContractAttachmentLoadSpan to use as a template.</param>
        /// <param name="entityQuery">An EntityQuery.</param>
        /// <returns>A SqlDataReader.</returns>
        protected System.Data.IDataReader GetReader(ServiceContractAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // This overload always uses 30, whatever entityQuery.SqlTimeout holds. The
            // single-entity Load methods go through it.
            return GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Executes (Fenvolia.Data.Access.DataAccessService.Execute) a SqlDataReader to load a ServiceContractAttachmentCollection.
        /// </summary>
        /// <param name="loadSpan">The ServiceContractAttachmentLoadSpan to use as a template.</param>
        /// <param name="entityQuery">An EntityQuery.</param>
        /// <returns>A SqlDataReader.</returns>
       protected System.Data.IDataReader GetReader(ServiceContractAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            System.Data.IDataReader reader = null;
            string SQL = GetSelectStatement(loadSpan, entityQuery);
            DataAccessService.Execute(System.Data.CommandType.Text, SQL, out reader, commandTimeout);
            return reader;
        }

        /// <summary>
        /// Fills the specified ServiceContractAttachment with data from reader.
        /// </summary>
        /// <param name="serviceContractAttachment">The ServiceContractAttachment to fill with data.</param>
        /// <param name="reader">A SqlDataReader that contains ServiceContractAttachment data.</param>
        /// <returns>A ServiceContractAttachment with the specified properties loaded.</returns>
        protected ServiceContractAttachment LoadFromReader(ServiceContractAttachment serviceContractAttachment, System.Data.IDataReader reader)
        {
            ValidateEntity(serviceContractAttachment, "serviceContractAttachment");

            // When LoadProperties is false, the entity is returned unchanged.
            if (serviceContractAttachment.LoadSpan.LoadProperties)
            {
                // Stop property changed events from being raised on this instance.
                serviceContractAttachment.SetLoadingStatus(true);

                // Now use the loadSpan to fill the retEntity with data.
                // For each property on this entity...
                if (serviceContractAttachment.LoadSpan.FileName.Load && serviceContractAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty) serviceContractAttachment.FileName = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileName, string.Empty);
                if (serviceContractAttachment.LoadSpan.FileType.Load && serviceContractAttachment.LoadSpan.FileType.State != LoadSpanState.Dirty) serviceContractAttachment.FileType = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileType, string.Empty);
                if (serviceContractAttachment.LoadSpan.FileSize.Load && serviceContractAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty) serviceContractAttachment.FileSize = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileSize, 0);
                // FileData falls back to a null array, not an empty one.
                if (serviceContractAttachment.LoadSpan.FileData.Load && serviceContractAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty) serviceContractAttachment.FileData = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileData, default(Byte[]));
                if (serviceContractAttachment.LoadSpan.CreatedDate.Load && serviceContractAttachment.LoadSpan.CreatedDate.State != LoadSpanState.Dirty) serviceContractAttachment.CreatedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedDate, DateTime.MinValue);
                if (serviceContractAttachment.LoadSpan.Guid.Load && serviceContractAttachment.LoadSpan.Guid.State != LoadSpanState.Dirty) serviceContractAttachment.Guid = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Guid, default(Guid));

                // Reset only after all six properties are assigned, so no change events are raised
                // during the fill.
                serviceContractAttachment.SetLoadingStatus(false);
            }

            return serviceContractAttachment;
        }

        /// <summary>
        /// Generates a SQL select statement to load a ServiceContractAttachmentCollection.
        /// </summary>
        /// <param name="loadSpan">The ServiceContractAttachmentLoadSpan to use as a template.</param>
        /// <param name="entityQuery">An EntityQuery.</param>
        /// <returns>A SQL select statement.</returns>
        protected string GetSelectStatement(ServiceContractAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder SQL = new StringBuilder("SELECT ");

            string colsToSelect = GetColumnsToSelect(loadSpan);
            SQL.Append(colsToSelect);

            // Without a SortExpression the rows are numbered by the identifier, so each page still
            // has a fixed order.
            if (entityQuery != null && entityQuery.EnablePaging) SQL.Append(", ROW_NUMBER() OVER(ORDER BY " +
                (string.IsNullOrEmpty(entityQuery.SortExpression) ? string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier) : entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName)) +
                ") as RowNum");

            SQL.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

            if (entityQuery != null)
            {
                SQL.Append(entityQuery.GetJoinStatement(null));
                SQL.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            // ORDER BY is added only without paging. With paging the sort goes into ROW_NUMBER
            // OVER instead, since SQL Server rejects ORDER BY in a derived table that has no TOP.
            if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging) SQL.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // Paging wraps the query as a derived table aliased with the table name, so the
                // outer SELECT can reuse colsToSelect, whose columns are qualified as
                // TABLE.COLUMN. RowNum is filtered outside because ROW_NUMBER cannot be used in
                // the WHERE clause of the SELECT that computes it. StartRowIndex is zero-based and
                // RowNum starts at 1. For example, StartRowIndex 20 and MaximumRows 10 give RowNum
                // BETWEEN 21 AND 30.
                SQL.Insert(0, string.Format("SELECT {0} FROM (", colsToSelect));
                // Add the row_number based paging stuff.
                SQL.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }
            return SQL.ToString();
        }

        /// <summary>
        /// Generates the column names to load a ServiceContractAttachment
        /// </summary>
        /// <param name="loadSpan">A ServiceContractAttachmentLoadSpan that specifies what columns to load.</param>
protected string GetColumnsToSelect(ServiceContractAttachmentLoadSpan loadSpan)
        {
            StringBuilder colsToSelect = new StringBuilder();
            // The identifier is needed to construct each entity from a row in Load and
            // LoadCollection.
            colsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier); // Always load the Identifier.
            // This Load and not-Dirty condition must match LoadFromReader exactly, because
            // LoadFromReader reads only the columns selected here. Dirty fields are left out so a
            // reload does not overwrite unsaved changes.
            if (loadSpan.FileName.Load && loadSpan.FileName.State != LoadSpanState.Dirty) colsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileName);
            if (loadSpan.FileType.Load && loadSpan.FileType.State != LoadSpanState.Dirty) colsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileType);
            if (loadSpan.FileSize.Load && loadSpan.FileSize.State != LoadSpanState.Dirty) colsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileSize);
            if (loadSpan.FileData.Load && loadSpan.FileData.State != LoadSpanState.Dirty) colsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileData);
            if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty) colsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
            if (loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpanState.Dirty) colsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);
            return colsToSelect.ToString();
        }
        #endregion Methods 

        #region Nested Types (1) 
        /// <summary>
        /// Defines the ServiceContractAttachment entity and it's columns.
        /// </summary>
        internal class DataDefinitionsBase
        {
            /// <summary>
            /// Table and column names are constants concatenated into the SQL text. Field values
            /// always travel as parameters.
            /// </summary>
            public const string Table = "SERVICE_CONTRACT_ATTACHMENTS";
            public const string Identifier = "ID";
            public const string FileName = "FILE_NAME";
            public const string FileType = "FILE_TYPE";
            public const string FileSize = "FILE_SIZE";
            public const string FileData = "FILE_DATA";
            public const string CreatedDate = "DT_CREATED";
            public const string Guid = "GUID";

            public static readonly Fenvolia.Data.Access.ColumnInfo IdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(Identifier, ParameterType.Int32);
            /// <summary>
            /// The parameter size limits file name and file type to 255 characters.
            /// </summary>
            public static readonly Fenvolia.Data.Access.ColumnInfo FileNameColumn = new Fenvolia.Data.Access.ColumnInfo(FileName, ParameterType.StringVariable, 255);
            public static readonly Fenvolia.Data.Access.ColumnInfo FileTypeColumn = new Fenvolia.Data.Access.ColumnInfo(FileType, ParameterType.StringVariable, 255);
            public static readonly Fenvolia.Data.Access.ColumnInfo FileSizeColumn = new Fenvolia.Data.Access.ColumnInfo(FileSize, ParameterType.Int32, 4);
            public static readonly Fenvolia.Data.Access.ColumnInfo FileDataColumn = new Fenvolia.Data.Access.ColumnInfo(FileData, ParameterType.Binary);
            /// <summary>
            /// Bound as datetime2 so values before 1753 are representable. DateTime.MinValue itself
            /// is sent as NULL by Insert and Update.
            /// </summary>
            public static readonly Fenvolia.Data.Access.ColumnInfo CreatedDateColumn = new Fenvolia.Data.Access.ColumnInfo(CreatedDate, ParameterType.DateTime2, 8);
            public static readonly Fenvolia.Data.Access.ColumnInfo GuidColumn = new Fenvolia.Data.Access.ColumnInfo(Guid, ParameterType.Uuid, 16);

            /// <summary>
            /// Resolves a property name using table aliases.
            /// </summary>
            /// <param name="valueContainingPropertyName">A string representing a property name.</param>
            /// <param name="tableAlias">The table alias to use in the resolved name or null to use the table name as the alias.</param>
            /// <returns>A string containing the resolved property name.</returns>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // A null or empty alias falls back to the table name, the same qualifier
                // GetColumnsToSelect uses.
                if (string.IsNullOrEmpty(tableAlias)) tableAlias = DataDefinitionsBase.Table;
                string qualifer = tableAlias + ".";

                // A name matches when it equals the property or is followed by a space.
                // 'CreatedDate DESC' resolves, but 'CreatedDateX' ends in NotSupportedException.
                // Replace rewrites every occurrence; for example, 'FileName ASC' with alias 'a'
                // becomes 'a.FILE_NAME ASC'.
                if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier ")) return valueContainingPropertyName.Replace("Identifier", qualifer + DataDefinitionsBase.Identifier);
                if (valueContainingPropertyName.Equals("FileName") || valueContainingPropertyName.StartsWith("FileName ")) return valueContainingPropertyName.Replace("FileName", qualifer + DataDefinitionsBase.FileName);
                if (valueContainingPropertyName.Equals("FileType") || valueContainingPropertyName.StartsWith("FileType ")) return valueContainingPropertyName.Replace("FileType", qualifer + DataDefinitionsBase.FileType);
                if (valueContainingPropertyName.Equals("FileSize") || valueContainingPropertyName.StartsWith("FileSize ")) return valueContainingPropertyName.Replace("FileSize", qualifer + DataDefinitionsBase.FileSize);
                if (valueContainingPropertyName.Equals("FileData") || valueContainingPropertyName.StartsWith("FileData ")) return valueContainingPropertyName.Replace("FileData", qualifer + DataDefinitionsBase.FileData);
                if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate ")) return valueContainingPropertyName.Replace("CreatedDate", qualifer + DataDefinitionsBase.CreatedDate);
                if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid ")) return valueContainingPropertyName.Replace("Guid", qualifer + DataDefinitionsBase.Guid);

                // Reached for any name that is not one of the seven properties, including a
                // null-free but unknown sort or filter name.
                throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }
        }//End of class DataDefinitionsBase
        #endregion Nested Types 
    }//End of class ServiceContractAttachmentProviderBase
}//End of namespace Fenvolia.cSupport.Providers.Generated

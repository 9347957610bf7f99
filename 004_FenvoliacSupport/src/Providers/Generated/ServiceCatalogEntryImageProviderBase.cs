/*
 * Reads, inserts, updates and counts rows of SERVICE_CATALOG_ENTRY_IMAGES and maps them to
 * ServiceCatalogEntryImage entities. The entity's load span decides which columns take part:
 * ImageData is written only when marked dirty, and read only when requested and not dirty. Reads
 * run GetSelectStatement, then GetReader, then LoadFromReader, and single-row loads go through
 * Load while multi-row loads go through LoadCollection. SQL parameters build up on the shared
 * DataAccessService, must be added before the statement runs, and are cleared in finally blocks.
 * Each database call retries once on SQL Server error 1205, the deadlock-victim code, and passes
 * false so the second attempt never retries again.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// A base provider that contains generated code. 
    /// For custom code, use <see cref="Fenvolia.cSupport.Providers.ServiceCatalogEntryImageProvider"></see>, 
    /// which inherits this class.
    /// </summary>
    internal abstract class ServiceCatalogEntryImageProviderBase : ProviderBase
    {
        #region Get Methods

        /// <summary>
        /// Retrieves an entity by its identifier.
        /// </summary>
        /// <returns>The matching entity, or null if not found matching the identifier.</returns>
        internal virtual ServiceCatalogEntryImage Get(int identifier, ServiceCatalogEntryImageLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            // The entity is created with only its identifier and span; Load then fills it from the
            // row whose ID matches.
            ServiceCatalogEntryImage serviceCatalogEntryImage = new ServiceCatalogEntryImage(identifier, loadSpan);
            return Load(serviceCatalogEntryImage);
        }

       
        #endregion

        #region Fill Methods

        /// <overloads>
        /// Fills an entity with values from the data source matching the entity's identifier.
        /// </overloads>
        /// <summary>
        /// Fills an entity with values from the data source matching the entity's identifier.
        /// </summary>
        internal virtual void Fill(ServiceCatalogEntryImageBase serviceCatalogEntryImage)
        {
            // The entity's current Identifier selects the row and its LoadSpan selects the
            // columns. The returned instance is the same object, so it is discarded.
            Load(serviceCatalogEntryImage);
        }
        
        
        #endregion

        #region Insert Methods

        /// <summary>
        /// Inserts an <see cref="Entities.ServiceCatalogEntryImage"/> into the data store.
        /// </summary>
        internal virtual void Insert(ServiceCatalogEntryImage serviceCatalogEntryImage)
        {
            // Public entry point: allows one retry on a deadlock.
            Insert(serviceCatalogEntryImage, true);
        }

        /// <summary>
        /// Inserts an <see cref="Entities.ServiceCatalogEntryImage"/> into the data store.
        /// </summary>
        private void Insert(ServiceCatalogEntryImage serviceCatalogEntryImage, bool reTryOnSqlException)
        {
            ValidateEntity(serviceCatalogEntryImage, "serviceCatalogEntryImage", false);
            ValidateLoadSpan(serviceCatalogEntryImage.LoadSpan, "serviceCatalogEntryImage.LoadSpan");

            // Stays 0 unless the insert succeeds and the output parameter is read back.
            int identifier = 0;
            try
            {
                StringBuilder sql = new StringBuilder("INSERT INTO SERVICE_CATALOG_ENTRY_IMAGES");

                // A clean span inserts a row with all column defaults and takes its new ID from
                // the identity column.
                if (serviceCatalogEntryImage.LoadSpan.IsDirty == true)
                {
                    sql.Append(" (");
                    StringBuilder sqlValue = new StringBuilder(" VALUES (");

                    // Only a dirty ImageData becomes a column. A null value is sent as DBNull so
                    // the column is stored as NULL.
                    if (serviceCatalogEntryImage.LoadSpan.ImageData.State == LoadSpanState.Dirty)
                    {
                        if (serviceCatalogEntryImage.ImageData == null)
                        {
                            DataAccessService.AddParameter("@ImageData", DataDefinitionsBase.ImageDataColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ImageData", DataDefinitionsBase.ImageDataColumn, serviceCatalogEntryImage.ImageData);
                        }
                        sql.AppendFormat("[{0}],", "IMAGE_DATA");
                        sqlValue.Append("@ImageData,");
                    }

                    // Trims the trailing comma from both lists. With a dirty ImageData the
                    // statement becomes "INSERT INTO SERVICE_CATALOG_ENTRY_IMAGES ([IMAGE_DATA])
                    // VALUES (@ImageData)".
                    sql.Remove(sql.Length - 1, 1);
                    sqlValue.Remove(sqlValue.Length - 1, 1);

                    sqlValue.Append(")");
                    sql.Append(")");

                    sql.Append(sqlValue.ToString());
                }
                else
                {
                    sql.Append(" DEFAULT VALUES");
                }

                // The output parameter is 4 bytes wide for an Int32. SCOPE_IDENTITY() returns the
                // identity generated by this insert in the current scope.
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
                sql.Append(" SET @identifier = SCOPE_IDENTITY()");

                DataAccessService.Execute(CommandType.Text, sql.ToString());
                DataAccessService.GetParameterValue("@identifier", out identifier);

            }
            catch (SqlException sqlException)
            {
                // Only error 1205 with retry still allowed is repeated. Any other SqlException, or
                // a second deadlock, is rethrown unchanged.
                if (reTryOnSqlException == true && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. " +
                        "The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

                    // Parameters from the failed attempt are cleared first so the retry does not
                    // add @ImageData and @identifier a second time.
                    DataAccessService.ClearParameters();
                    Insert(serviceCatalogEntryImage, false);
                    // The nested call has already set the identifier. Returning here keeps the
                    // outer call from overwriting it with 0.
                    return;
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Runs on success, on rethrow and after a retry, so no parameter is left for the
                // next command on the shared service.
                DataAccessService.ClearParameters();
            }

            // Reached only after a successful execute, so a failed insert never gives the entity
            // an identifier.
            serviceCatalogEntryImage.SetIdentifier(identifier);
        }
        
        #endregion

        #region Update Methods

        /// <summary>
        /// Saves an <see cref="Entities.ServiceCatalogEntryImage"/> into the data store.
        /// </summary>
        internal virtual void Update(ServiceCatalogEntryImage serviceCatalogEntryImage)
        {
            // Public entry point: allows one retry on a deadlock.
            Update(serviceCatalogEntryImage, true);
        }

        /// <summary>
        /// Saves an <see cref="Entities.ServiceCatalogEntryImage"/> into the data store.
        /// </summary>
        private void Update(ServiceCatalogEntryImage serviceCatalogEntryImage, bool reTryOnSqlException)
        {
            ValidateEntity(serviceCatalogEntryImage, "serviceCatalogEntryImage");
            ValidateLoadSpan(serviceCatalogEntryImage.LoadSpan, "serviceCatalogEntryImage.LoadSpan");

            // A span with no dirty base properties sends nothing to the database and returns at
            // once.
            if (((ServiceCatalogEntryImageLoadSpanBase)serviceCatalogEntryImage.LoadSpan).IsBaseDirty == false)
            {
                return;
            }

            StringBuilder sql = new StringBuilder("UPDATE SERVICE_CATALOG_ENTRY_IMAGES SET ");

            try
            {
                // Same rule as insert: only a dirty ImageData is written, and a null value becomes
                // DBNull.
                if (serviceCatalogEntryImage.LoadSpan.ImageData.State == LoadSpanState.Dirty)
                {
                    if (serviceCatalogEntryImage.ImageData == null)
                    {
                        DataAccessService.AddParameter("@ImageData", DataDefinitionsBase.ImageDataColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@ImageData", DataDefinitionsBase.ImageDataColumn, serviceCatalogEntryImage.ImageData);
                    }
                    sql.AppendFormat("[{0}]{1}", "IMAGE_DATA", " = @ImageData,");
                }

                // Drops the trailing comma, giving "UPDATE SERVICE_CATALOG_ENTRY_IMAGES SET
                // [IMAGE_DATA] = @ImageData WHERE ID = @identifier".
                sql.Remove(sql.Length - 1, 1);
                sql.Append(" WHERE ID = @identifier");

                // The row is matched by the entity's Identifier, so the entity must already have
                // one from an earlier insert or load.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceCatalogEntryImage.Identifier);

                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            catch (SqlException sqlException)
            {
                // Error 1205 is retried once with retry turned off. Any other error is rethrown.
                if (reTryOnSqlException == true && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. " +
                        "The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

                    DataAccessService.ClearParameters();
                    // Unlike insert, no return is needed: nothing follows the try block except the
                    // finally block that clears parameters.
                    Update(serviceCatalogEntryImage, false);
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

        #region Private Methods

        protected ServiceCatalogEntryImage Load(ServiceCatalogEntryImageBase serviceCatalogEntryImage)
        {
            ValidateEntity(serviceCatalogEntryImage, "serviceCatalogEntryImage");
            EntityQuery entityQuery = new EntityQuery();
            // The condition is table-qualified as SERVICE_CATALOG_ENTRY_IMAGES.ID so it stays
            // unambiguous if the query later gets joins.
            entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", "SERVICE_CATALOG_ENTRY_IMAGES", "ID");
            try
            {
                // This must be added before the nested Load runs, because the select statement
                // refers to @identifier.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceCatalogEntryImage.Identifier);
                return Load(serviceCatalogEntryImage, entityQuery);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Fills an existing entity from the first row of a custom query, with one deadlock retry
        /// allowed.
        /// </summary>
        protected ServiceCatalogEntryImage Load(ServiceCatalogEntryImageBase serviceCatalogEntryImage, EntityQuery entityQuery)
        {
            return Load(serviceCatalogEntryImage, entityQuery, true);
        }

        /// <summary>
        /// The entity must actually be a ServiceCatalogEntryImage, or the cast before
        /// LoadFromReader throws InvalidCastException. Only the first row is used; any others are
        /// ignored.
        /// </summary>
        private ServiceCatalogEntryImage Load(ServiceCatalogEntryImageBase serviceCatalogEntryImage, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateEntity(serviceCatalogEntryImage, "serviceCatalogEntryImage");

            IDataReader reader = null;

            try
            {
                reader = GetReader(serviceCatalogEntryImage.LoadSpan, entityQuery);
                // No row means the identifier has no match, and that is signalled by throwing, not
                // by returning null.
                if (reader != null && reader.Read())
                {
                    return LoadFromReader((ServiceCatalogEntryImage)serviceCatalogEntryImage, reader);
                }
                else
                {
                    // The identifier is attached to the exception so the missing ID appears in its
                    // details.
                    EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                    ex.AdditionalInformation.Add("Identifier", serviceCatalogEntryImage.Identifier.ToString());
                    throw ex;
                }
            }
            catch (SqlException sqlException)
            {
                // Error 1205 with retry allowed closes the open reader first, then repeats the
                // whole select once.
                if (reTryOnSqlException == true && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. " +
                        "The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // The retry reuses the same EntityQuery. Any parameters the caller added are
                    // still present, because they are cleared only by the caller.
                    return Load(serviceCatalogEntryImage, entityQuery, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Runs on every exit, including after a retry and a thrown EntryNotFoundException,
                // so the reader is never left open.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Creates a new entity from the first row of a query rather than filling one that already
        /// exists.
        /// </summary>
        protected ServiceCatalogEntryImage Load(ServiceCatalogEntryImageLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return Load(loadSpan, entityQuery, true);
        }

        private ServiceCatalogEntryImage Load(ServiceCatalogEntryImageLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            try
            {
                reader = GetReader(loadSpan, entityQuery);
                if (reader != null && reader.Read())
                {
                    // The entity's identifier comes from the ID column, with 0 as the fallback.
                    // The span passed in decides which other columns are read.
                    ServiceCatalogEntryImage serviceCatalogEntryImage = new ServiceCatalogEntryImage(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
                    return LoadFromReader(serviceCatalogEntryImage, reader);
                }
                else
                {
                    // Unlike the entity-based Load, an empty result here returns null instead of
                    // throwing.
                    return null;
                }
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException == true && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. " +
                        "The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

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
        /// With no query there is no filter and the 30-second timeout is used. Otherwise the
        /// query's own SqlTimeout applies.
        /// </summary>
        protected virtual ServiceCatalogEntryImageCollection LoadCollection(ServiceCatalogEntryImageLoadSpan loadSpan, EntityQuery entityQuery)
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

        protected virtual ServiceCatalogEntryImageCollection LoadCollection(ServiceCatalogEntryImageLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Builds one entity per row. Zero rows gives an empty collection, never null.
        /// </summary>
        private ServiceCatalogEntryImageCollection LoadCollection(ServiceCatalogEntryImageLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            ServiceCatalogEntryImageCollection serviceCatalogEntryImageCollection = new ServiceCatalogEntryImageCollection();

            try
            {
                reader = GetReader(loadSpan, entityQuery, commandTimeout);
                if (reader != null && reader.Read())
                {
                    // IsLoading is true only while rows are added and is reset after the last one.
                    // An exception partway through leaves it set.
                    serviceCatalogEntryImageCollection.IsLoading = true;
                    ServiceCatalogEntryImage serviceCatalogEntryImage = null;
                    // The first row was already read by the check above, so a do-while handles
                    // that row before asking for the next.
                    do
                    {
                        serviceCatalogEntryImage = new ServiceCatalogEntryImage(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
                        serviceCatalogEntryImageCollection.Add(LoadFromReader(serviceCatalogEntryImage, reader));
                    }
                    while (reader.Read());
                    serviceCatalogEntryImageCollection.IsLoading = false;
                }
                return serviceCatalogEntryImageCollection;
            }
            catch (SqlException sqlException)
            {
                // A deadlock discards the partly filled collection: the retry builds a fresh one
                // from scratch.
                if (reTryOnSqlException == true && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. " +
                        "The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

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

        /// <summary>
        /// Same timeout rule as LoadCollection: the query's SqlTimeout, or 30 seconds when the
        /// query is null.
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

        /// <summary>
        /// Counts matching rows with a single scalar query. No reader is opened, so there is
        /// nothing to close on retry.
        /// </summary>
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            StringBuilder sql = new StringBuilder();

            // Counting the ID column gives "SELECT COUNT(SERVICE_CATALOG_ENTRY_IMAGES.ID) FROM
            // SERVICE_CATALOG_ENTRY_IMAGES".
            sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "SERVICE_CATALOG_ENTRY_IMAGES", "ID");

            if (entityQuery != null)
            {
                // Joins and the WHERE clause are added exactly as GetSelectStatement adds them, so
                // the count matches the rows a load would return, ignoring paging.
                sql.Append(entityQuery.GetJoinStatement(null));
                sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            try
            {
                // COUNT returns an int in SQL Server, so the unboxing cast to int matches the
                // scalar's type.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException == true && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. " +
                        "The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

                    return GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
        }
        
        /// <summary>
        /// This overload always uses 30 seconds and ignores entityQuery.SqlTimeout. Only
        /// LoadCollection passes the query's timeout through.
        /// </summary>
        protected IDataReader GetReader(ServiceCatalogEntryImageLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Runs the generated select and returns the open reader. The caller must close it, as
        /// every Load does in its finally block.
        /// </summary>
        protected IDataReader GetReader(ServiceCatalogEntryImageLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            string sqlStatement = GetSelectStatement(loadSpan, entityQuery);
            DataAccessService.Execute(CommandType.Text, sqlStatement, out reader, commandTimeout);

            return reader;
        }

        /// <summary>
        /// Copies the selected columns into the entity and returns the same instance.
        /// </summary>
        protected ServiceCatalogEntryImage LoadFromReader(ServiceCatalogEntryImage serviceCatalogEntryImage, IDataReader reader)
        {
            ValidateEntity(serviceCatalogEntryImage, "serviceCatalogEntryImage");

            // A span that does not load properties leaves the entity with just its identifier.
            if (serviceCatalogEntryImage.LoadSpan.LoadProperties == true)
            {
                // The loading flag is set around the assignments, so property sets made here are
                // marked as loaded data rather than as user changes.
                serviceCatalogEntryImage.SetLoadingStatus(true);

                // Uses the same test as GetColumnsToSelect, so IMAGE_DATA is read only when it was
                // selected. A dirty, unsaved value in memory is not overwritten.
                if (serviceCatalogEntryImage.LoadSpan.ImageData.Load == true &&
                    serviceCatalogEntryImage.LoadSpan.ImageData.State !=
                        LoadSpanState.Dirty)
                {
                    // A NULL column falls back to the null default, so ImageData becomes null
                    // rather than an empty array.
                    serviceCatalogEntryImage.ImageData = (byte[])DataAccessHelper.GetValueFromReader(reader, "IMAGE_DATA", null);
                }

                serviceCatalogEntryImage.SetLoadingStatus(false);
            }

            return serviceCatalogEntryImage;
        }

        /// <summary>
        /// Builds the full SELECT: columns from the span, then optional joins, filter, sorting and
        /// row-number paging from the query.
        /// </summary>
        protected string GetSelectStatement(ServiceCatalogEntryImageLoadSpan loadSpan, EntityQuery entityQuery)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder sql = new StringBuilder("SELECT ");
            string resolvedSelectStatement = GetColumnsToSelect(loadSpan);
            sql.Append(resolvedSelectStatement);

            // For paging, a ROW_NUMBER column is added. It follows the sort expression, or ID when
            // none is given, so the page order is always fixed.
            if (entityQuery != null && entityQuery.EnablePaging == true)
            {
                sql.Append(", ROW_NUMBER() OVER(ORDER BY ");

                if (string.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    sql.Append(string.Format("{0}.{1}", "SERVICE_CATALOG_ENTRY_IMAGES", "ID"));
                }
                else
                {
                    sql.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
                }

                sql.Append(") as RowNum");
            }

            // The trailing space separates the table name from whatever join or WHERE text comes
            // next.
            sql.AppendFormat(" FROM {0} ", "SERVICE_CATALOG_ENTRY_IMAGES");

            if (entityQuery != null)
            {
                sql.Append(entityQuery.GetJoinStatement(null));
                sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            // A plain ORDER BY is added only without paging. When paging, the sort is carried by
            // ROW_NUMBER and the outer ORDER BY RowNum.
            if (entityQuery != null &&
                string.IsNullOrEmpty(entityQuery.SortExpression) == false &&
                entityQuery.EnablePaging == false)
            {
                sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
            }

            // Wraps the query as a derived table. Because it is aliased with the table name, the
            // outer column list still resolves. Example: StartRowIndex 20 and MaximumRows 10 give
            // rows BETWEEN 21 AND 30.
            if (entityQuery != null && entityQuery.EnablePaging == true)
            {
                sql.Insert(0, string.Format("SELECT {0} FROM (", resolvedSelectStatement));
                sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", 
                    "SERVICE_CATALOG_ENTRY_IMAGES", 
                    (entityQuery.StartRowIndex + 1).ToString(), 
                    (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            return sql.ToString();
        }

        /// <summary>
        /// ID is always selected, since the loaders need it to build entities. IMAGE_DATA is added
        /// only when requested and not dirty, for example "SERVICE_CATALOG_ENTRY_IMAGES.ID,
        /// SERVICE_CATALOG_ENTRY_IMAGES.[IMAGE_DATA]".
        /// </summary>
        protected string GetColumnsToSelect(ServiceCatalogEntryImageLoadSpan loadSpan)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat("{0}.{1}", "SERVICE_CATALOG_ENTRY_IMAGES", "ID");

            if (loadSpan.ImageData.Load == true &&
                loadSpan.ImageData.State != LoadSpanState.Dirty)
            {
                sql.AppendFormat(", {0}.[{1}]", "SERVICE_CATALOG_ENTRY_IMAGES", "IMAGE_DATA");
            }

            return sql.ToString();
        }

        #endregion

        /// <summary>
        /// Table name, column names and typed column descriptors for this entity. Queries use
        /// ResolvePropertyName to turn entity property names into SQL columns.
        /// </summary>
        internal class DataDefinitionsBase
        {
            #region Table Name

            public const string Table = "SERVICE_CATALOG_ENTRY_IMAGES";

            #endregion

            #region Column Names

            public const string Identifier = "ID";
            public const string ImageData = "IMAGE_DATA";

            #endregion

            #region Column Info Objects

            /// <summary>
            /// Each descriptor pairs a column name with the parameter type used when binding
            /// values: Int32 for ID and Binary for IMAGE_DATA.
            /// </summary>
            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
            public static readonly ColumnInfo ImageDataColumn = new ColumnInfo("IMAGE_DATA", ParameterType.Binary);
            
            #endregion

            #region Meta Methods

            /// <summary>
            /// Resolves the incoming property name to a table-prefixed column name.
            /// </summary>
            /// <param name="valueContainingPropertyName">The property name to resolve</param>
            /// <param name="tableAlias">The alias for the table. The default table name will be used if NULL or empty.</param>
            /// <example>ResolvePropertyName("Identifier", "ABC"), will return "ABC.ID".</example>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // A null or empty alias falls back to the table name itself.
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                string tableAndDelimiter = tableAlias + ".";

                // The property name must stand alone or be followed by a space, such as a sort
                // direction. "Identifier DESC" with no alias gives
                // "SERVICE_CATALOG_ENTRY_IMAGES.ID DESC".
                if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    return valueContainingPropertyName.Replace("Identifier", tableAndDelimiter + Identifier);
                }
                // A value like "ImageDataX" fails both checks and ends up at the exception below.
                if (valueContainingPropertyName.Equals("ImageData") || valueContainingPropertyName.StartsWith("ImageData "))
                {
                    return valueContainingPropertyName.Replace("ImageData", tableAndDelimiter + ImageData);
                }
                else
                {
                    // Any other name, including one in a different case, is rejected instead of
                    // being passed into the SQL.
                    throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
                }
            }

            #endregion
        }
    }
}

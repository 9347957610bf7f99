/*
 * Reads and writes DynamicScan entities in the DYNAMIC_ASSET_SCANS table by building SQL text at
 * run time and running it through DataAccessService. Each entity's load span chooses the columns.
 * Insert and Update write only columns whose state is Dirty. GetColumnsToSelect and LoadFromReader
 * read only columns marked Load that are not Dirty, so a reload keeps unsaved edits. Methods add
 * parameters to DataAccessService's shared parameter collection before the statement that uses
 * them runs, and clear them in finally blocks afterwards. Most database calls retry once, with the
 * retry flag set to false, when a SqlException has number 1205.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// Provides functionality to access data within the cSupport database for the <see cref="Fenvolia.cSupport.Entities.DynamicScan"/> entity.
    /// </summary>
    internal abstract class DynamicScanProviderBase : ProviderBase
    {   
        /// <summary>
        /// Validates the identifier and span, builds an empty entity carrying both, and fills it
        /// through Load, which filters on that identifier. If no row matches, Load throws
        /// EntryNotFoundException, so this method never returns null.
        /// </summary>
        internal virtual DynamicScan Get(Int32 identifier, DynamicScanLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            DynamicScan dynamicScan = new DynamicScan(identifier, loadSpan);

            return Load(dynamicScan);
        }

        /// <summary>
        /// Populates the instance passed in and discards Load's return value; LoadFromReader
        /// returns that same instance, so nothing is lost. Load casts the entity to DynamicScan, so
        /// a DynamicScanBase that is not a DynamicScan fails with an invalid cast.
        /// </summary>
        internal virtual void Fill(DynamicScanBase dynamicScan)
        {
            Load(dynamicScan);
        }

        /// <summary>
        /// Entry point that allows one retry; the private overload calls itself with false, so
        /// there are at most two attempts.
        /// </summary>
        internal virtual void Insert(DynamicScan dynamicScan)
        {
            Insert(dynamicScan, true);
        }

        /// <summary>
        /// Builds one parameterised INSERT batch that writes only the dirty columns and reads back
        /// the new identity. It then stamps that identity onto the entity through SetIdentifier.
        /// </summary>
        private void Insert(DynamicScan dynamicScan, Boolean reTryOnSqlException)
        {
            ValidateEntity(dynamicScan, "dynamicScan", false);
            ValidateLoadSpan(dynamicScan.LoadSpan, "dynamicScan.LoadSpan");

            // Stays 0 unless the output parameter is read after a successful Execute.
            Int32 identifier = 0;

            // Attempt to insert the entity.
            try
            {
                // Despite its name, this builder holds the INSERT statement; the column list, or
                // DEFAULT VALUES, is appended next.
                StringBuilder updateSql = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);

                // When the span reports nothing dirty, no column list is written and the row takes
                // the table's default values.
                if (dynamicScan.LoadSpan.IsDirty)
                {
                    // BEGIN COLUMNS SECTION(1)
                    updateSql.Append(" (");
                    // The column list and the VALUES list are built in step, so the Nth column
                    // name always matches the Nth parameter.
                    StringBuilder valuesSql = new StringBuilder(" VALUES (");

                    if (dynamicScan.LoadSpan.Title.State == LoadSpanState.Dirty)
                    {
                        // A null title becomes DBNull so the column is written as NULL rather than
                        // passed as a null reference.
                        if (dynamicScan.Title == null)
                        {
                            DataAccessService.AddParameter("@Title", DataDefinitionsBase.TitleColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Title", DataDefinitionsBase.TitleColumn, dynamicScan.Title);
                        }

                        updateSql.Append(String.Format("[{0}],", DataDefinitionsBase.Title));
                        valuesSql.Append("@Title,");
                    }

                    if (dynamicScan.LoadSpan.ScanDate.State == LoadSpanState.Dirty)
                    {
                        // DateTime.MinValue is the "no date" value on the entity side and is
                        // written as NULL; LoadFromReader uses MinValue as its fallback when
                        // reading the column back.
                        if (dynamicScan.ScanDate == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@ScanDate", DataDefinitionsBase.ScanDateColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ScanDate", DataDefinitionsBase.ScanDateColumn, dynamicScan.ScanDate);
                        }

                        updateSql.Append(String.Format("[{0}],", DataDefinitionsBase.ScanDate));
                        valuesSql.Append("@ScanDate,");
                    }

                    if (dynamicScan.LoadSpan.MachineName.State == LoadSpanState.Dirty)
                    {
                        if (dynamicScan.MachineName == null)
                        {
                            DataAccessService.AddParameter("@MachineName", DataDefinitionsBase.MachineNameColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@MachineName", DataDefinitionsBase.MachineNameColumn, dynamicScan.MachineName);
                        }

                        updateSql.Append(String.Format("[{0}],", DataDefinitionsBase.MachineName));
                        valuesSql.Append("@MachineName,");
                    }

                    // PendingDeletion is a Boolean with no null case, so the value is always
                    // passed directly.
                    if (dynamicScan.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, dynamicScan.PendingDeletion);

                        updateSql.Append(String.Format("[{0}],", DataDefinitionsBase.PendingDeletion));
                        valuesSql.Append("@PendingDeletion,");
                    }

                    if (dynamicScan.LoadSpan.Rep.State == LoadSpanState.Dirty)
                    {
                        // A missing representative, or one that is still new and so has no stored
                        // identifier to point at, is written as a NULL ID_REP.
                        if (dynamicScan.Rep == null || dynamicScan.Rep.IsNew)
                        {
                            DataAccessService.AddParameter("@RepIdentifier", DataDefinitionsBase.RepIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@RepIdentifier", DataDefinitionsBase.RepIdentifierColumn, dynamicScan.Rep.Identifier);
                        }

                        updateSql.Append(String.Format("[{0}],", DataDefinitionsBase.RepIdentifier));
                        valuesSql.Append("@RepIdentifier,");
                    }

                    // Strips the trailing comma from both lists. With Title and ScanDate dirty,
                    // the statement becomes "INSERT INTO DYNAMIC_ASSET_SCANS ([TITLE],[DT_SCAN])
                    // VALUES (@Title,@ScanDate)".
                    updateSql.Remove(updateSql.Length - 1, 1);
                    valuesSql.Remove(valuesSql.Length - 1, 1);
                    valuesSql.Append(")");
                    
                    updateSql.Append(")");
                    updateSql.Append(valuesSql.ToString());
                    // END COLUMNS SECTION(1)
                }
                else
                {
                    // Gives "INSERT INTO DYNAMIC_ASSET_SCANS DEFAULT VALUES", to which the
                    // SCOPE_IDENTITY assignment below is appended.
                    updateSql.Append(" DEFAULT VALUES");
                }

                // Output Int32 parameter of size 4. SCOPE_IDENTITY runs in the same batch as the
                // INSERT, so it returns the identity created by this statement; GetParameterValue
                // reads it once Execute returns.
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
                updateSql.Append(" SET @identifier = SCOPE_IDENTITY()");
                DataAccessService.Execute(CommandType.Text, updateSql.ToString());
                DataAccessService.GetParameterValue("@identifier", out identifier);
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    // The insert statement threw a SQL exception, either because it timed out, or because a deadlock occurred against a resource that was being accessed
                    // by another user, so instead of failing completely, lets just try to re-insert this time, and if it fails again let it throw the exception up to the
                    // application.
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time." + System.Environment.NewLine + "{0}", ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);

                    // The retry adds the same parameter names again, so the collection is emptied
                    // first to avoid duplicates.
                    DataAccessService.ClearParameters();

                    Insert(dynamicScan, false);
                    // Returns straight away because the retried call has already set the
                    // identifier; falling through would overwrite it with 0.
                    return;
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Runs on success, on rethrow and after a retry, so no parameter from this
                // statement is left on the shared service for the next command.
                DataAccessService.ClearParameters();
            }

            // Reached only after a first attempt that succeeded.
            dynamicScan.SetIdentifier(identifier);
        }

        internal virtual void Update(DynamicScan dynamicScan)
        {
            Update(dynamicScan, true);
        }

        /// <summary>
        /// Writes the dirty columns of an existing row, matched by identifier, and retries once on
        /// error 1205. Unlike Insert, the entity is validated with the default check rather than
        /// with false.
        /// </summary>
        private void Update(DynamicScan dynamicScan, Boolean reTryOnSqlException)
        {
            ValidateEntity(dynamicScan, "dynamicScan");
            ValidateLoadSpan(dynamicScan.LoadSpan, "dynamicScan.LoadSpan");
            // Returns without touching the database when no base column is dirty, which also
            // avoids running an UPDATE with an empty SET list.
            if (!dynamicScan.LoadSpan.IsBaseDirty)
            {
                return;
            }
            
            // With only ScanDate and MachineName dirty, the final text is "UPDATE
            // DYNAMIC_ASSET_SCANS SET [DT_SCAN] = @ScanDate,[MACHINE_NAME] = @MachineName WHERE ID
            // = @identifier".
            StringBuilder updateSql = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");

            // Attempt to update the entity.
            try
            {
                // BEGIN COLUMNS SECTION(2)
                if (dynamicScan.LoadSpan.Title.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Title", DataDefinitionsBase.TitleColumn, dynamicScan.Title);
                    updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Title, " = @Title,");
                }

                if (dynamicScan.LoadSpan.ScanDate.State == LoadSpanState.Dirty)
                {
                    // Same MinValue-to-NULL rule as Insert, so both writes store a missing date
                    // the same way.
                    if (dynamicScan.ScanDate == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@ScanDate", DataDefinitionsBase.ScanDateColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@ScanDate", DataDefinitionsBase.ScanDateColumn, dynamicScan.ScanDate);
                    }

                    updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.ScanDate, " = @ScanDate,");
                }

                if (dynamicScan.LoadSpan.MachineName.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@MachineName", DataDefinitionsBase.MachineNameColumn, dynamicScan.MachineName);
                    updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.MachineName, " = @MachineName,");
                }

                if (dynamicScan.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, dynamicScan.PendingDeletion);
                    updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletion, " = @PendingDeletion,");
                }

                if (dynamicScan.LoadSpan.Rep.State == LoadSpanState.Dirty)
                {
                    // Same rule as Insert: a null or new representative clears ID_REP to NULL.
                    if (dynamicScan.Rep == null || dynamicScan.Rep.IsNew)
                    {
                        DataAccessService.AddParameter("@RepIdentifier", DataDefinitionsBase.RepIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@RepIdentifier", DataDefinitionsBase.RepIdentifierColumn, dynamicScan.Rep.Identifier);
                    }

                    updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.RepIdentifier, " = @RepIdentifier,");
                }
                // END COLUMNS SECTION(2)

                updateSql.Remove(updateSql.Length - 1, 1);
                // The comma left by the last SET assignment has been removed just above; the WHERE
                // clause then limits the update to the entity's own row.
                updateSql.Append(" WHERE " + DataDefinitionsBase.Identifier + " = @identifier");

                // Added last, but named parameters make the order irrelevant; the entity's
                // Identifier must already refer to a stored row, or the UPDATE changes nothing.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, dynamicScan.Identifier);
                DataAccessService.Execute(CommandType.Text, updateSql.ToString());

            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    // The update statement threw a SQL exception, either because it timed out, or because a deadlock occurred against a resource that was being accessed
                    // by another user, so instead of failing completely, lets just try to re-update this time, and if it fails again let it throw the exception up to the
                    // application.
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time." + System.Environment.NewLine + "{0}", ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);

                    // Empties the parameter collection before the retry, which adds every
                    // parameter again.
                    DataAccessService.ClearParameters();

                    Update(dynamicScan, false);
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

        protected DynamicScan Load(DynamicScanBase dynamicScan)
        {
            // By default, use the entity's identifier.
            ValidateEntity(dynamicScan, "dynamicScan");
            
            EntityQuery entityQuery = new EntityQuery();
            // Qualified with the table name, giving "DYNAMIC_ASSET_SCANS.ID = @identifier".
            entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, dynamicScan.Identifier);

                return Load(dynamicScan, entityQuery);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        protected DynamicScan Load(DynamicScanBase dynamicScan, EntityQuery entityQuery)
        {
            return Load(dynamicScan, entityQuery, true);
        }

        /// <summary>
        /// Reads the first row for the query into the given entity; an empty result is an error
        /// here, unlike the loadSpan overload, which returns null.
        /// </summary>
        private DynamicScan Load(DynamicScanBase dynamicScan, EntityQuery entityQuery, Boolean reTryOnSqlException)
        {
            ValidateEntity(dynamicScan, "dynamicScan");

            IDataReader reader = null;
            
            try
            {
                reader = GetReader(dynamicScan.LoadSpan, entityQuery);

                if (reader != null && reader.Read())
                {
                    // The cast requires the caller to pass a DynamicScan. LoadFromReader fills
                    // that same instance and returns it, so the caller's object is updated in
                    // place.
                    return LoadFromReader((DynamicScan)dynamicScan, reader);
                }
                else
                {
                    // EntryNotFoundException is not a SqlException, so it is never retried. The
                    // finally block still closes the reader, and AdditionalInformation records the
                    // identifier that was looked up.
                    EntryNotFoundException processEntryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                    processEntryNotFoundException.AdditionalInformation.Add("Identifier", dynamicScan.Identifier.ToString());
                    throw processEntryNotFoundException;
                }
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    // The load statement threw a SQL exception, either because it timed out, or because a deadlock occurred against a resource that was being accessed
                    // by another user, so instead of failing completely, lets just try to re-load this time, and if it fails again let it throw the exception up to the
                    // application.
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + System.Environment.NewLine + "{0}", ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);

                    // Closes the reader from the failed attempt before the retry opens its own;
                    // the finally block checks for null before closing it too.
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    return Load(dynamicScan, entityQuery, false);
                }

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

        protected DynamicScan Load(DynamicScanLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return Load(loadSpan, entityQuery, true);
        }
        
        /// <summary>
        /// Returns the first row matching the query as a new entity, or null when nothing matches.
        /// Any further rows are left unread.
        /// </summary>
        private DynamicScan Load(DynamicScanLoadSpan loadSpan, EntityQuery entityQuery, Boolean reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            
            try
            {
                reader = GetReader(loadSpan, entityQuery);

                if (reader != null && reader.Read())
                {
                    // The entity is built from the row's ID column, with 0 as the fallback, and
                    // then filled from the same row.
                    return LoadFromReader(new DynamicScan(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
                }
                else
                {
                    return null;
                }
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    // The load statement threw a SQL exception, either because it timed out, or because a deadlock occurred against a resource that was being accessed
                    // by another user, so instead of failing completely, lets just try to re-load this time, and if it fails again let it throw the exception up to the
                    // application.
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + System.Environment.NewLine + "{0}", ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);

                    if (reader != null)
                    {
                        reader.Close();
                    }

                    return Load(loadSpan, entityQuery, false);
                }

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
        /// Takes the command timeout from the query, or uses 30 when no query is given.
        /// </summary>
        protected virtual DynamicScanCollection LoadCollection(DynamicScanLoadSpan loadSpan, EntityQuery entityQuery)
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

        protected virtual DynamicScanCollection LoadCollection(DynamicScanLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout)
        {
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Builds one entity per row, all sharing the same load span. An empty result gives an
        /// empty collection, never null.
        /// </summary>
        private DynamicScanCollection LoadCollection(DynamicScanLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout, Boolean reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            
            IDataReader reader = null;
            DynamicScanCollection dynamicScanCollection = new DynamicScanCollection();

            try
            {
                reader = GetReader(loadSpan, entityQuery, commandTimeout);

                if (reader != null && reader.Read())
                {
                    // IsLoading is true while rows are added and is reset after the last one; an
                    // empty result never sets it.
                    dynamicScanCollection.IsLoading = true;
                    
                    DynamicScan item = null;
                    do
                    {
                        // A fresh entity per row keyed by its ID column, so each collection item
                        // is a separate instance even though they share loadSpan.
                        item = new DynamicScan(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
                        
                        dynamicScanCollection.Add(LoadFromReader(item, reader));
                    }
                    while (reader.Read());

                    dynamicScanCollection.IsLoading = false;
                }

                return dynamicScanCollection;
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    // The load statement threw a SQL exception, either because it timed out, or because a deadlock occurred against a resource that was being accessed
                    // by another user, so instead of failing completely, lets just try to re-load this time, and if it fails again let it throw the exception up to the
                    // application.
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + System.Environment.NewLine + "{0}", ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);

                    if (reader != null)
                    {
                        reader.Close();
                    }

                    return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
                }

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
        /// Counts rows matching the query's joins and filter, taking the timeout from the query or
        /// using 30 when the query is null.
        /// </summary>
        internal Int32 GetCollectionCount(EntityQuery entityQuery)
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

        internal Int32 GetCollectionCount(EntityQuery entityQuery, Int32 commandTimeout)
        {
            return GetCollectionCount(entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Builds "SELECT COUNT(DYNAMIC_ASSET_SCANS.ID) FROM DYNAMIC_ASSET_SCANS" plus the query's
        /// joins and WHERE clause. Paging and sorting are not applied, so the count covers the
        /// whole filtered set and not one page.
        /// </summary>
        private Int32 GetCollectionCount(EntityQuery entityQuery, Int32 commandTimeout, Boolean reTryOnSqlException)
        {
            StringBuilder selectSql = new StringBuilder();
            selectSql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            if (entityQuery != null)
            {
                selectSql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
                selectSql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            try
            {
                // ExecuteScalar returns an object; the cast to Int32 matches the int that SQL
                // COUNT produces.
                return (Int32)DataAccessService.ExecuteScalar(CommandType.Text, selectSql.ToString(), commandTimeout);
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    // The load statement threw a SQL exception, either because it timed out, or because a deadlock occurred against a resource that was being accessed
                    // by another user, so instead of failing completely, lets just try to re-load this time, and if it fails again let it throw the exception up to the
                    // application.
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + System.Environment.NewLine + "{0}", ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);

                    // No reader or parameters are held here, so the retry can start immediately.
                    return GetCollectionCount(entityQuery, commandTimeout, false);
                }

                throw;
            }
        }

        /// <summary>
        /// Uses a timeout of 30 whatever the query's SqlTimeout holds; callers that need the
        /// query's timeout use the three-argument overload.
        /// </summary>
        protected IDataReader GetReader(DynamicScanLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Builds the SELECT for the span and query and executes it. The caller owns the returned
        /// reader and must close it.
        /// </summary>
        protected IDataReader GetReader(DynamicScanLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            
            IDataReader reader = null;
            
            String selectSql = GetSelectStatement(loadSpan, entityQuery);
            
            DataAccessService.Execute(CommandType.Text, selectSql, out reader, commandTimeout);
            
            return reader;
        }

        /// <summary>
        /// Copies the readable columns of the current row into the entity and returns that same
        /// instance. When LoadProperties is false, only the identifier set at construction is
        /// present.
        /// </summary>
        protected DynamicScan LoadFromReader(DynamicScan dynamicScan, IDataReader reader)
        {
            ValidateEntity(dynamicScan, "dynamicScan");

            if (dynamicScan.LoadSpan.LoadProperties)
            {
                // SetLoadingStatus(true) brackets the property assignments below and is set back
                // to false afterwards.
                dynamicScan.SetLoadingStatus(true);

                // BEGIN PROPERTIES SECTION
                if (dynamicScan.LoadSpan.Title.Load && dynamicScan.LoadSpan.Title.State != LoadSpanState.Dirty)
                {
                    // The conditions here match GetColumnsToSelect exactly, so every column read
                    // is present in the reader. Dirty properties are skipped, which keeps unsaved
                    // values. The fallbacks are String.Empty, DateTime.MinValue, false and 0.
                    dynamicScan.Title = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Title, String.Empty);
                }
                
                if (dynamicScan.LoadSpan.ScanDate.Load && dynamicScan.LoadSpan.ScanDate.State != LoadSpanState.Dirty)
                {
                    dynamicScan.ScanDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ScanDate, DateTime.MinValue);
                }
                
                if (dynamicScan.LoadSpan.MachineName.Load && dynamicScan.LoadSpan.MachineName.State != LoadSpanState.Dirty)
                {
                    dynamicScan.MachineName = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.MachineName, String.Empty);
                }
                
                if (dynamicScan.LoadSpan.PendingDeletion.Load && dynamicScan.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
                {
                    dynamicScan.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PendingDeletion, false);
                }
                
                Int32 Rep;
                if (dynamicScan.LoadSpan.Rep.Load && dynamicScan.LoadSpan.Rep.State != LoadSpanState.Dirty)
                {
                    // Reads ID_REP with 0 as the fallback.
                    Rep = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RepIdentifier, 0);

                    // If the row has ID_REP 7 and the current Rep has Identifier 7, the existing
                    // instance is kept. If the row has 9, a new SupportRepresentative(9) replaces
                    // it. If the row has 0 or less, an empty SupportRepresentative() is assigned,
                    // so Rep is non-null after this block.
                    if (Rep > 0)
                    {
                        if (Rep != dynamicScan.Rep.Identifier)
                        {
                            dynamicScan.Rep = new SupportRepresentative(Rep);
                        }
                    }
                    else
                    {
                        dynamicScan.Rep = new SupportRepresentative();
                    }
                }
                // END PROPERTIES SECTION

                dynamicScan.SetLoadingStatus(false);
            }

            return dynamicScan;
        }

        /// <summary>
        /// Builds the SELECT text. Without paging it is "SELECT &lt;columns&gt; FROM
        /// DYNAMIC_ASSET_SCANS", plus the joins and WHERE clause from entityQuery, and an ORDER BY
        /// when a sort expression is present.
        /// </summary>
        protected String GetSelectStatement(DynamicScanLoadSpan loadSpan, EntityQuery entityQuery)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder selectSql = new StringBuilder("SELECT ");

            String columnsToSelect = GetColumnsToSelect(loadSpan);
            selectSql.Append(columnsToSelect);

            // Paging adds a ROW_NUMBER column inside the query; the wrapping further down then
            // filters on it.
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                selectSql.Append(", ROW_NUMBER() OVER(ORDER BY ");

                // ROW_NUMBER needs an ORDER BY, so the identifier is used when no sort expression
                // is given.
                if (String.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    selectSql.Append(String.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
                }
                else
                {
                    selectSql.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
                }

                selectSql.Append(") as RowNum");
            }

            selectSql.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

            if (entityQuery != null)
            {
                selectSql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
                selectSql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            // With paging, the sort has already gone into ROW_NUMBER and the outer query orders by
            // RowNum, so ORDER BY is added only when not paging.
            if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
            {
                selectSql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
            }
            
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // Wraps the whole query as a derived table aliased with the table name, so the
                // outer column list, qualified with that name, still resolves. For StartRowIndex
                // 20 and MaximumRows 10, it appends "WHERE RowNum BETWEEN 21 AND 30 ORDER BY
                // RowNum".
                selectSql.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));
                selectSql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }
            
            return selectSql.ToString();
        }

        /// <summary>
        /// Lists the columns to read, comma-separated and each qualified with the table name. The
        /// caller appends the result directly after "SELECT ".
        /// </summary>
        protected String GetColumnsToSelect(DynamicScanLoadSpan loadSpan)
        {
            StringBuilder columns = new StringBuilder();

            // ID is always first and unconditional, so every row can be turned into an entity even
            // when no other column is loaded.
            columns.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // BEGIN PROPERTIES SECTION
            if (loadSpan.Title.Load && loadSpan.Title.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Title);
            }

            if (loadSpan.ScanDate.Load && loadSpan.ScanDate.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ScanDate);
            }

            if (loadSpan.MachineName.Load && loadSpan.MachineName.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MachineName);
            }

            if (loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
            }

            // The Rep property maps to the ID_REP foreign-key column, which LoadFromReader turns
            // into a SupportRepresentative.
            if (loadSpan.Rep.Load && loadSpan.Rep.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RepIdentifier);
            }
            // END PROPERTIES SECTION

            return columns.ToString();
        }
        
        /// <summary>
        /// Looks for another stored row with the same title (compared case-insensitively) and scan
        /// date as the given entity. It returns the first such row as a new entity, or null. Unlike
        /// the other reads, it has no retry.
        /// </summary>
        internal virtual DynamicScan GetDuplicateEntity(DynamicScan dynamicScan, DynamicScanLoadSpan loadSpan)
        {
            ValidateEntity(dynamicScan, "dynamicScan", false);
            ValidateLoadSpan(loadSpan, "loadSpan");
            
            // Check to see if there is another entity that has been persisted with the same value(s) of the entity being persisted.
            IDataReader reader = null;
            StringBuilder whereClause = new StringBuilder();

            // The finished filter is "ID != @identifier AND LOWER([TITLE]) = LOWER(@Title) AND
            // [DT_SCAN] = @ScanDate", so the entity never matches itself.
            whereClause.Append(DataDefinitionsBase.Identifier); 
            whereClause.Append(" != @identifier ");
            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, dynamicScan.Identifier);

                // BEGIN UNIQUE INDEXES SECTION
                DataAccessService.AddParameter("@Title", DataDefinitionsBase.TitleColumn, dynamicScan.Title);
                // LOWER on both sides makes "Daily Scan" and "daily scan" count as the same title.
                whereClause.Append(" AND LOWER("); 
                whereClause.AppendFormat("[{0}]", DataDefinitionsBase.Title);
                whereClause.Append(") = LOWER(@Title)");
                if (dynamicScan.ScanDate == DateTime.MinValue)
                {
                    DataAccessService.AddParameter("@ScanDate", DataDefinitionsBase.ScanDateColumn, DBNull.Value);
                }
                else
                {
                    DataAccessService.AddParameter("@ScanDate", DataDefinitionsBase.ScanDateColumn, dynamicScan.ScanDate);
                }
                whereClause.Append(" AND "); 
                whereClause.AppendFormat("[{0}]", DataDefinitionsBase.ScanDate);
                whereClause.Append(" = @ScanDate");
                // END UNIQUE INDEXES SECTION
            
                EntityQuery entityQuery = new EntityQuery();
                entityQuery.CustomWhereCondition = whereClause.ToString();

                // Runs the SELECT with the default timeout of 30. Only the first matching row is
                // read, even if several duplicates exist.
                reader = GetReader(loadSpan, entityQuery);

                if (reader != null && reader.Read())
                {
                    DynamicScan existingDynamicScan = new DynamicScan(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

                    return LoadFromReader(existingDynamicScan, reader);
                }
                else
                {
                    return null;
                }
            }
            finally
            {
                // Parameters must stay in place until GetReader has executed, so they are cleared
                // here, after the read; the reader is closed last.
                DataAccessService.ClearParameters();
                
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }	
        #region DataDefinitionsBase

        /// <summary>
        /// Holds the table name, the column names with their parameter types, and the mappings from
        /// property names to SQL used by the sort, filter and join builders.
        /// </summary>
        internal class DataDefinitionsBase
        {   
            // BEGIN COLUMNS SECTION(3)
            public const String Table = "DYNAMIC_ASSET_SCANS";

            public const String Identifier = "ID";    
            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);

            public const String Title = "TITLE";    
            /// <summary>
            /// String columns carry a size of 50 for their parameters; PendingDeletion carries 1,
            /// and the Int32 and DateTime columns give no size.
            /// </summary>
            public static readonly ColumnInfo TitleColumn = new ColumnInfo(Title, ParameterType.String, 50);

            public const String ScanDate = "DT_SCAN";    
            public static readonly ColumnInfo ScanDateColumn = new ColumnInfo(ScanDate, ParameterType.DateTime);

            public const String MachineName = "MACHINE_NAME";    
            public static readonly ColumnInfo MachineNameColumn = new ColumnInfo(MachineName, ParameterType.String, 50);

            public const String PendingDeletion = "PENDING_DELETION";    
            public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo(PendingDeletion, ParameterType.Boolean, 1);

            public const String RepIdentifier = "ID_REP";    
            public static readonly ColumnInfo RepIdentifierColumn = new ColumnInfo(RepIdentifier, ParameterType.Int32);

            /// <summary>
            /// Turns a property name, optionally followed by text such as a sort direction, into a
            /// qualified column. For example, "Title DESC" becomes "DYNAMIC_ASSET_SCANS.TITLE
            /// DESC", or "x.TITLE DESC" when tableAlias is "x". Replace swaps every occurrence of
            /// the name in the string.
            /// </summary>
            public static String ResolvePropertyName(String valueContainingPropertyName, String tableAlias)
            {
                if(String.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                String columnNameWithtableAlias = tableAlias + ".";

                // "Rep.Name"-style paths drop the prefix and are resolved by the representative
                // definitions against the alias "REPS__ID_REP". That alias is the one
                // AddJoinsForPropertyName gives the joined table.
                if (valueContainingPropertyName.StartsWith("Rep."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Rep.", String.Empty);
                    return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "REPS", RepIdentifier));
                }
                else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    // Matching on the exact name, or the name followed by a space, accepts
                    // "Identifier" and "Identifier ASC" but not a longer name that merely starts
                    // with the same letters.
                    return valueContainingPropertyName.Replace("Identifier", columnNameWithtableAlias + Identifier);
                }
                else if (valueContainingPropertyName.Equals("Title") || valueContainingPropertyName.StartsWith("Title "))
                {
                    return valueContainingPropertyName.Replace("Title", columnNameWithtableAlias + Title);
                }
                else if (valueContainingPropertyName.Equals("ScanDate") || valueContainingPropertyName.StartsWith("ScanDate "))
                {
                    return valueContainingPropertyName.Replace("ScanDate", columnNameWithtableAlias + ScanDate);
                }
                else if (valueContainingPropertyName.Equals("MachineName") || valueContainingPropertyName.StartsWith("MachineName "))
                {
                    return valueContainingPropertyName.Replace("MachineName", columnNameWithtableAlias + MachineName);
                }
                else if (valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
                {
                    return valueContainingPropertyName.Replace("PendingDeletion", columnNameWithtableAlias + PendingDeletion);
                }
                
                // Any other name, including "Rep" without a dot, is rejected here.
                throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }

            /// <summary>
            /// Adds the joins needed for a property path and does nothing for this table's own
            /// columns. Only names starting with "Rep." add a join, and deeper paths are passed on
            /// to the representative definitions.
            /// </summary>
            public static void AddJoinsForPropertyName(String valueContainingPropertyName, List<String> joins, Boolean innerJoin, String tableAlias)
            {
                if (String.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                if (valueContainingPropertyName.StartsWith("Rep."))
                {
                    String joinTableAlias = String.Format("{0}__{1}", "REPS", RepIdentifier);

                    // Adds the join only if no existing entry already mentions the alias, so
                    // several "Rep." properties in one query share one join.
                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
                    {
                        // Produces, for example, " LEFT OUTER JOIN REPS AS REPS__ID_REP ON
                        // DYNAMIC_ASSET_SCANS.ID_REP = REPS__ID_REP.ID", or INNER JOIN when
                        // innerJoin is true.
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, RepIdentifier, Identifier));
                    }

                    valueContainingPropertyName = valueContainingPropertyName.Replace("Rep.", String.Empty); 
                    // Passes the rest of the path and the join alias on, so joins onward from REPS
                    // are built relative to the joined table rather than this one.
                    SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
            }
            // END COLUMNS SECTION(3)
        }
        
        #endregion DataDefinitionsBase
    }
}

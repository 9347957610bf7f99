/*
 * Reads and writes PURCHASE_AUDIT_HISTORY rows for PurchaseAuditHistory entities by building SQL
 * text at run time and running it through the inherited DataAccessService. The load span on each
 * entity decides which columns are selected, inserted or updated. Columns marked Dirty are written
 * but never selected, so a read leaves unsaved values in place. Parameters are added to
 * DataAccessService before a statement runs, and most methods clear them in a finally block so the
 * next call starts from an empty set. Each database call is retried once after SQL Server error
 * 1205, and DataDefinitionsBase maps property names such as Owner.X to columns and joins for
 * sorting, filtering and counting.
 */
namespace Fenvolia.cSupport.Providers.Generated
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;

    using System.Data.SqlClient;

    using Fenvolia.Data.Access;

    using Fenvolia.Exceptions;
    using Fenvolia.LoggingManagement;

    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.Generated;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Entities.LoadSpans.Generated;

    /// <summary>
    /// The internal and protected members are the entry points; the private overloads with a retry
    /// flag do the work. They are first called with true and, after a 1205 error, called once more
    /// with false, so a second failure is rethrown to the caller.
    /// </summary>
    internal abstract class PurchaseAuditHistoryProviderBase : ProviderBase
    {
        /// <summary>
        /// Builds an entity that holds only the identifier and load span, then lets Load query by
        /// that identifier and fill the requested columns. A missing row surfaces as
        /// EntryNotFoundException, never as null.
        /// </summary>
        internal virtual PurchaseAuditHistory Get(int identifier, PurchaseAuditHistoryLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            PurchaseAuditHistory purchaseAuditHistory = new PurchaseAuditHistory(identifier, loadSpan);
            return Load(purchaseAuditHistory);
        }

        /// <summary>
        /// Fills an existing entity in place. Load returns the same instance it was given, so the
        /// return value is not needed here.
        /// </summary>
        internal virtual void Fill(PurchaseAuditHistoryBase purchaseAuditHistory)
        {
            Load(purchaseAuditHistory);
        }

        /// <summary>
        /// Callers always get the single retry on a 1205 error.
        /// </summary>
        internal virtual void Insert(PurchaseAuditHistory purchaseAuditHistory)
        {
            Insert(purchaseAuditHistory, true);
        }

        private void Insert(PurchaseAuditHistory purchaseAuditHistory, bool reTryOnSqlException)
        {
            ValidateEntity(purchaseAuditHistory, "purchaseAuditHistory", false);
            ValidateLoadSpan(purchaseAuditHistory.LoadSpan, "purchaseAuditHistory.LoadSpan");

            // Stays 0 in this frame when the retry path runs, because the recursive call stores
            // its own identifier and this frame returns early.
            int identifier = 0;

            try
            {
                StringBuilder sql = new StringBuilder("INSERT INTO PURCHASE_AUDIT_HISTORY");

                // With no dirty property the row is created from column defaults with DEFAULT
                // VALUES, so no empty column list is built.
                if (purchaseAuditHistory.LoadSpan.IsDirty)
                {
                    sql.Append(" (");
                    // The column list and the VALUES list are built side by side, and every
                    // dirty-property block appends to both, so the Nth column always lines up with
                    // the Nth placeholder.
                    StringBuilder valuesStatement = new StringBuilder(" VALUES (");

                    if (purchaseAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
                    {
                        // Min date equals null in the db, so need to set it manually.
                        if (purchaseAuditHistory.CreatedDate == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@CreatedDate", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@CreatedDate", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.CreatedDateColumn, purchaseAuditHistory.CreatedDate);
                        }

                        sql.AppendFormat("[{0}],", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.CreatedDate);
                        valuesStatement.Append("@CreatedDate,");
                    }

                    if (purchaseAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
                    {
                        // A null string is bound as DBNull.Value so the column is stored as NULL.
                        if (purchaseAuditHistory.Entry == null)
                        {
                            DataAccessService.AddParameter("@Entry", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.EntryColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Entry", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.EntryColumn, purchaseAuditHistory.Entry);
                        }

                        sql.AppendFormat("[{0}],", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.Entry);
                        valuesStatement.Append("@Entry,");
                    }

                    if (purchaseAuditHistory.LoadSpan.PurchaseNumber.State == LoadSpanState.Dirty)
                    {
                        if (purchaseAuditHistory.PurchaseNumber == null)
                        {
                            DataAccessService.AddParameter("@PurchaseNumber", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.PurchaseNumberColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@PurchaseNumber", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.PurchaseNumberColumn, purchaseAuditHistory.PurchaseNumber);
                        }

                        sql.AppendFormat("[{0}],", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.PurchaseNumber);
                        valuesStatement.Append("@PurchaseNumber,");
                    }

                    if (purchaseAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
                    {
                        // An owner that is absent or flagged IsNew is written as NULL; only an
                        // existing owner contributes its Identifier to ID_OWNER.
                        if ((purchaseAuditHistory.Owner == null) || (purchaseAuditHistory.Owner.IsNew))
                        {
                            DataAccessService.AddParameter("@OwnerIdentifier", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@OwnerIdentifier", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifierColumn, purchaseAuditHistory.Owner.Identifier);
                        }

                        sql.AppendFormat("[{0}],", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifier);
                        valuesStatement.Append("@OwnerIdentifier,");
                    }

                    // Every column and placeholder was appended with a trailing comma. Dropping
                    // the last character of each list closes it, so "[DT_CREATED],[ENTRY],"
                    // becomes "[DT_CREATED],[ENTRY]".
                    sql.Remove(sql.Length - 1, 1);
                    valuesStatement.Remove(valuesStatement.Length - 1, 1);

                    valuesStatement.Append(")");
                    sql.Append(")");
                    sql.Append(valuesStatement.ToString());
                }
                else
                {
                    sql.Append(" DEFAULT VALUES");
                }

                // Int32 output parameter of size 4 that receives the identity. SCOPE_IDENTITY()
                // returns the identity produced in this statement's own scope, so identities made
                // by triggers in other scopes are not picked up.
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
                sql.Append(" SET @identifier = SCOPE_IDENTITY()");

                DataAccessService.Execute(CommandType.Text, sql.ToString());
                // The output value is only available after Execute has run the batch.
                DataAccessService.GetParameterValue("@identifier", out identifier);
            }
            catch (SqlException ex)
            {
                // 1205 is the SQL Server deadlock-victim error number. Only that error is retried,
                // and only while the flag is true, so the nested call made with false rethrows if
                // it fails again.
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
                    // The failed attempt's parameters are cleared first, because the recursive
                    // call adds every parameter again from the entity.
                    DataAccessService.ClearParameters();
                    Insert(purchaseAuditHistory, false);
                    // The recursive call has already stored the identifier. This frame must return
                    // so it skips SetIdentifier, since its own identifier is still 0.
                    return;
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Runs on every path, including after a retry, so no parameter from this insert
                // leaks into the next statement.
                DataAccessService.ClearParameters();
            }

            // Reached only when this attempt itself succeeded.
            purchaseAuditHistory.SetIdentifier(identifier);
        }

        internal virtual void Update(PurchaseAuditHistory purchaseAuditHistory)
        {
            Update(purchaseAuditHistory, true);
        }

        private void Update(PurchaseAuditHistory purchaseAuditHistory, bool reTryOnSqlException)
        {
            ValidateEntity(purchaseAuditHistory, "purchaseAuditHistory");
            ValidateLoadSpan(purchaseAuditHistory.LoadSpan, "purchaseAuditHistory.LoadSpan");

            // There is nothing to do because this entity is not dirty
            if (!purchaseAuditHistory.LoadSpan.IsBaseDirty)
            {
                return;
            }

            StringBuilder sql = new StringBuilder("UPDATE PURCHASE_AUDIT_HISTORY SET ");

            try
            {
                if (purchaseAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
                {
                    // Min date equals null in the db, so need to set it manually.
                    if (purchaseAuditHistory.CreatedDate == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@CreatedDate", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@CreatedDate", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.CreatedDateColumn, purchaseAuditHistory.CreatedDate);
                    }

                    sql.AppendFormat("[{0}]{1}", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
                }

                if (purchaseAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Entry", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.EntryColumn, purchaseAuditHistory.Entry);

                    sql.AppendFormat("[{0}]{1}", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.Entry, " = @Entry,");
                }

                if (purchaseAuditHistory.LoadSpan.PurchaseNumber.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@PurchaseNumber", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.PurchaseNumberColumn, purchaseAuditHistory.PurchaseNumber);

                    sql.AppendFormat("[{0}]{1}", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.PurchaseNumber, " = @PurchaseNumber,");
                }

                if (purchaseAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
                {
                    // An owner flagged IsNew is written as NULL instead of its Identifier.
                    if (purchaseAuditHistory.Owner.IsNew)
                    {
                        DataAccessService.AddParameter("@OwnerIdentifier", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@OwnerIdentifier", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifierColumn, purchaseAuditHistory.Owner.Identifier);
                    }

                    sql.AppendFormat("[{0}]{1}", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifier, " = @OwnerIdentifier,");
                }

                // Removes the trailing comma left by the last SET item before the WHERE clause is
                // appended.
                sql.Remove(sql.Length - 1, 1);
                sql.Append(" WHERE ID = @identifier");

                // The key parameter is typed by the ID column's Int32 ColumnInfo.
                DataAccessService.AddParameter("@identifier", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.IdentifierColumn, purchaseAuditHistory.Identifier);
                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
                    DataAccessService.ClearParameters();
                    // Nothing after the catch depends on this attempt, so no return is needed; the
                    // finally still clears the parameters.
                    Update(purchaseAuditHistory, false);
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

        protected PurchaseAuditHistory Load(PurchaseAuditHistoryBase purchaseAuditHistory)
        {
            ValidateEntity(purchaseAuditHistory, "purchaseAuditHistory");

            EntityQuery query = new EntityQuery();
            // For example, this yields PURCHASE_AUDIT_HISTORY.ID = @identifier, qualified so it
            // stays unambiguous once joins are added.
            query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.Table, PurchaseAuditHistoryProviderBase.DataDefinitionsBase.Identifier);

            try
            {
                DataAccessService.AddParameter("@identifier", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.IdentifierColumn, purchaseAuditHistory.Identifier);
                return Load(purchaseAuditHistory, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Adds the retry flag so a caller's custom query gets the one retry after a 1205 error.
        /// </summary>
        protected PurchaseAuditHistory Load(PurchaseAuditHistoryBase purchaseAuditHistory, EntityQuery entityQuery)
        {
            return Load(purchaseAuditHistory, entityQuery, true);
        }

        /// <summary>
        /// Fills the passed entity from the first returned row only and ignores any further rows.
        /// Zero rows raise EntryNotFoundException carrying the identifier. The cast requires the
        /// object to be a PurchaseAuditHistory at run time; otherwise an InvalidCastException is
        /// thrown.
        /// </summary>
        private PurchaseAuditHistory Load(PurchaseAuditHistoryBase purchaseAuditHistory, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateEntity(purchaseAuditHistory, "purchaseAuditHistory");

            IDataReader reader = null;
            try
            {
                reader = GetReader(purchaseAuditHistory.LoadSpan, entityQuery);
                if (reader != null && reader.Read())
                {
                    return LoadFromReader((PurchaseAuditHistory)purchaseAuditHistory, reader);
                }
                else
                {
                    EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                    ex.AdditionalInformation.Add("Identifier", purchaseAuditHistory.Identifier.ToString());
                    throw ex;
                }
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
                    // The reader from the failed attempt is closed before the retry opens its own
                    // reader.
                    if (reader != null) reader.Close();
                    return Load(purchaseAuditHistory, entityQuery, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }

        /// <summary>
        /// The load span and query alone decide the row; no existing entity is needed.
        /// </summary>
        protected PurchaseAuditHistory Load(PurchaseAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return Load(loadSpan, entityQuery, true);
        }

        /// <summary>
        /// Unlike the entity overload, this returns null when no row matches. The entity is created
        /// from the first row's ID column, with 0 as the fallback value.
        /// </summary>
        private PurchaseAuditHistory Load(PurchaseAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            try
            {
                reader = GetReader(loadSpan, entityQuery);
                if (reader != null && reader.Read())
                {
                    return LoadFromReader(new PurchaseAuditHistory(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
                }

                return null;
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
                    if (reader != null) reader.Close();
                    return Load(loadSpan, entityQuery, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }

        /// <summary>
        /// Uses the query's own SqlTimeout when a query is given, otherwise 30.
        /// </summary>
        protected virtual PurchaseAuditHistoryCollection LoadCollection(PurchaseAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
        {
            if (entityQuery != null)
            {
                return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
            }

            return LoadCollection(loadSpan, entityQuery, 30);
        }

        protected virtual PurchaseAuditHistoryCollection LoadCollection(PurchaseAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Returns an empty collection, never null, when no row matches. IsLoading is true while
        /// rows are added and set back to false after the last one. Every row gets a new entity
        /// built with the same loadSpan argument.
        /// </summary>
        private PurchaseAuditHistoryCollection LoadCollection(PurchaseAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            PurchaseAuditHistoryCollection purchaseAuditHistoryCollection = new PurchaseAuditHistoryCollection();

            try
            {
                reader = GetReader(loadSpan, entityQuery, commandTimeout);
                if (reader != null && reader.Read())
                {
                    purchaseAuditHistoryCollection.IsLoading = true;
                    PurchaseAuditHistory purchaseAuditHistory = null;

                    // A do-while is used because the Read in the if above has already moved to the
                    // first row; a while loop would skip it.
                    do
                    {
                        purchaseAuditHistory = new PurchaseAuditHistory(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
                        purchaseAuditHistoryCollection.Add(LoadFromReader(purchaseAuditHistory, reader));

                    } while (reader.Read());

                    purchaseAuditHistoryCollection.IsLoading = false;
                }

                return purchaseAuditHistoryCollection;
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
                    if (reader != null) reader.Close();
                    return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }

        /// <summary>
        /// Uses the query's SqlTimeout when a query is given, otherwise 30, matching
        /// LoadCollection.
        /// </summary>
        internal int GetCollectionCount(EntityQuery entityQuery) {
            if (entityQuery != null) {
                return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
            }

            return GetCollectionCount(entityQuery, 30);
        }

        internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout) {
            return GetCollectionCount(entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Counts ID values over the same joins and where clause that a select with this query
        /// would use, without sorting or paging, so it gives the total behind a paged list. With no
        /// query: SELECT COUNT(PURCHASE_AUDIT_HISTORY.ID) FROM PURCHASE_AUDIT_HISTORY.
        /// </summary>
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException) {
            StringBuilder sql = new StringBuilder();

            sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.Table, PurchaseAuditHistoryProviderBase.DataDefinitionsBase.Identifier);

            if (entityQuery != null)
            {
                sql.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(PurchaseAuditHistoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName)));
                sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(PurchaseAuditHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName)));
            }

            try
            {
                // COUNT yields an int in SQL Server, so the scalar result is unboxed straight to
                // int.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
                    // No reader or parameters are held here, so the retry runs at once.
                    return GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Fixed timeout of 30; use the three-argument overload to pass another value.
        /// </summary>
        protected IDataReader GetReader(PurchaseAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// The caller owns the returned reader and must close it, as the Load and LoadCollection
        /// methods do in their finally blocks.
        /// </summary>
        protected IDataReader GetReader(PurchaseAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            string sql = GetSelectStatement(loadSpan, entityQuery);

            DataAccessService.Execute(CommandType.Text, sql, out reader, commandTimeout);

            return reader;
        }

        /// <summary>
        /// Copies only the columns that GetColumnsToSelect adds for the same load span, using the
        /// same Load-and-not-Dirty test, so a reader built from that span holds every column read
        /// here. When LoadProperties is false, the entity comes back unchanged. SetLoadingStatus
        /// brackets the assignments.
        /// </summary>
        protected PurchaseAuditHistory LoadFromReader(PurchaseAuditHistory purchaseAuditHistory, IDataReader reader)
        {
            ValidateEntity(purchaseAuditHistory, "purchaseAuditHistory");

            if (purchaseAuditHistory.LoadSpan.LoadProperties)
            {
                purchaseAuditHistory.SetLoadingStatus(true);

                if (purchaseAuditHistory.LoadSpan.CreatedDate.Load && purchaseAuditHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
                {
                    // A NULL date comes back as DateTime.MinValue, the value that Insert and
                    // Update turn back into NULL.
                    purchaseAuditHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedDate, DateTime.MinValue);
                }

                if (purchaseAuditHistory.LoadSpan.Entry.Load && purchaseAuditHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
                {
                    // A NULL Entry comes back as an empty string, not null.
                    purchaseAuditHistory.Entry = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Entry, string.Empty);
                }

                if (purchaseAuditHistory.LoadSpan.PurchaseNumber.Load && purchaseAuditHistory.LoadSpan.PurchaseNumber.State != LoadSpanState.Dirty)
                {
                    purchaseAuditHistory.PurchaseNumber = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PurchaseNumber, string.Empty);
                }

                // Example: with a current Owner id of 7, a column value of 7 keeps the existing
                // object, 9 sets new SupportRepresentative(9), and 0 or NULL sets an empty
                // SupportRepresentative.
                int ownerIdentifier = 0;
                if (purchaseAuditHistory.LoadSpan.Owner.Load && purchaseAuditHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)
                {
                    ownerIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OwnerIdentifier, 0);
                    if (ownerIdentifier > 0)
                    {
                        // Owner is replaced only when the id differs, so an owner object already
                        // in place with that id is kept.
                        if (ownerIdentifier != purchaseAuditHistory.Owner.Identifier)
                        {
                            purchaseAuditHistory.Owner = new SupportRepresentative(ownerIdentifier);
                        }
                    }
                    else
                    {
                        purchaseAuditHistory.Owner = new SupportRepresentative();
                    }
                }

                purchaseAuditHistory.SetLoadingStatus(false);
            }

            return purchaseAuditHistory;
        }

        /// <summary>
        /// Without paging, the text is SELECT columns FROM the table, then the joins and where
        /// clause, then ORDER BY when a sort is given. With paging, the ordering moves into
        /// ROW_NUMBER() and the whole query is wrapped in an outer select.
        /// </summary>
        protected string GetSelectStatement(PurchaseAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder sql = new StringBuilder("SELECT ");

            string columns = GetColumnsToSelect(loadSpan);
            sql.Append(columns);

            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // Numbers rows by the sort expression, or by ID when none is given, so the page
                // bounds below have a stable order.
                sql.Append(", ROW_NUMBER() OVER(ORDER BY ");

                if (string.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    sql.Append(string.Format("{0}.{1}", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.Table, PurchaseAuditHistoryProviderBase.DataDefinitionsBase.Identifier));
                }
                else
                {
                    sql.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(PurchaseAuditHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName)));
                }

                sql.Append(") as RowNum");
            }

            sql.AppendFormat(" FROM {0} ", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.Table);

            if (entityQuery != null)
            {
                sql.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(PurchaseAuditHistoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName)));
                sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(PurchaseAuditHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName)));
            }

            // ORDER BY is left out when paging because SQL Server rejects it inside a derived
            // table without TOP, and the outer query orders by RowNum instead.
            if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
            {
                sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(PurchaseAuditHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName)));
            }

            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // The derived table is aliased with the table name, so the table-qualified columns
                // in the outer select list, such as PURCHASE_AUDIT_HISTORY.ID, still resolve.
                sql.Insert(0, string.Format("SELECT {0} FROM (", columns));
                // StartRowIndex is zero-based and RowNum starts at 1. For example, StartRowIndex
                // 20 with MaximumRows 10 gives RowNum BETWEEN 21 AND 30.
                sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            return sql.ToString();
        }

        /// <summary>
        /// ID is always selected first because the loaders read it to build entities. Other columns
        /// appear only when marked Load and not Dirty. For example, with only Entry loaded the
        /// result is PURCHASE_AUDIT_HISTORY.ID, PURCHASE_AUDIT_HISTORY.[ENTRY].
        /// </summary>
        protected string GetColumnsToSelect(PurchaseAuditHistoryLoadSpan loadSpan)
        {
            StringBuilder columnsToSelect = new StringBuilder();

            columnsToSelect.AppendFormat("{0}.{1}", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.Table, PurchaseAuditHistoryProviderBase.DataDefinitionsBase.Identifier);

            if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.Table, PurchaseAuditHistoryProviderBase.DataDefinitionsBase.CreatedDate);
            }

            if (loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.Table, PurchaseAuditHistoryProviderBase.DataDefinitionsBase.Entry);
            }

            if (loadSpan.PurchaseNumber.Load && loadSpan.PurchaseNumber.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.Table, PurchaseAuditHistoryProviderBase.DataDefinitionsBase.PurchaseNumber);
            }

            if (loadSpan.Owner.Load && loadSpan.Owner.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.Table, PurchaseAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifier);
            }

            return columnsToSelect.ToString();
        }

        /// <summary>
        /// Pairs each column-name constant with a ColumnInfo. The constants go into SQL text, and
        /// the ColumnInfo values type the parameters passed to AddParameter.
        /// </summary>
        internal class DataDefinitionsBase
        {
            public const string Table = "PURCHASE_AUDIT_HISTORY";

            // Properties
            public const string Identifier = "ID";
            public static readonly Fenvolia.Data.Access.ColumnInfo IdentifierColumn = new Fenvolia.Data.Access.ColumnInfo("ID", Fenvolia.Data.Access.ParameterType.Int32);

            public const string CreatedDate = "DT_CREATED";
            /// <summary>
            /// Typed as DateTime with size 8.
            /// </summary>
            public static readonly Fenvolia.Data.Access.ColumnInfo CreatedDateColumn = new Fenvolia.Data.Access.ColumnInfo("DT_CREATED", Fenvolia.Data.Access.ParameterType.DateTime, 8);

            public const string Entry = "ENTRY";
            public static readonly Fenvolia.Data.Access.ColumnInfo EntryColumn = new Fenvolia.Data.Access.ColumnInfo("ENTRY", Fenvolia.Data.Access.ParameterType.String);

            public const string PurchaseNumber = "PURCHASE_NUMBER";
            /// <summary>
            /// Bound as a non-Unicode string of size 50.
            /// </summary>
            public static readonly Fenvolia.Data.Access.ColumnInfo PurchaseNumberColumn = new Fenvolia.Data.Access.ColumnInfo("PURCHASE_NUMBER", Fenvolia.Data.Access.ParameterType.AnsiString, 50);

            public const string OwnerIdentifier = "ID_OWNER";
            public static readonly Fenvolia.Data.Access.ColumnInfo OwnerIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo("ID_OWNER", Fenvolia.Data.Access.ParameterType.Int32);

            /// <summary>
            /// Turns a property name, optionally followed by a space and further text such as a
            /// sort direction, into a qualified column. For example, "CreatedDate DESC" with no
            /// alias gives "PURCHASE_AUDIT_HISTORY.DT_CREATED DESC". Names not listed here,
            /// including Owner without a dot, throw NotSupportedException.
            /// </summary>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = PurchaseAuditHistoryProviderBase.DataDefinitionsBase.Table;
                }

                string tableAliasDot = tableAlias + ".";

                // Owner.X is resolved by the representative definitions against the alias
                // REPS__ID_OWNER. AddJoinsForPropertyName gives the join that same alias, so the
                // two must stay in step.
                if (valueContainingPropertyName.StartsWith("Owner."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
                    return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifier));
                }

                // The exact-match or name-then-space test stops a longer name that merely begins
                // with this one from matching here. Replace swaps every occurrence of the name in
                // the string.
                if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    return valueContainingPropertyName.Replace("Identifier", tableAliasDot + PurchaseAuditHistoryProviderBase.DataDefinitionsBase.Identifier);
                }

                if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
                {
                    return valueContainingPropertyName.Replace("CreatedDate", tableAliasDot + PurchaseAuditHistoryProviderBase.DataDefinitionsBase.CreatedDate);
                }

                if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
                {
                    return valueContainingPropertyName.Replace("Entry", tableAliasDot + PurchaseAuditHistoryProviderBase.DataDefinitionsBase.Entry);
                }

                if (valueContainingPropertyName.Equals("PurchaseNumber") || valueContainingPropertyName.StartsWith("PurchaseNumber "))
                {
                    return valueContainingPropertyName.Replace("PurchaseNumber", tableAliasDot + PurchaseAuditHistoryProviderBase.DataDefinitionsBase.PurchaseNumber);
                }

                throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }

            /// <summary>
            /// Only names starting with Owner. add joins; any other name leaves the list unchanged.
            /// Nested paths are handed on to the representative definitions with the join alias as
            /// their parent table.
            /// </summary>
            public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
            {
                // The owner join
                string joinTableAlias;
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = PurchaseAuditHistoryProviderBase.DataDefinitionsBase.Table;
                }
                if (valueContainingPropertyName.StartsWith("Owner."))
                {
                    joinTableAlias = string.Format("{0}__{1}", "REPS", PurchaseAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifier);
                    // A join is added only when no existing entry contains the alias, so several
                    // Owner.* names in one query share one join.
                    if (joins.TrueForAll(delegate(string value) { return (!value.Contains(joinTableAlias)); }))
                    {
                        // For example, with innerJoin false and no alias this adds " LEFT OUTER
                        // JOIN REPS AS REPS__ID_OWNER ON PURCHASE_AUDIT_HISTORY.ID_OWNER =
                        // REPS__ID_OWNER.ID".
                        joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                            innerJoin ? "INNER" : "LEFT OUTER",
                            "REPS",
                            joinTableAlias,
                            tableAlias,
                            PurchaseAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifier,
                            PurchaseAuditHistoryProviderBase.DataDefinitionsBase.Identifier));
                    }

                    valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
                    // Passing joinTableAlias as the parent lets deeper paths join from the
                    // representative alias instead of from this table.
                    SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
            }
        }
    }
}

/*
 * Maps purchase-product entities to rows of the PURCHASE_PRODUCTS table by building SQL text at
 * run time and running it through the shared DataAccessService. Each entity carries a load span
 * whose per-property Load flag and Dirty state decide which columns are written on insert or
 * update, and which are selected and copied back on load. Values are bound by adding named
 * parameters to the service, executing, then clearing the parameter list in a finally block, so
 * that list is shared state between consecutive commands. Every query path retries once when SQL
 * Server reports error 1205, logging a warning first. The nested DataDefinitionsBase holds column
 * names and turns property paths, including Purchase. and VendorProduct. paths, into qualified
 * columns and joins.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// Provides database access methods for the <see cref="PurchaseProduct">PurchaseProduct</see> entity.
    /// </summary>
    internal abstract class PurchaseProductProviderBase : ProviderBase
    {
        #region Entity Gets

        /// <summary>
        /// Wraps the identifier and load span in a new entity and hands it to the identifier-based
        /// Load. That path throws EntryNotFoundException when no row matches, so this method never
        /// returns null for a missing row.
        /// </summary>
        internal virtual PurchaseProduct Get(int identifier, PurchaseProductLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            PurchaseProduct purchaseProduct;
            purchaseProduct = new PurchaseProduct(identifier, loadSpan);
            return Load(purchaseProduct);
        }

        /// <summary>
        /// Loads into an instance the caller already holds, so the returned reference is not
        /// needed. The instance must be a PurchaseProduct at run time, because the reader path
        /// casts it to that type.
        /// </summary>
        internal virtual void Fill(PurchaseProductBase purchaseProduct)
        {
            Load(purchaseProduct);
        }

        #endregion Entity Gets

        #region Entity Inserts

        /// <summary>
        /// Enables exactly one retry for the insert below.
        /// </summary>
        internal virtual void Insert(PurchaseProduct purchaseProduct)
        {
            Insert(purchaseProduct, true);
        }

        private void Insert(PurchaseProduct purchaseProduct, bool reTryOnSqlException)
        {
            ValidateEntity(purchaseProduct, "purchaseProduct", false);
            ValidateLoadSpan(purchaseProduct.LoadSpan, "purchaseProduct.LoadSpan");

            // Stays 0 until the output parameter is read after a successful execute.
            int identifier = 0;

            try
            {
                StringBuilder insertStatment = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);
                // When the span is not dirty the statement becomes INSERT INTO PURCHASE_PRODUCTS
                // DEFAULT VALUES, so a row is still created and an identity is still issued.
                if (purchaseProduct.LoadSpan.IsDirty)
                {
                    insertStatment.Append(" (");
                    StringBuilder insertValues = new StringBuilder(" VALUES (");

                    if (purchaseProduct.LoadSpan.Rate.State == LoadSpanState.Dirty)
                    {
                        // Each block adds its parameter, its bracketed column name and its
                        // placeholder together, so the column list and the VALUES list stay in the
                        // same order.
                        DataAccessService.AddParameter("@Rate", DataDefinitionsBase.RateColumn, purchaseProduct.Rate);
                        insertStatment.Append(string.Format("[{0}],", DataDefinitionsBase.Rate));
                        insertValues.Append("@Rate,");
                    }
                    if (purchaseProduct.LoadSpan.Quantity.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@Quantity", DataDefinitionsBase.QuantityColumn, purchaseProduct.Quantity);
                        insertStatment.Append(string.Format("[{0}],", DataDefinitionsBase.Quantity));
                        insertValues.Append("@Quantity,");
                    }
                    if (purchaseProduct.LoadSpan.QuantityReceived.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@QuantityReceived", DataDefinitionsBase.QuantityReceivedColumn, purchaseProduct.QuantityReceived);
                        insertStatment.Append(string.Format("[{0}],", DataDefinitionsBase.QuantityReceived));
                        insertValues.Append("@QuantityReceived,");
                    }
                    if (purchaseProduct.LoadSpan.CreateAssetRecordUponReceipt.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@CreateAssetRecordUponReceipt", DataDefinitionsBase.CreateAssetRecordUponReceiptColumn, purchaseProduct.CreateAssetRecordUponReceipt);
                        insertStatment.Append(string.Format("[{0}],", DataDefinitionsBase.CreateAssetRecordUponReceipt));
                        insertValues.Append("@CreateAssetRecordUponReceipt,");
                    }
                    if (purchaseProduct.LoadSpan.DeliveryDate.State == LoadSpanState.Dirty)
                    {
                        // DateTime.MinValue is written as NULL. The load path reads this column
                        // with MinValue as its default, so an unset date makes a round trip
                        // unchanged.
                        if (purchaseProduct.DeliveryDate == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@DeliveryDate", DataDefinitionsBase.DeliveryDateColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@DeliveryDate", DataDefinitionsBase.DeliveryDateColumn, purchaseProduct.DeliveryDate);
                        }
                        insertStatment.Append(string.Format("[{0}],", DataDefinitionsBase.DeliveryDate));
                        insertValues.Append("@DeliveryDate,");
                    }
                    if (purchaseProduct.LoadSpan.ExpectedDate.State == LoadSpanState.Dirty)
                    {
                        if (purchaseProduct.ExpectedDate == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@ExpectedDate", DataDefinitionsBase.ExpectedDateColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ExpectedDate", DataDefinitionsBase.ExpectedDateColumn, purchaseProduct.ExpectedDate);
                        }
                        insertStatment.Append(string.Format("[{0}],", DataDefinitionsBase.ExpectedDate));
                        insertValues.Append("@ExpectedDate,");
                    }
                    if (purchaseProduct.LoadSpan.Comments.State == LoadSpanState.Dirty)
                    {
                        // A null Comments value is sent as DBNull rather than as a null parameter
                        // value.
                        if (purchaseProduct.Comments == null)
                        {
                            DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, purchaseProduct.Comments);
                        }
                        insertStatment.Append(string.Format("[{0}],", DataDefinitionsBase.Comments));
                        insertValues.Append("@Comments,");
                    }
                    if (purchaseProduct.LoadSpan.Purchase.State == LoadSpanState.Dirty)
                    {
                        // A missing or unsaved related Purchase has no usable key yet, so
                        // ID_PURCHASE is written as NULL instead of an identifier that does not
                        // exist in the database.
                        if (purchaseProduct.Purchase == null || purchaseProduct.Purchase.IsNew)
                        {
                            DataAccessService.AddParameter("@PurchaseIdentifier", DataDefinitionsBase.PurchaseIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@PurchaseIdentifier", DataDefinitionsBase.PurchaseIdentifierColumn, purchaseProduct.Purchase.Identifier);
                        }
                        insertStatment.Append(string.Format("[{0}],", DataDefinitionsBase.PurchaseIdentifier));
                        insertValues.Append("@PurchaseIdentifier,");
                    }
                    if (purchaseProduct.LoadSpan.VendorProduct.State == LoadSpanState.Dirty)
                    {
                        // Same rule for the related vendor product: missing or IsNew means
                        // ID_VENDOR_PRODUCT is NULL.
                        if (purchaseProduct.VendorProduct == null || purchaseProduct.VendorProduct.IsNew)
                        {
                            DataAccessService.AddParameter("@VendorProductIdentifier", DataDefinitionsBase.VendorProductIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@VendorProductIdentifier", DataDefinitionsBase.VendorProductIdentifierColumn, purchaseProduct.VendorProduct.Identifier);
                        }
                        insertStatment.Append(string.Format("[{0}],", DataDefinitionsBase.VendorProductIdentifier));
                        insertValues.Append("@VendorProductIdentifier,");
                    }
                    // Every column and placeholder was appended with a trailing comma; these two
                    // removals drop the last one from each list before the closing parentheses are
                    // added.
                    insertStatment.Remove(insertStatment.Length - 1, 1);
                    insertValues.Remove(insertValues.Length - 1, 1);

                    insertValues.Append(")");
                    insertStatment.Append(")");
                    insertStatment.Append(insertValues.ToString());
                }
                else
                {
                    insertStatment.Append(" DEFAULT VALUES");
                }

                // Added in both branches. SCOPE_IDENTITY() returns the identity produced by this
                // INSERT in the same batch, not one produced by a trigger in another scope.
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
                insertStatment.Append(" SET @identifier = SCOPE_IDENTITY()");

                DataAccessService.Execute(CommandType.Text, insertStatment.ToString());

                // Copies the generated ID into identifier. If Execute throws, this is skipped and
                // identifier stays 0.
                DataAccessService.GetParameterValue("@identifier", out identifier);
            }
            catch (SqlException ex)
            {
                // If a SQL deadlock or connection error occurred, try to insert one more time.
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    // Error 1205 is SQL Server's deadlock-victim error, and the test checks only
                    // that number. Parameters are cleared first so the second attempt adds the
                    // same names to an empty list, and passing false stops any further retry.
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
                    DataAccessService.ClearParameters();
                    Insert(purchaseProduct, false);
                    // The recursive call has already set the identifier. Returning here keeps the
                    // SetIdentifier below from overwriting it with the 0 left from the failed
                    // attempt.
                    return;
                }
                else
                {
                    // Any other SQL error, or a second 1205, propagates to the caller unchanged.
                    throw;
                }
            }
            finally
            {
                // Runs on success, on rethrow and after the retry returns, leaving the shared
                // parameter list empty for the next command.
                DataAccessService.ClearParameters();
            }

            // Reached only when the first attempt succeeded.
            purchaseProduct.SetIdentifier(identifier);
        }

        #endregion Entity Inserts

        #region Entity Updates

        /// <summary>
        /// Enables exactly one retry for the update below.
        /// </summary>
        internal virtual void Update(PurchaseProduct purchaseProduct)
        {
            Update(purchaseProduct, true);
        }

        private void Update(PurchaseProduct purchaseProduct, bool reTryOnSqlException)
        {
            ValidateEntity(purchaseProduct, "purchaseProduct");
            ValidateLoadSpan(purchaseProduct.LoadSpan, "purchaseProduct.LoadSpan");
            // Do not update if there are no base dirty properties.
            if (!((PurchaseProductLoadSpanBase)purchaseProduct.LoadSpan).IsBaseDirty)
            {
                return;
            }

            // Built only after the dirty check, so an entity with nothing to write sends no
            // command at all.
            StringBuilder updateCommand = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");

            try
            {
                if (purchaseProduct.LoadSpan.Rate.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Rate", DataDefinitionsBase.RateColumn, purchaseProduct.Rate);
                    updateCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.Rate, " = @Rate,");
                }
                if (purchaseProduct.LoadSpan.Quantity.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Quantity", DataDefinitionsBase.QuantityColumn, purchaseProduct.Quantity);
                    updateCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.Quantity, " = @Quantity,");
                }
                if (purchaseProduct.LoadSpan.QuantityReceived.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@QuantityReceived", DataDefinitionsBase.QuantityReceivedColumn, purchaseProduct.QuantityReceived);
                    updateCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.QuantityReceived, " = @QuantityReceived,");
                }
                if (purchaseProduct.LoadSpan.CreateAssetRecordUponReceipt.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@CreateAssetRecordUponReceipt", DataDefinitionsBase.CreateAssetRecordUponReceiptColumn, purchaseProduct.CreateAssetRecordUponReceipt);
                    updateCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreateAssetRecordUponReceipt, " = @CreateAssetRecordUponReceipt,");
                }
                if (purchaseProduct.LoadSpan.DeliveryDate.State == LoadSpanState.Dirty)
                {
                    // MinValue becomes NULL here as on insert, matching the MinValue default used
                    // when the column is read back.
                    if (purchaseProduct.DeliveryDate == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@DeliveryDate", DataDefinitionsBase.DeliveryDateColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@DeliveryDate", DataDefinitionsBase.DeliveryDateColumn, purchaseProduct.DeliveryDate);
                    }
                    updateCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.DeliveryDate, " = @DeliveryDate,");
                }
                if (purchaseProduct.LoadSpan.ExpectedDate.State == LoadSpanState.Dirty)
                {
                    if (purchaseProduct.ExpectedDate == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@ExpectedDate", DataDefinitionsBase.ExpectedDateColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@ExpectedDate", DataDefinitionsBase.ExpectedDateColumn, purchaseProduct.ExpectedDate);
                    }
                    updateCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.ExpectedDate, " = @ExpectedDate,");
                }
                if (purchaseProduct.LoadSpan.Comments.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, purchaseProduct.Comments);
                    updateCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.Comments, " = @Comments,");
                }
                if (purchaseProduct.LoadSpan.Purchase.State == LoadSpanState.Dirty)
                {
                    // A related Purchase that has not been saved yet is written as NULL.
                    if (purchaseProduct.Purchase.IsNew)
                    {
                        DataAccessService.AddParameter("@PurchaseIdentifier", DataDefinitionsBase.PurchaseIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@PurchaseIdentifier", DataDefinitionsBase.PurchaseIdentifierColumn, purchaseProduct.Purchase.Identifier);
                    }
                    updateCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.PurchaseIdentifier, " = @PurchaseIdentifier,");
                }
                if (purchaseProduct.LoadSpan.VendorProduct.State == LoadSpanState.Dirty)
                {
                    // Same rule for the vendor product: an unsaved one is written as NULL.
                    if (purchaseProduct.VendorProduct.IsNew)
                    {
                        DataAccessService.AddParameter("@VendorProductIdentifier", DataDefinitionsBase.VendorProductIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@VendorProductIdentifier", DataDefinitionsBase.VendorProductIdentifierColumn, purchaseProduct.VendorProduct.Identifier);
                    }
                    updateCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.VendorProductIdentifier, " = @VendorProductIdentifier,");
                }
                // Drops the comma after the last assignment before the WHERE clause is appended.
                updateCommand.Remove(updateCommand.Length - 1, 1);
                updateCommand.Append(" WHERE ID = @identifier");
                // Binds @identifier to this entity's key, so only the row whose ID equals it is
                // changed.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseProduct.Identifier);
                DataAccessService.Execute(CommandType.Text, updateCommand.ToString());
            }
            catch (SqlException ex)
            {
                // If a SQL deadlock or connection error occurred, try to update one more time.
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    // Clears the parameters so the second attempt starts from an empty list.
                    // Nothing follows the try block, so no return is needed after the retry;
                    // finally clears the list again.
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
                    DataAccessService.ClearParameters();
                    Update(purchaseProduct, false);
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

        #endregion Entity Updates

        #region Entity Loads

        protected PurchaseProduct Load(PurchaseProductBase purchaseProduct)
        {
            ValidateEntity(purchaseProduct, "purchaseProduct");

            EntityQuery entityQuery = new EntityQuery();
            entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseProduct.Identifier);
                return Load(purchaseProduct, entityQuery);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Enables exactly one retry for the reader-based load below.
        /// </summary>
        protected PurchaseProduct Load(PurchaseProductBase purchaseProduct, EntityQuery entityQuery)
        {
            return Load(purchaseProduct, entityQuery, true);
        }
        /// <summary>
        /// Reads only the first row. A match is copied into the passed instance; no row raises
        /// EntryNotFoundException with the identifier recorded in AdditionalInformation.
        /// </summary>
        private PurchaseProduct Load(PurchaseProductBase purchaseProduct, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateEntity(purchaseProduct, "purchaseProduct");
            IDataReader reader = null;

            try
            {
                reader = GetReader(purchaseProduct.LoadSpan, entityQuery);

                // A null reader is handled the same way as an empty result.
                if (reader != null && reader.Read())
                {
                    return LoadFromReader((PurchaseProduct)purchaseProduct, reader);
                }
                // No entry was found for the supplied Identifier.
                EntryNotFoundException entryNotFoundException;
                entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                entryNotFoundException.AdditionalInformation.Add("Identifier", purchaseProduct.Identifier.ToString());
                // This exception is not a SqlException, so it bypasses the catch below while
                // finally still closes the reader.
                throw entryNotFoundException;
            }
            catch (SqlException ex)
            {
                // If a SQL deadlock or connection error occurred, try to select one more time.
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
                    // The reader from the failed attempt is closed before the retry opens a new
                    // one.
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    return Load(purchaseProduct, entityQuery, false);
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

        protected PurchaseProduct Load(PurchaseProductLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return Load(loadSpan, entityQuery, true);
        }

        /// <summary>
        /// Unlike the entity-based load, creates a new entity from the first row and returns null
        /// when no row is found instead of throwing.
        /// </summary>
        private PurchaseProduct Load(PurchaseProductLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            IDataReader reader = null;
            try
            {
                reader = GetReader(loadSpan, entityQuery);

                if (reader != null && reader.Read())
                {
                    // The ID column is always selected, so it can be read whatever the load span
                    // says; 0 is passed as the reader default.
                    PurchaseProduct purchaseProduct = new PurchaseProduct(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
                    return LoadFromReader(purchaseProduct, reader);
                }
                return null;
            }
            catch (SqlException ex)
            {
                // If a SQL deadlock or connection error occurred, try to select one more time.
                if (reTryOnSqlException && ex.Number == 1205)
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

        /// <summary>
        /// Uses the query's SqlTimeout when a query is given and 30 otherwise. A null query selects
        /// every row with no join, filter or order.
        /// </summary>
        protected virtual PurchaseProductCollection LoadCollection(PurchaseProductLoadSpan loadSpan, EntityQuery entityQuery)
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

        protected virtual PurchaseProductCollection LoadCollection(PurchaseProductLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }
        /// <summary>
        /// Returns an empty collection, never null, when no rows come back. Every row is built with
        /// the same loadSpan argument.
        /// </summary>
        private PurchaseProductCollection LoadCollection(PurchaseProductLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            IDataReader reader = null;
            PurchaseProductCollection purchaseProductCollection = new PurchaseProductCollection();
            try
            {
                reader = GetReader(loadSpan, entityQuery, commandTimeout);
                if (reader != null && reader.Read())
                {
                    // IsLoading is raised only while rows are being added and is lowered after the
                    // last one.
                    purchaseProductCollection.IsLoading = true;
                    PurchaseProduct purchaseProduct;
                    // A do-while is needed because the Read in the if has already moved to the
                    // first row; a plain while loop would skip that row.
                    do
                    {
                        purchaseProduct = new PurchaseProduct(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
                        purchaseProductCollection.Add(LoadFromReader(purchaseProduct, reader));
                    }
                    while (reader.Read());
                    purchaseProductCollection.IsLoading = false;
                }
                return purchaseProductCollection;
            }
            catch (SqlException ex)
            {
                // If a SQL deadlock or connection error occurred, try to select one more time.
                if (reTryOnSqlException && ex.Number == 1205)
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

        /// <summary>
        /// Counts rows that match the query's joins and WHERE clause but ignores sorting and
        /// paging, so with paging on it returns the total across all pages rather than one page. A
        /// null query uses 30 seconds and counts the whole table.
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
            StringBuilder selectStatment = new StringBuilder();

            // Example: SELECT COUNT(PURCHASE_PRODUCTS.ID) FROM PURCHASE_PRODUCTS, followed by any
            // join and WHERE text the query supplies.
            selectStatment.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            if (entityQuery != null)
            {
                selectStatment.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
                selectStatment.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            try
            {
                // COUNT yields an int in SQL Server, which matches the unboxing cast.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectStatment.ToString(), commandTimeout);
            }
            catch (SqlException ex)
            {
                // If a SQL deadlock or connection error occurred, try to select one more time.
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
                    // No parameters are bound on this path, so the retry simply runs the same text
                    // again.
                    return GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
        }

        #endregion Entity Loads

        #region Misc. Data Access

        /// <summary>
        /// Always uses 30 seconds. The single-entity Load overloads read through here, so they do
        /// not use any SqlTimeout set on their query.
        /// </summary>
        protected IDataReader GetReader(PurchaseProductLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Builds the select text from the load span and query and opens a reader. The caller owns
        /// the reader and must close it, as each Load and LoadCollection does in its finally block.
        /// </summary>
        protected IDataReader GetReader(PurchaseProductLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            string selectStatment = GetSelectStatement(loadSpan, entityQuery);

            DataAccessService.Execute(CommandType.Text, selectStatment, out reader, commandTimeout);

            return reader;
        }

        /// <summary>
        /// Copies only columns the load span both loads and does not hold as Dirty, the same test
        /// GetColumnsToSelect uses. The two tests must stay in step, because a column copied here
        /// but not selected would be missing from the reader. In-memory values of Dirty properties
        /// are left as they are, and when LoadProperties is false the entity is returned unchanged.
        /// </summary>
        protected PurchaseProduct LoadFromReader(PurchaseProduct purchaseProduct, IDataReader reader)
        {
            ValidateEntity(purchaseProduct, "purchaseProduct");

            if (purchaseProduct.LoadSpan.LoadProperties)
            {
                purchaseProduct.SetLoadingStatus(true);

                if (purchaseProduct.LoadSpan.Rate.Load && purchaseProduct.LoadSpan.Rate.State != LoadSpanState.Dirty)
                {
                    purchaseProduct.Rate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Rate, 0.0M);
                }
                if (purchaseProduct.LoadSpan.Quantity.Load && purchaseProduct.LoadSpan.Quantity.State != LoadSpanState.Dirty)
                {
                    purchaseProduct.Quantity = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Quantity, 0);
                }
                if (purchaseProduct.LoadSpan.QuantityReceived.Load && purchaseProduct.LoadSpan.QuantityReceived.State != LoadSpanState.Dirty)
                {
                    purchaseProduct.QuantityReceived = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.QuantityReceived, 0);
                }
                if (purchaseProduct.LoadSpan.CreateAssetRecordUponReceipt.Load && purchaseProduct.LoadSpan.CreateAssetRecordUponReceipt.State != LoadSpanState.Dirty)
                {
                    purchaseProduct.CreateAssetRecordUponReceipt = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreateAssetRecordUponReceipt, false);
                }
                if (purchaseProduct.LoadSpan.DeliveryDate.Load && purchaseProduct.LoadSpan.DeliveryDate.State != LoadSpanState.Dirty)
                {
                    purchaseProduct.DeliveryDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DeliveryDate, DateTime.MinValue);
                }
                if (purchaseProduct.LoadSpan.ExpectedDate.Load && purchaseProduct.LoadSpan.ExpectedDate.State != LoadSpanState.Dirty)
                {
                    purchaseProduct.ExpectedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ExpectedDate, DateTime.MinValue);
                }
                if (purchaseProduct.LoadSpan.Comments.Load && purchaseProduct.LoadSpan.Comments.State != LoadSpanState.Dirty)
                {
                    purchaseProduct.Comments = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Comments, string.Empty);
                }
                // Shared by both related-entity blocks and reassigned in each one.
                int foreignKey = 0;
                if (purchaseProduct.LoadSpan.Purchase.Load && purchaseProduct.LoadSpan.Purchase.State != LoadSpanState.Dirty)
                {
                    foreignKey = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PurchaseIdentifier, 0);
                    // Example: with ID_PURCHASE 42 and a current Purchase.Identifier of 42, the
                    // existing object and whatever it has loaded are kept. A value of 57 replaces
                    // it with new Purchase(57). A value of 0 or less, where 0 is also the default
                    // passed for the read, gives a parameterless new Purchase().
                    if (foreignKey > 0)
                    {
                        if (foreignKey != purchaseProduct.Purchase.Identifier)
                        {
                            purchaseProduct.Purchase = new Purchase(foreignKey);
                        }
                    }
                    else
                    {
                        purchaseProduct.Purchase = new Purchase();
                    }
                }
                if (purchaseProduct.LoadSpan.VendorProduct.Load && purchaseProduct.LoadSpan.VendorProduct.State != LoadSpanState.Dirty)
                {
                    foreignKey = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.VendorProductIdentifier, 0);
                    // Same rule for the vendor product: keep the object on a matching key, replace
                    // it on a different key, and use a parameterless instance when the key is 0 or
                    // less.
                    if (foreignKey > 0)
                    {
                        if (foreignKey != purchaseProduct.VendorProduct.Identifier)
                        {
                            purchaseProduct.VendorProduct = new VendorProduct(foreignKey);
                        }
                    }
                    else
                    {
                        purchaseProduct.VendorProduct = new VendorProduct();
                    }
                }

                purchaseProduct.SetLoadingStatus(false);
            }

            return purchaseProduct;
        }

        /// <summary>
        /// Example with paging, StartRowIndex 20, MaximumRows 10 and no sort expression: SELECT
        /// cols FROM (SELECT cols, ROW_NUMBER() OVER(ORDER BY PURCHASE_PRODUCTS.ID) as RowNum FROM
        /// PURCHASE_PRODUCTS joins where) as PURCHASE_PRODUCTS WHERE RowNum BETWEEN 21 AND 30 ORDER
        /// BY RowNum. Without paging the statement is the inner select plus an optional ORDER BY.
        /// </summary>
        protected string GetSelectStatement(PurchaseProductLoadSpan loadSpan, EntityQuery entityQuery)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            StringBuilder selectStatement = new StringBuilder("SELECT ");

            string columnsToSelect = GetColumnsToSelect(loadSpan);
            selectStatement.Append(columnsToSelect);

            // Add a row count column for paged results.
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
                // ROW_NUMBER requires an ORDER BY, so the ID column is used when no sort
                // expression is set.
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

            // The trailing space separates the table name from the join or WHERE text appended
            // next.
            selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

            if (entityQuery != null)
            {
                selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
                selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            // If sorting by a field and not paging, sort here.
            if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
            {
                // Paged queries carry their order through ROW_NUMBER and the outer ORDER BY RowNum
                // instead, because SQL Server rejects ORDER BY inside a derived table without TOP.
                selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
            }

            // If paging, wrap the statement to only return the page needed.
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // The outer select reuses the same column list, which is qualified with
                // PURCHASE_PRODUCTS. Aliasing the derived table as PURCHASE_PRODUCTS lets those
                // names resolve against it, and RowNum stays out of the outer list, so readers see
                // the same columns as in an unpaged query.
                selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
                // StartRowIndex counts from 0 while RowNum starts at 1, hence the +1: a start of 0
                // with 25 rows gives RowNum 1 to 25.
                selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, entityQuery.StartRowIndex + 1, entityQuery.StartRowIndex + entityQuery.MaximumRows);
            }

            return selectStatement.ToString();
        }

        /// <summary>
        /// Always begins with the qualified ID column, so every reader has ID even when the load
        /// span loads nothing else. The related entities are selected as their ID_PURCHASE and
        /// ID_VENDOR_PRODUCT key columns.
        /// </summary>
        protected string GetColumnsToSelect(PurchaseProductLoadSpan loadSpan)
        {
            StringBuilder selectStatement = new StringBuilder();

            selectStatement.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            if (loadSpan.Rate.Load && loadSpan.Rate.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Rate);
            }
            if (loadSpan.Quantity.Load && loadSpan.Quantity.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Quantity);
            }
            if (loadSpan.QuantityReceived.Load && loadSpan.QuantityReceived.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.QuantityReceived);
            }
            if (loadSpan.CreateAssetRecordUponReceipt.Load && loadSpan.CreateAssetRecordUponReceipt.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreateAssetRecordUponReceipt);
            }
            if (loadSpan.DeliveryDate.Load && loadSpan.DeliveryDate.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DeliveryDate);
            }
            if (loadSpan.ExpectedDate.Load && loadSpan.ExpectedDate.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ExpectedDate);
            }
            if (loadSpan.Comments.Load && loadSpan.Comments.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Comments);
            }
            if (loadSpan.Purchase.Load && loadSpan.Purchase.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PurchaseIdentifier);
            }
            if (loadSpan.VendorProduct.Load && loadSpan.VendorProduct.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.VendorProductIdentifier);
            }

            return selectStatement.ToString();
        }

        #endregion Misc. Data Access

        /// <summary>
        /// Holds the column names and parameter metadata used above, plus the two callbacks that
        /// EntityQuery receives to build join, WHERE and sort text.
        /// </summary>
        internal class DataDefinitionsBase
        {
            public const string Table = "PURCHASE_PRODUCTS";

            public const string Identifier = "ID";
            public const string Rate = "RATE";
            public const string Quantity = "QUANTITY";
            public const string QuantityReceived = "QUANTITY_RECEIVED";
            public const string CreateAssetRecordUponReceipt = "CREATE_ASSET_RECORD_UPON_RECEIPT";
            public const string DeliveryDate = "DELIVERY_DATE";
            public const string ExpectedDate = "EXPECTED_DATE";
            public const string Comments = "COMMENTS";
            public const string PurchaseIdentifier = "ID_PURCHASE";
            public const string VendorProductIdentifier = "ID_VENDOR_PRODUCT";

            #region Column Infos

            /// <summary>
            /// Each ColumnInfo pairs a column name with its parameter type, some with an extra size
            /// argument, and is passed to AddParameter with every bound value.
            /// </summary>
            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(DataDefinitionsBase.Identifier, ParameterType.Int32);
            public static readonly ColumnInfo RateColumn = new ColumnInfo(DataDefinitionsBase.Rate, ParameterType.Currency);
            public static readonly ColumnInfo QuantityColumn = new ColumnInfo(DataDefinitionsBase.Quantity, ParameterType.Int32, 4);
            public static readonly ColumnInfo QuantityReceivedColumn = new ColumnInfo(DataDefinitionsBase.QuantityReceived, ParameterType.Int32, 4);
            public static readonly ColumnInfo CreateAssetRecordUponReceiptColumn = new ColumnInfo(DataDefinitionsBase.CreateAssetRecordUponReceipt, ParameterType.Boolean);
            public static readonly ColumnInfo DeliveryDateColumn = new ColumnInfo(DataDefinitionsBase.DeliveryDate, ParameterType.DateTime, 4);
            public static readonly ColumnInfo ExpectedDateColumn = new ColumnInfo(DataDefinitionsBase.ExpectedDate, ParameterType.DateTime, 4);
            public static readonly ColumnInfo CommentsColumn = new ColumnInfo(DataDefinitionsBase.Comments, ParameterType.String);
            public static readonly ColumnInfo PurchaseIdentifierColumn = new ColumnInfo(DataDefinitionsBase.PurchaseIdentifier, ParameterType.Int32);
            public static readonly ColumnInfo VendorProductIdentifierColumn = new ColumnInfo(DataDefinitionsBase.VendorProductIdentifier, ParameterType.Int32);

            #endregion Column Infos

            /// <summary>
            /// Replaces a property name in a string with a database table column name.
            /// </summary>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // Resolves strings that are either exactly a property name or start with that name
                // followed by a space, such as "QuantityReceived DESC" becoming
                // "PURCHASE_PRODUCTS.QUANTITY_RECEIVED DESC". The space test keeps
                // "QuantityReceived" from matching the Quantity branch. An empty alias means the
                // main table. Any other name, including a bare "Purchase" or "VendorProduct", ends
                // in NotSupportedException.
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }
                string fullyQualifiedColumnBase = tableAlias + ".";

                // A related path has its prefix removed and is resolved by the related provider
                // under the alias <related table>__<key column>. AddJoinsForPropertyName gives its
                // join the same alias, so the resolved column points at the joined table. Replace
                // removes every occurrence of the prefix text, not only the first one.
                if (valueContainingPropertyName.StartsWith("Purchase."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Purchase.", string.Empty);
                    return Generated.PurchaseProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", Generated.PurchaseProviderBase.DataDefinitionsBase.Table, DataDefinitionsBase.PurchaseIdentifier));
                }
                if (valueContainingPropertyName.StartsWith("VendorProduct."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("VendorProduct.", string.Empty);
                    return Generated.VendorProductProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", Generated.VendorProductProviderBase.DataDefinitionsBase.Table, DataDefinitionsBase.VendorProductIdentifier));
                }
                else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    // Example: "Identifier DESC" with no alias becomes "PURCHASE_PRODUCTS.ID
                    // DESC"; with alias X it becomes "X.ID DESC".
                    return valueContainingPropertyName.Replace("Identifier", fullyQualifiedColumnBase + DataDefinitionsBase.Identifier);
                }
                else if (valueContainingPropertyName.Equals("Rate") || valueContainingPropertyName.StartsWith("Rate "))
                {
                    return valueContainingPropertyName.Replace("Rate", fullyQualifiedColumnBase + DataDefinitionsBase.Rate);
                }
                else if (valueContainingPropertyName.Equals("Quantity") || valueContainingPropertyName.StartsWith("Quantity "))
                {
                    return valueContainingPropertyName.Replace("Quantity", fullyQualifiedColumnBase + DataDefinitionsBase.Quantity);
                }
                else if (valueContainingPropertyName.Equals("QuantityReceived") || valueContainingPropertyName.StartsWith("QuantityReceived "))
                {
                    return valueContainingPropertyName.Replace("QuantityReceived", fullyQualifiedColumnBase + DataDefinitionsBase.QuantityReceived);
                }
                else if (valueContainingPropertyName.Equals("CreateAssetRecordUponReceipt") || valueContainingPropertyName.StartsWith("CreateAssetRecordUponReceipt "))
                {
                    return valueContainingPropertyName.Replace("CreateAssetRecordUponReceipt", fullyQualifiedColumnBase + DataDefinitionsBase.CreateAssetRecordUponReceipt);
                }
                else if (valueContainingPropertyName.Equals("DeliveryDate") || valueContainingPropertyName.StartsWith("DeliveryDate "))
                {
                    return valueContainingPropertyName.Replace("DeliveryDate", fullyQualifiedColumnBase + DataDefinitionsBase.DeliveryDate);
                }
                else if (valueContainingPropertyName.Equals("ExpectedDate") || valueContainingPropertyName.StartsWith("ExpectedDate "))
                {
                    return valueContainingPropertyName.Replace("ExpectedDate", fullyQualifiedColumnBase + DataDefinitionsBase.ExpectedDate);
                }
                else if (valueContainingPropertyName.Equals("Comments") || valueContainingPropertyName.StartsWith("Comments "))
                {
                    return valueContainingPropertyName.Replace("Comments", fullyQualifiedColumnBase + DataDefinitionsBase.Comments);
                }

                // If we still don't know what type of property it is, toss an exception.
                throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }

            /// <summary>
            /// Adds one join clause per related entity named in the path, then hands the rest of
            /// the path to the related provider so deeper paths add their own joins. Paths on this
            /// table's own columns add nothing. innerJoin picks INNER or LEFT OUTER for every join
            /// added here.
            /// </summary>
            public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
            {
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                if (valueContainingPropertyName.StartsWith("Purchase."))
                {
                    string joinTableAlias = string.Format("{0}__{1}", Generated.PurchaseProviderBase.DataDefinitionsBase.Table, DataDefinitionsBase.PurchaseIdentifier);
                    // The alias is the duplicate check: if any existing join text already contains
                    // it, no second join is added, so filtering and sorting on the same related
                    // entity share one join.
                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                    {
                        // Example against the main table: " LEFT OUTER JOIN T AS T__ID_PURCHASE ON
                        // PURCHASE_PRODUCTS.ID_PURCHASE = T__ID_PURCHASE.ID", where T is the
                        // related provider's table name. Identifier here is this class's "ID",
                        // used as the key column of the joined table.
                        joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", Generated.PurchaseProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, DataDefinitionsBase.PurchaseIdentifier, Identifier));
                    }

                    valueContainingPropertyName = valueContainingPropertyName.Replace("Purchase.", string.Empty);
                    // The nested call receives joinTableAlias as its base alias, so any joins it
                    // adds attach to this join rather than to the main table.
                    Generated.PurchaseProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
                if (valueContainingPropertyName.StartsWith("VendorProduct."))
                {
                    string joinTableAlias = string.Format("{0}__{1}", Generated.VendorProductProviderBase.DataDefinitionsBase.Table, DataDefinitionsBase.VendorProductIdentifier);
                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                    {
                        joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", Generated.VendorProductProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, DataDefinitionsBase.VendorProductIdentifier, Identifier));
                    }

                    valueContainingPropertyName = valueContainingPropertyName.Replace("VendorProduct.", string.Empty);
                    // As with Purchase, deeper vendor-product paths attach their joins to this
                    // alias.
                    Generated.VendorProductProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
            }
        }
    }
}

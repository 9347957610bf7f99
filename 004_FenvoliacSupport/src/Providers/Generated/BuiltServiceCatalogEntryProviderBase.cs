/*
 * Maps one database table of built service catalog entries to and from entity objects. Reads and
 * writes touch only the columns that the entity's load span marks as requested or dirty, so the
 * SQL text is assembled column by column. Every command goes through the shared DataAccessService:
 * a method adds its parameters, runs the command and clears the parameters in a finally block
 * before the next command can use them. Each public entry point retries its command once when a
 * SqlException with number 1205 occurs. The nested DataDefinitionsBase class turns dotted property
 * paths from an EntityQuery into column names and join clauses, delegating to the providers of
 * related tables.
 */
#region Using Directives
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;

using Fenvolia.cSupport.Entities;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
#endregion

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// Base provider holding the table-specific insert, update, select and count logic for
    /// BuiltServiceCatalogEntry; all data access goes through the DataAccessService and validation
    /// helpers inherited from ProviderBase.
    /// </summary>
    internal abstract class BuiltServiceCatalogEntryProviderBase : ProviderBase
    {
        #region Methods: Public
        /// <summary>
        /// Loads a single entry by identifier, reading only the columns the load span requests.
        /// Both arguments are validated before any SQL runs, and the new entity is handed to Load,
        /// which throws EntryNotFoundException when no row has that identifier rather than
        /// returning null.
        /// </summary>
        internal virtual BuiltServiceCatalogEntry Get(int identifier, Entities.LoadSpans.BuiltServiceCatalogEntryLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            // The entity is created before the query so that Load can read its Identifier for the
            // @identifier parameter and its LoadSpan for the column list.
            BuiltServiceCatalogEntry builtServiceCatalogEntry = new BuiltServiceCatalogEntry(identifier, loadSpan);
            return Load(builtServiceCatalogEntry);
        }

        /// <summary>
        /// Refreshes an existing entity in place, using its own Identifier and LoadSpan. The
        /// private Load casts the argument to BuiltServiceCatalogEntry, so an instance of any other
        /// subclass of the base type fails with an InvalidCastException.
        /// </summary>
        internal virtual void Fill(Entities.Generated.BuiltServiceCatalogEntryBase builtServiceCatalogEntry)
        {
            Load(builtServiceCatalogEntry);
        }

        /// <summary>
        /// Public insert entry point; passes true so that a first SqlException numbered 1205 gets
        /// exactly one more attempt.
        /// </summary>
        internal virtual void Insert(BuiltServiceCatalogEntry builtServiceCatalogEntry)
        {
            Insert(builtServiceCatalogEntry, true);
        }

        /// <summary>
        /// Builds a parameterised INSERT naming only the dirty columns, runs it, reads the new
        /// identity back through an output parameter and stores it on the entity. The flag stops
        /// the retry from recursing more than once: the retried call receives false and rethrows
        /// any further failure.
        /// </summary>
        private void Insert(BuiltServiceCatalogEntry builtServiceCatalogEntry, bool reTryOnSqlException)
        {
            ValidateEntity(builtServiceCatalogEntry, "builtServiceCatalogEntry", false);
            ValidateLoadSpan(builtServiceCatalogEntry.LoadSpan, "builtServiceCatalogEntry.LoadSpan");

            // Stays 0 unless the command succeeds and the output parameter is read back.
            int identifier = 0;

            try
            {
                StringBuilder commandText = new StringBuilder("INSERT INTO BUILT_SERVICE_CATALOG_ENTRIES");

                // When nothing in the load span is dirty the statement becomes "INSERT INTO
                // BUILT_SERVICE_CATALOG_ENTRIES DEFAULT VALUES", letting the database fill every
                // column; otherwise a column list and a matching VALUES list are built side by
                // side.
                if (builtServiceCatalogEntry.LoadSpan.IsDirty)
                {
                    commandText.Append(" (");

                    // Kept separate from commandText so that column names and parameter
                    // placeholders can be appended in the same order and joined at the end.
                    StringBuilder valuesClause = new StringBuilder(" VALUES (");

                    // A null string is sent as DBNull.Value so the column is written as SQL NULL.
                    if (builtServiceCatalogEntry.LoadSpan.Name.State == Entities.LoadSpans.LoadSpanState.Dirty)
                    {
                        if (builtServiceCatalogEntry.Name == null)
                            DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
                        else
                            DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, builtServiceCatalogEntry.Name);

                        commandText.AppendFormat("[{0}],", "NAME");
                        valuesClause.Append("@Name,");
                    }

                    // Each dirty column follows the same three steps: add the parameter, append
                    // the bracketed column name plus a comma, and append the placeholder plus a
                    // comma, keeping both lists in step.
                    if (builtServiceCatalogEntry.LoadSpan.AssociatedCost.State == Entities.LoadSpans.LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@AssociatedCost", DataDefinitionsBase.AssociatedCostColumn, builtServiceCatalogEntry.AssociatedCost);

                        commandText.AppendFormat("[{0}],", "ASSOCIATED_COST");
                        valuesClause.Append("@AssociatedCost,");
                    }

                    if (builtServiceCatalogEntry.LoadSpan.IsPlaceHolder.State == Entities.LoadSpans.LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@IsPlaceHolder", DataDefinitionsBase.IsPlaceHolderColumn, builtServiceCatalogEntry.IsPlaceHolder);

                        commandText.AppendFormat("[{0}],", "IS_PLACE_HOLDER");
                        valuesClause.Append("@IsPlaceHolder,");
                    }

                    if (builtServiceCatalogEntry.LoadSpan.SelectedTemplateProductIds.State == Entities.LoadSpans.LoadSpanState.Dirty)
                    {
                        if (builtServiceCatalogEntry.SelectedTemplateProductIds == null)
                            DataAccessService.AddParameter("@SelectedTemplateProductIds", DataDefinitionsBase.SelectedTemplateProductIdsColumn, DBNull.Value);
                        else
                            DataAccessService.AddParameter("@SelectedTemplateProductIds", DataDefinitionsBase.SelectedTemplateProductIdsColumn, builtServiceCatalogEntry.SelectedTemplateProductIds);

                        commandText.AppendFormat("[{0}],", "SELECTED_TEMPLATE_PRODUCT_IDS");
                        valuesClause.Append("@SelectedTemplateProductIds,");
                    }

                    if (builtServiceCatalogEntry.LoadSpan.Link.State == Entities.LoadSpans.LoadSpanState.Dirty)
                    {
                        if (builtServiceCatalogEntry.Link == null)
                            DataAccessService.AddParameter("@Link", DataDefinitionsBase.LinkColumn, DBNull.Value);
                        else
                            DataAccessService.AddParameter("@Link", DataDefinitionsBase.LinkColumn, builtServiceCatalogEntry.Link);

                        commandText.AppendFormat("[{0}],", "LINK");
                        valuesClause.Append("@Link,");
                    }

                    // A reference that is null or still new has no database row yet, so the
                    // foreign key column is written as NULL; otherwise the referenced entity's
                    // Identifier is stored. The same rule applies to every reference column below.
                    if (builtServiceCatalogEntry.LoadSpan.Change.State == Entities.LoadSpans.LoadSpanState.Dirty)
                    {
                        if (builtServiceCatalogEntry.Change == null || builtServiceCatalogEntry.Change.IsNew)
                            DataAccessService.AddParameter("@ChangeIdentifier", DataDefinitionsBase.ChangeIdentifierColumn, DBNull.Value);
                        else
                            DataAccessService.AddParameter("@ChangeIdentifier", DataDefinitionsBase.ChangeIdentifierColumn, builtServiceCatalogEntry.Change.Identifier);

                        commandText.AppendFormat("[{0}],", "ID_CHANGE");
                        valuesClause.Append("@ChangeIdentifier,");
                    }

                    if (builtServiceCatalogEntry.LoadSpan.Purchase.State == Entities.LoadSpans.LoadSpanState.Dirty)
                    {
                        if (builtServiceCatalogEntry.Purchase == null || builtServiceCatalogEntry.Purchase.IsNew)
                            DataAccessService.AddParameter("@PurchaseIdentifier", DataDefinitionsBase.PurchaseIdentifierColumn, DBNull.Value);
                        else
                            DataAccessService.AddParameter("@PurchaseIdentifier", DataDefinitionsBase.PurchaseIdentifierColumn, builtServiceCatalogEntry.Purchase.Identifier);

                        commandText.AppendFormat("[{0}],", "ID_PURCHASE");
                        valuesClause.Append("@PurchaseIdentifier,");
                    }

                    if (builtServiceCatalogEntry.LoadSpan.ServiceCatalog.State == Entities.LoadSpans.LoadSpanState.Dirty)
                    {
                        if (builtServiceCatalogEntry.ServiceCatalog == null || builtServiceCatalogEntry.ServiceCatalog.IsNew)
                            DataAccessService.AddParameter("@ServiceCatalogIdentifier", DataDefinitionsBase.ServiceCatalogIdentifierColumn, DBNull.Value);
                        else
                            DataAccessService.AddParameter("@ServiceCatalogIdentifier", DataDefinitionsBase.ServiceCatalogIdentifierColumn, builtServiceCatalogEntry.ServiceCatalog.Identifier);

                        commandText.AppendFormat("[{0}],", "ID_SERVICE_CATALOG");
                        valuesClause.Append("@ServiceCatalogIdentifier,");
                    }

                    if (builtServiceCatalogEntry.LoadSpan.Parent.State == Entities.LoadSpans.LoadSpanState.Dirty)
                    {
                        if (builtServiceCatalogEntry.Parent == null || builtServiceCatalogEntry.Parent.IsNew)
                            DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, DBNull.Value);
                        else
                            DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, builtServiceCatalogEntry.Parent.Identifier);

                        commandText.AppendFormat("[{0}],", "ID_PARENT");
                        valuesClause.Append("@ParentIdentifier,");
                    }

                    if (builtServiceCatalogEntry.LoadSpan.ConfigurationItem.State == Entities.LoadSpans.LoadSpanState.Dirty)
                    {
                        if (builtServiceCatalogEntry.ConfigurationItem == null || builtServiceCatalogEntry.ConfigurationItem.IsNew)
                            DataAccessService.AddParameter("@ConfigurationItemIdentifier", DataDefinitionsBase.ConfigurationItemIdentifierColumn, DBNull.Value);
                        else
                            DataAccessService.AddParameter("@ConfigurationItemIdentifier", DataDefinitionsBase.ConfigurationItemIdentifierColumn, builtServiceCatalogEntry.ConfigurationItem.Identifier);

                        commandText.AppendFormat("[{0}],", "ID_CONFIGURATION_ITEM");
                        valuesClause.Append("@ConfigurationItemIdentifier,");
                    }

                    if (builtServiceCatalogEntry.LoadSpan.ChangeTemplate.State == Entities.LoadSpans.LoadSpanState.Dirty)
                    {
                        if (builtServiceCatalogEntry.ChangeTemplate == null || builtServiceCatalogEntry.ChangeTemplate.IsNew)
                            DataAccessService.AddParameter("@ChangeTemplateIdentifier", DataDefinitionsBase.ChangeTemplateIdentifierColumn, DBNull.Value);
                        else
                            DataAccessService.AddParameter("@ChangeTemplateIdentifier", DataDefinitionsBase.ChangeTemplateIdentifierColumn, builtServiceCatalogEntry.ChangeTemplate.Identifier);

                        commandText.AppendFormat("[{0}],", "ID_CHANGE_TEMPLATE");
                        valuesClause.Append("@ChangeTemplateIdentifier,");
                    }

                    if (builtServiceCatalogEntry.LoadSpan.PurchaseTemplate.State == Entities.LoadSpans.LoadSpanState.Dirty)
                    {
                        if (builtServiceCatalogEntry.PurchaseTemplate == null || builtServiceCatalogEntry.PurchaseTemplate.IsNew)
                            DataAccessService.AddParameter("@PurchaseTemplateIdentifier", DataDefinitionsBase.PurchaseTemplateIdentifierColumn, DBNull.Value);
                        else
                            DataAccessService.AddParameter("@PurchaseTemplateIdentifier", DataDefinitionsBase.PurchaseTemplateIdentifierColumn, builtServiceCatalogEntry.PurchaseTemplate.Identifier);

                        commandText.AppendFormat("[{0}],", "ID_PURCHASE_TEMPLATE");
                        valuesClause.Append("@PurchaseTemplateIdentifier,");
                    }

                    // Drops the trailing comma from each list before closing it. Example: with
                    // only Name and Link dirty, the text becomes "INSERT INTO
                    // BUILT_SERVICE_CATALOG_ENTRIES ([NAME],[LINK]) VALUES (@Name,@Link)".
                    commandText.Remove(commandText.Length - 1, 1);
                    valuesClause.Remove(valuesClause.Length - 1, 1);

                    valuesClause.Append(")");
                    commandText.Append(")");

                    commandText.Append(valuesClause.ToString());
                }
                else
                    commandText.Append(" DEFAULT VALUES");

                // Output parameter that carries the identity value generated for the new row back
                // to the caller; it is added on both the column-list and DEFAULT VALUES paths.
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);

                // SCOPE_IDENTITY() returns the identity created in the current scope, so
                // identities produced by other sessions do not leak into @identifier.
                commandText.Append(" SET @identifier = SCOPE_IDENTITY()");

                DataAccessService.Execute(CommandType.Text, commandText.ToString());

                // Read only after Execute succeeds; an exception skips this line and leaves
                // identifier at 0.
                DataAccessService.GetParameterValue("@identifier", out identifier);
            }
            catch (SqlException e)
            {
                // Only error number 1205 on the first attempt is retried; any other SqlException,
                // or a second failure, is rethrown unchanged.
                if (reTryOnSqlException && e.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(e)), LogEntryLevel.Error);
                    // The first attempt's parameters must be cleared because the retried call adds
                    // every parameter again, and a duplicate name would clash.
                    DataAccessService.ClearParameters();
                    Insert(builtServiceCatalogEntry, false);
                    // Returning here matters: the retried call has already set the identifier, and
                    // falling through would overwrite it with this attempt's 0.
                    return;
                }
                else
                    throw;
            }
            finally
            {
                // Leaves the shared parameter collection empty whether the insert succeeded, was
                // retried or threw, so the next command starts clean.
                DataAccessService.ClearParameters();
            }

            // Reached only after a successful first attempt, because the retry path returns and
            // other failures rethrow.
            builtServiceCatalogEntry.SetIdentifier(identifier);
        }

        /// <summary>
        /// Public update entry point; passes true so that one retry is allowed on a SqlException
        /// numbered 1205.
        /// </summary>
        internal virtual void Update(BuiltServiceCatalogEntry builtServiceCatalogEntry)
        {
            Update(builtServiceCatalogEntry, true);
        }

        /// <summary>
        /// Writes the dirty columns of an existing row, matched by the entity's Identifier. When
        /// the load span reports no dirty base data, the method returns without issuing any SQL.
        /// </summary>
        private void Update(BuiltServiceCatalogEntry builtServiceCatalogEntry, bool reTryOnSqlException)
        {
            ValidateEntity(builtServiceCatalogEntry, "builtServiceCatalogEntry");
            ValidateLoadSpan(builtServiceCatalogEntry.LoadSpan, "builtServiceCatalogEntry.LoadSpan");

            // Skips the database round trip entirely when nothing needs saving.
            if (!builtServiceCatalogEntry.LoadSpan.IsBaseDirty)
                return;

            // Clauses are appended as "[COLUMN] = @Param," and the final comma is removed before
            // the WHERE clause.
            StringBuilder commandText = new StringBuilder("UPDATE BUILT_SERVICE_CATALOG_ENTRIES SET ");

            try
            {
                // Only columns whose load span state is Dirty reach the SET list, so columns that
                // were not edited keep their stored values.
                if (builtServiceCatalogEntry.LoadSpan.Name.State == Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, builtServiceCatalogEntry.Name);

                    commandText.AppendFormat("[{0}]{1}", "NAME", " = @Name,");
                }
                if (builtServiceCatalogEntry.LoadSpan.AssociatedCost.State == Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@AssociatedCost", DataDefinitionsBase.AssociatedCostColumn, builtServiceCatalogEntry.AssociatedCost);

                    commandText.AppendFormat("[{0}]{1}", "ASSOCIATED_COST", " = @AssociatedCost,");
                }
                if (builtServiceCatalogEntry.LoadSpan.IsPlaceHolder.State == Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@IsPlaceHolder", DataDefinitionsBase.IsPlaceHolderColumn, builtServiceCatalogEntry.IsPlaceHolder);

                    commandText.AppendFormat("[{0}]{1}", "IS_PLACE_HOLDER", " = @IsPlaceHolder,");
                }
                if (builtServiceCatalogEntry.LoadSpan.SelectedTemplateProductIds.State == Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@SelectedTemplateProductIds", DataDefinitionsBase.SelectedTemplateProductIdsColumn, builtServiceCatalogEntry.SelectedTemplateProductIds);

                    commandText.AppendFormat("[{0}]{1}", "SELECTED_TEMPLATE_PRODUCT_IDS", " = @SelectedTemplateProductIds,");
                }
                if (builtServiceCatalogEntry.LoadSpan.Link.State == Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Link", DataDefinitionsBase.LinkColumn, builtServiceCatalogEntry.Link);

                    commandText.AppendFormat("[{0}]{1}", "LINK", " = @Link,");
                }
                // A referenced entity that is still new has no database identifier, so the foreign
                // key is set to NULL instead of pointing at a row that does not exist yet.
                if (builtServiceCatalogEntry.LoadSpan.Change.State == Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    if (builtServiceCatalogEntry.Change.IsNew)
                        DataAccessService.AddParameter("@ChangeIdentifier", DataDefinitionsBase.ChangeIdentifierColumn, DBNull.Value);
                    else
                        DataAccessService.AddParameter("@ChangeIdentifier", DataDefinitionsBase.ChangeIdentifierColumn, builtServiceCatalogEntry.Change.Identifier);

                    commandText.AppendFormat("[{0}]{1}", "ID_CHANGE", " = @ChangeIdentifier,");
                }
                if (builtServiceCatalogEntry.LoadSpan.Purchase.State == Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    if (builtServiceCatalogEntry.Purchase.IsNew)
                        DataAccessService.AddParameter("@PurchaseIdentifier", DataDefinitionsBase.PurchaseIdentifierColumn, DBNull.Value);
                    else
                        DataAccessService.AddParameter("@PurchaseIdentifier", DataDefinitionsBase.PurchaseIdentifierColumn, builtServiceCatalogEntry.Purchase.Identifier);

                    commandText.AppendFormat("[{0}]{1}", "ID_PURCHASE", " = @PurchaseIdentifier,");
                }
                if (builtServiceCatalogEntry.LoadSpan.ServiceCatalog.State == Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    if (builtServiceCatalogEntry.ServiceCatalog.IsNew)
                        DataAccessService.AddParameter("@ServiceCatalogIdentifier", DataDefinitionsBase.ServiceCatalogIdentifierColumn, DBNull.Value);
                    else
                        DataAccessService.AddParameter("@ServiceCatalogIdentifier", DataDefinitionsBase.ServiceCatalogIdentifierColumn, builtServiceCatalogEntry.ServiceCatalog.Identifier);

                    commandText.AppendFormat("[{0}]{1}", "ID_SERVICE_CATALOG", " = @ServiceCatalogIdentifier,");
                }
                if (builtServiceCatalogEntry.LoadSpan.Parent.State == Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    if (builtServiceCatalogEntry.Parent.IsNew)
                        DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, DBNull.Value);
                    else
                        DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, builtServiceCatalogEntry.Parent.Identifier);

                    commandText.AppendFormat("[{0}]{1}", "ID_PARENT", " = @ParentIdentifier,");
                }
                if (builtServiceCatalogEntry.LoadSpan.ConfigurationItem.State == Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    if (builtServiceCatalogEntry.ConfigurationItem.IsNew)
                        DataAccessService.AddParameter("@ConfigurationItemIdentifier", DataDefinitionsBase.ConfigurationItemIdentifierColumn, DBNull.Value);
                    else
                        DataAccessService.AddParameter("@ConfigurationItemIdentifier", DataDefinitionsBase.ConfigurationItemIdentifierColumn, builtServiceCatalogEntry.ConfigurationItem.Identifier);

                    commandText.AppendFormat("[{0}]{1}", "ID_CONFIGURATION_ITEM", " = @ConfigurationItemIdentifier,");
                }
                if (builtServiceCatalogEntry.LoadSpan.ChangeTemplate.State == Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    if (builtServiceCatalogEntry.ChangeTemplate.IsNew)
                        DataAccessService.AddParameter("@ChangeTemplateIdentifier", DataDefinitionsBase.ChangeTemplateIdentifierColumn, DBNull.Value);
                    else
                        DataAccessService.AddParameter("@ChangeTemplateIdentifier", DataDefinitionsBase.ChangeTemplateIdentifierColumn, builtServiceCatalogEntry.ChangeTemplate.Identifier);

                    commandText.AppendFormat("[{0}]{1}", "ID_CHANGE_TEMPLATE", " = @ChangeTemplateIdentifier,");
                }
                if (builtServiceCatalogEntry.LoadSpan.PurchaseTemplate.State == Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    if (builtServiceCatalogEntry.PurchaseTemplate.IsNew)
                        DataAccessService.AddParameter("@PurchaseTemplateIdentifier", DataDefinitionsBase.PurchaseTemplateIdentifierColumn, DBNull.Value);
                    else
                        DataAccessService.AddParameter("@PurchaseTemplateIdentifier", DataDefinitionsBase.PurchaseTemplateIdentifierColumn, builtServiceCatalogEntry.PurchaseTemplate.Identifier);

                    commandText.AppendFormat("[{0}]{1}", "ID_PURCHASE_TEMPLATE", " = @PurchaseTemplateIdentifier,");
                }
                // Removes the trailing comma. Example: with Name and Link dirty the finished text
                // is "UPDATE BUILT_SERVICE_CATALOG_ENTRIES SET [NAME] = @Name,[LINK] = @Link WHERE
                // ID = @identifier".
                commandText.Remove(commandText.Length - 1, 1);
                commandText.Append(" WHERE ID = @identifier");

                // The key parameter is added after the SET parameters; the SQL refers to every
                // parameter by name, so this order carries no meaning.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, builtServiceCatalogEntry.Identifier);

                DataAccessService.Execute(CommandType.Text, commandText.ToString());
            }
            catch (SqlException e)
            {
                // Same one-time retry rule as Insert; the recursive call passes false so a second
                // failure is rethrown.
                if (reTryOnSqlException && e.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(e)), LogEntryLevel.Error);
                    DataAccessService.ClearParameters();
                    // No return follows this call, but nothing after the try statement uses its
                    // result, so control simply ends after the finally block runs.
                    Update(builtServiceCatalogEntry, false);
                }
                else
                    throw;
            }
            finally
            {
                // Runs on every exit path, including after the retried call has already cleared
                // its own parameters.
                DataAccessService.ClearParameters();
            }
        }

        // select methods
        protected BuiltServiceCatalogEntry Load(Entities.Generated.BuiltServiceCatalogEntryBase builtServiceCatalogEntry)
        {
            ValidateEntity(builtServiceCatalogEntry, "builtServiceCatalogEntry");

            // Loads by the entity's own Identifier: it adds @identifier to the shared parameters,
            // sets a custom where condition that references it, and passes the query to the
            // overload that runs the select.
            EntityQuery entityQuery = new EntityQuery();

            // parameters
            entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", "BUILT_SERVICE_CATALOG_ENTRIES", "ID");

            try
            {
                // Must be added before the select runs, because the where condition set above
                // refers to @identifier by name.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, builtServiceCatalogEntry.Identifier);

                return Load(builtServiceCatalogEntry, entityQuery);
            }
            finally
            {
                // Clears @identifier even when the load throws EntryNotFoundException or a
                // SqlException.
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Adds the retry flag so the first failure numbered 1205 gets one more attempt.
        /// </summary>
        protected BuiltServiceCatalogEntry Load(Entities.Generated.BuiltServiceCatalogEntryBase builtServiceCatalogEntry, EntityQuery entityQuery)
        {
            return Load(builtServiceCatalogEntry, entityQuery, true);
        }

        /// <summary>
        /// Runs the select for the entity's LoadSpan and copies the first row into that same
        /// entity. An empty result is treated as an error, unlike the load-all overload below,
        /// which returns null.
        /// </summary>
        private BuiltServiceCatalogEntry Load(Entities.Generated.BuiltServiceCatalogEntryBase builtServiceCatalogEntry, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateEntity(builtServiceCatalogEntry, "builtServiceCatalogEntry");

            IDataReader reader = null;

            try
            {
                // The two-argument GetReader applies a fixed 30-second command timeout, whatever
                // SqlTimeout the query carries.
                reader = GetReader(builtServiceCatalogEntry.LoadSpan, entityQuery);

                // Only the first row is read; any further rows matched by a broader query are
                // ignored.
                if (reader != null && reader.Read())
                    return LoadFromReader((BuiltServiceCatalogEntry)builtServiceCatalogEntry, reader);
                else
                {
                    // The missing identifier is attached as additional information so that the
                    // exception shows which lookup failed.
                    EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                    entryNotFoundException.AdditionalInformation.Add("Identifier", builtServiceCatalogEntry.Identifier.ToString());
                    throw entryNotFoundException;
                }
            }
            catch (SqlException e)
            {
                if (reTryOnSqlException && e.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(e)), LogEntryLevel.Error);

                    // The reader is closed before retrying so the retried command does not run
                    // while this reader is still open; the finally block checks it again, so it is
                    // closed on every path.
                    if (reader != null)
                        reader.Close();

                    // The @identifier parameter added by the caller is still in place here,
                    // because only the caller's finally block clears it.
                    return Load(builtServiceCatalogEntry, entityQuery, false);
                }
                else
                    throw;
            }
            finally
            {
                // Covers both the success path and the EntryNotFoundException path.
                if (reader != null)
                    reader.Close();
            }
        }

        // load all methods
        protected BuiltServiceCatalogEntry Load(Entities.LoadSpans.BuiltServiceCatalogEntryLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Public form of the load-first-match overload; enables one retry on a SqlException
            // numbered 1205.
            return Load(loadSpan, entityQuery, true);
        }

        /// <summary>
        /// Runs the query and builds a new entity from the first row, taking its identifier from
        /// the ID column and defaulting to 0 when the value is missing. Returns null rather than
        /// throwing when no row matches.
        /// </summary>
        private BuiltServiceCatalogEntry Load(Entities.LoadSpans.BuiltServiceCatalogEntryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            try
            {
                reader = GetReader(loadSpan, entityQuery);

                if (reader != null && reader.Read())
                {
                    // ID is always in the column list built by GetColumnsToSelect, so it can be
                    // read here for any load span.
                    return LoadFromReader(new BuiltServiceCatalogEntry(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
                }
                // Also reached when GetReader returns a null reader.
                return null;
            }
            catch (SqlException e)
            {
                if (reTryOnSqlException && e.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(e)), LogEntryLevel.Error);

                    if (reader != null)
                        reader.Close();

                    return Load(loadSpan, entityQuery, false);
                }
                else
                    throw;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Chooses the command timeout: the query's SqlTimeout when a query is given, otherwise 30
        /// seconds.
        /// </summary>
        protected virtual Entities.Collections.BuiltServiceCatalogEntryCollection LoadCollection(Entities.LoadSpans.BuiltServiceCatalogEntryLoadSpan loadSpan, EntityQuery entityQuery)
        {
            if (entityQuery != null)
                return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
            else
                return LoadCollection(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Adds the retry flag to an explicit timeout.
        /// </summary>
        protected virtual Entities.Collections.BuiltServiceCatalogEntryCollection LoadCollection(Entities.LoadSpans.BuiltServiceCatalogEntryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Reads every matching row into a new collection. An empty result gives an empty
        /// collection, never null, which differs from the single-entity loads.
        /// </summary>
        private Entities.Collections.BuiltServiceCatalogEntryCollection LoadCollection(Entities.LoadSpans.BuiltServiceCatalogEntryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            // Created before the try block so the same empty instance is returned when there are
            // no rows; a retry builds a fresh one.
            Entities.Collections.BuiltServiceCatalogEntryCollection builtServiceCatalogEntryCollection = new Entities.Collections.BuiltServiceCatalogEntryCollection();

            try
            {
                reader = GetReader(loadSpan, entityQuery, commandTimeout);

                // The first Read is done here so the IsLoading flag is only touched when at least
                // one row exists; the do-while then consumes that row before calling Read again.
                if (reader != null && reader.Read())
                {
                    // IsLoading is held true while the rows are added and set back to false after
                    // the last one.
                    builtServiceCatalogEntryCollection.IsLoading = true;

                    BuiltServiceCatalogEntry builtServiceCatalogEntry = null;

                    do
                    {
                        // create the entity.
                        builtServiceCatalogEntry = new BuiltServiceCatalogEntry(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);

                        // Each row becomes its own entity sharing the same load span object, so
                        // all entities in the collection load the same columns.
                        builtServiceCatalogEntryCollection.Add(LoadFromReader(builtServiceCatalogEntry, reader));
                    }
                    while (reader.Read());

                    builtServiceCatalogEntryCollection.IsLoading = false;
                }
                // With a paged query only the requested rows are present, because
                // GetSelectStatement already limits the result by RowNum.
                return builtServiceCatalogEntryCollection;
            }
            catch (SqlException e)
            {
                if (reTryOnSqlException && e.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(e)), LogEntryLevel.Error);

                    if (reader != null)
                        reader.Close();

                    return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
                }
                else
                    throw;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        // Count methods
        internal int GetCollectionCount(EntityQuery entityQuery)
        {
            // Same timeout choice as LoadCollection: the query's SqlTimeout or 30 seconds when the
            // query is null.
            if (entityQuery != null)
                return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
            else
                return GetCollectionCount(entityQuery, 30);
        }

        /// <summary>
        /// Adds the retry flag to an explicit timeout.
        /// </summary>
        internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
        {
            return GetCollectionCount(entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Counts matching rows with the same joins and where clause a collection load would use,
        /// but without paging or sorting, so the total covers all pages.
        /// </summary>
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            StringBuilder commandText = new StringBuilder();

            // Produces "SELECT COUNT(BUILT_SERVICE_CATALOG_ENTRIES.ID) FROM
            // BUILT_SERVICE_CATALOG_ENTRIES"; the join and where text are appended directly after
            // it.
            commandText.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "BUILT_SERVICE_CATALOG_ENTRIES", "ID");

            // With a null query every row in the table is counted.
            if (entityQuery != null)
            {
                commandText.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
                commandText.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
            }

            try
            {
                // use the custom command timeout.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, commandText.ToString(), commandTimeout);
            }
            catch (SqlException e)
            {
                if (reTryOnSqlException && e.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(e)), LogEntryLevel.Error);

                    // No reader or parameters are held here, so the retry only needs to log and
                    // run again with retries disabled.
                    return GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else
                    throw;
            }
        }
        #endregion

        #region Methods: Protected

        // data methods
        protected IDataReader GetReader(Entities.LoadSpans.BuiltServiceCatalogEntryLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Convenience overload that fixes the command timeout at 30 seconds.
            return GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Builds the select for the load span and query and returns an open reader; the caller
        /// owns the reader and must close it.
        /// </summary>
        protected IDataReader GetReader(Entities.LoadSpans.BuiltServiceCatalogEntryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            // Any parameters the where clause refers to must already be in DataAccessService,
            // because Execute runs the text with whatever parameters are currently there.
            string commandText = GetSelectStatement(loadSpan, entityQuery);

            // Use the custom command timeout.
            DataAccessService.Execute(CommandType.Text, commandText, out reader, commandTimeout);

            // Returned as given by Execute; every caller checks it for null before reading.
            return reader;
        }

        /// <summary>
        /// Copies the current reader row into the entity. A property is read only when the load
        /// span asks for it and the property is not dirty, which is exactly the rule
        /// GetColumnsToSelect uses, so every column read here is present in the reader.
        /// </summary>
        protected BuiltServiceCatalogEntry LoadFromReader(BuiltServiceCatalogEntry builtServiceCatalogEntry, IDataReader reader)
        {
            ValidateEntity(builtServiceCatalogEntry, "builtServiceCatalogEntry");

            // When the load span does not ask for properties, the entity is returned unchanged
            // with only its identifier set.
            if (builtServiceCatalogEntry.LoadSpan.LoadProperties)
            {
                // The loading status is set before the assignments and cleared only after the last
                // one, so every setter call below runs with the flag on.
                builtServiceCatalogEntry.SetLoadingStatus(true);

                // Dirty properties are skipped so that unsaved edits survive a reload; a database
                // NULL becomes the given default, here an empty string.
                if (builtServiceCatalogEntry.LoadSpan.Name.Load && builtServiceCatalogEntry.LoadSpan.Name.State != Entities.LoadSpans.LoadSpanState.Dirty)
                    builtServiceCatalogEntry.Name = DataAccessHelper.GetValueFromReader(reader, "NAME", String.Empty);
                // This Decimal constructor call has zero for all three magnitude parts and a scale
                // of 1, giving the value 0.0 as the fallback when the column is NULL.
                if (builtServiceCatalogEntry.LoadSpan.AssociatedCost.Load && builtServiceCatalogEntry.LoadSpan.AssociatedCost.State != Entities.LoadSpans.LoadSpanState.Dirty)
                    builtServiceCatalogEntry.AssociatedCost = DataAccessHelper.GetValueFromReader(reader, "ASSOCIATED_COST", new Decimal(0, 0, 0, false, 1));
                if (builtServiceCatalogEntry.LoadSpan.IsPlaceHolder.Load && builtServiceCatalogEntry.LoadSpan.IsPlaceHolder.State != Entities.LoadSpans.LoadSpanState.Dirty)
                    builtServiceCatalogEntry.IsPlaceHolder = DataAccessHelper.GetValueFromReader(reader, "IS_PLACE_HOLDER", false);
                if (builtServiceCatalogEntry.LoadSpan.SelectedTemplateProductIds.Load && builtServiceCatalogEntry.LoadSpan.SelectedTemplateProductIds.State != Entities.LoadSpans.LoadSpanState.Dirty)
                    builtServiceCatalogEntry.SelectedTemplateProductIds = DataAccessHelper.GetValueFromReader(reader, "SELECTED_TEMPLATE_PRODUCT_IDS", String.Empty);
                if (builtServiceCatalogEntry.LoadSpan.Link.Load && builtServiceCatalogEntry.LoadSpan.Link.State != Entities.LoadSpans.LoadSpanState.Dirty)
                    builtServiceCatalogEntry.Link = DataAccessHelper.GetValueFromReader(reader, "LINK", String.Empty);

                // foreign key properties.
                int identifier = 0;
                // Foreign keys are read as integers; a NULL column becomes the default 0.
                if (builtServiceCatalogEntry.LoadSpan.Change.Load && builtServiceCatalogEntry.LoadSpan.Change.State != Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    identifier = DataAccessHelper.GetValueFromReader(reader, "ID_CHANGE", 0);
                    // Example: a stored ID_CHANGE of 42 replaces the Change with a new stub whose
                    // identifier is 42, unless Change already has identifier 42, in which case the
                    // existing object is kept. A value of 0 or less sets a new, empty Change.
                    if (identifier > 0)
                    {
                        // Keeping the current instance when the identifiers match avoids
                        // discarding a related entity that may already have loaded data.
                        if (identifier != builtServiceCatalogEntry.Change.Identifier)
                            builtServiceCatalogEntry.Change = new Entities.Change(identifier);
                    }
                    else
                        builtServiceCatalogEntry.Change = new Entities.Change();
                }
                if (builtServiceCatalogEntry.LoadSpan.Purchase.Load && builtServiceCatalogEntry.LoadSpan.Purchase.State != Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    identifier = DataAccessHelper.GetValueFromReader(reader, "ID_PURCHASE", 0);
                    if (identifier > 0)
                    {
                        if (identifier != builtServiceCatalogEntry.Purchase.Identifier)
                            builtServiceCatalogEntry.Purchase = new Entities.Purchase(identifier);
                    }
                    else
                        builtServiceCatalogEntry.Purchase = new Entities.Purchase();
                }
                if (builtServiceCatalogEntry.LoadSpan.ServiceCatalog.Load && builtServiceCatalogEntry.LoadSpan.ServiceCatalog.State != Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    identifier = DataAccessHelper.GetValueFromReader(reader, "ID_SERVICE_CATALOG", 0);
                    if (identifier > 0)
                    {
                        if (identifier != builtServiceCatalogEntry.ServiceCatalog.Identifier)
                            builtServiceCatalogEntry.ServiceCatalog = new Entities.ServiceCatalog(identifier);
                    }
                    else
                        builtServiceCatalogEntry.ServiceCatalog = new Entities.ServiceCatalog();
                }
                if (builtServiceCatalogEntry.LoadSpan.Parent.Load && builtServiceCatalogEntry.LoadSpan.Parent.State != Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    identifier = DataAccessHelper.GetValueFromReader(reader, "ID_PARENT", 0);
                    if (identifier > 0)
                    {
                        if (identifier != builtServiceCatalogEntry.Parent.Identifier)
                            builtServiceCatalogEntry.Parent = new Entities.BuiltServiceCatalogEntry(identifier);
                    }
                    else
                        builtServiceCatalogEntry.Parent = new Entities.BuiltServiceCatalogEntry();
                }
                if (builtServiceCatalogEntry.LoadSpan.ConfigurationItem.Load && builtServiceCatalogEntry.LoadSpan.ConfigurationItem.State != Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    identifier = DataAccessHelper.GetValueFromReader(reader, "ID_CONFIGURATION_ITEM", 0);
                    if (identifier > 0)
                    {
                        if (identifier != builtServiceCatalogEntry.ConfigurationItem.Identifier)
                            builtServiceCatalogEntry.ConfigurationItem = new Entities.ConfigurationItem(identifier);
                    }
                    else
                        builtServiceCatalogEntry.ConfigurationItem = new Entities.ConfigurationItem();
                }
                if (builtServiceCatalogEntry.LoadSpan.ChangeTemplate.Load && builtServiceCatalogEntry.LoadSpan.ChangeTemplate.State != Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    identifier = DataAccessHelper.GetValueFromReader(reader, "ID_CHANGE_TEMPLATE", 0);
                    if (identifier > 0)
                    {
                        if (identifier != builtServiceCatalogEntry.ChangeTemplate.Identifier)
                            builtServiceCatalogEntry.ChangeTemplate = new Entities.ChangeTemplate(identifier);
                    }
                    else
                        builtServiceCatalogEntry.ChangeTemplate = new Entities.ChangeTemplate();
                }
                if (builtServiceCatalogEntry.LoadSpan.PurchaseTemplate.Load && builtServiceCatalogEntry.LoadSpan.PurchaseTemplate.State != Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    identifier = DataAccessHelper.GetValueFromReader(reader, "ID_PURCHASE_TEMPLATE", 0);
                    if (identifier > 0)
                    {
                        if (identifier != builtServiceCatalogEntry.PurchaseTemplate.Identifier)
                            builtServiceCatalogEntry.PurchaseTemplate = new Entities.PurchaseTemplate(identifier);
                    }
                    else
                        builtServiceCatalogEntry.PurchaseTemplate = new Entities.PurchaseTemplate();
                }

                // Cleared before the entity is returned.
                builtServiceCatalogEntry.SetLoadingStatus(false);
            }

            return builtServiceCatalogEntry;
        }

        /// <summary>
        /// Builds the full SELECT text: requested columns, optional ROW_NUMBER for paging, FROM,
        /// joins, where clause, then either ORDER BY or a paging wrapper.
        /// </summary>
        protected string GetSelectStatement(Entities.LoadSpans.BuiltServiceCatalogEntryLoadSpan loadSpan, EntityQuery entityQuery)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder commandText = new StringBuilder("SELECT ");

            // Kept in a variable because the paging wrapper repeats the same list in its outer
            // SELECT.
            string columnsToSelect = GetColumnsToSelect(loadSpan);
            commandText.Append(columnsToSelect);

            // With paging, the ordering is moved into ROW_NUMBER() OVER(ORDER BY ...) so rows can
            // be numbered; the plain ORDER BY further down is skipped.
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                commandText.Append(", ROW_NUMBER() OVER(ORDER BY ");
                // Without a sort expression the numbering follows the ID column, so pages come out
                // in a fixed order.
                if (String.IsNullOrEmpty(entityQuery.SortExpression))
                    commandText.Append(String.Format("{0}.{1}", "BUILT_SERVICE_CATALOG_ENTRIES", "ID"));
                else
                    commandText.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
                commandText.Append(") as RowNum");
            }

            // The spaces on both sides let the join and where text be appended directly.
            commandText.AppendFormat(" FROM {0} ", "BUILT_SERVICE_CATALOG_ENTRIES");

            // Each delegate lets EntityQuery turn property paths into joins and qualified column
            // names through this table's definitions.
            if (entityQuery != null)
            {
                commandText.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
                commandText.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
            }

            // A plain ORDER BY is added only when a sort expression is given and paging is off.
            if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
                commandText.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));

            // Wraps the inner query in a derived table aliased with the table's own name, so the
            // outer SELECT can reuse the same table-qualified column list.
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                commandText.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
                // RowNum is one-based while StartRowIndex is zero-based. Example: StartRowIndex 20
                // with MaximumRows 10 gives "WHERE RowNum BETWEEN 21 AND 30 ORDER BY RowNum".
                commandText.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "BUILT_SERVICE_CATALOG_ENTRIES", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            return commandText.ToString();
        }

        /// <summary>
        /// Lists the columns to read: ID always, then each column whose property the load span
        /// loads and which is not dirty. The conditions must match those in LoadFromReader, or it
        /// would read columns that are absent from the reader.
        /// </summary>
        protected string GetColumnsToSelect(Entities.LoadSpans.BuiltServiceCatalogEntryLoadSpan loadSpan)
        {
            StringBuilder columnsClause = new StringBuilder();
            // ID comes first for every load span, so the single-row and collection loads can
            // always build entities from it.
            columnsClause.AppendFormat("{0}.{1}", "BUILT_SERVICE_CATALOG_ENTRIES", "ID");
            // Column names are bracketed and qualified with the table name, for example
            // "BUILT_SERVICE_CATALOG_ENTRIES.[NAME]".
            if (loadSpan.Name.Load && loadSpan.Name.State != Entities.LoadSpans.LoadSpanState.Dirty)
                columnsClause.AppendFormat(", {0}.[{1}]", "BUILT_SERVICE_CATALOG_ENTRIES", "NAME");
            if (loadSpan.AssociatedCost.Load && loadSpan.AssociatedCost.State != Entities.LoadSpans.LoadSpanState.Dirty)
                columnsClause.AppendFormat(", {0}.[{1}]", "BUILT_SERVICE_CATALOG_ENTRIES", "ASSOCIATED_COST");
            if (loadSpan.IsPlaceHolder.Load && loadSpan.IsPlaceHolder.State != Entities.LoadSpans.LoadSpanState.Dirty)
                columnsClause.AppendFormat(", {0}.[{1}]", "BUILT_SERVICE_CATALOG_ENTRIES", "IS_PLACE_HOLDER");
            if (loadSpan.SelectedTemplateProductIds.Load && loadSpan.SelectedTemplateProductIds.State != Entities.LoadSpans.LoadSpanState.Dirty)
                columnsClause.AppendFormat(", {0}.[{1}]", "BUILT_SERVICE_CATALOG_ENTRIES", "SELECTED_TEMPLATE_PRODUCT_IDS");
            if (loadSpan.Link.Load && loadSpan.Link.State != Entities.LoadSpans.LoadSpanState.Dirty)
                columnsClause.AppendFormat(", {0}.[{1}]", "BUILT_SERVICE_CATALOG_ENTRIES", "LINK");
            if (loadSpan.Change.Load && loadSpan.Change.State != Entities.LoadSpans.LoadSpanState.Dirty)
                columnsClause.AppendFormat(", {0}.[{1}]", "BUILT_SERVICE_CATALOG_ENTRIES", "ID_CHANGE");
            if (loadSpan.Purchase.Load && loadSpan.Purchase.State != Entities.LoadSpans.LoadSpanState.Dirty)
                columnsClause.AppendFormat(", {0}.[{1}]", "BUILT_SERVICE_CATALOG_ENTRIES", "ID_PURCHASE");
            if (loadSpan.ServiceCatalog.Load && loadSpan.ServiceCatalog.State != Entities.LoadSpans.LoadSpanState.Dirty)
                columnsClause.AppendFormat(", {0}.[{1}]", "BUILT_SERVICE_CATALOG_ENTRIES", "ID_SERVICE_CATALOG");
            if (loadSpan.Parent.Load && loadSpan.Parent.State != Entities.LoadSpans.LoadSpanState.Dirty)
                columnsClause.AppendFormat(", {0}.[{1}]", "BUILT_SERVICE_CATALOG_ENTRIES", "ID_PARENT");
            if (loadSpan.ConfigurationItem.Load && loadSpan.ConfigurationItem.State != Entities.LoadSpans.LoadSpanState.Dirty)
                columnsClause.AppendFormat(", {0}.[{1}]", "BUILT_SERVICE_CATALOG_ENTRIES", "ID_CONFIGURATION_ITEM");
            if (loadSpan.ChangeTemplate.Load && loadSpan.ChangeTemplate.State != Entities.LoadSpans.LoadSpanState.Dirty)
                columnsClause.AppendFormat(", {0}.[{1}]", "BUILT_SERVICE_CATALOG_ENTRIES", "ID_CHANGE_TEMPLATE");
            if (loadSpan.PurchaseTemplate.Load && loadSpan.PurchaseTemplate.State != Entities.LoadSpans.LoadSpanState.Dirty)
                columnsClause.AppendFormat(", {0}.[{1}]", "BUILT_SERVICE_CATALOG_ENTRIES", "ID_PURCHASE_TEMPLATE");
            // With nothing else requested the result is just "BUILT_SERVICE_CATALOG_ENTRIES.ID".
            return columnsClause.ToString();
        }
        #endregion

        #region Common Data Elements
        /// <summary>
        /// Column names, typed column descriptors and property-path resolvers for the table; they
        /// are static, so other providers can call them when a query follows a reference into this
        /// table.
        /// </summary>
        internal class DataDefinitionsBase
        {
            /// <summary>
            /// These constants give the physical table and column names that the SQL builders above
            /// write out as literals.
            /// </summary>
            public const string Table = "BUILT_SERVICE_CATALOG_ENTRIES";
            public const string Identifier = "ID";
            public const string Name = "NAME";
            public const string AssociatedCost = "ASSOCIATED_COST";
            public const string IsPlaceHolder = "IS_PLACE_HOLDER";
            public const string SelectedTemplateProductIds = "SELECTED_TEMPLATE_PRODUCT_IDS";
            public const string Link = "LINK";
            public const string ChangeIdentifier = "ID_CHANGE";
            public const string PurchaseIdentifier = "ID_PURCHASE";
            public const string ServiceCatalogIdentifier = "ID_SERVICE_CATALOG";
            public const string ParentIdentifier = "ID_PARENT";
            public const string ConfigurationItemIdentifier = "ID_CONFIGURATION_ITEM";
            public const string ChangeTemplateIdentifier = "ID_CHANGE_TEMPLATE";
            public const string PurchaseTemplateIdentifier = "ID_PURCHASE_TEMPLATE";

            /// <summary>
            /// Each ColumnInfo pairs a column name with the parameter type that AddParameter uses
            /// for it; foreign keys and ID are Int32.
            /// </summary>
            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(DataDefinitionsBase.Identifier, ParameterType.Int32);
            public static readonly ColumnInfo NameColumn = new ColumnInfo(DataDefinitionsBase.Name, ParameterType.String);
            public static readonly ColumnInfo AssociatedCostColumn = new ColumnInfo(DataDefinitionsBase.AssociatedCost, ParameterType.Decimal);
            public static readonly ColumnInfo IsPlaceHolderColumn = new ColumnInfo(DataDefinitionsBase.IsPlaceHolder, ParameterType.Boolean);
            public static readonly ColumnInfo SelectedTemplateProductIdsColumn = new ColumnInfo(DataDefinitionsBase.SelectedTemplateProductIds, ParameterType.String);
            public static readonly ColumnInfo LinkColumn = new ColumnInfo(DataDefinitionsBase.Link, ParameterType.String);
            public static readonly ColumnInfo ChangeIdentifierColumn = new ColumnInfo(DataDefinitionsBase.ChangeIdentifier, ParameterType.Int32);
            public static readonly ColumnInfo PurchaseIdentifierColumn = new ColumnInfo(DataDefinitionsBase.PurchaseIdentifier, ParameterType.Int32);
            public static readonly ColumnInfo ServiceCatalogIdentifierColumn = new ColumnInfo(DataDefinitionsBase.ServiceCatalogIdentifier, ParameterType.Int32);
            public static readonly ColumnInfo ParentIdentifierColumn = new ColumnInfo(DataDefinitionsBase.ParentIdentifier, ParameterType.Int32);
            public static readonly ColumnInfo ConfigurationItemIdentifierColumn = new ColumnInfo(DataDefinitionsBase.ConfigurationItemIdentifier, ParameterType.Int32);
            public static readonly ColumnInfo ChangeTemplateIdentifierColumn = new ColumnInfo(DataDefinitionsBase.ChangeTemplateIdentifier, ParameterType.Int32);
            public static readonly ColumnInfo PurchaseTemplateIdentifierColumn = new ColumnInfo(DataDefinitionsBase.PurchaseTemplateIdentifier, ParameterType.Int32);

            /// <summary>
            /// Rewrites a value that starts with a property name into a qualified column
            /// expression. Paths through a reference are sent to the related table's resolver,
            /// using the alias that AddJoinsForPropertyName gives that join. A name that is not
            /// supported throws NotSupportedException.
            /// </summary>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // A null or empty alias means the property is on this table itself, used under its
                // own name.
                if (String.IsNullOrEmpty(tableAlias))
                    tableAlias = DataDefinitionsBase.Table;

                // Example: "Name DESC" with no alias becomes "BUILT_SERVICE_CATALOG_ENTRIES.NAME
                // DESC". A plain name must either equal the whole value or be followed by a space,
                // so "NameX" is not matched.
                string propertyNameStart = tableAlias + ".";

                // Reference prefixes are checked before plain names. "ChangeTemplate.Name" does
                // not start with "Change.", so it reaches its own branch.
                if (valueContainingPropertyName.StartsWith("Change."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Change.", string.Empty);
                    // Example: "Change.Status" is handed to the Change resolver as "Status" with
                    // alias "CHANGES__ID_CHANGE", the same alias the join clause uses.
                    return Generated.ChangeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "CHANGES", DataDefinitionsBase.ChangeIdentifier));
                }
                else if (valueContainingPropertyName.StartsWith("Purchase."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Purchase.", string.Empty);
                    return Generated.PurchaseProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "PURCHASES", DataDefinitionsBase.PurchaseIdentifier));
                }
                else if (valueContainingPropertyName.StartsWith("ServiceCatalog."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("ServiceCatalog.", string.Empty);
                    return Generated.ServiceCatalogProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "SERVICE_CATALOGS", DataDefinitionsBase.ServiceCatalogIdentifier));
                }
                else if (valueContainingPropertyName.StartsWith("Parent."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Parent.", string.Empty);
                    // Parent points back to this same table, so the method calls itself with the
                    // alias "BUILT_SERVICE_CATALOG_ENTRIES__ID_PARENT".
                    return ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", DataDefinitionsBase.Table, DataDefinitionsBase.ParentIdentifier));
                }
                else if (valueContainingPropertyName.StartsWith("ConfigurationItem."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("ConfigurationItem.", string.Empty);
                    return Generated.ConfigurationItemProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "CONFIGURATION_ITEMS", DataDefinitionsBase.ConfigurationItemIdentifier));
                }
                else if (valueContainingPropertyName.StartsWith("ChangeTemplate."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("ChangeTemplate.", string.Empty);
                    return Generated.ChangeTemplateProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "CHANGE_TEMPLATES", DataDefinitionsBase.ChangeTemplateIdentifier));
                }
                else if (valueContainingPropertyName.StartsWith("PurchaseTemplate."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("PurchaseTemplate.", string.Empty);
                    return Generated.PurchaseTemplateProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "PURCHASE_TEMPLATES", DataDefinitionsBase.PurchaseTemplateIdentifier));
                }
                else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                    return valueContainingPropertyName.Replace("Identifier", propertyNameStart + DataDefinitionsBase.Identifier);
                else if (valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
                    return valueContainingPropertyName.Replace("Name", propertyNameStart + DataDefinitionsBase.Name);
                else if (valueContainingPropertyName.Equals("AssociatedCost") || valueContainingPropertyName.StartsWith("AssociatedCost "))
                    return valueContainingPropertyName.Replace("AssociatedCost", propertyNameStart + DataDefinitionsBase.AssociatedCost);
                else if (valueContainingPropertyName.Equals("IsPlaceHolder") || valueContainingPropertyName.StartsWith("IsPlaceHolder "))
                    return valueContainingPropertyName.Replace("IsPlaceHolder", propertyNameStart + DataDefinitionsBase.IsPlaceHolder);
                else if (valueContainingPropertyName.Equals("SelectedTemplateProductIds") || valueContainingPropertyName.StartsWith("SelectedTemplateProductIds "))
                    return valueContainingPropertyName.Replace("SelectedTemplateProductIds", propertyNameStart + DataDefinitionsBase.SelectedTemplateProductIds);
                else if (valueContainingPropertyName.Equals("Link") || valueContainingPropertyName.StartsWith("Link "))
                    return valueContainingPropertyName.Replace("Link", propertyNameStart + DataDefinitionsBase.Link);
                else
                    throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }

            /// <summary>
            /// Adds to the shared joins list the join clauses needed to reach a dotted property
            /// path, recursing into related tables for nested paths. innerJoin chooses INNER or
            /// LEFT OUTER for every join added in one call chain.
            /// </summary>
            public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
            {
                // As in ResolvePropertyName, an empty alias means this table under its own name,
                // so the ON condition refers to it directly.
                if (String.IsNullOrEmpty(tableAlias))
                    tableAlias = DataDefinitionsBase.Table;

                if (valueContainingPropertyName.StartsWith("Change."))
                {
                    // The alias combines the target table and the foreign key column, so two
                    // references to the same table would get different aliases.
                    string joinTableAlias = String.Format("{0}__{1}", "CHANGES", DataDefinitionsBase.ChangeIdentifier);

                    // The join is added only if no existing entry contains the alias, so several
                    // properties on the same relation share one join. Example: " LEFT OUTER JOIN
                    // CHANGES AS CHANGES__ID_CHANGE ON BUILT_SERVICE_CATALOG_ENTRIES.ID_CHANGE =
                    // CHANGES__ID_CHANGE.ID".
                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin ? "INNER" : "LEFT OUTER"), "CHANGES", joinTableAlias, tableAlias, DataDefinitionsBase.ChangeIdentifier, "ID"));

                    // The remaining path is passed on with the join alias as the new base, so
                    // joins from the related table hang off that alias.
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Change.", string.Empty);
                    Generated.ChangeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);

                }
                // These are separate if statements rather than an else-if chain, and
                // valueContainingPropertyName may have been shortened by an earlier branch before
                // each test runs.
                if (valueContainingPropertyName.StartsWith("Purchase."))
                {
                    string joinTableAlias = String.Format("{0}__{1}", "PURCHASES", DataDefinitionsBase.PurchaseIdentifier);

                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin ? "INNER" : "LEFT OUTER"), "PURCHASES", joinTableAlias, tableAlias, DataDefinitionsBase.PurchaseIdentifier, "ID"));

                    valueContainingPropertyName = valueContainingPropertyName.Replace("Purchase.", string.Empty);
                    Generated.PurchaseProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);

                }
                // This branch adds the SERVICE_CATALOGS join and makes no further call for the
                // rest of the path.
                if (valueContainingPropertyName.StartsWith("ServiceCatalog."))
                {
                    string joinTableAlias = String.Format("{0}__{1}", "SERVICE_CATALOGS", DataDefinitionsBase.ServiceCatalogIdentifier);

                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin ? "INNER" : "LEFT OUTER"), "SERVICE_CATALOGS", joinTableAlias, tableAlias, DataDefinitionsBase.ServiceCatalogIdentifier, "ID"));

                }
                if (valueContainingPropertyName.StartsWith("Parent."))
                {
                    // Self-join alias "BUILT_SERVICE_CATALOG_ENTRIES__ID_PARENT", which matches
                    // the alias used by ResolvePropertyName for Parent paths.
                    string joinTableAlias = String.Format("{0}__{1}", DataDefinitionsBase.Table, DataDefinitionsBase.ParentIdentifier);

                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin ? "INNER" : "LEFT OUTER"), DataDefinitionsBase.Table, joinTableAlias, tableAlias, DataDefinitionsBase.ParentIdentifier, "ID"));

                    valueContainingPropertyName = valueContainingPropertyName.Replace("Parent.", string.Empty);
                    // Recursing into this same method handles chains such as "Parent.Parent.Name",
                    // each level adding its own join with an alias that contains the previous one.
                    AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);

                }
                if (valueContainingPropertyName.StartsWith("ConfigurationItem."))
                {
                    string joinTableAlias = String.Format("{0}__{1}", "CONFIGURATION_ITEMS", DataDefinitionsBase.ConfigurationItemIdentifier);

                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin ? "INNER" : "LEFT OUTER"), "CONFIGURATION_ITEMS", joinTableAlias, tableAlias, DataDefinitionsBase.ConfigurationItemIdentifier, "ID"));

                    valueContainingPropertyName = valueContainingPropertyName.Replace("ConfigurationItem.", string.Empty);
                    Generated.ConfigurationItemProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);

                }
                if (valueContainingPropertyName.StartsWith("ChangeTemplate."))
                {
                    string joinTableAlias = String.Format("{0}__{1}", "CHANGE_TEMPLATES", DataDefinitionsBase.ChangeTemplateIdentifier);

                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin ? "INNER" : "LEFT OUTER"), "CHANGE_TEMPLATES", joinTableAlias, tableAlias, DataDefinitionsBase.ChangeTemplateIdentifier, "ID"));

                    valueContainingPropertyName = valueContainingPropertyName.Replace("ChangeTemplate.", string.Empty);
                    Generated.ChangeTemplateProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);

                }
                if (valueContainingPropertyName.StartsWith("PurchaseTemplate."))
                {
                    string joinTableAlias = String.Format("{0}__{1}", "PURCHASE_TEMPLATES", DataDefinitionsBase.PurchaseTemplateIdentifier);

                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin ? "INNER" : "LEFT OUTER"), "PURCHASE_TEMPLATES", joinTableAlias, tableAlias, DataDefinitionsBase.PurchaseTemplateIdentifier, "ID"));

                    valueContainingPropertyName = valueContainingPropertyName.Replace("PurchaseTemplate.", string.Empty);
                    Generated.PurchaseTemplateProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);

                }
            }
        }
        #endregion
    }
}

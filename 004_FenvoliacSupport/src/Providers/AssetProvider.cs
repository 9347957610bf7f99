/*
 * Writes and reads the link rows that tie assets to incidents, problems, changes, purchases,
 * companies, customers and service contracts, and keeps an asset's stored unit count in step with
 * the quantities work items use. Every method that runs SQL builds a string from the table and
 * column names in DataDefinitions, adds its parameters to the shared DataAccessService, runs the
 * command and clears the parameters in a finally block, so the next command starts from an empty
 * set. GetContainerTableInfo picks the link table and key column from the container's exact
 * runtime type. For the four work-item types it also prepares a pre-numbered audit entry and a
 * link for history text. AddAsset and UpdateAsset pair each change in a work item's asset quantity
 * with an update to the ASSET row and with audit entries on both the work item and the asset,
 * while RemoveAsset can give stock back before deleting the link.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Caching;

using Fenvolia.Data;
using Fenvolia.Data.Access;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Services;


namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Extends the generated asset provider with link-table writes, stock-count bookkeeping and the
    /// checks for open problems and changes on an asset.
    /// </summary>
    internal class AssetProvider : Fenvolia.cSupport.Providers.Generated.AssetProviderBase
    {
        #region DataDefinitions

        /// <summary>
        /// Names of the link tables and their key columns, kept both as SQL text constants and as
        /// ColumnInfo entries that carry the parameter type. Several link tables use the same asset
        /// column name, ID_ASSET, so a column constant identifies a column only together with its
        /// table.
        /// </summary>
        internal new class DataDefinitions : Fenvolia.cSupport.Providers.Generated.AssetProviderBase.DataDefinitionsBase
        {
            /// <summary>
            /// Incident link table, with one row per incident and asset pair. AddAsset also stores
            /// UNIT_COUNT here as the quantity the incident uses.
            /// </summary>
            public const string IncidentAssetRelationshipTable = "INCIDENT_ASSETS";
            public const string IncidentAssetRelationshipIncidentIdentifier = "ID_INCIDENT";
            public const string IncidentAssetRelationshipAssetIdentifier = "ID_ASSET";

            /// <summary>
            /// Problem link table, with the same row shape as the incident table;
            /// FindOpenProblemsForAsset joins through it.
            /// </summary>
            public const string ProblemAssetRelationshipTable = "PROBLEM_ASSETS";
            public const string ProblemAssetRelationshipProblemIdentifier = "ID_PROBLEM";
            public const string ProblemAssetRelationshipAssetIdentifier = "ID_ASSET";

            /// <summary>
            /// Change link table, with the same row shape; FindOpenChangesForAsset joins through
            /// it.
            /// </summary>
            public const string ChangeAssetRelationshipTable = "CHANGE_ASSETS";
            public const string ChangeAssetRelationshipChangeIdentifier = "ID_CHANGE";
            public const string ChangeAssetRelationshipAssetIdentifier = "ID_ASSET";

            /// <summary>
            /// Customer ownership table. ID_ASSET holds the asset and ID_ASSET_OWNERS holds the
            /// owning customer, which is how AddOwner and the Customer branch of
            /// GetContainerTableInfo bind them.
            /// </summary>
            public const string AssetOwnersTable = "ASSET_OWNERS";
            public const string AssetOwnerIdentifier = "ID_ASSET";
            public const string OwnersAssetIdentifier = "ID_ASSET_OWNERS";

            /// <summary>
            /// The asset key as it appears in the link tables. It is distinct from the ASSET
            /// table's own key, Identifier, which the UPDATE statements on the asset row use.
            /// </summary>
            public const string AssetIdentifier = "ID_ASSET";

            /// <summary>
            /// The asset and owner tables and the pending-deletion column under the upper-case
            /// spelling of the customer collection provider's asset-owner queries.
            /// </summary>
            public const string ASSET_TABLE = Table;
            public const string ASSET_OWNERS_TABLE = AssetOwnersTable;
            public const string PENDING_DELETION_COLUMN = PendingDeletion;

            /// <summary>
            /// Company link table. SaveCompanies keeps at most one row per asset in it, and
            /// AddAsset writes it without a unit count.
            /// </summary>
            public const string CompanyAssetRelationshipTable = "COMPANY_ASSETS";
            public const string CompanyAssetRelationshipCompanyIdentifier = "ID_COMPANY";
            public const string CompanyAssetRelationshipAssetIdentifier = "ID_ASSET";

            public DataDefinitions() { }

            /// <summary>
            /// ColumnInfo twins of the name constants above. Parameters are bound through these, so
            /// every link key here is sent as Int32.
            /// </summary>
            public static new readonly ColumnInfo IncidentAssetRelationshipIncidentIdentifierColumn = new ColumnInfo(IncidentAssetRelationshipIncidentIdentifier, ParameterType.Int32);
            public static new readonly ColumnInfo IncidentAssetRelationshipAssetIdentifierColumn = new ColumnInfo(IncidentAssetRelationshipAssetIdentifier, ParameterType.Int32);

            public static new readonly ColumnInfo ProblemAssetRelationshipProblemIdentifierColumn = new ColumnInfo(ProblemAssetRelationshipProblemIdentifier, ParameterType.Int32);
            public static new readonly ColumnInfo ProblemAssetRelationshipAssetIdentifierColumn = new ColumnInfo(ProblemAssetRelationshipAssetIdentifier, ParameterType.Int32);

            public static new readonly ColumnInfo ChangeAssetRelationshipChangeIdentifierColumn = new ColumnInfo(ChangeAssetRelationshipChangeIdentifier, ParameterType.Int32);
            public static new readonly ColumnInfo ChangeAssetRelationshipAssetIdentifierColumn = new ColumnInfo(ChangeAssetRelationshipAssetIdentifier, ParameterType.Int32);

            public static new readonly ColumnInfo AssetOwnerIdentifierColumn = new ColumnInfo(AssetOwnerIdentifier, ParameterType.Int32);
            public static new readonly ColumnInfo OwnersAssetIdentifierColumn = new ColumnInfo(OwnersAssetIdentifier, ParameterType.Int32);

            public static new readonly ColumnInfo AssetIdentifierColumn = new ColumnInfo(AssetIdentifier, ParameterType.Int32);

            public static new readonly ColumnInfo CompanyAssetRelationshipCompanyIdentifierColumn = new ColumnInfo(CompanyAssetRelationshipCompanyIdentifier, ParameterType.Int32);
            public static new readonly ColumnInfo CompanyAssetRelationshipAssetIdentifierColumn = new ColumnInfo(CompanyAssetRelationshipAssetIdentifier, ParameterType.Int32);

            /// <summary>
            /// UNIT_COUNT is read and written as Decimal in two places: in the link tables it is a
            /// work item's consumed quantity, and in the ASSET table it is the remaining stock.
            /// </summary>
            public const string AssetUnitCount = "UNIT_COUNT";
            public static new readonly ColumnInfo AssetItemCountColumn = new ColumnInfo(AssetUnitCount, ParameterType.Decimal);
        }

        /// <summary>
        /// PROBLEM_ASSETS as the problem collection provider reads it: the table name and the
        /// column definitions of its two keys.
        /// </summary>
        internal static class ProblemAssetRelationship
        {
            internal const string TableName = DataDefinitions.ProblemAssetRelationshipTable;
            internal static readonly ColumnInfo ProblemIdentifierDefinition = DataDefinitions.ProblemAssetRelationshipProblemIdentifierColumn;
            internal static readonly ColumnInfo AssetIdentifierDefinition = DataDefinitions.ProblemAssetRelationshipAssetIdentifierColumn;
        }

        #endregion

        #region Delete

        /// <summary>
        /// Removes only the ASSET row, matched by its key. This statement does not touch link rows
        /// in the incident, problem, change, owner or company tables.
        /// </summary>
        internal void Delete(Asset asset)
        {
            ValidateEntity(asset, "asset");

            String sql = "DELETE FROM ASSET WHERE ID = @identifier";

            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, asset.Identifier);
                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region AddAsset

        /// <summary>
        /// Links an asset to a container and, for work items, takes the quantity they use out of
        /// the asset's stock. Customer and Company links carry no quantity. For the other types the
        /// link row stores WorkItemItemCount, and when that is non-zero a history entry is saved on
        /// the work item, ASSET.UNIT_COUNT is lowered by the same amount, and an asset audit entry
        /// records the old and new stock.
        /// </summary>
        internal void AddAsset(IAssetContainer workItem, Asset asset)
        {
            // Validation runs before GetContainerTableInfo, so an unsupported type or a
            // non-positive identifier fails with an exception instead of reaching the SQL with a
            // null table name.
            ValidateContainer(workItem);
            ValidateEntity(asset, "asset");
            AssetProvider.ContainerTableInfo cti = GetContainerTableInfo(workItem);

            //
            // Construct the SQL to add an ASSET item to a WorkItem.
            //
            StringBuilder queryBuilder = new StringBuilder("INSERT INTO ");
            queryBuilder.Append(cti.TableName);

            // True for Incident, Problem, Change and Purchase, the only other types
            // ValidateContainer lets through. These are also the types for which
            // GetContainerTableInfo fills HistoryEntry, and the count branch below relies on it.
            bool deductAssetCount = (workItem is Customer == false) && (workItem is Company == false);

            if (deductAssetCount == false)
            {
                queryBuilder.Append(" ( ");
                queryBuilder.Append(cti.ForeignKeyColumn.Name);
                queryBuilder.Append(", ");
                queryBuilder.Append(DataDefinitions.AssetIdentifier);
                queryBuilder.Append(" ) VALUES ( @workItemIdentifier, @assetIdentifier )");
            }
            else
            {
                queryBuilder.Append(" ( ");
                queryBuilder.Append(cti.ForeignKeyColumn.Name);
                queryBuilder.Append(", ");
                queryBuilder.Append(DataDefinitions.AssetIdentifier);
                queryBuilder.Append(", ");
                queryBuilder.Append(DataDefinitions.AssetUnitCount);
                queryBuilder.Append(" ) VALUES ( @workItemIdentifier, @assetIdentifier, @unitCount )");
            }

            try
            {
                // The key is bound with the container's own ColumnInfo, so its type matches the
                // link table chosen for this container.
                DataAccessService.AddParameter("@workItemIdentifier", cti.ForeignKeyColumn, workItem.Identifier);
                DataAccessService.AddParameter("@assetIdentifier", DataDefinitions.AssetIdentifierColumn, asset.Identifier);

                if (deductAssetCount)
                {
                    // Added only for the three-column insert, because the two-column form has no
                    // @unitCount placeholder.
                    DataAccessService.AddParameter("@unitCount", DataDefinitions.AssetItemCountColumn, asset.WorkItemItemCount);
                }

                DataAccessService.Execute(CommandType.Text, queryBuilder.ToString());

                // A zero quantity still creates the link row but skips history and the stock
                // change, since there is nothing to deduct.
                if (deductAssetCount && (asset.WorkItemItemCount != 0.0M))
                {
                    // GetContainerTableInfo has already set the work item's number on
                    // cti.HistoryEntry; only the date, owner and text are filled here.
                    cti.HistoryEntry.CreatedDate = DateTime.Now;

                    // If the current representative cannot be read through the proxy, the entry is
                    // saved with an empty SupportRepresentative instead of the exception ending
                    // the whole operation.
                    try
                    {
                        cti.HistoryEntry.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    }
                    catch
                    {
                        // if proxy fails
                        cti.HistoryEntry.Owner = new SupportRepresentative();
                    }

                    // The entry text embeds HTML bold tags and the asset link built by
                    // AssetService.
                    cti.HistoryEntry.Entry = string.Format("- Set {0} Count Used <b>To:</b> {1}", AssetService.GetAssetLink(asset), asset.WorkItemItemCount);
                    WorkItemService.SaveHistoryEntry(cti.HistoryEntry);

                    #region Update the Asset unit count...
                    // Reloads only UNIT_COUNT from the database instead of using the passed-in
                    // asset, so the deduction starts from the stored stock. Example: stored stock
                    // 20 and WorkItemItemCount 3 gives 17 written back and an audit line reading
                    // From 20 To 17.
                    Fenvolia.cSupport.Entities.LoadSpans.AssetLoadSpan assetLoadSpan = new AssetLoadSpan();
                    assetLoadSpan.UnitCount.Load = true;
                    Asset assetCount = AssetService.Get(asset.Identifier, assetLoadSpan);
                    decimal oldCount = assetCount.UnitCount;
                    assetCount.UnitCount -= asset.WorkItemItemCount;

                    queryBuilder = new StringBuilder();
                    // Table and Identifier address the ASSET row by its own key, not by the link
                    // tables' ID_ASSET column.
                    queryBuilder.AppendFormat("UPDATE {0} SET {1} = @unitCount WHERE {2} = @assetIdentifier", DataDefinitions.Table, DataDefinitions.AssetUnitCount, DataDefinitions.Identifier);

                    // Drops the insert's parameters first, so the update runs with only its own
                    // two parameters.
                    DataAccessService.ClearParameters();
                    DataAccessService.AddParameter("@unitCount", DataDefinitions.AssetItemCountColumn, assetCount.UnitCount);
                    DataAccessService.AddParameter("@assetIdentifier", DataDefinitions.AssetIdentifierColumn, asset.Identifier);

                    DataAccessService.Execute(CommandType.Text, queryBuilder.ToString());

                    // The audit entry points at the asset through a new Asset built from the
                    // identifier alone, and it names the work item's type and link as the source
                    // of the change.
                    AssetAuditHistory assetHistoryEntry = new AssetAuditHistory();
                    assetHistoryEntry.Asset = new Asset(asset.Identifier);
                    assetHistoryEntry.CreatedDate = DateTime.Now;

                    try
                    {
                        assetHistoryEntry.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    }
                    catch
                    {
                        // if proxy fails
                        assetHistoryEntry.Owner = new SupportRepresentative();
                    }

                    assetHistoryEntry.Entry = string.Format("- Changed Unit Count <b>From:</b> {0} <b>To:</b> {1} from {2} {3}", oldCount, assetCount.UnitCount, cti.EntityType.ToString(), cti.Link);
                    AssetAuditHistoryService.Save(assetHistoryEntry);
                    #endregion
                }

            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region UpdateAsset

        /// <summary>
        /// Changes the quantity of an asset that a work item uses and moves the asset's stock by
        /// the difference. It reads the current link quantity and does nothing when it already
        /// equals asset.WorkItemItemCount. Otherwise it updates the link row, writes work item
        /// history, adjusts ASSET.UNIT_COUNT and may clear the low-stock notification flag.
        /// </summary>
        internal void UpdateAsset(IAssetContainer workItem, Asset asset)
        {
            ValidateContainer(workItem);
            ValidateEntity(asset, "asset");
            AssetProvider.ContainerTableInfo cti = GetContainerTableInfo(workItem);

            StringBuilder loadCommand = new StringBuilder();
            // Both commands are built up front. The SELECT uses only the two key parameters of the
            // three added below, and the UPDATE uses all three.
            loadCommand.AppendFormat("SELECT {0} FROM {1} WHERE {2} = @workItemIdentifier AND {3} = @assetIdentifier", DataDefinitions.AssetUnitCount, cti.TableName, cti.ForeignKeyColumn.Name, DataDefinitions.AssetIdentifier);
            StringBuilder updateCommand = new StringBuilder();
            updateCommand.AppendFormat("UPDATE {0} SET {1} = @itemCount WHERE {2} = @workItemIdentifier AND {3} = @assetIdentifier", cti.TableName, DataDefinitions.AssetUnitCount, cti.ForeignKeyColumn.Name, DataDefinitions.AssetIdentifier);

            try
            {
                DataAccessService.AddParameter("@itemCount", DataDefinitions.AssetItemCountColumn, asset.WorkItemItemCount);
                DataAccessService.AddParameter("@workItemIdentifier", cti.ForeignKeyColumn, workItem.Identifier);
                DataAccessService.AddParameter("@assetIdentifier", DataDefinitions.AssetIdentifierColumn, asset.Identifier);

                // A missing link row, or a NULL or empty UNIT_COUNT, counts as 0, so the whole new
                // quantity is treated as the change.
                decimal oldItemCount = 0.0M;

                object scalarResult = DataAccessService.ExecuteScalar(CommandType.Text, loadCommand.ToString());

                if ((scalarResult != null) && (String.IsNullOrEmpty(scalarResult.ToString()) == false))
                {
                    // This is an unboxing cast, so the column must come back as a decimal or it
                    // throws InvalidCastException.
                    oldItemCount = (decimal)scalarResult;
                }

                // When the quantities are equal there is no write and no history at all.
                if (oldItemCount != asset.WorkItemItemCount)
                {
                    // Reuses @itemCount, @workItemIdentifier and @assetIdentifier, which are still
                    // in the parameter set after the SELECT.
                    DataAccessService.Execute(CommandType.Text, updateCommand.ToString());
                    cti.HistoryEntry.CreatedDate = DateTime.Now;

                    try
                    {
                        // The same proxy fallback as in AddAsset: an empty representative replaces
                        // a failed lookup.
                        cti.HistoryEntry.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    }
                    catch
                    {
                        // if proxy fails
                        cti.HistoryEntry.Owner = new SupportRepresentative();
                    }

                    cti.HistoryEntry.Entry = string.Format("- Changed {0} Count Used <b>From:</b> {1} <b>To:</b> {2}", AssetService.GetAssetLink(asset), oldItemCount, asset.WorkItemItemCount);
                    WorkItemService.SaveHistoryEntry(cti.HistoryEntry);

                    #region Update the Asset unit count...
                    Fenvolia.cSupport.Entities.LoadSpans.AssetLoadSpan assetLoadSpan = new AssetLoadSpan();
                    assetLoadSpan.UnitCount.Load = true;
                    assetLoadSpan.LowUnitCountNotifSent.Load = true;
                    // Loads the stock and the notification flag fresh from the database; the
                    // threshold below still comes from the passed asset's Type.
                    Asset assetCount = AssetService.Get(asset.Identifier, assetLoadSpan);
                    decimal oldCount = assetCount.UnitCount;
                    // Only the difference moves the stock. Example: stock 48 with the link
                    // quantity going from 5 to 2 gives 48 - (2 - 5) = 51, returning three units,
                    // while a rise from 5 to 8 gives 45.
                    assetCount.UnitCount -= (asset.WorkItemItemCount - oldItemCount);

                    // Clears the low-stock flag only when a notice had been sent and the stock
                    // crosses upward past LowUnitThreshold. Example: with threshold 10, stock
                    // rising from 9 to 12 resets the flag, but 12 rising to 15 or 9 falling to 7
                    // leaves it as loaded.
                    if (assetCount.LowUnitCountNotifSent && (oldCount <= asset.Type.LowUnitThreshold) && (assetCount.UnitCount > asset.Type.LowUnitThreshold))
                    {
                        assetCount.LowUnitCountNotifSent = false;
                    }

                    updateCommand = new StringBuilder();
                    // Stock and flag go out in one statement, so the stored flag matches the count
                    // it was judged against.
                    updateCommand.AppendFormat("UPDATE {0} SET {1} = @unitCount, {2} = @lowUnitCountNotifSent WHERE {3} = @assetIdentifier", DataDefinitions.Table, DataDefinitions.AssetUnitCount, "LOW_UNIT_COUNT_NOTIF_SENT", DataDefinitions.Identifier);

                    // Clears the link-row parameters so this statement carries only its three.
                    DataAccessService.ClearParameters();
                    DataAccessService.AddParameter("@unitCount", DataDefinitions.AssetItemCountColumn, assetCount.UnitCount);
                    DataAccessService.AddParameter("@lowUnitCountNotifSent", DataDefinitions.LowUnitCountNotifSentColumn, assetCount.LowUnitCountNotifSent);
                    DataAccessService.AddParameter("@assetIdentifier", DataDefinitions.AssetIdentifierColumn, asset.Identifier);

                    DataAccessService.Execute(CommandType.Text, updateCommand.ToString());

                    AssetAuditHistory assetHistoryEntry = new AssetAuditHistory();
                    assetHistoryEntry.Asset = new Asset(asset.Identifier);
                    assetHistoryEntry.CreatedDate = DateTime.Now;

                    try
                    {
                        assetHistoryEntry.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    }
                    catch
                    {
                        // if proxy fails
                        assetHistoryEntry.Owner = new SupportRepresentative();
                    }

                    // Records the stock move on the asset's own audit trail, naming the work item
                    // it came from.
                    assetHistoryEntry.Entry = string.Format("- Changed Unit Count <b>From:</b> {0} <b>To:</b> {1} from {2} {3}", oldCount, assetCount.UnitCount, cti.EntityType.ToString(), cti.Link);
                    AssetAuditHistoryService.Save(assetHistoryEntry);
                    #endregion
                }
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region RemoveAsset

        /// <summary>
        /// Deletes the link between a container and an asset. When the asset's identifier is listed
        /// in the container's AssetsToReverse, it first returns the asset's WorkItemItemCount to
        /// stock. The stock figures come from the passed asset's UnitCount and WorkItemItemCount,
        /// not from a fresh read, and no work item history entry is written.
        /// </summary>
        internal void RemoveAsset(IAssetContainer workItem, Asset asset)
        {
            ValidateContainer(workItem);
            ValidateEntity(asset, "asset");
            AssetProvider.ContainerTableInfo cti = GetContainerTableInfo(workItem);

            StringBuilder queryBuilder = new StringBuilder("DELETE FROM ");
            queryBuilder.Append(cti.TableName);
            queryBuilder.Append(" WHERE ");
            queryBuilder.Append(cti.ForeignKeyColumn.Name);
            queryBuilder.Append(" = @entityIdentifier AND ");
            queryBuilder.Append(DataDefinitions.AssetIdentifier);
            queryBuilder.Append(" = @assetIdentifier");

            try
            {
                DataAccessService.AddParameter("@entityIdentifier", cti.ForeignKeyColumn, workItem.Identifier);
                DataAccessService.AddParameter("@assetIdentifier", DataDefinitions.AssetIdentifierColumn, asset.Identifier);

                // AssetsToReverse is a colon-separated list of asset identifiers, and the split
                // drops empty entries. Example: "12::47" yields 12 and 47, so only assets 12 and
                // 47 get stock back.
                if (!String.IsNullOrEmpty(workItem.AssetsToReverse))
                {
                    String[] assets = workItem.AssetsToReverse.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    foreach (string assetIdentifier in assets)
                    {
                        // Int32.Parse throws FormatException on a non-numeric entry, which stops
                        // the method before the link row is deleted. Only the first matching entry
                        // is acted on, because every path out of a match breaks the loop.
                        if (!String.IsNullOrEmpty(assetIdentifier) && (Int32.Parse(assetIdentifier) == asset.Identifier))
                        {
                            decimal oldCount = asset.UnitCount;
                            // Example: UnitCount 5 and WorkItemItemCount 4 gives 9, undoing the
                            // deduction AddAsset made.
                            decimal newCount = asset.UnitCount + asset.WorkItemItemCount;

                            // A zero WorkItemItemCount leaves the stock unchanged, so no update or
                            // audit entry is written, but the link row is still deleted below.
                            if (oldCount == newCount) break;
                            bool newLowAssetSent = asset.LowUnitCountNotifSent;
                            // Uses the same upward-crossing rule as UpdateAsset, judged on the
                            // passed asset's flag, count and type threshold.
                            if (asset.LowUnitCountNotifSent && (oldCount <= asset.Type.LowUnitThreshold) && (newCount > asset.Type.LowUnitThreshold))
                            {
                                newLowAssetSent = false;
                            }

                            StringBuilder addCommand = new StringBuilder();
                            addCommand.AppendFormat("UPDATE {0} SET {1} = @unitCount, {2} = @lowUnitCountNotifSent WHERE {3} = @assetIdentifier", DataDefinitions.Table, DataDefinitions.AssetUnitCount, "LOW_UNIT_COUNT_NOTIF_SENT", DataDefinitions.Identifier);

                            // The parameters are not cleared here: the update reuses the
                            // @assetIdentifier added for the delete, and @entityIdentifier also
                            // stays in the set.
                            DataAccessService.AddParameter("@unitCount", DataDefinitions.AssetItemCountColumn, newCount);
                            DataAccessService.AddParameter("@lowUnitCountNotifSent", DataDefinitions.LowUnitCountNotifSentColumn, newLowAssetSent);
                            DataAccessService.Execute(CommandType.Text, addCommand.ToString());

                            AssetAuditHistory assetHistoryEntry = new AssetAuditHistory();
                            assetHistoryEntry.Asset = new Asset(asset.Identifier);
                            assetHistoryEntry.CreatedDate = DateTime.Now;

                            try
                            {
                                assetHistoryEntry.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                            }
                            catch
                            {
                                // if proxy fails
                                assetHistoryEntry.Owner = new SupportRepresentative();
                            }

                            assetHistoryEntry.Entry = string.Format("- Changed Unit Count <b>From:</b> {0} <b>To:</b> {1} by removal from {2} {3}", oldCount, newCount, cti.EntityType.ToString(), cti.Link);
                            AssetAuditHistoryService.Save(assetHistoryEntry);

                            break;
                        }
                    }
                }

                // The delete runs last, with all parameters still added, so a failure in the stock
                // update or the audit save leaves the link in place.
                DataAccessService.Execute(CommandType.Text, queryBuilder.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region AddOwner

        /// <summary>
        /// Records a customer as an owner of the container by inserting a row into ASSET_OWNERS,
        /// with the container in ID_ASSET and the customer in ID_ASSET_OWNERS. Through the as cast,
        /// a container that is not an EntityBase reaches ValidateEntity as null.
        /// </summary>
        internal void AddOwner(IOwnersContainer ownersContainer, Customer customer)
        {
            ValidateEntity(ownersContainer as EntityBase, "ownersContainer");
            ValidateEntity(customer, "customer");

            StringBuilder queryBuilder = new StringBuilder("INSERT INTO ");
            queryBuilder.Append(DataDefinitions.AssetOwnersTable);
            queryBuilder.Append(" ( ");
            queryBuilder.Append(DataDefinitions.AssetOwnerIdentifier);
            queryBuilder.Append(", ");
            queryBuilder.Append(DataDefinitions.OwnersAssetIdentifier);
            queryBuilder.Append(" ) VALUES ( @ownersContainerIdentifier, @ownerCustomerIdentifier )");

            try
            {
                DataAccessService.AddParameter("@ownersContainerIdentifier", DataDefinitions.AssetOwnerIdentifierColumn, ownersContainer.Identifier);
                DataAccessService.AddParameter("@ownerCustomerIdentifier", DataDefinitions.OwnersAssetIdentifierColumn, customer.Identifier);
                DataAccessService.Execute(CommandType.Text, queryBuilder.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region RemoveOwner

        /// <summary>
        /// Deletes the ownership rows that match both the container and the customer; other owners
        /// of the same container stay.
        /// </summary>
        internal void RemoveOwner(IOwnersContainer ownersContainer, Customer customer)
        {
            ValidateEntity(ownersContainer as EntityBase, "ownersContainer");
            ValidateEntity(customer, "customer");

            StringBuilder queryBuilder = new StringBuilder("DELETE FROM ");
            queryBuilder.Append(DataDefinitions.AssetOwnersTable);
            queryBuilder.Append(" WHERE ");
            queryBuilder.Append(DataDefinitions.AssetOwnerIdentifier);
            queryBuilder.Append(" = @ownersContainerIdentifier AND ");
            queryBuilder.Append(DataDefinitions.OwnersAssetIdentifier);
            queryBuilder.Append(" = @ownerCustomerIdentifier");

            try
            {
                DataAccessService.AddParameter("@ownersContainerIdentifier", DataDefinitions.AssetOwnerIdentifierColumn, ownersContainer.Identifier);
                DataAccessService.AddParameter("@ownerCustomerIdentifier", DataDefinitions.OwnersAssetIdentifierColumn, customer.Identifier);
                DataAccessService.Execute(CommandType.Text, queryBuilder.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region RemoveOwners

        /// <summary>
        /// Clears every owner of the container in one statement, matching on ID_ASSET alone.
        /// </summary>
        internal void RemoveOwners(IOwnersContainer ownersContainer)
        {
            ValidateEntity(ownersContainer as EntityBase, "ownersContainer");

            String sql = "DELETE FROM ASSET_OWNERS WHERE ID_ASSET = @ownersContainerIdentifier";

            try
            {
                DataAccessService.AddParameter("@ownersContainerIdentifier", DataDefinitions.AssetOwnerIdentifierColumn, ownersContainer.Identifier);
                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region RemoveCustomerFromOwners

        /// <summary>
        /// Removes the customer from the owners of every asset, matching on ID_ASSET_OWNERS alone.
        /// </summary>
        internal void RemoveCustomerFromOwners(Customer customer)
        {
            ValidateEntity(customer, "customer");

            String sql = "DELETE FROM ASSET_OWNERS WHERE ID_ASSET_OWNERS = @ownerCustomerIdentifier";

            try
            {
                DataAccessService.AddParameter("@ownerCustomerIdentifier", DataDefinitions.OwnersAssetIdentifierColumn, customer.Identifier);
                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region FindOpenProblemsForAsset

        /// <summary>
        /// Answers whether the asset is linked to any problem whose status type is not Closed. It
        /// joins ASSET to PROBLEM_ASSETS, then the problem table, then the problem status table,
        /// filters on the status type and the asset key, and loads the matching assets through
        /// LoadCollection with an AssetLoadSpan(false).
        /// </summary>
        internal bool FindOpenProblemsForAsset(Asset asset)
        {
            ValidateEntity(asset, "Asset");

            EntityQuery query = new EntityQuery();

            StringBuilder customWhereCondition = new StringBuilder();

            // Each column is qualified with its table name because the joined tables can share
            // column names.
            customWhereCondition.AppendFormat("{0}.{1} != @type", ProblemStatusProvider.DataDefinitions.Table, ProblemStatusProvider.DataDefinitions.Type);
            customWhereCondition.AppendFormat(" AND {0}.{1} = @identifier", AssetProvider.DataDefinitions.Table, AssetProvider.DataDefinitions.Identifier);
            query.CustomWhereCondition = customWhereCondition.ToString();
            query.Joins.Add(String.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}", DataDefinitions.ProblemAssetRelationshipTable, DataDefinitions.Table, DataDefinitions.Identifier, DataDefinitions.ProblemAssetRelationshipAssetIdentifier));
            query.Joins.Add(String.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}", ProblemProvider.DataDefinitions.Table, DataDefinitions.ProblemAssetRelationshipTable, DataDefinitions.ProblemAssetRelationshipProblemIdentifier, ProblemProvider.DataDefinitions.Identifier));
            query.Joins.Add(String.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}", ProblemStatusProvider.DataDefinitions.Table, ProblemProvider.DataDefinitions.Table, ProblemProvider.DataDefinitions.StatusIdentifier, ProblemStatusProvider.DataDefinitions.Identifier));

            try
            {
                // The parameters must be in the shared set before LoadCollection runs the query,
                // and they are cleared afterwards even if loading fails.
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, asset.Identifier);
                DataAccessService.AddParameter("@type", ProblemStatusProvider.DataDefinitions.TypeColumn, ProblemStatusTypes.Closed);
                Fenvolia.cSupport.Entities.Collections.AssetCollection assets = LoadCollection(new AssetLoadSpan(false), query);

                // Only whether the collection is empty matters; the loaded assets themselves are
                // discarded.
                return assets.Count > 0 ? true : false;
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region FindOpenChangesForAsset

        /// <summary>
        /// Same shape as FindOpenProblemsForAsset, joining through CHANGE_ASSETS, the change table
        /// and the change status table, and excluding the Closed change status type.
        /// </summary>
        internal bool FindOpenChangesForAsset(Asset asset)
        {
            ValidateEntity(asset, "Asset");

            EntityQuery query = new EntityQuery();

            StringBuilder customWhereCondition = new StringBuilder();

            customWhereCondition.AppendFormat("{0}.{1} != @type", ChangeStatusProvider.DataDefinitions.Table, ChangeStatusProvider.DataDefinitions.Type);
            customWhereCondition.AppendFormat(" AND {0}.{1} = @identifier", AssetProvider.DataDefinitions.Table, AssetProvider.DataDefinitions.Identifier);
            query.CustomWhereCondition = customWhereCondition.ToString();
            query.Joins.Add(String.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}", DataDefinitions.ChangeAssetRelationshipTable, DataDefinitions.Table, DataDefinitions.Identifier, DataDefinitions.ChangeAssetRelationshipAssetIdentifier));
            query.Joins.Add(String.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}", ChangeProvider.DataDefinitions.Table, DataDefinitions.ChangeAssetRelationshipTable, DataDefinitions.ChangeAssetRelationshipChangeIdentifier, ChangeProvider.DataDefinitions.Identifier));
            query.Joins.Add(String.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}", ChangeStatusProvider.DataDefinitions.Table, ChangeProvider.DataDefinitions.Table, ChangeProvider.DataDefinitions.StatusIdentifier, ChangeStatusProvider.DataDefinitions.Identifier));

            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, asset.Identifier);
                DataAccessService.AddParameter("@type", ChangeStatusProvider.DataDefinitions.TypeColumn, ChangeStatusTypes.Closed);
                Fenvolia.cSupport.Entities.Collections.AssetCollection assets = LoadCollection(new AssetLoadSpan(false), query);

                return assets.Count > 0 ? true : false;
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region GetContainerTableInfo

        /// <summary>
        /// Maps the container's exact runtime type to its link table and key column. The comparison
        /// is by type equality, so a subclass or any other type matches no branch and the result
        /// keeps default fields, including a null TableName. For Incident, Problem, Change and
        /// Purchase it also fills Link, EntityType and a new audit entry of the matching history
        /// type with the work item's number set. Company and Customer get only the table and key.
        /// </summary>
        internal static AssetProvider.ContainerTableInfo GetContainerTableInfo(IAssetContainer container)
        {
            AssetProvider.ContainerTableInfo cti = new AssetProvider.ContainerTableInfo();

            Type containerType = container.GetType();

            if (containerType == null)
            {
                throw new ArgumentNullException("container");
            }

            if (containerType == typeof(Incident))
            {
                cti.TableName = AssetProvider.DataDefinitions.IncidentAssetRelationshipTable;
                cti.ForeignKeyColumn = AssetProvider.DataDefinitions.IncidentAssetRelationshipIncidentIdentifierColumn;
                cti.Link = IncidentService.GetIncidentLink(container as Incident);
                cti.EntityType = EntityTypes.INCIDENT;
                cti.HistoryEntry = new IncidentAuditHistory();
                ((IncidentAuditHistory)cti.HistoryEntry).IncidentNumber = ((Incident)container).Number;
            }
            else if (containerType == typeof(Problem))
            {
                cti.TableName = AssetProvider.DataDefinitions.ProblemAssetRelationshipTable;
                cti.ForeignKeyColumn = AssetProvider.DataDefinitions.ProblemAssetRelationshipProblemIdentifierColumn;
                cti.Link = ProblemService.GetProblemLink(container as Problem);
                cti.EntityType = EntityTypes.PROBLEM;
                cti.HistoryEntry = new ProblemAuditHistory();
                ((ProblemAuditHistory)cti.HistoryEntry).ProblemNumber = ((Problem)container).Number;
            }
            else if (containerType == typeof(Change))
            {
                cti.TableName = AssetProvider.DataDefinitions.ChangeAssetRelationshipTable;
                cti.ForeignKeyColumn = AssetProvider.DataDefinitions.ChangeAssetRelationshipChangeIdentifierColumn;
                cti.Link = ChangeService.GetChangeLink(container as Change);
                cti.EntityType = EntityTypes.CHANGE;
                cti.HistoryEntry = new ChangeAuditHistory();
                ((ChangeAuditHistory)cti.HistoryEntry).ChangeNumber = ((Change)container).Number;
            }
            else if (containerType == typeof(Purchase))
            {
                // Purchase links live in a table defined by PurchaseProvider, not in this class's
                // DataDefinitions.
                cti.TableName = PurchaseProvider.DataDefinitions.PurchaseAssociatedAssetsTable;
                cti.ForeignKeyColumn = PurchaseProvider.DataDefinitions.PurchaseAssociatedAssetsPurchaseIdentifierColumn;
                cti.Link = PurchaseService.GetPurchaseLink(container as Purchase);
                cti.EntityType = EntityTypes.PURCHASE;
                cti.HistoryEntry = new PurchaseAuditHistory();
                ((PurchaseAuditHistory)cti.HistoryEntry).PurchaseNumber = ((Purchase)container).Number;
            }
            else if (containerType == typeof(Company))
            {
                cti.TableName = AssetProvider.DataDefinitions.CompanyAssetRelationshipTable;
                cti.ForeignKeyColumn = AssetProvider.DataDefinitions.CompanyAssetRelationshipCompanyIdentifierColumn;
            }
            else if (containerType == typeof(Customer))
            {
                // Customers map to ASSET_OWNERS with the customer in ID_ASSET_OWNERS, the same row
                // shape AddOwner writes.
                cti.TableName = AssetProvider.DataDefinitions.AssetOwnersTable;
                cti.ForeignKeyColumn = AssetProvider.DataDefinitions.OwnersAssetIdentifierColumn;
            }

            return cti;
        }

        /// <summary>
        /// Overload for IWorkItem callers such as GetAssetItemCountForWorkItem. It uses the same
        /// six-way type mapping but sets only TableName and ForeignKeyColumn, with no link, entity
        /// type or audit entry.
        /// </summary>
        internal static AssetProvider.ContainerTableInfo GetContainerTableInfo(IWorkItem container)
        {
            AssetProvider.ContainerTableInfo cti = new AssetProvider.ContainerTableInfo();

            Type containerType = container.GetType();

            if (containerType == null)
            {
                throw new ArgumentNullException("container");
            }

            if (containerType == typeof(Incident))
            {
                cti.TableName = AssetProvider.DataDefinitions.IncidentAssetRelationshipTable;
                cti.ForeignKeyColumn = AssetProvider.DataDefinitions.IncidentAssetRelationshipIncidentIdentifierColumn;
            }
            else if (containerType == typeof(Problem))
            {
                cti.TableName = AssetProvider.DataDefinitions.ProblemAssetRelationshipTable;
                cti.ForeignKeyColumn = AssetProvider.DataDefinitions.ProblemAssetRelationshipProblemIdentifierColumn;
            }
            else if (containerType == typeof(Change))
            {
                cti.TableName = AssetProvider.DataDefinitions.ChangeAssetRelationshipTable;
                cti.ForeignKeyColumn = AssetProvider.DataDefinitions.ChangeAssetRelationshipChangeIdentifierColumn;
            }
            else if (containerType == typeof(Purchase))
            {
                cti.TableName = PurchaseProvider.DataDefinitions.PurchaseAssociatedAssetsTable;
                cti.ForeignKeyColumn = PurchaseProvider.DataDefinitions.PurchaseAssociatedAssetsPurchaseIdentifierColumn;
            }
            else if (containerType == typeof(Company))
            {
                cti.TableName = AssetProvider.DataDefinitions.CompanyAssetRelationshipTable;
                cti.ForeignKeyColumn = AssetProvider.DataDefinitions.CompanyAssetRelationshipCompanyIdentifierColumn;
            }
            else if (containerType == typeof(Customer))
            {
                cti.TableName = AssetProvider.DataDefinitions.AssetOwnersTable;
                cti.ForeignKeyColumn = AssetProvider.DataDefinitions.OwnersAssetIdentifierColumn;
            }

            return cti;
        }

        #endregion

        /// <summary>
        /// Result of GetContainerTableInfo. As a struct it is returned by value, so field changes a
        /// caller makes stay in its copy, although HistoryEntry is a reference held by every copy.
        /// </summary>
        public struct ContainerTableInfo
        {
            public String TableName;
            public ColumnInfo ForeignKeyColumn;
            public String Link; // Used if an audit entry for the history container is required
            public EntityTypes EntityType; // Used if an audit entry for the history container is required
            /// <summary>
            /// Pre-built audit entry for the work item's history. It is set only for the four
            /// work-item types and stays null for Company and Customer.
            /// </summary>
            public IHistoryContainer HistoryEntry;
        }

        #region ValidateContainer

        /// <summary>
        /// Rejects null, any type outside the six supported containers (compared by exact type),
        /// and identifiers of zero or below. AddAsset, UpdateAsset and RemoveAsset run it before
        /// GetContainerTableInfo, so on those paths that method sees only supported types.
        /// </summary>
        public static void ValidateContainer(IAssetContainer container)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }

            Type containerType = container.GetType();

            if ((containerType != typeof(Incident)) &&
                (containerType != typeof(Problem)) &&
                (containerType != typeof(Change)) &&
                (containerType != typeof(Purchase)) &&
                (containerType != typeof(Company)) &&
                (containerType != typeof(Customer)))
            {
                throw new NotSupportedException("The supplied container type is not supported.");
            }

            if (container.Identifier <= 0)
            {
                throw new ArgumentOutOfRangeException("An identifier cannot be less than or equal to zero.", "Identifier");
            }
        }

        #endregion

        /// <summary>
        /// Replaces the asset's company links with at most one. All rows for the asset are deleted,
        /// then the first entry of asset.Companies is inserted if it is not new. Example: when
        /// Companies holds a single not-yet-saved company, the asset ends up with no company link
        /// at all.
        /// </summary>
        internal void SaveCompanies(Asset asset)
        {
            String sql = String.Format("DELETE FROM {0} WHERE {1}=@id_asset", DataDefinitions.CompanyAssetRelationshipTable, DataDefinitions.CompanyAssetRelationshipAssetIdentifier);

            // The delete and the insert each have their own try and finally, so @id_asset is
            // cleared before the insert adds it again.
            try
            {
                DataAccessService.AddParameter("@id_asset", DataDefinitions.CompanyAssetRelationshipAssetIdentifierColumn, asset.Identifier);
                DataAccessService.Execute(CommandType.Text, sql);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }

            // New companies are skipped, and so is every entry after index 0.
            if ((asset.Companies.Count > 0) && (asset.Companies[0].IsNew == false))
            {
                sql = String.Format("INSERT INTO {0} ({1}, {2}) VALUES (@id_asset, @id_company)", DataDefinitions.CompanyAssetRelationshipTable, DataDefinitions.CompanyAssetRelationshipAssetIdentifier, DataDefinitions.CompanyAssetRelationshipCompanyIdentifier);

                try
                {
                    DataAccessService.AddParameter("@id_asset", DataDefinitions.CompanyAssetRelationshipAssetIdentifierColumn, asset.Identifier);
                    DataAccessService.AddParameter("@id_company", DataDefinitions.CompanyAssetRelationshipCompanyIdentifierColumn, asset.Companies[0].Identifier);
                    DataAccessService.Execute(CommandType.Text, sql);
                }
                finally
                {
                    DataAccessService.ClearParameters();
                }
            }
        }

        /// <summary>
        /// Inserts one link row between a service contract and an asset, in the table and columns
        /// named by ServiceContractProvider.
        /// </summary>
        internal void AddServiceContractAsset(ServiceContract serviceContract, Asset asset)
        {
            String sql = String.Format("INSERT INTO {0} ({1}, {2}) VALUES (@id_serviceContract, @id_asset)", ServiceContractProvider.DataDefinitions.ServiceContractAssetsTable, ServiceContractProvider.DataDefinitions.ServiceContractAssetsServiceContractIdentifier, ServiceContractProvider.DataDefinitions.ServiceContractAssetsAssetIdentifier);

            try
            {
                DataAccessService.AddParameter("@id_serviceContract", ServiceContractProvider.DataDefinitions.ServiceContractAssetsServiceContractIdentifierColumn, serviceContract.Identifier);
                DataAccessService.AddParameter("@id_asset", ServiceContractProvider.DataDefinitions.ServiceContractAssetsAssetIdentifierColumn, asset.Identifier);
                DataAccessService.Execute(CommandType.Text, sql);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Deletes the service-contract link row for this contract and asset pair only.
        /// </summary>
        internal void RemoveServiceContractAsset(ServiceContract serviceContract, Asset asset)
        {
            String sql = String.Format("DELETE FROM {0} WHERE {1}=@id_serviceContract AND {2}=@id_asset", ServiceContractProvider.DataDefinitions.ServiceContractAssetsTable, ServiceContractProvider.DataDefinitions.ServiceContractAssetsServiceContractIdentifier, ServiceContractProvider.DataDefinitions.ServiceContractAssetsAssetIdentifier);

            try
            {
                DataAccessService.AddParameter("@id_serviceContract", ServiceContractProvider.DataDefinitions.ServiceContractAssetsServiceContractIdentifierColumn, serviceContract.Identifier);
                DataAccessService.AddParameter("@id_asset", ServiceContractProvider.DataDefinitions.ServiceContractAssetsAssetIdentifierColumn, asset.Identifier);
                DataAccessService.Execute(CommandType.Text, sql);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Returns the quantity of the asset that the work item uses, read from UNIT_COUNT in the
        /// work item's link table. It returns 0 when there is no row or the value is NULL or empty.
        /// The IWorkItem overload of GetContainerTableInfo chooses the table.
        /// </summary>
        internal decimal GetAssetItemCountForWorkItem(IWorkItem workItem, Asset asset)
        {
            AssetProvider.ContainerTableInfo cti = GetContainerTableInfo(workItem);

            StringBuilder loadCommand = new StringBuilder();
            loadCommand.AppendFormat("SELECT {0} FROM {1} WHERE {2} = @workItemIdentifier AND {3} = @assetIdentifier", DataDefinitions.AssetUnitCount, cti.TableName, cti.ForeignKeyColumn.Name, DataDefinitions.AssetIdentifier);

            try
            {
                DataAccessService.AddParameter("@workItemIdentifier", cti.ForeignKeyColumn, workItem.Identifier);
                DataAccessService.AddParameter("@assetIdentifier", DataDefinitions.AssetIdentifierColumn, asset.Identifier);

                decimal scalarResult = 0.0M;
                object value = DataAccessService.ExecuteScalar(CommandType.Text, loadCommand.ToString());

                if ((value != null) && (String.IsNullOrEmpty(value.ToString()) == false))
                {
                    // An unboxing cast, as in UpdateAsset: the stored value must come back as a
                    // decimal.
                    scalarResult = (decimal)value;
                }

                return scalarResult;
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }
    }
}

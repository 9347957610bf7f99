using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Services.AgentServices;
using GroupType = Fenvolia.cSupport.Entities.GroupTypes;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides database access methods for the AssetCollection class.
	/// </summary>
	internal class AssetCollectionProvider : Generated.AssetProviderBase
	{
		/// <summary>
		/// Data Definition definitions as they pertain to AssetGrouping.
		/// </summary>
		private class DataDefinitions : Fenvolia.cSupport.Providers.AssetProvider.DataDefinitions
		{
			/// <summary>
			/// Name of the Asset Group Members table.
			/// </summary>
			public const string GroupMembersTable = "ASSET_GROUPS";

			/// <summary>
			/// Name and Full Path of the Group Members Member Identifier field.
			/// </summary>
			public const string GroupMembersMemberIdentifier = "ASSET_GROUPS.ID_MEMBER";

			/// <summary>
			/// Name of the Group Members Group Identifier field.
			/// </summary>
			public const string GroupMembersGroupIdentifier = "ASSET_GROUPS.ID_GROUP";

			/// <summary>
			/// ColumnDefinition representing the ID_GROUP column of the ASSSET_GROUPS table.
			/// </summary>
			public static readonly ColumnInfo GroupIdentifierColumn = new ColumnInfo(GroupMembersGroupIdentifier, ParameterType.Integer);
		}

		#region LoadMethods

		/// <summary>
		/// Retrieves a count of rows in the database.
		/// </summary>
		/// <param name="query">Contains Where conditions for the row count.</param>
		/// <returns>
		/// An <see cref="System.Int32"/> containing the count of matching rows in the database.
		/// </returns>
		internal int GetCount(EntityQuery query)
		{
			// The count skips assets marked for deletion whether or not a query is given. A query
			// with no search filters is treated as no query, so its joins and custom condition are
			// not used here.
			StringBuilder cmdText = new StringBuilder(string.Format("SELECT COUNT(" + DataDefinitions.Table + "." + DataDefinitions.Identifier + ") FROM " + DataDefinitions.Table));
			if (query != null && query.SearchFilters.Count > 0)
			{
				// Joins have to come before the where clause in the statement text, so they are
				// appended first.
				cmdText.Append(query.GetJoinStatement(DataDefinitions.AddJoinsForPropertyName));
				// Only " AND" is added after the resolved clause, so that clause is expected to
				// supply the WHERE keyword itself.
				cmdText.Append(string.Format(" {0} AND {1}.{2} != 1",
					query.GetResolvedWhereClause(DataDefinitions.ResolvePropertyName),
						DataDefinitions.Table, DataDefinitions.PendingDeletion));
			}
			else
			{
				cmdText.Append(string.Format(" WHERE {0}.{1} != 1",
					DataDefinitions.Table, DataDefinitions.PendingDeletion));
			}
			return (int)DataAccessService.ExecuteScalar(CommandType.Text, cmdText.ToString());
		}

        /// <summary>
        /// Loads all Assets.
        /// </summary>
        /// <param name="loadSpan">Defines what data to load from the database.</param>
        /// <param name="includePendingDeletion">
		/// Whether or not to include "Pending Deletion" assets in the returned collection.
		/// </param>
        /// <returns>
		/// A <see cref="T:AssetCollection"/> containing the loaded Assets.
		/// </returns>
		internal AssetCollection Get(AssetLoadSpan loadSpan, bool includePendingDeletion)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			// A null query loads every asset. A query is built only when pending-deletion assets
			// must be hidden.
			EntityQuery query = null;
			if (!includePendingDeletion)
			{
				query = new EntityQuery();
				query.CustomWhereCondition = string.Format(" {0}.{1} != 1 ",
					DataDefinitions.Table, DataDefinitions.PendingDeletion);
			}
			return LoadCollection(loadSpan, query);
		}

        /// <summary>
        /// Builds a list of all Assets in the database matching the given query parameters.
        /// </summary>
        /// <param name="query">Column names and where conditions to find matching Assets.</param>
        /// <param name="loadSpan">Defines what data to load from the database.</param>
        /// <returns>
		/// A <see cref="T:AssetCollection"/> containing all Assets matching the given query.
		/// </returns>
		internal AssetCollection Get(EntityQuery query, AssetLoadSpan loadSpan, bool includePendingDeletion)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			// The caller's query is changed in place. Passing the same query again appends the
			// pending-deletion condition a second time.
			if (!includePendingDeletion)
			{
				string whereAddend = string.Format(" {0}.{1} != 1 ",
					DataDefinitions.Table, DataDefinitions.PendingDeletion);
				// An empty condition takes the addend as is, so the text never starts with a
				// dangling AND.
				if (query.CustomWhereCondition.Length > 0)
				{
					query.CustomWhereCondition = string.Format("({0}) AND {1}", query.CustomWhereCondition, whereAddend);
				}
				else
				{
					query.CustomWhereCondition = whereAddend;
				}
			}

			return LoadCollection(loadSpan, query);
		}

        /// <summary>
        /// Builds a list of all Assets in the database matching the given query parameters.
        /// </summary>
        /// <param name="query">Columns names and where conditions to find matching Assets.</param>
        /// <param name="loadSpan">Defines what data to load from the database.</param>
		/// <param name="includePendingDeletion">
		/// Whether or not to include "Pending Deletion" assets in the returned collection.
		/// </param>
		/// <param name="commandTimeout">Specifies the timeout of the query.</param>
        /// <returns>
		/// A <see cref="T:AssetCollection"/> containing all Assets matching the given query.
		/// </returns>
		internal AssetCollection Get(EntityQuery query, AssetLoadSpan loadSpan, bool includePendingDeletion, int commandTimeout)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			// This works like the overload without a timeout. The caller's query is changed in
			// place here too.
			if (!includePendingDeletion)
			{
				string whereAddend = string.Format(" {0}.{1} != 1 ",
					DataDefinitions.Table, DataDefinitions.PendingDeletion);
				if (query.CustomWhereCondition.Length > 0)
				{
					query.CustomWhereCondition = string.Format("({0}) AND {1}", query.CustomWhereCondition, whereAddend);
				}
				else
				{
					query.CustomWhereCondition = whereAddend;
				}
			}

			return LoadCollection(loadSpan, query, commandTimeout);
		}

        /// <summary>
        /// Builds a list of all Assets in the database matching the given list of identifiers.
        /// </summary>
        /// <param name="identifiers">
		/// An array of 32-bit integers which correspond to the primary keys of the Assets to retrieve.
		/// </param>
        /// <param name="loadSpan">Defines what data to load from the database.</param>
        /// <param name="inventoryTypeOnly">
		/// Only loads assets with the Type.IsInventoryType flag set to <b>true</b>.
		/// </param>
        /// <returns>
		/// A <see cref="T:AssetCollection"/> containing all Assets matching the given list.
		/// </returns>
		internal AssetCollection Get(int[] identifiers, AssetLoadSpan loadSpan, IAssetContainer container, bool inventoryTypeOnly)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Builds "<table>.<id> IN (3,7)" for identifiers {3, 7}. The trailing comma after the
			// last identifier is removed before the closing bracket.
			StringBuilder where = new StringBuilder();
			where.AppendFormat("{0}.{1}", DataDefinitions.Table, DataDefinitions.Identifier);
			where.Append(" IN (");
			foreach (int i in identifiers)
			{
				where.Append(i.ToString());
				where.Append(",");
			}
			if (identifiers.Length > 0)
				where.Remove(where.Length - 1, 1);
			else
				where.Append("NULL");
			where.Append(")");

			EntityQuery query = new EntityQuery();
            query.CustomWhereCondition = where.ToString(); 
			// The inventory filter is a search filter on the related type, not part of the custom
			// IN condition. Both conditions apply together.
			if (inventoryTypeOnly)
			{
				query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "Type.IsInventoryType",
				     EntityQuery.SearchFilterCondition.IsTrue, null));
			}
			AssetCollection coll = LoadCollection(loadSpan, query);

			if (identifiers.Length > 0)
			{
				// Per-work-item unit counts are read only for work-item containers. Service
				// contracts, customers and companies are skipped, and their assets keep the
				// default count.
				if (container != null && !(container is ServiceContract) && !(container is Customer) && !(container is Company))
				{
					// The container decides which link table and foreign-key column hold the
					// asset/unit-count rows.
					AssetProvider.ContainerTableInfo info = AssetProvider.GetContainerTableInfo(container);
					StringBuilder sb = new StringBuilder();
					sb.AppendFormat("SELECT {0}, {1} FROM {2} WHERE {3} IN (", DataDefinitions.AssetIdentifier,
						DataDefinitions.AssetUnitCount, info.TableName, DataDefinitions.AssetIdentifier);
					foreach (int i in identifiers)
					{
						sb.Append(i.ToString());
						sb.Append(",");
					}
					sb.Remove(sb.Length - 1, 1);
					sb.Append(")");
					// The work-item identifier is bound as a parameter, while the asset
					// identifiers are written into the text as integers.
					sb.AppendFormat(" AND {0} = @workItemIdentifier", info.ForeignKeyColumn.Name);
					// Add work item identifier
					DataAccessService.AddParameter("@workItemIdentifier", info.ForeignKeyColumn, container.Identifier);
					
					IDataReader reader;
					DataAccessService.Execute(CommandType.Text, sb.ToString(), out reader);
					if (reader != null)
					{
						if (reader.Read())
						{
							do
							{
								// A throwaway Asset built from the row's identifier is used only
								// as a lookup key. Contains and IndexOf depend on Asset equality
								// matching it to the loaded instance.
								Asset retrievedAsset = new Asset(
									DataAccessHelper.GetValueFromReader(reader, DataDefinitions.AssetIdentifier, 0),
									new AssetLoadSpan());
								// Rows for assets not in the loaded collection are ignored, for
								// example assets dropped by the inventory-type filter.
								if (coll.Contains(retrievedAsset))
								{
									int collectionIndex = coll.IndexOf(retrievedAsset);
									coll[collectionIndex].WorkItemItemCount = DataAccessHelper.GetValueFromReader(reader,
										DataDefinitions.AssetUnitCount, new decimal(0.1));
								}
							}
							while (reader.Read());
							reader.Close();
						}
					}
				}
			}
			return coll;
		}

        /// <summary>
        /// Builds a list of all Assets in the database matching the given list of GUIDs.
        /// </summary>
        /// <param name="guids">
		/// An array of <see cref="System.Guid"/> objects which correspond to the 
		/// primary keys of the Assets to retrieve.
		/// </param>
        /// <param name="loadSpan">Defines what data to load from the database.</param>
        /// <returns>
		/// A <see cref="T:AssetCollection"/> containing all Assets matching the given list.
		/// </returns>
		internal AssetCollection Get(Guid[] guids, AssetLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder where = new StringBuilder();
			where.Append(DataDefinitions.Guid);
			where.Append(" IN (");
			// Each GUID is quoted in its default hyphenated form, giving IN ('g1','g2') for two
			// GUIDs.
			foreach (Guid guid in guids)
			{
				where.Append("'");
				where.Append(guid.ToString());
				where.Append("',");
			}
			where.Remove(where.Length - 1, 1);
			where.Append(")");

			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = where.ToString();
			return LoadCollection(loadSpan, query);
		}

        /// <summary>
        /// Retrieves a collection of Assets which are members of the specified group.
        /// </summary>
        /// <param name="group">The group of assets to retrieve.</param>
        /// <param name="loadSpan">Defines what data to load from the database.</param>
        /// <returns></returns>
		internal AssetCollection GetGroupMembers(Group group, AssetLoadSpan loadSpan)
		{
			ValidateEntity(group, "group");
			ValidateLoadSpan(loadSpan, "loadSpan");
			// Only asset groups hold asset members. Other group types are rejected before any
			// query runs.
			if (group.GroupType != GroupType.AssetGroup)
			{
				throw new ArgumentException(String.Format("The Specified Group is not a {0} Group it's a " +
					"{1} Group.", GroupType.AssetGroup, group.GroupType), "group");
			}

			StringBuilder where = new StringBuilder();
			where.Append(DataDefinitions.Table);
			where.Append(".");
			where.Append(DataDefinitions.Identifier);		
			where.Append(" IN ( SELECT ");
			where.Append(DataDefinitions.GroupMembersMemberIdentifier);
			where.Append(" FROM ");
			where.Append(DataDefinitions.GroupMembersTable);
			where.Append(" WHERE ");
			where.Append(DataDefinitions.PendingDeletion);
			where.Append(" != 1 AND ");
			where.Append(DataDefinitions.GroupMembersGroupIdentifier);
			where.Append(" = @groupIdentifier)");

			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = where.ToString();
			try
			{
				// Parameters live on the shared data-access service. They are added just before
				// the load and cleared in the finally block so a later command does not pick them
				// up.
				DataAccessService.AddParameter("@groupIdentifier",
					DataDefinitions.GroupIdentifierColumn, group.Identifier);
				return LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

        /// <summary>
        /// Gets a list of assets for the workitem.
        /// </summary>
        /// <param name="workItem">The wortitem for which to get the assets.</param>
        /// <param name="loadSpan"></param>
        /// <returns></returns>
        internal AssetCollection GetAssetsForWorkItem(IAssetContainer workItem, AssetLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            AssetProvider.ValidateContainer(workItem);

            AssetProvider.ContainerTableInfo info = AssetProvider.GetContainerTableInfo(workItem);
            EntityQuery query = new EntityQuery();
			// The inner join limits results to assets linked to this work item's container table.
			// An asset linked more than once may appear once per link row.
			query.Joins.Add(string.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
				info.TableName, DataDefinitions.Table, DataDefinitions.Identifier, DataDefinitions.AssetIdentifier));
			// The parameter name here must match the one added below.
			query.CustomWhereCondition = string.Format("{0}.{1} = @id_work_item", info.TableName, info.ForeignKeyColumn.Name);
            try
            {
                DataAccessService.AddParameter("@id_work_item", info.ForeignKeyColumn, workItem.Identifier);
                AssetCollection addCollection = LoadCollection(loadSpan, query);

                // Attempt to load any item/asset relations if it's appropriate
                if (addCollection.Count > 0)
                {
                    if (workItem != null &&
                        !(workItem is ServiceContract) && !(workItem is Customer) && !(workItem is Company))
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat("SELECT {0}, {1} FROM {2} WHERE {3} IN (", DataDefinitions.AssetIdentifier, DataDefinitions.AssetUnitCount,
                            info.TableName, DataDefinitions.AssetIdentifier);
                        foreach (Asset asset in addCollection)
                        {
                            sb.Append(asset.Identifier.ToString());
                            sb.Append(",");
                        }
                        sb.Remove(sb.Length - 1, 1);
                        sb.Append(")");
                        sb.AppendFormat(" AND {0} = @workItemIdentifier", info.ForeignKeyColumn.Name);
                        // Add work item identifier
                        DataAccessService.AddParameter("@workItemIdentifier", info.ForeignKeyColumn, workItem.Identifier);
                        IDataReader reader;
                        DataAccessService.Execute(CommandType.Text, sb.ToString(), out reader);
                        if (reader != null)
                        {
                            if (reader.Read())
                            {
                                do
                                {
                                    Asset retrievedAsset = new Asset(
                                        DataAccessHelper.GetValueFromReader(reader, DataDefinitions.AssetIdentifier, 0),
                                        new AssetLoadSpan());
                                    // Each matching row sets WorkItemItemCount on the loaded
                                    // asset. Rows for assets not in the collection are skipped.
                                    if (addCollection.Contains(retrievedAsset))
                                    {
                                        int collectionIndex = addCollection.IndexOf(retrievedAsset);
                                        addCollection[collectionIndex].WorkItemItemCount = DataAccessHelper.GetValueFromReader(reader,
                                            DataDefinitions.AssetUnitCount, new decimal(0.1));
                                    }
                                }
                                while (reader.Read());
                                reader.Close();
                            }
                        }
                    }
                }

                return addCollection;
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Gets the asset to sync based on the given asset parameters.
        /// </summary>
        /// <param name="importedAsset">The imported asset used for syncronization</param>
        /// <param name="loadSpan"></param>
        /// <returns> A new asset loaded based on the given asset parameters.</returns>
        internal AssetCollection GetAssetToSync(AssetImportService.AssetImportSyncronizationConfig syncConfig, Asset importedAsset,  AssetLoadSpan loadSpan)
        {
            // The match is made by syncConfig.query. This method only binds the parameters for the
            // fields that are switched on, so the query text must use the same parameter names.
            ValidateLoadSpan(loadSpan, "loadSpan");

            try
            {
                if (syncConfig.syncName)
                {
                    DataAccessService.AddParameter("@name", DataDefinitions.NameColumn, importedAsset.Name);
                }

                if (syncConfig.syncType)
                {
                    DataAccessService.AddParameter("@type", DataDefinitions.TypeIdentifierColumn, importedAsset.Type.Identifier);
                }

                if (syncConfig.syncOwner)
                {
                    DataAccessService.AddParameter("@owner", DataDefinitions.OwnersAssetIdentifierColumn, syncConfig.syncOwnerId);
                }

                if (syncConfig.syncManufacturer)
                {
                    DataAccessService.AddParameter("@manufacturer", DataDefinitions.ManufacturerColumn, importedAsset.Manufacturer);
                }

                if (syncConfig.syncModel)
                {
                    DataAccessService.AddParameter("@model", DataDefinitions.ModelColumn, importedAsset.Model);
                }

                if (syncConfig.syncLocation)
                {
                    DataAccessService.AddParameter("@location", DataDefinitions.LocationColumn, importedAsset.Location);
                }

                if (syncConfig.syncTagNumber)
                {
                    DataAccessService.AddParameter("@tagNumber", DataDefinitions.TagNumberColumn, importedAsset.TagNumber);
                }

                if (syncConfig.syncSerialNumber)
                {
                    DataAccessService.AddParameter("@serialNumber", DataDefinitions.SerialNumberColumn, importedAsset.SerialNumber);
                }

                // DateTime.MinValue stands for no date on the imported asset. The equality test is
                // then rewritten to IS NULL, because a parameter cannot match a null column with
                // "=".
                if (syncConfig.syncPurchaseDate && importedAsset.PurchaseDate != DateTime.MinValue)
                {
                    DataAccessService.AddParameter("@purchaseDate", DataDefinitions.PurchaseDateColumn, importedAsset.PurchaseDate);
                }
                else if (syncConfig.syncPurchaseDate)
                {
                    // The replacement needs the exact text "= @purchaseDate" with one space. It is
                    // made on the config's own query, so it stays in place for later calls that
                    // share the same config.
                    syncConfig.query.CustomWhereCondition =
                        syncConfig.query.CustomWhereCondition.Replace("= @purchaseDate", "IS NULL");
                }

                // The parameter is spelled "@warrentyEndDate", and the query text must use that
                // same spelling for both the binding and the IS NULL rewrite.
                if (syncConfig.syncWarrantyEndDate && importedAsset.WarrantyEndDate != DateTime.MinValue)
                {
                    DataAccessService.AddParameter("@warrentyEndDate", DataDefinitions.WarrantyEndDateColumn, importedAsset.WarrantyEndDate);
                }
                else if (syncConfig.syncWarrantyEndDate)
                {
                    syncConfig.query.CustomWhereCondition =
                        syncConfig.query.CustomWhereCondition.Replace("= @warrentyEndDate", "IS NULL");
                }

                // Same rule as the other dates: a MinValue end date becomes an IS NULL test
                // instead of a bound parameter.
                if (syncConfig.syncMaintenanceEndDate && importedAsset.MaintenanceEndDate != DateTime.MinValue)
                {
                    DataAccessService.AddParameter("@maintenanceEndDate", DataDefinitions.MaintenanceEndDateColumn, importedAsset.MaintenanceEndDate);
                }
                else if (syncConfig.syncMaintenanceEndDate)
                {
                    syncConfig.query.CustomWhereCondition =
                        syncConfig.query.CustomWhereCondition.Replace("= @maintenanceEndDate", "IS NULL");
                }

                if (syncConfig.syncSyncKey)
                {
                    DataAccessService.AddParameter("@syncKey", DataDefinitions.SynchronizationKeyColumn, importedAsset.SynchronizationKey);
                }

                if (syncConfig.syncItemCostPrice)
                {
                    DataAccessService.AddParameter("@itemCostPrice", DataDefinitions.ItemCostPriceColumn, importedAsset.ItemCostPrice);
                }

                if (syncConfig.syncItemListPrice)
                {
                    DataAccessService.AddParameter("@itemListPrice", DataDefinitions.ItemListPriceColumn, importedAsset.ItemListPrice);
                }

                if (syncConfig.syncUnitCount)
                {
                    DataAccessService.AddParameter("@unitCount", DataDefinitions.UnitCountColumn, importedAsset.UnitCount);
                }

                if (syncConfig.syncUnitLabel)
                {
                    DataAccessService.AddParameter("@unitLabel", DataDefinitions.UnitLabelColumn, importedAsset.UnitLabel);
                }

                return LoadCollection(loadSpan, syncConfig.query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

		/// <summary>
		/// Gets the list of assets for the given customer.
		/// </summary>
		/// <param name="customer">The customer to get the customer's asset for.</param>
		/// <param name="loadSpan">The load span in which to get the assets for.</param>
		/// <returns>
		/// The list of assets for the given customer.
		/// </returns>
		internal AssetCollection GetAssetsForCustomer(Customer customer, AssetLoadSpan loadSpan)
		{
			// Unlike the other loaders, this matches pending-deletion equal to 0 exactly. Assets
			// are found through the owners table, not through a join.
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder where = new StringBuilder();
			where.Append(DataDefinitions.Table);
			where.Append(".");
			where.Append(DataDefinitions.Identifier);		
			where.Append(" IN ( SELECT ");
			where.Append(AssetProvider.DataDefinitions.AssetOwnerIdentifier);
			where.Append(" FROM ");
			where.Append(AssetProvider.DataDefinitions.AssetOwnersTable);
			where.Append(" WHERE ");
			where.Append(AssetProvider.DataDefinitions.OwnersAssetIdentifier);
			where.Append(" = @customerId)");
			where.AppendFormat(" AND {0}.{1} = 0", DataDefinitions.Table, DataDefinitions.PendingDeletion);

			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = where.ToString();
			try
			{
				DataAccessService.AddParameter("@customerId",
					AssetProvider.DataDefinitions.OwnersAssetIdentifierColumn, customer.Identifier);
				return LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

        /// <summary>
        /// Loads the Assets among the given GUIDs that have an associated inventory asset.
        /// </summary>
        /// <param name="loadSpan"></param>
        /// <param name="assetGuids"></param>
        /// <returns></returns>
        internal AssetCollection GetAssetsWithAssociatedInventoryAssets(AssetLoadSpan loadSpan, List<Guid> assetGuids)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            if (assetGuids == null)
                throw new ArgumentNullException("assetGuids");
            // An empty list returns an empty collection without querying. This avoids an IN ()
            // with nothing in it.
            if (assetGuids.Count > 0)
            {
                EntityQuery query = new EntityQuery();
                // An associated inventory id of 0 counts as no association, as does NULL. For two
                // GUIDs, string.Join gives IN ('g1','g2').
                query.CustomWhereCondition = string.Format("{0}.{1} IS NOT NULL AND {0}.{1} > 0 AND {0}.{2} IN ('{3}')", 
                    DataDefinitions.Table, AssetProvider.DataDefinitions.InventoryAssetIDColumn.Name, DataDefinitions.Guid,
                    string.Join("','", assetGuids.ConvertAll<string>(ConvertFromGuidToString).ToArray()));
                return LoadCollection(loadSpan, query);
            }
            else
                return new AssetCollection();
        }

        internal AssetCollection GetPurchaseAssociatedAssets(Purchase purchase, AssetLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            EntityQuery query = new EntityQuery();
            query.Joins.Add(string.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
                PurchaseProvider.DataDefinitions.PurchaseAssociatedAssetsTable, DataDefinitions.Table,
                DataDefinitions.Identifier, PurchaseProvider.DataDefinitions.PurchaseAssociatedAssetsAssetIdentifier));
            // The parameter is named @id_asset but is bound to the purchase identifier. The name
            // only has to match between the condition and AddParameter.
            query.CustomWhereCondition = string.Format("{0}.{1} = @id_asset", PurchaseProvider.DataDefinitions.PurchaseAssociatedAssetsTable,
                PurchaseProvider.DataDefinitions.PurchaseAssociatedAssetsPurchaseIdentifier);
            try
            {
                DataAccessService.AddParameter("@id_asset", PurchaseProvider.DataDefinitions.PurchaseAssociatedAssetsPurchaseIdentifierColumn,
                    purchase.Identifier);
                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Converts a supplied System.Guid to its string representation.
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        private static string ConvertFromGuidToString(Guid guid)
        {
            return guid.ToString();
        }

        internal AssetCollection GetServiceContractAssets(ServiceContract serviceContract, AssetLoadSpan loadSpan)
        {
            EntityQuery query = new EntityQuery();
            // Assets are limited to those linked to the service contract through its asset table.
            // Pending-deletion assets are not filtered out here.
            query.Joins.Add(string.Format("INNER JOIN {0} ON {0}.{1} = {2}.{3}", 
                ServiceContractProvider.DataDefinitions.ServiceContractAssetsTable, 
                ServiceContractProvider.DataDefinitions.ServiceContractAssetsAssetIdentifier,
                DataDefinitions.Table,DataDefinitions.Identifier));
            query.CustomWhereCondition = String.Format("{0}.{1} = @serviceContractIdentifier",
                ServiceContractProvider.DataDefinitions.ServiceContractAssetsTable, 
                ServiceContractProvider.DataDefinitions.ServiceContractAssetsServiceContractIdentifierColumn.Name);
            // The parameter is added to the shared data-access service before LoadCollection runs
            // the statement, and cleared after it.
            try
            {
                DataAccessService.AddParameter("@serviceContractIdentifier",
                    ServiceContractProvider.DataDefinitions.ServiceContractAssetsServiceContractIdentifierColumn, serviceContract.Identifier);
                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

		#endregion
	}
}

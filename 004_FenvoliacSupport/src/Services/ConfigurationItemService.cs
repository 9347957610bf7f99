/*
 * Loads, saves and deletes ConfigurationItem entities. Get reads an item through
 * ConfigurationItemProvider and then fills its referenced entities and collections. Which parts
 * are fetched or written depends on the item's load span: each part has a State (Loaded or Dirty)
 * and Load or LoadProperties flags. Save validates the dirty fields and inserts or updates the row
 * inside a provider block that also writes an audit history entry. After that block it saves each
 * dirty collection and reconciles the stored relationship maps, then resets the dirty states.
 * Delete and SaveItemsForContainer also go through ConfigurationItemProvider, and each provider is
 * disposed as soon as its work is done.
 */
using System;
using Fenvolia;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Contains business logic for <see cref="ConfigurationItem" /> entities.
	/// This class cannot be inherited.
	/// </summary>
	public class ConfigurationItemService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// The private constructor means no instance can be created from outside, so every member
		/// is used statically.
		/// </summary>
		private ConfigurationItemService()
		{
		}        

		#endregion

		#region Methods

		/// <summary>
		/// Gets a ConfigurationItem with a specified identifier.
		/// </summary>
		/// <param name="identifier">The ConfigurationItem's identifier.</param>
		/// <param name="loadSpan">Defines the aspects of the ConfigurationItem that must laoded.</param>
		/// <returns>The ConfigurationItem.</returns>
		public static ConfigurationItem Get(int identifier, ConfigurationItemLoadSpan loadSpan)
		{
			// Both arguments are checked before any provider is opened, so bad input never reaches
			// the data layer.
			ServiceBase.ValidateIdentifier(identifier);
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			ConfigurationItem configurationItem = null;

			// The using block disposes the provider before any sub-entity fill runs; each Fill
			// call below goes through its own service.
			using (ConfigurationItemProvider provider = new ConfigurationItemProvider())
			{
				configurationItem = provider.Get(identifier, loadSpan);
			}

			// The same rule guards every referenced entity: it is filled only when its part of the
			// span was loaded, the referenced entity is not new (it exists in storage), and the
			// span asks for its properties. For example, a loaded Type whose LoadProperties is
			// false keeps only what the provider read.
			if (configurationItem.LoadSpan.Type.State == LoadSpanState.Loaded &&
				!configurationItem.Type.IsNew &&
				configurationItem.LoadSpan.Type.LoadProperties)
			{
				ConfigurationItemTypeService.Fill(configurationItem.Type);
			}

			if (configurationItem.LoadSpan.Status.State == LoadSpanState.Loaded &&
				!configurationItem.Status.IsNew &&
				configurationItem.LoadSpan.Status.LoadProperties)
			{
				ConfigurationItemStatusService.Fill(configurationItem.Status);
			}

			// PrimaryCustomerOwner, CustomerVendor and AssociatedCustomer all go through
			// CustomerService, and the rep and company references share services in the same way;
			// only the span part decides which ones run.
			if (configurationItem.LoadSpan.PrimaryCustomerOwner.State == LoadSpanState.Loaded &&
				!configurationItem.PrimaryCustomerOwner.IsNew &&
				configurationItem.LoadSpan.PrimaryCustomerOwner.LoadProperties)
			{
				CustomerService.Fill(configurationItem.PrimaryCustomerOwner);
			}

			if (configurationItem.LoadSpan.PrimaryRepOwner.State == LoadSpanState.Loaded &&
				!configurationItem.PrimaryRepOwner.IsNew &&
				configurationItem.LoadSpan.PrimaryRepOwner.LoadProperties)
			{
				SupportRepresentativeService.Fill(configurationItem.PrimaryRepOwner);
			}

			if (configurationItem.LoadSpan.CustomerVendor.State == LoadSpanState.Loaded &&
				!configurationItem.CustomerVendor.IsNew &&
				configurationItem.LoadSpan.CustomerVendor.LoadProperties)
			{
				CustomerService.Fill(configurationItem.CustomerVendor);
			}

			if (configurationItem.LoadSpan.CompanyVendor.State == LoadSpanState.Loaded &&
				!configurationItem.CompanyVendor.IsNew &&
				configurationItem.LoadSpan.CompanyVendor.LoadProperties)
			{
				CompanyService.Fill(configurationItem.CompanyVendor);
			}

			if (configurationItem.LoadSpan.RepVendor.State == LoadSpanState.Loaded &&
				!configurationItem.RepVendor.IsNew &&
				configurationItem.LoadSpan.RepVendor.LoadProperties)
			{
				SupportRepresentativeService.Fill(configurationItem.RepVendor);
			}

			if (configurationItem.LoadSpan.AssociatedAsset.State == LoadSpanState.Loaded &&
				!configurationItem.AssociatedAsset.IsNew &&
				configurationItem.LoadSpan.AssociatedAsset.LoadProperties)
			{
				AssetService.Fill(configurationItem.AssociatedAsset);
			}

			if (configurationItem.LoadSpan.AssociatedCustomer.State == LoadSpanState.Loaded &&
				!configurationItem.AssociatedCustomer.IsNew &&
				configurationItem.LoadSpan.AssociatedCustomer.LoadProperties)
			{
				CustomerService.Fill(configurationItem.AssociatedCustomer);
			}

			if (configurationItem.LoadSpan.AssociatedCompany.State == LoadSpanState.Loaded &&
				!configurationItem.AssociatedCompany.IsNew &&
				configurationItem.LoadSpan.AssociatedCompany.LoadProperties)
			{
				CompanyService.Fill(configurationItem.AssociatedCompany);
			}

			if (configurationItem.LoadSpan.AssociatedRep.State == LoadSpanState.Loaded &&
				!configurationItem.AssociatedRep.IsNew &&
				configurationItem.LoadSpan.AssociatedRep.LoadProperties)
			{
				SupportRepresentativeService.Fill(configurationItem.AssociatedRep);
			}

			if (configurationItem.LoadSpan.IntegrationDefinition.State == LoadSpanState.Loaded &&
				!configurationItem.IntegrationDefinition.IsNew &&
				configurationItem.LoadSpan.IntegrationDefinition.LoadProperties)
			{
				ConfigurationItemIntegrationDefinitionService.Fill(configurationItem.IntegrationDefinition);
			}

			// Collections are loaded when their Load flag is set, whatever their State. Each
			// assignment sits between SetLoadingStatus(true) and SetLoadingStatus(false), and the
			// same pattern is used for every collection in this class.
			if (configurationItem.LoadSpan.OtherCustomersToNotify.Load)
			{
				configurationItem.SetLoadingStatus(true);
				configurationItem.OtherCustomersToNotify = CustomerCollectionService.GetOthersToNotify(configurationItem, configurationItem.LoadSpan.OtherCustomersToNotify);
				configurationItem.SetLoadingStatus(false);
			}

			if (configurationItem.LoadSpan.OtherRepsToNotify.Load)
			{
				configurationItem.SetLoadingStatus(true);
				configurationItem.OtherRepsToNotify = SupportRepresentativeCollectionService.GetOthersToNotify(configurationItem, configurationItem.LoadSpan.OtherRepsToNotify);
				configurationItem.SetLoadingStatus(false);
			}

			if (configurationItem.LoadSpan.Relationships.Load)
			{
				// Two filters, one on the parent identifier and one on the child identifier,
				// select the maps in which this item appears on either side.
				EntityQuery query = new EntityQuery();
				query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "ParentConfigurationItem.Identifier", EntityQuery.SearchFilterCondition.Is, configurationItem.Identifier));
				query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "ChildConfigurationItem.Identifier", EntityQuery.SearchFilterCondition.Is, configurationItem.Identifier));

				configurationItem.SetLoadingStatus(true);
				configurationItem.Relationships = ConfigurationItemRelationshipMapCollectionService.Get(query, configurationItem.LoadSpan.Relationships);
				configurationItem.SetLoadingStatus(false);

				// Each loaded map records the item it was loaded for, since a map alone only knows
				// its parent and child.
				foreach (ConfigurationItemRelationshipMap map in configurationItem.Relationships)
				{
					map.CurrentConfigurationItem = configurationItem;
				}
			}

			if (configurationItem.LoadSpan.Groups.Load)
			{
				configurationItem.SetLoadingStatus(true);
				configurationItem.Groups = GroupCollectionService.GetGroupsForMember(configurationItem, configurationItem.LoadSpan.Groups);
				configurationItem.SetLoadingStatus(false);
			}
			return configurationItem;
		}

		/// <summary>
		/// Fills an empty ConfigurationItem.
		/// </summary>
		/// <remarks>
		/// This method exists because entities are excluded from serialization for
		/// Remoting.  The client must be able to retrieve an object not including
		/// sub-entities and then be able to request that we fill that object on demand.
		/// </remarks>
		/// <param name="configurationItem">The ConfigurationItem to fill.</param>
		internal static void Fill(ConfigurationItem configurationItem)
		{
			// The third argument is omitted here, unlike in Save, so validation may differ from
			// Save's.
			ServiceBase.ValidateEntity(configurationItem, "configurationItem");

			// The top-level LoadProperties flag gates the whole fill: with it false, the call does
			// nothing.
			if (configurationItem.LoadSpan.LoadProperties)
			{
				using (ConfigurationItemProvider provider = new ConfigurationItemProvider())
				{
					provider.Fill(configurationItem);
				}

				// Collections whose State is Dirty are skipped, so edits the client made in memory
				// are not replaced by the stored rows. The same check guards the other three
				// collections.
				if (configurationItem.LoadSpan.OtherCustomersToNotify.Load &&
					configurationItem.LoadSpan.OtherCustomersToNotify.State != LoadSpanState.Dirty)
				{
					configurationItem.SetLoadingStatus(true);
					configurationItem.OtherCustomersToNotify = CustomerCollectionService.GetOthersToNotify(configurationItem, configurationItem.LoadSpan.OtherCustomersToNotify);
					configurationItem.SetLoadingStatus(false);
				}

				if (configurationItem.LoadSpan.OtherRepsToNotify.Load &&
					configurationItem.LoadSpan.OtherRepsToNotify.State != LoadSpanState.Dirty)
				{
					configurationItem.SetLoadingStatus(true);
					configurationItem.OtherRepsToNotify = SupportRepresentativeCollectionService.GetOthersToNotify(configurationItem, configurationItem.LoadSpan.OtherRepsToNotify);
					configurationItem.SetLoadingStatus(false);
				}

				if (configurationItem.LoadSpan.Relationships.Load &&
					configurationItem.LoadSpan.Relationships.State != LoadSpanState.Dirty)
				{					
					// This is the same parent-or-child query used in Get.
					EntityQuery query = new EntityQuery();
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "ParentConfigurationItem.Identifier", EntityQuery.SearchFilterCondition.Is, configurationItem.Identifier));
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "ChildConfigurationItem.Identifier", EntityQuery.SearchFilterCondition.Is, configurationItem.Identifier));

					configurationItem.SetLoadingStatus(true);
					configurationItem.Relationships = ConfigurationItemRelationshipMapCollectionService.Get(query, configurationItem.LoadSpan.Relationships);
					configurationItem.SetLoadingStatus(false);

					foreach (ConfigurationItemRelationshipMap map in configurationItem.Relationships)
					{
						map.CurrentConfigurationItem = configurationItem;
					}
				}

				if (configurationItem.LoadSpan.Groups.Load &&
					configurationItem.LoadSpan.Groups.State != LoadSpanState.Dirty)
				{
					configurationItem.SetLoadingStatus(true);
					configurationItem.Groups = GroupCollectionService.GetGroupsForMember(configurationItem, configurationItem.LoadSpan.Groups);
					configurationItem.SetLoadingStatus(false);
				}
			}
		}

		/// <summary>
		/// Saves the specified configurationItem.
		/// </summary>
		/// <remarks>
		/// This method either inserts or updates a configurationItem,
		/// depending on the value of configurationItem.IsNew.
		/// </remarks>
		/// <param name="configurationItem">The ConfigurationItem to save.</param>
		public static void Save(ConfigurationItem configurationItem)
		{
			// The third argument is passed as false here, unlike in Fill and Delete.
			ServiceBase.ValidateEntity(configurationItem, "configurationItem", false);

			// When no part of the span is dirty, the method returns without touching the database
			// and without writing an audit entry.
			if (!configurationItem.LoadSpan.IsDirty)
			{
				return;
			}

			// The duplicate check runs for new items and, through the rule below, for any item
			// whose Name changed.
			bool checkForDuplicates = configurationItem.IsNew;
			ConfigurationItem duplicateEntity = null;

			// A new item must have Name, Guid, Source and Type assigned, meaning their span states
			// are Dirty. For example, a new item with only Name and Guid set fails here with the
			// argument name "Source".
			if (configurationItem.IsNew && (configurationItem.LoadSpan.Name.State != LoadSpanState.Dirty))
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "configurationItem.Name");
			}

			// A changed Name must be neither null nor empty; a null Name raises
			// ArgumentNullException and "" raises ArgumentOutOfRangeException.
			if (configurationItem.LoadSpan.Name.State == LoadSpanState.Dirty)
			{
				if (configurationItem.Name == null)
				{
					throw new ArgumentNullException("configurationItem.Name", "The parameter cannot be null.");
				}

				if (configurationItem.Name == string.Empty)
				{
					throw new ArgumentOutOfRangeException("configurationItem.Name", configurationItem.Name, "The value is not valid.");
				}
			}

			if (configurationItem.LoadSpan.Name.State == LoadSpanState.Dirty)
			{
				checkForDuplicates = true;
			}

			if (configurationItem.IsNew && (configurationItem.LoadSpan.Guid.State != LoadSpanState.Dirty))
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "configurationItem.Guid");
			}

			// Guid.Empty is rejected whenever the Guid was assigned, for new and existing items
			// alike.
			if ((configurationItem.LoadSpan.Guid.State == LoadSpanState.Dirty) && (configurationItem.Guid == Guid.Empty))
			{
				throw new ArgumentOutOfRangeException("configurationItem.Guid", configurationItem.Guid, "The value is not valid.");
			}

			if (configurationItem.IsNew && (configurationItem.LoadSpan.Source.State != LoadSpanState.Dirty))
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Source");
			}

			// A Source of -1 is rejected as an invalid assigned value.
			if ((configurationItem.LoadSpan.Source.State == LoadSpanState.Dirty) && (configurationItem.Source == -1))
			{
				throw new ArgumentOutOfRangeException("configurationItem.Source", configurationItem.Source, "The value is not valid.");
			}

			if (configurationItem.IsNew && (configurationItem.LoadSpan.Type.State != LoadSpanState.Dirty))
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Type");
			}

			if (configurationItem.LoadSpan.Type.State == LoadSpanState.Dirty)
			{
				if (configurationItem.Type == null)
				{
					throw new ArgumentNullException("configurationItem.Type", "The parameter cannot be null.");
				}

				// The Type must already exist in storage; a new Type is rejected, since this
				// method never saves it.
				if (configurationItem.Type.IsNew)
				{
					throw new ArgumentOutOfRangeException("configurationItem.Type", configurationItem.Type, "The value is not valid.");
				}
			}

			// Each dirty collection must be non-null, because the save steps after the provider
			// block iterate or persist it.
			if ((configurationItem.LoadSpan.OtherCustomersToNotify.State == LoadSpanState.Dirty) && (configurationItem.OtherCustomersToNotify == null))
			{
				throw new ArgumentNullException("configurationItem.OtherCustomersToNotify", "The parameter cannot be null.");
			}

			if ((configurationItem.LoadSpan.OtherRepsToNotify.State == LoadSpanState.Dirty) && (configurationItem.OtherRepsToNotify == null))
			{
				throw new ArgumentNullException("configurationItem.OtherRepsToNotify", "The parameter cannot be null.");
			}

			if ((configurationItem.LoadSpan.Relationships.State == LoadSpanState.Dirty) && (configurationItem.Relationships == null))
			{
				throw new ArgumentNullException("configurationItem.Relationships", "The parameter cannot be null.");
			}

			if ((configurationItem.LoadSpan.Groups.State == LoadSpanState.Dirty) && (configurationItem.Groups == null))
			{
				throw new ArgumentNullException("configurationItem.Groups", "The parameter cannot be null.");
			}

			// Before the row is written, every map with no current item, or a new one, is pointed
			// at this item.
			if (configurationItem.LoadSpan.Relationships.State == LoadSpanState.Dirty)
			{
				foreach (ConfigurationItemRelationshipMap relationshipMap in configurationItem.Relationships)
				{
					if (relationshipMap.CurrentConfigurationItem == null || relationshipMap.CurrentConfigurationItem.IsNew)
					{
						relationshipMap.CurrentConfigurationItem = configurationItem;
					}
				}
			}

			ConfigurationItemProvider provider = new ConfigurationItemProvider();
			try
			{
				// Custom span states are updated before the audit text is built from the item.
				configurationItem.LoadSpan.UpdateCustomLoadSpanStatesForAudit();

				// The audit record is prepared before the insert or update. Its ConfigurationItem
				// link is set only afterwards, once an inserted item has its identifier.
				ConfigurationItemAuditHistory ciah = new ConfigurationItemAuditHistory(0, new ConfigurationItemAuditHistoryLoadSpan(true));
				ciah.CreatedDate = DateTime.Now;
				ciah.Entry = AuditService.Audit(configurationItem);

				//find data entry rep
				SupportRepresentativeLoadSpan lsRep = new SupportRepresentativeLoadSpan(false);
				lsRep.DisplayName.Load = true;
				try
				{
					// If reading the current representative throws, the audit owner falls back to
					// a representative with identifier 0 instead of failing the save.
					ciah.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, lsRep);
				}
				catch (Exception)
				{
					ciah.Owner = new SupportRepresentative(0, lsRep);
				}

				if (checkForDuplicates)
				{
					// Name is flagged for loading before the duplicate lookup, and the lookup uses
					// a span with nothing loaded.
					configurationItem.LoadSpan.Name.Load = true;
					ConfigurationItemLoadSpan ls = new ConfigurationItemLoadSpan(false);
					duplicateEntity = provider.GetDuplicateEntity(configurationItem, ls);
				}

				// A duplicate stops the save before any insert or update. The exception carries
				// the Name in its Parameters, and the finally block still disposes the provider.
				if (duplicateEntity != null)
				{
					DuplicateEntryException exception = new DuplicateEntryException("Duplicate entry found.");
					exception.Parameters.Add("Name", configurationItem.Name.ToString());

					throw exception;
				}
				else
				{
					// IsNew alone picks insert or update; the earlier required-field checks apply
					// only to the insert path.
					if (configurationItem.IsNew)
					{
						provider.Insert(configurationItem);
					}
					else
					{
						provider.Update(configurationItem);
					}
				}

				ciah.ConfigurationItem = new ConfigurationItem(configurationItem.Identifier);
				// An empty or null audit entry is not saved, so a save with no auditable change
				// leaves no history row.
				if (!string.IsNullOrEmpty(ciah.Entry))
				{
					ConfigurationItemAuditHistoryService.Save(ciah);
				}
			}
			finally
			{
				if (provider != null)
				{
					provider.Dispose();
				}
			}

			// Collections are saved after the provider block, so a newly inserted item already has
			// the identifier these services need.
			if (configurationItem.LoadSpan.OtherCustomersToNotify.State == LoadSpanState.Dirty)
			{						
				CustomerService.SaveOthersToNotify(configurationItem);
			}

			if (configurationItem.LoadSpan.OtherRepsToNotify.State == LoadSpanState.Dirty)
			{
				SupportRepresentativeService.SaveOthersToNotify(configurationItem);
			}

			if (configurationItem.LoadSpan.Relationships.State == LoadSpanState.Dirty)
			{
				foreach (ConfigurationItemRelationshipMap map in configurationItem.Relationships)
				{
					// Each dirty map must refer to at least one stored item. A side that is still
					// new is replaced with a reference built from this item's identifier, so a map
					// created before the item existed points at the saved row.
					if (map.ParentConfigurationItem.IsNew && map.ChildConfigurationItem.IsNew)
					{
						throw new ArgumentOutOfRangeException("The parent and child configuration item of a relationship cannot both be new.");
					}
					else if (map.ParentConfigurationItem.IsNew)
					{
						map.ParentConfigurationItem = new ConfigurationItem(configurationItem.Identifier);
					}
					else if (map.ChildConfigurationItem.IsNew)
					{
						map.ChildConfigurationItem = new ConfigurationItem(configurationItem.Identifier);
					}

					if (map.CurrentConfigurationItem == null || map.CurrentConfigurationItem.IsNew)
					{
						map.CurrentConfigurationItem = configurationItem;
					}
				}

				// SaveRelationships compares these prepared maps with the stored ones.
				SaveRelationships(configurationItem);
			}

			if (configurationItem.LoadSpan.Groups.State == LoadSpanState.Dirty)
			{
				GroupService.SaveGroupsForMember(configurationItem);
			}

			// Dirty states are reset only after every write above has succeeded. If a step throws,
			// the span stays dirty.
			ServiceBase.UpdateDirtyLoadSpanStatuses(configurationItem.LoadSpan);
		}

		/// <summary>
		/// Saves the relationships.
		/// </summary>
		/// <param name="configurationItem">The configuration item.</param>
		private static void SaveRelationships(ConfigurationItem configurationItem)
		{
            // The stored maps are read with a narrow span: the relationship labels and both item
            // names, which the audit texts below use.
            EntityQuery query = new EntityQuery();
            query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "ParentConfigurationItem.Identifier", EntityQuery.SearchFilterCondition.Is, configurationItem.Identifier));
            query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "ChildConfigurationItem.Identifier", EntityQuery.SearchFilterCondition.Is, configurationItem.Identifier));
            ConfigurationItemRelationshipMapLoadSpan loadSpan = new ConfigurationItemRelationshipMapLoadSpan(false);
            loadSpan.Relationship.Label.Load = true;
            loadSpan.Relationship.OppositeLabel.Load = true;
            loadSpan.ChildConfigurationItem.Name.Load = true;
            loadSpan.ParentConfigurationItem.Name.Load = true;
            ConfigurationItemRelationshipMapCollection originals = ConfigurationItemRelationshipMapCollectionService.Get(query, loadSpan);

			// get a list of rows needing to be removed from the database
			ConfigurationItemRelationshipMapCollection deleteList = new ConfigurationItemRelationshipMapCollection();

            // Stored maps get their current item set first, and any that the in-memory collection
            // does not contain are queued for deletion. Membership is tested with Contains.
            foreach (ConfigurationItemRelationshipMap map in originals)
			{
                map.CurrentConfigurationItem = configurationItem;
				if (!configurationItem.Relationships.Contains(map))
				{
					deleteList.Add(map);
				}
			}

            // One timestamp and one owner are shared by every audit entry this call writes; the
            // owner falls back to identifier 0 as in Save.
            DateTime referenceTime = DateTime.Now;
            SupportRepresentative owner = null;
            {
                SupportRepresentativeLoadSpan lsRep = new SupportRepresentativeLoadSpan(false);
                lsRep.DisplayName.Load = true;
                try
                {
                    owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, lsRep);
                }
                catch
                {
                    owner = new SupportRepresentative(0, lsRep);
                }
            }

			// Each removed map is audited against the related item, then deleted and dropped from
			// originals. This leaves originals holding only the maps that survive, which the next
			// loop compares against.
			foreach (ConfigurationItemRelationshipMap map in deleteList)
			{
                //create audit history - deleted
                ConfigurationItemAuditHistory ci = new ConfigurationItemAuditHistory();
                ci.ConfigurationItem = new ConfigurationItem(map.ResolvedRelatedConfigurationItemIdentifier);
                ci.CreatedDate = referenceTime;
                ci.Owner = owner;
                ci.Entry = string.Format("- Removed from Relationships: {0} {1}", map.ResolvedCorrespondingRelationshipLabel, map.CurrentConfigurationItem.Name);
                ConfigurationItemAuditHistoryService.Save(ci);
				ConfigurationItemRelationshipMapService.Delete(map);
				originals.Remove(map);
			}

			// Maps absent from originals are new and are audited and saved; maps that already
			// exist are not saved again. For example, stored {A, B} with current {B, C} deletes A,
			// saves C and leaves B alone.
			foreach (ConfigurationItemRelationshipMap map in configurationItem.Relationships)
			{
				if (!originals.Contains(map))
				{
                    //create audit history - added
                    ConfigurationItemAuditHistory ci = new ConfigurationItemAuditHistory();
                    ci.ConfigurationItem = new ConfigurationItem(map.ResolvedRelatedConfigurationItemIdentifier);
                    ci.CreatedDate = referenceTime;
                    ci.Owner = owner;
                    ci.Entry = string.Format("- Added to Relationships: {0} {1}", map.ResolvedCorrespondingRelationshipLabel, map.CurrentConfigurationItem.Name);
                    ConfigurationItemAuditHistoryService.Save(ci);
					ConfigurationItemRelationshipMapService.Save(map);
				}
			}
		}


        /// <summary>
        /// Deletes the specified configurationItem.
        /// </summary>
        /// <remarks>
        /// A configurationItem that is "in use" cannot be deleted.
        /// Instead, we will mark the configurationItem as pending deletion.
        /// </remarks>
        /// <param name="configurationItem">The ConfigurationItem to delete.</param>
        public static void Delete(ConfigurationItem configurationItem)
		{
			// Validation happens before the provider is opened, and the same provider serves both
			// the delete and any fallback update.
			ServiceBase.ValidateEntity(configurationItem, "configurationItem");

			using (ConfigurationItemProvider provider = new ConfigurationItemProvider())
			{
				try
				{
					// When the delete hits a FenvoliaConstraintException, the item is flagged
					// PendingDeletion and updated instead of removed. Other exceptions propagate.
					provider.Delete(configurationItem);
				}
				catch (FenvoliaConstraintException)
				{
					configurationItem.LoadSpan.PendingDeletion.Load = true;

					// An item already pending deletion needs no further write.
					if (!configurationItem.PendingDeletion)
					{
						// The caller's span is set aside and a fresh span with nothing loaded is
						// used for the update. After the update, the original span is restored
						// with PendingDeletion marked Loaded, so the item reflects the stored
						// flag.
						ConfigurationItemLoadSpan originalLoadSpan = configurationItem.LoadSpan;
						configurationItem.SetLoadSpan(new ConfigurationItemLoadSpan(false));
						configurationItem.PendingDeletion = true;
						provider.Update(configurationItem);
						originalLoadSpan.PendingDeletion.Load = true;
						originalLoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
						configurationItem.SetLoadSpan(originalLoadSpan);
					}
				}
			}
		}

		/// <summary>
		/// Saves the config items for a given container.
		/// </summary>
		public static void SaveItemsForContainer(IConfigurationItemContainer container)
		{
			// The container is cast to EntityBase for validation, so a container that is not an
			// EntityBase reaches ValidateEntity as null.
			ServiceBase.ValidateEntity(container as EntityBase, "container");

			// The stored associations are read with an empty span, since only item identity is
			// needed for the comparison.
			ConfigurationItemCollection originals = ConfigurationItemCollectionService.GetConfigurationItemsForContainer(container, new ConfigurationItemLoadSpan(false));

			// save the items using a custom provider method that creates the
			// needed associations with the unique container id.
			ConfigurationItemCollection deleteList = new ConfigurationItemCollection();

			// Stored items missing from the container's current list are queued for removal,
			// tested with Contains.
			foreach (ConfigurationItem map in originals)
			{
				if (!container.AssociatedConfigurationItems.Contains(map))
				{
					deleteList.Add(map);
				}
			}

			// Removals run first and prune originals, so the add loop only adds items with no
			// stored association. For example, stored {X, Y} with current {Y, Z} removes X and
			// adds Z.
			ConfigurationItemProvider provider = new ConfigurationItemProvider();
			try
			{
				foreach (ConfigurationItem item in deleteList)
				{
					provider.RemoveAssociatedConfigurationItem(container, item);
					originals.Remove(item);
				}

				foreach (ConfigurationItem item in container.AssociatedConfigurationItems)
				{
					if (!originals.Contains(item))
					{
						provider.AddAssociatedConfigurationItem(container, item);
					}
				}
			}
			finally
			{
				if (provider != null)
				{
					((IDisposable)provider).Dispose();
				}
			}
		}

		#endregion		
	}
}

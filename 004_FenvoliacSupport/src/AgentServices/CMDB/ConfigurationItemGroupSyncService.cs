/*
 * Keeps configuration items in step with customer and support representative groups. For each
 * group of the chosen type that has its own configuration item, Execute sorts that item's links of
 * the configured relationship into matched links and orphans, and removes the orphans. It creates
 * an item from a template for each member that has none, links every member item not yet matched,
 * and saves the group item, with each group's writes in its own transaction.
 * CreateConfigurationItemFromTemplate copies template data into a new item, and
 * SaveNewConfigurationItem saves it under a numbered name on collision and writes an audit entry.
 */
#region

using System;
using System.Collections.Generic;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Data.Access;

#endregion

namespace Fenvolia.cSupport.AgentServices.CMDB
{
    public class ConfigurationItemGroupSyncService
    {
        /// <summary>
        /// Runs the customer pass, then the representative pass, each only when its configured
        /// template is not new; relationship and direction come from the same configuration. An
        /// exception from the customer pass also prevents the representative pass.
        /// </summary>
        public static void Execute()
        {
            if (!SysConfig.Agent.ConfigurationItemAutoCreateCustomerTemplate.IsNew)
            {
                Execute(ConfigurationItemAssociatedItemTypes.Customer, SysConfig.Agent.ConfigurationItemAutoCreateCustomerTemplate, SysConfig.Agent.ConfigurationItemGroupSyncCustomerRelationship, SysConfig.Agent.ConfigurationItemGroupSyncCustomerRelationshipIsParent);
            }

            if (!SysConfig.Agent.ConfigurationItemAutoCreateRepTemplate.IsNew)
            {
                Execute(ConfigurationItemAssociatedItemTypes.Representative, SysConfig.Agent.ConfigurationItemAutoCreateRepTemplate, SysConfig.Agent.ConfigurationItemGroupSyncRepRelationship, SysConfig.Agent.ConfigurationItemGroupSyncRepRelationshipIsParent);
            }
        }

        /// <summary>
        /// type chooses which member kind is synced; any other value only prepares load spans and
        /// the query. With useParentRelationship false, the group's item is the parent and each
        /// member item the child in the managed link; with true, the roles are reversed.
        /// </summary>
        public static void Execute(ConfigurationItemAssociatedItemTypes type, ConfigurationItem template, ConfigurationItemRelationship relationship, bool useParentRelationship)
        {
            // Label and OppositeLabel are marked for loading only when a relationship is given.
            if (relationship != null)
            {
                relationship.LoadSpan.Label.Load = true;
                relationship.LoadSpan.OppositeLabel.Load = true;
            }

            // The template is loaded in full, including its type's optional-field flags and its
            // relationships, because CreateConfigurationItemFromTemplate copies from all of these.
            template.LoadSpan.LoadAllProperties();
            template.LoadSpan.Type.OptionalFields.Load = true;
            template.LoadSpan.Relationships.LoadAllProperties();
            template.LoadSpan.Relationships.Relationship.Label.Load = true;
            template.LoadSpan.Relationships.Relationship.OppositeLabel.Load = true;
            template.LoadSpan.Relationships.ParentConfigurationItem.Name.Load = true;
            template.LoadSpan.Relationships.ChildConfigurationItem.Name.Load = true;

            // Loads the group item's relationships with both ends' names and their associated
            // customer and representative, which the classification below reads through
            // ResolvedRelatedConfigurationItem.
            var groupCILoadSpan = new ConfigurationItemLoadSpan(false)
                                      {
                                              Relationships
                                              = {
                                                      Relationship
                                                      = {Label = {Load = true}, OppositeLabel = {Load = true}},
                                                      ParentConfigurationItem
                                                      = {Name = {Load = true}, AssociatedCustomer = {Load = true}, AssociatedRep = {Load = true}},
                                                      ChildConfigurationItem
                                                      = {
                                                              Name = {Load = true}, AssociatedCustomer = {Load = true},
                                                              AssociatedRep = {Load = true}
                                                      }
                                              }
                                      };

            // only flush name field to update when customer is a member of a group and a related ci needs to be added to parent ci
            var memberCILoadSpan = new ConfigurationItemLoadSpan(false) {Name = {Load = true}};

            // Get all groups that have an associated configuration item
            var query = new EntityQuery();
            // Restricts the query to groups that have an associated configuration item; the group
            // type criterion is added to the same query below, and both are AND filters.
            var filter = new EntityQuery.SearchFilterCriteria
                             {
                                     IsAndFilter = true,
                                     PropertyName = "AssociatedConfigurationItem.Identifier",
                                     Condition
                                     = EntityQuery.SearchFilterCondition.IsNotDBNull
                             };

            query.SearchFilters.Add(filter);

            // Initialize variables
            ConfigurationItem parentConfigurationItem = null;
            ConfigurationItem tempConfigurationItem = null;
            ConfigurationItemRelationshipMap tempRelationship = null;
            // These lists and the flag are declared once and reused for every group; the lists are
            // cleared at the start of each group.
            List<ConfigurationItem> orphanConfigurationItems = new List<ConfigurationItem>();
            List<ConfigurationItem> matchedConfigurationItems = new List<ConfigurationItem>();
            bool relationshipsChanged = false;

            if (type == ConfigurationItemAssociatedItemTypes.Customer)
            {
                #region Customers

                // Loads each customer group's name, its customer members with their names and
                // associated item names, and the group's own associated item.
                var groupLoadSpan = new GroupLoadSpan(false)
                                        {
                                                DisplayName = {Load = true},
                                                CustomerMembers
                                                = {
                                                        DisplayName = {Load = true},
                                                        AssociatedConfigurationItem = {Name = {Load = true}}
                                                },
                                                AssociatedConfigurationItem = {Load = true}
                                        };

                var searchFilterCriteria = new EntityQuery.SearchFilterCriteria
                                               {
                                                       IsAndFilter = true, PropertyName = "GroupType",
                                                       Condition = EntityQuery.SearchFilterCondition.Is
                                               };

                // Value is set after construction, and the criterion then narrows the query to
                // customer groups.
                searchFilterCriteria.Value = GroupTypes.Customer;
                query.SearchFilters.Add(searchFilterCriteria);

                GroupCollection groups = GroupCollectionService.Get(query, groupLoadSpan);

                foreach (Group group in groups)
                {
                    // reset variables per group
                    orphanConfigurationItems.Clear();
                    matchedConfigurationItems.Clear();

                    // get the ci associated with the group
                    parentConfigurationItem = ConfigurationItemService.Get(group.AssociatedConfigurationItem.Identifier, groupCILoadSpan);

                    // Only links whose Relationship equals the configured one are classified;
                    // other links on the group item are left alone. Example with
                    // useParentRelationship false: a link where the group item is the parent and
                    // the child's customer is a member is matched. A link to an item with no
                    // customer, a customer outside the group, or the group item as child becomes
                    // an orphan.
                    foreach (var configurationItemRelationshipMap in parentConfigurationItem.Relationships)
                    {
                        if ((configurationItemRelationshipMap.Relationship == relationship))
                        {
                            if (configurationItemRelationshipMap.ResolvedRelatedConfigurationItem.AssociatedCustomer.IsNew)
                            {
                                orphanConfigurationItems.Add(configurationItemRelationshipMap.ResolvedRelatedConfigurationItem); // there is no associated customer, so get this ci out of here...
                            }
                            else if (!group.CustomerMembers.Contains(configurationItemRelationshipMap.ResolvedRelatedConfigurationItem.AssociatedCustomer))
                            {
                                orphanConfigurationItems.Add(configurationItemRelationshipMap.ResolvedRelatedConfigurationItem); // this agent is in control, and anything that doesn't have a matching customer groups is bogus...
                            }
                            // determine if this relationship is how it should be
                            else if ((relationship != configurationItemRelationshipMap.Relationship) ||
                                     ((!useParentRelationship && (parentConfigurationItem != configurationItemRelationshipMap.ParentConfigurationItem)) ||
                                      (useParentRelationship && (parentConfigurationItem != configurationItemRelationshipMap.ChildConfigurationItem))))
                            {
                                // if the ci is already a member of the group, but has the wrong relationships, those need to be removed and a new relationship between the parent and the new ci needs to be created. This takes care old 
                                // ci's that may have been created in response to old ci relationship settings. 
                                orphanConfigurationItems.Add(configurationItemRelationshipMap.ResolvedRelatedConfigurationItem);
                            }
                            else
                            {
                                // Matched items already have a correct link, so the member loop
                                // below does not add another.
                                matchedConfigurationItems.Add(configurationItemRelationshipMap.ResolvedRelatedConfigurationItem);
                            }
                        }
                    }

                    // Each orphan entry removes at most one link: the first with that related
                    // identifier and relationship that is for an unmatched item or runs in the
                    // wrong direction. An index of -1 means no such link remains. Removal only
                    // changes the in-memory collection; it is written when the group item is saved
                    // inside the transaction.
                    foreach (var itemToRemove in orphanConfigurationItems)
                    {
                        var index = parentConfigurationItem.Relationships.FindIndex(map => map.ResolvedRelatedConfigurationItemIdentifier == itemToRemove.Identifier && map.Relationship == relationship &&
                            (!matchedConfigurationItems.Contains(itemToRemove) || (!useParentRelationship && (parentConfigurationItem != map.ParentConfigurationItem)) || (useParentRelationship && (parentConfigurationItem != map.ChildConfigurationItem))));

                        if (index > -1)
                        {
                            parentConfigurationItem.Relationships.RemoveAt(index);
                            relationshipsChanged = true;
                        }
                    }

                    // save relationship removals now...
                    // create new ci's as needed
                    try
                    {
                        // One transaction per group covers the new item saves, member saves and
                        // the group item save; the commit makes that group's changes permanent
                        // before the next group starts.
                        TransactionManager.BeginTransaction();
                        foreach (Customer customer in group.CustomerMembers)
                        {
                            // A member without an item gets one built from the template and named
                            // after the member. The item is saved with collision handling, then
                            // assigned to the member, which is saved too.
                            if (customer.AssociatedConfigurationItem.IsNew)
                            {
                                tempConfigurationItem = CreateConfigurationItemFromTemplate(template);
                                // The new item references the customer by identifier, with its
                                // display name marked for loading.
                                tempConfigurationItem.AssociatedCustomer = new Customer(customer.Identifier);
                                tempConfigurationItem.AssociatedCustomer.LoadSpan.DisplayName.Load = true;
                                tempConfigurationItem.Name = customer.DisplayName;

                                SaveNewConfigurationItem(tempConfigurationItem);

                                // Because the new item is assigned here, the matched check that
                                // follows finds it unmatched, so it gets linked in the same pass.
                                customer.AssociatedConfigurationItem = tempConfigurationItem;
                                CustomerService.Save(customer);
                            }

                            // if these ci's are not already members of the group, they need to be brought into the fold
                            if (!matchedConfigurationItems.Contains(customer.AssociatedConfigurationItem))
                            {
                                // A separate instance refers to the group item by identifier,
                                // loading only its name, and forms the group's end of the new
                                // link.
                                var newConfigurationItem = new ConfigurationItem(parentConfigurationItem.Identifier, memberCILoadSpan);
                                tempRelationship = new ConfigurationItemRelationshipMap();

                                // With useParentRelationship true the member item is the parent
                                // and the group item the child; otherwise the group item is the
                                // parent.
                                if (useParentRelationship)
                                {
                                    tempRelationship.ChildConfigurationItem = newConfigurationItem;
                                    tempRelationship.ParentConfigurationItem = customer.AssociatedConfigurationItem;
                                }
                                else
                                {
                                    tempRelationship.ChildConfigurationItem = customer.AssociatedConfigurationItem;
                                    tempRelationship.ParentConfigurationItem = newConfigurationItem;
                                }

                                tempRelationship.Relationship = relationship;
                                parentConfigurationItem.Relationships.Add(tempRelationship);
                                relationshipsChanged = true;
                            }
                        }

                        // The group item is saved only when a link was removed or added; the save
                        // carries both the removals and the new links.
                        if (relationshipsChanged)
                        {
                            ConfigurationItemService.Save(parentConfigurationItem);
                        }

                        TransactionManager.ActiveTransaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        // Rolls back only while a transaction is still active, then rethrows, so a
                        // failure in one group ends the run and groups already committed keep
                        // their changes.
                        if (TransactionManager.InTransaction)
                        {
                            TransactionManager.ActiveTransaction.Rollback(ex);
                        }

                        throw;
                    }
                }

                #endregion Customers
            }
            else if (type == ConfigurationItemAssociatedItemTypes.Representative)
            {
                #region Reps

                // Same steps as the customer pass, with support representative groups,
                // SupportRepMembers and AssociatedRep in place of customers.
                var groupLoadSpan = new GroupLoadSpan(false)
                                        {
                                                DisplayName = {Load = true},
                                                SupportRepMembers
                                                = {
                                                        DisplayName = {Load = true},
                                                        AssociatedConfigurationItem = {Name = {Load = true}}
                                                },
                                                AssociatedConfigurationItem = {Load = true}
                                        };

                var searchFilterCriteria = new EntityQuery.SearchFilterCriteria
                                               {
                                                       IsAndFilter = true, PropertyName = "GroupType",
                                                       Condition = EntityQuery.SearchFilterCondition.Is
                                               };

                searchFilterCriteria.Value = GroupTypes.SupportRepresentative;
                query.SearchFilters.Add(searchFilterCriteria);

                GroupCollection groups = GroupCollectionService.Get(query, groupLoadSpan);

                foreach (Group group in groups)
                {
                    // reset variables per group
                    orphanConfigurationItems.Clear();
                    matchedConfigurationItems.Clear();

                    // get the ci associated with the group
                    parentConfigurationItem = ConfigurationItemService.Get(group.AssociatedConfigurationItem.Identifier, groupCILoadSpan);

                    foreach (var configurationItemRelationshipMap in parentConfigurationItem.Relationships)
                    {
                        if ((configurationItemRelationshipMap.Relationship == relationship))
                        {
                            // Orphans here are items with no associated representative, a
                            // representative outside the group, or a link in the wrong direction.
                            if (configurationItemRelationshipMap.ResolvedRelatedConfigurationItem.AssociatedRep.IsNew)
                            {
                                orphanConfigurationItems.Add(configurationItemRelationshipMap.ResolvedRelatedConfigurationItem); // there is no associated rep, so get this ci out of here...
                            }
                            else if (!group.SupportRepMembers.Contains(configurationItemRelationshipMap.ResolvedRelatedConfigurationItem.AssociatedRep))
                            {
                                orphanConfigurationItems.Add(configurationItemRelationshipMap.ResolvedRelatedConfigurationItem); // this agent is in control, and anything that doesn't have a matching rep groups is bogus...
                            }
                            // determine if this relationship is how it should be
                            else if ((relationship != configurationItemRelationshipMap.Relationship) ||
                                     ((!useParentRelationship && (parentConfigurationItem != configurationItemRelationshipMap.ParentConfigurationItem)) ||
                                      (useParentRelationship && (parentConfigurationItem != configurationItemRelationshipMap.ChildConfigurationItem))))
                            {
                                // if the ci is already a member of the group, but has the wrong relationships, those need to be removed and a new relationship between the parent and the new ci needs to be created. This takes care old 
                                // ci's that may have been created in response to old ci relationship settings. 
                                orphanConfigurationItems.Add(configurationItemRelationshipMap.ResolvedRelatedConfigurationItem);
                            }
                            else
                            {
                                matchedConfigurationItems.Add(configurationItemRelationshipMap.ResolvedRelatedConfigurationItem);
                            }
                        }
                    }

                    // Removes at most one matching link per orphan entry, as in the customer pass,
                    // and only in memory until the group item is saved.
                    foreach (var itemToRemove in orphanConfigurationItems)
                    {
                        var index = parentConfigurationItem.Relationships.FindIndex(map => map.ResolvedRelatedConfigurationItemIdentifier == itemToRemove.Identifier && map.Relationship == relationship &&
                            (!matchedConfigurationItems.Contains(itemToRemove) || (!useParentRelationship && (parentConfigurationItem != map.ParentConfigurationItem)) || (useParentRelationship && (parentConfigurationItem != map.ChildConfigurationItem))));

                        if (index > -1)
                        {
                            parentConfigurationItem.Relationships.RemoveAt(index);
                            relationshipsChanged = true;
                        }
                    }

                    // save relationship removals now...
                    // create new ci's as needed
                    try
                    {
                        // Per-group transaction as in the customer pass; a new representative item
                        // is saved before the representative and before the group item.
                        TransactionManager.BeginTransaction();
                        foreach (SupportRepresentative rep in group.SupportRepMembers)
                        {
                            if (rep.AssociatedConfigurationItem.IsNew)
                            {
                                tempConfigurationItem = CreateConfigurationItemFromTemplate(template);
                                tempConfigurationItem.AssociatedRep = new SupportRepresentative(rep.Identifier);
                                tempConfigurationItem.AssociatedRep.LoadSpan.DisplayName.Load = true;
                                tempConfigurationItem.Name = rep.DisplayName;

                                SaveNewConfigurationItem(tempConfigurationItem);

                                rep.AssociatedConfigurationItem = tempConfigurationItem;
                                SupportRepresentativeService.Save(rep);
                            }

                            // if these ci's are not already members of the group, they need to be brought into the fold
                            if (!matchedConfigurationItems.Contains(rep.AssociatedConfigurationItem))
                            {
                                // Group end of the new link, referenced by identifier with only
                                // its name loaded.
                                var newConfigurationItem = new ConfigurationItem(parentConfigurationItem.Identifier, memberCILoadSpan);
                                tempRelationship = new ConfigurationItemRelationshipMap();

                                if (useParentRelationship)
                                {
                                    tempRelationship.ChildConfigurationItem = newConfigurationItem;
                                    tempRelationship.ParentConfigurationItem = rep.AssociatedConfigurationItem;
                                }
                                else
                                {
                                    tempRelationship.ChildConfigurationItem = rep.AssociatedConfigurationItem;
                                    tempRelationship.ParentConfigurationItem = newConfigurationItem;
                                }

                                tempRelationship.Relationship = relationship;
                                parentConfigurationItem.Relationships.Add(tempRelationship);
                                relationshipsChanged = true;
                            }
                        }

                        if (relationshipsChanged)
                        {
                            ConfigurationItemService.Save(parentConfigurationItem);
                        }

                        TransactionManager.ActiveTransaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        // On failure the active transaction is rolled back and the exception
                        // rethrown, ending the run.
                        if (TransactionManager.InTransaction)
                        {
                            TransactionManager.ActiveTransaction.Rollback(ex);
                        }

                        throw;
                    }
                }

                #endregion Reps
            }
        }

        #region Private Methods

        /// <summary>
        /// Builds an unsaved item from the template with a fresh Guid and Sync as its source; Name
        /// is not set here, so callers assign it before saving. The type is referenced by
        /// identifier with its name loaded, and description, notify lists and groups are merged
        /// from the template.
        /// </summary>
        private static ConfigurationItem CreateConfigurationItemFromTemplate(ConfigurationItem template)
        {
            var typeLoadSpan = new ConfigurationItemTypeLoadSpan();
            typeLoadSpan.Name.Load = true;

            var newConfigurationItem = new ConfigurationItem();
            newConfigurationItem.Guid = Guid.NewGuid();
            newConfigurationItem.Source = ConfigurationItemSource.Sync; // this is a ci created from a sync
            newConfigurationItem.Type = new ConfigurationItemType(template.Type.Identifier, typeLoadSpan);
            newConfigurationItem.Description = template.Description;
            newConfigurationItem.OtherCustomersToNotify.Merge(template.OtherCustomersToNotify);
            newConfigurationItem.OtherRepsToNotify.Merge(template.OtherRepsToNotify);

            newConfigurationItem.Groups.Merge(template.Groups);

            ConfigurationItemRelationshipMap tempCIRelationship = null;
            // Each template link is recreated with the same relationship identifier and the same
            // related item on the same side. If the related item is the template's parent, it
            // becomes the new item's parent, otherwise its child. Only the related end is set on
            // the copy.
            foreach (ConfigurationItemRelationshipMap relationshipMap in template.Relationships)
            {
                tempCIRelationship = new ConfigurationItemRelationshipMap();
                tempCIRelationship.Relationship = new ConfigurationItemRelationship(relationshipMap.Relationship.Identifier);

                if (relationshipMap.ResolvedRelatedConfigurationItem == relationshipMap.ParentConfigurationItem)
                {
                    tempCIRelationship.ParentConfigurationItem = new ConfigurationItem(relationshipMap.ResolvedRelatedConfigurationItemIdentifier);
                }
                else
                {
                    tempCIRelationship.ChildConfigurationItem = new ConfigurationItem(relationshipMap.ResolvedRelatedConfigurationItemIdentifier);
                }

                newConfigurationItem.Relationships.Add(tempCIRelationship);
            }

            // Optional fields are copied only when the template type's OptionalFields flags
            // include them. Example: flags holding only Location and Status copy those two values
            // and leave owners, vendors, dates, comments and critical hours unset.
            if (((int) template.Type.OptionalFields & ConfigurationItemTypeOptionalFields.PrimaryOwner) > 0)
            {
                newConfigurationItem.PrimaryCustomerOwner = template.PrimaryCustomerOwner;
                newConfigurationItem.PrimaryRepOwner = template.PrimaryRepOwner;
            }
            if (((int) template.Type.OptionalFields & ConfigurationItemTypeOptionalFields.Vendor) > 0)
            {
                newConfigurationItem.CustomerVendor = template.CustomerVendor;
                newConfigurationItem.RepVendor = template.RepVendor;
                newConfigurationItem.CompanyVendor = template.CompanyVendor;
            }
            if (((int) template.Type.OptionalFields & ConfigurationItemTypeOptionalFields.Location) > 0)
            {
                newConfigurationItem.Location = template.Location;
            }
            if (((int) template.Type.OptionalFields & ConfigurationItemTypeOptionalFields.Status) > 0)
            {
                newConfigurationItem.Status = template.Status;
            }
            if (((int) template.Type.OptionalFields & ConfigurationItemTypeOptionalFields.Maintenance) > 0)
            {
                newConfigurationItem.MaintenanceEndDate = template.MaintenanceEndDate;
            }
            if (((int) template.Type.OptionalFields & ConfigurationItemTypeOptionalFields.Warranty) > 0)
            {
                newConfigurationItem.WarrantyEndDate = template.WarrantyEndDate;
            }
            if (((int) template.Type.OptionalFields & ConfigurationItemTypeOptionalFields.Comments) > 0)
            {
                newConfigurationItem.Comments = template.Comments;
            }

            // Critical hours copy the critical days together with a start and end time for each
            // day of the week.
            if (((int) template.Type.OptionalFields & ConfigurationItemTypeOptionalFields.CriticalHours) > 0)
            {
                newConfigurationItem.CriticalDaysOfOperation = template.CriticalDaysOfOperation;

                newConfigurationItem.SundayStartTime = template.SundayStartTime;
                newConfigurationItem.SundayEndTime = template.SundayEndTime;
                newConfigurationItem.MondayStartTime = template.MondayStartTime;
                newConfigurationItem.MondayEndTime = template.MondayEndTime;
                newConfigurationItem.TuesdayStartTime = template.TuesdayStartTime;
                newConfigurationItem.TuesdayEndTime = template.TuesdayEndTime;
                newConfigurationItem.WednesdayStartTime = template.WednesdayStartTime;
                newConfigurationItem.WednesdayEndTime = template.WednesdayEndTime;
                newConfigurationItem.ThursdayStartTime = template.ThursdayStartTime;
                newConfigurationItem.ThursdayEndTime = template.ThursdayEndTime;
                newConfigurationItem.FridayStartTime = template.FridayStartTime;
                newConfigurationItem.FridayEndTime = template.FridayEndTime;
                newConfigurationItem.SaturdayStartTime = template.SaturdayStartTime;
                newConfigurationItem.SaturdayEndTime = template.SaturdayEndTime;
            }

            return newConfigurationItem;
        }

        /// <summary>
        /// Saves the item and retries on DuplicateEntryException with a counter appended to the
        /// original name: "Desk" becomes "Desk (1)", then "Desk (2)", until a save succeeds. The
        /// loop has no limit, and other exceptions propagate into the caller's transaction. After
        /// the save, it writes an audit history entry stamped with the current time.
        /// </summary>
        private static void SaveNewConfigurationItem(ConfigurationItem newConfigurationItem)
        {
            // handle name collisions
            var searchAttempts = true;
            var originalName = newConfigurationItem.Name;
            var searchCount = 0;

            do
            {
                try
                {
                    ConfigurationItemService.Save(newConfigurationItem);
                    searchAttempts = false;
                }
                catch (Exceptions.DuplicateEntryException)
                {
                    searchCount++;
                    searchAttempts = true;
                    // The suffix is always built from originalName, so names read "X (2)", not "X
                    // (1) (2)".
                    newConfigurationItem.Name = string.Format("{0} ({1})", originalName, searchCount);
                }
            }
            while (searchAttempts);

            var history = new ConfigurationItemAuditHistory();
            history.CreatedDate = DateTime.Now;
            // The identifier is read after the save has succeeded, so the history refers to the
            // stored item.
            history.ConfigurationItem = new ConfigurationItem(newConfigurationItem.Identifier);
            history.Owner = new SupportRepresentative();

            // The entry text embeds CreatedDate in the default format of the current culture.
            history.Entry = string.Format("This configuration item was created by the Configuration Item Group Sync Agent on: {0}", history.CreatedDate.ToString());

            ConfigurationItemAuditHistoryService.Save(history);
        }

        #endregion Private Methods
    }
}

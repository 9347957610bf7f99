using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.AgentServices.CMDB
{
    public class ConfigurationItemAutoCreateService
    {
        #region Methods

        public static void Execute()
        {
            // Each type runs independently with its own query. The group types need both the
            // member template and the group template, because members that still lack an item get
            // one built from the member template. Customer and Rep run before their group types,
            // so most members are already linked by then.
            if (!SysConfig.Agent.ConfigurationItemAutoCreateAssetTemplate.IsNew)
                Execute(ConfigurationItemAssociatedItemTypes.Asset, SysConfig.Agent.ConfigurationItemAutoCreateAssetTemplate);
            if (!SysConfig.Agent.ConfigurationItemAutoCreateCustomerTemplate.IsNew)
                Execute(ConfigurationItemAssociatedItemTypes.Customer, SysConfig.Agent.ConfigurationItemAutoCreateCustomerTemplate);
            if (!SysConfig.Agent.ConfigurationItemAutoCreateCustomerTemplate.IsNew && !SysConfig.Agent.ConfigurationItemAutoCreateCustomerGroupTemplate.IsNew)
                Execute(ConfigurationItemAssociatedItemTypes.CustomerGroup, SysConfig.Agent.ConfigurationItemAutoCreateCustomerTemplate, SysConfig.Agent.ConfigurationItemAutoCreateCustomerGroupTemplate, SysConfig.Agent.ConfigurationItemAutoCreateCustomerGroupRelationship, SysConfig.Agent.ConfigurationItemAutoCreateCustomerGroupRelationshipIsParent);
            if (!SysConfig.Agent.ConfigurationItemAutoCreateCompanyTemplate.IsNew)
                Execute(ConfigurationItemAssociatedItemTypes.Company, SysConfig.Agent.ConfigurationItemAutoCreateCompanyTemplate);
            if (!SysConfig.Agent.ConfigurationItemAutoCreateRepTemplate.IsNew)
                Execute(ConfigurationItemAssociatedItemTypes.Rep, SysConfig.Agent.ConfigurationItemAutoCreateRepTemplate);
            // Same two-template rule as the customer groups: rep members with no item are created
            // from the rep template.
            if (!SysConfig.Agent.ConfigurationItemAutoCreateRepTemplate.IsNew && !SysConfig.Agent.ConfigurationItemAutoCreateRepGroupTemplate.IsNew)
                Execute(ConfigurationItemAssociatedItemTypes.RepGroup, SysConfig.Agent.ConfigurationItemAutoCreateRepTemplate, SysConfig.Agent.ConfigurationItemAutoCreateRepGroupTemplate, SysConfig.Agent.ConfigurationItemAutoCreateRepGroupRelationship, SysConfig.Agent.ConfigurationItemAutoCreateRepGroupRelationshipIsParent);
        }

        public static void Execute(ConfigurationItemAssociatedItemTypes type, ConfigurationItem template)
        {
            Execute(type, template, null, null, false);
        }

        /// <summary>
        /// Exactly one branch below runs, chosen by type. The group template, relationship and
        /// parent flag are used only by CustomerGroup and RepGroup. For those two types the group
        /// template must not be null, because CreateConfigurationItemFromTemplate reads its Type.
        /// The relationship may be null, and the maps then carry no relationship.
        /// </summary>
        public static void Execute(ConfigurationItemAssociatedItemTypes type, ConfigurationItem template, ConfigurationItem groupTemplate, ConfigurationItemRelationship relationship, bool useRelationshipParent)
        {
            // Make sure we are only pulling back the relationship descriptions if the relationship is not null
            if (relationship != null)
            {
                relationship.LoadSpan.Label.Load = true;
                relationship.LoadSpan.OppositeLabel.Load = true;
            }

            // Load optional fields and relationships for template
            template.LoadSpan.LoadAllProperties();
            // CreateConfigurationItemFromTemplate reads Type.OptionalFields, the relationships and
            // their related items from the template, so those must be loaded before any copy is
            // made.
            template.LoadSpan.Type.OptionalFields.Load = true;
            template.LoadSpan.Relationships.LoadAllProperties();
            template.LoadSpan.Relationships.Relationship.Label.Load = true;
            template.LoadSpan.Relationships.Relationship.OppositeLabel.Load = true;
            template.LoadSpan.Relationships.ParentConfigurationItem.Name.Load = true;
            template.LoadSpan.Relationships.ChildConfigurationItem.Name.Load = true;

            // If group template is not null then set loadspans to load requried information (mainly to keep from looping forever)
            if (groupTemplate != null)
            {
                groupTemplate.LoadSpan.LoadAllProperties();
                groupTemplate.LoadSpan.Type.OptionalFields.Load = true;
                groupTemplate.LoadSpan.Relationships.LoadAllProperties();
                groupTemplate.LoadSpan.Relationships.Relationship.Label.Load = true;
                groupTemplate.LoadSpan.Relationships.Relationship.OppositeLabel.Load = true;
                groupTemplate.LoadSpan.Relationships.ParentConfigurationItem.Name.Load = true;
                groupTemplate.LoadSpan.Relationships.ChildConfigurationItem.Name.Load = true;
            }

            // Default query to return items without an associated configuration item
            EntityQuery query = new EntityQuery();
            EntityQuery.SearchFilterCriteria criteria = new EntityQuery.SearchFilterCriteria();
            criteria.IsAndFilter = true;
            criteria.PropertyName = "AssociatedConfigurationItem.Identifier";
            criteria.Condition = EntityQuery.SearchFilterCondition.IsDBNull;
            query.SearchFilters.Add(criteria);

            // Objects for class wide use
            ConfigurationItem newConfigurationItem = null;
            ConfigurationItem tempConfigurationItem = null;
            ConfigurationItemRelationshipMap newRelatationship = null;

            // Load spans for class wide use
            ConfigurationItemLoadSpan newConfigurationItemLoadSpan = new ConfigurationItemLoadSpan(false);   // False deafult load span, as we are only using it for id
            newConfigurationItemLoadSpan.Name.Load = true;

            #region Asset Relationship

            if (type == ConfigurationItemAssociatedItemTypes.Asset)
            {
                // Kept so that an override picked for one asset type does not carry over to the
                // next asset in the loop.
                ConfigurationItem origTemplate = template;

                // Find all assets that do not have config item associated with them
                AssetLoadSpan assetls = new AssetLoadSpan();
                assetls.Type.Load = true;
                assetls.Name.Load = true;
                AssetCollection assets = Fenvolia.cSupport.Services.AssetCollectionService.Get(query, assetls);

                // Set LoadSpans to load required information
                ConfigurationItemLoadSpan ls = new ConfigurationItemLoadSpan(false);
                ls.Description.Load = true;
                ls.Type.Load = true;
                ls.LoadAllProperties();
                ls.Type.OptionalFields.Load = true;
                ls.Relationships.LoadAllProperties();
                ls.Relationships.Relationship.Label.Load = true;
                ls.Relationships.Relationship.OppositeLabel.Load = true;
                ls.Relationships.ParentConfigurationItem.Name.Load = true;
                ls.Relationships.ChildConfigurationItem.Name.Load = true;

                // Loop through assets and do stuff
                foreach (Asset asset in assets)
                {
                    // Revert back to original if we had templates for specific asset types previous run
                    template = origTemplate;

                    // Check for matching asset type with template
                    foreach (KeyValuePair<AssetType, ConfigurationItem> assetToCITemplate in SysConfig.Agent.AssetTypeCITemplateMappings)
                    {
                        // The first mapping whose key matches the asset type wins. If that
                        // mapping's template is new, the default template is used and later
                        // mappings are not checked.
                        if (asset.Type == assetToCITemplate.Key)
                        {
                            // Matching asset, use different template if it exsits
                            if (assetToCITemplate.Value.IsNew)
                                break;
                            
                            // Get the config item template for the specific asset type
                            template = Fenvolia.cSupport.Services.ConfigurationItemService.Get(assetToCITemplate.Value.Identifier, ls);
                            break;
                        }
                    }

                    // Create a new config item from a asset template == config item type description
                    newConfigurationItem = CreateConfigurationItemFromTemplate(template);

                    // Set the asset
                    newConfigurationItem.AssociatedAsset = new Asset(asset.Identifier);

                    // Set the name
                    newConfigurationItem.Name = asset.Name;

                    // Save config item and asset
                    try
                    {
                        // Set the save to be done inside of a transaction
                        TransactionManager.BeginTransaction();

                        // Save the item if it is associated with a asset
                        SaveNewConfigurationItem(newConfigurationItem);

                        // Add the new config item to the asset record and save
                        asset.AssociatedConfigurationItem = newConfigurationItem;
                        Fenvolia.cSupport.Services.AssetService.Save(asset);

                        // Commit the transaction
                        TransactionManager.ActiveTransaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        if (TransactionManager.InTransaction)
                            TransactionManager.ActiveTransaction.Rollback(ex);

                        // Rethrowing stops the loop, so the remaining assets are left for the next
                        // run. In the parameterless Execute it also skips every type after this
                        // one.
                        throw;
                    }
                }
            }

            #endregion

            #region Customer Based Relationships

            if (type == ConfigurationItemAssociatedItemTypes.Customer)
            {
                // Find all customers that do not have config item associated with them
                CustomerLoadSpan customerls = new CustomerLoadSpan();
                customerls.DisplayName.Load = true;
                CustomerCollection customers = Fenvolia.cSupport.Services.CustomerCollectionService.Get(query, customerls);

                // Loop through customers and do stuff
                foreach (Customer customer in customers)
                {
                    // Create a new config item from a template == config item type description
                    newConfigurationItem = CreateConfigurationItemFromTemplate(template);

                    // Associate the config item with the customer
                    newConfigurationItem.AssociatedCustomer = new Customer(customer.Identifier);

                    // Assign the customer's display name
                    newConfigurationItem.Name = customer.DisplayName;

                    // Save config item and customer
                    try
                    {
                        // Set the save to be done inside of a transaction
                        TransactionManager.BeginTransaction();

                        // Save the item if it is associated with a customer
                        SaveNewConfigurationItem(newConfigurationItem);

                        // Add the new config item to the customer record and save
                        customer.AssociatedConfigurationItem = newConfigurationItem;
                        Fenvolia.cSupport.Services.CustomerService.Save(customer);

                        // Commit the transaction
                        TransactionManager.ActiveTransaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        if (TransactionManager.InTransaction)
                            TransactionManager.ActiveTransaction.Rollback(ex);

                        // A failure rolls back this customer only; customers already committed
                        // keep their items.
                        throw;
                    }
                }
            }

            if (type == ConfigurationItemAssociatedItemTypes.CustomerGroup)
            {
                // Make sure the loadspans are correct for the relationship management
                GroupLoadSpan groupls = new GroupLoadSpan();
                groupls.DisplayName.Load = true;
                groupls.CustomerMembers.DisplayName.Load = true;
                groupls.CustomerMembers.AssociatedConfigurationItem.Name.Load = true;

                // Set the correct group type
                EntityQuery.SearchFilterCriteria groupTypeSearchCriteria = new EntityQuery.SearchFilterCriteria();
                groupTypeSearchCriteria.IsAndFilter = true;
                groupTypeSearchCriteria.PropertyName = "GroupType";
                groupTypeSearchCriteria.Condition = EntityQuery.SearchFilterCondition.Is;
                // This adds to the same query as the unlinked filter, so only groups of this type
                // without an item are returned. The query is built fresh per call, so the extra
                // filter never reaches another type.
                groupTypeSearchCriteria.Value = 0;
                query.SearchFilters.Add(groupTypeSearchCriteria);

                // Get all customer groups that do not have config items linked to them
                GroupCollection groups = Fenvolia.cSupport.Services.GroupCollectionService.Get(query, groupls);

                // Loop through customer groups
                foreach (Group group in groups)
                {
                    // Create a new config item from a group template == config item type description
                    newConfigurationItem = CreateConfigurationItemFromTemplate(groupTemplate);

                    // Associate the config item with the customer
                    newConfigurationItem.AssociatedCustomerGroup = new Group(group.Identifier);
                    newConfigurationItem.AssociatedCustomerGroup.LoadSpan.Name.Load = true;

                    // Assign the group's name
                    newConfigurationItem.Name = group.DisplayName;

                    // Save changes
                    try
                    {
                        // Set the save to be done inside of a transaction
                        TransactionManager.BeginTransaction();

                        // Loop through group members
                        foreach (Customer cMember in group.CustomerMembers)
                        {
                            // Do we have a config item associated already ?
                            if (cMember.AssociatedConfigurationItem.IsNew)
                            {
                                // Create a new config item from a template == config item type description
                                tempConfigurationItem = CreateConfigurationItemFromTemplate(template);

                                // Associate the config item with the customer
                                tempConfigurationItem.AssociatedCustomer = new Customer(cMember.Identifier);
                                tempConfigurationItem.AssociatedCustomer.LoadSpan.DisplayName.Load = true;

                                // Assign the customer's name
                                tempConfigurationItem.Name = cMember.DisplayName;

                                // Save new config item
                                SaveNewConfigurationItem(tempConfigurationItem);

                                // Associate the config item with the customer and save
                                cMember.AssociatedConfigurationItem = tempConfigurationItem;
                                Fenvolia.cSupport.Services.CustomerService.Save(cMember);
                            }
                            else
                            {
                                tempConfigurationItem = cMember.AssociatedConfigurationItem;
                            }

                            // The name is loaded so that the member side of the relationship map
                            // carries its name.
                            tempConfigurationItem.LoadSpan.Name.Load = true;

                            // Create relationship
                            newRelatationship = new ConfigurationItemRelationshipMap();
                            // When true, the member is the parent and the group item the child.
                            // When false, the direction is reversed. Both branches attach the same
                            // relationship.
                            if (useRelationshipParent)
                            {
                                newRelatationship.ChildConfigurationItem = new ConfigurationItem(newConfigurationItem.Identifier, newConfigurationItemLoadSpan);
                                newRelatationship.ParentConfigurationItem = tempConfigurationItem;
                            }
                            else
                            {
                                newRelatationship.ChildConfigurationItem = tempConfigurationItem;
                                newRelatationship.ParentConfigurationItem = new ConfigurationItem(newConfigurationItem.Identifier, newConfigurationItemLoadSpan);
                            }
                            newRelatationship.Relationship = relationship;

                            // Add the relationship
                            newConfigurationItem.Relationships.Add(newRelatationship);
                        }

                        // Save the item
                        SaveNewConfigurationItem(newConfigurationItem);

                        // Add the new config item to the group record and save
                        group.AssociatedConfigurationItem = newConfigurationItem;
                        // The back-link is set after the save, so the group points at the stored
                        // item.
                        Fenvolia.cSupport.Services.GroupService.Save(group);

                        // Commit the transaction
                        TransactionManager.ActiveTransaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        if (TransactionManager.InTransaction)
                            TransactionManager.ActiveTransaction.Rollback(ex);

                        throw;
                    }
                }
            }


            #endregion

            #region Company Relationship

            if (type == ConfigurationItemAssociatedItemTypes.Company)
            {
                // Find all companys that do not have config item associated with them
                CompanyLoadSpan companyls = new CompanyLoadSpan();
                companyls.Name.Load = true;
                CompanyCollection companys = Fenvolia.cSupport.Services.CompanyCollectionService.Get(query, companyls);

                // Loop through companies and do stuff
                foreach (Company company in companys)
                {
                    // Create a new config item from a template == config item type description
                    newConfigurationItem = CreateConfigurationItemFromTemplate(template);

                    // Associate the config item with the company
                    newConfigurationItem.AssociatedCompany = new Company(company.Identifier);

                    // Assign the company's name
                    newConfigurationItem.Name = company.Name;

                    // Save config item and company
                    try
                    {
                        // Set the save to be done inside of a transaction
                        TransactionManager.BeginTransaction();

                        // Save the item if it is associated with a company
                        SaveNewConfigurationItem(newConfigurationItem);

                        // Add the new config item to the company record and save
                        company.AssociatedConfigurationItem = newConfigurationItem;
                        Fenvolia.cSupport.Services.CompanyService.Save(company);

                        // Commit the transaction
                        TransactionManager.ActiveTransaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        if (TransactionManager.InTransaction)
                            TransactionManager.ActiveTransaction.Rollback(ex);

                        throw;
                    }
                }
            }

            #endregion

            #region Rep Based Relationships

            if (type == ConfigurationItemAssociatedItemTypes.Rep)
            {
                // Find all reps that do not have config item associated with them
                SupportRepresentativeLoadSpan repls = new SupportRepresentativeLoadSpan();
                repls.DisplayName.Load = true;
                SupportRepresentativeCollection reps = Fenvolia.cSupport.Services.SupportRepresentativeCollectionService.Get(query, repls);

                // Loop through reps and do stuff
                foreach (SupportRepresentative rep in reps)
                {
                    // Create a new config item from a template == config item type description
                    newConfigurationItem = CreateConfigurationItemFromTemplate(template);

                    // Associate the config item with the rep
                    newConfigurationItem.AssociatedRep = new SupportRepresentative(rep.Identifier);

                    // Assign the rep's display name
                    newConfigurationItem.Name = rep.DisplayName;

                    // Save config item and rep
                    try
                    {
                        // Set the save to be done inside of a transaction
                        TransactionManager.BeginTransaction();

                        // Save the item if it is associated with a rep
                        SaveNewConfigurationItem(newConfigurationItem);

                        // Add the new config item to the rep record and save
                        rep.AssociatedConfigurationItem = newConfigurationItem;
                        Fenvolia.cSupport.Services.SupportRepresentativeService.Save(rep);

                        // Commit the transaction
                        TransactionManager.ActiveTransaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        if (TransactionManager.InTransaction)
                            TransactionManager.ActiveTransaction.Rollback(ex);

                        throw;
                    }
                }
            }

            // Same flow as CustomerGroup, but with rep members and the rep group association.
            if (type == ConfigurationItemAssociatedItemTypes.RepGroup)
            {
                // Make sure the loadspans are correct for the relationship management
                GroupLoadSpan groupls = new GroupLoadSpan();
                groupls.DisplayName.Load = true;
                groupls.SupportRepMembers.DisplayName.Load = true;
                groupls.SupportRepMembers.AssociatedConfigurationItem.Name.Load = true;

                // Set the correct group type
                EntityQuery.SearchFilterCriteria groupTypeSearchCriteria = new EntityQuery.SearchFilterCriteria();
                groupTypeSearchCriteria.IsAndFilter = true;
                groupTypeSearchCriteria.PropertyName = "GroupType";
                groupTypeSearchCriteria.Condition = EntityQuery.SearchFilterCondition.Is;
                // Adds the group-type filter alongside the unlinked filter, as in the customer
                // group branch.
                groupTypeSearchCriteria.Value = 1;
                query.SearchFilters.Add(groupTypeSearchCriteria);

                // Get all rep groups that do not have config items linked to them
                GroupCollection groups = Fenvolia.cSupport.Services.GroupCollectionService.Get(query, groupls);

                // Loop through rep groups
                foreach (Group group in groups)
                {
                    // Create a new config item from a group template == config item type description
                    newConfigurationItem = CreateConfigurationItemFromTemplate(groupTemplate);

                    // Associate the config item with the rep group
                    newConfigurationItem.AssociatedRepGroup = new Group(group.Identifier);
                    newConfigurationItem.AssociatedRepGroup.LoadSpan.DisplayName.Load = true;

                    // Assign the group's name
                    newConfigurationItem.Name = group.DisplayName;

                    // Save changes
                    try
                    {
                        // Set the save to be done inside of a transaction
                        TransactionManager.BeginTransaction();

                        // Loop through group members
                        foreach (SupportRepresentative rep in group.SupportRepMembers)
                        {
                            // Do we have a config item associated already ?
                            if (rep.AssociatedConfigurationItem.IsNew)
                            {
                                // Create a new config item from a template == config item type description
                                tempConfigurationItem = CreateConfigurationItemFromTemplate(template);

                                // Associate the config item with the rep
                                tempConfigurationItem.AssociatedRep = new SupportRepresentative(rep.Identifier);
                                tempConfigurationItem.AssociatedRep.LoadSpan.DisplayName.Load = true;

                                // Assign the rep's name
                                tempConfigurationItem.Name = rep.DisplayName;

                                // Save new config item
                                SaveNewConfigurationItem(tempConfigurationItem);

                                // Associate the config item with the rep and save
                                rep.AssociatedConfigurationItem = tempConfigurationItem;
                                Fenvolia.cSupport.Services.SupportRepresentativeService.Save(rep);
                            }
                            else
                            {
                                tempConfigurationItem = rep.AssociatedConfigurationItem;
                            }

                            tempConfigurationItem.LoadSpan.Name.Load = true;

                            // Create relationship
                            newRelatationship = new ConfigurationItemRelationshipMap();
                            // Same direction rule as for customer groups.
                            if (useRelationshipParent)
                            {
                                newRelatationship.ChildConfigurationItem = new ConfigurationItem(newConfigurationItem.Identifier, newConfigurationItemLoadSpan);
                                newRelatationship.ParentConfigurationItem = tempConfigurationItem;
                            }
                            else
                            {
                                newRelatationship.ChildConfigurationItem = tempConfigurationItem;
                                newRelatationship.ParentConfigurationItem = new ConfigurationItem(newConfigurationItem.Identifier, newConfigurationItemLoadSpan);
                            }
                            newRelatationship.Relationship = relationship;

                            // Add the relationship
                            newConfigurationItem.Relationships.Add(newRelatationship);
                        }

                        // Save the item
                        SaveNewConfigurationItem(newConfigurationItem);

                        // Add the new config item to the group record and save
                        group.AssociatedConfigurationItem = newConfigurationItem;
                        Fenvolia.cSupport.Services.GroupService.Save(group);

                        // Commit the transaction
                        TransactionManager.ActiveTransaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        if (TransactionManager.InTransaction)
                            TransactionManager.ActiveTransaction.Rollback(ex);

                        throw;
                    }
                }
            }


            #endregion
        }

        #region Private Methods

        /// <summary>
        /// Builds an unsaved item from the template. Name and association are not copied; the
        /// caller sets them. A fresh Guid means no two created items share one even when they come
        /// from the same template. Source is always Manual.
        /// </summary>
        private static ConfigurationItem CreateConfigurationItemFromTemplate(ConfigurationItem template)
        {
            // Need to just get the id and do no more
            var tempRelTypeLS = new Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemTypeLoadSpan();
            tempRelTypeLS.Name.Load = true;

            var newConfigurationItem = new ConfigurationItem();
            newConfigurationItem.Guid = Guid.NewGuid();
            newConfigurationItem.Source = ConfigurationItemSource.AutoCreate;
            // Only the type's identifier is taken, with a name-only span, so the new item refers
            // to the template's type without copying the type itself.
            newConfigurationItem.Type = new ConfigurationItemType(template.Type.Identifier, tempRelTypeLS);
            newConfigurationItem.Description = template.Description;
            newConfigurationItem.OtherCustomersToNotify.Merge(template.OtherCustomersToNotify);
            newConfigurationItem.OtherRepsToNotify.Merge(template.OtherRepsToNotify);
            newConfigurationItem.Groups.Merge(template.Groups);

            // Relationships
            ConfigurationItemRelationshipMap newRelatationship = null;
            foreach (var rel in template.Relationships)
            {
                newRelatationship = new ConfigurationItemRelationshipMap();
                newRelatationship.Relationship = rel.Relationship;
                // Each template relationship keeps the related item on the same side it had on the
                // template. The other side is left unset, so the new item takes the place the
                // template occupied. For example, if the template was the child of "Rack A", the
                // copy is also a child of "Rack A".
                if (rel.ResolvedRelatedConfigurationItem == rel.ParentConfigurationItem)
                    newRelatationship.ParentConfigurationItem = rel.ResolvedRelatedConfigurationItem;
                else
                    newRelatationship.ChildConfigurationItem = rel.ResolvedRelatedConfigurationItem;

                newConfigurationItem.Relationships.Add(newRelatationship);
            }

            // OptionalFields is a flag set. When it is zero, no optional field is copied.
            // Otherwise each set flag copies only the fields grouped under it, and fields under
            // unset flags keep their defaults.
            if ((int)template.Type.OptionalFields > 0)
            {
                // Optional Fields
                if ((template.Type.OptionalFields & ConfigurationItemTypeOptionalFields.PrimaryOwner) > 0)
                {
                    // Owners
                    newConfigurationItem.PrimaryCustomerOwner = template.PrimaryCustomerOwner;
                    newConfigurationItem.PrimaryRepOwner = template.PrimaryRepOwner;
                }

                if ((template.Type.OptionalFields & ConfigurationItemTypeOptionalFields.Vendor) > 0)
                {
                    // Vendors
                    newConfigurationItem.CustomerVendor = template.CustomerVendor;
                    newConfigurationItem.RepVendor = template.RepVendor;
                    newConfigurationItem.CompanyVendor = template.CompanyVendor;
                }

                if ((template.Type.OptionalFields & ConfigurationItemTypeOptionalFields.Location) > 0)
                {
                    // Location
                    newConfigurationItem.Location = template.Location;
                }

                if ((template.Type.OptionalFields & ConfigurationItemTypeOptionalFields.Status) > 0)
                {
                    // Status
                    newConfigurationItem.Status = template.Status;
                }

                if ((template.Type.OptionalFields & ConfigurationItemTypeOptionalFields.Maintenance) > 0)
                {
                    // Dates
                    newConfigurationItem.MaintenanceEndDate = template.MaintenanceEndDate;
                }

                if ((template.Type.OptionalFields & ConfigurationItemTypeOptionalFields.Warranty) > 0)
                {
                    // Warranty
                    newConfigurationItem.WarrantyEndDate = template.WarrantyEndDate;
                }

                if ((template.Type.OptionalFields & ConfigurationItemTypeOptionalFields.Comments) > 0)
                {
                    // Comments
                    newConfigurationItem.Comments = template.Comments;
                }

                if ((template.Type.OptionalFields & ConfigurationItemTypeOptionalFields.CriticalHours) > 0)
                {
                    // Hours of Operation
                    newConfigurationItem.CriticalDaysOfOperation = template.CriticalDaysOfOperation;
                    // All fourteen day start and end times travel together with
                    // CriticalDaysOfOperation under the single CriticalHours flag.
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
            }

            return newConfigurationItem;
        }

        /// <summary>
        /// Saves with a unique name, then writes an audit entry. It must run inside the caller's
        /// transaction, so the item and its audit entry roll back together.
        /// </summary>
        private static void SaveNewConfigurationItem(ConfigurationItem newConfigurationItem)
        {
            bool trySave = false;

            // The suffix is always built from the original name, so retries give "Server (1)",
            // then "Server (2)", not "Server (1) (2)". The counter starts at 0 on every call.
            String baseName = newConfigurationItem.Name;
            int counter = 0;

            do
            {
                try
                {
                    Fenvolia.cSupport.Services.ConfigurationItemService.Save(newConfigurationItem);
                    trySave = false;
                }
                catch (Fenvolia.Exceptions.DuplicateEntryException)
                {
                    counter++;
                    trySave = true;
                    newConfigurationItem.Name = String.Format("{0} ({1})", baseName, counter);
                }
            }
            while (trySave);

            // Create new audit history entry for this created item for traceability
            var newAuditHistory = new ConfigurationItemAuditHistory();
            // Local time, rendered with the current culture's default format in the entry text.
            newAuditHistory.CreatedDate = DateTime.Now;
            // The entry refers to the item only by the identifier produced by the save above.
            newAuditHistory.ConfigurationItem = new ConfigurationItem(newConfigurationItem.Identifier);
            // The owner is a new, empty rep, so the entry is not attributed to any person.
            newAuditHistory.Owner = new SupportRepresentative();
            newAuditHistory.Entry = String.Format("This configuration item was created by the Configuration Item Auto Create Agent on: {0}", newAuditHistory.CreatedDate.ToString());
            Fenvolia.cSupport.Services.ConfigurationItemAuditHistoryService.Save(newAuditHistory);
        }

        #endregion

        #endregion

    }
}

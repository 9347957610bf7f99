using System;
using System.Collections.Generic;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using GroupType = Fenvolia.cSupport.Entities.GroupTypes;

namespace Fenvolia.cSupport.Services
{
	#region Service Entities

	#region ServiceCatalogEntryService Class
	/// <summary>
	/// The ServiceCatalogEntryService type provides a set of methods for reading, writing, and removing instances of the Fenvolia.cSupport.Entities.ServiceCatalogEntry type.
	/// </summary>
	public class ServiceCatalogEntryService : ServiceBase
	{
		/// <summary>
		/// All members are static, so no instance is created.
		/// </summary>
		private ServiceCatalogEntryService() { }

		/// <summary>
		/// Gets the <see cref="ServiceCatalogEntry" /> with the specified identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the entry to get.</param>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>The entry for the specified identifier.</returns>
		public static ServiceCatalogEntry Get(int identifier, ServiceCatalogEntryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			#region DetailCode

			ServiceCatalogEntry serviceCatalogEntry = null;

			using (ServiceCatalogEntryProvider provider = new ServiceCatalogEntryProvider())
			{
				serviceCatalogEntry = provider.Get(identifier, loadSpan);
			}

			// A linked reference is filled only when its span is Loaded, it is not new, and
			// property loading is requested. The Parent is filled through Fill, which does not go
			// on to the parent's own parent.
			if (serviceCatalogEntry.LoadSpan.ChangeTemplate.State == LoadSpanState.Loaded && !serviceCatalogEntry.ChangeTemplate.IsNew && serviceCatalogEntry.LoadSpan.ChangeTemplate.LoadProperties)
			{
				ChangeTemplateService.Fill(serviceCatalogEntry.ChangeTemplate);
			}

			if (serviceCatalogEntry.LoadSpan.PurchaseTemplate.State == LoadSpanState.Loaded && !serviceCatalogEntry.PurchaseTemplate.IsNew && serviceCatalogEntry.LoadSpan.PurchaseTemplate.LoadProperties)
			{
				PurchaseTemplateService.Fill(serviceCatalogEntry.PurchaseTemplate);
			}

			if (serviceCatalogEntry.LoadSpan.ServiceCatalog.State == LoadSpanState.Loaded && !serviceCatalogEntry.ServiceCatalog.IsNew && serviceCatalogEntry.LoadSpan.ServiceCatalog.LoadProperties)
			{
				ServiceCatalogService.Fill(serviceCatalogEntry.ServiceCatalog);
			}

			if (serviceCatalogEntry.LoadSpan.Parent.State == LoadSpanState.Loaded && !serviceCatalogEntry.Parent.IsNew && serviceCatalogEntry.LoadSpan.Parent.LoadProperties)
			{
				Fill(serviceCatalogEntry.Parent);
			}

			if (serviceCatalogEntry.LoadSpan.ConfigurationItem.State == LoadSpanState.Loaded && !serviceCatalogEntry.ConfigurationItem.IsNew && serviceCatalogEntry.LoadSpan.ConfigurationItem.LoadProperties)
			{
				ConfigurationItemService.Fill(serviceCatalogEntry.ConfigurationItem);
			}

			if (serviceCatalogEntry.LoadSpan.Children.Load)
			{
				serviceCatalogEntry.SetLoadingStatus(true);
				// Children and TemporaryChildren are filled by two separate queries with the same
				// filter.
				EntityQuery childrenViaServiceCatalogEntryQuery = new EntityQuery();
				childrenViaServiceCatalogEntryQuery.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Parent.Identifier", EntityQuery.SearchFilterCondition.Is, serviceCatalogEntry.Identifier));
				serviceCatalogEntry.Children = ServiceCatalogEntryCollectionService.Get(childrenViaServiceCatalogEntryQuery, serviceCatalogEntry.LoadSpan.Children);
				serviceCatalogEntry.TemporaryChildren = ServiceCatalogEntryCollectionService.Get(childrenViaServiceCatalogEntryQuery, serviceCatalogEntry.LoadSpan.Children);
				serviceCatalogEntry.SetLoadingStatus(false);
			}

			if (serviceCatalogEntry.LoadSpan.GroupsWithAccess.Load)
			{
				serviceCatalogEntry.SetLoadingStatus(true);
				serviceCatalogEntry.GroupsWithAccess = GroupCollectionService.GetGroupsWithAccessForMember(serviceCatalogEntry, serviceCatalogEntry.LoadSpan.GroupsWithAccess);
				serviceCatalogEntry.SetLoadingStatus(false);
			}

			if (serviceCatalogEntry.LoadSpan.Dependencies.Load)
			{
				serviceCatalogEntry.SetLoadingStatus(true);
				serviceCatalogEntry.Dependencies = ServiceCatalogEntryCollectionService.GetDependencies(serviceCatalogEntry, serviceCatalogEntry.LoadSpan.Dependencies);
				serviceCatalogEntry.SetLoadingStatus(false);
			}

			if (serviceCatalogEntry.LoadSpan.Dependents.Load)
			{
				serviceCatalogEntry.SetLoadingStatus(true);
				serviceCatalogEntry.Dependents = ServiceCatalogEntryCollectionService.GetDependents(serviceCatalogEntry, serviceCatalogEntry.LoadSpan.Dependents);
				serviceCatalogEntry.SetLoadingStatus(false);
			}

			return serviceCatalogEntry;
			#endregion
		}

		/// <summary>
		/// Gets the <see cref="ServiceCatalogEntry" /> with the specified identifier.
		/// </summary>
		/// <param name="rootEntry">The parent entry of the entry to load.</param>
		/// <param name="id">The identifier of the entry to get.</param>
		/// <returns>The entry with the specific identifier across the specified hierarchy.</returns>
		public static ServiceCatalogEntry GetEntryFromHierarchyById(ServiceCatalogEntry rootEntry, int id)
		{
			// This widens the caller's load span in place, for the entry and its children: all
			// properties, plus the names of the linked template and item, and the image data.
			// Every entry the recursion visits is changed this way.
			rootEntry.LoadSpan.LoadAllProperties();
			rootEntry.LoadSpan.ChangeTemplate.Name.Load = true;
			rootEntry.LoadSpan.ConfigurationItem.Name.Load = true;
			rootEntry.LoadSpan.PurchaseTemplate.Name.Load = true;
			rootEntry.LoadSpan.ServiceCatalogEntryImage.ImageData.Load = true;

			rootEntry.LoadSpan.Children.LoadAllProperties();
			rootEntry.LoadSpan.Children.ChangeTemplate.Name.Load = true;
			rootEntry.LoadSpan.Children.ConfigurationItem.Name.Load = true;
			rootEntry.LoadSpan.Children.PurchaseTemplate.Name.Load = true;
			rootEntry.LoadSpan.Children.ServiceCatalogEntryImage.ImageData.Load = true;

			rootEntry.LoadSpan.GroupsWithAccess.Name.Load = true;
			rootEntry.LoadSpan.GroupsWithAccess.GroupType.Load = true;

			// A new entry has no stored children to query, so only its in-memory TemporaryChildren
			// are searched.
			if (rootEntry.IsNew == false) 
			{
				EntityQuery childrenViaServiceCatalogEntryQuery = new EntityQuery();
				childrenViaServiceCatalogEntryQuery.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Parent.Identifier", EntityQuery.SearchFilterCondition.Is, rootEntry.Identifier));
				ServiceCatalogEntryCollection children = ServiceCatalogEntryCollectionService.Get(childrenViaServiceCatalogEntryQuery, rootEntry.LoadSpan.Children);
				foreach (ServiceCatalogEntry entry in children) 
				{
					if (!rootEntry.TemporaryChildren.Contains(entry)) 
					{
						rootEntry.TemporaryChildren.Add(entry);
					}
				}
			}

			// The walk is depth-first and returns the first entry whose ActiveId equals id. When
			// nothing matches, it returns rootEntry itself rather than null, so callers must
			// compare ActiveId to tell a hit from a miss. For example, searching for 7 in a tree
			// without 7 returns the root.
			if (rootEntry.ActiveId == id)
			{
				return rootEntry;
			}

			ServiceCatalogEntry tempEntry;
			ServiceCatalogEntry returnEntry = null;

			foreach (ServiceCatalogEntry serviceCatalogEntry in rootEntry.TemporaryChildren)
			{
				tempEntry = GetEntryFromHierarchyById(serviceCatalogEntry, id);
				// The recursive call returns its own root on a miss, so ActiveId has to be checked
				// again here.
				if (tempEntry.ActiveId == id) 
				{
					returnEntry = tempEntry;
					break;
				}
			}

			return returnEntry ?? rootEntry;
		}

		/// <summary>
		/// Fills the specified instance of the <see cref="ServiceCatalogEntry" /> type with data from the persistence layer.
		/// </summary>
		/// <param name="serviceCatalogEntry">The entry to fill with data.</param>
		internal static void Fill(ServiceCatalogEntry serviceCatalogEntry)
		{
			ValidateEntity(serviceCatalogEntry, "serviceCatalogEntry");

			#region DetailCode

			if (serviceCatalogEntry.LoadSpan.LoadProperties)
			{
				using (ServiceCatalogEntryProvider provider = new ServiceCatalogEntryProvider())
				{
					provider.Fill(serviceCatalogEntry);
				}

				// Collections whose load span is Dirty are not reloaded, so in-memory edits not
				// yet saved are kept. Get has no such check.
				if (serviceCatalogEntry.LoadSpan.Children.Load && serviceCatalogEntry.LoadSpan.Children.State != LoadSpanState.Dirty)
				{
					serviceCatalogEntry.SetLoadingStatus(true);
					EntityQuery childrenViaServiceCatalogEntryQuery = new EntityQuery();
					childrenViaServiceCatalogEntryQuery.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Parent.Identifier", EntityQuery.SearchFilterCondition.Is, serviceCatalogEntry.Identifier));
					serviceCatalogEntry.Children = ServiceCatalogEntryCollectionService.Get(childrenViaServiceCatalogEntryQuery, serviceCatalogEntry.LoadSpan.Children);
					serviceCatalogEntry.TemporaryChildren = ServiceCatalogEntryCollectionService.Get(childrenViaServiceCatalogEntryQuery, serviceCatalogEntry.LoadSpan.Children);
					serviceCatalogEntry.SetLoadingStatus(false);
				}

				if (serviceCatalogEntry.LoadSpan.GroupsWithAccess.Load && serviceCatalogEntry.LoadSpan.GroupsWithAccess.State != LoadSpanState.Dirty)
				{
					serviceCatalogEntry.SetLoadingStatus(true);
					serviceCatalogEntry.GroupsWithAccess = GroupCollectionService.GetGroupsWithAccessForMember(serviceCatalogEntry, serviceCatalogEntry.LoadSpan.GroupsWithAccess);
					serviceCatalogEntry.SetLoadingStatus(false);
				}

				if (serviceCatalogEntry.LoadSpan.Dependencies.Load && serviceCatalogEntry.LoadSpan.Dependencies.State != LoadSpanState.Dirty)
				{
					serviceCatalogEntry.SetLoadingStatus(true);
					serviceCatalogEntry.Dependencies = ServiceCatalogEntryCollectionService.GetDependencies(serviceCatalogEntry, serviceCatalogEntry.LoadSpan.Dependencies);
					serviceCatalogEntry.SetLoadingStatus(false);
				}

				if (serviceCatalogEntry.LoadSpan.Dependents.Load && serviceCatalogEntry.LoadSpan.Dependents.State != LoadSpanState.Dirty)
				{
					serviceCatalogEntry.SetLoadingStatus(true);
					serviceCatalogEntry.Dependents = ServiceCatalogEntryCollectionService.GetDependents(serviceCatalogEntry, serviceCatalogEntry.LoadSpan.Dependents);
					serviceCatalogEntry.SetLoadingStatus(false);
				}
			}
			#endregion
		}

		/// <summary>
		/// Persists the specified instance of the <see cref="ServiceCatalogEntry" /> type to the database using a recursive methodology.
		/// </summary>
		/// <param name="entry">The entry to save.</param>
		/// <param name="deleteIds">The stored list of identifiers that should be deleted recursively.</param>
		/// <param name="currentEditId">The identifier of the current edit context.  If the identifier of the active version matches this identifier, it will be treated as the current edit context even if the identifier of the version does not match the identifier of the current edit context.</param>
		/// <param name="finalCurrentEditId">The final identifier to use for the current edit context.</param>
		public static void SaveRootServiceCatalogEntry(ServiceCatalogEntry entry, List<int> deleteIds, int currentEditId, ref int finalCurrentEditId)
		{
			// Recursive save-or-delete of one entry and its subtree. deleteIds is matched against
			// ActiveId and is extended in place, so the caller's list grows with every child
			// removed under a deleted entry. Parents are saved before their children, and children
			// are deleted before their parent.
			if (!deleteIds.Contains(entry.ActiveId))
			{
				// The match is tested on ActiveId before Save, while finalCurrentEditId is read
				// from Identifier after Save, so it carries whatever identifier the saved entry
				// ends up with. When several entries match, the last one visited wins.
				bool useCurrentEditId = entry.ActiveId == currentEditId;
				Save(entry);
				if (useCurrentEditId) 
				{
					finalCurrentEditId = entry.Identifier;
				}
				
				// Children already stored under this parent are merged into TemporaryChildren. An
				// in-memory child that Contains matches is kept in place of the stored copy, so
				// unsaved edits survive.
				EntityQuery childrenViaServiceCatalogEntryQuery = new EntityQuery();
				childrenViaServiceCatalogEntryQuery.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Parent.Identifier", EntityQuery.SearchFilterCondition.Is, entry.Identifier));
				ServiceCatalogEntryCollection children = ServiceCatalogEntryCollectionService.Get(childrenViaServiceCatalogEntryQuery, entry.LoadSpan.Children);
				foreach (ServiceCatalogEntry child in children) 
				{
					if (!entry.TemporaryChildren.Contains(child)) 
					{
						entry.TemporaryChildren.Add(child);
					}
				}

				foreach (ServiceCatalogEntry child in entry.TemporaryChildren)
				{
					child.LoadSpan.ServiceCatalog.Load = true;
					if (child.ServiceCatalog.IsNew)
					{
						child.ServiceCatalog = new ServiceCatalog(entry.ServiceCatalog.Identifier);
					}
					// The parent reference is rebuilt from the Identifier only after Save, so a
					// new parent gives its children the identifier it was saved with. A child with
					// no catalog of its own takes the parent's catalog.
					child.Parent = new ServiceCatalogEntry(entry.Identifier);
					SaveRootServiceCatalogEntry(child, deleteIds, currentEditId, ref finalCurrentEditId);
				}
			}
			else 
			{
				// Saving an empty Dependencies collection makes SaveDependencies remove every
				// stored link from this entry. This happens before the entry is deleted. A new
				// entry has nothing stored, so it skips this step and the Delete below.
				if (!entry.IsNew) 
				{
					//clear dependencies
					ServiceCatalogEntry tmpSce = new ServiceCatalogEntry(entry.Identifier);
					tmpSce.LoadSpan.Dependencies.Load = true;
					tmpSce.Dependencies = new ServiceCatalogEntryCollection();
					Save(tmpSce);
				}
				
				foreach (ServiceCatalogEntry child in entry.TemporaryChildren) 
				{
					// Each child's ActiveId is added to deleteIds before recursing. Its
					// TemporaryChildren are replaced with the stored children, so any in-memory
					// children of that child are not visited.
					deleteIds.Add(child.ActiveId);
					EntityQuery childrenViaServiceCatalogEntryQuery = new EntityQuery();
					childrenViaServiceCatalogEntryQuery.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Parent.Identifier", EntityQuery.SearchFilterCondition.Is, child.Identifier));
					child.TemporaryChildren = ServiceCatalogEntryCollectionService.Get(childrenViaServiceCatalogEntryQuery, child.LoadSpan.Children);
					SaveRootServiceCatalogEntry(child, deleteIds, currentEditId, ref finalCurrentEditId);
				}

				if (!entry.IsNew) 
				{
					Delete(entry);
				}
			}
		}

		/// <summary>
		/// Persists the specified instance of the <see cref="ServiceCatalogEntry" /> type to the database.
		/// </summary>
		/// <param name="serviceCatalogEntry">The entry to save.</param>
		public static void Save(ServiceCatalogEntry serviceCatalogEntry)
		{
			ValidateEntity(serviceCatalogEntry, "serviceCatalogEntry", false);

			#region DetailCode

			// Nothing is written unless some part of the load span is dirty.
			if (!serviceCatalogEntry.LoadSpan.IsDirty) return;

			// A new entry must have Name, Required and IsRadioButton assigned. Otherwise an
			// ArgumentException naming the missing field is thrown before any write.
			if (serviceCatalogEntry.IsNew)
			{
				if (serviceCatalogEntry.LoadSpan.Name.State != LoadSpanState.Dirty) throw new ArgumentException("The field is required and must be assigned a value.", "serviceCatalogEntry.Name");
			}

			if (serviceCatalogEntry.IsNew)
			{
				if (serviceCatalogEntry.LoadSpan.Required.State != LoadSpanState.Dirty) throw new ArgumentException("The field is required and must be assigned a value.", "serviceCatalogEntry.Required");
			}

			if (serviceCatalogEntry.IsNew)
			{
				if (serviceCatalogEntry.LoadSpan.IsRadioButton.State != LoadSpanState.Dirty) throw new ArgumentException("The field is required and must be assigned a value.", "serviceCatalogEntry.IsRadioButton");
			}

			using (ServiceCatalogEntryProvider provider = new ServiceCatalogEntryProvider())
			{
				if (serviceCatalogEntry.IsNew)
				{
					provider.Insert(serviceCatalogEntry);
				}
				else
				{
					provider.Update(serviceCatalogEntry);
				}
			}

			// Related collections are saved only after the insert or update, so they refer to a
			// stored entry. If one of them throws, UpdateDirtyLoadSpanStatuses is never reached.
			if (serviceCatalogEntry.LoadSpan.Children.State == LoadSpanState.Dirty) SaveChildren(serviceCatalogEntry);

			if (serviceCatalogEntry.LoadSpan.GroupsWithAccess.State == LoadSpanState.Dirty) GroupService.SaveGroupsWithAccessForMember(serviceCatalogEntry);

			if (serviceCatalogEntry.LoadSpan.Dependencies.State == LoadSpanState.Dirty) SaveDependencies(serviceCatalogEntry);

			if (serviceCatalogEntry.LoadSpan.Dependents.State == LoadSpanState.Dirty) SaveDependents(serviceCatalogEntry);

			UpdateDirtyLoadSpanStatuses(serviceCatalogEntry.LoadSpan);
			#endregion
		}

		/// <summary>
		/// Persists the ServiceCatalogEntries in the Children collection belonging to the specified instance of the <see cref="ServiceCatalogEntry" /> type to the database.
		/// </summary>
		/// <param name="serviceCatalogEntry">The entry to save.</param>
		private static void SaveChildren(ServiceCatalogEntry serviceCatalogEntry)
		{
			#region DetailCode

			#endregion
		}

		/// <summary>
		/// Persists the Dependencies belonging to the specified instance of the <see cref="ServiceCatalogEntry" /> type to the database.
		/// </summary>
		/// <param name="serviceCatalogEntry">The entry that is dependent on the Dependencies.</param>
		private static void SaveDependencies(ServiceCatalogEntry serviceCatalogEntry)
		{
			#region DetailCode

			// Syncs links by difference against the stored set, using a minimal load span. Stored
			// links missing from Dependencies are removed, then in-memory links not yet stored are
			// added. Links present in both are left alone. An empty Dependencies removes every
			// link where this entry is the dependent.
			ServiceCatalogEntryCollection dependencies = ServiceCatalogEntryCollectionService.GetDependencies(serviceCatalogEntry, new ServiceCatalogEntryLoadSpan(false));
			ServiceCatalogEntryCollection dependenciesToRemove = new ServiceCatalogEntryCollection();

			foreach (ServiceCatalogEntry entry in dependencies)
			{
				if (!serviceCatalogEntry.Dependencies.Contains(entry))
				{
					dependenciesToRemove.Add(entry);
				}
			}

			// Removals are collected first and applied afterwards, so the stored collection is not
			// changed while it is being enumerated.
			foreach (ServiceCatalogEntry entry in dependenciesToRemove)
			{
				RemoveDependency(serviceCatalogEntry, entry);
				dependencies.Remove(entry);
			}

			foreach (ServiceCatalogEntry entry in serviceCatalogEntry.Dependencies)
			{
				if (!dependencies.Contains(entry))
				{
					AddDependency(serviceCatalogEntry, entry);
				}
			}
			#endregion
		}

		/// <summary>
		/// Persists the Dependents belonging to the specified instance of the <see cref="ServiceCatalogEntry" /> type to the database.
		/// </summary>
		/// <param name="serviceCatalogEntry">The entry that the Dependents depend on.</param>
		private static void SaveDependents(ServiceCatalogEntry serviceCatalogEntry)
		{
			#region DetailCode

			// Mirror of SaveDependencies with the roles swapped. Here each listed entry is the
			// dependent and this entry is the dependee.
			ServiceCatalogEntryCollection dependents = ServiceCatalogEntryCollectionService.GetDependents(serviceCatalogEntry, new ServiceCatalogEntryLoadSpan(false));
			ServiceCatalogEntryCollection dependentsToRemove = new ServiceCatalogEntryCollection();

			foreach (ServiceCatalogEntry entry in dependents)
			{
				if (!serviceCatalogEntry.Dependents.Contains(entry))
				{
					dependentsToRemove.Add(entry);
				}
			}

			foreach (ServiceCatalogEntry entry in dependentsToRemove)
			{
				RemoveDependency(entry, serviceCatalogEntry);
				dependents.Remove(entry);
			}

			foreach (ServiceCatalogEntry entry in serviceCatalogEntry.Dependents)
			{
				if (!dependents.Contains(entry))
				{
					AddDependency(entry, serviceCatalogEntry);
				}
			}
			#endregion
		}

		/// <summary>
		/// Deletes the specified instance of the <see cref="ServiceCatalogEntry" /> type from the database.
		/// </summary>
		/// <param name="serviceCatalogEntry">The entry to delete.</param>
		public static void Delete(ServiceCatalogEntry serviceCatalogEntry)
		{
			// Removes only this entry's row through the provider. Children and dependency links
			// are not visited here; SaveRootServiceCatalogEntry clears links and deletes children
			// before calling this.
			ValidateEntity(serviceCatalogEntry, "serviceCatalogEntry");

			#region DetailCode

			using (ServiceCatalogEntryProvider provider = new ServiceCatalogEntryProvider())
			{
				provider.Delete(serviceCatalogEntry);
			}
			#endregion
		}

		#region Group Permissions Carry Forward
		/// <summary>
		/// Determines whether a ServiceCatalogEntry should be carried forward based on the ServiceCatalogEntry access permissions and the user's groups.
		/// </summary>
		/// <param name="serviceCatalogEntry">The ServiceCatalogEntry to check for access permission.</param>
		/// <param name="groups">The user's groups.</param>
		/// <returns>Returns <c>true</c> if the ServiceCatalogEntry should be carried forward, will return <c>false</c> if the ServiceCatalogEntry should not be carried forward.</returns>
		public static bool CanGroupsAccessServiceCatalogEntry(ServiceCatalogEntry serviceCatalogEntry, GroupCollection groups)
		{
			// An empty GroupsWithAccess means the entry is unrestricted. Otherwise one shared
			// group is enough.
			if (serviceCatalogEntry.GroupsWithAccess.Count == 0) return true;

			foreach (Group group in groups)
			{
				if (serviceCatalogEntry.GroupsWithAccess.Contains(group))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Determines whether a ServiceCatalogEntry should be carried forward based on the Rep ServiceCatalogEntry access permissions and the user's groups.
		/// </summary>
		/// <param name="serviceCatalogEntry">The ServiceCatalogEntry to check for access permission.</param>
		/// <param name="groups">The user's groups.</param>
		/// <returns>Returns <c>true</c> if the ServiceCatalogEntry should be carried forward, will return <c>false</c> if the ServiceCatalogEntry should not be carried forward.</returns>
		public static bool CanRepGroupsAccessServiceCatalogEntry(ServiceCatalogEntry serviceCatalogEntry, GroupCollection groups)
		{
			// Only RepOnly groups count here. With none, access is granted even if groups of other
			// types are listed. For example, with A as RepOnly and B as CustomerType, a user in B
			// alone fails this check but passes the customer check.
			GroupCollection repGroupsWithAccess = new GroupCollection();
			foreach (Group groupWithAccess in serviceCatalogEntry.GroupsWithAccess)
			{
				if (groupWithAccess.GroupType == GroupType.RepOnly)
				{
					repGroupsWithAccess.Add(groupWithAccess);
				}
			}

			if (repGroupsWithAccess.Count == 0) return true;

			foreach (Group group in groups)
			{
				if (repGroupsWithAccess.Contains(group))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Determines whether a ServiceCatalogEntry should be carried forward based on the Customer ServiceCatalogEntry access permissions and the user's groups.
		/// </summary>
		/// <param name="serviceCatalogEntry">The ServiceCatalogEntry to check for access permission.</param>
		/// <param name="groups">The user's groups.</param>
		/// <returns>Returns <c>true</c> if the ServiceCatalogEntry should be carried forward, will return <c>false</c> if the ServiceCatalogEntry should not be carried forward.</returns>
		public static bool CanCustomerGroupsAccessServiceCatalogEntry(ServiceCatalogEntry serviceCatalogEntry, GroupCollection groups)
		{
			// Only CustomerType groups count. With none, access is granted whatever other groups
			// are listed.
			GroupCollection customerGroupsWithAccess = new GroupCollection();
			foreach (Group groupWithAccess in serviceCatalogEntry.GroupsWithAccess)
			{
				if (groupWithAccess.GroupType == GroupType.CustomerType)
				{
					customerGroupsWithAccess.Add(groupWithAccess);
				}
			}

			if (customerGroupsWithAccess.Count == 0) return true;

			foreach (Group group in groups)
			{
				if (customerGroupsWithAccess.Contains(group))
				{
					return true;
				}
			}

			return false;
		}
		#endregion

		#region Report Counts

		/// <summary>
		/// Gets the number of ServiceCatalogEntries that have Change Templates.
		/// </summary>
		/// <returns>Returns the number of ServiceCatalogEntries that have Change Templates.</returns>
		public static int GetEntriesWithChangeTemplateCount()
		{
			int count = 0;

			EntityQuery query = new EntityQuery();
			// Counts entries whose ChangeTemplate reference is not null, once per entry.
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("ChangeTemplate.Identifier", EntityQuery.SearchFilterCondition.IsNotDBNull, null));

			using (ServiceCatalogEntryProvider provider = new ServiceCatalogEntryProvider())
			{
				count = provider.GetCollectionCount(query);
			}

			return count;
		}

		/// <summary>
		/// Gets the number of ServiceCatalogEntries that have Purchase Templates.
		/// </summary>
		/// <returns>Returns the number of ServiceCatalogEntries that have Purchase Templates.</returns>
		public static int GetEntriesWithPurchaseTemplateCount()
		{
			int count = 0;

			EntityQuery query = new EntityQuery();
			// Counts entries whose PurchaseTemplate reference is not null.
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("PurchaseTemplate.Identifier", EntityQuery.SearchFilterCondition.IsNotDBNull, null));

			using (ServiceCatalogEntryProvider provider = new ServiceCatalogEntryProvider())
			{
				count = provider.GetCollectionCount(query);
			}

			return count;
		}

		/// <summary>
		/// Gets the number of ServiceCatalogEntries that have Configuration Items.
		/// </summary>
		/// <returns>Returns the number of ServiceCatalogEntries that have Configuration Items.</returns>
		public static int GetEntriesWithConfigurationItemCount()
		{
			int count = 0;

			EntityQuery query = new EntityQuery();
			// Counts entries whose ConfigurationItem reference is not null.
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("ConfigurationItem.Identifier", EntityQuery.SearchFilterCondition.IsNotDBNull, null));

			using (ServiceCatalogEntryProvider provider = new ServiceCatalogEntryProvider())
			{
				count = provider.GetCollectionCount(query);
			}

			return count;
		}

		#endregion

		#region Dependencies

		/// <summary>
		/// Records that dependent depends on dependee. Argument order sets the direction.
		/// </summary>
		public static void AddDependency(ServiceCatalogEntry dependent, ServiceCatalogEntry dependee)
		{
			ValidateEntity(dependent, "dependent");
			ValidateEntity(dependee, "dependee");

			using (ServiceCatalogEntryProvider provider = new ServiceCatalogEntryProvider())
			{
				provider.AddDependency(dependent, dependee);
			}
		}

		/// <summary>
		/// Removes the link in the same direction AddDependency creates it.
		/// </summary>
		public static void RemoveDependency(ServiceCatalogEntry dependent, ServiceCatalogEntry dependee)
		{
			ValidateEntity(dependent, "dependent");
			ValidateEntity(dependee, "dependee");

			using (ServiceCatalogEntryProvider provider = new ServiceCatalogEntryProvider())
			{
				provider.RemoveDependency(dependent, dependee);
			}
		}

		#endregion
	}

	#endregion

	#region ServiceCatalogService Class
	/// <summary>
	/// The ServiceCatalogService type provides a set of methods for reading, writing, and removing instances of the Fenvolia.cSupport.Entities.ServiceCatalog type.
	/// </summary>
	public class ServiceCatalogService : ServiceBase
	{
		/// <summary>
		/// All members are static, so no instance is created.
		/// </summary>
		private ServiceCatalogService() { }

		/// <summary>
		/// Gets the <see cref="ServiceCatalog" /> with the specified identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the ServiceCatalog to get.</param>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>The ServiceCatalog for the specified identifier.</returns>
		public static ServiceCatalog Get(int identifier, ServiceCatalogLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			#region DetailCode

			ServiceCatalog serviceCatalog = null;

			using (ServiceCatalogProvider provider = new ServiceCatalogProvider())
			{
				serviceCatalog = provider.Get(identifier, loadSpan);
			}

			if (serviceCatalog.LoadSpan.GroupsWithAccess.Load)
			{
				serviceCatalog.SetLoadingStatus(true);
				serviceCatalog.GroupsWithAccess = GroupCollectionService.GetGroupsWithAccessForMember(serviceCatalog, serviceCatalog.LoadSpan.GroupsWithAccess);
				serviceCatalog.SetLoadingStatus(false);
			}

			if (serviceCatalog.LoadSpan.RootServices.Load)
			{
				serviceCatalog.SetLoadingStatus(true);

				// Root services are the entries of this catalog that have no parent, ordered by
				// Position.
				EntityQuery query = new EntityQuery();
				query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "ServiceCatalog.Identifier", EntityQuery.SearchFilterCondition.Is, serviceCatalog.Identifier));
				query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "Parent.Identifier", EntityQuery.SearchFilterCondition.IsDBNull, null));
				query.SortExpression = "Position";
				serviceCatalog.RootServices = ServiceCatalogEntryCollectionService.Get(query, serviceCatalog.LoadSpan.RootServices);

				serviceCatalog.SetLoadingStatus(false);
			}

			return serviceCatalog;
			#endregion
		}

		/// <summary>
		/// Fills the specified instance of the <see cref="ServiceCatalog" /> type with data from the persistence layer.
		/// </summary>
		/// <param name="serviceCatalog">The ServiceCatalog to fill with data.</param>
		internal static void Fill(ServiceCatalog serviceCatalog)
		{
			ValidateEntity(serviceCatalog, "serviceCatalog");

			#region DetailCode

			if (serviceCatalog.LoadSpan.LoadProperties)
			{
				using (ServiceCatalogProvider provider = new ServiceCatalogProvider())
				{
					provider.Fill(serviceCatalog);
				}

				if (serviceCatalog.LoadSpan.GroupsWithAccess.Load && serviceCatalog.LoadSpan.GroupsWithAccess.State != LoadSpanState.Dirty)
				{
					serviceCatalog.SetLoadingStatus(true);
					serviceCatalog.GroupsWithAccess = GroupCollectionService.GetGroupsWithAccessForMember(serviceCatalog, serviceCatalog.LoadSpan.GroupsWithAccess);
					serviceCatalog.SetLoadingStatus(false);
				}

				// A Dirty RootServices collection is not reloaded, so unsaved in-memory changes
				// are kept.
				if (serviceCatalog.LoadSpan.RootServices.Load && serviceCatalog.LoadSpan.RootServices.State != LoadSpanState.Dirty)
				{
					EntityQuery query = new EntityQuery();
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "ServiceCatalog.Identifier", EntityQuery.SearchFilterCondition.Is, serviceCatalog.Identifier));
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "Parent.Identifier", EntityQuery.SearchFilterCondition.IsDBNull, null));
					query.SortExpression = "Position";
					serviceCatalog.SetLoadingStatus(true);
					serviceCatalog.RootServices = ServiceCatalogEntryCollectionService.Get(query, serviceCatalog.LoadSpan.RootServices);

					serviceCatalog.SetLoadingStatus(false);
				}
			}
			#endregion
		}

		/// <summary>
		/// Persists the specified instance of the <see cref="ServiceCatalog" /> type to the database.
		/// </summary>
		/// <param name="serviceCatalog">The ServiceCatalog to save.</param>
		public static void Save(ServiceCatalog serviceCatalog)
		{
			ValidateEntity(serviceCatalog, "serviceCatalog", false);

			#region DetailCode

			if (!serviceCatalog.LoadSpan.IsDirty) return;

			// A new catalog must have Name assigned before insert.
			if (serviceCatalog.IsNew)
			{
				if (serviceCatalog.LoadSpan.Name.State != LoadSpanState.Dirty) throw new ArgumentException("The field is required and must be assigned a value.", "serviceCatalog.Name");
			}

			using (ServiceCatalogProvider provider = new ServiceCatalogProvider())
			{
				if (serviceCatalog.IsNew)
				{
					provider.Insert(serviceCatalog);
				}
				else
				{
					provider.Update(serviceCatalog);
				}
			}


			if (serviceCatalog.LoadSpan.GroupsWithAccess.State == LoadSpanState.Dirty) GroupService.SaveGroupsWithAccessForMember(serviceCatalog);

			UpdateDirtyLoadSpanStatuses(serviceCatalog.LoadSpan);
			#endregion
		}

		/// <summary>
		/// Deletes the specified instance of the <see cref="ServiceCatalog" /> type from the database.
		/// </summary>
		/// <param name="serviceCatalog">The ServiceCatalog to delete.</param>
		public static void Delete(ServiceCatalog serviceCatalog)
		{
			ValidateEntity(serviceCatalog, "serviceCatalog");

			#region DetailCode

			using (ServiceCatalogProvider provider = new ServiceCatalogProvider())
			{
				provider.Delete(serviceCatalog);
			}
			#endregion
		}

		#region Group Permissions Carry Forward
		/// <summary>
		/// Determines whether a ServiceCatalog should be carried forward based on the ServiceCatalog access permissions and the user's groups.
		/// </summary>
		/// <param name="serviceCatalog">The ServiceCatalog to check for access permission.</param>
		/// <param name="groups">The user's groups.</param>
		/// <returns>Returns <c>true</c> if the ServiceCatalog should be carried forward, will return <c>false</c> if the ServiceCatalog should not be carried forward.</returns>
		public static bool CanGroupsAccessServiceCatalog(ServiceCatalog serviceCatalog, GroupCollection groups)
		{
			// An empty GroupsWithAccess means the catalog is unrestricted. Otherwise one shared
			// group is enough.
			if (serviceCatalog.GroupsWithAccess.Count == 0) return true;

			foreach (Group group in groups)
			{
				if (serviceCatalog.GroupsWithAccess.Contains(group))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Determines whether a ServiceCatalog should be carried forward based on the Rep ServiceCatalog access permissions and the user's groups.
		/// </summary>
		/// <param name="serviceCatalog">The ServiceCatalog to check for access permission.</param>
		/// <param name="groups">The user's groups.</param>
		/// <returns>Returns <c>true</c> if the ServiceCatalog should be carried forward, will return <c>false</c> if the ServiceCatalog should not be carried forward.</returns>
		public static bool CanRepGroupsAccessServiceCatalog(ServiceCatalog serviceCatalog, GroupCollection groups)
		{
			// Only RepOnly groups count. With none, access is granted.
			GroupCollection repGroupsWithAccess = new GroupCollection();
			foreach (Group groupWithAccess in serviceCatalog.GroupsWithAccess)
			{
				if (groupWithAccess.GroupType == GroupType.RepOnly)
				{
					repGroupsWithAccess.Add(groupWithAccess);
				}
			}

			if (repGroupsWithAccess.Count == 0) return true;

			foreach (Group group in groups)
			{
				if (repGroupsWithAccess.Contains(group))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Determines whether a ServiceCatalog should be carried forward based on the Customer ServiceCatalog access permissions and the user's groups.
		/// </summary>
		/// <param name="serviceCatalog">The ServiceCatalog to check for access permission.</param>
		/// <param name="groups">The user's groups.</param>
		/// <returns>Returns <c>true</c> if the ServiceCatalog should be carried forward, will return <c>false</c> if the ServiceCatalog should not be carried forward.</returns>
		public static bool CanCustomerGroupsAccessServiceCatalog(ServiceCatalog serviceCatalog, GroupCollection groups)
		{
			// Only CustomerType groups count. With none, access is granted.
			GroupCollection customerGroupsWithAccess = new GroupCollection();
			foreach (Group groupWithAccess in serviceCatalog.GroupsWithAccess)
			{
				if (groupWithAccess.GroupType == GroupType.CustomerType)
				{
					customerGroupsWithAccess.Add(groupWithAccess);
				}
			}

			if (customerGroupsWithAccess.Count == 0) return true;

			foreach (Group group in groups)
			{
				if (customerGroupsWithAccess.Contains(group))
				{
					return true;
				}
			}

			return false;
		}
		#endregion
	}

	#endregion
	#endregion
}

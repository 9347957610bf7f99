using System;
using System.Collections;
using System.Collections.Generic;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using GroupType = Fenvolia.cSupport.Entities.GroupTypes;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides the services for managing <see cref="Group"/> objects.
	/// </summary>
	public sealed class GroupService : ServiceBase
	{
		#region Private Composite Services Layer Methods

		private GroupService () { }

		public static Group Get ( int identifier, GroupLoadSpan loadSpan ) {
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// GroupType must be loaded whenever a member or groups-with-access collection is still
			// to be loaded, because LoadMembers and the access check below branch on the group
			// type.
			if ( (loadSpan.SupportRepMembers.Load && loadSpan.SupportRepMembers.State == LoadSpanState.NotLoaded) ||
				(loadSpan.CustomerMembers.Load && loadSpan.CustomerMembers.State == LoadSpanState.NotLoaded) ||
				(loadSpan.CompanyMembers.Load && loadSpan.CompanyMembers.State == LoadSpanState.NotLoaded) ||
				(loadSpan.AssetMembers.Load && loadSpan.AssetMembers.State == LoadSpanState.NotLoaded) ||
				(loadSpan.ConfigurationItemMembers.Load && loadSpan.ConfigurationItemMembers.State == LoadSpanState.NotLoaded) ||
				(loadSpan.GroupsWithAccess.Load && loadSpan.GroupsWithAccess.State == LoadSpanState.NotLoaded) ) {

				loadSpan.GroupType.Load = true;
			}

			Group group = null;

			using ( GroupProvider provider = new GroupProvider() ) {
				// Get the object.
				group = provider.Get(identifier, loadSpan);

				// Get the roles for the group.
				if ( group.LoadSpan.Roles.Load ) {
					group.Roles = provider.GetRoles(group);
				}
			}

			// Load the group's members.
			LoadMembers(group);

			// Load the groups with access, when requested.
			if ( group.LoadSpan.GroupsWithAccess.Load && group.LoadSpan.GroupsWithAccess.State == LoadSpanState.NotLoaded ) {
				// Groups with access apply only to asset and configuration item groups. For other
				// types the request is left unfulfilled.
				if ( group.GroupType == GroupType.Asset || group.GroupType == GroupType.ConfigurationItem ) {
					group.GroupsWithAccess = GroupCollectionService.GetGroupsWithAccessForMember(group, new GroupLoadSpan(true));
				}
			}

			return group;
		}

		internal static void Fill ( Group group ) {
			ValidateEntity(group, "group");

			// Check the load span for loading properties.
			if ( group.LoadSpan.LoadProperties ) {
				// Determine if the GroupType needs loaded.
				if ( (group.LoadSpan.SupportRepMembers.Load && group.LoadSpan.SupportRepMembers.State == LoadSpanState.NotLoaded) ||
					(group.LoadSpan.CustomerMembers.Load && group.LoadSpan.CustomerMembers.State == LoadSpanState.NotLoaded) ||
					(group.LoadSpan.CompanyMembers.Load && group.LoadSpan.CompanyMembers.State == LoadSpanState.NotLoaded) ||
					(group.LoadSpan.AssetMembers.Load && group.LoadSpan.AssetMembers.State == LoadSpanState.NotLoaded) ||
					(group.LoadSpan.ConfigurationItemMembers.Load && group.LoadSpan.ConfigurationItemMembers.State == LoadSpanState.NotLoaded) ||
					(group.LoadSpan.GroupsWithAccess.Load && group.LoadSpan.GroupsWithAccess.State == LoadSpanState.NotLoaded) ) {

					group.LoadSpan.GroupType.Load = true;
				}

				using ( GroupProvider provider = new GroupProvider() ) {
					// Fill the object.
					provider.Fill(group);

					// Get the roles for the group.
					if ( group.LoadSpan.Roles.Load && group.LoadSpan.Roles.State == LoadSpanState.NotLoaded ) {
						// Roles are assigned inside loading status, as LoadMembers does for member
						// collections.
						group.SetLoadingStatus(true);
						group.Roles = provider.GetRoles(group);
						group.SetLoadingStatus(false);
					}
				}

				// Load the members of the group, when requested.
				LoadMembers(group);

				// Load the groups with access, when requested.
				if ( group.LoadSpan.GroupsWithAccess.Load && group.LoadSpan.GroupsWithAccess.State == LoadSpanState.NotLoaded ) {
					if ( group.GroupType == GroupType.Asset || group.GroupType == GroupType.ConfigurationItem ) {
						group.GroupsWithAccess = GroupCollectionService.GetGroupsWithAccessForMember(group, new GroupLoadSpan(true));
					}
				}
			}
		}

		public static void Save ( Group group ) {
			ValidateEntity(group, "group", false);

			// Check the load span for changes.
			if ( !group.LoadSpan.IsDirty ) {
				return;
			}

			// New groups are always checked for duplicates. Existing groups are checked only when
			// Name or GroupType changes, the two values reported as the duplicate key.
			bool duplicateCheck = group.IsNew;

			// Local variables.
			Group duplicate = null;

			// Check the Name property for invalid values.
			if ( group.IsNew && group.LoadSpan.Name.State != LoadSpanState.Dirty ) {
				throw new ArgumentException("The field is required and must be assigned a value.", "group.Name");
			}

			if ( group.LoadSpan.Name.State == LoadSpanState.Dirty ) {
				// Check to make sure that the property is not null.
				if ( group.Name == null ) {
					throw new ArgumentNullException("group.Name", "The parameter cannot be null.");
				}

				// Check to make sure that the property is not empty.
				if ( group.Name == String.Empty ) {
					throw new ArgumentOutOfRangeException("group.Name", group.Name, "The value is not valid.");
				}
			}

			// Set the duplicate check flag.
			if ( group.LoadSpan.Name.State == LoadSpanState.Dirty ) duplicateCheck = true;

			// Check the GroupType property for invalid values.
			if ( group.IsNew && group.LoadSpan.GroupType.State != LoadSpanState.Dirty ) {
				throw new ArgumentException("The field is required and must be assigned a value.", "group.GroupType");
			}

			// Set the duplicate check flag.
			if ( group.LoadSpan.GroupType.State == LoadSpanState.Dirty ) duplicateCheck = true;

			#region Database Work

			// Wrap the following calls inside a transaction.
			try {
				TransactionManager.BeginTransaction();

				using ( GroupProvider provider = new GroupProvider() ) {
					if ( duplicateCheck ) {
						// Check for duplicates.
						group.LoadSpan.Name.Load = true;
						group.LoadSpan.GroupType.Load = true;

						// Only PendingDeletion is read from the match, to tell a soft-deleted
						// group from a live one.
						GroupLoadSpan loadSpan = new GroupLoadSpan(false);
						loadSpan.PendingDeletion.Load = true;

						duplicate = provider.GetDuplicateEntity(group, loadSpan);
					}

					if ( duplicate != null ) {
						// Update the Group when pendingDeletion = true and we are acting
						// user save (since we are doing a duplicate check we are saving a new 
						// group meaning we need to recover the data rather than creating new entry).
						if ( duplicate.PendingDeletion && group.IsNew ) {
							group.SetIdentifier(duplicate.Identifier);
							group.PendingDeletion = false;
							group.LoadSpan.Description.SetState(LoadSpanState.Dirty);
							provider.Update(group);
						}
						else {
							// Throw a duplicate entry exception.
							DuplicateEntryException ex = new DuplicateEntryException("Duplicate entry found.");
							ex.Parameters.Add("Name", group.Name.ToString());
							ex.Parameters.Add("GroupType", group.GroupType.ToString());
							throw ex;
						}
					}
					else if ( group.IsNew ) {
						provider.Insert(group);
					}
					else {
						provider.Update(group);
					}

					// Save the roles of the group.
					if ( group.LoadSpan.Roles.State == LoadSpanState.Dirty ) {
						provider.SaveRoles(group);
					}
				}

				// Save the members of the group.
				SaveMembers(group);

				// Save the groups with access, when requested.
				if ( group.GroupType == GroupType.Asset || group.GroupType == GroupType.ConfigurationItem ) {
					if ( group.LoadSpan.GroupsWithAccess.State == LoadSpanState.Dirty ) {
						SaveGroupsWithAccessForMember(group);
					}
				}

				// Commit the transaction.
				TransactionManager.ActiveTransaction.Commit();
			}
			catch ( Exception ex ) {
				// Rollback is attempted only while a transaction is still open.
				if ( TransactionManager.InTransaction ) {
					TransactionManager.ActiveTransaction.Rollback(ex);
				}

				throw;
			}

			#endregion Database Work

			// Reached only after a successful commit. On failure the load span stays dirty, so the
			// same changes can be saved again.
			UpdateDirtyLoadSpanStatuses(group.LoadSpan);
		}

		public static void Delete ( Group group ) {
			ValidateEntity(group, "group");

			GroupProvider groupProxy = new GroupProvider();
			// Holds the List of Support Reps
			List<int> supportRepList = new List<int>();
			// if groupType is SupportRep add the support rep id to the list.
			if ( group.GroupType == GroupType.SupportRep ) {
				group.LoadSpan.SupportRepMembers.Load = true;
				foreach ( SupportRepresentative rep in group.SupportRepMembers ) {
					supportRepList.Add(rep.Identifier);
				}
			}
			// Using our groupProxy try deleting the group
			try {
				// if the group is a support rep group, and there are primary members
				// throw an exception, cannot delete.
				if ( group.GroupType == GroupType.SupportRep &&
					SupportRepresentativeCollectionService.GetPrimaryGroupMembers(group, new SupportRepresentativeLoadSpan(false)).Count > 0 ) {
					throw new FenvoliaException(
						"A group containing primary members cannot be deleted. Use the Support Representative screen to change the primary group membership of each primary member.",
						ExceptionCodes.InvalidOperation);
				}
				groupProxy.Delete(group);
				// if the group is a supportRep group and we're running in the webContext
				// reset any of the supportRep entities.
				if ( group.GroupType == GroupType.SupportRep && System.Web.HttpContext.Current != null ) {
					foreach ( int rep in supportRepList ) {
						CurrentRepProxyService.ResetSupportRepresentative(rep);
					}
				}
			}
			catch ( FenvoliaConstraintException ) {
				// Do not change this to a referential exception.

				group.LoadSpan.PendingDeletion.Load = true;
				if ( !group.PendingDeletion ) {
					// If the group is already pending deletion, the constraint failure is
					// swallowed and Delete returns without error. Otherwise the load span is
					// swapped for an empty one, so the update sees only the PendingDeletion change
					// and none of the group's other edits.
					try {
						// Wrap the following database calls inside a transaction.
						TransactionManager.BeginTransaction();

						// Save the load span temporarly.
						GroupLoadSpan tempLoadSpan = group.LoadSpan;
						
						// Clear the load span temporarly.
						group.SetLoadSpan(new GroupLoadSpan(false));

						// Mark the group as pending deletion.
						group.PendingDeletion = true;

						// Persist the change.
						groupProxy.Update(group);

						// Marking PendingDeletion as loaded on the restored span keeps the flag
						// set above from counting as an unsaved change.
						tempLoadSpan.PendingDeletion.Load = true;
						tempLoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);

						// Restore the load span.
						group.SetLoadSpan(tempLoadSpan);

						// Remove all the group members from the group.
						groupProxy.RemoveMembers(group);

						// Commit the transaction.
						TransactionManager.ActiveTransaction.Commit();

						// if the group is a supportRep group and we're running in the webContext
						// reset any of the supportRep entities.
						if ( group.GroupType == GroupType.SupportRep && System.Web.HttpContext.Current != null ) {
							foreach ( int rep in supportRepList ) {
								CurrentRepProxyService.ResetSupportRepresentative(rep);
							}
						}
					}
					catch ( Exception ex ) {
						if ( TransactionManager.InTransaction ) {
							TransactionManager.ActiveTransaction.Rollback(ex);
						}

						throw;
					}
				}
			}
			finally {
				// The provider is shared by the delete and the pending-deletion path, so it is
				// disposed here rather than in a using block.
				if ( groupProxy != null ) {
					groupProxy.Dispose();
				}
			}
		}

		public static void AddMember ( IGroupMember member, Group group ) {
			ValidateEntity(member as EntityBase, "member");
			ValidateEntity(group, "group");

			using ( GroupProvider provider = new GroupProvider() ) {
				provider.AddMember(member, group);
			}
		}

		public static void RemoveMember ( IGroupMember member, Group group ) {
			ValidateEntity(member as EntityBase, "member");
			ValidateEntity(group, "group");

			using ( GroupProvider provider = new GroupProvider() ) {
				provider.RemoveMember(member, group);
			}
		}

		/// <summary>
		/// Brings customer membership in line with the company list. Customers of companies dropped
		/// from the list are removed from the group. Customers of newly listed companies who are
		/// not yet members are added. Companies in both lists are left alone.
		/// </summary>
		public static void ApplyCompanyMembershipChangesToCustomers ( Group group, CompanyCollection companyMembers ) {
			ValidateEntity(group, "group");

			if ( companyMembers == null ) {
				throw new ArgumentNullException("companyMembers", "The collection cannot be null");
			}

			// Get the database list of companies.
			CompanyCollection databaseCompanyMembers = CompanyCollectionService.GetGroupMembers(group, new CompanyLoadSpan(false));

			CompanyCollection companiesToRemove = new CompanyCollection();

			CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(false);
			customerLoadSpan.Guid.Load = true;

			foreach ( Company databaseCompany in databaseCompanyMembers ) {
				if ( !companyMembers.Contains(databaseCompany) ) {
					companiesToRemove.Add(databaseCompany);
				}
			}

			using ( GroupProvider provider = new GroupProvider() ) {
				foreach ( Company company in companiesToRemove ) {
					// Remove the company from the database list.
					databaseCompanyMembers.Remove(company);

					foreach ( Customer customer in CustomerCollectionService.GetGroupMembersForCompany(group, company, customerLoadSpan) ) {
						// Remove the customer from the group.
						provider.RemoveMember(customer, group);
					}
				}

				foreach ( Company company in companyMembers ) {
					if ( !databaseCompanyMembers.Contains(company) ) {
						foreach ( Customer customer in CustomerCollectionService.GetNonGroupMembersForCompany(group, company, customerLoadSpan) ) {
							// Add the customer to the group.
							provider.AddMember(customer, group);
						}
					}
				}
			}
		}

		/// <summary>
		/// Same as the group overload, applied across the groups of one company. Customers of
		/// dropped groups are removed, and customers of added groups are added.
		/// </summary>
		public static void ApplyCompanyMembershipChangesToCustomers ( Company company, GroupCollection companyGroups ) {
			ValidateEntity(company, "company");

			if ( companyGroups == null ) {
				throw new ArgumentNullException("companyGroups", "The collection cannot be null");
			}

			// Get the database list of groups.
			GroupLoadSpan groupLoadSpan = new GroupLoadSpan(false);
			groupLoadSpan.GroupType.Load = true;
			GroupCollection databaseGroups = GroupCollectionService.GetGroupsForMember(company, groupLoadSpan);

			GroupCollection groupsToRemove = new GroupCollection();

			CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(false);
			customerLoadSpan.Guid.Load = true;

			foreach ( Group databaseGroup in databaseGroups ) {
				if ( !companyGroups.Contains(databaseGroup) ) {
					groupsToRemove.Add(databaseGroup);
				}
			}

			using ( GroupProvider provider = new GroupProvider() ) {
				foreach ( Group group in groupsToRemove ) {
					// Remove the group from the database list.
					databaseGroups.Remove(group);

					foreach ( Customer customer in CustomerCollectionService.GetGroupMembersForCompany(group, company, customerLoadSpan) ) {
						// Remove the customer from the group.
						provider.RemoveMember(customer, group);
					}
				}

				foreach ( Group group in companyGroups ) {
					if ( !databaseGroups.Contains(group) ) {
						foreach ( Customer customer in CustomerCollectionService.GetNonGroupMembersForCompany(group, company, customerLoadSpan) ) {
							// Add the customer to the group.
							provider.AddMember(customer, group);
						}
					}
				}
			}
		}

		internal static void RemoveMemberFromGroups ( IGroupMember member ) {
			ValidateEntity(member as EntityBase, "member");

			using ( GroupProvider provider = new GroupProvider() ) {
				provider.RemoveMemberFromGroups(member);
			}
		}

		/// <summary>
		/// Makes the stored groups of the member match member.Groups. The member is removed from
		/// unlisted groups and added to newly listed ones.
		/// </summary>
		internal static void SaveGroupsForMember ( IGroupMember member ) {
			ValidateEntity(member as EntityBase, "member");

			GroupLoadSpan loadSpan = new GroupLoadSpan(false);
			loadSpan.GroupType.Load = true;

			GroupCollection persistedGroups = GroupCollectionService.GetGroupsForMember(member, loadSpan);

			GroupCollection groupsToRemove = new GroupCollection();

			foreach ( Group persistedGroup in persistedGroups ) {
				if ( !member.Groups.Contains(persistedGroup) ) {
					groupsToRemove.Add(persistedGroup);
				}
			}

			using ( GroupProvider provider = new GroupProvider() ) {
				foreach ( Group groupToRemove in groupsToRemove ) {
					provider.RemoveMember(member, groupToRemove);
					persistedGroups.Remove(groupToRemove);
				}

				foreach ( Group group in member.Groups ) {
					if ( !persistedGroups.Contains(group) ) {
						provider.AddMember(member, group);
					}
				}
			}
		}

		/// <summary>
		/// Makes the stored access groups match member.GroupsWithAccess. persistedGroups is not
		/// pruned here, which is harmless because removed groups are not in the new list.
		/// </summary>
		public static void SaveGroupsWithAccessForMember ( IGroupWithAccessMember member ) {
			ValidateEntity(member as EntityBase, "member");

			GroupLoadSpan loadSpan = new GroupLoadSpan(false);
			loadSpan.GroupType.Load = true;

			GroupCollection persistedGroups = GroupCollectionService.GetGroupsWithAccessForMember(member, loadSpan);

			GroupCollection groupsToRemove = new GroupCollection();

			foreach ( Group persistedGroup in persistedGroups ) {
				if ( !member.GroupsWithAccess.Contains(persistedGroup) ) {
					groupsToRemove.Add(persistedGroup);
				}
			}

			using ( GroupProvider provider = new GroupProvider() ) {
				foreach ( Group groupToRemove in groupsToRemove ) {
					provider.RemoveGroupWithAccessFromMember(member, groupToRemove);
				}

				foreach ( Group group in member.GroupsWithAccess ) {
					if ( !persistedGroups.Contains(group) ) {
						provider.AddGroupWithAccessToMember(member, group);
					}
				}
			}
		}

		/// <summary>
		/// Only the collection that matches the group type is loaded. Requests for other member
		/// kinds are ignored and stay NotLoaded. Company members are always read with an empty load
		/// span, whatever the CompanyMembers span asks for.
		/// </summary>
		private static void LoadMembers ( Group group ) {
			group.SetLoadingStatus(true);
			if ( group.GroupType == GroupType.SupportRep ) {
				if ( group.LoadSpan.SupportRepMembers.Load && group.LoadSpan.SupportRepMembers.State == LoadSpanState.NotLoaded ) {
					group.SupportRepMembers = SupportRepresentativeCollectionService.GetGroupMembers(group, group.LoadSpan.SupportRepMembers);
				}
			}
			else if ( group.GroupType == GroupType.Customer ) {
				if ( group.LoadSpan.CustomerMembers.Load && group.LoadSpan.CustomerMembers.State == LoadSpanState.NotLoaded ) {
					group.CustomerMembers = CustomerCollectionService.GetGroupMembers(group, group.LoadSpan.CustomerMembers);
				}
				if ( group.LoadSpan.CompanyMembers.Load && group.LoadSpan.CompanyMembers.State == LoadSpanState.NotLoaded ) {
					group.CompanyMembers = CompanyCollectionService.GetGroupMembers(group, new CompanyLoadSpan(false));
				}
			}
			else if ( group.GroupType == GroupType.Asset ) {
				if ( group.LoadSpan.AssetMembers.Load && group.LoadSpan.AssetMembers.State == LoadSpanState.NotLoaded ) {
					group.AssetMembers = AssetCollectionService.GetGroupMembers(group, group.LoadSpan.AssetMembers);
				}
			}
			else if ( group.GroupType == GroupType.ConfigurationItem ) {
				if ( group.LoadSpan.ConfigurationItemMembers.Load && group.LoadSpan.ConfigurationItemMembers.State == LoadSpanState.NotLoaded ) {
					group.ConfigurationItemMembers = ConfigurationItemCollectionService.GetGroupMembers(group, group.LoadSpan.ConfigurationItemMembers);
				}
			}
			group.SetLoadingStatus(false);
		}

		private static void SaveMembers ( Group group ) {
			// GroupType is flagged for loading before the branches read it, since the caller's
			// span may not include it.
			group.LoadSpan.GroupType.Load = true;

			if ( group.GroupType == GroupType.SupportRep ) {
				if ( group.LoadSpan.SupportRepMembers.State == LoadSpanState.Dirty ) {
					// Current membership is reread from the database, so the comparison is against
					// stored rows rather than the in-memory list being saved.
					SaveMembers(group, group.SupportRepMembers,
						SupportRepresentativeCollectionService.GetGroupMembers(group, new SupportRepresentativeLoadSpan(false)));
				}
			}
			else if ( group.GroupType == GroupType.Customer ) {
				if ( group.LoadSpan.CustomerMembers.State == LoadSpanState.Dirty ) {
					SaveMembers(group, group.CustomerMembers,
						CustomerCollectionService.GetGroupMembers(group, new CustomerLoadSpan(false)));
				}
				if ( group.LoadSpan.CompanyMembers.State == LoadSpanState.Dirty ) {
					SaveMembers(group, group.CompanyMembers,
						CompanyCollectionService.GetGroupMembers(group, new CompanyLoadSpan(false)));
				}
			}
			else if ( group.GroupType == GroupType.Asset ) {
				if ( group.LoadSpan.AssetMembers.State == LoadSpanState.Dirty ) {
					SaveMembers(group, group.AssetMembers,
						AssetCollectionService.GetGroupMembers(group, new AssetLoadSpan(false)));
				}

			}
			else if ( group.GroupType == GroupType.ConfigurationItem ) {
				if ( group.LoadSpan.ConfigurationItemMembers.State == LoadSpanState.Dirty ) {
					SaveMembers(group, group.ConfigurationItemMembers,
						ConfigurationItemCollectionService.GetGroupMembers(group, new ConfigurationItemLoadSpan(false)));
				}
			}
		}

		/// <summary>
		/// Removes members that are in currentMembers but not in newMembers, then adds members that
		/// are in newMembers but not in currentMembers. Members in both are left alone. Matching
		/// uses Contains, so entity equality decides what counts as the same member. currentMembers
		/// is modified.
		/// </summary>
		private static void SaveMembers ( Group group, IList newMembers, IList currentMembers ) {
			ArrayList membersToRemove = new ArrayList();
			// Used in the web CurrentRep caching, any successfully added/removed members are
			// added to this list so they can reset their supportRep pointer (AddedOrRemoved here
			// is a very vauge term due to lack of return values from provider methods that we
			//probably should have. If there's supportRepresentative in the list it is possible it
			// was added or removed, might as well refresh it rather than leave in stale data.
			List<int> membersAddedOrRemoved = new List<int>();

			foreach ( object currentMember in currentMembers ) {
				if ( !newMembers.Contains(currentMember) ) {
					membersToRemove.Add(currentMember);
				}
			}

			using ( GroupProvider provider = new GroupProvider() ) {
				foreach ( object member in membersToRemove ) {
					provider.RemoveMember(member as IGroupMember, group);
					// Dropping removed members keeps currentMembers equal to what is still stored,
					// and the add loop compares against it.
					currentMembers.Remove(member);
					if ( group.GroupType == GroupType.SupportRep ) {
						membersAddedOrRemoved.Add((member as IGroupMember).Identifier);
					}
				}

				foreach ( object newMember in newMembers ) {
					if ( !currentMembers.Contains(newMember) ) {
						provider.AddMember(newMember as IGroupMember, group);
						if ( group.GroupType == GroupType.SupportRep && !membersAddedOrRemoved.Contains((newMember as IGroupMember).Identifier) ) {
							membersAddedOrRemoved.Add((newMember as IGroupMember).Identifier);
						}
					}
				}
			}

			// Every rep whose membership may have changed has its cached current-rep entry reset.
			// This happens only when a web request is active, after the provider is disposed.
			if ( group.GroupType == GroupType.SupportRep && System.Web.HttpContext.Current != null ) {
				foreach ( int rep in membersAddedOrRemoved ) {
					CurrentRepProxyService.ResetSupportRepresentative(rep);
				}
			}
		}

		#endregion Private Composite Services Layer Methods
	}
}

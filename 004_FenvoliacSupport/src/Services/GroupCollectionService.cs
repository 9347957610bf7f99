/*
 * Static entry points for loading groups, filtered by kind (support rep, asset, configuration
 * item, customer), by member, or by a caller's query. Every provider-backed method opens a fresh
 * GroupCollectionProvider in a using block, so nothing is cached or shared between calls.
 * Overloads without includePendingDeletion forward false, which means groups pending deletion are
 * left out unless a caller asks for them. GetGroupsByType works on an already-loaded collection
 * without touching the provider. AddCustomerGroups is internal and writes through the provider.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services {
	public class GroupCollectionService : ServiceBase {
		/// <summary>
		/// The class has no instance members, so it is never constructed.
		/// </summary>
		private GroupCollectionService() { }

		/// <summary>
		/// Shorthand for Get(loadSpan, false).
		/// </summary>
		public static GroupCollection Get(GroupLoadSpan loadSpan) {
			return Get(loadSpan, false);
		}
		
		/// <summary>
		/// The load span is validated before a provider is created, so an invalid span never opens
		/// one.
		/// </summary>
		public static GroupCollection Get(GroupLoadSpan loadSpan, bool includePendingDeletion) {
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (GroupCollectionProvider provider = new GroupCollectionProvider()) {
				return provider.Get(loadSpan, includePendingDeletion);
			}
		}

		public static GroupCollection Get(EntityQuery query, GroupLoadSpan loadSpan) {
			return Get(query, loadSpan, false);
		}
		
		/// <summary>
		/// The query is checked first, then the load span. When both are bad, ArgumentNullException
		/// for "query" is the error raised.
		/// </summary>
		public static GroupCollection Get(EntityQuery query, GroupLoadSpan loadSpan, bool includePendingDeletion) {
			if (query == null) { 
				throw new ArgumentNullException("query"); 
			}
			
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (GroupCollectionProvider provider = new GroupCollectionProvider()) {
				return provider.Get(query, loadSpan, includePendingDeletion);
			}
		}
		
		/// <summary>
		/// The support-rep, asset, configuration-item and customer families below repeat the same
		/// pattern. The two-argument and three-argument forms default includePendingDeletion to
		/// false, and the query forms null-check the query before validating the span.
		/// </summary>
		public static GroupCollection GetSupportRepGroups(GroupLoadSpan loadSpan) {
			return GetSupportRepGroups(loadSpan, false);
		}

		public static GroupCollection GetSupportRepGroups(GroupLoadSpan loadSpan, bool includePendingDeletion) {
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (GroupCollectionProvider provider = new GroupCollectionProvider()) {
				return provider.GetSupportRepGroups(loadSpan, includePendingDeletion);
			}
		}
		
		public static GroupCollection GetSupportRepGroups(EntityQuery query, GroupLoadSpan loadSpan) {
			return GetSupportRepGroups(query, loadSpan, false);
		}

		public static GroupCollection GetSupportRepGroups(EntityQuery query, GroupLoadSpan loadSpan, bool includePendingDeletion) {
			if (query == null) { 
				throw new ArgumentNullException("query"); 
			}
			
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (GroupCollectionProvider provider = new GroupCollectionProvider()) {
				return provider.GetSupportRepGroups(query, loadSpan, includePendingDeletion);
			}
		}
		
		public static GroupCollection GetAssetGroups(GroupLoadSpan loadSpan) {
			return GetAssetGroups(loadSpan, false);
		}

		public static GroupCollection GetAssetGroups(GroupLoadSpan loadSpan, bool includePendingDeletion) {
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (GroupCollectionProvider provider = new GroupCollectionProvider()) {
				return provider.GetAssetGroups(loadSpan, includePendingDeletion);
			}
		}
		
		public static GroupCollection GetAssetGroups(EntityQuery query, GroupLoadSpan loadSpan) {
			return GetAssetGroups(query, loadSpan, false);
		}

		public static GroupCollection GetAssetGroups(EntityQuery query, GroupLoadSpan loadSpan, bool includePendingDeletion) {
			if (query == null) { 
				throw new ArgumentNullException("query"); 
			}
			
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (GroupCollectionProvider provider = new GroupCollectionProvider()) {
				return provider.GetAssetGroups(query, loadSpan, includePendingDeletion);
			}
		}
		
		public static GroupCollection GetConfigurationItemGroups(GroupLoadSpan loadSpan) {
			return GetConfigurationItemGroups(loadSpan, false);
		}

		public static GroupCollection GetConfigurationItemGroups(GroupLoadSpan loadSpan, bool includePendingDeletion) {
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (GroupCollectionProvider provider = new GroupCollectionProvider()) {
				return provider.GetConfigurationItemGroups(loadSpan, includePendingDeletion);
			}
		}
		
		public static GroupCollection GetConfigurationItemGroups(EntityQuery query, GroupLoadSpan loadSpan) {
			return GetConfigurationItemGroups(query, loadSpan, false);
		}

		public static GroupCollection GetConfigurationItemGroups(EntityQuery query, GroupLoadSpan loadSpan, bool includePendingDeletion) {
			if (query == null) { 
				throw new ArgumentNullException("query"); 
			}
			
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (GroupCollectionProvider provider = new GroupCollectionProvider()) {
				return provider.GetConfigurationItemGroups(query, loadSpan, includePendingDeletion);
			}
		}
		
		public static GroupCollection GetCustomerGroups(GroupLoadSpan loadSpan) {
			return GetCustomerGroups(loadSpan, false);
		}

		public static GroupCollection GetCustomerGroups(GroupLoadSpan loadSpan, bool includePendingDeletion) {
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (GroupCollectionProvider provider = new GroupCollectionProvider()) {
				return provider.GetCustomerGroups(loadSpan, includePendingDeletion);
			}
		}
		
		public static GroupCollection GetCustomerGroups(EntityQuery query, GroupLoadSpan loadSpan) {
			return GetCustomerGroups(query, loadSpan, false);
		}

		public static GroupCollection GetCustomerGroups(EntityQuery query, GroupLoadSpan loadSpan, bool includePendingDeletion) {
			if (query == null) { 
				throw new ArgumentNullException("query"); 
			}
			
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (GroupCollectionProvider provider = new GroupCollectionProvider()) {
				return provider.GetCustomerGroups(query, loadSpan, includePendingDeletion);
			}
		}
		
		/// <summary>
		/// member is cast with as, so a member that is not an EntityBase reaches ValidateEntity as
		/// null. The load span is validated before the member.
		/// </summary>
		public static GroupCollection GetGroupsForMember(IGroupMember member, GroupLoadSpan loadSpan) {
			ValidateLoadSpan(loadSpan, "loadSpan");
			ValidateEntity(member as EntityBase, "member");
			
			using (GroupCollectionProvider provider = new GroupCollectionProvider()) {
				return provider.GetForMember(member, loadSpan);
			}
		}
		
		/// <summary>
		/// Same validation order and cast as GetGroupsForMember, but this calls the provider's
		/// access-based lookup for an IGroupWithAccessMember.
		/// </summary>
		public static GroupCollection GetGroupsWithAccessForMember(IGroupWithAccessMember member, GroupLoadSpan loadSpan) {
			ValidateLoadSpan(loadSpan, "loadSpan");
			ValidateEntity(member as EntityBase, "member");
			
			using (GroupCollectionProvider provider = new GroupCollectionProvider()) {
				return provider.GetGroupsWithAccessForMember(member, loadSpan);
			}
		}
		
		/// <summary>
		/// Filters in memory without any database call. The result keeps the input order and
		/// contains the same group objects. For example, three groups where two have the requested
		/// GroupType give a new two-item collection. Empty input gives an empty collection.
		/// </summary>
		public static GroupCollection GetGroupsByType(GroupCollection allGroups, GroupTypes groupType) {
			GroupCollection groupsByType = new GroupCollection();
			
			// foreach on a null allGroups throws NullReferenceException, because nothing here
			// checks for null.
			foreach(Group group in allGroups) {
				if (group.GroupType == groupType) {
					groupsByType.Add(group);
				}
			}

			return groupsByType;
		}

		/// <summary>
		/// groupNames is not checked here, and the call returns whatever collection the provider
		/// builds from those names.
		/// </summary>
		internal static GroupCollection AddCustomerGroups(string[] groupNames)
		{
			using (GroupCollectionProvider provider = new GroupCollectionProvider())
			{
				return provider.AddCustomerGroups(groupNames);
			}
		}
	}
}

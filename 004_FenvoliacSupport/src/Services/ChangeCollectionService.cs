using System;
using System.Text;

using mivaTix.Framework.Web;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// ChangeCollection Services
	/// </summary>
	public class ChangeCollectionService : ServiceBase
    {
        /// <summary>
        /// Prevent Instantiation of ChangeCollectionService class
        /// </summary>
        private ChangeCollectionService() { }

        #region ChangeCollection get methods

		/// <summary>
		/// Get ChangeCollection of all Changes using the specified load span.
		/// </summary>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <remarks>Use ChangeLoadSpan static properties to specify deep or shallow load.</remarks>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCollection Get(Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan loadSpan)
		{
			// Every method here opens a ChangeCollectionProvider in a using block and disposes it
			// before returning or throwing. Several methods further down skip ValidateLoadSpan and
			// pass the load span straight to the provider.
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (ChangeCollectionProvider changeCollectionProvider = new ChangeCollectionProvider())
			{
				return changeCollectionProvider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Get a filtered ChangeCollection using the specified load span.
		/// </summary>
		/// <param name="query">Filter used to apply criteria to the Change Assembler.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <remarks>Use ChangeLoadSpan static properties to specify deep or shallow load.</remarks>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCollection Get(EntityQuery query, Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan loadSpan)
		{
			// A null query is rejected before the load span is checked.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (ChangeCollectionProvider changeCollectionProvider = new ChangeCollectionProvider())
			{
				return changeCollectionProvider.Get(query, loadSpan);
			}
		}

		/// <summary>
		/// Get a filtered ChangeCollection using the specified load span.
		/// </summary>
		/// <param name="query">Filter used to apply criteria to the Change Assembler.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <param name="commandTimeout">Specified timeout for the command</param>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCollection Get(EntityQuery query, Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan loadSpan, int commandTimeout)
		{
			// commandTimeout is passed on unchanged; no range check is made here.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ChangeCollectionProvider changeCollectionProvider = new ChangeCollectionProvider())
			{
				return changeCollectionProvider.Get(query, loadSpan, commandTimeout);
			}
		}
		
		/// <summary>
		/// Get ChangeCollection using the specified load span.
		/// </summary>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <param name="changeStatusTypes">Flags Attribute used to specify what ChangeStatus Types will be loaded.</param>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCollection Get(Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan loadSpan, ChangeStatusTypes changeStatusTypes)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// The load span is validated before the status types. None is refused here and in most
			// overloads that take ChangeStatusTypes. GetByCategory with explicit types,
			// GetChangesForConfigurationItems, GetUnrelatedChanges and FindChangesForLookup do not
			// check for None.
			if (changeStatusTypes == ChangeStatusTypes.None)
			{
				throw new ArgumentException("An ChangeStatusTypes other than None must be specified.", "changeStatusTypes");
			}
			
			using (ChangeCollectionProvider changeCollectionProvider = new ChangeCollectionProvider())
			{
				// A null entity selects the unpartitioned load through the same provider method
				// that the entity overload uses.
				return changeCollectionProvider.Get(loadSpan, changeStatusTypes, null);
			}
		}
		
		/// <summary>
		/// Get ChangeCollection using the specified load span.
		/// </summary>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <param name="changeStatusTypes">Flags Attribute used to specify what ChangeStatus Types will be loaded.</param>
		/// <param name="entity">Entity to use for partitioning data.</param>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCollection Get(Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan loadSpan, ChangeStatusTypes changeStatusTypes, Fenvolia.cSupport.Entities.EntityBase entity)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			if (changeStatusTypes == ChangeStatusTypes.None)
			{
				throw new ArgumentException("An ChangeStatusTypes other than None must be specified.", "changeStatusTypes");
			}
			
			using (ChangeCollectionProvider changeCollectionProvider = new ChangeCollectionProvider())
			{
				// entity goes to the provider as given and may be null, as in the overload above.
				return changeCollectionProvider.Get(loadSpan, changeStatusTypes, entity);
			}
		}

		/// <summary>
		/// Get ChangeCollection using the specified load span, filter and change status types.
		/// </summary>
		/// <param name="entityQuery">Filter used to apply criteria to the Change Assembler.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <param name="changeStatusTypes">Flags Attribute used to specify what ChangeStatus Types will be loaded.</param>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCollection Get(EntityQuery entityQuery, Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan loadSpan, ChangeStatusTypes changeStatusTypes)
		{
			// Unlike Get(query, loadSpan), a null entityQuery is not rejected here.
			ValidateLoadSpan(loadSpan, "loadSpan");
			if (changeStatusTypes == ChangeStatusTypes.None)
			{
				throw new ArgumentException("An ChangeStatusTypes other than None must be specified.", "changeStatusTypes");
			}

			using (ChangeCollectionProvider changeCollectionProvider = new ChangeCollectionProvider())
			{
				return changeCollectionProvider.Get(entityQuery, loadSpan, changeStatusTypes);
			}
		}

		/// <summary>
		/// Get ChangeCollection of Changes for given id's using the specified load span.
		/// </summary>
		/// <param name="identifiers">List of Change id's to load.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <remarks>Use ChangeLoadSpan static properties to specify deep or shallow load.</remarks>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCollection Get(int[] identifiers, Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan loadSpan)
		{
			// An empty array returns an empty collection before the load span is validated. For
			// empty input, a bad load span is therefore not reported and no provider is opened.
			// Length is never negative, so this is the zero case. A null array throws
			// NullReferenceException here.
			if (identifiers.Length <= 0)
			{
				return new Fenvolia.cSupport.Entities.Collections.ChangeCollection();
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (ChangeCollectionProvider changeCollectionProvider = new ChangeCollectionProvider())
			{
				return changeCollectionProvider.Get(identifiers, loadSpan);
			}
		}

		/// <summary>
		/// Get ChangeCollection of filtered changes using the specified id listing using the specified load span.
		/// </summary>
		/// <remarks>Use ChangeLoadSpan static properties to specify deep or shallow load.</remarks>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCollection GetByIds(Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan loadSpan, ChangeStatusTypes changeStatusTypes, string idList)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			if (changeStatusTypes == ChangeStatusTypes.None)
			{
				throw new ArgumentException("An ChangeStatusTypes other than None must be specified.", "changeStatusTypes");
			}

			using (ChangeCollectionProvider changeCollectionProvider = new ChangeCollectionProvider())
			{
				// idList is passed as a raw string; it is neither parsed nor checked here.
				return changeCollectionProvider.GetByIds(loadSpan, changeStatusTypes, idList);
			}
		}

		/// <summary>
		/// Get ChangeCollection of all scheduled chanes and their parents
		/// </summary>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <param name="changeStatusTypes">Flags Attribute used to specify what ChangeStatus Types will be loaded.</param>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCollection GetScheduledChanges(Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan loadSpan, ChangeStatusTypes changeStatusTypes)
		{
			// Uses empty field and search text, DateTime.MinValue for both bounds, and Contains.
			// Returning all scheduled changes depends on the provider treating these values as
			// unset.
			return GetScheduledChanges(loadSpan, changeStatusTypes, string.Empty, string.Empty, DateTime.MinValue, DateTime.MinValue, ScheduledChangeCondition.Contains);
		}

		/// <summary>
		/// Get ChangeCollection of all scheduled chanes and their parents
		/// </summary>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <param name="changeStatusTypes">Flags Attribute used to specify what ChangeStatus Types will be loaded.</param>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCollection GetScheduledChanges(Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan loadSpan, ChangeStatusTypes changeStatusTypes, string field, string searchText, DateTime start, DateTime end, ScheduledChangeCondition condition)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			if (changeStatusTypes == ChangeStatusTypes.None)
			{
				throw new ArgumentException("An ChangeStatusTypes other than None must be specified.", "changeStatusTypes");
			}

			using (ChangeCollectionProvider changeCollectionProvider = new ChangeCollectionProvider())
			{
				// The filter arguments reach the provider unchanged; there is no check here that
				// start precedes end.
				return changeCollectionProvider.GetScheduledChanges(loadSpan, changeStatusTypes, field, searchText, start, end, condition);
			}
		}

		/// <summary>
		/// Get ChangeCollection using the specified load span and category.
		/// </summary>
		/// <param name="category">Category to use for partitioning data.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCollection GetByCategory(Fenvolia.cSupport.Entities.Category category, Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan loadSpan)
		{
			// The three flags are OR-ed, so changes in any other status are left out. The combined
			// value is never None, which the three-argument overload relies on because it does not
			// check for None.
			ChangeStatusTypes changeStatusTypes = ChangeStatusTypes.Pending | ChangeStatusTypes.Standing | ChangeStatusTypes.Suspended;
			return GetByCategory(category, loadSpan, changeStatusTypes);
		}

		/// <summary>
		/// Get ChangeCollection using the specified load span and category.
		/// </summary>
		/// <param name="category">Category to use for partitioning data.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <param name="types">Change status types to load</param>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCollection GetByCategory(Fenvolia.cSupport.Entities.Category category, Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan loadSpan, ChangeStatusTypes types)
		{
			// types is not checked for None, unlike most status overloads in this class.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ChangeCollectionProvider changeCollectionProvider = new ChangeCollectionProvider())
			{
				return changeCollectionProvider.GetByCategory(category, loadSpan, types);
			}
		}

		/// <summary>
		/// Gets the ChangeCollection of changes for a asset.
		/// </summary>
		/// <param name="asset">Asset to load changes for.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <param name="changeStatusTypes">Flags Attribute used to specify what ChangeStatus Types will be loaded.</param>
		/// <param name="roles">Roles relating the User and a particular Change.</param>
		/// <param name="rep">Support Rep to load for.</param>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCollection GetChangesForAsset(Fenvolia.cSupport.Entities.Asset asset, Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan loadSpan, ChangeStatusTypes changeStatusTypes, AuthorizationRoles roles, Fenvolia.cSupport.Entities.SupportRepresentative rep)
		{
			// Here the None check runs before load span validation, the reverse of the other
			// overloads. When both arguments are bad, the status error is the one reported.
			if (changeStatusTypes == ChangeStatusTypes.None)
			{
				throw new ArgumentException("An ChangeStatusTypes other than None must be specified.", "changeStatusTypes");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ChangeCollectionProvider changeCollectionProvider = new ChangeCollectionProvider())
			{
				return changeCollectionProvider.GetChangesForAsset(asset, loadSpan, changeStatusTypes, roles, rep);
			}
		}


		/// <summary>
		/// Gets the ChangeCollection of changes for a configuration item.
		/// </summary>
		/// <param name="configurationItem">Configuration item to load changes for.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <param name="changeStatusTypes">Flags Attribute used to specify what ChangeStatus Types will be loaded.</param>
		/// <param name="roles">Roles relating the User and a particular Change.</param>
		/// <param name="rep">Support Rep to load for.</param>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCollection GetChangesForConfigurationItems(Fenvolia.cSupport.Entities.ConfigurationItem configurationItem, Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan loadSpan, ChangeStatusTypes changeStatusTypes, AuthorizationRoles roles, Fenvolia.cSupport.Entities.SupportRepresentative rep)
		{
			// changeStatusTypes is not checked for None here, unlike GetChangesForAsset.
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (ChangeCollectionProvider changeCollectionProvider = new ChangeCollectionProvider())
			{
				return changeCollectionProvider.GetChangesForConfigurationItems(configurationItem, loadSpan, changeStatusTypes, roles, rep);
			}
		}

		/// <summary>
		/// Gets the ChangeCollection of changes for an EUD identifier.
		/// </summary>
		/// <param name="eudIdentifier">Identifier to load changes for.</param>
		/// <param name="query">Entity Query to use for filtering changes.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCollection GetChangesForEud(int eudIdentifier, EntityQuery query, Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan loadSpan)
		{
			// No ValidateLoadSpan call; the query and load span go to the provider as given.
			using (ChangeCollectionProvider changeCollectionProvider = new ChangeCollectionProvider())
			{
				return changeCollectionProvider.GetChangesForEud(eudIdentifier, query, loadSpan);
			}
		}

		/// <summary>
		/// Gets the count of changes for an EUD identifier.
		/// </summary>
		/// <param name="eudIdentifier">Identifier to count changes for.</param>
		/// <param name="query">Entity Query to use for filtering changes.</param>
		public static int GetChangesForEudCount(int eudIdentifier, EntityQuery query)
		{
			// Takes the same identifier and query as GetChangesForEud and no load span.
			using (ChangeCollectionProvider changeCollectionProvider = new ChangeCollectionProvider())
			{
				return changeCollectionProvider.GetChangesForEudCount(eudIdentifier, query);
			}
		}

		/// <summary>
		/// Gets the child count of a base change
		/// </summary>
		/// <param name="change">The base change</param>
		public static int GetBaseChangeChildCount(Fenvolia.cSupport.Entities.Change change)
		{
			// change is passed as given; no null check is made here.
			using (ChangeCollectionProvider changeCollectionProvider = new ChangeCollectionProvider())
			{
				return changeCollectionProvider.GetBaseChangeChildCount(change);
			}
		}


		/// <summary>
		/// Gets the children of a base change
		/// </summary>
		/// <param name="change">The base change</param>
		/// <param name="loadSpan">The default loadspan</param>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCollection GetBaseChangeChildren(Fenvolia.cSupport.Entities.Change change, Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan loadSpan)
		{
			// No ValidateLoadSpan call before the load span reaches the provider.
			using (ChangeCollectionProvider changeCollectionProvider = new ChangeCollectionProvider())
			{
				return changeCollectionProvider.GetBaseChangeChildren(change, loadSpan);
			}
		}

		/// <summary>
		/// Get ChangeCollection using the specified load span.
		/// </summary>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <param name="customerId">The customer identifier.</param>
		public static ChangeCollection GetChangesRequiringCustomerApproval(ChangeLoadSpan loadSpan, int customerId)
		{
			// Passes a new EntityQuery rather than null, so the three-argument overload always
			// receives a query object.
			return GetChangesRequiringCustomerApproval(loadSpan,
                                        new EntityQuery(), customerId);
		}

		/// <summary>
		/// Gets the changes requiring customer approval.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="query">The query.</param>
		/// <param name="customerId">The customer identifier.</param>
		public static ChangeCollection GetChangesRequiringCustomerApproval(ChangeLoadSpan loadSpan, EntityQuery query,
					int customerId)
		{
			// query is not null-checked here; the two-argument overload never passes null.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (var changeCollectionProvider =
					new ChangeCollectionProvider())
			{
				return changeCollectionProvider.GetChangesRequiringCustomerApproval(loadSpan, query, customerId);
			}
		}

		/// <summary>
		/// Get ChangeCollection of Changes associated with the given problem using the specified load span.
		/// </summary>
		/// <param name="problem">The problem to retrieve changes for.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		public static ChangeCollection GetProblemAssociatedChanges(Problem problem, ChangeLoadSpan loadSpan)
		{
			// This method and the incident, purchase and change variants below do no validation.
			// The related record and load span go to the provider unchanged.
			using (ChangeCollectionProvider changeCollectionProvider = new ChangeCollectionProvider())
			{
				return changeCollectionProvider.GetProblemAssociatedChanges(problem, loadSpan);
			}
		}

		/// <summary>
		/// Get ChangeCollection of Changes associated with the given incident using the specified load span.
		/// </summary>
		/// <param name="incident">The incident to retrieve changes for.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		public static ChangeCollection GetIncidentAssociatedChanges(Incident incident, ChangeLoadSpan loadSpan)
		{
			using (ChangeCollectionProvider changeCollectionProvider = new ChangeCollectionProvider())
			{
				return changeCollectionProvider.GetIncidentAssociatedChanges(incident, loadSpan);
			}
		}

		/// <summary>
		/// Get ChangeCollection of Changes associated with the given purchase using the specified load span.
		/// </summary>
		/// <param name="purchase">The purchase to retrieve changes for.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		public static ChangeCollection GetPurchaseAssociatedChanges(Purchase purchase, ChangeLoadSpan loadSpan)
		{
			using (ChangeCollectionProvider changeCollectionProvider = new ChangeCollectionProvider())
			{
				return changeCollectionProvider.GetPurchaseAssociatedChanges(purchase, loadSpan);
			}
		}

		/// <summary>
		/// Get ChangeCollection of Changes associated with the given change using the specified load span.
		/// </summary>
		/// <param name="change">Change to use to search for changes</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		public static ChangeCollection GetChangeAssociatedChanges(Change change, ChangeLoadSpan loadSpan)
		{
			using (ChangeCollectionProvider changeCollectionProvider = new ChangeCollectionProvider())
			{
				return changeCollectionProvider.GetChangeAssociatedChanges(change, loadSpan);
			}
		}

		/// <summary>
		/// Get ChangeCollection of Changes not releated to the given incoming change using the specified load span.
		/// </summary>
		/// <param name="change">Base change</param>
		/// <param name="category">Category to use to search for changes</param>
		/// <param name="types">Change status types to load.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <param name="roles">Roles relating the User and a particular Change.</param>
		/// <param name="rep">Support Rep to load for.</param>
		public static ChangeCollection GetUnrelatedChanges(Change change, Category category, ChangeStatusTypes types, ChangeLoadSpan loadSpan, AuthorizationRoles roles, SupportRepresentative rep)
		{
			// Neither the load span nor types is validated here; all arguments pass through
			// unchanged.
			using (ChangeCollectionProvider changeCollectionProvider = new ChangeCollectionProvider())
			{
				return changeCollectionProvider.GetUnrelatedChanges(change, category, types, loadSpan, roles, rep);
			}
		}

		/// <summary>
		/// Gets the Changes that are pending approval.
		/// </summary>
		/// <param name="changeLoadSpan">The load span.</param>
		public static ChangeCollection GetChangesPendingApproval(ChangeLoadSpan changeLoadSpan)
		{
			// Validated under the name loadSpan, not this method's own parameter name.
			ValidateLoadSpan(changeLoadSpan, "loadSpan");

			using (var changeCollectionProvider =
				new ChangeCollectionProvider())
			{
				return changeCollectionProvider.GetChangesPendingApproval(changeLoadSpan);
			}
		}

		/// <summary>
		/// Gets the changes pending reps approval.
		/// </summary>
		/// <param name="repId">The rep id.</param>
		/// <param name="query">The query.</param>
		/// <param name="loadSpan">The load span.</param>
		public static ChangeCollection GetChangesPendingRepsApproval(int repId, EntityQuery query, ChangeLoadSpan loadSpan)
		{
			// The load span is validated, but query is not checked for null.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (var changeCollectionProvider =
				new ChangeCollectionProvider())
			{
				return changeCollectionProvider.GetChangesPendingRepsApproval(repId, query, loadSpan);
			}
		}

		/// <summary>
		/// Gets the changes pending reps approval count.
		/// </summary>
		/// <param name="repId">The rep id.</param>
		/// <param name="query">The query.</param>
		public static int GetChangesPendingRepsApprovalCount(int repId, EntityQuery query)
		{
			using (var changeCollectionProvider =
				new ChangeCollectionProvider())
			{
				// The count variant takes the same rep id and query but no load span.
				return changeCollectionProvider.GetChangesPendingRepsApprovalCount(repId, query);
			}
		}

		/// <summary>
		/// Get ChangeCollection of Changes not associated with the given entity using the specified load span and roles.
		/// </summary>
		/// <param name="entity">The entity for which you want to retrieve changes.</param>
		/// <param name="changeLoadSpan">Specification of data to be loaded.</param>
		/// <param name="changeRoles">Roles relating the User and a particular Change.</param>
		/// <param name="rep">Support Rep to load for.</param>
		public static ChangeCollection GetUnassociatedChanges(EntityBase entity, ChangeLoadSpan changeLoadSpan, AuthorizationRoles changeRoles, SupportRepresentative rep)
		{
			// Validated under the name loadSpan; entity, roles and rep go through unchecked.
			ValidateLoadSpan(changeLoadSpan, "loadSpan");

			using (var changeCollectionProvider =
						new ChangeCollectionProvider())
			{
				return changeCollectionProvider.GetUnassociatedChanges(entity, changeLoadSpan, changeRoles, rep);
			}
		}

		/// <summary>
		/// Finds the changes for a customer lookup key.
		/// </summary>
		/// <param name="changeLoadSpan">Specification of data to be loaded.</param>
		/// <param name="types">Change status types to load.</param>
		/// <param name="changeRoles">Roles relating the User and a particular Change.</param>
		/// <param name="rep">Support Rep to load for.</param>
		/// <param name="customerLookupKey">The customer lookup key to search by.</param>
		/// <param name="strKey">The key value to search for.</param>
		public static ChangeCollection FindChangesForLookup(ChangeLoadSpan changeLoadSpan, ChangeStatusTypes types,
		                                                    AuthorizationRoles changeRoles, SupportRepresentative rep,
		                                                    CustomerLookupKey customerLookupKey, string strKey)
		{
			ValidateLoadSpan(changeLoadSpan, "loadSpan");

			using (var changeCollectionProvider =
					new ChangeCollectionProvider())
			{
				// The provider method is named GetChangesForLookup. strKey and customerLookupKey
				// are passed as given, and types is not checked for None.
				return changeCollectionProvider.GetChangesForLookup(changeLoadSpan, types,
				                                            changeRoles, rep, customerLookupKey, strKey);
			}
		}

		#endregion

		/// <summary>
		/// Gets the count of all Changes.
		/// </summary>
		public static int GetCount()
		{
			// A null query means no filter. GetCount(EntityQuery) accepts null, unlike the Get
			// overloads that take a query.
			return GetCount(null);
		}

		/// <summary>
		/// Gets the count of all filtered Changes.
		/// </summary>
		public static int GetCount(EntityQuery query)
		{
			using (ChangeCollectionProvider changeCollectionProvider = new ChangeCollectionProvider())
			{
				return changeCollectionProvider.GetCollectionCount(query);
			}
		}

		/// <summary>
		/// whereClause is a StringBuilder, a reference type, so the provider works directly on the
		/// caller's builder; nothing is returned. The provider is disposed after the call.
		/// </summary>
		public static void FilterResults(AuthorizationRoles roles, Fenvolia.cSupport.Entities.SupportRepresentative rep, StringBuilder whereClause)
		{
			using (ChangeCollectionProvider changeCollectionProvider = new ChangeCollectionProvider())
			{
				changeCollectionProvider.FilterResults(roles, rep, whereClause);
			}
		}
	}
}

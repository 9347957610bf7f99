using System;
using System.Data.SqlClient;
using System.Text;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Gets collections of <see cref="PurchaseCollection"/> instances.
    /// </summary>
    public class PurchaseCollectionService : ServiceBase
    {
        /// <summary>
        /// Every member is static; the private constructor stops instances of this service from
        /// being created.
        /// </summary>
        private PurchaseCollectionService()
        {
        }

        /// <summary>
        /// Gets a collection of <see cref="Purchase"/> instances that match the specified load span.
        /// </summary>
        /// <param name="loadSpan">
        /// The properties of <see cref="Purchase"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="Purchase"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseCollection Get(PurchaseLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            // The provider is disposed when the return leaves the using block.
            using (PurchaseCollectionProvider provider = new PurchaseCollectionProvider())
                return provider.Get(loadSpan);
        }

        /// <summary>
        /// Gets a collection of <see cref="Purchase"/> instances that match the specified query and load span.
        /// </summary>
        /// <param name="query">
        /// The match query to use to filter results.
        /// </param>
        /// <param name="loadSpan">
        /// The properties of <see cref="Purchase"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="Purchase"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseCollection Get(EntityQuery query, PurchaseLoadSpan loadSpan)
        {
            if (query == null)
                throw new ArgumentNullException("query");

            // The query is rejected before the load span is validated.
            ValidateLoadSpan(loadSpan, "loadSpan");
            using (PurchaseCollectionProvider provider = new PurchaseCollectionProvider())
                return provider.Get(query, loadSpan);
        }

        /// <summary>
        /// Same checks as the two-argument query overload; commandTimeout is handed to the provider
        /// without any range check here.
        /// </summary>
        public static PurchaseCollection Get(EntityQuery query, PurchaseLoadSpan loadSpan, int commandTimeout)
        {
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");
            using (PurchaseCollectionProvider provider = new PurchaseCollectionProvider())
                return provider.Get(query, loadSpan, commandTimeout);
        }

        /// <summary>
        /// Gets a collection of <see cref="Purchase"/> instances with the specified identifiers.
        /// </summary>
        /// <param name="identifiers">
        /// An array of identifiers.
        /// </param>
        /// <param name="loadSpan">
        /// The properties of <see cref="Purchase"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="Purchase"/> instances with the specified identifiers.
        /// </returns>
        public static PurchaseCollection Get(int[] identifiers, PurchaseLoadSpan loadSpan)
        {
            // An empty array returns a new empty collection before the load span is validated and
            // before any provider is opened, so the load span is not checked at all in that case.
            // A null array throws NullReferenceException on Length. Length is never negative, so
            // this is in effect a zero check.
            if (identifiers.Length <= 0)
                return new PurchaseCollection();

            ValidateLoadSpan(loadSpan, "loadSpan");
            using (PurchaseCollectionProvider provider = new PurchaseCollectionProvider())
                return provider.Get(identifiers, loadSpan);
        }

        /// <summary>
        /// Gets a collection of <see cref="Purchase"/> instances that need to be approved by a customer.
        /// </summary>
        /// <param name="loadSpan">
        /// The properties of <see cref="Purchase"/> to be populated.
        /// </param> 
        /// <param name="customerId">
        /// The customer's identifier.
        /// </param>
        /// <returns>
        /// A collection of <see cref="Purchase"/> instances that need to be approved.
        /// </returns>
        public static PurchaseCollection GetPurchasesRequiringCustomerApproval(PurchaseLoadSpan loadSpan, int customerId)
        {
            // Supplies a newly constructed EntityQuery as the filter, so this overload never
            // passes a null query into the three-argument one.
            return GetPurchasesRequiringCustomerApproval(loadSpan, new EntityQuery(), customerId);
        }

        /// <summary>
        /// Gets a collection of <see cref="Purchase"/> instances that need to be approved by a customer.
        /// </summary>
        /// <param name="loadSpan">
        /// The properties of <see cref="Purchase"/> to be populated.
        /// </param> 
        /// <param name="query">
        /// The query used to filter results.
        /// </param>
        /// <param name="customerId">
        /// The customer's identifier.
        /// </param>
        /// <returns>
        /// A collection of <see cref="Purchase"/> instances that need to be approved.
        /// </returns>
        public static PurchaseCollection GetPurchasesRequiringCustomerApproval(PurchaseLoadSpan loadSpan, EntityQuery query, int customerId)
        {
            // Unlike Get(EntityQuery, PurchaseLoadSpan), the query is not null-checked here; it
            // reaches the provider as given.
            ValidateLoadSpan(loadSpan, "loadSpan");
            using (PurchaseCollectionProvider provider = new PurchaseCollectionProvider())
                return provider.GetPurchasesRequiringCustomerApproval(loadSpan, query, customerId);
        }

        /// <summary>
        /// Gets a collection of <see cref="Purchase"/> instances that are pending approval.
        /// </summary>
        /// <param name="purchaseLoadSpan">
        /// The properties of <see cref="Purchase"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="Purchase"/> instances that are pending approval.
        /// </returns>
        public static PurchaseCollection GetPurchasesPendingApproval(PurchaseLoadSpan purchaseLoadSpan)
        {
            ValidateLoadSpan(purchaseLoadSpan, "loadSpan");
            using (PurchaseCollectionProvider provider = new PurchaseCollectionProvider())
                return provider.GetPurchasesPendingApproval(purchaseLoadSpan);
        }

        /// <summary>
        /// Gets a collection of <see cref="Purchase"/> instances for the specified EUD.
        /// </summary>
        /// <param name="eudIdentifier">
        /// The EUD's identifier.
        /// </param>
        /// <param name="query">
        /// The match query to use to filter results.
        /// </param>
        /// <param name="loadSpan">
        /// The properties of <see cref="Purchase"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="Purchase"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseCollection GetPurchasesForEud(int eudIdentifier, EntityQuery query, PurchaseLoadSpan loadSpan)
        {
            // Neither the load span nor the query is validated in this method; both, and the
            // identifier, go to the provider as given.
            using (PurchaseCollectionProvider provider = new PurchaseCollectionProvider())
                return provider.GetPurchasesForEud(eudIdentifier, query, loadSpan);
        }

        /// <summary>
        /// Gets the number of purchases for the specified identifier and query.
        /// </summary>
        /// <param name="eudIdentifier">
        /// The EUD's identifier.
        /// </param>
        /// <param name="query">
        /// The match query to use to filter results.
        /// </param>
        /// <returns>
        /// A count of purchases for an EUD.
        /// </returns>
        public static int GetPurchasesForEudCount(int eudIdentifier, EntityQuery query)
        {
            // No argument checks here; the query goes to the provider as given, null included.
            using (PurchaseCollectionProvider provider = new PurchaseCollectionProvider())
                return provider.GetPurchasesForEudCount(eudIdentifier, query);
        }

        /// <summary>
        /// Gets a collection of <see cref="Purchase"/> instances that are associated with the specified entity.
        /// </summary>
        /// <param name="entity">
        /// The entity to get related purchases for.
        /// </param>
        /// <param name="loadSpan">
        /// The properties of <see cref="Purchase"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="Purchase"/> instances that are associated with the specified entity.
        /// </returns>
        public static PurchaseCollection GetEntityAssociatedPurchases(EntityBase entity, PurchaseLoadSpan loadSpan)
        {
            // Defaults the query to a new EntityQuery; the chain then defaults usePermissions and
            // excludePendingApproval to false.
            return GetEntityAssociatedPurchases(entity, loadSpan, new EntityQuery());
        }

        /// <summary>
        /// Gets a collection of <see cref="Purchase"/> instances that are associated with the specified entity and match the specified query.
        /// </summary>
        /// <param name="entity">
        /// The entity to get related purchases for.
        /// </param>
        /// <param name="loadSpan">
        /// The properties of <see cref="Purchase"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="Purchase"/> instances that are associated with the specified entity and match the specified query.
        /// </returns>
        public static PurchaseCollection GetEntityAssociatedPurchases(EntityBase entity, PurchaseLoadSpan loadSpan, EntityQuery query)
        {
            // Permissions are off unless the caller picks an overload that takes usePermissions.
            return GetEntityAssociatedPurchases(entity, loadSpan, query, false);
        }

        /// <summary>
        /// Gets a collection of <see cref="Purchase"/> instances that are associated with the specified entity and match the specified query.
        /// </summary>
        /// <param name="entity">
        /// The entity to get related purchases for.
        /// </param>
        /// <param name="loadSpan">
        /// The properties of <see cref="Purchase"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="Purchase"/> instances that are associated with the specified entity and match the specified query.
        /// </returns>
        public static PurchaseCollection GetEntityAssociatedPurchases(EntityBase entity, PurchaseLoadSpan loadSpan, EntityQuery query, bool usePermissions)
        {
            // excludePendingApproval is fixed at false here; the five-argument overload is the
            // only way to set it. None of these overloads validates the load span.
            using (PurchaseCollectionProvider provider = new PurchaseCollectionProvider())
                return provider.GetEntityAssociatedPurchases(entity, loadSpan, query, usePermissions, false);
        }

        /// <summary>
        /// Same as the four-argument overload, but lets the caller exclude purchases pending
        /// approval.
        /// </summary>
        public static PurchaseCollection GetEntityAssociatedPurchases(EntityBase entity, PurchaseLoadSpan loadSpan, EntityQuery query, bool usePermissions, bool excludePendingApproval)
        {
            using (PurchaseCollectionProvider provider = new PurchaseCollectionProvider())
                return provider.GetEntityAssociatedPurchases(entity, loadSpan, query, usePermissions, excludePendingApproval);
        }

        /// <summary>
        /// Gets the number of purchases for the entity 
        /// </summary>
        /// <param name="entity">
        /// The entity.
        /// </param>
        /// <param name="usePermissions">
        /// True to apply permissions.
        /// </param>
        /// <param name="excludePendingApproval">
        /// True to exclude purchases pending approval.
        /// </param>
        /// <returns>
        /// count.
        /// </returns>
        public static int GetEntityAssociatedPurchasesCount(EntityBase entity, bool usePermissions, bool excludePendingApproval)
        {
            // Unlike the list overloads, there is no query parameter here.
            using (PurchaseCollectionProvider provider = new PurchaseCollectionProvider())
                return provider.GetEntityAssociatedPurchasesCount(entity, usePermissions, excludePendingApproval);
        }

        /// <summary>
        /// Neither argument is checked, not even the load span.
        /// </summary>
        public static PurchaseCollection GetPurchaseAssociatedPurchases(Purchase purchase, PurchaseLoadSpan loadSpan)
        {
            using (PurchaseCollectionProvider provider = new PurchaseCollectionProvider())
                return provider.GetPurchaseAssociatedPurchases(purchase, loadSpan);
        }

        /// <summary>
        /// Get purchase records that are not associated with the provided entity
        /// </summary>
        public static PurchaseCollection GetUnassociatedPurchases(EntityBase entity, PurchaseLoadSpan purchaseLoadSpan, AuthorizationRoles purchaseRoles)
        {
            // Only the load span is validated; the entity and roles are handed to the provider
            // unchecked.
            ValidateLoadSpan(purchaseLoadSpan, "loadSpan");
            using (PurchaseCollectionProvider provider = new PurchaseCollectionProvider())
                return provider.GetUnassociatedPurchases(entity, purchaseLoadSpan, purchaseRoles);
        }

        /// <summary>
        /// Gets a collection of <see cref="Purchase"/> instances with the specified identifiers.
        /// </summary>
        /// <param name="loadSpan">
        /// The properties of <see cref="Purchase"/> to be populated.
        /// </param>
        /// <param name="purchaseStatusTypes">
        /// The purchase status types to search.
        /// </param>
        /// <param name="idList">
        /// A string list of purchase ids to lookup separated by comma.
        /// </param>
        /// <returns>
        /// A collection of <see cref="Purchase"/> instances with the specified identifiers.
        /// </returns>
        public static PurchaseCollection GetByIds(PurchaseLoadSpan loadSpan, PurchaseStatusTypes purchaseStatusTypes, string idList)
        {
            // Validate param
            ValidateLoadSpan(loadSpan, "loadSpan");
            // None is the one value refused here; any other flag combination is accepted. idList
            // is not checked; it is expected as comma-separated ids such as "12,45", and null or
            // empty strings go to the provider unchanged.
            if (purchaseStatusTypes == PurchaseStatusTypes.None)
                throw new ArgumentException("An PurchaseStatusTypes other than None must be specified.", "purchaseStatusTypes");

            using (PurchaseCollectionProvider provider = new PurchaseCollectionProvider())
                return provider.GetByIds(loadSpan, purchaseStatusTypes, idList);
        }

        /// <summary>
        /// Gets the number of purchases.
        /// </summary>
        /// <returns>
        /// count.
        /// </returns>
        public static int GetCount()
        {
            // Passes null as the query. GetCount(EntityQuery) does no null check, so this relies
            // on GetCollectionCount accepting a null query.
            return GetCount(null);
        }

        /// <summary>
        /// Gets the number of purchases for the specified query
        /// </summary>
        /// <param name="query">
        /// The query.
        /// </param>
        /// <returns>
        /// count.
        /// </returns>
        public static int GetCount(EntityQuery query)
        {
            // The query is not validated here; null is a legal value, as the parameterless
            // overload shows.
            using (PurchaseCollectionProvider provider = new PurchaseCollectionProvider())
                return provider.GetCollectionCount(query);
        }
		
		/// <summary>
        /// Filters the purchase results. This logic will append the
        /// filteration logic to the purchase where clause.
        /// </summary>
        /// <param name="roles">
        /// The user's roles.
        /// </param>
        /// <param name="whereClause">
        /// The purchase's select where clause.
        /// </param>
        public static bool FilterResults(AuthorizationRoles roles, StringBuilder whereClause)
        {
            // The caller's StringBuilder is handed over by reference, so whatever the provider
            // appends is visible in the caller's where clause after this returns.
            using (PurchaseCollectionProvider provider = new PurchaseCollectionProvider())
                return provider.FilterResults(roles, whereClause);
        }
    }
}

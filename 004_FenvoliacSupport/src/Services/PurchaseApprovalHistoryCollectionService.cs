using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// The service class for obtaining PurchaseApprovalHistory entity collections.
    /// </summary>
    public class PurchaseApprovalHistoryCollectionService : ServiceBase
    {
        /// <summary>
        /// Private constructor preventing direct instantiation of this class. Only
        /// static methods may be called on this class.
        /// </summary>
        private PurchaseApprovalHistoryCollectionService() 
        { 
        }
    
        /// <summary>
        /// Builds a PurchaseApprovalHistory entity collection from all PurchaseApprovalHistory entities, pre-loading data based
        /// on the specified load span.
        /// </summary>
        /// <param name="loadSpan">A load span specifying additional PurchaseApprovalHistory entity information to load when building the collection.</param>
        /// <returns>A PurchaseApprovalHistory entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The loadSpan argument was null.</exception>
        public static PurchaseApprovalHistoryCollection Get(PurchaseApprovalHistoryLoadSpan loadSpan)
        {   
            // Only the load span is validated; with no query or purchase number, all approval
            // history is requested.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // The provider exists only for this call and is disposed after Get returns or throws.
            using (PurchaseApprovalHistoryCollectionProvider provider = new PurchaseApprovalHistoryCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }
    
        /// <summary>
        /// Builds a PurchaseApprovalHistory entity collection from a SELECT query defined by an existing EntityQuery,
        /// pre-loading data based on the specified load span.
        /// </summary>
        /// <param name="query">An encapsulation of a SELECT query used to retrieve a collection of PurchaseApprovalHistory entities.</param>
        /// <param name="loadSpan">A PurchaseApprovalHistoryLoadSpan specifying additional PurchaseApprovalHistory entity information to load when building the collection.</param>
        /// <returns>A PurchaseApprovalHistory entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The query or loadSpan argument was null.</exception>
        /// <exception cref="Fenvolia.cSupport.Exceptions.ServiceException">The query argument contained no WHERE clause or contained an invalid WHERE clause.</exception>
        public static PurchaseApprovalHistoryCollection Get(EntityQuery query, PurchaseApprovalHistoryLoadSpan loadSpan)
        {   
            // The query is checked before the load span, so with both null the exception names
            // "query". Any ServiceException about the WHERE clause comes from the provider, since
            // none is thrown here.
            if (query == null)
            {   
                throw new System.ArgumentNullException("query");
            }   

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (PurchaseApprovalHistoryCollectionProvider provider = new PurchaseApprovalHistoryCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }   
        }
    
        /// <summary>
        /// Builds a PurchaseApprovalHistory entity collection for a given Purchase entity, pre-loading
        /// data based on the specified load span.
        /// </summary>
        /// <param name="purchase">A Purchase representing an existing Purchase entity.</param>
        /// <param name="loadSpan">A PurchaseApprovalHistoryLoadSpan specifying additional PurchaseApprovalHistory entity information to load when building the collection.</param>
        /// <returns>A PurchaseApprovalHistory entity collection representing all PurchaseApprovalHistorys that are assigned to the given Purchase.</returns>
        /// <exception cref="System.ArgumentNullException">The loadSpan argument was null.</exception>
        public static PurchaseApprovalHistoryCollection Get(Purchase purchase, PurchaseApprovalHistoryLoadSpan loadSpan)
        {
            // purchase.Number is read before any check, so a null purchase throws
            // NullReferenceException rather than ArgumentNullException. The load span is validated
            // in the string overload.
            return Get(loadSpan, purchase.Number);
        }
        /// <summary>
        /// The lookup is keyed by purchase number rather than by Purchase entity. purchaseNumber is
        /// not checked, so null reaches the provider as given.
        /// </summary>
        public static PurchaseApprovalHistoryCollection Get(PurchaseApprovalHistoryLoadSpan loadSpan, string purchaseNumber)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (PurchaseApprovalHistoryCollectionProvider provider = new PurchaseApprovalHistoryCollectionProvider())
            {
                return provider.Get(loadSpan, purchaseNumber);
            }
        }
    
        /// <summary>
        /// Gets the number of PurchaseApprovalHistory entities.
        /// </summary>
        /// <returns>The number of PurchaseApprovalHistory entities.</returns>
        public static int GetCount()
        {   
            // Delegates with a null query. GetCount(EntityQuery) has no null check, so the
            // provider receives null, which this overload documents as counting every entity.
            return GetCount(null);
        }
    
        /// <summary>
        /// Gets the number of PurchaseApprovalHistory entities retrieved from a SELECT query defined
        /// by an existing EntityQuery.
        /// </summary>
        /// <param name="query">An EntityQuery containing a valid SELECT query that will be used to lookup an
        /// PurchaseApprovalHistory collection.</param>
        /// <returns>The number of PurchaseApprovalHistory entities in the collection defined by the given EntityQuery.</returns>
        public static int GetCount(EntityQuery query)
        {   
            // No load span applies to a count, and unlike the Get overload that takes a query,
            // null is not rejected here.
            using (PurchaseApprovalHistoryCollectionProvider provider = new PurchaseApprovalHistoryCollectionProvider())
            {   
                return provider.GetCollectionCount(query);
            }
        }
    }
}

using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;
using System;

namespace Fenvolia.cSupport.Services
{    
    /// <summary>
    /// PendingApprovalRequest service layer class.
    /// </summary>
    
	public class PendingApprovalRequestCollectionService : ServiceBase
	{	
		/// <summary>
		/// Forbid construction, all methods static.
		/// </summary>
		private PendingApprovalRequestCollectionService()
		{
        
		}					
		/// <summary>
		/// Retrieves a collection of PendingApprovalRequest rows based on the specified load span.
		/// </summary>
		/// <param name="loadSpan">Load span for the entities in the data store.</param>
		/// <returns>Collection of PendingApprovalRequest rows</returns>
		public static PendingApprovalRequestCollection Get(PendingApprovalRequestLoadSpan loadSpan)
		{
			// The load span is checked before a provider is created.
			ValidateLoadSpan(loadSpan, "loadSpan");
			using(PendingApprovalRequestCollectionProvider provider = new PendingApprovalRequestCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Retrieves a collection of pendingApprovalRequest based on the specified query, and load span.
		/// </summary>
		/// <param name="query">Entity query used to search a broad list of PendingApprovalRequest.</param>
		/// <param name="loadSpan">Load span for the entities in the data store.</param>
		/// <returns>Collection of PendingApprovalRequest.</returns>
		public static PendingApprovalRequestCollection Get(EntityQuery query, PendingApprovalRequestLoadSpan loadSpan)
		{
			// A null query fails here with ArgumentNullException naming "query". Both item-based
			// overloads build a non-null query and then land here.
			if(query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			using(PendingApprovalRequestCollectionProvider provider = new PendingApprovalRequestCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}
        
        /// <summary>
        /// Retrieves the pending approval requests based on the specified pending approval entity.
        /// </summary>
        /// <param name="itemPendingApproval">Item pending approval</param>
        /// <param name="loadSpan">Load span for the entities in the data store.</param>
        public static PendingApprovalRequestCollection Get(IWorkItem itemPendingApproval, PendingApprovalRequestLoadSpan loadSpan)
        {
            // The load span is checked first. The current approval cycle then goes to
            // ValidateEntity even when it is new, although a new cycle adds no filter below.
            ValidateLoadSpan(loadSpan, "loadSpan");
            ValidateEntity(itemPendingApproval.CurrentApprovalCycle, "approvalCycle");
            // Each filter is added only when its object is not new. If both the cycle and the item
            // are new, the query reaches Get with no filters at all.
            EntityQuery query = new EntityQuery();
            if(itemPendingApproval.CurrentApprovalCycle.IsNew == false)
            {
                query.SearchFilters.Add(GetApprovalCycleFilter(itemPendingApproval.CurrentApprovalCycle));
            }
            if(itemPendingApproval.IsNew == false)
            {
                // The identifier filter is always added together with the type filter. That way, a
                // request for another entity type with the same identifier does not match.
                query.SearchFilters.Add(GetWorkItemIDFilter(itemPendingApproval));                
                query.SearchFilters.Add(GetWorkItemTypeFilter(itemPendingApproval));
            }
            return Get(query, loadSpan);
        }
        
        /// <summary>
        /// Retrieves the pending approval requests based on the recipient and approval cycle.
        /// </summary>
        /// <param name="recipient">Recipient of the approval requests.</param>
        /// <param name="itemPendingApproval">Item pending approval.</param>
        public static PendingApprovalRequestCollection Get(IApprover recipient, IWorkItem itemPendingApproval, PendingApprovalRequestLoadSpan loadSpan)
        {
            // Same order as the single-item overload: load span first, then the cycle, then the
            // recipient.
            ValidateLoadSpan(loadSpan, "loadSpan");
            ValidateEntity(itemPendingApproval.CurrentApprovalCycle, "approvalCycle");
            // The recipient is validated through its concrete type. An IApprover that is neither
            // SupportRepresentative nor Customer skips validation.
            if(recipient is SupportRepresentative)
            {
                ValidateEntity((SupportRepresentative)recipient, "recipient");
            }
            else if (recipient is Customer)
            {
                ValidateEntity((Customer)recipient, "recipient");
            }
            // As in the single-item overload, each filter is added only for objects that are not
            // new. With all three new, Get receives an empty query.
            EntityQuery query = new EntityQuery();
            if (recipient.IsNew == false)
            {
                query.SearchFilters.Add(GetRecipientFilter(recipient));
            }
            if (itemPendingApproval.CurrentApprovalCycle.IsNew == false)
            {
                query.SearchFilters.Add(GetApprovalCycleFilter(itemPendingApproval.CurrentApprovalCycle));
            }
            if (itemPendingApproval.IsNew == false)
            {
                // The identifier and type filters go in as a pair, for the same reason as above.
                query.SearchFilters.Add(GetWorkItemIDFilter(itemPendingApproval));
                query.SearchFilters.Add(GetWorkItemTypeFilter(itemPendingApproval));
            }
            return Get(query, loadSpan);
        }
        
        /// <summary>
        /// Returns filter used to match item type.
        /// </summary>
        /// <param name="workItem">Pending approval item.</param>
        private static EntityQuery.SearchFilterCriteria GetWorkItemTypeFilter(IWorkItem workItem)
        {
            EntityQuery.SearchFilterCriteria filter = new EntityQuery.SearchFilterCriteria();
            // Property names are strings that the query layer resolves against entity properties.
            // Renaming the property means updating this string.
            filter.PropertyName = "EntityPendingApprovalType";
            filter.Condition = EntityQuery.SearchFilterCondition.Is;
            // The entity type is cast to int, so the filter compares the numeric value of the
            // enum.
            filter.Value = (int) workItem.EntityType;
            return filter;
        } 
        
        /// <summary>
        /// Returns filter used to match item id.
        /// </summary>
        /// <param name="workItem">Pending approval item.</param>
        private static EntityQuery.SearchFilterCriteria GetWorkItemIDFilter(IWorkItem workItem)
        {
            EntityQuery.SearchFilterCriteria filter = new EntityQuery.SearchFilterCriteria();
            filter.PropertyName= "EntityPendingApprovalIdentifier";
            filter.Condition = EntityQuery.SearchFilterCondition.Is;
            filter.Value = workItem.Identifier;
            return filter;
        } 
        
        /// <summary>
        /// Returns filter used to match approval cycle.
        /// </summary>
        /// <param name="approvalCycle">Approval cycle.</param>
        private static EntityQuery.SearchFilterCriteria GetApprovalCycleFilter(ApprovalCycle approvalCycle)
        {
            EntityQuery.SearchFilterCriteria filter = new EntityQuery.SearchFilterCriteria();
            // The dotted path filters on the identifier of the related approval cycle, not on the
            // request's own identifier.
            filter.PropertyName= "ApprovalCycle.Identifier";
            filter.Condition = EntityQuery.SearchFilterCondition.Is;
            filter.Value = approvalCycle.Identifier;
            return filter;
        } 
        
        /// <summary>
        /// Returns filter used to match recipient.
        /// </summary>
        /// <param name="recipient">Approval request recipient.</param>
        private static EntityQuery.SearchFilterCriteria GetRecipientFilter(IApprover recipient)
        {
            EntityQuery.SearchFilterCriteria filter = new EntityQuery.SearchFilterCriteria();
            // The property name depends on the recipient's concrete type; the value is always
            // recipient.Identifier.
            filter.PropertyName = ResolveRecipientPropertyName(recipient);
            filter.Condition = EntityQuery.SearchFilterCondition.Is;
            filter.Value = recipient.Identifier;
            return filter;
        }
        
        /// <summary>
        /// Returns the name of the framework entity property to use when filtering recipients.
        /// </summary>
        /// <param name="recipient">Pending approval recipient.</param>
        private static string ResolveRecipientPropertyName(IApprover recipient)
        {
            // Stays String.Empty for any recipient other than SupportRepresentative or Customer.
            string recipientPropertyName = String.Empty;
            if(recipient is SupportRepresentative)
            {
                recipientPropertyName = "RepRecipient.Identifier";
            }
            else if (recipient is Customer)
            {
                recipientPropertyName = "CustomerRecipient.Identifier";
            }
            return recipientPropertyName;
        }
        
        /// <summary>
        /// Returns back a count of all PendingApprovalRequest (effectively unlimited search fields).
        /// </summary>
        public static int GetCount()
        {
            // null stands for "no query". GetCount(EntityQuery) passes it on without a null check.
            return GetCount(null);
        }
        
        /// <summary>
        /// Returns back a count of all PendingApprovalRequest based on the specified query (effectively unlimited search fields).
        /// </summary>
        public static int GetCount(EntityQuery query)
        {
            // Counting takes no load span, and the query reaches the provider as given.
            using(PendingApprovalRequestCollectionProvider provider = new PendingApprovalRequestCollectionProvider())
            {
                return provider.GetCollectionCount(query);
            }
        }
	}	
}

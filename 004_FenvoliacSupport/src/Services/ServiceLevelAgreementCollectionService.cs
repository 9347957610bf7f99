using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides services to retrieve a collection of ServiceLevelAgreement objects.
	/// </summary>
	public class ServiceLevelAgreementCollectionService : ServiceBase
	{
		#region constructor
		/// <summary>
		/// Prevents a default instance of the <see cref="ServiceLevelAgreementCollectionService"/> class from being created.
		/// </summary>
		private ServiceLevelAgreementCollectionService()
		{
		}
		#endregion

		#region helper methods
		/// <summary>
		/// Gets a ServiceLevelAgreementCollection collection.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>ServiceLevelAgreementCollection collection containing 0 or more items.</returns>
		public static ServiceLevelAgreementCollection Get(ServiceLevelAgreementLoadSpan loadSpan)
		{
			// Items pending deletion are left out by default; use the Boolean overload to include
			// recycle-bin items.
			return Get(loadSpan, false);
		}

		/// <summary>
		/// Gets a ServiceLevelAgreementCollection collection.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="includePendingDeletion">When true, items that have been deleted and exist in the recycle bin will be included in the collection, otherwise they are not.</param>
		/// <returns>ServiceLevelAgreementCollection collection containing 0 or more items.</returns>
		public static ServiceLevelAgreementCollection Get(ServiceLevelAgreementLoadSpan loadSpan, Boolean includePendingDeletion)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ServiceLevelAgreementCollectionProvider provider = new ServiceLevelAgreementCollectionProvider())
			{
				return provider.Get(loadSpan, includePendingDeletion);
			}
		}

		/// <summary>
		/// Gets a ServiceLevelAgreementCollection collection.
		/// </summary>
		/// <param name="query">The load query.</param>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>ServiceLevelAgreementCollection collection containing 0 or more items.</returns>
		public static ServiceLevelAgreementCollection Get(EntityQuery query, ServiceLevelAgreementLoadSpan loadSpan)
		{
			// Defaults to leaving out pending deletions and routes to the overload that checks the
			// query, so a null query is refused there.
			return Get(query, loadSpan, false);
		}

		/// <summary>
		/// Gets a ServiceLevelAgreementCollection collection.
		/// </summary>
		/// <param name="query">The load query.</param>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="includePendingDeletion">When true, items that have been deleted and exist in the recycle bin will be included in the collection, otherwise they are not.</param>
		/// <returns>ServiceLevelAgreementCollection collection containing 0 or more items.</returns>
		public static ServiceLevelAgreementCollection Get(EntityQuery query, ServiceLevelAgreementLoadSpan loadSpan, Boolean includePendingDeletion)
		{
			// The query is refused before the load span is checked, so a call with both null
			// reports the query.
			if (query == null)
			{
				throw (new ArgumentNullException("query"));
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ServiceLevelAgreementCollectionProvider provider = new ServiceLevelAgreementCollectionProvider())
			{
				return provider.Get(query, loadSpan, includePendingDeletion);
			}
		}

		/// <summary>
		/// Gets the SLA for a particular approval cycle.
		/// </summary>
		/// <param name="approvalCycle">The approval cycle.</param>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>ServiceLevelAgreementCollection.</returns>
		public static ServiceLevelAgreementCollection Get(ApprovalCycle approvalCycle, ServiceLevelAgreementLoadSpan loadSpan)
		{
			// Only the span is checked; a null approvalCycle reaches the provider. This path
			// offers no pending-deletion option.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ServiceLevelAgreementCollectionProvider provider = new ServiceLevelAgreementCollectionProvider())
			{
				return provider.Get(approvalCycle, loadSpan);
			}
		}
		#endregion
	}
}

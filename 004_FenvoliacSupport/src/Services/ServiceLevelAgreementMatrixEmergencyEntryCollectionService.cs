using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides services to retrieve a collection of ServiceLevelAgreementMatrixEmergencyEntry objects.
	/// </summary>
	public class ServiceLevelAgreementMatrixEmergencyEntryCollectionService : ServiceBase
	{
		#region constructor
		/// <summary>
		/// Prevents a default instance of the <see cref="ServiceLevelAgreementMatrixEmergencyEntryCollectionService"/> class from being created.
		/// </summary>
		private ServiceLevelAgreementMatrixEmergencyEntryCollectionService()
		{
		}
		#endregion

		#region helper methods
		/// <summary>
		/// Gets a ServiceLevelAgreementMatrixEmergencyEntryCollection collection.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>ServiceLevelAgreementMatrixEmergencyEntryCollection collection containing 0 or more items.</returns>
		public static ServiceLevelAgreementMatrixEmergencyEntryCollection Get(ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan)
		{
			// Items pending deletion are left out by default; use the Boolean overload to include
			// recycle-bin items.
			return Get(loadSpan, false);
		}

		/// <summary>
		/// Gets a ServiceLevelAgreementMatrixEmergencyEntryCollection collection.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="includePendingDeletion">When true, items that have been deleted and exist in the recycle bin will be included in the collection, otherwise they are not.</param>
		/// <returns>ServiceLevelAgreementMatrixEmergencyEntryCollection collection containing 0 or more items.</returns>
		public static ServiceLevelAgreementMatrixEmergencyEntryCollection Get(ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan, Boolean includePendingDeletion)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ServiceLevelAgreementMatrixEmergencyEntryCollectionProvider provider = new ServiceLevelAgreementMatrixEmergencyEntryCollectionProvider())
			{
				return provider.Get(loadSpan, includePendingDeletion);
			}
		}

		/// <summary>
		/// Gets a ServiceLevelAgreementMatrixEmergencyEntryCollection collection.
		/// </summary>
		/// <param name="query">The load query.</param>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>ServiceLevelAgreementMatrixEmergencyEntryCollection collection containing 0 or more items.</returns>
		public static ServiceLevelAgreementMatrixEmergencyEntryCollection Get(EntityQuery query, ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan)
		{
			// Defaults to leaving out pending deletions and routes to the overload that checks the
			// query, so a null query is refused there.
			return Get(query, loadSpan, false);
		}

		/// <summary>
		/// Gets a ServiceLevelAgreementMatrixEmergencyEntryCollection collection.
		/// </summary>
		/// <param name="query">The load query.</param>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="includePendingDeletion">When true, items that have been deleted and exist in the recycle bin will be included in the collection, otherwise they are not.</param>
		/// <returns>ServiceLevelAgreementMatrixEmergencyEntryCollection collection containing 0 or more items.</returns>
		public static ServiceLevelAgreementMatrixEmergencyEntryCollection Get(EntityQuery query, ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan, Boolean includePendingDeletion)
		{
			// The query is refused before the load span is checked, so a call with both null
			// reports the query.
			if (query == null)
			{
				throw (new ArgumentNullException("query"));
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ServiceLevelAgreementMatrixEmergencyEntryCollectionProvider provider = new ServiceLevelAgreementMatrixEmergencyEntryCollectionProvider())
			{
				return provider.Get(query, loadSpan, includePendingDeletion);
			}
		}

		/// <summary>
		/// Gets the entries for matrix.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="slaMatrixId">The sla matrix id.</param>
		/// <returns>ServiceLevelAgreementMatrixEmergencyEntryCollection.</returns>
		public static ServiceLevelAgreementMatrixEmergencyEntryCollection GetEntriesForMatrix(ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan, Int32 slaMatrixId)
		{
			// Pending deletions are left out. In the longer overload includePendingDeletion comes
			// second, before slaMatrixId, so the two are easy to swap with the Get overloads.
			return GetEntriesForMatrix(loadSpan, false, slaMatrixId);
		}

		/// <summary>
		/// Gets the entries for matrix.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="includePendingDeletion">if set to <c>true</c> [include pending deletion].</param>
		/// <param name="slaMatrixId">The sla matrix id.</param>
		/// <returns>ServiceLevelAgreementMatrixEmergencyEntryCollection.</returns>
		public static ServiceLevelAgreementMatrixEmergencyEntryCollection GetEntriesForMatrix(ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan, Boolean includePendingDeletion, Int32 slaMatrixId)
		{
			// slaMatrixId is passed as given; zero or negative ids are not rejected here.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ServiceLevelAgreementMatrixEmergencyEntryCollectionProvider provider = new ServiceLevelAgreementMatrixEmergencyEntryCollectionProvider())
			{
				// The provider is disposed as the return leaves the using block, after the entries
				// have been produced.
				return provider.GetEntriesForMatrix(loadSpan, includePendingDeletion, slaMatrixId);
			}
		}
		#endregion
	}
}

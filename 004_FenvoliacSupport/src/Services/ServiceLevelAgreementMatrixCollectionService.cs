using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides services to retrieve a collection of ServiceLevelAgreementMatrix objects.
	/// </summary>
	public class ServiceLevelAgreementMatrixCollectionService : ServiceBase
	{
		#region constructor
		/// <summary>
		/// Prevents a default instance of the <see cref="ServiceLevelAgreementMatrixCollectionService"/> class from being created.
		/// </summary>
		private ServiceLevelAgreementMatrixCollectionService()
		{
		}
		#endregion

		#region helper methods
		/// <summary>
		/// Gets a ServiceLevelAgreementMatrixCollection collection.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>ServiceLevelAgreementMatrixCollection collection containing 0 or more items.</returns>
		public static ServiceLevelAgreementMatrixCollection Get(ServiceLevelAgreementMatrixLoadSpan loadSpan)
		{
			// Items pending deletion are left out by default; use the Boolean overload to include
			// recycle-bin items.
			return Get(loadSpan, false);
		}

		/// <summary>
		/// Gets a ServiceLevelAgreementMatrixCollection collection.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="includePendingDeletion">When true, items that have been deleted and exist in the recycle bin will be included in the collection, otherwise they are not.</param>
		/// <returns>ServiceLevelAgreementMatrixCollection collection containing 0 or more items.</returns>
		public static ServiceLevelAgreementMatrixCollection Get(ServiceLevelAgreementMatrixLoadSpan loadSpan, Boolean includePendingDeletion)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ServiceLevelAgreementMatrixCollectionProvider provider = new ServiceLevelAgreementMatrixCollectionProvider())
			{
				return provider.Get(loadSpan, includePendingDeletion);
			}
		}

		/// <summary>
		/// Gets a ServiceLevelAgreementMatrixCollection collection.
		/// </summary>
		/// <param name="query">The load query.</param>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>ServiceLevelAgreementMatrixCollection collection containing 0 or more items.</returns>
		public static ServiceLevelAgreementMatrixCollection Get(EntityQuery query, ServiceLevelAgreementMatrixLoadSpan loadSpan)
		{
			// Defaults to leaving out pending deletions and routes to the overload that checks the
			// query, so a null query is refused there.
			return Get(query, loadSpan, false);
		}

		/// <summary>
		/// Gets a ServiceLevelAgreementMatrixCollection collection.
		/// </summary>
		/// <param name="query">The load query.</param>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="includePendingDeletion">When true, items that have been deleted and exist in the recycle bin will be included in the collection, otherwise they are not.</param>
		/// <returns>ServiceLevelAgreementMatrixCollection collection containing 0 or more items.</returns>
		public static ServiceLevelAgreementMatrixCollection Get(EntityQuery query, ServiceLevelAgreementMatrixLoadSpan loadSpan, Boolean includePendingDeletion)
		{
			// The query is refused before the load span is checked, so a call with both null
			// reports the query.
			if (query == null)
			{
				throw (new ArgumentNullException("query"));
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ServiceLevelAgreementMatrixCollectionProvider provider = new ServiceLevelAgreementMatrixCollectionProvider())
			{
				return provider.Get(query, loadSpan, includePendingDeletion);
			}
		}

		/// <summary>
		/// Gets a service level agreement matrix which matches the properties of the incident.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="incident">The incident.</param>
		/// <returns>ServiceLevelAgreementMatrixCollection.</returns>
		public static ServiceLevelAgreementMatrixCollection GetMatricesForIncident(ServiceLevelAgreementMatrixLoadSpan loadSpan, Incident incident)
		{
			// Pending deletions are left out. Note the order in the longer overload:
			// includePendingDeletion comes second, before incident, unlike the Get overloads where
			// it comes last.
			return GetMatricesForIncident(loadSpan, false, incident);
		}

		/// <summary>
		/// Gets a service level agreement matrix which matches the properties of the incident.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="includePendingDeletion">if set to <c>true</c> [include pending deletion].</param>
		/// <param name="incident">The incident.</param>
		/// <returns>ServiceLevelAgreementMatrixCollection.</returns>
		public static ServiceLevelAgreementMatrixCollection GetMatricesForIncident(ServiceLevelAgreementMatrixLoadSpan loadSpan, Boolean includePendingDeletion, Incident incident)
		{
			// Only the span is checked; a null incident reaches the provider unchanged.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ServiceLevelAgreementMatrixCollectionProvider provider = new ServiceLevelAgreementMatrixCollectionProvider())
			{
				return provider.GetMatricesForIncident(loadSpan, includePendingDeletion, incident);
			}
		}
		#endregion
	}
}

using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// ChangeCustomerWorkHistoryCollection Services
	/// </summary>
	public class ChangeCustomerWorkHistoryCollectionService : ServiceBase
    {
		/// <summary>
		/// Prevent Instantiation of ChangeCustomerWorkHistoryCollectionService class
        /// </summary>
        private ChangeCustomerWorkHistoryCollectionService() { }

		/// <summary>
		/// Get ChangeCustomerWorkHistoryCollection of all ChangeCustomerWorkHistorys using the specified load span.
		/// </summary>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <remarks>Use ChangeCustomerWorkHistoryLoadSpan static properties to specify deep or shallow load.</remarks>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCustomerWorkHistoryCollection Get(Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomerWorkHistoryLoadSpan loadSpan)
		{
			// Each call creates its own provider and disposes it on return or exception. The load
			// span is validated before the provider is created.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ChangeCustomerWorkHistoryCollectionProvider changeCustomerWorkHistoryCollectionProvider = new ChangeCustomerWorkHistoryCollectionProvider())
			{
				return changeCustomerWorkHistoryCollectionProvider.Get(loadSpan);
			}
		}

        /// <summary>
		/// Get a filtered ChangeCustomerWorkHistoryCollection using the specified load span.
        /// </summary>
		/// <param name="query">Filter used to apply criteria to the ChangeCustomerWorkHistory Assembler.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <remarks>Use ChangeCustomerWorkHistoryLoadSpan static properties to specify deep or shallow load.</remarks>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCustomerWorkHistoryCollection Get(EntityQuery query, Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomerWorkHistoryLoadSpan loadSpan)
		{
			// A null query is rejected before the load span is checked, so it is the error
			// reported when both are bad.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ChangeCustomerWorkHistoryCollectionProvider changeCustomerWorkHistoryCollectionProvider = new ChangeCustomerWorkHistoryCollectionProvider())
			{
				return changeCustomerWorkHistoryCollectionProvider.Get(query, loadSpan);
            }
        }

		/// <summary>
		/// Get ChangeCustomerWorkHistoryCollection of ChangeCustomerWorkHistorys for a Change using the specified load span.
		/// </summary>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <param name="changeNumber">The Number of the Change to get the ChangeCustomerWorkHistory for.</param>
		/// <remarks>Use ChangeCustomerWorkHistoryLoadSpan static properties to specify deep or shallow load.</remarks>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCustomerWorkHistoryCollection Get(Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomerWorkHistoryLoadSpan loadSpan, string changeNumber)
		{
			// This service has no overload taking a Change, so callers pass the number themselves.
			// changeNumber goes to the provider unchecked.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ChangeCustomerWorkHistoryCollectionProvider changeCustomerWorkHistoryCollectionProvider = new ChangeCustomerWorkHistoryCollectionProvider())
			{
				return changeCustomerWorkHistoryCollectionProvider.Get(loadSpan, changeNumber);
			}
		}

		/// <summary>
		/// Gets the count of all ChangeCustomerWorkHistorys.
		/// </summary>
		public static int GetCount()
		{
			// Passes a null query to mean no filter. The one-argument GetCount accepts null,
			// unlike Get.
			return GetCount(null);
		}

		/// <summary>
		/// Gets the count of all filtered ChangeCustomerWorkHistorys.
		/// </summary>
		public static int GetCount(EntityQuery query)
		{
			// No load span is involved, so nothing is validated before the provider is created.
			using (ChangeCustomerWorkHistoryCollectionProvider changeCustomerWorkHistoryCollectionProvider = new ChangeCustomerWorkHistoryCollectionProvider())
			{
				return changeCustomerWorkHistoryCollectionProvider.GetCollectionCount(query);
			}
		}
	}
}

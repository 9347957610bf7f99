using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// ChangeAuditHistoryCollection Services
	/// </summary>
	public class ChangeAuditHistoryCollectionService : ServiceBase
    {
		/// <summary>
		/// Prevent Instantiation of ChangeAuditHistoryCollectionService class
        /// </summary>
        private ChangeAuditHistoryCollectionService() { }

		/// <summary>
		/// Get ChangeAuditHistoryCollection of all ChangeAuditHistorys using the specified load span.
		/// </summary>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <remarks>Use ChangeAuditHistoryLoadSpan static properties to specify deep or shallow load.</remarks>
		public static Fenvolia.cSupport.Entities.Collections.ChangeAuditHistoryCollection Get(Fenvolia.cSupport.Entities.LoadSpans.ChangeAuditHistoryLoadSpan loadSpan)
		{
			// Each call creates and disposes its own provider. The load span is validated first,
			// so validation happens before any provider exists.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ChangeAuditHistoryCollectionProvider changeAuditHistoryCollectionProvider = new ChangeAuditHistoryCollectionProvider())
			{
				return changeAuditHistoryCollectionProvider.Get(loadSpan);
			}
		}

        /// <summary>
		/// Get a filtered ChangeAuditHistoryCollection using the specified load span.
        /// </summary>
		/// <param name="query">Filter used to apply criteria to the ChangeAuditHistory Assembler.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <remarks>Use ChangeAuditHistoryLoadSpan static properties to specify deep or shallow load.</remarks>
		public static Fenvolia.cSupport.Entities.Collections.ChangeAuditHistoryCollection Get(EntityQuery query, Fenvolia.cSupport.Entities.LoadSpans.ChangeAuditHistoryLoadSpan loadSpan)
		{
			// The query is checked before the load span, so a null query is the error reported
			// when both are bad.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ChangeAuditHistoryCollectionProvider changeAuditHistoryCollectionProvider = new ChangeAuditHistoryCollectionProvider())
			{
				return changeAuditHistoryCollectionProvider.Get(query, loadSpan);
            }
        }

		/// <summary>
		/// Get ChangeAuditHistoryCollection of ChangeAuditHistorys for a Change using the specified load span.
		/// </summary>
		/// <param name="change">The Change to get the ChangeAuditHistory for.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <remarks>Use ChangeAuditHistoryLoadSpan static properties to specify deep or shallow load.</remarks>
		public static Fenvolia.cSupport.Entities.Collections.ChangeAuditHistoryCollection Get(Fenvolia.cSupport.Entities.Change change, Fenvolia.cSupport.Entities.LoadSpans.ChangeAuditHistoryLoadSpan loadSpan)
		{
			// The changeNumber overload here takes the load span first, the reverse of the
			// attachment service. Swapping the arguments would match no overload. change must not
			// be null, because its Number is read before any validation.
			return ChangeAuditHistoryCollectionService.Get(loadSpan, change.Number);
		}

		/// <summary>
		/// Get ChangeAuditHistoryCollection of ChangeAuditHistorys for a Change using the specified load span.
		/// </summary>
		/// <param name="changeNumber">The Number of the Change to get the ChangeAuditHistory for.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <remarks>Use ChangeAuditHistoryLoadSpan static properties to specify deep or shallow load.</remarks>
		public static Fenvolia.cSupport.Entities.Collections.ChangeAuditHistoryCollection Get(Fenvolia.cSupport.Entities.LoadSpans.ChangeAuditHistoryLoadSpan loadSpan, string changeNumber)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ChangeAuditHistoryCollectionProvider changeAuditHistoryCollectionProvider = new ChangeAuditHistoryCollectionProvider())
			{
				// changeNumber is passed through without a null or empty check.
				return changeAuditHistoryCollectionProvider.Get(loadSpan, changeNumber);
			}
		}

		/// <summary>
		/// Gets the count of all ChangeAuditHistorys.
		/// </summary>
		public static int GetCount()
		{
			// Passes a null query to mean no filter. GetCount(EntityQuery) accepts null, unlike
			// the Get overloads.
			return GetCount(null);
		}

		/// <summary>
		/// Gets the count of all filtered ChangeAuditHistorys.
		/// </summary>
		public static int GetCount(EntityQuery query)
		{
			// Counts take no load span, so nothing is validated before the provider is created.
			using (ChangeAuditHistoryCollectionProvider changeAuditHistoryCollectionProvider = new ChangeAuditHistoryCollectionProvider())
			{
				return changeAuditHistoryCollectionProvider.GetCollectionCount(query);
			}
		}
	}
}

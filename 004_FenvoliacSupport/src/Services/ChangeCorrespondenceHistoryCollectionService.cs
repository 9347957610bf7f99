using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// ChangeCorrespondenceHistoryCollection Services
	/// </summary>
	public class ChangeCorrespondenceHistoryCollectionService : ServiceBase
    {
		/// <summary>
		/// Prevent Instantiation of ChangeCorrespondenceHistoryCollectionService class
        /// </summary>
        private ChangeCorrespondenceHistoryCollectionService() { }

		/// <summary>
		/// Get ChangeCorrespondenceHistoryCollection of all ChangeCorrespondenceHistorys using the specified load span.
		/// </summary>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <remarks>Use ChangeCorrespondenceHistoryLoadSpan static properties to specify deep or shallow load.</remarks>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCorrespondenceHistoryCollection Get(Fenvolia.cSupport.Entities.LoadSpans.ChangeCorrespondenceHistoryLoadSpan loadSpan)
		{
			// Each call creates and disposes its own provider. The load span is validated before
			// any provider exists.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ChangeCorrespondenceHistoryCollectionProvider changeCorrespondenceHistoryCollectionProvider = new ChangeCorrespondenceHistoryCollectionProvider())
			{
				return changeCorrespondenceHistoryCollectionProvider.Get(loadSpan);
			}
		}

        /// <summary>
		/// Get a filtered ChangeCorrespondenceHistoryCollection using the specified load span.
        /// </summary>
		/// <param name="query">Filter used to apply criteria to the ChangeCorrespondenceHistory Assembler.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <remarks>Use ChangeCorrespondenceHistoryLoadSpan static properties to specify deep or shallow load.</remarks>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCorrespondenceHistoryCollection Get(EntityQuery query, Fenvolia.cSupport.Entities.LoadSpans.ChangeCorrespondenceHistoryLoadSpan loadSpan)
		{
			// The query is checked before the load span, so a null query is the error reported
			// when both are bad.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ChangeCorrespondenceHistoryCollectionProvider changeCorrespondenceHistoryCollectionProvider = new ChangeCorrespondenceHistoryCollectionProvider())
			{
				return changeCorrespondenceHistoryCollectionProvider.Get(query, loadSpan);
            }
        }

		/// <summary>
		/// Get ChangeCorrespondenceHistoryCollection of ChangeCorrespondenceHistorys for a Change using the specified load span.
		/// </summary>
		/// <param name="change">The Change to get the ChangeCorrespondenceHistory for.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <remarks>Use ChangeCorrespondenceHistoryLoadSpan static properties to specify deep or shallow load.</remarks>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCorrespondenceHistoryCollection Get(Fenvolia.cSupport.Entities.Change change, Fenvolia.cSupport.Entities.LoadSpans.ChangeCorrespondenceHistoryLoadSpan loadSpan)
		{
			// change must not be null, because its Number is read before any check. As in the
			// audit history service, the changeNumber overload takes the load span first; swapping
			// the arguments would match no overload.
			return ChangeCorrespondenceHistoryCollectionService.Get(loadSpan, change.Number);
		}

		/// <summary>
		/// Get ChangeCorrespondenceHistoryCollection of ChangeCorrespondenceHistorys for a Change using the specified load span.
		/// </summary>
		/// <param name="changeNumber">The Number of the Change to get the ChangeCorrespondenceHistory for.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <remarks>Use ChangeCorrespondenceHistoryLoadSpan static properties to specify deep or shallow load.</remarks>
		public static Fenvolia.cSupport.Entities.Collections.ChangeCorrespondenceHistoryCollection Get(Fenvolia.cSupport.Entities.LoadSpans.ChangeCorrespondenceHistoryLoadSpan loadSpan, string changeNumber)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ChangeCorrespondenceHistoryCollectionProvider changeCorrespondenceHistoryCollectionProvider = new ChangeCorrespondenceHistoryCollectionProvider())
			{
				// changeNumber is passed to the provider without a null or empty check.
				return changeCorrespondenceHistoryCollectionProvider.Get(loadSpan, changeNumber);
			}
		}

	}
}

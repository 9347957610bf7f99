/*
 * Loads KnowledgeEntryUsefulness collections, either unfiltered or narrowed by an entity query.
 * Each overload checks its arguments and then hands the load span and an optional query to the
 * inherited LoadCollection.
 */
namespace Fenvolia.cSupport.Providers
{
	using System;

	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Providers.Generated;

	/// <summary>The data source provider for the <see cref="KnowledgeEntryUsefulness"/> collection.</summary>
	internal class KnowledgeEntryUsefulnessCollectionProvider : KnowledgeEntryUsefulnessProviderBase
	{
		internal KnowledgeEntryUsefulnessCollection Get(KnowledgeEntryUsefulnessLoadSpan loadSpan)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// Passing null as the query is the only difference from the overload below, which
			// refuses a null query.
			return this.LoadCollection(loadSpan, null);
		}

		internal KnowledgeEntryUsefulnessCollection Get(EntityQuery query, KnowledgeEntryUsefulnessLoadSpan loadSpan)
		{
			// The query is checked before the load span, so a call with both arguments null
			// reports query.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			this.ValidateLoadSpan(loadSpan, "loadSpan");

			return this.LoadCollection(loadSpan, query);
		}

		/// <summary>Data access related definitions for <see cref="KnowledgeEntryUsefulness"/> entities and collections.</summary>
		private class DataDefinitions : KnowledgeEntryUsefulnessProvider.DataDefinitions
		{
		}
	}
}

/*
 * Loads mobile search collections, either unfiltered by passing a null query or filtered by a
 * required query, after validating the load span. The nested DataDefinitions only forwards to
 * MobileSearchProvider's definitions.
 */
using System;

using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class MobileSearchCollectionProvider : MobileSearchProviderBase
	{
		private class DataDefinitions : MobileSearchProvider.DataDefinitions
		{
			public DataDefinitions() : base() { }
		}

		internal MobileSearchCollection Get(MobileSearchLoadSpan loadSpan)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// Because this class derives from MobileSearchProviderBase, this calls the base
			// LoadCollection, not MobileSearchProvider's override.
			return base.LoadCollection(loadSpan, (EntityQuery)null);
		}

		internal MobileSearchCollection Get(EntityQuery query, MobileSearchLoadSpan loadSpan)
		{
			if (query == null) throw new ArgumentNullException("query");

			this.ValidateLoadSpan(loadSpan, "loadSpan");

			return base.LoadCollection(loadSpan, query);
		}
	}
}

/*
 * Loads collections of configuration item type images through the inherited base loader, either
 * unfiltered or filtered by a required query. A deadlock during the load is retried once.
 */
using System;

namespace Fenvolia.cSupport.Providers
{
	internal class ConfigurationItemTypeImageCollectionProvider : Generated.ConfigurationItemTypeImageProviderBase
	{
		#region Public (internal) methods
		internal Entities.Collections.ConfigurationItemTypeImageCollection Get(Entities.LoadSpans.ConfigurationItemTypeImageLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// With no query, the base selects every row with a 30-second command timeout. No rows
			// yields an empty collection.
			return LoadCollection(loadSpan, null);
		}

		internal Entities.Collections.ConfigurationItemTypeImageCollection Get(EntityQuery query, Entities.LoadSpans.ConfigurationItemTypeImageLoadSpan loadSpan)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, query);
		}
		#endregion

		private class DataDefinitions : ConfigurationItemTypeImageProvider.DataDefinitions
		{
		}
	}
}

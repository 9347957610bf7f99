using System;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Loads collections of <see cref="Fenvolia.cSupport.Entities.ConfigurationItemRelationshipMap"/> instances.
	/// </summary>
	internal class ConfigurationItemRelationshipMapCollectionProvider : Fenvolia.cSupport.Providers.Generated.ConfigurationItemRelationshipMapProviderBase
	{
		/// <summary>
		/// Loads all <see cref="Fenvolia.cSupport.Entities.ConfigurationItemRelationshipMap"/> instances.
		/// </summary>
		internal Fenvolia.cSupport.Entities.Collections.ConfigurationItemRelationshipMapCollection Get(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemRelationshipMapLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// The cast picks the EntityQuery overload of LoadCollection; a null query means no
			// filter, so every map is loaded.
			return base.LoadCollection(loadSpan, (EntityQuery)null);
		}

		/// <summary>
		/// Loads the <see cref="Fenvolia.cSupport.Entities.ConfigurationItemRelationshipMap"/> instances that match the query.
		/// </summary>
		internal Fenvolia.cSupport.Entities.Collections.ConfigurationItemRelationshipMapCollection Get(EntityQuery query, Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemRelationshipMapLoadSpan loadSpan)
		{
			// A null query is refused rather than passed on, because passing null would load every
			// map instead of only the matches.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			return base.LoadCollection(loadSpan, query);
		}

		private class DataDefinitions : ConfigurationItemRelationshipMapProvider.DataDefinitions
		{
		}
	}
}

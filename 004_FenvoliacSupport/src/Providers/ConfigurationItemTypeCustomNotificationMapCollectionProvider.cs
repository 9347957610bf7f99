/*
 * Loads collections of custom notification map entities through the inherited loader. Callers
 * either load without a filter or pass a query, which must not be null.
 */
using System;

namespace Fenvolia.cSupport.Providers 
{ 
	internal class ConfigurationItemTypeCustomNotificationMapCollectionProvider : Generated.ConfigurationItemTypeCustomNotificationMapProviderBase 
	{
		internal Fenvolia.cSupport.Entities.Collections.ConfigurationItemTypeCustomNotificationMapCollection Get(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemTypeCustomNotificationMapLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// A null query is what separates this unfiltered overload from the query-taking one
			// below.
			return LoadCollection(loadSpan, null);
		}
		
		internal Fenvolia.cSupport.Entities.Collections.ConfigurationItemTypeCustomNotificationMapCollection Get(EntityQuery query, Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemTypeCustomNotificationMapLoadSpan loadSpan)
		{
			if (query == null)
			{
				// A null query is rejected instead of being read as "load everything"; the
				// single-argument overload covers that case.
				throw new System.ArgumentNullException("query");
			}
			
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Reuses the column definitions declared in the single-entity provider, so both providers
		/// map to the same table and columns.
		/// </summary>
		private class DataDefinitions : ConfigurationItemTypeCustomNotificationMapProvider.DataDefinitions
		{
		}
	} 
}

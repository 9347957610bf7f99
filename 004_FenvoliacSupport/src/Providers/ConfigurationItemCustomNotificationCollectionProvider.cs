/*
 * Loads collections of configuration item custom notifications through the base-class loader,
 * either for a load span alone or narrowed by a query, after checking the arguments.
 */
using System;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	/// <remarks />
	internal class ConfigurationItemCustomNotificationCollectionProvider : ConfigurationItemCustomNotificationProviderBase
	{		
		private class DataDefinitions : ConfigurationItemCustomNotificationProvider.DataDefinitions { }

		/// <remarks />
		internal ConfigurationItemCustomNotificationCollection Get(ConfigurationItemCustomNotificationLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// A null query is what sets this overload apart from the one below, which passes its
			// checked query to the same loading call.
			return LoadCollection(loadSpan, null);
		}

		/// <remarks />
		internal ConfigurationItemCustomNotificationCollection Get(EntityQuery query, ConfigurationItemCustomNotificationLoadSpan loadSpan)
		{
			// The query is checked before the load span, so a call with both arguments missing
			// reports the query.
			if (query == null)
				throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, query);
		}
	}
}

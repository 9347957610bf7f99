/*
 * Loads collections of service contract custom number config entities, either everything a load
 * span describes or only the entities an entity query selects. Both overloads validate the load
 * span first and then hand it to the base class's LoadCollection.
 */
using System;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers
{
	internal class ServiceContractCustomNumberConfigCollectionProvider : Generated.ServiceContractCustomNumberConfigProviderBase
	{
		#region Methods
		
		internal ServiceContractCustomNumberConfigCollection Get(ServiceContractCustomNumberConfigLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, null);
		}

		/// <summary>
		/// A null query is rejected here because the single-argument overload is the way to load
		/// without a query; that overload passes null itself.
		/// </summary>
		internal ServiceContractCustomNumberConfigCollection Get(EntityQuery query, ServiceContractCustomNumberConfigLoadSpan loadSpan)
		{
			if ( query == null ) throw new ArgumentNullException("query");

			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, query);
		}

		#endregion

		#region Inner classes
		#region DataDefinitions
		
		/// <summary>
		/// Hides the inherited definitions by deriving from the single-entity provider's
		/// DataDefinitions.
		/// </summary>
		new private class DataDefinitions : ServiceContractCustomNumberConfigProvider.DataDefinitions { }

		#endregion
		#endregion
	}
}

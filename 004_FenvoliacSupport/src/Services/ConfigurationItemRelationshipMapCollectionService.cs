using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// static facade over the relationship map collection provider; each call opens its own
	/// provider and the using block disposes it on return or on a thrown exception
	/// </summary>
	public class ConfigurationItemRelationshipMapCollectionService : ServiceBase
	{
		/// <summary>
		/// private so no instance is ever created; all members are static
		/// </summary>
		private ConfigurationItemRelationshipMapCollectionService()
		{
		}
	
		public static ConfigurationItemRelationshipMapCollection Get(ConfigurationItemRelationshipMapLoadSpan loadSpan)
		{
			// validate input parameters
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemRelationshipMapCollectionProvider prov = new ConfigurationItemRelationshipMapCollectionProvider()) {

				// retrieve collection
				return prov.Get(loadSpan);
			}
		}

		public static ConfigurationItemRelationshipMapCollection Get(EntityQuery query, ConfigurationItemRelationshipMapLoadSpan loadSpan)
		{
			// validate input parameters
			if (query == null) {
				// checked ahead of the load span, so a call missing both reports query
				throw new System.ArgumentNullException("query");
			}
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemRelationshipMapCollectionProvider prov = new ConfigurationItemRelationshipMapCollectionProvider()) {

				// retrieve collection				
				return prov.Get(query, loadSpan);
			}
		}

		public static int GetCount()
		{
			// forwards null as the no-query form
			return GetCount(null);
		}

		public static int GetCount(EntityQuery query)
		{
			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemRelationshipMapCollectionProvider prov = new ConfigurationItemRelationshipMapCollectionProvider()) {
				// unlike Get, query is not checked here and reaches the provider as given
				return prov.GetCollectionCount(query);
			}
		}

	}
}

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// static facade over the type-to-custom-notification map collection provider; every call opens
	/// its own provider and the using block disposes it on return or on a thrown exception
	/// </summary>
	public class ConfigurationItemTypeCustomNotificationMapCollectionService : ServiceBase
	{
		/// <summary>
		/// private so the type is never instantiated; all members are static
		/// </summary>
		private ConfigurationItemTypeCustomNotificationMapCollectionService()
		{
		}
	
		public static ConfigurationItemTypeCustomNotificationMapCollection Get(ConfigurationItemTypeCustomNotificationMapLoadSpan loadSpan)
		{
			// validate input parameters
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemTypeCustomNotificationMapCollectionProvider prov = new ConfigurationItemTypeCustomNotificationMapCollectionProvider()) {

				// retrieve collection
				return prov.Get(loadSpan);
			}
		}

		public static ConfigurationItemTypeCustomNotificationMapCollection Get(EntityQuery query, ConfigurationItemTypeCustomNotificationMapLoadSpan loadSpan)
		{
			// validate input parameters
			if (query == null) {
				// checked before the load span, so a call missing both arguments reports query
				throw new System.ArgumentNullException("query");
			}
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemTypeCustomNotificationMapCollectionProvider prov = new ConfigurationItemTypeCustomNotificationMapCollectionProvider()) {

				// retrieve collection				
				return prov.Get(query, loadSpan);
			}
		}

		public static int GetCount()
		{
			// null is passed as the no-query form
			return GetCount(null);
		}

		public static int GetCount(EntityQuery query)
		{
			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemTypeCustomNotificationMapCollectionProvider prov = new ConfigurationItemTypeCustomNotificationMapCollectionProvider()) {
				// unlike Get, query gets no null check here and reaches the provider as given
				return prov.GetCollectionCount(query);
			}
		}

	}
}

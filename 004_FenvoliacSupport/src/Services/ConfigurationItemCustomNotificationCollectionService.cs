using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// static facade over the custom notification collection provider; each call opens its own
	/// provider, disposed on return or on a thrown exception
	/// </summary>
	public class ConfigurationItemCustomNotificationCollectionService : ServiceBase
	{
		/// <summary>
		/// private so no instance is ever created; all members are static
		/// </summary>
		private ConfigurationItemCustomNotificationCollectionService()
		{
		}
	
		public static ConfigurationItemCustomNotificationCollection Get(ConfigurationItemCustomNotificationLoadSpan loadSpan)
		{
			// validate input parameters
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemCustomNotificationCollectionProvider prov = new ConfigurationItemCustomNotificationCollectionProvider()) {

				// retrieve collection
				return prov.Get(loadSpan);
			}
		}

		public static ConfigurationItemCustomNotificationCollection Get(EntityQuery query, ConfigurationItemCustomNotificationLoadSpan loadSpan)
		{
			// validate input parameters
			if (query == null) {
				// checked before the load span, so a call missing both reports query
				throw new System.ArgumentNullException("query");
			}
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemCustomNotificationCollectionProvider prov = new ConfigurationItemCustomNotificationCollectionProvider()) {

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
			using (ConfigurationItemCustomNotificationCollectionProvider prov = new ConfigurationItemCustomNotificationCollectionProvider()) {
				// query is not checked here, unlike Get, and reaches the provider as given
				return prov.GetCollectionCount(query);
			}
		}

	}
}

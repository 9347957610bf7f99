using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// static facade over the notification collection provider; each call opens a fresh provider,
	/// disposed when the call returns or throws
	/// </summary>
	public class ConfigurationItemNotificationCollectionService : ServiceBase
	{
		/// <summary>
		/// private so no instance is ever created; every member is static
		/// </summary>
		private ConfigurationItemNotificationCollectionService()
		{
		}
	
		public static ConfigurationItemNotificationCollection Get(ConfigurationItemNotificationLoadSpan loadSpan)
		{
			// validate input parameters
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemNotificationCollectionProvider prov = new ConfigurationItemNotificationCollectionProvider()) {

				// retrieve collection
				return prov.Get(loadSpan);
			}
		}

		public static ConfigurationItemNotificationCollection Get(EntityQuery query, ConfigurationItemNotificationLoadSpan loadSpan)
		{
			// validate input parameters
			if (query == null) {
				// checked before the load span, so a call missing both reports query
				throw new System.ArgumentNullException("query");
			}
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemNotificationCollectionProvider prov = new ConfigurationItemNotificationCollectionProvider()) {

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
			using (ConfigurationItemNotificationCollectionProvider prov = new ConfigurationItemNotificationCollectionProvider()) {
				// query gets no null check here, unlike Get
				return prov.GetCollectionCount(query);
			}
		}

	}
}

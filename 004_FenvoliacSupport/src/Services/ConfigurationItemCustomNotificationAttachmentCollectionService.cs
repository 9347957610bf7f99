using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// static facade over the custom notification attachment collection provider; every call opens
	/// a fresh provider and disposes it when the call returns or throws
	/// </summary>
	public class ConfigurationItemCustomNotificationAttachmentCollectionService : ServiceBase
	{
		/// <summary>
		/// private so the type is never instantiated; every member is static
		/// </summary>
		private ConfigurationItemCustomNotificationAttachmentCollectionService()
		{
		}
	
		public static ConfigurationItemCustomNotificationAttachmentCollection Get(ConfigurationItemCustomNotificationAttachmentLoadSpan loadSpan)
		{
			// validate input parameters
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemCustomNotificationAttachmentCollectionProvider prov = new ConfigurationItemCustomNotificationAttachmentCollectionProvider()) {

				// retrieve collection
				return prov.Get(loadSpan);
			}
		}

		public static ConfigurationItemCustomNotificationAttachmentCollection Get(EntityQuery query, ConfigurationItemCustomNotificationAttachmentLoadSpan loadSpan)
		{
			// validate input parameters
			if (query == null) {
				// query is checked ahead of the load span, so a call missing both arguments
				// reports query
				throw new System.ArgumentNullException("query");
			}
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemCustomNotificationAttachmentCollectionProvider prov = new ConfigurationItemCustomNotificationAttachmentCollectionProvider()) {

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
			using (ConfigurationItemCustomNotificationAttachmentCollectionProvider prov = new ConfigurationItemCustomNotificationAttachmentCollectionProvider()) {
				// unlike Get, query gets no null check here and reaches the provider as given
				return prov.GetCollectionCount(query);
			}
		}

	}
}

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// static facade over the audit history collection provider; each call gets a fresh provider,
	/// disposed when the call returns or throws
	/// </summary>
	public class ConfigurationItemAuditHistoryCollectionService : ServiceBase
	{
		/// <summary>
		/// private so no instance is ever created; every member is static
		/// </summary>
		private ConfigurationItemAuditHistoryCollectionService()
		{
		}
	
		public static ConfigurationItemAuditHistoryCollection Get(ConfigurationItemAuditHistoryLoadSpan loadSpan)
		{
			// validate input parameters
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemAuditHistoryCollectionProvider prov = new ConfigurationItemAuditHistoryCollectionProvider()) {

				// retrieve collection
				return prov.Get(loadSpan);
			}
		}

		public static ConfigurationItemAuditHistoryCollection Get(EntityQuery query, ConfigurationItemAuditHistoryLoadSpan loadSpan)
		{
			// validate input parameters
			if (query == null) {
				// query is checked ahead of the load span, so a call missing both reports query
				throw new System.ArgumentNullException("query");
			}
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemAuditHistoryCollectionProvider prov = new ConfigurationItemAuditHistoryCollectionProvider()) {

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
			using (ConfigurationItemAuditHistoryCollectionProvider prov = new ConfigurationItemAuditHistoryCollectionProvider()) {
				// no null check on query here, unlike Get
				return prov.GetCollectionCount(query);
			}
		}

	}
}

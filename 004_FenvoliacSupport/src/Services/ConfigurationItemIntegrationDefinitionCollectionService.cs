using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// static facade over the integration definition collection provider; every call opens its own
	/// provider and the using block disposes it on return or on a thrown exception
	/// </summary>
	public class ConfigurationItemIntegrationDefinitionCollectionService : ServiceBase
	{
		/// <summary>
		/// private so the type is never instantiated; all members are static
		/// </summary>
		private ConfigurationItemIntegrationDefinitionCollectionService()
		{
		}
	
		public static ConfigurationItemIntegrationDefinitionCollection Get(ConfigurationItemIntegrationDefinitionLoadSpan loadSpan)
		{
			// validate input parameters
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemIntegrationDefinitionCollectionProvider prov = new ConfigurationItemIntegrationDefinitionCollectionProvider()) {

				// retrieve collection
				return prov.Get(loadSpan);
			}
		}

		public static ConfigurationItemIntegrationDefinitionCollection Get(EntityQuery query, ConfigurationItemIntegrationDefinitionLoadSpan loadSpan)
		{
			// validate input parameters
			if (query == null) {
				// query is checked ahead of the load span, so a call missing both reports query
				throw new System.ArgumentNullException("query");
			}
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemIntegrationDefinitionCollectionProvider prov = new ConfigurationItemIntegrationDefinitionCollectionProvider()) {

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
			using (ConfigurationItemIntegrationDefinitionCollectionProvider prov = new ConfigurationItemIntegrationDefinitionCollectionProvider()) {
				// unlike Get, query is not checked here and reaches the provider as given
				return prov.GetCollectionCount(query);
			}
		}
		
		/// <summary>
		/// only the load span is checked; there is no query or filter argument, so which
		/// definitions come back is decided entirely by the provider
		/// </summary>
		public static ConfigurationItemIntegrationDefinitionCollection GetDefinitionsToRun(ConfigurationItemIntegrationDefinitionLoadSpan loadSpan)
		{
			// validate input parameters
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemIntegrationDefinitionCollectionProvider prov = new ConfigurationItemIntegrationDefinitionCollectionProvider()) {

				// retrieve collection
				return prov.GetDefinitionsToRun(loadSpan);
			}
		}		
	}
}

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// static facade over the correspondence history collection provider; each call opens its own
	/// provider and the using block disposes it on return or on a thrown exception
	/// </summary>
	public class ConfigurationItemCorrespondenceHistoryCollectionService : ServiceBase
	{
		/// <summary>
		/// private so no instance is ever created; all members are static
		/// </summary>
		private ConfigurationItemCorrespondenceHistoryCollectionService()
		{
		}
	
		public static ConfigurationItemCorrespondenceHistoryCollection Get(ConfigurationItemCorrespondenceHistoryLoadSpan loadSpan)
		{
			// validate input parameters
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemCorrespondenceHistoryCollectionProvider prov = new ConfigurationItemCorrespondenceHistoryCollectionProvider()) {

				// retrieve collection
				return prov.Get(loadSpan);
			}
		}

		public static ConfigurationItemCorrespondenceHistoryCollection Get(EntityQuery query, ConfigurationItemCorrespondenceHistoryLoadSpan loadSpan)
		{
			// validate input parameters
			if (query == null) {
				// query is checked before the load span, so a call missing both reports query
				throw new System.ArgumentNullException("query");
			}
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemCorrespondenceHistoryCollectionProvider prov = new ConfigurationItemCorrespondenceHistoryCollectionProvider()) {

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
			using (ConfigurationItemCorrespondenceHistoryCollectionProvider prov = new ConfigurationItemCorrespondenceHistoryCollectionProvider()) {
				// query is not checked here, unlike Get, and reaches the provider as given
				return prov.GetCollectionCount(query);
			}
		}

	}
}

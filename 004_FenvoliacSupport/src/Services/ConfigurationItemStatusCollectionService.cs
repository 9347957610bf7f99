/*
 * Static entry points that read ConfigurationItemStatus collections and counts. Every method
 * either forwards to a fuller overload or validates its input and then opens a new
 * ConfigurationItemStatusCollectionProvider for that one call, disposing it through using once the
 * result is returned. The includePendingDeletion flag defaults to false in each shorter overload.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class ConfigurationItemStatusCollectionService : ServiceBase
	{
		/// <summary>
		/// No public constructor, so the class serves only as a holder of static methods.
		/// </summary>
		private ConfigurationItemStatusCollectionService()
		{
		}
	
		public static ConfigurationItemStatusCollection Get(ConfigurationItemStatusLoadSpan loadSpan)
		{
			// Delegates with includePendingDeletion set to false.
			return Get(loadSpan, false);
		}

		public static ConfigurationItemStatusCollection Get(ConfigurationItemStatusLoadSpan loadSpan, bool includePendingDeletion)
		{
			// validate input parameters
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemStatusCollectionProvider prov = new ConfigurationItemStatusCollectionProvider()) {

				// retrieve collection
				return prov.Get(loadSpan, includePendingDeletion);
			}
		}

		public static ConfigurationItemStatusCollection Get(EntityQuery query, ConfigurationItemStatusLoadSpan loadSpan)
		{
			return Get(query, loadSpan, false);
		}

		public static ConfigurationItemStatusCollection Get(EntityQuery query, ConfigurationItemStatusLoadSpan loadSpan, bool includePendingDeletion)
		{
			// validate input parameters
			if (query == null) {
				// Null query is rejected before any provider is created, so the loadSpan check
				// does not run.
				throw new System.ArgumentNullException("query");
			}
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemStatusCollectionProvider prov = new ConfigurationItemStatusCollectionProvider()) {

				// retrieve collection				
				return prov.Get(query, loadSpan, includePendingDeletion);
			}
		}

		public static int GetCount()
		{
			// Equivalent to GetCount(null, false): unfiltered count without pending-deletion rows
			// requested.
			return GetCount(null, false);
		}

		public static int GetCount(bool includePendingDeletion)
		{
			return GetCount(null, includePendingDeletion);
		}

		public static int GetCount(EntityQuery query)
		{
			return GetCount(query, false);
		}

		public static int GetCount(EntityQuery query, bool includePendingDeletion)
		{
			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemStatusCollectionProvider prov = new ConfigurationItemStatusCollectionProvider()) {
				// The provider receives query unchecked; a null query reaches it from the shorter
				// overloads.
				return prov.GetCollectionCount(query, includePendingDeletion);
			}
		}
		
		/// <summary>
		/// Unlike the entity checks in other services, configurationItemType is not passed to
		/// ValidateEntity; only the load span is checked.
		/// </summary>
		public static ConfigurationItemStatusCollection GetForConfigurationItemType(ConfigurationItemType configurationItemType, ConfigurationItemStatusLoadSpan loadSpan)
		{
			// validate input parameters
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemStatusCollectionProvider prov = new ConfigurationItemStatusCollectionProvider()) {

				// retrieve collection
				return prov.GetForConfigurationItemType(configurationItemType, loadSpan);
			}
		}

	}
}

/*
 * Static entry points that read ConfigurationItemRelationship collections and counts. Each call
 * validates its arguments, creates its own ConfigurationItemRelationshipCollectionProvider in a
 * using block, returns the provider's result and disposes the provider when the block exits, so no
 * provider or connection state is shared between calls. Overloads without includePendingDeletion
 * forward false, so callers opt in to pending-deletion rows explicitly.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class ConfigurationItemRelationshipCollectionService : ServiceBase
	{
		/// <summary>
		/// Keeps callers from creating instances; every member is reached statically.
		/// </summary>
		private ConfigurationItemRelationshipCollectionService()
		{
		}
	
		public static ConfigurationItemRelationshipCollection Get(ConfigurationItemRelationshipLoadSpan loadSpan)
		{
			// Same as calling Get(loadSpan, false).
			return Get(loadSpan, false);
		}

		public static ConfigurationItemRelationshipCollection Get(ConfigurationItemRelationshipLoadSpan loadSpan, bool includePendingDeletion)
		{
			// validate input parameters
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemRelationshipCollectionProvider prov = new ConfigurationItemRelationshipCollectionProvider()) {

				// retrieve collection
				return prov.Get(loadSpan, includePendingDeletion);
			}
		}

		public static ConfigurationItemRelationshipCollection Get(EntityQuery query, ConfigurationItemRelationshipLoadSpan loadSpan)
		{
			return Get(query, loadSpan, false);
		}

		public static ConfigurationItemRelationshipCollection Get(EntityQuery query, ConfigurationItemRelationshipLoadSpan loadSpan, bool includePendingDeletion)
		{
			// validate input parameters
			if (query == null) {
				// A query is required here, unlike the count path, where a null query is passed
				// through to the provider.
				throw new System.ArgumentNullException("query");
			}
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemRelationshipCollectionProvider prov = new ConfigurationItemRelationshipCollectionProvider()) {

				// retrieve collection				
				return prov.Get(query, loadSpan, includePendingDeletion);
			}
		}

		public static int GetCount()
		{
			// Passes a null query and false, so the count uses no query filter and does not ask
			// for pending-deletion rows.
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
			using (ConfigurationItemRelationshipCollectionProvider prov = new ConfigurationItemRelationshipCollectionProvider()) {
				// query may be null here, since the parameterless and bool-only overloads pass
				// null and no check is made before the provider call.
				return prov.GetCollectionCount(query, includePendingDeletion);
			}
		}
		
		/// <summary>
		/// Only loadSpan is validated; configurationItemType is handed to the provider as given,
		/// including null.
		/// </summary>
		public static ConfigurationItemRelationshipCollection GetForConfigurationItemType(ConfigurationItemType configurationItemType, ConfigurationItemRelationshipLoadSpan loadSpan)
		{
			// validate input parameters
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemRelationshipCollectionProvider prov = new ConfigurationItemRelationshipCollectionProvider()) {

				// retrieve collection
				return prov.GetForConfigurationItemType(configurationItemType, loadSpan);
			}
		}

	}
}

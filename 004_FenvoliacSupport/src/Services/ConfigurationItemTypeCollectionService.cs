using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// static facade over the configuration item type collection provider; each call opens its own
	/// provider, disposed on return or on a thrown exception, and the shorter overloads only supply
	/// defaults
	/// </summary>
	public class ConfigurationItemTypeCollectionService : ServiceBase
	{
		/// <summary>
		/// private so no instance is ever created; all members are static
		/// </summary>
		private ConfigurationItemTypeCollectionService()
		{
		}
	
		public static ConfigurationItemTypeCollection Get(ConfigurationItemTypeLoadSpan loadSpan)
		{
			// types pending deletion are excluded unless the caller passes the flag through the
			// overload below
			return Get(loadSpan, false);
		}

		public static ConfigurationItemTypeCollection Get(ConfigurationItemTypeLoadSpan loadSpan, bool includePendingDeletion)
		{
			// validate input parameters
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemTypeCollectionProvider prov = new ConfigurationItemTypeCollectionProvider()) {

				// retrieve collection
				return prov.Get(loadSpan, includePendingDeletion);
			}
		}

		public static ConfigurationItemTypeCollection Get(EntityQuery query, ConfigurationItemTypeLoadSpan loadSpan)
		{
			return Get(query, loadSpan, false);
		}

		public static ConfigurationItemTypeCollection Get(EntityQuery query, ConfigurationItemTypeLoadSpan loadSpan, bool includePendingDeletion)
		{
			// validate input parameters
			if (query == null) {
				// query is checked ahead of the load span, so a call missing both reports query
				throw new System.ArgumentNullException("query");
			}
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemTypeCollectionProvider prov = new ConfigurationItemTypeCollectionProvider()) {

				// retrieve collection				
				return prov.Get(query, loadSpan, includePendingDeletion);
			}
		}

		public static int GetCount()
		{
			// both defaults at once: no query, and pending deletion excluded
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
			using (ConfigurationItemTypeCollectionProvider prov = new ConfigurationItemTypeCollectionProvider()) {
				// unlike Get, query is not checked here and reaches the provider as given along
				// with the flag
				return prov.GetCollectionCount(query, includePendingDeletion);
			}
		}
		
		public static ConfigurationItemTypeCollection GetForRelationship(ConfigurationItemRelationship relationship, ConfigurationItemTypeLoadSpan loadSpan)
		{
			// validate input parameters
			ServiceBase.ValidateEntity(relationship, "relationship");
			// the relationship is checked first, so a call missing both reports relationship
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemTypeCollectionProvider prov = new ConfigurationItemTypeCollectionProvider()) {

				// retrieve collection
				return prov.GetForRelationship(relationship, loadSpan);
			}
		}
		
		public static ConfigurationItemTypeCollection GetForStatus(ConfigurationItemStatus status, ConfigurationItemTypeLoadSpan loadSpan)
		{
			// validate input parameters
			ServiceBase.ValidateEntity(status, "status");
			// the status is checked first, so a call missing both reports status
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemTypeCollectionProvider prov = new ConfigurationItemTypeCollectionProvider()) {

				// retrieve collection
				return prov.GetForStatus(status, loadSpan);
			}
		}
	}
}

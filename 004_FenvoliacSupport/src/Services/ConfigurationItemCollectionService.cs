using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// static facade over the configuration item collection provider; every call opens and disposes
	/// its own provider, and the shorter overloads only fill in defaults
	/// </summary>
	public class ConfigurationItemCollectionService : ServiceBase
	{
		/// <summary>
		/// private so the type is never instantiated; all members are static
		/// </summary>
		private ConfigurationItemCollectionService()
		{
		}
	
		public static ConfigurationItemCollection Get(ConfigurationItemLoadSpan loadSpan)
		{
			// items pending deletion are left out unless a caller asks for them through the
			// overload below
			return Get(loadSpan, false);
		}

		public static ConfigurationItemCollection Get(ConfigurationItemLoadSpan loadSpan, bool includePendingDeletion)
		{
			// validate input parameters
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemCollectionProvider prov = new ConfigurationItemCollectionProvider()) {

				// retrieve collection
				return prov.Get(loadSpan, includePendingDeletion);
			}
		}

		public static ConfigurationItemCollection Get(EntityQuery query, ConfigurationItemLoadSpan loadSpan)
		{
			return Get(query, loadSpan, false);
		}

		public static ConfigurationItemCollection Get(EntityQuery query, ConfigurationItemLoadSpan loadSpan, bool includePendingDeletion)
		{
			// validate input parameters
			if (query == null) {
				// checked before the load span, so a call missing both reports query
				throw new System.ArgumentNullException("query");
			}
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemCollectionProvider prov = new ConfigurationItemCollectionProvider()) {

				// retrieve collection				
				return prov.Get(query, loadSpan, includePendingDeletion);
			}
		}

		public static int GetCount()
		{
			// both defaults at once: no query, and items pending deletion excluded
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
			using (ConfigurationItemCollectionProvider prov = new ConfigurationItemCollectionProvider()) {
				// unlike Get, query is not checked here; null or not, it reaches the provider as
				// given along with the flag
				return prov.GetCollectionCount(query, includePendingDeletion);
			}
		}
		

		/// <summary>
		/// Retrieves a <see cref="ConfigurationItemCollection"/> based on the provided ConfigurationItemRelationship id.
		/// </summary>
		/// <param name="query">An <see cref="EntityQuery"/> whose filters will be applied to the collection retrieval operation.</param>
		/// <param name="loadSpan">The <see cref="ConfigurationItemLoadSpan"/> used when loading the collection.</param>
		/// <param name="relationshipId">The ConfigurationItemRelationship Id to enforce when retrieving the collection.</param>
		/// <returns>The <see cref="ConfigurationItemCollection"/>.</returns>
		public static ConfigurationItemCollection GetByTypesAssociatedRelationships(EntityQuery query, ConfigurationItemLoadSpan loadSpan, int relationshipId)
		{
			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemCollectionProvider prov = new ConfigurationItemCollectionProvider()) {
				// neither query nor loadSpan is checked here, unlike Get; all three arguments
				// reach the provider as given, relationshipId included
				return prov.GetByTypesAssociatedRelationships(query, loadSpan, relationshipId);
			}
		}
	
		public static int GetCountByTypesAssociatedRelationships(EntityQuery query, int relationshipId)
		{
			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemCollectionProvider prov = new ConfigurationItemCollectionProvider()) {
				// query is not checked; both arguments reach the provider as given
				return prov.GetCountByTypesAssociatedRelationships(query, relationshipId);
			}
		}
	
		public static ConfigurationItemCollection GetGroupMembers(Group group, ConfigurationItemLoadSpan loadSpan)
		{
			// validate input parameters
			ServiceBase.ValidateEntity(group, "group");
			// the group is checked first, so a call missing both reports group
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemCollectionProvider prov = new ConfigurationItemCollectionProvider()) {

				// retrieve collection
				return prov.GetGroupMembers(group, loadSpan);
			}
		}

		/// <summary>
		/// the container is checked as an EntityBase; the as cast yields null for a container of
		/// any other type, so such a container is checked just as a null one would be
		/// </summary>
		public static ConfigurationItemCollection GetConfigurationItemsForContainer(IConfigurationItemContainer container, ConfigurationItemLoadSpan loadSpan)
		{
			// validate input parameters
			ServiceBase.ValidateEntity(container as EntityBase, "container");
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			// instantiate provider as caller instance specific requires connection/transaction marshalling
			using (ConfigurationItemCollectionProvider prov = new ConfigurationItemCollectionProvider()) {

				// retrieve collection
				return prov.GetConfigurationItemsForContainer(container, loadSpan);
			}
		}

	}
}

using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using System;

namespace Fenvolia.cSupport.Services
{    
    /// <summary>
    /// LdapDefinition service layer class.
    /// </summary>
    
	public class LdapDefinitionCollectionService : ServiceBase
	{	
		/// <summary>
		/// Forbid construction, all methods static.
		/// </summary>
		private LdapDefinitionCollectionService()
		{
        
		}					
		/// <summary>
		/// Retrieves a collection of LdapDefinition rows based on the specified load span.
		/// </summary>
		/// <param name="loadSpan">Load span for the entities in the data store.</param>
		/// <returns>Collection of LdapDefinition rows</returns>
		public static LdapDefinitionCollection Get(LdapDefinitionLoadSpan loadSpan)
		{
			// Passes false for includePendingDeletion, so callers of this overload never ask for
			// definitions marked for deletion.
			return (Get(loadSpan, false));
		}

		/// <summary>
		/// Retrieves a collection of LdapDefinition rows based on the specified load span.
		/// </summary>
		/// <param name="loadSpan">Load span for the entities in the data store.</param>
		/// <param name="includePendingDeletion">Include LDAP definitions marked for deletion.</param>
		/// <returns>Collection of LdapDefinition rows</returns>
		public static LdapDefinitionCollection Get(LdapDefinitionLoadSpan loadSpan, bool includePendingDeletion)
		{
			// The load span is checked before a provider is created. The flag goes to the provider
			// as given.
			ValidateLoadSpan(loadSpan, "loadSpan");
			using(LdapDefinitionCollectionProvider provider = new LdapDefinitionCollectionProvider())
			{
				return provider.Get(loadSpan, includePendingDeletion);
			}
		}

		/// <summary>
		/// Retrieves a collection of ldapDefinition based on the specified query, and load span.
		/// </summary>
		/// <param name="query">Entity query used to search a broad list of LdapDefinition.</param>
		/// <param name="loadSpan">Load span for the entities in the data store.</param>
		/// <returns>Collection of LdapDefinition.</returns>
		public static LdapDefinitionCollection Get(EntityQuery query, LdapDefinitionLoadSpan loadSpan)
		{
			// Same default as the load-span-only overload: includePendingDeletion is false.
			return (Get(query, loadSpan, false));
		}

		/// <summary>
		/// Retrieves a collection of ldapDefinition based on the specified query, and load span.
		/// </summary>
		/// <param name="query">Entity query used to search a broad list of LdapDefinition.</param>
		/// <param name="loadSpan">Load span for the entities in the data store.</param>
		/// <param name="includePendingDeletion">Include LDAP definitions marked for deletion.</param>
		/// <returns>Collection of LdapDefinition.</returns>
		public static LdapDefinitionCollection Get(EntityQuery query, LdapDefinitionLoadSpan loadSpan, bool includePendingDeletion)
		{
			// A null query fails here with ArgumentNullException naming "query", before the load
			// span is checked. This holds for the two-argument overload too, since it forwards
			// here.
			if(query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			using(LdapDefinitionCollectionProvider provider = new LdapDefinitionCollectionProvider())
			{
				return provider.Get(query, loadSpan, includePendingDeletion);
			}
		}
        
        /// <summary>
        /// Returns the set of LDAP definitions to run.
        /// </summary>
        public static LdapDefinitionCollection GetDefinitionsToRun(LdapDefinitionLoadSpan loadSpan)
        {
            // There is no query or includePendingDeletion flag here. The provider alone decides
            // which definitions are due to run.
            ValidateLoadSpan(loadSpan, "loadSpan");
            using(LdapDefinitionCollectionProvider provider = new LdapDefinitionCollectionProvider())
            {
                return provider.GetDefinitionsToRun(loadSpan);
            }
        }
	}	
}

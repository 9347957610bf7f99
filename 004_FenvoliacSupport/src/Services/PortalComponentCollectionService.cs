using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using System;

namespace Fenvolia.cSupport.Services
{    
    /// <summary>
    /// PortalComponent service layer class.
    /// </summary>
    
	public class PortalComponentCollectionService : ServiceBase
	{	
		/// <summary>
		/// Forbid construction, all methods static.
		/// </summary>
		private PortalComponentCollectionService()
		{
        
		}					
		/// <summary>
		/// Retrieves a collection of PortalComponent rows based on the specified load span.
		/// </summary>
		/// <param name="loadSpan">Load span for the entities in the data store.</param>
		/// <returns>Collection of PortalComponent rows</returns>
		public static PortalComponentCollection Get(PortalComponentLoadSpan loadSpan)
		{
			// The load span is checked before a provider is created.
			ValidateLoadSpan(loadSpan, "loadSpan");
			using(PortalComponentCollectionProvider provider = new PortalComponentCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Retrieves a collection of portalComponent based on the specified query, and load span.
		/// </summary>
		/// <param name="query">Entity query used to search a broad list of PortalComponent.</param>
		/// <param name="loadSpan">Load span for the entities in the data store.</param>
		/// <returns>Collection of PortalComponent.</returns>
		public static PortalComponentCollection Get(EntityQuery query, PortalComponentLoadSpan loadSpan)
		{
			// A null query fails here with ArgumentNullException naming "query", before the load
			// span is checked.
			if(query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			using(PortalComponentCollectionProvider provider = new PortalComponentCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}
       
        /// <summary>
        /// Returns the collection of portal components associated to the rep.
        /// </summary>
        public static PortalComponentCollection GetPortalComponentsForRep(PortalComponentLoadSpan loadSpan, SupportRepresentative rep)
        {
            // Only the load span is checked; rep goes to the provider as given. Here the load span
            // comes first in the argument list, the reverse of GetComponentsForDashBoard.
            ValidateLoadSpan(loadSpan, "loadSpan");
            using(PortalComponentCollectionProvider provider = new PortalComponentCollectionProvider())
            {
                return provider.GetPortalComponentsForRep(loadSpan, rep);
            }
        }

        /// <summary>
        /// Returns the collection of portal components associated to the dashboard.
        /// </summary>
        public static PortalComponentCollection GetComponentsForDashBoard(NewDashboard dashboard, PortalComponentLoadSpan loadSpan)
        {
            // Neither dashboard nor load span is checked at this layer; both reach the provider as
            // given. Here the dashboard comes first, the reverse of GetPortalComponentsForRep.
            using (PortalComponentCollectionProvider provider = new PortalComponentCollectionProvider())
            {
                return provider.GetComponentsForDashBoard(dashboard, loadSpan);
            }
        }
	}	
}

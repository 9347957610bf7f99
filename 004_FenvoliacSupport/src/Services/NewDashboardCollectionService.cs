using Fenvolia.cSupport.Entities;
using mivaTix.Framework;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using System;

namespace Fenvolia.cSupport.Services
{    
    /// <summary>
    /// NewDashboard service layer class.
    /// </summary>
    
	public class NewDashboardCollectionService : ServiceBase
	{	
		/// <summary>
		/// Forbid construction, all methods static.
		/// </summary>
		private NewDashboardCollectionService()
		{
        
		}					
		/// <summary>
		/// Retrieves a collection of NewDashboard rows based on the specified load span.
		/// </summary>
		/// <param name="loadSpan">Load span for the entities in the data store.</param>
		/// <returns>Collection of NewDashboard rows</returns>
		public static NewDashboardCollection Get(NewDashboardLoadSpan loadSpan)
		{
			// The load span is checked before a provider is created.
			ValidateLoadSpan(loadSpan, "loadSpan");
			using(NewDashboardCollectionProvider provider = new NewDashboardCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Retrieves a collection of newDashboard based on the specified query, and load span.
		/// </summary>
		/// <param name="query">Entity query used to search a broad list of NewDashboard.</param>
		/// <param name="loadSpan">Load span for the entities in the data store.</param>
		/// <returns>Collection of NewDashboard.</returns>
		public static NewDashboardCollection Get(EntityQuery query, NewDashboardLoadSpan loadSpan)
		{
			// A null query fails here with ArgumentNullException naming "query", before the load
			// span is checked.
			if(query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			using(NewDashboardCollectionProvider provider = new NewDashboardCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}
        
        /// <summary>
        /// Returns the collection of dashboards associated to the rep.
        /// </summary>
        public static NewDashboardCollection GetDashboardsForRep(SupportRepresentative rep, NewDashboardLoadSpan loadSpan)
        {
            // Neither rep nor load span is checked at this layer. Both go to the provider as
            // given, so how null is handled is up to the provider.
            using(NewDashboardCollectionProvider provider = new NewDashboardCollectionProvider())
            {
                return provider.GetDashboardsForRep(rep, loadSpan);
            }
        }

        /// <summary>
        /// Returns the collection of dashboards not associated to the rep.
        /// </summary>
        public static NewDashboardCollection GetAvailableDashboardsForRep(SupportRepresentative rep, NewDashboardLoadSpan loadSpan)
        {
            // No checks here either: rep and load span reach the provider unchanged.
            using(NewDashboardCollectionProvider provider = new NewDashboardCollectionProvider())
            {
                return provider.GetAvailableDashboardsForRep(rep, loadSpan);
            }
        }
        
        /// <summary>
        /// Returns the collection of all available dashboards for the rep.
        /// </summary>
        public static NewDashboardCollection GetAllAvailableDashboardsForRep(SupportRepresentative rep, NewDashboardLoadSpan loadSpan)
        {
            // A fresh, empty EntityQuery stands for "no extra criteria". The provider receives an
            // object rather than null.
            return GetAllAvailableDashboardsForRep(rep, loadSpan, new EntityQuery());
        }
        
        /// <summary>
        /// Returns the collection of all available dashboards for the rep.
        /// </summary>
        public static NewDashboardCollection GetAllAvailableDashboardsForRep(SupportRepresentative rep, NewDashboardLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // rep, load span and entityQuery are all passed through unchecked.
            using(NewDashboardCollectionProvider provider = new NewDashboardCollectionProvider())
            {
                return provider.GetAllAvailableDashboardsForRep(rep, loadSpan, entityQuery);
            }
        }
        
        /// <summary>
        /// Takes no query, so the count reflects none of the criteria a caller passes to
        /// GetAllAvailableDashboardsForRep. It can therefore differ from the size of a filtered
        /// result.
        /// </summary>
        public static int GetAllAvailableDashboardsForRepCount(SupportRepresentative rep)
        {
            using(NewDashboardCollectionProvider provider = new NewDashboardCollectionProvider())
            {
                return provider.GetAllAvailableDashboardsForRepCount(rep);
            }
        }

        /// <summary>
        /// Returns the collection of all available dashboards for an admin
        /// </summary>
        public static NewDashboardCollection GetAllAvailableDashboardsForAdmin(SupportRepresentative rep, NewDashboardLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // There is no overload that supplies a default query for the admin case, so callers
            // pass entityQuery themselves. It goes to the provider unchecked.
            using (NewDashboardCollectionProvider provider = new NewDashboardCollectionProvider())
            {
                return provider.GetAllAvailableDashboardsForAdmin(rep, loadSpan, entityQuery);
            }
        }

        /// <summary>
        /// Returns the count of all available dashboards for an admin
        /// </summary>
        public static int GetAllAvailableDashboardsForAdminCount(SupportRepresentative rep)
        {
            // Takes no query, so no criteria given to GetAllAvailableDashboardsForAdmin are
            // reflected here.
            using (NewDashboardCollectionProvider provider = new NewDashboardCollectionProvider())
            {
                return provider.GetAllAvailableDashboardsForAdminCount(rep);
            }
        }

        /// <summary>
        /// Returns back a count of all NewDashboard (effectively unlimited search fields).
        /// </summary>
        public static int GetCount()
        {
            // null stands for "no query". GetCount(EntityQuery) passes it on without a null check.
            return GetCount(null);
        }
        
        /// <summary>
        /// Returns back a count of all NewDashboard based on the specified query (effectively unlimited search fields).
        /// </summary>
        public static int GetCount(EntityQuery query)
        {
            // Counting takes no load span, and the query reaches the provider as given.
            using(NewDashboardCollectionProvider provider = new NewDashboardCollectionProvider())
            {
                return provider.GetCollectionCount(query);
            }
        }
        
        
	}	
}

using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Service layer for EudPortalComponentCollection.
    /// </summary>
    public class EudPortalComponentCollectionService : ServiceBase
    {
        #region ACTIVE CLASS OVERRIDE METHODS

        /// <summary>
        /// Private to prevent direct instantiation of type.
        /// </summary>
        private EudPortalComponentCollectionService()
        {
        }

        #endregion

        #region ACTIVE CLASS METHODS
		
		/// <summary>
        /// Performs a generic select into a <see cref="EudPortalComponentCollection"/>. 
        /// Be wary of loading all EUD portal components as there may potentially be a large amount of data returned.
        /// </summary>
		/// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
        /// <returns>A collection of <see cref="EudPortalComponentCollection"/>.</returns>
        public static EudPortalComponentCollection Get(EudPortalComponentLoadSpan loadSpan)
        {
			// With no query, every portal component is loaded with whatever the span asks for.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (EudPortalComponentCollectionProvider provider = new EudPortalComponentCollectionProvider())
            {
				return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// Performs a generic select into a <see cref="EudPortalComponentCollection"/>.
        /// </summary>
		/// <param name="query"></param>
		/// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
        /// <returns>A collection of <see cref="EudPortalComponentCollection"/>.</returns>
		public static EudPortalComponentCollection Get(EntityQuery query, EudPortalComponentLoadSpan loadSpan)
        {
			// The query is checked before the load span, so a call with both missing reports the
			// query.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			// The provider is created per call and disposed as soon as the collection is returned.
			using (EudPortalComponentCollectionProvider provider = new EudPortalComponentCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
        }
		
        #endregion
    }
}

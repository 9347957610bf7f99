using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Service layer for EudHomePageLayoutPreferenceCollection.
    /// </summary>
    public class EudHomePageLayoutPreferenceCollectionService : ServiceBase
    {
        #region ACTIVE CLASS OVERRIDE METHODS

        /// <summary>
        /// Private to prevent direct instantiation of type.
        /// </summary>
        private EudHomePageLayoutPreferenceCollectionService()
        {
        }

        #endregion

        #region ACTIVE CLASS METHODS
		
		/// <summary>
        /// Performs a generic select into a <see cref="EudHomePageLayoutPreferenceCollection"/>. 
        /// Be wary of loading all EUD home page layout preferences as there may potentially be a large amount of data returned.
        /// </summary>
		/// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
        /// <returns>A collection of <see cref="EudHomePageLayoutPreferenceCollection"/>.</returns>
        public static EudHomePageLayoutPreferenceCollection Get(EudHomePageLayoutPreferenceLoadSpan loadSpan)
        {
			// With no query, every preference is loaded with whatever the span asks for, so the
			// result grows with the number of rows.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (EudHomePageLayoutPreferenceCollectionProvider provider = new EudHomePageLayoutPreferenceCollectionProvider())
            {
				return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// Performs a generic select into a <see cref="EudHomePageLayoutPreferenceCollection"/>.
        /// </summary>
		/// <param name="query"></param>
		/// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
        /// <returns>A collection of <see cref="EudHomePageLayoutPreferenceCollection"/>.</returns>
		public static EudHomePageLayoutPreferenceCollection Get(EntityQuery query, EudHomePageLayoutPreferenceLoadSpan loadSpan)
        {
			// The query is required for this overload. The count methods accept null instead.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (EudHomePageLayoutPreferenceCollectionProvider provider = new EudHomePageLayoutPreferenceCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
        }

        /// <summary>
        /// Returns the number of rows in the EudHomePageLayoutPreference table
        /// </summary>
        /// <returns></returns>
		public static int GetCount()
		{
			// A null query is passed to the provider for the table-wide count.
			return GetCount(null);
		}

		/// <summary>
		/// Executes a query to find the count.
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public static int GetCount(EntityQuery query)
		{
			// A count needs no load span, so nothing is validated before the provider is opened.
			using (EudHomePageLayoutPreferenceCollectionProvider provider = new EudHomePageLayoutPreferenceCollectionProvider())
			{
				return provider.GetCollectionCount(query);
			}
		}
		
        #endregion
    }
}

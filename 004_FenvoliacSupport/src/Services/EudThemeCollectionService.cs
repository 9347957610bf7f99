using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Service layer for EudThemeCollection.
    /// </summary>
    public class EudThemeCollectionService : ServiceBase
    {
        #region ACTIVE CLASS OVERRIDE METHODS

        /// <summary>
        /// Private to prevent direct instantiation of type.
        /// </summary>
        private EudThemeCollectionService()
        {
        }

        #endregion

        #region ACTIVE CLASS METHODS
		
		/// <summary>
        /// Performs a generic select into a <see cref="EudThemeCollection"/>. 
        /// Be wary of loading all EUD themes as there may potentially be a large amount of data returned.
        /// </summary>
		/// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
        /// <returns>A collection of <see cref="EudThemeCollection"/>.</returns>
        public static EudThemeCollection Get(EudThemeLoadSpan loadSpan)
        {
			// With no query, every theme is loaded with whatever the span asks for.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (EudThemeCollectionProvider provider = new EudThemeCollectionProvider())
            {
				return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// Performs a generic select into a <see cref="EudThemeCollection"/>.
        /// </summary>
		/// <param name="query"></param>
		/// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
        /// <returns>A collection of <see cref="EudThemeCollection"/>.</returns>
		public static EudThemeCollection Get(EntityQuery query, EudThemeLoadSpan loadSpan)
        {
			// The query is required here. GetCount accepts null instead.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (EudThemeCollectionProvider provider = new EudThemeCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
        }

        /// <summary>
        /// Returns the number of rows in the EudTheme table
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
			using (EudThemeCollectionProvider provider = new EudThemeCollectionProvider())
			{
				return provider.GetCollectionCount(query);
			}
		}
		
        #endregion
    }
}

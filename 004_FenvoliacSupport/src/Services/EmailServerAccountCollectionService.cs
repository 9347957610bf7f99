using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Service layer for EmailServerAccountCollection.
    /// </summary>
    public class EmailServerAccountCollectionService : ServiceBase
    {
        #region ACTIVE CLASS OVERRIDE METHODS

        /// <summary>
        /// Private to prevent direct instantiation of type.
        /// </summary>
        private EmailServerAccountCollectionService()
        {
        }

        #endregion

        #region ACTIVE CLASS METHODS
		
		/// <summary>
        /// Performs a generic select into a <see cref="EmailServerAccountCollection"/>. 
        /// Be wary of loading all email server accounts as there may potentially be a large amount of data returned.
        /// </summary>
		/// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
        /// <returns>A collection of <see cref="EmailServerAccountCollection"/>.</returns>
        public static EmailServerAccountCollection Get(EmailServerAccountLoadSpan loadSpan)
        {
			// With no query, every account is loaded with whatever the span asks for.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (EmailServerAccountCollectionProvider provider = new EmailServerAccountCollectionProvider())
            {
				return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// Performs a generic select into a <see cref="EmailServerAccountCollection"/>.
        /// </summary>
		/// <param name="query"></param>
		/// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
        /// <returns>A collection of <see cref="EmailServerAccountCollection"/>.</returns>
		public static EmailServerAccountCollection Get(EntityQuery query, EmailServerAccountLoadSpan loadSpan)
        {
			// The query is required here. GetCount accepts null instead.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (EmailServerAccountCollectionProvider provider = new EmailServerAccountCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
        }

        /// <summary>
        /// Returns the number of rows in the EmailServerAccount table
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
			using (EmailServerAccountCollectionProvider provider = new EmailServerAccountCollectionProvider())
			{
				return provider.GetCollectionCount(query);
			}
		}
		
        #endregion
    }
}

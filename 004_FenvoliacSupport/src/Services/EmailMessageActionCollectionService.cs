using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Service layer for EmailMessageActionCollection.
    /// </summary>
    public class EmailMessageActionCollectionService : ServiceBase
    {
        #region ACTIVE CLASS OVERRIDE METHODS

        /// <summary>
        /// Private to prevent direct instantiation of type.
        /// </summary>
        private EmailMessageActionCollectionService()
        {
        }

        #endregion

        #region ACTIVE CLASS METHODS
		
		/// <summary>
        /// Performs a generic select into a <see cref="EmailMessageActionCollection"/>. 
        /// Be wary of loading all email message actions as there may potentially be a large amount of data returned.
        /// </summary>
		/// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
        /// <returns>A collection of <see cref="EmailMessageActionCollection"/>.</returns>
        public static EmailMessageActionCollection Get(EmailMessageActionLoadSpan loadSpan)
        {
			// This overload takes no query, so only the load span is checked. Every action is
			// loaded with whatever the span asks for.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (EmailMessageActionCollectionProvider provider = new EmailMessageActionCollectionProvider())
            {
				return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// Performs a generic select into a <see cref="EmailMessageActionCollection"/>.
        /// </summary>
		/// <param name="query"></param>
		/// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
        /// <returns>A collection of <see cref="EmailMessageActionCollection"/>.</returns>
		public static EmailMessageActionCollection Get(EntityQuery query, EmailMessageActionLoadSpan loadSpan)
        {
			// The query is required for this overload. The count methods accept null instead.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (EmailMessageActionCollectionProvider provider = new EmailMessageActionCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
        }

        /// <summary>
        /// Returns the number of rows in the EmailMessageAction table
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
			// No load span is involved in a count, so nothing is validated before the provider is
			// opened.
			using (EmailMessageActionCollectionProvider provider = new EmailMessageActionCollectionProvider())
			{
				return provider.GetCollectionCount(query);
			}
		}

        /// <summary>
        /// Returns a collection of all actions for a rule.
        /// </summary>
        /// <param name="emailMessageRule"></param>
        /// <param name="loadSpan">The load span indicating what to include with each returned entity.</param>
        /// <returns>
        /// A loaded <see cref="EmailMessageActionCollection"/>.
        /// </returns>
        public static EmailMessageActionCollection GetActionsForRule(EmailMessageRule emailMessageRule, EmailMessageActionLoadSpan loadSpan)
        {
            // Only the load span is checked. The rule is passed to the provider as given and
            // selects which actions come back.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (EmailMessageActionCollectionProvider provider = new EmailMessageActionCollectionProvider())
            {
                return provider.GetForRule(emailMessageRule, loadSpan);
            }
        }
		
        #endregion
    }
}

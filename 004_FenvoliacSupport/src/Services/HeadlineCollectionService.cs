using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Service layer for HeadlineCollection.
	/// </summary>
	public class HeadlineCollectionService : ServiceBase
    {
        #region ACTIVE CLASS OVERRIDE METHODS

        /// <summary>
        /// Private to prevent direct instantiation of type.
        /// </summary>
        private HeadlineCollectionService()
        {
        }

        #endregion

        #region ACTIVE CLASS METHODS
		
		/// <summary>
        /// Performs a generic select into a <see cref="HeadlineCollection"/>. 
        /// Be wary of loading all Headlines as there may potentially be a large amount of data returned.
        /// </summary>
		/// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
        /// <returns>A collection of <see cref="HeadlineCollection"/>.</returns>
        public static HeadlineCollection Get(HeadlineLoadSpan loadSpan)
        {
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (HeadlineCollectionProvider provider = new HeadlineCollectionProvider())
            {
				return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// Performs a generic select into a <see cref="HeadlineCollection"/>.
        /// </summary>
		/// <param name="query"></param>
		/// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
        /// <returns>A collection of <see cref="HeadlineCollection"/>.</returns>
		public static HeadlineCollection Get(EntityQuery query, HeadlineLoadSpan loadSpan)
        {
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (HeadlineCollectionProvider provider = new HeadlineCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
        }

		/// <summary>
		/// Performs a generic select into a <see cref="HeadlineCollection"/>.
		/// </summary>
		/// <param name="query"></param>
		/// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
		/// <param name="commandTimeout"></param>
		/// <returns>A collection of <see cref="HeadlineCollection"/>.</returns>
		public static HeadlineCollection Get(EntityQuery query, HeadlineLoadSpan loadSpan, int commandTimeout)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (HeadlineCollectionProvider provider = new HeadlineCollectionProvider())
			{
				// The timeout is handed to the provider unchanged. Only the query and the load
				// span are checked here.
				return provider.Get(query, loadSpan, commandTimeout);
			}
		}

        /// <summary>
        /// Returns all headlines for given audience, filtering based on those that are allowed for the given group.
        /// </summary>
        /// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
        /// <param name="audience">The instance for source predicates.</param>
        /// <param name="accessGroups">The list of groups to whom this must be open</param>
        /// <param name="groupType">The group type (Include, Exclude, StaffOnly)</param>
        /// <returns>
        /// A loaded <see cref="HeadlineCollection"/>.
        /// </returns>
        public static HeadlineCollection Get(HeadlineLoadSpan loadSpan, HeadlineAudience audience, GroupCollection accessGroups, GroupTypes groupType)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            // This empty collection is always replaced by the provider's result.
            HeadlineCollection headlines = new HeadlineCollection();

            using (HeadlineCollectionProvider provider = new HeadlineCollectionProvider())
            {
                // All headlines for the audience are loaded, then trimmed in memory to what the
                // groups may see.
                headlines = provider.Get(loadSpan, audience);
            }

            // Unlike the FAQ path, the caller supplies both the groups and the group type.
            return GetAllowedHeadlines(headlines, accessGroups, groupType);
        }

        /// <summary>
        /// Returns every headline for the audience with no group filtering.
        /// </summary>
        public static HeadlineCollection Get(HeadlineLoadSpan loadSpan, HeadlineAudience audience)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (HeadlineCollectionProvider provider = new HeadlineCollectionProvider())
            {
                return provider.Get(loadSpan, audience);
            }
        }

        /// <summary>
        /// Builds a new collection of the headlines the given groups may access, in their original
        /// order. With no groups, a headline passes only if it has no restrictions of
        /// accessGroupsType. With groups, the type is not consulted, and a headline passes if any
        /// one group can access it.
        /// </summary>
        public static HeadlineCollection GetAllowedHeadlines(
            HeadlineCollection allHeadlines, 
            GroupCollection accessGroups, GroupTypes accessGroupsType)
        {
            HeadlineCollection validHeadlines = new HeadlineCollection();

            // With an empty group list the loop below would keep nothing, so this branch keeps
            // only the headlines without restrictions of the given type.
            if (accessGroups.Count < 1)
            {
                foreach (Headline headline in allHeadlines)
                {
                    if (headline.HasGroupAccessRestrictions(accessGroupsType) == false)
                    {
                        validHeadlines.Add(headline);
                    }
                }
                return validHeadlines;
            }
            bool validAccess;
            foreach (Headline headline in allHeadlines)
            {
                validAccess = false;
                // Groups are OR-ed, and the first group that grants access ends the search.
                // Example: with groups A and B and a headline open to A, the check stops at A and
                // B is never tested.
                foreach (Group group in accessGroups)
                {
                    if (HeadlineService.CanGroupAccessHeadline(headline, group))
                    {
                        validAccess = true;
                        break;
                    }
                }
                // Each headline is added at most once, however many groups grant access.
                if (validAccess)
                {
                    validHeadlines.Add(headline);
                }
            }
            return validHeadlines;
        }

        #endregion
    }
}

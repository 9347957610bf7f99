using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Service layer for CustomChangeTypeCollection.
    /// </summary>
    public class CustomChangeTypeCollectionService : ServiceBase
    {
        #region ACTIVE CLASS OVERRIDE METHODS

        /// <summary>
        /// Private to prevent direct instantiation of type.
        /// </summary>
        private CustomChangeTypeCollectionService()
        {
        }

        #endregion

        #region ACTIVE CLASS METHODS

        /// <summary>
        /// Returns all custom change types. The load span can be switched with '<b>LoadAll</b>'
        /// to return all custom change types, or '<b>LoadBase</b>' to exclude commonly large 
        /// collections.
        /// </summary>
        /// <param name="loadSpan">
        /// A custom change type load span to indicate what to include with each returned custom change type.
        /// </param>
        /// <returns>A loaded <see cref="CustomChangeTypeCollection"/>.</returns>
        public static CustomChangeTypeCollection Get(CustomChangeTypeLoadSpan loadSpan)
        {
			// Excludes items pending deletion. The next overload turns on ordering by position.
			return Get(loadSpan, false);
        }

		/// <summary>
		/// Returns all custom change types. The load span can be switched with '<b>LoadAll</b>'
		/// to return all custom change types, or '<b>LoadBase</b>' to exclude commonly large 
		/// collections.
		/// </summary>
		/// <param name="loadSpan">
		/// A custom change type load span to indicate what to include with each returned custom change type.
		/// </param>
		/// <param name="includePendingDeletion">True to include any items reflected as being deleted.</param>
		/// <returns>A loaded <see cref="CustomChangeTypeCollection"/>.</returns>
		public static CustomChangeTypeCollection Get(CustomChangeTypeLoadSpan loadSpan, bool includePendingDeletion)
		{
			// Ordering by position is on for every overload that does not take the flag itself.
			return Get(loadSpan, includePendingDeletion, true);
		}

		/// <summary>
		/// Returns all custom change types. The load span can be switched with '<b>LoadAll</b>'
		/// to return all custom change types, or '<b>LoadBase</b>' to exclude commonly large 
		/// collections.
		/// </summary>
		/// <param name="query"></param>
		/// <param name="loadSpan">
		/// A custom change type load span to indicate what to include with each returned custom change type.
		/// </param>
		/// <returns>A loaded <see cref="CustomChangeTypeCollection"/>.</returns>
		public static CustomChangeTypeCollection Get(EntityQuery query, CustomChangeTypeLoadSpan loadSpan)
		{
			// Excludes items pending deletion. Query-based loads take no ordering flag, so the
			// order is whatever the provider returns.
			return Get(query, loadSpan, false);
		}

		/// <summary>
		/// Returns all custom change types. The load span can be switched with '<b>LoadAll</b>'
		/// to return all custom change types, or '<b>LoadBase</b>' to exclude commonly large 
		/// collections.
		/// </summary>
		/// <param name="query"></param>
		/// <param name="loadSpan">
		/// A custom change type load span to indicate what to include with each returned custom change type.
		/// </param>
		/// <param name="includePendingDeletion">True to include any items reflected as being deleted.</param>
		/// <returns>A loaded <see cref="CustomChangeTypeCollection"/>.</returns>
		public static CustomChangeTypeCollection Get(EntityQuery query, CustomChangeTypeLoadSpan loadSpan, bool includePendingDeletion)
		{
			// The query is required here, unlike in GetCount, which accepts null.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CustomChangeTypeCollectionProvider provider = new CustomChangeTypeCollectionProvider())
			{
				return provider.Get(query, loadSpan, includePendingDeletion);
			}
		}

        /// <summary>
        /// Returns all custom change types. The load span can be switched with '<b>LoadAll</b>'
        /// to return all custom change types, or '<b>LoadBase</b>' to exclude commonly large 
        /// collections. The custom change types are ordered by position by default.
		/// </summary>
		/// <param name="loadSpan">
		/// A custom change type load span to indicate what to include with each returned custom change type.
		/// </param>
		/// <param name="includePendingDeletion">True to include any items reflected as being deleted.</param>
        /// <param name="orderByPosition">True to order the returned collection by position</param>
        /// <returns>A loaded <see cref="CustomChangeTypeCollection"/>.</returns>
		public static CustomChangeTypeCollection Get(CustomChangeTypeLoadSpan loadSpan, bool includePendingDeletion, bool orderByPosition)
		{
            // The default type filter combines three ChangeType flags: e-mail notification,
            // incident and asset. Callers who need any other set of types must use the overload
            // that takes them.
            return Get(loadSpan, ChangeType.EmailNotification | ChangeType.Incident | ChangeType.Asset, includePendingDeletion, orderByPosition);
		}

        /// <summary>
        /// Returns all custom change types. The load span can be switched with '<b>LoadAll</b>'
        /// to return all custom change types, or '<b>LoadBase</b>' to exclude commonly large 
        /// collections. The custom change types are ordered by position.
        /// </summary>
        /// <param name="loadSpan">
        /// A custom change type load span to indicate what to include with each returned custom change type.
        /// </param>
        /// <param name="types">The types to return.</param>
        /// <returns>A loaded <see cref="CustomChangeTypeCollection"/>.</returns>
        public static CustomChangeTypeCollection Get(CustomChangeTypeLoadSpan loadSpan, ChangeType types)
        {
            // Excludes items pending deletion and orders by position, the same defaults as the
            // overloads without types.
            return Get(loadSpan, types, false, true);
        }

        /// <summary>
        /// Returns all custom change types. The load span can be switched with '<b>LoadAll</b>'
        /// to return all custom change types, or '<b>LoadBase</b>' to exclude commonly large 
        /// collections. The custom change types are ordered by position by default.
        /// </summary>
        /// <param name="loadSpan">
        /// A custom change type load span to indicate what to include with each returned custom change type.
        /// </param>
        /// <param name="types">The types to return.</param>
        /// <param name="includePendingDeletion">True to include any items reflected as being deleted.</param>
        /// <param name="orderByPosition">True to order the returned collection by position</param>
        /// <returns>A loaded <see cref="CustomChangeTypeCollection"/>.</returns>
        public static CustomChangeTypeCollection Get(CustomChangeTypeLoadSpan loadSpan, ChangeType types, bool includePendingDeletion, bool orderByPosition)
        {
            // No query is involved, so the type flags are the only filter passed to the provider.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (CustomChangeTypeCollectionProvider provider = new CustomChangeTypeCollectionProvider())
            {
                return provider.Get(loadSpan, types, includePendingDeletion, orderByPosition);
            }
        }

		/// <summary>
		/// Returns the number of rows in the CustomChangeType table
		/// </summary>
		/// <returns></returns>
		public static int GetCount()
		{
			// A null query is passed to the provider for the table-wide count, and items pending
			// deletion are not counted.
			return GetCount( null, false );
		}

		/// <summary>
		/// Returns the number of rows in the CustomChangeType table
		/// </summary>
		/// <param name="includePendingDeletion">True to include any items reflected as being deleted.</param>
		/// <returns></returns>
		public static int GetCount(bool includePendingDeletion)
		{
			// Passes a null query, so only the deletion flag changes what is counted.
			return GetCount(null, includePendingDeletion);
		}

		/// <summary>
		/// Executes a query to find the count.
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public static int GetCount(EntityQuery query)
		{
			return GetCount(query, false);
		}

		/// <summary>
		/// Executes a query to find the count.
		/// </summary>
		/// <param name="query"></param>
		/// <param name="includePendingDeletion">True to include any items reflected as being deleted.</param>
		/// <returns></returns>
		public static int GetCount(EntityQuery query, bool includePendingDeletion)
		{
			// Unlike the Get overloads, the count methods do not reject a null query.
			using (CustomChangeTypeCollectionProvider provider = new CustomChangeTypeCollectionProvider())
			{
				return provider.GetCollectionCount(query, includePendingDeletion);
			}
		}
		
        #endregion
    }
}

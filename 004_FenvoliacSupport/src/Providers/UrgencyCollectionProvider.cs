using System;

using Fenvolia.Data.Access;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides UrgencyCollection objects by source.
	/// </summary>
	internal partial class UrgencyCollectionProvider : UrgencyProviderBase
	{
        #region Methods

        #region Get

        /// <summary>
        /// Retrieves a Urgency collection.
        /// </summary>
        /// <param name="loadSpan">Urgency LoadSpan.</param>
        /// <param name="includePendingDeletion">Includes pending deletion entities. Defaults to true.</param>
        /// <returns>Urgency Collection (Empty if none match the query).</returns>
        internal UrgencyCollection Get(UrgencyLoadSpan loadSpan, bool includePendingDeletion)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            // A fresh query has no condition of its own, so the pending-deletion filter can be
            // assigned rather than appended.
            EntityQuery query = new EntityQuery();

            if (!includePendingDeletion)
            {
                // Keeps only rows whose flag is not 1. The spaces around it let it sit beside
                // other SQL text.
                query.CustomWhereCondition = String.Format(" {0}.{1} != 1 ", cSupport.Providers.UrgencyProvider.TABLE_NAME, cSupport.Providers.UrgencyProvider.DataDefinitions.PendingDeletionColumn);
            }

            //	How to sort the collection
			query.SortExpression = "Position  ASC"; 

            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Query Urgency entities for the collection.
        /// Documented in CollectionProviders topic in documentation.
        /// </summary>
        /// <param name="query">EntityQuery for joins, conditions, order by, etc.</param>
        /// <param name="loadSpan">Urgency LoadSpan.</param>
        /// <param name="includePendingDeletion">Includes pending deletion entities. Defaults to true.</param>
        /// <returns>EntityCollection.</returns>
        internal UrgencyCollection Get(EntityQuery query, UrgencyLoadSpan loadSpan, bool includePendingDeletion)
        {
            //	Do we have the required parameters?
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");

            if (!includePendingDeletion)
            {
                String pendingDeleteCondition = String.Format(" {0}.{1} != 1 ", cSupport.Providers.UrgencyProvider.TABLE_NAME, cSupport.Providers.UrgencyProvider.DataDefinitions.PendingDeletionColumn);
                
                // ANDed onto the caller's condition so both filters apply. The caller's query
                // object is changed in place, so passing the same instance again appends the
                // condition a second time.
                if (query.CustomWhereCondition.Length > 0)
                {
                    query.CustomWhereCondition = String.Format("({0}) AND {1}", query.CustomWhereCondition, pendingDeleteCondition);
                }
                else
                {
                    query.CustomWhereCondition = pendingDeleteCondition;
                }
            }

            return LoadCollection(loadSpan, query);
        }

        #endregion
        #endregion
	} // End of Class
} // End of Namespace

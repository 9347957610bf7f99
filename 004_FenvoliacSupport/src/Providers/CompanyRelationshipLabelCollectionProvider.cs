using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Provides access to the collection data store for the CompanyRelationshipLabel entity.
    /// </summary>
    internal class CompanyRelationshipLabelCollectionProvider : Fenvolia.cSupport.Providers.Generated.CompanyRelationshipLabelProviderBase
    {
        #region Get Methods
        /// <summary>
        /// Gets the CompanyRelationshipLabelCollection that contains a collection of CompanyRelationshipLabel objects from the data store.
        /// </summary>
        /// <param name="loadSpan">Defines which objects and collections are populated.</param>
        /// <returns>The CompanyRelationshipLabelCollection that contains a collection of CompanyRelationshipLabel objects from the data store.</returns>
        internal CompanyRelationshipLabelCollection Get(CompanyRelationshipLabelLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            // A null query means no filter, no order and the 30-second timeout.
            return base.LoadCollection(loadSpan, null);
        }

        /// <summary>
        /// Gets the CompanyRelationshipLabelCollection that contains a collection of CompanyRelationshipLabel objects from the data store.
        /// </summary>
        /// <param name="query">The EntityQuery that provides criteria used to filter the CompanyRelationshipLabel objects loaded.</param>
        /// <param name="loadSpan">Defines which objects and collections are populated.</param>
        /// <returns>The CompanyRelationshipLabelCollection that contains a collection of CompanyRelationshipLabel objects from the data store.</returns>
        internal CompanyRelationshipLabelCollection Get(EntityQuery query, CompanyRelationshipLabelLoadSpan loadSpan)
        {
            // Unlike the loadSpan-only overload, this overload rejects a null query instead of
            // loading every row.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            ValidateLoadSpan(loadSpan, "loadSpan");
            return base.LoadCollection(loadSpan, query);
        }
        /// <summary>
        /// Gets the CompanyRelationshipLabelCollection that contains a collection of CompanyRelationshipLabel objects from the data store.
        /// </summary>
        /// <param name="loadSpan">Defines which objects and collections are populated.</param>
        /// <param name="orderByPosition">Indicates whether or not to order by Position.</param>
        /// <returns>The CompanyRelationshipLabelCollection that contains a collection of CompanyRelationshipLabel objects from the data store.</returns>
        internal CompanyRelationshipLabelCollection Get(CompanyRelationshipLabelLoadSpan loadSpan, bool orderByPosition)
        {

            ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery entityQuery = new EntityQuery();

            if (orderByPosition == true)
            {
                // Resolved through ResolvePropertyName to the POSITION column. When this is false,
                // the query stays empty and the rows come back in no set order. Either way the
                // query is not null, so its SqlTimeout is used, not the 30-second default.
                entityQuery.SortExpression = "Position ASC";
            }

            return base.LoadCollection(loadSpan, entityQuery);
        }

        #endregion

        #region DataDefinitions
        private class DataDefinitions : CompanyRelationshipLabelProvider.DataDefinitions
        {
        }
        #endregion
    }
}

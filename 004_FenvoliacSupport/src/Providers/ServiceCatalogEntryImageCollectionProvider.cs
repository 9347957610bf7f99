/*
 * Returns all image rows, or the rows matching an EntityQuery, as
 * ServiceCatalogEntryImageCollection objects. Both methods delegate to the base LoadCollection
 * after checking their arguments.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
    internal class ServiceCatalogEntryImageCollectionProvider : ServiceCatalogEntryImageProviderBase
    {
        #region Get Methods

        internal ServiceCatalogEntryImageCollection Get(ServiceCatalogEntryImageLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            // A null query means no joins, filter, sort or paging, so every row is loaded with the
            // 30-second default timeout.
            return LoadCollection(loadSpan, null);
        }

        internal ServiceCatalogEntryImageCollection Get(EntityQuery query, ServiceCatalogEntryImageLoadSpan loadSpan)
        {
            // This overload requires a query; use the single-argument Get to load every row.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            ValidateLoadSpan(loadSpan, "loadSpan");
            return LoadCollection(loadSpan, query);
        }
        
        #endregion

        private class DataDefinitions : ServiceCatalogEntryImageProvider.DataDefinitions
        {
        }
    }
}

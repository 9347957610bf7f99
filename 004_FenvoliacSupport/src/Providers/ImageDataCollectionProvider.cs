/*
 * Loads collections of ImageData through the inherited LoadCollection after checking the load
 * span, either with no query or with a query the caller must supply.
 */
using System;

using Fenvolia.Data.Access;

using GE = Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Providers
{
    internal delegate void ImageDataCollectionFilledDelegate(GE.Collections.ImageDataCollection collection);

    /// <summary>
    /// This is the providing class you will be interacting with for all
    /// Collection of ImageData type.
    /// </summary>
    internal class ImageDataCollectionProvider : Generated.ImageDataProviderBase
    {
        #region Provider Methods

        internal GE.Collections.ImageDataCollection Get(GE.LoadSpans.ImageDataLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            return LoadCollection(loadSpan, null);
        }

        internal GE.Collections.ImageDataCollection Get(EntityQuery query, GE.LoadSpans.ImageDataLoadSpan loadSpan)
        {
            if (query == null)
            {
                // A query is mandatory on this overload; the load-span-only overload is the one
                // that passes no query.
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");
            return LoadCollection(loadSpan, query);
        }

        #endregion


        #region Class Construction

        #endregion


        /// <summary>
        /// Inside this class, references to DataDefinitions resolve to this private nested type,
        /// which derives from ImageDataProvider.DataDefinitions.
        /// </summary>
        private class DataDefinitions : ImageDataProvider.DataDefinitions {}
    }
}

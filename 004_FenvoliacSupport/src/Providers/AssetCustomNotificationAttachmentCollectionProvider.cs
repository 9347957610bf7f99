namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Handles retrieving AssetCustomNotificationAttachmentCollections.
    /// </summary>
    internal class AssetCustomNotificationAttachmentCollectionProvider : Generated.AssetCustomNotificationAttachmentProviderBase
    {
        #region DataDefinitions

        /// <summary>
        /// Empty subclass; the collection provider reuses the column definitions of the
        /// single-entity provider unchanged.
        /// </summary>
        private class DataDefinitions : AssetCustomNotificationAttachmentProvider.DataDefinitions
        {
        }

        #endregion DataDefinitions

        #region Get

        /// <summary>
        /// Retrieves an AssetCustomNotificationAttachmentCollection with AssetCustomNotificationAttachment members that match
        /// the load span.
        /// </summary>
        /// <param name="loadSpan"></param>
        /// <returns></returns>
        internal Fenvolia.cSupport.Entities.Collections.AssetCustomNotificationAttachmentCollection Get(Fenvolia.cSupport.Entities.LoadSpans.AssetCustomNotificationAttachmentLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            // A null query loads every attachment that matches the load span, with no filter
            // applied.
            return LoadCollection(loadSpan, null);
        }

        /// <summary>
        /// Retrieves an AssetCustomNotificationAttachmentCollection with AssetCustomNotificationAttachment members that match
        /// the load span and the query.
        /// </summary>
        /// <param name="query"></param>
        /// <param name="loadSpan"></param>
        /// <returns></returns>
        internal Fenvolia.cSupport.Entities.Collections.AssetCustomNotificationAttachmentCollection Get(EntityQuery query, Fenvolia.cSupport.Entities.LoadSpans.AssetCustomNotificationAttachmentLoadSpan loadSpan)
        {
            // An explicit query is required here, since null would silently widen the load to the
            // unfiltered overload's behaviour.
            if (query == null)
            {
                throw new System.ArgumentNullException("query");
            }
            ValidateLoadSpan(loadSpan, "loadSpan");
            return LoadCollection(loadSpan, query);
        }

        #endregion Get
    }
}

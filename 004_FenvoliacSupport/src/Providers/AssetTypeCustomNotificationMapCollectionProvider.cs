/*
 * Loads asset-type custom notification map collections through the inherited base, from a load
 * span alone or a load span plus a query; both overloads validate their arguments first and share
 * one LoadCollection call.
 */
using System;
using System.Data.SqlClient;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
    internal class AssetTypeCustomNotificationMapCollectionProvider : Fenvolia.cSupport.Providers.Generated.AssetTypeCustomNotificationMapProviderBase
    {
        internal AssetTypeCustomNotificationMapCollection Get(AssetTypeCustomNotificationMapLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            // Passes null where the other overload passes its query.
            return LoadCollection(loadSpan, null);
        }

        internal AssetTypeCustomNotificationMapCollection Get(EntityQuery query, AssetTypeCustomNotificationMapLoadSpan loadSpan)
        {
            // A null query throws before the load span is checked.
            if (query == null) { throw new ArgumentNullException("query"); };
            ValidateLoadSpan(loadSpan, "loadSpan");
            return LoadCollection(loadSpan, query);
        }

        private class DataDefinitions : AssetTypeCustomNotificationMapProvider.DataDefinitions
        {
        }
    }
}

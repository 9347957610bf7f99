/*
 * Static pass-through service that loads asset type collections: all of them, those matching a
 * query, or those linked to vendor products or to products. Each method validates the load span,
 * opens a fresh provider inside a using block and returns the provider's collection, so nothing is
 * shared between calls. Overloads without a flag delegate with false for includePendingDeletion or
 * availableToEUD.
 */
using System;

using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
  public class AssetTypeCollectionService : ServiceBase
  {
    #region constructor
    /// <summary>
    /// Private constructor; the type is used only through its static methods.
    /// </summary>
    private AssetTypeCollectionService() { }
    #endregion

    #region GetAssetType methods

    public static AssetTypeCollection Get(AssetTypeLoadSpan loadSpan)
    {
      return Get(loadSpan, false);
    }

    /// <summary>
    /// Retrieves all AssetTypes for the EUD
    /// </summary>
    /// <param name="loadSpan"></param>
    /// <returns></returns>
    public static AssetTypeCollection Get(AssetTypeLoadSpan loadSpan, bool includePendingDeletion)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");

      // The provider lives only for this call and is disposed as the result is returned.
      using (var provider = new AssetTypeCollectionProvider())
      {
        return provider.Get(loadSpan, includePendingDeletion);
      }
    }

    public static AssetTypeCollection Get(EntityQuery query, AssetTypeLoadSpan loadSpan)
    {
      return Get(query, loadSpan, false);
    }

    public static AssetTypeCollection Get(EntityQuery query, AssetTypeLoadSpan loadSpan, bool includePendingDeletion)
    {
      if (query == null)
      {
        // A null query is rejected here, before the load span is validated.
        throw new ArgumentNullException("query");
      }

      ValidateLoadSpan(loadSpan, "loadSpan");

      using (var provider = new AssetTypeCollectionProvider())
      {
        return provider.Get(query, loadSpan, includePendingDeletion);
      }
    }

    /// <summary>
    /// Retrieves all AssetTypes that have VendorProducts
    /// </summary>
    /// <param name="loadSpan"></param>
    /// <returns></returns>
    public static AssetTypeCollection GetAssetTypesWithVendorProducts(AssetTypeLoadSpan loadSpan)
    {
      // Defaults availableToEUD to false before delegating.
      return GetAssetTypesWithVendorProducts(loadSpan, false);
    }

    public static AssetTypeCollection GetAssetTypesWithVendorProducts(AssetTypeLoadSpan loadSpan, bool availableToEUD)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (var provider = new AssetTypeCollectionProvider())
      {
        return provider.GetAssetTypesWithVendorProducts(loadSpan, availableToEUD);
      }
    }

    /// <summary>
    /// Retrieves all AssetTypes that have Products
    /// </summary>
    /// <param name="loadSpan"></param>
    /// <returns></returns>
    public static AssetTypeCollection GetAssetTypesWithProducts(AssetTypeLoadSpan loadSpan)
    {
      // Has no flag overload; the provider is asked with the load span alone.
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (var provider = new AssetTypeCollectionProvider())
      {
        return provider.GetAssetTypesWithProducts(loadSpan);
      }
    }
    #endregion
  }

}

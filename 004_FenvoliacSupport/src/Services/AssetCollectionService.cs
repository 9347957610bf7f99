/*
 * Static entry points that fetch asset collections, and one group collection, from the data layer.
 * Each public method checks its arguments, usually the query for null and the load span through
 * the ServiceBase helpers, then opens a fresh provider in a using block, forwards the call and
 * returns the provider's result, so no state is kept between calls. Shorter overloads chain into
 * fuller ones, filling in false for includePendingDeletion and null for the container. The
 * array-based lookups return an empty collection themselves, without asking the provider, when the
 * array has no items.
 */
using System;
using System.Collections.Generic;

using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
  public class AssetCollectionService : ServiceBase
  {
    #region constructor
    /// <summary>
    /// Private so the class is never instantiated; every member is static and callers go through
    /// the type name.
    /// </summary>
    private AssetCollectionService() { }
    #endregion

    #region GetCount
    public static int GetCount()
    {
      // Passes a null query on to the provider; unlike the Get overloads, neither GetCount
      // overload rejects a null query.
      return GetCount(null);
    }

    public static int GetCount(EntityQuery query)
    {
      // A new provider for each call, disposed by the using block whether the count returns or the
      // provider throws.
      using (var provider = new AssetCollectionProvider())
      {
        return provider.GetCount(query);
      }
    }
    #endregion

    #region GetAsset methods
    public static AssetCollection Get(AssetLoadSpan loadSpan)
    {
      return Get(loadSpan, false);
    }

    /// <summary>
    /// Retrieve a collection of assets
    /// </summary>
    /// <param name="loadSpan"></param>
    /// <returns></returns>
    public static AssetCollection Get(AssetLoadSpan loadSpan, bool includePendingDeletion)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (var provider = new AssetCollectionProvider())
      {
        return provider.Get(loadSpan, includePendingDeletion);
      }
    }

    public static AssetCollection Get(EntityQuery query, AssetLoadSpan loadSpan)
    {
      return Get(query, loadSpan, false);
    }

    public static AssetCollection Get(EntityQuery query, AssetLoadSpan loadSpan, int commandTimeout)
    {
      // Keeps commandTimeout and passes false for includePendingDeletion into the four-argument
      // overload.
      return Get(query, loadSpan, false, commandTimeout);
    }

    public static AssetCollection Get(EntityQuery query, AssetLoadSpan loadSpan, bool includePendingDeletion)
    {
      // The query is checked before the load span, so a null query raises ArgumentNullException
      // before the load span is looked at.
      if (query == null)
      {
        throw new ArgumentNullException("query");
      }

      ValidateLoadSpan(loadSpan, "loadSpan");

      using (var provider = new AssetCollectionProvider())
      {
        return provider.Get(query, loadSpan, includePendingDeletion);
      }
    }

    public static AssetCollection Get(EntityQuery query, AssetLoadSpan loadSpan, bool includePendingDeletion, int commandTimeout)
    {
      if (query == null)
      {
        throw new ArgumentNullException("query");
      }

      ValidateLoadSpan(loadSpan, "loadSpan");

      using (var provider = new AssetCollectionProvider())
      {
        return provider.Get(query, loadSpan, includePendingDeletion, commandTimeout);
      }
    }

    /// <summary>
    /// Retrieves an asset collection based on a list of identifiers.
    /// </summary>
    /// <param name="identifiers"></param>
    /// <param name="loadSpan"></param>
    /// <returns></returns>
    public static AssetCollection Get(int[] identifiers, AssetLoadSpan loadSpan)
    {
      // Defaults to no target container and inventoryTypeOnly false.
      return Get(identifiers, loadSpan, null, false);
    }

    /// <summary>
    /// Retrieves a collection of assets from an array of identifiers
    /// </summary>
    /// <param name="identifiers"></param>
    /// <param name="loadSpan"></param>
    /// <param name="container">Specifies a container the assets should be loaded onto</param>
    /// <returns></returns>
    public static AssetCollection Get(int[] identifiers, AssetLoadSpan loadSpan, IAssetContainer container, bool inventoryTypeOnly)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (var provider = new AssetCollectionProvider())
      {
        // An empty array short-circuits to a new, empty AssetCollection with no provider query,
        // e.g. identifiers {} returns zero assets while {4, 7} goes to the provider; a null array
        // throws NullReferenceException here, after the load span check.
        if (identifiers.Length > 0)
        {
          return provider.Get(identifiers, loadSpan, container, inventoryTypeOnly);
        }
        else
        {
          return new AssetCollection();
        }
      }
    }

    /// <summary>
    /// Gets Collection of Assets based on array of guids
    /// </summary>
    /// <param name="guids"></param>
    /// <param name="loadSpan"></param>
    /// <returns></returns>
    public static AssetCollection Get(Guid[] guids, AssetLoadSpan loadSpan)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (var provider = new AssetCollectionProvider())
      {
        // Same empty-array shortcut as the identifier overload: no guids, no provider call.
        if (guids.Length > 0)
        {
          return provider.Get(guids, loadSpan);
        }
        else
        {
          return new AssetCollection();
        }
      }
    }

    public static AssetCollection GetGroupMembers(Group group, AssetLoadSpan loadSpan)
    {
      ValidateEntity(group, "group");
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (var provider = new AssetCollectionProvider())
      {
        return provider.GetGroupMembers(group, loadSpan);
      }
    }

    public static GroupCollection GetGroupsForMember(IGroupMember member, GroupLoadSpan groupLoadSpan)
    {
      ValidateLoadSpan(groupLoadSpan, "loadSpan");
      // The member is cast with as, so a member whose runtime type does not derive from EntityBase
      // reaches ValidateEntity as null.
      ValidateEntity(member as EntityBase, "member");

      // Uses the group provider and returns groups, the reverse direction of GetGroupMembers.
      using (var provider = new GroupCollectionProvider())
      {
        return provider.GetForMember(member, groupLoadSpan);
      }
    }

    public static AssetCollection GetAssetsForWorkItem(IAssetContainer workItem, AssetLoadSpan loadSpan)
    {
      // Forwards workItem and loadSpan as given; like GetPurchaseAssociatedAssets and
      // GetServiceContractAssets, this method runs no service-level checks first.
      using (var provider = new AssetCollectionProvider())
      {
        return provider.GetAssetsForWorkItem(workItem, loadSpan);
      }
    }

    public static AssetCollection GetAssetsForCustomer(Customer customer, AssetLoadSpan loadSpan)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (var provider = new AssetCollectionProvider())
      {
        return provider.GetAssetsForCustomer(customer, loadSpan);
      }
    }

    public static AssetCollection GetPurchaseAssociatedAssets(Purchase purchase, AssetLoadSpan loadSpan)
    {
      using (var provider = new AssetCollectionProvider())
      {
        return provider.GetPurchaseAssociatedAssets(purchase, loadSpan);
      }
    }

    /// <summary>
    /// Gets assets that have inventory assets attached to them.  Needs an individual list that will be QE'd
    /// By individual GUIDs.
    /// </summary>
    /// <param name="loadSpan"></param>
    /// <param name="assetGuids"></param>
    /// <returns></returns>
    public static AssetCollection GetAssetsWithAssociatedInventoryAssets(AssetLoadSpan loadSpan, List<Guid> assetGuids)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");
      using (AssetCollectionProvider p = new AssetCollectionProvider())
      {
        // The guid list goes to the provider as is; there is no empty-list shortcut like the array
        // overloads have.
        return p.GetAssetsWithAssociatedInventoryAssets(loadSpan, assetGuids);
      }
    }

    /// <summary>
    /// Get all the assets that are associated with a certain service contract.
    /// </summary>
    /// <param name="serviceContract"></param>
    /// <param name="loadSpan"></param>
    /// <returns></returns>
    public static AssetCollection GetServiceContractAssets(ServiceContract serviceContract, AssetLoadSpan loadSpan)
    {
      using (var provider = new AssetCollectionProvider())
      {
        return provider.GetServiceContractAssets(serviceContract, loadSpan);
      }
    }
     #endregion
  }
}

using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services 
{
  /// <summary>
  /// Service used to make single calls to data layer to handle processing around entity collections.
  /// </summary>
  public class ImageDataCollectionService : ServiceBase
  {
    /// <summary>
    /// Only static members are used; the private constructor keeps the class from being
    /// instantiated.
    /// </summary>
    private ImageDataCollectionService()
    { }

    /// <summary>
    /// Gets Collection of ImageData objects using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static ImageDataCollection Get(ImageDataLoadSpan loadSpan)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (ImageDataCollectionProvider collectionProvider = new ImageDataCollectionProvider())
        return collectionProvider.Get(loadSpan);
    }

    /// <summary>
    /// Gets collection of ImageData objects based on a query using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="query">An object containing query parameters, such as search filters and sort information.</param>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static ImageDataCollection Get(EntityQuery query, ImageDataLoadSpan loadSpan)
    {
      if (query == null)
        throw new ArgumentNullException("query");

      ValidateLoadSpan(loadSpan, "loadSpan");

      using (ImageDataCollectionProvider collectionProvider = new ImageDataCollectionProvider())
        return collectionProvider.Get(query, loadSpan);
    }

    /// <summary>
    /// Gets Count of ImageData objects
    /// </summary>
    public static int GetCount()
    {
      // Passes a null query on purpose; GetCount(EntityQuery) does not reject it.
      return GetCount(null);
    }

    /// <summary>
    /// Gets count of ImageData objects based on a query
    /// </summary>
    public static int GetCount(EntityQuery query)
    {
      using (ImageDataCollectionProvider collectionProvider = new ImageDataCollectionProvider())
        return collectionProvider.GetCollectionCount(query);
    }

    /// <summary>
    /// Get the allowed image data items that the given group has access to.
    /// This is determined based on the given image data items
    /// and the list of access groups and their types configured for the Incident Template
    /// that config is copied to.
    /// If no access groups or group types are configured then all of the passed image data items are returned back.
    /// </summary>
    /// <param name="allImageDataItems">list of all image data items</param>
    /// <param name="accessGroups">list of access groups configured that config will be copied to</param>
    /// <param name="accessGroupsType">Group Type</param>
    public static ImageDataCollection GetAllowedImageDataItems(ImageDataCollection allImageDataItems, GroupCollection accessGroups, GroupTypes accessGroupsType)
    {
      // The result is a new collection. allImageDataItems is never modified, and kept items appear
      // in its order.
      ImageDataCollection allowedImageDataItems = new ImageDataCollection();

      // accessGroups must not be null. With no groups, an item is kept only when it has no group
      // access restrictions for accessGroupsType, so restricted items are left out.
      if (accessGroups.Count < 1)
      {
        foreach (ImageData imageData in allImageDataItems)
        {
          if (!imageData.HasGroupAccessRestrictions(accessGroupsType))
          {
            allowedImageDataItems.Add(imageData);
          }
        }
        return allowedImageDataItems;
      }

      bool add;

      // With groups, an item is kept when at least one group passes CanGroupAccessImageData. Each
      // group's own GroupType is used there, and accessGroupsType plays no part.
      foreach (ImageData imageData in allImageDataItems)
      {
        add = false;
        foreach (Group group in accessGroups)
        {
          if (CanGroupAccessImageData(imageData, group))
          {
            add = true;
            // One passing group is enough, so the remaining groups are skipped.
            break;
          }
        }

        if (add)
        {
          allowedImageDataItems.Add(imageData);
        }
      }

      return allowedImageDataItems;
    }

    /// <summary>
    /// Return true if the given group can access the image data or false if they cannot
    /// Logic is used in two places 
    /// </summary>
    /// <param name="imageData">image data</param>
    /// <param name="group">group</param>
    public static bool CanGroupAccessImageData(ImageData imageData, Group group)
    {
      // Access is denied only when the image is restricted for this group's type and the group is
      // not listed. Example: for an image restricted for type X, a listed type X group passes, an
      // unlisted type X group fails, and a group of an unrestricted type passes.
      if (imageData.HasGroupAccessRestrictions(group.GroupType) && !imageData.GroupsWithAccess.Contains(group))
        return false;

      return true;
    }
  }
}

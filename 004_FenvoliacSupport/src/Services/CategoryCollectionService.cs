using System;

using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
  /// <summary>
  /// Static-only service for category collections. Some methods also read and fill the category
  /// cache in SysConfig.Global.
  /// </summary>
  public class CategoryCollectionService : ServiceBase
  {
    #region constructor
    /// <summary>
    /// Private so the class is never instantiated.
    /// </summary>
    private CategoryCollectionService() { }
    #endregion

    #region GetCategory methods
    public static CategoryCollection Get(CategoryLoadSpan loadSpan)
    {
      return Get(loadSpan, false);
    }

    /// <summary>
    /// Retrieves a collection of Categorys
    /// </summary>
    /// <param name="loadSpan"></param>
    /// <returns></returns>
    public static CategoryCollection Get(CategoryLoadSpan loadSpan, bool includePendingDeletion)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (var provider = new CategoryCollectionProvider())
      {
        return provider.Get(loadSpan, includePendingDeletion);
      }
    }

    public static CategoryCollection Get(EntityQuery query, CategoryLoadSpan loadSpan)
    {
      return Get(query, loadSpan, false);
    }

    public static CategoryCollection Get(EntityQuery query, CategoryLoadSpan loadSpan, bool includePendingDeletion)
    {
      if (query == null)
      {
        throw new ArgumentNullException("query");
      }

      ValidateLoadSpan(loadSpan, "loadSpan");

      using (var provider = new CategoryCollectionProvider())
      {
        return provider.Get(query, loadSpan, includePendingDeletion);
      }
    }

    public static CategoryCollection Get(ApprovalCycle approvalCycle, CategoryLoadSpan loadSpan)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (var provider = new CategoryCollectionProvider())
      {
        return provider.Get(approvalCycle, loadSpan);
      }
    }

    public static CategoryCollection GetAllChildCategories(Category category, CategoryLoadSpan loadSpan)
    {
      using (var provider = new CategoryCollectionProvider())
      {
        return provider.GetAllChildCategories(category, loadSpan);
      }
    }


    /// <summary>
    /// Get all the root categories
    /// </summary>
    /// <returns></returns>
    /// 
    public static CategoryCollection GetRootCategories(CategoryLoadSpan loadSpan)
    {
      // Tries the cache first. An empty result counts as a miss, so when there are no root
      // categories the provider is queried on every call.
      CategoryCollection rootCategories = SysConfig.Global.GetRootCategoriesFromCache(loadSpan);

      if (rootCategories.Count == 0)
      {
        using (var provider = new CategoryCollectionProvider())
        {
          rootCategories = provider.GetRootCategories(loadSpan);
        }

        // The provider result is cached even when it is empty.
        SysConfig.Global.AddRootCategoriesToCache(rootCategories);
      }
      return rootCategories;
    }

    public static CategoryCollection GetRootCategories(CategoryLoadSpan loadSpan, GroupCollection accessGroups)
    {
      // These flags are set on the caller's load span object, so the caller sees the change
      // afterwards.
      loadSpan.Parent.Load = true;                                        // load Parent into CatLoadSpan
      loadSpan.GroupsWithAccess.GroupType.Load = true;                    // load groups
      CategoryCollection rootCategories = GetRootCategories(loadSpan);
      // Filters with GroupTypes.User.
      return GetAllowedCagetories(rootCategories, accessGroups, GroupTypes.User);
    }

    /// <summary>
    /// Gets the children of a category
    /// </summary>
    /// <param name="loadSpan"></param>
    /// <param name="category"></param>
    /// <returns></returns>
    public static CategoryCollection GetChildren(CategoryLoadSpan loadSpan, Category category)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (var provider = new CategoryCollectionProvider())
      {
        // Unlike GetCategoryChildren, this neither forces the Parent or group flags nor adds the
        // result to the cache.
        return provider.GetChildren(loadSpan, category, false);
      }
    }

    /// <summary>
    /// Get the Children categories for a category
    /// </summary>
    /// <param name="category"></param>
    /// <param name="loadSpan"></param>
    /// <returns></returns>
    internal static CategoryCollection GetCategoryChildren(Category category, CategoryLoadSpan loadSpan)
    {
      //always load parent so we can cache the categories
      loadSpan.Parent.Load = true;                                        // load Parent into CatLoadSpan
      // GetAllowedCagetories checks group restrictions, so the group type is loaded along with the
      // categories.
      loadSpan.GroupsWithAccess.GroupType.Load = true;                    // load groups

      CategoryCollection children = new CategoryCollection();
      using (var provider = new CategoryCollectionProvider())
      {
        children = provider.GetChildren(loadSpan, category, false);
      }
      //add children categories to cache
      SysConfig.Global.AddToCache(children);

      return children;
    }

    /// <summary>
    /// Gets the allowed children for a category that the user has access to.
    /// </summary>
    /// <param name="category"></param>
    /// <param name="loadSpan"></param>
    /// <param name="accessGroups"></param>
    /// <returns></returns>
    internal static CategoryCollection GetCategoryChildren(Category category, CategoryLoadSpan loadSpan, GroupCollection accessGroups)
    {
      // These flags are set again inside the two-argument overload; setting them here has the same
      // effect.
      loadSpan.Parent.Load = true;                                        // load Parent into CatLoadSpan
      loadSpan.GroupsWithAccess.GroupType.Load = true;                    // load groups

      CategoryCollection children = GetCategoryChildren(category, loadSpan);

      return GetAllowedCagetories(children, accessGroups, GroupTypes.User);
    }

    /// <summary>
    /// Gets the allowed categories for a rep.  
    /// Will do nothing if categories are turned off.
    /// If no Group or only reserved System groups are passed in or the "Search" sysgroup then only uncontrolled categories will be passed in.
    /// </summary>
    /// <param name="allCategories">Starting collection of all the categories that would be allowe for a rep to see.</param>
    /// <param name="accessGroups">Rep the categories will be checked for.</param>
    /// <returns>Collection of categories with any categories with group restrictions removed that that rep can't access.</returns>
    public static CategoryCollection GetAllowedCagetoriesForRep(CategoryCollection allCategories, GroupCollection accessGroups)
    {
      return GetAllowedCagetories(allCategories, accessGroups, GroupTypes.User);
    }

    /// <summary>
    /// Gets the allowed categories for the passed in group.
    /// Will check the GroupsWithAccess property for the category to see if any have been set
    /// only groups that have been set to the category will be allowed.
    /// 
    /// If no Group or only reserved System groups are passed in or the "Search" sysgroup then only uncontrolled categories will be passed in.
    /// 
    /// Will return all the passed in categories if categories are turned off.
    /// 
    /// Assumes that all the categories contain a populated groups with access param.  
    /// </summary>
    /// <param name="allCategories"></param>
    /// <param name="accessGroups"></param>
    /// <returns></returns>
    public static CategoryCollection GetAllowedCagetories(CategoryCollection allCategories, GroupCollection accessGroups, GroupTypes accessGroupsType)
    {

      // With categories disabled, the same collection instance is returned unfiltered. Otherwise
      // the result is always a new collection.
      if (!SysConfig.Incident.Categories.Enabled)
      {
        return allCategories;
      }

      CategoryCollection allowedCategories = new CategoryCollection();

      //if no access groups allow all uncontrolled categories
      if (accessGroups.Count < 1)
      {
        // accessGroups must not be null, because Count is read above. With no groups, only
        // categories without restrictions for accessGroupsType are kept.
        foreach (Category c in allCategories)
        {
          // Group access data must be loaded before HasGroupAccessRestrictions is evaluated.
          c.LoadSpan.LoadGroupAccessProperties();
          if (!c.HasGroupAccessRestrictions(accessGroupsType))
          {
            allowedCategories.Add(c);
          }
        }
        return allowedCategories;
      }

      bool add;
      // With one or more groups, accessGroupsType is not consulted. Access is decided per group by
      // CanGroupAccessCategory.
      foreach (Category c in allCategories)
      {
        c.LoadSpan.LoadGroupAccessProperties();
        // Sets the Parent load flag on each category's own load span.
        c.LoadSpan.Parent.Load = true; //Load the Parent into the CatLoadSpan

        add = false;
        // A single granting group is enough. The loop stops at the first match, so group order
        // does not change the result.
        foreach (Group g in accessGroups)   // only need one to allow access
        {
          if (CategoryService.CanGroupAccessCategory(c, g))
          {
            add = true;
            break;
          }

        }

        if (add)
        {
          allowedCategories.Add(c);
        }
      }

      return allowedCategories;
    }

    /// <summary>
    /// Gets the associated categories for a correspondence template
    /// </summary>
    /// <param name="template"></param>
    /// <param name="loadSpan"></param>
    /// <returns></returns>
    public static CategoryCollection GetCategoriesAssociatedWithCorrespondenceTemplate(CorrespondenceTemplate template, CategoryLoadSpan loadSpan)
    {
      return GetCategoriesAssociatedWithCorrespondenceTemplate(template, loadSpan, false);
    }

    public static CategoryCollection GetCategoriesAssociatedWithCorrespondenceTemplate(CorrespondenceTemplate template, CategoryLoadSpan loadSpan, bool includePendingDeletion)
    {
      // The template is validated before the load span and is reported under the name
      // "CorrespondenceTemplate".
      ValidateEntity(template, "CorrespondenceTemplate");
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (var provider = new CategoryCollectionProvider())
      {
        return provider.GetCategoriesAssociatedWithCorrespondenceTemplate(template, loadSpan, includePendingDeletion);
      }
    }

    /// <summary>
    /// Get all the root categories that can be used by end users allowing only
    /// user access groups not admins.
    /// </summary>
    /// <param name="accessGroups"></param>
    /// <returns></returns>
    public static CategoryCollection GetRootCategoriesForEndUsers(CategoryLoadSpan loadSpan, GroupCollection accessGroups)
    {
      // Uses the cached root list. Unlike the two-argument GetRootCategories, no Parent or group
      // flags are forced on loadSpan here.
      CategoryCollection all = GetRootCategories(loadSpan);
      CategoryCollection returnCategories = new CategoryCollection();

      foreach (Category c in all)
      {
        // Customer availability is filtered before group access, so categories unavailable to
        // customers are never group-checked.
        if (c.AvailableToCustomers)
        {
          returnCategories.Add(c);
        }
      }
      // Filters with GroupTypes.Administrator, not GroupTypes.User.
      return GetAllowedCagetories(returnCategories, accessGroups, GroupTypes.Administrator);
    }

    /// <summary>
    /// Get all the categories that can be used by end users allowing only
    /// user access groups not admins.
    /// </summary>
    /// <param name="accessGroups"></param>
    /// <returns></returns>
    public static CategoryCollection GetAllCategoriesForEndUsers(CategoryLoadSpan loadSpan, GroupCollection accessGroups)
    {
      CategoryCollection allCategories = new CategoryCollection();

      using (var provider = new CategoryCollectionProvider())
      {
        // The provider call already selects end-user categories, so there is no
        // AvailableToCustomers loop here.
        allCategories = provider.GetAllCategoriesAvailableToEndUsers(loadSpan);
      }

      return GetAllowedCagetories(allCategories, accessGroups, GroupTypes.Administrator);
    }


    /// <summary>
    /// Get all the children Categories that can be used by end users allowing only
    /// user access groups not admins. 
    /// </summary>
    /// <param name="identifier"></param>
    /// <param name="accessGroups"></param>
    /// <returns></returns>
    public static CategoryCollection GetCategoryChildrenAvailableToEndUser(int identifier, CategoryLoadSpan loadSpan, GroupCollection accessGroups)
    {
      // Loads only the children of the parent, not its other related data.
      CategoryLoadSpan onlyLoadChildren = new CategoryLoadSpan(false);
      onlyLoadChildren.Children.Load = true;      
      // An identifier of zero or less uses a new Category as the parent instead of a lookup.
      Category parent = (identifier > 0) ? CategoryService.Get(identifier, onlyLoadChildren) : new Category();
      // Sets the Parent and group load flags on the caller's loadSpan and adds the children to the
      // cache.
      CategoryCollection children = GetCategoryChildren(parent, loadSpan);
      CategoryCollection returnCategories = new CategoryCollection();

      foreach (Category c in children)
      {
        if (c.AvailableToCustomers)
        {
          returnCategories.Add(c);
        }
      }
      return GetAllowedCagetories(returnCategories, accessGroups, GroupTypes.Administrator);
    }
    #endregion
  }
}

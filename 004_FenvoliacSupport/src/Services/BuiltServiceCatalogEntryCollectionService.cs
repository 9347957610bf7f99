using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
  /// <summary>
  /// Represents an instance of the BuiltServiceCatalogEntry business entity.
  /// </summary>
  public class BuiltServiceCatalogEntryCollectionService : ServiceBase
  {
    #region Constructors

    /// <summary>
    /// The private constructor leaves the class usable only through its static members.
    /// </summary>
    private BuiltServiceCatalogEntryCollectionService()
    {
    }

    #endregion Constructors

    #region Nested Classes

    /// <summary>
    /// This is a shared flag for one walk of a hierarchy. It starts true and the walk only ever
    /// sets it to false, so each hierarchy needs a fresh instance.
    /// </summary>
    public class ExtinctHelper
    {
      public bool IsExtinct
      {
        get { return _isExtinct; }
        set { _isExtinct = value; }
      }
      private bool _isExtinct = true;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Gets a collection of resources by using the default <c>EntityQuery</c>.
    /// </summary>
    public static BuiltServiceCatalogEntryCollection Get(BuiltServiceCatalogEntryLoadSpan loadSpan)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");
      using (BuiltServiceCatalogEntryCollectionProvider provider = new BuiltServiceCatalogEntryCollectionProvider())
      {
        return provider.Get(loadSpan);
      }
    }

    /// <summary>
    /// Gets a collection of resources using the specified <c>EntityQuery</c> to filter and/or sort the results.
    /// </summary>
    public static BuiltServiceCatalogEntryCollection Get(EntityQuery query, BuiltServiceCatalogEntryLoadSpan loadSpan)
    {
      if (query == null)
        throw new ArgumentNullException("query");

      ValidateLoadSpan(loadSpan, "loadSpan");
      using (BuiltServiceCatalogEntryCollectionProvider provider = new BuiltServiceCatalogEntryCollectionProvider())
      {
        return provider.Get(query, loadSpan);
      }
    }

    /// <summary>
    /// Gets a count of resources by using the default <c>EntityQuery</c>.
    /// </summary>
    /// <returns>Count of resources.</returns>
    public static int GetCount()
    {
      return GetCount(null);
    }

    /// <summary>
    /// Gets a count of resources using the specified <c>EntityQuery</c>.
    /// </summary>
    /// <returns>Count of resources.</returns>
    public static int GetCount(EntityQuery query)
    {
      using (BuiltServiceCatalogEntryCollectionProvider provider = new BuiltServiceCatalogEntryCollectionProvider())
      {
        return provider.GetCollectionCount(query);
      }
    }

    /// <summary>
    /// Retrieves the dependency BuiltServiceCatalogEntryCollection for a given BuiltServiceCatalogEntry.
    /// </summary>
    /// <param name="builtServiceCatalogEntry">BuiltServiceCatalogEntry</param>
    /// <param name="loadSpan">BuiltServiceCatalogEntryLoadSpan</param>
    /// <returns>BuiltServiceCatalogEntryCollection</returns>
    public static BuiltServiceCatalogEntryCollection GetDependencies(BuiltServiceCatalogEntry builtServiceCatalogEntry, BuiltServiceCatalogEntryLoadSpan loadSpan)
    {
      // Both the span and the entry are checked before the provider is created.
      ValidateLoadSpan(loadSpan, "loadSpan");
      ValidateEntity(builtServiceCatalogEntry, "builtServiceCatalogEntry");
      using (BuiltServiceCatalogEntryCollectionProvider provider = new BuiltServiceCatalogEntryCollectionProvider())
      {
        return provider.GetDependencies(builtServiceCatalogEntry, loadSpan);
      }
    }

    /// <summary>
    /// Retrieves the dependent BuiltServiceCatalogEntryCollection for a given BuiltServiceCatalogEntry.
    /// </summary>
    /// <param name="builtServiceCatalogEntry">BuiltServiceCatalogEntry</param>
    /// <param name="loadSpan">BuiltServiceCatalogEntryLoadSpan</param>
    /// <returns>BuiltServiceCatalogEntryCollection</returns>
    public static BuiltServiceCatalogEntryCollection GetDependents(BuiltServiceCatalogEntry builtServiceCatalogEntry, BuiltServiceCatalogEntryLoadSpan loadSpan)
    {
      // Same checks as GetDependencies, in the same order, before the provider is created.
      ValidateLoadSpan(loadSpan, "loadSpan");
      ValidateEntity(builtServiceCatalogEntry, "builtServiceCatalogEntry");
      using (BuiltServiceCatalogEntryCollectionProvider provider = new BuiltServiceCatalogEntryCollectionProvider())
      {
        return provider.GetDependents(builtServiceCatalogEntry, loadSpan);
      }
    }

    /// <summary>
    /// Get all BuiltServiceCatalogEntries that are children or part of the root hierarchy of a rootEntry
    /// </summary>
    /// <param name="entry">The parent entry for the BuiltServiceCatalogEntries that you wish to retrieve</param>
    public static BuiltServiceCatalogEntryCollection GetBuiltServiceCatalogEntriesForRootEntry(BuiltServiceCatalogEntry entry)
    {
      // The result starts empty and is filled in pre-order by the recursive walk, beginning with
      // the entry itself.
      BuiltServiceCatalogEntryCollection entries = new BuiltServiceCatalogEntryCollection();
      GetBuiltServiceEntriesRecursive(entries, entry);
      return entries;
    }

    /// <summary>
    /// Recursively builds a BuiltServiceCatalogEntryCollection of the BuiltServiceCatalogEntry are related to the root entry 
    /// </summary>
    /// <param name="entries">Previoulsy populated entries list</param>
    /// <param name="entry">BuiltServiceCatalogEntry </param>
    public static void GetBuiltServiceEntriesRecursive(BuiltServiceCatalogEntryCollection entries, BuiltServiceCatalogEntry entry)
    {
      // Load up the LoadSpan properties
      entry.LoadSpan.Children.Load = true;

      // Name
      entry.LoadSpan.Name.Load = true;

      // ParentID
      entry.LoadSpan.ParentID.Load = true;

      // TreeValue
      entry.LoadSpan.TreeValue.Load = true;

      // Dependencies
      entry.LoadSpan.Dependencies.Name.Load = true;

      // Dependencies:Change:Number
      entry.LoadSpan.Dependencies.Change.Number.Load = true;

      // Dependencies:Change:Status:Type
      entry.LoadSpan.Dependencies.Change.Status.Type.Load = true;

      // Dependencies:Change:Status:Label
      entry.LoadSpan.Dependencies.Change.Status.Label.Load = true;

      // Dependencies:Purchase:Number
      entry.LoadSpan.Dependencies.Purchase.Number.Load = true;

      // Dependencies:Purchase:Status:Type
      entry.LoadSpan.Dependencies.Purchase.Status.Type.Load = true;

      // Dependencies:Purchase:Status:Label
      entry.LoadSpan.Dependencies.Purchase.Status.Label.Load = true;

      // An entry is added before its children, so a parent always precedes them. For example, root
      // R with children A (which has child A1) and B yields R, A, A1, B. The span flags above are
      // set on every entry reached, not only the root.
      entries.Add(entry);
      // For each child, call recursive function
      foreach (BuiltServiceCatalogEntry childEntry in entry.Children)
      {
        // Recursion goes as deep as the hierarchy. Each child gets the same span flags before it
        // is added.
        GetBuiltServiceEntriesRecursive(entries, childEntry);
      }
    }

    /// <summary>
    /// Search the provided built service entry, looking for related entries
    /// </summary>
    /// <param name="associatedEntry">The current build service entry</param>
    public static BuiltServiceCatalogEntryCollection GetBuiltServiceCatalogEntriesForEntry(BuiltServiceCatalogEntry associatedEntry)
    {
      // A new entry has no stored hierarchy, so an empty collection is returned without any
      // lookup.
      if (!associatedEntry.IsNew)
      {
        // ParentID must be loaded so that Parent can be followed upward.
        associatedEntry.LoadSpan.ParentID.Load = true;
        BuiltServiceCatalogEntry currentEntry = associatedEntry;
        // The loop climbs until an entry has no stored parent, so the result is the whole tree
        // from its root, not only the part under associatedEntry. For grandchild G under P under
        // root R, it steps to P, then R, and returns all of R's entries, siblings included.
        while (!currentEntry.Parent.IsNew)
        {
          // Each ancestor is built with the current entry's span, so ParentID stays loaded for the
          // next step.
          currentEntry = new BuiltServiceCatalogEntry(currentEntry.Parent.Identifier, currentEntry.LoadSpan);
        }

        return GetBuiltServiceCatalogEntriesForRootEntry(currentEntry);
      }
      else
      {
        return new BuiltServiceCatalogEntryCollection();
      }
    }

    /// <summary>
    /// Deletes hierarchies that are set for extinction (both a change and purchase are null).
    /// </summary>
    public static void DeleteExtinctHierarchies()
    {
      EntityQuery query = new EntityQuery();
      // Entries whose parent identifier is null in the database are roots. Only roots are examined
      // and deleted.
      query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "Parent.Identifier", EntityQuery.SearchFilterCondition.IsDBNull, null));

      // Get all root entries.
      BuiltServiceCatalogEntryLoadSpan loadSpan = new BuiltServiceCatalogEntryLoadSpan();
      // Change, Purchase and Children are loaded so the extinction test can read them.
      // IsEntryExtinct sets the same flags on every entry it visits.
      loadSpan.Change.Load = true;
      loadSpan.Purchase.Load = true;
      loadSpan.Children.Load = true;
      BuiltServiceCatalogEntryCollection rootEntries = Get(query, loadSpan);

      foreach (BuiltServiceCatalogEntry rootEntry in rootEntries)
      {
        // A new helper is created for every root, because the flag is never set back to true.
        ExtinctHelper extinctHelper = new ExtinctHelper();
        IsEntryExtinct(rootEntry, extinctHelper);

        if (extinctHelper.IsExtinct)
        {
          // Only the root is passed to Delete. This happens only when no entry anywhere in its
          // hierarchy has a change or a purchase.
          BuiltServiceCatalogEntryService.Delete(rootEntry);
        }
      }
    }

    /// <summary>
    /// Determines if a hierarchy is extinct (due to removal of reference to a change and purchase) and is ready to delete.
    /// </summary>
    /// <param name="entry"></param>
    /// <param name="extinctHelper"></param>
    public static void IsEntryExtinct(BuiltServiceCatalogEntry entry, ExtinctHelper extinctHelper)
    {
      // This is a depth-first test. The helper must start true, since this method only ever clears
      // it. One entry with a change or a purchase keeps the whole hierarchy.
      entry.LoadSpan.Change.Load = true;
      entry.LoadSpan.Purchase.Load = true;
      entry.LoadSpan.Children.Load = true;

      // Either link alone is enough to keep the hierarchy, and the walk stops here.
      if (!entry.Change.IsNew || !entry.Purchase.IsNew)
      {
        extinctHelper.IsExtinct = false;
        return;
      }

      foreach (BuiltServiceCatalogEntry childEntry in entry.Children)
      {
        IsEntryExtinct(childEntry, extinctHelper);
        // Once any descendant clears the flag, the remaining siblings are not visited.
        if (!extinctHelper.IsExtinct)
          return;
      }
    }
    #endregion Public Methods
  }
}

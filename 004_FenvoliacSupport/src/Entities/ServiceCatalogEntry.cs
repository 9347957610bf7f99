/*
 * Models a service catalog entry with four collections that load on first use: children, groups
 * with access, dependencies and dependents. Each getter calls ServiceCatalogEntryService.Fill when
 * that collection's load-span state is NotLoaded. The collection and the entity then share one
 * span object, so the entity's span holds the collection's Loaded or Dirty state. An entry that
 * has not been saved is identified through MadeUpId by way of ActiveId and is linked through
 * TemporaryChildren, which GetEntryFromHierarchyById walks. GetDescendents sets load flags on the
 * span before it reads Children, then recurses. An explicit cast builds an entity from its
 * web-service counterpart, and nested classes carry product line and work-item data.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
  /// <summary>
  /// Summary description for ServiceCatalogEntry.
  /// </summary>
  public class ServiceCatalogEntry : Fenvolia.cSupport.Entities.Generated.ServiceCatalogEntryBase, IGroupWithAccessMember
  {
    #region Properties

    /// <summary>
    /// Backing field for Children. It stays null until the getter creates an empty collection or
    /// the setter assigns one.
    /// </summary>
    protected Fenvolia.cSupport.Entities.Collections.ServiceCatalogEntryCollection children;

    public Fenvolia.cSupport.Entities.Collections.ServiceCatalogEntryCollection Children
    {
      get
      {
        // Loads lazily only for an entity that is not new and not in the middle of loading. While
        // IsLoading is true, the getter returns whatever is already assigned instead of calling
        // Fill.
        if (IsLoading == false && IsNew == false && this.LoadSpan.Children.State == LoadSpanState.NotLoaded)
        {
          // When the Children flag was not requested in the load span, the read is logged as a
          // lazy load and the flag is raised before Fill is called.
          if (this.LoadSpan.Children.Load == false)
          {
            LogLazyLoad();
            this.LoadSpan.Children.Load = true;
          }
          Fenvolia.cSupport.Services.ServiceCatalogEntryService.Fill(this);
        }

        // The getter never returns null. An empty collection is created, its own span is merged
        // into the entity's Children span, and that span then replaces the collection's, so both
        // hold the same span object.
        if (children == null)
        {
          children = new Fenvolia.cSupport.Entities.Collections.ServiceCatalogEntryCollection();
          this.LoadSpan.Children.Merge(children.LoadSpan);
          children.LoadSpan = this.LoadSpan.Children;
          // IsListItemsReadOnly is set on every collection this property hands out, whether it was
          // created here or assigned through the setter. A read-only entity also marks the
          // collection read-only.
          children.IsListItemsReadOnly = true;
          if (this.IsReadOnly == true)
          {
            children.IsReadOnly = true;
          }
        }
        return children;
      }

      set
      {
        // VerifyIsEditable runs before any span state or field is touched.
        this.VerifyIsEditable();

        Fenvolia.cSupport.Entities.Collections.ServiceCatalogEntryCollection value_ = value;
        // During a load, the assigned value counts as stored data, so the span becomes Loaded.
        // Otherwise it becomes Dirty when nothing was loaded yet or when a different collection
        // object replaces the current one. Reassigning the same instance after it was loaded
        // leaves the state as it was.
        if (this.IsLoading == true)
        {
          this.LoadSpan.Children.SetState(LoadSpanState.Loaded);
        }
        else if (this.LoadSpan.Children.State == LoadSpanState.NotLoaded || children != value_)
        {
          this.LoadSpan.Children.SetState(LoadSpanState.Dirty);
        }
        children = value_;

        if (children != null)
        {
          // This is a reference comparison. Only a collection that arrives with its own span has
          // that span merged and replaced, so assigning back the collection the getter handed out
          // does not merge the span into itself.
          if ((object)children.LoadSpan != (object)this.LoadSpan.Children)
          {
            this.LoadSpan.Children.Merge(children.LoadSpan);
            children.LoadSpan = this.LoadSpan.Children;
          }
          children.IsListItemsReadOnly = true;
          if (this.IsReadOnly == true)
          {
            children.IsReadOnly = true;
          }
        }
      }
    }

    protected Fenvolia.cSupport.Entities.Collections.GroupCollection groupsWithAccess;

    /// <summary>
    /// Uses the same lazy-load, state and span-sharing steps as Children, applied to the
    /// GroupsWithAccess span.
    /// </summary>
    public Fenvolia.cSupport.Entities.Collections.GroupCollection GroupsWithAccess
    {
      get
      {
        if (IsLoading == false && IsNew == false && this.LoadSpan.GroupsWithAccess.State == LoadSpanState.NotLoaded)
        {
          if (this.LoadSpan.GroupsWithAccess.Load == false)
          {
            LogLazyLoad();
            this.LoadSpan.GroupsWithAccess.Load = true;
          }
          Fenvolia.cSupport.Services.ServiceCatalogEntryService.Fill(this);
        }

        if (groupsWithAccess == null)
        {
          groupsWithAccess = new Fenvolia.cSupport.Entities.Collections.GroupCollection();
          this.LoadSpan.GroupsWithAccess.Merge(groupsWithAccess.LoadSpan);
          groupsWithAccess.LoadSpan = this.LoadSpan.GroupsWithAccess;
          groupsWithAccess.IsListItemsReadOnly = true;
          if (this.IsReadOnly == true)
          {
            groupsWithAccess.IsReadOnly = true;
          }
        }
        return groupsWithAccess;
      }

      set
      {
        this.VerifyIsEditable();

        Fenvolia.cSupport.Entities.Collections.GroupCollection value_ = value;
        if (this.IsLoading == true)
        {
          this.LoadSpan.GroupsWithAccess.SetState(LoadSpanState.Loaded);
        }
        else if (this.LoadSpan.GroupsWithAccess.State == LoadSpanState.NotLoaded || groupsWithAccess != value_)
        {
          this.LoadSpan.GroupsWithAccess.SetState(LoadSpanState.Dirty);
        }
        groupsWithAccess = value_;

        if (groupsWithAccess != null)
        {
          if ((object)groupsWithAccess.LoadSpan != (object)this.LoadSpan.GroupsWithAccess)
          {
            this.LoadSpan.GroupsWithAccess.Merge(groupsWithAccess.LoadSpan);
            groupsWithAccess.LoadSpan = this.LoadSpan.GroupsWithAccess;
          }
          groupsWithAccess.IsListItemsReadOnly = true;
          if (this.IsReadOnly == true)
          {
            groupsWithAccess.IsReadOnly = true;
          }
        }
      }
    }

    protected Fenvolia.cSupport.Entities.Collections.ServiceCatalogEntryCollection dependencies;

    /// <summary>
    /// Uses the same lazy-load, state and span-sharing steps as Children, applied to the
    /// Dependencies span. DependencyStrings, DependencyIds and GetDescendents all read through this
    /// getter, so any of them can trigger the load.
    /// </summary>
    public Fenvolia.cSupport.Entities.Collections.ServiceCatalogEntryCollection Dependencies
    {
      get
      {
        if (IsLoading == false && IsNew == false && this.LoadSpan.Dependencies.State == LoadSpanState.NotLoaded)
        {
          if (this.LoadSpan.Dependencies.Load == false)
          {
            LogLazyLoad();
            this.LoadSpan.Dependencies.Load = true;
          }
          Fenvolia.cSupport.Services.ServiceCatalogEntryService.Fill(this);
        }

        if (dependencies == null)
        {
          dependencies = new Fenvolia.cSupport.Entities.Collections.ServiceCatalogEntryCollection();
          this.LoadSpan.Dependencies.Merge(dependencies.LoadSpan);
          dependencies.LoadSpan = this.LoadSpan.Dependencies;
          dependencies.IsListItemsReadOnly = true;
          if (this.IsReadOnly == true)
          {
            dependencies.IsReadOnly = true;
          }
        }
        return dependencies;
      }

      set
      {
        this.VerifyIsEditable();

        Fenvolia.cSupport.Entities.Collections.ServiceCatalogEntryCollection value_ = value;
        if (this.IsLoading == true)
        {
          this.LoadSpan.Dependencies.SetState(LoadSpanState.Loaded);
        }
        else if (this.LoadSpan.Dependencies.State == LoadSpanState.NotLoaded || dependencies != value_)
        {
          this.LoadSpan.Dependencies.SetState(LoadSpanState.Dirty);
        }
        dependencies = value_;

        if (dependencies != null)
        {
          if ((object)dependencies.LoadSpan != (object)this.LoadSpan.Dependencies)
          {
            this.LoadSpan.Dependencies.Merge(dependencies.LoadSpan);
            dependencies.LoadSpan = this.LoadSpan.Dependencies;
          }
          dependencies.IsListItemsReadOnly = true;
          if (this.IsReadOnly == true)
          {
            dependencies.IsReadOnly = true;
          }
        }
      }
    }

    protected Fenvolia.cSupport.Entities.Collections.ServiceCatalogEntryCollection dependents;

    /// <summary>
    /// Uses the same lazy-load, state and span-sharing steps as Children, applied to the Dependents
    /// span, which DependentIds reads.
    /// </summary>
    public Fenvolia.cSupport.Entities.Collections.ServiceCatalogEntryCollection Dependents
    {
      get
      {
        if (IsLoading == false && IsNew == false && this.LoadSpan.Dependents.State == LoadSpanState.NotLoaded)
        {
          if (this.LoadSpan.Dependents.Load == false)
          {
            LogLazyLoad();
            this.LoadSpan.Dependents.Load = true;
          }
          Fenvolia.cSupport.Services.ServiceCatalogEntryService.Fill(this);
        }

        if (dependents == null)
        {
          dependents = new Fenvolia.cSupport.Entities.Collections.ServiceCatalogEntryCollection();
          this.LoadSpan.Dependents.Merge(dependents.LoadSpan);
          dependents.LoadSpan = this.LoadSpan.Dependents;
          dependents.IsListItemsReadOnly = true;
          if (this.IsReadOnly == true)
          {
            dependents.IsReadOnly = true;
          }
        }
        return dependents;
      }

      set
      {
        this.VerifyIsEditable();

        Fenvolia.cSupport.Entities.Collections.ServiceCatalogEntryCollection value_ = value;
        if (this.IsLoading == true)
        {
          this.LoadSpan.Dependents.SetState(LoadSpanState.Loaded);
        }
        else if (this.LoadSpan.Dependents.State == LoadSpanState.NotLoaded || dependents != value_)
        {
          this.LoadSpan.Dependents.SetState(LoadSpanState.Dirty);
        }
        dependents = value_;

        if (dependents != null)
        {
          if ((object)dependents.LoadSpan != (object)this.LoadSpan.Dependents)
          {
            this.LoadSpan.Dependents.Merge(dependents.LoadSpan);
            dependents.LoadSpan = this.LoadSpan.Dependents;
          }
          dependents.IsListItemsReadOnly = true;
          if (this.IsReadOnly == true)
          {
            dependents.IsReadOnly = true;
          }
        }
      }
    }

    /// <summary>
    /// Public field holding child entries outside the span-tracked Children. Every instance starts
    /// with its own empty collection, and GetEntryFromHierarchyById searches it recursively.
    /// </summary>
    public Fenvolia.cSupport.Entities.Collections.ServiceCatalogEntryCollection TemporaryChildren = new Fenvolia.cSupport.Entities.Collections.ServiceCatalogEntryCollection();

    /// <summary>
    /// Identifier used for an entry while IsNew is true. ActiveId returns it in place of
    /// Identifier.
    /// </summary>
    protected int madeUpId;
    public int MadeUpId
    {
      get { return madeUpId; }
      set { madeUpId = value; }
    }

    public int ActiveId
    {
      // Example: an entry with IsNew true and MadeUpId 7 reports 7. With IsNew false and
      // Identifier 42, it reports 42.
      get { return IsNew ? MadeUpId : Identifier; }
    }

    public int ParentID
    {
      // Identifier of the entity returned by the Parent property.
      get { return Parent.Identifier; }
    }

    public string TemplateTypeLabel
    {
      get
      {
        // The change template wins when both are persisted. When neither is persisted, the label
        // is an empty string.
        return !ChangeTemplate.IsNew ? "Change Template" :
          !PurchaseTemplate.IsNew ? "Purchase Template" : string.Empty;
      }
    }

    public string TemplateLabel
    {
      // Falls back to PurchaseTemplate.Name whenever ChangeTemplate is new, even when the purchase
      // template is new as well, whereas TemplateTypeLabel returns empty in that case.
      get { return !ChangeTemplate.IsNew ? ChangeTemplate.Name : PurchaseTemplate.Name; }
    }

    public Fenvolia.cSupport.Entities.Collections.ServiceCatalogEntryCollection Descendents
    {
      get
      {
        // Builds a fresh collection on every read, so each access reruns the recursive walk and
        // any lazy loads it causes.
        var sces = new Fenvolia.cSupport.Entities.Collections.ServiceCatalogEntryCollection();
        GetDescendents(sces);
        return sces;
      }
    }

    public List<string> DependencyStrings
    {
      get
      {
        var dependencyStrings = new List<string>();
        foreach (var dependency in Dependencies)
        {
          // Each line pairs the dependency's name with its change template's name, or its purchase
          // template's name when the change template is new. For example, name Laptop with change
          // template Standard Build gives "Laptop: Standard Build".
          dependencyStrings.Add(string.Format("{0}: {1}", dependency.Name, dependency.ChangeTemplate.IsNew ? dependency.PurchaseTemplate.Name : dependency.ChangeTemplate.Name));
        }
        return dependencyStrings;
      }
    }

    public string DependencyIds
    {
      get
      {
        var sb = new StringBuilder();
        foreach (var dependency in Dependencies)
        {
          // Ids are joined with colons and the trailing colon is trimmed. Ids 4 and 9 give "4:9:",
          // then "4:9". No dependencies gives an empty string.
          sb.AppendFormat("{0}:", dependency.Identifier);
        }
        return sb.ToString().TrimEnd(":".ToCharArray());
      }
    }

    public string DependentIds
    {
      get
      {
        var sb = new StringBuilder();
        foreach (var dependency in Dependents)
        {
          // Same colon-joined format as DependencyIds, built from Dependents.
          sb.AppendFormat("{0}:", dependency.Identifier);
        }
        return sb.ToString().TrimEnd(":".ToCharArray());
      }
    }

    private bool _customerHasNoAccess = false;
    /// <summary>
    /// A plain flag that nothing in this class computes or reads.
    /// </summary>
    public bool CustomerHasNoAccess
    {
      get { return _customerHasNoAccess; }
      set { _customerHasNoAccess = value; }
    }

    public bool ShowGroupAccessImage
    {
      // Reading GroupsWithAccess here can trigger its lazy load through
      // ServiceCatalogEntryService.Fill.
      get { return GroupsWithAccess.Count > 0; }
    }

    #endregion

    #region Constructors
    /// <summary>
    /// Passes identifier 0 to the base constructor and supplies no load span.
    /// </summary>
    public ServiceCatalogEntry()
      : base(0)
    {

    }

    /// <summary>
    /// Supplies a new ServiceCatalogEntryLoadSpan built with false. Callers that need particular
    /// properties pass their own span to the next constructor.
    /// </summary>
    public ServiceCatalogEntry(int identifier)
      : base(identifier, new Fenvolia.cSupport.Entities.LoadSpans.ServiceCatalogEntryLoadSpan(false))
    {

    }

    public ServiceCatalogEntry(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ServiceCatalogEntryLoadSpan serviceCatalogEntryLoadSpan)
      : base(identifier, serviceCatalogEntryLoadSpan)
    {

    }
    #endregion

    #region Casting Operators
    /// <summary>
    /// Copies the scalar fields first. Each related entity is attached only when the web-service
    /// object has it with an Identifier above 0. It is created as an identifier-only instance whose
    /// load span flags which of its properties to load.
    /// </summary>
    public static explicit operator Entities.ServiceCatalogEntry(Fenvolia.cSupport.WebServices.Entities.ServiceCatalogEntry webServiceServiceCatalogEntry)
    {
      Entities.ServiceCatalogEntry serviceCatalogEntry = new Entities.ServiceCatalogEntry(webServiceServiceCatalogEntry.Identifier);
      serviceCatalogEntry.Name = webServiceServiceCatalogEntry.Name;
      serviceCatalogEntry.Required = webServiceServiceCatalogEntry.Required;
      serviceCatalogEntry.IsRadioButton = webServiceServiceCatalogEntry.IsRadioButton;
      serviceCatalogEntry.Description = webServiceServiceCatalogEntry.Description;
      serviceCatalogEntry.HeaderTitle = webServiceServiceCatalogEntry.HeaderTitle;
      serviceCatalogEntry.Header = webServiceServiceCatalogEntry.Header;
      serviceCatalogEntry.FooterTitle = webServiceServiceCatalogEntry.FooterTitle;
      serviceCatalogEntry.Footer = webServiceServiceCatalogEntry.Footer;
      serviceCatalogEntry.AssociatedCost = webServiceServiceCatalogEntry.AssociatedCost;
      serviceCatalogEntry.Link = webServiceServiceCatalogEntry.Link;
      serviceCatalogEntry.Position = webServiceServiceCatalogEntry.Position;

      if (webServiceServiceCatalogEntry.ServiceCatalog != null && webServiceServiceCatalogEntry.ServiceCatalog.Identifier > 0)
      {
        Fenvolia.cSupport.Entities.LoadSpans.ServiceCatalogLoadSpan serviceCatalogLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ServiceCatalogLoadSpan(false);
        serviceCatalogLoadSpan.Name.Load = true;
        serviceCatalogEntry.ServiceCatalog = new Entities.ServiceCatalog(webServiceServiceCatalogEntry.ServiceCatalog.Identifier, serviceCatalogLoadSpan);
      }

      if (webServiceServiceCatalogEntry.Parent != null && webServiceServiceCatalogEntry.Parent.Identifier > 0)
      {
        // A referenced parent gets flags for its name, Required, IsRadioButton, ServiceCatalog,
        // its own Parent, ConfigurationItem and Children.
        Fenvolia.cSupport.Entities.LoadSpans.ServiceCatalogEntryLoadSpan serviceCatalogEntryLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ServiceCatalogEntryLoadSpan(false);
        serviceCatalogEntryLoadSpan.Name.Load = true;
        serviceCatalogEntryLoadSpan.Required.Load = true;
        serviceCatalogEntryLoadSpan.IsRadioButton.Load = true;
        serviceCatalogEntryLoadSpan.ServiceCatalog.Load = true;
        serviceCatalogEntryLoadSpan.Parent.Load = true;
        serviceCatalogEntryLoadSpan.ConfigurationItem.Load = true;
        serviceCatalogEntryLoadSpan.Children.Load = true;
        serviceCatalogEntry.Parent = new Entities.ServiceCatalogEntry(webServiceServiceCatalogEntry.Parent.Identifier, serviceCatalogEntryLoadSpan);
      }

      if (webServiceServiceCatalogEntry.ConfigurationItem != null && webServiceServiceCatalogEntry.ConfigurationItem.Identifier > 0)
      {
        Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemLoadSpan configurationItemLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemLoadSpan(false);
        configurationItemLoadSpan.Name.Load = true;
        configurationItemLoadSpan.Description.Load = true;
        configurationItemLoadSpan.Type.Load = true;
        serviceCatalogEntry.ConfigurationItem = new Entities.ConfigurationItem(webServiceServiceCatalogEntry.ConfigurationItem.Identifier, configurationItemLoadSpan);
      }

      // The image and the thumbnail are both ServiceCatalogEntryImage instances, each with only
      // ImageData flagged on its span.
      if (webServiceServiceCatalogEntry.ServiceCatalogEntryImage != null && webServiceServiceCatalogEntry.ServiceCatalogEntryImage.Identifier > 0)
      {
        LoadSpans.ServiceCatalogEntryImageLoadSpan serviceCatalogEntryImageLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ServiceCatalogEntryImageLoadSpan(false);
        serviceCatalogEntryImageLoadSpan.ImageData.Load = true;
        serviceCatalogEntry.ServiceCatalogEntryImage = new Fenvolia.cSupport.Entities.ServiceCatalogEntryImage(webServiceServiceCatalogEntry.ServiceCatalogEntryImage.Identifier, serviceCatalogEntryImageLoadSpan);
      }

      if (webServiceServiceCatalogEntry.ServiceCatalogEntryThumbnail != null && webServiceServiceCatalogEntry.ServiceCatalogEntryThumbnail.Identifier > 0)
      {
        LoadSpans.ServiceCatalogEntryImageLoadSpan serviceCatalogEntryImageLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ServiceCatalogEntryImageLoadSpan(false);
        serviceCatalogEntryImageLoadSpan.ImageData.Load = true;
        serviceCatalogEntry.ServiceCatalogEntryThumbnail = new Fenvolia.cSupport.Entities.ServiceCatalogEntryImage(webServiceServiceCatalogEntry.ServiceCatalogEntryThumbnail.Identifier, serviceCatalogEntryImageLoadSpan);
      }

      // Each child is converted through this same operator, so nested web-service children become
      // a full tree. Assigning the new collection first moves the Children span out of NotLoaded
      // (to Loaded during a load, Dirty otherwise). As a result, the Children reads in the loop do
      // not call Fill, and they add to the collection just assigned.
      if (webServiceServiceCatalogEntry.Children != null && webServiceServiceCatalogEntry.Children.Count > 0)
      {
        serviceCatalogEntry.Children = new Fenvolia.cSupport.Entities.Collections.ServiceCatalogEntryCollection();
        foreach (Fenvolia.cSupport.WebServices.Entities.ServiceCatalogEntry childServiceCatalogEntry in webServiceServiceCatalogEntry.Children)
        {
          serviceCatalogEntry.Children.Add((Entities.ServiceCatalogEntry)childServiceCatalogEntry);
        }
      }

      return serviceCatalogEntry;
    }
    #endregion

    #region Methods

    /// <summary>
    /// Marks read-only those of the children, dependencies and dependents collections that already
    /// exist. Collections created later get the flag in their getters, which check IsReadOnly.
    /// </summary>
    internal override void SetReadOnly()
    {
      base.SetReadOnly();
      if (children != null)
      {
        children.IsReadOnly = true;
      }
      if (dependencies != null)
      {
        dependencies.IsReadOnly = true;
      }
      if (dependents != null)
      {
        dependents.IsReadOnly = true;
      }
    }

    public override string ToString()
    {
      return this.Name;
    }

    /// <summary>
    /// Looks for the entry whose ActiveId equals id, checking the starting entry and then its
    /// TemporaryChildren depth first. On a miss it returns the starting entry, so callers must
    /// compare ActiveId on the result to tell a hit from a miss.
    /// </summary>
    public ServiceCatalogEntry GetEntryFromHierarchyById(int id)
    {
      var sce = new ServiceCatalogEntry();
      // An entry that is not new is reloaded through ServiceCatalogEntryService.Get, using a span
      // built with true plus template, configuration item and child details. The search then runs
      // on that reloaded instance and its TemporaryChildren instead of on this object. A new entry
      // is searched as it is.
      if (!IsNew)
      {
        var loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ServiceCatalogEntryLoadSpan(true);
        loadSpan.ChangeTemplate.Name.Load = true;
        loadSpan.ConfigurationItem.Name.Load = true;
        loadSpan.PurchaseTemplate.Name.Load = true;
        loadSpan.Children.LoadAllProperties();
        loadSpan.Children.ChangeTemplate.Name.Load = true;
        loadSpan.Children.ConfigurationItem.Name.Load = true;
        loadSpan.Children.PurchaseTemplate.Name.Load = true;        
        sce = Fenvolia.cSupport.Services.ServiceCatalogEntryService.Get(base.Identifier, loadSpan);
      }
      else
      {
        sce = this;
      }
      // Example: a new root with MadeUpId 1 has a temporary child with MadeUpId 2. Searching for 2
      // fails here on the root and recurses into the child, whose own check returns it; the loop
      // below then returns it.
      if (sce.ActiveId == id)
      {
        return sce;
      }
      foreach (var child in sce.TemporaryChildren)
      {
        var sceFromHier = child.GetEntryFromHierarchyById(id);
        // On a miss, the recursive call returns the child itself, so ActiveId is checked again
        // before the result is accepted.
        if (sceFromHier.ActiveId == id)
        {
          return sceFromHier;
        }
      }
      return sce;
    }

    /// <summary>
    /// Appends to the caller's collection each descendant that has a persisted change or purchase
    /// template, is not a radio button and is not in its own parent's Dependencies. Recursion stops
    /// at radio-button entries, so their whole subtrees are skipped.
    /// </summary>
    public void GetDescendents(Fenvolia.cSupport.Entities.Collections.ServiceCatalogEntryCollection descendents)
    {
      // The flags are raised before Children is first read because the Children getter calls
      // ServiceCatalogEntryService.Fill only while the Children state is NotLoaded. Once the state
      // has left NotLoaded, Children is returned without another Fill.
      LoadSpan.LoadAllProperties();
      LoadSpan.ChangeTemplate.Name.Load = true;
      LoadSpan.ConfigurationItem.Name.Load = true;
      LoadSpan.PurchaseTemplate.Name.Load = true;

      // Dependencies get their names and template names flagged, which are the fields
      // DependencyStrings reads. Dependents get only their names.
      LoadSpan.Dependencies.Name.Load = true;
      LoadSpan.Dependencies.ChangeTemplate.Name.Load = true;
      LoadSpan.Dependencies.PurchaseTemplate.Name.Load = true;

      LoadSpan.Dependents.Name.Load = true;

      // The same properties are flagged on the Children span, one level down.
      LoadSpan.Children.LoadAllProperties();
      LoadSpan.Children.ChangeTemplate.Name.Load = true;
      LoadSpan.Children.ConfigurationItem.Name.Load = true;
      LoadSpan.Children.PurchaseTemplate.Name.Load = true;
      LoadSpan.Children.Dependencies.Name.Load = true;
      LoadSpan.Children.Dependencies.ChangeTemplate.Name.Load = true;
      LoadSpan.Children.Dependencies.PurchaseTemplate.Name.Load = true;
      LoadSpan.Children.Dependents.Name.Load = true;

      foreach (Fenvolia.cSupport.Entities.ServiceCatalogEntry sce in Children)
      {
        // An entry without any persisted template is not added, but its children are still visited
        // unless it is a radio button.
        if (!sce.ChangeTemplate.IsNew || !sce.PurchaseTemplate.IsNew)
        {
          if (!sce.IsRadioButton)
          {
            // Matches by ActiveId against this entry's own Dependencies, so a child this entry
            // depends on is left out. Dependencies may load lazily on its first read here.
            if (Dependencies.Find(sc => sc.ActiveId == sce.ActiveId) == null)
            {
              descendents.Add(sce);
            }
          }
        }
        // Recursion happens whether or not the child itself was added.
        if (!sce.IsRadioButton)
        {
          sce.GetDescendents(descendents);
        }
      }
    }

    public string DisplayName => Name;

    /// <summary>
    /// Serializable product line built from a TemplateProduct. Quantity is divided by 60 for both
    /// display and pricing.
    /// </summary>
    [Serializable]
    public class ServiceCatalogEntryProduct
    {
      private int _serviceCatalogEntryId = 0;
      public int ServiceCatalogEntryId
      {
        get { return _serviceCatalogEntryId; }
        set { _serviceCatalogEntryId = value; }
      }

      private int _templateProductId = 0;
      public int TemplateProductId
      {
        get { return _templateProductId; }
        set { _templateProductId = value; }
      }

      private string _productName = string.Empty;
      public string ProductName
      {
        get { return _productName; }
        set { _productName = value; }
      }

      private bool _allowPartialQuantities = false;
      public bool AllowPartialQuantities
      {
        get { return _allowPartialQuantities; }
        set { _allowPartialQuantities = value; }
      }

      private int _quantity = 0;
      public int Quantity
      {
        get { return _quantity; }
        set { _quantity = value; }
      }

      public string QuantityConverted
      {
        get
        {
          if (AllowPartialQuantities)
          {
            // Quantity 100 gives 1.6667, shown as "1.67" when partial quantities are allowed and
            // "2" otherwise. Dividing by 60.0 keeps the integer division from truncating.
            return string.Format("{0:0.00}", Quantity / 60.0);
          }
          else
          {
            return string.Format("{0:0}", Quantity / 60.0);
          }
        }
      }

      private decimal _rate = 0M;
      public decimal Rate
      {
        get { return _rate; }
        set { _rate = value; }
      }

      public decimal TotalAmount
      {
        // Rate times Quantity/60 in decimal. For example, Rate 30 and Quantity 90 give 30 * 1.5 =
        // 45.
        get { return Convert.ToDecimal(Rate * (Quantity / 60.0M)); }
      }

      private string _vendorName = string.Empty;
      public string VendorName
      {
        get { return _vendorName; }
        set { _vendorName = value; }
      }

      private string _assetTypeName = string.Empty;
      public string AssetTypeName
      {
        get { return _assetTypeName; }
        set { _assetTypeName = value; }
      }

      private DateTime? _expected = null;
      public DateTime? Expected
      {
        get { return _expected; }
        set { _expected = value; }
      }

      private DateTime? _delivery = null;
      public DateTime? Delivery
      {
        get { return _delivery; }
        set { _delivery = value; }
      }

      private string _description = string.Empty;
      public string Description
      {
        get { return _description; }
        set { _description = value; }
      }

      private string _comments = string.Empty;
      public string Comments
      {
        get { return _comments; }
        set { _comments = value; }
      }

      public ServiceCatalogEntryProduct()
      {
      }

      /// <summary>
      /// Copies product details from the template product and its VendorProduct.
      /// ServiceCatalogEntryId is left at 0.
      /// </summary>
      public ServiceCatalogEntryProduct(Entities.TemplateProduct templateProduct)
      {
        TemplateProductId = templateProduct.Identifier;
        ProductName = templateProduct.VendorProduct.ProductName;
        AllowPartialQuantities = templateProduct.VendorProduct.AllowPartialQuantities;
        Quantity = templateProduct.Quantity;
        Rate = templateProduct.Rate;
        AssetTypeName = templateProduct.VendorProduct.AssetTypeName;
        VendorName = templateProduct.VendorProduct.VendorNameAndType;
        Description = templateProduct.VendorProduct.ProductDescription;
        Comments = templateProduct.Comments;

        // Delivery and expected dates are the current local time plus the interval in hours. They
        // are set only for a positive interval and otherwise stay null; an interval of 48 gives
        // two days from now.
        if (templateProduct.DeliveryDateInterval > 0)
        {
          Delivery = DateTime.Now.AddHours(Convert.ToDouble(templateProduct.DeliveryDateInterval));
        }
        if (templateProduct.ExpectedDateInterval > 0)
        {
          Expected = DateTime.Now.AddHours(Convert.ToDouble(templateProduct.ExpectedDateInterval));
        }
      }
    }

    /// <summary>
    /// Pairs a work item with a built catalog entry and holds no other logic.
    /// </summary>
    public class ServiceCatalogHelper
    {
      private IWorkItem _workItem;
      public IWorkItem WorkItem
      {
        get { return _workItem; }
        set { _workItem = value; }
      }

      private BuiltServiceCatalogEntry _builtEntry;
      public BuiltServiceCatalogEntry BuiltEntry
      {
        get { return _builtEntry; }
        set { _builtEntry = value; }
      }

      public ServiceCatalogHelper()
      {
      }

      public ServiceCatalogHelper(IWorkItem workItem, BuiltServiceCatalogEntry builtEntry)
      {
        WorkItem = workItem;
        BuiltEntry = builtEntry;
      }
    }
    #endregion
  }
}

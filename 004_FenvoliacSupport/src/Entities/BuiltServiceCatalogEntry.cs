/*
 * BuiltServiceCatalogEntry extends the generated base entity with three lazily loaded relationship
 * collections (Children, Dependencies, Dependents), plain lists that carry UI and build data, and
 * a conversion from the web-service form of the entity. Each collection getter calls
 * BuiltServiceCatalogEntryService.Fill the first time it is read on a persisted entry whose
 * sub-span is still Unloaded. Each collection is then bound to the matching sub-span of the
 * entry's LoadSpan, so load state is tracked in one place. The explicit conversion builds related
 * entities as id-only shells with chosen load spans and converts nested collections by recursing
 * through itself. GetEntryFromHierarchyByServiceCatalogEntry walks the Children tree depth-first.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml.Serialization;

using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.Data;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
  /// <summary>
  /// Represents an entry in a service catalog that has been selected to be built for an entity.
  /// </summary>
  public class BuiltServiceCatalogEntry : Generated.BuiltServiceCatalogEntryBase
  {
    #region Fields
    /// <summary>
    /// These stay null until the matching getter first runs or a setter assigns them. Once
    /// attached, each collection uses the entry's own Children, Dependencies or Dependents sub-span
    /// as its LoadSpan.
    /// </summary>
    protected Collections.BuiltServiceCatalogEntryCollection children;
    protected Collections.BuiltServiceCatalogEntryCollection dependencies;
    protected Collections.BuiltServiceCatalogEntryCollection dependents;
    /// <summary>
    /// Compared with ServiceCatalogEntry.Identifier by GetEntryFromHierarchyByServiceCatalogEntry.
    /// It is set only through its property and is not part of the load-span tracking.
    /// </summary>
    protected int serviceCatalogEntryId;
    /// <summary>
    /// These flags are plain values with no load-span state. TreeValue does not read them; it works
    /// from the Change and Purchase entities instead.
    /// </summary>
    private bool _isChange;
    private bool _isPurchase;
    private int _templateIdentifier;
    /// <summary>
    /// This list starts empty, so the getter returns null only after null has been assigned through
    /// the setter.
    /// </summary>
    private List<ServiceCatalogEntry.ServiceCatalogEntryProduct> _serviceCatalogEntryProducts = new List<ServiceCatalogEntry.ServiceCatalogEntryProduct>();
    #endregion

    #region Properties

    #region Children
    /// <summary>
    /// Hides the base Children. For a persisted entry that is not in the middle of loading, the
    /// getter calls Fill while the Children sub-span is Unloaded. It then guarantees a non-null
    /// collection.
    /// </summary>
    public new Collections.BuiltServiceCatalogEntryCollection Children
    {
      get
      {
        if (!IsLoading && !IsNew)
        {
          if (this.LoadSpan.Children.State == LoadSpans.LoadSpanState.Unloaded)
          {
            // LogLazyLoad runs only when Children was not already requested on the span. Load is
            // set to true before Fill so the request is recorded on the span that Fill reaches
            // through this entry.
            if (!LoadSpan.Children.Load)
            {
              LogLazyLoad();

              LoadSpan.Children.Load = true;
            }

            Services.BuiltServiceCatalogEntryService.Fill(this);
          }
        }

        // This covers new entries and cases where loading left no collection. The empty
        // collection's span is merged into ours first, and then replaced by our Children sub-span,
        // so the entry and the collection share a single state.
        if (children == null)
        {
          children = new Collections.BuiltServiceCatalogEntryCollection();
          this.LoadSpan.Children.Merge(children.LoadSpan);
          children.LoadSpan = this.LoadSpan.Children;
          children.IsListItemsReadOnly = true;

          if (IsReadOnly)
          {
            children.IsReadOnly = true;
          }
        }

        return children;
      }
      // VerifyIsEditable runs first, so a read-only entry is rejected before any state changes.
      // Values assigned during loading mark the span Loaded. Outside loading, the span becomes
      // Dirty when it was Unloaded or when the value differs by !=. For example, assigning the
      // collection already held after a load leaves the state unchanged.
      set
      {
        VerifyIsEditable();
        Collections.BuiltServiceCatalogEntryCollection newval = value;

        if (IsLoading)
        {
          LoadSpan.Children.SetState(LoadSpans.LoadSpanState.Loaded);
        }
        else
        {
          if (LoadSpan.Children.State == LoadSpans.LoadSpanState.Unloaded || children != newval)
          {
            LoadSpan.Children.SetState(LoadSpans.LoadSpanState.Dirty);
          }
        }

        children = newval;

        if (children != null)
        {
          // The collection is re-bound only when it does not already use our sub-span. Its
          // previous span is merged in before being replaced, so its state is kept.
          if (children.LoadSpan != LoadSpan.Children)
          {
            LoadSpan.Children.Merge(children.LoadSpan);
            children.LoadSpan = LoadSpan.Children;
          }

          children.IsListItemsReadOnly = true;

          if (IsReadOnly)
          {
            children.IsReadOnly = true;
          }
        }
      }
    }
    #endregion

    /// <summary>
    /// This reads Identifier from the base Parent property, so it reflects whatever Parent
    /// currently holds.
    /// </summary>
    public int ParentID
    {
      get { return Parent.Identifier; }
    }

    
    /// <summary>
    /// The status is chosen by the first match in a fixed order: a non-new Change, Purchase,
    /// ChangeTemplate or PurchaseTemplate, then a placeholder, then a non-empty Link, and otherwise
    /// "IsDeleted". The next five fields come from Change when Change is not new. Otherwise they
    /// come from Purchase, even when Purchase is also new, for example for a placeholder.
    /// </summary>
    public string TreeValue {
      get
      {
        string strMyStatus = String.Empty;

        if (! this.Change.IsNew)
          strMyStatus = "IsChange";
        else if (!this.Purchase.IsNew)
          strMyStatus = "IsPurchase";
        else if (!this.ChangeTemplate.IsNew)
          strMyStatus = "IsChangeDependent";
        else if (!this.PurchaseTemplate.IsNew)
          strMyStatus = "IsPurchaseDependent";
        else if (this.IsPlaceHolder)
          strMyStatus = "IsPlaceHolder";
        else if (!String.IsNullOrEmpty(this.Link))
          strMyStatus = "IsLink";
        else
          strMyStatus = "IsDeleted";

        // This produces seven fields separated by ":|:" in this order: status, identifier, number,
        // status label, status type as an int, total time worked, and link. For example, a non-new
        // Change with identifier 42 yields "IsChange:|:42:|:…".
        return string.Format("{0}:|:{1}:|:{2}:|:{3}:|:{4}:|:{5}:|:{6}",
          strMyStatus,
          !this.Change.IsNew ? this.Change.Identifier : this.Purchase.Identifier,
          !this.Change.IsNew ? this.Change.Number : this.Purchase.Number,
          !this.Change.IsNew ? this.Change.Status.Label : this.Purchase.Status.Label,
          !this.Change.IsNew ? (int)this.Change.Status.Type : (int)this.Purchase.Status.Type,
          !this.Change.IsNew ? this.Change.TotalTimeWorked: this.Purchase.TotalTimeWorked,
          !String.IsNullOrEmpty(this.Link) ? this.Link : string.Empty);
      }
     }

    /// <summary>
    /// This works the same way as Children but uses the Dependencies sub-span. It also calls Fill
    /// only while that sub-span is Unloaded on a persisted entry that is not loading.
    /// </summary>
    public new Collections.BuiltServiceCatalogEntryCollection Dependencies
    {
      get
      {
        if (!IsLoading && !IsNew)
        {
          if (this.LoadSpan.Dependencies.State == LoadSpans.LoadSpanState.Unloaded)
          {
            if (!LoadSpan.Dependencies.Load)
            {
              LogLazyLoad();

              LoadSpan.Dependencies.Load = true;
            }

            Services.BuiltServiceCatalogEntryService.Fill(this);
          }
        }

        if (dependencies == null)
        {
          dependencies = new Collections.BuiltServiceCatalogEntryCollection();
          this.LoadSpan.Dependencies.Merge(dependencies.LoadSpan);
          dependencies.LoadSpan = this.LoadSpan.Dependencies;
          dependencies.IsListItemsReadOnly = true;

          if (IsReadOnly)
          {
            dependencies.IsReadOnly = true;
          }
        }

        return dependencies;
      }
      // The state rules match the Children setter: Loaded during loading, and Dirty when
      // previously Unloaded or when the value differs by !=.
      set
      {
        VerifyIsEditable();
        Collections.BuiltServiceCatalogEntryCollection newval = value;

        if (IsLoading)
        {
          LoadSpan.Dependencies.SetState(LoadSpans.LoadSpanState.Loaded);
        }
        else
        {
          if (LoadSpan.Dependencies.State == LoadSpans.LoadSpanState.Unloaded || dependencies != newval)
          {
            LoadSpan.Dependencies.SetState(LoadSpans.LoadSpanState.Dirty);
          }
        }

        dependencies = newval;

        if (dependencies != null)
        {
          if (dependencies.LoadSpan != LoadSpan.Dependencies)
          {
            LoadSpan.Dependencies.Merge(dependencies.LoadSpan);
            dependencies.LoadSpan = LoadSpan.Dependencies;
          }

          dependencies.IsListItemsReadOnly = true;

          if (IsReadOnly)
          {
            dependencies.IsReadOnly = true;
          }
        }
      }
    }

    /// <summary>
    /// This works the same way as Children but uses the Dependents sub-span, with the same lazy
    /// Fill, read-only propagation and span binding.
    /// </summary>
    public new Collections.BuiltServiceCatalogEntryCollection Dependents
    {
      get
      {
        if (!IsLoading && !IsNew)
        {
          if (this.LoadSpan.Dependents.State == LoadSpans.LoadSpanState.Unloaded)
          {
            if (!LoadSpan.Dependents.Load)
            {
              LogLazyLoad();

              LoadSpan.Dependents.Load = true;
            }

            Services.BuiltServiceCatalogEntryService.Fill(this);
          }
        }

        if (dependents == null)
        {
          dependents = new Collections.BuiltServiceCatalogEntryCollection();
          this.LoadSpan.Dependents.Merge(dependents.LoadSpan);
          dependents.LoadSpan = this.LoadSpan.Dependents;
          dependents.IsListItemsReadOnly = true;

          if (IsReadOnly)
          {
            dependents.IsReadOnly = true;
          }
        }

        return dependents;
      }
      // The state rules match the Children setter, and span merging happens only when the assigned
      // collection uses a different span.
      set
      {
        VerifyIsEditable();
        Collections.BuiltServiceCatalogEntryCollection newval = value;

        if (IsLoading)
        {
          LoadSpan.Dependents.SetState(LoadSpans.LoadSpanState.Loaded);
        }
        else
        {
          if (LoadSpan.Dependents.State == LoadSpans.LoadSpanState.Unloaded || dependents != newval)
          {
            LoadSpan.Dependents.SetState(LoadSpans.LoadSpanState.Dirty);
          }
        }

        dependents = newval;

        if (dependents != null)
        {
          if (dependents.LoadSpan != LoadSpan.Dependents)
          {
            LoadSpan.Dependents.Merge(dependents.LoadSpan);
            dependents.LoadSpan = LoadSpan.Dependents;
          }

          dependents.IsListItemsReadOnly = true;

          if (IsReadOnly)
          {
            dependents.IsReadOnly = true;
          }
        }
      }
    }

    /// <summary>
    /// This plain list has no load-span tracking or lazy loading. The explicit conversion does not
    /// fill it.
    /// </summary>
    public List<ServiceCatalogEntry.ServiceCatalogEntryProduct> ServiceCatalogEntryProducts
    {
      get { return _serviceCatalogEntryProducts; }
      set { _serviceCatalogEntryProducts = value; }
    }

    public bool IsChange
    {
      get { return _isChange; }
      set { _isChange = value; }
    }

    public bool IsPurchase
    {
      get { return _isPurchase; }
      set { _isPurchase = value; }
    }

    public int TemplateIdentifier
    {
      get { return _templateIdentifier; }
      set{ _templateIdentifier = value; }
    }

    /// <summary>
    /// This list is separate from the lazily loaded Children collection. Nothing in this class
    /// keeps the two in step.
    /// </summary>
    private List<BuiltServiceCatalogEntry> _childrenList = new List<BuiltServiceCatalogEntry> ();

    public List<BuiltServiceCatalogEntry> ChildrenList
    {
      get { return _childrenList; }
      set { _childrenList = value; }
    }

    private List<Services.CustomField> _customFields = new List<Services.CustomField>();

    public List<Services.CustomField> CustomFields
    {
      get { return _customFields; }
      set { _customFields = value; }
    }

    /// <summary>
    /// This holds id-only ServiceCatalogEntry objects. It is filled by
    /// SetServiceCatalogEntryDependencies or replaced by the explicit conversion.
    /// </summary>
    private List<ServiceCatalogEntry> _serviceCatalogEntryDependencies = new List<ServiceCatalogEntry> ();

    public List<ServiceCatalogEntry> ServiceCatalogEntryDependencies
    {
      get { return _serviceCatalogEntryDependencies; }
      set { _serviceCatalogEntryDependencies = value; }
    }

    /// <summary>
    /// This appends to the existing list without clearing it, so calling it twice with "3:7" adds
    /// four entries. A null or empty string leaves the list unchanged.
    /// </summary>
    public void SetServiceCatalogEntryDependencies(string ids)
    {
      if (!String.IsNullOrEmpty(ids))
      {
        // Splitting "3:7" gives "3" and "7". An empty segment, as in "3::7" or a trailing colon,
        // makes Int32.Parse throw a FormatException partway through, after earlier ids have
        // already been added.
        string[] arrSCEDependents = ids.Split(":".ToCharArray());

        ServiceCatalogEntryLoadSpan lsDependency = new ServiceCatalogEntryLoadSpan();

        foreach (string s in arrSCEDependents)
        {
          ServiceCatalogEntryDependencies.Add(new ServiceCatalogEntry(Int32.Parse(s)));
        }
      }
    }

    public int ServiceCatalogEntryId
    {
      get { return serviceCatalogEntryId; }
      set { serviceCatalogEntryId = value; }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="BuiltServiceCatalogEntry"/> class.
    /// </summary>
    public BuiltServiceCatalogEntry() : base(0)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BuiltServiceCatalogEntry"/> class.
    /// </summary>
    /// <param name="identifier">The unique identifier for this entity.</param>
    public BuiltServiceCatalogEntry(int identifier) : base(identifier, new BuiltServiceCatalogEntryLoadSpan(false))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BuiltServiceCatalogEntry"/> class.
    /// </summary>
    /// <param name="identifier">The unique identifier for this entity.</param>
    /// <param name="builtServiceCatalogEntryLoadSpan">The load span.</param>
    public BuiltServiceCatalogEntry(int identifier, BuiltServiceCatalogEntryLoadSpan builtServiceCatalogEntryLoadSpan)
      : base(identifier, builtServiceCatalogEntryLoadSpan)
    {
    }

    #endregion

    #region Object Conversion
    /// <summary>
    /// Scalar fields are copied directly. Each related entity is created only when the source
    /// reference is non-null and has an identifier above zero. Otherwise the base default is left
    /// in place. Nested collections are converted by casting each element, which calls this
    /// operator again, so a deep tree is converted depth-first.
    /// </summary>
    public static explicit operator BuiltServiceCatalogEntry(WebServices.Entities.BuiltServiceCatalogEntry webServiceBuiltServiceCatalogEntry)
    {
      BuiltServiceCatalogEntry builtServiceCatalogEntry = new BuiltServiceCatalogEntry(webServiceBuiltServiceCatalogEntry.Identifier);

      builtServiceCatalogEntry.Name = webServiceBuiltServiceCatalogEntry.Name;
      builtServiceCatalogEntry.AssociatedCost = webServiceBuiltServiceCatalogEntry.AssociatedCost;
      builtServiceCatalogEntry.IsPlaceHolder = webServiceBuiltServiceCatalogEntry.IsPlaceHolder;
      builtServiceCatalogEntry.SelectedTemplateProductIds = webServiceBuiltServiceCatalogEntry.SelectedTemplateProductIds;
      builtServiceCatalogEntry.Link = webServiceBuiltServiceCatalogEntry.Link;

      // This load span asks only for the listed Change fields on the shell built from the
      // identifier.
      if (webServiceBuiltServiceCatalogEntry.Change != null && webServiceBuiltServiceCatalogEntry.Change.Identifier > 0)
      {
        ChangeLoadSpan changeLoadSpan = new ChangeLoadSpan(false);
        changeLoadSpan.Number.Load = true;
        changeLoadSpan.CreatedDate.Load = true;
        changeLoadSpan.ModifiedDate.Load = true;
        changeLoadSpan.ClosedDate.Load = true;
        changeLoadSpan.AuthorizationDate.Load = true;
        changeLoadSpan.ScheduleImplementationDate.Load = true;
        changeLoadSpan.ActualImplementationDate.Load = true;
        changeLoadSpan.ReviewDate.Load = true;
        changeLoadSpan.DueDate.Load = true;
        changeLoadSpan.Reason.Load = true;
        changeLoadSpan.Description.Load = true;
        changeLoadSpan.Results.Load = true;
        changeLoadSpan.CustomNumber.Load = true;
        changeLoadSpan.ChangeType.Load = true;
        changeLoadSpan.Customer.Load = true;
        changeLoadSpan.Category.Load = true;
        changeLoadSpan.Status.Load = true;
        changeLoadSpan.SourceIncident.Load = true;
        changeLoadSpan.SourceProblem.Load = true;
        changeLoadSpan.SourcePurchase.Load = true;
        changeLoadSpan.Impact.Load = true;
        changeLoadSpan.Urgency.Load = true;
        changeLoadSpan.ServiceContract.Load = true;
        changeLoadSpan.Attachments.Load = true;

        builtServiceCatalogEntry.Change = new Change(webServiceBuiltServiceCatalogEntry.Change.Identifier, changeLoadSpan);
      }

      if (webServiceBuiltServiceCatalogEntry.Purchase != null && webServiceBuiltServiceCatalogEntry.Purchase.Identifier > 0)
      {
        PurchaseLoadSpan purchaseLoadSpan = new PurchaseLoadSpan(false);
        purchaseLoadSpan.Number.Load = true;
        purchaseLoadSpan.CreatedDate.Load = true;
        purchaseLoadSpan.ModifiedDate.Load = true;
        purchaseLoadSpan.ClosedDate.Load = true;
        purchaseLoadSpan.ShortDescription.Load = true;
        purchaseLoadSpan.RequestNumber.Load = true;
        purchaseLoadSpan.Comments.Load = true;
        purchaseLoadSpan.CustomNumber.Load = true;
        purchaseLoadSpan.Status.Load = true;
        purchaseLoadSpan.CustomerRequestedBy.Load = true;
        purchaseLoadSpan.CustomerRecipient.Load = true;
        purchaseLoadSpan.CustomerBillTo.Load = true;
        purchaseLoadSpan.CostCenter.Load = true;
        purchaseLoadSpan.JobFunction.Load = true;
        purchaseLoadSpan.SourceIncident.Load = true;
        purchaseLoadSpan.SourceProblem.Load = true;
        purchaseLoadSpan.SourceChange.Load = true;
        purchaseLoadSpan.SourceAsset.Load = true;
        purchaseLoadSpan.Attachments.Load = true;
        purchaseLoadSpan.PurchaseProducts.Load = true;
        purchaseLoadSpan.Assets.Load = true;

        builtServiceCatalogEntry.Purchase = new Purchase(webServiceBuiltServiceCatalogEntry.Purchase.Identifier, purchaseLoadSpan);
      }

      // Only Name is requested for the service catalog.
      if (webServiceBuiltServiceCatalogEntry.ServiceCatalog != null && webServiceBuiltServiceCatalogEntry.ServiceCatalog.Identifier > 0)
      {
        ServiceCatalogLoadSpan serviceCatalogLoadSpan = new ServiceCatalogLoadSpan(false);
        serviceCatalogLoadSpan.Name.Load = true;

        builtServiceCatalogEntry.ServiceCatalog = new ServiceCatalog(webServiceBuiltServiceCatalogEntry.ServiceCatalog.Identifier, serviceCatalogLoadSpan);
      }

      if (webServiceBuiltServiceCatalogEntry.Parent != null && webServiceBuiltServiceCatalogEntry.Parent.Identifier > 0)
      {
        // The parent's span requests Children among other fields, so reading the parent's Children
        // can be served from the requested load.
        BuiltServiceCatalogEntryLoadSpan builtServiceCatalogEntryLoadSpan = new BuiltServiceCatalogEntryLoadSpan(false);
        builtServiceCatalogEntryLoadSpan.Name.Load = true;
        builtServiceCatalogEntryLoadSpan.Change.Load = true;
        builtServiceCatalogEntryLoadSpan.Purchase.Load = true;
        builtServiceCatalogEntryLoadSpan.ServiceCatalog.Load = true;
        builtServiceCatalogEntryLoadSpan.Parent.Load = true;
        builtServiceCatalogEntryLoadSpan.ConfigurationItem.Load = true;
        builtServiceCatalogEntryLoadSpan.Children.Load = true;

        builtServiceCatalogEntry.Parent = new BuiltServiceCatalogEntry(webServiceBuiltServiceCatalogEntry.Parent.Identifier, builtServiceCatalogEntryLoadSpan);
      }

      if (webServiceBuiltServiceCatalogEntry.ConfigurationItem != null && webServiceBuiltServiceCatalogEntry.ConfigurationItem.Identifier > 0)
      {
        ConfigurationItemLoadSpan configurationItemLoadSpan = new ConfigurationItemLoadSpan(false);
        configurationItemLoadSpan.Name.Load = true;
        configurationItemLoadSpan.Description.Load = true;
        configurationItemLoadSpan.Type.Load = true;

        builtServiceCatalogEntry.ConfigurationItem = new ConfigurationItem(webServiceBuiltServiceCatalogEntry.ConfigurationItem.Identifier, configurationItemLoadSpan);
      }

      //SOAP
      // Children
      if (webServiceBuiltServiceCatalogEntry.Children != null && webServiceBuiltServiceCatalogEntry.Children.Count > 0)
      {
        // This assignment goes through the Children setter. The Children sub-span therefore
        // becomes Loaded or Dirty depending on IsLoading, and the later getter call does not take
        // the Unloaded path.
        builtServiceCatalogEntry.Children = new BuiltServiceCatalogEntryCollection();

        // Add the built service catalog entries
        foreach (WebServices.Entities.BuiltServiceCatalogEntry builtServiceCatalogEntry1 in webServiceBuiltServiceCatalogEntry.Children)
        {
          // The cast calls this operator recursively for each child, including that child's own
          // Children, Dependencies and Dependents.
          builtServiceCatalogEntry.Children.Add((BuiltServiceCatalogEntry)builtServiceCatalogEntry1);
        }
      }

      // Dependencies
      if (webServiceBuiltServiceCatalogEntry.Dependencies != null && webServiceBuiltServiceCatalogEntry.Dependencies.Count > 0)
      {
        builtServiceCatalogEntry.Dependencies = new BuiltServiceCatalogEntryCollection();

        // Add the built service catalog entries
        foreach (WebServices.Entities.BuiltServiceCatalogEntry builtServiceCatalogEntry1 in webServiceBuiltServiceCatalogEntry.Dependencies)
        {
          builtServiceCatalogEntry.Dependencies.Add((BuiltServiceCatalogEntry)builtServiceCatalogEntry1);
        }
      }

      // Dependents
      if (webServiceBuiltServiceCatalogEntry.Dependents != null && webServiceBuiltServiceCatalogEntry.Dependents.Count > 0)
      {
        builtServiceCatalogEntry.Dependents = new BuiltServiceCatalogEntryCollection();

        // Add the built service catalog entries
        foreach (WebServices.Entities.BuiltServiceCatalogEntry builtServiceCatalogEntry1 in webServiceBuiltServiceCatalogEntry.Dependents)
        {
          builtServiceCatalogEntry.Dependents.Add((BuiltServiceCatalogEntry)builtServiceCatalogEntry1);
        }
      }

      // This replaces the list rather than appending to it. Each web-service entry contributes
      // only its Identifier.
      if (webServiceBuiltServiceCatalogEntry.ServiceCatalogEntryDependencies != null && webServiceBuiltServiceCatalogEntry.ServiceCatalogEntryDependencies.Count > 0)
      {
        builtServiceCatalogEntry.ServiceCatalogEntryDependencies = new List<ServiceCatalogEntry>();

        foreach (WebServices.Entities.ServiceCatalogEntry serviceCatalogEntry in webServiceBuiltServiceCatalogEntry.ServiceCatalogEntryDependencies)
        {
          builtServiceCatalogEntry.ServiceCatalogEntryDependencies.Add(new ServiceCatalogEntry(serviceCatalogEntry.Identifier));
        }
      }

      return builtServiceCatalogEntry;
    }
    #endregion

    #region Internal methods
    /// <summary>
    /// The base runs first, then read-only is pushed to the collections that already exist. A
    /// collection created later picks up IsReadOnly in its getter.
    /// </summary>
    internal override void SetReadOnly()
    {
      base.SetReadOnly();

      if (this.children != null)
      {
        children.IsReadOnly = true;
      }

      if (this.dependencies != null)
      {
        dependencies.IsReadOnly = true;
      }

      if (this.dependents != null)
      {
        dependents.IsReadOnly = true;
      }
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Searches this entry and its descendants for the entry built from the given service catalog entry.
    /// </summary>
    /// <param name="sce">The service catalog entry to look for.</param>
    /// <returns>The matching entry, or this entry when none matches.</returns>
    public BuiltServiceCatalogEntry GetEntryFromHierarchyByServiceCatalogEntry(ServiceCatalogEntry sce)
    {
      // We must make sure children are loaded
      this.LoadSpan.Children.Load = true;

      // Stop recursing once the matching entry is found
      if (this.ServiceCatalogEntryId == sce.Identifier)
      {
        // The cast always succeeds because this is already a BuiltServiceCatalogEntry.
        return this as BuiltServiceCatalogEntry;
      }

      // Reading Children can trigger Fill through the lazy getter. Each recursive call returns
      // either a match or the child itself, so the result is checked again. For example, with root
      // 1 → child 2 → grandchild 5 and a search for 5, the grandchild returns itself, then child 2
      // returns 5, and the root returns 5. The first match in child order wins.
      foreach (BuiltServiceCatalogEntry entry in this.Children)
      {
        BuiltServiceCatalogEntry bsce = entry.GetEntryFromHierarchyByServiceCatalogEntry(sce);

        if (bsce.ServiceCatalogEntryId == sce.Identifier)
        {
          return bsce;
        }
      }

      // Because a miss also returns this entry, callers must compare ServiceCatalogEntryId with
      // the sought identifier to tell a miss from a match.
      return this as BuiltServiceCatalogEntry;
    }

    /// <summary>
    /// Returns the name of the entity.
    /// </summary>
    /// <returns>The name of the entity.</returns>
    public override string ToString()
    {
      return Name;
    }


    /// <summary>
    /// Equality uses Identifier alone. For example, two unsaved entries that both have identifier 0
    /// compare equal.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (obj is BuiltServiceCatalogEntry)
      {
        return (obj as BuiltServiceCatalogEntry).Identifier == Identifier;
      }

      return false;
    }
    #endregion
  }
}

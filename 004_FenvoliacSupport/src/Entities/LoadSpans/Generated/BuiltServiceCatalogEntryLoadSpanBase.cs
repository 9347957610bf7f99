/*
 * Describes which fields and related entities of a BuiltServiceCatalogEntry should be fetched, as
 * a tree of load flags. Each simple field is a LoadSpanProperty, and each related entity is its
 * own nested load span. Each member is created the first time its getter runs, with this span as
 * its owner. The copy constructor, LoadProperties, IsBaseDirty, Merge and LoadAllProperties all
 * walk the same twelve members in the same order. BuiltServiceCatalogEntryLoadSpan calls base
 * Merge and LoadAllProperties first, then handles its own extra members. Reading LoadProperties,
 * IsBaseDirty or any member's Load fills in every member it reaches that was still null.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    using System;
    using System.Security;

    /// <summary>
    /// The auto-generated LoadSpan base class for the BuiltServiceCatalogEntry entity.
    /// </summary>
	public abstract class BuiltServiceCatalogEntryLoadSpanBase : LoadSpanBase
	{
		/// <summary>
		/// Backing fields stay null until their getter runs or the copy constructor fills them, so
		/// a null field only means "not touched yet".
		/// </summary>
		private LoadSpanProperty name;
		private LoadSpanProperty associatedCost;
		private LoadSpanProperty isPlaceHolder;
		private LoadSpanProperty selectedTemplateProductIds;
		private LoadSpanProperty link;
		/// <summary>
		/// Each nested span holds its own tree of flags for that related entity and can be extended
		/// independently of this one.
		/// </summary>
		private ChangeLoadSpan change;
		private PurchaseLoadSpan purchase;
		private ServiceCatalogLoadSpan serviceCatalog;
		/// <summary>
		/// Parent has the same derived type as this span, so entries nest inside entries. Creating
		/// members lazily keeps construction from recursing without end.
		/// </summary>
		private BuiltServiceCatalogEntryLoadSpan parent;
		private ConfigurationItemLoadSpan configurationItem;
		private ChangeTemplateLoadSpan changeTemplate;
		private PurchaseTemplateLoadSpan purchaseTemplate;

		/// <summary>
		/// Copy constructor. Chaining to this(false, null) gives the copy no instantiating span and
		/// no preset flags, so every flag it ends up with comes from the lines below.
		/// </summary>
		protected BuiltServiceCatalogEntryLoadSpanBase(BuiltServiceCatalogEntryLoadSpanBase loadSpan)
			:
				this(false, null)
		{
			// The span's own Load flag and the five simple fields are copied as they are, whether
			// true or false.
			this.Load = loadSpan.Load;
			this.Name.Load = loadSpan.Name.Load;
			this.AssociatedCost.Load = loadSpan.AssociatedCost.Load;
			this.IsPlaceHolder.Load = loadSpan.IsPlaceHolder.Load;
			this.SelectedTemplateProductIds.Load = loadSpan.SelectedTemplateProductIds.Load;
			this.Link.Load = loadSpan.Link.Load;
			// A nested span is deep-copied only when it is requested. Otherwise the field stays
			// null and a fresh, unrequested span appears on later access. Reading loadSpan.Change
			// here creates an empty nested span on the source if it had none.
			if (loadSpan.Change.Load)
			{
				this.change = new ChangeLoadSpan(loadSpan.Change);
			}
			if (loadSpan.Purchase.Load)
			{
				this.purchase = new PurchaseLoadSpan(loadSpan.Purchase);
			}
			if (loadSpan.ServiceCatalog.Load)
			{
				this.serviceCatalog = new ServiceCatalogLoadSpan(loadSpan.ServiceCatalog);
			}
			if (loadSpan.Parent.Load)
			{
				// Copying Parent goes through BuiltServiceCatalogEntryLoadSpan's copy constructor,
				// which calls this one again, so the depth follows the requested chain. For
				// example, entry → parent (Load true) → grandparent (Load false) copies one parent
				// level and leaves that copy's parent null.
				this.parent = new BuiltServiceCatalogEntryLoadSpan(loadSpan.Parent);
			}
			if (loadSpan.ConfigurationItem.Load)
			{
				this.configurationItem = new ConfigurationItemLoadSpan(loadSpan.ConfigurationItem);
			}
			if (loadSpan.ChangeTemplate.Load)
			{
				this.changeTemplate = new ChangeTemplateLoadSpan(loadSpan.ChangeTemplate);
			}
			if (loadSpan.PurchaseTemplate.Load)
			{
				this.purchaseTemplate = new PurchaseTemplateLoadSpan(loadSpan.PurchaseTemplate);
			}
		}

		/// <summary>
		/// Main constructor. It passes both arguments to LoadSpanBase unchanged, and the member
		/// fields stay null.
		/// </summary>
		protected BuiltServiceCatalogEntryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// A LoadSpanProperty representing the Name property 
		/// </summary>
		public LoadSpanProperty Name
		{
			get
			{
				// The first access creates the property with this span as owner. Later calls
				// return that same instance, so flags set through it persist.
				if (this.name == null) 
				{
					this.name = new LoadSpanProperty(this);
				}

				return this.name; 
			}
		}

		/// <summary>
		/// A LoadSpanProperty representing the AssociatedCost property 
		/// </summary>
		public LoadSpanProperty AssociatedCost
		{
			get
			{
				if (this.associatedCost == null) 
				{
					this.associatedCost = new LoadSpanProperty(this);
				}

				return this.associatedCost; 
			}
		}

		/// <summary>
		/// A LoadSpanProperty representing the IsPlaceHolder property 
		/// </summary>
		public LoadSpanProperty IsPlaceHolder
		{
			get
			{
				if (this.isPlaceHolder == null) 
				{
					this.isPlaceHolder = new LoadSpanProperty(this);
				}

				return this.isPlaceHolder; 
			}
		}

		/// <summary>
		/// A LoadSpanProperty representing the SelectedTemplateProductIds property 
		/// </summary>
		public LoadSpanProperty SelectedTemplateProductIds
		{
			get
			{
				if (this.selectedTemplateProductIds == null) 
				{
					this.selectedTemplateProductIds = new LoadSpanProperty(this);
				}

				return this.selectedTemplateProductIds; 
			}
		}

		/// <summary>
		/// A LoadSpanProperty representing the Link property 
		/// </summary>
		public LoadSpanProperty Link
		{
			get
			{
				if (this.link == null) 
				{
					this.link = new LoadSpanProperty(this);
				}

				return this.link; 
			}
		}

		/// <summary>
		/// A LoadSpanProperty representing the Change property 
		/// </summary>
		public ChangeLoadSpan Change
		{
			get
			{
				if (this.change == null)
				{
					// A nested span created here starts with loadAllProperties false and this span
					// as its instantiating span, so none of its fields is requested yet.
					this.change = new ChangeLoadSpan(false, this);
				}

				return this.change;
			}
		}

		/// <summary>
		/// A LoadSpanProperty representing the Purchase property 
		/// </summary>
		public PurchaseLoadSpan Purchase
		{
			get
			{
				if (this.purchase == null)
				{
					this.purchase = new PurchaseLoadSpan(false, this);
				}

				return this.purchase;
			}
		}

		/// <summary>
		/// A LoadSpanProperty representing the ServiceCatalog property 
		/// </summary>
		public ServiceCatalogLoadSpan ServiceCatalog
		{
			get
			{
				if (this.serviceCatalog == null)
				{
					this.serviceCatalog = new ServiceCatalogLoadSpan(false, this);
				}

				return this.serviceCatalog;
			}
		}

		/// <summary>
		/// A LoadSpanProperty representing the Parent property 
		/// </summary>
		public BuiltServiceCatalogEntryLoadSpan Parent
		{
			get
			{
				if (this.parent == null)
				{
					this.parent = new BuiltServiceCatalogEntryLoadSpan(false, this);
				}

				return this.parent;
			}
		}

		/// <summary>
		/// A LoadSpanProperty representing the ConfigurationItem property 
		/// </summary>
		public ConfigurationItemLoadSpan ConfigurationItem
		{
			get
			{
				if (this.configurationItem == null)
				{
					this.configurationItem = new ConfigurationItemLoadSpan(false, this);
				}

				return this.configurationItem;
			}
		}

		/// <summary>
		/// A LoadSpanProperty representing the ChangeTemplate property 
		/// </summary>
		public ChangeTemplateLoadSpan ChangeTemplate
		{
			get
			{
				if (this.changeTemplate == null)
				{
					this.changeTemplate = new ChangeTemplateLoadSpan(false, this);
				}

				return this.changeTemplate;
			}
		}

		/// <summary>
		/// A LoadSpanProperty representing the PurchaseTemplate property 
		/// </summary>
		public PurchaseTemplateLoadSpan PurchaseTemplate
		{
			get
			{
				if (this.purchaseTemplate == null)
				{
					this.purchaseTemplate = new PurchaseTemplateLoadSpan(false, this);
				}

				return this.purchaseTemplate;
			}
		}

		internal virtual bool LoadProperties
		{
			get
			{
				// True when at least one member asks to be loaded. It stops at the first true, but
				// every getter reached before that creates its member. The derived class adds its
				// own members to this result.
				return this.Name.Load || this.AssociatedCost.Load || this.IsPlaceHolder.Load || this.SelectedTemplateProductIds.Load || this.Link.Load || this.Change.Load || this.Purchase.Load || this.ServiceCatalog.Load || this.Parent.Load || this.ConfigurationItem.Load || this.ChangeTemplate.Load || this.PurchaseTemplate.Load;
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				// Dirty when any member's State equals LoadSpanState.Dirty. Only the members are
				// checked, not this span's own state.
				return this.Name.State.Equals(LoadSpanState.Dirty) ||       
                       this.AssociatedCost.State.Equals(LoadSpanState.Dirty) ||       
                       this.IsPlaceHolder.State.Equals(LoadSpanState.Dirty) ||       
                       this.SelectedTemplateProductIds.State.Equals(LoadSpanState.Dirty) ||       
                       this.Link.State.Equals(LoadSpanState.Dirty) ||       
                       this.Change.State.Equals(LoadSpanState.Dirty) ||       
                       this.Purchase.State.Equals(LoadSpanState.Dirty) ||       
                       this.ServiceCatalog.State.Equals(LoadSpanState.Dirty) ||       
                       this.Parent.State.Equals(LoadSpanState.Dirty) ||       
                       this.ConfigurationItem.State.Equals(LoadSpanState.Dirty) ||       
                       this.ChangeTemplate.State.Equals(LoadSpanState.Dirty) ||       
                       this.PurchaseTemplate.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Merges another span's requests into this one, giving their union. For example, Name
		/// false here and true in loadSpan becomes true, while true here and false there stays
		/// true. No load flag is ever cleared by a merge.
		/// </summary>
		internal virtual void Merge(BuiltServiceCatalogEntryLoadSpan loadSpan)
		{
			this.Name.Load = this.Name.Load || loadSpan.Name.Load;
			this.AssociatedCost.Load = this.AssociatedCost.Load || loadSpan.AssociatedCost.Load;
			this.IsPlaceHolder.Load = this.IsPlaceHolder.Load || loadSpan.IsPlaceHolder.Load;
			this.SelectedTemplateProductIds.Load = this.SelectedTemplateProductIds.Load || loadSpan.SelectedTemplateProductIds.Load;
			this.Link.Load = this.Link.Load || loadSpan.Link.Load;
			// Recursion happens only when the incoming side requested that related entity, so an
			// unrequested nested span in loadSpan adds no flags here.
			if (loadSpan.Change.Load)
			{
				this.Change.Merge(loadSpan.Change);
			}
			if (loadSpan.Purchase.Load)
			{
				this.Purchase.Merge(loadSpan.Purchase);
			}
			if (loadSpan.ServiceCatalog.Load)
			{
				this.ServiceCatalog.Merge(loadSpan.ServiceCatalog);
			}
			if (loadSpan.Parent.Load)
			{
				this.Parent.Merge(loadSpan.Parent);
			}
			if (loadSpan.ConfigurationItem.Load)
			{
				this.ConfigurationItem.Merge(loadSpan.ConfigurationItem);
			}
			if (loadSpan.ChangeTemplate.Load)
			{
				this.ChangeTemplate.Merge(loadSpan.ChangeTemplate);
			}
			if (loadSpan.PurchaseTemplate.Load)
			{
				this.PurchaseTemplate.Merge(loadSpan.PurchaseTemplate);
			}
			// States are copied after all load flags and nested merges, for all twelve members
			// whether requested or not. This also creates any member still null on either side.
			this.Name.SetState(loadSpan.Name.State);
			this.AssociatedCost.SetState(loadSpan.AssociatedCost.State);
			this.IsPlaceHolder.SetState(loadSpan.IsPlaceHolder.State);
			this.SelectedTemplateProductIds.SetState(loadSpan.SelectedTemplateProductIds.State);
			this.Link.SetState(loadSpan.Link.State);
			this.Change.SetState(loadSpan.Change.State);
			this.Purchase.SetState(loadSpan.Purchase.State);
			this.ServiceCatalog.SetState(loadSpan.ServiceCatalog.State);
			this.Parent.SetState(loadSpan.Parent.State);
			this.ConfigurationItem.SetState(loadSpan.ConfigurationItem.State);
			this.ChangeTemplate.SetState(loadSpan.ChangeTemplate.State);
			this.PurchaseTemplate.SetState(loadSpan.PurchaseTemplate.State);
		}

        /// <summary>
        /// Sets all the LoadSpan properties of the <see cref="BuiltServiceCatalogEntryLoadSpan"/> to true.
        /// </summary>
        public override void LoadAllProperties()
        { 
			// Sets every member's Load flag. For nested spans only their own flag is set, and
			// their inner fields are not walked by this method.
			this.Name.Load = true;
			this.AssociatedCost.Load = true;
			this.IsPlaceHolder.Load = true;
			this.SelectedTemplateProductIds.Load = true;
			this.Link.Load = true;
			this.Change.Load = true;
			this.Purchase.Load = true;
			this.ServiceCatalog.Load = true;
			this.Parent.Load = true;
			this.ConfigurationItem.Load = true;
			this.ChangeTemplate.Load = true;
			this.PurchaseTemplate.Load = true;
        }
	}
}

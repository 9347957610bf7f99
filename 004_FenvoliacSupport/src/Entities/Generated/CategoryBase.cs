/*
 * Holds the base state of a category entity whose fields are read lazily through a per-entity
 * CategoryLoadSpan. On a persisted entity, reading any property whose span state is Unloaded flags
 * that field for loading and calls CategoryService.Fill for the whole category. Setters mark the
 * field Loaded while IsLoading is true and Dirty otherwise when the value is new or the field was
 * never loaded. Parent and ApprovalCycle share nested spans with their related entities and are
 * frozen with SetReadOnly. SetLoadSpan lets an owning category hand its nested span to this
 * instance.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
    /// <summary>
    /// Represents a CategoryBase. This is a base class that should not be instantiated directly.
    /// </summary>
    /// <remarks>
    /// <para>Use the <see cref="Category"/> class to work with Categories.</para>
    /// <para>This class is generated. Do not make changes to this file. To customize the

    /// behavior of Category, use the <see cref="Category"/> class instead.</para>

    /// </remarks>

    public abstract class CategoryBase : Fenvolia.cSupport.Entities.EntityBase
    {
        /// <summary>
        /// Backing fields read and written by the matching properties below; a getter returns them
        /// only after any needed lazy fill.
        /// </summary>
        protected int level;
        protected bool hasChildren;
        protected int customFieldCollectionIdentifier;
        protected bool availableToCustomers;
        protected bool pendingDeletion;
        protected int slaID;
        /// <summary>
        /// Related entities; the getters never return null here but substitute a read-only
        /// placeholder that shares the nested span.
        /// </summary>
        protected Category parent;
        protected ApprovalCycle approvalCycle;
        
        /// <summary>
        /// Per-field load state and load flags, written only by the constructor, the LoadSpan
        /// getter and SetLoadSpan.
        /// </summary>
        private Fenvolia.cSupport.Entities.LoadSpans.CategoryLoadSpan loadSpan;
        
        /// <summary>
        /// Initializes a new instance of the <b>CategoryBase</b> class.
        /// </summary>
        public CategoryBase() : this(0)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <b>CategoryBase</b> class.

        /// </summary>

        /// <param name="identifier">The value for the Identifier property.</param>

        public CategoryBase(int identifier) : this(identifier, null)
        {
        }
        /// <summary>
        /// Default to Guid.Empty and string.Empty so a field that was never loaded reads as empty
        /// rather than null.
        /// </summary>
        protected Guid guid = Guid.Empty;
        protected string entry = string.Empty;
        protected string callScript = string.Empty;
        

        /// <summary>

        /// Initializes a new instance of the <b>CategoryBase</b> class.

        /// </summary>

        /// <param name="identifier">The value for the Identifier property.</param>

        /// <param name="categoryLoadSpan">The load span for the collection. Defaults to an empty load span.</param>

        public CategoryBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.CategoryLoadSpan categoryLoadSpan) : base(identifier)
        {
            // A null argument gets a fresh CategoryLoadSpan(false); otherwise a new span is built
            // from the argument instead of storing the caller's instance.
            if (categoryLoadSpan == null)
            {
                this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.CategoryLoadSpan(false);
            }
            else
            {
                this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.CategoryLoadSpan(categoryLoadSpan);
            }
        }

        /// <summary>
        /// The load span for the entity.
        /// </summary>
        public Fenvolia.cSupport.Entities.LoadSpans.CategoryLoadSpan LoadSpan
        {
            // Creates a default span when the field is null, so every property accessor can use
            // LoadSpan without a null check.
            get
            {
                if (loadSpan == null)
                {
                    loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.CategoryLoadSpan(false);
                }
                return loadSpan;
            }
        }
        
        /// <summary>
        /// Gets or sets the base guid.
        /// </summary>

        /// <value>The base guid.</value>
        public virtual System.Guid Guid
        {
            get
            {
                // Lazy fill runs only for an entity that is not new and not being loaded, and only
                // while this field is still Unloaded. For example, the first read of Guid on a
                // stored category logs the lazy load, sets the field's Load flag and calls Fill.
                // Once the field's state leaves Unloaded, later reads return the field directly.
                if (!IsLoading && !IsNew && LoadSpan.Guid.State == LoadSpanState.Unloaded) 
                { 
                    if (!LoadSpan.Guid.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Guid.Load = true;
                    }
                    // The cast throws if the instance is not a Category. Fill is called on every
                    // read that still sees Unloaded, even when the Load flag was already set.
                    CategoryService.Fill((Category)this);
                }
                return guid; 
            }
            
            set
            {
                // Runs before any span state or field changes, so a write to a non-editable entity
                // leaves both untouched.
                VerifyIsEditable();
                
                Guid newValue = value;
                
                // Setting while IsLoading marks the field Loaded whatever the value. Otherwise it
                // marks Dirty if the field was never loaded or the value differs. Example: a
                // loaded guid set to the same value stays Loaded, while a different value makes it
                // Dirty.
                if (IsLoading)
                {
                    LoadSpan.Guid.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Guid.State == LoadSpanState.Unloaded || guid != newValue)
                {
                    LoadSpan.Guid.SetState(LoadSpanState.Dirty);
                }
                
                // The field is assigned in every branch, including during loading and when the
                // value is unchanged.
                guid = newValue;
            }
        }

        
        /// <summary>
        /// Gets or sets the base entry.
        /// </summary>

        /// <value>The base entry.</value>
        public virtual string Entry
        {
            get
            {
                // Same lazy-fill rule as Guid: only persisted, non-loading entities whose Entry
                // state is Unloaded call Fill.
                if (!IsLoading && !IsNew && LoadSpan.Entry.State == LoadSpanState.Unloaded) 
                { 
                    if (!LoadSpan.Entry.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Entry.Load = true;
                    }
                    CategoryService.Fill((Category)this);
                }
                return entry; 
            }
            
            set
            {
                VerifyIsEditable();
                
                // Null becomes empty and other values are trimmed before comparison, so setting "
                // abc " over a stored "abc" compares equal and does not mark Entry Dirty.
                string newValue = value == null ? string.Empty : value.Trim();
                
                if (IsLoading)
                {
                    // Loading marks Entry Loaded even when the normalized value is empty.
                    LoadSpan.Entry.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Entry.State == LoadSpanState.Unloaded || entry != newValue)
                {
                    LoadSpan.Entry.SetState(LoadSpanState.Dirty);
                }
                
                entry = newValue;
            }
        }

        
        /// <summary>
        /// Gets or sets the base level.
        /// </summary>

        /// <value>The base level.</value>
        public virtual int Level
        {
            get
            {
                // Same lazy-fill rule as the other scalar properties, keyed on the Level span
                // entry.
                if (!IsLoading && !IsNew && LoadSpan.Level.State == LoadSpanState.Unloaded) 
                { 
                    if (!LoadSpan.Level.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Level.Load = true;
                    }
                    CategoryService.Fill((Category)this);
                }
                return level; 
            }
            
            set
            {
                VerifyIsEditable();
                
                int newValue = value;
                
                if (IsLoading)
                {
                    // Example: a loaded level of 2 set to 2 stays Loaded, set to 3 becomes Dirty;
                    // an unloaded level set to 2 becomes Dirty because there is no stored value to
                    // compare.
                    LoadSpan.Level.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Level.State == LoadSpanState.Unloaded || level != newValue)
                {
                    LoadSpan.Level.SetState(LoadSpanState.Dirty);
                }
                
                level = newValue;
            }
        }

        
        /// <summary>
        /// Gets or sets the base hasChildren.
        /// </summary>

        /// <value>The base hasChildren.</value>
        public virtual bool HasChildren
        {
            get
            {
                // Reading HasChildren on a persisted entity may trigger a full Fill of this
                // category.
                if (!IsLoading && !IsNew && LoadSpan.HasChildren.State == LoadSpanState.Unloaded) 
                { 
                    if (!LoadSpan.HasChildren.Load)
                    {
                        LogLazyLoad();
                        loadSpan.HasChildren.Load = true;
                    }
                    CategoryService.Fill((Category)this);
                }
                return hasChildren; 
            }
            
            set
            {
                VerifyIsEditable();
                
                bool newValue = value;
                
                if (IsLoading)
                {
                    // Loading records the value as Loaded; outside loading, a first write or a
                    // change marks it Dirty.
                    LoadSpan.HasChildren.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.HasChildren.State == LoadSpanState.Unloaded || hasChildren != newValue)
                {
                    LoadSpan.HasChildren.SetState(LoadSpanState.Dirty);
                }
                
                hasChildren = newValue;
            }
        }

        
        /// <summary>
        /// Gets or sets the base callScript.
        /// </summary>

        /// <value>The base callScript.</value>
        public virtual string CallScript
        {
            get
            {
                // CallScript follows the same lazy-fill rule, keyed on its own span entry.
                if (!IsLoading && !IsNew && LoadSpan.CallScript.State == LoadSpanState.Unloaded) 
                { 
                    if (!LoadSpan.CallScript.Load)
                    {
                        LogLazyLoad();
                        loadSpan.CallScript.Load = true;
                    }
                    CategoryService.Fill((Category)this);
                }
                return callScript; 
            }
            
            set
            {
                VerifyIsEditable();
                
                // Normalized the same way as Entry: null becomes empty and surrounding whitespace
                // is removed before the dirty comparison.
                string newValue = value == null ? string.Empty : value.Trim();
                
                if (IsLoading)
                {
                    LoadSpan.CallScript.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.CallScript.State == LoadSpanState.Unloaded || callScript != newValue)
                {
                    LoadSpan.CallScript.SetState(LoadSpanState.Dirty);
                }
                
                callScript = newValue;
            }
        }

        
        /// <summary>
        /// Gets or sets the base customFieldCollectionIdentifier.
        /// </summary>

        /// <value>The base customFieldCollectionIdentifier.</value>
        public virtual int CustomFieldCollectionIdentifier
        {
            get
            {
                // The identifier is lazily filled like the other scalar fields, so a value of 0
                // can mean either stored 0 or not yet filled for a new entity.
                if (!IsLoading && !IsNew && LoadSpan.CustomFieldCollectionIdentifier.State == LoadSpanState.Unloaded) 
                { 
                    if (!LoadSpan.CustomFieldCollectionIdentifier.Load)
                    {
                        LogLazyLoad();
                        loadSpan.CustomFieldCollectionIdentifier.Load = true;
                    }
                    CategoryService.Fill((Category)this);
                }
                return customFieldCollectionIdentifier; 
            }
            
            set
            {
                VerifyIsEditable();
                
                int newValue = value;
                
                if (IsLoading)
                {
                    // Loading marks the field Loaded; a later identical write keeps it Loaded.
                    LoadSpan.CustomFieldCollectionIdentifier.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.CustomFieldCollectionIdentifier.State == LoadSpanState.Unloaded || customFieldCollectionIdentifier != newValue)
                {
                    LoadSpan.CustomFieldCollectionIdentifier.SetState(LoadSpanState.Dirty);
                }
                
                customFieldCollectionIdentifier = newValue;
            }
        }

        
        /// <summary>
        /// Gets or sets the base availableToCustomers.
        /// </summary>

        /// <value>The base availableToCustomers.</value>
        public virtual bool AvailableToCustomers
        {
            get
            {
                // Lazy fill is keyed on the AvailableToCustomers span entry; a new entity returns
                // the field's default false without filling.
                if (!IsLoading && !IsNew && LoadSpan.AvailableToCustomers.State == LoadSpanState.Unloaded) 
                { 
                    if (!LoadSpan.AvailableToCustomers.Load)
                    {
                        LogLazyLoad();
                        loadSpan.AvailableToCustomers.Load = true;
                    }
                    CategoryService.Fill((Category)this);
                }
                return availableToCustomers; 
            }
            
            set
            {
                VerifyIsEditable();
                
                bool newValue = value;
                
                if (IsLoading)
                {
                    // Outside loading, only a first write or a changed value marks this flag
                    // Dirty.
                    LoadSpan.AvailableToCustomers.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.AvailableToCustomers.State == LoadSpanState.Unloaded || availableToCustomers != newValue)
                {
                    LoadSpan.AvailableToCustomers.SetState(LoadSpanState.Dirty);
                }
                
                availableToCustomers = newValue;
            }
        }

        
        /// <summary>
        /// Gets or sets the base pendingDeletion.
        /// </summary>

        /// <value>The base pendingDeletion.</value>
        public virtual bool PendingDeletion
        {
            get
            {
                // Lazy fill is keyed on the PendingDeletion span entry; a new entity returns the
                // field's default false without filling.
                if (!IsLoading && !IsNew && LoadSpan.PendingDeletion.State == LoadSpanState.Unloaded) 
                { 
                    if (!LoadSpan.PendingDeletion.Load)
                    {
                        LogLazyLoad();
                        loadSpan.PendingDeletion.Load = true;
                    }
                    CategoryService.Fill((Category)this);
                }
                return pendingDeletion; 
            }
            
            set
            {
                VerifyIsEditable();
                
                bool newValue = value;
                
                if (IsLoading)
                {
                    // Same Loaded versus Dirty transition as the other scalar setters.
                    LoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.PendingDeletion.State == LoadSpanState.Unloaded || pendingDeletion != newValue)
                {
                    LoadSpan.PendingDeletion.SetState(LoadSpanState.Dirty);
                }
                
                pendingDeletion = newValue;
            }
        }

        
        /// <summary>
        /// Gets or sets the base slaID.
        /// </summary>

        /// <value>The base slaID.</value>
        public virtual int SlaID
        {
            get
            {
                // Lazy fill is keyed on the SlaID span entry; a new entity returns the field's
                // default 0 without filling.
                if (!IsLoading && !IsNew && LoadSpan.SlaID.State == LoadSpanState.Unloaded) 
                { 
                    if (!LoadSpan.SlaID.Load)
                    {
                        LogLazyLoad();
                        loadSpan.SlaID.Load = true;
                    }
                    CategoryService.Fill((Category)this);
                }
                return slaID; 
            }
            
            set
            {
                VerifyIsEditable();
                
                int newValue = value;
                
                if (IsLoading)
                {
                    // Loading marks SlaID Loaded; outside loading a first write or change marks it
                    // Dirty.
                    LoadSpan.SlaID.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.SlaID.State == LoadSpanState.Unloaded || slaID != newValue)
                {
                    LoadSpan.SlaID.SetState(LoadSpanState.Dirty);
                }
                
                slaID = newValue;
            }
        }

        
        /// <summary>
        /// Gets or sets the base parent.
        /// </summary>

        /// <value>The base parent.</value>
        public virtual Category Parent
        {
            get
            {
                // The relation is filled like a scalar field, keyed on the Parent entry of this
                // span.
                if (!IsLoading && !IsNew && LoadSpan.Parent.State == LoadSpanState.Unloaded) 
                { 
                    if (!LoadSpan.Parent.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.Parent.Load = true;
                    }
                    CategoryService.Fill((Category)this);
                }
                
                // When no parent was filled or assigned, a new Category is created, stored and
                // returned, so later reads get the same placeholder. Its own span is merged into
                // the nested Parent span before the placeholder adopts that span, so its lazy
                // loads follow this category's Parent span. It is then marked read-only, and
                // creating it does not change the Parent state.
                if (parent == null)
                {
                    parent = new Category();
                    LoadSpan.Parent.Merge(parent.LoadSpan);
                    parent.SetLoadSpan(LoadSpan.Parent);
                    parent.SetReadOnly();
                }
                return parent;
            }
            
            set
            {
                VerifyIsEditable();
                
                Category newValue = value;
                
                // The Dirty check compares the old and new parent with !=.
                if (IsLoading)
                {
                    LoadSpan.Parent.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Parent.State == LoadSpanState.Unloaded || parent != newValue)
                {
                    LoadSpan.Parent.SetState(LoadSpanState.Dirty);
                }
                
                parent = newValue;
                
                // Null may be assigned and stored, but the next read replaces it with a read-only
                // placeholder.
                if (parent != null)
                {
                    // Merging and rebinding are skipped when the assigned category already uses
                    // the nested span, as with an instance taken from this getter.
                    if (parent.LoadSpan != LoadSpan.Parent)
                    {
                        LoadSpan.Parent.Merge(parent.LoadSpan);
                        parent.SetLoadSpan(LoadSpan.Parent);
                    }
                    // The assigned instance itself becomes read-only, including one the caller
                    // still holds elsewhere.
                    parent.SetReadOnly();
                }
            }
        }

        
        /// <summary>
        /// Gets or sets the base approvalCycle.
        /// </summary>

        /// <value>The base approvalCycle.</value>
        public virtual ApprovalCycle ApprovalCycle
        {
            get
            {
                // The approval cycle is filled like a scalar field, keyed on the ApprovalCycle
                // entry of this span.
                if (!IsLoading && !IsNew && LoadSpan.ApprovalCycle.State == LoadSpanState.Unloaded) 
                { 
                    if (!LoadSpan.ApprovalCycle.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.ApprovalCycle.Load = true;
                    }
                    CategoryService.Fill((Category)this);
                }
                
                // Same placeholder rule as Parent: an empty relation yields a stored, read-only
                // ApprovalCycle that shares the nested span.
                if (approvalCycle == null)
                {
                    approvalCycle = new ApprovalCycle();
                    LoadSpan.ApprovalCycle.Merge(approvalCycle.LoadSpan);
                    approvalCycle.SetLoadSpan(LoadSpan.ApprovalCycle);
                    approvalCycle.SetReadOnly();
                }
                return approvalCycle;
            }
            
            set
            {
                VerifyIsEditable();
                
                ApprovalCycle newValue = value;
                
                // Loading marks the relation Loaded; otherwise a first write or a different
                // instance marks it Dirty.
                if (IsLoading)
                {
                    LoadSpan.ApprovalCycle.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.ApprovalCycle.State == LoadSpanState.Unloaded || approvalCycle != newValue)
                {
                    LoadSpan.ApprovalCycle.SetState(LoadSpanState.Dirty);
                }
                
                approvalCycle = newValue;
                
                // A non-null cycle is bound to the nested span unless it already uses it, then
                // frozen; null is stored as is.
                if (approvalCycle != null)
                {
                    if (approvalCycle.LoadSpan != LoadSpan.ApprovalCycle)
                    {
                        LoadSpan.ApprovalCycle.Merge(approvalCycle.LoadSpan);
                        approvalCycle.SetLoadSpan(LoadSpan.ApprovalCycle);
                    }
                    approvalCycle.SetReadOnly();
                }
            }
        }

        
        /// <summary>
        /// Stores the given span reference directly so this instance and the owner that passed it
        /// use the same span. This is how the Parent accessor of another category binds its
        /// placeholder or assigned parent.
        /// </summary>
        internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.CategoryLoadSpan loadSpan)
        {
            // A null span is rejected, so after construction the loadSpan field is never set back
            // to null here.
            if (loadSpan == null)
            {
                throw new ArgumentNullException("loadSpan");
            }
            this.loadSpan = loadSpan;
        }
        
        
        /// <summary>
        /// Marks this instance as NonEditable.
        /// </summary>
        internal override void SetReadOnly()
        {
            // Freezes this entity first, then cascades to related entities that are already
            // present.
            base.SetReadOnly();
            
            // The cascade reads the fields rather than the properties, so it triggers no lazy fill
            // and creates no placeholders.
            if (parent != null)
            {
                parent.SetReadOnly();
            }
            if (approvalCycle != null)
            {
                approvalCycle.SetReadOnly();
            }
            
        }
    }
}

using System;


namespace Fenvolia.cSupport.Entities.LoadSpans.Generated {

  /// <summary>
  /// LoadSpanBase for the ConfigurationItemAuditHistory Entity represents a partial load of a ConfigurationItemAuditHistory.
  /// </summary>
  public abstract class ConfigurationItemAuditHistoryLoadSpanBase : LoadSpanBase {
    
    /// <summary>
    /// Each field stays null until its getter first runs. The two nested spans are created with
    /// this span as their parent.
    /// </summary>
    private LoadSpanProperty createdDate;
    private LoadSpanProperty entry;
    private SupportRepresentativeLoadSpan owner;
    private ConfigurationItemLoadSpan configurationItem;

    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="loadSpan">LoadSpan to copy</param>
    protected ConfigurationItemAuditHistoryLoadSpanBase(ConfigurationItemAuditHistoryLoadSpanBase loadSpan) : this(false, null) {
      // Chaining to this(false, null) gives the copy no parent span. Only Load flags are copied,
      // beginning with the span's own flag.
      Load = loadSpan.Load;
      CreatedDate.Load = loadSpan.CreatedDate.Load;
      Entry.Load = loadSpan.Entry.Load;
      // Reading loadSpan.Owner creates an owner on the source if it had none. An unloaded owner is
      // skipped, and this copy creates an empty one on first access.
      if (loadSpan.Owner.Load) {
        owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
      }
      // Only a loaded configuration item span is copied. Otherwise the field stays null until
      // first read.
      if (loadSpan.ConfigurationItem.Load) {
        configurationItem = new ConfigurationItemLoadSpan(loadSpan.ConfigurationItem);
      }
    }

    /// <summary>
    /// Constructor to create a LoadSpan that specifies whether to load all properties by default.  This constructor is
    /// used by the framework itself and is not for public use.
    /// </summary>
    /// <param name="loadAllProperties">Specifies whether to load all properties by default.</param>
    /// <param name="instantiatingLoadSpan">LoadSpan to which this LoadSpan is being added.  OPTIONAL - pass null if this LoadSpan
    /// is not being added to another LoadSpan</param>
    protected ConfigurationItemAuditHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) {
    }
    
    /// <summary>
    /// LoadSpanProperty representing the createdDate of the ConfigurationItemAuditHistory.
    /// </summary>
    public LoadSpanProperty CreatedDate {
      // Created on first access with this span as its parent, so the getter never returns null.
      get {
        if (createdDate == null) {
          createdDate = new LoadSpanProperty(this);
        }
        return createdDate;
      }
    }
      
    /// <summary>
    /// LoadSpanProperty representing the entry of the ConfigurationItemAuditHistory.
    /// </summary>
    public LoadSpanProperty Entry {
      get {
        if (entry == null) {
          entry = new LoadSpanProperty(this);
        }
        return entry;
      }
    }
      
    public SupportRepresentativeLoadSpan Owner {
      get {
        if (owner == null) {
          // The nested owner starts with nothing to load and is registered under this span.
          owner = new SupportRepresentativeLoadSpan(false, this);
        }
        return owner;
      }
    }
      
    public ConfigurationItemLoadSpan ConfigurationItem {
      get {
        if (configurationItem == null) {
          // The nested configuration item starts with nothing to load and is registered under this
          // span.
          configurationItem = new ConfigurationItemLoadSpan(false, this);
        }
        return configurationItem;
      }
    }
      
    /// <summary>
    /// Exposes an internal method that returns a boolean indicating whether
    /// or not this LoadSpan has any LoadSpanProperties set to Load
    /// </summary>
    internal virtual bool LoadProperties {
      get {
        // Nested spans count only through their own Load flag. Reading any getter here creates
        // that object if missing.
        return (CreatedDate.Load || Entry.Load || Owner.Load || this.ConfigurationItem.Load);
      }
    }

    /// <summary>
    /// Exposes an internal method that returns a boolean indicating whether
    /// or not any of the LoadSpanProperties at this LoadSpanLevel are dirty
    /// </summary>
    internal bool IsBaseDirty {
      get {
        // Any one Dirty entry, leaf or nested span, makes this level dirty.
        return (CreatedDate.State.Equals(LoadSpanState.Dirty) ||
          Entry.State.Equals(LoadSpanState.Dirty) ||
          Owner.State.Equals(LoadSpanState.Dirty) ||
          this.ConfigurationItem.State.Equals(LoadSpanState.Dirty));
      }
    }

    /// <summary>
    /// Exposes an internal method to merge another instance of the same LoadSpan type into this one.
    /// LoadProperties set to true in the LoadSpan being merged into this one will be set to true in
    /// this instance.  If a CustomLoadSpan has LoadSpans under it, merging this LoadSpan should
    /// merge in these LoadSpans also.
    /// </summary>
    internal virtual void Merge(ConfigurationItemAuditHistoryLoadSpan loadSpan) {
      // Leaf flags are ORed, so merging never clears a load. A null argument throws here.
      CreatedDate.Load = (CreatedDate.Load || loadSpan.CreatedDate.Load);
      Entry.Load = (Entry.Load || loadSpan.Entry.Load);
      // A nested span is merged only when the incoming one is loaded. Otherwise the local span
      // keeps whatever it had.
      if (loadSpan.Owner.Load) {
        Owner.Merge(loadSpan.Owner);
      }
      if (loadSpan.ConfigurationItem.Load) {
        this.ConfigurationItem.Merge(loadSpan.ConfigurationItem);
      }


      // States are handed over after the load flags. The nested SetState calls run even when their
      // merges above were skipped.
      CreatedDate.SetState(loadSpan.CreatedDate.State);
      Entry.SetState(loadSpan.Entry.State);
      Owner.SetState(loadSpan.Owner.State);
      this.ConfigurationItem.SetState(loadSpan.ConfigurationItem.State);
    }

    /// <summary>
    /// Causes subsequent actions against the associated business object to load all data.  Normally 
    /// this is done automatically for Creates and Updates.
    /// </summary>
    public override void LoadAllProperties() {
      // Nested spans get only their own Load flag, not a full load of their properties. This
      // span's own Load flag is untouched.
      CreatedDate.Load = true;
      Entry.Load = true;
      Owner.Load = true;
      this.ConfigurationItem.Load = true;
    }
  }
}

using System;


namespace Fenvolia.cSupport.Entities.LoadSpans.Generated {

  /// <summary>
  /// LoadSpanBase for the ConfigurationItemCorrespondenceHistory Entity represents a partial load of a ConfigurationItemCorrespondenceHistory.
  /// </summary>
  public abstract class ConfigurationItemCorrespondenceHistoryLoadSpanBase : LoadSpanBase {
    
    /// <summary>
    /// Fields stay null until their getters first run. The getters supply this span as the parent
    /// of each nested span.
    /// </summary>
    private LoadSpanProperty createdDate;
    private LoadSpanProperty entry;
    private SupportRepresentativeLoadSpan owner;
    private ConfigurationItemLoadSpan configurationItem;

    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="loadSpan">LoadSpan to copy</param>
    protected ConfigurationItemCorrespondenceHistoryLoadSpanBase(ConfigurationItemCorrespondenceHistoryLoadSpanBase loadSpan) : this(false, null) {
      // The copy is built through this(false, null), so it has no parent span. Only Load flags
      // move across, beginning with the span's own flag.
      Load = loadSpan.Load;
      CreatedDate.Load = loadSpan.CreatedDate.Load;
      Entry.Load = loadSpan.Entry.Load;
      // Reading loadSpan.Owner creates one on the source when missing. An unloaded owner is not
      // copied, and the copy gets an empty owner on first access.
      if (loadSpan.Owner.Load) {
        owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
      }
      // Likewise, only a loaded configuration item span is copied into a new instance.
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
    protected ConfigurationItemCorrespondenceHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) {
    }
    
    /// <summary>
    /// LoadSpanProperty representing the createdDate of the ConfigurationItemCorrespondenceHistory.
    /// </summary>
    public LoadSpanProperty CreatedDate {
      // Made on first access with this span as parent, so the property is never null.
      get {
        if (createdDate == null) {
          createdDate = new LoadSpanProperty(this);
        }
        return createdDate;
      }
    }
      
    /// <summary>
    /// LoadSpanProperty representing the entry of the ConfigurationItemCorrespondenceHistory.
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
          // The owner span begins with nothing to load and names this span as its instantiating
          // span.
          owner = new SupportRepresentativeLoadSpan(false, this);
        }
        return owner;
      }
    }
      
    public ConfigurationItemLoadSpan ConfigurationItem {
      get {
        if (configurationItem == null) {
          // The configuration item span begins with nothing to load and names this span as its
          // instantiating span.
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
        // Nested spans count only by their own Load flag. Every getter read here creates its
        // object when missing.
        return (CreatedDate.Load || Entry.Load || Owner.Load || this.ConfigurationItem.Load);
      }
    }

    /// <summary>
    /// Exposes an internal method that returns a boolean indicating whether
    /// or not any of the LoadSpanProperties at this LoadSpanLevel are dirty
    /// </summary>
    internal bool IsBaseDirty {
      get {
        // Any Dirty entry among the four marks this level as dirty.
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
    internal virtual void Merge(ConfigurationItemCorrespondenceHistoryLoadSpan loadSpan) {
      // Leaf flags are ORed, so a merge can only add loads. A null argument fails on this first
      // access.
      CreatedDate.Load = (CreatedDate.Load || loadSpan.CreatedDate.Load);
      Entry.Load = (Entry.Load || loadSpan.Entry.Load);
      // An incoming nested span that is not loaded leaves the local one exactly as it was.
      if (loadSpan.Owner.Load) {
        Owner.Merge(loadSpan.Owner);
      }
      if (loadSpan.ConfigurationItem.Load) {
        this.ConfigurationItem.Merge(loadSpan.ConfigurationItem);
      }


      // States are applied only after all load flags are merged. Nested SetState calls happen even
      // when their merges were skipped.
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
      // Nested spans receive only their own Load flag, not a full load of their contents. This
      // span's own Load flag stays as it was.
      CreatedDate.Load = true;
      Entry.Load = true;
      Owner.Load = true;
      this.ConfigurationItem.Load = true;
    }
  }
}

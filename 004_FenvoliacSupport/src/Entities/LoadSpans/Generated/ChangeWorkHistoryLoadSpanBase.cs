using System;


namespace Fenvolia.cSupport.Entities.LoadSpans.Generated {

  /// <summary>
  /// LoadSpanBase for the ChangeWorkHistory Entity represents a partial load of a ChangeWorkHistory.
  /// </summary>
  public abstract class ChangeWorkHistoryLoadSpanBase : LoadSpanBase {
    
    /// <summary>
    /// Each field stays null until its property getter first runs, so code in this class reads them
    /// through the getters rather than the fields.
    /// </summary>
    private LoadSpanProperty createdDate;
    private LoadSpanProperty entry;
    private LoadSpanProperty changeNumber;
    private LoadSpanProperty timeWorked;
    private SupportRepresentativeLoadSpan owner;

    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="loadSpan">LoadSpan to copy</param>
    protected ChangeWorkHistoryLoadSpanBase(ChangeWorkHistoryLoadSpanBase loadSpan) : this(false, null) {
      // Chaining to this(false, null) gives the copy no parent span. Only Load flags are carried
      // over, starting with this span's own flag.
      Load = loadSpan.Load;
      CreatedDate.Load = loadSpan.CreatedDate.Load;
      Entry.Load = loadSpan.Entry.Load;
      ChangeNumber.Load = loadSpan.ChangeNumber.Load;
      TimeWorked.Load = loadSpan.TimeWorked.Load;
      // Reading loadSpan.Owner creates an owner span on the source if it had none. An unloaded
      // owner is not copied, so this copy's owner stays null until first accessed.
      if (loadSpan.Owner.Load) {
        // A new owner span is built from the source's owner instead of reusing the source's
        // instance.
        owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
      }
    }

    /// <summary>
    /// Constructor to create a LoadSpan that specifies whether to load all properties by default.  This constructor is
    /// used by the framework itself and is not for public use.
    /// </summary>
    /// <param name="loadAllProperties">Specifies whether to load all properties by default.</param>
    /// <param name="instantiatingLoadSpan">LoadSpan to which this LoadSpan is being added.  OPTIONAL - pass null if this LoadSpan
    /// is not being added to another LoadSpan</param>
    protected ChangeWorkHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) {
    }
    
    /// <summary>
    /// LoadSpanProperty representing the created date.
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
    /// LoadSpanProperty representing the work description.
    /// </summary>
    public LoadSpanProperty Entry {
      get {
        if (entry == null) {
          entry = new LoadSpanProperty(this);
        }
        return entry;
      }
    }
      
    /// <summary>
    /// LoadSpanProperty representing the change number.
    /// </summary>
    public LoadSpanProperty ChangeNumber {
      get {
        if (changeNumber == null) {
          changeNumber = new LoadSpanProperty(this);
        }
        return changeNumber;
      }
    }
      
    /// <summary>
    /// LoadSpanProperty representing the time worked.
    /// </summary>
    public LoadSpanProperty TimeWorked {
      get {
        if (timeWorked == null) {
          timeWorked = new LoadSpanProperty(this);
        }
        return timeWorked;
      }
    }
      
    public SupportRepresentativeLoadSpan Owner {
      get {
        if (owner == null) {
          // The owner span starts with nothing to load and is registered under this span as its
          // instantiating span.
          owner = new SupportRepresentativeLoadSpan(false, this);
        }
        return owner;
      }
    }
      
    /// <summary>
    /// Exposes an internal method that returns a boolean indicating whether
    /// or not this LoadSpan has any LoadSpanProperties set to Load
    /// </summary>
    internal virtual bool LoadProperties {
      get {
        // Reading these getters creates any property object not yet made. Owner counts only
        // through its own Load flag.
        return (CreatedDate.Load || Entry.Load || ChangeNumber.Load || TimeWorked.Load || Owner.Load);
      }
    }

    /// <summary>
    /// Exposes an internal method that returns a boolean indicating whether
    /// or not any of the LoadSpanProperties at this LoadSpanLevel are dirty
    /// </summary>
    internal bool IsBaseDirty {
      get {
        // Each State read also creates a missing property. Any single Dirty entry marks the whole
        // level as dirty.
        return (CreatedDate.State.Equals(LoadSpanState.Dirty) ||
          Entry.State.Equals(LoadSpanState.Dirty) ||
          ChangeNumber.State.Equals(LoadSpanState.Dirty) ||
          TimeWorked.State.Equals(LoadSpanState.Dirty) ||
          Owner.State.Equals(LoadSpanState.Dirty));
      }
    }

    /// <summary>
    /// Exposes an internal method to merge another instance of the same LoadSpan type into this one.
    /// LoadProperties set to true in the LoadSpan being merged into this one will be set to true in
    /// this instance.  If a CustomLoadSpan has LoadSpans under it, merging this LoadSpan should
    /// merge in these LoadSpans also.
    /// </summary>
    internal virtual void Merge(ChangeWorkHistoryLoadSpan loadSpan) {
      // Flags are ORed, so a merge can add loads but never clears one already set here. A null
      // argument throws on this first access.
      CreatedDate.Load = (CreatedDate.Load || loadSpan.CreatedDate.Load);
      Entry.Load = (Entry.Load || loadSpan.Entry.Load);
      ChangeNumber.Load = (ChangeNumber.Load || loadSpan.ChangeNumber.Load);
      TimeWorked.Load = (TimeWorked.Load || loadSpan.TimeWorked.Load);
      // An incoming owner that is not loaded leaves this owner untouched, including any properties
      // already set on it.
      if (loadSpan.Owner.Load) {
        Owner.Merge(loadSpan.Owner);
      }


      // States are handed over after all load flags are merged. Owner.SetState runs even when the
      // owner merge above was skipped.
      CreatedDate.SetState(loadSpan.CreatedDate.State);
      Entry.SetState(loadSpan.Entry.State);
      ChangeNumber.SetState(loadSpan.ChangeNumber.State);
      TimeWorked.SetState(loadSpan.TimeWorked.State);
      Owner.SetState(loadSpan.Owner.State);
    }

    /// <summary>
    /// Causes subsequent actions against the associated business object to load all data.  Normally 
    /// this is done automatically for Creates and Updates.
    /// </summary>
    public override void LoadAllProperties() {
      // Only flags at this level are set. Owner gets its own Load flag but is not asked to load
      // all of its properties, and this span's own Load flag is left as it is.
      CreatedDate.Load = true;
      Entry.Load = true;
      ChangeNumber.Load = true;
      TimeWorked.Load = true;
      Owner.Load = true;
    }
  }
}

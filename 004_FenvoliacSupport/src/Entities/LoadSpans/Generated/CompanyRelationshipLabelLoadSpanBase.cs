using System;


namespace Fenvolia.cSupport.Entities.LoadSpans.Generated {

  /// <summary>
  /// LoadSpanBase for the CompanyRelationshipLabel Entity represents a partial load of a CompanyRelationshipLabel.
  /// </summary>
  public abstract class CompanyRelationshipLabelLoadSpanBase : LoadSpanBase {
    
    /// <summary>
    /// Both fields stay null until their getter first runs, so code here reads them through the
    /// getters.
    /// </summary>
    private LoadSpanProperty label;
    private LoadSpanProperty position;

    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="loadSpan">LoadSpan to copy</param>
    protected CompanyRelationshipLabelLoadSpanBase(CompanyRelationshipLabelLoadSpanBase loadSpan) : this(false, null) {
      // Chaining to this(false, null) leaves the copy without a parent span. Only the span's Load
      // flag and the two property flags are carried over.
      Load = loadSpan.Load;
      Label.Load = loadSpan.Label.Load;
      Position.Load = loadSpan.Position.Load;
    }

    /// <summary>
    /// Constructor to create a LoadSpan that specifies whether to load all properties by default.  This constructor is
    /// used by the framework itself and is not for public use.
    /// </summary>
    /// <param name="loadAllProperties">Specifies whether to load all properties by default.</param>
    /// <param name="instantiatingLoadSpan">LoadSpan to which this LoadSpan is being added.  OPTIONAL - pass null if this LoadSpan
    /// is not being added to another LoadSpan</param>
    protected CompanyRelationshipLabelLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) {
    }
    
    /// <summary>
    /// LoadSpanProperty representing the label.
    /// </summary>
    public LoadSpanProperty Label {
      // Built lazily with this span as parent, so Label never returns null.
      get {
        if (label == null) {
          label = new LoadSpanProperty(this);
        }
        return label;
      }
    }
      
    /// <summary>
    /// LoadSpanProperty representing the position.
    /// </summary>
    public LoadSpanProperty Position {
      get {
        if (position == null) {
          position = new LoadSpanProperty(this);
        }
        return position;
      }
    }
      
    /// <summary>
    /// Exposes an internal method that returns a boolean indicating whether
    /// or not this LoadSpan has any LoadSpanProperties set to Load
    /// </summary>
    internal virtual bool LoadProperties {
      get {
        // True when either property is set to load. Reading them creates any property not yet
        // made.
        return (Label.Load || Position.Load);
      }
    }

    /// <summary>
    /// Exposes an internal method that returns a boolean indicating whether
    /// or not any of the LoadSpanProperties at this LoadSpanLevel are dirty
    /// </summary>
    internal bool IsBaseDirty {
      get {
        // One Dirty property is enough to report this level as dirty.
        return (Label.State.Equals(LoadSpanState.Dirty) ||
          Position.State.Equals(LoadSpanState.Dirty));
      }
    }

    /// <summary>
    /// Exposes an internal method to merge another instance of the same LoadSpan type into this one.
    /// LoadProperties set to true in the LoadSpan being merged into this one will be set to true in
    /// this instance.  If a CustomLoadSpan has LoadSpans under it, merging this LoadSpan should
    /// merge in these LoadSpans also.
    /// </summary>
    internal virtual void Merge(CompanyRelationshipLabelLoadSpan loadSpan) {
      // ORing means a merge only ever adds loads. A null argument throws here.
      Label.Load = (Label.Load || loadSpan.Label.Load);
      Position.Load = (Position.Load || loadSpan.Position.Load);


      // States are handed over only after both load flags have been merged.
      Label.SetState(loadSpan.Label.State);
      Position.SetState(loadSpan.Position.State);
    }

    /// <summary>
    /// Causes subsequent actions against the associated business object to load all data.  Normally 
    /// this is done automatically for Creates and Updates.
    /// </summary>
    public override void LoadAllProperties() {
      // Sets both property flags. This span's own Load flag is not touched.
      Label.Load = true;
      Position.Load = true;
    }
  }
}

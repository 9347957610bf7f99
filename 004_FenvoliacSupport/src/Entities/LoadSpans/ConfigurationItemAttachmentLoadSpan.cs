using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans {
  /// <summary>
  /// LoadSpan for the ConfigurationItemAttachment Entity represents a partial load of a ConfigurationItemAttachment.
  /// </summary>
  public class ConfigurationItemAttachmentLoadSpan : ConfigurationItemAttachmentLoadSpanBase {

    /// <summary>
    /// Constructor
    /// </summary>
    public ConfigurationItemAttachmentLoadSpan() : this(false, null) {
    }

    /// <summary>
    /// Constructor to create a LoadSpan that specifies whether to load all properties by default.
    /// </summary>
    /// <param name="loadAllProperties">Specifies whether to load all properties by default.</param>
    public ConfigurationItemAttachmentLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) {
    }

    /// <summary>
    /// Constructor to create a LoadSpan that specifies whether to load all properties by default.  This constructor is
    /// used by the framework itself and is not for public use.
    /// </summary>
    /// <param name="loadAllProperties">Specifies whether to load all properties by default.</param>
    /// <param name="instantiatingLoadSpan">LoadSpan to which this LoadSpan is being added.  OPTIONAL - pass null if this LoadSpan
    /// is not being added to another LoadSpan</param>
    internal ConfigurationItemAttachmentLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) {
    }

    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="loadSpan">LoadSpan to copy</param>
    internal ConfigurationItemAttachmentLoadSpan(ConfigurationItemAttachmentLoadSpan loadSpan) : base(loadSpan) {
    }
    
    /// <summary>
    /// Exposes an internal method that returns a boolean indicating whether
    /// or not this LoadSpan has any LoadSpanProperties set to Load
    /// </summary>
    internal override bool LoadProperties {
      // Forwards unchanged to the generated base, which counts all five file properties.
      get {
        return base.LoadProperties;
      }
    }

    /// <summary>
    /// Indicates whether or not any of the LoadSpanProperties are dirty.  Useful because a Dirty
    /// LoadSpan may wish to call Save on its business object, whereas a clean LoadSpan does not
    /// need to incur the API calls to do so.
    /// </summary>
    public bool IsDirty {
      // Public form of the dirty check. True when any of the five file properties is Dirty, which
      // signals that a Save may be worth its API calls.
      get {
        // The base qualifier binds to the inherited internal check, so the result comes from the
        // property states in the generated class.
        return base.IsBaseDirty;
      }
    }
    
    private bool IsBaseDirty {
      get {
        return true;
      }
    }
    
    /// <summary>
    /// Exposes an internal method to merge another instance of the same LoadSpan type into this one.
    /// LoadProperties set to true in the LoadSpan being merged into this one will be set to true in
    /// this instance.  If a CustomLoadSpan has LoadSpans under it, merging this LoadSpan should
    /// merge in these LoadSpans also.
    /// </summary>
    internal override void Merge(ConfigurationItemAttachmentLoadSpan loadSpan) {
      // Forwards to the generated merge, which ORs each load flag and then hands over the incoming
      // states.
      base.Merge(loadSpan);
    }

    /// <summary>
    /// Causes subsequent actions against the associated business object to load all data.  Normally 
    /// this is done automatically for Creates and Updates.
    /// </summary>
    public override void LoadAllProperties() {
      // Forwards to the generated base, which sets all five property flags, FileData included.
      base.LoadAllProperties();
    }
  }
}

using System;


namespace Fenvolia.cSupport.Entities.LoadSpans.Generated {

  /// <summary>
  /// LoadSpanBase for the ConfigurationItemAttachment Entity represents a partial load of a ConfigurationItemAttachment.
  /// </summary>
  public abstract class ConfigurationItemAttachmentLoadSpanBase : LoadSpanBase {
    
    /// <summary>
    /// All five fields stay null until their getter first runs, so code in this class reads them
    /// through the getters.
    /// </summary>
    private LoadSpanProperty fileName;
    private LoadSpanProperty fileType;
    private LoadSpanProperty fileSize;
    private LoadSpanProperty fileData;
    private LoadSpanProperty guid;

    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="loadSpan">LoadSpan to copy</param>
    protected ConfigurationItemAttachmentLoadSpanBase(ConfigurationItemAttachmentLoadSpanBase loadSpan) : this(false, null) {
      // Chaining to this(false, null) gives the copy no parent span. Only the span's own Load flag
      // and the five property flags are copied.
      Load = loadSpan.Load;
      FileName.Load = loadSpan.FileName.Load;
      FileType.Load = loadSpan.FileType.Load;
      FileSize.Load = loadSpan.FileSize.Load;
      FileData.Load = loadSpan.FileData.Load;
      Guid.Load = loadSpan.Guid.Load;
    }

    /// <summary>
    /// Constructor to create a LoadSpan that specifies whether to load all properties by default.  This constructor is
    /// used by the framework itself and is not for public use.
    /// </summary>
    /// <param name="loadAllProperties">Specifies whether to load all properties by default.</param>
    /// <param name="instantiatingLoadSpan">LoadSpan to which this LoadSpan is being added.  OPTIONAL - pass null if this LoadSpan
    /// is not being added to another LoadSpan</param>
    protected ConfigurationItemAttachmentLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) {
    }
    
    /// <summary>
    /// LoadSpanProperty representing the file name.
    /// </summary>
    public LoadSpanProperty FileName {
      // Created on first access with this span as its parent, so none of these getters returns
      // null.
      get {
        if (fileName == null) {
          fileName = new LoadSpanProperty(this);
        }
        return fileName;
      }
    }
      
    /// <summary>
    /// LoadSpanProperty representing the file type.
    /// </summary>
    public LoadSpanProperty FileType {
      get {
        if (fileType == null) {
          fileType = new LoadSpanProperty(this);
        }
        return fileType;
      }
    }
      
    /// <summary>
    /// LoadSpanProperty representing the file size.
    /// </summary>
    public LoadSpanProperty FileSize {
      get {
        if (fileSize == null) {
          fileSize = new LoadSpanProperty(this);
        }
        return fileSize;
      }
    }
      
    /// <summary>
    /// LoadSpanProperty representing the file data.
    /// </summary>
    public LoadSpanProperty FileData {
      get {
        if (fileData == null) {
          fileData = new LoadSpanProperty(this);
        }
        return fileData;
      }
    }
      
    /// <summary>
    /// LoadSpanProperty representing the guid.
    /// </summary>
    public LoadSpanProperty Guid {
      // Inside this class, Guid in an expression names this property rather than System.Guid, so
      // members of the system type need the full name here.
      get {
        if (guid == null) {
          guid = new LoadSpanProperty(this);
        }
        return guid;
      }
    }
      
    /// <summary>
    /// Exposes an internal method that returns a boolean indicating whether
    /// or not this LoadSpan has any LoadSpanProperties set to Load
    /// </summary>
    internal virtual bool LoadProperties {
      get {
        // True when any of the five properties is set to load. Evaluating it creates every
        // property object not yet made.
        return (FileName.Load || FileType.Load || FileSize.Load || FileData.Load || Guid.Load);
      }
    }

    /// <summary>
    /// Exposes an internal method that returns a boolean indicating whether
    /// or not any of the LoadSpanProperties at this LoadSpanLevel are dirty
    /// </summary>
    internal bool IsBaseDirty {
      get {
        // A single Dirty property marks the whole attachment level as dirty.
        return (FileName.State.Equals(LoadSpanState.Dirty) ||
          FileType.State.Equals(LoadSpanState.Dirty) ||
          FileSize.State.Equals(LoadSpanState.Dirty) ||
          FileData.State.Equals(LoadSpanState.Dirty) ||
          Guid.State.Equals(LoadSpanState.Dirty));
      }
    }

    /// <summary>
    /// Exposes an internal method to merge another instance of the same LoadSpan type into this one.
    /// LoadProperties set to true in the LoadSpan being merged into this one will be set to true in
    /// this instance.  If a CustomLoadSpan has LoadSpans under it, merging this LoadSpan should
    /// merge in these LoadSpans also.
    /// </summary>
    internal virtual void Merge(ConfigurationItemAttachmentLoadSpan loadSpan) {
      // Each flag is ORed with the incoming one, so merging never turns off a load already
      // requested. A null argument throws on this first access.
      FileName.Load = (FileName.Load || loadSpan.FileName.Load);
      FileType.Load = (FileType.Load || loadSpan.FileType.Load);
      FileSize.Load = (FileSize.Load || loadSpan.FileSize.Load);
      FileData.Load = (FileData.Load || loadSpan.FileData.Load);
      Guid.Load = (Guid.Load || loadSpan.Guid.Load);


      // States are passed over only after every load flag has been merged.
      FileName.SetState(loadSpan.FileName.State);
      FileType.SetState(loadSpan.FileType.State);
      FileSize.SetState(loadSpan.FileSize.State);
      FileData.SetState(loadSpan.FileData.State);
      Guid.SetState(loadSpan.Guid.State);
    }

    /// <summary>
    /// Causes subsequent actions against the associated business object to load all data.  Normally 
    /// this is done automatically for Creates and Updates.
    /// </summary>
    public override void LoadAllProperties() {
      // Sets all five property flags, FileData included. This span's own Load flag is left
      // unchanged.
      FileName.Load = true;
      FileType.Load = true;
      FileSize.Load = true;
      FileData.Load = true;
      Guid.Load = true;
    }
  }
}

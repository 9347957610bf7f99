using System;


namespace Fenvolia.cSupport.Entities.LoadSpans.Generated {

  /// <summary>
  /// LoadSpanBase for the ConfigurationItemCustomNotification Entity represents a partial load of a ConfigurationItemCustomNotification.
  /// </summary>
  public abstract class ConfigurationItemCustomNotificationLoadSpanBase : LoadSpanBase {
    
    /// <summary>
    /// These fields stay null until their getter first runs, so code in this class reads them only
    /// through the getters.
    /// </summary>
    private LoadSpanProperty subject;
    private LoadSpanProperty message;
    private LoadSpanProperty includeAttachments;
    private LoadSpanProperty guid;
    private LoadSpanProperty deliveryPriority;

    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="loadSpan">LoadSpan to copy</param>
    protected ConfigurationItemCustomNotificationLoadSpanBase(ConfigurationItemCustomNotificationLoadSpanBase loadSpan) : this(false, null) {
      // Chaining to this(false, null) gives the copy no parent span. The span's own Load flag is
      // copied first, then the five property flags.
      Load = loadSpan.Load;
      Subject.Load = loadSpan.Subject.Load;
      Message.Load = loadSpan.Message.Load;
      IncludeAttachments.Load = loadSpan.IncludeAttachments.Load;
      Guid.Load = loadSpan.Guid.Load;
      DeliveryPriority.Load = loadSpan.DeliveryPriority.Load;
    }

    /// <summary>
    /// Constructor to create a LoadSpan that specifies whether to load all properties by default.  This constructor is
    /// used by the framework itself and is not for public use.
    /// </summary>
    /// <param name="loadAllProperties">Specifies whether to load all properties by default.</param>
    /// <param name="instantiatingLoadSpan">LoadSpan to which this LoadSpan is being added.  OPTIONAL - pass null if this LoadSpan
    /// is not being added to another LoadSpan</param>
    protected ConfigurationItemCustomNotificationLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) {
    }
    
    /// <summary>
    /// LoadSpanProperty representing the subject.
    /// </summary>
    public LoadSpanProperty Subject {
      // Built on first access with this span as parent, so each of these getters never returns
      // null.
      get {
        if (subject == null) {
          subject = new LoadSpanProperty(this);
        }
        return subject;
      }
    }
      
    /// <summary>
    /// LoadSpanProperty representing the message.
    /// </summary>
    public LoadSpanProperty Message {
      get {
        if (message == null) {
          message = new LoadSpanProperty(this);
        }
        return message;
      }
    }
      
    /// <summary>
    /// LoadSpanProperty representing the includeAttachments.
    /// </summary>
    public LoadSpanProperty IncludeAttachments {
      get {
        if (includeAttachments == null) {
          includeAttachments = new LoadSpanProperty(this);
        }
        return includeAttachments;
      }
    }
      
    /// <summary>
    /// LoadSpanProperty representing the guid.
    /// </summary>
    public LoadSpanProperty Guid {
      get {
        // Inside this class, an unqualified Guid in an expression means this property, not
        // System.Guid, so members of the system type need the full name.
        if (guid == null) {
          guid = new LoadSpanProperty(this);
        }
        return guid;
      }
    }
      
    /// <summary>
    /// LoadSpanProperty representing the delivery method the SR wants to use to deliver the message.
    /// </summary>
    public LoadSpanProperty DeliveryPriority {
      get {
        // Same lazy creation as the others. Whether it is loaded is independent of the Message and
        // Subject flags.
        if (deliveryPriority == null) {
          deliveryPriority = new LoadSpanProperty(this);
        }
        return deliveryPriority;
      }
    }
      
    /// <summary>
    /// Exposes an internal method that returns a boolean indicating whether
    /// or not this LoadSpan has any LoadSpanProperties set to Load
    /// </summary>
    internal virtual bool LoadProperties {
      get {
        // True when any of the five properties is set to load. Evaluating it creates each property
        // object not yet made.
        return (Subject.Load || Message.Load || IncludeAttachments.Load || Guid.Load || DeliveryPriority.Load);
      }
    }

    /// <summary>
    /// Exposes an internal method that returns a boolean indicating whether
    /// or not any of the LoadSpanProperties at this LoadSpanLevel are dirty
    /// </summary>
    internal bool IsBaseDirty {
      get {
        // A single Dirty property among the five marks the notification level as dirty.
        return (Subject.State.Equals(LoadSpanState.Dirty) ||
          Message.State.Equals(LoadSpanState.Dirty) ||
          IncludeAttachments.State.Equals(LoadSpanState.Dirty) ||
          Guid.State.Equals(LoadSpanState.Dirty) ||
          DeliveryPriority.State.Equals(LoadSpanState.Dirty));
      }
    }

    /// <summary>
    /// Exposes an internal method to merge another instance of the same LoadSpan type into this one.
    /// LoadProperties set to true in the LoadSpan being merged into this one will be set to true in
    /// this instance.  If a CustomLoadSpan has LoadSpans under it, merging this LoadSpan should
    /// merge in these LoadSpans also.
    /// </summary>
    internal virtual void Merge(ConfigurationItemCustomNotificationLoadSpan loadSpan) {
      // Each flag is ORed with the incoming one, so merging can only widen what is loaded. A null
      // argument throws here.
      Subject.Load = (Subject.Load || loadSpan.Subject.Load);
      Message.Load = (Message.Load || loadSpan.Message.Load);
      IncludeAttachments.Load = (IncludeAttachments.Load || loadSpan.IncludeAttachments.Load);
      Guid.Load = (Guid.Load || loadSpan.Guid.Load);
      DeliveryPriority.Load = (DeliveryPriority.Load || loadSpan.DeliveryPriority.Load);


      // States are handed over only after all five load flags have been merged.
      Subject.SetState(loadSpan.Subject.State);
      Message.SetState(loadSpan.Message.State);
      IncludeAttachments.SetState(loadSpan.IncludeAttachments.State);
      Guid.SetState(loadSpan.Guid.State);
      DeliveryPriority.SetState(loadSpan.DeliveryPriority.State);
    }

    /// <summary>
    /// Causes subsequent actions against the associated business object to load all data.  Normally 
    /// this is done automatically for Creates and Updates.
    /// </summary>
    public override void LoadAllProperties() {
      // Sets all five property flags. This span's own Load flag stays as it was.
      Subject.Load = true;
      Message.Load = true;
      IncludeAttachments.Load = true;
      Guid.Load = true;
      DeliveryPriority.Load = true;
    }
  }
}

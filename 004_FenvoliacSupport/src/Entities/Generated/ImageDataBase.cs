/*
 * Holds the fields of an image or directory entry, loads them on demand and tracks, per field,
 * whether each was loaded or changed. A getter on a saved entity that is not loading checks its
 * field's state in the ImageDataLoadSpan and, while that state is Unloaded, calls
 * ImageDataService.Fill before returning the stored value. Each setter first calls
 * VerifyIsEditable, then marks its field Loaded while the entity is loading, or Dirty when the
 * field was unloaded or its value changes. The Parent relation shares a nested span with the
 * related ImageData and marks that object read-only, and SetReadOnly passes read-only status on to
 * the parent.
 */
namespace Fenvolia.cSupport.Entities.Generated {
  using System;
  using Fenvolia.cSupport;
  using Fenvolia.cSupport.Entities;
  using Fenvolia.cSupport.Entities.LoadSpans;
  using Fenvolia.cSupport.Services;

  public abstract partial class ImageDataBase : EntityBase {
    public ImageDataBase()
      : this(0) {
    }

    public ImageDataBase(int identifier)
      : this(identifier, null) {
    }

    /// <summary>
    /// String fields start empty rather than null, which matches the setters, since they store null
    /// as an empty string.
    /// </summary>
    protected string name = String.Empty;
    protected string mimeType = String.Empty;
    protected bool isDirectory;
    protected bool isAvailableToEud;
    protected int size;
    protected byte[] content;
    protected ImageData parent;

    private ImageDataLoadSpan loadSpan;

    /// <summary>
    /// A null span gives a new ImageDataLoadSpan(false); otherwise a new span is built from the
    /// argument, so the caller's span object is not the one this entity holds.
    /// </summary>
    public ImageDataBase(int identifier, ImageDataLoadSpan imageDataLoadSpan)
      : base(identifier) {
      if (imageDataLoadSpan == null) {
        this.loadSpan = new ImageDataLoadSpan(false);
      }
      else {
        this.loadSpan = new ImageDataLoadSpan(imageDataLoadSpan);
      }
    }

    /// <summary>
    /// Builds a span on first access if the field is null, so the getters and setters can reach the
    /// span through this property.
    /// </summary>
    public ImageDataLoadSpan LoadSpan {
      get {
        if (this.loadSpan == null) {
          this.loadSpan = new ImageDataLoadSpan(false);
        }

        return this.loadSpan;
      }
    }

    public virtual string Name {
      get {
        // New entities and those in the middle of loading return the field as stored, so Fill
        // never runs during a load.
        if (!this.IsLoading && !this.IsNew) {
          if (this.LoadSpan.Name.State == LoadSpanState.Unloaded) {
            // Only the first read of an unloaded field logs and sets Load; later reads call Fill
            // again without logging for as long as the state stays Unloaded.
            if (!LoadSpan.Name.Load) {
              this.LogLazyLoad();
              this.loadSpan.Name.Load = true;
            }

            // If this instance is not an ImageData, the as-cast passes null to Fill.
            ImageDataService.Fill(this as ImageData);
          }
        }

        return this.name;
      }
      set {
        this.VerifyIsEditable();

        // Null becomes an empty string and other values are trimmed, so "  logo.png " is stored as
        // "logo.png".
        string valueNotNull = value == null ? String.Empty : value.Trim();

        // While loading, the field is marked Loaded whatever the value. Otherwise it becomes Dirty
        // when it was never loaded or when the trimmed value differs, so assigning an equal value
        // to a loaded field leaves its state unchanged.
        if (this.IsLoading) {
          this.LoadSpan.Name.SetState(LoadSpanState.Loaded);
        }
        else if (this.LoadSpan.Name.State == LoadSpanState.Unloaded
                 || this.name != valueNotNull) {
          this.LoadSpan.Name.SetState(LoadSpanState.Dirty);
        }

        this.name = valueNotNull;
      }
    }

    public virtual string MimeType {
      get {
        if (!this.IsLoading && !this.IsNew) {
          if (this.LoadSpan.MimeType.State == LoadSpanState.Unloaded) {
            if (!LoadSpan.MimeType.Load) {
              this.LogLazyLoad();
              this.loadSpan.MimeType.Load = true;
            }

            ImageDataService.Fill(this as ImageData);
          }
        }

        return this.mimeType;
      }
      set {
        this.VerifyIsEditable();

        string valueNotNull = value == null ? String.Empty : value.Trim();

        if (this.IsLoading) {
          this.LoadSpan.MimeType.SetState(LoadSpanState.Loaded);
        }
        else if (this.LoadSpan.MimeType.State == LoadSpanState.Unloaded
                 || this.mimeType != valueNotNull) {
          this.LoadSpan.MimeType.SetState(LoadSpanState.Dirty);
        }

        this.mimeType = valueNotNull;
      }
    }

    public virtual bool IsDirectory {
      get {
        if (!this.IsLoading && !this.IsNew) {
          if (this.LoadSpan.IsDirectory.State == LoadSpanState.Unloaded) {
            if (!LoadSpan.IsDirectory.Load) {
              this.LogLazyLoad();
              this.loadSpan.IsDirectory.Load = true;
            }

            ImageDataService.Fill(this as ImageData);
          }
        }

        return this.isDirectory;
      }
      set {
        this.VerifyIsEditable();

        bool valueNotNull = value;

        if (this.IsLoading) {
          this.LoadSpan.IsDirectory.SetState(LoadSpanState.Loaded);
        }
        else if (this.LoadSpan.IsDirectory.State == LoadSpanState.Unloaded
                   || this.isDirectory != valueNotNull) {
          this.LoadSpan.IsDirectory.SetState(LoadSpanState.Dirty);
        }

        this.isDirectory = valueNotNull;
      }
    }

    public virtual bool IsAvailableToEud {
      get {
        if (!this.IsLoading && !this.IsNew) {
          if (this.LoadSpan.IsAvailableToEud.State == LoadSpanState.Unloaded) {
            if (!LoadSpan.IsAvailableToEud.Load) {
              this.LogLazyLoad();
              this.loadSpan.IsAvailableToEud.Load = true;
            }

            ImageDataService.Fill(this as ImageData);
          }
        }

        return this.isAvailableToEud;
      }
      set {
        this.VerifyIsEditable();

        bool valueNotNull = value;

        if (this.IsLoading) {
          this.LoadSpan.IsAvailableToEud.SetState(LoadSpanState.Loaded);
        }
        else if (this.LoadSpan.IsAvailableToEud.State == LoadSpanState.Unloaded
                   || this.isAvailableToEud != valueNotNull) {
          this.LoadSpan.IsAvailableToEud.SetState(LoadSpanState.Dirty);
        }

        this.isAvailableToEud = valueNotNull;
      }
    }

    public virtual int Size {
      get {
        if (!this.IsLoading && !this.IsNew) {
          if (this.LoadSpan.Size.State == LoadSpanState.Unloaded) {
            if (!LoadSpan.Size.Load) {
              this.LogLazyLoad();
              this.loadSpan.Size.Load = true;
            }

            ImageDataService.Fill(this as ImageData);
          }
        }

        return this.size;
      }
      set {
        this.VerifyIsEditable();

        int valueNotNull = value;

        if (this.IsLoading) {
          this.LoadSpan.Size.SetState(LoadSpanState.Loaded);
        }
        else if (this.LoadSpan.Size.State == LoadSpanState.Unloaded
                   || this.size != valueNotNull) {
          this.LoadSpan.Size.SetState(LoadSpanState.Dirty);
        }

        this.size = valueNotNull;
      }
    }

    public virtual byte[] Content {
      get {
        if (!this.IsLoading && !this.IsNew) {
          if (this.LoadSpan.Content.State == LoadSpanState.Unloaded) {
            if (!LoadSpan.Content.Load) {
              this.LogLazyLoad();
              this.loadSpan.Content.Load = true;
            }

            ImageDataService.Fill(this as ImageData);
          }
        }

        return this.content;
      }
      set {
        this.VerifyIsEditable();

        byte[] valueNotNull = value;

        // Arrays are compared by reference: a different array with the same bytes marks Content
        // Dirty, while changing bytes inside the current array does not.
        if (this.IsLoading) {
          this.LoadSpan.Content.SetState(LoadSpanState.Loaded);
        }
        else if (this.LoadSpan.Content.State == LoadSpanState.Unloaded
                   || this.content != valueNotNull) {
          this.LoadSpan.Content.SetState(LoadSpanState.Dirty);
        }

        this.content = valueNotNull;
      }
    }

    public virtual ImageData Parent {
      get {
        if (!this.IsLoading && !this.IsNew) {
          if (this.LoadSpan.Parent.State == LoadSpanState.Unloaded) {
            if (!LoadSpan.Parent.Load) {
              this.LogLazyLoad();
              this.LoadSpan.Parent.Load = true;
            }

            ImageDataService.Fill(this as ImageData);
          }
        }

        // With no parent set, a placeholder ImageData is created, so this getter never returns
        // null. The placeholder's span is merged into this entity's Parent sub-span and then
        // replaced by it, so both objects track the same state, and the placeholder is made
        // read-only.
        if ((object)this.parent == null) {
          this.parent = new ImageData();
          this.LoadSpan.Parent.Merge(this.parent.LoadSpan);
          this.parent.SetLoadSpan(this.LoadSpan.Parent);
          parent.SetReadOnly();
        }

        return this.parent;
      }
      set {
        this.VerifyIsEditable();

        ImageData valueNotNull = value;

        // Parents are compared by reference, so assigning the same object to a loaded Parent keeps
        // its state.
        if (this.IsLoading) {
          this.LoadSpan.Parent.SetState(LoadSpanState.Loaded);
        }
        else if (this.LoadSpan.Parent.State == LoadSpanState.Unloaded
                   || (object)this.parent != (object)valueNotNull) {
          this.LoadSpan.Parent.SetState(LoadSpanState.Dirty);
        }

        // Null may be stored here; the getter then substitutes a read-only placeholder.
        this.parent = valueNotNull;

        if ((object)this.parent != null) {
          // The merge and the span swap run only when the parent does not already hold this
          // entity's Parent sub-span, so reassigning the same parent does not merge a second time.
          if (Object.ReferenceEquals(this.parent.LoadSpan, this.LoadSpan.Parent) == false) {
            this.LoadSpan.Parent.Merge(this.parent.LoadSpan);
            this.parent.SetLoadSpan(this.LoadSpan.Parent);
          }

          parent.SetReadOnly();
        }
      }
    }

    /// <summary>
    /// Replaces the span object itself and throws on null. The Parent getter and setter use this
    /// method to make a related ImageData share this entity's nested span.
    /// </summary>
    internal void SetLoadSpan(ImageDataLoadSpan loadSpan) {
      if (loadSpan == null) {
        throw new ArgumentNullException("loadSpan");
      }

      this.loadSpan = loadSpan;
    }

    /// <summary>
    /// Marks a parent read-only only if one is set; this method does not create the getter's
    /// placeholder.
    /// </summary>
    internal override void SetReadOnly() {
      base.SetReadOnly();
      if ((object)this.parent != null) {
        this.parent.SetReadOnly();
      }
    }
  }
}

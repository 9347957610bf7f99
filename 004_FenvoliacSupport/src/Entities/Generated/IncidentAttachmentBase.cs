/*
 * Holds an incident attachment's number, creation date, file name, file type, size and bytes, each
 * read on demand. While a field's state in the IncidentAttachmentLoadSpan is Unloaded, reading
 * that field on a saved entity that is not loading calls IncidentAttachmentService.Fill before the
 * stored value is returned. Setters call VerifyIsEditable, then mark the field Loaded during a
 * load, or Dirty when it was unloaded or its value changed. FileSize is a separate field that the
 * FileData setter does not update.
 */
namespace Fenvolia.cSupport.Entities.Generated {
  using System;
  using Fenvolia.cSupport;
  using Fenvolia.cSupport.Entities;
  using Fenvolia.cSupport.Entities.LoadSpans;
  using Fenvolia.cSupport.Services;

  public abstract class IncidentAttachmentBase : EntityBase {
    public IncidentAttachmentBase()
      : this(0) {
    }

    public IncidentAttachmentBase(int identifier)
      : this(identifier, null) {
    }

    /// <summary>
    /// Strings start empty and CreatedDate starts at DateTime.MinValue, so an unfilled new
    /// attachment returns those values rather than null.
    /// </summary>
    protected string number = String.Empty;
    protected DateTime createdDate = DateTime.MinValue;
    protected string fileName = String.Empty;
    protected string fileType = String.Empty;
    protected int fileSize;
    /// <summary>
    /// Unlike the other fields, it has no default and stays null until it is set or filled.
    /// </summary>
    protected byte[] fileData;

    private IncidentAttachmentLoadSpan loadSpan;

    /// <summary>
    /// A null span gives a new IncidentAttachmentLoadSpan(false); otherwise a new span is built
    /// from the argument rather than storing it.
    /// </summary>
    public IncidentAttachmentBase(int identifier, IncidentAttachmentLoadSpan incidentAttachmentLoadSpan)
      : base(identifier) {
      if (incidentAttachmentLoadSpan == null) {
        this.loadSpan = new IncidentAttachmentLoadSpan(false);
      }
      else {
        this.loadSpan = new IncidentAttachmentLoadSpan(incidentAttachmentLoadSpan);
      }
    }

    /// <summary>
    /// Created on demand if the field is null.
    /// </summary>
    public IncidentAttachmentLoadSpan LoadSpan {
      get {
        if (this.loadSpan == null) {
          this.loadSpan = new IncidentAttachmentLoadSpan(false);
        }

        return this.loadSpan;
      }
    }

    public virtual string FileName {
      get {
        // New entities and those in the middle of loading skip filling and return the field as
        // stored.
        if (!this.IsLoading && !this.IsNew) {
          if (this.LoadSpan.FileName.State == LoadSpanState.Unloaded) {
            // The first read of an unloaded field logs and sets Load; every later read calls Fill
            // again for as long as its state stays Unloaded.
            if (!LoadSpan.FileName.Load) {
              this.LogLazyLoad();
              this.loadSpan.FileName.Load = true;
            }

            IncidentAttachmentService.Fill(this as IncidentAttachment);
          }
        }

        return this.fileName;
      }
      set {
        this.VerifyIsEditable();

        // For example, " report.pdf" is stored as "report.pdf", and null is stored as an empty
        // string.
        string valueNotNull = value == null ? String.Empty : value.Trim();

        // During a load the field is marked Loaded. Afterwards the field becomes Dirty if it was
        // unloaded or if it is given a different trimmed value.
        if (this.IsLoading) {
          this.LoadSpan.FileName.SetState(LoadSpanState.Loaded);
        }
        else if (this.LoadSpan.FileName.State == LoadSpanState.Unloaded
                 || this.fileName != valueNotNull) {
          this.LoadSpan.FileName.SetState(LoadSpanState.Dirty);
        }

        this.fileName = valueNotNull;
      }
    }

    public virtual string FileType {
      get {
        if (!this.IsLoading && !this.IsNew) {
          if (this.LoadSpan.FileType.State == LoadSpanState.Unloaded) {
            if (!LoadSpan.FileType.Load) {
              this.LogLazyLoad();
              this.loadSpan.FileType.Load = true;
            }

            IncidentAttachmentService.Fill(this as IncidentAttachment);
          }
        }

        return this.fileType;
      }
      set {
        this.VerifyIsEditable();

        string valueNotNull = value == null ? String.Empty : value.Trim();

        if (this.IsLoading) {
          this.LoadSpan.FileType.SetState(LoadSpanState.Loaded);
        }
        else if (this.LoadSpan.FileType.State == LoadSpanState.Unloaded
                 || this.fileType != valueNotNull) {
          this.LoadSpan.FileType.SetState(LoadSpanState.Dirty);
        }

        this.fileType = valueNotNull;
      }
    }

    public virtual int FileSize {
      get {
        if (!this.IsLoading && !this.IsNew) {
          if (this.LoadSpan.FileSize.State == LoadSpanState.Unloaded) {
            if (!LoadSpan.FileSize.Load) {
              this.LogLazyLoad();
              this.loadSpan.FileSize.Load = true;
            }

            IncidentAttachmentService.Fill(this as IncidentAttachment);
          }
        }

        return this.fileSize;
      }
      set {
        this.VerifyIsEditable();

        // FileSize accepts any int, including zero or negative values, and is not checked against
        // FileData.
        int valueNotNull = value;

        if (this.IsLoading) {
          this.LoadSpan.FileSize.SetState(LoadSpanState.Loaded);
        }
        else if (this.LoadSpan.FileSize.State == LoadSpanState.Unloaded
                   || this.fileSize != valueNotNull) {
          this.LoadSpan.FileSize.SetState(LoadSpanState.Dirty);
        }

        this.fileSize = valueNotNull;
      }
    }

    public virtual string Number {
      get {
        if (!this.IsLoading && !this.IsNew) {
          if (this.LoadSpan.Number.State == LoadSpanState.Unloaded) {
            if (!LoadSpan.Number.Load) {
              this.LogLazyLoad();
              this.loadSpan.Number.Load = true;
            }

            IncidentAttachmentService.Fill(this as IncidentAttachment);
          }
        }

        return this.number;
      }
      set {
        this.VerifyIsEditable();

        string valueNotNull = value == null ? String.Empty : value.Trim();

        if (this.IsLoading) {
          this.LoadSpan.Number.SetState(LoadSpanState.Loaded);
        }
        else if (this.LoadSpan.Number.State == LoadSpanState.Unloaded
                 || this.number != valueNotNull) {
          this.LoadSpan.Number.SetState(LoadSpanState.Dirty);
        }

        this.number = valueNotNull;
      }
    }

    public virtual byte[] FileData {
      get {
        if (!this.IsLoading && !this.IsNew) {
          if (this.LoadSpan.FileData.State == LoadSpanState.Unloaded) {
            if (!LoadSpan.FileData.Load) {
              this.LogLazyLoad();
              this.loadSpan.FileData.Load = true;
            }

            IncidentAttachmentService.Fill(this as IncidentAttachment);
          }
        }

        return this.fileData;
      }
      set {
        this.VerifyIsEditable();

        // Arrays are compared by reference: a new array with identical bytes marks FileData Dirty,
        // while editing bytes inside the current array does not change its state.
        byte[] valueNotNull = value;

        if (this.IsLoading) {
          this.LoadSpan.FileData.SetState(LoadSpanState.Loaded);
        }
        else if (this.LoadSpan.FileData.State == LoadSpanState.Unloaded
                   || this.fileData != valueNotNull) {
          this.LoadSpan.FileData.SetState(LoadSpanState.Dirty);
        }

        this.fileData = valueNotNull;
      }
    }

    public virtual DateTime CreatedDate {
      get {
        if (!this.IsLoading && !this.IsNew) {
          if (this.LoadSpan.CreatedDate.State == LoadSpanState.Unloaded) {
            if (!LoadSpan.CreatedDate.Load) {
              this.LogLazyLoad();
              this.loadSpan.CreatedDate.Load = true;
            }

            IncidentAttachmentService.Fill(this as IncidentAttachment);
          }
        }

        return this.createdDate;
      }
      set {
        this.VerifyIsEditable();

        // DateTime equality ignores Kind, so the same ticks with another Kind leave a loaded
        // date's state unchanged.
        DateTime valueNotNull = value;

        if (this.IsLoading) {
          this.LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
        }
        else if (this.LoadSpan.CreatedDate.State == LoadSpanState.Unloaded
                 || this.createdDate != valueNotNull) {
          this.LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
        }

        this.createdDate = valueNotNull;
      }
    }

    /// <summary>
    /// Replaces the span object itself and throws ArgumentNullException on null.
    /// </summary>
    internal void SetLoadSpan(IncidentAttachmentLoadSpan loadSpan) {
      if (loadSpan == null) {
        throw new ArgumentNullException("loadSpan");
      }

      this.loadSpan = loadSpan;
    }

    /// <summary>
    /// Adds nothing to the base behaviour, since this entity holds no related object to pass
    /// read-only status to.
    /// </summary>
    internal override void SetReadOnly() {
      base.SetReadOnly();
    }
  }
}

/*
 * Holds a history record with a creation date, an entry text, an incident number and an owning
 * SupportRepresentative, each loaded on demand. Getters on a saved entity that is not loading call
 * IncidentApprovalHistoryService.Fill while the field's state in the
 * IncidentApprovalHistoryLoadSpan is Unloaded. Setters check editability, then mark the field
 * Loaded during a load, or Dirty when it was unloaded or its value changed. The Owner relation
 * shares the Owner sub-span with the SupportRepresentative it holds, and marking the record
 * read-only also marks the owner.
 */
namespace Fenvolia.cSupport.Entities.Generated {
  using System;
  using Fenvolia.cSupport;
  using Fenvolia.cSupport.Entities;
  using Fenvolia.cSupport.Entities.LoadSpans;
  using Fenvolia.cSupport.Services;

  public abstract class IncidentApprovalHistoryBase : EntityBase {
    public IncidentApprovalHistoryBase()
      : this(0) {
    }

    public IncidentApprovalHistoryBase(int identifier)
      : this(identifier, null) {
    }

    /// <summary>
    /// CreatedDate starts at DateTime.MinValue, which is what a reader sees until the date is set
    /// or filled.
    /// </summary>
    protected DateTime createdDate = DateTime.MinValue;
    protected string entry = String.Empty;
    protected string incidentNumber = String.Empty;
    protected SupportRepresentative owner;

    private IncidentApprovalHistoryLoadSpan loadSpan;

    /// <summary>
    /// A null span gives a new IncidentApprovalHistoryLoadSpan(false); otherwise a new span is
    /// built from the argument rather than storing it.
    /// </summary>
    public IncidentApprovalHistoryBase(int identifier, IncidentApprovalHistoryLoadSpan incidentApprovalHistoryLoadSpan)
      : base(identifier) {
      if (incidentApprovalHistoryLoadSpan == null) {
        this.loadSpan = new IncidentApprovalHistoryLoadSpan(false);
      }
      else {
        this.loadSpan = new IncidentApprovalHistoryLoadSpan(incidentApprovalHistoryLoadSpan);
      }
    }

    public IncidentApprovalHistoryLoadSpan LoadSpan {
      get {
        if (this.loadSpan == null) {
          this.loadSpan = new IncidentApprovalHistoryLoadSpan(false);
        }

        return this.loadSpan;
      }
    }

    public virtual DateTime CreatedDate {
      get {
        if (!this.IsLoading && !this.IsNew) {
          if (this.LoadSpan.CreatedDate.State == LoadSpanState.Unloaded) {
            // Only the first such read logs and sets Load; Fill is called on each read while the
            // state stays Unloaded.
            if (!LoadSpan.CreatedDate.Load) {
              this.LogLazyLoad();
              this.loadSpan.CreatedDate.Load = true;
            }

            IncidentApprovalHistoryService.Fill(this as IncidentApprovalHistory);
          }
        }

        return this.createdDate;
      }
      set {
        this.VerifyIsEditable();

        // DateTime equality compares ticks and ignores Kind, so the same instant tagged with a
        // different Kind counts as unchanged.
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

    public virtual string Entry {
      get {
        if (!this.IsLoading && !this.IsNew) {
          if (this.LoadSpan.Entry.State == LoadSpanState.Unloaded) {
            if (!LoadSpan.Entry.Load) {
              this.LogLazyLoad();
              this.loadSpan.Entry.Load = true;
            }

            IncidentApprovalHistoryService.Fill(this as IncidentApprovalHistory);
          }
        }

        return this.entry;
      }
      set {
        this.VerifyIsEditable();

        // Null becomes an empty string and text is trimmed before the comparison, so replacing
        // "Approved" with " Approved " on a loaded record does not mark it Dirty.
        string valueNotNull = value == null ? String.Empty : value.Trim();

        if (this.IsLoading) {
          this.LoadSpan.Entry.SetState(LoadSpanState.Loaded);
        }
        else if (this.LoadSpan.Entry.State == LoadSpanState.Unloaded
                 || this.entry != valueNotNull) {
          this.LoadSpan.Entry.SetState(LoadSpanState.Dirty);
        }

        this.entry = valueNotNull;
      }
    }

    public virtual string IncidentNumber {
      get {
        if (!this.IsLoading && !this.IsNew) {
          if (this.LoadSpan.IncidentNumber.State == LoadSpanState.Unloaded) {
            if (!LoadSpan.IncidentNumber.Load) {
              this.LogLazyLoad();
              this.loadSpan.IncidentNumber.Load = true;
            }

            IncidentApprovalHistoryService.Fill(this as IncidentApprovalHistory);
          }
        }

        return this.incidentNumber;
      }
      set {
        this.VerifyIsEditable();

        string valueNotNull = value == null ? String.Empty : value.Trim();

        if (this.IsLoading) {
          this.LoadSpan.IncidentNumber.SetState(LoadSpanState.Loaded);
        }
        else if (this.LoadSpan.IncidentNumber.State == LoadSpanState.Unloaded
                 || this.incidentNumber != valueNotNull) {
          this.LoadSpan.IncidentNumber.SetState(LoadSpanState.Dirty);
        }

        this.incidentNumber = valueNotNull;
      }
    }

    public virtual SupportRepresentative Owner {
      get {
        if (!this.IsLoading && !this.IsNew) {
          if (this.LoadSpan.Owner.State == LoadSpanState.Unloaded) {
            if (!LoadSpan.Owner.Load) {
              this.LogLazyLoad();
              this.LoadSpan.Owner.Load = true;
            }

            IncidentApprovalHistoryService.Fill(this as IncidentApprovalHistory);
          }
        }

        // With no owner set, a placeholder SupportRepresentative is created, so Owner never
        // returns null. Its own span is merged into this record's Owner sub-span, it is then given
        // that sub-span, and it is made read-only.
        if ((object)this.owner == null) {
          this.owner = new SupportRepresentative();
          this.LoadSpan.Owner.Merge(this.owner.LoadSpan);
          this.owner.SetLoadSpan(this.LoadSpan.Owner);
          owner.SetReadOnly();
        }

        return this.owner;
      }
      set {
        this.VerifyIsEditable();

        SupportRepresentative valueNotNull = value;

        // Owners are compared by reference, so a different SupportRepresentative object with the
        // same data still marks the field Dirty.
        if (this.IsLoading) {
          this.LoadSpan.Owner.SetState(LoadSpanState.Loaded);
        }
        else if (this.LoadSpan.Owner.State == LoadSpanState.Unloaded
                   || (object)this.owner != (object)valueNotNull) {
          this.LoadSpan.Owner.SetState(LoadSpanState.Dirty);
        }

        this.owner = valueNotNull;

        if ((object)this.owner != null) {
          // The merge and the span swap are skipped when the owner already holds this record's
          // Owner sub-span.
          if (Object.ReferenceEquals(this.owner.LoadSpan, this.LoadSpan.Owner) == false) {
            this.LoadSpan.Owner.Merge(this.owner.LoadSpan);
            this.owner.SetLoadSpan(this.LoadSpan.Owner);
          }

          // The assigned owner is marked read-only. A null owner is stored as is and later
          // replaced by the getter's placeholder.
          owner.SetReadOnly();
        }
      }
    }

    /// <summary>
    /// Replaces the span object outright and rejects null.
    /// </summary>
    internal void SetLoadSpan(IncidentApprovalHistoryLoadSpan loadSpan) {
      if (loadSpan == null) {
        throw new ArgumentNullException("loadSpan");
      }

      this.loadSpan = loadSpan;
    }

    /// <summary>
    /// Read-only status passes to the owner only if one is set; this method does not create the
    /// getter's placeholder.
    /// </summary>
    internal override void SetReadOnly() {
      base.SetReadOnly();
      if ((object)this.owner != null) {
        this.owner.SetReadOnly();
      }
    }
  }
}

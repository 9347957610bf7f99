/*
 * Holds an impact's name, position and pending-deletion flag, with per-field lazy loading and
 * change tracking through an ImpactLoadSpan. Reading a field on a saved entity that is not loading
 * calls ImpactService.Fill while that field's state is Unloaded. Setters mark the field Loaded
 * during a load, or Dirty when it was unloaded or its value changed. It holds no related entity,
 * so it has no nested span, and its SetReadOnly adds nothing to the base call.
 */
namespace Fenvolia.cSupport.Entities.Generated {
  using System;
  using Fenvolia.cSupport;
  using Fenvolia.cSupport.Entities;
  using Fenvolia.cSupport.Entities.LoadSpans;
  using Fenvolia.cSupport.Services;

  public abstract class ImpactBase : EntityBase {
    public ImpactBase()
      : this(0) {
    }

    public ImpactBase(int identifier)
      : this(identifier, null) {
    }

    protected string name = String.Empty;
    protected int position;
    protected bool pendingDeletion;

    private ImpactLoadSpan loadSpan;

    /// <summary>
    /// A null span gives a new ImpactLoadSpan(false); any other span is used to build a new one
    /// rather than being stored.
    /// </summary>
    public ImpactBase(int identifier, ImpactLoadSpan impactLoadSpan)
      : base(identifier) {
      if (impactLoadSpan == null) {
        this.loadSpan = new ImpactLoadSpan(false);
      }
      else {
        this.loadSpan = new ImpactLoadSpan(impactLoadSpan);
      }
    }

    public ImpactLoadSpan LoadSpan {
      get {
        if (this.loadSpan == null) {
          this.loadSpan = new ImpactLoadSpan(false);
        }

        return this.loadSpan;
      }
    }

    public virtual string Name {
      get {
        if (!this.IsLoading && !this.IsNew) {
          if (this.LoadSpan.Name.State == LoadSpanState.Unloaded) {
            // The first read of an unloaded field logs the lazy load and sets Load; reads after
            // that still call Fill for as long as the state stays Unloaded.
            if (!LoadSpan.Name.Load) {
              this.LogLazyLoad();
              this.loadSpan.Name.Load = true;
            }

            ImpactService.Fill(this as Impact);
          }
        }

        return this.name;
      }
      set {
        this.VerifyIsEditable();

        // Null is stored as an empty string and other names are trimmed, so " High " becomes
        // "High".
        string valueNotNull = value == null ? String.Empty : value.Trim();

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

    public virtual int Position {
      get {
        if (!this.IsLoading && !this.IsNew) {
          if (this.LoadSpan.Position.State == LoadSpanState.Unloaded) {
            if (!LoadSpan.Position.Load) {
              this.LogLazyLoad();
              this.loadSpan.Position.Load = true;
            }

            ImpactService.Fill(this as Impact);
          }
        }

        return this.position;
      }
      set {
        this.VerifyIsEditable();

        int valueNotNull = value;

        // During loading the position is marked Loaded. Afterwards, writing the value the field
        // already holds (3 over 3) leaves a loaded field's state alone, while writing 4 over 3
        // marks it Dirty.
        if (this.IsLoading) {
          this.LoadSpan.Position.SetState(LoadSpanState.Loaded);
        }
        else if (this.LoadSpan.Position.State == LoadSpanState.Unloaded
                   || this.position != valueNotNull) {
          this.LoadSpan.Position.SetState(LoadSpanState.Dirty);
        }

        this.position = valueNotNull;
      }
    }

    public virtual bool PendingDeletion {
      get {
        if (!this.IsLoading && !this.IsNew) {
          if (this.LoadSpan.PendingDeletion.State == LoadSpanState.Unloaded) {
            if (!LoadSpan.PendingDeletion.Load) {
              this.LogLazyLoad();
              this.loadSpan.PendingDeletion.Load = true;
            }

            ImpactService.Fill(this as Impact);
          }
        }

        return this.pendingDeletion;
      }
      set {
        this.VerifyIsEditable();

        bool valueNotNull = value;

        if (this.IsLoading) {
          this.LoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
        }
        else if (this.LoadSpan.PendingDeletion.State == LoadSpanState.Unloaded
                   || this.pendingDeletion != valueNotNull) {
          this.LoadSpan.PendingDeletion.SetState(LoadSpanState.Dirty);
        }

        this.pendingDeletion = valueNotNull;
      }
    }

    /// <summary>
    /// Swaps in the given span object itself rather than building a new one, and throws
    /// ArgumentNullException on null.
    /// </summary>
    internal void SetLoadSpan(ImpactLoadSpan loadSpan) {
      if (loadSpan == null) {
        throw new ArgumentNullException("loadSpan");
      }

      this.loadSpan = loadSpan;
    }

    internal override void SetReadOnly() {
      base.SetReadOnly();
    }
  }
}

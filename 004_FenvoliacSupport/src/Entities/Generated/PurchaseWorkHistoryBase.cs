/*
 * Base class for a purchase work-history entity whose fields load lazily. A getter on an entity
 * that is neither loading nor new, reading a field still Unloaded in its load span, first flags
 * that field and calls PurchaseWorkHistoryService.Fill on itself, then returns the backing value.
 * Setters record each field's state in the same span: Loaded while IsLoading is true, otherwise
 * Dirty when the field was Unloaded or the value changed. The Owner representative shares the
 * nested LoadSpan.Owner span and is kept read-only, and SetReadOnly cascades to it.
 */
using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Generated {
  public abstract class PurchaseWorkHistoryBase : EntityBase {
    #region Constructors

    public PurchaseWorkHistoryBase() : this( 0 ) {}

    public PurchaseWorkHistoryBase( int identifier ) :
      this( identifier, ( PurchaseWorkHistoryLoadSpan )null ) {}

    /// <summary>
    /// A new span is built from the caller's span rather than keeping the caller's reference; with
    /// no span given, one is built from false.
    /// </summary>
    public PurchaseWorkHistoryBase(
      int identifier,
      PurchaseWorkHistoryLoadSpan purchaseWorkHistoryLoadSpan ) :
      base( identifier ) {
      if( purchaseWorkHistoryLoadSpan == null ) {
        loadSpan = new PurchaseWorkHistoryLoadSpan( false );
      } else {
        loadSpan = new PurchaseWorkHistoryLoadSpan( purchaseWorkHistoryLoadSpan );
      }
    }

    #endregion

    #region Load Span

    private PurchaseWorkHistoryLoadSpan loadSpan;
        
    /// <summary>
    /// If the field is ever null, a fresh span is created here, so getters and setters can use it
    /// without null checks.
    /// </summary>
    public PurchaseWorkHistoryLoadSpan LoadSpan {
      get {
        if( loadSpan == null ) {
          loadSpan = new PurchaseWorkHistoryLoadSpan( false );
        }
        return loadSpan;
      }
    }

    #endregion

    #region CreatedDate Property

    protected System.DateTime createdDate = System.DateTime.MinValue;
    
    public virtual System.DateTime CreatedDate {
      get {
          // Only an existing entity outside a load fetches lazily; for a new entity this returns
          // the backing field as is, here MinValue until set.
          if( !IsLoading && !IsNew && LoadSpan.CreatedDate.State == LoadSpanState.Unloaded ) {
            // The lazy load is logged only while the Load flag is still off. If Fill leaves the
            // field Unloaded, each later read calls Fill again without logging.
            if( !LoadSpan.CreatedDate.Load ) {
              LogLazyLoad();
              loadSpan.CreatedDate.Load = true;
            }
            PurchaseWorkHistoryService.Fill( ( PurchaseWorkHistory )this );
          }
          return createdDate;
        }
      set {
        VerifyIsEditable();
        System.DateTime tValue = value;
        // During a load the value comes from storage, so the field is marked Loaded, not Dirty.
        if( IsLoading ) {
          LoadSpan.CreatedDate.SetState( LoadSpanState.Loaded );
        } else {
          // An Unloaded field turns Dirty even when the value matches the default, since no stored
          // value was read to compare. A Loaded field set to an equal value keeps its state; for
          // example, setting the same date again after a load leaves it Loaded.
          if( LoadSpan.CreatedDate.State ==
            LoadSpanState.Unloaded ||
            createdDate != tValue ) {
            LoadSpan.CreatedDate.SetState( LoadSpanState.Dirty );
          }
        }
        createdDate = tValue;
      }
    }

    #endregion

    #region Entry Property

    protected string entry = String.Empty;
    
    public virtual string Entry {
      get {
          if( !IsLoading && !IsNew && LoadSpan.Entry.State == LoadSpanState.Unloaded ) {
            if( !LoadSpan.Entry.Load ) {
              LogLazyLoad();
              loadSpan.Entry.Load = true;
            }
            PurchaseWorkHistoryService.Fill( ( PurchaseWorkHistory )this );
          }
          return entry;
        }
      set {
        VerifyIsEditable();
        // Null becomes empty and whitespace is trimmed before comparing, so setting "  A1 " over a
        // loaded "A1" marks nothing Dirty.
        string tValue = value == null ? String.Empty : value.Trim();
        if( IsLoading ) {
          LoadSpan.Entry.SetState( LoadSpanState.Loaded );
        } else {
          if( LoadSpan.Entry.State ==
            LoadSpanState.Unloaded ||
            entry != tValue ) {
            LoadSpan.Entry.SetState( LoadSpanState.Dirty );
          }
        }
        entry = tValue;
      }
    }

    #endregion

    #region PurchaseNumber Property

    protected string purchaseNumber = String.Empty;
    
    public virtual string PurchaseNumber {
      get {
          if( !IsLoading && !IsNew && LoadSpan.PurchaseNumber.State == LoadSpanState.Unloaded ) {
            if( !LoadSpan.PurchaseNumber.Load ) {
              LogLazyLoad();
              loadSpan.PurchaseNumber.Load = true;
            }
            PurchaseWorkHistoryService.Fill( ( PurchaseWorkHistory )this );
          }
          return purchaseNumber;
        }
      set {
        VerifyIsEditable();
        string tValue = value == null ? String.Empty : value.Trim();
        if( IsLoading ) {
          LoadSpan.PurchaseNumber.SetState( LoadSpanState.Loaded );
        } else {
          if( LoadSpan.PurchaseNumber.State ==
            LoadSpanState.Unloaded ||
            purchaseNumber != tValue ) {
            LoadSpan.PurchaseNumber.SetState( LoadSpanState.Dirty );
          }
        }
        purchaseNumber = tValue;
      }
    }

    #endregion

    #region TimeWorked Property

    protected int timeWorked;
    
    public virtual int TimeWorked {
      get {
          if( !IsLoading && !IsNew && LoadSpan.TimeWorked.State == LoadSpanState.Unloaded ) {
            if( !LoadSpan.TimeWorked.Load ) {
              LogLazyLoad();
              loadSpan.TimeWorked.Load = true;
            }
            PurchaseWorkHistoryService.Fill( ( PurchaseWorkHistory )this );
          }
          return timeWorked;
        }
      set {
        VerifyIsEditable();
        int tValue = value;
        if( IsLoading ) {
          LoadSpan.TimeWorked.SetState( LoadSpanState.Loaded );
        } else {
          if( LoadSpan.TimeWorked.State ==
            LoadSpanState.Unloaded ||
            timeWorked != tValue ) {
            LoadSpan.TimeWorked.SetState( LoadSpanState.Dirty );
          }
        }
        timeWorked = tValue;
      }
    }

    #endregion

    #region Owner Property

    protected SupportRepresentative owner;

    public virtual SupportRepresentative Owner {
      get {
          if( !IsLoading && !IsNew && LoadSpan.Owner.State == LoadSpanState.Unloaded ) {
            if( !LoadSpan.Owner.Load ) {
              LogLazyLoad();
              LoadSpan.Owner.Load = true;
            }
            PurchaseWorkHistoryService.Fill( ( PurchaseWorkHistory )this );
          }
          // If Fill supplied no owner, a blank read-only SupportRepresentative takes its place, so
          // this getter never returns null; it adopts LoadSpan.Owner as its span.
          if( this.owner == null ) {
            this.owner = new SupportRepresentative();
            LoadSpan.Owner.Merge( this.owner.LoadSpan );
            this.owner.SetLoadSpan( LoadSpan.Owner );
            owner.SetReadOnly();
          }
          return owner;
        }
      set {
        VerifyIsEditable();
        SupportRepresentative tValue = value;
        if( IsLoading ) {
          LoadSpan.Owner.SetState( LoadSpanState.Loaded );
        } else {
          if( LoadSpan.Owner.State ==
            LoadSpanState.Unloaded ||
            this.owner != tValue ) {
            LoadSpan.Owner.SetState( LoadSpanState.Dirty );
          }
        }
        this.owner = tValue;
        if( this.owner != null ) {
          // Only a representative not already using LoadSpan.Owner has its span passed to Merge
          // and then replaced, so reassigning the same object skips the merge.
          if( this.owner.LoadSpan != this.LoadSpan.Owner ) {
            LoadSpan.Owner.Merge( this.owner.LoadSpan );
            this.owner.SetLoadSpan( LoadSpan.Owner );
          }
          this.owner.SetReadOnly();
        }
      }
    }

    #endregion

    /// <summary>
    /// Unlike the constructor, this keeps the given span by reference, so this entity and the
    /// caller use the same span object. Null throws ArgumentNullException.
    /// </summary>
    internal void SetLoadSpan( PurchaseWorkHistoryLoadSpan loadSpan ) {
      if( loadSpan == null ) {
        throw new ArgumentNullException( "loadSpan" );
      }
      this.loadSpan = loadSpan;
    }

    /// <summary>
    /// Cascades to an owner already held; a placeholder created later by the getter is made
    /// read-only there.
    /// </summary>
    internal override void SetReadOnly() {
      base.SetReadOnly();
      if( this.owner != null ) {
        this.owner.SetReadOnly();
      }
    }

  }
}

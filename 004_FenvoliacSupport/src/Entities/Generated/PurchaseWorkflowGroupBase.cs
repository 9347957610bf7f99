/*
 * Base class for a purchase workflow-group entity using the same lazy-load pattern. A getter on an
 * existing entity outside a load, reading a field still Unloaded, flags it and calls
 * PurchaseWorkflowGroupService.Fill on itself. Setters mark fields Loaded during a load, or Dirty
 * when the field was Unloaded or the value changed. The related Purchase shares the nested
 * LoadSpan.Purchase span and is kept read-only.
 */
using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Generated {
  public abstract class PurchaseWorkflowGroupBase : EntityBase {
    #region Constructors

    public PurchaseWorkflowGroupBase() : this( 0 ) {}

    public PurchaseWorkflowGroupBase( int identifier ) :
      this( identifier, ( PurchaseWorkflowGroupLoadSpan )null ) {}

    /// <summary>
    /// The given span is copied into a new span object instead of being shared; with null, a fresh
    /// span is built from false.
    /// </summary>
    public PurchaseWorkflowGroupBase(
      int identifier,
      PurchaseWorkflowGroupLoadSpan purchaseWorkflowGroupLoadSpan ) :
      base( identifier ) {
      if( purchaseWorkflowGroupLoadSpan == null ) {
        loadSpan = new PurchaseWorkflowGroupLoadSpan( false );
      } else {
        loadSpan = new PurchaseWorkflowGroupLoadSpan( purchaseWorkflowGroupLoadSpan );
      }
    }

    #endregion

    #region Load Span

    private PurchaseWorkflowGroupLoadSpan loadSpan;
        
    public PurchaseWorkflowGroupLoadSpan LoadSpan {
      get {
        if( loadSpan == null ) {
          loadSpan = new PurchaseWorkflowGroupLoadSpan( false );
        }
        return loadSpan;
      }
    }

    #endregion

    #region WorkflowGroupGuid Property

    protected System.Guid workflowGroupGuid = System.Guid.Empty;
    
    public virtual System.Guid WorkflowGroupGuid {
      get {
          // For a new entity, or during a load, this skips Fill and returns the field, which is
          // Guid.Empty until set.
          if( !IsLoading && !IsNew && LoadSpan.WorkflowGroupGuid.State == LoadSpanState.Unloaded ) {
            if( !LoadSpan.WorkflowGroupGuid.Load ) {
              LogLazyLoad();
              loadSpan.WorkflowGroupGuid.Load = true;
            }
            PurchaseWorkflowGroupService.Fill( ( PurchaseWorkflowGroup )this );
          }
          return workflowGroupGuid;
        }
      set {
        VerifyIsEditable();
        System.Guid tValue = value;
        if( IsLoading ) {
          LoadSpan.WorkflowGroupGuid.SetState( LoadSpanState.Loaded );
        } else {
          if( LoadSpan.WorkflowGroupGuid.State ==
            LoadSpanState.Unloaded ||
            workflowGroupGuid != tValue ) {
            LoadSpan.WorkflowGroupGuid.SetState( LoadSpanState.Dirty );
          }
        }
        workflowGroupGuid = tValue;
      }
    }

    #endregion

    #region Purchase Property

    protected Purchase purchase;

    public virtual Purchase Purchase {
      get {
          if( !IsLoading && !IsNew && LoadSpan.Purchase.State == LoadSpanState.Unloaded ) {
            if( !LoadSpan.Purchase.Load ) {
              LogLazyLoad();
              LoadSpan.Purchase.Load = true;
            }
            PurchaseWorkflowGroupService.Fill( ( PurchaseWorkflowGroup )this );
          }
          // A missing purchase is replaced by a blank read-only Purchase that adopts
          // LoadSpan.Purchase, so callers never receive null from this getter.
          if( this.purchase == null ) {
            this.purchase = new Purchase();
            LoadSpan.Purchase.Merge( this.purchase.LoadSpan );
            this.purchase.SetLoadSpan( LoadSpan.Purchase );
            purchase.SetReadOnly();
          }
          return purchase;
        }
      set {
        VerifyIsEditable();
        Purchase tValue = value;
        if( IsLoading ) {
          LoadSpan.Purchase.SetState( LoadSpanState.Loaded );
        } else {
          // Assigning null still counts as a change when a purchase was held, and the next read
          // then creates a placeholder.
          if( LoadSpan.Purchase.State ==
            LoadSpanState.Unloaded ||
            this.purchase != tValue ) {
            LoadSpan.Purchase.SetState( LoadSpanState.Dirty );
          }
        }
        this.purchase = tValue;
        if( this.purchase != null ) {
          // The merge and span swap happen only when the purchase does not already use this
          // entity's nested span.
          if( this.purchase.LoadSpan != this.LoadSpan.Purchase ) {
            LoadSpan.Purchase.Merge( this.purchase.LoadSpan );
            this.purchase.SetLoadSpan( LoadSpan.Purchase );
          }
          this.purchase.SetReadOnly();
        }
      }
    }

    #endregion

    /// <summary>
    /// Stores the given span by reference so both sides share one object; null throws
    /// ArgumentNullException.
    /// </summary>
    internal void SetLoadSpan( PurchaseWorkflowGroupLoadSpan loadSpan ) {
      if( loadSpan == null ) {
        throw new ArgumentNullException( "loadSpan" );
      }
      this.loadSpan = loadSpan;
    }

    /// <summary>
    /// Read-only is pushed down to a purchase already held; a placeholder created later is made
    /// read-only by the getter.
    /// </summary>
    internal override void SetReadOnly() {
      base.SetReadOnly();
      if( this.purchase != null ) {
        this.purchase.SetReadOnly();
      }
    }

  }
}

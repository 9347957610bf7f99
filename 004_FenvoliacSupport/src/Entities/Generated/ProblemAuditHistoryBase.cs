/*
 * Base entity for a problem audit record with lazy, per-field loading: it holds a created date,
 * entry text, problem number and an owning support representative. Each property keeps its state
 * in a shared ProblemAuditHistoryLoadSpan. Reading a field that is still Unloaded on an entity
 * that is neither new nor loading casts itself to ProblemAuditHistory and has
 * ProblemAuditHistoryService.Fill populate it. Writes mark the field Loaded while loading,
 * otherwise Dirty. The owner entity is linked to the Owner node of this span and kept read-only.
 */
namespace Fenvolia.cSupport.Entities.Generated {
	using System;

	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;

	public abstract class ProblemAuditHistoryBase : EntityBase {
		public ProblemAuditHistoryBase() : this( 0 ) {}
		public ProblemAuditHistoryBase( int identifier ) : this( identifier, null ) {}

        protected System.DateTime createdDate = System.DateTime.MinValue;
        protected string entry = String.Empty;
        protected string problemNumber = String.Empty;

		/// <summary>
		/// A null span yields a fresh span built with false; otherwise a new span is built from the
		/// given one rather than storing the caller's instance.
		/// </summary>
		public ProblemAuditHistoryBase( int identifier, ProblemAuditHistoryLoadSpan problemAuditHistoryLoadSpan ) : base( identifier ) {
			if ( problemAuditHistoryLoadSpan == null ) {
				this.loadSpan = new ProblemAuditHistoryLoadSpan( false );
				return;
			}
			this.loadSpan = new ProblemAuditHistoryLoadSpan( problemAuditHistoryLoadSpan );
		}

		private ProblemAuditHistoryLoadSpan loadSpan;
		public ProblemAuditHistoryLoadSpan LoadSpan {
			get {
				// Falls back to a fresh span so property accessors never dereference null.
				if ( loadSpan == null ) { this.loadSpan = new ProblemAuditHistoryLoadSpan( false ); }
				return loadSpan;
			}
		}

        public virtual System.DateTime CreatedDate {
            get {
                // Only persisted entities outside a load trigger Fill; new entities just return
                // their field values.
                if ( !this.IsLoading && !this.IsNew && this.LoadSpan.CreatedDate.State == LoadSpanState.Unloaded ) {
                    // The Load flag is set before Fill, so the lazy load is logged once per field
                    // while the flag stays true.
                    if ( !this.LoadSpan.CreatedDate.Load ) { this.LogLazyLoad(); this.loadSpan.CreatedDate.Load = true; }
                    ProblemAuditHistoryService.Fill( ( ProblemAuditHistory )this );
                }
                return this.createdDate;
            }
            set {
                this.VerifyIsEditable();
                System.DateTime nv = value;
                if ( this.IsLoading ) {
                    this.LoadSpan.CreatedDate.SetState( LoadSpanState.Loaded );
                } else if ( this.LoadSpan.CreatedDate.State == LoadSpanState.Unloaded || this.createdDate != nv ) {
                    this.LoadSpan.CreatedDate.SetState( LoadSpanState.Dirty );
                }
                this.createdDate = nv;
            }
        }

        public virtual string Entry {
            get {
                if ( !this.IsLoading && !this.IsNew && this.LoadSpan.Entry.State == LoadSpanState.Unloaded ) {
                    if ( !this.LoadSpan.Entry.Load ) { this.LogLazyLoad(); this.loadSpan.Entry.Load = true; }
                    ProblemAuditHistoryService.Fill( ( ProblemAuditHistory )this );
                }
                return this.entry;
            }
            set {
                this.VerifyIsEditable();
                // Null is stored as empty and whitespace is trimmed, so assigning " A1 " when
                // entry is already "A1" leaves a loaded field's state unchanged.
                string nv = ( value == null ? string.Empty : value.Trim() );
                if ( this.IsLoading ) {
                    this.LoadSpan.Entry.SetState( LoadSpanState.Loaded );
                } else if ( this.LoadSpan.Entry.State == LoadSpanState.Unloaded || this.entry != nv ) {
                    this.LoadSpan.Entry.SetState( LoadSpanState.Dirty );
                }
                this.entry = nv;
            }
        }

        public virtual string ProblemNumber {
            get {
                if ( !this.IsLoading && !this.IsNew && this.LoadSpan.ProblemNumber.State == LoadSpanState.Unloaded ) {
                    if ( !this.LoadSpan.ProblemNumber.Load ) { this.LogLazyLoad(); this.loadSpan.ProblemNumber.Load = true; }
                    ProblemAuditHistoryService.Fill( ( ProblemAuditHistory )this );
                }
                return this.problemNumber;
            }
            set {
                this.VerifyIsEditable();
                string nv = ( value == null ? string.Empty : value.Trim() );
                if ( this.IsLoading ) {
                    this.LoadSpan.ProblemNumber.SetState( LoadSpanState.Loaded );
                } else if ( this.LoadSpan.ProblemNumber.State == LoadSpanState.Unloaded || this.problemNumber != nv ) {
                    this.LoadSpan.ProblemNumber.SetState( LoadSpanState.Dirty );
                }
                this.problemNumber = nv;
            }
        }

        protected SupportRepresentative owner;
		public virtual SupportRepresentative Owner {
			get {
				if ( !this.IsLoading && !this.IsNew && this.LoadSpan.Owner.State == LoadSpanState.Unloaded ) {
					if ( !this.LoadSpan.Owner.Load ) { this.LogLazyLoad(); this.LoadSpan.Owner.Load = true; }
					ProblemAuditHistoryService.Fill( ( ProblemAuditHistory )this );
				}
				// If Fill left no owner, a read-only placeholder is created and bound to this
				// span's Owner node, so the getter never returns null.
				if ( this.owner == null ) { this.owner = new SupportRepresentative(); this.LoadSpan.Owner.Merge( this.owner.LoadSpan ); this.owner.SetLoadSpan( this.LoadSpan.Owner ); this.owner.SetReadOnly(); }
				return this.owner;
			}
			set {
				this.VerifyIsEditable();
				SupportRepresentative nv = value;
				if ( this.IsLoading ) {
					this.LoadSpan.Owner.SetState( LoadSpanState.Loaded );
				} else if ( this.LoadSpan.Owner.State == LoadSpanState.Unloaded || this.owner != nv ) {
					this.LoadSpan.Owner.SetState( LoadSpanState.Dirty );
				}
				this.owner = nv;
				if ( this.owner != null ) {
					// Re-linking happens only when the owner is not already on this span's Owner
					// node; its own span is merged in first so its load state is kept, then both
					// share one node.
					if ( object.ReferenceEquals( this.owner.LoadSpan, this.LoadSpan.Owner ) == false ) {
						this.LoadSpan.Owner.Merge( this.owner.LoadSpan );
						this.owner.SetLoadSpan( this.LoadSpan.Owner );
					}
					// Owners reached through an audit record cannot be edited via it.
					this.owner.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Null is rejected so the LoadSpan getter's fallback is the only source of a fresh span.
		/// </summary>
		internal void SetLoadSpan( ProblemAuditHistoryLoadSpan loadSpan ) {
			if ( loadSpan == null ) {
				throw new ArgumentNullException( "loadSpan" );
			}
			this.loadSpan = loadSpan;
		}

		internal override void SetReadOnly() {
			base.SetReadOnly();
            // Read-only status is passed down to an already-set owner.
            if ( this.owner != null ) { this.owner.SetReadOnly(); }
		}
	}
}

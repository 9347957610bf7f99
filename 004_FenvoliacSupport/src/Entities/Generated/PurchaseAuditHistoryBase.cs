/*
 * Holds an audit-history record (creation date, entry text, purchase number and owning support
 * representative), with per-field lazy loading through PurchaseAuditHistoryService.Fill and change
 * tracking in a PurchaseAuditHistoryLoadSpan. Each getter on a saved entity outside a load fills a
 * NotLoaded field before returning it. Each setter checks editability, normalizes strings, and
 * records Loaded while loading, or Dirty otherwise when the field was never loaded or its value
 * differs. The owner is always handed out read-only and tied to this entity's Owner sub-span.
 */
using System;
using System.CodeDom;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;


namespace Fenvolia.cSupport.Entities.Generated
{
	public abstract class PurchaseAuditHistoryBase : EntityBase
	{		
		#region Instance Fields

		protected DateTime createdDate = DateTime.MinValue;
		protected string entry = string.Empty;
		protected string purchaseNumber = string.Empty;
		protected SupportRepresentative owner;

		private PurchaseAuditHistoryLoadSpan loadSpan;

		#endregion
		
		#region Constructors		

		public PurchaseAuditHistoryBase() : this(0)
		{
		}

        public PurchaseAuditHistoryBase(int identifier) : this(identifier, null)
		{
		}

        /// <summary>
        /// Gives the entity its own span instance: constructed from the given span, or built with
        /// false when the argument is null.
        /// </summary>
        public PurchaseAuditHistoryBase(int identifier, PurchaseAuditHistoryLoadSpan purchaseAuditHistoryLoadSpan) : base(identifier)
		{
			if (purchaseAuditHistoryLoadSpan == null)
			{
				this.loadSpan = new PurchaseAuditHistoryLoadSpan(false);
			}
			else
			{
				this.loadSpan = new PurchaseAuditHistoryLoadSpan(purchaseAuditHistoryLoadSpan);
			}
		}
		#endregion
		
		#region Instance Properties
		
		public PurchaseAuditHistoryLoadSpan LoadSpan
		{
			get
			{
				// Recreates the span if it is null, so callers and the properties never see null.
				if (this.loadSpan == null)
				{
					this.loadSpan = new PurchaseAuditHistoryLoadSpan(false);
				}

				return this.loadSpan;
			}
		}

		public virtual DateTime CreatedDate
		{
			get
			{
				if (!this.IsLoading && !this.IsNew &&  this.LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.CreatedDate.Load)
					{
						this.LogLazyLoad();
						// Reached only while the CreatedDate flag is unset; later NotLoaded reads
						// skip the log and go straight to Fill.
						this.loadSpan.CreatedDate.Load = true;
					}

					PurchaseAuditHistoryService.Fill((PurchaseAuditHistory)this);
				}
            
				return this.createdDate;
			}
			set
			{
                this.VerifyIsEditable();
				DateTime val = value;
		
				if (this.IsLoading)
				{
					this.LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded || this.createdDate != val)
				{
					this.LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
				}
		
				this.createdDate = val;
			}
		}

		public virtual string Entry
		{
			get
			{
				if (!this.IsLoading && !this.IsNew &&  this.LoadSpan.Entry.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.Entry.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Entry.Load = true;
					}

					PurchaseAuditHistoryService.Fill((PurchaseAuditHistory)this);
				}
            
				return this.entry;
			}
			set
			{
                this.VerifyIsEditable();
				// Null entries are stored as empty strings and all entries are trimmed, so the
				// field never holds null after assignment.
				string val = value == null ? string.Empty : value.Trim();
		
				if (this.IsLoading)
				{
					this.LoadSpan.Entry.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Entry.State == LoadSpanState.NotLoaded || this.entry != val)
				{
					this.LoadSpan.Entry.SetState(LoadSpanState.Dirty);
				}
		
				this.entry = val;
			}
		}

		public virtual string PurchaseNumber
		{
			get
			{
				if (!this.IsLoading && !this.IsNew &&  this.LoadSpan.PurchaseNumber.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.PurchaseNumber.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.PurchaseNumber.Load = true;
					}

					PurchaseAuditHistoryService.Fill((PurchaseAuditHistory)this);
				}
            
				return this.purchaseNumber;
			}
			set
			{
                this.VerifyIsEditable();
				string val = value == null ? string.Empty : value.Trim();
		
				if (this.IsLoading)
				{
					this.LoadSpan.PurchaseNumber.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.PurchaseNumber.State == LoadSpanState.NotLoaded || this.purchaseNumber != val)
				{
					this.LoadSpan.PurchaseNumber.SetState(LoadSpanState.Dirty);
				}
		
				this.purchaseNumber = val;
			}
		}

		public virtual SupportRepresentative Owner
		{
			get
			{
				if (!this.IsLoading && !this.IsNew &&  this.LoadSpan.Owner.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.Owner.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Owner.Load = true;
					}

					PurchaseAuditHistoryService.Fill((PurchaseAuditHistory)this);
				}
            
				// A null owner, whether never set, cleared by assignment or left null by Fill, is
				// replaced by an empty SupportRepresentative bound to the Owner sub-span and made
				// read-only.
				if (this.owner == null)
				{
					this.owner = new SupportRepresentative();
                    this.LoadSpan.Owner.Merge(this.owner.LoadSpan);
					this.owner.SetLoadSpan(this.LoadSpan.Owner);
					this.owner.SetReadOnly();
				}

				return this.owner;
			}
			set
			{
                this.VerifyIsEditable();
				SupportRepresentative val = value;
		
				if (this.IsLoading)
				{
					this.LoadSpan.Owner.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Owner.State == LoadSpanState.NotLoaded || this.owner != val)
				{
					// An owner assignment is Dirty when the field was never loaded or when the !=
					// comparison finds a different owner.
					this.LoadSpan.Owner.SetState(LoadSpanState.Dirty);
				}
		
				this.owner = val;

				if (this.owner != null)
				{
					// The assigned owner's span is merged into this entity's Owner sub-span before
					// the owner is pointed at that sub-span.
					if (this.owner.LoadSpan != this.LoadSpan.Owner)
					{
                        this.LoadSpan.Owner.Merge(this.owner.LoadSpan);
						this.owner.SetLoadSpan(this.LoadSpan.Owner);
					}

					this.owner.SetReadOnly();
				}
			}
		}
		#endregion

		#region Instance Methods

		/// <summary>
		/// Swaps in the given span object directly; null throws ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(PurchaseAuditHistoryLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			
			this.loadSpan = loadSpan;
		}

        /// <summary>
        /// Cascades read-only marking to a held owner.
        /// </summary>
        internal override void SetReadOnly()
		{
            base.SetReadOnly();

			if (this.owner != null)
			{
				this.owner.SetReadOnly();
			}
		}
		#endregion
	}
}

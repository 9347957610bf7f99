/*
 * Holds an approval-history record's creation date, text entry, purchase number and owning support
 * representative. Each field is fetched on first read through PurchaseApprovalHistoryService.Fill
 * and tracked in a PurchaseApprovalHistoryLoadSpan. Getters fill only saved entities outside a
 * load whose field is NotLoaded. Setters check editability, trim strings, and mark the field
 * Loaded during a load, or Dirty on a changed value or on any assignment to a NotLoaded field. The
 * Owner child is bound to this entity's Owner sub-span and kept read-only.
 */
using System;
using System.CodeDom;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;


namespace Fenvolia.cSupport.Entities.Generated
{
	public abstract class PurchaseApprovalHistoryBase : EntityBase
	{		
		#region Instance Fields

		/// <summary>
		/// Unloaded defaults are DateTime.MinValue for the date and empty strings for the text
		/// fields, so reads of a new entity return these rather than null.
		/// </summary>
		protected DateTime createdDate = DateTime.MinValue;
		protected string entry = string.Empty;
		protected string purchaseNumber = string.Empty;
		protected SupportRepresentative owner;

		private PurchaseApprovalHistoryLoadSpan loadSpan;

		#endregion
		
		#region Constructors		

		public PurchaseApprovalHistoryBase() : this(0)
		{
		}

        public PurchaseApprovalHistoryBase(int identifier) : this(identifier, null)
		{
		}

        /// <summary>
        /// Always stores its own span instance, built from the given one, or built with false when
        /// none is supplied.
        /// </summary>
        public PurchaseApprovalHistoryBase(int identifier, PurchaseApprovalHistoryLoadSpan purchaseApprovalHistoryLoadSpan) : base(identifier)
		{
			if (purchaseApprovalHistoryLoadSpan == null)
			{
				this.loadSpan = new PurchaseApprovalHistoryLoadSpan(false);
			}
			else
			{
				this.loadSpan = new PurchaseApprovalHistoryLoadSpan(purchaseApprovalHistoryLoadSpan);
			}
		}
		#endregion
		
		#region Instance Properties
		
		public PurchaseApprovalHistoryLoadSpan LoadSpan
		{
			get
			{
				if (this.loadSpan == null)
				{
					this.loadSpan = new PurchaseApprovalHistoryLoadSpan(false);
				}

				return this.loadSpan;
			}
		}

		public virtual DateTime CreatedDate
		{
			get
			{
				// New entities and entities in the middle of a load never fill. Otherwise a
				// NotLoaded date passes the whole entity to the service.
				if (!this.IsLoading && !this.IsNew &&  this.LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.CreatedDate.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.CreatedDate.Load = true;
					}

					PurchaseApprovalHistoryService.Fill((PurchaseApprovalHistory)this);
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
					// DateTime compares by value, so reassigning the same instant to a loaded date
					// leaves its state unchanged.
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

					PurchaseApprovalHistoryService.Fill((PurchaseApprovalHistory)this);
				}
            
				return this.entry;
			}
			set
			{
                this.VerifyIsEditable();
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

					PurchaseApprovalHistoryService.Fill((PurchaseApprovalHistory)this);
				}
            
				return this.purchaseNumber;
			}
			set
			{
                this.VerifyIsEditable();
				// Trimming happens before the comparison, so an edit that differs only in
				// whitespace, such as "PO-1 " over a loaded "PO-1", does not mark the field Dirty.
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

					PurchaseApprovalHistoryService.Fill((PurchaseApprovalHistory)this);
				}
            
				// Owner is never returned as null. When none is present, an empty
				// SupportRepresentative is created, its own span is merged into this entity's
				// Owner sub-span, it is switched to that sub-span and it is made read-only.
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
					this.LoadSpan.Owner.SetState(LoadSpanState.Dirty);
				}
		
				this.owner = val;

				if (this.owner != null)
				{
					// Only an owner whose span is not already this entity's Owner sub-span is
					// merged and switched; every non-null owner is then made read-only.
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
		/// Adopts the given span object as is, which lets a parent entity share its sub-span with
		/// this record; null throws ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(PurchaseApprovalHistoryLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			
			this.loadSpan = loadSpan;
		}

        /// <summary>
        /// Besides the entity itself, a held owner is made read-only too.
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

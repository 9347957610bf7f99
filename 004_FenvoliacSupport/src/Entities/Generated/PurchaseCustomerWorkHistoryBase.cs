/*
 * Abstract base for a purchase customer work-history record with CreatedDate, Entry,
 * PurchaseNumber and an Owner representative, each fetched lazily through
 * PurchaseCustomerWorkHistoryService.Fill. A getter triggers Fill only for a persisted entity
 * outside a load whose field is NotLoaded. A setter calls VerifyIsEditable, then marks the field
 * Loaded during a load or Dirty on a change. The owner shares this entity's Owner span, is made
 * read-only whenever it is assigned or created, and SetReadOnly cascades to it.
 */
using System;

using Fenvolia.cSupport.Data;

using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;



namespace Fenvolia.cSupport.Entities.Generated
{
	public abstract class PurchaseCustomerWorkHistoryBase : EntityBase
	{


  		public PurchaseCustomerWorkHistoryBase() : this(0) {}


		public PurchaseCustomerWorkHistoryBase(int identifier) : this(identifier, null) { }		
		/// <summary>
		/// A null span gives a fresh span built with false. Otherwise a new span is built from the
		/// given one instead of reusing it.
		/// </summary>
		public PurchaseCustomerWorkHistoryBase(int identifier, PurchaseCustomerWorkHistoryLoadSpan purchaseCustomerWorkHistoryLoadSpan) : base(identifier) 
		{
			if (purchaseCustomerWorkHistoryLoadSpan == null)
			{
				this.loadSpan = new PurchaseCustomerWorkHistoryLoadSpan(false);
				return;
			}
			this.loadSpan = new PurchaseCustomerWorkHistoryLoadSpan(purchaseCustomerWorkHistoryLoadSpan);
		}



		private PurchaseCustomerWorkHistoryLoadSpan loadSpan;
		/// <summary>
		/// Recreates a missing span, so the property getters and setters can always read field
		/// states.
		/// </summary>
		public PurchaseCustomerWorkHistoryLoadSpan LoadSpan
		{
      		get
      		{
				if (this.loadSpan == null)
				{
					this.loadSpan = new PurchaseCustomerWorkHistoryLoadSpan(false);
				}
				return this.loadSpan;
			}
		}



        /// <summary>
        /// DateTime.MinValue until it is loaded or set.
        /// </summary>
        protected System.DateTime createdDate = System.DateTime.MinValue;

 		public virtual System.DateTime CreatedDate
 		{
		 	[System.Diagnostics.DebuggerStepThrough()]
      		get
      		{
				// New entities and entities being loaded return the field unchanged. Otherwise a
				// NotLoaded CreatedDate sets its Load flag once with a log entry and fills the
				// entity cast to PurchaseCustomerWorkHistory.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.CreatedDate.Load)
					{
						LogLazyLoad();
						this.loadSpan.CreatedDate.Load = true;
					}
					PurchaseCustomerWorkHistoryService.Fill((PurchaseCustomerWorkHistory)this);
				}
				return this.createdDate;
			}

			set
			{
				VerifyIsEditable();

				System.DateTime newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded || this.createdDate != newValue)
				{
					this.LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
				}

				this.createdDate = newValue;
			}
		}


        protected string entry = string.Empty;

 		public virtual string Entry
 		{
		 	[System.Diagnostics.DebuggerStepThrough()]
      		get
      		{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Entry.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.Entry.Load)
					{
						LogLazyLoad();
						this.loadSpan.Entry.Load = true;
					}
					PurchaseCustomerWorkHistoryService.Fill((PurchaseCustomerWorkHistory)this);
				}
				return this.entry;
			}

			set
			{
				VerifyIsEditable();

				// Null is stored as empty and text is trimmed first, so "  note " over a loaded
				// "note" stays clean.
				string newValue = value == null ? string.Empty : value.Trim();
				if (this.IsLoading)
				{
					this.LoadSpan.Entry.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Entry.State == LoadSpanState.NotLoaded || this.entry != newValue)
				{
					this.LoadSpan.Entry.SetState(LoadSpanState.Dirty);
				}

				this.entry = newValue;
			}
		}


        protected string purchaseNumber = string.Empty;

 		public virtual string PurchaseNumber
 		{
		 	[System.Diagnostics.DebuggerStepThrough()]
      		get
      		{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.PurchaseNumber.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.PurchaseNumber.Load)
					{
						LogLazyLoad();
						this.loadSpan.PurchaseNumber.Load = true;
					}
					PurchaseCustomerWorkHistoryService.Fill((PurchaseCustomerWorkHistory)this);
				}
				return this.purchaseNumber;
			}

			set
			{
				VerifyIsEditable();

				string newValue = value == null ? string.Empty : value.Trim();
				if (this.IsLoading)
				{
					this.LoadSpan.PurchaseNumber.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.PurchaseNumber.State == LoadSpanState.NotLoaded || this.purchaseNumber != newValue)
				{
					this.LoadSpan.PurchaseNumber.SetState(LoadSpanState.Dirty);
				}

				this.purchaseNumber = newValue;
			}
		}


        protected SupportRepresentative owner;

 
 	 	public virtual SupportRepresentative Owner
 		{
		 	[System.Diagnostics.DebuggerStepThrough()]
      		get
      		{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Owner.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.Owner.Load)
					{
						LogLazyLoad();
						this.LoadSpan.Owner.Load = true;
					}
					PurchaseCustomerWorkHistoryService.Fill((PurchaseCustomerWorkHistory)this);
				}
				// If no owner came from Fill or a setter, a read-only placeholder
				// SupportRepresentative bound to this entity's Owner span is returned instead of
				// null.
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
				VerifyIsEditable();

				SupportRepresentative newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.Owner.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Owner.State == LoadSpanState.NotLoaded || this.owner != newValue)
				{
					this.LoadSpan.Owner.SetState(LoadSpanState.Dirty);
				}

				// A null owner is stored as null, but the next get replaces it with a placeholder.
				this.owner = newValue;
				if (this.owner != null)
				{
					// When the owner uses its own span, that span is merged into this entity's
					// Owner span and the owner is rebound to the shared span, so both track the
					// same states.
					if (this.owner.LoadSpan != this.LoadSpan.Owner)
					{
						this.LoadSpan.Owner.Merge(this.owner.LoadSpan);
						this.owner.SetLoadSpan(this.LoadSpan.Owner);
					}
					this.owner.SetReadOnly();
				}
			}
		}


		/// <summary>
		/// Stores the span reference itself, allowing a parent to share it, and throws on null.
		/// </summary>
		internal void SetLoadSpan(PurchaseCustomerWorkHistoryLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		internal override void SetReadOnly()
		{
			base.SetReadOnly();

			// Also makes the current owner read-only, if there is one.
			if (this.owner != null)
			{
				this.owner.SetReadOnly();
			}
		}
	}
}

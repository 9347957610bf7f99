/*
 * Abstract base for a correspondence-history record whose CreatedDate, Entry, PurchaseNumber and
 * Owner values load lazily and track edits through a per-field load span. On a persisted entity
 * that is not being loaded, each getter calls PurchaseCorrespondenceHistoryService.Fill while its
 * field is still NotLoaded. Each setter checks editability and then marks its field Loaded during
 * a load, or Dirty on a change. Owner shares this entity's Owner span and is kept read-only.
 */
using System;

using Fenvolia.cSupport.Data;

using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;



namespace Fenvolia.cSupport.Entities.Generated
{
	public abstract class PurchaseCorrespondenceHistoryBase : EntityBase
	{


  		public PurchaseCorrespondenceHistoryBase() : this(0) {}


		public PurchaseCorrespondenceHistoryBase(int identifier) : this(identifier, null) { }		
		/// <summary>
		/// A null span gives a fresh span built with false. Otherwise a new span is built from the
		/// supplied one, so the caller's instance is not kept, unlike with SetLoadSpan.
		/// </summary>
		public PurchaseCorrespondenceHistoryBase(int identifier, PurchaseCorrespondenceHistoryLoadSpan purchaseCorrespondenceHistoryLoadSpan) : base(identifier) 
		{
			if (purchaseCorrespondenceHistoryLoadSpan == null)
			{
				this.loadSpan = new PurchaseCorrespondenceHistoryLoadSpan(false);
				return;
			}
			this.loadSpan = new PurchaseCorrespondenceHistoryLoadSpan(purchaseCorrespondenceHistoryLoadSpan);
		}



		private PurchaseCorrespondenceHistoryLoadSpan loadSpan;
		/// <summary>
		/// Recreates the span if the field is null. Getters check state through this property
		/// first, so their later writes through this.loadSpan see a non-null span.
		/// </summary>
		public PurchaseCorrespondenceHistoryLoadSpan LoadSpan
		{
      		get
      		{
				if (this.loadSpan == null)
				{
					this.loadSpan = new PurchaseCorrespondenceHistoryLoadSpan(false);
				}
				return this.loadSpan;
			}
		}



        protected System.DateTime createdDate = System.DateTime.MinValue;

 		public virtual System.DateTime CreatedDate
 		{
		 	[System.Diagnostics.DebuggerStepThrough()]
      		get
      		{
				// Only persisted entities outside a load fetch; new entities return the field
				// default. The Load flag is set once, so LogLazyLoad runs the first time this
				// field triggers a fetch. Fill needs the instance to be a
				// PurchaseCorrespondenceHistory, or the cast throws.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.CreatedDate.Load)
					{
						LogLazyLoad();
						this.loadSpan.CreatedDate.Load = true;
					}
					PurchaseCorrespondenceHistoryService.Fill((PurchaseCorrespondenceHistory)this);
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
					PurchaseCorrespondenceHistoryService.Fill((PurchaseCorrespondenceHistory)this);
				}
				return this.entry;
			}

			set
			{
				VerifyIsEditable();

				// Null becomes empty and the text is trimmed before the comparison, so setting "
				// A1 " over a loaded "A1" leaves the state unchanged.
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
					PurchaseCorrespondenceHistoryService.Fill((PurchaseCorrespondenceHistory)this);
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
					PurchaseCorrespondenceHistoryService.Fill((PurchaseCorrespondenceHistory)this);
				}
				// With no owner set or filled, a placeholder SupportRepresentative is created,
				// tied to this entity's Owner span and made read-only, so the getter never returns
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

				this.owner = newValue;
				if (this.owner != null)
				{
					// Merges the new owner's span into this entity's Owner span and switches the
					// owner to the shared span. This step is skipped when the owner already shares
					// it.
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
		/// Keeps the given span instance itself, so the span can be shared, as Owner's setter does
		/// for SupportRepresentative. Null throws.
		/// </summary>
		internal void SetLoadSpan(PurchaseCorrespondenceHistoryLoadSpan loadSpan)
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

			if (this.owner != null)
			{
				this.owner.SetReadOnly();
			}
		}
	}
}

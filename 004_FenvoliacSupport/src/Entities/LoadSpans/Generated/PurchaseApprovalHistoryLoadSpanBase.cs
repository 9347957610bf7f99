using System;
using System.Web;

using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Records which fields of a purchase approval history entry are to be loaded or saved. Owner
	/// is a nested support representative span.
	/// </summary>
	public abstract class PurchaseApprovalHistoryLoadSpanBase : LoadSpanBase
	{
		#region Properties

		LoadSpanProperty createdDate;
		public LoadSpanProperty CreatedDate
		{
			get
			{
				// Built on first read with this span as owner, so any read of a getter allocates
				// the property.
				if (createdDate == null)
					createdDate = new LoadSpanProperty(this);
				return createdDate;
			}
		}

		LoadSpanProperty entry;
		public LoadSpanProperty Entry
		{
			get
			{
				if (entry == null)
					entry = new LoadSpanProperty(this);
				return entry;
			}
		}

		LoadSpanProperty purchaseNumber;
		public LoadSpanProperty PurchaseNumber
		{
			get
			{
				if (purchaseNumber == null)
					purchaseNumber = new LoadSpanProperty(this);
				return purchaseNumber;
			}
		}

		SupportRepresentativeLoadSpan owner;
		public SupportRepresentativeLoadSpan Owner
		{
			get
			{
				if (owner == null)
					owner = new SupportRepresentativeLoadSpan(false, this);
				return owner;
			}
		}

		#endregion

		#region Constructors

		///<summary>
		/// Constructs a deep copy of the specified <c>PurchaseApprovalHistoryLoadSpan</c> instance and returns the copy.
		/// This useful when creating new load spans that are to be assigned unrelated requiredload spans.
		/// Otherwise, one end of the impacted references relationships would be considered stale
		/// (i.e. where load==false).
		///</summary>
		protected PurchaseApprovalHistoryLoadSpanBase(PurchaseApprovalHistoryLoadSpanBase loadSpan) : this(false, null)
		{
			// The copy starts with no instantiating span. Only Load flags are copied, not states.
			this.Load = loadSpan.Load;

			this.CreatedDate.Load = loadSpan.CreatedDate.Load;
			this.Entry.Load = loadSpan.Entry.Load;
			this.PurchaseNumber.Load = loadSpan.PurchaseNumber.Load;

			// An owner not flagged for loading stays unset and is created fresh on demand. This
			// check itself creates an owner on the source if it had none.
			if (loadSpan.Owner.Load)
				this.owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
		}

		///<summary>
		/// The <c>LoadSpan</c> constructor sets all properties to <c>load=false</c>.
		/// This constructor is protected for extendability only.  It allows developers to extend
		/// the generated class here: <see cref="Fenvolia.cSupport.Entities.PurchaseApprovalHistoryLoadSpan"/>
		///</summary>
		protected PurchaseApprovalHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{

		}

		#endregion

		internal virtual bool LoadProperties
		{
			get
			{
				// Example: with only PurchaseNumber flagged this is true. The span's own Load is
				// ignored.
				return this.CreatedDate.Load ||
					this.Entry.Load ||
					this.PurchaseNumber.Load ||
					this.Owner.Load;
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				return
					this.CreatedDate.State.Equals(LoadSpanState.Dirty) ||
					this.Entry.State.Equals(LoadSpanState.Dirty) ||
					this.PurchaseNumber.State.Equals(LoadSpanState.Dirty) ||
					this.Owner.State.Equals(LoadSpanState.Dirty);
			}
		}
		
		internal virtual void Merge(PurchaseApprovalHistoryLoadSpan loadSpan)
		{
			//merge load flags first
			this.CreatedDate.Load = this.CreatedDate.Load || loadSpan.CreatedDate.Load;
			// OR keeps every field that either side asked for; nothing is cleared by a merge.
			this.Entry.Load = this.Entry.Load || loadSpan.Entry.Load;
			this.PurchaseNumber.Load = this.PurchaseNumber.Load || loadSpan.PurchaseNumber.Load;

			// The owner's nested fields are merged only when the other span loads the owner.
			if (loadSpan.Owner.Load)
				this.Owner.Merge(loadSpan.Owner);

			//merge state second
			this.CreatedDate.SetState(loadSpan.CreatedDate.State);
			this.Entry.SetState(loadSpan.Entry.State);
			this.PurchaseNumber.SetState(loadSpan.PurchaseNumber.State);
			// Runs whether or not the owner was merged above.
			this.Owner.SetState(loadSpan.Owner.State);

		}

		///<summary>
		/// Sets the <c>Load</c> attribute on all properties to <c>true</c>.
		/// This makes all object properties eligible to load on the next
		/// call to <c>LoadObjects</c>.  If there are dirty properties, they
		/// will be persisted on the next call to <c>SaveObjects</c>.
		/// The user should set individual property flags to <c>false</c> if
		/// those properties should not be persisted.
		///</summary>
		public override void LoadAllProperties()
		{
			CreatedDate.Load = true;
			Entry.Load = true;
			PurchaseNumber.Load = true;
			// Sets the owner's own flag only, not the fields inside it.
			Owner.Load = true;
		}
	}
}

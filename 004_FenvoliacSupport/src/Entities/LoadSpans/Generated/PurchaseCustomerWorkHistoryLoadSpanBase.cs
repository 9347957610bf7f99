using System;
using System.Web;

using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Records which purchase customer work history fields are to be loaded or saved. Owner is a
	/// nested support representative span.
	/// </summary>
	public abstract class PurchaseCustomerWorkHistoryLoadSpanBase : LoadSpanBase
	{
		#region Properties

		LoadSpanProperty createdDate;
		public LoadSpanProperty CreatedDate
		{
			get
			{
				// Built on first read and bound to this span. Every getter read, including those
				// in the checks below, creates the property.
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
		/// Constructs a deep copy of the specified <c>PurchaseCustomerWorkHistoryLoadSpan</c> instance and returns the copy.
		/// This useful when creating new load spans that are to be assigned unrelated requiredload spans.
		/// Otherwise, one end of the impacted references relationships would be considered stale
		/// (i.e. where load==false).
		///</summary>
		protected PurchaseCustomerWorkHistoryLoadSpanBase(PurchaseCustomerWorkHistoryLoadSpanBase loadSpan) : this(false, null)
		{
			// The copy has no instantiating span. It copies Load flags and leaves states as new
			// properties have them.
			this.Load = loadSpan.Load;

			this.CreatedDate.Load = loadSpan.CreatedDate.Load;
			this.Entry.Load = loadSpan.Entry.Load;
			this.PurchaseNumber.Load = loadSpan.PurchaseNumber.Load;

			// A fresh owner is created lazily when the source does not load its owner. This read
			// creates one on the source if absent.
			if (loadSpan.Owner.Load)
				this.owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
		}

		///<summary>
		/// The <c>LoadSpan</c> constructor sets all properties to <c>load=false</c>.
		/// This constructor is protected for extendability only.  It allows developers to extend
		/// the generated class here: <see cref="Fenvolia.cSupport.Entities.PurchaseCustomerWorkHistoryLoadSpan"/>
		///</summary>
		protected PurchaseCustomerWorkHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{

		}

		#endregion

		internal virtual bool LoadProperties
		{
			get
			{
				// True if any field is flagged, e.g. PurchaseNumber alone. The span's own Load is
				// ignored.
				return this.CreatedDate.Load ||
					this.Entry.Load ||
					this.PurchaseNumber.Load ||
					this.Owner.Load;
			}
		}

		/// <summary>
		/// Owner contributes only its own State, not the states of its fields.
		/// </summary>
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
		
		internal virtual void Merge(PurchaseCustomerWorkHistoryLoadSpan loadSpan)
		{
			//merge load flags first
			this.CreatedDate.Load = this.CreatedDate.Load || loadSpan.CreatedDate.Load;
			// OR merge: a field flagged on either side stays flagged.
			this.Entry.Load = this.Entry.Load || loadSpan.Entry.Load;
			this.PurchaseNumber.Load = this.PurchaseNumber.Load || loadSpan.PurchaseNumber.Load;

			// Inner owner fields are merged only when the other span loads the owner.
			if (loadSpan.Owner.Load)
				this.Owner.Merge(loadSpan.Owner);

			//merge state second
			this.CreatedDate.SetState(loadSpan.CreatedDate.State);
			this.Entry.SetState(loadSpan.Entry.State);
			this.PurchaseNumber.SetState(loadSpan.PurchaseNumber.State);
			// Runs even when the owner was not merged above.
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
			// Flags only the owner itself; its fields keep their flags.
			Owner.Load = true;
		}
	}
}

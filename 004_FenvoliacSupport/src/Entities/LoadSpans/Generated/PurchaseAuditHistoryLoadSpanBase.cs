using System;
using System.Web;

using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Records which purchase audit history fields are to be loaded or saved. Owner is a nested
	/// support representative span.
	/// </summary>
	public abstract class PurchaseAuditHistoryLoadSpanBase : LoadSpanBase
	{
		#region Properties

		LoadSpanProperty createdDate;
		public LoadSpanProperty CreatedDate
		{
			get
			{
				// Lazily created with this span as owner. Reading a getter for a check is enough
				// to create the property.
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
		/// Constructs a deep copy of the specified <c>PurchaseAuditHistoryLoadSpan</c> instance and returns the copy.
		/// This useful when creating new load spans that are to be assigned unrelated requiredload spans.
		/// Otherwise, one end of the impacted references relationships would be considered stale
		/// (i.e. where load==false).
		///</summary>
		protected PurchaseAuditHistoryLoadSpanBase(PurchaseAuditHistoryLoadSpanBase loadSpan) : this(false, null)
		{
			// No instantiating span is set on the copy. Only Load flags are copied; states are
			// not.
			this.Load = loadSpan.Load;

			this.CreatedDate.Load = loadSpan.CreatedDate.Load;
			this.Entry.Load = loadSpan.Entry.Load;
			this.PurchaseNumber.Load = loadSpan.PurchaseNumber.Load;

			// Copied only when the source loads its owner. Otherwise a fresh owner is created on
			// first read.
			if (loadSpan.Owner.Load)
				this.owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
		}

		///<summary>
		/// The <c>LoadSpan</c> constructor sets all properties to <c>load=false</c>.
		/// This constructor is protected for extendability only.  It allows developers to extend
		/// the generated class here: <see cref="Fenvolia.cSupport.Entities.PurchaseAuditHistoryLoadSpan"/>
		///</summary>
		protected PurchaseAuditHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{

		}

		#endregion

		internal virtual bool LoadProperties
		{
			get
			{
				// Example: with only Entry flagged the result is true. The span's own Load does
				// not count.
				return this.CreatedDate.Load ||
					this.Entry.Load ||
					this.PurchaseNumber.Load ||
					this.Owner.Load;
			}
		}

		/// <summary>
		/// For Owner this reads only the nested span's own State.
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
		
		internal virtual void Merge(PurchaseAuditHistoryLoadSpan loadSpan)
		{
			//merge load flags first
			this.CreatedDate.Load = this.CreatedDate.Load || loadSpan.CreatedDate.Load;
			// OR merge, so a field is never unflagged by merging.
			this.Entry.Load = this.Entry.Load || loadSpan.Entry.Load;
			this.PurchaseNumber.Load = this.PurchaseNumber.Load || loadSpan.PurchaseNumber.Load;

			// The owner is merged field by field only when the other span loads it.
			if (loadSpan.Owner.Load)
				this.Owner.Merge(loadSpan.Owner);

			//merge state second
			this.CreatedDate.SetState(loadSpan.CreatedDate.State);
			this.Entry.SetState(loadSpan.Entry.State);
			this.PurchaseNumber.SetState(loadSpan.PurchaseNumber.State);
			// Owner state is taken even when the owner was not merged above.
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
			// Flags the owner itself; its inner fields are left as they are.
			Owner.Load = true;
		}
	}
}

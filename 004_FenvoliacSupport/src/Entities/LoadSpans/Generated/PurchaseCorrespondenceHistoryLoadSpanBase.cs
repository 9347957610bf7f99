using System;
using System.Web;

using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Records which purchase correspondence history fields are to be loaded or saved. Owner is a
	/// nested support representative span.
	/// </summary>
	public abstract class PurchaseCorrespondenceHistoryLoadSpanBase : LoadSpanBase
	{
		#region Properties

		LoadSpanProperty createdDate;
		public LoadSpanProperty CreatedDate
		{
			get
			{
				// Created on first access and owned by this span. The checks below read every
				// getter, so they create every property.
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
		/// Constructs a deep copy of the specified <c>PurchaseCorrespondenceHistoryLoadSpan</c> instance and returns the copy.
		/// This useful when creating new load spans that are to be assigned unrelated requiredload spans.
		/// Otherwise, one end of the impacted references relationships would be considered stale
		/// (i.e. where load==false).
		///</summary>
		protected PurchaseCorrespondenceHistoryLoadSpanBase(PurchaseCorrespondenceHistoryLoadSpanBase loadSpan) : this(false, null)
		{
			// The copy is detached from any instantiating span and carries Load flags only,
			// without property states.
			this.Load = loadSpan.Load;

			this.CreatedDate.Load = loadSpan.CreatedDate.Load;
			this.Entry.Load = loadSpan.Entry.Load;
			this.PurchaseNumber.Load = loadSpan.PurchaseNumber.Load;

			// An owner without its Load flag is not copied and is rebuilt lazily. Reading
			// loadSpan.Owner creates one on the source if missing.
			if (loadSpan.Owner.Load)
				this.owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
		}

		///<summary>
		/// The <c>LoadSpan</c> constructor sets all properties to <c>load=false</c>.
		/// This constructor is protected for extendability only.  It allows developers to extend
		/// the generated class here: <see cref="Fenvolia.cSupport.Entities.PurchaseCorrespondenceHistoryLoadSpan"/>
		///</summary>
		protected PurchaseCorrespondenceHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{

		}

		#endregion

		internal virtual bool LoadProperties
		{
			get
			{
				// Any single flagged field makes this true, e.g. CreatedDate alone. The span's own
				// Load is not consulted.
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
		
		internal virtual void Merge(PurchaseCorrespondenceHistoryLoadSpan loadSpan)
		{
			//merge load flags first
			this.CreatedDate.Load = this.CreatedDate.Load || loadSpan.CreatedDate.Load;
			// Flags are combined with OR; the merged span loads every field that either span
			// loads.
			this.Entry.Load = this.Entry.Load || loadSpan.Entry.Load;
			this.PurchaseNumber.Load = this.PurchaseNumber.Load || loadSpan.PurchaseNumber.Load;

			// Skipped when the other span does not load the owner, so its inner fields are not
			// combined.
			if (loadSpan.Owner.Load)
				this.Owner.Merge(loadSpan.Owner);

			//merge state second
			this.CreatedDate.SetState(loadSpan.CreatedDate.State);
			this.Entry.SetState(loadSpan.Entry.State);
			this.PurchaseNumber.SetState(loadSpan.PurchaseNumber.State);
			// Applied regardless of whether the owner was merged.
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
			// Only the owner's own flag is set, not those of its fields.
			Owner.Load = true;
		}
	}
}

using System;
using System.Xml.Serialization;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated {
	/// <summary>
	/// <para>The base class for load spans of <see cref="Fenvolia.cSupport.Entities.PurchaseProduct"/>.</para>
	/// <para><strong>Note</strong>: This class should not be modified. Any changes to this class will be lost the next time the "Generate Entities" process is run.</para>
	/// </summary>
	public abstract class PurchaseProductLoadSpanBase : LoadSpanBase {
		#region Fields
		/// <summary>
		/// Each field is null until its property getter first runs, which creates it with this span
		/// as owner. Besides the getters, only the copy constructor writes purchase and
		/// vendorProduct directly.
		/// </summary>
		private LoadSpanProperty rate;
		private LoadSpanProperty quantity;
		private LoadSpanProperty quantityReceived;
		private LoadSpanProperty createAssetRecordUponReceipt;
		private LoadSpanProperty deliveryDate;
		private LoadSpanProperty expectedDate;
		private LoadSpanProperty comments;
		private PurchaseLoadSpan purchase;
		private VendorProductLoadSpan vendorProduct;
		#endregion

		#region Constructors
		/// <summary>
		/// When overriden in a derived class, creates an instance of this load span.
		/// </summary>
		protected PurchaseProductLoadSpanBase(PurchaseProductLoadSpanBase loadSpan) : this(false, null) {
			// Chaining to this(false, null) gives an empty span with no instantiating span, and
			// then only the Load flags are copied. The States of the source are not carried over.
			// Passing null throws a NullReferenceException.
			this.Load = loadSpan.Load;
			this.Rate.Load = loadSpan.Rate.Load;
			this.Quantity.Load = loadSpan.Quantity.Load;
			this.QuantityReceived.Load = loadSpan.QuantityReceived.Load;
			this.CreateAssetRecordUponReceipt.Load = loadSpan.CreateAssetRecordUponReceipt.Load;
			this.DeliveryDate.Load = loadSpan.DeliveryDate.Load;
			this.ExpectedDate.Load = loadSpan.ExpectedDate.Load;
			this.Comments.Load = loadSpan.Comments.Load;
			// Purchase and VendorProduct are copied only when the source loads them. An unloaded
			// one is left null here and is later created empty by its getter. Reading
			// loadSpan.Purchase itself creates the source's related span if it was still null.
			if (loadSpan.Purchase.Load) {
				this.purchase = new PurchaseLoadSpan(loadSpan.Purchase);
			}
			if (loadSpan.VendorProduct.Load) {
				this.vendorProduct = new VendorProductLoadSpan(loadSpan.VendorProduct);
			}
		}

		/// <summary>
		/// When overriden in a derived class, creates an instance of this load span.
		/// </summary>
		/// <param name="loadAllProperties">When true, all properties will become part of the load span. When false, no properties will become part of the load span.</param>
		/// <param name="instantiatingLoadSpan">The load span using this instance to load.</param>
		protected PurchaseProductLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }
		#endregion

		#region Base Properties
		/// <summary>
		/// The Rate property of <see cref="Fenvolia.cSupport.Entities.PurchaseProduct"/> as a LoadSpanProperty.
		/// </summary>
		public LoadSpanProperty Rate {
			get {
				if (this.rate == null) { this.rate = new LoadSpanProperty(this); }
				return this.rate;
			}
		}

		/// <summary>
		/// The Quantity property of <see cref="Fenvolia.cSupport.Entities.PurchaseProduct"/> as a LoadSpanProperty.
		/// </summary>
		public LoadSpanProperty Quantity {
			get {
				if (this.quantity == null) { this.quantity = new LoadSpanProperty(this); }
				return this.quantity;
			}
		}

		/// <summary>
		/// The QuantityReceived property of <see cref="Fenvolia.cSupport.Entities.PurchaseProduct"/> as a LoadSpanProperty.
		/// </summary>
		public LoadSpanProperty QuantityReceived {
			get {
				if (this.quantityReceived == null) { this.quantityReceived = new LoadSpanProperty(this); }
				return this.quantityReceived;
			}
		}

		/// <summary>
		/// The CreateAssetRecordUponReceipt property of <see cref="Fenvolia.cSupport.Entities.PurchaseProduct"/> as a LoadSpanProperty.
		/// </summary>
		public LoadSpanProperty CreateAssetRecordUponReceipt {
			get {
				if (this.createAssetRecordUponReceipt == null) { this.createAssetRecordUponReceipt = new LoadSpanProperty(this); }
				return this.createAssetRecordUponReceipt;
			}
		}

		/// <summary>
		/// The DeliveryDate property of <see cref="Fenvolia.cSupport.Entities.PurchaseProduct"/> as a LoadSpanProperty.
		/// </summary>
		public LoadSpanProperty DeliveryDate {
			get {
				if (this.deliveryDate == null) { this.deliveryDate = new LoadSpanProperty(this); }
				return this.deliveryDate;
			}
		}

		/// <summary>
		/// The ExpectedDate property of <see cref="Fenvolia.cSupport.Entities.PurchaseProduct"/> as a LoadSpanProperty.
		/// </summary>
		public LoadSpanProperty ExpectedDate {
			get {
				if (this.expectedDate == null) { this.expectedDate = new LoadSpanProperty(this); }
				return this.expectedDate;
			}
		}

		/// <summary>
		/// The Comments property of <see cref="Fenvolia.cSupport.Entities.PurchaseProduct"/> as a LoadSpanProperty.
		/// </summary>
		public LoadSpanProperty Comments {
			get {
				if (this.comments == null) { this.comments = new LoadSpanProperty(this); }
				return this.comments;
			}
		}

		/// <summary>
		/// The Purchase property of <see cref="Fenvolia.cSupport.Entities.PurchaseProduct"/> as a <see cref="Fenvolia.cSupport.Entities.LoadSpans.Generated.PurchaseLoadSpan"/>.
		/// </summary>
		public PurchaseLoadSpan Purchase {
			get {
				// The getter creates an unloaded span owned by this one, so callers can set flags
				// on it without a null check.
				if (this.purchase == null) { this.purchase = new PurchaseLoadSpan(false, this); }
				return this.purchase;
			}
		}

		/// <summary>
		/// The VendorProduct property of <see cref="Fenvolia.cSupport.Entities.PurchaseProduct"/> as a <see cref="Fenvolia.cSupport.Entities.LoadSpans.Generated.VendorProductLoadSpan"/>.
		/// </summary>
		public VendorProductLoadSpan VendorProduct {
			get {
				if (this.vendorProduct == null) { this.vendorProduct = new VendorProductLoadSpan(false, this); }
				return this.vendorProduct;
			}
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Returns true if any property is being loaded.
		/// </summary>
		internal virtual bool LoadProperties {
			get {
				// Purchase and VendorProduct count only by their own Load flag, not by what they
				// load inside. This span's own Load flag is left out. Because every getter is
				// read, every missing child span gets created.
				return this.Rate.Load ||
					this.Quantity.Load ||
					this.QuantityReceived.Load ||
					this.CreateAssetRecordUponReceipt.Load ||
					this.DeliveryDate.Load ||
					this.ExpectedDate.Load ||
					this.Comments.Load ||
					this.Purchase.Load ||
					this.VendorProduct.Load;
			}
		}

		/// <summary>
		/// Returns true if the load span is <see cref="Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty"/>.
		/// </summary>
		internal bool IsBaseDirty {
			get {
				// Only this level is examined. For Purchase and VendorProduct, the State of the
				// related span object decides, not the States of the fields inside it. All missing
				// child spans are created by this check.
				return this.Rate.State.Equals(LoadSpanState.Dirty) ||
					this.Quantity.State.Equals(LoadSpanState.Dirty) ||
					this.QuantityReceived.State.Equals(LoadSpanState.Dirty) ||
					this.CreateAssetRecordUponReceipt.State.Equals(LoadSpanState.Dirty) ||
					this.DeliveryDate.State.Equals(LoadSpanState.Dirty) ||
					this.ExpectedDate.State.Equals(LoadSpanState.Dirty) ||
					this.Comments.State.Equals(LoadSpanState.Dirty) ||
					this.Purchase.State.Equals(LoadSpanState.Dirty) ||
					this.VendorProduct.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Merges the specified load span with the current load span.
		/// </summary>
		internal virtual void Merge(PurchaseProductLoadSpan loadSpan) {
			// Each flag is the OR of both sides, so nothing loaded here is dropped. For example,
			// Rate true/false gives true, Quantity false/true gives true, and Comments false/false
			// stays false. This span's own Load flag is not touched.
			this.Rate.Load = this.Rate.Load || loadSpan.Rate.Load;
			this.Quantity.Load = this.Quantity.Load || loadSpan.Quantity.Load;
			this.QuantityReceived.Load = this.QuantityReceived.Load || loadSpan.QuantityReceived.Load;
			this.CreateAssetRecordUponReceipt.Load = this.CreateAssetRecordUponReceipt.Load || loadSpan.CreateAssetRecordUponReceipt.Load;
			this.DeliveryDate.Load = this.DeliveryDate.Load || loadSpan.DeliveryDate.Load;
			this.ExpectedDate.Load = this.ExpectedDate.Load || loadSpan.ExpectedDate.Load;
			this.Comments.Load = this.Comments.Load || loadSpan.Comments.Load;
			// The nested merge runs only when loadSpan loads the related span. Otherwise this
			// side's Purchase or VendorProduct is left as it was.
			if (loadSpan.Purchase.Load) {
				this.Purchase.Merge(loadSpan.Purchase);
			}
			if (loadSpan.VendorProduct.Load) {
				this.VendorProduct.Merge(loadSpan.VendorProduct);
			}
			// SetState runs after every Load assignment and nested merge. It receives loadSpan's
			// State for all nine members, including the ones that loadSpan does not load.
			this.Rate.SetState(loadSpan.Rate.State);
			this.Quantity.SetState(loadSpan.Quantity.State);
			this.QuantityReceived.SetState(loadSpan.QuantityReceived.State);
			this.CreateAssetRecordUponReceipt.SetState(loadSpan.CreateAssetRecordUponReceipt.State);
			this.DeliveryDate.SetState(loadSpan.DeliveryDate.State);
			this.ExpectedDate.SetState(loadSpan.ExpectedDate.State);
			this.Comments.SetState(loadSpan.Comments.State);
			this.Purchase.SetState(loadSpan.Purchase.State);
			this.VendorProduct.SetState(loadSpan.VendorProduct.State);
		}

		/// <summary>
		/// Sets all <see cref="LoadSpanProperty"/>s to be loaded.
		/// </summary>
		public override void LoadAllProperties() {
			this.Rate.Load = true;
			this.Quantity.Load = true;
			this.QuantityReceived.Load = true;
			this.CreateAssetRecordUponReceipt.Load = true;
			this.DeliveryDate.Load = true;
			this.ExpectedDate.Load = true;
			this.Comments.Load = true;
			// For Purchase and VendorProduct, only the related span's own Load flag is set; none
			// of their inner properties are switched on.
			this.Purchase.Load = true;
			this.VendorProduct.Load = true;
		}
		#endregion
	}
}

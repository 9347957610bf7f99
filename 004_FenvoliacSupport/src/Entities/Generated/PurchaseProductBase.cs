// This is generated code.  Do not modify this file or your changes will be overwritten.


using System;
using Fenvolia;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// <para>Auto-generated entity class for the object "PurchaseProduct".</para>
	/// </summary>
	public abstract class PurchaseProductBase : EntityBase
	{

		#region Constructors

		public PurchaseProductBase() : this(0)
		{ }

		public PurchaseProductBase(int identifier) : this(identifier, null)
		{ }

		public PurchaseProductBase(int identifier, PurchaseProductLoadSpan purchaseProductLoadSpan) : base(identifier)
		{
			if (purchaseProductLoadSpan == null)
			{
                this.loadSpan = new PurchaseProductLoadSpan(false);
			}
			else
			{
                this.loadSpan = new PurchaseProductLoadSpan(purchaseProductLoadSpan);
			}
		}

		#endregion


		/// <summary>
		/// Gets the ILoadSpan for this class.
		/// </summary>
		public PurchaseProductLoadSpan LoadSpan
		  { get { if (loadSpan == null)
		  {
		   loadSpan = new PurchaseProductLoadSpan(false);
		  }
		  return loadSpan; }
		  }

		#region Field definitions

		protected decimal rate = new decimal(0,0,0,false,(byte)2);
		protected int quantity;
		protected int quantityReceived;
		protected DateTime deliveryDate = DateTime.MinValue;
		protected DateTime expectedDate = DateTime.MinValue;
		protected bool createAssetRecordUponReceipt;
		protected string comments = string.Empty;
		protected Purchase purchase;
		protected VendorProduct vendorProduct;
		private PurchaseProductLoadSpan loadSpan;

		#endregion
		#region Properties

		/// <summary>
		/// <para>not nullable.</para>
		/// </summary>
		[Auditable("Rate", false, false, false, false, 5)]
		public virtual decimal Rate
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Rate.State == LoadSpanState.Unknown)
				{
					if (!LoadSpan.Rate.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Rate.Load = true;
					}
					PurchaseProductService.Fill((PurchaseProduct)this);
				}
				return this.rate;
			}
			set
			{
				VerifyIsEditable();
				decimal newValue = value;
				if (IsLoading)
				{
					LoadSpan.Rate.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Rate.State == LoadSpanState.Unknown || this.rate != newValue)
				{
	    			LoadSpan.Rate.SetState(LoadSpanState.Dirty);
				}
				this.rate = newValue;
			}
		}

		public virtual int Quantity
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Quantity.State == LoadSpanState.Unknown)
				{
					if (!LoadSpan.Quantity.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Quantity.Load = true;
					}
					PurchaseProductService.Fill((PurchaseProduct)this);
				}
				return this.quantity;
			}
			set
			{
				VerifyIsEditable();
				int newValue = value;
				if (IsLoading)
				{
					LoadSpan.Quantity.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Quantity.State == LoadSpanState.Unknown || this.quantity != newValue)
				{
	    			LoadSpan.Quantity.SetState(LoadSpanState.Dirty);
				}
				this.quantity = newValue;
			}
		}

		public virtual int QuantityReceived
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.QuantityReceived.State == LoadSpanState.Unknown)
				{
					if (!LoadSpan.QuantityReceived.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.QuantityReceived.Load = true;
					}
					PurchaseProductService.Fill((PurchaseProduct)this);
				}
				return this.quantityReceived;
			}
			set
			{
				VerifyIsEditable();
				int newValue = value;
				if (IsLoading)
				{
					LoadSpan.QuantityReceived.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.QuantityReceived.State == LoadSpanState.Unknown || this.quantityReceived != newValue)
				{
	    			LoadSpan.QuantityReceived.SetState(LoadSpanState.Dirty);
				}
				this.quantityReceived = newValue;
			}
		}

		/// <summary>
		/// <para>not nullable.</para>
		/// </summary>
		[Auditable("Delivery Date", false, true, false, false, 1)]
		public virtual DateTime DeliveryDate
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.DeliveryDate.State == LoadSpanState.Unknown)
				{
					if (!LoadSpan.DeliveryDate.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.DeliveryDate.Load = true;
					}
					PurchaseProductService.Fill((PurchaseProduct)this);
				}
				return this.deliveryDate;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;
				if (IsLoading)
				{
					LoadSpan.DeliveryDate.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.DeliveryDate.State == LoadSpanState.Unknown || this.deliveryDate != newValue)
				{
	    			LoadSpan.DeliveryDate.SetState(LoadSpanState.Dirty);
				}
				this.deliveryDate = newValue;
			}
		}

		/// <summary>
		/// <para>not nullable.</para>
		/// </summary>
		[Auditable("Expected Date", false, true, false, false, 2)]
		public virtual DateTime ExpectedDate
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.ExpectedDate.State == LoadSpanState.Unknown)
				{
					if (!LoadSpan.ExpectedDate.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ExpectedDate.Load = true;
					}
					PurchaseProductService.Fill((PurchaseProduct)this);
				}
				return this.expectedDate;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;
				if (IsLoading)
				{
					LoadSpan.ExpectedDate.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.ExpectedDate.State == LoadSpanState.Unknown || this.expectedDate != newValue)
				{
	    			LoadSpan.ExpectedDate.SetState(LoadSpanState.Dirty);
				}
				this.expectedDate = newValue;
			}
		}

		[Auditable("Create Asset Record Upon Receipt", false, false, false, false, 6)]
		public virtual bool CreateAssetRecordUponReceipt
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.CreateAssetRecordUponReceipt.State == LoadSpanState.Unknown)
				{
					if (!LoadSpan.CreateAssetRecordUponReceipt.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.CreateAssetRecordUponReceipt.Load = true;
					}
					PurchaseProductService.Fill((PurchaseProduct)this);
				}
				return this.createAssetRecordUponReceipt;
			}
			set
			{
				VerifyIsEditable();
				bool newValue = value;
				if (IsLoading)
				{
					LoadSpan.CreateAssetRecordUponReceipt.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.CreateAssetRecordUponReceipt.State == LoadSpanState.Unknown || this.createAssetRecordUponReceipt != newValue)
				{
	    			LoadSpan.CreateAssetRecordUponReceipt.SetState(LoadSpanState.Dirty);
				}
				this.createAssetRecordUponReceipt = newValue;
			}
		}

		[Auditable("Comments", false, false, false, false, 7)]
		public virtual string Comments
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Comments.State == LoadSpanState.Unknown)
				{
					if (!LoadSpan.Comments.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Comments.Load = true;
					}
					PurchaseProductService.Fill((PurchaseProduct)this);
				}
				return this.comments;
			}
			set
			{
				VerifyIsEditable();
				string newValue = value == null ? string.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.Comments.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Comments.State == LoadSpanState.Unknown || this.comments != newValue)
				{
	    			LoadSpan.Comments.SetState(LoadSpanState.Dirty);
				}
				this.comments = newValue;
			}
		}

		/// <summary>
		/// <para>not null.</para>
		/// <para>Reference Type: Purchase.</para>
		/// </summary>
		public virtual Purchase Purchase
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Purchase.State == LoadSpanState.Unknown)
				{
					if (!LoadSpan.Purchase.Load)
					{
						this.LogLazyLoad();
						LoadSpan.Purchase.Load = true;
					}
					PurchaseProductService.Fill((PurchaseProduct)this);
				}
				if (this.purchase == null)
				{
                    this.purchase = new Purchase();

					LoadSpan.Purchase.Merge(this.purchase.LoadSpan);

                    this.purchase.SetLoadSpan(this.LoadSpan.Purchase);
					
					this.purchase.SetReadOnly();
				}

				return this.purchase;
			}
			set
			{
				VerifyIsEditable();
				Purchase newValue = value;
				if (IsLoading)
				{
					LoadSpan.Purchase.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Purchase.State == LoadSpanState.Unknown || this.purchase != newValue)
				{
					LoadSpan.Purchase.SetState(LoadSpanState.Dirty);
				}
				
				this.purchase = newValue;
				
				if (this.purchase != null)
				{
					if (this.purchase.LoadSpan != this.LoadSpan.Purchase)
					{
						this.LoadSpan.Purchase.Merge(this.purchase.LoadSpan);
						
						this.purchase.SetLoadSpan(this.LoadSpan.Purchase);
					}
					
					this.purchase.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// <para>not null.</para>
		/// <para>Reference Type: VendorProduct.</para>
		/// </summary>
		public virtual VendorProduct VendorProduct
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.VendorProduct.State == LoadSpanState.Unknown)
				{
					if (!LoadSpan.VendorProduct.Load)
					{
						this.LogLazyLoad();
						LoadSpan.VendorProduct.Load = true;
					}
					PurchaseProductService.Fill((PurchaseProduct)this);
				}
				if (this.vendorProduct == null)
				{
                    this.vendorProduct = new VendorProduct();

					LoadSpan.VendorProduct.Merge(this.vendorProduct.LoadSpan);

                    this.vendorProduct.SetLoadSpan(this.LoadSpan.VendorProduct);
					
					this.vendorProduct.SetReadOnly();
				}

				return this.vendorProduct;
			}
			set
			{
				VerifyIsEditable();
				VendorProduct newValue = value;
				if (IsLoading)
				{
					LoadSpan.VendorProduct.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.VendorProduct.State == LoadSpanState.Unknown || this.vendorProduct != newValue)
				{
					LoadSpan.VendorProduct.SetState(LoadSpanState.Dirty);
				}
				
				this.vendorProduct = newValue;
				
				if (this.vendorProduct != null)
				{
					if (this.vendorProduct.LoadSpan != this.LoadSpan.VendorProduct)
					{
						this.LoadSpan.VendorProduct.Merge(this.vendorProduct.LoadSpan);
						
						this.vendorProduct.SetLoadSpan(this.LoadSpan.VendorProduct);
					}
					
					this.vendorProduct.SetReadOnly();
				}
			}
		}

		#endregion

		#region Methods

		internal void SetLoadSpan(PurchaseProductLoadSpan loadSpan)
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
			if (this.purchase != null)
			{
				this.purchase.SetReadOnly();
			}
			if (this.vendorProduct != null)
			{
				this.vendorProduct.SetReadOnly();
			}
		}

		#endregion
		
	}
}

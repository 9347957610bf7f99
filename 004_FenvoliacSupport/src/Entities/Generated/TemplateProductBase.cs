using System;
using System.Data.SqlClient;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
namespace Fenvolia.cSupport.Entities.Generated
{
	///<summary>
	///	The generated base class for the <see cref="Fenvolia.cSupport.Entities.TemplateProduct"/> entity type.
	///</summary>
	public abstract class TemplateProductBase : EntityBase
	{
		#region Class Members
		protected decimal rate = 0.00m;
		protected int quantity = 0;
		protected string comments = string.Empty;
		protected bool createAssetRecordUponReceipt = false;
		protected int deliveryDateInterval = 0;
		protected int expectedDateInterval = 0;
		protected Fenvolia.cSupport.Entities.PurchaseTemplate template;
		protected Fenvolia.cSupport.Entities.VendorProduct vendorProduct;
		#endregion

		#region Load Span
		private Fenvolia.cSupport.Entities.LoadSpans.TemplateProductLoadSpan loadSpan;

		///<summary>
		/// Initializes a new empty instance of the <see cref="TemplateProductBase"/> class.
		///</summary>
		public TemplateProductBase() : this(0)
		{
		}

		///<summary>
		/// Initializes a new instance of the <see cref="TemplateProductBase"/> class with the specified identifier.
		///</summary>
		///<param name="identifier">The id for the new, empty <see cref="TemplateProduct"/> object. Defaults to 0.</param>
		public TemplateProductBase(int identifier) : this(identifier, null)
		{
		}

		///<summary>
		/// Initializes a new instance of the <see cref="TemplateProductBase"/> class with the specified identifier and load span.
		///</summary>
		///<param name="identifier">The id for the new, empty <see cref="TemplateProduct"/> object. Defaults to 0.</param>
		///<param name="templateProductLoadSpan">The child load span to be followed by this instance.</param>
		public TemplateProductBase(int identifier, TemplateProductLoadSpan templateProductLoadSpan) : base(identifier)
		{
			// A null span gives a fresh span built with false. Otherwise a new span object is
			// built from the given one, so the caller's span object is not the one held here.
			this.loadSpan = templateProductLoadSpan == null ? new TemplateProductLoadSpan(false) : new TemplateProductLoadSpan(templateProductLoadSpan);
		}

		///<summary>
		///	Defines the parts of the <see cref="Generated::Fenvolia.cSupport.Entities.TemplateProduct">TemplateProduct</see> object that will be loaded.
		///</summary>
		public Fenvolia.cSupport.Entities.LoadSpans.TemplateProductLoadSpan LoadSpan
		{
			get
			{
				// Recreates a missing span so that this getter never returns null.
				if (this.loadSpan == null)
				{
					this.loadSpan = new TemplateProductLoadSpan(false);
				}

				return this.loadSpan;
			}
		}
		#endregion

		#region Public Properties
		///<summary>
		///	This property maps to the Rate property on the <see cref="Fenvolia.cSupport.Entities.TemplateProduct">TemplateProduct</see> entity.
		///</summary>
		public virtual decimal Rate
		{
			get
			{
				// New entities and entities being loaded skip the database. A new product returns
				// the defaults 0.00m, 0, false and an empty string.
				if(!IsLoading && !IsNew && this.LoadSpan.Rate.State == LoadSpanState.NotLoaded)
				{
					// The Load flag is set once and the read is logged before Fill runs. Fill
					// works on the whole product, so other unloaded fields may be filled too.
					if(!this.LoadSpan.Rate.Load)
					{
						LogLazyLoad();
						this.loadSpan.Rate.Load = true;
					}
					TemplateProductService.Fill(this as TemplateProduct);
				}
				return rate;
			}
			set
			{
				VerifyIsEditable();
				// oldValue is the incoming rate. The field still holds the previous one.
				decimal oldValue = value;
				if(IsLoading)
				{
					this.LoadSpan.Rate.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Rate.State == LoadSpanState.NotLoaded || rate != oldValue)
				{
					this.LoadSpan.Rate.SetState(LoadSpanState.Dirty);
				}
				this.rate = oldValue;
			}
		}

		///<summary>
		///	This property maps to the Quantity property on the <see cref="Fenvolia.cSupport.Entities.TemplateProduct">TemplateProduct</see> entity.
		///</summary>
		public virtual int Quantity
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.Quantity.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.Quantity.Load)
					{
						LogLazyLoad();
						this.loadSpan.Quantity.Load = true;
					}
					TemplateProductService.Fill(this as TemplateProduct);
				}
				return quantity;
			}
			set
			{
				VerifyIsEditable();
				int oldValue = value;
				if(IsLoading)
				{
					this.LoadSpan.Quantity.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Quantity.State == LoadSpanState.NotLoaded || quantity != oldValue)
				{
					this.LoadSpan.Quantity.SetState(LoadSpanState.Dirty);
				}
				this.quantity = oldValue;
			}
		}

		///<summary>
		///	This property maps to the CreateAssetRecordUponReceipt property on the <see cref="Fenvolia.cSupport.Entities.TemplateProduct">TemplateProduct</see> entity.
		///</summary>
		public virtual bool CreateAssetRecordUponReceipt
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.CreateAssetRecordUponReceipt.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.CreateAssetRecordUponReceipt.Load)
					{
						LogLazyLoad();
						this.loadSpan.CreateAssetRecordUponReceipt.Load = true;
					}
					TemplateProductService.Fill(this as TemplateProduct);
				}
				return createAssetRecordUponReceipt;
			}
			set
			{
				VerifyIsEditable();
				bool oldValue = value;
				if(IsLoading)
				{
					this.LoadSpan.CreateAssetRecordUponReceipt.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.CreateAssetRecordUponReceipt.State == LoadSpanState.NotLoaded || createAssetRecordUponReceipt != oldValue)
				{
					this.LoadSpan.CreateAssetRecordUponReceipt.SetState(LoadSpanState.Dirty);
				}
				this.createAssetRecordUponReceipt = oldValue;
			}
		}

		///<summary>
		///	This property maps to the DeliveryDateInterval property on the <see cref="Fenvolia.cSupport.Entities.TemplateProduct">TemplateProduct</see> entity.
		///</summary>
		public virtual int DeliveryDateInterval
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.DeliveryDateInterval.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.DeliveryDateInterval.Load)
					{
						LogLazyLoad();
						this.loadSpan.DeliveryDateInterval.Load = true;
					}
					TemplateProductService.Fill(this as TemplateProduct);
				}
				return deliveryDateInterval;
			}
			set
			{
				VerifyIsEditable();
				// There is no range check on the interval, so negative values are accepted and
				// stored.
				int oldValue = value;
				if(IsLoading)
				{
					this.LoadSpan.DeliveryDateInterval.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.DeliveryDateInterval.State == LoadSpanState.NotLoaded || deliveryDateInterval != oldValue)
				{
					this.LoadSpan.DeliveryDateInterval.SetState(LoadSpanState.Dirty);
				}
				this.deliveryDateInterval = oldValue;
			}
		}

		///<summary>
		///	This property maps to the ExpectedDateInterval property on the <see cref="Fenvolia.cSupport.Entities.TemplateProduct">TemplateProduct</see> entity.
		///</summary>
		public virtual int ExpectedDateInterval
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.ExpectedDateInterval.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ExpectedDateInterval.Load)
					{
						LogLazyLoad();
						this.loadSpan.ExpectedDateInterval.Load = true;
					}
					TemplateProductService.Fill(this as TemplateProduct);
				}
				return expectedDateInterval;
			}
			set
			{
				VerifyIsEditable();
				// Same as DeliveryDateInterval: the value is stored unchecked, and only a
				// differing value on a loaded field counts as a change.
				int oldValue = value;
				if(IsLoading)
				{
					this.LoadSpan.ExpectedDateInterval.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.ExpectedDateInterval.State == LoadSpanState.NotLoaded || expectedDateInterval != oldValue)
				{
					this.LoadSpan.ExpectedDateInterval.SetState(LoadSpanState.Dirty);
				}
				this.expectedDateInterval = oldValue;
			}
		}

		///<summary>
		///	This property maps to the Comments property on the <see cref="Fenvolia.cSupport.Entities.TemplateProduct">TemplateProduct</see> entity.
		///</summary>
		public virtual string Comments
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.Comments.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.Comments.Load)
					{
						LogLazyLoad();
						this.loadSpan.Comments.Load = true;
					}
					TemplateProductService.Fill(this as TemplateProduct);
				}
				return comments;
			}
			set
			{
				VerifyIsEditable();
				// Null becomes an empty string and other values are trimmed, so "  late order " is
				// stored as "late order". Comments is therefore never null.
				string oldValue = value == null ? string.Empty : value.Trim();
				if(IsLoading)
				{
					this.LoadSpan.Comments.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Comments.State == LoadSpanState.NotLoaded || comments != oldValue)
				{
					this.LoadSpan.Comments.SetState(LoadSpanState.Dirty);
				}
				this.comments = oldValue;
			}
		}

		///<summary>
		///	This property maps to the Template property on the <see cref="Fenvolia.cSupport.Entities.TemplateProduct">TemplateProduct</see> entity.
		///</summary>
		public virtual PurchaseTemplate Template
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.Template.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.Template.Load)
					{
						LogLazyLoad();
						this.LoadSpan.Template.Load = true;
					}
					TemplateProductService.Fill(this as TemplateProduct);
				}
				// An unfilled template is replaced by an empty read-only PurchaseTemplate, so this
				// getter never returns null.
				if(this.template == null)
				{
					this.template = new Fenvolia.cSupport.Entities.PurchaseTemplate();
					// Merge before adopting, so the placeholder's default span settings are folded
					// into this product's Template span.
					LoadSpan.Template.Merge(this.template.LoadSpan);
					template.SetLoadSpan(LoadSpan.Template);
					template.SetReadOnly();
				}
				return template;
			}
			set
			{
				VerifyIsEditable();
				PurchaseTemplate oldValue = value;
				if(IsLoading)
				{
					this.LoadSpan.Template.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Template.State == LoadSpanState.NotLoaded || template != oldValue)
				{
					this.LoadSpan.Template.SetState(LoadSpanState.Dirty);
				}
				this.template = oldValue;
				// A null template stays null until the next read supplies a placeholder.
				if(this.template != null)
				{
					// Skips the merge when the template already follows this span, so a span is
					// never merged into itself.
					if(!ReferenceEquals(this.template.LoadSpan, this.LoadSpan.Template))
					{
						LoadSpan.Template.Merge(this.template.LoadSpan);
						this.template.SetLoadSpan(LoadSpan.Template);
					}
					this.template.SetReadOnly();
				}
			}
		}

		///<summary>
		///	This property maps to the VendorProduct property on the <see cref="Fenvolia.cSupport.Entities.TemplateProduct">TemplateProduct</see> entity.
		///</summary>
		public virtual VendorProduct VendorProduct
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.VendorProduct.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.VendorProduct.Load)
					{
						LogLazyLoad();
						this.LoadSpan.VendorProduct.Load = true;
					}
					TemplateProductService.Fill(this as TemplateProduct);
				}
				// The same rule as Template applies: a missing vendor product becomes an empty
				// read-only VendorProduct.
				if(this.vendorProduct == null)
				{
					this.vendorProduct = new Fenvolia.cSupport.Entities.VendorProduct();
					LoadSpan.VendorProduct.Merge(this.vendorProduct.LoadSpan);
					vendorProduct.SetLoadSpan(LoadSpan.VendorProduct);
					vendorProduct.SetReadOnly();
				}
				return vendorProduct;
			}
			set
			{
				VerifyIsEditable();
				VendorProduct oldValue = value;
				if(IsLoading)
				{
					this.LoadSpan.VendorProduct.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.VendorProduct.State == LoadSpanState.NotLoaded || vendorProduct != oldValue)
				{
					this.LoadSpan.VendorProduct.SetState(LoadSpanState.Dirty);
				}
				this.vendorProduct = oldValue;
				if(this.vendorProduct != null)
				{
					if(!ReferenceEquals(this.vendorProduct.LoadSpan, this.LoadSpan.VendorProduct))
					{
						LoadSpan.VendorProduct.Merge(this.vendorProduct.LoadSpan);
						this.vendorProduct.SetLoadSpan(LoadSpan.VendorProduct);
					}
					// An assigned vendor product is always set read-only, even when its span was
					// already shared.
					this.vendorProduct.SetReadOnly();
				}
			}
		}
		#endregion

		#region SetLoadSpan
		/// <summary>
		/// Sets the load span for this instance.
		/// </summary>
		/// <param name="loadSpan">The <see cref="TemplateProductLoadSpan"/> to follow for this instance.</param>
		internal void SetLoadSpan(TemplateProductLoadSpan loadSpan)
		{
			// A null span is rejected. The given span is kept by reference and shared with the
			// caller.
			if(loadSpan ==  null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}
		#endregion

		#region SetReadOnly
		/// <summary>
		/// Sets this entity to read only mode.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			// Only related entities already read or assigned are cascaded. Null fields are left
			// null.
			if(this.template != null)
			{
				this.template.SetReadOnly();
			}
			if(this.vendorProduct != null)
			{
				this.vendorProduct.SetReadOnly();
			}
		}
		#endregion
	}
}

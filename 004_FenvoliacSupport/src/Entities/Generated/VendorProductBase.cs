using System;


using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

#pragma warning disable 1591

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Base for a vendor product: a price tied to a customer, company, support representative and
	/// product. Every field lazy loads through VendorProductService.Fill, which is given this
	/// entity cast to VendorProduct.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
	public abstract class VendorProductBase : EntityBase
	{
		#region Protected members

		/// <summary>
		/// customer link
		/// </summary>
		protected Customer customer;

		/// <summary>
		/// company link
		/// </summary>
		protected Company company;

		/// <summary>
		/// supportRep link
		/// </summary>
		protected SupportRepresentative supportRepresentative;

		/// <summary>
		/// product link
		/// </summary>
		protected Product product;

		#endregion

		#region Private members

		private Fenvolia.cSupport.Entities.LoadSpans.VendorProductLoadSpan loadSpan;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new vendor product with all default attributes
		/// </summary>
		public VendorProductBase()
			: this(0)
		{
		}

		/// <summary>
		/// Creates a new vendor product with all default attributes
		/// </summary>
		public VendorProductBase(int identifier)
			: this(identifier, null)
		{
		}

		#endregion

		#region Attributes

		/// <summary>
		/// price property link
		/// </summary>
		protected decimal price = 0.00M;

		#endregion

		#region Internal/Protected constructors

		/// <summary>
		/// Creates a new vendor product with the specified data
		/// </summary>
		/// <param name="identifier">vendor identifier</param>
		/// <param name="vendorProductLoadSpan">The vendor Load Span</param>
		public VendorProductBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.VendorProductLoadSpan vendorProductLoadSpan)
			: base(identifier)
		{
			// A null span gives a fresh span built with false. Otherwise the entity keeps a new
			// span built from the given one, not the caller's instance.
			if (vendorProductLoadSpan == null)
			{
				loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.VendorProductLoadSpan(false);
			}
			else
			{
				loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.VendorProductLoadSpan(vendorProductLoadSpan);
			}
		}

		#endregion

		#region Public properties

		public Fenvolia.cSupport.Entities.LoadSpans.VendorProductLoadSpan LoadSpan
		{
			get 
			{
				// Recreates a missing span so the getters never read field states from null.
				if (loadSpan == null)
				{
					loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.VendorProductLoadSpan(false);
				}
				return loadSpan;
			}
		}
		#region Price

		/// <summary>
		/// The Price property is a decimal representation of the 
		/// vendor product price. Default value: 0.00M
		/// </summary>
		/// <remarks>
		/// Accessing this property when it has not yet been loaded may 
		/// cause a lazy load.
		/// </remarks>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="decimal", Justification="Suggested name doesn't exist")]
		[Auditable("Price", true, false, false, false, 1)]
		virtual public decimal Price
		{
			get
			{
				// New entities skip loading, so a new vendor product reports 0.00M and placeholder
				// links until values are set.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Price.State == LoadSpanState.Unloaded)
				{
					// Load is flagged before Fill so this field is included. The log entry appears
					// only on the first such read.
					if (!LoadSpan.Price.Load)
					{
						this.LogLazyLoad();
						loadSpan.Price.Load = true;
					}
					Fenvolia.cSupport.Services.VendorProductService.Fill((VendorProduct)this);
				}
				return this.price;
			}
			set
			{
				this.VerifyIsEditable();

				decimal val = value;

				if (this.IsLoading)
				{
					// During a fill the price becomes Loaded, so loaded prices are not counted as
					// edits.
					LoadSpan.Price.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Price.State == LoadSpanState.Unloaded) ||
					((this.price != val)))
				{
					// Decimal equality ignores scale. With a loaded price of 10.00M, assigning
					// 10.0M counts as equal and leaves the state Loaded, while 10.01M marks it
					// Dirty.
					LoadSpan.Price.SetState(LoadSpanState.Dirty);
				}

				this.price = val;
			}
		}

		#endregion
		#region Customer

		/// <summary>
		/// The Customer property is a strongly-typed Customer assigned to this 
		/// entity by way of the CUSTOMER_ID column. This column is reqired.
		/// </summary>
		/// <remarks>
		/// Accessing this property when it has not yet been loaded may 
		/// cause a lazy load.
		/// </remarks>
		[Auditable("Customer", true, false, 2)]
		virtual public Fenvolia.cSupport.Entities.Customer Customer
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Customer.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Customer.Load)
					{
						this.LogLazyLoad();
						LoadSpan.Customer.Load = true;
					}
					Fenvolia.cSupport.Services.VendorProductService.Fill((VendorProduct)this);
				}

				// A missing customer becomes an empty, read-only Customer on this entity's
				// Customer span, so the getter never returns null.
				if (this.customer == null)
				{
					this.customer = new Fenvolia.cSupport.Entities.Customer();
					// Merge runs while the placeholder still holds its own span, before
					// SetLoadSpan replaces it.
					LoadSpan.Customer.Merge(this.customer.LoadSpan);
					this.customer.SetLoadSpan(LoadSpan.Customer);
					this.customer.SetReadOnly();
				}

				return this.customer;
			}
			set
			{
				this.VerifyIsEditable();

				Fenvolia.cSupport.Entities.Customer val = value;

				if (this.IsLoading)
				{
					LoadSpan.Customer.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Customer.State == LoadSpanState.Unloaded) ||
					((this.customer != val)))
				{
					LoadSpan.Customer.SetState(LoadSpanState.Dirty);
				}

				// Null is accepted. A later read substitutes an empty placeholder.
				this.customer = val;
				if (this.customer != null)
				{
					// The assigned customer is moved onto this entity's Customer span unless it
					// already uses it. It is then made read-only, which the caller's reference to
					// that object also sees.
					if (this.customer.LoadSpan != LoadSpan.Customer)
					{
						LoadSpan.Customer.Merge(this.customer.LoadSpan);
						this.customer.SetLoadSpan(LoadSpan.Customer);
					}
					this.customer.SetReadOnly();
				}
			}
		}

		#endregion
		#region Company

		/// <summary>
		/// The Company property is a strongly-typed Company assigned to this 
		/// entity by way of the COMPANY_ID column. This column is reqired.
		/// </summary>
		/// <remarks>
		/// Accessing this property when it has not yet been loaded may 
		/// cause a lazy load.
		/// </remarks>
		[Auditable("Company", true, false, 3)]
		virtual public Fenvolia.cSupport.Entities.Company Company
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Company.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Company.Load)
					{
						this.LogLazyLoad();
						LoadSpan.Company.Load = true;
					}
					Fenvolia.cSupport.Services.VendorProductService.Fill((VendorProduct)this);
				}

				// Same placeholder rule as Customer, using the Company span.
				if (this.company == null)
				{
					this.company = new Fenvolia.cSupport.Entities.Company();
					LoadSpan.Company.Merge(this.company.LoadSpan);
					this.company.SetLoadSpan(LoadSpan.Company);
					this.company.SetReadOnly();
				}

				return this.company;
			}
			set
			{
				this.VerifyIsEditable();

				Fenvolia.cSupport.Entities.Company val = value;

				if (this.IsLoading)
				{
					LoadSpan.Company.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Company.State == LoadSpanState.Unloaded) ||
					((this.company != val)))
				{
					LoadSpan.Company.SetState(LoadSpanState.Dirty);
				}

				this.company = val;
				if (this.company != null)
				{
					// Same rebinding and read-only rule as Customer.
					if (this.company.LoadSpan != LoadSpan.Company)
					{
						LoadSpan.Company.Merge(this.company.LoadSpan);
						this.company.SetLoadSpan(LoadSpan.Company);
					}
					this.company.SetReadOnly();
				}
			}
		}

		#endregion
		#region SupportRepresentative

		/// <summary>
		/// The SupporRepresentative property is a strongly-typed SupportRepresentative assigned to this 
		/// entity by way of the SUPPORT_REP_ID column. This column is reqired.
		/// </summary>
		/// <remarks>
		/// Accessing this property when it has not yet been loaded may 
		/// cause a lazy load.
		/// </remarks>
		[Auditable("Support Representative", true, false, 4)]
		virtual public Fenvolia.cSupport.Entities.SupportRepresentative SupportRepresentative
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.SupportRepresentative.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.SupportRepresentative.Load)
					{
						this.LogLazyLoad();
						LoadSpan.SupportRepresentative.Load = true;
					}
					Fenvolia.cSupport.Services.VendorProductService.Fill((VendorProduct)this);
				}

				// Same placeholder rule, using the SupportRepresentative span.
				if (this.supportRepresentative == null)
				{
					this.supportRepresentative = new Fenvolia.cSupport.Entities.SupportRepresentative();
					LoadSpan.SupportRepresentative.Merge(this.supportRepresentative.LoadSpan);
					this.supportRepresentative.SetLoadSpan(LoadSpan.SupportRepresentative);
					this.supportRepresentative.SetReadOnly();
				}

				return this.supportRepresentative;
			}
			set
			{
				this.VerifyIsEditable();

				Fenvolia.cSupport.Entities.SupportRepresentative val = value;

				if (this.IsLoading)
				{
					LoadSpan.SupportRepresentative.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.SupportRepresentative.State == LoadSpanState.Unloaded) ||
					((this.supportRepresentative != val)))
				{
					LoadSpan.SupportRepresentative.SetState(LoadSpanState.Dirty);
				}

				this.supportRepresentative = val;
				if (this.supportRepresentative != null)
				{
					if (this.supportRepresentative.LoadSpan != LoadSpan.SupportRepresentative)
					{
						LoadSpan.SupportRepresentative.Merge(this.supportRepresentative.LoadSpan);
						this.supportRepresentative.SetLoadSpan(LoadSpan.SupportRepresentative);
					}
					this.supportRepresentative.SetReadOnly();
				}
			}
		}

		#endregion
		#region Product

		/// <summary>
		/// The Product property is a strongly-typed Product assigned to this 
		/// entity.
		/// </summary>
		/// <remarks>
		/// Accessing this property when it has not yet been loaded may 
		/// cause a lazy load.
		/// </remarks>
		[Auditable("Product", true, false, 5)]
		virtual public Fenvolia.cSupport.Entities.Product Product
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Product.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Product.Load)
					{
						this.LogLazyLoad();
						LoadSpan.Product.Load = true;
					}
					Fenvolia.cSupport.Services.VendorProductService.Fill((VendorProduct)this);
				}

				// Same placeholder rule, using the Product span.
				if (this.product == null)
				{
					this.product = new Fenvolia.cSupport.Entities.Product();
					LoadSpan.Product.Merge(this.product.LoadSpan);
					this.product.SetLoadSpan(LoadSpan.Product);
					this.product.SetReadOnly();
				}

				return this.product;
			}
			set
			{
				this.VerifyIsEditable();

				Fenvolia.cSupport.Entities.Product val = value;

				if (this.IsLoading)
				{
					LoadSpan.Product.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Product.State == LoadSpanState.Unloaded) ||
					((this.product != val)))
				{
					LoadSpan.Product.SetState(LoadSpanState.Dirty);
				}

				this.product = val;
				if (this.product != null)
				{
					if (this.product.LoadSpan != LoadSpan.Product)
					{
						LoadSpan.Product.Merge(this.product.LoadSpan);
						this.product.SetLoadSpan(LoadSpan.Product);
					}
					this.product.SetReadOnly();
				}
			}
		}

		#endregion
		#endregion
		#region Internal/Protected methods
		
		/// <summary>
		/// Keeps the given instance itself, unlike the constructor. Null throws
		/// ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.VendorProductLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			else
			{
				this.loadSpan = loadSpan;
			}
		}

		/// <summary>
		/// Only links already held in fields are made read-only. Unset links are neither created
		/// nor loaded.
		/// </summary>
		override internal void SetReadOnly()
		{
			base.SetReadOnly();
			if (this.customer != null) this.customer.SetReadOnly();
			if (this.company != null) this.company.SetReadOnly();
			if (this.supportRepresentative != null) this.supportRepresentative.SetReadOnly();
			if (this.product != null) this.product.SetReadOnly();
		}
		#endregion
	}
}
#pragma warning restore 1591

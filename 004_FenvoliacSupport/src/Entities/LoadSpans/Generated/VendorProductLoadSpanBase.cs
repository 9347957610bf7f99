/*
 * Describes what to load for a vendor product: the Price property plus nested spans for Customer,
 * Company, SupportRepresentative and Product. Every member is created on first access with this
 * span as owner. The copy constructor deep-copies only nested spans the source marks for loading.
 * Merge ORs load requests, recurses into requested children and then adopts the incoming states.
 * LoadProperties and IsBaseDirty answer "anything requested" and "anything dirty" across all five
 * members.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class VendorProductLoadSpanBase : LoadSpanBase
	{
		LoadSpanProperty price;

		CustomerLoadSpan customer;
		CompanyLoadSpan company;
		SupportRepresentativeLoadSpan supportRepresentative;
		ProductLoadSpan product;

		#region Constructors...
		/// <summary>
		/// Builds an unparented span, then copies flags. A child span is cloned through its own
		/// copy constructor only if its Load flag is set. Otherwise the field stays null and the
		/// getter later creates a default child owned by this copy. Reading each loadSpan child may
		/// create it on the source.
		/// </summary>
		protected VendorProductLoadSpanBase(VendorProductLoadSpanBase loadSpan) : this(false, null)
		{
			Load = loadSpan.Load;
			Price.Load = loadSpan.Price.Load;
			if (loadSpan.Customer.Load)
			{
				customer = new CustomerLoadSpan(loadSpan.Customer);
			}
			if (loadSpan.Company.Load)
			{
				company = new CompanyLoadSpan(loadSpan.Company);
			}
			if (loadSpan.SupportRepresentative.Load)
			{
				supportRepresentative = new SupportRepresentativeLoadSpan(loadSpan.SupportRepresentative);
			}
			if (loadSpan.Product.Load)
			{
				product = new ProductLoadSpan(loadSpan.Product);
			}
		}

		protected VendorProductLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)	{ }
		#endregion

		#region Property Definitions...
		#region Price
		public LoadSpanProperty Price
		{
			get
			{
				if (price == null)
				{
					price = new LoadSpanProperty(this);
				}
				return price;
			}
		}
		#endregion

		#region Customer
		public CustomerLoadSpan Customer
		{
			get
			{
				if (customer == null)
				{
					customer = new CustomerLoadSpan(false, this);
				}
				return customer;
			}
		}
		#endregion

		#region Company
		public CompanyLoadSpan Company
		{
			get
			{
				if (company == null)
				{
					company = new CompanyLoadSpan(false, this);
				}
				return company;
			}
		}
		#endregion

		#region SupportRepresentative
		public SupportRepresentativeLoadSpan SupportRepresentative
		{
			get
			{
				if (supportRepresentative == null)
				{
					supportRepresentative = new SupportRepresentativeLoadSpan(false, this);
				}
				return supportRepresentative;
			}
		}
		#endregion

		#region Product
		public ProductLoadSpan Product
		{
			get
			{
				if (product == null)
				{
					product = new ProductLoadSpan(false, this);
				}
				return product;
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// Reading these getters instantiates any child span not yet created. Only each child's own
		/// Load flag is tested, not whether properties inside it are requested.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get { return (Price.Load || Customer.Load || Company.Load || SupportRepresentative.Load || Product.Load); }
		}

		/// <summary>
		/// Dirty if any one member's state equals LoadSpanState.Dirty. For example, a clean Price
		/// with a dirty Company still reports true.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return (Price.State.Equals(LoadSpanState.Dirty) || Customer.State.Equals(LoadSpanState.Dirty) || 
					Company.State.Equals(LoadSpanState.Dirty) || SupportRepresentative.State.Equals(LoadSpanState.Dirty) || 
					Product.State.Equals(LoadSpanState.Dirty));
			}
		}

		/// <summary>
		/// Children the other span does not request are left untouched by the merge. All five
		/// states are still taken from the other span afterwards. That happens after the flag
		/// merge, so the incoming state is the last one applied.
		/// </summary>
		internal virtual void Merge(VendorProductLoadSpan loadSpan)
		{
			Price.Load = Price.Load || loadSpan.Price.Load;
			if (loadSpan.Customer.Load)
			{
				Customer.Merge(loadSpan.Customer);
			}
			if (loadSpan.Company.Load)
			{
				Company.Merge(loadSpan.Company);
			}
			if (loadSpan.SupportRepresentative.Load)
			{
				SupportRepresentative.Merge(loadSpan.SupportRepresentative);
			}
			if (loadSpan.Product.Load)
			{
				Product.Merge(loadSpan.Product);
			}


			Price.SetState(loadSpan.Price.State);
			Customer.SetState(loadSpan.Customer.State);
			Company.SetState(loadSpan.Company.State);
			SupportRepresentative.SetState(loadSpan.SupportRepresentative.State);
			Product.SetState(loadSpan.Product.State);
		}

		/// <summary>
		/// Marks the price and the four child spans as requested at the top level only; properties
		/// inside the children keep their current flags.
		/// </summary>
		public override void LoadAllProperties()
		{
			Price.Load = true;
			Customer.Load = true;
			Company.Load = true;
			SupportRepresentative.Load = true;
			Product.Load = true;
		}
	}
}

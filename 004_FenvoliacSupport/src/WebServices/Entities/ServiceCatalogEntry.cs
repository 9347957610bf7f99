/*
 * Converts a persisted service catalog entry into a web-service object and flattens its purchase
 * template's products into line items. The explicit operator first copies scalar fields. It then
 * converts each related object (catalog, parent, configuration item, images) only when the
 * entity's load span marks it as loaded and the related entity is not new, leaving the other
 * relations unset. Loaded change and purchase templates set IsChange, IsPurchase and the template
 * identifiers, and the last steps derive IsPlaceHolder and IsLink from those flags and Link.
 * ServiceCatalogEntryProduct turns each template product into a line whose converted quantity and
 * total are computed from Quantity divided by 60.
 */
using System.Collections.Generic;

using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.WebServices.Entities
{
	public class ServiceCatalogEntry : Fenvolia.cSupport.WebServices.Entities.Generated.ServiceCatalogEntryBase
	{
		public ServiceCatalogEntry() { }

		/// <summary>
		/// Initialized empty so the conversion operator can add to it directly; a list assigned
		/// through the setter is used as given.
		/// </summary>
		private List<ServiceCatalogEntryProduct> _serviceCatalogEntryProducts = new List<ServiceCatalogEntryProduct>();
		public List<ServiceCatalogEntryProduct> ServiceCatalogEntryProducts 
		{
			get { return this._serviceCatalogEntryProducts; }
			set { this._serviceCatalogEntryProducts = value; }
		}

		/// <summary>
		/// Line item built from a template product; Quantity and Rate are stored, while
		/// QuantityConverted and TotalAmount are computed from them each time they are read.
		/// </summary>
		public class ServiceCatalogEntryProduct
		{
			public ServiceCatalogEntryProduct() { }
			/// <summary>
			/// Copies the name, flags, asset type, vendor and description from the template
			/// product's VendorProduct, so that object must be populated; Delivery and Expected
			/// stay null unless their hour intervals are positive.
			/// </summary>
			public ServiceCatalogEntryProduct (TemplateProduct templateProduct)
			{
				this.TemplateProductId = templateProduct.Identifier;
				this.ProductName = templateProduct.VendorProduct.ProductName;
				this.AllowPartialQuantities = templateProduct.VendorProduct.AllowPartialQuantities;
				this.Quantity = templateProduct.Quantity;
				this.Rate = templateProduct.Rate;
				// Both getters compute their values from Quantity, so these assignments do not
				// change what is read back.
				this.QuantityConverted = string.Empty;
				this.TotalAmount = 0.0M;
				this.AssetTypeName = templateProduct.VendorProduct.AssetTypeName;
				this.VendorName = templateProduct.VendorProduct.VendorNameAndType;
				this.Description = templateProduct.VendorProduct.ProductDescription;
				this.Comments = templateProduct.Comments;

				// The interval counts hours from the moment of construction in local time: an
				// interval of 48 gives a Delivery two days after now, and zero or a negative value
				// leaves it null.
				if (templateProduct.DeliveryDateInterval > 0)
					this.Delivery = System.DateTime.Now.AddHours(templateProduct.DeliveryDateInterval);

				if (templateProduct.ExpectedDateInterval > 0)
					this.Expected = System.DateTime.Now.AddHours(templateProduct.ExpectedDateInterval);
			}
			
			private int _serviceCatalogEntryId;
			public int ServiceCatalogEntryId { 
				get { return this._serviceCatalogEntryId; }
				set { this._serviceCatalogEntryId = value; } 
			}
			
			private int _templateProductId;
			public int TemplateProductId { 
				get { return this._templateProductId; } 
				set { this._templateProductId = value; }
			}
			
			private string _productName = string.Empty;
			public string ProductName { 
				get { return this._productName; } 
				set { this._productName = value; } 
			}

			private bool _allowPartialQuantities;
			public bool AllowPartialQuantities { 
				get { return this._allowPartialQuantities; } 
				set { this._allowPartialQuantities = value; } 
			}
			
			private int _quantity;
			public int Quantity { 
				get { return this._quantity; } 
				set { this._quantity = value; } 
			}
			
			/// <summary>
			/// The getter ignores the backing field and divides Quantity by 60: Quantity 100 reads
			/// as "1.67" when partial quantities are allowed and "2" otherwise; assigning through
			/// the setter stores an empty string and does not change this result.
			/// </summary>
			private string _quantityConverted = string.Empty;
			public string QuantityConverted {
				get {
					if (this.AllowPartialQuantities)
						return string.Format("{0:0.00}", (double)this.Quantity / 60.0);
					else
						return string.Format("{0:0}", (double)this.Quantity / 60.0);
				} 
				set { this._quantityConverted = string.Empty; }
			}

			
			private decimal _rate;
			public decimal Rate { 
				get { return this._rate; } 
				set { this._rate = value; }
			}
			
			/// <summary>
			/// The getter ignores this field and returns Rate times Quantity over 60 in decimal
			/// arithmetic: Rate 30 with Quantity 90 gives 30 × 1.5 = 45.
			/// </summary>
			private decimal _totalAmount = 0.0M;
			public decimal TotalAmount { 
				get { return this._rate * ((decimal)this.Quantity / 60.0M); }
				set { this._totalAmount = value; }
			}
			
			private string _vendorName = string.Empty;
			public string VendorName {
				get { return this._vendorName; }
				set { this._vendorName = value; }
			}
			
			private string _assetTypeName = string.Empty;
			public string AssetTypeName {
				get { return this._assetTypeName; }
				set { this._assetTypeName = value; }
			}
			
			private System.Nullable<System.DateTime> _expected = null;
			public System.Nullable<System.DateTime> Expected {
				get { return this._expected; }
				set { this._expected = value; }
			}
			
			private System.Nullable<System.DateTime> _delivery = null;
			public System.Nullable<System.DateTime> Delivery {
				get { return this._delivery; }
				set { this._delivery = value; }
			}
			
			private string _description = string.Empty;
			public string Description {
				get { return this._description; }
				set { this._description = value; }
			}
			
			private string _comments = string.Empty;
			public string Comments {
				get { return this._comments; }
				set { this._comments = value; }
			}

		}
		
		/// <summary>
		/// Holds the change template's identifier, or the purchase template's when that one is
		/// loaded, since the purchase check runs second.
		/// </summary>
		private int _templateIdentifier = 0;
		public int TemplateIdentifier { 
			get { return this._templateIdentifier; }
			set { this._templateIdentifier = value; }
		}
		
		/// <summary>
		/// Set only from a loaded change template's category, otherwise it stays 0.
		/// </summary>
		private int _categoryIdentifier = 0;
		public int CategoryIdentifier { 
			get { return this._categoryIdentifier; }
			set { this._categoryIdentifier = value; }
		}

		private bool _isChange = false;
		public bool IsChange { 
			get { return this._isChange; }
			set { this._isChange = value; }
		}

		private bool _isPurchase = false;
		public bool IsPurchase { 
			get { return this._isPurchase; }
			set { this._isPurchase = value; }
		}

		private bool _isPlaceHolder = false;
		public bool IsPlaceHolder { 
			get { return this._isPlaceHolder; }
			set { this._isPlaceHolder = value; }
		}

		private bool _isLink = false;
		public bool IsLink { 
			get { return this._isLink; }
			set { this._isLink = value; }
		}

		private List<string> _dependencyStrings = new List<string>();
		public List<string> DependencyStrings{
			get { return this._dependencyStrings; }
			set { this._dependencyStrings = value; }
		}

		/// <summary>
		/// Not set by the conversion operator, so converted entries keep the empty default.
		/// </summary>
		private string _dependencyIds = string.Empty;
		public string DependencyIds {
			get { return this._dependencyIds; }
			set { this._dependencyIds = value; }
		}

		private string _dependents = string.Empty;
		/// <summary>
		/// Backed by _dependents; the conversion operator copies it from the entity.
		/// </summary>
		public string DependentIds {
			get { return this._dependents; }
			set { this._dependents = value; }
		}

		/// <summary>
		/// Builds a new object on every call; related objects are converted through their own
		/// explicit operators, which apply their own load-span checks.
		/// </summary>
		public static explicit operator ServiceCatalogEntry(Fenvolia.cSupport.Entities.ServiceCatalogEntry serviceCatalogEntryEntity)
		{
			ServiceCatalogEntry serviceCatalogEntryBo = new ServiceCatalogEntry();
			serviceCatalogEntryBo.Identifier = serviceCatalogEntryEntity.Identifier;
			
			serviceCatalogEntryBo.Name = serviceCatalogEntryEntity.Name;
			serviceCatalogEntryBo.Required = serviceCatalogEntryEntity.Required;
			serviceCatalogEntryBo.IsRadioButton = serviceCatalogEntryEntity.IsRadioButton;
			serviceCatalogEntryBo.Description = serviceCatalogEntryEntity.Description;
			serviceCatalogEntryBo.HeaderTitle = serviceCatalogEntryEntity.HeaderTitle;
			serviceCatalogEntryBo.Header = serviceCatalogEntryEntity.Header;
			serviceCatalogEntryBo.FooterTitle = serviceCatalogEntryEntity.FooterTitle;
			serviceCatalogEntryBo.Footer = serviceCatalogEntryEntity.Footer;
			serviceCatalogEntryBo.AssociatedCost = serviceCatalogEntryEntity.AssociatedCost;
			serviceCatalogEntryBo.DependencyStrings = serviceCatalogEntryEntity.DependencyStrings;
			serviceCatalogEntryBo.DependentIds = serviceCatalogEntryEntity.DependentIds;
			serviceCatalogEntryBo.Link = serviceCatalogEntryEntity.Link;
			serviceCatalogEntryBo.Position = serviceCatalogEntryEntity.Position;

			// The load-span state is tested first, and because && short-circuits, the related
			// entity is consulted only for relations included in the load.
			if((serviceCatalogEntryEntity.LoadSpan.ServiceCatalog.State != 0) && (!serviceCatalogEntryEntity.ServiceCatalog.IsNew))
			{
				serviceCatalogEntryBo.ServiceCatalog = (ServiceCatalog)serviceCatalogEntryEntity.ServiceCatalog;
			}
			
			// Before recursing, the parent's load span is told to load Name, IsRadioButton and
			// Required; the parent is then converted with this same operator.
			if((serviceCatalogEntryEntity.LoadSpan.Parent.State != 0) && (!serviceCatalogEntryEntity.Parent.IsNew))
			{
				serviceCatalogEntryEntity.Parent.LoadSpan.Name.Load = true;
				serviceCatalogEntryEntity.Parent.LoadSpan.IsRadioButton.Load = true;
				serviceCatalogEntryEntity.Parent.LoadSpan.Required.Load = true;
				serviceCatalogEntryBo.Parent = (ServiceCatalogEntry)serviceCatalogEntryEntity.Parent;
			}
			
			if((serviceCatalogEntryEntity.LoadSpan.ConfigurationItem.State != 0) && (!serviceCatalogEntryEntity.ConfigurationItem.IsNew))
			{
				serviceCatalogEntryBo.ConfigurationItem = (ConfigurationItem)serviceCatalogEntryEntity.ConfigurationItem;
			}
			
			// A loaded change template marks the entry as a change and supplies both the template
			// identifier and its category's identifier.
			if ((serviceCatalogEntryEntity.LoadSpan.ChangeTemplate.State != 0) && (!serviceCatalogEntryEntity.ChangeTemplate.IsNew))
			{
				serviceCatalogEntryBo.IsChange = true;
				serviceCatalogEntryBo.TemplateIdentifier = serviceCatalogEntryEntity.ChangeTemplate.Identifier;
				serviceCatalogEntryBo.CategoryIdentifier = serviceCatalogEntryEntity.ChangeTemplate.Category.Identifier;
			}
			
			// Runs after the change check, so if both templates are loaded both flags are true,
			// TemplateIdentifier ends up as the purchase template's, and CategoryIdentifier keeps
			// the change template's category.
			if ((serviceCatalogEntryEntity.LoadSpan.PurchaseTemplate.State != 0) && (!serviceCatalogEntryEntity.PurchaseTemplate.IsNew))
			{
				serviceCatalogEntryBo.IsPurchase = true;
				serviceCatalogEntryBo.TemplateIdentifier = serviceCatalogEntryEntity.PurchaseTemplate.Identifier;
			}
			
			if((serviceCatalogEntryEntity.LoadSpan.ServiceCatalogEntryImage.State != 0) && (!serviceCatalogEntryEntity.ServiceCatalogEntryImage.IsNew))
			{
				serviceCatalogEntryBo.ServiceCatalogEntryImage = (ServiceCatalogEntryImage)serviceCatalogEntryEntity.ServiceCatalogEntryImage;
			}
			
			if((serviceCatalogEntryEntity.LoadSpan.ServiceCatalogEntryThumbnail.State != 0) && (!serviceCatalogEntryEntity.ServiceCatalogEntryThumbnail.IsNew))
			{
				// The thumbnail is converted with the same image operator as the full image.
				serviceCatalogEntryBo.ServiceCatalogEntryThumbnail = (ServiceCatalogEntryImage)serviceCatalogEntryEntity.ServiceCatalogEntryThumbnail;
			}

			// Adds one product line per template product, in enumeration order, each built by the
			// line constructor above.
			foreach (TemplateProduct templateProduct in serviceCatalogEntryEntity.PurchaseTemplate.TemplateProducts)
				serviceCatalogEntryBo.ServiceCatalogEntryProducts.Add(new ServiceCatalogEntryProduct(templateProduct));

			// Must run after both template checks and the Link copy: with neither flag set, a null
			// or empty Link makes the entry a placeholder and a non-empty Link makes it a link, so
			// at most one is true and both are false for change or purchase entries.
			serviceCatalogEntryBo.IsPlaceHolder = (!serviceCatalogEntryBo.IsChange && !serviceCatalogEntryBo.IsPurchase && string.IsNullOrEmpty(serviceCatalogEntryBo.Link));
			serviceCatalogEntryBo.IsLink = (!serviceCatalogEntryBo.IsChange && !serviceCatalogEntryBo.IsPurchase && !string.IsNullOrEmpty(serviceCatalogEntryBo.Link));

			return serviceCatalogEntryBo;
		}
	}
}

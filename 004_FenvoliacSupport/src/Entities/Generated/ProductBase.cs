/*
 * Holds a product's stored fields, fetching each one on first read and tracking which ones change.
 * A ProductLoadSpan, set up by the constructor, keeps a state per field. Getters on a saved entity
 * call ProductService.Fill for a field that is still NotLoaded. Setters check editability,
 * normalize the value, and mark the field Loaded during a load or Dirty otherwise. The AssetType
 * child is kept read-only and shares this entity's AssetType sub-span.
 */
using System;
using System.CodeDom;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;


namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// The purpose of this class is to provide an implementation of product
	/// </summary>
	public abstract class ProductBase : EntityBase
	{		
		#region Instance Fields

		protected string name = string.Empty;
		protected string description = string.Empty;
		protected bool availableToEUD;
		protected bool allowPartialQuantities;
		protected AssetType assetType;

		private ProductLoadSpan loadSpan;

		#endregion
		
		#region Constructors		

		public ProductBase() : this(0)
		{
		}

        public ProductBase(int identifier) : this(identifier, null)
		{
		}

        /// <summary>
        /// Always stores a span of its own: a new one built from the given span, or a default one
        /// built with false when none is given.
        /// </summary>
        public ProductBase(int identifier, ProductLoadSpan productLoadSpan) : base(identifier)
		{
			if (productLoadSpan == null)
			{
				this.loadSpan = new ProductLoadSpan(false);
			}
			else
			{
				this.loadSpan = new ProductLoadSpan(productLoadSpan);
			}
		}
		#endregion
		
		#region Instance Properties
		
		/// <summary>
		/// Never returns null, so every property below can read per-field state through it without
		/// a check.
		/// </summary>
		public ProductLoadSpan LoadSpan
		{
			get
			{
				if (this.loadSpan == null)
				{
					this.loadSpan = new ProductLoadSpan(false);
				}

				return this.loadSpan;
			}
		}

		[Auditable("Name", true, false, false, false, 1)]
		public virtual string Name
		{
			get
			{
				// Fill runs only for a saved entity, outside a load, whose Name is still
				// NotLoaded. New entities have nothing stored, and the IsLoading check keeps reads
				// made during a load from starting another fill.
				if (!this.IsLoading && !this.IsNew &&  this.LoadSpan.Name.State == LoadSpanState.NotLoaded)
				{
					// The Load flag is raised once, so LogLazyLoad records only the first
					// on-demand request for this field.
					if (!this.LoadSpan.Name.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Name.Load = true;
					}

					// The cast needs the runtime object to be a Product; the value is read back
					// from the backing field after Fill.
					ProductService.Fill((Product)this);
				}
            
				return this.name;
			}
			set
			{
                this.VerifyIsEditable();
				// Null becomes empty and whitespace is trimmed: with Name loaded as "Widget",
				// assigning "  Widget " stores "Widget", finds no difference and leaves the state
				// Loaded.
				string val = value == null ? string.Empty : value.Trim();
		
				if (this.IsLoading)
				{
					this.LoadSpan.Name.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Name.State == LoadSpanState.NotLoaded || this.name != val)
				{
					// A field that was never loaded turns Dirty on any assignment, even one of its
					// default value.
					this.LoadSpan.Name.SetState(LoadSpanState.Dirty);
				}
		
				this.name = val;
			}
		}

		[Auditable("Description", true, false, false, false, 2)]
		public virtual string Description
		{
			get
			{
				if (!this.IsLoading && !this.IsNew &&  this.LoadSpan.Description.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.Description.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Description.Load = true;
					}

					ProductService.Fill((Product)this);
				}
            
				return this.description;
			}
			set
			{
                this.VerifyIsEditable();
				string val = value == null ? string.Empty : value.Trim();
		
				if (this.IsLoading)
				{
					this.LoadSpan.Description.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Description.State == LoadSpanState.NotLoaded || this.description != val)
				{
					this.LoadSpan.Description.SetState(LoadSpanState.Dirty);
				}
		
				this.description = val;
			}
		}

		[Auditable("Available to EUD", true, false, false, false, 3)]
		public virtual bool AvailableToEUD
		{
			get
			{
				if (!this.IsLoading && !this.IsNew &&  this.LoadSpan.AvailableToEUD.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.AvailableToEUD.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.AvailableToEUD.Load = true;
					}

					ProductService.Fill((Product)this);
				}
            
				return this.availableToEUD;
			}
			set
			{
                this.VerifyIsEditable();
				bool val = value;
		
				if (this.IsLoading)
				{
					this.LoadSpan.AvailableToEUD.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.AvailableToEUD.State == LoadSpanState.NotLoaded || this.availableToEUD != val)
				{
					this.LoadSpan.AvailableToEUD.SetState(LoadSpanState.Dirty);
				}
		
				this.availableToEUD = val;
			}
		}

		[Auditable("Allow Decimals in Quantities", true, false, false, false, 5)]
		public virtual bool AllowPartialQuantities
		{
			get
			{
				if (!this.IsLoading && !this.IsNew &&  this.LoadSpan.AllowPartialQuantities.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.AllowPartialQuantities.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.AllowPartialQuantities.Load = true;
					}

					ProductService.Fill((Product)this);
				}
            
				return this.allowPartialQuantities;
			}
			set
			{
                this.VerifyIsEditable();
				bool val = value;
		
				if (this.IsLoading)
				{
					this.LoadSpan.AllowPartialQuantities.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.AllowPartialQuantities.State == LoadSpanState.NotLoaded || this.allowPartialQuantities != val)
				{
					this.LoadSpan.AllowPartialQuantities.SetState(LoadSpanState.Dirty);
				}
		
				this.allowPartialQuantities = val;
			}
		}

		[Auditable("Asset Type", true, false, 4)]
		public virtual AssetType AssetType
		{
			get
			{
				if (!this.IsLoading && !this.IsNew &&  this.LoadSpan.AssetType.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.AssetType.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.AssetType.Load = true;
					}

					ProductService.Fill((Product)this);
				}
            
				// The getter never returns null: a missing asset type, even after a fill, is
				// replaced by an empty read-only AssetType bound to this entity's sub-span.
				if (this.assetType == null)
				{
					this.assetType = new AssetType();
                    this.LoadSpan.AssetType.Merge(this.assetType.LoadSpan);
					this.assetType.SetLoadSpan(this.LoadSpan.AssetType);
					this.assetType.SetReadOnly();
				}

				return this.assetType;
			}
			set
			{
                this.VerifyIsEditable();
				AssetType val = value;
		
				if (this.IsLoading)
				{
					this.LoadSpan.AssetType.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.AssetType.State == LoadSpanState.NotLoaded || this.assetType != val)
				{
					this.LoadSpan.AssetType.SetState(LoadSpanState.Dirty);
				}
		
				this.assetType = val;

				if (this.assetType != null)
				{
					// An asset type that tracks its state elsewhere has its span merged into this
					// entity's AssetType sub-span and is then switched to it; one already on the
					// sub-span is left alone.
					if (this.assetType.LoadSpan != this.LoadSpan.AssetType)
					{
                        this.LoadSpan.AssetType.Merge(this.assetType.LoadSpan);
						this.assetType.SetLoadSpan(this.LoadSpan.AssetType);
					}

					this.assetType.SetReadOnly();
				}
			}
		}
		#endregion

		#region Instance Methods

		/// <summary>
		/// Keeps the given span itself rather than a new one, so a parent entity can make this
		/// object share its sub-span; null throws ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(ProductLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			
			this.loadSpan = loadSpan;
		}

        /// <summary>
        /// Read-only marking cascades to a held asset type; a placeholder created later by the
        /// getter marks itself read-only.
        /// </summary>
        internal override void SetReadOnly()
		{
            base.SetReadOnly();

			if (this.assetType != null)
			{
				this.assetType.SetReadOnly();
			}
		}
		#endregion
	}
}

using System;
using System.Web;

using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Records which product fields are to be loaded or saved and whether each has changed.
	/// AssetType is a nested span with its own fields, not a single flag.
	/// </summary>
	public abstract class ProductLoadSpanBase : LoadSpanBase
	{
		#region Properties

		LoadSpanProperty name;
		public LoadSpanProperty Name
		{
			get
			{
				// Created on first read and owned by this span. Every getter here creates its
				// property when read, including the reads in LoadProperties and IsBaseDirty.
				if (name == null)
					name = new LoadSpanProperty(this);
				return name;
			}
		}

		LoadSpanProperty description;
		public LoadSpanProperty Description
		{
			get
			{
				if (description == null)
					description = new LoadSpanProperty(this);
				return description;
			}
		}

		LoadSpanProperty availableToEUD;
		public LoadSpanProperty AvailableToEUD
		{
			get
			{
				if (availableToEUD == null)
					availableToEUD = new LoadSpanProperty(this);
				return availableToEUD;
			}
		}

		LoadSpanProperty allowPartialQuantities;
		public LoadSpanProperty AllowPartialQuantities
		{
			get
			{
				if (allowPartialQuantities == null)
					allowPartialQuantities = new LoadSpanProperty(this);
				return allowPartialQuantities;
			}
		}

		AssetTypeLoadSpan assetType;
		public AssetTypeLoadSpan AssetType
		{
			get
			{
				if (assetType == null)
					assetType = new AssetTypeLoadSpan(false, this);
				return assetType;
			}
		}

		#endregion

		#region Constructors

		///<summary>
		/// Constructs a deep copy of the specified <c>ProductLoadSpan</c> instance and returns the copy.
		/// This useful when creating new load spans that are to be assigned unrelated requiredload spans.
		/// Otherwise, one end of the impacted references relationships would be considered stale
		/// (i.e. where load==false).
		///</summary>
		protected ProductLoadSpanBase(ProductLoadSpanBase loadSpan) : this(false, null)
		{
			// The copy has no instantiating span and takes only Load flags. Property states are
			// not carried over.
			this.Load = loadSpan.Load;

			this.Name.Load = loadSpan.Name.Load;
			this.Description.Load = loadSpan.Description.Load;
			this.AvailableToEUD.Load = loadSpan.AvailableToEUD.Load;
			this.AllowPartialQuantities.Load = loadSpan.AllowPartialQuantities.Load;

			// An asset type not flagged for loading stays unset, so it is built fresh on first
			// read instead of copied. Reading loadSpan.AssetType creates one on the source if it
			// had none.
			if (loadSpan.AssetType.Load)
				this.assetType = new AssetTypeLoadSpan(loadSpan.AssetType);
		}

		///<summary>
		/// The <c>LoadSpan</c> constructor sets all properties to <c>load=false</c>.
		/// This constructor is protected for extendability only.  It allows developers to extend
		/// the generated class here: <see cref="Fenvolia.cSupport.Entities.ProductLoadSpan"/>
		///</summary>
		protected ProductLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{

		}

		#endregion

		internal virtual bool LoadProperties
		{
			get
			{
				// True when any single field is flagged, e.g. Description alone. The span's own
				// Load is not part of the test.
				return this.Name.Load ||
					this.Description.Load ||
					this.AvailableToEUD.Load ||
					this.AllowPartialQuantities.Load ||
					this.AssetType.Load;
			}
		}

		/// <summary>
		/// For AssetType only the child span's own State counts; states of its nested fields are
		/// not read here.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return
					this.Name.State.Equals(LoadSpanState.Dirty) ||
					this.Description.State.Equals(LoadSpanState.Dirty) ||
					this.AvailableToEUD.State.Equals(LoadSpanState.Dirty) ||
					this.AllowPartialQuantities.State.Equals(LoadSpanState.Dirty) ||
					this.AssetType.State.Equals(LoadSpanState.Dirty);
			}
		}
		
		internal virtual void Merge(ProductLoadSpan loadSpan)
		{
			//merge load flags first
			this.Name.Load = this.Name.Load || loadSpan.Name.Load;
			// Combining with OR means a merge can add fields but never drops one.
			this.Description.Load = this.Description.Load || loadSpan.Description.Load;
			this.AvailableToEUD.Load = this.AvailableToEUD.Load || loadSpan.AvailableToEUD.Load;
			this.AllowPartialQuantities.Load = this.AllowPartialQuantities.Load || loadSpan.AllowPartialQuantities.Load;

			// Nested asset type fields are merged only when the other span loads the asset type.
			if (loadSpan.AssetType.Load)
				this.AssetType.Merge(loadSpan.AssetType);

			//merge state second
			this.Name.SetState(loadSpan.Name.State);
			this.Description.SetState(loadSpan.Description.State);
			this.AvailableToEUD.SetState(loadSpan.AvailableToEUD.State);
			this.AllowPartialQuantities.SetState(loadSpan.AllowPartialQuantities.State);
			// Applied even when the asset type was not merged above.
			this.AssetType.SetState(loadSpan.AssetType.State);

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
			Name.Load = true;
			Description.Load = true;
			AvailableToEUD.Load = true;
			AllowPartialQuantities.Load = true;
			// Sets only the child's own flag; the asset type's nested fields keep their current
			// flags.
			AssetType.Load = true;
		}
	}
}

/*
 * Describes which parts of a scan comparison to load through three flags: AssetA, AssetB and the
 * internal Data flag. Both asset flags subscribe the same handler, so turning on either asset also
 * turns on Data. Data has no handler of its own, so the chain ends there. The copy constructor,
 * Merge and LoadAllProperties set all three flags, and LoadProperties and IsDirty include them.
 */
using System;
using System.Web;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class ScanComparisonLoadSpan : Generated.ScanComparisonLoadSpanBase
	{
        #region Constructors
        public ScanComparisonLoadSpan() : this(false, null) { }
		public ScanComparisonLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }
		internal ScanComparisonLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }
        internal ScanComparisonLoadSpan(ScanComparisonLoadSpan loadSpan) : base(loadSpan)		{
			this.AssetA.Load = loadSpan.AssetA.Load;
			this.AssetB.Load = loadSpan.AssetB.Load;
			this.Data.Load = loadSpan.Data.Load;
    	}
		#endregion

		#region Properties
		private LoadSpanProperty _assetA;
		public LoadSpanProperty AssetA
		{
			get
			{
				if (this._assetA == null)
				{
					this._assetA = new LoadSpanProperty(this);
					this._assetA.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(this.Data_LoadSetTrue);
				}
				return this._assetA;
			}
		}

		private LoadSpanProperty _assetB;
		public LoadSpanProperty AssetB
		{
			get
			{
				if (this._assetB == null)
				{
					this._assetB = new LoadSpanProperty(this);
					this._assetB.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(this.Data_LoadSetTrue);
				}
				return this._assetB;
			}
		}

		private LoadSpanProperty _data;
		/// <summary>
		/// Internal, so callers outside the assembly can turn Data on only by way of AssetA or
		/// AssetB.
		/// </summary>
		internal LoadSpanProperty Data
		{
			get
			{
				if (this._data == null)
				{
					this._data = new LoadSpanProperty(this);
				}
				return this._data;
			}
		}
		
		#region LoadProperties
		internal override bool LoadProperties 
		{
			get { return base.LoadProperties || this.AssetA.Load || this.AssetB.Load || this.Data.Load; }
		}
		#endregion

		public bool IsDirty
		{
			get { return base.IsBaseDirty || this.AssetA.State.Equals(LoadSpanState.Dirty) || this.AssetB.State.Equals(LoadSpanState.Dirty) || this.Data.State.Equals(LoadSpanState.Dirty); }
		}

		private bool IsBaseDirty
		{
			get
			{
				
				return true;
			}
		}
		
		#endregion

		#region Methods
		internal override void Merge(ScanComparisonLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
			// Each line ORs, so merging only adds flags: if either span loads AssetA, the result
			// does, and its handler then also turns on Data.
			this.AssetA.Load = this.AssetA.Load || loadSpan.AssetA.Load;
			this.AssetB.Load = this.AssetB.Load || loadSpan.AssetB.Load;
			this.Data.Load = this.Data.Load || loadSpan.Data.Load;
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			this.AssetA.Load = true;
			this.AssetB.Load = true;
			this.Data.Load = true;
		}
		#endregion

		#region EventHandlers
		/// <summary>
		/// Shared by both asset flags; Data has no handler attached in this class, so setting it
		/// does not chain any further here.
		/// </summary>
		private void Data_LoadSetTrue()
		{
			this.Data.Load = true;
		}
		#endregion
    }
}

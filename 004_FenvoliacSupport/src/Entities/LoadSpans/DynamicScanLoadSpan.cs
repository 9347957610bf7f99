/*
 * Selects which dynamic scan fields to load, adding AssetData, AttachedIncidentNumber and
 * AttachedAssetGuid flags to the generated base. Each flag is a LoadSpanProperty created lazily
 * against this span, so reading one never yields null. The constructors, LoadProperties, IsDirty,
 * Merge and LoadAllProperties each run the base logic first. They then apply the same step to the
 * three added flags, so a new field must be added to all of these members.
 */
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class DynamicScanLoadSpan : DynamicScanLoadSpanBase
	{
		#region Constructors

		public DynamicScanLoadSpan() : this(false, null) 
		{
		}

		public DynamicScanLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
        {
		}

        internal DynamicScanLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) 
			: base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// Copies only the Load flags of the three added fields; their states are not copied here.
		/// </summary>
		internal DynamicScanLoadSpan(DynamicScanLoadSpan loadSpan) : base(loadSpan)
		{
			this.AssetData.Load = loadSpan.AssetData.Load;
			this.AttachedIncidentNumber.Load = loadSpan.AttachedIncidentNumber.Load;
			this.AttachedAssetGuid.Load = loadSpan.AttachedAssetGuid.Load;
		}
		#endregion

		#region Public Properties

		private LoadSpanProperty _assetData;
		/// <summary>
		/// Unlike the other two flags, AssetData has a setter, and assigning null makes the next
		/// read create a fresh property.
		/// </summary>
		public LoadSpanProperty AssetData
		{
			get
			{
				if(_assetData == null)
				{
					_assetData = new LoadSpanProperty(this);
				}

				return _assetData;
			}

			set
			{
				_assetData = value;
			}
		}
		private LoadSpanProperty _attachedIncidentNumber;
		/// <summary>
		/// AttachedIncidentNumber.
		/// </summary>
		public LoadSpanProperty AttachedIncidentNumber
		{
			get
			{
				if(_attachedIncidentNumber == null)
				{
					_attachedIncidentNumber = new LoadSpanProperty(this);
				}

				return _attachedIncidentNumber;
			}
		}
		private LoadSpanProperty _attachedAssetGuid;
		/// <summary>
		/// AttachedAssetGuid.
		/// </summary>
		public LoadSpanProperty AttachedAssetGuid
		{
			get
			{
				if(_attachedAssetGuid == null)
				{
					_attachedAssetGuid = new LoadSpanProperty(this);
				}

				return _attachedAssetGuid;
			}
		}
		#endregion

		#region Internal Properties

		/// <summary>
		/// Adds AssetData, AttachedIncidentNumber and AttachedAssetGuid to the inherited selection check.
		/// </summary>
		internal override bool LoadProperties
		{
			get
			{
				// True when any base field or any of the three added fields is marked to load; for
				// example, setting only AttachedAssetGuid.Load still yields true.
				return base.LoadProperties || this.AssetData.Load || this.AttachedIncidentNumber.Load || this.AttachedAssetGuid.Load;
			}
		}

		#endregion

		#region Public Properties

		public bool IsDirty
		{
			get
			{
				return base.IsBaseDirty || this.AssetData.State.Equals(LoadSpanState.Dirty) || this.AttachedIncidentNumber.State.Equals(LoadSpanState.Dirty) || this.AttachedAssetGuid.State.Equals(LoadSpanState.Dirty);
			}
		}

		#endregion

		#region Private Properties

		private bool IsBaseDirty
		{
			get
			{
				return true;
			}
		}
		#endregion

		#region Internal Methods

		internal override void Merge(DynamicScanLoadSpan loadSpan)
		{
			base.Merge(loadSpan);

			// After the base merge, each added field receives the other span's state through
			// SetState; the Load flags of these three are not combined here.
			this.AssetData.SetState(loadSpan.AssetData.State);
			this.AttachedIncidentNumber.SetState(loadSpan.AttachedIncidentNumber.State);
			this.AttachedAssetGuid.SetState(loadSpan.AttachedAssetGuid.State);
		}
		
		#endregion

		#region Public Methods

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();

            this.AssetData.Load = true;
            this.AttachedIncidentNumber.Load = true;
            this.AttachedAssetGuid.Load = true;
		}

		#endregion
    }
}

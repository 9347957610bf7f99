/*
 * Extends the generated scan entity with three hand-written properties: the attached asset's data,
 * an attached incident number and an attached asset GUID. Each getter fills the whole entity
 * through DynamicScanService.Fill when the entity is saved, not loading, and that property's load
 * span entry is still NotLoaded; if the entry was not yet requested, it first logs a lazy load and
 * marks the entry to load. Setters record Loaded during loading and Dirty afterwards, so the load
 * span shows what changed.
 */
using System;

using Fenvolia.cAsset.Facade.Schema;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
	public class DynamicScan : Generated.DynamicScanBase
	{
		private Guid _attachedAssetGuid = Guid.Empty;
		private string _attachedIncidentNumber;
		private Fenvolia.cAsset.Facade.Schema.Asset _assetData;

		public DynamicScan()
			: base( 0 )
		{
		}

		public DynamicScan( int identifier )
			: base( identifier, new DynamicScanLoadSpan( false ) )
		{
		}

		public DynamicScan( int identifier, DynamicScanLoadSpan dynamicScanLoadSpan )
			: base( identifier, dynamicScanLoadSpan )
		{
		}

		public Fenvolia.cAsset.Facade.Schema.Asset AssetData
		{
			get
			{
				if ( ( !IsLoading ) &&
					( !IsNew ) &&
					( this.LoadSpan.AssetData.State == LoadSpanState.NotLoaded ) )
				{
					// Load is set before Fill is called; when it was already requested, no
					// lazy-load log is written but Fill still runs.
					if ( !this.LoadSpan.AssetData.Load )
					{
						LogLazyLoad();
						this.LoadSpan.AssetData.Load = true;
					}
					DynamicScanService.Fill( this );
				}
				return this._assetData;
			}
			set
			{
			  // Stores the value without an editability check and, outside loading, marks the
			  // entry Dirty on every assignment, even when the same object is assigned again.
			  this._assetData = value;
				if ( IsLoading )
					this.LoadSpan.AssetData.SetState(LoadSpanState.Loaded);
				else
				  this.LoadSpan.AssetData.SetState(LoadSpanState.Dirty);
			}
		}

		public string AttachedIncidentNumber
		{
			get
			{
				if ( ( !IsLoading ) &&
					( !IsNew ) &&
					( this.LoadSpan.AttachedIncidentNumber.State == LoadSpanState.NotLoaded ) )
				{
					if ( !this.LoadSpan.AttachedIncidentNumber.Load )
					{
						LogLazyLoad();
						this.LoadSpan.AttachedIncidentNumber.Load = true;
					}
					DynamicScanService.Fill( this );
				}
				return this._attachedIncidentNumber;
			}
			set
			{
				VerifyIsEditable();
				// Null stays null here rather than becoming empty; other text is trimmed, so "
				// INC1 " is stored as "INC1".
				string newValue = value == null ? value : value.Trim();
				// During loading the entry becomes Loaded whatever the value; afterwards it
				// becomes Dirty when the entry was never loaded or the trimmed value differs, so
				// reassigning an equal value to a loaded entry leaves its state unchanged.
				if ( IsLoading )
				{
					this.LoadSpan.AttachedIncidentNumber.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if
					( ( this.LoadSpan.AttachedIncidentNumber.State == LoadSpanState.NotLoaded ) ||
					 ( this._attachedIncidentNumber != newValue ) )
				{
					this.LoadSpan.AttachedIncidentNumber.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}

				this._attachedIncidentNumber = newValue;
			}
		}

		public Guid AttachedAssetGuid
		{
			get
			{
				if ( ( !IsLoading ) &&
					( !IsNew ) &&
					( this.LoadSpan.AttachedAssetGuid.State == LoadSpanState.NotLoaded ) )
				{
					if ( !this.LoadSpan.AttachedAssetGuid.Load )
					{
						LogLazyLoad();
						this.LoadSpan.AttachedAssetGuid.Load = true;
					}
					DynamicScanService.Fill( this );
				}
				return this._attachedAssetGuid;
			}
			set
			{
				VerifyIsEditable();
				Guid newValue = value;
				if ( IsLoading )
				{
					this.LoadSpan.AttachedAssetGuid.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if
					( ( this.LoadSpan.AttachedAssetGuid.State == LoadSpanState.NotLoaded ) ||
					 ( this._attachedAssetGuid != newValue ) )
				{
					this.LoadSpan.AttachedAssetGuid.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}

				this._attachedAssetGuid = newValue;
			}
		}

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
	}
}

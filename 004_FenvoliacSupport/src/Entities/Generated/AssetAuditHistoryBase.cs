/*
 * Holds an asset audit-history record's creation date, entry text, support representative and
 * audited asset, plus a load span tracking which parts are loaded or changed. A getter on a
 * persisted record that is not loading, whose span part is Unloaded, flags the part and calls
 * AssetAuditHistoryService.Fill on the record cast to AssetAuditHistory. Each setter calls
 * VerifyIsEditable first, then marks the part Loaded while loading or Dirty when the value
 * changes. Related Owner and Asset objects share the record's span parts and are always made
 * read-only.
 */
namespace Fenvolia.cSupport.Entities.Generated {
	using System;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;

	public abstract class AssetAuditHistoryBase : EntityBase {
		#region Attributes
		/// <summary>
		/// MinValue stands for a date that was never loaded or set.
		/// </summary>
		protected DateTime createdDate = DateTime.MinValue;
		protected string entry = string.Empty;

		#endregion
		#region Bindings
		protected SupportRepresentative owner;

		protected Asset asset;




		#endregion

		#region Constructors
		public AssetAuditHistoryBase() : this(0) {
		}

		public AssetAuditHistoryBase( int identifier ) : this(identifier, null) {
		}

		/// <summary>
		/// A supplied span is not stored directly; a new span is built from it, while null yields a
		/// fresh span.
		/// </summary>
		public AssetAuditHistoryBase( int identifier, AssetAuditHistoryLoadSpan assetAuditHistoryLoadSpan ) : base( identifier ) {
			if ( assetAuditHistoryLoadSpan == null ) {
				loadSpan = new AssetAuditHistoryLoadSpan( false );
			} else {
				loadSpan = new AssetAuditHistoryLoadSpan( assetAuditHistoryLoadSpan );
			}
		}
		#endregion

		#region LoadSpan
		private AssetAuditHistoryLoadSpan loadSpan;

		public AssetAuditHistoryLoadSpan LoadSpan {
			// Recreates the span if it is null, so the getters below can use the field once
			// LoadSpan has been read in their condition.
			get {
				if ( loadSpan == null ) {
					loadSpan = new AssetAuditHistoryLoadSpan( false );
				}
				return loadSpan;
			}
		}
		#endregion
		#region Properties

		#region CreatedDate
		public virtual DateTime CreatedDate {
			get {
				if ( !IsLoading
					&& !IsNew
					&& LoadSpan.CreatedDate.State == LoadSpanState.Unloaded ) {
					if ( !loadSpan.CreatedDate.Load ) {
						LogLazyLoad();
						loadSpan.CreatedDate.Load = true;
					}
					// The cast throws InvalidCastException for any instance that is not an
					// AssetAuditHistory.
					AssetAuditHistoryService.Fill( (AssetAuditHistory)this );
				}

				return createdDate;
			}
			set {
				VerifyIsEditable();
				DateTime newCreatedDate = value;
				if ( IsLoading ) {
					LoadSpan.CreatedDate.SetState( LoadSpanState.Loaded );
				} else if ( LoadSpan.CreatedDate.State == LoadSpanState.Unloaded
					|| createdDate != newCreatedDate ) {
					LoadSpan.CreatedDate.SetState( LoadSpanState.Dirty );
				}
				createdDate = newCreatedDate;
			}
		}
		#endregion

		#region Entry
		public virtual string Entry {
			get {
				if ( !IsLoading
					&& !IsNew
					&& LoadSpan.Entry.State == LoadSpanState.Unloaded ) {
					if ( !loadSpan.Entry.Load ) {
						LogLazyLoad();
						loadSpan.Entry.Load = true;
					}
					AssetAuditHistoryService.Fill( (AssetAuditHistory)this );
				}

				return entry;
			}
			set {
				VerifyIsEditable();
				// Null becomes empty and text is trimmed before comparison, so setting " abc " on
				// a loaded entry of "abc" leaves it not Dirty.
				string newEntry = ( value == null ) ? string.Empty : value.Trim();
				if ( IsLoading ) {
					LoadSpan.Entry.SetState( LoadSpanState.Loaded );
				} else if ( LoadSpan.Entry.State == LoadSpanState.Unloaded
					|| entry != newEntry ) {
					LoadSpan.Entry.SetState( LoadSpanState.Dirty );
				}
				entry = newEntry;
			}
		}
		#endregion
		#endregion

		#region Bindings
		public virtual SupportRepresentative Owner {
			get {
				if ( !IsLoading
					&& !IsNew
					&& LoadSpan.Owner.State == LoadSpanState.Unloaded ) {
					if ( !LoadSpan.Owner.Load ) {
						LogLazyLoad();
						LoadSpan.Owner.Load = true;
					}
					AssetAuditHistoryService.Fill( (AssetAuditHistory)this );
				}


				// Without a loaded owner, a placeholder representative sharing the Owner span part
				// is returned, locked read-only, instead of null.
				if ( owner == null ) {
					owner = new SupportRepresentative();
					LoadSpan.Owner.Merge( owner.LoadSpan );
					owner.SetLoadSpan( LoadSpan.Owner );
					owner.SetReadOnly();
				}

				return owner;
			}
			set {
				VerifyIsEditable();
				SupportRepresentative newOwner = value;
				if ( IsLoading ) {
					LoadSpan.Owner.SetState( LoadSpanState.Loaded );
				} else if ( LoadSpan.Owner.State == LoadSpanState.Unloaded
					|| owner != newOwner ) {
					LoadSpan.Owner.SetState( LoadSpanState.Dirty );
				}
				owner = newOwner;

				if ( owner != null ) {
					if ( owner.LoadSpan != LoadSpan.Owner ) {
						LoadSpan.Owner.Merge( owner.LoadSpan );
						owner.SetLoadSpan( LoadSpan.Owner );
					}
					// The representative is locked even when assigned, so it cannot be edited
					// through this record.
					owner.SetReadOnly();
				}
			}
		}




		public virtual Asset Asset {
			get {
				if ( !IsLoading
					&& !IsNew
					&& LoadSpan.Asset.State == LoadSpanState.Unloaded ) {
					if ( !LoadSpan.Asset.Load ) {
						LogLazyLoad();
						LoadSpan.Asset.Load = true;
					}
					AssetAuditHistoryService.Fill( (AssetAuditHistory)this );
				}


				// As with Owner, an unloaded asset yields a read-only placeholder bound to the
				// Asset span part.
				if ( asset == null ) {
					asset = new Asset();
					LoadSpan.Asset.Merge( asset.LoadSpan );
					asset.SetLoadSpan( LoadSpan.Asset );
					asset.SetReadOnly();
				}

				return asset;
			}
			set {
				VerifyIsEditable();
				Asset newAsset = value;
				if ( IsLoading ) {
					LoadSpan.Asset.SetState( LoadSpanState.Loaded );
				} else if ( LoadSpan.Asset.State == LoadSpanState.Unloaded
				         || asset != newAsset ) {
					LoadSpan.Asset.SetState( LoadSpanState.Dirty );
				}
				asset = newAsset;

				if ( asset != null ) {
					if ( asset.LoadSpan != LoadSpan.Asset ) {
						LoadSpan.Asset.Merge( asset.LoadSpan );
						asset.SetLoadSpan( LoadSpan.Asset );
					}
					asset.SetReadOnly();
				}
			}
		}



		#endregion

		/// <summary>
		/// Replaces the span wholesale; related entities use this to share a parent's span part,
		/// and null is rejected.
		/// </summary>
		internal void SetLoadSpan( AssetAuditHistoryLoadSpan loadSpan ) {
			if ( loadSpan == null ) {
				throw new ArgumentNullException( "loadSpan" );
			}
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Locks the owner and asset too, but only those already created or assigned.
		/// </summary>
		internal override void SetReadOnly() {
			base.SetReadOnly();

			if ( owner != null ) {
				owner.SetReadOnly();
			}
			if ( asset != null ) {
				asset.SetReadOnly();
			}
		}

	}
}

/*
 * Holds a comparison between two scanned assets and loads its fields lazily: a title, a creation
 * date, each asset's title and scan date, and a creator. Each getter checks this entity's load
 * span. When the field is still NotLoaded on a saved entity outside a load, the getter asks
 * ScanComparisonService.Fill to populate the whole entity. Setters check editability, record
 * per-field state as Loaded during a load or Dirty afterwards, and then store the value. The
 * creator shares its load span with this entity's Creator span, and read-only status passes down
 * to it.
 */
using System;
using Fenvolia;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated {
	public abstract class ScanComparisonBase : EntityBase {
		protected string title = string.Empty;
		protected DateTime createdDate = DateTime.MinValue;
		protected string assetATitle = string.Empty;
		protected DateTime assetAScanDate = DateTime.MinValue;
		protected string assetBTitle = string.Empty;
		protected DateTime assetBScanDate = DateTime.MinValue;
		protected SupportRepresentative creator;
		private ScanComparisonLoadSpan loadSpan;

		public ScanComparisonBase() : this(0) {}

		public ScanComparisonBase(int identifier) : this(identifier , null) {}

		/// <summary>
		/// A null span yields a fresh span built with false. A given span is passed to a new
		/// ScanComparisonLoadSpan, so this entity keeps its own span object rather than the
		/// caller's reference.
		/// </summary>
		public ScanComparisonBase(int identifier , ScanComparisonLoadSpan scanComparisonLoadSpan) : base(identifier) {
			if(scanComparisonLoadSpan == null) {
				loadSpan = new ScanComparisonLoadSpan(false);
			}
			else {
				loadSpan = new ScanComparisonLoadSpan(scanComparisonLoadSpan);//-V3009 Bug in plugin
			}
		}

		/// <summary>
		/// Recreates a span when the field is null, so callers never receive null; SetLoadSpan can
		/// replace it but rejects null.
		/// </summary>
		public ScanComparisonLoadSpan LoadSpan {
			get {
				if(loadSpan == null) {
					loadSpan = new ScanComparisonLoadSpan(false);
				}

				return loadSpan;
			}
		}

		public virtual string Title {
			get {
				// Fetches only for a saved entity outside a load whose Title is still NotLoaded.
				// Fill receives the whole entity, so one call may set other fields too. While the
				// state stays NotLoaded, every read calls Fill again.
				if(!IsLoading && !this.IsNew && LoadSpan.Title.State == LoadSpanState.NotLoaded) {
					// The Load flag marks the field as wanted and limits the lazy-load log to the
					// first miss; Fill still runs on each read while NotLoaded.
					if(!LoadSpan.Title.Load) {
						LogLazyLoad();
						loadSpan.Title.Load = true;
					}

					ScanComparisonService.Fill((ScanComparison) (this));
				}

				return title;
			}

			set {
				VerifyIsEditable();
				// Null becomes empty and whitespace is trimmed, so setting " Q3 " on a Loaded
				// title of "Q3" finds no change and leaves the state Loaded.
				string newValue = (value == null) ? string.Empty : value.Trim();

				// During a load the value comes from the store, so it is marked Loaded rather than
				// Dirty, which stops the getter from fetching it again.
				if(IsLoading) {
					LoadSpan.Title.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.Title.State == LoadSpanState.NotLoaded || title != newValue) {
					LoadSpan.Title.SetState(LoadSpanState.Dirty);
				}

				title = newValue;
			}
		}

		public virtual DateTime CreatedDate {
			get {
				// Same lazy-load rule as Title; the field holds DateTime.MinValue until it is
				// filled or set.
				if(!IsLoading && !this.IsNew && LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded) {
					if(!LoadSpan.CreatedDate.Load) {
						LogLazyLoad();
						loadSpan.CreatedDate.Load = true;
					}

					ScanComparisonService.Fill((ScanComparison) (this));
				}

				return createdDate;
			}

			set {
				VerifyIsEditable();
				// Dates are stored as given, with no trimming or conversion, unlike the title
				// setters.
				DateTime newValue = value;

				if(IsLoading) {
					LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded || createdDate != newValue) {
					LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
				}

				createdDate = newValue;
			}
		}

		public virtual string AssetATitle {
			get {
				if(!IsLoading && !this.IsNew && LoadSpan.AssetATitle.State == LoadSpanState.NotLoaded) {
					if(!LoadSpan.AssetATitle.Load) {
						LogLazyLoad();
						loadSpan.AssetATitle.Load = true;
					}

					ScanComparisonService.Fill((ScanComparison) (this));
				}

				return assetATitle;
			}

			set {
				VerifyIsEditable();
				string newValue = (value == null) ? string.Empty : value.Trim();

				if(IsLoading) {
					LoadSpan.AssetATitle.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.AssetATitle.State == LoadSpanState.NotLoaded || assetATitle != newValue) {
					LoadSpan.AssetATitle.SetState(LoadSpanState.Dirty);
				}

				assetATitle = newValue;
			}
		}

		public virtual DateTime AssetAScanDate {
			get {
				if(!IsLoading && !this.IsNew && LoadSpan.AssetAScanDate.State == LoadSpanState.NotLoaded) {
					if(!LoadSpan.AssetAScanDate.Load) {
						LogLazyLoad();
						loadSpan.AssetAScanDate.Load = true;
					}

					ScanComparisonService.Fill((ScanComparison) (this));
				}

				return assetAScanDate;
			}

			set {
				VerifyIsEditable();
				DateTime newValue = value;

				if(IsLoading) {
					LoadSpan.AssetAScanDate.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.AssetAScanDate.State == LoadSpanState.NotLoaded || assetAScanDate != newValue) {
					LoadSpan.AssetAScanDate.SetState(LoadSpanState.Dirty);
				}

				assetAScanDate = newValue;
			}
		}

		public virtual string AssetBTitle {
			get {
				if(!IsLoading && !this.IsNew && LoadSpan.AssetBTitle.State == LoadSpanState.NotLoaded) {
					if(!LoadSpan.AssetBTitle.Load) {
						LogLazyLoad();
						loadSpan.AssetBTitle.Load = true;
					}

					ScanComparisonService.Fill((ScanComparison) (this));
				}

				return assetBTitle;
			}

			set {
				VerifyIsEditable();
				string newValue = (value == null) ? string.Empty : value.Trim();

				if(IsLoading) {
					LoadSpan.AssetBTitle.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.AssetBTitle.State == LoadSpanState.NotLoaded || assetBTitle != newValue) {
					LoadSpan.AssetBTitle.SetState(LoadSpanState.Dirty);
				}

				assetBTitle = newValue;
			}
		}

		public virtual DateTime AssetBScanDate {
			get {
				if(!IsLoading && !this.IsNew && LoadSpan.AssetBScanDate.State == LoadSpanState.NotLoaded) {
					if(!LoadSpan.AssetBScanDate.Load) {
						LogLazyLoad();
						loadSpan.AssetBScanDate.Load = true;
					}

					ScanComparisonService.Fill((ScanComparison) (this));
				}

				return assetBScanDate;
			}

			set {
				VerifyIsEditable();
				DateTime newValue = value;

				if(IsLoading) {
					LoadSpan.AssetBScanDate.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.AssetBScanDate.State == LoadSpanState.NotLoaded || assetBScanDate != newValue) {
					LoadSpan.AssetBScanDate.SetState(LoadSpanState.Dirty);
				}

				assetBScanDate = newValue;
			}
		}

		public virtual SupportRepresentative Creator {
			get {
				if(!IsLoading && !this.IsNew && LoadSpan.Creator.State == LoadSpanState.NotLoaded) {
					if(!LoadSpan.Creator.Load) {
						LogLazyLoad();
						LoadSpan.Creator.Load = true;
					}

					ScanComparisonService.Fill((ScanComparison) (this));
				}

				// If Fill left no creator, a blank read-only SupportRepresentative is made. Its
				// span is merged into this entity's Creator span and then replaced by it, so the
				// nested entity's load states live in this comparison's span.
				if(creator == null) {
					creator = new SupportRepresentative();
					LoadSpan.Creator.Merge(creator.LoadSpan);
					creator.SetLoadSpan(LoadSpan.Creator);
					creator.SetReadOnly();
				}

				return creator;
			}

			set {
				VerifyIsEditable();
				SupportRepresentative newValue = value;

				if(IsLoading) {
					LoadSpan.Creator.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.Creator.State == LoadSpanState.NotLoaded || creator != newValue) {
					LoadSpan.Creator.SetState(LoadSpanState.Dirty);
				}

				creator = newValue;

				if(creator != null) {
					// The reference check skips the merge when the creator already shares this
					// span, as the getter's placeholder or a reassigned creator does.
					if((object) creator.LoadSpan != (object) LoadSpan.Creator) {
						LoadSpan.Creator.Merge(creator.LoadSpan);
						creator.SetLoadSpan(LoadSpan.Creator);
					}

					// The assigned creator is made read-only whether or not a span merge happened.
					creator.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Stores the caller's span object itself, unlike the constructor, so the caller and this
		/// entity then share one span.
		/// </summary>
		internal void SetLoadSpan(ScanComparisonLoadSpan loadSpan) {
			if(loadSpan == null) {
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Extends read-only status to a creator already held; a creator assigned later is made
		/// read-only by its setter.
		/// </summary>
		internal override void SetReadOnly() {
			base.SetReadOnly();

			if(this.creator != null) {
				this.creator.SetReadOnly();
			}
		}
	}
}

/*
 * Marks which fields of a scan comparison record should be loaded: its title and creation date,
 * the title and scan date of two assets, A and B, and a nested SupportRepresentativeLoadSpan for
 * the creator. Each field is a LoadSpanProperty created on first access and bound to this span.
 * Callers set flags directly or with LoadAllProperties, fold another span in with Merge, and query
 * LoadProperties and IsBaseDirty, whose getter chains create properties as they are read.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class ScanComparisonLoadSpanBase : LoadSpanBase
	{
		private LoadSpanProperty title;
		private LoadSpanProperty createdDate;
		private LoadSpanProperty assetATitle;
		private LoadSpanProperty assetAScanDate;
		private LoadSpanProperty assetBTitle;
		private LoadSpanProperty assetBScanDate;
		private SupportRepresentativeLoadSpan creator;

		/// <summary>
		/// Chains with loadAllProperties false and no instantiating span, then copies only Load
		/// flags. The new span therefore starts with fresh states.
		/// </summary>
		protected ScanComparisonLoadSpanBase(ScanComparisonLoadSpanBase loadSpan) : this(false, null)
		{
			this.Load = loadSpan.Load;
			this.Title.Load = loadSpan.Title.Load;
			this.CreatedDate.Load = loadSpan.CreatedDate.Load;
			this.AssetATitle.Load = loadSpan.AssetATitle.Load;
			this.AssetAScanDate.Load = loadSpan.AssetAScanDate.Load;
			this.AssetBTitle.Load = loadSpan.AssetBTitle.Load;
			this.AssetBScanDate.Load = loadSpan.AssetBScanDate.Load;

			// The creator span is copied only when the source loads it. If not, the field stays
			// null, and the Creator getter later makes an empty span bound to this one rather than
			// to the source.
			if (loadSpan.Creator.Load)
			{
				this.creator = new SupportRepresentativeLoadSpan(loadSpan.Creator);
			}
		}

		protected ScanComparisonLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

		public LoadSpanProperty Title
		{
			get
			{
				if (this.title == null)
				{
					this.title = new LoadSpanProperty(this);
				}

				return this.title;
			}
		}

		public LoadSpanProperty CreatedDate
		{
			get
			{
				if (this.createdDate == null)
				{
					this.createdDate = new LoadSpanProperty(this);
				}

				return this.createdDate;
			}
		}

		public LoadSpanProperty AssetATitle
		{
			get
			{
				if (this.assetATitle == null)
				{
					this.assetATitle = new LoadSpanProperty(this);
				}

				return this.assetATitle;
			}
		}

		public LoadSpanProperty AssetAScanDate
		{
			get
			{
				if (this.assetAScanDate == null)
				{
					this.assetAScanDate = new LoadSpanProperty(this);
				}

				return this.assetAScanDate;
			}
		}

		public LoadSpanProperty AssetBTitle
		{
			get
			{
				if (this.assetBTitle == null)
				{
					this.assetBTitle = new LoadSpanProperty(this);
				}

				return this.assetBTitle;
			}
		}

		public LoadSpanProperty AssetBScanDate
		{
			get
			{
				if (this.assetBScanDate == null)
				{
					this.assetBScanDate = new LoadSpanProperty(this);
				}

				return this.assetBScanDate;
			}
		}

		public SupportRepresentativeLoadSpan Creator
		{
			get
			{
				if (this.creator == null)
				{
					this.creator = new SupportRepresentativeLoadSpan(false, this);
				}

				return this.creator;
			}
		}

		/// <summary>
		/// A fresh span returns false. With only AssetBScanDate.Load set, it returns true after
		/// reading all six field getters and never reads Creator.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				return this.Title.Load ||
				       this.CreatedDate.Load ||
				       this.AssetATitle.Load ||
				       this.AssetAScanDate.Load ||
				       this.AssetBTitle.Load ||
				       this.AssetBScanDate.Load ||
				       this.Creator.Load;
			}
		}

		/// <summary>
		/// Checks each field's State, then the creator span's own State, for LoadSpanState.Dirty,
		/// stopping at the first match.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return this.Title.State.Equals(LoadSpanState.Dirty) ||
				       this.CreatedDate.State.Equals(LoadSpanState.Dirty) ||
				       this.AssetATitle.State.Equals(LoadSpanState.Dirty) ||
				       this.AssetAScanDate.State.Equals(LoadSpanState.Dirty) ||
				       this.AssetBTitle.State.Equals(LoadSpanState.Dirty) ||
				       this.AssetBScanDate.State.Equals(LoadSpanState.Dirty) ||
				       this.Creator.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Each flag becomes this OR loadSpan, so merging never turns a load off. For example,
		/// Title false here and true there ends true.
		/// </summary>
		internal virtual void Merge(ScanComparisonLoadSpan loadSpan)
		{
			this.Title.Load = this.Title.Load || loadSpan.Title.Load;
			this.CreatedDate.Load = this.CreatedDate.Load || loadSpan.CreatedDate.Load;
			this.AssetATitle.Load = this.AssetATitle.Load || loadSpan.AssetATitle.Load;
			this.AssetAScanDate.Load = this.AssetAScanDate.Load || loadSpan.AssetAScanDate.Load;
			this.AssetBTitle.Load = this.AssetBTitle.Load || loadSpan.AssetBTitle.Load;
			this.AssetBScanDate.Load = this.AssetBScanDate.Load || loadSpan.AssetBScanDate.Load;

			// Skipped when loadSpan does not load the creator, leaving this creator's flags
			// unchanged. Its state is still passed below.
			if (loadSpan.Creator.Load)
			{
				this.Creator.Merge(loadSpan.Creator);
			}

			// States are applied only after all flags are merged, each taken from loadSpan through
			// SetState.
			this.Title.SetState(loadSpan.Title.State);
			this.CreatedDate.SetState(loadSpan.CreatedDate.State);
			this.AssetATitle.SetState(loadSpan.AssetATitle.State);
			this.AssetAScanDate.SetState(loadSpan.AssetAScanDate.State);
			this.AssetBTitle.SetState(loadSpan.AssetBTitle.State);
			this.AssetBScanDate.SetState(loadSpan.AssetBScanDate.State);
			this.Creator.SetState(loadSpan.Creator.State);
		}

		/// <summary>
		/// Sets every field flag and the creator span's Load to true without changing states.
		/// </summary>
		public override void LoadAllProperties()
		{
			this.Title.Load = true;
			this.CreatedDate.Load = true;
			this.AssetATitle.Load = true;
			this.AssetAScanDate.Load = true;
			this.AssetBTitle.Load = true;
			this.AssetBScanDate.Load = true;
			this.Creator.Load = true;
		}
	}
}

/*
 * Tracks whether a service catalog entry's image data should be loaded, through a single
 * LoadSpanProperty created on first access. With one field, LoadProperties and IsBaseDirty report
 * just that property's Load flag and whether its State is Dirty. Merge ORs the flag, then passes
 * the other span's state to SetState.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class ServiceCatalogEntryImageLoadSpanBase : LoadSpanBase
	{
		private LoadSpanProperty imageData;

		protected ServiceCatalogEntryImageLoadSpanBase(ServiceCatalogEntryImageLoadSpanBase loadSpan) : this(false, null)
		{
			this.Load = loadSpan.Load;
			this.ImageData.Load = loadSpan.ImageData.Load;
		}

		protected ServiceCatalogEntryImageLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

		public LoadSpanProperty ImageData
		{
			get
			{
				if (this.imageData == null)
				{
					this.imageData = new LoadSpanProperty(this);
				}

				return this.imageData;
			}
		}

		internal virtual bool LoadProperties
		{
			get
			{
				return this.ImageData.Load;
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				return this.ImageData.State.Equals(LoadSpanState.Dirty);
			}
		}

		internal virtual void Merge(ServiceCatalogEntryImageLoadSpan loadSpan)
		{
			// Loading stays on if either span wanted it.
			this.ImageData.Load = this.ImageData.Load || loadSpan.ImageData.Load;
			this.ImageData.SetState(loadSpan.ImageData.State);
		}

		public override void LoadAllProperties()
		{
			this.ImageData.Load = true;
		}
	}
}

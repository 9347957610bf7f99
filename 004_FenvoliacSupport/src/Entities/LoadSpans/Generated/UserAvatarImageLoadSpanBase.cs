/*
 * Tracks whether an avatar image's ImageData should be loaded, with lazy creation, copying,
 * merging and dirty checks for that one property.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class UserAvatarImageLoadSpanBase : LoadSpanBase
	{
		LoadSpanProperty imageData;

		#region Constructors...
		/// <summary>
		/// Copies the two Load flags onto a span with no instantiating parent.
		/// </summary>
		protected UserAvatarImageLoadSpanBase(UserAvatarImageLoadSpanBase loadSpan) : this(false, null)
		{
			Load = loadSpan.Load;
			ImageData.Load = loadSpan.ImageData.Load;			
		}

		protected UserAvatarImageLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)	{ }
		#endregion

		#region Property Definitions...
		#region ImageData
		public LoadSpanProperty ImageData
		{
			get
			{
				if (imageData == null)
				{
					imageData = new LoadSpanProperty(this);
				}
				return imageData;
			}
		}
		#endregion
		#endregion

		internal virtual bool LoadProperties
		{
			get { return (ImageData.Load); }
		}

		internal bool IsBaseDirty
		{
			get
			{
				return (ImageData.State.Equals(LoadSpanState.Dirty));
			}
		}

		/// <summary>
		/// Keeps ImageData requested if either side requested it, then takes the other span's
		/// state.
		/// </summary>
		internal virtual void Merge(UserAvatarImageLoadSpan loadSpan)
		{
			ImageData.Load = ImageData.Load || loadSpan.ImageData.Load;
			

			ImageData.SetState(loadSpan.ImageData.State);
		}

		public override void LoadAllProperties()
		{
			ImageData.Load = true;
		}
	}
}

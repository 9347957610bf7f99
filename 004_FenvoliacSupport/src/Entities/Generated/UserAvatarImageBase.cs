using System;


using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

#pragma warning disable 1591

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Base for the avatar image entity. Its only field, ImageData, is lazy loaded through
	/// UserAvatarImageService.Fill.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
	public abstract class UserAvatarImageBase : EntityBase
	{
		protected byte[] imageData;
		#region Private members

		private Fenvolia.cSupport.Entities.LoadSpans.UserAvatarImageLoadSpan loadSpan;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new User Avatar with all default attributes
		/// </summary>
		public UserAvatarImageBase()
			: this(0)
		{
		}

		/// <summary>
		/// Creates a new User Avatar with all default attributes
		/// </summary>
		public UserAvatarImageBase(int identifier)
			: this(identifier, null)
		{
		}

		#endregion

		#region Internal/Protected constructors

		/// <summary>
		/// Creates a new User Avatar with the specified data
		/// </summary>
		/// <param name="identifier">User Avatar Identify</param>
		/// <param name="userAvatarImageLoadSpan">The User Avatar Load Span</param>
		public UserAvatarImageBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.UserAvatarImageLoadSpan userAvatarImageLoadSpan)
			: base(identifier)
		{
			if (userAvatarImageLoadSpan == null)
			{
				loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.UserAvatarImageLoadSpan(false);
			}
			else
			{
				loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.UserAvatarImageLoadSpan(userAvatarImageLoadSpan);
			}
		}

		#endregion

		#region Public properties

		public Fenvolia.cSupport.Entities.LoadSpans.UserAvatarImageLoadSpan LoadSpan
		{
			get 
			{
				if (loadSpan == null)
				{
					loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.UserAvatarImageLoadSpan(false);
				}
				return loadSpan;
			}
		}
		#region ImageData

		/// <summary>
		/// The ImageData property is a byte array holding the avatar image data.
		/// Default value: null
		/// </summary>
		/// <remarks>
		/// Accessing this property when it has not yet been loaded may 
		/// cause a lazy load.
		/// </remarks>
		virtual public byte[] ImageData
		{
			get
			{
				// A new avatar never loads, so it returns null until data is assigned.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ImageData.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.ImageData.Load)
					{
						this.LogLazyLoad();
						loadSpan.ImageData.Load = true;
					}
					Fenvolia.cSupport.Services.UserAvatarImageService.Fill((UserAvatarImage)this);
				}
				// The stored array is returned as is, so the caller and the entity share the same
				// array.
				return this.imageData;
			}
			set
			{
				this.VerifyIsEditable();

				byte[] val = value;

				if (this.IsLoading)
				{
					LoadSpan.ImageData.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.ImageData.State == LoadSpanState.Unloaded) ||
					((this.imageData != val)))
				{
					// Arrays compare by reference. Assigning a different array with identical
					// bytes marks the field Dirty. Editing the returned array in place changes the
					// image without marking it.
					LoadSpan.ImageData.SetState(LoadSpanState.Dirty);
				}

				this.imageData = val;
			}
		}

		#endregion
		#endregion
		#region Internal/Protected methods
		
		internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.UserAvatarImageLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			else
			{
				this.loadSpan = loadSpan;
			}
		}

		/// <summary>
		/// There are no links to pass on, so only the entity itself becomes read-only.
		/// </summary>
		override internal void SetReadOnly()
		{
			base.SetReadOnly();
		}
		#endregion
	}
}
#pragma warning restore 1591
